namespace ZalriRix.MasterBuilder.Forms.AR
{
	partial class Frm3_9 : ZalriRix.MasterBuilder.CodePort.Controls.VbxForm
	{
        [System.Diagnostics.DebuggerStepThrough()]
        private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Frm3_9));
			System.Drawing.StringFormat TextWidthStringFormat1 = new System.Drawing.StringFormat();
			System.Drawing.StringFormat TextWidthStringFormat2 = new System.Drawing.StringFormat();
			System.Drawing.StringFormat TextWidthStringFormat3 = new System.Drawing.StringFormat();
			this.ToolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this._Btn_Gtx_1 = new System.Windows.Forms.Button();
			this._Btn_View_1 = new System.Windows.Forms.Button();
			this._Btn_View_5 = new System.Windows.Forms.Button();
			this._Btn_View_2 = new System.Windows.Forms.Button();
			this._Btn_View_3 = new System.Windows.Forms.Button();
			this._Btn_View_4 = new System.Windows.Forms.Button();
			this._Btn_Find_0 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxPictureBox();
			this._Btn_Sht_0 = new System.Windows.Forms.Button();
			this._Btn_Wnd_0 = new System.Windows.Forms.Button();
			this.Frame_Total_Canada = new ZalriRix.MasterBuilder.CodePort.Controls.VbxPanel();
			this._Text1_64 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this._Text1_62 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this._Text1_52 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this._Text1_56 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this._Text1_51 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this._Text1_45 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this._Text1_48 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this._Text1_47 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this._Text1_53 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this._Text1_50 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this._Text1_49 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this._Text1_57 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this._Text1_46 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this._Text1_55 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this._Text1_54 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this._Text1_63 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this._Text1_58 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this._Text1_60 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this._Text1_59 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this.Text2 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this.Frame_Total = new ZalriRix.MasterBuilder.CodePort.Controls.VbxPanel();
			this._Text1_38 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this._Text1_29 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this._Text1_31 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this._Text1_25 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this._Text1_21 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this._Text1_8 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this._Text1_32 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this._Text1_27 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this._Text1_22 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this._Text1_19 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this._Text1_34 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this._Text1_28 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this._Text1_24 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this._Text1_20 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this.pnlOptionButtons = new System.Windows.Forms.Panel();
			this.mbToolBar1 = new ZalriRix.MasterBuilder.CodePort.Controls.MBToolBar();
			this.StatusBar1 = new System.Windows.Forms.StatusStrip();
			this.StatuBar1 = new System.Windows.Forms.ToolStripStatusLabel();
			this.toolStripStatusLabel_GridSum = new System.Windows.Forms.ToolStripStatusLabel();
			this._Text1_0 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this._Check1_1 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxCheckBox();
			this._Check1_0 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxCheckBox();
			this._Text1_33 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this.MainMenu1 = new System.Windows.Forms.MenuStrip();
			this.Mnu_File = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_New = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_Save = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_SavePrint = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_Recall = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_FileSep2 = new System.Windows.Forms.ToolStripSeparator();
			this.Mnu_Find = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_Count = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_FileSep3 = new System.Windows.Forms.ToolStripSeparator();
			this.Mnu_Print = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_FileSep = new System.Windows.Forms.ToolStripSeparator();
			this.Mnu_SaveTmpl = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_Template = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.Mnu_Exit = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_Edit = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_Delete = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_EditSep = new System.Windows.Forms.ToolStripSeparator();
			this.Mnu_UserDefinedFields = new System.Windows.Forms.ToolStripMenuItem();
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
			this.Mnu_OverrideSalesTaxRates = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_OptSep5 = new System.Windows.Forms.ToolStripSeparator();
			this.Mnu_Setup = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_Sep = new System.Windows.Forms.ToolStripSeparator();
			this.Mnu_Submit = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_Post = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_Next = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_Sep3 = new System.Windows.Forms.ToolStripSeparator();
			this.Mnu_Invoice = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_Sep4 = new System.Windows.Forms.ToolStripSeparator();
			this.Mnu_Proposal = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_AllowDirectVoidOfInvoice = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_Update = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_UpdTtl = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_Help = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_Context = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_PopUp = new System.Windows.Forms.ToolStripMenuItem();
			this._Mnu_Pop_0 = new System.Windows.Forms.ToolStripMenuItem();
			this._Text1_4 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this._Text1_7 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this._Text1_12 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this._Text1_6 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this._Text1_10 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this._Text1_11 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this._Text1_13 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this._Text1_30 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this._Text1_35 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this.Grid1 = new ZalriRix.MasterBuilder.UIManagement.MBGrid();
			this._Text1_67 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this._Text1_66 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this._Text1_65 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this._Text1_40 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this._Text1_36 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this._Text1_14 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this._Text1_5 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this._Text1_18 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this._Text1_16 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this._Text1_3 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this._Text1_1 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this._Text1_17 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this._Text1_15 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this._Text1_2 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this._Text1_68 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this.ImportantNotes = new ZalriRix.MasterBuilder.CodePort.Controls.AlertNotes();
			this.chkRetentionTotalOverridden = new ZalriRix.MasterBuilder.CodePort.Controls.VbxCheckBox();

            ((System.ComponentModel.ISupportInitialize)(this._Btn_Find_0)).BeginInit();
            this.Frame_Total_Canada.SuspendLayout();
			this.Frame_Total.SuspendLayout();
			this.pnlOptionButtons.SuspendLayout();
			this.StatusBar1.SuspendLayout();
			this.MainMenu1.SuspendLayout();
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
			this._Btn_Gtx_1.Location = new System.Drawing.Point(309, 210);
			this._Btn_Gtx_1.Name = "_Btn_Gtx_1";
			this._Btn_Gtx_1.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Btn_Gtx_1.Size = new System.Drawing.Size(17, 20);
			this._Btn_Gtx_1.TabIndex = 80;
			this._Btn_Gtx_1.TabStop = false;
			this.ToolTip1.SetToolTip(this._Btn_Gtx_1, "Display lookup window");
			this._Btn_Gtx_1.UseVisualStyleBackColor = false;
			this._Btn_Gtx_1.Click += new System.EventHandler(this.Btn_Gtx_Click);
			// 
			// _Btn_View_1
			// 
			this._Btn_View_1.BackColor = System.Drawing.SystemColors.Control;
			this._Btn_View_1.Cursor = System.Windows.Forms.Cursors.Default;
			this._Btn_View_1.ForeColor = System.Drawing.SystemColors.ControlText;
			this._Btn_View_1.Location = new System.Drawing.Point(5, 3);
			this._Btn_View_1.Name = "_Btn_View_1";
			this._Btn_View_1.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Btn_View_1.Size = new System.Drawing.Size(80, 25);
			this._Btn_View_1.TabIndex = 72;
			this._Btn_View_1.TabStop = false;
			this._Btn_View_1.Tag = "mscfld.39000b";
			this._Btn_View_1.Text = "Setup";
			this.ToolTip1.SetToolTip(this._Btn_View_1, "Display Progress Billing Setup screen.");
			this._Btn_View_1.UseVisualStyleBackColor = true;
			this._Btn_View_1.Click += new System.EventHandler(this.Btn_View_Click);
			// 
			// _Btn_View_5
			// 
			this._Btn_View_5.BackColor = System.Drawing.SystemColors.Control;
			this._Btn_View_5.Cursor = System.Windows.Forms.Cursors.Default;
			this._Btn_View_5.ForeColor = System.Drawing.SystemColors.ControlText;
			this._Btn_View_5.Location = new System.Drawing.Point(341, 3);
			this._Btn_View_5.Name = "_Btn_View_5";
			this._Btn_View_5.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Btn_View_5.Size = new System.Drawing.Size(105, 25);
			this._Btn_View_5.TabIndex = 73;
			this._Btn_View_5.TabStop = false;
			this._Btn_View_5.Text = "Go to Invoice";
			this.ToolTip1.SetToolTip(this._Btn_View_5, "Displays the  invoice");
			this._Btn_View_5.UseVisualStyleBackColor = true;
			this._Btn_View_5.Click += new System.EventHandler(this.Btn_View_Click);
			// 
			// _Btn_View_2
			// 
			this._Btn_View_2.BackColor = System.Drawing.SystemColors.Control;
			this._Btn_View_2.Cursor = System.Windows.Forms.Cursors.Default;
			this._Btn_View_2.ForeColor = System.Drawing.SystemColors.ControlText;
			this._Btn_View_2.Location = new System.Drawing.Point(89, 3);
			this._Btn_View_2.Name = "_Btn_View_2";
			this._Btn_View_2.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Btn_View_2.Size = new System.Drawing.Size(80, 25);
			this._Btn_View_2.TabIndex = 61;
			this._Btn_View_2.TabStop = false;
			this._Btn_View_2.Tag = "mscfld.39000c";
			this._Btn_View_2.Text = "Submit";
			this.ToolTip1.SetToolTip(this._Btn_View_2, "Changes the application status to 2-Submitted");
			this._Btn_View_2.UseVisualStyleBackColor = true;
			this._Btn_View_2.Click += new System.EventHandler(this.Btn_View_Click);
			// 
			// _Btn_View_3
			// 
			this._Btn_View_3.BackColor = System.Drawing.SystemColors.Control;
			this._Btn_View_3.Cursor = System.Windows.Forms.Cursors.Default;
			this._Btn_View_3.ForeColor = System.Drawing.SystemColors.ControlText;
			this._Btn_View_3.Location = new System.Drawing.Point(173, 3);
			this._Btn_View_3.Name = "_Btn_View_3";
			this._Btn_View_3.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Btn_View_3.Size = new System.Drawing.Size(80, 25);
			this._Btn_View_3.TabIndex = 62;
			this._Btn_View_3.TabStop = false;
			this._Btn_View_3.Tag = "mscfld.39000d";
			this._Btn_View_3.Text = "Post";
			this.ToolTip1.SetToolTip(this._Btn_View_3, "Posts invoice to the general ledger");
			this._Btn_View_3.UseVisualStyleBackColor = true;
			this._Btn_View_3.Click += new System.EventHandler(this.Btn_View_Click);
			// 
			// _Btn_View_4
			// 
			this._Btn_View_4.BackColor = System.Drawing.SystemColors.Control;
			this._Btn_View_4.Cursor = System.Windows.Forms.Cursors.Default;
			this._Btn_View_4.ForeColor = System.Drawing.SystemColors.ControlText;
			this._Btn_View_4.Location = new System.Drawing.Point(257, 3);
			this._Btn_View_4.Name = "_Btn_View_4";
			this._Btn_View_4.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Btn_View_4.Size = new System.Drawing.Size(80, 25);
			this._Btn_View_4.TabIndex = 63;
			this._Btn_View_4.TabStop = false;
			this._Btn_View_4.Tag = "mscfld.39000e";
			this._Btn_View_4.Text = "Next";
			this.ToolTip1.SetToolTip(this._Btn_View_4, "Prepares the next application");
			this._Btn_View_4.UseVisualStyleBackColor = true;
			this._Btn_View_4.Click += new System.EventHandler(this.Btn_View_Click);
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
			this._Btn_Find_0.Location = new System.Drawing.Point(39, 65);
			this._Btn_Find_0.MouseIcon = null;
			this._Btn_Find_0.Name = "_Btn_Find_0";
			this._Btn_Find_0.Redraw = true;
			this._Btn_Find_0.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Btn_Find_0.Size = new System.Drawing.Size(4, 20);
			this._Btn_Find_0.TabIndex = 78;
			this._Btn_Find_0.TabStop = false;
			TextWidthStringFormat1.Alignment = System.Drawing.StringAlignment.Near;
			TextWidthStringFormat1.FormatFlags = ((System.Drawing.StringFormatFlags)(((System.Drawing.StringFormatFlags.FitBlackBox | System.Drawing.StringFormatFlags.LineLimit) 
            | System.Drawing.StringFormatFlags.NoClip)));
			TextWidthStringFormat1.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.None;
			TextWidthStringFormat1.LineAlignment = System.Drawing.StringAlignment.Near;
			TextWidthStringFormat1.Trimming = System.Drawing.StringTrimming.None;
			this._Btn_Find_0.TextWidthStringFormat = TextWidthStringFormat1;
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
			this._Btn_Sht_0.Image = global::ZalriRix.MasterBuilder.Properties.Resources.Shortcut;
			this._Btn_Sht_0.Location = new System.Drawing.Point(49, 65);
			this._Btn_Sht_0.Name = "_Btn_Sht_0";
			this._Btn_Sht_0.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Btn_Sht_0.Size = new System.Drawing.Size(20, 23);
			this._Btn_Sht_0.TabIndex = 35;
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
			this._Btn_Wnd_0.Image = (System.Drawing.Image)resources.GetObject("_Btn_Wnd_0.Image");
			this._Btn_Wnd_0.Location = new System.Drawing.Point(11, 65);
			this._Btn_Wnd_0.Name = "_Btn_Wnd_0";
			this._Btn_Wnd_0.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Btn_Wnd_0.Size = new System.Drawing.Size(20, 23);
			this._Btn_Wnd_0.TabIndex = 34;
			this._Btn_Wnd_0.TabStop = false;
			this.ToolTip1.SetToolTip(this._Btn_Wnd_0, "Display lookup window");
			this._Btn_Wnd_0.UseVisualStyleBackColor = false;
			this._Btn_Wnd_0.Visible = false;
			this._Btn_Wnd_0.Click += new System.EventHandler(this.Btn_Wnd_Click);
			this._Btn_Wnd_0.MouseEnter += new System.EventHandler(this.Btn_Wnd_MouseEnter);
			this._Btn_Wnd_0.MouseLeave += new System.EventHandler(this.Btn_Wnd_MouseLeave);
			// 
			// Frame_Total_Canada
			// 
			this.Frame_Total_Canada.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.Frame_Total_Canada.BackColor = System.Drawing.SystemColors.Control;
			this.Frame_Total_Canada.Controls.Add(this._Text1_64);
			this.Frame_Total_Canada.Controls.Add(this._Text1_62);
			this.Frame_Total_Canada.Controls.Add(this._Text1_52);
			this.Frame_Total_Canada.Controls.Add(this._Text1_56);
			this.Frame_Total_Canada.Controls.Add(this._Text1_51);
			this.Frame_Total_Canada.Controls.Add(this._Text1_45);
			this.Frame_Total_Canada.Controls.Add(this._Text1_48);
			this.Frame_Total_Canada.Controls.Add(this._Text1_47);
			this.Frame_Total_Canada.Controls.Add(this._Text1_53);
			this.Frame_Total_Canada.Controls.Add(this._Text1_50);
			this.Frame_Total_Canada.Controls.Add(this._Text1_49);
			this.Frame_Total_Canada.Controls.Add(this._Text1_57);
			this.Frame_Total_Canada.Controls.Add(this._Text1_46);
			this.Frame_Total_Canada.Controls.Add(this._Text1_55);
			this.Frame_Total_Canada.Controls.Add(this._Text1_54);
			this.Frame_Total_Canada.Controls.Add(this._Text1_63);
			this.Frame_Total_Canada.Controls.Add(this._Text1_58);
			this.Frame_Total_Canada.Controls.Add(this._Text1_60);
			this.Frame_Total_Canada.Controls.Add(this._Text1_59);
			this.Frame_Total_Canada.CurrentX = 0;
			this.Frame_Total_Canada.CurrentY = 0;
			this.Frame_Total_Canada.Cursor = System.Windows.Forms.Cursors.Default;
			this.Frame_Total_Canada.DataField = "";
			this.Frame_Total_Canada.DrawMode = 0;
			this.Frame_Total_Canada.DrawStyle = 0;
			this.Frame_Total_Canada.DrawWidth = 1;
			this.Frame_Total_Canada.FillColor = System.Drawing.SystemColors.ControlText;
			this.Frame_Total_Canada.FillStyle = 0;
			this.Frame_Total_Canada.ForeColor = System.Drawing.SystemColors.ControlText;
			this.Frame_Total_Canada.Location = new System.Drawing.Point(0, 377);
			this.Frame_Total_Canada.MouseIcon = null;
			this.Frame_Total_Canada.Name = "Frame_Total_Canada";
			this.Frame_Total_Canada.PaintBackground = true;
			this.Frame_Total_Canada.Redraw = true;
			this.Frame_Total_Canada.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.Frame_Total_Canada.Size = new System.Drawing.Size(884, 134);
			this.Frame_Total_Canada.TabIndex = 86;
			this.Frame_Total_Canada.Text = "Frame1";
			TextWidthStringFormat2.Alignment = System.Drawing.StringAlignment.Near;
			TextWidthStringFormat2.FormatFlags = ((System.Drawing.StringFormatFlags)(((System.Drawing.StringFormatFlags.FitBlackBox | System.Drawing.StringFormatFlags.LineLimit) 
            | System.Drawing.StringFormatFlags.NoClip)));
			TextWidthStringFormat2.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.None;
			TextWidthStringFormat2.LineAlignment = System.Drawing.StringAlignment.Near;
			TextWidthStringFormat2.Trimming = System.Drawing.StringTrimming.None;
			this.Frame_Total_Canada.TextWidthStringFormat = TextWidthStringFormat2;
			// 
			// _Text1_64
			// 
			this._Text1_64.AcceptsReturn = true;
			this._Text1_64.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_64.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_64.DataChanged = true;
			this._Text1_64.DataField = "untbll.curhld";
			this._Text1_64.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_64.HasChangeHistory = false;
			this._Text1_64.HasSecurity = false;
			this._Text1_64.HideCaret = false;
			this._Text1_64.IsGridTextBox = false;
			this._Text1_64.KillF7Default = false;
			this._Text1_64.Location = new System.Drawing.Point(342, 108);
			this._Text1_64.MaximumSize = new System.Drawing.Size(125, 23);
			this._Text1_64.MaxLength = 0;
			this._Text1_64.MinimumSize = new System.Drawing.Size(75, 23);
			this._Text1_64.Name = "_Text1_64";
			this._Text1_64.ReadOnly = true;
			this._Text1_64.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_64.SelectTextOnEnter = true;
			this._Text1_64.Size = new System.Drawing.Size(100, 23);
			this._Text1_64.SuppressMessages = false;
			this._Text1_64.SuppressSelectOnFocus = false;
			this._Text1_64.TabIndex = 82;
			this._Text1_64.TabStop = false;
			this._Text1_64.Tag = " ";
			this._Text1_64.Text = "Current Holdback";
			this._Text1_64.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this._Text1_64.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_64.TextChanged += new System.EventHandler(this.Text1_TextChanged);
			this._Text1_64.Enter += new System.EventHandler(this.Text1_Enter);
			this._Text1_64.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
			this._Text1_64.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
			this._Text1_64.Leave += new System.EventHandler(this.Text1_Leave);
			// 
			// _Text1_62
			// 
			this._Text1_62.AcceptsReturn = true;
			this._Text1_62.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_62.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_62.DataChanged = true;
			this._Text1_62.DataField = "untbll.slstax";
			this._Text1_62.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_62.HasChangeHistory = false;
			this._Text1_62.HasSecurity = false;
			this._Text1_62.HideCaret = false;
			this._Text1_62.IsGridTextBox = false;
			this._Text1_62.KillF7Default = false;
			this._Text1_62.Location = new System.Drawing.Point(558, 108);
			this._Text1_62.MaximumSize = new System.Drawing.Size(125, 23);
			this._Text1_62.MaxLength = 0;
			this._Text1_62.MinimumSize = new System.Drawing.Size(75, 23);
			this._Text1_62.Name = "_Text1_62";
			this._Text1_62.ReadOnly = true;
			this._Text1_62.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_62.SelectTextOnEnter = true;
			this._Text1_62.Size = new System.Drawing.Size(100, 23);
			this._Text1_62.SuppressMessages = false;
			this._Text1_62.SuppressSelectOnFocus = false;
			this._Text1_62.TabIndex = 81;
			this._Text1_62.TabStop = false;
			this._Text1_62.Tag = "";
			this._Text1_62.Text = "Current Sales Tax";
			this._Text1_62.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this._Text1_62.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_62.TextChanged += new System.EventHandler(this.Text1_TextChanged);
			this._Text1_62.Enter += new System.EventHandler(this.Text1_Enter);
			this._Text1_62.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
			this._Text1_62.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
			this._Text1_62.Leave += new System.EventHandler(this.Text1_Leave);
			// 
			// _Text1_52
			// 
			this._Text1_52.AcceptsReturn = true;
			this._Text1_52.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_52.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_52.DataChanged = true;
			this._Text1_52.DataField = "untbll.gstamt";
			this._Text1_52.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_52.HasChangeHistory = false;
			this._Text1_52.HasSecurity = false;
			this._Text1_52.HideCaret = false;
			this._Text1_52.IsGridTextBox = false;
			this._Text1_52.KillF7Default = false;
			this._Text1_52.Location = new System.Drawing.Point(342, 81);
			this._Text1_52.MaximumSize = new System.Drawing.Size(125, 23);
			this._Text1_52.MaxLength = 0;
			this._Text1_52.MinimumSize = new System.Drawing.Size(75, 23);
			this._Text1_52.Name = "_Text1_52";
			this._Text1_52.ReadOnly = true;
			this._Text1_52.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_52.SelectTextOnEnter = true;
			this._Text1_52.Size = new System.Drawing.Size(100, 23);
			this._Text1_52.SuppressMessages = false;
			this._Text1_52.SuppressSelectOnFocus = false;
			this._Text1_52.TabIndex = 80;
			this._Text1_52.TabStop = false;
			this._Text1_52.Tag = "";
			this._Text1_52.Text = "GST Amount";
			this._Text1_52.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this._Text1_52.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_52.TextChanged += new System.EventHandler(this.Text1_TextChanged);
			this._Text1_52.Enter += new System.EventHandler(this.Text1_Enter);
			this._Text1_52.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
			this._Text1_52.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
			this._Text1_52.Leave += new System.EventHandler(this.Text1_Leave);
			// 
			// _Text1_56
			// 
			this._Text1_56.AcceptsReturn = true;
			this._Text1_56.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_56.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_56.DataChanged = true;
			this._Text1_56.DataField = "untbll.hstsbj";
			this._Text1_56.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_56.HasChangeHistory = false;
			this._Text1_56.HasSecurity = false;
			this._Text1_56.HideCaret = false;
			this._Text1_56.IsGridTextBox = false;
			this._Text1_56.KillF7Default = false;
			this._Text1_56.Location = new System.Drawing.Point(774, 54);
			this._Text1_56.MaximumSize = new System.Drawing.Size(125, 23);
			this._Text1_56.MaxLength = 0;
			this._Text1_56.MinimumSize = new System.Drawing.Size(75, 23);
			this._Text1_56.Name = "_Text1_56";
			this._Text1_56.ReadOnly = true;
			this._Text1_56.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_56.SelectTextOnEnter = true;
			this._Text1_56.Size = new System.Drawing.Size(100, 23);
			this._Text1_56.SuppressMessages = false;
			this._Text1_56.SuppressSelectOnFocus = false;
			this._Text1_56.TabIndex = 78;
			this._Text1_56.TabStop = false;
			this._Text1_56.Tag = "";
			this._Text1_56.Text = "HST Taxable";
			this._Text1_56.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this._Text1_56.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_56.TextChanged += new System.EventHandler(this.Text1_TextChanged);
			this._Text1_56.Enter += new System.EventHandler(this.Text1_Enter);
			this._Text1_56.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
			this._Text1_56.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
			this._Text1_56.Leave += new System.EventHandler(this.Text1_Leave);
			// 
			// _Text1_51
			// 
			this._Text1_51.AcceptsReturn = true;
			this._Text1_51.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_51.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_51.DataChanged = true;
			this._Text1_51.DataField = "untbll.gstsbj";
			this._Text1_51.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_51.HasChangeHistory = false;
			this._Text1_51.HasSecurity = false;
			this._Text1_51.HideCaret = false;
			this._Text1_51.IsGridTextBox = false;
			this._Text1_51.KillF7Default = false;
			this._Text1_51.Location = new System.Drawing.Point(342, 54);
			this._Text1_51.MaximumSize = new System.Drawing.Size(125, 23);
			this._Text1_51.MaxLength = 0;
			this._Text1_51.MinimumSize = new System.Drawing.Size(75, 23);
			this._Text1_51.Name = "_Text1_51";
			this._Text1_51.ReadOnly = true;
			this._Text1_51.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_51.SelectTextOnEnter = true;
			this._Text1_51.Size = new System.Drawing.Size(100, 23);
			this._Text1_51.SuppressMessages = false;
			this._Text1_51.SuppressSelectOnFocus = false;
			this._Text1_51.TabIndex = 77;
			this._Text1_51.TabStop = false;
			this._Text1_51.Tag = "";
			this._Text1_51.Text = "GST Taxable";
			this._Text1_51.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this._Text1_51.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_51.TextChanged += new System.EventHandler(this.Text1_TextChanged);
			this._Text1_51.Enter += new System.EventHandler(this.Text1_Enter);
			this._Text1_51.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
			this._Text1_51.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
			this._Text1_51.Leave += new System.EventHandler(this.Text1_Leave);
			// 
			// _Text1_45
			// 
			this._Text1_45.AcceptsReturn = true;
			this._Text1_45.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_45.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_45.DataChanged = true;
			this._Text1_45.DataField = "untbll.lgrrec";
			this._Text1_45.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_45.HasChangeHistory = false;
			this._Text1_45.HasSecurity = false;
			this._Text1_45.HideCaret = false;
			this._Text1_45.IsGridTextBox = false;
			this._Text1_45.KillF7Default = false;
			this._Text1_45.Location = new System.Drawing.Point(116, 0);
			this._Text1_45.MaximumSize = new System.Drawing.Size(125, 23);
			this._Text1_45.MaxLength = 0;
			this._Text1_45.MinimumSize = new System.Drawing.Size(75, 23);
			this._Text1_45.Name = "_Text1_45";
			this._Text1_45.ReadOnly = true;
			this._Text1_45.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_45.SelectTextOnEnter = true;
			this._Text1_45.Size = new System.Drawing.Size(100, 23);
			this._Text1_45.SuppressMessages = false;
			this._Text1_45.SuppressSelectOnFocus = false;
			this._Text1_45.TabIndex = 76;
			this._Text1_45.TabStop = false;
			this._Text1_45.Tag = " ";
			this._Text1_45.Text = "Lgr Ref";
			this._Text1_45.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this._Text1_45.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_45.TextChanged += new System.EventHandler(this.Text1_TextChanged);
			this._Text1_45.Enter += new System.EventHandler(this.Text1_Enter);
			this._Text1_45.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
			this._Text1_45.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
			this._Text1_45.Leave += new System.EventHandler(this.Text1_Leave);
			// 
			// _Text1_48
			// 
			this._Text1_48.AcceptsReturn = true;
			this._Text1_48.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_48.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_48.DataChanged = true;
			this._Text1_48.DataField = "untbll.pstamt";
			this._Text1_48.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_48.HasChangeHistory = false;
			this._Text1_48.HasSecurity = false;
			this._Text1_48.HideCaret = false;
			this._Text1_48.IsGridTextBox = false;
			this._Text1_48.KillF7Default = false;
			this._Text1_48.Location = new System.Drawing.Point(558, 81);
			this._Text1_48.MaximumSize = new System.Drawing.Size(125, 23);
			this._Text1_48.MaxLength = 0;
			this._Text1_48.MinimumSize = new System.Drawing.Size(75, 23);
			this._Text1_48.Name = "_Text1_48";
			this._Text1_48.ReadOnly = true;
			this._Text1_48.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_48.SelectTextOnEnter = true;
			this._Text1_48.Size = new System.Drawing.Size(100, 23);
			this._Text1_48.SuppressMessages = false;
			this._Text1_48.SuppressSelectOnFocus = false;
			this._Text1_48.TabIndex = 64;
			this._Text1_48.TabStop = false;
			this._Text1_48.Tag = "";
			this._Text1_48.Text = "PST Amount";
			this._Text1_48.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this._Text1_48.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_48.TextChanged += new System.EventHandler(this.Text1_TextChanged);
			this._Text1_48.Enter += new System.EventHandler(this.Text1_Enter);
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
			this._Text1_47.DataField = "untbll.pstsbj";
			this._Text1_47.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_47.HasChangeHistory = false;
			this._Text1_47.HasSecurity = false;
			this._Text1_47.HideCaret = false;
			this._Text1_47.IsGridTextBox = false;
			this._Text1_47.KillF7Default = false;
			this._Text1_47.Location = new System.Drawing.Point(558, 54);
			this._Text1_47.MaximumSize = new System.Drawing.Size(125, 23);
			this._Text1_47.MaxLength = 0;
			this._Text1_47.MinimumSize = new System.Drawing.Size(75, 23);
			this._Text1_47.Name = "_Text1_47";
			this._Text1_47.ReadOnly = true;
			this._Text1_47.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_47.SelectTextOnEnter = true;
			this._Text1_47.Size = new System.Drawing.Size(100, 23);
			this._Text1_47.SuppressMessages = false;
			this._Text1_47.SuppressSelectOnFocus = false;
			this._Text1_47.TabIndex = 65;
			this._Text1_47.TabStop = false;
			this._Text1_47.Tag = "";
			this._Text1_47.Text = "PST Taxable";
			this._Text1_47.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this._Text1_47.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_47.TextChanged += new System.EventHandler(this.Text1_TextChanged);
			this._Text1_47.Enter += new System.EventHandler(this.Text1_Enter);
			this._Text1_47.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
			this._Text1_47.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
			this._Text1_47.Leave += new System.EventHandler(this.Text1_Leave);
			// 
			// _Text1_53
			// 
			this._Text1_53.AcceptsReturn = true;
			this._Text1_53.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_53.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_53.DataChanged = true;
			this._Text1_53.DataField = "untbll.balttl";
			this._Text1_53.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_53.HasChangeHistory = false;
			this._Text1_53.HasSecurity = false;
			this._Text1_53.HideCaret = false;
			this._Text1_53.IsGridTextBox = false;
			this._Text1_53.KillF7Default = false;
			this._Text1_53.Location = new System.Drawing.Point(774, 27);
			this._Text1_53.MaximumSize = new System.Drawing.Size(125, 23);
			this._Text1_53.MaxLength = 0;
			this._Text1_53.MinimumSize = new System.Drawing.Size(75, 23);
			this._Text1_53.Name = "_Text1_53";
			this._Text1_53.ReadOnly = true;
			this._Text1_53.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_53.SelectTextOnEnter = true;
			this._Text1_53.Size = new System.Drawing.Size(100, 23);
			this._Text1_53.SuppressMessages = false;
			this._Text1_53.SuppressSelectOnFocus = false;
			this._Text1_53.TabIndex = 45;
			this._Text1_53.TabStop = false;
			this._Text1_53.Tag = "";
			this._Text1_53.Text = "Balance";
			this._Text1_53.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this._Text1_53.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_53.TextChanged += new System.EventHandler(this.Text1_TextChanged);
			this._Text1_53.Enter += new System.EventHandler(this.Text1_Enter);
			this._Text1_53.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
			this._Text1_53.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
			this._Text1_53.Leave += new System.EventHandler(this.Text1_Leave);
			// 
			// _Text1_50
			// 
			this._Text1_50.AcceptsReturn = true;
			this._Text1_50.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_50.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_50.DataChanged = true;
			this._Text1_50.DataField = "untbll.prvttl";
			this._Text1_50.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_50.HasChangeHistory = false;
			this._Text1_50.HasSecurity = false;
			this._Text1_50.HideCaret = false;
			this._Text1_50.IsGridTextBox = false;
			this._Text1_50.KillF7Default = false;
			this._Text1_50.Location = new System.Drawing.Point(116, 27);
			this._Text1_50.MaximumSize = new System.Drawing.Size(125, 23);
			this._Text1_50.MaxLength = 0;
			this._Text1_50.MinimumSize = new System.Drawing.Size(75, 23);
			this._Text1_50.Name = "_Text1_50";
			this._Text1_50.ReadOnly = true;
			this._Text1_50.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_50.SelectTextOnEnter = true;
			this._Text1_50.Size = new System.Drawing.Size(100, 23);
			this._Text1_50.SuppressMessages = false;
			this._Text1_50.SuppressSelectOnFocus = false;
			this._Text1_50.TabIndex = 48;
			this._Text1_50.TabStop = false;
			this._Text1_50.Tag = " ";
			this._Text1_50.Text = "Previous";
			this._Text1_50.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this._Text1_50.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_50.TextChanged += new System.EventHandler(this.Text1_TextChanged);
			this._Text1_50.Enter += new System.EventHandler(this.Text1_Enter);
			this._Text1_50.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
			this._Text1_50.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
			this._Text1_50.Leave += new System.EventHandler(this.Text1_Leave);
			// 
			// _Text1_49
			// 
			this._Text1_49.AcceptsReturn = true;
			this._Text1_49.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_49.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_49.DataChanged = true;
			this._Text1_49.DataField = "untbll.schttl";
			this._Text1_49.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_49.HasChangeHistory = false;
			this._Text1_49.HasSecurity = false;
			this._Text1_49.HideCaret = false;
			this._Text1_49.IsGridTextBox = false;
			this._Text1_49.KillF7Default = false;
			this._Text1_49.Location = new System.Drawing.Point(342, 0);
			this._Text1_49.MaximumSize = new System.Drawing.Size(125, 23);
			this._Text1_49.MaxLength = 0;
			this._Text1_49.MinimumSize = new System.Drawing.Size(75, 23);
			this._Text1_49.Name = "_Text1_49";
			this._Text1_49.ReadOnly = true;
			this._Text1_49.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_49.SelectTextOnEnter = true;
			this._Text1_49.Size = new System.Drawing.Size(100, 23);
			this._Text1_49.SuppressMessages = false;
			this._Text1_49.SuppressSelectOnFocus = false;
			this._Text1_49.TabIndex = 51;
			this._Text1_49.TabStop = false;
			this._Text1_49.Tag = " ";
			this._Text1_49.Text = "Scheduled";
			this._Text1_49.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this._Text1_49.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_49.TextChanged += new System.EventHandler(this.Text1_TextChanged);
			this._Text1_49.Enter += new System.EventHandler(this.Text1_Enter);
			this._Text1_49.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
			this._Text1_49.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
			this._Text1_49.Leave += new System.EventHandler(this.Text1_Leave);
			// 
			// _Text1_57
			// 
			this._Text1_57.AcceptsReturn = true;
			this._Text1_57.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_57.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_57.DataChanged = true;
			this._Text1_57.DataField = "untbll.hstamt";
			this._Text1_57.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_57.HasChangeHistory = false;
			this._Text1_57.HasSecurity = false;
			this._Text1_57.HideCaret = false;
			this._Text1_57.IsGridTextBox = false;
			this._Text1_57.KillF7Default = false;
			this._Text1_57.Location = new System.Drawing.Point(774, 81);
			this._Text1_57.MaximumSize = new System.Drawing.Size(125, 23);
			this._Text1_57.MaxLength = 0;
			this._Text1_57.MinimumSize = new System.Drawing.Size(75, 23);
			this._Text1_57.Name = "_Text1_57";
			this._Text1_57.ReadOnly = true;
			this._Text1_57.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_57.SelectTextOnEnter = true;
			this._Text1_57.Size = new System.Drawing.Size(100, 23);
			this._Text1_57.SuppressMessages = false;
			this._Text1_57.SuppressSelectOnFocus = false;
			this._Text1_57.TabIndex = 66;
			this._Text1_57.TabStop = false;
			this._Text1_57.Tag = "";
			this._Text1_57.Text = "HST Amount";
			this._Text1_57.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this._Text1_57.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_57.TextChanged += new System.EventHandler(this.Text1_TextChanged);
			this._Text1_57.Enter += new System.EventHandler(this.Text1_Enter);
			this._Text1_57.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
			this._Text1_57.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
			this._Text1_57.Leave += new System.EventHandler(this.Text1_Leave);
			// 
			// _Text1_46
			// 
			this._Text1_46.AcceptsReturn = true;
			this._Text1_46.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_46.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_46.DataChanged = true;
			this._Text1_46.DataField = "untbll.retttl";
			this._Text1_46.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_46.HasChangeHistory = false;
			this._Text1_46.HasSecurity = false;
			this._Text1_46.HideCaret = false;
			this._Text1_46.IsGridTextBox = false;
			this._Text1_46.KillF7Default = false;
			this._Text1_46.Location = new System.Drawing.Point(116, 54);
			this._Text1_46.MaximumSize = new System.Drawing.Size(125, 23);
			this._Text1_46.MaxLength = 0;
			this._Text1_46.MinimumSize = new System.Drawing.Size(75, 23);
			this._Text1_46.Name = "_Text1_46";
			this._Text1_46.ReadOnly = true;
			this._Text1_46.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_46.SelectTextOnEnter = true;
			this._Text1_46.Size = new System.Drawing.Size(100, 23);
			this._Text1_46.SuppressMessages = false;
			this._Text1_46.SuppressSelectOnFocus = false;
			this._Text1_46.TabIndex = 44;
			this._Text1_46.TabStop = false;
			this._Text1_46.Tag = " ";
			this._Text1_46.Text = "Total Holdback";
			this._Text1_46.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this._Text1_46.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_46.TextChanged += new System.EventHandler(this.Text1_TextChanged);
			this._Text1_46.Enter += new System.EventHandler(this.Text1_Enter);
			this._Text1_46.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
			this._Text1_46.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
			this._Text1_46.Leave += new System.EventHandler(this.Text1_Leave);
			// 
			// _Text1_55
			// 
			this._Text1_55.AcceptsReturn = true;
			this._Text1_55.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_55.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_55.DataChanged = true;
			this._Text1_55.DataField = "untbll.curttl";
			this._Text1_55.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_55.HasChangeHistory = false;
			this._Text1_55.HasSecurity = false;
			this._Text1_55.HideCaret = false;
			this._Text1_55.IsGridTextBox = false;
			this._Text1_55.KillF7Default = false;
			this._Text1_55.Location = new System.Drawing.Point(342, 27);
			this._Text1_55.MaximumSize = new System.Drawing.Size(125, 23);
			this._Text1_55.MaxLength = 0;
			this._Text1_55.MinimumSize = new System.Drawing.Size(75, 23);
			this._Text1_55.Name = "_Text1_55";
			this._Text1_55.ReadOnly = true;
			this._Text1_55.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_55.SelectTextOnEnter = true;
			this._Text1_55.Size = new System.Drawing.Size(100, 23);
			this._Text1_55.SuppressMessages = false;
			this._Text1_55.SuppressSelectOnFocus = false;
			this._Text1_55.TabIndex = 47;
			this._Text1_55.TabStop = false;
			this._Text1_55.Tag = " ";
			this._Text1_55.Text = "Current";
			this._Text1_55.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this._Text1_55.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_55.TextChanged += new System.EventHandler(this.Text1_TextChanged);
			this._Text1_55.Enter += new System.EventHandler(this.Text1_Enter);
			this._Text1_55.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
			this._Text1_55.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
			this._Text1_55.Leave += new System.EventHandler(this.Text1_Leave);
			// 
			// _Text1_54
			// 
			this._Text1_54.AcceptsReturn = true;
			this._Text1_54.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_54.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_54.DataChanged = true;
			this._Text1_54.DataField = "untbll.chgttl";
			this._Text1_54.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_54.HasChangeHistory = false;
			this._Text1_54.HasSecurity = false;
			this._Text1_54.HideCaret = false;
			this._Text1_54.IsGridTextBox = false;
			this._Text1_54.KillF7Default = false;
			this._Text1_54.Location = new System.Drawing.Point(558, 0);
			this._Text1_54.MaximumSize = new System.Drawing.Size(125, 23);
			this._Text1_54.MaxLength = 0;
			this._Text1_54.MinimumSize = new System.Drawing.Size(75, 23);
			this._Text1_54.Name = "_Text1_54";
			this._Text1_54.ReadOnly = true;
			this._Text1_54.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_54.SelectTextOnEnter = true;
			this._Text1_54.Size = new System.Drawing.Size(100, 23);
			this._Text1_54.SuppressMessages = false;
			this._Text1_54.SuppressSelectOnFocus = false;
			this._Text1_54.TabIndex = 50;
			this._Text1_54.TabStop = false;
			this._Text1_54.Tag = "";
			this._Text1_54.Text = "Changes";
			this._Text1_54.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this._Text1_54.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_54.TextChanged += new System.EventHandler(this.Text1_TextChanged);
			this._Text1_54.Enter += new System.EventHandler(this.Text1_Enter);
			this._Text1_54.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
			this._Text1_54.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
			this._Text1_54.Leave += new System.EventHandler(this.Text1_Leave);
			// 
			// _Text1_63
			// 
			this._Text1_63.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_63.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_63.DataChanged = true;
			this._Text1_63.DataField = "untbll.invttl";
			this._Text1_63.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_63.HasChangeHistory = false;
			this._Text1_63.HasSecurity = false;
			this._Text1_63.HideCaret = false;
			this._Text1_63.IsGridTextBox = false;
			this._Text1_63.KillF7Default = false;
			this._Text1_63.Location = new System.Drawing.Point(774, 108);
			this._Text1_63.MaximumSize = new System.Drawing.Size(125, 23);
			this._Text1_63.MaxLength = 0;
			this._Text1_63.MinimumSize = new System.Drawing.Size(75, 23);
			this._Text1_63.Name = "_Text1_63";
			this._Text1_63.ReadOnly = true;
			this._Text1_63.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_63.SelectTextOnEnter = true;
			this._Text1_63.Size = new System.Drawing.Size(100, 23);
			this._Text1_63.SuppressMessages = false;
			this._Text1_63.SuppressSelectOnFocus = false;
			this._Text1_63.TabIndex = 67;
			this._Text1_63.TabStop = false;
			this._Text1_63.Tag = "";
			this._Text1_63.Text = "Invoice Total";
			this._Text1_63.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this._Text1_63.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_63.TextChanged += new System.EventHandler(this.Text1_TextChanged);
			this._Text1_63.Enter += new System.EventHandler(this.Text1_Enter);
			this._Text1_63.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
			this._Text1_63.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
			this._Text1_63.Leave += new System.EventHandler(this.Text1_Leave);
			// 
			// _Text1_58
			// 
			this._Text1_58.AcceptsReturn = true;
			this._Text1_58.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_58.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_58.DataChanged = true;
			this._Text1_58.DataField = "untbll.crtdue";
			this._Text1_58.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_58.HasChangeHistory = false;
			this._Text1_58.HasSecurity = false;
			this._Text1_58.HideCaret = false;
			this._Text1_58.IsGridTextBox = false;
			this._Text1_58.KillF7Default = false;
			this._Text1_58.Location = new System.Drawing.Point(116, 108);
			this._Text1_58.MaximumSize = new System.Drawing.Size(125, 23);
			this._Text1_58.MaxLength = 0;
			this._Text1_58.MinimumSize = new System.Drawing.Size(75, 23);
			this._Text1_58.Name = "_Text1_58";
			this._Text1_58.ReadOnly = true;
			this._Text1_58.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_58.SelectTextOnEnter = true;
			this._Text1_58.Size = new System.Drawing.Size(100, 23);
			this._Text1_58.SuppressMessages = false;
			this._Text1_58.SuppressSelectOnFocus = false;
			this._Text1_58.TabIndex = 19;
			this._Text1_58.TabStop = false;
			this._Text1_58.Tag = " ";
			this._Text1_58.Text = "Current Due";
			this._Text1_58.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this._Text1_58.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_58.TextChanged += new System.EventHandler(this.Text1_TextChanged);
			this._Text1_58.Enter += new System.EventHandler(this.Text1_Enter);
			this._Text1_58.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
			this._Text1_58.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
			this._Text1_58.Leave += new System.EventHandler(this.Text1_Leave);
			// 
			// _Text1_60
			// 
			this._Text1_60.AcceptsReturn = true;
			this._Text1_60.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_60.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_60.DataChanged = true;
			this._Text1_60.DataField = "untbll.cmpttl";
			this._Text1_60.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_60.HasChangeHistory = false;
			this._Text1_60.HasSecurity = false;
			this._Text1_60.HideCaret = false;
			this._Text1_60.IsGridTextBox = false;
			this._Text1_60.KillF7Default = false;
			this._Text1_60.Location = new System.Drawing.Point(558, 27);
			this._Text1_60.MaximumSize = new System.Drawing.Size(125, 23);
			this._Text1_60.MaxLength = 0;
			this._Text1_60.MinimumSize = new System.Drawing.Size(75, 23);
			this._Text1_60.Name = "_Text1_60";
			this._Text1_60.ReadOnly = true;
			this._Text1_60.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_60.SelectTextOnEnter = true;
			this._Text1_60.Size = new System.Drawing.Size(100, 23);
			this._Text1_60.SuppressMessages = false;
			this._Text1_60.SuppressSelectOnFocus = false;
			this._Text1_60.TabIndex = 46;
			this._Text1_60.TabStop = false;
			this._Text1_60.Tag = "";
			this._Text1_60.Text = "Total";
			this._Text1_60.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this._Text1_60.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_60.TextChanged += new System.EventHandler(this.Text1_TextChanged);
			this._Text1_60.Enter += new System.EventHandler(this.Text1_Enter);
			this._Text1_60.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
			this._Text1_60.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
			this._Text1_60.Leave += new System.EventHandler(this.Text1_Leave);
			// 
			// _Text1_59
			// 
			this._Text1_59.AcceptsReturn = true;
			this._Text1_59.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_59.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_59.DataChanged = true;
			this._Text1_59.DataField = "untbll.conttl";
			this._Text1_59.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_59.HasChangeHistory = false;
			this._Text1_59.HasSecurity = false;
			this._Text1_59.HideCaret = false;
			this._Text1_59.IsGridTextBox = false;
			this._Text1_59.KillF7Default = false;
			this._Text1_59.Location = new System.Drawing.Point(774, 0);
			this._Text1_59.MaximumSize = new System.Drawing.Size(125, 23);
			this._Text1_59.MaxLength = 0;
			this._Text1_59.MinimumSize = new System.Drawing.Size(75, 23);
			this._Text1_59.Name = "_Text1_59";
			this._Text1_59.ReadOnly = true;
			this._Text1_59.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_59.SelectTextOnEnter = true;
			this._Text1_59.Size = new System.Drawing.Size(100, 23);
			this._Text1_59.SuppressMessages = false;
			this._Text1_59.SuppressSelectOnFocus = false;
			this._Text1_59.TabIndex = 49;
			this._Text1_59.TabStop = false;
			this._Text1_59.Tag = "";
			this._Text1_59.Text = "Contract";
			this._Text1_59.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this._Text1_59.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_59.TextChanged += new System.EventHandler(this.Text1_TextChanged);
			this._Text1_59.Enter += new System.EventHandler(this.Text1_Enter);
			this._Text1_59.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
			this._Text1_59.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
			this._Text1_59.Leave += new System.EventHandler(this.Text1_Leave);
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
			this.Text2.Location = new System.Drawing.Point(62, 214);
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
            // Frame_Total
            // 
            this.Frame_Total.BackColor = System.Drawing.SystemColors.Control;
			this.Frame_Total.Controls.Add(this._Text1_38);
			this.Frame_Total.Controls.Add(this._Text1_29);
			this.Frame_Total.Controls.Add(this._Text1_31);
			this.Frame_Total.Controls.Add(this._Text1_25);
			this.Frame_Total.Controls.Add(this._Text1_21);
			this.Frame_Total.Controls.Add(this._Text1_8);
			this.Frame_Total.Controls.Add(this._Text1_32);
			this.Frame_Total.Controls.Add(this._Text1_27);
			this.Frame_Total.Controls.Add(this._Text1_22);
			this.Frame_Total.Controls.Add(this._Text1_19);
			this.Frame_Total.Controls.Add(this._Text1_34);
			this.Frame_Total.Controls.Add(this._Text1_28);
			this.Frame_Total.Controls.Add(this._Text1_24);
			this.Frame_Total.Controls.Add(this._Text1_20);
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
			this.Frame_Total.Location = new System.Drawing.Point(0, 404);
			this.Frame_Total.MouseIcon = null;
			this.Frame_Total.Name = "Frame_Total";
			this.Frame_Total.PaintBackground = true;
			this.Frame_Total.Redraw = true;
			this.Frame_Total.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.Frame_Total.Size = new System.Drawing.Size(884, 108);
			this.Frame_Total.TabIndex = 43;
			this.Frame_Total.Text = "Frame1";
			TextWidthStringFormat3.Alignment = System.Drawing.StringAlignment.Near;
			TextWidthStringFormat3.FormatFlags = ((System.Drawing.StringFormatFlags)(((System.Drawing.StringFormatFlags.FitBlackBox | System.Drawing.StringFormatFlags.LineLimit) 
            | System.Drawing.StringFormatFlags.NoClip)));
			TextWidthStringFormat3.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.None;
			TextWidthStringFormat3.LineAlignment = System.Drawing.StringAlignment.Near;
			TextWidthStringFormat3.Trimming = System.Drawing.StringTrimming.None;
			this.Frame_Total.TextWidthStringFormat = TextWidthStringFormat3;
			// 
			// _Text1_38
			// 
			this._Text1_38.AcceptsReturn = true;
			this._Text1_38.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_38.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_38.DataChanged = true;
			this._Text1_38.DataField = "untbll.lgrrec";
			this._Text1_38.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_38.HasChangeHistory = false;
			this._Text1_38.HasSecurity = false;
			this._Text1_38.HideCaret = false;
			this._Text1_38.IsGridTextBox = false;
			this._Text1_38.KillF7Default = false;
			this._Text1_38.Location = new System.Drawing.Point(116, 0);
			this._Text1_38.MaximumSize = new System.Drawing.Size(125, 23);
			this._Text1_38.MaxLength = 0;
			this._Text1_38.MinimumSize = new System.Drawing.Size(75, 23);
			this._Text1_38.Name = "_Text1_38";
			this._Text1_38.ReadOnly = true;
			this._Text1_38.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_38.SelectTextOnEnter = true;
			this._Text1_38.Size = new System.Drawing.Size(100, 23);
			this._Text1_38.SuppressMessages = false;
			this._Text1_38.SuppressSelectOnFocus = false;
			this._Text1_38.TabIndex = 76;
			this._Text1_38.TabStop = false;
			this._Text1_38.Tag = " ";
			this._Text1_38.Text = "Lgr Ref";
			this._Text1_38.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this._Text1_38.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_38.TextChanged += new System.EventHandler(this.Text1_TextChanged);
			this._Text1_38.Enter += new System.EventHandler(this.Text1_Enter);
			this._Text1_38.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
			this._Text1_38.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
			this._Text1_38.Leave += new System.EventHandler(this.Text1_Leave);
			// 
			// _Text1_29
			// 
			this._Text1_29.AcceptsReturn = true;
			this._Text1_29.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_29.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_29.DataChanged = true;
			this._Text1_29.DataField = "untbll.slstax";
			this._Text1_29.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_29.HasChangeHistory = false;
			this._Text1_29.HasSecurity = false;
			this._Text1_29.HideCaret = false;
			this._Text1_29.IsGridTextBox = false;
			this._Text1_29.KillF7Default = false;
			this._Text1_29.Location = new System.Drawing.Point(116, 81);
			this._Text1_29.MaximumSize = new System.Drawing.Size(125, 23);
			this._Text1_29.MaxLength = 0;
			this._Text1_29.MinimumSize = new System.Drawing.Size(75, 23);
			this._Text1_29.Name = "_Text1_29";
			this._Text1_29.ReadOnly = true;
			this._Text1_29.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_29.SelectTextOnEnter = true;
			this._Text1_29.Size = new System.Drawing.Size(100, 23);
			this._Text1_29.SuppressMessages = false;
			this._Text1_29.SuppressSelectOnFocus = false;
			this._Text1_29.TabIndex = 64;
			this._Text1_29.TabStop = false;
			this._Text1_29.Tag = "";
			this._Text1_29.Text = "Sales Tax";
			this._Text1_29.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this._Text1_29.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_29.TextChanged += new System.EventHandler(this.Text1_TextChanged);
			this._Text1_29.Enter += new System.EventHandler(this.Text1_Enter);
			this._Text1_29.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
			this._Text1_29.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
			this._Text1_29.Leave += new System.EventHandler(this.Text1_Leave);
			// 
			// _Text1_31
			// 
			this._Text1_31.AcceptsReturn = true;
			this._Text1_31.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_31.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_31.DataChanged = true;
			this._Text1_31.DataField = "untbll.taxabl";
			this._Text1_31.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_31.HasChangeHistory = false;
			this._Text1_31.HasSecurity = false;
			this._Text1_31.HideCaret = false;
			this._Text1_31.IsGridTextBox = false;
			this._Text1_31.KillF7Default = false;
			this._Text1_31.Location = new System.Drawing.Point(342, 81);
			this._Text1_31.MaximumSize = new System.Drawing.Size(125, 23);
			this._Text1_31.MaxLength = 0;
			this._Text1_31.MinimumSize = new System.Drawing.Size(75, 23);
			this._Text1_31.Name = "_Text1_31";
			this._Text1_31.ReadOnly = true;
			this._Text1_31.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_31.SelectTextOnEnter = true;
			this._Text1_31.Size = new System.Drawing.Size(100, 23);
			this._Text1_31.SuppressMessages = false;
			this._Text1_31.SuppressSelectOnFocus = false;
			this._Text1_31.TabIndex = 65;
			this._Text1_31.TabStop = false;
			this._Text1_31.Tag = "";
			this._Text1_31.Text = "Taxable";
			this._Text1_31.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this._Text1_31.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_31.TextChanged += new System.EventHandler(this.Text1_TextChanged);
			this._Text1_31.Enter += new System.EventHandler(this.Text1_Enter);
			this._Text1_31.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
			this._Text1_31.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
			this._Text1_31.Leave += new System.EventHandler(this.Text1_Leave);
			// 
			// _Text1_25
			// 
			this._Text1_25.AcceptsReturn = true;
			this._Text1_25.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_25.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_25.DataChanged = true;
			this._Text1_25.DataField = "untbll.balttl";
			this._Text1_25.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_25.HasChangeHistory = false;
			this._Text1_25.HasSecurity = false;
			this._Text1_25.HideCaret = false;
			this._Text1_25.IsGridTextBox = false;
			this._Text1_25.KillF7Default = false;
			this._Text1_25.Location = new System.Drawing.Point(342, 54);
			this._Text1_25.MaximumSize = new System.Drawing.Size(125, 23);
			this._Text1_25.MaxLength = 0;
			this._Text1_25.MinimumSize = new System.Drawing.Size(75, 23);
			this._Text1_25.Name = "_Text1_25";
			this._Text1_25.ReadOnly = true;
			this._Text1_25.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_25.SelectTextOnEnter = true;
			this._Text1_25.Size = new System.Drawing.Size(100, 23);
			this._Text1_25.SuppressMessages = false;
			this._Text1_25.SuppressSelectOnFocus = false;
			this._Text1_25.TabIndex = 45;
			this._Text1_25.TabStop = false;
			this._Text1_25.Tag = "";
			this._Text1_25.Text = "Balance";
			this._Text1_25.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this._Text1_25.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_25.TextChanged += new System.EventHandler(this.Text1_TextChanged);
			this._Text1_25.Enter += new System.EventHandler(this.Text1_Enter);
			this._Text1_25.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
			this._Text1_25.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
			this._Text1_25.Leave += new System.EventHandler(this.Text1_Leave);
			// 
			// _Text1_21
			// 
			this._Text1_21.AcceptsReturn = true;
			this._Text1_21.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_21.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_21.DataChanged = true;
			this._Text1_21.DataField = "untbll.prvttl";
			this._Text1_21.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_21.HasChangeHistory = false;
			this._Text1_21.HasSecurity = false;
			this._Text1_21.HideCaret = false;
			this._Text1_21.IsGridTextBox = false;
			this._Text1_21.KillF7Default = false;
			this._Text1_21.Location = new System.Drawing.Point(342, 27);
			this._Text1_21.MaximumSize = new System.Drawing.Size(125, 23);
			this._Text1_21.MaxLength = 0;
			this._Text1_21.MinimumSize = new System.Drawing.Size(75, 23);
			this._Text1_21.Name = "_Text1_21";
			this._Text1_21.ReadOnly = true;
			this._Text1_21.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_21.SelectTextOnEnter = true;
			this._Text1_21.Size = new System.Drawing.Size(100, 23);
			this._Text1_21.SuppressMessages = false;
			this._Text1_21.SuppressSelectOnFocus = false;
			this._Text1_21.TabIndex = 48;
			this._Text1_21.TabStop = false;
			this._Text1_21.Tag = " ";
			this._Text1_21.Text = "Previous";
			this._Text1_21.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this._Text1_21.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_21.TextChanged += new System.EventHandler(this.Text1_TextChanged);
			this._Text1_21.Enter += new System.EventHandler(this.Text1_Enter);
			this._Text1_21.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
			this._Text1_21.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
			this._Text1_21.Leave += new System.EventHandler(this.Text1_Leave);
			// 
			// _Text1_8
			// 
			this._Text1_8.AcceptsReturn = true;
			this._Text1_8.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_8.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_8.DataChanged = true;
			this._Text1_8.DataField = "untbll.schttl";
			this._Text1_8.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_8.HasChangeHistory = false;
			this._Text1_8.HasSecurity = false;
			this._Text1_8.HideCaret = false;
			this._Text1_8.IsGridTextBox = false;
			this._Text1_8.KillF7Default = false;
			this._Text1_8.Location = new System.Drawing.Point(342, 0);
			this._Text1_8.MaximumSize = new System.Drawing.Size(125, 23);
			this._Text1_8.MaxLength = 0;
			this._Text1_8.MinimumSize = new System.Drawing.Size(75, 23);
			this._Text1_8.Name = "_Text1_8";
			this._Text1_8.ReadOnly = true;
			this._Text1_8.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_8.SelectTextOnEnter = true;
			this._Text1_8.Size = new System.Drawing.Size(100, 23);
			this._Text1_8.SuppressMessages = false;
			this._Text1_8.SuppressSelectOnFocus = false;
			this._Text1_8.TabIndex = 51;
			this._Text1_8.TabStop = false;
			this._Text1_8.Tag = " ";
			this._Text1_8.Text = "Scheduled";
			this._Text1_8.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this._Text1_8.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_8.TextChanged += new System.EventHandler(this.Text1_TextChanged);
			this._Text1_8.Enter += new System.EventHandler(this.Text1_Enter);
			this._Text1_8.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
			this._Text1_8.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
			this._Text1_8.Leave += new System.EventHandler(this.Text1_Leave);
			// 
			// _Text1_32
			// 
			this._Text1_32.AcceptsReturn = true;
			this._Text1_32.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_32.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_32.DataChanged = true;
			this._Text1_32.DataField = "untbll.nontax";
			this._Text1_32.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_32.HasChangeHistory = false;
			this._Text1_32.HasSecurity = false;
			this._Text1_32.HideCaret = false;
			this._Text1_32.IsGridTextBox = false;
			this._Text1_32.KillF7Default = false;
			this._Text1_32.Location = new System.Drawing.Point(558, 81);
			this._Text1_32.MaximumSize = new System.Drawing.Size(125, 23);
			this._Text1_32.MaxLength = 0;
			this._Text1_32.MinimumSize = new System.Drawing.Size(75, 23);
			this._Text1_32.Name = "_Text1_32";
			this._Text1_32.ReadOnly = true;
			this._Text1_32.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_32.SelectTextOnEnter = true;
			this._Text1_32.Size = new System.Drawing.Size(100, 23);
			this._Text1_32.SuppressMessages = false;
			this._Text1_32.SuppressSelectOnFocus = false;
			this._Text1_32.TabIndex = 66;
			this._Text1_32.TabStop = false;
			this._Text1_32.Tag = "";
			this._Text1_32.Text = "Non Tax";
			this._Text1_32.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this._Text1_32.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_32.TextChanged += new System.EventHandler(this.Text1_TextChanged);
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
			this._Text1_27.DataField = "untbll.retttl";
			this._Text1_27.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_27.HasChangeHistory = false;
			this._Text1_27.HasSecurity = false;
			this._Text1_27.HideCaret = false;
			this._Text1_27.IsGridTextBox = false;
			this._Text1_27.KillF7Default = false;
			this._Text1_27.Location = new System.Drawing.Point(558, 54);
			this._Text1_27.MaximumSize = new System.Drawing.Size(125, 23);
			this._Text1_27.MaxLength = 0;
			this._Text1_27.MinimumSize = new System.Drawing.Size(75, 23);
			this._Text1_27.Name = "_Text1_27";
			this._Text1_27.ReadOnly = true;
			this._Text1_27.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_27.SelectTextOnEnter = true;
			this._Text1_27.Size = new System.Drawing.Size(100, 23);
			this._Text1_27.SuppressMessages = false;
			this._Text1_27.SuppressSelectOnFocus = false;
			this._Text1_27.TabIndex = 44;
			this._Text1_27.TabStop = false;
			this._Text1_27.Tag = " ";
			this._Text1_27.Text = "Retained";
			this._Text1_27.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this._Text1_27.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_27.TextChanged += new System.EventHandler(this.Text1_TextChanged);
			this._Text1_27.Enter += new System.EventHandler(this.Text1_Enter);
			this._Text1_27.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
			this._Text1_27.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
			this._Text1_27.Leave += new System.EventHandler(this.Text1_Leave);
			// 
			// _Text1_22
			// 
			this._Text1_22.AcceptsReturn = true;
			this._Text1_22.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_22.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_22.DataChanged = true;
			this._Text1_22.DataField = "untbll.curttl";
			this._Text1_22.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_22.HasChangeHistory = false;
			this._Text1_22.HasSecurity = false;
			this._Text1_22.HideCaret = false;
			this._Text1_22.IsGridTextBox = false;
			this._Text1_22.KillF7Default = false;
			this._Text1_22.Location = new System.Drawing.Point(558, 27);
			this._Text1_22.MaximumSize = new System.Drawing.Size(125, 23);
			this._Text1_22.MaxLength = 0;
			this._Text1_22.MinimumSize = new System.Drawing.Size(75, 23);
			this._Text1_22.Name = "_Text1_22";
			this._Text1_22.ReadOnly = true;
			this._Text1_22.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_22.SelectTextOnEnter = true;
			this._Text1_22.Size = new System.Drawing.Size(100, 23);
			this._Text1_22.SuppressMessages = false;
			this._Text1_22.SuppressSelectOnFocus = false;
			this._Text1_22.TabIndex = 47;
			this._Text1_22.TabStop = false;
			this._Text1_22.Tag = " ";
			this._Text1_22.Text = "Current";
			this._Text1_22.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this._Text1_22.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_22.TextChanged += new System.EventHandler(this.Text1_TextChanged);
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
			this._Text1_19.DataField = "untbll.chgttl";
			this._Text1_19.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_19.HasChangeHistory = false;
			this._Text1_19.HasSecurity = false;
			this._Text1_19.HideCaret = false;
			this._Text1_19.IsGridTextBox = false;
			this._Text1_19.KillF7Default = false;
			this._Text1_19.Location = new System.Drawing.Point(558, 0);
			this._Text1_19.MaximumSize = new System.Drawing.Size(125, 23);
			this._Text1_19.MaxLength = 0;
			this._Text1_19.MinimumSize = new System.Drawing.Size(75, 23);
			this._Text1_19.Name = "_Text1_19";
			this._Text1_19.ReadOnly = true;
			this._Text1_19.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_19.SelectTextOnEnter = true;
			this._Text1_19.Size = new System.Drawing.Size(100, 23);
			this._Text1_19.SuppressMessages = false;
			this._Text1_19.SuppressSelectOnFocus = false;
			this._Text1_19.TabIndex = 50;
			this._Text1_19.TabStop = false;
			this._Text1_19.Tag = "";
			this._Text1_19.Text = "Changes";
			this._Text1_19.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this._Text1_19.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_19.TextChanged += new System.EventHandler(this.Text1_TextChanged);
			this._Text1_19.Enter += new System.EventHandler(this.Text1_Enter);
			this._Text1_19.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
			this._Text1_19.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
			this._Text1_19.Leave += new System.EventHandler(this.Text1_Leave);
			// 
			// _Text1_34
			// 
			this._Text1_34.AcceptsReturn = true;
			this._Text1_34.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_34.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_34.DataChanged = true;
			this._Text1_34.DataField = "untbll.invttl";
			this._Text1_34.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_34.HasChangeHistory = false;
			this._Text1_34.HasSecurity = false;
			this._Text1_34.HideCaret = false;
			this._Text1_34.IsGridTextBox = false;
			this._Text1_34.KillF7Default = false;
			this._Text1_34.Location = new System.Drawing.Point(774, 81);
			this._Text1_34.MaximumSize = new System.Drawing.Size(125, 23);
			this._Text1_34.MaxLength = 0;
			this._Text1_34.MinimumSize = new System.Drawing.Size(75, 23);
			this._Text1_34.Name = "_Text1_34";
			this._Text1_34.ReadOnly = true;
			this._Text1_34.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_34.SelectTextOnEnter = true;
			this._Text1_34.Size = new System.Drawing.Size(100, 23);
			this._Text1_34.SuppressMessages = false;
			this._Text1_34.SuppressSelectOnFocus = false;
			this._Text1_34.TabIndex = 67;
			this._Text1_34.TabStop = false;
			this._Text1_34.Tag = "";
			this._Text1_34.Text = "Inv Total";
			this._Text1_34.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this._Text1_34.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_34.TextChanged += new System.EventHandler(this.Text1_TextChanged);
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
			this._Text1_28.DataField = "untbll.crtdue";
			this._Text1_28.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_28.HasChangeHistory = false;
			this._Text1_28.HasSecurity = false;
			this._Text1_28.HideCaret = false;
			this._Text1_28.IsGridTextBox = false;
			this._Text1_28.KillF7Default = false;
			this._Text1_28.Location = new System.Drawing.Point(774, 54);
			this._Text1_28.MaximumSize = new System.Drawing.Size(125, 23);
			this._Text1_28.MaxLength = 0;
			this._Text1_28.MinimumSize = new System.Drawing.Size(75, 23);
			this._Text1_28.Name = "_Text1_28";
			this._Text1_28.ReadOnly = true;
			this._Text1_28.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_28.SelectTextOnEnter = true;
			this._Text1_28.Size = new System.Drawing.Size(100, 23);
			this._Text1_28.SuppressMessages = false;
			this._Text1_28.SuppressSelectOnFocus = false;
			this._Text1_28.TabIndex = 19;
			this._Text1_28.TabStop = false;
			this._Text1_28.Tag = " ";
			this._Text1_28.Text = "Current Due";
			this._Text1_28.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this._Text1_28.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_28.TextChanged += new System.EventHandler(this.Text1_TextChanged);
			this._Text1_28.Enter += new System.EventHandler(this.Text1_Enter);
			this._Text1_28.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
			this._Text1_28.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
			this._Text1_28.Leave += new System.EventHandler(this.Text1_Leave);
			// 
			// _Text1_24
			// 
			this._Text1_24.AcceptsReturn = true;
			this._Text1_24.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_24.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_24.DataChanged = true;
			this._Text1_24.DataField = "untbll.cmpttl";
			this._Text1_24.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_24.HasChangeHistory = false;
			this._Text1_24.HasSecurity = false;
			this._Text1_24.HideCaret = false;
			this._Text1_24.IsGridTextBox = false;
			this._Text1_24.KillF7Default = false;
			this._Text1_24.Location = new System.Drawing.Point(774, 27);
			this._Text1_24.MaximumSize = new System.Drawing.Size(125, 23);
			this._Text1_24.MaxLength = 0;
			this._Text1_24.MinimumSize = new System.Drawing.Size(75, 23);
			this._Text1_24.Name = "_Text1_24";
			this._Text1_24.ReadOnly = true;
			this._Text1_24.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_24.SelectTextOnEnter = true;
			this._Text1_24.Size = new System.Drawing.Size(100, 23);
			this._Text1_24.SuppressMessages = false;
			this._Text1_24.SuppressSelectOnFocus = false;
			this._Text1_24.TabIndex = 46;
			this._Text1_24.TabStop = false;
			this._Text1_24.Tag = "";
			this._Text1_24.Text = "Total";
			this._Text1_24.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this._Text1_24.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_24.TextChanged += new System.EventHandler(this.Text1_TextChanged);
			this._Text1_24.Enter += new System.EventHandler(this.Text1_Enter);
			this._Text1_24.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
			this._Text1_24.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
			this._Text1_24.Leave += new System.EventHandler(this.Text1_Leave);
			// 
			// _Text1_20
			// 
			this._Text1_20.AcceptsReturn = true;
			this._Text1_20.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_20.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_20.DataChanged = true;
			this._Text1_20.DataField = "untbll.conttl";
			this._Text1_20.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_20.HasChangeHistory = false;
			this._Text1_20.HasSecurity = false;
			this._Text1_20.HideCaret = false;
			this._Text1_20.IsGridTextBox = false;
			this._Text1_20.KillF7Default = false;
			this._Text1_20.Location = new System.Drawing.Point(774, 0);
			this._Text1_20.MaximumSize = new System.Drawing.Size(125, 23);
			this._Text1_20.MaxLength = 0;
			this._Text1_20.MinimumSize = new System.Drawing.Size(75, 23);
			this._Text1_20.Name = "_Text1_20";
			this._Text1_20.ReadOnly = true;
			this._Text1_20.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_20.SelectTextOnEnter = true;
			this._Text1_20.Size = new System.Drawing.Size(100, 23);
			this._Text1_20.SuppressMessages = false;
			this._Text1_20.SuppressSelectOnFocus = false;
			this._Text1_20.TabIndex = 49;
			this._Text1_20.TabStop = false;
			this._Text1_20.Tag = "";
			this._Text1_20.Text = "Contract";
			this._Text1_20.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this._Text1_20.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_20.TextChanged += new System.EventHandler(this.Text1_TextChanged);
			this._Text1_20.Enter += new System.EventHandler(this.Text1_Enter);
			this._Text1_20.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
			this._Text1_20.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
			this._Text1_20.Leave += new System.EventHandler(this.Text1_Leave);
			// 
			// pnlOptionButtons
			// 
			this.pnlOptionButtons.BackColor = System.Drawing.SystemColors.MenuBar;
			this.pnlOptionButtons.Controls.Add(this._Btn_View_1);
			this.pnlOptionButtons.Controls.Add(this._Btn_View_5);
			this.pnlOptionButtons.Controls.Add(this._Btn_View_2);
			this.pnlOptionButtons.Controls.Add(this._Btn_View_3);
			this.pnlOptionButtons.Controls.Add(this._Btn_View_4);
			this.pnlOptionButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.pnlOptionButtons.Location = new System.Drawing.Point(0, 512);
			this.pnlOptionButtons.Name = "pnlOptionButtons";
			this.pnlOptionButtons.Size = new System.Drawing.Size(884, 28);
			this.pnlOptionButtons.TabIndex = 85;
			// 
			// mbToolBar1
			// 
			this.mbToolBar1.BackColor = System.Drawing.SystemColors.MenuBar;
			this.mbToolBar1.Dock = System.Windows.Forms.DockStyle.Top;
			this.mbToolBar1.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.mbToolBar1.Location = new System.Drawing.Point(0, 24);
			this.mbToolBar1.Name = "mbToolBar1";
			this.mbToolBar1.Size = new System.Drawing.Size(884, 27);
			this.mbToolBar1.TabIndex = 84;
			this.mbToolBar1.TabStop = false;
			// 
			// StatusBar1
			// 
			this.StatusBar1.BackColor = System.Drawing.SystemColors.MenuBar;
            this.StatusBar1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.StatuBar1,
            this.toolStripStatusLabel_GridSum});
			this.StatusBar1.Location = new System.Drawing.Point(0, 540);
			this.StatusBar1.Name = "StatusBar1";
			this.StatusBar1.Size = new System.Drawing.Size(884, 22);
			this.StatusBar1.SizingGrip = false;
			this.StatusBar1.TabIndex = 83;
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
			// _Text1_0
			// 
			this._Text1_0.AcceptsReturn = true;
			this._Text1_0.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_0.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_0.DataChanged = true;
			this._Text1_0.DataField = "untbll.recnum";
			this._Text1_0.Enabled = false;
			this._Text1_0.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_0.HasChangeHistory = false;
			this._Text1_0.HasSecurity = false;
			this._Text1_0.HideCaret = false;
			this._Text1_0.IsGridTextBox = false;
			this._Text1_0.KillF7Default = false;
			this._Text1_0.Location = new System.Drawing.Point(2, 91);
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
			this._Text1_0.TextChanged += new System.EventHandler(this.Text1_TextChanged);
			this._Text1_0.Enter += new System.EventHandler(this.Text1_Enter);
			this._Text1_0.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
			this._Text1_0.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
			this._Text1_0.Leave += new System.EventHandler(this.Text1_Leave);
			// 
			// _Check1_1
			// 
			this._Check1_1.AutoSize = true;
			this._Check1_1.BackColor = System.Drawing.SystemColors.Control;
			this._Check1_1.Cursor = System.Windows.Forms.Cursors.Default;
			this._Check1_1.DataChanged = false;
			this._Check1_1.DataField = "untbll.cmbphs";
			this._Check1_1.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Check1_1.HasChangeHistory = false;
			this._Check1_1.HasSecurity = false;
			this._Check1_1.Location = new System.Drawing.Point(116, 146);
			this._Check1_1.Name = "_Check1_1";
			this._Check1_1.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Check1_1.Size = new System.Drawing.Size(234, 19);
			this._Check1_1.TabIndex = 4;
			this._Check1_1.Tag = "ND";
			this._Check1_1.Text = "Combine phases into single application";
			this._Check1_1.UseVisualStyleBackColor = false;
			this._Check1_1.CheckStateChanged += new System.EventHandler(this.Check1_CheckStateChanged);
			this._Check1_1.Click += new System.EventHandler(this.Check1_Click);
			this._Check1_1.Enter += new System.EventHandler(this.Check1_Enter);
			this._Check1_1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Check1_KeyDown);
			this._Check1_1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Check1_KeyPress);
			// 
			// _Check1_0
			// 
			this._Check1_0.AutoSize = true;
			this._Check1_0.BackColor = System.Drawing.SystemColors.Control;
			this._Check1_0.Cursor = System.Windows.Forms.Cursors.Default;
			this._Check1_0.DataChanged = false;
			this._Check1_0.DataField = "untbll.hotlst";
			this._Check1_0.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Check1_0.HasChangeHistory = false;
			this._Check1_0.HasSecurity = false;
			this._Check1_0.Location = new System.Drawing.Point(731, 146);
			this._Check1_0.Name = "_Check1_0";
			this._Check1_0.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Check1_0.Size = new System.Drawing.Size(67, 19);
			this._Check1_0.TabIndex = 11;
			this._Check1_0.Tag = "";
			this._Check1_0.Text = "Hot List";
			this._Check1_0.UseVisualStyleBackColor = false;
			this._Check1_0.CheckStateChanged += new System.EventHandler(this.Check1_CheckStateChanged);
			this._Check1_0.Click += new System.EventHandler(this.Check1_Click);
			this._Check1_0.Enter += new System.EventHandler(this.Check1_Enter);
			this._Check1_0.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Check1_KeyDown);
			this._Check1_0.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Check1_KeyPress);
			// 
			// _Text1_33
			// 
			this._Text1_33.AcceptsReturn = true;
			this._Text1_33.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_33.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_33.DataChanged = true;
			this._Text1_33.DataField = "untbll.ntetxt";
			this._Text1_33.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_33.HasChangeHistory = false;
			this._Text1_33.HasSecurity = false;
			this._Text1_33.HideCaret = false;
			this._Text1_33.IsGridTextBox = false;
			this._Text1_33.KillF7Default = false;
			this._Text1_33.Location = new System.Drawing.Point(11, 113);
			this._Text1_33.MaxLength = 0;
			this._Text1_33.Multiline = true;
			this._Text1_33.Name = "_Text1_33";
			this._Text1_33.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_33.SelectTextOnEnter = true;
			this._Text1_33.Size = new System.Drawing.Size(61, 17);
			this._Text1_33.SuppressMessages = false;
			this._Text1_33.SuppressSelectOnFocus = false;
			this._Text1_33.TabIndex = 42;
			this._Text1_33.Tag = "ND";
			this._Text1_33.Text = "Notes (Not visible)";
			this._Text1_33.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_33.Visible = false;
			this._Text1_33.TextChanged += new System.EventHandler(this.Text1_TextChanged);
			this._Text1_33.Enter += new System.EventHandler(this.Text1_Enter);
			this._Text1_33.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
			this._Text1_33.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
			this._Text1_33.Leave += new System.EventHandler(this.Text1_Leave);
			// 
			// MainMenu1
			// 
			this.MainMenu1.BackColor = System.Drawing.SystemColors.MenuBar;
            this.MainMenu1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.Mnu_File,
            this.Mnu_Edit,
            this.Mnu_View,
            this.Mnu_Options,
            this.Mnu_Update,
            this.Mnu_Help,
            this.Mnu_PopUp});
			this.MainMenu1.Location = new System.Drawing.Point(0, 0);
			this.MainMenu1.Name = "MainMenu1";
			this.MainMenu1.Size = new System.Drawing.Size(884, 24);
			this.MainMenu1.TabIndex = 82;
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
            this.Mnu_FileSep3,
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
			// Mnu_SavePrint
			// 
			this.Mnu_SavePrint.Name = "Mnu_SavePrint";
			this.Mnu_SavePrint.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.A)));
			this.Mnu_SavePrint.Size = new System.Drawing.Size(229, 22);
			this.Mnu_SavePrint.Text = "Save &And Print";
			this.Mnu_SavePrint.Click += new System.EventHandler(this.Mnu_SavePrint_Click);
			// 
			// Mnu_Recall
			// 
			this.Mnu_Recall.Name = "Mnu_Recall";
			this.Mnu_Recall.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.R)));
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
			// Mnu_FileSep3
			// 
			this.Mnu_FileSep3.Name = "Mnu_FileSep3";
			this.Mnu_FileSep3.Size = new System.Drawing.Size(226, 6);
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
            this.Mnu_EditSep,
            this.Mnu_UserDefinedFields,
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
			this.Mnu_Delete.Text = "&Void Application";
			this.Mnu_Delete.Click += new System.EventHandler(this.Mnu_Delete_Click);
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
			this.Mnu_Notes.Text = "Application &Notes";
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
            this.Mnu_Calculate,
            this.Mnu_OverrideSalesTaxRates,
            this.Mnu_OptSep5,
            this.Mnu_Setup,
            this.Mnu_Sep,
            this.Mnu_Submit,
            this.Mnu_Post,
            this.Mnu_Next,
            this.Mnu_Sep3,
            this.Mnu_Invoice,
            this.Mnu_Sep4,
            this.Mnu_Proposal,
            this.Mnu_AllowDirectVoidOfInvoice});
			this.Mnu_Options.ForeColor = System.Drawing.SystemColors.ControlText;
			this.Mnu_Options.Name = "Mnu_Options";
			this.Mnu_Options.Size = new System.Drawing.Size(61, 20);
			this.Mnu_Options.Text = "&Options";
			// 
			// Mnu_Calculate
			// 
			this.Mnu_Calculate.Name = "Mnu_Calculate";
			this.Mnu_Calculate.Size = new System.Drawing.Size(246, 22);
			this.Mnu_Calculate.Tag = "NOTSECURE";
			this.Mnu_Calculate.Text = "&Calculate";
			this.Mnu_Calculate.Click += new System.EventHandler(this.Mnu_Calculate_Click);
			// 
			// Mnu_OverrideSalesTaxRates
			// 
			this.Mnu_OverrideSalesTaxRates.Name = "Mnu_OverrideSalesTaxRates";
			this.Mnu_OverrideSalesTaxRates.Size = new System.Drawing.Size(246, 22);
			this.Mnu_OverrideSalesTaxRates.Tag = "mscfld.39000a";
			this.Mnu_OverrideSalesTaxRates.Text = "&Override Sales Tax Rates";
			this.Mnu_OverrideSalesTaxRates.Click += new System.EventHandler(this.Mnu_OverrideSalesTaxRates_Click);
			// 
			// Mnu_OptSep5
			// 
			this.Mnu_OptSep5.Name = "Mnu_OptSep5";
			this.Mnu_OptSep5.Size = new System.Drawing.Size(243, 6);
			// 
			// Mnu_Setup
			// 
			this.Mnu_Setup.Name = "Mnu_Setup";
			this.Mnu_Setup.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.F1)));
			this.Mnu_Setup.Size = new System.Drawing.Size(246, 22);
			this.Mnu_Setup.Tag = "mscfld.39000b";
			this.Mnu_Setup.Text = "S&etup";
			this.Mnu_Setup.Click += new System.EventHandler(this.Mnu_Setup_Click);
			// 
			// Mnu_Sep
			// 
			this.Mnu_Sep.Name = "Mnu_Sep";
			this.Mnu_Sep.Size = new System.Drawing.Size(243, 6);
			// 
			// Mnu_Submit
			// 
			this.Mnu_Submit.Name = "Mnu_Submit";
			this.Mnu_Submit.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.F2)));
			this.Mnu_Submit.Size = new System.Drawing.Size(246, 22);
			this.Mnu_Submit.Tag = "mscfld.39000c";
			this.Mnu_Submit.Text = "&Submit Application";
			this.Mnu_Submit.Click += new System.EventHandler(this.Mnu_Submit_Click);
			// 
			// Mnu_Post
			// 
			this.Mnu_Post.Name = "Mnu_Post";
			this.Mnu_Post.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.F3)));
			this.Mnu_Post.Size = new System.Drawing.Size(246, 22);
			this.Mnu_Post.Tag = "mscfld.39000d";
			this.Mnu_Post.Text = "&Post Application";
			this.Mnu_Post.Click += new System.EventHandler(this.Mnu_Post_Click);
			// 
			// Mnu_Next
			// 
			this.Mnu_Next.Name = "Mnu_Next";
			this.Mnu_Next.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.F4)));
			this.Mnu_Next.Size = new System.Drawing.Size(246, 22);
			this.Mnu_Next.Tag = "mscfld.39000e";
			this.Mnu_Next.Text = "Create &Next Application";
			this.Mnu_Next.Click += new System.EventHandler(this.Mnu_Next_Click);
			// 
			// Mnu_Sep3
			// 
			this.Mnu_Sep3.Name = "Mnu_Sep3";
			this.Mnu_Sep3.Size = new System.Drawing.Size(243, 6);
			// 
			// Mnu_Invoice
			// 
			this.Mnu_Invoice.Name = "Mnu_Invoice";
			this.Mnu_Invoice.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.F5)));
			this.Mnu_Invoice.Size = new System.Drawing.Size(246, 22);
			this.Mnu_Invoice.Tag = "NOTSECURE";
			this.Mnu_Invoice.Text = "Go to &Invoice";
			this.Mnu_Invoice.Click += new System.EventHandler(this.Mnu_Invoice_Click);
			// 
			// Mnu_Sep4
			// 
			this.Mnu_Sep4.Name = "Mnu_Sep4";
			this.Mnu_Sep4.Size = new System.Drawing.Size(243, 6);
			// 
			// Mnu_Proposal
			// 
			this.Mnu_Proposal.Name = "Mnu_Proposal";
			this.Mnu_Proposal.Size = new System.Drawing.Size(246, 22);
			this.Mnu_Proposal.Tag = "mscfld.39000f";
			this.Mnu_Proposal.Text = "I&mport Unitary Proposal";
			this.Mnu_Proposal.Click += new System.EventHandler(this.Mnu_Proposal_Click);
			// 
			// Mnu_AllowDirectVoidOfInvoice
			// 
			this.Mnu_AllowDirectVoidOfInvoice.Name = "Mnu_AllowDirectVoidOfInvoice";
			this.Mnu_AllowDirectVoidOfInvoice.Size = new System.Drawing.Size(246, 22);
			this.Mnu_AllowDirectVoidOfInvoice.Tag = "NOTSECURE";
			this.Mnu_AllowDirectVoidOfInvoice.Text = "Allow Direct &Void of Invoice";
			this.Mnu_AllowDirectVoidOfInvoice.Click += new System.EventHandler(this.Mnu_AllowDirectVoidOfInvoice_Click);
			// 
			// Mnu_Update
			// 
			this.Mnu_Update.BackColor = System.Drawing.SystemColors.Control;
            this.Mnu_Update.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.Mnu_UpdTtl});
			this.Mnu_Update.ForeColor = System.Drawing.SystemColors.ControlText;
			this.Mnu_Update.Name = "Mnu_Update";
			this.Mnu_Update.Size = new System.Drawing.Size(57, 20);
			this.Mnu_Update.Text = "&Update";
			// 
			// Mnu_UpdTtl
			// 
			this.Mnu_UpdTtl.Name = "Mnu_UpdTtl";
			this.Mnu_UpdTtl.Size = new System.Drawing.Size(272, 22);
			this.Mnu_UpdTtl.Text = "&Total Quantity from Daily Field Report";
			this.Mnu_UpdTtl.Click += new System.EventHandler(this.Mnu_UpdTtl_Click);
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
			this._Mnu_Pop_0.Text = "Display Window Lookup";
			this._Mnu_Pop_0.Click += new System.EventHandler(this.Mnu_Pop_Click);
			// 
			// _Text1_4
			// 
			this._Text1_4.AcceptsReturn = true;
			this._Text1_4.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_4.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_4.DataChanged = true;
			this._Text1_4.DataField = "untbll.appnum";
			this._Text1_4.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_4.HasChangeHistory = false;
			this._Text1_4.HasSecurity = false;
			this._Text1_4.HideCaret = false;
			this._Text1_4.IsGridTextBox = false;
			this._Text1_4.KillF7Default = false;
			this._Text1_4.Location = new System.Drawing.Point(490, 60);
			this._Text1_4.MaximumSize = new System.Drawing.Size(150, 23);
			this._Text1_4.MaxLength = 0;
			this._Text1_4.MinimumSize = new System.Drawing.Size(75, 23);
			this._Text1_4.Name = "_Text1_4";
			this._Text1_4.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_4.SelectTextOnEnter = true;
			this._Text1_4.Size = new System.Drawing.Size(125, 23);
			this._Text1_4.SuppressMessages = false;
			this._Text1_4.SuppressSelectOnFocus = false;
			this._Text1_4.TabIndex = 5;
			this._Text1_4.Tag = " ";
			this._Text1_4.Text = "Application#";
			this._Text1_4.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_4.TextChanged += new System.EventHandler(this.Text1_TextChanged);
			this._Text1_4.Enter += new System.EventHandler(this.Text1_Enter);
			this._Text1_4.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
			this._Text1_4.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
			this._Text1_4.Leave += new System.EventHandler(this.Text1_Leave);
			// 
			// _Text1_7
			// 
			this._Text1_7.AcceptsReturn = true;
			this._Text1_7.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_7.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_7.DataChanged = true;
			this._Text1_7.DataField = "untbll.dscrpt";
			this._Text1_7.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_7.HasChangeHistory = false;
			this._Text1_7.HasSecurity = false;
			this._Text1_7.HideCaret = false;
			this._Text1_7.IsGridTextBox = false;
			this._Text1_7.KillF7Default = false;
			this._Text1_7.Location = new System.Drawing.Point(115, 114);
			this._Text1_7.MaximumSize = new System.Drawing.Size(250, 23);
			this._Text1_7.MaxLength = 0;
			this._Text1_7.MinimumSize = new System.Drawing.Size(150, 23);
			this._Text1_7.Name = "_Text1_7";
			this._Text1_7.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_7.SelectTextOnEnter = true;
			this._Text1_7.Size = new System.Drawing.Size(200, 23);
			this._Text1_7.SuppressMessages = false;
			this._Text1_7.SuppressSelectOnFocus = false;
			this._Text1_7.TabIndex = 3;
			this._Text1_7.Tag = " ";
			this._Text1_7.Text = "Description";
			this._Text1_7.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_7.TextChanged += new System.EventHandler(this.Text1_TextChanged);
			this._Text1_7.Enter += new System.EventHandler(this.Text1_Enter);
			this._Text1_7.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
			this._Text1_7.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
			this._Text1_7.Leave += new System.EventHandler(this.Text1_Leave);
			// 
			// _Text1_12
			// 
			this._Text1_12.AcceptsReturn = true;
			this._Text1_12.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_12.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_12.DataChanged = true;
			this._Text1_12.DataField = "untbll.phsnum";
			this._Text1_12.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_12.HasChangeHistory = false;
			this._Text1_12.HasSecurity = false;
			this._Text1_12.HideCaret = false;
			this._Text1_12.IsGridTextBox = false;
			this._Text1_12.KillF7Default = false;
			this._Text1_12.Location = new System.Drawing.Point(115, 87);
			this._Text1_12.MaximumSize = new System.Drawing.Size(250, 23);
			this._Text1_12.MaxLength = 0;
			this._Text1_12.MinimumSize = new System.Drawing.Size(150, 23);
			this._Text1_12.Name = "_Text1_12";
			this._Text1_12.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_12.SelectTextOnEnter = true;
			this._Text1_12.Size = new System.Drawing.Size(200, 23);
			this._Text1_12.SuppressMessages = false;
			this._Text1_12.SuppressSelectOnFocus = false;
			this._Text1_12.TabIndex = 2;
			this._Text1_12.Tag = " ";
			this._Text1_12.Text = "Phase#";
			this._Text1_12.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_12.TextChanged += new System.EventHandler(this.Text1_TextChanged);
			this._Text1_12.Enter += new System.EventHandler(this.Text1_Enter);
			this._Text1_12.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
			this._Text1_12.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
			this._Text1_12.Leave += new System.EventHandler(this.Text1_Leave);
			// 
			// _Text1_6
			// 
			this._Text1_6.AcceptsReturn = true;
			this._Text1_6.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_6.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_6.DataChanged = true;
			this._Text1_6.DataField = "untbll.jobnum";
			this._Text1_6.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_6.HasChangeHistory = false;
			this._Text1_6.HasSecurity = false;
			this._Text1_6.HideCaret = false;
			this._Text1_6.IsGridTextBox = false;
			this._Text1_6.KillF7Default = false;
			this._Text1_6.Location = new System.Drawing.Point(115, 60);
			this._Text1_6.MaximumSize = new System.Drawing.Size(250, 23);
			this._Text1_6.MaxLength = 0;
			this._Text1_6.MinimumSize = new System.Drawing.Size(150, 23);
			this._Text1_6.Name = "_Text1_6";
			this._Text1_6.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_6.SelectTextOnEnter = true;
			this._Text1_6.Size = new System.Drawing.Size(200, 23);
			this._Text1_6.SuppressMessages = false;
			this._Text1_6.SuppressSelectOnFocus = false;
			this._Text1_6.TabIndex = 1;
			this._Text1_6.Tag = " ";
			this._Text1_6.Text = "Job";
			this._Text1_6.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_6.TextChanged += new System.EventHandler(this.Text1_TextChanged);
			this._Text1_6.Enter += new System.EventHandler(this.Text1_Enter);
			this._Text1_6.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
			this._Text1_6.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
			this._Text1_6.Leave += new System.EventHandler(this.Text1_Leave);
			// 
			// _Text1_10
			// 
			this._Text1_10.AcceptsReturn = true;
			this._Text1_10.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_10.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_10.DataChanged = true;
			this._Text1_10.DataField = "untbll.bllcyc";
			this._Text1_10.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_10.HasChangeHistory = false;
			this._Text1_10.HasSecurity = false;
			this._Text1_10.HideCaret = false;
			this._Text1_10.IsGridTextBox = false;
			this._Text1_10.KillF7Default = false;
			this._Text1_10.Location = new System.Drawing.Point(490, 114);
			this._Text1_10.MaximumSize = new System.Drawing.Size(150, 23);
			this._Text1_10.MaxLength = 0;
			this._Text1_10.MinimumSize = new System.Drawing.Size(75, 23);
			this._Text1_10.Name = "_Text1_10";
			this._Text1_10.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_10.SelectTextOnEnter = true;
			this._Text1_10.Size = new System.Drawing.Size(125, 23);
			this._Text1_10.SuppressMessages = false;
			this._Text1_10.SuppressSelectOnFocus = false;
			this._Text1_10.TabIndex = 7;
			this._Text1_10.Tag = " ";
			this._Text1_10.Text = "Billing Cycle";
			this._Text1_10.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_10.TextChanged += new System.EventHandler(this.Text1_TextChanged);
			this._Text1_10.Enter += new System.EventHandler(this.Text1_Enter);
			this._Text1_10.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
			this._Text1_10.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
			this._Text1_10.Leave += new System.EventHandler(this.Text1_Leave);
			// 
			// _Text1_11
			// 
			this._Text1_11.AcceptsReturn = true;
			this._Text1_11.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_11.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_11.DataChanged = true;
			this._Text1_11.DataField = "untbll.period";
			this._Text1_11.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_11.HasChangeHistory = false;
			this._Text1_11.HasSecurity = false;
			this._Text1_11.HideCaret = false;
			this._Text1_11.IsGridTextBox = false;
			this._Text1_11.KillF7Default = false;
			this._Text1_11.Location = new System.Drawing.Point(490, 87);
			this._Text1_11.MaximumSize = new System.Drawing.Size(150, 23);
			this._Text1_11.MaxLength = 0;
			this._Text1_11.MinimumSize = new System.Drawing.Size(75, 23);
			this._Text1_11.Name = "_Text1_11";
			this._Text1_11.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_11.SelectTextOnEnter = true;
			this._Text1_11.Size = new System.Drawing.Size(125, 23);
			this._Text1_11.SuppressMessages = false;
			this._Text1_11.SuppressSelectOnFocus = false;
			this._Text1_11.TabIndex = 6;
			this._Text1_11.Tag = " ";
			this._Text1_11.Text = "Period";
			this._Text1_11.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_11.TextChanged += new System.EventHandler(this.Text1_TextChanged);
			this._Text1_11.Enter += new System.EventHandler(this.Text1_Enter);
			this._Text1_11.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
			this._Text1_11.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
			this._Text1_11.Leave += new System.EventHandler(this.Text1_Leave);
			// 
			// _Text1_13
			// 
			this._Text1_13.AcceptsReturn = true;
			this._Text1_13.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_13.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_13.DataChanged = true;
			this._Text1_13.DataField = "untbll.appdte";
			this._Text1_13.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_13.HasChangeHistory = false;
			this._Text1_13.HasSecurity = false;
			this._Text1_13.HideCaret = false;
			this._Text1_13.IsGridTextBox = false;
			this._Text1_13.KillF7Default = false;
			this._Text1_13.Location = new System.Drawing.Point(730, 114);
			this._Text1_13.MaximumSize = new System.Drawing.Size(150, 23);
			this._Text1_13.MaxLength = 0;
			this._Text1_13.MinimumSize = new System.Drawing.Size(75, 23);
			this._Text1_13.Name = "_Text1_13";
			this._Text1_13.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_13.SelectTextOnEnter = true;
			this._Text1_13.Size = new System.Drawing.Size(125, 23);
			this._Text1_13.SuppressMessages = false;
			this._Text1_13.SuppressSelectOnFocus = false;
			this._Text1_13.TabIndex = 10;
			this._Text1_13.Tag = " ";
			this._Text1_13.Text = "Approved";
			this._Text1_13.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_13.TextChanged += new System.EventHandler(this.Text1_TextChanged);
			this._Text1_13.Enter += new System.EventHandler(this.Text1_Enter);
			this._Text1_13.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
			this._Text1_13.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
			this._Text1_13.Leave += new System.EventHandler(this.Text1_Leave);
			// 
			// _Text1_30
			// 
			this._Text1_30.AcceptsReturn = true;
			this._Text1_30.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_30.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_30.DataChanged = true;
			this._Text1_30.DataField = "untbll.subdte";
			this._Text1_30.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_30.HasChangeHistory = false;
			this._Text1_30.HasSecurity = false;
			this._Text1_30.HideCaret = false;
			this._Text1_30.IsGridTextBox = false;
			this._Text1_30.KillF7Default = false;
			this._Text1_30.Location = new System.Drawing.Point(730, 87);
			this._Text1_30.MaximumSize = new System.Drawing.Size(150, 23);
			this._Text1_30.MaxLength = 0;
			this._Text1_30.MinimumSize = new System.Drawing.Size(75, 23);
			this._Text1_30.Name = "_Text1_30";
			this._Text1_30.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_30.SelectTextOnEnter = true;
			this._Text1_30.Size = new System.Drawing.Size(125, 23);
			this._Text1_30.SuppressMessages = false;
			this._Text1_30.SuppressSelectOnFocus = false;
			this._Text1_30.TabIndex = 9;
			this._Text1_30.Tag = " ";
			this._Text1_30.Text = "Submitted";
			this._Text1_30.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_30.TextChanged += new System.EventHandler(this.Text1_TextChanged);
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
			this._Text1_35.DataField = "untbll.status";
			this._Text1_35.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_35.HasChangeHistory = false;
			this._Text1_35.HasSecurity = false;
			this._Text1_35.HideCaret = false;
			this._Text1_35.IsGridTextBox = false;
			this._Text1_35.KillF7Default = false;
			this._Text1_35.Location = new System.Drawing.Point(730, 60);
			this._Text1_35.MaximumSize = new System.Drawing.Size(150, 23);
			this._Text1_35.MaxLength = 0;
			this._Text1_35.MinimumSize = new System.Drawing.Size(75, 23);
			this._Text1_35.Name = "_Text1_35";
			this._Text1_35.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_35.SelectTextOnEnter = true;
			this._Text1_35.Size = new System.Drawing.Size(125, 23);
			this._Text1_35.SuppressMessages = false;
			this._Text1_35.SuppressSelectOnFocus = false;
			this._Text1_35.TabIndex = 8;
			this._Text1_35.TabStop = false;
			this._Text1_35.Tag = " ";
			this._Text1_35.Text = "Status";
			this._Text1_35.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_35.TextChanged += new System.EventHandler(this.Text1_TextChanged);
			this._Text1_35.Enter += new System.EventHandler(this.Text1_Enter);
			this._Text1_35.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
			this._Text1_35.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
			this._Text1_35.Leave += new System.EventHandler(this.Text1_Leave);
			// 
			// Grid1
			// 
			this.Grid1.AllowBigSelection = false;
			this.Grid1.AllowColumnAccessToHiddenRows = false;
			this.Grid1.AllowUserToResizeColumns = true;
			this.Grid1.AllowUserToResizeRows = false;
			this.Grid1.AlternateGridColors = true;
			this.Grid1.Anchor = ((System.Windows.Forms.AnchorStyles)(((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right))));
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
			this.Grid1.Cols = 43;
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
			this.Grid1.Location = new System.Drawing.Point(0, 171);
			this.Grid1.Lookup = false;
			this.Grid1.MaxRows = 5000;
			this.Grid1.MouseIcon = null;
			this.Grid1.Name = "Grid1";
			this.Grid1.NoEditFlag = false;
			this.Grid1.Outlook = false;
			this.Grid1.Picklist = false;
			this.Grid1.PictureBackColor = System.Drawing.SystemColors.Window;
			this.Grid1.PictureType = 0;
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
			this.Grid1.Size = new System.Drawing.Size(885, 200);
			this.Grid1.SortColumn = 0;
			this.Grid1.SortOrder = System.Windows.Forms.SortOrder.None;
			this.Grid1.SuppressEnterCell = false;
			this.Grid1.SuppressLeaveCell = false;
			this.Grid1.SupressDefault = false;
			this.Grid1.TabIndex = 12;
			this.Grid1.Tag = "untlin";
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
			// _Text1_67
			// 
			this._Text1_67.AcceptsReturn = true;
			this._Text1_67.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_67.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_67.DataChanged = true;
			this._Text1_67.DataField = "untbll.hstrte";
			this._Text1_67.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_67.HasChangeHistory = false;
			this._Text1_67.HasSecurity = false;
			this._Text1_67.HideCaret = false;
			this._Text1_67.IsGridTextBox = false;
			this._Text1_67.KillF7Default = false;
			this._Text1_67.Location = new System.Drawing.Point(743, 191);
			this._Text1_67.MaxLength = 0;
			this._Text1_67.Name = "_Text1_67";
			this._Text1_67.ReadOnly = true;
			this._Text1_67.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_67.SelectTextOnEnter = true;
			this._Text1_67.Size = new System.Drawing.Size(94, 23);
			this._Text1_67.SuppressMessages = false;
			this._Text1_67.SuppressSelectOnFocus = false;
			this._Text1_67.TabIndex = 89;
			this._Text1_67.TabStop = false;
			this._Text1_67.Tag = " ND";
			this._Text1_67.Text = "Submitted HST Rate";
			this._Text1_67.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this._Text1_67.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_67.TextChanged += new System.EventHandler(this.Text1_TextChanged);
			this._Text1_67.Enter += new System.EventHandler(this.Text1_Enter);
			this._Text1_67.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
			this._Text1_67.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
			this._Text1_67.Leave += new System.EventHandler(this.Text1_Leave);
			// 
			// _Text1_66
			// 
			this._Text1_66.AcceptsReturn = true;
			this._Text1_66.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_66.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_66.DataChanged = true;
			this._Text1_66.DataField = "untbll.gstrte";
			this._Text1_66.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_66.HasChangeHistory = false;
			this._Text1_66.HasSecurity = false;
			this._Text1_66.HideCaret = false;
			this._Text1_66.IsGridTextBox = false;
			this._Text1_66.KillF7Default = false;
			this._Text1_66.Location = new System.Drawing.Point(704, 191);
			this._Text1_66.MaxLength = 0;
			this._Text1_66.Name = "_Text1_66";
			this._Text1_66.ReadOnly = true;
			this._Text1_66.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_66.SelectTextOnEnter = true;
			this._Text1_66.Size = new System.Drawing.Size(94, 23);
			this._Text1_66.SuppressMessages = false;
			this._Text1_66.SuppressSelectOnFocus = false;
			this._Text1_66.TabIndex = 88;
			this._Text1_66.TabStop = false;
			this._Text1_66.Tag = " ND";
			this._Text1_66.Text = "Submitted GST Rate";
			this._Text1_66.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this._Text1_66.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_66.TextChanged += new System.EventHandler(this.Text1_TextChanged);
			this._Text1_66.Enter += new System.EventHandler(this.Text1_Enter);
			this._Text1_66.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
			this._Text1_66.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
			this._Text1_66.Leave += new System.EventHandler(this.Text1_Leave);
			// 
			// _Text1_65
			// 
			this._Text1_65.AcceptsReturn = true;
			this._Text1_65.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_65.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_65.DataChanged = true;
			this._Text1_65.DataField = "untbll.pstrte";
			this._Text1_65.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_65.HasChangeHistory = false;
			this._Text1_65.HasSecurity = false;
			this._Text1_65.HideCaret = false;
			this._Text1_65.IsGridTextBox = false;
			this._Text1_65.KillF7Default = false;
			this._Text1_65.Location = new System.Drawing.Point(686, 191);
			this._Text1_65.MaxLength = 0;
			this._Text1_65.Name = "_Text1_65";
			this._Text1_65.ReadOnly = true;
			this._Text1_65.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_65.SelectTextOnEnter = true;
			this._Text1_65.Size = new System.Drawing.Size(94, 23);
			this._Text1_65.SuppressMessages = false;
			this._Text1_65.SuppressSelectOnFocus = false;
			this._Text1_65.TabIndex = 87;
			this._Text1_65.TabStop = false;
			this._Text1_65.Tag = " ND";
			this._Text1_65.Text = "Submitted PST Rate";
			this._Text1_65.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this._Text1_65.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_65.TextChanged += new System.EventHandler(this.Text1_TextChanged);
			this._Text1_65.Enter += new System.EventHandler(this.Text1_Enter);
			this._Text1_65.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
			this._Text1_65.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
			this._Text1_65.Leave += new System.EventHandler(this.Text1_Leave);
			// 
			// _Text1_40
			// 
			this._Text1_40.AcceptsReturn = true;
			this._Text1_40.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_40.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_40.DataChanged = true;
			this._Text1_40.DataField = "untbll.prvbil";
			this._Text1_40.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_40.HasChangeHistory = false;
			this._Text1_40.HasSecurity = false;
			this._Text1_40.HideCaret = false;
			this._Text1_40.IsGridTextBox = false;
			this._Text1_40.KillF7Default = false;
			this._Text1_40.Location = new System.Drawing.Point(49, 191);
			this._Text1_40.MaxLength = 0;
			this._Text1_40.Name = "_Text1_40";
			this._Text1_40.ReadOnly = true;
			this._Text1_40.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_40.SelectTextOnEnter = true;
			this._Text1_40.Size = new System.Drawing.Size(83, 23);
			this._Text1_40.SuppressMessages = false;
			this._Text1_40.SuppressSelectOnFocus = false;
			this._Text1_40.TabIndex = 75;
			this._Text1_40.TabStop = false;
			this._Text1_40.Tag = " ND";
			this._Text1_40.Text = "Previous Billed";
			this._Text1_40.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this._Text1_40.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_40.Visible = false;
			this._Text1_40.TextChanged += new System.EventHandler(this.Text1_TextChanged);
			this._Text1_40.Enter += new System.EventHandler(this.Text1_Enter);
			this._Text1_40.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
			this._Text1_40.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
			this._Text1_40.Leave += new System.EventHandler(this.Text1_Leave);
			// 
			// _Text1_36
			// 
			this._Text1_36.AcceptsReturn = true;
			this._Text1_36.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_36.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_36.DataChanged = true;
			this._Text1_36.DataField = "untbll.erlsrt";
			this._Text1_36.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_36.HasChangeHistory = false;
			this._Text1_36.HasSecurity = false;
			this._Text1_36.HideCaret = false;
			this._Text1_36.IsGridTextBox = false;
			this._Text1_36.KillF7Default = false;
			this._Text1_36.Location = new System.Drawing.Point(525, 191);
			this._Text1_36.MaxLength = 0;
			this._Text1_36.Name = "_Text1_36";
			this._Text1_36.ReadOnly = true;
			this._Text1_36.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_36.SelectTextOnEnter = true;
			this._Text1_36.Size = new System.Drawing.Size(83, 23);
			this._Text1_36.SuppressMessages = false;
			this._Text1_36.SuppressSelectOnFocus = false;
			this._Text1_36.TabIndex = 74;
			this._Text1_36.TabStop = false;
			this._Text1_36.Tag = "ND";
			this._Text1_36.Text = "Earned Less Retain";
			this._Text1_36.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this._Text1_36.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_36.Visible = false;
			this._Text1_36.TextChanged += new System.EventHandler(this.Text1_TextChanged);
			this._Text1_36.Enter += new System.EventHandler(this.Text1_Enter);
			this._Text1_36.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
			this._Text1_36.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
			this._Text1_36.Leave += new System.EventHandler(this.Text1_Leave);
			// 
			// _Text1_14
			// 
			this._Text1_14.AcceptsReturn = true;
			this._Text1_14.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_14.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_14.DataChanged = true;
			this._Text1_14.DataField = "untbll.taxdst";
			this._Text1_14.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_14.HasChangeHistory = false;
			this._Text1_14.HasSecurity = false;
			this._Text1_14.HideCaret = false;
			this._Text1_14.IsGridTextBox = false;
			this._Text1_14.KillF7Default = false;
			this._Text1_14.Location = new System.Drawing.Point(332, 191);
			this._Text1_14.MaxLength = 0;
			this._Text1_14.Name = "_Text1_14";
			this._Text1_14.ReadOnly = true;
			this._Text1_14.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_14.SelectTextOnEnter = true;
			this._Text1_14.Size = new System.Drawing.Size(123, 23);
			this._Text1_14.SuppressMessages = false;
			this._Text1_14.SuppressSelectOnFocus = false;
			this._Text1_14.TabIndex = 22;
			this._Text1_14.TabStop = false;
			this._Text1_14.Tag = " ";
			this._Text1_14.Text = "Tax District";
			this._Text1_14.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_14.Visible = false;
			this._Text1_14.TextChanged += new System.EventHandler(this.Text1_TextChanged);
			this._Text1_14.Enter += new System.EventHandler(this.Text1_Enter);
			this._Text1_14.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
			this._Text1_14.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
			this._Text1_14.Leave += new System.EventHandler(this.Text1_Leave);
			// 
			// _Text1_5
			// 
			this._Text1_5.AcceptsReturn = true;
			this._Text1_5.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_5.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_5.DataChanged = true;
			this._Text1_5.DataField = "untbll.achnum";
			this._Text1_5.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_5.HasChangeHistory = false;
			this._Text1_5.HasSecurity = false;
			this._Text1_5.HideCaret = false;
			this._Text1_5.IsGridTextBox = false;
			this._Text1_5.KillF7Default = false;
			this._Text1_5.Location = new System.Drawing.Point(96, 191);
			this._Text1_5.MaxLength = 0;
			this._Text1_5.Name = "_Text1_5";
			this._Text1_5.ReadOnly = true;
			this._Text1_5.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_5.SelectTextOnEnter = true;
			this._Text1_5.Size = new System.Drawing.Size(71, 23);
			this._Text1_5.SuppressMessages = false;
			this._Text1_5.SuppressSelectOnFocus = false;
			this._Text1_5.TabIndex = 13;
			this._Text1_5.TabStop = false;
			this._Text1_5.Tag = " ";
			this._Text1_5.Text = "Architect";
			this._Text1_5.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_5.Visible = false;
			this._Text1_5.TextChanged += new System.EventHandler(this.Text1_TextChanged);
			this._Text1_5.Enter += new System.EventHandler(this.Text1_Enter);
			this._Text1_5.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
			this._Text1_5.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
			this._Text1_5.Leave += new System.EventHandler(this.Text1_Leave);
			// 
			// _Text1_18
			// 
			this._Text1_18.AcceptsReturn = true;
			this._Text1_18.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_18.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_18.DataChanged = true;
			this._Text1_18.DataField = "untbll.usrdf2";
			this._Text1_18.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_18.HasChangeHistory = false;
			this._Text1_18.HasSecurity = false;
			this._Text1_18.HideCaret = false;
			this._Text1_18.IsGridTextBox = false;
			this._Text1_18.KillF7Default = false;
			this._Text1_18.Location = new System.Drawing.Point(216, 191);
			this._Text1_18.MaxLength = 0;
			this._Text1_18.Name = "_Text1_18";
			this._Text1_18.ReadOnly = true;
			this._Text1_18.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_18.SelectTextOnEnter = true;
			this._Text1_18.Size = new System.Drawing.Size(103, 23);
			this._Text1_18.SuppressMessages = false;
			this._Text1_18.SuppressSelectOnFocus = false;
			this._Text1_18.TabIndex = 16;
			this._Text1_18.TabStop = false;
			this._Text1_18.Tag = " ";
			this._Text1_18.Text = "User Defined #2";
			this._Text1_18.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_18.Visible = false;
			this._Text1_18.TextChanged += new System.EventHandler(this.Text1_TextChanged);
			this._Text1_18.Enter += new System.EventHandler(this.Text1_Enter);
			this._Text1_18.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
			this._Text1_18.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
			this._Text1_18.Leave += new System.EventHandler(this.Text1_Leave);
			// 
			// _Text1_16
			// 
			this._Text1_16.AcceptsReturn = true;
			this._Text1_16.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_16.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_16.DataChanged = true;
			this._Text1_16.DataField = "untbll.incsub";
			this._Text1_16.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_16.HasChangeHistory = false;
			this._Text1_16.HasSecurity = false;
			this._Text1_16.HideCaret = false;
			this._Text1_16.IsGridTextBox = false;
			this._Text1_16.KillF7Default = false;
			this._Text1_16.Location = new System.Drawing.Point(405, 191);
			this._Text1_16.MaxLength = 0;
			this._Text1_16.Name = "_Text1_16";
			this._Text1_16.ReadOnly = true;
			this._Text1_16.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_16.SelectTextOnEnter = true;
			this._Text1_16.Size = new System.Drawing.Size(123, 23);
			this._Text1_16.SuppressMessages = false;
			this._Text1_16.SuppressSelectOnFocus = false;
			this._Text1_16.TabIndex = 21;
			this._Text1_16.TabStop = false;
			this._Text1_16.Tag = " ";
			this._Text1_16.Text = "SubAccount";
			this._Text1_16.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_16.Visible = false;
			this._Text1_16.TextChanged += new System.EventHandler(this.Text1_TextChanged);
			this._Text1_16.Enter += new System.EventHandler(this.Text1_Enter);
			this._Text1_16.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
			this._Text1_16.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
			this._Text1_16.Leave += new System.EventHandler(this.Text1_Leave);
			// 
			// _Text1_3
			// 
			this._Text1_3.AcceptsReturn = true;
			this._Text1_3.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_3.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_3.DataChanged = true;
			this._Text1_3.DataField = "untbll.achjob";
			this._Text1_3.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_3.HasChangeHistory = false;
			this._Text1_3.HasSecurity = false;
			this._Text1_3.HideCaret = false;
			this._Text1_3.IsGridTextBox = false;
			this._Text1_3.KillF7Default = false;
			this._Text1_3.Location = new System.Drawing.Point(139, 191);
			this._Text1_3.MaxLength = 0;
			this._Text1_3.Name = "_Text1_3";
			this._Text1_3.ReadOnly = true;
			this._Text1_3.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_3.SelectTextOnEnter = true;
			this._Text1_3.Size = new System.Drawing.Size(80, 23);
			this._Text1_3.SuppressMessages = false;
			this._Text1_3.SuppressSelectOnFocus = false;
			this._Text1_3.TabIndex = 14;
			this._Text1_3.TabStop = false;
			this._Text1_3.Tag = " ";
			this._Text1_3.Text = "Architects Job#";
			this._Text1_3.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_3.Visible = false;
			this._Text1_3.TextChanged += new System.EventHandler(this.Text1_TextChanged);
			this._Text1_3.Enter += new System.EventHandler(this.Text1_Enter);
			this._Text1_3.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
			this._Text1_3.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
			this._Text1_3.Leave += new System.EventHandler(this.Text1_Leave);
			// 
			// _Text1_1
			// 
			this._Text1_1.AcceptsReturn = true;
			this._Text1_1.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_1.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_1.DataChanged = true;
			this._Text1_1.DataField = "untbll.prvret";
			this._Text1_1.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_1.HasChangeHistory = false;
			this._Text1_1.HasSecurity = false;
			this._Text1_1.HideCaret = false;
			this._Text1_1.IsGridTextBox = false;
			this._Text1_1.KillF7Default = false;
			this._Text1_1.Location = new System.Drawing.Point(599, 191);
			this._Text1_1.MaxLength = 0;
			this._Text1_1.Name = "_Text1_1";
			this._Text1_1.ReadOnly = true;
			this._Text1_1.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_1.SelectTextOnEnter = true;
			this._Text1_1.Size = new System.Drawing.Size(94, 23);
			this._Text1_1.SuppressMessages = false;
			this._Text1_1.SuppressSelectOnFocus = false;
			this._Text1_1.TabIndex = 18;
			this._Text1_1.TabStop = false;
			this._Text1_1.Tag = " ";
			this._Text1_1.Text = "Previous Retention";
			this._Text1_1.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this._Text1_1.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_1.TextChanged += new System.EventHandler(this.Text1_TextChanged);
			this._Text1_1.Enter += new System.EventHandler(this.Text1_Enter);
			this._Text1_1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
			this._Text1_1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
			this._Text1_1.Leave += new System.EventHandler(this.Text1_Leave);
			// 
			// _Text1_17
			// 
			this._Text1_17.AcceptsReturn = true;
			this._Text1_17.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_17.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_17.DataChanged = true;
			this._Text1_17.DataField = "untbll.usrdf1";
			this._Text1_17.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_17.HasChangeHistory = false;
			this._Text1_17.HasSecurity = false;
			this._Text1_17.HideCaret = false;
			this._Text1_17.IsGridTextBox = false;
			this._Text1_17.KillF7Default = false;
			this._Text1_17.Location = new System.Drawing.Point(284, 191);
			this._Text1_17.MaxLength = 0;
			this._Text1_17.Name = "_Text1_17";
			this._Text1_17.ReadOnly = true;
			this._Text1_17.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_17.SelectTextOnEnter = true;
			this._Text1_17.Size = new System.Drawing.Size(105, 23);
			this._Text1_17.SuppressMessages = false;
			this._Text1_17.SuppressSelectOnFocus = false;
			this._Text1_17.TabIndex = 15;
			this._Text1_17.TabStop = false;
			this._Text1_17.Tag = " ";
			this._Text1_17.Text = "User Defined #1";
			this._Text1_17.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_17.Visible = false;
			this._Text1_17.TextChanged += new System.EventHandler(this.Text1_TextChanged);
			this._Text1_17.Enter += new System.EventHandler(this.Text1_Enter);
			this._Text1_17.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
			this._Text1_17.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
			this._Text1_17.Leave += new System.EventHandler(this.Text1_Leave);
			// 
			// _Text1_15
			// 
			this._Text1_15.AcceptsReturn = true;
			this._Text1_15.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_15.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_15.DataChanged = true;
			this._Text1_15.DataField = "untbll.incact";
			this._Text1_15.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_15.HasChangeHistory = false;
			this._Text1_15.HasSecurity = false;
			this._Text1_15.HideCaret = false;
			this._Text1_15.IsGridTextBox = false;
			this._Text1_15.KillF7Default = false;
			this._Text1_15.Location = new System.Drawing.Point(470, 191);
			this._Text1_15.MaxLength = 0;
			this._Text1_15.Name = "_Text1_15";
			this._Text1_15.ReadOnly = true;
			this._Text1_15.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_15.SelectTextOnEnter = true;
			this._Text1_15.Size = new System.Drawing.Size(123, 23);
			this._Text1_15.SuppressMessages = false;
			this._Text1_15.SuppressSelectOnFocus = false;
			this._Text1_15.TabIndex = 20;
			this._Text1_15.TabStop = false;
			this._Text1_15.Tag = " ";
			this._Text1_15.Text = "Income Account";
			this._Text1_15.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_15.Visible = false;
			this._Text1_15.TextChanged += new System.EventHandler(this.Text1_TextChanged);
			this._Text1_15.Enter += new System.EventHandler(this.Text1_Enter);
			this._Text1_15.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
			this._Text1_15.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
			this._Text1_15.Leave += new System.EventHandler(this.Text1_Leave);
			// 
			// _Text1_2
			// 
			this._Text1_2.AcceptsReturn = true;
			this._Text1_2.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_2.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_2.DataChanged = true;
			this._Text1_2.DataField = "untbll.retain";
			this._Text1_2.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_2.HasChangeHistory = false;
			this._Text1_2.HasSecurity = false;
			this._Text1_2.HideCaret = false;
			this._Text1_2.IsGridTextBox = false;
			this._Text1_2.KillF7Default = false;
			this._Text1_2.Location = new System.Drawing.Point(584, 191);
			this._Text1_2.MaxLength = 0;
			this._Text1_2.Name = "_Text1_2";
			this._Text1_2.ReadOnly = true;
			this._Text1_2.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_2.SelectTextOnEnter = true;
			this._Text1_2.Size = new System.Drawing.Size(43, 23);
			this._Text1_2.SuppressMessages = false;
			this._Text1_2.SuppressSelectOnFocus = false;
			this._Text1_2.TabIndex = 17;
			this._Text1_2.TabStop = false;
			this._Text1_2.Tag = " ";
			this._Text1_2.Text = "Retention%";
			this._Text1_2.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this._Text1_2.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_2.Visible = false;
			this._Text1_2.TextChanged += new System.EventHandler(this.Text1_TextChanged);
			this._Text1_2.Enter += new System.EventHandler(this.Text1_Enter);
			this._Text1_2.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
			this._Text1_2.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
			this._Text1_2.Leave += new System.EventHandler(this.Text1_Leave);
			// 
			// _Text1_68
			// 
			this._Text1_68.AcceptsReturn = true;
			this._Text1_68.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_68.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_68.DataChanged = true;
			this._Text1_68.DataField = "untbll.pstcmp";
			this._Text1_68.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_68.HasChangeHistory = false;
			this._Text1_68.HasSecurity = false;
			this._Text1_68.HideCaret = false;
			this._Text1_68.IsGridTextBox = false;
			this._Text1_68.KillF7Default = false;
			this._Text1_68.Location = new System.Drawing.Point(715, 191);
			this._Text1_68.MaxLength = 0;
			this._Text1_68.Name = "_Text1_68";
			this._Text1_68.ReadOnly = true;
			this._Text1_68.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_68.SelectTextOnEnter = true;
			this._Text1_68.Size = new System.Drawing.Size(94, 23);
			this._Text1_68.SuppressMessages = false;
			this._Text1_68.SuppressSelectOnFocus = false;
			this._Text1_68.TabIndex = 90;
			this._Text1_68.TabStop = false;
			this._Text1_68.Tag = " ND";
			this._Text1_68.Text = "PST Compounded";
			this._Text1_68.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this._Text1_68.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_68.TextChanged += new System.EventHandler(this.Text1_TextChanged);
			this._Text1_68.Enter += new System.EventHandler(this.Text1_Enter);
			this._Text1_68.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
			this._Text1_68.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
			this._Text1_68.Leave += new System.EventHandler(this.Text1_Leave);
			// 
			// ImportantNotes
			// 
			this.ImportantNotes.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.ImportantNotes.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.ImportantNotes.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.ImportantNotes.IsImportantNote = true;
			this.ImportantNotes.Location = new System.Drawing.Point(630, 60);
			this.ImportantNotes.Name = "ImportantNotes";
			this.ImportantNotes.Size = new System.Drawing.Size(244, 120);
			this.ImportantNotes.TabIndex = 191;
			this.ImportantNotes.TabStop = false;
			this.ImportantNotes.Visible = false;
			this.ImportantNotes.VisibleChanged += new System.EventHandler(this.ImportantNotes_VisibleChanged);
			// 
			// chkRetentionTotalOverridden
			// 
			this.chkRetentionTotalOverridden.AutoSize = true;
			this.chkRetentionTotalOverridden.DataChanged = false;
			this.chkRetentionTotalOverridden.DataField = "untbll.retovr";
			this.chkRetentionTotalOverridden.HasChangeHistory = false;
			this.chkRetentionTotalOverridden.HasSecurity = false;
			this.chkRetentionTotalOverridden.Location = new System.Drawing.Point(11, 136);
			this.chkRetentionTotalOverridden.Name = "chkRetentionTotalOverridden";
			this.chkRetentionTotalOverridden.Size = new System.Drawing.Size(153, 19);
			this.chkRetentionTotalOverridden.TabIndex = 192;
			this.chkRetentionTotalOverridden.TabStop = false;
			this.chkRetentionTotalOverridden.Tag = "";
			this.chkRetentionTotalOverridden.Text = "Retention Total Override";
			this.chkRetentionTotalOverridden.UseVisualStyleBackColor = true;
			this.chkRetentionTotalOverridden.Visible = false;
			// 
			// Frm3_9
			// 
			this.AllowDrop = true;
			this.BackColor = System.Drawing.SystemColors.Control;
			this.ClientSize = new System.Drawing.Size(884, 562);
			this.Controls.Add(this.ImportantNotes);
			this.Controls.Add(this._Btn_Gtx_1);
			this.Controls.Add(this.Text2);
			this.Controls.Add(this.Frame_Total);
			this.Controls.Add(this.pnlOptionButtons);
			this.Controls.Add(this.mbToolBar1);
			this.Controls.Add(this.StatusBar1);
			this.Controls.Add(this._Text1_0);
			this.Controls.Add(this._Check1_1);
			this.Controls.Add(this._Check1_0);
			this.Controls.Add(this._Btn_Find_0);
			this.Controls.Add(this._Text1_33);
			this.Controls.Add(this._Btn_Sht_0);
			this.Controls.Add(this._Btn_Wnd_0);
			this.Controls.Add(this.MainMenu1);
			this.Controls.Add(this._Text1_4);
			this.Controls.Add(this._Text1_7);
			this.Controls.Add(this._Text1_12);
			this.Controls.Add(this._Text1_6);
			this.Controls.Add(this._Text1_10);
			this.Controls.Add(this._Text1_11);
			this.Controls.Add(this._Text1_13);
			this.Controls.Add(this._Text1_30);
			this.Controls.Add(this._Text1_35);
			this.Controls.Add(this.Grid1);
			this.Controls.Add(this._Text1_67);
			this.Controls.Add(this._Text1_66);
			this.Controls.Add(this._Text1_65);
			this.Controls.Add(this._Text1_40);
			this.Controls.Add(this._Text1_36);
			this.Controls.Add(this._Text1_14);
			this.Controls.Add(this._Text1_5);
			this.Controls.Add(this._Text1_18);
			this.Controls.Add(this._Text1_16);
			this.Controls.Add(this._Text1_3);
			this.Controls.Add(this._Text1_1);
			this.Controls.Add(this._Text1_17);
			this.Controls.Add(this._Text1_15);
			this.Controls.Add(this._Text1_2);
			this.Controls.Add(this._Text1_68);
			this.Controls.Add(this.Frame_Total_Canada);
			this.Controls.Add(this.chkRetentionTotalOverridden);
			this.Cursor = System.Windows.Forms.Cursors.Default;
			this.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.HelpContextID = 583;
			this.Icon = ZalriRix.MasterBuilder.Properties.Resources.ProductIcon;
			this.Location = new System.Drawing.Point(4, 56);
			this.MinimumSize = new System.Drawing.Size(800, 488);
			this.Name = "Frm3_9";
			this.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Tag = "Frm3_9";
			this.Text = "3-9 Unitary Billing";
			this.Activated += new System.EventHandler(this.Frm3_9_Activated);
			this.Closed += new System.EventHandler(this.Frm3_9_Closed);
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Frm3_9_FormClosing);
			this.Load += new System.EventHandler(this.Frm3_9_Load);
			this.Shown += new System.EventHandler(this.Frm3_9_Shown);
			this.LocationChanged += new System.EventHandler(this.Frm3_9_LocationChanged);
			this.DragDrop += new System.Windows.Forms.DragEventHandler(this.Frm3_9_DragDrop);
			this.DragEnter += new System.Windows.Forms.DragEventHandler(this.Frm3_9_DragEnter);
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Frm3_9_KeyDown);
			this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Frm3_9_KeyPress);
			this.Resize += new System.EventHandler(this.Frm3_9_Resize);
			((System.ComponentModel.ISupportInitialize)(this._Btn_Find_0)).EndInit();
			this.Frame_Total_Canada.ResumeLayout(false);
			this.Frame_Total_Canada.PerformLayout();
			this.Frame_Total.ResumeLayout(false);
			this.Frame_Total.PerformLayout();
			this.pnlOptionButtons.ResumeLayout(false);
			this.StatusBar1.ResumeLayout(false);
			this.StatusBar1.PerformLayout();
			this.MainMenu1.ResumeLayout(false);
			this.MainMenu1.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
        }
	}
}
