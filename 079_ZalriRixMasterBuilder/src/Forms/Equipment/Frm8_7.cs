/*
 * Runs a single-record entry window for equipment revenue rows in the "eqprvw" file: it loads a
 * record by number, lets the user edit, void, copy, paste, print and save it, and writes each save
 * in one database transaction. Most fields sit in the sparse Text1 array, and Array.IndexOf on an
 * event sender gives the slot number the rest of the form uses: 0 is the record number, 2 the
 * date, 6 and 7 the equipment boxes, 21 the status and 99 the notes. Toolbar buttons are routed
 * into the same Mnu_*_Click handlers the menus use. Dsp_Rcd sets the menu and toolbar state for a
 * displayed record, and Mnu_New_Click sets it for a new one. The integer Changes is the shared
 * unsaved-edit flag, and a save counts as failed whenever Changes is still nonzero afterwards. The
 * View menu turns on field-history and security modes, which stop normal key entry through the
 * KeyDown handlers and BlockKeyEntry.
 */
namespace ZalriRix.MasterBuilder.Forms.Equipment {
    using NorveTor.SQL;
    using ZalriRix.BusinessLogic;
    using ZalriRix.DataAccess;
    using ZalriRix.HelpViewer;
    using ZalriRix.MasterBuilder.AppInit;
    using ZalriRix.MasterBuilder.CodePort;
    using ZalriRix.MasterBuilder.CodePort.Controls;
    using ZalriRix.MasterBuilder.Data;
    using ZalriRix.MasterBuilder.FieldValidation;
    using ZalriRix.MasterBuilder.Forms.Common;
    using ZalriRix.MasterBuilder.Forms.ProjectManagement;
    using ZalriRix.MasterBuilder.Properties;
    using ZalriRix.MasterBuilder.UIManagement;
    using ZalriRix.MasterBuilder.UserMessages;
    using ZalriRix.MasterBuilder.Utilities;
    using ZalriRix.Messaging;
    using ZalriRix.ReportManager;
    using ZalriRix.StringUtilities;
    using Str = ZalriRix.StringUtilities.MBString;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Drawing;
    using System.Reflection;
    using System.Windows.Forms;

    /// <summary>
    /// Summary description for Frm8_7.
    /// </summary>
    internal class Frm8_7 : VbxForm
    {
        /// <summary>
        /// Last record number as text. DBFunctions display and save calls update it by reference,
        /// and Previous, Next and Recall start from it.
        /// </summary>
        private string LstRcd = string.Empty;
        /// <summary>
        /// Name of the file every DBFunctions call works on. It stays empty until MyOnLoad assigns
        /// "eqprvw", so database work has to come after load.
        /// </summary>
        private string ThsFle = string.Empty;
        /// <summary>
        /// Text captured by Mnu_Copy_Click and handed back to Frm_Pst_Txt by Mnu_Paste_Click. It
        /// stays empty until a copy has been made.
        /// </summary>
        private string CpyTxt = string.Empty;
        /// <summary>
        /// Caption as designed. MyOnLoad captures it before Frm8_7_Shown swaps Text for the dynamic
        /// title, so that title is always built from the original caption.
        /// </summary>
        private string formBasicCaption = string.Empty;
        /// <summary>
        /// Holds 0 while focus or typing is in a Text1 box. It becomes -1 while the pointer is
        /// over, or focus is on, a lookup, shortcut or toolbar command button. Text1_Leave skips
        /// its field-leave processing unless this is 0.
        /// </summary>
        int LstFcs;
        /// <summary>
        /// Unsaved-edit flag, shared with FormManager by reference. Nonzero means pending edits
        /// (combo clicks set -1), and 0 follows a load, a clear or a successful save. Callers of
        /// Mnu_Save_Click test it afterwards to learn whether the save went through.
        /// </summary>
        int Changes;
        /// <summary>
        /// Owned by Dbs_Dsp_Rcd, which receives it by reference on every display.
        /// </summary>
        decimal PrvRcd;
        /// <summary>
        /// Permission values copied from GlobalConstants.PmVoid, PmSave and PmPrd in MyOnLoad.
        /// FrmSave goes to Sec_Msg, FrmVoid gates voiding, and FrmPrd is written back to PmPrd
        /// before the period dialog.
        /// </summary>
        int FrmVoid, FrmSave, FrmPrd;
        /// <summary>
        /// Field changes for the displayed record. SetFieldHistoryIndicators fills it and the F12
        /// handlers read it. It is replaced with an empty list on New and in Dsp_Rcd's 0 branch, so
        /// one record's history never shows against another.
        /// </summary>
        private List<FieldChange> headerHistories = new List<FieldChange>();
        /// <summary>
        /// Set in ProcessCmdKey to whether the important-notes panel held focus when a command key
        /// arrived.
        /// </summary>
        private bool focusOnImportantNotes = false;
        /// <summary>
        /// Lets MyOnLoad run only once even though both BackgroundLoad and the Load event call it.
        /// A second run would add the combo items again and attach the toolbar handlers twice.
        /// </summary>
        private bool OnLoadRan = false;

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
        public System.Windows.Forms.ToolStripMenuItem Mnu_Copy;
        public System.Windows.Forms.ToolStripMenuItem Mnu_Paste;
        public System.Windows.Forms.ToolStripSeparator Mnu_EditSep;
        public System.Windows.Forms.ToolStripMenuItem Mnu_Notes;
        public System.Windows.Forms.ToolStripSeparator Mnu_EditSep2;
        public System.Windows.Forms.ToolStripMenuItem Mnu_Period;
        public System.Windows.Forms.ToolStripMenuItem Mnu_Undo;
        public System.Windows.Forms.ToolStripMenuItem Mnu_Edit;
        public System.Windows.Forms.ToolStripMenuItem Mnu_Source;
        public System.Windows.Forms.ToolStripMenuItem Mnu_Options;
        public System.Windows.Forms.ToolStripMenuItem Mnu_Context;
        public System.Windows.Forms.ToolStripMenuItem Mnu_Help;
        public System.Windows.Forms.MenuStrip MainMenu1;
        private VbxPictureBox _Btn_Find_0;
        private System.Windows.Forms.Button _Btn_View_1;
        private VbxTextBox _Text1_6;
        private VbxTextBox _Text1_23;
        public VbxComboBox Combo3;
        public VbxComboBox Combo2;
        private VbxTextBox _Text1_14;
        private VbxTextBox _Text1_21;
        private VbxTextBox _Text1_11;
        private VbxTextBox _Text1_10;
        private VbxTextBox _Text1_7;
        private VbxTextBox _Text1_39;
        private VbxTextBox _Text1_99;
        private VbxTextBox _Text1_19;
        private VbxTextBox _Text1_13;
        private VbxTextBox _Text1_2;
        private VbxTextBox _Text1_3;
        private VbxTextBox _Text1_1;
        private VbxTextBox _Text1_4;
        private VbxTextBox _Text1_27;
        private System.Windows.Forms.Button _Btn_Wnd_0;
        private System.Windows.Forms.Button _Btn_Sht_0;
        private VbxTextBox _Text1_0;
        public System.Windows.Forms.StatusStrip StatusBar1;
        private System.Windows.Forms.ToolStripStatusLabel StatuBar1;
        private VbxPanel vbxPanel1;
        private System.Windows.Forms.GroupBox groupBox1;
        public MBToolBar mbToolBar1;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem Mnu_Exit;
        private VbxTextBox _Text1_28;
        private VbxTextBox _Text1_5;
        private System.Windows.Forms.ToolStripMenuItem Mnu_View;
        private System.Windows.Forms.ToolStripMenuItem Mnu_ViewRecordHistory;
        private System.Windows.Forms.ToolStripMenuItem Mnu_ViewFieldHistory;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem Mnu_ViewSecurity;
        public AlertNotes ImportantNotes;

        /// <summary>
        /// Control arrays filled by the Initialize* methods. Handlers map a sender back to its slot
        /// with Array.IndexOf. Slots that have no control stay null, such as Btn_View[0] and most
        /// of Text1.
        /// </summary>
        public VbxPictureBox[] Btn_Find = new VbxPictureBox[1];
        public System.Windows.Forms.Button[] Btn_Sht = new System.Windows.Forms.Button[1];
        public System.Windows.Forms.Button[] Btn_View = new System.Windows.Forms.Button[2];
        public System.Windows.Forms.Button[] Btn_Wnd = new System.Windows.Forms.Button[1];
        public System.Windows.Forms.Label[] Label1 = new System.Windows.Forms.Label[2];
        public System.Windows.Forms.Label[] Shape1 = new System.Windows.Forms.Label[1];
        public System.Windows.Forms.Label[] Shape2 = new System.Windows.Forms.Label[1];
        /// <summary>
        /// Only slots 0 to 7, 10, 11, 13, 14, 19, 21, 23, 27, 28, 39 and 99 hold controls. Slot
        /// numbers serve as field identifiers throughout the form, so a box must keep its index
        /// when it is moved or renamed.
        /// </summary>
        public VbxTextBox[] Text1 = new VbxTextBox[100];

        #region Default Instance

        /// <summary>
        /// Passed by reference to DataControlHotKeyProcessor in Frm8_7_KeyDown, which owns its
        /// value.
        /// </summary>
        private bool isDisplayingRecord = false;
        private static Frm8_7 m_vb6FormDefInstance;
        /// <summary>
        /// True only while the DefInstance getter is constructing a form. It tells the constructor
        /// to register that form as the default instance.
        /// </summary>
        private static bool m_InitializingDefInstance;
        /// <summary>
        /// Lazily created shared instance. Once the held form is disposed, the next read builds a
        /// new one. The setter lets callers replace or clear it.
        /// </summary>
        public static Frm8_7 DefInstance
        {
            get
            {
                if (m_vb6FormDefInstance == null || m_vb6FormDefInstance.IsDisposed)
                {
                    m_InitializingDefInstance = true;
                    m_vb6FormDefInstance = new Frm8_7();
                    m_InitializingDefInstance = false;
                    // Only instances created by this getter get mHasDefInstance set.
                    m_vb6FormDefInstance.mHasDefInstance = true;
                }
                return m_vb6FormDefInstance;
            }
            set
            {
                m_vb6FormDefInstance = value;
            }
        }

        #endregion

