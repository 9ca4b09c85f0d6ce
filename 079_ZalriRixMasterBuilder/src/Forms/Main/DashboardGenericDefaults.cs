/*
 * Lets the user choose which jobs or departments a dashboard panel uses by default, and stores
 * that choice in table DSHDFT through MiddleMan.IsUpdatedRecord, matching dftref to
 * DashboardDefaultGUID. Load reads the saved default string and reshapes the layout for
 * department, pick-limit or summary panels according to DashboardPanelType. It then restores the
 * radio choice, supervisor, phases, title and checked list items. The radio, combo and list
 * handlers reload List1 through LoadJobList and keep _SelectedJobs and btnModifyList in step with
 * the checks. OK validates with SelectionVerified, encodes the choice as type, criteria and title,
 * and writes it in a transaction before closing.
 */
using Sage.Diagnostics;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.Properties;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.StringUtilities;
using ZalriRix.DataAccess;
using ZalriRix.Messaging;
using ZalriRix.MasterBuilder.UserMessages;
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using NorveTor.SQL.Exceptions;

namespace ZalriRix.MasterBuilder.Forms.Main
{
    /// <summary>
    /// Single dialog class; DashboardPanelType and DashboardDefaultGUID are both read during Load,
    /// so callers set them before showing the form.
    /// </summary>
    internal class DashboardGenericDefaults : VbxForm
    {
        /// <summary>
        /// Drives every Is...TypePanel check and therefore the whole layout and save format;
        /// nothing in this class assigns it.
        /// </summary>
        public eDashboardPanelType DashboardPanelType;

        /// <summary>
        /// Slots 0 and 1 stay null; only indices 2 to 4 are filled, so that Array.IndexOf(Text1,
        /// sender) yields the JobSelectionControlArray value of the box that raised an event.
        /// </summary>
        public VbxTextBox[] Text1 = new VbxTextBox[5];
        /// <summary>
        /// Values are array indices into Text1: 2 is the panel title box, 3 the low phase box and 4
        /// the high phase box.
        /// </summary>
        private enum JobSelectionControlArray { iPanelTitle = 2, iPhase = 3, iHighPhase = 4 }
        /// <summary>
        /// Key of the DSHDFT row that Load reads and OK updates; it is used as the dftref
        /// criterion.
        /// </summary>
        public string DashboardDefaultGUID = string.Empty;
        /// <summary>
        /// Criteria part of the saved default, taken from the second tab-separated field in Load.
        /// LoadJobList matches job numbers against it, and the pick-limit cases consume
        /// '¥'-separated pieces from its front.
        /// </summary>
        private string _defaultCriteria = string.Empty;
        /// <summary>
        /// Job numbers as strings. Rebuilt from the checks in List1_SelectedIndexChanged and added
        /// to while saved jobs load; LoadJobList and SetSelectedJobs use it to keep checks across
        /// list reloads.
        /// </summary>
        private List<string> _SelectedJobs = new List<string>();
        /// <summary>
        /// Label text for the supervisor field, used in radio captions and in the
        /// missing-supervisor message.
        /// </summary>
        private string _JobSupervisorFieldDescription = string.Empty;
        /// <summary>
        /// Caption captured at the start of Load; Shown builds the window title from it.
        /// </summary>
        private string formBasicCaption = string.Empty;

        private void InitializeText1()
        {
            Text1[2] = _Text1_2;
            Text1[3] = _Text1_3;
            Text1[4] = _Text1_4;
        }

        /// <summary>
        /// Passed by ref to the FormManager text and lookup helpers, which keep their change state
        /// in it.
        /// </summary>
        private int Changes;
        /// <summary>
        /// Set to 0 by the key and enter handlers; Text1_Leave treats -1 as a request to skip one
        /// leave check and resets it to 0.
        /// </summary>
        private int LstFcs;
        /// <summary>
        /// True while Load restores saved defaults, so LoadJobList matches against _defaultCriteria
        /// instead of _SelectedJobs; Load clears it at the end, except on the department path,
        /// which returns early.
        /// </summary>
        private bool _UseDefaultSelection;
        /// <summary>
        /// Tracks whether the current list had no checks, so List1_SelectedIndexChanged resets the
        /// button caption only on the first check after an empty state.
        /// </summary>
        private bool _NoItemsSelected;
        /// <summary>
        /// Employee number of the current user when that user supervises at least one job,
        /// otherwise 0. A non-zero value swaps the supervisor combo for the My jobs radio and
        /// supplies the supervisor filter in LoadJobList.
        /// </summary>
        private decimal _UserListEmployeeOnJob;
        /// <summary>
        /// True when the last LoadJobList call listed only selected jobs; it decides whether an
        /// empty selection still shows the Show All Jobs button.
        /// </summary>
        private bool _IsSelectedOnlyJobList;

        /// <summary>
        /// Set by FormClosing so Text1_Leave skips its field check while the form is closing.
        /// </summary>
        private bool closing = false;

        #region DefInstance
        /// <summary> 
        /// Property used to get the default instance of a form
        /// </summary>
        public static DashboardGenericDefaults DefInstance
        {
            // Creates a fresh default instance when none exists or the last one was disposed, so
            // callers never get a disposed form back.
            get
            {
                if (m_vb6FormDefInstance == null || m_vb6FormDefInstance.IsDisposed)
                {
                    // The flag tells the constructor to register itself as the default instance
                    // while this getter builds it.
                    m_InitializingDefInstance = true;
                    m_vb6FormDefInstance = new DashboardGenericDefaults();
                    m_InitializingDefInstance = false;
                    // Marks the instance as the default one for the base form class.
                    m_vb6FormDefInstance.mHasDefInstance = true;
                }
                return m_vb6FormDefInstance;
            }
            set
            {
                // Lets callers replace or clear the shared instance; setting null makes the next
                // get create a new form.
                m_vb6FormDefInstance = value;
            }
        }
        /// <summary>
        /// Shared default instance; it is static, so it persists across uses of the dialog until it
        /// is disposed or replaced.
        /// </summary>
        private static DashboardGenericDefaults m_vb6FormDefInstance;
        /// <summary>
        /// Only true during the getter's constructor call.
        /// </summary>
        private static bool m_InitializingDefInstance;
        #endregion

        #region Upgrade Support
        #region New

