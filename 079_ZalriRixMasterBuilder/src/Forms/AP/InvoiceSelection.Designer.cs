using System;
using System.Drawing;
using System.Windows.Forms;

namespace ZalriRix.MasterBuilder.Forms.AP
{
	partial class InvoiceSelection
	{

		public System.Windows.Forms.ToolTip ToolTip1;
		public System.Windows.Forms.ToolStripMenuItem Mnu_File;
		public System.Windows.Forms.ToolStripMenuItem Mnu_SaveDefaults;
		public System.Windows.Forms.ToolStripMenuItem Mnu_CancelDefaults;
		public System.Windows.Forms.ToolStripMenuItem Mnu_Defaults;
		public System.Windows.Forms.ToolStripMenuItem Mnu_About;
		public System.Windows.Forms.ToolStripMenuItem Mnu_Help;
		public System.Windows.Forms.MenuStrip MainMenu1;
		private System.Windows.Forms.Button _Command1_1;
		private System.Windows.Forms.Button _Command1_0;
		private ZalriRix.MasterBuilder.CodePort.Controls.VbxCheckBox _Display_2;
		private ZalriRix.MasterBuilder.CodePort.Controls.VbxCheckBox _Display_1;
		private System.Windows.Forms.RadioButton _DspOpt_3;
		private System.Windows.Forms.RadioButton _DspOpt_2;
		private System.Windows.Forms.RadioButton _DspOpt_1;
		public System.Windows.Forms.GroupBox Frame6;
		private System.Windows.Forms.RadioButton _SrtNme_2;
		private System.Windows.Forms.RadioButton _SrtNme_1;
		public System.Windows.Forms.GroupBox Frame5;
		private ZalriRix.MasterBuilder.CodePort.Controls.VbxCheckBox _StsChk_3;
		private ZalriRix.MasterBuilder.CodePort.Controls.VbxCheckBox _StsChk_2;
		private ZalriRix.MasterBuilder.CodePort.Controls.VbxCheckBox _StsChk_1;
		private System.Windows.Forms.RadioButton _Option1_6;
		private System.Windows.Forms.RadioButton _Option1_5;
		private System.Windows.Forms.RadioButton _Option1_4;
		private System.Windows.Forms.RadioButton _Option1_3;
		private System.Windows.Forms.RadioButton _Option1_2;
		private System.Windows.Forms.RadioButton _Option1_1;
		public System.Windows.Forms.GroupBox Frame3;
		private ZalriRix.MasterBuilder.CodePort.Controls.VbxCheckBox _PayOpt_6;
		private ZalriRix.MasterBuilder.CodePort.Controls.VbxCheckBox _PayOpt_4;
		private ZalriRix.MasterBuilder.CodePort.Controls.VbxCheckBox _PayOpt_3;
		private ZalriRix.MasterBuilder.CodePort.Controls.VbxCheckBox _PayOpt_2;
		public System.Windows.Forms.GroupBox Frame2;
		public System.Windows.Forms.Button Btn_Cmd2;
		private System.Windows.Forms.Button Btn_Cmd;
		private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_7;
		private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_8;
		private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_6;
		private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_5;
		private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_4;
		private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_3;
		private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_2;
		private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_1;
		private System.Windows.Forms.Label _Label1_5;
		private System.Windows.Forms.Label _Label1_4;
		private System.Windows.Forms.Label _Label1_3;
		private System.Windows.Forms.Label _Label1_2;
		private System.Windows.Forms.Label _Label1_1;
		private System.Windows.Forms.Label _Label1_0;
		public System.Windows.Forms.GroupBox Frame1;
        public System.Windows.Forms.StatusStrip StatusBar1;
        private System.Windows.Forms.ToolStripStatusLabel StatuBar1;
        public System.Windows.Forms.ToolStripMenuItem Mnu_Exit;

