namespace ZalriRix.MasterBuilder.Forms.AR
{
    internal partial class Frm3_10_1 : ZalriRix.MasterBuilder.CodePort.Controls.VbxForm
    {

        [System.Diagnostics.DebuggerStepThrough()]
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            ToolTip1 = new System.Windows.Forms.ToolTip(components);
            _Btn_Sht_0 = new System.Windows.Forms.Button();
            _Btn_Wnd_0 = new System.Windows.Forms.Button();
            Frame_MarkupsSubjectToPST = new System.Windows.Forms.Panel();
            label3 = new System.Windows.Forms.Label();
            _Check1_9 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxCheckBox();
            _Check1_8 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxCheckBox();
            _Check1_7 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxCheckBox();
            _Check1_6 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxCheckBox();
            _Check1_5 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxCheckBox();
            _Check1_4 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxCheckBox();
            _Check1_3 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxCheckBox();
            _Check1_2 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxCheckBox();
            _Check1_1 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxCheckBox();
            label2 = new System.Windows.Forms.Label();
            mbToolBar1 = new ZalriRix.MasterBuilder.CodePort.Controls.MBToolBar();
            StatusBar1 = new System.Windows.Forms.StatusStrip();
            StatuBar1 = new System.Windows.Forms.ToolStripStatusLabel();
            _Text1_0 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            _Check1_0 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxCheckBox();
            _Text1_28 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            _Label1_6 = new System.Windows.Forms.Label();
            _Label1_5 = new System.Windows.Forms.Label();
            _Label1_4 = new System.Windows.Forms.Label();
            _Label1_3 = new System.Windows.Forms.Label();
            _Label1_2 = new System.Windows.Forms.Label();
            _Label1_1 = new System.Windows.Forms.Label();
            _Label1_0 = new System.Windows.Forms.Label();
            MainMenu1 = new System.Windows.Forms.MenuStrip();
            Mnu_File = new System.Windows.Forms.ToolStripMenuItem();
            Mnu_New = new System.Windows.Forms.ToolStripMenuItem();
            Mnu_Save = new System.Windows.Forms.ToolStripMenuItem();
            Mnu_Recall = new System.Windows.Forms.ToolStripMenuItem();
            Mnu_FileSep = new System.Windows.Forms.ToolStripSeparator();
            Mnu_Print = new System.Windows.Forms.ToolStripMenuItem();
            Mnu_Sep2 = new System.Windows.Forms.ToolStripSeparator();
            Mnu_SaveTmpl = new System.Windows.Forms.ToolStripMenuItem();
            Mnu_Template = new System.Windows.Forms.ToolStripMenuItem();
            toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            Mnu_Exit = new System.Windows.Forms.ToolStripMenuItem();
            Mnu_Edit = new System.Windows.Forms.ToolStripMenuItem();
            Mnu_Delete = new System.Windows.Forms.ToolStripMenuItem();
            Mnu_EditSep = new System.Windows.Forms.ToolStripSeparator();
            Mnu_Notes = new System.Windows.Forms.ToolStripMenuItem();
            Mnu_View = new System.Windows.Forms.ToolStripMenuItem();
            Mnu_ViewRecordHistory = new System.Windows.Forms.ToolStripMenuItem();
            Mnu_ViewFieldHistory = new System.Windows.Forms.ToolStripMenuItem();
            toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            Mnu_ViewSecurity = new System.Windows.Forms.ToolStripMenuItem();
            Mnu_Help = new System.Windows.Forms.ToolStripMenuItem();
            Mnu_Context = new System.Windows.Forms.ToolStripMenuItem();
            _Text1_22 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            _Text1_21 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            _Text1_41 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            _Text1_40 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            _Text1_26 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            _Text1_25 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            _Text1_23 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            _Text1_1 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            _Text1_17 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            _Text1_13 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            _Text1_9 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            _Text1_5 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            _Text1_2 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            _Text1_31 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            _Text1_30 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            _Text1_29 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            _Text1_27 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            _Text1_18 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            _Text1_14 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            _Text1_10 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            _Text1_6 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            _Text1_24 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            Frame_OverheadAndProfit = new System.Windows.Forms.Panel();
            _Label1_8 = new System.Windows.Forms.Label();
            _Label1_7 = new System.Windows.Forms.Label();
            _Text1_35 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            _Text1_34 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            _Text1_33 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            _Text1_32 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            _Text1_19 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            _Text1_15 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            _Text1_11 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            _Text1_7 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            _Text1_3 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            _Text1_39 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            _Text1_38 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            _Text1_37 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            _Text1_36 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            _Text1_20 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            _Text1_16 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            _Text1_12 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            _Text1_8 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            _Text1_4 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            Frame_OverheadAndProfitSubjectToPST = new System.Windows.Forms.Panel();
            label4 = new System.Windows.Forms.Label();
            label5 = new System.Windows.Forms.Label();
            _Check1_18 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxCheckBox();
            _Check1_17 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxCheckBox();
            _Check1_16 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxCheckBox();
            _Check1_15 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxCheckBox();
            _Check1_14 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxCheckBox();
            _Check1_13 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxCheckBox();
            _Check1_12 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxCheckBox();
            _Check1_11 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxCheckBox();
            _Check1_10 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxCheckBox();
            ImportantNotes = new ZalriRix.MasterBuilder.CodePort.Controls.AlertNotes();
            Frame_MarkupsSubjectToPST.SuspendLayout();
            StatusBar1.SuspendLayout();
            MainMenu1.SuspendLayout();
            Frame_OverheadAndProfit.SuspendLayout();
            Frame_OverheadAndProfitSubjectToPST.SuspendLayout();
            SuspendLayout();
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
            _Btn_Sht_0.Image = Properties.Resources.Shortcut;
            _Btn_Sht_0.Location = new System.Drawing.Point(12, 68);
            _Btn_Sht_0.Name = "_Btn_Sht_0";
            _Btn_Sht_0.RightToLeft = System.Windows.Forms.RightToLeft.No;
            _Btn_Sht_0.Size = new System.Drawing.Size(20, 23);
            _Btn_Sht_0.TabIndex = 55;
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
            _Btn_Wnd_0.Image = Properties.Resources.Lookup;
            _Btn_Wnd_0.Location = new System.Drawing.Point(38, 68);
            _Btn_Wnd_0.Name = "_Btn_Wnd_0";
            _Btn_Wnd_0.RightToLeft = System.Windows.Forms.RightToLeft.No;
            _Btn_Wnd_0.Size = new System.Drawing.Size(20, 23);
            _Btn_Wnd_0.TabIndex = 54;
            _Btn_Wnd_0.TabStop = false;
            ToolTip1.SetToolTip(_Btn_Wnd_0, "Display lookup window");
            _Btn_Wnd_0.UseVisualStyleBackColor = false;
            _Btn_Wnd_0.Visible = false;
            _Btn_Wnd_0.Click += new System.EventHandler(Btn_Wnd_Click);
            _Btn_Wnd_0.MouseEnter += new System.EventHandler(Btn_Wnd_MouseEnter);
            _Btn_Wnd_0.MouseLeave += new System.EventHandler(Btn_Wnd_MouseLeave);
            // 
            // Frame_MarkupsSubjectToPST
            // 
            Frame_MarkupsSubjectToPST.Controls.Add(label3);
            Frame_MarkupsSubjectToPST.Controls.Add(_Check1_9);
            Frame_MarkupsSubjectToPST.Controls.Add(_Check1_8);
            Frame_MarkupsSubjectToPST.Controls.Add(_Check1_7);
            Frame_MarkupsSubjectToPST.Controls.Add(_Check1_6);
            Frame_MarkupsSubjectToPST.Controls.Add(_Check1_5);
            Frame_MarkupsSubjectToPST.Controls.Add(_Check1_4);
            Frame_MarkupsSubjectToPST.Controls.Add(_Check1_3);
            Frame_MarkupsSubjectToPST.Controls.Add(_Check1_2);
            Frame_MarkupsSubjectToPST.Controls.Add(_Check1_1);
            Frame_MarkupsSubjectToPST.Controls.Add(label2);
            Frame_MarkupsSubjectToPST.Location = new System.Drawing.Point(562, 114);
            Frame_MarkupsSubjectToPST.Name = "Frame_MarkupsSubjectToPST";
            Frame_MarkupsSubjectToPST.Size = new System.Drawing.Size(68, 293);
            Frame_MarkupsSubjectToPST.TabIndex = 21;
            // 
            // label3
            // 
            label3.AutoSize = true;
            label3.BackColor = System.Drawing.SystemColors.Control;
            label3.Cursor = System.Windows.Forms.Cursors.Default;
            label3.ForeColor = System.Drawing.SystemColors.WindowText;
            label3.Location = new System.Drawing.Point(3, 10);
            label3.Name = "label3";
            label3.RightToLeft = System.Windows.Forms.RightToLeft.No;
            label3.Size = new System.Drawing.Size(46, 15);
            label3.TabIndex = 73;
            label3.Text = "Subject";
            // 
            // _Check1_9
            // 
            _Check1_9.AutoSize = true;
            _Check1_9.BackColor = System.Drawing.SystemColors.Control;
            _Check1_9.Cursor = System.Windows.Forms.Cursors.Default;
            _Check1_9.DataChanged = false;
            _Check1_9.DataField = "timmat.pstcs9";
            _Check1_9.ForeColor = System.Drawing.SystemColors.ControlText;
            _Check1_9.HasChangeHistory = false;
            _Check1_9.HasSecurity = false;
            _Check1_9.Location = new System.Drawing.Point(5, 267);
            _Check1_9.Name = "_Check1_9";
            _Check1_9.RightToLeft = System.Windows.Forms.RightToLeft.No;
            _Check1_9.Size = new System.Drawing.Size(15, 14);
            _Check1_9.TabIndex = 29;
            _Check1_9.Tag = "ND";
            _Check1_9.UseVisualStyleBackColor = false;
            _Check1_9.CheckedChanged += new System.EventHandler(Check1_CheckStateChanged);
            _Check1_9.Enter += new System.EventHandler(Check1_Enter);
            _Check1_9.KeyDown += new System.Windows.Forms.KeyEventHandler(Check1_KeyDown);
            _Check1_9.KeyPress += new System.Windows.Forms.KeyPressEventHandler(Check1_KeyPress);
            // 
            // _Check1_8
            // 
            _Check1_8.AutoSize = true;
            _Check1_8.BackColor = System.Drawing.SystemColors.Control;
            _Check1_8.Cursor = System.Windows.Forms.Cursors.Default;
            _Check1_8.DataChanged = false;
            _Check1_8.DataField = "timmat.pstcs8";
            _Check1_8.ForeColor = System.Drawing.SystemColors.ControlText;
            _Check1_8.HasChangeHistory = false;
            _Check1_8.HasSecurity = false;
            _Check1_8.Location = new System.Drawing.Point(5, 240);
            _Check1_8.Name = "_Check1_8";
            _Check1_8.RightToLeft = System.Windows.Forms.RightToLeft.No;
            _Check1_8.Size = new System.Drawing.Size(15, 14);
            _Check1_8.TabIndex = 28;
            _Check1_8.Tag = "ND";
            _Check1_8.UseVisualStyleBackColor = false;
            _Check1_8.CheckedChanged += new System.EventHandler(Check1_CheckStateChanged);
            _Check1_8.Enter += new System.EventHandler(Check1_Enter);
            _Check1_8.KeyDown += new System.Windows.Forms.KeyEventHandler(Check1_KeyDown);
            _Check1_8.KeyPress += new System.Windows.Forms.KeyPressEventHandler(Check1_KeyPress);
            // 
            // _Check1_7
            // 
            _Check1_7.AutoSize = true;
            _Check1_7.BackColor = System.Drawing.SystemColors.Control;
            _Check1_7.Cursor = System.Windows.Forms.Cursors.Default;
            _Check1_7.DataChanged = false;
            _Check1_7.DataField = "timmat.pstcs7";
            _Check1_7.ForeColor = System.Drawing.SystemColors.ControlText;
            _Check1_7.HasChangeHistory = false;
            _Check1_7.HasSecurity = false;
            _Check1_7.Location = new System.Drawing.Point(5, 213);
            _Check1_7.Name = "_Check1_7";
            _Check1_7.RightToLeft = System.Windows.Forms.RightToLeft.No;
            _Check1_7.Size = new System.Drawing.Size(15, 14);
            _Check1_7.TabIndex = 27;
            _Check1_7.Tag = "ND";
            _Check1_7.UseVisualStyleBackColor = false;
            _Check1_7.CheckedChanged += new System.EventHandler(Check1_CheckStateChanged);
            _Check1_7.Enter += new System.EventHandler(Check1_Enter);
            _Check1_7.KeyDown += new System.Windows.Forms.KeyEventHandler(Check1_KeyDown);
            _Check1_7.KeyPress += new System.Windows.Forms.KeyPressEventHandler(Check1_KeyPress);
            // 
            // _Check1_6
            // 
            _Check1_6.AutoSize = true;
            _Check1_6.BackColor = System.Drawing.SystemColors.Control;
            _Check1_6.Cursor = System.Windows.Forms.Cursors.Default;
            _Check1_6.DataChanged = false;
            _Check1_6.DataField = "timmat.pstcs6";
            _Check1_6.ForeColor = System.Drawing.SystemColors.ControlText;
            _Check1_6.HasChangeHistory = false;
            _Check1_6.HasSecurity = false;
            _Check1_6.Location = new System.Drawing.Point(5, 186);
            _Check1_6.Name = "_Check1_6";
            _Check1_6.RightToLeft = System.Windows.Forms.RightToLeft.No;
            _Check1_6.Size = new System.Drawing.Size(15, 14);
            _Check1_6.TabIndex = 26;
            _Check1_6.Tag = "ND";
            _Check1_6.UseVisualStyleBackColor = false;
            _Check1_6.CheckedChanged += new System.EventHandler(Check1_CheckStateChanged);
            _Check1_6.Enter += new System.EventHandler(Check1_Enter);
            _Check1_6.KeyDown += new System.Windows.Forms.KeyEventHandler(Check1_KeyDown);
            _Check1_6.KeyPress += new System.Windows.Forms.KeyPressEventHandler(Check1_KeyPress);
            // 
            // _Check1_5
            // 
            _Check1_5.AutoSize = true;
            _Check1_5.BackColor = System.Drawing.SystemColors.Control;
            _Check1_5.Cursor = System.Windows.Forms.Cursors.Default;
            _Check1_5.DataChanged = false;
            _Check1_5.DataField = "timmat.pstoth";
            _Check1_5.ForeColor = System.Drawing.SystemColors.ControlText;
            _Check1_5.HasChangeHistory = false;
            _Check1_5.HasSecurity = false;
            _Check1_5.Location = new System.Drawing.Point(5, 159);
            _Check1_5.Name = "_Check1_5";
            _Check1_5.RightToLeft = System.Windows.Forms.RightToLeft.No;
            _Check1_5.Size = new System.Drawing.Size(15, 14);
            _Check1_5.TabIndex = 25;
            _Check1_5.Tag = "ND";
            _Check1_5.UseVisualStyleBackColor = false;
            _Check1_5.CheckedChanged += new System.EventHandler(Check1_CheckStateChanged);
            _Check1_5.Enter += new System.EventHandler(Check1_Enter);
            _Check1_5.KeyDown += new System.Windows.Forms.KeyEventHandler(Check1_KeyDown);
            _Check1_5.KeyPress += new System.Windows.Forms.KeyPressEventHandler(Check1_KeyPress);
            // 
            // _Check1_4
            // 
            _Check1_4.AutoSize = true;
            _Check1_4.BackColor = System.Drawing.SystemColors.Control;
            _Check1_4.Cursor = System.Windows.Forms.Cursors.Default;
            _Check1_4.DataChanged = false;
            _Check1_4.DataField = "timmat.pstsub";
            _Check1_4.ForeColor = System.Drawing.SystemColors.ControlText;
            _Check1_4.HasChangeHistory = false;
            _Check1_4.HasSecurity = false;
            _Check1_4.Location = new System.Drawing.Point(5, 132);
            _Check1_4.Name = "_Check1_4";
            _Check1_4.RightToLeft = System.Windows.Forms.RightToLeft.No;
            _Check1_4.Size = new System.Drawing.Size(15, 14);
            _Check1_4.TabIndex = 24;
            _Check1_4.Tag = "ND";
            _Check1_4.UseVisualStyleBackColor = false;
            _Check1_4.CheckedChanged += new System.EventHandler(Check1_CheckStateChanged);
            _Check1_4.Enter += new System.EventHandler(Check1_Enter);
            _Check1_4.KeyDown += new System.Windows.Forms.KeyEventHandler(Check1_KeyDown);
            _Check1_4.KeyPress += new System.Windows.Forms.KeyPressEventHandler(Check1_KeyPress);
            // 
            // _Check1_3
            // 
            _Check1_3.AutoSize = true;
            _Check1_3.BackColor = System.Drawing.SystemColors.Control;
            _Check1_3.Cursor = System.Windows.Forms.Cursors.Default;
            _Check1_3.DataChanged = false;
            _Check1_3.DataField = "timmat.psteqp";
            _Check1_3.ForeColor = System.Drawing.SystemColors.ControlText;
            _Check1_3.HasChangeHistory = false;
            _Check1_3.HasSecurity = false;
            _Check1_3.Location = new System.Drawing.Point(5, 105);
            _Check1_3.Name = "_Check1_3";
            _Check1_3.RightToLeft = System.Windows.Forms.RightToLeft.No;
            _Check1_3.Size = new System.Drawing.Size(15, 14);
            _Check1_3.TabIndex = 23;
            _Check1_3.Tag = "ND";
            _Check1_3.UseVisualStyleBackColor = false;
            _Check1_3.CheckedChanged += new System.EventHandler(Check1_CheckStateChanged);
            _Check1_3.Enter += new System.EventHandler(Check1_Enter);
            _Check1_3.KeyDown += new System.Windows.Forms.KeyEventHandler(Check1_KeyDown);
            _Check1_3.KeyPress += new System.Windows.Forms.KeyPressEventHandler(Check1_KeyPress);
            // 
            // _Check1_2
            // 
            _Check1_2.AutoSize = true;
            _Check1_2.BackColor = System.Drawing.SystemColors.Control;
            _Check1_2.Cursor = System.Windows.Forms.Cursors.Default;
            _Check1_2.DataChanged = false;
            _Check1_2.DataField = "timmat.pstlab";
            _Check1_2.ForeColor = System.Drawing.SystemColors.ControlText;
            _Check1_2.HasChangeHistory = false;
            _Check1_2.HasSecurity = false;
            _Check1_2.Location = new System.Drawing.Point(5, 78);
            _Check1_2.Name = "_Check1_2";
            _Check1_2.RightToLeft = System.Windows.Forms.RightToLeft.No;
            _Check1_2.Size = new System.Drawing.Size(15, 14);
            _Check1_2.TabIndex = 22;
            _Check1_2.Tag = "ND";
            _Check1_2.UseVisualStyleBackColor = false;
            _Check1_2.CheckedChanged += new System.EventHandler(Check1_CheckStateChanged);
            _Check1_2.Enter += new System.EventHandler(Check1_Enter);
            _Check1_2.KeyDown += new System.Windows.Forms.KeyEventHandler(Check1_KeyDown);
            _Check1_2.KeyPress += new System.Windows.Forms.KeyPressEventHandler(Check1_KeyPress);
            // 
            // _Check1_1
            // 
            _Check1_1.AutoSize = true;
            _Check1_1.BackColor = System.Drawing.SystemColors.Control;
            _Check1_1.Cursor = System.Windows.Forms.Cursors.Default;
            _Check1_1.DataChanged = false;
            _Check1_1.DataField = "timmat.pstmat";
            _Check1_1.ForeColor = System.Drawing.SystemColors.ControlText;
            _Check1_1.HasChangeHistory = false;
            _Check1_1.HasSecurity = false;
            _Check1_1.Location = new System.Drawing.Point(5, 51);
            _Check1_1.Name = "_Check1_1";
            _Check1_1.RightToLeft = System.Windows.Forms.RightToLeft.No;
            _Check1_1.Size = new System.Drawing.Size(15, 14);
            _Check1_1.TabIndex = 21;
            _Check1_1.Tag = "ND";
            _Check1_1.UseVisualStyleBackColor = false;
            _Check1_1.CheckedChanged += new System.EventHandler(Check1_CheckStateChanged);
            _Check1_1.Enter += new System.EventHandler(Check1_Enter);
            _Check1_1.KeyDown += new System.Windows.Forms.KeyEventHandler(Check1_KeyDown);
            _Check1_1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(Check1_KeyPress);
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.BackColor = System.Drawing.SystemColors.Control;
            label2.Cursor = System.Windows.Forms.Cursors.Default;
            label2.ForeColor = System.Drawing.SystemColors.WindowText;
            label2.Location = new System.Drawing.Point(3, 26);
            label2.Name = "label2";
            label2.RightToLeft = System.Windows.Forms.RightToLeft.No;
            label2.Size = new System.Drawing.Size(40, 15);
            label2.TabIndex = 67;
            label2.Text = "to PST";
            // 
            // mbToolBar1
            // 
            mbToolBar1.BackColor = System.Drawing.SystemColors.MenuBar;
            mbToolBar1.Dock = System.Windows.Forms.DockStyle.Top;
            mbToolBar1.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            mbToolBar1.Location = new System.Drawing.Point(0, 24);
            mbToolBar1.Name = "mbToolBar1";
            mbToolBar1.Size = new System.Drawing.Size(716, 27);
            mbToolBar1.TabIndex = 66;
            mbToolBar1.TabStop = false;
            // 
            // StatusBar1
            // 
            StatusBar1.BackColor = System.Drawing.SystemColors.MenuBar;
            StatusBar1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { StatuBar1 });
            StatusBar1.Location = new System.Drawing.Point(0, 496);
            StatusBar1.Name = "StatusBar1";
            StatusBar1.Size = new System.Drawing.Size(716, 22);
            StatusBar1.SizingGrip = false;
            StatusBar1.TabIndex = 65;
            // 
            // StatuBar1
            // 
            StatuBar1.Name = "StatuBar1";
            StatuBar1.Size = new System.Drawing.Size(701, 17);
            StatuBar1.Spring = true;
            StatuBar1.Text = "toolStripStatusLabel1";
            StatuBar1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _Text1_0
            // 
            _Text1_0.AcceptsReturn = true;
            _Text1_0.BackColor = System.Drawing.SystemColors.Window;
            _Text1_0.Cursor = System.Windows.Forms.Cursors.IBeam;
            _Text1_0.DataChanged = true;
            _Text1_0.DataField = "timmat.recnum";
            _Text1_0.Enabled = false;
            _Text1_0.ForeColor = System.Drawing.SystemColors.WindowText;
            _Text1_0.HasChangeHistory = false;
            _Text1_0.HasSecurity = false;
            _Text1_0.HideCaret = false;
            _Text1_0.IsGridTextBox = false;
            _Text1_0.KillF7Default = false;
            _Text1_0.Location = new System.Drawing.Point(12, 94);
            _Text1_0.MaxLength = 0;
            _Text1_0.Name = "_Text1_0";
            _Text1_0.RightToLeft = System.Windows.Forms.RightToLeft.No;
            _Text1_0.SelectTextOnEnter = true;
            _Text1_0.Size = new System.Drawing.Size(65, 23);
            _Text1_0.SuppressMessages = false;
            _Text1_0.SuppressSelectOnFocus = false;
            _Text1_0.TabIndex = 0;
            _Text1_0.Tag = "ND";
            _Text1_0.Text = "Record#";
            _Text1_0.UnderlineColor = System.Drawing.Color.Red;
            _Text1_0.Enter += new System.EventHandler(Text1_Enter);
            _Text1_0.KeyDown += new System.Windows.Forms.KeyEventHandler(Text1_KeyDown);
            _Text1_0.KeyPress += new System.Windows.Forms.KeyPressEventHandler(Text1_KeyPress);
            _Text1_0.Leave += new System.EventHandler(Text1_Leave);
            // 
            // _Check1_0
            // 
            _Check1_0.AutoSize = true;
            _Check1_0.BackColor = System.Drawing.SystemColors.Control;
            _Check1_0.Cursor = System.Windows.Forms.Cursors.Default;
            _Check1_0.DataChanged = false;
            _Check1_0.DataField = "timmat.clcsts";
            _Check1_0.Enabled = false;
            _Check1_0.ForeColor = System.Drawing.SystemColors.WindowText;
            _Check1_0.HasChangeHistory = false;
            _Check1_0.HasSecurity = false;
            _Check1_0.Location = new System.Drawing.Point(454, 62);
            _Check1_0.Name = "_Check1_0";
            _Check1_0.RightToLeft = System.Windows.Forms.RightToLeft.No;
            _Check1_0.Size = new System.Drawing.Size(82, 19);
            _Check1_0.TabIndex = 57;
            _Check1_0.TabStop = false;
            _Check1_0.Tag = "";
            _Check1_0.Text = "Calculated";
            _Check1_0.UseVisualStyleBackColor = false;
            _Check1_0.CheckStateChanged += new System.EventHandler(Check1_CheckStateChanged);
            _Check1_0.Click += new System.EventHandler(Check1_Click);
            _Check1_0.Enter += new System.EventHandler(Check1_Enter);
            _Check1_0.KeyDown += new System.Windows.Forms.KeyEventHandler(Check1_KeyDown);
            _Check1_0.KeyPress += new System.Windows.Forms.KeyPressEventHandler(Check1_KeyPress);
            // 
            // _Text1_28
            // 
            _Text1_28.AcceptsReturn = true;
            _Text1_28.BackColor = System.Drawing.SystemColors.Window;
            _Text1_28.Cursor = System.Windows.Forms.Cursors.IBeam;
            _Text1_28.DataChanged = true;
            _Text1_28.DataField = "timmat.ntetxt";
            _Text1_28.ForeColor = System.Drawing.SystemColors.WindowText;
            _Text1_28.HasChangeHistory = false;
            _Text1_28.HasSecurity = false;
            _Text1_28.HideCaret = false;
            _Text1_28.IsGridTextBox = false;
            _Text1_28.KillF7Default = false;
            _Text1_28.Location = new System.Drawing.Point(12, 123);
            _Text1_28.MaxLength = 0;
            _Text1_28.Multiline = true;
            _Text1_28.Name = "_Text1_28";
            _Text1_28.RightToLeft = System.Windows.Forms.RightToLeft.No;
            _Text1_28.SelectTextOnEnter = true;
            _Text1_28.Size = new System.Drawing.Size(57, 17);
            _Text1_28.SuppressMessages = false;
            _Text1_28.SuppressSelectOnFocus = false;
            _Text1_28.TabIndex = 56;
            _Text1_28.TabStop = false;
            _Text1_28.Tag = " ND";
            _Text1_28.Text = "Notes (Invisible)";
            _Text1_28.UnderlineColor = System.Drawing.Color.Red;
            _Text1_28.Visible = false;
            _Text1_28.Enter += new System.EventHandler(Text1_Enter);
            _Text1_28.KeyDown += new System.Windows.Forms.KeyEventHandler(Text1_KeyDown);
            _Text1_28.KeyPress += new System.Windows.Forms.KeyPressEventHandler(Text1_KeyPress);
            _Text1_28.Leave += new System.EventHandler(Text1_Leave);
            // 
            // _Label1_6
            // 
            _Label1_6.AutoSize = true;
            _Label1_6.BackColor = System.Drawing.SystemColors.Control;
            _Label1_6.Cursor = System.Windows.Forms.Cursors.Default;
            _Label1_6.ForeColor = System.Drawing.SystemColors.WindowText;
            _Label1_6.Location = new System.Drawing.Point(257, 140);
            _Label1_6.Name = "_Label1_6";
            _Label1_6.RightToLeft = System.Windows.Forms.RightToLeft.No;
            _Label1_6.Size = new System.Drawing.Size(87, 15);
            _Label1_6.TabIndex = 51;
            _Label1_6.Text = "Shown Markup";
            _Label1_6.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // _Label1_5
            // 
            _Label1_5.AutoSize = true;
            _Label1_5.BackColor = System.Drawing.SystemColors.Control;
            _Label1_5.Cursor = System.Windows.Forms.Cursors.Default;
            _Label1_5.ForeColor = System.Drawing.SystemColors.WindowText;
            _Label1_5.Location = new System.Drawing.Point(148, 140);
            _Label1_5.Name = "_Label1_5";
            _Label1_5.RightToLeft = System.Windows.Forms.RightToLeft.No;
            _Label1_5.Size = new System.Drawing.Size(90, 15);
            _Label1_5.TabIndex = 50;
            _Label1_5.Text = "Hidden Markup";
            _Label1_5.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // _Label1_4
            // 
            _Label1_4.BackColor = System.Drawing.SystemColors.Control;
            _Label1_4.Cursor = System.Windows.Forms.Cursors.Default;
            _Label1_4.ForeColor = System.Drawing.SystemColors.WindowText;
            _Label1_4.Location = new System.Drawing.Point(13, 271);
            _Label1_4.Name = "_Label1_4";
            _Label1_4.RightToLeft = System.Windows.Forms.RightToLeft.No;
            _Label1_4.Size = new System.Drawing.Size(120, 15);
            _Label1_4.TabIndex = 49;
            _Label1_4.Text = "Other";
            _Label1_4.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // _Label1_3
            // 
            _Label1_3.BackColor = System.Drawing.SystemColors.Control;
            _Label1_3.Cursor = System.Windows.Forms.Cursors.Default;
            _Label1_3.ForeColor = System.Drawing.SystemColors.WindowText;
            _Label1_3.Location = new System.Drawing.Point(13, 244);
            _Label1_3.Name = "_Label1_3";
            _Label1_3.RightToLeft = System.Windows.Forms.RightToLeft.No;
            _Label1_3.Size = new System.Drawing.Size(120, 15);
            _Label1_3.TabIndex = 48;
            _Label1_3.Text = "Subcontract";
            _Label1_3.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // _Label1_2
            // 
            _Label1_2.BackColor = System.Drawing.SystemColors.Control;
            _Label1_2.Cursor = System.Windows.Forms.Cursors.Default;
            _Label1_2.ForeColor = System.Drawing.SystemColors.WindowText;
            _Label1_2.Location = new System.Drawing.Point(13, 217);
            _Label1_2.Name = "_Label1_2";
            _Label1_2.RightToLeft = System.Windows.Forms.RightToLeft.No;
            _Label1_2.Size = new System.Drawing.Size(120, 15);
            _Label1_2.TabIndex = 47;
            _Label1_2.Text = "Equipment";
            _Label1_2.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // _Label1_1
            // 
            _Label1_1.BackColor = System.Drawing.SystemColors.Control;
            _Label1_1.Cursor = System.Windows.Forms.Cursors.Default;
            _Label1_1.ForeColor = System.Drawing.SystemColors.WindowText;
            _Label1_1.Location = new System.Drawing.Point(13, 190);
            _Label1_1.Name = "_Label1_1";
            _Label1_1.RightToLeft = System.Windows.Forms.RightToLeft.No;
            _Label1_1.Size = new System.Drawing.Size(120, 15);
            _Label1_1.TabIndex = 46;
            _Label1_1.Text = "Labor";
            _Label1_1.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // _Label1_0
            // 
            _Label1_0.BackColor = System.Drawing.SystemColors.Control;
            _Label1_0.Cursor = System.Windows.Forms.Cursors.Default;
            _Label1_0.ForeColor = System.Drawing.SystemColors.WindowText;
            _Label1_0.Location = new System.Drawing.Point(13, 163);
            _Label1_0.Name = "_Label1_0";
            _Label1_0.RightToLeft = System.Windows.Forms.RightToLeft.No;
            _Label1_0.Size = new System.Drawing.Size(120, 15);
            _Label1_0.TabIndex = 45;
            _Label1_0.Text = "Material";
            _Label1_0.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // MainMenu1
            // 
            MainMenu1.BackColor = System.Drawing.SystemColors.MenuBar;
            MainMenu1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { Mnu_File, Mnu_Edit, Mnu_View, Mnu_Help });
            MainMenu1.Location = new System.Drawing.Point(0, 0);
            MainMenu1.Name = "MainMenu1";
            MainMenu1.Size = new System.Drawing.Size(716, 24);
            MainMenu1.TabIndex = 60;
            // 
            // Mnu_File
            // 
            Mnu_File.BackColor = System.Drawing.SystemColors.Control;
            Mnu_File.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { Mnu_New, Mnu_Save, Mnu_Recall, Mnu_FileSep, Mnu_Print, Mnu_Sep2, Mnu_SaveTmpl, Mnu_Template, toolStripSeparator1, Mnu_Exit });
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
            // Mnu_Recall
            // 
            Mnu_Recall.Name = "Mnu_Recall";
            Mnu_Recall.ShortcutKeys = System.Windows.Forms.Keys.R | System.Windows.Forms.Keys.Control;
            Mnu_Recall.Size = new System.Drawing.Size(229, 22);
            Mnu_Recall.Text = "&Recall";
            Mnu_Recall.Click += new System.EventHandler(Mnu_Recall_Click);
            // 
            // Mnu_FileSep
            // 
            Mnu_FileSep.Name = "Mnu_FileSep";
            Mnu_FileSep.Size = new System.Drawing.Size(226, 6);
            // 
            // Mnu_Print
            // 
            Mnu_Print.Name = "Mnu_Print";
            Mnu_Print.ShortcutKeys = System.Windows.Forms.Keys.P | System.Windows.Forms.Keys.Control;
            Mnu_Print.Size = new System.Drawing.Size(229, 22);
            Mnu_Print.Text = "&Print";
            Mnu_Print.Click += new System.EventHandler(Mnu_Print_Click);
            // 
            // Mnu_Sep2
            // 
            Mnu_Sep2.Name = "Mnu_Sep2";
            Mnu_Sep2.Size = new System.Drawing.Size(226, 6);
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
            Mnu_Edit.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { Mnu_Delete, Mnu_EditSep, Mnu_Notes });
            Mnu_Edit.ForeColor = System.Drawing.SystemColors.ControlText;
            Mnu_Edit.Name = "Mnu_Edit";
            Mnu_Edit.Size = new System.Drawing.Size(39, 20);
            Mnu_Edit.Text = "&Edit";
            // 
            // Mnu_Delete
            // 
            Mnu_Delete.Name = "Mnu_Delete";
            Mnu_Delete.Size = new System.Drawing.Size(146, 22);
            Mnu_Delete.Text = "&Delete ";
            Mnu_Delete.Click += new System.EventHandler(Mnu_Delete_Click);
            // 
            // Mnu_EditSep
            // 
            Mnu_EditSep.Name = "Mnu_EditSep";
            Mnu_EditSep.Size = new System.Drawing.Size(143, 6);
            // 
            // Mnu_Notes
            // 
            Mnu_Notes.Name = "Mnu_Notes";
            Mnu_Notes.Size = new System.Drawing.Size(146, 22);
            Mnu_Notes.Text = "Invoice &Notes";
            Mnu_Notes.Click += new System.EventHandler(Mnu_Notes_Click);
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
            // _Text1_22
            // 
            _Text1_22.AcceptsReturn = true;
            _Text1_22.BackColor = System.Drawing.SystemColors.Window;
            _Text1_22.Cursor = System.Windows.Forms.Cursors.IBeam;
            _Text1_22.DataChanged = true;
            _Text1_22.DataField = "timmat.eqptbl";
            _Text1_22.ForeColor = System.Drawing.SystemColors.WindowText;
            _Text1_22.HasChangeHistory = false;
            _Text1_22.HasSecurity = false;
            _Text1_22.HideCaret = false;
            _Text1_22.IsGridTextBox = false;
            _Text1_22.KillF7Default = false;
            _Text1_22.Location = new System.Drawing.Point(135, 87);
            _Text1_22.MaxLength = 0;
            _Text1_22.Name = "_Text1_22";
            _Text1_22.RightToLeft = System.Windows.Forms.RightToLeft.No;
            _Text1_22.SelectTextOnEnter = true;
            _Text1_22.Size = new System.Drawing.Size(206, 23);
            _Text1_22.SuppressMessages = false;
            _Text1_22.SuppressSelectOnFocus = false;
            _Text1_22.TabIndex = 2;
            _Text1_22.Tag = " ";
            _Text1_22.Text = "Equip Rate Dscr";
            _Text1_22.UnderlineColor = System.Drawing.Color.Red;
            _Text1_22.Enter += new System.EventHandler(Text1_Enter);
            _Text1_22.KeyDown += new System.Windows.Forms.KeyEventHandler(Text1_KeyDown);
            _Text1_22.KeyPress += new System.Windows.Forms.KeyPressEventHandler(Text1_KeyPress);
            _Text1_22.Leave += new System.EventHandler(Text1_Leave);
            // 
            // _Text1_21
            // 
            _Text1_21.AcceptsReturn = true;
            _Text1_21.BackColor = System.Drawing.SystemColors.Window;
            _Text1_21.Cursor = System.Windows.Forms.Cursors.IBeam;
            _Text1_21.DataChanged = true;
            _Text1_21.DataField = "timmat.emptbl";
            _Text1_21.ForeColor = System.Drawing.SystemColors.WindowText;
            _Text1_21.HasChangeHistory = false;
            _Text1_21.HasSecurity = false;
            _Text1_21.HideCaret = false;
            _Text1_21.IsGridTextBox = false;
            _Text1_21.KillF7Default = false;
            _Text1_21.Location = new System.Drawing.Point(135, 60);
            _Text1_21.MaxLength = 0;
            _Text1_21.Name = "_Text1_21";
            _Text1_21.RightToLeft = System.Windows.Forms.RightToLeft.No;
            _Text1_21.SelectTextOnEnter = true;
            _Text1_21.Size = new System.Drawing.Size(206, 23);
            _Text1_21.SuppressMessages = false;
            _Text1_21.SuppressSelectOnFocus = false;
            _Text1_21.TabIndex = 1;
            _Text1_21.Tag = " ";
            _Text1_21.Text = "Wage Rate Dscr";
            _Text1_21.UnderlineColor = System.Drawing.Color.Red;
            _Text1_21.Enter += new System.EventHandler(Text1_Enter);
            _Text1_21.KeyDown += new System.Windows.Forms.KeyEventHandler(Text1_KeyDown);
            _Text1_21.KeyPress += new System.Windows.Forms.KeyPressEventHandler(Text1_KeyPress);
            _Text1_21.Leave += new System.EventHandler(Text1_Leave);
            // 
            // _Text1_41
            // 
            _Text1_41.AcceptsReturn = true;
            _Text1_41.BackColor = System.Drawing.SystemColors.Window;
            _Text1_41.Cursor = System.Windows.Forms.Cursors.IBeam;
            _Text1_41.DataChanged = true;
            _Text1_41.DataField = "timmat.incsub";
            _Text1_41.ForeColor = System.Drawing.SystemColors.WindowText;
            _Text1_41.HasChangeHistory = false;
            _Text1_41.HasSecurity = false;
            _Text1_41.HideCaret = false;
            _Text1_41.IsGridTextBox = false;
            _Text1_41.KillF7Default = false;
            _Text1_41.Location = new System.Drawing.Point(135, 458);
            _Text1_41.MaxLength = 0;
            _Text1_41.Name = "_Text1_41";
            _Text1_41.RightToLeft = System.Windows.Forms.RightToLeft.No;
            _Text1_41.SelectTextOnEnter = true;
            _Text1_41.Size = new System.Drawing.Size(206, 23);
            _Text1_41.SuppressMessages = false;
            _Text1_41.SuppressSelectOnFocus = false;
            _Text1_41.TabIndex = 58;
            _Text1_41.Tag = " ";
            _Text1_41.Text = "Subaccount";
            _Text1_41.UnderlineColor = System.Drawing.Color.Red;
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
            _Text1_40.DataField = "timmat.incact";
            _Text1_40.ForeColor = System.Drawing.SystemColors.WindowText;
            _Text1_40.HasChangeHistory = false;
            _Text1_40.HasSecurity = false;
            _Text1_40.HideCaret = false;
            _Text1_40.IsGridTextBox = false;
            _Text1_40.KillF7Default = false;
            _Text1_40.Location = new System.Drawing.Point(135, 431);
            _Text1_40.MaxLength = 0;
            _Text1_40.Name = "_Text1_40";
            _Text1_40.RightToLeft = System.Windows.Forms.RightToLeft.No;
            _Text1_40.SelectTextOnEnter = true;
            _Text1_40.Size = new System.Drawing.Size(206, 23);
            _Text1_40.SuppressMessages = false;
            _Text1_40.SuppressSelectOnFocus = false;
            _Text1_40.TabIndex = 57;
            _Text1_40.Tag = " ";
            _Text1_40.Text = "Income Account";
            _Text1_40.UnderlineColor = System.Drawing.Color.Red;
            _Text1_40.Enter += new System.EventHandler(Text1_Enter);
            _Text1_40.KeyDown += new System.Windows.Forms.KeyEventHandler(Text1_KeyDown);
            _Text1_40.KeyPress += new System.Windows.Forms.KeyPressEventHandler(Text1_KeyPress);
            _Text1_40.Leave += new System.EventHandler(Text1_Leave);
            // 
            // _Text1_26
            // 
            _Text1_26.AcceptsReturn = true;
            _Text1_26.BackColor = System.Drawing.SystemColors.Window;
            _Text1_26.Cursor = System.Windows.Forms.Cursors.IBeam;
            _Text1_26.DataChanged = true;
            _Text1_26.DataField = "timmat.cs9hdn";
            _Text1_26.ForeColor = System.Drawing.SystemColors.WindowText;
            _Text1_26.HasChangeHistory = false;
            _Text1_26.HasSecurity = false;
            _Text1_26.HideCaret = false;
            _Text1_26.IsGridTextBox = false;
            _Text1_26.KillF7Default = false;
            _Text1_26.Location = new System.Drawing.Point(135, 376);
            _Text1_26.MaxLength = 0;
            _Text1_26.Name = "_Text1_26";
            _Text1_26.RightToLeft = System.Windows.Forms.RightToLeft.No;
            _Text1_26.SelectTextOnEnter = true;
            _Text1_26.Size = new System.Drawing.Size(100, 23);
            _Text1_26.SuppressMessages = false;
            _Text1_26.SuppressSelectOnFocus = false;
            _Text1_26.TabIndex = 11;
            _Text1_26.Tag = " ";
            _Text1_26.Text = "Cs9 hidden";
            _Text1_26.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            _Text1_26.UnderlineColor = System.Drawing.Color.Red;
            _Text1_26.Enter += new System.EventHandler(Text1_Enter);
            _Text1_26.KeyDown += new System.Windows.Forms.KeyEventHandler(Text1_KeyDown);
            _Text1_26.KeyPress += new System.Windows.Forms.KeyPressEventHandler(Text1_KeyPress);
            _Text1_26.Leave += new System.EventHandler(Text1_Leave);
            // 
            // _Text1_25
            // 
            _Text1_25.AcceptsReturn = true;
            _Text1_25.BackColor = System.Drawing.SystemColors.Window;
            _Text1_25.Cursor = System.Windows.Forms.Cursors.IBeam;
            _Text1_25.DataChanged = true;
            _Text1_25.DataField = "timmat.cs8hdn";
            _Text1_25.ForeColor = System.Drawing.SystemColors.WindowText;
            _Text1_25.HasChangeHistory = false;
            _Text1_25.HasSecurity = false;
            _Text1_25.HideCaret = false;
            _Text1_25.IsGridTextBox = false;
            _Text1_25.KillF7Default = false;
            _Text1_25.Location = new System.Drawing.Point(135, 349);
            _Text1_25.MaxLength = 0;
            _Text1_25.Name = "_Text1_25";
            _Text1_25.RightToLeft = System.Windows.Forms.RightToLeft.No;
            _Text1_25.SelectTextOnEnter = true;
            _Text1_25.Size = new System.Drawing.Size(100, 23);
            _Text1_25.SuppressMessages = false;
            _Text1_25.SuppressSelectOnFocus = false;
            _Text1_25.TabIndex = 10;
            _Text1_25.Tag = " ";
            _Text1_25.Text = "Cs8 hidden";
            _Text1_25.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            _Text1_25.UnderlineColor = System.Drawing.Color.Red;
            _Text1_25.Enter += new System.EventHandler(Text1_Enter);
            _Text1_25.KeyDown += new System.Windows.Forms.KeyEventHandler(Text1_KeyDown);
            _Text1_25.KeyPress += new System.Windows.Forms.KeyPressEventHandler(Text1_KeyPress);
            _Text1_25.Leave += new System.EventHandler(Text1_Leave);
            // 
            // _Text1_23
            // 
            _Text1_23.AcceptsReturn = true;
            _Text1_23.BackColor = System.Drawing.SystemColors.Window;
            _Text1_23.Cursor = System.Windows.Forms.Cursors.IBeam;
            _Text1_23.DataChanged = true;
            _Text1_23.DataField = "timmat.cs7hdn";
            _Text1_23.ForeColor = System.Drawing.SystemColors.WindowText;
            _Text1_23.HasChangeHistory = false;
            _Text1_23.HasSecurity = false;
            _Text1_23.HideCaret = false;
            _Text1_23.IsGridTextBox = false;
            _Text1_23.KillF7Default = false;
            _Text1_23.Location = new System.Drawing.Point(135, 322);
            _Text1_23.MaxLength = 0;
            _Text1_23.Name = "_Text1_23";
            _Text1_23.RightToLeft = System.Windows.Forms.RightToLeft.No;
            _Text1_23.SelectTextOnEnter = true;
            _Text1_23.Size = new System.Drawing.Size(100, 23);
            _Text1_23.SuppressMessages = false;
            _Text1_23.SuppressSelectOnFocus = false;
            _Text1_23.TabIndex = 9;
            _Text1_23.Tag = " ";
            _Text1_23.Text = "Cs7 hidden";
            _Text1_23.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            _Text1_23.UnderlineColor = System.Drawing.Color.Red;
            _Text1_23.Enter += new System.EventHandler(Text1_Enter);
            _Text1_23.KeyDown += new System.Windows.Forms.KeyEventHandler(Text1_KeyDown);
            _Text1_23.KeyPress += new System.Windows.Forms.KeyPressEventHandler(Text1_KeyPress);
            _Text1_23.Leave += new System.EventHandler(Text1_Leave);
            // 
            // _Text1_1
            // 
            _Text1_1.AcceptsReturn = true;
            _Text1_1.BackColor = System.Drawing.SystemColors.Window;
            _Text1_1.Cursor = System.Windows.Forms.Cursors.IBeam;
            _Text1_1.DataChanged = true;
            _Text1_1.DataField = "timmat.cs6hdn";
            _Text1_1.ForeColor = System.Drawing.SystemColors.WindowText;
            _Text1_1.HasChangeHistory = false;
            _Text1_1.HasSecurity = false;
            _Text1_1.HideCaret = false;
            _Text1_1.IsGridTextBox = false;
            _Text1_1.KillF7Default = false;
            _Text1_1.Location = new System.Drawing.Point(135, 295);
            _Text1_1.MaxLength = 0;
            _Text1_1.Name = "_Text1_1";
            _Text1_1.RightToLeft = System.Windows.Forms.RightToLeft.No;
            _Text1_1.SelectTextOnEnter = true;
            _Text1_1.Size = new System.Drawing.Size(100, 23);
            _Text1_1.SuppressMessages = false;
            _Text1_1.SuppressSelectOnFocus = false;
            _Text1_1.TabIndex = 8;
            _Text1_1.Tag = " ";
            _Text1_1.Text = "Cs6 hidden";
            _Text1_1.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            _Text1_1.UnderlineColor = System.Drawing.Color.Red;
            _Text1_1.Enter += new System.EventHandler(Text1_Enter);
            _Text1_1.KeyDown += new System.Windows.Forms.KeyEventHandler(Text1_KeyDown);
            _Text1_1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(Text1_KeyPress);
            _Text1_1.Leave += new System.EventHandler(Text1_Leave);
            // 
            // _Text1_17
            // 
            _Text1_17.AcceptsReturn = true;
            _Text1_17.BackColor = System.Drawing.SystemColors.Window;
            _Text1_17.Cursor = System.Windows.Forms.Cursors.IBeam;
            _Text1_17.DataChanged = true;
            _Text1_17.DataField = "timmat.otrhdn";
            _Text1_17.ForeColor = System.Drawing.SystemColors.WindowText;
            _Text1_17.HasChangeHistory = false;
            _Text1_17.HasSecurity = false;
            _Text1_17.HideCaret = false;
            _Text1_17.IsGridTextBox = false;
            _Text1_17.KillF7Default = false;
            _Text1_17.Location = new System.Drawing.Point(135, 268);
            _Text1_17.MaxLength = 0;
            _Text1_17.Name = "_Text1_17";
            _Text1_17.RightToLeft = System.Windows.Forms.RightToLeft.No;
            _Text1_17.SelectTextOnEnter = true;
            _Text1_17.Size = new System.Drawing.Size(100, 23);
            _Text1_17.SuppressMessages = false;
            _Text1_17.SuppressSelectOnFocus = false;
            _Text1_17.TabIndex = 7;
            _Text1_17.Tag = "ND ";
            _Text1_17.Text = "Otr.Hidden";
            _Text1_17.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            _Text1_17.UnderlineColor = System.Drawing.Color.Red;
            _Text1_17.Enter += new System.EventHandler(Text1_Enter);
            _Text1_17.KeyDown += new System.Windows.Forms.KeyEventHandler(Text1_KeyDown);
            _Text1_17.KeyPress += new System.Windows.Forms.KeyPressEventHandler(Text1_KeyPress);
            _Text1_17.Leave += new System.EventHandler(Text1_Leave);
            // 
            // _Text1_13
            // 
            _Text1_13.AcceptsReturn = true;
            _Text1_13.BackColor = System.Drawing.SystemColors.Window;
            _Text1_13.Cursor = System.Windows.Forms.Cursors.IBeam;
            _Text1_13.DataChanged = true;
            _Text1_13.DataField = "timmat.subhdn";
            _Text1_13.ForeColor = System.Drawing.SystemColors.WindowText;
            _Text1_13.HasChangeHistory = false;
            _Text1_13.HasSecurity = false;
            _Text1_13.HideCaret = false;
            _Text1_13.IsGridTextBox = false;
            _Text1_13.KillF7Default = false;
            _Text1_13.Location = new System.Drawing.Point(135, 241);
            _Text1_13.MaxLength = 0;
            _Text1_13.Name = "_Text1_13";
            _Text1_13.RightToLeft = System.Windows.Forms.RightToLeft.No;
            _Text1_13.SelectTextOnEnter = true;
            _Text1_13.Size = new System.Drawing.Size(100, 23);
            _Text1_13.SuppressMessages = false;
            _Text1_13.SuppressSelectOnFocus = false;
            _Text1_13.TabIndex = 6;
            _Text1_13.Tag = "ND ";
            _Text1_13.Text = "Sub.Hidden";
            _Text1_13.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            _Text1_13.UnderlineColor = System.Drawing.Color.Red;
            _Text1_13.Enter += new System.EventHandler(Text1_Enter);
            _Text1_13.KeyDown += new System.Windows.Forms.KeyEventHandler(Text1_KeyDown);
            _Text1_13.KeyPress += new System.Windows.Forms.KeyPressEventHandler(Text1_KeyPress);
            _Text1_13.Leave += new System.EventHandler(Text1_Leave);
            // 
            // _Text1_9
            // 
            _Text1_9.AcceptsReturn = true;
            _Text1_9.BackColor = System.Drawing.SystemColors.Window;
            _Text1_9.Cursor = System.Windows.Forms.Cursors.IBeam;
            _Text1_9.DataChanged = true;
            _Text1_9.DataField = "timmat.eqphdn";
            _Text1_9.ForeColor = System.Drawing.SystemColors.WindowText;
            _Text1_9.HasChangeHistory = false;
            _Text1_9.HasSecurity = false;
            _Text1_9.HideCaret = false;
            _Text1_9.IsGridTextBox = false;
            _Text1_9.KillF7Default = false;
            _Text1_9.Location = new System.Drawing.Point(135, 214);
            _Text1_9.MaxLength = 0;
            _Text1_9.Name = "_Text1_9";
            _Text1_9.RightToLeft = System.Windows.Forms.RightToLeft.No;
            _Text1_9.SelectTextOnEnter = true;
            _Text1_9.Size = new System.Drawing.Size(100, 23);
            _Text1_9.SuppressMessages = false;
            _Text1_9.SuppressSelectOnFocus = false;
            _Text1_9.TabIndex = 5;
            _Text1_9.Tag = "ND ";
            _Text1_9.Text = "Eqp.Hidden";
            _Text1_9.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            _Text1_9.UnderlineColor = System.Drawing.Color.Red;
            _Text1_9.Enter += new System.EventHandler(Text1_Enter);
            _Text1_9.KeyDown += new System.Windows.Forms.KeyEventHandler(Text1_KeyDown);
            _Text1_9.KeyPress += new System.Windows.Forms.KeyPressEventHandler(Text1_KeyPress);
            _Text1_9.Leave += new System.EventHandler(Text1_Leave);
            // 
            // _Text1_5
            // 
            _Text1_5.AcceptsReturn = true;
            _Text1_5.BackColor = System.Drawing.SystemColors.Window;
            _Text1_5.Cursor = System.Windows.Forms.Cursors.IBeam;
            _Text1_5.DataChanged = true;
            _Text1_5.DataField = "timmat.labhdn";
            _Text1_5.ForeColor = System.Drawing.SystemColors.WindowText;
            _Text1_5.HasChangeHistory = false;
            _Text1_5.HasSecurity = false;
            _Text1_5.HideCaret = false;
            _Text1_5.IsGridTextBox = false;
            _Text1_5.KillF7Default = false;
            _Text1_5.Location = new System.Drawing.Point(135, 187);
            _Text1_5.MaxLength = 0;
            _Text1_5.Name = "_Text1_5";
            _Text1_5.RightToLeft = System.Windows.Forms.RightToLeft.No;
            _Text1_5.SelectTextOnEnter = true;
            _Text1_5.Size = new System.Drawing.Size(100, 23);
            _Text1_5.SuppressMessages = false;
            _Text1_5.SuppressSelectOnFocus = false;
            _Text1_5.TabIndex = 4;
            _Text1_5.Tag = "ND ";
            _Text1_5.Text = "Lab.Hidden";
            _Text1_5.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            _Text1_5.UnderlineColor = System.Drawing.Color.Red;
            _Text1_5.Enter += new System.EventHandler(Text1_Enter);
            _Text1_5.KeyDown += new System.Windows.Forms.KeyEventHandler(Text1_KeyDown);
            _Text1_5.KeyPress += new System.Windows.Forms.KeyPressEventHandler(Text1_KeyPress);
            _Text1_5.Leave += new System.EventHandler(Text1_Leave);
            // 
            // _Text1_2
            // 
            _Text1_2.AcceptsReturn = true;
            _Text1_2.BackColor = System.Drawing.SystemColors.Window;
            _Text1_2.Cursor = System.Windows.Forms.Cursors.IBeam;
            _Text1_2.DataChanged = true;
            _Text1_2.DataField = "timmat.mtrhdn";
            _Text1_2.ForeColor = System.Drawing.SystemColors.WindowText;
            _Text1_2.HasChangeHistory = false;
            _Text1_2.HasSecurity = false;
            _Text1_2.HideCaret = false;
            _Text1_2.IsGridTextBox = false;
            _Text1_2.KillF7Default = false;
            _Text1_2.Location = new System.Drawing.Point(135, 160);
            _Text1_2.MaxLength = 0;
            _Text1_2.Name = "_Text1_2";
            _Text1_2.RightToLeft = System.Windows.Forms.RightToLeft.No;
            _Text1_2.SelectTextOnEnter = true;
            _Text1_2.Size = new System.Drawing.Size(100, 23);
            _Text1_2.SuppressMessages = false;
            _Text1_2.SuppressSelectOnFocus = false;
            _Text1_2.TabIndex = 3;
            _Text1_2.Tag = "ND ";
            _Text1_2.Text = "Mat.Hidden";
            _Text1_2.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            _Text1_2.UnderlineColor = System.Drawing.Color.Red;
            _Text1_2.Enter += new System.EventHandler(Text1_Enter);
            _Text1_2.KeyDown += new System.Windows.Forms.KeyEventHandler(Text1_KeyDown);
            _Text1_2.KeyPress += new System.Windows.Forms.KeyPressEventHandler(Text1_KeyPress);
            _Text1_2.Leave += new System.EventHandler(Text1_Leave);
            // 
            // _Text1_31
            // 
            _Text1_31.AcceptsReturn = true;
            _Text1_31.BackColor = System.Drawing.SystemColors.Window;
            _Text1_31.Cursor = System.Windows.Forms.Cursors.IBeam;
            _Text1_31.DataChanged = true;
            _Text1_31.DataField = "timmat.cs9shw";
            _Text1_31.ForeColor = System.Drawing.SystemColors.WindowText;
            _Text1_31.HasChangeHistory = false;
            _Text1_31.HasSecurity = false;
            _Text1_31.HideCaret = false;
            _Text1_31.IsGridTextBox = false;
            _Text1_31.KillF7Default = false;
            _Text1_31.Location = new System.Drawing.Point(241, 376);
            _Text1_31.MaxLength = 0;
            _Text1_31.Name = "_Text1_31";
            _Text1_31.RightToLeft = System.Windows.Forms.RightToLeft.No;
            _Text1_31.SelectTextOnEnter = true;
            _Text1_31.Size = new System.Drawing.Size(100, 23);
            _Text1_31.SuppressMessages = false;
            _Text1_31.SuppressSelectOnFocus = false;
            _Text1_31.TabIndex = 20;
            _Text1_31.Tag = "ND ";
            _Text1_31.Text = "Cs9.Shown";
            _Text1_31.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            _Text1_31.UnderlineColor = System.Drawing.Color.Red;
            _Text1_31.Enter += new System.EventHandler(Text1_Enter);
            _Text1_31.KeyDown += new System.Windows.Forms.KeyEventHandler(Text1_KeyDown);
            _Text1_31.KeyPress += new System.Windows.Forms.KeyPressEventHandler(Text1_KeyPress);
            _Text1_31.Leave += new System.EventHandler(Text1_Leave);
            // 
            // _Text1_30
            // 
            _Text1_30.AcceptsReturn = true;
            _Text1_30.BackColor = System.Drawing.SystemColors.Window;
            _Text1_30.Cursor = System.Windows.Forms.Cursors.IBeam;
            _Text1_30.DataChanged = true;
            _Text1_30.DataField = "timmat.cs8shw";
            _Text1_30.ForeColor = System.Drawing.SystemColors.WindowText;
            _Text1_30.HasChangeHistory = false;
            _Text1_30.HasSecurity = false;
            _Text1_30.HideCaret = false;
            _Text1_30.IsGridTextBox = false;
            _Text1_30.KillF7Default = false;
            _Text1_30.Location = new System.Drawing.Point(241, 349);
            _Text1_30.MaxLength = 0;
            _Text1_30.Name = "_Text1_30";
            _Text1_30.RightToLeft = System.Windows.Forms.RightToLeft.No;
            _Text1_30.SelectTextOnEnter = true;
            _Text1_30.Size = new System.Drawing.Size(100, 23);
            _Text1_30.SuppressMessages = false;
            _Text1_30.SuppressSelectOnFocus = false;
            _Text1_30.TabIndex = 19;
            _Text1_30.Tag = "ND ";
            _Text1_30.Text = "Cs8.Shown";
            _Text1_30.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            _Text1_30.UnderlineColor = System.Drawing.Color.Red;
            _Text1_30.Enter += new System.EventHandler(Text1_Enter);
            _Text1_30.KeyDown += new System.Windows.Forms.KeyEventHandler(Text1_KeyDown);
            _Text1_30.KeyPress += new System.Windows.Forms.KeyPressEventHandler(Text1_KeyPress);
            _Text1_30.Leave += new System.EventHandler(Text1_Leave);
            // 
            // _Text1_29
            // 
            _Text1_29.AcceptsReturn = true;
            _Text1_29.BackColor = System.Drawing.SystemColors.Window;
            _Text1_29.Cursor = System.Windows.Forms.Cursors.IBeam;
            _Text1_29.DataChanged = true;
            _Text1_29.DataField = "timmat.cs7shw";
            _Text1_29.ForeColor = System.Drawing.SystemColors.WindowText;
            _Text1_29.HasChangeHistory = false;
            _Text1_29.HasSecurity = false;
            _Text1_29.HideCaret = false;
            _Text1_29.IsGridTextBox = false;
            _Text1_29.KillF7Default = false;
            _Text1_29.Location = new System.Drawing.Point(241, 322);
            _Text1_29.MaxLength = 0;
            _Text1_29.Name = "_Text1_29";
            _Text1_29.RightToLeft = System.Windows.Forms.RightToLeft.No;
            _Text1_29.SelectTextOnEnter = true;
            _Text1_29.Size = new System.Drawing.Size(100, 23);
            _Text1_29.SuppressMessages = false;
            _Text1_29.SuppressSelectOnFocus = false;
            _Text1_29.TabIndex = 18;
            _Text1_29.Tag = "ND ";
            _Text1_29.Text = "Cs7.Shown";
            _Text1_29.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            _Text1_29.UnderlineColor = System.Drawing.Color.Red;
            _Text1_29.Enter += new System.EventHandler(Text1_Enter);
            _Text1_29.KeyDown += new System.Windows.Forms.KeyEventHandler(Text1_KeyDown);
            _Text1_29.KeyPress += new System.Windows.Forms.KeyPressEventHandler(Text1_KeyPress);
            _Text1_29.Leave += new System.EventHandler(Text1_Leave);
            // 
            // _Text1_27
            // 
            _Text1_27.AcceptsReturn = true;
            _Text1_27.BackColor = System.Drawing.SystemColors.Window;
            _Text1_27.Cursor = System.Windows.Forms.Cursors.IBeam;
            _Text1_27.DataChanged = true;
            _Text1_27.DataField = "timmat.cs6shw";
            _Text1_27.ForeColor = System.Drawing.SystemColors.WindowText;
            _Text1_27.HasChangeHistory = false;
            _Text1_27.HasSecurity = false;
            _Text1_27.HideCaret = false;
            _Text1_27.IsGridTextBox = false;
            _Text1_27.KillF7Default = false;
            _Text1_27.Location = new System.Drawing.Point(241, 295);
            _Text1_27.MaxLength = 0;
            _Text1_27.Name = "_Text1_27";
            _Text1_27.RightToLeft = System.Windows.Forms.RightToLeft.No;
            _Text1_27.SelectTextOnEnter = true;
            _Text1_27.Size = new System.Drawing.Size(100, 23);
            _Text1_27.SuppressMessages = false;
            _Text1_27.SuppressSelectOnFocus = false;
            _Text1_27.TabIndex = 17;
            _Text1_27.Tag = "ND ";
            _Text1_27.Text = "Cs6.Shown";
            _Text1_27.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            _Text1_27.UnderlineColor = System.Drawing.Color.Red;
            _Text1_27.Enter += new System.EventHandler(Text1_Enter);
            _Text1_27.KeyDown += new System.Windows.Forms.KeyEventHandler(Text1_KeyDown);
            _Text1_27.KeyPress += new System.Windows.Forms.KeyPressEventHandler(Text1_KeyPress);
            _Text1_27.Leave += new System.EventHandler(Text1_Leave);
            // 
            // _Text1_18
            // 
            _Text1_18.AcceptsReturn = true;
            _Text1_18.BackColor = System.Drawing.SystemColors.Window;
            _Text1_18.Cursor = System.Windows.Forms.Cursors.IBeam;
            _Text1_18.DataChanged = true;
            _Text1_18.DataField = "timmat.otrshw";
            _Text1_18.ForeColor = System.Drawing.SystemColors.WindowText;
            _Text1_18.HasChangeHistory = false;
            _Text1_18.HasSecurity = false;
            _Text1_18.HideCaret = false;
            _Text1_18.IsGridTextBox = false;
            _Text1_18.KillF7Default = false;
            _Text1_18.Location = new System.Drawing.Point(241, 268);
            _Text1_18.MaxLength = 0;
            _Text1_18.Name = "_Text1_18";
            _Text1_18.RightToLeft = System.Windows.Forms.RightToLeft.No;
            _Text1_18.SelectTextOnEnter = true;
            _Text1_18.Size = new System.Drawing.Size(100, 23);
            _Text1_18.SuppressMessages = false;
            _Text1_18.SuppressSelectOnFocus = false;
            _Text1_18.TabIndex = 16;
            _Text1_18.Tag = "ND ";
            _Text1_18.Text = "Otr.Shown";
            _Text1_18.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            _Text1_18.UnderlineColor = System.Drawing.Color.Red;
            _Text1_18.Enter += new System.EventHandler(Text1_Enter);
            _Text1_18.KeyDown += new System.Windows.Forms.KeyEventHandler(Text1_KeyDown);
            _Text1_18.KeyPress += new System.Windows.Forms.KeyPressEventHandler(Text1_KeyPress);
            _Text1_18.Leave += new System.EventHandler(Text1_Leave);
            // 
            // _Text1_14
            // 
            _Text1_14.AcceptsReturn = true;
            _Text1_14.BackColor = System.Drawing.SystemColors.Window;
            _Text1_14.Cursor = System.Windows.Forms.Cursors.IBeam;
            _Text1_14.DataChanged = true;
            _Text1_14.DataField = "timmat.subshw";
            _Text1_14.ForeColor = System.Drawing.SystemColors.WindowText;
            _Text1_14.HasChangeHistory = false;
            _Text1_14.HasSecurity = false;
            _Text1_14.HideCaret = false;
            _Text1_14.IsGridTextBox = false;
            _Text1_14.KillF7Default = false;
            _Text1_14.Location = new System.Drawing.Point(241, 241);
            _Text1_14.MaxLength = 0;
            _Text1_14.Name = "_Text1_14";
            _Text1_14.RightToLeft = System.Windows.Forms.RightToLeft.No;
            _Text1_14.SelectTextOnEnter = true;
            _Text1_14.Size = new System.Drawing.Size(100, 23);
            _Text1_14.SuppressMessages = false;
            _Text1_14.SuppressSelectOnFocus = false;
            _Text1_14.TabIndex = 15;
            _Text1_14.Tag = "ND ";
            _Text1_14.Text = "Sub.Shown";
            _Text1_14.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            _Text1_14.UnderlineColor = System.Drawing.Color.Red;
            _Text1_14.Enter += new System.EventHandler(Text1_Enter);
            _Text1_14.KeyDown += new System.Windows.Forms.KeyEventHandler(Text1_KeyDown);
            _Text1_14.KeyPress += new System.Windows.Forms.KeyPressEventHandler(Text1_KeyPress);
            _Text1_14.Leave += new System.EventHandler(Text1_Leave);
            // 
            // _Text1_10
            // 
            _Text1_10.AcceptsReturn = true;
            _Text1_10.BackColor = System.Drawing.SystemColors.Window;
            _Text1_10.Cursor = System.Windows.Forms.Cursors.IBeam;
            _Text1_10.DataChanged = true;
            _Text1_10.DataField = "timmat.eqpshw";
            _Text1_10.ForeColor = System.Drawing.SystemColors.WindowText;
            _Text1_10.HasChangeHistory = false;
            _Text1_10.HasSecurity = false;
            _Text1_10.HideCaret = false;
            _Text1_10.IsGridTextBox = false;
            _Text1_10.KillF7Default = false;
            _Text1_10.Location = new System.Drawing.Point(241, 214);
            _Text1_10.MaxLength = 0;
            _Text1_10.Name = "_Text1_10";
            _Text1_10.RightToLeft = System.Windows.Forms.RightToLeft.No;
            _Text1_10.SelectTextOnEnter = true;
            _Text1_10.Size = new System.Drawing.Size(100, 23);
            _Text1_10.SuppressMessages = false;
            _Text1_10.SuppressSelectOnFocus = false;
            _Text1_10.TabIndex = 14;
            _Text1_10.Tag = "ND ";
            _Text1_10.Text = "Eqp.Shown";
            _Text1_10.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            _Text1_10.UnderlineColor = System.Drawing.Color.Red;
            _Text1_10.Enter += new System.EventHandler(Text1_Enter);
            _Text1_10.KeyDown += new System.Windows.Forms.KeyEventHandler(Text1_KeyDown);
            _Text1_10.KeyPress += new System.Windows.Forms.KeyPressEventHandler(Text1_KeyPress);
            _Text1_10.Leave += new System.EventHandler(Text1_Leave);
            // 
            // _Text1_6
            // 
            _Text1_6.AcceptsReturn = true;
            _Text1_6.BackColor = System.Drawing.SystemColors.Window;
            _Text1_6.Cursor = System.Windows.Forms.Cursors.IBeam;
            _Text1_6.DataChanged = true;
            _Text1_6.DataField = "timmat.labshw";
            _Text1_6.ForeColor = System.Drawing.SystemColors.WindowText;
            _Text1_6.HasChangeHistory = false;
            _Text1_6.HasSecurity = false;
            _Text1_6.HideCaret = false;
            _Text1_6.IsGridTextBox = false;
            _Text1_6.KillF7Default = false;
            _Text1_6.Location = new System.Drawing.Point(241, 187);
            _Text1_6.MaxLength = 0;
            _Text1_6.Name = "_Text1_6";
            _Text1_6.RightToLeft = System.Windows.Forms.RightToLeft.No;
            _Text1_6.SelectTextOnEnter = true;
            _Text1_6.Size = new System.Drawing.Size(100, 23);
            _Text1_6.SuppressMessages = false;
            _Text1_6.SuppressSelectOnFocus = false;
            _Text1_6.TabIndex = 13;
            _Text1_6.Tag = "ND ";
            _Text1_6.Text = "Lab.Shown";
            _Text1_6.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            _Text1_6.UnderlineColor = System.Drawing.Color.Red;
            _Text1_6.Enter += new System.EventHandler(Text1_Enter);
            _Text1_6.KeyDown += new System.Windows.Forms.KeyEventHandler(Text1_KeyDown);
            _Text1_6.KeyPress += new System.Windows.Forms.KeyPressEventHandler(Text1_KeyPress);
            _Text1_6.Leave += new System.EventHandler(Text1_Leave);
            // 
            // _Text1_24
            // 
            _Text1_24.AcceptsReturn = true;
            _Text1_24.BackColor = System.Drawing.SystemColors.Window;
            _Text1_24.Cursor = System.Windows.Forms.Cursors.IBeam;
            _Text1_24.DataChanged = true;
            _Text1_24.DataField = "timmat.mtrshw";
            _Text1_24.ForeColor = System.Drawing.SystemColors.WindowText;
            _Text1_24.HasChangeHistory = false;
            _Text1_24.HasSecurity = false;
            _Text1_24.HideCaret = false;
            _Text1_24.IsGridTextBox = false;
            _Text1_24.KillF7Default = false;
            _Text1_24.Location = new System.Drawing.Point(241, 160);
            _Text1_24.MaxLength = 0;
            _Text1_24.Name = "_Text1_24";
            _Text1_24.RightToLeft = System.Windows.Forms.RightToLeft.No;
            _Text1_24.SelectTextOnEnter = true;
            _Text1_24.Size = new System.Drawing.Size(100, 23);
            _Text1_24.SuppressMessages = false;
            _Text1_24.SuppressSelectOnFocus = false;
            _Text1_24.TabIndex = 12;
            _Text1_24.Tag = "ND ";
            _Text1_24.Text = "Mat.Shown";
            _Text1_24.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            _Text1_24.UnderlineColor = System.Drawing.Color.Red;
            _Text1_24.Enter += new System.EventHandler(Text1_Enter);
            _Text1_24.KeyDown += new System.Windows.Forms.KeyEventHandler(Text1_KeyDown);
            _Text1_24.KeyPress += new System.Windows.Forms.KeyPressEventHandler(Text1_KeyPress);
            _Text1_24.Leave += new System.EventHandler(Text1_Leave);
            // 
            // Frame_OverheadAndProfit
            // 
            Frame_OverheadAndProfit.Controls.Add(_Label1_8);
            Frame_OverheadAndProfit.Controls.Add(_Label1_7);
            Frame_OverheadAndProfit.Controls.Add(_Text1_35);
            Frame_OverheadAndProfit.Controls.Add(_Text1_34);
            Frame_OverheadAndProfit.Controls.Add(_Text1_33);
            Frame_OverheadAndProfit.Controls.Add(_Text1_32);
            Frame_OverheadAndProfit.Controls.Add(_Text1_19);
            Frame_OverheadAndProfit.Controls.Add(_Text1_15);
            Frame_OverheadAndProfit.Controls.Add(_Text1_11);
            Frame_OverheadAndProfit.Controls.Add(_Text1_7);
            Frame_OverheadAndProfit.Controls.Add(_Text1_3);
            Frame_OverheadAndProfit.Controls.Add(_Text1_39);
            Frame_OverheadAndProfit.Controls.Add(_Text1_38);
            Frame_OverheadAndProfit.Controls.Add(_Text1_37);
            Frame_OverheadAndProfit.Controls.Add(_Text1_36);
            Frame_OverheadAndProfit.Controls.Add(_Text1_20);
            Frame_OverheadAndProfit.Controls.Add(_Text1_16);
            Frame_OverheadAndProfit.Controls.Add(_Text1_12);
            Frame_OverheadAndProfit.Controls.Add(_Text1_8);
            Frame_OverheadAndProfit.Controls.Add(_Text1_4);
            Frame_OverheadAndProfit.Location = new System.Drawing.Point(344, 133);
            Frame_OverheadAndProfit.Name = "Frame_OverheadAndProfit";
            Frame_OverheadAndProfit.Size = new System.Drawing.Size(212, 274);
            Frame_OverheadAndProfit.TabIndex = 30;
            // 
            // _Label1_8
            // 
            _Label1_8.AutoSize = true;
            _Label1_8.BackColor = System.Drawing.SystemColors.Control;
            _Label1_8.Cursor = System.Windows.Forms.Cursors.Default;
            _Label1_8.ForeColor = System.Drawing.SystemColors.WindowText;
            _Label1_8.Location = new System.Drawing.Point(176, 7);
            _Label1_8.Name = "_Label1_8";
            _Label1_8.RightToLeft = System.Windows.Forms.RightToLeft.No;
            _Label1_8.Size = new System.Drawing.Size(36, 15);
            _Label1_8.TabIndex = 53;
            _Label1_8.Text = "Profit";
            _Label1_8.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // _Label1_7
            // 
            _Label1_7.AutoSize = true;
            _Label1_7.BackColor = System.Drawing.SystemColors.Control;
            _Label1_7.Cursor = System.Windows.Forms.Cursors.Default;
            _Label1_7.ForeColor = System.Drawing.SystemColors.WindowText;
            _Label1_7.Location = new System.Drawing.Point(48, 7);
            _Label1_7.Name = "_Label1_7";
            _Label1_7.RightToLeft = System.Windows.Forms.RightToLeft.No;
            _Label1_7.Size = new System.Drawing.Size(58, 15);
            _Label1_7.TabIndex = 52;
            _Label1_7.Text = "Overhead";
            _Label1_7.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // _Text1_35
            // 
            _Text1_35.AcceptsReturn = true;
            _Text1_35.BackColor = System.Drawing.SystemColors.Window;
            _Text1_35.Cursor = System.Windows.Forms.Cursors.IBeam;
            _Text1_35.DataChanged = true;
            _Text1_35.DataField = "timmat.cs9ovh";
            _Text1_35.ForeColor = System.Drawing.SystemColors.WindowText;
            _Text1_35.HasChangeHistory = false;
            _Text1_35.HasSecurity = false;
            _Text1_35.HideCaret = false;
            _Text1_35.IsGridTextBox = false;
            _Text1_35.KillF7Default = false;
            _Text1_35.Location = new System.Drawing.Point(3, 243);
            _Text1_35.MaxLength = 0;
            _Text1_35.Name = "_Text1_35";
            _Text1_35.RightToLeft = System.Windows.Forms.RightToLeft.No;
            _Text1_35.SelectTextOnEnter = true;
            _Text1_35.Size = new System.Drawing.Size(100, 23);
            _Text1_35.SuppressMessages = false;
            _Text1_35.SuppressSelectOnFocus = false;
            _Text1_35.TabIndex = 38;
            _Text1_35.Tag = "ND ";
            _Text1_35.Text = "Cs9.Overh";
            _Text1_35.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            _Text1_35.UnderlineColor = System.Drawing.Color.Red;
            _Text1_35.Enter += new System.EventHandler(Text1_Enter);
            _Text1_35.KeyDown += new System.Windows.Forms.KeyEventHandler(Text1_KeyDown);
            _Text1_35.KeyPress += new System.Windows.Forms.KeyPressEventHandler(Text1_KeyPress);
            _Text1_35.Leave += new System.EventHandler(Text1_Leave);
            // 
            // _Text1_34
            // 
            _Text1_34.AcceptsReturn = true;
            _Text1_34.BackColor = System.Drawing.SystemColors.Window;
            _Text1_34.Cursor = System.Windows.Forms.Cursors.IBeam;
            _Text1_34.DataChanged = true;
            _Text1_34.DataField = "timmat.cs8ovh";
            _Text1_34.ForeColor = System.Drawing.SystemColors.WindowText;
            _Text1_34.HasChangeHistory = false;
            _Text1_34.HasSecurity = false;
            _Text1_34.HideCaret = false;
            _Text1_34.IsGridTextBox = false;
            _Text1_34.KillF7Default = false;
            _Text1_34.Location = new System.Drawing.Point(3, 216);
            _Text1_34.MaxLength = 0;
            _Text1_34.Name = "_Text1_34";
            _Text1_34.RightToLeft = System.Windows.Forms.RightToLeft.No;
            _Text1_34.SelectTextOnEnter = true;
            _Text1_34.Size = new System.Drawing.Size(100, 23);
            _Text1_34.SuppressMessages = false;
            _Text1_34.SuppressSelectOnFocus = false;
            _Text1_34.TabIndex = 37;
            _Text1_34.Tag = "ND ";
            _Text1_34.Text = "Cs8.Overh";
            _Text1_34.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            _Text1_34.UnderlineColor = System.Drawing.Color.Red;
            _Text1_34.Enter += new System.EventHandler(Text1_Enter);
            _Text1_34.KeyDown += new System.Windows.Forms.KeyEventHandler(Text1_KeyDown);
            _Text1_34.KeyPress += new System.Windows.Forms.KeyPressEventHandler(Text1_KeyPress);
            _Text1_34.Leave += new System.EventHandler(Text1_Leave);
            // 
            // _Text1_33
            // 
            _Text1_33.AcceptsReturn = true;
            _Text1_33.BackColor = System.Drawing.SystemColors.Window;
            _Text1_33.Cursor = System.Windows.Forms.Cursors.IBeam;
            _Text1_33.DataChanged = true;
            _Text1_33.DataField = "timmat.cs7ovh";
            _Text1_33.ForeColor = System.Drawing.SystemColors.WindowText;
            _Text1_33.HasChangeHistory = false;
            _Text1_33.HasSecurity = false;
            _Text1_33.HideCaret = false;
            _Text1_33.IsGridTextBox = false;
            _Text1_33.KillF7Default = false;
            _Text1_33.Location = new System.Drawing.Point(3, 189);
            _Text1_33.MaxLength = 0;
            _Text1_33.Name = "_Text1_33";
            _Text1_33.RightToLeft = System.Windows.Forms.RightToLeft.No;
            _Text1_33.SelectTextOnEnter = true;
            _Text1_33.Size = new System.Drawing.Size(100, 23);
            _Text1_33.SuppressMessages = false;
            _Text1_33.SuppressSelectOnFocus = false;
            _Text1_33.TabIndex = 36;
            _Text1_33.Tag = "ND ";
            _Text1_33.Text = "Cs7.Overh";
            _Text1_33.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            _Text1_33.UnderlineColor = System.Drawing.Color.Red;
            _Text1_33.Enter += new System.EventHandler(Text1_Enter);
            _Text1_33.KeyDown += new System.Windows.Forms.KeyEventHandler(Text1_KeyDown);
            _Text1_33.KeyPress += new System.Windows.Forms.KeyPressEventHandler(Text1_KeyPress);
            _Text1_33.Leave += new System.EventHandler(Text1_Leave);
            // 
            // _Text1_32
            // 
            _Text1_32.AcceptsReturn = true;
            _Text1_32.BackColor = System.Drawing.SystemColors.Window;
            _Text1_32.Cursor = System.Windows.Forms.Cursors.IBeam;
            _Text1_32.DataChanged = true;
            _Text1_32.DataField = "timmat.cs6ovh";
            _Text1_32.ForeColor = System.Drawing.SystemColors.WindowText;
            _Text1_32.HasChangeHistory = false;
            _Text1_32.HasSecurity = false;
            _Text1_32.HideCaret = false;
            _Text1_32.IsGridTextBox = false;
            _Text1_32.KillF7Default = false;
            _Text1_32.Location = new System.Drawing.Point(3, 162);
            _Text1_32.MaxLength = 0;
            _Text1_32.Name = "_Text1_32";
            _Text1_32.RightToLeft = System.Windows.Forms.RightToLeft.No;
            _Text1_32.SelectTextOnEnter = true;
            _Text1_32.Size = new System.Drawing.Size(100, 23);
            _Text1_32.SuppressMessages = false;
            _Text1_32.SuppressSelectOnFocus = false;
            _Text1_32.TabIndex = 35;
            _Text1_32.Tag = "ND ";
            _Text1_32.Text = "Cs6.Overh";
            _Text1_32.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            _Text1_32.UnderlineColor = System.Drawing.Color.Red;
            _Text1_32.Enter += new System.EventHandler(Text1_Enter);
            _Text1_32.KeyDown += new System.Windows.Forms.KeyEventHandler(Text1_KeyDown);
            _Text1_32.KeyPress += new System.Windows.Forms.KeyPressEventHandler(Text1_KeyPress);
            _Text1_32.Leave += new System.EventHandler(Text1_Leave);
            // 
            // _Text1_19
            // 
            _Text1_19.AcceptsReturn = true;
            _Text1_19.BackColor = System.Drawing.SystemColors.Window;
            _Text1_19.Cursor = System.Windows.Forms.Cursors.IBeam;
            _Text1_19.DataChanged = true;
            _Text1_19.DataField = "timmat.otrovh";
            _Text1_19.ForeColor = System.Drawing.SystemColors.WindowText;
            _Text1_19.HasChangeHistory = false;
            _Text1_19.HasSecurity = false;
            _Text1_19.HideCaret = false;
            _Text1_19.IsGridTextBox = false;
            _Text1_19.KillF7Default = false;
            _Text1_19.Location = new System.Drawing.Point(3, 135);
            _Text1_19.MaxLength = 0;
            _Text1_19.Name = "_Text1_19";
            _Text1_19.RightToLeft = System.Windows.Forms.RightToLeft.No;
            _Text1_19.SelectTextOnEnter = true;
            _Text1_19.Size = new System.Drawing.Size(100, 23);
            _Text1_19.SuppressMessages = false;
            _Text1_19.SuppressSelectOnFocus = false;
            _Text1_19.TabIndex = 34;
            _Text1_19.Tag = "ND ";
            _Text1_19.Text = "Otr.Overh";
            _Text1_19.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            _Text1_19.UnderlineColor = System.Drawing.Color.Red;
            _Text1_19.Enter += new System.EventHandler(Text1_Enter);
            _Text1_19.KeyDown += new System.Windows.Forms.KeyEventHandler(Text1_KeyDown);
            _Text1_19.KeyPress += new System.Windows.Forms.KeyPressEventHandler(Text1_KeyPress);
            _Text1_19.Leave += new System.EventHandler(Text1_Leave);
            // 
            // _Text1_15
            // 
            _Text1_15.AcceptsReturn = true;
            _Text1_15.BackColor = System.Drawing.SystemColors.Window;
            _Text1_15.Cursor = System.Windows.Forms.Cursors.IBeam;
            _Text1_15.DataChanged = true;
            _Text1_15.DataField = "timmat.subovh";
            _Text1_15.ForeColor = System.Drawing.SystemColors.WindowText;
            _Text1_15.HasChangeHistory = false;
            _Text1_15.HasSecurity = false;
            _Text1_15.HideCaret = false;
            _Text1_15.IsGridTextBox = false;
            _Text1_15.KillF7Default = false;
            _Text1_15.Location = new System.Drawing.Point(3, 108);
            _Text1_15.MaxLength = 0;
            _Text1_15.Name = "_Text1_15";
            _Text1_15.RightToLeft = System.Windows.Forms.RightToLeft.No;
            _Text1_15.SelectTextOnEnter = true;
            _Text1_15.Size = new System.Drawing.Size(100, 23);
            _Text1_15.SuppressMessages = false;
            _Text1_15.SuppressSelectOnFocus = false;
            _Text1_15.TabIndex = 33;
            _Text1_15.Tag = "ND ";
            _Text1_15.Text = "Sub.Overh";
            _Text1_15.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            _Text1_15.UnderlineColor = System.Drawing.Color.Red;
            _Text1_15.Enter += new System.EventHandler(Text1_Enter);
            _Text1_15.KeyDown += new System.Windows.Forms.KeyEventHandler(Text1_KeyDown);
            _Text1_15.KeyPress += new System.Windows.Forms.KeyPressEventHandler(Text1_KeyPress);
            _Text1_15.Leave += new System.EventHandler(Text1_Leave);
            // 
            // _Text1_11
            // 
            _Text1_11.AcceptsReturn = true;
            _Text1_11.BackColor = System.Drawing.SystemColors.Window;
            _Text1_11.Cursor = System.Windows.Forms.Cursors.IBeam;
            _Text1_11.DataChanged = true;
            _Text1_11.DataField = "timmat.eqpovh";
            _Text1_11.ForeColor = System.Drawing.SystemColors.WindowText;
            _Text1_11.HasChangeHistory = false;
            _Text1_11.HasSecurity = false;
            _Text1_11.HideCaret = false;
            _Text1_11.IsGridTextBox = false;
            _Text1_11.KillF7Default = false;
            _Text1_11.Location = new System.Drawing.Point(3, 81);
            _Text1_11.MaxLength = 0;
            _Text1_11.Name = "_Text1_11";
            _Text1_11.RightToLeft = System.Windows.Forms.RightToLeft.No;
            _Text1_11.SelectTextOnEnter = true;
            _Text1_11.Size = new System.Drawing.Size(100, 23);
            _Text1_11.SuppressMessages = false;
            _Text1_11.SuppressSelectOnFocus = false;
            _Text1_11.TabIndex = 32;
            _Text1_11.Tag = "ND ";
            _Text1_11.Text = "Eqp.Overh";
            _Text1_11.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            _Text1_11.UnderlineColor = System.Drawing.Color.Red;
            _Text1_11.Enter += new System.EventHandler(Text1_Enter);
            _Text1_11.KeyDown += new System.Windows.Forms.KeyEventHandler(Text1_KeyDown);
            _Text1_11.KeyPress += new System.Windows.Forms.KeyPressEventHandler(Text1_KeyPress);
            _Text1_11.Leave += new System.EventHandler(Text1_Leave);
            // 
            // _Text1_7
            // 
            _Text1_7.AcceptsReturn = true;
            _Text1_7.BackColor = System.Drawing.SystemColors.Window;
            _Text1_7.Cursor = System.Windows.Forms.Cursors.IBeam;
            _Text1_7.DataChanged = true;
            _Text1_7.DataField = "timmat.labovh";
            _Text1_7.ForeColor = System.Drawing.SystemColors.WindowText;
            _Text1_7.HasChangeHistory = false;
            _Text1_7.HasSecurity = false;
            _Text1_7.HideCaret = false;
            _Text1_7.IsGridTextBox = false;
            _Text1_7.KillF7Default = false;
            _Text1_7.Location = new System.Drawing.Point(3, 54);
            _Text1_7.MaxLength = 0;
            _Text1_7.Name = "_Text1_7";
            _Text1_7.RightToLeft = System.Windows.Forms.RightToLeft.No;
            _Text1_7.SelectTextOnEnter = true;
            _Text1_7.Size = new System.Drawing.Size(100, 23);
            _Text1_7.SuppressMessages = false;
            _Text1_7.SuppressSelectOnFocus = false;
            _Text1_7.TabIndex = 31;
            _Text1_7.Tag = "ND ";
            _Text1_7.Text = "Lab.Overh";
            _Text1_7.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            _Text1_7.UnderlineColor = System.Drawing.Color.Red;
            _Text1_7.Enter += new System.EventHandler(Text1_Enter);
            _Text1_7.KeyDown += new System.Windows.Forms.KeyEventHandler(Text1_KeyDown);
            _Text1_7.KeyPress += new System.Windows.Forms.KeyPressEventHandler(Text1_KeyPress);
            _Text1_7.Leave += new System.EventHandler(Text1_Leave);
            // 
            // _Text1_3
            // 
            _Text1_3.AcceptsReturn = true;
            _Text1_3.BackColor = System.Drawing.SystemColors.Window;
            _Text1_3.Cursor = System.Windows.Forms.Cursors.IBeam;
            _Text1_3.DataChanged = true;
            _Text1_3.DataField = "timmat.mtrovh";
            _Text1_3.ForeColor = System.Drawing.SystemColors.WindowText;
            _Text1_3.HasChangeHistory = false;
            _Text1_3.HasSecurity = false;
            _Text1_3.HideCaret = false;
            _Text1_3.IsGridTextBox = false;
            _Text1_3.KillF7Default = false;
            _Text1_3.Location = new System.Drawing.Point(3, 27);
            _Text1_3.MaxLength = 0;
            _Text1_3.Name = "_Text1_3";
            _Text1_3.RightToLeft = System.Windows.Forms.RightToLeft.No;
            _Text1_3.SelectTextOnEnter = true;
            _Text1_3.Size = new System.Drawing.Size(100, 23);
            _Text1_3.SuppressMessages = false;
            _Text1_3.SuppressSelectOnFocus = false;
            _Text1_3.TabIndex = 30;
            _Text1_3.Tag = "ND ";
            _Text1_3.Text = "Mat.Overh";
            _Text1_3.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            _Text1_3.UnderlineColor = System.Drawing.Color.Red;
            _Text1_3.Enter += new System.EventHandler(Text1_Enter);
            _Text1_3.KeyDown += new System.Windows.Forms.KeyEventHandler(Text1_KeyDown);
            _Text1_3.KeyPress += new System.Windows.Forms.KeyPressEventHandler(Text1_KeyPress);
            _Text1_3.Leave += new System.EventHandler(Text1_Leave);
            // 
            // _Text1_39
            // 
            _Text1_39.AcceptsReturn = true;
            _Text1_39.BackColor = System.Drawing.SystemColors.Window;
            _Text1_39.Cursor = System.Windows.Forms.Cursors.IBeam;
            _Text1_39.DataChanged = true;
            _Text1_39.DataField = "timmat.cs9pft";
            _Text1_39.ForeColor = System.Drawing.SystemColors.WindowText;
            _Text1_39.HasChangeHistory = false;
            _Text1_39.HasSecurity = false;
            _Text1_39.HideCaret = false;
            _Text1_39.IsGridTextBox = false;
            _Text1_39.KillF7Default = false;
            _Text1_39.Location = new System.Drawing.Point(109, 243);
            _Text1_39.MaxLength = 0;
            _Text1_39.Name = "_Text1_39";
            _Text1_39.RightToLeft = System.Windows.Forms.RightToLeft.No;
            _Text1_39.SelectTextOnEnter = true;
            _Text1_39.Size = new System.Drawing.Size(100, 23);
            _Text1_39.SuppressMessages = false;
            _Text1_39.SuppressSelectOnFocus = false;
            _Text1_39.TabIndex = 47;
            _Text1_39.Tag = "ND ";
            _Text1_39.Text = "Cs9.Profit";
            _Text1_39.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            _Text1_39.UnderlineColor = System.Drawing.Color.Red;
            _Text1_39.Enter += new System.EventHandler(Text1_Enter);
            _Text1_39.KeyDown += new System.Windows.Forms.KeyEventHandler(Text1_KeyDown);
            _Text1_39.KeyPress += new System.Windows.Forms.KeyPressEventHandler(Text1_KeyPress);
            _Text1_39.Leave += new System.EventHandler(Text1_Leave);
            // 
            // _Text1_38
            // 
            _Text1_38.AcceptsReturn = true;
            _Text1_38.BackColor = System.Drawing.SystemColors.Window;
            _Text1_38.Cursor = System.Windows.Forms.Cursors.IBeam;
            _Text1_38.DataChanged = true;
            _Text1_38.DataField = "timmat.cs8pft";
            _Text1_38.ForeColor = System.Drawing.SystemColors.WindowText;
            _Text1_38.HasChangeHistory = false;
            _Text1_38.HasSecurity = false;
            _Text1_38.HideCaret = false;
            _Text1_38.IsGridTextBox = false;
            _Text1_38.KillF7Default = false;
            _Text1_38.Location = new System.Drawing.Point(109, 216);
            _Text1_38.MaxLength = 0;
            _Text1_38.Name = "_Text1_38";
            _Text1_38.RightToLeft = System.Windows.Forms.RightToLeft.No;
            _Text1_38.SelectTextOnEnter = true;
            _Text1_38.Size = new System.Drawing.Size(100, 23);
            _Text1_38.SuppressMessages = false;
            _Text1_38.SuppressSelectOnFocus = false;
            _Text1_38.TabIndex = 46;
            _Text1_38.Tag = "ND ";
            _Text1_38.Text = "Cs8.Profit";
            _Text1_38.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            _Text1_38.UnderlineColor = System.Drawing.Color.Red;
            _Text1_38.Enter += new System.EventHandler(Text1_Enter);
            _Text1_38.KeyDown += new System.Windows.Forms.KeyEventHandler(Text1_KeyDown);
            _Text1_38.KeyPress += new System.Windows.Forms.KeyPressEventHandler(Text1_KeyPress);
            _Text1_38.Leave += new System.EventHandler(Text1_Leave);
            // 
            // _Text1_37
            // 
            _Text1_37.AcceptsReturn = true;
            _Text1_37.BackColor = System.Drawing.SystemColors.Window;
            _Text1_37.Cursor = System.Windows.Forms.Cursors.IBeam;
            _Text1_37.DataChanged = true;
            _Text1_37.DataField = "timmat.cs7pft";
            _Text1_37.ForeColor = System.Drawing.SystemColors.WindowText;
            _Text1_37.HasChangeHistory = false;
            _Text1_37.HasSecurity = false;
            _Text1_37.HideCaret = false;
            _Text1_37.IsGridTextBox = false;
            _Text1_37.KillF7Default = false;
            _Text1_37.Location = new System.Drawing.Point(109, 189);
            _Text1_37.MaxLength = 0;
            _Text1_37.Name = "_Text1_37";
            _Text1_37.RightToLeft = System.Windows.Forms.RightToLeft.No;
            _Text1_37.SelectTextOnEnter = true;
            _Text1_37.Size = new System.Drawing.Size(100, 23);
            _Text1_37.SuppressMessages = false;
            _Text1_37.SuppressSelectOnFocus = false;
            _Text1_37.TabIndex = 45;
            _Text1_37.Tag = "ND ";
            _Text1_37.Text = "Cs7.Profit";
            _Text1_37.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            _Text1_37.UnderlineColor = System.Drawing.Color.Red;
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
            _Text1_36.DataField = "timmat.cs6pft";
            _Text1_36.ForeColor = System.Drawing.SystemColors.WindowText;
            _Text1_36.HasChangeHistory = false;
            _Text1_36.HasSecurity = false;
            _Text1_36.HideCaret = false;
            _Text1_36.IsGridTextBox = false;
            _Text1_36.KillF7Default = false;
            _Text1_36.Location = new System.Drawing.Point(109, 162);
            _Text1_36.MaxLength = 0;
            _Text1_36.Name = "_Text1_36";
            _Text1_36.RightToLeft = System.Windows.Forms.RightToLeft.No;
            _Text1_36.SelectTextOnEnter = true;
            _Text1_36.Size = new System.Drawing.Size(100, 23);
            _Text1_36.SuppressMessages = false;
            _Text1_36.SuppressSelectOnFocus = false;
            _Text1_36.TabIndex = 44;
            _Text1_36.Tag = "ND ";
            _Text1_36.Text = "Cs6.Profit";
            _Text1_36.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            _Text1_36.UnderlineColor = System.Drawing.Color.Red;
            _Text1_36.Enter += new System.EventHandler(Text1_Enter);
            _Text1_36.KeyDown += new System.Windows.Forms.KeyEventHandler(Text1_KeyDown);
            _Text1_36.KeyPress += new System.Windows.Forms.KeyPressEventHandler(Text1_KeyPress);
            _Text1_36.Leave += new System.EventHandler(Text1_Leave);
            // 
            // _Text1_20
            // 
            _Text1_20.AcceptsReturn = true;
            _Text1_20.BackColor = System.Drawing.SystemColors.Window;
            _Text1_20.Cursor = System.Windows.Forms.Cursors.IBeam;
            _Text1_20.DataChanged = true;
            _Text1_20.DataField = "timmat.otrpft";
            _Text1_20.ForeColor = System.Drawing.SystemColors.WindowText;
            _Text1_20.HasChangeHistory = false;
            _Text1_20.HasSecurity = false;
            _Text1_20.HideCaret = false;
            _Text1_20.IsGridTextBox = false;
            _Text1_20.KillF7Default = false;
            _Text1_20.Location = new System.Drawing.Point(109, 135);
            _Text1_20.MaxLength = 0;
            _Text1_20.Name = "_Text1_20";
            _Text1_20.RightToLeft = System.Windows.Forms.RightToLeft.No;
            _Text1_20.SelectTextOnEnter = true;
            _Text1_20.Size = new System.Drawing.Size(100, 23);
            _Text1_20.SuppressMessages = false;
            _Text1_20.SuppressSelectOnFocus = false;
            _Text1_20.TabIndex = 43;
            _Text1_20.Tag = "ND ";
            _Text1_20.Text = "Otr.Profit";
            _Text1_20.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            _Text1_20.UnderlineColor = System.Drawing.Color.Red;
            _Text1_20.Enter += new System.EventHandler(Text1_Enter);
            _Text1_20.KeyDown += new System.Windows.Forms.KeyEventHandler(Text1_KeyDown);
            _Text1_20.KeyPress += new System.Windows.Forms.KeyPressEventHandler(Text1_KeyPress);
            _Text1_20.Leave += new System.EventHandler(Text1_Leave);
            // 
            // _Text1_16
            // 
            _Text1_16.AcceptsReturn = true;
            _Text1_16.BackColor = System.Drawing.SystemColors.Window;
            _Text1_16.Cursor = System.Windows.Forms.Cursors.IBeam;
            _Text1_16.DataChanged = true;
            _Text1_16.DataField = "timmat.subpft";
            _Text1_16.ForeColor = System.Drawing.SystemColors.WindowText;
            _Text1_16.HasChangeHistory = false;
            _Text1_16.HasSecurity = false;
            _Text1_16.HideCaret = false;
            _Text1_16.IsGridTextBox = false;
            _Text1_16.KillF7Default = false;
            _Text1_16.Location = new System.Drawing.Point(109, 108);
            _Text1_16.MaxLength = 0;
            _Text1_16.Name = "_Text1_16";
            _Text1_16.RightToLeft = System.Windows.Forms.RightToLeft.No;
            _Text1_16.SelectTextOnEnter = true;
            _Text1_16.Size = new System.Drawing.Size(100, 23);
            _Text1_16.SuppressMessages = false;
            _Text1_16.SuppressSelectOnFocus = false;
            _Text1_16.TabIndex = 42;
            _Text1_16.Tag = "ND ";
            _Text1_16.Text = "Sub.Profit";
            _Text1_16.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            _Text1_16.UnderlineColor = System.Drawing.Color.Red;
            _Text1_16.Enter += new System.EventHandler(Text1_Enter);
            _Text1_16.KeyDown += new System.Windows.Forms.KeyEventHandler(Text1_KeyDown);
            _Text1_16.KeyPress += new System.Windows.Forms.KeyPressEventHandler(Text1_KeyPress);
            _Text1_16.Leave += new System.EventHandler(Text1_Leave);
            // 
            // _Text1_12
            // 
            _Text1_12.AcceptsReturn = true;
            _Text1_12.BackColor = System.Drawing.SystemColors.Window;
            _Text1_12.Cursor = System.Windows.Forms.Cursors.IBeam;
            _Text1_12.DataChanged = true;
            _Text1_12.DataField = "timmat.eqppft";
            _Text1_12.ForeColor = System.Drawing.SystemColors.WindowText;
            _Text1_12.HasChangeHistory = false;
            _Text1_12.HasSecurity = false;
            _Text1_12.HideCaret = false;
            _Text1_12.IsGridTextBox = false;
            _Text1_12.KillF7Default = false;
            _Text1_12.Location = new System.Drawing.Point(109, 81);
            _Text1_12.MaxLength = 0;
            _Text1_12.Name = "_Text1_12";
            _Text1_12.RightToLeft = System.Windows.Forms.RightToLeft.No;
            _Text1_12.SelectTextOnEnter = true;
            _Text1_12.Size = new System.Drawing.Size(100, 23);
            _Text1_12.SuppressMessages = false;
            _Text1_12.SuppressSelectOnFocus = false;
            _Text1_12.TabIndex = 41;
            _Text1_12.Tag = "ND ";
            _Text1_12.Text = "Eqp.Profit";
            _Text1_12.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            _Text1_12.UnderlineColor = System.Drawing.Color.Red;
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
            _Text1_8.DataField = "timmat.labpft";
            _Text1_8.ForeColor = System.Drawing.SystemColors.WindowText;
            _Text1_8.HasChangeHistory = false;
            _Text1_8.HasSecurity = false;
            _Text1_8.HideCaret = false;
            _Text1_8.IsGridTextBox = false;
            _Text1_8.KillF7Default = false;
            _Text1_8.Location = new System.Drawing.Point(109, 54);
            _Text1_8.MaxLength = 0;
            _Text1_8.Name = "_Text1_8";
            _Text1_8.RightToLeft = System.Windows.Forms.RightToLeft.No;
            _Text1_8.SelectTextOnEnter = true;
            _Text1_8.Size = new System.Drawing.Size(100, 23);
            _Text1_8.SuppressMessages = false;
            _Text1_8.SuppressSelectOnFocus = false;
            _Text1_8.TabIndex = 40;
            _Text1_8.Tag = "ND ";
            _Text1_8.Text = "Lab.Profit";
            _Text1_8.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            _Text1_8.UnderlineColor = System.Drawing.Color.Red;
            _Text1_8.Enter += new System.EventHandler(Text1_Enter);
            _Text1_8.KeyDown += new System.Windows.Forms.KeyEventHandler(Text1_KeyDown);
            _Text1_8.KeyPress += new System.Windows.Forms.KeyPressEventHandler(Text1_KeyPress);
            _Text1_8.Leave += new System.EventHandler(Text1_Leave);
            // 
            // _Text1_4
            // 
            _Text1_4.AcceptsReturn = true;
            _Text1_4.BackColor = System.Drawing.SystemColors.Window;
            _Text1_4.Cursor = System.Windows.Forms.Cursors.IBeam;
            _Text1_4.DataChanged = true;
            _Text1_4.DataField = "timmat.mtrpft";
            _Text1_4.ForeColor = System.Drawing.SystemColors.WindowText;
            _Text1_4.HasChangeHistory = false;
            _Text1_4.HasSecurity = false;
            _Text1_4.HideCaret = false;
            _Text1_4.IsGridTextBox = false;
            _Text1_4.KillF7Default = false;
            _Text1_4.Location = new System.Drawing.Point(109, 27);
            _Text1_4.MaxLength = 0;
            _Text1_4.Name = "_Text1_4";
            _Text1_4.RightToLeft = System.Windows.Forms.RightToLeft.No;
            _Text1_4.SelectTextOnEnter = true;
            _Text1_4.Size = new System.Drawing.Size(100, 23);
            _Text1_4.SuppressMessages = false;
            _Text1_4.SuppressSelectOnFocus = false;
            _Text1_4.TabIndex = 39;
            _Text1_4.Tag = "ND ";
            _Text1_4.Text = "Mat.Profit";
            _Text1_4.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            _Text1_4.UnderlineColor = System.Drawing.Color.Red;
            _Text1_4.Enter += new System.EventHandler(Text1_Enter);
            _Text1_4.KeyDown += new System.Windows.Forms.KeyEventHandler(Text1_KeyDown);
            _Text1_4.KeyPress += new System.Windows.Forms.KeyPressEventHandler(Text1_KeyPress);
            _Text1_4.Leave += new System.EventHandler(Text1_Leave);
            // 
            // Frame_OverheadAndProfitSubjectToPST
            // 
            Frame_OverheadAndProfitSubjectToPST.Controls.Add(label4);
            Frame_OverheadAndProfitSubjectToPST.Controls.Add(label5);
            Frame_OverheadAndProfitSubjectToPST.Controls.Add(_Check1_18);
            Frame_OverheadAndProfitSubjectToPST.Controls.Add(_Check1_17);
            Frame_OverheadAndProfitSubjectToPST.Controls.Add(_Check1_16);
            Frame_OverheadAndProfitSubjectToPST.Controls.Add(_Check1_15);
            Frame_OverheadAndProfitSubjectToPST.Controls.Add(_Check1_14);
            Frame_OverheadAndProfitSubjectToPST.Controls.Add(_Check1_13);
            Frame_OverheadAndProfitSubjectToPST.Controls.Add(_Check1_12);
            Frame_OverheadAndProfitSubjectToPST.Controls.Add(_Check1_11);
            Frame_OverheadAndProfitSubjectToPST.Controls.Add(_Check1_10);
            Frame_OverheadAndProfitSubjectToPST.Location = new System.Drawing.Point(636, 114);
            Frame_OverheadAndProfitSubjectToPST.Name = "Frame_OverheadAndProfitSubjectToPST";
            Frame_OverheadAndProfitSubjectToPST.Size = new System.Drawing.Size(68, 293);
            Frame_OverheadAndProfitSubjectToPST.TabIndex = 48;
            // 
            // label4
            // 
            label4.AutoSize = true;
            label4.BackColor = System.Drawing.SystemColors.Control;
            label4.Cursor = System.Windows.Forms.Cursors.Default;
            label4.ForeColor = System.Drawing.SystemColors.WindowText;
            label4.Location = new System.Drawing.Point(3, 10);
            label4.Name = "label4";
            label4.RightToLeft = System.Windows.Forms.RightToLeft.No;
            label4.Size = new System.Drawing.Size(46, 15);
            label4.TabIndex = 84;
            label4.Text = "Subject";
            // 
            // label5
            // 
            label5.AutoSize = true;
            label5.BackColor = System.Drawing.SystemColors.Control;
            label5.Cursor = System.Windows.Forms.Cursors.Default;
            label5.ForeColor = System.Drawing.SystemColors.WindowText;
            label5.Location = new System.Drawing.Point(3, 26);
            label5.Name = "label5";
            label5.RightToLeft = System.Windows.Forms.RightToLeft.No;
            label5.Size = new System.Drawing.Size(40, 15);
            label5.TabIndex = 85;
            label5.Text = "to PST";
            // 
            // _Check1_18
            // 
            _Check1_18.AutoSize = true;
            _Check1_18.BackColor = System.Drawing.SystemColors.Control;
            _Check1_18.Cursor = System.Windows.Forms.Cursors.Default;
            _Check1_18.DataChanged = false;
            _Check1_18.DataField = "timmat.pst9pf";
            _Check1_18.ForeColor = System.Drawing.SystemColors.ControlText;
            _Check1_18.HasChangeHistory = false;
            _Check1_18.HasSecurity = false;
            _Check1_18.Location = new System.Drawing.Point(5, 267);
            _Check1_18.Name = "_Check1_18";
            _Check1_18.RightToLeft = System.Windows.Forms.RightToLeft.No;
            _Check1_18.Size = new System.Drawing.Size(15, 14);
            _Check1_18.TabIndex = 56;
            _Check1_18.Tag = "ND";
            _Check1_18.UseVisualStyleBackColor = false;
            _Check1_18.CheckedChanged += new System.EventHandler(Check1_CheckStateChanged);
            _Check1_18.Enter += new System.EventHandler(Check1_Enter);
            _Check1_18.KeyDown += new System.Windows.Forms.KeyEventHandler(Check1_KeyDown);
            _Check1_18.KeyPress += new System.Windows.Forms.KeyPressEventHandler(Check1_KeyPress);
            // 
            // _Check1_17
            // 
            _Check1_17.AutoSize = true;
            _Check1_17.BackColor = System.Drawing.SystemColors.Control;
            _Check1_17.Cursor = System.Windows.Forms.Cursors.Default;
            _Check1_17.DataChanged = false;
            _Check1_17.DataField = "timmat.pst8pf";
            _Check1_17.ForeColor = System.Drawing.SystemColors.ControlText;
            _Check1_17.HasChangeHistory = false;
            _Check1_17.HasSecurity = false;
            _Check1_17.Location = new System.Drawing.Point(5, 240);
            _Check1_17.Name = "_Check1_17";
            _Check1_17.RightToLeft = System.Windows.Forms.RightToLeft.No;
            _Check1_17.Size = new System.Drawing.Size(15, 14);
            _Check1_17.TabIndex = 55;
            _Check1_17.Tag = "ND";
            _Check1_17.UseVisualStyleBackColor = false;
            _Check1_17.CheckedChanged += new System.EventHandler(Check1_CheckStateChanged);
            _Check1_17.Enter += new System.EventHandler(Check1_Enter);
            _Check1_17.KeyDown += new System.Windows.Forms.KeyEventHandler(Check1_KeyDown);
            _Check1_17.KeyPress += new System.Windows.Forms.KeyPressEventHandler(Check1_KeyPress);
            // 
            // _Check1_16
            // 
            _Check1_16.AutoSize = true;
            _Check1_16.BackColor = System.Drawing.SystemColors.Control;
            _Check1_16.Cursor = System.Windows.Forms.Cursors.Default;
            _Check1_16.DataChanged = false;
            _Check1_16.DataField = "timmat.pst7pf";
            _Check1_16.ForeColor = System.Drawing.SystemColors.ControlText;
            _Check1_16.HasChangeHistory = false;
            _Check1_16.HasSecurity = false;
            _Check1_16.Location = new System.Drawing.Point(5, 213);
            _Check1_16.Name = "_Check1_16";
            _Check1_16.RightToLeft = System.Windows.Forms.RightToLeft.No;
            _Check1_16.Size = new System.Drawing.Size(15, 14);
            _Check1_16.TabIndex = 54;
            _Check1_16.Tag = "ND";
            _Check1_16.UseVisualStyleBackColor = false;
            _Check1_16.CheckedChanged += new System.EventHandler(Check1_CheckStateChanged);
            _Check1_16.Enter += new System.EventHandler(Check1_Enter);
            _Check1_16.KeyDown += new System.Windows.Forms.KeyEventHandler(Check1_KeyDown);
            _Check1_16.KeyPress += new System.Windows.Forms.KeyPressEventHandler(Check1_KeyPress);
            // 
            // _Check1_15
            // 
            _Check1_15.AutoSize = true;
            _Check1_15.BackColor = System.Drawing.SystemColors.Control;
            _Check1_15.Cursor = System.Windows.Forms.Cursors.Default;
            _Check1_15.DataChanged = false;
            _Check1_15.DataField = "timmat.pst6pf";
            _Check1_15.ForeColor = System.Drawing.SystemColors.ControlText;
            _Check1_15.HasChangeHistory = false;
            _Check1_15.HasSecurity = false;
            _Check1_15.Location = new System.Drawing.Point(5, 186);
            _Check1_15.Name = "_Check1_15";
            _Check1_15.RightToLeft = System.Windows.Forms.RightToLeft.No;
            _Check1_15.Size = new System.Drawing.Size(15, 14);
            _Check1_15.TabIndex = 53;
            _Check1_15.Tag = "ND";
            _Check1_15.UseVisualStyleBackColor = false;
            _Check1_15.CheckedChanged += new System.EventHandler(Check1_CheckStateChanged);
            _Check1_15.Enter += new System.EventHandler(Check1_Enter);
            _Check1_15.KeyDown += new System.Windows.Forms.KeyEventHandler(Check1_KeyDown);
            _Check1_15.KeyPress += new System.Windows.Forms.KeyPressEventHandler(Check1_KeyPress);
            // 
            // _Check1_14
            // 
            _Check1_14.AutoSize = true;
            _Check1_14.BackColor = System.Drawing.SystemColors.Control;
            _Check1_14.Cursor = System.Windows.Forms.Cursors.Default;
            _Check1_14.DataChanged = false;
            _Check1_14.DataField = "timmat.pstopf";
            _Check1_14.ForeColor = System.Drawing.SystemColors.ControlText;
            _Check1_14.HasChangeHistory = false;
            _Check1_14.HasSecurity = false;
            _Check1_14.Location = new System.Drawing.Point(5, 159);
            _Check1_14.Name = "_Check1_14";
            _Check1_14.RightToLeft = System.Windows.Forms.RightToLeft.No;
            _Check1_14.Size = new System.Drawing.Size(15, 14);
            _Check1_14.TabIndex = 52;
            _Check1_14.Tag = "ND";
            _Check1_14.UseVisualStyleBackColor = false;
            _Check1_14.CheckedChanged += new System.EventHandler(Check1_CheckStateChanged);
            _Check1_14.Enter += new System.EventHandler(Check1_Enter);
            _Check1_14.KeyDown += new System.Windows.Forms.KeyEventHandler(Check1_KeyDown);
            _Check1_14.KeyPress += new System.Windows.Forms.KeyPressEventHandler(Check1_KeyPress);
            // 
            // _Check1_13
            // 
            _Check1_13.AutoSize = true;
            _Check1_13.BackColor = System.Drawing.SystemColors.Control;
            _Check1_13.Cursor = System.Windows.Forms.Cursors.Default;
            _Check1_13.DataChanged = false;
            _Check1_13.DataField = "timmat.pstspf";
            _Check1_13.ForeColor = System.Drawing.SystemColors.ControlText;
            _Check1_13.HasChangeHistory = false;
            _Check1_13.HasSecurity = false;
            _Check1_13.Location = new System.Drawing.Point(5, 132);
            _Check1_13.Name = "_Check1_13";
            _Check1_13.RightToLeft = System.Windows.Forms.RightToLeft.No;
            _Check1_13.Size = new System.Drawing.Size(15, 14);
            _Check1_13.TabIndex = 51;
            _Check1_13.Tag = "ND";
            _Check1_13.UseVisualStyleBackColor = false;
            _Check1_13.CheckedChanged += new System.EventHandler(Check1_CheckStateChanged);
            _Check1_13.Enter += new System.EventHandler(Check1_Enter);
            _Check1_13.KeyDown += new System.Windows.Forms.KeyEventHandler(Check1_KeyDown);
            _Check1_13.KeyPress += new System.Windows.Forms.KeyPressEventHandler(Check1_KeyPress);
            // 
            // _Check1_12
            // 
            _Check1_12.AutoSize = true;
            _Check1_12.BackColor = System.Drawing.SystemColors.Control;
            _Check1_12.Cursor = System.Windows.Forms.Cursors.Default;
            _Check1_12.DataChanged = false;
            _Check1_12.DataField = "timmat.pstepf";
            _Check1_12.ForeColor = System.Drawing.SystemColors.ControlText;
            _Check1_12.HasChangeHistory = false;
            _Check1_12.HasSecurity = false;
            _Check1_12.Location = new System.Drawing.Point(5, 105);
            _Check1_12.Name = "_Check1_12";
            _Check1_12.RightToLeft = System.Windows.Forms.RightToLeft.No;
            _Check1_12.Size = new System.Drawing.Size(15, 14);
            _Check1_12.TabIndex = 50;
            _Check1_12.Tag = "ND";
            _Check1_12.UseVisualStyleBackColor = false;
            _Check1_12.CheckedChanged += new System.EventHandler(Check1_CheckStateChanged);
            _Check1_12.Enter += new System.EventHandler(Check1_Enter);
            _Check1_12.KeyDown += new System.Windows.Forms.KeyEventHandler(Check1_KeyDown);
            _Check1_12.KeyPress += new System.Windows.Forms.KeyPressEventHandler(Check1_KeyPress);
            // 
            // _Check1_11
            // 
            _Check1_11.AutoSize = true;
            _Check1_11.BackColor = System.Drawing.SystemColors.Control;
            _Check1_11.Cursor = System.Windows.Forms.Cursors.Default;
            _Check1_11.DataChanged = false;
            _Check1_11.DataField = "timmat.pstlpf";
            _Check1_11.ForeColor = System.Drawing.SystemColors.ControlText;
            _Check1_11.HasChangeHistory = false;
            _Check1_11.HasSecurity = false;
            _Check1_11.Location = new System.Drawing.Point(5, 78);
            _Check1_11.Name = "_Check1_11";
            _Check1_11.RightToLeft = System.Windows.Forms.RightToLeft.No;
            _Check1_11.Size = new System.Drawing.Size(15, 14);
            _Check1_11.TabIndex = 49;
            _Check1_11.Tag = "ND";
            _Check1_11.UseVisualStyleBackColor = false;
            _Check1_11.CheckedChanged += new System.EventHandler(Check1_CheckStateChanged);
            _Check1_11.Enter += new System.EventHandler(Check1_Enter);
            _Check1_11.KeyDown += new System.Windows.Forms.KeyEventHandler(Check1_KeyDown);
            _Check1_11.KeyPress += new System.Windows.Forms.KeyPressEventHandler(Check1_KeyPress);
            // 
            // _Check1_10
            // 
            _Check1_10.AutoSize = true;
            _Check1_10.BackColor = System.Drawing.SystemColors.Control;
            _Check1_10.Cursor = System.Windows.Forms.Cursors.Default;
            _Check1_10.DataChanged = false;
            _Check1_10.DataField = "timmat.pstmpf";
            _Check1_10.ForeColor = System.Drawing.SystemColors.ControlText;
            _Check1_10.HasChangeHistory = false;
            _Check1_10.HasSecurity = false;
            _Check1_10.Location = new System.Drawing.Point(5, 51);
            _Check1_10.Name = "_Check1_10";
            _Check1_10.RightToLeft = System.Windows.Forms.RightToLeft.No;
            _Check1_10.Size = new System.Drawing.Size(15, 14);
            _Check1_10.TabIndex = 48;
            _Check1_10.Tag = "ND";
            _Check1_10.UseVisualStyleBackColor = false;
            _Check1_10.CheckedChanged += new System.EventHandler(Check1_CheckStateChanged);
            _Check1_10.Enter += new System.EventHandler(Check1_Enter);
            _Check1_10.KeyDown += new System.Windows.Forms.KeyEventHandler(Check1_KeyDown);
            _Check1_10.KeyPress += new System.Windows.Forms.KeyPressEventHandler(Check1_KeyPress);
            // 
            // ImportantNotes
            // 
            ImportantNotes.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            ImportantNotes.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            ImportantNotes.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            ImportantNotes.IsImportantNote = true;
            ImportantNotes.Location = new System.Drawing.Point(460, 60);
            ImportantNotes.Name = "ImportantNotes";
            ImportantNotes.Size = new System.Drawing.Size(244, 120);
            ImportantNotes.TabIndex = 191;
            ImportantNotes.TabStop = false;
            ImportantNotes.Visible = false;
            ImportantNotes.VisibleChanged += new System.EventHandler(ImportantNotes_VisibleChanged);
            // 
            // Frm3_10_1
            // 
            BackColor = System.Drawing.SystemColors.Control;
            ClientSize = new System.Drawing.Size(716, 518);
            Controls.Add(ImportantNotes);
            Controls.Add(Frame_MarkupsSubjectToPST);
            Controls.Add(mbToolBar1);
            Controls.Add(StatusBar1);
            Controls.Add(_Text1_0);
            Controls.Add(_Check1_0);
            Controls.Add(_Text1_28);
            Controls.Add(_Btn_Sht_0);
            Controls.Add(_Btn_Wnd_0);
            Controls.Add(_Label1_6);
            Controls.Add(_Label1_5);
            Controls.Add(_Label1_4);
            Controls.Add(_Label1_3);
            Controls.Add(_Label1_2);
            Controls.Add(_Label1_1);
            Controls.Add(_Label1_0);
            Controls.Add(MainMenu1);
            Controls.Add(_Text1_22);
            Controls.Add(_Text1_21);
            Controls.Add(_Text1_41);
            Controls.Add(_Text1_40);
            Controls.Add(_Text1_26);
            Controls.Add(_Text1_25);
            Controls.Add(_Text1_23);
            Controls.Add(_Text1_1);
            Controls.Add(_Text1_17);
            Controls.Add(_Text1_13);
            Controls.Add(_Text1_9);
            Controls.Add(_Text1_5);
            Controls.Add(_Text1_2);
            Controls.Add(_Text1_31);
            Controls.Add(_Text1_30);
            Controls.Add(_Text1_29);
            Controls.Add(_Text1_27);
            Controls.Add(_Text1_18);
            Controls.Add(_Text1_14);
            Controls.Add(_Text1_10);
            Controls.Add(_Text1_6);
            Controls.Add(_Text1_24);
            Controls.Add(Frame_OverheadAndProfit);
            Controls.Add(Frame_OverheadAndProfitSubjectToPST);
            Cursor = System.Windows.Forms.Cursors.Default;
            Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            HelpContextID = 561;
            Icon = Properties.Resources.ProductIcon;
            Location = new System.Drawing.Point(124, 95);
            MaximizeBox = false;
            Name = "Frm3_10_1";
            RightToLeft = System.Windows.Forms.RightToLeft.No;
            SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            Tag = "Frm3_10_1";
            Text = "3-10-1 T&M Billing Setup";
            Activated += new System.EventHandler(Frm3_10_1_Activated);
            Closed += new System.EventHandler(Frm3_10_1_Closed);
            FormClosing += new System.Windows.Forms.FormClosingEventHandler(Frm3_10_1_FormClosing);
            Load += new System.EventHandler(Frm3_10_1_Load);
            Shown += new System.EventHandler(Frm3_10_1_Shown);
            KeyDown += new System.Windows.Forms.KeyEventHandler(Frm3_10_1_KeyDown);
            KeyPress += new System.Windows.Forms.KeyPressEventHandler(Frm3_10_1_KeyPress);
            Resize += new System.EventHandler(Frm3_10_1_Resize);
            Frame_MarkupsSubjectToPST.ResumeLayout(false);
            Frame_MarkupsSubjectToPST.PerformLayout();
            StatusBar1.ResumeLayout(false);
            StatusBar1.PerformLayout();
            MainMenu1.ResumeLayout(false);
            MainMenu1.PerformLayout();
            Frame_OverheadAndProfit.ResumeLayout(false);
            Frame_OverheadAndProfit.PerformLayout();
            Frame_OverheadAndProfitSubjectToPST.ResumeLayout(false);
            Frame_OverheadAndProfitSubjectToPST.PerformLayout();
            ResumeLayout(false);
            PerformLayout();

        }

    }
}
