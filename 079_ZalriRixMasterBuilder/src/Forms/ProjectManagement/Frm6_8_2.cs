/*
 * Runs the 6-8-2 Hours to Complete window. For a job and phase it shows one hrscmp header record
 * and its hrcpln grid lines, where each line holds budget hours, hours to date, percent complete,
 * hours to complete and over/under, with totals in the footer. A job is reached by typing or
 * looking it up in Text1[0] or through the toolbar navigation buttons. Dsp_Rcd fills CmpCombo with
 * the job's phases and loads the grid, and CmpCombo_Click reloads the grid when another phase is
 * chosen. Any edit sets the shared Changes flag to -1, which locks the phase list and makes
 * navigation, close and print offer to save first. Saving goes ahead only when the grid matches a
 * recalculation (Mnu_ClcCost or Mnu_Pct, checked by Vfy_Grd_Ttl), and Mnu_Update rebuilds the grid
 * from budget, change order, job cost and payroll hours.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using NorveTor.SQL;
using ZalriRix.DataAccess;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.Data;
using ZalriRix.MasterBuilder.Forms.Common;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.MasterBuilder.UserMessages;
using ZalriRix.MasterBuilder.Utilities;
using ZalriRix.Messaging;
using ZalriRix.NumberUtilities;
using ZalriRix.BusinessLogic;
using ZalriRix.DateUtilities;
using ZalriRix.StringUtilities;

namespace ZalriRix.MasterBuilder.Forms.ProjectManagement
{
    /// <summary>
    /// Form class in the VB6 style: one shared default instance is kept through DefInstance, while
    /// `new` can still create further instances.
    /// </summary>
    internal class Frm6_8_2 : VbxForm
    {
        // Defines dimensions for adjusting controls when user changes size of form
        private readonly int formDesignWidth = (int)(865 * GlobalConstants.dpiFactor);
        /// <summary>
        /// Design-time width of each footer box before DPI scaling; CompressTheForm subtracts a
        /// per-box offset from it.
        /// </summary>
        private readonly int textBoxDesignWidth = (int)(100 * GlobalConstants.dpiFactor);

        /// <summary>
        /// Header table name, set to hrscmp in Load and passed to the form-load and delete helpers.
        /// </summary>
        private string ThsFle = String.Empty;
        /// <summary>
        /// Key of the last record shown. The display helpers update it by ref, and Previous, Next
        /// and Recall start from it.
        /// </summary>
        private string LstRcd = String.Empty;
        private string QryFil = String.Empty;
        /// <summary>
        /// Filled by ref in the mouse-down popup helpers and read back by Grd_Pop_Fcs after a popup
        /// command runs.
        /// </summary>
        private bool TextPop = false;
        /// <summary>
        /// Set to -1 while Dsp_Rcd rebuilds the phase list, so the SelectedIndexChanged event that
        /// the rebuild raises does not reload the grid through CmpCombo_Click; 0 allows reloads.
        /// </summary>
        private int Display = 0;
        /// <summary>
        /// Set to -1 while the pointer is over a toolbar command or lookup button, or after the
        /// find marker is pressed. Text1_Leave then skips its validation once and resets the value
        /// to 0.
        /// </summary>
        private int LstFcs = 0;
        private int Changes = 0; //0:No Changes, -1:Changes, -2:Change from New
        /// <summary>
        /// Passed by ref to Dbs_Dsp_Rcd together with LstRcd and Changes.
        /// </summary>
        private decimal PrvRcd = new decimal();
        /// <summary>
        /// Becomes -1 once Load has set up the combo; until then CmpCombo_Click ignores selection
        /// changes.
        /// </summary>
        private int LoadedFrm = 0;
        /// <summary>
        /// When not empty, this replaces the combo's phase number as the phsnum key under which
        /// grid lines are saved. It is cleared after each successful save and by New_Rcd.
        /// </summary>
        private string ChangePhs = String.Empty;
        /// <summary>
        /// Text snapshot of the grid taken after a record is displayed. Mnu_Save compares a fresh
        /// snapshot against it to tell whether the grid was edited.
        /// </summary>
        private string GrdCmp = String.Empty;
        /// <summary>
        /// Records which calculation ran last: 0 means none since the form was cleared, 1 means
        /// hours to complete from percentage, and 2 means percentage from hours. Vfy_Grd_Ttl
        /// re-checks rows with the matching formula.
        /// </summary>
        private int LstClc = 0;
        /// <summary>
        /// Save permission level, copied from GlobalConstants.PmSave in Load and checked by Sec_Msg
        /// before each save.
        /// </summary>
        private int FrmSave = 0;
        /// <summary>
        /// Delete right captured at load; Mnu_Delete stops with a message when it is missing.
        /// </summary>
        private bool mblnHasFormDeleteRights;
        /// <summary>
        /// Set by ProcessCmdKey on every command key; true when the notes popup held focus, so that
        /// hiding the popup moves focus on.
        /// </summary>
        private bool focusOnImportantNotes = false;
        /// <summary>
        /// Job number last warned about as inactive. Showing the same job again skips the warning
        /// until New_Rcd resets this value.
        /// </summary>
        private decimal lastInactiveJobWarned = default;

        /// <summary>
        /// Design-time caption, kept so the dynamic title is always rebuilt from the original text
        /// and not from an already shortened one.
        /// </summary>
        private string formBasicCaption = String.Empty;
        /// <summary>
        /// Passed by ref to DataControlHotKeyProcessor, which keeps it across key presses.
        /// </summary>
        bool isDisplayingRecord = false;
        /// <summary>
        /// Context menu filled by the grid mouse-down helper; disposed when the form closes.
        /// </summary>
        System.Windows.Forms.ContextMenuStrip popup = new System.Windows.Forms.ContextMenuStrip();

        /// <summary>
        /// Field changes for the header record. Loaded when field history is turned on and read
        /// when F12 is pressed on a header box.
        /// </summary>
        List<FieldChange> headerHistories = new List<FieldChange>();
        /// <summary>
        /// Grid-line changes, matched by cost code and data field when F12 is pressed in the grid.
        /// </summary>
        List<FieldChange> gridHistories = new List<FieldChange>();

        /// <summary>
        /// Shared default instance returned by DefInstance.
        /// </summary>
        private static Frm6_8_2 m_vb6FormDefInstance;
        /// <summary>
        /// True only while DefInstance runs the constructor, so the new form registers itself as
        /// the default.
        /// </summary>
        private static bool m_InitializingDefInstance;

        /// <summary>
        /// Control arrays in the VB6 style. Each slot index equals the suffix of the designer field
        /// it holds, and the Initialize* helpers fill them. Slots with no matching control, such as
        /// Text1[1], stay null.
        /// </summary>
        public VbxPictureBox[] Btn_Find = new VbxPictureBox[1];
        public System.Windows.Forms.Button[] Btn_Gtx = new System.Windows.Forms.Button[2];
        public System.Windows.Forms.Button[] Btn_Wnd = new System.Windows.Forms.Button[1];
        public System.Windows.Forms.Label[] Label1 = new System.Windows.Forms.Label[10];
        public System.Windows.Forms.ToolStripItem[] Mnu_Pop = new System.Windows.Forms.ToolStripItem[1];
        public VbxTextBox[] Text1 = new VbxTextBox[34];

        private System.ComponentModel.IContainer components;
        public System.Windows.Forms.ToolTip ToolTip1;
        public System.Windows.Forms.ToolStripMenuItem Mnu_New;
        public System.Windows.Forms.ToolStripMenuItem Mnu_Save;
        public System.Windows.Forms.ToolStripMenuItem Mnu_Recall;
        public System.Windows.Forms.ToolStripSeparator Mnu_FileSep;
        public System.Windows.Forms.ToolStripMenuItem Mnu_Print;
        public System.Windows.Forms.ToolStripMenuItem Mnu_File;
        public System.Windows.Forms.ToolStripMenuItem Mnu_Delete;
        public System.Windows.Forms.ToolStripSeparator Mnu_EditSep;
        public System.Windows.Forms.ToolStripMenuItem Mnu_Notes;
        public System.Windows.Forms.ToolStripSeparator Mnu_EditSep2;
        public System.Windows.Forms.ToolStripMenuItem Mnu_Undo;
        public System.Windows.Forms.ToolStripMenuItem Mnu_Edit;
        public System.Windows.Forms.ToolStripMenuItem Mnu_ClcCost;
        public System.Windows.Forms.ToolStripMenuItem Mnu_Pct;
        public System.Windows.Forms.ToolStripMenuItem Mnu_Calculate;
        public System.Windows.Forms.ToolStripMenuItem Mnu_Update;
        public System.Windows.Forms.ToolStripMenuItem Mnu_Options;
        public System.Windows.Forms.ToolStripMenuItem Mnu_Context;
        public System.Windows.Forms.ToolStripMenuItem Mnu_Help;
        private System.Windows.Forms.ToolStripMenuItem _Mnu_Pop_0;
        public System.Windows.Forms.ToolStripMenuItem Mnu_PopUp;
        public System.Windows.Forms.MenuStrip MainMenu1;
        public VbxTextBox Text2;
        private System.Windows.Forms.Button _Btn_Gtx_1;
        public MBGrid Grid1;
        private VbxTextBox _Text1_28;
        private VbxTextBox _Text1_30;
        private System.Windows.Forms.Label _Label1_6;
        private System.Windows.Forms.Label _Label1_4;
        private System.Windows.Forms.Label _Label1_3;
        private System.Windows.Forms.Label _Label1_2;
        private System.Windows.Forms.Label _Label1_1;
        private System.Windows.Forms.Label _Label1_0;
        private System.Windows.Forms.Label _Label1_7;
        private System.Windows.Forms.Label _Label1_9;
        public VbxPanel Frame_Total;
        private VbxPictureBox _Btn_Find_0;
        private VbxTextBox _Text1_33;
        public VbxComboBox CmpCombo;
        private VbxTextBox _Text1_0;
        private System.Windows.Forms.Button _Btn_Wnd_0;
        public System.Windows.Forms.StatusStrip StatusBar1;
        private System.Windows.Forms.ToolStripStatusLabel StatuBar1;
        private VbxTextBox lbl_Budget;
        private VbxTextBox lbl_HrsCmp;
        private VbxTextBox lbl_ActCmp;
        private VbxTextBox lbl_PrcntCmp;
        private VbxTextBox lbl_HoursDte;
        private VbxTextBox lbl_OvrUnd;
        public MBToolBar mbToolBar1;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        public System.Windows.Forms.ToolStripMenuItem Mnu_Exit;
        private System.Windows.Forms.ToolStripMenuItem Mnu_View;
        private System.Windows.Forms.ToolStripMenuItem Mnu_ViewRecordHistory;
        private System.Windows.Forms.ToolStripMenuItem Mnu_ViewFieldHistory;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel_GridSum;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem Mnu_ViewSecurity;
        private System.Windows.Forms.ToolStripMenuItem Mnu_SavePrint;
        public AlertNotes ImportantNotes;
        public System.Windows.Forms.Button cmd_Update;

        /// <summary>
        /// Order matters here: InitializeComponent creates the designer fields first, and then each
        /// Initialize* helper copies them into the control arrays that the handlers index.
        /// </summary>
        public Frm6_8_2()
        {
            // A default instance is registered only when none exists yet.
            if (m_vb6FormDefInstance == null)
            {
                if (m_InitializingDefInstance)
                {
                    m_vb6FormDefInstance = this;
                }
                else
                {
                    // Outside DefInstance, the form becomes the default only if its type declares
                    // the assembly's entry point. Assembly.EntryPoint is null for a library; the
                    // resulting exception is logged and construction continues.
                    try
                    {
                        // For the start-up form, the first instance created is the default instance.
                        if (System.Reflection.Assembly.GetExecutingAssembly().EntryPoint.DeclaringType == this.GetType())
                        {
                            m_vb6FormDefInstance = this;
                        }
                    }
                    catch (Exception e)
                    {
                        Sage.Diagnostics.Log.Exception(e);
                    }
                }
            }
            InitializeComponent();
            InitializeLabel1();
            InitializeMnu_Pop();
            InitializeBtn_Find();
            InitializeBtn_Gtx();
            InitializeBtn_Wnd();
            InitializeText1();
        }

        /// <summary>
        /// Disposes the designer component container, which owns the tooltip, before the base form
        /// is disposed.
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
        /// Designer layout. Grid1 starts with 31 columns and 21 rows, and its Tag text is appended
        /// after hrcpln.linnum to build the select list used by Dsp_Rcd and CmpCombo_Click. Text2
        /// is the hidden in-cell editor, and the read-only footer boxes receive Dsp_Ttl totals.
        /// Control events are wired to handlers in this class; toolbar buttons are wired later in
        /// ConfigureToolBar.
        /// </summary>
        [System.Diagnostics.DebuggerStepThrough]
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Frm6_8_2));
            System.Drawing.StringFormat stringFormat1 = new System.Drawing.StringFormat();
            System.Drawing.StringFormat stringFormat2 = new System.Drawing.StringFormat();
            this.ToolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this._Btn_Gtx_1 = new System.Windows.Forms.Button();
            this._Btn_Find_0 = new VbxPictureBox();
            this._Btn_Wnd_0 = new System.Windows.Forms.Button();
            this.mbToolBar1 = new MBToolBar();
            this.Text2 = new VbxTextBox();
            this.Frame_Total = new VbxPanel();
            this.lbl_OvrUnd = new VbxTextBox();
            this.lbl_HrsCmp = new VbxTextBox();
            this.lbl_ActCmp = new VbxTextBox();
            this.lbl_PrcntCmp = new VbxTextBox();
            this.lbl_HoursDte = new VbxTextBox();
            this.lbl_Budget = new VbxTextBox();
            this._Text1_28 = new VbxTextBox();
            this._Text1_30 = new VbxTextBox();
            this._Label1_6 = new System.Windows.Forms.Label();
            this._Label1_4 = new System.Windows.Forms.Label();
            this._Label1_3 = new System.Windows.Forms.Label();
            this._Label1_2 = new System.Windows.Forms.Label();
            this._Label1_1 = new System.Windows.Forms.Label();
            this._Label1_0 = new System.Windows.Forms.Label();
            this._Label1_7 = new System.Windows.Forms.Label();
            this._Label1_9 = new System.Windows.Forms.Label();
            this.StatusBar1 = new System.Windows.Forms.StatusStrip();
            this.StatuBar1 = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabel_GridSum = new System.Windows.Forms.ToolStripStatusLabel();
            this._Text1_0 = new VbxTextBox();
            this.Grid1 = new MBGrid();
            this._Text1_33 = new VbxTextBox();
            this.CmpCombo = new VbxComboBox();
            this.MainMenu1 = new System.Windows.Forms.MenuStrip();
            this.Mnu_File = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_New = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_Save = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_Recall = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_FileSep = new System.Windows.Forms.ToolStripSeparator();
            this.Mnu_Print = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.Mnu_Exit = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_Edit = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_Delete = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_EditSep = new System.Windows.Forms.ToolStripSeparator();
            this.Mnu_Notes = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_EditSep2 = new System.Windows.Forms.ToolStripSeparator();
            this.Mnu_Undo = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_View = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_ViewRecordHistory = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_ViewFieldHistory = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.Mnu_ViewSecurity = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_Options = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_Calculate = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_ClcCost = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_Pct = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_Update = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_Help = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_Context = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_PopUp = new System.Windows.Forms.ToolStripMenuItem();
            this._Mnu_Pop_0 = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_SavePrint = new System.Windows.Forms.ToolStripMenuItem();
            this.cmd_Update = new System.Windows.Forms.Button();
            this.ImportantNotes = new AlertNotes();
            ((System.ComponentModel.ISupportInitialize)(this._Btn_Find_0)).BeginInit();
            this.Frame_Total.SuspendLayout();
            this.StatusBar1.SuspendLayout();
            this.MainMenu1.SuspendLayout();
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
            this._Btn_Gtx_1.Image = ((System.Drawing.Image)(resources.GetObject("_Btn_Gtx_1.Image")));
            this._Btn_Gtx_1.Location = new System.Drawing.Point(294, 117);
            this._Btn_Gtx_1.Name = "_Btn_Gtx_1";
            this._Btn_Gtx_1.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Btn_Gtx_1.Size = new System.Drawing.Size(17, 20);
            this._Btn_Gtx_1.TabIndex = 39;
            this._Btn_Gtx_1.TabStop = false;
            this.ToolTip1.SetToolTip(this._Btn_Gtx_1, "Display lookup window");
            this._Btn_Gtx_1.UseVisualStyleBackColor = false;
            this._Btn_Gtx_1.Click += new System.EventHandler(this.Btn_Gtx_Click);
            // 
            // _Btn_Find_0
            // 
            this._Btn_Find_0.BackColor = System.Drawing.Color.FromArgb(((byte)(255)), ((byte)(255)), ((byte)(128)));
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
            this._Btn_Find_0.Location = new System.Drawing.Point(36, 61);
            this._Btn_Find_0.MouseIcon = null;
            this._Btn_Find_0.Name = "_Btn_Find_0";
            this._Btn_Find_0.Redraw = true;
            this._Btn_Find_0.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Btn_Find_0.Size = new System.Drawing.Size(4, 20);
            this._Btn_Find_0.TabIndex = 4;
            this._Btn_Find_0.TabStop = false;
            stringFormat1.Alignment = System.Drawing.StringAlignment.Near;
            stringFormat1.FormatFlags = ((System.Drawing.StringFormatFlags.FitBlackBox | System.Drawing.StringFormatFlags.LineLimit)
            | System.Drawing.StringFormatFlags.NoClip);
            stringFormat1.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.None;
            stringFormat1.LineAlignment = System.Drawing.StringAlignment.Near;
            stringFormat1.Trimming = System.Drawing.StringTrimming.None;
            this._Btn_Find_0.TextWidthStringFormat = stringFormat1;
            this.ToolTip1.SetToolTip(this._Btn_Find_0, "Searchable field (use PgUp and PgDn)");
            this._Btn_Find_0.Visible = false;
            this._Btn_Find_0.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Btn_Find_MouseDown);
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
            this._Btn_Wnd_0.Image = ((System.Drawing.Image)(resources.GetObject("_Btn_Wnd_0.Image")));
            this._Btn_Wnd_0.Location = new System.Drawing.Point(63, 60);
            this._Btn_Wnd_0.Name = "_Btn_Wnd_0";
            this._Btn_Wnd_0.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Btn_Wnd_0.Size = new System.Drawing.Size(20, 23);
            this._Btn_Wnd_0.TabIndex = 6;
            this._Btn_Wnd_0.TabStop = false;
            this.ToolTip1.SetToolTip(this._Btn_Wnd_0, "Display lookup window");
            this._Btn_Wnd_0.UseVisualStyleBackColor = false;
            this._Btn_Wnd_0.Visible = false;
            this._Btn_Wnd_0.Click += new System.EventHandler(this.Btn_Wnd_Click);
            this._Btn_Wnd_0.MouseEnter += new System.EventHandler(this.Btn_Wnd_MouseEnter);
            this._Btn_Wnd_0.MouseLeave += new System.EventHandler(this.Btn_Wnd_MouseLeave);
            // 
            // mbToolBar1
            // 
            this.mbToolBar1.BackColor = System.Drawing.SystemColors.MenuBar;
            this.mbToolBar1.Dock = System.Windows.Forms.DockStyle.Top;
            this.mbToolBar1.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.mbToolBar1.Location = new System.Drawing.Point(0, 24);
            this.mbToolBar1.Name = "mbToolBar1";
            this.mbToolBar1.Size = new System.Drawing.Size(849, 27);
            this.mbToolBar1.TabIndex = 55;
            this.mbToolBar1.TabStop = false;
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
            this.Text2.Location = new System.Drawing.Point(63, 121);
            this.Text2.MaxLength = 0;
            this.Text2.Name = "Text2";
            this.Text2.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.Text2.SelectTextOnEnter = true;
            this.Text2.Size = new System.Drawing.Size(214, 16);
            this.Text2.SuppressMessages = false;
            this.Text2.SuppressSelectOnFocus = false;
            this.Text2.TabIndex = 40;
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
            // Frame_Total
            // 
            this.Frame_Total.BackColor = System.Drawing.SystemColors.Control;
            this.Frame_Total.Controls.Add(this.lbl_OvrUnd);
            this.Frame_Total.Controls.Add(this.lbl_HrsCmp);
            this.Frame_Total.Controls.Add(this.lbl_ActCmp);
            this.Frame_Total.Controls.Add(this.lbl_PrcntCmp);
            this.Frame_Total.Controls.Add(this.lbl_HoursDte);
            this.Frame_Total.Controls.Add(this.lbl_Budget);
            this.Frame_Total.Controls.Add(this._Text1_28);
            this.Frame_Total.Controls.Add(this._Text1_30);
            this.Frame_Total.Controls.Add(this._Label1_6);
            this.Frame_Total.Controls.Add(this._Label1_4);
            this.Frame_Total.Controls.Add(this._Label1_3);
            this.Frame_Total.Controls.Add(this._Label1_2);
            this.Frame_Total.Controls.Add(this._Label1_1);
            this.Frame_Total.Controls.Add(this._Label1_0);
            this.Frame_Total.Controls.Add(this._Label1_7);
            this.Frame_Total.Controls.Add(this._Label1_9);
            this.Frame_Total.CurrentX = 0;
            this.Frame_Total.CurrentY = 0;
            this.Frame_Total.Cursor = System.Windows.Forms.Cursors.Default;
            this.Frame_Total.DataField = "";
            this.Frame_Total.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.Frame_Total.DrawMode = 0;
            this.Frame_Total.DrawStyle = 0;
            this.Frame_Total.DrawWidth = 1;
            this.Frame_Total.FillColor = System.Drawing.Color.Empty;
            this.Frame_Total.FillStyle = 0;
            this.Frame_Total.ForeColor = System.Drawing.SystemColors.WindowText;
            this.Frame_Total.Location = new System.Drawing.Point(0, 396);
            this.Frame_Total.MouseIcon = null;
            this.Frame_Total.Name = "Frame_Total";
            this.Frame_Total.PaintBackground = true;
            this.Frame_Total.Redraw = true;
            this.Frame_Total.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.Frame_Total.Size = new System.Drawing.Size(849, 45);
            this.Frame_Total.TabIndex = 22;
            this.Frame_Total.Text = "Frame1";
            stringFormat2.Alignment = System.Drawing.StringAlignment.Near;
            stringFormat2.FormatFlags = ((System.Drawing.StringFormatFlags.FitBlackBox | System.Drawing.StringFormatFlags.LineLimit)
            | System.Drawing.StringFormatFlags.NoClip);
            stringFormat2.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.None;
            stringFormat2.LineAlignment = System.Drawing.StringAlignment.Near;
            stringFormat2.Trimming = System.Drawing.StringTrimming.None;
            this.Frame_Total.TextWidthStringFormat = stringFormat2;
            // 
            // lbl_OvrUnd
            // 
            this.lbl_OvrUnd.BackColor = System.Drawing.SystemColors.Window;
            this.lbl_OvrUnd.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.lbl_OvrUnd.DataChanged = true;
            this.lbl_OvrUnd.DataField = "hrscmp.usrnme";
            this.lbl_OvrUnd.ForeColor = System.Drawing.SystemColors.WindowText;
            this.lbl_OvrUnd.HasChangeHistory = false;
            this.lbl_OvrUnd.HasSecurity = false;
            this.lbl_OvrUnd.HideCaret = false;
            this.lbl_OvrUnd.IsGridTextBox = false;
            this.lbl_OvrUnd.KillF7Default = false;
            this.lbl_OvrUnd.Location = new System.Drawing.Point(739, 18);
            this.lbl_OvrUnd.MaximumSize = new System.Drawing.Size(125, 23);
            this.lbl_OvrUnd.MinimumSize = new System.Drawing.Size(75, 23);
            this.lbl_OvrUnd.Name = "lbl_OvrUnd";
            this.lbl_OvrUnd.ReadOnly = true;
            this.lbl_OvrUnd.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.lbl_OvrUnd.SelectTextOnEnter = true;
            this.lbl_OvrUnd.Size = new System.Drawing.Size(100, 23);
            this.lbl_OvrUnd.SuppressMessages = false;
            this.lbl_OvrUnd.SuppressSelectOnFocus = false;
            this.lbl_OvrUnd.TabIndex = 25;
            this.lbl_OvrUnd.TabStop = false;
            this.lbl_OvrUnd.Tag = "ND";
            this.lbl_OvrUnd.Text = "Over/Under";
            this.lbl_OvrUnd.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.lbl_OvrUnd.UnderlineColor = System.Drawing.Color.Red;
            // 
            // lbl_HrsCmp
            // 
            this.lbl_HrsCmp.BackColor = System.Drawing.SystemColors.Window;
            this.lbl_HrsCmp.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.lbl_HrsCmp.DataChanged = true;
            this.lbl_HrsCmp.DataField = "hrscmp.usrnme";
            this.lbl_HrsCmp.ForeColor = System.Drawing.SystemColors.WindowText;
            this.lbl_HrsCmp.HasChangeHistory = false;
            this.lbl_HrsCmp.HasSecurity = false;
            this.lbl_HrsCmp.HideCaret = false;
            this.lbl_HrsCmp.IsGridTextBox = false;
            this.lbl_HrsCmp.KillF7Default = false;
            this.lbl_HrsCmp.Location = new System.Drawing.Point(635, 18);
            this.lbl_HrsCmp.MaximumSize = new System.Drawing.Size(125, 23);
            this.lbl_HrsCmp.MinimumSize = new System.Drawing.Size(75, 23);
            this.lbl_HrsCmp.Name = "lbl_HrsCmp";
            this.lbl_HrsCmp.ReadOnly = true;
            this.lbl_HrsCmp.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.lbl_HrsCmp.SelectTextOnEnter = true;
            this.lbl_HrsCmp.Size = new System.Drawing.Size(100, 23);
            this.lbl_HrsCmp.SuppressMessages = false;
            this.lbl_HrsCmp.SuppressSelectOnFocus = false;
            this.lbl_HrsCmp.TabIndex = 26;
            this.lbl_HrsCmp.TabStop = false;
            this.lbl_HrsCmp.Tag = "ND";
            this.lbl_HrsCmp.Text = "Hours/Complete";
            this.lbl_HrsCmp.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.lbl_HrsCmp.UnderlineColor = System.Drawing.Color.Red;
            // 
            // lbl_ActCmp
            // 
            this.lbl_ActCmp.BackColor = System.Drawing.SystemColors.Window;
            this.lbl_ActCmp.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.lbl_ActCmp.DataChanged = true;
            this.lbl_ActCmp.DataField = "hrscmp.usrnme";
            this.lbl_ActCmp.ForeColor = System.Drawing.SystemColors.WindowText;
            this.lbl_ActCmp.HasChangeHistory = false;
            this.lbl_ActCmp.HasSecurity = false;
            this.lbl_ActCmp.HideCaret = false;
            this.lbl_ActCmp.IsGridTextBox = false;
            this.lbl_ActCmp.KillF7Default = false;
            this.lbl_ActCmp.Location = new System.Drawing.Point(531, 18);
            this.lbl_ActCmp.MaximumSize = new System.Drawing.Size(125, 23);
            this.lbl_ActCmp.MinimumSize = new System.Drawing.Size(75, 23);
            this.lbl_ActCmp.Name = "lbl_ActCmp";
            this.lbl_ActCmp.ReadOnly = true;
            this.lbl_ActCmp.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.lbl_ActCmp.SelectTextOnEnter = true;
            this.lbl_ActCmp.Size = new System.Drawing.Size(100, 23);
            this.lbl_ActCmp.SuppressMessages = false;
            this.lbl_ActCmp.SuppressSelectOnFocus = false;
            this.lbl_ActCmp.TabIndex = 27;
            this.lbl_ActCmp.TabStop = false;
            this.lbl_ActCmp.Tag = "ND";
            this.lbl_ActCmp.Text = "Act/Comp";
            this.lbl_ActCmp.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.lbl_ActCmp.UnderlineColor = System.Drawing.Color.Red;
            // 
            // lbl_PrcntCmp
            // 
            this.lbl_PrcntCmp.BackColor = System.Drawing.SystemColors.Window;
            this.lbl_PrcntCmp.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.lbl_PrcntCmp.DataChanged = true;
            this.lbl_PrcntCmp.DataField = "hrscmp.usrnme";
            this.lbl_PrcntCmp.ForeColor = System.Drawing.SystemColors.WindowText;
            this.lbl_PrcntCmp.HasChangeHistory = false;
            this.lbl_PrcntCmp.HasSecurity = false;
            this.lbl_PrcntCmp.HideCaret = false;
            this.lbl_PrcntCmp.IsGridTextBox = false;
            this.lbl_PrcntCmp.KillF7Default = false;
            this.lbl_PrcntCmp.Location = new System.Drawing.Point(427, 18);
            this.lbl_PrcntCmp.MaximumSize = new System.Drawing.Size(125, 23);
            this.lbl_PrcntCmp.MinimumSize = new System.Drawing.Size(75, 23);
            this.lbl_PrcntCmp.Name = "lbl_PrcntCmp";
            this.lbl_PrcntCmp.ReadOnly = true;
            this.lbl_PrcntCmp.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.lbl_PrcntCmp.SelectTextOnEnter = true;
            this.lbl_PrcntCmp.Size = new System.Drawing.Size(100, 23);
            this.lbl_PrcntCmp.SuppressMessages = false;
            this.lbl_PrcntCmp.SuppressSelectOnFocus = false;
            this.lbl_PrcntCmp.TabIndex = 28;
            this.lbl_PrcntCmp.TabStop = false;
            this.lbl_PrcntCmp.Tag = "ND";
            this.lbl_PrcntCmp.Text = "% Comp";
            this.lbl_PrcntCmp.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.lbl_PrcntCmp.UnderlineColor = System.Drawing.Color.Red;
            // 
            // lbl_HoursDte
            // 
            this.lbl_HoursDte.BackColor = System.Drawing.SystemColors.Window;
            this.lbl_HoursDte.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.lbl_HoursDte.DataChanged = true;
            this.lbl_HoursDte.DataField = "hrscmp.usrnme";
            this.lbl_HoursDte.ForeColor = System.Drawing.SystemColors.WindowText;
            this.lbl_HoursDte.HasChangeHistory = false;
            this.lbl_HoursDte.HasSecurity = false;
            this.lbl_HoursDte.HideCaret = false;
            this.lbl_HoursDte.IsGridTextBox = false;
            this.lbl_HoursDte.KillF7Default = false;
            this.lbl_HoursDte.Location = new System.Drawing.Point(323, 18);
            this.lbl_HoursDte.MaximumSize = new System.Drawing.Size(125, 23);
            this.lbl_HoursDte.MinimumSize = new System.Drawing.Size(75, 23);
            this.lbl_HoursDte.Name = "lbl_HoursDte";
            this.lbl_HoursDte.ReadOnly = true;
            this.lbl_HoursDte.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.lbl_HoursDte.SelectTextOnEnter = true;
            this.lbl_HoursDte.Size = new System.Drawing.Size(100, 23);
            this.lbl_HoursDte.SuppressMessages = false;
            this.lbl_HoursDte.SuppressSelectOnFocus = false;
            this.lbl_HoursDte.TabIndex = 29;
            this.lbl_HoursDte.TabStop = false;
            this.lbl_HoursDte.Tag = "ND";
            this.lbl_HoursDte.Text = "Cost/Date";
            this.lbl_HoursDte.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.lbl_HoursDte.UnderlineColor = System.Drawing.Color.Red;
            // 
            // lbl_Budget
            // 
            this.lbl_Budget.BackColor = System.Drawing.SystemColors.Window;
            this.lbl_Budget.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.lbl_Budget.DataChanged = true;
            this.lbl_Budget.DataField = "hrscmp.edtdte";
            this.lbl_Budget.ForeColor = System.Drawing.SystemColors.WindowText;
            this.lbl_Budget.HasChangeHistory = false;
            this.lbl_Budget.HasSecurity = false;
            this.lbl_Budget.HideCaret = false;
            this.lbl_Budget.IsGridTextBox = false;
            this.lbl_Budget.KillF7Default = false;
            this.lbl_Budget.Location = new System.Drawing.Point(219, 18);
            this.lbl_Budget.MaximumSize = new System.Drawing.Size(125, 23);
            this.lbl_Budget.MinimumSize = new System.Drawing.Size(75, 23);
            this.lbl_Budget.Name = "lbl_Budget";
            this.lbl_Budget.ReadOnly = true;
            this.lbl_Budget.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.lbl_Budget.SelectTextOnEnter = true;
            this.lbl_Budget.Size = new System.Drawing.Size(100, 23);
            this.lbl_Budget.SuppressMessages = false;
            this.lbl_Budget.SuppressSelectOnFocus = false;
            this.lbl_Budget.TabIndex = 30;
            this.lbl_Budget.TabStop = false;
            this.lbl_Budget.Tag = "ND";
            this.lbl_Budget.Text = "Budget";
            this.lbl_Budget.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.lbl_Budget.UnderlineColor = System.Drawing.Color.Red;
            // 
            // _Text1_28
            // 
            this._Text1_28.AcceptsReturn = true;
            this._Text1_28.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_28.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_28.DataChanged = true;
            this._Text1_28.DataField = "hrscmp.edtdte";
            this._Text1_28.Enabled = false;
            this._Text1_28.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_28.HasChangeHistory = false;
            this._Text1_28.HasSecurity = false;
            this._Text1_28.HideCaret = false;
            this._Text1_28.IsGridTextBox = false;
            this._Text1_28.KillF7Default = false;
            this._Text1_28.Location = new System.Drawing.Point(11, 18);
            this._Text1_28.MaximumSize = new System.Drawing.Size(125, 23);
            this._Text1_28.MaxLength = 0;
            this._Text1_28.MinimumSize = new System.Drawing.Size(75, 23);
            this._Text1_28.Name = "_Text1_28";
            this._Text1_28.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_28.SelectTextOnEnter = true;
            this._Text1_28.Size = new System.Drawing.Size(100, 23);
            this._Text1_28.SuppressMessages = false;
            this._Text1_28.SuppressSelectOnFocus = false;
            this._Text1_28.TabIndex = 24;
            this._Text1_28.TabStop = false;
            this._Text1_28.Tag = "ND";
            this._Text1_28.Text = "Edited";
            this._Text1_28.UnderlineColor = System.Drawing.Color.Red;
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
            this._Text1_30.DataField = "hrscmp.usrnme";
            this._Text1_30.Enabled = false;
            this._Text1_30.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_30.HasChangeHistory = false;
            this._Text1_30.HasSecurity = false;
            this._Text1_30.HideCaret = false;
            this._Text1_30.IsGridTextBox = false;
            this._Text1_30.KillF7Default = false;
            this._Text1_30.Location = new System.Drawing.Point(115, 18);
            this._Text1_30.MaximumSize = new System.Drawing.Size(125, 23);
            this._Text1_30.MaxLength = 0;
            this._Text1_30.MinimumSize = new System.Drawing.Size(75, 23);
            this._Text1_30.Name = "_Text1_30";
            this._Text1_30.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_30.SelectTextOnEnter = true;
            this._Text1_30.Size = new System.Drawing.Size(100, 23);
            this._Text1_30.SuppressMessages = false;
            this._Text1_30.SuppressSelectOnFocus = false;
            this._Text1_30.TabIndex = 23;
            this._Text1_30.TabStop = false;
            this._Text1_30.Tag = "ND";
            this._Text1_30.Text = "User Name";
            this._Text1_30.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_30.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_30.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_30.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_30.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // _Label1_6
            // 
            this._Label1_6.BackColor = System.Drawing.SystemColors.Control;
            this._Label1_6.Cursor = System.Windows.Forms.Cursors.Default;
            this._Label1_6.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Label1_6.Location = new System.Drawing.Point(739, 1);
            this._Label1_6.Name = "_Label1_6";
            this._Label1_6.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Label1_6.Size = new System.Drawing.Size(103, 15);
            this._Label1_6.TabIndex = 38;
            this._Label1_6.Text = "Over/(Under)";
            this._Label1_6.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // _Label1_4
            // 
            this._Label1_4.BackColor = System.Drawing.SystemColors.Control;
            this._Label1_4.Cursor = System.Windows.Forms.Cursors.Default;
            this._Label1_4.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Label1_4.Location = new System.Drawing.Point(635, 1);
            this._Label1_4.Name = "_Label1_4";
            this._Label1_4.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Label1_4.Size = new System.Drawing.Size(103, 15);
            this._Label1_4.TabIndex = 37;
            this._Label1_4.Text = "Hours to Comp";
            this._Label1_4.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // _Label1_3
            // 
            this._Label1_3.BackColor = System.Drawing.SystemColors.Control;
            this._Label1_3.Cursor = System.Windows.Forms.Cursors.Default;
            this._Label1_3.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Label1_3.Location = new System.Drawing.Point(531, 1);
            this._Label1_3.Name = "_Label1_3";
            this._Label1_3.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Label1_3.Size = new System.Drawing.Size(103, 15);
            this._Label1_3.TabIndex = 36;
            this._Label1_3.Text = "% Actual";
            this._Label1_3.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // _Label1_2
            // 
            this._Label1_2.BackColor = System.Drawing.SystemColors.Control;
            this._Label1_2.Cursor = System.Windows.Forms.Cursors.Default;
            this._Label1_2.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Label1_2.Location = new System.Drawing.Point(427, 1);
            this._Label1_2.Name = "_Label1_2";
            this._Label1_2.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Label1_2.Size = new System.Drawing.Size(103, 15);
            this._Label1_2.TabIndex = 35;
            this._Label1_2.Text = "% Comp";
            this._Label1_2.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // _Label1_1
            // 
            this._Label1_1.BackColor = System.Drawing.SystemColors.Control;
            this._Label1_1.Cursor = System.Windows.Forms.Cursors.Default;
            this._Label1_1.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Label1_1.Location = new System.Drawing.Point(323, 1);
            this._Label1_1.Name = "_Label1_1";
            this._Label1_1.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Label1_1.Size = new System.Drawing.Size(103, 15);
            this._Label1_1.TabIndex = 34;
            this._Label1_1.Text = "Hours to Date";
            this._Label1_1.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // _Label1_0
            // 
            this._Label1_0.BackColor = System.Drawing.SystemColors.Control;
            this._Label1_0.Cursor = System.Windows.Forms.Cursors.Default;
            this._Label1_0.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Label1_0.Location = new System.Drawing.Point(219, 1);
            this._Label1_0.Name = "_Label1_0";
            this._Label1_0.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Label1_0.Size = new System.Drawing.Size(103, 15);
            this._Label1_0.TabIndex = 33;
            this._Label1_0.Text = "Budget Hours";
            this._Label1_0.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // _Label1_7
            // 
            this._Label1_7.BackColor = System.Drawing.SystemColors.Control;
            this._Label1_7.Cursor = System.Windows.Forms.Cursors.Default;
            this._Label1_7.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Label1_7.Location = new System.Drawing.Point(9, 1);
            this._Label1_7.Name = "_Label1_7";
            this._Label1_7.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Label1_7.Size = new System.Drawing.Size(100, 15);
            this._Label1_7.TabIndex = 32;
            this._Label1_7.Text = "Edited";
            // 
            // _Label1_9
            // 
            this._Label1_9.BackColor = System.Drawing.SystemColors.Control;
            this._Label1_9.Cursor = System.Windows.Forms.Cursors.Default;
            this._Label1_9.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Label1_9.Location = new System.Drawing.Point(113, 1);
            this._Label1_9.Name = "_Label1_9";
            this._Label1_9.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Label1_9.Size = new System.Drawing.Size(100, 15);
            this._Label1_9.TabIndex = 31;
            this._Label1_9.Text = "User";
            // 
            // StatusBar1
            // 
            this.StatusBar1.BackColor = System.Drawing.SystemColors.MenuBar;
            this.StatusBar1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.StatuBar1,
            this.toolStripStatusLabel_GridSum});
            this.StatusBar1.Location = new System.Drawing.Point(0, 441);
            this.StatusBar1.Name = "StatusBar1";
            this.StatusBar1.Size = new System.Drawing.Size(849, 22);
            this.StatusBar1.SizingGrip = false;
            this.StatusBar1.TabIndex = 54;
            // 
            // StatuBar1
            // 
            this.StatuBar1.Name = "StatuBar1";
            this.StatuBar1.Size = new System.Drawing.Size(778, 17);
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
            // _Text1_0
            // 
            this._Text1_0.AcceptsReturn = true;
            this._Text1_0.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_0.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_0.DataChanged = true;
            this._Text1_0.DataField = "hrscmp.recnum";
            this._Text1_0.Enabled = false;
            this._Text1_0.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_0.HasChangeHistory = false;
            this._Text1_0.HasSecurity = false;
            this._Text1_0.HideCaret = false;
            this._Text1_0.IsGridTextBox = false;
            this._Text1_0.KillF7Default = false;
            this._Text1_0.Location = new System.Drawing.Point(489, 60);
            this._Text1_0.MaxLength = 0;
            this._Text1_0.Name = "_Text1_0";
            this._Text1_0.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_0.SelectTextOnEnter = true;
            this._Text1_0.Size = new System.Drawing.Size(53, 23);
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
            // Grid1
            // 
            this.Grid1.AllowBigSelection = false;
            this.Grid1.AllowColumnAccessToHiddenRows = false;
            this.Grid1.AllowUserToResizeColumns = true;
            this.Grid1.AllowUserToResizeRows = true;
            this.Grid1.AlternateGridColors = true;
            this.Grid1.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right);
            this.Grid1.BackColor = System.Drawing.SystemColors.Window;
            this.Grid1.BackColorBkg = System.Drawing.Color.Gray;
            this.Grid1.BackColorFixed = System.Drawing.SystemColors.Control;
            this.Grid1.BackColorSel = System.Drawing.Color.FromArgb(((byte)(51)), ((byte)(153)), ((byte)(255)));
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
            this.Grid1.Cols = 31;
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
            this.Grid1.Location = new System.Drawing.Point(0, 89);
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
            this.Grid1.Size = new System.Drawing.Size(849, 303);
            this.Grid1.SortColumn = 0;
            this.Grid1.SortOrder = System.Windows.Forms.SortOrder.None;
            this.Grid1.SuppressEnterCell = false;
            this.Grid1.SuppressLeaveCell = false;
            this.Grid1.SupressDefault = false;
            this.Grid1.TabIndex = 3;
            this.Grid1.Tag = "hrcpln";
            this.Grid1.TextDefault = "";
            this.Grid1.TextDisplay = true;
            this.Grid1.TextOffset = 0;
            this.Grid1.TopRow = 1;
            this.Grid1.UserTag1 = "";
            this.Grid1.WordWrap = false;
            this.Grid1.ColResize += new MBGrid.ColResizeHandler(this.Grid1_ColResize);
            this.Grid1.DblClick += new MBGrid.DblClickHandler(this.Grid1_DblClick);
            this.Grid1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Grid1_KeyDownEvent);
            this.Grid1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Grid1_KeyPressEvent);
            this.Grid1.ColumnHeaderDblClick += new MBGrid.ColumnHeaderDblClickHandler(this.Grid1_ColumnHeaderDblClick);
            this.Grid1.Leave += new System.EventHandler(this.Grid1_Leave);
            this.Grid1.Enter += new System.EventHandler(this.Grid1_Enter);
            this.Grid1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Grid1_MouseDownEvent);
            this.Grid1.LeaveCell += new MBGrid.LeaveCellHandler(this.Grid1_LeaveCell);
            this.Grid1.RowColChange += new MBGrid.RowColChangeHandler(this.Grid1_RowColChange);
            this.Grid1.Scroll += new System.Windows.Forms.ScrollEventHandler(this.Grid1_Scroll);
            this.Grid1.MultiCellSelectionChanged += new MBGrid.MultiCellSelectionChangedHandler(this.Grid1_MultiCellSelectionChanged);
            // 
            // _Text1_33
            // 
            this._Text1_33.AcceptsReturn = true;
            this._Text1_33.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_33.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_33.DataChanged = true;
            this._Text1_33.DataField = "hrscmp.ntetxt";
            this._Text1_33.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_33.HasChangeHistory = false;
            this._Text1_33.HasSecurity = false;
            this._Text1_33.HideCaret = false;
            this._Text1_33.IsGridTextBox = false;
            this._Text1_33.KillF7Default = false;
            this._Text1_33.Location = new System.Drawing.Point(580, 65);
            this._Text1_33.MaxLength = 0;
            this._Text1_33.Multiline = true;
            this._Text1_33.Name = "_Text1_33";
            this._Text1_33.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_33.SelectTextOnEnter = true;
            this._Text1_33.Size = new System.Drawing.Size(101, 17);
            this._Text1_33.SuppressMessages = false;
            this._Text1_33.SuppressSelectOnFocus = false;
            this._Text1_33.TabIndex = 14;
            this._Text1_33.Tag = "ND";
            this._Text1_33.Text = "Notes (Not visible)\r\n";
            this._Text1_33.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_33.Visible = false;
            this._Text1_33.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_33.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_33.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_33.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // CmpCombo
            // 
            this.CmpCombo.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right);
            this.CmpCombo.BackColor = System.Drawing.SystemColors.Window;
            this.CmpCombo.Cursor = System.Windows.Forms.Cursors.Default;
            this.CmpCombo.DataChanged = false;
            this.CmpCombo.DataField = "hrcpln.phsnum";
            this.CmpCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CmpCombo.DropDownStyleIsDropDown = false;
            this.CmpCombo.Enabled = false;
            this.CmpCombo.ForeColor = System.Drawing.SystemColors.WindowText;
            this.CmpCombo.HasChangeHistory = false;
            this.CmpCombo.HasSecurity = false;
            this.CmpCombo.Location = new System.Drawing.Point(90, 60);
            this.CmpCombo.MaximumSize = new System.Drawing.Size(450, 0);
            this.CmpCombo.MinimumSize = new System.Drawing.Size(250, 0);
            this.CmpCombo.Name = "CmpCombo";
            this.CmpCombo.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.CmpCombo.Size = new System.Drawing.Size(376, 23);
            this.CmpCombo.TabIndex = 2;
            this.CmpCombo.Tag = "";
            this.CmpCombo.SelectedIndexChanged += new System.EventHandler(this.CmpCombo_SelectedIndexChanged);
            this.CmpCombo.Click += new System.EventHandler(this.CmpCombo_Click);
            this.CmpCombo.KeyDown += new System.Windows.Forms.KeyEventHandler(this.CmpCombo_KeyDown);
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
            this.MainMenu1.Size = new System.Drawing.Size(849, 24);
            this.MainMenu1.TabIndex = 41;
            // 
            // Mnu_File
            // 
            this.Mnu_File.BackColor = System.Drawing.SystemColors.Control;
            this.Mnu_File.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.Mnu_New,
            this.Mnu_Save,
            this.Mnu_SavePrint,
            this.Mnu_Recall,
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
            this.Mnu_New.ShortcutKeys = (System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.N);
            this.Mnu_New.Size = new System.Drawing.Size(193, 22);
            this.Mnu_New.Text = "&New";
            this.Mnu_New.Click += new System.EventHandler(this.Mnu_New_Click);
            // 
            // Mnu_Save
            // 
            this.Mnu_Save.Name = "Mnu_Save";
            this.Mnu_Save.ShortcutKeys = (System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.S);
            this.Mnu_Save.Size = new System.Drawing.Size(193, 22);
            this.Mnu_Save.Text = "&Save";
            this.Mnu_Save.Click += new System.EventHandler(this.Mnu_Save_Click);
            // 
            // Mnu_Recall
            // 
            this.Mnu_Recall.Name = "Mnu_Recall";
            this.Mnu_Recall.ShortcutKeys = (System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.R);
            this.Mnu_Recall.Size = new System.Drawing.Size(193, 22);
            this.Mnu_Recall.Text = "&Recall";
            this.Mnu_Recall.Click += new System.EventHandler(this.Mnu_Recall_Click);
            // 
            // Mnu_FileSep
            // 
            this.Mnu_FileSep.Name = "Mnu_FileSep";
            this.Mnu_FileSep.Size = new System.Drawing.Size(190, 6);
            // 
            // Mnu_Print
            // 
            this.Mnu_Print.Name = "Mnu_Print";
            this.Mnu_Print.ShortcutKeys = (System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.P);
            this.Mnu_Print.Size = new System.Drawing.Size(193, 22);
            this.Mnu_Print.Text = "&Print";
            this.Mnu_Print.Click += new System.EventHandler(this.Mnu_Print_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(190, 6);
            // 
            // Mnu_Exit
            // 
            this.Mnu_Exit.Name = "Mnu_Exit";
            this.Mnu_Exit.Size = new System.Drawing.Size(193, 22);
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
            this.Mnu_Undo});
            this.Mnu_Edit.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Mnu_Edit.Name = "Mnu_Edit";
            this.Mnu_Edit.Size = new System.Drawing.Size(39, 20);
            this.Mnu_Edit.Text = "&Edit";
            // 
            // Mnu_Delete
            // 
            this.Mnu_Delete.Name = "Mnu_Delete";
            this.Mnu_Delete.Size = new System.Drawing.Size(211, 22);
            this.Mnu_Delete.Text = "&Delete Hours to Complete";
            this.Mnu_Delete.Click += new System.EventHandler(this.Mnu_Delete_Click);
            // 
            // Mnu_EditSep
            // 
            this.Mnu_EditSep.Name = "Mnu_EditSep";
            this.Mnu_EditSep.Size = new System.Drawing.Size(208, 6);
            // 
            // Mnu_Notes
            // 
            this.Mnu_Notes.Name = "Mnu_Notes";
            this.Mnu_Notes.Size = new System.Drawing.Size(211, 22);
            this.Mnu_Notes.Text = "Hours to Complete &Notes";
            this.Mnu_Notes.Click += new System.EventHandler(this.Mnu_Notes_Click);
            // 
            // Mnu_EditSep2
            // 
            this.Mnu_EditSep2.Name = "Mnu_EditSep2";
            this.Mnu_EditSep2.Size = new System.Drawing.Size(208, 6);
            // 
            // Mnu_Undo
            // 
            this.Mnu_Undo.Name = "Mnu_Undo";
            this.Mnu_Undo.ShortcutKeys = (System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Z);
            this.Mnu_Undo.Size = new System.Drawing.Size(211, 22);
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
            this.Mnu_Calculate,
            this.Mnu_Update});
            this.Mnu_Options.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Mnu_Options.Name = "Mnu_Options";
            this.Mnu_Options.Size = new System.Drawing.Size(61, 20);
            this.Mnu_Options.Text = "&Options";
            // 
            // Mnu_Calculate
            // 
            this.Mnu_Calculate.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.Mnu_ClcCost,
            this.Mnu_Pct});
            this.Mnu_Calculate.Name = "Mnu_Calculate";
            this.Mnu_Calculate.Size = new System.Drawing.Size(123, 22);
            this.Mnu_Calculate.Text = "&Calculate";
            // 
            // Mnu_ClcCost
            // 
            this.Mnu_ClcCost.Name = "Mnu_ClcCost";
            this.Mnu_ClcCost.Size = new System.Drawing.Size(266, 22);
            this.Mnu_ClcCost.Tag = "NOTSECURE";
            this.Mnu_ClcCost.Text = "&Hours to Complete from Percentage";
            this.Mnu_ClcCost.Click += new System.EventHandler(this.Mnu_ClcCost_Click);
            // 
            // Mnu_Pct
            // 
            this.Mnu_Pct.Name = "Mnu_Pct";
            this.Mnu_Pct.Size = new System.Drawing.Size(266, 22);
            this.Mnu_Pct.Tag = "NOTSECURE";
            this.Mnu_Pct.Text = "&Percentage from Hours to Complete";
            this.Mnu_Pct.Click += new System.EventHandler(this.Mnu_Pct_Click);
            // 
            // Mnu_Update
            // 
            this.Mnu_Update.Name = "Mnu_Update";
            this.Mnu_Update.Size = new System.Drawing.Size(123, 22);
            this.Mnu_Update.Tag = "NOTSECURE";
            this.Mnu_Update.Text = "&Update Hours From Budget";
            this.Mnu_Update.Click += new System.EventHandler(this.Mnu_Update_Click);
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
            // Mnu_SavePrint
            // 
            this.Mnu_SavePrint.Name = "Mnu_SavePrint";
            this.Mnu_SavePrint.ShortcutKeys = (System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.A);
            this.Mnu_SavePrint.Size = new System.Drawing.Size(193, 22);
            this.Mnu_SavePrint.Text = "Save &And Print";
            this.Mnu_SavePrint.Click += new System.EventHandler(this.Mnu_SavePrint_Click);
            // 
            // ImportantNotes
            // 
            this.ImportantNotes.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
            this.ImportantNotes.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.ImportantNotes.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.ImportantNotes.IsImportantNote = true;
            this.ImportantNotes.Location = new System.Drawing.Point(598, 60);
            this.ImportantNotes.Name = "ImportantNotes";
            this.ImportantNotes.Size = new System.Drawing.Size(244, 120);
            this.ImportantNotes.TabIndex = 188;
            this.ImportantNotes.TabStop = false;
            this.ImportantNotes.Visible = false;
            this.ImportantNotes.VisibleChanged += new System.EventHandler(this.ImportantNotes_VisibleChanged);
            // 
            // cmd_Update
            // 
            this.cmd_Update.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
            this.cmd_Update.BackColor = System.Drawing.SystemColors.Control;
            this.cmd_Update.Cursor = System.Windows.Forms.Cursors.Default;
            this.cmd_Update.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cmd_Update.Location = new System.Drawing.Point(663, 60);
            this.cmd_Update.Name = "cmd_Update";
            this.cmd_Update.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.cmd_Update.Size = new System.Drawing.Size(175, 25);
            this.cmd_Update.TabIndex = 190;
            this.cmd_Update.Text = "Update Hours From Budget";
            this.cmd_Update.UseVisualStyleBackColor = true;
            this.cmd_Update.Click += new System.EventHandler(this.cmd_Update_Click);
            // 
            // Frm6_8_2
            // 
            this.BackColor = System.Drawing.SystemColors.Control;
            this.ClientSize = new System.Drawing.Size(849, 463);
            this.Controls.Add(this.ImportantNotes);
            this.Controls.Add(this.cmd_Update);
            this.Controls.Add(this.mbToolBar1);
            this.Controls.Add(this._Btn_Gtx_1);
            this.Controls.Add(this.Text2);
            this.Controls.Add(this.Frame_Total);
            this.Controls.Add(this.StatusBar1);
            this.Controls.Add(this._Text1_0);
            this.Controls.Add(this.Grid1);
            this.Controls.Add(this._Btn_Find_0);
            this.Controls.Add(this._Text1_33);
            this.Controls.Add(this.CmpCombo);
            this.Controls.Add(this._Btn_Wnd_0);
            this.Controls.Add(this.MainMenu1);
            this.Cursor = System.Windows.Forms.Cursors.Default;
            this.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.HelpContextID = 6067;
            this.Icon = MasterBuilder.Properties.Resources.ProductIcon;
            this.Location = new System.Drawing.Point(4, 56);
            this.MinimumSize = new System.Drawing.Size(800, 281);
            this.Name = "Frm6_8_2";
            this.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Tag = "Frm6_8_2";
            this.Text = "6-8-2 Hours to Complete";
            this.Activated += new System.EventHandler(this.Frm6_8_2_Activated);
            this.Closed += new System.EventHandler(this.Frm6_8_2_Closed);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Frm6_8_2_FormClosing);
            this.Load += new System.EventHandler(this.Frm6_8_2_Load);
            this.Shown += new System.EventHandler(this.Frm6_8_2_Shown);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Frm6_8_2_KeyDown);
            this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Frm6_8_2_KeyPress);
            this.Resize += new System.EventHandler(this.Frm6_8_2_Resize);
            ((System.ComponentModel.ISupportInitialize)(this._Btn_Find_0)).EndInit();
            this.Frame_Total.ResumeLayout(false);
            this.Frame_Total.PerformLayout();
            this.StatusBar1.ResumeLayout(false);
            this.StatusBar1.PerformLayout();
            this.MainMenu1.ResumeLayout(false);
            this.MainMenu1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Only slots 0 to 4, 6, 7 and 9 are filled; slots 5 and 8 stay null, and CompressTheForm
        /// reads only the filled slots.
        /// </summary>
        private void InitializeLabel1()
        {
            this.Label1[6] = _Label1_6;
            this.Label1[4] = _Label1_4;
            this.Label1[3] = _Label1_3;
            this.Label1[2] = _Label1_2;
            this.Label1[1] = _Label1_1;
            this.Label1[0] = _Label1_0;
            this.Label1[7] = _Label1_7;
            this.Label1[9] = _Label1_9;
        }

        private void InitializeMnu_Pop()
        {
            this.Mnu_Pop[0] = _Mnu_Pop_0;
        }

        private void InitializeBtn_Find()
        {
            this.Btn_Find[0] = _Btn_Find_0;
        }

        /// <summary>
        /// Only slot 1 is filled; the grid helpers receive Btn_Gtx[1] as the in-grid lookup button.
        /// </summary>
        private void InitializeBtn_Gtx()
        {
            this.Btn_Gtx[1] = _Btn_Gtx_1;
        }

        private void InitializeBtn_Wnd()
        {
            this.Btn_Wnd[0] = _Btn_Wnd_0;
        }

        /// <summary>
        /// Text1[0] is the job box, 28 and 30 hold the edited date and user name, and 33 holds the
        /// hidden notes text, as their DataFields show.
        /// </summary>
        private void InitializeText1()
        {
            this.Text1[28] = _Text1_28;
            this.Text1[30] = _Text1_30;
            this.Text1[33] = _Text1_33;
            this.Text1[0] = _Text1_0;
        }

        /// <summary>
        /// Clears the window for a new entry after giving the user a chance to save. Result 2 from
        /// Frm_Ext_Msg cancels, and 6 saves first and stops if the save left changes pending.
        /// </summary>
        private void New_Rcd()
        {
            switch (FormManager.Frm_Ext_Msg(Changes))
            {
                case 2:
                    return;
                case 6:
                    Mnu_Save_Click(Mnu_Save, new EventArgs());
                    if (Changes != 0) return;
                    break;
                default:
                    break;
            }

            // Redraw is off while the fields and the grid are both cleared, so the grid repaints
            // only once.
            Grid1.Redraw = false;
            FormManager.Frm_Clr_Frm(this, ref Changes);
            GridManager.Grd_Clr_New(Btn_Gtx[1], Grid1);
            Grid1.Redraw = true;
            // Grid editing stays disabled until a job is displayed; Dsp_Rcd turns it back on.
            Grid1.CtlEnabled = false;

            ImportantNotes.Visible = false;

            // Resets everything that depends on the record: field history, the phase list (left
            // with only 0 - None and disabled), the delete command, the calculation state, the
            // grid snapshot and the inactive-job warning.
            headerHistories = new List<FieldChange>();
            Mnu_ViewFieldHistory.Checked = false;
            Mnu_ViewRecordHistory.Enabled = false;
            Mnu_ViewFieldHistory.Enabled = false;
            IsShowingFieldHistory = false;
            ChangePhs = "";
            CmpCombo.Items.Clear();
            CmpCombo.Items.Add("0 - None");
            CmpCombo.SelectedIndex = 0;
            CmpCombo.Enabled = false;
            Mnu_Delete.Enabled = false;
            mbToolBar1.SetCommandButtonEnablement("btnDelete", false);
            LstClc = 0;
            GrdCmp = "";
            lastInactiveJobWarned = default;
            // Job lookup is allowed again now that no job is shown; Text1_KeyDown refuses F5 while
            // lookup is off.
            mbToolBar1.SetDataLookupButtonEnablement(true);
            // Recomputes the footer from the cleared grid.
            Dsp_Ttl();
        }

        /// <summary>
        /// Displays job RcdNum in three steps: the job from actrec, then its phases, then the
        /// hrscmp header and the grid lines for the selected phase. At each Dbs_Dsp_Rcd call, -1
        /// takes the full display path, 0 keeps the fields as they are, and any other result resets
        /// the form through New_Rcd.
        /// </summary>
        private void Dsp_Rcd(decimal RcdNum)
        {
            using (Connection dblDB = DatabaseConnection.singleton.Database.CreateConnection())
            {
                int pblnRetry = 0;
                string pstrStt = String.Empty;
                int pintDsp = 0;
                int pintIdx = 0;
                String pstrPhs = String.Empty;
                string pstrSql = String.Empty;
                string pstrFld = String.Empty;
                string pstrTmp = String.Empty;
                string pstrTmp1 = String.Empty;
                string pstrTmp2 = String.Empty;
                string pstrTmp3 = String.Empty;

                pintDsp = MasterBuilder.Data.DBFunctions.Dbs_Dsp_Rcd(dblDB, ref PrvRcd, ref LstRcd, ref Changes, -1, "actrec", RcdNum, this, pstrStt, ref pblnRetry);
                if (pintDsp == -1)
                {
                    Grid1.CtlEnabled = true;
                    // Display stays -1 while the phase list is rebuilt, so setting SelectedIndex
                    // does not make CmpCombo_Click reload the grid partway through.
                    Display = -1;
                    CmpCombo.Enabled = true;
                    CmpCombo.Items.Clear();
                    CmpCombo.Items.Add("0 - None");
                    CmpCombo.SelectedIndex = 0;
                    bool hasJnlPhases = false;

                    Display = 0;
                    // Reads the job's phases in phase order. Fields are read from index 1 of each
                    // converted row (number, then name), and only phase numbers above zero are
                    // listed; for example, phase 3 appears as "3 - " followed by its name.
                    pstrSql = "Select jobphs.phsnum,jobphs.phsnme From jobphs where jobphs.recnum = " + RcdNum.ToString() + " ORDER BY  jobphs.phsnum";
                    string[] pitmArr = new string[3];
                    RowData pRd = MiddleMan_Extensions.ReadData(dblDB, pstrSql);
                    List<String> dt = pRd.GetFieldData();
                    if (dt.Count > 0)
                    {
                        foreach (String data in dt)
                        {
                            pitmArr = MBString.ConvertToStringArray(data);
                            if (MBString.Str_Num_Val(pitmArr[1]) > 0)
                            {
                                CmpCombo.Items.Add(String.Format("{0} - {1}", pitmArr[1], pitmArr[2]));
                                hasJnlPhases = true;
                            }
                        }
                    }

                    // The edited date and user are blanked before the hrscmp read.
                    Text1[28].Text = "";
                    Text1[30].Text = "";

                    // When the job was reached by navigation the box is empty, so it is filled as
                    // number, " - ", then the trimmed actrec.jobnme.
                    if (Text1[0].Text == "")
                    {
                        pstrFld = MiddleMan.GetField(dblDB, "actrec", "jobnme", RcdNum.ToString(), "recnum");
                        Text1[0].Text = RcdNum.ToString() + " - " + pstrFld.Trim();
                    }

                    // The job text is kept so it can be put back if the hrscmp read finds no
                    // header.
                    pstrPhs = Text1[0].Text;

                    Mnu_ViewRecordHistory.Enabled = true;
                    Mnu_ViewFieldHistory.Enabled = true;

                    // Second lookup, this time for the hours header of the same job.
                    pintDsp = MasterBuilder.Data.DBFunctions.Dbs_Dsp_Rcd(dblDB, ref PrvRcd, ref LstRcd, ref Changes, pintIdx, "hrscmp", RcdNum, this, pstrStt, ref pblnRetry);

                    if (pintDsp == -1)
                    {
                        // A header exists, so the job box and the lookup button lock, and the grid
                        // is read for the phase shown in the combo. Right after the rebuild that
                        // phase is the first entry.
                        Text1[0].Enabled = false;
                        mbToolBar1.SetDataLookupButtonEnablement(false);
                        Grid1.Redraw = false;

                        // The select list is hrcpln.linnum followed by the grid Tag; Replace
                        // collapses a doubled comma in case the Tag starts with one.
                        pstrTmp1 = ("hrcpln.linnum," + Grid1.Tag.ToString()).Replace(",,", ",");
                        pstrTmp = MBString.Str_Num_Val(CmpCombo.Text).ToString();

                        pstrSql = "Select " + pstrTmp1 + " from hrcpln where recnum = " + RcdNum.ToString() + " and phsnum = " + MBString.Str_Num_Val(pstrTmp).ToString() + " order by hrcpln.linnum";
                        pintIdx = MasterBuilder.Data.DBFunctions.ReadGrid(dblDB, pstrSql, pstrTmp1, Grid1, Text2);
                        
                        // Re-applies the history markers to the freshly loaded grid when field
                        // history is on.
                        if (IsShowingFieldHistory)
                        {
                            SetFieldHistoryIndicators();
                        }

                        Grid1.Redraw = true;
                        Mnu_Delete.Enabled = true;
                        mbToolBar1.SetCommandButtonEnablement("btnDelete", true);
                        DisplayImportantNote();
                        // Reading a record counts as no change.
                        Changes = 0;
                    }
                    else if (pintDsp == 0)
                    {
                        // No header exists yet, so the histories are dropped, the job text is
                        // restored, the notes are cleared and delete stays off, leaving the job
                        // ready for its first save.
                        headerHistories = new List<FieldChange>();
                        gridHistories = new List<FieldChange>();

                        Text1[0].Enabled = false;
                        Text1[0].Text = pstrPhs;
                        mbToolBar1.SetDataLookupButtonEnablement(false);
                        ImportantNotes.Visible = false;

                        Text1[33].Text = "";
                        Mnu_Delete.Enabled = false;
                        mbToolBar1.SetCommandButtonEnablement("btnDelete", false);
                        Changes = 0;
                    }
                    else
                    {
                        Changes = 0;
                        New_Rcd();
                    }

                    // The phase list is usable only when the job has at least one phase above
                    // zero.
                    CmpCombo.Enabled = hasJnlPhases;
                    Dsp_Ttl();
                    // Repositions the in-grid editor for the new grid content.
                    GridManager.Grt_Mve_Pos(Btn_Gtx[1], Grid1, Text2, true);

                    // Warns once per job. lastInactiveJobWarned suppresses the message when the
                    // same job is shown again, for example after Next and then Previous back to
                    // it.
                    if (MasterBuilder.Data.DBFunctions.IsInactiveJob(dblDB, RcdNum)
                        && RcdNum != lastInactiveJobWarned)
                    {
                        MBMessageBox.mbMsgBox("Warning: Job " + Text1[0].Text + " is Inactive.");
                        lastInactiveJobWarned = RcdNum;
                    }
                }
                else if (pintDsp == 0)
                {
                    // Only the phase list and the histories are reset; the fields keep their
                    // contents.
                    CmpCombo.Enabled = false;

                    headerHistories = new List<FieldChange>();
                    gridHistories = new List<FieldChange>();
                }
                else
                {
                    Changes = 0;
                    New_Rcd();
                }
                // Processes queued window messages before the grid focus step and the snapshot.
                Application.DoEvents();
                GridManager.Grd_Gfc(Grid1);
                // Snapshot taken after everything is shown; Mnu_Save compares against it to detect
                // grid edits.
                GrdCmp = GridManager.Grd_Get(Grid1, 1, 0, 1, 0);
            }
        }

        /// <summary>
        /// Makes the job box the toolbar's data control and rearranges the command buttons. Data
        /// buttons route to Btn_Dta_Click and command buttons to Btn_Cmd_Click, both chosen by
        /// button Name.
        /// </summary>
        private void ConfigureToolBar()
        {
            Text1[0].TabIndex = 0;
            mbToolBar1.ShowJobDataControl(Text1[0]);
            // SaveAndPrint goes after Save, Calculate before Print and Delete before Notes; the
            // cut, copy, paste, attachments and find buttons are removed.
            mbToolBar1.AddCommandButton(MBToolBar.CommandButton.SaveAndPrint, "btnSave", MBToolBar.InsertRelation.InsertAfter, false);
            mbToolBar1.AddCommandButton(MBToolBar.CommandButton.Calculate, "btnPrint", MBToolBar.InsertRelation.InsertBefore, true);
            mbToolBar1.AddCommandButton(MBToolBar.CommandButton.Delete, "btnNotes", MBToolBar.InsertRelation.InsertBefore, true);
            mbToolBar1.RemoveButtonSet_CutCopyPaste();
            mbToolBar1.RemoveCommandButton("btnAttachments", false);
            mbToolBar1.RemoveCommandButton("btnFind", false);

            foreach (var nextTool in mbToolBar1.toolStrip_DataControl.Items)
            {
                if (nextTool is ToolStripButton)
                {
                    ((ToolStripButton)nextTool).Click += new System.EventHandler(this.Btn_Dta_Click);
                }
            }
            // Hovering over a command button sets LstFcs, so the job box's Leave handler does not
            // validate while the user is clicking the button.
            foreach (var nextTool in mbToolBar1.toolStrip_CommandButtons.Items)
            {
                if (nextTool is ToolStripButton)
                {
                    ((ToolStripButton)nextTool).Click += new System.EventHandler(this.Btn_Cmd_Click);
                    ((ToolStripButton)nextTool).MouseEnter += new System.EventHandler(this.Btn_Cmd_MouseEnter);
                    ((ToolStripButton)nextTool).MouseLeave += new System.EventHandler(this.Btn_Cmd_MouseLeave);
                }
            }
        }

        /// <summary>
        /// Dispatches toolbar command buttons by Name to the matching menu handler, and unknown
        /// names do nothing. Frm_Nxt_Tab runs first so focus moves on before the command.
        /// </summary>
        private void Btn_Cmd_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            FormManager.Frm_Nxt_Tab(this);

            var caller = ((System.Windows.Forms.ToolStripButton)eventSender);

            switch (caller.Name)
            {
                case "btnSave":
                    Mnu_Save_Click(Mnu_Save, eventArgs);
                    break;
                case "btnSaveAndPrint":
                    Mnu_SavePrint_Click(Mnu_SavePrint, eventArgs);
                    break;
                case "btnNew":
                    // New goes straight to New_Rcd, which does its own prompting; Mnu_New_Click
                    // also ends up here.
                    New_Rcd();
                    break;
                case "btnRecall":
                    Mnu_Recall_Click(Mnu_Recall, eventArgs);
                    break;
                case "btnDelete":
                    Mnu_Delete_Click(Mnu_Delete, eventArgs);
                    break;
                case "btnNotes":
                    Mnu_Notes_Click(Mnu_Notes, eventArgs);
                    break;
                case "btnCalculate":
                    // The toolbar Calculate button always runs hours-from-percentage, never the
                    // percentage calculation.
                    Mnu_ClcCost_Click(Mnu_ClcCost, eventArgs);
                    break;
                case "btnPrint":
                    Mnu_Print_Click(Mnu_Print, eventArgs);
                    break;
            }
        }

        private void Btn_Cmd_MouseEnter(System.Object eventSender, System.EventArgs eventArgs)
        {
            // Marks the pointer as being on a button; see LstFcs.
            LstFcs = -1;
        }

        private void Btn_Cmd_MouseLeave(System.Object eventSender, System.EventArgs eventArgs)
        {
            LstFcs = 0;
        }

        /// <summary>
        /// Moves between header records with the toolbar data buttons after the unsaved-changes
        /// prompt, where result 7 discards the edits and clears the form. First, Previous, Next and
        /// Last search hrscmp relative to LstRcd, Lookup opens the job window on actrec, and
        /// Shortcut is handled entirely by Frm_Sht_Clk.
        /// </summary>
        private void Btn_Dta_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            using (Connection dblDB = DatabaseConnection.singleton.Database.CreateConnection())
            {
                decimal pcurRcd = default(decimal);

                switch (FormManager.Frm_Ext_Msg(Changes))
                {
                    case 2:
                        return;
                    case 6:
                        Mnu_Save_Click(Mnu_Save, eventArgs);
                        if (Changes != 0) return;
                        break;
                    case 7:
                        Changes = 0;
                        Mnu_New_Click(Mnu_New, eventArgs);
                        break;
                    default:
                        break;
                }
                // The data buttons are disabled during the read, so repeated clicks cannot start a
                // second navigation.
                ControlEnabled(mbToolBar1.toolStrip_DataControl, false);
                switch (((ToolStripButton)eventSender).Name)
                {
                    case "btnFirst":
                        pcurRcd = MasterBuilder.Data.DBFunctions.Dbs_Fst_Rcd(dblDB, "hrscmp");
                        break;
                    case "btnPrevious":
                        pcurRcd = MasterBuilder.Data.DBFunctions.Dbs_Prv_Rcd(dblDB, "hrscmp", LstRcd);
                        break;
                    case "btnLookup":
                        pcurRcd = MasterBuilder.Data.DBFunctions.Dbs_Wnd_Rcd(Text1[0], "actrec");
                        break;
                    case "btnNext":
                        pcurRcd = MasterBuilder.Data.DBFunctions.Dbs_Nxt_Rcd(dblDB, "hrscmp", LstRcd);
                        break;
                    case "btnLast":
                        pcurRcd = MasterBuilder.Data.DBFunctions.Dbs_Lst_Rcd(dblDB, "hrscmp");
                        break;
                    case "btnShortcut":
                        FormManager.Frm_Sht_Clk(Text1[0], ref Changes);
                        break;
                    default:
                        break;
                }

                // A result of zero means nothing was chosen, and the form stays as it is.
                if (pcurRcd > 0)
                {
                    // Field history is switched off for the new record, and the menu check is
                    // cleared to match.
                    Mnu_ViewFieldHistory.Checked = false;
                    IsShowingFieldHistory = false;
                    // A record that is already shown is not read again, for example pressing Last
                    // while on the last job.
                    if (pcurRcd != MBString.Str_Num_Val(Text1[0].Text))
                    {
                        Dsp_Rcd(pcurRcd);
                    }
                }
                ControlEnabled(mbToolBar1.toolStrip_DataControl, true);
                FormManager.Frm_Set_Fcs(Grid1);
            }
        }

        /// <summary>
        /// Pressing the find marker counts the same as hovering over a button, as far as
        /// Text1_Leave is concerned.
        /// </summary>
        private void Btn_Find_MouseDown(System.Object eventSender, System.Windows.Forms.MouseEventArgs eventArgs)
        {
            LstFcs = -1;
        }

        /// <summary>
        /// Opens the lookup window for the current grid cell after clearing GlobalConstants.WndSql.
        /// Any change locks the phase list, because a phase switch would make CmpCombo_Click reload
        /// the grid from the database and lose the edits.
        /// </summary>
        private void Btn_Gtx_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            GlobalConstants.WndSql = String.Empty;
            GridManager.Grd_Wnd(Grid1, Text2, ref Changes);
            if (Changes != 0) CmpCombo.Enabled = false;
        }

        private void Btn_Sht_MouseEnter(System.Object eventSender, System.EventArgs eventArgs)
        {
            LstFcs = -1;
        }

        private void Btn_Sht_MouseLeave(System.Object eventSender, System.EventArgs eventArgs)
        {
            LstFcs = 0;
        }

        /// <summary>
        /// Opens the lookup for the text box that shares the button's array index; Btn_Wnd[0] pairs
        /// with the job box Text1[0].
        /// </summary>
        private void Btn_Wnd_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            var control = Text1[Array.IndexOf(Btn_Wnd, eventSender)] as Control;
            FormManager.Frm_Wnd_Clk(control, ref Changes);
            if (Changes != 0) CmpCombo.Enabled = false;
        }

        private void Btn_Wnd_MouseEnter(System.Object eventSender, System.EventArgs eventArgs)
        {
            LstFcs = -1;
        }

        private void Btn_Wnd_MouseLeave(System.Object eventSender, System.EventArgs eventArgs)
        {
            LstFcs = 0;
        }

        /// <summary>
        /// Reloads the grid for the selected phase of the displayed job. It does nothing before
        /// Load finishes (LoadedFrm), while Dsp_Rcd rebuilds the list (Display), or when the job
        /// box holds no number above zero.
        /// </summary>
        private void CmpCombo_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            int count = 0;
            string pstrSql = string.Empty,
                pstrRcd = string.Empty,
                pstrPhs = string.Empty,
                pstrTmp1 = string.Empty,
                pstrTmp2 = string.Empty;

            if (CmpCombo.Text != "" &&
                LoadedFrm == -1 &&
                Display == 0)
            {
                pstrTmp2 = ("hrcpln.linnum," + Grid1.Tag.ToString()).Replace(",,", ",");
                pstrPhs = MBString.Str_Num_Val(CmpCombo.Text).ToString();

                pstrRcd = MBString.Str_Num_Val(Text1[0].Text).ToString();    //Display for RECNUM

                if (MBString.Str_Num_Val(pstrRcd) > 0)
                {
                    using (Connection myDB = DatabaseConnection.singleton.Database.CreateConnection())
                    {
                        Grid1.Redraw = false;
                        pstrSql = "Select " + pstrTmp2 + " from hrcpln where recnum = " + MBString.Str_Num_Val(pstrRcd).ToString() + " and phsnum = " + MBString.Str_Num_Val(pstrPhs).ToString() + " order by hrcpln.linnum";
                        count = DBFunctions.ReadGrid(myDB, pstrSql, pstrTmp2, Grid1, Text2);
                        // The totals follow the newly loaded lines.
                        Dsp_Ttl();
                        Grid1.Redraw = true;
                    }
                }
            }
        }

        /// <summary>
        /// In history mode the phase list takes no keys, and in security mode only F7 passes; other
        /// keys go to Frm_Cmb_Dwn.
        /// </summary>
        private void CmpCombo_KeyDown(System.Object sender, System.Windows.Forms.KeyEventArgs eventArgs)
        {
            if (IsShowingFieldHistory)
            {
                eventArgs.Handled = true;
                return;
            }
            if (IsShowingSecurity && eventArgs.KeyCode != Keys.F7)
            {
                eventArgs.Handled = true;
                return;
            }
            int eventKeyCode = (int)eventArgs.KeyCode;
            FormManager.Frm_Cmb_Dwn(CmpCombo, ref eventKeyCode);
            if (IsShowingSecurity)
            {
                FormManager.UpdateSecurityIndicator(CmpCombo);
            }
        }

        /// <summary>
        /// A selection change runs the same reload as a click.
        /// </summary>
        private void CmpCombo_SelectedIndexChanged(System.Object eventSender, System.EventArgs eventArgs)
        {
            CmpCombo_Click(eventSender, eventArgs);
        }

        private void Frm6_8_2_Activated(System.Object eventSender, System.EventArgs eventArgs)
        {
            // Consumes a one-shot skip flag that is shared through GlobalConstants.
            if (GlobalConstants.SkipActivate == -1)
            {
                GlobalConstants.SkipActivate = 0;
            }
        }

        /// <summary>
        /// Sets up the window: the toolbar, the form-level load helper, the security rights, a
        /// phase list holding only 0 - None, and the initial layout.
        /// </summary>
        private void Frm6_8_2_Load(System.Object eventSender, System.EventArgs eventArgs)
        {
            Grid1.Redraw = false;
            ThsFle = "hrscmp";
            formBasicCaption = this.Text;

            // Configure the main toolbar
            ConfigureToolBar();

            // The form-level load helper receives the header table name and may update Changes;
            // Changes is reset to 0 further down.
            FormManager.Frm_Frm_Lod(ref Changes, ThsFle, this);
            ImportantNotes.SetFonts();

            // Set security defaults
            FrmSave = GlobalConstants.PmSave;
            mblnHasFormDeleteRights = GlobalConstants.gblnHasDeleteRights;

            // LoadedFrm is set only after the first item is selected, so that selection cannot
            // trigger a grid read.
            CmpCombo.Items.Add("0 - None");
            CmpCombo.SelectedIndex = 0;
            LoadedFrm = -1;
            Text1[28].Text = "";
            Text1[30].Text = "";
            Mnu_Delete.Enabled = false;
            mbToolBar1.SetCommandButtonEnablement("btnDelete", false);
            // Supervisors keep the View menu, with its history items disabled until a record is
            // displayed; other users lose the menu entirely.
            if (Security.IsUserSupervisor(GlobalConstants.CurUsr))
            {
                Mnu_ViewRecordHistory.Enabled = false;
                Mnu_ViewFieldHistory.Enabled = false;
            }
            else
            {
                MainMenu1.Items.RemoveByKey("Mnu_View");
            }

            // Attaches the F7 handler to each drop-down that holds tagged leaf items;
            // Frm6_8_2_Closed removes these handlers.
            foreach (ToolStripMenuItem item in MainMenu1.Items)
            {
                AddMenuItemHandlers(item);
            }

            Changes = 0;

            Dsp_Ttl();

            Grid1.Redraw = true;
            Grid1.CtlEnabled = false;

            // Hide text on status bar
            StatusBar1.Items[1].Text = string.Empty;    // toolStripStatusLabel_GridSum
            Frm6_8_2_Resize(eventSender, eventArgs);    // Setup the initial window width and field widths
            this.WindowState = FormManager.GetDefaultWindowState(this);     // Set the window to be maximized if it is larger than the minimum width
        }

        /// <summary>
        /// Returns -1 with a message when the grid no longer matches a recalculation, and 0
        /// otherwise; the parameter shadows the field of the same name. With 1, each row's hours to
        /// complete (column 6) and over/under (column 7) are recomputed from columns 2, 3 and 5;
        /// with any other value, the percentage (column 5) and over/under are recomputed. The first
        /// row that disagrees stops the scan, and if every row agrees the six footer boxes are
        /// compared with fresh column totals.
        /// </summary>
        private int Vfy_Grd_Ttl(int LstClc)
        {
            int pintRtn = 0;
            decimal pcurClc = default(decimal);
            decimal pcurHrs = default(decimal);
            decimal pcurPct = default(decimal);
            decimal pcurBdg = default(decimal);
            decimal pcurAct = default(decimal);
            decimal pcurInp = default(decimal);
            int pintI = 0;
            decimal pcurTmp1 = default(decimal);
            decimal pcurTmp2 = default(decimal);
            decimal pcurTmp3 = default(decimal);
            decimal pcurTmp4 = default(decimal);
            decimal pcurTmp5 = default(decimal);


            // Rows run from 1 up to the last data row found by Fnd_Lst; row 0 is the fixed header
            // row.
            for (int intLine = 1; intLine <= GridManager.Fnd_Lst(Grid1); ++intLine)
            {
                pcurInp = MBString.Str_Num_Val(Grid1.get_TextMatrix(intLine, 2));
                pcurBdg = MBString.Str_Num_Val(Grid1.get_TextMatrix(intLine, 3));
                pcurAct = MBString.Str_Num_Val(Grid1.get_TextMatrix(intLine, 4));
                pcurPct = MBString.Str_Num_Val(Grid1.get_TextMatrix(intLine, 5));
                pcurClc = MBString.Str_Num_Val(Grid1.get_TextMatrix(intLine, 6));
                if (LstClc == 1)
                {
                    if (pcurPct > 0 && pcurBdg > 0)
                    {
                        // Same formulas as Mnu_ClcCost; for example, 40 hours to date at 25
                        // percent give 40 / 0.25 * 0.75 = 120.
                        pcurClc = NumberUtilities.MBNumber.Rnd_Num((pcurBdg / (pcurPct / 100)) * (1 - (pcurPct / 100)), 2);
                    }
                    else if (pcurPct > 0)
                    {
                        pcurClc = NumberUtilities.MBNumber.Rnd_Num(pcurInp - (pcurInp * pcurPct / 100), 2);
                    }
                    else
                    {
                        pcurClc = pcurInp;
                    }
                    if (MBString.Str_Num_Val(Grid1.get_TextMatrix(intLine, 6)) != pcurClc)
                    {
                        pintI = -1; break;
                    }
                    else
                    {
                        // Over/under is hours to complete plus hours to date minus budget, for
                        // example 120 + 40 - 150 = 10.
                        pcurHrs = pcurClc + pcurBdg - pcurInp;
                        if (MBString.Str_Num_Val(Grid1.get_TextMatrix(intLine, 7)) != pcurHrs)
                        {
                            pintI = -1; break;
                        }
                    }
                }
                else
                {
                    // Same formulas as Mnu_Pct. The sum check avoids dividing by zero when columns
                    // 6 and 3 cancel out, for example -40 and 40.
                    if (Math.Abs(pcurClc) > 0 && Math.Abs(pcurBdg) > 0 && (pcurClc + pcurBdg) != 0)
                    {
                        pcurPct = NumberUtilities.MBNumber.Rnd_Num(100 * pcurBdg / (pcurClc + pcurBdg), 2);
                    }
                    else if (Math.Abs(pcurClc) > 0 && pcurInp != 0)
                    {
                        pcurPct = NumberUtilities.MBNumber.Rnd_Num(100 - 100 * pcurClc / pcurInp, 2);
                    }
                    else
                    {
                        pcurPct = 0;
                    }
                    // Results at or below 0.004 count as zero, matching the cut-off in Mnu_Pct.
                    if (pcurPct <= .004m) pcurPct = 0;
                    if (MBString.Str_Num_Val(Grid1.get_TextMatrix(intLine, 5)) != pcurPct)
                    {
                        pintI = -1; break;
                    }
                    else
                    {
                        pcurHrs = pcurClc + pcurBdg - pcurInp;
                        if (MBString.Str_Num_Val(Grid1.get_TextMatrix(intLine, 7)) != pcurHrs)
                        {
                            pintI = -1; break;
                        }
                    }
                }
            }
            if (pintI == 0)
            {
                pcurInp = GridManager.Grd_Ttl(Grid1, 2);
                pcurBdg = GridManager.Grd_Ttl(Grid1, 3);
                pcurClc = GridManager.Grd_Ttl(Grid1, 6);
                pcurHrs = GridManager.Grd_Ttl(Grid1, 7);
                // The footer percentages are rebuilt as in Dsp_Ttl but rounded to two places, and
                // each is guarded against a zero or negative total.
                if (pcurInp > 0) pcurTmp1 = NumberUtilities.MBNumber.Rnd_Num(100 * pcurBdg / pcurInp, 2);
                if (pcurBdg + pcurClc > 0) pcurTmp2 = NumberUtilities.MBNumber.Rnd_Num(100 * pcurBdg / (pcurBdg + pcurClc), 2);
                if (MBString.Str_Num_Val(lbl_Budget.Text) != pcurInp) pintI = -1;
                if (MBString.Str_Num_Val(lbl_HoursDte.Text) != pcurBdg) pintI = -1;
                if (MBString.Str_Num_Val(lbl_PrcntCmp.Text) != pcurTmp1) pintI = -1;
                if (MBString.Str_Num_Val(lbl_ActCmp.Text) != pcurTmp2) pintI = -1;
                if (MBString.Str_Num_Val(lbl_HrsCmp.Text) != pcurClc) pintI = -1;
                if (MBString.Str_Num_Val(lbl_OvrUnd.Text) != pcurHrs) pintI = -1;
            }
            // Callers stop their save when this returns -1.
            if (pintI == -1)
            {
                MBMessageBox.mbMsgBox("You need to recalculate the grid before continuing!");
                pintRtn = -1;
            }
            return pintRtn;
        }

        /// <summary>
        /// Totals grid columns into the footer: Budget Hours from column 2, Hours to Date from
        /// column 3, Hours to Comp from column 6 and Over/(Under) from column 7. % Comp is 100 *
        /// col3 / col2 and % Actual is 100 * col3 / (col3 + col6); for example, 200, 50 and 120
        /// give 25 and about 29.41. A zero or negative denominator leaves the percentage at 0.
        /// </summary>
        public void Dsp_Ttl()
        {
            decimal pcurPct = default(decimal);
            decimal pcurTmp1 = default(decimal);
            decimal pcurTmp2 = default(decimal);
            decimal pcurClc = default(decimal);
            decimal pcurBdg = default(decimal);
            decimal pcurHrs = default(decimal);

            pcurBdg = GridManager.Grd_Ttl(Grid1, 2);
            pcurHrs = GridManager.Grd_Ttl(Grid1, 3);
            pcurClc = GridManager.Grd_Ttl(Grid1, 6);
            pcurTmp1 = GridManager.Grd_Ttl(Grid1, 7);

            if (pcurBdg > 0) pcurPct = 100 * pcurHrs / pcurBdg;
            if (pcurHrs + pcurClc > 0) pcurTmp2 = 100 * pcurHrs / (pcurHrs + pcurClc);

            lbl_Budget.Text = MBString.Str_Fmt_Cur(pcurBdg);
            lbl_HoursDte.Text = MBString.Str_Fmt_Cur(pcurHrs);
            lbl_PrcntCmp.Text = MBString.Str_Fmt_Cur(pcurPct);
            lbl_ActCmp.Text = MBString.Str_Fmt_Cur(pcurTmp2);
            lbl_HrsCmp.Text = MBString.Str_Fmt_Cur(pcurClc);
            lbl_OvrUnd.Text = MBString.Str_Fmt_Cur(pcurTmp1);

        }

        /// <summary>
        /// Asks about unsaved changes only for closes by the user, by Windows shutdown or by Task
        /// Manager. A cancel answer, or a save that leaves changes pending, cancels the close;
        /// closes driven by an MDI parent or an owner form skip the prompt.
        /// </summary>
        private void Frm6_8_2_FormClosing(System.Object eventSender, System.Windows.Forms.FormClosingEventArgs eventArgs)
        {
            System.Windows.Forms.CloseReason UnloadMode = eventArgs.CloseReason;
            switch (UnloadMode)
            {
                case System.Windows.Forms.CloseReason.WindowsShutDown:
                case System.Windows.Forms.CloseReason.UserClosing:     //ctrlvVBReasonQueryUnload
                case System.Windows.Forms.CloseReason.TaskManagerClosing:
                    switch (FormManager.Frm_Ext_Msg(Changes))
                    {
                        case 2:
                            eventArgs.Cancel = true;
                            return;
                        case 6:
                            Mnu_Save_Click(Mnu_Save, eventArgs);
                            if (Changes != 0)
                            {
                                eventArgs.Cancel = true;
                                return;
                            }
                            break;
                        default:
                            break;
                    }
                    break;

                case System.Windows.Forms.CloseReason.None:
                case System.Windows.Forms.CloseReason.MdiFormClosing:
                case System.Windows.Forms.CloseReason.FormOwnerClosing:
                default:
                    break;
            }

        }

        /// <summary>
        /// Keeps the toolbar job box, the in-grid editor and the footer boxes in step with the new
        /// size, then rebuilds the title from the stored design caption.
        /// </summary>
        private void Frm6_8_2_Resize(System.Object eventSender, System.EventArgs eventArgs)
        {
            mbToolBar1.ResizeJobDataControl();

            Grid1.Redraw = false;
            // A failure while repositioning the grid editor is logged and does not stop the
            // resize; Redraw is switched back on either way.
            try
            {
                GridManager.Grd_Scrl(Grid1, Btn_Gtx[1], Text2);
            }
            catch (Exception e)
            {
                Sage.Diagnostics.Log.Exception(e);
            }
            Grid1.Redraw = true;

            CompressTheForm();

            // Change title text above the minimum size.
            this.Text = FormManager.GetDynamicWindowTitle(formBasicCaption, this.Width, this.Font,
                this.ControlBox, this.MinimizeBox, this.MaximizeBox);
        }


        /// <summary>
        /// Compresses width of the form when it is made narrower.
        /// </summary>
        private void CompressTheForm()
        {
            // strechable items in this window too numerous to do dynamic resizing in run time
            int differenceBetweenNormalFormAndNewWidth = formDesignWidth - this.Width;
            // The eight footer boxes share the width change equally, and integer division
            // truncates. At a DPI factor of 1, a 785-pixel form gives (865 - 785) / 8 = 10, so
            // each box is 90 wide, while a 945-pixel form gives -10 and boxes 110 wide. The boxes'
            // MinimumSize of 75 and MaximumSize of 125 clamp the result.
            int numOfStretchItems = 8; // how many columns do I want to adjust?
            int controlOffset = differenceBetweenNormalFormAndNewWidth / numOfStretchItems;

            this.Text1[28].Width = textBoxDesignWidth - controlOffset;
            this.Text1[30].Width = textBoxDesignWidth - controlOffset;
            this.lbl_Budget.Width = textBoxDesignWidth - controlOffset;
            this.lbl_HoursDte.Width = textBoxDesignWidth - controlOffset;
            this.lbl_PrcntCmp.Width = textBoxDesignWidth - controlOffset;
            this.lbl_ActCmp.Width = textBoxDesignWidth - controlOffset;
            this.lbl_HrsCmp.Width = textBoxDesignWidth - controlOffset;
            this.lbl_OvrUnd.Width = textBoxDesignWidth - controlOffset;

            // Captions follow their boxes: the first two match exactly, and the rest are 3
            // DPI-scaled pixels wider.
            this.Label1[7].Width = this.Text1[28].Width;
            this.Label1[9].Width = this.Text1[30].Width;
            this.Label1[0].Width = this.lbl_Budget.Width + (int)(3 * GlobalConstants.dpiFactor);
            this.Label1[1].Width = this.lbl_HoursDte.Width + (int)(3 * GlobalConstants.dpiFactor);
            this.Label1[2].Width = this.lbl_PrcntCmp.Width + (int)(3 * GlobalConstants.dpiFactor);
            this.Label1[3].Width = this.lbl_ActCmp.Width + (int)(3 * GlobalConstants.dpiFactor);
            this.Label1[4].Width = this.lbl_HrsCmp.Width + (int)(3 * GlobalConstants.dpiFactor);
            this.Label1[6].Width = this.lbl_OvrUnd.Width + (int)(3 * GlobalConstants.dpiFactor);

            // Boxes are chained left to right from Text1[28], which keeps its design position,
            // with a scaled 4-pixel gap between them.
            this.Text1[30].Left = this.Text1[28].Right + (int)(4 * GlobalConstants.dpiFactor);
            this.lbl_Budget.Left = this.Text1[30].Right + (int)(4 * GlobalConstants.dpiFactor);
            this.lbl_HoursDte.Left = this.lbl_Budget.Right + (int)(4 * GlobalConstants.dpiFactor);
            this.lbl_PrcntCmp.Left = this.lbl_HoursDte.Right + (int)(4 * GlobalConstants.dpiFactor);
            this.lbl_ActCmp.Left = this.lbl_PrcntCmp.Right + (int)(4 * GlobalConstants.dpiFactor);
            this.lbl_HrsCmp.Left = this.lbl_ActCmp.Right + (int)(4 * GlobalConstants.dpiFactor);
            this.lbl_OvrUnd.Left = this.lbl_HrsCmp.Right + (int)(4 * GlobalConstants.dpiFactor);

            // Label1[7] keeps its design position, and Label1[9] sits 2 pixels to the left of its
            // box.
            this.Label1[9].Left = this.Text1[30].Left - 2;
            this.Label1[0].Left = this.lbl_Budget.Left;
            this.Label1[1].Left = this.lbl_HoursDte.Left;
            this.Label1[2].Left = this.lbl_PrcntCmp.Left;
            this.Label1[3].Left = this.lbl_ActCmp.Left;
            this.Label1[4].Left = this.lbl_HrsCmp.Left;
            this.Label1[6].Left = this.lbl_OvrUnd.Left;
        }

        private void Frm6_8_2_Closed(System.Object eventSender, System.EventArgs eventArgs)
        {
            // Detaches the F7 menu handlers, disposes the popup menu and then hands the form to
            // Frm_Unl_Glb.
            foreach (ToolStripMenuItem item in MainMenu1.Items)
            {
                RemoveMenuItemHandlers(item);
            }

            popup.Dispose();

            FormManager.Frm_Unl_Glb(this);

        }

        private void Grid1_ColumnHeaderDblClick(System.Object eventSender, System.EventArgs eventArgs)
        {
            // Sorts the grid on a header double-click, then clears any multi-cell selection and
            // repaints the current row and header.
            bool GridWasSorted = false;
            GridManager.Grd_Srt(Grid1, false, ref GridWasSorted);

            Grid1.ClearMultiSelect();
            Grid1.RepaintCurrentRowAndColumnHeaderCells();
        }

        private void Grid1_DblClick(System.Object eventSender, System.EventArgs eventArgs)
        {
            GridManager.Grd_Dbc(Grid1, Text2);
        }

        private void Grid1_ColResize(System.Object eventSender, System.EventArgs eventArgs)
        {
            GridManager.Grd_Col_Sze(Btn_Gtx[1], Grid1, Text2);
        }

        private void Grid1_MouseDownEvent(System.Object eventSender, System.Windows.Forms.MouseEventArgs eventArgs)
        {
            // Builds and shows the grid context menu through the shared helper, which may update
            // Mnu_PopUp, popup and TextPop by ref.
            GridManager.Grd_Mse_Dwn(eventArgs.Button, ref Mnu_PopUp, Btn_Gtx[1], Grid1, Text2, this, String.Empty, ref TextPop, new System.Drawing.Point(eventArgs.X, eventArgs.Y), ref popup);
        }

        private void Grid1_MultiCellSelectionChanged(Object Sender, EventArgs e)
        {
            // Status bar item 1 is the grid-sum label; it shows the sum of the selected cells.
            StatusBar1.Items[1].Text = Grid1.GetTextForSumOfSelectedCells(true);
        }

        private void Grid1_Scroll(System.Object eventSender, System.Windows.Forms.ScrollEventArgs eventArgs)
        {
            // Scrolling passes the editor and lookup button to Grd_Scrl, as Resize does.
            GridManager.Grd_Scrl(Grid1, Btn_Gtx[1], Text2);
        }

        private void Grid1_Enter(System.Object eventSender, EventArgs eventArgs)
        {
            GridManager.Grd_Gfc(Grid1);
        }

        /// <summary>
        /// F12 on a grid cell that has change history shows that cell's history; every other key
        /// goes to the shared grid handler.
        /// </summary>
        private void Grid1_KeyDownEvent(System.Object eventSender, System.Windows.Forms.KeyEventArgs eventArgs)
        {
            int pintM = 0;

            if (eventArgs.KeyCode == Keys.F12 && Grid1.CurrentCellHasChangeHistory)
            {
                // History entries are matched by cost code and by the column's data field. The row
                // key is the cost-code cell text before the first hyphen, trimmed, so "0150 - "
                // followed by a name gives 0150.
                var rowKeyColumn = GridManager.GetColumnNumberOfField(Grid1, "hrcpln.cstcde");
                var columnDataField = GridManager.GetFieldOfColumnNumber(Grid1, Grid1.Col);
                var historyList = gridHistories.FindAll(x => x.RecordKey == Grid1.get_TextMatrix(Grid1.Row, rowKeyColumn).Split('-')[0].Trim()
                    && x.DataField == columnDataField);
                if (historyList.Count > 0)
                {
                    RecordHistory.ShowFieldHistory(historyList,
                        historyList[0].DataField, "Cost Code", Grid1.get_TextMatrix(Grid1.Row, rowKeyColumn),
                        ", Phase " + CmpCombo.Text, this);
                }
                eventArgs.Handled = true;
                return;
            }

            // pintM is passed by ref and not read afterwards.
            GridManager.Grd_Dwn(ref pintM, 0, ref Changes, Grid1, Text2, eventArgs.KeyCode, eventArgs.Modifiers, Btn_Gtx[1]);
            if (IsShowingSecurity)
            {
                FormManager.UpdateSecurityIndicator(Grid1);
            }
            if (Changes != 0) CmpCombo.Enabled = false;
        }

        private void Grid1_KeyPressEvent(System.Object eventSender, System.Windows.Forms.KeyPressEventArgs eventArgs)
        {
            int eventKeyAscii = eventArgs.KeyChar;
            // Typing in the grid goes through Grd_Prs, which may set Changes; the phase list then
            // locks.
            GridManager.Grd_Prs(ref eventKeyAscii, Grid1, Text2, ref Changes, Btn_Gtx[1]);
            if (Changes != 0) CmpCombo.Enabled = false;
        }

        private void Grid1_LeaveCell(System.Object eventSender, System.EventArgs eventArgs)
        {
            GridManager.Grd_Lvc(Grid1);
        }

        private void Grid1_Leave(System.Object eventSender, System.EventArgs eventArgs)
        {
            GridManager.Grd_Lfc(Grid1, Text2, Btn_Gtx[1]);
        }

        /// <summary>
        /// Moves the in-grid editor, refreshes the selection sum, and locks the phase list once
        /// anything has changed.
        /// </summary>
        private void Grid1_RowColChange(System.Object eventSender, System.EventArgs eventArgs)
        {
            GridManager.Grd_Chg(Btn_Gtx[1], Text2, Grid1, true);
            StatusBar1.Items[1].Text = Grid1.GetTextForSumOfSelectedCells(true);
            if (Changes != 0) CmpCombo.Enabled = false;
        }

        /// <summary>
        /// Computes hours to complete (column 6) and over/under (column 7) for every data row from
        /// budget (column 2), hours to date (column 3) and percent complete (column 5). With both a
        /// percentage and hours to date, hours to complete = hours to date / pct * (1 - pct); with
        /// a percentage only, it is the budget less that share of the budget; with neither, it is
        /// the whole budget. Zero results are written as blank cells.
        /// </summary>
        public void Mnu_ClcCost_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            decimal pcurClc = default(decimal);
            decimal pcurHrs = default(decimal);
            decimal pcurPct = default(decimal);
            decimal pcurBdg = default(decimal);
            decimal pcurAct = default(decimal);
            decimal pcurInp = default(decimal);
            for (int intLine = 1; intLine <= GridManager.Fnd_Lst(Grid1); ++intLine)
            {
                pcurInp = MBString.Str_Num_Val(Grid1.get_TextMatrix(intLine, 2));
                pcurBdg = MBString.Str_Num_Val(Grid1.get_TextMatrix(intLine, 3));
                pcurAct = MBString.Str_Num_Val(Grid1.get_TextMatrix(intLine, 4));
                pcurPct = MBString.Str_Num_Val(Grid1.get_TextMatrix(intLine, 5));
                if (pcurPct > 0 && pcurBdg > 0)
                {
                    // For example, 40 hours to date at 25 percent give 40 / 0.25 = 160 in total,
                    // times 0.75 = 120 still to do.
                    pcurClc = NumberUtilities.MBNumber.Rnd_Num((pcurBdg / (pcurPct / 100)) * (1 - (pcurPct / 100)), 2);
                }
                else if (pcurPct > 0)
                {
                    // For example, a budget of 100 at 30 percent gives 100 - 30 = 70.
                    pcurClc = NumberUtilities.MBNumber.Rnd_Num(pcurInp - (pcurInp * pcurPct / 100), 2);
                }
                else
                {
                    pcurClc = pcurInp;
                }
                if (Math.Abs(pcurClc) > 0)
                {
                    Grid1.set_TextMatrix(intLine, 6, MBString.Str_Fmt_Cur(pcurClc));
                }
                else
                {
                    Grid1.set_TextMatrix(intLine, 6, "");
                }
                // For example, 120 + 40 - 150 = 10 over; a negative result means under.
                pcurHrs = NumberUtilities.MBNumber.Rnd_Num(pcurClc + pcurBdg - pcurInp, 2);
                if (Math.Abs(pcurHrs) > 0)
                {
                    Grid1.set_TextMatrix(intLine, 7, MBString.Str_Fmt_Cur(pcurHrs));
                }
                else
                {
                    Grid1.set_TextMatrix(intLine, 7, "");
                }
                // This is set inside the loop, so a grid without data rows leaves LstClc
                // unchanged.
                LstClc = 1;
            }
            Dsp_Ttl();
        }

        public void mnu_Context_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            using (ZalriRix.HelpViewer.HelpManager helpManager = new ZalriRix.HelpViewer.HelpManager(ZalriRix.HelpViewer.HelpSystem.RalviZo, MasterBuilder.AppInit.GateKeeper.GetProductEdition()))
            {
                // Opens help for the HelpContextID set in the designer.
                helpManager.ShowHelp(HelpContextID);
            }
        }

        /// <summary>
        /// Deletes the whole hours record for the job after the rights check and a confirmation. In
        /// one transaction it removes every hrcpln line with this recnum, for all phases, and then
        /// the hrscmp header.
        /// </summary>
        public void Mnu_Delete_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            int pintRtn = 0;
            string pstrSql = string.Empty;
            string pstrRcd = string.Empty;
            string pstrDsp = string.Empty;

            if (MessageStrings.Displayed_No_Delete_Right_Message(GlobalConstants.CurUsr, mblnHasFormDeleteRights))
                return;


            if (DBFunctions.Dbs_Cnf_Del())
            {
                pstrDsp = FormManager.Frm_Cpy_Txt(this);
                pstrRcd = MBString.Str_Num_Val(Text1[0].Text).ToString();

                using (Connection myDB = DatabaseConnection.singleton.Database.CreateConnection())
                {
                    try
                    {
                        using (Transaction trans = myDB.BeginTransaction())
                        {
                            pstrSql = "Select recnum from hrcpln Where recnum = " + pstrRcd;
                            MiddleMan.DeleteRecords(trans, pstrSql);
                            // The commit happens only when the header delete reports success;
                            // otherwise the transaction is disposed uncommitted and the form keeps
                            // its content.
                            if (MasterBuilder.Data.DBFunctions.Dbs_Del_Rcd(trans, ThsFle, pstrRcd, "recnum", pintRtn))
                            {
                                trans.Commit();
                                // A cleared form follows a successful delete.
                                Mnu_New_Click(Mnu_New, eventArgs);
                            }
                        }
                    }
                    catch (NorveTor.SQL.Exceptions.SQLException ex)
                    {
                        // SQL failures are logged and shown, and nothing is committed.
                        Sage.Diagnostics.Log.Exception(ex);
                        MessageStrings.ShowSQLErrorMessage(ex.Message);
                    }
                }
            }
        }

        public void Mnu_Exit_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            // Closes the form unless the prompt is cancelled or a chosen save leaves changes
            // pending.
            switch (FormManager.Frm_Ext_Msg(Changes))
            {
                case 2:
                    return;
                case 6:
                    Mnu_Save_Click(Mnu_Save, eventArgs);
                    if (Changes != 0)
                        return;
                    break;
                default:
                    break;
            }

            this.Close(); // == Unload this
        }

        public void Mnu_New_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            // Moves focus to the toolbar New button, then reuses the toolbar dispatch, which
            // reaches New_Rcd.
            FormManager.Frm_Set_Fcs((ToolStripButton)mbToolBar1.toolStrip_CommandButtons.Items["btnNew"]);
            Btn_Cmd_Click(mbToolBar1.toolStrip_CommandButtons.Items["btnNew"], eventArgs);
        }

        public void Mnu_Notes_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            // The notes text is kept before the editor opens, so DisplayImportantNote receives
            // both the old and the new notes unless the global setting hides the popup.
            var priorNoteText = Text1[33].Text;
            FormManager.Frm_Edt_Nte(Text1[33], ref Changes);
            if (Changes != 0)
                CmpCombo.Enabled = false;
            
            if (GlobalConstants.HideImportantNotesPopUpOnSave == false)
            {
                DisplayImportantNote(priorNoteText);
            }
            else
            {
                ImportantNotes.Visible = false;
            }
            
        }

        /// <summary>
        /// Computes percent complete (column 5) from hours to complete (column 6), hours to date
        /// (column 3) and budget (column 2), and rewrites over/under (column 7). Percentages at or
        /// below 0.004, including negatives, are left blank.
        /// </summary>
        public void Mnu_Pct_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            decimal pcurRtn = 0;
            decimal pcurPct = default(decimal);
            decimal pcurTmp1 = default(decimal);
            decimal pcurTmp2 = 0;
            decimal pcurTmp3 = default(decimal);
            decimal pcurTmp4 = default(decimal);
            decimal pcurBdg = default(decimal);
            decimal pcurAct = default(decimal);
            decimal pcurInp = default(decimal);
            decimal pcurHrs = default(decimal);

            for (int intLine = 1; intLine <= GridManager.Fnd_Lst(Grid1); ++intLine)
            {
                pcurInp = MBString.Str_Num_Val(Grid1.get_TextMatrix(intLine, 2));
                pcurBdg = MBString.Str_Num_Val(Grid1.get_TextMatrix(intLine, 3));
                pcurAct = MBString.Str_Num_Val(Grid1.get_TextMatrix(intLine, 4));
                pcurPct = MBString.Str_Num_Val(Grid1.get_TextMatrix(intLine, 5));
                pcurHrs = MBString.Str_Num_Val(Grid1.get_TextMatrix(intLine, 6));
                if (Math.Abs(pcurHrs) > 0 && Math.Abs(pcurBdg) > 0 && pcurHrs + pcurBdg != 0)
                {
                    // For example, 120 still to do and 40 done give 100 * 40 / 160 = 25.
                    pcurPct = 100 * pcurBdg / (pcurHrs + pcurBdg);
                }
                else if (Math.Abs(pcurHrs) > 0 && pcurInp != 0)
                {
                    // For example, 70 left of a 100-hour budget gives 100 - 70 = 30.
                    pcurPct = 100 - 100 * pcurHrs / pcurInp;
                }
                else
                {
                    pcurPct = 0;
                }
                if (pcurPct > .004m)
                {
                    Grid1.set_TextMatrix(intLine, 5, MBString.Str_Fmt_Cur(pcurPct));
                }
                else
                {
                    Grid1.set_TextMatrix(intLine, 5, "");
                }
                // Unlike Mnu_ClcCost, this over/under value is not rounded.
                pcurRtn = pcurHrs + pcurBdg - pcurInp;
                if (Math.Abs(pcurRtn) > 0)
                {
                    Grid1.set_TextMatrix(intLine, 7, MBString.Str_Fmt_Cur(pcurRtn));
                }
                else
                {
                    Grid1.set_TextMatrix(intLine, 7, "");
                }
                // Marks the percentage formula for Vfy_Grd_Ttl.
                LstClc = 2;
            }
            Dsp_Ttl();
        }

        /// <summary>
        /// Runs a grid popup command chosen by its index in Mnu_Pop. Index 0 opens the lookup
        /// window, other indexes go to Grd_Btn, and some of those also refresh the totals; focus is
        /// then returned through Grd_Pop_Fcs using TextPop.
        /// </summary>
        public void Mnu_Pop_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            Grid1.Refresh();

            var indexFound = Array.IndexOf(Mnu_Pop, eventSender);
            switch (indexFound)
            {
                case 0:
                    GridManager.Grd_Wnd(Grid1, Text2, ref Changes);
                    break;
                case 4: // HACK: Workaround for hours grids that use a button in the search replace (VB6 used fixed sets of indexes).  Lookup makes multiple values though (Equip Cat Code, Type, Code)
                case 6:
                case 9:
                case 10:
                    GridManager.Grd_Btn(Grid1, Array.IndexOf(Mnu_Pop, eventSender), ref Changes, Text2, Btn_Gtx[1]);
                    Dsp_Ttl();
                    break;
                default:
                    GridManager.Grd_Btn(Grid1, Array.IndexOf(Mnu_Pop, eventSender), ref Changes, Text2, Btn_Gtx[1]);
                    break;
            }
            if (Changes != 0) CmpCombo.Enabled = false;
            GridManager.Grd_Pop_Fcs(TextPop, Text2, Grid1);
        }

        public void Mnu_Print_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            // Prints after the unsaved-changes prompt. PrtRecNum pairs the field name with the job
            // text, the three menu numbers 6, 8 and 2 match this window's caption, and Modal
            // converts to 1 when this form itself is modal and 0 otherwise.
            switch (FormManager.Frm_Ext_Msg(Changes))
            {
                case 2:
                    return;
                case 6:
                    Mnu_Save_Click(Mnu_Save, eventArgs);
                    if (Changes != 0) return;
                    break;
            }

            GlobalConstants.PrtRecNum = "hrcpln.recnum," + Text1[0].Text;
            GlobalConstants.RptMn1 = 6;
            GlobalConstants.RptMn2 = 8;
            GlobalConstants.RptMn3 = 2;
            FormManager.Frm_Shw_Frm(ReportPrinting.DefInstance, Convert.ToInt32(Modal));
        }

        public void Mnu_Recall_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            // Redisplays the record returned by Frm_Lst_Rcd after the unsaved-changes prompt, then
            // moves focus on.
            switch (FormManager.Frm_Ext_Msg(Changes))
            {
                case 2:
                    return;
                case 6:
                    Mnu_Save_Click(Mnu_Save, eventArgs);
                    if (Changes != 0) return;
                    break;
                default:
                    break;
            }
            Dsp_Rcd(FormManager.Frm_Lst_Rcd(ref LstRcd, this));
            FormManager.Frm_Nxt_Tab(this);
        }

        /// <summary>
        /// Saves the header and the grid lines for the job and the selected phase, but only when
        /// Changes is -1 and the save right allows it. The grid must pass Dbs_Grd_Vld and agree
        /// with a recalculation; if no calculation ran and the grid differs from the display
        /// snapshot, the user is told to recalculate. Any stop leaves Changes at -1, which the
        /// callers check.
        /// </summary>
        public void Mnu_Save_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            string pstrSql = string.Empty;
            string pstrCmp = string.Empty;
            string pstrDsp = string.Empty;
            string pstrRcd = string.Empty;
            string pstrFld = string.Empty;

            if (MessageStrings.Sec_Msg(GlobalConstants.CurUsr, FrmSave)) return;

            if (Changes == -1)
            {
                pstrRcd = MBString.Str_Num_Val(Text1[0].Text).ToString();
                // A zero job number cannot be saved.
                if (pstrRcd == "0")
                {
                    MBMessageBox.mbMsgBox("Unable to save record. The Job number is not valid.");
                    return;
                }
                else
                {
                    // The footer is refreshed so that Vfy_Grd_Ttl compares against current totals.
                    Dsp_Ttl();
                    pstrFld = GridManager.Grd_Get(Grid1, 1, 0, 1, 0);
                    if (MasterBuilder.Data.DBFunctions.Dbs_Grd_Vld(Grid1, 0, false) != 0) return;
                    // With LstClc at 0 and an unchanged grid, Vfy_Grd_Ttl still checks the
                    // percentages.
                    if (LstClc == 0 && pstrFld != GrdCmp)
                    {
                        MBMessageBox.mbMsgBox("Reminder: Changes have been made to the grid. You need to recalculate before saving!");
                        return;
                    }
                    else
                    {
                        if (Vfy_Grd_Ttl(LstClc) != 0) return;

                        // The edited date and user are stamped before the form is passed to
                        // Dbs_Sav_Frm.
                        Text1[28].Text = MBDate.CurDte();
                        Text1[30].Text = GlobalConstants.CurUsr;
                        Text1[0].Enabled = false;

                        using (Connection myDB = DatabaseConnection.singleton.Database.CreateConnection())
                        {
                            try
                            {
                                using (Transaction trans = myDB.BeginTransaction())
                                {

                                    string headerRecnum = string.Empty;
                                    // The header is saved first, and its headerRecnum becomes the
                                    // _idref key of every grid line.
                                    MasterBuilder.Data.DBFunctions.Dbs_Sav_Frm(trans, ref LstRcd, "hrscmp", this, pstrDsp, out headerRecnum);

                                    pstrCmp = MBString.Str_Num_Val(CmpCombo.Text).ToString();
                                    if (ChangePhs != "") pstrCmp = ChangePhs;    // 07682*SET selected grid on display

                                    Dictionary<string, string> grdKeys = new Dictionary<string, string>();
                                    grdKeys.Add("_idref", headerRecnum);
                                    grdKeys.Add("recnum", pstrRcd.ToString());
                                    grdKeys.Add("phsnum", pstrCmp.ToString());

                                    // The lines are saved under job recnum and phase phsnum in the
                                    // same transaction, so the header and the lines commit
                                    // together.
                                    MasterBuilder.Data.DBFunctions.SaveGrid(trans, "hrcpln", Grid1, grdKeys);

                                    trans.Commit();
                                }
                            }
                            catch (NorveTor.SQL.Exceptions.SQLException ex)
                            {
                                Sage.Diagnostics.Log.Exception(ex);
                                MessageStrings.ShowSQLErrorMessage(ex.Message);
                                // On a SQL error the method returns with Changes still at -1.
                                return;
                            }
                        }
                        Changes = 0;
                        // The phase list becomes usable again once nothing is pending.
                        CmpCombo.Enabled = true;
                        ChangePhs = "";
                    }
                }
            }
        }

        /// <summary>
        /// Saves record before calling the report
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Mnu_SavePrint_Click(object sender, EventArgs e)
        {
            if (Changes == -1)
            {
                // Runs the Save menu; if the save fails, Changes stays -1 and nothing is printed.
                Mnu_Save.PerformClick();
                if (Changes == -1) return;

                GlobalConstants.PrtRecNum = "hrcpln.recnum," + Convert.ToString(Text1[0].Text);
                GlobalConstants.RptMn1 = 6;
                GlobalConstants.RptMn2 = 8;
                GlobalConstants.RptMn3 = 2;
                MasterBuilder.UIManagement.FormManager.Frm_Shw_Frm(ReportPrinting.DefInstance, Convert.ToInt32(Modal));
            }
            else
            {
                // With no pending changes, the normal print path runs, including its own prompt.
                Mnu_Print.PerformClick();
            }
        }

        public void Mnu_Undo_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            // Undo inside the grid editor goes to Grd_Ctl; anywhere else, Ctrl+Z is sent to the
            // focused control.
            if (this.ActiveControl.Name.ToUpper() == "TEXT2")
            {
                GridManager.Grd_Ctl(Grid1, Text2, 90, 2); // ctrlvKey.ctrlvKeyMenu = 90
            }
            else
            {
                SendKeys.Send("^Z");
            }
        }

        /// <summary>
        /// Rebuilds the grid for the displayed job and phase from the database, after a
        /// confirmation and only when no changes are pending. For each cost code it sums budget and
        /// approved change order hours, actual hours from job cost, time cards and daily payroll,
        /// and the percent complete already on file. It then writes one tab-separated line for each
        /// cost code that has any nonzero value, and carries notes and user fields in columns 8 and
        /// 9 over by cost code.
        /// </summary>
        public void Mnu_Update_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            string pstrCst = string.Empty;
            decimal pcurHrs = default(decimal);
            decimal pcurPct = default(decimal);
            decimal pcurBdg = default(decimal);
            decimal pcurTmp = default(decimal);
            string pstrBlk = string.Empty;
            string pstrSql = string.Empty;
            string pstrFrt1 = string.Empty;
            string pstrFrt1a = string.Empty;
            int pintY = 0;

            decimal pcurJob = default(decimal);
            decimal pcurPhs = default(decimal);

            int pintLstRow = 0;
            bool blnHasNotesOrUserDefined = false;

            pcurJob = MBString.Str_Num_Val(Text1[0].Text);
            pcurPhs = MBString.Str_Num_Val(CmpCombo.Text);

            if (pcurJob == 0)
            {
                MBMessageBox.mbMsgBox("The Job number is not valid.");
                return;
            }

            using (Connection myDB = DatabaseConnection.singleton.Database.CreateConnection())
            {
                if (Changes != 0)
                {
                    MBMessageBox.mbMsgBox("Reminder: Changes need to be saved before updating from costs!");
                }
                else
                {
                    var msgResult = MBMessageBox.mbMsgBox("Reminder: Budget hours and actual hours will be updated.\n\nDo you want to continue?", 36);
                    // Any answer other than 6 ends the update here.
                    if (msgResult != 6) return;
                    Cursor.Current = Cursors.WaitCursor;
                    // The last data row sizes the notes copy.
                    pintLstRow = GridManager.Fnd_Lst(Grid1);

                    // Initialize and fill the search replace arrays
                    decimal[] curCstCde = new decimal[pintLstRow + 1];
                    // Slot 0 of both arrays is unused; rows 1 to last fill the rest.
                    string[] strNotesUserDef = new string[pintLstRow + 1];
                    for (int i = 0; i < strNotesUserDef.Length; i++)
                        strNotesUserDef[i] = string.Empty;

                    // The copy is made only when some row has notes or user data.
                    blnHasNotesOrUserDefined = Has_Notes_Or_UserDef(pintLstRow);
                    if (blnHasNotesOrUserDefined)
                    {
                        Build_Search_Replace_Arrays(pintLstRow, curCstCde, strNotesUserDef);
                    }

                    pstrSql = "Select recnum from cstcde Order BY cstcde.recnum";

                    // The row count of cstcde sizes the totals array. Slot 0 is unused, and slots
                    // 1 onward follow cstcde in recnum order; column 1 holds budget plus change
                    // order hours, column 2 actual hours, and column 3 the percent complete on
                    // file.
                    pintY = MiddleMan.Dbs_Qry_Cnt(myDB, pstrSql);
                    if (pintY > 0)
                    {
                        String[] pitmTtl = new String[2];
                        RowData pRd = MiddleMan_Extensions.ReadData(myDB, pstrSql);
                        List<String> dt = pRd.GetFieldData();

                        if (dt.Count > 0)
                        {
                            decimal[,] pcurArr = new decimal[pintY + 1, 4];

                            // Budget hours
                            pstrFrt1 = "bdglin.cstcde,bdglin.hrsbdg";
                            pstrFrt1a = "Select " + pstrFrt1 + " from bdglin Where RecNum = " + pcurJob.ToString() + " And PhsNum = " + pcurPhs.ToString() + " Order By bdglin.cstcde";

                            String[] pitmSch = new String[3];
                            RowData pSd = MiddleMan_Extensions.ReadData(myDB, pstrFrt1a);
                            List<String> dt1 = pSd.GetFieldData();

                            pintY = 0;
                            int idx1 = 0, idx2 = 0;
                            // Merge walk over two lists sorted by cost code: for the nth cost
                            // code, every source row whose code is at or below it is added to slot
                            // n. Here pcurTmp holds the cost code and pcurHrs the source row's
                            // code. For example, codes 100, 200 and 300 with budget rows (100,
                            // 10), (100, 5) and (300, 8) give slots of 15, 0 and 8.
                            while ((idx1 < dt.Count) && (idx2 < dt1.Count))
                            {
                                pitmTtl = MBString.ConvertToStringArray(dt[idx1]);
                                pitmSch = MBString.ConvertToStringArray(dt1[idx2]);

                                pintY += 1;
                                pcurTmp = MBString.Str_Num_Val(pitmTtl[1]);
                                pcurHrs = MBString.Str_Num_Val(pitmSch[1]);
                                // The walk stops when either list runs out, so source rows with
                                // codes past the last cost code are not added.
                                while (pcurHrs <= pcurTmp)
                                {
                                    pcurArr[pintY, 1] += MBString.Str_Num_Val(pitmSch[2]);
                                    idx2++;
                                    if (idx2 == dt1.Count)
                                        break;
                                    pitmSch = MBString.ConvertToStringArray(dt1[idx2]);
                                    pcurHrs = MBString.Str_Num_Val(pitmSch[1]);
                                }
                                idx1++;
                            }

                            // Approved change order hours
                            pstrFrt1 = "sbcgln.cstcde,sbcgln.chghrs";
                            // Approved change order hours, from prmchg rows with status 1, go into
                            // the same slot column as budget.
                            pstrFrt1a = "Select " + pstrFrt1 + " From sbcgln,prmchg,sbcgln Inner Join prmchg On sbcgln.recnum = prmchg.recnum Where prmchg.jobnum = " + pcurJob.ToString() + " And prmchg.phsnum = " + pcurPhs.ToString() + " And prmchg.status = 1 Order By sbcgln.cstcde";

                            pRd = MiddleMan_Extensions.ReadData(myDB, pstrFrt1a);
                            dt1 = pRd.GetFieldData();

                            pintY = 0;
                            idx1 = 0; idx2 = 0;
                            while ((idx1 < dt.Count) && (idx2 < dt1.Count))
                            {
                                pitmTtl = MBString.ConvertToStringArray(dt[idx1]);
                                pitmSch = MBString.ConvertToStringArray(dt1[idx2]);

                                pintY += 1;
                                pcurTmp = MBString.Str_Num_Val(pitmTtl[1]);
                                pcurHrs = MBString.Str_Num_Val(pitmSch[1]);
                                while (pcurHrs <= pcurTmp)
                                {
                                    pcurArr[pintY, 1] += MBString.Str_Num_Val(pitmSch[2]);
                                    idx2++;
                                    if (idx2 == dt1.Count)
                                        break;
                                    pitmSch = MBString.ConvertToStringArray(dt1[idx2]);
                                    pcurHrs = MBString.Str_Num_Val(pitmSch[1]);
                                }
                                idx1++;
                            }

                            // Job cost hours
                            pstrFrt1 = "jobcst.cstcde,jobcst.csthrs";
                            // Job cost hours with status 1 and cost type 2 feed slot column 2.
                            pstrFrt1a = "Select " + pstrFrt1 + " From JobCst Where JobNum = " + pcurJob.ToString() + " And PhsNum = " + pcurPhs.ToString() + " And Status = 1 and csttyp = 2 Order By jobcst.cstcde";

                            String[] pitmSc1 = new String[3];
                            pRd = MiddleMan_Extensions.ReadData(myDB, pstrFrt1a);
                            dt1 = pRd.GetFieldData();

                            pintY = 0;
                            idx1 = 0; idx2 = 0;
                            while ((idx1 < dt.Count) && (idx2 < dt1.Count))
                            {
                                pitmTtl = MBString.ConvertToStringArray(dt[idx1]);
                                pitmSc1 = MBString.ConvertToStringArray(dt1[idx2]);
                                pintY += 1;
                                pcurTmp = MBString.Str_Num_Val(pitmTtl[1]);
                                pcurHrs = MBString.Str_Num_Val(pitmSc1[1]);
                                while (pcurHrs <= pcurTmp)
                                {
                                    pcurArr[pintY, 2] += MBString.Str_Num_Val(pitmSc1[2]);
                                    idx2++;
                                    if (idx2 == dt1.Count)
                                        break;
                                    pitmSc1 = MBString.ConvertToStringArray(dt1[idx2]);
                                    pcurHrs = MBString.Str_Num_Val(pitmSc1[1]);
                                }
                                idx1++;
                            }

                            // Time card hours
                            pstrFrt1 = "tmcdln.cstcde,tmcdln.hrswrk";
                            // Time card hours from payroll records with status 1 and a pay type
                            // below 7 add to column 2.
                            pstrFrt1a = "Select " + pstrFrt1 + " From tmcdln,payrec,paytyp,tmcdln Inner Join PayRec On TmCdLn.RecNum = PayRec.RecNum, tmcdln inner join paytyp on tmcdln.paytyp = paytyp.recnum Where PayRec.Status = 1 And paytyp.systyp < 7 And TmCdLn.JobNum = " + pcurJob.ToString() + " And TmCdLn.PhsNum = " + pcurPhs.ToString() + " Order By TmCdLn.CstCde";

                            pRd = MiddleMan_Extensions.ReadData(myDB, pstrFrt1a);
                            dt1 = pRd.GetFieldData();

                            pintY = 0;
                            idx1 = 0; idx2 = 0;
                            while ((idx1 < dt.Count) && (idx2 < dt1.Count))
                            {
                                pitmTtl = MBString.ConvertToStringArray(dt[idx1]);
                                pitmSc1 = MBString.ConvertToStringArray(dt1[idx2]);
                                pintY += 1;
                                pcurTmp = MBString.Str_Num_Val(pitmTtl[1]);
                                pcurHrs = MBString.Str_Num_Val(pitmSc1[1]);
                                while (pcurHrs <= pcurTmp)
                                {
                                    pcurArr[pintY, 2] += MBString.Str_Num_Val(pitmSc1[2]);
                                    idx2++;
                                    if (idx2 == dt1.Count)
                                        break;
                                    pitmSc1 = MBString.ConvertToStringArray(dt1[idx2]);
                                    pcurHrs = MBString.Str_Num_Val(pitmSc1[1]);
                                }
                                idx1++;
                            }

                            // Daily payroll hours
                            pstrFrt1 = "dlypyr.cstcde,dlypyr.payhrs";
                            // Daily payroll hours with a pay type below 7 also add to column 2.
                            pstrFrt1a = "Select " + pstrFrt1 + " From DlyPyr,paytyp.dlypyr inner join paytyp on dlypyr.paytyp = paytyp.recnum Where paytyp.systyp < 7 And JobNum = " + pcurJob.ToString() + " And dlypyr.PhsNum = " + pcurPhs.ToString() + " Order By dlypyr.cstcde";

                            String[] pitmScy = new String[3];
                            pRd = MiddleMan_Extensions.ReadData(myDB, pstrFrt1a);
                            dt1 = pRd.GetFieldData();

                            pintY = 0;
                            idx1 = 0; idx2 = 0;
                            while ((idx1 < dt.Count) && (idx2 < dt1.Count))
                            {
                                pitmTtl = MBString.ConvertToStringArray(dt[idx1]);
                                pitmScy = MBString.ConvertToStringArray(dt1[idx2]);
                                pintY += 1;
                                pcurTmp = MBString.Str_Num_Val(pitmTtl[1]);
                                pcurHrs = MBString.Str_Num_Val(pitmScy[1]);
                                while (pcurHrs <= pcurTmp)
                                {
                                    pcurArr[pintY, 2] += MBString.Str_Num_Val(pitmScy[2]);
                                    idx2++;
                                    if (idx2 == dt1.Count)
                                        break;
                                    pitmScy = MBString.ConvertToStringArray(dt1[idx2]);
                                    pcurHrs = MBString.Str_Num_Val(pitmScy[1]);
                                }
                                idx1++;
                            }

                            // Percent complete already on file
                            pstrFrt1 = "hrcpln.cstcde,hrcpln.actcmp";
                            // The percent complete already saved for this job and phase goes into
                            // column 3.
                            pstrFrt1a = "Select " + pstrFrt1 + " From hrcpln Where Recnum = " + pcurJob.ToString() + " And PhsNum = " + pcurPhs.ToString() + " Order By hrcpln.cstcde";

                            String[] pitmCmp = new String[3];
                            pRd = MiddleMan_Extensions.ReadData(myDB, pstrFrt1a);
                            dt1 = pRd.GetFieldData();

                            pintY = 0;
                            idx1 = 0; idx2 = 0;
                            while ((idx1 < dt.Count) && (idx2 < dt1.Count))
                            {
                                pitmTtl = MBString.ConvertToStringArray(dt[idx1]);
                                pitmCmp = MBString.ConvertToStringArray(dt1[idx2]);
                                pintY += 1;
                                pcurTmp = MBString.Str_Num_Val(pitmTtl[1]);
                                pcurHrs = MBString.Str_Num_Val(pitmCmp[1]);
                                while (pcurHrs <= pcurTmp)
                                {
                                    pcurArr[pintY, 3] += MBString.Str_Num_Val(pitmCmp[2]);
                                    idx2++;
                                    if (idx2 == dt1.Count)
                                        break;
                                    pitmCmp = MBString.ConvertToStringArray(dt1[idx2]);
                                    pcurHrs = MBString.Str_Num_Val(pitmCmp[1]);
                                }
                                idx1++;
                            }

                            // The second pass walks cstcde in the same order, so pintY again lines
                            // up with the slots filled above.
                            pintY = 0;
                            for (int intIdx = 0; intIdx < dt.Count; ++intIdx)
                            {
                                pitmTtl = MBString.ConvertToStringArray(dt[intIdx]);
                                pintY += 1;
                                if (Math.Abs(pcurArr[pintY, 1]) > 0 || Math.Abs(pcurArr[pintY, 2]) > 0 || Math.Abs(pcurArr[pintY, 3]) > 0)
                                {
                                    if (Math.Abs(pcurArr[pintY, 1]) > 0)
                                    {
                                        // Actual hours as a share of budget; for example, 50 of
                                        // 200 hours gives 25.
                                        pcurPct = 100 * pcurArr[pintY, 2] / pcurArr[pintY, 1];
                                    }
                                    else
                                    {
                                        pcurPct = 0;
                                    }
                                    if (Math.Abs(pcurArr[pintY, 3]) > 0)
                                    {
                                        // With a percent on file, hours to complete = budget *
                                        // (100 - pct) / 100 and hours to date are the rest, so 200
                                        // at 40 percent gives 120 and 80. Without a percent on
                                        // file, all budget hours remain to complete.
                                        pcurHrs = pcurArr[pintY, 1] * (100 - (pcurArr[pintY, 3])) / 100;
                                        pcurBdg = pcurArr[pintY, 1] - pcurHrs;
                                    }
                                    else
                                    {
                                        pcurHrs = pcurArr[pintY, 1];
                                        pcurBdg = 0;
                                    }
                                    // Each line starts with the cost code and its cstcde.cdenme,
                                    // and any zero value leaves its tab-separated field empty.
                                    pstrBlk = MiddleMan.GetField(myDB, "cstcde", "cdenme", pitmTtl[1], "recnum");
                                    pstrCst = pstrCst + pitmTtl[1].Trim() + " - " + pstrBlk + "\t";
                                    if (Math.Abs(pcurArr[pintY, 1]) > 0)
                                    {
                                        pstrCst = pstrCst + MBString.Str_Fmt_Cur(pcurArr[pintY, 1]);
                                    }
                                    pstrCst = pstrCst + "\t";
                                    if (Math.Abs(pcurArr[pintY, 2]) > 0)
                                    {
                                        pstrCst = pstrCst + MBString.Str_Fmt_Cur(pcurArr[pintY, 2]);
                                    }
                                    pstrCst = pstrCst + "\t";
                                    if (Math.Abs(pcurPct) > 0)
                                    {
                                        pstrCst = pstrCst + MBString.Str_Fmt_Cur(pcurPct);
                                    }
                                    pstrCst = pstrCst + "\t";
                                    if (Math.Abs(pcurArr[pintY, 3]) > 0)
                                    {
                                        pstrCst = pstrCst + MBString.Str_Fmt_Cur(pcurArr[pintY, 3]);
                                    }
                                    pstrCst = pstrCst + "\t";
                                    if (Math.Abs(pcurHrs) > 0)
                                    {
                                        pstrCst = pstrCst + MBString.Str_Fmt_Cur(pcurHrs);
                                    }
                                    pstrCst = pstrCst + "\t";
                                    if (Math.Abs(pcurBdg) > 0)
                                    {
                                        pstrCst = pstrCst + MBString.Str_Fmt_Cur(pcurBdg);
                                    }
                                    // Lines are separated by carriage returns.
                                    pstrCst = pstrCst + "\r";
                                }
                            }
                        }
                    }
                    // The built text goes into the grid through Grd_Put. pstrCst stays empty when
                    // no cost code has a value or when cstcde has no rows.
                    GridManager.Grd_Put(Grid1, 1, 0, 1, 0, pstrCst);
                    Dsp_Ttl();

                    if (blnHasNotesOrUserDefined)
                    {
                        // Notes and user fields are put back on rows whose cost code was in the
                        // grid before the rebuild.
                        Update_UserDef_Notes(curCstCde, strNotesUserDef);
                    }

                    // The rebuilt grid counts as unsaved, so the phase list locks and leaving the
                    // record prompts to save.
                    Changes = -1;
                    CmpCombo.Enabled = false;
                    Cursor.Current = Cursors.Default;
                }
            }
        }

        /// <summary>
        /// Occurs when mouse is clicked on a textbox for an existing job
        /// </summary>
        /// <param name="eventSender"></param>
        /// <param name="eventArgs"></param>
        private void Text1_Enter(System.Object eventSender, System.EventArgs eventArgs)
        {
            // Array.IndexOf maps the sender back to its Text1 slot for the shared helper.
            FormManager.Frm_Txt_Gfc(ref Changes, Text1[Array.IndexOf(Text1, eventSender)]);
            if (Changes != 0) CmpCombo.Enabled = false;
            LstFcs = 0;
        }

        private void Text1_KeyDown(System.Object eventSender, System.Windows.Forms.KeyEventArgs eventArgs)
        {
            // In field-history mode only F12 does anything, showing that box's history; in
            // security mode only F7 passes. F5 in the job box is refused while a job is shown.
            // eventShift turns the modifier bits into 1, 2 or 4 for Shift, Ctrl or Alt; for
            // example, Ctrl alone gives 0x20000 / 0x10000 = 2, and Shift with Ctrl gives 3.
            int eventKeyCode = (int)eventArgs.KeyCode;
            int eventShift = (int)eventArgs.KeyData / 0x10000;

            if (IsShowingFieldHistory)
            {
                if (((VbxTextBox)eventSender).HasChangeHistory && eventArgs.KeyCode == Keys.F12)
                {
                    var control = (VbxTextBox)eventSender;
                    RecordHistory.ShowFieldHistory(headerHistories, control.DataField, "Hours to Complete", this.Text1[0].Text, this);
                }
                eventArgs.Handled = true;
                return;
            }
            else if (IsShowingSecurity && eventArgs.KeyCode != Keys.F7)
            {
                eventArgs.Handled = true;
                return;
            }
            
            if (Array.IndexOf(Text1, eventSender) == 0 && eventKeyCode == 116 && mbToolBar1.GetDataLookupButtonEnablement() == false)  // F5
            {
                // Can't look up a job when the user has unsaved changes for a job already on screen
                MBMessageBox.mbMsgBox("Unable to use Lookup Window when a job is already displayed.");
                return;
            }

            LstFcs = 0;
            FormManager.Frm_Key_Dwn(Text1[Array.IndexOf(Text1, eventSender)], eventKeyCode, eventShift, ref Changes);
            if (IsShowingSecurity)
            {
                FormManager.UpdateSecurityIndicator(Text1[Array.IndexOf(Text1, eventSender)]);
            }
            if (Changes != 0) CmpCombo.Enabled = false;
        }

        private void Text1_KeyPress(System.Object eventSender, System.Windows.Forms.KeyPressEventArgs eventArgs)
        {
            int eventKeyAscii = eventArgs.KeyChar;
            // Frm_Txt_Lng may change or zero the key: zero suppresses it, and any other value
            // replaces the typed character.
            FormManager.Frm_Txt_Lng(ref Changes, ref eventKeyAscii, Text1[Array.IndexOf(Text1, eventSender)]);
            if (Changes != 0) CmpCombo.Enabled = false;

            if (eventKeyAscii == 0)
                eventArgs.Handled = true;
            eventArgs.KeyChar = Convert.ToChar(eventKeyAscii);
        }

        private void Text1_Leave(System.Object eventSender, System.EventArgs eventArgs)
        {
            decimal pcurRcd = default(decimal);
            int pintBrk = 0;

            // Leaving the job box with text in it displays that job. This is skipped once when
            // LstFcs is -1 because focus went to a toolbar or lookup button, and it runs only when
            // this form is the active window, compared by caption.
            if (LstFcs == -1)
            {
                LstFcs = 0;
                return;
            }
            if (LstFcs == 0)
            {
                pintBrk = FormManager.Frm_Txt_Lfc(Text1[Array.IndexOf(Text1, eventSender)]);
                if (System.Windows.Forms.Form.ActiveForm != null)
                {
                    if (Text1[Array.IndexOf(Text1, eventSender)].FindForm().Text == System.Windows.Forms.Form.ActiveForm.Text)
                    {
                        int Index = Array.IndexOf(Text1, eventSender);
                        if (Index == 0)
                        {
                            if (Text1[0].Text != "")
                            {
                                pcurRcd = MBString.Str_Num_Val(Text1[0].Text);
                                Dsp_Rcd(pcurRcd);
                            }
                        }
                    }
                }
            }
        }

        private void Text2_TextChanged(System.Object eventSender, System.EventArgs eventArgs)
        {
            GridManager.Grd_Tbc(Grid1, Text2);
        }

        private void Text2_Enter(System.Object eventSender, System.EventArgs eventArgs)
        {
            GridManager.Grd_Fcs(Grid1, Text2);
        }

        private void Text2_KeyDown(System.Object eventSender, System.Windows.Forms.KeyEventArgs eventArgs)
        {
            int eventKeyCode = (int)eventArgs.KeyCode;
            // Key handling for the in-grid editor; any change locks the phase list.
            GridManager.Grt_Dwn(Grid1, Text2, eventKeyCode, ref Changes);
            if (Changes != 0) CmpCombo.Enabled = false;
        }

        private void Text2_KeyPress(System.Object eventSender, System.Windows.Forms.KeyPressEventArgs eventArgs)
        {
            using (Connection myDb = DatabaseConnection.singleton.Database.CreateConnection())
            {
                int eventKeyAscii = eventArgs.KeyChar;
                // Grd_Prt receives a connection that stays open for one key press, and a zeroed
                // key is swallowed.
                GridManager.Grd_Prt(myDb, Grid1, Text2, ref Changes, ref eventKeyAscii);
                if (Changes != 0) CmpCombo.Enabled = false;

                if (eventKeyAscii == 0)
                    eventArgs.Handled = true;
                eventArgs.KeyChar = Convert.ToChar(eventKeyAscii);
            }
        }

        /// <summary>
        /// Leave the text box, and reformat the grid cells
        /// </summary>
        /// <param name="eventSender"></param>
        /// <param name="eventArgs"></param>
        private void Text2_Leave(System.Object eventSender, System.EventArgs eventArgs)
        {
            // Leave-cell processing runs only when this form is the active window, compared by
            // caption.
            if(System.Windows.Forms.Form.ActiveForm != null)
            {
                if (this.Text == System.Windows.Forms.Form.ActiveForm.Text)
                {
                    Grid1_LeaveCell(Grid1, eventArgs);
                }
            }

            GridManager.Grt_Lfc(Text2, Grid1, Btn_Gtx[1]);
            Text2.Visible = false;
        }

        private void Text2_MouseDown(System.Object eventSender, System.Windows.Forms.MouseEventArgs eventArgs)
        {
            // MouseButtons values divided by 0x100000 give 1 for left, 2 for right and 4 for
            // middle.
            int Button = (int)eventArgs.Button / 0x100000;
            GridManager.Grt_Mse_Dwn(Button, Mnu_PopUp, Text2, Grid1, this, String.Empty, ref TextPop);
        }

        /// <summary>
        /// Restores columns 8 and 9 from the saved copy after Mnu_Update. Each row's cost code from
        /// column 1 is searched in curCstCde, and on a hit above slot 0 the text before the tab
        /// goes to column 8 and, through the ref argument, the rest goes to column 9.
        /// </summary>
        private void Update_UserDef_Notes(decimal[] curCstCde, string[] strNotesUserDef)
        {
            decimal curBgt = default(decimal);
            int idxPos = 0;
            string pstrNotesUserDefinedTemp = string.Empty;
            int idxUBound = curCstCde.GetUpperBound(0);

            for (int idx = 1; idx <= Grid1.Rows - 1; idx++)   // 4116*i changed to start at 1
            {
                curBgt = MBString.Str_Num_Val(Grid1.get_TextMatrix(idx, 1));
                idxPos = NumberUtilities.MBNumber.Sch_Num_Cur(1, curCstCde, curBgt, idxUBound);
                if (idxPos > 0)
                {
                    pstrNotesUserDefinedTemp = strNotesUserDef[idxPos];
                    Grid1.set_TextMatrix(idx, 8, MBString.Str_Nxt_Str(1, ref pstrNotesUserDefinedTemp, "\t"));
                    Grid1.set_TextMatrix(idx, 9, pstrNotesUserDefinedTemp);
                }
            }
        }

        private bool Has_Notes_Or_UserDef(int intLstRow)
        {
            // See if any notes or user fields exist, so we know whether to make a copy or not
            bool blnHasNotesOrUserDefined = false;

            // Returns at the first row between 1 and intLstRow that has text in column 8 or 9.
            for (int idx = 1; idx <= intLstRow; idx++)
            {
                if ((Grid1.get_TextMatrix(idx, 8).Length > 0 | Grid1.get_TextMatrix(idx, 9).Length > 0))
                {
                    blnHasNotesOrUserDefined = true;
                    break;
                }
            }

            return blnHasNotesOrUserDefined;
        }

        private void Build_Search_Replace_Arrays(int intLstRow, decimal[] curCstCde, string[] strNotesUserDef)
        {
            // Slot idx holds row idx's cost code, plus its column 8 and 9 texts joined by a tab,
            // which Update_UserDef_Notes splits again.
            for (int idx = 1; idx <= intLstRow; idx++)
            {
                curCstCde[idx] = MBString.Str_Num_Val(Grid1.get_TextMatrix(idx, 1));
                strNotesUserDef[idx] = Grid1.get_TextMatrix(idx, 8) + "\t" + Grid1.get_TextMatrix(idx, 9);
            }
        }

        private void Frm6_8_2_Shown(object sender, EventArgs e)
        {
            // After the form appears, this sets the layout and title, then handles a drill-down
            // from another window through GlobalConstants.DlgDrl. The value is cleared after use
            // so a later opening does not show the same job again.
            CompressTheForm();
            // Change title text above the minimum size.
            this.Text = FormManager.GetDynamicWindowTitle(formBasicCaption, this.Width, this.Font,
                this.ControlBox, this.MinimizeBox, this.MaximizeBox);

            //Check if form launched from another using GlobalConstants.DlgDrl
            if (MBString.Str_Num_Val(GlobalConstants.DlgDrl) > 0)
            {
                Dsp_Rcd(MBString.Str_Num_Val(GlobalConstants.DlgDrl));
                GlobalConstants.DlgDrl = "";
            }

            // Strange but needed.  Due to some weird reseizing behavior, the panel at the bottom of the window is resizeing from design width
            // whether this call is here or in the load.  Moving this to the end of the load (or at the end of the shown event fixes this problem)
            this.CompressTheForm();
        }

        private void Frm6_8_2_KeyDown(object sender, KeyEventArgs eventArgs)
        {
            // Space is blocked without a message in history or security mode; keys not handled
            // here go to the data-control hot-key processor.
            if (eventArgs.KeyCode == Keys.Space)
            {
                eventArgs.Handled = BlockKeyEntry(sender, (int)eventArgs.KeyCode, false);
            }
            if (!eventArgs.Handled)
            {
                FormManager.DataControlHotKeyProcessor(this, mbToolBar1, eventArgs, ref isDisplayingRecord);
            }
        }

        private void ImportantNotes_VisibleChanged(object sender, EventArgs e)
        {
            // When the notes popup closes while it had focus, focus moves on to the next control.
            if (!ImportantNotes.Visible && focusOnImportantNotes)
            {
                FormManager.Frm_Nxt_Tab(this);
            }
        }

        private void DisplayImportantNote(string existingNotes = "")
        {
            // Shows the important-notes popup for the notes text, and hides it when there are no
            // notes or GetImportantNotes returns nothing.
            if (String.IsNullOrEmpty(Text1[33].Text))
            {
                ImportantNotes.Visible = false;
                return;
            }

            String pstrTmp1 = ZalriRix.StringUtilities.MBString.GetImportantNotes(Text1[33].Text, existingNotes);
            if (!String.IsNullOrEmpty(pstrTmp1))
            {
                ImportantNotes.SetText(pstrTmp1);
            }
            else
            {
                ImportantNotes.Visible = false;
            }
        }

        private void cmd_Update_Click(object sender, EventArgs e)
        {
            // The button runs the same handler as the Update menu.
            Mnu_Update.PerformClick();
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // This runs before normal key handling. focusOnImportantNotes is recorded first for
            // ImportantNotes_VisibleChanged, and then Esc or Enter closes a visible notes popup
            // and is consumed.
            focusOnImportantNotes = (this.ActiveControl == this.ImportantNotes);

            if (ImportantNotes.Visible)
            {
                // Override Esc and Enter key to hide the Important Notes popup when it's active
                if (keyData == Keys.Escape || keyData == Keys.Enter)
                {
                    ImportantNotes.Visible = false;
                    return true;
                }
            }

            return base.ProcessCmdKey(ref msg, keyData);
        }

        private void Mnu_ViewRecordHistory_Click(object sender, EventArgs e)
        {
            // Shows the audit trail of the header plus every child table of hrscmp, filtered by
            // job and phase, in one sortable list.
            var recnum = MBString.Str_Num_Val(Text1[0].Text);
            var criteria = GetCriteria();
            List<AuditRecord> recordHistoryList = RecordHistory.GetCompleteHistoryForRecord("hrscmp", recnum); 
            
            var childTables = DataDefs.GetChildTables("hrscmp");
            foreach (var tableName in childTables)
            {
                recordHistoryList.AddRange(RecordHistory.GetCompleteHistoryForRecord(tableName, criteria));
            }

            RecordHistory.DisplayRecordHistory(new SortableBindingList<AuditRecord>(recordHistoryList),
                "History for Hours to Complete " + Text1[0].Text + ", Phase " + CmpCombo.Text, this);
        }

        private void Mnu_ViewFieldHistory_Click(object sender, EventArgs e)
        {
            // CheckOnClick has already flipped Checked when this runs. Turning history on switches
            // the security view off first, keeping the two modes apart.
            if (Mnu_ViewFieldHistory.Checked && IsShowingSecurity)
            {
                this.Mnu_ViewSecurity.PerformClick();
            }
            IsShowingFieldHistory = Mnu_ViewFieldHistory.Checked;

            SetFieldHistoryIndicators();
        }

        private void SetFieldHistoryIndicators()
        {
            // With history on, this loads header changes and grid-line changes for the job and
            // phase, ordered by cost code, then flags matching controls and cells. With history
            // off, it empties the grid list and clears the flags, while headerHistories stays
            // until the next record.
            Grid1.Redraw = false;

            if (IsShowingFieldHistory)
            {
                DateTime controlDateTime;
                headerHistories = RecordHistory.GetFieldChangesForRecord("hrscmp", MBString.Str_Num_Val(Text1[0].Text), out controlDateTime);
                var gridCriteria = GetCriteria();
                var orderField = "cstcde";
                gridHistories = RecordHistory.GetGridChangesForChildRecordsByKey("hrcpln", gridCriteria, orderField, controlDateTime.AddMinutes(1));    // Only show changes in grid if they occurred after the in-memory data was last loaded from the database
                FormManager.SetHistoryFlagForControls(this, headerHistories, Grid1, gridHistories, "hrcpln.cstcde");            
            }
            else
            {
                gridHistories = new List<FieldChange>();
                FormManager.ClearHistoryIndicatorsForControls(this);
            }

            Grid1.Redraw = true;
        }

        private void Frm6_8_2_KeyPress(object sender, KeyPressEventArgs eventArgs)
        {
            eventArgs.Handled = BlockKeyEntry(sender, (int)Keys.None, true);
        }

        private bool BlockKeyEntry(object sender, int KeyAscii, bool showMessage)
        {
            // Returns true to swallow the key. History mode blocks every key except in the job box
            // or F12 (123), and security mode does the same except in the job box or F7 (118);
            // with showMessage, the user may choose to leave the mode.
            if (IsShowingFieldHistory &&
                this.ActiveControl != Text1[0] && KeyAscii != 123)
            {
                if (showMessage)
                {
                    if (MBMessageBox.mbMsgBox(RecordHistory.InViewHistoryModeReminderMessageText, 4) == MBMessageBox.mbYes)
                    {
                        this.Mnu_ViewFieldHistory.PerformClick();
                    }
                }
                return true;
            }
            else if (IsShowingSecurity &&
                this.ActiveControl != Text1[0] && KeyAscii != 118)
            {
                var msg = "Reminder: Entry cannot be done while viewing security.\n\nDo you want to exit this mode and return to normal entry mode?";
                if (showMessage && MBMessageBox.mbMsgBox(msg, 4) == MBMessageBox.mbYes)
                {
                    this.Mnu_ViewSecurity.PerformClick();
                }
                return true;
            }
            return false;
        }
        
        private Dictionary<string, string> GetCriteria()
        {
            // Job and phase numbers as strings; used as the filter for child-table history.
            var recnum = MBString.Str_Num_Val(Text1[0].Text);
            var phase = MBString.Str_Num_Val(CmpCombo.Text);

            Dictionary<string, string> criteria = new Dictionary<string, string>();
            criteria.Add("recnum", recnum.ToString());
            criteria.Add("phsnum", phase.ToString());

            return criteria;
        }

        private void AddMenuItemHandlers(ToolStripMenuItem menuItem)
        {
            // The drop-down KeyDown handler is attached once, however many tagged leaf items
            // the drop-down holds.
            for (int i = 0; i < menuItem.DropDownItems.Count; i++)
            {
                // Items with their own drop-down are searched recursively. For example, tagged
                // Mnu_ClcCost and Mnu_Pct give the Calculate drop-down the handler, while tagged
                // Mnu_Update gives the Options drop-down its own.
                if (!(menuItem.DropDownItems[i] is ToolStripSeparator) && menuItem.DropDownItems[i] is ToolStripMenuItem)
                {
                    if (((ToolStripMenuItem)menuItem.DropDownItems[i]).DropDownItems.Count > 0)
                    {
                        AddMenuItemHandlers((ToolStripMenuItem)menuItem.DropDownItems[i]);
                    }
                    else if (menuItem.DropDownItems[i].Tag != null)
                    {
                        menuItem.DropDown.KeyDown -= DropDownItem_KeyDown;
                        menuItem.DropDown.KeyDown += DropDownItem_KeyDown;
                    }
                }
            }
        }

        private void RemoveMenuItemHandlers(ToolStripMenuItem menuItem)
        {
            // Walks the same items as AddMenuItemHandlers; removing a handler that is not attached
            // has no effect.
            for (int i = 0; i < menuItem.DropDownItems.Count; i++)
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
            // Only F7 matters here: the drop-down is passed to SetOptionSecurity, and its
            // indicator is refreshed when the security view is on.
            if (e.KeyCode != Keys.F7)
            {
                return;
            }
            ToolStripDropDownMenu dropDownMenu = (ToolStripDropDownMenu)sender;
            FormManager.SetOptionSecurity(dropDownMenu);
            if (IsShowingSecurity)
            {
                FormManager.UpdateSecurityIndicatorForMenuItem(this, dropDownMenu);
            }
        }

        private void Mnu_ViewSecurity_Click(object sender, EventArgs eventArgs)
        {
            // Turning the security view on switches the history view off first, then sets
            // indicators on the controls and the main menu; turning it off clears them.
            if (Mnu_ViewSecurity.Checked)
            {
                if (this.IsShowingFieldHistory)
                {
                    this.Mnu_ViewFieldHistory.PerformClick();
                }
                IsShowingSecurity = true;
                FormManager.SetSecurityIndicators(this, this.MainMenu1);
            }
            else
            {
                IsShowingSecurity = false;
                FormManager.ClearSecurityIndicators(this, this.MainMenu1);
            }
        }

        public static Frm6_8_2 DefInstance
        {
            get
            {
                // Creates a new default instance when none exists or the last one was disposed,
                // for example after the window was closed. m_InitializingDefInstance makes the
                // constructor register the new form, and the setter replaces the instance
                // directly.
                if (m_vb6FormDefInstance == null || m_vb6FormDefInstance.IsDisposed)
                {
                    m_InitializingDefInstance = true;
                    m_vb6FormDefInstance = new Frm6_8_2();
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
    }
}
