#pragma warning disable 1591

namespace ZalriRix.MasterBuilder.Forms.AP
{
    partial class Frm4_7_3 : ZalriRix.MasterBuilder.CodePort.Controls.VbxForm
    {
        /// <summary>
        /// MasterBuilder Designer variables
        /// </summary>
        [System.Diagnostics.DebuggerStepThrough()]
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Frm4_7_3));
            System.Drawing.StringFormat StringFormat1 = new System.Drawing.StringFormat();
            System.Drawing.StringFormat StringFormat2 = new System.Drawing.StringFormat();
            this.ToolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this._Btn_Sht_0 = new System.Windows.Forms.Button();
            this._Btn_Wnd_0 = new System.Windows.Forms.Button();
            this._Cmb_Lst_5 = new System.Windows.Forms.Button();
            this._Btn_Gtx_1 = new System.Windows.Forms.Button();
            this._Cmb_Lst_3 = new System.Windows.Forms.Button();
            this.Calculate = new System.Windows.Forms.Button();
            this.RefreshGridFromPO = new System.Windows.Forms.Button();
            this.Ctc_Btn = new System.Windows.Forms.Button();
            this.MainMenu1 = new System.Windows.Forms.MenuStrip();
            this.Mnu_File = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_New = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_FileSep = new System.Windows.Forms.ToolStripSeparator();
            this.Mnu_Save = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_AutoCost = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_FileSep1 = new System.Windows.Forms.ToolStripSeparator();
            this.Mnu_SaveTmpl = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_Template = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.Mnu_Exit = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_Edit = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_Notes = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_Attachments = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_EditSep = new System.Windows.Forms.ToolStripSeparator();
            this.Mnu_Period = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_Undo = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_View = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_ViewSecurity = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_Options = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_SetOverSubcontractWarning = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_SetOverPOWarning = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_POSalesTax = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.Mnu_UseTaxExpenseAccountForInventory = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_Costs = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_JobCost = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_Equipment = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_Help = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_Context = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_PopUp = new System.Windows.Forms.ToolStripMenuItem();
            this._Mnu_Pop_0 = new System.Windows.Forms.ToolStripMenuItem();
            this._Text1_15 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Text1_33 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this.Frame_Total = new ZalriRix.MasterBuilder.CodePort.Controls.VbxPanel();
            this.lblTotalCharge = new System.Windows.Forms.Label();
            this._Text1_10 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Text1_63 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Text1_25 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Text1_6 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Text1_18 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Text1_17 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Text1_7 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Text1_8 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Text1_2 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Text1_1 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this.StatusBar1 = new System.Windows.Forms.StatusStrip();
            this.StatuBar1 = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabel_GridSum = new System.Windows.Forms.ToolStripStatusLabel();
            this.cmbCreditCard = new ZalriRix.MasterBuilder.CodePort.Controls.VbxComboBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this._Text1_4 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Text1_9 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Text1_5 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Text1_45 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this.Grid1 = new ZalriRix.MasterBuilder.UIManagement.MBGrid();
            this.Text2 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Text1_3 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this.cmbCardIssuer = new ZalriRix.MasterBuilder.CodePort.Controls.VbxComboBox();
            this.chkPrintReceiptOnSave = new ZalriRix.MasterBuilder.CodePort.Controls.VbxCheckBox();
            this.mbToolBar1 = new ZalriRix.MasterBuilder.CodePort.Controls.MBToolBar();
            this.Frame_Total_Canada = new ZalriRix.MasterBuilder.CodePort.Controls.VbxPanel();
            this._Text1_42 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Text1_43 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Text1_41 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Text1_40 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Text1_44 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Text1_46 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Text1_47 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this.ImportantNotes = new ZalriRix.MasterBuilder.CodePort.Controls.AlertNotes();
            this.MainMenu1.SuspendLayout();
            this.Frame_Total.SuspendLayout();
            this.StatusBar1.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.Frame_Total_Canada.SuspendLayout();
            this.SuspendLayout();
            // 
            // _Btn_Sht_0
            // 
            this._Btn_Sht_0.BackColor = System.Drawing.SystemColors.Control;
            this._Btn_Sht_0.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
            this._Btn_Sht_0.FlatAppearance.BorderSize = 0;
            this._Btn_Sht_0.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.MenuBar;
            this._Btn_Sht_0.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.MenuBar;
            this._Btn_Sht_0.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this._Btn_Sht_0.ForeColor = System.Drawing.SystemColors.ControlText;
            this._Btn_Sht_0.Image = ((System.Drawing.Image)(resources.GetObject("_Btn_Sht_0.Image")));
            this._Btn_Sht_0.Location = new System.Drawing.Point(47, 59);
            this._Btn_Sht_0.Name = "_Btn_Sht_0";
            this._Btn_Sht_0.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Btn_Sht_0.Size = new System.Drawing.Size(20, 23);
            this._Btn_Sht_0.TabIndex = 44;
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
            this._Btn_Wnd_0.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
            this._Btn_Wnd_0.FlatAppearance.BorderSize = 0;
            this._Btn_Wnd_0.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.MenuBar;
            this._Btn_Wnd_0.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.MenuBar;
            this._Btn_Wnd_0.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this._Btn_Wnd_0.ForeColor = System.Drawing.SystemColors.ControlText;
            this._Btn_Wnd_0.Image = ((System.Drawing.Image)(resources.GetObject("_Btn_Wnd_0.Image")));
            this._Btn_Wnd_0.Location = new System.Drawing.Point(21, 59);
            this._Btn_Wnd_0.Name = "_Btn_Wnd_0";
            this._Btn_Wnd_0.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Btn_Wnd_0.Size = new System.Drawing.Size(20, 23);
            this._Btn_Wnd_0.TabIndex = 43;
            this._Btn_Wnd_0.TabStop = false;
            this.ToolTip1.SetToolTip(this._Btn_Wnd_0, "Display lookup window");
            this._Btn_Wnd_0.UseVisualStyleBackColor = false;
            this._Btn_Wnd_0.Visible = false;
            this._Btn_Wnd_0.Click += new System.EventHandler(this.Btn_Wnd_Click);
            this._Btn_Wnd_0.MouseEnter += new System.EventHandler(this.Btn_Wnd_MouseEnter);
            this._Btn_Wnd_0.MouseLeave += new System.EventHandler(this.Btn_Wnd_MouseLeave);
            // 
            // _Cmb_Lst_5
            // 
            this._Cmb_Lst_5.BackColor = System.Drawing.SystemColors.Control;
            this._Cmb_Lst_5.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
            this._Cmb_Lst_5.FlatAppearance.BorderSize = 0;
            this._Cmb_Lst_5.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.MenuBar;
            this._Cmb_Lst_5.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.MenuBar;
            this._Cmb_Lst_5.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this._Cmb_Lst_5.ForeColor = System.Drawing.SystemColors.ControlText;
            this._Cmb_Lst_5.Image = ((System.Drawing.Image)(resources.GetObject("_Cmb_Lst_5.Image")));
            this._Cmb_Lst_5.Location = new System.Drawing.Point(346, 87);
            this._Cmb_Lst_5.Name = "_Cmb_Lst_5";
            this._Cmb_Lst_5.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Cmb_Lst_5.Size = new System.Drawing.Size(20, 23);
            this._Cmb_Lst_5.TabIndex = 91;
            this._Cmb_Lst_5.TabStop = false;
            this.ToolTip1.SetToolTip(this._Cmb_Lst_5, "View/Add records");
            this._Cmb_Lst_5.UseVisualStyleBackColor = false;
            this._Cmb_Lst_5.Click += new System.EventHandler(this.Cmb_Lst_5_Click);
            // 
            // _Btn_Gtx_1
            // 
            this._Btn_Gtx_1.BackColor = System.Drawing.SystemColors.Control;
            this._Btn_Gtx_1.FlatAppearance.BorderColor = System.Drawing.SystemColors.ControlDark;
            this._Btn_Gtx_1.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.MenuBar;
            this._Btn_Gtx_1.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.MenuBar;
            this._Btn_Gtx_1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this._Btn_Gtx_1.ForeColor = System.Drawing.SystemColors.ControlText;
            this._Btn_Gtx_1.Image = ((System.Drawing.Image)(resources.GetObject("_Btn_Gtx_1.Image")));
            this._Btn_Gtx_1.Location = new System.Drawing.Point(284, 380);
            this._Btn_Gtx_1.Name = "_Btn_Gtx_1";
            this._Btn_Gtx_1.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Btn_Gtx_1.Size = new System.Drawing.Size(17, 20);
            this._Btn_Gtx_1.TabIndex = 95;
            this._Btn_Gtx_1.TabStop = false;
            this.ToolTip1.SetToolTip(this._Btn_Gtx_1, "Display lookup window");
            this._Btn_Gtx_1.UseVisualStyleBackColor = false;
            this._Btn_Gtx_1.Click += new System.EventHandler(this.Btn_Gtx_Click);
            // 
            // _Cmb_Lst_3
            // 
            this._Cmb_Lst_3.BackColor = System.Drawing.SystemColors.Control;
            this._Cmb_Lst_3.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
            this._Cmb_Lst_3.FlatAppearance.BorderSize = 0;
            this._Cmb_Lst_3.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.MenuBar;
            this._Cmb_Lst_3.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.MenuBar;
            this._Cmb_Lst_3.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this._Cmb_Lst_3.ForeColor = System.Drawing.SystemColors.ControlText;
            this._Cmb_Lst_3.Image = ((System.Drawing.Image)(resources.GetObject("_Cmb_Lst_3.Image")));
            this._Cmb_Lst_3.Location = new System.Drawing.Point(346, 60);
            this._Cmb_Lst_3.Name = "_Cmb_Lst_3";
            this._Cmb_Lst_3.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Cmb_Lst_3.Size = new System.Drawing.Size(20, 23);
            this._Cmb_Lst_3.TabIndex = 97;
            this._Cmb_Lst_3.TabStop = false;
            this.ToolTip1.SetToolTip(this._Cmb_Lst_3, "View/Add records");
            this._Cmb_Lst_3.UseVisualStyleBackColor = false;
            this._Cmb_Lst_3.Click += new System.EventHandler(this.Cmb_Lst_3_Click);
            // 
            // Calculate
            // 
            this.Calculate.BackColor = System.Drawing.SystemColors.Control;
            this.Calculate.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Calculate.Location = new System.Drawing.Point(620, 275);
            this.Calculate.Name = "Calculate";
            this.Calculate.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.Calculate.Size = new System.Drawing.Size(90, 25);
            this.Calculate.TabIndex = 17;
            this.Calculate.TabStop = false;
            this.Calculate.Text = "Calculate";
            this.ToolTip1.SetToolTip(this.Calculate, "Create a receipt that automatically determines the sales tax from the total charg" +
        "e amount entered in this field");
            this.Calculate.UseVisualStyleBackColor = true;
            this.Calculate.Click += new System.EventHandler(this.Calculate_Click);
            // 
            // RefreshGridFromPO
            // 
            this.RefreshGridFromPO.BackColor = System.Drawing.SystemColors.Control;
            this.RefreshGridFromPO.Enabled = false;
            this.RefreshGridFromPO.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
            this.RefreshGridFromPO.FlatAppearance.BorderSize = 0;
            this.RefreshGridFromPO.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.MenuBar;
            this.RefreshGridFromPO.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.MenuBar;
            this.RefreshGridFromPO.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.RefreshGridFromPO.ForeColor = System.Drawing.SystemColors.ControlText;
            this.RefreshGridFromPO.Image = ((System.Drawing.Image)(resources.GetObject("RefreshGridFromPO.Image")));
            this.RefreshGridFromPO.Location = new System.Drawing.Point(369, 59);
            this.RefreshGridFromPO.Name = "RefreshGridFromPO";
            this.RefreshGridFromPO.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.RefreshGridFromPO.Size = new System.Drawing.Size(20, 23);
            this.RefreshGridFromPO.TabIndex = 92;
            this.RefreshGridFromPO.TabStop = false;
            this.ToolTip1.SetToolTip(this.RefreshGridFromPO, "Refresh the grid from the PO");
            this.RefreshGridFromPO.UseVisualStyleBackColor = false;
            this.RefreshGridFromPO.Click += new System.EventHandler(this.RefreshGridFromPO_Click);
            // 
            // Ctc_Btn
            // 
            this.Ctc_Btn.BackColor = System.Drawing.SystemColors.Control;
            this.Ctc_Btn.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
            this.Ctc_Btn.FlatAppearance.BorderSize = 0;
            this.Ctc_Btn.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.MenuBar;
            this.Ctc_Btn.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.MenuBar;
            this.Ctc_Btn.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.Ctc_Btn.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Ctc_Btn.Image = ((System.Drawing.Image)(resources.GetObject("Ctc_Btn.Image")));
            this.Ctc_Btn.Location = new System.Drawing.Point(369, 86);
            this.Ctc_Btn.Name = "Ctc_Btn";
            this.Ctc_Btn.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.Ctc_Btn.Size = new System.Drawing.Size(20, 23);
            this.Ctc_Btn.TabIndex = 91;
            this.Ctc_Btn.TabStop = false;
            this.ToolTip1.SetToolTip(this.Ctc_Btn, "Verify subcontract");
            this.Ctc_Btn.UseVisualStyleBackColor = false;
            this.Ctc_Btn.Click += new System.EventHandler(this.Ctc_Btn_Click);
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
            this.MainMenu1.Size = new System.Drawing.Size(779, 24);
            this.MainMenu1.TabIndex = 88;
            // 
            // Mnu_File
            // 
            this.Mnu_File.BackColor = System.Drawing.SystemColors.Control;
            this.Mnu_File.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.Mnu_New,
            this.Mnu_FileSep,
            this.Mnu_Save,
            this.Mnu_AutoCost,
            this.Mnu_FileSep1,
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
            // Mnu_FileSep
            // 
            this.Mnu_FileSep.Name = "Mnu_FileSep";
            this.Mnu_FileSep.Size = new System.Drawing.Size(226, 6);
            // 
            // Mnu_Save
            // 
            this.Mnu_Save.Name = "Mnu_Save";
            this.Mnu_Save.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.S)));
            this.Mnu_Save.Size = new System.Drawing.Size(229, 22);
            this.Mnu_Save.Text = "&Save";
            this.Mnu_Save.Click += new System.EventHandler(this.Mnu_Save_Click);
            // 
            // Mnu_AutoCost
            // 
            this.Mnu_AutoCost.Name = "Mnu_AutoCost";
            this.Mnu_AutoCost.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.A)));
            this.Mnu_AutoCost.Size = new System.Drawing.Size(229, 22);
            this.Mnu_AutoCost.Text = "Save/&AutoCost";
            this.Mnu_AutoCost.Click += new System.EventHandler(this.Mnu_AutoCost_Click);
            // 
            // Mnu_FileSep1
            // 
            this.Mnu_FileSep1.Name = "Mnu_FileSep1";
            this.Mnu_FileSep1.Size = new System.Drawing.Size(226, 6);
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
            this.Mnu_Notes,
            this.Mnu_Attachments,
            this.Mnu_EditSep,
            this.Mnu_Period,
            this.Mnu_Undo});
            this.Mnu_Edit.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Mnu_Edit.Name = "Mnu_Edit";
            this.Mnu_Edit.Size = new System.Drawing.Size(39, 20);
            this.Mnu_Edit.Text = "&Edit";
            // 
            // Mnu_Notes
            // 
            this.Mnu_Notes.Name = "Mnu_Notes";
            this.Mnu_Notes.Size = new System.Drawing.Size(182, 22);
            this.Mnu_Notes.Text = "&Notes";
            this.Mnu_Notes.Click += new System.EventHandler(this.Mnu_Notes_Click);
            // 
            // Mnu_Attachments
            // 
            this.Mnu_Attachments.Name = "Mnu_Attachments";
            this.Mnu_Attachments.Size = new System.Drawing.Size(182, 22);
            this.Mnu_Attachments.Text = "&Attachments";
            this.Mnu_Attachments.Click += new System.EventHandler(this.Mnu_Attachments_Click);
            // 
            // Mnu_EditSep
            // 
            this.Mnu_EditSep.Name = "Mnu_EditSep";
            this.Mnu_EditSep.Size = new System.Drawing.Size(179, 6);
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
            this.Mnu_View.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.Mnu_ViewSecurity});
            this.Mnu_View.Name = "Mnu_View";
            this.Mnu_View.Size = new System.Drawing.Size(44, 20);
            this.Mnu_View.Text = "&View";
            // 
            // Mnu_ViewSecurity
            // 
            this.Mnu_ViewSecurity.CheckOnClick = true;
            this.Mnu_ViewSecurity.Name = "Mnu_ViewSecurity";
            this.Mnu_ViewSecurity.Size = new System.Drawing.Size(116, 22);
            this.Mnu_ViewSecurity.Text = "&Security";
            this.Mnu_ViewSecurity.Click += new System.EventHandler(this.Mnu_ViewSecurity_Click);
            // 
            // Mnu_Options
            // 
            this.Mnu_Options.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.Mnu_SetOverSubcontractWarning,
            this.Mnu_SetOverPOWarning,
            this.Mnu_POSalesTax,
            this.toolStripSeparator2,
            this.Mnu_UseTaxExpenseAccountForInventory});
            this.Mnu_Options.Name = "Mnu_Options";
            this.Mnu_Options.Size = new System.Drawing.Size(61, 20);
            this.Mnu_Options.Text = "&Options";
            // 
            // Mnu_SetOverSubcontractWarning
            // 
            this.Mnu_SetOverSubcontractWarning.Name = "Mnu_SetOverSubcontractWarning";
            this.Mnu_SetOverSubcontractWarning.Size = new System.Drawing.Size(297, 22);
            this.Mnu_SetOverSubcontractWarning.Tag = "ADMINONLY";
            this.Mnu_SetOverSubcontractWarning.Text = "Set Over Subcontract &Warning";
            this.Mnu_SetOverSubcontractWarning.Click += new System.EventHandler(this.Mnu_SetOverSubcontractWarning_Click);
            // 
            // Mnu_SetOverPOWarning
            // 
            this.Mnu_SetOverPOWarning.Name = "Mnu_SetOverPOWarning";
            this.Mnu_SetOverPOWarning.Size = new System.Drawing.Size(297, 22);
            this.Mnu_SetOverPOWarning.Tag = "ADMINONLY";
            this.Mnu_SetOverPOWarning.Text = "Set Over PO War&ning";
            this.Mnu_SetOverPOWarning.Click += new System.EventHandler(this.Mnu_SetOverPOWarning_Click);
            // 
            // Mnu_POSalesTax
            // 
            this.Mnu_POSalesTax.Name = "Mnu_POSalesTax";
            this.Mnu_POSalesTax.Size = new System.Drawing.Size(297, 22);
            this.Mnu_POSalesTax.Tag = "NOTSECURE";
            this.Mnu_POSalesTax.Text = "&Use PO Sales Tax";
            this.Mnu_POSalesTax.Click += new System.EventHandler(this.Mnu_POSalesTax_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(294, 6);
            // 
            // Mnu_UseTaxExpenseAccountForInventory
            // 
            this.Mnu_UseTaxExpenseAccountForInventory.Name = "Mnu_UseTaxExpenseAccountForInventory";
            this.Mnu_UseTaxExpenseAccountForInventory.Size = new System.Drawing.Size(297, 22);
            this.Mnu_UseTaxExpenseAccountForInventory.Text = "Set Use Tax Expense Account for &Inventory";
            this.Mnu_UseTaxExpenseAccountForInventory.Click += new System.EventHandler(this.Mnu_UseTaxExpenseAccountForInventory_Click);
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
            // _Text1_15
            // 
            this._Text1_15.AcceptsReturn = true;
            this._Text1_15.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_15.DataChanged = true;
            this._Text1_15.DataField = "acpinv.usedst";
            this._Text1_15.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_15.HasChangeHistory = false;
            this._Text1_15.HasSecurity = false;
            this._Text1_15.HideCaret = false;
            this._Text1_15.IsGridTextBox = false;
            this._Text1_15.KillF7Default = false;
            this._Text1_15.Location = new System.Drawing.Point(510, 249);
            this._Text1_15.MaximumSize = new System.Drawing.Size(250, 23);
            this._Text1_15.MaxLength = 0;
            this._Text1_15.MinimumSize = new System.Drawing.Size(150, 23);
            this._Text1_15.Name = "_Text1_15";
            this._Text1_15.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_15.SelectTextOnEnter = true;
            this._Text1_15.Size = new System.Drawing.Size(200, 23);
            this._Text1_15.SuppressMessages = false;
            this._Text1_15.SuppressSelectOnFocus = false;
            this._Text1_15.TabIndex = 15;
            this._Text1_15.Tag = " ";
            this._Text1_15.Text = "Use Tax District";
            this._Text1_15.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_15.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_15.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_15.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_15.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // _Text1_33
            // 
            this._Text1_33.AcceptsReturn = true;
            this._Text1_33.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_33.DataChanged = true;
            this._Text1_33.DataField = "acpinv.ntetxt";
            this._Text1_33.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_33.HasChangeHistory = false;
            this._Text1_33.HasSecurity = false;
            this._Text1_33.HideCaret = false;
            this._Text1_33.IsGridTextBox = false;
            this._Text1_33.KillF7Default = false;
            this._Text1_33.Location = new System.Drawing.Point(14, 97);
            this._Text1_33.MaxLength = 0;
            this._Text1_33.Multiline = true;
            this._Text1_33.Name = "_Text1_33";
            this._Text1_33.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_33.SelectTextOnEnter = true;
            this._Text1_33.Size = new System.Drawing.Size(35, 15);
            this._Text1_33.SuppressMessages = false;
            this._Text1_33.SuppressSelectOnFocus = false;
            this._Text1_33.TabIndex = 73;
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
            // Frame_Total
            // 
            this.Frame_Total.BackColor = System.Drawing.SystemColors.Control;
            this.Frame_Total.Controls.Add(this.lblTotalCharge);
            this.Frame_Total.Controls.Add(this._Text1_10);
            this.Frame_Total.Controls.Add(this._Text1_63);
            this.Frame_Total.Controls.Add(this._Text1_25);
            this.Frame_Total.CurrentX = 0;
            this.Frame_Total.CurrentY = 0;
            this.Frame_Total.DataField = "";
            this.Frame_Total.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.Frame_Total.DrawMode = 0;
            this.Frame_Total.DrawStyle = 0;
            this.Frame_Total.DrawWidth = 1;
            this.Frame_Total.FillColor = System.Drawing.SystemColors.ControlText;
            this.Frame_Total.FillStyle = 0;
            this.Frame_Total.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Frame_Total.Location = new System.Drawing.Point(0, 514);
            this.Frame_Total.MouseIcon = null;
            this.Frame_Total.Name = "Frame_Total";
            this.Frame_Total.PaintBackground = true;
            this.Frame_Total.Redraw = true;
            this.Frame_Total.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.Frame_Total.Size = new System.Drawing.Size(779, 30);
            this.Frame_Total.TabIndex = 51;
            this.Frame_Total.Text = "Frame2";
            StringFormat1.Alignment = System.Drawing.StringAlignment.Near;
            StringFormat1.FormatFlags = ((System.Drawing.StringFormatFlags)(((System.Drawing.StringFormatFlags.FitBlackBox | System.Drawing.StringFormatFlags.LineLimit) 
            | System.Drawing.StringFormatFlags.NoClip)));
            StringFormat1.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.None;
            StringFormat1.LineAlignment = System.Drawing.StringAlignment.Near;
            StringFormat1.Trimming = System.Drawing.StringTrimming.None;
            this.Frame_Total.TextWidthStringFormat = StringFormat1;
            // 
            // lblTotalCharge
            // 
            this.lblTotalCharge.AutoSize = true;
            this.lblTotalCharge.Location = new System.Drawing.Point(302, 4);
            this.lblTotalCharge.Name = "lblTotalCharge";
            this.lblTotalCharge.Size = new System.Drawing.Size(73, 15);
            this.lblTotalCharge.TabIndex = 32;
            this.lblTotalCharge.Text = "Total Charge";
            this.lblTotalCharge.Visible = false;
            // 
            // _Text1_10
            // 
            this._Text1_10.AcceptsReturn = true;
            this._Text1_10.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_10.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_10.DataChanged = true;
            this._Text1_10.DataField = "mscfld.ttlccd";
            this._Text1_10.Enabled = false;
            this._Text1_10.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_10.HasChangeHistory = false;
            this._Text1_10.HasSecurity = false;
            this._Text1_10.HideCaret = false;
            this._Text1_10.IsGridTextBox = false;
            this._Text1_10.KillF7Default = false;
            this._Text1_10.Location = new System.Drawing.Point(379, 0);
            this._Text1_10.MaxLength = 0;
            this._Text1_10.Name = "_Text1_10";
            this._Text1_10.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_10.SelectTextOnEnter = true;
            this._Text1_10.Size = new System.Drawing.Size(100, 23);
            this._Text1_10.SuppressMessages = false;
            this._Text1_10.SuppressSelectOnFocus = false;
            this._Text1_10.TabIndex = 31;
            this._Text1_10.TabStop = false;
            this._Text1_10.Tag = "ND";
            this._Text1_10.Text = "Total Charge";
            this._Text1_10.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this._Text1_10.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_10.Visible = false;
            // 
            // _Text1_63
            // 
            this._Text1_63.AcceptsReturn = true;
            this._Text1_63.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_63.DataChanged = true;
            this._Text1_63.DataField = "acpinv.usettl";
            this._Text1_63.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_63.HasChangeHistory = false;
            this._Text1_63.HasSecurity = false;
            this._Text1_63.HideCaret = false;
            this._Text1_63.IsGridTextBox = false;
            this._Text1_63.KillF7Default = false;
            this._Text1_63.Location = new System.Drawing.Point(92, 0);
            this._Text1_63.MaximumSize = new System.Drawing.Size(125, 23);
            this._Text1_63.MaxLength = 0;
            this._Text1_63.MinimumSize = new System.Drawing.Size(50, 23);
            this._Text1_63.Name = "_Text1_63";
            this._Text1_63.ReadOnly = true;
            this._Text1_63.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_63.SelectTextOnEnter = true;
            this._Text1_63.Size = new System.Drawing.Size(100, 23);
            this._Text1_63.SuppressMessages = false;
            this._Text1_63.SuppressSelectOnFocus = false;
            this._Text1_63.TabIndex = 16;
            this._Text1_63.Tag = "";
            this._Text1_63.Text = "Use Tax";
            this._Text1_63.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this._Text1_63.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_63.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_63.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_63.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_63.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // _Text1_25
            // 
            this._Text1_25.AcceptsReturn = true;
            this._Text1_25.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_25.DataChanged = true;
            this._Text1_25.DataField = "acpinv.invttl";
            this._Text1_25.Enabled = false;
            this._Text1_25.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_25.HasChangeHistory = false;
            this._Text1_25.HasSecurity = false;
            this._Text1_25.HideCaret = false;
            this._Text1_25.IsGridTextBox = false;
            this._Text1_25.KillF7Default = false;
            this._Text1_25.Location = new System.Drawing.Point(610, 0);
            this._Text1_25.MaxLength = 0;
            this._Text1_25.Name = "_Text1_25";
            this._Text1_25.ReadOnly = true;
            this._Text1_25.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_25.SelectTextOnEnter = true;
            this._Text1_25.Size = new System.Drawing.Size(100, 23);
            this._Text1_25.SuppressMessages = false;
            this._Text1_25.SuppressSelectOnFocus = false;
            this._Text1_25.TabIndex = 30;
            this._Text1_25.TabStop = false;
            this._Text1_25.Tag = "";
            this._Text1_25.Text = "Invoice Total";
            this._Text1_25.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this._Text1_25.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_25.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_25.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_25.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_25.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // _Text1_6
            // 
            this._Text1_6.AcceptsReturn = true;
            this._Text1_6.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_6.DataChanged = true;
            this._Text1_6.DataField = "acpinv.jobnum";
            this._Text1_6.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_6.HasChangeHistory = false;
            this._Text1_6.HasSecurity = false;
            this._Text1_6.HideCaret = false;
            this._Text1_6.IsGridTextBox = false;
            this._Text1_6.KillF7Default = false;
            this._Text1_6.Location = new System.Drawing.Point(510, 141);
            this._Text1_6.MaximumSize = new System.Drawing.Size(250, 23);
            this._Text1_6.MaxLength = 0;
            this._Text1_6.MinimumSize = new System.Drawing.Size(150, 23);
            this._Text1_6.Name = "_Text1_6";
            this._Text1_6.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_6.SelectTextOnEnter = true;
            this._Text1_6.Size = new System.Drawing.Size(200, 23);
            this._Text1_6.SuppressMessages = false;
            this._Text1_6.SuppressSelectOnFocus = false;
            this._Text1_6.TabIndex = 11;
            this._Text1_6.Tag = " ";
            this._Text1_6.Text = "Job";
            this._Text1_6.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_6.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_6.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_6.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_6.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // _Text1_18
            // 
            this._Text1_18.AcceptsReturn = true;
            this._Text1_18.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_18.DataChanged = true;
            this._Text1_18.DataField = "acpinv.usrdf2";
            this._Text1_18.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_18.HasChangeHistory = false;
            this._Text1_18.HasSecurity = false;
            this._Text1_18.HideCaret = false;
            this._Text1_18.IsGridTextBox = false;
            this._Text1_18.KillF7Default = false;
            this._Text1_18.Location = new System.Drawing.Point(510, 222);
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
            this._Text1_18.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_18.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_18.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_18.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // _Text1_17
            // 
            this._Text1_17.AcceptsReturn = true;
            this._Text1_17.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_17.DataChanged = true;
            this._Text1_17.DataField = "acpinv.usrdf1";
            this._Text1_17.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_17.HasChangeHistory = false;
            this._Text1_17.HasSecurity = false;
            this._Text1_17.HideCaret = false;
            this._Text1_17.IsGridTextBox = false;
            this._Text1_17.KillF7Default = false;
            this._Text1_17.Location = new System.Drawing.Point(510, 195);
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
            this._Text1_17.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_17.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_17.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_17.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // _Text1_7
            // 
            this._Text1_7.AcceptsReturn = true;
            this._Text1_7.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_7.DataChanged = true;
            this._Text1_7.DataField = "acpinv.dscrpt";
            this._Text1_7.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_7.HasChangeHistory = false;
            this._Text1_7.HasSecurity = false;
            this._Text1_7.HideCaret = false;
            this._Text1_7.IsGridTextBox = false;
            this._Text1_7.KillF7Default = false;
            this._Text1_7.Location = new System.Drawing.Point(145, 279);
            this._Text1_7.MaximumSize = new System.Drawing.Size(250, 23);
            this._Text1_7.MaxLength = 0;
            this._Text1_7.MinimumSize = new System.Drawing.Size(150, 23);
            this._Text1_7.Name = "_Text1_7";
            this._Text1_7.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_7.SelectTextOnEnter = true;
            this._Text1_7.Size = new System.Drawing.Size(200, 23);
            this._Text1_7.SuppressMessages = false;
            this._Text1_7.SuppressSelectOnFocus = false;
            this._Text1_7.TabIndex = 6;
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
            this._Text1_8.DataChanged = true;
            this._Text1_8.DataField = "acpinv.phsnum";
            this._Text1_8.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_8.HasChangeHistory = false;
            this._Text1_8.HasSecurity = false;
            this._Text1_8.HideCaret = false;
            this._Text1_8.IsGridTextBox = false;
            this._Text1_8.KillF7Default = false;
            this._Text1_8.Location = new System.Drawing.Point(510, 168);
            this._Text1_8.MaximumSize = new System.Drawing.Size(250, 23);
            this._Text1_8.MaxLength = 0;
            this._Text1_8.MinimumSize = new System.Drawing.Size(150, 23);
            this._Text1_8.Name = "_Text1_8";
            this._Text1_8.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_8.SelectTextOnEnter = true;
            this._Text1_8.Size = new System.Drawing.Size(200, 23);
            this._Text1_8.SuppressMessages = false;
            this._Text1_8.SuppressSelectOnFocus = false;
            this._Text1_8.TabIndex = 12;
            this._Text1_8.Tag = " ";
            this._Text1_8.Text = "Phase";
            this._Text1_8.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_8.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_8.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_8.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_8.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // _Text1_2
            // 
            this._Text1_2.AcceptsReturn = true;
            this._Text1_2.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_2.DataChanged = true;
            this._Text1_2.DataField = "acpinv.invdte";
            this._Text1_2.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_2.HasChangeHistory = false;
            this._Text1_2.HasSecurity = false;
            this._Text1_2.HideCaret = false;
            this._Text1_2.IsGridTextBox = false;
            this._Text1_2.KillF7Default = false;
            this._Text1_2.Location = new System.Drawing.Point(510, 114);
            this._Text1_2.MaximumSize = new System.Drawing.Size(250, 23);
            this._Text1_2.MaxLength = 0;
            this._Text1_2.MinimumSize = new System.Drawing.Size(150, 23);
            this._Text1_2.Name = "_Text1_2";
            this._Text1_2.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_2.SelectTextOnEnter = true;
            this._Text1_2.Size = new System.Drawing.Size(200, 23);
            this._Text1_2.SuppressMessages = false;
            this._Text1_2.SuppressSelectOnFocus = false;
            this._Text1_2.TabIndex = 10;
            this._Text1_2.Tag = " ";
            this._Text1_2.Text = "Invoice Date";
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
            this._Text1_1.DataChanged = true;
            this._Text1_1.DataField = "mscfld.crdtrn";
            this._Text1_1.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_1.HasChangeHistory = false;
            this._Text1_1.HasSecurity = false;
            this._Text1_1.HideCaret = false;
            this._Text1_1.IsGridTextBox = false;
            this._Text1_1.KillF7Default = false;
            this._Text1_1.Location = new System.Drawing.Point(510, 87);
            this._Text1_1.MaximumSize = new System.Drawing.Size(250, 23);
            this._Text1_1.MaxLength = 0;
            this._Text1_1.MinimumSize = new System.Drawing.Size(150, 23);
            this._Text1_1.Name = "_Text1_1";
            this._Text1_1.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_1.SelectTextOnEnter = true;
            this._Text1_1.Size = new System.Drawing.Size(200, 23);
            this._Text1_1.SuppressMessages = false;
            this._Text1_1.SuppressSelectOnFocus = false;
            this._Text1_1.TabIndex = 9;
            this._Text1_1.Tag = "";
            this._Text1_1.Text = "Transaction#";
            this._Text1_1.UnderlineColor = System.Drawing.Color.Red;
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
            this.StatusBar1.Location = new System.Drawing.Point(0, 544);
            this.StatusBar1.Name = "StatusBar1";
            this.StatusBar1.Size = new System.Drawing.Size(779, 22);
            this.StatusBar1.SizingGrip = false;
            this.StatusBar1.TabIndex = 89;
            // 
            // StatuBar1
            // 
            this.StatuBar1.Name = "StatuBar1";
            this.StatuBar1.Size = new System.Drawing.Size(708, 17);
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
            // cmbCreditCard
            // 
            this.cmbCreditCard.BackColor = System.Drawing.SystemColors.Window;
            this.cmbCreditCard.DataChanged = false;
            this.cmbCreditCard.DataField = "mscfld.crdcrd";
            this.cmbCreditCard.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbCreditCard.DropDownStyleIsDropDown = false;
            this.cmbCreditCard.ForeColor = System.Drawing.SystemColors.WindowText;
            this.cmbCreditCard.HasChangeHistory = false;
            this.cmbCreditCard.HasSecurity = false;
            this.cmbCreditCard.Location = new System.Drawing.Point(145, 87);
            this.cmbCreditCard.MaximumSize = new System.Drawing.Size(250, 0);
            this.cmbCreditCard.MinimumSize = new System.Drawing.Size(150, 0);
            this.cmbCreditCard.Name = "cmbCreditCard";
            this.cmbCreditCard.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.cmbCreditCard.Size = new System.Drawing.Size(200, 23);
            this.cmbCreditCard.TabIndex = 1;
            this.cmbCreditCard.Tag = "";
            this.cmbCreditCard.SelectedIndexChanged += new System.EventHandler(this.cmbCreditCard_SelectedIndexChanged);
            this.cmbCreditCard.Enter += new System.EventHandler(this.cmbCreditCard_Enter);
            this.cmbCreditCard.KeyDown += new System.Windows.Forms.KeyEventHandler(this.cmbCreditCard_KeyDown);
            this.cmbCreditCard.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.cmbCreditCard_KeyPress);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.RefreshGridFromPO);
            this.groupBox1.Controls.Add(this.Ctc_Btn);
            this.groupBox1.Controls.Add(this._Text1_4);
            this.groupBox1.Controls.Add(this._Text1_9);
            this.groupBox1.Controls.Add(this._Text1_5);
            this.groupBox1.ForeColor = System.Drawing.SystemColors.ControlText;
            this.groupBox1.Location = new System.Drawing.Point(22, 125);
            this.groupBox1.MaximumSize = new System.Drawing.Size(440, 120);
            this.groupBox1.MinimumSize = new System.Drawing.Size(330, 120);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(395, 120);
            this.groupBox1.TabIndex = 2;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Entries that create a paid invoice when saved";
            // 
            // _Text1_4
            // 
            this._Text1_4.AcceptsReturn = true;
            this._Text1_4.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_4.DataChanged = true;
            this._Text1_4.DataField = "mscfld.ctcnum";
            this._Text1_4.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_4.HasChangeHistory = false;
            this._Text1_4.HasSecurity = false;
            this._Text1_4.HideCaret = false;
            this._Text1_4.IsGridTextBox = false;
            this._Text1_4.KillF7Default = false;
            this._Text1_4.Location = new System.Drawing.Point(123, 87);
            this._Text1_4.MaximumSize = new System.Drawing.Size(250, 23);
            this._Text1_4.MaxLength = 0;
            this._Text1_4.MinimumSize = new System.Drawing.Size(125, 23);
            this._Text1_4.Name = "_Text1_4";
            this._Text1_4.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_4.SelectTextOnEnter = true;
            this._Text1_4.Size = new System.Drawing.Size(200, 23);
            this._Text1_4.SuppressMessages = false;
            this._Text1_4.SuppressSelectOnFocus = false;
            this._Text1_4.TabIndex = 4;
            this._Text1_4.Tag = " ";
            this._Text1_4.Text = "Contract";
            this._Text1_4.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_4.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_4.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_4.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_4.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // _Text1_9
            // 
            this._Text1_9.AcceptsReturn = true;
            this._Text1_9.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_9.DataChanged = true;
            this._Text1_9.DataField = "mscfld.pchord";
            this._Text1_9.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_9.HasChangeHistory = false;
            this._Text1_9.HasSecurity = false;
            this._Text1_9.HideCaret = false;
            this._Text1_9.IsGridTextBox = false;
            this._Text1_9.KillF7Default = false;
            this._Text1_9.Location = new System.Drawing.Point(123, 60);
            this._Text1_9.MaximumSize = new System.Drawing.Size(250, 23);
            this._Text1_9.MaxLength = 0;
            this._Text1_9.MinimumSize = new System.Drawing.Size(125, 23);
            this._Text1_9.Name = "_Text1_9";
            this._Text1_9.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_9.SelectTextOnEnter = true;
            this._Text1_9.Size = new System.Drawing.Size(200, 23);
            this._Text1_9.SuppressMessages = false;
            this._Text1_9.SuppressSelectOnFocus = false;
            this._Text1_9.TabIndex = 3;
            this._Text1_9.Tag = " ";
            this._Text1_9.Text = "Puchase Order";
            this._Text1_9.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_9.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_9.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_9.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_9.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // _Text1_5
            // 
            this._Text1_5.AcceptsReturn = true;
            this._Text1_5.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_5.DataChanged = true;
            this._Text1_5.DataField = "mscfld.crdvnd";
            this._Text1_5.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_5.HasChangeHistory = false;
            this._Text1_5.HasSecurity = false;
            this._Text1_5.HideCaret = false;
            this._Text1_5.IsGridTextBox = false;
            this._Text1_5.KillF7Default = false;
            this._Text1_5.Location = new System.Drawing.Point(123, 33);
            this._Text1_5.MaximumSize = new System.Drawing.Size(250, 23);
            this._Text1_5.MaxLength = 0;
            this._Text1_5.MinimumSize = new System.Drawing.Size(150, 23);
            this._Text1_5.Name = "_Text1_5";
            this._Text1_5.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_5.SelectTextOnEnter = true;
            this._Text1_5.Size = new System.Drawing.Size(200, 23);
            this._Text1_5.SuppressMessages = false;
            this._Text1_5.SuppressSelectOnFocus = false;
            this._Text1_5.TabIndex = 2;
            this._Text1_5.Tag = " ";
            this._Text1_5.Text = "Vendor";
            this._Text1_5.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_5.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_5.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_5.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_5.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // _Text1_45
            // 
            this._Text1_45.AcceptsReturn = true;
            this._Text1_45.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_45.DataChanged = true;
            this._Text1_45.DataField = "mscfld.taxcde";
            this._Text1_45.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_45.HasChangeHistory = false;
            this._Text1_45.HasSecurity = false;
            this._Text1_45.HideCaret = false;
            this._Text1_45.IsGridTextBox = false;
            this._Text1_45.KillF7Default = false;
            this._Text1_45.Location = new System.Drawing.Point(145, 306);
            this._Text1_45.MaximumSize = new System.Drawing.Size(250, 23);
            this._Text1_45.MaxLength = 0;
            this._Text1_45.MinimumSize = new System.Drawing.Size(150, 23);
            this._Text1_45.Name = "_Text1_45";
            this._Text1_45.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_45.SelectTextOnEnter = true;
            this._Text1_45.Size = new System.Drawing.Size(200, 23);
            this._Text1_45.SuppressMessages = false;
            this._Text1_45.SuppressSelectOnFocus = false;
            this._Text1_45.TabIndex = 7;
            this._Text1_45.Tag = " ";
            this._Text1_45.Text = "Tax Code";
            this._Text1_45.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_45.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_45.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_45.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_45.Leave += new System.EventHandler(this.Text1_Leave);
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
            this.Grid1.Location = new System.Drawing.Point(0, 340);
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
            this.Grid1.Size = new System.Drawing.Size(779, 139);
            this.Grid1.SortColumn = 0;
            this.Grid1.SortOrder = System.Windows.Forms.SortOrder.None;
            this.Grid1.SuppressEnterCell = false;
            this.Grid1.SuppressLeaveCell = false;
            this.Grid1.SupressDefault = false;
            this.Grid1.TabIndex = 18;
            this.Grid1.Tag = "apivln";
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
            // Text2
            // 
            this.Text2.AcceptsReturn = true;
            this.Text2.BackColor = System.Drawing.SystemColors.Window;
            this.Text2.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.Text2.DataChanged = true;
            this.Text2.DataField = "";
            this.Text2.ForeColor = System.Drawing.SystemColors.WindowText;
            this.Text2.HasChangeHistory = false;
            this.Text2.HasSecurity = false;
            this.Text2.HideCaret = false;
            this.Text2.IsGridTextBox = true;
            this.Text2.KillF7Default = false;
            this.Text2.Location = new System.Drawing.Point(62, 384);
            this.Text2.MaxLength = 0;
            this.Text2.Name = "Text2";
            this.Text2.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.Text2.SelectTextOnEnter = true;
            this.Text2.Size = new System.Drawing.Size(216, 16);
            this.Text2.SuppressMessages = false;
            this.Text2.SuppressSelectOnFocus = false;
            this.Text2.TabIndex = 94;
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
            // _Text1_3
            // 
            this._Text1_3.AcceptsReturn = true;
            this._Text1_3.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_3.DataChanged = true;
            this._Text1_3.DataField = "mscfld.payee1";
            this._Text1_3.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_3.HasChangeHistory = false;
            this._Text1_3.HasSecurity = false;
            this._Text1_3.HideCaret = false;
            this._Text1_3.IsGridTextBox = false;
            this._Text1_3.KillF7Default = false;
            this._Text1_3.Location = new System.Drawing.Point(145, 252);
            this._Text1_3.MaximumSize = new System.Drawing.Size(250, 23);
            this._Text1_3.MaxLength = 0;
            this._Text1_3.MinimumSize = new System.Drawing.Size(150, 23);
            this._Text1_3.Name = "_Text1_3";
            this._Text1_3.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_3.SelectTextOnEnter = true;
            this._Text1_3.Size = new System.Drawing.Size(200, 23);
            this._Text1_3.SuppressMessages = false;
            this._Text1_3.SuppressSelectOnFocus = false;
            this._Text1_3.TabIndex = 5;
            this._Text1_3.Tag = " ";
            this._Text1_3.Text = "Merchant";
            this._Text1_3.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_3.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_3.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_3.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_3.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // cmbCardIssuer
            // 
            this.cmbCardIssuer.BackColor = System.Drawing.SystemColors.Window;
            this.cmbCardIssuer.DataChanged = false;
            this.cmbCardIssuer.DataField = "mscfld.issuer";
            this.cmbCardIssuer.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbCardIssuer.DropDownStyleIsDropDown = false;
            this.cmbCardIssuer.ForeColor = System.Drawing.SystemColors.WindowText;
            this.cmbCardIssuer.HasChangeHistory = false;
            this.cmbCardIssuer.HasSecurity = false;
            this.cmbCardIssuer.IntegralHeight = false;
            this.cmbCardIssuer.Location = new System.Drawing.Point(145, 60);
            this.cmbCardIssuer.MaximumSize = new System.Drawing.Size(250, 0);
            this.cmbCardIssuer.MinimumSize = new System.Drawing.Size(150, 0);
            this.cmbCardIssuer.Name = "cmbCardIssuer";
            this.cmbCardIssuer.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.cmbCardIssuer.Size = new System.Drawing.Size(200, 23);
            this.cmbCardIssuer.TabIndex = 0;
            this.cmbCardIssuer.Tag = "";
            this.cmbCardIssuer.SelectedIndexChanged += new System.EventHandler(this.cmbCardIssuer_SelectedIndexChanged);
            this.cmbCardIssuer.Enter += new System.EventHandler(this.cmbCardIssuer_Enter);
            this.cmbCardIssuer.KeyDown += new System.Windows.Forms.KeyEventHandler(this.cmbCardIssuer_KeyDown);
            this.cmbCardIssuer.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.cmbCardIssuer_KeyPress);
            // 
            // chkPrintReceiptOnSave
            // 
            this.chkPrintReceiptOnSave.AutoSize = true;
            this.chkPrintReceiptOnSave.BackColor = System.Drawing.SystemColors.Control;
            this.chkPrintReceiptOnSave.DataChanged = false;
            this.chkPrintReceiptOnSave.DataField = "mscfld.prnrct";
            this.chkPrintReceiptOnSave.ForeColor = System.Drawing.SystemColors.WindowText;
            this.chkPrintReceiptOnSave.HasChangeHistory = false;
            this.chkPrintReceiptOnSave.HasSecurity = false;
            this.chkPrintReceiptOnSave.Location = new System.Drawing.Point(510, 62);
            this.chkPrintReceiptOnSave.Name = "chkPrintReceiptOnSave";
            this.chkPrintReceiptOnSave.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.chkPrintReceiptOnSave.Size = new System.Drawing.Size(184, 19);
            this.chkPrintReceiptOnSave.TabIndex = 8;
            this.chkPrintReceiptOnSave.Tag = "";
            this.chkPrintReceiptOnSave.Text = "Print this receipt when saving ";
            this.chkPrintReceiptOnSave.UseVisualStyleBackColor = false;
            this.chkPrintReceiptOnSave.CheckStateChanged += new System.EventHandler(this.chkPrintReceiptOnSave_CheckStateChanged);
            this.chkPrintReceiptOnSave.Click += new System.EventHandler(this.chkPrintReceiptOnSave_Click);
            this.chkPrintReceiptOnSave.Enter += new System.EventHandler(this.chkPrintReceiptOnSave_Enter);
            this.chkPrintReceiptOnSave.KeyDown += new System.Windows.Forms.KeyEventHandler(this.chkPrintReceiptOnSave_KeyDown);
            this.chkPrintReceiptOnSave.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.chkPrintReceiptOnSave_KeyPress);
            // 
            // mbToolBar1
            // 
            this.mbToolBar1.BackColor = System.Drawing.SystemColors.MenuBar;
            this.mbToolBar1.Dock = System.Windows.Forms.DockStyle.Top;
            this.mbToolBar1.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.mbToolBar1.Location = new System.Drawing.Point(0, 24);
            this.mbToolBar1.Margin = new System.Windows.Forms.Padding(4);
            this.mbToolBar1.Name = "mbToolBar1";
            this.mbToolBar1.Size = new System.Drawing.Size(779, 27);
            this.mbToolBar1.TabIndex = 98;
            this.mbToolBar1.TabStop = false;
            // 
            // Frame_Total_Canada
            // 
            this.Frame_Total_Canada.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.Frame_Total_Canada.Controls.Add(this._Text1_42);
            this.Frame_Total_Canada.Controls.Add(this._Text1_43);
            this.Frame_Total_Canada.Controls.Add(this._Text1_41);
            this.Frame_Total_Canada.Controls.Add(this._Text1_40);
            this.Frame_Total_Canada.Controls.Add(this._Text1_44);
            this.Frame_Total_Canada.CurrentX = 0;
            this.Frame_Total_Canada.CurrentY = 0;
            this.Frame_Total_Canada.DataField = "";
            this.Frame_Total_Canada.DrawMode = 0;
            this.Frame_Total_Canada.DrawStyle = 0;
            this.Frame_Total_Canada.DrawWidth = 1;
            this.Frame_Total_Canada.FillColor = System.Drawing.SystemColors.ControlText;
            this.Frame_Total_Canada.FillStyle = 0;
            this.Frame_Total_Canada.Location = new System.Drawing.Point(0, 486);
            this.Frame_Total_Canada.MouseIcon = null;
            this.Frame_Total_Canada.Name = "Frame_Total_Canada";
            this.Frame_Total_Canada.PaintBackground = true;
            this.Frame_Total_Canada.Redraw = true;
            this.Frame_Total_Canada.Size = new System.Drawing.Size(779, 56);
            this.Frame_Total_Canada.TabIndex = 99;
            StringFormat2.Alignment = System.Drawing.StringAlignment.Near;
            StringFormat2.FormatFlags = ((System.Drawing.StringFormatFlags)(((System.Drawing.StringFormatFlags.FitBlackBox | System.Drawing.StringFormatFlags.LineLimit) 
            | System.Drawing.StringFormatFlags.NoClip)));
            StringFormat2.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.None;
            StringFormat2.LineAlignment = System.Drawing.StringAlignment.Near;
            StringFormat2.Trimming = System.Drawing.StringTrimming.None;
            this.Frame_Total_Canada.TextWidthStringFormat = StringFormat2;
            // 
            // _Text1_42
            // 
            this._Text1_42.AcceptsReturn = true;
            this._Text1_42.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_42.DataChanged = true;
            this._Text1_42.DataField = "acpinv.pstamt";
            this._Text1_42.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_42.HasChangeHistory = false;
            this._Text1_42.HasSecurity = false;
            this._Text1_42.HideCaret = false;
            this._Text1_42.IsGridTextBox = false;
            this._Text1_42.KillF7Default = false;
            this._Text1_42.Location = new System.Drawing.Point(476, 1);
            this._Text1_42.MaximumSize = new System.Drawing.Size(125, 23);
            this._Text1_42.MaxLength = 0;
            this._Text1_42.MinimumSize = new System.Drawing.Size(50, 23);
            this._Text1_42.Name = "_Text1_42";
            this._Text1_42.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_42.SelectTextOnEnter = true;
            this._Text1_42.Size = new System.Drawing.Size(100, 23);
            this._Text1_42.SuppressMessages = false;
            this._Text1_42.SuppressSelectOnFocus = false;
            this._Text1_42.TabIndex = 88;
            this._Text1_42.Tag = "";
            this._Text1_42.Text = "PST Amount";
            this._Text1_42.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this._Text1_42.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_42.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_42.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_42.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_42.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // _Text1_43
            // 
            this._Text1_43.AcceptsReturn = true;
            this._Text1_43.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_43.DataChanged = true;
            this._Text1_43.DataField = "acpinv.hstamt";
            this._Text1_43.Enabled = false;
            this._Text1_43.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_43.HasChangeHistory = false;
            this._Text1_43.HasSecurity = false;
            this._Text1_43.HideCaret = false;
            this._Text1_43.IsGridTextBox = false;
            this._Text1_43.KillF7Default = false;
            this._Text1_43.Location = new System.Drawing.Point(668, 1);
            this._Text1_43.MaximumSize = new System.Drawing.Size(125, 23);
            this._Text1_43.MaxLength = 0;
            this._Text1_43.MinimumSize = new System.Drawing.Size(50, 23);
            this._Text1_43.Name = "_Text1_43";
            this._Text1_43.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_43.SelectTextOnEnter = true;
            this._Text1_43.Size = new System.Drawing.Size(100, 23);
            this._Text1_43.SuppressMessages = false;
            this._Text1_43.SuppressSelectOnFocus = false;
            this._Text1_43.TabIndex = 90;
            this._Text1_43.Tag = "";
            this._Text1_43.Text = "HST Amount";
            this._Text1_43.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this._Text1_43.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_43.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_43.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_43.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_43.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // _Text1_41
            // 
            this._Text1_41.AcceptsReturn = true;
            this._Text1_41.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_41.DataChanged = true;
            this._Text1_41.DataField = "acpinv.gstamt";
            this._Text1_41.Enabled = false;
            this._Text1_41.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_41.HasChangeHistory = false;
            this._Text1_41.HasSecurity = false;
            this._Text1_41.HideCaret = false;
            this._Text1_41.IsGridTextBox = false;
            this._Text1_41.KillF7Default = false;
            this._Text1_41.Location = new System.Drawing.Point(284, 1);
            this._Text1_41.MaximumSize = new System.Drawing.Size(125, 23);
            this._Text1_41.MaxLength = 0;
            this._Text1_41.MinimumSize = new System.Drawing.Size(50, 23);
            this._Text1_41.Name = "_Text1_41";
            this._Text1_41.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_41.SelectTextOnEnter = true;
            this._Text1_41.Size = new System.Drawing.Size(100, 23);
            this._Text1_41.SuppressMessages = false;
            this._Text1_41.SuppressSelectOnFocus = false;
            this._Text1_41.TabIndex = 89;
            this._Text1_41.Tag = "";
            this._Text1_41.Text = "GST Amount";
            this._Text1_41.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this._Text1_41.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_41.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_41.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_41.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_41.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // _Text1_40
            // 
            this._Text1_40.AcceptsReturn = true;
            this._Text1_40.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_40.DataChanged = true;
            this._Text1_40.DataField = "acpinv.subttl";
            this._Text1_40.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_40.HasChangeHistory = false;
            this._Text1_40.HasSecurity = false;
            this._Text1_40.HideCaret = false;
            this._Text1_40.IsGridTextBox = false;
            this._Text1_40.KillF7Default = false;
            this._Text1_40.Location = new System.Drawing.Point(92, 1);
            this._Text1_40.MaximumSize = new System.Drawing.Size(125, 23);
            this._Text1_40.MaxLength = 0;
            this._Text1_40.MinimumSize = new System.Drawing.Size(50, 23);
            this._Text1_40.Name = "_Text1_40";
            this._Text1_40.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_40.SelectTextOnEnter = true;
            this._Text1_40.Size = new System.Drawing.Size(100, 23);
            this._Text1_40.SuppressMessages = false;
            this._Text1_40.SuppressSelectOnFocus = false;
            this._Text1_40.TabIndex = 84;
            this._Text1_40.Tag = "";
            this._Text1_40.Text = "Total";
            this._Text1_40.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this._Text1_40.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_40.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_40.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_40.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_40.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // _Text1_44
            // 
            this._Text1_44.AcceptsReturn = true;
            this._Text1_44.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_44.DataChanged = true;
            this._Text1_44.DataField = "acpinv.invttl";
            this._Text1_44.Enabled = false;
            this._Text1_44.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_44.HasChangeHistory = false;
            this._Text1_44.HasSecurity = false;
            this._Text1_44.HideCaret = false;
            this._Text1_44.IsGridTextBox = false;
            this._Text1_44.KillF7Default = false;
            this._Text1_44.Location = new System.Drawing.Point(668, 28);
            this._Text1_44.MaximumSize = new System.Drawing.Size(125, 23);
            this._Text1_44.MaxLength = 0;
            this._Text1_44.MinimumSize = new System.Drawing.Size(50, 23);
            this._Text1_44.Name = "_Text1_44";
            this._Text1_44.ReadOnly = true;
            this._Text1_44.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_44.SelectTextOnEnter = true;
            this._Text1_44.Size = new System.Drawing.Size(100, 23);
            this._Text1_44.SuppressMessages = false;
            this._Text1_44.SuppressSelectOnFocus = false;
            this._Text1_44.TabIndex = 79;
            this._Text1_44.TabStop = false;
            this._Text1_44.Tag = "";
            this._Text1_44.Text = "Invoice Total";
            this._Text1_44.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this._Text1_44.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_44.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_44.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_44.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_44.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // _Text1_46
            // 
            this._Text1_46.AcceptsReturn = true;
            this._Text1_46.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_46.DataChanged = true;
            this._Text1_46.DataField = "acpinv.rcpamt";
            this._Text1_46.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_46.HasChangeHistory = false;
            this._Text1_46.HasSecurity = false;
            this._Text1_46.HideCaret = false;
            this._Text1_46.IsGridTextBox = false;
            this._Text1_46.KillF7Default = false;
            this._Text1_46.Location = new System.Drawing.Point(62, 97);
            this._Text1_46.MaxLength = 0;
            this._Text1_46.Multiline = true;
            this._Text1_46.Name = "_Text1_46";
            this._Text1_46.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_46.SelectTextOnEnter = true;
            this._Text1_46.Size = new System.Drawing.Size(40, 15);
            this._Text1_46.SuppressMessages = false;
            this._Text1_46.SuppressSelectOnFocus = false;
            this._Text1_46.TabIndex = 100;
            this._Text1_46.TabStop = false;
            this._Text1_46.Tag = "ND";
            this._Text1_46.Text = "RITC(Not visible)";
            this._Text1_46.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_46.Visible = false;
            // 
            // _Text1_47
            // 
            this._Text1_47.AcceptsReturn = true;
            this._Text1_47.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_47.DataChanged = true;
            this._Text1_47.DataField = "mscfld.ttlchg";
            this._Text1_47.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_47.HasChangeHistory = false;
            this._Text1_47.HasSecurity = false;
            this._Text1_47.HideCaret = false;
            this._Text1_47.IsGridTextBox = false;
            this._Text1_47.KillF7Default = false;
            this._Text1_47.Location = new System.Drawing.Point(510, 276);
            this._Text1_47.MaximumSize = new System.Drawing.Size(156, 23);
            this._Text1_47.MaxLength = 0;
            this._Text1_47.MinimumSize = new System.Drawing.Size(56, 23);
            this._Text1_47.Name = "_Text1_47";
            this._Text1_47.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_47.SelectTextOnEnter = true;
            this._Text1_47.Size = new System.Drawing.Size(106, 23);
            this._Text1_47.SuppressMessages = false;
            this._Text1_47.SuppressSelectOnFocus = false;
            this._Text1_47.TabIndex = 16;
            this._Text1_47.Tag = " ";
            this._Text1_47.Text = "Total Charge";
            this._Text1_47.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this._Text1_47.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_47.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_47.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_47.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_47.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // ImportantNotes
            // 
            this.ImportantNotes.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.ImportantNotes.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.ImportantNotes.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ImportantNotes.IsImportantNote = true;
            this.ImportantNotes.Location = new System.Drawing.Point(524, 60);
            this.ImportantNotes.Name = "ImportantNotes";
            this.ImportantNotes.Size = new System.Drawing.Size(244, 120);
            this.ImportantNotes.TabIndex = 190;
            this.ImportantNotes.TabStop = false;
            this.ImportantNotes.Visible = false;
            this.ImportantNotes.VisibleChanged += new System.EventHandler(this.ImportantNotes_VisibleChanged);
            // 
            // Frm4_7_3
            // 
            this.AllowDrop = true;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.ClientSize = new System.Drawing.Size(779, 566);
            this.Controls.Add(this.ImportantNotes);
            this.Controls.Add(this._Text1_45);
            this.Controls.Add(this._Text1_46);
            this.Controls.Add(this.mbToolBar1);
            this.Controls.Add(this.chkPrintReceiptOnSave);
            this.Controls.Add(this._Cmb_Lst_3);
            this.Controls.Add(this._Btn_Gtx_1);
            this.Controls.Add(this.Text2);
            this.Controls.Add(this.Grid1);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this._Cmb_Lst_5);
            this.Controls.Add(this.Frame_Total);
            this.Controls.Add(this.StatusBar1);
            this.Controls.Add(this._Text1_33);
            this.Controls.Add(this._Btn_Sht_0);
            this.Controls.Add(this._Btn_Wnd_0);
            this.Controls.Add(this.MainMenu1);
            this.Controls.Add(this.Calculate);
            this.Controls.Add(this._Text1_7);
            this.Controls.Add(this._Text1_3);
            this.Controls.Add(this.cmbCreditCard);
            this.Controls.Add(this.cmbCardIssuer);
            this.Controls.Add(this._Text1_18);
            this.Controls.Add(this._Text1_17);
            this.Controls.Add(this._Text1_8);
            this.Controls.Add(this._Text1_6);
            this.Controls.Add(this._Text1_2);
            this.Controls.Add(this._Text1_1);
            this.Controls.Add(this._Text1_47);
            this.Controls.Add(this._Text1_15);
            this.Controls.Add(this.Frame_Total_Canada);
            this.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.HelpContextID = 18003;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Location = new System.Drawing.Point(9, 47);
            this.MinimumSize = new System.Drawing.Size(700, 516);
            this.Name = "Frm4_7_3";
            this.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Tag = "Frm4_7_3";
            this.Text = "4-7-3 Credit Card Receipts";
            this.Activated += new System.EventHandler(this.Frm4_7_3_Activated);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Frm4_7_3_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.Frm4_7_3_FormClosed);
            this.Load += new System.EventHandler(this.Frm4_7_3_Load);
            this.Shown += new System.EventHandler(this.Frm4_7_3_Shown);
            this.DragDrop += new System.Windows.Forms.DragEventHandler(this.Frm4_7_3_DragDrop);
            this.DragEnter += new System.Windows.Forms.DragEventHandler(this.Frm4_7_3_DragEnter);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Frm4_7_3_KeyDown);
            this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Frm4_7_3_KeyPress);
            this.Resize += new System.EventHandler(this.Frm4_7_3_Resize);
            this.MainMenu1.ResumeLayout(false);
            this.MainMenu1.PerformLayout();
            this.Frame_Total.ResumeLayout(false);
            this.Frame_Total.PerformLayout();
            this.StatusBar1.ResumeLayout(false);
            this.StatusBar1.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.Frame_Total_Canada.ResumeLayout(false);
            this.Frame_Total_Canada.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #region MasterBuilder Designer Generated Fields
        public System.Windows.Forms.Button Ctc_Btn;
        public ZalriRix.MasterBuilder.CodePort.Controls.VbxPanel Frame_Total;
        public System.Windows.Forms.ToolStripMenuItem Mnu_Equipment;
        public System.Windows.Forms.StatusStrip StatusBar1;
        private System.Windows.Forms.ToolStripStatusLabel StatuBar1;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel_GridSum;
        public ZalriRix.MasterBuilder.CodePort.Controls.VbxComboBox cmbCreditCard;
        public System.Windows.Forms.GroupBox groupBox1;
        public ZalriRix.MasterBuilder.UIManagement.MBGrid Grid1;
        public ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox Text2;
        public ZalriRix.MasterBuilder.CodePort.Controls.VbxComboBox cmbCardIssuer;
        public ZalriRix.MasterBuilder.CodePort.Controls.VbxCheckBox chkPrintReceiptOnSave;
        public System.Windows.Forms.ToolStripMenuItem Mnu_UseTaxExpenseAccountForInventory;
        public ZalriRix.MasterBuilder.CodePort.Controls.VbxPanel Frame_Total_Canada;
        public System.Windows.Forms.ToolStripMenuItem Mnu_ViewSecurity;
        public System.Windows.Forms.Button RefreshGridFromPO;
        private System.Windows.Forms.Label lblTotalCharge;
        #endregion
    }
}
#pragma warning restore 1591
