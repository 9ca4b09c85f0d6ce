/*
 * Runs the 8-2 Equipment Costs window, a data-entry form over the eqpcst table in which each
 * record is one cost line for a piece of equipment, with employee and equipment detail groups. A
 * record number can come from the toolbar navigation buttons, the record-number box, Recall or a
 * drill-in number left in GlobalConstants.DlgDrl, and each of these paths ends in Dsp_Rcd. Dsp_Rcd
 * loads the row through DBFunctions and then decides which menus and buttons apply. Edits make the
 * shared Changes field non-zero, and any action that would leave the record first asks through
 * Frm_Ext_Msg. Mnu_Save_Click writes in one transaction and then clears the form through
 * Mnu_New_Click, so callers test Changes after a save to learn whether it failed. Field-history
 * viewing and security viewing are exclusive modes in which BlockKeyEntry and the key handlers
 * swallow normal input.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using NorveTor.SQL.Exceptions;
using ZalriRix.BusinessLogic;
using ZalriRix.DataAccess;
using ZalriRix.HelpViewer;
using ZalriRix.Messaging;
using ZalriRix.MasterBuilder.AppInit;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.Data;
using ZalriRix.MasterBuilder.Forms.Common;
using ZalriRix.MasterBuilder.Properties;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.MasterBuilder.Utilities;
using ZalriRix.MasterBuilder.UserMessages;
using static ZalriRix.ReportManager.ProgramAlertManager;
using ProgramAlertManager = ZalriRix.ReportManager.ProgramAlertManager;
using ZalriRix.StringUtilities;

namespace ZalriRix.MasterBuilder.Forms.Equipment
{
    /// <summary>
    /// Controls are reached through index arrays such as Text1 and Btn_View, which are filled after
    /// InitializeComponent. The handlers shared by a control family recover the index with
    /// Array.IndexOf on the sender, so the arrays must be filled before any event fires.
    /// </summary>
    internal class Frm8_2 : VbxForm
    {
        /// <summary>
        /// Holds the text that Mnu_Copy_Click gets from Frm_Cpy_Txt and that paste hands back to
        /// Frm_Pst_Txt; it stays empty until the first copy.
        /// </summary>
        private string CpyTxt = string.Empty;
        /// <summary>
        /// Table name for this form, set to "eqpcst" in Frm8_2_Load and passed to each navigation,
        /// count, display and save helper; it is empty before Load runs.
        /// </summary>
        private string ThsFle = string.Empty;
        /// <summary>
        /// Last-record marker passed by ref to the display, save, previous/next and Recall helpers,
        /// which keep it updated between calls.
        /// </summary>
        private string LstRcd = string.Empty;
        /// <summary>
        /// Default cost-code number read from the vendor's payable record when the vendor box is
        /// left on a new record. Text1_Enter uses it to pre-fill an empty cost-code box, and
        /// Dsp_Rcd and Mnu_New_Click clear it.
        /// </summary>
        private string VndCstCde = string.Empty;
        private string QryFil = string.Empty;
        /// <summary>
        /// Set to -1 while the mouse is over a toolbar command, lookup or list button, and back to
        /// 0 when it leaves. Text1_Leave skips field validation when it finds -1, so clicking one
        /// of those buttons does not run the leaving field's checks.
        /// </summary>
        private int LstFcs;
        /// <summary>
        /// Unsaved-edit flag: 0 means clean, and combo clicks and many helpers set it non-zero.
        /// Save callers read it afterwards, because a successful Mnu_Save_Click resets it to 0
        /// while every early return leaves it unchanged.
        /// </summary>
        private int Changes;
        /// <summary>
        /// Passed by ref to Dbs_Dsp_Rcd, which alone changes it here.
        /// </summary>
        private decimal PrvRcd;
        /// <summary>
        /// Permission values copied from GlobalConstants at Load. FrmVoid gates voiding for
        /// non-supervisors, FrmSave is checked by Sec_Msg on each save, and FrmPrd is written back
        /// to GlobalConstants.PmPrd before the period dialog opens.
        /// </summary>
        private int FrmVoid;
        private int FrmSave;
        private int FrmPrd;
        /// <summary>
        /// Caption saved at Load, before anything alters it, so Frm8_2_Shown can build the fitted
        /// window title from the plain text.
        /// </summary>
        private string formBasicCaption = String.Empty;

        /// <summary>
        /// Field-level change records for the shown record, filled by SetFieldHistoryIndicators and
        /// read by the F12 key handlers. It is replaced by a fresh empty list on New or when
        /// Dsp_Rcd gets a 0 result.
        /// </summary>
        private List<FieldChange> headerHistories = new List<FieldChange>();

        /// <summary>
        /// ProcessCmdKey records here, on each command key, whether the notes panel had focus.
        /// ImportantNotes_VisibleChanged uses it to move focus on only when the panel being hidden
        /// held focus.
        /// </summary>
        private bool focusOnImportantNotes;

        /// <summary>
        /// Passed by ref to DataControlHotKeyProcessor, which alone changes it here.
        /// </summary>
        private bool isDisplayingRecord;

        #region Default Instance
        private static Frm8_2 m_vb6FormDefInstance;
        private static bool m_InitializingDefInstance;
        /// <summary>
        /// Creates the shared instance lazily and creates a new one once the previous one is
        /// disposed. m_InitializingDefInstance is raised around the constructor so the constructor
        /// registers the new form itself, and mHasDefInstance marks the result as the shared one.
        /// </summary>
        public static Frm8_2 DefInstance
        {
            get
            {
                if (m_vb6FormDefInstance == null || m_vb6FormDefInstance.IsDisposed)
                {
                    m_InitializingDefInstance = true;
                    m_vb6FormDefInstance = new Frm8_2();
                    m_InitializingDefInstance = false;
                    m_vb6FormDefInstance.mHasDefInstance = true;
                }
                return m_vb6FormDefInstance;
            }
            set
            {
                // Setting null makes the next get build a fresh form.
                m_vb6FormDefInstance = value;
            }
        }
        #endregion

        #region Windows Form Designer generated code
        private System.ComponentModel.IContainer components;
        public ToolTip ToolTip1;
        public ToolStripMenuItem Mnu_New;
        public ToolStripMenuItem Mnu_Save;
        public ToolStripMenuItem Mnu_Recall;
        public ToolStripSeparator Mnu_FileSep;
        public ToolStripMenuItem Mnu_Find;
        public ToolStripMenuItem Mnu_Count;
        public ToolStripSeparator Mnu_FileSep2;
        public ToolStripMenuItem Mnu_Print;
        public ToolStripMenuItem Mnu_File;
        public ToolStripMenuItem Mnu_Delete;
        public ToolStripMenuItem Mnu_Copy;
        public ToolStripMenuItem Mnu_Paste;
        public ToolStripSeparator Mnu_EditSep;
        public ToolStripMenuItem Mnu_Notes;
        public ToolStripSeparator Mnu_EditSep2;
        public ToolStripMenuItem Mnu_Period;
        public ToolStripMenuItem Mnu_Undo;
        public ToolStripMenuItem Mnu_Edit;
        public ToolStripMenuItem Mnu_Source;
        public ToolStripMenuItem Mnu_Options;
        public ToolStripMenuItem Mnu_Context;
        public ToolStripMenuItem Mnu_Help;
        public MenuStrip MainMenu1;
        public System.Windows.Forms.Label[] Label1 = new System.Windows.Forms.Label[2];
        private VbxPictureBox _Btn_Find_0;
        private Button _Btn_View_0;
        private VbxTextBox _Text1_14;
        private VbxTextBox _Text1_21;
        public Button Cmb_Lst;
        public VbxComboBox Combo4;
        private VbxTextBox _Text1_10;
        private VbxTextBox _Text1_7;
        private VbxTextBox _Text1_39;
        private VbxTextBox _Text1_99;
        private VbxTextBox _Text1_19;
        private VbxTextBox _Text1_17;
        private VbxTextBox _Text1_8;
        private VbxTextBox _Text1_2;
        private VbxTextBox _Text1_3;
        private VbxTextBox _Text1_1;
        private VbxTextBox _Text1_4;
        private VbxTextBox _Text1_32;
        private Button _Btn_Wnd_0;
        private Button _Btn_Sht_0;
        private VbxTextBox _Text1_0;
        public StatusStrip StatusBar1;
        private ToolStripStatusLabel StatuBar1;
        private VbxPanel vbxPanel1;
        private GroupBox groupBox1;
        public VbxComboBox Combo2;
        public VbxComboBox Combo3;
        private VbxTextBox _Text1_23;
        private VbxTextBox _Text1_6;
        private GroupBox groupBox2;
        public VbxComboBox Combo5;
        private VbxTextBox _Text1_26;
        private VbxTextBox _Text1_38;
        private VbxTextBox _Text1_36;
        private VbxTextBox _Text1_15;
        public VbxPictureBox[] Btn_Find = new VbxPictureBox[1];
        public Button[] Btn_Sht = new Button[1];
        public Button[] Btn_View = new Button[1];
        public Button[] Btn_Wnd = new Button[1];
        /// <summary>
        /// One hundred slots, each indexed by the number in a _Text1_N name. Only the slots
        /// assigned in InitializeText1 are non-null, and the shared handlers look up their own
        /// index in this array.
        /// </summary>
        public VbxTextBox[] Text1 = new VbxTextBox[100];
        private ToolStripSeparator toolStripSeparator1;
        public ToolStripMenuItem Mnu_Exit;
        public System.Windows.Forms.Label[] Shape1 = new System.Windows.Forms.Label[2];
        public System.Windows.Forms.Label[] Shape2 = new System.Windows.Forms.Label[2];
        private Panel pnlOptionButtons;
        public MBToolBar mbToolBar1;
        private VbxTextBox _Text1_33;
        private VbxTextBox _Text1_5;
        private ToolStripMenuItem Mnu_View;
        private ToolStripMenuItem Mnu_ViewRecordHistory;
        private ToolStripMenuItem Mnu_ViewFieldHistory;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripMenuItem Mnu_ViewSecurity;
        public AlertNotes ImportantNotes;

        /// <summary>
        /// If no shared instance exists, the new form becomes it in two cases: when DefInstance is
        /// building it, or when this type declares the assembly's entry point. Any exception from
        /// that check is ignored.
        /// </summary>
        public Frm8_2()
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
                        // For the start-up form, the first instance created is the default instance.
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
            // Array filling must follow InitializeComponent, which creates the controls being
            // stored.
            InitializeComponent();
            InitializeLabel1();
            InitializeText1();
            InitializeBtn_Find();
            InitializeBtn_View();
            InitializeBtn_Sht();
            InitializeBtn_Wnd();
        }

        /// <summary>
        /// Disposes the designer container, which owns the tooltip, before the base form.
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
        /// Designer layout. Each field box is bound by DataField to a column, mostly in eqpcst, and
        /// routes TextChanged, Enter, KeyDown, KeyPress and Leave to the shared Text1 handlers. The
        /// hidden period and year boxes _Text1_5 and _Text1_33 get no handlers.
        /// </summary>
        [System.Diagnostics.DebuggerStepThrough]
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Drawing.StringFormat stringFormat1 = new System.Drawing.StringFormat();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Frm8_2));
            System.Drawing.StringFormat stringFormat2 = new System.Drawing.StringFormat();
            this.ToolTip1 = new ToolTip(this.components);
            this._Btn_Find_0 = new VbxPictureBox();
            this._Btn_View_0 = new Button();
            this.Cmb_Lst = new Button();
            this._Btn_Wnd_0 = new Button();
            this._Btn_Sht_0 = new Button();
            this.MainMenu1 = new MenuStrip();
            this.Mnu_File = new ToolStripMenuItem();
            this.Mnu_New = new ToolStripMenuItem();
            this.Mnu_Save = new ToolStripMenuItem();
            this.Mnu_Recall = new ToolStripMenuItem();
            this.Mnu_FileSep = new ToolStripSeparator();
            this.Mnu_Find = new ToolStripMenuItem();
            this.Mnu_Count = new ToolStripMenuItem();
            this.Mnu_FileSep2 = new ToolStripSeparator();
            this.Mnu_Print = new ToolStripMenuItem();
            this.toolStripSeparator1 = new ToolStripSeparator();
            this.Mnu_Exit = new ToolStripMenuItem();
            this.Mnu_Edit = new ToolStripMenuItem();
            this.Mnu_Delete = new ToolStripMenuItem();
            this.Mnu_Copy = new ToolStripMenuItem();
            this.Mnu_Paste = new ToolStripMenuItem();
            this.Mnu_EditSep = new ToolStripSeparator();
            this.Mnu_Notes = new ToolStripMenuItem();
            this.Mnu_EditSep2 = new ToolStripSeparator();
            this.Mnu_Period = new ToolStripMenuItem();
            this.Mnu_Undo = new ToolStripMenuItem();
            this.Mnu_View = new ToolStripMenuItem();
            this.Mnu_ViewRecordHistory = new ToolStripMenuItem();
            this.Mnu_ViewFieldHistory = new ToolStripMenuItem();
            this.toolStripSeparator2 = new ToolStripSeparator();
            this.Mnu_ViewSecurity = new ToolStripMenuItem();
            this.Mnu_Options = new ToolStripMenuItem();
            this.Mnu_Source = new ToolStripMenuItem();
            this.Mnu_Help = new ToolStripMenuItem();
            this.Mnu_Context = new ToolStripMenuItem();
            this._Text1_14 = new VbxTextBox();
            this._Text1_21 = new VbxTextBox();
            this.Combo4 = new VbxComboBox();
            this._Text1_10 = new VbxTextBox();
            this._Text1_7 = new VbxTextBox();
            this._Text1_39 = new VbxTextBox();
            this._Text1_99 = new VbxTextBox();
            this._Text1_19 = new VbxTextBox();
            this._Text1_17 = new VbxTextBox();
            this._Text1_8 = new VbxTextBox();
            this._Text1_2 = new VbxTextBox();
            this._Text1_3 = new VbxTextBox();
            this._Text1_1 = new VbxTextBox();
            this._Text1_4 = new VbxTextBox();
            this._Text1_32 = new VbxTextBox();
            this._Text1_0 = new VbxTextBox();
            this.StatusBar1 = new StatusStrip();
            this.StatuBar1 = new ToolStripStatusLabel();
            this.vbxPanel1 = new VbxPanel();
            this.groupBox1 = new GroupBox();
            this._Text1_23 = new VbxTextBox();
            this.Combo3 = new VbxComboBox();
            this.Combo2 = new VbxComboBox();
            this._Text1_6 = new VbxTextBox();
            this.groupBox2 = new GroupBox();
            this._Text1_26 = new VbxTextBox();
            this._Text1_15 = new VbxTextBox();
            this._Text1_36 = new VbxTextBox();
            this.Combo5 = new VbxComboBox();
            this._Text1_38 = new VbxTextBox();
            this.pnlOptionButtons = new Panel();
            this._Text1_33 = new VbxTextBox();
            this._Text1_5 = new VbxTextBox();
            this.mbToolBar1 = new MBToolBar();
            this.ImportantNotes = new AlertNotes();
            ((System.ComponentModel.ISupportInitialize)(this._Btn_Find_0)).BeginInit();
            this.MainMenu1.SuspendLayout();
            this.StatusBar1.SuspendLayout();
            this.vbxPanel1.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.pnlOptionButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // _Btn_Find_0
            // 
            this._Btn_Find_0.BackColor = System.Drawing.Color.FromArgb(255, 255, 128);
            this._Btn_Find_0.BorderStyle = BorderStyle.FixedSingle;
            this._Btn_Find_0.CurrentX = 0;
            this._Btn_Find_0.CurrentY = 0;
            this._Btn_Find_0.Cursor = Cursors.Default;
            this._Btn_Find_0.DataField = "";
            this._Btn_Find_0.DragIcon = null;
            this._Btn_Find_0.DrawMode = 0;
            this._Btn_Find_0.DrawStyle = 0;
            this._Btn_Find_0.DrawWidth = 1;
            this._Btn_Find_0.FillColor = System.Drawing.Color.Empty;
            this._Btn_Find_0.FillStyle = 0;
            this._Btn_Find_0.Location = new System.Drawing.Point(52, 79);
            this._Btn_Find_0.MouseIcon = null;
            this._Btn_Find_0.Name = "_Btn_Find_0";
            this._Btn_Find_0.Redraw = true;
            this._Btn_Find_0.RightToLeft = RightToLeft.No;
            this._Btn_Find_0.Size = new System.Drawing.Size(4, 20);
            this._Btn_Find_0.TabIndex = 55;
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
            // _Btn_View_0
            // 
            this._Btn_View_0.BackColor = System.Drawing.SystemColors.Control;
            this._Btn_View_0.Cursor = Cursors.Default;
            this._Btn_View_0.ForeColor = System.Drawing.SystemColors.ControlText;
            this._Btn_View_0.Location = new System.Drawing.Point(3, 3);
            this._Btn_View_0.Name = "_Btn_View_0";
            this._Btn_View_0.RightToLeft = RightToLeft.No;
            this._Btn_View_0.Size = new System.Drawing.Size(105, 25);
            this._Btn_View_0.TabIndex = 36;
            this._Btn_View_0.TabStop = false;
            this._Btn_View_0.Text = "Go to Source";
            this.ToolTip1.SetToolTip(this._Btn_View_0, "Opens the window of original entry");
            this._Btn_View_0.UseVisualStyleBackColor = true;
            this._Btn_View_0.Click += new System.EventHandler(this.Btn_View_Click);
            // 
            // Cmb_Lst
            // 
            this.Cmb_Lst.BackColor = System.Drawing.SystemColors.Control;
            this.Cmb_Lst.Cursor = Cursors.Default;
            this.Cmb_Lst.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
            this.Cmb_Lst.FlatAppearance.BorderSize = 0;
            this.Cmb_Lst.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.MenuBar;
            this.Cmb_Lst.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.MenuBar;
            this.Cmb_Lst.FlatStyle = FlatStyle.Flat;
            this.Cmb_Lst.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Cmb_Lst.Image = ((System.Drawing.Image)(resources.GetObject("Cmb_Lst.Image")));
            this.Cmb_Lst.Location = new System.Drawing.Point(712, 159);
            this.Cmb_Lst.Name = "Cmb_Lst";
            this.Cmb_Lst.RightToLeft = RightToLeft.No;
            this.Cmb_Lst.Size = new System.Drawing.Size(20, 23);
            this.Cmb_Lst.TabIndex = 34;
            this.Cmb_Lst.TabStop = false;
            this.ToolTip1.SetToolTip(this.Cmb_Lst, "View/Add records");
            this.Cmb_Lst.UseVisualStyleBackColor = false;
            this.Cmb_Lst.Click += new System.EventHandler(this.Cmb_Lst_Click);
            // 
            // _Btn_Wnd_0
            // 
            this._Btn_Wnd_0.BackColor = System.Drawing.SystemColors.Control;
            this._Btn_Wnd_0.Cursor = Cursors.Default;
            this._Btn_Wnd_0.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
            this._Btn_Wnd_0.FlatAppearance.BorderSize = 0;
            this._Btn_Wnd_0.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.MenuBar;
            this._Btn_Wnd_0.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.MenuBar;
            this._Btn_Wnd_0.FlatStyle = FlatStyle.Flat;
            this._Btn_Wnd_0.ForeColor = System.Drawing.SystemColors.ControlText;
            this._Btn_Wnd_0.Image = Resources.Lookup;
            this._Btn_Wnd_0.Location = new System.Drawing.Point(1, 80);
            this._Btn_Wnd_0.Name = "_Btn_Wnd_0";
            this._Btn_Wnd_0.RightToLeft = RightToLeft.No;
            this._Btn_Wnd_0.Size = new System.Drawing.Size(20, 23);
            this._Btn_Wnd_0.TabIndex = 29;
            this._Btn_Wnd_0.TabStop = false;
            this.ToolTip1.SetToolTip(this._Btn_Wnd_0, "Display lookup window");
            this._Btn_Wnd_0.UseVisualStyleBackColor = false;
            this._Btn_Wnd_0.Visible = false;
            this._Btn_Wnd_0.Click += new System.EventHandler(this.Btn_Wnd_Click);
            this._Btn_Wnd_0.MouseEnter += new System.EventHandler(this.Btn_Wnd_MouseEnter);
            this._Btn_Wnd_0.MouseLeave += new System.EventHandler(this.Btn_Wnd_MouseLeave);
            // 
            // _Btn_Sht_0
            // 
            this._Btn_Sht_0.BackColor = System.Drawing.SystemColors.Control;
            this._Btn_Sht_0.Cursor = Cursors.Default;
            this._Btn_Sht_0.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
            this._Btn_Sht_0.FlatAppearance.BorderSize = 0;
            this._Btn_Sht_0.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.MenuBar;
            this._Btn_Sht_0.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.MenuBar;
            this._Btn_Sht_0.FlatStyle = FlatStyle.Flat;
            this._Btn_Sht_0.ForeColor = System.Drawing.SystemColors.ControlText;
            this._Btn_Sht_0.Image = ((System.Drawing.Image)(resources.GetObject("_Btn_Sht_0.Image")));
            this._Btn_Sht_0.Location = new System.Drawing.Point(26, 79);
            this._Btn_Sht_0.Name = "_Btn_Sht_0";
            this._Btn_Sht_0.RightToLeft = RightToLeft.No;
            this._Btn_Sht_0.Size = new System.Drawing.Size(20, 23);
            this._Btn_Sht_0.TabIndex = 28;
            this._Btn_Sht_0.TabStop = false;
            this.ToolTip1.SetToolTip(this._Btn_Sht_0, "View/Add records");
            this._Btn_Sht_0.UseVisualStyleBackColor = false;
            this._Btn_Sht_0.Visible = false;
            this._Btn_Sht_0.Click += new System.EventHandler(this.Btn_Sht_Click);
            this._Btn_Sht_0.MouseEnter += new System.EventHandler(this.Btn_Sht_MouseEnter);
            this._Btn_Sht_0.MouseLeave += new System.EventHandler(this.Btn_Sht_MouseLeave);
            // 
            // MainMenu1
            // 
            this.MainMenu1.BackColor = System.Drawing.SystemColors.MenuBar;
            this.MainMenu1.Items.AddRange(new ToolStripItem[] {
            this.Mnu_File,
            this.Mnu_Edit,
            this.Mnu_View,
            this.Mnu_Options,
            this.Mnu_Help});
            this.MainMenu1.Location = new System.Drawing.Point(0, 0);
            this.MainMenu1.Name = "MainMenu1";
            this.MainMenu1.Size = new System.Drawing.Size(784, 24);
            this.MainMenu1.TabIndex = 60;
            // 
            // Mnu_File
            // 
            this.Mnu_File.BackColor = System.Drawing.SystemColors.Control;
            this.Mnu_File.DropDownItems.AddRange(new ToolStripItem[] {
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
            this.Mnu_New.ShortcutKeys = Keys.N | Keys.Control;
            this.Mnu_New.Size = new System.Drawing.Size(146, 22);
            this.Mnu_New.Text = "&New";
            this.Mnu_New.Click += new System.EventHandler(this.Mnu_New_Click);
            // 
            // Mnu_Save
            // 
            this.Mnu_Save.Name = "Mnu_Save";
            this.Mnu_Save.ShortcutKeys = Keys.S | Keys.Control;
            this.Mnu_Save.Size = new System.Drawing.Size(146, 22);
            this.Mnu_Save.Text = "&Save";
            this.Mnu_Save.Click += new System.EventHandler(this.Mnu_Save_Click);
            // 
            // Mnu_Recall
            // 
            this.Mnu_Recall.Name = "Mnu_Recall";
            this.Mnu_Recall.ShortcutKeys = Keys.R | Keys.Control;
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
            this.Mnu_Find.ShortcutKeys = Keys.F | Keys.Control;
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
            this.Mnu_Print.ShortcutKeys = Keys.P | Keys.Control;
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
            this.Mnu_Edit.DropDownItems.AddRange(new ToolStripItem[] {
            this.Mnu_Delete,
            this.Mnu_Copy,
            this.Mnu_Paste,
            this.Mnu_EditSep,
            this.Mnu_Notes,
            this.Mnu_EditSep2,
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
            this.Mnu_Delete.Text = "&Void Cost Record";
            this.Mnu_Delete.Click += new System.EventHandler(this.Mnu_Delete_Click);
            // 
            // Mnu_Copy
            // 
            this.Mnu_Copy.Name = "Mnu_Copy";
            this.Mnu_Copy.Size = new System.Drawing.Size(182, 22);
            this.Mnu_Copy.Text = "&Copy Cost Record";
            this.Mnu_Copy.Click += new System.EventHandler(this.Mnu_Copy_Click);
            // 
            // Mnu_Paste
            // 
            this.Mnu_Paste.Name = "Mnu_Paste";
            this.Mnu_Paste.Size = new System.Drawing.Size(182, 22);
            this.Mnu_Paste.Text = "&Paste Cost Record";
            this.Mnu_Paste.Click += new System.EventHandler(this.Mnu_Paste_Click);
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
            this.Mnu_Notes.Text = "Cost Record &Notes";
            this.Mnu_Notes.Click += new System.EventHandler(this.Mnu_Notes_Click);
            // 
            // Mnu_EditSep2
            // 
            this.Mnu_EditSep2.Name = "Mnu_EditSep2";
            this.Mnu_EditSep2.Size = new System.Drawing.Size(179, 6);
            // 
            // Mnu_Period
            // 
            this.Mnu_Period.Name = "Mnu_Period";
            this.Mnu_Period.ShortcutKeys = Keys.M | Keys.Control;
            this.Mnu_Period.Size = new System.Drawing.Size(182, 22);
            this.Mnu_Period.Text = "P&eriod";
            this.Mnu_Period.Click += new System.EventHandler(this.Mnu_Period_Click);
            // 
            // Mnu_Undo
            // 
            this.Mnu_Undo.Name = "Mnu_Undo";
            this.Mnu_Undo.ShortcutKeys = Keys.Z | Keys.Control;
            this.Mnu_Undo.Size = new System.Drawing.Size(182, 22);
            this.Mnu_Undo.Text = "&Undo Typing";
            this.Mnu_Undo.Click += new System.EventHandler(this.Mnu_Undo_Click);
            // 
            // Mnu_View
            // 
            this.Mnu_View.BackColor = System.Drawing.SystemColors.Control;
            this.Mnu_View.DropDownItems.AddRange(new ToolStripItem[] {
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
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(149, 6);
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
            this.Mnu_Options.DropDownItems.AddRange(new ToolStripItem[] {
            this.Mnu_Source});
            this.Mnu_Options.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Mnu_Options.Name = "Mnu_Options";
            this.Mnu_Options.Size = new System.Drawing.Size(61, 20);
            this.Mnu_Options.Tag = "NOTSECURE";
            this.Mnu_Options.Text = "&Options";
            // 
            // Mnu_Source
            // 
            this.Mnu_Source.Name = "Mnu_Source";
            this.Mnu_Source.ShortcutKeys = Keys.F1 | Keys.Control;
            this.Mnu_Source.Size = new System.Drawing.Size(188, 22);
            this.Mnu_Source.Tag = "NOTSECURE";
            this.Mnu_Source.Text = "&Go to Source";
            this.Mnu_Source.Click += new System.EventHandler(this.Mnu_Source_Click);
            // 
            // Mnu_Help
            // 
            this.Mnu_Help.BackColor = System.Drawing.SystemColors.Control;
            this.Mnu_Help.DropDownItems.AddRange(new ToolStripItem[] {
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
            this.Mnu_Context.ShortcutKeys = Keys.F1;
            this.Mnu_Context.Size = new System.Drawing.Size(195, 22);
            this.Mnu_Context.Text = "&About this Window";
            this.Mnu_Context.Click += new System.EventHandler(this.mnu_Context_Click);
            // 
            // _Text1_14
            // 
            this._Text1_14.AcceptsReturn = true;
            this._Text1_14.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_14.Cursor = Cursors.IBeam;
            this._Text1_14.DataChanged = true;
            this._Text1_14.DataField = "eqpcst.srcnum";
            this._Text1_14.Enabled = false;
            this._Text1_14.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_14.HasChangeHistory = false;
            this._Text1_14.HasSecurity = false;
            this._Text1_14.HideCaret = false;
            this._Text1_14.IsGridTextBox = false;
            this._Text1_14.KillF7Default = false;
            this._Text1_14.Location = new System.Drawing.Point(640, 0);
            this._Text1_14.MaxLength = 0;
            this._Text1_14.Name = "_Text1_14";
            this._Text1_14.RightToLeft = RightToLeft.No;
            this._Text1_14.SelectTextOnEnter = true;
            this._Text1_14.Size = new System.Drawing.Size(100, 23);
            this._Text1_14.SuppressMessages = false;
            this._Text1_14.SuppressSelectOnFocus = false;
            this._Text1_14.TabIndex = 35;
            this._Text1_14.TabStop = false;
            this._Text1_14.Tag = "";
            this._Text1_14.Text = "Source";
            this._Text1_14.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_14.TextChanged += new System.EventHandler(this.Text1_TextChanged);
            this._Text1_14.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_14.KeyDown += new KeyEventHandler(this.Text1_KeyDown);
            this._Text1_14.KeyPress += new KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_14.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // _Text1_21
            // 
            this._Text1_21.AcceptsReturn = true;
            this._Text1_21.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_21.Cursor = Cursors.IBeam;
            this._Text1_21.DataChanged = true;
            this._Text1_21.DataField = "eqpcst.status";
            this._Text1_21.Enabled = false;
            this._Text1_21.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_21.HasChangeHistory = false;
            this._Text1_21.HasSecurity = false;
            this._Text1_21.HideCaret = false;
            this._Text1_21.IsGridTextBox = false;
            this._Text1_21.KillF7Default = false;
            this._Text1_21.Location = new System.Drawing.Point(512, 60);
            this._Text1_21.MaxLength = 0;
            this._Text1_21.Name = "_Text1_21";
            this._Text1_21.RightToLeft = RightToLeft.No;
            this._Text1_21.SelectTextOnEnter = true;
            this._Text1_21.Size = new System.Drawing.Size(200, 23);
            this._Text1_21.SuppressMessages = false;
            this._Text1_21.SuppressSelectOnFocus = false;
            this._Text1_21.TabIndex = 6;
            this._Text1_21.TabStop = false;
            this._Text1_21.Tag = " ";
            this._Text1_21.Text = "Status";
            this._Text1_21.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_21.TextChanged += new System.EventHandler(this.Text1_TextChanged);
            this._Text1_21.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_21.KeyDown += new KeyEventHandler(this.Text1_KeyDown);
            this._Text1_21.KeyPress += new KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_21.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // Combo4
            // 
            this.Combo4.BackColor = System.Drawing.SystemColors.Window;
            this.Combo4.Cursor = Cursors.Default;
            this.Combo4.DataChanged = false;
            this.Combo4.DataField = "eqpcst.csttyp";
            this.Combo4.DropDownStyle = ComboBoxStyle.DropDownList;
            this.Combo4.DropDownStyleIsDropDown = false;
            this.Combo4.ForeColor = System.Drawing.SystemColors.WindowText;
            this.Combo4.HasChangeHistory = false;
            this.Combo4.HasSecurity = false;
            this.Combo4.Location = new System.Drawing.Point(512, 159);
            this.Combo4.Name = "Combo4";
            this.Combo4.RightToLeft = RightToLeft.No;
            this.Combo4.Size = new System.Drawing.Size(200, 23);
            this.Combo4.TabIndex = 8;
            this.Combo4.Tag = "";
            this.Combo4.SelectedIndexChanged += new System.EventHandler(this.Combo4_SelectedIndexChanged);
            this.Combo4.Click += new System.EventHandler(this.Combo4_Click);
            this.Combo4.Enter += new System.EventHandler(this.Combo4_Enter);
            this.Combo4.KeyDown += new KeyEventHandler(this.Combo4_KeyDown);
            this.Combo4.KeyPress += new KeyPressEventHandler(this.Combo4_KeyPress);
            // 
            // _Text1_10
            // 
            this._Text1_10.AcceptsReturn = true;
            this._Text1_10.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_10.Cursor = Cursors.IBeam;
            this._Text1_10.DataChanged = true;
            this._Text1_10.DataField = "eqpcst.usrnme";
            this._Text1_10.Enabled = false;
            this._Text1_10.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_10.HasChangeHistory = false;
            this._Text1_10.HasSecurity = false;
            this._Text1_10.HideCaret = false;
            this._Text1_10.IsGridTextBox = false;
            this._Text1_10.KillF7Default = false;
            this._Text1_10.Location = new System.Drawing.Point(270, 0);
            this._Text1_10.MaxLength = 0;
            this._Text1_10.Name = "_Text1_10";
            this._Text1_10.RightToLeft = RightToLeft.No;
            this._Text1_10.SelectTextOnEnter = true;
            this._Text1_10.Size = new System.Drawing.Size(100, 23);
            this._Text1_10.SuppressMessages = false;
            this._Text1_10.SuppressSelectOnFocus = false;
            this._Text1_10.TabIndex = 33;
            this._Text1_10.TabStop = false;
            this._Text1_10.Tag = "";
            this._Text1_10.Text = "User";
            this._Text1_10.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_10.TextChanged += new System.EventHandler(this.Text1_TextChanged);
            this._Text1_10.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_10.KeyDown += new KeyEventHandler(this.Text1_KeyDown);
            this._Text1_10.KeyPress += new KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_10.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // _Text1_7
            // 
            this._Text1_7.AcceptsReturn = true;
            this._Text1_7.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_7.Cursor = Cursors.IBeam;
            this._Text1_7.DataChanged = true;
            this._Text1_7.DataField = "eqpcst.eqpnum";
            this._Text1_7.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_7.HasChangeHistory = false;
            this._Text1_7.HasSecurity = false;
            this._Text1_7.HideCaret = false;
            this._Text1_7.IsGridTextBox = false;
            this._Text1_7.KillF7Default = false;
            this._Text1_7.Location = new System.Drawing.Point(129, 60);
            this._Text1_7.MaxLength = 0;
            this._Text1_7.Name = "_Text1_7";
            this._Text1_7.RightToLeft = RightToLeft.No;
            this._Text1_7.SelectTextOnEnter = true;
            this._Text1_7.Size = new System.Drawing.Size(200, 23);
            this._Text1_7.SuppressMessages = false;
            this._Text1_7.SuppressSelectOnFocus = false;
            this._Text1_7.TabIndex = 1;
            this._Text1_7.Tag = " ";
            this._Text1_7.Text = "Equipment#";
            this._Text1_7.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_7.TextChanged += new System.EventHandler(this.Text1_TextChanged);
            this._Text1_7.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_7.KeyDown += new KeyEventHandler(this.Text1_KeyDown);
            this._Text1_7.KeyPress += new KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_7.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // _Text1_39
            // 
            this._Text1_39.AcceptsReturn = true;
            this._Text1_39.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_39.Cursor = Cursors.IBeam;
            this._Text1_39.DataChanged = true;
            this._Text1_39.DataField = "eqpcst.cstcde";
            this._Text1_39.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_39.HasChangeHistory = false;
            this._Text1_39.HasSecurity = false;
            this._Text1_39.HideCaret = false;
            this._Text1_39.IsGridTextBox = false;
            this._Text1_39.KillF7Default = false;
            this._Text1_39.Location = new System.Drawing.Point(512, 132);
            this._Text1_39.MaxLength = 0;
            this._Text1_39.Name = "_Text1_39";
            this._Text1_39.RightToLeft = RightToLeft.No;
            this._Text1_39.SelectTextOnEnter = true;
            this._Text1_39.Size = new System.Drawing.Size(200, 23);
            this._Text1_39.SuppressMessages = false;
            this._Text1_39.SuppressSelectOnFocus = false;
            this._Text1_39.TabIndex = 7;
            this._Text1_39.Tag = " ";
            this._Text1_39.Text = "Cost Code";
            this._Text1_39.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_39.TextChanged += new System.EventHandler(this.Text1_TextChanged);
            this._Text1_39.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_39.KeyDown += new KeyEventHandler(this.Text1_KeyDown);
            this._Text1_39.KeyPress += new KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_39.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // _Text1_99
            // 
            this._Text1_99.AcceptsReturn = true;
            this._Text1_99.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_99.Cursor = Cursors.IBeam;
            this._Text1_99.DataChanged = true;
            this._Text1_99.DataField = "eqpcst.ntetxt";
            this._Text1_99.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_99.HasChangeHistory = false;
            this._Text1_99.HasSecurity = false;
            this._Text1_99.HideCaret = false;
            this._Text1_99.IsGridTextBox = false;
            this._Text1_99.KillF7Default = false;
            this._Text1_99.Location = new System.Drawing.Point(6, 148);
            this._Text1_99.MaxLength = 0;
            this._Text1_99.Multiline = true;
            this._Text1_99.Name = "_Text1_99";
            this._Text1_99.RightToLeft = RightToLeft.No;
            this._Text1_99.SelectTextOnEnter = true;
            this._Text1_99.Size = new System.Drawing.Size(45, 16);
            this._Text1_99.SuppressMessages = false;
            this._Text1_99.SuppressSelectOnFocus = false;
            this._Text1_99.TabIndex = 32;
            this._Text1_99.Tag = "ND";
            this._Text1_99.Text = "Notes (Invisible)";
            this._Text1_99.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_99.Visible = false;
            this._Text1_99.TextChanged += new System.EventHandler(this.Text1_TextChanged);
            this._Text1_99.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_99.KeyDown += new KeyEventHandler(this.Text1_KeyDown);
            this._Text1_99.KeyPress += new KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_99.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // _Text1_19
            // 
            this._Text1_19.AcceptsReturn = true;
            this._Text1_19.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_19.Cursor = Cursors.IBeam;
            this._Text1_19.DataChanged = true;
            this._Text1_19.DataField = "eqpcst.lgrrec";
            this._Text1_19.Enabled = false;
            this._Text1_19.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_19.HasChangeHistory = false;
            this._Text1_19.HasSecurity = false;
            this._Text1_19.HideCaret = false;
            this._Text1_19.IsGridTextBox = false;
            this._Text1_19.KillF7Default = false;
            this._Text1_19.Location = new System.Drawing.Point(640, 27);
            this._Text1_19.MaxLength = 0;
            this._Text1_19.Name = "_Text1_19";
            this._Text1_19.RightToLeft = RightToLeft.No;
            this._Text1_19.SelectTextOnEnter = true;
            this._Text1_19.Size = new System.Drawing.Size(100, 23);
            this._Text1_19.SuppressMessages = false;
            this._Text1_19.SuppressSelectOnFocus = false;
            this._Text1_19.TabIndex = 21;
            this._Text1_19.TabStop = false;
            this._Text1_19.Tag = "";
            this._Text1_19.Text = "Ledger Rec#";
            this._Text1_19.TextAlign = HorizontalAlignment.Right;
            this._Text1_19.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_19.TextChanged += new System.EventHandler(this.Text1_TextChanged);
            this._Text1_19.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_19.KeyDown += new KeyEventHandler(this.Text1_KeyDown);
            this._Text1_19.KeyPress += new KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_19.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // _Text1_17
            // 
            this._Text1_17.AcceptsReturn = true;
            this._Text1_17.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_17.Cursor = Cursors.IBeam;
            this._Text1_17.DataChanged = true;
            this._Text1_17.DataField = "eqpcst.cstamt";
            this._Text1_17.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_17.HasChangeHistory = false;
            this._Text1_17.HasSecurity = false;
            this._Text1_17.HideCaret = false;
            this._Text1_17.IsGridTextBox = false;
            this._Text1_17.KillF7Default = false;
            this._Text1_17.Location = new System.Drawing.Point(512, 187);
            this._Text1_17.MaxLength = 0;
            this._Text1_17.Name = "_Text1_17";
            this._Text1_17.RightToLeft = RightToLeft.No;
            this._Text1_17.SelectTextOnEnter = true;
            this._Text1_17.Size = new System.Drawing.Size(200, 23);
            this._Text1_17.SuppressMessages = false;
            this._Text1_17.SuppressSelectOnFocus = false;
            this._Text1_17.TabIndex = 9;
            this._Text1_17.Tag = " ";
            this._Text1_17.Text = "Cost Amount";
            this._Text1_17.TextAlign = HorizontalAlignment.Right;
            this._Text1_17.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_17.TextChanged += new System.EventHandler(this.Text1_TextChanged);
            this._Text1_17.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_17.KeyDown += new KeyEventHandler(this.Text1_KeyDown);
            this._Text1_17.KeyPress += new KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_17.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // _Text1_8
            // 
            this._Text1_8.AcceptsReturn = true;
            this._Text1_8.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_8.Cursor = Cursors.IBeam;
            this._Text1_8.DataChanged = true;
            this._Text1_8.DataField = "eqpcst.vndnum";
            this._Text1_8.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_8.HasChangeHistory = false;
            this._Text1_8.HasSecurity = false;
            this._Text1_8.HideCaret = false;
            this._Text1_8.IsGridTextBox = false;
            this._Text1_8.KillF7Default = false;
            this._Text1_8.Location = new System.Drawing.Point(129, 187);
            this._Text1_8.MaxLength = 0;
            this._Text1_8.Name = "_Text1_8";
            this._Text1_8.RightToLeft = RightToLeft.No;
            this._Text1_8.SelectTextOnEnter = true;
            this._Text1_8.Size = new System.Drawing.Size(200, 23);
            this._Text1_8.SuppressMessages = false;
            this._Text1_8.SuppressSelectOnFocus = false;
            this._Text1_8.TabIndex = 5;
            this._Text1_8.Tag = " ";
            this._Text1_8.Text = "Vendor";
            this._Text1_8.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_8.TextChanged += new System.EventHandler(this.Text1_TextChanged);
            this._Text1_8.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_8.KeyDown += new KeyEventHandler(this.Text1_KeyDown);
            this._Text1_8.KeyPress += new KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_8.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // _Text1_2
            // 
            this._Text1_2.AcceptsReturn = true;
            this._Text1_2.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_2.Cursor = Cursors.IBeam;
            this._Text1_2.DataChanged = true;
            this._Text1_2.DataField = "eqpcst.trndte";
            this._Text1_2.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_2.HasChangeHistory = false;
            this._Text1_2.HasSecurity = false;
            this._Text1_2.HideCaret = false;
            this._Text1_2.IsGridTextBox = false;
            this._Text1_2.KillF7Default = false;
            this._Text1_2.Location = new System.Drawing.Point(129, 96);
            this._Text1_2.MaxLength = 0;
            this._Text1_2.Name = "_Text1_2";
            this._Text1_2.RightToLeft = RightToLeft.No;
            this._Text1_2.SelectTextOnEnter = true;
            this._Text1_2.Size = new System.Drawing.Size(200, 23);
            this._Text1_2.SuppressMessages = false;
            this._Text1_2.SuppressSelectOnFocus = false;
            this._Text1_2.TabIndex = 2;
            this._Text1_2.Tag = " ";
            this._Text1_2.Text = "Date";
            this._Text1_2.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_2.TextChanged += new System.EventHandler(this.Text1_TextChanged);
            this._Text1_2.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_2.KeyDown += new KeyEventHandler(this.Text1_KeyDown);
            this._Text1_2.KeyPress += new KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_2.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // _Text1_3
            // 
            this._Text1_3.AcceptsReturn = true;
            this._Text1_3.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_3.Cursor = Cursors.IBeam;
            this._Text1_3.DataChanged = true;
            this._Text1_3.DataField = "eqpcst.dscrpt";
            this._Text1_3.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_3.HasChangeHistory = false;
            this._Text1_3.HasSecurity = false;
            this._Text1_3.HideCaret = false;
            this._Text1_3.IsGridTextBox = false;
            this._Text1_3.KillF7Default = false;
            this._Text1_3.Location = new System.Drawing.Point(129, 123);
            this._Text1_3.MaxLength = 0;
            this._Text1_3.Name = "_Text1_3";
            this._Text1_3.RightToLeft = RightToLeft.No;
            this._Text1_3.SelectTextOnEnter = true;
            this._Text1_3.Size = new System.Drawing.Size(200, 23);
            this._Text1_3.SuppressMessages = false;
            this._Text1_3.SuppressSelectOnFocus = false;
            this._Text1_3.TabIndex = 3;
            this._Text1_3.Tag = " ";
            this._Text1_3.Text = "Description";
            this._Text1_3.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_3.TextChanged += new System.EventHandler(this.Text1_TextChanged);
            this._Text1_3.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_3.KeyDown += new KeyEventHandler(this.Text1_KeyDown);
            this._Text1_3.KeyPress += new KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_3.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // _Text1_1
            // 
            this._Text1_1.AcceptsReturn = true;
            this._Text1_1.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_1.Cursor = Cursors.IBeam;
            this._Text1_1.DataChanged = true;
            this._Text1_1.DataField = "eqpcst.trnnum";
            this._Text1_1.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_1.HasChangeHistory = false;
            this._Text1_1.HasSecurity = false;
            this._Text1_1.HideCaret = false;
            this._Text1_1.IsGridTextBox = false;
            this._Text1_1.KillF7Default = false;
            this._Text1_1.Location = new System.Drawing.Point(129, 150);
            this._Text1_1.MaxLength = 0;
            this._Text1_1.Name = "_Text1_1";
            this._Text1_1.RightToLeft = RightToLeft.No;
            this._Text1_1.SelectTextOnEnter = true;
            this._Text1_1.Size = new System.Drawing.Size(200, 23);
            this._Text1_1.SuppressMessages = false;
            this._Text1_1.SuppressSelectOnFocus = false;
            this._Text1_1.TabIndex = 4;
            this._Text1_1.Tag = " ";
            this._Text1_1.Text = "Transaction#";
            this._Text1_1.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_1.TextChanged += new System.EventHandler(this.Text1_TextChanged);
            this._Text1_1.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_1.KeyDown += new KeyEventHandler(this.Text1_KeyDown);
            this._Text1_1.KeyPress += new KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_1.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // _Text1_4
            // 
            this._Text1_4.AcceptsReturn = true;
            this._Text1_4.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_4.Cursor = Cursors.IBeam;
            this._Text1_4.DataChanged = true;
            this._Text1_4.DataField = "eqpcst.entdte";
            this._Text1_4.Enabled = false;
            this._Text1_4.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_4.HasChangeHistory = false;
            this._Text1_4.HasSecurity = false;
            this._Text1_4.HideCaret = false;
            this._Text1_4.IsGridTextBox = false;
            this._Text1_4.KillF7Default = false;
            this._Text1_4.Location = new System.Drawing.Point(85, 0);
            this._Text1_4.MaxLength = 0;
            this._Text1_4.Name = "_Text1_4";
            this._Text1_4.RightToLeft = RightToLeft.No;
            this._Text1_4.SelectTextOnEnter = true;
            this._Text1_4.Size = new System.Drawing.Size(100, 23);
            this._Text1_4.SuppressMessages = false;
            this._Text1_4.SuppressSelectOnFocus = false;
            this._Text1_4.TabIndex = 19;
            this._Text1_4.TabStop = false;
            this._Text1_4.Tag = "";
            this._Text1_4.Text = "Entry Date";
            this._Text1_4.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_4.TextChanged += new System.EventHandler(this.Text1_TextChanged);
            this._Text1_4.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_4.KeyDown += new KeyEventHandler(this.Text1_KeyDown);
            this._Text1_4.KeyPress += new KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_4.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // _Text1_32
            // 
            this._Text1_32.AcceptsReturn = true;
            this._Text1_32.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_32.Cursor = Cursors.IBeam;
            this._Text1_32.DataChanged = true;
            this._Text1_32.DataField = "mscfld.postpr";
            this._Text1_32.Enabled = false;
            this._Text1_32.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_32.HasChangeHistory = false;
            this._Text1_32.HasSecurity = false;
            this._Text1_32.HideCaret = false;
            this._Text1_32.IsGridTextBox = false;
            this._Text1_32.KillF7Default = false;
            this._Text1_32.Location = new System.Drawing.Point(455, 0);
            this._Text1_32.MaxLength = 0;
            this._Text1_32.Name = "_Text1_32";
            this._Text1_32.RightToLeft = RightToLeft.No;
            this._Text1_32.SelectTextOnEnter = true;
            this._Text1_32.Size = new System.Drawing.Size(100, 23);
            this._Text1_32.SuppressMessages = false;
            this._Text1_32.SuppressSelectOnFocus = false;
            this._Text1_32.TabIndex = 20;
            this._Text1_32.TabStop = false;
            this._Text1_32.Tag = " ";
            this._Text1_32.Text = "Period";
            this._Text1_32.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_32.TextChanged += new System.EventHandler(this.Text1_TextChanged);
            this._Text1_32.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_32.KeyDown += new KeyEventHandler(this.Text1_KeyDown);
            this._Text1_32.KeyPress += new KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_32.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // _Text1_0
            // 
            this._Text1_0.AcceptsReturn = true;
            this._Text1_0.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_0.Cursor = Cursors.IBeam;
            this._Text1_0.DataChanged = true;
            this._Text1_0.DataField = "eqpcst.recnum";
            this._Text1_0.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_0.HasChangeHistory = false;
            this._Text1_0.HasSecurity = false;
            this._Text1_0.HideCaret = false;
            this._Text1_0.IsGridTextBox = false;
            this._Text1_0.KillF7Default = false;
            this._Text1_0.Location = new System.Drawing.Point(12, 122);
            this._Text1_0.MaxLength = 0;
            this._Text1_0.Name = "_Text1_0";
            this._Text1_0.RightToLeft = RightToLeft.No;
            this._Text1_0.SelectTextOnEnter = true;
            this._Text1_0.Size = new System.Drawing.Size(39, 23);
            this._Text1_0.SuppressMessages = false;
            this._Text1_0.SuppressSelectOnFocus = false;
            this._Text1_0.TabIndex = 0;
            this._Text1_0.Tag = "ND";
            this._Text1_0.Text = "Record#";
            this._Text1_0.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_0.TextChanged += new System.EventHandler(this.Text1_TextChanged);
            this._Text1_0.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_0.KeyDown += new KeyEventHandler(this.Text1_KeyDown);
            this._Text1_0.KeyPress += new KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_0.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // StatusBar1
            // 
            this.StatusBar1.BackColor = System.Drawing.SystemColors.MenuBar;
            this.StatusBar1.Items.AddRange(new ToolStripItem[] {
            this.StatuBar1});
            this.StatusBar1.Location = new System.Drawing.Point(0, 502);
            this.StatusBar1.Name = "StatusBar1";
            this.StatusBar1.Size = new System.Drawing.Size(784, 22);
            this.StatusBar1.SizingGrip = false;
            this.StatusBar1.TabIndex = 61;
            // 
            // StatuBar1
            // 
            this.StatuBar1.Name = "StatuBar1";
            this.StatuBar1.Size = new System.Drawing.Size(769, 17);
            this.StatuBar1.Spring = true;
            this.StatuBar1.Text = "toolStripStatusLabel1";
            this.StatuBar1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // vbxPanel1
            // 
            this.vbxPanel1.Controls.Add(this._Text1_32);
            this.vbxPanel1.Controls.Add(this._Text1_4);
            this.vbxPanel1.Controls.Add(this._Text1_19);
            this.vbxPanel1.Controls.Add(this._Text1_10);
            this.vbxPanel1.Controls.Add(this._Text1_14);
            this.vbxPanel1.CurrentX = 0;
            this.vbxPanel1.CurrentY = 0;
            this.vbxPanel1.DataField = "";
            this.vbxPanel1.Dock = DockStyle.Bottom;
            this.vbxPanel1.DrawMode = 0;
            this.vbxPanel1.DrawStyle = 0;
            this.vbxPanel1.DrawWidth = 1;
            this.vbxPanel1.FillColor = System.Drawing.SystemColors.ControlText;
            this.vbxPanel1.FillStyle = 0;
            this.vbxPanel1.Location = new System.Drawing.Point(0, 420);
            this.vbxPanel1.MouseIcon = null;
            this.vbxPanel1.Name = "vbxPanel1";
            this.vbxPanel1.PaintBackground = true;
            this.vbxPanel1.Redraw = true;
            this.vbxPanel1.Size = new System.Drawing.Size(784, 54);
            this.vbxPanel1.TabIndex = 62;
            stringFormat2.Alignment = System.Drawing.StringAlignment.Near;
            stringFormat2.FormatFlags = System.Drawing.StringFormatFlags.FitBlackBox | System.Drawing.StringFormatFlags.LineLimit | System.Drawing.StringFormatFlags.NoClip;
            stringFormat2.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.None;
            stringFormat2.LineAlignment = System.Drawing.StringAlignment.Near;
            stringFormat2.Trimming = System.Drawing.StringTrimming.None;
            this.vbxPanel1.TextWidthStringFormat = stringFormat2;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this._Text1_23);
            this.groupBox1.Controls.Add(this.Combo3);
            this.groupBox1.Controls.Add(this.Combo2);
            this.groupBox1.Controls.Add(this._Text1_6);
            this.groupBox1.ForeColor = System.Drawing.SystemColors.ControlText;
            this.groupBox1.Location = new System.Drawing.Point(400, 233);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(367, 172);
            this.groupBox1.TabIndex = 15;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Equipment Details";
            // 
            // _Text1_23
            // 
            this._Text1_23.AcceptsReturn = true;
            this._Text1_23.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_23.Cursor = Cursors.IBeam;
            this._Text1_23.DataChanged = true;
            this._Text1_23.DataField = "eqpcst.eqpqty";
            this._Text1_23.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_23.HasChangeHistory = false;
            this._Text1_23.HasSecurity = false;
            this._Text1_23.HideCaret = false;
            this._Text1_23.IsGridTextBox = false;
            this._Text1_23.KillF7Default = false;
            this._Text1_23.Location = new System.Drawing.Point(112, 108);
            this._Text1_23.MaxLength = 0;
            this._Text1_23.Name = "_Text1_23";
            this._Text1_23.RightToLeft = RightToLeft.No;
            this._Text1_23.SelectTextOnEnter = true;
            this._Text1_23.Size = new System.Drawing.Size(200, 23);
            this._Text1_23.SuppressMessages = false;
            this._Text1_23.SuppressSelectOnFocus = false;
            this._Text1_23.TabIndex = 18;
            this._Text1_23.Tag = " ";
            this._Text1_23.Text = "Quantity";
            this._Text1_23.TextAlign = HorizontalAlignment.Right;
            this._Text1_23.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_23.TextChanged += new System.EventHandler(this.Text1_TextChanged);
            this._Text1_23.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_23.KeyDown += new KeyEventHandler(this.Text1_KeyDown);
            this._Text1_23.KeyPress += new KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_23.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // Combo3
            // 
            this.Combo3.BackColor = System.Drawing.SystemColors.Window;
            this.Combo3.Cursor = Cursors.Default;
            this.Combo3.DataChanged = false;
            this.Combo3.DataField = "eqpcst.eqpunt";
            this.Combo3.DropDownStyle = ComboBoxStyle.DropDownList;
            this.Combo3.DropDownStyleIsDropDown = false;
            this.Combo3.ForeColor = System.Drawing.SystemColors.WindowText;
            this.Combo3.HasChangeHistory = false;
            this.Combo3.HasSecurity = false;
            this.Combo3.Location = new System.Drawing.Point(112, 81);
            this.Combo3.Name = "Combo3";
            this.Combo3.RightToLeft = RightToLeft.No;
            this.Combo3.Size = new System.Drawing.Size(200, 23);
            this.Combo3.TabIndex = 17;
            this.Combo3.Tag = "";
            this.Combo3.SelectedIndexChanged += new System.EventHandler(this.Combo3_SelectedIndexChanged);
            this.Combo3.Click += new System.EventHandler(this.Combo3_Click);
            this.Combo3.Enter += new System.EventHandler(this.Combo3_Enter);
            this.Combo3.KeyDown += new KeyEventHandler(this.Combo3_KeyDown);
            this.Combo3.KeyPress += new KeyPressEventHandler(this.Combo3_KeyPress);
            // 
            // Combo2
            // 
            this.Combo2.BackColor = System.Drawing.SystemColors.Window;
            this.Combo2.Cursor = Cursors.Default;
            this.Combo2.DataChanged = false;
            this.Combo2.DataField = "eqpcst.eqptyp";
            this.Combo2.DropDownStyle = ComboBoxStyle.DropDownList;
            this.Combo2.DropDownStyleIsDropDown = false;
            this.Combo2.ForeColor = System.Drawing.SystemColors.WindowText;
            this.Combo2.HasChangeHistory = false;
            this.Combo2.HasSecurity = false;
            this.Combo2.Location = new System.Drawing.Point(112, 54);
            this.Combo2.Name = "Combo2";
            this.Combo2.RightToLeft = RightToLeft.No;
            this.Combo2.Size = new System.Drawing.Size(200, 23);
            this.Combo2.TabIndex = 16;
            this.Combo2.Tag = "";
            this.Combo2.SelectedIndexChanged += new System.EventHandler(this.Combo2_SelectedIndexChanged);
            this.Combo2.Click += new System.EventHandler(this.Combo2_Click);
            this.Combo2.Enter += new System.EventHandler(this.Combo2_Enter);
            this.Combo2.KeyDown += new KeyEventHandler(this.Combo2_KeyDown);
            this.Combo2.KeyPress += new KeyPressEventHandler(this.Combo2_KeyPress);
            // 
            // _Text1_6
            // 
            this._Text1_6.AcceptsReturn = true;
            this._Text1_6.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_6.Cursor = Cursors.IBeam;
            this._Text1_6.DataChanged = true;
            this._Text1_6.DataField = "eqpcst.opreqp";
            this._Text1_6.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_6.HasChangeHistory = false;
            this._Text1_6.HasSecurity = false;
            this._Text1_6.HideCaret = false;
            this._Text1_6.IsGridTextBox = false;
            this._Text1_6.KillF7Default = false;
            this._Text1_6.Location = new System.Drawing.Point(112, 27);
            this._Text1_6.MaxLength = 0;
            this._Text1_6.Name = "_Text1_6";
            this._Text1_6.RightToLeft = RightToLeft.No;
            this._Text1_6.SelectTextOnEnter = true;
            this._Text1_6.Size = new System.Drawing.Size(200, 23);
            this._Text1_6.SuppressMessages = false;
            this._Text1_6.SuppressSelectOnFocus = false;
            this._Text1_6.TabIndex = 15;
            this._Text1_6.Tag = " ";
            this._Text1_6.Text = "Oper. Equipment";
            this._Text1_6.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_6.TextChanged += new System.EventHandler(this.Text1_TextChanged);
            this._Text1_6.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_6.KeyDown += new KeyEventHandler(this.Text1_KeyDown);
            this._Text1_6.KeyPress += new KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_6.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this._Text1_26);
            this.groupBox2.Controls.Add(this._Text1_15);
            this.groupBox2.Controls.Add(this._Text1_36);
            this.groupBox2.Controls.Add(this.Combo5);
            this.groupBox2.Controls.Add(this._Text1_38);
            this.groupBox2.ForeColor = System.Drawing.SystemColors.ControlText;
            this.groupBox2.Location = new System.Drawing.Point(17, 233);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(367, 172);
            this.groupBox2.TabIndex = 10;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Employee Details";
            // 
            // _Text1_26
            // 
            this._Text1_26.AcceptsReturn = true;
            this._Text1_26.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_26.Cursor = Cursors.IBeam;
            this._Text1_26.DataChanged = true;
            this._Text1_26.DataField = "eqpcst.grswge";
            this._Text1_26.Enabled = false;
            this._Text1_26.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_26.HasChangeHistory = false;
            this._Text1_26.HasSecurity = false;
            this._Text1_26.HideCaret = false;
            this._Text1_26.IsGridTextBox = false;
            this._Text1_26.KillF7Default = false;
            this._Text1_26.Location = new System.Drawing.Point(112, 135);
            this._Text1_26.MaxLength = 0;
            this._Text1_26.Name = "_Text1_26";
            this._Text1_26.RightToLeft = RightToLeft.No;
            this._Text1_26.SelectTextOnEnter = true;
            this._Text1_26.Size = new System.Drawing.Size(200, 23);
            this._Text1_26.SuppressMessages = false;
            this._Text1_26.SuppressSelectOnFocus = false;
            this._Text1_26.TabIndex = 14;
            this._Text1_26.Tag = " ";
            this._Text1_26.Text = "Gross Wage";
            this._Text1_26.TextAlign = HorizontalAlignment.Right;
            this._Text1_26.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_26.TextChanged += new System.EventHandler(this.Text1_TextChanged);
            this._Text1_26.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_26.KeyDown += new KeyEventHandler(this.Text1_KeyDown);
            this._Text1_26.KeyPress += new KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_26.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // _Text1_15
            // 
            this._Text1_15.AcceptsReturn = true;
            this._Text1_15.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_15.Cursor = Cursors.IBeam;
            this._Text1_15.DataChanged = true;
            this._Text1_15.DataField = "eqpcst.payrec";
            this._Text1_15.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_15.HasChangeHistory = false;
            this._Text1_15.HasSecurity = false;
            this._Text1_15.HideCaret = false;
            this._Text1_15.IsGridTextBox = false;
            this._Text1_15.KillF7Default = false;
            this._Text1_15.Location = new System.Drawing.Point(112, 81);
            this._Text1_15.MaxLength = 0;
            this._Text1_15.Name = "_Text1_15";
            this._Text1_15.RightToLeft = RightToLeft.No;
            this._Text1_15.SelectTextOnEnter = true;
            this._Text1_15.Size = new System.Drawing.Size(200, 23);
            this._Text1_15.SuppressMessages = false;
            this._Text1_15.SuppressSelectOnFocus = false;
            this._Text1_15.TabIndex = 12;
            this._Text1_15.Tag = " ";
            this._Text1_15.Text = "Pay Record";
            this._Text1_15.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_15.TextChanged += new System.EventHandler(this.Text1_TextChanged);
            this._Text1_15.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_15.KeyDown += new KeyEventHandler(this.Text1_KeyDown);
            this._Text1_15.KeyPress += new KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_15.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // _Text1_36
            // 
            this._Text1_36.AcceptsReturn = true;
            this._Text1_36.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_36.Cursor = Cursors.IBeam;
            this._Text1_36.DataChanged = true;
            this._Text1_36.DataField = "eqpcst.csthrs";
            this._Text1_36.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_36.HasChangeHistory = false;
            this._Text1_36.HasSecurity = false;
            this._Text1_36.HideCaret = false;
            this._Text1_36.IsGridTextBox = false;
            this._Text1_36.KillF7Default = false;
            this._Text1_36.Location = new System.Drawing.Point(112, 108);
            this._Text1_36.MaxLength = 0;
            this._Text1_36.Name = "_Text1_36";
            this._Text1_36.RightToLeft = RightToLeft.No;
            this._Text1_36.SelectTextOnEnter = true;
            this._Text1_36.Size = new System.Drawing.Size(200, 23);
            this._Text1_36.SuppressMessages = false;
            this._Text1_36.SuppressSelectOnFocus = false;
            this._Text1_36.TabIndex = 13;
            this._Text1_36.Tag = " ";
            this._Text1_36.Text = "Pay Hours";
            this._Text1_36.TextAlign = HorizontalAlignment.Right;
            this._Text1_36.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_36.TextChanged += new System.EventHandler(this.Text1_TextChanged);
            this._Text1_36.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_36.KeyDown += new KeyEventHandler(this.Text1_KeyDown);
            this._Text1_36.KeyPress += new KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_36.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // Combo5
            // 
            this.Combo5.BackColor = System.Drawing.SystemColors.Window;
            this.Combo5.Cursor = Cursors.Default;
            this.Combo5.DataChanged = false;
            this.Combo5.DataField = "eqpcst.paytyp";
            this.Combo5.DropDownStyle = ComboBoxStyle.DropDownList;
            this.Combo5.DropDownStyleIsDropDown = false;
            this.Combo5.ForeColor = System.Drawing.SystemColors.WindowText;
            this.Combo5.HasChangeHistory = false;
            this.Combo5.HasSecurity = false;
            this.Combo5.Location = new System.Drawing.Point(112, 54);
            this.Combo5.Name = "Combo5";
            this.Combo5.RightToLeft = RightToLeft.No;
            this.Combo5.Size = new System.Drawing.Size(200, 23);
            this.Combo5.TabIndex = 11;
            this.Combo5.Tag = "";
            this.Combo5.SelectedIndexChanged += new System.EventHandler(this.Combo5_SelectedIndexChanged);
            this.Combo5.Click += new System.EventHandler(this.Combo5_Click);
            this.Combo5.Enter += new System.EventHandler(this.Combo5_Enter);
            this.Combo5.KeyDown += new KeyEventHandler(this.Combo5_KeyDown);
            this.Combo5.KeyPress += new KeyPressEventHandler(this.Combo5_KeyPress);
            // 
            // _Text1_38
            // 
            this._Text1_38.AcceptsReturn = true;
            this._Text1_38.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_38.Cursor = Cursors.IBeam;
            this._Text1_38.DataChanged = true;
            this._Text1_38.DataField = "eqpcst.empnum";
            this._Text1_38.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_38.HasChangeHistory = false;
            this._Text1_38.HasSecurity = false;
            this._Text1_38.HideCaret = false;
            this._Text1_38.IsGridTextBox = false;
            this._Text1_38.KillF7Default = false;
            this._Text1_38.Location = new System.Drawing.Point(112, 27);
            this._Text1_38.MaxLength = 0;
            this._Text1_38.Name = "_Text1_38";
            this._Text1_38.RightToLeft = RightToLeft.No;
            this._Text1_38.SelectTextOnEnter = true;
            this._Text1_38.Size = new System.Drawing.Size(200, 23);
            this._Text1_38.SuppressMessages = false;
            this._Text1_38.SuppressSelectOnFocus = false;
            this._Text1_38.TabIndex = 10;
            this._Text1_38.Tag = " ";
            this._Text1_38.Text = "Employee";
            this._Text1_38.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_38.TextChanged += new System.EventHandler(this.Text1_TextChanged);
            this._Text1_38.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_38.KeyDown += new KeyEventHandler(this.Text1_KeyDown);
            this._Text1_38.KeyPress += new KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_38.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // pnlOptionButtons
            // 
            this.pnlOptionButtons.BackColor = System.Drawing.SystemColors.MenuBar;
            this.pnlOptionButtons.Controls.Add(this._Text1_33);
            this.pnlOptionButtons.Controls.Add(this._Text1_5);
            this.pnlOptionButtons.Controls.Add(this._Btn_View_0);
            this.pnlOptionButtons.Dock = DockStyle.Bottom;
            this.pnlOptionButtons.Location = new System.Drawing.Point(0, 474);
            this.pnlOptionButtons.Name = "pnlOptionButtons";
            this.pnlOptionButtons.Size = new System.Drawing.Size(784, 28);
            this.pnlOptionButtons.TabIndex = 63;
            // 
            // _Text1_33
            // 
            this._Text1_33.AcceptsReturn = true;
            this._Text1_33.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_33.Cursor = Cursors.IBeam;
            this._Text1_33.DataChanged = true;
            this._Text1_33.DataField = "eqpcst.postyr";
            this._Text1_33.Enabled = false;
            this._Text1_33.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_33.HasChangeHistory = false;
            this._Text1_33.HasSecurity = false;
            this._Text1_33.HideCaret = false;
            this._Text1_33.IsGridTextBox = false;
            this._Text1_33.KillF7Default = false;
            this._Text1_33.Location = new System.Drawing.Point(149, 4);
            this._Text1_33.MaxLength = 0;
            this._Text1_33.Name = "_Text1_33";
            this._Text1_33.RightToLeft = RightToLeft.No;
            this._Text1_33.SelectTextOnEnter = true;
            this._Text1_33.Size = new System.Drawing.Size(48, 23);
            this._Text1_33.SuppressMessages = false;
            this._Text1_33.SuppressSelectOnFocus = false;
            this._Text1_33.TabIndex = 94;
            this._Text1_33.TabStop = false;
            this._Text1_33.Tag = "ND";
            this._Text1_33.Text = "Year";
            this._Text1_33.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_33.Visible = false;
            // 
            // _Text1_5
            // 
            this._Text1_5.AcceptsReturn = true;
            this._Text1_5.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_5.Cursor = Cursors.IBeam;
            this._Text1_5.DataChanged = true;
            this._Text1_5.DataField = "eqpcst.actprd";
            this._Text1_5.Enabled = false;
            this._Text1_5.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_5.HasChangeHistory = false;
            this._Text1_5.HasSecurity = false;
            this._Text1_5.HideCaret = false;
            this._Text1_5.IsGridTextBox = false;
            this._Text1_5.KillF7Default = false;
            this._Text1_5.Location = new System.Drawing.Point(112, 4);
            this._Text1_5.MaxLength = 0;
            this._Text1_5.Name = "_Text1_5";
            this._Text1_5.RightToLeft = RightToLeft.No;
            this._Text1_5.SelectTextOnEnter = true;
            this._Text1_5.Size = new System.Drawing.Size(32, 23);
            this._Text1_5.SuppressMessages = false;
            this._Text1_5.SuppressSelectOnFocus = false;
            this._Text1_5.TabIndex = 93;
            this._Text1_5.TabStop = false;
            this._Text1_5.Tag = "ND";
            this._Text1_5.Text = "Period";
            this._Text1_5.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_5.Visible = false;
            // 
            // mbToolBar1
            // 
            this.mbToolBar1.BackColor = System.Drawing.SystemColors.MenuBar;
            this.mbToolBar1.Dock = DockStyle.Top;
            this.mbToolBar1.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.mbToolBar1.Location = new System.Drawing.Point(0, 24);
            this.mbToolBar1.Name = "mbToolBar1";
            this.mbToolBar1.Size = new System.Drawing.Size(784, 27);
            this.mbToolBar1.TabIndex = 64;
            this.mbToolBar1.TabStop = false;
            // 
            // ImportantNotes
            // 
            this.ImportantNotes.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.ImportantNotes.BorderStyle = BorderStyle.FixedSingle;
            this.ImportantNotes.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.ImportantNotes.IsImportantNote = true;
            this.ImportantNotes.Location = new System.Drawing.Point(528, 60);
            this.ImportantNotes.Name = "ImportantNotes";
            this.ImportantNotes.Size = new System.Drawing.Size(244, 120);
            this.ImportantNotes.TabIndex = 191;
            this.ImportantNotes.TabStop = false;
            this.ImportantNotes.Visible = false;
            this.ImportantNotes.VisibleChanged += new System.EventHandler(this.ImportantNotes_VisibleChanged);
            // 
            // Frm8_2
            // 
            this.BackColor = System.Drawing.SystemColors.Control;
            this.ClientSize = new System.Drawing.Size(784, 524);
            this.Controls.Add(this.ImportantNotes);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.Combo4);
            this.Controls.Add(this.mbToolBar1);
            this.Controls.Add(this.vbxPanel1);
            this.Controls.Add(this.pnlOptionButtons);
            this.Controls.Add(this._Text1_0);
            this.Controls.Add(this.StatusBar1);
            this.Controls.Add(this._Btn_Find_0);
            this.Controls.Add(this._Text1_21);
            this.Controls.Add(this._Text1_39);
            this.Controls.Add(this._Text1_99);
            this.Controls.Add(this._Text1_17);
            this.Controls.Add(this._Text1_8);
            this.Controls.Add(this._Btn_Wnd_0);
            this.Controls.Add(this._Btn_Sht_0);
            this.Controls.Add(this.MainMenu1);
            this.Controls.Add(this.Cmb_Lst);
            this.Controls.Add(this._Text1_3);
            this.Controls.Add(this._Text1_2);
            this.Controls.Add(this._Text1_1);
            this.Controls.Add(this._Text1_7);
            this.Cursor = Cursors.Default;
            this.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.HelpContextID = 1503;
            this.Icon = Resources.ProductIcon;
            this.Location = new System.Drawing.Point(42, 118);
            this.Name = "Frm8_2";
            this.RightToLeft = RightToLeft.No;
            this.SizeGripStyle = SizeGripStyle.Hide;
            this.StartPosition = FormStartPosition.Manual;
            this.Tag = "Frm8_2";
            this.Text = "8-2 Equipment Costs";
            this.Closed += new System.EventHandler(this.Frm8_2_Closed);
            this.FormClosing += new FormClosingEventHandler(this.Frm8_2_FormClosing);
            this.Load += new System.EventHandler(this.Frm8_2_Load);
            this.Shown += new System.EventHandler(this.Frm8_2_Shown);
            this.KeyDown += new KeyEventHandler(this.Frm8_2_KeyDown);
            this.KeyPress += new KeyPressEventHandler(this.Frm8_2_KeyPress);
            ((System.ComponentModel.ISupportInitialize)(this._Btn_Find_0)).EndInit();
            this.MainMenu1.ResumeLayout(false);
            this.MainMenu1.PerformLayout();
            this.StatusBar1.ResumeLayout(false);
            this.StatusBar1.PerformLayout();
            this.vbxPanel1.ResumeLayout(false);
            this.vbxPanel1.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.pnlOptionButtons.ResumeLayout(false);
            this.pnlOptionButtons.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private void InitializeLabel1()
        {
        }

        /// <summary>
        /// Maps each box to its slot: 0 is the record number, 2 the date, 5 and 33 the posting
        /// period and year, 6 and 7 the operated and main equipment, 8 the vendor, 14 the source,
        /// 19 the ledger record, 21 the status, 32 the period caption, 39 the cost code and 99 the
        /// hidden notes. The remaining slots hold other eqpcst columns.
        /// </summary>
        private void InitializeText1()
        {
            this.Text1[26] = _Text1_26;
            this.Text1[23] = _Text1_23;
            this.Text1[14] = _Text1_14;
            this.Text1[21] = _Text1_21;
            this.Text1[10] = _Text1_10;
            this.Text1[6] = _Text1_6;
            this.Text1[7] = _Text1_7;
            this.Text1[39] = _Text1_39;
            this.Text1[38] = _Text1_38;
            this.Text1[99] = _Text1_99;
            this.Text1[36] = _Text1_36;
            this.Text1[19] = _Text1_19;
            this.Text1[17] = _Text1_17;
            this.Text1[15] = _Text1_15;
            this.Text1[8] = _Text1_8;
            this.Text1[2] = _Text1_2;
            this.Text1[3] = _Text1_3;
            this.Text1[1] = _Text1_1;
            this.Text1[4] = _Text1_4;
            this.Text1[5] = _Text1_5;
            this.Text1[32] = _Text1_32;
            this.Text1[33] = _Text1_33;
            this.Text1[0] = _Text1_0;
        }

        /// <summary>
        /// Each button family has a single member at index 0, which the click handlers find with
        /// Array.IndexOf.
        /// </summary>
        private void InitializeBtn_Find()
        {
            this.Btn_Find[0] = _Btn_Find_0;
        }

        private void InitializeBtn_View()
        {
            this.Btn_View[0] = _Btn_View_0;
        }

        private void InitializeBtn_Sht()
        {
            this.Btn_Sht[0] = _Btn_Sht_0;
        }

        private void InitializeBtn_Wnd()
        {
            this.Btn_Wnd[0] = _Btn_Wnd_0;
        }
        #endregion

        /// <summary>
        /// Shows record RcdNum and then applies this form's rules. Every path that shows a record
        /// comes through here: navigation, Recall, a number typed into the record box, drill-in on
        /// Shown, and the switches into and out of the history and security modes.
        /// </summary>
        private void Dsp_Rcd(NorveTor.SQL.Connection connection, decimal RcdNum)
        {
            int Response = 0;
            // Empty criteria means the display call gets no extra filter.
            var criteria = string.Empty;

            // Reset the period button on first call to a clean eqpcst record.
            if (GlobalConstants.UsePeriodSetFromDate)
            {
                // This runs only when the period follows the date; otherwise the toolbar keeps
                // whatever period was last chosen.
                this.mbToolBar1.SetPostingPeriodOnButton(LedgerProps.DefaultPeriod, PeriodHelper.GetCurrentFiscalYear(connection));
            }


            // Use the databinding controller's display record method to display the record.
            int Rtn_Rsp = DBFunctions.Dbs_Dsp_Rcd(connection, ref PrvRcd, ref LstRcd, ref Changes, -1, ThsFle, RcdNum, this, criteria, ref Response);

            // After the record is displayed, apply the form level business rules and onscreen object property settings.
            if (Rtn_Rsp == -1)
            {
                // The hidden year (33) and period (5) fields are turned into the readable caption
                // shown in 32. Paste and period change are then turned off for a stored record. Go
                // to Source is turned on here, and the ledger check below may turn it off again.
                int year = (int)MBString.Str_Num_Val(Text1[33].Text);
                int period = (int)MBString.Str_Num_Val(Text1[5].Text);
                Text1[32].Text = PeriodHelper.GetCalendarMonthAndYearForPeriod(connection, year, period, true);
                this.Mnu_Paste.Enabled = false;
                this.Mnu_Source.Enabled = true;
                Mnu_Period.Enabled = false;
                this.mbToolBar1.SetCommandButtonEnablement("btnPaste", false);
                this.mbToolBar1.SetCommandButtonEnablement("btnPeriod", false);
                Btn_View[0].Enabled = true;
                // Voiding is offered only for a cost entered here that is still open. The source
                // text "32 - Eqp Cost" parses to 32 and the status "1 - Open" parses to 1, so both
                // tests pass. A record with status "2 - Void", or one from any other source,
                // leaves Void disabled.
                if (MBString.Str_Num_Val(Text1[14].Text) == 32 && MBString.Str_Num_Val(Text1[21].Text) == 1)
                {
                    this.Mnu_Delete.Enabled = true;
                    this.mbToolBar1.SetCommandButtonEnablement("btnCut", true);
                }
                else
                {
                    this.Mnu_Delete.Enabled = false;
                    this.mbToolBar1.SetCommandButtonEnablement("btnCut", false);
                }
                // A ledger record of 0 means there is no source entry to open, so both Go to
                // Source routes are turned off.
                if (MBString.Str_Num_Val(Text1[19].Text) == 0)
                {
                    this.Mnu_Source.Enabled = false;
                    Btn_View[0].Enabled = false;
                }
                // When field-history mode is still on, its indicators are rebuilt for the newly
                // shown record.
                if (IsShowingFieldHistory)
                {
                    SetFieldHistoryIndicators();
                }
                // The history menus are enabled only once a stored record is showing; New disables
                // them again.
                Mnu_ViewRecordHistory.Enabled = true;
                Mnu_ViewFieldHistory.Enabled = true;
                DisplayImportantNote();
            }

            // Apply the default screen behaviors.
            else if (Rtn_Rsp == 0)
            {
                // A 0 result leaves no record whose history or notes could be shown, so both are
                // cleared.
                this.headerHistories = new List<FieldChange>();
                this.ImportantNotes.Visible = false;
            }
            else
            {
                // Any other result falls back to a blank form. Changes is zeroed first so the
                // unsaved-edit check in Mnu_New_Click sees a clean form.
                Changes = 0;
                Mnu_New_Click("Dsp_Rcd", new System.EventArgs());
            }
            // The vendor default cost code belongs to the previous entry and must not reach the
            // shown record's cost-code box.
            VndCstCde = "";
        }

        /// <summary>
        /// Builds the toolbar once at Load: it hosts the record-number box, adds Notes, drops
        /// Attachments and routes each toolbar button into this form's handlers.
        /// </summary>
        private void ConfigureToolBar()
        {
            // Set the focus and configure the data control portion of the toolbar
            this.Text1[0].TabIndex = 0;
            // The record-number box lives in the toolbar's data strip. It is the first tab stop,
            // and it is the box that Text1_Leave treats as a jump-to-record entry.
            mbToolBar1.ShowDataControl(Text1[0]);

            // Add the notes button.
            this.mbToolBar1.AddCommandButton(MBToolBar.CommandButton.Period, "btnNotes", MBToolBar.InsertRelation.InsertBefore);
            // Handlers are attached only after the button set is final, so Notes gets wired and
            // the removed Attachments button does not.
            mbToolBar1.RemoveCommandButton("btnAttachments");

            // Wire up the data entry control for all data entry buttons.
            foreach (ToolStripItem c in mbToolBar1.toolStrip_DataControl.Items)
            {
                // Only ToolStripButtons are wired, so separators and other strip items are left
                // alone. Each data button's Name later picks the navigation step in Btn_Dta_Click.
                if (c is ToolStripButton)
                {
                    c.Click += Btn_Dta_Click;
                }
            }

            // Wire all of the command buttons.
            foreach (ToolStripItem c in mbToolBar1.toolStrip_CommandButtons.Items)
            {
                if (c is ToolStripButton)
                {
                    c.Click += Btn_Cmd_Click;
                    c.MouseEnter += Btn_Cmd_MouseEnter;
                    c.MouseLeave += Btn_Cmd_MouseLeave;
                }
            }

            using (NorveTor.SQL.Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
            {
                // The period button starts on the company default period in the current fiscal
                // year.
                this.mbToolBar1.SetPostingPeriodOnButton(LedgerProps.DefaultPeriod, PeriodHelper.GetCurrentFiscalYear(connection));
            }
        }

        

        /// <summary>
        /// Lets the toolbar share the menu code: the clicked button's Name picks the menu handler,
        /// which gets the matching menu item as its sender. A name that is not listed does nothing.
        /// </summary>
        private void Btn_Cmd_Click(object eventSender, System.EventArgs eventArgs)
        {
            FormManager.Frm_Nxt_Tab(this);

            switch (((ToolStripButton)eventSender).Name)
            {
                case "btnSave":
                    Mnu_Save_Click(this.Mnu_Save, eventArgs);
                    break;

                case "btnNew":
                    Mnu_New_Click(this.Mnu_New, eventArgs);
                    break;

                case "btnRecall":
                    Mnu_Recall_Click(this.Mnu_Recall, eventArgs);
                    break;

                case "btnFind":
                    Mnu_Find_Click(this.Mnu_Find, eventArgs);
                    break;

                case "btnCut":
                    Mnu_Delete_Click(this.Mnu_Delete, eventArgs);
                    break;

                case "btnCopy":
                    Mnu_Copy_Click(this.Mnu_Copy, eventArgs);
                    break;

                case "btnPaste":
                    Mnu_Paste_Click(this.Mnu_Paste, eventArgs);
                    break;

                case "btnPeriod":
                    Mnu_Period_Click(this.Mnu_Period, eventArgs);
                    break;

                case "btnNotes":
                    Mnu_Notes_Click(this.Mnu_Notes, eventArgs);
                    break;

                case "btnPrint":
                    Mnu_Print_Click(this.Mnu_Print, eventArgs);
                    break;
            }
        }

        /// <summary>
        /// Hovering over a toolbar command sets LstFcs, so the Leave fired by the click skips field
        /// validation. The Btn_Sht and Btn_Wnd hover handlers do the same.
        /// </summary>
        private void Btn_Cmd_MouseEnter(object eventSender, System.EventArgs eventArgs)
        {
            LstFcs = -1;
        }

        private void Btn_Cmd_MouseLeave(object eventSender, System.EventArgs eventArgs)
        {
            LstFcs = 0;
        }

        /// <summary>
        /// Navigation: settles any unsaved edits, gets a record number for the button pressed, then
        /// displays that record.
        /// </summary>
        private void Btn_Dta_Click(object eventSender, EventArgs eventArgs)
        {
            using (var connection = DatabaseConnection.singleton.Database.CreateConnection())
            {
                decimal curRecNum = 0;

                // Cancel abandons the move. Yes saves and stops if Changes is still non-zero,
                // which means the save did not complete. No discards the edits by zeroing Changes
                // and clearing the form.
                switch (FormManager.Frm_Ext_Msg(Changes))
                {
                    case MBMessageBox.VBMsgBoxResult.vbCancel:
                        return;
                    case MBMessageBox.VBMsgBoxResult.vbYes:
                        Mnu_Save_Click(Mnu_Save, eventArgs);
                        if (Changes != 0)
                            return;
                        break;
                    case MBMessageBox.VBMsgBoxResult.vbNo:
                        Changes = 0;
                        Mnu_New_Click(this.Mnu_New, eventArgs);
                        break;
                }

                // The navigation strip is disabled while the lookup runs and re-enabled
                // afterwards, whatever the lookup returned.
                ControlEnabled(mbToolBar1.toolStrip_DataControl, false);

                switch (((ToolStripButton)eventSender).Name)
                {
                    case "btnFirst":
                        curRecNum = DBFunctions.Dbs_Fst_Rcd(connection, ThsFle);
                        break;
                    case "btnPrevious":
                        curRecNum = DBFunctions.Dbs_Prv_Rcd(connection, ThsFle, LstRcd);
                        break;
                    case "btnLookup":
                        curRecNum = DBFunctions.Dbs_Wnd_Rcd(Text1[0], ThsFle);
                        break;
                    case "btnNext":
                        curRecNum = DBFunctions.Dbs_Nxt_Rcd(connection, ThsFle, LstRcd);
                        break;
                    case "btnLast":
                        curRecNum = DBFunctions.Dbs_Lst_Rcd(connection, ThsFle);
                        break;
                }

                // A number of 0 or less means no record came back, and the current display stays.
                // A found record first turns off field-history mode, including the menu check, and
                // is then displayed.
                if (curRecNum > 0.0M)
                {
                    Mnu_ViewFieldHistory.Checked = false;
                    IsShowingFieldHistory = false;
                    Dsp_Rcd(connection, curRecNum);
                }

                ControlEnabled(mbToolBar1.toolStrip_DataControl, true);

                // Focus moves on only when no notes panel is showing, so it is not taken from a
                // panel that the display just opened.
                if (ImportantNotes.Visible == false)
                {
                    FormManager.Frm_Nxt_Tab(this);
                }
            }
        }

        /// <summary>
        /// Finds the text box with the same index as the clicked button and hands it to
        /// Frm_Sht_Clk, which may change Changes.
        /// </summary>
        private void Btn_Sht_Click(object eventSender, EventArgs eventArgs)
        {
            FormManager.Frm_Sht_Clk(Text1[System.Array.IndexOf(Btn_Sht, eventSender)], ref Changes);
        }

        private void Btn_Sht_MouseEnter(object eventSender, EventArgs eventArgs)
        {
            LstFcs = -1;
        }

        private void Btn_Sht_MouseLeave(object eventSender, EventArgs eventArgs)
        {
            LstFcs = 0;
        }

        /// <summary>
        /// Opens the entry this cost came from. The source number in Text1[14] picks a table, and
        /// the ledger record number in Text1[19] is matched against that table's lgrrec column to
        /// get its RecNum. The result goes to the opening form through GlobalConstants.DlgDrl, the
        /// same hand-off that Frm8_2_Shown reads on this form.
        /// </summary>
        private void Btn_View_Click(object eventSender, EventArgs eventArgs)
        {
            if (((Control)eventSender).Tag != null)
            {
                // A Tag on the button names a secured action; if that action is restricted,
                // nothing opens.
                if (FormManager.FormActionRestrictedSecurity(((Control)eventSender).Tag.ToString()))
                {
                    return;
                }
            }
            string FleNme = "";
            int TrnSrc = 0;
            switch (System.Array.IndexOf(Btn_View, eventSender))
            {
                case 0:
                    using (NorveTor.SQL.Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
                    {
                        TrnSrc = (int)MBString.Str_Num_Val(Text1[14].Text);
                        // For example, source 16 looks up payrec and opens that table, and sources
                        // 1 to 4 and 19 to 21 all go to the ledger table. An empty lookup result
                        // shows a message and returns before anything opens.
                        switch (TrnSrc)
                        {
                            case 1:
                            case 2:
                            case 3:
                            case 4:
                            case 19:
                            case 20:
                            case 21:
                                FleNme = MiddleMan.GetField(connection, "lgrtrn", "RecNum", Text1[19].Text, "lgrrec");
                                if (FleNme == "")
                                {
                                    MBMessageBox.mbMsgBox("Unable to locate matching record in Ledger Transactions table.");
                                    return;
                                }
                                GlobalConstants.DlgDrl = FleNme;
                                FormManager.Frm_Shw_Tbl("lgrtrn");
                                break;

                            case 5:
                            case 6:
                            case 9:
                                FleNme = MiddleMan.GetField(connection, "acrinv", "RecNum", Text1[19].Text, "lgrrec");
                                if (FleNme == "")
                                {
                                    MBMessageBox.mbMsgBox("Unable to locate matching record in Receivable Invoices table.");
                                    return;
                                }
                                GlobalConstants.DlgDrl = FleNme;
                                FormManager.Frm_Shw_Tbl("acrinv");
                                break;

                            case 7:
                                FleNme = MiddleMan.GetField(connection, "aiafrm", "RecNum", Text1[19].Text, "lgrrec");
                                if (FleNme == "")
                                {
                                    MBMessageBox.mbMsgBox("Unable to locate matching record in Progress Billing table.");
                                    return;
                                }
                                GlobalConstants.DlgDrl = FleNme;
                                FormManager.Frm_Shw_Tbl("aiafrm");
                                break;

                            case 8:
                                FleNme = MiddleMan.GetField(connection, "untbll", "RecNum", Text1[19].Text, "lgrrec");
                                if (FleNme == "")
                                {
                                    MBMessageBox.mbMsgBox("Unable to locate matching record in Unitary Billing table.");
                                    return;
                                }
                                GlobalConstants.DlgDrl = FleNme;
                                FormManager.Frm_Shw_Tbl("untbll");
                                break;

                            case 11:
                            case 12:
                            case 13:
                                FleNme = MiddleMan.GetField(connection, "acpinv", "RecNum", Text1[19].Text, "lgrrec");
                                if (FleNme == "")
                                {
                                    MBMessageBox.mbMsgBox("Unable to locate matching record in Payable Invoices table.");
                                    return;
                                }
                                GlobalConstants.DlgDrl = FleNme;
                                FormManager.Frm_Shw_Tbl("acpinv");
                                break;

                            case 16:
                                FleNme = MiddleMan.GetField(connection, "payrec", "RecNum", Text1[19].Text, "lgrrec");
                                if (FleNme == "")
                                {
                                    MBMessageBox.mbMsgBox("Unable to locate matching record in Payroll Records table.");
                                    return;
                                }
                                GlobalConstants.DlgDrl = FleNme;
                                FormManager.Frm_Shw_Tbl("payrec");
                                break;

                            case 22:
                                FleNme = MiddleMan.GetField(connection, "srvinv", "RecNum", Text1[19].Text, "lgrrec");
                                if (FleNme == "")
                                {
                                    MBMessageBox.mbMsgBox("Unable to locate matching record in Service Invoices table.");
                                    return;
                                }
                                GlobalConstants.DlgDrl = FleNme;
                                FormManager.Frm_Shw_Tbl("srvinv");
                                break;

                            case 23:
                                FleNme = MiddleMan.GetField(connection, "invalc", "RecNum", Text1[19].Text, "lgrrec");
                                if (FleNme == "")
                                {
                                    MBMessageBox.mbMsgBox("Unable to locate matching record in Inventory Allocations table.");
                                    return;
                                }
                                GlobalConstants.DlgDrl = FleNme;
                                FormManager.Frm_Shw_Tbl("invalc");
                                break;

                            // Unmapped sources only beep. This includes 32, the source of costs
                            // entered on this form.
                            default:
                                System.Media.SystemSounds.Beep.Play();
                                break;
                        }
                    }
                    break;
            }
            Btn_View[System.Array.IndexOf(Btn_View, eventSender)].Enabled = false;
            Btn_View[System.Array.IndexOf(Btn_View, eventSender)].Enabled = true;
        }

        private void Btn_Wnd_Click(object eventSender, EventArgs eventArgs)
        {
            // Opens the lookup for the text box whose index matches the clicked lookup button.
            FormManager.Frm_Wnd_Clk(Text1[System.Array.IndexOf(Btn_Wnd, eventSender)], ref Changes);
        }

        private void Btn_Wnd_MouseEnter(object eventSender, System.EventArgs eventArgs)
        {
            LstFcs = -1;
        }

        private void Btn_Wnd_MouseLeave(object eventSender, System.EventArgs eventArgs)
        {
            LstFcs = 0;
        }

        private void Cmb_Lst_Click(object eventSender, EventArgs eventArgs)
        {
            // Edits the csttyp list, titled Cost Types, that supplies Combo4.
            ListBoxManager.Lst_Edt_Lst(ref Combo4, "csttyp", "Cost Types");
        }

        private void Combo2_Click(object eventSender, EventArgs eventArgs)
        {
            // Any click or selection change in a combo marks the form edited. SelectedIndexChanged
            // also routes here, so an index set from code marks the form as well as a user choice
            // does.
            Changes = -1;
        }

        private void Combo2_SelectedIndexChanged(object eventSender, EventArgs eventArgs)
        {
            Combo2_Click(eventSender, eventArgs);
        }

        private void Combo2_Enter(object eventSender, EventArgs eventArgs)
        {
            FormManager.Frm_Cmb_Gfc(Combo2);
        }

        /// <summary>
        /// In field-history mode every key is swallowed, and only F12 on a control with history
        /// opens its change list. In security mode only F7 reaches Frm_Cmb_Dwn, and the indicator
        /// is refreshed afterwards. Combo3, Combo4 and Combo5 repeat this with their own control.
        /// </summary>
        private void Combo2_KeyDown(object eventSender, KeyEventArgs eventArgs)
        {
            var KeyCode = (int)eventArgs.KeyCode;
            if (IsShowingFieldHistory)
            {
                // (Keys)Shortcut.F12 has the same value as Keys.F12, which Combo4_KeyDown uses
                // directly.
                if (((VbxComboBox)eventSender).HasChangeHistory && eventArgs.KeyCode == (Keys)System.Windows.Forms.Shortcut.F12)
                {
                    VbxComboBox comboBox = (VbxComboBox)eventSender;
                    RecordHistory.ShowFieldHistory(this.headerHistories, comboBox.DataField, "Equipment Cost", Text1[0].Text, this);
                }
                eventArgs.Handled = true;
                return;
            }
            if (IsShowingSecurity && eventArgs.KeyCode != Keys.F7)
            {
                eventArgs.Handled = true;
                return;
            }
            FormManager.Frm_Cmb_Dwn(Combo2, ref KeyCode);
            if (IsShowingSecurity)
            {
                FormManager.UpdateSecurityIndicator(Combo2);
            }
        }

        /// <summary>
        /// Frm_Cmb_Prs may rewrite the character. A result of 0 marks the key handled so the combo
        /// ignores it, and the possibly changed character is written back either way.
        /// </summary>
        private void Combo2_KeyPress(object eventSender, KeyPressEventArgs eventArgs)
        {
            var KeyAscii = Convert.ToInt32(eventArgs.KeyChar);
            FormManager.Frm_Cmb_Prs(ref KeyAscii);
            if (KeyAscii == (short)Keys.None)
            {
                eventArgs.Handled = true;
            }
            eventArgs.KeyChar = Convert.ToChar(KeyAscii);
        }

        private void Combo3_Click(object eventSender, EventArgs eventArgs)
        {
            Changes = -1;
        }

        private void Combo3_SelectedIndexChanged(object eventSender, EventArgs eventArgs)
        {
            Combo3_Click(eventSender, eventArgs);
        }

        private void Combo3_Enter(object eventSender, EventArgs eventArgs)
        {
            FormManager.Frm_Cmb_Gfc(Combo3);
        }

        private void Combo3_KeyDown(object eventSender, KeyEventArgs eventArgs)
        {
            var KeyCode = (int)eventArgs.KeyCode;
            if (IsShowingFieldHistory)
            {
                if (((VbxComboBox)eventSender).HasChangeHistory && eventArgs.KeyCode == (Keys)System.Windows.Forms.Shortcut.F12)
                {
                    VbxComboBox comboBox = (VbxComboBox)eventSender;
                    RecordHistory.ShowFieldHistory(this.headerHistories, comboBox.DataField, "Equipment Cost", Text1[0].Text, this);
                }
                eventArgs.Handled = true;
                return;
            }
            if (IsShowingSecurity && eventArgs.KeyCode != Keys.F7)
            {
                eventArgs.Handled = true;
                return;
            }
            FormManager.Frm_Cmb_Dwn(Combo3, ref KeyCode);
            if (IsShowingSecurity)
            {
                FormManager.UpdateSecurityIndicator(Combo3);
            }
        }

        private void Combo3_KeyPress(object eventSender, KeyPressEventArgs eventArgs)
        {
            var KeyAscii = Convert.ToInt32(eventArgs.KeyChar);
            FormManager.Frm_Cmb_Prs(ref KeyAscii);
            if (KeyAscii == (short)Keys.None)
            {
                eventArgs.Handled = true;
            }
            eventArgs.KeyChar = Convert.ToChar(KeyAscii);
        }

        private void Combo4_Click(object eventSender, EventArgs eventArgs)
        {
            Changes = -1;
        }

        private void Combo4_SelectedIndexChanged(object eventSender, EventArgs eventArgs)
        {
            Combo4_Click(eventSender, eventArgs);
        }

        private void Combo4_Enter(object eventSender, EventArgs eventArgs)
        {
            FormManager.Frm_Cmb_Gfc(Combo4);
        }

        private void Combo4_KeyDown(object eventSender, KeyEventArgs eventArgs)
        {
            var KeyCode = (int)eventArgs.KeyCode;
            if (IsShowingFieldHistory)
            {
                if (((VbxComboBox)eventSender).HasChangeHistory && eventArgs.KeyCode == System.Windows.Forms.Keys.F12)
                {
                    VbxComboBox comboBox = (VbxComboBox)eventSender;
                    RecordHistory.ShowFieldHistory(this.headerHistories, comboBox.DataField, "Equipment Cost", Text1[0].Text, this);
                }
                eventArgs.Handled = true;
                return;
            }
            if (IsShowingSecurity && eventArgs.KeyCode != Keys.F7)
            {
                eventArgs.Handled = true;
                return;
            }
            FormManager.Frm_Cmb_Dwn(Combo4, ref KeyCode);
            if (IsShowingSecurity)
            {
                FormManager.UpdateSecurityIndicator(Combo4);
            }
        }

        private void Combo4_KeyPress(object eventSender, KeyPressEventArgs eventArgs)
        {
            var KeyAscii = Convert.ToInt32(eventArgs.KeyChar);
            FormManager.Frm_Cmb_Prs(ref KeyAscii);
            if (KeyAscii == (short)Keys.None)
            {
                eventArgs.Handled = true;
            }
            eventArgs.KeyChar = Convert.ToChar(KeyAscii);
        }

        private void Combo5_Click(object eventSender, EventArgs eventArgs)
        {
            Changes = -1;
        }

        private void Combo5_SelectedIndexChanged(object eventSender, EventArgs eventArgs)
        {
            Combo5_Click(eventSender, eventArgs);
        }

        private void Combo5_Enter(object eventSender, EventArgs eventArgs)
        {
            FormManager.Frm_Cmb_Gfc(Combo5);
        }

        private void Combo5_KeyDown(object eventSender, KeyEventArgs eventArgs)
        {
            var KeyCode = (int)eventArgs.KeyCode;
            if (IsShowingFieldHistory)
            {
                if (((VbxComboBox)eventSender).HasChangeHistory && eventArgs.KeyCode == (Keys)System.Windows.Forms.Shortcut.F12)
                {
                    VbxComboBox comboBox = (VbxComboBox)eventSender;
                    RecordHistory.ShowFieldHistory(this.headerHistories, comboBox.DataField, "Equipment Cost", Text1[0].Text, this);
                }
                eventArgs.Handled = true;
                return;
            }
            if (IsShowingSecurity && eventArgs.KeyCode != Keys.F7)
            {
                eventArgs.Handled = true;
                return;
            }
            FormManager.Frm_Cmb_Dwn(Combo5, ref KeyCode);
            if (IsShowingSecurity)
            {
                FormManager.UpdateSecurityIndicator(Combo5);
            }
        }

        private void Combo5_KeyPress(object eventSender, KeyPressEventArgs eventArgs)
        {
            var KeyAscii = Convert.ToInt32(eventArgs.KeyChar);
            FormManager.Frm_Cmb_Prs(ref KeyAscii);
            if (KeyAscii == (short)Keys.None)
            {
                eventArgs.Handled = true;
            }
            eventArgs.KeyChar = Convert.ToChar(KeyAscii);
        }

        /// <summary>
        /// Order matters here. ThsFle must be set before Frm_Frm_Lod uses it, the default status
        /// and source texts are written after the load helper has run, and Changes is zeroed last
        /// so the setup does not count as an edit.
        /// </summary>
        private void Frm8_2_Load(object eventSender, EventArgs eventArgs)
        {
            FrmSave = GlobalConstants.PmSave;
            FrmVoid = GlobalConstants.PmVoid;
            FrmPrd = GlobalConstants.PmPrd;
            // Each item starts with its number, in the same "n - label" form that the status and
            // source boxes use.
            Combo2.Items.Add("0 - None");
            Combo2.Items.Add("1 - Operated");
            Combo2.Items.Add("2 - Standby");
            Combo2.Items.Add("3 - Idle");
            Combo3.Items.Add("0 - None");
            Combo3.Items.Add("1 - Hours");
            Combo3.Items.Add("2 - Days");
            Combo3.Items.Add("3 - Weeks");
            Combo3.Items.Add("4 - Months");
            Combo3.Items.Add("5 - Miles");

            ThsFle = "eqpcst";
            formBasicCaption = Text;
            ConfigureToolBar();
            FormManager.Frm_Frm_Lod(ref Changes, ThsFle, this);
            // A blank form starts as an open cost entered on this window; Mnu_New_Click and
            // Mnu_Paste_Click write the same two defaults.
            Text1[21].Text = "1 - Open";
            Text1[14].Text = "32 - Eqp Cost";
            this.ImportantNotes.SetFonts();
            // Void and Go to Source stay off until Dsp_Rcd shows a stored record that allows them.
            mbToolBar1.SetCommandButtonEnablement("btnCut", false);
            Btn_View[0].Enabled = false;
            Mnu_Delete.Enabled = false;
            Mnu_Source.Enabled = false;

            // CHECK QA CONFIG FOR DISPLAY THESE FIELDS
            if (GlobalConstants.gblnQAShowHiddenPostingFields)
            {
                Text1[5].Visible = true;
                Text1[33].Visible = true;
            }
            // Supervisors keep the View menu, disabled until a record is displayed. Everyone else
            // loses the menu, along with the history and security modes it opens.
            if (Security.IsUserSupervisor(GlobalConstants.CurUsr))
            {
                Mnu_ViewRecordHistory.Enabled = false;
                Mnu_ViewFieldHistory.Enabled = false;
            }
            else
            {
                this.MainMenu1.Items.RemoveByKey("Mnu_View");
            }

            // Handlers are attached after the View menu may have been removed, and Frm8_2_Closed
            // detaches them with the same walk.
            foreach (ToolStripMenuItem menuItem in this.MainMenu1.Items)
            {
                this.AddMenuItemHandlers(menuItem);
            }

            using (NorveTor.SQL.Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
            {
                SetPeriodFromDate(connection);
            }

            this.Changes = 0;
            WindowState = FormManager.GetDefaultWindowState(this);
        }

        /// <summary>
        /// Only a close started by the user, by Windows shutdown or by Task Manager asks about
        /// unsaved edits; other close reasons go through without asking. Cancel keeps the form
        /// open. Yes saves and keeps the form open if Changes is still non-zero afterwards. No lets
        /// it close.
        /// </summary>
        private void Frm8_2_FormClosing(Object eventSender, FormClosingEventArgs eventArgs)
        {
            switch (eventArgs.CloseReason)
            {
                case CloseReason.WindowsShutDown:
                case CloseReason.UserClosing:
                case CloseReason.TaskManagerClosing:
                    switch (FormManager.Frm_Ext_Msg(Changes))
                    {
                        case MBMessageBox.VBMsgBoxResult.vbCancel:
                            eventArgs.Cancel = true;
                            break;
                        case MBMessageBox.VBMsgBoxResult.vbYes:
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

        private void Frm8_2_Closed(Object eventSender, System.EventArgs eventArgs)
        {
            // Detaches the menu key handlers attached at Load before Frm_Unl_Glb is called for
            // this form.
            foreach (ToolStripMenuItem menuItem in this.MainMenu1.Items)
            {
                this.RemoveMenuItemHandlers(menuItem);
            }
            FormManager.Frm_Unl_Glb(this);
        }

        public void mnu_Context_Click(Object eventSender, System.EventArgs eventArgs)
        {
            // Opens help at this form's HelpContextID, set in the designer, and disposes the
            // manager right after.
            using (HelpManager helpManager = new HelpManager(HelpSystem.RalviZo, GateKeeper.GetProductEdition()))
            {
                helpManager.ShowHelp(HelpContextID);
            }
        }

        public void Mnu_Copy_Click(Object eventSender, System.EventArgs eventArgs)
        {
            CpyTxt = FormManager.Frm_Cpy_Txt(this);
        }

        public void Mnu_Count_Click(Object eventSender, System.EventArgs eventArgs)
        {
            using (var connection = DatabaseConnection.singleton.Database.CreateConnection())
            {
                int Count = 0;
                // Counts records in ThsFle through Dbs_Rcd_Cnt; the shown record is not touched.
                Count = DBFunctions.Dbs_Rcd_Cnt(connection, ThsFle);
                MBMessageBox.mbMsgBox(Count.ToString() + " records found.");
            }
        }

        /// <summary>
        /// Voiding is a status change saved through the normal save path. It therefore passes every
        /// save check and, like any successful save, ends with a cleared form.
        /// </summary>
        public void Mnu_Delete_Click(Object eventSender, System.EventArgs eventArgs)
        {
            // An expired subscription blocks voiding with standard message 35.
            if (GlobalConstants.IsExpiredSubscription)
            {
                int Response = 0;
                MessageStrings.Std_Msg(35, ref Response, "");
                return;
            }
            // Supervisors may always void; other users need a non-zero FrmVoid, copied at Load.
            if (!Security.IsCurrentUserSupervisor && FrmVoid == 0)
            {
                MBMessageBox.mbMsgBox("You have not been granted rights to void records in this company!");
                return;
            }

            if ((MBMessageBox.mbMsgBox("You are about to void this record.\n\nDo you want to continue?", 36) == (int)DialogResult.No))
            {
                return;
            }

            // Writing "2 - Void" fires Text1_TextChanged, which writes the same label back because
            // the text already parses to 2.
            Text1[21].Text = "2 - Void";
            Mnu_Save_Click(Mnu_Save, eventArgs);
        }

        public void Mnu_Exit_Click(Object eventSender, EventArgs eventArgs)
        {
            // Same unsaved-edit rules as the other exits: Cancel stays, and Yes saves but stays if
            // the save left Changes non-zero; otherwise the form closes.
            switch (FormManager.Frm_Ext_Msg(Changes))
            {
                case MBMessageBox.VBMsgBoxResult.vbCancel:
                    return;
                case MBMessageBox.VBMsgBoxResult.vbYes:
                    Mnu_Save_Click(Mnu_Save, eventArgs);
                    if (Changes != 0)
                    {
                        return;
                    }
                    break;
            }

            Close();
        }

        public void Mnu_Find_Click(Object eventSender, EventArgs eventArgs)
        {
            // Opens the query window for this table with the find and drill globals set. FndQry is
            // held at -1 only for the length of the Frm_Shw_Frm call.
            GlobalConstants.FndQry = -1;
            GlobalConstants.DlgTxt = ThsFle;
            GlobalConstants.QGrdDrill = 1;
            FormManager.Frm_Shw_Frm(Queries.DefInstance, 1);
            GlobalConstants.FndQry = 0;
        }

        public void mnu_Help_Click(System.Object eventSender, System.EventArgs eventArgs)
        {

        }

        /// <summary>
        /// Clears the form for a new entry after the unsaved-edit check. It resets the defaults,
        /// menu and button enablement, field-history state and the posting period.
        /// </summary>
        public void Mnu_New_Click(Object eventSender, EventArgs eventArgs)
        {
            switch (FormManager.Frm_Ext_Msg(Changes))
            {
                case MBMessageBox.VBMsgBoxResult.vbCancel:
                    return;
                case MBMessageBox.VBMsgBoxResult.vbYes:
                    Mnu_Save_Click(Mnu_Save, eventArgs);
                    if (Changes != 0)
                    {
                        return;
                    }
                    break;
            }

            // Frm_Clr_Frm empties the bound controls and may change Changes, which is zeroed again
            // at the end.
            FormManager.Frm_Clr_Frm(this, ref Changes);
            Text1[21].Text = "1 - Open";
            Text1[14].Text = "32 - Eqp Cost";
            VndCstCde = "";
            ImportantNotes.Visible = false;
            Mnu_Delete.Enabled = false;
            // Paste and period change apply only to a new entry; Dsp_Rcd turns them off for a
            // stored record.
            Mnu_Paste.Enabled = true;
            Mnu_Source.Enabled = false;
            Mnu_Period.Enabled = true;
            mbToolBar1.SetCommandButtonEnablement("btnCut", false);
            mbToolBar1.SetCommandButtonEnablement("btnPaste", true);
            mbToolBar1.SetCommandButtonEnablement("btnPeriod", true);
            Btn_View[0].Enabled = false;
            this.headerHistories = new List<FieldChange>();
            this.Mnu_ViewFieldHistory.Checked = false;
            this.Mnu_ViewRecordHistory.Enabled = false;
            this.Mnu_ViewFieldHistory.Enabled = false;
            IsShowingFieldHistory = false;

            using (NorveTor.SQL.Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
            {
                // If the date box still has text after clearing, the period follows that date;
                // otherwise the company default is used.
                if (Text1[2].Text.Length > 0)
                {
                    SetPeriodFromDate(connection);
                }
                else
                {
                    SetPeriodToCompanyDefault(connection);
                }
            }

            // Zeroed last so that none of the resets above leave the blank form marked as edited.
            Changes = 0;
        }

        public void Mnu_Notes_Click(Object eventSender, EventArgs eventArgs)
        {
            // The text held before editing is kept and passed to DisplayImportantNote, which
            // compares it with the edited notes when refreshing the panel.
            string existingNotes = Text1[99].Text;
            FormManager.Frm_Edt_Nte(Text1[99], ref Changes);
            if (GlobalConstants.HideImportantNotesPopUpOnSave == false)
            {
                DisplayImportantNote(existingNotes);
            }
            else
            {
                this.ImportantNotes.Visible = false;
            }
        }

        public void Mnu_Paste_Click(Object eventSender, EventArgs eventArgs)
        {
            // Fills the form from the copied text, then treats the result as a new open entry. The
            // period follows the pasted date, status and source are reset, and the ledger record
            // number is cleared so the copy carries no ledger link.
            FormManager.Frm_Pst_Txt(ThsFle, ref Changes, this, CpyTxt);

            using (NorveTor.SQL.Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
            {
                SetPeriodFromDate(connection);
            }

            Text1[21].Text = "1 - Open";
            Text1[14].Text = "32 - Eqp Cost";
            Text1[19].Text = "";
        }

        public void Mnu_Period_Click(Object eventSender, EventArgs eventArgs)
        {
            string Msg = string.Empty;

            // The global is overwritten with this form's value before Frm_Act_Prd runs. For a new
            // record, shown by an empty number box, the period boxes are then refreshed from the
            // toolbar.
            GlobalConstants.PmPrd = FrmPrd;
            FormManager.Frm_Act_Prd(this, true);
            if ((Text1[0].Text == ""))
            {
                using (NorveTor.SQL.Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
                {
                    FormManager.UpdatePeriodInfoFields(connection, mbToolBar1, Text1[5], Text1[33], Text1[32]);
                }
            }
        }

        public void Mnu_Print_Click(Object eventSender, EventArgs eventArgs)
        {
            // Unsaved edits are settled first so the report reads the stored row.
            switch (FormManager.Frm_Ext_Msg(Changes))
            {
                case MBMessageBox.VBMsgBoxResult.vbCancel:
                    return;
                case MBMessageBox.VBMsgBoxResult.vbYes:
                    Mnu_Save_Click(Mnu_Save, eventArgs);
                    if (Changes != 0)
                    {
                        return;
                    }
                    break;
            }
            // Pairs the key column with the shown number, for example "eqpcst.recnum,125", and
            // menu path 8, 2, 0 selects this form's report. Modal is converted to 1 or 0 according
            // to whether this form is shown modally.
            GlobalConstants.PrtRecNum = "eqpcst.recnum," + Text1[0].Text;
            GlobalConstants.RptMn1 = 8;
            GlobalConstants.RptMn2 = 2;
            GlobalConstants.RptMn3 = 0;
            FormManager.Frm_Shw_Frm(ReportPrinting.DefInstance, System.Convert.ToInt32(Modal));
        }

        public void Mnu_Recall_Click(Object eventSender, EventArgs eventArgs)
        {
            using (var connection = DatabaseConnection.singleton.Database.CreateConnection())
            {
                switch (FormManager.Frm_Ext_Msg(Changes))
                {
                    case MBMessageBox.VBMsgBoxResult.vbCancel:
                        return;
                    case MBMessageBox.VBMsgBoxResult.vbYes:
                        Mnu_Save_Click(Mnu_Save, eventArgs);
                        if (Changes != 0)
                        {
                            return;
                        }
                        break;
                }
                // Shows the record that Frm_Lst_Rcd returns, using LstRcd.
                Dsp_Rcd(connection, FormManager.Frm_Lst_Rcd(ref LstRcd, this));
                FormManager.Frm_Nxt_Tab(this);
            }
        }

        /// <summary>
        /// Validates the form, writes it in one transaction and then clears it. Every return before
        /// the end leaves Changes as it was, which is how callers detect that nothing was saved.
        /// </summary>
        public void Mnu_Save_Click(Object eventSender, EventArgs eventArgs)
        {
            using (NorveTor.SQL.Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
            {
                decimal Rtn_Rsp = 0;
                string CrrPwd = string.Empty;
                int LctLoc = 0;
                int LctPrd = 0;
                int EqpOpr = 0;
                decimal RcdNum = 0;

                // A true result from Sec_Msg means the user lacks save rights under FrmSave.
                if (MessageStrings.Sec_Msg(GlobalConstants.CurUsr, FrmSave))
                {
                    return;
                }

                RcdNum = MBString.Str_Num_Val(Text1[0].Text);
                // The toolbar gives the posting period in LctPrd and the year in LctLoc; the alert
                // below records the year as PostingYear.
                mbToolBar1.GetPeriodAndYearFromButton(out LctPrd, out LctLoc);

                // A 0 from Frm_Vfy_Txt means a field failed verification.
                if ((FormManager.Frm_Vfy_Txt(this, RcdNum) == 0))
                {
                    return;
                }
                // The main equipment (7) and operated equipment (6) boxes are compared after
                // numeric parsing, and equal values stop the save with focus on the operated
                // equipment box.
                if (MBString.Str_Num_Val(Text1[7].Text) == MBString.Str_Num_Val(Text1[6].Text))
                {
                    MBMessageBox.mbMsgBox("Unable to save. The same equipment cannot be listed in both Equipment fields on the same record!");
                    FormManager.Frm_Set_Fcs(Text1[6]);
                    return;
                }
                var isNewRecord = false;
                // An empty record number means a new record. Only new records get the posting-date
                // check and the two equipment status checks, mode 0 for the main equipment and
                // mode 1 for the operated equipment.
                if ((Text1[0].Text == ""))
                {
                    isNewRecord = true;
                    Control postingDate = Text1[2];
                    // Pst_Msg gets the date box by ref and returns -1 to stop the save.
                    if (MessageStrings.Pst_Msg(LctPrd, LctLoc, ref postingDate) == -1)
                    {
                        return;
                    }
                    if (DBFunctions.Dbs_Eqp_Sts(connection, 0, MBString.Str_Num_Val(Text1[7].Text), EqpOpr))
                    {
                        FormManager.Frm_Set_Fcs(Text1[7]);
                        return;
                    }
                    if (DBFunctions.Dbs_Eqp_Sts(connection, 1, MBString.Str_Num_Val(Text1[6].Text), EqpOpr))
                    {
                        FormManager.Frm_Set_Fcs(Text1[6]);
                        return;
                    }

                }

                var strGUID = string.Empty;
                try
                {
                    using (var transaction = connection.BeginTransaction())
                    {
                        // A 0 result means nothing was saved; returning disposes the transaction
                        // without Commit.
                        Rtn_Rsp = DBFunctions.Dbs_Sav_Frm(transaction, ref LstRcd, ThsFle, this, CrrPwd, out strGUID);
                        if (Rtn_Rsp == 0)
                            return;

                        // Search for any important notes.
                        if (isNewRecord)
                        {
                            // For a new record, a mismatch between the date and the chosen period
                            // raises a program alert. The alert is written in the same
                            // transaction, so it commits or fails with the record. The saved
                            // record number Rtn_Rsp identifies the record, and 32 marks its
                            // source.
                            var cstDateMismatch = DateFunctions.AlertPostDateMismatch(transaction, LctPrd, LctLoc, Text1[2].Text);
                            if (cstDateMismatch)
                            {
                                ProgramAlert cstAlert = ProgramAlertManager.InitializeAlert();
                                cstAlert.RecordNumber = Rtn_Rsp;
                                cstAlert.DrillTable = "eqpcst";
                                cstAlert.TransactionSource = 32;
                                cstAlert.TransactionEnteredBy = GlobalConstants.CurUsr;
                                cstAlert.PostDateMismatch = cstDateMismatch;
                                cstAlert.PostingYear = LctLoc;
                                cstAlert.Period = LctPrd;
                                cstAlert.TransactionDate = Text1[2].Text;
                                ProgramAlertManager.SendProgamAlerts(transaction, cstAlert);
                            }
                        }

                        transaction.Commit();
                    }
                }
                catch (SQLException ex)
                {
                    // A database error shows its message and returns with Changes still set, so
                    // the edits stay on screen.
                    MessageStrings.ShowSQLErrorMessage(ex.Message);
                    return;
                }
               
                if (GlobalConstants.AssNew == -1)
                {
                    // When AssNew is -1, the saved number is passed to Dbs_Sav_Frm_AssNewMsg.
                    DBFunctions.Dbs_Sav_Frm_AssNewMsg(Rtn_Rsp);
                }
                Changes = 0;
                // Changes is zeroed first so the New handler's unsaved-edit check sees a clean
                // form. Callers that want the saved record shown again must keep its number before
                // saving, as the history and security handlers do.
                Mnu_New_Click(Mnu_New, eventArgs);
            }
        }

        public void Mnu_Source_Click(Object eventSender, EventArgs eventArgs)
        {
            // Same action as the Go to Source button, with that button as sender so its index and
            // Tag apply.
            Btn_View_Click(Btn_View[0], eventArgs);
        }

        public void Mnu_Undo_Click(Object eventSender, System.EventArgs eventArgs)
        {
            // Sends Ctrl+Z to whatever control has focus.
            SendKeys.Send("^Z");
        }

        /// <summary>
        /// Normalises the status box: a typed code is replaced by its label, so "2" becomes "2 -
        /// Void". Other codes are left as typed, and other boxes are ignored.
        /// </summary>
        private void Text1_TextChanged(Object eventSender, EventArgs eventArgs)
        {
            int TrnTyp = 0;
            int Index = System.Array.IndexOf(Text1, eventSender);
            switch (Index)
            {
                case 21:
                    TrnTyp = (int)MBString.Str_Num_Val(Text1[21].Text);
                    switch (TrnTyp)
                    {
                        case 1:
                            Text1[21].Text = "1 - Open";
                            break;
                        case 2:
                            Text1[21].Text = "2 - Void";
                            break;
                    }
                    break;
            }
        }

        private void Text1_Enter(Object eventSender, EventArgs eventArgs)
        {
            string CstCde = string.Empty;
            LstFcs = 0;
            // When the cost-code box is entered empty on a new record and leaving the vendor box
            // set a default code, the box is filled as "code - name". The name is read from
            // cstcde, and the form is marked edited.
            if ((System.Array.IndexOf(Text1, eventSender) == 39 && Text1[39].Text == "" && Text1[0].Text == "" && VndCstCde != ""))
            {
                using (NorveTor.SQL.Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
                {
                    CstCde = MiddleMan.GetField(connection, "cstcde", "cdenme", VndCstCde, "recnum");
                    Text1[39].Text = VndCstCde + " - " + CstCde;
                    Changes = -1;
                }
            }
            // The shared got-focus handling runs for each box, after any default above.
            FormManager.Frm_Txt_Gfc(ref Changes, Text1[System.Array.IndexOf(Text1, eventSender)]);
        }

        private void Text1_KeyDown(Object eventSender, KeyEventArgs eventArgs)
        {
            var KeyCode = (int)eventArgs.KeyCode;
            // KeyData holds the modifier flags above the low 16 bits, so dividing by 65536 turns
            // them into small numbers: Shift gives 1, Control 2 and Alt 4. Ctrl+Shift+S is
            // 0x30053, which gives 3.
            int Shift = (int)eventArgs.KeyData / 65536;
            // Same mode rules as the combo key handlers: history mode swallows every key and only
            // F12 opens a field's change list, while security mode passes only F7.
            if (IsShowingFieldHistory)
            {
                if (((VbxTextBox)eventSender).HasChangeHistory && eventArgs.KeyCode == (Keys)System.Windows.Forms.Shortcut.F12)
                {
                    VbxTextBox textBox = (VbxTextBox)eventSender;
                    RecordHistory.ShowFieldHistory(this.headerHistories, textBox.DataField, "Equipment Cost", Text1[0].Text, this);
                }
                eventArgs.Handled = true;
                return;
            }
            if (IsShowingSecurity && eventArgs.KeyCode != Keys.F7)
            {
                eventArgs.Handled = true;
                return;
            }
            // A key typed in a box clears the hover flag, so validation on leaving is not skipped.
            LstFcs = 0;
            FormManager.Frm_Key_Dwn(Text1[System.Array.IndexOf(Text1, eventSender)], KeyCode, Shift, ref Changes);
            if (IsShowingSecurity)
            {
                FormManager.UpdateSecurityIndicator(Text1[System.Array.IndexOf(Text1, eventSender)]);
            }
        }

        private void Text1_KeyPress(Object eventSender, KeyPressEventArgs eventArgs)
        {
            var KeyAscii = Convert.ToInt32(eventArgs.KeyChar);
            // Frm_Txt_Lng may alter the character and Changes; a 0 result swallows the key.
            FormManager.Frm_Txt_Lng(ref Changes, ref KeyAscii, Text1[System.Array.IndexOf(Text1, eventSender)]);
            if (KeyAscii == (short)Keys.None)
            {
                eventArgs.Handled = true;
            }
            eventArgs.KeyChar = Convert.ToChar(KeyAscii);
        }

        /// <summary>
        /// Runs on leaving any box. Leaving the record-number box with a positive number displays
        /// that record; otherwise the field is validated unless a toolbar or lookup button is under
        /// the mouse. Defaults that depend on the field are then filled in.
        /// </summary>
        private void Text1_Leave(Object eventSender, EventArgs eventArgs)
        {
            string CostCode = string.Empty;
            string EquipmentNumber = string.Empty;
            string EquipmentType = string.Empty;
            string GuidKey = string.Empty;
            int Response = 0;
            decimal Text = 0;
            // The jump branch comes before both LstFcs branches, so a jump to a record never runs
            // field validation.
            if ((System.Array.IndexOf(Text1, eventSender) == 0 && MBString.Str_Num_Val(Text1[0].Text) > 0))
            {
                using (NorveTor.SQL.Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
                {
                    Text = MBString.Str_Num_Val(Text1[0].Text);
                    Dsp_Rcd(connection, Text);
                }
            }
            else if (LstFcs == -1)
            {
                // The hover flag is used only once, so the next Leave validates normally.
                LstFcs = 0;
            }
            else if (LstFcs == 0)
            {
                Response = FormManager.Frm_Txt_Lfc(Text1[System.Array.IndexOf(Text1, eventSender)]);
            }
            // Dependent defaults are filled only while this form is the active one, matched by
            // caption, so focus moving to another window does not trigger the lookups.
            if (Form.ActiveForm != null)
            {
                if ((Text1[System.Array.IndexOf(Text1, eventSender)].FindForm().Text == Form.ActiveForm.Text))
                {
                    using (NorveTor.SQL.Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
                    {
                        // Leaving the vendor box on a new record reads two tab-separated defaults
                        // from actpay for that record number. The first becomes VndCstCde for the
                        // cost-code box, and the second selects the default entry in Combo4.
                        if (System.Array.IndexOf(Text1, eventSender) == 8 && Text1[8].Text != "" && Text1[0].Text == "")
                        {
                            EquipmentNumber = MBString.Str_Num_Val(Text1[8].Text).ToString();
                            GuidKey = MiddleMan.GetField(connection, "actpay", "cdedft,typdft", EquipmentNumber, "recnum");
                            VndCstCde = MBString.Str_Nxt_Str(1, ref GuidKey, "\t");
                            CostCode = MBString.Str_Nxt_Str(1, ref GuidKey, "\t");
                            ListBoxManager.Lst_Dft_Cmb(1, Combo4, CostCode);
                        }
                        // Leaving the operated equipment box on a new record reads unttyp from
                        // eqpmnt and selects that value in the unit combo, Combo3.
                        if (System.Array.IndexOf(Text1, eventSender) == 6 && Text1[6].Text != "" && Text1[0].Text == "")
                        {
                            EquipmentType = MBString.Str_Num_Val(Text1[6].Text).ToString();
                            CostCode = MiddleMan.GetField(connection, "eqpmnt", "unttyp", EquipmentType, "recnum");
                            ListBoxManager.Lst_Dft_Cmb(1, Combo3, CostCode);
                        }
                        // Leaving the date box on a new record moves the posting period to match
                        // the date.
                        if (System.Array.IndexOf(Text1, eventSender) == 2 && MBString.Str_Num_Val(Text1[0].Text) == 0)
                        {
                            SetPeriodFromDate(connection);
                        }
                    }
                }
            }
        }

        private void Frm8_2_Shown(object sender, EventArgs e)
        {
            // Once the form is shown, the caption is fitted to the width. A drill-in number left
            // in GlobalConstants.DlgDrl is then displayed and cleared, so it is used only once.
            Text = FormManager.GetDynamicWindowTitle(this.formBasicCaption, Width, this.Font, ControlBox, MinimizeBox, MaximizeBox);
            if (MBString.Str_Num_Val(GlobalConstants.DlgDrl) > 0.0M)
            {
                using (NorveTor.SQL.Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
                {
                    Dsp_Rcd(connection, MBString.Str_Num_Val(GlobalConstants.DlgDrl));
                    GlobalConstants.DlgDrl = "";
                }
            }
        }

        private void Frm8_2_KeyDown(object sender, KeyEventArgs eventArgs)
        {
            // Only Space is checked against the view modes here; character keys are caught in
            // Frm8_2_KeyPress. Keys that no control handled then go to the toolbar hot-key
            // processor.
            if (eventArgs.KeyCode == Keys.Space) eventArgs.Handled = BlockKeyEntry(sender, (ushort)eventArgs.KeyCode, false);

            // Handle any data entry controll toolbar hot keys. Only handles key events not already handled by a data entry control.
            if (!eventArgs.Handled)
            {
                FormManager.DataControlHotKeyProcessor(this, mbToolBar1, eventArgs, ref this.isDisplayingRecord);
            }
        }

        private void Mnu_ViewRecordHistory_Click(object sender, EventArgs e)
        {
            // Gathers the audit history for the shown record from eqpcst and from each child table
            // under the same record number, then shows it all in one sortable list.
            decimal curRecordNumber = MBString.Str_Num_Val(this.Text1[0].Text);
            List<AuditRecord> auditRecords = RecordHistory.GetCompleteHistoryForRecord("eqpcst", curRecordNumber);

            List<string> childTables = DataDefs.GetChildTables("eqpcst");
            foreach (string childTable in childTables)
            {
                auditRecords.AddRange(RecordHistory.GetCompleteHistoryForRecord(childTable, curRecordNumber));

            }

            RecordHistory.DisplayRecordHistory(new SortableBindingList<AuditRecord>(auditRecords), $"History for Equipment Cost {this.Text1[0].Text}", this);
        }

        private void Mnu_ViewFieldHistory_Click(object sender, EventArgs e)
        {
            using (var connection = DatabaseConnection.singleton.Database.CreateConnection())
            {
                // CheckOnClick has already flipped Checked when this runs, so Checked holds the
                // requested state. Turning the mode on first leaves security mode and then settles
                // unsaved edits: Yes saves and redisplays, No redisplays the stored copy, and
                // Cancel or a failed save unchecks the menu. Turning it off redisplays the record.
                if (this.Mnu_ViewFieldHistory.Checked)
                {
                    if (IsShowingSecurity) // It is not possible to enter field history mode while viewing security
                    {
                        this.Mnu_ViewSecurity.PerformClick();
                    }

                    if (this.Changes != 0) // unsaved changes -> prompt the user how to handle those changes
                    {
                        DialogResult result = (DialogResult)MBMessageBox.mbMsgBox(RecordHistory.UnsavedChangesMessageText, 3); // Yes No Cancel
                        if (result == DialogResult.Yes)
                        {
                            // The number is kept before saving because the save clears the form.
                            decimal curRecordNum = MBString.Str_Num_Val(this.Text1[0].Text);
                            this.Mnu_Save.PerformClick();
                            if (this.Changes != 0)
                            {
                                this.Mnu_ViewFieldHistory.Checked = false;
                                return;
                            }
                            // Mnu_New_Click, run by the save, unchecks this item, so it is checked
                            // again here.
                            this.Mnu_ViewFieldHistory.Checked = true;
                            this.Dsp_Rcd(connection, curRecordNum);
                        }
                        else if (result == DialogResult.No)
                        {
                            this.Dsp_Rcd(connection, MBString.Str_Num_Val(this.Text1[0].Text));
                        }
                        else // cancel
                        {
                            this.Mnu_ViewFieldHistory.Checked = false;
                            return;
                        }
                    }
                    this.IsShowingFieldHistory = true;
                    SetFieldHistoryIndicators();
                }
                else
                {
                    this.IsShowingFieldHistory = false;
                    this.Dsp_Rcd(connection, MBString.Str_Num_Val(this.Text1[0].Text));
                }
            }
        }

        private void SetFieldHistoryIndicators()
        {
            // Loads the field changes for the shown record and flags the controls that have
            // history; the last-update time is not used.
            decimal curRecordNum = MBString.Str_Num_Val(this.Text1[0].Text);
            DateTime lastUpdateDateTime;

            this.headerHistories = RecordHistory.GetFieldChangesForRecord("eqpcst", curRecordNum, out lastUpdateDateTime);
            FormManager.SetHistoryFlagForControls(this, this.headerHistories);
        }

        private void Frm8_2_KeyPress(object sender, KeyPressEventArgs eventArgs)
        {
            // Blocks character entry in the view modes, with the reminder prompt turned on.
            eventArgs.Handled = BlockKeyEntry(sender, (int)Keys.None, true);
        }

        /// <summary>
        /// Returns true to swallow the key while history or security viewing is on and focus is
        /// outside the record-number box. With showMessage set, it also offers to leave the mode by
        /// clicking the matching menu item. Returns false in normal entry mode.
        /// </summary>
        private bool BlockKeyEntry(object sender, int KeyAscii, bool showMessage)
        {
            if (IsShowingFieldHistory && this.ActiveControl != Text1[0] && KeyAscii != 123) // ascii 123 = '{'
            {
                if (showMessage && (DialogResult)MBMessageBox.mbMsgBox(RecordHistory.InViewHistoryModeReminderMessageText, 4) == DialogResult.Yes) // Yes No
                {
                    this.Mnu_ViewFieldHistory.PerformClick();
                }
                return true;
            }
            if (IsShowingSecurity && this.ActiveControl != this.Text1[0] && KeyAscii != 118) // not a 'v' and not in the find field
            {
                if (showMessage && (DialogResult)MBMessageBox.mbMsgBox("Reminder: Entry cannot be done while viewing security.\n\nDo you want to exit this mode and return to normal entry mode?", 4) == DialogResult.Yes) // Yes No
                {
                    this.Mnu_ViewSecurity.PerformClick();
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Walks the menu tree and attaches the F7 security handler to each drop-down that holds
        /// tagged leaf items, once however many tagged items it holds.
        /// </summary>
        private void AddMenuItemHandlers(ToolStripMenuItem menuItem)
        {
            for (int i = 0; i < menuItem.DropDownItems.Count; i++)
            {
                if (!(menuItem.DropDownItems[i] is ToolStripSeparator))
                {
                    if (menuItem.DropDownItems[i] is ToolStripMenuItem)
                    {
                        if (((ToolStripMenuItem)menuItem.DropDownItems[i]).DropDownItems.Count > 0)
                        {
                            this.AddMenuItemHandlers((ToolStripMenuItem)menuItem.DropDownItems[i]);
                        }
                        else if (menuItem.DropDownItems[i].Tag != null)
                        {
                            menuItem.DropDown.KeyDown -= this.DropDownItem_KeyDown;
                            menuItem.DropDown.KeyDown += this.DropDownItem_KeyDown;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Mirrors AddMenuItemHandlers, so each handler that was attached is removed.
        /// </summary>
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
                        else if (menuItem.DropDownItems[i].Tag != null)
                        {
                            // Removing a handler that was never attached has no effect, so extra
                            // passes do no harm.
                            menuItem.DropDown.KeyDown -= this.DropDownItem_KeyDown;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Only F7 acts: it calls SetOptionSecurity for the open drop-down and refreshes that
        /// drop-down's indicators when security viewing is on.
        /// </summary>
        private void DropDownItem_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode != Keys.F7)
            {
                return;
            }
            var dropDown = (ToolStripDropDownMenu)sender;
            FormManager.SetOptionSecurity(dropDown);
            if (IsShowingSecurity)
            {
                FormManager.UpdateSecurityIndicatorForMenuItem(this, dropDown);
            }
        }

        private void Mnu_ViewSecurity_Click(object sender, EventArgs eventArgs)
        {
            // As with field history, Checked already holds the requested state. Turning the mode
            // on leaves history mode and settles unsaved edits. On No, the stored record is
            // redisplayed when it exists in the table; otherwise the form is cleared, since an
            // unsaved new entry has nothing to reload.
            if (this.Mnu_ViewSecurity.Checked)
            {
                if (IsShowingFieldHistory) // It is not possible to enter security mode while viewing field history
                {
                    this.Mnu_ViewFieldHistory.PerformClick();
                }

                if (this.Changes != 0) // unsaved changes -> prompt the user how to handle those changes
                {
                    // The number is read before a save clears the form.
                    var curRecordNum = MBString.Str_Num_Val(this.Text1[0].Text);
                    var bullet = (Char)(int)'•';
                    var message = "This record contains unsaved changes. Do you want to save these changes before viewing security?\n\n" +
                                  "   " + bullet + " Click Yes to save your changes.\n" +
                                  "   " + bullet + " Click No to discard your changes.\n" +
                                  "   " + bullet + " Click Cancel to return to the record without viewing security.";
                    DialogResult result = (DialogResult)MBMessageBox.mbMsgBox(message, 3); // Yes No Cancel
                    if (result == DialogResult.Yes)
                    {
                        this.Mnu_Save.PerformClick();
                        if (this.Changes != 0)
                        {
                            this.Mnu_ViewSecurity.Checked = false;
                            return;
                        }
                        else
                        {
                            using (var connection = DatabaseConnection.singleton.Database.CreateConnection())
                            {
                                this.Dsp_Rcd(connection, curRecordNum);
                            }
                        }
                    }
                    else if (result == DialogResult.No)
                    {
                        using (var connection = DatabaseConnection.singleton.Database.CreateConnection())
                        {
                            if (MiddleMan.RecordExists(connection, ThsFle, curRecordNum.ToString(), "recnum"))
                            {
                                this.Dsp_Rcd(connection, curRecordNum);
                            }
                            else
                            {
                                this.Changes = 0;
                                this.Mnu_New.PerformClick();
                            }
                        }
                    }
                    else // cancel
                    {
                        this.Mnu_ViewSecurity.Checked = false;
                        return;
                    }
                }
                this.IsShowingSecurity = true;
                // Indicators are set on both the form's controls and MainMenu1.
                FormManager.SetSecurityIndicators(this, this.MainMenu1);
            }
            else
            {
                this.IsShowingSecurity = false;
                FormManager.ClearSecurityIndicators(this, this.MainMenu1);
                // The branch depends on whether the record-number box is enabled; when it is not,
                // the record is displayed again by its number.
                if (this.Text1[0].Enabled)
                {
                    this.Mnu_New.PerformClick(); // get this out of security mode but don't fetch the record again.
                }
                else
                {
                    using (var connection = DatabaseConnection.singleton.Database.CreateConnection())
                    {
                        this.Dsp_Rcd(connection, MBString.Str_Num_Val(this.Text1[0].Text));
                    }
                }
            }
        }


        /// <summary>
        /// Sets the posting information based on the transaction date.
        /// </summary>
        private void SetPeriodFromDate(NorveTor.SQL.Connection connection)
        {
            var periodChanged = FormManager.SetPostingPeriodFromDate(connection, mbToolBar1, Text1[2].Text);

            // The period and year boxes are refreshed only when the date actually changed the
            // toolbar period.
            if (periodChanged)
                FormManager.UpdatePeriodInfoFields(
                    connection,
                    this.mbToolBar1,
                    this.Text1[5],
                    this.Text1[33],
                    this.Text1[32]);
        }

        /// <summary>
        /// Sets the period toolbar button to company default. Used on New and Recall
        /// </summary>
        private void SetPeriodToCompanyDefault(NorveTor.SQL.Connection connection)
        {
            // When UsePeriodSetFromDate is off, nothing changes and the toolbar keeps its current
            // period.
            if (GlobalConstants.UsePeriodSetFromDate)
            {
                this.mbToolBar1.SetPostingPeriodOnButton(LedgerProps.DefaultPeriod, PeriodHelper.GetCurrentFiscalYear(connection));

                FormManager.UpdatePeriodInfoFields(
                    connection,
                    this.mbToolBar1,
                    this.Text1[5],
                    this.Text1[33],
                    this.Text1[32]);
            }
        }

        private void ImportantNotes_VisibleChanged(object sender, EventArgs e)
        {
            // Moves focus on only when the notes panel being hidden held focus at the last command
            // key.
            if (this.ImportantNotes.Visible == false && this.focusOnImportantNotes)
            {
                FormManager.Frm_Nxt_Tab(this);
            }
        }

        /// <summary>
        /// Hides the panel when the notes field is empty or GetImportantNotes returns nothing;
        /// otherwise hands the text to the panel. existingNotes is empty when called after a record
        /// is displayed.
        /// </summary>
        private void DisplayImportantNote(string existingNotes = "")
        {
            if (string.IsNullOrEmpty(Text1[99].Text))
            {
                this.ImportantNotes.Visible = false;
                return;
            }

            var notesText = MBString.GetImportantNotes(this.Text1[99].Text, existingNotes);
            if (!string.IsNullOrEmpty(notesText))
            {
                this.ImportantNotes.SetText(notesText);
            }
            else
            {
                this.ImportantNotes.Visible = false;
            }
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // Return or Escape while the notes panel is visible hides the panel and consumes the
            // key, so the key never reaches the form's controls. Focus ownership is recorded first
            // so that the VisibleChanged handler can decide whether to move focus on.
            this.focusOnImportantNotes = this.ActiveControl == this.ImportantNotes;
            if (this.ImportantNotes.Visible)
            {
                if (keyData == Keys.Return || keyData == Keys.Escape)
                {
                    this.ImportantNotes.Visible = false;
                    return true;
                }
            }

            return base.ProcessCmdKey(ref msg, keyData);
        }
    }
}
