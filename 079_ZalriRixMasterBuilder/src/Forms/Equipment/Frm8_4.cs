/*
 * Windows Forms window where grid rows allocate operated equipment hours (operated, standby and
 * idle) and billing quantities to a job or to repaired equipment under a cost code, and then post
 * them. Saving runs Mnu_Save_Click, which checks permissions, header fields and the posting
 * period. It then calls Vfy_Grd, which validates every row and fills hidden columns 17-20 with
 * extended cost, debit account and departments. The save turns those columns into ledger lines
 * and, in one database transaction, writes the ledger entry and calls PostEquipmentUse for the
 * cost, revenue and hour/mile records. The shared Changes counter decides when exit, new and
 * security view prompt to save, and rows can also be filled in bulk from daily field reports.
 */
using ZalriRix.HelpViewer;
using ZalriRix.MasterBuilder.AppInit;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.Data;
using ZalriRix.MasterBuilder.Forms.Common;
using ZalriRix.MasterBuilder.Posting;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.MasterBuilder.UserMessages;
using ZalriRix.DataAccess;
using ZalriRix.DateUtilities;
using ZalriRix.BusinessLogic;
using ZalriRix.NumberUtilities;
using ZalriRix.Messaging;
using ZalriRix.StringUtilities;
using NorveTor.SQL;
using NorveTor.SQL.Exceptions;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ZalriRix.MasterBuilder.Forms.Equipment
{
    using GL = ZalriRix.BusinessLogic.GL;
    internal class Frm8_4 : VbxForm
    {
        /// <summary>
        /// Width the form was laid out at, scaled by the display factor. CompressTheForm subtracts
        /// the current form width from it to learn how many pixels the window has lost.
        /// </summary>
        private int formDesignWidth = (int)(732*GlobalConstants.dpiFactor);
        /// <summary>
        /// Design width of the description box Text1[3] at the same scale. CompressTheForm narrows
        /// the box by the same number of pixels the form lost, and the box's MinimumSize of 150 and
        /// MaximumSize of 250 clamp the result.
        /// </summary>
        private int textBoxDesignWidth =  (int)(250*GlobalConstants.dpiFactor);        

        /// <summary>
        /// Set to -1 while the pointer is over a Btn_Wnd lookup button and back to 0 when it
        /// leaves. Text1_Leave sees -1, resets it to 0 and skips its leave processing once;
        /// Text1_Enter and Text1_KeyDown set it to 0.
        /// </summary>
        private int LstFcs;
        /// <summary>
        /// Unsaved-change flag passed by ref to the FormManager and GridManager helpers. Any
        /// nonzero value counts as unsaved edits: the import sets it to -1, and load and a
        /// successful save reset it to 0. Exit, New, form closing and the security view all test it
        /// before prompting.
        /// </summary>
        private int Changes;
        /// <summary>
        /// Filled by ref in the grid and text box mouse-down helpers and handed to Grd_Pop_Fcs
        /// after a popup command has run.
        /// </summary>
        private bool TextPop;
        private string TblNme = string.Empty;
        /// <summary>
        /// Comma-separated field list for the daily field report import query. Its order fixes
        /// which array slot each value lands in when Mnu_Import_Click fills the grid.
        /// </summary>
        private string FldStr = string.Empty;
        /// <summary>
        /// Text of the operated equipment cell (column 7) when the cell was entered.
        /// Grid1_LeaveCell compares the cell against it and reloads the unit type only when the
        /// text changed.
        /// </summary>
        private string EquipCol = string.Empty;
        /// <summary>
        /// Copy of GlobalConstants.PmSave taken at load. Mnu_Save_Click passes it to Sec_Msg, and a
        /// true result stops the save before anything is checked.
        /// </summary>
        private int FrmSave;
        /// <summary>
        /// Copy of GlobalConstants.PmPrd taken at load. Mnu_Period_Click writes it back to the
        /// global just before the period dialog opens, so that dialog sees this window's value even
        /// if the global changed in the meantime.
        /// </summary>
        private int FrmPrd;
        /// <summary>
        /// Caption as designed. Resize and Shown rebuild the window title from it each time rather
        /// than from the current Text, which may already be a shortened title.
        /// </summary>
        private string formBasicCaption = string.Empty;

        /// <summary>
        /// Context menu passed by ref to Grd_Mse_Dwn for grid mouse-downs. Frm8_4_Closed disposes
        /// it.
        /// </summary>
        private ContextMenuStrip popup = new ContextMenuStrip();

        /// <summary>
        /// True only while InitializeComponent runs. Setting the client size during initialization
        /// raises Resize, and Btn_Gtx and Text1 are not filled until after InitializeComponent
        /// returns, so Frm8_4_Resize returns early while this is set.
        /// </summary>
        private bool isInitializingComponent;

        #region Windows Form Designer

        private IContainer components;
        public ToolTip ToolTip1;
        public ToolStripMenuItem Mnu_New;
        public ToolStripMenuItem Mnu_Save;
        public ToolStripSeparator Mnu_FileSep;
        public ToolStripMenuItem Mnu_Print;
        public ToolStripMenuItem Mnu_File;
        public ToolStripMenuItem Mnu_Period;
        public ToolStripMenuItem Mnu_Undo;
        public ToolStripMenuItem Mnu_Edit;
        public ToolStripMenuItem Mnu_Import;
        public ToolStripMenuItem Mnu_Options;
        public ToolStripMenuItem Mnu_Context;
        public ToolStripMenuItem Mnu_Help;
        private ToolStripMenuItem _Mnu_Pop_0;
        public ToolStripMenuItem Mnu_PopUp;
        public MenuStrip MainMenu1;
        /// <summary>
        /// Floating editor that the GridManager helpers use for the current grid cell. It starts
        /// hidden, and Text2_Leave hides it again every time it loses focus.
        /// </summary>
        public VbxTextBox Text2;
        /// <summary>
        /// Lookup button for the grid, reached through Btn_Gtx[1] and passed to most GridManager
        /// calls along with Text2.
        /// </summary>
        private Button _Btn_Gtx_1;
        /// <summary>
        /// Allocation grid. Columns 1-16 hold user data and columns 17-20 hold values Vfy_Grd
        /// computes before each save; row 0 and column 0 are the fixed header row and column.
        /// </summary>
        public MBGrid Grid1;
        public StatusStrip StatusBar1;
        /// <summary>
        /// Spring label on the left of the status bar. StatusBar1.Items[1] in the code refers to
        /// toolStripStatusLabel_GridSum, the second item added, not to this label.
        /// </summary>
        private ToolStripStatusLabel StatuBar1;
        /// <summary>
        /// Toolbar that ConfigureToolBar trims. It also stores the chosen posting period and year,
        /// which Mnu_Save_Click reads back through GetPeriodAndYearFromButton.
        /// </summary>
        public MBToolBar mbToolBar1;
        private ToolStripSeparator toolStripSeparator1;
        public ToolStripMenuItem Mnu_Exit;
        private ToolStripStatusLabel toolStripStatusLabel_GridSum;
        /// <summary>
        /// Header boxes for transaction number, transaction date and description, bound through
        /// DataField and reached in code as Text1[1], Text1[2] and Text1[3].
        /// </summary>
        private VbxTextBox _Text1_1;
        private VbxTextBox _Text1_2;
        private VbxTextBox _Text1_3;
        /// <summary>
        /// Hidden lookup button reached as Btn_Wnd[0]. Its mouse enter and leave events set LstFcs
        /// so Text1_Leave can tell a move onto the button apart from a real leave.
        /// </summary>
        private Button _Btn_Wnd_0;
        private ToolStripMenuItem Mnu_View;
        /// <summary>
        /// Uses CheckOnClick, so Checked has already flipped when Mnu_ViewSecurity_Click runs, and
        /// that handler reads the new state.
        /// </summary>
        private ToolStripMenuItem Mnu_ViewSecurity;

        /// <summary>
        /// Builds the controls and attaches every event handler this class uses;
        /// DebuggerStepThrough makes the debugger step over it. Renaming a handler method requires
        /// changing its subscription line here as well.
        /// </summary>
        [System.Diagnostics.DebuggerStepThrough]
        private void InitializeComponent()
        {
            this.components = new Container();
            this.ToolTip1 = new ToolTip(this.components);
            this._Btn_Gtx_1 = new Button();
            this._Btn_Wnd_0 = new Button();
            this.MainMenu1 = new MenuStrip();
            this.Mnu_File = new ToolStripMenuItem();
            this.Mnu_New = new ToolStripMenuItem();
            this.Mnu_Save = new ToolStripMenuItem();
            this.Mnu_FileSep = new ToolStripSeparator();
            this.Mnu_Print = new ToolStripMenuItem();
            this.toolStripSeparator1 = new ToolStripSeparator();
            this.Mnu_Exit = new ToolStripMenuItem();
            this.Mnu_Edit = new ToolStripMenuItem();
            this.Mnu_Period = new ToolStripMenuItem();
            this.Mnu_Undo = new ToolStripMenuItem();
            this.Mnu_View = new ToolStripMenuItem();
            this.Mnu_ViewSecurity = new ToolStripMenuItem();
            this.Mnu_Options = new ToolStripMenuItem();
            this.Mnu_Import = new ToolStripMenuItem();
            this.Mnu_Help = new ToolStripMenuItem();
            this.Mnu_Context = new ToolStripMenuItem();
            this.Mnu_PopUp = new ToolStripMenuItem();
            this._Mnu_Pop_0 = new ToolStripMenuItem();
            this.Text2 = new VbxTextBox();
            this.Grid1 = new MBGrid();
            this.StatusBar1 = new StatusStrip();
            this.StatuBar1 = new ToolStripStatusLabel();
            this.toolStripStatusLabel_GridSum = new ToolStripStatusLabel();
            this.mbToolBar1 = new MBToolBar();
            this._Text1_1 = new VbxTextBox();
            this._Text1_2 = new VbxTextBox();
            this._Text1_3 = new VbxTextBox();
            this.MainMenu1.SuspendLayout();
            this.StatusBar1.SuspendLayout();
            this.SuspendLayout();
            // 
            // _Btn_Gtx_1
            // 
            this._Btn_Gtx_1.BackColor = SystemColors.Control;
            this._Btn_Gtx_1.Cursor = Cursors.Default;
            this._Btn_Gtx_1.FlatAppearance.BorderColor = SystemColors.ControlDark;
            this._Btn_Gtx_1.FlatAppearance.MouseDownBackColor = SystemColors.MenuBar;
            this._Btn_Gtx_1.FlatAppearance.MouseOverBackColor = SystemColors.MenuBar;
            this._Btn_Gtx_1.FlatStyle = FlatStyle.Flat;
            this._Btn_Gtx_1.ForeColor = SystemColors.ControlText;
            this._Btn_Gtx_1.Image = Properties.Resources.Lookup;
            this._Btn_Gtx_1.Location = new Point(341, 167);
            this._Btn_Gtx_1.Name = "_Btn_Gtx_1";
            this._Btn_Gtx_1.RightToLeft = RightToLeft.No;
            this._Btn_Gtx_1.Size = new Size(17, 20);
            this._Btn_Gtx_1.TabIndex = 6;
            this._Btn_Gtx_1.TabStop = false;
            this.ToolTip1.SetToolTip(this._Btn_Gtx_1, "Display lookup window");
            this._Btn_Gtx_1.UseVisualStyleBackColor = false;
            this._Btn_Gtx_1.Click += new EventHandler(this.Btn_Gtx_Click);
            // 
            // _Btn_Wnd_0
            // 
            this._Btn_Wnd_0.BackColor = SystemColors.Control;
            this._Btn_Wnd_0.Cursor = Cursors.Default;
            this._Btn_Wnd_0.FlatAppearance.BorderColor = SystemColors.Control;
            this._Btn_Wnd_0.FlatAppearance.BorderSize = 0;
            this._Btn_Wnd_0.FlatAppearance.MouseDownBackColor = SystemColors.MenuBar;
            this._Btn_Wnd_0.FlatAppearance.MouseOverBackColor = SystemColors.MenuBar;
            this._Btn_Wnd_0.FlatStyle = FlatStyle.Flat;
            this._Btn_Wnd_0.ForeColor = SystemColors.ControlText;
            this._Btn_Wnd_0.Image = Properties.Resources.Lookup;
            this._Btn_Wnd_0.Location = new Point(5, 42);
            this._Btn_Wnd_0.Name = "_Btn_Wnd_0";
            this._Btn_Wnd_0.RightToLeft = RightToLeft.No;
            this._Btn_Wnd_0.Size = new Size(20, 23);
            this._Btn_Wnd_0.TabIndex = 62;
            this._Btn_Wnd_0.TabStop = false;
            this.ToolTip1.SetToolTip(this._Btn_Wnd_0, "Display lookup window");
            this._Btn_Wnd_0.UseVisualStyleBackColor = false;
            this._Btn_Wnd_0.Visible = false;
            this._Btn_Wnd_0.Click += new EventHandler(this.Btn_Wnd_Click);
            this._Btn_Wnd_0.MouseEnter += new EventHandler(this.Btn_Wnd_MouseEnter);
            this._Btn_Wnd_0.MouseLeave += new EventHandler(this.Btn_Wnd_MouseLeave);
            // 
            // MainMenu1
            // 
            this.MainMenu1.BackColor = SystemColors.MenuBar;
            this.MainMenu1.Items.AddRange(new ToolStripItem[] { this.Mnu_File, this.Mnu_Edit, this.Mnu_View, this.Mnu_Options, this.Mnu_Help, this.Mnu_PopUp });
            this.MainMenu1.Location = new Point(0, 0);
            this.MainMenu1.Name = "MainMenu1";
            this.MainMenu1.Size = new Size(716, 24);
            this.MainMenu1.TabIndex = 8;
            // 
            // Mnu_File
            // 
            this.Mnu_File.BackColor = SystemColors.Control;
            this.Mnu_File.DropDownItems.AddRange(new ToolStripItem[] { this.Mnu_New, this.Mnu_Save, this.Mnu_FileSep, this.Mnu_Print, this.toolStripSeparator1, this.Mnu_Exit });
            this.Mnu_File.ForeColor = SystemColors.ControlText;
            this.Mnu_File.Name = "Mnu_File";
            this.Mnu_File.Size = new Size(37, 20);
            this.Mnu_File.Text = "&File";
            // 
            // Mnu_New
            // 
            this.Mnu_New.Name = "Mnu_New";
            this.Mnu_New.ShortcutKeys = Keys.Control | Keys.N;
            this.Mnu_New.Size = new Size(141, 22);
            this.Mnu_New.Text = "&New";
            this.Mnu_New.Click += new EventHandler(this.Mnu_New_Click);
            // 
            // Mnu_Save
            // 
            this.Mnu_Save.Name = "Mnu_Save";
            this.Mnu_Save.ShortcutKeys = Keys.Control | Keys.S;
            this.Mnu_Save.Size = new Size(141, 22);
            this.Mnu_Save.Text = "&Save";
            this.Mnu_Save.Click += new EventHandler(this.Mnu_Save_Click);
            // 
            // Mnu_FileSep
            // 
            this.Mnu_FileSep.Name = "Mnu_FileSep";
            this.Mnu_FileSep.Size = new Size(138, 6);
            // 
            // Mnu_Print
            // 
            this.Mnu_Print.Name = "Mnu_Print";
            this.Mnu_Print.ShortcutKeys = Keys.Control | Keys.P;
            this.Mnu_Print.Size = new Size(141, 22);
            this.Mnu_Print.Text = "&Print";
            this.Mnu_Print.Click += new EventHandler(this.Mnu_Print_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new Size(138, 6);
            // 
            // Mnu_Exit
            // 
            this.Mnu_Exit.Name = "Mnu_Exit";
            this.Mnu_Exit.Size = new Size(141, 22);
            this.Mnu_Exit.Text = "E&xit";
            this.Mnu_Exit.Click += new EventHandler(this.Mnu_Exit_Click);
            // 
            // Mnu_Edit
            // 
            this.Mnu_Edit.BackColor = SystemColors.Control;
            this.Mnu_Edit.DropDownItems.AddRange(new ToolStripItem[] { this.Mnu_Period, this.Mnu_Undo });
            this.Mnu_Edit.ForeColor = SystemColors.ControlText;
            this.Mnu_Edit.Name = "Mnu_Edit";
            this.Mnu_Edit.Size = new Size(39, 20);
            this.Mnu_Edit.Text = "&Edit";
            // 
            // Mnu_Period
            // 
            this.Mnu_Period.Name = "Mnu_Period";
            this.Mnu_Period.ShortcutKeys = Keys.Control | Keys.M;
            this.Mnu_Period.Size = new Size(182, 22);
            this.Mnu_Period.Text = "P&eriod";
            this.Mnu_Period.Click += new EventHandler(this.Mnu_Period_Click);
            // 
            // Mnu_Undo
            // 
            this.Mnu_Undo.Name = "Mnu_Undo";
            this.Mnu_Undo.ShortcutKeys = Keys.Control | Keys.Z;
            this.Mnu_Undo.Size = new Size(182, 22);
            this.Mnu_Undo.Text = "&Undo Typing";
            this.Mnu_Undo.Click += new EventHandler(this.Mnu_Undo_Click);
            // 
            // Mnu_View
            // 
            this.Mnu_View.DropDownItems.AddRange(new ToolStripItem[] { this.Mnu_ViewSecurity });
            this.Mnu_View.Name = "Mnu_View";
            this.Mnu_View.Size = new Size(44, 20);
            this.Mnu_View.Text = "&View";
            // 
            // Mnu_ViewSecurity
            // 
            this.Mnu_ViewSecurity.CheckOnClick = true;
            this.Mnu_ViewSecurity.Name = "Mnu_ViewSecurity";
            this.Mnu_ViewSecurity.Size = new Size(116, 22);
            this.Mnu_ViewSecurity.Text = "&Security";
            this.Mnu_ViewSecurity.Click += new EventHandler(this.Mnu_ViewSecurity_Click);
            // 
            // Mnu_Options
            // 
            this.Mnu_Options.BackColor = SystemColors.Control;
            this.Mnu_Options.DropDownItems.AddRange(new ToolStripItem[] { this.Mnu_Import });
            this.Mnu_Options.ForeColor = SystemColors.ControlText;
            this.Mnu_Options.Name = "Mnu_Options";
            this.Mnu_Options.Size = new Size(61, 20);
            this.Mnu_Options.Text = "&Options";
            // 
            // Mnu_Import
            // 
            this.Mnu_Import.Name = "Mnu_Import";
            this.Mnu_Import.Size = new Size(239, 22);
            this.Mnu_Import.Tag = "mscfld.84000a";
            this.Mnu_Import.Text = "&Import from Daily Field Reports";
            this.Mnu_Import.Click += new EventHandler(this.Mnu_Import_Click);
            // 
            // Mnu_Help
            // 
            this.Mnu_Help.BackColor = SystemColors.Control;
            this.Mnu_Help.DropDownItems.AddRange(new ToolStripItem[] { this.Mnu_Context });
            this.Mnu_Help.ForeColor = SystemColors.ControlText;
            this.Mnu_Help.Name = "Mnu_Help";
            this.Mnu_Help.Size = new Size(44, 20);
            this.Mnu_Help.Text = "&Help";
            // 
            // Mnu_Context
            // 
            this.Mnu_Context.Name = "Mnu_Context";
            this.Mnu_Context.ShortcutKeys = Keys.F1;
            this.Mnu_Context.Size = new Size(195, 22);
            this.Mnu_Context.Text = "&About this Window";
            this.Mnu_Context.Click += new EventHandler(this.mnu_Context_Click);
            // 
            // Mnu_PopUp
            // 
            this.Mnu_PopUp.BackColor = SystemColors.Control;
            this.Mnu_PopUp.DropDownItems.AddRange(new ToolStripItem[] { this._Mnu_Pop_0 });
            this.Mnu_PopUp.ForeColor = SystemColors.ControlText;
            this.Mnu_PopUp.Name = "Mnu_PopUp";
            this.Mnu_PopUp.Size = new Size(85, 20);
            this.Mnu_PopUp.Text = "Mnu_PopUp";
            this.Mnu_PopUp.Visible = false;
            // 
            // _Mnu_Pop_0
            // 
            this._Mnu_Pop_0.Name = "_Mnu_Pop_0";
            this._Mnu_Pop_0.Size = new Size(202, 22);
            this._Mnu_Pop_0.Text = "Display Lookup Window";
            this._Mnu_Pop_0.Click += new EventHandler(this.Mnu_Pop_Click);
            // 
            // Text2
            // 
            this.Text2.AcceptsReturn = true;
            this.Text2.BackColor = SystemColors.Window;
            this.Text2.BorderStyle = BorderStyle.None;
            this.Text2.Cursor = Cursors.IBeam;
            this.Text2.DataChanged = true;
            this.Text2.DataField = "";
            this.Text2.ForeColor = SystemColors.WindowText;
            this.Text2.HasChangeHistory = false;
            this.Text2.HasSecurity = false;
            this.Text2.HideCaret = false;
            this.Text2.IsGridTextBox = true;
            this.Text2.KillF7Default = false;
            this.Text2.Location = new Point(139, 167);
            this.Text2.MaxLength = 0;
            this.Text2.Name = "Text2";
            this.Text2.RightToLeft = RightToLeft.No;
            this.Text2.SelectTextOnEnter = true;
            this.Text2.Size = new Size(200, 16);
            this.Text2.SuppressMessages = false;
            this.Text2.SuppressSelectOnFocus = false;
            this.Text2.TabIndex = 7;
            this.Text2.Text = "Text2";
            this.Text2.UnderlineColor = Color.Red;
            this.Text2.Visible = false;
            this.Text2.TextChanged += new EventHandler(this.Text2_TextChanged);
            this.Text2.Enter += new EventHandler(this.Text2_Enter);
            this.Text2.KeyDown += new KeyEventHandler(this.Text2_KeyDown);
            this.Text2.KeyPress += new KeyPressEventHandler(this.Text2_KeyPress);
            this.Text2.Leave += new EventHandler(this.Text2_Leave);
            this.Text2.MouseDown += new MouseEventHandler(this.Text2_MouseDown);
            // 
            // Grid1
            // 
            this.Grid1.AllowBigSelection = false;
            this.Grid1.AllowColumnAccessToHiddenRows = false;
            this.Grid1.AllowUserToResizeColumns = true;
            this.Grid1.AllowUserToResizeRows = false;
            this.Grid1.AlternateGridColors = true;
            this.Grid1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.Grid1.BackColor = SystemColors.Window;
            this.Grid1.BackColorBkg = Color.Gray;
            this.Grid1.BackColorFixed = SystemColors.Control;
            this.Grid1.BackColorSel = Color.FromArgb(51, 153, 255);
            this.Grid1.BorderStyle = BorderStyle.FixedSingle;
            this.Grid1.Calendar = false;
            this.Grid1.CellAlignment = 1;
            this.Grid1.CellBackColor = Color.White;
            this.Grid1.CellFontBold = false;
            this.Grid1.CellFontItalic = false;
            this.Grid1.CellFontName = "Segoe UI";
            this.Grid1.CellFontSize = 9F;
            this.Grid1.CellFontStrikeThrough = false;
            this.Grid1.CellFontUnderline = false;
            this.Grid1.CellFontWidth = 9F;
            this.Grid1.CellForeColor = Color.Black;
            this.Grid1.CellHeaderPicture = null;
            this.Grid1.CellPicture = null;
            this.Grid1.CellPictureAlignment = 0;
            this.Grid1.Clip = "";
            this.Grid1.Col = 1;
            this.Grid1.Cols = 26;
            this.Grid1.ColSel = 1;
            this.Grid1.ColumnHeaderBackColor = Color.Empty;
            this.Grid1.ColumnHeaderForeColor = SystemColors.ControlText;
            this.Grid1.ColumnHeadersVisible = true;
            this.Grid1.ColumnHeaderText = "";
            this.Grid1.CtlBackColor = SystemColors.Control;
            this.Grid1.CtlEnabled = true;
            this.Grid1.CtlForeColor = SystemColors.WindowText;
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
            this.Grid1.ForeColorFixed = SystemColors.ControlText;
            this.Grid1.ForeColorSel = Color.White;
            this.Grid1.FormatString = "";
            this.Grid1.GridColor = Color.Silver;
            this.Grid1.GridColorFixed = Color.Black;
            this.Grid1.GridLinesVisible = true;
            this.Grid1.GridLineWidth = 1;
            this.Grid1.HorisontalGridLinesVisibleOnly = true;
            this.Grid1.IsGridWorkingControl = false;
            this.Grid1.IsShowingChangeHistory = false;
            this.Grid1.KeepLineGuidsWithRowContent = false;
            this.Grid1.KillHighlight = false;
            this.Grid1.LeftCol = 1;
            this.Grid1.Location = new Point(0, 113);
            this.Grid1.Lookup = false;
            this.Grid1.MaxRows = 5000;
            this.Grid1.MouseIcon = null;
            this.Grid1.Name = "Grid1";
            this.Grid1.NoEditFlag = false;
            this.Grid1.Outlook = false;
            this.Grid1.Picklist = false;
            this.Grid1.PictureBackColor = SystemColors.Control;
            this.Grid1.PictureType = 0;
            this.Grid1.Quicklist = false;
            this.Grid1.Redraw = false;
            this.Grid1.Row = 1;
            this.Grid1.RowHeadersVisible = true;
            this.Grid1.RowHeightMin = 0;
            this.Grid1.Rows = 21;
            this.Grid1.RowSel = 1;
            this.Grid1.ScrollBars = ScrollBars.Both;
            this.Grid1.ScrollTrack = false;
            this.Grid1.SelectionMode = DataGridViewSelectionMode.CellSelect;
            this.Grid1.Shortcut = false;
            this.Grid1.Size = new Size(716, 217);
            this.Grid1.SortColumn = 0;
            this.Grid1.SortOrder = SortOrder.None;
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
            this.Grid1.ColResize += new MBGrid.ColResizeHandler(this.Grid1_ColResize);
            this.Grid1.DblClick += new MBGrid.DblClickHandler(this.Grid1_DblClick);
            this.Grid1.KeyDown += new KeyEventHandler(this.Grid1_KeyDownEvent);
            this.Grid1.KeyPress += new KeyPressEventHandler(this.Grid1_KeyPressEvent);
            this.Grid1.ColumnHeaderDblClick += new MBGrid.ColumnHeaderDblClickHandler(this.Grid1_ColumnHeaderDblClick);
            this.Grid1.Leave += new EventHandler(this.Grid1_Leave);
            this.Grid1.Enter += new EventHandler(this.Grid1_Enter);
            this.Grid1.MouseDown += new MouseEventHandler(this.Grid1_MouseDownEvent);
            this.Grid1.EnterCell += new MBGrid.EnterCellHandler(this.Grid1_EnterCell);
            this.Grid1.LeaveCell += new MBGrid.LeaveCellHandler(this.Grid1_LeaveCell);
            this.Grid1.RowColChange += new MBGrid.RowColChangeHandler(this.Grid1_RowColChange);
            this.Grid1.Scroll += new ScrollEventHandler(this.Grid1_Scroll);
            this.Grid1.MultiCellSelectionChanged += new MBGrid.MultiCellSelectionChangedHandler(this.Grid1_MultiCellSelectionChanged);
            // 
            // StatusBar1
            // 
            this.StatusBar1.BackColor = SystemColors.MenuBar;
            this.StatusBar1.Items.AddRange(new ToolStripItem[] { this.StatuBar1, this.toolStripStatusLabel_GridSum });
            this.StatusBar1.Location = new Point(0, 339);
            this.StatusBar1.Name = "StatusBar1";
            this.StatusBar1.Size = new Size(716, 22);
            this.StatusBar1.SizingGrip = false;
            this.StatusBar1.TabIndex = 54;
            // 
            // StatuBar1
            // 
            this.StatuBar1.Name = "StatuBar1";
            this.StatuBar1.Size = new Size(645, 17);
            this.StatuBar1.Spring = true;
            this.StatuBar1.Text = "toolStripStatusLabel1";
            this.StatuBar1.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // toolStripStatusLabel_GridSum
            // 
            this.toolStripStatusLabel_GridSum.DisplayStyle = ToolStripItemDisplayStyle.Text;
            this.toolStripStatusLabel_GridSum.ForeColor = SystemColors.GrayText;
            this.toolStripStatusLabel_GridSum.Name = "toolStripStatusLabel_GridSum";
            this.toolStripStatusLabel_GridSum.Size = new Size(56, 17);
            this.toolStripStatusLabel_GridSum.Text = "Grid Sum";
            // 
            // mbToolBar1
            // 
            this.mbToolBar1.BackColor = SystemColors.MenuBar;
            this.mbToolBar1.Dock = DockStyle.Top;
            this.mbToolBar1.Font = new Font("Segoe UI", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.mbToolBar1.Location = new Point(0, 24);
            this.mbToolBar1.Name = "mbToolBar1";
            this.mbToolBar1.Size = new Size(716, 27);
            this.mbToolBar1.TabIndex = 55;
            this.mbToolBar1.TabStop = false;
            // 
            // _Text1_1
            // 
            this._Text1_1.BackColor = SystemColors.Window;
            this._Text1_1.DataChanged = true;
            this._Text1_1.DataField = "mscfld.84trns";
            this._Text1_1.ForeColor = SystemColors.WindowText;
            this._Text1_1.HasChangeHistory = false;
            this._Text1_1.HasSecurity = false;
            this._Text1_1.HideCaret = false;
            this._Text1_1.IsGridTextBox = false;
            this._Text1_1.KillF7Default = false;
            this._Text1_1.Location = new Point(136, 57);
            this._Text1_1.Name = "_Text1_1";
            this._Text1_1.SelectTextOnEnter = true;
            this._Text1_1.Size = new Size(150, 23);
            this._Text1_1.SuppressMessages = false;
            this._Text1_1.SuppressSelectOnFocus = false;
            this._Text1_1.TabIndex = 0;
            this._Text1_1.Tag = " ";
            this._Text1_1.Text = "Transaction#";
            this._Text1_1.UnderlineColor = Color.Red;
            this._Text1_1.Enter += new EventHandler(this.Text1_Enter);
            this._Text1_1.KeyDown += new KeyEventHandler(this.Text1_KeyDown);
            this._Text1_1.KeyPress += new KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_1.Leave += new EventHandler(this.Text1_Leave);
            // 
            // _Text1_2
            // 
            this._Text1_2.BackColor = SystemColors.Window;
            this._Text1_2.DataChanged = true;
            this._Text1_2.DataField = "mscfld.84date";
            this._Text1_2.ForeColor = SystemColors.WindowText;
            this._Text1_2.HasChangeHistory = false;
            this._Text1_2.HasSecurity = false;
            this._Text1_2.HideCaret = false;
            this._Text1_2.IsGridTextBox = false;
            this._Text1_2.KillF7Default = false;
            this._Text1_2.Location = new Point(136, 84);
            this._Text1_2.Name = "_Text1_2";
            this._Text1_2.SelectTextOnEnter = true;
            this._Text1_2.Size = new Size(150, 23);
            this._Text1_2.SuppressMessages = false;
            this._Text1_2.SuppressSelectOnFocus = false;
            this._Text1_2.TabIndex = 1;
            this._Text1_2.Tag = " ";
            this._Text1_2.Text = "Transaction Date";
            this._Text1_2.UnderlineColor = Color.Red;
            this._Text1_2.Enter += new EventHandler(this.Text1_Enter);
            this._Text1_2.KeyDown += new KeyEventHandler(this.Text1_KeyDown);
            this._Text1_2.KeyPress += new KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_2.Leave += new EventHandler(this.Text1_Leave);
            // 
            // _Text1_3
            // 
            this._Text1_3.BackColor = SystemColors.Window;
            this._Text1_3.DataChanged = true;
            this._Text1_3.DataField = "mscfld.84desc";
            this._Text1_3.ForeColor = SystemColors.WindowText;
            this._Text1_3.HasChangeHistory = false;
            this._Text1_3.HasSecurity = false;
            this._Text1_3.HideCaret = false;
            this._Text1_3.IsGridTextBox = false;
            this._Text1_3.KillF7Default = false;
            this._Text1_3.Location = new Point(416, 84);
            this._Text1_3.MaximumSize = new Size(250, 0);
            this._Text1_3.MinimumSize = new Size(150, 0);
            this._Text1_3.Name = "_Text1_3";
            this._Text1_3.SelectTextOnEnter = true;
            this._Text1_3.Size = new Size(250, 23);
            this._Text1_3.SuppressMessages = false;
            this._Text1_3.SuppressSelectOnFocus = false;
            this._Text1_3.TabIndex = 2;
            this._Text1_3.Tag = " ";
            this._Text1_3.Text = "Description";
            this._Text1_3.UnderlineColor = Color.Red;
            this._Text1_3.Enter += new EventHandler(this.Text1_Enter);
            this._Text1_3.KeyDown += new KeyEventHandler(this.Text1_KeyDown);
            this._Text1_3.KeyPress += new KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_3.Leave += new EventHandler(this.Text1_Leave);
            // 
            // Frm8_4
            // 
            this.BackColor = SystemColors.Control;
            this.ClientSize = new Size(716, 361);
            this.Controls.Add(this._Btn_Wnd_0);
            this.Controls.Add(this._Text1_3);
            this.Controls.Add(this._Text1_2);
            this.Controls.Add(this._Text1_1);
            this.Controls.Add(this.mbToolBar1);
            this.Controls.Add(this._Btn_Gtx_1);
            this.Controls.Add(this.Text2);
            this.Controls.Add(this.StatusBar1);
            this.Controls.Add(this.Grid1);
            this.Controls.Add(this.MainMenu1);
            this.Cursor = Cursors.Default;
            this.Font = new Font("Segoe UI", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.HelpContextID = 1520;
            this.Icon = Properties.Resources.ProductIcon;
            this.Location = new Point(28, 118);
            this.MinimumSize = new Size(632, 232);
            this.Name = "Frm8_4";
            this.RightToLeft = RightToLeft.No;
            this.SizeGripStyle = SizeGripStyle.Hide;
            this.StartPosition = FormStartPosition.Manual;
            this.Tag = "Frm8_4";
            this.Text = "8-4 Equipment Allocation";
            this.Closed += new EventHandler(this.Frm8_4_Closed);
            this.FormClosing += new FormClosingEventHandler(this.Frm8_4_FormClosing);
            this.Load += new EventHandler(this.Frm8_4_Load);
            this.Shown += new EventHandler(this.Frm8_4_Shown);
            this.KeyPress += new KeyPressEventHandler(this.Frm8_4_KeyPress);
            this.Resize += new EventHandler(this.Frm8_4_Resize);
            this.MainMenu1.ResumeLayout(false);
            this.MainMenu1.PerformLayout();
            this.StatusBar1.ResumeLayout(false);
            this.StatusBar1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        #region Upgrade Support

        #region Default Instance

        /// <summary>
        /// Shared instance returned by DefInstance. It is replaced whenever it is null or has been
        /// disposed.
        /// </summary>
        private static Frm8_4 m_vb6FormDefInstance;
        /// <summary>
        /// Set by DefInstance around its own new Frm8_4() call, so the constructor stores that
        /// instance as the default.
        /// </summary>
        private static bool m_InitializingDefInstance;

        /// <summary>
        /// Lazily created shared form. A null or disposed instance is replaced by a fresh one, so
        /// the getter never returns a disposed form, and only instances made here get
        /// mHasDefInstance set.
        /// </summary>
        public static Frm8_4 DefInstance
        {
            get
            {
                if (m_vb6FormDefInstance == null || m_vb6FormDefInstance.IsDisposed)
                {
                    m_InitializingDefInstance = true;
                    m_vb6FormDefInstance = new Frm8_4();
                    m_InitializingDefInstance = false;
                    m_vb6FormDefInstance.mHasDefInstance = true;
                }
                return m_vb6FormDefInstance;
            }
            // Assigning null makes the next get build a new instance.
            set
            {
                m_vb6FormDefInstance = value;
            }
        }

        #endregion

        #region Arrays

        /// <summary>
        /// Control arrays indexed by the suffix of each control name. Btn_Gtx[0] and Text1[0] are
        /// never filled; the code uses Text1[1..3], Btn_Gtx[1], Btn_Wnd[0] and Mnu_Pop[0], and
        /// handlers find their slot from the event sender with Array.IndexOf.
        /// </summary>
        public Button[] Btn_Wnd = new Button[1];
        public Button[] Btn_Gtx = new Button[2];
        public ToolStripItem[] Mnu_Pop = new ToolStripItem[1];
        public VbxTextBox[] Text1 = new VbxTextBox[4];

        /// <summary>
        /// Slot numbers match the control suffixes, so Text1[2] is the transaction date box that
        /// SetPeriodFromDate and Mnu_New_Click read.
        /// </summary>
        private void InitializeText1()
        {
            Text1[1] = _Text1_1;
            Text1[2] = _Text1_2;
            Text1[3] = _Text1_3;
        }

        private void InitializeBtn_Wnd()
        {
            Btn_Wnd[0] = _Btn_Wnd_0;
        }

        private void InitializeBtn_Gtx()
        {
            Btn_Gtx[1] = _Btn_Gtx_1;
        }

        private void InitializeMnu_Pop()
        {
            Mnu_Pop[0] = _Mnu_Pop_0;
        }

        #endregion

        /// <summary>
        /// Decides whether this instance becomes the default one, then builds the controls and
        /// fills the control arrays. If a default instance already exists, registration is skipped.
        /// </summary>
        public Frm8_4()
        {
            if (m_vb6FormDefInstance == null)
            {
                if (m_InitializingDefInstance)
                {
                    m_vb6FormDefInstance = this;
                }
                else
                {
                    // If the executing assembly has no entry point, the null dereference throws;
                    // the catch ignores this and any other exception, and the form is then simply
                    // not registered.
                    try
                    {
                        //For the start-up form, the first instance created is expected to be for the default instance.
                        if (System.Reflection.Assembly.GetExecutingAssembly().EntryPoint.DeclaringType == this.GetType())
                        {
                            m_vb6FormDefInstance = this;
                        }
                    }
                    catch
                    {
                    }
                }
            }

            //This call is required by the Windows Form Designer.
            isInitializingComponent = true;
            // isInitializingComponent brackets this call so Frm8_4_Resize ignores resize events
            // raised while the controls are being built.
            InitializeComponent();
            isInitializingComponent = false;

            // Note - Visual Basic did support Default Instance for Menu items, but C# cannot
            InitializeText1();
            // The arrays copy field references set by InitializeComponent, so these calls have to
            // come after it.
            InitializeBtn_Wnd();
            InitializeBtn_Gtx();
            InitializeMnu_Pop();
        }

        /// <summary>
        /// On explicit disposal, disposes the designer component container, which owns ToolTip1,
        /// and then disposes the base form.
        /// </summary>
        protected override void Dispose(bool Disposing)
        {
            if (Disposing)
            {
                if (this.components != null)
                {
                    this.components.Dispose();
                }
            }
            base.Dispose(Disposing);
        }

        #endregion

        #region Equipment Posting Code

        /// <summary>
        /// Writes the posting records for grid rows 1 to intLstRow inside the caller's transaction;
        /// rows with no operated equipment in column 7 produce nothing. For each row it adds the
        /// operated cost hours to the equipment's lifetime hours or miles and reads cost and
        /// billing rates for the billing unit in column 12. Then, per category (1 operated, 2
        /// standby, 3 idle), it writes a jobcst record when a job is set, otherwise an eqpcst
        /// record when repaired equipment is set, plus an EqpRvw record whenever cost hours are
        /// nonzero. curLgrRec is 0 when no ledger entry was written.
        /// </summary>
        private void PostEquipmentUse(Transaction transaction, int intLstRow, decimal curLgrRec, int intPrdSet,
            int postingYear)
        {
            decimal curReqQty = 0;
            string strEqpNme = string.Empty;
            string strReqDte = string.Empty;
            decimal curReqJob = 0;
            decimal curReqPhs = 0;
            decimal curReqEqp = 0;
            decimal curReqCde = 0;
            decimal[] dblReqCalHr = null;
            decimal[] dblEqpCalHr = null;
            decimal dblCurOprHru = 0;
            decimal LngOprOld = 0;
            decimal LngMlsOld = 0;
            int lngUnitType = 0;
            int lngBllUnt = 0;
            decimal dblOprHrs = 0;
            decimal dblOprHrx = 0;
            decimal dblIdlHrs = 0;
            decimal dblIdlHrx = 0;
            decimal dblStdHrs = 0;
            decimal dblStdHrx = 0;
            decimal dblMobRat = 0;
            string strEqpBse = string.Empty;
            decimal[] dblEqpOpr = null;
            decimal[] dblRqpOpr = null;

            // Rows are 1-based because row 0 is the fixed header row. The bound comes from
            // Mnu_Save_Click, which takes it from GridManager.Fnd_Lst.
            for (int rowCounter = 1; rowCounter <= intLstRow; rowCounter++)
            {
                // Columns read here are 3 job, 4 phase, 5 repaired equipment, 6 cost code and 7
                // operated equipment. The form stores these cells as "number - name" text and
                // relies on Str_Num_Val to return the number.
                curReqJob = MBString.Str_Num_Val(Grid1.get_TextMatrix(rowCounter, 3));
                curReqPhs = MBString.Str_Num_Val(Grid1.get_TextMatrix(rowCounter, 4));
                curReqEqp = MBString.Str_Num_Val(Grid1.get_TextMatrix(rowCounter, 5));
                curReqCde = MBString.Str_Num_Val(Grid1.get_TextMatrix(rowCounter, 6));
                decimal eqmntOp = MBString.Str_Num_Val(Grid1.get_TextMatrix(rowCounter, 7));
                // The record description is column 2 when filled; otherwise it is the operated
                // equipment's eqpnme from the eqpmnt table.
                if (Grid1.get_TextMatrix(rowCounter, 2) != "")
                {
                    strEqpNme = Grid1.get_TextMatrix(rowCounter, 2);
                }
                else
                {
                    strEqpNme = MiddleMan.GetField(transaction, "eqpmnt", "eqpnme", eqmntOp.ToString(), "recnum");
                }
                // Slot 0 is unused. Slots 1-3 are operated, standby and idle, taken from cost hour
                // columns 9-11 and billing quantity columns 13-15; the same slot picks the
                // matching rate below and is stored as eqptyp.
                dblEqpCalHr = new decimal[4];
                dblEqpCalHr[1] = MBString.Str_Num_Val(Grid1.get_TextMatrix(rowCounter, 9));
                dblEqpCalHr[2] = MBString.Str_Num_Val(Grid1.get_TextMatrix(rowCounter, 10));
                dblEqpCalHr[3] = MBString.Str_Num_Val(Grid1.get_TextMatrix(rowCounter, 11));
                dblReqCalHr = new decimal[4];
                dblReqCalHr[1] = MBString.Str_Num_Val(Grid1.get_TextMatrix(rowCounter, 13));
                dblReqCalHr[2] = MBString.Str_Num_Val(Grid1.get_TextMatrix(rowCounter, 14));
                dblReqCalHr[3] = MBString.Str_Num_Val(Grid1.get_TextMatrix(rowCounter, 15));

                // Increment the Hours or Miles used on the Op Equip (if applicable)
                if (eqmntOp > 0)
                {
                    lngUnitType = (int)MBString.Str_Num_Val(Grid1.get_TextMatrix(rowCounter, 8));
                    // Only unit type 1 (hours) and 5 (miles) keep a running total; other unit
                    // types leave eqpmnt untouched. Example: ttlhrs 120 with 8 in column 9 stores
                    // 128, and a negative entry lowers the total, which Vfy_Grd keeps from
                    // dropping below zero.
                    switch (lngUnitType)
                    {
                        case 1:  // hours
                            LngOprOld = MBString.Str_Num_Val(MiddleMan.GetField(transaction, "eqpmnt", "ttlhrs", eqmntOp.ToString(), "recnum")) +
                                        MBString.Str_Num_Val(Grid1.get_TextMatrix(rowCounter, 9));
                            MiddleMan.IsUpdatedField(transaction, "eqpmnt", "ttlhrs", LngOprOld.ToString(), eqmntOp.ToString(), "recnum", false);
                            break;
                        case 5: // miles
                            LngMlsOld = MBString.Str_Num_Val(MiddleMan.GetField(transaction, "eqpmnt", "ttlmls", eqmntOp.ToString(), "recnum")) +
                                        MBString.Str_Num_Val(Grid1.get_TextMatrix(rowCounter, 9));
                            MiddleMan.IsUpdatedField(transaction, "eqpmnt", "ttlmls", LngMlsOld.ToString(), eqmntOp.ToString(), "recnum", false);
                            break;
                    }
                }

                // Report use on Operated Equipment (job cost record)
                if (eqmntOp > 0)
                {
                    // These rates are reset for every row, so a billing unit that matches no case,
                    // or case 6, posts zero cost and billing rates rather than the previous row's
                    // values.
                    lngUnitType = 0;
                    dblOprHrs = 0;
                    dblIdlHrs = 0;
                    dblOprHrx = 0;
                    dblIdlHrx = 0;
                    dblStdHrs = 0;
                    dblStdHrx = 0;
                    dblMobRat = 0;

                    lngBllUnt = (int)MBString.Str_Num_Val(Grid1.get_TextMatrix(rowCounter, 12));
                    // Every case except 6 reads unit type and the operated, standby and idle cost
                    // rates as the first four tab-separated fields. Cases 1-5 also read three
                    // billing rates: cases 1 and 5 use oprbll/stbbll/idlbll, 2 the daily fields, 3
                    // the weekly fields and 4 the monthly fields. Cases 0 and 7 leave the billing
                    // rates at 0, and case 6 reads only the mobilization amount.
                    switch (lngBllUnt)
                    {
                        case 0:
                        case 7:
                            strEqpBse = MiddleMan.GetField(transaction, "eqpmnt", "unttyp,oprcst,stbcst,idlcst", eqmntOp.ToString(), "recnum");
                            // Str_Nxt_Str takes strEqpBse by ref and is called again on the
                            // remainder, so these assignments have to stay in the same order as
                            // the field list passed to GetField.
                            lngUnitType = (int) MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref strEqpBse, "\t"));
                            dblOprHrs = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref strEqpBse, "\t"));
                            dblStdHrs = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref strEqpBse, "\t"));
                            dblIdlHrs = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref strEqpBse, "\t"));
                            break;
                        case 1:
                            strEqpBse = MiddleMan.GetField(transaction, "eqpmnt", "unttyp,oprcst,stbcst,idlcst,oprbll,stbbll,idlbll", eqmntOp.ToString(), "recnum");
                            lngUnitType = (int) MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref strEqpBse, "\t"));
                            dblOprHrs = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref strEqpBse, "\t"));
                            dblStdHrs = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref strEqpBse, "\t"));
                            dblIdlHrs = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref strEqpBse, "\t"));
                            dblOprHrx = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref strEqpBse, "\t"));
                            dblStdHrx = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref strEqpBse, "\t"));
                            dblIdlHrx = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref strEqpBse, "\t"));
                            break;
                        case 2:
                            strEqpBse = MiddleMan.GetField(transaction, "eqpmnt", "unttyp,oprcst,stbcst,idlcst,dyopbl,dystbl,dyidbl", eqmntOp.ToString(), "recnum");
                            lngUnitType = (int) MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref strEqpBse, "\t"));
                            dblOprHrs = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref strEqpBse, "\t"));
                            dblStdHrs = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref strEqpBse, "\t"));
                            dblIdlHrs = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref strEqpBse, "\t"));
                            dblOprHrx = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref strEqpBse, "\t"));
                            dblStdHrx = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref strEqpBse, "\t"));
                            dblIdlHrx = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref strEqpBse, "\t"));
                            break;
                        case 3:
                            strEqpBse = MiddleMan.GetField(transaction, "eqpmnt", "unttyp,oprcst,stbcst,idlcst,wkopbl,wkstbl,wkidbl", eqmntOp.ToString(), "recnum");
                            lngUnitType = (int) MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref strEqpBse, "\t"));
                            dblOprHrs = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref strEqpBse, "\t"));
                            dblStdHrs = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref strEqpBse, "\t"));
                            dblIdlHrs = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref strEqpBse, "\t"));
                            dblOprHrx = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref strEqpBse, "\t"));
                            dblStdHrx = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref strEqpBse, "\t"));
                            dblIdlHrx = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref strEqpBse, "\t"));
                            break;
                        case 4:
                            strEqpBse = MiddleMan.GetField(transaction, "eqpmnt", "unttyp,oprcst,stbcst,idlcst,mtopbl,mtstbl,mtidbl", eqmntOp.ToString(), "recnum");
                            lngUnitType = (int) MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref strEqpBse, "\t"));
                            dblOprHrs = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref strEqpBse, "\t"));
                            dblStdHrs = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref strEqpBse, "\t"));
                            dblIdlHrs = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref strEqpBse, "\t"));
                            dblOprHrx = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref strEqpBse, "\t"));
                            dblStdHrx = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref strEqpBse, "\t"));
                            dblIdlHrx = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref strEqpBse, "\t"));
                            break;
                        case 5:
                            strEqpBse = MiddleMan.GetField(transaction, "eqpmnt", "unttyp,oprcst,stbcst,idlcst,oprbll,stbbll,idlbll", eqmntOp.ToString(), "recnum");
                            lngUnitType = (int) MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref strEqpBse, "\t"));
                            dblOprHrs = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref strEqpBse, "\t"));
                            dblStdHrs = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref strEqpBse, "\t"));
                            dblIdlHrs = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref strEqpBse, "\t"));
                            dblOprHrx = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref strEqpBse, "\t"));
                            dblStdHrx = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref strEqpBse, "\t"));
                            dblIdlHrx = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref strEqpBse, "\t"));
                            break;
                        case 6:
                            dblMobRat = MBString.Str_Num_Val(MiddleMan.GetField(transaction, "eqpmnt", "moblbl", eqmntOp.ToString(), "recnum"));
                            break;
                    }

                    // Cost rates by operated, standby and idle
                    dblEqpOpr = new decimal[4];
                    dblEqpOpr[1] = dblOprHrs;
                    dblEqpOpr[2] = dblStdHrs;
                    dblEqpOpr[3] = dblIdlHrs;

                    // Billing rates by operated, standby and idle
                    dblRqpOpr = new decimal[4];
                    dblRqpOpr[1] = dblOprHrx;
                    dblRqpOpr[2] = dblStdHrx;
                    dblRqpOpr[3] = dblIdlHrx;

                    // Report mobilization on the job
                    if (dblMobRat > 0)
                    {
                        // Mobilization writes one job cost record whose billing amount is the flat
                        // moblbl value, with billing unit 6 and no hours. It writes no eqpcst or
                        // EqpRvw record, and a mobilization row without a job posts nothing at
                        // all.
                        if (curReqJob > 0)
                        {
                            List<RecordDataInfo> eqpCst = new List<RecordDataInfo>();
                            eqpCst.Add(new RecordDataInfo("jobnum", curReqJob.ToString()));
                            eqpCst.Add(new RecordDataInfo("trnnum", Text1[1].Text.Trim()));
                            eqpCst.Add(new RecordDataInfo("dscrpt", strEqpNme));
                            eqpCst.Add(new RecordDataInfo("trndte", Grid1.get_TextMatrix(rowCounter, 1)));
                            eqpCst.Add(new RecordDataInfo("entdte", MBDate.CurDte()));
                            eqpCst.Add(new RecordDataInfo("actprd", intPrdSet.ToString()));
                            eqpCst.Add(new RecordDataInfo("srcnum", "19"));
                            eqpCst.Add(new RecordDataInfo("status", "1"));
                            eqpCst.Add(new RecordDataInfo("bllsts", "1"));
                            eqpCst.Add(new RecordDataInfo("phsnum", curReqPhs.ToString()));
                            eqpCst.Add(new RecordDataInfo("cstcde", curReqCde.ToString()));
                            eqpCst.Add(new RecordDataInfo("csttyp", "3"));
                            eqpCst.Add(new RecordDataInfo("eqpnum", eqmntOp.ToString()));
                            eqpCst.Add(new RecordDataInfo("blgamt", dblMobRat.ToString()));
                            eqpCst.Add(new RecordDataInfo("lgrrec", curLgrRec.ToString()));
                            eqpCst.Add(new RecordDataInfo("blgunt", "6"));
                            eqpCst.Add(new RecordDataInfo("ovrrde", "1"));
                            if (LedgerProcessor.Is_Equip_Taxable(transaction, curReqJob))
                            {
                                eqpCst.Add(new RecordDataInfo("taxabl", "1"));
                            }
                            eqpCst.Add(new RecordDataInfo("usrnme", GlobalConstants.CurUsr));
                            eqpCst.Add(new RecordDataInfo("ntetxt", Grid1.get_TextMatrix(rowCounter, 16)));
                            eqpCst.Add(new RecordDataInfo("postyr", postingYear.ToString()));

                            string eqpCstRecnum = string.Empty;
                            MiddleMan.AddNewParentRecord(transaction, "jobcst", eqpCst, out eqpCstRecnum);

                            // Update last known equipment location
                            strReqDte = MiddleMan.GetField(transaction, "actrec", "jobnme", curReqJob.ToString(), "recnum");
                            // strReqDte receives the job's name here, and that name is stored as
                            // the operated equipment's lstloc.
                            MiddleMan.IsUpdatedField(transaction, "Eqpmnt", "lstloc", strReqDte, eqmntOp.ToString(), "recnum", false);
                        }
                    }
                    else
                    {
                        // A category whose cost hours and billing quantity are both zero is
                        // skipped. A billing-only quantity (cost hours 0) still creates a job cost
                        // record with a cost amount of 0.
                        for (int intCal = 1; intCal <= 3; intCal++)
                        {
                            curReqQty = dblEqpCalHr[intCal];
                            dblCurOprHru = dblReqCalHr[intCal];
                            if ((Math.Abs(curReqQty) > 0) || (Math.Abs(dblCurOprHru) > 0))
                            {
                                // A job takes precedence over repaired equipment; Vfy_Grd rejects
                                // lines that have both, so only one of these branches can apply.
                                if (curReqJob > 0)
                                {
                                    List<RecordDataInfo> eqpCst = new List<RecordDataInfo>();
                                    eqpCst.Add(new RecordDataInfo("jobnum", curReqJob.ToString()));
                                    eqpCst.Add(new RecordDataInfo("trnnum", Text1[1].Text.Trim()));
                                    eqpCst.Add(new RecordDataInfo("dscrpt", strEqpNme));
                                    eqpCst.Add(new RecordDataInfo("trndte", Grid1.get_TextMatrix(rowCounter, 1)));
                                    eqpCst.Add(new RecordDataInfo("entdte", MBDate.CurDte()));
                                    eqpCst.Add(new RecordDataInfo("actprd", intPrdSet.ToString()));
                                    eqpCst.Add(new RecordDataInfo("srcnum", "19"));
                                    eqpCst.Add(new RecordDataInfo("status", "1"));

                                    // Str_Num_Val reads "7 - Not Billable" as 7, and that billing
                                    // unit stores bllsts 2 instead of 1.
                                    if (MBString.Str_Num_Val(Grid1.get_TextMatrix(rowCounter, 12)) == 7)
                                        eqpCst.Add(new RecordDataInfo("bllsts", "2"));
                                    else
                                        eqpCst.Add(new RecordDataInfo("bllsts", "1"));

                                    eqpCst.Add(new RecordDataInfo("phsnum", curReqPhs.ToString()));
                                    eqpCst.Add(new RecordDataInfo("cstcde", curReqCde.ToString()));
                                    eqpCst.Add(new RecordDataInfo("csttyp", "3"));
                                    eqpCst.Add(new RecordDataInfo("eqpnum", eqmntOp.ToString()));
                                    // Cost amount is cost rate times cost hours. Example: oprcst
                                    // 45 with 8 operated hours gives 360.
                                    eqpCst.Add(new RecordDataInfo("cstamt", (dblEqpOpr[intCal]*curReqQty).ToString()));
                                    eqpCst.Add(new RecordDataInfo("blgqty", dblCurOprHru.ToString()));

                                    // With a nonzero billing rate, the billed amount is billing
                                    // rate times billing quantity and the override flag is set
                                    // (rate 60 times 8 gives 480). Otherwise, as for billing units
                                    // 0 and 7, the billed amount equals the cost amount.
                                    if (dblRqpOpr[intCal] != 0)
                                    {
                                        eqpCst.Add(new RecordDataInfo("blgamt", (dblRqpOpr[intCal]*dblCurOprHru).ToString()));
                                        eqpCst.Add(new RecordDataInfo("ovrrde", "1"));
                                        if (LedgerProcessor.Is_Equip_Taxable(transaction, curReqJob))
                                        {
                                            eqpCst.Add(new RecordDataInfo("taxabl", "1"));
                                        }
                                    }
                                    else
                                    {
                                        eqpCst.Add(new RecordDataInfo("blgamt",
                                            (dblEqpOpr[intCal]*curReqQty).ToString()));
                                    }

                                    eqpCst.Add(new RecordDataInfo("lgrrec", curLgrRec.ToString()));
                                    // blgunt is stored only when there is a billing quantity, and
                                    // eqptyp and eqpunt only when there are cost hours, so a
                                    // billing-only record carries no equipment type.
                                    if (dblCurOprHru != 0)
                                    {
                                        eqpCst.Add(new RecordDataInfo("blgunt",
                                            Grid1.get_TextMatrix(rowCounter, 12)));
                                    }
                                    if (curReqQty != 0)
                                    {
                                        eqpCst.Add(new RecordDataInfo("eqptyp", intCal.ToString()));
                                        eqpCst.Add(new RecordDataInfo("eqpunt", lngUnitType.ToString()));
                                    }
                                    eqpCst.Add(new RecordDataInfo("eqpqty", curReqQty.ToString()));
                                    eqpCst.Add(new RecordDataInfo("usrnme", GlobalConstants.CurUsr));
                                    eqpCst.Add(new RecordDataInfo("ntetxt", Grid1.get_TextMatrix(rowCounter, 16)));
                                    eqpCst.Add(new RecordDataInfo("postyr", postingYear.ToString()));

                                    string eqpCstRecnum = string.Empty;
                                    MiddleMan.AddNewParentRecord(transaction, "jobcst", eqpCst, out eqpCstRecnum);

                                    // Update last known equipment location
                                    strReqDte = MiddleMan.GetField(transaction, "actrec", "jobnme", curReqJob.ToString(), "recnum");
                                    MiddleMan.IsUpdatedField(transaction, "Eqpmnt", "lstloc", strReqDte, eqmntOp.ToString(), "recnum", false);
                                }
                                else if (curReqEqp > 0)
                                {
                                    // Repaired-equipment lines are filed under the repaired
                                    // equipment (column 5) in eqpcst, with the operated equipment
                                    // as opreqp and no phase or billing fields. A line with
                                    // neither a job nor repaired equipment gets no cost record
                                    // here.
                                    List<RecordDataInfo> eqpCstOp = new List<RecordDataInfo>();
                                    eqpCstOp.Add(new RecordDataInfo("eqpnum", curReqEqp.ToString()));
                                    eqpCstOp.Add(new RecordDataInfo("trnnum", Text1[1].Text.Trim()));
                                    eqpCstOp.Add(new RecordDataInfo("dscrpt", strEqpNme));
                                    eqpCstOp.Add(new RecordDataInfo("trndte", Grid1.get_TextMatrix(rowCounter, 1)));
                                    eqpCstOp.Add(new RecordDataInfo("entdte", MBDate.CurDte()));
                                    eqpCstOp.Add(new RecordDataInfo("actprd", intPrdSet.ToString()));
                                    eqpCstOp.Add(new RecordDataInfo("srcnum", "19"));
                                    eqpCstOp.Add(new RecordDataInfo("status", "1"));
                                    eqpCstOp.Add(new RecordDataInfo("cstcde", curReqCde.ToString()));
                                    eqpCstOp.Add(new RecordDataInfo("csttyp", "3"));
                                    eqpCstOp.Add(new RecordDataInfo("opreqp", eqmntOp.ToString()));
                                    eqpCstOp.Add(new RecordDataInfo("eqptyp", intCal.ToString()));
                                    eqpCstOp.Add(new RecordDataInfo("eqpqty", curReqQty.ToString()));
                                    eqpCstOp.Add(new RecordDataInfo("cstamt", (dblEqpOpr[intCal]*curReqQty).ToString()));
                                    eqpCstOp.Add(new RecordDataInfo("eqpunt", lngUnitType.ToString()));
                                    eqpCstOp.Add(new RecordDataInfo("usrnme", GlobalConstants.CurUsr));
                                    eqpCstOp.Add(new RecordDataInfo("lgrrec", curLgrRec.ToString()));
                                    eqpCstOp.Add(new RecordDataInfo("ntetxt", Grid1.get_TextMatrix(rowCounter, 16)));
                                    eqpCstOp.Add(new RecordDataInfo("postyr", postingYear.ToString()));

                                    string eqpCstOpRecnum = string.Empty;
                                    MiddleMan.AddNewParentRecord(transaction, "eqpcst", eqpCstOp, out eqpCstOpRecnum);
                                }
                            }

                            // Revenue for the operated equipment is written for every category
                            // with nonzero cost hours, whichever branch ran above.
                            // dblEqpCalHr[intCal] is the same value as curReqQty, so rvnamt equals
                            // that category's cstamt.
                            if (Math.Abs(curReqQty) > 0)
                            {
                                List<RecordDataInfo> eqpRvw = new List<RecordDataInfo>();
                                eqpRvw.Add(new RecordDataInfo("eqpnum", eqmntOp.ToString()));
                                eqpRvw.Add(new RecordDataInfo("trnnum", Text1[1].Text.Trim()));
                                eqpRvw.Add(new RecordDataInfo("dscrpt", strEqpNme));
                                eqpRvw.Add(new RecordDataInfo("trndte", Grid1.get_TextMatrix(rowCounter, 1)));
                                eqpRvw.Add(new RecordDataInfo("entdte", MBDate.CurDte()));
                                eqpRvw.Add(new RecordDataInfo("actprd", intPrdSet.ToString()));
                                eqpRvw.Add(new RecordDataInfo("srcnum", "19"));
                                eqpRvw.Add(new RecordDataInfo("status", "1"));
                                eqpRvw.Add(new RecordDataInfo("cstcde", curReqCde.ToString()));
                                // eqpmnt receives the repaired equipment, which is 0 on job lines,
                                // and jobnum receives the job, which is 0 on repair lines.
                                eqpRvw.Add(new RecordDataInfo("eqpmnt", curReqEqp.ToString()));
                                eqpRvw.Add(new RecordDataInfo("jobnum", curReqJob.ToString()));
                                eqpRvw.Add(new RecordDataInfo("eqpunt", lngUnitType.ToString()));
                                eqpRvw.Add(new RecordDataInfo("eqptyp", intCal.ToString()));
                                eqpRvw.Add(new RecordDataInfo("eqpqty", curReqQty.ToString()));
                                eqpRvw.Add(new RecordDataInfo("rvnamt", (dblEqpOpr[intCal]*dblEqpCalHr[intCal]).ToString()));
                                eqpRvw.Add(new RecordDataInfo("lgrrec", curLgrRec.ToString()));
                                eqpRvw.Add(new RecordDataInfo("ntetxt", Grid1.get_TextMatrix(rowCounter, 16)));
                                eqpRvw.Add(new RecordDataInfo("usrnme", GlobalConstants.CurUsr));
                                eqpRvw.Add(new RecordDataInfo("postyr", postingYear.ToString()));

                                string eqpRvwRecnum = string.Empty;
                                MiddleMan.AddNewParentRecord(transaction, "EqpRvw", eqpRvw, out eqpRvwRecnum);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Validates every grid row before posting. It returns -1 when all rows pass and 0 after
        /// showing the first failure message. Besides checking, it writes hidden columns 17
        /// (extended cost), 18 (debit account), 19 (debit department) and 20 (revenue department),
        /// which Mnu_Save_Click reads straight afterwards. The ledger account checks come first, so
        /// a missing account setup stops validation before any row is touched.
        /// </summary>
        public int Vfy_Grd()
        {
            // All lookups share this one connection, which is separate from the posting
            // transaction Mnu_Save_Click opens later.
            using (NorveTor.SQL.Connection partialConnection = DatabaseConnection.singleton.Database.CreateConnection())
            {
                decimal curReqCst = 0;
                decimal curAcrCst = 0;
                decimal curEqpUop = 0;
                decimal curEqpSbp = 0;
                decimal curEqpIdp = 0;
                string strEqpMme = string.Empty;
                decimal curReqJob = 0;
                decimal curOpreqp = 0;
                decimal curReqEqp = 0;
                decimal curReqCde = 0;
                decimal dblReqCalHr1 = 0;
                decimal dblReqCalHr2 = 0;
                decimal dblReqCalHr3 = 0;
                decimal curMobTot = 0;
                decimal lngBllUnt = 0;
                int lngUntTyp = 0;
                decimal lngJobDpt = 0;
                decimal lngCdeDpt = 0;
                decimal lngEqpUop = 0;
                decimal lngEqpSbp = 0;
                decimal lngEqpIdp = 0;
                decimal curLgrDed1 = 0;
                decimal curLgrCrd1 = 0;
                decimal curLgrCrd2 = 0;

                // LedgerProps.LgrDed slot 14 is read as the direct expense account, 16 as the
                // revenue account and 20 as the repair account, per the messages below.
                if (!MiddleMan.RecordExists(partialConnection, "lgract", LedgerProps.LgrDed[14].ToString(), "recnum"))
                {
                    MBMessageBox.mbMsgBox("Unable to post. Missing equipment direct expense account.\n\nSolution: Enter an equipment direct expense account in option 1-8.");
                    return 0;
                }

                // A nonzero subact on an account means it is set up for departments; the three
                // values read here decide below whether each row must resolve a department.
                curLgrDed1 = MBString.Str_Num_Val(MiddleMan.GetField(partialConnection, "lgract", "subact", LedgerProps.LgrDed[14].ToString(), "recnum"));

                if (!MiddleMan.RecordExists(partialConnection, "lgract", LedgerProps.LgrDed[16].ToString(), "recnum"))
                {
                    MBMessageBox.mbMsgBox("Unable to post. Missing equipment revenue account.\n\nSolution: Enter an equipment revenue account in option 1-8.");
                    return 0;
                }

                curLgrCrd1 = MBString.Str_Num_Val(MiddleMan.GetField(partialConnection, "lgract", "subact", LedgerProps.LgrDed[16].ToString(), "recnum"));

                if (!MiddleMan.RecordExists(partialConnection, "lgract", LedgerProps.LgrDed[20].ToString(), "recnum"))
                {
                    MBMessageBox.mbMsgBox("Unable to post. Missing equipment repair account.\n\nSolution: Enter an equipment repair account in option 1-8.");
                    return 0;
                }

                curLgrCrd2 = MBString.Str_Num_Val(MiddleMan.GetField(partialConnection, "lgract", "subact", LedgerProps.LgrDed[20].ToString(), "recnum"));

                // arrJobNum holds the jobs already status-checked. hrsChanged and mlsChanged hold
                // the net operated hours or miles per operated equipment, keyed by the raw text of
                // column 7.
                List<decimal> arrJobNum = new List<decimal>();
                Dictionary<string, decimal> hrsChanged = new Dictionary<string, decimal>();
                Dictionary<string, decimal> mlsChanged = new Dictionary<string, decimal>();
                // Uses the same last-row bound from GridManager.Fnd_Lst that Mnu_Save_Click later
                // passes to PostEquipmentUse.
                for (int i1 = 1; i1 <= GridManager.Fnd_Lst(Grid1); i1++)
                {
                    curReqJob = MBString.Str_Num_Val(Grid1.get_TextMatrix(i1, 3));
                    // In this method curOpreqp is column 5 (repaired equipment) and curReqEqp is
                    // column 7 (operated equipment); in PostEquipmentUse the name curReqEqp reads
                    // column 5 instead.
                    curOpreqp = MBString.Str_Num_Val(Grid1.get_TextMatrix(i1, 5));
                    curReqCde = MBString.Str_Num_Val(Grid1.get_TextMatrix(i1, 6));
                    curReqEqp = MBString.Str_Num_Val(Grid1.get_TextMatrix(i1, 7));
                    lngUntTyp = (int)MBString.Str_Num_Val(Grid1.get_TextMatrix(i1, 8));
                    curEqpUop = MBString.Str_Num_Val(Grid1.get_TextMatrix(i1, 9));
                    curEqpSbp = MBString.Str_Num_Val(Grid1.get_TextMatrix(i1, 10));
                    curEqpIdp = MBString.Str_Num_Val(Grid1.get_TextMatrix(i1, 11));
                    lngBllUnt = MBString.Str_Num_Val(Grid1.get_TextMatrix(i1, 12));
                    dblReqCalHr1 = MBString.Str_Num_Val(Grid1.get_TextMatrix(i1, 13));
                    dblReqCalHr2 = MBString.Str_Num_Val(Grid1.get_TextMatrix(i1, 14));
                    dblReqCalHr3 = MBString.Str_Num_Val(Grid1.get_TextMatrix(i1, 15));

                    // Check the status of each job once
                    if (!arrJobNum.Contains(curReqJob))
                    {
                        // A true result from Dbs_Job_Sts stops validation. It receives the row
                        // number, and each job is checked only on the first row it appears.
                        if (DBFunctions.Dbs_Job_Sts(partialConnection, curReqJob, i1))
                        {
                            return 0;
                        }

                        arrJobNum.Add(curReqJob);
                    }
                    // Operated equipment (flag 1) and repaired equipment (flag 0) are checked on
                    // every row, not once per equipment item.
                    if (DBFunctions.Dbs_Eqp_Sts(partialConnection, 1, curReqEqp, i1))
                    {
                        return (0);
                    }
                    if (DBFunctions.Dbs_Eqp_Sts(partialConnection, 0, curOpreqp, i1))
                    {
                        return (0);
                    }

                    // Mobilization rows must carry no hours and need a nonzero moblbl on the
                    // operated equipment. Because their hours are zero, they skip the block below,
                    // so no cost is computed and columns 17-20 are not written for them.
                    if (lngBllUnt == 6) // mobilization
                    {
                        if (Math.Abs(curEqpUop) > 0 || Math.Abs(curEqpSbp) > 0 || Math.Abs(curEqpIdp) > 0 || Math.Abs(dblReqCalHr1) > 0 || Math.Abs(dblReqCalHr2) > 0 || Math.Abs(dblReqCalHr3) > 0)
                        {
                            MBMessageBox.mbMsgBox("Unable to save. Cost and billing hours not allowed for Mobilization (Billing Unit 6). See line# " + i1 + ".");
                            return 0;
                        }
                        curMobTot = MBString.Str_Num_Val(MiddleMan.GetField(partialConnection, "eqpmnt", "moblbl", curReqEqp.ToString(), "recnum"));
                        if (curMobTot == 0)
                        {
                            MBMessageBox.mbMsgBox("Unable to save. Mobilization rate required for Equipment# " + curReqEqp + ". See line# " + i1 + ".");
                            return 0;
                        }
                    }

                    // Only rows with nonzero cost hours in columns 9-11 get the checks and
                    // hidden-column values below.
                    if (Math.Abs(curEqpUop) > 0 || Math.Abs(curEqpSbp) > 0 || Math.Abs(curEqpIdp) > 0)
                    {
                        if (!MiddleMan.RecordExists(partialConnection, "eqpmnt", curReqEqp.ToString(), "recnum"))
                        {
                            MBMessageBox.mbMsgBox("Unable to save. The Oper Equipment you entered on line " + i1 + " is not valid.");
                            return 0;
                        }
                        if (curReqJob == 0 && curOpreqp == 0)
                        {
                            MBMessageBox.mbMsgBox("Unable to save. Missing Job or Repaired Equip on line " + i1 + "!");
                            return 0;
                        }
                        if (curReqJob > 0 && !MiddleMan.RecordExists(partialConnection, "actrec", curReqJob.ToString(), "recnum"))
                        {
                            MBMessageBox.mbMsgBox("Unable to save. The Job on line " + i1 + " is not valid.");
                            return 0;
                        }
                        if (curReqJob > 0 && curOpreqp > 0)
                        {
                            MBMessageBox.mbMsgBox("Unable to save. Jobs and Repaired Equip cannot both be entered on same line. See line# " + i1 + ".");
                            return 0;
                        }

                        // Repaired and operated equipment on one line must differ; for example, 12
                        // in both columns 5 and 7 is refused.
                        if (curOpreqp > 0 && curReqEqp == curOpreqp)
                        {
                            MBMessageBox.mbMsgBox("Unable to save. The same equipment cannot be entered as both repaired and operated on the same line. See line# " + i1 + ".");
                            return 0;
                        }
                        if (curOpreqp > 0 && !MiddleMan.RecordExists(partialConnection, "eqpmnt", curOpreqp.ToString(), "recnum"))
                        {
                            MBMessageBox.mbMsgBox("Unable to save. The Repaired Equip you entered on line " + i1 + " is not valid.");
                            return 0;
                        }
                        if (!MiddleMan.RecordExists(partialConnection, "cstcde", curReqCde.ToString(), "recnum"))
                        {
                            MBMessageBox.mbMsgBox("Unable to save. The Cost Code you entered on line " + i1 + " is not valid.");
                            return 0;
                        }

                        // Build a lookup table of accumulating equipment total hrs/miles
                        if (curReqEqp > 0)
                        {
                            // Only operated cost hours (column 9) count toward the total. Example:
                            // two rows for "12 - Dozer" with -3 and -4 give hrsChanged["12 -
                            // Dozer"] = -7.
                            if (lngUntTyp == 1)  // hours
                            {
                                // Look at destination to see if it is in the table yet
                                string key = Grid1.get_TextMatrix(i1, 7);
                                if (hrsChanged.ContainsKey(key))
                                {
                                    hrsChanged[key] += curEqpUop;
                                }
                                else
                                {
                                    hrsChanged.Add(key, curEqpUop);
                                }
                            }
                            if (lngUntTyp == 5) // miles
                            {
                                // Look at destination to see if it is in the table yet
                                string key = Grid1.get_TextMatrix(i1, 7);
                                if (mlsChanged.ContainsKey(key))
                                {
                                    mlsChanged[key] += curEqpUop;
                                }
                                else
                                {
                                    mlsChanged.Add(key, curEqpUop);
                                }
                            }
                        }

                        // Job lines debit LgrDed[14] and all other lines debit the repair account
                        // LgrDed[20]; the account goes to column 18 as trimmed text.
                        if (curReqJob > 0)
                        {
                            Grid1.set_TextMatrix(i1, 18, LedgerProps.LgrDed[14].ToString().Trim());

                            // For a departmental expense account, the department is taken from the
                            // job's dptmnt, else the cost code's dptnum, else the operated
                            // equipment's depmnt. The first nonzero value goes to column 19; if
                            // all three are zero, validation stops.
                            if (curLgrDed1 > 0)
                            {
                                lngJobDpt = MBString.Str_Num_Val(MiddleMan.GetField(partialConnection, "actrec", "dptmnt", curReqJob.ToString(), "recnum"));
                                if (lngJobDpt == 0)
                                {
                                    lngJobDpt = MBString.Str_Num_Val(MiddleMan.GetField(partialConnection, "cstcde", "dptnum", curReqCde.ToString(), "recnum"));
                                    if (lngJobDpt == 0)
                                    {
                                        lngJobDpt = MBString.Str_Num_Val(MiddleMan.GetField(partialConnection, "eqpmnt", "depmnt", curReqEqp.ToString(), "recnum"));
                                    }
                                }

                                if (lngJobDpt == 0)
                                {
                                    MBMessageBox.mbMsgBox("Unable to post. Account# " + LedgerProps.LgrDed[14].ToString().Trim() + " is setup for departments, but no department could be found on Job, Cost Code or Operated Equipment.", 1);
                                    return 0;
                                }

                                Grid1.set_TextMatrix(i1, 19, lngJobDpt.ToString().Trim());
                            }
                        }
                        else
                        {
                            Grid1.set_TextMatrix(i1, 18, LedgerProps.LgrDed[20].ToString().Trim());

                            // For the repair account the chain starts with the repaired
                            // equipment's depmnt, then the cost code, then the operated equipment.
                            if (curLgrCrd2 > 0)
                            {
                                lngJobDpt = MBString.Str_Num_Val(MiddleMan.GetField(partialConnection, "eqpmnt", "depmnt", curOpreqp.ToString(), "recnum"));
                                if (lngJobDpt == 0)
                                {
                                    lngJobDpt = MBString.Str_Num_Val(MiddleMan.GetField(partialConnection, "cstcde", "dptnum", curReqCde.ToString(), "recnum"));
                                    if (lngJobDpt == 0)
                                    {
                                        lngJobDpt = MBString.Str_Num_Val(MiddleMan.GetField(partialConnection, "eqpmnt", "depmnt", curReqEqp.ToString(), "recnum"));
                                    }
                                }

                                if (lngJobDpt == 0)
                                {
                                    MBMessageBox.mbMsgBox("Unable to post. Account# " + LedgerProps.LgrDed[20].ToString().Trim() + " is setup for departments, but no department could be found on Repaired Equipment, Cost Code or Operated Equipment.", 1);
                                    return 0;
                                }

                                Grid1.set_TextMatrix(i1, 19, lngJobDpt.ToString().Trim());
                            }
                        }

                        // The revenue department always comes from the operated equipment and goes
                        // to column 20; Mnu_Save_Click groups revenue lines by this value.
                        if (curLgrCrd1 > 0)
                        {
                            lngCdeDpt = MBString.Str_Num_Val(MiddleMan.GetField(partialConnection, "eqpmnt", "depmnt", curReqEqp.ToString(), "recnum"));
                            if (lngCdeDpt == 0)
                            {
                                MBMessageBox.mbMsgBox("Unable to post. Account# " + LedgerProps.LgrDed[16].ToString().Trim() + " is setup for departments but no department could be found for equipment# " + curReqEqp + "!");
                                return 0;
                            }

                            Grid1.set_TextMatrix(i1, 20, lngCdeDpt.ToString().Trim());
                        }

                        // Calculate equipment costs for each row in the grid
                        strEqpMme = MiddleMan.GetField(partialConnection, "eqpmnt", "oprcst,stbcst,idlcst", MBString.Str_Num_Val(Grid1.get_TextMatrix(i1, 7)).ToString(), "recnum");
                        // The three rates come back tab-separated in the order oprcst, stbcst,
                        // idlcst and are consumed in that order.
                        lngEqpUop = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref strEqpMme, "\t"));
                        lngEqpSbp = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref strEqpMme, "\t"));
                        lngEqpIdp = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref strEqpMme, "\t"));

                        // Each product is rounded to 2 decimals before the three are summed.
                        // Example: rates 45.50, 20 and 10 with 3.5, 2 and 0 hours give 159.25 + 40
                        // + 0 = 199.25 in column 17.
                        curReqCst = MBNumber.Rnd_Num(lngEqpUop * curEqpUop, 2) + MBNumber.Rnd_Num(lngEqpSbp * curEqpSbp, 2) + MBNumber.Rnd_Num(lngEqpIdp * curEqpIdp, 2);
                        curAcrCst += curReqCst;
                        Grid1.set_TextMatrix(i1, 17, curReqCst.ToString().Trim());
                    }
                }

                // Check for equipment hrs/miles that would come out below 0 after allocation, which is no good so don't allow it.
                foreach (var kvPair in hrsChanged)
                {
                    if (kvPair.Value < 0)   // If we're decrementing equipment lifetime hours by some amount
                    {
                        // The new total is the stored ttlhrs plus the net change. Example: stored
                        // 5 with a net of -7 gives -2, which is rejected; positive nets are never
                        // checked.
                        decimal newHrsAmount = MBString.Str_Num_Val(MiddleMan.GetField(partialConnection, "eqpmnt", "ttlhrs", MBString.Str_Num_Val(kvPair.Key).ToString(), "recnum")) + kvPair.Value;
                        if (newHrsAmount < 0)
                        {
                            MBMessageBox.mbMsgBox("Unable to post. The total Operated hours allocated here for equipment '" + kvPair.Key + "' would cause the equipment's total lifetime hours to become negative, which is not allowed.");
                            return 0;
                        }
                    }
                }
                foreach (var kvPair in mlsChanged)
                {
                    if (kvPair.Value < 0)   // If we're decrementing equipment lifetime miles by some amount
                    {
                        // Same rule for miles, using the stored ttlmls.
                        decimal newMlsAmount = MBString.Str_Num_Val(MiddleMan.GetField(partialConnection, "eqpmnt", "ttlmls", MBString.Str_Num_Val(kvPair.Key).ToString(), "recnum")) + kvPair.Value;
                        if (newMlsAmount < 0)
                        {
                            MBMessageBox.mbMsgBox("Unable to post. The total Operated miles allocated here for equipment '" + kvPair.Key + "' would cause the equipment's total lifetime miles to become negative, which is not allowed.");
                            return 0;
                        }
                    }
                }
                // -1 means every row passed; Mnu_Save_Click treats any nonzero result as success.
                return -1;
            }
        }

        #endregion

        #region Context Menu & Toolbar

        /// <summary>
        /// Trims the toolbar to Save, its separator and Print, inserts a Period button before
        /// Print, and routes every button's Click to Btn_Cmd_Click. It then shows the company
        /// default period with the current fiscal year; Frm8_4_Load replaces that period afterwards
        /// from the transaction date.
        /// </summary>
        private void ConfigureToolBar()
        {
            mbToolBar1.RemoveAllCommandButtonsExcept(new[] { "btnSave", "btnSaveSeparator", "btnPrint" });
            mbToolBar1.AddCommandButton(MBToolBar.CommandButton.Period, "btnPrint", MBToolBar.InsertRelation.InsertBefore, true);

            // Separators and other non-button items get no handler; Btn_Cmd_Click dispatches on
            // the button's Name.
            foreach (ToolStripItem item in mbToolBar1.toolStrip_CommandButtons.Items)
            {
                if (item is ToolStripButton)
                {
                    item.Click += Btn_Cmd_Click;
                }
            }

            using (Connection dataSource = DatabaseConnection.singleton.Database.CreateConnection())
            {
                // Display period for transaction
                mbToolBar1.SetPostingPeriodOnButton(LedgerProps.DefaultPeriod, PeriodHelper.GetCurrentFiscalYear(dataSource));
            }
        }

        #endregion

        #region Toolbar and Popup Actions

        /// <summary>
        /// The menu handlers get the matching menu item as sender, so toolbar and menu take the
        /// same path. A button name not listed here does nothing.
        /// </summary>
        private void Btn_Cmd_Click(object eventSender, EventArgs eventArgs)
        {
            switch (((ToolStripButton) eventSender).Name)
            {
                case "btnSave":
                    Mnu_Save_Click(Mnu_Save, eventArgs);
                    break;
                case "btnPeriod":
                    Mnu_Period_Click(Mnu_Period, eventArgs);
                    break;
                case "btnPrint":
                    Mnu_Print_Click(Mnu_Print, eventArgs);
                    break;
            }
        }

        /// <summary>
        /// WndSql is cleared first so no earlier filter carries over. In phase column 4 the lookup
        /// is limited to the row's job (WndSrc 1); with no job, the lookup is refused and focus
        /// returns to the grid.
        /// </summary>
        private void Btn_Gtx_Click(Object eventSender, EventArgs eventArgs)
        {
            GlobalConstants.WndSql = "";
            if (Grid1.Col == 4)
            {
                if (Grid1.get_TextMatrix(Grid1.Row, 3) != "")
                {
                    // Example: column 3 holding "105 - Main St" gives WndSql "recnum = 105".
                    GlobalConstants.WndSql = "recnum = " + MBString.Str_Num_Val(Grid1.get_TextMatrix(Grid1.Row, 3)).ToString();
                    GlobalConstants.WndSrc = 1;
                }
                else
                {
                    MBMessageBox.mbMsgBox("No job entered on this line!");
                    FormManager.Frm_Set_Fcs(Grid1);
                    return;
                }
            }
            GridManager.Grd_Wnd(Grid1, Text2, ref Changes);
        }

        #endregion

        #region Form Events

        /// <summary>
        /// Sets up the grid, toolbar, security and posting period. Redraw stays false during setup,
        /// and Grid1_LeaveCell and Grid1_RowColChange do their work only when Redraw is true, so
        /// they stay idle until it is turned back on.
        /// </summary>
        private void Frm8_4_Load(Object eventSender, EventArgs eventArgs)
        {
            string strFrmMne = string.Empty;

            this.Grid1.Redraw = false;
            
            // Twenty field names in the same order as the grid columns this code reads, from
            // trnd84 for column 1 through dptact for column 20; job8_4 and phs8_4 are also passed
            // to FindJobAndPhase for columns 3 and 4.
            this.Grid1.Tag = ("mscfld.trnd84,mscfld.dsc8_4,mscfld.job8_4,mscfld.phs8_4,mscfld.eqp8_4,mscfld.cst8_4,mscfld.eqop84,mscfld.csun84,mscfld.ohr8_4,mscfld.shr8_4,mscfld.ihr8_4,mscfld.bunt84,mscfld.opbl84,mscfld.stbl84,mscfld.idbl84,mscfld.nte8_4,mscfld.extcst,mscfld.dbtact,mscfld.dbtsub,mscfld.dptact");

            strFrmMne = "mscfld";

            formBasicCaption = this.Text;
            ConfigureToolBar();

            // Receives Changes by ref; the reset to 0 further down discards any value it sets.
            FormManager.Frm_Frm_Lod(ref this.Changes, strFrmMne, this);

            // Used for security
            FrmSave = GlobalConstants.PmSave;
            FrmPrd = GlobalConstants.PmPrd;

            // Hide security mode toggle if not a supervisor
            if (!Security.IsUserSupervisor(GlobalConstants.CurUsr))
            {
                MainMenu1.Items.RemoveByKey("Mnu_View");
            }

            // Hide $ fields in grid
            this.Grid1.Redraw = false;
            // Zero width hides the computed cost, account and department values that Vfy_Grd
            // writes before each save.
            for (var i = 17; i <= 20; i++)
            {
                this.Grid1.set_ColWidth(i, 0);
            }

            // Enable user to select which grid columns to display
            this.Grid1.UserTag1 = GridManager.Grd_View_Upd(this.Grid1, "17,18,19,20", "-1,-1,-1,-1");

            foreach (ToolStripMenuItem menuItem in MainMenu1.Items)
            {
                // Need to add menus for standard shortcuts, including F7
                // Also need to check the top level menu - if there are no dropdown items, then this has special handling (e.g. like Have you thought of...)
                // Otherwise, if there are dropdown items, have to check each level in the dropdowns, up to three levels
                AddMenuItemHandlers(menuItem);
            }

            // Display posting period for the transaction date.
            using (Connection transDbCon = DatabaseConnection.singleton.Database.CreateConnection())
            {
                SetPeriodFromDate(transDbCon);
            }
            
            Grid1.Row = 1;
            Grid1.Col = GridManager.Fnd_Fst_Col(Grid1);
            this.Grid1.Redraw = true;
            // Reset after every setup write, so a freshly loaded form closes without a save
            // prompt.
            Changes = 0;

            Grid1.set_ColAlignment(12, 0);

            // Items[1] is the grid sum label; its design text is cleared until cells are selected.
            StatusBar1.Items[1].Text = string.Empty;

            // windowstate set
            this.WindowState = FormManager.GetDefaultWindowState(this);
        }

        /// <summary>
        /// Only user, task manager and shutdown closes prompt; other close reasons go straight
        /// through.
        /// </summary>
        private void Frm8_4_FormClosing(Object eventSender, FormClosingEventArgs eventArgs)
        {
            switch (eventArgs.CloseReason)
            {
                case (CloseReason.WindowsShutDown):
                case (CloseReason.UserClosing):
                case (CloseReason.TaskManagerClosing):

                    int Cancel;
                    // Frm_Ext_Msg returns a DialogResult as an int. Cancel keeps the form open,
                    // and Yes saves first but still cancels the close if Changes is nonzero
                    // afterwards because the save was refused or failed. Any other answer lets the
                    // close go ahead and drops the edits.
                    Cancel = FormManager.Frm_Ext_Msg(Changes);

                    switch (Cancel)
                    {
                        case (int) DialogResult.Cancel:
                            eventArgs.Cancel = true;
                            break;

                        case (int) DialogResult.Yes:
                            Mnu_Save_Click(Mnu_Save, eventArgs);
                            if (Changes != 0)
                            {
                                eventArgs.Cancel = true;
                            }
                            break;
                    }
                    break;
            }
        }

        private void Frm8_4_Resize(Object eventSender, EventArgs eventArgs)
        {
	        // See isInitializingComponent: the control arrays used below are still empty at this
	        // point.
	        if(isInitializingComponent)
	        {
		        return;
	        }
	        
            this.Grid1.Redraw = false;
            GridManager.Grd_Scrl(this.Grid1, Btn_Gtx[1], this.Text2);

            if (Convert.ToString(Grid1.TextDefault).Trim().Length > 0)
            {
                if (!(Grid1.RowIsFullyVisible) || !(Grid1.ColIsFullyVisible))
                {
                    Grid1.TextOffset = 0;
                }
            }
            this.Grid1.Redraw = true;
            // The description box is resized after the grid work, and then the title is rebuilt
            // from formBasicCaption for the new width.
            CompressTheForm();
            this.Text = FormManager.GetDynamicWindowTitle(this.formBasicCaption,this.Width,this.Font,this.ControlBox,this.MinimizeBox,this.MaximizeBox);
        }

        private void Frm8_4_Closed(Object eventSender, EventArgs eventArgs)
        {
            // Need to remove keydown handlers because user could F7 into a lookup, when they get out, F7 would type
            foreach (ToolStripMenuItem menuItem in MainMenu1.Items)
            {
                RemoveMenuItemHandlers(menuItem);
            }
            // Make popup go away
            popup.Dispose();

            // The global lookup filter and source are cleared so the next lookup elsewhere does
            // not inherit this form's job filter.
            GlobalConstants.WndSql = "";
            GlobalConstants.WndSrc = 0;
            FormManager.Frm_Unl_Glb(this);
        }

        #endregion

        #region Grid Events

        private void Grid1_ColResize(Object eventSender, EventArgs eventArgs)
        {
            // Same helper arguments as the scroll handler: the lookup button, grid and editor.
            GridManager.Grd_Col_Sze(Btn_Gtx[1], Grid1, Text2);
        }

        private void Grid1_ColumnHeaderDblClick(Object eventSender, EventArgs eventArgs)
        {
            bool sortChanged = false;
            GridManager.Grd_Srt(Grid1, false, ref sortChanged);

            // When the column headers are clicked, clear out any multi-select cells (via the ctrl key). If no selection of this sort, the ClearMultiSelect() will safely do nothing.
            Grid1.ClearMultiSelect();

            // Repaint the current row and column header cells so they show the selected color.
            Grid1.RepaintCurrentRowAndColumnHeaderCells();
        }

        /// <summary>
        /// As in Btn_Gtx_Click, the phase column needs a job and limits the lookup to it. Other
        /// columns leave WndSql as it was before Grd_Dbc runs.
        /// </summary>
        private void Grid1_DblClick(Object eventSender, EventArgs eventArgs)
        {
            if (Grid1.Col == 4)
            {
                if (Grid1.get_TextMatrix(Grid1.Row, 3) == "")
                {
                    MBMessageBox.mbMsgBox("No job entered on this line!");
                    return;
                }
                else
                {
                    GlobalConstants.WndSql = "recnum = " + MBString.Str_Num_Val(Grid1.get_TextMatrix(Grid1.Row, 3)).ToString();
                    GlobalConstants.WndSrc = 1;
                }
            }
            GridManager.Grd_Dbc(Grid1, Text2);
        }

        private void Grid1_EnterCell(Object eventSender, EventArgs eventArgs)
        {
            // Records column 7's text on entry; Grid1_LeaveCell reloads the unit type only if the
            // text is different on leave.
            if (Grid1.Col == 7)
            {
                EquipCol = Grid1.get_TextMatrix(Grid1.Row, 7);
            }
        }

        private void Grid1_Enter(Object eventSender, EventArgs eventArgs)
        {
            GridManager.Grd_Gfc(Grid1);
        }

        private void Grid1_KeyDownEvent(Object eventSender, KeyEventArgs eventArgs)
        {
            int Src = 0;

            // In phase column 4, the listed lookup keys first need a job. A blank job cell parses
            // to "0", and the key is then dropped with a message before Grd_Dwn runs.
            if (Grid1.Col == 4)
            {
                switch (eventArgs.KeyCode)
                {
                    case Keys.MButton:
                    case Keys.XButton1:
                    case Keys.XButton2:
                    case Keys.F4:
                    case Keys.F5:
                    case Keys.F6:
                    case Keys.F9:
                        GlobalConstants.JobAct = MBString.Str_Num_Val(Grid1.get_TextMatrix(Grid1.Row, 3)).ToString();
                        if (GlobalConstants.JobAct == "0")
                        {
                            MBMessageBox.mbMsgBox("No job entered on this line!");
                            return;
                        }
                        else
                        {
                            GlobalConstants.WndSql = "recnum = " + MBString.Str_Num_Val(Grid1.get_TextMatrix(Grid1.Row, 3)).ToString();
                            GlobalConstants.WndSrc = 1;
                        }
                        break;
                }
            }

            // FindJobAndPhase gets the field names for columns 3 and 4 from Grid1.Tag, so the
            // phase lookup follows the row's job.
            GridManager.Grd_Dwn(ref Src, 0, ref Changes, Grid1, Text2, eventArgs.KeyCode, eventArgs.Modifiers, Btn_Gtx[1], GridManager.FindJobAndPhase(Grid1, Text2, "mscfld.job8_4", "mscfld.phs8_4"), null, null);

            // While viewing security, the indicator follows the current cell after each key.
            if (IsShowingSecurity)
                FormManager.UpdateSecurityIndicator(Grid1);
        }

        private void Grid1_MouseDownEvent(Object eventSender, MouseEventArgs eventArgs)
        {
            GridManager.Grd_Mse_Dwn(eventArgs.Button, ref Mnu_PopUp, Btn_Gtx[1], Grid1, Text2, this, string.Empty, ref TextPop, new Point(eventArgs.X, eventArgs.Y), ref popup);
        }

        private void Grid1_MultiCellSelectionChanged(Object Sender, EventArgs e)
        {
            // Shows the sum of the selected cells in the grid sum label, the second status bar
            // item.
            StatusBar1.Items[1].Text = Grid1.GetTextForSumOfSelectedCells(true);
        }

        private void Grid1_Scroll(Object eventSender, ScrollEventArgs eventArgs)
        {
            GridManager.Grd_Scrl(Grid1, Btn_Gtx[1], Text2);
        }

        private void Grid1_KeyPressEvent(object eventSender, KeyPressEventArgs eventArgs)
        {
            int KeyAscii;
            // Escape is cancelled by setting KeyChar to 0 and is handled as File > Exit, including
            // its save prompt.
            if (eventArgs.KeyChar == (char)Keys.Escape)
            {
                eventArgs.KeyChar = (char)0;
                EventArgs Cancel = new EventArgs();
                Mnu_Exit_Click(Mnu_Exit, Cancel);
                return;
            }

            KeyAscii = eventArgs.KeyChar;
            // Grd_Prs takes the key code by ref and handles typing into the grid with Text2 and
            // Changes.
            GridManager.Grd_Prs(ref KeyAscii, Grid1, Text2, ref Changes, Btn_Gtx[1]);
        }

        private void Grid1_LeaveCell(Object eventSender, EventArgs eventArgs)
        {
            int Rw = 0;
            int Rw2 = 0;
            int r = 0;
            int i = 0;
            string strCstDpt = string.Empty;
            string strEqpNme = string.Empty;
            string strDptNme = string.Empty;

            // Skipped while Redraw is false, so load and bulk grid writes do not trigger these
            // lookups. Grd_Lvc at the end always runs.
            if (this.Grid1.Redraw)
            {
                // Populate equipment unit type
                if (Grid1.Col == 7)
                {
                    if (EquipCol != Grid1.get_TextMatrix(Grid1.Row, 7))
                    {
                        using (NorveTor.SQL.Connection tmpConnection = DatabaseConnection.singleton.Database.CreateConnection())
                        {
                            // The unit type is looked up for the operated equipment number. A
                            // blank result becomes "0 - None", codes 1-5 get their label, and any
                            // other code leaves the empty string.
                            strCstDpt = MBString.Str_Num_Val(Grid1.get_TextMatrix(Grid1.Row, 7)).ToString();
                            strDptNme = MiddleMan.GetField(tmpConnection, "eqpmnt", "unttyp", strCstDpt, "recnum");
                            switch (strDptNme)
                            {
                                case "":
                                    strEqpNme = "0 - None";
                                    break;
                                case "1":
                                    strEqpNme = "1 - Hours";
                                    break;
                                case "2":
                                    strEqpNme = "2 - Days";
                                    break;
                                case "3":
                                    strEqpNme = "3 - Weeks";
                                    break;
                                case "4":
                                    strEqpNme = "4 - Months";
                                    break;
                                case "5":
                                    strEqpNme = "5 - Miles";
                                    break;
                            }
                            // Row and RowSel can come in either order; both loops cover the same
                            // inclusive range, so every selected row gets the same label.
                            if (Grid1.RowSel >= Grid1.Row)
                            {
                                for (r = Grid1.Row; r <= Grid1.RowSel; r++)
                                {
                                    Grid1.set_TextMatrix(r, 8, strEqpNme);
                                }
                            }
                            else
                            {
                                for (r = Grid1.RowSel; r <= Grid1.Row; r++)
                                {
                                    Grid1.set_TextMatrix(r, 8, strEqpNme);
                                }
                            }
                        }
                    }
                }

                // Populate Billing Unit Description
                if (Grid1.Col == 12)
                {
                    Text2.Tag = ""; // this is used in grd_lvc()
                    Rw = Grid1.Row;
                    Rw2 = Grid1.RowSel;
                    // Swp_Num_Int puts the smaller row first. Example: Row 5 and RowSel 2 make the
                    // loop run over rows 2 to 5.
                    if (Rw > Rw2)
                    {
                        MBNumber.Swp_Num_Int(ref Rw, ref Rw2);
                    }
                    for (r = Rw; r <= Rw2; r++)
                    {
                        // A leading number from 1 to 7 becomes the standard "n - Label" text, and
                        // anything else, including a blank, becomes empty. Example: typing 6
                        // leaves "6 - Mobilization".
                        i = (int)MBString.Str_Num_Val(Grid1.get_TextMatrix(r, 12));
                        switch (i)
                        {
                            case 1:
                                strEqpNme = "1 - Hours";
                                break;
                            case 2:
                                strEqpNme = "2 - Days";
                                break;
                            case 3:
                                strEqpNme = "3 - Weeks";
                                break;
                            case 4:
                                strEqpNme = "4 - Months";
                                break;
                            case 5:
                                strEqpNme = "5 - Miles";
                                break;
                            case 6:
                                strEqpNme = "6 - Mobilization";
                                break;
                            case 7:
                                strEqpNme = "7 - Not Billable";
                                break;
                            default:
                                strEqpNme = "";
                                break;
                        }
                        Grid1.set_TextMatrix(r, 12, strEqpNme);
                    }
                }
            }
            GridManager.Grd_Lvc(Grid1);
        }

        private void Grid1_Leave(Object eventSender, EventArgs eventArgs)
        {
            GridManager.Grd_Lfc(Grid1, Text2, Btn_Gtx[1]);
        }

        private void Grid1_RowColChange(Object eventSender, EventArgs eventArgs)
        {

            // Runs on every move, before the Redraw check below.
            GridManager.Grd_Chg(Btn_Gtx[1], Text2, Grid1, true);

            if (this.Grid1.Redraw)
            {
                // Refreshes the grid sum label and applies the cell defaults only when Redraw is
                // true.
                StatusBar1.Items[1].Text = Grid1.GetTextForSumOfSelectedCells(true);
                // Default the date to the transaction date
                if (Grid1.Row == 1 && Grid1.Col == 1 && Grid1.get_TextMatrix(1, 1) == "")
                {
                    // Only row 1 is offered the header value; later rows are not defaulted here.
                    GridManager.Grd_Dft(2, Text2, Grid1, Text1[2].Text);
                }

                // Default the DFR to the transaction number
                if (Grid1.Row == 1 && Grid1.Col == 2 && Grid1.get_TextMatrix(1, 2) == "")
                {
                    // The value offered is Text1[3], the header description box.
                    GridManager.Grd_Dft(2, Text2, Grid1, Text1[3].Text);
                }

                // Set job enabled
                if (Grid1.Col == 3 && Grid1.get_TextMatrix(Grid1.Row, 5) != "")
                {
                    // The three Grd_Prop_Reset calls fire for column 3 when repaired equipment is
                    // set, for column 4 when no job is set, and for column 5 when a job is set.
                    // This is the same job-or-repaired-equipment pairing that Vfy_Grd enforces.
                    GridManager.Grd_Prop_Reset(Grid1, Text2, Btn_Gtx[1]);
                }

                // Set phase disabled
                if (Grid1.Col == 4 && Grid1.get_TextMatrix(Grid1.Row, 3) == "")
                {
                    GridManager.Grd_Prop_Reset(Grid1, Text2, Btn_Gtx[1]);
                }

                // Set hours enabled
                if (Grid1.Col == 5 && Grid1.get_TextMatrix(Grid1.Row, 3) != "")
                {
                    GridManager.Grd_Prop_Reset(Grid1, Text2, Btn_Gtx[1]);
                }

                // Default billing unit
                if (Grid1.Col == 12 && Grid1.get_TextMatrix(Grid1.Row, 12) == "" && MBString.Str_Num_Val(Grid1.get_TextMatrix(Grid1.Row, 8)) > 0)
                {
                    // The billing unit is offered the unit type from column 8, so a blank billing
                    // unit starts equal to the equipment's unit.
                    GridManager.Grd_Dft(2, Text2, Grid1, Grid1.get_TextMatrix(Grid1.Row, 8));
                }

                // Set operated disabled
                if (Grid1.Col == 13 && Grid1.get_TextMatrix(Grid1.Row, 12) == "")
                {
                    // For billing quantity columns 13-15: with no billing unit the cell is reset;
                    // otherwise a blank quantity is offered the cost hours from column 9, 10 or
                    // 11. Example: 8 operated hours in column 9 offers 8 in column 13.
                    GridManager.Grd_Prop_Reset(Grid1, Text2, Btn_Gtx[1]);
                }
                else if (Grid1.Col == 13 && Grid1.get_TextMatrix(Grid1.Row, 13) == "")
                {
                    GridManager.Grd_Dft(2, Text2, Grid1, Grid1.get_TextMatrix(Grid1.Row, 9));
                }
                if (Grid1.Col == 14 && Grid1.get_TextMatrix(Grid1.Row, 12) == "")
                {
                    GridManager.Grd_Prop_Reset(Grid1, Text2, Btn_Gtx[1]);
                }
                else if (Grid1.Col == 14 && Grid1.get_TextMatrix(Grid1.Row, 14) == "")
                {
                    GridManager.Grd_Dft(2, Text2, Grid1, Grid1.get_TextMatrix(Grid1.Row, 10));
                }
                if (Grid1.Col == 15 && Grid1.get_TextMatrix(Grid1.Row, 12) == "")
                {
                    GridManager.Grd_Prop_Reset(Grid1, Text2, Btn_Gtx[1]);
                }
                else if (Grid1.Col == 15 && Grid1.get_TextMatrix(Grid1.Row, 15) == "")
                {
                    GridManager.Grd_Dft(2, Text2, Grid1, Grid1.get_TextMatrix(Grid1.Row, 11));
                }
                if (Grid1.Col == 4 && Convert.ToString(Grid1.CtlText) == "")
                {
                    // Both branches give JobAct the same value: the row's job number, or an empty
                    // string when column 3 is blank.
                    if (Grid1.get_TextMatrix(Grid1.Row, 3) != "")
                    {
                        GlobalConstants.JobAct = MBString.Str_Num_Val(Grid1.get_TextMatrix(Grid1.Row, 3)).ToString();
                    }
                    else
                    {
                        GlobalConstants.JobAct = "";
                    }
                }
                else
                {
                    if (Grid1.get_TextMatrix(Grid1.Row, 3) != "")
                    {
                        GlobalConstants.JobAct = MBString.Str_Num_Val(Grid1.get_TextMatrix(Grid1.Row, 3)).ToString();
                    }
                    else
                    {
                        GlobalConstants.JobAct = "";
                    }
                }
                if (Convert.ToString(Grid1.TextDefault).Trim().Length > 0)
                {
                    if (!(Grid1.RowIsFullyVisible) || !(Grid1.ColIsFullyVisible))
                    {
                        // When a default is pending and the current cell is not fully visible,
                        // TextOffset is reset to 0.
                        Grid1.TextOffset = 0;
                    }
                }
            }
        }

        #endregion

        #region Menu Events

        public void mnu_Context_Click(Object eventSender, EventArgs eventArgs)
        {
            // Opens help at this form's HelpContextID, set to 1520 in the designer; the manager is
            // disposed after ShowHelp returns.
            using (var helpManager = new HelpManager(HelpSystem.RalviZo, AppInit.GateKeeper.GetProductEdition()))
            {
                helpManager.ShowHelp(HelpContextID);
            }
        }

        public void Mnu_Exit_Click(Object eventSender, EventArgs eventArgs)
        {
            int Cancel;
            // Cancel keeps the form open. Yes saves and stops here if Changes is still nonzero,
            // and any other answer closes without saving.
            Cancel = FormManager.Frm_Ext_Msg(Changes);

            switch (Cancel)
            {
                case (int)DialogResult.Cancel:
                    return;

                case (int)DialogResult.Yes:
                    Mnu_Save_Click(Mnu_Save, eventArgs);
                    if (Changes != 0)
                    {
                        return;
                    }
                    break;
            }

            Close();
        }

        public void Mnu_Import_Click(Object eventSender, EventArgs eventArgs)
        {
            // Tag value set to "mscfld.84000a"
            if (((ToolStripMenuItem)eventSender).Tag != null && FormManager.FormActionRestrictedSecurity(((ToolStripMenuItem)eventSender).Tag.ToString()))
            {
                return;
            }
            string strMsgStg = string.Empty;
            int lngEqpUnt = 0;
            string strEqpUnt = string.Empty;
            decimal curEqpUop = 0;
            decimal curEqpSbp = 0;
            decimal curEqpIdp = 0;
            int lngRow = 0;
            string strJobNme = string.Empty;
            string strCstNme = string.Empty;
            string strCstDpt = string.Empty;
            decimal curCstCde = 0;
            decimal curJobNum = 0;
            decimal curPhsNum = 0;
            decimal curEqpNum = 0;
            string strDymPhs = string.Empty;
            string strDfrFdt = string.Empty;
            string strDfrLdt = string.Empty;

            // The dialog returns its first and last dates through GlobalConstants.ImpFdrFdt and
            // ImpFdrLdt. They are cleared at once so a later import starts empty, and two empty
            // dates mean the user backed out.
            FormManager.Frm_Shw_Frm(ImportDailyFieldReports.DefInstance, 1);
            strDfrFdt = GlobalConstants.ImpFdrFdt;
            strDfrLdt = GlobalConstants.ImpFdrLdt;
            GlobalConstants.ImpFdrFdt = "";
            GlobalConstants.ImpFdrLdt = "";
            if (strDfrFdt == "" && strDfrLdt == "")
            {
                return;
            }
            // One valid date is not enough; both must parse as dates.
            if (!(MBDate.MbIsDate(strDfrFdt)) || !(MBDate.MbIsDate(strDfrLdt)))
            {
                MBMessageBox.mbMsgBox("Two dates are required in order to import data from Daily Field Reports.", (int)MessageBoxIcon.Information);
                return;
            }
            FldStr = "fldrpt.rptdte,fdrpeq.eqpnum,fldrpt.jobnum,fldrpt.phsnum,fdrpeq.dscrpt,fdrpeq.cstcde,fdrpeq.eqpunt,fdrpeq.oprtim,fdrpeq.stdtim,fdrpeq.idltim";
            // Field order has to match the grid columns filled in below
            strMsgStg = "Select " + FldStr + " from fdrpeq,fldrpt,fdrpeq inner join fldrpt on fdrpeq.recnum = fldrpt.recnum where fldrpt.rptdte >=  #" + strDfrFdt + "#" + " and fldrpt.rptdte <=  #" + strDfrLdt + "#" + " order by fdrpeq.eqpnum";

            string[] multiValues = new string[11];

            RowData rsRptQry = DatabaseConnection.singleton.Database.ReadData(strMsgStg);
            
            List<string> values = rsRptQry.GetFieldData();
            
            if (values.Count > 0)
            {
                // Data in row 1 column 1 triggers a Yes/No prompt: Yes clears the grid, and No
                // leaves it untouched and cancels the import. With row 1 column 1 blank, the grid
                // is overwritten without asking.
                if (Grid1.get_TextMatrix(1, 1).Trim() != "")
                {
                    if (MBMessageBox.mbMsgBox("Reminder: Entire grid will be cleared.\n\nDo you want to continue?", (int)MessageBoxButtons.YesNo | (int)MessageBoxIcon.Question, "") == (int)DialogResult.Yes)
                    {
                        GridManager.Clr_Grd(Grid1);
                        this.Changes = -1;
                    }
                    else
                    {
                        return;
                    }
                }
                lngRow = 1;

                using (NorveTor.SQL.Connection tmpConnection = DatabaseConnection.singleton.Database.CreateConnection())
                {
                    foreach (string rowFieldData in values)
                    {
                        // Slots 1-10 follow FldStr: 1 report date to column 1, 2 equipment to 7, 3
                        // job to 3, 4 phase to 4, 5 description to 2, 6 cost code to 6, 7 unit to
                        // 8 and 12, and 8-10 operated, standby and idle time to 9-11 and 13-15.
                        multiValues = MBString.ConvertToStringArray(rowFieldData);
                        Grid1.set_TextMatrix(lngRow, 1, multiValues[1]);
                        // Equipment
                        curEqpNum = MBString.Str_Num_Val(multiValues[2]);
                        strCstNme = MiddleMan.GetField(tmpConnection, "eqpmnt", "eqpnme", curEqpNum.ToString(), "recnum");
                        // Equipment, job, phase and cost code are written as "number - name" only
                        // when the name lookup finds something; an unknown number leaves the cell
                        // blank.
                        if (strCstNme != "")
                        {
                            Grid1.set_TextMatrix(lngRow, 7, curEqpNum.ToString().Trim() + " - " + strCstNme);
                        }
                        // Job Number
                        curJobNum = MBString.Str_Num_Val(multiValues[3]);
                        strJobNme = MiddleMan.GetField(tmpConnection, "actrec", "jobnme", curJobNum.ToString(), "recnum");
                        if (strJobNme != "")
                        {
                            Grid1.set_TextMatrix(lngRow, 3, curJobNum.ToString().Trim() + " - " + strJobNme);
                        }
                        // Phase
                        curPhsNum = MBString.Str_Num_Val(multiValues[4]);
                        if (curPhsNum > 0)
                        {
                            // The phase is looked up by job and phase number together, so a phase
                            // resolves within its own job.
                            Dictionary<string, string> keys = new Dictionary<string, string>();
                            keys.Add("phsnum", curPhsNum.ToString());
                            keys.Add("recnum", curJobNum.ToString());

                            strDymPhs = MiddleMan.GetField(tmpConnection, "jobphs", "phsnme", keys);
                            if (strDymPhs != "")
                            {
                                Grid1.set_TextMatrix(lngRow, 4, curPhsNum.ToString().Trim() + " - " + strDymPhs);
                            }
                        }
                        // Source
                        Grid1.set_TextMatrix(lngRow, 2, multiValues[5]);
                        
                        // Cost code
                        strCstDpt = multiValues[6];
                        curCstCde = MBString.Str_Num_Val(strCstDpt);
                        strCstNme = MiddleMan.GetField(tmpConnection, "cstcde", "cdenme", curCstCde.ToString(), "recnum");
                        if (strCstNme != "")
                        {
                            Grid1.set_TextMatrix(lngRow, 6, strCstDpt + " - " + strCstNme);
                        }
                        
                        // Unit Type - default billing unit to equipment unit
                        lngEqpUnt = (int)MBString.Str_Num_Val(multiValues[7]);
                        switch (lngEqpUnt)
                        {
                            case 1:
                                strEqpUnt = "1 - Hours";
                                break;
                            case 2:
                                strEqpUnt = "2 - Days";
                                break;
                            case 3:
                                strEqpUnt = "3 - Weeks";
                                break;
                            case 4:
                                strEqpUnt = "4 - Months";
                                break;
                            case 5:
                                strEqpUnt = "5 - Miles";
                                break;
                        }
                        // The billing unit starts equal to the equipment unit, which is the
                        // default Grid1_RowColChange also offers.
                        Grid1.set_TextMatrix(lngRow, 8, strEqpUnt);
                        Grid1.set_TextMatrix(lngRow, 12, strEqpUnt);
                        // Operated Hrs
                        curEqpUop = MBString.Str_Num_Val(multiValues[8]);
                        // Zero times leave the cells blank. A nonzero time fills both its cost
                        // hour column and the matching billing quantity column, formatted by
                        // Str_Fmt_Cur.
                        if (curEqpUop != 0)
                        {
                            Grid1.set_TextMatrix(lngRow, 9, MBString.Str_Fmt_Cur(curEqpUop));
                            Grid1.set_TextMatrix(lngRow, 13, MBString.Str_Fmt_Cur(curEqpUop));
                        }
                        // Standby hrs
                        curEqpSbp = MBString.Str_Num_Val(multiValues[9]);
                        if (curEqpSbp != 0)
                        {
                            Grid1.set_TextMatrix(lngRow, 10, MBString.Str_Fmt_Cur(curEqpSbp));
                            Grid1.set_TextMatrix(lngRow, 14, MBString.Str_Fmt_Cur(curEqpSbp));
                        }
                        // Idle Hrs
                        curEqpIdp = MBString.Str_Num_Val(multiValues[10]);
                        if (curEqpIdp != 0)
                        {
                            Grid1.set_TextMatrix(lngRow, 11, MBString.Str_Fmt_Cur(curEqpIdp));
                            Grid1.set_TextMatrix(lngRow, 15, MBString.Str_Fmt_Cur(curEqpIdp));
                        }
                        lngRow = lngRow + 1;
                        // When the next row to fill is the grid's last row, one row is appended so
                        // an empty row stays below the data. Example: Rows 21 (header plus 20);
                        // after filling row 19, lngRow is 20, which equals Rows - 1, so Rows grows
                        // to 22.
                        if (lngRow == Grid1.Rows - 1)
                        {
                            Grid1.Rows = Grid1.Rows + 1;
                        }
                    }
                }
                GridManager.Grd_Ren(Grid1, 1);
                FormManager.Frm_Set_Fcs(Grid1);
                // Imported rows count as unsaved, so exit and New prompt before discarding them.
                this.Changes = -1;
            }
            else
            {
                MBMessageBox.mbMsgBox("There are no Daily Field Reports with equipment for this date range!");
            }
        }

        public void Mnu_New_Click(Object eventSender, EventArgs eventArgs)
        {
            // Same prompt rules as Mnu_Exit_Click; after a declined or successful save the form is
            // cleared.
            int Cancel = FormManager.Frm_Ext_Msg(Changes);

            switch (Cancel)
            {
                case (int) DialogResult.Cancel:
                    return;

                case (int) DialogResult.Yes:
                    Mnu_Save_Click(Mnu_Save, eventArgs);
                    if (Changes != 0)
                    {
                        return;
                    }
                    break;
            }

            FormManager.Frm_Clr_Frm(this, ref Changes);

            using (Connection dataSource = DatabaseConnection.singleton.Database.CreateConnection())
            {
                // If the transaction date box still has text after clearing, the period follows
                // that date; otherwise the company default is applied.
                if (Text1[2].Text.Length > 0)
                {
                    SetPeriodFromDate(dataSource);
                    return;
                }

                SetPeriodToCompanyDefault(dataSource);
            }
        }

        public void Mnu_Period_Click(Object eventSender, EventArgs eventArgs)
        {
            // Restores this window's period permission value into the global before the shared
            // period dialog reads it.
            GlobalConstants.PmPrd = FrmPrd;
            FormManager.Frm_Act_Prd(this);
        }

        public void Mnu_Pop_Click(Object eventSender, EventArgs eventArgs)
        {
            // Repaints the grid before the popup action runs.
            Grid1.Refresh();

            int nIndex;
            object[] argIndex2 = Mnu_Pop;
            // The clicked item's slot in Mnu_Pop selects the action; only slot 0 exists, and the
            // default case passes any other slot to Grd_Btn.
            nIndex = Array.IndexOf(argIndex2, eventSender);

            switch (nIndex)
            {
                // Display Lookup Window
                case 0:
                    // Same job requirement for phase column 4 as in Btn_Gtx_Click.
                    if (Grid1.Col == 4)
                    {
                        if (Grid1.get_TextMatrix(Grid1.Row, 3) != "")
                        {
                            GlobalConstants.WndSql = "recnum = " + MBString.Str_Num_Val(Grid1.get_TextMatrix(Grid1.Row, 3)).ToString();
                            GlobalConstants.WndSrc = 1;
                        }
                        else
                        {
                            MBMessageBox.mbMsgBox("No job entered on this line!");
                            FormManager.Frm_Set_Fcs(Grid1);
                            return;
                        }
                    }

                    GridManager.Grd_Wnd(Grid1, Text2, ref Changes);

                    break;

                default:
                    MBGrid withBlock = Grid1;
                    object[] argIndex = Mnu_Pop;
                    GridManager.Grd_Btn(withBlock, Array.IndexOf(argIndex, eventSender), ref Changes, Text2, Btn_Gtx[1]);
                    break;
            }

            // Runs after every action that does not return early, handing TextPop from the
            // mouse-down helper back to the grid code.
            GridManager.Grd_Pop_Fcs(TextPop, Text2, Grid1);
        }

        public void Mnu_Print_Click(Object eventSender, EventArgs eventArgs)
        {
            // The 8 and 4 match this form's "8-4" caption; RptMn3 0 is passed as the third menu
            // level.
            GlobalConstants.RptMn1 = 8;
            GlobalConstants.RptMn2 = 4;
            GlobalConstants.RptMn3 = 0;
            FormManager.Frm_Shw_Frm(ReportPrinting.DefInstance,
                Convert.ToInt32(this.Modal), "", this.Handle.ToInt32());
        }

        /// <summary>
        /// Posts the grid when there are unsaved changes and the user may save. It runs field and
        /// grid checks, confirms the posting period, calls Vfy_Grd and assembles the ledger lines,
        /// then writes the ledger entry and PostEquipmentUse in one transaction. On success Changes
        /// is cleared and Mnu_Exit_Click closes the window; any failed check returns with Changes
        /// unchanged, which callers test to see that nothing was saved.
        /// </summary>
        public void Mnu_Save_Click(Object eventSender, EventArgs eventArgs)
        {
            decimal curLgrNum = 0;
            decimal curLgrRec = 0;
            string strLgrCst = string.Empty;
            int intCreditIndex = 0;
            int intArrSet = 0;
            string strJobDtl = string.Empty;
            string strEqpStr = string.Empty;
            string tempValue = string.Empty;
            decimal curAccNum = 0;
            decimal curDptNum = 0;
            decimal curLinAmt = 0;
            decimal curAccAmt2 = 0;
            int intHrsAccsFound = 0;
            int intLstIndex = 0;
            int intClsPrd = 0;
            int intYerSet = 0;

            if (MessageStrings.Sec_Msg(GlobalConstants.CurUsr, FrmSave))
            {
                return;
            }

            decimal[] curLgrDed = null;
            decimal[] curLgrCrd = null;
            decimal[] curAccDpt = null;
            decimal[] curAccAmt = null;
            string[] strAccNme = null;

            try
            {
                if (Changes != 0)
                {
                    System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;

                    // Frm_Vfy_Txt reports success with a nonzero value and Dbs_Grd_Vld with zero;
                    // both must pass.
                    if (FormManager.Frm_Vfy_Txt(this, 0) != 0 &&
                        DBFunctions.Dbs_Grd_Vld(Grid1, 0, false) == 0)
                    {
                        // The period and year come from the toolbar button. Period 0 triggers the
                        // archive warning instead of the period confirmation, and either can
                        // cancel the save.
                        mbToolBar1.GetPeriodAndYearFromButton(out intClsPrd, out intYerSet);

                        if (intClsPrd == 0)
                        {
                            if (LedgerProcessor.Lgr_Archive_Warning())
                            {
                                return;
                            }
                        }
                        else
                        {
                            Control vText = Text1[2];
                            if (MessageStrings.Pst_Msg(intClsPrd, intYerSet, ref vText) == -1)
                            {
                                return;
                            }
                        }

                        if (Vfy_Grd() != 0)
                        {
                            // This last-row index is also passed to PostEquipmentUse, so both
                            // passes cover the same rows.
                            intLstIndex = GridManager.Fnd_Lst(Grid1);

                            for (int i1 = 1; i1 <= intLstIndex; i1++)
                            {
                                // Only rows with a nonzero cost in column 17 add a debit line;
                                // mobilization rows and rows without cost hours add none.
                                if (Math.Abs(MBString.Str_Num_Val(Grid1.get_TextMatrix(i1, 17))) > 0)
                                {
                                    // Extract the equipment name (strip off number)
                                    tempValue = Grid1.get_TextMatrix(i1, 7);
                                    strEqpStr = MBString.Str_Nxt_Str(1, ref tempValue, " ");
                                    // Math.Min keeps Substring from throwing when nothing is left
                                    // after the number.
                                    strEqpStr = tempValue.Substring(Math.Min(tempValue.Length, 1)).Trim();
                                    // Add account line to list
                                    strJobDtl += strEqpStr + "\t" + Grid1.get_TextMatrix(i1, 18) + "\t" +
                                                 Grid1.get_TextMatrix(i1, 19) + "\t" +
                                                 Grid1.get_TextMatrix(i1, 17) + "\r";
                                    // Rows with a revenue department (column 20) are summed per
                                    // department into parallel arrays with slot 0 unused.
                                    // intCreditIndex -1 records that at least one such row exists.
                                    if (Grid1.get_TextMatrix(i1, 20) != "")
                                    {
                                        intCreditIndex = -1;
                                        curAccNum = LedgerProps.LgrDed[16];
                                        curDptNum = MBString.Str_Num_Val(Grid1.get_TextMatrix(i1, 20));
                                        curLinAmt = MBString.Str_Num_Val(Grid1.get_TextMatrix(i1, 17));
                                        intHrsAccsFound = 0;
                                        // The search runs only after the arrays have been created,
                                        // which intArrSet -1 marks.
                                        if (intArrSet == -1)
                                        {
                                            for (int i2 = 1; i2 <= curLgrDed.GetUpperBound(0); i2++)
                                            {
                                                if (curAccDpt[i2] == curDptNum)
                                                {
                                                    intHrsAccsFound = i2;
                                                    break;
                                                }
                                            }
                                        }

                                        // A new department grows every array by one slot. Example:
                                        // departments 3, 5 and 3 with amounts 100, 50 and 20 give
                                        // slot 1 = department 3 with 120 and slot 2 = department 5
                                        // with 50.
                                        if (intHrsAccsFound == 0)
                                        {
                                            if (intArrSet == 0)
                                            {
                                                intArrSet = -1;
                                                intHrsAccsFound = 1;
                                            }
                                            else
                                            {
                                                intHrsAccsFound = curLgrDed.GetUpperBound(0) + 1;
                                            }
                                            Array.Resize(ref curLgrDed, intHrsAccsFound + 1);
                                            Array.Resize(ref curLgrCrd, intHrsAccsFound + 1);
                                            Array.Resize(ref curAccDpt, intHrsAccsFound + 1);
                                            Array.Resize(ref curAccAmt, intHrsAccsFound + 1);
                                            Array.Resize(ref strAccNme, intHrsAccsFound + 1);
                                            strAccNme[intHrsAccsFound] = "Equipment Revenue";
                                            curLgrDed[intHrsAccsFound] = curAccNum;
                                            curAccDpt[intHrsAccsFound] = curDptNum;
                                        }

                                        curAccAmt[intHrsAccsFound] += curLinAmt;
                                    }
                                }
                            }

                            // Without departmental rows, one "Equipment Revenue" line carries the
                            // column 17 total against LgrDed[16] with empty department fields.
                            // Otherwise Lgr_Con_Act appends per-department lines built from the
                            // arrays.
                            if (intCreditIndex == 0)
                            {
                                curAccAmt2 = GridManager.Grd_Ttl(Grid1, 17);
                                strJobDtl += "Equipment Revenue" + "\t" +
                                             LedgerProps.LgrDed[16].ToString() + "\t\t\t" +
                                             curAccAmt2.ToString() + "\r";
                            }
                            else
                            {
                                LedgerProcessor.Lgr_Con_Act(strAccNme, curLgrDed,
                                    curAccDpt, curLgrCrd, curAccAmt,
                                    ref strJobDtl);
                            }

                            // Save General_Ledger record and account lines
                            curAccAmt2 = GridManager.Grd_Ttl(Grid1, 17);

                            using (var connection = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
                            {
                                try
                                {
                                    using (var transaction = connection.BeginTransaction())
                                    {
                                        // The ledger header and its lines are written only for a
                                        // nonzero total. PostEquipmentUse still runs when the
                                        // total is zero, for example with only mobilization rows,
                                        // and then receives curLgrRec 0.
                                        if (curAccAmt2 != 0)
                                        {
                                            // The header is a flat list of tab-separated field
                                            // name and value pairs.
                                            strLgrCst = "trnnum" + "\t" + Text1[1].Text.Trim() + "\t";
                                            strLgrCst = strLgrCst + "trndte" + "\t" + Text1[2].Text.Trim() + "\t";
                                            strLgrCst = strLgrCst + "dscrpt" + "\t" + Text1[3].Text.Trim() + "\t";
                                            strLgrCst += "status" + "\t" + "1" + "\t";
                                            strLgrCst += "srcnum" + "\t" + "19" + "\t";
                                            strLgrCst = strLgrCst + "actprd" + "\t" +
                                                        intClsPrd.ToString() + "\t";
                                            strLgrCst = strLgrCst + "postyr" + "\t" +
                                                        intYerSet.ToString() + "\t";
                                            strLgrCst = strLgrCst + "entdte" + "\t" + MBDate.CurDte() + "\t";
                                            strLgrCst = strLgrCst + "usrnme" + "\t" + GlobalConstants.CurUsr + "\t";

                                            string generalLedgerId = string.Empty;
                                            // Dbs_Lgr_Rcd sets curLgrRec by ref, and
                                            // PostEquipmentUse stores that value as lgrrec on
                                            // every record. generalLedgerId ties the account lines
                                            // to the header.
                                            curLgrNum = GL.Dbs_Lgr_Rcd(transaction, strLgrCst, ref curLgrRec, out generalLedgerId);

                                            GL.Dbs_Lgr_Grd(transaction, generalLedgerId,
                                                strJobDtl,
                                                curLgrNum, intClsPrd, intYerSet,
                                                LedgerProps.LgrDed);
                                        }

                                        PostEquipmentUse(transaction, intLstIndex,
                                                         curLgrRec, intClsPrd,
                                                         intYerSet);

                                        // Commit comes only after both the ledger and the
                                        // equipment records are written. An SQLException from
                                        // either part skips it and reaches the catch, which
                                        // returns with Changes still set.
                                        transaction.Commit();

                                        // Messages queued on the transaction during posting are
                                        // shown after the commit.
                                        if (transaction.HasMessages())
                                        {
                                            using (var scrollableMessage = new ScrollableMessage(ZalriRix.MasterBuilder.AppInit.GateKeeper.FullProdName, DatabaseConnection.singleton.Database, GlobalConstants.dpiFactor))
                                            {
                                                scrollableMessage.Show(transaction.CreateConcatenatedMessage(), ScrollableMessage.MsgBoxIcon.vbInformation, ScrollableMessage.MsgBoxButtons.vbYesNo, ScrollableMessage.MsgBoxDefaultButton.vbDefaultButton1);
                                            }
                                        }
                                    }
                                }
                                catch (SQLException e)
                                {
                                    MessageStrings.ShowSQLErrorMessage(e.Message);
                                    return;
                                }
                            }

                            // Cleared before Mnu_Exit_Click so its prompt sees no unsaved changes
                            // and the window closes.
                            Changes = 0;
                            Mnu_Exit_Click(Mnu_Exit, eventArgs);
                        }
                    }
                }
            }
            finally
            {
                // Restores the cursor on every path out, including the early returns inside the
                // try.
                System.Windows.Forms.Cursor.Current = Cursors.Default;
            }
        }

        public void Mnu_Undo_Click(Object eventSender, EventArgs eventArgs)
        {
            // Inside the grid editor, undo goes through Grd_Ctl with 90, the key code of Z,
            // matching this item's Ctrl+Z shortcut. Elsewhere Ctrl+Z is sent to the focused
            // control with SendKeys.
            if (this.ActiveControl.Name.ToUpper() == "TEXT2")
            {
                GridManager.Grd_Ctl(Grid1, Text2, 90, 2);
                return;
            }
            SendKeys.Send("^Z");
        }

        #endregion

        #region Text2 Events

        private void Text2_TextChanged(Object eventSender, EventArgs eventArgs)
        {
            // Each text change in the editor is passed to the grid helper.
            GridManager.Grd_Tbc(Grid1, Text2);
        }

        private void Text2_Enter(Object eventSender, EventArgs eventArgs)
        {
            // Editor focus is reported to the grid helper.
            GridManager.Grd_Fcs(Grid1, Text2);
        }

        private void Text2_KeyDown(Object eventSender, KeyEventArgs eventArgs)
        {
            int KeyCode = (int)eventArgs.KeyCode;
            // Key codes are handed over as ints, with Changes by ref.
            GridManager.Grt_Dwn(Grid1, Text2, KeyCode, ref Changes);
        }

        private void Text2_KeyPress(Object eventSender, KeyPressEventArgs eventArgs)
        {
            using (NorveTor.SQL.Connection partialConnection = DatabaseConnection.singleton.Database.CreateConnection())
            {
                int KeyAscii = eventArgs.KeyChar;
                int intRow = 0;
                int intCol = 0;
                int intWasCol = 0;
                int intDidComplete = 0;
                int intWasDidComplete = 0;

                // Enter is noted per column before Grd_Prt runs, because Grd_Prt can move the
                // current column; the tests below compare the column it moved from with the column
                // it landed on.
                if (KeyAscii == 13)
                {
                    switch (Grid1.Col)
                    {
                        case 3: // job account
                            intDidComplete = -1;
                            break;
                        case 5: // repaired equipment
                            intWasDidComplete = -1;
                            break;
                        case 11: // idle hours
                            intWasCol = -1;
                            break;
                    }
                }
                GridManager.Grd_Prt(partialConnection, Grid1, Text2, ref Changes, ref KeyAscii);
                // After Enter on job column 3, the repaired equipment column 5 is skipped when the
                // job is filled, since a line takes either a job or repaired equipment.
                if (intDidComplete == -1 && Grid1.Col == 5 && Grid1.get_TextMatrix(Grid1.Row, 3) != "")
                {
                    intCol = GridManager.Fnd_Nxt_Col(Grid1, 5);
                    Grid1.Col = intCol;
                    Grid1.MakeCellVisible();
                }
                // Skip to next column if repaired equipment was filled in
                if (intWasDidComplete == -1 && Grid1.Col == 5 && Grid1.get_TextMatrix(Grid1.Row, 5) != "")
                {
                    // After Enter on a filled repaired equipment column, the cursor moves to the
                    // next column after 5.
                    intCol = GridManager.Fnd_Nxt_Col(Grid1, 5);
                    Grid1.Col = intCol;
                    Grid1.MakeCellVisible();
                }
                // Finish up last column if not billable
                if (intWasCol == -1 && Grid1.Col == 13 && MBString.Str_Num_Val(Grid1.get_TextMatrix(Grid1.Row, 12)) == 7)
                {
                    // After Enter on idle hours with billing unit 7, billing columns 13-15 are
                    // skipped. The cursor goes to note column 16 if it is visible, otherwise to
                    // the first column of the next row, adding a row at the bottom. Example: Rows
                    // 21 and Row 20 give 20 < 21, so Rows becomes 22, TopRow moves down one and
                    // Row becomes 21.
                    if (Grid1.get_ColWidth(16) > 0)
                    {
                        Grid1.Col = 16;
                    }
                    else
                    {
                        intCol = GridManager.Fnd_Fst_Col(Grid1);
                        if (Grid1.Rows - 1 < Grid1.Row + 1)
                        {
                            intRow = Grid1.TopRow;
                            Grid1.Rows = Grid1.Rows + 1;
                            Grid1.TopRow = intRow + 1;
                            try
                            {
                                // Any exception from Grd_Ren on the new row is ignored, and
                                // navigation continues.
                                GridManager.Grd_Ren(Grid1, Grid1.Rows - 1);
                            }
                            catch 
                            { }
                            Grid1.Row = Grid1.Row + 1;
                        }
                        else
                        {
                            Grid1.Row = Grid1.Row + 1;
                        }
                        Grid1.Col = intCol;
                    }
                    Grid1.MakeCellVisible();
                }
                // A key code set to 0 by the helper means the key was consumed, so the event is
                // marked handled.
                if (KeyAscii == 0)
                {
                    eventArgs.Handled = true;
                }
                eventArgs.KeyChar = Convert.ToChar(KeyAscii);
            }
        }

        private void Text2_Leave(Object eventSender, EventArgs eventArgs)
        {

            // Since grid leave is dependent on the active form (the UI component or this code), make sure it is in fact this form before allowing it to fire
            if (Form.ActiveForm != null && this.Text == Form.ActiveForm.Text)
            {
                // Runs the same cell-leave logic as moving between grid cells, so unit type and
                // billing unit labels are applied when the editor loses focus.
                Grid1_LeaveCell(Grid1, eventArgs);
            }

            GridManager.Grt_Lfc(Text2, Grid1, Btn_Gtx[1]);

            // The editor is hidden after every leave, whether or not the cell-leave logic ran.
            Text2.Visible = false;
        }

        private void Text2_MouseDown(Object eventSender, MouseEventArgs eventArgs)
        {
            // MouseButtons Left 0x100000, Right 0x200000 and Middle 0x400000 divide to 1, 2 and 4.
            int Button = (int)eventArgs.Button / 0x100000;

            GridManager.Grt_Mse_Dwn(Button, this.Mnu_PopUp, Text2, Grid1, this, string.Empty, ref TextPop);
        }
        
        private void Frm8_4_Shown(object sender, EventArgs e)
        {
            // Applies the same width and title adjustment as Resize once the form is first shown.
            CompressTheForm();
            this.Text = FormManager.GetDynamicWindowTitle(this.formBasicCaption, this.Width, this.Font, this.ControlBox, this.MinimizeBox, this.MaximizeBox);

        }
        
        private void CompressTheForm()
        {
            // Example at display factor 1: a form width of 700 gives a difference of 32 and a box
            // width of 218. At 600 the box would be 118 but is held at its 150 minimum, and a
            // wider form is held at 250.
            int formWidthDifference = this.formDesignWidth - this.Width;
            // use the original form size to decide when to shrink. Once it's smaller than a certain level, shrink controls as well
            Text1[3].Width = this.textBoxDesignWidth - formWidthDifference;
        }
        
        #endregion

        #region Text1 Events

        private void Text1_Enter(Object eventSender, EventArgs eventArgs)
        {
            // Clearing LstFcs makes the next leave of this box run normally.
            LstFcs = 0;
            {
                ref var withBlock = ref Changes;
                VbxTextBox[] argIndex1 = Text1;
                object[] argIndex = Text1;
                // Array.IndexOf finds the sender's slot (1 to 3) in Text1, and that box is passed
                // to the helper with Changes by ref.
                FormManager.Frm_Txt_Gfc(ref withBlock, argIndex1[Array.IndexOf(argIndex, eventSender)]);
            }
        }

        private void Text1_KeyDown(Object eventSender, KeyEventArgs eventArgs)
        {
            
            int KeyCode = (int)eventArgs.KeyCode;
            // The modifier bits of KeyData divided by 0x10000 give Shift 1, Control 2 and Alt 4;
            // Ctrl+Shift gives 3.
            int Shift = (int)eventArgs.KeyData / 0x10000;
            // In security view every key except F7 is swallowed before the helper sees it.
            if (IsShowingSecurity && eventArgs.KeyCode != Keys.F7)
            {
                eventArgs.Handled = true;
                return;
            }
            LstFcs = 0;
            {
                VbxTextBox[] argIndex1 = Text1;
                object[] argIndex = Text1;
                FormManager.Frm_Key_Dwn(argIndex1[Array.IndexOf(argIndex, eventSender)], KeyCode, Shift, ref Changes);

                if (IsShowingSecurity)
                    FormManager.UpdateSecurityIndicator(argIndex1[Array.IndexOf(argIndex, eventSender)]);
            }
        }

        private void Text1_KeyPress(Object eventSender, KeyPressEventArgs eventArgs)
        {
            int KeyAscii = eventArgs.KeyChar;
            {
                ref int withBlock = ref Changes;
                VbxTextBox[] argIndex1 = Text1;
                object[] argIndex = Text1;
                // Frm_Txt_Lng may change or zero KeyAscii. Zero marks the key handled, and the
                // result is written back as KeyChar.
                FormManager.Frm_Txt_Lng(ref withBlock, ref KeyAscii, argIndex1[Array.IndexOf(argIndex, eventSender)]);
            }
            if (KeyAscii == 0)
            {
                eventArgs.Handled = true;
            }
            eventArgs.KeyChar = Convert.ToChar(KeyAscii);
        }

        private void Text1_Leave(Object eventSender, EventArgs eventArgs)
        {
            using (NorveTor.SQL.Connection partialConnection = DatabaseConnection.singleton.Database.CreateConnection())
            {
                // -1 means the pointer was over the lookup button; this leave is skipped once and
                // the flag reset.
                if (LstFcs == -1)
                {
                    LstFcs = 0;
                    return;
                }
                if (LstFcs == 0)
                {
                    VbxTextBox[] argIndex1 = Text1;
                    object[] argIndex = Text1;
                    FormManager.Frm_Txt_Lfc(argIndex1[Array.IndexOf(argIndex, eventSender)]);

                    // Set the Posting Period button if the Transaction Date text field was changed.
                    if (Form.ActiveForm != null)
                    {
                        // Runs only when this form is the active one, so switching to another
                        // window does not recompute the period.
                        if (Text1[Array.IndexOf(argIndex, eventSender)].FindForm().Text ==
                            Form.ActiveForm.Text)
                        {
                            // Only the transaction date box, slot 2, recalculates the posting
                            // period.
                            if (Array.IndexOf(argIndex, eventSender) == 2)
                            {
                                SetPeriodFromDate(partialConnection);
                            }
                        }
                    }
                }
            }
        }

        #endregion

        #region Button Events

        private void Btn_Wnd_Click(Object eventSender, EventArgs eventArgs)
        {
            VbxTextBox[] argIndex1 = Text1;
            object[] argIndex = Btn_Wnd;
            // The button's slot in Btn_Wnd selects the Text1 box with the same slot number.
            FormManager.Frm_Wnd_Clk(argIndex1[Array.IndexOf(argIndex, eventSender)], ref Changes);
        }

        private void Btn_Wnd_MouseEnter(Object eventSender, EventArgs eventArgs)
        {
            // Marks that focus is moving to the lookup button; see LstFcs.
            LstFcs = -1;
        }

        private void Btn_Wnd_MouseLeave(Object eventSender, EventArgs eventArgs)
        {
            // Clearing it restores normal leave handling once the pointer is off the button.
            LstFcs = 0;
        }

        #endregion

        #region Security

        private void AddMenuItemHandlers(ToolStripMenuItem menuItem)
        {
            // The F7 handler goes on the dropdown that holds a tagged leaf item. It recurses into
            // submenus. A dropdown with several tagged items gets the handler once.
            for (var i = 0; i < menuItem.DropDownItems.Count; i++)
            {
                if (!(menuItem.DropDownItems[i] is ToolStripSeparator) && menuItem.DropDownItems[i] is ToolStripMenuItem)
                {
                    if (((ToolStripMenuItem)menuItem.DropDownItems[i]).DropDownItems.Count > 0)
                    {
                        AddMenuItemHandlers((ToolStripMenuItem)menuItem.DropDownItems[i]);
                    }
                    else if (menuItem.DropDownItems[i].Tag != null)
                    {
                        // Need to do total work only if there is a tag for security
                        menuItem.DropDown.KeyDown -= DropDownItem_KeyDown;
                        menuItem.DropDown.KeyDown += DropDownItem_KeyDown;
                    }
                }
            }
        }

        /// <summary>
        /// Mirror of AddMenuItemHandlers, called from Frm8_4_Closed for each top-level menu.
        /// </summary>
        private void RemoveMenuItemHandlers(ToolStripMenuItem menuItem)
        {
            for (var i = 0; i < menuItem.DropDownItems.Count; i++)
            {
                if (!(menuItem.DropDownItems[i] is ToolStripSeparator) && menuItem.DropDownItems[i] is ToolStripMenuItem)
                {
                    if (((ToolStripMenuItem)menuItem.DropDownItems[i]).DropDownItems.Count > 0)
                    {
                        RemoveMenuItemHandlers((ToolStripMenuItem)menuItem.DropDownItems[i]);
                    }
                    else if (menuItem.DropDownItems[i].Tag != null)
                    {
                        menuItem.DropDown.KeyDown -= DropDownItem_KeyDown;
                    }
                }
            }
        }

        private void DropDownItem_KeyDown(object sender, KeyEventArgs e)
        {
            // Only F7 acts: it sets option security for the open dropdown and refreshes the
            // indicators when in security view.
            if (e.KeyCode != Keys.F7) { return; }
            var menu = (ToolStripDropDownMenu)sender;
            FormManager.SetOptionSecurity(menu);
            if (IsShowingSecurity)
                FormManager.UpdateSecurityIndicatorForMenuItem(this, menu);
        }

        private void Mnu_ViewSecurity_Click(object sender, EventArgs eventArgs)
        {
            // Checked already holds the new state. Turning the view on with unsaved changes offers
            // save, discard or cancel; cancelling, or a save that leaves Changes nonzero, unchecks
            // the item and stays in normal mode.
            if (Mnu_ViewSecurity.Checked)
            {
                if (Changes != 0)
                {
                    char bullet = Convert.ToChar(8226);
                    string warningMsg = "This record contains unsaved changes. Do you want to save these changes before viewing security?\n\n" +
                        "   " + bullet + " Click Yes to save your changes.\n" +
                        "   " + bullet + " Click No to discard your changes.\n" +
                        "   " + bullet + " Click Cancel to return to the record without viewing security.";
                    DialogResult msgResponse = (DialogResult)MBMessageBox.mbMsgBox(warningMsg, (int)MessageBoxButtons.YesNoCancel);

                    if (msgResponse == DialogResult.Yes)
                    {
                        Mnu_Save.PerformClick();
                        if (Changes != 0)
                        {
                            Mnu_ViewSecurity.Checked = false;
                            return;
                        }
                    }
                    else if (msgResponse == DialogResult.No)
                    {
                        // Changes is zeroed before New so the New handler does not prompt again
                        // and the edits are discarded.
                        Changes = 0;
                        Mnu_New.PerformClick();
                    }
                    else
                    {
                        Mnu_ViewSecurity.Checked = false;
                        return;
                    }
                }

                IsShowingSecurity = true;
                FormManager.SetSecurityIndicators(this, MainMenu1);
            }
            else
            {
                // Leaving the view clears the indicators and starts a new record through New, with
                // its usual save prompt.
                IsShowingSecurity = false;
                FormManager.ClearSecurityIndicators(this, MainMenu1);
                Mnu_New.PerformClick();
            }
        }

        private void Frm8_4_KeyPress(object sender, KeyPressEventArgs eventArgs)
        {
            // This caller always passes Keys.None as the key code, and the return value decides
            // whether the key press is marked handled.
            eventArgs.Handled = BlockKeyEntry(sender, (int)Keys.None, true);
        }

        private bool BlockKeyEntry(Object sender, int KeyAscii, bool showMessage)
        {
            // 118 is the value of Keys.F7; since Frm8_4_KeyPress passes Keys.None, that exemption
            // never applies to this caller.
            if (IsShowingSecurity && this.ActiveControl != Text1[0] && KeyAscii != 118) // Allow user to unselect the security checkbox to resume normal entry
            {
                // The message shows only when showMessage is true; Yes leaves security view
                // through PerformClick on the view item.
                if (showMessage && MBMessageBox.mbMsgBox("Reminder: Entry cannot be done while viewing security.\n\nDo you want to exit this mode and return to normal entry mode?", (int)MessageBoxButtons.YesNo) == (int)DialogResult.Yes)
                {
                    Mnu_ViewSecurity.PerformClick();
                }
                // true tells the caller to mark the key handled. Outside security view nothing is
                // blocked.
                return true;
            }
            return false;
        }

        #endregion

        #region Post period set code
        // Looks at the transaction data and sets the posting period accordingly
        private void SetPeriodFromDate(NorveTor.SQL.Connection connection)
        {
            // The posting period on the toolbar follows the current text of Text1[2], the
            // transaction date box.
            FormManager.SetPostingPeriodFromDate(connection, mbToolBar1, Text1[2].Text);
        }

        private void SetPeriodToCompanyDefault(NorveTor.SQL.Connection connection)
        {
            // Acts only when UsePeriodSetFromDate is on; otherwise the toolbar keeps the period it
            // already shows.
            if (GlobalConstants.UsePeriodSetFromDate)
	            mbToolBar1.SetPostingPeriodOnButton(ZalriRix.BusinessLogic.LedgerProps.DefaultPeriod, PeriodHelper.GetCurrentFiscalYear(connection));
        }

        #endregion
    }
}
