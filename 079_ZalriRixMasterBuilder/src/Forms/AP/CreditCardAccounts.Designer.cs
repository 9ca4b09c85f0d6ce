using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using ZalriRix.MasterBuilder.CodePort.Controls;

namespace ZalriRix.MasterBuilder.Forms.AP
{
    partial class CreditCardAccounts
    {
        [System.Diagnostics.DebuggerNonUserCode()]
        protected override void Dispose(bool Disposing)
        {
            if (Disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(Disposing);
        }

        //Required by the Windows Form Designer

        private System.ComponentModel.IContainer components;
        public ToolTip ToolTip1;
        public MenuStrip MainMenu1;
        public ToolStripMenuItem Mnu_Save;
        public ToolStripMenuItem Mnu_File;
        public ToolStripMenuItem Mnu_AboutWind;
        public ToolStripMenuItem Menu_Help;
        public StatusStrip StatusBar1;
        private VbxTextBox _Text1_0;
        private VbxTextBox _Text1_1;
        private ToolStripStatusLabel StatuBar1;
        private ToolStripMenuItem Mnu_Edit;
        private ToolStripMenuItem Mnu_Delete;
        private ToolStripSeparator toolStripSeparator1;
        public ToolStripMenuItem Mnu_Exit;
        public MBToolBar mbToolBar1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;

        //NOTE: The following procedure is required by the Windows Form Designer
        //It can be modified using the Windows Form Designer.  
        //Do not modify it using the code editor.
        [System.Diagnostics.DebuggerStepThrough()]
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.ToolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.MainMenu1 = new System.Windows.Forms.MenuStrip();
            this.Mnu_File = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_Save = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.Mnu_Exit = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_Edit = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_Delete = new System.Windows.Forms.ToolStripMenuItem();
            this.Menu_Help = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_AboutWind = new System.Windows.Forms.ToolStripMenuItem();
            this._Text1_0 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Text1_1 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this.StatusBar1 = new System.Windows.Forms.StatusStrip();
            this.StatuBar1 = new System.Windows.Forms.ToolStripStatusLabel();
            this.mbToolBar1 = new ZalriRix.MasterBuilder.CodePort.Controls.MBToolBar();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.MainMenu1.SuspendLayout();
            this.StatusBar1.SuspendLayout();
            this.SuspendLayout();
            // 
            // MainMenu1
            // 
            this.MainMenu1.BackColor = System.Drawing.SystemColors.MenuBar;
            this.MainMenu1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.Mnu_File,
            this.Mnu_Edit,
            this.Menu_Help});
            this.MainMenu1.Location = new System.Drawing.Point(0, 0);
            this.MainMenu1.Name = "MainMenu1";
            this.MainMenu1.Size = new System.Drawing.Size(424, 24);
            this.MainMenu1.TabIndex = 17;
            // 
            // Mnu_File
            // 
            this.Mnu_File.BackColor = System.Drawing.SystemColors.Control;
            this.Mnu_File.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.Mnu_Save,
            this.toolStripSeparator1,
            this.Mnu_Exit});
            this.Mnu_File.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Mnu_File.Name = "Mnu_File";
            this.Mnu_File.Size = new System.Drawing.Size(37, 20);
            this.Mnu_File.Text = "&File";
            // 
            // Mnu_Save
            // 
            this.Mnu_Save.Name = "Mnu_Save";
            this.Mnu_Save.ShortcutKeys = System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.S;
            this.Mnu_Save.Size = new System.Drawing.Size(152, 22);
            this.Mnu_Save.Text = "&Save";
            this.Mnu_Save.Click += new System.EventHandler(this.Mnu_Save_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(149, 6);
            // 
            // Mnu_Exit
            // 
            this.Mnu_Exit.Name = "Mnu_Exit";
            this.Mnu_Exit.Size = new System.Drawing.Size(152, 22);
            this.Mnu_Exit.Text = "E&xit";
            this.Mnu_Exit.Click += new System.EventHandler(this.Mnu_Exit_Click);
            // 
            // Mnu_Edit
            // 
            this.Mnu_Edit.BackColor = System.Drawing.SystemColors.Control;
            this.Mnu_Edit.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.Mnu_Delete});
            this.Mnu_Edit.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Mnu_Edit.Name = "Mnu_Edit";
            this.Mnu_Edit.Size = new System.Drawing.Size(39, 20);
            this.Mnu_Edit.Text = "&Edit";
            // 
            // Mnu_Delete
            // 
            this.Mnu_Delete.Name = "Mnu_Delete";
            this.Mnu_Delete.Size = new System.Drawing.Size(147, 22);
            this.Mnu_Delete.Text = "&Delete Record";
            this.Mnu_Delete.Click += new System.EventHandler(this.Mnu_Delete_Click);
            // 
            // Menu_Help
            // 
            this.Menu_Help.BackColor = System.Drawing.SystemColors.Control;
            this.Menu_Help.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.Mnu_AboutWind});
            this.Menu_Help.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Menu_Help.Name = "Menu_Help";
            this.Menu_Help.Size = new System.Drawing.Size(44, 20);
            this.Menu_Help.Text = "&Help";
            // 
            // Mnu_AboutWind
            // 
            this.Mnu_AboutWind.Name = "Mnu_AboutWind";
            this.Mnu_AboutWind.ShortcutKeys = System.Windows.Forms.Keys.F1;
            this.Mnu_AboutWind.Size = new System.Drawing.Size(195, 22);
            this.Mnu_AboutWind.Text = "&About this Window";
            this.Mnu_AboutWind.Click += new System.EventHandler(this.Mnu_AboutWind_Click);
            // 
            // _Text1_0
            // 
            this._Text1_0.AcceptsReturn = true;
            this._Text1_0.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_0.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_0.DataChanged = true;
            this._Text1_0.DataField = "lgrsub.recnum";
            this._Text1_0.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_0.HasChangeHistory = false;
            this._Text1_0.HideCaret = false;
            this._Text1_0.IsGridTextBox = false;
            this._Text1_0.KillF7Default = false;
            this._Text1_0.Location = new System.Drawing.Point(191, 77);
            this._Text1_0.MaxLength = 0;
            this._Text1_0.Name = "_Text1_0";
            this._Text1_0.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_0.SelectTextOnEnter = true;
            this._Text1_0.Size = new System.Drawing.Size(150, 23);
            this._Text1_0.SuppressMessages = false;
            this._Text1_0.SuppressSelectOnFocus = false;
            this._Text1_0.TabIndex = 0;
            this._Text1_0.Tag = "ND";
            this._Text1_0.Text = "recnum ";
            this._Text1_0.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_0.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_0.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_0.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_0.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // _Text1_1
            // 
            this._Text1_1.AcceptsReturn = true;
            this._Text1_1.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_1.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_1.DataChanged = true;
            this._Text1_1.DataField = "lgrsub.shtnme";
            this._Text1_1.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_1.HasChangeHistory = false;
            this._Text1_1.HideCaret = false;
            this._Text1_1.IsGridTextBox = false;
            this._Text1_1.KillF7Default = false;
            this._Text1_1.Location = new System.Drawing.Point(191, 104);
            this._Text1_1.MaxLength = 0;
            this._Text1_1.Name = "_Text1_1";
            this._Text1_1.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_1.SelectTextOnEnter = true;
            this._Text1_1.Size = new System.Drawing.Size(150, 23);
            this._Text1_1.SuppressMessages = false;
            this._Text1_1.SuppressSelectOnFocus = false;
            this._Text1_1.TabIndex = 1;
            this._Text1_1.Tag = "ND";
            this._Text1_1.Text = "Short Name";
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
            this.StatusBar1.Location = new System.Drawing.Point(0, 155);
            this.StatusBar1.Name = "StatusBar1";
            this.StatusBar1.Size = new System.Drawing.Size(424, 22);
            this.StatusBar1.SizingGrip = false;
            this.StatusBar1.TabIndex = 54;
            // 
            // StatuBar1
            // 
            this.StatuBar1.Name = "StatuBar1";
            this.StatuBar1.Size = new System.Drawing.Size(409, 17);
            this.StatuBar1.Spring = true;
            this.StatuBar1.Text = "toolStripStatusLabel1";
            this.StatuBar1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // mbToolBar1
            // 
            this.mbToolBar1.BackColor = System.Drawing.SystemColors.MenuBar;
            this.mbToolBar1.Dock = System.Windows.Forms.DockStyle.Top;
            this.mbToolBar1.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.mbToolBar1.Location = new System.Drawing.Point(0, 24);
            this.mbToolBar1.Name = "mbToolBar1";
            this.mbToolBar1.Size = new System.Drawing.Size(424, 27);
            this.mbToolBar1.TabIndex = 55;
            this.mbToolBar1.TabStop = false;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.ForeColor = System.Drawing.SystemColors.WindowText;
            this.label1.Location = new System.Drawing.Point(65, 81);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(123, 15);
            this.label1.TabIndex = 56;
            this.label1.Text = "* Credit Card Account";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.ForeColor = System.Drawing.SystemColors.WindowText;
            this.label2.Location = new System.Drawing.Point(113, 107);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(75, 15);
            this.label2.TabIndex = 57;
            this.label2.Text = "* Description";
            // 
            // CreditCardAccounts
            // 
            this.BackColor = System.Drawing.SystemColors.Control;
            this.ClientSize = new System.Drawing.Size(424, 177);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.mbToolBar1);
            this.Controls.Add(this.StatusBar1);
            this.Controls.Add(this.MainMenu1);
            this.Controls.Add(this._Text1_1);
            this.Controls.Add(this._Text1_0);
            this.Cursor = System.Windows.Forms.Cursors.Default;
            this.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.HelpContextID = 18009;
            this.Icon = global::ZalriRix.MasterBuilder.Properties.Resources.ProductIcon;
            this.Location = new System.Drawing.Point(10, 36);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CreditCardAccounts";
            this.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.Text = "Add Credit Card";
            this.Closed += new System.EventHandler(this.CreditCardAccounts_Closed);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.CreditCardAccounts_FormClosing);
            this.Load += new System.EventHandler(this.CreditCardAccounts_Load);
            this.Shown += new System.EventHandler(this.CreditCardAccounts_Shown);
            this.MainMenu1.ResumeLayout(false);
            this.MainMenu1.PerformLayout();
            this.StatusBar1.ResumeLayout(false);
            this.StatusBar1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

    }
}
