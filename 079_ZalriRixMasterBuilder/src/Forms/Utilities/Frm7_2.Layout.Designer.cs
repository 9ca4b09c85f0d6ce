namespace ZalriRix.MasterBuilder.Forms.Utilities
{
    internal partial class Frm7_2 : ZalriRix.MasterBuilder.CodePort.Controls.VbxForm
    {
        [System.Diagnostics.DebuggerStepThrough]
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.ToolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this._Qry_Btn_1 = new System.Windows.Forms.Button();
            this._Btn_Wnd_0 = new System.Windows.Forms.Button();
            this._Btn_Sht_0 = new System.Windows.Forms.Button();
            this.btnValidateMerchant = new System.Windows.Forms.Button();
            this.pnlOptionButtons = new System.Windows.Forms.Panel();
            this.mbToolBar1 = new ZalriRix.MasterBuilder.CodePort.Controls.MBToolBar();
            this.SSTab1 = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.panel11 = new System.Windows.Forms.Panel();
            this.cmbPolicyOriginCode = new ZalriRix.MasterBuilder.CodePort.Controls.VbxComboBox();
            this._Text1_37 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Text1_27 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Text1_15 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Text1_5 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Text1_0 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Text1_6 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Text1_39 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Text1_8 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Text1_18 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Text1_10 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Text1_38 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Text1_4 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Text1_9 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Text1_2 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this.Combo1 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxComboBox();
            this._Text1_3 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Text1_7 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Text1_1 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.panel12 = new System.Windows.Forms.Panel();
            this.grpboxCompanyBankInfo = new System.Windows.Forms.GroupBox();
            this._Text1_11 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Text1_12 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this.ActTyp = new ZalriRix.MasterBuilder.CodePort.Controls.VbxComboBox();
            this.grpboxACHOptions = new System.Windows.Forms.GroupBox();
            this.panel5 = new System.Windows.Forms.Panel();
            this.radioDestinationName2 = new System.Windows.Forms.RadioButton();
            this.radioDestinationName1 = new System.Windows.Forms.RadioButton();
            this.label5 = new System.Windows.Forms.Label();
            this.panel6 = new System.Windows.Forms.Panel();
            this.radioOriginRouting2 = new System.Windows.Forms.RadioButton();
            this.radioOriginRouting1 = new System.Windows.Forms.RadioButton();
            this.label8 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.cmbIdCodeDesignator = new ZalriRix.MasterBuilder.CodePort.Controls.VbxComboBox();
            this._Check1_1 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxCheckBox();
            this._Check1_2 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxCheckBox();
            this._Check1_3 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxCheckBox();
            this._Text1_22 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Text1_21 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Text1_23 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.radioOriginName2 = new System.Windows.Forms.RadioButton();
            this.radioOriginName1 = new System.Windows.Forms.RadioButton();
            this.panel7 = new System.Windows.Forms.Panel();
            this.radioDestinationRouting1 = new System.Windows.Forms.RadioButton();
            this.radioDestinationRouting2 = new System.Windows.Forms.RadioButton();
            this.canadaPayroll = new System.Windows.Forms.TabPage();
            this.panel14 = new System.Windows.Forms.Panel();
            this.groupBox7 = new System.Windows.Forms.GroupBox();
            this._Text1_50 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Text1_51 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this.groupBox8 = new System.Windows.Forms.GroupBox();
            this._Text1_62 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this.groupBox9 = new System.Windows.Forms.GroupBox();
            this._Text1_55 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Text1_56 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Text1_57 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this.groupBox10 = new System.Windows.Forms.GroupBox();
            this._Text1_52 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Text1_53 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Text1_54 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this.label12 = new System.Windows.Forms.Label();
            this._Check1_11 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxCheckBox();
            this._Check1_12 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxCheckBox();
            this.tabPage4 = new System.Windows.Forms.TabPage();
            this.panel2 = new System.Windows.Forms.Panel();
            this._Text1_30 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this._Text1_25 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Text1_24 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this.ActTypVnd = new ZalriRix.MasterBuilder.CodePort.Controls.VbxComboBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.panel3 = new System.Windows.Forms.Panel();
            this.radioDestinationNameVendor2 = new System.Windows.Forms.RadioButton();
            this.radioDestinationNameVendor1 = new System.Windows.Forms.RadioButton();
            this.label3 = new System.Windows.Forms.Label();
            this.panel4 = new System.Windows.Forms.Panel();
            this.radioOriginRoutingVendor2 = new System.Windows.Forms.RadioButton();
            this.radioOriginRoutingVendor1 = new System.Windows.Forms.RadioButton();
            this.label4 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.cmbIdCodeDesignatorVendor = new ZalriRix.MasterBuilder.CodePort.Controls.VbxComboBox();
            this._Check1_7 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxCheckBox();
            this._Check1_6 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxCheckBox();
            this._Check1_8 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxCheckBox();
            this._Text1_29 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Text1_28 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Text1_26 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this.panel8 = new System.Windows.Forms.Panel();
            this.radioOriginNameVendor2 = new System.Windows.Forms.RadioButton();
            this.radioOriginNameVendor1 = new System.Windows.Forms.RadioButton();
            this.panel9 = new System.Windows.Forms.Panel();
            this.radioDestinationRoutingVendor1 = new System.Windows.Forms.RadioButton();
            this.radioDestinationRoutingVendor2 = new System.Windows.Forms.RadioButton();
            this.canadaVendorEFT = new System.Windows.Forms.TabPage();
            this.panel10 = new System.Windows.Forms.Panel();
            this._Text1_48 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this._Text1_40 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Text1_41 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this._Text1_63 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this.groupBox6 = new System.Windows.Forms.GroupBox();
            this._Text1_45 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Text1_46 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Text1_47 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this.groupBox5 = new System.Windows.Forms.GroupBox();
            this._Text1_42 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Text1_43 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Text1_44 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this.label11 = new System.Windows.Forms.Label();
            this._Check1_9 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxCheckBox();
            this._Check1_10 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxCheckBox();
            this.creditCard = new System.Windows.Forms.TabPage();
            this.panel15 = new System.Windows.Forms.Panel();
            this.lnkWhatIsVault = new System.Windows.Forms.LinkLabel();
            this._Check1_13 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxCheckBox();
            this._Text1_61 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this.groupBox11 = new System.Windows.Forms.GroupBox();
            this._Text1_58 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Text1_59 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this.tabPage3 = new System.Windows.Forms.TabPage();
            this.panel13 = new System.Windows.Forms.Panel();
            this.Shape3 = new System.Windows.Forms.GroupBox();
            this._Check1_5 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxCheckBox();
            this._Text1_14 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Check1_4 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxCheckBox();
            this._Text1_13 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this.Shape5 = new System.Windows.Forms.GroupBox();
            this._Text1_16 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this.StatusBar1 = new System.Windows.Forms.StatusStrip();
            this.StatuBar1 = new System.Windows.Forms.ToolStripStatusLabel();
            this.MainMenu1 = new System.Windows.Forms.MenuStrip();
            this.Mnu_File = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_Save = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.Mnu_Exit = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_Edit = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_Notes = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_Options = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_StateId = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.Mnu_UseAlternateDateFormat = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuSetAsCompanyArchive = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_Help = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_Context = new System.Windows.Forms.ToolStripMenuItem();
            this.pnlOptionButtons.SuspendLayout();
            this.SSTab1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.panel11.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.panel12.SuspendLayout();
            this.grpboxCompanyBankInfo.SuspendLayout();
            this.grpboxACHOptions.SuspendLayout();
            this.panel5.SuspendLayout();
            this.panel6.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panel7.SuspendLayout();
            this.canadaPayroll.SuspendLayout();
            this.panel14.SuspendLayout();
            this.groupBox7.SuspendLayout();
            this.groupBox8.SuspendLayout();
            this.groupBox9.SuspendLayout();
            this.groupBox10.SuspendLayout();
            this.tabPage4.SuspendLayout();
            this.panel2.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.panel3.SuspendLayout();
            this.panel4.SuspendLayout();
            this.panel8.SuspendLayout();
            this.panel9.SuspendLayout();
            this.canadaVendorEFT.SuspendLayout();
            this.panel10.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.groupBox6.SuspendLayout();
            this.groupBox5.SuspendLayout();
            this.creditCard.SuspendLayout();
            this.panel15.SuspendLayout();
            this.groupBox11.SuspendLayout();
            this.tabPage3.SuspendLayout();
            this.panel13.SuspendLayout();
            this.Shape3.SuspendLayout();
            this.Shape5.SuspendLayout();
            this.StatusBar1.SuspendLayout();
            this.MainMenu1.SuspendLayout();
            this.SuspendLayout();
            // 
            // _Qry_Btn_1
            // 
            this._Qry_Btn_1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this._Qry_Btn_1.BackColor = System.Drawing.SystemColors.Control;
            this._Qry_Btn_1.Cursor = System.Windows.Forms.Cursors.Default;
            this._Qry_Btn_1.ForeColor = System.Drawing.SystemColors.ControlText;
            this._Qry_Btn_1.Location = new System.Drawing.Point(3, 3);
            this._Qry_Btn_1.Name = "_Qry_Btn_1";
            this._Qry_Btn_1.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Qry_Btn_1.Size = new System.Drawing.Size(100, 25);
            this._Qry_Btn_1.TabIndex = 50;
            this._Qry_Btn_1.TabStop = false;
            this._Qry_Btn_1.Text = "State Tax Id#";
            this.ToolTip1.SetToolTip(this._Qry_Btn_1, "Displays State Tax Id#\'s");
            this._Qry_Btn_1.UseVisualStyleBackColor = true;
            this._Qry_Btn_1.Click += new System.EventHandler(this.Qry_Btn_Click);
            // 
            // _Btn_Wnd_0
            // 
            this._Btn_Wnd_0.BackColor = System.Drawing.SystemColors.Control;
            this._Btn_Wnd_0.Cursor = System.Windows.Forms.Cursors.Default;
            this._Btn_Wnd_0.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
            this._Btn_Wnd_0.FlatAppearance.BorderSize = 0;
            this._Btn_Wnd_0.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.GradientInactiveCaption;
            this._Btn_Wnd_0.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.GradientInactiveCaption;
            this._Btn_Wnd_0.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this._Btn_Wnd_0.ForeColor = System.Drawing.SystemColors.ControlText;
            this._Btn_Wnd_0.Image = global::ZalriRix.MasterBuilder.Properties.Resources.Lookup;
            this._Btn_Wnd_0.Location = new System.Drawing.Point(0, 57);
            this._Btn_Wnd_0.Name = "_Btn_Wnd_0";
            this._Btn_Wnd_0.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Btn_Wnd_0.Size = new System.Drawing.Size(20, 23);
            this._Btn_Wnd_0.TabIndex = 30;
            this._Btn_Wnd_0.TabStop = false;
            this.ToolTip1.SetToolTip(this._Btn_Wnd_0, "Display lookup window");
            this._Btn_Wnd_0.UseVisualStyleBackColor = false;
            this._Btn_Wnd_0.Visible = false;
            this._Btn_Wnd_0.Click += new System.EventHandler(this.Btn_Wnd_Click);
            this._Btn_Wnd_0.Enter += new System.EventHandler(this.Btn_Wnd_Enter);
            this._Btn_Wnd_0.MouseEnter += new System.EventHandler(this.Btn_Wnd_MouseEnter);
            this._Btn_Wnd_0.MouseLeave += new System.EventHandler(this.Btn_Wnd_MouseLeave);
            // 
            // _Btn_Sht_0
            // 
            this._Btn_Sht_0.BackColor = System.Drawing.SystemColors.Control;
            this._Btn_Sht_0.Cursor = System.Windows.Forms.Cursors.Default;
            this._Btn_Sht_0.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
            this._Btn_Sht_0.FlatAppearance.BorderSize = 0;
            this._Btn_Sht_0.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.GradientInactiveCaption;
            this._Btn_Sht_0.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.GradientInactiveCaption;
            this._Btn_Sht_0.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this._Btn_Sht_0.ForeColor = System.Drawing.SystemColors.ControlText;
            this._Btn_Sht_0.Image = global::ZalriRix.MasterBuilder.Properties.Resources.Shortcut;
            this._Btn_Sht_0.Location = new System.Drawing.Point(0, 86);
            this._Btn_Sht_0.Name = "_Btn_Sht_0";
            this._Btn_Sht_0.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Btn_Sht_0.Size = new System.Drawing.Size(20, 23);
            this._Btn_Sht_0.TabIndex = 29;
            this._Btn_Sht_0.TabStop = false;
            this.ToolTip1.SetToolTip(this._Btn_Sht_0, "View/Add records");
            this._Btn_Sht_0.UseVisualStyleBackColor = false;
            this._Btn_Sht_0.Visible = false;
            this._Btn_Sht_0.Click += new System.EventHandler(this.Btn_Sht_Click);
            this._Btn_Sht_0.MouseEnter += new System.EventHandler(this.Btn_Sht_MouseEnter);
            this._Btn_Sht_0.MouseLeave += new System.EventHandler(this.Btn_Sht_MouseLeave);
            // 
            // btnValidateMerchant
            // 
            this.btnValidateMerchant.BackColor = System.Drawing.SystemColors.Control;
            this.btnValidateMerchant.Cursor = System.Windows.Forms.Cursors.Default;
            this.btnValidateMerchant.Enabled = false;
            this.btnValidateMerchant.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnValidateMerchant.Location = new System.Drawing.Point(163, 81);
            this.btnValidateMerchant.Name = "btnValidateMerchant";
            this.btnValidateMerchant.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.btnValidateMerchant.Size = new System.Drawing.Size(167, 25);
            this.btnValidateMerchant.TabIndex = 57;
            this.btnValidateMerchant.TabStop = false;
            this.btnValidateMerchant.Text = "Validate Credentials";
            this.ToolTip1.SetToolTip(this.btnValidateMerchant, "Submit the credentials to Sage Payment Solutions for validation");
            this.btnValidateMerchant.UseVisualStyleBackColor = true;
            this.btnValidateMerchant.Click += new System.EventHandler(this.btnValidateMerchant_Click);
            // 
            // pnlOptionButtons
            // 
            this.pnlOptionButtons.BackColor = System.Drawing.SystemColors.GradientInactiveCaption;
            this.pnlOptionButtons.Controls.Add(this._Qry_Btn_1);
            this.pnlOptionButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlOptionButtons.Location = new System.Drawing.Point(0, 512);
            this.pnlOptionButtons.Name = "pnlOptionButtons";
            this.pnlOptionButtons.Size = new System.Drawing.Size(784, 28);
            this.pnlOptionButtons.TabIndex = 55;
            // 
            // mbToolBar1
            // 
            this.mbToolBar1.BackColor = System.Drawing.SystemColors.GradientInactiveCaption;
            this.mbToolBar1.Dock = System.Windows.Forms.DockStyle.Top;
            this.mbToolBar1.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.mbToolBar1.Location = new System.Drawing.Point(0, 24);
            this.mbToolBar1.Name = "mbToolBar1";
            this.mbToolBar1.Size = new System.Drawing.Size(784, 27);
            this.mbToolBar1.TabIndex = 56;
            this.mbToolBar1.TabStop = false;
            // 
            // SSTab1
            // 
            this.SSTab1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.SSTab1.Controls.Add(this.tabPage1);
            this.SSTab1.Controls.Add(this.tabPage2);
            this.SSTab1.Controls.Add(this.canadaPayroll);
            this.SSTab1.Controls.Add(this.tabPage4);
            this.SSTab1.Controls.Add(this.canadaVendorEFT);
            this.SSTab1.Controls.Add(this.creditCard);
            this.SSTab1.Controls.Add(this.tabPage3);
            this.SSTab1.ItemSize = new System.Drawing.Size(118, 22);
            this.SSTab1.Location = new System.Drawing.Point(12, 60);
            this.SSTab1.Name = "SSTab1";
            this.SSTab1.SelectedIndex = 0;
            this.SSTab1.Size = new System.Drawing.Size(760, 443);
            this.SSTab1.TabIndex = 0;
            this.SSTab1.TabStop = false;
            this.SSTab1.SelectedIndexChanged += new System.EventHandler(this.SSTab1_SelectedIndexChanged);
            // 
            // tabPage1
            // 
            this.tabPage1.BackColor = System.Drawing.Color.Transparent;
            this.tabPage1.Controls.Add(this.panel11);
            this.tabPage1.Location = new System.Drawing.Point(4, 26);
            this.tabPage1.Margin = new System.Windows.Forms.Padding(0);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Size = new System.Drawing.Size(752, 413);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "General Information";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // panel11
            // 
            this.panel11.BackColor = System.Drawing.SystemColors.Control;
            this.panel11.Controls.Add(this.cmbPolicyOriginCode);
            this.panel11.Controls.Add(this._Text1_37);
            this.panel11.Controls.Add(this._Text1_27);
            this.panel11.Controls.Add(this._Text1_15);
            this.panel11.Controls.Add(this._Text1_5);
            this.panel11.Controls.Add(this._Text1_0);
            this.panel11.Controls.Add(this._Text1_6);
            this.panel11.Controls.Add(this._Text1_39);
            this.panel11.Controls.Add(this._Text1_8);
            this.panel11.Controls.Add(this._Text1_18);
            this.panel11.Controls.Add(this._Text1_10);
            this.panel11.Controls.Add(this._Text1_38);
            this.panel11.Controls.Add(this._Text1_4);
            this.panel11.Controls.Add(this._Text1_9);
            this.panel11.Controls.Add(this._Text1_2);
            this.panel11.Controls.Add(this.Combo1);
            this.panel11.Controls.Add(this._Text1_3);
            this.panel11.Controls.Add(this._Text1_7);
            this.panel11.Controls.Add(this._Text1_1);
            this.panel11.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel11.Location = new System.Drawing.Point(0, 0);
            this.panel11.Margin = new System.Windows.Forms.Padding(0);
            this.panel11.Name = "panel11";
            this.panel11.Size = new System.Drawing.Size(752, 413);
            this.panel11.TabIndex = 0;
            // 
            // cmbPolicyOriginCode
            // 
            this.cmbPolicyOriginCode.BackColor = System.Drawing.SystemColors.Window;
            this.cmbPolicyOriginCode.Cursor = System.Windows.Forms.Cursors.Default;
            this.cmbPolicyOriginCode.DataChanged = false;
            this.cmbPolicyOriginCode.DataField = "cmpany.acapoc";
            this.cmbPolicyOriginCode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbPolicyOriginCode.ForeColor = System.Drawing.SystemColors.WindowText;
            this.cmbPolicyOriginCode.Location = new System.Drawing.Point(485, 266);
            this.cmbPolicyOriginCode.Name = "cmbPolicyOriginCode";
            this.cmbPolicyOriginCode.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.cmbPolicyOriginCode.Size = new System.Drawing.Size(200, 23);
            this.cmbPolicyOriginCode.TabIndex = 16;
            this.cmbPolicyOriginCode.Tag = "";
            this.cmbPolicyOriginCode.SelectedIndexChanged += new System.EventHandler(this.cmbPolicyOriginCode_SelectedIndexChanged);
            this.cmbPolicyOriginCode.Click += new System.EventHandler(this.cmbPolicyOriginCode_Click);
            this.cmbPolicyOriginCode.Enter += new System.EventHandler(this.cmbPolicyOriginCode_Enter);
            this.cmbPolicyOriginCode.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.cmbPolicyOriginCode_KeyPress);
            // 
            // _Text1_37
            // 
            this._Text1_37.AcceptsReturn = true;
            this._Text1_37.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this._Text1_37.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_37.DataChanged = true;
            this._Text1_37.DataField = "cmpany.ntetxt";
            this._Text1_37.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_37.HideCaret = false;
            this._Text1_37.KillF7Default = false;
            this._Text1_37.Location = new System.Drawing.Point(6, 30);
            this._Text1_37.MaxLength = 0;
            this._Text1_37.Name = "_Text1_37";
            this._Text1_37.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_37.SelectTextOnEnter = true;
            this._Text1_37.Size = new System.Drawing.Size(109, 23);
            this._Text1_37.SuppressMessages = false;
            this._Text1_37.SuppressSelectOnFocus = false;
            this._Text1_37.TabIndex = 32;
            this._Text1_37.TabStop = false;
            this._Text1_37.Tag = "ND";
            this._Text1_37.Text = "Notes (Invisible)";
            this._Text1_37.Visible = false;
            this._Text1_37.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_37.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_37.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_37.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // _Text1_27
            // 
            this._Text1_27.AcceptsReturn = true;
            this._Text1_27.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_27.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_27.DataChanged = true;
            this._Text1_27.DataField = "cmpany.usrdf2";
            this._Text1_27.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_27.HideCaret = false;
            this._Text1_27.KillF7Default = false;
            this._Text1_27.Location = new System.Drawing.Point(485, 144);
            this._Text1_27.MaxLength = 0;
            this._Text1_27.Name = "_Text1_27";
            this._Text1_27.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_27.SelectTextOnEnter = true;
            this._Text1_27.Size = new System.Drawing.Size(200, 23);
            this._Text1_27.SuppressMessages = false;
            this._Text1_27.SuppressSelectOnFocus = false;
            this._Text1_27.TabIndex = 13;
            this._Text1_27.Tag = " ";
            this._Text1_27.Text = "User Def2";
            this._Text1_27.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_27.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_27.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_27.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // _Text1_15
            // 
            this._Text1_15.AcceptsReturn = true;
            this._Text1_15.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_15.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_15.DataChanged = true;
            this._Text1_15.DataField = "cmpany.usrdf1";
            this._Text1_15.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_15.HideCaret = false;
            this._Text1_15.KillF7Default = false;
            this._Text1_15.Location = new System.Drawing.Point(485, 117);
            this._Text1_15.MaxLength = 0;
            this._Text1_15.Name = "_Text1_15";
            this._Text1_15.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_15.SelectTextOnEnter = true;
            this._Text1_15.Size = new System.Drawing.Size(200, 23);
            this._Text1_15.SuppressMessages = false;
            this._Text1_15.SuppressSelectOnFocus = false;
            this._Text1_15.TabIndex = 12;
            this._Text1_15.Tag = " ";
            this._Text1_15.Text = "UserDef1";
            this._Text1_15.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_15.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_15.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_15.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // _Text1_5
            // 
            this._Text1_5.AcceptsReturn = true;
            this._Text1_5.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_5.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_5.DataChanged = true;
            this._Text1_5.DataField = "cmpany.e_mail";
            this._Text1_5.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_5.HideCaret = false;
            this._Text1_5.KillF7Default = false;
            this._Text1_5.Location = new System.Drawing.Point(139, 211);
            this._Text1_5.MaxLength = 0;
            this._Text1_5.Name = "_Text1_5";
            this._Text1_5.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_5.SelectTextOnEnter = true;
            this._Text1_5.Size = new System.Drawing.Size(200, 23);
            this._Text1_5.SuppressMessages = false;
            this._Text1_5.SuppressSelectOnFocus = false;
            this._Text1_5.TabIndex = 8;
            this._Text1_5.Tag = " ";
            this._Text1_5.Text = "e-mail address";
            this._Text1_5.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_5.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_5.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_5.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // _Text1_0
            // 
            this._Text1_0.AcceptsReturn = true;
            this._Text1_0.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_0.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_0.DataChanged = true;
            this._Text1_0.DataField = "";
            this._Text1_0.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_0.HideCaret = false;
            this._Text1_0.KillF7Default = false;
            this._Text1_0.Location = new System.Drawing.Point(10, 108);
            this._Text1_0.MaxLength = 0;
            this._Text1_0.Name = "_Text1_0";
            this._Text1_0.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_0.SelectTextOnEnter = true;
            this._Text1_0.Size = new System.Drawing.Size(31, 23);
            this._Text1_0.SuppressMessages = false;
            this._Text1_0.SuppressSelectOnFocus = false;
            this._Text1_0.TabIndex = 33;
            this._Text1_0.TabStop = false;
            this._Text1_0.Tag = " ";
            this._Text1_0.Text = "1";
            this._Text1_0.Visible = false;
            this._Text1_0.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_0.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_0.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_0.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // _Text1_6
            // 
            this._Text1_6.AcceptsReturn = true;
            this._Text1_6.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_6.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_6.DataChanged = true;
            this._Text1_6.DataField = "cmpany.faxnum";
            this._Text1_6.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_6.HideCaret = false;
            this._Text1_6.KillF7Default = false;
            this._Text1_6.Location = new System.Drawing.Point(139, 184);
            this._Text1_6.MaxLength = 0;
            this._Text1_6.Name = "_Text1_6";
            this._Text1_6.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_6.SelectTextOnEnter = true;
            this._Text1_6.Size = new System.Drawing.Size(200, 23);
            this._Text1_6.SuppressMessages = false;
            this._Text1_6.SuppressSelectOnFocus = false;
            this._Text1_6.TabIndex = 7;
            this._Text1_6.Tag = " ";
            this._Text1_6.Text = "Fax#";
            this._Text1_6.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_6.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_6.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_6.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // _Text1_39
            // 
            this._Text1_39.AcceptsReturn = true;
            this._Text1_39.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_39.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_39.DataChanged = true;
            this._Text1_39.DataField = "cmpany.licnum";
            this._Text1_39.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_39.HideCaret = false;
            this._Text1_39.KillF7Default = false;
            this._Text1_39.Location = new System.Drawing.Point(485, 22);
            this._Text1_39.MaxLength = 0;
            this._Text1_39.Name = "_Text1_39";
            this._Text1_39.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_39.SelectTextOnEnter = true;
            this._Text1_39.Size = new System.Drawing.Size(200, 23);
            this._Text1_39.SuppressMessages = false;
            this._Text1_39.SuppressSelectOnFocus = false;
            this._Text1_39.TabIndex = 9;
            this._Text1_39.Tag = " ";
            this._Text1_39.Text = "License#";
            this._Text1_39.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_39.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_39.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_39.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // _Text1_8
            // 
            this._Text1_8.AcceptsReturn = true;
            this._Text1_8.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_8.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_8.DataChanged = true;
            this._Text1_8.DataField = "cmpany.phnnum";
            this._Text1_8.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_8.HideCaret = false;
            this._Text1_8.KillF7Default = false;
            this._Text1_8.Location = new System.Drawing.Point(139, 157);
            this._Text1_8.MaxLength = 0;
            this._Text1_8.Name = "_Text1_8";
            this._Text1_8.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_8.SelectTextOnEnter = true;
            this._Text1_8.Size = new System.Drawing.Size(200, 23);
            this._Text1_8.SuppressMessages = false;
            this._Text1_8.SuppressSelectOnFocus = false;
            this._Text1_8.TabIndex = 6;
            this._Text1_8.Tag = " ";
            this._Text1_8.Text = "Phone#";
            this._Text1_8.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_8.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_8.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_8.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // _Text1_18
            // 
            this._Text1_18.AcceptsReturn = true;
            this._Text1_18.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_18.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_18.DataChanged = true;
            this._Text1_18.DataField = "cmpany.rslnum";
            this._Text1_18.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_18.HideCaret = false;
            this._Text1_18.KillF7Default = false;
            this._Text1_18.Location = new System.Drawing.Point(485, 49);
            this._Text1_18.MaxLength = 0;
            this._Text1_18.Name = "_Text1_18";
            this._Text1_18.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_18.SelectTextOnEnter = true;
            this._Text1_18.Size = new System.Drawing.Size(200, 23);
            this._Text1_18.SuppressMessages = false;
            this._Text1_18.SuppressSelectOnFocus = false;
            this._Text1_18.TabIndex = 10;
            this._Text1_18.Tag = " ";
            this._Text1_18.Text = "Resale#";
            this._Text1_18.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_18.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_18.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_18.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // _Text1_10
            // 
            this._Text1_10.AcceptsReturn = true;
            this._Text1_10.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_10.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_10.DataChanged = true;
            this._Text1_10.DataField = "cmpany.state_";
            this._Text1_10.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_10.HideCaret = false;
            this._Text1_10.KillF7Default = false;
            this._Text1_10.Location = new System.Drawing.Point(139, 130);
            this._Text1_10.MaxLength = 0;
            this._Text1_10.Name = "_Text1_10";
            this._Text1_10.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_10.SelectTextOnEnter = true;
            this._Text1_10.Size = new System.Drawing.Size(40, 23);
            this._Text1_10.SuppressMessages = false;
            this._Text1_10.SuppressSelectOnFocus = false;
            this._Text1_10.TabIndex = 4;
            this._Text1_10.Tag = " ";
            this._Text1_10.Text = "Ste";
            this._Text1_10.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_10.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_10.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_10.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // _Text1_38
            // 
            this._Text1_38.AcceptsReturn = true;
            this._Text1_38.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_38.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_38.DataChanged = true;
            this._Text1_38.DataField = "cmpany.fedtax";
            this._Text1_38.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_38.HideCaret = false;
            this._Text1_38.KillF7Default = false;
            this._Text1_38.Location = new System.Drawing.Point(485, 76);
            this._Text1_38.MaxLength = 0;
            this._Text1_38.Name = "_Text1_38";
            this._Text1_38.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_38.SelectTextOnEnter = true;
            this._Text1_38.Size = new System.Drawing.Size(200, 23);
            this._Text1_38.SuppressMessages = false;
            this._Text1_38.SuppressSelectOnFocus = false;
            this._Text1_38.TabIndex = 11;
            this._Text1_38.Tag = " ";
            this._Text1_38.Text = "Fed Tax ID#";
            this._Text1_38.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_38.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_38.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_38.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // _Text1_4
            // 
            this._Text1_4.AcceptsReturn = true;
            this._Text1_4.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_4.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_4.DataChanged = true;
            this._Text1_4.DataField = "cmpany.zipcde";
            this._Text1_4.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_4.HideCaret = false;
            this._Text1_4.KillF7Default = false;
            this._Text1_4.Location = new System.Drawing.Point(249, 130);
            this._Text1_4.MaxLength = 0;
            this._Text1_4.Name = "_Text1_4";
            this._Text1_4.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_4.SelectTextOnEnter = true;
            this._Text1_4.Size = new System.Drawing.Size(90, 23);
            this._Text1_4.SuppressMessages = false;
            this._Text1_4.SuppressSelectOnFocus = false;
            this._Text1_4.TabIndex = 5;
            this._Text1_4.Tag = " ";
            this._Text1_4.Text = "Zip Code";
            this._Text1_4.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_4.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_4.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_4.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // _Text1_9
            // 
            this._Text1_9.AcceptsReturn = true;
            this._Text1_9.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_9.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_9.DataChanged = true;
            this._Text1_9.DataField = "cmpany.rccgrp";
            this._Text1_9.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_9.HideCaret = false;
            this._Text1_9.KillF7Default = false;
            this._Text1_9.Location = new System.Drawing.Point(485, 184);
            this._Text1_9.MaxLength = 0;
            this._Text1_9.Name = "_Text1_9";
            this._Text1_9.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_9.SelectTextOnEnter = true;
            this._Text1_9.Size = new System.Drawing.Size(200, 23);
            this._Text1_9.SuppressMessages = false;
            this._Text1_9.SuppressSelectOnFocus = false;
            this._Text1_9.TabIndex = 14;
            this._Text1_9.Tag = " ";
            this._Text1_9.Text = "Rcc. Trns. Grp";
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
            this._Text1_2.DataField = "cmpany.ctynme";
            this._Text1_2.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_2.HideCaret = false;
            this._Text1_2.KillF7Default = false;
            this._Text1_2.Location = new System.Drawing.Point(139, 103);
            this._Text1_2.MaxLength = 0;
            this._Text1_2.Name = "_Text1_2";
            this._Text1_2.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_2.SelectTextOnEnter = true;
            this._Text1_2.Size = new System.Drawing.Size(200, 23);
            this._Text1_2.SuppressMessages = false;
            this._Text1_2.SuppressSelectOnFocus = false;
            this._Text1_2.TabIndex = 3;
            this._Text1_2.Tag = " ";
            this._Text1_2.Text = "City";
            this._Text1_2.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_2.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_2.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_2.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // Combo1
            // 
            this.Combo1.BackColor = System.Drawing.SystemColors.Window;
            this.Combo1.Cursor = System.Windows.Forms.Cursors.Default;
            this.Combo1.DataChanged = false;
            this.Combo1.DataField = "cmpany.archiv";
            this.Combo1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.Combo1.ForeColor = System.Drawing.SystemColors.WindowText;
            this.Combo1.Location = new System.Drawing.Point(485, 211);
            this.Combo1.Name = "Combo1";
            this.Combo1.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.Combo1.Size = new System.Drawing.Size(200, 23);
            this.Combo1.TabIndex = 15;
            this.Combo1.Tag = "";
            this.Combo1.SelectedIndexChanged += new System.EventHandler(this.combo1_SelectedIndexChanged);
            this.Combo1.Click += new System.EventHandler(this.combo1_Click);
            this.Combo1.Enter += new System.EventHandler(this.Combo1_Enter);
            this.Combo1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Combo1_KeyPress);
            // 
            // _Text1_3
            // 
            this._Text1_3.AcceptsReturn = true;
            this._Text1_3.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_3.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_3.DataChanged = true;
            this._Text1_3.DataField = "cmpany.cmpad2";
            this._Text1_3.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_3.HideCaret = false;
            this._Text1_3.KillF7Default = false;
            this._Text1_3.Location = new System.Drawing.Point(139, 76);
            this._Text1_3.MaxLength = 0;
            this._Text1_3.Name = "_Text1_3";
            this._Text1_3.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_3.SelectTextOnEnter = true;
            this._Text1_3.Size = new System.Drawing.Size(200, 23);
            this._Text1_3.SuppressMessages = false;
            this._Text1_3.SuppressSelectOnFocus = false;
            this._Text1_3.TabIndex = 2;
            this._Text1_3.Tag = " ";
            this._Text1_3.Text = "Address2";
            this._Text1_3.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_3.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_3.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_3.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // _Text1_7
            // 
            this._Text1_7.AcceptsReturn = true;
            this._Text1_7.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_7.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_7.DataChanged = true;
            this._Text1_7.DataField = "cmpany.cmpnme";
            this._Text1_7.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_7.HideCaret = false;
            this._Text1_7.KillF7Default = false;
            this._Text1_7.Location = new System.Drawing.Point(139, 22);
            this._Text1_7.MaxLength = 0;
            this._Text1_7.Name = "_Text1_7";
            this._Text1_7.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_7.SelectTextOnEnter = true;
            this._Text1_7.Size = new System.Drawing.Size(200, 23);
            this._Text1_7.SuppressMessages = false;
            this._Text1_7.SuppressSelectOnFocus = false;
            this._Text1_7.TabIndex = 0;
            this._Text1_7.Tag = " ";
            this._Text1_7.Text = "Name";
            this._Text1_7.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_7.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_7.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_7.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // _Text1_1
            // 
            this._Text1_1.AcceptsReturn = true;
            this._Text1_1.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_1.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_1.DataChanged = true;
            this._Text1_1.DataField = "cmpany.cmpad1";
            this._Text1_1.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_1.HideCaret = false;
            this._Text1_1.KillF7Default = false;
            this._Text1_1.Location = new System.Drawing.Point(139, 49);
            this._Text1_1.MaxLength = 0;
            this._Text1_1.Name = "_Text1_1";
            this._Text1_1.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_1.SelectTextOnEnter = true;
            this._Text1_1.Size = new System.Drawing.Size(200, 23);
            this._Text1_1.SuppressMessages = false;
            this._Text1_1.SuppressSelectOnFocus = false;
            this._Text1_1.TabIndex = 1;
            this._Text1_1.Tag = " ";
            this._Text1_1.Text = "Address1";
            this._Text1_1.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_1.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // tabPage2
            // 
            this.tabPage2.BackColor = System.Drawing.Color.Transparent;
            this.tabPage2.Controls.Add(this.panel12);
            this.tabPage2.Location = new System.Drawing.Point(4, 26);
            this.tabPage2.Margin = new System.Windows.Forms.Padding(0);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Size = new System.Drawing.Size(752, 413);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "Payroll Direct Deposit Setup";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // panel12
            // 
            this.panel12.BackColor = System.Drawing.SystemColors.Control;
            this.panel12.Controls.Add(this.grpboxCompanyBankInfo);
            this.panel12.Controls.Add(this.grpboxACHOptions);
            this.panel12.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel12.Location = new System.Drawing.Point(0, 0);
            this.panel12.Margin = new System.Windows.Forms.Padding(0);
            this.panel12.Name = "panel12";
            this.panel12.Size = new System.Drawing.Size(752, 413);
            this.panel12.TabIndex = 16;
            // 
            // grpboxCompanyBankInfo
            // 
            this.grpboxCompanyBankInfo.Controls.Add(this._Text1_11);
            this.grpboxCompanyBankInfo.Controls.Add(this._Text1_12);
            this.grpboxCompanyBankInfo.Controls.Add(this.ActTyp);
            this.grpboxCompanyBankInfo.ForeColor = System.Drawing.SystemColors.ControlText;
            this.grpboxCompanyBankInfo.Location = new System.Drawing.Point(20, 14);
            this.grpboxCompanyBankInfo.Name = "grpboxCompanyBankInfo";
            this.grpboxCompanyBankInfo.Size = new System.Drawing.Size(350, 120);
            this.grpboxCompanyBankInfo.TabIndex = 16;
            this.grpboxCompanyBankInfo.TabStop = false;
            this.grpboxCompanyBankInfo.Text = "Company bank information for direct deposit";
            // 
            // _Text1_11
            // 
            this._Text1_11.AcceptsReturn = true;
            this._Text1_11.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_11.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_11.DataChanged = true;
            this._Text1_11.DataField = "cmpany.bnkact";
            this._Text1_11.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_11.HideCaret = false;
            this._Text1_11.KillF7Default = false;
            this._Text1_11.Location = new System.Drawing.Point(163, 54);
            this._Text1_11.MaxLength = 0;
            this._Text1_11.Name = "_Text1_11";
            this._Text1_11.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_11.SelectTextOnEnter = true;
            this._Text1_11.Size = new System.Drawing.Size(167, 23);
            this._Text1_11.SuppressMessages = false;
            this._Text1_11.SuppressSelectOnFocus = false;
            this._Text1_11.TabIndex = 17;
            this._Text1_11.Tag = " ";
            this._Text1_11.Text = "Account Number";
            this._Text1_11.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_11.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_11.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_11.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // _Text1_12
            // 
            this._Text1_12.AcceptsReturn = true;
            this._Text1_12.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_12.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_12.DataChanged = true;
            this._Text1_12.DataField = "cmpany.rtnmbr";
            this._Text1_12.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_12.HideCaret = false;
            this._Text1_12.KillF7Default = false;
            this._Text1_12.Location = new System.Drawing.Point(163, 27);
            this._Text1_12.MaxLength = 0;
            this._Text1_12.Name = "_Text1_12";
            this._Text1_12.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_12.SelectTextOnEnter = true;
            this._Text1_12.Size = new System.Drawing.Size(167, 23);
            this._Text1_12.SuppressMessages = false;
            this._Text1_12.SuppressSelectOnFocus = false;
            this._Text1_12.TabIndex = 16;
            this._Text1_12.Tag = " ";
            this._Text1_12.Text = "Routing Nbr";
            this._Text1_12.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_12.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_12.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_12.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // ActTyp
            // 
            this.ActTyp.BackColor = System.Drawing.SystemColors.Window;
            this.ActTyp.Cursor = System.Windows.Forms.Cursors.Default;
            this.ActTyp.DataChanged = false;
            this.ActTyp.DataField = "cmpany.acttyp";
            this.ActTyp.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ActTyp.ForeColor = System.Drawing.SystemColors.WindowText;
            this.ActTyp.Location = new System.Drawing.Point(163, 81);
            this.ActTyp.Name = "ActTyp";
            this.ActTyp.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.ActTyp.Size = new System.Drawing.Size(167, 23);
            this.ActTyp.TabIndex = 18;
            this.ActTyp.Tag = "";
            this.ActTyp.SelectedIndexChanged += new System.EventHandler(this.ActTyp_SelectedIndexChanged);
            this.ActTyp.Click += new System.EventHandler(this.ActTyp_Click);
            this.ActTyp.Enter += new System.EventHandler(this.ActTyp_Enter);
            this.ActTyp.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ActTyp_KeyDown);
            this.ActTyp.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.ActTyp_KeyPress);
            // 
            // grpboxACHOptions
            // 
            this.grpboxACHOptions.BackColor = System.Drawing.SystemColors.Control;
            this.grpboxACHOptions.Controls.Add(this.panel5);
            this.grpboxACHOptions.Controls.Add(this.label5);
            this.grpboxACHOptions.Controls.Add(this.panel6);
            this.grpboxACHOptions.Controls.Add(this.label8);
            this.grpboxACHOptions.Controls.Add(this.label7);
            this.grpboxACHOptions.Controls.Add(this.label2);
            this.grpboxACHOptions.Controls.Add(this.label1);
            this.grpboxACHOptions.Controls.Add(this.cmbIdCodeDesignator);
            this.grpboxACHOptions.Controls.Add(this._Check1_1);
            this.grpboxACHOptions.Controls.Add(this._Check1_2);
            this.grpboxACHOptions.Controls.Add(this._Check1_3);
            this.grpboxACHOptions.Controls.Add(this._Text1_22);
            this.grpboxACHOptions.Controls.Add(this._Text1_21);
            this.grpboxACHOptions.Controls.Add(this._Text1_23);
            this.grpboxACHOptions.Controls.Add(this.panel1);
            this.grpboxACHOptions.Controls.Add(this.panel7);
            this.grpboxACHOptions.ForeColor = System.Drawing.SystemColors.ControlText;
            this.grpboxACHOptions.Location = new System.Drawing.Point(20, 146);
            this.grpboxACHOptions.Name = "grpboxACHOptions";
            this.grpboxACHOptions.Size = new System.Drawing.Size(713, 254);
            this.grpboxACHOptions.TabIndex = 19;
            this.grpboxACHOptions.TabStop = false;
            this.grpboxACHOptions.Text = "Options for direct deposit ACH file";
            // 
            // panel5
            // 
            this.panel5.Controls.Add(this.radioDestinationName2);
            this.panel5.Controls.Add(this.radioDestinationName1);
            this.panel5.Location = new System.Drawing.Point(383, 105);
            this.panel5.Name = "panel5";
            this.panel5.Size = new System.Drawing.Size(325, 23);
            this.panel5.TabIndex = 29;
            // 
            // radioDestinationName2
            // 
            this.radioDestinationName2.AutoSize = true;
            this.radioDestinationName2.Location = new System.Drawing.Point(161, 3);
            this.radioDestinationName2.Name = "radioDestinationName2";
            this.radioDestinationName2.Size = new System.Drawing.Size(149, 19);
            this.radioDestinationName2.TabIndex = 30;
            this.radioDestinationName2.Text = "Destination Bank Name";
            this.radioDestinationName2.UseVisualStyleBackColor = true;
            this.radioDestinationName2.CheckedChanged += new System.EventHandler(this.radioButton_CheckedChanged);
            this.radioDestinationName2.Enter += new System.EventHandler(this.radioButton_Enter);
            // 
            // radioDestinationName1
            // 
            this.radioDestinationName1.AutoSize = true;
            this.radioDestinationName1.Checked = true;
            this.radioDestinationName1.Location = new System.Drawing.Point(8, 3);
            this.radioDestinationName1.Name = "radioDestinationName1";
            this.radioDestinationName1.Size = new System.Drawing.Size(54, 19);
            this.radioDestinationName1.TabIndex = 29;
            this.radioDestinationName1.TabStop = true;
            this.radioDestinationName1.Text = "blank";
            this.radioDestinationName1.UseVisualStyleBackColor = true;
            this.radioDestinationName1.CheckedChanged += new System.EventHandler(this.radioButton_CheckedChanged);
            this.radioDestinationName1.Enter += new System.EventHandler(this.radioButton_Enter);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(141, 152);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(131, 15);
            this.label5.TabIndex = 4;
            this.label5.Text = "File formatting options:";
            // 
            // panel6
            // 
            this.panel6.Controls.Add(this.radioOriginRouting2);
            this.panel6.Controls.Add(this.radioOriginRouting1);
            this.panel6.Location = new System.Drawing.Point(382, 161);
            this.panel6.Name = "panel6";
            this.panel6.Size = new System.Drawing.Size(325, 23);
            this.panel6.TabIndex = 31;
            // 
            // radioOriginRouting2
            // 
            this.radioOriginRouting2.AutoSize = true;
            this.radioOriginRouting2.Location = new System.Drawing.Point(161, 3);
            this.radioOriginRouting2.Name = "radioOriginRouting2";
            this.radioOriginRouting2.Size = new System.Drawing.Size(98, 19);
            this.radioOriginRouting2.TabIndex = 32;
            this.radioOriginRouting2.Text = "your routing#";
            this.radioOriginRouting2.UseVisualStyleBackColor = true;
            this.radioOriginRouting2.CheckedChanged += new System.EventHandler(this.radioButton_CheckedChanged);
            this.radioOriginRouting2.Enter += new System.EventHandler(this.radioButton_Enter);
            // 
            // radioOriginRouting1
            // 
            this.radioOriginRouting1.AutoSize = true;
            this.radioOriginRouting1.Checked = true;
            this.radioOriginRouting1.Location = new System.Drawing.Point(8, 3);
            this.radioOriginRouting1.Name = "radioOriginRouting1";
            this.radioOriginRouting1.Size = new System.Drawing.Size(129, 19);
            this.radioOriginRouting1.TabIndex = 31;
            this.radioOriginRouting1.TabStop = true;
            this.radioOriginRouting1.Text = "your company FEIN";
            this.radioOriginRouting1.UseVisualStyleBackColor = true;
            this.radioOriginRouting1.CheckedChanged += new System.EventHandler(this.radioButton_CheckedChanged);
            this.radioOriginRouting1.Enter += new System.EventHandler(this.radioButton_Enter);
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(369, 198);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(288, 15);
            this.label8.TabIndex = 14;
            this.label8.Text = "For \'Immediate Destination\' in file header record, use:";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(369, 143);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(261, 15);
            this.label7.TabIndex = 12;
            this.label7.Text = "For \'Immediate Origin\' in file header record, use:";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(369, 87);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(323, 15);
            this.label2.TabIndex = 10;
            this.label2.Text = "For \'Immediate Destination Name\' in file header record, use:";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(369, 30);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(296, 15);
            this.label1.TabIndex = 8;
            this.label1.Text = "For \'Immediate Origin Name\' in file header record, use:";
            // 
            // cmbIdCodeDesignator
            // 
            this.cmbIdCodeDesignator.BackColor = System.Drawing.SystemColors.Window;
            this.cmbIdCodeDesignator.Cursor = System.Windows.Forms.Cursors.Default;
            this.cmbIdCodeDesignator.DataChanged = false;
            this.cmbIdCodeDesignator.DataField = "cmpany.idcode";
            this.cmbIdCodeDesignator.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbIdCodeDesignator.ForeColor = System.Drawing.SystemColors.WindowText;
            this.cmbIdCodeDesignator.Items.AddRange(new object[] {
            "blank",
            "1",
            "2",
            "3",
            "4",
            "5",
            "6",
            "7",
            "8",
            "9"});
            this.cmbIdCodeDesignator.Location = new System.Drawing.Point(163, 108);
            this.cmbIdCodeDesignator.MaxDropDownItems = 10;
            this.cmbIdCodeDesignator.Name = "cmbIdCodeDesignator";
            this.cmbIdCodeDesignator.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.cmbIdCodeDesignator.Size = new System.Drawing.Size(167, 23);
            this.cmbIdCodeDesignator.TabIndex = 23;
            this.cmbIdCodeDesignator.Tag = "";
            this.cmbIdCodeDesignator.SelectedIndexChanged += new System.EventHandler(this.cmbIdCodeDesignator_SelectedIndexChanged);
            this.cmbIdCodeDesignator.Click += new System.EventHandler(this.cmbIdCodeDesignator_Click);
            this.cmbIdCodeDesignator.Enter += new System.EventHandler(this.cmbIdCodeDesignator_Enter);
            this.cmbIdCodeDesignator.KeyDown += new System.Windows.Forms.KeyEventHandler(this.cmbIdCodeDesignator_KeyDown);
            this.cmbIdCodeDesignator.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.cmbIdCodeDesignator_KeyPress);
            // 
            // _Check1_1
            // 
            this._Check1_1.AutoSize = true;
            this._Check1_1.BackColor = System.Drawing.SystemColors.Control;
            this._Check1_1.Cursor = System.Windows.Forms.Cursors.Default;
            this._Check1_1.DataChanged = false;
            this._Check1_1.DataField = "cmpany.hrdrtn";
            this._Check1_1.ForeColor = System.Drawing.SystemColors.ControlText;
            this._Check1_1.Location = new System.Drawing.Point(163, 197);
            this._Check1_1.Name = "_Check1_1";
            this._Check1_1.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Check1_1.Size = new System.Drawing.Size(174, 19);
            this._Check1_1.TabIndex = 25;
            this._Check1_1.Tag = "";
            this._Check1_1.Text = "Include optional hard return";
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
            this._Check1_2.DataField = "cmpany.cmpdbt";
            this._Check1_2.ForeColor = System.Drawing.SystemColors.ControlText;
            this._Check1_2.Location = new System.Drawing.Point(163, 174);
            this._Check1_2.Name = "_Check1_2";
            this._Check1_2.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Check1_2.Size = new System.Drawing.Size(170, 19);
            this._Check1_2.TabIndex = 24;
            this._Check1_2.Tag = "";
            this._Check1_2.Text = "Include company debit line";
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
            this._Check1_3.DataField = "cmpany.filbch";
            this._Check1_3.ForeColor = System.Drawing.SystemColors.ControlText;
            this._Check1_3.Location = new System.Drawing.Point(163, 220);
            this._Check1_3.Name = "_Check1_3";
            this._Check1_3.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Check1_3.Size = new System.Drawing.Size(147, 19);
            this._Check1_3.TabIndex = 26;
            this._Check1_3.Tag = "";
            this._Check1_3.Text = "Include optional \"9\" fill";
            this._Check1_3.UseVisualStyleBackColor = false;
            this._Check1_3.CheckStateChanged += new System.EventHandler(this.Check1_CheckStateChanged);
            this._Check1_3.Click += new System.EventHandler(this.Check1_Click);
            this._Check1_3.Enter += new System.EventHandler(this.Check1_Enter);
            this._Check1_3.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Check1_KeyDown);
            this._Check1_3.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Check1_KeyPress);
            // 
            // _Text1_22
            // 
            this._Text1_22.AcceptsReturn = true;
            this._Text1_22.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_22.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_22.DataChanged = true;
            this._Text1_22.DataField = "cmpany.optrtg";
            this._Text1_22.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_22.HideCaret = false;
            this._Text1_22.KillF7Default = false;
            this._Text1_22.Location = new System.Drawing.Point(163, 81);
            this._Text1_22.MaxLength = 0;
            this._Text1_22.Name = "_Text1_22";
            this._Text1_22.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_22.SelectTextOnEnter = true;
            this._Text1_22.Size = new System.Drawing.Size(167, 23);
            this._Text1_22.SuppressMessages = false;
            this._Text1_22.SuppressSelectOnFocus = false;
            this._Text1_22.TabIndex = 22;
            this._Text1_22.Tag = " ";
            this._Text1_22.Text = "Optional Routing#";
            this._Text1_22.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_22.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_22.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_22.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // _Text1_21
            // 
            this._Text1_21.AcceptsReturn = true;
            this._Text1_21.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_21.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_21.DataChanged = true;
            this._Text1_21.DataField = "cmpany.dstbnk";
            this._Text1_21.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_21.HideCaret = false;
            this._Text1_21.KillF7Default = false;
            this._Text1_21.Location = new System.Drawing.Point(163, 54);
            this._Text1_21.MaxLength = 0;
            this._Text1_21.Name = "_Text1_21";
            this._Text1_21.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_21.SelectTextOnEnter = true;
            this._Text1_21.Size = new System.Drawing.Size(167, 23);
            this._Text1_21.SuppressMessages = false;
            this._Text1_21.SuppressSelectOnFocus = false;
            this._Text1_21.TabIndex = 21;
            this._Text1_21.Tag = " ";
            this._Text1_21.Text = "Destination Bank Name";
            this._Text1_21.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_21.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_21.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_21.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // _Text1_23
            // 
            this._Text1_23.AcceptsReturn = true;
            this._Text1_23.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_23.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_23.DataChanged = true;
            this._Text1_23.DataField = "cmpany.orgbnk";
            this._Text1_23.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_23.HideCaret = false;
            this._Text1_23.KillF7Default = false;
            this._Text1_23.Location = new System.Drawing.Point(163, 27);
            this._Text1_23.MaxLength = 0;
            this._Text1_23.Name = "_Text1_23";
            this._Text1_23.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_23.SelectTextOnEnter = true;
            this._Text1_23.Size = new System.Drawing.Size(167, 23);
            this._Text1_23.SuppressMessages = false;
            this._Text1_23.SuppressSelectOnFocus = false;
            this._Text1_23.TabIndex = 20;
            this._Text1_23.Tag = " ";
            this._Text1_23.Text = "Origin Bank Name";
            this._Text1_23.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_23.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_23.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_23.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.radioOriginName2);
            this.panel1.Controls.Add(this.radioOriginName1);
            this.panel1.Location = new System.Drawing.Point(383, 48);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(325, 23);
            this.panel1.TabIndex = 27;
            // 
            // radioOriginName2
            // 
            this.radioOriginName2.AutoSize = true;
            this.radioOriginName2.Location = new System.Drawing.Point(161, 3);
            this.radioOriginName2.Name = "radioOriginName2";
            this.radioOriginName2.Size = new System.Drawing.Size(122, 19);
            this.radioOriginName2.TabIndex = 28;
            this.radioOriginName2.Text = "Origin Bank Name";
            this.radioOriginName2.UseVisualStyleBackColor = true;
            this.radioOriginName2.CheckedChanged += new System.EventHandler(this.radioButton_CheckedChanged);
            this.radioOriginName2.Enter += new System.EventHandler(this.radioButton_Enter);
            // 
            // radioOriginName1
            // 
            this.radioOriginName1.AutoSize = true;
            this.radioOriginName1.Checked = true;
            this.radioOriginName1.Location = new System.Drawing.Point(8, 3);
            this.radioOriginName1.Name = "radioOriginName1";
            this.radioOriginName1.Size = new System.Drawing.Size(135, 19);
            this.radioOriginName1.TabIndex = 27;
            this.radioOriginName1.TabStop = true;
            this.radioOriginName1.Text = "your company name";
            this.radioOriginName1.UseVisualStyleBackColor = true;
            this.radioOriginName1.CheckedChanged += new System.EventHandler(this.radioButton_CheckedChanged);
            this.radioOriginName1.Enter += new System.EventHandler(this.radioButton_Enter);
            // 
            // panel7
            // 
            this.panel7.Controls.Add(this.radioDestinationRouting1);
            this.panel7.Controls.Add(this.radioDestinationRouting2);
            this.panel7.Location = new System.Drawing.Point(382, 216);
            this.panel7.Name = "panel7";
            this.panel7.Size = new System.Drawing.Size(325, 23);
            this.panel7.TabIndex = 33;
            // 
            // radioDestinationRouting1
            // 
            this.radioDestinationRouting1.AutoSize = true;
            this.radioDestinationRouting1.Checked = true;
            this.radioDestinationRouting1.Location = new System.Drawing.Point(8, 3);
            this.radioDestinationRouting1.Name = "radioDestinationRouting1";
            this.radioDestinationRouting1.Size = new System.Drawing.Size(98, 19);
            this.radioDestinationRouting1.TabIndex = 33;
            this.radioDestinationRouting1.TabStop = true;
            this.radioDestinationRouting1.Text = "your routing#";
            this.radioDestinationRouting1.UseVisualStyleBackColor = true;
            this.radioDestinationRouting1.CheckedChanged += new System.EventHandler(this.radioButton_CheckedChanged);
            this.radioDestinationRouting1.Enter += new System.EventHandler(this.radioButton_Enter);
            // 
            // radioDestinationRouting2
            // 
            this.radioDestinationRouting2.AutoSize = true;
            this.radioDestinationRouting2.Location = new System.Drawing.Point(161, 3);
            this.radioDestinationRouting2.Name = "radioDestinationRouting2";
            this.radioDestinationRouting2.Size = new System.Drawing.Size(152, 19);
            this.radioDestinationRouting2.TabIndex = 34;
            this.radioDestinationRouting2.Text = "Optional Bank Routing#";
            this.radioDestinationRouting2.UseVisualStyleBackColor = true;
            this.radioDestinationRouting2.CheckedChanged += new System.EventHandler(this.radioButton_CheckedChanged);
            this.radioDestinationRouting2.Enter += new System.EventHandler(this.radioButton_Enter);
            // 
            // canadaPayroll
            // 
            this.canadaPayroll.Controls.Add(this.panel14);
            this.canadaPayroll.Location = new System.Drawing.Point(4, 26);
            this.canadaPayroll.Name = "canadaPayroll";
            this.canadaPayroll.Size = new System.Drawing.Size(752, 413);
            this.canadaPayroll.TabIndex = 5;
            this.canadaPayroll.Text = "Payroll Direct Deposit Setup";
            this.canadaPayroll.UseVisualStyleBackColor = true;
            // 
            // panel14
            // 
            this.panel14.BackColor = System.Drawing.SystemColors.Control;
            this.panel14.Controls.Add(this.groupBox7);
            this.panel14.Controls.Add(this.groupBox8);
            this.panel14.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel14.Location = new System.Drawing.Point(0, 0);
            this.panel14.Margin = new System.Windows.Forms.Padding(0);
            this.panel14.Name = "panel14";
            this.panel14.Size = new System.Drawing.Size(752, 413);
            this.panel14.TabIndex = 18;
            // 
            // groupBox7
            // 
            this.groupBox7.Controls.Add(this._Text1_50);
            this.groupBox7.Controls.Add(this._Text1_51);
            this.groupBox7.ForeColor = System.Drawing.SystemColors.ControlText;
            this.groupBox7.Location = new System.Drawing.Point(20, 22);
            this.groupBox7.Name = "groupBox7";
            this.groupBox7.Size = new System.Drawing.Size(350, 97);
            this.groupBox7.TabIndex = 16;
            this.groupBox7.TabStop = false;
            this.groupBox7.Text = "Company bank information for direct deposit";
            // 
            // _Text1_50
            // 
            this._Text1_50.AcceptsReturn = true;
            this._Text1_50.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_50.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_50.DataChanged = true;
            this._Text1_50.DataField = "cmpany.pyroid";
            this._Text1_50.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_50.HideCaret = false;
            this._Text1_50.KillF7Default = false;
            this._Text1_50.Location = new System.Drawing.Point(163, 27);
            this._Text1_50.MaxLength = 0;
            this._Text1_50.Name = "_Text1_50";
            this._Text1_50.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_50.SelectTextOnEnter = true;
            this._Text1_50.Size = new System.Drawing.Size(167, 23);
            this._Text1_50.SuppressMessages = false;
            this._Text1_50.SuppressSelectOnFocus = false;
            this._Text1_50.TabIndex = 16;
            this._Text1_50.Tag = " ";
            this._Text1_50.Text = "Originator\'s ID";
            this._Text1_50.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_50.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_50.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_50.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // _Text1_51
            // 
            this._Text1_51.AcceptsReturn = true;
            this._Text1_51.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_51.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_51.DataChanged = true;
            this._Text1_51.DataField = "cmpany.pyrctr";
            this._Text1_51.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_51.HideCaret = false;
            this._Text1_51.KillF7Default = false;
            this._Text1_51.Location = new System.Drawing.Point(163, 54);
            this._Text1_51.MaxLength = 0;
            this._Text1_51.Name = "_Text1_51";
            this._Text1_51.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_51.SelectTextOnEnter = true;
            this._Text1_51.Size = new System.Drawing.Size(167, 23);
            this._Text1_51.SuppressMessages = false;
            this._Text1_51.SuppressSelectOnFocus = false;
            this._Text1_51.TabIndex = 17;
            this._Text1_51.Tag = " ";
            this._Text1_51.Text = "Data Centre";
            this._Text1_51.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_51.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_51.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_51.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // groupBox8
            // 
            this.groupBox8.BackColor = System.Drawing.SystemColors.Control;
            this.groupBox8.Controls.Add(this._Text1_62);
            this.groupBox8.Controls.Add(this.groupBox9);
            this.groupBox8.Controls.Add(this.groupBox10);
            this.groupBox8.Controls.Add(this.label12);
            this.groupBox8.Controls.Add(this._Check1_11);
            this.groupBox8.Controls.Add(this._Check1_12);
            this.groupBox8.ForeColor = System.Drawing.SystemColors.ControlText;
            this.groupBox8.Location = new System.Drawing.Point(20, 139);
            this.groupBox8.Name = "groupBox8";
            this.groupBox8.Size = new System.Drawing.Size(713, 252);
            this.groupBox8.TabIndex = 18;
            this.groupBox8.TabStop = false;
            this.groupBox8.Text = "Options for direct deposit file";
            // 
            // _Text1_62
            // 
            this._Text1_62.AcceptsReturn = true;
            this._Text1_62.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_62.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_62.DataChanged = true;
            this._Text1_62.DataField = "cmpany.pyrrbc";
            this._Text1_62.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_62.HideCaret = false;
            this._Text1_62.KillF7Default = false;
            this._Text1_62.Location = new System.Drawing.Point(506, 192);
            this._Text1_62.MaxLength = 0;
            this._Text1_62.Name = "_Text1_62";
            this._Text1_62.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_62.SelectTextOnEnter = true;
            this._Text1_62.Size = new System.Drawing.Size(167, 23);
            this._Text1_62.SuppressMessages = false;
            this._Text1_62.SuppressSelectOnFocus = false;
            this._Text1_62.TabIndex = 26;
            this._Text1_62.Tag = " ";
            this._Text1_62.Text = "RBC Header";
            this._Text1_62.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_62.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_62.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_62.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // groupBox9
            // 
            this.groupBox9.Controls.Add(this._Text1_55);
            this.groupBox9.Controls.Add(this._Text1_56);
            this.groupBox9.Controls.Add(this._Text1_57);
            this.groupBox9.Location = new System.Drawing.Point(366, 30);
            this.groupBox9.Name = "groupBox9";
            this.groupBox9.Size = new System.Drawing.Size(327, 124);
            this.groupBox9.TabIndex = 21;
            this.groupBox9.TabStop = false;
            this.groupBox9.Text = "Settlement Account Information";
            // 
            // _Text1_55
            // 
            this._Text1_55.AcceptsReturn = true;
            this._Text1_55.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_55.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_55.DataChanged = true;
            this._Text1_55.DataField = "cmpany.pyrist";
            this._Text1_55.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_55.HideCaret = false;
            this._Text1_55.KillF7Default = false;
            this._Text1_55.Location = new System.Drawing.Point(140, 28);
            this._Text1_55.MaxLength = 0;
            this._Text1_55.Name = "_Text1_55";
            this._Text1_55.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_55.SelectTextOnEnter = true;
            this._Text1_55.Size = new System.Drawing.Size(167, 23);
            this._Text1_55.SuppressMessages = false;
            this._Text1_55.SuppressSelectOnFocus = false;
            this._Text1_55.TabIndex = 21;
            this._Text1_55.Tag = " ";
            this._Text1_55.Text = "Institution # for Settlement";
            this._Text1_55.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_55.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_55.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_55.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // _Text1_56
            // 
            this._Text1_56.AcceptsReturn = true;
            this._Text1_56.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_56.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_56.DataChanged = true;
            this._Text1_56.DataField = "cmpany.pyrsrt";
            this._Text1_56.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_56.HideCaret = false;
            this._Text1_56.KillF7Default = false;
            this._Text1_56.Location = new System.Drawing.Point(140, 57);
            this._Text1_56.MaxLength = 0;
            this._Text1_56.Name = "_Text1_56";
            this._Text1_56.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_56.SelectTextOnEnter = true;
            this._Text1_56.Size = new System.Drawing.Size(167, 23);
            this._Text1_56.SuppressMessages = false;
            this._Text1_56.SuppressSelectOnFocus = false;
            this._Text1_56.TabIndex = 22;
            this._Text1_56.Tag = " ";
            this._Text1_56.Text = "Settlement Routing#";
            this._Text1_56.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_56.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_56.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_56.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // _Text1_57
            // 
            this._Text1_57.AcceptsReturn = true;
            this._Text1_57.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_57.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_57.DataChanged = true;
            this._Text1_57.DataField = "cmpany.pyrast";
            this._Text1_57.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_57.HideCaret = false;
            this._Text1_57.KillF7Default = false;
            this._Text1_57.Location = new System.Drawing.Point(140, 86);
            this._Text1_57.MaxLength = 0;
            this._Text1_57.Name = "_Text1_57";
            this._Text1_57.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_57.SelectTextOnEnter = true;
            this._Text1_57.Size = new System.Drawing.Size(167, 23);
            this._Text1_57.SuppressMessages = false;
            this._Text1_57.SuppressSelectOnFocus = false;
            this._Text1_57.TabIndex = 23;
            this._Text1_57.Tag = " ";
            this._Text1_57.Text = "Settlement Account Indicator";
            this._Text1_57.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_57.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_57.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_57.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // groupBox10
            // 
            this.groupBox10.Controls.Add(this._Text1_52);
            this.groupBox10.Controls.Add(this._Text1_53);
            this.groupBox10.Controls.Add(this._Text1_54);
            this.groupBox10.Location = new System.Drawing.Point(20, 30);
            this.groupBox10.Name = "groupBox10";
            this.groupBox10.Size = new System.Drawing.Size(327, 124);
            this.groupBox10.TabIndex = 18;
            this.groupBox10.TabStop = false;
            this.groupBox10.Text = "Returns Account Information";
            // 
            // _Text1_52
            // 
            this._Text1_52.AcceptsReturn = true;
            this._Text1_52.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_52.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_52.DataChanged = true;
            this._Text1_52.DataField = "cmpany.pyrirt";
            this._Text1_52.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_52.HideCaret = false;
            this._Text1_52.KillF7Default = false;
            this._Text1_52.Location = new System.Drawing.Point(140, 28);
            this._Text1_52.MaxLength = 0;
            this._Text1_52.Name = "_Text1_52";
            this._Text1_52.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_52.SelectTextOnEnter = true;
            this._Text1_52.Size = new System.Drawing.Size(167, 23);
            this._Text1_52.SuppressMessages = false;
            this._Text1_52.SuppressSelectOnFocus = false;
            this._Text1_52.TabIndex = 18;
            this._Text1_52.Tag = " ";
            this._Text1_52.Text = "Institution # for Returns";
            this._Text1_52.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_52.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_52.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_52.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // _Text1_53
            // 
            this._Text1_53.AcceptsReturn = true;
            this._Text1_53.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_53.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_53.DataChanged = true;
            this._Text1_53.DataField = "cmpany.pyrrrt";
            this._Text1_53.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_53.HideCaret = false;
            this._Text1_53.KillF7Default = false;
            this._Text1_53.Location = new System.Drawing.Point(140, 57);
            this._Text1_53.MaxLength = 0;
            this._Text1_53.Name = "_Text1_53";
            this._Text1_53.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_53.SelectTextOnEnter = true;
            this._Text1_53.Size = new System.Drawing.Size(167, 23);
            this._Text1_53.SuppressMessages = false;
            this._Text1_53.SuppressSelectOnFocus = false;
            this._Text1_53.TabIndex = 19;
            this._Text1_53.Tag = " ";
            this._Text1_53.Text = "Returns Routing#";
            this._Text1_53.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_53.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_53.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_53.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // _Text1_54
            // 
            this._Text1_54.AcceptsReturn = true;
            this._Text1_54.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_54.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_54.DataChanged = true;
            this._Text1_54.DataField = "cmpany.pyrart";
            this._Text1_54.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_54.HideCaret = false;
            this._Text1_54.KillF7Default = false;
            this._Text1_54.Location = new System.Drawing.Point(140, 86);
            this._Text1_54.MaxLength = 0;
            this._Text1_54.Name = "_Text1_54";
            this._Text1_54.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_54.SelectTextOnEnter = true;
            this._Text1_54.Size = new System.Drawing.Size(167, 23);
            this._Text1_54.SuppressMessages = false;
            this._Text1_54.SuppressSelectOnFocus = false;
            this._Text1_54.TabIndex = 20;
            this._Text1_54.Tag = " ";
            this._Text1_54.Text = "Account Number for Returns";
            this._Text1_54.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_54.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_54.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_54.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(138, 171);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(131, 15);
            this.label12.TabIndex = 4;
            this.label12.Text = "File formatting options:";
            // 
            // _Check1_11
            // 
            this._Check1_11.AutoSize = true;
            this._Check1_11.BackColor = System.Drawing.SystemColors.Control;
            this._Check1_11.Cursor = System.Windows.Forms.Cursors.Default;
            this._Check1_11.DataChanged = false;
            this._Check1_11.DataField = "cmpany.pyrhrd";
            this._Check1_11.ForeColor = System.Drawing.SystemColors.ControlText;
            this._Check1_11.Location = new System.Drawing.Point(160, 194);
            this._Check1_11.Name = "_Check1_11";
            this._Check1_11.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Check1_11.Size = new System.Drawing.Size(174, 19);
            this._Check1_11.TabIndex = 24;
            this._Check1_11.Tag = "";
            this._Check1_11.Text = "Include optional hard return";
            this._Check1_11.UseVisualStyleBackColor = false;
            // 
            // _Check1_12
            // 
            this._Check1_12.AutoSize = true;
            this._Check1_12.BackColor = System.Drawing.SystemColors.Control;
            this._Check1_12.Cursor = System.Windows.Forms.Cursors.Default;
            this._Check1_12.DataChanged = false;
            this._Check1_12.DataField = "cmpany.pyrtrc";
            this._Check1_12.ForeColor = System.Drawing.SystemColors.ControlText;
            this._Check1_12.Location = new System.Drawing.Point(160, 217);
            this._Check1_12.Name = "_Check1_12";
            this._Check1_12.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Check1_12.Size = new System.Drawing.Size(218, 19);
            this._Check1_12.TabIndex = 25;
            this._Check1_12.Tag = "";
            this._Check1_12.Text = "Include optional Item Trace Number";
            this._Check1_12.UseVisualStyleBackColor = false;
            // 
            // tabPage4
            // 
            this.tabPage4.Controls.Add(this.panel2);
            this.tabPage4.Location = new System.Drawing.Point(4, 26);
            this.tabPage4.Name = "tabPage4";
            this.tabPage4.Size = new System.Drawing.Size(752, 413);
            this.tabPage4.TabIndex = 3;
            this.tabPage4.Text = "Vendor ACH Payment Setup";
            this.tabPage4.UseVisualStyleBackColor = true;
            // 
            // panel2
            // 
            this.panel2.BackColor = System.Drawing.SystemColors.Control;
            this.panel2.Controls.Add(this._Text1_30);
            this.panel2.Controls.Add(this.groupBox1);
            this.panel2.Controls.Add(this.groupBox2);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Margin = new System.Windows.Forms.Padding(0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(752, 413);
            this.panel2.TabIndex = 17;
            // 
            // _Text1_30
            // 
            this._Text1_30.AcceptsReturn = true;
            this._Text1_30.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_30.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_30.DataChanged = true;
            this._Text1_30.DataField = "cmpany.depact";
            this._Text1_30.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_30.HideCaret = false;
            this._Text1_30.KillF7Default = false;
            this._Text1_30.Location = new System.Drawing.Point(526, 41);
            this._Text1_30.MaxLength = 0;
            this._Text1_30.Name = "_Text1_30";
            this._Text1_30.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_30.SelectTextOnEnter = true;
            this._Text1_30.Size = new System.Drawing.Size(167, 23);
            this._Text1_30.SuppressMessages = false;
            this._Text1_30.SuppressSelectOnFocus = false;
            this._Text1_30.TabIndex = 38;
            this._Text1_30.Tag = " ";
            this._Text1_30.Text = "Posting Account Number";
            this._Text1_30.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_30.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_30.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_30.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this._Text1_25);
            this.groupBox1.Controls.Add(this._Text1_24);
            this.groupBox1.Controls.Add(this.ActTypVnd);
            this.groupBox1.ForeColor = System.Drawing.SystemColors.ControlText;
            this.groupBox1.Location = new System.Drawing.Point(20, 14);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(350, 120);
            this.groupBox1.TabIndex = 35;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Company bank information for ACH payments";
            // 
            // _Text1_25
            // 
            this._Text1_25.AcceptsReturn = true;
            this._Text1_25.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_25.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_25.DataChanged = true;
            this._Text1_25.DataField = "cmpany.bnkvnd";
            this._Text1_25.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_25.HideCaret = false;
            this._Text1_25.KillF7Default = false;
            this._Text1_25.Location = new System.Drawing.Point(163, 54);
            this._Text1_25.MaxLength = 0;
            this._Text1_25.Name = "_Text1_25";
            this._Text1_25.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_25.SelectTextOnEnter = true;
            this._Text1_25.Size = new System.Drawing.Size(167, 23);
            this._Text1_25.SuppressMessages = false;
            this._Text1_25.SuppressSelectOnFocus = false;
            this._Text1_25.TabIndex = 36;
            this._Text1_25.Tag = " ";
            this._Text1_25.Text = "Account Number";
            this._Text1_25.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_25.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_25.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_25.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // _Text1_24
            // 
            this._Text1_24.AcceptsReturn = true;
            this._Text1_24.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_24.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_24.DataChanged = true;
            this._Text1_24.DataField = "cmpany.rtnvnd";
            this._Text1_24.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_24.HideCaret = false;
            this._Text1_24.KillF7Default = false;
            this._Text1_24.Location = new System.Drawing.Point(163, 27);
            this._Text1_24.MaxLength = 0;
            this._Text1_24.Name = "_Text1_24";
            this._Text1_24.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_24.SelectTextOnEnter = true;
            this._Text1_24.Size = new System.Drawing.Size(167, 23);
            this._Text1_24.SuppressMessages = false;
            this._Text1_24.SuppressSelectOnFocus = false;
            this._Text1_24.TabIndex = 35;
            this._Text1_24.Tag = " ";
            this._Text1_24.Text = "Routing Nbr";
            this._Text1_24.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_24.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_24.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_24.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // ActTypVnd
            // 
            this.ActTypVnd.BackColor = System.Drawing.SystemColors.Window;
            this.ActTypVnd.Cursor = System.Windows.Forms.Cursors.Default;
            this.ActTypVnd.DataChanged = false;
            this.ActTypVnd.DataField = "cmpany.actvnd";
            this.ActTypVnd.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ActTypVnd.ForeColor = System.Drawing.SystemColors.WindowText;
            this.ActTypVnd.Location = new System.Drawing.Point(163, 81);
            this.ActTypVnd.Name = "ActTypVnd";
            this.ActTypVnd.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.ActTypVnd.Size = new System.Drawing.Size(167, 23);
            this.ActTypVnd.TabIndex = 37;
            this.ActTypVnd.Tag = "";
            this.ActTypVnd.SelectedIndexChanged += new System.EventHandler(this.ActTypVnd_SelectedIndexChanged);
            this.ActTypVnd.Click += new System.EventHandler(this.ActTypVnd_Click);
            this.ActTypVnd.Enter += new System.EventHandler(this.ActTypVnd_Enter);
            this.ActTypVnd.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ActTypVnd_KeyDown);
            this.ActTypVnd.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.ActTypVnd_KeyPress);
            // 
            // groupBox2
            // 
            this.groupBox2.BackColor = System.Drawing.SystemColors.Control;
            this.groupBox2.Controls.Add(this.panel3);
            this.groupBox2.Controls.Add(this.label3);
            this.groupBox2.Controls.Add(this.panel4);
            this.groupBox2.Controls.Add(this.label4);
            this.groupBox2.Controls.Add(this.label6);
            this.groupBox2.Controls.Add(this.label9);
            this.groupBox2.Controls.Add(this.label10);
            this.groupBox2.Controls.Add(this.cmbIdCodeDesignatorVendor);
            this.groupBox2.Controls.Add(this._Check1_7);
            this.groupBox2.Controls.Add(this._Check1_6);
            this.groupBox2.Controls.Add(this._Check1_8);
            this.groupBox2.Controls.Add(this._Text1_29);
            this.groupBox2.Controls.Add(this._Text1_28);
            this.groupBox2.Controls.Add(this._Text1_26);
            this.groupBox2.Controls.Add(this.panel8);
            this.groupBox2.Controls.Add(this.panel9);
            this.groupBox2.ForeColor = System.Drawing.SystemColors.ControlText;
            this.groupBox2.Location = new System.Drawing.Point(20, 146);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(713, 254);
            this.groupBox2.TabIndex = 39;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Options for ACH payment file";
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.radioDestinationNameVendor2);
            this.panel3.Controls.Add(this.radioDestinationNameVendor1);
            this.panel3.Location = new System.Drawing.Point(383, 105);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(325, 23);
            this.panel3.TabIndex = 48;
            // 
            // radioDestinationNameVendor2
            // 
            this.radioDestinationNameVendor2.AutoSize = true;
            this.radioDestinationNameVendor2.Location = new System.Drawing.Point(161, 3);
            this.radioDestinationNameVendor2.Name = "radioDestinationNameVendor2";
            this.radioDestinationNameVendor2.Size = new System.Drawing.Size(149, 19);
            this.radioDestinationNameVendor2.TabIndex = 49;
            this.radioDestinationNameVendor2.Text = "Destination Bank Name";
            this.radioDestinationNameVendor2.UseVisualStyleBackColor = true;
            this.radioDestinationNameVendor2.CheckedChanged += new System.EventHandler(this.radioButton_CheckedChanged);
            this.radioDestinationNameVendor2.Enter += new System.EventHandler(this.radioButton_Enter);
            // 
            // radioDestinationNameVendor1
            // 
            this.radioDestinationNameVendor1.AutoSize = true;
            this.radioDestinationNameVendor1.Checked = true;
            this.radioDestinationNameVendor1.Location = new System.Drawing.Point(8, 3);
            this.radioDestinationNameVendor1.Name = "radioDestinationNameVendor1";
            this.radioDestinationNameVendor1.Size = new System.Drawing.Size(54, 19);
            this.radioDestinationNameVendor1.TabIndex = 48;
            this.radioDestinationNameVendor1.TabStop = true;
            this.radioDestinationNameVendor1.Text = "blank";
            this.radioDestinationNameVendor1.UseVisualStyleBackColor = true;
            this.radioDestinationNameVendor1.CheckedChanged += new System.EventHandler(this.radioButton_CheckedChanged);
            this.radioDestinationNameVendor1.Enter += new System.EventHandler(this.radioButton_Enter);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(141, 152);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(131, 15);
            this.label3.TabIndex = 4;
            this.label3.Text = "File formatting options:";
            // 
            // panel4
            // 
            this.panel4.Controls.Add(this.radioOriginRoutingVendor2);
            this.panel4.Controls.Add(this.radioOriginRoutingVendor1);
            this.panel4.Location = new System.Drawing.Point(382, 161);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(325, 23);
            this.panel4.TabIndex = 50;
            // 
            // radioOriginRoutingVendor2
            // 
            this.radioOriginRoutingVendor2.AutoSize = true;
            this.radioOriginRoutingVendor2.Location = new System.Drawing.Point(161, 3);
            this.radioOriginRoutingVendor2.Name = "radioOriginRoutingVendor2";
            this.radioOriginRoutingVendor2.Size = new System.Drawing.Size(98, 19);
            this.radioOriginRoutingVendor2.TabIndex = 51;
            this.radioOriginRoutingVendor2.Text = "your routing#";
            this.radioOriginRoutingVendor2.UseVisualStyleBackColor = true;
            this.radioOriginRoutingVendor2.CheckedChanged += new System.EventHandler(this.radioButton_CheckedChanged);
            this.radioOriginRoutingVendor2.Enter += new System.EventHandler(this.radioButton_Enter);
            // 
            // radioOriginRoutingVendor1
            // 
            this.radioOriginRoutingVendor1.AutoSize = true;
            this.radioOriginRoutingVendor1.Checked = true;
            this.radioOriginRoutingVendor1.Location = new System.Drawing.Point(8, 3);
            this.radioOriginRoutingVendor1.Name = "radioOriginRoutingVendor1";
            this.radioOriginRoutingVendor1.Size = new System.Drawing.Size(129, 19);
            this.radioOriginRoutingVendor1.TabIndex = 50;
            this.radioOriginRoutingVendor1.TabStop = true;
            this.radioOriginRoutingVendor1.Text = "your company FEIN";
            this.radioOriginRoutingVendor1.UseVisualStyleBackColor = true;
            this.radioOriginRoutingVendor1.CheckedChanged += new System.EventHandler(this.radioButton_CheckedChanged);
            this.radioOriginRoutingVendor1.Enter += new System.EventHandler(this.radioButton_Enter);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(369, 198);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(288, 15);
            this.label4.TabIndex = 14;
            this.label4.Text = "For \'Immediate Destination\' in file header record, use:";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(369, 143);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(261, 15);
            this.label6.TabIndex = 12;
            this.label6.Text = "For \'Immediate Origin\' in file header record, use:";
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(369, 87);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(323, 15);
            this.label9.TabIndex = 10;
            this.label9.Text = "For \'Immediate Destination Name\' in file header record, use:";
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(369, 30);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(296, 15);
            this.label10.TabIndex = 8;
            this.label10.Text = "For \'Immediate Origin Name\' in file header record, use:";
            // 
            // cmbIdCodeDesignatorVendor
            // 
            this.cmbIdCodeDesignatorVendor.BackColor = System.Drawing.SystemColors.Window;
            this.cmbIdCodeDesignatorVendor.Cursor = System.Windows.Forms.Cursors.Default;
            this.cmbIdCodeDesignatorVendor.DataChanged = false;
            this.cmbIdCodeDesignatorVendor.DataField = "cmpany.idcvnd";
            this.cmbIdCodeDesignatorVendor.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbIdCodeDesignatorVendor.ForeColor = System.Drawing.SystemColors.WindowText;
            this.cmbIdCodeDesignatorVendor.Items.AddRange(new object[] {
            "blank",
            "1",
            "2",
            "3",
            "4",
            "5",
            "6",
            "7",
            "8",
            "9"});
            this.cmbIdCodeDesignatorVendor.Location = new System.Drawing.Point(163, 108);
            this.cmbIdCodeDesignatorVendor.MaxDropDownItems = 10;
            this.cmbIdCodeDesignatorVendor.Name = "cmbIdCodeDesignatorVendor";
            this.cmbIdCodeDesignatorVendor.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.cmbIdCodeDesignatorVendor.Size = new System.Drawing.Size(167, 23);
            this.cmbIdCodeDesignatorVendor.TabIndex = 42;
            this.cmbIdCodeDesignatorVendor.Tag = "";
            this.cmbIdCodeDesignatorVendor.SelectedIndexChanged += new System.EventHandler(this.cmbIdCodeDesignatorVendor_SelectedIndexChanged);
            this.cmbIdCodeDesignatorVendor.Click += new System.EventHandler(this.cmbIdCodeDesignatorVendor_Click);
            this.cmbIdCodeDesignatorVendor.Enter += new System.EventHandler(this.cmbIdCodeDesignatorVendor_Enter);
            this.cmbIdCodeDesignatorVendor.KeyDown += new System.Windows.Forms.KeyEventHandler(this.cmbIdCodeDesignatorVendor_KeyDown);
            this.cmbIdCodeDesignatorVendor.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.cmbIdCodeDesignatorVendor_KeyPress);
            // 
            // _Check1_7
            // 
            this._Check1_7.AutoSize = true;
            this._Check1_7.BackColor = System.Drawing.SystemColors.Control;
            this._Check1_7.Cursor = System.Windows.Forms.Cursors.Default;
            this._Check1_7.DataChanged = false;
            this._Check1_7.DataField = "cmpany.hrdvnd";
            this._Check1_7.ForeColor = System.Drawing.SystemColors.ControlText;
            this._Check1_7.Location = new System.Drawing.Point(163, 197);
            this._Check1_7.Name = "_Check1_7";
            this._Check1_7.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Check1_7.Size = new System.Drawing.Size(174, 19);
            this._Check1_7.TabIndex = 44;
            this._Check1_7.Tag = "";
            this._Check1_7.Text = "Include optional hard return";
            this._Check1_7.UseVisualStyleBackColor = false;
            this._Check1_7.CheckStateChanged += new System.EventHandler(this.Check1_CheckStateChanged);
            this._Check1_7.Click += new System.EventHandler(this.Check1_Click);
            this._Check1_7.Enter += new System.EventHandler(this.Check1_Enter);
            this._Check1_7.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Check1_KeyDown);
            this._Check1_7.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Check1_KeyPress);
            // 
            // _Check1_6
            // 
            this._Check1_6.AutoSize = true;
            this._Check1_6.BackColor = System.Drawing.SystemColors.Control;
            this._Check1_6.Cursor = System.Windows.Forms.Cursors.Default;
            this._Check1_6.DataChanged = false;
            this._Check1_6.DataField = "cmpany.dbtvnd";
            this._Check1_6.ForeColor = System.Drawing.SystemColors.ControlText;
            this._Check1_6.Location = new System.Drawing.Point(163, 174);
            this._Check1_6.Name = "_Check1_6";
            this._Check1_6.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Check1_6.Size = new System.Drawing.Size(170, 19);
            this._Check1_6.TabIndex = 43;
            this._Check1_6.Tag = "";
            this._Check1_6.Text = "Include company debit line";
            this._Check1_6.UseVisualStyleBackColor = false;
            this._Check1_6.CheckStateChanged += new System.EventHandler(this.Check1_CheckStateChanged);
            this._Check1_6.Click += new System.EventHandler(this.Check1_Click);
            this._Check1_6.Enter += new System.EventHandler(this.Check1_Enter);
            this._Check1_6.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Check1_KeyDown);
            this._Check1_6.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Check1_KeyPress);
            // 
            // _Check1_8
            // 
            this._Check1_8.AutoSize = true;
            this._Check1_8.BackColor = System.Drawing.SystemColors.Control;
            this._Check1_8.Cursor = System.Windows.Forms.Cursors.Default;
            this._Check1_8.DataChanged = false;
            this._Check1_8.DataField = "cmpany.filvnd";
            this._Check1_8.ForeColor = System.Drawing.SystemColors.ControlText;
            this._Check1_8.Location = new System.Drawing.Point(163, 220);
            this._Check1_8.Name = "_Check1_8";
            this._Check1_8.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Check1_8.Size = new System.Drawing.Size(147, 19);
            this._Check1_8.TabIndex = 45;
            this._Check1_8.Tag = "";
            this._Check1_8.Text = "Include optional \"9\" fill";
            this._Check1_8.UseVisualStyleBackColor = false;
            this._Check1_8.CheckStateChanged += new System.EventHandler(this.Check1_CheckStateChanged);
            this._Check1_8.Click += new System.EventHandler(this.Check1_Click);
            this._Check1_8.Enter += new System.EventHandler(this.Check1_Enter);
            this._Check1_8.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Check1_KeyDown);
            this._Check1_8.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Check1_KeyPress);
            // 
            // _Text1_29
            // 
            this._Text1_29.AcceptsReturn = true;
            this._Text1_29.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_29.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_29.DataChanged = true;
            this._Text1_29.DataField = "cmpany.optvnd";
            this._Text1_29.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_29.HideCaret = false;
            this._Text1_29.KillF7Default = false;
            this._Text1_29.Location = new System.Drawing.Point(163, 81);
            this._Text1_29.MaxLength = 0;
            this._Text1_29.Name = "_Text1_29";
            this._Text1_29.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_29.SelectTextOnEnter = true;
            this._Text1_29.Size = new System.Drawing.Size(167, 23);
            this._Text1_29.SuppressMessages = false;
            this._Text1_29.SuppressSelectOnFocus = false;
            this._Text1_29.TabIndex = 41;
            this._Text1_29.Tag = " ";
            this._Text1_29.Text = "Optional Routing#";
            this._Text1_29.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_29.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_29.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_29.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // _Text1_28
            // 
            this._Text1_28.AcceptsReturn = true;
            this._Text1_28.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_28.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_28.DataChanged = true;
            this._Text1_28.DataField = "cmpany.dstvnd";
            this._Text1_28.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_28.HideCaret = false;
            this._Text1_28.KillF7Default = false;
            this._Text1_28.Location = new System.Drawing.Point(163, 54);
            this._Text1_28.MaxLength = 0;
            this._Text1_28.Name = "_Text1_28";
            this._Text1_28.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_28.SelectTextOnEnter = true;
            this._Text1_28.Size = new System.Drawing.Size(167, 23);
            this._Text1_28.SuppressMessages = false;
            this._Text1_28.SuppressSelectOnFocus = false;
            this._Text1_28.TabIndex = 40;
            this._Text1_28.Tag = " ";
            this._Text1_28.Text = "Destination Bank Name";
            this._Text1_28.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_28.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_28.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_28.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // _Text1_26
            // 
            this._Text1_26.AcceptsReturn = true;
            this._Text1_26.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_26.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_26.DataChanged = true;
            this._Text1_26.DataField = "cmpany.orgvnd";
            this._Text1_26.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_26.HideCaret = false;
            this._Text1_26.KillF7Default = false;
            this._Text1_26.Location = new System.Drawing.Point(163, 27);
            this._Text1_26.MaxLength = 0;
            this._Text1_26.Name = "_Text1_26";
            this._Text1_26.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_26.SelectTextOnEnter = true;
            this._Text1_26.Size = new System.Drawing.Size(167, 23);
            this._Text1_26.SuppressMessages = false;
            this._Text1_26.SuppressSelectOnFocus = false;
            this._Text1_26.TabIndex = 39;
            this._Text1_26.Tag = " ";
            this._Text1_26.Text = "Origin Bank Name";
            this._Text1_26.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_26.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_26.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_26.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // panel8
            // 
            this.panel8.Controls.Add(this.radioOriginNameVendor2);
            this.panel8.Controls.Add(this.radioOriginNameVendor1);
            this.panel8.Location = new System.Drawing.Point(383, 48);
            this.panel8.Name = "panel8";
            this.panel8.Size = new System.Drawing.Size(325, 23);
            this.panel8.TabIndex = 46;
            // 
            // radioOriginNameVendor2
            // 
            this.radioOriginNameVendor2.AutoSize = true;
            this.radioOriginNameVendor2.Location = new System.Drawing.Point(161, 3);
            this.radioOriginNameVendor2.Name = "radioOriginNameVendor2";
            this.radioOriginNameVendor2.Size = new System.Drawing.Size(122, 19);
            this.radioOriginNameVendor2.TabIndex = 47;
            this.radioOriginNameVendor2.Text = "Origin Bank Name";
            this.radioOriginNameVendor2.UseVisualStyleBackColor = true;
            this.radioOriginNameVendor2.CheckedChanged += new System.EventHandler(this.radioButton_CheckedChanged);
            this.radioOriginNameVendor2.Enter += new System.EventHandler(this.radioButton_Enter);
            // 
            // radioOriginNameVendor1
            // 
            this.radioOriginNameVendor1.AutoSize = true;
            this.radioOriginNameVendor1.Checked = true;
            this.radioOriginNameVendor1.Location = new System.Drawing.Point(8, 3);
            this.radioOriginNameVendor1.Name = "radioOriginNameVendor1";
            this.radioOriginNameVendor1.Size = new System.Drawing.Size(135, 19);
            this.radioOriginNameVendor1.TabIndex = 46;
            this.radioOriginNameVendor1.TabStop = true;
            this.radioOriginNameVendor1.Text = "your company name";
            this.radioOriginNameVendor1.UseVisualStyleBackColor = true;
            this.radioOriginNameVendor1.CheckedChanged += new System.EventHandler(this.radioButton_CheckedChanged);
            this.radioOriginNameVendor1.Enter += new System.EventHandler(this.radioButton_Enter);
            // 
            // panel9
            // 
            this.panel9.Controls.Add(this.radioDestinationRoutingVendor1);
            this.panel9.Controls.Add(this.radioDestinationRoutingVendor2);
            this.panel9.Location = new System.Drawing.Point(382, 216);
            this.panel9.Name = "panel9";
            this.panel9.Size = new System.Drawing.Size(325, 23);
            this.panel9.TabIndex = 52;
            // 
            // radioDestinationRoutingVendor1
            // 
            this.radioDestinationRoutingVendor1.AutoSize = true;
            this.radioDestinationRoutingVendor1.Checked = true;
            this.radioDestinationRoutingVendor1.Location = new System.Drawing.Point(8, 3);
            this.radioDestinationRoutingVendor1.Name = "radioDestinationRoutingVendor1";
            this.radioDestinationRoutingVendor1.Size = new System.Drawing.Size(98, 19);
            this.radioDestinationRoutingVendor1.TabIndex = 52;
            this.radioDestinationRoutingVendor1.TabStop = true;
            this.radioDestinationRoutingVendor1.Text = "your routing#";
            this.radioDestinationRoutingVendor1.UseVisualStyleBackColor = true;
            this.radioDestinationRoutingVendor1.CheckedChanged += new System.EventHandler(this.radioButton_CheckedChanged);
            this.radioDestinationRoutingVendor1.Enter += new System.EventHandler(this.radioButton_Enter);
            // 
            // radioDestinationRoutingVendor2
            // 
            this.radioDestinationRoutingVendor2.AutoSize = true;
            this.radioDestinationRoutingVendor2.Location = new System.Drawing.Point(161, 3);
            this.radioDestinationRoutingVendor2.Name = "radioDestinationRoutingVendor2";
            this.radioDestinationRoutingVendor2.Size = new System.Drawing.Size(152, 19);
            this.radioDestinationRoutingVendor2.TabIndex = 53;
            this.radioDestinationRoutingVendor2.Text = "Optional Bank Routing#";
            this.radioDestinationRoutingVendor2.UseVisualStyleBackColor = true;
            this.radioDestinationRoutingVendor2.CheckedChanged += new System.EventHandler(this.radioButton_CheckedChanged);
            this.radioDestinationRoutingVendor2.Enter += new System.EventHandler(this.radioButton_Enter);
            // 
            // canadaVendorEFT
            // 
            this.canadaVendorEFT.Controls.Add(this.panel10);
            this.canadaVendorEFT.ForeColor = System.Drawing.SystemColors.Control;
            this.canadaVendorEFT.Location = new System.Drawing.Point(4, 26);
            this.canadaVendorEFT.Name = "canadaVendorEFT";
            this.canadaVendorEFT.Size = new System.Drawing.Size(752, 413);
            this.canadaVendorEFT.TabIndex = 4;
            this.canadaVendorEFT.Text = "Vendor EFT Payment Setup";
            this.canadaVendorEFT.UseVisualStyleBackColor = true;
            // 
            // panel10
            // 
            this.panel10.BackColor = System.Drawing.SystemColors.Control;
            this.panel10.Controls.Add(this._Text1_48);
            this.panel10.Controls.Add(this.groupBox3);
            this.panel10.Controls.Add(this.groupBox4);
            this.panel10.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel10.Location = new System.Drawing.Point(0, 0);
            this.panel10.Margin = new System.Windows.Forms.Padding(0);
            this.panel10.Name = "panel10";
            this.panel10.Size = new System.Drawing.Size(752, 413);
            this.panel10.TabIndex = 17;
            // 
            // _Text1_48
            // 
            this._Text1_48.AcceptsReturn = true;
            this._Text1_48.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_48.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_48.DataChanged = true;
            this._Text1_48.DataField = "cmpany.vndeft";
            this._Text1_48.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_48.HideCaret = false;
            this._Text1_48.KillF7Default = false;
            this._Text1_48.Location = new System.Drawing.Point(523, 49);
            this._Text1_48.MaxLength = 0;
            this._Text1_48.Name = "_Text1_48";
            this._Text1_48.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_48.SelectTextOnEnter = true;
            this._Text1_48.Size = new System.Drawing.Size(167, 23);
            this._Text1_48.SuppressMessages = false;
            this._Text1_48.SuppressSelectOnFocus = false;
            this._Text1_48.TabIndex = 37;
            this._Text1_48.Tag = " ";
            this._Text1_48.Text = "Posting Account Number";
            this._Text1_48.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_48.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_48.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_48.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this._Text1_40);
            this.groupBox3.Controls.Add(this._Text1_41);
            this.groupBox3.ForeColor = System.Drawing.SystemColors.ControlText;
            this.groupBox3.Location = new System.Drawing.Point(20, 14);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(350, 97);
            this.groupBox3.TabIndex = 35;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Company bank information for EFT payments";
            // 
            // _Text1_40
            // 
            this._Text1_40.AcceptsReturn = true;
            this._Text1_40.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_40.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_40.DataChanged = true;
            this._Text1_40.DataField = "cmpany.vndoid";
            this._Text1_40.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_40.HideCaret = false;
            this._Text1_40.KillF7Default = false;
            this._Text1_40.Location = new System.Drawing.Point(163, 27);
            this._Text1_40.MaxLength = 0;
            this._Text1_40.Name = "_Text1_40";
            this._Text1_40.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_40.SelectTextOnEnter = true;
            this._Text1_40.Size = new System.Drawing.Size(167, 23);
            this._Text1_40.SuppressMessages = false;
            this._Text1_40.SuppressSelectOnFocus = false;
            this._Text1_40.TabIndex = 35;
            this._Text1_40.Tag = " ";
            this._Text1_40.Text = "Originator\'s ID";
            this._Text1_40.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_40.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_40.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_40.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // _Text1_41
            // 
            this._Text1_41.AcceptsReturn = true;
            this._Text1_41.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_41.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_41.DataChanged = true;
            this._Text1_41.DataField = "cmpany.vndctr";
            this._Text1_41.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_41.HideCaret = false;
            this._Text1_41.KillF7Default = false;
            this._Text1_41.Location = new System.Drawing.Point(163, 54);
            this._Text1_41.MaxLength = 0;
            this._Text1_41.Name = "_Text1_41";
            this._Text1_41.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_41.SelectTextOnEnter = true;
            this._Text1_41.Size = new System.Drawing.Size(167, 23);
            this._Text1_41.SuppressMessages = false;
            this._Text1_41.SuppressSelectOnFocus = false;
            this._Text1_41.TabIndex = 36;
            this._Text1_41.Tag = " ";
            this._Text1_41.Text = "Data Centre";
            this._Text1_41.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_41.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_41.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_41.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // groupBox4
            // 
            this.groupBox4.BackColor = System.Drawing.SystemColors.Control;
            this.groupBox4.Controls.Add(this._Text1_63);
            this.groupBox4.Controls.Add(this.groupBox6);
            this.groupBox4.Controls.Add(this.groupBox5);
            this.groupBox4.Controls.Add(this.label11);
            this.groupBox4.Controls.Add(this._Check1_9);
            this.groupBox4.Controls.Add(this._Check1_10);
            this.groupBox4.ForeColor = System.Drawing.SystemColors.ControlText;
            this.groupBox4.Location = new System.Drawing.Point(20, 139);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(713, 252);
            this.groupBox4.TabIndex = 38;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "Options for EFT payment file";
            // 
            // _Text1_63
            // 
            this._Text1_63.AcceptsReturn = true;
            this._Text1_63.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_63.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_63.DataChanged = true;
            this._Text1_63.DataField = "cmpany.vndrbc";
            this._Text1_63.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_63.HideCaret = false;
            this._Text1_63.KillF7Default = false;
            this._Text1_63.Location = new System.Drawing.Point(506, 192);
            this._Text1_63.MaxLength = 0;
            this._Text1_63.Name = "_Text1_63";
            this._Text1_63.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_63.SelectTextOnEnter = true;
            this._Text1_63.Size = new System.Drawing.Size(167, 23);
            this._Text1_63.SuppressMessages = false;
            this._Text1_63.SuppressSelectOnFocus = false;
            this._Text1_63.TabIndex = 46;
            this._Text1_63.Tag = " ";
            this._Text1_63.Text = "RBC Header";
            // 
            // groupBox6
            // 
            this.groupBox6.Controls.Add(this._Text1_45);
            this.groupBox6.Controls.Add(this._Text1_46);
            this.groupBox6.Controls.Add(this._Text1_47);
            this.groupBox6.Location = new System.Drawing.Point(366, 30);
            this.groupBox6.Name = "groupBox6";
            this.groupBox6.Size = new System.Drawing.Size(327, 124);
            this.groupBox6.TabIndex = 41;
            this.groupBox6.TabStop = false;
            this.groupBox6.Text = "Settlement Account Information";
            // 
            // _Text1_45
            // 
            this._Text1_45.AcceptsReturn = true;
            this._Text1_45.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_45.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_45.DataChanged = true;
            this._Text1_45.DataField = "cmpany.vndist";
            this._Text1_45.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_45.HideCaret = false;
            this._Text1_45.KillF7Default = false;
            this._Text1_45.Location = new System.Drawing.Point(140, 28);
            this._Text1_45.MaxLength = 0;
            this._Text1_45.Name = "_Text1_45";
            this._Text1_45.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_45.SelectTextOnEnter = true;
            this._Text1_45.Size = new System.Drawing.Size(167, 23);
            this._Text1_45.SuppressMessages = false;
            this._Text1_45.SuppressSelectOnFocus = false;
            this._Text1_45.TabIndex = 41;
            this._Text1_45.Tag = " ";
            this._Text1_45.Text = "Institution # for Settlement";
            this._Text1_45.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_45.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_45.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_45.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // _Text1_46
            // 
            this._Text1_46.AcceptsReturn = true;
            this._Text1_46.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_46.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_46.DataChanged = true;
            this._Text1_46.DataField = "cmpany.vndsrt";
            this._Text1_46.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_46.HideCaret = false;
            this._Text1_46.KillF7Default = false;
            this._Text1_46.Location = new System.Drawing.Point(140, 57);
            this._Text1_46.MaxLength = 0;
            this._Text1_46.Name = "_Text1_46";
            this._Text1_46.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_46.SelectTextOnEnter = true;
            this._Text1_46.Size = new System.Drawing.Size(167, 23);
            this._Text1_46.SuppressMessages = false;
            this._Text1_46.SuppressSelectOnFocus = false;
            this._Text1_46.TabIndex = 42;
            this._Text1_46.Tag = " ";
            this._Text1_46.Text = "Settlement Routing#";
            this._Text1_46.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_46.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_46.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_46.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // _Text1_47
            // 
            this._Text1_47.AcceptsReturn = true;
            this._Text1_47.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_47.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_47.DataChanged = true;
            this._Text1_47.DataField = "cmpany.vndast";
            this._Text1_47.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_47.HideCaret = false;
            this._Text1_47.KillF7Default = false;
            this._Text1_47.Location = new System.Drawing.Point(140, 86);
            this._Text1_47.MaxLength = 0;
            this._Text1_47.Name = "_Text1_47";
            this._Text1_47.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_47.SelectTextOnEnter = true;
            this._Text1_47.Size = new System.Drawing.Size(167, 23);
            this._Text1_47.SuppressMessages = false;
            this._Text1_47.SuppressSelectOnFocus = false;
            this._Text1_47.TabIndex = 43;
            this._Text1_47.Tag = " ";
            this._Text1_47.Text = "Settlement Account Indicator";
            this._Text1_47.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_47.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_47.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_47.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // groupBox5
            // 
            this.groupBox5.Controls.Add(this._Text1_42);
            this.groupBox5.Controls.Add(this._Text1_43);
            this.groupBox5.Controls.Add(this._Text1_44);
            this.groupBox5.Location = new System.Drawing.Point(20, 30);
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.Size = new System.Drawing.Size(327, 124);
            this.groupBox5.TabIndex = 38;
            this.groupBox5.TabStop = false;
            this.groupBox5.Text = "Returns Account Information";
            // 
            // _Text1_42
            // 
            this._Text1_42.AcceptsReturn = true;
            this._Text1_42.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_42.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_42.DataChanged = true;
            this._Text1_42.DataField = "cmpany.vndirt";
            this._Text1_42.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_42.HideCaret = false;
            this._Text1_42.KillF7Default = false;
            this._Text1_42.Location = new System.Drawing.Point(140, 28);
            this._Text1_42.MaxLength = 0;
            this._Text1_42.Name = "_Text1_42";
            this._Text1_42.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_42.SelectTextOnEnter = true;
            this._Text1_42.Size = new System.Drawing.Size(167, 23);
            this._Text1_42.SuppressMessages = false;
            this._Text1_42.SuppressSelectOnFocus = false;
            this._Text1_42.TabIndex = 38;
            this._Text1_42.Tag = " ";
            this._Text1_42.Text = "Institution # for Returns";
            this._Text1_42.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_42.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_42.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_42.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // _Text1_43
            // 
            this._Text1_43.AcceptsReturn = true;
            this._Text1_43.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_43.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_43.DataChanged = true;
            this._Text1_43.DataField = "cmpany.vndrrt";
            this._Text1_43.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_43.HideCaret = false;
            this._Text1_43.KillF7Default = false;
            this._Text1_43.Location = new System.Drawing.Point(140, 57);
            this._Text1_43.MaxLength = 0;
            this._Text1_43.Name = "_Text1_43";
            this._Text1_43.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_43.SelectTextOnEnter = true;
            this._Text1_43.Size = new System.Drawing.Size(167, 23);
            this._Text1_43.SuppressMessages = false;
            this._Text1_43.SuppressSelectOnFocus = false;
            this._Text1_43.TabIndex = 39;
            this._Text1_43.Tag = " ";
            this._Text1_43.Text = "Returns Routing#";
            this._Text1_43.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_43.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_43.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_43.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // _Text1_44
            // 
            this._Text1_44.AcceptsReturn = true;
            this._Text1_44.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_44.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_44.DataChanged = true;
            this._Text1_44.DataField = "cmpany.vndart";
            this._Text1_44.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_44.HideCaret = false;
            this._Text1_44.KillF7Default = false;
            this._Text1_44.Location = new System.Drawing.Point(140, 86);
            this._Text1_44.MaxLength = 0;
            this._Text1_44.Name = "_Text1_44";
            this._Text1_44.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_44.SelectTextOnEnter = true;
            this._Text1_44.Size = new System.Drawing.Size(167, 23);
            this._Text1_44.SuppressMessages = false;
            this._Text1_44.SuppressSelectOnFocus = false;
            this._Text1_44.TabIndex = 40;
            this._Text1_44.Tag = " ";
            this._Text1_44.Text = "Account Number for Returns";
            this._Text1_44.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_44.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_44.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_44.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(138, 171);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(131, 15);
            this.label11.TabIndex = 4;
            this.label11.Text = "File formatting options:";
            // 
            // _Check1_9
            // 
            this._Check1_9.AutoSize = true;
            this._Check1_9.BackColor = System.Drawing.SystemColors.Control;
            this._Check1_9.Cursor = System.Windows.Forms.Cursors.Default;
            this._Check1_9.DataChanged = false;
            this._Check1_9.DataField = "cmpany.vndhrd";
            this._Check1_9.ForeColor = System.Drawing.SystemColors.ControlText;
            this._Check1_9.Location = new System.Drawing.Point(160, 194);
            this._Check1_9.Name = "_Check1_9";
            this._Check1_9.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Check1_9.Size = new System.Drawing.Size(174, 19);
            this._Check1_9.TabIndex = 44;
            this._Check1_9.Tag = "";
            this._Check1_9.Text = "Include optional hard return";
            this._Check1_9.UseVisualStyleBackColor = false;
            this._Check1_9.CheckStateChanged += new System.EventHandler(this.Check1_CheckStateChanged);
            this._Check1_9.Click += new System.EventHandler(this.Check1_Click);
            this._Check1_9.Enter += new System.EventHandler(this.Check1_Enter);
            this._Check1_9.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Check1_KeyDown);
            // 
            // _Check1_10
            // 
            this._Check1_10.AutoSize = true;
            this._Check1_10.BackColor = System.Drawing.SystemColors.Control;
            this._Check1_10.Cursor = System.Windows.Forms.Cursors.Default;
            this._Check1_10.DataChanged = false;
            this._Check1_10.DataField = "cmpany.vndtrc";
            this._Check1_10.ForeColor = System.Drawing.SystemColors.ControlText;
            this._Check1_10.Location = new System.Drawing.Point(160, 217);
            this._Check1_10.Name = "_Check1_10";
            this._Check1_10.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Check1_10.Size = new System.Drawing.Size(218, 19);
            this._Check1_10.TabIndex = 45;
            this._Check1_10.Tag = "";
            this._Check1_10.Text = "Include optional Item Trace Number";
            this._Check1_10.UseVisualStyleBackColor = false;
            this._Check1_10.CheckStateChanged += new System.EventHandler(this.Check1_CheckStateChanged);
            this._Check1_10.Click += new System.EventHandler(this.Check1_Click);
            this._Check1_10.Enter += new System.EventHandler(this.Check1_Enter);
            this._Check1_10.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Check1_KeyDown);
            // 
            // creditCard
            // 
            this.creditCard.Controls.Add(this.panel15);
            this.creditCard.Location = new System.Drawing.Point(4, 26);
            this.creditCard.Name = "creditCard";
            this.creditCard.Size = new System.Drawing.Size(752, 413);
            this.creditCard.TabIndex = 6;
            this.creditCard.Text = "Electronic Receipts Setup";
            this.creditCard.UseVisualStyleBackColor = true;
            // 
            // panel15
            // 
            this.panel15.BackColor = System.Drawing.SystemColors.Control;
            this.panel15.Controls.Add(this.lnkWhatIsVault);
            this.panel15.Controls.Add(this._Check1_13);
            this.panel15.Controls.Add(this._Text1_61);
            this.panel15.Controls.Add(this.groupBox11);
            this.panel15.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel15.Location = new System.Drawing.Point(0, 0);
            this.panel15.Margin = new System.Windows.Forms.Padding(0);
            this.panel15.Name = "panel15";
            this.panel15.Size = new System.Drawing.Size(752, 413);
            this.panel15.TabIndex = 18;
            // 
            // lnkWhatIsVault
            // 
            this.lnkWhatIsVault.ActiveLinkColor = System.Drawing.Color.Blue;
            this.lnkWhatIsVault.AutoSize = true;
            this.lnkWhatIsVault.BackColor = System.Drawing.Color.Transparent;
            this.lnkWhatIsVault.ForeColor = System.Drawing.Color.Blue;
            this.lnkWhatIsVault.LinkBehavior = System.Windows.Forms.LinkBehavior.AlwaysUnderline;
            this.lnkWhatIsVault.LinkColor = System.Drawing.Color.Blue;
            this.lnkWhatIsVault.Location = new System.Drawing.Point(418, 116);
            this.lnkWhatIsVault.Name = "lnkWhatIsVault";
            this.lnkWhatIsVault.Size = new System.Drawing.Size(182, 15);
            this.lnkWhatIsVault.TabIndex = 61;
            this.lnkWhatIsVault.TabStop = true;
            this.lnkWhatIsVault.Text = "What is the Sage Exchange Vault?";
            this.lnkWhatIsVault.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lnkWhatIsVault.VisitedLinkColor = System.Drawing.Color.Blue;
            this.lnkWhatIsVault.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkWhatIsVault_LinkClicked);
            this.lnkWhatIsVault.MouseEnter += new System.EventHandler(this.lnkWhatIsVault_MouseEnter);
            this.lnkWhatIsVault.MouseLeave += new System.EventHandler(this.lnkWhatIsVault_MouseLeave);
            // 
            // _Check1_13
            // 
            this._Check1_13.AutoSize = true;
            this._Check1_13.BackColor = System.Drawing.SystemColors.Control;
            this._Check1_13.Cursor = System.Windows.Forms.Cursors.Default;
            this._Check1_13.DataChanged = false;
            this._Check1_13.DataField = "cmpany.usevlt";
            this._Check1_13.ForeColor = System.Drawing.SystemColors.ControlText;
            this._Check1_13.Location = new System.Drawing.Point(402, 84);
            this._Check1_13.Name = "_Check1_13";
            this._Check1_13.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Check1_13.Size = new System.Drawing.Size(311, 49);
            this._Check1_13.TabIndex = 60;
            this._Check1_13.Tag = "ND";
            this._Check1_13.Text = "Allow client credit card and bank account information\r\nto be securely stored in t" +
    "he Sage Exchange Vault.\r\n    ";
            this._Check1_13.UseVisualStyleBackColor = false;
            this._Check1_13.CheckStateChanged += new System.EventHandler(this.Check1_CheckStateChanged);
            this._Check1_13.Click += new System.EventHandler(this.Check1_Click);
            this._Check1_13.Enter += new System.EventHandler(this.Check1_Enter);
            this._Check1_13.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Check1_KeyDown);
            this._Check1_13.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Check1_KeyPress);
            // 
            // _Text1_61
            // 
            this._Text1_61.AcceptsReturn = true;
            this._Text1_61.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_61.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_61.DataChanged = true;
            this._Text1_61.DataField = "cmpany.ccdact";
            this._Text1_61.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_61.HideCaret = false;
            this._Text1_61.KillF7Default = false;
            this._Text1_61.Location = new System.Drawing.Point(526, 41);
            this._Text1_61.MaxLength = 0;
            this._Text1_61.Name = "_Text1_61";
            this._Text1_61.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_61.SelectTextOnEnter = true;
            this._Text1_61.Size = new System.Drawing.Size(167, 23);
            this._Text1_61.SuppressMessages = false;
            this._Text1_61.SuppressSelectOnFocus = false;
            this._Text1_61.TabIndex = 59;
            this._Text1_61.Tag = " ";
            this._Text1_61.Text = "Posting Account Number";
            this._Text1_61.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_61.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_61.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_61.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // groupBox11
            // 
            this.groupBox11.Controls.Add(this.btnValidateMerchant);
            this.groupBox11.Controls.Add(this._Text1_58);
            this.groupBox11.Controls.Add(this._Text1_59);
            this.groupBox11.ForeColor = System.Drawing.SystemColors.ControlText;
            this.groupBox11.Location = new System.Drawing.Point(20, 14);
            this.groupBox11.Name = "groupBox11";
            this.groupBox11.Size = new System.Drawing.Size(350, 120);
            this.groupBox11.TabIndex = 35;
            this.groupBox11.TabStop = false;
            this.groupBox11.Text = "Sage Payment Solutions Merchant Credentials";
            // 
            // _Text1_58
            // 
            this._Text1_58.AcceptsReturn = true;
            this._Text1_58.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_58.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_58.DataChanged = true;
            this._Text1_58.DataField = "cmpany.ccdmid";
            this._Text1_58.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_58.HideCaret = false;
            this._Text1_58.KillF7Default = false;
            this._Text1_58.Location = new System.Drawing.Point(163, 27);
            this._Text1_58.MaxLength = 0;
            this._Text1_58.Name = "_Text1_58";
            this._Text1_58.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_58.SelectTextOnEnter = true;
            this._Text1_58.Size = new System.Drawing.Size(167, 23);
            this._Text1_58.SuppressMessages = false;
            this._Text1_58.SuppressSelectOnFocus = false;
            this._Text1_58.TabIndex = 55;
            this._Text1_58.Tag = " ";
            this._Text1_58.Text = "Merchant ID";
            this._Text1_58.TextChanged += new System.EventHandler(this.Text1_TextChanged);
            this._Text1_58.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_58.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_58.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_58.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // _Text1_59
            // 
            this._Text1_59.AcceptsReturn = true;
            this._Text1_59.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_59.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_59.DataChanged = true;
            this._Text1_59.DataField = "cmpany.ccdmky";
            this._Text1_59.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_59.HideCaret = false;
            this._Text1_59.KillF7Default = false;
            this._Text1_59.Location = new System.Drawing.Point(163, 54);
            this._Text1_59.MaxLength = 0;
            this._Text1_59.Name = "_Text1_59";
            this._Text1_59.PasswordChar = '*';
            this._Text1_59.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_59.SelectTextOnEnter = true;
            this._Text1_59.Size = new System.Drawing.Size(167, 23);
            this._Text1_59.SuppressMessages = false;
            this._Text1_59.SuppressSelectOnFocus = false;
            this._Text1_59.TabIndex = 56;
            this._Text1_59.Tag = " ";
            this._Text1_59.Text = "Merchant Key";
            this._Text1_59.TextChanged += new System.EventHandler(this.Text1_TextChanged);
            this._Text1_59.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_59.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_59.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_59.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // tabPage3
            // 
            this.tabPage3.BackColor = System.Drawing.Color.Transparent;
            this.tabPage3.Controls.Add(this.panel13);
            this.tabPage3.Location = new System.Drawing.Point(4, 26);
            this.tabPage3.Margin = new System.Windows.Forms.Padding(0);
            this.tabPage3.Name = "tabPage3";
            this.tabPage3.Size = new System.Drawing.Size(752, 413);
            this.tabPage3.TabIndex = 2;
            this.tabPage3.Text = "Email and Fax Configuration";
            this.tabPage3.UseVisualStyleBackColor = true;
            // 
            // panel13
            // 
            this.panel13.BackColor = System.Drawing.SystemColors.Control;
            this.panel13.Controls.Add(this.Shape3);
            this.panel13.Controls.Add(this.Shape5);
            this.panel13.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel13.Location = new System.Drawing.Point(0, 0);
            this.panel13.Margin = new System.Windows.Forms.Padding(0);
            this.panel13.Name = "panel13";
            this.panel13.Size = new System.Drawing.Size(752, 413);
            this.panel13.TabIndex = 35;
            // 
            // Shape3
            // 
            this.Shape3.BackColor = System.Drawing.SystemColors.Control;
            this.Shape3.Controls.Add(this._Check1_5);
            this.Shape3.Controls.Add(this._Text1_14);
            this.Shape3.Controls.Add(this._Check1_4);
            this.Shape3.Controls.Add(this._Text1_13);
            this.Shape3.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Shape3.Location = new System.Drawing.Point(20, 14);
            this.Shape3.Name = "Shape3";
            this.Shape3.Size = new System.Drawing.Size(399, 147);
            this.Shape3.TabIndex = 53;
            this.Shape3.TabStop = false;
            this.Shape3.Text = "SMTP Mail Configuration";
            // 
            // _Check1_5
            // 
            this._Check1_5.AutoSize = true;
            this._Check1_5.DataChanged = false;
            this._Check1_5.DataField = "cmpany.usessl";
            this._Check1_5.Location = new System.Drawing.Point(156, 110);
            this._Check1_5.Name = "_Check1_5";
            this._Check1_5.Size = new System.Drawing.Size(66, 19);
            this._Check1_5.TabIndex = 68;
            this._Check1_5.Tag = "";
            this._Check1_5.Text = "Use SSL";
            this._Check1_5.UseVisualStyleBackColor = true;
            this._Check1_5.CheckStateChanged += new System.EventHandler(this.Check1_CheckStateChanged);
            this._Check1_5.Click += new System.EventHandler(this.Check1_Click);
            this._Check1_5.Enter += new System.EventHandler(this.Check1_Enter);
            this._Check1_5.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Check1_KeyDown);
            this._Check1_5.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Check1_KeyPress);
            // 
            // _Text1_14
            // 
            this._Text1_14.AcceptsReturn = true;
            this._Text1_14.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_14.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_14.DataChanged = true;
            this._Text1_14.DataField = "cmpany.svrprt";
            this._Text1_14.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_14.HideCaret = false;
            this._Text1_14.KillF7Default = false;
            this._Text1_14.Location = new System.Drawing.Point(154, 54);
            this._Text1_14.MaxLength = 0;
            this._Text1_14.Name = "_Text1_14";
            this._Text1_14.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_14.SelectTextOnEnter = true;
            this._Text1_14.Size = new System.Drawing.Size(220, 23);
            this._Text1_14.SuppressMessages = false;
            this._Text1_14.SuppressSelectOnFocus = false;
            this._Text1_14.TabIndex = 66;
            this._Text1_14.Tag = "";
            this._Text1_14.Text = "Port#";
            this._Text1_14.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_14.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_14.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_14.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // _Check1_4
            // 
            this._Check1_4.AutoSize = true;
            this._Check1_4.BackColor = System.Drawing.SystemColors.Control;
            this._Check1_4.Cursor = System.Windows.Forms.Cursors.Default;
            this._Check1_4.DataChanged = false;
            this._Check1_4.DataField = "cmpany.reqaut";
            this._Check1_4.ForeColor = System.Drawing.SystemColors.ControlText;
            this._Check1_4.Location = new System.Drawing.Point(156, 85);
            this._Check1_4.Name = "_Check1_4";
            this._Check1_4.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Check1_4.Size = new System.Drawing.Size(151, 19);
            this._Check1_4.TabIndex = 67;
            this._Check1_4.Tag = "ND";
            this._Check1_4.Text = "Requires authentication";
            this._Check1_4.UseVisualStyleBackColor = false;
            this._Check1_4.CheckStateChanged += new System.EventHandler(this.Check1_CheckStateChanged);
            this._Check1_4.Click += new System.EventHandler(this.Check1_Click);
            this._Check1_4.Enter += new System.EventHandler(this.Check1_Enter);
            this._Check1_4.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Check1_KeyDown);
            this._Check1_4.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Check1_KeyPress);
            // 
            // _Text1_13
            // 
            this._Text1_13.AcceptsReturn = true;
            this._Text1_13.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_13.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_13.DataChanged = true;
            this._Text1_13.DataField = "cmpany.emlsvr";
            this._Text1_13.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_13.HideCaret = false;
            this._Text1_13.KillF7Default = false;
            this._Text1_13.Location = new System.Drawing.Point(155, 27);
            this._Text1_13.MaxLength = 0;
            this._Text1_13.Name = "_Text1_13";
            this._Text1_13.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_13.SelectTextOnEnter = true;
            this._Text1_13.Size = new System.Drawing.Size(220, 23);
            this._Text1_13.SuppressMessages = false;
            this._Text1_13.SuppressSelectOnFocus = false;
            this._Text1_13.TabIndex = 65;
            this._Text1_13.Tag = " ";
            this._Text1_13.Text = "email server name";
            this._Text1_13.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_13.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_13.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_13.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // Shape5
            // 
            this.Shape5.BackColor = System.Drawing.SystemColors.Control;
            this.Shape5.Controls.Add(this._Text1_16);
            this.Shape5.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Shape5.Location = new System.Drawing.Point(20, 180);
            this.Shape5.Name = "Shape5";
            this.Shape5.Size = new System.Drawing.Size(399, 68);
            this.Shape5.TabIndex = 57;
            this.Shape5.TabStop = false;
            this.Shape5.Text = "Fax Configuration";
            // 
            // _Text1_16
            // 
            this._Text1_16.AcceptsReturn = true;
            this._Text1_16.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_16.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_16.DataChanged = true;
            this._Text1_16.DataField = "cmpany.dilout";
            this._Text1_16.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_16.HideCaret = false;
            this._Text1_16.KillF7Default = false;
            this._Text1_16.Location = new System.Drawing.Point(154, 27);
            this._Text1_16.MaxLength = 0;
            this._Text1_16.Name = "_Text1_16";
            this._Text1_16.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_16.SelectTextOnEnter = true;
            this._Text1_16.Size = new System.Drawing.Size(221, 23);
            this._Text1_16.SuppressMessages = false;
            this._Text1_16.SuppressSelectOnFocus = false;
            this._Text1_16.TabIndex = 69;
            this._Text1_16.Tag = " ";
            this._Text1_16.Text = "Dialout";
            this._Text1_16.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_16.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_16.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_16.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // StatusBar1
            // 
            this.StatusBar1.BackColor = System.Drawing.SystemColors.GradientInactiveCaption;
            this.StatusBar1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Visible;
            this.StatusBar1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.StatuBar1});
            this.StatusBar1.Location = new System.Drawing.Point(0, 540);
            this.StatusBar1.Name = "StatusBar1";
            this.StatusBar1.Size = new System.Drawing.Size(784, 22);
            this.StatusBar1.SizingGrip = false;
            this.StatusBar1.TabIndex = 54;
            // 
            // StatuBar1
            // 
            this.StatuBar1.Name = "StatuBar1";
            this.StatuBar1.Size = new System.Drawing.Size(769, 17);
            this.StatuBar1.Spring = true;
            this.StatuBar1.Text = "toolStripStatusLabel1";
            this.StatuBar1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // MainMenu1
            // 
            this.MainMenu1.BackColor = System.Drawing.SystemColors.GradientInactiveCaption;
            this.MainMenu1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.Mnu_File,
            this.Mnu_Edit,
            this.Mnu_Options,
            this.Mnu_Help});
            this.MainMenu1.Location = new System.Drawing.Point(0, 0);
            this.MainMenu1.Name = "MainMenu1";
            this.MainMenu1.Size = new System.Drawing.Size(784, 24);
            this.MainMenu1.TabIndex = 44;
            // 
            // Mnu_File
            // 
            this.Mnu_File.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.Mnu_Save,
            this.toolStripSeparator1,
            this.Mnu_Exit});
            this.Mnu_File.Name = "Mnu_File";
            this.Mnu_File.Size = new System.Drawing.Size(37, 20);
            this.Mnu_File.Text = "&File";
            // 
            // Mnu_Save
            // 
            this.Mnu_Save.Name = "Mnu_Save";
            this.Mnu_Save.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.S)));
            this.Mnu_Save.Size = new System.Drawing.Size(138, 22);
            this.Mnu_Save.Text = "&Save";
            this.Mnu_Save.Click += new System.EventHandler(this.Mnu_Save_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(135, 6);
            // 
            // Mnu_Exit
            // 
            this.Mnu_Exit.Name = "Mnu_Exit";
            this.Mnu_Exit.Size = new System.Drawing.Size(138, 22);
            this.Mnu_Exit.Text = "E&xit";
            this.Mnu_Exit.Click += new System.EventHandler(this.Mnu_Exit_Click);
            // 
            // Mnu_Edit
            // 
            this.Mnu_Edit.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.Mnu_Notes});
            this.Mnu_Edit.Name = "Mnu_Edit";
            this.Mnu_Edit.Size = new System.Drawing.Size(39, 20);
            this.Mnu_Edit.Text = "&Edit";
            // 
            // Mnu_Notes
            // 
            this.Mnu_Notes.Name = "Mnu_Notes";
            this.Mnu_Notes.Size = new System.Drawing.Size(160, 22);
            this.Mnu_Notes.Text = "Company &Notes";
            this.Mnu_Notes.Click += new System.EventHandler(this.Mnu_Notes_Click);
            // 
            // Mnu_Options
            // 
            this.Mnu_Options.CheckOnClick = true;
            this.Mnu_Options.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.Mnu_StateId,
            this.toolStripSeparator2,
            this.Mnu_UseAlternateDateFormat,
            this.mnuSetAsCompanyArchive});
            this.Mnu_Options.Name = "Mnu_Options";
            this.Mnu_Options.Size = new System.Drawing.Size(61, 20);
            this.Mnu_Options.Text = "&Options";
            // 
            // Mnu_StateId
            // 
            this.Mnu_StateId.Name = "Mnu_StateId";
            this.Mnu_StateId.Size = new System.Drawing.Size(240, 22);
            this.Mnu_StateId.Text = "&State Tax Id#";
            this.Mnu_StateId.Click += new System.EventHandler(this.Mnu_StateId_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(237, 6);
            // 
            // Mnu_UseAlternateDateFormat
            // 
            this.Mnu_UseAlternateDateFormat.CheckOnClick = true;
            this.Mnu_UseAlternateDateFormat.Name = "Mnu_UseAlternateDateFormat";
            this.Mnu_UseAlternateDateFormat.Size = new System.Drawing.Size(240, 22);
            this.Mnu_UseAlternateDateFormat.Text = "Use \'mm/dd/yyyy\' Date &Format";
            this.Mnu_UseAlternateDateFormat.Click += new System.EventHandler(this.Mnu_UseAlternateDateFormat_Click);
            // 
            // mnuSetAsCompanyArchive
            // 
            this.mnuSetAsCompanyArchive.Name = "mnuSetAsCompanyArchive";
            this.mnuSetAsCompanyArchive.Size = new System.Drawing.Size(240, 22);
            this.mnuSetAsCompanyArchive.Text = "Set as Company &Archive";
            this.mnuSetAsCompanyArchive.Click += new System.EventHandler(this.mnuSetAsCompanyArchive_Click);
            // 
            // Mnu_Help
            // 
            this.Mnu_Help.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.Mnu_Context});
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
            this.Mnu_Context.Click += new System.EventHandler(this.Mnu_Context_Click);
            // 
            // Frm7_2
            // 
            this.BackColor = System.Drawing.SystemColors.Control;
            this.ClientSize = new System.Drawing.Size(784, 562);
            this.Controls.Add(this.pnlOptionButtons);
            this.Controls.Add(this.mbToolBar1);
            this.Controls.Add(this._Btn_Wnd_0);
            this.Controls.Add(this._Btn_Sht_0);
            this.Controls.Add(this.SSTab1);
            this.Controls.Add(this.StatusBar1);
            this.Controls.Add(this.MainMenu1);
            this.Cursor = System.Windows.Forms.Cursors.Default;
            this.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.HelpContextID = 8002;
            this.Icon = global::ZalriRix.MasterBuilder.Properties.Resources.ProductIcon;
            this.Location = new System.Drawing.Point(70, 89);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Frm7_2";
            this.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Tag = "Frm7_2";
            this.Text = "7-2 Company Information";
            this.Closed += new System.EventHandler(this.Frm7_2_Closed);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Frm7_2_FormClosing);
            this.Load += new System.EventHandler(this.Frm7_2_Load);
            this.pnlOptionButtons.ResumeLayout(false);
            this.SSTab1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.panel11.ResumeLayout(false);
            this.panel11.PerformLayout();
            this.tabPage2.ResumeLayout(false);
            this.panel12.ResumeLayout(false);
            this.grpboxCompanyBankInfo.ResumeLayout(false);
            this.grpboxCompanyBankInfo.PerformLayout();
            this.grpboxACHOptions.ResumeLayout(false);
            this.grpboxACHOptions.PerformLayout();
            this.panel5.ResumeLayout(false);
            this.panel5.PerformLayout();
            this.panel6.ResumeLayout(false);
            this.panel6.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panel7.ResumeLayout(false);
            this.panel7.PerformLayout();
            this.canadaPayroll.ResumeLayout(false);
            this.panel14.ResumeLayout(false);
            this.groupBox7.ResumeLayout(false);
            this.groupBox7.PerformLayout();
            this.groupBox8.ResumeLayout(false);
            this.groupBox8.PerformLayout();
            this.groupBox9.ResumeLayout(false);
            this.groupBox9.PerformLayout();
            this.groupBox10.ResumeLayout(false);
            this.groupBox10.PerformLayout();
            this.tabPage4.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.panel4.ResumeLayout(false);
            this.panel4.PerformLayout();
            this.panel8.ResumeLayout(false);
            this.panel8.PerformLayout();
            this.panel9.ResumeLayout(false);
            this.panel9.PerformLayout();
            this.canadaVendorEFT.ResumeLayout(false);
            this.panel10.ResumeLayout(false);
            this.panel10.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            this.groupBox6.ResumeLayout(false);
            this.groupBox6.PerformLayout();
            this.groupBox5.ResumeLayout(false);
            this.groupBox5.PerformLayout();
            this.creditCard.ResumeLayout(false);
            this.panel15.ResumeLayout(false);
            this.panel15.PerformLayout();
            this.groupBox11.ResumeLayout(false);
            this.groupBox11.PerformLayout();
            this.tabPage3.ResumeLayout(false);
            this.panel13.ResumeLayout(false);
            this.Shape3.ResumeLayout(false);
            this.Shape3.PerformLayout();
            this.Shape5.ResumeLayout(false);
            this.Shape5.PerformLayout();
            this.StatusBar1.ResumeLayout(false);
            this.StatusBar1.PerformLayout();
            this.MainMenu1.ResumeLayout(false);
            this.MainMenu1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
