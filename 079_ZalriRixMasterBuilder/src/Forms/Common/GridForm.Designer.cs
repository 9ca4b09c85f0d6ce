#pragma warning disable CS1591, CS0108, CS0114
#pragma warning disable CS8981, CS0109, CS0169, CS0649

using ZalriRix.MasterBuilder.CodePort;
using ZalriRix.MasterBuilder.CodePort.Controls;

namespace ZalriRix.MasterBuilder.Forms.Common
{
	internal partial class GridForm : VbxForm
	{
		[System.Diagnostics.DebuggerStepThrough()]
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Drawing.StringFormat stringFormat1 = new System.Drawing.StringFormat();
			this.ToolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this._Btn_Gtx_1 = new System.Windows.Forms.Button();
			this.Btn_DrillDwn = new System.Windows.Forms.Button();
			this.MainMenu1 = new System.Windows.Forms.MenuStrip();
			this.Mnu_File = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_New = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_FileSep1 = new System.Windows.Forms.ToolStripSeparator();
			this.Mnu_Save = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_SaveAs = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_Text = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_TabDelim = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_CommaDelim = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_CommaQuotes = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_Clipboard = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_Open = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_OpnTabDelim = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_OpnCommaDelim = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_OpnCommaQuotes = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_OpnClipboard = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_FileSep = new System.Windows.Forms.ToolStripSeparator();
			this.Mnu_Print = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.Mnu_Exit = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_Edit = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_Undo = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_View = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_ViewRecordHistory = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_ViewFieldHistory = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
			this.Mnu_ViewSecurity = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_Options = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_Options_DropDownItem = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_Help = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_Context = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_PopUp = new System.Windows.Forms.ToolStripMenuItem();
			this._Mnu_Pop_0 = new System.Windows.Forms.ToolStripMenuItem();
			this.Text2 = new VbxTextBox();
			this.Grid1 = new UIManagement.MBGrid();
			this.Frame_Total = new VbxPanel();
			this.chk_ShowInactive = new VbxCheckBox();
			this.CmDialog1Open = new System.Windows.Forms.OpenFileDialog();
			this.CmDialog1Save = new System.Windows.Forms.SaveFileDialog();
			this.CmDialog1Font = new System.Windows.Forms.FontDialog();
			this.CmDialog1Color = new System.Windows.Forms.ColorDialog();
			this.CmDialog1Print = new System.Windows.Forms.PrintDialog();
			this.StatusBar1 = new System.Windows.Forms.StatusStrip();
			this.StatuBar1 = new System.Windows.Forms.ToolStripStatusLabel();
			this.toolStripStatusLabel_GridSum = new System.Windows.Forms.ToolStripStatusLabel();
			this.mbToolBar1 = new MBToolBar();
			this.MainMenu1.SuspendLayout();
			this.Frame_Total.SuspendLayout();
			this.StatusBar1.SuspendLayout();
			this.SuspendLayout();
			// 
			// ToolTip1
			// 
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
			this._Btn_Gtx_1.Location = new System.Drawing.Point(197, 98);
			this._Btn_Gtx_1.Name = "_Btn_Gtx_1";
			this._Btn_Gtx_1.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Btn_Gtx_1.Size = new System.Drawing.Size(17, 20);
			this._Btn_Gtx_1.TabIndex = 14;
			this._Btn_Gtx_1.TabStop = false;
			this.ToolTip1.SetToolTip(this._Btn_Gtx_1, "Display lookup window");
			this._Btn_Gtx_1.UseVisualStyleBackColor = false;
			this._Btn_Gtx_1.Click += new System.EventHandler(this.Btn_Gtx_Click);
			// 
			// Btn_DrillDwn
			// 
			this.Btn_DrillDwn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.Btn_DrillDwn.BackColor = System.Drawing.SystemColors.Control;
			this.Btn_DrillDwn.Cursor = System.Windows.Forms.Cursors.Default;
			this.Btn_DrillDwn.ForeColor = System.Drawing.SystemColors.ControlText;
			this.Btn_DrillDwn.Location = new System.Drawing.Point(5, 3);
			this.Btn_DrillDwn.Name = "Btn_DrillDwn";
			this.Btn_DrillDwn.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.Btn_DrillDwn.Size = new System.Drawing.Size(90, 25);
			this.Btn_DrillDwn.TabIndex = 10;
			this.Btn_DrillDwn.TabStop = false;
			this.Btn_DrillDwn.Text = "Drill Down";
			this.ToolTip1.SetToolTip(this.Btn_DrillDwn, "Displays the selected record");
			this.Btn_DrillDwn.UseVisualStyleBackColor = true;
			this.Btn_DrillDwn.Visible = false;
			this.Btn_DrillDwn.Click += new System.EventHandler(this.Btn_DrillDwn_Click);
			// 
			// MainMenu1
			// 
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
			this.MainMenu1.Size = new System.Drawing.Size(589, 24);
			this.MainMenu1.TabIndex = 15;
			// 
			// Mnu_File
			// 
			this.Mnu_File.BackColor = System.Drawing.SystemColors.Control;
			this.Mnu_File.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.Mnu_New,
            this.Mnu_FileSep1,
            this.Mnu_Save,
            this.Mnu_SaveAs,
            this.Mnu_Open,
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
			this.Mnu_New.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.N)));
			this.Mnu_New.Size = new System.Drawing.Size(141, 22);
			this.Mnu_New.Text = "&New";
			this.Mnu_New.Click += new System.EventHandler(this.Mnu_New_Click);
			// 
			// Mnu_FileSep1
			// 
			this.Mnu_FileSep1.Name = "Mnu_FileSep1";
			this.Mnu_FileSep1.Size = new System.Drawing.Size(138, 6);
			// 
			// Mnu_Save
			// 
			this.Mnu_Save.Name = "Mnu_Save";
			this.Mnu_Save.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.S)));
			this.Mnu_Save.Size = new System.Drawing.Size(141, 22);
			this.Mnu_Save.Text = "&Save";
			this.Mnu_Save.Click += new System.EventHandler(this.Mnu_Save_Click);
			// 
			// Mnu_SaveAs
			// 
			this.Mnu_SaveAs.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.Mnu_Text,
            this.Mnu_TabDelim,
            this.Mnu_CommaDelim,
            this.Mnu_CommaQuotes,
            this.Mnu_Clipboard});
			this.Mnu_SaveAs.Name = "Mnu_SaveAs";
			this.Mnu_SaveAs.Size = new System.Drawing.Size(141, 22);
			this.Mnu_SaveAs.Text = "Save &As";
			// 
			// Mnu_Text
			// 
			this.Mnu_Text.Name = "Mnu_Text";
			this.Mnu_Text.Size = new System.Drawing.Size(207, 22);
			this.Mnu_Text.Text = "&Text";
			this.Mnu_Text.Click += new System.EventHandler(this.Mnu_Text_Click);
			// 
			// Mnu_TabDelim
			// 
			this.Mnu_TabDelim.Name = "Mnu_TabDelim";
			this.Mnu_TabDelim.Size = new System.Drawing.Size(207, 22);
			this.Mnu_TabDelim.Text = "Tab &Delimited";
			this.Mnu_TabDelim.Click += new System.EventHandler(this.Mnu_TabDelim_Click);
			// 
			// Mnu_CommaDelim
			// 
			this.Mnu_CommaDelim.Name = "Mnu_CommaDelim";
			this.Mnu_CommaDelim.Size = new System.Drawing.Size(207, 22);
			this.Mnu_CommaDelim.Text = "&Comma Delimited";
			this.Mnu_CommaDelim.Click += new System.EventHandler(this.Mnu_CommaDelim_Click);
			// 
			// Mnu_CommaQuotes
			// 
			this.Mnu_CommaQuotes.Name = "Mnu_CommaQuotes";
			this.Mnu_CommaQuotes.Size = new System.Drawing.Size(207, 22);
			this.Mnu_CommaQuotes.Text = "Comma &Quote Delimited";
			this.Mnu_CommaQuotes.Click += new System.EventHandler(this.Mnu_CommaQuotes_Click);
			// 
			// Mnu_Clipboard
			// 
			this.Mnu_Clipboard.Name = "Mnu_Clipboard";
			this.Mnu_Clipboard.Size = new System.Drawing.Size(207, 22);
			this.Mnu_Clipboard.Text = "Cli&pboard";
			this.Mnu_Clipboard.Click += new System.EventHandler(this.Mnu_Clipboard_Click);
			// 
			// Mnu_Open
			// 
			this.Mnu_Open.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.Mnu_OpnTabDelim,
            this.Mnu_OpnCommaDelim,
            this.Mnu_OpnCommaQuotes,
            this.Mnu_OpnClipboard});
			this.Mnu_Open.Name = "Mnu_Open";
			this.Mnu_Open.Size = new System.Drawing.Size(141, 22);
			this.Mnu_Open.Text = "&Open";
			// 
			// Mnu_OpnTabDelim
			// 
			this.Mnu_OpnTabDelim.Name = "Mnu_OpnTabDelim";
			this.Mnu_OpnTabDelim.Size = new System.Drawing.Size(207, 22);
			this.Mnu_OpnTabDelim.Text = "Tab &Delimited";
			this.Mnu_OpnTabDelim.Click += new System.EventHandler(this.Mnu_OpnTabDelim_Click);
			// 
			// Mnu_OpnCommaDelim
			// 
			this.Mnu_OpnCommaDelim.Name = "Mnu_OpnCommaDelim";
			this.Mnu_OpnCommaDelim.Size = new System.Drawing.Size(207, 22);
			this.Mnu_OpnCommaDelim.Text = "&Comma Delimited";
			this.Mnu_OpnCommaDelim.Click += new System.EventHandler(this.Mnu_OpnCommaDelim_Click);
			// 
			// Mnu_OpnCommaQuotes
			// 
			this.Mnu_OpnCommaQuotes.Name = "Mnu_OpnCommaQuotes";
			this.Mnu_OpnCommaQuotes.Size = new System.Drawing.Size(207, 22);
			this.Mnu_OpnCommaQuotes.Text = "Comma &Quote Delimited";
			this.Mnu_OpnCommaQuotes.Click += new System.EventHandler(this.Mnu_OpnCommaQuotes_Click);
			// 
			// Mnu_OpnClipboard
			// 
			this.Mnu_OpnClipboard.Name = "Mnu_OpnClipboard";
			this.Mnu_OpnClipboard.Size = new System.Drawing.Size(207, 22);
			this.Mnu_OpnClipboard.Text = "Cli&pboard";
			this.Mnu_OpnClipboard.Click += new System.EventHandler(this.Mnu_OpnClipboard_Click);
			// 
			// Mnu_FileSep
			// 
			this.Mnu_FileSep.Name = "Mnu_FileSep";
			this.Mnu_FileSep.Size = new System.Drawing.Size(138, 6);
			// 
			// Mnu_Print
			// 
			this.Mnu_Print.Name = "Mnu_Print";
			this.Mnu_Print.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.P)));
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
            this.Mnu_Undo});
			this.Mnu_Edit.ForeColor = System.Drawing.SystemColors.ControlText;
			this.Mnu_Edit.Name = "Mnu_Edit";
			this.Mnu_Edit.Size = new System.Drawing.Size(39, 20);
			this.Mnu_Edit.Text = "&Edit";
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
            this.toolStripSeparator2,
            this.Mnu_ViewSecurity});
			this.Mnu_View.ForeColor = System.Drawing.SystemColors.ControlText;
			this.Mnu_View.Name = "Mnu_View";
			this.Mnu_View.Size = new System.Drawing.Size(44, 20);
			this.Mnu_View.Text = "&View";
			// 
			// Mnu_ViewRecordHistory
			// 
			this.Mnu_ViewRecordHistory.Name = "Mnu_ViewRecordHistory";
			this.Mnu_ViewRecordHistory.Size = new System.Drawing.Size(140, 22);
			this.Mnu_ViewRecordHistory.Text = "&Row History";
			this.Mnu_ViewRecordHistory.Click += new System.EventHandler(this.Mnu_ViewRecordHistory_Click);
			// 
			// Mnu_ViewFieldHistory
			// 
			this.Mnu_ViewFieldHistory.CheckOnClick = true;
			this.Mnu_ViewFieldHistory.Name = "Mnu_ViewFieldHistory";
			this.Mnu_ViewFieldHistory.Size = new System.Drawing.Size(140, 22);
			this.Mnu_ViewFieldHistory.Text = "&Field History";
			this.Mnu_ViewFieldHistory.Click += new System.EventHandler(this.Mnu_ViewFieldHistory_Click);
			// 
			// toolStripSeparator2
			// 
			this.toolStripSeparator2.Name = "toolStripSeparator2";
			this.toolStripSeparator2.Size = new System.Drawing.Size(137, 6);
			// 
			// Mnu_ViewSecurity
			// 
			this.Mnu_ViewSecurity.CheckOnClick = true;
			this.Mnu_ViewSecurity.Name = "Mnu_ViewSecurity";
			this.Mnu_ViewSecurity.Size = new System.Drawing.Size(140, 22);
			this.Mnu_ViewSecurity.Text = "&Security";
			this.Mnu_ViewSecurity.Click += new System.EventHandler(this.Mnu_ViewSecurity_Click);
			// 
			// Mnu_Options
			// 
			this.Mnu_Options.BackColor = System.Drawing.SystemColors.Control;
			this.Mnu_Options.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.Mnu_Options_DropDownItem});
			this.Mnu_Options.ForeColor = System.Drawing.SystemColors.ControlText;
			this.Mnu_Options.Name = "Mnu_Options";
			this.Mnu_Options.Size = new System.Drawing.Size(61, 20);
			this.Mnu_Options.Text = "&Options";
			this.Mnu_Options.Visible = false;
			// 
			// Mnu_Options_DropDownItem
			// 
			this.Mnu_Options_DropDownItem.Name = "Mnu_Options_DropDownItem";
			this.Mnu_Options_DropDownItem.Size = new System.Drawing.Size(151, 22);
			this.Mnu_Options_DropDownItem.Text = "Set at Runtime";
			this.Mnu_Options_DropDownItem.Visible = false;
			this.Mnu_Options_DropDownItem.Click += new System.EventHandler(this.Mnu_BenefitsButton_Click);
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
			this.Text2.Location = new System.Drawing.Point(52, 98);
			this.Text2.MaxLength = 0;
			this.Text2.Name = "Text2";
			this.Text2.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.Text2.SelectTextOnEnter = true;
			this.Text2.Size = new System.Drawing.Size(139, 16);
			this.Text2.SuppressMessages = false;
			this.Text2.SuppressSelectOnFocus = false;
			this.Text2.TabIndex = 13;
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
			this.Grid1.AllowColumnAccessToHiddenRows = true;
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
			this.Grid1.Cols = 26;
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
			this.Grid1.Location = new System.Drawing.Point(0, 58);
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
			this.Grid1.Size = new System.Drawing.Size(589, 190);
			this.Grid1.SortColumn = 0;
			this.Grid1.SortOrder = System.Windows.Forms.SortOrder.None;
			this.Grid1.SuppressEnterCell = false;
			this.Grid1.SuppressLeaveCell = false;
			this.Grid1.SupressDefault = false;
			this.Grid1.TabIndex = 3;
			this.Grid1.Tag = "";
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
			// Frame_Total
			// 
			this.Frame_Total.BackColor = System.Drawing.SystemColors.MenuBar;
			this.Frame_Total.Controls.Add(this.chk_ShowInactive);
			this.Frame_Total.Controls.Add(this.Btn_DrillDwn);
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
			this.Frame_Total.Location = new System.Drawing.Point(0, 257);
			this.Frame_Total.MouseIcon = null;
			this.Frame_Total.Name = "Frame_Total";
			this.Frame_Total.PaintBackground = true;
			this.Frame_Total.Redraw = true;
			this.Frame_Total.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.Frame_Total.Size = new System.Drawing.Size(589, 28);
			this.Frame_Total.TabIndex = 7;
			this.Frame_Total.Text = "Frame2";
			stringFormat1.Alignment = System.Drawing.StringAlignment.Near;
			stringFormat1.FormatFlags = ((System.Drawing.StringFormatFlags)(((System.Drawing.StringFormatFlags.FitBlackBox | System.Drawing.StringFormatFlags.LineLimit) 
            | System.Drawing.StringFormatFlags.NoClip)));
			stringFormat1.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.None;
			stringFormat1.LineAlignment = System.Drawing.StringAlignment.Near;
			stringFormat1.Trimming = System.Drawing.StringTrimming.None;
			this.Frame_Total.TextWidthStringFormat = stringFormat1;
			this.Frame_Total.Visible = false;
			// 
			// chk_ShowInactive
			// 
			this.chk_ShowInactive.AutoSize = true;
			this.chk_ShowInactive.DataChanged = false;
			this.chk_ShowInactive.DataField = "";
			this.chk_ShowInactive.HasChangeHistory = false;
			this.chk_ShowInactive.HasSecurity = false;
			this.chk_ShowInactive.Location = new System.Drawing.Point(116, 0);
			this.chk_ShowInactive.Name = "chk_ShowInactive";
			this.chk_ShowInactive.Size = new System.Drawing.Size(144, 19);
			this.chk_ShowInactive.TabIndex = 11;
			this.chk_ShowInactive.Tag = "";
			this.chk_ShowInactive.Text = "Show Inactive Records";
			this.chk_ShowInactive.UseVisualStyleBackColor = true;
			this.chk_ShowInactive.Visible = false;
			this.chk_ShowInactive.CheckedChanged += new System.EventHandler(this.chk_ShowInactive_CheckedChanged);
			// 
			// StatusBar1
			// 
			this.StatusBar1.BackColor = System.Drawing.SystemColors.MenuBar;
			this.StatusBar1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.StatuBar1,
            this.toolStripStatusLabel_GridSum});
			this.StatusBar1.Location = new System.Drawing.Point(0, 285);
			this.StatusBar1.Name = "StatusBar1";
			this.StatusBar1.Size = new System.Drawing.Size(589, 22);
			this.StatusBar1.SizingGrip = false;
			this.StatusBar1.TabIndex = 54;
			// 
			// StatuBar1
			// 
			this.StatuBar1.Name = "StatuBar1";
			this.StatuBar1.Size = new System.Drawing.Size(518, 17);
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
			this.mbToolBar1.Size = new System.Drawing.Size(589, 27);
			this.mbToolBar1.TabIndex = 56;
			this.mbToolBar1.TabStop = false;
			// 
			// GridForm
			// 
			this.BackColor = System.Drawing.SystemColors.Control;
			this.ClientSize = new System.Drawing.Size(589, 307);
			this.Controls.Add(this.mbToolBar1);
			this.Controls.Add(this.Frame_Total);
			this.Controls.Add(this._Btn_Gtx_1);
			this.Controls.Add(this.Text2);
			this.Controls.Add(this.StatusBar1);
			this.Controls.Add(this.Grid1);
			this.Controls.Add(this.MainMenu1);
			this.Cursor = System.Windows.Forms.Cursors.Default;
			this.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.Icon = global::ZalriRix.MasterBuilder.Properties.Resources.ProductIcon;
			this.Location = new System.Drawing.Point(52, 99);
			this.MinimizeBox = false;
			this.MinimumSize = new System.Drawing.Size(390, 245);
			this.Name = "GridForm";
			this.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Tag = "GridForm";
			this.Text = "Review Grid";
			this.Activated += new System.EventHandler(this.GridForm_Activated);
			this.Closed += new System.EventHandler(this.GridForm_Closed);
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.GridForm_FormClosing);
			this.Load += new System.EventHandler(this.GridForm_Load);
			this.Shown += new System.EventHandler(this.GridForm_Shown);
			this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.GridForm_KeyPress);
			this.Resize += new System.EventHandler(this.GridForm_Resize);
			this.MainMenu1.ResumeLayout(false);
			this.MainMenu1.PerformLayout();
			this.Frame_Total.ResumeLayout(false);
			this.Frame_Total.PerformLayout();
			this.StatusBar1.ResumeLayout(false);
			this.StatusBar1.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
	}
}
