using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.UIManagement;
using Diagnostics = Sage.Diagnostics;

namespace ZalriRix.MasterBuilder.Forms.AP
{
	partial class Frm4_3_1 : VbxForm
	{
		private static Frm4_3_1 m_vb6FormDefInstance;
		private static bool m_InitializingDefInstance;

		public static Frm4_3_1 DefInstance
		{
			get
			{
				if (m_vb6FormDefInstance == null || m_vb6FormDefInstance.IsDisposed)
				{
					m_InitializingDefInstance = true;
					m_vb6FormDefInstance = new Frm4_3_1();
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

		public Frm4_3_1()
		{
			if (m_vb6FormDefInstance == null)
			{
				if (m_InitializingDefInstance)
				{
					m_vb6FormDefInstance = this;
				}
				else
				{
					try
					{
						//For the start-up form, the first instance created is the default instance.
						if (System.Reflection.Assembly.GetExecutingAssembly().EntryPoint.DeclaringType == this.GetType())
						{
							m_vb6FormDefInstance = this;
						}
					}
					catch (Exception ex)
					{
						Diagnostics.Log.Exception(ex, "", "");
					}
				}
			}
			isInitializingComponent = true;
			InitializeComponent();
			isInitializingComponent = false;
			InitializeLabel1();
			InitializeMnu_Pop();
			InitializeCmdBtn();
			InitializeBtn_Gtx();
			InitializeBtn_View();
		}

		[System.Diagnostics.DebuggerNonUserCode()]
		protected override void Dispose(bool Disposing)
		{
			if (Disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(Disposing);
		}

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;

		public System.Windows.Forms.ToolTip ToolTip1;
		public System.Windows.Forms.ToolStripMenuItem Mnu_New;
		public System.Windows.Forms.ToolStripMenuItem Mnu_Save;
		public System.Windows.Forms.ToolStripSeparator Mnu_FileSep;
		public System.Windows.Forms.ToolStripMenuItem Mnu_Print;
		public System.Windows.Forms.ToolStripMenuItem Mnu_File;
		public System.Windows.Forms.ToolStripMenuItem Mnu_Open;
		public System.Windows.Forms.ToolStripMenuItem Mnu_Review;
		public System.Windows.Forms.ToolStripSeparator Mnu_EditSep3;
		public System.Windows.Forms.ToolStripMenuItem Mnu_Pay;
		public System.Windows.Forms.ToolStripMenuItem Mnu_NoPay;
		public System.Windows.Forms.ToolStripMenuItem Mnu_Past;
		public System.Windows.Forms.ToolStripMenuItem Mnu_Edit;
		public System.Windows.Forms.ToolStripMenuItem Mnu_Selection;
		public System.Windows.Forms.ToolStripMenuItem Mnu_DrillDwn;
		public System.Windows.Forms.ToolStripMenuItem Mnu_Total;
		public System.Windows.Forms.ToolStripMenuItem Mnu_Options;
		public System.Windows.Forms.ToolStripMenuItem Mnu_Context;
		public System.Windows.Forms.ToolStripMenuItem Mnu_Help;
		private System.Windows.Forms.ToolStripMenuItem _Mnu_Pop_0;
		public System.Windows.Forms.ToolStripMenuItem Mnu_PopUp;
		public System.Windows.Forms.MenuStrip MainMenu1;
		private System.Windows.Forms.Button _Btn_Gtx_1;
		public ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox Text2;
		public ZalriRix.MasterBuilder.UIManagement.MBGrid Grid1;
		private System.Windows.Forms.Button _Btn_View_6;
		private System.Windows.Forms.Button _Btn_View_5;
		private System.Windows.Forms.Button _Btn_View_1;
		public ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox lbl_SetToPay;
		public ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox lbl_DiscTtl;
		public ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox lbl_InvTtl;
		private System.Windows.Forms.Label _Label1_2;
		private System.Windows.Forms.Label _Label1_0;
		private System.Windows.Forms.Label _Label1_1;
		public ZalriRix.MasterBuilder.CodePort.Controls.VbxPanel Frame_Total;
		private System.Windows.Forms.Button _CmdBtn_1;
		private System.Windows.Forms.Button _CmdBtn_2;
		private System.Windows.Forms.Button _CmdBtn_3;
		private System.Windows.Forms.Button _CmdBtn_4;
		private System.Windows.Forms.Button _CmdBtn_5;
		public ZalriRix.MasterBuilder.CodePort.Controls.VbxPanel Frame_GridBtn;
		public System.Windows.Forms.StatusStrip StatusBar1;
		private System.Windows.Forms.ToolStripStatusLabel StatuBar1;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
		public System.Windows.Forms.ToolStripMenuItem Mnu_Exit;
		private System.Windows.Forms.Panel pnlOptionButtons;
		public ZalriRix.MasterBuilder.CodePort.Controls.MBToolBar mbToolBar1;
		private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel_GridSum;
		private System.Windows.Forms.ToolStripMenuItem Mnu_View;
		private System.Windows.Forms.ToolStripMenuItem Mnu_ViewSecurity;

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		[System.Diagnostics.DebuggerStepThrough()]
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Drawing.StringFormat frameTotalStringFormat = new System.Drawing.StringFormat();
			System.Drawing.StringFormat frameGridBtnStringFormat = new System.Drawing.StringFormat();
			ToolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this._Btn_Gtx_1 = new System.Windows.Forms.Button();
			this._Btn_View_6 = new System.Windows.Forms.Button();
			this._Btn_View_5 = new System.Windows.Forms.Button();
			this._Btn_View_1 = new System.Windows.Forms.Button();
			this._CmdBtn_1 = new System.Windows.Forms.Button();
			this._CmdBtn_2 = new System.Windows.Forms.Button();
			this._CmdBtn_3 = new System.Windows.Forms.Button();
			this._CmdBtn_4 = new System.Windows.Forms.Button();
			this._CmdBtn_5 = new System.Windows.Forms.Button();
			this.MainMenu1 = new System.Windows.Forms.MenuStrip();
			this.Mnu_File = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_New = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_Save = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_FileSep = new System.Windows.Forms.ToolStripSeparator();
			this.Mnu_Print = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.Mnu_Exit = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_Edit = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_Open = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_Review = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_EditSep3 = new System.Windows.Forms.ToolStripSeparator();
			this.Mnu_Pay = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_NoPay = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_Past = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_View = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_ViewSecurity = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_Options = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_Selection = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_DrillDwn = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_Total = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_Help = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_Context = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_PopUp = new System.Windows.Forms.ToolStripMenuItem();
			this._Mnu_Pop_0 = new System.Windows.Forms.ToolStripMenuItem();
			this.Text2 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this.Grid1 = new ZalriRix.MasterBuilder.UIManagement.MBGrid();
			this.Frame_Total = new ZalriRix.MasterBuilder.CodePort.Controls.VbxPanel();
			this.lbl_SetToPay = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this.lbl_DiscTtl = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this.lbl_InvTtl = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this._Label1_2 = new System.Windows.Forms.Label();
			this._Label1_0 = new System.Windows.Forms.Label();
			this._Label1_1 = new System.Windows.Forms.Label();
			this.Frame_GridBtn = new ZalriRix.MasterBuilder.CodePort.Controls.VbxPanel();
			this.StatusBar1 = new System.Windows.Forms.StatusStrip();
			this.StatuBar1 = new System.Windows.Forms.ToolStripStatusLabel();
			this.toolStripStatusLabel_GridSum = new System.Windows.Forms.ToolStripStatusLabel();
			this.pnlOptionButtons = new System.Windows.Forms.Panel();
			this.mbToolBar1 = new ZalriRix.MasterBuilder.CodePort.Controls.MBToolBar();
			this.MainMenu1.SuspendLayout();
			this.Frame_Total.SuspendLayout();
			this.Frame_GridBtn.SuspendLayout();
			this.StatusBar1.SuspendLayout();
			this.pnlOptionButtons.SuspendLayout();
			this.SuspendLayout();
			this._Btn_Gtx_1.BackColor = System.Drawing.SystemColors.Control;
			this._Btn_Gtx_1.Cursor = System.Windows.Forms.Cursors.Default;
			this._Btn_Gtx_1.FlatAppearance.BorderColor = System.Drawing.SystemColors.ControlDark;
			this._Btn_Gtx_1.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.MenuBar;
			this._Btn_Gtx_1.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.MenuBar;
			this._Btn_Gtx_1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this._Btn_Gtx_1.ForeColor = System.Drawing.SystemColors.ControlText;
			this._Btn_Gtx_1.Image = ZalriRix.MasterBuilder.Properties.Resources.Lookup;
			this._Btn_Gtx_1.Location = new System.Drawing.Point(179, 123);
			this._Btn_Gtx_1.Name = "_Btn_Gtx_1";
			this._Btn_Gtx_1.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Btn_Gtx_1.Size = new System.Drawing.Size(17, 20);
			this._Btn_Gtx_1.TabIndex = 22;
			this._Btn_Gtx_1.TabStop = false;
			this.ToolTip1.SetToolTip(this._Btn_Gtx_1, "Display lookup window");
			this._Btn_Gtx_1.UseVisualStyleBackColor = false;
			this._Btn_Gtx_1.Click += new System.EventHandler(this.Btn_Gtx_Click);
			this._Btn_View_6.BackColor = System.Drawing.SystemColors.Control;
			this._Btn_View_6.Cursor = System.Windows.Forms.Cursors.Default;
			this._Btn_View_6.ForeColor = System.Drawing.SystemColors.ControlText;
			this._Btn_View_6.Location = new System.Drawing.Point(193, 3);
			this._Btn_View_6.Name = "_Btn_View_6";
			this._Btn_View_6.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Btn_View_6.Size = new System.Drawing.Size(80, 25);
			this._Btn_View_6.TabIndex = 20;
			this._Btn_View_6.TabStop = false;
			this._Btn_View_6.Tag = "mscfld.43100a";
			this._Btn_View_6.Text = "Totals";
			this.ToolTip1.SetToolTip(this._Btn_View_6, "Displays the payment totals");
			this._Btn_View_6.UseVisualStyleBackColor = true;
			this._Btn_View_6.Click += new System.EventHandler(this.Btn_View_Click);
			this._Btn_View_5.BackColor = System.Drawing.SystemColors.Control;
			this._Btn_View_5.Cursor = System.Windows.Forms.Cursors.Default;
			this._Btn_View_5.ForeColor = System.Drawing.SystemColors.ControlText;
			this._Btn_View_5.Location = new System.Drawing.Point(99, 3);
			this._Btn_View_5.Name = "_Btn_View_5";
			this._Btn_View_5.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Btn_View_5.Size = new System.Drawing.Size(90, 25);
			this._Btn_View_5.TabIndex = 19;
			this._Btn_View_5.TabStop = false;
			this._Btn_View_5.Tag = "NOTSECURE";
			this._Btn_View_5.Text = "Drill Down";
			this.ToolTip1.SetToolTip(this._Btn_View_5, "Displays the selected record");
			this._Btn_View_5.UseVisualStyleBackColor = true;
			this._Btn_View_5.Click += new System.EventHandler(this.Btn_View_Click);
			this._Btn_View_1.BackColor = System.Drawing.SystemColors.Control;
			this._Btn_View_1.Cursor = System.Windows.Forms.Cursors.Default;
			this._Btn_View_1.ForeColor = System.Drawing.SystemColors.ControlText;
			this._Btn_View_1.Location = new System.Drawing.Point(5, 3);
			this._Btn_View_1.Name = "_Btn_View_1";
			this._Btn_View_1.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Btn_View_1.Size = new System.Drawing.Size(90, 25);
			this._Btn_View_1.TabIndex = 18;
			this._Btn_View_1.TabStop = false;
			this._Btn_View_1.Tag = "NOTSECURE";
			this._Btn_View_1.Text = "Selection";
			this.ToolTip1.SetToolTip(this._Btn_View_1, "Select criteria to display invoices");
			this._Btn_View_1.UseVisualStyleBackColor = true;
			this._Btn_View_1.Click += new System.EventHandler(this.Btn_View_Click);
			this._CmdBtn_1.BackColor = System.Drawing.SystemColors.Control;
			this._CmdBtn_1.Cursor = System.Windows.Forms.Cursors.Default;
			this._CmdBtn_1.ForeColor = System.Drawing.SystemColors.ControlText;
			this._CmdBtn_1.Location = new System.Drawing.Point(11, 7);
			this._CmdBtn_1.Name = "_CmdBtn_1";
			this._CmdBtn_1.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._CmdBtn_1.Size = new System.Drawing.Size(80, 25);
			this._CmdBtn_1.TabIndex = 14;
			this._CmdBtn_1.TabStop = false;
			this._CmdBtn_1.Text = "Open";
			this.ToolTip1.SetToolTip(this._CmdBtn_1, "Assigns status 1-Open to selected invoices");
			this._CmdBtn_1.UseVisualStyleBackColor = true;
			this._CmdBtn_1.Click += new System.EventHandler(this.CmdBtn_Click);
			this._CmdBtn_2.BackColor = System.Drawing.SystemColors.Control;
			this._CmdBtn_2.Cursor = System.Windows.Forms.Cursors.Default;
			this._CmdBtn_2.ForeColor = System.Drawing.SystemColors.ControlText;
			this._CmdBtn_2.Location = new System.Drawing.Point(95, 7);
			this._CmdBtn_2.Name = "_CmdBtn_2";
			this._CmdBtn_2.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._CmdBtn_2.Size = new System.Drawing.Size(80, 25);
			this._CmdBtn_2.TabIndex = 13;
			this._CmdBtn_2.TabStop = false;
			this._CmdBtn_2.Text = "Review";
			this.ToolTip1.SetToolTip(this._CmdBtn_2, "Assigns status 2-Review to selected invoices");
			this._CmdBtn_2.UseVisualStyleBackColor = true;
			this._CmdBtn_2.Click += new System.EventHandler(this.CmdBtn_Click);
			this._CmdBtn_3.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			this._CmdBtn_3.BackColor = System.Drawing.SystemColors.Control;
			this._CmdBtn_3.Cursor = System.Windows.Forms.Cursors.Default;
			this._CmdBtn_3.ForeColor = System.Drawing.SystemColors.ControlText;
			this._CmdBtn_3.Location = new System.Drawing.Point(502, 7);
			this._CmdBtn_3.Name = "_CmdBtn_3";
			this._CmdBtn_3.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._CmdBtn_3.Size = new System.Drawing.Size(80, 25);
			this._CmdBtn_3.TabIndex = 12;
			this._CmdBtn_3.TabStop = false;
			this._CmdBtn_3.Text = "Pay";
			this.ToolTip1.SetToolTip(this._CmdBtn_3, "Sets selected invoices to pay for their default amount");
			this._CmdBtn_3.UseVisualStyleBackColor = true;
			this._CmdBtn_3.Click += new System.EventHandler(this.CmdBtn_Click);
			this._CmdBtn_4.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			this._CmdBtn_4.BackColor = System.Drawing.SystemColors.Control;
			this._CmdBtn_4.Cursor = System.Windows.Forms.Cursors.Default;
			this._CmdBtn_4.ForeColor = System.Drawing.SystemColors.ControlText;
			this._CmdBtn_4.Location = new System.Drawing.Point(586, 7);
			this._CmdBtn_4.Name = "_CmdBtn_4";
			this._CmdBtn_4.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._CmdBtn_4.Size = new System.Drawing.Size(80, 25);
			this._CmdBtn_4.TabIndex = 11;
			this._CmdBtn_4.TabStop = false;
			this._CmdBtn_4.Text = "No Pay";
			this.ToolTip1.SetToolTip(this._CmdBtn_4, "Removes set to pay amount for selected invoices");
			this._CmdBtn_4.UseVisualStyleBackColor = true;
			this._CmdBtn_4.Click += new System.EventHandler(this.CmdBtn_Click);
			this._CmdBtn_5.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			this._CmdBtn_5.BackColor = System.Drawing.SystemColors.Control;
			this._CmdBtn_5.Cursor = System.Windows.Forms.Cursors.Default;
			this._CmdBtn_5.ForeColor = System.Drawing.SystemColors.ControlText;
			this._CmdBtn_5.Location = new System.Drawing.Point(670, 7);
			this._CmdBtn_5.Name = "_CmdBtn_5";
			this._CmdBtn_5.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._CmdBtn_5.Size = new System.Drawing.Size(80, 25);
			this._CmdBtn_5.TabIndex = 10;
			this._CmdBtn_5.TabStop = false;
			this._CmdBtn_5.Text = "Past";
			this.ToolTip1.SetToolTip(this._CmdBtn_5, "Sets selected invoices to pay with discount even if past discount date");
			this._CmdBtn_5.UseVisualStyleBackColor = true;
			this._CmdBtn_5.Click += new System.EventHandler(this.CmdBtn_Click);
			this.MainMenu1.BackColor = System.Drawing.SystemColors.MenuBar;
			this.MainMenu1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.Mnu_File,
            this.Mnu_Edit,
            this.Mnu_View,
            this.Mnu_Options,
            this.Mnu_Help,
            this.Mnu_PopUp});
			this.MainMenu1.Location = new System.Drawing.Point(0, 0);
			this.MainMenu1.Name = "MainMenu1";
			this.MainMenu1.Size = new System.Drawing.Size(761, 24);
			this.MainMenu1.TabIndex = 23;
			this.Mnu_File.BackColor = System.Drawing.SystemColors.Control;
			this.Mnu_File.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.Mnu_New,
            this.Mnu_Save,
            this.Mnu_FileSep,
            this.Mnu_Print,
            this.toolStripSeparator1,
            this.Mnu_Exit});
			this.Mnu_File.ForeColor = System.Drawing.SystemColors.ControlText;
			this.Mnu_File.Name = "Mnu_File";
			this.Mnu_File.Size = new System.Drawing.Size(37, 20);
			this.Mnu_File.Text = "&File";
			this.Mnu_New.Name = "Mnu_New";
			this.Mnu_New.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.N)));
			this.Mnu_New.Size = new System.Drawing.Size(141, 22);
			this.Mnu_New.Text = "&New";
			this.Mnu_New.Click += new System.EventHandler(this.Mnu_New_Click);
			this.Mnu_Save.Name = "Mnu_Save";
			this.Mnu_Save.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.S)));
			this.Mnu_Save.Size = new System.Drawing.Size(141, 22);
			this.Mnu_Save.Text = "&Save";
			this.Mnu_Save.Click += new System.EventHandler(this.Mnu_Save_Click);
			this.Mnu_FileSep.Name = "Mnu_FileSep";
			this.Mnu_FileSep.Size = new System.Drawing.Size(138, 6);
			this.Mnu_Print.Name = "Mnu_Print";
			this.Mnu_Print.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.P)));
			this.Mnu_Print.Size = new System.Drawing.Size(141, 22);
			this.Mnu_Print.Text = "&Print";
			this.Mnu_Print.Click += new System.EventHandler(this.Mnu_Print_Click);
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			this.toolStripSeparator1.Size = new System.Drawing.Size(138, 6);
			this.Mnu_Exit.Name = "Mnu_Exit";
			this.Mnu_Exit.Size = new System.Drawing.Size(141, 22);
			this.Mnu_Exit.Text = "E&xit";
			this.Mnu_Exit.Click += new System.EventHandler(this.Mnu_Exit_Click);
			this.Mnu_Edit.BackColor = System.Drawing.SystemColors.Control;
			this.Mnu_Edit.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.Mnu_Open,
            this.Mnu_Review,
            this.Mnu_EditSep3,
            this.Mnu_Pay,
            this.Mnu_NoPay,
            this.Mnu_Past});
			this.Mnu_Edit.ForeColor = System.Drawing.SystemColors.ControlText;
			this.Mnu_Edit.Name = "Mnu_Edit";
			this.Mnu_Edit.Size = new System.Drawing.Size(39, 20);
			this.Mnu_Edit.Text = "&Edit";
			this.Mnu_Open.Name = "Mnu_Open";
			this.Mnu_Open.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.O)));
			this.Mnu_Open.Size = new System.Drawing.Size(152, 22);
			this.Mnu_Open.Text = "&Open";
			this.Mnu_Open.Click += new System.EventHandler(this.Mnu_Open_Click);
			this.Mnu_Review.Name = "Mnu_Review";
			this.Mnu_Review.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.R)));
			this.Mnu_Review.Size = new System.Drawing.Size(152, 22);
			this.Mnu_Review.Text = "&Review";
			this.Mnu_Review.Click += new System.EventHandler(this.Mnu_Review_Click);
			this.Mnu_EditSep3.Name = "Mnu_EditSep3";
			this.Mnu_EditSep3.Size = new System.Drawing.Size(149, 6);
			this.Mnu_Pay.Name = "Mnu_Pay";
			this.Mnu_Pay.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.A)));
			this.Mnu_Pay.Size = new System.Drawing.Size(152, 22);
			this.Mnu_Pay.Text = "P&ay";
			this.Mnu_Pay.Click += new System.EventHandler(this.Mnu_Pay_Click);
			this.Mnu_NoPay.Name = "Mnu_NoPay";
			this.Mnu_NoPay.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Y)));
			this.Mnu_NoPay.Size = new System.Drawing.Size(152, 22);
			this.Mnu_NoPay.Text = "NoPa&y";
			this.Mnu_NoPay.Click += new System.EventHandler(this.Mnu_NoPay_Click);
			this.Mnu_Past.Name = "Mnu_Past";
			this.Mnu_Past.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.T)));
			this.Mnu_Past.Size = new System.Drawing.Size(152, 22);
			this.Mnu_Past.Text = "Pas&t";
			this.Mnu_Past.Click += new System.EventHandler(this.Mnu_Past_Click);
			this.Mnu_View.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.Mnu_ViewSecurity});
			this.Mnu_View.Name = "Mnu_View";
			this.Mnu_View.Size = new System.Drawing.Size(44, 20);
			this.Mnu_View.Text = "&View";
			this.Mnu_ViewSecurity.CheckOnClick = true;
			this.Mnu_ViewSecurity.Name = "Mnu_ViewSecurity";
			this.Mnu_ViewSecurity.Size = new System.Drawing.Size(116, 22);
			this.Mnu_ViewSecurity.Text = "&Security";
			this.Mnu_ViewSecurity.Click += new System.EventHandler(this.Mnu_ViewSecurity_Click);
			this.Mnu_Options.BackColor = System.Drawing.SystemColors.Control;
			this.Mnu_Options.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.Mnu_Selection,
            this.Mnu_DrillDwn,
            this.Mnu_Total});
			this.Mnu_Options.ForeColor = System.Drawing.SystemColors.ControlText;
			this.Mnu_Options.Name = "Mnu_Options";
			this.Mnu_Options.Size = new System.Drawing.Size(61, 20);
			this.Mnu_Options.Text = "&Options";
			this.Mnu_Selection.Name = "Mnu_Selection";
			this.Mnu_Selection.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.F1)));
			this.Mnu_Selection.Size = new System.Drawing.Size(209, 22);
			this.Mnu_Selection.Tag = "NOTSECURE";
			this.Mnu_Selection.Text = "Invoice &Selection";
			this.Mnu_Selection.Click += new System.EventHandler(this.Mnu_Selection_Click);
			this.Mnu_DrillDwn.Name = "Mnu_DrillDwn";
			this.Mnu_DrillDwn.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.F2)));
			this.Mnu_DrillDwn.Size = new System.Drawing.Size(209, 22);
			this.Mnu_DrillDwn.Tag = "NOTSECURE";
			this.Mnu_DrillDwn.Text = "&Drill Down";
			this.Mnu_DrillDwn.Click += new System.EventHandler(this.Mnu_DrillDwn_Click);
			this.Mnu_Total.Name = "Mnu_Total";
			this.Mnu_Total.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.F3)));
			this.Mnu_Total.Size = new System.Drawing.Size(209, 22);
			this.Mnu_Total.Tag = "mscfld.43100a";
			this.Mnu_Total.Text = "Vendor &Totals";
			this.Mnu_Total.Click += new System.EventHandler(this.Mnu_Total_Click);
			this.Mnu_Help.BackColor = System.Drawing.SystemColors.Control;
			this.Mnu_Help.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.Mnu_Context});
			this.Mnu_Help.ForeColor = System.Drawing.SystemColors.ControlText;
			this.Mnu_Help.Name = "Mnu_Help";
			this.Mnu_Help.Size = new System.Drawing.Size(44, 20);
			this.Mnu_Help.Text = "&Help";
			this.Mnu_Help.Click += new System.EventHandler(this.mnu_Help_Click);
			this.Mnu_Context.Name = "Mnu_Context";
			this.Mnu_Context.ShortcutKeys = System.Windows.Forms.Keys.F1;
			this.Mnu_Context.Size = new System.Drawing.Size(195, 22);
			this.Mnu_Context.Text = "&About this Window";
			this.Mnu_Context.Click += new System.EventHandler(this.mnu_Context_Click);
			this.Mnu_PopUp.BackColor = System.Drawing.SystemColors.Control;
			this.Mnu_PopUp.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._Mnu_Pop_0});
			this.Mnu_PopUp.ForeColor = System.Drawing.SystemColors.ControlText;
			this.Mnu_PopUp.Name = "Mnu_PopUp";
			this.Mnu_PopUp.Size = new System.Drawing.Size(85, 20);
			this.Mnu_PopUp.Text = "Mnu_PopUp";
			this.Mnu_PopUp.Visible = false;
			this._Mnu_Pop_0.Name = "_Mnu_Pop_0";
			this._Mnu_Pop_0.Size = new System.Drawing.Size(202, 22);
			this._Mnu_Pop_0.Text = "Display Window Lookup";
			this._Mnu_Pop_0.Click += new System.EventHandler(this.Mnu_Pop_Click);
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
			this.Text2.Location = new System.Drawing.Point(68, 123);
			this.Text2.MaxLength = 0;
			this.Text2.Name = "Text2";
			this.Text2.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.Text2.SelectTextOnEnter = true;
			this.Text2.Size = new System.Drawing.Size(95, 16);
			this.Text2.SuppressMessages = false;
			this.Text2.SuppressSelectOnFocus = false;
			this.Text2.TabIndex = 21;
			this.Text2.Text = "Text2";
			this.Text2.UnderlineColor = System.Drawing.Color.Red;
			this.Text2.Visible = false;
			this.Text2.TextChanged += new System.EventHandler(this.Text2_TextChanged);
			this.Text2.Enter += new System.EventHandler(this.Text2_Enter);
			this.Text2.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text2_KeyDown);
			this.Text2.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text2_KeyPress);
			this.Text2.Leave += new System.EventHandler(this.Text2_Leave);
			this.Text2.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Text2_MouseDown);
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
			this.Grid1.Cols = 29;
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
			this.Grid1.Location = new System.Drawing.Point(0, 85);
			this.Grid1.Lookup = false;
			this.Grid1.MaxRows = 5000;
			this.Grid1.MouseIcon = null;
			this.Grid1.Name = "Grid1";
			this.Grid1.NoEditFlag = false;
			this.Grid1.Outlook = false;
			this.Grid1.Picklist = false;
			this.Grid1.PictureBackColor = System.Drawing.SystemColors.Control;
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
			this.Grid1.Size = new System.Drawing.Size(761, 258);
			this.Grid1.SortColumn = 0;
			this.Grid1.SortOrder = System.Windows.Forms.SortOrder.None;
			this.Grid1.SuppressEnterCell = false;
			this.Grid1.SuppressLeaveCell = false;
			this.Grid1.SupressDefault = false;
			this.Grid1.TabIndex = 0;
			this.Grid1.Tag = "acpinv";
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
			this.Grid1.MultiCellSelectionChanged += new ZalriRix.MasterBuilder.UIManagement.MBGrid.MultiCellSelectionChangedHandler(this.Grid1_MultiCellSelectionChanged);
			this.Frame_Total.BackColor = System.Drawing.SystemColors.Control;
			this.Frame_Total.Controls.Add(this.lbl_SetToPay);
			this.Frame_Total.Controls.Add(this.lbl_DiscTtl);
			this.Frame_Total.Controls.Add(this.lbl_InvTtl);
			this.Frame_Total.Controls.Add(this._Label1_2);
			this.Frame_Total.Controls.Add(this._Label1_0);
			this.Frame_Total.Controls.Add(this._Label1_1);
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
			this.Frame_Total.Location = new System.Drawing.Point(0, 349);
			this.Frame_Total.MouseIcon = null;
			this.Frame_Total.Name = "Frame_Total";
			this.Frame_Total.PaintBackground = true;
			this.Frame_Total.Redraw = true;
			this.Frame_Total.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.Frame_Total.Size = new System.Drawing.Size(761, 27);
			this.Frame_Total.TabIndex = 6;
			this.Frame_Total.Text = "Frame2";
			frameTotalStringFormat.Alignment = System.Drawing.StringAlignment.Near;
			frameTotalStringFormat.FormatFlags = System.Drawing.StringFormatFlags.FitBlackBox | System.Drawing.StringFormatFlags.LineLimit | System.Drawing.StringFormatFlags.NoClip;
			frameTotalStringFormat.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.None;
			frameTotalStringFormat.LineAlignment = System.Drawing.StringAlignment.Near;
			frameTotalStringFormat.Trimming = System.Drawing.StringTrimming.None;
			this.Frame_Total.TextWidthStringFormat = frameTotalStringFormat;
			this.lbl_SetToPay.BackColor = System.Drawing.SystemColors.Window;
			this.lbl_SetToPay.Cursor = System.Windows.Forms.Cursors.Default;
			this.lbl_SetToPay.DataChanged = true;
			this.lbl_SetToPay.DataField = "";
			this.lbl_SetToPay.ForeColor = System.Drawing.SystemColors.WindowText;
			this.lbl_SetToPay.HasChangeHistory = false;
			this.lbl_SetToPay.HasSecurity = false;
			this.lbl_SetToPay.HideCaret = false;
			this.lbl_SetToPay.IsGridTextBox = false;
			this.lbl_SetToPay.KillF7Default = false;
			this.lbl_SetToPay.Location = new System.Drawing.Point(560, 0);
			this.lbl_SetToPay.Name = "lbl_SetToPay";
			this.lbl_SetToPay.ReadOnly = true;
			this.lbl_SetToPay.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.lbl_SetToPay.SelectTextOnEnter = true;
			this.lbl_SetToPay.Size = new System.Drawing.Size(100, 23);
			this.lbl_SetToPay.SuppressMessages = false;
			this.lbl_SetToPay.SuppressSelectOnFocus = false;
			this.lbl_SetToPay.TabIndex = 17;
			this.lbl_SetToPay.TabStop = false;
			this.lbl_SetToPay.Tag = "ND";
			this.lbl_SetToPay.Text = "Set To Pay";
			this.lbl_SetToPay.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.lbl_SetToPay.UnderlineColor = System.Drawing.Color.Red;
			this.lbl_DiscTtl.BackColor = System.Drawing.SystemColors.Window;
			this.lbl_DiscTtl.Cursor = System.Windows.Forms.Cursors.Default;
			this.lbl_DiscTtl.DataChanged = true;
			this.lbl_DiscTtl.DataField = "";
			this.lbl_DiscTtl.ForeColor = System.Drawing.SystemColors.WindowText;
			this.lbl_DiscTtl.HasChangeHistory = false;
			this.lbl_DiscTtl.HasSecurity = false;
			this.lbl_DiscTtl.HideCaret = false;
			this.lbl_DiscTtl.IsGridTextBox = false;
			this.lbl_DiscTtl.KillF7Default = false;
			this.lbl_DiscTtl.Location = new System.Drawing.Point(340, 0);
			this.lbl_DiscTtl.Name = "lbl_DiscTtl";
			this.lbl_DiscTtl.ReadOnly = true;
			this.lbl_DiscTtl.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.lbl_DiscTtl.SelectTextOnEnter = true;
			this.lbl_DiscTtl.Size = new System.Drawing.Size(100, 23);
			this.lbl_DiscTtl.SuppressMessages = false;
			this.lbl_DiscTtl.SuppressSelectOnFocus = false;
			this.lbl_DiscTtl.TabIndex = 16;
			this.lbl_DiscTtl.TabStop = false;
			this.lbl_DiscTtl.Tag = "ND";
			this.lbl_DiscTtl.Text = "Discount";
			this.lbl_DiscTtl.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.lbl_DiscTtl.UnderlineColor = System.Drawing.Color.Red;
			this.lbl_InvTtl.BackColor = System.Drawing.SystemColors.Window;
			this.lbl_InvTtl.Cursor = System.Windows.Forms.Cursors.Default;
			this.lbl_InvTtl.DataChanged = true;
			this.lbl_InvTtl.DataField = "";
			this.lbl_InvTtl.ForeColor = System.Drawing.SystemColors.WindowText;
			this.lbl_InvTtl.HasChangeHistory = false;
			this.lbl_InvTtl.HasSecurity = false;
			this.lbl_InvTtl.HideCaret = false;
			this.lbl_InvTtl.IsGridTextBox = false;
			this.lbl_InvTtl.KillF7Default = false;
			this.lbl_InvTtl.Location = new System.Drawing.Point(120, 0);
			this.lbl_InvTtl.Name = "lbl_InvTtl";
			this.lbl_InvTtl.ReadOnly = true;
			this.lbl_InvTtl.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.lbl_InvTtl.SelectTextOnEnter = true;
			this.lbl_InvTtl.Size = new System.Drawing.Size(100, 23);
			this.lbl_InvTtl.SuppressMessages = false;
			this.lbl_InvTtl.SuppressSelectOnFocus = false;
			this.lbl_InvTtl.TabIndex = 15;
			this.lbl_InvTtl.TabStop = false;
			this.lbl_InvTtl.Tag = "ND";
			this.lbl_InvTtl.Text = "Total";
			this.lbl_InvTtl.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.lbl_InvTtl.UnderlineColor = System.Drawing.Color.Red;
			this._Label1_2.AutoSize = true;
			this._Label1_2.BackColor = System.Drawing.SystemColors.Control;
			this._Label1_2.Cursor = System.Windows.Forms.Cursors.Default;
			this._Label1_2.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Label1_2.Location = new System.Drawing.Point(28, 3);
			this._Label1_2.Name = "_Label1_2";
			this._Label1_2.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Label1_2.Size = new System.Drawing.Size(89, 15);
			this._Label1_2.TabIndex = 9;
			this._Label1_2.Text = "Invoice Balance";
			this._Label1_2.TextAlign = System.Drawing.ContentAlignment.TopRight;
			this._Label1_0.AutoSize = true;
			this._Label1_0.BackColor = System.Drawing.SystemColors.Control;
			this._Label1_0.Cursor = System.Windows.Forms.Cursors.Default;
			this._Label1_0.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Label1_0.Location = new System.Drawing.Point(278, 3);
			this._Label1_0.Name = "_Label1_0";
			this._Label1_0.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Label1_0.Size = new System.Drawing.Size(59, 15);
			this._Label1_0.TabIndex = 8;
			this._Label1_0.Text = "Discounts";
			this._Label1_0.TextAlign = System.Drawing.ContentAlignment.TopRight;
			this._Label1_1.AutoSize = true;
			this._Label1_1.BackColor = System.Drawing.SystemColors.Control;
			this._Label1_1.Cursor = System.Windows.Forms.Cursors.Default;
			this._Label1_1.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Label1_1.Location = new System.Drawing.Point(498, 3);
			this._Label1_1.Name = "_Label1_1";
			this._Label1_1.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Label1_1.Size = new System.Drawing.Size(59, 15);
			this._Label1_1.TabIndex = 7;
			this._Label1_1.Text = "Set to Pay";
			this._Label1_1.TextAlign = System.Drawing.ContentAlignment.TopRight;
			this.Frame_GridBtn.BackColor = System.Drawing.SystemColors.Control;
			this.Frame_GridBtn.Controls.Add(this._CmdBtn_1);
			this.Frame_GridBtn.Controls.Add(this._CmdBtn_2);
			this.Frame_GridBtn.Controls.Add(this._CmdBtn_3);
			this.Frame_GridBtn.Controls.Add(this._CmdBtn_4);
			this.Frame_GridBtn.Controls.Add(this._CmdBtn_5);
			this.Frame_GridBtn.CurrentX = 0;
			this.Frame_GridBtn.CurrentY = 0;
			this.Frame_GridBtn.Cursor = System.Windows.Forms.Cursors.Default;
			this.Frame_GridBtn.DataField = "";
			this.Frame_GridBtn.Dock = System.Windows.Forms.DockStyle.Top;
			this.Frame_GridBtn.DrawMode = 0;
			this.Frame_GridBtn.DrawStyle = 0;
			this.Frame_GridBtn.DrawWidth = 1;
			this.Frame_GridBtn.FillColor = System.Drawing.SystemColors.ControlText;
			this.Frame_GridBtn.FillStyle = 0;
			this.Frame_GridBtn.ForeColor = System.Drawing.SystemColors.ControlText;
			this.Frame_GridBtn.Location = new System.Drawing.Point(0, 51);
			this.Frame_GridBtn.MouseIcon = null;
			this.Frame_GridBtn.Name = "Frame_GridBtn";
			this.Frame_GridBtn.PaintBackground = true;
			this.Frame_GridBtn.Redraw = true;
			this.Frame_GridBtn.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.Frame_GridBtn.Size = new System.Drawing.Size(761, 37);
			this.Frame_GridBtn.TabIndex = 4;
			this.Frame_GridBtn.Text = "Frame2";
			frameGridBtnStringFormat.Alignment = System.Drawing.StringAlignment.Near;
			frameGridBtnStringFormat.FormatFlags = System.Drawing.StringFormatFlags.FitBlackBox | System.Drawing.StringFormatFlags.LineLimit | System.Drawing.StringFormatFlags.NoClip;
			frameGridBtnStringFormat.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.None;
			frameGridBtnStringFormat.LineAlignment = System.Drawing.StringAlignment.Near;
			frameGridBtnStringFormat.Trimming = System.Drawing.StringTrimming.None;
			this.Frame_GridBtn.TextWidthStringFormat = frameGridBtnStringFormat;
			this.StatusBar1.BackColor = System.Drawing.SystemColors.MenuBar;
			this.StatusBar1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.StatuBar1,
            this.toolStripStatusLabel_GridSum});
			this.StatusBar1.Location = new System.Drawing.Point(0, 404);
			this.StatusBar1.Name = "StatusBar1";
			this.StatusBar1.Size = new System.Drawing.Size(761, 22);
			this.StatusBar1.SizingGrip = false;
			this.StatusBar1.TabIndex = 54;
			this.StatuBar1.Name = "StatuBar1";
			this.StatuBar1.Size = new System.Drawing.Size(690, 17);
			this.StatuBar1.Spring = true;
			this.StatuBar1.Text = "toolStripStatusLabel1";
			this.StatuBar1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.toolStripStatusLabel_GridSum.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.toolStripStatusLabel_GridSum.ForeColor = System.Drawing.SystemColors.GrayText;
			this.toolStripStatusLabel_GridSum.Name = "toolStripStatusLabel_GridSum";
			this.toolStripStatusLabel_GridSum.Size = new System.Drawing.Size(56, 17);
			this.toolStripStatusLabel_GridSum.Text = "Grid Sum";
			this.pnlOptionButtons.BackColor = System.Drawing.SystemColors.MenuBar;
			this.pnlOptionButtons.Controls.Add(this._Btn_View_6);
			this.pnlOptionButtons.Controls.Add(this._Btn_View_1);
			this.pnlOptionButtons.Controls.Add(this._Btn_View_5);
			this.pnlOptionButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.pnlOptionButtons.Location = new System.Drawing.Point(0, 376);
			this.pnlOptionButtons.Name = "pnlOptionButtons";
			this.pnlOptionButtons.Size = new System.Drawing.Size(761, 28);
			this.pnlOptionButtons.TabIndex = 55;
			this.mbToolBar1.BackColor = System.Drawing.SystemColors.MenuBar;
			this.mbToolBar1.Dock = System.Windows.Forms.DockStyle.Top;
			this.mbToolBar1.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.mbToolBar1.Location = new System.Drawing.Point(0, 24);
			this.mbToolBar1.Name = "mbToolBar1";
			this.mbToolBar1.Size = new System.Drawing.Size(761, 27);
			this.mbToolBar1.TabIndex = 56;
			this.mbToolBar1.TabStop = false;
			this.BackColor = System.Drawing.SystemColors.Control;
			this.ClientSize = new System.Drawing.Size(761, 426);
			this.Controls.Add(this.Frame_GridBtn);
			this.Controls.Add(this.mbToolBar1);
			this.Controls.Add(this.Frame_Total);
			this.Controls.Add(this.pnlOptionButtons);
			this.Controls.Add(this._Btn_Gtx_1);
			this.Controls.Add(this.Text2);
			this.Controls.Add(this.Grid1);
			this.Controls.Add(this.MainMenu1);
			this.Controls.Add(this.StatusBar1);
			this.Cursor = System.Windows.Forms.Cursors.Default;
			this.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.HelpContextID = 38;
			this.Icon = Properties.Resources.ProductIcon;
			this.Location = new System.Drawing.Point(8, 68);
			this.MinimumSize = new System.Drawing.Size(690, 295);
			this.Name = "Frm4_3_1";
			this.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Tag = "Frm4_3_1";
			this.Text = "4-3-1 Select Invoices to Pay";
			this.Closed += new System.EventHandler(this.Frm4_3_1_Closed);
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Frm4_3_1_FormClosing);
			this.Load += new System.EventHandler(this.Frm4_3_1_Load);
			this.Shown += new System.EventHandler(this.Frm4_3_1_Shown);
			this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Frm4_3_1_KeyPress);
			this.Resize += new System.EventHandler(this.Frm4_3_1_Resize);
			this.MainMenu1.ResumeLayout(false);
			this.MainMenu1.PerformLayout();
			this.Frame_Total.ResumeLayout(false);
			this.Frame_Total.PerformLayout();
			this.Frame_GridBtn.ResumeLayout(false);
			this.StatusBar1.ResumeLayout(false);
			this.StatusBar1.PerformLayout();
			this.pnlOptionButtons.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		public Button[] Btn_Gtx = new Button[2];
		public Button[] Btn_View = new Button[7];
		public Button[] CmdBtn = new Button[6];
		public Label[] Label1 = new Label[3];
		public ToolStripItem[] Mnu_Pop = new ToolStripItem[1];
		private void InitializeLabel1()
		{
			this.Label1[2] = this._Label1_2;
			this.Label1[0] = this._Label1_0;
			this.Label1[1] = this._Label1_1;
		}
		private void InitializeMnu_Pop()
		{
			this.Mnu_Pop[0] = this._Mnu_Pop_0;
		}
		private void InitializeCmdBtn()
		{
			this.CmdBtn[1] = this._CmdBtn_1;
			this.CmdBtn[2] = this._CmdBtn_2;
			this.CmdBtn[3] = this._CmdBtn_3;
			this.CmdBtn[4] = this._CmdBtn_4;
			this.CmdBtn[5] = this._CmdBtn_5;
		}
		private void InitializeBtn_Gtx()
		{
			this.Btn_Gtx[1] = this._Btn_Gtx_1;
		}
		private void InitializeBtn_View()
		{
			this.Btn_View[6] = this._Btn_View_6;
			this.Btn_View[5] = this._Btn_View_5;
			this.Btn_View[1] = this._Btn_View_1;
		}
	}
}
