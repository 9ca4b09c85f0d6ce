using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
namespace ZalriRix.MasterBuilder.Forms.Common
{
    partial class CheckPrintingVariables
    {
        private System.ComponentModel.IContainer components;
        public System.Windows.Forms.ToolTip ToolTip1;
        public System.Windows.Forms.ToolStripMenuItem Mnu_Print;
        public System.Windows.Forms.ToolStripMenuItem Mnu_File;
        public System.Windows.Forms.ToolStripMenuItem Mnu_Period;
        public System.Windows.Forms.ToolStripMenuItem Mnu_Edit;
        public System.Windows.Forms.MenuStrip MainMenu1;
        public ZalriRix.MasterBuilder.CodePort.Controls.VbxCheckBox[] Check1 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxCheckBox[2];
        public System.Windows.Forms.Button[] Command1 = new System.Windows.Forms.Button[2];
        public ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox[] Text1 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox[6];
        public System.Windows.Forms.Button Command2;
        private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_4;
        private ZalriRix.MasterBuilder.CodePort.Controls.VbxCheckBox _Check1_1;
        public System.Windows.Forms.Button Command3;
        private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_5;
        public System.Windows.Forms.Button Btn_Wnd3;
        private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_3;
        private System.Windows.Forms.Button _Command1_1;
        private System.Windows.Forms.Button _Command1_0;
        private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_2;
        private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_1;
        public System.Windows.Forms.StatusStrip StatusBar1;
        private System.Windows.Forms.ToolStripStatusLabel StatuBar1;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        public System.Windows.Forms.ToolStripMenuItem Mnu_Exit;
        public ZalriRix.MasterBuilder.CodePort.Controls.MBToolBar mbToolBar1;
        private System.Windows.Forms.Panel pnlBottom;
        private System.Windows.Forms.Panel pnlGeneralCheckingAccount;
        private System.Windows.Forms.Panel pnlPayrollCheckingAccount;
        private System.Windows.Forms.Panel pnlVoucherClearingAccount;
		#region VB.Net Form Designer Generated Components

        public System.Windows.Forms.Button Btn_Wnd2;

