namespace ZalriRix.MasterBuilder.Forms.GL
{
	partial class Frm1_2
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		public System.Windows.Forms.ToolTip ToolTip1;
		public System.Windows.Forms.ToolStripMenuItem Mnu_New;
		public System.Windows.Forms.ToolStripMenuItem Mnu_Save;
		public System.Windows.Forms.ToolStripSeparator Mnu_FileSep;
		public System.Windows.Forms.ToolStripMenuItem Mnu_Print;
		public System.Windows.Forms.ToolStripMenuItem Mnu_File;
		public System.Windows.Forms.ToolStripMenuItem Mnu_Notes;
		public System.Windows.Forms.ToolStripSeparator Mnu_EditSep;
		public System.Windows.Forms.ToolStripMenuItem Mnu_Period;
		public System.Windows.Forms.ToolStripMenuItem Mnu_Undo;
		public System.Windows.Forms.ToolStripMenuItem Mnu_Edit;
		public System.Windows.Forms.ToolStripMenuItem Mnu_JobCost;
		public System.Windows.Forms.ToolStripMenuItem Mnu_Equipment;
		public System.Windows.Forms.ToolStripMenuItem Mnu_Costs;
		public System.Windows.Forms.ToolStripMenuItem Mnu_Context;
		public System.Windows.Forms.ToolStripMenuItem Mnu_Help;

