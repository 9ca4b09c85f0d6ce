using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.UIManagement;
using System;

namespace ZalriRix.MasterBuilder.Forms.GL
{
	partial class Frm1_3
	{
		private VbxTextBox _Text1_22;
		private System.Windows.Forms.Label _Label1_16;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label3;
		private VbxTextBox _Text1_34;
		private VbxTextBox _Text1_28;
		private VbxTextBox _Text1_30;
		private VbxTextBox _Text1_9;
		private VbxTextBox _Text1_25;
		private VbxTextBox _Label2_0;
		private VbxTextBox _Text1_11;
		private VbxTextBox _Label2_1;
		private VbxTextBox _Text1_31;
		private VbxTextBox _Text1_15;
		private VbxTextBox _Text1_13;
		private VbxTextBox _Text1_12;
		private VbxTextBox _Text1_10;
		private VbxTextBox _Text1_8;
		private System.Windows.Forms.Button _Btn_Gtx_1;
		private VbxTextBox _Text1_2;
		private VbxTextBox _Text1_7;
		private VbxTextBox _Text1_1;
		private VbxPictureBox _Btn_Find_0;
		private System.Windows.Forms.Button _Btn_View_1;
		private VbxTextBox _Text1_14;
		private VbxTextBox _Text1_6;
		private VbxTextBox _Text1_5;
		private System.Windows.Forms.Button _Btn_Sht_0;
		private System.Windows.Forms.Button _Btn_Wnd_0;
		private VbxTextBox _Text1_33;
		private VbxTextBox _Text1_0;
		private VbxTextBox _Text1_18;
		private VbxTextBox _Text1_17;
		private VbxTextBox _Text1_3;
		private VbxTextBox _Text1_27;
		private VbxTextBox _Text1_29;
		private VbxTextBox _Text1_4;
		private System.Windows.Forms.ToolStripStatusLabel StatuBar1;
		private VbxTextBox _Text1_16;
		private System.Windows.Forms.Panel pnlOptionButtons;

