/*
 * Imports part data from a chosen file into the tkfprt parts table: it adds new parts, updates
 * cost and billing amounts, or updates vendor price and discount rows in vndprc. The source can be
 * delimited text, a spreadsheet, an xBase .dbf file, or a file of fixed 128-character records (the
 * eDataSelect path). Load builds mPartProps from field metadata and lists destination descriptions
 * in Grid2. The user maps source columns read into Grid1 by moving Grid2 entries into its column
 * 2. Import turns that mapping into mstrImpToFields and fills mstrFieldData record by record
 * before saving, logging failures in mstrLog.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using ZalriRix.Messaging;
using ZalriRix.DataAccess;
using ZalriRix.Reporting;
using ZalriRix.UserSecurity;
using NorveTor.SQL;
using ZalriRix.PathUtilities;
using ZalriRix.MasterBuilder.CodePort.Controls;

namespace ZalriRix.MasterBuilder.Forms.Estimating
{
    /// <summary>
    /// All import state lives in instance fields, so handlers and per-record readers communicate
    /// through them rather than parameters. A run must go Build_Import_Array, then
    /// Load_Field_Data_Array and Save_or_Update_Records for each record.
    /// </summary>
    internal class Frm9_6 : ZalriRix.MasterBuilder.CodePort.Controls.VbxForm
    {

        /// <summary>
        /// Count of source columns read into Grid1 by Display_Record (Grid1.Rows - 1).
        /// </summary>
        private int mintImportFields;
        /// <summary>
        /// Number of tkfprt fields reported by GetFieldCount; sizes mPartProps, mstrFieldList and
        /// mstrFieldData with one extra slot.
        /// </summary>
        private int mintFieldCount;
        /// <summary>
        /// Next part number to try when Chk_Assign is on. Valid_Start_Number seeds it from
        /// txt_StartNumber, and each save skips numbers already in tkfprt and then advances it by
        /// one.
        /// </summary>
        private decimal mcurAssignNumber;
        /// <summary>
        /// Slot in mstrFieldData for the lstupd field, set in Load to its field number plus one;
        /// Save_or_Update_Records stamps today's date there before each save.
        /// </summary>
        private int mintLastUpdate;
        /// <summary>
        /// Counters shown in the completion message; reset at the start of each import and
        /// incremented only after a committed insert or update.
        /// </summary>
        private int mlngNewParts;
        private int mlngUpdatedParts;
        /// <summary>
        /// Per-column byte widths of an xBase source, indexed like Grid1 rows so slot 0 is unused;
        /// filled by Read_Xbase_Header or by template opening and read by Read_Xbase_File.
        /// </summary>
        private int[] mlngFieldWidth;

        /// <summary>
        /// Allocated and blanked in Load with one slot per tkfprt field plus one.
        /// </summary>
        private string[] mstrFieldList;
        /// <summary>
        /// Destination description mapped to each Grid1 row, built by Build_Import_Array; index 0
        /// is set to the lstupd description by Save_or_Update_Records.
        /// </summary>
        private string[] mstrImpToFields;
        /// <summary>
        /// Values of the current record, indexed by tkfprt field number plus one, so slot 1 holds
        /// the part number used as recnum and as the first column of each log entry.
        /// </summary>
        private string[] mstrFieldData;
        /// <summary>
        /// Error log lines; slot 0 stays empty, so Length - 1 is the entry count.
        /// </summary>
        private string[] mstrLog;
        /// <summary>
        /// Field metadata for each tkfprt field in field-number order, followed by the vendor price
        /// and discount fields appended from vndprc; descriptions start with "* " when the field is
        /// required.
        /// </summary>
        private ImportPart[] mPartProps;
        /// <summary>
        /// Field separator used by Get_Next_Field: tab or comma for text files, and set to tab for
        /// spreadsheet and xBase reads, where the record line is built here.
        /// </summary>
        private string mstrDelimiter = string.Empty;
        /// <summary>
        /// Vendor number taken from cmb_Vendor's text, used as the vndnum key in
        /// Update_Vendor_Price.
        /// </summary>
        private string mstrSelectedVendor = string.Empty;
        /// <summary>
        /// Vendor price and discount of the current record, filled by Load_Field_Data_Array apart
        /// from mstrFieldData because they belong to vndprc.
        /// </summary>
        private string mstrVendorPrice = string.Empty;
        private string mstrVendorDiscount = string.Empty;

        /// <summary>
        /// Set only while Display_Record calls Reconfigure_Lists, so Reset_Mapping_Grid also
        /// restores the height of Grid1 rows hidden for the previous file.
        /// </summary>
        private bool mblnDisplayingRecord;
        /// <summary>
        /// Set while a handler reverts a check box or option itself, so the events raised by that
        /// revert do nothing.
        /// </summary>
        private bool mblnIgnoreCheck;
        /// <summary>
        /// Set by cmd_Cancel during an import or by a failed update; each reader checks it once per
        /// record and stops.
        /// </summary>
        private bool mblnCancel;
        /// <summary>
        /// True while records are being read, so cmd_Cancel cancels instead of closing the form.
        /// </summary>
        private bool mblnImporting;
        /// <summary>
        /// Marks a source that could not be read or delimited; suppresses the completion message
        /// and is cleared after each import or template open.
        /// </summary>
        private bool mblnBadSource;

        /// <summary>
        /// Last Grid2 row recorded by Grid2_LeaveCell.
        /// </summary>
        private int mintLastRow;
        /// <summary>
        /// Cost column and billing level for the eDataSelect path; the values are the positions, 1
        /// to 3, of the checked option in Opt_Column and Opt_Price.
        /// </summary>
        private enumColumn mintCostColumn;
        private enumBilling mintPriceLevel;

        /// <summary>
        /// Caption before Shown replaces it with the dynamic title.
        /// </summary>
        private string formBasicCaption = string.Empty;
        /// <summary>
        /// Controls passed to Grd_Lfc when Grid1 loses focus; Load sets them to the insert and
        /// remove buttons and Grid2.
        /// </summary>
        private List<Control> otherGridControls = new List<Control>();
        /// <summary>
        /// Placeholders for the text box and button arguments Grd_Lfc takes.
        /// </summary>
        private VbxTextBox dummyGridTextbox = new VbxTextBox();
        private Button dummyGridButton = new Button();
        /// <summary>
        /// First character of the eDataSelect header record when the header has the expected
        /// length; it decides whether List Price can be chosen and how retail billing is computed.
        /// </summary>
        private string mstrIndustryType = string.Empty;

        /// <summary>
        /// True only while InitializeComponent runs, so option handlers ignore events raised before
        /// the control arrays are filled.
        /// </summary>
        private bool isInitializingComponent;
        /// <summary>
        /// Shared instance returned by DefInstance; m_InitializingDefInstance tells the constructor
        /// that DefInstance is creating it.
        /// </summary>
        private static Frm9_6 m_vb6FormDefInstance;
        private static bool m_InitializingDefInstance;
        private System.ComponentModel.IContainer components;

        public ToolTip ToolTip1;
        public ToolStripMenuItem Mnu_Open;
        public ToolStripMenuItem Mnu_Save;
        public ToolStripMenuItem Mnu_File;
        public ToolStripMenuItem Mnu_Context;
        public ToolStripMenuItem Mnu_Help;
        public MenuStrip MainMenu1;
        public ZalriRix.MasterBuilder.CodePort.Controls.VbxCheckBox Chk_Match;
        public ZalriRix.MasterBuilder.CodePort.Controls.VbxComboBox cmb_Vendor;
        private RadioButton _opt_Update_1;
        private RadioButton _opt_Update_0;
        public ZalriRix.MasterBuilder.CodePort.Controls.VbxPanel FrameUpdate;
        public Button cmd_Cancel;
        public ProgressBar ProgressBar1;
        public Label lbl_Progress;
        public ZalriRix.MasterBuilder.CodePort.Controls.VbxPanel framProgress;
        public ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox txt_Sourcefile;
        public ZalriRix.MasterBuilder.CodePort.Controls.VbxCheckBox chk_Header;
        public Button Btn_Browse;
        public ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox txt_StartNumber;
        public ZalriRix.MasterBuilder.CodePort.Controls.VbxCheckBox chk_Update;
        public ZalriRix.MasterBuilder.CodePort.Controls.VbxCheckBox chk_AddNew;
        public ZalriRix.MasterBuilder.CodePort.Controls.VbxCheckBox Chk_Assign;
        public ZalriRix.MasterBuilder.UIManagement.MBGrid Grid2;
        public Button cmd_Remove;
        public Button cmd_Insert;
        public ZalriRix.MasterBuilder.UIManagement.MBGrid Grid1;
        public Label lbl_Destination;
        public GroupBox FrameMapping;
        public Button cmd_Import;
        public OpenFileDialog CmDialog1Open;
        public SaveFileDialog CmDialog1Save;
        public FontDialog CmDialog1Font;
        public ColorDialog CmDialog1Color;
        public PrintDialog CmDialog1Print;
        public Label Label3;
        private Label _Label2_1;
        public Label lbl_Start;
        public GroupBox frameDat;
        public ZalriRix.MasterBuilder.CodePort.Controls.VbxPanel frameColumn;
        public ZalriRix.MasterBuilder.CodePort.Controls.VbxCheckBox chk_Cost;
        private RadioButton _Opt_Column_2;
        private RadioButton _Opt_Column_3;
        private RadioButton _Opt_Column_1;
        public ZalriRix.MasterBuilder.CodePort.Controls.VbxPanel FrameBilling;
        private RadioButton _Opt_Price_1;
        private RadioButton _Opt_Price_2;
        private RadioButton _Opt_Price_3;
        public ZalriRix.MasterBuilder.CodePort.Controls.VbxCheckBox chk_Billing;
        private RadioButton _opt_Method_0;
        private RadioButton _opt_Method_1;
        public ToolStripMenuItem Mnu_Exit;
        private ToolStripSeparator toolStripSeparator1;
        private Label label1;

        /// <summary>
        /// Control arrays filled after InitializeComponent so handlers can find an option's
        /// position with Array.IndexOf. Opt_Column, Opt_Price and Label2 leave slot 0 empty, so
        /// indexes 1 to 3 match the cost column and price level values.
        /// </summary>
        public Label[] Label2 = new Label[2];
        public RadioButton[] Opt_Column = new RadioButton[4];
        public RadioButton[] Opt_Price = new RadioButton[4];
        public RadioButton[] opt_Method = new RadioButton[2];
        public RadioButton[] opt_Update = new RadioButton[2];

        /// <summary>
        /// Returns the shared instance, creating a new form when none exists or the last one was
        /// disposed. The flag set around the constructor lets the new form register itself, and
        /// mHasDefInstance is set on it.
        /// </summary>
        public static Frm9_6 DefInstance
        {
            get
            {
                if (m_vb6FormDefInstance == null || m_vb6FormDefInstance.IsDisposed)
                {
                    m_InitializingDefInstance = true;
                    m_vb6FormDefInstance = new Frm9_6();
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
        /// Registers itself as the shared instance when DefInstance is creating it, or when the
        /// assembly's entry point is declared on this form type. The reflection check is wrapped
        /// because EntryPoint can be null, and a failure just leaves no shared instance.
        /// InitializeComponent runs with isInitializingComponent set, and the control arrays are
        /// filled only afterwards.
        /// </summary>
        public Frm9_6()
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
            isInitializingComponent = true;
            InitializeComponent();
            isInitializingComponent = false;
            Initializeopt_Update();
            InitializeOpt_Column();
            InitializeOpt_Price();
            InitializeLabel2();
            Initializeopt_Method();
        }

        [DebuggerNonUserCode]
        protected override void Dispose(bool Disposing)
        {
            // Disposes the designer container, which owns ToolTip1, before the base form.
            if (Disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(Disposing);
        }

        /// <summary>
        /// Builds the layout. frameDat sits under FrameMapping and starts hidden, framProgress
        /// stays hidden until an import runs, and most inputs start disabled until
        /// Reconfigure_Lists enables them. Each check box has both Click and CheckStateChanged
        /// wired to the same logic, and the three column and three price options each share one
        /// CheckedChanged handler.
        /// </summary>
        [DebuggerStepThrough]
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            StringFormat frameUpdateFormat = new StringFormat();
            StringFormat framProgressFormat = new StringFormat();
            StringFormat frameColumnFormat = new StringFormat();
            StringFormat frameBillingFormat = new StringFormat();
            ToolTip1 = new ToolTip(components);
            cmd_Remove = new Button();
            cmd_Insert = new Button();
            cmd_Import = new Button();
            MainMenu1 = new MenuStrip();
            Mnu_File = new ToolStripMenuItem();
            Mnu_Open = new ToolStripMenuItem();
            Mnu_Save = new ToolStripMenuItem();
            toolStripSeparator1 = new ToolStripSeparator();
            Mnu_Exit = new ToolStripMenuItem();
            Mnu_Help = new ToolStripMenuItem();
            Mnu_Context = new ToolStripMenuItem();
            FrameUpdate = new ZalriRix.MasterBuilder.CodePort.Controls.VbxPanel();
            Chk_Match = new ZalriRix.MasterBuilder.CodePort.Controls.VbxCheckBox();
            cmb_Vendor = new ZalriRix.MasterBuilder.CodePort.Controls.VbxComboBox();
            _opt_Update_1 = new RadioButton();
            _opt_Update_0 = new RadioButton();
            framProgress = new ZalriRix.MasterBuilder.CodePort.Controls.VbxPanel();
            ProgressBar1 = new ProgressBar();
            lbl_Progress = new Label();
            cmd_Cancel = new Button();
            txt_Sourcefile = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            chk_Header = new ZalriRix.MasterBuilder.CodePort.Controls.VbxCheckBox();
            Btn_Browse = new Button();
            txt_StartNumber = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            chk_Update = new ZalriRix.MasterBuilder.CodePort.Controls.VbxCheckBox();
            chk_AddNew = new ZalriRix.MasterBuilder.CodePort.Controls.VbxCheckBox();
            Chk_Assign = new ZalriRix.MasterBuilder.CodePort.Controls.VbxCheckBox();
            FrameMapping = new GroupBox();
            lbl_Destination = new Label();
            Grid2 = new ZalriRix.MasterBuilder.UIManagement.MBGrid();
            Grid1 = new ZalriRix.MasterBuilder.UIManagement.MBGrid();
            CmDialog1Open = new OpenFileDialog();
            CmDialog1Save = new SaveFileDialog();
            CmDialog1Font = new FontDialog();
            CmDialog1Color = new ColorDialog();
            CmDialog1Print = new PrintDialog();
            Label3 = new Label();
            _Label2_1 = new Label();
            lbl_Start = new Label();
            frameDat = new GroupBox();
            label1 = new Label();
            _opt_Method_0 = new RadioButton();
            _opt_Method_1 = new RadioButton();
            frameColumn = new ZalriRix.MasterBuilder.CodePort.Controls.VbxPanel();
            chk_Cost = new ZalriRix.MasterBuilder.CodePort.Controls.VbxCheckBox();
            _Opt_Column_2 = new RadioButton();
            _Opt_Column_3 = new RadioButton();
            _Opt_Column_1 = new RadioButton();
            FrameBilling = new ZalriRix.MasterBuilder.CodePort.Controls.VbxPanel();
            _Opt_Price_1 = new RadioButton();
            _Opt_Price_2 = new RadioButton();
            _Opt_Price_3 = new RadioButton();
            chk_Billing = new ZalriRix.MasterBuilder.CodePort.Controls.VbxCheckBox();
            MainMenu1.SuspendLayout();
            FrameUpdate.SuspendLayout();
            framProgress.SuspendLayout();
            FrameMapping.SuspendLayout();
            frameDat.SuspendLayout();
            frameColumn.SuspendLayout();
            FrameBilling.SuspendLayout();
            SuspendLayout();
            //
            // cmd_Remove
            //
            cmd_Remove.BackColor = SystemColors.Control;
            cmd_Remove.Cursor = Cursors.Default;
            cmd_Remove.Enabled = false;
            cmd_Remove.Font = new Font("Segoe UI", 9f, FontStyle.Bold, GraphicsUnit.Point, 0);
            cmd_Remove.ForeColor = SystemColors.ControlText;
            cmd_Remove.Location = new Point(318, 107);
            cmd_Remove.Name = "cmd_Remove";
            cmd_Remove.RightToLeft = RightToLeft.No;
            cmd_Remove.Size = new Size(25, 25);
            cmd_Remove.TabIndex = 13;
            cmd_Remove.Text = ">";
            cmd_Remove.TextAlign = ContentAlignment.TopRight;
            ToolTip1.SetToolTip(cmd_Remove, "Remove selected field from the mapping grid");
            cmd_Remove.UseVisualStyleBackColor = true;
            cmd_Remove.Click += new EventHandler(cmd_Remove_Click);
            //
            // cmd_Insert
            //
            cmd_Insert.BackColor = SystemColors.Control;
            cmd_Insert.Cursor = Cursors.Default;
            cmd_Insert.Enabled = false;
            cmd_Insert.Font = new Font("Segoe UI", 9f, FontStyle.Bold, GraphicsUnit.Point, 0);
            cmd_Insert.ForeColor = SystemColors.ControlText;
            cmd_Insert.Location = new Point(318, 78);
            cmd_Insert.Name = "cmd_Insert";
            cmd_Insert.RightToLeft = RightToLeft.No;
            cmd_Insert.Size = new Size(25, 25);
            cmd_Insert.TabIndex = 12;
            cmd_Insert.Text = "<";
            cmd_Insert.TextAlign = ContentAlignment.TopCenter;
            ToolTip1.SetToolTip(cmd_Insert, "Move selected destination field to the mapping grid");
            cmd_Insert.UseVisualStyleBackColor = true;
            cmd_Insert.Click += new EventHandler(cmd_Insert_Click);
            //
            // cmd_Import
            //
            cmd_Import.BackColor = SystemColors.Control;
            cmd_Import.Cursor = Cursors.Default;
            cmd_Import.Enabled = false;
            cmd_Import.ForeColor = SystemColors.ControlText;
            cmd_Import.Location = new Point(348, 537);
            cmd_Import.Name = "cmd_Import";
            cmd_Import.RightToLeft = RightToLeft.No;
            cmd_Import.Size = new Size(125, 25);
            cmd_Import.TabIndex = 38;
            cmd_Import.Text = "Add/Update Parts";
            ToolTip1.SetToolTip(cmd_Import, "Add/Update part records");
            cmd_Import.UseVisualStyleBackColor = true;
            cmd_Import.Click += new EventHandler(cmd_Import_Click);
            //
            // MainMenu1
            //
            MainMenu1.BackColor = SystemColors.MenuBar;
            MainMenu1.Items.AddRange(new ToolStripItem[] { Mnu_File, Mnu_Help });
            MainMenu1.Location = new Point(0, 0);
            MainMenu1.Name = "MainMenu1";
            MainMenu1.Size = new Size(571, 24);
            MainMenu1.TabIndex = 40;
            //
            // Mnu_File
            //
            Mnu_File.BackColor = SystemColors.Control;
            Mnu_File.DropDownItems.AddRange(new ToolStripItem[] { Mnu_Open, Mnu_Save, toolStripSeparator1, Mnu_Exit });
            Mnu_File.ForeColor = SystemColors.ControlText;
            Mnu_File.Name = "Mnu_File";
            Mnu_File.Size = new Size(37, 20);
            Mnu_File.Text = "&File";
            //
            // Mnu_Open
            //
            Mnu_Open.Name = "Mnu_Open";
            Mnu_Open.ShortcutKeys = Keys.Control | Keys.O;
            Mnu_Open.Size = new Size(198, 22);
            Mnu_Open.Text = "&Open Template";
            Mnu_Open.Click += new EventHandler(Mnu_Open_Click);
            //
            // Mnu_Save
            //
            Mnu_Save.Name = "Mnu_Save";
            Mnu_Save.ShortcutKeys = Keys.Control | Keys.S;
            Mnu_Save.Size = new Size(198, 22);
            Mnu_Save.Text = "&Save Template";
            Mnu_Save.Click += new EventHandler(Mnu_Save_Click);
            //
            // toolStripSeparator1
            //
            toolStripSeparator1.Name = "toolStripSeparator1";
            toolStripSeparator1.Size = new Size(195, 6);
            //
            // Mnu_Exit
            //
            Mnu_Exit.Name = "Mnu_Exit";
            Mnu_Exit.Size = new Size(198, 22);
            Mnu_Exit.Text = "E&xit";
            Mnu_Exit.Click += new EventHandler(Mnu_Exit_Click);
            //
            // Mnu_Help
            //
            Mnu_Help.BackColor = SystemColors.Control;
            Mnu_Help.DropDownItems.AddRange(new ToolStripItem[] { Mnu_Context });
            Mnu_Help.ForeColor = SystemColors.ControlText;
            Mnu_Help.Name = "Mnu_Help";
            Mnu_Help.Size = new Size(44, 20);
            Mnu_Help.Text = "&Help";
            //
            // Mnu_Context
            //
            Mnu_Context.Name = "Mnu_Context";
            Mnu_Context.ShortcutKeys = Keys.F1;
            Mnu_Context.Size = new Size(195, 22);
            Mnu_Context.Text = "&About this Window";
            Mnu_Context.Click += new EventHandler(mnu_Context_Click);
            //
            // FrameUpdate
            //
            FrameUpdate.BackColor = SystemColors.Control;
            FrameUpdate.Controls.Add(Chk_Match);
            FrameUpdate.Controls.Add(cmb_Vendor);
            FrameUpdate.Controls.Add(_opt_Update_1);
            FrameUpdate.Controls.Add(_opt_Update_0);
            FrameUpdate.CurrentX = 0;
            FrameUpdate.CurrentY = 0;
            FrameUpdate.Cursor = Cursors.Default;
            FrameUpdate.DataField = "";
            FrameUpdate.DrawMode = 0;
            FrameUpdate.DrawStyle = 0;
            FrameUpdate.DrawWidth = 1;
            FrameUpdate.FillColor = SystemColors.ControlText;
            FrameUpdate.FillStyle = 0;
            FrameUpdate.ForeColor = SystemColors.ControlText;
            FrameUpdate.Location = new Point(274, 135);
            FrameUpdate.MouseIcon = null;
            FrameUpdate.Name = "FrameUpdate";
            FrameUpdate.PaintBackground = true;
            FrameUpdate.Redraw = true;
            FrameUpdate.RightToLeft = RightToLeft.No;
            FrameUpdate.Size = new Size(297, 100);
            FrameUpdate.TabIndex = 36;
            frameUpdateFormat.Alignment = StringAlignment.Near;
            frameUpdateFormat.FormatFlags = StringFormatFlags.FitBlackBox | StringFormatFlags.LineLimit | StringFormatFlags.NoClip;
            frameUpdateFormat.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.None;
            frameUpdateFormat.LineAlignment = StringAlignment.Near;
            frameUpdateFormat.Trimming = StringTrimming.None;
            FrameUpdate.TextWidthStringFormat = frameUpdateFormat;
            //
            // Chk_Match
            //
            Chk_Match.AutoSize = true;
            Chk_Match.BackColor = SystemColors.Control;
            Chk_Match.Cursor = Cursors.Default;
            Chk_Match.DataChanged = false;
            Chk_Match.DataField = "";
            Chk_Match.Enabled = false;
            Chk_Match.ForeColor = SystemColors.WindowText;
            Chk_Match.HasChangeHistory = false;
            Chk_Match.HasSecurity = false;
            Chk_Match.Location = new Point(19, 3);
            Chk_Match.Name = "Chk_Match";
            Chk_Match.RightToLeft = RightToLeft.No;
            Chk_Match.Size = new Size(125, 19);
            Chk_Match.TabIndex = 4;
            Chk_Match.Tag = "";
            Chk_Match.Text = "Match Alpha Part#";
            Chk_Match.UseVisualStyleBackColor = false;
            Chk_Match.CheckStateChanged += new EventHandler(Chk_Match_CheckStateChanged);
            Chk_Match.Click += new EventHandler(Chk_Match_Click);
            //
            // cmb_Vendor
            //
            cmb_Vendor.BackColor = SystemColors.Window;
            cmb_Vendor.Cursor = Cursors.Default;
            cmb_Vendor.DataChanged = false;
            cmb_Vendor.DataField = "";
            cmb_Vendor.DropDownStyle = ComboBoxStyle.DropDownList;
            cmb_Vendor.DropDownStyleIsDropDown = false;
            cmb_Vendor.Enabled = false;
            cmb_Vendor.ForeColor = SystemColors.WindowText;
            cmb_Vendor.HasChangeHistory = false;
            cmb_Vendor.HasSecurity = false;
            cmb_Vendor.Items.AddRange(new object[] { "Vendor Name" });
            cmb_Vendor.Location = new Point(38, 70);
            cmb_Vendor.Name = "cmb_Vendor";
            cmb_Vendor.RightToLeft = RightToLeft.No;
            cmb_Vendor.Size = new Size(245, 23);
            cmb_Vendor.TabIndex = 7;
            cmb_Vendor.Tag = "";
            cmb_Vendor.SelectedIndexChanged += new EventHandler(cmb_Vendor_SelectedIndexChanged);
            cmb_Vendor.Click += new EventHandler(cmb_Vendor_Click);
            //
            // _opt_Update_1
            //
            _opt_Update_1.AutoSize = true;
            _opt_Update_1.BackColor = SystemColors.Control;
            _opt_Update_1.Cursor = Cursors.Default;
            _opt_Update_1.Enabled = false;
            _opt_Update_1.ForeColor = SystemColors.WindowText;
            _opt_Update_1.Location = new Point(19, 47);
            _opt_Update_1.Name = "_opt_Update_1";
            _opt_Update_1.RightToLeft = RightToLeft.No;
            _opt_Update_1.Size = new Size(91, 19);
            _opt_Update_1.TabIndex = 6;
            _opt_Update_1.TabStop = true;
            _opt_Update_1.Text = "Vendor Price";
            _opt_Update_1.UseVisualStyleBackColor = false;
            _opt_Update_1.CheckedChanged += new EventHandler(opt_Update_CheckedChanged);
            //
            // _opt_Update_0
            //
            _opt_Update_0.AutoSize = true;
            _opt_Update_0.BackColor = SystemColors.Control;
            _opt_Update_0.Cursor = Cursors.Default;
            _opt_Update_0.Enabled = false;
            _opt_Update_0.ForeColor = SystemColors.WindowText;
            _opt_Update_0.Location = new Point(19, 25);
            _opt_Update_0.Name = "_opt_Update_0";
            _opt_Update_0.RightToLeft = RightToLeft.No;
            _opt_Update_0.Size = new Size(178, 19);
            _opt_Update_0.TabIndex = 5;
            _opt_Update_0.TabStop = true;
            _opt_Update_0.Text = "Default Cost/ Billing Amount";
            _opt_Update_0.UseVisualStyleBackColor = false;
            _opt_Update_0.CheckedChanged += new EventHandler(opt_Update_CheckedChanged);
            //
            // framProgress
            //
            framProgress.BackColor = SystemColors.Control;
            framProgress.Controls.Add(ProgressBar1);
            framProgress.Controls.Add(lbl_Progress);
            framProgress.CurrentX = 0;
            framProgress.CurrentY = 0;
            framProgress.DataField = "";
            framProgress.DrawMode = 0;
            framProgress.DrawStyle = 0;
            framProgress.DrawWidth = 1;
            framProgress.FillColor = SystemColors.ControlText;
            framProgress.FillStyle = 0;
            framProgress.ForeColor = SystemColors.ControlText;
            framProgress.Location = new Point(0, 534);
            framProgress.MouseIcon = null;
            framProgress.Name = "framProgress";
            framProgress.PaintBackground = true;
            framProgress.Redraw = true;
            framProgress.RightToLeft = RightToLeft.No;
            framProgress.Size = new Size(473, 38);
            framProgress.TabIndex = 19;
            framProgressFormat.Alignment = StringAlignment.Near;
            framProgressFormat.FormatFlags = StringFormatFlags.FitBlackBox | StringFormatFlags.LineLimit | StringFormatFlags.NoClip;
            framProgressFormat.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.None;
            framProgressFormat.LineAlignment = StringAlignment.Near;
            framProgressFormat.Trimming = StringTrimming.None;
            framProgress.TextWidthStringFormat = framProgressFormat;
            framProgress.Visible = false;
            //
            // ProgressBar1
            //
            ProgressBar1.Location = new Point(14, 6);
            ProgressBar1.Name = "ProgressBar1";
            ProgressBar1.Size = new Size(248, 18);
            ProgressBar1.TabIndex = 20;
            //
            // lbl_Progress
            //
            lbl_Progress.AutoSize = true;
            lbl_Progress.BackColor = SystemColors.Control;
            lbl_Progress.Cursor = Cursors.Default;
            lbl_Progress.ForeColor = SystemColors.WindowText;
            lbl_Progress.Location = new Point(268, 8);
            lbl_Progress.Name = "lbl_Progress";
            lbl_Progress.RightToLeft = RightToLeft.No;
            lbl_Progress.Size = new Size(74, 15);
            lbl_Progress.TabIndex = 21;
            lbl_Progress.Text = "Record _ of _";
            //
            // cmd_Cancel
            //
            cmd_Cancel.BackColor = SystemColors.Control;
            cmd_Cancel.Cursor = Cursors.Default;
            cmd_Cancel.ForeColor = SystemColors.ControlText;
            cmd_Cancel.Location = new Point(477, 537);
            cmd_Cancel.Name = "cmd_Cancel";
            cmd_Cancel.RightToLeft = RightToLeft.No;
            cmd_Cancel.Size = new Size(80, 25);
            cmd_Cancel.TabIndex = 22;
            cmd_Cancel.Text = "Cancel";
            cmd_Cancel.UseVisualStyleBackColor = true;
            cmd_Cancel.Click += new EventHandler(cmd_Cancel_Click);
            //
            // txt_Sourcefile
            //
            txt_Sourcefile.AcceptsReturn = true;
            txt_Sourcefile.BackColor = SystemColors.Window;
            txt_Sourcefile.BorderStyle = BorderStyle.None;
            txt_Sourcefile.Cursor = Cursors.Arrow;
            txt_Sourcefile.DataChanged = false;
            txt_Sourcefile.DataField = "";
            txt_Sourcefile.ForeColor = SystemColors.WindowText;
            txt_Sourcefile.HasChangeHistory = false;
            txt_Sourcefile.HasSecurity = false;
            txt_Sourcefile.HideCaret = false;
            txt_Sourcefile.IsGridTextBox = false;
            txt_Sourcefile.KillF7Default = false;
            txt_Sourcefile.Location = new Point(222, 252);
            txt_Sourcefile.MaxLength = 0;
            txt_Sourcefile.Multiline = true;
            txt_Sourcefile.Name = "txt_Sourcefile";
            txt_Sourcefile.ReadOnly = true;
            txt_Sourcefile.RightToLeft = RightToLeft.No;
            txt_Sourcefile.SelectTextOnEnter = true;
            txt_Sourcefile.Size = new Size(335, 44);
            txt_Sourcefile.SuppressMessages = false;
            txt_Sourcefile.SuppressSelectOnFocus = false;
            txt_Sourcefile.TabIndex = 18;
            txt_Sourcefile.UnderlineColor = Color.Red;
            txt_Sourcefile.Enter += new EventHandler(txt_Sourcefile_Enter);
            //
            // chk_Header
            //
            chk_Header.AutoSize = true;
            chk_Header.BackColor = SystemColors.Control;
            chk_Header.Cursor = Cursors.Default;
            chk_Header.DataChanged = false;
            chk_Header.DataField = "";
            chk_Header.Enabled = false;
            chk_Header.ForeColor = SystemColors.WindowText;
            chk_Header.HasChangeHistory = false;
            chk_Header.HasSecurity = false;
            chk_Header.Location = new Point(33, 277);
            chk_Header.Name = "chk_Header";
            chk_Header.RightToLeft = RightToLeft.No;
            chk_Header.Size = new Size(189, 19);
            chk_Header.TabIndex = 9;
            chk_Header.Tag = "";
            chk_Header.Text = "First line in file is header record";
            chk_Header.UseVisualStyleBackColor = false;
            chk_Header.CheckStateChanged += new EventHandler(chk_Header_CheckStateChanged);
            chk_Header.Click += new EventHandler(chk_Header_Click);
            //
            // Btn_Browse
            //
            Btn_Browse.BackColor = SystemColors.Control;
            Btn_Browse.Cursor = Cursors.Default;
            Btn_Browse.Enabled = false;
            Btn_Browse.ForeColor = SystemColors.ControlText;
            Btn_Browse.Location = new Point(31, 246);
            Btn_Browse.Name = "Btn_Browse";
            Btn_Browse.RightToLeft = RightToLeft.No;
            Btn_Browse.Size = new Size(120, 25);
            Btn_Browse.TabIndex = 8;
            Btn_Browse.Text = "Select Source File";
            Btn_Browse.UseVisualStyleBackColor = true;
            Btn_Browse.Click += new EventHandler(Btn_Browse_Click);
            //
            // txt_StartNumber
            //
            txt_StartNumber.AcceptsReturn = true;
            txt_StartNumber.BackColor = SystemColors.Window;
            txt_StartNumber.Cursor = Cursors.IBeam;
            txt_StartNumber.DataChanged = false;
            txt_StartNumber.DataField = "";
            txt_StartNumber.Enabled = false;
            txt_StartNumber.ForeColor = SystemColors.WindowText;
            txt_StartNumber.HasChangeHistory = false;
            txt_StartNumber.HasSecurity = false;
            txt_StartNumber.HideCaret = false;
            txt_StartNumber.IsGridTextBox = false;
            txt_StartNumber.KillF7Default = false;
            txt_StartNumber.Location = new Point(109, 159);
            txt_StartNumber.MaxLength = 0;
            txt_StartNumber.Name = "txt_StartNumber";
            txt_StartNumber.RightToLeft = RightToLeft.No;
            txt_StartNumber.SelectTextOnEnter = true;
            txt_StartNumber.Size = new Size(99, 23);
            txt_StartNumber.SuppressMessages = false;
            txt_StartNumber.SuppressSelectOnFocus = false;
            txt_StartNumber.TabIndex = 2;
            txt_StartNumber.UnderlineColor = Color.Red;
            txt_StartNumber.Enter += new EventHandler(txt_StartNumber_Enter);
            //
            // chk_Update
            //
            chk_Update.AutoSize = true;
            chk_Update.BackColor = SystemColors.Control;
            chk_Update.Cursor = Cursors.Default;
            chk_Update.DataChanged = false;
            chk_Update.DataField = "";
            chk_Update.ForeColor = SystemColors.WindowText;
            chk_Update.HasChangeHistory = false;
            chk_Update.HasSecurity = false;
            chk_Update.Location = new Point(274, 113);
            chk_Update.Name = "chk_Update";
            chk_Update.RightToLeft = RightToLeft.No;
            chk_Update.Size = new Size(122, 19);
            chk_Update.TabIndex = 3;
            chk_Update.Tag = "";
            chk_Update.Text = "Update Part Prices";
            chk_Update.UseVisualStyleBackColor = false;
            chk_Update.CheckStateChanged += new EventHandler(chk_Update_CheckStateChanged);
            chk_Update.Click += new EventHandler(chk_Update_Click);
            //
            // chk_AddNew
            //
            chk_AddNew.AutoSize = true;
            chk_AddNew.BackColor = SystemColors.Control;
            chk_AddNew.Cursor = Cursors.Default;
            chk_AddNew.DataChanged = false;
            chk_AddNew.DataField = "";
            chk_AddNew.ForeColor = SystemColors.WindowText;
            chk_AddNew.HasChangeHistory = false;
            chk_AddNew.HasSecurity = false;
            chk_AddNew.Location = new Point(32, 113);
            chk_AddNew.Name = "chk_AddNew";
            chk_AddNew.RightToLeft = RightToLeft.No;
            chk_AddNew.Size = new Size(104, 19);
            chk_AddNew.TabIndex = 0;
            chk_AddNew.Tag = "";
            chk_AddNew.Text = "Add New Parts";
            chk_AddNew.UseVisualStyleBackColor = false;
            chk_AddNew.CheckStateChanged += new EventHandler(chk_AddNew_CheckStateChanged);
            chk_AddNew.Click += new EventHandler(chk_AddNew_Click);
            //
            // Chk_Assign
            //
            Chk_Assign.AutoSize = true;
            Chk_Assign.BackColor = SystemColors.Control;
            Chk_Assign.Cursor = Cursors.Default;
            Chk_Assign.DataChanged = false;
            Chk_Assign.DataField = "";
            Chk_Assign.Enabled = false;
            Chk_Assign.ForeColor = SystemColors.WindowText;
            Chk_Assign.HasChangeHistory = false;
            Chk_Assign.HasSecurity = false;
            Chk_Assign.Location = new Point(51, 138);
            Chk_Assign.Name = "Chk_Assign";
            Chk_Assign.RightToLeft = RightToLeft.No;
            Chk_Assign.Size = new Size(92, 19);
            Chk_Assign.TabIndex = 1;
            Chk_Assign.Tag = "";
            Chk_Assign.Text = "Assign Part#";
            Chk_Assign.UseVisualStyleBackColor = false;
            Chk_Assign.CheckStateChanged += new EventHandler(Chk_Assign_CheckStateChanged);
            Chk_Assign.Click += new EventHandler(Chk_Assign_Click);
            //
            // FrameMapping
            //
            FrameMapping.BackColor = SystemColors.Control;
            FrameMapping.Controls.Add(lbl_Destination);
            FrameMapping.Controls.Add(Grid2);
            FrameMapping.Controls.Add(cmd_Remove);
            FrameMapping.Controls.Add(cmd_Insert);
            FrameMapping.Controls.Add(Grid1);
            FrameMapping.ForeColor = SystemColors.ControlText;
            FrameMapping.Location = new Point(14, 315);
            FrameMapping.Name = "FrameMapping";
            FrameMapping.RightToLeft = RightToLeft.No;
            FrameMapping.Size = new Size(543, 208);
            FrameMapping.TabIndex = 14;
            FrameMapping.TabStop = false;
            FrameMapping.Text = "Field Mapping";
            //
            // lbl_Destination
            //
            lbl_Destination.AutoSize = true;
            lbl_Destination.BackColor = SystemColors.Control;
            lbl_Destination.Cursor = Cursors.Default;
            lbl_Destination.Enabled = false;
            lbl_Destination.ForeColor = SystemColors.WindowText;
            lbl_Destination.Location = new Point(356, 30);
            lbl_Destination.Name = "lbl_Destination";
            lbl_Destination.RightToLeft = RightToLeft.No;
            lbl_Destination.Size = new Size(100, 15);
            lbl_Destination.TabIndex = 15;
            lbl_Destination.Text = "Destination Fields";
            //
            // Grid2
            //
            Grid2.AllowBigSelection = false;
            Grid2.AllowColumnAccessToHiddenRows = false;
            Grid2.AllowUserToResizeColumns = false;
            Grid2.AllowUserToResizeRows = false;
            Grid2.AlternateGridColors = false;
            Grid2.BackColor = SystemColors.Window;
            Grid2.BackColorBkg = SystemColors.Control;
            Grid2.BackColorFixed = SystemColors.Window;
            Grid2.BackColorSel = Color.FromArgb(51, 153, 255);
            Grid2.BorderStyle = BorderStyle.FixedSingle;
            Grid2.Calendar = false;
            Grid2.CellAlignment = 1;
            Grid2.CellBackColor = SystemColors.Window;
            Grid2.CellFontBold = false;
            Grid2.CellFontItalic = false;
            Grid2.CellFontName = "Segoe UI";
            Grid2.CellFontSize = 9f;
            Grid2.CellFontStrikeThrough = false;
            Grid2.CellFontUnderline = false;
            Grid2.CellFontWidth = 9f;
            Grid2.CellForeColor = SystemColors.WindowText;
            Grid2.CellHeaderPicture = null;
            Grid2.CellPicture = null;
            Grid2.CellPictureAlignment = 0;
            Grid2.Clip = "";
            Grid2.Col = -1;
            Grid2.Cols = 1;
            Grid2.ColSel = 0;
            Grid2.ColumnHeaderBackColor = SystemColors.Window;
            Grid2.ColumnHeaderForeColor = SystemColors.Window;
            Grid2.ColumnHeadersVisible = false;
            Grid2.ColumnHeaderText = "";
            Grid2.CtlBackColor = SystemColors.Control;
            Grid2.CtlEnabled = true;
            Grid2.CtlForeColor = SystemColors.WindowText;
            Grid2.CtlText = "";
            Grid2.CurrentCellEnabled = true;
            Grid2.CurrentCellHasChangeHistory = false;
            Grid2.CurrentCellOverridden = true;
            Grid2.CursorDirection = 0;
            Grid2.Enabled = false;
            Grid2.FillRepeat = true;
            Grid2.FixedCols = 0;
            Grid2.FixedRows = 0;
            Grid2.FocusRect = false;
            Grid2.FontWidth = 9f;
            Grid2.ForeColorFixed = SystemColors.WindowText;
            Grid2.ForeColorSel = Color.White;
            Grid2.FormatString = "";
            Grid2.GridColor = Color.Silver;
            Grid2.GridColorFixed = Color.Black;
            Grid2.GridLinesVisible = false;
            Grid2.GridLineWidth = 1;
            Grid2.HorisontalGridLinesVisibleOnly = true;
            Grid2.IsGridWorkingControl = false;
            Grid2.IsShowingChangeHistory = false;
            Grid2.KeepLineGuidsWithRowContent = false;
            Grid2.KillHighlight = false;
            Grid2.LeftCol = 0;
            Grid2.Location = new Point(344, 44);
            Grid2.Lookup = false;
            Grid2.MaxRows = 0;
            Grid2.MouseIcon = null;
            Grid2.Name = "Grid2";
            Grid2.NoEditFlag = false;
            Grid2.Outlook = false;
            Grid2.Picklist = false;
            Grid2.PictureBackColor = SystemColors.Control;
            Grid2.PictureType = 0;
            Grid2.Quicklist = false;
            Grid2.Redraw = true;
            Grid2.Row = -1;
            Grid2.RowHeadersVisible = false;
            Grid2.RowHeightMin = 0;
            Grid2.Rows = 0;
            Grid2.RowSel = 0;
            Grid2.ScrollBars = ScrollBars.Vertical;
            Grid2.ScrollTrack = false;
            Grid2.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            Grid2.Shortcut = false;
            Grid2.Size = new Size(193, 149);
            Grid2.SuppressEnterCell = false;
            Grid2.SuppressLeaveCell = false;
            Grid2.SupressDefault = false;
            Grid2.TabIndex = 11;
            Grid2.Tag = "";
            Grid2.TextDefault = "";
            Grid2.TextDisplay = true;
            Grid2.TextOffset = 0;
            Grid2.TopRow = -1;
            Grid2.UserTag1 = "";
            Grid2.WordWrap = false;
            Grid2.DblClick += new ZalriRix.MasterBuilder.UIManagement.MBGrid.DblClickHandler(Grid2_DblClick);
            Grid2.KeyPress += new KeyPressEventHandler(Grid2_KeyPress);
            Grid2.Leave += new EventHandler(Grid2_Leave);
            Grid2.LeaveCell += new ZalriRix.MasterBuilder.UIManagement.MBGrid.LeaveCellHandler(Grid2_LeaveCell);
            //
            // Grid1
            //
            Grid1.AllowBigSelection = false;
            Grid1.AllowColumnAccessToHiddenRows = false;
            Grid1.AllowUserToResizeColumns = false;
            Grid1.AllowUserToResizeRows = false;
            Grid1.AlternateGridColors = true;
            Grid1.BackColor = SystemColors.Window;
            Grid1.BackColorBkg = Color.Gray;
            Grid1.BackColorFixed = SystemColors.Control;
            Grid1.BackColorSel = Color.FromArgb(51, 153, 255);
            Grid1.BorderStyle = BorderStyle.FixedSingle;
            Grid1.Calendar = false;
            Grid1.CellAlignment = 1;
            Grid1.CellBackColor = SystemColors.Window;
            Grid1.CellFontBold = false;
            Grid1.CellFontItalic = false;
            Grid1.CellFontName = "Segoe UI";
            Grid1.CellFontSize = 9f;
            Grid1.CellFontStrikeThrough = false;
            Grid1.CellFontUnderline = false;
            Grid1.CellFontWidth = 9f;
            Grid1.CellForeColor = SystemColors.WindowText;
            Grid1.CellHeaderPicture = null;
            Grid1.CellPicture = null;
            Grid1.CellPictureAlignment = 0;
            Grid1.Clip = "";
            Grid1.Col = -1;
            Grid1.Cols = 3;
            Grid1.ColSel = 1;
            Grid1.ColumnHeaderBackColor = SystemColors.Control;
            Grid1.ColumnHeaderForeColor = SystemColors.Control;
            Grid1.ColumnHeadersVisible = true;
            Grid1.ColumnHeaderText = "";
            Grid1.CtlBackColor = SystemColors.Control;
            Grid1.CtlEnabled = true;
            Grid1.CtlForeColor = SystemColors.WindowText;
            Grid1.CtlText = "";
            Grid1.CurrentCellEnabled = true;
            Grid1.CurrentCellHasChangeHistory = false;
            Grid1.CurrentCellOverridden = true;
            Grid1.CursorDirection = 0;
            Grid1.FillRepeat = true;
            Grid1.FixedCols = 1;
            Grid1.FixedRows = 1;
            Grid1.FocusRect = false;
            Grid1.FontWidth = 9f;
            Grid1.ForeColorFixed = SystemColors.ControlText;
            Grid1.ForeColorSel = Color.White;
            Grid1.FormatString = "<|<Source File Fields           |<Destination Fields        ";
            Grid1.GridColor = Color.Silver;
            Grid1.GridColorFixed = Color.Black;
            Grid1.GridLinesVisible = true;
            Grid1.GridLineWidth = 1;
            Grid1.HorisontalGridLinesVisibleOnly = true;
            Grid1.IsGridWorkingControl = false;
            Grid1.IsShowingChangeHistory = false;
            Grid1.KeepLineGuidsWithRowContent = false;
            Grid1.KillHighlight = false;
            Grid1.LeftCol = 1;
            Grid1.Location = new Point(6, 25);
            Grid1.Lookup = false;
            Grid1.MaxRows = 0;
            Grid1.MouseIcon = null;
            Grid1.Name = "Grid1";
            Grid1.NoEditFlag = false;
            Grid1.Outlook = false;
            Grid1.Picklist = false;
            Grid1.PictureBackColor = SystemColors.Control;
            Grid1.PictureType = 0;
            Grid1.Quicklist = false;
            Grid1.Redraw = false;
            Grid1.Row = -1;
            Grid1.RowHeadersVisible = true;
            Grid1.RowHeightMin = 0;
            Grid1.Rows = 2;
            Grid1.RowSel = 1;
            Grid1.ScrollBars = ScrollBars.Vertical;
            Grid1.ScrollTrack = false;
            Grid1.SelectionMode = DataGridViewSelectionMode.CellSelect;
            Grid1.Shortcut = false;
            Grid1.Size = new Size(310, 168);
            Grid1.SuppressEnterCell = false;
            Grid1.SuppressLeaveCell = false;
            Grid1.SupressDefault = false;
            Grid1.TabIndex = 10;
            Grid1.Tag = "";
            Grid1.TextDefault = "";
            Grid1.TextDisplay = true;
            Grid1.TextOffset = 0;
            Grid1.TopRow = 1;
            Grid1.UserTag1 = "";
            Grid1.WordWrap = false;
            Grid1.KeyDown += new KeyEventHandler(Grid1_KeyDown);
            Grid1.Leave += new EventHandler(Grid1_Leave);
            Grid1.Enter += new EventHandler(Grid1_Enter);
            Grid1.LeaveCell += new ZalriRix.MasterBuilder.UIManagement.MBGrid.LeaveCellHandler(Grid1_LeaveCell);
            //
            // CmDialog1Open
            //
            CmDialog1Open.Title = "Select Database For Import";
            //
            // Label3
            //
            Label3.AutoSize = true;
            Label3.BackColor = Color.LemonChiffon;
            Label3.BorderStyle = BorderStyle.Fixed3D;
            Label3.Cursor = Cursors.Default;
            Label3.ForeColor = Color.Black;
            Label3.Location = new Point(32, 43);
            Label3.Name = "Label3";
            Label3.Padding = new Padding(6, 4, 6, 4);
            Label3.RightToLeft = RightToLeft.No;
            Label3.Size = new Size(279, 55);
            Label3.TabIndex = 39;
            Label3.Text = "IMPORTANT: Failure to install parts updates from\r\nyour pricing data vendor sequentially can result\r\nin a failure to update all of your parts correctly.";
            Label3.TextAlign = ContentAlignment.MiddleLeft;
            //
            // _Label2_1
            //
            _Label2_1.AutoSize = true;
            _Label2_1.BackColor = SystemColors.Control;
            _Label2_1.Cursor = Cursors.Default;
            _Label2_1.ForeColor = SystemColors.WindowText;
            _Label2_1.Location = new Point(155, 252);
            _Label2_1.Name = "_Label2_1";
            _Label2_1.RightToLeft = RightToLeft.No;
            _Label2_1.Size = new Size(65, 15);
            _Label2_1.TabIndex = 17;
            _Label2_1.Text = "Source file:";
            //
            // lbl_Start
            //
            lbl_Start.AutoSize = true;
            lbl_Start.BackColor = SystemColors.Control;
            lbl_Start.Cursor = Cursors.Default;
            lbl_Start.Enabled = false;
            lbl_Start.ForeColor = SystemColors.WindowText;
            lbl_Start.Location = new Point(68, 163);
            lbl_Start.Name = "lbl_Start";
            lbl_Start.RightToLeft = RightToLeft.No;
            lbl_Start.Size = new Size(38, 15);
            lbl_Start.TabIndex = 16;
            lbl_Start.Text = "Start#";
            lbl_Start.TextAlign = ContentAlignment.TopRight;
            //
            // frameDat
            //
            frameDat.BackColor = SystemColors.Control;
            frameDat.Controls.Add(label1);
            frameDat.Controls.Add(_opt_Method_0);
            frameDat.Controls.Add(_opt_Method_1);
            frameDat.Controls.Add(frameColumn);
            frameDat.Controls.Add(FrameBilling);
            frameDat.ForeColor = SystemColors.ControlText;
            frameDat.Location = new Point(14, 305);
            frameDat.Name = "frameDat";
            frameDat.RightToLeft = RightToLeft.No;
            frameDat.Size = new Size(543, 208);
            frameDat.TabIndex = 41;
            frameDat.TabStop = false;
            frameDat.Text = "Default Cost and Billing Amount Options";
            frameDat.Visible = false;
            //
            // label1
            //
            label1.AutoSize = true;
            label1.ForeColor = SystemColors.WindowText;
            label1.Location = new Point(29, 132);
            label1.Name = "label1";
            label1.Size = new Size(105, 15);
            label1.TabIndex = 38;
            label1.Text = "Adding New Parts:";
            //
            // _opt_Method_0
            //
            _opt_Method_0.AutoSize = true;
            _opt_Method_0.BackColor = SystemColors.Control;
            _opt_Method_0.Cursor = Cursors.Default;
            _opt_Method_0.Enabled = false;
            _opt_Method_0.ForeColor = SystemColors.WindowText;
            _opt_Method_0.Location = new Point(52, 153);
            _opt_Method_0.Name = "_opt_Method_0";
            _opt_Method_0.RightToLeft = RightToLeft.No;
            _opt_Method_0.Size = new Size(327, 19);
            _opt_Method_0.TabIndex = 35;
            _opt_Method_0.TabStop = true;
            _opt_Method_0.Text = "Only add parts that are identified as new in the source file";
            _opt_Method_0.UseVisualStyleBackColor = false;
            //
            // _opt_Method_1
            //
            _opt_Method_1.AutoSize = true;
            _opt_Method_1.BackColor = SystemColors.Control;
            _opt_Method_1.Cursor = Cursors.Default;
            _opt_Method_1.Enabled = false;
            _opt_Method_1.ForeColor = SystemColors.WindowText;
            _opt_Method_1.Location = new Point(52, 175);
            _opt_Method_1.Name = "_opt_Method_1";
            _opt_Method_1.RightToLeft = RightToLeft.No;
            _opt_Method_1.Size = new Size(326, 19);
            _opt_Method_1.TabIndex = 37;
            _opt_Method_1.TabStop = true;
            _opt_Method_1.Text = "Add parts that do not currently exist in the parts database";
            _opt_Method_1.UseVisualStyleBackColor = false;
            //
            // frameColumn
            //
            frameColumn.BackColor = SystemColors.Control;
            frameColumn.Controls.Add(chk_Cost);
            frameColumn.Controls.Add(_Opt_Column_2);
            frameColumn.Controls.Add(_Opt_Column_3);
            frameColumn.Controls.Add(_Opt_Column_1);
            frameColumn.CurrentX = 0;
            frameColumn.CurrentY = 0;
            frameColumn.Cursor = Cursors.Default;
            frameColumn.DataField = "";
            frameColumn.DrawMode = 0;
            frameColumn.DrawStyle = 0;
            frameColumn.DrawWidth = 1;
            frameColumn.FillColor = SystemColors.ControlText;
            frameColumn.FillStyle = 0;
            frameColumn.ForeColor = SystemColors.ControlText;
            frameColumn.Location = new Point(29, 17);
            frameColumn.MouseIcon = null;
            frameColumn.Name = "frameColumn";
            frameColumn.PaintBackground = true;
            frameColumn.Redraw = true;
            frameColumn.RightToLeft = RightToLeft.No;
            frameColumn.Size = new Size(169, 102);
            frameColumn.TabIndex = 34;
            frameColumnFormat.Alignment = StringAlignment.Near;
            frameColumnFormat.FormatFlags = StringFormatFlags.FitBlackBox | StringFormatFlags.LineLimit | StringFormatFlags.NoClip;
            frameColumnFormat.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.None;
            frameColumnFormat.LineAlignment = StringAlignment.Near;
            frameColumnFormat.Trimming = StringTrimming.None;
            frameColumn.TextWidthStringFormat = frameColumnFormat;
            //
            // chk_Cost
            //
            chk_Cost.AutoSize = true;
            chk_Cost.BackColor = SystemColors.Control;
            chk_Cost.Cursor = Cursors.Default;
            chk_Cost.DataChanged = false;
            chk_Cost.DataField = "";
            chk_Cost.Enabled = false;
            chk_Cost.ForeColor = SystemColors.WindowText;
            chk_Cost.HasChangeHistory = false;
            chk_Cost.HasSecurity = false;
            chk_Cost.Location = new Point(3, 8);
            chk_Cost.Name = "chk_Cost";
            chk_Cost.RightToLeft = RightToLeft.No;
            chk_Cost.Size = new Size(129, 19);
            chk_Cost.TabIndex = 26;
            chk_Cost.Tag = "";
            chk_Cost.Text = "Assign Default Cost";
            chk_Cost.UseVisualStyleBackColor = false;
            chk_Cost.CheckStateChanged += new EventHandler(chk_Cost_CheckStateChanged);
            chk_Cost.Click += new EventHandler(chk_Cost_Click);
            //
            // _Opt_Column_2
            //
            _Opt_Column_2.AutoSize = true;
            _Opt_Column_2.BackColor = SystemColors.Control;
            _Opt_Column_2.Cursor = Cursors.Default;
            _Opt_Column_2.Enabled = false;
            _Opt_Column_2.ForeColor = SystemColors.WindowText;
            _Opt_Column_2.Location = new Point(23, 52);
            _Opt_Column_2.Name = "_Opt_Column_2";
            _Opt_Column_2.RightToLeft = RightToLeft.No;
            _Opt_Column_2.Size = new Size(77, 19);
            _Opt_Column_2.TabIndex = 28;
            _Opt_Column_2.TabStop = true;
            _Opt_Column_2.Text = "Column 2";
            _Opt_Column_2.UseVisualStyleBackColor = false;
            _Opt_Column_2.CheckedChanged += new EventHandler(Opt_Column_CheckedChanged);
            //
            // _Opt_Column_3
            //
            _Opt_Column_3.AutoSize = true;
            _Opt_Column_3.BackColor = SystemColors.Control;
            _Opt_Column_3.Cursor = Cursors.Default;
            _Opt_Column_3.Enabled = false;
            _Opt_Column_3.ForeColor = SystemColors.WindowText;
            _Opt_Column_3.Location = new Point(23, 74);
            _Opt_Column_3.Name = "_Opt_Column_3";
            _Opt_Column_3.RightToLeft = RightToLeft.No;
            _Opt_Column_3.Size = new Size(77, 19);
            _Opt_Column_3.TabIndex = 29;
            _Opt_Column_3.TabStop = true;
            _Opt_Column_3.Text = "Column 3";
            _Opt_Column_3.UseVisualStyleBackColor = false;
            _Opt_Column_3.CheckedChanged += new EventHandler(Opt_Column_CheckedChanged);
            //
            // _Opt_Column_1
            //
            _Opt_Column_1.AutoSize = true;
            _Opt_Column_1.BackColor = SystemColors.Control;
            _Opt_Column_1.Cursor = Cursors.Default;
            _Opt_Column_1.Enabled = false;
            _Opt_Column_1.ForeColor = SystemColors.WindowText;
            _Opt_Column_1.Location = new Point(23, 30);
            _Opt_Column_1.Name = "_Opt_Column_1";
            _Opt_Column_1.RightToLeft = RightToLeft.No;
            _Opt_Column_1.Size = new Size(77, 19);
            _Opt_Column_1.TabIndex = 27;
            _Opt_Column_1.TabStop = true;
            _Opt_Column_1.Text = "Column 1";
            _Opt_Column_1.UseVisualStyleBackColor = false;
            _Opt_Column_1.CheckedChanged += new EventHandler(Opt_Column_CheckedChanged);
            //
            // FrameBilling
            //
            FrameBilling.BackColor = SystemColors.Control;
            FrameBilling.Controls.Add(_Opt_Price_1);
            FrameBilling.Controls.Add(_Opt_Price_2);
            FrameBilling.Controls.Add(_Opt_Price_3);
            FrameBilling.Controls.Add(chk_Billing);
            FrameBilling.CurrentX = 0;
            FrameBilling.CurrentY = 0;
            FrameBilling.Cursor = Cursors.Default;
            FrameBilling.DataField = "";
            FrameBilling.DrawMode = 0;
            FrameBilling.DrawStyle = 0;
            FrameBilling.DrawWidth = 1;
            FrameBilling.FillColor = SystemColors.ControlText;
            FrameBilling.FillStyle = 0;
            FrameBilling.ForeColor = SystemColors.ControlText;
            FrameBilling.Location = new Point(262, 17);
            FrameBilling.MouseIcon = null;
            FrameBilling.Name = "FrameBilling";
            FrameBilling.PaintBackground = true;
            FrameBilling.Redraw = true;
            FrameBilling.RightToLeft = RightToLeft.No;
            FrameBilling.Size = new Size(172, 102);
            FrameBilling.TabIndex = 25;
            frameBillingFormat.Alignment = StringAlignment.Near;
            frameBillingFormat.FormatFlags = StringFormatFlags.FitBlackBox | StringFormatFlags.LineLimit | StringFormatFlags.NoClip;
            frameBillingFormat.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.None;
            frameBillingFormat.LineAlignment = StringAlignment.Near;
            frameBillingFormat.Trimming = StringTrimming.None;
            FrameBilling.TextWidthStringFormat = frameBillingFormat;
            //
            // _Opt_Price_1
            //
            _Opt_Price_1.AutoSize = true;
            _Opt_Price_1.BackColor = SystemColors.Control;
            _Opt_Price_1.Cursor = Cursors.Default;
            _Opt_Price_1.Enabled = false;
            _Opt_Price_1.ForeColor = SystemColors.WindowText;
            _Opt_Price_1.Location = new Point(23, 30);
            _Opt_Price_1.Name = "_Opt_Price_1";
            _Opt_Price_1.RightToLeft = RightToLeft.No;
            _Opt_Price_1.Size = new Size(72, 19);
            _Opt_Price_1.TabIndex = 31;
            _Opt_Price_1.TabStop = true;
            _Opt_Price_1.Text = "List Price";
            _Opt_Price_1.UseVisualStyleBackColor = false;
            _Opt_Price_1.CheckedChanged += new EventHandler(Opt_Price_CheckedChanged);
            //
            // _Opt_Price_2
            //
            _Opt_Price_2.AutoSize = true;
            _Opt_Price_2.BackColor = SystemColors.Control;
            _Opt_Price_2.Cursor = Cursors.Default;
            _Opt_Price_2.Enabled = false;
            _Opt_Price_2.ForeColor = SystemColors.WindowText;
            _Opt_Price_2.Location = new Point(23, 52);
            _Opt_Price_2.Name = "_Opt_Price_2";
            _Opt_Price_2.RightToLeft = RightToLeft.No;
            _Opt_Price_2.Size = new Size(112, 19);
            _Opt_Price_2.TabIndex = 32;
            _Opt_Price_2.TabStop = true;
            _Opt_Price_2.Text = "Suggested Retail";
            _Opt_Price_2.UseVisualStyleBackColor = false;
            _Opt_Price_2.CheckedChanged += new EventHandler(Opt_Price_CheckedChanged);
            //
            // _Opt_Price_3
            //
            _Opt_Price_3.AutoSize = true;
            _Opt_Price_3.BackColor = SystemColors.Control;
            _Opt_Price_3.Cursor = Cursors.Default;
            _Opt_Price_3.Enabled = false;
            _Opt_Price_3.ForeColor = SystemColors.WindowText;
            _Opt_Price_3.Location = new Point(23, 74);
            _Opt_Price_3.Name = "_Opt_Price_3";
            _Opt_Price_3.RightToLeft = RightToLeft.No;
            _Opt_Price_3.Size = new Size(49, 19);
            _Opt_Price_3.TabIndex = 33;
            _Opt_Price_3.TabStop = true;
            _Opt_Price_3.Text = "Cost";
            _Opt_Price_3.UseVisualStyleBackColor = false;
            _Opt_Price_3.CheckedChanged += new EventHandler(Opt_Price_CheckedChanged);
            //
            // chk_Billing
            //
            chk_Billing.AutoSize = true;
            chk_Billing.BackColor = SystemColors.Control;
            chk_Billing.Cursor = Cursors.Default;
            chk_Billing.DataChanged = false;
            chk_Billing.DataField = "";
            chk_Billing.Enabled = false;
            chk_Billing.ForeColor = SystemColors.WindowText;
            chk_Billing.HasChangeHistory = false;
            chk_Billing.HasSecurity = false;
            chk_Billing.Location = new Point(3, 8);
            chk_Billing.Name = "chk_Billing";
            chk_Billing.RightToLeft = RightToLeft.No;
            chk_Billing.Size = new Size(144, 19);
            chk_Billing.TabIndex = 30;
            chk_Billing.Tag = "";
            chk_Billing.Text = "Assign Billing Amount";
            chk_Billing.UseVisualStyleBackColor = false;
            chk_Billing.CheckStateChanged += new EventHandler(chk_Billing_CheckStateChanged);
            chk_Billing.Click += new EventHandler(chk_Billing_Click);
            //
            // Frm9_6
            //
            BackColor = SystemColors.Control;
            ClientSize = new Size(571, 572);
            Controls.Add(cmd_Cancel);
            Controls.Add(cmd_Import);
            Controls.Add(framProgress);
            Controls.Add(txt_Sourcefile);
            Controls.Add(chk_Header);
            Controls.Add(Btn_Browse);
            Controls.Add(txt_StartNumber);
            Controls.Add(chk_Update);
            Controls.Add(chk_AddNew);
            Controls.Add(Chk_Assign);
            Controls.Add(Label3);
            Controls.Add(_Label2_1);
            Controls.Add(lbl_Start);
            Controls.Add(MainMenu1);
            Controls.Add(FrameUpdate);
            Controls.Add(FrameMapping);
            Controls.Add(frameDat);
            Cursor = Cursors.Default;
            Font = new Font("Segoe UI", 9f, FontStyle.Regular, GraphicsUnit.Point, 0);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            HelpContextID = 2043;
            Icon = ZalriRix.MasterBuilder.Properties.Resources.ProductIcon;
            KeyPreview = false;
            Location = new Point(36, 66);
            MaximizeBox = false;
            Name = "Frm9_6";
            RightToLeft = RightToLeft.No;
            SizeGripStyle = SizeGripStyle.Hide;
            StartPosition = FormStartPosition.Manual;
            Text = "9-6 Add Parts/Update Prices";
            Load += new EventHandler(Frm9_6_1_Load);
            Shown += new EventHandler(Frm9_6_Shown);
            KeyPress += new KeyPressEventHandler(Frm9_6_1_KeyPress);
            MainMenu1.ResumeLayout(false);
            MainMenu1.PerformLayout();
            FrameUpdate.ResumeLayout(false);
            FrameUpdate.PerformLayout();
            framProgress.ResumeLayout(false);
            framProgress.PerformLayout();
            FrameMapping.ResumeLayout(false);
            FrameMapping.PerformLayout();
            frameDat.ResumeLayout(false);
            frameDat.PerformLayout();
            frameColumn.ResumeLayout(false);
            frameColumn.PerformLayout();
            FrameBilling.ResumeLayout(false);
            FrameBilling.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }

        /// <summary>
        /// Fills opt_Update so index 0 is the default cost/billing option and index 1 the vendor
        /// price option.
        /// </summary>
        private void Initializeopt_Update()
        {
            opt_Update[1] = _opt_Update_1;
            opt_Update[0] = _opt_Update_0;
        }

        /// <summary>
        /// Slot 0 of Opt_Column stays empty so option n sits at index n, which is the value stored
        /// in mintCostColumn.
        /// </summary>
        private void InitializeOpt_Column()
        {
            Opt_Column[2] = _Opt_Column_2;
            Opt_Column[3] = _Opt_Column_3;
            Opt_Column[1] = _Opt_Column_1;
        }

        private void InitializeOpt_Price()
        {
            Opt_Price[1] = _Opt_Price_1;
            Opt_Price[2] = _Opt_Price_2;
            Opt_Price[3] = _Opt_Price_3;
        }

        private void InitializeLabel2()
        {
            Label2[1] = _Label2_1;
        }

        private void Initializeopt_Method()
        {
            opt_Method[0] = _opt_Method_0;
            opt_Method[1] = _opt_Method_1;
        }

        /// <summary>
        /// Unmaps every Grid1 row through Transfer_Grid_To_List, which shows the matching Grid2
        /// entry again and clears column 2, then resets each row's back color and returns to row 1.
        /// When a new file is being displayed, hidden Grid1 rows (blank source names) also get the
        /// header row height back.
        /// </summary>
        private void Reset_Mapping_Grid()
        {
            for (int i = 1; i <= Grid1.Rows - 1; i++)
            {
                Grid1.Row = i;
                Transfer_Grid_To_List();
                if (mblnDisplayingRecord)
                {
                    Grid1.set_RowHeight(i, Grid1.get_RowHeight(0));
                }
                Grid1.CellBackColor = Grid1.BackColor;
            }
            Grid1.Row = 1;
        }

        /// <summary>
        /// Enables the three price level options only while billing is checked; unchecking also
        /// resets mintPriceLevel to no billing. Every option is cleared first, so a level must be
        /// chosen again after each toggle. When the header industry code is one of the three
        /// letters tested, List Price (Opt_Price[1]) stays disabled.
        /// </summary>
        private void chk_Billing_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            bool blnEnabled = false;
            if ((chk_Billing.CheckState == CheckState.Checked))
            {
                blnEnabled = true;
            }
            else
            {
                mintPriceLevel = enumBilling.eNoBilling;
            }
        for (int i = 1; i <= 3; i++)
        {
            Opt_Price[i].Checked = false;
            Opt_Price[i].Enabled = blnEnabled;
        }

            if ((chk_Billing.CheckState == CheckState.Checked))
            {
                string strIndustry = mstrIndustryType.ToUpper();
                if ((strIndustry == "E") || (strIndustry == "P") || (strIndustry == "C"))
                {
                    Opt_Price[1].Enabled = false;
                }
                else
                {
                    Opt_Price[1].Enabled = true;
                }
            }
        }

    /// <summary>
    /// Both check box events run the same logic, so code that sets CheckState triggers it too.
    /// </summary>
    private void chk_Billing_CheckStateChanged(System.Object eventSender, System.EventArgs eventArgs)
    {
        chk_Billing_Click(eventSender, eventArgs);
    }

    /// <summary>
    /// Same pattern as billing: the column options are cleared, and enabled only while default cost
    /// is checked, with mintCostColumn reset when it is unchecked.
    /// </summary>
    private void chk_Cost_Click(System.Object eventSender, System.EventArgs eventArgs)
    {
        bool blnEnabled = false;
        if ((chk_Cost.CheckState == CheckState.Checked))
        {
            blnEnabled = true;
        }
        else
        {
            mintCostColumn = enumColumn.eNoColumn;
        }
        for (int i = 1; i <= 3; i++)
        {
            Opt_Column[i].Checked = false;
            Opt_Column[i].Enabled = blnEnabled;
        }
    }

    private void chk_Cost_CheckStateChanged(System.Object eventSender, System.EventArgs eventArgs)
    {
        chk_Cost_Click(eventSender, eventArgs);
    }

    /// <summary>
    /// Returns focus to the mapping grid; the header state is read later by Read_Generic_File.
    /// </summary>
    private void chk_Header_Click(System.Object eventSender, System.EventArgs eventArgs)
    {
        ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Set_Fcs(Grid1);
    }

    private void chk_Header_CheckStateChanged(System.Object eventSender, System.EventArgs eventArgs)
    {
        chk_Header_Click(eventSender, eventArgs);
    }

    /// <summary>
    /// Stores the number Str_Num_Val reads from the item text; items are built as "number - name",
    /// so the vendor number leads.
    /// </summary>
    private void cmb_Vendor_Click(System.Object eventSender, System.EventArgs eventArgs)
    {
        mstrSelectedVendor = ZalriRix.StringUtilities.MBString.Str_Num_Val(cmb_Vendor.Text).ToString();
    }

    private void cmb_Vendor_SelectedIndexChanged(System.Object eventSender, System.EventArgs eventArgs)
    {
        cmb_Vendor_Click(eventSender, eventArgs);
    }

    /// <summary>
    /// Sets up the form once. It sizes Grid1 columns and builds mPartProps and Grid2 from the
    /// tkfprt field metadata, then appends the vndprc price and discount fields. It fills
    /// cmb_Vendor from the vendors that have price rows and ends with Show_All_Required_Fields so
    /// required fields are colored.
    /// </summary>
    private void Frm9_6_1_Load(System.Object eventSender, System.EventArgs eventArgs)
    {
        int intInfoIndex = 0;
        int intPrtPropsIndex = 0;

        string[] strSrcFlds = null;

        string strAllVendors = string.Empty;
        string strTableFields = string.Empty;
        string strVndNum = string.Empty;
        string strVndNme = string.Empty;


        // Lets the form's KeyPress see Esc before child controls do.
        KeyPreview = true;

        int intBatch = 0;
        formBasicCaption = Text;
        ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Frm_Lod(ref intBatch, "mscfld", this);
        // Row header column is 28 pixels scaled for DPI; the other two columns split what is left
        // after the scroll bar and a 25-pixel margin. Example: width 310, header 28 and scroll 17
        // give (310 - 28 - 17 - 25) / 2 = 120 each.
        int intWidth = (int)(28 * ZalriRix.MasterBuilder.GlobalConstants.dpiFactor);
        Grid1.set_ColWidth(0, intWidth);

        int lngScrollWid = (int)(Grid1.ScrollWidth * ZalriRix.MasterBuilder.GlobalConstants.dpiFactor);
        int intTrueWidth = (Grid1.Width - intWidth - lngScrollWid - 25) / 2;

        Grid1.set_ColWidth(1, intTrueWidth);
        Grid1.set_ColWidth(2, intTrueWidth);

        lbl_Destination.Top = Grid2.Top - lbl_Destination.Height + 2;
        lbl_Start.Top = txt_StartNumber.Top + 3;

        Grid2.FixedRows = 0;
        cmd_Insert.Font = new Font(Font, FontStyle.Bold);
        cmd_Remove.Font = new Font(Font, FontStyle.Bold);

        // mPartProps gets one slot more than the field count; vendor fields are appended past it
        // later.
        mintFieldCount = ZalriRix.DataAccess.MiddleMan.GetFieldCount("tkfprt", true);

        mstrFieldList = new string[mintFieldCount + 1];

        for (int i = 0; i < mstrFieldList.Length; i++)
        {
            mstrFieldList[i] = string.Empty;
        }

        mPartProps = new ImportPart[mintFieldCount + 1];
        for (int i = 0; i < mPartProps.Length; i++)
        {
            mPartProps[i].strFldDsc = string.Empty;
            mPartProps[i].strFldNme = string.Empty;
            mPartProps[i].strFldTyp = string.Empty;
            mPartProps[i].strTblNme = string.Empty;
        }

        strSrcFlds = new string[13];

        Grid2.GridLineWidth = 0;
        Grid2.set_ColWidth(0, Grid2.Width);
        // Grid2 starts with one row per field; Rows is decreased below for each field that is not
        // offered as a destination.
        Grid2.Rows = mintFieldCount;
        Grid2.Redraw = false;

        otherGridControls = new List<Control>() { cmd_Insert, cmd_Remove, Grid2 };

        // Load a grid with some of the fields found within the tkfprt database table.
        // We use LINQ to order the parts file table fields numerically.
        var tblFlds =
            (from tableFields in ZalriRix.DataAccess.MiddleMan.fieldProps
             where tableFields.Value.TblNme == "tkfprt"
             orderby tableFields.Value.FldNum
             select new
             {
                 tableFields.Value.FldNme,
                 tableFields.Value.FldDsc,
                 tableFields.Value.FldReq,
                 tableFields.Value.FldNum,
                 tableFields.Value.FldTyp,
                 tableFields.Value.FldLen,
                 tableFields.Value.FldDec,
                 tableFields.Value.LowVal,
                 tableFields.Value.HghVal,
                 tableFields.Value.TblNme
             });

        foreach (var tableFields in tblFlds)
        {
            // User overrides come from usrfld: column 1 is a replacement description and column 2
            // is "1" when the user made the field required. With no row, the table's description
            // and required flag stand.
            string strUserDef = string.Empty;
            bool udfState = false;
            string strUfdFields = "usrdsc,usrreq";

            strTableFields = "Select " + strUfdFields + " from usrfld Where tblnam = '" + tableFields.TblNme + " ' And fldnme = '" + tableFields.FldNme + " '";

            RowData rowData = MiddleMan_Extensions.ReadData(DatabaseConnection.singleton.Database, strTableFields);
            var data = rowData.GetFieldData();
            string[] udfData = new string[3];
            if (data.Count > 0)
            {
                udfData = ZalriRix.StringUtilities.MBString.ConvertToStringArray(data[0]);
                strUserDef = udfData[1];
                udfState = udfData[2] == "1" ? true : false;
            }

            string fieldDesc = tableFields.FldDsc;

            // Fields in the first case list are never import destinations and remove one Grid2
            // row. lstupd is removed too, but its mstrFieldData slot is remembered so each save
            // can stamp the date.
            switch (tableFields.FldNme.ToLower())
            {
                case "avgcst":
                case "qtyohn":
                case "prtspc":
                case "imgfle":
                case "ntetxt":
                case "reqivt":
                case "stkitm":
                case "serinv":
                case "labunt":
                case "labnum":
                    Grid2.Rows--;
                    break;
                case "lstupd":
                    mintLastUpdate = tableFields.FldNum + 1;
                    Grid2.Rows--;
                    break;
                default:
                    if (tableFields.FldNme.ToLower() == "mannum")
                    {
                        fieldDesc = "Manufacturer Part#";
                    }
                    // intPrtPropsIndex counts only offered fields and picks the Grid2 row, while
                    // intInfoIndex counts every field and picks the mPartProps slot.
                    Grid2.Row = intPrtPropsIndex;
                    intPrtPropsIndex++;
                    Grid2.Col = 0;
                    // A field is required, and shown as required, when the table marks it or the
                    // user override does; required descriptions get a "* " prefix that
                    // Find_The_Field allows for.
                    if ((tableFields.FldReq == 0) && (udfState == false))
                    {
                        mPartProps[intInfoIndex].blnFldReq = false;
                        mPartProps[intInfoIndex].blnGrdShw = false;
                    }
                    else
                    {
                        mPartProps[intInfoIndex].blnFldReq = true;
                        mPartProps[intInfoIndex].blnGrdShw = true;
                    }

                    if ((strUserDef.Length == 0))
                    {
                        if ((mPartProps[intInfoIndex].blnFldReq))
                        {
                            mPartProps[intInfoIndex].strFldDsc = "* " + fieldDesc;
                        }
                        else
                        {
                            mPartProps[intInfoIndex].strFldDsc = fieldDesc;
                        }
                    }
                    else
                    {
                        if ((mPartProps[intInfoIndex].blnFldReq))
                        {
                            mPartProps[intInfoIndex].strFldDsc = "* " + strUserDef;
                        }
                        else
                        {
                            mPartProps[intInfoIndex].strFldDsc = strUserDef;
                        }
                    }

                    Grid2.set_TextMatrix(Grid2.Row, Grid2.Col, mPartProps[intInfoIndex].strFldDsc);
                    mPartProps[intInfoIndex].strFldNme = tableFields.FldNme;
                    mPartProps[intInfoIndex].intFldNum = tableFields.FldNum;
                    mPartProps[intInfoIndex].strFldTyp = tableFields.FldTyp;
                    mPartProps[intInfoIndex].intFldLen = tableFields.FldLen;
                    mPartProps[intInfoIndex].intFldDec = tableFields.FldDec;
                    mPartProps[intInfoIndex].curLowVal = tableFields.LowVal;
                    mPartProps[intInfoIndex].curHghVal = tableFields.HghVal;
                    mPartProps[intInfoIndex].strTblNme = tableFields.TblNme;
                    break;
            }
            // Rows start hidden; Reset_Destination_List and Show_Vendor_Fields show them once an
            // add or update task is chosen.
            Grid2.set_RowHeight(Grid2.Row, 0);
            intInfoIndex++;
        }

        Grid2.Redraw = true;

        // Add the vendor price and discount fields found in the vndprc table.
        var vendFlds =
            (from tableFields in ZalriRix.DataAccess.MiddleMan.fieldProps
             where tableFields.Value.TblNme == "vndprc"
             orderby tableFields.Value.FldNum
             select new
             {
                 tableFields.Value.FldNme,
                 tableFields.Value.FldDsc,
                 tableFields.Value.FldReq,
                 tableFields.Value.FldNum,
                 tableFields.Value.FldTyp,
                 tableFields.Value.FldLen,
                 tableFields.Value.FldDec,
                 tableFields.Value.LowVal,
                 tableFields.Value.HghVal,
                 tableFields.Value.TblNme
             });

        foreach (var tableFields in vendFlds)
        {
            string strUserDef = string.Empty;
            bool udfState = false;
            string strUfdFields = "usrdsc,usrreq";

            strTableFields = "Select " + strUfdFields + " from usrfld Where tblnam = '" + tableFields.TblNme + " ' And fldnme = '" + tableFields.FldNme + " '";

            RowData rowData = MiddleMan_Extensions.ReadData(DatabaseConnection.singleton.Database, strTableFields);
            var data = rowData.GetFieldData();
            string[] udfData = new string[3];

            if (data.Count > 0)
            {
                udfData = ZalriRix.StringUtilities.MBString.ConvertToStringArray(data[0]);
                strUserDef = udfData[1];
                udfState = udfData[2] == "1" ? true : false;
            }
            switch (tableFields.FldNme.ToLower())
            {
                case "vndprc":
                case "vnddsc":

                    // Grows mPartProps by one and puts the vendor field in the new last slot, so
                    // the two vendor fields become the final entries in vndprc field order;
                    // Show_Vendor_Fields relies on that position.
                    ImportPart[] tmpArr = new ImportPart[mPartProps.GetUpperBound(0) + 2];

                    if (mPartProps != null)
                    {
                        Array.Copy(mPartProps, tmpArr, Math.Min(mPartProps.Length, tmpArr.Length));
                    }
                    mPartProps = tmpArr;
                    intInfoIndex = mPartProps.GetUpperBound(0);
                    mPartProps[intInfoIndex].strFldNme = tableFields.FldNme;

                    if ((tableFields.FldReq == 0) && (udfState == false))
                    {
                        mPartProps[intInfoIndex].blnFldReq = false;
                        mPartProps[intInfoIndex].blnGrdShw = false;
                    }
                    else
                    {
                        mPartProps[intInfoIndex].blnFldReq = true;
                        mPartProps[intInfoIndex].blnGrdShw = true;
                    }

                    if ((strUserDef.Length == 0))
                    {
                        // Without a user description the vendor fields get fixed names, prefixed
                        // with "* " when required.
                        if (tableFields.FldNme.ToLower() == "vndprc")
                        {
                            if (mPartProps[intInfoIndex].blnFldReq)
                            {
                                mPartProps[intInfoIndex].strFldDsc = "* Vendor Price";
                            }
                            else
                            {
                                mPartProps[intInfoIndex].strFldDsc = "Vendor Price";
                            }
                        }
                        else
                        {
                            if (mPartProps[intInfoIndex].blnFldReq)
                            {
                                mPartProps[intInfoIndex].strFldDsc = "* Vendor Discount Rate";
                            }
                            else
                            {
                                mPartProps[intInfoIndex].strFldDsc = "Vendor Discount Rate";
                            }
                        }
                    }
                    else
                    {
                        if (mPartProps[intInfoIndex].blnFldReq)
                        {
                            mPartProps[intInfoIndex].strFldDsc = "* " + strUserDef;
                        }
                        else
                        {
                            mPartProps[intInfoIndex].strFldDsc = strUserDef;
                        }
                    }

                    mPartProps[intInfoIndex].intFldNum = tableFields.FldNum;
                    mPartProps[intInfoIndex].strFldTyp = tableFields.FldTyp;
                    mPartProps[intInfoIndex].intFldLen = tableFields.FldLen;
                    mPartProps[intInfoIndex].intFldDec = tableFields.FldDec;
                    mPartProps[intInfoIndex].curLowVal = tableFields.LowVal;
                    mPartProps[intInfoIndex].curHghVal = tableFields.HghVal;
                    mPartProps[intInfoIndex].strTblNme = tableFields.TblNme;
                    break;
            }
        }

        // Load a list with the vendor names.
        strVndNum = "vndnum";
        strTableFields = "Select " + strVndNum + " From vndprc order by vndnum";
        RowData rowData2 = MiddleMan_Extensions.ReadData(DatabaseConnection.singleton.Database, strTableFields);
        var vndData = rowData2.GetFieldData();

        // Builds a tab-terminated list of distinct vendor numbers. A number is added only when tab
        // + number + tab is not already in tab + list. Example: with list "12" plus a tab, number
        // 12 matches at 0 and is not added twice.
        foreach (var data in vndData)
        {
            strSrcFlds = ZalriRix.StringUtilities.MBString.ConvertToStringArray(data);
            if ((("\t" + strAllVendors).IndexOf("\t" + strSrcFlds[1] + "\t") + 1) == 0)
            {
                strAllVendors = strAllVendors + strSrcFlds[1] + "\t";
            }
        }

        using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
        {
            // Each pass takes the next tab-separated number off the list through the ref argument
            // and looks up the vendor name in actpay by recnum. Index 0 of the combo stays the
            // placeholder item from the designer.
            while (strAllVendors.Length > 0)
            {
                strVndNum = ZalriRix.StringUtilities.MBString.Str_Nxt_Str(1, ref strAllVendors, "\t");
                strVndNme = ZalriRix.DataAccess.MiddleMan.GetField(connection, "actpay", "vndnme", strVndNum, "recnum");

                cmb_Vendor.Items.Add(strVndNum + " - " + strVndNme);
            }
        }

        Show_All_Required_Fields();
        WindowState = ZalriRix.MasterBuilder.UIManagement.FormManager.GetDefaultWindowState(this);
    }

    /// <summary>
    /// Esc (27) closes the form; a key code of 0 is marked handled.
    /// </summary>
    private void Frm9_6_1_KeyPress(System.Object eventSender, System.Windows.Forms.KeyPressEventArgs eventArgs)
    {
        int KeyAscii = Convert.ToInt32(eventArgs.KeyChar);
        if (KeyAscii == 27)
        {
            Mnu_Exit_Click(Mnu_Exit, eventArgs);
        }
        if (KeyAscii == 0)
        {
            eventArgs.Handled = true;
        }
        eventArgs.KeyChar = Convert.ToChar(KeyAscii);
    }

    /// <summary>
    /// Records the current Grid2 row when the grid loses focus.
    /// </summary>
    private void Grid2_Leave(System.Object eventSender, System.EventArgs eventArgs)
    {
        Grid2_LeaveCell(Grid2, eventArgs);
    }

    /// <summary>
    /// Opens help at the HelpContextID set in InitializeComponent.
    /// </summary>
    public void mnu_Context_Click(System.Object eventSender, EventArgs eventArgs)
    {
        using (ZalriRix.HelpViewer.HelpManager hm = new ZalriRix.HelpViewer.HelpManager(HelpViewer.HelpSystem.RalviZo, ZalriRix.MasterBuilder.AppInit.GateKeeper.GetProductEdition()))
        {
            hm.ShowHelp(HelpContextID);
        }
    }

    public void Mnu_Exit_Click(System.Object eventSender, EventArgs eventArgs)
    {
        this.Close();
    }

    /// <summary>
    /// Writes a template as one value per line, in the order Mnu_Open_Click reads back by position.
    /// The lines are the mapping, check states as integers, start number, source path, update type
    /// and vendor index, then the cost/billing options and method. The mapping is saved only when
    /// the mapping frame is showing; for the eDataSelect layout it is written empty, which tells
    /// opening to read the five option lines.
    /// </summary>
    public void Mnu_Save_Click(System.Object eventSender, EventArgs eventArgs)
    {
        string strFileFilter = string.Empty;
        string strFileType = string.Empty;
        string strTitle = string.Empty;
        string strInitialDirectory = string.Empty;
        string strPath = string.Empty;
        string strFieldList = string.Empty;

        strTitle = "Save File";
        strFileFilter = " (*.Import_format)|*.Import_format";
        strInitialDirectory = ZalriRix.PathUtilities.PathHelper.CompanyDataFolderUNC;
        strFileType = "*.Import_format";


        strPath = ZalriRix.MasterBuilder.IO.FileIO.Fil_Fle_Nme_SaveFileDialog(DftFle: string.Empty,
            WndCap: strTitle,
            IntDir: strInitialDirectory,
            DftExt: strFileType, filter: strFileFilter);

        if (strPath.Length > 0)
        {
            if (!(frameDat.Visible))
            {
                strFieldList = ZalriRix.MasterBuilder.UIManagement.GridManager.Grd_Get(Grid1, 1, ZalriRix.MasterBuilder.UIManagement.GridManager.Fnd_Lst(Grid1), 1, Grid1.Cols - 1);
                // Line breaks in the grid text become CHR165 so the whole mapping stays on one
                // template line; opening swaps them back.
                strFieldList = strFieldList.Replace("\r", ZalriRix.StringUtilities.MBString.CHR165);
            }
            else
            {
                strFieldList = "";
            }

            List<string> data = new List<string>();
            data.Add(strFieldList);

            data.Add(Convert.ToInt32(chk_AddNew.CheckState).ToString());
            data.Add(Convert.ToInt32(chk_Update.CheckState).ToString());
            data.Add(Convert.ToInt32(Chk_Assign.CheckState).ToString());
            data.Add(txt_StartNumber.Text);
            data.Add(txt_Sourcefile.Text);
            data.Add(Convert.ToInt32(chk_Header.CheckState).ToString());
            data.Add(Convert.ToInt32(Chk_Match.CheckState).ToString());


            if (opt_Update[0].Checked)
            {
                data.Add("cost");
            }
            else
            {
                data.Add("vendor");
            }

            data.Add(cmb_Vendor.SelectedIndex.ToString());
            data.Add(Convert.ToInt32(chk_Cost.CheckState).ToString());
            data.Add(Convert.ToInt32(chk_Billing.CheckState).ToString());
            data.Add(((int)mintCostColumn).ToString());
            data.Add(((int)mintPriceLevel).ToString());

            if (opt_Method[0].Checked)
            {
                data.Add("NEW");
            }
            else
            {
                data.Add("ALL");
            }

            ZalriRix.MasterBuilder.IO.FileIO.WriteData(strPath, data);

        }
    }

    /// <summary>
    /// Loads a template. It clears the current mapping, reads values back in the order
    /// Mnu_Save_Click wrote them, and checks the saved source file still exists. It then re-derives
    /// the file type, delimiter or xBase field widths from that file before restoring the options
    /// and mapping. Any exception shows one message and leaves the form as far as it got.
    /// </summary>
    public void Mnu_Open_Click(System.Object eventSender, EventArgs eventArgs)
    {
        int intRow = 0;
        int intCt1 = 0;
        int intUpr = 0;

        string strInitialDirectory = string.Empty;
        string strFileFilter = string.Empty;
        string strFileType = string.Empty;
        string strPath = string.Empty;
        string strTitle = string.Empty;
        string strFieldList = string.Empty;
        string strAddNew = string.Empty;
        string strUpdate = string.Empty;
        string strAssign = string.Empty;
        string strStartNumber = string.Empty;
        string strSourceFile = string.Empty;
        string strHeader = string.Empty;
        string strMatch = string.Empty;
        string strUpdateType = string.Empty;
        string strVendorIndex = string.Empty;
        string strCost = string.Empty;
        string strBilling = string.Empty;
        string strCostColumn = string.Empty;
        string strPriceLevel = string.Empty;
        string strMethod = string.Empty;
        enumFileType calviTroType = enumFileType.eGeneric;
        try
        {
            strTitle = "Open File";
            strFileFilter = " (*.Import_format)|*.Import_format";
            strInitialDirectory = ZalriRix.PathUtilities.PathHelper.CompanyDataFolderUNC;
            strFileType = "*.Import_format";

            strPath = ZalriRix.MasterBuilder.IO.FileIO.Fil_Fle_Nme_OpenFileDialog(DftFle: string.Empty,
                WndCap: strTitle,
                IntDir: strInitialDirectory,
                DftExt: strFileType, filter: strFileFilter);

            if (strPath.Length > 0)
            {
                // Clearing the mapping first makes Grid_Has_Been_Mapped false, so the check-state
                // changes below run their handlers without asking to discard a mapping.
                Reconfigure_Lists();
                var data = ZalriRix.MasterBuilder.IO.FileIO.ReadData(strPath);

                if (data.Count > 0)
                {
                    int index = 0;
                    strFieldList = data[index++];
                    strAddNew = data[index++];
                    strUpdate = data[index++];
                    strAssign = data[index++];
                    strStartNumber = data[index++];
                    strSourceFile = data[index++];
                    strHeader = data[index++];
                    strMatch = data[index++];
                    strUpdateType = data[index++];
                    strVendorIndex = data[index++];


                    // An empty mapping line marks an eDataSelect template, the only kind with the
                    // five extra option lines.
                    if (strFieldList.Length == 0)
                    {
                        strCost = data[index++];
                        strBilling = data[index++];
                        strCostColumn = data[index++];
                        strPriceLevel = data[index++];
                        strMethod = data[index++];
                    }

                    txt_Sourcefile.Text = strSourceFile;

                    if (!(ZalriRix.MasterBuilder.IO.FileIO.Exist(txt_Sourcefile.Text)))
                    {
                        MBMessageBox.mbMsgBox("There was a problem accessing your file. Please verify the name and location of your source file.");
                        mblnBadSource = true;
                    }
                    else
                    {
                        calviTroType = Get_File_Type();
                        Configure_The_Form(calviTroType);

                        if (calviTroType == enumFileType.eGeneric)
                        {
                            Find_Source_Delimiter();
                        }
                        else if (calviTroType == enumFileType.eXbase)
                        {
                            // Recomputes the field widths from the xBase header because the
                            // template stores only the mapping, not the widths Read_Xbase_File
                            // needs.
                            intCt1 = 1;
                            ZalriRix.MasterBuilder.IO.GenBinReader rdr = null;
                            try
                            {
                                mlngFieldWidth = new int[2];

                                intCt1 = 1;
                                rdr = new ZalriRix.MasterBuilder.IO.GenBinReader(txt_Sourcefile.Text);
                                // Two bytes at offset 8, low byte first, give the header length
                                // that bounds the descriptor loop: bytes 65 and 1 give 65 + 1 *
                                // 256 = 321.
                                rdr.Seek(8);
                                long tmpLng = rdr.Length;
                                byte tmpBlt = rdr.ReadByte();
                                intUpr = tmpBlt;
                                tmpBlt = rdr.ReadByte();
                                intUpr += tmpBlt * 256;

                                // Descriptors are read in 32-byte steps from position 31, taking
                                // the byte 17 further on as the width. mlngFieldWidth grows by one
                                // per field so index n matches Grid1 row n.
                                for (intRow = 31; intRow < (intUpr - 2); intRow += 32)
                                {
                                    rdr.Seek(intRow);
                                    rdr.Seek(intRow + 17);
                                    tmpBlt = rdr.ReadByte();
                                    int tmpInt = Convert.ToInt32(tmpBlt);
                                    mlngFieldWidth[intCt1] = tmpInt;
                                    intCt1++;
                                    Array.Resize(ref mlngFieldWidth, intCt1 + 1);
                                }
                            }
                            catch
                            {
                                mblnBadSource = false;
                            }
                            finally
                            {
                                if (rdr != null)
                                {
                                    rdr.Close();
                                }
                            }
                        }
                    }

                    // Restores check states and options; setting each CheckState fires its
                    // handler, which updates enabled states as if the user had clicked.
                    if (!(mblnBadSource))
                    {
                        chk_AddNew.CheckState = (CheckState)ZalriRix.StringUtilities.MBString.Str_Num_Val(strAddNew);
                        chk_Update.CheckState = (CheckState)ZalriRix.StringUtilities.MBString.Str_Num_Val(strUpdate);
                        Chk_Assign.CheckState = (CheckState)ZalriRix.StringUtilities.MBString.Str_Num_Val(strAssign);
                        txt_StartNumber.Text = strStartNumber;
                        chk_Header.CheckState = (CheckState)ZalriRix.StringUtilities.MBString.Str_Num_Val(strHeader);
                        Chk_Match.CheckState = (CheckState)ZalriRix.StringUtilities.MBString.Str_Num_Val(strMatch);

                        if ((strUpdateType == "cost"))
                        {
                            opt_Update[0].Checked = true;
                        }
                        else
                        {
                            opt_Update[1].Checked = true;
                        }

                        cmb_Vendor.SelectedIndex = (int)ZalriRix.StringUtilities.MBString.Str_Num_Val(strVendorIndex);

                        if ((strFieldList.Length == 0))
                        {
                            chk_Cost.CheckState = (CheckState)ZalriRix.StringUtilities.MBString.Str_Num_Val(strCost);
                            chk_Billing.CheckState = (CheckState)ZalriRix.StringUtilities.MBString.Str_Num_Val(strBilling);
                            mintCostColumn = (enumColumn)ZalriRix.StringUtilities.MBString.Str_Num_Val(strCostColumn);

                            // A stored value of 0 means no column or level was chosen, so no
                            // option is checked.
                            if ((int)mintCostColumn > 0)
                            {
                                Opt_Column[(int)mintCostColumn].Checked = true;
                            }
                            mintPriceLevel = (enumBilling)ZalriRix.StringUtilities.MBString.Str_Num_Val(strPriceLevel);
                            if ((int)mintPriceLevel > 0)
                            {
                                Opt_Price[(int)mintPriceLevel].Checked = true;
                            }
                            if ((strMethod.ToUpper() == "NEW"))
                            {
                                opt_Method[0].Checked = true;
                                opt_Method[1].Checked = false;
                            }
                            else
                            {
                                opt_Method[0].Checked = false;
                                opt_Method[1].Checked = true;
                            }
                            // The eDataSelect layout has no mapping grid to restore.
                            return;
                        }

                        strFieldList = strFieldList.Replace(ZalriRix.StringUtilities.MBString.CHR165, "\r");
                        // Puts the saved mapping back into Grid1 and trims Rows to the last filled
                        // row. Rows with no source name are hidden, and the Grid2 entries already
                        // mapped are hidden too.
                        ZalriRix.MasterBuilder.UIManagement.GridManager.Grd_Put(Grid1, 1, 0, 1, 0, strFieldList);
                        Grid1.Rows = ZalriRix.MasterBuilder.UIManagement.GridManager.Fnd_Lst(Grid1) + 1;

                        intCt1 = 1;
                        while ((intCt1 <= Grid1.Rows - 1))
                        {
                            if ((Grid1.get_TextMatrix(intCt1, 1).Length == 0))
                            {
                                Grid1.set_RowHeight(intCt1, 0);
                            }
                            intCt1++;
                        }
                        Set_List_To_Template();
                    }
                    else
                    {
                        cmd_Import.Enabled = false;
                        txt_Sourcefile.Text = txt_Sourcefile.Text + ZalriRix.MasterBuilder.GlobalConstants.CrtLnf + "THIS FILE COULD NOT BE FOUND OR IS CORRUPT.";
                    }
                }
                else
                {
                    cmd_Import.Enabled = false;
                }
            }
            else
            {
                cmd_Import.Enabled = false;
            }
            // Clears the bad-source flag and puts focus on the destination column.
            mblnBadSource = false;
            Grid1.Col = 2;
            ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Set_Fcs(Grid1);
            Grid1_LeaveCell(Grid1, eventArgs);
        }
        catch
        {
            MBMessageBox.mbMsgBox("Unable to continue. Error reading template file.");
        }

    }

    /// <summary>
    /// For each mapped Grid1 row, hides the first Grid2 row with the same description so a
    /// destination cannot be mapped twice.
    /// </summary>
    private void Set_List_To_Template()
    {
        for (int intGd1Ct = 1; intGd1Ct <= Grid1.Rows - 1; intGd1Ct++)
        {
            for (int intGd2Ct = 0; intGd2Ct <= Grid2.Rows - 1; intGd2Ct++)
            {
                if ((Grid1.get_TextMatrix(intGd1Ct, 2) == Grid2.get_TextMatrix(intGd2Ct, 0)))
                {
                    Grid2.set_RowHeight(intGd2Ct, 0);
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Switching the add task can clear the mapping, so when one exists the user confirms first; if
    /// they decline, the check state is set back with mblnIgnoreCheck on. Unchecking add clears
    /// Assign Part# and the method options, and also disables cost/billing when update is off.
    /// Checking enables them. Reconfigure_Lists then rebuilds both grids for the new task.
    /// </summary>
    private void chk_AddNew_Click(System.Object eventSender, System.EventArgs eventArgs)
    {
        bool blnIgnoreClick = false;
        if (!(mblnIgnoreCheck))
        {
            RemoveSelectFromHighlight(eventArgs);
            if (Grid_Has_Been_Mapped())
            {
                if ((ZalriRix.Messaging.MBMessageBox.mbMsgBox("Changing your add or update task will clear your current field mappings and require you to start a new mapping between source and destination fields.\n\nDo you want to continue?", MBMessageBox.enumMessageType.eYesNo) == ((int)DialogResult.Yes)))
                {
                    blnIgnoreClick = true;
                }
            }
            else
            {
                blnIgnoreClick = true;
            }

            if (blnIgnoreClick)
            {
                if ((chk_AddNew.CheckState == CheckState.Unchecked))
                {
                    Chk_Assign.CheckState = CheckState.Unchecked;
                    Chk_Assign.Enabled = false;
                    DisableFrameDat();

                    if (chk_Update.CheckState == CheckState.Unchecked)
                    {
                        Disable_Dataselect_Options();
                    }
                }
                else
                {
                    Chk_Assign.Enabled = true;
                    EnableFrameDat();

                    Enable_Dataselect_Options();
                }

                Reconfigure_Lists();
            }
            else
            {
                mblnIgnoreCheck = true;

                if ((chk_AddNew.CheckState == CheckState.Unchecked))
                {
                    chk_AddNew.CheckState = CheckState.Checked;
                }
                else
                {
                    chk_AddNew.CheckState = CheckState.Unchecked;
                }

                RemoveSelectFromHighlight(eventArgs);
                mblnIgnoreCheck = false;
            }
        }
    }

    /// <summary>
    /// Sets each Grid2 row current in turn, letting Grid2_LeaveCell record it, then selects the
    /// first visible row; when every row is hidden the selection ends at -1.
    /// </summary>
    private void RemoveSelectFromHighlight(EventArgs eventArgs)
    {
        int index = -1;
        for (int i = 0; i < Grid2.Rows; i++)
        {
            if (index == -1 && Grid2.get_RowIsVisible(i))
                index = i;
            Grid2.Row = i;
            Grid2_LeaveCell(Grid2, eventArgs);
        }
        Grid2.Row = index;
        Grid2_LeaveCell(Grid2, eventArgs);
    }

    private void chk_AddNew_CheckStateChanged(System.Object eventSender, System.EventArgs eventArgs)
    {
        chk_AddNew_Click(eventSender, eventArgs);
    }

    /// <summary>
    /// On the mapping layout it works like chk_AddNew_Click: it confirms before losing a mapping,
    /// reverts under mblnIgnoreCheck if declined, and otherwise enables or disables Chk_Match and
    /// the update options and rebuilds the lists. The vendor list is enabled only when the vendor
    /// price option is already chosen. On the eDataSelect layout it only toggles cost/billing and
    /// cmd_Import, leaving them on while add is still checked.
    /// </summary>
    private void chk_Update_Click(System.Object eventSender, System.EventArgs eventArgs)
    {
        bool blnEnabled = false;
        bool blnIgnoreClick = false;

        if (!(frameDat.Visible))
        {
            if (!(mblnIgnoreCheck))
            {
                if (Grid_Has_Been_Mapped())
                {
                    if ((ZalriRix.Messaging.MBMessageBox.mbMsgBox("Changing your add or update task will clear your current field mappings and require you to start a new mapping between source and destination fields.\n\nDo you want to continue?", MBMessageBox.enumMessageType.eYesNo) == ((int)DialogResult.Yes)))
                    {
                        blnIgnoreClick = true;
                    }
                }
                else
                {
                    blnIgnoreClick = true;
                }
                if (blnIgnoreClick)
                {
                    if ((chk_Update.CheckState == CheckState.Unchecked))
                    {
                        blnEnabled = false;
                        cmb_Vendor.Enabled = false;
                        Chk_Match.CheckState = CheckState.Unchecked;
                    }
                    else
                    {
                        blnEnabled = true;

                        if ((opt_Update[1].Checked == true))
                        {
                            cmb_Vendor.Enabled = true;
                        }
                    }

                    Chk_Match.Enabled = blnEnabled;
                    opt_Update[0].Enabled = blnEnabled;
                    opt_Update[1].Enabled = blnEnabled;

                    Reconfigure_Lists();
                }
                else
                {
                    mblnIgnoreCheck = true;

                    if ((chk_Update.CheckState == CheckState.Unchecked))
                    {
                        chk_Update.CheckState = CheckState.Checked;
                    }
                    else
                    {
                        chk_Update.CheckState = CheckState.Unchecked;
                    }
                    mblnIgnoreCheck = false;
                }
            }
        }
        else
        {
            if ((chk_Update.CheckState == CheckState.Unchecked))
            {
                if ((chk_AddNew.CheckState == CheckState.Unchecked))
                {
                    Disable_Dataselect_Options();
                    cmd_Import.Enabled = false;
                }
            }
            else
            {
                Enable_Dataselect_Options();
                cmd_Import.Enabled = true;
            }
        }
    }

    private void chk_Update_CheckStateChanged(System.Object eventSender, EventArgs eventArgs)
    {
        chk_Update_Click(eventSender, eventArgs);
    }

    /// <summary>
    /// Assigning part numbers makes the start number editable and changes whether the part number
    /// is required, so required-field colors are refreshed.
    /// </summary>
    private void Chk_Assign_Click(System.Object eventSender, System.EventArgs eventArgs)
    {
        if ((Chk_Assign.CheckState == CheckState.Unchecked))
        {
            lbl_Start.Enabled = false;
            txt_StartNumber.Text = "";
            txt_StartNumber.Enabled = false;
        }
        else
        {
            lbl_Start.Enabled = true;
            txt_StartNumber.Enabled = true;
        }

        Show_All_Required_Fields();
        ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Set_Fcs(txt_StartNumber);
    }

    private void Chk_Assign_CheckStateChanged(System.Object eventSender, System.EventArgs eventArgs)
    {
        Chk_Assign_Click(eventSender, eventArgs);
    }

    /// <summary>
    /// Alpha part matching makes alpnum a destination. When checked, its Grid2 row is shown unless
    /// Grid1 already maps it. When unchecked in update-only mode, the row is hidden and any Grid1
    /// mapping to it is cleared. The index from Find_Field_Number is used as the Grid2 row.
    /// </summary>
    private void Chk_Match_Click(System.Object eventSender, System.EventArgs eventArgs)
    {
        int intError = 0;
        int intPrtPropsIndex = 0;

        intPrtPropsIndex = Find_Field_Number("alpnum");

        if ((Chk_Match.CheckState == CheckState.Unchecked))
        {
            if ((chk_AddNew.CheckState == CheckState.Unchecked))
            {
                Grid2.set_RowHeight(intPrtPropsIndex, 0);

                for (int i = 1; i <= Grid1.Rows - 1; i++)
                {
                    if ((Grid1.get_TextMatrix(i, 2) == mPartProps[intPrtPropsIndex].strFldDsc))
                    {
                        Grid1.set_TextMatrix(i, 2, "");
                        break;
                    }
                }
            }
        }
        else
        {
            intError = -1;

            for (int i = 1; i <= Grid1.Rows - 1; i++)
            {
                if ((Grid1.get_TextMatrix(i, 2) == mPartProps[intPrtPropsIndex].strFldDsc))
                {
                    intError = 0;
                    break;
                }
            }

            if (intError != 0)
            {
                Grid2.set_RowHeight(intPrtPropsIndex, Grid1.get_RowHeight(0));
            }
        }
        ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Set_Fcs(Grid2);
        Show_All_Required_Fields();
        RemoveSelectFromHighlight(eventArgs);
        ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Set_Fcs(Grid1);
    }

    private void Chk_Match_CheckStateChanged(System.Object eventSender, System.EventArgs eventArgs)
    {
        Chk_Match_Click(eventSender, eventArgs);
    }

    /// <summary>
    /// Starts the open dialog in the folder of the last source file, remembered in msctbl under a
    /// key padded to 150 characters, and preselects its extension when it is one of the listed
    /// types. Otherwise it uses *.*, or *.xlsx in the company data folder when nothing is
    /// remembered. A new choice is saved back, ignoring SQL errors so a failed save does not block
    /// the import, and its header is read.
    /// </summary>
    private void Btn_Browse_Click(System.Object eventSender, System.EventArgs eventArgs)
    {
        using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
        {
            string path = string.Empty;
            string initialDirectory = string.Empty;
            string extensions = string.Empty;

            enumFileType fileType = enumFileType.eGeneric;

            mblnBadSource = false;

            string lastPath = ZalriRix.StringUtilities.MBString.Str_Pad_Wrd("M9M6LASTPATH", 150, false);
            string cacheData = ZalriRix.DataAccess.MiddleMan.GetField(connection, "msctbl", "dtalin", lastPath, "dtanme");

            if (cacheData.Length > 0)
            {
                initialDirectory = cacheData;
                extensions = "*" + System.IO.Path.GetExtension(cacheData).ToLower();

                if ((extensions != "*.xls")
                    && (extensions != "*.xlsx")
                    && (extensions != "*.txt")
                    && (extensions != "*.dbf")
                    && (extensions != "*.dat"))
                {
                    extensions = "*.*";
                }
            }
            else
            {
                initialDirectory = ZalriRix.PathUtilities.PathHelper.CompanyDataFolderUNC;
                extensions = "*.xlsx";
            }

            path = ZalriRix.MasterBuilder.IO.FileIO.Fil_Fle_Nme_OpenFileDialog(extensions.ToUpper(),
                " Excel 97-2003 (*.xls)|*.xls|Excel (*.xlsx)|*.xlsx| Text Files (*.txt)|*.txt| XBase Files (*.dbf)|*.dbf| Data Files (*.dat)|*.dat| All Files (*.*)|*.*",
                initialDirectory, "Open File", extensions);

            if (path.Length > 0)
            {
                // Lets the closed dialog repaint before the wait cursor and file reading begin.
                System.Windows.Forms.Application.DoEvents();

                Cursor = Cursors.WaitCursor;

                txt_Sourcefile.Text = path;

                string lastPathColumn = ZalriRix.StringUtilities.MBString.Str_Pad_Wrd("M9M6LASTPATH", 150, false);
                try
                {
                    using (Transaction transaction = connection.BeginTransaction())
                    {
                        MiddleMan.IsUpdatedRecord(transaction, "MscTbl", "dtalin", path, lastPathColumn, "dtanme");
                        transaction.Commit();
                    }
                }
                catch (NorveTor.SQL.Exceptions.SQLException) { }

                Display_Record(ref fileType);
                Configure_The_Form(fileType);

                RemoveSelectFromHighlight(eventArgs);

                Cursor = Cursors.Default;
            }
        }
    }

    /// <summary>
    /// Clears the mapping and Grid1, reads column names for the file type into Grid1 from row 1,
    /// and returns the type through the ref argument. Only text files may lack a header row, so
    /// chk_Header stays enabled only for them. The eDataSelect path reads just the header record
    /// and returns before the row trimming, since it has no mapping.
    /// </summary>
    private void Display_Record(ref enumFileType calviTroType)
    {
        Cursor = Cursors.WaitCursor;
        mblnDisplayingRecord = true;
        Reconfigure_Lists();
        mblnDisplayingRecord = false;

        Grid1.Rows = 2;
        Grid1.Col = 1;
        Grid1.Row = 1;
        Grid1.set_TextMatrix(Grid1.Row, Grid1.Col, "");

        chk_Header.CheckState = CheckState.Checked;

        calviTroType = Get_File_Type();

        if (calviTroType == enumFileType.eGeneric)
        {
            chk_Header.Enabled = true;
            Read_Generic_Header();
        }
        else if (calviTroType == enumFileType.eExcel)
        {
            chk_Header.Enabled = false;
            Read_Excel_Header();
        }
        else if (calviTroType == enumFileType.eXbase)
        {
            chk_Header.Enabled = false;
            Read_Xbase_Header();
        }
        else if (calviTroType == enumFileType.eDataSelect)
        {
            chk_Header.Enabled = false;
            Read_DataSelect_Header();
            Cursor = Cursors.Default;
            return;
        }

        // Shrinks Grid1 to the last filled row, keeping at least one data row so row 1 can always
        // be selected.
        Grid1.Rows = ZalriRix.MasterBuilder.UIManagement.GridManager.Fnd_Lst(Grid1) + 1;
        if (Grid1.Rows == 1)
        {
            Grid1.Rows = 2;
        }

        Grid1.Row = 1;
        Grid1.Col = 2;
        ZalriRix.MasterBuilder.UIManagement.GridManager.Grd_Ren(Grid1, 1);
        mintImportFields = Grid1.Rows - 1;
        ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Set_Fcs(Grid1);
        Cursor = Cursors.Default;
    }

    /// <summary>
    /// Runs one import. Sec_Msg for the user and PmSave must return false, a source file must be
    /// chosen, and Update_Fields_OK, Valid_Start_Number and Mapping_Is_Valid must each pass. The
    /// form is then locked and the reader for the file type processes every record. Afterwards it
    /// reports counts unless the source was bad, offers the error log in a grid form, and unlocks
    /// the form.
    /// </summary>
    private void cmd_Import_Click(System.Object eventSender, System.EventArgs eventArgs)
    {
        using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
        {
            string strMsg = string.Empty;
            string strEnd = string.Empty;
            enumFileType calviTroType = enumFileType.eGeneric;
            string strMistakes = string.Empty;
            System.Text.StringBuilder strPartLog = new System.Text.StringBuilder();
            strPartLog.Append(string.Empty);

            string strErrMsg = string.Empty;

            mblnCancel = false;

            Cursor = Cursors.WaitCursor;

            if (!(ZalriRix.MasterBuilder.UserMessages.MessageStrings.Sec_Msg(GlobalConstants.CurUsr, GlobalConstants.PmSave)))
            {
                if (txt_Sourcefile.Text.Trim().Length > 0)
                {
                    calviTroType = Get_File_Type();
                    if ((Update_Fields_OK(calviTroType)))
                    {
                        // mstrLog restarts with one empty slot so appended entries start at index
                        // 1.
                        mstrLog = new string[1];
                        mlngNewParts = 0;
                        mlngUpdatedParts = 0;
                        mstrVendorPrice = "";
                        mstrVendorDiscount = "";

                        if ((Valid_Start_Number()))
                        {
                            if ((Mapping_Is_Valid(calviTroType)))
                            {
                                Cursor = Cursors.WaitCursor;
                                Disable_Form_Controls();

                                mblnImporting = true;

                                Build_Import_Array(calviTroType);

                                if (calviTroType == enumFileType.eGeneric)
                                {
                                    Read_Generic_File(connection);
                                }
                                else if (calviTroType == enumFileType.eExcel)
                                {
                                    Read_Excel_File();
                                }
                                else if (calviTroType == enumFileType.eXbase)
                                {
                                    Read_Xbase_File(connection);
                                }
                                else if (calviTroType == enumFileType.eDataSelect)
                                {
                                    Read_DataSelect_File(connection);
                                }
                                Cursor = Cursors.Default;

                                if (!(mblnBadSource))
                                {
                                    mblnImporting = false;

                                    if ((mblnCancel == false))
                                    {
                                        strMsg = "Process is complete.";
                                    }
                                    else
                                    {
                                        strMsg = "Process has been canceled.";
                                    }

                                    if ((chk_AddNew.CheckState == CheckState.Checked))
                                    {
                                        strMsg = strMsg + " " + mlngNewParts.ToString() + " new parts were added.";
                                    }

                                    if ((chk_Update.CheckState == CheckState.Checked))
                                    {
                                        strMsg = strMsg + " " + mlngUpdatedParts.ToString() + " part prices were updated.";
                                    }

                                    ZalriRix.Messaging.MBMessageBox.mbMsgBox(strMsg);
                                }

                                mblnBadSource = false;

                                // More than one slot means at least one entry; the count is Length
                                // - 1.
                                if (mstrLog.Length > 1)
                                {
                                    if (mstrLog.Length > 32000)
                                    {
                                        strMistakes = "**********\tLOG EXCEEDS 32000 ENTRIES";
                                    }

                                    int intErrors = mstrLog.Length - 1;

                                    if (intErrors == 1)
                                    {
                                        strEnd = "A log file containing 1 entry was generated listing a record that could not be added or updated from your source file.\r\n";
                                    }
                                    else
                                    {
                                        strEnd = "A log file containing " + intErrors.ToString() + " entries was generated listing records that could not be added or updated from your source file.\r\n";
                                    }

                                    strEnd += "\r\nDo you want to view the log?\n\n";
                                    strEnd += "Note: Logs containing a large number of entries can take several minutes to load.";

                                    if (ZalriRix.Messaging.MBMessageBox.mbMsgBox(strEnd, MBMessageBox.enumMessageType.eYesNo) == ((int)DialogResult.Yes))
                                    {
                                        for (int i = 1; i < mstrLog.Length; i++)
                                        {
                                            strPartLog.Append(mstrLog[i] + "\r");
                                        }

                                        // The log grid form reads its format, data, title and edit
                                        // mode from these shared globals.
                                        ZalriRix.MasterBuilder.GlobalConstants.DlgFmt = ">Row|>Part#|<Description";
                                        ZalriRix.MasterBuilder.GlobalConstants.DlgDta = strPartLog.ToString();
                                        ZalriRix.MasterBuilder.GlobalConstants.DlgTtl = "Add Parts/Update Prices Error Log";
                                        ZalriRix.MasterBuilder.GlobalConstants.DlgEdt = 0;
                                        ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Shw_Frm(null, 1, "GridForm");
                                    }
                                }

                                Enable_Form_Controls();
                                mblnImporting = false;
                                ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Set_Fcs(cmd_Import);
                            }
                        }
                        else
                        {
                            ZalriRix.Messaging.MBMessageBox.mbMsgBox("Assign Part #'s has been selected.  Please enter a valid starting part number.");
                            ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Set_Fcs(txt_StartNumber);
                        }
                    }
                }
                else
                {
                    ZalriRix.Messaging.MBMessageBox.mbMsgBox("Please select a source file.");
                }
            }
            Cursor = Cursors.Default;
        }
    }

    /// <summary>
    /// Confirms the update setup before importing and returns false when the user cancels or no
    /// vendor is chosen. With vendor prices, a vendor past the placeholder is required, and the
    /// user is asked whether to go on when the vendor price destination is still visible in Grid2,
    /// that is, unmapped. With default cost and billing, the user is asked when neither is mapped,
    /// or for eDataSelect when a checked cost or billing has no column or level.
    /// </summary>
    private bool Update_Fields_OK(enumFileType calviTroType)
    {
        bool blnOk = false;
        int intRowIndex = 0;
        string strField1 = string.Empty;
        string strField2 = string.Empty;
        bool blnFlag = false;

        blnOk = true;

        if (chk_Update.CheckState == CheckState.Checked)
        {
            if ((opt_Update[1].Checked == true))
            {
                if (cmb_Vendor.Visible)
                {
                    // Index 0 is the placeholder item, so a real vendor is at 1 or above.
                    if (cmb_Vendor.SelectedIndex < 1)
                    {
                        ZalriRix.Messaging.MBMessageBox.mbMsgBox("A vendor name needs to be selected to update vendor prices.");
                        return false;
                    }
                    intRowIndex = Find_Field_Number("vndprc");
                    strField1 = mPartProps[intRowIndex].strFldDsc;

                    for (int i = 0; i <= Grid2.Rows - 1; i++)
                    {
                        if ((Grid2.get_TextMatrix(i, 0) == strField1) && Grid2.get_RowIsVisible(i))
                        {
                            if ((ZalriRix.Messaging.MBMessageBox.mbMsgBox("You have selected to update prices but have not designated a price or cost field.\n\nDo you want to continue?", MBMessageBox.enumMessageType.eOkCancel) != ((int)DialogResult.Cancel)))
                            {
                                break;
                            }
                            else
                            {
                                blnOk = false;
                                break;
                            }
                        }
                    }
                }
            }
            else
            {
                if (calviTroType == enumFileType.eDataSelect)
                {
                    blnFlag = true;
                    if ((((chk_Cost.CheckState == CheckState.Checked) && (mintCostColumn == 0))
                                || ((chk_Billing.CheckState == CheckState.Checked) && (mintPriceLevel == 0))))
                    {

                        blnFlag = false;
                    }
                }
                else
                {
                    intRowIndex = Find_Field_Number("prtcst");
                    strField1 = mPartProps[intRowIndex].strFldDsc;

                    intRowIndex = Find_Field_Number("prtbil");
                    strField2 = mPartProps[intRowIndex].strFldDsc;

                    for (int i = 0; i <= Grid2.Rows - 1; i++)
                    {
                        if ((Grid2.get_TextMatrix(i, 0) == strField1) || (Grid2.get_TextMatrix(i, 0) == strField2))
                        {
                            // A hidden cost or billing row means it has been moved into the
                            // mapping, so a price source exists.
                            if (!(Grid2.get_RowIsVisible(i)))
                            {
                                blnFlag = true;
                                break;
                            }
                        }
                    }
                }

                if ((!blnFlag))
                {
                    if ((ZalriRix.Messaging.MBMessageBox.mbMsgBox("You have selected to update prices but have not designated a price or cost field.\n\nDo you want to continue?", MBMessageBox.enumMessageType.eOkCancel) == ((int)DialogResult.Cancel)))
                    {
                        blnOk = false;
                    }
                }
            }
        }

        return blnOk;
    }

    /// <summary>
    /// During an import Cancel only sets mblnCancel, which the reader checks after DoEvents on its
    /// next record.
    /// </summary>
    private void cmd_Cancel_Click(System.Object eventSender, System.EventArgs eventArgs)
    {
        if (!(mblnImporting))
        {
            Mnu_Exit_Click(Mnu_Exit, eventArgs);
        }
        else
        {
            mblnCancel = true;
        }
    }

    private void cmd_Insert_Click(System.Object eventSender, System.EventArgs eventArgs)
    {
        Transfer_List_To_Grid();
    }

    private void cmd_Remove_Click(System.Object eventSender, System.EventArgs eventArgs)
    {
        RemoveSelectFromHighlight(eventArgs);
        Transfer_Grid_To_List();
    }

    private void Grid1_Enter(System.Object sender, System.EventArgs e)
    {
        ZalriRix.MasterBuilder.UIManagement.GridManager.Grd_Gfc(Grid1);
    }

    /// <summary>
    /// Esc closes the form; Delete on the destination column unmaps that row.
    /// </summary>
    private void Grid1_KeyDown(System.Object eventSender, System.Windows.Forms.KeyEventArgs eventArgs)
    {
        Keys KeyCode = eventArgs.KeyCode;
        if (KeyCode == Keys.Escape)
        {
            Mnu_Exit_Click(Mnu_Exit, eventArgs);
        }

        if ((KeyCode == Keys.Delete) & Grid1.Col == 2)
        {
            Transfer_Grid_To_List();
        }
    }

    /// <summary>
    /// Leaves cell handling to Grd_Lvc except on the row header column.
    /// </summary>
    private void Grid1_LeaveCell(System.Object eventSender, System.EventArgs eventArgs)
    {
        if ((Grid1.Col > 0))
        {
            ZalriRix.MasterBuilder.UIManagement.GridManager.Grd_Lvc(Grid1);
        }

    }

    private void Grid1_Leave(System.Object sender, System.EventArgs e)
    {
        ZalriRix.MasterBuilder.UIManagement.GridManager.Grd_Lfc(GridX: Grid1,
            TextX: dummyGridTextbox, WndBtn: dummyGridButton,
            otherGridControls: otherGridControls);
    }

    private void Grid2_DblClick(System.Object eventSender, System.EventArgs eventArgs)
    {
        Transfer_List_To_Grid();
    }

    /// <summary>
    /// Enter maps the selected destination into Grid1 and is swallowed so it does not also move the
    /// selection.
    /// </summary>
    private void Grid2_KeyPress(System.Object eventSender, System.Windows.Forms.KeyPressEventArgs eventArgs)
    {
        int KeyAscii = Convert.ToInt32(eventArgs.KeyChar);
        if (KeyAscii == 13)
        {
            KeyAscii = 0;
            Transfer_List_To_Grid();
        }

        if (KeyAscii == 0)
        {
            eventArgs.Handled = true;
        }
        eventArgs.KeyChar = Convert.ToChar(KeyAscii);
    }

    private void Grid2_LeaveCell(System.Object eventSender, System.EventArgs eventArgs)
    {
        if (Grid2.Row > -1)
        {
            mintLastRow = Grid2.Row;
        }
    }

    /// <summary>
    /// Removes and returns the first field of ImpLst. Quotes count only when ImpLst starts with
    /// one: delimiters inside quotes are skipped, outer quotes are stripped, and doubled quotes
    /// become one. Example with a comma delimiter: quoted a,b followed by ,c returns a,b and leaves
    /// c. The next call returns c and leaves an empty string, which ends callers' loops. An empty
    /// ImpLst returns an empty string.
    /// </summary>
    public string Get_Next_Field(ref string ImpLst, string Dlm)
    {
        string strBuffer = string.Empty;

        string strTemp = string.Empty;
        string strTmp = string.Empty;

        bool blnQuoted = false;
        bool blnQuoteState = false;

        for (int intCt = 1; intCt <= ImpLst.Length; intCt++)
        {
            strTmp = ImpLst[intCt - 1].ToString();
            if ((intCt == 1))
            {
                if ((strTmp == "\""))
                {
                    blnQuoteState = true;
                }
            }

            if ((strTmp == "\""))
            {
                if (blnQuoteState != false)
                {
                    blnQuoted = !blnQuoted;
                }
            }
            else if ((strTmp == Dlm && blnQuoted == false))
            {
                // intCt is 1-based, so the field is the text before the delimiter and the
                // remainder starts just after it.
                strTemp = ImpLst.Substring(0, Math.Min((intCt - 1), ImpLst.Length));

                if ((strTemp.Substring(0, Math.Min(1, strTemp.Length)) == "\"") && (strTemp.Substring(strTemp.Length - Math.Min(1, strTemp.Length)) == "\""))
                {
                    strTemp = strTemp.Substring(1, strTemp.Length - 2);
                }

                ImpLst = ImpLst.Substring(intCt);
                return strTemp.Replace("\"\"", "\"");
            }
        }

        // No delimiter was found, so the whole remainder is the last field, with outer quotes
        // stripped when it starts with one.
        if ((ImpLst.Substring(0, Math.Min(ImpLst.Length, 1)) == "\""))
        {
            ImpLst = ImpLst.Substring(1, ImpLst.Length - 2);
        }
        strBuffer = ImpLst.Replace("\"\"", "\"");
        ImpLst = "";
        return strBuffer;
    }

    /// <summary>
    /// Stores the position, 1 to 3, of the checked option in Opt_Column as mintCostColumn; the
    /// button being unchecked also raises the event and is ignored.
    /// </summary>
    private void Opt_Column_CheckedChanged(System.Object eventSender, System.EventArgs eventArgs)
    {
        if (isInitializingComponent)
        {
            return;
        }
        if (((RadioButton)eventSender).Checked)
        {
            mintCostColumn = (enumColumn)Array.IndexOf(Opt_Column, eventSender);
        }
    }

    /// <summary>
    /// Same for price level: Opt_Price positions 1 to 3 become mintPriceLevel.
    /// </summary>
    private void Opt_Price_CheckedChanged(System.Object eventSender, System.EventArgs eventArgs)
    {
        if (isInitializingComponent)
        {
            return;
        }
        if (((RadioButton)eventSender).Checked)
        {
            mintPriceLevel = (enumBilling)Array.IndexOf(Opt_Price, eventSender);
        }
    }

    /// <summary>
    /// Acts only for the newly checked option. With a mapping present the user confirms; if
    /// declined, the options are swapped back under mblnIgnoreCheck. Example: after checking vendor
    /// price, opt_Update[0] is false and [1] true; [0] becomes true, which unchecks [1], and [1] is
    /// set to !true, restoring cost. The cost option clears and disables the vendor list, while the
    /// vendor option selects the placeholder and enables it.
    /// </summary>
    private void opt_Update_CheckedChanged(System.Object eventSender, System.EventArgs eventArgs)
    {
        if (isInitializingComponent)
        {
            return;
        }
        if (((RadioButton)eventSender).Checked && !mblnIgnoreCheck)
        {
            if (Grid_Has_Been_Mapped())
            {
                if ((ZalriRix.Messaging.MBMessageBox.mbMsgBox("Changing your update option will clear your current field mappings and require you to start a new mapping between source and destination fields.\n\nDo you want to continue?", MBMessageBox.enumMessageType.eYesNo) == ((int)DialogResult.Yes)))
                {
                    if ((Array.IndexOf(opt_Update, eventSender) == 0))
                    {
                        cmb_Vendor.SelectedIndex = -1;
                        cmb_Vendor.Enabled = false;
                    }
                    else
                    {
                        cmb_Vendor.SelectedIndex = 0;
                        cmb_Vendor.Enabled = true;
                    }

                    Reconfigure_Lists();
                }
                else
                {
                    mblnIgnoreCheck = true;
                    opt_Update[0].Checked = opt_Update[1].Checked;
                    opt_Update[1].Checked = !(opt_Update[0].Checked);
                    mblnIgnoreCheck = false;
                    ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Set_Fcs(Grid1);
                }
            }
            else
            {

                if ((Array.IndexOf(opt_Update, eventSender) == 0))
                {
                    cmb_Vendor.SelectedIndex = -1;
                    cmb_Vendor.Enabled = false;
                }
                else
                {
                    cmb_Vendor.SelectedIndex = 0;
                    cmb_Vendor.Enabled = true;
                }

                Reconfigure_Lists();
            }
        }
    }

    /// <summary>
    /// Adds the two vendor fields, the last two mPartProps entries, as the final Grid2 rows when
    /// the vendor price option is active and the last row is not already the last description. When
    /// the option is off they are removed again. In update-only mode the cost and billing rows are
    /// hidden while vendor prices are used and shown otherwise.
    /// </summary>
    private void Show_Vendor_Fields()
    {
        int intPrtPropsIndex = 0;
        int intSmlPart = 0;

        if ((opt_Update[1].Enabled) && (opt_Update[1].Checked) && (Grid2.get_TextMatrix(Grid2.Rows - 1, 0) != mPartProps[mPartProps.GetUpperBound(0)].strFldDsc))
        {
            Grid2.Rows += 2;
            Grid2.set_TextMatrix(Grid2.Rows - 2, 0, mPartProps[mPartProps.GetUpperBound(0) - 1].strFldDsc);
            Grid2.set_TextMatrix(Grid2.Rows - 1, 0, mPartProps[mPartProps.GetUpperBound(0)].strFldDsc);
            intSmlPart = 0;
        }
        else
        {
            if (opt_Update[0].Checked || chk_Update.CheckState == CheckState.Unchecked)
            {
                if (Grid2.get_TextMatrix(Grid2.Rows - 1, 0) == mPartProps[mPartProps.GetUpperBound(0)].strFldDsc)
                {
                    Grid2.Rows -= 2;
                }
            }
            intSmlPart = Grid1.get_RowHeight(0);
        }

        if (chk_AddNew.CheckState == CheckState.Unchecked)
        {
            intPrtPropsIndex = Find_Field_Number("prtcst");
            Grid2.set_RowHeight(intPrtPropsIndex, intSmlPart);
            intPrtPropsIndex = Find_Field_Number("prtbil");
            Grid2.set_RowHeight(intPrtPropsIndex, intSmlPart);
        }
    }

    /// <summary>
    /// Maps the selected Grid2 destination to the current Grid1 row. A destination already on that
    /// row is first returned to the list, passing the current Grid2 row so the selection is kept.
    /// The used Grid2 row is hidden, and Grid1 moves to the next row that has a source name,
    /// stopping at the last row.
    /// </summary>
    private void Transfer_List_To_Grid()
    {
        if ((Grid2.get_RowIsVisible(Grid2.Row)))
        {
            Grid1.Col = 2;

            if ((Grid1.get_TextMatrix(Grid1.Row, Grid1.Col).Length > 0))
            {
                Transfer_Grid_To_List(Grid2.Row);
            }
            Grid1.set_TextMatrix(Grid1.Row, Grid1.Col, Grid2.get_TextMatrix(Grid2.Row, Grid2.Col));

            // Setting the row height can move the current row, so the row is saved and restored.
            int temp = Grid2.Row;
            Grid2.set_RowHeight(Grid2.Row, 0);
            Grid2.Row = temp;

            ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Set_Fcs(Grid1);

            if ((Grid1.Row < Grid1.Rows - 1))
            {
                Grid1.Row++;

                while (((Grid1.get_TextMatrix(Grid1.Row, 1).Length == 0)) && (Grid1.Row < Grid1.Rows - 1))
                {
                    Grid1.Row++;
                }
            }
        }
        else
        {
            ZalriRix.Messaging.MBMessageBox.mbMsgBox("Unable to continue. You need to first select a field from the destination field list.");
        }
        ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Set_Fcs(Grid1);
    }

    /// <summary>
    /// Returns the current Grid1 row's destination to Grid2 by showing the first Grid2 row with the
    /// same text, then clears the cell and refreshes required colors. Grid2's selection moves to
    /// that row, or to intGrid2Row when a caller passes one; with nothing mapped the loop never
    /// runs and row 0 is selected.
    /// </summary>
    private void Transfer_Grid_To_List(int intGrid2Row = -1)
    {
        int intIndex = 0;

        if (Grid1.get_TextMatrix(Grid1.Row, 2).Length > 0)
        {
            Grid1.Col = 2;

            for (intIndex = 0; intIndex <= Grid2.Rows - 1; intIndex++)
            {
                if ((Grid1.get_TextMatrix(Grid1.Row, Grid1.Col) == Grid2.get_TextMatrix(intIndex, 0)))
                {
                    Grid2.set_RowHeight(intIndex, Grid1.get_RowHeight(0));
                    break;
                }
            }

            Grid1.set_TextMatrix(Grid1.Row, Grid1.Col, "");
        }

        Show_All_Required_Fields();

        if (intGrid2Row == -1)
            Grid2.Row = intIndex;
        else
            Grid2.Row = intGrid2Row;

        ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Set_Fcs(Grid1);
    }

    /// <summary>
    /// Reads field names and widths from the xBase header into Grid1 rows. Two bytes at offset 8,
    /// low byte first, give the header length, and descriptors follow in 32-byte blocks read from
    /// position 31. Each name is the ten characters after the first byte of the block, with NULs
    /// removed, and the byte 17 past the block start is the width. The loop stops before the header
    /// end or file end, and read errors leave the columns read so far.
    /// </summary>
    private void Read_Xbase_Header()
    {
        int lngGenHdr = 0;
        System.Text.StringBuilder sb = new System.Text.StringBuilder();

        int intCt1 = 0;
        int intCt2 = 0;
        int intUpr = 0;

        ZalriRix.MasterBuilder.IO.GenBinReader rdr = null;
        try
        {
            mlngFieldWidth = new int[2];

            intCt2 = 1;
            rdr = new ZalriRix.MasterBuilder.IO.GenBinReader(txt_Sourcefile.Text);
            rdr.Seek(8);
            long tmpLng = rdr.Length;
            byte tmpBlt = rdr.ReadByte();
            lngGenHdr = tmpBlt;
            tmpBlt = rdr.ReadByte();
            lngGenHdr += tmpBlt * 256;
            intCt1 = 31;

            for (intCt1 = 31; intCt1 < (lngGenHdr - 3) && (intCt1 + 18 < tmpLng); intCt1 += 32)
            {
                rdr.Seek(intCt1);

                tmpBlt = rdr.ReadByte();
                sb = new System.Text.StringBuilder("");
                for (intUpr = 1; intUpr <= 10; intUpr++)
                {
                    tmpBlt = rdr.ReadByte();
                    sb.Append(Convert.ToChar(tmpBlt));
                }
                sb = new System.Text.StringBuilder(sb.ToString().Trim());
                sb = sb.Replace(Convert.ToChar(0).ToString(), "");
                Grid1.set_TextMatrix(Grid1.Row, Grid1.Col, sb.ToString().Trim());

                rdr.Seek(intCt1 + 17);
                tmpBlt = rdr.ReadByte();
                int tmpInt = Convert.ToInt32(tmpBlt);
                mlngFieldWidth[intCt2] = tmpInt;
                intCt2 = Add_Grid_Row(intCt2);
                Array.Resize(ref mlngFieldWidth, intCt2 + 1);
            }
        }
        catch
        {
            ;
        }
        finally
        {
            if (rdr != null)
            {
                rdr.Close();
            }
        }
        return;
    }

    /// <summary>
    /// Reads column names from the first used row of the first worksheet, one Grid1 row per column;
    /// blank names get hidden rows. If the file cannot be opened the source path is cleared.
    /// </summary>
    private void Read_Excel_Header()
    {
        ZalriRix.MasterBuilder.Reporting.ExcelOutput excelOutput = null;
        int thisRow = 0;

        try
        {
            excelOutput = new ZalriRix.MasterBuilder.Reporting.ExcelOutput();

            bool openExcel = excelOutput.OpenExcelFile(txt_Sourcefile.Text);
            if (openExcel)
            {
                Grid1.Redraw = false;
                excelOutput.SetWorkSheet(1);
                thisRow = excelOutput.GetFirstRow;

                for (int columnCounter = 1; columnCounter <= excelOutput.GetColumns; columnCounter++)
                {
                    Add_Grid_Row(columnCounter);
                    Grid1.set_TextMatrix(columnCounter, 1, excelOutput.ReadCell(thisRow, columnCounter));

                    if ((Grid1.get_TextMatrix(columnCounter, 1).Trim().Length == 0))
                    {
                        Grid1.set_RowHeight(columnCounter, 0);
                    }
                }
                excelOutput.CloseExcelFile();
                excelOutput = null;
                Grid1.Redraw = true;
            }
            else
            {
                txt_Sourcefile.Text = "";
            }
        }
        catch (Exception tmpExc)
        {
            excelOutput.CloseExcelFile();
            excelOutput = null;
            ZalriRix.Messaging.MBMessageBox.mbMsgBox("Unable to continue. Cannot read the file. " + tmpExc.Message);
        }
    }

    /// <summary>
    /// Splits the first line of a delimited file into Grid1 rows. Blank names still take a row,
    /// hidden, so Grid1 row n stays source column n for Load_Field_Data_Array.
    /// </summary>
    private void Read_Generic_Header()
    {
        string strReadRcd = string.Empty;
        string strFldVal = string.Empty;
        string strTemp = string.Empty;
        int intRowIndex = 0;

        Find_Source_Delimiter();
        if (!(mblnBadSource))
        {
            var data = ZalriRix.MasterBuilder.IO.FileIO.ReadData(txt_Sourcefile.Text);
            strReadRcd = data[0];
            intRowIndex = 1;

            while (strReadRcd.Length > 0)
            {
                strFldVal = Get_Next_Field(ref strReadRcd, mstrDelimiter);

                if ((strFldVal.Trim().Length > 0))
                {
                    Grid1.set_TextMatrix(Grid1.Row, Grid1.Col, strFldVal.Trim());
                }
                else
                {
                    Grid1.set_RowHeight(Grid1.Row, 0);
                }

                intRowIndex = Add_Grid_Row(intRowIndex);
            }
        }
    }

    /// <summary>
    /// Imports every worksheet, treating each sheet's first used row as a header. The total is
    /// counted first for progress: sheets of 11 and 5 rows give 10 + 4 = 14 records. Each row
    /// becomes a tab-joined line with the cell of each mapped column and an empty field for
    /// unmapped ones, so positions match Grid1 rows. Rows empty in every mapped column are skipped.
    /// Any exception closes the workbook, restores the buttons and marks the source bad.
    /// </summary>
    private void Read_Excel_File()
    {
        ZalriRix.MasterBuilder.Reporting.ExcelOutput excelOutput = null;
        string sourceData = string.Empty;
        string destinationData = string.Empty;
        int recordsProcessed = 0;
        int totalRecords = 0;
        bool givenDataIsOK = false;

        try
        {
            excelOutput = new ZalriRix.MasterBuilder.Reporting.ExcelOutput();

            bool openExcel = excelOutput.OpenExcelFile(txt_Sourcefile.Text);
            if (openExcel)
            {
                mstrDelimiter = "\t";

                for (int i = 1; i <= excelOutput.GetSheets; i++)
                {
                    excelOutput.SetWorkSheet(i);
                    totalRecords = totalRecords + excelOutput.GetRows - 1;
                }

                if ((totalRecords > 0))
                {
                    framProgress.Visible = true;
                    cmd_Import.Visible = false;

                    for (int i = 1; i <= excelOutput.GetSheets; i++)
                    {
                        excelOutput.SetWorkSheet(i);

                        for (int thisRow = excelOutput.GetFirstRow + 1; thisRow <= excelOutput.GetRows; thisRow++)
                        {
                            recordsProcessed += 1;
                            // Percent done: record 7 of 14 gives 100 * 7 / 14 = 50.
                            ProgressBar1.Value = 100 * recordsProcessed / totalRecords;

                            lbl_Progress.Text = "Record " + recordsProcessed.ToString() + " of " + totalRecords.ToString();

                            System.Windows.Forms.Application.DoEvents();

                            if (mblnCancel)
                            {
                                break;
                            }

                            destinationData = "";
                            givenDataIsOK = false;

                            for (int columnCount = 1; columnCount <= Grid1.Rows - 1; columnCount++)
                            {
                                if ((Grid1.get_TextMatrix(columnCount, 2).Length > 0))
                                {
                                    sourceData = excelOutput.ReadCell(thisRow, columnCount);

                                    if (!String.IsNullOrEmpty(sourceData))
                                    {
                                        givenDataIsOK = true;
                                    }

                                    destinationData = destinationData + sourceData + "\t";
                                }
                                else
                                {
                                    destinationData += "\t";
                                }
                            }

                            if (givenDataIsOK)
                            {
                                Load_Field_Data_Array(destinationData);

                                // Each saved row gets its own connection.
                                using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
                                {
                                    Save_or_Update_Records(connection);
                                }
                            }

                            System.Windows.Forms.Application.DoEvents();
                        }
                    }
                }

                excelOutput.CloseExcelFile();
                excelOutput = null;
                framProgress.Visible = false;
                cmd_Import.Visible = true;

            }
        }
        catch (Exception tmpExc)
        {
            excelOutput.CloseExcelFile();
            excelOutput = null;
            framProgress.Visible = false;
            cmd_Import.Visible = true;
            ZalriRix.Messaging.MBMessageBox.mbMsgBox("Unable to continue. Cannot read the file. " + tmpExc.Message);
            mblnBadSource = true;
        }
    }

    /// <summary>
    /// Checks an eDataSelect file only by length, which must be a whole number of 128-character
    /// records, then reads the first record as a header. When its trimmed length equals the length
    /// of the literal in the test, the first character becomes the industry type; otherwise the
    /// type stays empty. A bad length clears the source path.
    /// </summary>
    private void Read_DataSelect_Header()
    {
        string rcd1 = string.Empty;
        if (ZalriRix.MasterBuilder.IO.FileIO.GetFileLength(txt_Sourcefile.Text) % 128 == 0)
        {
            var reader = new ZalriRix.MasterBuilder.IO.GenReader(txt_Sourcefile.Text);
            char[] buf = null;
            buf = new char[128];

            reader.Read(buf, 0, buf.Length);
            System.Text.StringBuilder sb = new System.Text.StringBuilder();

            for (int i = 0; i < buf.Length; i++)
            {
                sb.Append(buf[i]);
            }

            reader.Dispose();

            rcd1 = sb.ToString();
            mstrIndustryType = "";
            if ((rcd1.Trim().Length == "xdataselect".Length))
            {
                mstrIndustryType = rcd1.Substring(0, Math.Min(rcd1.Length, 1));
            }
        }
        else
        {
            MBMessageBox.mbMsgBox("Unable to continue. The source file you have selected is not in a valid format.");
            txt_Sourcefile.Text = "";
        }
    }

    /// <summary>
    /// Imports a delimited text file line by line, dropping the first line when chk_Header is
    /// checked. Each line goes through Load_Field_Data_Array and Save_or_Update_Records. An empty
    /// file marks the source bad.
    /// </summary>
    private void Read_Generic_File(Connection connection )
    {
        string strRecord = string.Empty;
        int recordCount = 0;
        int recordsProcessed = 0;
        var data = ZalriRix.MasterBuilder.IO.FileIO.ReadData(txt_Sourcefile.Text);
        recordCount = data.Count;

        if (recordCount > 0)
        {
            if ((chk_Header.CheckState == CheckState.Checked))
            {
                data.RemoveAt(0);
                recordCount--;
            }

            for (int i = 0; i < data.Count; i++)
            {
                framProgress.Visible = true;
                cmd_Import.Visible = false;

                if ((mblnCancel))
                {
                    break;
                }
                strRecord = data[i];

                recordsProcessed += 1;
                // recordCount excludes the header, so the last line reaches 100.
                ProgressBar1.Value = 100 * recordsProcessed / recordCount;

                lbl_Progress.Text = "Record " + recordsProcessed.ToString() + " of " + recordCount.ToString();

                System.Windows.Forms.Application.DoEvents();

                Load_Field_Data_Array(strRecord);
                Save_or_Update_Records(connection);

                System.Windows.Forms.Application.DoEvents();
            }
        }
        else
        {
            mblnBadSource = true;
        }
        framProgress.Visible = false;
        cmd_Import.Visible = true;
    }

    /// <summary>
    /// Reads xBase records straight from the bytes. The header gives the record count from four
    /// bytes at offset 4, the first record offset from two bytes at 8 and the record length from
    /// two bytes at 10, each low byte first. Mapped fields are read by the widths in mlngFieldWidth
    /// and joined with tabs, unmapped ones leaving an empty field. Any exception marks the source
    /// bad, and the reader is always closed.
    /// </summary>
    private void Read_Xbase_File(Connection connection)
    {
        ZalriRix.MasterBuilder.IO.GenBinReader rdr = null;

        int intCt1 = 0;
        int lngOfs = 0;
        decimal curRecAmt;
        curRecAmt = default(decimal);
        double dblRecPtr = 0;
        string strRecord = string.Empty;

        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        sb.Append(string.Empty);

        int lngUpr = 0;

        try
        {
            mstrDelimiter = "\t";

            rdr = new ZalriRix.MasterBuilder.IO.GenBinReader(txt_Sourcefile.Text);
            rdr.Seek(8);

            long tmpLng = rdr.Length;
            byte tmpBlt = rdr.ReadByte();
            lngOfs = tmpBlt;
            tmpBlt = rdr.ReadByte();
            lngOfs += tmpBlt * 256;

            rdr.Seek(10);
            tmpBlt = rdr.ReadByte();
            lngUpr = tmpBlt;
            tmpBlt = rdr.ReadByte();
            lngUpr += tmpBlt * 256;

            rdr.Seek(4);
            tmpBlt = rdr.ReadByte();
            curRecAmt = tmpBlt;
            tmpBlt = rdr.ReadByte();
            // Four bytes combine low byte first: 16, 39, 0 and 0 give 16 + 39 * 256 = 10000
            // records.
            curRecAmt += tmpBlt * 256;
            tmpBlt = rdr.ReadByte();
            curRecAmt += tmpBlt * 256 * 256;
            tmpBlt = rdr.ReadByte();
            curRecAmt += (decimal)tmpBlt * 256 * 256 * 256;
            // Positioned one byte before the record, so the first field step reads the record's
            // leading byte at Position + 1 and field data starts two bytes past Position.
            rdr.Seek(lngOfs - 1);
            dblRecPtr = 0;

            framProgress.Visible = true;
            cmd_Import.Visible = false;

            if ((curRecAmt > 0))
            {

                while ((dblRecPtr < ((double)curRecAmt + 1)))
                {
                    ProgressBar1.Value = (int)(100 * dblRecPtr / (double)curRecAmt);

                    lbl_Progress.Text = "Record " + (dblRecPtr + 1).ToString() + " of " + curRecAmt.ToString();

                    System.Windows.Forms.Application.DoEvents();

                    if ((mblnCancel))
                    {
                        break;
                    }
                    strRecord = "";

                    sb = new System.Text.StringBuilder("");

                    for (int i = 1; i <= mstrImpToFields.GetUpperBound(0); i++) {
                        intCt1 = (int)rdr.Position;

                        if ((i == 1))
                        {
                            rdr.Seek(intCt1 + 1);
                            tmpBlt = rdr.ReadByte();
                            sb.Append(Convert.ToChar(tmpBlt));

                            // A record whose leading byte is not a space is skipped: the loop ends
                            // with strRecord empty, so nothing is saved.
                            if ((sb.ToString()[0] != ' '))
                            {
                                break;
                            }
                            intCt1 += 2;
                        }

                        if ((mstrImpToFields[i].Length > 0))
                        {
                            sb = new System.Text.StringBuilder("");

                            for (int j = 0; j <= mlngFieldWidth[i] - 1; j++)
                            {
                                rdr.Seek(intCt1 + j);
                                tmpBlt = rdr.ReadByte();
                                sb.Append(Convert.ToChar(tmpBlt));
                            }
                            strRecord = strRecord + sb.ToString().Trim() + mstrDelimiter;
                        }
                        else
                        {
                            strRecord += mstrDelimiter;
                            // Unmapped fields are skipped by seeking past their width.
                            rdr.Seek(intCt1 + mlngFieldWidth[i]);
                        }
                    }

                    if ((strRecord.Length > 0))
                    {
                        Load_Field_Data_Array(strRecord);
                        Save_or_Update_Records(connection);
                    }
                    dblRecPtr++;
                    // The next record starts at its index times the record length past the first
                    // record, minus the same one-byte lead.
                    rdr.Seek((int)(dblRecPtr * lngUpr + (lngOfs - 1)));
                    System.Windows.Forms.Application.DoEvents();
                }
            }
        }
        catch
        {
            mblnBadSource = true;
        }
        finally
        {
            framProgress.Visible = false;
            cmd_Import.Visible = true;
            if (rdr != null)
            {
                rdr.Close();
            }
        }
    }

    /// <summary>
    /// Imports an eDataSelect file: skips the 128-character header, parses each record with
    /// BuildDatRecord and acts on its change symbol. C renames the alpha number of the matching
    /// part to the last 11 characters of the trimmed name and logs it. With adding on, +, -, X, N
    /// and R create a part whose alpha number is unused, only N under the new-only method; other
    /// symbols are logged, with a reason for D, U and Q. With updating on, each record also goes to
    /// Update_From_DataSelect.
    /// </summary>
    private void Read_DataSelect_File(Connection connection)
    {
        TrdSrv udtDatRecord = new TrdSrv();
        int recordCount = 0;
        int recordsProcessed = 0;
        int intIndex = 0;
        string curPrdAlp = string.Empty;
        string curPtrNum = string.Empty;
        string message = string.Empty;
        mstrFieldData = new string[1 + 1];
        string datString = string.Empty;

        Cursor = Cursors.WaitCursor;

        // The count includes the header record, so progress uses recordCount - 1: a file of 11
        // records reports 1 of 10 through 10 of 10.
        recordCount = (int)ZalriRix.MasterBuilder.IO.FileIO.GetFileLength(txt_Sourcefile.Text) / 128;

        if ((recordCount > 0))
        {
            framProgress.Visible = true;
            cmd_Import.Visible = false;

            ZalriRix.MasterBuilder.IO.GenReader reader = new ZalriRix.MasterBuilder.IO.GenReader(txt_Sourcefile.Text);
            char[] buf = null;
            buf = new char[128];

            reader.Read(buf, 0, buf.Length);

            while (reader.Peek >= 0)
            {
                recordsProcessed += 1;
                ProgressBar1.Value = 100 * recordsProcessed/(recordCount - 1);
                lbl_Progress.Text = "Record " + recordsProcessed.ToString() + " of " + (recordCount - 1).ToString();

                System.Windows.Forms.Application.DoEvents();

                if ((mblnCancel))
                {
                    break;
                }

                buf = new char[128];
                reader.Read(buf, 0, buf.Length);

                System.Text.StringBuilder sb = new System.Text.StringBuilder();
                for (int i = 0; i < buf.Length; i++)
                {
                    sb.Append(buf[i]);
                }

                datString = sb.ToString();

                BuildDatRecord(ref udtDatRecord, datString);

                if ((udtDatRecord.ChgSym == "C"))
                {
                    // The part number is padded to the alpnum field length before lookup so it
                    // compares like stored values.
                    intIndex = Find_The_Field("Alpha Part#");

                    curPrdAlp =
                        ZalriRix.StringUtilities.MBString.Str_Pad_Wrd(udtDatRecord.PrtNum,
                            mPartProps[intIndex].intFldLen, false);

                    curPtrNum = MiddleMan.GetField(
                        connection,
                        "tkfprt", "recnum", curPrdAlp, "alpnum");

                    if ((ZalriRix.StringUtilities.MBString.Str_Num_Val(curPtrNum) > 0m))
                    {
                        try
                        {
                            using (Transaction transaction = connection.BeginTransaction())
                            {
                                MiddleMan.IsUpdatedField(transaction, "tkfprt",
                                    "alpnum",
                                    udtDatRecord.PRTNME.Trim().Substring(udtDatRecord.PRTNME.Trim().Length - Math.Min(udtDatRecord.PRTNME.Trim().Length, 11)),
                                    curPtrNum, "recnum", false);

                                transaction.Commit();
                            }
                        }
                        catch (NorveTor.SQL.Exceptions.SQLException ex)
                        {
                            ZalriRix.MasterBuilder.UserMessages.MessageStrings.ShowSQLErrorMessage(ex.Message, "Failed updating the Alpha Part# field for Part# " + curPtrNum);
                            // A failed rename stops the whole file.
                            break;
                        }
                    }

                    if ((ZalriRix.StringUtilities.MBString.Str_Num_Val(curPtrNum) > 0m))
                    {
                        // Slot 1 becomes the part number so Log_Events shows it in the log's first
                        // column.
                        mstrFieldData[1] = curPtrNum;
                        Log_Events("Alpha number changed from " + curPrdAlp.Trim() + " to " + udtDatRecord.PRTNME.Trim().Substring(udtDatRecord.PRTNME.Trim().Length - Math.Min(udtDatRecord.PRTNME.Trim().Length, 11)));
                    }
                }

                if ((chk_AddNew.CheckState == CheckState.Checked))
                {
                    if ((udtDatRecord.ChgSym == "+" || udtDatRecord.ChgSym == "-" || udtDatRecord.ChgSym == "X" || udtDatRecord.ChgSym == "N" || udtDatRecord.ChgSym == "R"))
                    {
                        if ((opt_Method[0].Checked))
                        {
                            if ((udtDatRecord.ChgSym == "N"))
                            {
                                if ((!MiddleMan.RecordExists(connection, "tkfprt", udtDatRecord.PrtNum, "alpnum")))
                                {
                                    Create_Record_From_DataSelect(connection, ref udtDatRecord);
                                }
                                else
                                {
                                    Log_Events("This record already exists.");
                                }
                            }
                        }
                        else
                        {
                            if ((!MiddleMan.RecordExists(connection, "tkfprt", udtDatRecord.PrtNum, "alpnum")))
                            {
                                Create_Record_From_DataSelect(connection, ref udtDatRecord);
                            }
                            else
                            {
                                Log_Events("This record already exists.");
                            }
                        }
                    }
                    else
                    {
                        mstrFieldData[1] = udtDatRecord.PrtNum;

                        switch (udtDatRecord.ChgSym.ToUpper())
                        {
                            case "D":
                                message = "Record has been discontinued";
                                break;
                            case "U":
                                message = "Record has been unlisted";
                                break;
                            case "Q":
                                message = "Record has been removed";
                                break;
                        }

                        Log_Events(message);
                    }
                }

                if ((chk_Update.CheckState == CheckState.Checked))
                {
                    Update_From_DataSelect(connection, ref udtDatRecord);
                }
            }
            reader.Dispose();
        }
        else
        {
            mblnBadSource = true;
        }

        framProgress.Visible = false;
        cmd_Import.Visible = true;

        Cursor = Cursors.Default;
    }

    /// <summary>
    /// Cuts a 128-character record into fixed-width fields by position; the first 11 characters are
    /// the part number and position 20 the change symbol.
    /// </summary>
    private void BuildDatRecord(ref TrdSrv udtDatRecord, string recordData)
    {
        udtDatRecord.PrtNum = recordData.Substring(0, 11);
        udtDatRecord.CmdCde = recordData.Substring(11, 4);
        udtDatRecord.SonNum = recordData.Substring(15, 3);
        udtDatRecord.Spc001 = recordData.Substring(18, 2);
        udtDatRecord.ChgSym = recordData.Substring(20, 1);
        udtDatRecord.PRTNME = recordData.Substring(21, 35);
        udtDatRecord.Spc002 = recordData.Substring(56, 1);
        udtDatRecord.PrtWgt = recordData.Substring(57, 4);
        udtDatRecord.Spc003 = recordData.Substring(61, 1);
        udtDatRecord.CshDsc = recordData.Substring(62, 2);
        udtDatRecord.Spc004 = recordData.Substring(63, 2);
        udtDatRecord.Qty002 = recordData.Substring(66, 4);
        udtDatRecord.Spc005 = recordData.Substring(70, 2);
        udtDatRecord.Qty003 = recordData.Substring(72, 4);
        udtDatRecord.Spc006 = recordData.Substring(76, 2);
        udtDatRecord.UntMsr = recordData.Substring(78, 2);
        udtDatRecord.Spc007 = recordData.Substring(80, 2);
        udtDatRecord.LstPrc = recordData.Substring(82, 6);
        udtDatRecord.Spc008 = recordData.Substring(88, 2);
        udtDatRecord.Cl1Prc = recordData.Substring(90, 6);
        udtDatRecord.Spc010 = recordData.Substring(96, 2);
        udtDatRecord.CstPrc = recordData.Substring(98, 6);
        udtDatRecord.DlrVal = recordData.Substring(104, 8);

    }

    /// <summary>
    /// Inserts a tkfprt row from a parsed record. The record number is the source part number, or
    /// with Assign Part# the next unused number from mcurAssignNumber. The manufacturer is the
    /// first word of the name, the unit is Each and lstupd is today. Cost and billing come from
    /// Calc_Cost_Price when checked, and markup is billing / cost * 100 - 100 when billing is not
    /// cost and cost is positive: cost 40, billing 60 gives 50.
    /// </summary>
    private void Create_Record_From_DataSelect(Connection connection, ref TrdSrv udtDatRecord)
    {
        string strValue1 = string.Empty;
        string strValue2 = string.Empty;

        List<ZalriRix.DataAccess.RecordDataInfo> data = new List<ZalriRix.DataAccess.RecordDataInfo>();

        if (Chk_Assign.CheckState == CheckState.Unchecked)
        {
            data.Add(new ZalriRix.DataAccess.RecordDataInfo("recnum", udtDatRecord.PrtNum));
        }
        else
        {
            while (MiddleMan.RecordExists(connection, "tkfprt", mcurAssignNumber.ToString(), "recnum"))
            {
                mcurAssignNumber++;
            }

            data.Add(new ZalriRix.DataAccess.RecordDataInfo("recnum", mcurAssignNumber.ToString()));
            mcurAssignNumber++;
        }

        data.Add(new ZalriRix.DataAccess.RecordDataInfo("prtnme", udtDatRecord.PRTNME.Trim()));
        data.Add(new ZalriRix.DataAccess.RecordDataInfo("prtunt", "Each"));
        data.Add(new ZalriRix.DataAccess.RecordDataInfo("alpnum", udtDatRecord.PrtNum));
        string strPrtNme = udtDatRecord.PRTNME;
        data.Add(new ZalriRix.DataAccess.RecordDataInfo("mannme", ZalriRix.StringUtilities.MBString.Str_Nxt_Str(1, ref strPrtNme, new string(' ', 1))));
        data.Add(new ZalriRix.DataAccess.RecordDataInfo("lstupd", ZalriRix.DateUtilities.MBDate.CurDte()));

        Calc_Cost_Price(connection, udtDatRecord, ref strValue1, ref strValue2);

        if ((chk_Cost.CheckState == CheckState.Checked))
        {
            data.Add(new ZalriRix.DataAccess.RecordDataInfo("prtcst", strValue1));
        }

        if ((chk_Billing.CheckState == CheckState.Checked))
        {
            data.Add(new ZalriRix.DataAccess.RecordDataInfo("prtbil", strValue2));

            if ((mintPriceLevel != enumBilling.eCost))
            {
                if ((ZalriRix.StringUtilities.MBString.Str_Num_Val(strValue1) > 0m))
                {
                    data.Add(new ZalriRix.DataAccess.RecordDataInfo("mrkupr", (ZalriRix.StringUtilities.MBString.Str_Num_Val(strValue2) / ZalriRix.StringUtilities.MBString.Str_Num_Val(strValue1) * 100m - 100m).ToString()));
                }
            }
        }

        try
        {
            using (Transaction transaction = connection.BeginTransaction())
            {
                string newID = string.Empty;
                MiddleMan.AddNewParentRecord(transaction, "tkfprt", data, out newID);
                transaction.Commit();
                mlngNewParts++;
            }
        }
        catch (NorveTor.SQL.Exceptions.SQLException ex)
        {
            ZalriRix.MasterBuilder.UserMessages.MessageStrings.ShowSQLErrorMessage(ex.Message);
            return;
        }
    }

    /// <summary>
    /// Updates the part whose alpha number matches the record and logs when none does. U, D and Q
    /// add a prefix to the name once, checked against its first characters, and set mannme to the
    /// reason. Other symbols update prices: X also replaces the name, then cost, billing and markup
    /// go into tab-separated field and value lists. Only a non-empty value list leads to an update
    /// with lstupd added, and a committed update counts the part.
    /// </summary>
    private void Update_From_DataSelect(Connection connection, ref TrdSrv udtDatRecord)
    {
        string strField = string.Empty;
        string strData = string.Empty;
        string strPrice = string.Empty;
        string strCost = string.Empty;
        int intIndex = 0;
        string strAlpNum = string.Empty;
        string strTmpPrt = string.Empty;

        intIndex = Find_The_Field("Alpha Part#");

        strAlpNum = ZalriRix.StringUtilities.MBString.Str_Pad_Wrd(udtDatRecord.PrtNum,
            mPartProps[intIndex].intFldLen, false);

        strTmpPrt = MiddleMan.GetField(
            connection,
            "tkfprt", "recnum", strAlpNum, "alpnum");

        if ((ZalriRix.StringUtilities.MBString.Str_Num_Val(strTmpPrt) > 0m))
        {
            switch (udtDatRecord.ChgSym)
            {
                case "U":
                    strTmpPrt = MiddleMan.GetField(
                        connection,
                        "tkfprt", "prtnme", strTmpPrt, "recnum");
                    if ((strTmpPrt.Substring(0, Math.Min(strTmpPrt.Length, 10)) != "-Unlisted-"))
                    {
                        strTmpPrt = "-Unlisted- " + strTmpPrt.Trim();
                        strField = "prtnme\tmannme";
                        strData = strTmpPrt + "\tUnlisted by Manufacturer";
                    }
                    break;
                case "D":
                    strTmpPrt = MiddleMan.GetField(
                        connection,
                        "tkfprt", "prtnme", strTmpPrt, "recnum");
                    if ((strTmpPrt.Substring(0, Math.Min(strTmpPrt.Length, 14)) != "-Discontinued-"))
                    {
                        strTmpPrt = "-Discontinued- " + strTmpPrt.Trim();
                        strField = "prtnme\tmannme";
                        strData = strTmpPrt + "\tDiscontinued by Manufacturer";
                    }
                    break;
                case "Q":
                    strTmpPrt = MiddleMan.GetField(
                        connection,
                        "tkfprt", "prtnme", strTmpPrt, "recnum");
                    if ((strTmpPrt.Substring(0, Math.Min(strTmpPrt.Length, 9)) != "-Deleted-"))
                    {
                        strTmpPrt = "-Deleted- " + strTmpPrt.Trim();
                        strField = "prtnme\tmannme";
                        strData = strTmpPrt + "\tDeleted from source";
                    }
                    break;
                default:
                    if ((udtDatRecord.ChgSym == "X"))
                    {
                        strField = "prtnme";
                        strData = udtDatRecord.PRTNME;
                    }

                    Calc_Cost_Price(connection, udtDatRecord, ref strCost, ref strPrice);

                    if ((chk_Cost.CheckState == CheckState.Checked))
                    {
                        if ((strField.Length == 0))
                        {
                            strField = "prtcst";
                            strData = strCost;
                        }
                        else
                        {
                            strField += "\tprtcst";
                            strData = strData + "\t" + strCost;
                        }
                    }

                    if ((chk_Billing.CheckState == CheckState.Checked))
                    {
                        if ((strField.Length == 0))
                        {
                            strField = "prtbil";
                            strData = strPrice;
                        }
                        else
                        {
                            strField += "\tprtbil";
                            strData = strData + "\t" + strPrice;
                        }

                        // Markup is left empty when cost is zero, avoiding the division; otherwise
                        // billing 90 over cost 60 gives 90 / 60 * 100 - 100 = 50.
                        strField += "\tmrkupr";

                        if ((ZalriRix.StringUtilities.MBString.Str_Num_Val(strCost) > 0m))
                        {
                            strData = strData + "\t" + ((double)((double)((double)ZalriRix.StringUtilities.MBString.Str_Num_Val(strPrice) / (double)ZalriRix.StringUtilities.MBString.Str_Num_Val(strCost)) * 100d) - 100d).ToString();
                        }
                        else
                        {
                            strData += "\t";
                        }
                    }
                    break;
            }

            if ((strData.Length > 0))
            {
                strField += "\tlstupd";
                strData = strData + "\t" + ZalriRix.DateUtilities.MBDate.CurDte();

                try
                {
                    using (Transaction transaction = connection.BeginTransaction())
                    {
                        MiddleMan.IsUpdatedField(transaction, "tkfprt", strField,
                            strData, strAlpNum, "alpnum", false);
                        transaction.Commit();
                        mlngUpdatedParts++;
                    }
                }
                catch (NorveTor.SQL.Exceptions.SQLException ex)
                {
                    ZalriRix.MasterBuilder.UserMessages.MessageStrings.ShowSQLErrorMessage(ex.Message);
                    return;
                }
            }

        }
        else
        {
            Log_Events("No record contains alpha number " + strAlpNum);
        }
    }

    /// <summary>
    /// Derives cost and billing strings for a record. Prices are divided by a multiplier picked by
    /// the unit of measure code: 100, 10000, 100000, or 1 for any other code, so 001250 with E
    /// gives 12.5. Cost comes from the chosen column; with no column and default cost unchecked it
    /// is the part's current prtcst. Billing is the list price, a retail price from the third
    /// column, or the cost string just computed.
    /// </summary>
    private void Calc_Cost_Price(Connection connection, TrdSrv udtDatRecord, ref string strCost, ref string strPrice)
    {
        decimal curUnitMult;
        decimal curListPrice;
        curUnitMult = default(decimal);
        curListPrice = default(decimal);
        int intIndex = 0;
        string strAlpNum = "";

        switch (udtDatRecord.UntMsr.Trim().ToUpper())
        {
            case "E":
                curUnitMult = 100m;
                break;
            case "C":
                curUnitMult = 10000m;
                break;
            case "M":
                curUnitMult = 100000m;
                break;
            default:
                curUnitMult = 1m;
                break;
        }

        if ((mintCostColumn == enumColumn.eColumn1))
        {
            strCost = ((double)ZalriRix.StringUtilities.MBString.Str_Num_Val(udtDatRecord.Cl1Prc) / (double)curUnitMult).ToString();
        }
        else if ((mintCostColumn == enumColumn.eColumn2))
        {
            strCost = ((double)ZalriRix.StringUtilities.MBString.Str_Num_Val(udtDatRecord.Cl2Prc) / (double)curUnitMult).ToString();
        }
        else if ((mintCostColumn == enumColumn.eColumn3))
        {
            strCost = ((double)ZalriRix.StringUtilities.MBString.Str_Num_Val(udtDatRecord.Cl3Prc) / (double)curUnitMult).ToString();
        }
        else
        {
            if (chk_Cost.CheckState == CheckState.Unchecked)
            {
                intIndex = Find_The_Field("Alpha Part#");

                strAlpNum = ZalriRix.StringUtilities.MBString.Str_Pad_Wrd(udtDatRecord.PrtNum,
                    mPartProps[intIndex].intFldLen, false);

                strCost = MiddleMan.GetField(
                    connection,
                    "tkfprt", "prtcst",
                    strAlpNum, "alpnum");
            }
        }

        if ((mintPriceLevel == enumBilling.eList))
        {
            strPrice = (double.Parse(ZalriRix.StringUtilities.MBString.Str_Num_Val(udtDatRecord.LstPrc).ToString()) / (double)curUnitMult).ToString();
        }
        else if ((mintPriceLevel == enumBilling.eRetail))
        {
            // Retail doubles the column price for industry type E; otherwise the factor falls as
            // the price rises: 30 gives 60, 80 gives 144 and 120 gives 192.
            if ((mstrIndustryType == "E"))
            {
                strPrice = ((double)((double)ZalriRix.StringUtilities.MBString.Str_Num_Val(udtDatRecord.Cl3Prc) / (double)curUnitMult) * 2d).ToString();
            }
            else
            {
                curListPrice = ZalriRix.StringUtilities.MBString.Str_Num_Val(udtDatRecord.Cl3Prc) / curUnitMult;
                if ((curListPrice < 50m))
                {
                    strPrice = ((double)((double)ZalriRix.StringUtilities.MBString.Str_Num_Val(udtDatRecord.Cl3Prc) / (double)curUnitMult) * 2d).ToString();
                }
                else if ((curListPrice >= 49.99m && curListPrice <= 99.99m))
                {
                    strPrice = ((double)((double)ZalriRix.StringUtilities.MBString.Str_Num_Val(udtDatRecord.Cl3Prc) / (double)curUnitMult) * 1.8d).ToString();
                }
                else if ((curListPrice > 99.99m))
                {
                    strPrice = ((double)((double)ZalriRix.StringUtilities.MBString.Str_Num_Val(udtDatRecord.Cl3Prc) / (double)curUnitMult) * 1.6d).ToString();
                }
            }
        }
        else if ((mintPriceLevel == enumBilling.eCost))
        {
            strPrice = strCost;
        }

    }

    /// <summary>
    /// Splits one record into the current-record values, walking Grid1 rows so field n pairs with
    /// row n's destination. tkfprt destinations go to their field number plus one, and the two
    /// vendor fields go to mstrVendorPrice and mstrVendorDiscount. Unmapped fields are read and
    /// dropped.
    /// </summary>
    private void Load_Field_Data_Array(string strRecordText)
    {
        string strFieldValue = string.Empty;
        int intPrtPropsIndex = 0;

        for (int i = 1; i <= Grid1.Rows - 1; i++)
        {
            strFieldValue = Get_Next_Field(ref strRecordText, mstrDelimiter).Trim();

            if ((mstrImpToFields[i].Length > 0))
            {
                intPrtPropsIndex = Find_The_Field(mstrImpToFields[i]) + 1;
                if ((mPartProps[intPrtPropsIndex - 1].strTblNme.ToLower() == "tkfprt"))
                {
                    mstrFieldData[intPrtPropsIndex] = strFieldValue.Replace("\"\"", "\"");
                }
                else if (mPartProps[intPrtPropsIndex - 1].strFldNme == "vndprc")
                {
                    mstrVendorPrice = strFieldValue.Replace("\"\"", "\"");
                }
                else
                {
                    mstrVendorDiscount = strFieldValue.Replace("\"\"", "\"");
                }
            }
        }
    }

    /// <summary>
    /// Chooses the reader from the extension, ignoring case. A .dat file is eDataSelect only when
    /// its first line contains the marker text in the test, otherwise delimited; unknown extensions
    /// are delimited too.
    /// </summary>
    private enumFileType Get_File_Type()
    {
        enumFileType fileType = enumFileType.eGeneric;
        string sourceData = string.Empty;

        switch (GetExtension(txt_Sourcefile.Text).ToUpper())
        {
            case ".DAT":
                sourceData = ZalriRix.MasterBuilder.IO.FileIO.ReadFirstLineOfData(txt_Sourcefile.Text);
                if ((sourceData.ToUpper().IndexOf("DATASELECT") >= 0))
                {
                    fileType = enumFileType.eDataSelect;
                }
                else
                {
                    fileType = enumFileType.eGeneric;
                }
                break;
            case ".DBF":
                fileType = enumFileType.eXbase;
                break;
            case ".XLS":
            case ".XLSX":
                fileType = enumFileType.eExcel;
                break;
            default:
                fileType = enumFileType.eGeneric;
                break;
        }
        return fileType;
    }

    /// <summary>
    /// Returns the text from the last dot on, dot included, or empty when there is none: parts.xlsx
    /// gives .xlsx.
    /// </summary>
    private string GetExtension(string sourceFile)
    {
        string result = string.Empty;
        int lastDotPosition = sourceFile.LastIndexOf(".");

        if (lastDotPosition != -1)
        {
            result = sourceFile.Substring(lastDotPosition);
        }
        return result;
    }

    /// <summary>
    /// Moves to the next Grid1 row, adding one when it would run past the end, and returns its
    /// index: with Rows 2, row 1 becomes row 2 and Rows becomes 3.
    /// </summary>
    private int Add_Grid_Row(int intRow)
    {
        int intPreRow = 0;
        intRow++;

        if (intRow == Grid1.Rows)
        {
            Grid1.Rows++;
        }

        intPreRow = intRow;
        Grid1.Row = intRow;

        return intPreRow;
    }

    /// <summary>
    /// For eDataSelect files, each checked cost or billing option needs a column or level, with a
    /// message for each gap. For mapped files every required destination must have been moved out
    /// of Grid2, so any visible row flagged as shown-required fails.
    /// </summary>
    private bool Mapping_Is_Valid(enumFileType calviTroType)
    {
        bool blnValid = false;
        blnValid = true;

        if ((calviTroType == enumFileType.eDataSelect))
        {
            if ((chk_Cost.CheckState == CheckState.Checked) && (mintCostColumn == 0))
            {
                ZalriRix.Messaging.MBMessageBox.mbMsgBox("Unable to start process. You have chosen to assign a default cost but have not selected a source column.");
                blnValid = false;
            }

            if ((chk_Billing.CheckState == CheckState.Checked) && (mintPriceLevel == 0))
            {
                ZalriRix.Messaging.MBMessageBox.mbMsgBox("Unable to start process. You have chosen to assign a billing amount but have not selected a source price.");
                blnValid = false;
            }
        }
        else
        {
            for (int i = 0; i <= Grid2.Rows - 1; i++)
            {
                if ((Grid2.get_RowIsVisible(i)) && (Field_Is_Required(i)))
                {
                    ZalriRix.Messaging.MBMessageBox.mbMsgBox("Unable to start process. One or more required fields are missing.");
                    blnValid = false;
                    break;
                }
            }
        }

        return blnValid;
    }

    /// <summary>
    /// Enables browsing, import and the mapping controls whenever at least one task is checked.
    /// </summary>
    private void Set_Import_Button_Et_Al()
    {
        bool blnEnabled = false;
        if ((chk_AddNew.CheckState == CheckState.Checked) || (chk_Update.CheckState == CheckState.Checked))
        {
            blnEnabled = true;
        }

        Btn_Browse.Enabled = blnEnabled;
        cmd_Import.Enabled = blnEnabled;
        cmd_Insert.Enabled = blnEnabled;
        cmd_Remove.Enabled = blnEnabled;
        lbl_Destination.Enabled = blnEnabled;
        Grid2.Enabled = blnEnabled;
    }

    /// <summary>
    /// Reads the start number into mcurAssignNumber. With Assign Part# on it validates the number
    /// against mPartProps[0]'s rules and writes the normalized text back; an invalid number also
    /// resets mcurAssignNumber to 0.
    /// </summary>
    private bool Valid_Start_Number()
    {
        bool result = false;
        result = true;

        mcurAssignNumber = ZalriRix.StringUtilities.MBString.Str_Num_Val(txt_StartNumber.Text);

        if ((Chk_Assign.CheckState == CheckState.Checked))
        {
            string assignPrtNum = txt_StartNumber.Text;

            if (!(Numeric_Data_Is_Valid(ref assignPrtNum, 0)))
            {
                result = false;
                mcurAssignNumber = 0;
            }

            txt_StartNumber.Text = assignPrtNum;
        }
        return result;
    }

    /// <summary>
    /// Checks a value against mPartProps[intPropIndex]'s numeric rules and normalizes it through
    /// the ref argument. Blank becomes 0, and exponent letters are rejected. Integer fields reject
    /// a decimal point, and decimal fields are reformatted to their places: with 2, 3.1 becomes
    /// 3.10. The value must lie in the field's range, and for the part number or a required shown
    /// field it must be above zero, so a blank part number fails.
    /// </summary>
    private bool Numeric_Data_Is_Valid(ref string strPartNumber, int intPropIndex)
    {
        bool result = false;
        bool blnNumCk = true;

        if (strPartNumber.Trim() == "")
        {
            strPartNumber = "0";
        }

        if (ZalriRix.StringUtilities.MBString.IsNumeric(strPartNumber))
        {
            if ((strPartNumber.ToLower().IndexOf('e') + 1 == 0) && (strPartNumber.ToLower().IndexOf('d') + 1 == 0))
            {
                if ((mPartProps[intPropIndex].intFldDec == 0))
                {
                    if ((strPartNumber.IndexOf('.') >= 0))
                    {
                        blnNumCk = false;
                    }
                }
                else
                {
                    strPartNumber =
                        ZalriRix.StringUtilities.MBString.Str_Num_Val(strPartNumber)
                            .ToString("##############0." + new string('0', mPartProps[intPropIndex].intFldDec));
                }

                if ((blnNumCk && (ZalriRix.StringUtilities.MBString.Str_Num_Val(strPartNumber) >= mPartProps[intPropIndex].curLowVal) && (ZalriRix.StringUtilities.MBString.Str_Num_Val(strPartNumber) <= mPartProps[intPropIndex].curHghVal)))
                {
                    if ((mPartProps[intPropIndex].strFldDsc.Replace(new string(' ', 1), "").ToLower() == "part#" || mPartProps[intPropIndex].blnFldReq && mPartProps[intPropIndex].blnGrdShw))
                    {
                        if ((ZalriRix.StringUtilities.MBString.Str_Num_Val(strPartNumber) > 0m))
                        {
                            result = true;
                        }
                    }
                    else
                    {
                        result = true;
                    }
                }
            }
        }

        return result;
    }

    /// <summary>
    /// Stamps today into the lstupd slot and puts the lstupd description into mstrImpToFields[0],
    /// which Convert_Data_To_String reads so updates carry the date. Adding runs before updating,
    /// so with both tasks a record is inserted and then also updated.
    /// </summary>
    private void Save_or_Update_Records(Connection connection) {
        mstrFieldData[mintLastUpdate] = ZalriRix.DateUtilities.MBDate.CurDte();
        int intProperty = Find_Field_Number("lstupd");
        mstrImpToFields[0] = mPartProps[intProperty].strFldDsc;

        if (chk_AddNew.CheckState == CheckState.Checked)
        {
            Save_Part_Record();
        }

        if (chk_Update.CheckState == CheckState.Checked)
        {
            Start_Update_Process(connection);
        }
    }

    /// <summary>
    /// Inserts the current record as a new part, using the first unused number from
    /// mcurAssignNumber as slot 1 when Assign Part# is on. The part number must pass the numeric
    /// rules and not exist yet, and every mapped field must validate; failures are logged with the
    /// reason. Slots left null by Build_Import_Array become empty strings before the columns are
    /// taken from fixed slots.
    /// </summary>
    private void Save_Part_Record()
    {
        using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
        {
            if ((Chk_Assign.CheckState == CheckState.Checked))
            {
                while (MiddleMan.RecordExists(connection, "tkfprt", mcurAssignNumber.ToString(), "recnum"))
                {
                    mcurAssignNumber++;
                }

                mstrFieldData[1] = mcurAssignNumber.ToString();

                mcurAssignNumber++;
            }

            string curPrtNum = mstrFieldData[1];

            if ((Numeric_Data_Is_Valid(ref curPrtNum, 0)))
            {
                if (!(MiddleMan.RecordExists(connection, "tkfprt", mstrFieldData[1], "recnum")))
                {
                    if ((Data_Is_Valid(connection)))
                    {
                        for (int j = 0; j < mstrFieldData.Length; j++)
                        {
                            if (mstrFieldData[j] == null)
                            {
                                mstrFieldData[j] = string.Empty;
                            }
                        }

                        List<ZalriRix.DataAccess.RecordDataInfo> data = new List<ZalriRix.DataAccess.RecordDataInfo>();
                        data.Add(new ZalriRix.DataAccess.RecordDataInfo("recnum", mstrFieldData[1]));
                        data.Add(new ZalriRix.DataAccess.RecordDataInfo("prtnme", mstrFieldData[2]));
                        data.Add(new ZalriRix.DataAccess.RecordDataInfo("prtunt", mstrFieldData[3]));
                        data.Add(new ZalriRix.DataAccess.RecordDataInfo("binnum", mstrFieldData[4]));
                        data.Add(new ZalriRix.DataAccess.RecordDataInfo("alpnum", mstrFieldData[5]));
                        data.Add(new ZalriRix.DataAccess.RecordDataInfo("msdsnm", mstrFieldData[6]));
                        data.Add(new ZalriRix.DataAccess.RecordDataInfo("mannme", mstrFieldData[7]));
                        data.Add(new ZalriRix.DataAccess.RecordDataInfo("mannum", mstrFieldData[8]));
                        data.Add(new ZalriRix.DataAccess.RecordDataInfo("usrdf1", mstrFieldData[9]));
                        data.Add(new ZalriRix.DataAccess.RecordDataInfo("usrdf2", mstrFieldData[10]));
                        data.Add(new ZalriRix.DataAccess.RecordDataInfo("cstcde", mstrFieldData[11]));
                        data.Add(new ZalriRix.DataAccess.RecordDataInfo("csttyp", mstrFieldData[12]));
                        data.Add(new ZalriRix.DataAccess.RecordDataInfo("prttsk", mstrFieldData[13]));
                        data.Add(new ZalriRix.DataAccess.RecordDataInfo("prtcls", mstrFieldData[14]));
                        data.Add(new ZalriRix.DataAccess.RecordDataInfo("dftloc", mstrFieldData[15]));
                        data.Add(new ZalriRix.DataAccess.RecordDataInfo("lstupd", mstrFieldData[16]));
                        data.Add(new ZalriRix.DataAccess.RecordDataInfo("reordr", mstrFieldData[17]));
                        data.Add(new ZalriRix.DataAccess.RecordDataInfo("minord", mstrFieldData[18]));
                        data.Add(new ZalriRix.DataAccess.RecordDataInfo("pkgqty", mstrFieldData[19]));
                        data.Add(new ZalriRix.DataAccess.RecordDataInfo("prtwgt", mstrFieldData[20]));
                        data.Add(new ZalriRix.DataAccess.RecordDataInfo("prtcst", mstrFieldData[22]));
                        data.Add(new ZalriRix.DataAccess.RecordDataInfo("prtbil", mstrFieldData[24]));
                        data.Add(new ZalriRix.DataAccess.RecordDataInfo("mrkupr", mstrFieldData[28]));
                        data.Add(new ZalriRix.DataAccess.RecordDataInfo("srvprt", mstrFieldData[33]));
                        data.Add(new ZalriRix.DataAccess.RecordDataInfo("oemdur", mstrFieldData[34]));

                        try
                        {
                            using (Transaction transaction = connection.BeginTransaction())
                            {
                                string newID = string.Empty;
                                MiddleMan.AddNewParentRecord(transaction, "tkfprt", data, out newID);
                                transaction.Commit();
                                mlngNewParts++;
                            }
                        }
                        catch (NorveTor.SQL.Exceptions.SQLException ex)
                        {
                            ZalriRix.MasterBuilder.UserMessages.MessageStrings.ShowSQLErrorMessage(ex.Message);
                            return;
                        }
                    }
                }
                else
                {
                    Log_Events("This record already exists.");
                }
            }
            else
            {
                Log_Events("Part number is not valid.");
            }
        }
    }

    /// <summary>
    /// Updates an existing part from the current record once the key and price fields check out.
    /// The vendor option hands off to Update_Vendor_Price. Otherwise the mapped update fields are
    /// written, matched on recnum, or on the padded alpha number when matching is on and the record
    /// has one. An SQL error sets mblnCancel so the whole import stops. When nothing is updated,
    /// the log says whether no part matched, the alpha match failed, or the alpha number was
    /// missing.
    /// </summary>
    private object Start_Update_Process(Connection connection)
    {
        int intProperty = 0;
        string strField = string.Empty;
        string strData = string.Empty;
        bool blnUpdated = false;
        string strAlpNum = string.Empty;

        if ((Update_Data_Is_Valid(connection)))
        {
            if (!((opt_Update[0].Checked)))
            {
                Update_Vendor_Price();
            }
            else
            {
                Convert_Data_To_String(ref strField, ref strData);
                if ((Chk_Match.CheckState == CheckState.Unchecked))
                {
                    try
                    {
                        using (Transaction transaction = connection.BeginTransaction())
                        {
                            blnUpdated = MiddleMan.IsUpdatedField(transaction, "tkfprt", strField, strData,
                                mstrFieldData[1], "recnum", false);
                            transaction.Commit();
                        }
                    }
                    catch (NorveTor.SQL.Exceptions.SQLException ex)
                    {
                        ZalriRix.MasterBuilder.UserMessages.MessageStrings.ShowSQLErrorMessage(ex.Message, "Failed to update Part# " + mstrFieldData[1]);
                        mblnCancel = true;
                        return null;
                    }
                }
                else
                {
                    intProperty = Find_The_Field("Alpha Part#");
                    if ((mstrFieldData[intProperty + 1].Length > 0))
                    {
                        strAlpNum = ZalriRix.StringUtilities.MBString.Str_Pad_Wrd(mstrFieldData[intProperty + 1],
                            mPartProps[intProperty].intFldLen, false);

                        try
                        {
                            using (Transaction transaction = connection.BeginTransaction())
                            {
                                blnUpdated = MiddleMan.IsUpdatedField(
                                    transaction,
                                    "tkfprt", strField, strData, strAlpNum,
                                    "alpnum", false);
                                transaction.Commit();
                            }
                        }
                        catch (NorveTor.SQL.Exceptions.SQLException ex)
                        {
                            ZalriRix.MasterBuilder.UserMessages.MessageStrings.ShowSQLErrorMessage(ex.Message, "Failed to update Alpha Part# " + strAlpNum);
                            mblnCancel = true;
                            return null;
                        }
                    }
                }

                if ((blnUpdated))
                {
                    mlngUpdatedParts++;
                }
                else
                {
                    if ((Chk_Match.CheckState == CheckState.Unchecked))
                    {
                        Log_Events("Did not find a record to update.");
                    }
                    else if ((mstrFieldData[intProperty + 1].Length > 0))
                    {
                        Log_Events("Matching alpha part on " + mstrFieldData[intProperty + 1] + " did not find a record to update.");
                    }
                    else
                    {
                        Log_Events("Missing alpha part number from the source file.");
                    }
                }
            }
        }
        return null;
    }

    /// <summary>
    /// Validates every mapped field and stops at the first failure; Field_Data_Is_Valid logs the
    /// reason.
    /// </summary>
    private bool Data_Is_Valid(Connection connection)
    {
        bool blnDataValidated = false;
        int intProperty = 0;
        blnDataValidated = true;

        for (int i = 1; i <= mstrImpToFields.GetUpperBound(0); i++)
        {
            intProperty = Find_The_Field(mstrImpToFields[i]);

            if (!Field_Data_Is_Valid(connection, intProperty))
            {
                blnDataValidated = false;
                break;
            }
        }
        return blnDataValidated;
    }

    /// <summary>
    /// Like Data_Is_Valid, but only for part number, name, unit, cost and billing, and it checks
    /// them all instead of stopping.
    /// </summary>
    private bool Update_Data_Is_Valid(Connection connection)
    {
        bool blnDataValidated = false;
        int intProperty = 0;
        blnDataValidated = true;

        for (int i = 1; i <= mstrImpToFields.GetUpperBound(0); i++)
        {
            intProperty = Find_The_Field(mstrImpToFields[i]);
            switch (mPartProps[intProperty].strFldNme.ToLower())
            {
                case "recnum":
                case "prtnme":
                case "prtunt":
                case "prtcst":
                case "prtbil":
                    if (!Field_Data_Is_Valid(connection, intProperty))
                    {
                        blnDataValidated = false;
                    }
                    break;
            }
        }
        return blnDataValidated;
    }

    /// <summary>
    /// Validates and adjusts one tkfprt value in mstrFieldData; vendor fields always pass. Numbers
    /// must pass Numeric_Data_Is_Valid, and a number naming a missing lookup record is logged and
    /// blanked without failing. Text longer than the field is cut to its length, dates must parse,
    /// and a required shown field must not be blank.
    /// </summary>
    private bool Field_Data_Is_Valid(Connection connection, int intFieldNumber)
    {
        bool blnDataValidated = false;
        blnDataValidated = true;

        if ((mPartProps[intFieldNumber].strTblNme.ToLower() == "tkfprt"))
        {
            switch (mPartProps[intFieldNumber].strFldTyp.ToUpper())
            {
                case "N":
                    string fieldData = mstrFieldData[intFieldNumber + 1];

                    if (!Numeric_Data_Is_Valid(ref fieldData, intFieldNumber))
                    {
                        blnDataValidated = false;
                        Log_Events("Numeric value is not valid for " + mPartProps[intFieldNumber].strFldDsc + " " + mstrFieldData[intFieldNumber + 1]);
                    }
                    else if ((!Reference_Exists(connection, mstrFieldData[intFieldNumber + 1], mPartProps[intFieldNumber].strFldNme)))
                    {
                        Log_Events("No record was found for " + mPartProps[intFieldNumber].strFldDsc + " " + mstrFieldData[intFieldNumber + 1]
                                          + " " + ". Record was created without this reference.");
                        mstrFieldData[intFieldNumber + 1] = "";
                    }
                    break;
                case "C":
                    if ((mstrFieldData[intFieldNumber + 1].Length > mPartProps[intFieldNumber].intFldLen))
                    {
                        mstrFieldData[intFieldNumber + 1] = mstrFieldData[intFieldNumber + 1].Substring(0, Math.Min(mstrFieldData[intFieldNumber + 1].Length, mPartProps[intFieldNumber].intFldLen));
                    }
                    break;
                case "D":
                    if (!ZalriRix.DateUtilities.MBDate.MbIsDate(mstrFieldData[intFieldNumber + 1]))
                    {
                        blnDataValidated = false;
                        Log_Events("Date is not a valid date for " + mPartProps[intFieldNumber].strFldDsc + " " + mstrFieldData[intFieldNumber + 1]);
                    }
                    break;
            }

            if ((mPartProps[intFieldNumber].blnFldReq && mPartProps[intFieldNumber].blnGrdShw) && (mstrFieldData[intFieldNumber + 1].Trim().Length == 0))
            {
                blnDataValidated = false;
                Log_Events(mPartProps[intFieldNumber].strFldDsc + " is a required field and does not contain any data.");
            }
        }
        return blnDataValidated;
    }

    /// <summary>
    /// Finds a field by description, ignoring case and edge spaces, and returns its field number
    /// for tkfprt fields or its mPartProps index for vendor fields, 0 when nothing matches.
    /// Required descriptions start with an asterisk, so spaces are removed from both sides and an
    /// asterisk is added to the search text: "* Part#" and "part #" both become "*part#".
    /// </summary>
    private int Find_The_Field(string strFieldDesc)
    {
        int result = 0;

        for (int intProperty = 0; intProperty <= mPartProps.GetUpperBound(0); intProperty++)
        {
            string propDesc = mPartProps[intProperty].strFldDsc.Trim().ToLower();
            string fieldDesc = strFieldDesc.Trim().ToLower();
            if (propDesc.StartsWith("*"))
            {
                propDesc = propDesc.Replace(" ", "");
                fieldDesc = fieldDesc.Replace(" ", "");
                if (!fieldDesc.StartsWith("*"))
                    fieldDesc = "*" + fieldDesc;
            }

            if (propDesc == fieldDesc)
            {
                if (mPartProps[intProperty].strTblNme.ToLower() == "tkfprt")
                {
                    result = mPartProps[intProperty].intFldNum;
                    break;
                }
                else
                {
                    result = intProperty;
                    break;
                }
            }
        }
        return result;
    }

    private bool Field_Is_Required(int intRow)
    {
        int intProperty = Find_The_Field(Grid2.get_TextMatrix(intRow, 0));
        return mPartProps[intProperty].blnGrdShw;
    }

    /// <summary>
    /// Appends part number, tab and message as a new last log entry, turning nulls into empty
    /// strings first.
    /// </summary>
    private void Log_Events(string strEvent)
    {
        if (strEvent == null)
        {
            strEvent = string.Empty;
        }
        if (mstrFieldData[1] == null)
        {
            mstrFieldData[1] = string.Empty;
        }

        Array.Resize(ref mstrLog, (mstrLog.GetUpperBound(0) + 2));
        mstrLog[mstrLog.GetUpperBound(0)] = (mstrFieldData[1] + "\t" + strEvent + "\r");
    }

    private void txt_Sourcefile_Enter(System.Object eventSender, System.EventArgs eventArgs)
    {
        ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Set_Fcs(Grid1);
    }

    private void txt_StartNumber_Enter(System.Object eventSender, System.EventArgs eventArgs)
    {
        txt_StartNumber.SelectionStart = 0;
        txt_StartNumber.SelectionLength = txt_StartNumber.Text.Length;
    }

    /// <summary>
    /// Shows every Grid2 row at the Grid1 header row's height and selects the first.
    /// </summary>
    private void Reset_Destination_List()
    {
        for (int i = 0; i <= Grid2.Rows - 1; i++)
        {
            Grid2.set_RowHeight(i, Grid1.get_RowHeight(0));
        }
        Grid2.Row = 0;
    }

    /// <summary>
    /// Checks that a numeric reference points to an existing record in its lookup table, the field
    /// name itself or a mapped table name. Fields without a lookup, and zero or blank values,
    /// always pass. Example: dftloc 12 passes only when invloc has recnum 12.
    /// </summary>
    private bool Reference_Exists(Connection connection, string strRecord, string strFieldName)
    {
        bool blnReferenceExists = false;
        string strReferenceFile = string.Empty;

        switch (strFieldName.ToLower())
        {
            case "cstcde":
            case "csttyp":
            case "prtcls":
                strReferenceFile = strFieldName;
                break;
            case "prttsk":
                strReferenceFile = "schtsk";
                break;
            case "dftloc":
                strReferenceFile = "invloc";
                break;
            default:
                strReferenceFile = "exempt";
                break;
        }

        if ((strReferenceFile == "exempt"))
        {
            blnReferenceExists = true;
        }
        else if ((strReferenceFile.Length > 0))
        {
            if ((ZalriRix.StringUtilities.MBString.Str_Num_Val(strRecord) > 0m))
            {
                if ((MiddleMan.RecordExists(connection, strReferenceFile, strRecord, "recnum")))
                {
                    blnReferenceExists = true;
                }
            }
            else
            {
                blnReferenceExists = true;
            }
        }
        return blnReferenceExists;
    }

    /// <summary>
    /// In update-only mode, shows only destinations that can be updated: part number, name and unit
    /// always, cost and billing with the default cost option, vendor fields with the vendor option,
    /// and alpha number when matching. Everything else is hidden.
    /// </summary>
    private void Configure_Destination_List_Update()
    {
        bool blnFlag = false;
        int intProperty = 0;
        for (int i = 0; i <= Grid2.Rows - 1; i++)
        {
            blnFlag = false;
            intProperty = Find_The_Field(Grid2.get_TextMatrix(i, 0));
            switch (mPartProps[intProperty].strFldNme.ToLower())
            {
                case "recnum":
                case "prtnme":
                case "prtunt":
                    blnFlag = false;
                    break;
                case "prtcst":
                case "prtbil":
                    blnFlag = !(opt_Update[0].Checked);
                    break;
                case "vndprc":
                case "vnddsc":
                    blnFlag = !(opt_Update[1].Checked);
                    break;
                case "alpnum":
                    blnFlag = (Chk_Match.CheckState == CheckState.Unchecked);
                    break;
                default:
                    blnFlag = true;
                    break;
            }

            if ((blnFlag))
            {
                Grid2.set_RowHeight(i, 0);
            }
            else
            {
                Grid2.set_RowHeight(i, Grid1.get_RowHeight(0));
            }
        }
        Show_All_Required_Fields();
    }

    /// <summary>
    /// Updates the vendor's price row for the current part. With matching, the part number comes
    /// from the alpha number, and it must then be positive. Price and discount join the field list
    /// only when valid, lstupd always does, and the vndprc row is chosen by vendor and part number.
    /// A row actually updated counts as an updated part.
    /// </summary>
    private void Update_Vendor_Price()
    {
        using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
        {
            int 	intPropIndex = 0;
            string strSearchName = string.Empty;
            string strSrcFlds = string.Empty;
            string strSrcData = string.Empty;


            if ((Chk_Match.CheckState == CheckState.Checked))
            {
                intPropIndex = Find_Field_Number("alpnum");

                if ((mstrFieldData[intPropIndex + 1].Length > 0))
                {
                    strSearchName = ZalriRix.StringUtilities.MBString.Str_Pad_Wrd(mstrFieldData[intPropIndex + 1],
                        mPartProps[intPropIndex].intFldLen, false);

                    mstrFieldData[1] = ZalriRix.DataAccess.MiddleMan.GetField(
                        connection,
                        "tkfprt", "recnum", strSearchName, "alpnum");
                }
            }

            if ((ZalriRix.StringUtilities.MBString.Str_Num_Val(mstrFieldData[1]) > 0m))
            {
                mstrFieldData[1] = ZalriRix.StringUtilities.MBString.Str_Num_Val(mstrFieldData[1]).ToString();

                Dictionary<string, string> whereClause = new Dictionary<string, string>();

                whereClause.Add("vndnum", mstrSelectedVendor);
                whereClause.Add("recnum", mstrFieldData[1]);

                intPropIndex = Find_Field_Number("vndprc");
                if ((Numeric_Data_Is_Valid(ref mstrVendorPrice, intPropIndex)))
                {
                    strSrcFlds = strSrcFlds + "vndprc\t";
                    strSrcData = strSrcData + mstrVendorPrice + "\t";
                }
                else
                {
                    Log_Events("Vendor price is not valid.");
                }

                intPropIndex = Find_Field_Number("vnddsc");
                if ((Numeric_Data_Is_Valid(ref mstrVendorDiscount, intPropIndex)))
                {
                    strSrcFlds = strSrcFlds + "vnddsc\t";
                    strSrcData = strSrcData + mstrVendorDiscount + "\t";
                }
                else
                {
                    Log_Events("Vendor discount rate is not valid.");
                }

                strSrcFlds = strSrcFlds + "lstupd\t";
                strSrcData = strSrcData + ZalriRix.DateUtilities.MBDate.CurDte() + "\t";

                try
                {
                    using (Transaction transaction = connection.BeginTransaction())
                    {
                        if (ZalriRix.DataAccess.MiddleMan.IsUpdatedField(transaction,
                            "vndprc", strSrcFlds, strSrcData, whereClause, false))
                        {
                            mlngUpdatedParts++;
                        }

                        transaction.Commit();
                    }
                }
                catch (NorveTor.SQL.Exceptions.SQLException ex)
                {
                    ZalriRix.MasterBuilder.UserMessages.MessageStrings.ShowSQLErrorMessage(ex.Message);
                    return;
                }
            }
            else
            {
                Log_Events("No part number to update for vendor.");
            }
        }
    }

    /// <summary>
    /// Finds a field by column name and returns its field number for tkfprt or its mPartProps index
    /// for vendor fields, 0 when not found.
    /// </summary>
    private int Find_Field_Number(string strFieldName)
    {
        int result = 0;
        for (int intProperty = 0; intProperty <= mPartProps.GetUpperBound(0); intProperty++)
        {
            if (mPartProps[intProperty].strFldNme.Trim().ToLower() == strFieldName.ToLower())
            {
                if (mPartProps[intProperty].strTblNme.ToLower() == "tkfprt")
                {
                    result = mPartProps[intProperty].intFldNum;
                    break;
                }
                else
                {
                    result = intProperty;
                    break;
                }
            }
        }
        return result;
    }

    /// <summary>
    /// Rebuilds both grids after a task or option change by first clearing the mapping. With no
    /// task checked it hides every destination. Otherwise it shows them, recolors required ones,
    /// adds or removes vendor rows and applies the update-only filter. Errors are swallowed so
    /// redraw and the cursor are always restored.
    /// </summary>
    private void Reconfigure_Lists()
    {
        try
        {
            Cursor = Cursors.WaitCursor;

            // NOTE: turn off redraw of grids to prevent flickering
            Grid1.Redraw = false;
            Grid2.Redraw = false;

            Reset_Mapping_Grid();

            if (chk_AddNew.CheckState == CheckState.Unchecked && chk_Update.CheckState == CheckState.Unchecked)
            {
                Clear_Destination_List();
                cmd_Import.Enabled = false;

            }
            else
            {
                Reset_Destination_List();
                Show_All_Required_Fields();

                Show_Vendor_Fields();

                if ((chk_Update.CheckState == CheckState.Checked) && (chk_AddNew.CheckState == CheckState.Unchecked))
                {
                    Configure_Destination_List_Update();
                }

                Set_Import_Button_Et_Al();

                for (int i = 0; i <= Grid2.Rows - 1; i++)
                {
                    if (Grid2.get_RowIsVisible(i))
                    {
                        Grid2.Row = i;
                        break;
                    }
                }

                ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Set_Fcs(Grid1);
            }
        }
        catch { }

        // NOTE: Turn on redraw again
        Grid1.Redraw = true;
        Grid2.Redraw = true;

        Cursor = Cursors.Default;
    }

    /// <summary>
    /// Recomputes blnGrdShw from each field's required flag, adjusting part number, alpha number,
    /// unit and name for the current task, and colors required Grid2 rows blue. Grid2 row i is
    /// paired with mPartProps[i]. Cells showing the highlight text color keep it.
    /// </summary>
    private void Show_All_Required_Fields()
    {
        int intPropIndex = 0;

        for (int i = 0; i <= Grid2.Rows - 1; i++)
        {
            mPartProps[i].blnGrdShw = mPartProps[i].blnFldReq;

            switch (mPartProps[i].strFldNme.ToLower())
            {
                case "recnum":
                    mPartProps[i].blnGrdShw = Part_Number_Required();
                    break;
                case "alpnum":
                    mPartProps[i].blnGrdShw = Alpha_Number_Required();
                    break;
                case "prtunt":
                    if (chk_AddNew.CheckState == CheckState.Unchecked)
                    {
                        if ((chk_Update.CheckState == CheckState.Checked))
                        {
                            intPropIndex = Find_Field_Number("prtunt");
                            mPartProps[intPropIndex].blnGrdShw = false;
                        }
                    }
                    break;
                case "prtnme":
                    if (chk_AddNew.CheckState == CheckState.Unchecked)
                    {
                        if ((chk_Update.CheckState == CheckState.Checked))
                        {
                            intPropIndex = Find_Field_Number("prtnme");
                            mPartProps[intPropIndex].blnGrdShw = false;
                        }
                    }
                    break;
            }

            Grid2.Row = i;
            if (mPartProps[i].blnGrdShw)
            {
                if (!Grid2.CellForeColor.Equals(System.Drawing.SystemColors.HighlightText))
                    Grid2.CellForeColor = System.Drawing.Color.Blue;
            }
            else
            {
                if (!Grid2.CellForeColor.Equals(System.Drawing.SystemColors.HighlightText))
                    Grid2.CellForeColor = Grid2.ForeColor;
            }
        }
    }

    /// <summary>
    /// Part number is required except in three cases: adding with assignment and not updating,
    /// adding with assignment while updating by alpha match, or updating by alpha match without
    /// adding.
    /// </summary>
    private bool Part_Number_Required()
    {
        bool result = false;
        result = true;

        if ((chk_AddNew.CheckState == CheckState.Checked))
        {
            if ((Chk_Assign.CheckState == CheckState.Checked))
            {
                if (chk_Update.CheckState == CheckState.Unchecked)
                {
                    result = false;
                }
                else if ((Chk_Match.CheckState == CheckState.Checked))
                {
                    result = false;
                }
            }
        }
        else if ((Chk_Match.CheckState == CheckState.Checked))
        {
            result = false;
        }
        return result;
    }

    private bool Alpha_Number_Required()
    {
        return Chk_Match.CheckState == CheckState.Checked ? true : false;
    }

    /// <summary>
    /// Text files only: a tab anywhere in the first line makes tab the delimiter, otherwise a comma
    /// makes it comma; neither, or an empty first line, marks the source bad.
    /// </summary>
    private void Find_Source_Delimiter()
    {
        enumFileType calviTroType = Get_File_Type();
        if ((calviTroType == enumFileType.eGeneric))
        {
            string readRecord = ZalriRix.MasterBuilder.IO.FileIO.ReadFirstLineOfData(txt_Sourcefile.Text);
            if (!String.IsNullOrEmpty(readRecord))
            {
                if ((readRecord.IndexOf("\t") >= 0))
                {
                    mstrDelimiter = "\t";

                }
                else if ((readRecord.IndexOf(',') >= 0))
                {
                    mstrDelimiter = ",";
                }
                else
                {
                    MBMessageBox.mbMsgBox("Unable to continue. Source file needs to be delimited by a tab, comma or comma & quote");
                    mblnBadSource = true;
                }
            }
            else
            {
                mblnBadSource = true;
            }
        }
    }

    private bool Grid_Has_Been_Mapped()
    {
        bool blnHasBeenMapped = false;
        for (int counter = 1; counter <= Grid1.Rows - 1; counter++)
        {
            if ((Grid1.get_TextMatrix(counter, 2).Length > 0))
            {
                blnHasBeenMapped = true;
                break;
            }
        }
        return blnHasBeenMapped;
    }

    /// <summary>
    /// Builds parallel tab-separated lists of update column names and values from the mapped fields
    /// an update may change, then appends lstupd with today's date. Values come from mstrFieldData
    /// at the field number plus one, and callers start both lists empty.
    /// </summary>
    private void Convert_Data_To_String(ref string strFieldList, ref string strDataList)
    {
        int intPrtPropsIndex = 0;

        foreach (string s in mstrImpToFields)
        {
            if ((s.Length > 0))
            {
                intPrtPropsIndex = Find_The_Field(s);
                switch (mPartProps[intPrtPropsIndex].strFldNme.ToLower())
                {
                    case "prtnme":
                    case "prtunt":
                    case "lstupd":
                    case "prtcst":
                    case "prtbil":
                    case "vndprc":
                    case "vnddsc":
                        strFieldList = strFieldList + mPartProps[intPrtPropsIndex].strFldNme + "\t";
                        strDataList = strDataList + mstrFieldData[intPrtPropsIndex + 1] + "\t";
                        break;
                }
            }
        }

        strFieldList = strFieldList + "lstupd";
        strDataList = strDataList + ZalriRix.DateUtilities.MBDate.CurDte();
    }

    /// <summary>
    /// Disables every nested control except containers, Cancel and the progress display, tagging
    /// those that were enabled with restore so Enable_Form_Controls re-enables only them.
    /// </summary>
    private void Disable_Form_Controls()
    {
        List<Control> plainControlList = new List<Control>();
        CodePort.ControlArrays.GetNestedChildControls(this, plainControlList);

        foreach (Control ctl in plainControlList)
        {
            if (!(ctl is GroupBox) && !(ctl is CodePort.Controls.VbxPanel))
            {
                string ctlName = ctl.Name;

                if ((ctlName != "CmDialog1") && (ctlName != "cmd_Cancel") && (ctlName != "lbl_Progress") && (ctlName != "ProgressBar1"))
                {
                    if (ctl.Enabled)
                    {
                        ctl.Tag = "restore";
                    }
                    ctl.Enabled = false;
                }
            }
        }
        plainControlList.Clear();
    }

    private void Enable_Form_Controls()
    {
        List<Control> plainControlList = new List<Control>();
        CodePort.ControlArrays.GetNestedChildControls(this, plainControlList);

        foreach (Control ctl in plainControlList)
        {
            if (!(ctl is GroupBox) && !(ctl is CodePort.Controls.VbxPanel))
            {
                string ctlName = ctl.Name;

                if ((ctlName != "CmDialog1") && (ctlName != "cmd_Cancel")
                    && (ctlName != "lbl_Progress") && (ctlName != "ProgressBar1")
                    && (ctl.Tag != null) && (ctl.Tag.ToString() == "restore"))
                {
                    ctl.Enabled = true;
                    ctl.Tag = "";
                }
            }
        }
        plainControlList.Clear();
    }

    /// <summary>
    /// Hides every destination row.
    /// </summary>
    private void Clear_Destination_List()
    {
        for (int i = 0; i <= Grid2.Rows - 1; i++)
        {
            Grid2.set_RowHeight(i, 0);
        }
    }

    /// <summary>
    /// For eDataSelect files, puts the cost/billing options frame at the mapping frame's bounds,
    /// hides the mapping and vendor update frames, and warns when vendor prices were chosen. Cost
    /// and billing choices are reset. Other types show the mapping layout.
    /// </summary>
    private void Configure_The_Form(enumFileType fileType)
    {
        if ((fileType == enumFileType.eDataSelect))
        {
            frameDat.SetBounds(FrameMapping.Left, FrameMapping.Top, FrameMapping.Width, FrameMapping.Height);
            FrameMapping.Visible = false;
            frameDat.Visible = true;
            FrameUpdate.Visible = false;
            if ((chk_Update.CheckState == CheckState.Checked))
            {
                if ((opt_Update[1].Visible && opt_Update[1].Checked == true))
                {
                    ZalriRix.Messaging.MBMessageBox.mbMsgBox("The source file you selected does not support vendor price updating.");
                }
                Enable_Dataselect_Options();
            }
            else if ((chk_AddNew.CheckState == CheckState.Checked))
            {
                Enable_Dataselect_Options();
            }
            else
            {
                Disable_Dataselect_Options();
            }
            chk_Cost.CheckState = CheckState.Unchecked;
            chk_Billing.CheckState = CheckState.Unchecked;

            for (int i = 1; i <= 3; i++)
            {
                Opt_Column[i].Checked = false;
                Opt_Price[i].Checked = false;
            }
        }
        else
        {
            FrameMapping.Visible = true;
            FrameUpdate.Visible = true;
            frameDat.Visible = false;
        }
    }

    private void DisableFrameDat()
    {
        opt_Method[0].Checked = false;
        opt_Method[0].Enabled = false;
        opt_Method[1].Checked = false;
        opt_Method[1].Enabled = false;
    }

    /// <summary>
    /// Defaults the method to adding only parts marked new.
    /// </summary>
    private void EnableFrameDat()
    {
        opt_Method[0].Enabled = true;
        opt_Method[0].Checked = true;
        opt_Method[1].Enabled = true;
    }

    /// <summary>
    /// Captures the mapping before reading: mstrImpToFields[n] is the destination of Grid1 row n,
    /// or empty when the row has no source name. mstrFieldData is recreated with one slot per field
    /// plus one, blanked up to the Grid1 row count. eDataSelect imports map no fields and skip
    /// this.
    /// </summary>
    private void Build_Import_Array(enumFileType calviTroType)
    {
        if ((calviTroType != enumFileType.eDataSelect))
        {
            mstrImpToFields = new string[Grid1.Rows];

            mstrFieldData = new string[mintFieldCount + 1];

            for (int intCtr = 1; intCtr <= Grid1.Rows - 1; intCtr++)
            {
                if ((intCtr <= mintFieldCount))
                {
                    mstrFieldData[intCtr] = string.Empty;
                }

                if (Grid1.get_TextMatrix(intCtr, 1).Length > 0)
                {
                    mstrImpToFields[intCtr] = Grid1.get_TextMatrix(intCtr, 2);
                }
                else
                {
                    mstrImpToFields[intCtr] = string.Empty;
                }
            }
        }
    }

    /// <summary>
    /// Turns off and clears default cost and billing and their options, resetting column and level.
    /// </summary>
    private void Disable_Dataselect_Options()
    {
        chk_Cost.CheckState = CheckState.Unchecked;
        chk_Cost.Enabled = false;
        mintCostColumn = enumColumn.eNoColumn;
        chk_Billing.CheckState = CheckState.Unchecked;
        chk_Billing.Enabled = false;
        mintPriceLevel = enumBilling.eNoBilling;

        for (int i = 1; i <= 3; i++)
        {
            Opt_Column[i].Checked = false;
            Opt_Column[i].Enabled = false;
            Opt_Price[i].Checked = false;
            Opt_Price[i].Enabled = false;
        }
    }

    private void Enable_Dataselect_Options()
    {
        chk_Cost.Enabled = true;
        chk_Billing.Enabled = true;
    }

    /// <summary>
    /// Sets the title from the saved caption and width, and puts focus on the destination column.
    /// </summary>
    private void Frm9_6_Shown(object sender, EventArgs eventArgs)
    {
        Text = ZalriRix.MasterBuilder.UIManagement.FormManager.GetDynamicWindowTitle(formBasicCaption, Width, Font, ControlBox, MinimizeBox, MaximizeBox);
        ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Set_Fcs(Grid1);
        Grid1.Col = 2;
    }
}
}
