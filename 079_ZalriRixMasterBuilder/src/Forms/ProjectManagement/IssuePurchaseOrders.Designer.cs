namespace ZalriRix.MasterBuilder.Forms.ProjectManagement
{
	partial class IssuePurchaseOrders
	{
		private System.ComponentModel.IContainer components;
		public System.Windows.Forms.ToolTip ToolTip1;
		public System.Windows.Forms.ToolStripMenuItem Mnu_Save;
		public System.Windows.Forms.ToolStripMenuItem Mnu_Print;
		public System.Windows.Forms.ToolStripMenuItem Mnu_File;
		public System.Windows.Forms.ToolStripMenuItem Mnu_Issue;
		public System.Windows.Forms.ToolStripMenuItem Mnu_NoIssue;
		public System.Windows.Forms.ToolStripMenuItem Mnu_Edit;
		public System.Windows.Forms.ToolStripMenuItem Mnu_DrillDown;
		public System.Windows.Forms.ToolStripMenuItem Mnu_SelectPO;
		public System.Windows.Forms.ToolStripMenuItem Mnu_Options;
		public System.Windows.Forms.ToolStripMenuItem Mnu_Context;
		public System.Windows.Forms.ToolStripMenuItem Mnu_Help;
		private System.Windows.Forms.ToolStripMenuItem _Mnu_Pop_0;
		public System.Windows.Forms.ToolStripMenuItem Mnu_PopUp;
		public System.Windows.Forms.MenuStrip MainMenu1;
		public ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox Text3;
		private System.Windows.Forms.Button _Btn_Gtx_1;
		public ZalriRix.MasterBuilder.UIManagement.MBGrid Grid1;
		private System.Windows.Forms.Button _Btn_View_3;
		public ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox Text2;
		public ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox txt_Total;
		private System.Windows.Forms.Button _Btn_View_2;
		private System.Windows.Forms.Button _Btn_View_0;
		public System.Windows.Forms.Label Label2;
		public ZalriRix.MasterBuilder.CodePort.Controls.VbxPanel Frame_Option;
		private System.Windows.Forms.Button _CmdBtn_0;
		private System.Windows.Forms.Button _CmdBtn_1;
		public ZalriRix.MasterBuilder.CodePort.Controls.VbxPanel Frame_GridBtn;
		public System.Windows.Forms.Label Label1;
		public System.Windows.Forms.StatusStrip StatusBar1;
		private System.Windows.Forms.ToolStripStatusLabel StatuBar1;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
		public System.Windows.Forms.ToolStripMenuItem Mnu_Exit;
		public ZalriRix.MasterBuilder.CodePort.Controls.MBToolBar mbToolBar1;
		private System.Windows.Forms.Panel pnlOptionButtons;
		private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel_GridSum;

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
			System.Drawing.StringFormat stringFormat1 = new System.Drawing.StringFormat();
			System.Drawing.StringFormat stringFormat2 = new System.Drawing.StringFormat();
			this.ToolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this._Btn_Gtx_1 = new System.Windows.Forms.Button();
			this._Btn_View_3 = new System.Windows.Forms.Button();
			this._Btn_View_2 = new System.Windows.Forms.Button();
			this._Btn_View_0 = new System.Windows.Forms.Button();
			this._CmdBtn_0 = new System.Windows.Forms.Button();
			this._CmdBtn_1 = new System.Windows.Forms.Button();
			this.MainMenu1 = new System.Windows.Forms.MenuStrip();
			this.Mnu_File = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_Save = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_Print = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.Mnu_Exit = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_Edit = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_Issue = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_NoIssue = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_Options = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_DrillDown = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_SelectPO = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_Help = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_Context = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_PopUp = new System.Windows.Forms.ToolStripMenuItem();
			this._Mnu_Pop_0 = new System.Windows.Forms.ToolStripMenuItem();
			this.Text3 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this.Grid1 = new ZalriRix.MasterBuilder.UIManagement.MBGrid();
			this.Text2 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this.Frame_Option = new ZalriRix.MasterBuilder.CodePort.Controls.VbxPanel();
			this.txt_Total = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this.Label2 = new System.Windows.Forms.Label();
			this.Frame_GridBtn = new ZalriRix.MasterBuilder.CodePort.Controls.VbxPanel();
			this.Label1 = new System.Windows.Forms.Label();
			this.StatusBar1 = new System.Windows.Forms.StatusStrip();
			this.StatuBar1 = new System.Windows.Forms.ToolStripStatusLabel();
			this.toolStripStatusLabel_GridSum = new System.Windows.Forms.ToolStripStatusLabel();
			this.mbToolBar1 = new ZalriRix.MasterBuilder.CodePort.Controls.MBToolBar();
			this.pnlOptionButtons = new System.Windows.Forms.Panel();
			this.MainMenu1.SuspendLayout();
			this.Frame_Option.SuspendLayout();
			this.Frame_GridBtn.SuspendLayout();
			this.StatusBar1.SuspendLayout();
			this.pnlOptionButtons.SuspendLayout();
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
			this._Btn_Gtx_1.Location = new System.Drawing.Point(172, 122);
			this._Btn_Gtx_1.Name = "_Btn_Gtx_1";
			this._Btn_Gtx_1.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Btn_Gtx_1.Size = new System.Drawing.Size(17, 20);
			this._Btn_Gtx_1.TabIndex = 16;
			this._Btn_Gtx_1.TabStop = false;
			this.ToolTip1.SetToolTip(this._Btn_Gtx_1, "Display lookup window");
			this._Btn_Gtx_1.UseVisualStyleBackColor = false;
			this._Btn_Gtx_1.Visible = false;
			// 
			// _Btn_View_3
			// 
			this._Btn_View_3.BackColor = System.Drawing.SystemColors.Control;
			this._Btn_View_3.Cursor = System.Windows.Forms.Cursors.Default;
			this._Btn_View_3.ForeColor = System.Drawing.SystemColors.ControlText;
			this._Btn_View_3.Location = new System.Drawing.Point(176, 60);
			this._Btn_View_3.Name = "_Btn_View_3";
			this._Btn_View_3.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Btn_View_3.Size = new System.Drawing.Size(110, 25);
			this._Btn_View_3.TabIndex = 1;
			this._Btn_View_3.Text = "Display Orders";
			this.ToolTip1.SetToolTip(this._Btn_View_3, "Display the purchase orders assigned to the Batch#");
			this._Btn_View_3.UseVisualStyleBackColor = true;
			this._Btn_View_3.Click += new System.EventHandler(this.Btn_View_Click);
			// 
			// _Btn_View_2
			// 
			this._Btn_View_2.BackColor = System.Drawing.SystemColors.Control;
			this._Btn_View_2.Cursor = System.Windows.Forms.Cursors.Default;
			this._Btn_View_2.ForeColor = System.Drawing.SystemColors.ControlText;
			this._Btn_View_2.Location = new System.Drawing.Point(5, 3);
			this._Btn_View_2.Name = "_Btn_View_2";
			this._Btn_View_2.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Btn_View_2.Size = new System.Drawing.Size(90, 25);
			this._Btn_View_2.TabIndex = 10;
			this._Btn_View_2.TabStop = false;
			this._Btn_View_2.Text = "Go to PO";
			this.ToolTip1.SetToolTip(this._Btn_View_2, "Open the selected purchase order");
			this._Btn_View_2.UseVisualStyleBackColor = true;
			this._Btn_View_2.Click += new System.EventHandler(this.Btn_View_Click);
			// 
			// _Btn_View_0
			// 
			this._Btn_View_0.BackColor = System.Drawing.SystemColors.Control;
			this._Btn_View_0.Cursor = System.Windows.Forms.Cursors.Default;
			this._Btn_View_0.ForeColor = System.Drawing.SystemColors.ControlText;
			this._Btn_View_0.Location = new System.Drawing.Point(99, 3);
			this._Btn_View_0.Name = "_Btn_View_0";
			this._Btn_View_0.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Btn_View_0.Size = new System.Drawing.Size(90, 25);
			this._Btn_View_0.TabIndex = 9;
			this._Btn_View_0.TabStop = false;
			this._Btn_View_0.Text = "Selection";
			this.ToolTip1.SetToolTip(this._Btn_View_0, "Selection criteria for purchase orders to be issued");
			this._Btn_View_0.UseVisualStyleBackColor = true;
			this._Btn_View_0.Click += new System.EventHandler(this.Btn_View_Click);
			// 
			// _CmdBtn_0
			// 
			this._CmdBtn_0.BackColor = System.Drawing.SystemColors.Control;
			this._CmdBtn_0.Cursor = System.Windows.Forms.Cursors.Default;
			this._CmdBtn_0.ForeColor = System.Drawing.SystemColors.ControlText;
			this._CmdBtn_0.Location = new System.Drawing.Point(0, 0);
			this._CmdBtn_0.Name = "_CmdBtn_0";
			this._CmdBtn_0.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._CmdBtn_0.Size = new System.Drawing.Size(80, 25);
			this._CmdBtn_0.TabIndex = 7;
			this._CmdBtn_0.TabStop = false;
			this._CmdBtn_0.Text = "Select";
			this.ToolTip1.SetToolTip(this._CmdBtn_0, "Selects a purchase order");
			this._CmdBtn_0.UseVisualStyleBackColor = true;
			this._CmdBtn_0.Click += new System.EventHandler(this.CmdBtn_Click);
			// 
			// _CmdBtn_1
			// 
			this._CmdBtn_1.BackColor = System.Drawing.SystemColors.Control;
			this._CmdBtn_1.Cursor = System.Windows.Forms.Cursors.Default;
			this._CmdBtn_1.ForeColor = System.Drawing.SystemColors.ControlText;
			this._CmdBtn_1.Location = new System.Drawing.Point(84, 0);
			this._CmdBtn_1.Name = "_CmdBtn_1";
			this._CmdBtn_1.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._CmdBtn_1.Size = new System.Drawing.Size(80, 25);
			this._CmdBtn_1.TabIndex = 6;
			this._CmdBtn_1.TabStop = false;
			this._CmdBtn_1.Text = "Deselect";
			this.ToolTip1.SetToolTip(this._CmdBtn_1, "Deselects a purchase order");
			this._CmdBtn_1.UseVisualStyleBackColor = true;
			this._CmdBtn_1.Click += new System.EventHandler(this.CmdBtn_Click);
			// 
			// MainMenu1
			// 
			this.MainMenu1.BackColor = System.Drawing.SystemColors.MenuBar;
			this.MainMenu1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.Mnu_File,
				this.Mnu_Edit,
				this.Mnu_Options,
				this.Mnu_Help,
				this.Mnu_PopUp});
			this.MainMenu1.Location = new System.Drawing.Point(0, 0);
			this.MainMenu1.Name = "MainMenu1";
			this.MainMenu1.Size = new System.Drawing.Size(673, 24);
			this.MainMenu1.TabIndex = 18;
			// 
			// Mnu_File
			// 
			this.Mnu_File.BackColor = System.Drawing.SystemColors.Control;
			this.Mnu_File.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.Mnu_Save,
				this.Mnu_Print,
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
			this.Mnu_Save.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.S)));
			this.Mnu_Save.Size = new System.Drawing.Size(140, 22);
			this.Mnu_Save.Text = "&Save";
			this.Mnu_Save.Click += new System.EventHandler(this.Mnu_Save_Click);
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
				this.Mnu_Issue,
				this.Mnu_NoIssue});
			this.Mnu_Edit.ForeColor = System.Drawing.SystemColors.ControlText;
			this.Mnu_Edit.Name = "Mnu_Edit";
			this.Mnu_Edit.Size = new System.Drawing.Size(39, 20);
			this.Mnu_Edit.Text = "&Edit";
			// 
			// Mnu_Issue
			// 
			this.Mnu_Issue.Name = "Mnu_Issue";
			this.Mnu_Issue.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.A)));
			this.Mnu_Issue.Size = new System.Drawing.Size(159, 22);
			this.Mnu_Issue.Text = "&Select";
			this.Mnu_Issue.Click += new System.EventHandler(this.Mnu_Issue_Click);
			// 
			// Mnu_NoIssue
			// 
			this.Mnu_NoIssue.Name = "Mnu_NoIssue";
			this.Mnu_NoIssue.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Y)));
			this.Mnu_NoIssue.Size = new System.Drawing.Size(159, 22);
			this.Mnu_NoIssue.Text = "&Deselect";
			this.Mnu_NoIssue.Click += new System.EventHandler(this.Mnu_NoIssue_Click);
			// 
			// Mnu_Options
			// 
			this.Mnu_Options.BackColor = System.Drawing.SystemColors.Control;
			this.Mnu_Options.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.Mnu_DrillDown,
				this.Mnu_SelectPO});
			this.Mnu_Options.ForeColor = System.Drawing.SystemColors.ControlText;
			this.Mnu_Options.Name = "Mnu_Options";
			this.Mnu_Options.Size = new System.Drawing.Size(61, 20);
			this.Mnu_Options.Text = "&Options";
			// 
			// Mnu_DrillDown
			// 
			this.Mnu_DrillDown.Name = "Mnu_DrillDown";
			this.Mnu_DrillDown.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.F1)));
			this.Mnu_DrillDown.Size = new System.Drawing.Size(240, 22);
			this.Mnu_DrillDown.Tag = "NOTSECURE";
			this.Mnu_DrillDown.Text = "&Go to Purchase Order";
			this.Mnu_DrillDown.Click += new System.EventHandler(this.Mnu_DrillDown_Click);
			// 
			// Mnu_SelectPO
			// 
			this.Mnu_SelectPO.Name = "Mnu_SelectPO";
			this.Mnu_SelectPO.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.F2)));
			this.Mnu_SelectPO.Size = new System.Drawing.Size(240, 22);
			this.Mnu_SelectPO.Tag = "NOTSECURE";
			this.Mnu_SelectPO.Text = "&Select Purchase Orders";
			this.Mnu_SelectPO.Click += new System.EventHandler(this.mnu_SelectPO_Click);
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
			// Text3
			// 
			this.Text3.AcceptsReturn = true;
			this.Text3.BackColor = System.Drawing.SystemColors.Window;
			this.Text3.Cursor = System.Windows.Forms.Cursors.IBeam;
			this.Text3.DataChanged = true;
			this.Text3.DataField = "";
			this.Text3.ForeColor = System.Drawing.SystemColors.WindowText;
			this.Text3.HasChangeHistory = false;
			this.Text3.HasSecurity = false;
			this.Text3.HideCaret = false;
			this.Text3.IsGridTextBox = true;
			this.Text3.KillF7Default = false;
			this.Text3.Location = new System.Drawing.Point(72, 122);
			this.Text3.MaxLength = 0;
			this.Text3.Name = "Text3";
			this.Text3.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.Text3.SelectTextOnEnter = true;
			this.Text3.Size = new System.Drawing.Size(69, 23);
			this.Text3.SuppressMessages = false;
			this.Text3.SuppressSelectOnFocus = false;
			this.Text3.TabIndex = 17;
			this.Text3.Text = "Text3 Not Vis";
			this.Text3.UnderlineColor = System.Drawing.Color.Red;
			this.Text3.Visible = false;
			this.Text3.Leave += new System.EventHandler(this.Text3_Leave);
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
			this.Grid1.BackColorSel = System.Drawing.Color.FromArgb(51, 153, 255);
			this.Grid1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.Grid1.Calendar = false;
			this.Grid1.CellAlignment = 1;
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
			this.Grid1.Cols = 22;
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
			this.Grid1.FillRepeat = true;
			this.Grid1.FixedCols = 1;
			this.Grid1.FixedRows = 1;
			this.Grid1.FocusRect = false;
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
			this.Grid1.Location = new System.Drawing.Point(0, 87);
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
			this.Grid1.Redraw = false;
			this.Grid1.Row = 1;
			this.Grid1.RowHeadersVisible = true;
			this.Grid1.RowHeightMin = 0;
			this.Grid1.Rows = 21;
			this.Grid1.RowSel = 1;
			this.Grid1.ScrollBars = System.Windows.Forms.ScrollBars.Both;
			this.Grid1.ScrollTrack = false;
			this.Grid1.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
			this.Grid1.Shortcut = false;
			this.Grid1.Size = new System.Drawing.Size(673, 184);
			this.Grid1.SortColumn = 0;
			this.Grid1.SortOrder = System.Windows.Forms.SortOrder.None;
			this.Grid1.SuppressEnterCell = false;
			this.Grid1.SuppressLeaveCell = false;
			this.Grid1.SupressDefault = false;
			this.Grid1.TabIndex = 2;
			this.Grid1.Tag = "acpinv";
			this.Grid1.TextDefault = "";
			this.Grid1.TextDisplay = true;
			this.Grid1.TextOffset = 0;
			this.Grid1.TopRow = 1;
			this.Grid1.UserTag1 = "";
			this.Grid1.WordWrap = false;
			this.Grid1.ColResize += new ZalriRix.MasterBuilder.UIManagement.MBGrid.ColResizeHandler(this.Grid1_ColResize);
			this.Grid1.DblClick += new ZalriRix.MasterBuilder.UIManagement.MBGrid.DblClickHandler(this.Grid1_DblClick);
			this.Grid1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Grid1_KeyPressEvent);
			this.Grid1.ColumnHeaderDblClick += new ZalriRix.MasterBuilder.UIManagement.MBGrid.ColumnHeaderDblClickHandler(this.Grid1_ColumnHeaderDblClick);
			this.Grid1.Leave += new System.EventHandler(this.Grid1_Leave);
			this.Grid1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Grid1_MouseDownEvent);
			this.Grid1.RowColChange += new ZalriRix.MasterBuilder.UIManagement.MBGrid.RowColChangeHandler(this.Grid1_RowColChange);
			this.Grid1.Scroll += new System.Windows.Forms.ScrollEventHandler(this.Grid1_Scroll);
			this.Grid1.MultiCellSelectionChanged += new ZalriRix.MasterBuilder.UIManagement.MBGrid.MultiCellSelectionChangedHandler(this.Grid1_MultiCellSelectionChanged);
			// 
			// Text2
			// 
			this.Text2.AcceptsReturn = true;
			this.Text2.BackColor = System.Drawing.SystemColors.Window;
			this.Text2.Cursor = System.Windows.Forms.Cursors.IBeam;
			this.Text2.DataChanged = false;
			this.Text2.DataField = "pchord.issbch";
			this.Text2.ForeColor = System.Drawing.SystemColors.WindowText;
			this.Text2.HasChangeHistory = false;
			this.Text2.HasSecurity = false;
			this.Text2.HideCaret = false;
			this.Text2.IsGridTextBox = false;
			this.Text2.KillF7Default = false;
			this.Text2.Location = new System.Drawing.Point(72, 61);
			this.Text2.MaxLength = 0;
			this.Text2.Name = "Text2";
			this.Text2.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.Text2.SelectTextOnEnter = true;
			this.Text2.Size = new System.Drawing.Size(100, 23);
			this.Text2.SuppressMessages = false;
			this.Text2.SuppressSelectOnFocus = false;
			this.Text2.TabIndex = 0;
			this.Text2.Tag = "ND";
			this.Text2.UnderlineColor = System.Drawing.Color.Red;
			this.Text2.Enter += new System.EventHandler(this.Text2_Enter);
			this.Text2.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text2_KeyPress);
			this.Text2.Leave += new System.EventHandler(this.Text2_Leave);
			// 
			// Frame_Option
			// 
			this.Frame_Option.BackColor = System.Drawing.SystemColors.Control;
			this.Frame_Option.Controls.Add(this.txt_Total);
			this.Frame_Option.Controls.Add(this.Label2);
			this.Frame_Option.CurrentX = 0;
			this.Frame_Option.CurrentY = 0;
			this.Frame_Option.Cursor = System.Windows.Forms.Cursors.Default;
			this.Frame_Option.DataField = "";
			this.Frame_Option.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.Frame_Option.DrawMode = 0;
			this.Frame_Option.DrawStyle = 0;
			this.Frame_Option.DrawWidth = 1;
			this.Frame_Option.FillColor = System.Drawing.SystemColors.ControlText;
			this.Frame_Option.FillStyle = 0;
			this.Frame_Option.ForeColor = System.Drawing.SystemColors.ControlText;
			this.Frame_Option.Location = new System.Drawing.Point(0, 277);
			this.Frame_Option.MouseIcon = null;
			this.Frame_Option.Name = "Frame_Option";
			this.Frame_Option.PaintBackground = true;
			this.Frame_Option.Redraw = true;
			this.Frame_Option.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.Frame_Option.Size = new System.Drawing.Size(673, 26);
			this.Frame_Option.TabIndex = 8;
			this.Frame_Option.Text = "Frame1";
			stringFormat1.Alignment = System.Drawing.StringAlignment.Near;
			stringFormat1.FormatFlags = ((System.Drawing.StringFormatFlags)(((System.Drawing.StringFormatFlags.FitBlackBox | System.Drawing.StringFormatFlags.LineLimit) 
				| System.Drawing.StringFormatFlags.NoClip)));
			stringFormat1.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.None;
			stringFormat1.LineAlignment = System.Drawing.StringAlignment.Near;
			stringFormat1.Trimming = System.Drawing.StringTrimming.None;
			this.Frame_Option.TextWidthStringFormat = stringFormat1;
			// 
			// txt_Total
			// 
			this.txt_Total.AcceptsReturn = true;
			this.txt_Total.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.txt_Total.BackColor = System.Drawing.SystemColors.Window;
			this.txt_Total.Cursor = System.Windows.Forms.Cursors.IBeam;
			this.txt_Total.DataChanged = false;
			this.txt_Total.DataField = "";
			this.txt_Total.ForeColor = System.Drawing.SystemColors.WindowText;
			this.txt_Total.HasChangeHistory = false;
			this.txt_Total.HasSecurity = false;
			this.txt_Total.HideCaret = false;
			this.txt_Total.IsGridTextBox = false;
			this.txt_Total.KillF7Default = false;
			this.txt_Total.Location = new System.Drawing.Point(561, 0);
			this.txt_Total.MaxLength = 0;
			this.txt_Total.Name = "txt_Total";
			this.txt_Total.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.txt_Total.SelectTextOnEnter = true;
			this.txt_Total.Size = new System.Drawing.Size(100, 23);
			this.txt_Total.SuppressMessages = false;
			this.txt_Total.SuppressSelectOnFocus = false;
			this.txt_Total.TabIndex = 1;
			this.txt_Total.TabStop = false;
			this.txt_Total.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.txt_Total.UnderlineColor = System.Drawing.Color.Red;
			// 
			// Label2
			// 
			this.Label2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.Label2.BackColor = System.Drawing.SystemColors.Control;
			this.Label2.Cursor = System.Windows.Forms.Cursors.Default;
			this.Label2.ForeColor = System.Drawing.SystemColors.WindowText;
			this.Label2.Location = new System.Drawing.Point(410, 3);
			this.Label2.Name = "Label2";
			this.Label2.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.Label2.Size = new System.Drawing.Size(150, 15);
			this.Label2.TabIndex = 2;
			this.Label2.Text = "Total Selected";
			this.Label2.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// Frame_GridBtn
			// 
			this.Frame_GridBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.Frame_GridBtn.BackColor = System.Drawing.SystemColors.Control;
			this.Frame_GridBtn.Controls.Add(this._CmdBtn_0);
			this.Frame_GridBtn.Controls.Add(this._CmdBtn_1);
			this.Frame_GridBtn.CurrentX = 0;
			this.Frame_GridBtn.CurrentY = 0;
			this.Frame_GridBtn.Cursor = System.Windows.Forms.Cursors.Default;
			this.Frame_GridBtn.DataField = "";
			this.Frame_GridBtn.DrawMode = 0;
			this.Frame_GridBtn.DrawStyle = 0;
			this.Frame_GridBtn.DrawWidth = 1;
			this.Frame_GridBtn.FillColor = System.Drawing.SystemColors.ControlText;
			this.Frame_GridBtn.FillStyle = 0;
			this.Frame_GridBtn.ForeColor = System.Drawing.SystemColors.Control;
			this.Frame_GridBtn.Location = new System.Drawing.Point(498, 60);
			this.Frame_GridBtn.MouseIcon = null;
			this.Frame_GridBtn.Name = "Frame_GridBtn";
			this.Frame_GridBtn.PaintBackground = true;
			this.Frame_GridBtn.Redraw = true;
			this.Frame_GridBtn.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.Frame_GridBtn.Size = new System.Drawing.Size(171, 25);
			this.Frame_GridBtn.TabIndex = 4;
			this.Frame_GridBtn.Text = "Frame2";
			stringFormat2.Alignment = System.Drawing.StringAlignment.Near;
			stringFormat2.FormatFlags = ((System.Drawing.StringFormatFlags)(((System.Drawing.StringFormatFlags.FitBlackBox | System.Drawing.StringFormatFlags.LineLimit) 
				| System.Drawing.StringFormatFlags.NoClip)));
			stringFormat2.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.None;
			stringFormat2.LineAlignment = System.Drawing.StringAlignment.Near;
			stringFormat2.Trimming = System.Drawing.StringTrimming.None;
			this.Frame_GridBtn.TextWidthStringFormat = stringFormat2;
			// 
			// Label1
			// 
			this.Label1.AutoSize = true;
			this.Label1.BackColor = System.Drawing.SystemColors.Control;
			this.Label1.Cursor = System.Windows.Forms.Cursors.Default;
			this.Label1.ForeColor = System.Drawing.SystemColors.WindowText;
			this.Label1.Location = new System.Drawing.Point(27, 64);
			this.Label1.Name = "Label1";
			this.Label1.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.Label1.Size = new System.Drawing.Size(44, 15);
			this.Label1.TabIndex = 11;
			this.Label1.Text = "Batch#";
			this.Label1.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// StatusBar1
			// 
			this.StatusBar1.BackColor = System.Drawing.SystemColors.MenuBar;
			this.StatusBar1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.StatuBar1,
				this.toolStripStatusLabel_GridSum});
			this.StatusBar1.Location = new System.Drawing.Point(0, 331);
			this.StatusBar1.Name = "StatusBar1";
			this.StatusBar1.Size = new System.Drawing.Size(673, 22);
			this.StatusBar1.SizingGrip = false;
			this.StatusBar1.TabIndex = 54;
			// 
			// StatuBar1
			// 
			this.StatuBar1.Name = "StatuBar1";
			this.StatuBar1.Size = new System.Drawing.Size(602, 17);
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
			this.mbToolBar1.Size = new System.Drawing.Size(673, 27);
			this.mbToolBar1.TabIndex = 55;
			this.mbToolBar1.TabStop = false;
			// 
			// pnlOptionButtons
			// 
			this.pnlOptionButtons.BackColor = System.Drawing.SystemColors.MenuBar;
			this.pnlOptionButtons.Controls.Add(this._Btn_View_2);
			this.pnlOptionButtons.Controls.Add(this._Btn_View_0);
			this.pnlOptionButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.pnlOptionButtons.Location = new System.Drawing.Point(0, 303);
			this.pnlOptionButtons.Name = "pnlOptionButtons";
			this.pnlOptionButtons.Size = new System.Drawing.Size(673, 28);
			this.pnlOptionButtons.TabIndex = 56;
			// 
			// IssuePurchaseOrders
			// 
			this.BackColor = System.Drawing.SystemColors.Control;
			this.ClientSize = new System.Drawing.Size(673, 353);
			this.Controls.Add(this.Frame_Option);
			this.Controls.Add(this.pnlOptionButtons);
			this.Controls.Add(this.mbToolBar1);
			this.Controls.Add(this.Text3);
			this.Controls.Add(this._Btn_Gtx_1);
			this.Controls.Add(this.Grid1);
			this.Controls.Add(this._Btn_View_3);
			this.Controls.Add(this.Text2);
			this.Controls.Add(this.Frame_GridBtn);
			this.Controls.Add(this.Label1);
			this.Controls.Add(this.MainMenu1);
			this.Controls.Add(this.StatusBar1);
			this.Cursor = System.Windows.Forms.Cursors.Default;
			this.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.HelpContextID = 6152;
			this.Icon = global::ZalriRix.MasterBuilder.Properties.Resources.ProductIcon;
			this.Location = new System.Drawing.Point(8, 66);
			this.MinimizeBox = false;
			this.MinimumSize = new System.Drawing.Size(581, 302);
			this.Name = "IssuePurchaseOrders";
			this.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Tag = "frm4_3";
			this.Text = "Purchase Order";
			this.Activated += new System.EventHandler(this.IssuePurchaseOrders_Activated);
			this.Closed += new System.EventHandler(this.IssuePurchaseOrders_Closed);
			this.Load += new System.EventHandler(this.IssuePurchaseOrders_Load);
			this.Shown += new System.EventHandler(this.IssuePurchaseOrders_Shown);
			this.Resize += new System.EventHandler(this.IssuePurchaseOrders_Resize);
			this.MainMenu1.ResumeLayout(false);
			this.MainMenu1.PerformLayout();
			this.Frame_Option.ResumeLayout(false);
			this.Frame_Option.PerformLayout();
			this.Frame_GridBtn.ResumeLayout(false);
			this.StatusBar1.ResumeLayout(false);
			this.StatusBar1.PerformLayout();
			this.pnlOptionButtons.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		private void InitializeMnu_Pop()
		{
			this.Mnu_Pop[0] = _Mnu_Pop_0;
		}

		private void InitializeCmdBtn()
		{
			this.CmdBtn[0] = _CmdBtn_0;
			this.CmdBtn[1] = _CmdBtn_1;
		}

		private void InitializeBtn_Gtx()
		{
			this.Btn_Gtx[1] = _Btn_Gtx_1;
		}

		private void InitializeBtn_View()
		{
			this.Btn_View[3] = _Btn_View_3;
			this.Btn_View[2] = _Btn_View_2;
			this.Btn_View[0] = _Btn_View_0;
		}
	}
}