        [System.Diagnostics.DebuggerNonUserCode()]
        protected override void Dispose(bool Disposing)
        {
            if (Disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(Disposing);
        }

        [System.Diagnostics.DebuggerStepThrough()]
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CheckPrintingVariables));
            this.ToolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.Command2 = new System.Windows.Forms.Button();
            this.Command3 = new System.Windows.Forms.Button();
            this.Btn_Wnd3 = new System.Windows.Forms.Button();
            this.Btn_Wnd2 = new System.Windows.Forms.Button();
            this.MainMenu1 = new System.Windows.Forms.MenuStrip();
            this.Mnu_File = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_Print = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.Mnu_Exit = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_Edit = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_Period = new System.Windows.Forms.ToolStripMenuItem();
            this._Text1_4 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Check1_1 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxCheckBox();
            this._Text1_5 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Text1_3 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Command1_1 = new System.Windows.Forms.Button();
            this._Command1_0 = new System.Windows.Forms.Button();
            this._Text1_2 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Text1_1 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this.StatusBar1 = new System.Windows.Forms.StatusStrip();
            this.StatuBar1 = new System.Windows.Forms.ToolStripStatusLabel();
            this.mbToolBar1 = new ZalriRix.MasterBuilder.CodePort.Controls.MBToolBar();
            this.pnlBottom = new System.Windows.Forms.Panel();
            this.pnlGeneralCheckingAccount = new System.Windows.Forms.Panel();
            this.pnlPayrollCheckingAccount = new System.Windows.Forms.Panel();
            this.pnlVoucherClearingAccount = new System.Windows.Forms.Panel();
            this.MainMenu1.SuspendLayout();
            this.StatusBar1.SuspendLayout();
            this.pnlBottom.SuspendLayout();
            this.pnlGeneralCheckingAccount.SuspendLayout();
            this.pnlPayrollCheckingAccount.SuspendLayout();
            this.pnlVoucherClearingAccount.SuspendLayout();
            this.SuspendLayout();
            // 
            // Command2
            // 
            this.Command2.BackColor = System.Drawing.SystemColors.Control;
            this.Command2.Cursor = System.Windows.Forms.Cursors.Default;
            this.Command2.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
            this.Command2.FlatAppearance.BorderSize = 0;
            this.Command2.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.MenuBar;
            this.Command2.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.MenuBar;
            this.Command2.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.Command2.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Command2.Image = ((System.Drawing.Image)(resources.GetObject("Command2.Image")));
            this.Command2.Location = new System.Drawing.Point(390, 0);
            this.Command2.Name = "Command2";
            this.Command2.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.Command2.Size = new System.Drawing.Size(20, 23);
            this.Command2.TabIndex = 16;
            this.Command2.TabStop = false;
            this.Command2.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.Command2.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.ToolTip1.SetToolTip(this.Command2, "Display lookup window");
            this.Command2.UseVisualStyleBackColor = false;
            this.Command2.Click += new System.EventHandler(this.Command2_Click);
            this.Command2.MouseEnter += new System.EventHandler(this.Btn_Wnd_MouseEnter);
            this.Command2.MouseLeave += new System.EventHandler(this.Btn_Wnd_MouseLeave);
            // 
            // Command3
            // 
            this.Command3.BackColor = System.Drawing.SystemColors.Control;
            this.Command3.Cursor = System.Windows.Forms.Cursors.Default;
            this.Command3.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
            this.Command3.FlatAppearance.BorderSize = 0;
            this.Command3.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.MenuBar;
            this.Command3.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.MenuBar;
            this.Command3.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.Command3.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Command3.Image = ((System.Drawing.Image)(resources.GetObject("Command3.Image")));
            this.Command3.Location = new System.Drawing.Point(390, 0);
            this.Command3.Name = "Command3";
            this.Command3.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.Command3.Size = new System.Drawing.Size(20, 23);
            this.Command3.TabIndex = 13;
            this.Command3.TabStop = false;
            this.Command3.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.Command3.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.ToolTip1.SetToolTip(this.Command3, "Display lookup window");
            this.Command3.UseVisualStyleBackColor = false;
            this.Command3.Click += new System.EventHandler(this.Command3_Click);
            this.Command3.MouseEnter += new System.EventHandler(this.Btn_Wnd_MouseEnter);
            this.Command3.MouseLeave += new System.EventHandler(this.Btn_Wnd_MouseLeave);
            // 
            // Btn_Wnd3
            // 
            this.Btn_Wnd3.BackColor = System.Drawing.SystemColors.Control;
            this.Btn_Wnd3.Cursor = System.Windows.Forms.Cursors.Default;
            this.Btn_Wnd3.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
            this.Btn_Wnd3.FlatAppearance.BorderSize = 0;
            this.Btn_Wnd3.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.MenuBar;
            this.Btn_Wnd3.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.MenuBar;
            this.Btn_Wnd3.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.Btn_Wnd3.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Btn_Wnd3.Image = ((System.Drawing.Image)(resources.GetObject("Btn_Wnd3.Image")));
            this.Btn_Wnd3.Location = new System.Drawing.Point(390, 0);
            this.Btn_Wnd3.Name = "Btn_Wnd3";
            this.Btn_Wnd3.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.Btn_Wnd3.Size = new System.Drawing.Size(20, 23);
            this.Btn_Wnd3.TabIndex = 9;
            this.Btn_Wnd3.TabStop = false;
            this.Btn_Wnd3.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.Btn_Wnd3.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.ToolTip1.SetToolTip(this.Btn_Wnd3, "Display lookup window");
            this.Btn_Wnd3.UseVisualStyleBackColor = false;
            this.Btn_Wnd3.Click += new System.EventHandler(this.Btn_Wnd3_Click);
            this.Btn_Wnd3.MouseEnter += new System.EventHandler(this.Btn_Wnd_MouseEnter);
            this.Btn_Wnd3.MouseLeave += new System.EventHandler(this.Btn_Wnd_MouseLeave);
            // 
            // Btn_Wnd2
            // 
            this.Btn_Wnd2.BackColor = System.Drawing.SystemColors.Control;
            this.Btn_Wnd2.Cursor = System.Windows.Forms.Cursors.Default;
            this.Btn_Wnd2.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
            this.Btn_Wnd2.FlatAppearance.BorderSize = 0;
            this.Btn_Wnd2.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.MenuBar;
            this.Btn_Wnd2.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.MenuBar;
            this.Btn_Wnd2.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.Btn_Wnd2.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Btn_Wnd2.Image = ((System.Drawing.Image)(resources.GetObject("Btn_Wnd2.Image")));
            this.Btn_Wnd2.Location = new System.Drawing.Point(390, 27);
            this.Btn_Wnd2.Name = "Btn_Wnd2";
            this.Btn_Wnd2.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.Btn_Wnd2.Size = new System.Drawing.Size(20, 23);
            this.Btn_Wnd2.TabIndex = 10;
            this.Btn_Wnd2.TabStop = false;
            this.Btn_Wnd2.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.Btn_Wnd2.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.ToolTip1.SetToolTip(this.Btn_Wnd2, "Display calendar");
            this.Btn_Wnd2.UseVisualStyleBackColor = false;
            this.Btn_Wnd2.Click += new System.EventHandler(this.Btn_Wnd2_Click);
            this.Btn_Wnd2.MouseEnter += new System.EventHandler(this.Btn_Wnd_MouseEnter);
            this.Btn_Wnd2.MouseLeave += new System.EventHandler(this.Btn_Wnd_MouseLeave);
            // 
            // MainMenu1
            // 
            this.MainMenu1.AutoSize = false;
            this.MainMenu1.BackColor = System.Drawing.SystemColors.MenuBar;
            this.MainMenu1.Dock = System.Windows.Forms.DockStyle.None;
            this.MainMenu1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
                this.Mnu_File,
                this.Mnu_Edit});
            this.MainMenu1.Location = new System.Drawing.Point(0, 0);
            this.MainMenu1.Name = "MainMenu1";
            this.MainMenu1.Size = new System.Drawing.Size(162, 27);
            this.MainMenu1.TabIndex = 18;
            // 
            // Mnu_File
            // 
            this.Mnu_File.BackColor = System.Drawing.SystemColors.Control;
            this.Mnu_File.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
                this.Mnu_Print,
                this.toolStripSeparator1,
                this.Mnu_Exit});
            this.Mnu_File.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Mnu_File.Name = "Mnu_File";
            this.Mnu_File.Size = new System.Drawing.Size(37, 23);
            this.Mnu_File.Text = "&File";
            // 
            // Mnu_Print
            // 
            this.Mnu_Print.Name = "Mnu_Print";
            this.Mnu_Print.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.P)));
            this.Mnu_Print.Size = new System.Drawing.Size(140, 22);
            this.Mnu_Print.Text = "&Print";
            this.Mnu_Print.Click += new System.EventHandler(this.Mnu_Print_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(137, 6);
            // 
            // Mnu_Exit
            // 
            this.Mnu_Exit.Name = "Mnu_Exit";
            this.Mnu_Exit.Size = new System.Drawing.Size(140, 22);
            this.Mnu_Exit.Text = "E&xit";
            this.Mnu_Exit.Click += new System.EventHandler(this.Mnu_Exit_Click);
            // 
            // Mnu_Edit
            // 
            this.Mnu_Edit.BackColor = System.Drawing.SystemColors.Control;
            this.Mnu_Edit.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
                this.Mnu_Period});
            this.Mnu_Edit.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Mnu_Edit.Name = "Mnu_Edit";
            this.Mnu_Edit.Size = new System.Drawing.Size(39, 23);
            this.Mnu_Edit.Text = "&Edit";
            // 
            // Mnu_Period
            // 
            this.Mnu_Period.Name = "Mnu_Period";
            this.Mnu_Period.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.M)));
            this.Mnu_Period.Size = new System.Drawing.Size(153, 22);
            this.Mnu_Period.Text = "P&eriod";
            this.Mnu_Period.Click += new System.EventHandler(this.Mnu_Period_Click);
            // 
            // _Text1_4
            // 
            this._Text1_4.AcceptsReturn = true;
            this._Text1_4.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_4.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_4.DataChanged = false;
            this._Text1_4.DataField = "mscfld.chkpyr";
            this._Text1_4.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_4.HasChangeHistory = false;
            this._Text1_4.HasSecurity = false;
            this._Text1_4.HideCaret = false;
            this._Text1_4.IsGridTextBox = false;
            this._Text1_4.KillF7Default = false;
            this._Text1_4.Location = new System.Drawing.Point(189, 0);
            this._Text1_4.MaxLength = 0;
            this._Text1_4.Name = "_Text1_4";
            this._Text1_4.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_4.SelectTextOnEnter = true;
            this._Text1_4.Size = new System.Drawing.Size(200, 23);
            this._Text1_4.SuppressMessages = false;
            this._Text1_4.SuppressSelectOnFocus = false;
            this._Text1_4.TabIndex = 2;
            this._Text1_4.Tag = "";
            this._Text1_4.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_4.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_4.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_4.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_4.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // _Check1_1
            // 
            this._Check1_1.AutoSize = true;
            this._Check1_1.BackColor = System.Drawing.SystemColors.Control;
            this._Check1_1.Cursor = System.Windows.Forms.Cursors.Default;
            this._Check1_1.DataChanged = false;
            this._Check1_1.DataField = "mscfld.upd109";
            this._Check1_1.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Check1_1.HasChangeHistory = false;
            this._Check1_1.HasSecurity = false;
            this._Check1_1.Location = new System.Drawing.Point(189, 56);
            this._Check1_1.Name = "_Check1_1";
            this._Check1_1.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Check1_1.Size = new System.Drawing.Size(140, 19);
            this._Check1_1.TabIndex = 6;
            this._Check1_1.TabStop = false;
            this._Check1_1.Tag = "ND";
            this._Check1_1.Text = "Update 1099 balances";
            this._Check1_1.UseVisualStyleBackColor = false;
            this._Check1_1.Visible = false;
            this._Check1_1.Enter += new System.EventHandler(this.Check1_Enter);
            this._Check1_1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Check1_KeyDown);
            this._Check1_1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Check1_KeyPress);
            // 
            // _Text1_5
            // 
            this._Text1_5.AcceptsReturn = true;
            this._Text1_5.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_5.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_5.DataChanged = false;
            this._Text1_5.DataField = "mscfld.vchact";
            this._Text1_5.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_5.HasChangeHistory = false;
            this._Text1_5.HasSecurity = false;
            this._Text1_5.HideCaret = false;
            this._Text1_5.IsGridTextBox = false;
            this._Text1_5.KillF7Default = false;
            this._Text1_5.Location = new System.Drawing.Point(189, 0);
            this._Text1_5.MaxLength = 0;
            this._Text1_5.Name = "_Text1_5";
            this._Text1_5.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_5.SelectTextOnEnter = true;
            this._Text1_5.Size = new System.Drawing.Size(200, 23);
            this._Text1_5.SuppressMessages = false;
            this._Text1_5.SuppressSelectOnFocus = false;
            this._Text1_5.TabIndex = 1;
            this._Text1_5.Tag = "";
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
            this._Text1_3.DataField = "mscfld.chkgnl";
            this._Text1_3.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_3.HasChangeHistory = false;
            this._Text1_3.HasSecurity = false;
            this._Text1_3.HideCaret = false;
            this._Text1_3.IsGridTextBox = false;
            this._Text1_3.KillF7Default = false;
            this._Text1_3.Location = new System.Drawing.Point(189, 0);
            this._Text1_3.MaxLength = 0;
            this._Text1_3.Name = "_Text1_3";
            this._Text1_3.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_3.SelectTextOnEnter = true;
            this._Text1_3.Size = new System.Drawing.Size(200, 23);
            this._Text1_3.SuppressMessages = false;
            this._Text1_3.SuppressSelectOnFocus = false;
            this._Text1_3.TabIndex = 3;
            this._Text1_3.Tag = "";
            this._Text1_3.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_3.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_3.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_3.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_3.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // _Command1_1
            // 
            this._Command1_1.BackColor = System.Drawing.SystemColors.Control;
            this._Command1_1.Cursor = System.Windows.Forms.Cursors.Default;
            this._Command1_1.ForeColor = System.Drawing.SystemColors.ControlText;
            this._Command1_1.Location = new System.Drawing.Point(357, 97);
            this._Command1_1.Name = "_Command1_1";
            this._Command1_1.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Command1_1.Size = new System.Drawing.Size(78, 25);
            this._Command1_1.TabIndex = 8;
            this._Command1_1.Text = "Cancel";
            this._Command1_1.UseVisualStyleBackColor = true;
            this._Command1_1.Click += new System.EventHandler(this.Command1_Click);
            // 
            // _Command1_0
            // 
            this._Command1_0.BackColor = System.Drawing.SystemColors.Control;
            this._Command1_0.Cursor = System.Windows.Forms.Cursors.Default;
            this._Command1_0.ForeColor = System.Drawing.SystemColors.ControlText;
            this._Command1_0.Location = new System.Drawing.Point(233, 97);
            this._Command1_0.Name = "_Command1_0";
            this._Command1_0.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Command1_0.Size = new System.Drawing.Size(120, 25);
            this._Command1_0.TabIndex = 7;
            this._Command1_0.Text = "Preview vouchers";
            this._Command1_0.UseVisualStyleBackColor = true;
            this._Command1_0.Click += new System.EventHandler(this.Command1_Click);
            // 
            // _Text1_2
            // 
            this._Text1_2.AcceptsReturn = true;
            this._Text1_2.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_2.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_2.DataChanged = false;
            this._Text1_2.DataField = "mscfld.chkdte";
            this._Text1_2.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_2.HasChangeHistory = false;
            this._Text1_2.HasSecurity = false;
            this._Text1_2.HideCaret = false;
            this._Text1_2.IsGridTextBox = false;
            this._Text1_2.KillF7Default = false;
            this._Text1_2.Location = new System.Drawing.Point(189, 27);
            this._Text1_2.MaxLength = 0;
            this._Text1_2.Name = "_Text1_2";
            this._Text1_2.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_2.SelectTextOnEnter = true;
            this._Text1_2.Size = new System.Drawing.Size(200, 23);
            this._Text1_2.SuppressMessages = false;
            this._Text1_2.SuppressSelectOnFocus = false;
            this._Text1_2.TabIndex = 5;
            this._Text1_2.Tag = "";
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
            this._Text1_1.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_1.DataChanged = false;
            this._Text1_1.DataField = "mscfld.chknbr";
            this._Text1_1.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_1.HasChangeHistory = false;
            this._Text1_1.HasSecurity = false;
            this._Text1_1.HideCaret = false;
            this._Text1_1.IsGridTextBox = false;
            this._Text1_1.KillF7Default = false;
            this._Text1_1.Location = new System.Drawing.Point(189, 0);
            this._Text1_1.MaxLength = 0;
            this._Text1_1.Name = "_Text1_1";
            this._Text1_1.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_1.SelectTextOnEnter = true;
            this._Text1_1.Size = new System.Drawing.Size(200, 23);
            this._Text1_1.SuppressMessages = false;
            this._Text1_1.SuppressSelectOnFocus = false;
            this._Text1_1.TabIndex = 4;
            this._Text1_1.Tag = "";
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
                this.StatuBar1});
            this.StatusBar1.Location = new System.Drawing.Point(0, 266);
            this.StatusBar1.Name = "StatusBar1";
            this.StatusBar1.Size = new System.Drawing.Size(447, 22);
            this.StatusBar1.SizingGrip = false;
            this.StatusBar1.TabIndex = 54;
            // 
            // StatuBar1
            // 
            this.StatuBar1.Name = "StatuBar1";
            this.StatuBar1.Size = new System.Drawing.Size(432, 17);
            this.StatuBar1.Spring = true;
            this.StatuBar1.Text = "toolStripStatusLabel1";
            this.StatuBar1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // mbToolBar1
            // 
            this.mbToolBar1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.mbToolBar1.BackColor = System.Drawing.SystemColors.MenuBar;
            this.mbToolBar1.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.mbToolBar1.Location = new System.Drawing.Point(179, 0);
            this.mbToolBar1.Name = "mbToolBar1";
            this.mbToolBar1.Size = new System.Drawing.Size(268, 27);
            this.mbToolBar1.TabIndex = 55;
            this.mbToolBar1.TabStop = false;
            // 
            // pnlBottom
            // 
            this.pnlBottom.Controls.Add(this.Btn_Wnd2);
            this.pnlBottom.Controls.Add(this._Text1_1);
            this.pnlBottom.Controls.Add(this._Text1_2);
            this.pnlBottom.Controls.Add(this._Command1_0);
            this.pnlBottom.Controls.Add(this._Check1_1);
            this.pnlBottom.Controls.Add(this._Command1_1);
            this.pnlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlBottom.Location = new System.Drawing.Point(0, 131);
            this.pnlBottom.Name = "pnlBottom";
            this.pnlBottom.Size = new System.Drawing.Size(447, 135);
            this.pnlBottom.TabIndex = 3;
            // 
            // pnlGeneralCheckingAccount
            // 
            this.pnlGeneralCheckingAccount.Controls.Add(this._Text1_3);
            this.pnlGeneralCheckingAccount.Controls.Add(this.Btn_Wnd3);
            this.pnlGeneralCheckingAccount.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlGeneralCheckingAccount.Location = new System.Drawing.Point(0, 104);
            this.pnlGeneralCheckingAccount.Name = "pnlGeneralCheckingAccount";
            this.pnlGeneralCheckingAccount.Size = new System.Drawing.Size(447, 27);
            this.pnlGeneralCheckingAccount.TabIndex = 2;
            // 
            // pnlPayrollCheckingAccount
            // 
            this.pnlPayrollCheckingAccount.Controls.Add(this._Text1_4);
            this.pnlPayrollCheckingAccount.Controls.Add(this.Command2);
            this.pnlPayrollCheckingAccount.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlPayrollCheckingAccount.Location = new System.Drawing.Point(0, 77);
            this.pnlPayrollCheckingAccount.Name = "pnlPayrollCheckingAccount";
            this.pnlPayrollCheckingAccount.Size = new System.Drawing.Size(447, 27);
            this.pnlPayrollCheckingAccount.TabIndex = 1;
            // 
            // pnlVoucherClearingAccount
            // 
            this.pnlVoucherClearingAccount.Controls.Add(this._Text1_5);
            this.pnlVoucherClearingAccount.Controls.Add(this.Command3);
            this.pnlVoucherClearingAccount.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlVoucherClearingAccount.Location = new System.Drawing.Point(0, 50);
            this.pnlVoucherClearingAccount.Name = "pnlVoucherClearingAccount";
            this.pnlVoucherClearingAccount.Size = new System.Drawing.Size(447, 27);
            this.pnlVoucherClearingAccount.TabIndex = 0;
            // 
            // CheckPrintingVariables
            // 
            this.BackColor = System.Drawing.SystemColors.Control;
            this.ClientSize = new System.Drawing.Size(447, 288);
            this.Controls.Add(this.pnlVoucherClearingAccount);
            this.Controls.Add(this.pnlPayrollCheckingAccount);
            this.Controls.Add(this.pnlGeneralCheckingAccount);
            this.Controls.Add(this.pnlBottom);
            this.Controls.Add(this.mbToolBar1);
            this.Controls.Add(this.StatusBar1);
            this.Controls.Add(this.MainMenu1);
            this.Cursor = System.Windows.Forms.Cursors.Default;
            this.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ZalriRix.MasterBuilder.Properties.Resources.ProductIcon;
            this.Location = new System.Drawing.Point(3, 41);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CheckPrintingVariables";
            this.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Check Printing ";
            this.Activated += new System.EventHandler(this.CheckPrintingVariables_Activated);
            this.Closed += new System.EventHandler(this.CheckPrintingVariables_Closed);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.CheckPrintingVariables_FormClosing);
            this.Load += new System.EventHandler(this.CheckPrintingVariables_Load);
            this.Shown += new System.EventHandler(this.CheckPrintingVariables_Shown);
            this.MainMenu1.ResumeLayout(false);
            this.MainMenu1.PerformLayout();
            this.StatusBar1.ResumeLayout(false);
            this.StatusBar1.PerformLayout();
            this.pnlBottom.ResumeLayout(false);
            this.pnlBottom.PerformLayout();
            this.pnlGeneralCheckingAccount.ResumeLayout(false);
            this.pnlGeneralCheckingAccount.PerformLayout();
            this.pnlPayrollCheckingAccount.ResumeLayout(false);
            this.pnlPayrollCheckingAccount.PerformLayout();
            this.pnlVoucherClearingAccount.ResumeLayout(false);
            this.pnlVoucherClearingAccount.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private void InitializeCommand1()
        {
            this.Command1[1] = _Command1_1;
            this.Command1[0] = _Command1_0;
        }

        private void InitializeCheck1()
        {
            this.Check1[1] = _Check1_1;
        }

        private void InitializeText1()
        {
            this.Text1[4] = _Text1_4;
            this.Text1[5] = _Text1_5;
            this.Text1[3] = _Text1_3;
            this.Text1[2] = _Text1_2;
            this.Text1[1] = _Text1_1;
        }
		#endregion
    }
}
