#pragma warning disable 1591

namespace ZalriRix.MasterBuilder.Forms.GL
{
	partial class SubAccounts
	{
		#region Fields

		private System.ComponentModel.IContainer components;
		public System.Windows.Forms.ToolTip ToolTip1;
		public System.Windows.Forms.ToolStripMenuItem Mnu_New;
		public System.Windows.Forms.ToolStripMenuItem Mnu_Save;
		public System.Windows.Forms.ToolStripMenuItem Mnu_Recall;
		public System.Windows.Forms.ToolStripSeparator Mnu_FileSep;
		public System.Windows.Forms.ToolStripMenuItem Mnu_Find;
		public System.Windows.Forms.ToolStripMenuItem Mnu_Count;
		public System.Windows.Forms.ToolStripSeparator Mnu_FileSep2;
		public System.Windows.Forms.ToolStripMenuItem Mnu_Print;
		public System.Windows.Forms.ToolStripMenuItem Mnu_File;
		public System.Windows.Forms.ToolStripMenuItem Mnu_Delete;
		public System.Windows.Forms.ToolStripSeparator Mnu_EditSep;
		public System.Windows.Forms.ToolStripMenuItem Mnu_Notes;
		public System.Windows.Forms.ToolStripSeparator Mnu_EditSep2;
		public System.Windows.Forms.ToolStripMenuItem Mnu_Undo;
		public System.Windows.Forms.ToolStripMenuItem Mnu_Edit;
		public System.Windows.Forms.ToolStripMenuItem Mnu_Context;
		public System.Windows.Forms.ToolStripMenuItem Mnu_Help;
		public System.Windows.Forms.MenuStrip MainMenu1;
        private ZalriRix.MasterBuilder.CodePort.Controls.VbxPictureBox _Btn_Find_0;
        private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_17;
        private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_24;
        private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_23;
        private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_22;
        private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_21;
        private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_20;
        private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_19;
        private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_16;
        private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_15;
        private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_14;
        private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_13;
        private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_10;
        private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_34;
        private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_32;
        private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_31;
        private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_30;
        private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_29;
        private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_28;
        private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_27;
        private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_26;
        private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_25;
        private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_12;
        private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_9;
        private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_43;
        private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_42;
        private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_41;
        private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_40;
        private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_39;
        private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_38;
        private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_37;
        private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_36;
        private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_35;
        private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_11;
        private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_8;
        private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_7;
        private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_6;
        private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_5;
        private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_4;
        private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_3;
        private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_33;
        private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_0;
        private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_18;
		private System.Windows.Forms.Button _Btn_Sht_0;
		private System.Windows.Forms.Button _Btn_Wnd_0;
        private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_2;
        private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_1;
		private System.Windows.Forms.Label _Label3_2;
		private System.Windows.Forms.Label _Label3_1;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
		public System.Windows.Forms.ToolStripMenuItem Mnu_Exit;
		public ZalriRix.MasterBuilder.CodePort.Controls.MBToolBar mbToolBar1;
		private System.Windows.Forms.Panel pnlScrollingPanel;
		private ZalriRix.MasterBuilder.CodePort.Controls.VbxComboBox cmbFiscalYears;
		private ZalriRix.MasterBuilder.CodePort.Controls.VbxPanel pnlStatusInactive;
		private ZalriRix.MasterBuilder.CodePort.Controls.VbxPanel pnlStatus;
		public System.Windows.Forms.StatusStrip StatusBar1;
		private System.Windows.Forms.ToolStripStatusLabel StatuBar1;
		private ZalriRix.MasterBuilder.CodePort.Controls.VbxPanel pnlInactive;
		private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_44;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
		private System.Windows.Forms.ToolStripMenuItem Mnu_Inactive;
		private System.Windows.Forms.ToolStripMenuItem Mnu_View;
		private System.Windows.Forms.ToolStripMenuItem Mnu_ViewSecurity;
		public ZalriRix.MasterBuilder.CodePort.Controls.AlertNotes ImportantNotes;
        #endregion


		#region Methods

		[System.Diagnostics.DebuggerNonUserCode()]
		protected override void Dispose(bool Disposing)
		{
			if ( Disposing && components != null )
			{
				components.Dispose();
			}
			base.Dispose(Disposing);
		}