        /// <summary>
        /// Registers itself as the default instance only when no default exists yet, either because
        /// DefInstance is building it or because this form type is the assembly's entry point.
        /// </summary>
        public DashboardGenericDefaults()
            : base()
        {
            // An existing default instance is left untouched; later instances are plain extra
            // forms.
            if (m_vb6FormDefInstance == null)
            {
                if (m_InitializingDefInstance)
                {
                    m_vb6FormDefInstance = this;
                }
                else
                {
                    // EntryPoint can be null, for example in a library assembly, so a failure here
                    // is logged and the constructor carries on.
                    try
                    {
                        //For the start-up form, the first instance created is the default instance.
                        if (System.Reflection.Assembly.GetExecutingAssembly().EntryPoint.DeclaringType == this.GetType())
                        {
                            m_vb6FormDefInstance = this;
                        }
                    }
                    catch (Exception ex)
                    {
                        Log.Exception(ex, "", "");
                    }
                }
            }
            //This call is required by the Windows Form Designer.
            InitializeComponent();
            // Must follow InitializeComponent, because the text box fields it copies into Text1
            // are only created there.
            InitializeText1();
        }
        #endregion
        /// <summary>
        /// Releases the designer container's components, such as ToolTip1, before the base form
        /// disposes its controls.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode]
        protected override void Dispose(bool Disposing)
        {
            if (Disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(Disposing);
        }
        #endregion

        #region Windows Form Designer generated code
        private System.ComponentModel.IContainer components;
        public System.Windows.Forms.ToolTip ToolTip1;
        public System.Windows.Forms.Button cmd_Cancel;
        public System.Windows.Forms.Button cmd_OK;
        public VbxPanel Frame1;
        public CheckedListBox List1;
        private ZalriRix.MasterBuilder.CodePort.Controls.DoubleBufferPanel doubleBufferPanel1;
        private System.Windows.Forms.RadioButton rdbSelectedFromList;
        private System.Windows.Forms.RadioButton rdbJobsForManager;
        private System.Windows.Forms.RadioButton rdbAll;
        public System.Windows.Forms.StatusStrip StatusBar1;
        private System.Windows.Forms.ToolStripStatusLabel StatuBar1;
        public System.Windows.Forms.Button btnModifyList;
        public System.Windows.Forms.Label lblListName;
        public VbxTextBox _Text1_2;
        private System.Windows.Forms.Button ShtCut;
        private VbxComboBox cmbPrjMgr;
        public System.Windows.Forms.Label lblPickSix;
        private System.Windows.Forms.Label lblPhase;
        private VbxTextBox _Text1_3;
        private VbxTextBox _Text1_4;
        public System.Windows.Forms.Button Btn_Wnd1;
        public System.Windows.Forms.Button Btn_Wnd2;

        private System.Windows.Forms.RadioButton rdoMyJobs;
        public System.Windows.Forms.Button btn_Help;

        /// <summary>
        /// Besides building the controls, this wires every event handler in the class, including
        /// the form's Load, Shown, FormClosing and KeyPress events.
        /// </summary>
        [System.Diagnostics.DebuggerStepThrough]
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ZalriRix.MasterBuilder.Forms.Main.DashboardGenericDefaults));
            System.Drawing.StringFormat stringFormat2 = new System.Drawing.StringFormat();
            this.ToolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.ShtCut = new System.Windows.Forms.Button();
            this.Btn_Wnd1 = new System.Windows.Forms.Button();
            this.Btn_Wnd2 = new System.Windows.Forms.Button();
            this.Frame1 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxPanel();
            this.btn_Help = new System.Windows.Forms.Button();
            this.cmd_Cancel = new System.Windows.Forms.Button();
            this.cmd_OK = new System.Windows.Forms.Button();
            this.List1 = new System.Windows.Forms.CheckedListBox();
            this.doubleBufferPanel1 = new ZalriRix.MasterBuilder.CodePort.Controls.DoubleBufferPanel(this.components);
            this.rdoMyJobs = new System.Windows.Forms.RadioButton();
            this._Text1_3 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Text1_4 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this.lblPhase = new System.Windows.Forms.Label();
            this.lblPickSix = new System.Windows.Forms.Label();
            this.cmbPrjMgr = new ZalriRix.MasterBuilder.CodePort.Controls.VbxComboBox();
            this.lblListName = new System.Windows.Forms.Label();
            this._Text1_2 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this.rdbAll = new System.Windows.Forms.RadioButton();
            this.rdbJobsForManager = new System.Windows.Forms.RadioButton();
            this.rdbSelectedFromList = new System.Windows.Forms.RadioButton();
            this.btnModifyList = new System.Windows.Forms.Button();
            this.StatusBar1 = new System.Windows.Forms.StatusStrip();
            this.StatuBar1 = new System.Windows.Forms.ToolStripStatusLabel();
            this.Frame1.SuspendLayout();
            this.doubleBufferPanel1.SuspendLayout();
            this.StatusBar1.SuspendLayout();
            this.SuspendLayout();
            // 
            // ShtCut
            // 
            this.ShtCut.BackColor = System.Drawing.SystemColors.Control;
            this.ShtCut.Cursor = System.Windows.Forms.Cursors.Default;
            this.ShtCut.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
            this.ShtCut.FlatAppearance.BorderSize = 0;
            this.ShtCut.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.MenuBar;
            this.ShtCut.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.MenuBar;
            this.ShtCut.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.ShtCut.ForeColor = System.Drawing.SystemColors.ControlText;
            this.ShtCut.Image = ZalriRix.MasterBuilder.Properties.Resources.Shortcut;
            this.ShtCut.Location = new System.Drawing.Point(383, 45);
            this.ShtCut.Name = "ShtCut";
            this.ShtCut.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.ShtCut.Size = new System.Drawing.Size(20, 23);
            this.ShtCut.TabIndex = 128;
            this.ShtCut.TabStop = false;
            this.ToolTip1.SetToolTip(this.ShtCut, "View/Add job records");
            this.ShtCut.UseVisualStyleBackColor = false;
            this.ShtCut.Click += new System.EventHandler(this.ShtCut_Click);
            // 
            // Btn_Wnd1
            // 
            this.Btn_Wnd1.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
            this.Btn_Wnd1.BackColor = System.Drawing.SystemColors.Control;
            this.Btn_Wnd1.Cursor = System.Windows.Forms.Cursors.Default;
            this.Btn_Wnd1.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
            this.Btn_Wnd1.FlatAppearance.BorderSize = 0;
            this.Btn_Wnd1.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.MenuBar;
            this.Btn_Wnd1.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.MenuBar;
            this.Btn_Wnd1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.Btn_Wnd1.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Btn_Wnd1.Image = ((System.Drawing.Image)(resources.GetObject("Btn_Wnd1.Image")));
            this.Btn_Wnd1.Location = new System.Drawing.Point(254, 357);
            this.Btn_Wnd1.Name = "Btn_Wnd1";
            this.Btn_Wnd1.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.Btn_Wnd1.Size = new System.Drawing.Size(20, 23);
            this.Btn_Wnd1.TabIndex = 134;
            this.Btn_Wnd1.TabStop = false;
            this.ToolTip1.SetToolTip(this.Btn_Wnd1, "Display lookup window");
            this.Btn_Wnd1.UseVisualStyleBackColor = false;
            this.Btn_Wnd1.Visible = false;
            this.Btn_Wnd1.Click += new System.EventHandler(this.Btn_Wnd1_Click);
            // 
            // Btn_Wnd2
            // 
            this.Btn_Wnd2.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
            this.Btn_Wnd2.BackColor = System.Drawing.SystemColors.Control;
            this.Btn_Wnd2.Cursor = System.Windows.Forms.Cursors.Default;
            this.Btn_Wnd2.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
            this.Btn_Wnd2.FlatAppearance.BorderSize = 0;
            this.Btn_Wnd2.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.MenuBar;
            this.Btn_Wnd2.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.MenuBar;
            this.Btn_Wnd2.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.Btn_Wnd2.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Btn_Wnd2.Image = ((System.Drawing.Image)(resources.GetObject("Btn_Wnd2.Image")));
            this.Btn_Wnd2.Location = new System.Drawing.Point(383, 357);
            this.Btn_Wnd2.Name = "Btn_Wnd2";
            this.Btn_Wnd2.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.Btn_Wnd2.Size = new System.Drawing.Size(20, 23);
            this.Btn_Wnd2.TabIndex = 133;
            this.Btn_Wnd2.TabStop = false;
            this.ToolTip1.SetToolTip(this.Btn_Wnd2, "Display lookup window");
            this.Btn_Wnd2.UseVisualStyleBackColor = false;
            this.Btn_Wnd2.Visible = false;
            this.Btn_Wnd2.Click += new System.EventHandler(this.Btn_Wnd2_Click);
            // 
            // Frame1
            // 
            this.Frame1.BackColor = System.Drawing.SystemColors.Control;
            this.Frame1.Controls.Add(this.btn_Help);
            this.Frame1.Controls.Add(this.cmd_Cancel);
            this.Frame1.Controls.Add(this.cmd_OK);
            this.Frame1.CurrentX = 0;
            this.Frame1.CurrentY = 0;
            this.Frame1.Cursor = System.Windows.Forms.Cursors.Default;
            this.Frame1.DataField = "";
            this.Frame1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.Frame1.DrawMode = 0;
            this.Frame1.DrawStyle = 0;
            this.Frame1.DrawWidth = 1;
            this.Frame1.FillColor = System.Drawing.SystemColors.ControlText;
            this.Frame1.FillStyle = 0;
            this.Frame1.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Frame1.Location = new System.Drawing.Point(0, 402);
            this.Frame1.MouseIcon = null;
            this.Frame1.Name = "Frame1";
            this.Frame1.PaintBackground = true;
            this.Frame1.Redraw = true;
            this.Frame1.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.Frame1.Size = new System.Drawing.Size(433, 40);
            this.Frame1.TabIndex = 5;
            stringFormat2.Alignment = System.Drawing.StringAlignment.Near;
            stringFormat2.FormatFlags = ((System.Drawing.StringFormatFlags.FitBlackBox | System.Drawing.StringFormatFlags.LineLimit) | System.Drawing.StringFormatFlags.NoClip);
            stringFormat2.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.None;
            stringFormat2.LineAlignment = System.Drawing.StringAlignment.Near;
            stringFormat2.Trimming = System.Drawing.StringTrimming.None;
            this.Frame1.TextWidthStringFormat = stringFormat2;
            // 
            // btn_Help
            // 
            this.btn_Help.BackColor = System.Drawing.SystemColors.Control;
            this.btn_Help.Cursor = System.Windows.Forms.Cursors.Default;
            this.btn_Help.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btn_Help.Location = new System.Drawing.Point(12, 3);
            this.btn_Help.Name = "btn_Help";
            this.btn_Help.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.btn_Help.Size = new System.Drawing.Size(80, 25);
            this.btn_Help.TabIndex = 8;
            this.btn_Help.TabStop = false;
            this.btn_Help.Text = "Help";
            this.btn_Help.UseVisualStyleBackColor = true;
            this.btn_Help.Click += new System.EventHandler(this.btn_Help_Click);
            // 
            // cmd_Cancel
            // 
            this.cmd_Cancel.BackColor = System.Drawing.SystemColors.Control;
            this.cmd_Cancel.Cursor = System.Windows.Forms.Cursors.Default;
            this.cmd_Cancel.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cmd_Cancel.Location = new System.Drawing.Point(341, 3);
            this.cmd_Cancel.Name = "cmd_Cancel";
            this.cmd_Cancel.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.cmd_Cancel.Size = new System.Drawing.Size(80, 25);
            this.cmd_Cancel.TabIndex = 7;
            this.cmd_Cancel.Text = "Cancel";
            this.cmd_Cancel.UseVisualStyleBackColor = true;
            this.cmd_Cancel.Click += new System.EventHandler(this.cmd_Cancel_Click);
            // 
            // cmd_OK
            // 
            this.cmd_OK.BackColor = System.Drawing.SystemColors.Control;
            this.cmd_OK.Cursor = System.Windows.Forms.Cursors.Default;
            this.cmd_OK.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cmd_OK.Location = new System.Drawing.Point(257, 3);
            this.cmd_OK.Name = "cmd_OK";
            this.cmd_OK.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.cmd_OK.Size = new System.Drawing.Size(80, 25);
            this.cmd_OK.TabIndex = 6;
            this.cmd_OK.Text = "OK";
            this.cmd_OK.UseVisualStyleBackColor = true;
            this.cmd_OK.Click += new System.EventHandler(this.cmd_OK_Click);
            // 
            // List1
            // 
            this.List1.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right);
            this.List1.BackColor = System.Drawing.SystemColors.Window;
            this.List1.CheckOnClick = true;
            this.List1.Cursor = System.Windows.Forms.Cursors.Default;
            this.List1.Enabled = false;
            this.List1.ForeColor = System.Drawing.SystemColors.WindowText;
            this.List1.IntegralHeight = false;
            this.List1.Location = new System.Drawing.Point(25, 129);
            this.List1.Name = "List1";
            this.List1.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.List1.Size = new System.Drawing.Size(358, 184);
            this.List1.TabIndex = 2;
            this.List1.SelectedIndexChanged += new System.EventHandler(this.List1_SelectedIndexChanged);
            // 
            // doubleBufferPanel1
            // 
            this.doubleBufferPanel1.Controls.Add(this.rdoMyJobs);
            this.doubleBufferPanel1.Controls.Add(this._Text1_3);
            this.doubleBufferPanel1.Controls.Add(this.Btn_Wnd1);
            this.doubleBufferPanel1.Controls.Add(this._Text1_4);
            this.doubleBufferPanel1.Controls.Add(this.Btn_Wnd2);
            this.doubleBufferPanel1.Controls.Add(this.lblPhase);
            this.doubleBufferPanel1.Controls.Add(this.lblPickSix);
            this.doubleBufferPanel1.Controls.Add(this.ShtCut);
            this.doubleBufferPanel1.Controls.Add(this.cmbPrjMgr);
            this.doubleBufferPanel1.Controls.Add(this.lblListName);
            this.doubleBufferPanel1.Controls.Add(this._Text1_2);
            this.doubleBufferPanel1.Controls.Add(this.rdbAll);
            this.doubleBufferPanel1.Controls.Add(this.rdbJobsForManager);
            this.doubleBufferPanel1.Controls.Add(this.rdbSelectedFromList);
            this.doubleBufferPanel1.Controls.Add(this.btnModifyList);
            this.doubleBufferPanel1.Controls.Add(this.List1);
            this.doubleBufferPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.doubleBufferPanel1.Location = new System.Drawing.Point(0, 0);
            this.doubleBufferPanel1.Name = "doubleBufferPanel1";
            this.doubleBufferPanel1.Size = new System.Drawing.Size(433, 402);
            this.doubleBufferPanel1.TabIndex = 5;
            // 
            // rdoMyJobs
            // 
            this.rdoMyJobs.AutoSize = true;
            this.rdoMyJobs.ForeColor = System.Drawing.SystemColors.WindowText;
            this.rdoMyJobs.Location = new System.Drawing.Point(194, 24);
            this.rdoMyJobs.Name = "rdoMyJobs";
            this.rdoMyJobs.Size = new System.Drawing.Size(67, 19);
            this.rdoMyJobs.TabIndex = 135;
            this.rdoMyJobs.Text = "My jobs";
            this.rdoMyJobs.UseVisualStyleBackColor = true;
            this.rdoMyJobs.Visible = false;
            this.rdoMyJobs.CheckedChanged += new System.EventHandler(this.rdoMyJobs_CheckedChanged);
            // 
            // _Text1_3
            // 
            this._Text1_3.AcceptsReturn = true;
            this._Text1_3.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
            this._Text1_3.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_3.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_3.DataChanged = false;
            this._Text1_3.DataField = "mscfld.tmphlw";
            this._Text1_3.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_3.HasChangeHistory = false;
            this._Text1_3.HideCaret = false;
            this._Text1_3.IsGridTextBox = false;
            this._Text1_3.KillF7Default = false;
            this._Text1_3.Location = new System.Drawing.Point(154, 357);
            this._Text1_3.MaxLength = 0;
            this._Text1_3.Name = "_Text1_3";
            this._Text1_3.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_3.SelectTextOnEnter = true;
            this._Text1_3.Size = new System.Drawing.Size(100, 23);
            this._Text1_3.SuppressMessages = false;
            this._Text1_3.SuppressSelectOnFocus = false;
            this._Text1_3.TabIndex = 4;
            this._Text1_3.Tag = "ND";
            this._Text1_3.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_3.Visible = false;
            this._Text1_3.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_3.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_3.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_3.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // _Text1_4
            // 
            this._Text1_4.AcceptsReturn = true;
            this._Text1_4.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
            this._Text1_4.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_4.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_4.DataChanged = false;
            this._Text1_4.DataField = "mscfld.tmphhg";
            this._Text1_4.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_4.HasChangeHistory = false;
            this._Text1_4.HideCaret = false;
            this._Text1_4.IsGridTextBox = false;
            this._Text1_4.KillF7Default = false;
            this._Text1_4.Location = new System.Drawing.Point(283, 357);
            this._Text1_4.MaxLength = 0;
            this._Text1_4.Name = "_Text1_4";
            this._Text1_4.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_4.SelectTextOnEnter = true;
            this._Text1_4.Size = new System.Drawing.Size(100, 23);
            this._Text1_4.SuppressMessages = false;
            this._Text1_4.SuppressSelectOnFocus = false;
            this._Text1_4.TabIndex = 5;
            this._Text1_4.Tag = "ND";
            this._Text1_4.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_4.Visible = false;
            this._Text1_4.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_4.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_4.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_4.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // lblPhase
            // 
            this.lblPhase.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
            this.lblPhase.AutoSize = true;
            this.lblPhase.BackColor = System.Drawing.SystemColors.Control;
            this.lblPhase.Cursor = System.Windows.Forms.Cursors.Default;
            this.lblPhase.ForeColor = System.Drawing.SystemColors.WindowText;
            this.lblPhase.Location = new System.Drawing.Point(107, 360);
            this.lblPhase.Name = "lblPhase";
            this.lblPhase.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.lblPhase.Size = new System.Drawing.Size(45, 15);
            this.lblPhase.TabIndex = 130;
            this.lblPhase.Text = "Phase#";
            this.lblPhase.TextAlign = System.Drawing.ContentAlignment.TopRight;
            this.lblPhase.Visible = false;
            // 
            // lblPickSix
            // 
            this.lblPickSix.AutoSize = true;
            this.lblPickSix.BackColor = System.Drawing.SystemColors.Control;
            this.lblPickSix.Cursor = System.Windows.Forms.Cursors.Default;
            this.lblPickSix.ForeColor = System.Drawing.SystemColors.WindowText;
            this.lblPickSix.Location = new System.Drawing.Point(22, 109);
            this.lblPickSix.Name = "lblPickSix";
            this.lblPickSix.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.lblPickSix.Size = new System.Drawing.Size(113, 15);
            this.lblPickSix.TabIndex = 129;
            this.lblPickSix.Text = "Select up to six jobs:";
            this.lblPickSix.Visible = false;
            // 
            // cmbPrjMgr
            // 
            this.cmbPrjMgr.BackColor = System.Drawing.SystemColors.Window;
            this.cmbPrjMgr.Cursor = System.Windows.Forms.Cursors.Default;
            this.cmbPrjMgr.DataChanged = false;
            this.cmbPrjMgr.DataField = "mscfld.prjmgr";
            this.cmbPrjMgr.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbPrjMgr.ForeColor = System.Drawing.SystemColors.WindowText;
            this.cmbPrjMgr.HasChangeHistory = false;
            this.cmbPrjMgr.Location = new System.Drawing.Point(193, 46);
            this.cmbPrjMgr.Name = "cmbPrjMgr";
            this.cmbPrjMgr.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.cmbPrjMgr.Size = new System.Drawing.Size(190, 23);
            this.cmbPrjMgr.TabIndex = 1;
            this.cmbPrjMgr.Tag = "";
            this.cmbPrjMgr.SelectedIndexChanged += new System.EventHandler(this.cmbPrjMgr_SelectedIndexChanged);
            this.cmbPrjMgr.KeyDown += new System.Windows.Forms.KeyEventHandler(this.cmbPrjMgr_KeyDown);
            this.cmbPrjMgr.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.cmbPrjMgr_KeyPress);
            // 
            // lblListName
            // 
            this.lblListName.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
            this.lblListName.AutoSize = true;
            this.lblListName.BackColor = System.Drawing.SystemColors.Control;
            this.lblListName.Cursor = System.Windows.Forms.Cursors.Default;
            this.lblListName.Enabled = false;
            this.lblListName.ForeColor = System.Drawing.SystemColors.WindowText;
            this.lblListName.Location = new System.Drawing.Point(52, 333);
            this.lblListName.Name = "lblListName";
            this.lblListName.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.lblListName.Size = new System.Drawing.Size(99, 15);
            this.lblListName.TabIndex = 17;
            this.lblListName.Text = "Selected jobs title";
            this.lblListName.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // _Text1_2
            // 
            this._Text1_2.AcceptsReturn = true;
            this._Text1_2.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
            this._Text1_2.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_2.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_2.DataChanged = true;
            this._Text1_2.DataField = "dshdft.dftnme";
            this._Text1_2.Enabled = false;
            this._Text1_2.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_2.HasChangeHistory = false;
            this._Text1_2.HideCaret = false;
            this._Text1_2.IsGridTextBox = false;
            this._Text1_2.KillF7Default = false;
            this._Text1_2.Location = new System.Drawing.Point(154, 330);
            this._Text1_2.MaxLength = 0;
            this._Text1_2.Name = "_Text1_2";
            this._Text1_2.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_2.SelectTextOnEnter = true;
            this._Text1_2.Size = new System.Drawing.Size(229, 23);
            this._Text1_2.SuppressMessages = false;
            this._Text1_2.SuppressSelectOnFocus = false;
            this._Text1_2.TabIndex = 3;
            this._Text1_2.Tag = " ";
            this._Text1_2.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_2.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_2.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_2.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_2.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // rdbAll
            // 
            this.rdbAll.AutoSize = true;
            this.rdbAll.Checked = true;
            this.rdbAll.ForeColor = System.Drawing.SystemColors.WindowText;
            this.rdbAll.Location = new System.Drawing.Point(28, 24);
            this.rdbAll.Name = "rdbAll";
            this.rdbAll.Size = new System.Drawing.Size(64, 19);
            this.rdbAll.TabIndex = 0;
            this.rdbAll.TabStop = true;
            this.rdbAll.Text = "All jobs";
            this.rdbAll.UseVisualStyleBackColor = true;
            // 
            // rdbJobsForManager
            // 
            this.rdbJobsForManager.AutoSize = true;
            this.rdbJobsForManager.ForeColor = System.Drawing.SystemColors.WindowText;
            this.rdbJobsForManager.Location = new System.Drawing.Point(28, 47);
            this.rdbJobsForManager.Name = "rdbJobsForManager";
            this.rdbJobsForManager.Size = new System.Drawing.Size(159, 19);
            this.rdbJobsForManager.TabIndex = 1;
            this.rdbJobsForManager.Text = "All jobs for job supervisor";
            this.rdbJobsForManager.UseVisualStyleBackColor = true;
            this.rdbJobsForManager.CheckedChanged += new System.EventHandler(this.rdbJobsForManager_CheckedChanged);
            // 
            // rdbSelectedFromList
            // 
            this.rdbSelectedFromList.AutoSize = true;
            this.rdbSelectedFromList.ForeColor = System.Drawing.SystemColors.WindowText;
            this.rdbSelectedFromList.Location = new System.Drawing.Point(28, 70);
            this.rdbSelectedFromList.Name = "rdbSelectedFromList";
            this.rdbSelectedFromList.Size = new System.Drawing.Size(97, 19);
            this.rdbSelectedFromList.TabIndex = 2;
            this.rdbSelectedFromList.Text = "Selected jobs ";
            this.rdbSelectedFromList.UseVisualStyleBackColor = true;
            this.rdbSelectedFromList.CheckedChanged += new System.EventHandler(this.rdbJobsFromList_CheckedChanged);
            // 
            // btnModifyList
            // 
            this.btnModifyList.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
            this.btnModifyList.BackColor = System.Drawing.SystemColors.Control;
            this.btnModifyList.Cursor = System.Windows.Forms.Cursors.Default;
            this.btnModifyList.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnModifyList.Location = new System.Drawing.Point(255, 99);
            this.btnModifyList.Name = "btnModifyList";
            this.btnModifyList.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.btnModifyList.Size = new System.Drawing.Size(129, 25);
            this.btnModifyList.TabIndex = 5;
            this.btnModifyList.Text = "Show Selected Only";
            this.btnModifyList.UseVisualStyleBackColor = true;
            this.btnModifyList.Visible = false;
            this.btnModifyList.Click += new System.EventHandler(this.btnModifyList_Click);
            // 
            // StatusBar1
            // 
            this.StatusBar1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.StatuBar1});
            this.StatusBar1.Location = new System.Drawing.Point(0, 322);
            this.StatusBar1.Name = "StatusBar1";
            this.StatusBar1.Size = new System.Drawing.Size(368, 22);
            this.StatusBar1.SizingGrip = false;
            this.StatusBar1.TabIndex = 55;
            this.StatusBar1.Visible = false;
            // 
            // StatuBar1
            // 
            this.StatuBar1.Name = "StatuBar1";
            this.StatuBar1.Size = new System.Drawing.Size(353, 17);
            this.StatuBar1.Spring = true;
            this.StatuBar1.Text = "toolStripStatusLabel1";
            this.StatuBar1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // DashboardGenericDefaults
            // 
            this.BackColor = System.Drawing.SystemColors.Control;
            this.ClientSize = new System.Drawing.Size(433, 442);
            this.Controls.Add(this.doubleBufferPanel1);
            this.Controls.Add(this.Frame1);
            this.Controls.Add(this.StatusBar1);
            this.Cursor = System.Windows.Forms.Cursors.Default;
            this.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.HelpContextID = 7521;
            this.Icon = ZalriRix.MasterBuilder.Properties.Resources.ProductIcon;
            this.Location = new System.Drawing.Point(15, 41);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DashboardGenericDefaults";
            this.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Edit Job Selection";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.DashboardGenericDefaults_FormClosing);
            this.Load += new System.EventHandler(this.DashboardGenericDefault_Load);
            this.Shown += new System.EventHandler(this.DashboardGenericDefaults_Shown);
            this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.DashboardGenericDefault_KeyPress);
            this.Frame1.ResumeLayout(false);
            this.doubleBufferPanel1.ResumeLayout(false);
            this.doubleBufferPanel1.PerformLayout();
            this.StatusBar1.ResumeLayout(false);
            this.StatusBar1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        /// <summary>
        /// Closes without saving anything; Escape on the form and Mnu_Exit_Click both route here.
        /// </summary>
        private void cmd_Cancel_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            //This will close the form and release the memory associated with it so
            //any global variables should be saved before this.
            this.Close();
        }

        /// <summary>
        /// Save path: validate, map the radio state and panel type to an
        /// eDashboardPanelDefaultType, encode criteria and title, update the DSHDFT row, then
        /// close. The form stays open when validation fails or any exception occurs.
        /// </summary>
        private void cmd_OK_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            // SelectionVerified uses this connection for its phase lookups, and the update
            // transaction is begun on it.
            using (NorveTor.SQL.Connection connection = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
            {
                StringBuilder strSelectedItems = new StringBuilder();
                strSelectedItems.Append(string.Empty);

                // SelectionVerified sets this to 1 for list-based selections (every pick-limit
                // panel lands here), 2 for a supervisor selection and 3 otherwise.
                int selectedRadioButton = 0;

                // On failure SelectionVerified has already shown its message, so this just returns
                // and leaves the form open.
                if (!SelectionVerified(connection, ref selectedRadioButton, ref strSelectedItems))
                {
                    return;
                }

                try
                {
                    // Slots 1 to 4 are used; slot 0 stays unused.
                    string[] dftflds = new string[5];

                    //Set panel id...
                    dftflds[1] = DashboardDefaultGUID;

                    eDashboardPanelDefaultType defaultSel = eDashboardPanelDefaultType.Unknown;
                    // The panel-type checks are disjoint, so within a case at most one assignment
                    // applies. A case that matches no panel type leaves defaultSel as Unknown.
                    switch (selectedRadioButton)
                    {
                        // Pick-limit panels hide rdbSelectedFromList, so their radio state is
                        // re-read here to pick among the List... variants.
                        case 1:
                            if (IsDepartmentTypePanel())
                            {
                                defaultSel = eDashboardPanelDefaultType.SelectedDepartments;
                            }
                            if (IsCombineSelectedJobsTypePanel())
                            {
                                defaultSel = eDashboardPanelDefaultType.SelectedJobs;
                            }
                            if (IsPickLimitTypePanel())
                            {
                                if (rdbAll.Checked)
                                {
                                    defaultSel = eDashboardPanelDefaultType.ListAllJobs;
                                }
                                else if (rdoMyJobs.Checked)
                                {
                                    defaultSel = eDashboardPanelDefaultType.ListMyJobs;
                                }
                                else
                                {
                                    defaultSel = eDashboardPanelDefaultType.ListJobsForProjectManager;
                                }
                            }

                            break;
                        // Only reachable when rdbJobsForManager is checked on a non-pick-limit
                        // panel.
                        case 2:
                            defaultSel = eDashboardPanelDefaultType.JobsForProjectManager;
                            break;
                        // Department panels save AllDepartments; the combined-jobs panel saves
                        // MyJobs or AllJobs from its radios.
                        case 3:
                            if (IsDepartmentTypePanel())
                            {
                                defaultSel = eDashboardPanelDefaultType.AllDepartments;
                            }
                            if (IsCombineSelectedJobsTypePanel())
                            {
                                if (rdoMyJobs.Checked)
                                {
                                    defaultSel = eDashboardPanelDefaultType.MyJobs;
                                }
                                else
                                {
                                    defaultSel = eDashboardPanelDefaultType.AllJobs;
                                }
                            }
                            break;
                    }
                    // Stored as the enum's integer; Load converts it back with Str_Num_Val and a
                    // cast, so enum values must stay stable.
                    dftflds[2] = ((int)defaultSel).ToString();
                    dftflds[3] = "";
                    // The supervisor number prefixes the criteria. For example, a combo entry
                    // beginning with 7 gives "7" before any '¥' parts are appended.
                    if (defaultSel == eDashboardPanelDefaultType.JobsForProjectManager
                        || defaultSel == eDashboardPanelDefaultType.ListJobsForProjectManager)
                    {
                        dftflds[3] = MBString.Str_Num_Val(cmbPrjMgr.Text).ToString();
                    }

                    dftflds[4] = "";
                    // Pick-limit panels always store a criteria list here, even when saved as
                    // ListAllJobs or ListMyJobs, because their checked jobs are part of the
                    // default.
                    if (defaultSel == eDashboardPanelDefaultType.SelectedJobs
                        || defaultSel == eDashboardPanelDefaultType.SelectedDepartments
                        || IsPickLimitTypePanel())
                    {
                        //Save selected items in list order
                        string sortedSelectedItems = strSelectedItems.ToString();
                        // SelectionVerified appends a comma after every number, so "1001,1002,"
                        // becomes "1001,1002".
                        if (sortedSelectedItems.EndsWith(","))
                        {
                            sortedSelectedItems = sortedSelectedItems.Substring(0, sortedSelectedItems.Length - 1);
                        }

                        if (IsPickLimitTypePanel())
                        {
                            // Pick-limit criteria are '¥'-separated: supervisor slot, then for
                            // pick-one panels a phase slot, then the job list. Load consumes the
                            // pieces in that order.
                            if (IsPickOneLimitTypePanel())
                            {
                                //for panel that works with a maximum of one job, allows user to select up to two phases
                                string strPhases = string.Empty;
                                // The high phase is stored only alongside a low phase; with no low
                                // phase the phase slot is empty.
                                if (Text1[(int)JobSelectionControlArray.iPhase].Text.Length > 0)
                                {
                                    strPhases = Convert.ToString(MBString.Str_Num_Val(Text1[(int)JobSelectionControlArray.iPhase].Text)) + ","
                                        + Convert.ToString(MBString.Str_Num_Val(Text1[(int)JobSelectionControlArray.iHighPhase].Text));
                                }
                                // For example, no supervisor, phases 10 and 20 and job 1002 give
                                // "¥10,20¥1002". Without phases the result is "¥¥1002".
                                dftflds[3] += Convert.ToChar('¥') + strPhases + Convert.ToChar('¥')
                                    + sortedSelectedItems;
                            }
                            else
                            {
                                // For example, supervisor 7 with jobs 1001 and 1002 gives
                                // "7¥1001,1002".
                                dftflds[3] += Convert.ToChar('¥') + sortedSelectedItems;
                            }
                        }
                        else
                        {
                            // Department and selected-jobs criteria are the bare comma list, which
                            // Load passes to CheckSelectedItems or matches in LoadJobList.
                            dftflds[3] = sortedSelectedItems;
                        }
                        // The title is saved only with a list-based selection; every other choice
                        // writes an empty title.
                        dftflds[4] = Text1[(int)JobSelectionControlArray.iPanelTitle].Text;
                    }

                    List<RecordDataInfo> recordDataInfoList = new List<RecordDataInfo>();

                    // Column values for the update; dftflds[1] is not among them because the row
                    // is located by the dftref criterion below.
                    recordDataInfoList.Add(new RecordDataInfo("dfttyp", dftflds[2]));
                    recordDataInfoList.Add(new RecordDataInfo("dftcrt", dftflds[3]));
                    recordDataInfoList.Add(new RecordDataInfo("dftnme", dftflds[4]));

                    Dictionary<string, string> CriteriaTableLine = new Dictionary<string, string>();
                    CriteriaTableLine.Add("dftref", DashboardDefaultGUID);

                    try
                    {
                        // The update runs in its own transaction and is committed before the form
                        // closes. An exception before Commit skips it.
                        using (NorveTor.SQL.Transaction transaction = connection.BeginTransaction())
                        {
                            MiddleMan.IsUpdatedRecord(transaction, "DSHDFT", recordDataInfoList, CriteriaTableLine);
                            transaction.Commit();
                        }
                    }
                    catch (NorveTor.SQL.Exceptions.SQLException ex)
                    {
                        // An SQL failure is logged and reported, and the return keeps the dialog
                        // open with the user's choices intact.
                        Log.Exception(ex, "", "");
                        MessageStrings.ShowSQLErrorMessage(ex.Message);
                        return;
                    }
                    // Only reached after a successful commit.
                    this.Close();
                }
                catch (System.Exception ex)
                {
                    // Any other failure is logged only; the user sees no message and the form
                    // stays open.
                    Log.Exception(ex, "", "");
                }
            }
        }

        /// <summary>
        /// Checks the current choice and reports through its by-ref outputs: the radio code that
        /// cmd_OK maps to a default type, and a comma-terminated list of checked item numbers. It
        /// returns false after showing a message on the first rule broken.
        /// </summary>
        private bool SelectionVerified(NorveTor.SQL.Connection connection, ref int selectedRadioButton, ref StringBuilder strSelectedItems)
        {
            // Holds the number of the last checked item after the loop; pick-one panels can have
            // only one, and that job is the one the phase lookups use.
            decimal selectedJobNumber = 0;

            // Pick-limit panels take this branch whatever radio is checked, because their list is
            // the selection.
            if (rdbSelectedFromList.Checked || IsPickLimitTypePanel())
            {
                // The message names departments or jobs according to the panel type.
                if (List1.CheckedItems.Count == 0)
                {
                    string strMsg = string.Empty;
                    if (IsDepartmentTypePanel())
                    {
                        strMsg = "department";
                    }
                    else
                    {
                        strMsg = "job";
                    }
                    MBMessageBox.mbMsgBox("You need to select at least one " + strMsg);
                    return false;
                }

                //Validate that user selects no more than six jobs for the pick limit type panels
                int totalSelected = 0;
                // Walks items in list order, so saved numbers follow the display order rather than
                // the order in which they were checked.
                for (int i = 0; i <= List1.Items.Count - 1; i++)
                {
                    if (List1.GetItemChecked(i))
                    {
                        totalSelected += 1;
                        if (IsPickLimitTypePanel())
                        {
                            if (IsPickOneLimitTypePanel())
                            {
                                // The check runs while counting, so the message appears as soon as
                                // a second checked item is found.
                                if (totalSelected > 1)
                                {
                                    MBMessageBox.mbMsgBox("You can only select one job.");
                                    return false;
                                }
                            }
                            else
                            {
                                // For example, a seventh checked job stops validation before
                                // anything is appended for it.
                                if (totalSelected > 6)
                                {
                                    MBMessageBox.mbMsgBox("You can only select up to 6 jobs.");
                                    return false;
                                }
                            }
                        }

                        //Items are listed as [number] - [name], so the number is read from the start of the item.
                        selectedJobNumber = MBString.Str_Num_Val(List1.Items[i].ToString());

                        // Each number is followed by a comma, giving "1001,1002," for two jobs;
                        // cmd_OK strips the last comma.
                        strSelectedItems.Append(selectedJobNumber.ToString() + ",");
                    }
                }
                selectedRadioButton = 1;
            }
            else if (rdbJobsForManager.Checked)
            {
                // Whitespace counts as empty, so a blank combo blocks the save.
                if (cmbPrjMgr.Text.Trim().Length == 0)
                {
                    MBMessageBox.mbMsgBox("You need to select a " + _JobSupervisorFieldDescription);
                    return false;
                }
                selectedRadioButton = 2;
            }
            else
            {
                // Covers rdbAll and rdoMyJobs on non-pick-limit panels.
                selectedRadioButton = 3;
            }

            // Phase numbers must exist in jobphs for the selected job; an empty phase name from
            // the lookup counts as not found.
            if (IsPickOneLimitTypePanel())
            {
                if (Text1[(int)JobSelectionControlArray.iPhase].Text.Length > 0)
                {
                    Dictionary<string, string> fieldDic = new Dictionary<string, string>();
                    fieldDic.Add("phsnum", Convert.ToString(MBString.Str_Num_Val(Text1[(int)JobSelectionControlArray.iPhase].Text)));
                    // For a panel that never entered the list branch this stays 0, so the lookup
                    // keys on job 0.
                    fieldDic.Add("recnum", Convert.ToString(selectedJobNumber));
                    string phaseName = DataAccess.MiddleMan.GetField(connection, "jobphs", "phsnme", fieldDic);
                    if (phaseName.Length == 0)
                    {
                        MBMessageBox.mbMsgBox("The Phase " + Text1[(int)JobSelectionControlArray.iPhase].Text + " you entered is not a valid phase for the selected job.");
                        return false;
                    }

                    // The high phase is checked only when a low phase was entered, matching how
                    // cmd_OK stores the pair.
                    if (Text1[(int)JobSelectionControlArray.iHighPhase].Text.Length > 0)
                    {
                        fieldDic.Clear();
                        fieldDic.Add("phsnum", Convert.ToString(MBString.Str_Num_Val(Text1[(int)JobSelectionControlArray.iHighPhase].Text)));
                        fieldDic.Add("recnum", Convert.ToString(selectedJobNumber));
                        phaseName = DataAccess.MiddleMan.GetField(connection, "jobphs", "phsnme", fieldDic);
                        if (phaseName.Length == 0)
                        {
                            MBMessageBox.mbMsgBox("The Phase " + Text1[(int)JobSelectionControlArray.iHighPhase].Text + " you entered is not a valid phase for the selected job.");
                            return false;
                        }
                    }
                }
            }
            return true;
        }


        /// <summary>
        /// Reads the saved default, lays the form out for the panel type, then restores saved
        /// choices. Setting a radio's Checked here raises its CheckedChanged handler, which enables
        /// controls and can reload List1, so each case sets the radio before loading or checking
        /// items.
        /// </summary>
        private void DashboardGenericDefault_Load(System.Object eventSender, System.EventArgs eventArgs)
        {
            using (NorveTor.SQL.Connection connection = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
            {
                // Captured before any panel-specific caption change.
                formBasicCaption = this.Text;

                FormManager.Frm_Frm_Lod_Lite(this, false, false);

                // Right-aligns the button with the supervisor combo, then stretches the list to
                // end one pixel left of the button's right edge.
                btnModifyList.Left = cmbPrjMgr.Right - btnModifyList.Width;
                List1.Width = btnModifyList.Right - List1.Left - 1;
                // Leaves a gap of 12 scaled pixels above the title box; for example, with
                // dpiFactor 1.5 the gap is 18 pixels.
                List1.Height = Text1[(int)JobSelectionControlArray.iPanelTitle].Top - List1.Top - (int)(12.0 * GlobalConstants.dpiFactor);
                // The phase row sits 4 scaled pixels below the title box, and both phase boxes and
                // lookup buttons share that top.
                int hdrRowY = Text1[(int)JobSelectionControlArray.iPanelTitle].Bottom + (int)(4.0 * GlobalConstants.dpiFactor);

                VbxTextBox phasetext = Text1[(int)JobSelectionControlArray.iPhase];
                VbxTextBox highPhasetext = Text1[(int)JobSelectionControlArray.iHighPhase];
                Btn_Wnd2.Top = Btn_Wnd1.Top = highPhasetext.Top = phasetext.Top = hdrRowY;

                // The labels sit 3 scaled pixels lower than their text boxes so their text lines
                // up with the box text.
                lblListName.Top = Text1[(int)JobSelectionControlArray.iPanelTitle].Top + (int)(3.0 * GlobalConstants.dpiFactor);
                lblPhase.Top = Text1[(int)JobSelectionControlArray.iPhase].Top + (int)(3.0 * GlobalConstants.dpiFactor);

                eDashboardPanelDefaultType defaultSel = eDashboardPanelDefaultType.Unknown;
                // Tab-separated type, criteria and title; an empty string means nothing has been
                // saved and defaults apply.
                string defValues = DashboardPanelManager.DefInstance.GetDashboardDefault(connection, DashboardDefaultGUID);
                List1.Enabled = true;
                // Makes LoadJobList match against _defaultCriteria while the saved selection is
                // restored.
                _UseDefaultSelection = true;
                if (IsDepartmentTypePanel())
                {
                    HelpContextID = 2647;  //Department selection types

                    // Layout must be changed before the list is filled and checked;
                    // ConfigureFormForDepartments also renames the radios and title label.
                    ConfigureFormForDepartments();

                    LoadDeptList();
                    // Setting rdbSelectedFromList.Checked below raises
                    // rdbJobsFromList_CheckedChanged, which enables the list again.
                    List1.Enabled = false;
                    if (defValues.Length > 0)
                    {
                        // Str_Nxt_Stx takes defValues by ref, so consecutive calls read the type,
                        // then the criteria, then the title.
                        defaultSel = (eDashboardPanelDefaultType)(int)MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref defValues, "\t"));
                        _defaultCriteria = MBString.Str_Nxt_Stx(ref defValues, "\t");
                        switch (defaultSel)
                        {
                            case eDashboardPanelDefaultType.Unknown:
                                break;
                            case eDashboardPanelDefaultType.AllDepartments:
                                break;
                            case eDashboardPanelDefaultType.SelectedDepartments:
                                rdbSelectedFromList.Checked = true;
                                if (_defaultCriteria.Length > 0)
                                {
                                    // The list must already hold the departments, because
                                    // CheckSelectedItems only checks items that are present.
                                    CheckSelectedItems(_defaultCriteria);
                                    Text1[(int)JobSelectionControlArray.iPanelTitle].Text = MBString.Str_Nxt_Stx(ref defValues, "\t");
                                }
                                List1.SelectedIndex = 0;
                                break;
                        }
                    }
                    // Returns before the shared tail, so _UseDefaultSelection stays true and
                    // List1's enabled state is whatever this branch and the radio handler left it.
                    return;
                }
                else //Job selection type (this section is NOT done for department types)
                {
                    _JobSupervisorFieldDescription = DashboardPanelManager.DefInstance.GetJobSupervisorFieldDescription();
                    // Decides between the My jobs radio (non-zero) and the supervisor combo
                    // (zero); the combo is filled only in the zero case.
                    _UserListEmployeeOnJob = UserEmployeeNumberOnAJob(connection);

                    if (_UserListEmployeeOnJob == 0)
                    {
                        LoadProjectMangerCombo();
                    }

                    bool BringOnlyContractAndCurrentJobs = false;
                    bool BringOnlyContractJobs = false;
                    bool onlyJobsSelectedByUser = false;

                    // Pick-limit panels show only status-limited jobs, and the contract-budget
                    // panel narrows the list further to jobs with a contract value.
                    if (IsPickLimitTypePanel())
                    {
                        if (DashboardPanelType == eDashboardPanelType.JobTasksToday || DashboardPanelType == eDashboardPanelType.JobTasksTomorrow)
                        {
                            HelpContextID = 2646;
                        }
                        else
                        {
                            HelpContextID = 2644;  //Pick limit types
                        }

                        BringOnlyContractAndCurrentJobs = true;

                        // Uses _UserListEmployeeOnJob, so the lookup above must run first.
                        ConfigureFormForPickLimit(_UserListEmployeeOnJob);

                        if (DashboardPanelType == eDashboardPanelType.JobContractBudgetCostToDate)
                        {
                            BringOnlyContractJobs = true;
                        }
                    }
                    else
                    {
                        HelpContextID = 2645;  //Summary report types

                        // Summary panels hide the pick-six label's row; the list moves up by half
                        // the gap between the label and the list. For example, tops of 129 and 109
                        // move it up 10 pixels.
                        int pick6DiffY = (List1.Top - lblPickSix.Top) / 2;

                        // Height of the phase row, which these panels do not use; the list and
                        // title box take that space instead.
                        int txt1_2ToTxt1_3DiffY = Text1[(int)JobSelectionControlArray.iPhase].Top - Text1[(int)JobSelectionControlArray.iPanelTitle].Top;

                        // Summary panels show My jobs in the supervisor radio's place when the
                        // user supervises jobs.
                        if (_UserListEmployeeOnJob > 0)
                        {
                            rdoMyJobs.Left = rdbJobsForManager.Left;
                            rdoMyJobs.Top = rdbJobsForManager.Top;

                            rdbJobsForManager.Visible = false;
                            rdoMyJobs.Visible = true;

                            cmbPrjMgr.Visible = false;
                            ShtCut.Visible = false;
                        }
                        else
                        {
                            rdbJobsForManager.Text = "All jobs for job " + _JobSupervisorFieldDescription;
                            rdbJobsForManager.Visible = true;
                            rdoMyJobs.Visible = false;

                            cmbPrjMgr.Visible = true;
                            ShtCut.Visible = true;

                            // The combo and shortcut stay disabled until rdbJobsForManager is
                            // checked.
                            cmbPrjMgr.Enabled = false;
                            ShtCut.Enabled = false;
                        }

                        List1.Top = List1.Top - pick6DiffY;
                        // Grows by the space gained at the top and by the unused phase row.
                        List1.Height = List1.Height + pick6DiffY + txt1_2ToTxt1_3DiffY;
                        lblPickSix.Top = List1.Top - lblPickSix.Height - (int)(4.0 * GlobalConstants.dpiFactor);
                        btnModifyList.Top = List1.Top - btnModifyList.Height - (int)(4.0 * GlobalConstants.dpiFactor);

                        // The title row moves down into the phase row, matching the list's new
                        // bottom.
                        lblListName.Top = lblListName.Top + txt1_2ToTxt1_3DiffY;
                        Text1[(int)JobSelectionControlArray.iPanelTitle].Top = Text1[(int)JobSelectionControlArray.iPanelTitle].Top + txt1_2ToTxt1_3DiffY;
                    }

                    bool useSavedJobSelection = false;
                    bool userSelectedJobs = false;

                    // With no saved default the else branch fills the full list with no checks.
                    if (defValues.Length > 0)
                    {
                        // The first tab field is the saved enum value and the second is the
                        // criteria; the title follows and is read only in the list cases.
                        defaultSel = (eDashboardPanelDefaultType)(int)MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref defValues, "\t"));
                        _defaultCriteria = MBString.Str_Nxt_Stx(ref defValues, "\t");

                        switch (defaultSel)
                        {
                            case eDashboardPanelDefaultType.Unknown:
                                break;
                            case eDashboardPanelDefaultType.AllJobs:
                                break;
                            // A user who supervises jobs gets My jobs even if a supervisor was
                            // saved, because the combo is hidden for that user.
                            case eDashboardPanelDefaultType.JobsForProjectManager:

                                if (_UserListEmployeeOnJob == 0)
                                {
                                    rdbJobsForManager.Checked = true;
                                    // Selects the combo entry that matches the saved supervisor
                                    // number in _defaultCriteria.
                                    ListBoxManager.Lst_Dft_Cmb(1, cmbPrjMgr, _defaultCriteria);
                                }
                                else
                                {
                                    rdoMyJobs.Checked = true;
                                }
                                break;
                            case eDashboardPanelDefaultType.MyJobs:
                                rdoMyJobs.Checked = true;

                                break;
                            case eDashboardPanelDefaultType.SelectedJobs:
                                // Checking this radio first lets its handler enable the list and,
                                // for the combined-jobs panel, fill it; the saved jobs are loaded
                                // after that.
                                rdbSelectedFromList.Checked = true;

                                if (_defaultCriteria.Length > 0)
                                {
                                    useSavedJobSelection = true;

                                    //Load only the saved jobs and check them
                                    LoadJobList(useSavedJobSelection, BringOnlyContractAndCurrentJobs, false, false, _UserListEmployeeOnJob);

                                    // Reads the third tab field as the panel title.
                                    Text1[(int)JobSelectionControlArray.iPanelTitle].Text = MBString.Str_Nxt_Stx(ref defValues, "\t");

                                    //Show only chosen jobs
                                    if (List1.CheckedItems.Count > 0)
                                    {
                                        btnModifyList.Text = "Show All Jobs";
                                        btnModifyList.Visible = true;
                                    }
                                }
                                break;
                            case eDashboardPanelDefaultType.ListAllJobs:
                                rdbAll.Checked = true;

                                // Discards the supervisor slot, which cmd_OK leaves empty for this
                                // type; for example "¥10,20¥1002" leaves "10,20¥1002".
                                MBString.Str_Nxt_Stx(ref _defaultCriteria, Convert.ToString('¥'));

                                if (IsPickOneLimitTypePanel())
                                {
                                    string phases = string.Empty;

                                    // Next slot holds the phases; what remains is the job list.
                                    phases = MBString.Str_Nxt_Stx(ref _defaultCriteria, Convert.ToString('¥'));

                                    if (phases.Length > 0)
                                    {
                                        // For example, "10,20" fills the low phase box with 10 and
                                        // the high phase box with 20.
                                        string strLowPhase = MBString.Str_Nxt_Stx(ref phases, ",");
                                        string strHighPhase = MBString.Str_Nxt_Stx(ref phases, ",");

                                        Text1[(int)JobSelectionControlArray.iPhase].Text = strLowPhase;
                                        Text1[(int)JobSelectionControlArray.iHighPhase].Text = strHighPhase;
                                    }
                                }

                                //Default jobs for pick limit types if any saved
                                if (_defaultCriteria.Length > 0)
                                {
                                    useSavedJobSelection = true;

                                    //Load only the saved jobs and check them
                                    LoadJobList(useSavedJobSelection, BringOnlyContractAndCurrentJobs, BringOnlyContractJobs, false, _UserListEmployeeOnJob);

                                    Text1[(int)JobSelectionControlArray.iPanelTitle].Text = MBString.Str_Nxt_Stx(ref defValues, "\t");

                                    //Show only chosen jobs
                                    if (List1.CheckedItems.Count > 0)
                                    {
                                        btnModifyList.Text = "Show All Jobs";
                                        btnModifyList.Visible = true;
                                    }
                                }

                                // Shown even when no saved jobs were loaded.
                                btnModifyList.Visible = true;
                                break;
 
                            case eDashboardPanelDefaultType.ListJobsForProjectManager:

                                // The supervisor slot, for example "7" from "7¥1001".
                                string strProjectMgr = MBString.Str_Nxt_Stx(ref _defaultCriteria, Convert.ToString('¥'));

                                if (IsPickOneLimitTypePanel())
                                {
                                    string phases = string.Empty;

                                    phases = MBString.Str_Nxt_Stx(ref _defaultCriteria, Convert.ToString('¥'));

                                    if (phases.Length > 0)
                                    {
                                        string strLowPhase = MBString.Str_Nxt_Stx(ref phases, ",");
                                        string strHighPhase = MBString.Str_Nxt_Stx(ref phases, ",");

                                        Text1[(int)JobSelectionControlArray.iPhase].Text = strLowPhase;
                                        Text1[(int)JobSelectionControlArray.iHighPhase].Text = strHighPhase;
                                    }
                                }


                                // The saved supervisor applies only when the combo is in use;
                                // otherwise My jobs is restored instead.
                                if (_UserListEmployeeOnJob == 0)
                                {
                                    rdbJobsForManager.Checked = true;
                                    ListBoxManager.Lst_Dft_Cmb(1, cmbPrjMgr, strProjectMgr);
                                }
                                else
                                {
                                    rdoMyJobs.Checked = true;
                                }


                                //Default jobs for pick limit types if any saved
                                if (_defaultCriteria.Length > 0)
                                {
                                    useSavedJobSelection = true;

                                    //Load only the saved jobs and check them
                                    LoadJobList(useSavedJobSelection, BringOnlyContractAndCurrentJobs, BringOnlyContractJobs, true, _UserListEmployeeOnJob);

                                    //Show only chosen jobs
                                    if (List1.CheckedItems.Count > 0)
                                    {
                                        btnModifyList.Text = "Show All Jobs";
                                        btnModifyList.Visible = true;
                                    }
                                    Text1[(int)JobSelectionControlArray.iPanelTitle].Text = MBString.Str_Nxt_Stx(ref defValues, "\t");
                                }
                                btnModifyList.Visible = true;
                                break;

                            case eDashboardPanelDefaultType.ListMyJobs:
                                // Restores My jobs; the supervisor slot is then discarded as in
                                // ListAllJobs.
                                rdoMyJobs.Checked = true;

                                MBString.Str_Nxt_Stx(ref _defaultCriteria, Convert.ToString('¥'));

                                if (IsPickOneLimitTypePanel())
                                {
                                    string phases = string.Empty;

                                    phases = MBString.Str_Nxt_Stx(ref _defaultCriteria, Convert.ToString('¥'));

                                    if (phases.Length > 0)
                                    {
                                        string strLowPhase = MBString.Str_Nxt_Stx(ref phases, ",");
                                        string strHighPhase = MBString.Str_Nxt_Stx(ref phases, ",");

                                        Text1[(int)JobSelectionControlArray.iPhase].Text = strLowPhase;
                                        Text1[(int)JobSelectionControlArray.iHighPhase].Text = strHighPhase;
                                    }
                                }


                                //Default jobs for pick limit types if any saved
                                if (_defaultCriteria.Length > 0)
                                {
                                    useSavedJobSelection = true;

                                    //Load only the saved jobs and check them
                                    LoadJobList(useSavedJobSelection, BringOnlyContractAndCurrentJobs, BringOnlyContractJobs, true, _UserListEmployeeOnJob);

                                    //Show only chosen jobs
                                    if (List1.CheckedItems.Count > 0)
                                    {
                                        btnModifyList.Text = "Show All Jobs";
                                        btnModifyList.Visible = true;
                                    }
                                    Text1[(int)JobSelectionControlArray.iPanelTitle].Text = MBString.Str_Nxt_Stx(ref defValues, "\t");
                                }
                                break;
                        }
                    }
                    else
                    {
                        // Both flags are false locals, so the full list loads with nothing
                        // checked.
                        LoadJobList(onlyJobsSelectedByUser, BringOnlyContractAndCurrentJobs, BringOnlyContractJobs, userSelectedJobs, _UserListEmployeeOnJob);
                    }
                }

                //Disable list unless a pick limit panel, or selected jobs or my jobs is chosen
                if (!IsPickLimitTypePanel() && !rdbSelectedFromList.Checked && !rdoMyJobs.Checked)
                {
                    List1.Enabled = false;
                }
                // From here on LoadJobList matches against the user's live checks in
                // _SelectedJobs.
                _UseDefaultSelection = false;
            }
        }

        /// <summary>
        /// Turns the job layout into a department one: hides the supervisor row, moves the selected
        /// radio up into its place, renames captions, and shrinks the form while the list grows
        /// into the freed space and the unused phase row.
        /// </summary>
        private void ConfigureFormForDepartments()
        {
            //Shift for rdbAll ,rdbJobsForManager, and rdbSelectedFromList
            int dy = rdbSelectedFromList.Top - rdbJobsForManager.Top;

            //Extend list to occupy lines for rdbJobsForManager
            dy = dy + List1.Top - lblPickSix.Top;

            // Height of the phase row, which department panels do not use.
            int dyt2t1 = Text1[(int)JobSelectionControlArray.iPhase].Top - Text1[(int)JobSelectionControlArray.iPanelTitle].Top;

            //set caption
            this.Text = "Edit Selected Departments";

            //hide controls
            rdbJobsForManager.Visible = false;
            cmbPrjMgr.Visible = false;
            ShtCut.Visible = false;

            rdbSelectedFromList.Top = rdbJobsForManager.Top;

            //change captions
            rdbSelectedFromList.Text = "Selected departments";
            rdbAll.Text = "All departments";
            btnModifyList.Visible = false;

            //change caption for edit text box
            lblListName.Text = "Selected Depts. Title";

            // Right-aligns the renamed label 2 pixels left of the title box after its width
            // changes with the new text.
            lblListName.Left = Text1[(int)JobSelectionControlArray.iPanelTitle].Left - lblListName.Width - 2;

            //resize form and controls
            this.Height = this.Height - dy - dyt2t1;
            List1.Top = List1.Top - dy;
            List1.Height = List1.Height + dy + dyt2t1;
            lblListName.Top = lblListName.Top + dyt2t1;
            Text1[(int)JobSelectionControlArray.iPanelTitle].Top = Text1[(int)JobSelectionControlArray.iPanelTitle].Top + dyt2t1;
        }

        /// <summary>
        /// Lays out pick-limit panels: renames the radios, shows My jobs or the disabled supervisor
        /// combo, hides the selected radio, and for pick-one panels other than JobHoursOverBudget
        /// shows the phase row. The list and title are then shifted to fit.
        /// </summary>
        private void ConfigureFormForPickLimit(decimal userListEmployeeOnJob)
        {
            // Half the radio spacing; integer division makes (70 - 47) / 2 equal 11.
            int pick6DiffY = (rdbSelectedFromList.Top - rdbJobsForManager.Top) / 2;
            int txt1_2ToTxt1_3DiffY = Text1[(int)JobSelectionControlArray.iPhase].Top - Text1[(int)JobSelectionControlArray.iPanelTitle].Top;

            rdbAll.Text = "List all Contract, Current and Complete jobs";

            if (userListEmployeeOnJob > 0)
            {
                rdoMyJobs.Text = "List my jobs";
                rdoMyJobs.Left = rdbJobsForManager.Left;
                rdoMyJobs.Top = rdbJobsForManager.Top;
                // The My jobs radio takes the supervisor radio's place, so the two are never
                // visible together.
                rdbJobsForManager.Visible = false;
                rdoMyJobs.Visible = true;

                cmbPrjMgr.Visible = false;
                ShtCut.Visible = false;
            }
            else
            {
                rdoMyJobs.Visible = false;
                rdbJobsForManager.Visible = true;
                rdbJobsForManager.Text = "List jobs for job " + _JobSupervisorFieldDescription;

                cmbPrjMgr.Visible = true;

                ShtCut.Visible = true;

                cmbPrjMgr.Enabled = false;
                ShtCut.Enabled = false;
            }

            List1.Enabled = true;
            btnModifyList.Visible = false;

            lblListName.Enabled = true;
            Text1[(int)JobSelectionControlArray.iPanelTitle].Enabled = true;

            // These panels choose jobs by checking the list directly, so the selected radio is
            // hidden.
            rdbSelectedFromList.Visible = false;

            if (IsPickOneLimitTypePanel())
            {
                lblPickSix.Text = "Select only one job:";
                lblListName.Text = "Selected Job Title";
                // Re-aligned because the new caption changes the label width.
                lblListName.Left = Text1[(int)JobSelectionControlArray.iPanelTitle].Left - lblListName.Width - 2;
                if (DashboardPanelType != eDashboardPanelType.JobHoursOverBudget)
                {
                    //Display Text1[JobSelectionControlArray.iPhase] and Text1[JobSelectionControlArray.iHighPhase]
                    //these are not used for Job hours over budget
                    lblPhase.Visible = true;
                    Text1[(int)JobSelectionControlArray.iPhase].Visible = true;
                    Text1[(int)JobSelectionControlArray.iHighPhase].Visible = true;
                    Btn_Wnd1.Visible = true;
                    Btn_Wnd2.Visible = true;
                    // The phase row is in use, so the title row keeps its position and the list
                    // does not grow into the phase row.
                    txt1_2ToTxt1_3DiffY = 0;
                }
            }

            lblPickSix.Visible = true;
            List1.Top -= pick6DiffY;
            List1.Height += pick6DiffY + txt1_2ToTxt1_3DiffY;
            // Label and button sit 4 scaled pixels above the list's new top.
            lblPickSix.Top = (List1.Top - lblPickSix.Height) - (int)(4.0 * GlobalConstants.dpiFactor);
            btnModifyList.Top = (List1.Top - btnModifyList.Height) - (int)(4.0 * GlobalConstants.dpiFactor);
            lblListName.Top = lblListName.Top + txt1_2ToTxt1_3DiffY;
            Text1[(int)JobSelectionControlArray.iPanelTitle].Top = Text1[(int)JobSelectionControlArray.iPanelTitle].Top + txt1_2ToTxt1_3DiffY;

        }

        /// <summary>
        /// Escape acts as Cancel; a key code set to 0 marks the key as handled.
        /// </summary>
        private void DashboardGenericDefault_KeyPress(System.Object eventSender, KeyPressEventArgs eventArgs)
        {
            int KeyAscii = eventArgs.KeyChar;
            if (KeyAscii == (int)Keys.Escape)
            {
                cmd_Cancel_Click(cmd_Cancel, eventArgs);
            }
            if (KeyAscii == 0)
            {
                eventArgs.Handled = true;
            }
            eventArgs.KeyChar = Convert.ToChar(KeyAscii);
        }

        /// <summary>
        /// Same as pressing Cancel.
        /// </summary>
        private void Mnu_Exit_Click()
        {
            cmd_Cancel_Click(cmd_Cancel, new System.EventArgs());
        }

        /// <summary>
        /// Refills List1 with "number - name" items. Flags add a status range, contract-value and
        /// supervisor filters. When onlySelected is set, it keeps only jobs found in _SelectedJobs
        /// (after Load) or in _defaultCriteria, and checks them.
        /// </summary>
        private void LoadJobList(bool onlySelected, bool limitJobsByStatus, bool limitToContractJobs, bool limitJobsToPM, decimal _UserListEmployeeOnJob)
        {
            // Clearing first means every call replaces the list and loses unsaved checks, so
            // callers reapply them from _SelectedJobs.
            List1.Items.Clear();
            _NoItemsSelected = true;
            string select = "actrec.recnum,actrec.jobnme";

            string sql = "Select " + select + " From actrec,jobsts,actrec inner join jobsts on actrec.status = jobsts.recnum";

            if (limitJobsByStatus)
            {
                // The status filter is the base of the other filters, so the contract and
                // supervisor filters apply only when limitJobsByStatus is true.
                sql = sql + " Where jobsts.sysjob between 3 and 5";
                if (limitToContractJobs)
                {
                    sql = sql + " And actrec.cntrct > 0";
                }
                if (limitJobsToPM)
                {
                    // The user's own supervisor number wins over the combo; the combo's leading
                    // number is used only when the user supervises no jobs.
                    if (_UserListEmployeeOnJob > 0)
                    {
                        sql = sql + " And actrec.sprvsr = " + _UserListEmployeeOnJob.ToString();
                    }
                    else
                    {
                        sql = sql + " And actrec.sprvsr = " + MBString.Str_Num_Val(cmbPrjMgr.Text).ToString();
                    }
                }

            }

            // Shows the wait cursor during the query and the list fill; it is restored after the
            // loop.
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
            string[] rec = new string[3];

            RowData Rd = DataAccess.MiddleMan_Extensions.ReadData(DataAccess.DatabaseConnection.singleton.Database, sql);
            List<string> fieldData = Rd.GetFieldData();
            _IsSelectedOnlyJobList = false;
            foreach (string rdItem in fieldData)
            {
                // Fields are read from index 1 (job number) and 2 (name).
                rec = StringUtilities.MBString.ConvertToStringArray(rdItem);
                if (onlySelected)
                {
                    _IsSelectedOnlyJobList = true;
                    //Make sure each value in _defaultCriteria is surrounded by commas
                    //so Contains() can check for whole number matches.
                    //A comma is put at the end if there is not one, and a comma at the
                    //beginning is always added.  (this prevents 21002 matching 100210021)
                    string strDefaults = "," + _defaultCriteria;
                    if (!_defaultCriteria.EndsWith(","))
                    {
                        strDefaults = strDefaults + ",";
                    }

                    decimal _recnum = MBString.Str_Num_Val(rec[1]);
                    // Operator precedence groups this as pick-limit OR (combined-jobs AND selected
                    // radio checked). Once Load has finished and the user has checks, those are
                    // the jobs kept.
                    if (_UseDefaultSelection == false && _SelectedJobs.Count > 0)
                    {
                        if (IsPickLimitTypePanel() || IsCombineSelectedJobsTypePanel() && rdbSelectedFromList.Checked)
                        {
                            if (!_SelectedJobs.Contains(_recnum.ToString()))
                                continue;
                            List1.Items.Add(rec[1] + " - " + rec[2]);
                            List1.SetItemChecked(List1.Items.Count - 1, true);
                            _NoItemsSelected = false;
                            continue;
                        }
                    }

                    // For example, criteria "1001,1002" becomes ",1001,1002,", so job 100 looks
                    // for ",100," and is skipped.
                    if (strDefaults.Contains("," + _recnum.ToString() + ","))
                    {
                        List1.Items.Add(rec[1] + " - " + rec[2]);
                        List1.SetItemChecked(List1.Items.Count - 1, true);
                        // Saved jobs found here also seed _SelectedJobs, so SetSelectedJobs can
                        // re-check them after a full reload.
                        _SelectedJobs.Add(rec[1]);
                        _NoItemsSelected = false;
                    }
                }
                else
                {
                    List1.Items.Add(rec[1] + " - " + rec[2]);
                }
            }
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
        }

        /// <summary>
        /// Fills List1 with every department as "number - name" with no checks; Load checks the
        /// saved ones afterwards.
        /// </summary>
        private void LoadDeptList()
        {
            List1.Items.Clear();
            string select = "recnum,dptnme";

            string sql = "Select " + select + " from dptmnt";

            string[] rec = new string[3];

            RowData Rd = DataAccess.MiddleMan_Extensions.ReadData(DataAccess.DatabaseConnection.singleton.Database, sql);
            List<string> fieldData = Rd.GetFieldData();
            foreach (string rdItem in fieldData)
            {
                rec = StringUtilities.MBString.ConvertToStringArray(rdItem);
                List1.Items.Add(rec[1] + " - " + rec[2]);
            }
        }

        /// <summary>
        /// Opens the lookup for the low phase box restricted to the single checked job; zero or
        /// several checked jobs stop with a message.
        /// </summary>
        private void Btn_Wnd1_Click(Object sender, EventArgs eventSender)
        {
            if (List1.CheckedItems.Count > 1)
            {
                MBMessageBox.mbMsgBox("Phases can only be entered if there is a single job selected.");
                return;
            }

            if(List1.CheckedItems.Count == 0)
            {
                MBMessageBox.mbMsgBox("You need to first select a job.");
                return;
            }

            decimal selectedJobNumber = 0;
            for (int i = 0; i <= List1.Items.Count - 1; i++)
            {
                if (List1.GetItemChecked(i))
                {
                    //Items are listed as [number] - [name], so the number is read from the start of the item.
                    selectedJobNumber = MBString.Str_Num_Val(List1.Items[i].ToString());
                    break;
                }
            }

            // The lookup reads these globals, so they must be set before Frm_Wnd_Clk.
            GlobalConstants.WndSql = "recnum = " + selectedJobNumber.ToString();
            GlobalConstants.WndSrc = 1;
            FormManager.Frm_Wnd_Clk(Text1[(int)JobSelectionControlArray.iPhase], ref Changes);
        }

        /// <summary>
        /// Same as Btn_Wnd1_Click but fills the high phase box.
        /// </summary>
        private void Btn_Wnd2_Click(Object sender, EventArgs eventSender)
        {
            if (List1.CheckedItems.Count > 1)
            {
                MBMessageBox.mbMsgBox("Phases can only be entered if there is a single job selected.");
                return;
            }

            if (List1.CheckedItems.Count == 0)
            {
                MBMessageBox.mbMsgBox("You need to first select a job.");
                return;
            }

            decimal selectedJobNumber = 0;
            for (int i = 0; i <= List1.Items.Count - 1; i++)
            {
                if (List1.GetItemChecked(i))
                {
                    //Items are listed as [number] - [name], so the number is read from the start of the item.
                    selectedJobNumber = MBString.Str_Num_Val(List1.Items[i].ToString());
                    break;
                }
            }

            GlobalConstants.WndSql = "recnum = " + selectedJobNumber.ToString();
            GlobalConstants.WndSrc = 1;
            FormManager.Frm_Wnd_Clk(Text1[(int)JobSelectionControlArray.iHighPhase], ref Changes);
        }

        /// <summary>
        /// Resets the lookup globals on every entry so a stale job filter does not carry over. For
        /// phase boxes on pick-one panels it scopes them to the single checked job.
        /// </summary>
        private void Text1_Enter(System.Object eventSender, System.EventArgs eventArgs)
        {
            LstFcs = 0;
            // Array.IndexOf maps the sender to its slot, 2 to 4.
            FormManager.Frm_Txt_Gfc(ref Changes, Text1[System.Array.IndexOf(Text1, eventSender)]);

            GlobalConstants.JobAct = "";
            GlobalConstants.WndSql = "";
            GlobalConstants.WndSrc = 0;

            decimal _recnum = 0;
            if(IsPickOneLimitTypePanel())
             {
                switch (System.Array.IndexOf(Text1, eventSender))
                {
                    case (int)JobSelectionControlArray.iPhase:
                    case (int)JobSelectionControlArray.iHighPhase:

                        int totalSelected = 0;
                        for (int i = 0; i <= List1.Items.Count - 1; i++)
                        {
                            if (List1.GetItemChecked(i))
                            {
                                totalSelected += 1;
                                // Returns on the second checked job, leaving the globals cleared.
                                if (totalSelected > 1)
                                {
                                    MBMessageBox.mbMsgBox("Phases can only be entered if there is a single job selected.");
                                    return;
                                }
                                //Items are listed as [number] - [name], so the number is read from the start of the item.
                                _recnum = MBString.Str_Num_Val(List1.Items[i].ToString());
                            }
                        }

                        // With no checked job _recnum stays 0 and the globals stay cleared.
                        if (_recnum > 0)
                        {
                            GlobalConstants.JobAct = _recnum.ToString();
                            GlobalConstants.WndSql = "recnum = " + _recnum.ToString();
                            GlobalConstants.WndSrc = 1;
                        }

                        if (System.Array.IndexOf(Text1, eventSender) == (int)JobSelectionControlArray.iHighPhase)
                        {
                            // Prefills an empty high phase with the low phase and selects it, so
                            // typing replaces it; for example, low "12" gives high "12".
                            if (Text1[System.Array.IndexOf(Text1, eventSender)].Text.Length == 0 && Text1[(int)JobSelectionControlArray.iPhase].Text.Length > 0)
                            {
                                Text1[System.Array.IndexOf(Text1, eventSender)].Text = Convert.ToString(MBString.Str_Num_Val(Text1[(int)JobSelectionControlArray.iPhase].Text));
                                Text1[System.Array.IndexOf(Text1, eventSender)].SelectionStart = 0;
                                Text1[System.Array.IndexOf(Text1, eventSender)].SelectionLength = Text1[System.Array.IndexOf(Text1, eventSender)].Text.Length;
                            }
                        }
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Passes the key and modifier state to the shared text-box key handler.
        /// </summary>
        private void Text1_KeyDown(System.Object eventSender, KeyEventArgs eventArgs)
        {
            int KeyCode = (int)eventArgs.KeyCode;
            // Modifier flags occupy the high word of Keys (Shift 0x10000, Control 0x20000, Alt
            // 0x40000), so dividing by 65536 gives 1, 2 or 4; for example, Shift plus Control
            // gives 3.
            int Shift = (int)eventArgs.KeyData / 65536;
            LstFcs = 0;
            FormManager.Frm_Key_Dwn(Text1[System.Array.IndexOf(Text1, eventSender)], KeyCode, Shift, ref Changes);
        }

        /// <summary>
        /// Blocks typing in either phase box while more than one job is checked and clears both;
        /// other keys go through Frm_Txt_Lng, which can cancel the key by setting it to 0.
        /// </summary>
        private void Text1_KeyPress(System.Object eventSender, KeyPressEventArgs eventArgs)
        {
            int KeyAscii = eventArgs.KeyChar;

            switch (System.Array.IndexOf(Text1, eventSender))
            {
                case (int)JobSelectionControlArray.iPhase:
                case (int)JobSelectionControlArray.iHighPhase:
                    if (List1.CheckedItems.Count > 1)
                    {
                        MBMessageBox.mbMsgBox("Phases can only be entered if there is a single job selected.");
                        Text1[(int)JobSelectionControlArray.iPhase].Text = string.Empty;
                        Text1[(int)JobSelectionControlArray.iHighPhase].Text = string.Empty;
                        return;
                    }
                    break;
                default:
                    break;
            }

            LstFcs = 0;
            FormManager.Frm_Txt_Lng(ref Changes, ref KeyAscii, Text1[System.Array.IndexOf(Text1, eventSender)]);
            if (KeyAscii == 0)
            {
                eventArgs.Handled = true;
            }
            eventArgs.KeyChar = Convert.ToChar(KeyAscii);
        }

        /// <summary>
        /// Runs the shared leave check unless the form is closing or LstFcs asks to skip it once.
        /// </summary>
        private void Text1_Leave(System.Object eventSender, System.EventArgs eventArgs)
        {
            if (closing)
            {
                return;
            }

            int cancel = 0;
            if (LstFcs == -1)
            {
                LstFcs = 0;
                return;
            }
            if (LstFcs == 0)
            {
                // The check's result is only stored locally; focus is not held back here.
                cancel = FormManager.Frm_Txt_Lfc(Text1[System.Array.IndexOf(Text1, eventSender)]);
            }
        }

        /// <summary>
        /// Enables the supervisor combo and shortcut while the radio is checked. On pick-limit
        /// panels it reloads the list limited to the chosen supervisor, or to all status-limited
        /// jobs when it is unchecked.
        /// </summary>
        private void rdbJobsForManager_CheckedChanged(object sender, EventArgs e)
        {
            if (rdbJobsForManager.Checked)
            {
                cmbPrjMgr.Enabled = true;
                ShtCut.Enabled = true;
                FormManager.Frm_Set_Fcs(cmbPrjMgr);

                if(IsPickLimitTypePanel())
                {
                    List1.Items.Clear();
                    _NoItemsSelected = true;
                    btnModifyList.Visible = false;

                    // With no supervisor chosen yet the list stays empty until
                    // cmbPrjMgr_SelectedIndexChanged loads it.
                    if (MBString.Str_Num_Val(cmbPrjMgr.Text) > 0)
                    {
                        if (DashboardPanelType == eDashboardPanelType.JobContractBudgetCostToDate)
                        {
                            LoadJobList(false, true, true, true, _UserListEmployeeOnJob);
                        }
                        else
                        {
                            LoadJobList(false, true, false, true, _UserListEmployeeOnJob);
                        }
                    }
                }
            }
            else
            {
                cmbPrjMgr.Enabled = false;
                ShtCut.Enabled = false;

                if (IsPickLimitTypePanel())
                {
                    if (DashboardPanelType == eDashboardPanelType.JobContractBudgetCostToDate)
                    {
                        LoadJobList(false, true, true, false, _UserListEmployeeOnJob);
                    }
                    else
                    {
                        LoadJobList(false, true, false, false, _UserListEmployeeOnJob);
                    }

                    // LoadJobList lists everything unchecked in this mode, so this usually hides
                    // the button.
                    if (List1.CheckedItems.Count > 0)
                    {
                        btnModifyList.Text = "Show Selected Only";
                        btnModifyList.Visible = true;
                    }
                    else
                    {
                        btnModifyList.Visible = false;
                    }
                }
            }
        }

        /// <summary>
        /// Checking enables the list and title, and for the combined-jobs panel reloads every job
        /// with no filters. Unchecking clears all checks and disables the list and title.
        /// </summary>
        private void rdbJobsFromList_CheckedChanged(object sender, EventArgs e)
        {
            if (rdbSelectedFromList.Checked)
            {
                List1.Enabled = true;
                _NoItemsSelected = true;
                btnModifyList.Visible = false;

                if (IsCombineSelectedJobsTypePanel())
                {
                    List1.Items.Clear();
                    LoadJobList(false, false, false, false, _UserListEmployeeOnJob);

                }

                Text1[(int)JobSelectionControlArray.iPanelTitle].Enabled = true;
                lblListName.Enabled = true;

                FormManager.Frm_Set_Fcs(List1);
            }
            else
            {
                //Clear the checks one by one
                for (int index = 0; index < List1.Items.Count; index++)
                {
                    List1.SetItemChecked(index, false);
                }
                List1.Enabled = false;
                btnModifyList.Visible = false;

                lblListName.Enabled = false;
                Text1[(int)JobSelectionControlArray.iPanelTitle].Enabled = false;
            }
        }

        /// <summary>
        /// True only for JobCostsByCostType.
        /// </summary>
        private bool IsCombineSelectedJobsTypePanel()
        {
            bool returnResult = false;
            switch (DashboardPanelType)
            {
                case eDashboardPanelType.JobCostsByCostType:
                    returnResult = true;
                    break;
                default:
                    break;
            }
            return returnResult;
        }

        /// <summary>
        /// True for the three department income and expense panel types.
        /// </summary>
        private bool IsDepartmentTypePanel()
        {
            bool returnResult = false;
            switch (DashboardPanelType)
            {
                case eDashboardPanelType.DeptIncomeExpenseGraph:
                case eDashboardPanelType.AllDepartmentsIncomeExpense:
                case eDashboardPanelType.DeptIncomeExpenseTable:
                    returnResult = true;
                    break;
                default:
                    break;
            }
            return returnResult;
        }

        /// <summary>
        /// Panels whose job list is the selection; it is capped at six jobs, or one job when
        /// IsPickOneLimitTypePanel also holds.
        /// </summary>
        private bool IsPickLimitTypePanel()
        {
            bool returnResult = false;
            switch (DashboardPanelType)
            {
                case eDashboardPanelType.AllJobsRetentionFromReceivables:
                case eDashboardPanelType.JobsRetentionFromReceivablesAndPayables:
                case eDashboardPanelType.JobContractBudgetCostToDate:
                case eDashboardPanelType.JobTasksToday:
                case eDashboardPanelType.JobTasksTomorrow:
                case eDashboardPanelType.JobsRetentionFromPayables:
                case eDashboardPanelType.JobsRetentionFromReceivables:
                case eDashboardPanelType.JobHoursOverBudget:

                    returnResult = true;
                    break;
                default:
                    break;
            }
            return returnResult;
        }

        /// <summary>
        /// Panels limited to a single job with optional phases; only JobHoursOverBudget is also a
        /// pick-limit panel.
        /// </summary>
        private bool IsPickOneLimitTypePanel()
        {
            bool returnResult = false;
            switch (DashboardPanelType)
            {
                case eDashboardPanelType.JobsWithNewManPowerFcst:
                case eDashboardPanelType.JobLocation:

                case eDashboardPanelType.JobHoursOverBudget:

                    returnResult = true;
                    break;
                default:
                    break;
            }
            return returnResult;
        }

        /// <summary>
        /// Toggles the list between every job and only the selected ones, using the same status,
        /// contract and supervisor filters as the current radio state. The button caption records
        /// which view is shown.
        /// </summary>
        private void btnModifyList_Click(object sender, EventArgs e)
        {
            bool _OnlySelected = false;
            bool limitJobsByStatus = false;
            bool limitToContractJobs = false;
            bool limitJobsToPM = false;

            if (IsPickLimitTypePanel())
            {
                //If jobs panel limit
                limitJobsByStatus = true;
                if ((rdbJobsForManager.Checked && cmbPrjMgr.Text.Length > 0) || rdoMyJobs.Checked)
                {
                    limitJobsToPM = true;
                }

                if (DashboardPanelType == eDashboardPanelType.JobContractBudgetCostToDate)
                {
                    limitToContractJobs = true;
                }
            }

            // Compares upper case, so captions set elsewhere must read "Show All Jobs" in any
            // casing for this branch to run.
            if (btnModifyList.Text.ToUpper() == "SHOW ALL JOBS")
            {
                LoadJobList(_OnlySelected, limitJobsByStatus, limitToContractJobs, limitJobsToPM, _UserListEmployeeOnJob);

                //If there are any saved
                if (_SelectedJobs.Count > 0)
                {
                    if (IsPickLimitTypePanel() || IsCombineSelectedJobsTypePanel() && rdbSelectedFromList.Checked)
                    {
                        // The full reload drops all checks, so the saved selection is re-checked
                        // here.
                        SetSelectedJobs();
                    }
                }

                btnModifyList.Text = "Show Selected Only";

                if (List1.CheckedItems.Count == 0)
                {
                    btnModifyList.Visible = false;
                }
            }
            else
            {
                // LoadJobList keeps only jobs in _SelectedJobs, because _UseDefaultSelection is
                // false after Load.
                _OnlySelected = true;
                LoadJobList(_OnlySelected, limitJobsByStatus, limitToContractJobs, limitJobsToPM, _UserListEmployeeOnJob);
                btnModifyList.Text = "Show All Jobs";
            }
        }

        /// <summary>
        /// Reloads the pick-limit list for the newly chosen supervisor; the contract-budget panel
        /// also limits to jobs with a contract value.
        /// </summary>
        private void cmbPrjMgr_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (IsPickLimitTypePanel())
            {
                if (MBString.Str_Num_Val(cmbPrjMgr.Text) > 0)
                {
                    if (DashboardPanelType == eDashboardPanelType.JobContractBudgetCostToDate)
                    {
                        LoadJobList(false, true, true, true, _UserListEmployeeOnJob);
                    }
                    else
                    {
                        LoadJobList(false, true, false, true, _UserListEmployeeOnJob);
                    }
                }
            }
        }

        /// <summary>
        /// Passes keys to the shared combo handler; a key code returned as 0 is marked handled.
        /// </summary>
        private void cmbPrjMgr_KeyPress(object sender, KeyPressEventArgs eventArgs)
        {
            int KeyAscii = eventArgs.KeyChar;
            FormManager.Frm_Cmb_Prs(ref KeyAscii);
            if (KeyAscii == 0)
            {
                eventArgs.Handled = true;
            }
            eventArgs.KeyChar = Convert.ToChar(KeyAscii);
        }

        private void cmbPrjMgr_KeyDown(object sender, KeyEventArgs eventArgs)
        {
            int KeyCode = (int)eventArgs.KeyCode;
            int Shift = (int)eventArgs.KeyData / 65536;
            // Shift is computed but only the key code goes to the combo handler.
            FormManager.Frm_Cmb_Dwn(this.cmbPrjMgr, ref KeyCode);
        }

        /// <summary>
        /// Fills the combo with each supervisor that has a job, as "number - first last" in number
        /// order; the number prefix is what the rest of the form reads with Str_Num_Val.
        /// </summary>
        private void LoadProjectMangerCombo()
        {
            cmbPrjMgr.Items.Clear();
            string select = "actrec.sprvsr,employ.fstnme,employ.lstnme";

            string sql = "Select " + select + " from employ,actrec,employ inner join actrec On employ.recnum = actrec.sprvsr Where actrec.sprvsr > 0 Order By actrec.sprvsr";

            string[] rec = new string[4];
            string errMsg = string.Empty;

            // errMsg receives any read error, but the combo is filled from whatever rows come
            // back.
            DataAccess.RowData _rd = DataAccess.MiddleMan_Extensions.ReadData(DataAccess.DatabaseConnection.singleton.Database, sql, false, out errMsg, "Distinct ");

            List<string> fieldData = _rd.GetFieldData();
            foreach (string _rdItem in fieldData)
            {
                rec = StringUtilities.MBString.ConvertToStringArray(_rdItem);
                cmbPrjMgr.Items.Add(rec[1] + " - " + rec[2] + " " + rec[3]);
            }
        }

        /// <summary>
        /// Opens the job table view, then rebuilds the combo to pick up edits. The previous
        /// supervisor is reselected if the rebuild changed the selection; for example, 7 is
        /// restored after a reload leaves the combo blank.
        /// </summary>
        private void ShtCut_Click(Object sender, EventArgs eventSender)
        {
            decimal selectedPM = MBString.Str_Num_Val(cmbPrjMgr.Text);

            FormManager.Frm_Shw_Tbl("actrec");
            LoadProjectMangerCombo();

            if (selectedPM != MBString.Str_Num_Val(cmbPrjMgr.Text))
            {
                ListBoxManager.Lst_Dft_Cmb(1, cmbPrjMgr, Convert.ToString(selectedPM));
            }
        }

        /// <summary>
        /// Re-checks the items whose leading number is in _SelectedJobs; numbers missing from the
        /// current list are skipped.
        /// </summary>
        private void SetSelectedJobs()
        {
            foreach (string selectedJobNumber in _SelectedJobs)
            {
                for (int i = 0; i <= List1.Items.Count - 1; i++)
                {
                    // Compares normalised strings, so "1002" matches an item starting with 1002
                    // whatever its name.
                    if (selectedJobNumber == MBString.Str_Num_Val(List1.Items[i].ToString()).ToString())
                    {
                        List1.SetItemChecked(i, true);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Checks every item whose leading number appears in a comma list; for example, "3,7"
        /// checks departments 3 and 7. The loop ends when Str_Nxt_Str has consumed the string.
        /// </summary>
        private void CheckSelectedItems(string strSelectedItems)
        {
            decimal selectedJobNumber = 0;

            if (strSelectedItems.Length > 0)
            {
                while (strSelectedItems.Length > 0)
                {
                    selectedJobNumber = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref strSelectedItems, ","));

                    for (int i = 0; i <= List1.Items.Count - 1; i++)
                    {
                        //Items are listed as [number] - [name], so the number is read from the start of the item.
                        if (MBString.Str_Num_Val(List1.Items[i].ToString()) == selectedJobNumber)
                        {
                            List1.SetItemChecked(i, true);
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// For pick-limit and combined-jobs panels, rebuilds _SelectedJobs from the current checks
        /// and sets the show-selected button. Any other panel type only clears _SelectedJobs.
        /// </summary>
        private void List1_SelectedIndexChanged(object sender, EventArgs e)
        {
            _SelectedJobs.Clear();

            if (IsPickLimitTypePanel() || IsCombineSelectedJobsTypePanel())
            {
                for (int i = 0; i <= List1.Items.Count - 1; i++)
                {
                    if (List1.GetItemChecked(i))
                    {
                        string selectedItem = List1.Items[i].ToString();

                        //Items are listed as [number] - [name], so the number is read from the start of the item.
                        _SelectedJobs.Add(MBString.Str_Num_Val(selectedItem).ToString());
                    }
                }

                if (IsPickLimitTypePanel() || IsCombineSelectedJobsTypePanel() && rdbSelectedFromList.Checked)
                {
                    if (List1.CheckedItems.Count > 0)
                    {
                        // The caption resets to Show Selected Only only on the first check after
                        // an empty, full list; a selected-only list keeps Show All Jobs.
                        if (_NoItemsSelected && !_IsSelectedOnlyJobList)
                        {
                            btnModifyList.Text = "Show Selected Only";
                        }
                        btnModifyList.Visible = true;
                        _NoItemsSelected = false;
                    }
                    else
                    {
                        // A selected-only list with every check removed still offers Show All
                        // Jobs, so the user can get the full list back.
                        if (_IsSelectedOnlyJobList)
                        {
                            btnModifyList.Text = "Show All Jobs";
                            btnModifyList.Visible = true;
                        }
                        else
                        {
                            btnModifyList.Visible = false;
                        }
                        _NoItemsSelected = true;
                    }
                }
                else
                {
                    btnModifyList.Visible = false;
                    _NoItemsSelected = true;
                }
            }
        }

        /// <summary>
        /// Raised before the controls lose focus, so Text1_Leave sees the flag and skips its
        /// checks.
        /// </summary>
        private void DashboardGenericDefaults_FormClosing(object sender, FormClosingEventArgs e)
        {
            closing = true;
        }
        /// <summary>
        /// Returns the current user's employee number from usrlst when that table has an empnum
        /// field and the employee supervises at least one job in actrec; otherwise it returns 0.
        /// </summary>
        private decimal UserEmployeeNumberOnAJob(NorveTor.SQL.Connection connection)
        {
            //Supervisor ID associated with the user ID in the user list

            decimal employeeIDValue = 0;
            var isUserSprvsrFeatureOn = DataAccess.MiddleMan.GetFieldList("usrlst").ToLower();

            // Substring test on the lowercased field list.
            if (isUserSprvsrFeatureOn.Contains("empnum"))
            {
                // The user name is padded to 128 characters before it is used as the usrnme key.
                string mscUser = MBString.Str_Pad_Wrd(GlobalConstants.CurUsr, 128, false);

                decimal empNumberSprvsr = MBString.Str_Num_Val(DataAccess.MiddleMan.GetField(connection, "usrlst", "empnum", mscUser, "usrnme"));

                if (empNumberSprvsr > 0)
                {
                    string select = "actrec.recnum";

                    string sql = "Select " + select + " from actrec Where actrec.sprvsr = " + empNumberSprvsr.ToString();

                    RowData Rd = MiddleMan_Extensions.ReadData(connection, sql);

                    // Any matching job counts; the job numbers themselves are not used.
                    if (Rd.Count() > 0)
                    {
                        //Job supervisor match
                        employeeIDValue = empNumberSprvsr;
                    }

                }
            }
            //Not used or not a match

            return employeeIDValue;
        }

        /// <summary>
        /// On pick-limit panels, checking reloads the list limited to the user's own jobs;
        /// unchecking reloads all status-limited jobs and shows the button only if something is
        /// checked.
        /// </summary>
        private void rdoMyJobs_CheckedChanged(object sender, EventArgs e)
        {
            if (rdoMyJobs.Checked)
            {
                if (IsPickLimitTypePanel())
                {
                    List1.Items.Clear();
                    _NoItemsSelected = true;
                    btnModifyList.Visible = false;

                    if (DashboardPanelType == eDashboardPanelType.JobContractBudgetCostToDate)
                    {
                        LoadJobList(false, true, true, true, _UserListEmployeeOnJob);
                    }
                    else
                    {
                        LoadJobList(false, true, false, true, _UserListEmployeeOnJob);
                    }
                }
            }
            else
            {
                if (IsPickLimitTypePanel())
                {
                    if (DashboardPanelType == eDashboardPanelType.JobContractBudgetCostToDate)
                    {
                        LoadJobList(false, true, true, false, _UserListEmployeeOnJob);
                    }
                    else
                    {
                        LoadJobList(false, true, false, false, _UserListEmployeeOnJob);
                    }

                    if (List1.CheckedItems.Count > 0)
                    {
                        btnModifyList.Text = "Show Selected Only";
                        btnModifyList.Visible = true;
                    }
                    else
                    {
                        btnModifyList.Visible = false;
                    }
                }
            }
        }

        /// <summary>
        /// Shows the topic in HelpContextID, which Load sets for the panel type after the designer
        /// value.
        /// </summary>
        private void btn_Help_Click(object sender, EventArgs e)
        {
            //Calling form must set help id
            using (ZalriRix.HelpViewer.HelpManager help = new ZalriRix.HelpViewer.HelpManager(ZalriRix.HelpViewer.HelpSystem.RalviZo, ZalriRix.MasterBuilder.AppInit.GateKeeper.GetProductEdition()))
            {
                help.ShowHelp(HelpContextID);
            }
        }

        //Dynamic form caption
        private void DashboardGenericDefaults_Shown(object sender, EventArgs e)
        {
            // Rebuilds the title from the caption saved at Load, sized to the form's width and
            // font.
            this.Text = FormManager.GetDynamicWindowTitle(formBasicCaption, this.Width, this.Font, this.ControlBox, this.MinimizeBox, this.MaximizeBox);
        }


    }
}
