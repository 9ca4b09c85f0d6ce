namespace ZalriRix.MasterBuilder.Forms.AP
{
	partial class Frm4_3_2
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		[System.Diagnostics.DebuggerNonUserCode]
		protected override void Dispose(bool Disposing)
		{
			if (Disposing && components != null) {
				components.Dispose();
			}
			base.Dispose(Disposing);
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		[System.Diagnostics.DebuggerStepThrough]
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
			this.ToolTip1 = new System.Windows.Forms.ToolTip(components);
			this.MainMenu1 = new System.Windows.Forms.MenuStrip();
			this.Mnu_File = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_Exit = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_Edit = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_Period = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_Reports = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_SetToPayReport = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_CheckReport = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_LienWaivers = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_Help = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_Context = new System.Windows.Forms.ToolStripMenuItem();
			this._Command1_1 = new System.Windows.Forms.Button();
			this._Command1_0 = new System.Windows.Forms.Button();
			this.cmd_SelectAll = new System.Windows.Forms.Button();
			this.lbl_Total = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this._Label1_1 = new System.Windows.Forms.Label();
			this.listView1 = new ZalriRix.MasterBuilder.CodePort.Controls.MbListView(this.components);
			this.VendorNumber = new System.Windows.Forms.ColumnHeader();
			this.Payee = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
			this.SetToPay = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
			this.PayMethod = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
			this.imageList1 = new System.Windows.Forms.ImageList(this.components);
			this.button1 = new System.Windows.Forms.Button();
			this.cmbPayBy = new ZalriRix.MasterBuilder.CodePort.Controls.VbxComboBox();
			this.panel1 = new System.Windows.Forms.Panel();
			this.optPostOnly = new System.Windows.Forms.RadioButton();
			this.optCreatePaymentAndPost = new System.Windows.Forms.RadioButton();
			this.cmbPostOnlyBy = new ZalriRix.MasterBuilder.CodePort.Controls.VbxComboBox();
			this.panel2 = new System.Windows.Forms.Panel();
			this.lblLienWaivers = new System.Windows.Forms.LinkLabel();
			this.lblCheckTransmittalReport = new System.Windows.Forms.LinkLabel();
			this.lblSetToPayReport = new System.Windows.Forms.LinkLabel();
			this.mbToolBar1 = new ZalriRix.MasterBuilder.CodePort.Controls.MBToolBar();
			this.MnuRefresh = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.MainMenu1.SuspendLayout();
			this.panel1.SuspendLayout();
			this.panel2.SuspendLayout();
			this.SuspendLayout();
			// 
			// MainMenu1
			// 
			this.MainMenu1.BackColor = System.Drawing.SystemColors.MenuBar;
			this.MainMenu1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.Mnu_File,
            this.Mnu_Edit,
            this.Mnu_Reports,
            this.Mnu_Help});
			this.MainMenu1.Location = new System.Drawing.Point(0, 0);
			this.MainMenu1.Name = "MainMenu1";
			this.MainMenu1.Size = new System.Drawing.Size(673, 24);
			this.MainMenu1.TabIndex = 8;
			// 
			// Mnu_File
			// 
			this.Mnu_File.BackColor = System.Drawing.SystemColors.Control;
			this.Mnu_File.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MnuRefresh,
            this.toolStripSeparator1,
            this.Mnu_Exit});
			this.Mnu_File.ForeColor = System.Drawing.SystemColors.ControlText;
			this.Mnu_File.Name = "Mnu_File";
			this.Mnu_File.ShortcutKeyDisplayString = "F5";
			this.Mnu_File.ShortcutKeys = System.Windows.Forms.Keys.F5;
			this.Mnu_File.Size = new System.Drawing.Size(37, 20);
			this.Mnu_File.Text = "&File";
			// 
			// Mnu_Exit
			// 
			this.Mnu_Exit.Name = "Mnu_Exit";
			this.Mnu_Exit.Size = new System.Drawing.Size(203, 22);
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
			this.Mnu_Edit.Size = new System.Drawing.Size(39, 20);
			this.Mnu_Edit.Text = "&Edit";
			// 
			// Mnu_Period
			// 
			this.Mnu_Period.Name = "Mnu_Period";
			this.Mnu_Period.ShortcutKeys = System.Windows.Forms.Keys.M | System.Windows.Forms.Keys.Control;
			this.Mnu_Period.Size = new System.Drawing.Size(180, 22);
			this.Mnu_Period.Text = "P&eriod";
			this.Mnu_Period.Click += new System.EventHandler(this.Mnu_Period_Click);
			// 
			// Mnu_Reports
			// 
			this.Mnu_Reports.BackColor = System.Drawing.SystemColors.Control;
			this.Mnu_Reports.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.Mnu_SetToPayReport,
            this.Mnu_CheckReport,
            this.Mnu_LienWaivers});
			this.Mnu_Reports.ForeColor = System.Drawing.SystemColors.ControlText;
			this.Mnu_Reports.Name = "Mnu_Reports";
			this.Mnu_Reports.Size = new System.Drawing.Size(59, 20);
			this.Mnu_Reports.Text = "&Reports";
			// 
			// Mnu_SetToPayReport
			// 
			this.Mnu_SetToPayReport.Name = "Mnu_SetToPayReport";
			this.Mnu_SetToPayReport.Size = new System.Drawing.Size(206, 22);
			this.Mnu_SetToPayReport.Text = "&Set to Pay Report";
			this.Mnu_SetToPayReport.Click += new System.EventHandler(this.Mnu_SetToPayReport_Click);
			// 
			// Mnu_CheckReport
			// 
			this.Mnu_CheckReport.Name = "Mnu_CheckReport";
			this.Mnu_CheckReport.Size = new System.Drawing.Size(206, 22);
			this.Mnu_CheckReport.Text = "&Check Transmittal Report";
			this.Mnu_CheckReport.Click += new System.EventHandler(this.Mnu_CheckReport_Click);
			// 
			// Mnu_LienWaivers
			// 
			this.Mnu_LienWaivers.Name = "Mnu_LienWaivers";
			this.Mnu_LienWaivers.Size = new System.Drawing.Size(206, 22);
			this.Mnu_LienWaivers.Text = "&Lien Waivers";
			this.Mnu_LienWaivers.Click += new System.EventHandler(this.Mnu_LienWaivers_Click);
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
			// _Command1_1
			// 
			this._Command1_1.BackColor = System.Drawing.SystemColors.Control;
			this._Command1_1.Cursor = System.Windows.Forms.Cursors.Default;
			this._Command1_1.ForeColor = System.Drawing.SystemColors.ControlText;
			this._Command1_1.Location = new System.Drawing.Point(148, 0);
			this._Command1_1.Name = "_Command1_1";
			this._Command1_1.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Command1_1.Size = new System.Drawing.Size(80, 25);
			this._Command1_1.TabIndex = 5;
			this._Command1_1.Text = "Cancel";
            this._Command1_1.UseVisualStyleBackColor = true;
            this._Command1_1.Click += new System.EventHandler(this.Command1_Click);
			// _Command1_0
			// 
			this._Command1_0.BackColor = System.Drawing.SystemColors.Control;
			this._Command1_0.Cursor = System.Windows.Forms.Cursors.Default;
			this._Command1_0.ForeColor = System.Drawing.SystemColors.ControlText;
			this._Command1_0.Location = new System.Drawing.Point(34, 0);
			this._Command1_0.Name = "_Command1_0";
			this._Command1_0.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Command1_0.Size = new System.Drawing.Size(110, 25);
			this._Command1_0.TabIndex = 4;
			this._Command1_0.Text = "Pay Vendors";
            this._Command1_0.UseVisualStyleBackColor = true;
            this._Command1_0.Click += new System.EventHandler(this.Command1_Click);
			// 
			// cmd_SelectAll
			// 
			this.cmd_SelectAll.BackColor = System.Drawing.SystemColors.Control;
			this.cmd_SelectAll.Cursor = System.Windows.Forms.Cursors.Default;
			this.cmd_SelectAll.ForeColor = System.Drawing.SystemColors.ControlText;
			this.cmd_SelectAll.Location = new System.Drawing.Point(13, 62);
			this.cmd_SelectAll.Name = "cmd_SelectAll";
			this.cmd_SelectAll.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.cmd_SelectAll.Size = new System.Drawing.Size(80, 25);
			this.cmd_SelectAll.TabIndex = 0;
			this.cmd_SelectAll.Text = "Select All ";
            this.cmd_SelectAll.UseVisualStyleBackColor = true;
            this.cmd_SelectAll.Click += new System.EventHandler(this.cmd_SelectAll_Click);
			// 
			// lbl_Total
			// 
			this.lbl_Total.BackColor = System.Drawing.SystemColors.Window;
			this.lbl_Total.Cursor = System.Windows.Forms.Cursors.Default;
			this.lbl_Total.DataChanged = true;
			this.lbl_Total.DataField = "";
			this.lbl_Total.ForeColor = System.Drawing.SystemColors.WindowText;
			this.lbl_Total.HasChangeHistory = false;
			this.lbl_Total.HasSecurity = false;
			this.lbl_Total.HideCaret = false;
			this.lbl_Total.IsGridTextBox = false;
			this.lbl_Total.KillF7Default = false;
			this.lbl_Total.Location = new System.Drawing.Point(380, 10);
			this.lbl_Total.Name = "lbl_Total";
			this.lbl_Total.ReadOnly = true;
			this.lbl_Total.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.lbl_Total.SelectTextOnEnter = true;
			this.lbl_Total.Size = new System.Drawing.Size(110, 23);
			this.lbl_Total.SuppressMessages = false;
			this.lbl_Total.SuppressSelectOnFocus = false;
			this.lbl_Total.TabIndex = 18;
			this.lbl_Total.TabStop = false;
			this.lbl_Total.Tag = "ND";
			this.lbl_Total.Text = "Total";
			this.lbl_Total.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.lbl_Total.UnderlineColor = System.Drawing.Color.Red;
			// 
			// _Label1_1
			// 
			this._Label1_1.BackColor = System.Drawing.SystemColors.Control;
			this._Label1_1.Cursor = System.Windows.Forms.Cursors.Default;
			this._Label1_1.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Label1_1.Location = new System.Drawing.Point(203, 13);
			this._Label1_1.Name = "_Label1_1";
			this._Label1_1.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Label1_1.Size = new System.Drawing.Size(175, 15);
			this._Label1_1.TabIndex = 19;
			this._Label1_1.Text = "Total selected for payment";
			this._Label1_1.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// listView1
			// 
			this.listView1.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.listView1.CheckBoxes = true;
			this.listView1.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.VendorNumber,
            this.Payee,
            this.SetToPay,
            this.PayMethod});
			this.listView1.FullRowSelect = true;
			this.listView1.GridLines = true;
			this.listView1.HideSelection = false;
			this.listView1.IsDoubleBuffered = false;
			this.listView1.LabelEdit = true;
			this.listView1.Location = new System.Drawing.Point(14, 93);
			this.listView1.Name = "listView1";
			this.listView1.ShowGroups = false;
			this.listView1.Size = new System.Drawing.Size(643, 228);
			this.listView1.SmallImageList = this.imageList1;
			this.listView1.TabIndex = 1;
            this.listView1.UseCompatibleStateImageBehavior = false;
			this.listView1.View = System.Windows.Forms.View.Details;
			this.listView1.ScrollEvent += new System.EventHandler(this.listView1_ScrollEvent);
			this.listView1.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.ColumnClick);
            this.listView1.ColumnWidthChanging += listView1_ColumnWidthChanging;
            this.listView1.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this.listView1_ItemChecked);
			// 
			// VendorNumber
			// 
			this.VendorNumber.Text = "Vendor#";
			this.VendorNumber.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			
			// 
			// Payee
			// 
			this.Payee.Text = "Payee";
			this.Payee.Width = 298;
			// 
			// SetToPay
			// 
			this.SetToPay.Text = "Set to Pay";
			this.SetToPay.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.SetToPay.Width = 109;
			// 
			// PayMethod
			// 
			this.PayMethod.Text = "Preferred Payment Method";
			this.PayMethod.Width = 165;
			// 
			// imageList1
			// 
			this.imageList1.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
			this.imageList1.ImageSize = new System.Drawing.Size(1, 16);
			this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// button1
			// 
			this.button1.BackColor = System.Drawing.SystemColors.Control;
			this.button1.Cursor = System.Windows.Forms.Cursors.Default;
			this.button1.ForeColor = System.Drawing.SystemColors.ControlText;
			this.button1.Location = new System.Drawing.Point(97, 62);
			this.button1.Name = "button1";
			this.button1.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.button1.Size = new System.Drawing.Size(80, 25);
			this.button1.TabIndex = 3;
			this.button1.Text = "Clear All";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
			// 
			// cmbPayBy
			// 
			this.cmbPayBy.BackColor = System.Drawing.SystemColors.Window;
			this.cmbPayBy.Cursor = System.Windows.Forms.Cursors.Default;
			this.cmbPayBy.DataChanged = false;
			this.cmbPayBy.DataField = "mscfld.paymth";
			this.cmbPayBy.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbPayBy.DropDownStyleIsDropDown = false;
			this.cmbPayBy.ForeColor = System.Drawing.SystemColors.WindowText;
			this.cmbPayBy.HasChangeHistory = false;
			this.cmbPayBy.HasSecurity = false;
			this.cmbPayBy.Location = new System.Drawing.Point(380, 41);
			this.cmbPayBy.Name = "cmbPayBy";
			this.cmbPayBy.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.cmbPayBy.Size = new System.Drawing.Size(110, 23);
			this.cmbPayBy.TabIndex = 2;
			this.cmbPayBy.Tag = "ND";
			this.cmbPayBy.Enter += new System.EventHandler(this.cmbPayBy_Enter);
			this.cmbPayBy.KeyDown += new System.Windows.Forms.KeyEventHandler(this.cmbPayBy_KeyDown);
			this.cmbPayBy.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.cmbPayBy_KeyPress);
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.optPostOnly);
			this.panel1.Controls.Add(this.optCreatePaymentAndPost);
			this.panel1.Controls.Add(this.cmbPostOnlyBy);
			this.panel1.Controls.Add(this.panel2);
			this.panel1.Controls.Add(this.lblLienWaivers);
			this.panel1.Controls.Add(this.lblCheckTransmittalReport);
			this.panel1.Controls.Add(this.cmbPayBy);
			this.panel1.Controls.Add(this.lbl_Total);
			this.panel1.Controls.Add(this._Label1_1);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panel1.Location = new System.Drawing.Point(0, 323);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(673, 159);
			this.panel1.TabIndex = 2;
			// 
			// optPostOnly
			// 
			this.optPostOnly.AutoSize = true;
			this.optPostOnly.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.optPostOnly.Location = new System.Drawing.Point(210, 74);
			this.optPostOnly.Name = "optPostOnly";
			this.optPostOnly.Size = new System.Drawing.Size(161, 19);
			this.optPostOnly.TabIndex = 1;
			this.optPostOnly.TabStop = true;
			this.optPostOnly.Text = "Record payment made by";
			this.optPostOnly.UseVisualStyleBackColor = true;
			this.optPostOnly.CheckedChanged += new System.EventHandler(this.optPostOnly_CheckedChanged);
			// 
			// optCreatePaymentAndPost
			// 
			this.optCreatePaymentAndPost.AutoSize = true;
			this.optCreatePaymentAndPost.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.optCreatePaymentAndPost.Checked = true;
			this.optCreatePaymentAndPost.Location = new System.Drawing.Point(285, 43);
			this.optCreatePaymentAndPost.Name = "optCreatePaymentAndPost";
			this.optCreatePaymentAndPost.Size = new System.Drawing.Size(86, 19);
			this.optCreatePaymentAndPost.TabIndex = 0;
			this.optCreatePaymentAndPost.TabStop = true;
			this.optCreatePaymentAndPost.Text = "Pay now by";
			this.optCreatePaymentAndPost.UseVisualStyleBackColor = true;
			this.optCreatePaymentAndPost.CheckedChanged += new System.EventHandler(this.optCreatePaymentAndPost_CheckedChanged);
			// 
			// cmbPostOnlyBy
			// 
			this.cmbPostOnlyBy.BackColor = System.Drawing.SystemColors.Window;
			this.cmbPostOnlyBy.Cursor = System.Windows.Forms.Cursors.Default;
			this.cmbPostOnlyBy.DataChanged = false;
			this.cmbPostOnlyBy.DataField = "mscfld.paymth";
			this.cmbPostOnlyBy.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbPostOnlyBy.DropDownStyleIsDropDown = false;
			this.cmbPostOnlyBy.Enabled = false;
			this.cmbPostOnlyBy.ForeColor = System.Drawing.SystemColors.WindowText;
			this.cmbPostOnlyBy.HasChangeHistory = false;
			this.cmbPostOnlyBy.HasSecurity = false;
			this.cmbPostOnlyBy.Location = new System.Drawing.Point(380, 72);
			this.cmbPostOnlyBy.Name = "cmbPostOnlyBy";
			this.cmbPostOnlyBy.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.cmbPostOnlyBy.Size = new System.Drawing.Size(110, 23);
			this.cmbPostOnlyBy.TabIndex = 3;
			this.cmbPostOnlyBy.Tag = "ND";
			this.cmbPostOnlyBy.Enter += new System.EventHandler(this.cmbPostOnlyBy_Enter);
			this.cmbPostOnlyBy.KeyDown += new System.Windows.Forms.KeyEventHandler(this.cmbPostOnlyBy_KeyDown);
			this.cmbPostOnlyBy.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.cmbPostOnlyBy_KeyPress);
			// 
			// panel2
			// 
			this.panel2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.panel2.Controls.Add(this._Command1_0);
			this.panel2.Controls.Add(this._Command1_1);
			this.panel2.Location = new System.Drawing.Point(430, 122);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(243, 37);
			this.panel2.TabIndex = 172;
			// 
			// lblLienWaivers
			// 
			this.lblLienWaivers.ActiveLinkColor = System.Drawing.SystemColors.HotTrack;
			this.lblLienWaivers.AutoSize = true;
			this.lblLienWaivers.BackColor = System.Drawing.Color.Transparent;
			this.lblLienWaivers.Cursor = System.Windows.Forms.Cursors.Default;
			this.lblLienWaivers.DisabledLinkColor = System.Drawing.SystemColors.HotTrack;
			this.lblLienWaivers.ForeColor = System.Drawing.SystemColors.HotTrack;
			this.lblLienWaivers.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
			this.lblLienWaivers.LinkColor = System.Drawing.SystemColors.HotTrack;
			this.lblLienWaivers.Location = new System.Drawing.Point(11, 13);
			this.lblLienWaivers.Name = "lblLienWaivers";
			this.lblLienWaivers.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.lblLienWaivers.Size = new System.Drawing.Size(96, 15);
			this.lblLienWaivers.TabIndex = 171;
			this.lblLienWaivers.TabStop = true;
			this.lblLienWaivers.Text = "Print lien waivers";
			this.lblLienWaivers.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.lblLienWaivers.VisitedLinkColor = System.Drawing.SystemColors.HotTrack;
			this.lblLienWaivers.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lblLienWaivers_LinkClicked);
            this.lblLienWaivers.MouseEnter += new System.EventHandler(this.lblLienWaivers_MouseEnter);
            this.lblLienWaivers.MouseLeave += new System.EventHandler(this.lblLienWaivers_MouseLeave);
			// 
			// lblCheckTransmittalReport
			// 
			this.lblCheckTransmittalReport.ActiveLinkColor = System.Drawing.SystemColors.HotTrack;
			this.lblCheckTransmittalReport.AutoSize = true;
			this.lblCheckTransmittalReport.BackColor = System.Drawing.Color.Transparent;
			this.lblCheckTransmittalReport.Cursor = System.Windows.Forms.Cursors.Default;
			this.lblCheckTransmittalReport.DisabledLinkColor = System.Drawing.SystemColors.HotTrack;
			this.lblCheckTransmittalReport.ForeColor = System.Drawing.SystemColors.HotTrack;
			this.lblCheckTransmittalReport.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
			this.lblCheckTransmittalReport.LinkColor = System.Drawing.SystemColors.HotTrack;
			this.lblCheckTransmittalReport.Location = new System.Drawing.Point(11, 44);
			this.lblCheckTransmittalReport.Name = "lblCheckTransmittalReport";
			this.lblCheckTransmittalReport.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.lblCheckTransmittalReport.Size = new System.Drawing.Size(131, 15);
			this.lblCheckTransmittalReport.TabIndex = 170;
			this.lblCheckTransmittalReport.TabStop = true;
			this.lblCheckTransmittalReport.Text = "Print check transmittals";
			this.lblCheckTransmittalReport.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.lblCheckTransmittalReport.VisitedLinkColor = System.Drawing.SystemColors.HotTrack;
			this.lblCheckTransmittalReport.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lblCheckTransmittalReport_LinkClicked);
            this.lblCheckTransmittalReport.MouseEnter += new System.EventHandler(this.lblCheckTransmittalReport_MouseEnter);
            this.lblCheckTransmittalReport.MouseLeave += new System.EventHandler(this.lblCheckTransmittalReport_MouseLeave);
			// 
			// lblSetToPayReport
			// 
			this.lblSetToPayReport.ActiveLinkColor = System.Drawing.SystemColors.HotTrack;
			this.lblSetToPayReport.AutoSize = true;
			this.lblSetToPayReport.BackColor = System.Drawing.Color.Transparent;
			this.lblSetToPayReport.Cursor = System.Windows.Forms.Cursors.Default;
			this.lblSetToPayReport.DisabledLinkColor = System.Drawing.SystemColors.HotTrack;
			this.lblSetToPayReport.ForeColor = System.Drawing.SystemColors.HotTrack;
			this.lblSetToPayReport.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
			this.lblSetToPayReport.LinkColor = System.Drawing.SystemColors.HotTrack;
			this.lblSetToPayReport.Location = new System.Drawing.Point(306, 67);
			this.lblSetToPayReport.Name = "lblSetToPayReport";
			this.lblSetToPayReport.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.lblSetToPayReport.Size = new System.Drawing.Size(122, 15);
			this.lblSetToPayReport.TabIndex = 169;
			this.lblSetToPayReport.TabStop = true;
			this.lblSetToPayReport.Text = "Print Set to Pay report";
			this.lblSetToPayReport.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.lblSetToPayReport.VisitedLinkColor = System.Drawing.SystemColors.HotTrack;
			this.lblSetToPayReport.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lblSetToPayReport_LinkClicked);
            this.lblSetToPayReport.MouseEnter += new System.EventHandler(this.lblSetToPayReport_MouseEnter);
            this.lblSetToPayReport.MouseLeave += new System.EventHandler(this.lblSetToPayReport_MouseLeave);
			// 
			// mbToolBar1
			// 
			this.mbToolBar1.BackColor = System.Drawing.SystemColors.MenuBar;
			this.mbToolBar1.Dock = System.Windows.Forms.DockStyle.Top;
			this.mbToolBar1.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.mbToolBar1.Location = new System.Drawing.Point(0, 24);
			this.mbToolBar1.Name = "mbToolBar1";
			this.mbToolBar1.Size = new System.Drawing.Size(673, 27);
			this.mbToolBar1.TabIndex = 170;
			this.mbToolBar1.TabStop = false;
			// 
			// MnuRefresh
			// 
			this.MnuRefresh.Name = "MnuRefresh";
			this.MnuRefresh.ShortcutKeys = System.Windows.Forms.Keys.F5;
			this.MnuRefresh.Size = new System.Drawing.Size(203, 22);
			this.MnuRefresh.Text = "&Refresh Payment List";
			this.MnuRefresh.Click += new System.EventHandler(this.MnuRefresh_Click);
			// 
			// toolStripSeparator1
			// 
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			this.toolStripSeparator1.Size = new System.Drawing.Size(200, 6);
			// 
			// Frm4_3_2
			// 
			this.BackColor = System.Drawing.SystemColors.Control;
			this.ClientSize = new System.Drawing.Size(673, 482);
			this.Controls.Add(this.mbToolBar1);
			this.Controls.Add(this.lblSetToPayReport);
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.button1);
			this.Controls.Add(this.listView1);
			this.Controls.Add(this.cmd_SelectAll);
			this.Controls.Add(this.MainMenu1);
			this.Cursor = System.Windows.Forms.Cursors.Default;
			this.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.HelpContextID = 18012;
			this.Icon = global::ZalriRix.MasterBuilder.Properties.Resources.ProductIcon;
			this.Location = new System.Drawing.Point(243, 141);
			this.MinimumSize = new System.Drawing.Size(525, 305);
			this.Name = "Frm4_3_2";
			this.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = "4-3-2 Pay Vendors";
			this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.Frm4_3_2_FormClosed);
			this.Load += new System.EventHandler(this.Frm4_3_2_Load);
			this.Shown += new System.EventHandler(this.Frm4_3_2_Shown);
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Frm4_3_2_KeyDown);
            this.Resize += new System.EventHandler(this.Frm4_3_2_Resize);
			this.MainMenu1.ResumeLayout(false);
			this.MainMenu1.PerformLayout();
			this.panel1.ResumeLayout(false);
			this.panel1.PerformLayout();
			this.panel2.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();

		}

        #endregion
        public System.Windows.Forms.ToolTip ToolTip1;
		public System.Windows.Forms.ToolStripMenuItem Mnu_File;
		public System.Windows.Forms.ToolStripMenuItem Mnu_Period;
		public System.Windows.Forms.ToolStripMenuItem Mnu_Edit;
		public System.Windows.Forms.MenuStrip MainMenu1;
		public System.Windows.Forms.ToolStripMenuItem Mnu_Context;
		public System.Windows.Forms.ToolStripMenuItem Mnu_Help;
		private System.Windows.Forms.Button _Command1_1;
		private System.Windows.Forms.Button _Command1_0;
		public System.Windows.Forms.Button cmd_SelectAll;
		public ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox lbl_Total;
		private System.Windows.Forms.Label _Label1_1;
		public ZalriRix.MasterBuilder.CodePort.Controls.MbListView listView1;
		private System.Windows.Forms.ColumnHeader Payee;
		private System.Windows.Forms.ColumnHeader SetToPay;
		public System.Windows.Forms.Button button1;
		private System.Windows.Forms.ToolStripMenuItem Mnu_Reports;
		private System.Windows.Forms.ToolStripMenuItem Mnu_SetToPayReport;
		private System.Windows.Forms.ToolStripMenuItem Mnu_CheckReport;
		private System.Windows.Forms.ToolStripMenuItem Mnu_LienWaivers;
		public ZalriRix.MasterBuilder.CodePort.Controls.VbxComboBox cmbPayBy;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.ImageList imageList1;
		public System.Windows.Forms.LinkLabel lblSetToPayReport;
		public System.Windows.Forms.LinkLabel lblCheckTransmittalReport;
		public System.Windows.Forms.LinkLabel lblLienWaivers;
		public System.Windows.Forms.ToolStripMenuItem Mnu_Exit;
		public ZalriRix.MasterBuilder.CodePort.Controls.MBToolBar mbToolBar1;
		private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.ColumnHeader VendorNumber;
		private System.Windows.Forms.RadioButton optPostOnly;
		private System.Windows.Forms.RadioButton optCreatePaymentAndPost;
		public ZalriRix.MasterBuilder.CodePort.Controls.VbxComboBox cmbPostOnlyBy;
		private System.Windows.Forms.ColumnHeader PayMethod;
        private System.Windows.Forms.ToolStripMenuItem MnuRefresh;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;




    }
}