		[System.Diagnostics.DebuggerStepThrough]
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Drawing.StringFormat _Btn_Find_0_TextWidthStringFormat = new System.Drawing.StringFormat();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Frm1_3));
			System.Drawing.StringFormat Frame_Total_TextWidthStringFormat = new System.Drawing.StringFormat();
			this.ToolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this._Btn_Gtx_1 = new System.Windows.Forms.Button();
			this._Text1_22 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this._Label1_16 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this._Text1_34 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this._Text1_28 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this._Text1_30 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this._Text1_9 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this._Text1_25 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this._Label2_0 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this._Text1_11 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this._Label2_1 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this._Text1_31 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this._Btn_Find_0 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxPictureBox();
			this._Btn_View_1 = new System.Windows.Forms.Button();
			this._Btn_Sht_0 = new System.Windows.Forms.Button();
			this._Btn_Wnd_0 = new System.Windows.Forms.Button();
			this.MainMenu1 = new System.Windows.Forms.MenuStrip();
			this.Mnu_File = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_New = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_Save = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_Recall = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_FileSep2 = new System.Windows.Forms.ToolStripSeparator();
			this.Mnu_Find = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_Count = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_FileSep = new System.Windows.Forms.ToolStripSeparator();
			this.Mnu_Print = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_FileSep3 = new System.Windows.Forms.ToolStripSeparator();
			this.Mnu_SaveTmpl = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_Template = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.Mnu_Exit = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_Edit = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_Delete = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_Copy = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_Paste = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_EditSep2 = new System.Windows.Forms.ToolStripSeparator();
			this.Mnu_Notes = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_Attachments = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_EditSep = new System.Windows.Forms.ToolStripSeparator();
			this.Mnu_Period = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_Undo = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_View = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_ViewRecordHistory = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_ViewFieldHistory = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
			this.Mnu_ViewSecurity = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_Options = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_Source = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
			this.Mnu_ViewRelatedRecords = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_ViewElectronicReceipt = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_ViewSummaryPayrollPostingLog = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_Costs = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_JobCost = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_Equipment = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_CostsSep = new System.Windows.Forms.ToolStripSeparator();
			this.Mnu_EqpRev = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_Help = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_Context = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_PopUp = new System.Windows.Forms.ToolStripMenuItem();
			this._Mnu_Pop_0 = new System.Windows.Forms.ToolStripMenuItem();
			this.Text2 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this.Grid1 = new ZalriRix.MasterBuilder.UIManagement.MBGrid();
			this._Text1_15 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this.Check1 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxCheckBox();
			this._Text1_13 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this.Reverse = new ZalriRix.MasterBuilder.CodePort.Controls.VbxCheckBox();
			this._Text1_12 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this._Text1_10 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this.Combo1 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxComboBox();
			this._Text1_8 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this.Frame_Total = new ZalriRix.MasterBuilder.CodePort.Controls.VbxPanel();
			this._Text1_33 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this._Text1_14 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this._Text1_6 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this._Text1_5 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this._Text1_4 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this._Text1_0 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this._Text1_18 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this._Text1_17 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this._Text1_7 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this._Text1_3 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this._Text1_2 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this._Text1_1 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this.StatusBar1 = new System.Windows.Forms.StatusStrip();
			this.StatuBar1 = new System.Windows.Forms.ToolStripStatusLabel();
			this.toolStripStatusLabel_GridSum = new System.Windows.Forms.ToolStripStatusLabel();
			this.chkCardActive = new ZalriRix.MasterBuilder.CodePort.Controls.VbxCheckBox();
			this.chkCardCleared = new ZalriRix.MasterBuilder.CodePort.Controls.VbxCheckBox();
			this.mbToolBar1 = new ZalriRix.MasterBuilder.CodePort.Controls.MBToolBar();
			this.Combo2 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxComboBox();
			this._Text1_16 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this.ImportantNotes = new ZalriRix.MasterBuilder.CodePort.Controls.AlertNotes();
			this.pnlOptionButtons = new System.Windows.Forms.Panel();
			this._Text1_27 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this._Text1_29 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			((System.ComponentModel.ISupportInitialize)(this._Btn_Find_0)).BeginInit();
			this.MainMenu1.SuspendLayout();
			this.Frame_Total.SuspendLayout();
			this.pnlOptionButtons.SuspendLayout();
			this.StatusBar1.SuspendLayout();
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
			this._Btn_Gtx_1.Image = global::ZalriRix.MasterBuilder.Properties.Resources.Lookup;
			this._Btn_Gtx_1.Location = new System.Drawing.Point(429, 347);
			this._Btn_Gtx_1.Name = "_Btn_Gtx_1";
			this._Btn_Gtx_1.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Btn_Gtx_1.Size = new System.Drawing.Size(17, 20);
			this._Btn_Gtx_1.TabIndex = 61;
			this._Btn_Gtx_1.TabStop = false;
			this.ToolTip1.SetToolTip(this._Btn_Gtx_1, "Display lookup window");
			this._Btn_Gtx_1.UseVisualStyleBackColor = false;
			this._Btn_Gtx_1.Visible = false;
			this._Btn_Gtx_1.Click += new System.EventHandler(this.Btn_Gtx_Click);
			// 
			// _Text1_22
			// 
			this._Text1_22.AcceptsReturn = true;
			this._Text1_22.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_22.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_22.DataChanged = true;
			this._Text1_22.DataField = "lgrtrn.amt199";
			this._Text1_22.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_22.HasChangeHistory = false;
			this._Text1_22.HasSecurity = false;
			this._Text1_22.HideCaret = false;
			this._Text1_22.IsGridTextBox = false;
			this._Text1_22.KillF7Default = false;
			this._Text1_22.Location = new System.Drawing.Point(100, 0);
			this._Text1_22.MaximumSize = new System.Drawing.Size(125, 23);
			this._Text1_22.MaxLength = 0;
			this._Text1_22.MinimumSize = new System.Drawing.Size(50, 23);
			this._Text1_22.Name = "_Text1_22";
			this._Text1_22.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_22.SelectTextOnEnter = true;
			this._Text1_22.Size = new System.Drawing.Size(100, 23);
			this._Text1_22.SuppressMessages = false;
			this._Text1_22.SuppressSelectOnFocus = false;
			this._Text1_22.TabIndex = 21;
			this._Text1_22.Tag = "";
			this._Text1_22.Text = "1099 Amount";
			this._Text1_22.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this._Text1_22.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_22.Enter += new System.EventHandler(this.Text1_Enter);
			this._Text1_22.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
			this._Text1_22.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
			this._Text1_22.Leave += new System.EventHandler(this.Text1_Leave);
			// 
			// _Label1_16
			// 
			this._Label1_16.AutoSize = true;
			this._Label1_16.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Label1_16.Location = new System.Drawing.Point(578, 30);
			this._Label1_16.Name = "_Label1_16";
			this._Label1_16.Size = new System.Drawing.Size(59, 15);
			this._Label1_16.TabIndex = 86;
			this._Label1_16.Text = "Edit Link#";
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.ForeColor = System.Drawing.SystemColors.WindowText;
			this.label4.Location = new System.Drawing.Point(597, 3);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(40, 15);
			this.label4.TabIndex = 85;
			this.label4.Text = "Debits";
			this.label4.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.ForeColor = System.Drawing.SystemColors.WindowText;
			this.label3.Location = new System.Drawing.Point(773, 3);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(44, 15);
			this.label3.TabIndex = 84;
			this.label3.Text = "Credits";
			this.label3.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// _Text1_34
			// 
			this._Text1_34.AcceptsReturn = true;
			this._Text1_34.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_34.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_34.DataChanged = true;
			this._Text1_34.DataField = "lgrtrn.vodrec";
			this._Text1_34.Enabled = false;
			this._Text1_34.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_34.HasChangeHistory = false;
			this._Text1_34.HasSecurity = false;
			this._Text1_34.HideCaret = false;
			this._Text1_34.IsGridTextBox = false;
			this._Text1_34.KillF7Default = false;
			this._Text1_34.Location = new System.Drawing.Point(640, 27);
			this._Text1_34.MaximumSize = new System.Drawing.Size(125, 23);
			this._Text1_34.MaxLength = 0;
			this._Text1_34.MinimumSize = new System.Drawing.Size(50, 23);
			this._Text1_34.Name = "_Text1_34";
			this._Text1_34.ReadOnly = true;
			this._Text1_34.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_34.SelectTextOnEnter = true;
			this._Text1_34.Size = new System.Drawing.Size(100, 23);
			this._Text1_34.SuppressMessages = false;
			this._Text1_34.SuppressSelectOnFocus = false;
			this._Text1_34.TabIndex = 56;
			this._Text1_34.Tag = "ND";
			this._Text1_34.Text = "VoidRecord";
			this._Text1_34.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this._Text1_34.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_34.DoubleClick += new System.EventHandler(this.Text1_DoubleClick);
			// 
			// _Text1_28
			// 
			this._Text1_28.AcceptsReturn = true;
			this._Text1_28.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_28.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_28.DataChanged = true;
			this._Text1_28.DataField = "lgrtrn.entdte";
			this._Text1_28.Enabled = false;
			this._Text1_28.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_28.HasChangeHistory = false;
			this._Text1_28.HasSecurity = false;
			this._Text1_28.HideCaret = false;
			this._Text1_28.IsGridTextBox = false;
			this._Text1_28.KillF7Default = false;
			this._Text1_28.Location = new System.Drawing.Point(100, 27);
			this._Text1_28.MaximumSize = new System.Drawing.Size(125, 23);
			this._Text1_28.MaxLength = 0;
			this._Text1_28.MinimumSize = new System.Drawing.Size(50, 23);
			this._Text1_28.Name = "_Text1_28";
			this._Text1_28.ReadOnly = true;
			this._Text1_28.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_28.SelectTextOnEnter = true;
			this._Text1_28.Size = new System.Drawing.Size(100, 23);
			this._Text1_28.SuppressMessages = false;
			this._Text1_28.SuppressSelectOnFocus = false;
			this._Text1_28.TabIndex = 41;
			this._Text1_28.Tag = "";
			this._Text1_28.Text = "Entered";
			this._Text1_28.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_28.TextChanged += new System.EventHandler(this.Text1_TextChanged);
			this._Text1_28.DoubleClick += new System.EventHandler(this.Text1_DoubleClick);
			this._Text1_28.Enter += new System.EventHandler(this.Text1_Enter);
			this._Text1_28.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
			this._Text1_28.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
			this._Text1_28.Leave += new System.EventHandler(this.Text1_Leave);
			// 
			// _Text1_30
			// 
			this._Text1_30.AcceptsReturn = true;
			this._Text1_30.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_30.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_30.DataChanged = true;
			this._Text1_30.DataField = "lgrtrn.usrnme";
			this._Text1_30.Enabled = false;
			this._Text1_30.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_30.HasChangeHistory = false;
			this._Text1_30.HasSecurity = false;
			this._Text1_30.HideCaret = false;
			this._Text1_30.IsGridTextBox = false;
			this._Text1_30.KillF7Default = false;
			this._Text1_30.Location = new System.Drawing.Point(280, 27);
			this._Text1_30.MaximumSize = new System.Drawing.Size(125, 23);
			this._Text1_30.MaxLength = 0;
			this._Text1_30.MinimumSize = new System.Drawing.Size(50, 23);
			this._Text1_30.Name = "_Text1_30";
			this._Text1_30.ReadOnly = true;
			this._Text1_30.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_30.SelectTextOnEnter = true;
			this._Text1_30.Size = new System.Drawing.Size(100, 23);
			this._Text1_30.SuppressMessages = false;
			this._Text1_30.SuppressSelectOnFocus = false;
			this._Text1_30.TabIndex = 40;
			this._Text1_30.TabStop = false;
			this._Text1_30.Tag = "";
			this._Text1_30.Text = "User Name";
			this._Text1_30.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_30.TextChanged += new System.EventHandler(this.Text1_TextChanged);
			this._Text1_30.DoubleClick += new System.EventHandler(this.Text1_DoubleClick);
			this._Text1_30.Enter += new System.EventHandler(this.Text1_Enter);
			this._Text1_30.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
			this._Text1_30.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
			this._Text1_30.Leave += new System.EventHandler(this.Text1_Leave);
			// 
			// _Text1_9
			// 
			this._Text1_9.AcceptsReturn = true;
			this._Text1_9.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_9.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_9.DataChanged = true;
			this._Text1_9.DataField = "lgrtrn.srcnum";
			this._Text1_9.Enabled = false;
			this._Text1_9.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_9.HasChangeHistory = false;
			this._Text1_9.HasSecurity = false;
			this._Text1_9.HideCaret = false;
			this._Text1_9.IsGridTextBox = false;
			this._Text1_9.KillF7Default = false;
			this._Text1_9.Location = new System.Drawing.Point(460, 0);
			this._Text1_9.MaximumSize = new System.Drawing.Size(125, 23);
			this._Text1_9.MaxLength = 0;
			this._Text1_9.MinimumSize = new System.Drawing.Size(50, 23);
			this._Text1_9.Name = "_Text1_9";
			this._Text1_9.ReadOnly = true;
			this._Text1_9.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_9.SelectTextOnEnter = true;
			this._Text1_9.Size = new System.Drawing.Size(100, 23);
			this._Text1_9.SuppressMessages = false;
			this._Text1_9.SuppressSelectOnFocus = false;
			this._Text1_9.TabIndex = 54;
			this._Text1_9.Tag = "";
			this._Text1_9.Text = "Source";
			this._Text1_9.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_9.TextChanged += new System.EventHandler(this.Text1_TextChanged);
			this._Text1_9.DoubleClick += new System.EventHandler(this.Text1_DoubleClick);
			this._Text1_9.Enter += new System.EventHandler(this.Text1_Enter);
			this._Text1_9.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
			this._Text1_9.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
			this._Text1_9.Leave += new System.EventHandler(this.Text1_Leave);
			// 
			// _Text1_25
			// 
			this._Text1_25.AcceptsReturn = true;
			this._Text1_25.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_25.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_25.DataChanged = true;
			this._Text1_25.DataField = "mscfld.postpr";
			this._Text1_25.Enabled = false;
			this._Text1_25.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_25.HasChangeHistory = false;
			this._Text1_25.HasSecurity = false;
			this._Text1_25.HideCaret = false;
			this._Text1_25.IsGridTextBox = false;
			this._Text1_25.KillF7Default = false;
			this._Text1_25.Location = new System.Drawing.Point(460, 27);
			this._Text1_25.MaximumSize = new System.Drawing.Size(125, 23);
			this._Text1_25.MaxLength = 0;
			this._Text1_25.MinimumSize = new System.Drawing.Size(50, 23);
			this._Text1_25.Name = "_Text1_25";
			this._Text1_25.ReadOnly = true;
			this._Text1_25.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_25.SelectTextOnEnter = true;
			this._Text1_25.Size = new System.Drawing.Size(100, 23);
			this._Text1_25.SuppressMessages = false;
			this._Text1_25.SuppressSelectOnFocus = false;
			this._Text1_25.TabIndex = 42;
			this._Text1_25.TabStop = false;
			this._Text1_25.Tag = "";
			this._Text1_25.Text = "Period";
			this._Text1_25.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_25.TextChanged += new System.EventHandler(this.Text1_TextChanged);
			this._Text1_25.DoubleClick += new System.EventHandler(this.Text1_DoubleClick);
			this._Text1_25.Enter += new System.EventHandler(this.Text1_Enter);
			this._Text1_25.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
			this._Text1_25.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
			this._Text1_25.Leave += new System.EventHandler(this.Text1_Leave);
			// 
			// _Label2_0
			// 
			this._Label2_0.BackColor = System.Drawing.SystemColors.Window;
			this._Label2_0.Cursor = System.Windows.Forms.Cursors.Default;
			this._Label2_0.DataChanged = false;
			this._Label2_0.DataField = "";
			this._Label2_0.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Label2_0.HasChangeHistory = false;
			this._Label2_0.HasSecurity = false;
			this._Label2_0.HideCaret = false;
			this._Label2_0.IsGridTextBox = false;
			this._Label2_0.KillF7Default = false;
			this._Label2_0.Location = new System.Drawing.Point(640, 0);
			this._Label2_0.MaximumSize = new System.Drawing.Size(125, 23);
			this._Label2_0.MinimumSize = new System.Drawing.Size(50, 23);
			this._Label2_0.Name = "_Label2_0";
			this._Label2_0.ReadOnly = true;
			this._Label2_0.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Label2_0.SelectTextOnEnter = true;
			this._Label2_0.Size = new System.Drawing.Size(100, 23);
			this._Label2_0.SuppressMessages = false;
			this._Label2_0.SuppressSelectOnFocus = false;
			this._Label2_0.TabIndex = 51;
			this._Label2_0.TabStop = false;
			this._Label2_0.Tag = "";
			this._Label2_0.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this._Label2_0.UnderlineColor = System.Drawing.Color.Red;
			// 
			// _Text1_11
			// 
			this._Text1_11.AcceptsReturn = true;
			this._Text1_11.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_11.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_11.DataChanged = true;
			this._Text1_11.DataField = "lgrtrn.arcrec";
			this._Text1_11.Enabled = false;
			this._Text1_11.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_11.HasChangeHistory = false;
			this._Text1_11.HasSecurity = false;
			this._Text1_11.HideCaret = false;
			this._Text1_11.IsGridTextBox = false;
			this._Text1_11.KillF7Default = false;
			this._Text1_11.Location = new System.Drawing.Point(280, 0);
			this._Text1_11.MaximumSize = new System.Drawing.Size(125, 23);
			this._Text1_11.MaxLength = 0;
			this._Text1_11.MinimumSize = new System.Drawing.Size(50, 23);
			this._Text1_11.Name = "_Text1_11";
			this._Text1_11.ReadOnly = true;
			this._Text1_11.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_11.SelectTextOnEnter = true;
			this._Text1_11.Size = new System.Drawing.Size(100, 23);
			this._Text1_11.SuppressMessages = false;
			this._Text1_11.SuppressSelectOnFocus = false;
			this._Text1_11.TabIndex = 49;
			this._Text1_11.TabStop = false;
			this._Text1_11.Tag = "";
			this._Text1_11.Text = "Arch. Rec.#";
			this._Text1_11.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this._Text1_11.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_11.TextChanged += new System.EventHandler(this.Text1_TextChanged);
			this._Text1_11.DoubleClick += new System.EventHandler(this.Text1_DoubleClick);
			this._Text1_11.Enter += new System.EventHandler(this.Text1_Enter);
			this._Text1_11.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
			this._Text1_11.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
			this._Text1_11.Leave += new System.EventHandler(this.Text1_Leave);
			// 
			// _Label2_1
			// 
			this._Label2_1.BackColor = System.Drawing.SystemColors.Window;
			this._Label2_1.Cursor = System.Windows.Forms.Cursors.Default;
			this._Label2_1.DataChanged = false;
			this._Label2_1.DataField = "";
			this._Label2_1.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Label2_1.HasChangeHistory = false;
			this._Label2_1.HasSecurity = false;
			this._Label2_1.HideCaret = false;
			this._Label2_1.IsGridTextBox = false;
			this._Label2_1.KillF7Default = false;
			this._Label2_1.Location = new System.Drawing.Point(820, 0);
			this._Label2_1.MaximumSize = new System.Drawing.Size(125, 23);
			this._Label2_1.MinimumSize = new System.Drawing.Size(50, 23);
			this._Label2_1.Name = "_Label2_1";
			this._Label2_1.ReadOnly = true;
			this._Label2_1.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Label2_1.SelectTextOnEnter = true;
			this._Label2_1.Size = new System.Drawing.Size(100, 23);
			this._Label2_1.SuppressMessages = false;
			this._Label2_1.SuppressSelectOnFocus = false;
			this._Label2_1.TabIndex = 52;
			this._Label2_1.TabStop = false;
			this._Label2_1.Tag = "";
			this._Label2_1.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this._Label2_1.UnderlineColor = System.Drawing.Color.Red;
			// 
			// _Text1_31
			// 
			this._Text1_31.AcceptsReturn = true;
			this._Text1_31.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_31.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_31.DataChanged = true;
			this._Text1_31.DataField = "lgrtrn.lgrrec";
			this._Text1_31.Enabled = false;
			this._Text1_31.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_31.HasChangeHistory = false;
			this._Text1_31.HasSecurity = false;
			this._Text1_31.HideCaret = false;
			this._Text1_31.IsGridTextBox = false;
			this._Text1_31.KillF7Default = false;
			this._Text1_31.Location = new System.Drawing.Point(820, 27);
			this._Text1_31.MaximumSize = new System.Drawing.Size(125, 23);
			this._Text1_31.MaxLength = 0;
			this._Text1_31.MinimumSize = new System.Drawing.Size(50, 23);
			this._Text1_31.Name = "_Text1_31";
			this._Text1_31.ReadOnly = true;
			this._Text1_31.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_31.SelectTextOnEnter = true;
			this._Text1_31.Size = new System.Drawing.Size(100, 23);
			this._Text1_31.SuppressMessages = false;
			this._Text1_31.SuppressSelectOnFocus = false;
			this._Text1_31.TabIndex = 39;
			this._Text1_31.Tag = "";
			this._Text1_31.Text = "LgrRef";
			this._Text1_31.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this._Text1_31.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_31.TextChanged += new System.EventHandler(this.Text1_TextChanged);
			this._Text1_31.DoubleClick += new System.EventHandler(this.Text1_DoubleClick);
			this._Text1_31.Enter += new System.EventHandler(this.Text1_Enter);
			this._Text1_31.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
			this._Text1_31.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
			this._Text1_31.Leave += new System.EventHandler(this.Text1_Leave);
			// 
			// _Btn_Find_0
			// 
			this._Btn_Find_0.BackColor = System.Drawing.Color.FromArgb(255, 255, 128);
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
			this._Btn_Find_0.Location = new System.Drawing.Point(36, 65);
			this._Btn_Find_0.MouseIcon = null;
			this._Btn_Find_0.Name = "_Btn_Find_0";
			this._Btn_Find_0.Redraw = true;
			this._Btn_Find_0.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Btn_Find_0.Size = new System.Drawing.Size(4, 20);
			this._Btn_Find_0.TabIndex = 58;
			this._Btn_Find_0.TabStop = false;
			_Btn_Find_0_TextWidthStringFormat.Alignment = System.Drawing.StringAlignment.Near;
			_Btn_Find_0_TextWidthStringFormat.FormatFlags = ((System.Drawing.StringFormatFlags)(((System.Drawing.StringFormatFlags.FitBlackBox | System.Drawing.StringFormatFlags.LineLimit) 
            | System.Drawing.StringFormatFlags.NoClip)));
			_Btn_Find_0_TextWidthStringFormat.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.None;
			_Btn_Find_0_TextWidthStringFormat.LineAlignment = System.Drawing.StringAlignment.Near;
			_Btn_Find_0_TextWidthStringFormat.Trimming = System.Drawing.StringTrimming.None;
			this._Btn_Find_0.TextWidthStringFormat = _Btn_Find_0_TextWidthStringFormat;
			this.ToolTip1.SetToolTip(this._Btn_Find_0, "Searchable field (use PgUp and PgDn)");
			this._Btn_Find_0.Visible = false;
			// 
			// _Btn_View_1
			// 
			this._Btn_View_1.BackColor = System.Drawing.SystemColors.Control;
			this._Btn_View_1.Cursor = System.Windows.Forms.Cursors.Default;
			this._Btn_View_1.ForeColor = System.Drawing.SystemColors.ControlText;
			this._Btn_View_1.Location = new System.Drawing.Point(5, 3);
			this._Btn_View_1.Name = "_Btn_View_1";
			this._Btn_View_1.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Btn_View_1.Size = new System.Drawing.Size(110, 25);
			this._Btn_View_1.TabIndex = 55;
			this._Btn_View_1.TabStop = false;
			this._Btn_View_1.Text = "Go to Source";
			this.ToolTip1.SetToolTip(this._Btn_View_1, "Open the window of the original  entry");
			this._Btn_View_1.UseVisualStyleBackColor = true;
			this._Btn_View_1.Click += new System.EventHandler(this.Btn_View_Click);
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
			this._Btn_Sht_0.Image = ((System.Drawing.Image)(resources.GetObject("_Btn_Sht_0.Image")));
			this._Btn_Sht_0.Location = new System.Drawing.Point(16, 65);
			this._Btn_Sht_0.Name = "_Btn_Sht_0";
			this._Btn_Sht_0.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Btn_Sht_0.Size = new System.Drawing.Size(20, 23);
			this._Btn_Sht_0.TabIndex = 31;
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
			this._Btn_Wnd_0.Image = global::ZalriRix.MasterBuilder.Properties.Resources.Lookup;
			this._Btn_Wnd_0.Location = new System.Drawing.Point(0, 65);
			this._Btn_Wnd_0.Name = "_Btn_Wnd_0";
			this._Btn_Wnd_0.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Btn_Wnd_0.Size = new System.Drawing.Size(20, 23);
			this._Btn_Wnd_0.TabIndex = 30;
			this._Btn_Wnd_0.TabStop = false;
			this.ToolTip1.SetToolTip(this._Btn_Wnd_0, "Display lookup window");
			this._Btn_Wnd_0.UseVisualStyleBackColor = false;
			this._Btn_Wnd_0.Visible = false;
			this._Btn_Wnd_0.Click += new System.EventHandler(this.Btn_Wnd_Click);
			this._Btn_Wnd_0.MouseEnter += new System.EventHandler(this.Btn_Wnd_MouseEnter);
			this._Btn_Wnd_0.MouseLeave += new System.EventHandler(this.Btn_Wnd_MouseLeave);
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
			this.MainMenu1.Size = new System.Drawing.Size(964, 24);
			this.MainMenu1.TabIndex = 63;
			// 
			// Mnu_File
			// 
			this.Mnu_File.BackColor = System.Drawing.SystemColors.Control;
			this.Mnu_File.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.Mnu_New,
            this.Mnu_Save,
            this.Mnu_Recall,
            this.Mnu_FileSep2,
            this.Mnu_Find,
            this.Mnu_Count,
            this.Mnu_FileSep,
            this.Mnu_Print,
            this.Mnu_FileSep3,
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
			// Mnu_FileSep
			// 
			this.Mnu_FileSep.Name = "Mnu_FileSep";
			this.Mnu_FileSep.Size = new System.Drawing.Size(226, 6);
			// 
			// Mnu_Print
			// 
			this.Mnu_Print.Name = "Mnu_Print";
			this.Mnu_Print.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.P)));
			this.Mnu_Print.Size = new System.Drawing.Size(229, 22);
			this.Mnu_Print.Text = "&Print";
			this.Mnu_Print.Click += new System.EventHandler(this.Mnu_Print_Click);
			// 
			// Mnu_FileSep3
			// 
			this.Mnu_FileSep3.Name = "Mnu_FileSep3";
			this.Mnu_FileSep3.Size = new System.Drawing.Size(226, 6);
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
            this.Mnu_Copy,
            this.Mnu_Paste,
            this.Mnu_EditSep2,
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
			// Mnu_Delete
			// 
			this.Mnu_Delete.Name = "Mnu_Delete";
			this.Mnu_Delete.Size = new System.Drawing.Size(182, 22);
			this.Mnu_Delete.Text = "&Void Transaction";
			this.Mnu_Delete.Click += new System.EventHandler(this.Mnu_Delete_Click);
			// 
			// Mnu_Copy
			// 
			this.Mnu_Copy.Name = "Mnu_Copy";
			this.Mnu_Copy.Size = new System.Drawing.Size(182, 22);
			this.Mnu_Copy.Text = "&Copy Transaction";
			this.Mnu_Copy.Click += new System.EventHandler(this.Mnu_Copy_Click);
			// 
			// Mnu_Paste
			// 
			this.Mnu_Paste.Name = "Mnu_Paste";
			this.Mnu_Paste.Size = new System.Drawing.Size(182, 22);
			this.Mnu_Paste.Text = "&Paste Transaction";
			this.Mnu_Paste.Click += new System.EventHandler(this.Mnu_Paste_Click);
			// 
			// Mnu_EditSep2
			// 
			this.Mnu_EditSep2.Name = "Mnu_EditSep2";
			this.Mnu_EditSep2.Size = new System.Drawing.Size(179, 6);
			// 
			// Mnu_Notes
			// 
			this.Mnu_Notes.Name = "Mnu_Notes";
			this.Mnu_Notes.Size = new System.Drawing.Size(182, 22);
			this.Mnu_Notes.Text = "Transaction &Notes";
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
			this.Mnu_View.BackColor = System.Drawing.SystemColors.Control;
			this.Mnu_View.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.Mnu_ViewRecordHistory,
            this.Mnu_ViewFieldHistory,
            this.toolStripSeparator3,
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
			// toolStripSeparator3
			// 
			this.toolStripSeparator3.Name = "toolStripSeparator3";
			this.toolStripSeparator3.Size = new System.Drawing.Size(149, 6);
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
            this.Mnu_Source,
            this.toolStripSeparator2,
            this.Mnu_ViewRelatedRecords,
            this.Mnu_ViewElectronicReceipt,
            this.Mnu_ViewSummaryPayrollPostingLog});
			this.Mnu_Options.ForeColor = System.Drawing.SystemColors.ControlText;
			this.Mnu_Options.Name = "Mnu_Options";
			this.Mnu_Options.Size = new System.Drawing.Size(61, 20);
			this.Mnu_Options.Text = "&Options";
			// 
			// Mnu_Source
			// 
			this.Mnu_Source.Name = "Mnu_Source";
			this.Mnu_Source.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.F1)));
			this.Mnu_Source.Size = new System.Drawing.Size(258, 22);
			this.Mnu_Source.Tag = "NOTSECURE";
			this.Mnu_Source.Text = "&Go to Source";
			this.Mnu_Source.Click += new System.EventHandler(this.Mnu_Source_Click);
			// 
			// toolStripSeparator2
			// 
			this.toolStripSeparator2.Name = "toolStripSeparator2";
			this.toolStripSeparator2.Size = new System.Drawing.Size(255, 6);
			// 
			// Mnu_ViewRelatedRecords
			// 
			this.Mnu_ViewRelatedRecords.Name = "Mnu_ViewRelatedRecords";
			this.Mnu_ViewRelatedRecords.Size = new System.Drawing.Size(258, 22);
			this.Mnu_ViewRelatedRecords.Tag = "mscfld.13000a";
			this.Mnu_ViewRelatedRecords.Text = "View &Related Records";
			this.Mnu_ViewRelatedRecords.Click += new System.EventHandler(this.Mnu_ViewRelatedRecords_Click);
			// 
			// Mnu_ViewElectronicReceipt
			// 
			this.Mnu_ViewElectronicReceipt.Enabled = false;
			this.Mnu_ViewElectronicReceipt.Name = "Mnu_ViewElectronicReceipt";
			this.Mnu_ViewElectronicReceipt.Size = new System.Drawing.Size(258, 22);
			this.Mnu_ViewElectronicReceipt.Tag = "mscfld.13000b";
			this.Mnu_ViewElectronicReceipt.Text = "View &Electronic Receipt";
			this.Mnu_ViewElectronicReceipt.Click += new System.EventHandler(this.Mnu_ViewCreditCardReceipt_Click);
			// 
			// Mnu_ViewSummaryPayrollPostingLog
			// 
			this.Mnu_ViewSummaryPayrollPostingLog.Enabled = false;
			this.Mnu_ViewSummaryPayrollPostingLog.Name = "Mnu_ViewSummaryPayrollPostingLog";
			this.Mnu_ViewSummaryPayrollPostingLog.Size = new System.Drawing.Size(258, 22);
			this.Mnu_ViewSummaryPayrollPostingLog.Text = "View Summary Payroll Posting Log";
			this.Mnu_ViewSummaryPayrollPostingLog.Click += new System.EventHandler(this.Mnu_ViewSummaryPayrollPostingLog_Click);
			// 
			// Mnu_Costs
			// 
			this.Mnu_Costs.BackColor = System.Drawing.SystemColors.Control;
			this.Mnu_Costs.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.Mnu_JobCost,
            this.Mnu_Equipment,
            this.Mnu_CostsSep,
            this.Mnu_EqpRev});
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
			// Mnu_CostsSep
			// 
			this.Mnu_CostsSep.Name = "Mnu_CostsSep";
			this.Mnu_CostsSep.Size = new System.Drawing.Size(201, 6);
			// 
			// Mnu_EqpRev
			// 
			this.Mnu_EqpRev.Enabled = false;
			this.Mnu_EqpRev.Name = "Mnu_EqpRev";
			this.Mnu_EqpRev.Size = new System.Drawing.Size(204, 22);
			this.Mnu_EqpRev.Text = "Equipment &Revenue";
			this.Mnu_EqpRev.Click += new System.EventHandler(this.Mnu_EqpRev_Click);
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
			this._Mnu_Pop_0.Text = "Display Lookup Window";
			this._Mnu_Pop_0.Click += new System.EventHandler(this.Mnu_Pop_Click);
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
			this.Text2.IsGridTextBox = false;
			this.Text2.KillF7Default = false;
			this.Text2.Location = new System.Drawing.Point(134, 347);
			this.Text2.MaxLength = 0;
			this.Text2.Name = "Text2";
			this.Text2.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.Text2.SelectTextOnEnter = true;
			this.Text2.Size = new System.Drawing.Size(216, 16);
			this.Text2.SuppressMessages = false;
			this.Text2.SuppressSelectOnFocus = false;
			this.Text2.TabIndex = 62;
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
			this.Grid1.CellAlignment = ((short)(0));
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
			this.Grid1.CellPictureAlignment = ((short)(0));
			this.Grid1.Clip = "";
			this.Grid1.Col = 1;
			this.Grid1.Cols = 20;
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
			this.Grid1.CursorDirection = ((short)(0));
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
			this.Grid1.Location = new System.Drawing.Point(0, 251);
			this.Grid1.Lookup = false;
			this.Grid1.MaxRows = 5000;
			this.Grid1.MouseIcon = null;
			this.Grid1.Name = "Grid1";
			this.Grid1.NoEditFlag = false;
			this.Grid1.Outlook = false;
			this.Grid1.Picklist = false;
			this.Grid1.PictureBackColor = System.Drawing.SystemColors.Window;
			this.Grid1.PictureType = ((short)(0));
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
			this.Grid1.Size = new System.Drawing.Size(964, 201);
			this.Grid1.SortColumn = 0;
			this.Grid1.SortOrder = System.Windows.Forms.SortOrder.None;
			this.Grid1.SuppressEnterCell = false;
			this.Grid1.SuppressLeaveCell = false;
			this.Grid1.SupressDefault = false;
			this.Grid1.TabIndex = 18;
			this.Grid1.Tag = "lgtnln";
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
			// 
			// _Text1_15
			// 
			this._Text1_15.AcceptsReturn = true;
			this._Text1_15.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_15.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_15.DataChanged = true;
			this._Text1_15.DataField = "lgrtrn.active";
			this._Text1_15.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_15.HasChangeHistory = false;
			this._Text1_15.HasSecurity = false;
			this._Text1_15.HideCaret = false;
			this._Text1_15.IsGridTextBox = false;
			this._Text1_15.KillF7Default = false;
			this._Text1_15.Location = new System.Drawing.Point(5, 152);
			this._Text1_15.MaxLength = 0;
			this._Text1_15.Name = "_Text1_15";
			this._Text1_15.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_15.SelectTextOnEnter = true;
			this._Text1_15.Size = new System.Drawing.Size(55, 23);
			this._Text1_15.SuppressMessages = false;
			this._Text1_15.SuppressSelectOnFocus = false;
			this._Text1_15.TabIndex = 60;
			this._Text1_15.Tag = " ND";
			this._Text1_15.Text = "Active";
			this._Text1_15.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_15.Visible = false;
			this._Text1_15.TextChanged += new System.EventHandler(this.Text1_TextChanged);
			this._Text1_15.DoubleClick += new System.EventHandler(this.Text1_DoubleClick);
			this._Text1_15.Enter += new System.EventHandler(this.Text1_Enter);
			this._Text1_15.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
			this._Text1_15.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
			this._Text1_15.Leave += new System.EventHandler(this.Text1_Leave);
			// 
			// Check1
			// 
			this.Check1.AutoSize = true;
			this.Check1.BackColor = System.Drawing.SystemColors.Control;
			this.Check1.Cursor = System.Windows.Forms.Cursors.Default;
			this.Check1.DataChanged = false;
			this.Check1.DataField = "";
			this.Check1.Enabled = false;
			this.Check1.ForeColor = System.Drawing.SystemColors.WindowText;
			this.Check1.HasChangeHistory = false;
			this.Check1.HasSecurity = false;
			this.Check1.Location = new System.Drawing.Point(732, 116);
			this.Check1.Name = "Check1";
			this.Check1.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.Check1.Size = new System.Drawing.Size(179, 19);
			this.Check1.TabIndex = 59;
			this.Check1.TabStop = false;
			this.Check1.Tag = "ND";
			this.Check1.Text = "Active in Bank Reconciliation";
			this.Check1.UseVisualStyleBackColor = false;
			this.Check1.CheckStateChanged += new System.EventHandler(this.Check1_CheckStateChanged);
			this.Check1.Click += new System.EventHandler(this.Check1_Click);
			this.Check1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Check1_KeyDown);
			this.Check1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Check1_KeyPress);
			// 
			// _Text1_13
			// 
			this._Text1_13.AcceptsReturn = true;
			this._Text1_13.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_13.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_13.DataChanged = true;
			this._Text1_13.DataField = "lgrtrn.state_";
			this._Text1_13.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_13.HasChangeHistory = false;
			this._Text1_13.HasSecurity = false;
			this._Text1_13.HideCaret = false;
			this._Text1_13.IsGridTextBox = false;
			this._Text1_13.KillF7Default = false;
			this._Text1_13.Location = new System.Drawing.Point(460, 222);
			this._Text1_13.MaxLength = 0;
			this._Text1_13.Name = "_Text1_13";
			this._Text1_13.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_13.SelectTextOnEnter = true;
			this._Text1_13.Size = new System.Drawing.Size(40, 23);
			this._Text1_13.SuppressMessages = false;
			this._Text1_13.SuppressSelectOnFocus = false;
			this._Text1_13.TabIndex = 14;
			this._Text1_13.Tag = " ";
			this._Text1_13.Text = "Ste";
			this._Text1_13.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_13.TextChanged += new System.EventHandler(this.Text1_TextChanged);
			this._Text1_13.DoubleClick += new System.EventHandler(this.Text1_DoubleClick);
			this._Text1_13.Enter += new System.EventHandler(this.Text1_Enter);
			this._Text1_13.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
			this._Text1_13.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
			this._Text1_13.Leave += new System.EventHandler(this.Text1_Leave);
			// 
			// Reverse
			// 
			this.Reverse.AutoSize = true;
			this.Reverse.BackColor = System.Drawing.SystemColors.Control;
			this.Reverse.Cursor = System.Windows.Forms.Cursors.Default;
			this.Reverse.DataChanged = false;
			this.Reverse.DataField = "";
			this.Reverse.ForeColor = System.Drawing.SystemColors.WindowText;
			this.Reverse.HasChangeHistory = false;
			this.Reverse.HasSecurity = false;
			this.Reverse.Location = new System.Drawing.Point(732, 224);
			this.Reverse.Name = "Reverse";
			this.Reverse.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.Reverse.Size = new System.Drawing.Size(142, 19);
			this.Reverse.TabIndex = 17;
			this.Reverse.Tag = "ND";
			this.Reverse.Text = "Reverse in next period";
			this.Reverse.UseVisualStyleBackColor = false;
			this.Reverse.CheckStateChanged += new System.EventHandler(this.Reverse_CheckStateChanged);
			this.Reverse.Click += new System.EventHandler(this.Reverse_Click);
			this.Reverse.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Check1_KeyDown);
			this.Reverse.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Reverse_KeyPress);
			// 
			// _Text1_12
			// 
			this._Text1_12.AcceptsReturn = true;
			this._Text1_12.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this._Text1_12.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_12.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_12.DataChanged = true;
			this._Text1_12.DataField = "lgrtrn.zipcde";
			this._Text1_12.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_12.HasChangeHistory = false;
			this._Text1_12.HasSecurity = false;
			this._Text1_12.HideCaret = false;
			this._Text1_12.IsGridTextBox = false;
			this._Text1_12.KillF7Default = false;
			this._Text1_12.Location = new System.Drawing.Point(545, 222);
			this._Text1_12.MaximumSize = new System.Drawing.Size(140, 23);
			this._Text1_12.MaxLength = 0;
			this._Text1_12.MinimumSize = new System.Drawing.Size(40, 23);
			this._Text1_12.Name = "_Text1_12";
			this._Text1_12.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_12.SelectTextOnEnter = true;
			this._Text1_12.Size = new System.Drawing.Size(115, 23);
			this._Text1_12.SuppressMessages = false;
			this._Text1_12.SuppressSelectOnFocus = false;
			this._Text1_12.TabIndex = 15;
			this._Text1_12.Tag = " ";
			this._Text1_12.Text = "Zip";
			this._Text1_12.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_12.TextChanged += new System.EventHandler(this.Text1_TextChanged);
			this._Text1_12.DoubleClick += new System.EventHandler(this.Text1_DoubleClick);
			this._Text1_12.Enter += new System.EventHandler(this.Text1_Enter);
			this._Text1_12.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
			this._Text1_12.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
			this._Text1_12.Leave += new System.EventHandler(this.Text1_Leave);
			// 
			// _Text1_10
			// 
			this._Text1_10.AcceptsReturn = true;
			this._Text1_10.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_10.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_10.DataChanged = true;
			this._Text1_10.DataField = "lgrtrn.ctynme";
			this._Text1_10.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_10.HasChangeHistory = false;
			this._Text1_10.HasSecurity = false;
			this._Text1_10.HideCaret = false;
			this._Text1_10.IsGridTextBox = false;
			this._Text1_10.KillF7Default = false;
			this._Text1_10.Location = new System.Drawing.Point(460, 195);
			this._Text1_10.MaximumSize = new System.Drawing.Size(250, 23);
			this._Text1_10.MaxLength = 0;
			this._Text1_10.MinimumSize = new System.Drawing.Size(150, 23);
			this._Text1_10.Name = "_Text1_10";
			this._Text1_10.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_10.SelectTextOnEnter = true;
			this._Text1_10.Size = new System.Drawing.Size(200, 23);
			this._Text1_10.SuppressMessages = false;
			this._Text1_10.SuppressSelectOnFocus = false;
			this._Text1_10.TabIndex = 13;
			this._Text1_10.Tag = " ";
			this._Text1_10.Text = "City";
			this._Text1_10.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_10.TextChanged += new System.EventHandler(this.Text1_TextChanged);
			this._Text1_10.DoubleClick += new System.EventHandler(this.Text1_DoubleClick);
			this._Text1_10.Enter += new System.EventHandler(this.Text1_Enter);
			this._Text1_10.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
			this._Text1_10.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
			this._Text1_10.Leave += new System.EventHandler(this.Text1_Leave);
			// 
			// Combo1
			// 
			this.Combo1.BackColor = System.Drawing.SystemColors.Window;
			this.Combo1.Cursor = System.Windows.Forms.Cursors.Default;
			this.Combo1.DataChanged = false;
			this.Combo1.DataField = "lgrtrn.status";
			this.Combo1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.Combo1.DropDownStyleIsDropDown = false;
			this.Combo1.ForeColor = System.Drawing.SystemColors.WindowText;
			this.Combo1.HasChangeHistory = false;
			this.Combo1.HasSecurity = false;
			this.Combo1.Location = new System.Drawing.Point(771, 60);
			this.Combo1.Name = "Combo1";
			this.Combo1.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.Combo1.Size = new System.Drawing.Size(170, 23);
			this.Combo1.TabIndex = 16;
			this.Combo1.Tag = "";
			this.Combo1.SelectedIndexChanged += new System.EventHandler(this.combo_SelectedIndexChanged);
			this.Combo1.Click += new System.EventHandler(this.combo_Click);
			this.Combo1.Enter += new System.EventHandler(this.combo_Enter);
			this.Combo1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.combo_KeyDown);
			this.Combo1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.combo_KeyPress);
			// 
			// _Text1_8
			// 
			this._Text1_8.AcceptsReturn = true;
			this._Text1_8.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_8.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_8.DataChanged = true;
			this._Text1_8.DataField = "lgrtrn.vndnum";
			this._Text1_8.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_8.HasChangeHistory = false;
			this._Text1_8.HasSecurity = false;
			this._Text1_8.HideCaret = false;
			this._Text1_8.IsGridTextBox = false;
			this._Text1_8.KillF7Default = false;
			this._Text1_8.Location = new System.Drawing.Point(460, 60);
			this._Text1_8.MaximumSize = new System.Drawing.Size(250, 23);
			this._Text1_8.MaxLength = 0;
			this._Text1_8.MinimumSize = new System.Drawing.Size(150, 23);
			this._Text1_8.Name = "_Text1_8";
			this._Text1_8.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_8.SelectTextOnEnter = true;
			this._Text1_8.Size = new System.Drawing.Size(200, 23);
			this._Text1_8.SuppressMessages = false;
			this._Text1_8.SuppressSelectOnFocus = false;
			this._Text1_8.TabIndex = 8;
			this._Text1_8.Tag = " ";
			this._Text1_8.Text = "Vendor#";
			this._Text1_8.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_8.TextChanged += new System.EventHandler(this.Text1_TextChanged);
			this._Text1_8.DoubleClick += new System.EventHandler(this.Text1_DoubleClick);
			this._Text1_8.Enter += new System.EventHandler(this.Text1_Enter);
			this._Text1_8.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
			this._Text1_8.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
			this._Text1_8.Leave += new System.EventHandler(this.Text1_Leave);
			// 
			// Frame_Total
			// 
			this.Frame_Total.BackColor = System.Drawing.SystemColors.Control;
			this.Frame_Total.Controls.Add(this._Text1_22);
			this.Frame_Total.Controls.Add(this._Label1_16);
			this.Frame_Total.Controls.Add(this.label4);
			this.Frame_Total.Controls.Add(this.label3);
			this.Frame_Total.Controls.Add(this._Text1_34);
			this.Frame_Total.Controls.Add(this._Text1_28);
			this.Frame_Total.Controls.Add(this._Text1_30);
			this.Frame_Total.Controls.Add(this._Text1_9);
			this.Frame_Total.Controls.Add(this._Text1_25);
			this.Frame_Total.Controls.Add(this._Label2_0);
			this.Frame_Total.Controls.Add(this._Text1_11);
			this.Frame_Total.Controls.Add(this._Label2_1);
			this.Frame_Total.Controls.Add(this._Text1_31);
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
			this.Frame_Total.Location = new System.Drawing.Point(0, 458);
			this.Frame_Total.MouseIcon = null;
			this.Frame_Total.Name = "Frame_Total";
			this.Frame_Total.PaintBackground = true;
			this.Frame_Total.Redraw = true;
			this.Frame_Total.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.Frame_Total.Size = new System.Drawing.Size(964, 54);
			this.Frame_Total.TabIndex = 38;
			Frame_Total_TextWidthStringFormat.Alignment = System.Drawing.StringAlignment.Near;
			Frame_Total_TextWidthStringFormat.FormatFlags = ((System.Drawing.StringFormatFlags)(((System.Drawing.StringFormatFlags.FitBlackBox | System.Drawing.StringFormatFlags.LineLimit) 
            | System.Drawing.StringFormatFlags.NoClip)));
			Frame_Total_TextWidthStringFormat.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.None;
			Frame_Total_TextWidthStringFormat.LineAlignment = System.Drawing.StringAlignment.Near;
			Frame_Total_TextWidthStringFormat.Trimming = System.Drawing.StringTrimming.None;
			this.Frame_Total.TextWidthStringFormat = Frame_Total_TextWidthStringFormat;
			// 
			// _Text1_33
			// 
			this._Text1_33.AcceptsReturn = true;
			this._Text1_33.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_33.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_33.DataChanged = true;
			this._Text1_33.DataField = "lgrtrn.ntetxt";
			this._Text1_33.Enabled = false;
			this._Text1_33.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_33.HasChangeHistory = false;
			this._Text1_33.HasSecurity = false;
			this._Text1_33.HideCaret = false;
			this._Text1_33.IsGridTextBox = false;
			this._Text1_33.KillF7Default = false;
			this._Text1_33.Location = new System.Drawing.Point(5, 123);
			this._Text1_33.MaxLength = 0;
			this._Text1_33.Multiline = true;
			this._Text1_33.Name = "_Text1_33";
			this._Text1_33.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_33.SelectTextOnEnter = true;
			this._Text1_33.Size = new System.Drawing.Size(70, 23);
			this._Text1_33.SuppressMessages = false;
			this._Text1_33.SuppressSelectOnFocus = false;
			this._Text1_33.TabIndex = 36;
			this._Text1_33.Tag = "ND";
			this._Text1_33.Text = "Notes (Not visible)";
			this._Text1_33.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_33.Visible = false;
			this._Text1_33.TextChanged += new System.EventHandler(this.Text1_TextChanged);
			this._Text1_33.DoubleClick += new System.EventHandler(this.Text1_DoubleClick);
			this._Text1_33.Enter += new System.EventHandler(this.Text1_Enter);
			this._Text1_33.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
			this._Text1_33.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
			this._Text1_33.Leave += new System.EventHandler(this.Text1_Leave);
			// 
			// _Text1_14
			// 
			this._Text1_14.AcceptsReturn = true;
			this._Text1_14.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_14.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_14.DataChanged = true;
			this._Text1_14.DataField = "lgrtrn.pchord";
			this._Text1_14.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_14.HasChangeHistory = false;
			this._Text1_14.HasSecurity = false;
			this._Text1_14.HideCaret = false;
			this._Text1_14.IsGridTextBox = false;
			this._Text1_14.KillF7Default = false;
			this._Text1_14.Location = new System.Drawing.Point(130, 195);
			this._Text1_14.MaximumSize = new System.Drawing.Size(250, 23);
			this._Text1_14.MaxLength = 0;
			this._Text1_14.MinimumSize = new System.Drawing.Size(150, 23);
			this._Text1_14.Name = "_Text1_14";
			this._Text1_14.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_14.SelectTextOnEnter = true;
			this._Text1_14.Size = new System.Drawing.Size(200, 23);
			this._Text1_14.SuppressMessages = false;
			this._Text1_14.SuppressSelectOnFocus = false;
			this._Text1_14.TabIndex = 6;
			this._Text1_14.Tag = " ";
			this._Text1_14.Text = "Reference#";
			this._Text1_14.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_14.TextChanged += new System.EventHandler(this.Text1_TextChanged);
			this._Text1_14.DoubleClick += new System.EventHandler(this.Text1_DoubleClick);
			this._Text1_14.Enter += new System.EventHandler(this.Text1_Enter);
			this._Text1_14.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
			this._Text1_14.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
			this._Text1_14.Leave += new System.EventHandler(this.Text1_Leave);
			// 
			// _Text1_6
			// 
			this._Text1_6.AcceptsReturn = true;
			this._Text1_6.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_6.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_6.DataChanged = true;
			this._Text1_6.DataField = "lgrtrn.addrs2";
			this._Text1_6.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_6.HasChangeHistory = false;
			this._Text1_6.HasSecurity = false;
			this._Text1_6.HideCaret = false;
			this._Text1_6.IsGridTextBox = false;
			this._Text1_6.KillF7Default = false;
			this._Text1_6.Location = new System.Drawing.Point(460, 168);
			this._Text1_6.MaximumSize = new System.Drawing.Size(250, 23);
			this._Text1_6.MaxLength = 0;
			this._Text1_6.MinimumSize = new System.Drawing.Size(150, 23);
			this._Text1_6.Name = "_Text1_6";
			this._Text1_6.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_6.SelectTextOnEnter = true;
			this._Text1_6.Size = new System.Drawing.Size(200, 23);
			this._Text1_6.SuppressMessages = false;
			this._Text1_6.SuppressSelectOnFocus = false;
			this._Text1_6.TabIndex = 12;
			this._Text1_6.Tag = " ";
			this._Text1_6.Text = "Address2";
			this._Text1_6.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_6.TextChanged += new System.EventHandler(this.Text1_TextChanged);
			this._Text1_6.DoubleClick += new System.EventHandler(this.Text1_DoubleClick);
			this._Text1_6.Enter += new System.EventHandler(this.Text1_Enter);
			this._Text1_6.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
			this._Text1_6.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
			this._Text1_6.Leave += new System.EventHandler(this.Text1_Leave);
			// 
			// _Text1_5
			// 
			this._Text1_5.AcceptsReturn = true;
			this._Text1_5.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_5.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_5.DataChanged = true;
			this._Text1_5.DataField = "lgrtrn.addrs1";
			this._Text1_5.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_5.HasChangeHistory = false;
			this._Text1_5.HasSecurity = false;
			this._Text1_5.HideCaret = false;
			this._Text1_5.IsGridTextBox = false;
			this._Text1_5.KillF7Default = false;
			this._Text1_5.Location = new System.Drawing.Point(460, 141);
			this._Text1_5.MaximumSize = new System.Drawing.Size(250, 23);
			this._Text1_5.MaxLength = 0;
			this._Text1_5.MinimumSize = new System.Drawing.Size(150, 23);
			this._Text1_5.Name = "_Text1_5";
			this._Text1_5.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_5.SelectTextOnEnter = true;
			this._Text1_5.Size = new System.Drawing.Size(200, 23);
			this._Text1_5.SuppressMessages = false;
			this._Text1_5.SuppressSelectOnFocus = false;
			this._Text1_5.TabIndex = 11;
			this._Text1_5.Tag = " ";
			this._Text1_5.Text = "Address1";
			this._Text1_5.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_5.TextChanged += new System.EventHandler(this.Text1_TextChanged);
			this._Text1_5.DoubleClick += new System.EventHandler(this.Text1_DoubleClick);
			this._Text1_5.Enter += new System.EventHandler(this.Text1_Enter);
			this._Text1_5.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
			this._Text1_5.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
			this._Text1_5.Leave += new System.EventHandler(this.Text1_Leave);
			// 
			// _Text1_4
			// 
			this._Text1_4.AcceptsReturn = true;
			this._Text1_4.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_4.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_4.DataChanged = true;
			this._Text1_4.DataField = "lgrtrn.payee2";
			this._Text1_4.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_4.HasChangeHistory = false;
			this._Text1_4.HasSecurity = false;
			this._Text1_4.HideCaret = false;
			this._Text1_4.IsGridTextBox = false;
			this._Text1_4.KillF7Default = false;
			this._Text1_4.Location = new System.Drawing.Point(460, 114);
			this._Text1_4.MaximumSize = new System.Drawing.Size(250, 23);
			this._Text1_4.MaxLength = 0;
			this._Text1_4.MinimumSize = new System.Drawing.Size(150, 23);
			this._Text1_4.Name = "_Text1_4";
			this._Text1_4.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_4.SelectTextOnEnter = true;
			this._Text1_4.Size = new System.Drawing.Size(200, 23);
			this._Text1_4.SuppressMessages = false;
			this._Text1_4.SuppressSelectOnFocus = false;
			this._Text1_4.TabIndex = 10;
			this._Text1_4.Tag = " ";
			this._Text1_4.Text = "Payee2";
			this._Text1_4.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_4.TextChanged += new System.EventHandler(this.Text1_TextChanged);
			this._Text1_4.DoubleClick += new System.EventHandler(this.Text1_DoubleClick);
			this._Text1_4.Enter += new System.EventHandler(this.Text1_Enter);
			this._Text1_4.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
			this._Text1_4.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
			this._Text1_4.Leave += new System.EventHandler(this.Text1_Leave);
			// 
			// _Text1_0
			// 
			this._Text1_0.AcceptsReturn = true;
			this._Text1_0.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_0.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_0.DataChanged = true;
			this._Text1_0.DataField = "lgrtrn.recnum";
			this._Text1_0.Enabled = false;
			this._Text1_0.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_0.HasChangeHistory = false;
			this._Text1_0.HasSecurity = false;
			this._Text1_0.HideCaret = false;
			this._Text1_0.IsGridTextBox = false;
			this._Text1_0.KillF7Default = false;
			this._Text1_0.Location = new System.Drawing.Point(5, 94);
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
			this._Text1_0.DoubleClick += new System.EventHandler(this.Text1_DoubleClick);
			this._Text1_0.Enter += new System.EventHandler(this.Text1_Enter);
			this._Text1_0.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
			this._Text1_0.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
			this._Text1_0.Leave += new System.EventHandler(this.Text1_Leave);
			// 
			// _Text1_18
			// 
			this._Text1_18.AcceptsReturn = true;
			this._Text1_18.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_18.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_18.DataChanged = true;
			this._Text1_18.DataField = "lgrtrn.usrdf2";
			this._Text1_18.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_18.HasChangeHistory = false;
			this._Text1_18.HasSecurity = false;
			this._Text1_18.HideCaret = false;
			this._Text1_18.IsGridTextBox = false;
			this._Text1_18.KillF7Default = false;
			this._Text1_18.Location = new System.Drawing.Point(130, 168);
			this._Text1_18.MaximumSize = new System.Drawing.Size(250, 23);
			this._Text1_18.MaxLength = 0;
			this._Text1_18.MinimumSize = new System.Drawing.Size(150, 23);
			this._Text1_18.Name = "_Text1_18";
			this._Text1_18.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_18.SelectTextOnEnter = true;
			this._Text1_18.Size = new System.Drawing.Size(200, 23);
			this._Text1_18.SuppressMessages = false;
			this._Text1_18.SuppressSelectOnFocus = false;
			this._Text1_18.TabIndex = 5;
			this._Text1_18.Tag = " ";
			this._Text1_18.Text = "User Defined #2";
			this._Text1_18.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_18.TextChanged += new System.EventHandler(this.Text1_TextChanged);
			this._Text1_18.DoubleClick += new System.EventHandler(this.Text1_DoubleClick);
			this._Text1_18.Enter += new System.EventHandler(this.Text1_Enter);
			this._Text1_18.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
			this._Text1_18.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
			this._Text1_18.Leave += new System.EventHandler(this.Text1_Leave);
			// 
			// _Text1_17
			// 
			this._Text1_17.AcceptsReturn = true;
			this._Text1_17.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_17.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_17.DataChanged = true;
			this._Text1_17.DataField = "lgrtrn.usrdf1";
			this._Text1_17.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_17.HasChangeHistory = false;
			this._Text1_17.HasSecurity = false;
			this._Text1_17.HideCaret = false;
			this._Text1_17.IsGridTextBox = false;
			this._Text1_17.KillF7Default = false;
			this._Text1_17.Location = new System.Drawing.Point(130, 141);
			this._Text1_17.MaximumSize = new System.Drawing.Size(250, 23);
			this._Text1_17.MaxLength = 0;
			this._Text1_17.MinimumSize = new System.Drawing.Size(150, 23);
			this._Text1_17.Name = "_Text1_17";
			this._Text1_17.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_17.SelectTextOnEnter = true;
			this._Text1_17.Size = new System.Drawing.Size(200, 23);
			this._Text1_17.SuppressMessages = false;
			this._Text1_17.SuppressSelectOnFocus = false;
			this._Text1_17.TabIndex = 4;
			this._Text1_17.Tag = " ";
			this._Text1_17.Text = "User Defined #1";
			this._Text1_17.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_17.TextChanged += new System.EventHandler(this.Text1_TextChanged);
			this._Text1_17.DoubleClick += new System.EventHandler(this.Text1_DoubleClick);
			this._Text1_17.Enter += new System.EventHandler(this.Text1_Enter);
			this._Text1_17.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
			this._Text1_17.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
			this._Text1_17.Leave += new System.EventHandler(this.Text1_Leave);
			// 
			// _Text1_7
			// 
			this._Text1_7.AcceptsReturn = true;
			this._Text1_7.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_7.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_7.DataChanged = true;
			this._Text1_7.DataField = "lgrtrn.dscrpt";
			this._Text1_7.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_7.HasChangeHistory = false;
			this._Text1_7.HasSecurity = false;
			this._Text1_7.HideCaret = false;
			this._Text1_7.IsGridTextBox = false;
			this._Text1_7.KillF7Default = false;
			this._Text1_7.Location = new System.Drawing.Point(130, 114);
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
			this._Text1_7.DoubleClick += new System.EventHandler(this.Text1_DoubleClick);
			this._Text1_7.Enter += new System.EventHandler(this.Text1_Enter);
			this._Text1_7.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
			this._Text1_7.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
			this._Text1_7.Leave += new System.EventHandler(this.Text1_Leave);
			// 
			// _Text1_3
			// 
			this._Text1_3.AcceptsReturn = true;
			this._Text1_3.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_3.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_3.DataChanged = true;
			this._Text1_3.DataField = "lgrtrn.payee1";
			this._Text1_3.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_3.HasChangeHistory = false;
			this._Text1_3.HasSecurity = false;
			this._Text1_3.HideCaret = false;
			this._Text1_3.IsGridTextBox = false;
			this._Text1_3.KillF7Default = false;
			this._Text1_3.Location = new System.Drawing.Point(460, 87);
			this._Text1_3.MaximumSize = new System.Drawing.Size(250, 23);
			this._Text1_3.MaxLength = 0;
			this._Text1_3.MinimumSize = new System.Drawing.Size(150, 23);
			this._Text1_3.Name = "_Text1_3";
			this._Text1_3.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_3.SelectTextOnEnter = true;
			this._Text1_3.Size = new System.Drawing.Size(200, 23);
			this._Text1_3.SuppressMessages = false;
			this._Text1_3.SuppressSelectOnFocus = false;
			this._Text1_3.TabIndex = 9;
			this._Text1_3.Tag = " ";
			this._Text1_3.Text = "Payee";
			this._Text1_3.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_3.TextChanged += new System.EventHandler(this.Text1_TextChanged);
			this._Text1_3.DoubleClick += new System.EventHandler(this.Text1_DoubleClick);
			this._Text1_3.Enter += new System.EventHandler(this.Text1_Enter);
			this._Text1_3.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
			this._Text1_3.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
			this._Text1_3.Leave += new System.EventHandler(this.Text1_Leave);
			// 
			// _Text1_2
			// 
			this._Text1_2.AcceptsReturn = true;
			this._Text1_2.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_2.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_2.DataChanged = true;
			this._Text1_2.DataField = "lgrtrn.trndte";
			this._Text1_2.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_2.HasChangeHistory = false;
			this._Text1_2.HasSecurity = false;
			this._Text1_2.HideCaret = false;
			this._Text1_2.IsGridTextBox = false;
			this._Text1_2.KillF7Default = false;
			this._Text1_2.Location = new System.Drawing.Point(130, 87);
			this._Text1_2.MaximumSize = new System.Drawing.Size(250, 23);
			this._Text1_2.MaxLength = 0;
			this._Text1_2.MinimumSize = new System.Drawing.Size(150, 23);
			this._Text1_2.Name = "_Text1_2";
			this._Text1_2.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_2.SelectTextOnEnter = true;
			this._Text1_2.Size = new System.Drawing.Size(200, 23);
			this._Text1_2.SuppressMessages = false;
			this._Text1_2.SuppressSelectOnFocus = false;
			this._Text1_2.TabIndex = 2;
			this._Text1_2.Tag = " ";
			this._Text1_2.Text = "Check Date";
			this._Text1_2.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_2.TextChanged += new System.EventHandler(this.Text1_TextChanged);
			this._Text1_2.DoubleClick += new System.EventHandler(this.Text1_DoubleClick);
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
			this._Text1_1.DataChanged = true;
			this._Text1_1.DataField = "lgrtrn.trnnum";
			this._Text1_1.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_1.HasChangeHistory = false;
			this._Text1_1.HasSecurity = false;
			this._Text1_1.HideCaret = false;
			this._Text1_1.IsGridTextBox = false;
			this._Text1_1.KillF7Default = false;
			this._Text1_1.Location = new System.Drawing.Point(130, 60);
			this._Text1_1.MaximumSize = new System.Drawing.Size(250, 23);
			this._Text1_1.MaxLength = 0;
			this._Text1_1.MinimumSize = new System.Drawing.Size(150, 23);
			this._Text1_1.Name = "_Text1_1";
			this._Text1_1.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_1.SelectTextOnEnter = true;
			this._Text1_1.Size = new System.Drawing.Size(200, 23);
			this._Text1_1.SuppressMessages = false;
			this._Text1_1.SuppressSelectOnFocus = false;
			this._Text1_1.TabIndex = 1;
			this._Text1_1.Tag = " ";
			this._Text1_1.Text = "Transaction#";
			this._Text1_1.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_1.TextChanged += new System.EventHandler(this.Text1_TextChanged);
			this._Text1_1.DoubleClick += new System.EventHandler(this.Text1_DoubleClick);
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
			this.StatusBar1.Location = new System.Drawing.Point(0, 540);
			this.StatusBar1.Name = "StatusBar1";
			this.StatusBar1.Size = new System.Drawing.Size(964, 22);
			this.StatusBar1.SizingGrip = false;
			this.StatusBar1.TabIndex = 64;
			// 
			// StatuBar1
			// 
			this.StatuBar1.Name = "StatuBar1";
			this.StatuBar1.Size = new System.Drawing.Size(893, 17);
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
			// chkCardActive
			// 
			this.chkCardActive.AutoSize = true;
			this.chkCardActive.BackColor = System.Drawing.SystemColors.Control;
			this.chkCardActive.Cursor = System.Windows.Forms.Cursors.Default;
			this.chkCardActive.DataChanged = false;
			this.chkCardActive.DataField = "lgrtrn.ccract";
			this.chkCardActive.Enabled = false;
			this.chkCardActive.ForeColor = System.Drawing.SystemColors.WindowText;
			this.chkCardActive.HasChangeHistory = false;
			this.chkCardActive.HasSecurity = false;
			this.chkCardActive.Location = new System.Drawing.Point(732, 143);
			this.chkCardActive.Name = "chkCardActive";
			this.chkCardActive.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.chkCardActive.Size = new System.Drawing.Size(213, 19);
			this.chkCardActive.TabIndex = 65;
			this.chkCardActive.TabStop = false;
			this.chkCardActive.Tag = "ND";
			this.chkCardActive.Text = "Active in Credit Card Reconciliation";
			this.chkCardActive.UseVisualStyleBackColor = false;
			this.chkCardActive.CheckStateChanged += new System.EventHandler(this.chkCardActive_CheckStateChanged);
			this.chkCardActive.Click += new System.EventHandler(this.chkCardActive_Click);
			this.chkCardActive.Enter += new System.EventHandler(this.chkCardActive_Enter);
			this.chkCardActive.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Check1_KeyDown);
			this.chkCardActive.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.chkCardActive_KeyPress);
			// 
			// chkCardCleared
			// 
			this.chkCardCleared.AutoSize = true;
			this.chkCardCleared.BackColor = System.Drawing.SystemColors.Control;
			this.chkCardCleared.Cursor = System.Windows.Forms.Cursors.Default;
			this.chkCardCleared.DataChanged = false;
			this.chkCardCleared.DataField = "lgrtrn.ccrclr";
			this.chkCardCleared.Enabled = false;
			this.chkCardCleared.ForeColor = System.Drawing.SystemColors.WindowText;
			this.chkCardCleared.HasChangeHistory = false;
			this.chkCardCleared.HasSecurity = false;
			this.chkCardCleared.Location = new System.Drawing.Point(732, 170);
			this.chkCardCleared.Name = "chkCardCleared";
			this.chkCardCleared.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.chkCardCleared.Size = new System.Drawing.Size(207, 19);
			this.chkCardCleared.TabIndex = 66;
			this.chkCardCleared.TabStop = false;
			this.chkCardCleared.Tag = "ND";
			this.chkCardCleared.Text = "Cleared Credit Card Reconciliation";
			this.chkCardCleared.UseVisualStyleBackColor = false;
			this.chkCardCleared.CheckStateChanged += new System.EventHandler(this.chkCardCleared_CheckStateChanged);
			this.chkCardCleared.Click += new System.EventHandler(this.chkCardCleared_Click);
			this.chkCardCleared.Enter += new System.EventHandler(this.chkCardCleared_Enter);
			this.chkCardCleared.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Check1_KeyDown);
			this.chkCardCleared.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.chkCardCleared_KeyPress);
			// 
			// mbToolBar1
			// 
			this.mbToolBar1.BackColor = System.Drawing.SystemColors.MenuBar;
			this.mbToolBar1.Dock = System.Windows.Forms.DockStyle.Top;
			this.mbToolBar1.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.mbToolBar1.Location = new System.Drawing.Point(0, 24);
			this.mbToolBar1.Name = "mbToolBar1";
			this.mbToolBar1.Size = new System.Drawing.Size(964, 27);
			this.mbToolBar1.TabIndex = 85;
			this.mbToolBar1.TabStop = false;
			// 
			// Combo2
			// 
			this.Combo2.BackColor = System.Drawing.SystemColors.Window;
			this.Combo2.Cursor = System.Windows.Forms.Cursors.Default;
			this.Combo2.DataChanged = false;
			this.Combo2.DataField = "lgrtrn.bnkcat";
			this.Combo2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.Combo2.DropDownStyleIsDropDown = false;
			this.Combo2.ForeColor = System.Drawing.SystemColors.WindowText;
			this.Combo2.HasChangeHistory = false;
			this.Combo2.HasSecurity = false;
			this.Combo2.Location = new System.Drawing.Point(130, 223);
			this.Combo2.MaximumSize = new System.Drawing.Size(250, 0);
			this.Combo2.MinimumSize = new System.Drawing.Size(150, 0);
			this.Combo2.Name = "Combo2";
			this.Combo2.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.Combo2.Size = new System.Drawing.Size(200, 23);
			this.Combo2.TabIndex = 7;
			this.Combo2.Tag = "";
			this.Combo2.SelectedIndexChanged += new System.EventHandler(this.combo_SelectedIndexChanged);
			this.Combo2.Click += new System.EventHandler(this.combo_Click);
			this.Combo2.Enter += new System.EventHandler(this.combo_Enter);
			this.Combo2.KeyDown += new System.Windows.Forms.KeyEventHandler(this.combo_KeyDown);
			this.Combo2.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.combo_KeyPress);
			// 
			// _Text1_16
			// 
			this._Text1_16.AcceptsReturn = true;
			this._Text1_16.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_16.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_16.DataChanged = true;
			this._Text1_16.DataField = "lgrtrn.trnlnk";
			this._Text1_16.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_16.HasChangeHistory = false;
			this._Text1_16.HasSecurity = false;
			this._Text1_16.HideCaret = false;
			this._Text1_16.IsGridTextBox = false;
			this._Text1_16.KillF7Default = false;
			this._Text1_16.Location = new System.Drawing.Point(5, 181);
			this._Text1_16.MaxLength = 0;
			this._Text1_16.Name = "_Text1_16";
			this._Text1_16.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_16.SelectTextOnEnter = true;
			this._Text1_16.Size = new System.Drawing.Size(70, 23);
			this._Text1_16.SuppressMessages = false;
			this._Text1_16.SuppressSelectOnFocus = false;
			this._Text1_16.TabIndex = 86;
			this._Text1_16.Tag = " ND";
			this._Text1_16.Text = "Transfer Lnk";
			this._Text1_16.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_16.Visible = false;
			this._Text1_16.TextChanged += new System.EventHandler(this.Text1_TextChanged);
			this._Text1_16.DoubleClick += new System.EventHandler(this.Text1_DoubleClick);
			this._Text1_16.Enter += new System.EventHandler(this.Text1_Enter);
			this._Text1_16.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
			this._Text1_16.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
			this._Text1_16.Leave += new System.EventHandler(this.Text1_Leave);
			// 
			// ImportantNotes
			// 
			this.ImportantNotes.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.ImportantNotes.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.ImportantNotes.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.ImportantNotes.IsImportantNote = true;
			this.ImportantNotes.Location = new System.Drawing.Point(708, 60);
			this.ImportantNotes.Name = "ImportantNotes";
			this.ImportantNotes.Size = new System.Drawing.Size(244, 120);
			this.ImportantNotes.TabIndex = 187;
			this.ImportantNotes.TabStop = false;
			this.ImportantNotes.Visible = false;
			this.ImportantNotes.VisibleChanged += new System.EventHandler(this.ImportantNotes_VisibleChanged);
			// 
			// pnlOptionButtons
			// 
			this.pnlOptionButtons.BackColor = System.Drawing.SystemColors.MenuBar;
			this.pnlOptionButtons.Controls.Add(this._Text1_27);
			this.pnlOptionButtons.Controls.Add(this._Text1_29);
			this.pnlOptionButtons.Controls.Add(this._Btn_View_1);
			this.pnlOptionButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.pnlOptionButtons.Location = new System.Drawing.Point(0, 512);
			this.pnlOptionButtons.Name = "pnlOptionButtons";
			this.pnlOptionButtons.Size = new System.Drawing.Size(964, 28);
			this.pnlOptionButtons.TabIndex = 84;
			// 
			// _Text1_27
			// 
			this._Text1_27.AcceptsReturn = true;
			this._Text1_27.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_27.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_27.DataChanged = true;
			this._Text1_27.DataField = "lgrtrn.postyr";
			this._Text1_27.Enabled = false;
			this._Text1_27.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_27.HasChangeHistory = false;
			this._Text1_27.HasSecurity = false;
			this._Text1_27.HideCaret = false;
			this._Text1_27.IsGridTextBox = false;
			this._Text1_27.KillF7Default = false;
			this._Text1_27.Location = new System.Drawing.Point(156, 4);
			this._Text1_27.MaxLength = 0;
			this._Text1_27.Name = "_Text1_27";
			this._Text1_27.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_27.SelectTextOnEnter = true;
			this._Text1_27.Size = new System.Drawing.Size(48, 23);
			this._Text1_27.SuppressMessages = false;
			this._Text1_27.SuppressSelectOnFocus = false;
			this._Text1_27.TabIndex = 92;
			this._Text1_27.TabStop = false;
			this._Text1_27.Tag = "ND";
			this._Text1_27.Text = "Year";
			this._Text1_27.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_27.Visible = false;
			// 
			// _Text1_29
			// 
			this._Text1_29.AcceptsReturn = true;
			this._Text1_29.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_29.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_29.DataChanged = true;
			this._Text1_29.DataField = "lgrtrn.actprd";
			this._Text1_29.Enabled = false;
			this._Text1_29.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_29.HasChangeHistory = false;
			this._Text1_29.HasSecurity = false;
			this._Text1_29.HideCaret = false;
			this._Text1_29.IsGridTextBox = false;
			this._Text1_29.KillF7Default = false;
			this._Text1_29.Location = new System.Drawing.Point(119, 4);
			this._Text1_29.MaxLength = 0;
			this._Text1_29.Name = "_Text1_29";
			this._Text1_29.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_29.SelectTextOnEnter = true;
			this._Text1_29.Size = new System.Drawing.Size(32, 23);
			this._Text1_29.SuppressMessages = false;
			this._Text1_29.SuppressSelectOnFocus = false;
			this._Text1_29.TabIndex = 91;
			this._Text1_29.TabStop = false;
			this._Text1_29.Tag = "ND";
			this._Text1_29.Text = "Period";
			this._Text1_29.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_29.Visible = false;
			// 
			// Frm1_3
			// 
			this.AllowDrop = true;
			this.ClientSize = new System.Drawing.Size(964, 562);
			this.Controls.Add(this.ImportantNotes);
			this.Controls.Add(this._Text1_16);
			this.Controls.Add(this.Combo2);
			this.Controls.Add(this._Text1_1);
			this.Controls.Add(this._Text1_8);
			this.Controls.Add(this._Text1_2);
			this.Controls.Add(this._Text1_7);
			this.Controls.Add(this.chkCardCleared);
			this.Controls.Add(this._Text1_17);
			this.Controls.Add(this._Text1_3);
			this.Controls.Add(this._Text1_18);
			this.Controls.Add(this.mbToolBar1);
			this.Controls.Add(this._Text1_14);
			this.Controls.Add(this._Text1_6);
			this.Controls.Add(this._Text1_33);
			this.Controls.Add(this.Frame_Total);
			this.Controls.Add(this._Text1_15);
			this.Controls.Add(this._Text1_5);
			this.Controls.Add(this.pnlOptionButtons);
			this.Controls.Add(this._Text1_12);
			this.Controls.Add(this.Combo1);
			this.Controls.Add(this._Text1_10);
			this.Controls.Add(this._Text1_0);
			this.Controls.Add(this._Text1_13);
			this.Controls.Add(this.chkCardActive);
			this.Controls.Add(this._Text1_4);
			this.Controls.Add(this.Text2);
			this.Controls.Add(this._Btn_Gtx_1);
			this.Controls.Add(this.Grid1);
			this.Controls.Add(this.Reverse);
			this.Controls.Add(this._Btn_Find_0);
			this.Controls.Add(this._Btn_Sht_0);
			this.Controls.Add(this._Btn_Wnd_0);
			this.Controls.Add(this.Check1);
			this.Controls.Add(this.MainMenu1);
			this.Controls.Add(this.StatusBar1);
			this.Cursor = System.Windows.Forms.Cursors.Default;
			this.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.HelpContextID = 4517;
			this.Icon = global::ZalriRix.MasterBuilder.Properties.Resources.ProductIcon;
			this.Location = new System.Drawing.Point(23, 90);
			this.MinimumSize = new System.Drawing.Size(800, 500);
			this.Name = "Frm1_3";
			this.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Tag = "Frm1_3";
			this.Text = "1-3 Journal Transactions";
			this.Activated += new System.EventHandler(this.Frm1_3_Activated);
			this.Closed += new System.EventHandler(this.Frm1_3_Closed);
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Frm1_3_FormClosing);
			this.Load += new System.EventHandler(this.Frm1_3_Load);
			this.Shown += new System.EventHandler(this.Frm1_3_Shown);
			this.DragDrop += new System.Windows.Forms.DragEventHandler(this.Frm1_3_DragDrop);
			this.DragEnter += new System.Windows.Forms.DragEventHandler(this.Frm1_3_DragEnter);
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Frm1_3_KeyDown);
			this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Frm1_3_KeyPress);
			this.Resize += new System.EventHandler(this.Frm1_3_Resize);
			((System.ComponentModel.ISupportInitialize)(this._Btn_Find_0)).EndInit();
			this.MainMenu1.ResumeLayout(false);
			this.MainMenu1.PerformLayout();
			this.Frame_Total.ResumeLayout(false);
			this.Frame_Total.PerformLayout();
			this.pnlOptionButtons.ResumeLayout(false);
			this.pnlOptionButtons.PerformLayout();
			this.StatusBar1.ResumeLayout(false);
			this.StatusBar1.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
	}
}