		[System.Diagnostics.DebuggerStepThrough()]
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Drawing.StringFormat stringFormat1 = new System.Drawing.StringFormat();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SubAccounts));
			System.Drawing.StringFormat stringFormat2 = new System.Drawing.StringFormat();
			System.Drawing.StringFormat stringFormat3 = new System.Drawing.StringFormat();
			System.Drawing.StringFormat stringFormat4 = new System.Drawing.StringFormat();
			this.ToolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this._Btn_Find_0 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxPictureBox();
			this._Btn_Sht_0 = new System.Windows.Forms.Button();
			this._Btn_Wnd_0 = new System.Windows.Forms.Button();
			this.MainMenu1 = new System.Windows.Forms.MenuStrip();
			this.Mnu_File = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_New = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_Save = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_Recall = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_FileSep = new System.Windows.Forms.ToolStripSeparator();
			this.Mnu_Find = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_Count = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_FileSep2 = new System.Windows.Forms.ToolStripSeparator();
			this.Mnu_Print = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.Mnu_Exit = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_Edit = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_Delete = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_EditSep = new System.Windows.Forms.ToolStripSeparator();
			this.Mnu_Notes = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_EditSep2 = new System.Windows.Forms.ToolStripSeparator();
			this.Mnu_Undo = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
			this.Mnu_Inactive = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_View = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_ViewSecurity = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_Help = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_Context = new System.Windows.Forms.ToolStripMenuItem();
			this._Text1_17 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this._Text1_24 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this._Text1_23 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this._Text1_22 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this._Text1_21 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this._Text1_20 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this._Text1_19 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this._Text1_16 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this._Text1_15 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this._Text1_14 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this._Text1_13 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this._Text1_10 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this._Text1_34 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this._Text1_32 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this._Text1_31 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this._Text1_30 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this._Text1_29 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this._Text1_28 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this._Text1_27 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this._Text1_26 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this._Text1_25 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this._Text1_12 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this._Text1_9 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this._Text1_43 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this._Text1_42 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this._Text1_41 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this._Text1_40 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this._Text1_39 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this._Text1_38 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this._Text1_37 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this._Text1_36 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this._Text1_35 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this._Text1_11 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this._Text1_8 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this._Text1_7 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this._Text1_6 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this._Text1_5 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this._Text1_4 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this._Text1_3 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this._Text1_33 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this._Text1_0 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this._Text1_18 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this._Text1_2 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this._Text1_1 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this._Label3_2 = new System.Windows.Forms.Label();
			this._Label3_1 = new System.Windows.Forms.Label();
			this.mbToolBar1 = new ZalriRix.MasterBuilder.CodePort.Controls.MBToolBar();
			this.pnlScrollingPanel = new System.Windows.Forms.Panel();
			this.cmbFiscalYears = new ZalriRix.MasterBuilder.CodePort.Controls.VbxComboBox();
			this.pnlStatusInactive = new ZalriRix.MasterBuilder.CodePort.Controls.VbxPanel();
			this.pnlStatus = new ZalriRix.MasterBuilder.CodePort.Controls.VbxPanel();
			this.StatusBar1 = new System.Windows.Forms.StatusStrip();
			this.StatuBar1 = new System.Windows.Forms.ToolStripStatusLabel();
			this.pnlInactive = new ZalriRix.MasterBuilder.CodePort.Controls.VbxPanel();
			this._Text1_44 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this.ImportantNotes = new ZalriRix.MasterBuilder.CodePort.Controls.AlertNotes();
			((System.ComponentModel.ISupportInitialize)(this._Btn_Find_0)).BeginInit();
			this.MainMenu1.SuspendLayout();
			this.pnlScrollingPanel.SuspendLayout();
			this.pnlStatusInactive.SuspendLayout();
			this.pnlStatus.SuspendLayout();
			this.StatusBar1.SuspendLayout();
			this.pnlInactive.SuspendLayout();
			this.SuspendLayout();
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
			this._Btn_Find_0.Location = new System.Drawing.Point(51, 74);
			this._Btn_Find_0.MouseIcon = null;
			this._Btn_Find_0.Name = "_Btn_Find_0";
			this._Btn_Find_0.Redraw = true;
			this._Btn_Find_0.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Btn_Find_0.Size = new System.Drawing.Size(4, 20);
			this._Btn_Find_0.TabIndex = 64;
			this._Btn_Find_0.TabStop = false;
			stringFormat1.Alignment = System.Drawing.StringAlignment.Near;
			stringFormat1.FormatFlags = System.Drawing.StringFormatFlags.FitBlackBox | System.Drawing.StringFormatFlags.LineLimit | System.Drawing.StringFormatFlags.NoClip;
			stringFormat1.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.None;
			stringFormat1.LineAlignment = System.Drawing.StringAlignment.Near;
			stringFormat1.Trimming = System.Drawing.StringTrimming.None;
			this._Btn_Find_0.TextWidthStringFormat = stringFormat1;
			this.ToolTip1.SetToolTip(this._Btn_Find_0, "Searchable field (use PgUp and PgDn)");
			this._Btn_Find_0.Visible = false;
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
			this._Btn_Sht_0.Location = new System.Drawing.Point(25, 74);
			this._Btn_Sht_0.Name = "_Btn_Sht_0";
			this._Btn_Sht_0.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Btn_Sht_0.Size = new System.Drawing.Size(20, 23);
			this._Btn_Sht_0.TabIndex = 38;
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
			this._Btn_Wnd_0.Image = ZalriRix.MasterBuilder.Properties.Resources.Lookup;
			this._Btn_Wnd_0.Location = new System.Drawing.Point(0, 73);
			this._Btn_Wnd_0.Name = "_Btn_Wnd_0";
			this._Btn_Wnd_0.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Btn_Wnd_0.Size = new System.Drawing.Size(20, 23);
			this._Btn_Wnd_0.TabIndex = 37;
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
				this.Mnu_Help});
			this.MainMenu1.Location = new System.Drawing.Point(0, 0);
			this.MainMenu1.Name = "MainMenu1";
			this.MainMenu1.Size = new System.Drawing.Size(491, 24);
			this.MainMenu1.TabIndex = 65;
			// 
			// Mnu_File
			// 
			this.Mnu_File.BackColor = System.Drawing.SystemColors.Control;
			this.Mnu_File.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.Mnu_New,
				this.Mnu_Save,
				this.Mnu_Recall,
				this.Mnu_FileSep,
				this.Mnu_Find,
				this.Mnu_Count,
				this.Mnu_FileSep2,
				this.Mnu_Print,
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
			this.Mnu_New.ShortcutKeys = System.Windows.Forms.Keys.N | System.Windows.Forms.Keys.Control;
			this.Mnu_New.Size = new System.Drawing.Size(146, 22);
			this.Mnu_New.Text = "&New";
			this.Mnu_New.Click += new System.EventHandler(this.Mnu_New_Click);
			// 
			// Mnu_Save
			// 
			this.Mnu_Save.Name = "Mnu_Save";
			this.Mnu_Save.ShortcutKeys = System.Windows.Forms.Keys.S | System.Windows.Forms.Keys.Control;
			this.Mnu_Save.Size = new System.Drawing.Size(146, 22);
			this.Mnu_Save.Text = "&Save";
			this.Mnu_Save.Click += new System.EventHandler(this.Mnu_Save_Click);
			// 
			// Mnu_Recall
			// 
			this.Mnu_Recall.Name = "Mnu_Recall";
			this.Mnu_Recall.ShortcutKeys = System.Windows.Forms.Keys.R | System.Windows.Forms.Keys.Control;
			this.Mnu_Recall.Size = new System.Drawing.Size(146, 22);
			this.Mnu_Recall.Text = "&Recall";
			this.Mnu_Recall.Click += new System.EventHandler(this.Mnu_Recall_Click);
			// 
			// Mnu_FileSep
			// 
			this.Mnu_FileSep.Name = "Mnu_FileSep";
			this.Mnu_FileSep.Size = new System.Drawing.Size(143, 6);
			// 
			// Mnu_Find
			// 
			this.Mnu_Find.Name = "Mnu_Find";
			this.Mnu_Find.ShortcutKeys = System.Windows.Forms.Keys.F | System.Windows.Forms.Keys.Control;
			this.Mnu_Find.Size = new System.Drawing.Size(146, 22);
			this.Mnu_Find.Text = "&Find";
			this.Mnu_Find.Click += new System.EventHandler(this.Mnu_Find_Click);
			// 
			// Mnu_Count
			// 
			this.Mnu_Count.Name = "Mnu_Count";
			this.Mnu_Count.Size = new System.Drawing.Size(146, 22);
			this.Mnu_Count.Text = "&Count";
			this.Mnu_Count.Click += new System.EventHandler(this.Mnu_Count_Click);
			// 
			// Mnu_FileSep2
			// 
			this.Mnu_FileSep2.Name = "Mnu_FileSep2";
			this.Mnu_FileSep2.Size = new System.Drawing.Size(143, 6);
			// 
			// Mnu_Print
			// 
			this.Mnu_Print.Name = "Mnu_Print";
			this.Mnu_Print.ShortcutKeys = System.Windows.Forms.Keys.P | System.Windows.Forms.Keys.Control;
			this.Mnu_Print.Size = new System.Drawing.Size(146, 22);
			this.Mnu_Print.Text = "&Print";
			this.Mnu_Print.Click += new System.EventHandler(this.Mnu_Print_Click);
			// 
			// toolStripSeparator1
			// 
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			this.toolStripSeparator1.Size = new System.Drawing.Size(143, 6);
			// 
			// Mnu_Exit
			// 
			this.Mnu_Exit.Name = "Mnu_Exit";
			this.Mnu_Exit.Size = new System.Drawing.Size(146, 22);
			this.Mnu_Exit.Text = "E&xit";
			this.Mnu_Exit.Click += new System.EventHandler(this.Mnu_Exit_Click);
			// 
			// Mnu_Edit
			// 
			this.Mnu_Edit.BackColor = System.Drawing.SystemColors.Control;
			this.Mnu_Edit.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.Mnu_Delete,
				this.Mnu_EditSep,
				this.Mnu_Notes,
				this.Mnu_EditSep2,
				this.Mnu_Undo,
				this.toolStripSeparator2,
				this.Mnu_Inactive});
			this.Mnu_Edit.ForeColor = System.Drawing.SystemColors.ControlText;
			this.Mnu_Edit.Name = "Mnu_Edit";
			this.Mnu_Edit.Size = new System.Drawing.Size(39, 20);
			this.Mnu_Edit.Text = "&Edit";
			// 
			// Mnu_Delete
			// 
			this.Mnu_Delete.Name = "Mnu_Delete";
			this.Mnu_Delete.Size = new System.Drawing.Size(182, 22);
			this.Mnu_Delete.Text = "&Delete Subaccount";
			this.Mnu_Delete.Click += new System.EventHandler(this.Mnu_Delete_Click);
			// 
			// Mnu_EditSep
			// 
			this.Mnu_EditSep.Name = "Mnu_EditSep";
			this.Mnu_EditSep.Size = new System.Drawing.Size(179, 6);
			// 
			// Mnu_Notes
			// 
			this.Mnu_Notes.Name = "Mnu_Notes";
			this.Mnu_Notes.Size = new System.Drawing.Size(182, 22);
			this.Mnu_Notes.Text = "Subaccount &Notes";
			this.Mnu_Notes.Click += new System.EventHandler(this.Mnu_Notes_Click);
			// 
			// Mnu_EditSep2
			// 
			this.Mnu_EditSep2.Name = "Mnu_EditSep2";
			this.Mnu_EditSep2.Size = new System.Drawing.Size(179, 6);
			// 
			// Mnu_Undo
			// 
			this.Mnu_Undo.Name = "Mnu_Undo";
			this.Mnu_Undo.ShortcutKeys = System.Windows.Forms.Keys.Z | System.Windows.Forms.Keys.Control;
			this.Mnu_Undo.Size = new System.Drawing.Size(182, 22);
			this.Mnu_Undo.Text = "&Undo Typing";
			this.Mnu_Undo.Click += new System.EventHandler(this.Mnu_Undo_Click);
			// 
			// toolStripSeparator2
			// 
			this.toolStripSeparator2.Name = "toolStripSeparator2";
			this.toolStripSeparator2.Size = new System.Drawing.Size(179, 6);
			// 
			// Mnu_Inactive
			// 
			this.Mnu_Inactive.Name = "Mnu_Inactive";
			this.Mnu_Inactive.Size = new System.Drawing.Size(182, 22);
			this.Mnu_Inactive.Text = "I&nactive Record";
			this.Mnu_Inactive.Click += new System.EventHandler(this.Mnu_Inactive_Click);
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
			// _Text1_17
			// 
			this._Text1_17.AcceptsReturn = true;
			this._Text1_17.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_17.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_17.DataChanged = true;
			this._Text1_17.DataField = "lgrsub.strbal";
			this._Text1_17.Enabled = false;
			this._Text1_17.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_17.HasChangeHistory = false;
			this._Text1_17.HasSecurity = false;
			this._Text1_17.HideCaret = false;
			this._Text1_17.IsGridTextBox = false;
			this._Text1_17.KillF7Default = false;
			this._Text1_17.Location = new System.Drawing.Point(145, 141);
			this._Text1_17.MaxLength = 0;
			this._Text1_17.Name = "_Text1_17";
			this._Text1_17.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_17.SelectTextOnEnter = true;
			this._Text1_17.Size = new System.Drawing.Size(206, 23);
			this._Text1_17.SuppressMessages = false;
			this._Text1_17.SuppressSelectOnFocus = false;
			this._Text1_17.TabIndex = 63;
			this._Text1_17.TabStop = false;
			this._Text1_17.Tag = " ";
			this._Text1_17.Text = "Starting";
			this._Text1_17.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this._Text1_17.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_17.Enter += new System.EventHandler(this.Text1_Enter);
			this._Text1_17.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
			this._Text1_17.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
			this._Text1_17.Leave += new System.EventHandler(this.Text1_Leave);
			// 
			// _Text1_24
			// 
			this._Text1_24.AcceptsReturn = true;
			this._Text1_24.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_24.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_24.DataChanged = true;
			this._Text1_24.DataField = "subbal.budget";
			this._Text1_24.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_24.HasChangeHistory = false;
			this._Text1_24.HasSecurity = false;
			this._Text1_24.HideCaret = false;
			this._Text1_24.IsGridTextBox = false;
			this._Text1_24.KillF7Default = false;
			this._Text1_24.Location = new System.Drawing.Point(357, 299);
			this._Text1_24.MaxLength = 0;
			this._Text1_24.Name = "_Text1_24";
			this._Text1_24.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_24.SelectTextOnEnter = true;
			this._Text1_24.Size = new System.Drawing.Size(100, 23);
			this._Text1_24.SuppressMessages = false;
			this._Text1_24.SuppressSelectOnFocus = false;
			this._Text1_24.TabIndex = 27;
			this._Text1_24.Tag = "ND";
			this._Text1_24.Text = "Budget Pr. 12";
			this._Text1_24.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this._Text1_24.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_24.TextChanged += new System.EventHandler(this.Text1_TextChanged);
			this._Text1_24.Enter += new System.EventHandler(this.Text1_Enter);
			this._Text1_24.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
			this._Text1_24.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
			this._Text1_24.Leave += new System.EventHandler(this.Text1_Leave);
			// 
			// _Text1_23
			// 
			this._Text1_23.AcceptsReturn = true;
			this._Text1_23.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_23.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_23.DataChanged = true;
			this._Text1_23.DataField = "subbal.budget";
			this._Text1_23.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_23.HasChangeHistory = false;
			this._Text1_23.HasSecurity = false;
			this._Text1_23.HideCaret = false;
			this._Text1_23.IsGridTextBox = false;
			this._Text1_23.KillF7Default = false;
			this._Text1_23.Location = new System.Drawing.Point(357, 272);
			this._Text1_23.MaxLength = 0;
			this._Text1_23.Name = "_Text1_23";
			this._Text1_23.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_23.SelectTextOnEnter = true;
			this._Text1_23.Size = new System.Drawing.Size(100, 23);
			this._Text1_23.SuppressMessages = false;
			this._Text1_23.SuppressSelectOnFocus = false;
			this._Text1_23.TabIndex = 26;
			this._Text1_23.Tag = "ND";
			this._Text1_23.Text = "Budget Pr. 11";
			this._Text1_23.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this._Text1_23.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_23.TextChanged += new System.EventHandler(this.Text1_TextChanged);
			this._Text1_23.Enter += new System.EventHandler(this.Text1_Enter);
			this._Text1_23.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
			this._Text1_23.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
			this._Text1_23.Leave += new System.EventHandler(this.Text1_Leave);
			// 
			// _Text1_22
			// 
			this._Text1_22.AcceptsReturn = true;
			this._Text1_22.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_22.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_22.DataChanged = true;
			this._Text1_22.DataField = "subbal.budget";
			this._Text1_22.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_22.HasChangeHistory = false;
			this._Text1_22.HasSecurity = false;
			this._Text1_22.HideCaret = false;
			this._Text1_22.IsGridTextBox = false;
			this._Text1_22.KillF7Default = false;
			this._Text1_22.Location = new System.Drawing.Point(357, 245);
			this._Text1_22.MaxLength = 0;
			this._Text1_22.Name = "_Text1_22";
			this._Text1_22.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_22.SelectTextOnEnter = true;
			this._Text1_22.Size = new System.Drawing.Size(100, 23);
			this._Text1_22.SuppressMessages = false;
			this._Text1_22.SuppressSelectOnFocus = false;
			this._Text1_22.TabIndex = 25;
			this._Text1_22.Tag = "ND";
			this._Text1_22.Text = "Budget Pr. 10";
			this._Text1_22.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this._Text1_22.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_22.TextChanged += new System.EventHandler(this.Text1_TextChanged);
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
			this._Text1_21.DataField = "subbal.budget";
			this._Text1_21.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_21.HasChangeHistory = false;
			this._Text1_21.HasSecurity = false;
			this._Text1_21.HideCaret = false;
			this._Text1_21.IsGridTextBox = false;
			this._Text1_21.KillF7Default = false;
			this._Text1_21.Location = new System.Drawing.Point(357, 218);
			this._Text1_21.MaxLength = 0;
			this._Text1_21.Name = "_Text1_21";
			this._Text1_21.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_21.SelectTextOnEnter = true;
			this._Text1_21.Size = new System.Drawing.Size(100, 23);
			this._Text1_21.SuppressMessages = false;
			this._Text1_21.SuppressSelectOnFocus = false;
			this._Text1_21.TabIndex = 24;
			this._Text1_21.Tag = "ND";
			this._Text1_21.Text = "Budget Pr. 9";
			this._Text1_21.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this._Text1_21.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_21.TextChanged += new System.EventHandler(this.Text1_TextChanged);
			this._Text1_21.Enter += new System.EventHandler(this.Text1_Enter);
			this._Text1_21.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
			this._Text1_21.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
			this._Text1_21.Leave += new System.EventHandler(this.Text1_Leave);
			// 
			// _Text1_20
			// 
			this._Text1_20.AcceptsReturn = true;
			this._Text1_20.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_20.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_20.DataChanged = true;
			this._Text1_20.DataField = "subbal.budget";
			this._Text1_20.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_20.HasChangeHistory = false;
			this._Text1_20.HasSecurity = false;
			this._Text1_20.HideCaret = false;
			this._Text1_20.IsGridTextBox = false;
			this._Text1_20.KillF7Default = false;
			this._Text1_20.Location = new System.Drawing.Point(357, 191);
			this._Text1_20.MaxLength = 0;
			this._Text1_20.Name = "_Text1_20";
			this._Text1_20.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_20.SelectTextOnEnter = true;
			this._Text1_20.Size = new System.Drawing.Size(100, 23);
			this._Text1_20.SuppressMessages = false;
			this._Text1_20.SuppressSelectOnFocus = false;
			this._Text1_20.TabIndex = 23;
			this._Text1_20.Tag = "ND";
			this._Text1_20.Text = "Budget Pr. 8";
			this._Text1_20.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this._Text1_20.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_20.TextChanged += new System.EventHandler(this.Text1_TextChanged);
			this._Text1_20.Enter += new System.EventHandler(this.Text1_Enter);
			this._Text1_20.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
			this._Text1_20.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
			this._Text1_20.Leave += new System.EventHandler(this.Text1_Leave);
			// 
			// _Text1_19
			// 
			this._Text1_19.AcceptsReturn = true;
			this._Text1_19.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_19.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_19.DataChanged = true;
			this._Text1_19.DataField = "subbal.budget";
			this._Text1_19.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_19.HasChangeHistory = false;
			this._Text1_19.HasSecurity = false;
			this._Text1_19.HideCaret = false;
			this._Text1_19.IsGridTextBox = false;
			this._Text1_19.KillF7Default = false;
			this._Text1_19.Location = new System.Drawing.Point(357, 164);
			this._Text1_19.MaxLength = 0;
			this._Text1_19.Name = "_Text1_19";
			this._Text1_19.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_19.SelectTextOnEnter = true;
			this._Text1_19.Size = new System.Drawing.Size(100, 23);
			this._Text1_19.SuppressMessages = false;
			this._Text1_19.SuppressSelectOnFocus = false;
			this._Text1_19.TabIndex = 22;
			this._Text1_19.Tag = "ND";
			this._Text1_19.Text = "Budget Pr. 7";
			this._Text1_19.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this._Text1_19.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_19.TextChanged += new System.EventHandler(this.Text1_TextChanged);
			this._Text1_19.Enter += new System.EventHandler(this.Text1_Enter);
			this._Text1_19.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
			this._Text1_19.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
			this._Text1_19.Leave += new System.EventHandler(this.Text1_Leave);
			// 
			// _Text1_16
			// 
			this._Text1_16.AcceptsReturn = true;
			this._Text1_16.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_16.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_16.DataChanged = true;
			this._Text1_16.DataField = "subbal.budget";
			this._Text1_16.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_16.HasChangeHistory = false;
			this._Text1_16.HasSecurity = false;
			this._Text1_16.HideCaret = false;
			this._Text1_16.IsGridTextBox = false;
			this._Text1_16.KillF7Default = false;
			this._Text1_16.Location = new System.Drawing.Point(357, 137);
			this._Text1_16.MaxLength = 0;
			this._Text1_16.Name = "_Text1_16";
			this._Text1_16.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_16.SelectTextOnEnter = true;
			this._Text1_16.Size = new System.Drawing.Size(100, 23);
			this._Text1_16.SuppressMessages = false;
			this._Text1_16.SuppressSelectOnFocus = false;
			this._Text1_16.TabIndex = 21;
			this._Text1_16.Tag = "ND";
			this._Text1_16.Text = "Budget Pr. 6";
			this._Text1_16.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this._Text1_16.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_16.TextChanged += new System.EventHandler(this.Text1_TextChanged);
			this._Text1_16.Enter += new System.EventHandler(this.Text1_Enter);
			this._Text1_16.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
			this._Text1_16.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
			this._Text1_16.Leave += new System.EventHandler(this.Text1_Leave);
			// 
			// _Text1_15
			// 
			this._Text1_15.AcceptsReturn = true;
			this._Text1_15.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_15.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_15.DataChanged = true;
			this._Text1_15.DataField = "subbal.budget";
			this._Text1_15.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_15.HasChangeHistory = false;
			this._Text1_15.HasSecurity = false;
			this._Text1_15.HideCaret = false;
			this._Text1_15.IsGridTextBox = false;
			this._Text1_15.KillF7Default = false;
			this._Text1_15.Location = new System.Drawing.Point(357, 110);
			this._Text1_15.MaxLength = 0;
			this._Text1_15.Name = "_Text1_15";
			this._Text1_15.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_15.SelectTextOnEnter = true;
			this._Text1_15.Size = new System.Drawing.Size(100, 23);
			this._Text1_15.SuppressMessages = false;
			this._Text1_15.SuppressSelectOnFocus = false;
			this._Text1_15.TabIndex = 20;
			this._Text1_15.Tag = "ND";
			this._Text1_15.Text = "Budget Pr. 5";
			this._Text1_15.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this._Text1_15.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_15.TextChanged += new System.EventHandler(this.Text1_TextChanged);
			this._Text1_15.Enter += new System.EventHandler(this.Text1_Enter);
			this._Text1_15.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
			this._Text1_15.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
			this._Text1_15.Leave += new System.EventHandler(this.Text1_Leave);
			// 
			// _Text1_14
			// 
			this._Text1_14.AcceptsReturn = true;
			this._Text1_14.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_14.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_14.DataChanged = true;
			this._Text1_14.DataField = "subbal.budget";
			this._Text1_14.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_14.HasChangeHistory = false;
			this._Text1_14.HasSecurity = false;
			this._Text1_14.HideCaret = false;
			this._Text1_14.IsGridTextBox = false;
			this._Text1_14.KillF7Default = false;
			this._Text1_14.Location = new System.Drawing.Point(357, 83);
			this._Text1_14.MaxLength = 0;
			this._Text1_14.Name = "_Text1_14";
			this._Text1_14.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_14.SelectTextOnEnter = true;
			this._Text1_14.Size = new System.Drawing.Size(100, 23);
			this._Text1_14.SuppressMessages = false;
			this._Text1_14.SuppressSelectOnFocus = false;
			this._Text1_14.TabIndex = 19;
			this._Text1_14.Tag = "ND";
			this._Text1_14.Text = "Budget Pr. 4";
			this._Text1_14.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this._Text1_14.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_14.TextChanged += new System.EventHandler(this.Text1_TextChanged);
			this._Text1_14.Enter += new System.EventHandler(this.Text1_Enter);
			this._Text1_14.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
			this._Text1_14.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
			this._Text1_14.Leave += new System.EventHandler(this.Text1_Leave);
			// 
			// _Text1_13
			// 
			this._Text1_13.AcceptsReturn = true;
			this._Text1_13.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_13.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_13.DataChanged = true;
			this._Text1_13.DataField = "subbal.budget";
			this._Text1_13.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_13.HasChangeHistory = false;
			this._Text1_13.HasSecurity = false;
			this._Text1_13.HideCaret = false;
			this._Text1_13.IsGridTextBox = false;
			this._Text1_13.KillF7Default = false;
			this._Text1_13.Location = new System.Drawing.Point(357, 56);
			this._Text1_13.MaxLength = 0;
			this._Text1_13.Name = "_Text1_13";
			this._Text1_13.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_13.SelectTextOnEnter = true;
			this._Text1_13.Size = new System.Drawing.Size(100, 23);
			this._Text1_13.SuppressMessages = false;
			this._Text1_13.SuppressSelectOnFocus = false;
			this._Text1_13.TabIndex = 18;
			this._Text1_13.Tag = "ND";
			this._Text1_13.Text = "Budget Pr. 3";
			this._Text1_13.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this._Text1_13.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_13.TextChanged += new System.EventHandler(this.Text1_TextChanged);
			this._Text1_13.Enter += new System.EventHandler(this.Text1_Enter);
			this._Text1_13.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
			this._Text1_13.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
			this._Text1_13.Leave += new System.EventHandler(this.Text1_Leave);
			// 
			// _Text1_10
			// 
			this._Text1_10.AcceptsReturn = true;
			this._Text1_10.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_10.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_10.DataChanged = true;
			this._Text1_10.DataField = "subbal.budget";
			this._Text1_10.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_10.HasChangeHistory = false;
			this._Text1_10.HasSecurity = false;
			this._Text1_10.HideCaret = false;
			this._Text1_10.IsGridTextBox = false;
			this._Text1_10.KillF7Default = false;
			this._Text1_10.Location = new System.Drawing.Point(357, 29);
			this._Text1_10.MaxLength = 0;
			this._Text1_10.Name = "_Text1_10";
			this._Text1_10.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_10.SelectTextOnEnter = true;
			this._Text1_10.Size = new System.Drawing.Size(100, 23);
			this._Text1_10.SuppressMessages = false;
			this._Text1_10.SuppressSelectOnFocus = false;
			this._Text1_10.TabIndex = 17;
			this._Text1_10.Tag = "ND";
			this._Text1_10.Text = "Budget Pr. 2";
			this._Text1_10.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this._Text1_10.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_10.TextChanged += new System.EventHandler(this.Text1_TextChanged);
			this._Text1_10.Enter += new System.EventHandler(this.Text1_Enter);
			this._Text1_10.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
			this._Text1_10.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
			this._Text1_10.Leave += new System.EventHandler(this.Text1_Leave);
			// 
			// _Text1_34
			// 
			this._Text1_34.AcceptsReturn = true;
			this._Text1_34.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_34.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_34.DataChanged = true;
			this._Text1_34.DataField = "";
			this._Text1_34.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_34.HasChangeHistory = false;
			this._Text1_34.HasSecurity = false;
			this._Text1_34.HideCaret = false;
			this._Text1_34.IsGridTextBox = false;
			this._Text1_34.KillF7Default = false;
			this._Text1_34.Location = new System.Drawing.Point(251, 299);
			this._Text1_34.MaxLength = 0;
			this._Text1_34.Name = "_Text1_34";
			this._Text1_34.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_34.SelectTextOnEnter = true;
			this._Text1_34.Size = new System.Drawing.Size(100, 23);
			this._Text1_34.SuppressMessages = false;
			this._Text1_34.SuppressSelectOnFocus = false;
			this._Text1_34.TabIndex = 15;
			this._Text1_34.TabStop = false;
			this._Text1_34.Tag = "ND";
			this._Text1_34.Text = "Last Yr. Pr. 12";
			this._Text1_34.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this._Text1_34.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_34.Enter += new System.EventHandler(this.Text1_Enter);
			this._Text1_34.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
			this._Text1_34.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
			this._Text1_34.Leave += new System.EventHandler(this.Text1_Leave);
			// 
			// _Text1_32
			// 
			this._Text1_32.AcceptsReturn = true;
			this._Text1_32.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_32.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_32.DataChanged = true;
			this._Text1_32.DataField = "";
			this._Text1_32.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_32.HasChangeHistory = false;
			this._Text1_32.HasSecurity = false;
			this._Text1_32.HideCaret = false;
			this._Text1_32.IsGridTextBox = false;
			this._Text1_32.KillF7Default = false;
			this._Text1_32.Location = new System.Drawing.Point(251, 272);
			this._Text1_32.MaxLength = 0;
			this._Text1_32.Name = "_Text1_32";
			this._Text1_32.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_32.SelectTextOnEnter = true;
			this._Text1_32.Size = new System.Drawing.Size(100, 23);
			this._Text1_32.SuppressMessages = false;
			this._Text1_32.SuppressSelectOnFocus = false;
			this._Text1_32.TabIndex = 14;
			this._Text1_32.TabStop = false;
			this._Text1_32.Tag = "ND";
			this._Text1_32.Text = "Last Yr. Pr. 11";
			this._Text1_32.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this._Text1_32.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_32.Enter += new System.EventHandler(this.Text1_Enter);
			this._Text1_32.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
			this._Text1_32.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
			this._Text1_32.Leave += new System.EventHandler(this.Text1_Leave);
			// 
			// _Text1_31
			// 
			this._Text1_31.AcceptsReturn = true;
			this._Text1_31.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_31.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_31.DataChanged = true;
			this._Text1_31.DataField = "";
			this._Text1_31.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_31.HasChangeHistory = false;
			this._Text1_31.HasSecurity = false;
			this._Text1_31.HideCaret = false;
			this._Text1_31.IsGridTextBox = false;
			this._Text1_31.KillF7Default = false;
			this._Text1_31.Location = new System.Drawing.Point(251, 245);
			this._Text1_31.MaxLength = 0;
			this._Text1_31.Name = "_Text1_31";
			this._Text1_31.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_31.SelectTextOnEnter = true;
			this._Text1_31.Size = new System.Drawing.Size(100, 23);
			this._Text1_31.SuppressMessages = false;
			this._Text1_31.SuppressSelectOnFocus = false;
			this._Text1_31.TabIndex = 13;
			this._Text1_31.TabStop = false;
			this._Text1_31.Tag = "ND";
			this._Text1_31.Text = "Last Yr. Pr. 10";
			this._Text1_31.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this._Text1_31.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_31.Enter += new System.EventHandler(this.Text1_Enter);
			this._Text1_31.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
			this._Text1_31.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
			this._Text1_31.Leave += new System.EventHandler(this.Text1_Leave);
			// 
			// _Text1_30
			// 
			this._Text1_30.AcceptsReturn = true;
			this._Text1_30.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_30.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_30.DataChanged = true;
			this._Text1_30.DataField = "";
			this._Text1_30.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_30.HasChangeHistory = false;
			this._Text1_30.HasSecurity = false;
			this._Text1_30.HideCaret = false;
			this._Text1_30.IsGridTextBox = false;
			this._Text1_30.KillF7Default = false;
			this._Text1_30.Location = new System.Drawing.Point(251, 218);
			this._Text1_30.MaxLength = 0;
			this._Text1_30.Name = "_Text1_30";
			this._Text1_30.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_30.SelectTextOnEnter = true;
			this._Text1_30.Size = new System.Drawing.Size(100, 23);
			this._Text1_30.SuppressMessages = false;
			this._Text1_30.SuppressSelectOnFocus = false;
			this._Text1_30.TabIndex = 12;
			this._Text1_30.TabStop = false;
			this._Text1_30.Tag = "ND";
			this._Text1_30.Text = "Last Yr. Pr. 9";
			this._Text1_30.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this._Text1_30.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_30.Enter += new System.EventHandler(this.Text1_Enter);
			this._Text1_30.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
			this._Text1_30.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
			this._Text1_30.Leave += new System.EventHandler(this.Text1_Leave);
			// 
			// _Text1_29
			// 
			this._Text1_29.AcceptsReturn = true;
			this._Text1_29.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_29.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_29.DataChanged = true;
			this._Text1_29.DataField = "";
			this._Text1_29.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_29.HasChangeHistory = false;
			this._Text1_29.HasSecurity = false;
			this._Text1_29.HideCaret = false;
			this._Text1_29.IsGridTextBox = false;
			this._Text1_29.KillF7Default = false;
			this._Text1_29.Location = new System.Drawing.Point(251, 191);
			this._Text1_29.MaxLength = 0;
			this._Text1_29.Name = "_Text1_29";
			this._Text1_29.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_29.SelectTextOnEnter = true;
			this._Text1_29.Size = new System.Drawing.Size(100, 23);
			this._Text1_29.SuppressMessages = false;
			this._Text1_29.SuppressSelectOnFocus = false;
			this._Text1_29.TabIndex = 11;
			this._Text1_29.TabStop = false;
			this._Text1_29.Tag = "ND";
			this._Text1_29.Text = "Last Yr. Pr. 8";
			this._Text1_29.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this._Text1_29.UnderlineColor = System.Drawing.Color.Red;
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
			this._Text1_28.DataField = "";
			this._Text1_28.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_28.HasChangeHistory = false;
			this._Text1_28.HasSecurity = false;
			this._Text1_28.HideCaret = false;
			this._Text1_28.IsGridTextBox = false;
			this._Text1_28.KillF7Default = false;
			this._Text1_28.Location = new System.Drawing.Point(251, 164);
			this._Text1_28.MaxLength = 0;
			this._Text1_28.Name = "_Text1_28";
			this._Text1_28.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_28.SelectTextOnEnter = true;
			this._Text1_28.Size = new System.Drawing.Size(100, 23);
			this._Text1_28.SuppressMessages = false;
			this._Text1_28.SuppressSelectOnFocus = false;
			this._Text1_28.TabIndex = 10;
			this._Text1_28.TabStop = false;
			this._Text1_28.Tag = "ND";
			this._Text1_28.Text = "Last Yr. Pr. 7";
			this._Text1_28.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this._Text1_28.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_28.Enter += new System.EventHandler(this.Text1_Enter);
			this._Text1_28.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
			this._Text1_28.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
			this._Text1_28.Leave += new System.EventHandler(this.Text1_Leave);
			// 
			// _Text1_27
			// 
			this._Text1_27.AcceptsReturn = true;
			this._Text1_27.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_27.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_27.DataChanged = true;
			this._Text1_27.DataField = "";
			this._Text1_27.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_27.HasChangeHistory = false;
			this._Text1_27.HasSecurity = false;
			this._Text1_27.HideCaret = false;
			this._Text1_27.IsGridTextBox = false;
			this._Text1_27.KillF7Default = false;
			this._Text1_27.Location = new System.Drawing.Point(251, 137);
			this._Text1_27.MaxLength = 0;
			this._Text1_27.Name = "_Text1_27";
			this._Text1_27.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_27.SelectTextOnEnter = true;
			this._Text1_27.Size = new System.Drawing.Size(100, 23);
			this._Text1_27.SuppressMessages = false;
			this._Text1_27.SuppressSelectOnFocus = false;
			this._Text1_27.TabIndex = 9;
			this._Text1_27.TabStop = false;
			this._Text1_27.Tag = "ND";
			this._Text1_27.Text = "Last Yr. Pr. 6";
			this._Text1_27.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this._Text1_27.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_27.Enter += new System.EventHandler(this.Text1_Enter);
			this._Text1_27.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
			this._Text1_27.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
			this._Text1_27.Leave += new System.EventHandler(this.Text1_Leave);
			// 
			// _Text1_26
			// 
			this._Text1_26.AcceptsReturn = true;
			this._Text1_26.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_26.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_26.DataChanged = true;
			this._Text1_26.DataField = "";
			this._Text1_26.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_26.HasChangeHistory = false;
			this._Text1_26.HasSecurity = false;
			this._Text1_26.HideCaret = false;
			this._Text1_26.IsGridTextBox = false;
			this._Text1_26.KillF7Default = false;
			this._Text1_26.Location = new System.Drawing.Point(251, 110);
			this._Text1_26.MaxLength = 0;
			this._Text1_26.Name = "_Text1_26";
			this._Text1_26.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_26.SelectTextOnEnter = true;
			this._Text1_26.Size = new System.Drawing.Size(100, 23);
			this._Text1_26.SuppressMessages = false;
			this._Text1_26.SuppressSelectOnFocus = false;
			this._Text1_26.TabIndex = 8;
			this._Text1_26.TabStop = false;
			this._Text1_26.Tag = "ND";
			this._Text1_26.Text = "Last Yr. Pr. 5";
			this._Text1_26.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this._Text1_26.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_26.Enter += new System.EventHandler(this.Text1_Enter);
			this._Text1_26.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
			this._Text1_26.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
			this._Text1_26.Leave += new System.EventHandler(this.Text1_Leave);
			// 
			// _Text1_25
			// 
			this._Text1_25.AcceptsReturn = true;
			this._Text1_25.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_25.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_25.DataChanged = true;
			this._Text1_25.DataField = "";
			this._Text1_25.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_25.HasChangeHistory = false;
			this._Text1_25.HasSecurity = false;
			this._Text1_25.HideCaret = false;
			this._Text1_25.IsGridTextBox = false;
			this._Text1_25.KillF7Default = false;
			this._Text1_25.Location = new System.Drawing.Point(251, 83);
			this._Text1_25.MaxLength = 0;
			this._Text1_25.Name = "_Text1_25";
			this._Text1_25.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_25.SelectTextOnEnter = true;
			this._Text1_25.Size = new System.Drawing.Size(100, 23);
			this._Text1_25.SuppressMessages = false;
			this._Text1_25.SuppressSelectOnFocus = false;
			this._Text1_25.TabIndex = 7;
			this._Text1_25.TabStop = false;
			this._Text1_25.Tag = "ND";
			this._Text1_25.Text = "Last Yr. Pr. 4";
			this._Text1_25.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this._Text1_25.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_25.Enter += new System.EventHandler(this.Text1_Enter);
			this._Text1_25.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
			this._Text1_25.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
			this._Text1_25.Leave += new System.EventHandler(this.Text1_Leave);
			// 
			// _Text1_12
			// 
			this._Text1_12.AcceptsReturn = true;
			this._Text1_12.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_12.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_12.DataChanged = true;
			this._Text1_12.DataField = "";
			this._Text1_12.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_12.HasChangeHistory = false;
			this._Text1_12.HasSecurity = false;
			this._Text1_12.HideCaret = false;
			this._Text1_12.IsGridTextBox = false;
			this._Text1_12.KillF7Default = false;
			this._Text1_12.Location = new System.Drawing.Point(251, 56);
			this._Text1_12.MaxLength = 0;
			this._Text1_12.Name = "_Text1_12";
			this._Text1_12.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_12.SelectTextOnEnter = true;
			this._Text1_12.Size = new System.Drawing.Size(100, 23);
			this._Text1_12.SuppressMessages = false;
			this._Text1_12.SuppressSelectOnFocus = false;
			this._Text1_12.TabIndex = 6;
			this._Text1_12.TabStop = false;
			this._Text1_12.Tag = "ND";
			this._Text1_12.Text = "Last Yr. Pr. 3";
			this._Text1_12.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this._Text1_12.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_12.Enter += new System.EventHandler(this.Text1_Enter);
			this._Text1_12.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
			this._Text1_12.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
			this._Text1_12.Leave += new System.EventHandler(this.Text1_Leave);
			// 
			// _Text1_9
			// 
			this._Text1_9.AcceptsReturn = true;
			this._Text1_9.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_9.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_9.DataChanged = true;
			this._Text1_9.DataField = "";
			this._Text1_9.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_9.HasChangeHistory = false;
			this._Text1_9.HasSecurity = false;
			this._Text1_9.HideCaret = false;
			this._Text1_9.IsGridTextBox = false;
			this._Text1_9.KillF7Default = false;
			this._Text1_9.Location = new System.Drawing.Point(251, 29);
			this._Text1_9.MaxLength = 0;
			this._Text1_9.Name = "_Text1_9";
			this._Text1_9.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_9.SelectTextOnEnter = true;
			this._Text1_9.Size = new System.Drawing.Size(100, 23);
			this._Text1_9.SuppressMessages = false;
			this._Text1_9.SuppressSelectOnFocus = false;
			this._Text1_9.TabIndex = 5;
			this._Text1_9.TabStop = false;
			this._Text1_9.Tag = "ND";
			this._Text1_9.Text = "Last Yr. Pr. 2";
			this._Text1_9.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this._Text1_9.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_9.Enter += new System.EventHandler(this.Text1_Enter);
			this._Text1_9.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
			this._Text1_9.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
			this._Text1_9.Leave += new System.EventHandler(this.Text1_Leave);
			// 
			// _Text1_43
			// 
			this._Text1_43.AcceptsReturn = true;
			this._Text1_43.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_43.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_43.DataChanged = true;
			this._Text1_43.DataField = "mscfld.prdtwl";
			this._Text1_43.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_43.HasChangeHistory = false;
			this._Text1_43.HasSecurity = false;
			this._Text1_43.HideCaret = false;
			this._Text1_43.IsGridTextBox = false;
			this._Text1_43.KillF7Default = false;
			this._Text1_43.Location = new System.Drawing.Point(145, 299);
			this._Text1_43.MaxLength = 0;
			this._Text1_43.Name = "_Text1_43";
			this._Text1_43.ReadOnly = true;
			this._Text1_43.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_43.SelectTextOnEnter = true;
			this._Text1_43.Size = new System.Drawing.Size(100, 23);
			this._Text1_43.SuppressMessages = false;
			this._Text1_43.SuppressSelectOnFocus = false;
			this._Text1_43.TabIndex = 62;
			this._Text1_43.TabStop = false;
			this._Text1_43.Tag = " ";
			this._Text1_43.Text = "This Yr. Pr.12";
			this._Text1_43.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this._Text1_43.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_43.Enter += new System.EventHandler(this.Text1_Enter);
			this._Text1_43.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
			this._Text1_43.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
			this._Text1_43.Leave += new System.EventHandler(this.Text1_Leave);
			// 
			// _Text1_42
			// 
			this._Text1_42.AcceptsReturn = true;
			this._Text1_42.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_42.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_42.DataChanged = true;
			this._Text1_42.DataField = "mscfld.prdelv";
			this._Text1_42.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_42.HasChangeHistory = false;
			this._Text1_42.HasSecurity = false;
			this._Text1_42.HideCaret = false;
			this._Text1_42.IsGridTextBox = false;
			this._Text1_42.KillF7Default = false;
			this._Text1_42.Location = new System.Drawing.Point(145, 272);
			this._Text1_42.MaxLength = 0;
			this._Text1_42.Name = "_Text1_42";
			this._Text1_42.ReadOnly = true;
			this._Text1_42.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_42.SelectTextOnEnter = true;
			this._Text1_42.Size = new System.Drawing.Size(100, 23);
			this._Text1_42.SuppressMessages = false;
			this._Text1_42.SuppressSelectOnFocus = false;
			this._Text1_42.TabIndex = 61;
			this._Text1_42.TabStop = false;
			this._Text1_42.Tag = " ";
			this._Text1_42.Text = "This Yr. Pr.11";
			this._Text1_42.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this._Text1_42.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_42.Enter += new System.EventHandler(this.Text1_Enter);
			this._Text1_42.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
			this._Text1_42.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
			this._Text1_42.Leave += new System.EventHandler(this.Text1_Leave);
			// 
			// _Text1_41
			// 
			this._Text1_41.AcceptsReturn = true;
			this._Text1_41.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_41.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_41.DataChanged = true;
			this._Text1_41.DataField = "mscfld.prdten";
			this._Text1_41.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_41.HasChangeHistory = false;
			this._Text1_41.HasSecurity = false;
			this._Text1_41.HideCaret = false;
			this._Text1_41.IsGridTextBox = false;
			this._Text1_41.KillF7Default = false;
			this._Text1_41.Location = new System.Drawing.Point(145, 245);
			this._Text1_41.MaxLength = 0;
			this._Text1_41.Name = "_Text1_41";
			this._Text1_41.ReadOnly = true;
			this._Text1_41.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_41.SelectTextOnEnter = true;
			this._Text1_41.Size = new System.Drawing.Size(100, 23);
			this._Text1_41.SuppressMessages = false;
			this._Text1_41.SuppressSelectOnFocus = false;
			this._Text1_41.TabIndex = 60;
			this._Text1_41.TabStop = false;
			this._Text1_41.Tag = " ";
			this._Text1_41.Text = "This Yr. Pr.10";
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
			this._Text1_40.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_40.DataChanged = true;
			this._Text1_40.DataField = "mscfld.prdnin";
			this._Text1_40.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_40.HasChangeHistory = false;
			this._Text1_40.HasSecurity = false;
			this._Text1_40.HideCaret = false;
			this._Text1_40.IsGridTextBox = false;
			this._Text1_40.KillF7Default = false;
			this._Text1_40.Location = new System.Drawing.Point(145, 218);
			this._Text1_40.MaxLength = 0;
			this._Text1_40.Name = "_Text1_40";
			this._Text1_40.ReadOnly = true;
			this._Text1_40.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_40.SelectTextOnEnter = true;
			this._Text1_40.Size = new System.Drawing.Size(100, 23);
			this._Text1_40.SuppressMessages = false;
			this._Text1_40.SuppressSelectOnFocus = false;
			this._Text1_40.TabIndex = 59;
			this._Text1_40.TabStop = false;
			this._Text1_40.Tag = " ";
			this._Text1_40.Text = "This Yr. Pr.9";
			this._Text1_40.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this._Text1_40.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_40.Enter += new System.EventHandler(this.Text1_Enter);
			this._Text1_40.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
			this._Text1_40.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
			this._Text1_40.Leave += new System.EventHandler(this.Text1_Leave);
			// 
			// _Text1_39
			// 
			this._Text1_39.AcceptsReturn = true;
			this._Text1_39.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_39.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_39.DataChanged = true;
			this._Text1_39.DataField = "mscfld.prdegh";
			this._Text1_39.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_39.HasChangeHistory = false;
			this._Text1_39.HasSecurity = false;
			this._Text1_39.HideCaret = false;
			this._Text1_39.IsGridTextBox = false;
			this._Text1_39.KillF7Default = false;
			this._Text1_39.Location = new System.Drawing.Point(145, 191);
			this._Text1_39.MaxLength = 0;
			this._Text1_39.Name = "_Text1_39";
			this._Text1_39.ReadOnly = true;
			this._Text1_39.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_39.SelectTextOnEnter = true;
			this._Text1_39.Size = new System.Drawing.Size(100, 23);
			this._Text1_39.SuppressMessages = false;
			this._Text1_39.SuppressSelectOnFocus = false;
			this._Text1_39.TabIndex = 58;
			this._Text1_39.TabStop = false;
			this._Text1_39.Tag = " ";
			this._Text1_39.Text = "This Yr. Pr.8";
			this._Text1_39.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this._Text1_39.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_39.Enter += new System.EventHandler(this.Text1_Enter);
			this._Text1_39.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
			this._Text1_39.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
			this._Text1_39.Leave += new System.EventHandler(this.Text1_Leave);
			// 
			// _Text1_38
			// 
			this._Text1_38.AcceptsReturn = true;
			this._Text1_38.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_38.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_38.DataChanged = true;
			this._Text1_38.DataField = "mscfld.prdsev";
			this._Text1_38.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_38.HasChangeHistory = false;
			this._Text1_38.HasSecurity = false;
			this._Text1_38.HideCaret = false;
			this._Text1_38.IsGridTextBox = false;
			this._Text1_38.KillF7Default = false;
			this._Text1_38.Location = new System.Drawing.Point(145, 164);
			this._Text1_38.MaxLength = 0;
			this._Text1_38.Name = "_Text1_38";
			this._Text1_38.ReadOnly = true;
			this._Text1_38.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_38.SelectTextOnEnter = true;
			this._Text1_38.Size = new System.Drawing.Size(100, 23);
			this._Text1_38.SuppressMessages = false;
			this._Text1_38.SuppressSelectOnFocus = false;
			this._Text1_38.TabIndex = 57;
			this._Text1_38.TabStop = false;
			this._Text1_38.Tag = " ";
			this._Text1_38.Text = "This Yr. Pr.7";
			this._Text1_38.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this._Text1_38.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_38.Enter += new System.EventHandler(this.Text1_Enter);
			this._Text1_38.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
			this._Text1_38.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
			this._Text1_38.Leave += new System.EventHandler(this.Text1_Leave);
			// 
			// _Text1_37
			// 
			this._Text1_37.AcceptsReturn = true;
			this._Text1_37.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_37.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_37.DataChanged = true;
			this._Text1_37.DataField = "mscfld.prdsix";
			this._Text1_37.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_37.HasChangeHistory = false;
			this._Text1_37.HasSecurity = false;
			this._Text1_37.HideCaret = false;
			this._Text1_37.IsGridTextBox = false;
			this._Text1_37.KillF7Default = false;
			this._Text1_37.Location = new System.Drawing.Point(145, 137);
			this._Text1_37.MaxLength = 0;
			this._Text1_37.Name = "_Text1_37";
			this._Text1_37.ReadOnly = true;
			this._Text1_37.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_37.SelectTextOnEnter = true;
			this._Text1_37.Size = new System.Drawing.Size(100, 23);
			this._Text1_37.SuppressMessages = false;
			this._Text1_37.SuppressSelectOnFocus = false;
			this._Text1_37.TabIndex = 56;
			this._Text1_37.TabStop = false;
			this._Text1_37.Tag = " ";
			this._Text1_37.Text = "This Yr. Pr.6";
			this._Text1_37.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this._Text1_37.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_37.Enter += new System.EventHandler(this.Text1_Enter);
			this._Text1_37.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
			this._Text1_37.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
			this._Text1_37.Leave += new System.EventHandler(this.Text1_Leave);
			// 
			// _Text1_36
			// 
			this._Text1_36.AcceptsReturn = true;
			this._Text1_36.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_36.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_36.DataChanged = true;
			this._Text1_36.DataField = "mscfld.prdfiv";
			this._Text1_36.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_36.HasChangeHistory = false;
			this._Text1_36.HasSecurity = false;
			this._Text1_36.HideCaret = false;
			this._Text1_36.IsGridTextBox = false;
			this._Text1_36.KillF7Default = false;
			this._Text1_36.Location = new System.Drawing.Point(145, 110);
			this._Text1_36.MaxLength = 0;
			this._Text1_36.Name = "_Text1_36";
			this._Text1_36.ReadOnly = true;
			this._Text1_36.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_36.SelectTextOnEnter = true;
			this._Text1_36.Size = new System.Drawing.Size(100, 23);
			this._Text1_36.SuppressMessages = false;
			this._Text1_36.SuppressSelectOnFocus = false;
			this._Text1_36.TabIndex = 55;
			this._Text1_36.TabStop = false;
			this._Text1_36.Tag = " ";
			this._Text1_36.Text = "This Yr. Pr.5";
			this._Text1_36.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this._Text1_36.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_36.Enter += new System.EventHandler(this.Text1_Enter);
			this._Text1_36.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
			this._Text1_36.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
			this._Text1_36.Leave += new System.EventHandler(this.Text1_Leave);
			// 
			// _Text1_35
			// 
			this._Text1_35.AcceptsReturn = true;
			this._Text1_35.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_35.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_35.DataChanged = true;
			this._Text1_35.DataField = "mscfld.prdfor";
			this._Text1_35.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_35.HasChangeHistory = false;
			this._Text1_35.HasSecurity = false;
			this._Text1_35.HideCaret = false;
			this._Text1_35.IsGridTextBox = false;
			this._Text1_35.KillF7Default = false;
			this._Text1_35.Location = new System.Drawing.Point(145, 83);
			this._Text1_35.MaxLength = 0;
			this._Text1_35.Name = "_Text1_35";
			this._Text1_35.ReadOnly = true;
			this._Text1_35.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_35.SelectTextOnEnter = true;
			this._Text1_35.Size = new System.Drawing.Size(100, 23);
			this._Text1_35.SuppressMessages = false;
			this._Text1_35.SuppressSelectOnFocus = false;
			this._Text1_35.TabIndex = 54;
			this._Text1_35.TabStop = false;
			this._Text1_35.Tag = " ";
			this._Text1_35.Text = "This Yr. Pr.4";
			this._Text1_35.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this._Text1_35.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_35.Enter += new System.EventHandler(this.Text1_Enter);
			this._Text1_35.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
			this._Text1_35.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
			this._Text1_35.Leave += new System.EventHandler(this.Text1_Leave);
			// 
			// _Text1_11
			// 
			this._Text1_11.AcceptsReturn = true;
			this._Text1_11.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_11.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_11.DataChanged = true;
			this._Text1_11.DataField = "mscfld.prdthr";
			this._Text1_11.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_11.HasChangeHistory = false;
			this._Text1_11.HasSecurity = false;
			this._Text1_11.HideCaret = false;
			this._Text1_11.IsGridTextBox = false;
			this._Text1_11.KillF7Default = false;
			this._Text1_11.Location = new System.Drawing.Point(145, 56);
			this._Text1_11.MaxLength = 0;
			this._Text1_11.Name = "_Text1_11";
			this._Text1_11.ReadOnly = true;
			this._Text1_11.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_11.SelectTextOnEnter = true;
			this._Text1_11.Size = new System.Drawing.Size(100, 23);
			this._Text1_11.SuppressMessages = false;
			this._Text1_11.SuppressSelectOnFocus = false;
			this._Text1_11.TabIndex = 53;
			this._Text1_11.TabStop = false;
			this._Text1_11.Tag = " ";
			this._Text1_11.Text = "This Yr. Pr.3";
			this._Text1_11.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this._Text1_11.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_11.Enter += new System.EventHandler(this.Text1_Enter);
			this._Text1_11.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
			this._Text1_11.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
			this._Text1_11.Leave += new System.EventHandler(this.Text1_Leave);
			// 
			// _Text1_8
			// 
			this._Text1_8.AcceptsReturn = true;
			this._Text1_8.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_8.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_8.DataChanged = true;
			this._Text1_8.DataField = "mscfld.prdtwo";
			this._Text1_8.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_8.HasChangeHistory = false;
			this._Text1_8.HasSecurity = false;
			this._Text1_8.HideCaret = false;
			this._Text1_8.IsGridTextBox = false;
			this._Text1_8.KillF7Default = false;
			this._Text1_8.Location = new System.Drawing.Point(145, 29);
			this._Text1_8.MaxLength = 0;
			this._Text1_8.Name = "_Text1_8";
			this._Text1_8.ReadOnly = true;
			this._Text1_8.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_8.SelectTextOnEnter = true;
			this._Text1_8.Size = new System.Drawing.Size(100, 23);
			this._Text1_8.SuppressMessages = false;
			this._Text1_8.SuppressSelectOnFocus = false;
			this._Text1_8.TabIndex = 52;
			this._Text1_8.TabStop = false;
			this._Text1_8.Tag = " ";
			this._Text1_8.Text = "This Yr. Pr.2";
			this._Text1_8.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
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
			this._Text1_7.DataChanged = true;
			this._Text1_7.DataField = "subbal.budget";
			this._Text1_7.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_7.HasChangeHistory = false;
			this._Text1_7.HasSecurity = false;
			this._Text1_7.HideCaret = false;
			this._Text1_7.IsGridTextBox = false;
			this._Text1_7.KillF7Default = false;
			this._Text1_7.Location = new System.Drawing.Point(357, 2);
			this._Text1_7.MaxLength = 0;
			this._Text1_7.Name = "_Text1_7";
			this._Text1_7.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_7.SelectTextOnEnter = true;
			this._Text1_7.Size = new System.Drawing.Size(100, 23);
			this._Text1_7.SuppressMessages = false;
			this._Text1_7.SuppressSelectOnFocus = false;
			this._Text1_7.TabIndex = 16;
			this._Text1_7.Tag = "ND";
			this._Text1_7.Text = "Budget Pr. 1";
			this._Text1_7.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this._Text1_7.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_7.TextChanged += new System.EventHandler(this.Text1_TextChanged);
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
			this._Text1_6.DataChanged = true;
			this._Text1_6.DataField = "";
			this._Text1_6.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_6.HasChangeHistory = false;
			this._Text1_6.HasSecurity = false;
			this._Text1_6.HideCaret = false;
			this._Text1_6.IsGridTextBox = false;
			this._Text1_6.KillF7Default = false;
			this._Text1_6.Location = new System.Drawing.Point(251, 2);
			this._Text1_6.MaxLength = 0;
			this._Text1_6.Name = "_Text1_6";
			this._Text1_6.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_6.SelectTextOnEnter = true;
			this._Text1_6.Size = new System.Drawing.Size(100, 23);
			this._Text1_6.SuppressMessages = false;
			this._Text1_6.SuppressSelectOnFocus = false;
			this._Text1_6.TabIndex = 4;
			this._Text1_6.TabStop = false;
			this._Text1_6.Tag = "ND";
			this._Text1_6.Text = "Last Yr. Pr. 1";
			this._Text1_6.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this._Text1_6.UnderlineColor = System.Drawing.Color.Red;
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
			this._Text1_5.DataField = "mscfld.prdone";
			this._Text1_5.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_5.HasChangeHistory = false;
			this._Text1_5.HasSecurity = false;
			this._Text1_5.HideCaret = false;
			this._Text1_5.IsGridTextBox = false;
			this._Text1_5.KillF7Default = false;
			this._Text1_5.Location = new System.Drawing.Point(145, 2);
			this._Text1_5.MaxLength = 0;
			this._Text1_5.Name = "_Text1_5";
			this._Text1_5.ReadOnly = true;
			this._Text1_5.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_5.SelectTextOnEnter = true;
			this._Text1_5.Size = new System.Drawing.Size(100, 23);
			this._Text1_5.SuppressMessages = false;
			this._Text1_5.SuppressSelectOnFocus = false;
			this._Text1_5.TabIndex = 51;
			this._Text1_5.TabStop = false;
			this._Text1_5.Tag = " ";
			this._Text1_5.Text = "This Yr. Pr.1";
			this._Text1_5.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this._Text1_5.UnderlineColor = System.Drawing.Color.Red;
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
			this._Text1_4.DataField = "lgrsub.ctract";
			this._Text1_4.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_4.HasChangeHistory = false;
			this._Text1_4.HasSecurity = false;
			this._Text1_4.HideCaret = false;
			this._Text1_4.IsGridTextBox = false;
			this._Text1_4.KillF7Default = false;
			this._Text1_4.Location = new System.Drawing.Point(145, 114);
			this._Text1_4.MaxLength = 0;
			this._Text1_4.Name = "_Text1_4";
			this._Text1_4.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_4.SelectTextOnEnter = true;
			this._Text1_4.Size = new System.Drawing.Size(206, 23);
			this._Text1_4.SuppressMessages = false;
			this._Text1_4.SuppressSelectOnFocus = false;
			this._Text1_4.TabIndex = 3;
			this._Text1_4.Tag = " ";
			this._Text1_4.Text = "Controlling Account";
			this._Text1_4.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_4.Enter += new System.EventHandler(this.Text1_Enter);
			this._Text1_4.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
			this._Text1_4.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
			this._Text1_4.Leave += new System.EventHandler(this.Text1_Leave);
			// 
			// _Text1_3
			// 
			this._Text1_3.AcceptsReturn = true;
			this._Text1_3.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_3.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_3.DataChanged = true;
			this._Text1_3.DataField = "lgrsub.endbal";
			this._Text1_3.Enabled = false;
			this._Text1_3.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_3.HasChangeHistory = false;
			this._Text1_3.HasSecurity = false;
			this._Text1_3.HideCaret = false;
			this._Text1_3.IsGridTextBox = false;
			this._Text1_3.KillF7Default = false;
			this._Text1_3.Location = new System.Drawing.Point(145, 195);
			this._Text1_3.MaxLength = 0;
			this._Text1_3.Name = "_Text1_3";
			this._Text1_3.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_3.SelectTextOnEnter = true;
			this._Text1_3.Size = new System.Drawing.Size(206, 23);
			this._Text1_3.SuppressMessages = false;
			this._Text1_3.SuppressSelectOnFocus = false;
			this._Text1_3.TabIndex = 47;
			this._Text1_3.TabStop = false;
			this._Text1_3.Tag = " ";
			this._Text1_3.Text = "Ending";
			this._Text1_3.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this._Text1_3.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_3.Enter += new System.EventHandler(this.Text1_Enter);
			this._Text1_3.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
			this._Text1_3.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
			this._Text1_3.Leave += new System.EventHandler(this.Text1_Leave);
			// 
			// _Text1_33
			// 
			this._Text1_33.AcceptsReturn = true;
			this._Text1_33.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_33.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_33.DataChanged = true;
			this._Text1_33.DataField = "lgrsub.ntetxt";
			this._Text1_33.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_33.HasChangeHistory = false;
			this._Text1_33.HasSecurity = false;
			this._Text1_33.HideCaret = false;
			this._Text1_33.IsGridTextBox = false;
			this._Text1_33.KillF7Default = false;
			this._Text1_33.Location = new System.Drawing.Point(0, 150);
			this._Text1_33.MaxLength = 0;
			this._Text1_33.Multiline = true;
			this._Text1_33.Name = "_Text1_33";
			this._Text1_33.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_33.SelectTextOnEnter = true;
			this._Text1_33.Size = new System.Drawing.Size(80, 23);
			this._Text1_33.SuppressMessages = false;
			this._Text1_33.SuppressSelectOnFocus = false;
			this._Text1_33.TabIndex = 45;
			this._Text1_33.Tag = "ND";
			this._Text1_33.Text = "Notes (Not visible)";
			this._Text1_33.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_33.Visible = false;
			this._Text1_33.Enter += new System.EventHandler(this.Text1_Enter);
			this._Text1_33.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
			this._Text1_33.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
			this._Text1_33.Leave += new System.EventHandler(this.Text1_Leave);
			// 
			// _Text1_0
			// 
			this._Text1_0.AcceptsReturn = true;
			this._Text1_0.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_0.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_0.DataChanged = true;
			this._Text1_0.DataField = "lgrsub.recnum";
			this._Text1_0.Enabled = false;
			this._Text1_0.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_0.HasChangeHistory = false;
			this._Text1_0.HasSecurity = false;
			this._Text1_0.HideCaret = false;
			this._Text1_0.IsGridTextBox = false;
			this._Text1_0.KillF7Default = false;
			this._Text1_0.Location = new System.Drawing.Point(0, 114);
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
			this._Text1_18.DataField = "lgrsub.begbal";
			this._Text1_18.Enabled = false;
			this._Text1_18.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_18.HasChangeHistory = false;
			this._Text1_18.HasSecurity = false;
			this._Text1_18.HideCaret = false;
			this._Text1_18.IsGridTextBox = false;
			this._Text1_18.KillF7Default = false;
			this._Text1_18.Location = new System.Drawing.Point(145, 168);
			this._Text1_18.MaxLength = 0;
			this._Text1_18.Name = "_Text1_18";
			this._Text1_18.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_18.SelectTextOnEnter = true;
			this._Text1_18.Size = new System.Drawing.Size(206, 23);
			this._Text1_18.SuppressMessages = false;
			this._Text1_18.SuppressSelectOnFocus = false;
			this._Text1_18.TabIndex = 28;
			this._Text1_18.TabStop = false;
			this._Text1_18.Tag = " ";
			this._Text1_18.Text = "Beginning";
			this._Text1_18.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this._Text1_18.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_18.Enter += new System.EventHandler(this.Text1_Enter);
			this._Text1_18.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
			this._Text1_18.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
			this._Text1_18.Leave += new System.EventHandler(this.Text1_Leave);
			// 
			// _Text1_2
			// 
			this._Text1_2.AcceptsReturn = true;
			this._Text1_2.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_2.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_2.DataChanged = true;
			this._Text1_2.DataField = "lgrsub.lngnme";
			this._Text1_2.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_2.HasChangeHistory = false;
			this._Text1_2.HasSecurity = false;
			this._Text1_2.HideCaret = false;
			this._Text1_2.IsGridTextBox = false;
			this._Text1_2.KillF7Default = false;
			this._Text1_2.Location = new System.Drawing.Point(145, 60);
			this._Text1_2.MaxLength = 0;
			this._Text1_2.Name = "_Text1_2";
			this._Text1_2.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_2.SelectTextOnEnter = true;
			this._Text1_2.Size = new System.Drawing.Size(206, 23);
			this._Text1_2.SuppressMessages = false;
			this._Text1_2.SuppressSelectOnFocus = false;
			this._Text1_2.TabIndex = 1;
			this._Text1_2.Tag = " ";
			this._Text1_2.Text = "Long Name";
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
			this._Text1_1.DataChanged = true;
			this._Text1_1.DataField = "lgrsub.shtnme";
			this._Text1_1.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_1.HasChangeHistory = false;
			this._Text1_1.HasSecurity = false;
			this._Text1_1.HideCaret = false;
			this._Text1_1.IsGridTextBox = false;
			this._Text1_1.KillF7Default = false;
			this._Text1_1.Location = new System.Drawing.Point(145, 87);
			this._Text1_1.MaxLength = 0;
			this._Text1_1.Name = "_Text1_1";
			this._Text1_1.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_1.SelectTextOnEnter = true;
			this._Text1_1.Size = new System.Drawing.Size(206, 23);
			this._Text1_1.SuppressMessages = false;
			this._Text1_1.SuppressSelectOnFocus = false;
			this._Text1_1.TabIndex = 2;
			this._Text1_1.Tag = " ";
			this._Text1_1.Text = "Short Name";
			this._Text1_1.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_1.Enter += new System.EventHandler(this.Text1_Enter);
			this._Text1_1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
			this._Text1_1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
			this._Text1_1.Leave += new System.EventHandler(this.Text1_Leave);
			// 
			// _Label3_2
			// 
			this._Label3_2.BackColor = System.Drawing.SystemColors.Control;
			this._Label3_2.Cursor = System.Windows.Forms.Cursors.Default;
			this._Label3_2.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Label3_2.Location = new System.Drawing.Point(358, 244);
			this._Label3_2.Name = "_Label3_2";
			this._Label3_2.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Label3_2.Size = new System.Drawing.Size(101, 18);
			this._Label3_2.TabIndex = 50;
			this._Label3_2.Text = "Budget";
			this._Label3_2.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// _Label3_1
			// 
			this._Label3_1.BackColor = System.Drawing.SystemColors.Control;
			this._Label3_1.Cursor = System.Windows.Forms.Cursors.Default;
			this._Label3_1.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Label3_1.Location = new System.Drawing.Point(252, 244);
			this._Label3_1.Name = "_Label3_1";
			this._Label3_1.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Label3_1.Size = new System.Drawing.Size(101, 18);
			this._Label3_1.TabIndex = 49;
			this._Label3_1.Text = "Previous Year";
			this._Label3_1.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// mbToolBar1
			// 
			this.mbToolBar1.BackColor = System.Drawing.SystemColors.MenuBar;
			this.mbToolBar1.Dock = System.Windows.Forms.DockStyle.Top;
			this.mbToolBar1.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.mbToolBar1.Location = new System.Drawing.Point(0, 24);
			this.mbToolBar1.Name = "mbToolBar1";
			this.mbToolBar1.Size = new System.Drawing.Size(491, 27);
			this.mbToolBar1.TabIndex = 67;
			this.mbToolBar1.TabStop = false;
			// 
			// pnlScrollingPanel
			// 
			this.pnlScrollingPanel.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.pnlScrollingPanel.AutoScroll = true;
			this.pnlScrollingPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.pnlScrollingPanel.Controls.Add(this._Text1_15);
			this.pnlScrollingPanel.Controls.Add(this._Text1_7);
			this.pnlScrollingPanel.Controls.Add(this._Text1_10);
			this.pnlScrollingPanel.Controls.Add(this._Text1_13);
			this.pnlScrollingPanel.Controls.Add(this._Text1_14);
			this.pnlScrollingPanel.Controls.Add(this._Text1_16);
			this.pnlScrollingPanel.Controls.Add(this._Text1_19);
			this.pnlScrollingPanel.Controls.Add(this._Text1_20);
			this.pnlScrollingPanel.Controls.Add(this._Text1_21);
			this.pnlScrollingPanel.Controls.Add(this._Text1_22);
			this.pnlScrollingPanel.Controls.Add(this._Text1_23);
			this.pnlScrollingPanel.Controls.Add(this._Text1_24);
			this.pnlScrollingPanel.Controls.Add(this._Text1_43);
			this.pnlScrollingPanel.Controls.Add(this._Text1_6);
			this.pnlScrollingPanel.Controls.Add(this._Text1_42);
			this.pnlScrollingPanel.Controls.Add(this._Text1_9);
			this.pnlScrollingPanel.Controls.Add(this._Text1_41);
			this.pnlScrollingPanel.Controls.Add(this._Text1_12);
			this.pnlScrollingPanel.Controls.Add(this._Text1_40);
			this.pnlScrollingPanel.Controls.Add(this._Text1_25);
			this.pnlScrollingPanel.Controls.Add(this._Text1_39);
			this.pnlScrollingPanel.Controls.Add(this._Text1_26);
			this.pnlScrollingPanel.Controls.Add(this._Text1_38);
			this.pnlScrollingPanel.Controls.Add(this._Text1_27);
			this.pnlScrollingPanel.Controls.Add(this._Text1_37);
			this.pnlScrollingPanel.Controls.Add(this._Text1_28);
			this.pnlScrollingPanel.Controls.Add(this._Text1_36);
			this.pnlScrollingPanel.Controls.Add(this._Text1_29);
			this.pnlScrollingPanel.Controls.Add(this._Text1_35);
			this.pnlScrollingPanel.Controls.Add(this._Text1_30);
			this.pnlScrollingPanel.Controls.Add(this._Text1_11);
			this.pnlScrollingPanel.Controls.Add(this._Text1_31);
			this.pnlScrollingPanel.Controls.Add(this._Text1_8);
			this.pnlScrollingPanel.Controls.Add(this._Text1_32);
			this.pnlScrollingPanel.Controls.Add(this._Text1_5);
			this.pnlScrollingPanel.Controls.Add(this._Text1_34);
			this.pnlScrollingPanel.Location = new System.Drawing.Point(-1, 265);
			this.pnlScrollingPanel.Name = "pnlScrollingPanel";
			this.pnlScrollingPanel.Size = new System.Drawing.Size(494, 332);
			this.pnlScrollingPanel.TabIndex = 68;
			// 
			// cmbFiscalYears
			// 
			this.cmbFiscalYears.BackColor = System.Drawing.SystemColors.Window;
			this.cmbFiscalYears.DataChanged = false;
			this.cmbFiscalYears.DataField = "";
			this.cmbFiscalYears.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbFiscalYears.DropDownStyleIsDropDown = false;
			this.cmbFiscalYears.ForeColor = System.Drawing.SystemColors.WindowText;
			this.cmbFiscalYears.FormattingEnabled = true;
			this.cmbFiscalYears.HasChangeHistory = false;
			this.cmbFiscalYears.HasSecurity = false;
			this.cmbFiscalYears.Location = new System.Drawing.Point(145, 240);
			this.cmbFiscalYears.Name = "cmbFiscalYears";
			this.cmbFiscalYears.Size = new System.Drawing.Size(99, 23);
			this.cmbFiscalYears.TabIndex = 4;
			this.cmbFiscalYears.Tag = "";
			this.cmbFiscalYears.SelectedIndexChanged += new System.EventHandler(this.cmbFiscalYears_SelectedIndexChanged);
			this.cmbFiscalYears.Enter += new System.EventHandler(this.cmbFiscalYears_Enter);
			this.cmbFiscalYears.KeyDown += new System.Windows.Forms.KeyEventHandler(this.cmbFiscalYears_KeyDown);
			this.cmbFiscalYears.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.cmbFiscalYears_KeyPress);
			// 
			// pnlStatusInactive
			// 
			this.pnlStatusInactive.Controls.Add(this.pnlStatus);
			this.pnlStatusInactive.Controls.Add(this.pnlInactive);
			this.pnlStatusInactive.CurrentX = 0;
			this.pnlStatusInactive.CurrentY = 0;
			this.pnlStatusInactive.DataField = "";
			this.pnlStatusInactive.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.pnlStatusInactive.DrawMode = 0;
			this.pnlStatusInactive.DrawStyle = 0;
			this.pnlStatusInactive.DrawWidth = 1;
			this.pnlStatusInactive.FillColor = System.Drawing.SystemColors.ControlText;
			this.pnlStatusInactive.FillStyle = 0;
			this.pnlStatusInactive.Location = new System.Drawing.Point(0, 597);
			this.pnlStatusInactive.Margin = new System.Windows.Forms.Padding(0);
			this.pnlStatusInactive.MouseIcon = null;
			this.pnlStatusInactive.Name = "pnlStatusInactive";
			this.pnlStatusInactive.PaintBackground = true;
			this.pnlStatusInactive.Redraw = true;
			this.pnlStatusInactive.Size = new System.Drawing.Size(491, 22);
			this.pnlStatusInactive.TabIndex = 171;
			stringFormat2.Alignment = System.Drawing.StringAlignment.Near;
			stringFormat2.FormatFlags = System.Drawing.StringFormatFlags.FitBlackBox | System.Drawing.StringFormatFlags.LineLimit | System.Drawing.StringFormatFlags.NoClip;
			stringFormat2.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.None;
			stringFormat2.LineAlignment = System.Drawing.StringAlignment.Near;
			stringFormat2.Trimming = System.Drawing.StringTrimming.None;
			this.pnlStatusInactive.TextWidthStringFormat = stringFormat2;
			// 
			// pnlStatus
			// 
			this.pnlStatus.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.pnlStatus.Controls.Add(this.StatusBar1);
			this.pnlStatus.CurrentX = 0;
			this.pnlStatus.CurrentY = 0;
			this.pnlStatus.DataField = "";
			this.pnlStatus.DrawMode = 0;
			this.pnlStatus.DrawStyle = 0;
			this.pnlStatus.DrawWidth = 1;
			this.pnlStatus.FillColor = System.Drawing.SystemColors.ControlText;
			this.pnlStatus.FillStyle = 0;
			this.pnlStatus.Location = new System.Drawing.Point(0, 0);
			this.pnlStatus.Margin = new System.Windows.Forms.Padding(0);
			this.pnlStatus.MouseIcon = null;
			this.pnlStatus.Name = "pnlStatus";
			this.pnlStatus.PaintBackground = true;
			this.pnlStatus.Redraw = true;
			this.pnlStatus.Size = new System.Drawing.Size(428, 22);
			this.pnlStatus.TabIndex = 112;
			stringFormat3.Alignment = System.Drawing.StringAlignment.Near;
			stringFormat3.FormatFlags = System.Drawing.StringFormatFlags.FitBlackBox | System.Drawing.StringFormatFlags.LineLimit | System.Drawing.StringFormatFlags.NoClip;
			stringFormat3.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.None;
			stringFormat3.LineAlignment = System.Drawing.StringAlignment.Near;
			stringFormat3.Trimming = System.Drawing.StringTrimming.None;
			this.pnlStatus.TextWidthStringFormat = stringFormat3;
			// 
			// StatusBar1
			// 
			this.StatusBar1.BackColor = System.Drawing.SystemColors.MenuBar;
			this.StatusBar1.Dock = System.Windows.Forms.DockStyle.None;
			this.StatusBar1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.StatuBar1});
			this.StatusBar1.Location = new System.Drawing.Point(0, 0);
			this.StatusBar1.Name = "StatusBar1";
			this.StatusBar1.Size = new System.Drawing.Size(135, 22);
			this.StatusBar1.SizingGrip = false;
			this.StatusBar1.TabIndex = 111;
			// 
			// StatuBar1
			// 
			this.StatuBar1.Name = "StatuBar1";
			this.StatuBar1.Size = new System.Drawing.Size(120, 17);
			this.StatuBar1.Spring = true;
			this.StatuBar1.Text = "toolStripStatusLabel1";
			this.StatuBar1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// pnlInactive
			// 
			this.pnlInactive.Controls.Add(this._Text1_44);
			this.pnlInactive.CurrentX = 0;
			this.pnlInactive.CurrentY = 0;
			this.pnlInactive.DataField = "";
			this.pnlInactive.Dock = System.Windows.Forms.DockStyle.Right;
			this.pnlInactive.DrawMode = 0;
			this.pnlInactive.DrawStyle = 0;
			this.pnlInactive.DrawWidth = 1;
			this.pnlInactive.FillColor = System.Drawing.SystemColors.ControlText;
			this.pnlInactive.FillStyle = 0;
			this.pnlInactive.Location = new System.Drawing.Point(431, 0);
			this.pnlInactive.Margin = new System.Windows.Forms.Padding(0);
			this.pnlInactive.MouseIcon = null;
			this.pnlInactive.Name = "pnlInactive";
			this.pnlInactive.PaintBackground = true;
			this.pnlInactive.Redraw = true;
			this.pnlInactive.Size = new System.Drawing.Size(60, 22);
			this.pnlInactive.TabIndex = 111;
			stringFormat4.Alignment = System.Drawing.StringAlignment.Near;
			stringFormat4.FormatFlags = System.Drawing.StringFormatFlags.FitBlackBox | System.Drawing.StringFormatFlags.LineLimit | System.Drawing.StringFormatFlags.NoClip;
			stringFormat4.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.None;
			stringFormat4.LineAlignment = System.Drawing.StringAlignment.Near;
			stringFormat4.Trimming = System.Drawing.StringTrimming.None;
			this.pnlInactive.TextWidthStringFormat = stringFormat4;
			// 
			// _Text1_44
			// 
			this._Text1_44.AcceptsReturn = true;
			this._Text1_44.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_44.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this._Text1_44.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_44.DataChanged = true;
			this._Text1_44.DataField = "lgrsub.inactv";
			this._Text1_44.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_44.HasChangeHistory = false;
			this._Text1_44.HasSecurity = false;
			this._Text1_44.HideCaret = false;
			this._Text1_44.IsGridTextBox = false;
			this._Text1_44.KillF7Default = false;
			this._Text1_44.Location = new System.Drawing.Point(0, 4);
			this._Text1_44.Margin = new System.Windows.Forms.Padding(0, 3, 0, 2);
			this._Text1_44.MaxLength = 0;
			this._Text1_44.Name = "_Text1_44";
			this._Text1_44.ReadOnly = true;
			this._Text1_44.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_44.SelectTextOnEnter = true;
			this._Text1_44.Size = new System.Drawing.Size(56, 16);
			this._Text1_44.SuppressMessages = false;
			this._Text1_44.SuppressSelectOnFocus = false;
			this._Text1_44.TabIndex = 35;
			this._Text1_44.TabStop = false;
			this._Text1_44.Tag = " ";
			this._Text1_44.Text = "Inactive";
			this._Text1_44.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this._Text1_44.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_44.Enter += new System.EventHandler(this.Text1_Enter);
			// 
			// ImportantNotes
			// 
			this.ImportantNotes.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			this.ImportantNotes.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.ImportantNotes.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.ImportantNotes.IsImportantNote = true;
			this.ImportantNotes.Location = new System.Drawing.Point(235, 60);
			this.ImportantNotes.Name = "ImportantNotes";
			this.ImportantNotes.Size = new System.Drawing.Size(244, 120);
			this.ImportantNotes.TabIndex = 190;
			this.ImportantNotes.TabStop = false;
			this.ImportantNotes.Visible = false;
			this.ImportantNotes.VisibleChanged += new System.EventHandler(this.ImportantNotes_VisibleChanged);
			// 
			// SubAccounts
			// 
			this.BackColor = System.Drawing.SystemColors.Control;
			this.ClientSize = new System.Drawing.Size(491, 619);
			this.Controls.Add(this.ImportantNotes);
			this.Controls.Add(this.pnlStatusInactive);
			this.Controls.Add(this.cmbFiscalYears);
			this.Controls.Add(this.pnlScrollingPanel);
			this.Controls.Add(this.mbToolBar1);
			this.Controls.Add(this._Btn_Find_0);
			this.Controls.Add(this._Text1_33);
			this.Controls.Add(this._Text1_0);
			this.Controls.Add(this._Btn_Sht_0);
			this.Controls.Add(this._Btn_Wnd_0);
			this.Controls.Add(this._Label3_2);
			this.Controls.Add(this._Label3_1);
			this.Controls.Add(this.MainMenu1);
			this.Controls.Add(this._Text1_3);
			this.Controls.Add(this._Text1_18);
			this.Controls.Add(this._Text1_17);
			this.Controls.Add(this._Text1_4);
			this.Controls.Add(this._Text1_2);
			this.Controls.Add(this._Text1_1);
			this.Cursor = System.Windows.Forms.Cursors.Default;
			this.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.HelpContextID = 4540;
			this.Icon = ZalriRix.MasterBuilder.Properties.Resources.ProductIcon;
			this.Location = new System.Drawing.Point(50, 106);
			this.MaximizeBox = false;
			this.MaximumSize = new System.Drawing.Size(507, 658);
			this.MinimizeBox = false;
			this.MinimumSize = new System.Drawing.Size(507, 387);
			this.Name = "SubAccounts";
			this.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Tag = "SubAccounts";
			this.Text = "General Ledger Subaccounts";
			this.Activated += new System.EventHandler(this.SubAccounts_Activated);
			this.Closed += new System.EventHandler(this.SubAccounts_Closed);
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.SubAccounts_FormClosing);
			this.Load += new System.EventHandler(this.SubAccounts_Load);
			this.Shown += new System.EventHandler(this.SubAccounts_Shown);
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.SubAccounts_KeyDown);
			this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.SubAccounts_KeyPress);
			this.Resize += new System.EventHandler(this.SubAccounts_Resize);
			((System.ComponentModel.ISupportInitialize)(this._Btn_Find_0)).EndInit();
			this.MainMenu1.ResumeLayout(false);
			this.MainMenu1.PerformLayout();
			this.pnlScrollingPanel.ResumeLayout(false);
			this.pnlScrollingPanel.PerformLayout();
			this.pnlStatusInactive.ResumeLayout(false);
			this.pnlStatus.ResumeLayout(false);
			this.pnlStatus.PerformLayout();
			this.StatusBar1.ResumeLayout(false);
			this.StatusBar1.PerformLayout();
			this.pnlInactive.ResumeLayout(false);
			this.pnlInactive.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		private void InitializeBtn_Find()
		{
			this.Btn_Find[0] = _Btn_Find_0;
		}

		private void InitializeBtn_Wnd()
		{
			this.Btn_Wnd[0] = _Btn_Wnd_0;
		}

		private void InitializeText1()
		{
			this.Text1[44] = _Text1_44;
			this.Text1[17] = _Text1_17;
			this.Text1[24] = _Text1_24;
			this.Text1[23] = _Text1_23;
			this.Text1[22] = _Text1_22;
			this.Text1[21] = _Text1_21;
			this.Text1[20] = _Text1_20;
			this.Text1[19] = _Text1_19;
			this.Text1[16] = _Text1_16;
			this.Text1[15] = _Text1_15;
			this.Text1[14] = _Text1_14;
			this.Text1[13] = _Text1_13;
			this.Text1[10] = _Text1_10;
			this.Text1[34] = _Text1_34;
			this.Text1[32] = _Text1_32;
			this.Text1[31] = _Text1_31;
			this.Text1[30] = _Text1_30;
			this.Text1[29] = _Text1_29;
			this.Text1[28] = _Text1_28;
			this.Text1[27] = _Text1_27;
			this.Text1[26] = _Text1_26;
			this.Text1[25] = _Text1_25;
			this.Text1[12] = _Text1_12;
			this.Text1[9] = _Text1_9;
			this.Text1[43] = _Text1_43;
			this.Text1[42] = _Text1_42;
			this.Text1[41] = _Text1_41;
			this.Text1[40] = _Text1_40;
			this.Text1[39] = _Text1_39;
			this.Text1[38] = _Text1_38;
			this.Text1[37] = _Text1_37;
			this.Text1[36] = _Text1_36;
			this.Text1[35] = _Text1_35;
			this.Text1[11] = _Text1_11;
			this.Text1[8] = _Text1_8;
			this.Text1[7] = _Text1_7;
			this.Text1[6] = _Text1_6;
			this.Text1[5] = _Text1_5;
			this.Text1[4] = _Text1_4;
			this.Text1[3] = _Text1_3;
			this.Text1[33] = _Text1_33;
			this.Text1[0] = _Text1_0;
			this.Text1[18] = _Text1_18;
			this.Text1[2] = _Text1_2;
			this.Text1[1] = _Text1_1;
		}

		private void InitializeLabel3()
		{
			this.Label3[2] = _Label3_2;
			this.Label3[1] = _Label3_1;
		}

		private void InitializeBtn_Sht()
		{
			this.Btn_Sht[0] = _Btn_Sht_0;
		}
		#endregion
    }
}
#pragma warning restore 1591
