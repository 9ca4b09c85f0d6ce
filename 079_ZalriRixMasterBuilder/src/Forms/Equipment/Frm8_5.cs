/*
 * Lists equipment loan payments that are due and lets the user choose which to pay before opening
 * check printing. On load the form sets up the toolbar, menus and grid, then Red_Pmt reads the
 * eqpmnt table into five grid columns and Dsp_Ttl sums the payment and set-to-pay columns into the
 * footer boxes. The Pay and No Pay buttons copy or clear the set-to-pay amount across the selected
 * rows; Pay first checks the row's interest account through EquipmentInterestAccountIsInactive.
 * Mnu_Checks_Click checks permissions, the period, the ledger account and each row, then stores
 * report numbers and the toolbar period in shared globals and shows the ReportPrinting form
 * modally. A static default instance, the Changes counter and GlobalConstants fields carry state
 * between this form and the others.
 */
using NorveTor.Foundation;
using NorveTor.SecurityLayer;
using ZalriRix.BusinessLogic;
using ZalriRix.DataAccess;
using ZalriRix.DateUtilities;
using ZalriRix.HelpViewer;
using ZalriRix.Messaging;
using ZalriRix.NumberUtilities;
using ZalriRix.MasterBuilder;
using ZalriRix.MasterBuilder.AppInit;
using ZalriRix.MasterBuilder.CodePort;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.Forms.Common;
using ZalriRix.MasterBuilder.Posting;
using ZalriRix.MasterBuilder.Reporting.CodedReports;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.MasterBuilder.Properties;
using ZalriRix.MasterBuilder.UserMessages;
using NorveTor.SQL;
using NorveTor.SQL.Exceptions;
using ZalriRix.StringUtilities;
using ZalriRix.SystemSettings;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace ZalriRix.MasterBuilder.Forms.Equipment
{
	internal class Frm8_5 : VbxForm
	{		

		/// <summary>
		/// Edit counter passed by ref to FormManager.Frm_Frm_Lod and GridManager.Grd_Btn, and read
		/// by Frm_Ext_Msg on exit; Load resets it to 0 so loading is not counted as an edit.
		/// </summary>
		private int Changes;
		/// <summary>
		/// Set by ref in Grd_Mse_Dwn when the grid is right-clicked and read back by Grd_Pop_Fcs
		/// after a pop-up menu choice.
		/// </summary>
		private bool TextPop;
		/// <summary>
		/// Copy of GlobalConstants.PmChk taken at load; when it is 0, only a supervisor may print
		/// checks.
		/// </summary>
		private int FrmChk;
		/// <summary>
		/// Copy of GlobalConstants.PmPrd taken at load and written back to PmPrd before the period
		/// dialog opens, so that dialog starts from this form's period.
		/// </summary>
		private int FrmPrd;
        /// <summary>
        /// True only while InitializeComponent runs, so Resize events raised during layout skip
        /// grid work on controls that are not fully set up.
        /// </summary>
        private bool isInitializingComponent;
        /// <summary>
        /// Shared default instance, set by the constructor when DefInstance is creating it or when
        /// this type is the entry point's declaring type.
        /// </summary>
        private static Frm8_5 m_vb6FormDefInstance;
        /// <summary>
        /// True only while the DefInstance getter is constructing, so the constructor registers
        /// that new object as the default instance.
        /// </summary>
        private static bool m_InitializingDefInstance;
        string TblNme = string.Empty;
        /// <summary>
        /// Column list for the eqpmnt select in Red_Pmt; its order fixes which Arr index holds
        /// which field.
        /// </summary>
        string FldStr = string.Empty;
        /// <summary>
        /// Caption captured at load; the Resize and Shown handlers rebuild the window title from it
        /// so the title can change with width without losing the base text.
        /// </summary>
        string formBasicCaption = string.Empty;

        /// <summary>
        /// Context menu passed by ref to Grd_Mse_Dwn on every mouse-down; disposed when the form
        /// closes.
        /// </summary>
        ContextMenuStrip popup = new ContextMenuStrip();

        /// <summary>
        /// Controls handed to GridManager.Grd_Lfc when the grid loses focus; Load replaces this
        /// list with the two pay buttons.
        /// </summary>
        List<Control> otherGridControls = new List<Control>();

        private System.ComponentModel.IContainer components;
        public ToolTip ToolTip1;
        public ToolStripMenuItem Mnu_Checks;
        public ToolStripMenuItem Mnu_File;
        public ToolStripMenuItem Mnu_Period;
        public ToolStripMenuItem Mnu_Edit;
        public ToolStripMenuItem Mnu_DfltCstCde;
        public ToolStripMenuItem Mnu_Options;
        public ToolStripMenuItem Mnu_Context;
        public ToolStripMenuItem Mnu_Help;
        private ToolStripMenuItem _Mnu_Pop_0;
        public ToolStripMenuItem Mnu_PopUp;
        public MenuStrip MainMenu1;
        private Button _Btn_Gtx_1;
        public MBGrid Grid1;
        public VbxTextBox Text2;
        private Button _Btn_View_1;
        private Label _Label1_1;
        private Label _Label1_2;
        public VbxPanel Frame_Total;
        private Button _PayBtn_2;
        private Button _PayBtn_1;
        public VbxPanel Frame_GridBtn;
        public StatusStrip StatusBar1;
        private ToolStripStatusLabel StatuBar1;
        public VbxTextBox lbl_SetToPay;
        public VbxTextBox lbl_InvTtl;
        public MBToolBar mbToolBar1;
        private Panel pnlOptionButtons;
        private ToolStripSeparator toolStripSeparator1;
        public ToolStripMenuItem Mnu_Exit;
        private ToolStripStatusLabel toolStripStatusLabel_GridSum;
        private ToolStripMenuItem Mnu_View;
        private ToolStripMenuItem Mnu_ViewSecurity;

        /// <summary>
        /// Control arrays indexed from 1, with slot 0 left null; event handlers use Array.IndexOf
        /// on the sender to find which control raised the event.
        /// </summary>
        public Button[] Btn_Gtx = new Button[2];
        public Button[] Btn_View = new Button[2];
        public Label[] Label1 = new Label[3];

        public Frm8_5()
        {
            // The first instance built either through DefInstance or as the start-up form becomes
            // the shared instance; later constructions leave it unchanged.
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
                        // the start-up form's first instance becomes the default instance
                        if (Assembly.GetExecutingAssembly().EntryPoint.DeclaringType == this.GetType())
                        {
                            m_vb6FormDefInstance = this;
                        }
                    }
                    catch
                    {
                    }
                }
            }
            isInitializingComponent = true;
            InitializeComponent();
            isInitializingComponent = false;
            // The control arrays are filled only after InitializeComponent has created the
            // controls they refer to; Mnu_Pop and PayBtn are declared lower down, but their field
            // initializers have already run, so they exist here.
            InitializeLabel1();
            InitializeMnu_Pop();
            InitializeBtn_Gtx();
            InitializeBtn_View();
            InitializePayBtn();
        }

        [DebuggerNonUserCode]
        protected override void Dispose(bool Disposing)
        {
            // Disposes the designer container, which owns ToolTip1, before the base form releases
            // its controls.
            if (Disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(Disposing);
        }

        [DebuggerStepThrough]
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            StringFormat stringFormat1 = new StringFormat();
            StringFormat stringFormat2 = new StringFormat();
            this.ToolTip1 = new ToolTip(this.components);
            this._Btn_Gtx_1 = new Button();
            this._Btn_View_1 = new Button();
            this._PayBtn_2 = new Button();
            this._PayBtn_1 = new Button();
            this.MainMenu1 = new MenuStrip();
            this.Mnu_File = new ToolStripMenuItem();
            this.Mnu_Checks = new ToolStripMenuItem();
            this.toolStripSeparator1 = new ToolStripSeparator();
            this.Mnu_Exit = new ToolStripMenuItem();
            this.Mnu_Edit = new ToolStripMenuItem();
            this.Mnu_Period = new ToolStripMenuItem();
            this.Mnu_View = new ToolStripMenuItem();
            this.Mnu_ViewSecurity = new ToolStripMenuItem();
            this.Mnu_Options = new ToolStripMenuItem();
            this.Mnu_DfltCstCde = new ToolStripMenuItem();
            this.Mnu_Help = new ToolStripMenuItem();
            this.Mnu_Context = new ToolStripMenuItem();
            this.Mnu_PopUp = new ToolStripMenuItem();
            this._Mnu_Pop_0 = new ToolStripMenuItem();
            this.Grid1 = new MBGrid();
            this.Text2 = new VbxTextBox();
            this.Frame_Total = new VbxPanel();
            this.lbl_SetToPay = new VbxTextBox();
            this.lbl_InvTtl = new VbxTextBox();
            this._Label1_1 = new Label();
            this._Label1_2 = new Label();
            this.Frame_GridBtn = new VbxPanel();
            this.StatusBar1 = new StatusStrip();
            this.StatuBar1 = new ToolStripStatusLabel();
            this.toolStripStatusLabel_GridSum = new ToolStripStatusLabel();
            this.mbToolBar1 = new MBToolBar();
            this.pnlOptionButtons = new Panel();
            this.MainMenu1.SuspendLayout();
            this.Frame_Total.SuspendLayout();
            this.Frame_GridBtn.SuspendLayout();
            this.StatusBar1.SuspendLayout();
            this.pnlOptionButtons.SuspendLayout();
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
            this._Btn_Gtx_1.Image = Resources.Lookup;
            this._Btn_Gtx_1.Location = new Point(200, 127);
            this._Btn_Gtx_1.Name = "_Btn_Gtx_1";
            this._Btn_Gtx_1.RightToLeft = RightToLeft.No;
            this._Btn_Gtx_1.Size = new Size(17, 20);
            this._Btn_Gtx_1.TabIndex = 15;
            this._Btn_Gtx_1.TabStop = false;
            this.ToolTip1.SetToolTip(this._Btn_Gtx_1, "Display lookup window");
            this._Btn_Gtx_1.UseVisualStyleBackColor = false;
            this._Btn_Gtx_1.Visible = false;
            // 
            // _Btn_View_1
            // 
            this._Btn_View_1.BackColor = SystemColors.Control;
            this._Btn_View_1.Cursor = Cursors.Default;
            this._Btn_View_1.ForeColor = SystemColors.ControlText;
            this._Btn_View_1.Location = new Point(3, 3);
            this._Btn_View_1.Name = "_Btn_View_1";
            this._Btn_View_1.RightToLeft = RightToLeft.No;
            this._Btn_View_1.Size = new Size(90, 25);
            this._Btn_View_1.TabIndex = 13;
            this._Btn_View_1.TabStop = false;
            this._Btn_View_1.Text = "Drill Down";
            this.ToolTip1.SetToolTip(this._Btn_View_1, "Displays the selected record");
            this._Btn_View_1.UseVisualStyleBackColor = true;
            this._Btn_View_1.Click += new EventHandler(this.Btn_View_Click);
            // 
            // _PayBtn_2
            // 
            this._PayBtn_2.BackColor = SystemColors.Control;
            this._PayBtn_2.Cursor = Cursors.Default;
            this._PayBtn_2.ForeColor = SystemColors.ControlText;
            this._PayBtn_2.Location = new Point(84, 0);
            this._PayBtn_2.Name = "_PayBtn_2";
            this._PayBtn_2.RightToLeft = RightToLeft.No;
            this._PayBtn_2.Size = new Size(80, 25);
            this._PayBtn_2.TabIndex = 6;
            this._PayBtn_2.TabStop = false;
            this._PayBtn_2.Text = "No Pay";
            this.ToolTip1.SetToolTip(this._PayBtn_2, "Clear the grid");
            this._PayBtn_2.UseVisualStyleBackColor = true;
            this._PayBtn_2.Click += new EventHandler(this.PayBtn_Click);
            // 
            // _PayBtn_1
            // 
            this._PayBtn_1.BackColor = SystemColors.Control;
            this._PayBtn_1.Cursor = Cursors.Default;
            this._PayBtn_1.ForeColor = SystemColors.ControlText;
            this._PayBtn_1.Location = new Point(0, 0);
            this._PayBtn_1.Name = "_PayBtn_1";
            this._PayBtn_1.RightToLeft = RightToLeft.No;
            this._PayBtn_1.Size = new Size(80, 25);
            this._PayBtn_1.TabIndex = 5;
            this._PayBtn_1.TabStop = false;
            this._PayBtn_1.Text = "Pay";
            this.ToolTip1.SetToolTip(this._PayBtn_1, "Clear the grid");
            this._PayBtn_1.UseVisualStyleBackColor = true;
            this._PayBtn_1.Click += new EventHandler(this.PayBtn_Click);
            // 
            // MainMenu1
            // 
            this.MainMenu1.BackColor = SystemColors.MenuBar;
            this.MainMenu1.Items.AddRange(new ToolStripItem[] {
                this.Mnu_File,
                this.Mnu_Edit,
                this.Mnu_View,
                this.Mnu_Options,
                this.Mnu_Help,
                this.Mnu_PopUp});
            this.MainMenu1.Location = new Point(0, 0);
            this.MainMenu1.Name = "MainMenu1";
            this.MainMenu1.Size = new Size(708, 24);
            this.MainMenu1.TabIndex = 16;
            // 
            // Mnu_File
            // 
            this.Mnu_File.BackColor = SystemColors.Control;
            this.Mnu_File.DropDownItems.AddRange(new ToolStripItem[] {
                this.Mnu_Checks,
                this.toolStripSeparator1,
                this.Mnu_Exit});
            this.Mnu_File.ForeColor = SystemColors.ControlText;
            this.Mnu_File.Name = "Mnu_File";
            this.Mnu_File.Size = new Size(37, 20);
            this.Mnu_File.Text = "&File";
            // 
            // Mnu_Checks
            // 
            this.Mnu_Checks.Name = "Mnu_Checks";
            this.Mnu_Checks.ShortcutKeys = Keys.Control | Keys.P;
            this.Mnu_Checks.Size = new Size(181, 22);
            this.Mnu_Checks.Text = "&Print Checks";
            this.Mnu_Checks.Click += new EventHandler(this.Mnu_Checks_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new Size(178, 6);
            // 
            // Mnu_Exit
            // 
            this.Mnu_Exit.Name = "Mnu_Exit";
            this.Mnu_Exit.Size = new Size(181, 22);
            this.Mnu_Exit.Text = "E&xit";
            this.Mnu_Exit.Click += new EventHandler(this.Mnu_Exit_Click);
            // 
            // Mnu_Edit
            // 
            this.Mnu_Edit.BackColor = SystemColors.Control;
            this.Mnu_Edit.DropDownItems.AddRange(new ToolStripItem[] {
                this.Mnu_Period});
            this.Mnu_Edit.ForeColor = SystemColors.ControlText;
            this.Mnu_Edit.Name = "Mnu_Edit";
            this.Mnu_Edit.Size = new Size(39, 20);
            this.Mnu_Edit.Text = "&Edit";
            // 
            // Mnu_Period
            // 
            this.Mnu_Period.Name = "Mnu_Period";
            this.Mnu_Period.ShortcutKeys = Keys.Control | Keys.M;
            this.Mnu_Period.Size = new Size(153, 22);
            this.Mnu_Period.Text = "P&eriod";
            this.Mnu_Period.Click += new EventHandler(this.Mnu_Period_Click);
            // 
            // Mnu_View
            // 
            this.Mnu_View.DropDownItems.AddRange(new ToolStripItem[] {
                this.Mnu_ViewSecurity});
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
            this.Mnu_Options.DropDownItems.AddRange(new ToolStripItem[] {
                this.Mnu_DfltCstCde});
            this.Mnu_Options.ForeColor = SystemColors.ControlText;
            this.Mnu_Options.Name = "Mnu_Options";
            this.Mnu_Options.Size = new Size(61, 20);
            this.Mnu_Options.Text = "&Options";
            // 
            // Mnu_DfltCstCde
            // 
            this.Mnu_DfltCstCde.Name = "Mnu_DfltCstCde";
            this.Mnu_DfltCstCde.Size = new Size(170, 22);
            this.Mnu_DfltCstCde.Tag = "mscfld.85000a";
            this.Mnu_DfltCstCde.Text = "Default &Cost Code";
            this.Mnu_DfltCstCde.Click += new EventHandler(this.Mnu_DfltCstCde_Click);
            // 
            // Mnu_Help
            // 
            this.Mnu_Help.BackColor = SystemColors.Control;
            this.Mnu_Help.DropDownItems.AddRange(new ToolStripItem[] {
                this.Mnu_Context});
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
            this.Mnu_Context.Click += new EventHandler(this.Mnu_Context_Click);
            // 
            // Mnu_PopUp
            // 
            this.Mnu_PopUp.BackColor = SystemColors.Control;
            this.Mnu_PopUp.DropDownItems.AddRange(new ToolStripItem[] {
                this._Mnu_Pop_0});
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
            this.Grid1.Cols = 16;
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
            this.Grid1.Location = new Point(0, 88);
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
            this.Grid1.Size = new Size(708, 191);
            this.Grid1.SortColumn = 0;
            this.Grid1.SortOrder = SortOrder.None;
            this.Grid1.SuppressEnterCell = false;
            this.Grid1.SuppressLeaveCell = false;
            this.Grid1.SupressDefault = false;
            this.Grid1.TabIndex = 0;
            this.Grid1.Tag = "";
            this.Grid1.TextDefault = "";
            this.Grid1.TextDisplay = true;
            this.Grid1.TextOffset = 0;
            this.Grid1.TopRow = 1;
            this.Grid1.UserTag1 = "";
            this.Grid1.WordWrap = false;
            this.Grid1.ColResize += new MBGrid.ColResizeHandler(this.Grid1_ColResize);
            this.Grid1.DblClick += new MBGrid.DblClickHandler(this.Grid1_DblClick);
            this.Grid1.KeyPress += new KeyPressEventHandler(this.Grid1_KeyPressEvent);
            this.Grid1.ColumnHeaderDblClick += new MBGrid.ColumnHeaderDblClickHandler(this.Grid1_ColumnHeaderDblClick);
            this.Grid1.Leave += new EventHandler(this.Grid1_Leave);
            this.Grid1.Enter += new EventHandler(this.Grid1_Enter);
            this.Grid1.MouseDown += new MouseEventHandler(this.Grid1_MouseDownEvent);
            this.Grid1.LeaveCell += new MBGrid.LeaveCellHandler(this.Grid1_LeaveCell);
            this.Grid1.RowColChange += new MBGrid.RowColChangeHandler(this.Grid1_RowColChange);
            this.Grid1.Scroll += new ScrollEventHandler(this.Grid1_Scroll);
            this.Grid1.MultiCellSelectionChanged += new MBGrid.MultiCellSelectionChangedHandler(this.Grid1_MultiCellSelectionChanged);
            // 
            // Text2
            // 
            this.Text2.AcceptsReturn = true;
            this.Text2.BackColor = SystemColors.Window;
            this.Text2.Cursor = Cursors.IBeam;
            this.Text2.DataChanged = true;
            this.Text2.DataField = "";
            this.Text2.ForeColor = SystemColors.WindowText;
            this.Text2.HasChangeHistory = false;
            this.Text2.HasSecurity = false;
            this.Text2.HideCaret = false;
            this.Text2.IsGridTextBox = true;
            this.Text2.KillF7Default = false;
            this.Text2.Location = new Point(98, 127);
            this.Text2.MaxLength = 0;
            this.Text2.Name = "Text2";
            this.Text2.RightToLeft = RightToLeft.No;
            this.Text2.SelectTextOnEnter = true;
            this.Text2.Size = new Size(86, 23);
            this.Text2.SuppressMessages = false;
            this.Text2.SuppressSelectOnFocus = false;
            this.Text2.TabIndex = 14;
            this.Text2.Text = "Text2 - hidden";
            this.Text2.UnderlineColor = Color.Red;
            this.Text2.Visible = false;
            this.Text2.Leave += new EventHandler(this.Text2_Leave);
            // 
            // Frame_Total
            // 
            this.Frame_Total.BackColor = SystemColors.Control;
            this.Frame_Total.Controls.Add(this.lbl_SetToPay);
            this.Frame_Total.Controls.Add(this.lbl_InvTtl);
            this.Frame_Total.Controls.Add(this._Label1_1);
            this.Frame_Total.Controls.Add(this._Label1_2);
            this.Frame_Total.CurrentX = 0;
            this.Frame_Total.CurrentY = 0;
            this.Frame_Total.Cursor = Cursors.Default;
            this.Frame_Total.DataField = "";
            this.Frame_Total.Dock = DockStyle.Bottom;
            this.Frame_Total.DrawMode = 0;
            this.Frame_Total.DrawStyle = 0;
            this.Frame_Total.DrawWidth = 1;
            this.Frame_Total.FillColor = SystemColors.ControlText;
            this.Frame_Total.FillStyle = 0;
            this.Frame_Total.ForeColor = SystemColors.ControlText;
            this.Frame_Total.Location = new Point(0, 283);
            this.Frame_Total.MouseIcon = null;
            this.Frame_Total.Name = "Frame_Total";
            this.Frame_Total.PaintBackground = true;
            this.Frame_Total.Redraw = true;
            this.Frame_Total.RightToLeft = RightToLeft.No;
            this.Frame_Total.Size = new Size(708, 27);
            this.Frame_Total.TabIndex = 8;
            this.Frame_Total.Text = "Frame2";
            stringFormat1.Alignment = StringAlignment.Near;
            stringFormat1.FormatFlags = StringFormatFlags.FitBlackBox | StringFormatFlags.LineLimit | StringFormatFlags.NoClip;
            stringFormat1.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.None;
            stringFormat1.LineAlignment = StringAlignment.Near;
            stringFormat1.Trimming = StringTrimming.None;
            this.Frame_Total.TextWidthStringFormat = stringFormat1;
            // 
            // lbl_SetToPay
            // 
            this.lbl_SetToPay.BackColor = SystemColors.Window;
            this.lbl_SetToPay.Cursor = Cursors.Default;
            this.lbl_SetToPay.DataChanged = true;
            this.lbl_SetToPay.DataField = "";
            this.lbl_SetToPay.ForeColor = SystemColors.WindowText;
            this.lbl_SetToPay.HasChangeHistory = false;
            this.lbl_SetToPay.HasSecurity = false;
            this.lbl_SetToPay.HideCaret = false;
            this.lbl_SetToPay.IsGridTextBox = false;
            this.lbl_SetToPay.KillF7Default = false;
            this.lbl_SetToPay.Location = new Point(573, 0);
            this.lbl_SetToPay.Name = "lbl_SetToPay";
            this.lbl_SetToPay.ReadOnly = true;
            this.lbl_SetToPay.RightToLeft = RightToLeft.No;
            this.lbl_SetToPay.SelectTextOnEnter = true;
            this.lbl_SetToPay.Size = new Size(100, 23);
            this.lbl_SetToPay.SuppressMessages = false;
            this.lbl_SetToPay.SuppressSelectOnFocus = false;
            this.lbl_SetToPay.TabIndex = 9;
            this.lbl_SetToPay.TabStop = false;
            this.lbl_SetToPay.Tag = "ND";
            this.lbl_SetToPay.Text = "Set To Pay";
            this.lbl_SetToPay.TextAlign = HorizontalAlignment.Right;
            this.lbl_SetToPay.UnderlineColor = Color.Red;
            // 
            // lbl_InvTtl
            // 
            this.lbl_InvTtl.BackColor = SystemColors.Window;
            this.lbl_InvTtl.Cursor = Cursors.Default;
            this.lbl_InvTtl.DataChanged = true;
            this.lbl_InvTtl.DataField = "";
            this.lbl_InvTtl.ForeColor = SystemColors.WindowText;
            this.lbl_InvTtl.HasChangeHistory = false;
            this.lbl_InvTtl.HasSecurity = false;
            this.lbl_InvTtl.HideCaret = false;
            this.lbl_InvTtl.IsGridTextBox = false;
            this.lbl_InvTtl.KillF7Default = false;
            this.lbl_InvTtl.Location = new Point(380, 0);
            this.lbl_InvTtl.Name = "lbl_InvTtl";
            this.lbl_InvTtl.ReadOnly = true;
            this.lbl_InvTtl.RightToLeft = RightToLeft.No;
            this.lbl_InvTtl.SelectTextOnEnter = true;
            this.lbl_InvTtl.Size = new Size(100, 23);
            this.lbl_InvTtl.SuppressMessages = false;
            this.lbl_InvTtl.SuppressSelectOnFocus = false;
            this.lbl_InvTtl.TabIndex = 10;
            this.lbl_InvTtl.TabStop = false;
            this.lbl_InvTtl.Tag = "ND";
            this.lbl_InvTtl.Text = "Total Paymnt";
            this.lbl_InvTtl.TextAlign = HorizontalAlignment.Right;
            this.lbl_InvTtl.UnderlineColor = Color.Red;
            // 
            // _Label1_1
            // 
            this._Label1_1.BackColor = SystemColors.Control;
            this._Label1_1.Cursor = Cursors.Default;
            this._Label1_1.ForeColor = SystemColors.WindowText;
            this._Label1_1.Location = new Point(486, 3);
            this._Label1_1.Name = "_Label1_1";
            this._Label1_1.RightToLeft = RightToLeft.No;
            this._Label1_1.Size = new Size(85, 15);
            this._Label1_1.TabIndex = 12;
            this._Label1_1.Text = "Set to Pay";
            this._Label1_1.TextAlign = ContentAlignment.TopRight;
            // 
            // _Label1_2
            // 
            this._Label1_2.BackColor = SystemColors.Control;
            this._Label1_2.Cursor = Cursors.Default;
            this._Label1_2.ForeColor = SystemColors.WindowText;
            this._Label1_2.Location = new Point(278, 3);
            this._Label1_2.Name = "_Label1_2";
            this._Label1_2.RightToLeft = RightToLeft.No;
            this._Label1_2.Size = new Size(100, 15);
            this._Label1_2.TabIndex = 11;
            this._Label1_2.Text = "Total Payments";
            this._Label1_2.TextAlign = ContentAlignment.TopRight;
            // 
            // Frame_GridBtn
            // 
            this.Frame_GridBtn.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.Frame_GridBtn.BackColor = SystemColors.Control;
            this.Frame_GridBtn.Controls.Add(this._PayBtn_2);
            this.Frame_GridBtn.Controls.Add(this._PayBtn_1);
            this.Frame_GridBtn.CurrentX = 0;
            this.Frame_GridBtn.CurrentY = 0;
            this.Frame_GridBtn.Cursor = Cursors.Default;
            this.Frame_GridBtn.DataField = "";
            this.Frame_GridBtn.DrawMode = 0;
            this.Frame_GridBtn.DrawStyle = 0;
            this.Frame_GridBtn.DrawWidth = 1;
            this.Frame_GridBtn.FillColor = SystemColors.ControlText;
            this.Frame_GridBtn.FillStyle = 0;
            this.Frame_GridBtn.ForeColor = SystemColors.ControlText;
            this.Frame_GridBtn.Location = new Point(533, 60);
            this.Frame_GridBtn.MouseIcon = null;
            this.Frame_GridBtn.Name = "Frame_GridBtn";
            this.Frame_GridBtn.PaintBackground = true;
            this.Frame_GridBtn.Redraw = true;
            this.Frame_GridBtn.RightToLeft = RightToLeft.No;
            this.Frame_GridBtn.Size = new Size(175, 25);
            this.Frame_GridBtn.TabIndex = 1;
            this.Frame_GridBtn.Text = "Frame2";
            stringFormat2.Alignment = StringAlignment.Near;
            stringFormat2.FormatFlags = StringFormatFlags.FitBlackBox | StringFormatFlags.LineLimit | StringFormatFlags.NoClip;
            stringFormat2.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.None;
            stringFormat2.LineAlignment = StringAlignment.Near;
            stringFormat2.Trimming = StringTrimming.None;
            this.Frame_GridBtn.TextWidthStringFormat = stringFormat2;
            // 
            // StatusBar1
            // 
            this.StatusBar1.BackColor = SystemColors.MenuBar;
            this.StatusBar1.Items.AddRange(new ToolStripItem[] {
                this.StatuBar1,
                this.toolStripStatusLabel_GridSum});
            this.StatusBar1.Location = new Point(0, 338);
            this.StatusBar1.Name = "StatusBar1";
            this.StatusBar1.Size = new Size(708, 22);
            this.StatusBar1.SizingGrip = false;
            this.StatusBar1.TabIndex = 54;
            // 
            // StatuBar1
            // 
            this.StatuBar1.Name = "StatuBar1";
            this.StatuBar1.Size = new Size(637, 17);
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
            this.mbToolBar1.Size = new Size(708, 27);
            this.mbToolBar1.TabIndex = 55;
            this.mbToolBar1.TabStop = false;
            // 
            // pnlOptionButtons
            // 
            this.pnlOptionButtons.BackColor = SystemColors.MenuBar;
            this.pnlOptionButtons.Controls.Add(this._Btn_View_1);
            this.pnlOptionButtons.Dock = DockStyle.Bottom;
            this.pnlOptionButtons.Location = new Point(0, 310);
            this.pnlOptionButtons.Name = "pnlOptionButtons";
            this.pnlOptionButtons.Size = new Size(708, 28);
            this.pnlOptionButtons.TabIndex = 56;
            // 
            // Frm8_5
            // 
            this.BackColor = SystemColors.Control;
            this.ClientSize = new Size(708, 360);
            this.Controls.Add(this.Frame_Total);
            this.Controls.Add(this.pnlOptionButtons);
            this.Controls.Add(this._Btn_Gtx_1);
            this.Controls.Add(this.mbToolBar1);
            this.Controls.Add(this.StatusBar1);
            this.Controls.Add(this.Text2);
            this.Controls.Add(this.MainMenu1);
            this.Controls.Add(this.Frame_GridBtn);
            this.Controls.Add(this.Grid1);
            this.Cursor = Cursors.Default;
            this.Font = new Font("Segoe UI", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.HelpContextID = 1525;
            this.Icon = Resources.ProductIcon;
            this.Location = new Point(29, 124);
            this.MinimumSize = new Size(700, 298);
            this.Name = "Frm8_5";
            this.RightToLeft = RightToLeft.No;
            this.SizeGripStyle = SizeGripStyle.Hide;
            this.StartPosition = FormStartPosition.Manual;
            this.Tag = "Frm8_5";
            this.Text = "8-5 Equipment Payments";
            this.Closed += new EventHandler(this.Frm8_5_Closed);
            this.FormClosing += new FormClosingEventHandler(this.Frm8_5_FormClosing);
            this.Load += new EventHandler(this.Frm8_5_Load);
            this.Shown += new EventHandler(this.Frm8_5_Shown);
            this.Resize += new EventHandler(this.Frm8_5_Resize);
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

        private void InitializeLabel1()
        {
            this.Label1[1] = _Label1_1;
            this.Label1[2] = _Label1_2;
        }

        private void InitializeMnu_Pop()
        {
            this.Mnu_Pop[0] = _Mnu_Pop_0;
        }

        private void InitializeBtn_Gtx()
        {
            this.Btn_Gtx[1] = _Btn_Gtx_1;
        }

        private void InitializeBtn_View()
        {
            this.Btn_View[1] = _Btn_View_1;
        }

        private void InitializePayBtn()
        {
            // PayBtn[0] stays null, so Pay returns index 1 and No Pay returns index 2 in
            // PayBtn_Click.
            this.PayBtn[2] = _PayBtn_2;
            this.PayBtn[1] = _PayBtn_1;
        }

        /// <summary>
        /// Shared click handler for toolbar buttons. It casts the sender to ToolStripButton, which
        /// matches ConfigureToolBar attaching it only to ToolStripButton items. Names other than
        /// the two below only run Frm_Nxt_Tab.
        /// </summary>
        private void Btn_Cmd_Click(object eventSender, System.EventArgs eventArgs)
        {
            FormManager.Frm_Nxt_Tab(this);
            switch ((((ToolStripButton)eventSender).Name))
            {
                case "btnPeriod":
                    Mnu_Period_Click(Mnu_Period, eventArgs);
                    break;
                case "btnPrint":
                    Mnu_Checks_Click(Mnu_Checks, eventArgs);
                    break;
            }
        }

        /// <summary>
        /// Configure the toolbar, displaying only buttons relevant to this form and hiding unused buttons
        /// </summary>
        private void ConfigureToolBar()
        {
            // remove all unrelated buttons
            mbToolBar1.RemoveAllCommandButtonsExcept(new[] { "btnPrint" });

            // add required buttons
            mbToolBar1.AddCommandButton(MBToolBar.CommandButton.Period, "btnPrint", MBToolBar.InsertRelation.InsertBefore, true);

            // attach all-button click event handler
            foreach (ToolStripItem item in mbToolBar1.toolStrip_CommandButtons.Items)
                if (item is ToolStripButton)
                    item.Click += new EventHandler(Btn_Cmd_Click);


            // set period buttons
            using (Connection conn = DatabaseConnection.singleton.Database.CreateConnection())
            {
                // The period button shows the ledger default period with the current fiscal year;
                // the connection is opened only for this lookup.
                mbToolBar1.SetPostingPeriodOnButton(LedgerProps.DefaultPeriod, PeriodHelper.GetCurrentFiscalYear(conn));
            }
        }

		private void Btn_View_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			Mnu_DrillDwn_Click();
            // Array.IndexOf returns 1 for the only Drill Down button, the sole button stored in
            // Btn_View.
            int index = Array.IndexOf(Btn_View, eventSender);
            //BUG#64139 Danger Fix
            Btn_View[index].Enabled = false;
            //******************
            Btn_View[index].Enabled = true;
		}

		/// <summary>
		/// Setup order matters here: redraw stays off while the grid is built, the grid Tag field
		/// list is set before Frm_Frm_Lod, and Changes is cleared before Red_Pmt fills the grid.
		/// </summary>
		private void Frm8_5_Load(System.Object eventSender, System.EventArgs eventArgs)
		{
			string ArgVly = String.Empty;
			
			FrmChk = GlobalConstants.PmChk;
			FrmPrd = GlobalConstants.PmPrd;
			
            Grid1.Redraw = false;

			//Assign value to Grid1.Tag
			Grid1.Tag = "mscfld.eqpnum,mscfld.lender,mscfld.duedte,mscfld.paymnt,mscfld.setpay";
			ArgVly = "mscfld";
            formBasicCaption = this.Text;

            ConfigureToolBar();
            
            // set buttons to be disabled in set edit
            otherGridControls = new List<Control> { PayBtn[1], PayBtn[2] };

			FormManager.Frm_Frm_Lod(ref Changes, ArgVly, this);
			GridManager.Grd_Set_Edt(Grid1, "none");

            // remove security button debug control
            if ( ! Security.IsUserSupervisor(GlobalConstants.CurUsr) )
            {
                // The View menu holds the security toggle and is removed for non-supervisors
                // before the handler loop below, so that loop only sees the menus that remain.
                MainMenu1.Items.RemoveByKey("Mnu_View");
            }

            // add handlers for security drop-down
            foreach ( ToolStripMenuItem menuItem in MainMenu1.Items)
            {
                AddMenuItemHandlers(menuItem);
            }

			// Anything Frm_Frm_Lod put into Changes is discarded, so closing right after opening
			// does not prompt to save.
			Changes = 0;
			Grid1.Redraw = true;
			// Fills the grid and totals only after redraw is back on.
			Red_Pmt();
            
            //BR20491 Change Print Checks to Print Cheques on Special Check Edit
            if (GateKeeper.GetProductEdition() == ProductEdition.SpecialCheck)
            {
                // The special check edition relabels the same menu item; its shortcut and handler
                // are unchanged.
                Mnu_Checks.Text = "&Print Cheques";
            }
            //end change

            //Clear out the default "Grid" so it doesnt show on formload
            StatusBar1.Items[1].Text = string.Empty;

            //BR21288
            this.WindowState = FormManager.GetDefaultWindowState(this);
		}

		/// <summary>
		/// Builds one tab-separated line per loan, ends each line with a carriage return, then
		/// writes the whole block to the grid in one call. Columns are "recnum - name", "lender -
		/// vendor name", formatted next pay date, formatted payment, and the set-to-pay amount. The
		/// set-to-pay amount is filled only when today is on or after the due date. Example: a 250
		/// payment due yesterday ends with the formatted amount twice, while one due next week ends
		/// with the amount and an empty fifth column.
		/// </summary>
		public void Red_Pmt()
		{

			string AcctNum = String.Empty;
			decimal PayAmt = 0;

			string SupNum = String.Empty;
			string PaymnStr = String.Empty;
			string SQLStr = String.Empty;

            FldStr = "recnum,eqpnme,lender,nxtpay,paymnt";

            // Only loans with a next-pay date after the 1753 floor, a positive payment, a lender
            // and a loan type are listed, earliest due first.
            SQLStr = "Select " + FldStr + " From eqpmnt Where NxtPay > #01/01/1753# And PayMnt > 0  And Lender > 0 And LonTyp > 0 Order By eqpmnt.nxtpay";
			
			string[] Arr = new string[9];

            //BR23539
            var data = ZalriRix.DataAccess.MiddleMan_Extensions.ReadData(DatabaseConnection.singleton.Database,SQLStr);

            List<string> recordFields = data.GetFieldData();
            using (Connection conn = DatabaseConnection.singleton.Database.CreateConnection())
            {
                // *** get each field in each row and process
                foreach (string ctlSep in recordFields)
                {
                    // The array returned here is read from index 1, and indexes 1 to 5 follow
                    // FldStr order: recnum, eqpnme, lender, nxtpay, paymnt.
                    Arr = MBString.ConvertToStringArray(ctlSep);
                    PaymnStr = PaymnStr + Arr[1].Trim() + " - " + Arr[2].Trim() + "\t";
                    // The lender number is looked up in actpay to get the vendor name, one query
                    // per row over the shared connection.
                    SupNum = MiddleMan.GetField(conn, "actpay", "vndnme", Arr[3], "recnum");
                    PaymnStr = PaymnStr + Arr[3].Trim() + " - " + SupNum + "\t";
                    PaymnStr = PaymnStr + MBDate.FormatDate(Arr[4]) + "\t";
                    PayAmt = MBString.Str_Num_Val(Arr[5]);
                    AcctNum = MBString.Str_Fmt_Cur(PayAmt);
                    PaymnStr = PaymnStr + AcctNum + "\t";
                    // Dates are compared as numbers from Date2Num, so a payment due today counts
                    // as due.
                    if (MBDate.Date2Num(MBDate.CurDte()) >= MBDate.Date2Num(Arr[4]))
                    {
                        PaymnStr = PaymnStr + AcctNum;
                    }
                    PaymnStr += "\r";
                }
            }
            // When no rows qualify, PaymnStr is still empty here and Grd_Put receives an empty
            // block; Dsp_Ttl then recomputes the footer totals from whatever the grid holds.
            GridManager.Grd_Put(Grid1, 1, 0, 1, 0, PaymnStr);
            Dsp_Ttl();
        }

		/// <summary>
		/// Only user, Windows shutdown and Task Manager closes prompt about changes; other close
		/// reasons pass straight through.
		/// </summary>
		private void Frm8_5_FormClosing(System.Object eventSender, System.Windows.Forms.FormClosingEventArgs eventArgs)
		{
			System.Windows.Forms.CloseReason UnloadMode = eventArgs.CloseReason;

			if (((int) UnloadMode == (int) System.Windows.Forms.CloseReason.WindowsShutDown) || ((int) UnloadMode == (int) System.Windows.Forms.CloseReason.UserClosing) || ((int) UnloadMode == (int) System.Windows.Forms.CloseReason.TaskManagerClosing))
			{
				int AbortFlag = FormManager.Frm_Ext_Msg(Changes);
				switch(AbortFlag)
				{
					case MBMessageBox.IDCANCEL : 
						//Cancel pressed 
						eventArgs.Cancel = true; 
						break;
					case MBMessageBox.IDYES : 
						//Save, then abort if error during save 
						Mnu_Checks_Click(Mnu_Checks, eventArgs); 
						// After a Yes, the print path runs; if Changes is still nonzero
						// afterwards, the close is cancelled.
						if (Changes != 0)
						{
							eventArgs.Cancel = true;
						}
						break;
				}
			}
		}

        private void Frm8_5_Resize(System.Object eventSender, System.EventArgs eventArgs)
        {
            if (isInitializingComponent)
            {
                return;
            }

            // Redraw is switched off so that moving the lookup button and text box during a resize
            // does not repaint the grid several times.
            Grid1.Redraw = false; 

            GridManager.Grd_Scrl(Grid1, Btn_Gtx[1], Text2); 

            Grid1.Redraw = true;
            // The title is rebuilt from the stored caption for the new width.
            this.Text = FormManager.GetDynamicWindowTitle(formBasicCaption, this.Width, base.Font, this.ControlBox, this.MinimizeBox, this.MaximizeBox);
        }
		
		private void Grid1_ColResize(System.Object eventSender, System.EventArgs eventArgs)
		{
            GridManager.Grd_Col_Sze(Btn_Gtx[1], Grid1, Text2);
		}

        /// <summary>
        /// Sorts on the double-clicked header, then clears the multi-cell selection and repaints
        /// the headers, so the highlight and status sum do not refer to rows that have moved.
        /// </summary>
        private void Grid1_ColumnHeaderDblClick(System.Object eventSender, System.EventArgs eventArgs)
        {
            bool secView = false;
            GridManager.Grd_Srt(Grid1, false, ref secView);
            Grid1.ClearMultiSelect();
            Grid1.RepaintCurrentRowAndColumnHeaderCells();
        }

        private void Grid1_DblClick(System.Object eventSender, System.EventArgs eventArgs)
		{
			Mnu_DrillDwn_Click();
		}
		
		private void Grid1_Enter(System.Object eventSender, System.EventArgs eventArgs)
		{
			GridManager.Grd_Gfc(Grid1);
		}
		
		private void Grid1_KeyPressEvent(System.Object eventSender, System.Windows.Forms.KeyPressEventArgs eventArgs)
		{			
            // Test for ESCAPE and cancel it so combobox won't shift text
            if (eventArgs.KeyChar == (char) Keys.Escape)
            {
                // The key is replaced with 0 so the grid does not also handle Escape, and the form
                // goes through the normal exit prompt.
                eventArgs.KeyChar = (char) 0;
                System.EventArgs evArg = new System.EventArgs();
                Mnu_Exit_Click(Mnu_Exit, evArg);
            }
		}

        private void Grid1_LeaveCell(System.Object eventSender, System.EventArgs eventArgs)
        {
            GridManager.Grd_Lvc(Grid1);
        }

        private void Grid1_MouseDownEvent(System.Object eventSender, System.Windows.Forms.MouseEventArgs eventArgs)
		{
			// The pop-up menu, lookup button and hidden text box are passed so GridManager can
			// position or show them; TextPop and popup come back through ref.
			GridManager.Grd_Mse_Dwn(eventArgs.Button, ref Mnu_PopUp, Btn_Gtx[1], Grid1, Text2, this, "3,4,6,7,8,9,10,20,21,22", ref TextPop, new Point(eventArgs.X, eventArgs.Y), ref popup);
		}

		private void Grid1_MultiCellSelectionChanged(object Sender, EventArgs e)
		{
			// The second status label shows the sum of the selected cells and is updated on both
			// selection and row/column changes.
			StatusBar1.Items[1].Text = Grid1.GetTextForSumOfSelectedCells(true);
		}
		private void Grid1_RowColChange(System.Object eventSender, System.EventArgs eventArgs)
		{
            GridManager.Grd_Chg(Btn_Gtx[1], Text2, Grid1, true);

			StatusBar1.Items[1].Text = Grid1.GetTextForSumOfSelectedCells(true);
		}
		
		private void Grid1_Scroll(System.Object eventSender, System.Windows.Forms.ScrollEventArgs eventArgs)
		{
            GridManager.Grd_Scrl(Grid1, Btn_Gtx[1], Text2); 
		}

        private void Grid1_Leave(System.Object eventSender, System.EventArgs eventArgs)
        {
            GridManager.Grd_Lfc(Grid1, Text2, Btn_Gtx[1], otherGridControls);
        }

		private void Frm8_5_Closed(System.Object eventSender, System.EventArgs eventArgs)
		{
            foreach (ToolStripMenuItem menuItem in MainMenu1.Items)
            {
                RemoveMenuItemHandlers(menuItem);
            }

            popup.Dispose();

			FormManager.Frm_Unl_Glb(this);
		}

		/// <summary>
		/// Lazily creates a new form when none exists or the previous one was disposed. The flag
		/// around the constructor makes the new object register itself. mHasDefInstance marks it as
		/// the shared instance.
		/// </summary>
		public static Frm8_5 DefInstance
		{
			get
			{
				if (m_vb6FormDefInstance == null || m_vb6FormDefInstance.IsDisposed)
				{
					m_InitializingDefInstance = true;
					m_vb6FormDefInstance = new Frm8_5();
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
		/// <summary>
		/// Totals column 4 (payments) and column 5 (set to pay). A total whose absolute value is
		/// 0.004 or less leaves its box blank; for example, 0.003 shows blank and 0.01 shows a
		/// formatted amount.
		/// </summary>
		public void Dsp_Ttl()
		{		
			decimal TtlSetPay = 0;
			decimal TtlInv = 0;
			
			TtlInv = GridManager.Grd_Ttl(Grid1, 4);
			TtlSetPay = GridManager.Grd_Ttl(Grid1, 5);

			//Update both totals at once, eliminating any 'rounding' display errors
			if (Math.Abs(TtlInv) > 0.004M)
			{
				lbl_InvTtl.Text = MBString.Str_Fmt_Cur(TtlInv);
			}
			else
			{
				lbl_InvTtl.Text = "";
			}
			
			if (Math.Abs(TtlSetPay) > 0.004M)
			{
				lbl_SetToPay.Text = MBString.Str_Fmt_Cur(TtlSetPay);
			}
			else
			{
				lbl_SetToPay.Text = "";
			}
			
			return;
			
		}
		/// <summary>
		/// Runs a series of guards, each of which can stop printing: subscription, rights, archive
		/// period, the ledger loan account, then each grid row. Only after all of them pass does it
		/// set report globals and open ReportPrinting.
		/// </summary>
		public void Mnu_Checks_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			decimal IntAcc = 0;
			int AccTyp = 0;
			decimal IntBal = 0;
			string TmpStr = String.Empty;
			decimal Equipmn = 0;
			string MsgStr = String.Empty;
			
            //Check for information
			if (GlobalConstants.IsExpiredSubscription)
			{
				int RetVal = 0;
				// RetVal receives the standard message result but is not used; the method stops
				// either way.
				MessageStrings.Std_Msg((int) MessageStrings.Operation.MbMsg, ref RetVal); return;
			}

			if (!Security.IsCurrentUserSupervisor && FrmChk == 0)
			{
                //BR20491 change Cheques to Checks if special edition
                string ChequeCheck = "checks";
                if (GateKeeper.GetProductEdition() == ProductEdition.SpecialCheck)
                {
                    ChequeCheck = "cheques";
                }
                MBMessageBox.mbMsgBox("You have not been granted rights to print " + ChequeCheck + " in this company!");
                //end change

                return;
			}
			
			// A period number of 0 on the toolbar button means the archive period, and a true
			// result from the archive warning cancels printing.
			using (Connection conn = DatabaseConnection.singleton.Database.CreateConnection())
			{
				// if in archive period warn user
                //EN-3982 rev05 -11.21.2014
                if (MBString.Str_Num_Val(mbToolBar1.GetPeriodNumberFromButton().ToString()) == 0) { if (LedgerProcessor.Lgr_Archive_Warning()) return ; };
                //end change

                if (!MiddleMan.RecordExists(conn, "lgract", LedgerProps.LgrDed[7].ToString(), "recnum"))
				{
					// The account stored in LedgerProps.LgrDed[7] must exist in lgract before any
					// row is checked.
					MBMessageBox.mbMsgBox("The equipment loan account on ledger setup (Option 1-8) is not valid.");
					return;
				}
				
				// Walks every data row from 1 to Rows-1, skipping rows with an empty first column.
				for (int Cntr = 1; Cntr <= Grid1.Rows - 1; Cntr++)
				{
					if (Grid1.get_TextMatrix(Cntr, 1) != "")
					{																		
						Equipmn = MBString.Str_Num_Val(Grid1.get_TextMatrix(Cntr, 1));
                        // The three fields come back tab-separated, and each Str_Nxt_Str call
                        // takes the next one off TmpStr in the order intact, lontyp, lonend.
                        TmpStr = MiddleMan.GetField(conn, "Eqpmnt", "intact,lontyp,lonend", Equipmn.ToString(), "recnum");
						
						IntAcc = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref TmpStr, "\t"));
						AccTyp = (int) MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref TmpStr, "\t"));
						IntBal = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref TmpStr, "\t"));
						if (IntAcc == 0)
						{
							MBMessageBox.mbMsgBox("Missing interest expense account on equipment " + Grid1.get_TextMatrix(Cntr, 1));
							return;
						}
						// For loan types below 3, a nonzero set-to-pay amount above the lonend
						// value asks for confirmation. Example: lonend 400 and set-to-pay 500 on a
						// type 1 loan prompts, and answering No stops the whole print run, not
						// just that row.
						if (AccTyp < 3 && IntBal < MBString.Str_Num_Val(Grid1.get_TextMatrix(Cntr, 5)) && !((MBString.Str_Num_Val(Grid1.get_TextMatrix(Cntr, 5))) == 0))
						{
							if (MBMessageBox.mbMsgBox("Reminder: Payment for equipment " + Grid1.get_TextMatrix(Cntr, 1) + " exceeds the loan balance.\n\nDo you want to pay anyway?", (int) MessageBoxButtons.YesNo | (int) MessageBoxIcon.Question) != MBMessageBox.IDYES)
							{
								return;
							}
						}
					}
				}

				// The report menu numbers 8, 5, 0 and NoVarVal travel to the report form through
				// globals; the toolbar period and year are copied into EquipmentReports fields
				// before the form is shown.
				GlobalConstants.RptMn1 = 8;
				GlobalConstants.RptMn2 = 5;
				GlobalConstants.RptMn3 = 0;
				GlobalConstants.NoVarVal = -1;
				mbToolBar1.GetPeriodAndYearFromButton(out EquipmentReports.EqpPrd, out EquipmentReports.EqpPostingYear);
				FormManager.Frm_Shw_Frm(ReportPrinting.DefInstance, Convert.ToInt32(Modal));

			}
			
		}
		/// <summary>
		/// Any failure to create or show the help, not just a missing file, ends in the same
		/// message.
		/// </summary>
		public void Mnu_Context_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			try 
			{				
                using (HelpManager helpManager = new HelpManager(
                    HelpSystem.RalviZo,
                    GateKeeper.GetProductEdition()))
                {
                    helpManager.ShowHelp(this.HelpContextID);
                }
			}
			catch (Exception ex)
			{	
				MBMessageBox.mbMsgBox("Unable to locate help file");
				return;
			}
		}
		
		/// <summary>
		/// Asks for a default cost code through a modal dialog that returns its value in
		/// GlobalConstants.DlgRtn. "-1" cancels, and "0" keeps asking until a nonzero code or a
		/// cancel. The code is saved in MscTbl, keyed by the padded EqpPay name.
		/// </summary>
		public void Mnu_DfltCstCde_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
            //BR22530 use function to print message on locked hotfix menu
            if (((ToolStripMenuItem)eventSender).Tag != null)
                if (FormManager.FormActionRestrictedSecurity(((ToolStripMenuItem)eventSender).Tag.ToString()))
                    return;
            //end change
			string MsgStr = String.Empty;
			string CstCde = String.Empty;
			
			// DlgRtn is cleared before and after each dialog so a stale value from another dialog
			// is never read as this answer.
			GlobalConstants.DlgRtn = "";
			FormManager.Frm_Shw_Frm(EquipmentPaymentCostCode.DefInstance, ((int) FormShowConstants.Modal));
			CstCde = MBString.Str_Num_Val(GlobalConstants.DlgRtn).ToString();
			GlobalConstants.DlgRtn = "";
			
			if (CstCde == "-1")
			{
				return;
			}
			while (CstCde == "0")
			{
				MBMessageBox.mbMsgBox("Please re-enter the default Cost Code (assigned to Equipment Cost records.)");
				FormManager.Frm_Shw_Frm(EquipmentPaymentCostCode.DefInstance, ((int) FormShowConstants.Modal));
				CstCde = MBString.Str_Num_Val(GlobalConstants.DlgRtn).ToString();
				GlobalConstants.DlgRtn = "";
				
				if (CstCde == "-1")
				{
					return;
				}
			}
			
            // The key is "EqpPay" padded to 150 characters and upper-cased to match the dtanme
            // value used for the update.
            string fieldList = MBString.Str_Pad_Wrd("EqpPay", 150, false);
			using (Connection conn = DatabaseConnection.singleton.Database.CreateConnection())
			{
				try
				{

                    // The update is committed inside its own transaction; an SQLException shows a
                    // message and the method returns with nothing saved.
                    using (NorveTor.SQL.Transaction transaction = conn.BeginTransaction())
                    {
					    MiddleMan.IsUpdatedRecord(transaction, "MscTbl", "dtalin", CstCde, fieldList.ToUpper(), "dtanme");
                        transaction.Commit();
                    }
                    return;
				}
				catch (SQLException ex)
				{
					MessageStrings.ShowSQLErrorMessage(ex.Message); ; return;
				}
			}
		}
		
		/// <summary>
		/// Works only when one row is selected (Row equals RowSel). Column 2 opens the lender in
		/// actpay; any other column opens the equipment record in eqpmnt. A parsed value of 0 shows
		/// the matching not-found message.
		/// </summary>
		private void Mnu_DrillDwn_Click()
		{
			string DrlTyp = String.Empty;

			if (Grid1.Row != Grid1.RowSel)
			{
				return;
			}
			//If the user selected the vendor, drill down on that instead
			if (Grid1.Col == 2)
			{
				DrlTyp = MBString.Str_Num_Val(Grid1.get_TextMatrix(Grid1.Row, 2)).ToString();
			}
			else
			{
				DrlTyp = MBString.Str_Num_Val(Grid1.get_TextMatrix(Grid1.Row, 1)).ToString();
			}

			if (Double.Parse(DrlTyp) != 0)
			{
				if (Grid1.Col == 2)
				{
					// DlgTxt is cleared only for the payables drill, so an earlier value does not
					// reach that lookup.
					GlobalConstants.DlgTxt = "";
					GlobalConstants.DlgDrl = DrlTyp;
					FormManager.Frm_Shw_Tbl("actpay");
				}
				else
				{
					GlobalConstants.DlgDrl = DrlTyp;
					FormManager.Frm_Shw_Tbl("eqpmnt");
				}
			}
			else
			{
				if (Grid1.Col == 2)
				{
					MBMessageBox.mbMsgBox("Unable to locate matching record in Accounts Payable table.");
				}
				else
				{
					MBMessageBox.mbMsgBox("Unable to locate matching record in Equipment table.");
				}
			}
		}
		
		/// <summary>
		/// Cancel and Yes leave the form open; any other answer closes it, which then raises
		/// FormClosing.
		/// </summary>
		public void Mnu_Exit_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			int AbortFlag = 0;
			
			AbortFlag = FormManager.Frm_Ext_Msg(Changes);
			switch(AbortFlag)
			{
				case MBMessageBox.IDCANCEL : case MBMessageBox.IDYES : 
					break;
				default:
                    Close();
                    break;
			}
			
		}
		
		public void Mnu_Period_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			GlobalConstants.PmPrd = FrmPrd;
			FormManager.Frm_Act_Prd(this);
		}

		public ToolStripItem[] Mnu_Pop = new ToolStripItem[1];
		
		/// <summary>
		/// The index of the clicked pop-up item, 0 for the only item, selects the GridManager
		/// action, which may update Changes through ref.
		/// </summary>
		public void Mnu_Pop_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
            Grid1.Refresh();

			GridManager.Grd_Btn(Grid1, Array.IndexOf(Mnu_Pop, eventSender), ref Changes, Text2, Btn_Gtx[1]);

			GridManager.Grd_Pop_Fcs(TextPop, Text2, Grid1);
		}

        public Button[] PayBtn = new Button[3];
		/// <summary>
		/// The selection can run up or down, so each branch loops from the lower to the higher of
		/// Row and RowSel. Pay copies column 4 into column 5 for each row after the interest
		/// account check; No Pay clears column 5. Example: Row 5 and RowSel 3 take the second
		/// branch and visit rows 3, 4 and 5.
		/// </summary>
		private void PayBtn_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			int CntrRow = 0;
			int HldRow = 0;
			HldRow = Grid1.Row;
            int MyCtlIndex;
            object[] tmpArray ;
	
			if (Grid1.RowSel >= Grid1.Row)
			{
				using (Connection conn = DatabaseConnection.singleton.Database.CreateConnection())
				{
					for (CntrRow = Grid1.Row; CntrRow <= Grid1.RowSel; CntrRow++)
					{
                        tmpArray = PayBtn;                        
                        MyCtlIndex =Array.IndexOf(tmpArray, eventSender);
						if (MyCtlIndex == 1)
						{
                            // The first row that fails the check ends the whole click at once;
                            // rows already handled keep their new values.
                            if (EquipmentInterestAccountIsInactive(conn, CntrRow))
                            {
                                return;
                            }
                            else
                                Grid1.set_TextMatrix(CntrRow, 5, Grid1.get_TextMatrix(CntrRow, 4));
                        }
                        else if (MyCtlIndex == 2)
                        {							
							Grid1.set_TextMatrix(CntrRow, 5, "");
						}
					}
				}
				
			}
			else
			{
				using (Connection conn = DatabaseConnection.singleton.Database.CreateConnection())
				{
					for (CntrRow = Grid1.RowSel; CntrRow <= Grid1.Row; CntrRow++)
					{
                        tmpArray = PayBtn;                        
                        switch(Array.IndexOf(tmpArray, eventSender))
                        {
                            case 1:
                                if (EquipmentInterestAccountIsInactive(conn, CntrRow))
                                {
                                    return;
                                }
                                else
                                    Grid1.set_TextMatrix(CntrRow, 5, Grid1.get_TextMatrix(CntrRow, 4));
								
                                break;

                            case 2:                               
                                Grid1.set_TextMatrix(CntrRow, 5, "");
                                break;
                            
                        }								
					}
				}
			}
			
            // The cursor moves to the row below the original Row unless that row is the last one;
            // for example, with 21 rows and HldRow 20 it stays put.
            if (HldRow < Grid1.Rows - 1)
            {
                Grid1.Row = HldRow + 1;
            }

			Grid1.MakeCellVisible();
			// Errors from setting focus are ignored so the totals below are still refreshed.
			try
			{
				FormManager.Frm_Set_Fcs(Grid1);
			}
			catch
			{
			}
			
			Dsp_Ttl();
		}

        private void Frm8_5_Shown(object sender, EventArgs e)
        {
            this.Text = FormManager.GetDynamicWindowTitle(formBasicCaption, this.Width, base.Font, this.ControlBox, this.MinimizeBox, this.MaximizeBox); ;

        }

        private void Text2_Leave(System.Object eventSender, System.EventArgs eventArgs)
        {
            // The cell is committed only when the active form's caption matches this form's, so
            // losing focus to another window does not write the cell; the text box is hidden in
            // both cases.
            if (Form.ActiveForm != null && this.Text == Form.ActiveForm.Text)
            {
                //when a valid content is entered in the textbox, the content is automatically save to the
                // cell. no need to give this action to the GridManager.Grd_Lfc.
                Grid1_LeaveCell(Grid1, eventArgs);
            }
            GridManager.Grt_Lfc(Text2, Grid1, Btn_Gtx[1]);
            Text2.Visible = false;
        }

        /// <summary>
        /// Returns true when paying the row must be blocked and shows a message for each problem
        /// found, so one row can produce several messages. Fields are read in the order lontyp,
        /// intrte, lonend, intact, depmnt. An account with subact 2 also needs an active department
        /// in lgrsub matching both the department and the account.
        /// </summary>
        private bool EquipmentInterestAccountIsInactive(Connection connection, int row)
        {
            bool retVal = false;
            string SQLStr = MiddleMan.GetField(connection, "eqpmnt", "lontyp,intrte,lonend,intact,depmnt", MBString.Str_Num_Val(Grid1.get_TextMatrix(row, 1)).ToString(), "recnum");
            int AccTyp = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref SQLStr, "\t"));
            decimal IntBal = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref SQLStr, "\t"));
            decimal IntRte = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref SQLStr, "\t"));
            decimal IntAcc = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref SQLStr, "\t"));
            decimal IntDpt = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref SQLStr, "\t"));
            decimal IntAmt = 0;
            bool ckPoint = false;

            switch (AccTyp)
            {
                case 1:
                    // Types 1 and 2 check the account only when the computed interest is positive.
                    // Example: 6 and 10000 give 6 × 10000 / 1200 = 50.00, so the check runs.
                    IntAmt = IntBal * IntRte / 1200;
                    IntAmt = MBNumber.Rnd_Num(IntAmt, 2);
                    if (IntAmt > 0)
                        ckPoint = true;
                    break;
                case 2:
                    IntAmt = IntBal * IntRte / 1200;
                    IntAmt = MBNumber.Rnd_Num(IntAmt, 2);
                    if (IntAmt > 0)
                        ckPoint = true;
                    break;
                case 3:
                    // Type 3 always runs the account checks; any type other than 1, 2 or 3 skips
                    // them and returns false.
                    ckPoint = true;
                    break;
            }

            // An account number of 0 skips every check below.
            if (ckPoint && IntAcc > 0)
            {
                if (MiddleMan.RecordIsInactive(connection, "lgract", IntAcc.ToString(), "recnum"))
                {
                    MBMessageBox.mbMsgBox("Unable to pay. The designated Interest Expense account " + IntAcc.ToString() + " for equipment " + Grid1.get_TextMatrix(row, 1) + " on line# " + row.ToString() + " is inactive.");
                    retVal = true;
                }
                if (MBString.Str_Num_Val(MiddleMan.GetField(connection, "lgract", "subact", IntAcc.ToString(), "recnum")) == 2)
                {
                    if (IntDpt > 0)
                    {
                        Dictionary<string, string> searchCriteria = new Dictionary<string, string>();
                        searchCriteria.Add("recnum", IntDpt.ToString());
                        searchCriteria.Add("ctract", IntAcc.ToString());

                        if (!MiddleMan.RecordExists(connection, "lgrsub", searchCriteria))
                        {
                            MBMessageBox.mbMsgBox("Unable to pay. The designated Interest Expense account " + IntAcc.ToString() + " for equipment " + Grid1.get_TextMatrix(row, 1) + " on line# " + row.ToString() + " requires a valid Department.");
                            retVal = true;
                        }
                        else
                        {
                            if (MiddleMan.RecordIsInactive(connection, "lgrsub", searchCriteria))
                            {
                                MBMessageBox.mbMsgBox("Unable to pay. The Department designated for posting interest expenses for equipment " + Grid1.get_TextMatrix(row, 1) + " on line# " + row.ToString() + " is inactive.");
                                retVal = true;
                            }
                        }
                    }
                    else
                    {
                        MBMessageBox.mbMsgBox("Unable to pay. The equipment " + Grid1.get_TextMatrix(row, 1) + " on line# " + row.ToString() + " is missing a required Department.");
                        retVal = true;
                    }
                }
            }
            return retVal;
        }

        #region Security Methods

        /// <summary>
        /// Attaches security drop handlers to appropriate menu items
        /// </summary>
        /// <param name="menuItem"></param>
        private void AddMenuItemHandlers(ToolStripMenuItem menuItem)
        {
            // Only leaf items that have a Tag get F7 handling. The handler is attached to the
            // parent drop-down once, however many tagged items it holds.
            for (int i = 0; i < menuItem.DropDownItems.Count; i++)
            {
                if (!(menuItem.DropDownItems[i] is ToolStripSeparator))
                {
                    if (menuItem.DropDownItems[i] is ToolStripMenuItem)
                    {
                        // Menus that hold submenus are searched recursively, so tagged items at
                        // any depth get the handler.
                        if (((ToolStripMenuItem)menuItem.DropDownItems[i]).DropDownItems.Count > 0)
                        {
                            this.AddMenuItemHandlers((ToolStripMenuItem)menuItem.DropDownItems[i]);
                        }
                        else
                        {
                            // Only attach the handlers to the relevant menu items
                            if (menuItem.DropDownItems[i].Tag != null)
                            {
                                // Removing before adding leaves one subscription on the drop-down,
                                // even when several tagged items share it.
                                menuItem.DropDown.KeyDown -= new KeyEventHandler(DropDownItem_KeyDown);
                                menuItem.DropDown.KeyDown += new KeyEventHandler(DropDownItem_KeyDown);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Removes security drop handlers from appropriate menu items
        /// </summary>
        /// <param name="menuItem"></param>
        private void RemoveMenuItemHandlers(ToolStripMenuItem menuItem)
        {
            for (int i = 0; i < menuItem.DropDownItems.Count; i++)
            {
                if (!(menuItem.DropDownItems[i] is ToolStripSeparator))
                {
                    if (menuItem.DropDownItems[i] is ToolStripMenuItem)
                    {
                        if (((ToolStripMenuItem)menuItem.DropDownItems[i]).DropDownItems.Count > 0)
                        {
                            this.RemoveMenuItemHandlers((ToolStripMenuItem)menuItem.DropDownItems[i]);
                        }
                        else
                        {
                            // Only remove the handlers to the relevant menu items
                            if (menuItem.DropDownItems[i].Tag != null)
                            {
                                // Removing the handler where it is not attached does nothing, so
                                // no copy is left attached after the form closes.
                                menuItem.DropDown.KeyDown -= new KeyEventHandler(DropDownItem_KeyDown);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Handles the security drop for a given option menu 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DropDownItem_KeyDown(object sender, KeyEventArgs e)
        {
            // Drops security window for this menu option
            if (e.KeyCode == Keys.F7)
            {
                // The handler is attached to the drop-down and not to a single item, so the sender
                // is the whole drop-down menu passed on for option security.
                ToolStripDropDownMenu dropDown = (ToolStripDropDownMenu)sender;
                FormManager.SetOptionSecurity(dropDown);

                // The indicator is refreshed only while security view is on, which
                // Mnu_ViewSecurity_Click controls.
                if (IsShowingSecurity)
                {
                    FormManager.UpdateSecurityIndicatorForMenuItem(this, dropDown);
                }
            }
        }

        /// <summary>
        /// Displays or hide security indicators on all dynamically managed controls
        /// </summary>
        private void Mnu_ViewSecurity_Click(object sender, EventArgs eventArgs)
        {
            // CheckOnClick has already flipped Checked when Click fires, so Checked is the state
            // the user just chose.
            if (Mnu_ViewSecurity.Checked)
            {
                IsShowingSecurity = true;
                FormManager.SetSecurityIndicators(this, MainMenu1);
            }
            else
            {
                IsShowingSecurity = false;
                FormManager.ClearSecurityIndicators(this, MainMenu1);
            }
        }
        #endregion
    }
}
