using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

namespace ZalriRix.MasterBuilder.Forms.Utilities
{
    partial class Frm7_1 : CodePort.Controls.VbxForm
    {
        // NOTE: The following procedure is required by the Windows Form Designer
        // It can be modified using the Windows Form Designer.  
        // Do not modify it using the code editor.
        [DebuggerStepThrough()]
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            ToolTip1 = new System.Windows.Forms.ToolTip(components);
            _Qry_Btn_1 = new System.Windows.Forms.Button();
            _Btn_Wnd_0 = new System.Windows.Forms.Button();
            _Btn_Sht_0 = new System.Windows.Forms.Button();
            btnValidateMerchant = new System.Windows.Forms.Button();
            _Text1_67 = new CodePort.Controls.VbxTextBox();
            pnlOptionButtons = new System.Windows.Forms.Panel();
            mbToolBar1 = new CodePort.Controls.MBToolBar();
            SSTab1 = new System.Windows.Forms.TabControl();
            tabPage1 = new System.Windows.Forms.TabPage();
            panel11 = new System.Windows.Forms.Panel();
            _Text1_66 = new CodePort.Controls.VbxTextBox();
            _Text1_65 = new CodePort.Controls.VbxTextBox();
            _Text1_64 = new CodePort.Controls.VbxTextBox();
            cmbPolicyOriginCode = new CodePort.Controls.VbxComboBox();
            _Text1_37 = new CodePort.Controls.VbxTextBox();
            _Text1_27 = new CodePort.Controls.VbxTextBox();
            _Text1_15 = new CodePort.Controls.VbxTextBox();
            _Text1_5 = new CodePort.Controls.VbxTextBox();
            _Text1_0 = new CodePort.Controls.VbxTextBox();
            _Text1_6 = new CodePort.Controls.VbxTextBox();
            _Text1_39 = new CodePort.Controls.VbxTextBox();
            _Text1_8 = new CodePort.Controls.VbxTextBox();
            _Text1_18 = new CodePort.Controls.VbxTextBox();
            _Text1_10 = new CodePort.Controls.VbxTextBox();
            _Text1_38 = new CodePort.Controls.VbxTextBox();
            _Text1_4 = new CodePort.Controls.VbxTextBox();
            _Text1_9 = new CodePort.Controls.VbxTextBox();
            _Text1_2 = new CodePort.Controls.VbxTextBox();
            Combo1 = new CodePort.Controls.VbxComboBox();
            _Text1_3 = new CodePort.Controls.VbxTextBox();
            _Text1_7 = new CodePort.Controls.VbxTextBox();
            _Text1_1 = new CodePort.Controls.VbxTextBox();
            tabPage2 = new System.Windows.Forms.TabPage();
            panel12 = new System.Windows.Forms.Panel();
            grpboxCompanyBankInfo = new System.Windows.Forms.GroupBox();
            _Text1_11 = new CodePort.Controls.VbxTextBox();
            _Text1_12 = new CodePort.Controls.VbxTextBox();
            ActTyp = new CodePort.Controls.VbxComboBox();
            grpboxACHOptions = new System.Windows.Forms.GroupBox();
            _Text1_78 = new CodePort.Controls.VbxTextBox();
            _Text1_75 = new CodePort.Controls.VbxTextBox();
            _Text1_74 = new CodePort.Controls.VbxTextBox();
            _Text1_68 = new CodePort.Controls.VbxTextBox();
            panel5 = new System.Windows.Forms.Panel();
            radioDestinationName2 = new System.Windows.Forms.RadioButton();
            radioDestinationName1 = new System.Windows.Forms.RadioButton();
            label5 = new System.Windows.Forms.Label();
            panel6 = new System.Windows.Forms.Panel();
            radioOriginRouting4 = new System.Windows.Forms.RadioButton();
            radioOriginRouting3 = new System.Windows.Forms.RadioButton();
            radioOriginRouting2 = new System.Windows.Forms.RadioButton();
            radioOriginRouting1 = new System.Windows.Forms.RadioButton();
            label8 = new System.Windows.Forms.Label();
            label7 = new System.Windows.Forms.Label();
            label2 = new System.Windows.Forms.Label();
            label1 = new System.Windows.Forms.Label();
            cmbIdCodeDesignator = new CodePort.Controls.VbxComboBox();
            _Check1_1 = new CodePort.Controls.VbxCheckBox();
            _Check1_2 = new CodePort.Controls.VbxCheckBox();
            _Check1_3 = new CodePort.Controls.VbxCheckBox();
            _Text1_22 = new CodePort.Controls.VbxTextBox();
            _Text1_21 = new CodePort.Controls.VbxTextBox();
            _Text1_23 = new CodePort.Controls.VbxTextBox();
            panel1 = new System.Windows.Forms.Panel();
            radioOriginName2 = new System.Windows.Forms.RadioButton();
            radioOriginName1 = new System.Windows.Forms.RadioButton();
            panel7 = new System.Windows.Forms.Panel();
            radioDestinationRouting1 = new System.Windows.Forms.RadioButton();
            radioDestinationRouting2 = new System.Windows.Forms.RadioButton();
            canadaPayroll = new System.Windows.Forms.TabPage();
            panel14 = new System.Windows.Forms.Panel();
            groupBox7 = new System.Windows.Forms.GroupBox();
            _Text1_50 = new CodePort.Controls.VbxTextBox();
            _Text1_51 = new CodePort.Controls.VbxTextBox();
            groupBox8 = new System.Windows.Forms.GroupBox();
            _Text1_62 = new CodePort.Controls.VbxTextBox();
            groupBox9 = new System.Windows.Forms.GroupBox();
            _Text1_55 = new CodePort.Controls.VbxTextBox();
            _Text1_56 = new CodePort.Controls.VbxTextBox();
            _Text1_57 = new CodePort.Controls.VbxTextBox();
            groupBox10 = new System.Windows.Forms.GroupBox();
            _Text1_52 = new CodePort.Controls.VbxTextBox();
            _Text1_53 = new CodePort.Controls.VbxTextBox();
            _Text1_54 = new CodePort.Controls.VbxTextBox();
            label12 = new System.Windows.Forms.Label();
            _Check1_11 = new CodePort.Controls.VbxCheckBox();
            _Check1_12 = new CodePort.Controls.VbxCheckBox();
            tabPage4 = new System.Windows.Forms.TabPage();
            panel2 = new System.Windows.Forms.Panel();
            _Text1_30 = new CodePort.Controls.VbxTextBox();
            groupBox1 = new System.Windows.Forms.GroupBox();
            _Text1_25 = new CodePort.Controls.VbxTextBox();
            _Text1_24 = new CodePort.Controls.VbxTextBox();
            ActTypVnd = new CodePort.Controls.VbxComboBox();
            groupBox2 = new System.Windows.Forms.GroupBox();
            _Text1_79 = new CodePort.Controls.VbxTextBox();
            _Text1_77 = new CodePort.Controls.VbxTextBox();
            _Text1_76 = new CodePort.Controls.VbxTextBox();
            label13 = new System.Windows.Forms.Label();
            panel16 = new System.Windows.Forms.Panel();
            radioStandardEntryClassCode1 = new System.Windows.Forms.RadioButton();
            radioStandardEntryClassCode2 = new System.Windows.Forms.RadioButton();
            _Text1_69 = new CodePort.Controls.VbxTextBox();
            panel3 = new System.Windows.Forms.Panel();
            radioDestinationNameVendor2 = new System.Windows.Forms.RadioButton();
            radioDestinationNameVendor1 = new System.Windows.Forms.RadioButton();
            label3 = new System.Windows.Forms.Label();
            panel4 = new System.Windows.Forms.Panel();
            radioOriginRoutingVendor4 = new System.Windows.Forms.RadioButton();
            radioOriginRoutingVendor3 = new System.Windows.Forms.RadioButton();
            radioOriginRoutingVendor2 = new System.Windows.Forms.RadioButton();
            radioOriginRoutingVendor1 = new System.Windows.Forms.RadioButton();
            label4 = new System.Windows.Forms.Label();
            label6 = new System.Windows.Forms.Label();
            label9 = new System.Windows.Forms.Label();
            label10 = new System.Windows.Forms.Label();
            cmbIdCodeDesignatorVendor = new CodePort.Controls.VbxComboBox();
            _Check1_7 = new CodePort.Controls.VbxCheckBox();
            _Check1_6 = new CodePort.Controls.VbxCheckBox();
            _Check1_8 = new CodePort.Controls.VbxCheckBox();
            _Text1_29 = new CodePort.Controls.VbxTextBox();
            _Text1_28 = new CodePort.Controls.VbxTextBox();
            _Text1_26 = new CodePort.Controls.VbxTextBox();
            panel8 = new System.Windows.Forms.Panel();
            radioOriginNameVendor2 = new System.Windows.Forms.RadioButton();
            radioOriginNameVendor1 = new System.Windows.Forms.RadioButton();
            panel9 = new System.Windows.Forms.Panel();
            radioDestinationRoutingVendor1 = new System.Windows.Forms.RadioButton();
            radioDestinationRoutingVendor2 = new System.Windows.Forms.RadioButton();
            canadaVendorEFT = new System.Windows.Forms.TabPage();
            panel10 = new System.Windows.Forms.Panel();
            _Text1_48 = new CodePort.Controls.VbxTextBox();
            groupBox3 = new System.Windows.Forms.GroupBox();
            _Text1_40 = new CodePort.Controls.VbxTextBox();
            _Text1_41 = new CodePort.Controls.VbxTextBox();
            groupBox4 = new System.Windows.Forms.GroupBox();
            _Text1_63 = new CodePort.Controls.VbxTextBox();
            groupBox6 = new System.Windows.Forms.GroupBox();
            _Text1_45 = new CodePort.Controls.VbxTextBox();
            _Text1_46 = new CodePort.Controls.VbxTextBox();
            _Text1_47 = new CodePort.Controls.VbxTextBox();
            groupBox5 = new System.Windows.Forms.GroupBox();
            _Text1_42 = new CodePort.Controls.VbxTextBox();
            _Text1_43 = new CodePort.Controls.VbxTextBox();
            _Text1_44 = new CodePort.Controls.VbxTextBox();
            label11 = new System.Windows.Forms.Label();
            _Check1_9 = new CodePort.Controls.VbxCheckBox();
            _Check1_10 = new CodePort.Controls.VbxCheckBox();
            creditCard = new System.Windows.Forms.TabPage();
            panel15 = new System.Windows.Forms.Panel();
            lnkWhatIsVault = new System.Windows.Forms.LinkLabel();
            _Check1_13 = new CodePort.Controls.VbxCheckBox();
            _Text1_61 = new CodePort.Controls.VbxTextBox();
            groupBox11 = new System.Windows.Forms.GroupBox();
            _Text1_58 = new CodePort.Controls.VbxTextBox();
            _Text1_59 = new CodePort.Controls.VbxTextBox();
            tabPage3 = new System.Windows.Forms.TabPage();
            panel13 = new System.Windows.Forms.Panel();
            grpTwilio = new System.Windows.Forms.GroupBox();
            _Check1_14 = new CodePort.Controls.VbxCheckBox();
            lblTwilioOnServer = new System.Windows.Forms.Label();
            _Text1_73 = new CodePort.Controls.VbxTextBox();
            _Text1_72 = new CodePort.Controls.VbxTextBox();
            _Text1_71 = new CodePort.Controls.VbxTextBox();
            _Text1_70 = new CodePort.Controls.VbxTextBox();
            Shape3 = new System.Windows.Forms.GroupBox();
            _Check1_5 = new CodePort.Controls.VbxCheckBox();
            _Text1_14 = new CodePort.Controls.VbxTextBox();
            _Check1_4 = new CodePort.Controls.VbxCheckBox();
            _Text1_13 = new CodePort.Controls.VbxTextBox();
            Shape5 = new System.Windows.Forms.GroupBox();
            _Text1_16 = new CodePort.Controls.VbxTextBox();
            StatusBar1 = new System.Windows.Forms.StatusStrip();
            StatuBar1 = new System.Windows.Forms.ToolStripStatusLabel();
            MainMenu1 = new System.Windows.Forms.MenuStrip();
            Mnu_File = new System.Windows.Forms.ToolStripMenuItem();
            Mnu_Save = new System.Windows.Forms.ToolStripMenuItem();
            toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            Mnu_Exit = new System.Windows.Forms.ToolStripMenuItem();
            Mnu_Edit = new System.Windows.Forms.ToolStripMenuItem();
            Mnu_Notes = new System.Windows.Forms.ToolStripMenuItem();
            Mnu_View = new System.Windows.Forms.ToolStripMenuItem();
            Mnu_ViewRecordHistory = new System.Windows.Forms.ToolStripMenuItem();
            Mnu_ViewFieldHistory = new System.Windows.Forms.ToolStripMenuItem();
            toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            Mnu_ViewSecurity = new System.Windows.Forms.ToolStripMenuItem();
            Mnu_Options = new System.Windows.Forms.ToolStripMenuItem();
            Mnu_StateId = new System.Windows.Forms.ToolStripMenuItem();
            toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            Mnu_UseAlternateDateFormat = new System.Windows.Forms.ToolStripMenuItem();
            mnuSetAsCompanyArchive = new System.Windows.Forms.ToolStripMenuItem();
            toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            mnuSecurityEncryption = new System.Windows.Forms.ToolStripMenuItem();
            mnuEncryptOn = new System.Windows.Forms.ToolStripMenuItem();
            mnuEncryptOff = new System.Windows.Forms.ToolStripMenuItem();
            Mnu_Help = new System.Windows.Forms.ToolStripMenuItem();
            Mnu_Context = new System.Windows.Forms.ToolStripMenuItem();
            ImportantNotes = new CodePort.Controls.AlertNotes();
            pnlOptionButtons.SuspendLayout();
            SSTab1.SuspendLayout();
            tabPage1.SuspendLayout();
            panel11.SuspendLayout();
            tabPage2.SuspendLayout();
            panel12.SuspendLayout();
            grpboxCompanyBankInfo.SuspendLayout();
            grpboxACHOptions.SuspendLayout();
            panel5.SuspendLayout();
            panel6.SuspendLayout();
            panel1.SuspendLayout();
            panel7.SuspendLayout();
            canadaPayroll.SuspendLayout();
            panel14.SuspendLayout();
            groupBox7.SuspendLayout();
            groupBox8.SuspendLayout();
            groupBox9.SuspendLayout();
            groupBox10.SuspendLayout();
            tabPage4.SuspendLayout();
            panel2.SuspendLayout();
            groupBox1.SuspendLayout();
            groupBox2.SuspendLayout();
            panel16.SuspendLayout();
            panel3.SuspendLayout();
            panel4.SuspendLayout();
            panel8.SuspendLayout();
            panel9.SuspendLayout();
            canadaVendorEFT.SuspendLayout();
            panel10.SuspendLayout();
            groupBox3.SuspendLayout();
            groupBox4.SuspendLayout();
            groupBox6.SuspendLayout();
            groupBox5.SuspendLayout();
            creditCard.SuspendLayout();
            panel15.SuspendLayout();
            groupBox11.SuspendLayout();
            tabPage3.SuspendLayout();
            panel13.SuspendLayout();
            grpTwilio.SuspendLayout();
            Shape3.SuspendLayout();
            Shape5.SuspendLayout();
            StatusBar1.SuspendLayout();
            MainMenu1.SuspendLayout();
            SuspendLayout();
            // 
            // _Qry_Btn_1
            // 
            _Qry_Btn_1.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            _Qry_Btn_1.BackColor = System.Drawing.SystemColors.Control;
            _Qry_Btn_1.Cursor = Cursors.Default;
            _Qry_Btn_1.ForeColor = System.Drawing.SystemColors.ControlText;
            _Qry_Btn_1.Location = new Point(3, 3);
            _Qry_Btn_1.Name = "_Qry_Btn_1";
            _Qry_Btn_1.RightToLeft = RightToLeft.No;
            _Qry_Btn_1.Size = new Size(100, 25);
            _Qry_Btn_1.TabIndex = 50;
            _Qry_Btn_1.TabStop = false;
            _Qry_Btn_1.Tag = "mscfld.71000a";
            _Qry_Btn_1.Text = "State Tax Id#";
            ToolTip1.SetToolTip(_Qry_Btn_1, "Display state tax Id#'s");
            _Qry_Btn_1.UseVisualStyleBackColor = true;
            _Qry_Btn_1.Click += new System.EventHandler(Qry_Btn_Click);
            // 
            // _Btn_Wnd_0
            // 
            _Btn_Wnd_0.BackColor = System.Drawing.SystemColors.Control;
            _Btn_Wnd_0.Cursor = Cursors.Default;
            _Btn_Wnd_0.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
            _Btn_Wnd_0.FlatAppearance.BorderSize = 0;
            _Btn_Wnd_0.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.GradientInactiveCaption;
            _Btn_Wnd_0.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.GradientInactiveCaption;
            _Btn_Wnd_0.FlatStyle = FlatStyle.Flat;
            _Btn_Wnd_0.ForeColor = System.Drawing.SystemColors.ControlText;
            _Btn_Wnd_0.Image = Properties.Resources.Lookup;
            _Btn_Wnd_0.Location = new Point(0, 57);
            _Btn_Wnd_0.Name = "_Btn_Wnd_0";
            _Btn_Wnd_0.RightToLeft = RightToLeft.No;
            _Btn_Wnd_0.Size = new Size(20, 23);
            _Btn_Wnd_0.TabIndex = 30;
            _Btn_Wnd_0.TabStop = false;
            ToolTip1.SetToolTip(_Btn_Wnd_0, "Display lookup window");
            _Btn_Wnd_0.UseVisualStyleBackColor = false;
            _Btn_Wnd_0.Visible = false;
            _Btn_Wnd_0.Click += new System.EventHandler(Btn_Wnd_Click);
            _Btn_Wnd_0.Enter += new System.EventHandler(Btn_Wnd_Enter);
            _Btn_Wnd_0.MouseEnter += new System.EventHandler(Btn_Wnd_MouseEnter);
            _Btn_Wnd_0.MouseLeave += new System.EventHandler(Btn_Wnd_MouseLeave);
            // 
            // _Btn_Sht_0
            // 
            _Btn_Sht_0.BackColor = System.Drawing.SystemColors.Control;
            _Btn_Sht_0.Cursor = Cursors.Default;
            _Btn_Sht_0.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
            _Btn_Sht_0.FlatAppearance.BorderSize = 0;
            _Btn_Sht_0.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.GradientInactiveCaption;
            _Btn_Sht_0.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.GradientInactiveCaption;
            _Btn_Sht_0.FlatStyle = FlatStyle.Flat;
            _Btn_Sht_0.ForeColor = System.Drawing.SystemColors.ControlText;
            _Btn_Sht_0.Image = Properties.Resources.Shortcut;
            _Btn_Sht_0.Location = new Point(0, 86);
            _Btn_Sht_0.Name = "_Btn_Sht_0";
            _Btn_Sht_0.RightToLeft = RightToLeft.No;
            _Btn_Sht_0.Size = new Size(20, 23);
            _Btn_Sht_0.TabIndex = 29;
            _Btn_Sht_0.TabStop = false;
            ToolTip1.SetToolTip(_Btn_Sht_0, "View/Add records");
            _Btn_Sht_0.UseVisualStyleBackColor = false;
            _Btn_Sht_0.Visible = false;
            _Btn_Sht_0.Click += new System.EventHandler(Btn_Sht_Click);
            _Btn_Sht_0.MouseEnter += new System.EventHandler(Btn_Sht_MouseEnter);
            _Btn_Sht_0.MouseLeave += new System.EventHandler(Btn_Sht_MouseLeave);
            // 
            // btnValidateMerchant
            // 
            btnValidateMerchant.BackColor = System.Drawing.SystemColors.Control;
            btnValidateMerchant.Cursor = Cursors.Default;
            btnValidateMerchant.Enabled = false;
            btnValidateMerchant.ForeColor = System.Drawing.SystemColors.ControlText;
            btnValidateMerchant.Location = new Point(163, 81);
            btnValidateMerchant.Name = "btnValidateMerchant";
            btnValidateMerchant.RightToLeft = RightToLeft.No;
            btnValidateMerchant.Size = new Size(167, 25);
            btnValidateMerchant.TabIndex = 142;
            btnValidateMerchant.TabStop = false;
            btnValidateMerchant.Text = "Validate Credentials";
            ToolTip1.SetToolTip(btnValidateMerchant, "Submit the credentials to Paya for validation");
            btnValidateMerchant.UseVisualStyleBackColor = true;
            btnValidateMerchant.Click += new System.EventHandler(btnValidateMerchant_Click);
            // 
            // _Text1_67
            // 
            _Text1_67.BackColor = System.Drawing.SystemColors.Window;
            _Text1_67.DataChanged = true;
            _Text1_67.DataField = "cmpany.lgofle";
            _Text1_67.ForeColor = System.Drawing.SystemColors.WindowText;
            _Text1_67.HasChangeHistory = false;
            _Text1_67.HasSecurity = false;
            _Text1_67.HideCaret = false;
            _Text1_67.IsGridTextBox = false;
            _Text1_67.KillF7Default = false;
            _Text1_67.Location = new Point(493, 348);
            _Text1_67.Name = "_Text1_67";
            _Text1_67.SelectTextOnEnter = true;
            _Text1_67.Size = new Size(200, 23);
            _Text1_67.SuppressMessages = false;
            _Text1_67.SuppressSelectOnFocus = false;
            _Text1_67.TabIndex = 20;
            _Text1_67.Tag = " ";
            _Text1_67.Text = "Logo File";
            _Text1_67.UnderlineColor = System.Drawing.Color.Red;
            _Text1_67.Enter += new System.EventHandler(Text1_Enter);
            _Text1_67.KeyDown += new KeyEventHandler(Text1_KeyDown);
            _Text1_67.KeyPress += new KeyPressEventHandler(Text1_KeyPress);
            _Text1_67.Leave += new System.EventHandler(Text1_Leave);
            // 
            // pnlOptionButtons
            // 
            pnlOptionButtons.BackColor = System.Drawing.SystemColors.MenuBar;
            pnlOptionButtons.Controls.Add(_Qry_Btn_1);
            pnlOptionButtons.Dock = DockStyle.Bottom;
            pnlOptionButtons.Location = new Point(0, 591);
            pnlOptionButtons.Name = "pnlOptionButtons";
            pnlOptionButtons.Size = new Size(784, 28);
            pnlOptionButtons.TabIndex = 55;
            // 
            // mbToolBar1
            // 
            mbToolBar1.BackColor = System.Drawing.SystemColors.MenuBar;
            mbToolBar1.Dock = DockStyle.Top;
            mbToolBar1.Font = new Font("Segoe UI", 9.0f, System.Drawing.FontStyle.Regular, GraphicsUnit.Point, 0);
            mbToolBar1.Location = new Point(0, 24);
            mbToolBar1.Name = "mbToolBar1";
            mbToolBar1.Size = new Size(784, 27);
            mbToolBar1.TabIndex = 56;
            mbToolBar1.TabStop = false;
            // 
            // SSTab1
            // 
            SSTab1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            SSTab1.Controls.Add(tabPage1);
            SSTab1.Controls.Add(tabPage2);
            SSTab1.Controls.Add(canadaPayroll);
            SSTab1.Controls.Add(tabPage4);
            SSTab1.Controls.Add(canadaVendorEFT);
            SSTab1.Controls.Add(creditCard);
            SSTab1.Controls.Add(tabPage3);
            SSTab1.ItemSize = new Size(118, 22);
            SSTab1.Location = new Point(12, 60);
            SSTab1.Name = "SSTab1";
            SSTab1.SelectedIndex = 0;
            SSTab1.Size = new Size(760, 526);
            SSTab1.TabIndex = 0;
            SSTab1.TabStop = false;
            SSTab1.SelectedIndexChanged += new System.EventHandler(this.SSTab1_SelectedIndexChanged);
            // 
            // tabPage1
            // 
            tabPage1.BackColor = System.Drawing.Color.Transparent;
            tabPage1.Controls.Add(panel11);
            tabPage1.Location = new Point(4, 26);
            tabPage1.Margin = new System.Windows.Forms.Padding(0);
            tabPage1.Name = "tabPage1";
            tabPage1.Size = new Size(752, 496);
            tabPage1.TabIndex = 0;
            tabPage1.Text = "General Information";
            tabPage1.UseVisualStyleBackColor = true;
            // 
            // panel11
            // 
            panel11.BackColor = System.Drawing.SystemColors.Control;
            panel11.Controls.Add(_Text1_67);
            panel11.Controls.Add(_Text1_66);
            panel11.Controls.Add(_Text1_65);
            panel11.Controls.Add(_Text1_64);
            panel11.Controls.Add(cmbPolicyOriginCode);
            panel11.Controls.Add(_Text1_37);
            panel11.Controls.Add(_Text1_27);
            panel11.Controls.Add(_Text1_15);
            panel11.Controls.Add(_Text1_5);
            panel11.Controls.Add(_Text1_0);
            panel11.Controls.Add(_Text1_6);
            panel11.Controls.Add(_Text1_39);
            panel11.Controls.Add(_Text1_8);
            panel11.Controls.Add(_Text1_18);
            panel11.Controls.Add(_Text1_10);
            panel11.Controls.Add(_Text1_38);
            panel11.Controls.Add(_Text1_4);
            panel11.Controls.Add(_Text1_9);
            panel11.Controls.Add(_Text1_2);
            panel11.Controls.Add(Combo1);
            panel11.Controls.Add(_Text1_3);
            panel11.Controls.Add(_Text1_7);
            panel11.Controls.Add(_Text1_1);
            panel11.Dock = DockStyle.Fill;
            panel11.Location = new Point(0, 0);
            panel11.Margin = new System.Windows.Forms.Padding(0);
            panel11.Name = "panel11";
            panel11.Size = new Size(752, 496);
            panel11.TabIndex = 0;
            // 
            // _Text1_66
            // 
            _Text1_66.AcceptsReturn = true;
            _Text1_66.BackColor = System.Drawing.SystemColors.Window;
            _Text1_66.Cursor = Cursors.IBeam;
            _Text1_66.DataChanged = true;
            _Text1_66.DataField = "cmpany.eeocde";
            _Text1_66.ForeColor = System.Drawing.SystemColors.WindowText;
            _Text1_66.HasChangeHistory = false;
            _Text1_66.HasSecurity = false;
            _Text1_66.HideCaret = false;
            _Text1_66.IsGridTextBox = false;
            _Text1_66.KillF7Default = false;
            _Text1_66.Location = new Point(493, 211);
            _Text1_66.MaxLength = 0;
            _Text1_66.Name = "_Text1_66";
            _Text1_66.RightToLeft = RightToLeft.No;
            _Text1_66.SelectTextOnEnter = true;
            _Text1_66.Size = new Size(240, 23);
            _Text1_66.SuppressMessages = false;
            _Text1_66.SuppressSelectOnFocus = false;
            _Text1_66.TabIndex = 16;
            _Text1_66.Tag = " ";
            _Text1_66.Text = "EEO NAICS Code";
            _Text1_66.UnderlineColor = System.Drawing.Color.Red;
            _Text1_66.Enter += new System.EventHandler(Text1_Enter);
            _Text1_66.KeyDown += new KeyEventHandler(Text1_KeyDown);
            _Text1_66.KeyPress += new KeyPressEventHandler(Text1_KeyPress);
            _Text1_66.Leave += new System.EventHandler(Text1_Leave);
            // 
            // _Text1_65
            // 
            _Text1_65.AcceptsReturn = true;
            _Text1_65.BackColor = System.Drawing.SystemColors.Window;
            _Text1_65.Cursor = Cursors.IBeam;
            _Text1_65.DataChanged = true;
            _Text1_65.DataField = "cmpany.eeonum";
            _Text1_65.ForeColor = System.Drawing.SystemColors.WindowText;
            _Text1_65.HasChangeHistory = false;
            _Text1_65.HasSecurity = false;
            _Text1_65.HideCaret = false;
            _Text1_65.IsGridTextBox = false;
            _Text1_65.KillF7Default = false;
            _Text1_65.Location = new Point(493, 184);
            _Text1_65.MaxLength = 0;
            _Text1_65.Name = "_Text1_65";
            _Text1_65.RightToLeft = RightToLeft.No;
            _Text1_65.SelectTextOnEnter = true;
            _Text1_65.Size = new Size(240, 23);
            _Text1_65.SuppressMessages = false;
            _Text1_65.SuppressSelectOnFocus = false;
            _Text1_65.TabIndex = 15;
            _Text1_65.Tag = " ";
            _Text1_65.Text = "EEO Establishment#";
            _Text1_65.UnderlineColor = System.Drawing.Color.Red;
            _Text1_65.Enter += new System.EventHandler(Text1_Enter);
            _Text1_65.KeyDown += new KeyEventHandler(Text1_KeyDown);
            _Text1_65.KeyPress += new KeyPressEventHandler(Text1_KeyPress);
            _Text1_65.Leave += new System.EventHandler(Text1_Leave);
            // 
            // _Text1_64
            // 
            _Text1_64.AcceptsReturn = true;
            _Text1_64.BackColor = System.Drawing.SystemColors.Window;
            _Text1_64.Cursor = Cursors.IBeam;
            _Text1_64.DataChanged = true;
            _Text1_64.DataField = "cmpany.cmpclr";
            _Text1_64.ForeColor = System.Drawing.SystemColors.WindowText;
            _Text1_64.HasChangeHistory = false;
            _Text1_64.HasSecurity = false;
            _Text1_64.HideCaret = false;
            _Text1_64.IsGridTextBox = false;
            _Text1_64.KillF7Default = false;
            _Text1_64.Location = new Point(493, 294);
            _Text1_64.MaxLength = 0;
            _Text1_64.Name = "_Text1_64";
            _Text1_64.ReadOnly = true;
            _Text1_64.RightToLeft = RightToLeft.No;
            _Text1_64.SelectTextOnEnter = false;
            _Text1_64.Size = new Size(200, 23);
            _Text1_64.SuppressMessages = false;
            _Text1_64.SuppressSelectOnFocus = false;
            _Text1_64.TabIndex = 18;
            _Text1_64.Tag = " ";
            _Text1_64.Text = "Company Background Color";
            _Text1_64.UnderlineColor = System.Drawing.Color.Empty;
            _Text1_64.Enter += new System.EventHandler(Text1_Enter);
            _Text1_64.KeyDown += new KeyEventHandler(Text1_KeyDown);
            _Text1_64.KeyPress += new KeyPressEventHandler(Text1_KeyPress);
            _Text1_64.Leave += new System.EventHandler(Text1_Leave);
            // 
            // cmbPolicyOriginCode
            // 
            cmbPolicyOriginCode.BackColor = System.Drawing.SystemColors.Window;
            cmbPolicyOriginCode.Cursor = Cursors.Default;
            cmbPolicyOriginCode.DataChanged = false;
            cmbPolicyOriginCode.DataField = "cmpany.acapoc";
            cmbPolicyOriginCode.DropDownStyle = ComboBoxStyle.DropDownList;
            cmbPolicyOriginCode.DropDownStyleIsDropDown = false;
            cmbPolicyOriginCode.ForeColor = System.Drawing.SystemColors.WindowText;
            cmbPolicyOriginCode.HasChangeHistory = false;
            cmbPolicyOriginCode.HasSecurity = false;
            cmbPolicyOriginCode.Location = new Point(493, 129);
            cmbPolicyOriginCode.Name = "cmbPolicyOriginCode";
            cmbPolicyOriginCode.RightToLeft = RightToLeft.No;
            cmbPolicyOriginCode.Size = new Size(240, 23);
            cmbPolicyOriginCode.TabIndex = 14;
            cmbPolicyOriginCode.Tag = "";
            cmbPolicyOriginCode.SelectedIndexChanged += new System.EventHandler(cmbPolicyOriginCode_SelectedIndexChanged);
            cmbPolicyOriginCode.Click += new System.EventHandler(cmbPolicyOriginCode_Click);
            cmbPolicyOriginCode.Enter += new System.EventHandler(cmbPolicyOriginCode_Enter);
            cmbPolicyOriginCode.KeyDown += new KeyEventHandler(cmbPolicyOriginCode_KeyDown);
            cmbPolicyOriginCode.KeyPress += new KeyPressEventHandler(cmbPolicyOriginCode_KeyPress);
            // 
            // _Text1_37
            // 
            _Text1_37.AcceptsReturn = true;
            _Text1_37.BackColor = System.Drawing.SystemColors.Window;
            _Text1_37.Cursor = Cursors.IBeam;
            _Text1_37.DataChanged = true;
            _Text1_37.DataField = "cmpany.ntetxt";
            _Text1_37.ForeColor = System.Drawing.SystemColors.WindowText;
            _Text1_37.HasChangeHistory = false;
            _Text1_37.HasSecurity = false;
            _Text1_37.HideCaret = false;
            _Text1_37.IsGridTextBox = false;
            _Text1_37.KillF7Default = false;
            _Text1_37.Location = new Point(6, 30);
            _Text1_37.MaxLength = 0;
            _Text1_37.Name = "_Text1_37";
            _Text1_37.RightToLeft = RightToLeft.No;
            _Text1_37.SelectTextOnEnter = true;
            _Text1_37.Size = new Size(109, 23);
            _Text1_37.SuppressMessages = false;
            _Text1_37.SuppressSelectOnFocus = false;
            _Text1_37.TabIndex = 32;
            _Text1_37.TabStop = false;
            _Text1_37.Tag = "ND";
            _Text1_37.Text = "Notes (Invisible)";
            _Text1_37.UnderlineColor = System.Drawing.Color.Red;
            _Text1_37.Visible = false;
            _Text1_37.Enter += new System.EventHandler(Text1_Enter);
            _Text1_37.KeyDown += new KeyEventHandler(Text1_KeyDown);
            _Text1_37.KeyPress += new KeyPressEventHandler(Text1_KeyPress);
            _Text1_37.Leave += new System.EventHandler(Text1_Leave);
            // 
            // _Text1_27
            // 
            _Text1_27.AcceptsReturn = true;
            _Text1_27.BackColor = System.Drawing.SystemColors.Window;
            _Text1_27.Cursor = Cursors.IBeam;
            _Text1_27.DataChanged = true;
            _Text1_27.DataField = "cmpany.usrdf2";
            _Text1_27.ForeColor = System.Drawing.SystemColors.WindowText;
            _Text1_27.HasChangeHistory = false;
            _Text1_27.HasSecurity = false;
            _Text1_27.HideCaret = false;
            _Text1_27.IsGridTextBox = false;
            _Text1_27.KillF7Default = false;
            _Text1_27.Location = new Point(493, 49);
            _Text1_27.MaxLength = 0;
            _Text1_27.Name = "_Text1_27";
            _Text1_27.RightToLeft = RightToLeft.No;
            _Text1_27.SelectTextOnEnter = true;
            _Text1_27.Size = new Size(240, 23);
            _Text1_27.SuppressMessages = false;
            _Text1_27.SuppressSelectOnFocus = false;
            _Text1_27.TabIndex = 13;
            _Text1_27.Tag = " ";
            _Text1_27.Text = "User Def2";
            _Text1_27.UnderlineColor = System.Drawing.Color.Red;
            _Text1_27.Enter += new System.EventHandler(Text1_Enter);
            _Text1_27.KeyDown += new KeyEventHandler(Text1_KeyDown);
            _Text1_27.KeyPress += new KeyPressEventHandler(Text1_KeyPress);
            _Text1_27.Leave += new System.EventHandler(Text1_Leave);
            // 
            // _Text1_15
            // 
            _Text1_15.AcceptsReturn = true;
            _Text1_15.BackColor = System.Drawing.SystemColors.Window;
            _Text1_15.Cursor = Cursors.IBeam;
            _Text1_15.DataChanged = true;
            _Text1_15.DataField = "cmpany.usrdf1";
            _Text1_15.ForeColor = System.Drawing.SystemColors.WindowText;
            _Text1_15.HasChangeHistory = false;
            _Text1_15.HasSecurity = false;
            _Text1_15.HideCaret = false;
            _Text1_15.IsGridTextBox = false;
            _Text1_15.KillF7Default = false;
            _Text1_15.Location = new Point(493, 22);
            _Text1_15.MaxLength = 0;
            _Text1_15.Name = "_Text1_15";
            _Text1_15.RightToLeft = RightToLeft.No;
            _Text1_15.SelectTextOnEnter = true;
            _Text1_15.Size = new Size(240, 23);
            _Text1_15.SuppressMessages = false;
            _Text1_15.SuppressSelectOnFocus = false;
            _Text1_15.TabIndex = 12;
            _Text1_15.Tag = " ";
            _Text1_15.Text = "UserDef1";
            _Text1_15.UnderlineColor = System.Drawing.Color.Red;
            _Text1_15.Enter += new System.EventHandler(Text1_Enter);
            _Text1_15.KeyDown += new KeyEventHandler(Text1_KeyDown);
            _Text1_15.KeyPress += new KeyPressEventHandler(Text1_KeyPress);
            _Text1_15.Leave += new System.EventHandler(Text1_Leave);
            // 
            // _Text1_5
            // 
            _Text1_5.AcceptsReturn = true;
            _Text1_5.BackColor = System.Drawing.SystemColors.Window;
            _Text1_5.Cursor = Cursors.IBeam;
            _Text1_5.DataChanged = true;
            _Text1_5.DataField = "cmpany.e_mail";
            _Text1_5.ForeColor = System.Drawing.SystemColors.WindowText;
            _Text1_5.HasChangeHistory = false;
            _Text1_5.HasSecurity = false;
            _Text1_5.HideCaret = false;
            _Text1_5.IsGridTextBox = false;
            _Text1_5.KillF7Default = false;
            _Text1_5.Location = new Point(131, 211);
            _Text1_5.MaxLength = 0;
            _Text1_5.Name = "_Text1_5";
            _Text1_5.RightToLeft = RightToLeft.No;
            _Text1_5.SelectTextOnEnter = true;
            _Text1_5.Size = new Size(200, 23);
            _Text1_5.SuppressMessages = false;
            _Text1_5.SuppressSelectOnFocus = false;
            _Text1_5.TabIndex = 8;
            _Text1_5.Tag = " ";
            _Text1_5.Text = "e-mail address";
            _Text1_5.UnderlineColor = System.Drawing.Color.Red;
            _Text1_5.Enter += new System.EventHandler(Text1_Enter);
            _Text1_5.KeyDown += new KeyEventHandler(Text1_KeyDown);
            _Text1_5.KeyPress += new KeyPressEventHandler(Text1_KeyPress);
            _Text1_5.Leave += new System.EventHandler(Text1_Leave);
            // 
            // _Text1_0
            // 
            _Text1_0.AcceptsReturn = true;
            _Text1_0.BackColor = System.Drawing.SystemColors.Window;
            _Text1_0.Cursor = Cursors.IBeam;
            _Text1_0.DataChanged = true;
            _Text1_0.DataField = "";
            _Text1_0.ForeColor = System.Drawing.SystemColors.WindowText;
            _Text1_0.HasChangeHistory = false;
            _Text1_0.HasSecurity = false;
            _Text1_0.HideCaret = false;
            _Text1_0.IsGridTextBox = false;
            _Text1_0.KillF7Default = false;
            _Text1_0.Location = new Point(10, 108);
            _Text1_0.MaxLength = 0;
            _Text1_0.Name = "_Text1_0";
            _Text1_0.RightToLeft = RightToLeft.No;
            _Text1_0.SelectTextOnEnter = true;
            _Text1_0.Size = new Size(31, 23);
            _Text1_0.SuppressMessages = false;
            _Text1_0.SuppressSelectOnFocus = false;
            _Text1_0.TabIndex = 33;
            _Text1_0.TabStop = false;
            _Text1_0.Tag = " ";
            _Text1_0.Text = "1";
            _Text1_0.UnderlineColor = System.Drawing.Color.Red;
            _Text1_0.Visible = false;
            _Text1_0.Enter += new System.EventHandler(Text1_Enter);
            _Text1_0.KeyDown += new KeyEventHandler(Text1_KeyDown);
            _Text1_0.KeyPress += new KeyPressEventHandler(Text1_KeyPress);
            _Text1_0.Leave += new System.EventHandler(Text1_Leave);
            // 
            // _Text1_6
            // 
            _Text1_6.AcceptsReturn = true;
            _Text1_6.BackColor = System.Drawing.SystemColors.Window;
            _Text1_6.Cursor = Cursors.IBeam;
            _Text1_6.DataChanged = true;
            _Text1_6.DataField = "cmpany.faxnum";
            _Text1_6.ForeColor = System.Drawing.SystemColors.WindowText;
            _Text1_6.HasChangeHistory = false;
            _Text1_6.HasSecurity = false;
            _Text1_6.HideCaret = false;
            _Text1_6.IsGridTextBox = false;
            _Text1_6.KillF7Default = false;
            _Text1_6.Location = new Point(131, 184);
            _Text1_6.MaxLength = 0;
            _Text1_6.Name = "_Text1_6";
            _Text1_6.RightToLeft = RightToLeft.No;
            _Text1_6.SelectTextOnEnter = true;
            _Text1_6.Size = new Size(200, 23);
            _Text1_6.SuppressMessages = false;
            _Text1_6.SuppressSelectOnFocus = false;
            _Text1_6.TabIndex = 7;
            _Text1_6.Tag = " ";
            _Text1_6.Text = "Fax#";
            _Text1_6.UnderlineColor = System.Drawing.Color.Red;
            _Text1_6.Enter += new System.EventHandler(Text1_Enter);
            _Text1_6.KeyDown += new KeyEventHandler(Text1_KeyDown);
            _Text1_6.KeyPress += new KeyPressEventHandler(Text1_KeyPress);
            _Text1_6.Leave += new System.EventHandler(Text1_Leave);
            // 
            // _Text1_39
            // 
            _Text1_39.AcceptsReturn = true;
            _Text1_39.BackColor = System.Drawing.SystemColors.Window;
            _Text1_39.Cursor = Cursors.IBeam;
            _Text1_39.DataChanged = true;
            _Text1_39.DataField = "cmpany.licnum";
            _Text1_39.ForeColor = System.Drawing.SystemColors.WindowText;
            _Text1_39.HasChangeHistory = false;
            _Text1_39.HasSecurity = false;
            _Text1_39.HideCaret = false;
            _Text1_39.IsGridTextBox = false;
            _Text1_39.KillF7Default = false;
            _Text1_39.Location = new Point(131, 294);
            _Text1_39.MaxLength = 0;
            _Text1_39.Name = "_Text1_39";
            _Text1_39.RightToLeft = RightToLeft.No;
            _Text1_39.SelectTextOnEnter = true;
            _Text1_39.Size = new Size(200, 23);
            _Text1_39.SuppressMessages = false;
            _Text1_39.SuppressSelectOnFocus = false;
            _Text1_39.TabIndex = 10;
            _Text1_39.Tag = " ";
            _Text1_39.Text = "License#";
            _Text1_39.UnderlineColor = System.Drawing.Color.Red;
            _Text1_39.Enter += new System.EventHandler(Text1_Enter);
            _Text1_39.KeyDown += new KeyEventHandler(Text1_KeyDown);
            _Text1_39.KeyPress += new KeyPressEventHandler(Text1_KeyPress);
            _Text1_39.Leave += new System.EventHandler(Text1_Leave);
            // 
            // _Text1_8
            // 
            _Text1_8.AcceptsReturn = true;
            _Text1_8.BackColor = System.Drawing.SystemColors.Window;
            _Text1_8.Cursor = Cursors.IBeam;
            _Text1_8.DataChanged = true;
            _Text1_8.DataField = "cmpany.phnnum";
            _Text1_8.ForeColor = System.Drawing.SystemColors.WindowText;
            _Text1_8.HasChangeHistory = false;
            _Text1_8.HasSecurity = false;
            _Text1_8.HideCaret = false;
            _Text1_8.IsGridTextBox = false;
            _Text1_8.KillF7Default = false;
            _Text1_8.Location = new Point(131, 157);
            _Text1_8.MaxLength = 0;
            _Text1_8.Name = "_Text1_8";
            _Text1_8.RightToLeft = RightToLeft.No;
            _Text1_8.SelectTextOnEnter = true;
            _Text1_8.Size = new Size(200, 23);
            _Text1_8.SuppressMessages = false;
            _Text1_8.SuppressSelectOnFocus = false;
            _Text1_8.TabIndex = 6;
            _Text1_8.Tag = " ";
            _Text1_8.Text = "Phone#";
            _Text1_8.UnderlineColor = System.Drawing.Color.Red;
            _Text1_8.Enter += new System.EventHandler(Text1_Enter);
            _Text1_8.KeyDown += new KeyEventHandler(Text1_KeyDown);
            _Text1_8.KeyPress += new KeyPressEventHandler(Text1_KeyPress);
            _Text1_8.Leave += new System.EventHandler(Text1_Leave);
            // 
            // _Text1_18
            // 
            _Text1_18.AcceptsReturn = true;
            _Text1_18.BackColor = System.Drawing.SystemColors.Window;
            _Text1_18.Cursor = Cursors.IBeam;
            _Text1_18.DataChanged = true;
            _Text1_18.DataField = "cmpany.rslnum";
            _Text1_18.ForeColor = System.Drawing.SystemColors.WindowText;
            _Text1_18.HasChangeHistory = false;
            _Text1_18.HasSecurity = false;
            _Text1_18.HideCaret = false;
            _Text1_18.IsGridTextBox = false;
            _Text1_18.KillF7Default = false;
            _Text1_18.Location = new Point(131, 321);
            _Text1_18.MaxLength = 0;
            _Text1_18.Name = "_Text1_18";
            _Text1_18.RightToLeft = RightToLeft.No;
            _Text1_18.SelectTextOnEnter = true;
            _Text1_18.Size = new Size(200, 23);
            _Text1_18.SuppressMessages = false;
            _Text1_18.SuppressSelectOnFocus = false;
            _Text1_18.TabIndex = 11;
            _Text1_18.Tag = " ";
            _Text1_18.Text = "Resale#";
            _Text1_18.UnderlineColor = System.Drawing.Color.Red;
            _Text1_18.Enter += new System.EventHandler(Text1_Enter);
            _Text1_18.KeyDown += new KeyEventHandler(Text1_KeyDown);
            _Text1_18.KeyPress += new KeyPressEventHandler(Text1_KeyPress);
            _Text1_18.Leave += new System.EventHandler(Text1_Leave);
            // 
            // _Text1_10
            // 
            _Text1_10.AcceptsReturn = true;
            _Text1_10.BackColor = System.Drawing.SystemColors.Window;
            _Text1_10.Cursor = Cursors.IBeam;
            _Text1_10.DataChanged = true;
            _Text1_10.DataField = "cmpany.state_";
            _Text1_10.ForeColor = System.Drawing.SystemColors.WindowText;
            _Text1_10.HasChangeHistory = false;
            _Text1_10.HasSecurity = false;
            _Text1_10.HideCaret = false;
            _Text1_10.IsGridTextBox = false;
            _Text1_10.KillF7Default = false;
            _Text1_10.Location = new Point(131, 130);
            _Text1_10.MaxLength = 0;
            _Text1_10.Name = "_Text1_10";
            _Text1_10.RightToLeft = RightToLeft.No;
            _Text1_10.SelectTextOnEnter = true;
            _Text1_10.Size = new Size(40, 23);
            _Text1_10.SuppressMessages = false;
            _Text1_10.SuppressSelectOnFocus = false;
            _Text1_10.TabIndex = 4;
            _Text1_10.Tag = " ";
            _Text1_10.Text = "Ste";
            _Text1_10.UnderlineColor = System.Drawing.Color.Red;
            _Text1_10.Enter += new System.EventHandler(Text1_Enter);
            _Text1_10.KeyDown += new KeyEventHandler(Text1_KeyDown);
            _Text1_10.KeyPress += new KeyPressEventHandler(Text1_KeyPress);
            _Text1_10.Leave += new System.EventHandler(Text1_Leave);
            // 
            // _Text1_38
            // 
            _Text1_38.AcceptsReturn = true;
            _Text1_38.BackColor = System.Drawing.SystemColors.Window;
            _Text1_38.Cursor = Cursors.IBeam;
            _Text1_38.DataChanged = true;
            _Text1_38.DataField = "cmpany.fedtax";
            _Text1_38.ForeColor = System.Drawing.SystemColors.WindowText;
            _Text1_38.HasChangeHistory = false;
            _Text1_38.HasSecurity = false;
            _Text1_38.HideCaret = false;
            _Text1_38.IsGridTextBox = false;
            _Text1_38.KillF7Default = false;
            _Text1_38.Location = new Point(131, 267);
            _Text1_38.MaxLength = 0;
            _Text1_38.Name = "_Text1_38";
            _Text1_38.RightToLeft = RightToLeft.No;
            _Text1_38.SelectTextOnEnter = true;
            _Text1_38.Size = new Size(200, 23);
            _Text1_38.SuppressMessages = false;
            _Text1_38.SuppressSelectOnFocus = false;
            _Text1_38.TabIndex = 9;
            _Text1_38.Tag = " ";
            _Text1_38.Text = "Fed Tax ID#";
            _Text1_38.UnderlineColor = System.Drawing.Color.Red;
            _Text1_38.Enter += new System.EventHandler(Text1_Enter);
            _Text1_38.KeyDown += new KeyEventHandler(Text1_KeyDown);
            _Text1_38.KeyPress += new KeyPressEventHandler(Text1_KeyPress);
            _Text1_38.Leave += new System.EventHandler(Text1_Leave);
            // 
            // _Text1_4
            // 
            _Text1_4.AcceptsReturn = true;
            _Text1_4.BackColor = System.Drawing.SystemColors.Window;
            _Text1_4.Cursor = Cursors.IBeam;
            _Text1_4.DataChanged = true;
            _Text1_4.DataField = "cmpany.zipcde";
            _Text1_4.ForeColor = System.Drawing.SystemColors.WindowText;
            _Text1_4.HasChangeHistory = false;
            _Text1_4.HasSecurity = false;
            _Text1_4.HideCaret = false;
            _Text1_4.IsGridTextBox = false;
            _Text1_4.KillF7Default = false;
            _Text1_4.Location = new Point(241, 130);
            _Text1_4.MaxLength = 0;
            _Text1_4.Name = "_Text1_4";
            _Text1_4.RightToLeft = RightToLeft.No;
            _Text1_4.SelectTextOnEnter = true;
            _Text1_4.Size = new Size(90, 23);
            _Text1_4.SuppressMessages = false;
            _Text1_4.SuppressSelectOnFocus = false;
            _Text1_4.TabIndex = 5;
            _Text1_4.Tag = " ";
            _Text1_4.Text = "Zip Code";
            _Text1_4.UnderlineColor = System.Drawing.Color.Red;
            _Text1_4.Enter += new System.EventHandler(Text1_Enter);
            _Text1_4.KeyDown += new KeyEventHandler(Text1_KeyDown);
            _Text1_4.KeyPress += new KeyPressEventHandler(Text1_KeyPress);
            _Text1_4.Leave += new System.EventHandler(Text1_Leave);
            // 
            // _Text1_9
            // 
            _Text1_9.AcceptsReturn = true;
            _Text1_9.BackColor = System.Drawing.SystemColors.Window;
            _Text1_9.Cursor = Cursors.IBeam;
            _Text1_9.DataChanged = true;
            _Text1_9.DataField = "cmpany.rccgrp";
            _Text1_9.ForeColor = System.Drawing.SystemColors.WindowText;
            _Text1_9.HasChangeHistory = false;
            _Text1_9.HasSecurity = false;
            _Text1_9.HideCaret = false;
            _Text1_9.IsGridTextBox = false;
            _Text1_9.KillF7Default = false;
            _Text1_9.Location = new Point(493, 267);
            _Text1_9.MaxLength = 0;
            _Text1_9.Name = "_Text1_9";
            _Text1_9.RightToLeft = RightToLeft.No;
            _Text1_9.SelectTextOnEnter = true;
            _Text1_9.Size = new Size(200, 23);
            _Text1_9.SuppressMessages = false;
            _Text1_9.SuppressSelectOnFocus = false;
            _Text1_9.TabIndex = 17;
            _Text1_9.Tag = " ";
            _Text1_9.Text = "Rcc. Trns. Grp";
            _Text1_9.UnderlineColor = System.Drawing.Color.Red;
            _Text1_9.Enter += new System.EventHandler(Text1_Enter);
            _Text1_9.KeyDown += new KeyEventHandler(Text1_KeyDown);
            _Text1_9.KeyPress += new KeyPressEventHandler(Text1_KeyPress);
            _Text1_9.Leave += new System.EventHandler(Text1_Leave);
            // 
            // _Text1_2
            // 
            _Text1_2.AcceptsReturn = true;
            _Text1_2.BackColor = System.Drawing.SystemColors.Window;
            _Text1_2.Cursor = Cursors.IBeam;
            _Text1_2.DataChanged = true;
            _Text1_2.DataField = "cmpany.ctynme";
            _Text1_2.ForeColor = System.Drawing.SystemColors.WindowText;
            _Text1_2.HasChangeHistory = false;
            _Text1_2.HasSecurity = false;
            _Text1_2.HideCaret = false;
            _Text1_2.IsGridTextBox = false;
            _Text1_2.KillF7Default = false;
            _Text1_2.Location = new Point(131, 103);
            _Text1_2.MaxLength = 0;
            _Text1_2.Name = "_Text1_2";
            _Text1_2.RightToLeft = RightToLeft.No;
            _Text1_2.SelectTextOnEnter = true;
            _Text1_2.Size = new Size(200, 23);
            _Text1_2.SuppressMessages = false;
            _Text1_2.SuppressSelectOnFocus = false;
            _Text1_2.TabIndex = 3;
            _Text1_2.Tag = " ";
            _Text1_2.Text = "City";
            _Text1_2.UnderlineColor = System.Drawing.Color.Red;
            _Text1_2.Enter += new System.EventHandler(Text1_Enter);
            _Text1_2.KeyDown += new KeyEventHandler(Text1_KeyDown);
            _Text1_2.KeyPress += new KeyPressEventHandler(Text1_KeyPress);
            _Text1_2.Leave += new System.EventHandler(Text1_Leave);
            // 
            // Combo1
            // 
            Combo1.BackColor = System.Drawing.SystemColors.Window;
            Combo1.Cursor = Cursors.Default;
            Combo1.DataChanged = false;
            Combo1.DataField = "cmpany.archiv";
            Combo1.DropDownStyle = ComboBoxStyle.DropDownList;
            Combo1.DropDownStyleIsDropDown = false;
            Combo1.ForeColor = System.Drawing.SystemColors.WindowText;
            Combo1.HasChangeHistory = false;
            Combo1.HasSecurity = false;
            Combo1.Location = new Point(493, 321);
            Combo1.Name = "Combo1";
            Combo1.RightToLeft = RightToLeft.No;
            Combo1.Size = new Size(200, 23);
            Combo1.TabIndex = 19;
            Combo1.Tag = "";
            Combo1.SelectedIndexChanged += new System.EventHandler(combo1_SelectedIndexChanged);
            Combo1.Click += new System.EventHandler(combo1_Click);
            Combo1.Enter += new System.EventHandler(Combo1_Enter);
            Combo1.KeyDown += new KeyEventHandler(Combo1_KeyDown);
            Combo1.KeyPress += new KeyPressEventHandler(Combo1_KeyPress);
            // 
            // _Text1_3
            // 
            _Text1_3.AcceptsReturn = true;
            _Text1_3.BackColor = System.Drawing.SystemColors.Window;
            _Text1_3.Cursor = Cursors.IBeam;
            _Text1_3.DataChanged = true;
            _Text1_3.DataField = "cmpany.cmpad2";
            _Text1_3.ForeColor = System.Drawing.SystemColors.WindowText;
            _Text1_3.HasChangeHistory = false;
            _Text1_3.HasSecurity = false;
            _Text1_3.HideCaret = false;
            _Text1_3.IsGridTextBox = false;
            _Text1_3.KillF7Default = false;
            _Text1_3.Location = new Point(131, 76);
            _Text1_3.MaxLength = 0;
            _Text1_3.Name = "_Text1_3";
            _Text1_3.RightToLeft = RightToLeft.No;
            _Text1_3.SelectTextOnEnter = true;
            _Text1_3.Size = new Size(200, 23);
            _Text1_3.SuppressMessages = false;
            _Text1_3.SuppressSelectOnFocus = false;
            _Text1_3.TabIndex = 2;
            _Text1_3.Tag = " ";
            _Text1_3.Text = "Address2";
            _Text1_3.UnderlineColor = System.Drawing.Color.Red;
            _Text1_3.Enter += new System.EventHandler(Text1_Enter);
            _Text1_3.KeyDown += new KeyEventHandler(Text1_KeyDown);
            _Text1_3.KeyPress += new KeyPressEventHandler(Text1_KeyPress);
            _Text1_3.Leave += new System.EventHandler(Text1_Leave);
            // 
            // _Text1_7
            // 
            _Text1_7.AcceptsReturn = true;
            _Text1_7.BackColor = System.Drawing.SystemColors.Window;
            _Text1_7.Cursor = Cursors.IBeam;
            _Text1_7.DataChanged = true;
            _Text1_7.DataField = "cmpany.cmpnme";
            _Text1_7.ForeColor = System.Drawing.SystemColors.WindowText;
            _Text1_7.HasChangeHistory = false;
            _Text1_7.HasSecurity = false;
            _Text1_7.HideCaret = false;
            _Text1_7.IsGridTextBox = false;
            _Text1_7.KillF7Default = false;
            _Text1_7.Location = new Point(131, 22);
            _Text1_7.MaxLength = 0;
            _Text1_7.Name = "_Text1_7";
            _Text1_7.RightToLeft = RightToLeft.No;
            _Text1_7.SelectTextOnEnter = true;
            _Text1_7.Size = new Size(200, 23);
            _Text1_7.SuppressMessages = false;
            _Text1_7.SuppressSelectOnFocus = false;
            _Text1_7.TabIndex = 0;
            _Text1_7.Tag = " ";
            _Text1_7.Text = "Name";
            _Text1_7.UnderlineColor = System.Drawing.Color.Red;
            _Text1_7.Enter += new System.EventHandler(Text1_Enter);
            _Text1_7.KeyDown += new KeyEventHandler(Text1_KeyDown);
            _Text1_7.KeyPress += new KeyPressEventHandler(Text1_KeyPress);
            _Text1_7.Leave += new System.EventHandler(Text1_Leave);
            // 
            // _Text1_1
            // 
            _Text1_1.AcceptsReturn = true;
            _Text1_1.BackColor = System.Drawing.SystemColors.Window;
            _Text1_1.Cursor = Cursors.IBeam;
            _Text1_1.DataChanged = true;
            _Text1_1.DataField = "cmpany.cmpad1";
            _Text1_1.ForeColor = System.Drawing.SystemColors.WindowText;
            _Text1_1.HasChangeHistory = false;
            _Text1_1.HasSecurity = false;
            _Text1_1.HideCaret = false;
            _Text1_1.IsGridTextBox = false;
            _Text1_1.KillF7Default = false;
            _Text1_1.Location = new Point(131, 49);
            _Text1_1.MaxLength = 0;
            _Text1_1.Name = "_Text1_1";
            _Text1_1.RightToLeft = RightToLeft.No;
            _Text1_1.SelectTextOnEnter = true;
            _Text1_1.Size = new Size(200, 23);
            _Text1_1.SuppressMessages = false;
            _Text1_1.SuppressSelectOnFocus = false;
            _Text1_1.TabIndex = 1;
            _Text1_1.Tag = " ";
            _Text1_1.Text = "Address1";
            _Text1_1.UnderlineColor = System.Drawing.Color.Red;
            _Text1_1.Enter += new System.EventHandler(Text1_Enter);
            _Text1_1.KeyDown += new KeyEventHandler(Text1_KeyDown);
            _Text1_1.KeyPress += new KeyPressEventHandler(Text1_KeyPress);
            _Text1_1.Leave += new System.EventHandler(Text1_Leave);
            // 
            // tabPage2
            // 
            tabPage2.BackColor = System.Drawing.Color.Transparent;
            tabPage2.Controls.Add(panel12);
            tabPage2.Location = new Point(4, 26);
            tabPage2.Margin = new System.Windows.Forms.Padding(0);
            tabPage2.Name = "tabPage2";
            tabPage2.Size = new Size(752, 496);
            tabPage2.TabIndex = 1;
            tabPage2.Text = "Payroll Direct Deposit Setup";
            tabPage2.UseVisualStyleBackColor = true;
            // 
            // panel12
            // 
            panel12.BackColor = System.Drawing.SystemColors.Control;
            panel12.Controls.Add(grpboxCompanyBankInfo);
            panel12.Controls.Add(grpboxACHOptions);
            panel12.Dock = DockStyle.Fill;
            panel12.Location = new Point(0, 0);
            panel12.Margin = new System.Windows.Forms.Padding(0);
            panel12.Name = "panel12";
            panel12.Size = new Size(752, 496);
            panel12.TabIndex = 0;
            // 
            // grpboxCompanyBankInfo
            // 
            grpboxCompanyBankInfo.Controls.Add(_Text1_11);
            grpboxCompanyBankInfo.Controls.Add(_Text1_12);
            grpboxCompanyBankInfo.Controls.Add(ActTyp);
            grpboxCompanyBankInfo.ForeColor = System.Drawing.SystemColors.ControlText;
            grpboxCompanyBankInfo.Location = new Point(20, 14);
            grpboxCompanyBankInfo.Name = "grpboxCompanyBankInfo";
            grpboxCompanyBankInfo.Size = new Size(350, 120);
            grpboxCompanyBankInfo.TabIndex = 20;
            grpboxCompanyBankInfo.TabStop = false;
            grpboxCompanyBankInfo.Text = "Company bank information for direct deposit";
            // 
            // _Text1_11
            // 
            _Text1_11.AcceptsReturn = true;
            _Text1_11.BackColor = System.Drawing.SystemColors.Window;
            _Text1_11.Cursor = Cursors.IBeam;
            _Text1_11.DataChanged = true;
            _Text1_11.DataField = "cmpany.bnkact";
            _Text1_11.ForeColor = System.Drawing.SystemColors.WindowText;
            _Text1_11.HasChangeHistory = false;
            _Text1_11.HasSecurity = false;
            _Text1_11.HideCaret = false;
            _Text1_11.IsGridTextBox = false;
            _Text1_11.KillF7Default = false;
            _Text1_11.Location = new Point(163, 54);
            _Text1_11.MaxLength = 0;
            _Text1_11.Name = "_Text1_11";
            _Text1_11.RightToLeft = RightToLeft.No;
            _Text1_11.SelectTextOnEnter = true;
            _Text1_11.Size = new Size(167, 23);
            _Text1_11.SuppressMessages = false;
            _Text1_11.SuppressSelectOnFocus = false;
            _Text1_11.TabIndex = 31;
            _Text1_11.Tag = " ";
            _Text1_11.Text = "Account Number";
            _Text1_11.UnderlineColor = System.Drawing.Color.Red;
            _Text1_11.Enter += new System.EventHandler(Text1_Enter);
            _Text1_11.KeyDown += new KeyEventHandler(Text1_KeyDown);
            _Text1_11.KeyPress += new KeyPressEventHandler(Text1_KeyPress);
            _Text1_11.Leave += new System.EventHandler(Text1_Leave);
            // 
            // _Text1_12
            // 
            _Text1_12.AcceptsReturn = true;
            _Text1_12.BackColor = System.Drawing.SystemColors.Window;
            _Text1_12.Cursor = Cursors.IBeam;
            _Text1_12.DataChanged = true;
            _Text1_12.DataField = "cmpany.rtnmbr";
            _Text1_12.ForeColor = System.Drawing.SystemColors.WindowText;
            _Text1_12.HasChangeHistory = false;
            _Text1_12.HasSecurity = false;
            _Text1_12.HideCaret = false;
            _Text1_12.IsGridTextBox = false;
            _Text1_12.KillF7Default = false;
            _Text1_12.Location = new Point(163, 27);
            _Text1_12.MaxLength = 0;
            _Text1_12.Name = "_Text1_12";
            _Text1_12.RightToLeft = RightToLeft.No;
            _Text1_12.SelectTextOnEnter = true;
            _Text1_12.Size = new Size(167, 23);
            _Text1_12.SuppressMessages = false;
            _Text1_12.SuppressSelectOnFocus = false;
            _Text1_12.TabIndex = 30;
            _Text1_12.Tag = " ";
            _Text1_12.Text = "Routing Nbr";
            _Text1_12.UnderlineColor = System.Drawing.Color.Red;
            _Text1_12.Enter += new System.EventHandler(Text1_Enter);
            _Text1_12.KeyDown += new KeyEventHandler(Text1_KeyDown);
            _Text1_12.KeyPress += new KeyPressEventHandler(Text1_KeyPress);
            _Text1_12.Leave += new System.EventHandler(Text1_Leave);
            // 
            // ActTyp
            // 
            ActTyp.BackColor = System.Drawing.SystemColors.Window;
            ActTyp.Cursor = Cursors.Default;
            ActTyp.DataChanged = false;
            ActTyp.DataField = "cmpany.acttyp";
            ActTyp.DropDownStyle = ComboBoxStyle.DropDownList;
            ActTyp.DropDownStyleIsDropDown = false;
            ActTyp.ForeColor = System.Drawing.SystemColors.WindowText;
            ActTyp.HasChangeHistory = false;
            ActTyp.HasSecurity = false;
            ActTyp.Location = new Point(163, 81);
            ActTyp.Name = "ActTyp";
            ActTyp.RightToLeft = RightToLeft.No;
            ActTyp.Size = new Size(167, 23);
            ActTyp.TabIndex = 32;
            ActTyp.Tag = "";
            ActTyp.SelectedIndexChanged += new System.EventHandler(ActTyp_SelectedIndexChanged);
            ActTyp.Click += new System.EventHandler(ActTyp_Click);
            ActTyp.Enter += new System.EventHandler(ActTyp_Enter);
            ActTyp.KeyDown += new KeyEventHandler(ActTyp_KeyDown);
            ActTyp.KeyPress += new KeyPressEventHandler(ActTyp_KeyPress);
            // 
            // grpboxACHOptions
            // 
            grpboxACHOptions.BackColor = System.Drawing.SystemColors.Control;
            grpboxACHOptions.Controls.Add(_Text1_78);
            grpboxACHOptions.Controls.Add(_Text1_75);
            grpboxACHOptions.Controls.Add(_Text1_74);
            grpboxACHOptions.Controls.Add(_Text1_68);
            grpboxACHOptions.Controls.Add(panel5);
            grpboxACHOptions.Controls.Add(label5);
            grpboxACHOptions.Controls.Add(panel6);
            grpboxACHOptions.Controls.Add(label8);
            grpboxACHOptions.Controls.Add(label7);
            grpboxACHOptions.Controls.Add(label2);
            grpboxACHOptions.Controls.Add(label1);
            grpboxACHOptions.Controls.Add(cmbIdCodeDesignator);
            grpboxACHOptions.Controls.Add(_Check1_1);
            grpboxACHOptions.Controls.Add(_Check1_2);
            grpboxACHOptions.Controls.Add(_Check1_3);
            grpboxACHOptions.Controls.Add(_Text1_22);
            grpboxACHOptions.Controls.Add(_Text1_21);
            grpboxACHOptions.Controls.Add(_Text1_23);
            grpboxACHOptions.Controls.Add(panel1);
            grpboxACHOptions.Controls.Add(panel7);
            grpboxACHOptions.ForeColor = System.Drawing.SystemColors.ControlText;
            grpboxACHOptions.Location = new Point(20, 144);
            grpboxACHOptions.Name = "grpboxACHOptions";
            grpboxACHOptions.Size = new Size(713, 342);
            grpboxACHOptions.TabIndex = 23;
            grpboxACHOptions.TabStop = false;
            grpboxACHOptions.Text = "Options for direct deposit ACH file";
            // 
            // _Text1_78
            // 
            _Text1_78.AcceptsReturn = true;
            _Text1_78.BackColor = System.Drawing.SystemColors.Window;
            _Text1_78.Cursor = Cursors.IBeam;
            _Text1_78.DataChanged = true;
            _Text1_78.DataField = "cmpany.disdta";
            _Text1_78.Enabled = false;
            _Text1_78.ForeColor = System.Drawing.SystemColors.WindowText;
            _Text1_78.HasChangeHistory = false;
            _Text1_78.HasSecurity = false;
            _Text1_78.HideCaret = false;
            _Text1_78.IsGridTextBox = false;
            _Text1_78.KillF7Default = false;
            _Text1_78.Location = new Point(163, 159);
            _Text1_78.MaxLength = 0;
            _Text1_78.Name = "_Text1_78";
            _Text1_78.RightToLeft = RightToLeft.No;
            _Text1_78.SelectTextOnEnter = true;
            _Text1_78.Size = new Size(167, 23);
            _Text1_78.SuppressMessages = false;
            _Text1_78.SuppressSelectOnFocus = false;
            _Text1_78.TabIndex = 38;
            _Text1_78.Tag = " ";
            _Text1_78.Text = "Company Discretionary Data";
            _Text1_78.UnderlineColor = System.Drawing.Color.Red;
            _Text1_78.Enter += new System.EventHandler(Text1_Enter);
            _Text1_78.KeyDown += new KeyEventHandler(Text1_KeyDown);
            _Text1_78.KeyPress += new KeyPressEventHandler(Text1_KeyPress);
            _Text1_78.Leave += new System.EventHandler(Text1_Leave);
            // 
            // _Text1_75
            // 
            _Text1_75.AcceptsReturn = true;
            _Text1_75.BackColor = System.Drawing.SystemColors.Window;
            _Text1_75.Cursor = Cursors.IBeam;
            _Text1_75.DataChanged = true;
            _Text1_75.DataField = "cmpany.orgprf";
            _Text1_75.Enabled = false;
            _Text1_75.ForeColor = System.Drawing.SystemColors.WindowText;
            _Text1_75.HasChangeHistory = false;
            _Text1_75.HasSecurity = false;
            _Text1_75.HideCaret = false;
            _Text1_75.IsGridTextBox = false;
            _Text1_75.KillF7Default = false;
            _Text1_75.Location = new Point(163, 213);
            _Text1_75.MaxLength = 0;
            _Text1_75.Name = "_Text1_75";
            _Text1_75.RightToLeft = RightToLeft.No;
            _Text1_75.SelectTextOnEnter = true;
            _Text1_75.Size = new Size(167, 23);
            _Text1_75.SuppressMessages = false;
            _Text1_75.SuppressSelectOnFocus = false;
            _Text1_75.TabIndex = 40;
            _Text1_75.Tag = " ";
            _Text1_75.Text = "Immediate Origin Prefix";
            _Text1_75.UnderlineColor = System.Drawing.Color.Red;
            _Text1_75.Enter += new System.EventHandler(Text1_Enter);
            _Text1_75.KeyDown += new KeyEventHandler(Text1_KeyDown);
            _Text1_75.KeyPress += new KeyPressEventHandler(Text1_KeyPress);
            _Text1_75.Leave += new System.EventHandler(Text1_Leave);
            // 
            // _Text1_74
            // 
            _Text1_74.AcceptsReturn = true;
            _Text1_74.BackColor = System.Drawing.SystemColors.Window;
            _Text1_74.Cursor = Cursors.IBeam;
            _Text1_74.DataChanged = true;
            _Text1_74.DataField = "cmpany.cusorg";
            _Text1_74.Enabled = false;
            _Text1_74.ForeColor = System.Drawing.SystemColors.WindowText;
            _Text1_74.HasChangeHistory = false;
            _Text1_74.HasSecurity = false;
            _Text1_74.HideCaret = false;
            _Text1_74.IsGridTextBox = false;
            _Text1_74.KillF7Default = false;
            _Text1_74.Location = new Point(163, 186);
            _Text1_74.MaxLength = 0;
            _Text1_74.Name = "_Text1_74";
            _Text1_74.RightToLeft = RightToLeft.No;
            _Text1_74.SelectTextOnEnter = true;
            _Text1_74.Size = new Size(167, 23);
            _Text1_74.SuppressMessages = false;
            _Text1_74.SuppressSelectOnFocus = false;
            _Text1_74.TabIndex = 39;
            _Text1_74.Tag = " ";
            _Text1_74.Text = "Custom Immediate Origin";
            _Text1_74.UnderlineColor = System.Drawing.Color.Red;
            _Text1_74.Enter += new System.EventHandler(Text1_Enter);
            _Text1_74.KeyDown += new KeyEventHandler(Text1_KeyDown);
            _Text1_74.KeyPress += new KeyPressEventHandler(Text1_KeyPress);
            _Text1_74.Leave += new System.EventHandler(Text1_Leave);
            // 
            // _Text1_68
            // 
            _Text1_68.AcceptsReturn = true;
            _Text1_68.BackColor = System.Drawing.SystemColors.Window;
            _Text1_68.Cursor = Cursors.IBeam;
            _Text1_68.DataChanged = true;
            _Text1_68.DataField = "cmpany.cmp_id";
            _Text1_68.Enabled = false;
            _Text1_68.ForeColor = System.Drawing.SystemColors.WindowText;
            _Text1_68.HasChangeHistory = false;
            _Text1_68.HasSecurity = false;
            _Text1_68.HideCaret = false;
            _Text1_68.IsGridTextBox = false;
            _Text1_68.KillF7Default = false;
            _Text1_68.Location = new Point(163, 132);
            _Text1_68.MaxLength = 0;
            _Text1_68.Name = "_Text1_68";
            _Text1_68.RightToLeft = RightToLeft.No;
            _Text1_68.SelectTextOnEnter = true;
            _Text1_68.Size = new Size(167, 23);
            _Text1_68.SuppressMessages = false;
            _Text1_68.SuppressSelectOnFocus = false;
            _Text1_68.TabIndex = 37;
            _Text1_68.Tag = " ";
            _Text1_68.Text = "Optional Company ID";
            _Text1_68.UnderlineColor = System.Drawing.Color.Red;
            _Text1_68.Enter += new System.EventHandler(Text1_Enter);
            _Text1_68.KeyDown += new KeyEventHandler(Text1_KeyDown);
            _Text1_68.KeyPress += new KeyPressEventHandler(Text1_KeyPress);
            _Text1_68.Leave += new System.EventHandler(Text1_Leave);
            // 
            // panel5
            // 
            panel5.Controls.Add(radioDestinationName2);
            panel5.Controls.Add(radioDestinationName1);
            panel5.Location = new Point(366, 99);
            panel5.Name = "panel5";
            panel5.Size = new Size(325, 23);
            panel5.TabIndex = 47;
            // 
            // radioDestinationName2
            // 
            radioDestinationName2.AutoSize = true;
            radioDestinationName2.ForeColor = System.Drawing.SystemColors.WindowText;
            radioDestinationName2.Location = new Point(157, 3);
            radioDestinationName2.Name = "radioDestinationName2";
            radioDestinationName2.Size = new Size(149, 19);
            radioDestinationName2.TabIndex = 49;
            radioDestinationName2.Text = "Destination Bank Name";
            radioDestinationName2.UseVisualStyleBackColor = true;
            radioDestinationName2.CheckedChanged += new System.EventHandler(radioButton_CheckedChanged);
            radioDestinationName2.Enter += new System.EventHandler(radioButton_Enter);
            // 
            // radioDestinationName1
            // 
            radioDestinationName1.AutoSize = true;
            radioDestinationName1.Checked = true;
            radioDestinationName1.ForeColor = System.Drawing.SystemColors.WindowText;
            radioDestinationName1.Location = new Point(8, 3);
            radioDestinationName1.Name = "radioDestinationName1";
            radioDestinationName1.Size = new Size(54, 19);
            radioDestinationName1.TabIndex = 48;
            radioDestinationName1.TabStop = true;
            radioDestinationName1.Text = "Blank";
            radioDestinationName1.UseVisualStyleBackColor = true;
            radioDestinationName1.CheckedChanged += new System.EventHandler(radioButton_CheckedChanged);
            radioDestinationName1.Enter += new System.EventHandler(radioButton_Enter);
            // 
            // label5
            // 
            label5.AutoSize = true;
            label5.ForeColor = System.Drawing.SystemColors.WindowText;
            label5.Location = new Point(141, 247);
            label5.Name = "label5";
            label5.Size = new Size(131, 15);
            label5.TabIndex = 4;
            label5.Text = "File formatting options:";
            // 
            // panel6
            // 
            panel6.Controls.Add(radioOriginRouting4);
            panel6.Controls.Add(radioOriginRouting3);
            panel6.Controls.Add(radioOriginRouting2);
            panel6.Controls.Add(radioOriginRouting1);
            panel6.Location = new Point(365, 153);
            panel6.Name = "panel6";
            panel6.Size = new Size(344, 48);
            panel6.TabIndex = 50;
            // 
            // radioOriginRouting4
            // 
            radioOriginRouting4.AutoSize = true;
            radioOriginRouting4.ForeColor = System.Drawing.SystemColors.WindowText;
            radioOriginRouting4.Location = new Point(157, 28);
            radioOriginRouting4.Name = "radioOriginRouting4";
            radioOriginRouting4.Size = new Size(67, 19);
            radioOriginRouting4.Size = new Size(163, 19);
            radioOriginRouting4.TabIndex = 100;
            radioOriginRouting4.Text = "Custom Immediate Origin";
            radioOriginRouting4.UseVisualStyleBackColor = true;
            // 
            // radioOriginRouting3
            // 
            radioOriginRouting3.AutoSize = true;
            radioOriginRouting3.ForeColor = System.Drawing.SystemColors.WindowText;
            radioOriginRouting3.Location = new Point(8, 28);
            radioOriginRouting3.Name = "radioOriginRouting3";
            radioOriginRouting3.Size = new Size(65, 19);
            radioOriginRouting3.TabIndex = 99;
            radioOriginRouting3.Text = "Zero fill";
            radioOriginRouting3.UseVisualStyleBackColor = true;
            // 
            // radioOriginRouting2
            // 
            radioOriginRouting2.AutoSize = true;
            radioOriginRouting2.ForeColor = System.Drawing.SystemColors.WindowText;
            radioOriginRouting2.Location = new Point(157, 3);
            radioOriginRouting2.Name = "radioOriginRouting2";
            radioOriginRouting2.Size = new Size(74, 19);
            radioOriginRouting2.TabIndex = 48;
            radioOriginRouting2.Text = "Routing#";
            radioOriginRouting2.UseVisualStyleBackColor = true;
            radioOriginRouting2.CheckedChanged += new System.EventHandler(radioButton_CheckedChanged);
            radioOriginRouting2.Enter += new System.EventHandler(radioButton_Enter);
            // 
            // radioOriginRouting1
            // 
            radioOriginRouting1.AutoSize = true;
            radioOriginRouting1.Checked = true;
            radioOriginRouting1.ForeColor = System.Drawing.SystemColors.WindowText;
            radioOriginRouting1.Location = new Point(8, 3);
            radioOriginRouting1.Name = "radioOriginRouting1";
            radioOriginRouting1.Size = new Size(129, 19);
            radioOriginRouting1.TabIndex = 51;
            radioOriginRouting1.TabStop = true;
            radioOriginRouting1.Text = "Your company FEIN";
            radioOriginRouting1.UseVisualStyleBackColor = true;
            radioOriginRouting1.CheckedChanged += new System.EventHandler(radioButton_CheckedChanged);
            radioOriginRouting1.Enter += new System.EventHandler(radioButton_Enter);
            // 
            // label8
            // 
            label8.AutoSize = true;
            label8.ForeColor = System.Drawing.SystemColors.WindowText;
            label8.Location = new Point(352, 214);
            label8.Name = "label8";
            label8.Size = new Size(288, 15);
            label8.TabIndex = 14;
            label8.Text = "For 'Immediate Destination' in file header record, use:";
            // 
            // label7
            // 
            label7.AutoSize = true;
            label7.ForeColor = System.Drawing.SystemColors.WindowText;
            label7.Location = new Point(352, 135);
            label7.Name = "label7";
            label7.Size = new Size(261, 15);
            label7.TabIndex = 12;
            label7.Text = "For 'Immediate Origin' in file header record, use:";
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.ForeColor = System.Drawing.SystemColors.WindowText;
            label2.Location = new Point(352, 81);
            label2.Name = "label2";
            label2.Size = new Size(323, 15);
            label2.TabIndex = 10;
            label2.Text = "For 'Immediate Destination Name' in file header record, use:";
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.ForeColor = System.Drawing.SystemColors.WindowText;
            label1.Location = new Point(352, 27);
            label1.Name = "label1";
            label1.Size = new Size(296, 15);
            label1.TabIndex = 8;
            label1.Text = "For 'Immediate Origin Name' in file header record, use:";
            // 
            // cmbIdCodeDesignator
            // 
            cmbIdCodeDesignator.BackColor = System.Drawing.SystemColors.Window;
            cmbIdCodeDesignator.Cursor = Cursors.Default;
            cmbIdCodeDesignator.DataChanged = false;
            cmbIdCodeDesignator.DataField = "cmpany.idcode";
            cmbIdCodeDesignator.DropDownStyle = ComboBoxStyle.DropDownList;
            cmbIdCodeDesignator.DropDownStyleIsDropDown = false;
            cmbIdCodeDesignator.ForeColor = System.Drawing.SystemColors.WindowText;
            cmbIdCodeDesignator.HasChangeHistory = false;
            cmbIdCodeDesignator.HasSecurity = false;
            cmbIdCodeDesignator.Items.AddRange(new object[] { "blank", "1", "2", "3", "4", "5", "6", "7", "8", "9" });
            cmbIdCodeDesignator.Location = new Point(163, 106);
            cmbIdCodeDesignator.MaxDropDownItems = 10;
            cmbIdCodeDesignator.Name = "cmbIdCodeDesignator";
            cmbIdCodeDesignator.RightToLeft = RightToLeft.No;
            cmbIdCodeDesignator.Size = new Size(167, 23);
            cmbIdCodeDesignator.TabIndex = 36;
            cmbIdCodeDesignator.Tag = "";
            cmbIdCodeDesignator.SelectedIndexChanged += new System.EventHandler(cmbIdCodeDesignator_SelectedIndexChanged);
            cmbIdCodeDesignator.Click += new System.EventHandler(cmbIdCodeDesignator_Click);
            cmbIdCodeDesignator.Enter += new System.EventHandler(cmbIdCodeDesignator_Enter);
            cmbIdCodeDesignator.KeyDown += new KeyEventHandler(cmbIdCodeDesignator_KeyDown);
            cmbIdCodeDesignator.KeyPress += new KeyPressEventHandler(cmbIdCodeDesignator_KeyPress);
            // 
            // _Check1_1
            // 
            _Check1_1.AutoSize = true;
            _Check1_1.BackColor = System.Drawing.SystemColors.Control;
            _Check1_1.Cursor = Cursors.Default;
            _Check1_1.DataChanged = false;
            _Check1_1.DataField = "cmpany.hrdrtn";
            _Check1_1.ForeColor = System.Drawing.SystemColors.WindowText;
            _Check1_1.HasChangeHistory = false;
            _Check1_1.HasSecurity = false;
            _Check1_1.Location = new Point(163, 290);
            _Check1_1.Name = "_Check1_1";
            _Check1_1.RightToLeft = RightToLeft.No;
            _Check1_1.Size = new Size(174, 19);
            _Check1_1.TabIndex = 42;
            _Check1_1.Tag = "";
            _Check1_1.Text = "Include optional hard return";
            _Check1_1.UseVisualStyleBackColor = false;
            _Check1_1.CheckStateChanged += new System.EventHandler(Check1_CheckStateChanged);
            _Check1_1.Click += new System.EventHandler(Check1_Click);
            _Check1_1.Enter += new System.EventHandler(Check1_Enter);
            _Check1_1.KeyDown += new KeyEventHandler(Check1_KeyDown);
            _Check1_1.KeyPress += new KeyPressEventHandler(Check1_KeyPress);
            // 
            // _Check1_2
            // 
            _Check1_2.AutoSize = true;
            _Check1_2.BackColor = System.Drawing.SystemColors.Control;
            _Check1_2.Cursor = Cursors.Default;
            _Check1_2.DataChanged = false;
            _Check1_2.DataField = "cmpany.cmpdbt";
            _Check1_2.ForeColor = System.Drawing.SystemColors.WindowText;
            _Check1_2.HasChangeHistory = false;
            _Check1_2.HasSecurity = false;
            _Check1_2.Location = new Point(163, 269);
            _Check1_2.Name = "_Check1_2";
            _Check1_2.RightToLeft = RightToLeft.No;
            _Check1_2.Size = new Size(170, 19);
            _Check1_2.TabIndex = 41;
            _Check1_2.Tag = "";
            _Check1_2.Text = "Include company debit line";
            _Check1_2.UseVisualStyleBackColor = false;
            _Check1_2.CheckStateChanged += new System.EventHandler(Check1_CheckStateChanged);
            _Check1_2.Click += new System.EventHandler(Check1_Click);
            _Check1_2.Enter += new System.EventHandler(Check1_Enter);
            _Check1_2.KeyDown += new KeyEventHandler(Check1_KeyDown);
            _Check1_2.KeyPress += new KeyPressEventHandler(Check1_KeyPress);
            // 
            // _Check1_3
            // 
            _Check1_3.AutoSize = true;
            _Check1_3.BackColor = System.Drawing.SystemColors.Control;
            _Check1_3.Cursor = Cursors.Default;
            _Check1_3.DataChanged = false;
            _Check1_3.DataField = "cmpany.filbch";
            _Check1_3.ForeColor = System.Drawing.SystemColors.WindowText;
            _Check1_3.HasChangeHistory = false;
            _Check1_3.HasSecurity = false;
            _Check1_3.Location = new Point(163, 312);
            _Check1_3.Name = "_Check1_3";
            _Check1_3.RightToLeft = RightToLeft.No;
            _Check1_3.Size = new Size(147, 19);
            _Check1_3.TabIndex = 43;
            _Check1_3.Tag = "";
            _Check1_3.Text = "Include optional \"9\" fill";
            _Check1_3.UseVisualStyleBackColor = false;
            _Check1_3.CheckStateChanged += new System.EventHandler(Check1_CheckStateChanged);
            _Check1_3.Click += new System.EventHandler(Check1_Click);
            _Check1_3.Enter += new System.EventHandler(Check1_Enter);
            _Check1_3.KeyDown += new KeyEventHandler(Check1_KeyDown);
            _Check1_3.KeyPress += new KeyPressEventHandler(Check1_KeyPress);
            // 
            // _Text1_22
            // 
            _Text1_22.AcceptsReturn = true;
            _Text1_22.BackColor = System.Drawing.SystemColors.Window;
            _Text1_22.Cursor = Cursors.IBeam;
            _Text1_22.DataChanged = true;
            _Text1_22.DataField = "cmpany.optrtg";
            _Text1_22.ForeColor = System.Drawing.SystemColors.WindowText;
            _Text1_22.HasChangeHistory = false;
            _Text1_22.HasSecurity = false;
            _Text1_22.HideCaret = false;
            _Text1_22.IsGridTextBox = false;
            _Text1_22.KillF7Default = false;
            _Text1_22.Location = new Point(163, 79);
            _Text1_22.MaxLength = 0;
            _Text1_22.Name = "_Text1_22";
            _Text1_22.RightToLeft = RightToLeft.No;
            _Text1_22.SelectTextOnEnter = true;
            _Text1_22.Size = new Size(167, 23);
            _Text1_22.SuppressMessages = false;
            _Text1_22.SuppressSelectOnFocus = false;
            _Text1_22.TabIndex = 35;
            _Text1_22.Tag = " ";
            _Text1_22.Text = "Optional Routing#";
            _Text1_22.UnderlineColor = System.Drawing.Color.Red;
            _Text1_22.Enter += new System.EventHandler(Text1_Enter);
            _Text1_22.KeyDown += new KeyEventHandler(Text1_KeyDown);
            _Text1_22.KeyPress += new KeyPressEventHandler(Text1_KeyPress);
            _Text1_22.Leave += new System.EventHandler(Text1_Leave);
            // 
            // _Text1_21
            // 
            _Text1_21.AcceptsReturn = true;
            _Text1_21.BackColor = System.Drawing.SystemColors.Window;
            _Text1_21.Cursor = Cursors.IBeam;
            _Text1_21.DataChanged = true;
            _Text1_21.DataField = "cmpany.dstbnk";
            _Text1_21.ForeColor = System.Drawing.SystemColors.WindowText;
            _Text1_21.HasChangeHistory = false;
            _Text1_21.HasSecurity = false;
            _Text1_21.HideCaret = false;
            _Text1_21.IsGridTextBox = false;
            _Text1_21.KillF7Default = false;
            _Text1_21.Location = new Point(163, 51);
            _Text1_21.MaxLength = 0;
            _Text1_21.Name = "_Text1_21";
            _Text1_21.RightToLeft = RightToLeft.No;
            _Text1_21.SelectTextOnEnter = true;
            _Text1_21.Size = new Size(167, 23);
            _Text1_21.SuppressMessages = false;
            _Text1_21.SuppressSelectOnFocus = false;
            _Text1_21.TabIndex = 34;
            _Text1_21.Tag = " ";
            _Text1_21.Text = "Destination Bank Name";
            _Text1_21.UnderlineColor = System.Drawing.Color.Red;
            _Text1_21.Enter += new System.EventHandler(Text1_Enter);
            _Text1_21.KeyDown += new KeyEventHandler(Text1_KeyDown);
            _Text1_21.KeyPress += new KeyPressEventHandler(Text1_KeyPress);
            _Text1_21.Leave += new System.EventHandler(Text1_Leave);
            // 
            // _Text1_23
            // 
            _Text1_23.AcceptsReturn = true;
            _Text1_23.BackColor = System.Drawing.SystemColors.Window;
            _Text1_23.Cursor = Cursors.IBeam;
            _Text1_23.DataChanged = true;
            _Text1_23.DataField = "cmpany.orgbnk";
            _Text1_23.ForeColor = System.Drawing.SystemColors.WindowText;
            _Text1_23.HasChangeHistory = false;
            _Text1_23.HasSecurity = false;
            _Text1_23.HideCaret = false;
            _Text1_23.IsGridTextBox = false;
            _Text1_23.KillF7Default = false;
            _Text1_23.Location = new Point(163, 24);
            _Text1_23.MaxLength = 0;
            _Text1_23.Name = "_Text1_23";
            _Text1_23.RightToLeft = RightToLeft.No;
            _Text1_23.SelectTextOnEnter = true;
            _Text1_23.Size = new Size(167, 23);
            _Text1_23.SuppressMessages = false;
            _Text1_23.SuppressSelectOnFocus = false;
            _Text1_23.TabIndex = 33;
            _Text1_23.Tag = " ";
            _Text1_23.Text = "Origin Bank Name";
            _Text1_23.UnderlineColor = System.Drawing.Color.Red;
            _Text1_23.Enter += new System.EventHandler(Text1_Enter);
            _Text1_23.KeyDown += new KeyEventHandler(Text1_KeyDown);
            _Text1_23.KeyPress += new KeyPressEventHandler(Text1_KeyPress);
            _Text1_23.Leave += new System.EventHandler(Text1_Leave);
            // 
            // panel1
            // 
            panel1.Controls.Add(radioOriginName2);
            panel1.Controls.Add(radioOriginName1);
            panel1.Location = new Point(366, 45);
            panel1.Name = "panel1";
            panel1.Size = new Size(325, 23);
            panel1.TabIndex = 44;
            // 
            // radioOriginName2
            // 
            radioOriginName2.AutoSize = true;
            radioOriginName2.ForeColor = System.Drawing.SystemColors.WindowText;
            radioOriginName2.Location = new Point(157, 3);
            radioOriginName2.Name = "radioOriginName2";
            radioOriginName2.Size = new Size(122, 19);
            radioOriginName2.TabIndex = 46;
            radioOriginName2.Text = "Origin Bank Name";
            radioOriginName2.UseVisualStyleBackColor = true;
            radioOriginName2.CheckedChanged += new System.EventHandler(radioButton_CheckedChanged);
            radioOriginName2.Enter += new System.EventHandler(radioButton_Enter);
            // 
            // radioOriginName1
            // 
            radioOriginName1.AutoSize = true;
            radioOriginName1.Checked = true;
            radioOriginName1.ForeColor = System.Drawing.SystemColors.WindowText;
            radioOriginName1.Location = new Point(8, 3);
            radioOriginName1.Name = "radioOriginName1";
            radioOriginName1.Size = new Size(135, 19);
            radioOriginName1.TabIndex = 45;
            radioOriginName1.TabStop = true;
            radioOriginName1.Text = "Your company name";
            radioOriginName1.UseVisualStyleBackColor = true;
            radioOriginName1.CheckedChanged += new System.EventHandler(radioButton_CheckedChanged);
            radioOriginName1.Enter += new System.EventHandler(radioButton_Enter);
            // 
            // panel7
            // 
            panel7.Controls.Add(radioDestinationRouting1);
            panel7.Controls.Add(radioDestinationRouting2);
            panel7.Location = new Point(365, 232);
            panel7.Name = "panel7";
            panel7.Size = new Size(325, 23);
            panel7.TabIndex = 52;
            // 
            // radioDestinationRouting1
            // 
            radioDestinationRouting1.AutoSize = true;
            radioDestinationRouting1.Checked = true;
            radioDestinationRouting1.ForeColor = System.Drawing.SystemColors.WindowText;
            radioDestinationRouting1.Location = new Point(8, 3);
            radioDestinationRouting1.Name = "radioDestinationRouting1";
            radioDestinationRouting1.Size = new Size(74, 19);
            radioDestinationRouting1.TabIndex = 53;
            radioDestinationRouting1.TabStop = true;
            radioDestinationRouting1.Text = "Routing#";
            radioDestinationRouting1.UseVisualStyleBackColor = true;
            radioDestinationRouting1.CheckedChanged += new System.EventHandler(radioButton_CheckedChanged);
            radioDestinationRouting1.Enter += new System.EventHandler(radioButton_Enter);
            // 
            // radioDestinationRouting2
            // 
            radioDestinationRouting2.AutoSize = true;
            radioDestinationRouting2.ForeColor = System.Drawing.SystemColors.WindowText;
            radioDestinationRouting2.Location = new Point(157, 3);
            radioDestinationRouting2.Name = "radioDestinationRouting2";
            radioDestinationRouting2.Size = new Size(152, 19);
            radioDestinationRouting2.TabIndex = 54;
            radioDestinationRouting2.Text = "Optional Bank Routing#";
            radioDestinationRouting2.UseVisualStyleBackColor = true;
            radioDestinationRouting2.CheckedChanged += new System.EventHandler(radioButton_CheckedChanged);
            radioDestinationRouting2.Enter += new System.EventHandler(radioButton_Enter);
            // 
            // canadaPayroll
            // 
            canadaPayroll.Controls.Add(panel14);
            canadaPayroll.Location = new Point(4, 26);
            canadaPayroll.Name = "canadaPayroll";
            canadaPayroll.Size = new Size(752, 496);
            canadaPayroll.TabIndex = 5;
            canadaPayroll.Text = "Payroll Direct Deposit Setup";
            canadaPayroll.UseVisualStyleBackColor = true;
            // 
            // panel14
            // 
            panel14.BackColor = System.Drawing.SystemColors.Control;
            panel14.Controls.Add(groupBox7);
            panel14.Controls.Add(groupBox8);
            panel14.Dock = DockStyle.Fill;
            panel14.Location = new Point(0, 0);
            panel14.Margin = new System.Windows.Forms.Padding(0);
            panel14.Name = "panel14";
            panel14.Size = new Size(752, 496);
            panel14.TabIndex = 18;
            // 
            // groupBox7
            // 
            groupBox7.Controls.Add(_Text1_50);
            groupBox7.Controls.Add(_Text1_51);
            groupBox7.ForeColor = System.Drawing.SystemColors.ControlText;
            groupBox7.Location = new Point(20, 22);
            groupBox7.Name = "groupBox7";
            groupBox7.Size = new Size(350, 97);
            groupBox7.TabIndex = 20;
            groupBox7.TabStop = false;
            groupBox7.Text = "Company bank information for direct deposit";
            // 
            // _Text1_50
            // 
            _Text1_50.AcceptsReturn = true;
            _Text1_50.BackColor = System.Drawing.SystemColors.Window;
            _Text1_50.Cursor = Cursors.IBeam;
            _Text1_50.DataChanged = true;
            _Text1_50.DataField = "cmpany.pyroid";
            _Text1_50.ForeColor = System.Drawing.SystemColors.WindowText;
            _Text1_50.HasChangeHistory = false;
            _Text1_50.HasSecurity = false;
            _Text1_50.HideCaret = false;
            _Text1_50.IsGridTextBox = false;
            _Text1_50.KillF7Default = false;
            _Text1_50.Location = new Point(163, 27);
            _Text1_50.MaxLength = 0;
            _Text1_50.Name = "_Text1_50";
            _Text1_50.RightToLeft = RightToLeft.No;
            _Text1_50.SelectTextOnEnter = true;
            _Text1_50.Size = new Size(167, 23);
            _Text1_50.SuppressMessages = false;
            _Text1_50.SuppressSelectOnFocus = false;
            _Text1_50.TabIndex = 60;
            _Text1_50.Tag = " ";
            _Text1_50.Text = "Originator's ID";
            _Text1_50.UnderlineColor = System.Drawing.Color.Red;
            _Text1_50.Enter += new System.EventHandler(Text1_Enter);
            _Text1_50.KeyDown += new KeyEventHandler(Text1_KeyDown);
            _Text1_50.KeyPress += new KeyPressEventHandler(Text1_KeyPress);
            _Text1_50.Leave += new System.EventHandler(Text1_Leave);
            // 
            // _Text1_51
            // 
            _Text1_51.AcceptsReturn = true;
            _Text1_51.BackColor = System.Drawing.SystemColors.Window;
            _Text1_51.Cursor = Cursors.IBeam;
            _Text1_51.DataChanged = true;
            _Text1_51.DataField = "cmpany.pyrctr";
            _Text1_51.ForeColor = System.Drawing.SystemColors.WindowText;
            _Text1_51.HasChangeHistory = false;
            _Text1_51.HasSecurity = false;
            _Text1_51.HideCaret = false;
            _Text1_51.IsGridTextBox = false;
            _Text1_51.KillF7Default = false;
            _Text1_51.Location = new Point(163, 54);
            _Text1_51.MaxLength = 0;
            _Text1_51.Name = "_Text1_51";
            _Text1_51.RightToLeft = RightToLeft.No;
            _Text1_51.SelectTextOnEnter = true;
            _Text1_51.Size = new Size(167, 23);
            _Text1_51.SuppressMessages = false;
            _Text1_51.SuppressSelectOnFocus = false;
            _Text1_51.TabIndex = 61;
            _Text1_51.Tag = " ";
            _Text1_51.Text = "Data Centre";
            _Text1_51.UnderlineColor = System.Drawing.Color.Red;
            _Text1_51.Enter += new System.EventHandler(Text1_Enter);
            _Text1_51.KeyDown += new KeyEventHandler(Text1_KeyDown);
            _Text1_51.KeyPress += new KeyPressEventHandler(Text1_KeyPress);
            _Text1_51.Leave += new System.EventHandler(Text1_Leave);
            // 
            // groupBox8
            // 
            groupBox8.BackColor = System.Drawing.SystemColors.Control;
            groupBox8.Controls.Add(_Text1_62);
            groupBox8.Controls.Add(groupBox9);
            groupBox8.Controls.Add(groupBox10);
            groupBox8.Controls.Add(label12);
            groupBox8.Controls.Add(_Check1_11);
            groupBox8.Controls.Add(_Check1_12);
            groupBox8.ForeColor = System.Drawing.SystemColors.ControlText;
            groupBox8.Location = new Point(20, 139);
            groupBox8.Name = "groupBox8";
            groupBox8.Size = new Size(713, 252);
            groupBox8.TabIndex = 22;
            groupBox8.TabStop = false;
            groupBox8.Text = "Options for direct deposit file";
            // 
            // _Text1_62
            // 
            _Text1_62.AcceptsReturn = true;
            _Text1_62.BackColor = System.Drawing.SystemColors.Window;
            _Text1_62.Cursor = Cursors.IBeam;
            _Text1_62.DataChanged = true;
            _Text1_62.DataField = "cmpany.pyrrbc";
            _Text1_62.ForeColor = System.Drawing.SystemColors.WindowText;
            _Text1_62.HasChangeHistory = false;
            _Text1_62.HasSecurity = false;
            _Text1_62.HideCaret = false;
            _Text1_62.IsGridTextBox = false;
            _Text1_62.KillF7Default = false;
            _Text1_62.Location = new Point(506, 192);
            _Text1_62.MaxLength = 0;
            _Text1_62.Name = "_Text1_62";
            _Text1_62.RightToLeft = RightToLeft.No;
            _Text1_62.SelectTextOnEnter = true;
            _Text1_62.Size = new Size(167, 23);
            _Text1_62.SuppressMessages = false;
            _Text1_62.SuppressSelectOnFocus = false;
            _Text1_62.TabIndex = 70;
            _Text1_62.Tag = " ";
            _Text1_62.Text = "RBC Header";
            _Text1_62.UnderlineColor = System.Drawing.Color.Red;
            _Text1_62.Enter += new System.EventHandler(Text1_Enter);
            _Text1_62.KeyDown += new KeyEventHandler(Text1_KeyDown);
            _Text1_62.KeyPress += new KeyPressEventHandler(Text1_KeyPress);
            _Text1_62.Leave += new System.EventHandler(Text1_Leave);
            // 
            // groupBox9
            // 
            groupBox9.Controls.Add(_Text1_55);
            groupBox9.Controls.Add(_Text1_56);
            groupBox9.Controls.Add(_Text1_57);
            groupBox9.Location = new Point(366, 30);
            groupBox9.Name = "groupBox9";
            groupBox9.Size = new Size(327, 124);
            groupBox9.TabIndex = 26;
            groupBox9.TabStop = false;
            groupBox9.Text = "Settlement Account Information";
            // 
            // _Text1_55
            // 
            _Text1_55.AcceptsReturn = true;
            _Text1_55.BackColor = System.Drawing.SystemColors.Window;
            _Text1_55.Cursor = Cursors.IBeam;
            _Text1_55.DataChanged = true;
            _Text1_55.DataField = "cmpany.pyrist";
            _Text1_55.ForeColor = System.Drawing.SystemColors.WindowText;
            _Text1_55.HasChangeHistory = false;
            _Text1_55.HasSecurity = false;
            _Text1_55.HideCaret = false;
            _Text1_55.IsGridTextBox = false;
            _Text1_55.KillF7Default = false;
            _Text1_55.Location = new Point(140, 28);
            _Text1_55.MaxLength = 0;
            _Text1_55.Name = "_Text1_55";
            _Text1_55.RightToLeft = RightToLeft.No;
            _Text1_55.SelectTextOnEnter = true;
            _Text1_55.Size = new Size(167, 23);
            _Text1_55.SuppressMessages = false;
            _Text1_55.SuppressSelectOnFocus = false;
            _Text1_55.TabIndex = 67;
            _Text1_55.Tag = " ";
            _Text1_55.Text = "Institution # for Settlement";
            _Text1_55.UnderlineColor = System.Drawing.Color.Red;
            _Text1_55.Enter += new System.EventHandler(Text1_Enter);
            _Text1_55.KeyDown += new KeyEventHandler(Text1_KeyDown);
            _Text1_55.KeyPress += new KeyPressEventHandler(Text1_KeyPress);
            _Text1_55.Leave += new System.EventHandler(Text1_Leave);
            // 
            // _Text1_56
            // 
            _Text1_56.AcceptsReturn = true;
            _Text1_56.BackColor = System.Drawing.SystemColors.Window;
            _Text1_56.Cursor = Cursors.IBeam;
            _Text1_56.DataChanged = true;
            _Text1_56.DataField = "cmpany.pyrsrt";
            _Text1_56.ForeColor = System.Drawing.SystemColors.WindowText;
            _Text1_56.HasChangeHistory = false;
            _Text1_56.HasSecurity = false;
            _Text1_56.HideCaret = false;
            _Text1_56.IsGridTextBox = false;
            _Text1_56.KillF7Default = false;
            _Text1_56.Location = new Point(140, 57);
            _Text1_56.MaxLength = 0;
            _Text1_56.Name = "_Text1_56";
            _Text1_56.RightToLeft = RightToLeft.No;
            _Text1_56.SelectTextOnEnter = true;
            _Text1_56.Size = new Size(167, 23);
            _Text1_56.SuppressMessages = false;
            _Text1_56.SuppressSelectOnFocus = false;
            _Text1_56.TabIndex = 68;
            _Text1_56.Tag = " ";
            _Text1_56.Text = "Settlement Routing#";
            _Text1_56.UnderlineColor = System.Drawing.Color.Red;
            _Text1_56.Enter += new System.EventHandler(Text1_Enter);
            _Text1_56.KeyDown += new KeyEventHandler(Text1_KeyDown);
            _Text1_56.KeyPress += new KeyPressEventHandler(Text1_KeyPress);
            _Text1_56.Leave += new System.EventHandler(Text1_Leave);
            // 
            // _Text1_57
            // 
            _Text1_57.AcceptsReturn = true;
            _Text1_57.BackColor = System.Drawing.SystemColors.Window;
            _Text1_57.Cursor = Cursors.IBeam;
            _Text1_57.DataChanged = true;
            _Text1_57.DataField = "cmpany.pyrast";
            _Text1_57.ForeColor = System.Drawing.SystemColors.WindowText;
            _Text1_57.HasChangeHistory = false;
            _Text1_57.HasSecurity = false;
            _Text1_57.HideCaret = false;
            _Text1_57.IsGridTextBox = false;
            _Text1_57.KillF7Default = false;
            _Text1_57.Location = new Point(140, 86);
            _Text1_57.MaxLength = 0;
            _Text1_57.Name = "_Text1_57";
            _Text1_57.RightToLeft = RightToLeft.No;
            _Text1_57.SelectTextOnEnter = true;
            _Text1_57.Size = new Size(167, 23);
            _Text1_57.SuppressMessages = false;
            _Text1_57.SuppressSelectOnFocus = false;
            _Text1_57.TabIndex = 69;
            _Text1_57.Tag = " ";
            _Text1_57.Text = "Settlement Account Indicator";
            _Text1_57.UnderlineColor = System.Drawing.Color.Red;
            _Text1_57.Enter += new System.EventHandler(Text1_Enter);
            _Text1_57.KeyDown += new KeyEventHandler(Text1_KeyDown);
            _Text1_57.KeyPress += new KeyPressEventHandler(Text1_KeyPress);
            _Text1_57.Leave += new System.EventHandler(Text1_Leave);
            // 
            // groupBox10
            // 
            groupBox10.Controls.Add(_Text1_52);
            groupBox10.Controls.Add(_Text1_53);
            groupBox10.Controls.Add(_Text1_54);
            groupBox10.Location = new Point(20, 30);
            groupBox10.Name = "groupBox10";
            groupBox10.Size = new Size(327, 124);
            groupBox10.TabIndex = 23;
            groupBox10.TabStop = false;
            groupBox10.Text = "Returns Account Information";
            // 
            // _Text1_52
            // 
            _Text1_52.AcceptsReturn = true;
            _Text1_52.BackColor = System.Drawing.SystemColors.Window;
            _Text1_52.Cursor = Cursors.IBeam;
            _Text1_52.DataChanged = true;
            _Text1_52.DataField = "cmpany.pyrirt";
            _Text1_52.ForeColor = System.Drawing.SystemColors.WindowText;
            _Text1_52.HasChangeHistory = false;
            _Text1_52.HasSecurity = false;
            _Text1_52.HideCaret = false;
            _Text1_52.IsGridTextBox = false;
            _Text1_52.KillF7Default = false;
            _Text1_52.Location = new Point(140, 28);
            _Text1_52.MaxLength = 0;
            _Text1_52.Name = "_Text1_52";
            _Text1_52.RightToLeft = RightToLeft.No;
            _Text1_52.SelectTextOnEnter = true;
            _Text1_52.Size = new Size(167, 23);
            _Text1_52.SuppressMessages = false;
            _Text1_52.SuppressSelectOnFocus = false;
            _Text1_52.TabIndex = 62;
            _Text1_52.Tag = " ";
            _Text1_52.Text = "Institution # for Returns";
            _Text1_52.UnderlineColor = System.Drawing.Color.Red;
            _Text1_52.Enter += new System.EventHandler(Text1_Enter);
            _Text1_52.KeyDown += new KeyEventHandler(Text1_KeyDown);
            _Text1_52.KeyPress += new KeyPressEventHandler(Text1_KeyPress);
            _Text1_52.Leave += new System.EventHandler(Text1_Leave);
            // 
            // _Text1_53
            // 
            _Text1_53.AcceptsReturn = true;
            _Text1_53.BackColor = System.Drawing.SystemColors.Window;
            _Text1_53.Cursor = Cursors.IBeam;
            _Text1_53.DataChanged = true;
            _Text1_53.DataField = "cmpany.pyrrrt";
            _Text1_53.ForeColor = System.Drawing.SystemColors.WindowText;
            _Text1_53.HasChangeHistory = false;
            _Text1_53.HasSecurity = false;
            _Text1_53.HideCaret = false;
            _Text1_53.IsGridTextBox = false;
            _Text1_53.KillF7Default = false;
            _Text1_53.Location = new Point(140, 57);
            _Text1_53.MaxLength = 0;
            _Text1_53.Name = "_Text1_53";
            _Text1_53.RightToLeft = RightToLeft.No;
            _Text1_53.SelectTextOnEnter = true;
            _Text1_53.Size = new Size(167, 23);
            _Text1_53.SuppressMessages = false;
            _Text1_53.SuppressSelectOnFocus = false;
            _Text1_53.TabIndex = 63;
            _Text1_53.Tag = " ";
            _Text1_53.Text = "Returns Routing#";
            _Text1_53.UnderlineColor = System.Drawing.Color.Red;
            _Text1_53.Enter += new System.EventHandler(Text1_Enter);
            _Text1_53.KeyDown += new KeyEventHandler(Text1_KeyDown);
            _Text1_53.KeyPress += new KeyPressEventHandler(Text1_KeyPress);
            _Text1_53.Leave += new System.EventHandler(Text1_Leave);
            // 
            // _Text1_54
            // 
            _Text1_54.AcceptsReturn = true;
            _Text1_54.BackColor = System.Drawing.SystemColors.Window;
            _Text1_54.Cursor = Cursors.IBeam;
            _Text1_54.DataChanged = true;
            _Text1_54.DataField = "cmpany.pyrart";
            _Text1_54.ForeColor = System.Drawing.SystemColors.WindowText;
            _Text1_54.HasChangeHistory = false;
            _Text1_54.HasSecurity = false;
            _Text1_54.HideCaret = false;
            _Text1_54.IsGridTextBox = false;
            _Text1_54.KillF7Default = false;
            _Text1_54.Location = new Point(140, 86);
            _Text1_54.MaxLength = 0;
            _Text1_54.Name = "_Text1_54";
            _Text1_54.RightToLeft = RightToLeft.No;
            _Text1_54.SelectTextOnEnter = true;
            _Text1_54.Size = new Size(167, 23);
            _Text1_54.SuppressMessages = false;
            _Text1_54.SuppressSelectOnFocus = false;
            _Text1_54.TabIndex = 64;
            _Text1_54.Tag = " ";
            _Text1_54.Text = "Account Number for Returns";
            _Text1_54.UnderlineColor = System.Drawing.Color.Red;
            _Text1_54.Enter += new System.EventHandler(Text1_Enter);
            _Text1_54.KeyDown += new KeyEventHandler(Text1_KeyDown);
            _Text1_54.KeyPress += new KeyPressEventHandler(Text1_KeyPress);
            _Text1_54.Leave += new System.EventHandler(Text1_Leave);
            // 
            // label12
            // 
            label12.AutoSize = true;
            label12.ForeColor = System.Drawing.SystemColors.WindowText;
            label12.Location = new Point(138, 171);
            label12.Name = "label12";
            label12.Size = new Size(131, 15);
            label12.TabIndex = 4;
            label12.Text = "File formatting options:";
            // 
            // _Check1_11
            // 
            _Check1_11.AutoSize = true;
            _Check1_11.BackColor = System.Drawing.SystemColors.Control;
            _Check1_11.Cursor = Cursors.Default;
            _Check1_11.DataChanged = false;
            _Check1_11.DataField = "cmpany.pyrhrd";
            _Check1_11.ForeColor = System.Drawing.SystemColors.WindowText;
            _Check1_11.HasChangeHistory = false;
            _Check1_11.HasSecurity = false;
            _Check1_11.Location = new Point(160, 194);
            _Check1_11.Name = "_Check1_11";
            _Check1_11.RightToLeft = RightToLeft.No;
            _Check1_11.Size = new Size(174, 19);
            _Check1_11.TabIndex = 65;
            _Check1_11.Tag = "";
            _Check1_11.Text = "Include optional hard return";
            _Check1_11.UseVisualStyleBackColor = false;
            // 
            // _Check1_12
            // 
            _Check1_12.AutoSize = true;
            _Check1_12.BackColor = System.Drawing.SystemColors.Control;
            _Check1_12.Cursor = Cursors.Default;
            _Check1_12.DataChanged = false;
            _Check1_12.DataField = "cmpany.pyrtrc";
            _Check1_12.ForeColor = System.Drawing.SystemColors.WindowText;
            _Check1_12.HasChangeHistory = false;
            _Check1_12.HasSecurity = false;
            _Check1_12.Location = new Point(160, 217);
            _Check1_12.Name = "_Check1_12";
            _Check1_12.RightToLeft = RightToLeft.No;
            _Check1_12.Size = new Size(216, 19);
            _Check1_12.TabIndex = 66;
            _Check1_12.Tag = "";
            _Check1_12.Text = "Include optional Item Trace Number";
            _Check1_12.UseVisualStyleBackColor = false;
            // 
            // tabPage4
            // 
            tabPage4.Controls.Add(panel2);
            tabPage4.Location = new Point(4, 26);
            tabPage4.Name = "tabPage4";
            tabPage4.Size = new Size(752, 496);
            tabPage4.TabIndex = 3;
            tabPage4.Text = "Vendor ACH Payment Setup";
            tabPage4.UseVisualStyleBackColor = true;
            // 
            // panel2
            // 
            panel2.BackColor = System.Drawing.SystemColors.Control;
            panel2.Controls.Add(_Text1_30);
            panel2.Controls.Add(groupBox1);
            panel2.Controls.Add(groupBox2);
            panel2.Dock = DockStyle.Fill;
            panel2.Location = new Point(0, 0);
            panel2.Margin = new System.Windows.Forms.Padding(0);
            panel2.Name = "panel2";
            panel2.Size = new Size(752, 496);
            panel2.TabIndex = 17;
            // 
            // _Text1_30
            // 
            _Text1_30.AcceptsReturn = true;
            _Text1_30.BackColor = System.Drawing.SystemColors.Window;
            _Text1_30.Cursor = Cursors.IBeam;
            _Text1_30.DataChanged = true;
            _Text1_30.DataField = "cmpany.depact";
            _Text1_30.ForeColor = System.Drawing.SystemColors.WindowText;
            _Text1_30.HasChangeHistory = false;
            _Text1_30.HasSecurity = false;
            _Text1_30.HideCaret = false;
            _Text1_30.IsGridTextBox = false;
            _Text1_30.KillF7Default = false;
            _Text1_30.Location = new Point(526, 41);
            _Text1_30.MaxLength = 0;
            _Text1_30.Name = "_Text1_30";
            _Text1_30.RightToLeft = RightToLeft.No;
            _Text1_30.SelectTextOnEnter = true;
            _Text1_30.Size = new Size(167, 23);
            _Text1_30.SuppressMessages = false;
            _Text1_30.SuppressSelectOnFocus = false;
            _Text1_30.TabIndex = 83;
            _Text1_30.Tag = " ";
            _Text1_30.Text = "Posting Account Number";
            _Text1_30.UnderlineColor = System.Drawing.Color.Red;
            _Text1_30.Enter += new System.EventHandler(Text1_Enter);
            _Text1_30.KeyDown += new KeyEventHandler(Text1_KeyDown);
            _Text1_30.KeyPress += new KeyPressEventHandler(Text1_KeyPress);
            _Text1_30.Leave += new System.EventHandler(Text1_Leave);
            // 
            // groupBox1
            // 
            groupBox1.Controls.Add(_Text1_25);
            groupBox1.Controls.Add(_Text1_24);
            groupBox1.Controls.Add(ActTypVnd);
            groupBox1.ForeColor = System.Drawing.SystemColors.ControlText;
            groupBox1.Location = new Point(20, 14);
            groupBox1.Name = "groupBox1";
            groupBox1.Size = new Size(350, 116);
            groupBox1.TabIndex = 96;
            groupBox1.TabStop = false;
            groupBox1.Text = "Company bank information for ACH payments";
            // 
            // _Text1_25
            // 
            _Text1_25.AcceptsReturn = true;
            _Text1_25.BackColor = System.Drawing.SystemColors.Window;
            _Text1_25.Cursor = Cursors.IBeam;
            _Text1_25.DataChanged = true;
            _Text1_25.DataField = "cmpany.bnkvnd";
            _Text1_25.ForeColor = System.Drawing.SystemColors.WindowText;
            _Text1_25.HasChangeHistory = false;
            _Text1_25.HasSecurity = false;
            _Text1_25.HideCaret = false;
            _Text1_25.IsGridTextBox = false;
            _Text1_25.KillF7Default = false;
            _Text1_25.Location = new Point(163, 54);
            _Text1_25.MaxLength = 0;
            _Text1_25.Name = "_Text1_25";
            _Text1_25.RightToLeft = RightToLeft.No;
            _Text1_25.SelectTextOnEnter = true;
            _Text1_25.Size = new Size(167, 23);
            _Text1_25.SuppressMessages = false;
            _Text1_25.SuppressSelectOnFocus = false;
            _Text1_25.TabIndex = 81;
            _Text1_25.Tag = " ";
            _Text1_25.Text = "Account Number";
            _Text1_25.UnderlineColor = System.Drawing.Color.Red;
            _Text1_25.Enter += new System.EventHandler(Text1_Enter);
            _Text1_25.KeyDown += new KeyEventHandler(Text1_KeyDown);
            _Text1_25.KeyPress += new KeyPressEventHandler(Text1_KeyPress);
            _Text1_25.Leave += new System.EventHandler(Text1_Leave);
            // 
            // _Text1_24
            // 
            _Text1_24.AcceptsReturn = true;
            _Text1_24.BackColor = System.Drawing.SystemColors.Window;
            _Text1_24.Cursor = Cursors.IBeam;
            _Text1_24.DataChanged = true;
            _Text1_24.DataField = "cmpany.rtnvnd";
            _Text1_24.ForeColor = System.Drawing.SystemColors.WindowText;
            _Text1_24.HasChangeHistory = false;
            _Text1_24.HasSecurity = false;
            _Text1_24.HideCaret = false;
            _Text1_24.IsGridTextBox = false;
            _Text1_24.KillF7Default = false;
            _Text1_24.Location = new Point(163, 27);
            _Text1_24.MaxLength = 0;
            _Text1_24.Name = "_Text1_24";
            _Text1_24.RightToLeft = RightToLeft.No;
            _Text1_24.SelectTextOnEnter = true;
            _Text1_24.Size = new Size(167, 23);
            _Text1_24.SuppressMessages = false;
            _Text1_24.SuppressSelectOnFocus = false;
            _Text1_24.TabIndex = 80;
            _Text1_24.Tag = " ";
            _Text1_24.Text = "Routing Nbr";
            _Text1_24.UnderlineColor = System.Drawing.Color.Red;
            _Text1_24.Enter += new System.EventHandler(Text1_Enter);
            _Text1_24.KeyDown += new KeyEventHandler(Text1_KeyDown);
            _Text1_24.KeyPress += new KeyPressEventHandler(Text1_KeyPress);
            _Text1_24.Leave += new System.EventHandler(Text1_Leave);
            // 
            // ActTypVnd
            // 
            ActTypVnd.BackColor = System.Drawing.SystemColors.Window;
            ActTypVnd.Cursor = Cursors.Default;
            ActTypVnd.DataChanged = false;
            ActTypVnd.DataField = "cmpany.actvnd";
            ActTypVnd.DropDownStyle = ComboBoxStyle.DropDownList;
            ActTypVnd.DropDownStyleIsDropDown = false;
            ActTypVnd.ForeColor = System.Drawing.SystemColors.WindowText;
            ActTypVnd.HasChangeHistory = false;
            ActTypVnd.HasSecurity = false;
            ActTypVnd.Location = new Point(163, 81);
            ActTypVnd.Name = "ActTypVnd";
            ActTypVnd.RightToLeft = RightToLeft.No;
            ActTypVnd.Size = new Size(167, 23);
            ActTypVnd.TabIndex = 82;
            ActTypVnd.Tag = "";
            ActTypVnd.SelectedIndexChanged += new System.EventHandler(ActTypVnd_SelectedIndexChanged);
            ActTypVnd.Click += new System.EventHandler(ActTypVnd_Click);
            ActTypVnd.Enter += new System.EventHandler(ActTypVnd_Enter);
            ActTypVnd.KeyDown += new KeyEventHandler(ActTypVnd_KeyDown);
            ActTypVnd.KeyPress += new KeyPressEventHandler(ActTypVnd_KeyPress);
            // 
            // groupBox2
            // 
            groupBox2.BackColor = System.Drawing.SystemColors.Control;
            groupBox2.Controls.Add(_Text1_79);
            groupBox2.Controls.Add(_Text1_77);
            groupBox2.Controls.Add(_Text1_76);
            groupBox2.Controls.Add(label13);
            groupBox2.Controls.Add(panel16);
            groupBox2.Controls.Add(_Text1_69);
            groupBox2.Controls.Add(panel3);
            groupBox2.Controls.Add(label3);
            groupBox2.Controls.Add(panel4);
            groupBox2.Controls.Add(label4);
            groupBox2.Controls.Add(label6);
            groupBox2.Controls.Add(label9);
            groupBox2.Controls.Add(label10);
            groupBox2.Controls.Add(cmbIdCodeDesignatorVendor);
            groupBox2.Controls.Add(_Check1_7);
            groupBox2.Controls.Add(_Check1_6);
            groupBox2.Controls.Add(_Check1_8);
            groupBox2.Controls.Add(_Text1_29);
            groupBox2.Controls.Add(_Text1_28);
            groupBox2.Controls.Add(_Text1_26);
            groupBox2.Controls.Add(panel8);
            groupBox2.Controls.Add(panel9);
            groupBox2.ForeColor = System.Drawing.SystemColors.ControlText;
            groupBox2.Location = new Point(20, 144);
            groupBox2.Name = "groupBox2";
            groupBox2.Size = new Size(713, 342);
            groupBox2.TabIndex = 95;
            groupBox2.TabStop = false;
            groupBox2.Text = "Options for ACH payment file";
            // 
            // _Text1_79
            // 
            _Text1_79.AcceptsReturn = true;
            _Text1_79.BackColor = System.Drawing.SystemColors.Window;
            _Text1_79.Cursor = Cursors.IBeam;
            _Text1_79.DataChanged = true;
            _Text1_79.DataField = "cmpany.disdtv";
            _Text1_79.Enabled = false;
            _Text1_79.ForeColor = System.Drawing.SystemColors.WindowText;
            _Text1_79.HasChangeHistory = false;
            _Text1_79.HasSecurity = false;
            _Text1_79.HideCaret = false;
            _Text1_79.IsGridTextBox = false;
            _Text1_79.KillF7Default = false;
            _Text1_79.Location = new Point(163, 159);
            _Text1_79.MaxLength = 0;
            _Text1_79.Name = "_Text1_79";
            _Text1_79.RightToLeft = RightToLeft.No;
            _Text1_79.SelectTextOnEnter = true;
            _Text1_79.Size = new Size(167, 23);
            _Text1_79.SuppressMessages = false;
            _Text1_79.SuppressSelectOnFocus = false;
            _Text1_79.TabIndex = 89;
            _Text1_79.Tag = " ";
            _Text1_79.Text = "Company Discretionary Data";
            _Text1_79.UnderlineColor = System.Drawing.Color.Red;
            _Text1_79.Enter += new System.EventHandler(Text1_Enter);
            _Text1_79.KeyDown += new KeyEventHandler(Text1_KeyDown);
            _Text1_79.KeyPress += new KeyPressEventHandler(Text1_KeyPress);
            _Text1_79.Leave += new System.EventHandler(Text1_Leave);
            // 
            // _Text1_77
            // 
            _Text1_77.AcceptsReturn = true;
            _Text1_77.BackColor = System.Drawing.SystemColors.Window;
            _Text1_77.Cursor = Cursors.IBeam;
            _Text1_77.DataChanged = true;
            _Text1_77.DataField = "cmpany.orgprf";
            _Text1_77.Enabled = false;
            _Text1_77.ForeColor = System.Drawing.SystemColors.WindowText;
            _Text1_77.HasChangeHistory = false;
            _Text1_77.HasSecurity = false;
            _Text1_77.HideCaret = false;
            _Text1_77.IsGridTextBox = false;
            _Text1_77.KillF7Default = false;
            _Text1_77.Location = new Point(163, 213);
            _Text1_77.MaxLength = 0;
            _Text1_77.Name = "_Text1_77";
            _Text1_77.RightToLeft = RightToLeft.No;
            _Text1_77.SelectTextOnEnter = true;
            _Text1_77.Size = new Size(167, 23);
            _Text1_77.SuppressMessages = false;
            _Text1_77.SuppressSelectOnFocus = false;
            _Text1_77.TabIndex = 91;
            _Text1_77.Tag = " ";
            _Text1_77.Text = "Immediate Origin Prefix";
            _Text1_77.UnderlineColor = System.Drawing.Color.Red;
            _Text1_77.Enter += new System.EventHandler(Text1_Enter);
            _Text1_77.KeyDown += new KeyEventHandler(Text1_KeyDown);
            _Text1_77.KeyPress += new KeyPressEventHandler(Text1_KeyPress);
            _Text1_77.Leave += new System.EventHandler(Text1_Leave);
            // 
            // _Text1_76
            // 
            _Text1_76.AcceptsReturn = true;
            _Text1_76.BackColor = System.Drawing.SystemColors.Window;
            _Text1_76.Cursor = Cursors.IBeam;
            _Text1_76.DataChanged = true;
            _Text1_76.DataField = "cmpany.cusorg";
            _Text1_76.Enabled = false;
            _Text1_76.ForeColor = System.Drawing.SystemColors.WindowText;
            _Text1_76.HasChangeHistory = false;
            _Text1_76.HasSecurity = false;
            _Text1_76.HideCaret = false;
            _Text1_76.IsGridTextBox = false;
            _Text1_76.KillF7Default = false;
            _Text1_76.Location = new Point(163, 186);
            _Text1_76.MaxLength = 0;
            _Text1_76.Name = "_Text1_76";
            _Text1_76.RightToLeft = RightToLeft.No;
            _Text1_76.SelectTextOnEnter = true;
            _Text1_76.Size = new Size(167, 23);
            _Text1_76.SuppressMessages = false;
            _Text1_76.SuppressSelectOnFocus = false;
            _Text1_76.TabIndex = 90;
            _Text1_76.Tag = " ";
            _Text1_76.Text = "Custom Immediate Origin";
            _Text1_76.UnderlineColor = System.Drawing.Color.Red;
            _Text1_76.Enter += new System.EventHandler(Text1_Enter);
            _Text1_76.KeyDown += new KeyEventHandler(Text1_KeyDown);
            _Text1_76.KeyPress += new KeyPressEventHandler(Text1_KeyPress);
            _Text1_76.Leave += new System.EventHandler(Text1_Leave);
            // 
            // label13
            // 
            label13.AutoSize = true;
            label13.ForeColor = System.Drawing.SystemColors.WindowText;
            label13.Location = new Point(353, 268);
            label13.Name = "label13";
            label13.Size = new Size(306, 15);
            label13.TabIndex = 112;
            label13.Text = "For 'Standard Entry Class Code' in file header record, use:";
            // 
            // panel16
            // 
            panel16.Controls.Add(radioStandardEntryClassCode1);
            panel16.Controls.Add(radioStandardEntryClassCode2);
            panel16.Location = new Point(366, 286);
            panel16.Name = "panel16";
            panel16.Size = new Size(325, 23);
            panel16.TabIndex = 113;
            // 
            // radioStandardEntryClassCode1
            // 
            radioStandardEntryClassCode1.AutoSize = true;
            radioStandardEntryClassCode1.Checked = true;
            radioStandardEntryClassCode1.ForeColor = System.Drawing.SystemColors.WindowText;
            radioStandardEntryClassCode1.Location = new Point(8, 3);
            radioStandardEntryClassCode1.Name = "radioStandardEntryClassCode1";
            radioStandardEntryClassCode1.Size = new Size(47, 19);
            radioStandardEntryClassCode1.TabIndex = 100;
            radioStandardEntryClassCode1.TabStop = true;
            radioStandardEntryClassCode1.Text = "PPD";
            radioStandardEntryClassCode1.UseVisualStyleBackColor = true;
            radioStandardEntryClassCode1.CheckedChanged += new System.EventHandler(radioButton_CheckedChanged);
            radioStandardEntryClassCode1.Enter += new System.EventHandler(radioButton_Enter);
            // 
            // radioStandardEntryClassCode2
            // 
            radioStandardEntryClassCode2.AutoSize = true;
            radioStandardEntryClassCode2.ForeColor = System.Drawing.SystemColors.WindowText;
            radioStandardEntryClassCode2.Location = new Point(157, 3);
            radioStandardEntryClassCode2.Name = "radioStandardEntryClassCode2";
            radioStandardEntryClassCode2.Size = new Size(49, 19);
            radioStandardEntryClassCode2.TabIndex = 101;
            radioStandardEntryClassCode2.Text = "CCD";
            radioStandardEntryClassCode2.UseVisualStyleBackColor = true;
            radioStandardEntryClassCode2.CheckedChanged += new System.EventHandler(radioButton_CheckedChanged);
            radioStandardEntryClassCode2.Enter += new System.EventHandler(radioButton_Enter);
            // 
            // _Text1_69
            // 
            _Text1_69.AcceptsReturn = true;
            _Text1_69.BackColor = System.Drawing.SystemColors.Window;
            _Text1_69.Cursor = Cursors.IBeam;
            _Text1_69.DataChanged = true;
            _Text1_69.DataField = "cmpany.cmpvnd";
            _Text1_69.Enabled = false;
            _Text1_69.ForeColor = System.Drawing.SystemColors.WindowText;
            _Text1_69.HasChangeHistory = false;
            _Text1_69.HasSecurity = false;
            _Text1_69.HideCaret = false;
            _Text1_69.IsGridTextBox = false;
            _Text1_69.KillF7Default = false;
            _Text1_69.Location = new Point(163, 132);
            _Text1_69.MaxLength = 0;
            _Text1_69.Name = "_Text1_69";
            _Text1_69.RightToLeft = RightToLeft.No;
            _Text1_69.SelectTextOnEnter = true;
            _Text1_69.Size = new Size(167, 23);
            _Text1_69.SuppressMessages = false;
            _Text1_69.SuppressSelectOnFocus = false;
            _Text1_69.TabIndex = 88;
            _Text1_69.Tag = " ";
            _Text1_69.Text = "Optional Company ID";
            _Text1_69.UnderlineColor = System.Drawing.Color.Red;
            _Text1_69.Enter += new System.EventHandler(Text1_Enter);
            _Text1_69.KeyDown += new KeyEventHandler(Text1_KeyDown);
            _Text1_69.KeyPress += new KeyPressEventHandler(Text1_KeyPress);
            _Text1_69.Leave += new System.EventHandler(Text1_Leave);
            // 
            // panel3
            // 
            panel3.Controls.Add(radioDestinationNameVendor2);
            panel3.Controls.Add(radioDestinationNameVendor1);
            panel3.Location = new Point(366, 99);
            panel3.Name = "panel3";
            panel3.Size = new Size(325, 23);
            panel3.TabIndex = 100;
            // 
            // radioDestinationNameVendor2
            // 
            radioDestinationNameVendor2.AutoSize = true;
            radioDestinationNameVendor2.ForeColor = System.Drawing.SystemColors.WindowText;
            radioDestinationNameVendor2.Location = new Point(157, 3);
            radioDestinationNameVendor2.Name = "radioDestinationNameVendor2";
            radioDestinationNameVendor2.Size = new Size(149, 19);
            radioDestinationNameVendor2.TabIndex = 95;
            radioDestinationNameVendor2.Text = "Destination Bank Name";
            radioDestinationNameVendor2.UseVisualStyleBackColor = true;
            radioDestinationNameVendor2.CheckedChanged += new System.EventHandler(radioButton_CheckedChanged);
            radioDestinationNameVendor2.Enter += new System.EventHandler(radioButton_Enter);
            // 
            // radioDestinationNameVendor1
            // 
            radioDestinationNameVendor1.AutoSize = true;
            radioDestinationNameVendor1.Checked = true;
            radioDestinationNameVendor1.ForeColor = System.Drawing.SystemColors.WindowText;
            radioDestinationNameVendor1.Location = new Point(8, 3);
            radioDestinationNameVendor1.Name = "radioDestinationNameVendor1";
            radioDestinationNameVendor1.Size = new Size(54, 19);
            radioDestinationNameVendor1.TabIndex = 96;
            radioDestinationNameVendor1.TabStop = true;
            radioDestinationNameVendor1.Text = "Blank";
            radioDestinationNameVendor1.UseVisualStyleBackColor = true;
            radioDestinationNameVendor1.CheckedChanged += new System.EventHandler(radioButton_CheckedChanged);
            radioDestinationNameVendor1.Enter += new System.EventHandler(radioButton_Enter);
            // 
            // label3
            // 
            label3.AutoSize = true;
            label3.ForeColor = System.Drawing.SystemColors.WindowText;
            label3.Location = new Point(141, 247);
            label3.Name = "label3";
            label3.Size = new Size(131, 15);
            label3.TabIndex = 4;
            label3.Text = "File formatting options:";
            // 
            // panel4
            // 
            panel4.Controls.Add(radioOriginRoutingVendor4);
            panel4.Controls.Add(radioOriginRoutingVendor3);
            panel4.Controls.Add(radioOriginRoutingVendor2);
            panel4.Controls.Add(radioOriginRoutingVendor1);
            panel4.Location = new Point(365, 153);
            panel4.Name = "panel4";
            panel4.Size = new Size(344, 48);
            panel4.TabIndex = 110;
            // 
            // radioOriginRoutingVendor4
            // 
            radioOriginRoutingVendor4.AutoSize = true;
            radioOriginRoutingVendor4.ForeColor = System.Drawing.SystemColors.WindowText;
            radioOriginRoutingVendor4.Location = new Point(157, 28);
            radioOriginRoutingVendor4.Name = "radioOriginRoutingVendor4";
            radioOriginRoutingVendor4.Size = new Size(163, 19);
            radioOriginRoutingVendor4.TabIndex = 101;
            radioOriginRoutingVendor4.Text = "Custom Immediate Origin";
            radioOriginRoutingVendor4.UseVisualStyleBackColor = true;
            // 
            // radioOriginRoutingVendor3
            // 
            radioOriginRoutingVendor3.AutoSize = true;
            radioOriginRoutingVendor3.ForeColor = System.Drawing.SystemColors.WindowText;
            radioOriginRoutingVendor3.Location = new Point(8, 28);
            radioOriginRoutingVendor3.Name = "radioOriginRoutingVendor3";
            radioOriginRoutingVendor3.Size = new Size(65, 19);
            radioOriginRoutingVendor3.TabIndex = 98;
            radioOriginRoutingVendor3.Text = "Zero fill";
            radioOriginRoutingVendor3.UseVisualStyleBackColor = true;
            radioOriginRoutingVendor3.CheckedChanged += new System.EventHandler(radioButton_CheckedChanged);
            radioOriginRoutingVendor3.Enter += new System.EventHandler(radioButton_Enter);
            // 
            // radioOriginRoutingVendor2
            // 
            radioOriginRoutingVendor2.AutoSize = true;
            radioOriginRoutingVendor2.ForeColor = System.Drawing.SystemColors.WindowText;
            radioOriginRoutingVendor2.Location = new Point(157, 3);
            radioOriginRoutingVendor2.Name = "radioOriginRoutingVendor2";
            radioOriginRoutingVendor2.Size = new Size(74, 19);
            radioOriginRoutingVendor2.TabIndex = 97;
            radioOriginRoutingVendor2.Text = "Routing#";
            radioOriginRoutingVendor2.UseVisualStyleBackColor = true;
            radioOriginRoutingVendor2.CheckedChanged += new System.EventHandler(radioButton_CheckedChanged);
            radioOriginRoutingVendor2.Enter += new System.EventHandler(radioButton_Enter);
            // 
            // radioOriginRoutingVendor1
            // 
            radioOriginRoutingVendor1.AutoSize = true;
            radioOriginRoutingVendor1.Checked = true;
            radioOriginRoutingVendor1.ForeColor = System.Drawing.SystemColors.WindowText;
            radioOriginRoutingVendor1.Location = new Point(8, 3);
            radioOriginRoutingVendor1.Name = "radioOriginRoutingVendor1";
            radioOriginRoutingVendor1.Size = new Size(129, 19);
            radioOriginRoutingVendor1.TabIndex = 97;
            radioOriginRoutingVendor1.TabStop = true;
            radioOriginRoutingVendor1.Text = "Your company FEIN";
            radioOriginRoutingVendor1.UseVisualStyleBackColor = true;
            radioOriginRoutingVendor1.CheckedChanged += new System.EventHandler(radioButton_CheckedChanged);
            radioOriginRoutingVendor1.Enter += new System.EventHandler(radioButton_Enter);
            // 
            // label4
            // 
            label4.AutoSize = true;
            label4.ForeColor = System.Drawing.SystemColors.WindowText;
            label4.Location = new Point(352, 214);
            label4.Name = "label4";
            label4.Size = new Size(288, 15);
            label4.TabIndex = 14;
            label4.Text = "For 'Immediate Destination' in file header record, use:";
            // 
            // label6
            // 
            label6.AutoSize = true;
            label6.ForeColor = System.Drawing.SystemColors.WindowText;
            label6.Location = new Point(352, 135);
            label6.Name = "label6";
            label6.Size = new Size(261, 15);
            label6.TabIndex = 12;
            label6.Text = "For 'Immediate Origin' in file header record, use:";
            // 
            // label9
            // 
            label9.AutoSize = true;
            label9.ForeColor = System.Drawing.SystemColors.WindowText;
            label9.Location = new Point(352, 81);
            label9.Name = "label9";
            label9.Size = new Size(323, 15);
            label9.TabIndex = 10;
            label9.Text = "For 'Immediate Destination Name' in file header record, use:";
            // 
            // label10
            // 
            label10.AutoSize = true;
            label10.ForeColor = System.Drawing.SystemColors.WindowText;
            label10.Location = new Point(352, 27);
            label10.Name = "label10";
            label10.Size = new Size(296, 15);
            label10.TabIndex = 8;
            label10.Text = "For 'Immediate Origin Name' in file header record, use:";
            // 
            // cmbIdCodeDesignatorVendor
            // 
            cmbIdCodeDesignatorVendor.BackColor = System.Drawing.SystemColors.Window;
            cmbIdCodeDesignatorVendor.Cursor = Cursors.Default;
            cmbIdCodeDesignatorVendor.DataChanged = false;
            cmbIdCodeDesignatorVendor.DataField = "cmpany.idcvnd";
            cmbIdCodeDesignatorVendor.DropDownStyle = ComboBoxStyle.DropDownList;
            cmbIdCodeDesignatorVendor.DropDownStyleIsDropDown = false;
            cmbIdCodeDesignatorVendor.ForeColor = System.Drawing.SystemColors.WindowText;
            cmbIdCodeDesignatorVendor.HasChangeHistory = false;
            cmbIdCodeDesignatorVendor.HasSecurity = false;
            cmbIdCodeDesignatorVendor.Items.AddRange(new object[] { "blank", "1", "2", "3", "4", "5", "6", "7", "8", "9" });
            cmbIdCodeDesignatorVendor.Location = new Point(163, 106);
            cmbIdCodeDesignatorVendor.MaxDropDownItems = 10;
            cmbIdCodeDesignatorVendor.Name = "cmbIdCodeDesignatorVendor";
            cmbIdCodeDesignatorVendor.RightToLeft = RightToLeft.No;
            cmbIdCodeDesignatorVendor.Size = new Size(167, 23);
            cmbIdCodeDesignatorVendor.TabIndex = 87;
            cmbIdCodeDesignatorVendor.Tag = "";
            cmbIdCodeDesignatorVendor.SelectedIndexChanged += new System.EventHandler(cmbIdCodeDesignatorVendor_SelectedIndexChanged);
            cmbIdCodeDesignatorVendor.Click += new System.EventHandler(cmbIdCodeDesignatorVendor_Click);
            cmbIdCodeDesignatorVendor.Enter += new System.EventHandler(cmbIdCodeDesignatorVendor_Enter);
            cmbIdCodeDesignatorVendor.KeyDown += new KeyEventHandler(cmbIdCodeDesignatorVendor_KeyDown);
            cmbIdCodeDesignatorVendor.KeyPress += new KeyPressEventHandler(cmbIdCodeDesignatorVendor_KeyPress);
            // 
            // _Check1_7
            // 
            _Check1_7.AutoSize = true;
            _Check1_7.BackColor = System.Drawing.SystemColors.Control;
            _Check1_7.Cursor = Cursors.Default;
            _Check1_7.DataChanged = false;
            _Check1_7.DataField = "cmpany.hrdvnd";
            _Check1_7.ForeColor = System.Drawing.SystemColors.WindowText;
            _Check1_7.HasChangeHistory = false;
            _Check1_7.HasSecurity = false;
            _Check1_7.Location = new Point(163, 290);
            _Check1_7.Name = "_Check1_7";
            _Check1_7.RightToLeft = RightToLeft.No;
            _Check1_7.Size = new Size(174, 19);
            _Check1_7.TabIndex = 93;
            _Check1_7.Tag = "";
            _Check1_7.Text = "Include optional hard return";
            _Check1_7.UseVisualStyleBackColor = false;
            _Check1_7.CheckStateChanged += new System.EventHandler(Check1_CheckStateChanged);
            _Check1_7.Click += new System.EventHandler(Check1_Click);
            _Check1_7.Enter += new System.EventHandler(Check1_Enter);
            _Check1_7.KeyDown += new KeyEventHandler(Check1_KeyDown);
            _Check1_7.KeyPress += new KeyPressEventHandler(Check1_KeyPress);
            // 
            // _Check1_6
            // 
            _Check1_6.AutoSize = true;
            _Check1_6.BackColor = System.Drawing.SystemColors.Control;
            _Check1_6.Cursor = Cursors.Default;
            _Check1_6.DataChanged = false;
            _Check1_6.DataField = "cmpany.dbtvnd";
            _Check1_6.ForeColor = System.Drawing.SystemColors.WindowText;
            _Check1_6.HasChangeHistory = false;
            _Check1_6.HasSecurity = false;
            _Check1_6.Location = new Point(163, 269);
            _Check1_6.Name = "_Check1_6";
            _Check1_6.RightToLeft = RightToLeft.No;
            _Check1_6.Size = new Size(170, 19);
            _Check1_6.TabIndex = 92;
            _Check1_6.Tag = "";
            _Check1_6.Text = "Include company debit line";
            _Check1_6.UseVisualStyleBackColor = false;
            _Check1_6.CheckStateChanged += new System.EventHandler(Check1_CheckStateChanged);
            _Check1_6.Click += new System.EventHandler(Check1_Click);
            _Check1_6.Enter += new System.EventHandler(Check1_Enter);
            _Check1_6.KeyDown += new KeyEventHandler(Check1_KeyDown);
            _Check1_6.KeyPress += new KeyPressEventHandler(Check1_KeyPress);
            // 
            // _Check1_8
            // 
            _Check1_8.AutoSize = true;
            _Check1_8.BackColor = System.Drawing.SystemColors.Control;
            _Check1_8.Cursor = Cursors.Default;
            _Check1_8.DataChanged = false;
            _Check1_8.DataField = "cmpany.filvnd";
            _Check1_8.ForeColor = System.Drawing.SystemColors.WindowText;
            _Check1_8.HasChangeHistory = false;
            _Check1_8.HasSecurity = false;
            _Check1_8.Location = new Point(163, 312);
            _Check1_8.Name = "_Check1_8";
            _Check1_8.RightToLeft = RightToLeft.No;
            _Check1_8.Size = new Size(147, 19);
            _Check1_8.TabIndex = 94;
            _Check1_8.Tag = "";
            _Check1_8.Text = "Include optional \"9\" fill";
            _Check1_8.UseVisualStyleBackColor = false;
            _Check1_8.CheckStateChanged += new System.EventHandler(Check1_CheckStateChanged);
            _Check1_8.Click += new System.EventHandler(Check1_Click);
            _Check1_8.Enter += new System.EventHandler(Check1_Enter);
            _Check1_8.KeyDown += new KeyEventHandler(Check1_KeyDown);
            _Check1_8.KeyPress += new KeyPressEventHandler(Check1_KeyPress);
            // 
            // _Text1_29
            // 
            _Text1_29.AcceptsReturn = true;
            _Text1_29.BackColor = System.Drawing.SystemColors.Window;
            _Text1_29.Cursor = Cursors.IBeam;
            _Text1_29.DataChanged = true;
            _Text1_29.DataField = "cmpany.optvnd";
            _Text1_29.ForeColor = System.Drawing.SystemColors.WindowText;
            _Text1_29.HasChangeHistory = false;
            _Text1_29.HasSecurity = false;
            _Text1_29.HideCaret = false;
            _Text1_29.IsGridTextBox = false;
            _Text1_29.KillF7Default = false;
            _Text1_29.Location = new Point(163, 79);
            _Text1_29.MaxLength = 0;
            _Text1_29.Name = "_Text1_29";
            _Text1_29.RightToLeft = RightToLeft.No;
            _Text1_29.SelectTextOnEnter = true;
            _Text1_29.Size = new Size(167, 23);
            _Text1_29.SuppressMessages = false;
            _Text1_29.SuppressSelectOnFocus = false;
            _Text1_29.TabIndex = 86;
            _Text1_29.Tag = " ";
            _Text1_29.Text = "Optional Routing#";
            _Text1_29.UnderlineColor = System.Drawing.Color.Red;
            _Text1_29.Enter += new System.EventHandler(Text1_Enter);
            _Text1_29.KeyDown += new KeyEventHandler(Text1_KeyDown);
            _Text1_29.KeyPress += new KeyPressEventHandler(Text1_KeyPress);
            _Text1_29.Leave += new System.EventHandler(Text1_Leave);
            // 
            // _Text1_28
            // 
            _Text1_28.AcceptsReturn = true;
            _Text1_28.BackColor = System.Drawing.SystemColors.Window;
            _Text1_28.Cursor = Cursors.IBeam;
            _Text1_28.DataChanged = true;
            _Text1_28.DataField = "cmpany.dstvnd";
            _Text1_28.ForeColor = System.Drawing.SystemColors.WindowText;
            _Text1_28.HasChangeHistory = false;
            _Text1_28.HasSecurity = false;
            _Text1_28.HideCaret = false;
            _Text1_28.IsGridTextBox = false;
            _Text1_28.KillF7Default = false;
            _Text1_28.Location = new Point(163, 51);
            _Text1_28.MaxLength = 0;
            _Text1_28.Name = "_Text1_28";
            _Text1_28.RightToLeft = RightToLeft.No;
            _Text1_28.SelectTextOnEnter = true;
            _Text1_28.Size = new Size(167, 23);
            _Text1_28.SuppressMessages = false;
            _Text1_28.SuppressSelectOnFocus = false;
            _Text1_28.TabIndex = 85;
            _Text1_28.Tag = " ";
            _Text1_28.Text = "Destination Bank Name";
            _Text1_28.UnderlineColor = System.Drawing.Color.Red;
            _Text1_28.Enter += new System.EventHandler(Text1_Enter);
            _Text1_28.KeyDown += new KeyEventHandler(Text1_KeyDown);
            _Text1_28.KeyPress += new KeyPressEventHandler(Text1_KeyPress);
            _Text1_28.Leave += new System.EventHandler(Text1_Leave);
            // 
            // _Text1_26
            // 
            _Text1_26.AcceptsReturn = true;
            _Text1_26.BackColor = System.Drawing.SystemColors.Window;
            _Text1_26.Cursor = Cursors.IBeam;
            _Text1_26.DataChanged = true;
            _Text1_26.DataField = "cmpany.orgvnd";
            _Text1_26.ForeColor = System.Drawing.SystemColors.WindowText;
            _Text1_26.HasChangeHistory = false;
            _Text1_26.HasSecurity = false;
            _Text1_26.HideCaret = false;
            _Text1_26.IsGridTextBox = false;
            _Text1_26.KillF7Default = false;
            _Text1_26.Location = new Point(163, 24);
            _Text1_26.MaxLength = 0;
            _Text1_26.Name = "_Text1_26";
            _Text1_26.RightToLeft = RightToLeft.No;
            _Text1_26.SelectTextOnEnter = true;
            _Text1_26.Size = new Size(167, 23);
            _Text1_26.SuppressMessages = false;
            _Text1_26.SuppressSelectOnFocus = false;
            _Text1_26.TabIndex = 84;
            _Text1_26.Tag = " ";
            _Text1_26.Text = "Origin Bank Name";
            _Text1_26.UnderlineColor = System.Drawing.Color.Red;
            _Text1_26.Enter += new System.EventHandler(Text1_Enter);
            _Text1_26.KeyDown += new KeyEventHandler(Text1_KeyDown);
            _Text1_26.KeyPress += new KeyPressEventHandler(Text1_KeyPress);
            _Text1_26.Leave += new System.EventHandler(Text1_Leave);
            // 
            // panel8
            // 
            panel8.Controls.Add(radioOriginNameVendor2);
            panel8.Controls.Add(radioOriginNameVendor1);
            panel8.Location = new Point(366, 45);
            panel8.Name = "panel8";
            panel8.Size = new Size(325, 23);
            panel8.TabIndex = 99;
            // 
            // radioOriginNameVendor2
            // 
            radioOriginNameVendor2.AutoSize = true;
            radioOriginNameVendor2.ForeColor = System.Drawing.SystemColors.WindowText;
            radioOriginNameVendor2.Location = new Point(157, 3);
            radioOriginNameVendor2.Name = "radioOriginNameVendor2";
            radioOriginNameVendor2.Size = new Size(122, 19);
            radioOriginNameVendor2.TabIndex = 93;
            radioOriginNameVendor2.Text = "Origin Bank Name";
            radioOriginNameVendor2.UseVisualStyleBackColor = true;
            radioOriginNameVendor2.CheckedChanged += new System.EventHandler(radioButton_CheckedChanged);
            radioOriginNameVendor2.Enter += new System.EventHandler(radioButton_Enter);
            // 
            // radioOriginNameVendor1
            // 
            radioOriginNameVendor1.AutoSize = true;
            radioOriginNameVendor1.Checked = true;
            radioOriginNameVendor1.ForeColor = System.Drawing.SystemColors.WindowText;
            radioOriginNameVendor1.Location = new Point(8, 3);
            radioOriginNameVendor1.Name = "radioOriginNameVendor1";
            radioOriginNameVendor1.Size = new Size(135, 19);
            radioOriginNameVendor1.TabIndex = 95;
            radioOriginNameVendor1.TabStop = true;
            radioOriginNameVendor1.Text = "Your company name";
            radioOriginNameVendor1.UseVisualStyleBackColor = true;
            radioOriginNameVendor1.CheckedChanged += new System.EventHandler(radioButton_CheckedChanged);
            radioOriginNameVendor1.Enter += new System.EventHandler(radioButton_Enter);
            // 
            // panel9
            // 
            panel9.Controls.Add(radioDestinationRoutingVendor1);
            panel9.Controls.Add(radioDestinationRoutingVendor2);
            panel9.Location = new Point(365, 232);
            panel9.Name = "panel9";
            panel9.Size = new Size(325, 23);
            panel9.TabIndex = 111;
            // 
            // radioDestinationRoutingVendor1
            // 
            radioDestinationRoutingVendor1.AutoSize = true;
            radioDestinationRoutingVendor1.Checked = true;
            radioDestinationRoutingVendor1.ForeColor = System.Drawing.SystemColors.WindowText;
            radioDestinationRoutingVendor1.Location = new Point(8, 3);
            radioDestinationRoutingVendor1.Name = "radioDestinationRoutingVendor1";
            radioDestinationRoutingVendor1.Size = new Size(74, 19);
            radioDestinationRoutingVendor1.TabIndex = 98;
            radioDestinationRoutingVendor1.TabStop = true;
            radioDestinationRoutingVendor1.Text = "Routing#";
            radioDestinationRoutingVendor1.UseVisualStyleBackColor = true;
            radioDestinationRoutingVendor1.CheckedChanged += new System.EventHandler(radioButton_CheckedChanged);
            radioDestinationRoutingVendor1.Enter += new System.EventHandler(radioButton_Enter);
            // 
            // radioDestinationRoutingVendor2
            // 
            radioDestinationRoutingVendor2.AutoSize = true;
            radioDestinationRoutingVendor2.ForeColor = System.Drawing.SystemColors.WindowText;
            radioDestinationRoutingVendor2.Location = new Point(157, 3);
            radioDestinationRoutingVendor2.Name = "radioDestinationRoutingVendor2";
            radioDestinationRoutingVendor2.Size = new Size(152, 19);
            radioDestinationRoutingVendor2.TabIndex = 99;
            radioDestinationRoutingVendor2.Text = "Optional Bank Routing#";
            radioDestinationRoutingVendor2.UseVisualStyleBackColor = true;
            radioDestinationRoutingVendor2.CheckedChanged += new System.EventHandler(radioButton_CheckedChanged);
            radioDestinationRoutingVendor2.Enter += new System.EventHandler(radioButton_Enter);
            // 
            // canadaVendorEFT
            // 
            canadaVendorEFT.Controls.Add(panel10);
            canadaVendorEFT.ForeColor = System.Drawing.SystemColors.Control;
            canadaVendorEFT.Location = new Point(4, 26);
            canadaVendorEFT.Name = "canadaVendorEFT";
            canadaVendorEFT.Size = new Size(752, 496);
            canadaVendorEFT.TabIndex = 4;
            canadaVendorEFT.Text = "Vendor EFT Payment Setup";
            canadaVendorEFT.UseVisualStyleBackColor = true;
            // 
            // panel10
            // 
            panel10.BackColor = System.Drawing.SystemColors.Control;
            panel10.Controls.Add(_Text1_48);
            panel10.Controls.Add(groupBox3);
            panel10.Controls.Add(groupBox4);
            panel10.Dock = DockStyle.Fill;
            panel10.Location = new Point(0, 0);
            panel10.Margin = new System.Windows.Forms.Padding(0);
            panel10.Name = "panel10";
            panel10.Size = new Size(752, 496);
            panel10.TabIndex = 17;
            // 
            // _Text1_48
            // 
            _Text1_48.AcceptsReturn = true;
            _Text1_48.BackColor = System.Drawing.SystemColors.Window;
            _Text1_48.Cursor = Cursors.IBeam;
            _Text1_48.DataChanged = true;
            _Text1_48.DataField = "cmpany.vndeft";
            _Text1_48.ForeColor = System.Drawing.SystemColors.WindowText;
            _Text1_48.HasChangeHistory = false;
            _Text1_48.HasSecurity = false;
            _Text1_48.HideCaret = false;
            _Text1_48.IsGridTextBox = false;
            _Text1_48.KillF7Default = false;
            _Text1_48.Location = new Point(523, 49);
            _Text1_48.MaxLength = 0;
            _Text1_48.Name = "_Text1_48";
            _Text1_48.RightToLeft = RightToLeft.No;
            _Text1_48.SelectTextOnEnter = true;
            _Text1_48.Size = new Size(167, 23);
            _Text1_48.SuppressMessages = false;
            _Text1_48.SuppressSelectOnFocus = false;
            _Text1_48.TabIndex = 127;
            _Text1_48.Tag = " ";
            _Text1_48.Text = "Posting Account Number";
            _Text1_48.UnderlineColor = System.Drawing.Color.Red;
            _Text1_48.Enter += new System.EventHandler(Text1_Enter);
            _Text1_48.KeyDown += new KeyEventHandler(Text1_KeyDown);
            _Text1_48.KeyPress += new KeyPressEventHandler(Text1_KeyPress);
            _Text1_48.Leave += new System.EventHandler(Text1_Leave);
            // 
            // groupBox3
            // 
            groupBox3.Controls.Add(_Text1_40);
            groupBox3.Controls.Add(_Text1_41);
            groupBox3.ForeColor = System.Drawing.SystemColors.ControlText;
            groupBox3.Location = new Point(20, 14);
            groupBox3.Name = "groupBox3";
            groupBox3.Size = new Size(350, 97);
            groupBox3.TabIndex = 40;
            groupBox3.TabStop = false;
            groupBox3.Text = "Company bank information for EFT payments";
            // 
            // _Text1_40
            // 
            _Text1_40.AcceptsReturn = true;
            _Text1_40.BackColor = System.Drawing.SystemColors.Window;
            _Text1_40.Cursor = Cursors.IBeam;
            _Text1_40.DataChanged = true;
            _Text1_40.DataField = "cmpany.vndoid";
            _Text1_40.ForeColor = System.Drawing.SystemColors.WindowText;
            _Text1_40.HasChangeHistory = false;
            _Text1_40.HasSecurity = false;
            _Text1_40.HideCaret = false;
            _Text1_40.IsGridTextBox = false;
            _Text1_40.KillF7Default = false;
            _Text1_40.Location = new Point(163, 27);
            _Text1_40.MaxLength = 0;
            _Text1_40.Name = "_Text1_40";
            _Text1_40.RightToLeft = RightToLeft.No;
            _Text1_40.SelectTextOnEnter = true;
            _Text1_40.Size = new Size(167, 23);
            _Text1_40.SuppressMessages = false;
            _Text1_40.SuppressSelectOnFocus = false;
            _Text1_40.TabIndex = 120;
            _Text1_40.Tag = " ";
            _Text1_40.Text = "Originator's ID";
            _Text1_40.UnderlineColor = System.Drawing.Color.Red;
            _Text1_40.Enter += new System.EventHandler(Text1_Enter);
            _Text1_40.KeyDown += new KeyEventHandler(Text1_KeyDown);
            _Text1_40.KeyPress += new KeyPressEventHandler(Text1_KeyPress);
            _Text1_40.Leave += new System.EventHandler(Text1_Leave);
            // 
            // _Text1_41
            // 
            _Text1_41.AcceptsReturn = true;
            _Text1_41.BackColor = System.Drawing.SystemColors.Window;
            _Text1_41.Cursor = Cursors.IBeam;
            _Text1_41.DataChanged = true;
            _Text1_41.DataField = "cmpany.vndctr";
            _Text1_41.ForeColor = System.Drawing.SystemColors.WindowText;
            _Text1_41.HasChangeHistory = false;
            _Text1_41.HasSecurity = false;
            _Text1_41.HideCaret = false;
            _Text1_41.IsGridTextBox = false;
            _Text1_41.KillF7Default = false;
            _Text1_41.Location = new Point(163, 54);
            _Text1_41.MaxLength = 0;
            _Text1_41.Name = "_Text1_41";
            _Text1_41.RightToLeft = RightToLeft.No;
            _Text1_41.SelectTextOnEnter = true;
            _Text1_41.Size = new Size(167, 23);
            _Text1_41.SuppressMessages = false;
            _Text1_41.SuppressSelectOnFocus = false;
            _Text1_41.TabIndex = 121;
            _Text1_41.Tag = " ";
            _Text1_41.Text = "Data Centre";
            _Text1_41.UnderlineColor = System.Drawing.Color.Red;
            _Text1_41.Enter += new System.EventHandler(Text1_Enter);
            _Text1_41.KeyDown += new KeyEventHandler(Text1_KeyDown);
            _Text1_41.KeyPress += new KeyPressEventHandler(Text1_KeyPress);
            _Text1_41.Leave += new System.EventHandler(Text1_Leave);
            // 
            // groupBox4
            // 
            groupBox4.BackColor = System.Drawing.SystemColors.Control;
            groupBox4.Controls.Add(_Text1_63);
            groupBox4.Controls.Add(groupBox6);
            groupBox4.Controls.Add(groupBox5);
            groupBox4.Controls.Add(label11);
            groupBox4.Controls.Add(_Check1_9);
            groupBox4.Controls.Add(_Check1_10);
            groupBox4.ForeColor = System.Drawing.SystemColors.ControlText;
            groupBox4.Location = new Point(20, 139);
            groupBox4.Name = "groupBox4";
            groupBox4.Size = new Size(713, 252);
            groupBox4.TabIndex = 43;
            groupBox4.TabStop = false;
            groupBox4.Text = "Options for EFT payment file";
            // 
            // _Text1_63
            // 
            _Text1_63.AcceptsReturn = true;
            _Text1_63.BackColor = System.Drawing.SystemColors.Window;
            _Text1_63.Cursor = Cursors.IBeam;
            _Text1_63.DataChanged = true;
            _Text1_63.DataField = "cmpany.vndrbc";
            _Text1_63.ForeColor = System.Drawing.SystemColors.WindowText;
            _Text1_63.HasChangeHistory = false;
            _Text1_63.HasSecurity = false;
            _Text1_63.HideCaret = false;
            _Text1_63.IsGridTextBox = false;
            _Text1_63.KillF7Default = false;
            _Text1_63.Location = new Point(506, 192);
            _Text1_63.MaxLength = 0;
            _Text1_63.Name = "_Text1_63";
            _Text1_63.RightToLeft = RightToLeft.No;
            _Text1_63.SelectTextOnEnter = true;
            _Text1_63.Size = new Size(167, 23);
            _Text1_63.SuppressMessages = false;
            _Text1_63.SuppressSelectOnFocus = false;
            _Text1_63.TabIndex = 131;
            _Text1_63.Tag = " ";
            _Text1_63.Text = "RBC Header";
            _Text1_63.UnderlineColor = System.Drawing.Color.Red;
            // 
            // groupBox6
            // 
            groupBox6.Controls.Add(_Text1_45);
            groupBox6.Controls.Add(_Text1_46);
            groupBox6.Controls.Add(_Text1_47);
            groupBox6.Location = new Point(366, 30);
            groupBox6.Name = "groupBox6";
            groupBox6.Size = new Size(327, 124);
            groupBox6.TabIndex = 46;
            groupBox6.TabStop = false;
            groupBox6.Text = "Settlement Account Information";
            // 
            // _Text1_45
            // 
            _Text1_45.AcceptsReturn = true;
            _Text1_45.BackColor = System.Drawing.SystemColors.Window;
            _Text1_45.Cursor = Cursors.IBeam;
            _Text1_45.DataChanged = true;
            _Text1_45.DataField = "cmpany.vndist";
            _Text1_45.ForeColor = System.Drawing.SystemColors.WindowText;
            _Text1_45.HasChangeHistory = false;
            _Text1_45.HasSecurity = false;
            _Text1_45.HideCaret = false;
            _Text1_45.IsGridTextBox = false;
            _Text1_45.KillF7Default = false;
            _Text1_45.Location = new Point(140, 28);
            _Text1_45.MaxLength = 0;
            _Text1_45.Name = "_Text1_45";
            _Text1_45.RightToLeft = RightToLeft.No;
            _Text1_45.SelectTextOnEnter = true;
            _Text1_45.Size = new Size(167, 23);
            _Text1_45.SuppressMessages = false;
            _Text1_45.SuppressSelectOnFocus = false;
            _Text1_45.TabIndex = 128;
            _Text1_45.Tag = " ";
            _Text1_45.Text = "Institution # for Settlement";
            _Text1_45.UnderlineColor = System.Drawing.Color.Red;
            _Text1_45.Enter += new System.EventHandler(Text1_Enter);
            _Text1_45.KeyDown += new KeyEventHandler(Text1_KeyDown);
            _Text1_45.KeyPress += new KeyPressEventHandler(Text1_KeyPress);
            _Text1_45.Leave += new System.EventHandler(Text1_Leave);
            // 
            // _Text1_46
            // 
            _Text1_46.AcceptsReturn = true;
            _Text1_46.BackColor = System.Drawing.SystemColors.Window;
            _Text1_46.Cursor = Cursors.IBeam;
            _Text1_46.DataChanged = true;
            _Text1_46.DataField = "cmpany.vndsrt";
            _Text1_46.ForeColor = System.Drawing.SystemColors.WindowText;
            _Text1_46.HasChangeHistory = false;
            _Text1_46.HasSecurity = false;
            _Text1_46.HideCaret = false;
            _Text1_46.IsGridTextBox = false;
            _Text1_46.KillF7Default = false;
            _Text1_46.Location = new Point(140, 57);
            _Text1_46.MaxLength = 0;
            _Text1_46.Name = "_Text1_46";
            _Text1_46.RightToLeft = RightToLeft.No;
            _Text1_46.SelectTextOnEnter = true;
            _Text1_46.Size = new Size(167, 23);
            _Text1_46.SuppressMessages = false;
            _Text1_46.SuppressSelectOnFocus = false;
            _Text1_46.TabIndex = 129;
            _Text1_46.Tag = " ";
            _Text1_46.Text = "Settlement Routing#";
            _Text1_46.UnderlineColor = System.Drawing.Color.Red;
            _Text1_46.Enter += new System.EventHandler(Text1_Enter);
            _Text1_46.KeyDown += new KeyEventHandler(Text1_KeyDown);
            _Text1_46.KeyPress += new KeyPressEventHandler(Text1_KeyPress);
            _Text1_46.Leave += new System.EventHandler(Text1_Leave);
            // 
            // _Text1_47
            // 
            _Text1_47.AcceptsReturn = true;
            _Text1_47.BackColor = System.Drawing.SystemColors.Window;
            _Text1_47.Cursor = Cursors.IBeam;
            _Text1_47.DataChanged = true;
            _Text1_47.DataField = "cmpany.vndast";
            _Text1_47.ForeColor = System.Drawing.SystemColors.WindowText;
            _Text1_47.HasChangeHistory = false;
            _Text1_47.HasSecurity = false;
            _Text1_47.HideCaret = false;
            _Text1_47.IsGridTextBox = false;
            _Text1_47.KillF7Default = false;
            _Text1_47.Location = new Point(140, 86);
            _Text1_47.MaxLength = 0;
            _Text1_47.Name = "_Text1_47";
            _Text1_47.RightToLeft = RightToLeft.No;
            _Text1_47.SelectTextOnEnter = true;
            _Text1_47.Size = new Size(167, 23);
            _Text1_47.SuppressMessages = false;
            _Text1_47.SuppressSelectOnFocus = false;
            _Text1_47.TabIndex = 130;
            _Text1_47.Tag = " ";
            _Text1_47.Text = "Settlement Account Indicator";
            _Text1_47.UnderlineColor = System.Drawing.Color.Red;
            _Text1_47.Enter += new System.EventHandler(Text1_Enter);
            _Text1_47.KeyDown += new KeyEventHandler(Text1_KeyDown);
            _Text1_47.KeyPress += new KeyPressEventHandler(Text1_KeyPress);
            _Text1_47.Leave += new System.EventHandler(Text1_Leave);
            // 
            // groupBox5
            // 
            groupBox5.Controls.Add(_Text1_42);
            groupBox5.Controls.Add(_Text1_43);
            groupBox5.Controls.Add(_Text1_44);
            groupBox5.Location = new Point(20, 30);
            groupBox5.Name = "groupBox5";
            groupBox5.Size = new Size(327, 124);
            groupBox5.TabIndex = 43;
            groupBox5.TabStop = false;
            groupBox5.Text = "Returns Account Information";
            // 
            // _Text1_42
            // 
            _Text1_42.AcceptsReturn = true;
            _Text1_42.BackColor = System.Drawing.SystemColors.Window;
            _Text1_42.Cursor = Cursors.IBeam;
            _Text1_42.DataChanged = true;
            _Text1_42.DataField = "cmpany.vndirt";
            _Text1_42.ForeColor = System.Drawing.SystemColors.WindowText;
            _Text1_42.HasChangeHistory = false;
            _Text1_42.HasSecurity = false;
            _Text1_42.HideCaret = false;
            _Text1_42.IsGridTextBox = false;
            _Text1_42.KillF7Default = false;
            _Text1_42.Location = new Point(140, 28);
            _Text1_42.MaxLength = 0;
            _Text1_42.Name = "_Text1_42";
            _Text1_42.RightToLeft = RightToLeft.No;
            _Text1_42.SelectTextOnEnter = true;
            _Text1_42.Size = new Size(167, 23);
            _Text1_42.SuppressMessages = false;
            _Text1_42.SuppressSelectOnFocus = false;
            _Text1_42.TabIndex = 122;
            _Text1_42.Tag = " ";
            _Text1_42.Text = "Institution # for Returns";
            _Text1_42.UnderlineColor = System.Drawing.Color.Red;
            _Text1_42.Enter += new System.EventHandler(Text1_Enter);
            _Text1_42.KeyDown += new KeyEventHandler(Text1_KeyDown);
            _Text1_42.KeyPress += new KeyPressEventHandler(Text1_KeyPress);
            _Text1_42.Leave += new System.EventHandler(Text1_Leave);
            // 
            // _Text1_43
            // 
            _Text1_43.AcceptsReturn = true;
            _Text1_43.BackColor = System.Drawing.SystemColors.Window;
            _Text1_43.Cursor = Cursors.IBeam;
            _Text1_43.DataChanged = true;
            _Text1_43.DataField = "cmpany.vndrrt";
            _Text1_43.ForeColor = System.Drawing.SystemColors.WindowText;
            _Text1_43.HasChangeHistory = false;
            _Text1_43.HasSecurity = false;
            _Text1_43.HideCaret = false;
            _Text1_43.IsGridTextBox = false;
            _Text1_43.KillF7Default = false;
            _Text1_43.Location = new Point(140, 57);
            _Text1_43.MaxLength = 0;
            _Text1_43.Name = "_Text1_43";
            _Text1_43.RightToLeft = RightToLeft.No;
            _Text1_43.SelectTextOnEnter = true;
            _Text1_43.Size = new Size(167, 23);
            _Text1_43.SuppressMessages = false;
            _Text1_43.SuppressSelectOnFocus = false;
            _Text1_43.TabIndex = 123;
            _Text1_43.Tag = " ";
            _Text1_43.Text = "Returns Routing#";
            _Text1_43.UnderlineColor = System.Drawing.Color.Red;
            _Text1_43.Enter += new System.EventHandler(Text1_Enter);
            _Text1_43.KeyDown += new KeyEventHandler(Text1_KeyDown);
            _Text1_43.KeyPress += new KeyPressEventHandler(Text1_KeyPress);
            _Text1_43.Leave += new System.EventHandler(Text1_Leave);
            // 
            // _Text1_44
            // 
            _Text1_44.AcceptsReturn = true;
            _Text1_44.BackColor = System.Drawing.SystemColors.Window;
            _Text1_44.Cursor = Cursors.IBeam;
            _Text1_44.DataChanged = true;
            _Text1_44.DataField = "cmpany.vndart";
            _Text1_44.ForeColor = System.Drawing.SystemColors.WindowText;
            _Text1_44.HasChangeHistory = false;
            _Text1_44.HasSecurity = false;
            _Text1_44.HideCaret = false;
            _Text1_44.IsGridTextBox = false;
            _Text1_44.KillF7Default = false;
            _Text1_44.Location = new Point(140, 86);
            _Text1_44.MaxLength = 0;
            _Text1_44.Name = "_Text1_44";
            _Text1_44.RightToLeft = RightToLeft.No;
            _Text1_44.SelectTextOnEnter = true;
            _Text1_44.Size = new Size(167, 23);
            _Text1_44.SuppressMessages = false;
            _Text1_44.SuppressSelectOnFocus = false;
            _Text1_44.TabIndex = 124;
            _Text1_44.Tag = " ";
            _Text1_44.Text = "Account Number for Returns";
            _Text1_44.UnderlineColor = System.Drawing.Color.Red;
            _Text1_44.Enter += new System.EventHandler(Text1_Enter);
            _Text1_44.KeyDown += new KeyEventHandler(Text1_KeyDown);
            _Text1_44.KeyPress += new KeyPressEventHandler(Text1_KeyPress);
            _Text1_44.Leave += new System.EventHandler(Text1_Leave);
            // 
            // label11
            // 
            label11.AutoSize = true;
            label11.ForeColor = System.Drawing.SystemColors.WindowText;
            label11.Location = new Point(138, 171);
            label11.Name = "label11";
            label11.Size = new Size(131, 15);
            label11.TabIndex = 4;
            label11.Text = "File formatting options:";
            // 
            // _Check1_9
            // 
            _Check1_9.AutoSize = true;
            _Check1_9.BackColor = System.Drawing.SystemColors.Control;
            _Check1_9.Cursor = Cursors.Default;
            _Check1_9.DataChanged = false;
            _Check1_9.DataField = "cmpany.vndhrd";
            _Check1_9.ForeColor = System.Drawing.SystemColors.WindowText;
            _Check1_9.HasChangeHistory = false;
            _Check1_9.HasSecurity = false;
            _Check1_9.Location = new Point(160, 194);
            _Check1_9.Name = "_Check1_9";
            _Check1_9.RightToLeft = RightToLeft.No;
            _Check1_9.Size = new Size(174, 19);
            _Check1_9.TabIndex = 125;
            _Check1_9.Tag = "";
            _Check1_9.Text = "Include optional hard return";
            _Check1_9.UseVisualStyleBackColor = false;
            _Check1_9.CheckStateChanged += new System.EventHandler(Check1_CheckStateChanged);
            _Check1_9.Click += new System.EventHandler(Check1_Click);
            _Check1_9.Enter += new System.EventHandler(Check1_Enter);
            _Check1_9.KeyDown += new KeyEventHandler(Check1_KeyDown);
            // 
            // _Check1_10
            // 
            _Check1_10.AutoSize = true;
            _Check1_10.BackColor = System.Drawing.SystemColors.Control;
            _Check1_10.Cursor = Cursors.Default;
            _Check1_10.DataChanged = false;
            _Check1_10.DataField = "cmpany.vndtrc";
            _Check1_10.ForeColor = System.Drawing.SystemColors.WindowText;
            _Check1_10.HasChangeHistory = false;
            _Check1_10.HasSecurity = false;
            _Check1_10.Location = new Point(160, 217);
            _Check1_10.Name = "_Check1_10";
            _Check1_10.RightToLeft = RightToLeft.No;
            _Check1_10.Size = new Size(216, 19);
            _Check1_10.TabIndex = 126;
            _Check1_10.Tag = "";
            _Check1_10.Text = "Include optional Item Trace Number";
            _Check1_10.UseVisualStyleBackColor = false;
            _Check1_10.CheckStateChanged += new System.EventHandler(Check1_CheckStateChanged);
            _Check1_10.Click += new System.EventHandler(Check1_Click);
            _Check1_10.Enter += new System.EventHandler(Check1_Enter);
            _Check1_10.KeyDown += new KeyEventHandler(Check1_KeyDown);
            // 
            // creditCard
            // 
            creditCard.Controls.Add(panel15);
            creditCard.Location = new Point(4, 26);
            creditCard.Name = "creditCard";
            creditCard.Size = new Size(752, 496);
            creditCard.TabIndex = 6;
            creditCard.Text = "Electronic Receipts Setup";
            creditCard.UseVisualStyleBackColor = true;
            // 
            // panel15
            // 
            panel15.BackColor = System.Drawing.SystemColors.Control;
            panel15.Controls.Add(lnkWhatIsVault);
            panel15.Controls.Add(_Check1_13);
            panel15.Controls.Add(_Text1_61);
            panel15.Controls.Add(groupBox11);
            panel15.Dock = DockStyle.Fill;
            panel15.Location = new Point(0, 0);
            panel15.Margin = new System.Windows.Forms.Padding(0);
            panel15.Name = "panel15";
            panel15.Size = new Size(752, 496);
            panel15.TabIndex = 18;
            // 
            // lnkWhatIsVault
            //
            lnkWhatIsVault.ActiveLinkColor = System.Drawing.SystemColors.HotTrack;
            lnkWhatIsVault.AutoSize = true;
            lnkWhatIsVault.BackColor = System.Drawing.Color.Transparent;
            lnkWhatIsVault.DisabledLinkColor = System.Drawing.SystemColors.HotTrack;
            lnkWhatIsVault.ForeColor = System.Drawing.SystemColors.HotTrack;
            lnkWhatIsVault.LinkBehavior = LinkBehavior.HoverUnderline;
            lnkWhatIsVault.LinkColor = System.Drawing.SystemColors.HotTrack;
            lnkWhatIsVault.Location = new Point(418, 116);
            lnkWhatIsVault.Name = "lnkWhatIsVault";
            lnkWhatIsVault.Size = new Size(182, 15);
            lnkWhatIsVault.TabIndex = 143;
            lnkWhatIsVault.TabStop = true;
            lnkWhatIsVault.Text = "What is the Paya Exchange Vault?";
            lnkWhatIsVault.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            lnkWhatIsVault.VisitedLinkColor = System.Drawing.SystemColors.HotTrack;
            lnkWhatIsVault.LinkClicked += new LinkLabelLinkClickedEventHandler(lnkWhatIsVault_LinkClicked);
            lnkWhatIsVault.MouseEnter += new System.EventHandler(lnkWhatIsVault_MouseEnter);
            lnkWhatIsVault.MouseLeave += new System.EventHandler(lnkWhatIsVault_MouseLeave);
            // 
            // _Check1_13
            // 
            _Check1_13.AutoSize = true;
            _Check1_13.BackColor = System.Drawing.SystemColors.Control;
            _Check1_13.Cursor = Cursors.Default;
            _Check1_13.DataChanged = false;
            _Check1_13.DataField = "cmpany.usevlt";
            _Check1_13.ForeColor = System.Drawing.SystemColors.WindowText;
            _Check1_13.HasChangeHistory = false;
            _Check1_13.HasSecurity = false;
            _Check1_13.Location = new Point(402, 84);
            _Check1_13.Name = "_Check1_13";
            _Check1_13.RightToLeft = RightToLeft.No;
            _Check1_13.Size = new Size(311, 49);
            _Check1_13.TabIndex = 145;
            _Check1_13.Tag = "ND";
            _Check1_13.Text = "Allow client credit card and bank account information\r\nto be securely stored in the Paya Exchange Vault.\r\n    ";
            _Check1_13.UseVisualStyleBackColor = false;
            _Check1_13.CheckStateChanged += new System.EventHandler(Check1_CheckStateChanged);
            _Check1_13.Click += new System.EventHandler(Check1_Click);
            _Check1_13.Enter += new System.EventHandler(Check1_Enter);
            _Check1_13.KeyDown += new KeyEventHandler(Check1_KeyDown);
            _Check1_13.KeyPress += new KeyPressEventHandler(Check1_KeyPress);
            // 
            // _Text1_61
            // 
            _Text1_61.AcceptsReturn = true;
            _Text1_61.BackColor = System.Drawing.SystemColors.Window;
            _Text1_61.Cursor = Cursors.IBeam;
            _Text1_61.DataChanged = true;
            _Text1_61.DataField = "cmpany.ccdact";
            _Text1_61.ForeColor = System.Drawing.SystemColors.WindowText;
            _Text1_61.HasChangeHistory = false;
            _Text1_61.HasSecurity = false;
            _Text1_61.HideCaret = false;
            _Text1_61.IsGridTextBox = false;
            _Text1_61.KillF7Default = false;
            _Text1_61.Location = new Point(526, 41);
            _Text1_61.MaxLength = 0;
            _Text1_61.Name = "_Text1_61";
            _Text1_61.RightToLeft = RightToLeft.No;
            _Text1_61.SelectTextOnEnter = true;
            _Text1_61.Size = new Size(167, 23);
            _Text1_61.SuppressMessages = false;
            _Text1_61.SuppressSelectOnFocus = false;
            _Text1_61.TabIndex = 144;
            _Text1_61.Tag = " ";
            _Text1_61.Text = "Posting Account Number";
            _Text1_61.UnderlineColor = System.Drawing.Color.Red;
            _Text1_61.Enter += new System.EventHandler(Text1_Enter);
            _Text1_61.KeyDown += new KeyEventHandler(Text1_KeyDown);
            _Text1_61.KeyPress += new KeyPressEventHandler(Text1_KeyPress);
            _Text1_61.Leave += new System.EventHandler(Text1_Leave);
            // 
            // groupBox11
            // 
            groupBox11.Controls.Add(btnValidateMerchant);
            groupBox11.Controls.Add(_Text1_58);
            groupBox11.Controls.Add(_Text1_59);
            groupBox11.ForeColor = System.Drawing.SystemColors.ControlText;
            groupBox11.Location = new Point(20, 14);
            groupBox11.Name = "groupBox11";
            groupBox11.Size = new Size(350, 120);
            groupBox11.TabIndex = 146;
            groupBox11.TabStop = false;
            groupBox11.Text = "Paya Merchant Credentials";
            // 
            // _Text1_58
            // 
            _Text1_58.AcceptsReturn = true;
            _Text1_58.BackColor = System.Drawing.SystemColors.Window;
            _Text1_58.Cursor = Cursors.IBeam;
            _Text1_58.DataChanged = true;
            _Text1_58.DataField = "cmpany.ccdmid";
            _Text1_58.ForeColor = System.Drawing.SystemColors.WindowText;
            _Text1_58.HasChangeHistory = false;
            _Text1_58.HasSecurity = false;
            _Text1_58.HideCaret = false;
            _Text1_58.IsGridTextBox = false;
            _Text1_58.KillF7Default = false;
            _Text1_58.Location = new Point(163, 27);
            _Text1_58.MaxLength = 0;
            _Text1_58.Name = "_Text1_58";
            _Text1_58.RightToLeft = RightToLeft.No;
            _Text1_58.SelectTextOnEnter = true;
            _Text1_58.Size = new Size(167, 23);
            _Text1_58.SuppressMessages = false;
            _Text1_58.SuppressSelectOnFocus = false;
            _Text1_58.TabIndex = 140;
            _Text1_58.Tag = " ";
            _Text1_58.Text = "Merchant ID";
            _Text1_58.UnderlineColor = System.Drawing.Color.Red;
            _Text1_58.TextChanged += new System.EventHandler(Text1_TextChanged);
            _Text1_58.Enter += new System.EventHandler(Text1_Enter);
            _Text1_58.KeyDown += new KeyEventHandler(Text1_KeyDown);
            _Text1_58.KeyPress += new KeyPressEventHandler(Text1_KeyPress);
            _Text1_58.Leave += new System.EventHandler(Text1_Leave);
            // 
            // _Text1_59
            // 
            _Text1_59.AcceptsReturn = true;
            _Text1_59.BackColor = System.Drawing.SystemColors.Window;
            _Text1_59.Cursor = Cursors.IBeam;
            _Text1_59.DataChanged = true;
            _Text1_59.DataField = "cmpany.ccdmky";
            _Text1_59.ForeColor = System.Drawing.SystemColors.WindowText;
            _Text1_59.HasChangeHistory = false;
            _Text1_59.HasSecurity = false;
            _Text1_59.HideCaret = false;
            _Text1_59.IsGridTextBox = false;
            _Text1_59.KillF7Default = false;
            _Text1_59.Location = new Point(163, 54);
            _Text1_59.MaxLength = 0;
            _Text1_59.Name = "_Text1_59";
            _Text1_59.PasswordChar = '*';
            _Text1_59.RightToLeft = RightToLeft.No;
            _Text1_59.SelectTextOnEnter = true;
            _Text1_59.Size = new Size(167, 23);
            _Text1_59.SuppressMessages = false;
            _Text1_59.SuppressSelectOnFocus = false;
            _Text1_59.TabIndex = 141;
            _Text1_59.Tag = " ";
            _Text1_59.Text = "Merchant Key";
            _Text1_59.UnderlineColor = System.Drawing.Color.Red;
            _Text1_59.TextChanged += new System.EventHandler(Text1_TextChanged);
            _Text1_59.Enter += new System.EventHandler(Text1_Enter);
            _Text1_59.KeyDown += new KeyEventHandler(Text1_KeyDown);
            _Text1_59.KeyPress += new KeyPressEventHandler(Text1_KeyPress);
            _Text1_59.Leave += new System.EventHandler(Text1_Leave);
            // 
            // tabPage3
            // 
            tabPage3.BackColor = System.Drawing.Color.Transparent;
            tabPage3.Controls.Add(panel13);
            tabPage3.Location = new Point(4, 26);
            tabPage3.Margin = new System.Windows.Forms.Padding(0);
            tabPage3.Name = "tabPage3";
            tabPage3.Size = new Size(752, 496);
            tabPage3.TabIndex = 2;
            tabPage3.Text = "Email and Fax Configuration";
            tabPage3.UseVisualStyleBackColor = true;
            // 
            // panel13
            // 
            panel13.BackColor = System.Drawing.SystemColors.Control;
            panel13.Controls.Add(grpTwilio);
            panel13.Controls.Add(Shape3);
            panel13.Controls.Add(Shape5);
            panel13.Dock = DockStyle.Fill;
            panel13.Location = new Point(0, 0);
            panel13.Margin = new System.Windows.Forms.Padding(0);
            panel13.Name = "panel13";
            panel13.Size = new Size(752, 496);
            panel13.TabIndex = 35;
            // 
            // grpTwilio
            // 
            grpTwilio.BackColor = System.Drawing.SystemColors.Control;
            grpTwilio.Controls.Add(_Check1_14);
            grpTwilio.Controls.Add(lblTwilioOnServer);
            grpTwilio.Controls.Add(_Text1_73);
            grpTwilio.Controls.Add(_Text1_72);
            grpTwilio.Controls.Add(_Text1_71);
            grpTwilio.Controls.Add(_Text1_70);
            grpTwilio.ForeColor = System.Drawing.SystemColors.ControlText;
            grpTwilio.Location = new Point(20, 263);
            grpTwilio.Name = "grpTwilio";
            grpTwilio.Size = new Size(577, 173);
            grpTwilio.TabIndex = 157;
            grpTwilio.TabStop = false;
            grpTwilio.Text = "Twilio Email Configuration";
            // 
            // _Check1_14
            // 
            _Check1_14.AutoSize = true;
            _Check1_14.DataChanged = false;
            _Check1_14.DataField = "cmpany.twlbcc";
            _Check1_14.HasChangeHistory = false;
            _Check1_14.HasSecurity = false;
            _Check1_14.Location = new Point(154, 135);
            _Check1_14.Name = "_Check1_14";
            _Check1_14.Size = new Size(267, 19);
            _Check1_14.TabIndex = 154;
            _Check1_14.Tag = "";
            _Check1_14.Text = "Automatically include the sender in email Bcc";
            _Check1_14.UseVisualStyleBackColor = true;
            _Check1_14.CheckStateChanged += new System.EventHandler(Check1_CheckStateChanged);
            _Check1_14.Click += new System.EventHandler(Check1_Click);
            _Check1_14.Enter += new System.EventHandler(Check1_Enter);
            _Check1_14.KeyDown += new KeyEventHandler(Check1_KeyDown);
            _Check1_14.KeyPress += new KeyPressEventHandler(Check1_KeyPress);
            // 
            // lblTwilioOnServer
            // 
            lblTwilioOnServer.AutoSize = true;
            lblTwilioOnServer.Font = new Font("Segoe UI", 9.0f, System.Drawing.FontStyle.Bold, GraphicsUnit.Point, 0);
            lblTwilioOnServer.Location = new Point(37, 45);
            lblTwilioOnServer.Name = "lblTwilioOnServer";
            lblTwilioOnServer.Size = new Size(353, 15);
            lblTwilioOnServer.TabIndex = 158;
            lblTwilioOnServer.Text = "Twilio email is currently configured in Database Administration";
            lblTwilioOnServer.Visible = false;
            // 
            // _Text1_73
            // 
            _Text1_73.AcceptsReturn = true;
            _Text1_73.BackColor = System.Drawing.SystemColors.Window;
            _Text1_73.Cursor = Cursors.IBeam;
            _Text1_73.DataChanged = true;
            _Text1_73.DataField = "cmpany.twleml";
            _Text1_73.ForeColor = System.Drawing.SystemColors.WindowText;
            _Text1_73.HasChangeHistory = false;
            _Text1_73.HasSecurity = false;
            _Text1_73.HideCaret = false;
            _Text1_73.IsGridTextBox = false;
            _Text1_73.KillF7Default = false;
            _Text1_73.Location = new Point(154, 108);
            _Text1_73.MaxLength = 0;
            _Text1_73.Name = "_Text1_73";
            _Text1_73.RightToLeft = RightToLeft.No;
            _Text1_73.SelectTextOnEnter = true;
            _Text1_73.Size = new Size(398, 23);
            _Text1_73.SuppressMessages = false;
            _Text1_73.SuppressSelectOnFocus = false;
            _Text1_73.TabIndex = 153;
            _Text1_73.Tag = "";
            _Text1_73.Text = "Default 'Reply-To' Email Address";
            _Text1_73.UnderlineColor = System.Drawing.Color.Red;
            _Text1_73.Enter += new System.EventHandler(Text1_Enter);
            _Text1_73.KeyDown += new KeyEventHandler(Text1_KeyDown);
            _Text1_73.KeyPress += new KeyPressEventHandler(Text1_KeyPress);
            _Text1_73.Leave += new System.EventHandler(Text1_Leave);
            // 
            // _Text1_72
            // 
            _Text1_72.AcceptsReturn = true;
            _Text1_72.BackColor = System.Drawing.SystemColors.Window;
            _Text1_72.Cursor = Cursors.IBeam;
            _Text1_72.DataChanged = true;
            _Text1_72.DataField = "cmpany.twlnme";
            _Text1_72.ForeColor = System.Drawing.SystemColors.WindowText;
            _Text1_72.HasChangeHistory = false;
            _Text1_72.HasSecurity = false;
            _Text1_72.HideCaret = false;
            _Text1_72.IsGridTextBox = false;
            _Text1_72.KillF7Default = false;
            _Text1_72.Location = new Point(154, 81);
            _Text1_72.MaxLength = 0;
            _Text1_72.Name = "_Text1_72";
            _Text1_72.RightToLeft = RightToLeft.No;
            _Text1_72.SelectTextOnEnter = true;
            _Text1_72.Size = new Size(398, 23);
            _Text1_72.SuppressMessages = false;
            _Text1_72.SuppressSelectOnFocus = false;
            _Text1_72.TabIndex = 152;
            _Text1_72.Tag = " ";
            _Text1_72.Text = "Default Sender Name";
            _Text1_72.UnderlineColor = System.Drawing.Color.Red;
            _Text1_72.Enter += new System.EventHandler(Text1_Enter);
            _Text1_72.KeyDown += new KeyEventHandler(Text1_KeyDown);
            _Text1_72.KeyPress += new KeyPressEventHandler(Text1_KeyPress);
            _Text1_72.Leave += new System.EventHandler(Text1_Leave);
            // 
            // _Text1_71
            // 
            _Text1_71.AcceptsReturn = true;
            _Text1_71.BackColor = System.Drawing.SystemColors.Window;
            _Text1_71.Cursor = Cursors.IBeam;
            _Text1_71.DataChanged = true;
            _Text1_71.DataField = "cmpany.twlkey";
            _Text1_71.ForeColor = System.Drawing.SystemColors.WindowText;
            _Text1_71.HasChangeHistory = false;
            _Text1_71.HasSecurity = false;
            _Text1_71.HideCaret = false;
            _Text1_71.IsGridTextBox = false;
            _Text1_71.KillF7Default = false;
            _Text1_71.Location = new Point(154, 54);
            _Text1_71.MaxLength = 0;
            _Text1_71.Name = "_Text1_71";
            _Text1_71.RightToLeft = RightToLeft.No;
            _Text1_71.SelectTextOnEnter = true;
            _Text1_71.Size = new Size(398, 23);
            _Text1_71.SuppressMessages = false;
            _Text1_71.SuppressSelectOnFocus = false;
            _Text1_71.TabIndex = 151;
            _Text1_71.Tag = "";
            _Text1_71.Text = "Twilio API Key";
            _Text1_71.UnderlineColor = System.Drawing.Color.Red;
            _Text1_71.Enter += new System.EventHandler(Text1_Enter);
            _Text1_71.KeyDown += new KeyEventHandler(Text1_KeyDown);
            _Text1_71.KeyPress += new KeyPressEventHandler(Text1_KeyPress);
            _Text1_71.Leave += new System.EventHandler(Text1_Leave);
            // 
            // _Text1_70
            // 
            _Text1_70.AcceptsReturn = true;
            _Text1_70.BackColor = System.Drawing.SystemColors.Window;
            _Text1_70.Cursor = Cursors.IBeam;
            _Text1_70.DataChanged = true;
            _Text1_70.DataField = "cmpany.twlsid";
            _Text1_70.ForeColor = System.Drawing.SystemColors.WindowText;
            _Text1_70.HasChangeHistory = false;
            _Text1_70.HasSecurity = false;
            _Text1_70.HideCaret = false;
            _Text1_70.IsGridTextBox = false;
            _Text1_70.KillF7Default = false;
            _Text1_70.Location = new Point(154, 27);
            _Text1_70.MaxLength = 0;
            _Text1_70.Name = "_Text1_70";
            _Text1_70.RightToLeft = RightToLeft.No;
            _Text1_70.SelectTextOnEnter = true;
            _Text1_70.Size = new Size(398, 23);
            _Text1_70.SuppressMessages = false;
            _Text1_70.SuppressSelectOnFocus = false;
            _Text1_70.TabIndex = 150;
            _Text1_70.Tag = " ";
            _Text1_70.Text = "Twilio 'Sender Identity' (account)";
            _Text1_70.UnderlineColor = System.Drawing.Color.Red;
            _Text1_70.Enter += new System.EventHandler(Text1_Enter);
            _Text1_70.KeyDown += new KeyEventHandler(Text1_KeyDown);
            _Text1_70.KeyPress += new KeyPressEventHandler(Text1_KeyPress);
            _Text1_70.Leave += new System.EventHandler(Text1_Leave);
            // 
            // Shape3
            // 
            Shape3.BackColor = System.Drawing.SystemColors.Control;
            Shape3.Controls.Add(_Check1_5);
            Shape3.Controls.Add(_Text1_14);
            Shape3.Controls.Add(_Check1_4);
            Shape3.Controls.Add(_Text1_13);
            Shape3.ForeColor = System.Drawing.SystemColors.ControlText;
            Shape3.Location = new Point(20, 14);
            Shape3.Name = "Shape3";
            Shape3.Size = new Size(399, 147);
            Shape3.TabIndex = 155;
            Shape3.TabStop = false;
            Shape3.Text = "SMTP Mail Configuration";
            // 
            // _Check1_5
            // 
            _Check1_5.AutoSize = true;
            _Check1_5.DataChanged = false;
            _Check1_5.DataField = "cmpany.usessl";
            _Check1_5.ForeColor = System.Drawing.SystemColors.WindowText;
            _Check1_5.HasChangeHistory = false;
            _Check1_5.HasSecurity = false;
            _Check1_5.Location = new Point(156, 110);
            _Check1_5.Name = "_Check1_5";
            _Check1_5.Size = new Size(66, 19);
            _Check1_5.TabIndex = 153;
            _Check1_5.Tag = "";
            _Check1_5.Text = "Use SSL";
            _Check1_5.UseVisualStyleBackColor = true;
            _Check1_5.CheckStateChanged += new System.EventHandler(Check1_CheckStateChanged);
            _Check1_5.Click += new System.EventHandler(Check1_Click);
            _Check1_5.Enter += new System.EventHandler(Check1_Enter);
            _Check1_5.KeyDown += new KeyEventHandler(Check1_KeyDown);
            _Check1_5.KeyPress += new KeyPressEventHandler(Check1_KeyPress);
            // 
            // _Text1_14
            // 
            _Text1_14.AcceptsReturn = true;
            _Text1_14.BackColor = System.Drawing.SystemColors.Window;
            _Text1_14.Cursor = Cursors.IBeam;
            _Text1_14.DataChanged = true;
            _Text1_14.DataField = "cmpany.svrprt";
            _Text1_14.ForeColor = System.Drawing.SystemColors.WindowText;
            _Text1_14.HasChangeHistory = false;
            _Text1_14.HasSecurity = false;
            _Text1_14.HideCaret = false;
            _Text1_14.IsGridTextBox = false;
            _Text1_14.KillF7Default = false;
            _Text1_14.Location = new Point(154, 54);
            _Text1_14.MaxLength = 0;
            _Text1_14.Name = "_Text1_14";
            _Text1_14.RightToLeft = RightToLeft.No;
            _Text1_14.SelectTextOnEnter = true;
            _Text1_14.Size = new Size(220, 23);
            _Text1_14.SuppressMessages = false;
            _Text1_14.SuppressSelectOnFocus = false;
            _Text1_14.TabIndex = 151;
            _Text1_14.Tag = "";
            _Text1_14.Text = "Port#";
            _Text1_14.UnderlineColor = System.Drawing.Color.Red;
            _Text1_14.Enter += new System.EventHandler(Text1_Enter);
            _Text1_14.KeyDown += new KeyEventHandler(Text1_KeyDown);
            _Text1_14.KeyPress += new KeyPressEventHandler(Text1_KeyPress);
            _Text1_14.Leave += new System.EventHandler(Text1_Leave);
            // 
            // _Check1_4
            // 
            _Check1_4.AutoSize = true;
            _Check1_4.BackColor = System.Drawing.SystemColors.Control;
            _Check1_4.Cursor = Cursors.Default;
            _Check1_4.DataChanged = false;
            _Check1_4.DataField = "cmpany.reqaut";
            _Check1_4.ForeColor = System.Drawing.SystemColors.WindowText;
            _Check1_4.HasChangeHistory = false;
            _Check1_4.HasSecurity = false;
            _Check1_4.Location = new Point(156, 85);
            _Check1_4.Name = "_Check1_4";
            _Check1_4.RightToLeft = RightToLeft.No;
            _Check1_4.Size = new Size(151, 19);
            _Check1_4.TabIndex = 152;
            _Check1_4.Tag = "ND";
            _Check1_4.Text = "Requires authentication";
            _Check1_4.UseVisualStyleBackColor = false;
            _Check1_4.CheckStateChanged += new System.EventHandler(Check1_CheckStateChanged);
            _Check1_4.Click += new System.EventHandler(Check1_Click);
            _Check1_4.Enter += new System.EventHandler(Check1_Enter);
            _Check1_4.KeyDown += new KeyEventHandler(Check1_KeyDown);
            _Check1_4.KeyPress += new KeyPressEventHandler(Check1_KeyPress);
            // 
            // _Text1_13
            // 
            _Text1_13.AcceptsReturn = true;
            _Text1_13.BackColor = System.Drawing.SystemColors.Window;
            _Text1_13.Cursor = Cursors.IBeam;
            _Text1_13.DataChanged = true;
            _Text1_13.DataField = "cmpany.emlsvr";
            _Text1_13.ForeColor = System.Drawing.SystemColors.WindowText;
            _Text1_13.HasChangeHistory = false;
            _Text1_13.HasSecurity = false;
            _Text1_13.HideCaret = false;
            _Text1_13.IsGridTextBox = false;
            _Text1_13.KillF7Default = false;
            _Text1_13.Location = new Point(154, 27);
            _Text1_13.MaxLength = 0;
            _Text1_13.Name = "_Text1_13";
            _Text1_13.RightToLeft = RightToLeft.No;
            _Text1_13.SelectTextOnEnter = true;
            _Text1_13.Size = new Size(220, 23);
            _Text1_13.SuppressMessages = false;
            _Text1_13.SuppressSelectOnFocus = false;
            _Text1_13.TabIndex = 150;
            _Text1_13.Tag = " ";
            _Text1_13.Text = "email server name";
            _Text1_13.UnderlineColor = System.Drawing.Color.Red;
            _Text1_13.Enter += new System.EventHandler(Text1_Enter);
            _Text1_13.KeyDown += new KeyEventHandler(Text1_KeyDown);
            _Text1_13.KeyPress += new KeyPressEventHandler(Text1_KeyPress);
            _Text1_13.Leave += new System.EventHandler(Text1_Leave);
            // 
            // Shape5
            // 
            Shape5.BackColor = System.Drawing.SystemColors.Control;
            Shape5.Controls.Add(_Text1_16);
            Shape5.ForeColor = System.Drawing.SystemColors.ControlText;
            Shape5.Location = new Point(20, 176);
            Shape5.Name = "Shape5";
            Shape5.Size = new Size(399, 68);
            Shape5.TabIndex = 156;
            Shape5.TabStop = false;
            Shape5.Text = "Fax Configuration";
            // 
            // _Text1_16
            // 
            _Text1_16.AcceptsReturn = true;
            _Text1_16.BackColor = System.Drawing.SystemColors.Window;
            _Text1_16.Cursor = Cursors.IBeam;
            _Text1_16.DataChanged = true;
            _Text1_16.DataField = "cmpany.dilout";
            _Text1_16.ForeColor = System.Drawing.SystemColors.WindowText;
            _Text1_16.HasChangeHistory = false;
            _Text1_16.HasSecurity = false;
            _Text1_16.HideCaret = false;
            _Text1_16.IsGridTextBox = false;
            _Text1_16.KillF7Default = false;
            _Text1_16.Location = new Point(154, 27);
            _Text1_16.MaxLength = 0;
            _Text1_16.Name = "_Text1_16";
            _Text1_16.RightToLeft = RightToLeft.No;
            _Text1_16.SelectTextOnEnter = true;
            _Text1_16.Size = new Size(221, 23);
            _Text1_16.SuppressMessages = false;
            _Text1_16.SuppressSelectOnFocus = false;
            _Text1_16.TabIndex = 154;
            _Text1_16.Tag = " ";
            _Text1_16.Text = "Dialout";
            _Text1_16.UnderlineColor = System.Drawing.Color.Red;
            _Text1_16.Enter += new System.EventHandler(Text1_Enter);
            _Text1_16.KeyDown += new KeyEventHandler(Text1_KeyDown);
            _Text1_16.KeyPress += new KeyPressEventHandler(Text1_KeyPress);
            _Text1_16.Leave += new System.EventHandler(Text1_Leave);
            // 
            // StatusBar1
            // 
            StatusBar1.BackColor = System.Drawing.SystemColors.MenuBar;
            StatusBar1.GripStyle = ToolStripGripStyle.Visible;
            StatusBar1.Items.AddRange(new ToolStripItem[] { StatuBar1 });
            StatusBar1.Location = new Point(0, 619);
            StatusBar1.Name = "StatusBar1";
            StatusBar1.Size = new Size(784, 22);
            StatusBar1.SizingGrip = false;
            StatusBar1.TabIndex = 54;
            // 
            // StatuBar1
            // 
            StatuBar1.Name = "StatuBar1";
            StatuBar1.Size = new Size(769, 17);
            StatuBar1.Spring = true;
            StatuBar1.Text = "toolStripStatusLabel1";
            StatuBar1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // MainMenu1
            // 
            MainMenu1.BackColor = System.Drawing.SystemColors.MenuBar;
            MainMenu1.Items.AddRange(new ToolStripItem[] { Mnu_File, Mnu_Edit, Mnu_View, Mnu_Options, Mnu_Help });
            MainMenu1.Location = new Point(0, 0);
            MainMenu1.Name = "MainMenu1";
            MainMenu1.Size = new Size(784, 24);
            MainMenu1.TabIndex = 44;
            // 
            // Mnu_File
            // 
            Mnu_File.BackColor = System.Drawing.SystemColors.Control;
            Mnu_File.DropDownItems.AddRange(new ToolStripItem[] { Mnu_Save, toolStripSeparator1, Mnu_Exit });
            Mnu_File.ForeColor = System.Drawing.SystemColors.ControlText;
            Mnu_File.Name = "Mnu_File";
            Mnu_File.Size = new Size(37, 20);
            Mnu_File.Text = "&File";
            // 
            // Mnu_Save
            // 
            Mnu_Save.Name = "Mnu_Save";
            Mnu_Save.ShortcutKeys = Keys.S | Keys.Control;
            Mnu_Save.Size = new Size(138, 22);
            Mnu_Save.Text = "&Save";
            Mnu_Save.Click += new System.EventHandler(Mnu_Save_Click);
            // 
            // toolStripSeparator1
            // 
            toolStripSeparator1.Name = "toolStripSeparator1";
            toolStripSeparator1.Size = new Size(135, 6);
            // 
            // Mnu_Exit
            // 
            Mnu_Exit.Name = "Mnu_Exit";
            Mnu_Exit.Size = new Size(138, 22);
            Mnu_Exit.Text = "E&xit";
            Mnu_Exit.Click += new System.EventHandler(Mnu_Exit_Click);
            // 
            // Mnu_Edit
            // 
            Mnu_Edit.BackColor = System.Drawing.SystemColors.Control;
            Mnu_Edit.DropDownItems.AddRange(new ToolStripItem[] { Mnu_Notes });
            Mnu_Edit.ForeColor = System.Drawing.SystemColors.ControlText;
            Mnu_Edit.Name = "Mnu_Edit";
            Mnu_Edit.Size = new Size(39, 20);
            Mnu_Edit.Text = "&Edit";
            // 
            // Mnu_Notes
            // 
            Mnu_Notes.Name = "Mnu_Notes";
            Mnu_Notes.Size = new Size(160, 22);
            Mnu_Notes.Text = "Company &Notes";
            Mnu_Notes.Click += new System.EventHandler(Mnu_Notes_Click);
            // 
            // Mnu_View
            // 
            Mnu_View.BackColor = System.Drawing.SystemColors.Control;
            Mnu_View.DropDownItems.AddRange(new ToolStripItem[] { Mnu_ViewRecordHistory, Mnu_ViewFieldHistory, toolStripSeparator4, Mnu_ViewSecurity });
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
            Mnu_ViewRecordHistory.Click += new System.EventHandler(Mnu_ViewRecordHistory_Click);
            // 
            // Mnu_ViewFieldHistory
            // 
            Mnu_ViewFieldHistory.CheckOnClick = true;
            Mnu_ViewFieldHistory.Name = "Mnu_ViewFieldHistory";
            Mnu_ViewFieldHistory.Size = new Size(152, 22);
            Mnu_ViewFieldHistory.Text = "&Field History";
            Mnu_ViewFieldHistory.Click += new System.EventHandler(Mnu_ViewFieldHistory_Click);
            // 
            // toolStripSeparator4
            // 
            toolStripSeparator4.Name = "toolStripSeparator4";
            toolStripSeparator4.Size = new Size(149, 6);
            // 
            // Mnu_ViewSecurity
            // 
            Mnu_ViewSecurity.CheckOnClick = true;
            Mnu_ViewSecurity.Name = "Mnu_ViewSecurity";
            Mnu_ViewSecurity.Size = new Size(152, 22);
            Mnu_ViewSecurity.Text = "&Security";
            Mnu_ViewSecurity.Click += new System.EventHandler(Mnu_ViewSecurity_Click);
            // 
            // Mnu_Options
            // 
            Mnu_Options.BackColor = System.Drawing.SystemColors.Control;
            Mnu_Options.CheckOnClick = true;
            Mnu_Options.DropDownItems.AddRange(new ToolStripItem[] { Mnu_StateId, toolStripSeparator2, Mnu_UseAlternateDateFormat, mnuSetAsCompanyArchive, toolStripSeparator3, mnuSecurityEncryption });
            Mnu_Options.ForeColor = System.Drawing.SystemColors.ControlText;
            Mnu_Options.Name = "Mnu_Options";
            Mnu_Options.Size = new Size(61, 20);
            Mnu_Options.Text = "&Options";
            // 
            // Mnu_StateId
            // 
            Mnu_StateId.Name = "Mnu_StateId";
            Mnu_StateId.Size = new Size(240, 22);
            Mnu_StateId.Tag = "mscfld.71000a";
            Mnu_StateId.Text = "&State Tax Id#";
            Mnu_StateId.Click += new System.EventHandler(Mnu_StateId_Click);
            // 
            // toolStripSeparator2
            // 
            toolStripSeparator2.Name = "toolStripSeparator2";
            toolStripSeparator2.Size = new Size(237, 6);
            // 
            // Mnu_UseAlternateDateFormat
            // 
            Mnu_UseAlternateDateFormat.CheckOnClick = true;
            Mnu_UseAlternateDateFormat.Name = "Mnu_UseAlternateDateFormat";
            Mnu_UseAlternateDateFormat.Size = new Size(240, 22);
            Mnu_UseAlternateDateFormat.Tag = "NOTSECURE";
            Mnu_UseAlternateDateFormat.Text = "Use 'mm/dd/yyyy' Date &Format";
            Mnu_UseAlternateDateFormat.Click += new System.EventHandler(Mnu_UseAlternateDateFormat_Click);
            // 
            // mnuSetAsCompanyArchive
            // 
            mnuSetAsCompanyArchive.Name = "mnuSetAsCompanyArchive";
            mnuSetAsCompanyArchive.Size = new Size(240, 22);
            mnuSetAsCompanyArchive.Tag = "ADMINONLY";
            mnuSetAsCompanyArchive.Text = "Set as Company &Archive";
            mnuSetAsCompanyArchive.Click += new System.EventHandler(mnuSetAsCompanyArchive_Click);
            // 
            // toolStripSeparator3
            // 
            toolStripSeparator3.Name = "toolStripSeparator3";
            toolStripSeparator3.Size = new Size(237, 6);
            // 
            // mnuSecurityEncryption
            // 
            mnuSecurityEncryption.DropDownItems.AddRange(new ToolStripItem[] { mnuEncryptOn, mnuEncryptOff });
            mnuSecurityEncryption.Name = "mnuSecurityEncryption";
            mnuSecurityEncryption.Size = new Size(240, 22);
            mnuSecurityEncryption.Text = "Database Security &Encryption";
            // 
            // mnuEncryptOn
            // 
            mnuEncryptOn.Checked = true;
            mnuEncryptOn.CheckState = CheckState.Checked;
            mnuEncryptOn.Name = "mnuEncryptOn";
            mnuEncryptOn.Size = new Size(91, 22);
            mnuEncryptOn.Tag = "ADMINONLY";
            mnuEncryptOn.Text = "O&n";
            mnuEncryptOn.Click += new System.EventHandler(OnEncryptionToggleClick);
            // 
            // mnuEncryptOff
            // 
            mnuEncryptOff.Name = "mnuEncryptOff";
            mnuEncryptOff.Size = new Size(91, 22);
            mnuEncryptOff.Tag = "ADMINONLY";
            mnuEncryptOff.Text = "O&ff";
            mnuEncryptOff.Click += new System.EventHandler(OnEncryptionToggleClick);
            // 
            // Mnu_Help
            // 
            Mnu_Help.BackColor = System.Drawing.SystemColors.Control;
            Mnu_Help.DropDownItems.AddRange(new ToolStripItem[] { Mnu_Context });
            Mnu_Help.ForeColor = System.Drawing.SystemColors.ControlText;
            Mnu_Help.Name = "Mnu_Help";
            Mnu_Help.Size = new Size(44, 20);
            Mnu_Help.Text = "&Help";
            // 
            // Mnu_Context
            // 
            Mnu_Context.Name = "Mnu_Context";
            Mnu_Context.ShortcutKeys = Keys.F1;
            Mnu_Context.Size = new Size(195, 22);
            Mnu_Context.Text = "&About this Window";
            Mnu_Context.Click += new System.EventHandler(Mnu_Context_Click);
            // 
            // ImportantNotes
            // 
            ImportantNotes.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            ImportantNotes.BorderStyle = BorderStyle.FixedSingle;
            ImportantNotes.Font = new Font("Segoe UI", 9.0f, System.Drawing.FontStyle.Regular, GraphicsUnit.Point, 0);
            ImportantNotes.IsImportantNote = true;
            ImportantNotes.Location = new Point(524, 89);
            ImportantNotes.Name = "ImportantNotes";
            ImportantNotes.Size = new Size(244, 120);
            ImportantNotes.TabIndex = 188;
            ImportantNotes.TabStop = false;
            ImportantNotes.Visible = false;
            ImportantNotes.VisibleChanged += new System.EventHandler(ImportantNotes_VisibleChanged);
            // 
            // Frm7_1
            // 
            this.BackColor = System.Drawing.SystemColors.Control;
            ClientSize = new Size(784, 641);
            this.Controls.Add(ImportantNotes);
            this.Controls.Add(pnlOptionButtons);
            this.Controls.Add(mbToolBar1);
            this.Controls.Add(_Btn_Wnd_0);
            this.Controls.Add(_Btn_Sht_0);
            this.Controls.Add(SSTab1);
            this.Controls.Add(StatusBar1);
            this.Controls.Add(MainMenu1);
            this.Cursor = Cursors.Default;
            this.Font = new Font("Segoe UI", 9.0f, System.Drawing.FontStyle.Regular, GraphicsUnit.Point, 0);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            HelpContextID = 8002;
            Icon = Properties.Resources.ProductIcon;
            Location = new Point(70, 89);
            MaximizeBox = false;
            MinimizeBox = false;
            this.Name = "Frm7_1";
            this.RightToLeft = RightToLeft.No;
            SizeGripStyle = SizeGripStyle.Hide;
            StartPosition = FormStartPosition.Manual;
            this.Tag = "Frm7_1";
            this.Text = "7-1 Company Information";
            this.Closed += new System.EventHandler(Frm7_1_Closed);
            this.FormClosing += new FormClosingEventHandler(this.Frm7_1_FormClosing);
            this.Load += new System.EventHandler(Frm7_1_Load);
            this.Shown += new System.EventHandler(Frm7_1_Shown);
            this.KeyDown += new KeyEventHandler(Frm7_1_KeyDown);
            this.KeyPress += new KeyPressEventHandler(Frm7_1_KeyPress);
            pnlOptionButtons.ResumeLayout(false);
            SSTab1.ResumeLayout(false);
            tabPage1.ResumeLayout(false);
            panel11.ResumeLayout(false);
            panel11.PerformLayout();
            tabPage2.ResumeLayout(false);
            panel12.ResumeLayout(false);
            grpboxCompanyBankInfo.ResumeLayout(false);
            grpboxCompanyBankInfo.PerformLayout();
            grpboxACHOptions.ResumeLayout(false);
            grpboxACHOptions.PerformLayout();
            panel5.ResumeLayout(false);
            panel5.PerformLayout();
            panel6.ResumeLayout(false);
            panel6.PerformLayout();
            panel1.ResumeLayout(false);
            panel1.PerformLayout();
            panel7.ResumeLayout(false);
            panel7.PerformLayout();
            canadaPayroll.ResumeLayout(false);
            panel14.ResumeLayout(false);
            groupBox7.ResumeLayout(false);
            groupBox7.PerformLayout();
            groupBox8.ResumeLayout(false);
            groupBox8.PerformLayout();
            groupBox9.ResumeLayout(false);
            groupBox9.PerformLayout();
            groupBox10.ResumeLayout(false);
            groupBox10.PerformLayout();
            tabPage4.ResumeLayout(false);
            panel2.ResumeLayout(false);
            panel2.PerformLayout();
            groupBox1.ResumeLayout(false);
            groupBox1.PerformLayout();
            groupBox2.ResumeLayout(false);
            groupBox2.PerformLayout();
            panel16.ResumeLayout(false);
            panel16.PerformLayout();
            panel3.ResumeLayout(false);
            panel3.PerformLayout();
            panel4.ResumeLayout(false);
            panel4.PerformLayout();
            panel8.ResumeLayout(false);
            panel8.PerformLayout();
            panel9.ResumeLayout(false);
            panel9.PerformLayout();
            canadaVendorEFT.ResumeLayout(false);
            panel10.ResumeLayout(false);
            panel10.PerformLayout();
            groupBox3.ResumeLayout(false);
            groupBox3.PerformLayout();
            groupBox4.ResumeLayout(false);
            groupBox4.PerformLayout();
            groupBox6.ResumeLayout(false);
            groupBox6.PerformLayout();
            groupBox5.ResumeLayout(false);
            groupBox5.PerformLayout();
            creditCard.ResumeLayout(false);
            panel15.ResumeLayout(false);
            panel15.PerformLayout();
            groupBox11.ResumeLayout(false);
            groupBox11.PerformLayout();
            tabPage3.ResumeLayout(false);
            panel13.ResumeLayout(false);
            grpTwilio.ResumeLayout(false);
            grpTwilio.PerformLayout();
            Shape3.ResumeLayout(false);
            Shape3.PerformLayout();
            Shape5.ResumeLayout(false);
            Shape5.PerformLayout();
            StatusBar1.ResumeLayout(false);
            StatusBar1.PerformLayout();
            MainMenu1.ResumeLayout(false);
            MainMenu1.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
