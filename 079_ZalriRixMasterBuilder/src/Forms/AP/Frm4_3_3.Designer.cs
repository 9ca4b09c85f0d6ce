using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using NorveTor.SQL;
using NorveTor.SQL.Exceptions;
using NorveTor.SQL.Fetching;
using ZalriRix.DataAccess;
using ZalriRix.DataAccess.Enums;
using ZalriRix.HelpViewer;
using ZalriRix.MasterBuilder;
using ZalriRix.MasterBuilder.AppInit;
using ZalriRix.MasterBuilder.CodePort;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.Common;
using ZalriRix.MasterBuilder.Forms.Common;
using ZalriRix.MasterBuilder.IO;
using ZalriRix.MasterBuilder.Netbase;
using ZalriRix.MasterBuilder.Posting;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.MasterBuilder.UserMessages;
using ZalriRix.MiscBusObj.Syscom;
using ZalriRix.Messaging;
using ZalriRix.StringUtilities;
using ZalriRix.BusinessLogic;

namespace ZalriRix.MasterBuilder.Forms.AP
{
    partial class Frm4_3_3 : VbxForm
    {
        #region Protected 

        [DebuggerNonUserCode()]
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

        #endregion Protected 

        #region Public 

        #region Private 

        private static Frm4_3_3 m_vb6FormDefInstance;
        private static bool m_InitializingDefInstance;

        public Frm4_3_3()
        {
            if (m_vb6FormDefInstance is null)
            {
                if (m_InitializingDefInstance)
                {
                    m_vb6FormDefInstance = this;
                }
                else
                {
                    try
                    {
                        // For the start-up form, the first instance created is the default instance.
                        if (System.Reflection.Assembly.GetExecutingAssembly().EntryPoint.DeclaringType == this.GetType())
                        {
                            m_vb6FormDefInstance = this;
                        }
                    }
                    catch (Exception exc)
                    {
                        Sage.Diagnostics.Log.Exception(exc, "", "");
                    }
                }
            }
            InitializeComponent();
            InitializeLabel1();
            InitializeCommand1();
            InitializeText1();
        }

        public Label[] Label1 = new Label[5];
        public Button[] Command1 = new Button[3];
        public VbxTextBox[] Text1 = new VbxTextBox[3];

        public static Frm4_3_3 DefInstance
        {
            get
            {
                if (m_vb6FormDefInstance is null || m_vb6FormDefInstance.IsDisposed)
                {
                    m_InitializingDefInstance = true;
                    m_vb6FormDefInstance = new Frm4_3_3();
                    m_InitializingDefInstance = false;
                    m_vb6FormDefInstance.mHasDefInstance = true;
                }
                return m_vb6FormDefInstance;
            }

            set
            {
                m_vb6FormDefInstance = value;
            }
        }

        public string DirDepFileFullPath = string.Empty;

        private string formBasicCaption = string.Empty;

        #endregion Private 

        #region Undesigner support code where used to update Form Properties 

        private System.ComponentModel.IContainer components;
        public System.Windows.Forms.ToolTip ToolTip1;
        public System.Windows.Forms.ToolStripMenuItem Mnu_File;
        public System.Windows.Forms.ToolStripMenuItem Mnu_Options;
        public System.Windows.Forms.ToolStripMenuItem Mnu_Topics;
        public System.Windows.Forms.ToolStripMenuItem Mnu_Help;
        public System.Windows.Forms.MenuStrip MainMenu1;
        private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_2;
        private System.Windows.Forms.Button _Command1_1;
        private System.Windows.Forms.Button _Command1_0;
        private System.Windows.Forms.Label _Label1_2;
        public System.Windows.Forms.StatusStrip StatusBar1;
        private System.Windows.Forms.ToolStripStatusLabel StatuBar1;
        private System.Windows.Forms.ToolStripMenuItem reprintDirectDepositReportToolStripMenuItem;
        public System.Windows.Forms.ToolStripMenuItem Mnu_Exit;
        private System.Windows.Forms.Label _Label1_4;
        private System.Windows.Forms.ToolStripMenuItem reprintDirectDepositReceiptsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem Mnu_View;
        private System.Windows.Forms.ToolStripMenuItem Mnu_ViewSecurity;