		private System.Windows.Forms.ToolStripMenuItem _Mnu_Pop_0;
		public System.Windows.Forms.ToolStripMenuItem Mnu_PopUp;
		public System.Windows.Forms.MenuStrip MainMenu1;
		public ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox Text2;
		private System.Windows.Forms.Button _Btn_Gtx_1;
		public ZalriRix.MasterBuilder.UIManagement.MBGrid Grid1;
		public ZalriRix.MasterBuilder.CodePort.Controls.VbxComboBox Combo1;
		private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_10;
		private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_9;
		private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_25;
		private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_16;
		private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_13;
		private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_32;
		public ZalriRix.MasterBuilder.CodePort.Controls.VbxPanel Frame_Total;
		private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_33;
		private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_18;
		private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_17;
		private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_7;
		private System.Windows.Forms.Button _Btn_Sht_0;
		private System.Windows.Forms.Button _Btn_Wnd_0;
		private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_2;
		private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_1;
		public System.Windows.Forms.StatusStrip StatusBar1;
		private System.Windows.Forms.ToolStripStatusLabel StatuBar1;
		private System.Windows.Forms.ToolStripMenuItem Mnu_Attachments;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
		public System.Windows.Forms.ToolStripMenuItem Mnu_Exit;
		public ZalriRix.MasterBuilder.CodePort.Controls.MBToolBar mbToolBar1;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel_GridSum;
		private System.Windows.Forms.ToolStripMenuItem Mnu_Options;
		private System.Windows.Forms.ToolStripMenuItem Mnu_TransferFunds;
		private System.Windows.Forms.ToolStripMenuItem Mnu_View;
		private System.Windows.Forms.ToolStripMenuItem Mnu_ViewSecurity;
		public ZalriRix.MasterBuilder.CodePort.Controls.AlertNotes ImportantNotes;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		[System.Diagnostics.DebuggerNonUserCode]
		protected override void Dispose(bool Disposing)
		{
			if (Disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(Disposing);
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		[System.Diagnostics.DebuggerStepThrough]
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Frm1_2));
			System.Drawing.StringFormat stringFormat1 = new System.Drawing.StringFormat();
			this.ToolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this._Btn_Gtx_1 = new System.Windows.Forms.Button();
			this._Btn_Sht_0 = new System.Windows.Forms.Button();
			this._Btn_Wnd_0 = new System.Windows.Forms.Button();
			this.MainMenu1 = new System.Windows.Forms.MenuStrip();
			this.Mnu_File = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_New = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_Save = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_FileSep = new System.Windows.Forms.ToolStripSeparator();
			this.Mnu_Print = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.Mnu_Exit = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_Edit = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_Notes = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_Attachments = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_EditSep = new System.Windows.Forms.ToolStripSeparator();
			this.Mnu_Period = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_Undo = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_View = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_ViewSecurity = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_Options = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_TransferFunds = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_Costs = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_JobCost = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_Equipment = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_Help = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_Context = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_PopUp = new System.Windows.Forms.ToolStripMenuItem();
			this._Mnu_Pop_0 = new System.Windows.Forms.ToolStripMenuItem();
			this.Text2 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this.Grid1 = new ZalriRix.MasterBuilder.UIManagement.MBGrid();
			this.Combo1 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxComboBox();
			this._Text1_10 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this._Text1_9 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this.Frame_Total = new ZalriRix.MasterBuilder.CodePort.Controls.VbxPanel();
			this.label1 = new System.Windows.Forms.Label();
			this._Text1_25 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this._Text1_16 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this._Text1_13 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this._Text1_32 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this._Text1_33 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this._Text1_18 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this._Text1_17 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this._Text1_7 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this._Text1_2 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this._Text1_1 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this.StatusBar1 = new System.Windows.Forms.StatusStrip();
			this.StatuBar1 = new System.Windows.Forms.ToolStripStatusLabel();
			this.toolStripStatusLabel_GridSum = new System.Windows.Forms.ToolStripStatusLabel();
			this.mbToolBar1 = new ZalriRix.MasterBuilder.CodePort.Controls.MBToolBar();
			this.ImportantNotes = new ZalriRix.MasterBuilder.CodePort.Controls.AlertNotes();
			this.MainMenu1.SuspendLayout();
			this.Frame_Total.SuspendLayout();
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
			this._Btn_Gtx_1.Location = new System.Drawing.Point(370, 281);
			this._Btn_Gtx_1.Name = "_Btn_Gtx_1";
			this._Btn_Gtx_1.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Btn_Gtx_1.Size = new System.Drawing.Size(17, 20);
			this._Btn_Gtx_1.TabIndex = 27;
			this._Btn_Gtx_1.TabStop = false;
			this.ToolTip1.SetToolTip(this._Btn_Gtx_1, "Display lookup window");
			this._Btn_Gtx_1.UseVisualStyleBackColor = false;
			this._Btn_Gtx_1.Click += new System.EventHandler(this.Btn_Gtx_Click);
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
			this._Btn_Sht_0.Location = new System.Drawing.Point(30, 57);
			this._Btn_Sht_0.Name = "_Btn_Sht_0";
			this._Btn_Sht_0.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Btn_Sht_0.Size = new System.Drawing.Size(20, 23);
			this._Btn_Sht_0.TabIndex = 15;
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
			this._Btn_Wnd_0.Location = new System.Drawing.Point(3, 57);
			this._Btn_Wnd_0.Name = "_Btn_Wnd_0";
			this._Btn_Wnd_0.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Btn_Wnd_0.Size = new System.Drawing.Size(20, 23);
			this._Btn_Wnd_0.TabIndex = 14;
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
			this.MainMenu1.Size = new System.Drawing.Size(874, 24);
			this.MainMenu1.TabIndex = 29;
			// 
			// Mnu_File
			// 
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
			// 
			// Mnu_New
			// 
			this.Mnu_New.Name = "Mnu_New";
			this.Mnu_New.ShortcutKeys = (System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.N));
			this.Mnu_New.Size = new System.Drawing.Size(141, 22);
			this.Mnu_New.Text = "&New";
			this.Mnu_New.Click += new System.EventHandler(this.Mnu_New_Click);
			// 
			// Mnu_Save
			// 
			this.Mnu_Save.Name = "Mnu_Save";
			this.Mnu_Save.ShortcutKeys = (System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.S));
			this.Mnu_Save.Size = new System.Drawing.Size(141, 22);
			this.Mnu_Save.Text = "&Save";
			this.Mnu_Save.Click += new System.EventHandler(this.Mnu_Save_Click);
			// 
			// Mnu_FileSep
			// 
			this.Mnu_FileSep.Name = "Mnu_FileSep";
			this.Mnu_FileSep.Size = new System.Drawing.Size(138, 6);
			// 
			// Mnu_Print
			// 
			this.Mnu_Print.Name = "Mnu_Print";
			this.Mnu_Print.ShortcutKeys = (System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.P));
			this.Mnu_Print.Size = new System.Drawing.Size(141, 22);
			this.Mnu_Print.Text = "&Print";
			this.Mnu_Print.Click += new System.EventHandler(this.Mnu_Print_Click);
			// 
			// toolStripSeparator1
			// 
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			this.toolStripSeparator1.Size = new System.Drawing.Size(138, 6);
			// 
			// Mnu_Exit
			// 
			this.Mnu_Exit.Name = "Mnu_Exit";
			this.Mnu_Exit.Size = new System.Drawing.Size(141, 22);
			this.Mnu_Exit.Text = "E&xit";
			this.Mnu_Exit.Click += new System.EventHandler(this.Mnu_Exit_Click);
			// 
			// Mnu_Edit
			// 
			this.Mnu_Edit.BackColor = System.Drawing.SystemColors.Control;
			this.Mnu_Edit.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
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
			// Mnu_Notes
			// 
			this.Mnu_Notes.Name = "Mnu_Notes";
			this.Mnu_Notes.Size = new System.Drawing.Size(182, 22);
			this.Mnu_Notes.Text = "Deposit &Notes";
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
			this.Mnu_Period.ShortcutKeys = (System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.M));
			this.Mnu_Period.Size = new System.Drawing.Size(182, 22);
			this.Mnu_Period.Text = "P&eriod";
			this.Mnu_Period.Click += new System.EventHandler(this.Mnu_Period_Click);
			// 
			// Mnu_Undo
			// 
			this.Mnu_Undo.Name = "Mnu_Undo";
			this.Mnu_Undo.ShortcutKeys = (System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Z));
			this.Mnu_Undo.Size = new System.Drawing.Size(182, 22);
			this.Mnu_Undo.Text = "&Undo Typing";
			this.Mnu_Undo.Click += new System.EventHandler(this.Mnu_Undo_Click);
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
			this.Mnu_Options.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.Mnu_TransferFunds});
			this.Mnu_Options.Name = "Mnu_Options";
			this.Mnu_Options.Size = new System.Drawing.Size(61, 20);
			this.Mnu_Options.Text = "&Options";
			// 
			// Mnu_TransferFunds
			// 
			this.Mnu_TransferFunds.Name = "Mnu_TransferFunds";
			this.Mnu_TransferFunds.Size = new System.Drawing.Size(238, 22);
			this.Mnu_TransferFunds.Tag = "mscfld.11000a";
			this.Mnu_TransferFunds.Text = "&Transfer from Another Account";
			this.Mnu_TransferFunds.Click += new System.EventHandler(this.Mnu_TransferFunds_Click);
			// 
			// Mnu_Costs
			// 
			this.Mnu_Costs.BackColor = System.Drawing.SystemColors.Control;
			this.Mnu_Costs.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.Mnu_JobCost,
            this.Mnu_Equipment});
			this.Mnu_Costs.ForeColor = System.Drawing.SystemColors.ControlText;
			this.Mnu_Costs.Name = "Mnu_Costs";
			this.Mnu_Costs.Size = new System.Drawing.Size(48, 20);
			this.Mnu_Costs.Text = "&Costs";
			// 
			// Mnu_JobCost
			// 
			this.Mnu_JobCost.Name = "Mnu_JobCost";
			this.Mnu_JobCost.ShortcutKeys = (System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.J));
			this.Mnu_JobCost.Size = new System.Drawing.Size(204, 22);
			this.Mnu_JobCost.Text = "&Job Costs";
			this.Mnu_JobCost.Click += new System.EventHandler(this.Mnu_JobCost_Click);
			// 
			// Mnu_Equipment
			// 
			this.Mnu_Equipment.Name = "Mnu_Equipment";
			this.Mnu_Equipment.ShortcutKeys = (System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.E));
			this.Mnu_Equipment.Size = new System.Drawing.Size(204, 22);
			this.Mnu_Equipment.Text = "E&quipment Costs";
			this.Mnu_Equipment.Click += new System.EventHandler(this.Mnu_Equipment_Click);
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
			this.Mnu_Context.Click += new System.EventHandler(this.Mnu_Context_Click);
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
			this.Text2.IsGridTextBox = true;
			this.Text2.KillF7Default = false;
			this.Text2.Location = new System.Drawing.Point(74, 281);
			this.Text2.MaxLength = 0;
			this.Text2.Name = "Text2";
			this.Text2.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.Text2.SelectTextOnEnter = true;
			this.Text2.Size = new System.Drawing.Size(216, 16);
			this.Text2.SuppressMessages = false;
			this.Text2.SuppressSelectOnFocus = false;
			this.Text2.TabIndex = 28;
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
			this.Grid1.Cols = 27;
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
			this.Grid1.Location = new System.Drawing.Point(0, 170);
			this.Grid1.Lookup = false;
			this.Grid1.MaxRows = 5000;
			this.Grid1.MouseIcon = null;
			this.Grid1.Name = "Grid1";
			this.Grid1.NoEditFlag = false;
			this.Grid1.Outlook = false;
			this.Grid1.Picklist = false;
			this.Grid1.PictureBackColor = System.Drawing.SystemColors.Window;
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
			this.Grid1.Size = new System.Drawing.Size(874, 281);
			this.Grid1.SortColumn = 0;
			this.Grid1.SortOrder = System.Windows.Forms.SortOrder.None;
			this.Grid1.SuppressEnterCell = false;
			this.Grid1.SuppressLeaveCell = false;
			this.Grid1.SupressDefault = false;
			this.Grid1.TabIndex = 8;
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
			this.Combo1.Location = new System.Drawing.Point(750, 60);
			this.Combo1.Name = "Combo1";
			this.Combo1.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.Combo1.Size = new System.Drawing.Size(100, 23);
			this.Combo1.TabIndex = 7;
			this.Combo1.Tag = "";
			this.Combo1.SelectedIndexChanged += new System.EventHandler(this.combo1_SelectedIndexChanged);
			this.Combo1.Click += new System.EventHandler(this.combo1_Click);
			this.Combo1.Enter += new System.EventHandler(this.Combo1_Enter);
			this.Combo1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Combo1_KeyDown);
			this.Combo1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Combo1_KeyPress);
			// 
			// _Text1_10
			// 
			this._Text1_10.AcceptsReturn = true;
			this._Text1_10.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_10.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_10.DataChanged = true;
			this._Text1_10.DataField = "mscfld.lgr1_2";
			this._Text1_10.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_10.HasChangeHistory = false;
			this._Text1_10.HasSecurity = false;
			this._Text1_10.HideCaret = false;
			this._Text1_10.IsGridTextBox = false;
			this._Text1_10.KillF7Default = false;
			this._Text1_10.Location = new System.Drawing.Point(115, 60);
			this._Text1_10.MaximumSize = new System.Drawing.Size(250, 23);
			this._Text1_10.MaxLength = 0;
			this._Text1_10.MinimumSize = new System.Drawing.Size(150, 23);
			this._Text1_10.Name = "_Text1_10";
			this._Text1_10.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_10.SelectTextOnEnter = true;
			this._Text1_10.Size = new System.Drawing.Size(200, 23);
			this._Text1_10.SuppressMessages = false;
			this._Text1_10.SuppressSelectOnFocus = false;
			this._Text1_10.TabIndex = 1;
			this._Text1_10.Tag = " ";
			this._Text1_10.Text = "Account#";
			this._Text1_10.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_10.Enter += new System.EventHandler(this.Text1_Enter);
			this._Text1_10.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
			this._Text1_10.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
			this._Text1_10.Leave += new System.EventHandler(this.Text1_Leave);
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
			this._Text1_9.Location = new System.Drawing.Point(750, 116);
			this._Text1_9.MaxLength = 0;
			this._Text1_9.Name = "_Text1_9";
			this._Text1_9.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_9.SelectTextOnEnter = true;
			this._Text1_9.Size = new System.Drawing.Size(101, 23);
			this._Text1_9.SuppressMessages = false;
			this._Text1_9.SuppressSelectOnFocus = false;
			this._Text1_9.TabIndex = 21;
			this._Text1_9.Tag = " ND";
			this._Text1_9.Text = "Source(Not Visible)";
			this._Text1_9.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_9.Visible = false;
			this._Text1_9.Enter += new System.EventHandler(this.Text1_Enter);
			this._Text1_9.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
			this._Text1_9.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
			this._Text1_9.Leave += new System.EventHandler(this.Text1_Leave);
			// 
			// Frame_Total
			// 
			this.Frame_Total.BackColor = System.Drawing.SystemColors.Control;
			this.Frame_Total.Controls.Add(this.label1);
			this.Frame_Total.Controls.Add(this._Text1_25);
			this.Frame_Total.Controls.Add(this._Text1_16);
			this.Frame_Total.Controls.Add(this._Text1_13);
			this.Frame_Total.Controls.Add(this._Text1_32);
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
			this.Frame_Total.Location = new System.Drawing.Point(0, 453);
			this.Frame_Total.MouseIcon = null;
			this.Frame_Total.Name = "Frame_Total";
			this.Frame_Total.PaintBackground = true;
			this.Frame_Total.Redraw = true;
			this.Frame_Total.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.Frame_Total.Size = new System.Drawing.Size(874, 27);
			this.Frame_Total.TabIndex = 18;
			this.Frame_Total.Text = "Frame2";
			stringFormat1.Alignment = System.Drawing.StringAlignment.Near;
			stringFormat1.FormatFlags = System.Drawing.StringFormatFlags.FitBlackBox | System.Drawing.StringFormatFlags.LineLimit |  System.Drawing.StringFormatFlags.NoClip;
			stringFormat1.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.None;
			stringFormat1.LineAlignment = System.Drawing.StringAlignment.Near;
			stringFormat1.Trimming = System.Drawing.StringTrimming.None;
			this.Frame_Total.TextWidthStringFormat = stringFormat1;
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.ForeColor = System.Drawing.SystemColors.WindowText;
			this.label1.Location = new System.Drawing.Point(498, 3);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(69, 15);
			this.label1.TabIndex = 26;
			this.label1.Tag = "ND";
			this.label1.Text = "Net Deposit";
			// 
			// _Text1_25
			// 
			this._Text1_25.AcceptsReturn = true;
			this._Text1_25.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_25.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_25.DataChanged = true;
			this._Text1_25.DataField = "mscfld.bal1_2";
			this._Text1_25.Enabled = false;
			this._Text1_25.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_25.HasChangeHistory = false;
			this._Text1_25.HasSecurity = false;
			this._Text1_25.HideCaret = false;
			this._Text1_25.IsGridTextBox = false;
			this._Text1_25.KillF7Default = false;
			this._Text1_25.Location = new System.Drawing.Point(215, 0);
			this._Text1_25.MaxLength = 0;
			this._Text1_25.Name = "_Text1_25";
			this._Text1_25.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_25.SelectTextOnEnter = true;
			this._Text1_25.Size = new System.Drawing.Size(100, 23);
			this._Text1_25.SuppressMessages = false;
			this._Text1_25.SuppressSelectOnFocus = false;
			this._Text1_25.TabIndex = 25;
			this._Text1_25.Tag = "";
			this._Text1_25.Text = "Acct Balance";
			this._Text1_25.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this._Text1_25.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_25.Enter += new System.EventHandler(this.Text1_Enter);
			this._Text1_25.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
			this._Text1_25.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
			this._Text1_25.Leave += new System.EventHandler(this.Text1_Leave);
			// 
			// _Text1_16
			// 
			this._Text1_16.AcceptsReturn = true;
			this._Text1_16.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_16.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_16.DataChanged = true;
			this._Text1_16.DataField = "lgrtrn.usrnme";
			this._Text1_16.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_16.HasChangeHistory = false;
			this._Text1_16.HasSecurity = false;
			this._Text1_16.HideCaret = false;
			this._Text1_16.IsGridTextBox = false;
			this._Text1_16.KillF7Default = false;
			this._Text1_16.Location = new System.Drawing.Point(102, 3);
			this._Text1_16.MaxLength = 0;
			this._Text1_16.Name = "_Text1_16";
			this._Text1_16.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_16.SelectTextOnEnter = true;
			this._Text1_16.Size = new System.Drawing.Size(37, 23);
			this._Text1_16.SuppressMessages = false;
			this._Text1_16.SuppressSelectOnFocus = false;
			this._Text1_16.TabIndex = 24;
			this._Text1_16.Tag = " ND";
			this._Text1_16.Text = "User";
			this._Text1_16.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_16.Visible = false;
			this._Text1_16.Enter += new System.EventHandler(this.Text1_Enter);
			this._Text1_16.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
			this._Text1_16.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
			this._Text1_16.Leave += new System.EventHandler(this.Text1_Leave);
			// 
			// _Text1_13
			// 
			this._Text1_13.AcceptsReturn = true;
			this._Text1_13.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_13.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_13.DataChanged = true;
			this._Text1_13.DataField = "lgrtrn.entdte";
			this._Text1_13.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_13.HasChangeHistory = false;
			this._Text1_13.HasSecurity = false;
			this._Text1_13.HideCaret = false;
			this._Text1_13.IsGridTextBox = false;
			this._Text1_13.KillF7Default = false;
			this._Text1_13.Location = new System.Drawing.Point(3, 3);
			this._Text1_13.MaxLength = 0;
			this._Text1_13.Name = "_Text1_13";
			this._Text1_13.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_13.SelectTextOnEnter = true;
			this._Text1_13.Size = new System.Drawing.Size(47, 23);
			this._Text1_13.SuppressMessages = false;
			this._Text1_13.SuppressSelectOnFocus = false;
			this._Text1_13.TabIndex = 22;
			this._Text1_13.Tag = " ND";
			this._Text1_13.Text = "Entered";
			this._Text1_13.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_13.Visible = false;
			this._Text1_13.Enter += new System.EventHandler(this.Text1_Enter);
			this._Text1_13.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
			this._Text1_13.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
			this._Text1_13.Leave += new System.EventHandler(this.Text1_Leave);
			// 
			// _Text1_32
			// 
			this._Text1_32.AcceptsReturn = true;
			this._Text1_32.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_32.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_32.DataChanged = true;
			this._Text1_32.DataField = "lgrtrn.chkamt";
			this._Text1_32.Enabled = false;
			this._Text1_32.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_32.HasChangeHistory = false;
			this._Text1_32.HasSecurity = false;
			this._Text1_32.HideCaret = false;
			this._Text1_32.IsGridTextBox = false;
			this._Text1_32.KillF7Default = false;
			this._Text1_32.Location = new System.Drawing.Point(570, 0);
			this._Text1_32.MaxLength = 0;
			this._Text1_32.Name = "_Text1_32";
			this._Text1_32.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_32.SelectTextOnEnter = true;
			this._Text1_32.Size = new System.Drawing.Size(100, 23);
			this._Text1_32.SuppressMessages = false;
			this._Text1_32.SuppressSelectOnFocus = false;
			this._Text1_32.TabIndex = 19;
			this._Text1_32.Tag = "";
			this._Text1_32.Text = "Net Deposit";
			this._Text1_32.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this._Text1_32.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_32.Enter += new System.EventHandler(this.Text1_Enter);
			this._Text1_32.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
			this._Text1_32.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
			this._Text1_32.Leave += new System.EventHandler(this.Text1_Leave);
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
			this._Text1_33.Location = new System.Drawing.Point(750, 93);
			this._Text1_33.MaxLength = 0;
			this._Text1_33.Multiline = true;
			this._Text1_33.Name = "_Text1_33";
			this._Text1_33.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_33.SelectTextOnEnter = true;
			this._Text1_33.Size = new System.Drawing.Size(101, 17);
			this._Text1_33.SuppressMessages = false;
			this._Text1_33.SuppressSelectOnFocus = false;
			this._Text1_33.TabIndex = 16;
			this._Text1_33.Tag = "ND";
			this._Text1_33.Text = "Notes (Not visible)";
			this._Text1_33.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_33.Visible = false;
			this._Text1_33.Enter += new System.EventHandler(this.Text1_Enter);
			this._Text1_33.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
			this._Text1_33.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
			this._Text1_33.Leave += new System.EventHandler(this.Text1_Leave);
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
			this._Text1_18.Location = new System.Drawing.Point(450, 87);
			this._Text1_18.MaximumSize = new System.Drawing.Size(250, 23);
			this._Text1_18.MaxLength = 0;
			this._Text1_18.MinimumSize = new System.Drawing.Size(150, 23);
			this._Text1_18.Name = "_Text1_18";
			this._Text1_18.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_18.SelectTextOnEnter = true;
			this._Text1_18.Size = new System.Drawing.Size(200, 23);
			this._Text1_18.SuppressMessages = false;
			this._Text1_18.SuppressSelectOnFocus = false;
			this._Text1_18.TabIndex = 6;
			this._Text1_18.Tag = " ";
			this._Text1_18.Text = "User Defined #2";
			this._Text1_18.UnderlineColor = System.Drawing.Color.Red;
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
			this._Text1_17.Location = new System.Drawing.Point(450, 60);
			this._Text1_17.MaximumSize = new System.Drawing.Size(250, 23);
			this._Text1_17.MaxLength = 0;
			this._Text1_17.MinimumSize = new System.Drawing.Size(150, 23);
			this._Text1_17.Name = "_Text1_17";
			this._Text1_17.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_17.SelectTextOnEnter = true;
			this._Text1_17.Size = new System.Drawing.Size(200, 23);
			this._Text1_17.SuppressMessages = false;
			this._Text1_17.SuppressSelectOnFocus = false;
			this._Text1_17.TabIndex = 5;
			this._Text1_17.Tag = " ";
			this._Text1_17.Text = "User Defined #1";
			this._Text1_17.UnderlineColor = System.Drawing.Color.Red;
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
			this._Text1_7.Location = new System.Drawing.Point(115, 141);
			this._Text1_7.MaximumSize = new System.Drawing.Size(250, 23);
			this._Text1_7.MaxLength = 0;
			this._Text1_7.MinimumSize = new System.Drawing.Size(150, 23);
			this._Text1_7.Name = "_Text1_7";
			this._Text1_7.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_7.SelectTextOnEnter = true;
			this._Text1_7.Size = new System.Drawing.Size(200, 23);
			this._Text1_7.SuppressMessages = false;
			this._Text1_7.SuppressSelectOnFocus = false;
			this._Text1_7.TabIndex = 4;
			this._Text1_7.Tag = " ";
			this._Text1_7.Text = "Description";
			this._Text1_7.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_7.Enter += new System.EventHandler(this.Text1_Enter);
			this._Text1_7.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
			this._Text1_7.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
			this._Text1_7.Leave += new System.EventHandler(this.Text1_Leave);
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
			this._Text1_2.Location = new System.Drawing.Point(115, 114);
			this._Text1_2.MaximumSize = new System.Drawing.Size(250, 23);
			this._Text1_2.MaxLength = 0;
			this._Text1_2.MinimumSize = new System.Drawing.Size(150, 23);
			this._Text1_2.Name = "_Text1_2";
			this._Text1_2.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_2.SelectTextOnEnter = true;
			this._Text1_2.Size = new System.Drawing.Size(200, 23);
			this._Text1_2.SuppressMessages = false;
			this._Text1_2.SuppressSelectOnFocus = false;
			this._Text1_2.TabIndex = 3;
			this._Text1_2.Tag = " ";
			this._Text1_2.Text = "Check Date";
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
			this._Text1_1.DataField = "mscfld.dep1_2";
			this._Text1_1.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_1.HasChangeHistory = false;
			this._Text1_1.HasSecurity = false;
			this._Text1_1.HideCaret = false;
			this._Text1_1.IsGridTextBox = false;
			this._Text1_1.KillF7Default = false;
			this._Text1_1.Location = new System.Drawing.Point(115, 87);
			this._Text1_1.MaximumSize = new System.Drawing.Size(250, 23);
			this._Text1_1.MaxLength = 0;
			this._Text1_1.MinimumSize = new System.Drawing.Size(150, 23);
			this._Text1_1.Name = "_Text1_1";
			this._Text1_1.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_1.SelectTextOnEnter = true;
			this._Text1_1.Size = new System.Drawing.Size(200, 23);
			this._Text1_1.SuppressMessages = false;
			this._Text1_1.SuppressSelectOnFocus = false;
			this._Text1_1.TabIndex = 2;
			this._Text1_1.Tag = " ";
			this._Text1_1.Text = "Deposit#";
			this._Text1_1.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_1.Enter += new System.EventHandler(this.Text1_Enter);
			this._Text1_1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
			this._Text1_1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
			this._Text1_1.Leave += new System.EventHandler(this.Text1_Leave);
			// 
			// StatusBar1
			// 
			this.StatusBar1.BackColor = System.Drawing.SystemColors.Control;
			this.StatusBar1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.StatuBar1,
            this.toolStripStatusLabel_GridSum});
			this.StatusBar1.Location = new System.Drawing.Point(0, 480);
			this.StatusBar1.Name = "StatusBar1";
			this.StatusBar1.Size = new System.Drawing.Size(874, 22);
			this.StatusBar1.SizingGrip = false;
			this.StatusBar1.TabIndex = 54;
			// 
			// StatuBar1
			// 
			this.StatuBar1.Name = "StatuBar1";
			this.StatuBar1.Size = new System.Drawing.Size(803, 17);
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
			// mbToolBar1
			// 
			this.mbToolBar1.BackColor = System.Drawing.SystemColors.MenuBar;
			this.mbToolBar1.Dock = System.Windows.Forms.DockStyle.Top;
			this.mbToolBar1.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.mbToolBar1.Location = new System.Drawing.Point(0, 24);
			this.mbToolBar1.Name = "mbToolBar1";
			this.mbToolBar1.Size = new System.Drawing.Size(874, 27);
			this.mbToolBar1.TabIndex = 55;
			this.mbToolBar1.TabStop = false;
			// 
			// ImportantNotes
			// 
			this.ImportantNotes.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.ImportantNotes.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.ImportantNotes.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.ImportantNotes.IsImportantNote = true;
			this.ImportantNotes.Location = new System.Drawing.Point(618, 60);
			this.ImportantNotes.Name = "ImportantNotes";
			this.ImportantNotes.Size = new System.Drawing.Size(244, 120);
			this.ImportantNotes.TabIndex = 188;
			this.ImportantNotes.TabStop = false;
			this.ImportantNotes.Visible = false;
			this.ImportantNotes.VisibleChanged += new System.EventHandler(this.ImportantNotes_VisibleChanged);
			// 
			// Frm1_2
			// 
			this.AllowDrop = true;
			this.BackColor = System.Drawing.SystemColors.Control;
			this.ClientSize = new System.Drawing.Size(874, 502);
			this.Controls.Add(this.ImportantNotes);
			this.Controls.Add(this.mbToolBar1);
			this.Controls.Add(this._Text1_18);
			this.Controls.Add(this.Frame_Total);
			this.Controls.Add(this.StatusBar1);
			this.Controls.Add(this.Text2);
			this.Controls.Add(this._Btn_Gtx_1);
			this.Controls.Add(this.Grid1);
			this.Controls.Add(this.Combo1);
			this.Controls.Add(this._Text1_9);
			this.Controls.Add(this._Text1_33);
			this.Controls.Add(this._Text1_17);
			this.Controls.Add(this._Btn_Sht_0);
			this.Controls.Add(this._Btn_Wnd_0);
			this.Controls.Add(this.MainMenu1);
			this.Controls.Add(this._Text1_7);
			this.Controls.Add(this._Text1_2);
			this.Controls.Add(this._Text1_1);
			this.Controls.Add(this._Text1_10);
			this.Cursor = System.Windows.Forms.Cursors.Default;
			this.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.HelpContextID = 4514;
			this.Icon = global::ZalriRix.MasterBuilder.Properties.Resources.ProductIcon;
			this.Location = new System.Drawing.Point(26, 93);
			this.MinimumSize = new System.Drawing.Size(780, 344);
			this.Name = "Frm1_2";
			this.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Tag = "Frm1_2";
			this.Text = "1-2 Deposits and Interest";
			this.Activated += new System.EventHandler(this.Frm1_2_Activated);
			this.Closed += new System.EventHandler(this.Frm1_2_Closed);
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Frm1_2_FormClosing);
			this.Load += new System.EventHandler(this.Frm1_2_Load);
			this.Shown += new System.EventHandler(this.Frm1_2_Shown);
			this.DragDrop += new System.Windows.Forms.DragEventHandler(this.Frm1_2_DragDrop);
			this.DragEnter += new System.Windows.Forms.DragEventHandler(this.Frm1_2_DragEnter);
			this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Frm1_2_KeyPress);
			this.Resize += new System.EventHandler(this.Frm1_2_Resize);
			this.MainMenu1.ResumeLayout(false);
			this.MainMenu1.PerformLayout();
			this.Frame_Total.ResumeLayout(false);
			this.Frame_Total.PerformLayout();
			this.StatusBar1.ResumeLayout(false);
			this.StatusBar1.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#region Upgrade Support
		private void InitializeBtn_Wnd()
		{
			this.Btn_Wnd[0] = _Btn_Wnd_0;
		}

		private void InitializeText1()
		{
			this.Text1[10] = _Text1_10;
			this.Text1[9] = _Text1_9;
			this.Text1[25] = _Text1_25;
			this.Text1[16] = _Text1_16;
			this.Text1[13] = _Text1_13;
			this.Text1[32] = _Text1_32;
			this.Text1[33] = _Text1_33;
			this.Text1[18] = _Text1_18;
			this.Text1[17] = _Text1_17;
			this.Text1[7] = _Text1_7;
			this.Text1[2] = _Text1_2;
			this.Text1[1] = _Text1_1;
		}

		private void InitializeBtn_Gtx()
		{
			this.Btn_Gtx[1] = _Btn_Gtx_1;
		}

		private void InitializeMnu_Pop()
		{
			this.Mnu_Pop[0] = _Mnu_Pop_0;
		}

		private void InitializeBtn_Sht()
		{
			this.Btn_Sht[0] = _Btn_Sht_0;
		}
		#endregion
	}
}