        public Frm8_7()
        {
            // A form registers itself as the default only when none exists. Even then it does so
            // only if DefInstance is building it or its own type declares the program's entry
            // point.
            if (m_vb6FormDefInstance == null)
            {
                if (m_InitializingDefInstance)
                {
                    m_vb6FormDefInstance = this;
                }
                else
                {
                    // Any exception from the entry-point check, such as EntryPoint being null, is
                    // swallowed, and the form stays a non-default instance.
                    try
                    {
                        // the form is its own startup object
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
            // The control arrays below can be filled only after InitializeComponent has created
            // the controls they point at.
            InitializeComponent();
            InitializeText1();
            InitializeBtn_Find();
            InitializeBtn_View();
            InitializeBtn_Sht();
            InitializeBtn_Wnd();
        }

        [DebuggerNonUserCode]
        protected override void Dispose(bool Disposing)
        {
            // components owns the ToolTip, so disposing it here ends the tooltip's life with the
            // form.
            if (Disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(Disposing);
        }

        /// <summary>
        /// Designer layout for the whole window. Each Text1 box's DataField names the column it
        /// binds to. _Text1_5 and _Text1_28 get no event handlers, so they never reach the Text1_*
        /// handlers. HelpContextID 1529 set here is what mnu_Context_Click opens.
        /// </summary>
        [DebuggerStepThrough]
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Drawing.StringFormat stringFormat1 = new System.Drawing.StringFormat();
            System.Drawing.StringFormat stringFormat2 = new System.Drawing.StringFormat();
            this.ToolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this._Btn_Find_0 = new VbxPictureBox();
            this._Btn_View_1 = new System.Windows.Forms.Button();
            this._Btn_Wnd_0 = new System.Windows.Forms.Button();
            this._Btn_Sht_0 = new System.Windows.Forms.Button();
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
            this.Mnu_Copy = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_Paste = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_EditSep = new System.Windows.Forms.ToolStripSeparator();
            this.Mnu_Notes = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_EditSep2 = new System.Windows.Forms.ToolStripSeparator();
            this.Mnu_Period = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_Undo = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_View = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_ViewRecordHistory = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_ViewFieldHistory = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.Mnu_ViewSecurity = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_Options = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_Source = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_Help = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_Context = new System.Windows.Forms.ToolStripMenuItem();
            this._Text1_6 = new VbxTextBox();
            this._Text1_23 = new VbxTextBox();
            this.Combo3 = new VbxComboBox();
            this.Combo2 = new VbxComboBox();
            this._Text1_14 = new VbxTextBox();
            this._Text1_21 = new VbxTextBox();
            this._Text1_11 = new VbxTextBox();
            this._Text1_10 = new VbxTextBox();
            this._Text1_7 = new VbxTextBox();
            this._Text1_39 = new VbxTextBox();
            this._Text1_99 = new VbxTextBox();
            this._Text1_19 = new VbxTextBox();
            this._Text1_13 = new VbxTextBox();
            this._Text1_2 = new VbxTextBox();
            this._Text1_3 = new VbxTextBox();
            this._Text1_1 = new VbxTextBox();
            this._Text1_4 = new VbxTextBox();
            this._Text1_27 = new VbxTextBox();
            this._Text1_0 = new VbxTextBox();
            this.StatusBar1 = new System.Windows.Forms.StatusStrip();
            this.StatuBar1 = new System.Windows.Forms.ToolStripStatusLabel();
            this.vbxPanel1 = new VbxPanel();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.mbToolBar1 = new MBToolBar();
            this.panel1 = new System.Windows.Forms.Panel();
            this._Text1_28 = new VbxTextBox();
            this._Text1_5 = new VbxTextBox();
            this.ImportantNotes = new AlertNotes();
            ((System.ComponentModel.ISupportInitialize)(this._Btn_Find_0)).BeginInit();
            this.MainMenu1.SuspendLayout();
            this.StatusBar1.SuspendLayout();
            this.vbxPanel1.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.panel1.SuspendLayout();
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
            this._Btn_Find_0.Location = new System.Drawing.Point(32, 99);
            this._Btn_Find_0.MouseIcon = null;
            this._Btn_Find_0.Name = "_Btn_Find_0";
            this._Btn_Find_0.Redraw = true;
            this._Btn_Find_0.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Btn_Find_0.Size = new System.Drawing.Size(4, 20);
            this._Btn_Find_0.TabIndex = 47;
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
            // _Btn_View_1
            // 
            this._Btn_View_1.BackColor = System.Drawing.SystemColors.Control;
            this._Btn_View_1.Cursor = System.Windows.Forms.Cursors.Default;
            this._Btn_View_1.ForeColor = System.Drawing.SystemColors.ControlText;
            this._Btn_View_1.Location = new System.Drawing.Point(5, 3);
            this._Btn_View_1.Name = "_Btn_View_1";
            this._Btn_View_1.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Btn_View_1.Size = new System.Drawing.Size(130, 25);
            this._Btn_View_1.TabIndex = 46;
            this._Btn_View_1.TabStop = false;
            this._Btn_View_1.Text = "Go to Transaction";
            this.ToolTip1.SetToolTip(this._Btn_View_1, "Displays the journal transactions");
            this._Btn_View_1.UseVisualStyleBackColor = true;
            this._Btn_View_1.Click += new System.EventHandler(this.Btn_View_Click);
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
            this._Btn_Wnd_0.Image = Resources.Lookup;
            this._Btn_Wnd_0.Location = new System.Drawing.Point(5, 99);
            this._Btn_Wnd_0.Name = "_Btn_Wnd_0";
            this._Btn_Wnd_0.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Btn_Wnd_0.Size = new System.Drawing.Size(20, 23);
            this._Btn_Wnd_0.TabIndex = 23;
            this._Btn_Wnd_0.TabStop = false;
            this.ToolTip1.SetToolTip(this._Btn_Wnd_0, "Display lookup window");
            this._Btn_Wnd_0.UseVisualStyleBackColor = false;
            this._Btn_Wnd_0.Visible = false;
            this._Btn_Wnd_0.Click += new System.EventHandler(this.Btn_Wnd_Click);
            this._Btn_Wnd_0.Enter += new System.EventHandler(this.Btn_Wnd_Enter);
            this._Btn_Wnd_0.MouseEnter += new System.EventHandler(this.Btn_Wnd_MouseEnter);
            this._Btn_Wnd_0.MouseLeave += new System.EventHandler(this.Btn_Wnd_MouseLeave);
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
            this._Btn_Sht_0.Image = Resources.Shortcut;
            this._Btn_Sht_0.Location = new System.Drawing.Point(42, 100);
            this._Btn_Sht_0.Name = "_Btn_Sht_0";
            this._Btn_Sht_0.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Btn_Sht_0.Size = new System.Drawing.Size(20, 23);
            this._Btn_Sht_0.TabIndex = 22;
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
            this.MainMenu1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.Mnu_File,
            this.Mnu_Edit,
            this.Mnu_View,
            this.Mnu_Options,
            this.Mnu_Help});
            this.MainMenu1.Location = new System.Drawing.Point(0, 0);
            this.MainMenu1.Name = "MainMenu1";
            this.MainMenu1.Size = new System.Drawing.Size(758, 24);
            this.MainMenu1.TabIndex = 50;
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
            this.Mnu_Delete.Size = new System.Drawing.Size(193, 22);
            this.Mnu_Delete.Text = "&Void Revenue Record";
            this.Mnu_Delete.Click += new System.EventHandler(this.Mnu_Delete_Click);
            // 
            // Mnu_Copy
            // 
            this.Mnu_Copy.Name = "Mnu_Copy";
            this.Mnu_Copy.Size = new System.Drawing.Size(193, 22);
            this.Mnu_Copy.Text = "&Copy Revenue Record";
            this.Mnu_Copy.Click += new System.EventHandler(this.Mnu_Copy_Click);
            // 
            // Mnu_Paste
            // 
            this.Mnu_Paste.Name = "Mnu_Paste";
            this.Mnu_Paste.Size = new System.Drawing.Size(193, 22);
            this.Mnu_Paste.Text = "&Paste Revenue Record";
            this.Mnu_Paste.Click += new System.EventHandler(this.Mnu_Paste_Click);
            // 
            // Mnu_EditSep
            // 
            this.Mnu_EditSep.Name = "Mnu_EditSep";
            this.Mnu_EditSep.Size = new System.Drawing.Size(190, 6);
            // 
            // Mnu_Notes
            // 
            this.Mnu_Notes.Name = "Mnu_Notes";
            this.Mnu_Notes.Size = new System.Drawing.Size(193, 22);
            this.Mnu_Notes.Text = "Revenue Record &Notes";
            this.Mnu_Notes.Click += new System.EventHandler(this.Mnu_Notes_Click);
            // 
            // Mnu_EditSep2
            // 
            this.Mnu_EditSep2.Name = "Mnu_EditSep2";
            this.Mnu_EditSep2.Size = new System.Drawing.Size(190, 6);
            // 
            // Mnu_Period
            // 
            this.Mnu_Period.Name = "Mnu_Period";
            this.Mnu_Period.ShortcutKeys = System.Windows.Forms.Keys.M | System.Windows.Forms.Keys.Control;
            this.Mnu_Period.Size = new System.Drawing.Size(193, 22);
            this.Mnu_Period.Text = "P&eriod";
            this.Mnu_Period.Click += new System.EventHandler(this.Mnu_Period_Click);
            // 
            // Mnu_Undo
            // 
            this.Mnu_Undo.Name = "Mnu_Undo";
            this.Mnu_Undo.ShortcutKeys = System.Windows.Forms.Keys.Z | System.Windows.Forms.Keys.Control;
            this.Mnu_Undo.Size = new System.Drawing.Size(193, 22);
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
            this.Mnu_Options.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.Mnu_Source});
            this.Mnu_Options.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Mnu_Options.Name = "Mnu_Options";
            this.Mnu_Options.Size = new System.Drawing.Size(61, 20);
            this.Mnu_Options.Text = "&Options";
            // 
            // Mnu_Source
            // 
            this.Mnu_Source.Name = "Mnu_Source";
            this.Mnu_Source.ShortcutKeys = System.Windows.Forms.Keys.F1 | System.Windows.Forms.Keys.Control;
            this.Mnu_Source.Size = new System.Drawing.Size(212, 22);
            this.Mnu_Source.Tag = "NOTSECURE";
            this.Mnu_Source.Text = "&Go to Transaction";
            this.Mnu_Source.Click += new System.EventHandler(this.Mnu_Source_Click);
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
            // _Text1_6
            // 
            this._Text1_6.AcceptsReturn = true;
            this._Text1_6.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_6.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_6.DataChanged = true;
            this._Text1_6.DataField = "eqprvw.eqpmnt";
            this._Text1_6.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_6.HasChangeHistory = false;
            this._Text1_6.HasSecurity = false;
            this._Text1_6.HideCaret = false;
            this._Text1_6.IsGridTextBox = false;
            this._Text1_6.KillF7Default = false;
            this._Text1_6.Location = new System.Drawing.Point(95, 54);
            this._Text1_6.MaxLength = 0;
            this._Text1_6.Name = "_Text1_6";
            this._Text1_6.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_6.SelectTextOnEnter = true;
            this._Text1_6.Size = new System.Drawing.Size(200, 23);
            this._Text1_6.SuppressMessages = false;
            this._Text1_6.SuppressSelectOnFocus = false;
            this._Text1_6.TabIndex = 9;
            this._Text1_6.Tag = " ";
            this._Text1_6.Text = "Equipment#";
            this._Text1_6.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_6.TextChanged += new System.EventHandler(this.Text1_TextChanged);
            this._Text1_6.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_6.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_6.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_6.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // _Text1_23
            // 
            this._Text1_23.AcceptsReturn = true;
            this._Text1_23.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_23.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_23.DataChanged = true;
            this._Text1_23.DataField = "eqprvw.eqpqty";
            this._Text1_23.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_23.HasChangeHistory = false;
            this._Text1_23.HasSecurity = false;
            this._Text1_23.HideCaret = false;
            this._Text1_23.IsGridTextBox = false;
            this._Text1_23.KillF7Default = false;
            this._Text1_23.Location = new System.Drawing.Point(95, 135);
            this._Text1_23.MaxLength = 0;
            this._Text1_23.Name = "_Text1_23";
            this._Text1_23.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_23.SelectTextOnEnter = true;
            this._Text1_23.Size = new System.Drawing.Size(200, 23);
            this._Text1_23.SuppressMessages = false;
            this._Text1_23.SuppressSelectOnFocus = false;
            this._Text1_23.TabIndex = 12;
            this._Text1_23.Tag = " ";
            this._Text1_23.Text = "Quantity";
            this._Text1_23.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this._Text1_23.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_23.TextChanged += new System.EventHandler(this.Text1_TextChanged);
            this._Text1_23.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_23.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_23.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_23.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // Combo3
            // 
            this.Combo3.BackColor = System.Drawing.SystemColors.Window;
            this.Combo3.Cursor = System.Windows.Forms.Cursors.Default;
            this.Combo3.DataChanged = false;
            this.Combo3.DataField = "eqprvw.eqpunt";
            this.Combo3.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.Combo3.DropDownStyleIsDropDown = false;
            this.Combo3.ForeColor = System.Drawing.SystemColors.WindowText;
            this.Combo3.HasChangeHistory = false;
            this.Combo3.HasSecurity = false;
            this.Combo3.Location = new System.Drawing.Point(95, 108);
            this.Combo3.Name = "Combo3";
            this.Combo3.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.Combo3.Size = new System.Drawing.Size(200, 23);
            this.Combo3.TabIndex = 11;
            this.Combo3.Tag = "";
            this.Combo3.SelectedIndexChanged += new System.EventHandler(this.Combo3_SelectedIndexChanged);
            this.Combo3.Click += new System.EventHandler(this.Combo3_Click);
            this.Combo3.Enter += new System.EventHandler(this.Combo3_Enter);
            this.Combo3.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Combo3_KeyDown);
            this.Combo3.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Combo3_KeyPress);
            // 
            // Combo2
            // 
            this.Combo2.BackColor = System.Drawing.SystemColors.Window;
            this.Combo2.Cursor = System.Windows.Forms.Cursors.Default;
            this.Combo2.DataChanged = false;
            this.Combo2.DataField = "eqprvw.eqptyp";
            this.Combo2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.Combo2.DropDownStyleIsDropDown = false;
            this.Combo2.ForeColor = System.Drawing.SystemColors.WindowText;
            this.Combo2.HasChangeHistory = false;
            this.Combo2.HasSecurity = false;
            this.Combo2.Location = new System.Drawing.Point(95, 81);
            this.Combo2.Name = "Combo2";
            this.Combo2.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.Combo2.Size = new System.Drawing.Size(200, 23);
            this.Combo2.TabIndex = 10;
            this.Combo2.Tag = "";
            this.Combo2.SelectedIndexChanged += new System.EventHandler(this.Combo2_SelectedIndexChanged);
            this.Combo2.Click += new System.EventHandler(this.Combo2_Click);
            this.Combo2.Enter += new System.EventHandler(this.Combo2_Enter);
            this.Combo2.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Combo2_KeyDown);
            this.Combo2.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Combo2_KeyPress);
            // 
            // _Text1_14
            // 
            this._Text1_14.AcceptsReturn = true;
            this._Text1_14.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_14.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_14.DataChanged = true;
            this._Text1_14.DataField = "eqprvw.srcnum";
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
            this._Text1_14.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_14.SelectTextOnEnter = true;
            this._Text1_14.Size = new System.Drawing.Size(100, 23);
            this._Text1_14.SuppressMessages = false;
            this._Text1_14.SuppressSelectOnFocus = false;
            this._Text1_14.TabIndex = 28;
            this._Text1_14.TabStop = false;
            this._Text1_14.Tag = "";
            this._Text1_14.Text = "Source";
            this._Text1_14.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_14.TextChanged += new System.EventHandler(this.Text1_TextChanged);
            this._Text1_14.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_14.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_14.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_14.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // _Text1_21
            // 
            this._Text1_21.AcceptsReturn = true;
            this._Text1_21.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_21.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_21.DataChanged = true;
            this._Text1_21.DataField = "eqprvw.status";
            this._Text1_21.Enabled = false;
            this._Text1_21.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_21.HasChangeHistory = false;
            this._Text1_21.HasSecurity = false;
            this._Text1_21.HideCaret = false;
            this._Text1_21.IsGridTextBox = false;
            this._Text1_21.KillF7Default = false;
            this._Text1_21.Location = new System.Drawing.Point(480, 60);
            this._Text1_21.MaxLength = 0;
            this._Text1_21.Name = "_Text1_21";
            this._Text1_21.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_21.SelectTextOnEnter = true;
            this._Text1_21.Size = new System.Drawing.Size(200, 23);
            this._Text1_21.SuppressMessages = false;
            this._Text1_21.SuppressSelectOnFocus = false;
            this._Text1_21.TabIndex = 7;
            this._Text1_21.TabStop = false;
            this._Text1_21.Tag = " ";
            this._Text1_21.Text = "Status";
            this._Text1_21.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_21.TextChanged += new System.EventHandler(this.Text1_TextChanged);
            this._Text1_21.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_21.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_21.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_21.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // _Text1_11
            // 
            this._Text1_11.AcceptsReturn = true;
            this._Text1_11.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_11.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_11.DataChanged = true;
            this._Text1_11.DataField = "eqprvw.usrnme";
            this._Text1_11.Enabled = false;
            this._Text1_11.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_11.HasChangeHistory = false;
            this._Text1_11.HasSecurity = false;
            this._Text1_11.HideCaret = false;
            this._Text1_11.IsGridTextBox = false;
            this._Text1_11.KillF7Default = false;
            this._Text1_11.Location = new System.Drawing.Point(270, 0);
            this._Text1_11.MaxLength = 0;
            this._Text1_11.Name = "_Text1_11";
            this._Text1_11.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_11.SelectTextOnEnter = true;
            this._Text1_11.Size = new System.Drawing.Size(100, 23);
            this._Text1_11.SuppressMessages = false;
            this._Text1_11.SuppressSelectOnFocus = false;
            this._Text1_11.TabIndex = 27;
            this._Text1_11.Tag = "";
            this._Text1_11.Text = "User";
            this._Text1_11.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_11.TextChanged += new System.EventHandler(this.Text1_TextChanged);
            this._Text1_11.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_11.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_11.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_11.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // _Text1_10
            // 
            this._Text1_10.AcceptsReturn = true;
            this._Text1_10.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_10.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_10.DataChanged = true;
            this._Text1_10.DataField = "eqprvw.rvnamt";
            this._Text1_10.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_10.HasChangeHistory = false;
            this._Text1_10.HasSecurity = false;
            this._Text1_10.HideCaret = false;
            this._Text1_10.IsGridTextBox = false;
            this._Text1_10.KillF7Default = false;
            this._Text1_10.Location = new System.Drawing.Point(115, 236);
            this._Text1_10.MaxLength = 0;
            this._Text1_10.Name = "_Text1_10";
            this._Text1_10.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_10.SelectTextOnEnter = true;
            this._Text1_10.Size = new System.Drawing.Size(200, 23);
            this._Text1_10.SuppressMessages = false;
            this._Text1_10.SuppressSelectOnFocus = false;
            this._Text1_10.TabIndex = 6;
            this._Text1_10.Tag = " ";
            this._Text1_10.Text = "Revenue";
            this._Text1_10.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this._Text1_10.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_10.TextChanged += new System.EventHandler(this.Text1_TextChanged);
            this._Text1_10.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_10.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_10.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_10.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // _Text1_7
            // 
            this._Text1_7.AcceptsReturn = true;
            this._Text1_7.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_7.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_7.DataChanged = true;
            this._Text1_7.DataField = "eqprvw.eqpnum";
            this._Text1_7.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_7.HasChangeHistory = false;
            this._Text1_7.HasSecurity = false;
            this._Text1_7.HideCaret = false;
            this._Text1_7.IsGridTextBox = false;
            this._Text1_7.KillF7Default = false;
            this._Text1_7.Location = new System.Drawing.Point(115, 60);
            this._Text1_7.MaxLength = 0;
            this._Text1_7.Name = "_Text1_7";
            this._Text1_7.RightToLeft = System.Windows.Forms.RightToLeft.No;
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
            this._Text1_7.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_7.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_7.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // _Text1_39
            // 
            this._Text1_39.AcceptsReturn = true;
            this._Text1_39.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_39.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_39.DataChanged = true;
            this._Text1_39.DataField = "eqprvw.cstcde";
            this._Text1_39.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_39.HasChangeHistory = false;
            this._Text1_39.HasSecurity = false;
            this._Text1_39.HideCaret = false;
            this._Text1_39.IsGridTextBox = false;
            this._Text1_39.KillF7Default = false;
            this._Text1_39.Location = new System.Drawing.Point(115, 177);
            this._Text1_39.MaxLength = 0;
            this._Text1_39.Name = "_Text1_39";
            this._Text1_39.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_39.SelectTextOnEnter = true;
            this._Text1_39.Size = new System.Drawing.Size(200, 23);
            this._Text1_39.SuppressMessages = false;
            this._Text1_39.SuppressSelectOnFocus = false;
            this._Text1_39.TabIndex = 5;
            this._Text1_39.Tag = " ";
            this._Text1_39.Text = "Cost Code";
            this._Text1_39.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_39.TextChanged += new System.EventHandler(this.Text1_TextChanged);
            this._Text1_39.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_39.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_39.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_39.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // _Text1_99
            // 
            this._Text1_99.AcceptsReturn = true;
            this._Text1_99.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_99.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_99.DataChanged = true;
            this._Text1_99.DataField = "eqprvw.ntetxt";
            this._Text1_99.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_99.HasChangeHistory = false;
            this._Text1_99.HasSecurity = false;
            this._Text1_99.HideCaret = false;
            this._Text1_99.IsGridTextBox = false;
            this._Text1_99.KillF7Default = false;
            this._Text1_99.Location = new System.Drawing.Point(20, 159);
            this._Text1_99.MaxLength = 0;
            this._Text1_99.Name = "_Text1_99";
            this._Text1_99.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_99.SelectTextOnEnter = true;
            this._Text1_99.Size = new System.Drawing.Size(35, 23);
            this._Text1_99.SuppressMessages = false;
            this._Text1_99.SuppressSelectOnFocus = false;
            this._Text1_99.TabIndex = 25;
            this._Text1_99.Tag = "ND";
            this._Text1_99.Text = "Notes (Invisible)";
            this._Text1_99.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_99.Visible = false;
            this._Text1_99.TextChanged += new System.EventHandler(this.Text1_TextChanged);
            this._Text1_99.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_99.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_99.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_99.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // _Text1_19
            // 
            this._Text1_19.AcceptsReturn = true;
            this._Text1_19.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_19.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_19.DataChanged = true;
            this._Text1_19.DataField = "eqprvw.lgrrec";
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
            this._Text1_19.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_19.SelectTextOnEnter = true;
            this._Text1_19.Size = new System.Drawing.Size(100, 23);
            this._Text1_19.SuppressMessages = false;
            this._Text1_19.SuppressSelectOnFocus = false;
            this._Text1_19.TabIndex = 15;
            this._Text1_19.Tag = "";
            this._Text1_19.Text = "Ledger Rec#";
            this._Text1_19.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this._Text1_19.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_19.TextChanged += new System.EventHandler(this.Text1_TextChanged);
            this._Text1_19.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_19.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_19.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_19.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // _Text1_13
            // 
            this._Text1_13.AcceptsReturn = true;
            this._Text1_13.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_13.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_13.DataChanged = true;
            this._Text1_13.DataField = "eqprvw.jobnum";
            this._Text1_13.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_13.HasChangeHistory = false;
            this._Text1_13.HasSecurity = false;
            this._Text1_13.HideCaret = false;
            this._Text1_13.IsGridTextBox = false;
            this._Text1_13.KillF7Default = false;
            this._Text1_13.Location = new System.Drawing.Point(95, 27);
            this._Text1_13.MaxLength = 0;
            this._Text1_13.Name = "_Text1_13";
            this._Text1_13.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_13.SelectTextOnEnter = true;
            this._Text1_13.Size = new System.Drawing.Size(200, 23);
            this._Text1_13.SuppressMessages = false;
            this._Text1_13.SuppressSelectOnFocus = false;
            this._Text1_13.TabIndex = 8;
            this._Text1_13.Tag = " ";
            this._Text1_13.Text = "Job#";
            this._Text1_13.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_13.TextChanged += new System.EventHandler(this.Text1_TextChanged);
            this._Text1_13.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_13.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_13.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_13.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // _Text1_2
            // 
            this._Text1_2.AcceptsReturn = true;
            this._Text1_2.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_2.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_2.DataChanged = true;
            this._Text1_2.DataField = "eqprvw.trndte";
            this._Text1_2.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_2.HasChangeHistory = false;
            this._Text1_2.HasSecurity = false;
            this._Text1_2.HideCaret = false;
            this._Text1_2.IsGridTextBox = false;
            this._Text1_2.KillF7Default = false;
            this._Text1_2.Location = new System.Drawing.Point(115, 96);
            this._Text1_2.MaxLength = 0;
            this._Text1_2.Name = "_Text1_2";
            this._Text1_2.RightToLeft = System.Windows.Forms.RightToLeft.No;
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
            this._Text1_2.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_2.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_2.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // _Text1_3
            // 
            this._Text1_3.AcceptsReturn = true;
            this._Text1_3.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_3.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_3.DataChanged = true;
            this._Text1_3.DataField = "eqprvw.dscrpt";
            this._Text1_3.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_3.HasChangeHistory = false;
            this._Text1_3.HasSecurity = false;
            this._Text1_3.HideCaret = false;
            this._Text1_3.IsGridTextBox = false;
            this._Text1_3.KillF7Default = false;
            this._Text1_3.Location = new System.Drawing.Point(115, 123);
            this._Text1_3.MaxLength = 0;
            this._Text1_3.Name = "_Text1_3";
            this._Text1_3.RightToLeft = System.Windows.Forms.RightToLeft.No;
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
            this._Text1_3.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_3.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_3.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // _Text1_1
            // 
            this._Text1_1.AcceptsReturn = true;
            this._Text1_1.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_1.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_1.DataChanged = true;
            this._Text1_1.DataField = "eqprvw.trnnum";
            this._Text1_1.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_1.HasChangeHistory = false;
            this._Text1_1.HasSecurity = false;
            this._Text1_1.HideCaret = false;
            this._Text1_1.IsGridTextBox = false;
            this._Text1_1.KillF7Default = false;
            this._Text1_1.Location = new System.Drawing.Point(115, 150);
            this._Text1_1.MaxLength = 0;
            this._Text1_1.Name = "_Text1_1";
            this._Text1_1.RightToLeft = System.Windows.Forms.RightToLeft.No;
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
            this._Text1_1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_1.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // _Text1_4
            // 
            this._Text1_4.AcceptsReturn = true;
            this._Text1_4.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_4.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_4.DataChanged = true;
            this._Text1_4.DataField = "eqprvw.entdte";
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
            this._Text1_4.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_4.SelectTextOnEnter = true;
            this._Text1_4.Size = new System.Drawing.Size(100, 23);
            this._Text1_4.SuppressMessages = false;
            this._Text1_4.SuppressSelectOnFocus = false;
            this._Text1_4.TabIndex = 13;
            this._Text1_4.Tag = "";
            this._Text1_4.Text = "Entry Date";
            this._Text1_4.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_4.TextChanged += new System.EventHandler(this.Text1_TextChanged);
            this._Text1_4.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_4.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_4.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_4.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // _Text1_27
            // 
            this._Text1_27.AcceptsReturn = true;
            this._Text1_27.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_27.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_27.DataChanged = true;
            this._Text1_27.DataField = "mscfld.postpr";
            this._Text1_27.Enabled = false;
            this._Text1_27.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_27.HasChangeHistory = false;
            this._Text1_27.HasSecurity = false;
            this._Text1_27.HideCaret = false;
            this._Text1_27.IsGridTextBox = false;
            this._Text1_27.KillF7Default = false;
            this._Text1_27.Location = new System.Drawing.Point(455, 0);
            this._Text1_27.MaxLength = 0;
            this._Text1_27.Name = "_Text1_27";
            this._Text1_27.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_27.SelectTextOnEnter = true;
            this._Text1_27.Size = new System.Drawing.Size(100, 23);
            this._Text1_27.SuppressMessages = false;
            this._Text1_27.SuppressSelectOnFocus = false;
            this._Text1_27.TabIndex = 14;
            this._Text1_27.Tag = "";
            this._Text1_27.Text = "Period";
            this._Text1_27.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_27.TextChanged += new System.EventHandler(this.Text1_TextChanged);
            this._Text1_27.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_27.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_27.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_27.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // _Text1_0
            // 
            this._Text1_0.AcceptsReturn = true;
            this._Text1_0.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_0.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_0.DataChanged = true;
            this._Text1_0.DataField = "eqprvw.recnum";
            this._Text1_0.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_0.HasChangeHistory = false;
            this._Text1_0.HasSecurity = false;
            this._Text1_0.HideCaret = false;
            this._Text1_0.IsGridTextBox = false;
            this._Text1_0.KillF7Default = false;
            this._Text1_0.Location = new System.Drawing.Point(10, 128);
            this._Text1_0.MaxLength = 0;
            this._Text1_0.Name = "_Text1_0";
            this._Text1_0.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_0.SelectTextOnEnter = true;
            this._Text1_0.Size = new System.Drawing.Size(54, 23);
            this._Text1_0.SuppressMessages = false;
            this._Text1_0.SuppressSelectOnFocus = false;
            this._Text1_0.TabIndex = 0;
            this._Text1_0.Tag = "ND";
            this._Text1_0.Text = "Record#";
            this._Text1_0.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_0.TextChanged += new System.EventHandler(this.Text1_TextChanged);
            this._Text1_0.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_0.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_0.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_0.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // StatusBar1
            // 
            this.StatusBar1.BackColor = System.Drawing.SystemColors.MenuBar;
            this.StatusBar1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.StatuBar1});
            this.StatusBar1.Location = new System.Drawing.Point(0, 381);
            this.StatusBar1.Name = "StatusBar1";
            this.StatusBar1.Size = new System.Drawing.Size(758, 22);
            this.StatusBar1.SizingGrip = false;
            this.StatusBar1.TabIndex = 54;
            // 
            // StatuBar1
            // 
            this.StatuBar1.Name = "StatuBar1";
            this.StatuBar1.Size = new System.Drawing.Size(743, 17);
            this.StatuBar1.Spring = true;
            this.StatuBar1.Text = "toolStripStatusLabel1";
            this.StatuBar1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // vbxPanel1
            // 
            this.vbxPanel1.Controls.Add(this._Text1_4);
            this.vbxPanel1.Controls.Add(this._Text1_27);
            this.vbxPanel1.Controls.Add(this._Text1_11);
            this.vbxPanel1.Controls.Add(this._Text1_19);
            this.vbxPanel1.Controls.Add(this._Text1_14);
            this.vbxPanel1.CurrentX = 0;
            this.vbxPanel1.CurrentY = 0;
            this.vbxPanel1.DataField = "";
            this.vbxPanel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.vbxPanel1.DrawMode = 0;
            this.vbxPanel1.DrawStyle = 0;
            this.vbxPanel1.DrawWidth = 1;
            this.vbxPanel1.FillColor = System.Drawing.SystemColors.ControlText;
            this.vbxPanel1.FillStyle = 0;
            this.vbxPanel1.Location = new System.Drawing.Point(0, 297);
            this.vbxPanel1.MouseIcon = null;
            this.vbxPanel1.Name = "vbxPanel1";
            this.vbxPanel1.PaintBackground = true;
            this.vbxPanel1.Redraw = true;
            this.vbxPanel1.Size = new System.Drawing.Size(758, 56);
            this.vbxPanel1.TabIndex = 55;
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
            this.groupBox1.Controls.Add(this._Text1_13);
            this.groupBox1.ForeColor = System.Drawing.SystemColors.ControlText;
            this.groupBox1.Location = new System.Drawing.Point(385, 101);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(355, 174);
            this.groupBox1.TabIndex = 8;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = " Work performed on ";
            // 
            // mbToolBar1
            // 
            this.mbToolBar1.BackColor = System.Drawing.SystemColors.MenuBar;
            this.mbToolBar1.Dock = System.Windows.Forms.DockStyle.Top;
            this.mbToolBar1.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.mbToolBar1.Location = new System.Drawing.Point(0, 24);
            this.mbToolBar1.Name = "mbToolBar1";
            this.mbToolBar1.Size = new System.Drawing.Size(758, 27);
            this.mbToolBar1.TabIndex = 56;
            this.mbToolBar1.TabStop = false;
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.SystemColors.MenuBar;
            this.panel1.Controls.Add(this._Text1_28);
            this.panel1.Controls.Add(this._Text1_5);
            this.panel1.Controls.Add(this._Btn_View_1);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 353);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(758, 28);
            this.panel1.TabIndex = 57;
            // 
            // _Text1_28
            // 
            this._Text1_28.AcceptsReturn = true;
            this._Text1_28.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_28.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_28.DataChanged = true;
            this._Text1_28.DataField = "eqprvw.postyr";
            this._Text1_28.Enabled = false;
            this._Text1_28.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_28.HasChangeHistory = false;
            this._Text1_28.HasSecurity = false;
            this._Text1_28.HideCaret = false;
            this._Text1_28.IsGridTextBox = false;
            this._Text1_28.KillF7Default = false;
            this._Text1_28.Location = new System.Drawing.Point(176, 4);
            this._Text1_28.MaxLength = 0;
            this._Text1_28.Name = "_Text1_28";
            this._Text1_28.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_28.SelectTextOnEnter = true;
            this._Text1_28.Size = new System.Drawing.Size(48, 23);
            this._Text1_28.SuppressMessages = false;
            this._Text1_28.SuppressSelectOnFocus = false;
            this._Text1_28.TabIndex = 96;
            this._Text1_28.TabStop = false;
            this._Text1_28.Tag = "ND";
            this._Text1_28.Text = "Year";
            this._Text1_28.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_28.Visible = false;
            // 
            // _Text1_5
            // 
            this._Text1_5.AcceptsReturn = true;
            this._Text1_5.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_5.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_5.DataChanged = true;
            this._Text1_5.DataField = "eqprvw.actprd";
            this._Text1_5.Enabled = false;
            this._Text1_5.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_5.HasChangeHistory = false;
            this._Text1_5.HasSecurity = false;
            this._Text1_5.HideCaret = false;
            this._Text1_5.IsGridTextBox = false;
            this._Text1_5.KillF7Default = false;
            this._Text1_5.Location = new System.Drawing.Point(139, 4);
            this._Text1_5.MaxLength = 0;
            this._Text1_5.Name = "_Text1_5";
            this._Text1_5.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_5.SelectTextOnEnter = true;
            this._Text1_5.Size = new System.Drawing.Size(32, 23);
            this._Text1_5.SuppressMessages = false;
            this._Text1_5.SuppressSelectOnFocus = false;
            this._Text1_5.TabIndex = 95;
            this._Text1_5.TabStop = false;
            this._Text1_5.Tag = "ND";
            this._Text1_5.Text = "Period";
            this._Text1_5.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_5.Visible = false;
            // 
            // ImportantNotes
            // 
            this.ImportantNotes.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.ImportantNotes.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.ImportantNotes.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.ImportantNotes.IsImportantNote = true;
            this.ImportantNotes.Location = new System.Drawing.Point(496, 60);
            this.ImportantNotes.Name = "ImportantNotes";
            this.ImportantNotes.Size = new System.Drawing.Size(244, 120);
            this.ImportantNotes.TabIndex = 193;
            this.ImportantNotes.TabStop = false;
            this.ImportantNotes.Visible = false;
            // 
            // Frm8_7
            // 
            this.BackColor = System.Drawing.SystemColors.Control;
            this.ClientSize = new System.Drawing.Size(758, 403);
            this.Controls.Add(this.ImportantNotes);
            this.Controls.Add(this.vbxPanel1);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.mbToolBar1);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this._Text1_0);
            this.Controls.Add(this.StatusBar1);
            this.Controls.Add(this._Btn_Find_0);
            this.Controls.Add(this._Text1_21);
            this.Controls.Add(this._Text1_99);
            this.Controls.Add(this._Btn_Wnd_0);
            this.Controls.Add(this._Btn_Sht_0);
            this.Controls.Add(this.MainMenu1);
            this.Controls.Add(this._Text1_10);
            this.Controls.Add(this._Text1_39);
            this.Controls.Add(this._Text1_3);
            this.Controls.Add(this._Text1_2);
            this.Controls.Add(this._Text1_1);
            this.Controls.Add(this._Text1_7);
            this.Cursor = System.Windows.Forms.Cursors.Default;
            this.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.HelpContextID = 1529;
            this.Icon = Resources.ProductIcon;
            this.Location = new System.Drawing.Point(56, 128);
            this.Name = "Frm8_7";
            this.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Tag = "Frm8_8";
            this.Text = "8-7 Equipment Revenue";
            this.Closed += new System.EventHandler(this.Frm8_7_Closed);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Frm8_7_FormClosing);
            this.Load += new System.EventHandler(this.Frm8_7_Load);
            this.Shown += new System.EventHandler(this.Frm8_7_Shown);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Frm8_7_KeyDown);
            this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Frm8_7_KeyPress);
            ((System.ComponentModel.ISupportInitialize)(this._Btn_Find_0)).EndInit();
            this.MainMenu1.ResumeLayout(false);
            this.MainMenu1.PerformLayout();
            this.StatusBar1.ResumeLayout(false);
            this.StatusBar1.PerformLayout();
            this.vbxPanel1.ResumeLayout(false);
            this.vbxPanel1.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private void InitializeText1()
        {
            // Each slot number here is the index the rest of the form uses, for example Text1[21]
            // for status and Text1[99] for notes.
            this.Text1[6] = _Text1_6;
            this.Text1[23] = _Text1_23;
            this.Text1[14] = _Text1_14;
            this.Text1[21] = _Text1_21;
            this.Text1[11] = _Text1_11;
            this.Text1[10] = _Text1_10;
            this.Text1[7] = _Text1_7;
            this.Text1[39] = _Text1_39;
            this.Text1[99] = _Text1_99;
            this.Text1[19] = _Text1_19;
            this.Text1[13] = _Text1_13;
            this.Text1[2] = _Text1_2;
            this.Text1[3] = _Text1_3;
            this.Text1[1] = _Text1_1;
            this.Text1[4] = _Text1_4;
            this.Text1[5] = _Text1_5;
            this.Text1[27] = _Text1_27;
            this.Text1[28] = _Text1_28;
            this.Text1[0] = _Text1_0;
        }

        private void InitializeBtn_Find()
        {
            this.Btn_Find[0] = _Btn_Find_0;
        }

        private void InitializeBtn_View()
        {
            // Only slot 1 is filled. Btn_View_Click therefore handles case 1, and Mnu_Source_Click
            // passes Btn_View[1] as the sender.
            this.Btn_View[1] = _Btn_View_1;
        }

        private void InitializeBtn_Sht()
        {
            this.Btn_Sht[0] = _Btn_Sht_0;
        }

        private void InitializeBtn_Wnd()
        {
            this.Btn_Wnd[0] = _Btn_Wnd_0;
        }

        /// <summary>
        /// Lets a caller do the load work before the form is shown. The OnLoadRan guard then makes
        /// the later Load event do nothing.
        /// </summary>
        public void BackgroundLoad()
        {
            MyOnLoad();
        }

        private void MyOnLoad()
        {
            if (OnLoadRan)
            {
                return;
            }
            OnLoadRan = true;

            // Snapshot of the global permission values at load time. Later reads use these fields,
            // not the globals.
            FrmSave = GlobalConstants.PmSave;
            FrmVoid = GlobalConstants.PmVoid;
            FrmPrd = GlobalConstants.PmPrd;

            // Items are added in code order, so each item's index equals its leading number: 0 to
            // 3 here and 0 to 5 for Combo3.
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

            // Must be set before Frm_Frm_Lod and every DBFunctions call, since they take it as the
            // file name.
            ThsFle = "eqprvw"; // assign current file

            formBasicCaption = this.Text;

            // Attaches the toolbar handlers with +=, which is one reason this method has to run
            // only once per form.
            ConfigureToolBar();

            FormManager.Frm_Frm_Lod(ref Changes, ThsFle, this); // setup form, set module level variables

            // New-record defaults: status 1 and source 33. Dsp_Rcd later reads these two numbers
            // to decide whether voiding is offered.
            Text1[21].Text = "1 - Open";
            Text1[14].Text = "33 - Eqp Rev";
            ImportantNotes.SetFonts();

            // No record is shown yet, so void (btnCut and Mnu_Delete) and the ledger drill stay
            // off until Dsp_Rcd loads one.
            mbToolBar1.SetCommandButtonEnablement("btnCut", false);
            Btn_View[1].Enabled = false;
            this.Mnu_Delete.Enabled = false;
            this.Mnu_Source.Enabled = false;

            // The hidden period and year boxes (Text1[5] and Text1[28]) become visible only when
            // this global asks for them.
            if (GlobalConstants.gblnQAShowHiddenPostingFields)
            {
                Text1[5].Visible = true;
                Text1[28].Visible = true;
            }

            // Supervisors keep the View menu, with the history items disabled until a record is
            // displayed. Everyone else loses the whole menu, including its Security item.
            if (Security.IsUserSupervisor(GlobalConstants.CurUsr))
            {
                this.Mnu_ViewRecordHistory.Enabled = false;
                this.Mnu_ViewFieldHistory.Enabled = false;
            }
            else
            {
                MainMenu1.Items.RemoveByKey("Mnu_View");
            }

            // The foreach casts every top-level item to ToolStripMenuItem. AddMenuItemHandlers
            // wires the F7 key handler into tagged drop-downs, and Frm8_7_Closed undoes it.
            foreach (ToolStripMenuItem menuHeader in MainMenu1.Items)
            {
                AddMenuItemHandlers(menuHeader);
            }

            using (Connection cnn = DatabaseConnection.singleton.Database.CreateConnection())
            {
                // Sets the posting period from whatever date the form holds at this point.
                SetPeriodFromDate(cnn);
            }

            // Clears whatever Frm_Frm_Lod and the default writes above left in Changes, so the
            // freshly loaded form starts with no pending edits.
            Changes = 0;

            if (GlobalConstants.UserSubjectToJobLevelSecurity)
            {
                // For users under job-level security the job box (Text1[13]) is marked as
                // required. Mnu_Save_Click enforces the same rule.
                FormManager.MakeFieldLabelRequiredAtRuntime(Text1[13]);
            }

            this.WindowState = FormManager.GetDefaultWindowState(this);
        }

        private void Frm8_7_Load(Object eventSender, EventArgs eventArgs)
        {
            MyOnLoad();
        }

        private void Frm8_7_FormClosing(Object eventSender, FormClosingEventArgs eventArgs)
        {
            CloseReason closeReason = eventArgs.CloseReason;
            // The unsaved-edit prompt applies only to closes started by the user, by Windows
            // shutdown or by Task Manager. Cancel keeps the form open. Yes saves, and keeps the
            // form open if the save leaves Changes nonzero. Any other answer lets the close go
            // ahead.
            if (closeReason == CloseReason.WindowsShutDown || closeReason == CloseReason.UserClosing || closeReason == CloseReason.TaskManagerClosing)
            {
                switch (FormManager.Frm_Ext_Msg(Changes))
                {
                    case (int)DialogResult.Cancel:
                        eventArgs.Cancel = true;
                        break;
                    case (int)DialogResult.Yes:
                        Mnu_Save_Click(Mnu_Save, eventArgs);
                        if (Changes != 0)
                        {
                            eventArgs.Cancel = true;
                        }
                        break;
                }
            }
        }

        private void Frm8_7_Closed(Object eventSender, EventArgs eventArgs)
        {
            // Mirrors MyOnLoad by removing the drop-down key handlers added there. The form is
            // then handed to Frm_Unl_Glb.
            foreach (ToolStripMenuItem menuHeader in MainMenu1.Items)
            {
                RemoveMenuItemHandlers(menuHeader);
            }

            FormManager.Frm_Unl_Glb(this);
        }

        #region Event Handlers

        private void Combo2_Click(Object eventSender, EventArgs eventArgs)
        {

            // Any click marks the record as edited. SelectedIndexChanged also routes here, so a
            // selection made by code counts as an edit too.
            Changes = -1;

        }

        private void Combo2_SelectedIndexChanged(System.Object eventSender, System.EventArgs eventArgs)
        {
            Combo2_Click(eventSender, eventArgs);
        }

        private void Combo2_Enter(Object eventSender, EventArgs eventArgs)
        {

            FormManager.Frm_Cmb_Gfc(Combo2);

        }

        private void Combo2_KeyDown(Object eventSender, KeyEventArgs eventArgs)
        {
            int KeyAscii = (int)eventArgs.KeyCode;
            int Shift = (int)eventArgs.KeyData / 0x10000;


            // In field-history mode every key is swallowed. If the key is F12 and the combo is
            // flagged HasChangeHistory, that field's history from headerHistories is shown first.
            if (IsShowingFieldHistory)
            {
                if (((VbxComboBox)eventSender).HasChangeHistory)
                {
                    if (eventArgs.KeyCode == Keys.F12)
                    {
                        VbxComboBox box = (VbxComboBox)eventSender;
                        RecordHistory.ShowFieldHistory(headerHistories, box.DataField, "Equipment Revenue", Text1[0].Text, this);
                    }
                }
                eventArgs.Handled = true;
                return;
            }
            else if (IsShowingSecurity)
            {
                // In security mode only F7 reaches Frm_Cmb_Dwn. Afterwards the combo's security
                // highlight is refreshed.
                if (eventArgs.KeyCode != Keys.F7)
                {
                    eventArgs.Handled = true;
                    return;
                }
            }
            FormManager.Frm_Cmb_Dwn(Combo2, ref KeyAscii);

            if (IsShowingSecurity)
            {
                FormManager.UpdateSecurityIndicator(Combo2);
            }
        }

        private void Combo2_KeyPress(Object eventSender, KeyPressEventArgs eventArgs)
        {
            int index = eventArgs.KeyChar;


            // Frm_Cmb_Prs may rewrite the character code by reference. A result of 0 swallows the
            // key, and any other value replaces the typed character.
            FormManager.Frm_Cmb_Prs(ref index);
            if (index == 0)
            {
                eventArgs.Handled = true;
            }
            eventArgs.KeyChar = Convert.ToChar(index);
        }

        private void Combo3_Click(Object eventSender, EventArgs eventArgs)
        {

            // Same edit marking as Combo2_Click, and also reached from SelectedIndexChanged.
            Changes = -1;

        }

        private void Combo3_SelectedIndexChanged(System.Object eventSender, System.EventArgs eventArgs)
        {
            Combo3_Click(eventSender, eventArgs);
        }

        private void Combo3_Enter(Object eventSender, EventArgs eventArgs)
        {

            FormManager.Frm_Cmb_Gfc(Combo3);

        }

        private void Combo3_KeyDown(Object eventSender, KeyEventArgs eventArgs)
        {
            int KeyAscii = (int)eventArgs.KeyCode;
            // Same mode handling as Combo2_KeyDown: field-history mode swallows every key after an
            // optional F12 history view, and security mode lets only F7 through.
            if (IsShowingFieldHistory)
            {
                if (((VbxComboBox)eventSender).HasChangeHistory)
                {
                    if (eventArgs.KeyCode == Keys.F12)
                    {
                        VbxComboBox box = (VbxComboBox)eventSender;
                        RecordHistory.ShowFieldHistory(headerHistories, box.DataField, "Equipment Revenue", Text1[0].Text, this);
                    }
                }
                eventArgs.Handled = true;
                return;
            }
            else if (IsShowingSecurity)
            {
                if (eventArgs.KeyCode != Keys.F7)
                {
                    eventArgs.Handled = true;
                    return;
                }
            }
            FormManager.Frm_Cmb_Dwn(Combo3, ref KeyAscii);

            if (IsShowingSecurity)
            {
                FormManager.UpdateSecurityIndicator(Combo3);
            }
        }

        private void Combo3_KeyPress(Object eventSender, KeyPressEventArgs eventArgs)
        {
            int index = eventArgs.KeyChar;


            // Same rewrite rule as Combo2_KeyPress: 0 swallows the key.
            FormManager.Frm_Cmb_Prs(ref index);
            if (index == 0)
            {
                eventArgs.Handled = true;
            }
            eventArgs.KeyChar = Convert.ToChar(index);
        }

        private void Text1_TextChanged(Object eventSender, EventArgs eventArgs)
        {
            int state;
            int Index = Array.IndexOf(Text1, eventSender);
            // Only the status box (slot 21) is handled. If its text reads as 1 it becomes "1 -
            // Open", and if it reads as 2 it becomes "2 - Void". Any other value is left as it
            // stands.
            if (Index == 21)
            {
                state = (int)Str.Str_Num_Val(Text1[21].Text);
                switch (state)
                {
                    case 1:
                        {
                            Text1[21].Text = "1 - Open";
                            break;
                        }
                    case 2:
                        {
                            Text1[21].Text = "2 - Void";
                            break;
                        }
                }
            }
        }

        private void Btn_Wnd_Click(Object eventSender, EventArgs eventArgs)
        {
            // Btn_Wnd has a single slot, so Index is 0 and the lookup acts on Text1[0], the
            // record-number box. Changes is passed by reference.
            int Index = Array.IndexOf(this.Btn_Wnd, eventSender);

            FormManager.Frm_Wnd_Clk(this.Text1[Index], ref Changes);
        }

        private void Btn_Wnd_Enter(Object eventSender, EventArgs eventArgs)
        {

            // -1 tells Text1_Leave that focus is heading to this button, so the box being left
            // skips Frm_Txt_Lfc.
            LstFcs = -1;

        }

        private void Btn_Wnd_MouseEnter(Object eventSender, EventArgs eventArgs)
        {

            LstFcs = -1;

        }

        private void Btn_Wnd_MouseLeave(Object eventSender, EventArgs eventArgs)
        {

            // Back to 0 once the pointer leaves, so later field leaves are processed again.
            LstFcs = 0;

        }


        private void Btn_Sht_Click(Object eventSender, EventArgs eventArgs)
        {
            // As with Btn_Wnd, the only slot is 0, so the shortcut acts on the record-number box.
            int Index = Array.IndexOf(this.Btn_Sht, eventSender);

            FormManager.Frm_Sht_Clk(this.Text1[Index], ref Changes);
        }

        private void Btn_Sht_MouseEnter(Object eventSender, EventArgs eventArgs)
        {

            // Same LstFcs signal as the lookup button.
            LstFcs = -1;

        }

        private void Btn_Sht_MouseLeave(Object eventSender, EventArgs eventArgs)
        {

            LstFcs = 0;

        }

        private void Btn_View_Click(Object eventSender, EventArgs eventArgs)
        {
            string FldNme = string.Empty;
            int Index = Array.IndexOf(Btn_View, eventSender);

            switch (Index)
            {
                case 1:
                    using (Connection cnn = DatabaseConnection.singleton.Database.CreateConnection())
                    {
                        // Looks up lgrtrn using the Ledger Rec# in Text1[19]. An empty result
                        // means no matching ledger row, and the drill stops with a message.
                        FldNme = MiddleMan.GetField(cnn, "lgrtrn", "RecNum", Text1[19].Text, "lgrrec");
                        if (FldNme == "")
                        {
                            MBMessageBox.mbMsgBox("Unable to locate matching record in Ledger Transactions table.");
                            return;
                        }
                        // DlgDrl carries the drill target to the window Frm_Shw_Tbl opens for
                        // lgrtrn. This form's own Frm8_7_Shown reads the same global when it is
                        // the target.
                        GlobalConstants.DlgDrl = FldNme;
                        FormManager.Frm_Shw_Tbl("lgrtrn");
                    }
                    break;
            }
            Btn_View[Array.IndexOf(Btn_View, eventSender)].Enabled = false;
            Btn_View[Array.IndexOf(Btn_View, eventSender)].Enabled = true;
        }

        public void Mnu_Source_Click(Object eventSender, EventArgs eventArgs)
        {
            // Passes Btn_View[1] as the sender, so Array.IndexOf in Btn_View_Click yields 1.
            Btn_View_Click(Btn_View[1], eventArgs);
        }

        #endregion

        private void Dsp_Rcd(Connection connection, decimal RcdNum)
        {
            int Status = 0;
            string FleNme = string.Empty;


            // With the period-from-date option on, the toolbar period is reset to the company
            // default for the current fiscal year before the record loads.
            if (GlobalConstants.UsePeriodSetFromDate)
            {
                mbToolBar1.SetPostingPeriodOnButton(LedgerProps.DefaultPeriod, PeriodHelper.GetCurrentFiscalYear(connection));
            }

            // DspSts picks one of three paths. -1 is treated as a record now on screen, 0 only
            // drops the history state, and any other value discards edits and starts a new record.
            int DspSts = ZalriRix.MasterBuilder.Data.DBFunctions.Dbs_Dsp_Rcd(connection, ref PrvRcd, ref LstRcd, ref Changes, -1, ThsFle, RcdNum, this, FleNme, ref Status);

            if (DspSts == -1)
            {
                // The period label is rebuilt from the hidden year (Text1[28]) and period
                // (Text1[5]) boxes that the load has just filled.
                int procYear = (int)Str.Str_Num_Val(Text1[28].Text);
                int procPeriod = (int)Str.Str_Num_Val(Text1[5].Text);
                Text1[27].Text = PeriodHelper.GetCalendarMonthAndYearForPeriod(connection, procYear, procPeriod, true);
                // Displayed-record menu state, the mirror of Mnu_New_Click: paste and period
                // change are off and the ledger drill is on.
                Mnu_Delete.Enabled = true;
                Mnu_Paste.Enabled = false;
                this.Mnu_Source.Enabled = (true);
                Mnu_Period.Enabled = false;
                mbToolBar1.SetCommandButtonEnablement("btnCut", true);
                mbToolBar1.SetCommandButtonEnablement("btnPaste", false);
                mbToolBar1.SetCommandButtonEnablement("btnPeriod", false);
                Btn_View[1].Enabled = true;

                // Overrides the unconditional enabling above. Voiding is offered only for an open
                // record of source 33, so a record with status 2 or another source has Void turned
                // off.
                if (Str.Str_Num_Val(Text1[14].Text) == 33 && //source=33 (Eqp/Rev)
                   Str.Str_Num_Val(Text1[21].Text) == 1)//status = open (1)
                {
                    Mnu_Delete.Enabled = true;
                    mbToolBar1.SetCommandButtonEnablement("btnCut", true);
                }
                else
                {
                    Mnu_Delete.Enabled = false;
                    mbToolBar1.SetCommandButtonEnablement("btnCut", false);
                }
                // A Ledger Rec# of 0 leaves nothing to drill into, so both the menu item and the
                // button are turned off.
                if (Str.Str_Num_Val(Text1[19].Text) == 0)
                {
                    this.Mnu_Source.Enabled = (false);
                    Btn_View[1].Enabled = false;
                }
                // Refreshes the history flags for the new record when field-history mode is
                // already on. Btn_Dta_Click turns the mode off before calling, but other callers
                // do not.
                if (IsShowingFieldHistory)
                {
                    SetFieldHistoryIndicators();
                }
                Mnu_ViewRecordHistory.Enabled = true;
                Mnu_ViewFieldHistory.Enabled = true;

                DisplayImportantNote();

            }
            else
            {
                if (DspSts == 0)
                {
                    headerHistories = new List<FieldChange>(); //clear out the current header histories so there is no curryover between records.
                    ImportantNotes.Visible = false;
                }
                else
                {
                    // Discards edits and returns to a blank new record. The string sender is only
                    // a label, since Mnu_New_Click never reads its sender.
                    Changes = 0;
                    Mnu_New_Click(eventSender:"Dsp_Rcd", eventArgs:new EventArgs());

                }
            }
        }

        private void ConfigureToolBar()
        {
            // The record-number box gets tab index 0 and is hosted in the toolbar's data-control
            // strip.
            Text1[0].TabIndex = 0;
            mbToolBar1.ShowDataControl(Text1[0]);
            // Adds a Notes button before Period and removes Attachments, which makes btnNotes one
            // of the names Btn_Cmd_Click dispatches.
            mbToolBar1.AddCommandButton(MBToolBar.CommandButton.Period, "btnNotes", MBToolBar.InsertRelation.InsertBefore, true);
            mbToolBar1.RemoveCommandButton("btnAttachments", false);

            //lets hook up the button events rather than putting this code in the toolbar's form
            foreach (ToolStripItem btnItem in mbToolBar1.toolStrip_DataControl.Items)
            {
                // Only ToolStripButton items get a Click handler, so separators and other strip
                // items are skipped.
                if (btnItem is ToolStripButton)
                {
                    btnItem.Click += new EventHandler(Btn_Dta_Click);
                }
            }

            foreach (ToolStripItem btnItem in mbToolBar1.toolStrip_CommandButtons.Items)
            {
                if (btnItem is ToolStripButton)
                {
                    // Command buttons also set LstFcs through MouseEnter and MouseLeave, so
                    // leaving a box for a toolbar command skips field-leave processing.
                    btnItem.Click += new EventHandler(Btn_Cmd_Click);
                    btnItem.MouseEnter += new EventHandler(Btn_Cmd_MouseEnter);
                    btnItem.MouseLeave += new EventHandler(Btn_Cmd_MouseLeave);
                }
            }

            using (Connection cnn = DatabaseConnection.singleton.Database.CreateConnection())
            {
                // The posting-period button starts at the company default period in the current
                // fiscal year.
                mbToolBar1.SetPostingPeriodOnButton(LedgerProps.DefaultPeriod, PeriodHelper.GetCurrentFiscalYear(cnn));
            }
        }

        private void Btn_Cmd_Click(Object eventSender, EventArgs eventArgs)
        {
            FormManager.Frm_Nxt_Tab(this);

            // Dispatches by button Name to the matching menu handler, passing the menu item as the
            // sender. A name not listed here does nothing.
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
                    Mnu_Delete_Click(Mnu_Delete, eventArgs);
                    break;
                case "btnCopy":
                    Mnu_Copy_Click(Mnu_Copy, eventArgs);
                    break;
                case "btnPaste":
                    Mnu_Paste_Click(Mnu_Paste, eventArgs);
                    break;
                case "btnPeriod":
                    Mnu_Period_Click(Mnu_Period, eventArgs);
                    break;
                case "btnNotes":
                    Mnu_Notes_Click(Mnu_Notes, eventArgs);
                    break;
                case "btnPrint":
                    Mnu_Print_Click(this.Mnu_Print, eventArgs);
                    break;
            }

        }

        private void Btn_Cmd_MouseEnter(Object eventSender, EventArgs eventArgs)
        {

            LstFcs = -1;

        }

        private void Btn_Cmd_MouseLeave(Object eventSender, EventArgs eventArgs)
        {

            LstFcs = 0;

        }

        private void Btn_Dta_Click(Object eventSender, EventArgs eventArgs)
        {
            decimal TblRcd;

            using (Connection cnn = DatabaseConnection.singleton.Database.CreateConnection())
            {
                // Same unsaved-edit prompt as the other handlers. Here, though, No discards the
                // edits by clearing to a new record before moving.
                switch (FormManager.Frm_Ext_Msg(Changes))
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
                    case (int)DialogResult.No:
                        Changes = 0;
                        Mnu_New_Click(Mnu_New, eventArgs);
                        break;
                }

                // Only a result above 0 is displayed. An unknown button name keeps this 0 and
                // nothing changes.
                TblRcd = 0;
                // The navigation strip is disabled while the move runs, so its buttons can't be
                // clicked again partway through.
                ControlEnabled(mbToolBar1.toolStrip_DataControl, false);

                switch (((ToolStripButton)eventSender).Name)
                {
                    case "btnFirst":
                        TblRcd = DBFunctions.Dbs_Fst_Rcd(cnn, ThsFle);
                        break;
                    case "btnPrevious":
                        // Previous and Next step from LstRcd, the record last shown or saved.
                        TblRcd = DBFunctions.Dbs_Prv_Rcd(cnn, ThsFle, LstRcd);
                        break;
                    case "btnLookup":
                        // Lookup works through a window on the record-number box rather than
                        // through cnn.
                        TblRcd = DBFunctions.Dbs_Wnd_Rcd(Text1[0], ThsFle);
                        break;
                    case "btnNext":
                        TblRcd = DBFunctions.Dbs_Nxt_Rcd(cnn, ThsFle, LstRcd);
                        break;
                    case "btnLast":
                        TblRcd = DBFunctions.Dbs_Lst_Rcd(cnn, ThsFle);
                        break;

                }

                if (TblRcd > 0)
                {
                    // Field-history mode is switched off before the move, so the new record loads
                    // in normal entry mode.
                    this.Mnu_ViewFieldHistory.Checked = false;
                    IsShowingFieldHistory = false;
                    Dsp_Rcd(cnn, TblRcd);
                }

                ControlEnabled(mbToolBar1.toolStrip_DataControl, true);

                // Focus moves on only when the important-notes panel is hidden, so a showing panel
                // keeps the user's attention.
                if (!ImportantNotes.Visible)
                {
                    FormManager.Frm_Nxt_Tab(this);
                }
            }
        }


        public void mnu_Context_Click(Object eventSender, EventArgs eventArgs)
        {
            // Opens help for HelpContextID, which InitializeComponent sets to 1529.
            using (HelpManager helpManager = new HelpManager(helpSystem: HelpSystem.RalviZo, helpEdition: GateKeeper.GetProductEdition()))
            {
                helpManager.ShowHelp(HelpContextID);
            }
        }

        public void Mnu_Copy_Click(Object eventSender, EventArgs eventArgs)
        {

            // The copied text stays in CpyTxt until the next copy and can be pasted into any
            // number of new records.
            CpyTxt = (FormManager.Frm_Cpy_Txt(this));

        }

        public void Mnu_Count_Click(Object eventSender, EventArgs eventArgs)
        {


            using (Connection cnn = DatabaseConnection.singleton.Database.CreateConnection())
            {
                int Cnt = 0;

                // Reports how many records Dbs_Rcd_Cnt finds in ThsFle.
                Cnt = DBFunctions.Dbs_Rcd_Cnt(cnn, ThsFle);

                MBMessageBox.mbMsgBox(Cnt.ToString() + " records found.");
            }

        }

        public void Mnu_Delete_Click(Object eventSender, EventArgs eventArgs)
        {
            // With an expired subscription, standard message 35 is shown and the record is left as
            // it is.
            if (GlobalConstants.IsExpiredSubscription)
            {
                int Status = 0;
                MessageStrings.Std_Msg(35, ref Status, "");
                return;
            }

            // Voiding needs supervisor rights or a nonzero void permission captured at load.
            if (!Security.IsCurrentUserSupervisor && FrmVoid == 0) //not supervisor 
            {
                MBMessageBox.mbMsgBox("You have not been granted rights to void records in this company!", MBMessageBox.mbOKOnly);
                return;
            }


            if (MBMessageBox.mbMsgBox("You are about to void this record.\n\n" +
                    "Do you want to continue?", MBMessageBox.mbYesNo | MBMessageBox.mbQuestion) == (int)DialogResult.No)
            {
                return;
            }


            // A void is a save with status 2. The record is not removed: its status text changes
            // and Mnu_Save_Click writes it through the usual checks.
            Text1[21].Text = "2 - Void";

            Mnu_Save_Click(Mnu_Save, eventArgs);


        }

        public void Mnu_Exit_Click(Object eventSender, EventArgs eventArgs)
        {

            // Cancel, or a save that leaves Changes nonzero, keeps the form open. Otherwise Close
            // runs, which raises FormClosing.
            switch (FormManager.Frm_Ext_Msg(Changes))
            {
                case (int)DialogResult.Cancel:
                    return;
                case (int)DialogResult.Yes:
                    this.Mnu_Save_Click(this.Mnu_Save, eventArgs);
                    if (Changes != 0)
                    {
                        return;
                    }

                    break;
            }

            this.Close();

        }

        public void Mnu_Find_Click(Object eventSender, EventArgs eventArgs)
        {

            // These globals tell the Queries window how to search this file. FndQry is reset to 0
            // as soon as Frm_Shw_Frm returns.
            GlobalConstants.FndQry = -1;
            GlobalConstants.DlgTxt = ThsFle;
            GlobalConstants.QGrdDrill = 1;

            FormManager.Frm_Shw_Frm(Queries.DefInstance, 1);
            GlobalConstants.FndQry = 0;

        }

        public void mnu_Help_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
        }

        public void Mnu_New_Click(Object eventSender, EventArgs eventArgs)
        {
            // Cancel keeps the current record. Yes saves first, and a save that leaves Changes
            // nonzero keeps the current record too.
            int res = FormManager.Frm_Ext_Msg(Changes);
            switch (res)
            {
                case (int)DialogResult.Cancel:
                    return;
                case (int)DialogResult.Yes:
                    Mnu_Save_Click(eventSender: Mnu_Save, eventArgs: eventArgs);
                    if (Changes != 0)
                    {
                        return;
                    }
                    break;
            }

            // Frm_Clr_Frm empties the fields. The lines after it re-apply the new-record defaults
            // and the new-record menu state that Dsp_Rcd reverses.
            FormManager.Frm_Clr_Frm(this, ref Changes);

            Text1[21].Text = "1 - Open";
            Text1[14].Text = "33 - Eqp Rev";
            ImportantNotes.Visible = false;

            this.Mnu_Delete.Enabled = false;
            Mnu_Paste.Enabled = true;
            this.Mnu_Source.Enabled = false;
            Mnu_Period.Enabled = true;
            mbToolBar1.SetCommandButtonEnablement("btnCut", false);
            mbToolBar1.SetCommandButtonEnablement("btnPaste", true);
            mbToolBar1.SetCommandButtonEnablement("btnPeriod", true);
            Btn_View[1].Enabled = false;
            headerHistories = new List<FieldChange>(); //clear out the header histories

            // Field-history mode is left here. Callers that save and then want history back, such
            // as Mnu_ViewFieldHistory_Click, must re-check this menu item afterwards.
            Mnu_ViewFieldHistory.Checked = false;
            Mnu_ViewRecordHistory.Enabled = false;
            Mnu_ViewFieldHistory.Enabled = false;
            IsShowingFieldHistory = false;

            // When the form named Frm6_12 is open, its Text1[1] value seeds the job box
            // (Text1[13]).
            if (FormManager.Frm_Is_Opn("Frm6_12")) //Job Basic
            {
                Text1[13].Text = Frm6_12.DefInstance.Text1[1].Text;
            }

            using (Connection cnn = DatabaseConnection.singleton.Database.CreateConnection())
            {
                // A date still on the form sets the period from that date. Otherwise the company
                // default applies.
                if (Text1[2].Text.Length > 0) //set eqprvw.trndte
                {
                    SetPeriodFromDate(cnn);
                }
                else
                {
                    SetPeriodToCompanyDefault(cnn);
                }

            }

            // Zeroed last, so the defaults written above do not count as edits.
            Changes = 0;

        }

        public void Mnu_Notes_Click(Object eventSender, EventArgs eventArgs)
        {

            // Kept so DisplayImportantNote can compare against the notes as they were before this
            // edit.
            string previousNotes = Text1[99].Text;

            // Edits the hidden notes box; Changes is passed by reference so a notes edit counts as
            // an unsaved change.
            FormManager.Frm_Edt_Nte(Text1[99], ref Changes);

            // The important-notes panel is refreshed unless the HideImportantNotesPopUpOnSave
            // global turns the pop-up off, in which case it is hidden.
            if (!GlobalConstants.HideImportantNotesPopUpOnSave)
            {
                DisplayImportantNote(previousNotes);
            }
            else
            {
                ImportantNotes.Visible = false;
            }

        }

        public void Mnu_Paste_Click(Object eventSender, EventArgs eventArgs)
        {

            FormManager.Frm_Pst_Txt(ThsFle, ref Changes, this, CpyTxt);

            using (Connection cnn = DatabaseConnection.singleton.Database.CreateConnection())
            {
                // The pasted date sets the posting period.
                SetPeriodFromDate(cnn);
            }

            // The pasted copy is reset to an open, source-33 record with no ledger link, so it
            // never carries the original's void status or Ledger Rec#.
            Text1[21].Text = "1 - Open";
            Text1[14].Text = "33 - Eqp Rev";
            Text1[19].Text = "";

        }

        public void Mnu_Period_Click(Object eventSender, EventArgs eventArgs)
        {
            string CmbLst = string.Empty;

            // The period permission captured at load is written back to the global before
            // Frm_Act_Prd runs.
            GlobalConstants.PmPrd = FrmPrd;
            FormManager.Frm_Act_Prd(this, true);
            // Only a new record (empty record number) has its period, year and period-label boxes
            // refreshed afterwards.
            if (Text1[0].Text == "")
            {
                using (Connection cnn = DatabaseConnection.singleton.Database.CreateConnection())
                {
                    FormManager.UpdatePeriodInfoFields(cnn, mbToolBar1, Text1[5], Text1[28], Text1[27]);
                }
            }

        }

        public void Mnu_Print_Click(Object eventSender, EventArgs eventArgs)
        {

            // Unsaved edits must be saved or discarded first, so the report prints what is stored.
            switch (FormManager.Frm_Ext_Msg(Changes))
            {
                case (int)DialogResult.Cancel:
                    return;
                case (int)DialogResult.Yes:
                    this.Mnu_Save_Click(this.Mnu_Save, eventArgs);
                    if (Changes != 0)
                    {
                        return;
                    }

                    break;
            }

            // The report filter is the column and the record number joined by a comma, for example
            // "eqprvw.recnum,125" for record 125. RptMn1 to RptMn3 are set to 8, 7 and 0, the
            // numbers in this window's caption.
            GlobalConstants.PrtRecNum = "eqprvw.recnum," + Text1[0].Text;
            GlobalConstants.RptMn1 = 8;
            GlobalConstants.RptMn2 = 7;
            GlobalConstants.RptMn3 = 0;

            // Convert.ToInt32 turns Modal into 1 when this form is shown modally and 0 otherwise.
            FormManager.Frm_Shw_Frm(ReportPrinting.DefInstance, Convert.ToInt32(this.Modal));

        }

        public void Mnu_Recall_Click(Object eventSender, EventArgs eventArgs)
        {


            using (Connection cnn = DatabaseConnection.singleton.Database.CreateConnection())
            {
                switch (FormManager.Frm_Ext_Msg(Changes))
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

                // The record number Frm_Lst_Rcd returns, with LstRcd passed by reference, goes
                // straight to Dsp_Rcd.
                Dsp_Rcd(cnn, FormManager.Frm_Lst_Rcd(ref LstRcd, this));
                FormManager.Frm_Nxt_Tab(this);


            }

        }

        public void Mnu_Save_Click(Object eventSender, EventArgs eventArgs)
        {


            // This is the contract every caller relies on. Success ends with Changes at 0 and a
            // cleared new-record form. Every early return or SQL error leaves Changes as it was,
            // so a caller that tests Changes != 0 afterwards treats those cases as a failed save.
            using (Connection cnn = DatabaseConnection.singleton.Database.CreateConnection())
            {
                string TblRcd = string.Empty;
                int ErlWna = 0;
                int FrmErr = 0;
                decimal TmpRcd;

                // A true result from Sec_Msg for the current user and FrmSave stops the save
                // before anything is checked.
                if (MessageStrings.Sec_Msg(GlobalConstants.CurUsr, FrmSave))
                {
                    return;
                }

                // Frm_Vfy_Txt gets the current record number, and a result of 0 stops the save.
                if (FormManager.Frm_Vfy_Txt(this, Str.Str_Num_Val(Text1[0].Text)) == 0)
                {
                    return;
                }
                // The same job rule MyOnLoad marked on the label is enforced here, and focus goes
                // back to the job box.
                if (GlobalConstants.UserSubjectToJobLevelSecurity && (Text1[13].Text.Length == 0))
                {
                    MBMessageBox.mbMsgBox("Unable to save. Missing job entry which is required for users subject to job security.");
                    FormManager.Frm_Set_Fcs(Text1[13]);
                    return;
                }
                // The two equipment boxes (Text1[7] and Text1[6]) must hold different numbers. For
                // example, 12 in both is refused and focus goes to Text1[6].
                if (Str.Str_Num_Val(Text1[7].Text) == Str.Str_Num_Val(Text1[6].Text))
                {
                    MBMessageBox.mbMsgBox("Unable to save. The same equipment cannot be listed in both Equipment fields on the same record!");
                    FormManager.Frm_Set_Fcs(Text1[6]);
                    return;
                }

                bool newRecord = false;
                // Only a new record, one without a record number yet, runs the posting-period, job
                // and equipment checks. Saving an existing record skips them.
                if (Text1[0].Text == "")
                {
                    newRecord = true;
                    Control TstCtl;
                    TstCtl = Text1[2];
                    // Pst_Msg gets the toolbar's period and year and the date box by reference,
                    // and -1 stops the save.
                    if (MessageStrings.Pst_Msg(mbToolBar1.GetPeriodNumberFromButton(), mbToolBar1.GetPostingYearNumberFromButton(), ref TstCtl) == -1)
                    {
                        return;
                    }
                    if (DBFunctions.Dbs_Job_Sts(cnn, Str.Str_Num_Val(Text1[13].Text), FrmErr))
                    {
                        return;
                    }
                    // Text1[6] is checked with ErlWna (0) and Text1[7] with 1. A true result stops
                    // the save and puts focus on the box that failed.
                    if (DBFunctions.Dbs_Eqp_Sts(cnn, ErlWna, Str.Str_Num_Val(Text1[6].Text), FrmErr))
                    {
                        FormManager.Frm_Set_Fcs(Text1[6]);
                        return;
                    }
                    if (DBFunctions.Dbs_Eqp_Sts(cnn, 1, Str.Str_Num_Val(Text1[7].Text), FrmErr))
                    {
                        FormManager.Frm_Set_Fcs(Text1[7]);
                        return;
                    }
                }
                try
                {
                    // The save and any post-date alert share one transaction. A return or throw
                    // before Commit leaves it uncommitted when it is disposed.
                    using (NorveTor.SQL.Transaction SvrTrn = cnn.BeginTransaction())
                    {
                        string NewRecordDocument = string.Empty;
                        TmpRcd = DBFunctions.Dbs_Sav_Frm(SvrTrn, ref LstRcd, ThsFle, this, TblRcd, out NewRecordDocument);

                        // A record number of 0 from Dbs_Sav_Frm means nothing was saved.
                        if (TmpRcd == 0M)
                        {
                            return;
                        }

                        // For a new record whose posting period and year disagree with its date, a
                        // program alert tagged with source 33 is written in the same transaction.
                        if (newRecord)
                        {
                            var postDatePeriod = 0;
                            var postDateYear = 0;
                            mbToolBar1.GetPeriodAndYearFromButton(out postDatePeriod, out postDateYear);
                            var AlertPostDateMisMatchValue = DateFunctions.AlertPostDateMismatch(SvrTrn, postDatePeriod, postDateYear, Text1[2].Text);
                            if (AlertPostDateMisMatchValue)
                            {
                                ProgramAlertManager.ProgramAlert programAlert = ProgramAlertManager.InitializeAlert();
                                programAlert.RecordNumber = TmpRcd;
                                programAlert.DrillTable = "eqprvw";
                                programAlert.TransactionSource = 33; // Eqp/Rev
                                programAlert.TransactionEnteredBy = GlobalConstants.CurUsr;
                                programAlert.PostDateMismatch = AlertPostDateMisMatchValue;
                                programAlert.PostingYear = postDateYear;
                                programAlert.Period = postDatePeriod;
                                programAlert.TransactionDate = Text1[2].Text;
                                ProgramAlertManager.SendProgamAlerts(SvrTrn, programAlert);
                            }
                        }

                        SvrTrn.Commit();
                        if (GlobalConstants.AssNew == -1) /* services or Rentals no lines*/
                        {
                            // Runs after Commit, so the message comes only once the record is
                            // stored.
                            DBFunctions.Dbs_Sav_Frm_AssNewMsg(TmpRcd);
                        }

                    }
                }
                catch (NorveTor.SQL.Exceptions.SQLException e)
                {
                    // Only SQLException is caught. Its message is shown and Changes is left as it
                    // was, so the caller sees a failed save.
                    MessageStrings.ShowSQLErrorMessage(e.Message);
                    return;
                }


                // Success clears the edits, and Mnu_New_Click resets the form. Callers that need
                // the saved record again must keep its number before saving.
                Changes = 0;
                Mnu_New_Click(Mnu_New, eventArgs);
            }


        }

        public void Mnu_Undo_Click(Object eventSender, EventArgs eventArgs)
        {

            // SendKeys sends Ctrl+Z to whichever control has focus.
            System.Windows.Forms.SendKeys.Send("^Z");

        }


        private void Text1_Enter(Object eventSender, EventArgs eventArgs)
        {

            // Entering a box marks focus as being in a field, so its later Leave is processed.
            LstFcs = 0;

            FormManager.Frm_Txt_Gfc(ref Changes, this.Text1[Array.IndexOf(this.Text1, eventSender)]);

        }


        private void Text1_KeyDown(Object eventSender, KeyEventArgs eventArgs)
        {
            int KeyAscii = (int)eventArgs.KeyCode;
            // Dividing KeyData by 0x10000 turns the modifier bits into a small number: Shift gives
            // 1, Control 2 and Alt 4. For example, Ctrl+Shift+A (0x30041) gives 3.
            int Shift = (int)eventArgs.KeyData / 0x10000;

            VbxTextBox shb;
            // Field-history mode swallows every key. If the key is F12 on a box with change
            // history, that field's history is shown first.
            if (IsShowingFieldHistory)
            {
                if (((VbxTextBox)eventSender).HasChangeHistory)
                {
                    if (eventArgs.KeyCode == Keys.F12)
                    {
                        shb = (VbxTextBox)eventSender;
                        RecordHistory.ShowFieldHistory(headerHistories, shb.DataField, "Equipment Revenue", Text1[0].Text, this);
                    }
                }
                eventArgs.Handled = true;
                return;
            }
            else if (IsShowingSecurity)
            {
                // Security mode lets only F7 through to Frm_Key_Dwn, then refreshes the box's
                // security highlight.
                if (eventArgs.KeyCode != Keys.F7)
                {
                    eventArgs.Handled = true;
                    return;
                }
            }
            LstFcs = 0;

            FormManager.Frm_Key_Dwn(this.Text1[Array.IndexOf(this.Text1, eventSender)], KeyAscii, Shift, ref Changes);

            if (IsShowingSecurity)
            {
                FormManager.UpdateSecurityIndicator(Text1[Array.IndexOf(Text1, eventSender)]);
            }
        }


        private void Text1_KeyPress(Object eventSender, KeyPressEventArgs eventArgs)
        {
            int index = eventArgs.KeyChar;

            // Frm_Txt_Lng may rewrite the character code by reference. 0 swallows the key, and any
            // other value replaces the typed character.
            FormManager.Frm_Txt_Lng(ref Changes, ref index, this.Text1[Array.IndexOf(this.Text1, eventSender)]);
            if (index == 0)
            {
                eventArgs.Handled = true;
            }
            eventArgs.KeyChar = Convert.ToChar(index);
        }

        private void Text1_Leave(Object eventSender, EventArgs eventArgs)
        {
            int Status;
            string TmpNme = string.Empty;
            string TblNme = string.Empty;

            decimal RcdNum;
            RcdNum = 0;

            using (Connection cnn = DatabaseConnection.singleton.Database.CreateConnection())
            {
                // Leaving the record-number box with a positive number loads that record, so
                // typing 125 and tabbing away shows record 125.
                if (Array.IndexOf(Text1, eventSender) == 0 && (Str.Str_Num_Val(Text1[0].Text) > 0))
                {
                    RcdNum = Str.Str_Num_Val(Text1[0].Text);
                    Dsp_Rcd(cnn, RcdNum);
                }
                else
                {
                    // Any other box gets Frm_Txt_Lfc only when LstFcs is 0 and this form, matched
                    // by caption, is the active one. Moving to a lookup, shortcut or toolbar
                    // button skips it.
                    if (LstFcs == 0 && Form.ActiveForm != null && Form.ActiveForm.Text == Text)
                    {
                        Status = FormManager.Frm_Txt_Lfc(this.Text1[Array.IndexOf(this.Text1, eventSender)]);
                    }
                    // Reset so that the skip applies to this one leave only.
                    LstFcs = 0;

                }

                // The per-field follow-ups below also require this form to be the active one,
                // compared by caption.
                if (Form.ActiveForm != null && this.Text1[Array.IndexOf(this.Text1, eventSender)].FindForm().Text == Form.ActiveForm.Text)
                {
                    switch (Array.IndexOf(this.Text1, eventSender))
                    {

                        case 7:
                            // For a new record with Text1[7] filled, the unttyp value looked up in
                            // eqpmnt for that number sets the default entry in Combo3.
                            if (!(Text1[7].Text == "" || Text1[0].Text != ""))
                            {
                                TmpNme = Str.Str_Num_Val(Text1[7].Text).ToString();
                                TblNme = MiddleMan.GetField(cnn, "eqpmnt", "unttyp", TmpNme, "recnum");
                                ListBoxManager.Lst_Dft_Cmb(1, this.Combo3, TblNme);
                            }
                            break;
                        case 2:
                            // Changing the date of a new record recomputes its posting period. A
                            // displayed record keeps its own.
                            if (Str.Str_Num_Val(Text1[0].Text) == 0)
                            {
                                SetPeriodFromDate(cnn);
                            }
                            break;
                        default:
                            break;

                    }
                }

            }

        }

        private void Frm8_7_Shown(object sender, EventArgs e)
        {
            // The title is built from formBasicCaption rather than Text, so it is never rebuilt
            // from an already adjusted title.
            this.Text = FormManager.GetDynamicWindowTitle(formBasicCaption, this.Width, this.Font, this.ControlBox, this.MinimizeBox, this.MaximizeBox);

            // A positive DlgDrl is a drill request from another window. That record is shown and
            // the global is cleared so it isn't used again.
            if (Str.Str_Num_Val(GlobalConstants.DlgDrl) > 0)
            {
                using (Connection cnn = DatabaseConnection.singleton.Database.CreateConnection())
                {
                    Dsp_Rcd(cnn, Str.Str_Num_Val(GlobalConstants.DlgDrl));
                    GlobalConstants.DlgDrl = "";
                }
            }
        }

        private void Frm8_7_KeyDown(object sender, KeyEventArgs eventArgs)
        {
            // Space goes through BlockKeyEntry without a message. Keys that are not blocked go on
            // to the toolbar hot-key handler.
            if (eventArgs.KeyCode == Keys.Space)
            {
                eventArgs.Handled = BlockKeyEntry(sender, (int)eventArgs.KeyCode, showMessage: false);
            }

            if (!eventArgs.Handled)
            {
                FormManager.DataControlHotKeyProcessor(this, mbToolBar1, eventArgs, ref isDisplayingRecord);
            }
        }


        private void Mnu_ViewRecordHistory_Click(object sender, EventArgs e)
        {
            // Gathers audit rows for the header record and, by the same record number, for every
            // child table DataDefs lists for "eqprvw". They are shown together in one sortable
            // list.
            decimal headerRecordNumber = Str.Str_Num_Val(Text1[0].Text);

            System.Collections.Generic.List<AuditRecord> allHistories = RecordHistory.GetCompleteHistoryForRecord("eqprvw", headerRecordNumber);
            //get the history for the child tables as well
            foreach (var childTable in DataDefs.GetChildTables("eqprvw"))
            {
                allHistories.AddRange(RecordHistory.GetCompleteHistoryForRecord(childTable, headerRecordNumber));
            }

            RecordHistory.DisplayRecordHistory(new SortableBindingList<AuditRecord>(allHistories), $"History for Equipment Revenue {Text1[0].Text}", this);
        }

        private void Mnu_ViewFieldHistory_Click(object sender, EventArgs e)
        {
            using (Connection cnn = DatabaseConnection.singleton.Database.CreateConnection())
            {
                // Mnu_ViewFieldHistory has CheckOnClick, so Checked already holds the new state
                // when this runs.
                if (Mnu_ViewFieldHistory.Checked)
                {
                    // The two modes exclude each other. PerformClick on Security unchecks it and
                    // runs its handler, which leaves security mode.
                    if (IsShowingSecurity)
                    {
                        Mnu_ViewSecurity.PerformClick();
                    }

                    if (Changes != 0)
                    {
                        DialogResult res = (DialogResult)MBMessageBox.mbMsgBox(RecordHistory.UnsavedChangesMessageText, MBMessageBox.mbYesNoCancel);
                        if (res == DialogResult.Yes)
                        {
                            // The record number is kept before saving, because a successful save
                            // clears the form.
                            decimal rNum = Str.Str_Num_Val(Text1[0].Text);
                            Mnu_Save.PerformClick();
                            if (Changes != 0) //the save failed. changes have not been saved
                            {
                                Mnu_ViewFieldHistory.Checked = false;
                                return;
                            }
                            // Re-checked because the save's call to Mnu_New_Click unchecked it.
                            Mnu_ViewFieldHistory.Checked = true;
                            Dsp_Rcd(cnn, rNum);
                        }
                        else if (res == DialogResult.No)
                        {
                            // No discards the edits by reloading the record from the database.
                            Dsp_Rcd(cnn, Str.Str_Num_Val(Text1[0].Text));
                        }
                        else
                        {
                            // Cancel leaves the record untouched and the menu item unchecked.
                            Mnu_ViewFieldHistory.Checked = false;
                            return;
                        }
                    }
                    IsShowingFieldHistory = true;
                    SetFieldHistoryIndicators();
                }
                else
                {
                    // Turning the mode off reloads the record, which clears the history flags.
                    IsShowingFieldHistory = false;
                    Dsp_Rcd(cnn, Str.Str_Num_Val(Text1[0].Text));
                }
            }
        }

        private void SetFieldHistoryIndicators()
        {
            var recordNumber = Str.Str_Num_Val(Text1[0].Text);
            DateTime createdDateTime;
            // Fills headerHistories, which the F12 handlers read. createdDateTime is required by
            // the call's signature.
            headerHistories = RecordHistory.GetFieldChangesForRecord("eqprvw", recordNumber, out createdDateTime);

            // Flags the controls that have history, which sets the HasChangeHistory the key
            // handlers test.
            FormManager.SetHistoryFlagForControls(this, headerHistories);
        }

        private void Frm8_7_KeyPress(object sender, KeyPressEventArgs eventArgs)
        {
            // Passes Keys.None (0), so neither key exemption in BlockKeyEntry can match. Any
            // character typed outside the record box is blocked, with a reminder.
            eventArgs.Handled = BlockKeyEntry(sender, (int)Keys.None, showMessage: true);
        }

        /// <summary>
        /// Blocks input from the keyboard based on what mode we are in when viewing history or security.
        /// </summary>
        /// <param name="sender">The control that was contained the keypress</param>
        /// <param name="KeyAscii">The key that was pressed</param>
        /// <param name="showMessage">Whether to show a popup asking the use if they would like to leave the current mode they are in</param>
        /// <returns>true to block the key entry</returns>
        private bool BlockKeyEntry(object sender, int KeyAscii, bool showMessage)
        {
            if (IsShowingFieldHistory)
            {
                // 123 is '{' and also Keys.F12, just as 118 below is also Keys.F7. This form's own
                // callers pass only Space (32) or 0, so the record-number box is the only
                // exemption that takes effect for them.
                if ((ActiveControl != Text1[0]) && (KeyAscii != '{')) //unless the focus is the record number, stop any data entry because we are viewing field history
                {
                    if (showMessage)  //ask the user if they would like to turn off the field history
                    {
                        if (MBMessageBox.mbMsgBox(RecordHistory.InViewHistoryModeReminderMessageText, MBMessageBox.mbYesNo) == (int)DialogResult.Yes)
                        {
                            Mnu_ViewFieldHistory.PerformClick();
                        }
                    }
                    return true;
                }
            }
            // Checked after history mode, with the same result: true, which the caller uses as
            // Handled.
            if (IsShowingSecurity)
            {
                if ((ActiveControl != Text1[0]) && (KeyAscii != 118)) //unless the focus is the record number, stop any data entry. 118 is 'v'
                {
                    if (showMessage)  //ask the user if they would like to turn off the security view
                    {
                        if (MBMessageBox.mbMsgBox("Reminder: Entry cannot be done while viewing security.\n\n" +
                                "Do you want to exit this mode and return to normal entry mode?", MBMessageBox.mbYesNo) == (int)DialogResult.Yes)
                        {
                            Mnu_ViewSecurity.PerformClick();
                        }
                    }
                    return true;
                }
            }
            return false;
        }

        private void AddMenuItemHandlers(ToolStripMenuItem menuItem)
        {
            //if the menuItem has additional promp items, we need to also call AddMenuItemHandlers for each promptItem in the menuItem
            //if the menuItem does not have additional promp items, this is a leaf and we should add the event handler to the DropDown, not the DropDownItem

            for (int i = 0; i < menuItem.DropDownItems.Count; i++)
            {
                // Only leaf items with a Tag get the F7 handler, and it goes on their parent
                // drop-down once, however many tagged items it holds.
                if (!(menuItem.DropDownItems[i] is ToolStripSeparator))
                {
                    if (menuItem.DropDownItems[i] is ToolStripMenuItem)
                    {
                        // Submenus are walked recursively, so nested drop-downs are covered too.
                        if (((ToolStripDropDownItem)menuItem.DropDownItems[i]).DropDownItems.Count > 0)
                        {
                            AddMenuItemHandlers((ToolStripMenuItem)menuItem.DropDownItems[i]);
                        }
                        else
                        {
                            if ((string)menuItem.DropDownItems[i].Tag != null)
                            {
                                // Removing before adding keeps a single subscription. Delegates
                                // for the same method and target compare equal, so -= drops any
                                // earlier one.
                                menuItem.DropDown.KeyDown -= new KeyEventHandler(DropDownItem_KeyDown);
                                menuItem.DropDown.KeyDown += new KeyEventHandler(DropDownItem_KeyDown);
                            }
                        }
                    }
                }
            }
        }

        private void RemoveMenuItemHandlers(ToolStripMenuItem menuItem)
        {
            // Walks the same tree as AddMenuItemHandlers and unsubscribes the same drop-downs.
            // Repeated -= on a handler that is already gone does nothing.
            for (int i = 0; i < menuItem.DropDownItems.Count; i++)
            {
                if (!(menuItem.DropDownItems[i] is ToolStripSeparator))
                {
                    if (menuItem.DropDownItems[i] is ToolStripMenuItem)
                    {
                        if (((ToolStripDropDownItem)menuItem.DropDownItems[i]).DropDownItems.Count > 0)
                        {
                            RemoveMenuItemHandlers((ToolStripMenuItem)menuItem.DropDownItems[i]);
                        }
                        else
                        {
                            if ((string)menuItem.DropDownItems[i].Tag != null)
                            {
                                menuItem.DropDown.KeyDown -= new KeyEventHandler(DropDownItem_KeyDown);
                            }
                        }
                    }
                }
            }
        }

        private void DropDownItem_KeyDown(object sender, KeyEventArgs e)
        {
            // Only F7 counts. The sender is the drop-down itself, which is where
            // AddMenuItemHandlers attached this handler.
            if (e.KeyCode != Keys.F7)
                return;

            ToolStripDropDownMenu curDropDown = (ToolStripDropDownMenu)sender;

            FormManager.SetOptionSecurity(curDropDown);

            if (IsShowingSecurity)
            {
                //we need to show new text highlight colors
                FormManager.UpdateSecurityIndicatorForMenuItem(this, curDropDown);
            }
        }

        private void Mnu_ViewSecurity_Click(object sender, EventArgs eventArgs)
        {
            // CheckOnClick has already flipped Checked. If field-history mode is on, it is left
            // first, because the two modes exclude each other.
            if (Mnu_ViewSecurity.Checked)
            {
                if (IsShowingFieldHistory)
                {
                    Mnu_ViewFieldHistory.PerformClick();
                }

                if (Changes != 0)
                {
                    // The record number is kept here, because a successful save clears the form
                    // before the reload below.
                    decimal rNum = Str.Str_Num_Val(Text1[0].Text);
                    char bullit = Convert.ToChar(8226);
                    string message = "This record contains unsaved changes. Do you want to save these changes before viewing security?\n\n" +
                        $"   {bullit.ToString()} Click Yes to save your changes.\n" +
                        $"   {bullit.ToString()} Click No to discard your changes.\n" +
                        $"   {bullit.ToString()} Click Cancel to return to the record without viewing security.";
                    DialogResult res = (DialogResult)MBMessageBox.mbMsgBox(message, MBMessageBox.mbYesNoCancel);
                    if (res == DialogResult.Yes)
                    {
                        Mnu_Save.PerformClick();
                        if (Changes != 0) //the save failed. changes have not been saved
                        {
                            Mnu_ViewSecurity.Checked = false;
                            return;
                        }
                        else
                        {
                            using (Connection cnn = DatabaseConnection.singleton.Database.CreateConnection())
                            {
                                Dsp_Rcd(cnn, rNum);
                            }
                        }
                    }
                    else if (res == DialogResult.No)
                    {
                        using (Connection cnn = DatabaseConnection.singleton.Database.CreateConnection())
                        {
                            // No reloads the record if it exists in ThsFle. Otherwise the unsaved
                            // new record is dropped by clearing to a new one.
                            if (MiddleMan.RecordExists(cnn, ThsFle, rNum.ToString(), "recnum"))
                            {
                                Dsp_Rcd(cnn, rNum);
                            }
                            else
                            {
                                Changes = 0;
                                Mnu_New.PerformClick();
                            }
                        }
                    }
                    else
                    {
                        // Cancel leaves the record as is and unchecks the menu item.
                        Mnu_ViewSecurity.Checked = false;
                        return;
                    }
                }
                IsShowingSecurity = true;
                // Security highlights are applied to the form's controls and the main menu.
                FormManager.SetSecurityIndicators(this, this.MainMenu1);
            }
            else
            {
                IsShowingSecurity = false;
                // Leaving the mode clears the highlights, then returns either to the displayed
                // record or to a blank new one.
                FormManager.ClearSecurityIndicators(this, this.MainMenu1);

                if (!Text1[0].Enabled)
                {
                    //we were on a record when we went into security mode, display it again
                    using (Connection cnn = DatabaseConnection.singleton.Database.CreateConnection())
                    {
                        Dsp_Rcd(cnn, Str.Str_Num_Val(Text1[0].Text));
                    }
                }
                else
                {
                    //we were not on a record when we went into security mode, put back into new mode.
                    Mnu_New.PerformClick();
                }
            }
        }

        /// <summary>
        /// Sets the values into the posting period fields based on the posting date entered in the form
        /// </summary>
        /// <param name="connection">Db connection</param>
        private void SetPeriodFromDate(NorveTor.SQL.Connection connection)
        {
            // store off whether the year and period were assigned from the date so we only update them if this is true
            bool yearAndPeriodAssignedFromDate = FormManager.SetPostingPeriodFromDate(connection, mbToolBar1, Text1[2].Text);
            if (yearAndPeriodAssignedFromDate)
            {
                // Only then are the period (Text1[5]), year (Text1[28]) and period label
                // (Text1[27]) refreshed from the toolbar.
                FormManager.UpdatePeriodInfoFields(connection, mbToolBar1, Text1[5], Text1[28], Text1[27]);
            }
        }

        /// <summary>
        /// Sets the values into the posting period fields based on the default values specified in settings
        /// </summary>
        /// <param name="connection"></param>
        private void SetPeriodToCompanyDefault(NorveTor.SQL.Connection connection)
        {
            // Does nothing unless the period-from-date global is on. When it is on, the toolbar
            // and the three period boxes are reset to the default period of the current fiscal
            // year.
            if (GlobalConstants.UsePeriodSetFromDate)
            {
                mbToolBar1.SetPostingPeriodOnButton(LedgerProps.DefaultPeriod, PeriodHelper.GetCurrentFiscalYear(connection));
                FormManager.UpdatePeriodInfoFields(connection, mbToolBar1, Text1[5], Text1[28], Text1[27]);
            }
        }

        private void ImportantNotes_VisibleChanged(object sender, EventArgs e)
        {
            if (!ImportantNotes.Visible && focusOnImportantNotes)
            {
                FormManager.Frm_Nxt_Tab(this);
            }
        }

        /// <summary>
        /// Parses the note label text of the form and checks to see if it contains the important note flag.
        /// </summary>
        /// <param name="existingNotes">Previous note text **optional**</param>
        private void DisplayImportantNote(string existingNotes = "")
        {
            // An empty notes box hides the panel without any parsing.
            if (string.IsNullOrEmpty(Text1[99].Text))
            {
                ImportantNotes.Visible = false;
                return;
            }

            // GetImportantNotes gets the earlier notes as well. Dsp_Rcd passes none, and
            // Mnu_Notes_Click passes the text from before editing. A non-empty result goes to the
            // panel through SetText, and an empty one hides it.
            string importantNotes = Text1[99].Text.GetImportantNotes(existingNotes);
            if (!string.IsNullOrEmpty(importantNotes))
            {
                ImportantNotes.SetText(importantNotes);
            }
            else
            {
                ImportantNotes.Visible = false;
            }
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // Runs before the focused control sees a command key and records whether the notes
            // panel had focus. While the panel is showing, Return or Escape hides it and is
            // consumed, so the key never reaches a field.
            focusOnImportantNotes = ActiveControl == ImportantNotes;
            if (ImportantNotes.Visible)
            {
                if (keyData == Keys.Return || keyData == Keys.Escape)
                {
                    ImportantNotes.Visible = false;
                    return true;
                }
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }
    }
}