		[System.Diagnostics.DebuggerNonUserCode()]
		protected override void Dispose(bool Disposing)
		{
			if (Disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(Disposing);
		}
		private System.ComponentModel.IContainer components;
		private Panel panel1;
        public System.Windows.Forms.Button Btn_Cmd4;
        public System.Windows.Forms.Button Btn_Cmd3;
        private CodePort.Controls.VbxCheckBox chkOnlyACHEnabledVendors; // NOTE: The following procedure is required by the Windows Form Designer
		// It can be modified using the Windows Form Designer.
		// Do not modify it using the code editor.
		[System.Diagnostics.DebuggerStepThrough()]
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(InvoiceSelection));
            this.ToolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.Btn_Cmd2 = new System.Windows.Forms.Button();
            this.Btn_Cmd = new System.Windows.Forms.Button();
            this.Btn_Cmd3 = new System.Windows.Forms.Button();
            this.Btn_Cmd4 = new System.Windows.Forms.Button();
            this.MainMenu1 = new System.Windows.Forms.MenuStrip();
            this.Mnu_File = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_Exit = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_Defaults = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_SaveDefaults = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_CancelDefaults = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_Help = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_About = new System.Windows.Forms.ToolStripMenuItem();
            this._Command1_1 = new System.Windows.Forms.Button();
            this._Command1_0 = new System.Windows.Forms.Button();
            this.Frame6 = new System.Windows.Forms.GroupBox();
            this.chkOnlyACHEnabledVendors = new CodePort.Controls.VbxCheckBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this._DspOpt_2 = new System.Windows.Forms.RadioButton();
            this._DspOpt_1 = new System.Windows.Forms.RadioButton();
            this._DspOpt_3 = new System.Windows.Forms.RadioButton();
            this._StsChk_3 = new CodePort.Controls.VbxCheckBox();
            this._Display_2 = new CodePort.Controls.VbxCheckBox();
            this._StsChk_2 = new CodePort.Controls.VbxCheckBox();
            this._StsChk_1 = new CodePort.Controls.VbxCheckBox();
            this._Display_1 = new CodePort.Controls.VbxCheckBox();
            this.Frame5 = new System.Windows.Forms.GroupBox();
            this._SrtNme_2 = new System.Windows.Forms.RadioButton();
            this._SrtNme_1 = new System.Windows.Forms.RadioButton();
            this.Frame3 = new System.Windows.Forms.GroupBox();
            this._Option1_6 = new System.Windows.Forms.RadioButton();
            this._Option1_5 = new System.Windows.Forms.RadioButton();
            this._Option1_4 = new System.Windows.Forms.RadioButton();
            this._Option1_3 = new System.Windows.Forms.RadioButton();
            this._Option1_2 = new System.Windows.Forms.RadioButton();
            this._Option1_1 = new System.Windows.Forms.RadioButton();
            this.Frame2 = new System.Windows.Forms.GroupBox();
            this._PayOpt_6 = new CodePort.Controls.VbxCheckBox();
            this._PayOpt_4 = new CodePort.Controls.VbxCheckBox();
            this._PayOpt_3 = new CodePort.Controls.VbxCheckBox();
            this._PayOpt_2 = new CodePort.Controls.VbxCheckBox();
            this.Frame1 = new System.Windows.Forms.GroupBox();
            this._Label1_5 = new System.Windows.Forms.Label();
            this._Label1_4 = new System.Windows.Forms.Label();
            this._Label1_3 = new System.Windows.Forms.Label();
            this._Label1_2 = new System.Windows.Forms.Label();
            this._Label1_1 = new System.Windows.Forms.Label();
            this._Label1_0 = new System.Windows.Forms.Label();
            this._Text1_8 = new CodePort.Controls.VbxTextBox();
            this._Text1_7 = new CodePort.Controls.VbxTextBox();
            this._Text1_6 = new CodePort.Controls.VbxTextBox();
            this._Text1_4 = new CodePort.Controls.VbxTextBox();
            this._Text1_5 = new CodePort.Controls.VbxTextBox();
            this._Text1_3 = new CodePort.Controls.VbxTextBox();
            this._Text1_1 = new CodePort.Controls.VbxTextBox();
            this._Text1_2 = new CodePort.Controls.VbxTextBox();
            this.StatusBar1 = new System.Windows.Forms.StatusStrip();
            this.StatuBar1 = new System.Windows.Forms.ToolStripStatusLabel();
            this.MainMenu1.SuspendLayout();
            this.Frame6.SuspendLayout();
            this.panel1.SuspendLayout();
            this.Frame5.SuspendLayout();
            this.Frame3.SuspendLayout();
            this.Frame2.SuspendLayout();
            this.Frame1.SuspendLayout();
            this.StatusBar1.SuspendLayout();
            this.SuspendLayout();
            // 
            // Btn_Cmd2
            // 
            this.Btn_Cmd2.BackColor = System.Drawing.SystemColors.Control;
            this.Btn_Cmd2.Cursor = System.Windows.Forms.Cursors.Default;
            this.Btn_Cmd2.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
            this.Btn_Cmd2.FlatAppearance.BorderSize = 0;
            this.Btn_Cmd2.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.MenuBar;
            this.Btn_Cmd2.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.MenuBar;
            this.Btn_Cmd2.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.Btn_Cmd2.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Btn_Cmd2.Image = ((System.Drawing.Image)(resources.GetObject("Btn_Cmd2.Image")));
            this.Btn_Cmd2.Location = new System.Drawing.Point(261, 113);
            this.Btn_Cmd2.Name = "Btn_Cmd2";
            this.Btn_Cmd2.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.Btn_Cmd2.Size = new System.Drawing.Size(20, 23);
            this.Btn_Cmd2.TabIndex = 44;
            this.Btn_Cmd2.TabStop = false;
            this.ToolTip1.SetToolTip(this.Btn_Cmd2, "Job Pick List Window");
            this.Btn_Cmd2.UseVisualStyleBackColor = false;
            this.Btn_Cmd2.Click += new System.EventHandler(this.Btn_Cmd2_Click);
            this.Btn_Cmd2.MouseEnter += new System.EventHandler(this.Btn_Cmd_MouseEnter);
            this.Btn_Cmd2.MouseLeave += new System.EventHandler(this.Btn_Cmd_MouseLeave);
            // 
            // Btn_Cmd
            // 
            this.Btn_Cmd.BackColor = System.Drawing.SystemColors.Control;
            this.Btn_Cmd.Cursor = System.Windows.Forms.Cursors.Default;
            this.Btn_Cmd.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
            this.Btn_Cmd.FlatAppearance.BorderSize = 0;
            this.Btn_Cmd.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.MenuBar;
            this.Btn_Cmd.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.MenuBar;
            this.Btn_Cmd.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.Btn_Cmd.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Btn_Cmd.Image = ((System.Drawing.Image)(resources.GetObject("Btn_Cmd.Image")));
            this.Btn_Cmd.Location = new System.Drawing.Point(261, 59);
            this.Btn_Cmd.Name = "Btn_Cmd";
            this.Btn_Cmd.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.Btn_Cmd.Size = new System.Drawing.Size(20, 23);
            this.Btn_Cmd.TabIndex = 43;
            this.Btn_Cmd.TabStop = false;
            this.ToolTip1.SetToolTip(this.Btn_Cmd, "Vendor Pick List Window");
            this.Btn_Cmd.UseVisualStyleBackColor = false;
            this.Btn_Cmd.Click += new System.EventHandler(this.Btn_Cmd_Click);
            this.Btn_Cmd.MouseEnter += new System.EventHandler(this.Btn_Cmd_MouseEnter);
            this.Btn_Cmd.MouseLeave += new System.EventHandler(this.Btn_Cmd_MouseLeave);
            // 
            // Btn_Cmd3
            // 
            this.Btn_Cmd3.BackColor = System.Drawing.SystemColors.Control;
            this.Btn_Cmd3.Cursor = System.Windows.Forms.Cursors.Default;
            this.Btn_Cmd3.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
            this.Btn_Cmd3.FlatAppearance.BorderSize = 0;
            this.Btn_Cmd3.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.MenuBar;
            this.Btn_Cmd3.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.MenuBar;
            this.Btn_Cmd3.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.Btn_Cmd3.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Btn_Cmd3.Image = ((System.Drawing.Image)(resources.GetObject("Btn_Cmd3.Image")));
            this.Btn_Cmd3.Location = new System.Drawing.Point(261, 140);
            this.Btn_Cmd3.Name = "Btn_Cmd3";
            this.Btn_Cmd3.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.Btn_Cmd3.Size = new System.Drawing.Size(20, 23);
            this.Btn_Cmd3.TabIndex = 45;
            this.Btn_Cmd3.TabStop = false;
            this.ToolTip1.SetToolTip(this.Btn_Cmd3, "Display calendar");
            this.Btn_Cmd3.UseVisualStyleBackColor = false;
            this.Btn_Cmd3.Click += new System.EventHandler(this.Btn_Cmd3_Click);
            this.Btn_Cmd3.MouseEnter += new System.EventHandler(this.Btn_Cmd_MouseEnter);
            this.Btn_Cmd3.MouseLeave += new System.EventHandler(this.Btn_Cmd_MouseLeave);
            // 
            // Btn_Cmd4
            // 
            this.Btn_Cmd4.BackColor = System.Drawing.SystemColors.Control;
            this.Btn_Cmd4.Cursor = System.Windows.Forms.Cursors.Default;
            this.Btn_Cmd4.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
            this.Btn_Cmd4.FlatAppearance.BorderSize = 0;
            this.Btn_Cmd4.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.MenuBar;
            this.Btn_Cmd4.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.MenuBar;
            this.Btn_Cmd4.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.Btn_Cmd4.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Btn_Cmd4.Image = ((System.Drawing.Image)(resources.GetObject("Btn_Cmd4.Image")));
            this.Btn_Cmd4.Location = new System.Drawing.Point(261, 167);
            this.Btn_Cmd4.Name = "Btn_Cmd4";
            this.Btn_Cmd4.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.Btn_Cmd4.Size = new System.Drawing.Size(20, 23);
            this.Btn_Cmd4.TabIndex = 46;
            this.Btn_Cmd4.TabStop = false;
            this.ToolTip1.SetToolTip(this.Btn_Cmd4, "Display calendar");
            this.Btn_Cmd4.UseVisualStyleBackColor = false;
            this.Btn_Cmd4.Click += new System.EventHandler(this.Btn_Cmd4_Click);
            this.Btn_Cmd4.MouseEnter += new System.EventHandler(this.Btn_Cmd_MouseEnter);
            this.Btn_Cmd4.MouseLeave += new System.EventHandler(this.Btn_Cmd_MouseLeave);
            // 
            // MainMenu1
            // 
            this.MainMenu1.BackColor = System.Drawing.SystemColors.MenuBar;
            this.MainMenu1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.Mnu_File,
            this.Mnu_Defaults,
            this.Mnu_Help});
            this.MainMenu1.Location = new System.Drawing.Point(0, 0);
            this.MainMenu1.Name = "MainMenu1";
            this.MainMenu1.Size = new System.Drawing.Size(790, 24);
            this.MainMenu1.TabIndex = 43;
            // 
            // Mnu_File
            // 
            this.Mnu_File.BackColor = System.Drawing.SystemColors.Control;
            this.Mnu_File.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.Mnu_Exit});
            this.Mnu_File.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Mnu_File.Name = "Mnu_File";
            this.Mnu_File.Size = new System.Drawing.Size(37, 20);
            this.Mnu_File.Text = "&File";
            // 
            // Mnu_Exit
            // 
            this.Mnu_Exit.Name = "Mnu_Exit";
            this.Mnu_Exit.Size = new System.Drawing.Size(92, 22);
            this.Mnu_Exit.Text = "E&xit";
            this.Mnu_Exit.Click += new System.EventHandler(this.Mnu_Exit_Click);
            // 
            // Mnu_Defaults
            // 
            this.Mnu_Defaults.BackColor = System.Drawing.SystemColors.Control;
            this.Mnu_Defaults.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.Mnu_SaveDefaults,
            this.Mnu_CancelDefaults});
            this.Mnu_Defaults.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Mnu_Defaults.Name = "Mnu_Defaults";
            this.Mnu_Defaults.Size = new System.Drawing.Size(62, 20);
            this.Mnu_Defaults.Text = "&Defaults";
            // 
            // Mnu_SaveDefaults
            // 
            this.Mnu_SaveDefaults.Name = "Mnu_SaveDefaults";
            this.Mnu_SaveDefaults.Size = new System.Drawing.Size(110, 22);
            this.Mnu_SaveDefaults.Text = "&Save";
            this.Mnu_SaveDefaults.Click += new System.EventHandler(this.Mnu_SaveDefaults_Click);
            // 
            // Mnu_CancelDefaults
            // 
            this.Mnu_CancelDefaults.Name = "Mnu_CancelDefaults";
            this.Mnu_CancelDefaults.Size = new System.Drawing.Size(110, 22);
            this.Mnu_CancelDefaults.Text = "&Cancel";
            this.Mnu_CancelDefaults.Click += new System.EventHandler(this.Mnu_CancelDefaults_Click);
            // 
            // Mnu_Help
            // 
            this.Mnu_Help.BackColor = System.Drawing.SystemColors.Control;
            this.Mnu_Help.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.Mnu_About});
            this.Mnu_Help.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Mnu_Help.Name = "Mnu_Help";
            this.Mnu_Help.Size = new System.Drawing.Size(44, 20);
            this.Mnu_Help.Text = "&Help";
            // 
            // Mnu_About
            // 
            this.Mnu_About.Name = "Mnu_About";
            this.Mnu_About.ShortcutKeys = ((System.Windows.Forms.Keys)(System.Windows.Forms.Keys.F1));
            this.Mnu_About.Size = new System.Drawing.Size(195, 22);
            this.Mnu_About.Text = "&About this Window";
            this.Mnu_About.Click += new System.EventHandler(this.Mnu_About_Click);
            // 
            // _Command1_1
            // 
            this._Command1_1.BackColor = System.Drawing.SystemColors.Control;
            this._Command1_1.Cursor = System.Windows.Forms.Cursors.Default;
            this._Command1_1.ForeColor = System.Drawing.SystemColors.ControlText;
            this._Command1_1.Location = new System.Drawing.Point(692, 390);
            this._Command1_1.Name = "_Command1_1";
            this._Command1_1.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Command1_1.Size = new System.Drawing.Size(80, 25);
            this._Command1_1.TabIndex = 29;
            this._Command1_1.Text = "Cancel";
            this._Command1_1.UseVisualStyleBackColor = true;
            this._Command1_1.Click += new System.EventHandler(this.Command1_Click);
            // 
            // _Command1_0
            // 
            this._Command1_0.BackColor = System.Drawing.SystemColors.Control;
            this._Command1_0.Cursor = System.Windows.Forms.Cursors.Default;
            this._Command1_0.ForeColor = System.Drawing.SystemColors.ControlText;
            this._Command1_0.Location = new System.Drawing.Point(573, 390);
            this._Command1_0.Name = "_Command1_0";
            this._Command1_0.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Command1_0.Size = new System.Drawing.Size(115, 25);
            this._Command1_0.TabIndex = 28;
            this._Command1_0.Text = "Display Invoices";
            this._Command1_0.UseVisualStyleBackColor = true;
            this._Command1_0.Click += new System.EventHandler(this.Command1_Click);
            // 
            // Frame6
            // 
            this.Frame6.BackColor = System.Drawing.SystemColors.Control;
            this.Frame6.Controls.Add(this.chkOnlyACHEnabledVendors);
            this.Frame6.Controls.Add(this.panel1);
            this.Frame6.Controls.Add(this._StsChk_3);
            this.Frame6.Controls.Add(this._Display_2);
            this.Frame6.Controls.Add(this._StsChk_2);
            this.Frame6.Controls.Add(this._StsChk_1);
            this.Frame6.Controls.Add(this._Display_1);
            this.Frame6.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Frame6.Location = new System.Drawing.Point(337, 50);
            this.Frame6.Margin = new System.Windows.Forms.Padding(5);
            this.Frame6.Name = "Frame6";
            this.Frame6.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.Frame6.Size = new System.Drawing.Size(225, 298);
            this.Frame6.TabIndex = 2;
            this.Frame6.TabStop = false;
            this.Frame6.Text = "Include";
            // 
            // chkOnlyACHEnabledVendors
            // 
            this.chkOnlyACHEnabledVendors.AutoSize = true;
            this.chkOnlyACHEnabledVendors.BackColor = System.Drawing.SystemColors.Control;
            this.chkOnlyACHEnabledVendors.Cursor = System.Windows.Forms.Cursors.Default;
            this.chkOnlyACHEnabledVendors.DataChanged = false;
            this.chkOnlyACHEnabledVendors.DataField = "";
            this.chkOnlyACHEnabledVendors.ForeColor = System.Drawing.SystemColors.WindowText;
            this.chkOnlyACHEnabledVendors.HasChangeHistory = false;
            this.chkOnlyACHEnabledVendors.Location = new System.Drawing.Point(31, 268);
            this.chkOnlyACHEnabledVendors.Name = "chkOnlyACHEnabledVendors";
            this.chkOnlyACHEnabledVendors.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.chkOnlyACHEnabledVendors.Size = new System.Drawing.Size(150, 19);
            this.chkOnlyACHEnabledVendors.TabIndex = 20;
            this.chkOnlyACHEnabledVendors.Tag = "";
            this.chkOnlyACHEnabledVendors.Text = "Only vendors with ACH";
            this.chkOnlyACHEnabledVendors.UseVisualStyleBackColor = false;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this._DspOpt_2);
            this.panel1.Controls.Add(this._DspOpt_1);
            this.panel1.Controls.Add(this._DspOpt_3);
            this.panel1.Location = new System.Drawing.Point(9, 16);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(208, 88);
            this.panel1.TabIndex = 1;
            // 
            // _DspOpt_2
            // 
            this._DspOpt_2.AutoSize = true;
            this._DspOpt_2.BackColor = System.Drawing.SystemColors.Control;
            this._DspOpt_2.Cursor = System.Windows.Forms.Cursors.Default;
            this._DspOpt_2.ForeColor = System.Drawing.SystemColors.WindowText;
            this._DspOpt_2.Location = new System.Drawing.Point(22, 32);
            this._DspOpt_2.Name = "_DspOpt_2";
            this._DspOpt_2.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._DspOpt_2.Size = new System.Drawing.Size(157, 19);
            this._DspOpt_2.TabIndex = 13;
            this._DspOpt_2.TabStop = true;
            this._DspOpt_2.Text = "Only job-related invoices";
            this._DspOpt_2.UseVisualStyleBackColor = false;
            // 
            // _DspOpt_1
            // 
            this._DspOpt_1.AutoSize = true;
            this._DspOpt_1.BackColor = System.Drawing.SystemColors.Control;
            this._DspOpt_1.Checked = true;
            this._DspOpt_1.Cursor = System.Windows.Forms.Cursors.Default;
            this._DspOpt_1.ForeColor = System.Drawing.SystemColors.WindowText;
            this._DspOpt_1.Location = new System.Drawing.Point(22, 7);
            this._DspOpt_1.Name = "_DspOpt_1";
            this._DspOpt_1.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._DspOpt_1.Size = new System.Drawing.Size(85, 19);
            this._DspOpt_1.TabIndex = 12;
            this._DspOpt_1.TabStop = true;
            this._DspOpt_1.Text = "All invoices";
            this._DspOpt_1.UseVisualStyleBackColor = false;
            // 
            // _DspOpt_3
            // 
            this._DspOpt_3.AutoSize = true;
            this._DspOpt_3.BackColor = System.Drawing.SystemColors.Control;
            this._DspOpt_3.Cursor = System.Windows.Forms.Cursors.Default;
            this._DspOpt_3.ForeColor = System.Drawing.SystemColors.WindowText;
            this._DspOpt_3.Location = new System.Drawing.Point(22, 57);
            this._DspOpt_3.Name = "_DspOpt_3";
            this._DspOpt_3.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._DspOpt_3.Size = new System.Drawing.Size(142, 19);
            this._DspOpt_3.TabIndex = 14;
            this._DspOpt_3.TabStop = true;
            this._DspOpt_3.Text = "Only non-job invoices";
            this._DspOpt_3.UseVisualStyleBackColor = false;
            // 
            // _StsChk_3
            // 
            this._StsChk_3.AutoSize = true;
            this._StsChk_3.BackColor = System.Drawing.SystemColors.Control;
            this._StsChk_3.Cursor = System.Windows.Forms.Cursors.Default;
            this._StsChk_3.DataChanged = false;
            this._StsChk_3.DataField = "";
            this._StsChk_3.ForeColor = System.Drawing.SystemColors.WindowText;
            this._StsChk_3.HasChangeHistory = false;
            this._StsChk_3.Location = new System.Drawing.Point(31, 171);
            this._StsChk_3.Name = "_StsChk_3";
            this._StsChk_3.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._StsChk_3.Size = new System.Drawing.Size(146, 19);
            this._StsChk_3.TabIndex = 17;
            this._StsChk_3.Tag = "";
            this._StsChk_3.Text = "Dispute status invoices";
            this._StsChk_3.UseVisualStyleBackColor = false;
            // 
            // _Display_2
            // 
            this._Display_2.AutoSize = true;
            this._Display_2.BackColor = System.Drawing.SystemColors.Control;
            this._Display_2.Cursor = System.Windows.Forms.Cursors.Default;
            this._Display_2.DataChanged = false;
            this._Display_2.DataField = "";
            this._Display_2.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Display_2.HasChangeHistory = false;
            this._Display_2.Location = new System.Drawing.Point(31, 232);
            this._Display_2.Name = "_Display_2";
            this._Display_2.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Display_2.Size = new System.Drawing.Size(177, 19);
            this._Display_2.TabIndex = 19;
            this._Display_2.Tag = "";
            this._Display_2.Text = "Only invoices with discounts";
            this._Display_2.UseVisualStyleBackColor = false;
            // 
            // _StsChk_2
            // 
            this._StsChk_2.AutoSize = true;
            this._StsChk_2.BackColor = System.Drawing.SystemColors.Control;
            this._StsChk_2.Cursor = System.Windows.Forms.Cursors.Default;
            this._StsChk_2.DataChanged = false;
            this._StsChk_2.DataField = "";
            this._StsChk_2.ForeColor = System.Drawing.SystemColors.WindowText;
            this._StsChk_2.HasChangeHistory = false;
            this._StsChk_2.Location = new System.Drawing.Point(31, 146);
            this._StsChk_2.Name = "_StsChk_2";
            this._StsChk_2.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._StsChk_2.Size = new System.Drawing.Size(143, 19);
            this._StsChk_2.TabIndex = 16;
            this._StsChk_2.Tag = "";
            this._StsChk_2.Text = "Review status invoices";
            this._StsChk_2.UseVisualStyleBackColor = false;
            // 
            // _StsChk_1
            // 
            this._StsChk_1.AutoSize = true;
            this._StsChk_1.BackColor = System.Drawing.SystemColors.Control;
            this._StsChk_1.Checked = true;
            this._StsChk_1.CheckState = System.Windows.Forms.CheckState.Checked;
            this._StsChk_1.Cursor = System.Windows.Forms.Cursors.Default;
            this._StsChk_1.DataChanged = false;
            this._StsChk_1.DataField = "";
            this._StsChk_1.ForeColor = System.Drawing.SystemColors.WindowText;
            this._StsChk_1.HasChangeHistory = false;
            this._StsChk_1.Location = new System.Drawing.Point(31, 121);
            this._StsChk_1.Name = "_StsChk_1";
            this._StsChk_1.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._StsChk_1.Size = new System.Drawing.Size(135, 19);
            this._StsChk_1.TabIndex = 15;
            this._StsChk_1.Tag = "";
            this._StsChk_1.Text = "Open status invoices";
            this._StsChk_1.UseVisualStyleBackColor = false;
            // 
            // _Display_1
            // 
            this._Display_1.AutoSize = true;
            this._Display_1.BackColor = System.Drawing.SystemColors.Control;
            this._Display_1.Cursor = System.Windows.Forms.Cursors.Default;
            this._Display_1.DataChanged = false;
            this._Display_1.DataField = "";
            this._Display_1.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Display_1.HasChangeHistory = false;
            this._Display_1.Location = new System.Drawing.Point(31, 207);
            this._Display_1.Name = "_Display_1";
            this._Display_1.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Display_1.Size = new System.Drawing.Size(151, 19);
            this._Display_1.TabIndex = 18;
            this._Display_1.Tag = "";
            this._Display_1.Text = "Only invoices set to pay";
            this._Display_1.UseVisualStyleBackColor = false;
            // 
            // Frame5
            // 
            this.Frame5.BackColor = System.Drawing.SystemColors.Control;
            this.Frame5.Controls.Add(this._SrtNme_2);
            this.Frame5.Controls.Add(this._SrtNme_1);
            this.Frame5.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Frame5.Location = new System.Drawing.Point(582, 256);
            this.Frame5.Margin = new System.Windows.Forms.Padding(5);
            this.Frame5.Name = "Frame5";
            this.Frame5.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.Frame5.Size = new System.Drawing.Size(190, 91);
            this.Frame5.TabIndex = 4;
            this.Frame5.TabStop = false;
            this.Frame5.Text = "Sort by";
            // 
            // _SrtNme_2
            // 
            this._SrtNme_2.AutoSize = true;
            this._SrtNme_2.BackColor = System.Drawing.SystemColors.Control;
            this._SrtNme_2.Cursor = System.Windows.Forms.Cursors.Default;
            this._SrtNme_2.ForeColor = System.Drawing.SystemColors.WindowText;
            this._SrtNme_2.Location = new System.Drawing.Point(31, 50);
            this._SrtNme_2.Name = "_SrtNme_2";
            this._SrtNme_2.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._SrtNme_2.Size = new System.Drawing.Size(57, 19);
            this._SrtNme_2.TabIndex = 27;
            this._SrtNme_2.TabStop = true;
            this._SrtNme_2.Text = "Name";
            this._SrtNme_2.UseVisualStyleBackColor = false;
            // 
            // _SrtNme_1
            // 
            this._SrtNme_1.AutoSize = true;
            this._SrtNme_1.BackColor = System.Drawing.SystemColors.Control;
            this._SrtNme_1.Checked = true;
            this._SrtNme_1.Cursor = System.Windows.Forms.Cursors.Default;
            this._SrtNme_1.ForeColor = System.Drawing.SystemColors.WindowText;
            this._SrtNme_1.Location = new System.Drawing.Point(31, 25);
            this._SrtNme_1.Name = "_SrtNme_1";
            this._SrtNme_1.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._SrtNme_1.Size = new System.Drawing.Size(69, 19);
            this._SrtNme_1.TabIndex = 26;
            this._SrtNme_1.TabStop = true;
            this._SrtNme_1.Text = "Number";
            this._SrtNme_1.UseVisualStyleBackColor = false;
            // 
            // Frame3
            // 
            this.Frame3.BackColor = System.Drawing.SystemColors.Control;
            this.Frame3.Controls.Add(this._Option1_6);
            this.Frame3.Controls.Add(this._Option1_5);
            this.Frame3.Controls.Add(this._Option1_4);
            this.Frame3.Controls.Add(this._Option1_3);
            this.Frame3.Controls.Add(this._Option1_2);
            this.Frame3.Controls.Add(this._Option1_1);
            this.Frame3.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Frame3.Location = new System.Drawing.Point(582, 50);
            this.Frame3.Margin = new System.Windows.Forms.Padding(5);
            this.Frame3.Name = "Frame3";
            this.Frame3.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.Frame3.Size = new System.Drawing.Size(190, 182);
            this.Frame3.TabIndex = 3;
            this.Frame3.TabStop = false;
            this.Frame3.Text = "Sort on";
            // 
            // _Option1_6
            // 
            this._Option1_6.AutoSize = true;
            this._Option1_6.BackColor = System.Drawing.SystemColors.Control;
            this._Option1_6.Cursor = System.Windows.Forms.Cursors.Default;
            this._Option1_6.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Option1_6.Location = new System.Drawing.Point(31, 148);
            this._Option1_6.Name = "_Option1_6";
            this._Option1_6.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Option1_6.Size = new System.Drawing.Size(140, 19);
            this._Option1_6.TabIndex = 25;
            this._Option1_6.TabStop = true;
            this._Option1_6.Text = "Vendor, then Invoice#";
            this._Option1_6.UseVisualStyleBackColor = false;
            // 
            // _Option1_5
            // 
            this._Option1_5.AutoSize = true;
            this._Option1_5.BackColor = System.Drawing.SystemColors.Control;
            this._Option1_5.Cursor = System.Windows.Forms.Cursors.Default;
            this._Option1_5.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Option1_5.Location = new System.Drawing.Point(31, 123);
            this._Option1_5.Name = "_Option1_5";
            this._Option1_5.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Option1_5.Size = new System.Drawing.Size(113, 19);
            this._Option1_5.TabIndex = 24;
            this._Option1_5.TabStop = true;
            this._Option1_5.Text = "Job, then Vendor";
            this._Option1_5.UseVisualStyleBackColor = false;
            // 
            // _Option1_4
            // 
            this._Option1_4.AutoSize = true;
            this._Option1_4.BackColor = System.Drawing.SystemColors.Control;
            this._Option1_4.Cursor = System.Windows.Forms.Cursors.Default;
            this._Option1_4.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Option1_4.Location = new System.Drawing.Point(31, 98);
            this._Option1_4.Name = "_Option1_4";
            this._Option1_4.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Option1_4.Size = new System.Drawing.Size(113, 19);
            this._Option1_4.TabIndex = 23;
            this._Option1_4.TabStop = true;
            this._Option1_4.Text = "Vendor, then Job";
            this._Option1_4.UseVisualStyleBackColor = false;
            // 
            // _Option1_3
            // 
            this._Option1_3.AutoSize = true;
            this._Option1_3.BackColor = System.Drawing.SystemColors.Control;
            this._Option1_3.Cursor = System.Windows.Forms.Cursors.Default;
            this._Option1_3.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Option1_3.Location = new System.Drawing.Point(31, 73);
            this._Option1_3.Name = "_Option1_3";
            this._Option1_3.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Option1_3.Size = new System.Drawing.Size(43, 19);
            this._Option1_3.TabIndex = 22;
            this._Option1_3.TabStop = true;
            this._Option1_3.Text = "Job";
            this._Option1_3.UseVisualStyleBackColor = false;
            // 
            // _Option1_2
            // 
            this._Option1_2.AutoSize = true;
            this._Option1_2.BackColor = System.Drawing.SystemColors.Control;
            this._Option1_2.Cursor = System.Windows.Forms.Cursors.Default;
            this._Option1_2.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Option1_2.Location = new System.Drawing.Point(31, 48);
            this._Option1_2.Name = "_Option1_2";
            this._Option1_2.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Option1_2.Size = new System.Drawing.Size(62, 19);
            this._Option1_2.TabIndex = 21;
            this._Option1_2.TabStop = true;
            this._Option1_2.Text = "Vendor";
            this._Option1_2.UseVisualStyleBackColor = false;
            // 
            // _Option1_1
            // 
            this._Option1_1.AutoSize = true;
            this._Option1_1.BackColor = System.Drawing.SystemColors.Control;
            this._Option1_1.Checked = true;
            this._Option1_1.Cursor = System.Windows.Forms.Cursors.Default;
            this._Option1_1.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Option1_1.Location = new System.Drawing.Point(31, 23);
            this._Option1_1.Name = "_Option1_1";
            this._Option1_1.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Option1_1.Size = new System.Drawing.Size(69, 19);
            this._Option1_1.TabIndex = 20;
            this._Option1_1.TabStop = true;
            this._Option1_1.Text = "Record#";
            this._Option1_1.UseVisualStyleBackColor = false;
            // 
            // Frame2
            // 
            this.Frame2.BackColor = System.Drawing.SystemColors.Control;
            this.Frame2.Controls.Add(this._PayOpt_6);
            this.Frame2.Controls.Add(this._PayOpt_4);
            this.Frame2.Controls.Add(this._PayOpt_3);
            this.Frame2.Controls.Add(this._PayOpt_2);
            this.Frame2.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Frame2.Location = new System.Drawing.Point(18, 271);
            this.Frame2.Margin = new System.Windows.Forms.Padding(5);
            this.Frame2.Name = "Frame2";
            this.Frame2.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.Frame2.Size = new System.Drawing.Size(300, 144);
            this.Frame2.TabIndex = 1;
            this.Frame2.TabStop = false;
            this.Frame2.Text = "Pay Options";
            // 
            // _PayOpt_6
            // 
            this._PayOpt_6.AutoSize = true;
            this._PayOpt_6.BackColor = System.Drawing.SystemColors.Control;
            this._PayOpt_6.Checked = true;
            this._PayOpt_6.CheckState = System.Windows.Forms.CheckState.Checked;
            this._PayOpt_6.Cursor = System.Windows.Forms.Cursors.Default;
            this._PayOpt_6.DataChanged = false;
            this._PayOpt_6.DataField = "";
            this._PayOpt_6.ForeColor = System.Drawing.SystemColors.WindowText;
            this._PayOpt_6.HasChangeHistory = false;
            this._PayOpt_6.Location = new System.Drawing.Point(27, 109);
            this._PayOpt_6.Name = "_PayOpt_6";
            this._PayOpt_6.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._PayOpt_6.Size = new System.Drawing.Size(258, 19);
            this._PayOpt_6.TabIndex = 11;
            this._PayOpt_6.Tag = "";
            this._PayOpt_6.Text = "Exclude invoices for \'Hold Pay\' subcontracts";
            this._PayOpt_6.UseVisualStyleBackColor = false;
            // 
            // _PayOpt_4
            // 
            this._PayOpt_4.AutoSize = true;
            this._PayOpt_4.BackColor = System.Drawing.SystemColors.Control;
            this._PayOpt_4.Checked = true;
            this._PayOpt_4.CheckState = System.Windows.Forms.CheckState.Checked;
            this._PayOpt_4.Cursor = System.Windows.Forms.Cursors.Default;
            this._PayOpt_4.DataChanged = false;
            this._PayOpt_4.DataField = "";
            this._PayOpt_4.ForeColor = System.Drawing.SystemColors.WindowText;
            this._PayOpt_4.HasChangeHistory = false;
            this._PayOpt_4.Location = new System.Drawing.Point(27, 84);
            this._PayOpt_4.Name = "_PayOpt_4";
            this._PayOpt_4.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._PayOpt_4.Size = new System.Drawing.Size(248, 19);
            this._PayOpt_4.TabIndex = 10;
            this._PayOpt_4.Tag = "";
            this._PayOpt_4.Text = "Warn on vendors with overdue certificates";
            this._PayOpt_4.UseVisualStyleBackColor = false;
            // 
            // _PayOpt_3
            // 
            this._PayOpt_3.AutoSize = true;
            this._PayOpt_3.BackColor = System.Drawing.SystemColors.Control;
            this._PayOpt_3.Checked = true;
            this._PayOpt_3.CheckState = System.Windows.Forms.CheckState.Checked;
            this._PayOpt_3.Cursor = System.Windows.Forms.Cursors.Default;
            this._PayOpt_3.DataChanged = false;
            this._PayOpt_3.DataField = "";
            this._PayOpt_3.ForeColor = System.Drawing.SystemColors.WindowText;
            this._PayOpt_3.HasChangeHistory = false;
            this._PayOpt_3.Location = new System.Drawing.Point(27, 58);
            this._PayOpt_3.Name = "_PayOpt_3";
            this._PayOpt_3.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._PayOpt_3.Size = new System.Drawing.Size(243, 19);
            this._PayOpt_3.TabIndex = 9;
            this._PayOpt_3.Tag = "";
            this._PayOpt_3.Text = "Exclude vendors with overdue certificates";
            this._PayOpt_3.UseVisualStyleBackColor = false;
            // 
            // _PayOpt_2
            // 
            this._PayOpt_2.AutoSize = true;
            this._PayOpt_2.BackColor = System.Drawing.SystemColors.Control;
            this._PayOpt_2.Cursor = System.Windows.Forms.Cursors.Default;
            this._PayOpt_2.DataChanged = false;
            this._PayOpt_2.DataField = "";
            this._PayOpt_2.ForeColor = System.Drawing.SystemColors.WindowText;
            this._PayOpt_2.HasChangeHistory = false;
            this._PayOpt_2.Location = new System.Drawing.Point(27, 32);
            this._PayOpt_2.Name = "_PayOpt_2";
            this._PayOpt_2.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._PayOpt_2.Size = new System.Drawing.Size(101, 19);
            this._PayOpt_2.TabIndex = 8;
            this._PayOpt_2.Tag = "";
            this._PayOpt_2.Text = "Pay retentions";
            this._PayOpt_2.UseVisualStyleBackColor = false;
            // 
            // Frame1
            // 
            this.Frame1.BackColor = System.Drawing.SystemColors.Control;
            this.Frame1.Controls.Add(this.Btn_Cmd4);
            this.Frame1.Controls.Add(this.Btn_Cmd3);
            this.Frame1.Controls.Add(this._Label1_5);
            this.Frame1.Controls.Add(this._Label1_4);
            this.Frame1.Controls.Add(this._Label1_3);
            this.Frame1.Controls.Add(this._Label1_2);
            this.Frame1.Controls.Add(this._Label1_1);
            this.Frame1.Controls.Add(this._Label1_0);
            this.Frame1.Controls.Add(this._Text1_8);
            this.Frame1.Controls.Add(this._Text1_7);
            this.Frame1.Controls.Add(this._Text1_6);
            this.Frame1.Controls.Add(this.Btn_Cmd2);
            this.Frame1.Controls.Add(this._Text1_4);
            this.Frame1.Controls.Add(this._Text1_5);
            this.Frame1.Controls.Add(this._Text1_3);
            this.Frame1.Controls.Add(this.Btn_Cmd);
            this.Frame1.Controls.Add(this._Text1_1);
            this.Frame1.Controls.Add(this._Text1_2);
            this.Frame1.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Frame1.Location = new System.Drawing.Point(18, 50);
            this.Frame1.Margin = new System.Windows.Forms.Padding(5);
            this.Frame1.Name = "Frame1";
            this.Frame1.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.Frame1.Size = new System.Drawing.Size(300, 211);
            this.Frame1.TabIndex = 0;
            this.Frame1.TabStop = false;
            this.Frame1.Text = "Selection Criteria";
            // 
            // _Label1_5
            // 
            this._Label1_5.BackColor = System.Drawing.SystemColors.Control;
            this._Label1_5.Cursor = System.Windows.Forms.Cursors.Default;
            this._Label1_5.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Label1_5.Location = new System.Drawing.Point(5, 168);
            this._Label1_5.Name = "_Label1_5";
            this._Label1_5.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Label1_5.Size = new System.Drawing.Size(73, 15);
            this._Label1_5.TabIndex = 34;
            this._Label1_5.Text = "Disc. Date";
            this._Label1_5.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // _Label1_4
            // 
            this._Label1_4.BackColor = System.Drawing.SystemColors.Control;
            this._Label1_4.Cursor = System.Windows.Forms.Cursors.Default;
            this._Label1_4.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Label1_4.Location = new System.Drawing.Point(5, 143);
            this._Label1_4.Name = "_Label1_4";
            this._Label1_4.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Label1_4.Size = new System.Drawing.Size(73, 15);
            this._Label1_4.TabIndex = 33;
            this._Label1_4.Text = "Due Date";
            this._Label1_4.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // _Label1_3
            // 
            this._Label1_3.BackColor = System.Drawing.SystemColors.Control;
            this._Label1_3.Cursor = System.Windows.Forms.Cursors.Default;
            this._Label1_3.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Label1_3.Location = new System.Drawing.Point(5, 116);
            this._Label1_3.Name = "_Label1_3";
            this._Label1_3.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Label1_3.Size = new System.Drawing.Size(73, 15);
            this._Label1_3.TabIndex = 32;
            this._Label1_3.Text = "Pick List";
            this._Label1_3.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // _Label1_2
            // 
            this._Label1_2.BackColor = System.Drawing.SystemColors.Control;
            this._Label1_2.Cursor = System.Windows.Forms.Cursors.Default;
            this._Label1_2.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Label1_2.Location = new System.Drawing.Point(5, 89);
            this._Label1_2.Name = "_Label1_2";
            this._Label1_2.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Label1_2.Size = new System.Drawing.Size(73, 15);
            this._Label1_2.TabIndex = 31;
            this._Label1_2.Text = "Job";
            this._Label1_2.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // _Label1_1
            // 
            this._Label1_1.BackColor = System.Drawing.SystemColors.Control;
            this._Label1_1.Cursor = System.Windows.Forms.Cursors.Default;
            this._Label1_1.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Label1_1.Location = new System.Drawing.Point(5, 62);
            this._Label1_1.Name = "_Label1_1";
            this._Label1_1.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Label1_1.Size = new System.Drawing.Size(73, 15);
            this._Label1_1.TabIndex = 30;
            this._Label1_1.Text = "Pick List";
            this._Label1_1.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // _Label1_0
            // 
            this._Label1_0.BackColor = System.Drawing.SystemColors.Control;
            this._Label1_0.Cursor = System.Windows.Forms.Cursors.Default;
            this._Label1_0.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Label1_0.Location = new System.Drawing.Point(5, 35);
            this._Label1_0.Name = "_Label1_0";
            this._Label1_0.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Label1_0.Size = new System.Drawing.Size(73, 15);
            this._Label1_0.TabIndex = 29;
            this._Label1_0.Text = "Vendor";
            this._Label1_0.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // _Text1_8
            // 
            this._Text1_8.AcceptsReturn = true;
            this._Text1_8.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_8.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_8.DataChanged = false;
            this._Text1_8.DataField = "mscfld.dte4_3";
            this._Text1_8.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_8.HasChangeHistory = false;
            this._Text1_8.HideCaret = false;
            this._Text1_8.IsGridTextBox = false;
            this._Text1_8.KillF7Default = false;
            this._Text1_8.Location = new System.Drawing.Point(80, 167);
            this._Text1_8.MaxLength = 0;
            this._Text1_8.Name = "_Text1_8";
            this._Text1_8.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_8.SelectTextOnEnter = true;
            this._Text1_8.Size = new System.Drawing.Size(180, 23);
            this._Text1_8.SuppressMessages = false;
            this._Text1_8.SuppressSelectOnFocus = false;
            this._Text1_8.TabIndex = 7;
            this._Text1_8.Tag = "ND";
            this._Text1_8.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_8.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_8.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_8.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_8.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // _Text1_7
            // 
            this._Text1_7.AcceptsReturn = true;
            this._Text1_7.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_7.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_7.DataChanged = false;
            this._Text1_7.DataField = "mscfld.dte4_3";
            this._Text1_7.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_7.HasChangeHistory = false;
            this._Text1_7.HideCaret = false;
            this._Text1_7.IsGridTextBox = false;
            this._Text1_7.KillF7Default = false;
            this._Text1_7.Location = new System.Drawing.Point(80, 140);
            this._Text1_7.MaxLength = 0;
            this._Text1_7.Name = "_Text1_7";
            this._Text1_7.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_7.SelectTextOnEnter = true;
            this._Text1_7.Size = new System.Drawing.Size(180, 23);
            this._Text1_7.SuppressMessages = false;
            this._Text1_7.SuppressSelectOnFocus = false;
            this._Text1_7.TabIndex = 6;
            this._Text1_7.Tag = "ND";
            this._Text1_7.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_7.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_7.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_7.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_7.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // _Text1_6
            // 
            this._Text1_6.AcceptsReturn = true;
            this._Text1_6.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_6.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_6.DataChanged = false;
            this._Text1_6.DataField = "mscfld.joblst";
            this._Text1_6.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_6.HasChangeHistory = false;
            this._Text1_6.HideCaret = false;
            this._Text1_6.IsGridTextBox = false;
            this._Text1_6.KillF7Default = false;
            this._Text1_6.Location = new System.Drawing.Point(80, 113);
            this._Text1_6.MaxLength = 0;
            this._Text1_6.Name = "_Text1_6";
            this._Text1_6.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_6.SelectTextOnEnter = true;
            this._Text1_6.Size = new System.Drawing.Size(180, 23);
            this._Text1_6.SuppressMessages = false;
            this._Text1_6.SuppressSelectOnFocus = false;
            this._Text1_6.TabIndex = 5;
            this._Text1_6.Tag = "ND";
            this._Text1_6.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_6.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_6.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_6.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_6.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // _Text1_4
            // 
            this._Text1_4.AcceptsReturn = true;
            this._Text1_4.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_4.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_4.DataChanged = false;
            this._Text1_4.DataField = "mscfld.job43f";
            this._Text1_4.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_4.HasChangeHistory = false;
            this._Text1_4.HideCaret = false;
            this._Text1_4.IsGridTextBox = false;
            this._Text1_4.KillF7Default = false;
            this._Text1_4.Location = new System.Drawing.Point(80, 86);
            this._Text1_4.MaxLength = 0;
            this._Text1_4.Name = "_Text1_4";
            this._Text1_4.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_4.SelectTextOnEnter = true;
            this._Text1_4.Size = new System.Drawing.Size(88, 23);
            this._Text1_4.SuppressMessages = false;
            this._Text1_4.SuppressSelectOnFocus = false;
            this._Text1_4.TabIndex = 3;
            this._Text1_4.Tag = "ND";
            this._Text1_4.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_4.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_4.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_4.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_4.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // _Text1_5
            // 
            this._Text1_5.AcceptsReturn = true;
            this._Text1_5.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_5.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_5.DataChanged = false;
            this._Text1_5.DataField = "mscfld.job43l";
            this._Text1_5.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_5.HasChangeHistory = false;
            this._Text1_5.HideCaret = false;
            this._Text1_5.IsGridTextBox = false;
            this._Text1_5.KillF7Default = false;
            this._Text1_5.Location = new System.Drawing.Point(172, 86);
            this._Text1_5.MaxLength = 0;
            this._Text1_5.Name = "_Text1_5";
            this._Text1_5.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_5.SelectTextOnEnter = true;
            this._Text1_5.Size = new System.Drawing.Size(88, 23);
            this._Text1_5.SuppressMessages = false;
            this._Text1_5.SuppressSelectOnFocus = false;
            this._Text1_5.TabIndex = 4;
            this._Text1_5.Tag = "ND";
            this._Text1_5.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_5.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_5.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_5.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_5.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // _Text1_3
            // 
            this._Text1_3.AcceptsReturn = true;
            this._Text1_3.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_3.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_3.DataChanged = false;
            this._Text1_3.DataField = "mscfld.vndlst";
            this._Text1_3.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_3.HasChangeHistory = false;
            this._Text1_3.HideCaret = false;
            this._Text1_3.IsGridTextBox = false;
            this._Text1_3.KillF7Default = false;
            this._Text1_3.Location = new System.Drawing.Point(80, 59);
            this._Text1_3.MaxLength = 0;
            this._Text1_3.Name = "_Text1_3";
            this._Text1_3.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_3.SelectTextOnEnter = true;
            this._Text1_3.Size = new System.Drawing.Size(180, 23);
            this._Text1_3.SuppressMessages = false;
            this._Text1_3.SuppressSelectOnFocus = false;
            this._Text1_3.TabIndex = 2;
            this._Text1_3.Tag = "ND";
            this._Text1_3.UnderlineColor = System.Drawing.Color.Red;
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
            this._Text1_1.DataChanged = false;
            this._Text1_1.DataField = "mscfld.vnd43f";
            this._Text1_1.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_1.HasChangeHistory = false;
            this._Text1_1.HideCaret = false;
            this._Text1_1.IsGridTextBox = false;
            this._Text1_1.KillF7Default = false;
            this._Text1_1.Location = new System.Drawing.Point(80, 32);
            this._Text1_1.MaxLength = 0;
            this._Text1_1.Name = "_Text1_1";
            this._Text1_1.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_1.SelectTextOnEnter = true;
            this._Text1_1.Size = new System.Drawing.Size(88, 23);
            this._Text1_1.SuppressMessages = false;
            this._Text1_1.SuppressSelectOnFocus = false;
            this._Text1_1.TabIndex = 0;
            this._Text1_1.Tag = "ND";
            this._Text1_1.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_1.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_1.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // _Text1_2
            // 
            this._Text1_2.AcceptsReturn = true;
            this._Text1_2.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_2.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_2.DataChanged = false;
            this._Text1_2.DataField = "mscfld.vnd43l";
            this._Text1_2.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_2.HasChangeHistory = false;
            this._Text1_2.HideCaret = false;
            this._Text1_2.IsGridTextBox = false;
            this._Text1_2.KillF7Default = false;
            this._Text1_2.Location = new System.Drawing.Point(172, 32);
            this._Text1_2.MaxLength = 0;
            this._Text1_2.Name = "_Text1_2";
            this._Text1_2.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_2.SelectTextOnEnter = true;
            this._Text1_2.Size = new System.Drawing.Size(88, 23);
            this._Text1_2.SuppressMessages = false;
            this._Text1_2.SuppressSelectOnFocus = false;
            this._Text1_2.TabIndex = 1;
            this._Text1_2.Tag = "ND";
            this._Text1_2.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_2.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_2.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_2.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_2.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // StatusBar1
            // 
            this.StatusBar1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.StatuBar1});
            this.StatusBar1.Location = new System.Drawing.Point(0, 469);
            this.StatusBar1.Name = "StatusBar1";
            this.StatusBar1.Size = new System.Drawing.Size(1094, 22);
            this.StatusBar1.TabIndex = 65;
            this.StatusBar1.Visible = false;
            // 
            // StatuBar1
            // 
            this.StatuBar1.Name = "StatuBar1";
            this.StatuBar1.Size = new System.Drawing.Size(118, 17);
            this.StatuBar1.Text = "toolStripStatusLabel1";
            // 
            // InvoiceSelection
            // 
            this.BackColor = System.Drawing.SystemColors.Control;
            this.ClientSize = new System.Drawing.Size(790, 430);
            this.Controls.Add(this.StatusBar1);
            this.Controls.Add(this._Command1_1);
            this.Controls.Add(this._Command1_0);
            this.Controls.Add(this.Frame6);
            this.Controls.Add(this.Frame5);
            this.Controls.Add(this.Frame3);
            this.Controls.Add(this.Frame2);
            this.Controls.Add(this.Frame1);
            this.Controls.Add(this.MainMenu1);
            this.Cursor = System.Windows.Forms.Cursors.Default;
            this.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.HelpContextID = 58;
            this.Icon = global::ZalriRix.MasterBuilder.Properties.Resources.ProductIcon;
            this.Location = new System.Drawing.Point(10, 48);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "InvoiceSelection";
            this.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.Tag = "InvoiceSelection";
            this.Text = "Invoice Selection";
            this.Load += new System.EventHandler(this.Frm4_3_1_Load);
            this.Shown += new System.EventHandler(this.InvoiceSelection_Shown);
            this.MainMenu1.ResumeLayout(false);
            this.MainMenu1.PerformLayout();
            this.Frame6.ResumeLayout(false);
            this.Frame6.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.Frame5.ResumeLayout(false);
            this.Frame5.PerformLayout();
            this.Frame3.ResumeLayout(false);
            this.Frame3.PerformLayout();
            this.Frame2.ResumeLayout(false);
            this.Frame2.PerformLayout();
            this.Frame1.ResumeLayout(false);
            this.Frame1.PerformLayout();
            this.StatusBar1.ResumeLayout(false);
            this.StatusBar1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

		}

		private void InitializeLabel1()
		{
			this.Label1[5] = this._Label1_5;
			this.Label1[4] = this._Label1_4;
			this.Label1[3] = this._Label1_3;
			this.Label1[2] = this._Label1_2;
			this.Label1[1] = this._Label1_1;
			this.Label1[0] = this._Label1_0;
		}

		private void InitializePayOpt()
		{
			this.PayOpt[6] = this._PayOpt_6;
			this.PayOpt[4] = this._PayOpt_4;
			this.PayOpt[3] = this._PayOpt_3;
			this.PayOpt[2] = this._PayOpt_2;
		}

		private void InitializeDisplay()
		{
			this.Display[2] = this._Display_2;
			this.Display[1] = this._Display_1;
		}

		private void InitializeCommand1()
		{
			this.Command1[1] = this._Command1_1;
			this.Command1[0] = this._Command1_0;
		}

		private void InitializeDspOpt()
		{
			this.DspOpt[3] = this._DspOpt_3;
			this.DspOpt[2] = this._DspOpt_2;
			this.DspOpt[1] = this._DspOpt_1;
		}

		private void InitializeText1()
		{
			this.Text1[7] = this._Text1_7;
			this.Text1[8] = this._Text1_8;
			this.Text1[6] = this._Text1_6;
			this.Text1[5] = this._Text1_5;
			this.Text1[4] = this._Text1_4;
			this.Text1[3] = this._Text1_3;
			this.Text1[2] = this._Text1_2;
			this.Text1[1] = this._Text1_1;
		}

		private void InitializeSrtNme()
		{
			this.SrtNme[2] = this._SrtNme_2;
			this.SrtNme[1] = this._SrtNme_1;
		}

		private void InitializeOption1()
		{
			this.Option1[6] = this._Option1_6;
			this.Option1[5] = this._Option1_5;
			this.Option1[4] = this._Option1_4;
			this.Option1[3] = this._Option1_3;
			this.Option1[2] = this._Option1_2;
			this.Option1[1] = this._Option1_1;
		}

		private void InitializeStsChk()
		{
			this.StsChk[3] = this._StsChk_3;
			this.StsChk[2] = this._StsChk_2;
			this.StsChk[1] = this._StsChk_1;
		}

		public ZalriRix.MasterBuilder.CodePort.Controls.VbxCheckBox[] StsChk = new ZalriRix.MasterBuilder.CodePort.Controls.VbxCheckBox[4];
		public System.Windows.Forms.RadioButton[] SrtNme = new System.Windows.Forms.RadioButton[3];
		public System.Windows.Forms.RadioButton[] Option1 = new System.Windows.Forms.RadioButton[7];
		public ZalriRix.MasterBuilder.CodePort.Controls.VbxCheckBox[] PayOpt = new ZalriRix.MasterBuilder.CodePort.Controls.VbxCheckBox[7];
		public System.Windows.Forms.Button[] Command1 = new System.Windows.Forms.Button[2];
		public ZalriRix.MasterBuilder.CodePort.Controls.VbxCheckBox[] Display = new ZalriRix.MasterBuilder.CodePort.Controls.VbxCheckBox[3];
		public System.Windows.Forms.RadioButton[] DspOpt = new System.Windows.Forms.RadioButton[4];
		public ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox[] Text1 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox[9];
		public System.Windows.Forms.Label[] Label1 = new System.Windows.Forms.Label[6];
	}
}