        [DebuggerStepThrough()]
        private void InitializeComponent()
        {
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(Frm4_3_3));
            this.components = new System.ComponentModel.Container();
            this.ToolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.MainMenu1 = new System.Windows.Forms.MenuStrip();
            this.Mnu_File = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_Exit = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_View = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_ViewSecurity = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_Options = new System.Windows.Forms.ToolStripMenuItem();
            this.reprintDirectDepositReportToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.reprintDirectDepositReceiptsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_Help = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_Topics = new System.Windows.Forms.ToolStripMenuItem();
            this._Text1_2 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Command1_1 = new System.Windows.Forms.Button();
            this._Command1_0 = new System.Windows.Forms.Button();
            this._Label1_2 = new System.Windows.Forms.Label();
            this.StatusBar1 = new System.Windows.Forms.StatusStrip();
            this.StatuBar1 = new System.Windows.Forms.ToolStripStatusLabel();
            this._Label1_4 = new System.Windows.Forms.Label();
            this.MainMenu1.SuspendLayout();
            this.StatusBar1.SuspendLayout();
            this.SuspendLayout();
            // 
            // MainMenu1
            // 
            this.MainMenu1.BackColor = System.Drawing.SystemColors.MenuBar;
            this.MainMenu1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.Mnu_File,
            this.Mnu_View,
            this.Mnu_Options,
            this.Mnu_Help});
            this.MainMenu1.Location = new System.Drawing.Point(0, 0);
            this.MainMenu1.Name = "MainMenu1";
            this.MainMenu1.Size = new System.Drawing.Size(394, 24);
            this.MainMenu1.TabIndex = 11;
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
            this.Mnu_Options.BackColor = System.Drawing.SystemColors.Control;
            this.Mnu_Options.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.reprintDirectDepositReportToolStripMenuItem,
            this.reprintDirectDepositReceiptsToolStripMenuItem});
            this.Mnu_Options.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Mnu_Options.Name = "Mnu_Options";
            this.Mnu_Options.Size = new System.Drawing.Size(61, 20);
            this.Mnu_Options.Text = "&Options";
            // 
            // reprintDirectDepositReportToolStripMenuItem
            // 
            this.reprintDirectDepositReportToolStripMenuItem.Name = "reprintDirectDepositReportToolStripMenuItem";
            this.reprintDirectDepositReportToolStripMenuItem.Size = new System.Drawing.Size(283, 22);
            this.reprintDirectDepositReportToolStripMenuItem.Tag = "mscfld.43300a";
            this.reprintDirectDepositReportToolStripMenuItem.Text = "&Print ACH Payment File Report";
            this.reprintDirectDepositReportToolStripMenuItem.Click += new System.EventHandler(this.reprintDirectDepositReportToolStripMenuItem_Click);
            // 
            // reprintDirectDepositReceiptsToolStripMenuItem
            // 
            this.reprintDirectDepositReceiptsToolStripMenuItem.Name = "reprintDirectDepositReceiptsToolStripMenuItem";
            this.reprintDirectDepositReceiptsToolStripMenuItem.Size = new System.Drawing.Size(283, 22);
            this.reprintDirectDepositReceiptsToolStripMenuItem.Tag = "mscfld.43300b";
            this.reprintDirectDepositReceiptsToolStripMenuItem.Text = "&Reprint or Email ACH Payment Receipts";
            this.reprintDirectDepositReceiptsToolStripMenuItem.Click += new System.EventHandler(this.reprintDirectDepositReceiptsToolStripMenuItem_Click);
            // 
            // Mnu_Help
            // 
            this.Mnu_Help.BackColor = System.Drawing.SystemColors.Control;
            this.Mnu_Help.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.Mnu_Topics});
            this.Mnu_Help.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Mnu_Help.Name = "Mnu_Help";
            this.Mnu_Help.Size = new System.Drawing.Size(44, 20);
            this.Mnu_Help.Text = "&Help";
            // 
            // Mnu_Topics
            // 
            this.Mnu_Topics.Name = "Mnu_Topics";
            this.Mnu_Topics.ShortcutKeys = System.Windows.Forms.Keys.F1;
            this.Mnu_Topics.Size = new System.Drawing.Size(195, 22);
            this.Mnu_Topics.Text = "&About this Window";
            this.Mnu_Topics.Click += new System.EventHandler(this.Mnu_Topics_Click);
            // 
            // _Text1_2
            // 
            this._Text1_2.AcceptsReturn = true;
            this._Text1_2.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_2.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_2.DataChanged = false;
            this._Text1_2.DataField = "mscfld.achbch";
            this._Text1_2.Enabled = false;
            this._Text1_2.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_2.HasChangeHistory = false;
            this._Text1_2.HasSecurity = false;
            this._Text1_2.HideCaret = false;
            this._Text1_2.IsGridTextBox = false;
            this._Text1_2.KillF7Default = false;
            this._Text1_2.Location = new System.Drawing.Point(156, 176);
            this._Text1_2.MaxLength = 0;
            this._Text1_2.Name = "_Text1_2";
            this._Text1_2.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_2.SelectTextOnEnter = true;
            this._Text1_2.Size = new System.Drawing.Size(125, 23);
            this._Text1_2.SuppressMessages = false;
            this._Text1_2.SuppressSelectOnFocus = false;
            this._Text1_2.TabIndex = 0;
            this._Text1_2.Tag = " ND";
            this._Text1_2.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_2.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_2.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_2.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_2.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // _Command1_1
            // 
            this._Command1_1.BackColor = System.Drawing.SystemColors.Control;
            this._Command1_1.Cursor = System.Windows.Forms.Cursors.Default;
            this._Command1_1.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._Command1_1.ForeColor = System.Drawing.SystemColors.ControlText;
            this._Command1_1.Location = new System.Drawing.Point(295, 220);
            this._Command1_1.Name = "_Command1_1";
            this._Command1_1.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Command1_1.Size = new System.Drawing.Size(80, 25);
            this._Command1_1.TabIndex = 2;
            this._Command1_1.Text = "Cancel";
            this._Command1_1.UseVisualStyleBackColor = true;
            this._Command1_1.Click += new System.EventHandler(this.Command1_Click);
            // 
            // _Command1_0
            // 
            this._Command1_0.BackColor = System.Drawing.SystemColors.Control;
            this._Command1_0.Cursor = System.Windows.Forms.Cursors.Default;
            this._Command1_0.ForeColor = System.Drawing.SystemColors.ControlText;
            this._Command1_0.Location = new System.Drawing.Point(211, 220);
            this._Command1_0.Name = "_Command1_0";
            this._Command1_0.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Command1_0.Size = new System.Drawing.Size(80, 25);
            this._Command1_0.TabIndex = 1;
            this._Command1_0.Text = "Retract";
            this._Command1_0.UseVisualStyleBackColor = true;
            this._Command1_0.Click += new System.EventHandler(this.Command1_Click);
            // 
            // _Label1_2
            // 
            this._Label1_2.BackColor = System.Drawing.SystemColors.Control;
            this._Label1_2.Cursor = System.Windows.Forms.Cursors.Default;
            this._Label1_2.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Label1_2.Location = new System.Drawing.Point(20, 179);
            this._Label1_2.Name = "_Label1_2";
            this._Label1_2.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Label1_2.Size = new System.Drawing.Size(134, 15);
            this._Label1_2.TabIndex = 0;
            this._Label1_2.Text = "* Batch#";
            this._Label1_2.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // StatusBar1
            // 
            this.StatusBar1.BackColor = System.Drawing.SystemColors.MenuBar;
            this.StatusBar1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.StatuBar1});
            this.StatusBar1.Location = new System.Drawing.Point(0, 257);
            this.StatusBar1.Name = "StatusBar1";
            this.StatusBar1.Size = new System.Drawing.Size(394, 22);
            this.StatusBar1.SizingGrip = false;
            this.StatusBar1.TabIndex = 54;
            // 
            // StatuBar1
            // 
            this.StatuBar1.Name = "StatuBar1";
            this.StatuBar1.Size = new System.Drawing.Size(379, 17);
            this.StatuBar1.Spring = true;
            this.StatuBar1.Text = "toolStripStatusLabel1";
            this.StatuBar1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _Label1_4
            // 
            this._Label1_4.AutoSize = true;
            this._Label1_4.BackColor = System.Drawing.Color.LemonChiffon;
            this._Label1_4.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this._Label1_4.Cursor = System.Windows.Forms.Cursors.Default;
            this._Label1_4.ForeColor = System.Drawing.Color.Black;
            this._Label1_4.Location = new System.Drawing.Point(20, 42);
            this._Label1_4.Name = "_Label1_4";
            this._Label1_4.Padding = new System.Windows.Forms.Padding(6, 4, 6, 4);
            this._Label1_4.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Label1_4.Size = new System.Drawing.Size(355, 115);
            this._Label1_4.TabIndex = 55;
            this._Label1_4.Text = resources.GetString("_Label1_4.Text");
            this._Label1_4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // Frm4_3_3
            // 
            this.BackColor = System.Drawing.SystemColors.Control;
            this.CancelButton = this._Command1_1;
            this.ClientSize = new System.Drawing.Size(394, 279);
            this.Controls.Add(this.StatusBar1);
            this.Controls.Add(this._Command1_1);
            this.Controls.Add(this._Command1_0);
            this.Controls.Add(this._Label1_2);
            this.Controls.Add(this.MainMenu1);
            this.Controls.Add(this._Text1_2);
            this.Controls.Add(this._Label1_4);
            this.Cursor = System.Windows.Forms.Cursors.Default;
            this.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.HelpContextID = 19020;
            this.Icon = global::ZalriRix.MasterBuilder.Properties.Resources.ProductIcon;
            this.Location = new System.Drawing.Point(183, 206);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Frm4_3_3";
            this.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Tag = "";
            this.Text = "4-3-3 ACH Payment File Manager";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.Frm4_3_3_FormClosed);
            this.Load += new System.EventHandler(this.Frm4_3_3_Load);
            this.Shown += new System.EventHandler(this.Frm4_3_3_Shown);
            this.MainMenu1.ResumeLayout(false);
            this.MainMenu1.PerformLayout();
            this.StatusBar1.ResumeLayout(false);
            this.StatusBar1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion Undesigner support code where used to update Form Properties 

        #endregion Public 
    }
}
