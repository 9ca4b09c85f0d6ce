/*
 * Lets the user pick a database table, then view, edit, insert and delete its rows one record at a
 * time in a grid with one row per field: labels in column 1, values in column 2. Choosing a table
 * in Combo1 makes PopulateTableColumnNames map each grid row to a field. Navigation buttons then
 * call the GoTo*Record methods, which run ordered single-row queries on the table's key fields and
 * fill the key boxes Text1[0..3]. After that, Dsp_Dat reloads the whole row using the criteria
 * dictionary. Five schedule tables are loaded whole into dictionaries keyed 1..n and browsed by
 * position instead. Save and delete go through MiddleMan inside a transaction, and the Options
 * menu runs company-wide maintenance jobs: subcontract recalculation, duplicate Link# repair,
 * period change and archive conversion.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using ZalriRix.MasterBuilder.CodePort;
using System.Resources;
using System.IO;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.MasterBuilder.Properties;
using NorveTor.SQL;
using NorveTor.SQL.Exceptions;
using ZalriRix.MasterBuilder.Forms.AP;
using ZalriRix.MasterBuilder.Data;
using ZalriRix.MasterBuilder.Forms.Common;
using ZalriRix.MasterBuilder.Forms.GL;
using ZalriRix.MasterBuilder.UserMessages;
using ZalriRix.MasterBuilder.Forms.OM;
using ZalriRix.MasterBuilder.Forms.SM;
using ZalriRix.MasterBuilder.AppInit;
using ZalriRix.MasterBuilder.Forms.Setups;
using ZalriRix.Messaging;
using ZalriRix.StringUtilities;
using ZalriRix.BusinessLogic;
using ZalriRix.DataAccess;

namespace ZalriRix.MasterBuilder.Forms.Utilities
{
  /// <summary>
  /// Every handler shares the selected table in ThsFle, the row maps built for it, and the last*
  /// position fields. Selecting a table must therefore always happen before any navigation, save or
  /// delete can work.
  /// </summary>
  internal class Frm7_3 : VbxForm
  {

    #region Upgrade Support
    /// <summary>
    /// Shared form returned by DefInstance; it is also set by the constructor when that instance is
    /// being built through DefInstance.
    /// </summary>
    private static Frm7_3 m_vb6FormDefInstance;
    /// <summary>
    /// True only while DefInstance is constructing a new form, so the constructor knows to register
    /// itself as the shared instance.
    /// </summary>
    private static bool m_InitializingDefInstance;
    /// <summary>
    /// A disposed shared form is replaced on the next read, so closing the form and asking again
    /// always yields a live window rather than a disposed object.
    /// </summary>
    [System.Diagnostics.DebuggerNonUserCode()]
    public static Frm7_3 DefInstance
    {
      get
      {
        if (m_vb6FormDefInstance == null || m_vb6FormDefInstance.IsDisposed)
        {
          // The flag brackets construction so the constructor registers this object; without it
          // the constructor would take the entry-point check path instead.
          m_InitializingDefInstance = true;
          m_vb6FormDefInstance = new Frm7_3();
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
    #region Windows Form Designer generated code

    public Frm7_3() : base()
    {
      // Registration happens only while no shared instance exists. A form built through
      // DefInstance registers itself, and an ad hoc form registers only when this type declares
      // the program's entry point.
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
            //For the start-up form, the first instance created is the default instance.
            if (System.Reflection.Assembly.GetExecutingAssembly().EntryPoint.DeclaringType == this.GetType())
            {
              m_vb6FormDefInstance = this;
            }
          }
          catch (Exception e)
          {
            // Assembly.EntryPoint is null when the executing assembly has no entry point, so
            // reading DeclaringType throws. The exception is logged here so that construction
            // still goes on.
            Sage.Diagnostics.Log.Exception(e, "", "");
          }
        }
      }

      //This call is required by the Windows Form Designer.
      InitializeComponent();
      // These array fill-ins must run after InitializeComponent has created the controls; run
      // earlier, the Text1 and Btn_Gtx slots would hold null references.
      InitializeText1();
      InitializeBtn_Gtx();
    }

    //Form overrides dispose to clean up the component list.
    [System.Diagnostics.DebuggerNonUserCode()]
    protected override void Dispose(bool Disposing)
    {
      // Child components such as ToolTip1 are disposed only on explicit disposal, not when a
      // finalizer calls with Disposing false.
      if (Disposing)
      {
        if (components != null)
        {
          components.Dispose();
        }
      }
      base.Dispose(Disposing);
    }

    //Required by the Windows Form Designer
    private System.ComponentModel.IContainer components;
    public System.Windows.Forms.ToolTip ToolTip1;
    public System.Windows.Forms.ToolStripMenuItem Mnu_New;
    public System.Windows.Forms.ToolStripMenuItem Mnu_Save;
    public System.Windows.Forms.ToolStripMenuItem Mnu_File;
    public System.Windows.Forms.ToolStripMenuItem Mnu_Delete;
    public System.Windows.Forms.ToolStripMenuItem Mnu_Edit;
    public System.Windows.Forms.ToolStripMenuItem Mnu_Options;
    public System.Windows.Forms.MenuStrip MainMenu1;
    /// <summary>
    /// Backing controls for the Text1 array; handlers reach them through Text1 and Array.IndexOf
    /// instead of by these names.
    /// </summary>
    private VbxTextBox _Text1_1;
    private VbxTextBox _Text1_0;

    public VbxComboBox Combo1;
    public MasterBuilder.UIManagement.MBGrid Grid1;

    public System.Windows.Forms.Label Label2;
    public System.Windows.Forms.Label Label1;
    public System.Windows.Forms.StatusStrip StatusBar1;
    private System.Windows.Forms.ToolStripStatusLabel StatuBar1;
    public VbxTextBox Text2;

    private System.Windows.Forms.Button _Btn_Gtx_1;
    /// <summary>
    /// Only slot 1 is assigned, and every grid handler in this form uses only Btn_Gtx[1] as the
    /// lookup button beside the cell editor.
    /// </summary>
    public System.Windows.Forms.Button[] Btn_Gtx = new System.Windows.Forms.Button[2];
    private void InitializeBtn_Gtx()
    {
      this.Btn_Gtx[1] = _Btn_Gtx_1;
    }
    private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
    public System.Windows.Forms.ToolStripMenuItem Mnu_Exit;
    public MasterBuilder.CodePort.Controls.MBToolBar mbToolBar1;
    private System.Windows.Forms.ToolStripMenuItem Mnu_TransformCompanyIntoArchive;
    private System.Windows.Forms.ToolStripMenuItem Mnu_RemoveArchiveData;
    private VbxTextBox _Text1_2;
    private VbxTextBox _Text1_3;
    private System.Windows.Forms.ToolStripMenuItem Mnu_RecalculateSubcontracts;
    private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
    private System.Windows.Forms.ToolStripMenuItem Mnu_RepairDuplicateLinkNumbers;
    private System.Windows.Forms.ToolStripMenuItem Mnu_AdvancePeriod;
    private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
    /// <summary>
    /// Slot roles as used throughout: 0 holds the record number or date shown in the toolbar, 1 the
    /// first parent key, 2 the hidden line number, and 3 a second key field. A slot takes part in
    /// queries only when its DataField is set.
    /// </summary>
    public VbxTextBox[] Text1 = new VbxTextBox[4];
    private void InitializeText1()
    {
      this.Text1[3] = _Text1_3;
      this.Text1[2] = _Text1_2;
      this.Text1[1] = _Text1_1;
      this.Text1[0] = _Text1_0;
    }

    //NOTE: The following procedure is required by the Windows Form Designer
    //It can be modified using the Windows Form Designer.  
    //Do not modify it using the code editor.
    [System.Diagnostics.DebuggerStepThrough()]
    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      this.ToolTip1 = new System.Windows.Forms.ToolTip(this.components);
      this._Btn_Gtx_1 = new System.Windows.Forms.Button();
      this.MainMenu1 = new System.Windows.Forms.MenuStrip();
      this.Mnu_File = new System.Windows.Forms.ToolStripMenuItem();
      this.Mnu_New = new System.Windows.Forms.ToolStripMenuItem();
      this.Mnu_Save = new System.Windows.Forms.ToolStripMenuItem();
      this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
      this.Mnu_Exit = new System.Windows.Forms.ToolStripMenuItem();
      this.Mnu_Edit = new System.Windows.Forms.ToolStripMenuItem();
      this.Mnu_Delete = new System.Windows.Forms.ToolStripMenuItem();
      this.Mnu_Options = new System.Windows.Forms.ToolStripMenuItem();
      this.Mnu_RecalculateSubcontracts = new System.Windows.Forms.ToolStripMenuItem();
      this.Mnu_RepairDuplicateLinkNumbers = new System.Windows.Forms.ToolStripMenuItem();
      this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
      this.Mnu_TransformCompanyIntoArchive = new System.Windows.Forms.ToolStripMenuItem();
      this.Mnu_RemoveArchiveData = new System.Windows.Forms.ToolStripMenuItem();
      this._Text1_1 = new VbxTextBox();
      this._Text1_0 = new VbxTextBox();
      this.Combo1 = new VbxComboBox();
      this.Grid1 = new MasterBuilder.UIManagement.MBGrid();
      this.Label2 = new System.Windows.Forms.Label();
      this.Label1 = new System.Windows.Forms.Label();
      this.StatusBar1 = new System.Windows.Forms.StatusStrip();
      this.StatuBar1 = new System.Windows.Forms.ToolStripStatusLabel();
      this.Text2 = new VbxTextBox();
      this.mbToolBar1 = new CodePort.Controls.MBToolBar();
      this._Text1_2 = new VbxTextBox();
      this._Text1_3 = new VbxTextBox();
      this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
      this.Mnu_AdvancePeriod = new System.Windows.Forms.ToolStripMenuItem();
      this.MainMenu1.SuspendLayout();
      this.StatusBar1.SuspendLayout();
      this.SuspendLayout();
      //
      //_Btn_Gtx_1
      //
      this._Btn_Gtx_1.BackColor = System.Drawing.SystemColors.Control;
      this._Btn_Gtx_1.Cursor = System.Windows.Forms.Cursors.Default;
      this._Btn_Gtx_1.FlatAppearance.BorderColor = System.Drawing.SystemColors.ControlDark;
      this._Btn_Gtx_1.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.MenuBar;
      this._Btn_Gtx_1.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.MenuBar;
      this._Btn_Gtx_1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
      this._Btn_Gtx_1.ForeColor = System.Drawing.SystemColors.ControlText;
      this._Btn_Gtx_1.Image = Resources.Lookup;
      this._Btn_Gtx_1.Location = new System.Drawing.Point(209, 177);
      this._Btn_Gtx_1.Name = "_Btn_Gtx_1";
      this._Btn_Gtx_1.RightToLeft = System.Windows.Forms.RightToLeft.No;
      this._Btn_Gtx_1.Size = new System.Drawing.Size(17, 20);
      this._Btn_Gtx_1.TabIndex = 56;
      this._Btn_Gtx_1.TabStop = false;
      this.ToolTip1.SetToolTip(this._Btn_Gtx_1, "Display lookup window");
      this._Btn_Gtx_1.UseVisualStyleBackColor = false;
      this._Btn_Gtx_1.Visible = false;
      //
      //MainMenu1
      //
      this.MainMenu1.BackColor = System.Drawing.SystemColors.MenuBar;
      this.MainMenu1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
        this.Mnu_File,
        this.Mnu_Edit,
        this.Mnu_Options});
      this.MainMenu1.Location = new System.Drawing.Point(0, 0);
      this.MainMenu1.Name = "MainMenu1";
      this.MainMenu1.Size = new System.Drawing.Size(505, 24);
      this.MainMenu1.TabIndex = 0;
      //
      //Mnu_File
      //
      this.Mnu_File.BackColor = System.Drawing.SystemColors.Control;
      this.Mnu_File.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
        this.Mnu_New,
        this.Mnu_Save,
        this.toolStripSeparator2,
        this.Mnu_Exit});
      this.Mnu_File.ForeColor = System.Drawing.SystemColors.ControlText;
      this.Mnu_File.Name = "Mnu_File";
      this.Mnu_File.Size = new System.Drawing.Size(37, 20);
      this.Mnu_File.Text = "&File";
      //
      //Mnu_New
      //
      this.Mnu_New.Name = "Mnu_New";
      this.Mnu_New.ShortcutKeys = (System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.N);
      this.Mnu_New.Size = new System.Drawing.Size(141, 22);
      this.Mnu_New.Text = "&New";
      this.Mnu_New.Click += new System.EventHandler(this.Mnu_New_Click);
      //
      //Mnu_Save
      //
      this.Mnu_Save.Name = "Mnu_Save";
      this.Mnu_Save.ShortcutKeys = (System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.S);
      this.Mnu_Save.Size = new System.Drawing.Size(141, 22);
      this.Mnu_Save.Text = "&Save";
      this.Mnu_Save.Click += new System.EventHandler(this.Mnu_Save_Click);
      //
      //toolStripSeparator2
      //
      this.toolStripSeparator2.Name = "toolStripSeparator2";
      this.toolStripSeparator2.Size = new System.Drawing.Size(138, 6);
      //
      //Mnu_Exit
      //
      this.Mnu_Exit.Name = "Mnu_Exit";
      this.Mnu_Exit.Size = new System.Drawing.Size(141, 22);
      this.Mnu_Exit.Text = "E&xit";
      this.Mnu_Exit.Click += new System.EventHandler(this.Mnu_Exit_Click);
      //
      //Mnu_Edit
      //
      this.Mnu_Edit.BackColor = System.Drawing.SystemColors.Control;
      this.Mnu_Edit.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { this.Mnu_Delete });
      this.Mnu_Edit.ForeColor = System.Drawing.SystemColors.ControlText;
      this.Mnu_Edit.Name = "Mnu_Edit";
      this.Mnu_Edit.Size = new System.Drawing.Size(39, 20);
      this.Mnu_Edit.Text = "&Edit";
      //
      //Mnu_Delete
      //
      this.Mnu_Delete.Name = "Mnu_Delete";
      this.Mnu_Delete.Size = new System.Drawing.Size(147, 22);
      this.Mnu_Delete.Text = "&Delete Record";
      this.Mnu_Delete.Click += new System.EventHandler(this.Mnu_Delete_Click);
      //
      //Mnu_Options
      //
      this.Mnu_Options.BackColor = System.Drawing.SystemColors.Control;
      this.Mnu_Options.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
        this.Mnu_RecalculateSubcontracts,
        this.Mnu_RepairDuplicateLinkNumbers,
        this.toolStripSeparator3,
        this.Mnu_AdvancePeriod,
        this.toolStripSeparator1,
        this.Mnu_TransformCompanyIntoArchive,
        this.Mnu_RemoveArchiveData});
      this.Mnu_Options.ForeColor = System.Drawing.SystemColors.ControlText;
      this.Mnu_Options.Name = "Mnu_Options";
      this.Mnu_Options.Size = new System.Drawing.Size(61, 20);
      this.Mnu_Options.Text = "&Options";
      //
      //Mnu_RecalculateSubcontracts
      //
      this.Mnu_RecalculateSubcontracts.Name = "Mnu_RecalculateSubcontracts";
      this.Mnu_RecalculateSubcontracts.Size = new System.Drawing.Size(295, 22);
      this.Mnu_RecalculateSubcontracts.Text = "Recalculate &Subcontracts";
      this.Mnu_RecalculateSubcontracts.Click += new System.EventHandler(this.Mnu_RecalculateSubcontracts_Click);
      //
      //Mnu_RepairDuplicateLinkNumbers
      //
      this.Mnu_RepairDuplicateLinkNumbers.Name = "Mnu_RepairDuplicateLinkNumbers";
      this.Mnu_RepairDuplicateLinkNumbers.Size = new System.Drawing.Size(295, 22);
      this.Mnu_RepairDuplicateLinkNumbers.Text = "Repair Duplicate &Link#s";
      this.Mnu_RepairDuplicateLinkNumbers.Click += new System.EventHandler(this.Mnu_RepairDuplicateLinkNumbers_Click);
      //
      //toolStripSeparator3
      //
      this.toolStripSeparator3.Name = "toolStripSeparator3";
      this.toolStripSeparator3.Size = new System.Drawing.Size(292, 6);
      //
      //Mnu_TransformCompanyIntoArchive
      //
      this.Mnu_TransformCompanyIntoArchive.Name = "Mnu_TransformCompanyIntoArchive";
      this.Mnu_TransformCompanyIntoArchive.Size = new System.Drawing.Size(295, 22);
      this.Mnu_TransformCompanyIntoArchive.Text = "&Transform This Company into an Archive";
      this.Mnu_TransformCompanyIntoArchive.Click += new System.EventHandler(this.Mnu_TransformCompanyIntoArchive_Click);
      //
      //Mnu_RemoveArchiveData
      //
      this.Mnu_RemoveArchiveData.Name = "Mnu_RemoveArchiveData";
      this.Mnu_RemoveArchiveData.Size = new System.Drawing.Size(295, 22);
      this.Mnu_RemoveArchiveData.Text = "Remove &Archive Data from This Company";
      this.Mnu_RemoveArchiveData.Click += new System.EventHandler(this.Mnu_RemoveArchiveData_Click);
      //
      //_Text1_1
      //
      this._Text1_1.AcceptsReturn = true;
      this._Text1_1.BackColor = System.Drawing.SystemColors.Window;
      this._Text1_1.Cursor = System.Windows.Forms.Cursors.IBeam;
      this._Text1_1.DataChanged = false;
      this._Text1_1.DataField = "mscfld.keyfld";
      this._Text1_1.ForeColor = System.Drawing.SystemColors.WindowText;
      this._Text1_1.HasChangeHistory = false;
      this._Text1_1.HasSecurity = false;
      this._Text1_1.HideCaret = false;
      this._Text1_1.IsGridTextBox = false;
      this._Text1_1.KillF7Default = false;
      this._Text1_1.Location = new System.Drawing.Point(405, 60);
      this._Text1_1.MaxLength = 0;
      this._Text1_1.Name = "_Text1_1";
      this._Text1_1.RightToLeft = System.Windows.Forms.RightToLeft.No;
      this._Text1_1.SelectTextOnEnter = true;
      this._Text1_1.Size = new System.Drawing.Size(89, 23);
      this._Text1_1.SuppressMessages = false;
      this._Text1_1.SuppressSelectOnFocus = false;
      this._Text1_1.TabIndex = 17;
      this._Text1_1.Tag = "ND ";
      this._Text1_1.UnderlineColor = System.Drawing.Color.Red;
      this._Text1_1.Visible = false;
      this._Text1_1.Enter += new System.EventHandler(this.Text1_Enter);
      this._Text1_1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
      this._Text1_1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
      this._Text1_1.Leave += new System.EventHandler(this.Text1_Leave);
      //
      //_Text1_0
      //
      this._Text1_0.AcceptsReturn = true;
      this._Text1_0.BackColor = System.Drawing.SystemColors.Window;
      this._Text1_0.Cursor = System.Windows.Forms.Cursors.IBeam;
      this._Text1_0.DataChanged = true;
      this._Text1_0.DataField = "";
      this._Text1_0.ForeColor = System.Drawing.SystemColors.WindowText;
      this._Text1_0.HasChangeHistory = false;
      this._Text1_0.HasSecurity = false;
      this._Text1_0.HideCaret = false;
      this._Text1_0.IsGridTextBox = false;
      this._Text1_0.KillF7Default = false;
      this._Text1_0.Location = new System.Drawing.Point(240, 87);
      this._Text1_0.MaxLength = 0;
      this._Text1_0.Name = "_Text1_0";
      this._Text1_0.RightToLeft = System.Windows.Forms.RightToLeft.No;
      this._Text1_0.SelectTextOnEnter = true;
      this._Text1_0.Size = new System.Drawing.Size(47, 23);
      this._Text1_0.SuppressMessages = false;
      this._Text1_0.SuppressSelectOnFocus = false;
      this._Text1_0.TabIndex = 3;
      this._Text1_0.Text = "Record#";
      this._Text1_0.UnderlineColor = System.Drawing.Color.Red;
      this._Text1_0.Enter += new System.EventHandler(this.Text1_Enter);
      this._Text1_0.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
      this._Text1_0.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
      this._Text1_0.Leave += new System.EventHandler(this.Text1_Leave);
      //
      //Combo1
      //
      this.Combo1.BackColor = System.Drawing.SystemColors.Window;
      this.Combo1.Cursor = System.Windows.Forms.Cursors.Default;
      this.Combo1.DataChanged = false;
      this.Combo1.DataField = "";
      this.Combo1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.Combo1.DropDownStyleIsDropDown = false;
      this.Combo1.ForeColor = System.Drawing.SystemColors.WindowText;
      this.Combo1.HasChangeHistory = false;
      this.Combo1.HasSecurity = false;
      this.Combo1.Location = new System.Drawing.Point(65, 60);
      this.Combo1.Name = "Combo1";
      this.Combo1.RightToLeft = System.Windows.Forms.RightToLeft.No;
      this.Combo1.Size = new System.Drawing.Size(222, 23);
      this.Combo1.TabIndex = 0;
      this.Combo1.Tag = "";
      this.Combo1.SelectedIndexChanged += new System.EventHandler(combo1_SelectedIndexChanged);
      //
      //Grid1
      //
      this.Grid1.AllowBigSelection = false;
      this.Grid1.AllowColumnAccessToHiddenRows = false;
      this.Grid1.AllowUserToResizeColumns = false;
      this.Grid1.AllowUserToResizeRows = false;
      this.Grid1.AlternateGridColors = true;
      this.Grid1.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
      this.Grid1.BackColor = System.Drawing.SystemColors.Window;
      this.Grid1.BackColorBkg = System.Drawing.Color.Gray;
      this.Grid1.BackColorFixed = System.Drawing.SystemColors.Control;
      this.Grid1.BackColorSel = System.Drawing.Color.FromArgb(51, 153, 255);
      this.Grid1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.Grid1.Calendar = false;
      this.Grid1.CellAlignment = 0;
      this.Grid1.CellBackColor = System.Drawing.SystemColors.Window;
      this.Grid1.CellFontBold = false;
      this.Grid1.CellFontItalic = false;
      this.Grid1.CellFontName = "Segoe UI";
      this.Grid1.CellFontSize = 9f;
      this.Grid1.CellFontStrikeThrough = false;
      this.Grid1.CellFontUnderline = false;
      this.Grid1.CellFontWidth = 9f;
      this.Grid1.CellForeColor = System.Drawing.SystemColors.WindowText;
      this.Grid1.CellHeaderPicture = null;
      this.Grid1.CellPicture = null;
      this.Grid1.CellPictureAlignment = 0;
      this.Grid1.Clip = "";
      this.Grid1.Col = -1;
      this.Grid1.Cols = 32;
      this.Grid1.ColSel = 1;
      this.Grid1.ColumnHeaderBackColor = System.Drawing.SystemColors.Control;
      this.Grid1.ColumnHeaderForeColor = System.Drawing.SystemColors.Control;
      this.Grid1.ColumnHeadersVisible = true;
      this.Grid1.ColumnHeaderText = "";
      this.Grid1.CtlBackColor = System.Drawing.SystemColors.Control;
      this.Grid1.CtlEnabled = true;
      this.Grid1.CtlForeColor = System.Drawing.SystemColors.WindowText;
      this.Grid1.CtlText = "";
      this.Grid1.CurrentCellEnabled = true;
      this.Grid1.CurrentCellHasChangeHistory = false;
      this.Grid1.CurrentCellOverridden = true;
      this.Grid1.CursorDirection = 1;
      this.Grid1.FillRepeat = false;
      this.Grid1.FixedCols = 1;
      this.Grid1.FixedRows = 1;
      this.Grid1.FocusRect = true;
      this.Grid1.FontWidth = 9f;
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
      this.Grid1.Location = new System.Drawing.Point(0, 116);
      this.Grid1.Lookup = false;
      this.Grid1.MaxRows = 0;
      this.Grid1.MouseIcon = null;
      this.Grid1.Name = "Grid1";
      this.Grid1.NoEditFlag = false;
      this.Grid1.Outlook = false;
      this.Grid1.Picklist = false;
      this.Grid1.PictureBackColor = System.Drawing.SystemColors.Control;
      this.Grid1.PictureType = 0;
      this.Grid1.Quicklist = false;
      this.Grid1.Redraw = true;
      this.Grid1.Row = -1;
      this.Grid1.RowHeadersVisible = true;
      this.Grid1.RowHeightMin = 0;
      this.Grid1.Rows = 2;
      this.Grid1.RowSel = 1;
      this.Grid1.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
      this.Grid1.ScrollTrack = false;
      this.Grid1.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
      this.Grid1.Shortcut = false;
      this.Grid1.Size = new System.Drawing.Size(505, 378);
      this.Grid1.SortColumn = 0;
      this.Grid1.SortOrder = System.Windows.Forms.SortOrder.None;
      this.Grid1.SuppressEnterCell = false;
      this.Grid1.SuppressLeaveCell = false;
      this.Grid1.SupressDefault = true;
      this.Grid1.TabIndex = 2;
      this.Grid1.Tag = "";
      this.Grid1.TextDefault = "";
      this.Grid1.TextDisplay = true;
      this.Grid1.TextOffset = 0;
      this.Grid1.TopRow = 1;
      this.Grid1.UserTag1 = "";
      this.Grid1.WordWrap = false;
      this.Grid1.DblClick += new MasterBuilder.UIManagement.MBGrid.DblClickHandler(this.Grid1_DblClick);
      this.Grid1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Grid1_KeyDownEvent);
      this.Grid1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Grid1_KeyPress);
      this.Grid1.Leave += new System.EventHandler(this.Grid1_Leave);
      this.Grid1.Enter += new System.EventHandler(this.Grid1_Enter);
      this.Grid1.EnterCell += new MasterBuilder.UIManagement.MBGrid.EnterCellHandler(this.Grid1_EnterCell);
      this.Grid1.LeaveCell += new MasterBuilder.UIManagement.MBGrid.LeaveCellHandler(this.Grid1_LeaveCell);
      this.Grid1.RowColChange += new MasterBuilder.UIManagement.MBGrid.RowColChangeHandler(this.Grid1_RowColChange);
      this.Grid1.Scroll += new System.Windows.Forms.ScrollEventHandler(this.Grid1_Scroll);
      this.Grid1.LeaveCellSpecial += new MasterBuilder.UIManagement.MBGrid.LeaveCellSpecialHandler(this.Grid1_LeaveCellSpecial);
      //
      //Label2
      //
      this.Label2.AutoSize = true;
      this.Label2.BackColor = System.Drawing.SystemColors.Control;
      this.Label2.Cursor = System.Windows.Forms.Cursors.Default;
      this.Label2.ForeColor = System.Drawing.SystemColors.WindowText;
      this.Label2.Location = new System.Drawing.Point(305, 63);
      this.Label2.Name = "Label2";
      this.Label2.RightToLeft = System.Windows.Forms.RightToLeft.No;
      this.Label2.Size = new System.Drawing.Size(97, 15);
      this.Label2.TabIndex = 16;
      this.Label2.Text = "Lookup Field Key";
      this.Label2.Visible = false;
      //
      //Label1
      //
      this.Label1.AutoSize = true;
      this.Label1.BackColor = System.Drawing.SystemColors.Control;
      this.Label1.Cursor = System.Windows.Forms.Cursors.Default;
      this.Label1.ForeColor = System.Drawing.SystemColors.ControlText;
      this.Label1.Location = new System.Drawing.Point(27, 64);
      this.Label1.Name = "Label1";
      this.Label1.RightToLeft = System.Windows.Forms.RightToLeft.No;
      this.Label1.Size = new System.Drawing.Size(34, 15);
      this.Label1.TabIndex = 1;
      this.Label1.Text = "Table";
      this.Label1.TextAlign = System.Drawing.ContentAlignment.TopRight;
      //
      //StatusBar1
      //
      this.StatusBar1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { this.StatuBar1 });
      this.StatusBar1.Location = new System.Drawing.Point(0, 361);
      this.StatusBar1.Name = "StatusBar1";
      this.StatusBar1.Size = new System.Drawing.Size(425, 22);
      this.StatusBar1.TabIndex = 54;
      this.StatusBar1.Visible = false;
      //
      //StatuBar1
      //
      this.StatuBar1.Name = "StatuBar1";
      this.StatuBar1.Size = new System.Drawing.Size(118, 17);
      this.StatuBar1.Text = "toolStripStatusLabel1";
      //
      //Text2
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
      this.Text2.Location = new System.Drawing.Point(37, 177);
      this.Text2.MaxLength = 0;
      this.Text2.Name = "Text2";
      this.Text2.RightToLeft = System.Windows.Forms.RightToLeft.No;
      this.Text2.SelectTextOnEnter = true;
      this.Text2.Size = new System.Drawing.Size(153, 16);
      this.Text2.SuppressMessages = false;
      this.Text2.SuppressSelectOnFocus = false;
      this.Text2.TabIndex = 4;
      this.Text2.TabStop = false;
      this.Text2.Text = "Text2";
      this.Text2.UnderlineColor = System.Drawing.Color.Red;
      this.Text2.TextChanged += new System.EventHandler(this.Text2_TextChanged);
      this.Text2.Enter += new System.EventHandler(this.Text2_Enter);
      this.Text2.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text2_KeyPress);
      this.Text2.Leave += new System.EventHandler(this.Text2_Leave);
      //
      //mbToolBar1
      //
      this.mbToolBar1.BackColor = System.Drawing.SystemColors.MenuBar;
      this.mbToolBar1.Dock = System.Windows.Forms.DockStyle.Top;
      this.mbToolBar1.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
      this.mbToolBar1.Location = new System.Drawing.Point(0, 24);
      this.mbToolBar1.Name = "mbToolBar1";
      this.mbToolBar1.Size = new System.Drawing.Size(505, 27);
      this.mbToolBar1.TabIndex = 57;
      this.mbToolBar1.TabStop = false;
      //
      //_Text1_2
      //
      this._Text1_2.AcceptsReturn = true;
      this._Text1_2.BackColor = System.Drawing.SystemColors.Window;
      this._Text1_2.Cursor = System.Windows.Forms.Cursors.IBeam;
      this._Text1_2.DataChanged = true;
      this._Text1_2.DataField = "";
      this._Text1_2.ForeColor = System.Drawing.SystemColors.WindowText;
      this._Text1_2.HasChangeHistory = false;
      this._Text1_2.HasSecurity = false;
      this._Text1_2.HideCaret = false;
      this._Text1_2.IsGridTextBox = false;
      this._Text1_2.KillF7Default = false;
      this._Text1_2.Location = new System.Drawing.Point(308, 87);
      this._Text1_2.MaxLength = 0;
      this._Text1_2.Name = "_Text1_2";
      this._Text1_2.RightToLeft = System.Windows.Forms.RightToLeft.No;
      this._Text1_2.SelectTextOnEnter = true;
      this._Text1_2.Size = new System.Drawing.Size(47, 23);
      this._Text1_2.SuppressMessages = false;
      this._Text1_2.SuppressSelectOnFocus = false;
      this._Text1_2.TabIndex = 58;
      this._Text1_2.Text = "Line#";
      this._Text1_2.UnderlineColor = System.Drawing.Color.Red;
      this._Text1_2.Visible = false;
      this._Text1_2.Enter += new System.EventHandler(this.Text1_Enter);
      this._Text1_2.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
      this._Text1_2.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
      this._Text1_2.Leave += new System.EventHandler(this.Text1_Leave);
      //
      //_Text1_3
      //
      this._Text1_3.AcceptsReturn = true;
      this._Text1_3.BackColor = System.Drawing.SystemColors.Window;
      this._Text1_3.Cursor = System.Windows.Forms.Cursors.IBeam;
      this._Text1_3.DataChanged = true;
      this._Text1_3.DataField = "";
      this._Text1_3.ForeColor = System.Drawing.SystemColors.WindowText;
      this._Text1_3.HasChangeHistory = false;
      this._Text1_3.HasSecurity = false;
      this._Text1_3.HideCaret = false;
      this._Text1_3.IsGridTextBox = false;
      this._Text1_3.KillF7Default = false;
      this._Text1_3.Location = new System.Drawing.Point(385, 89);
      this._Text1_3.MaxLength = 0;
      this._Text1_3.Name = "_Text1_3";
      this._Text1_3.RightToLeft = System.Windows.Forms.RightToLeft.No;
      this._Text1_3.SelectTextOnEnter = true;
      this._Text1_3.Size = new System.Drawing.Size(47, 23);
      this._Text1_3.SuppressMessages = false;
      this._Text1_3.SuppressSelectOnFocus = false;
      this._Text1_3.TabIndex = 59;
      this._Text1_3.Text = "Key Field 2";
      this._Text1_3.UnderlineColor = System.Drawing.Color.Red;
      this._Text1_3.Visible = false;
      this._Text1_3.Enter += new System.EventHandler(this.Text1_Enter);
      this._Text1_3.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
      this._Text1_3.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text2_KeyPress);
      this._Text1_3.Leave += new System.EventHandler(this.Text1_Leave);
      //
      //toolStripSeparator1
      //
      this.toolStripSeparator1.Name = "toolStripSeparator1";
      this.toolStripSeparator1.Size = new System.Drawing.Size(292, 6);
      //
      //Mnu_AdvancePeriod
      //
      this.Mnu_AdvancePeriod.Name = "Mnu_AdvancePeriod";
      this.Mnu_AdvancePeriod.Size = new System.Drawing.Size(295, 22);
      this.Mnu_AdvancePeriod.Text = "Advance Accounting &Period";
      this.Mnu_AdvancePeriod.Click += new System.EventHandler(this.Mnu_AdvancePeriod_Click);
      //
      //Frm7_3
      //
      this.BackColor = System.Drawing.SystemColors.Control;
      this.ClientSize = new System.Drawing.Size(505, 502);
      this.Controls.Add(this._Text1_3);
      this.Controls.Add(this._Text1_2);
      this.Controls.Add(this.mbToolBar1);
      this.Controls.Add(this._Btn_Gtx_1);
      this.Controls.Add(this.Text2);
      this.Controls.Add(this.StatusBar1);
      this.Controls.Add(this._Text1_1);
      this.Controls.Add(this._Text1_0);
      this.Controls.Add(this.Combo1);
      this.Controls.Add(this.Grid1);
      this.Controls.Add(this.Label2);
      this.Controls.Add(this.Label1);
      this.Controls.Add(this.MainMenu1);
      this.Cursor = System.Windows.Forms.Cursors.Default;
      this.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
      this.HelpContextID = 8011;
      this.Icon = ZalriRix.MasterBuilder.Properties.Resources.ProductIcon;
      this.Location = new System.Drawing.Point(172, 81);
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.MinimumSize = new System.Drawing.Size(415, 200);
      this.Name = "Frm7_3";
      this.RightToLeft = System.Windows.Forms.RightToLeft.No;
      this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
      this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
      this.Text = "7-3 Repair Database";
      this.Closed += new System.EventHandler(this.Frm7_3_Closed);
      this.Load += new System.EventHandler(this.Frm7_3_Load);
      this.Shown += new System.EventHandler(this.Frm7_3_Shown);
      this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Frm7_3_KeyDown);
      this.MainMenu1.ResumeLayout(false);
      this.MainMenu1.PerformLayout();
      this.StatusBar1.ResumeLayout(false);
      this.StatusBar1.PerformLayout();
      this.ResumeLayout(false);
      this.PerformLayout();
    }
    #endregion
    #endregion
    #region State
    /// <summary>
    /// Dirty counter passed by ref to the FormManager helpers and read by Frm_Ext_Msg before
    /// leaving a record. The Text1 handlers zero it after every call, so key-box typing never
    /// counts as an unsaved edit.
    /// </summary>
    private int Changes;
    /// <summary>
    /// Table names in the same order as the descriptions in Combo1.Items, so Combo1.SelectedIndex
    /// indexes straight into this array.
    /// </summary>
    private string[] TblNms;
    /// <summary>
    /// Lowercase name of the selected table. Every per-table branch (schedule tables, dlypyr,
    /// lgrsub, tmcddd and others) compares against it in lowercase.
    /// </summary>
    private string ThsFle = string.Empty;
    /// <summary>
    /// Set by New and cleared by Dsp_Dat; Save inserts when true and updates by criteria when
    /// false.
    /// </summary>
    private bool isNewRecord;
    /// <summary>
    /// Grid row of the _idref field, or 0 when the table has none. A nonzero value marks a child
    /// table and changes ordering and searching.
    /// </summary>
    private int idRefRow;
    /// <summary>
    /// Grid row of the _idnum field, read by delete and excluded from editing by the Text2 key
    /// handler and RowColChange.
    /// </summary>
    private int idNumRow;
    /// <summary>
    /// Grid row of the linnum field, or 0 when the table has no line numbers; nonzero switches
    /// navigation to line-table rules.
    /// </summary>
    private int lineNumberRow;
    /// <summary>
    /// Passed by ref to the hotkey processor, which owns its meaning.
    /// </summary>
    private bool isDisplayingRecord;
    /// <summary>
    /// The four last* values hold the position of the displayed record and are the starting point
    /// for Next/Previous. Emptying them makes the next navigation jump to the first or last record.
    /// </summary>
    private string lastRecord = string.Empty;
    private string lastLine = string.Empty;
    private string lastKeyField = string.Empty;
    private string lastKeyField2 = string.Empty;
    /// <summary>
    /// Comma-separated table.field list for the selected table. Entry number t is grid row t, which
    /// is the alignment that save, validation and display all rely on.
    /// </summary>
    private string selectedTableFieldList = string.Empty;
    /// <summary>
    /// Maps grid row to table.field, so Text2.DataField can follow the cell being edited.
    /// </summary>
    Dictionary<int, string> rowDataField = new Dictionary<int, string>();
    /// <summary>
    /// Maps grid row to a memo flag. Memo rows show the word Memo, are never cleared by New, and
    /// are skipped when saving.
    /// </summary>
    Dictionary<int, bool> isMemoField = new Dictionary<int, bool>();
    /// <summary>
    /// Related field for each key row (FldNum 0), empty for the ID rows. LeaveCellSpecial uses a
    /// nonempty value to look up the parent _idnum.
    /// </summary>
    Dictionary<int, string> parentRelation = new Dictionary<int, string>();
    /// <summary>
    /// Field-to-value pairs that Dsp_Dat turns into its where clause and that an update in Save
    /// matches on. Navigation and table lookup rebuild it each time.
    /// </summary>
    private Dictionary<string, string> criteria = new Dictionary<string, string>();
    /// <summary>
    /// Cell text captured on entering a cell, compared on leaving so that an unchanged value does
    /// not trigger a parent lookup.
    /// </summary>
    private string EntDta = string.Empty;
    /// <summary>
    /// Caption saved at load, because Shown rewrites Text with a width-fitted title.
    /// </summary>
    private string formBasicCaption = string.Empty;
    #endregion

    #region Database Functions
    /// <summary>
    /// The schedule dictionaries are keyed from 1 in query order. The key is the position shown in
    /// Text1[0], and valid positions run from 1 to Count.
    /// </summary>
    Dictionary<int, SchedulePredecessor> schedulePredecessors = new Dictionary<int, SchedulePredecessor>();
    Dictionary<int, ScheduleDate> scheduleDates = new Dictionary<int, ScheduleDate>();
    Dictionary<int, ScheduleEmployee> scheduleEmployees = new Dictionary<int, ScheduleEmployee>();
    Dictionary<int, ScheduleEquipment> scheduleEquipment = new Dictionary<int, ScheduleEquipment>();
    Dictionary<int, ScheduleSubcontractor> scheduleSubcontractors = new Dictionary<int, ScheduleSubcontractor>();
    #endregion

    #region Form Functions
    /// <summary>
    /// Toolbar command buttons are dispatched by Name to the matching menu handlers, so toolbar and
    /// menu always share one code path.
    /// </summary>
    private void Btn_Cmd_Click(object eventSender, System.EventArgs eventArgs)
    {
      FormManager.Frm_Nxt_Tab(this);

      // The cast assumes the sender is a ToolStripButton, which holds because ConfigureToolBar
      // subscribes only ToolStripButton items.
      switch (((ToolStripButton)eventSender).Name)
      {
        case "btnSave":
          Mnu_Save_Click(Mnu_Save, eventArgs);
          break;
        case "btnNew":
          Mnu_New_Click(Mnu_New, eventArgs);
          break;
        case "btnDelete":
          Mnu_Delete_Click(Mnu_Delete, eventArgs);
          break;
      }
    }
    // **************************************************************************
    // **************************************************************************
    // **************************************************************************
    #region ConfigureToolBar
    private void ConfigureToolBar()
    {
      // Text1[0] gets tab index 0 and is placed inside the toolbar's data control, which is why
      // callers treat it as the record-number box.
      Text1[0].TabIndex = 0;
      mbToolBar1.ShowDataControl(Text1[0]);

      // Only save, new and their separators are kept; delete is then inserted after the find
      // separator so the strip ends up with save, new and delete.
      mbToolBar1.RemoveAllCommandButtonsExcept(new String[] { "btnSave", "btnSaveSeparator", "btnNew", "btnFindSeparator" });
      mbToolBar1.AddCommandButton(MBToolBar.CommandButton.Delete, "btnFindSeparator", MBToolBar.InsertRelation.InsertAfter, false);

      // Each subscription adds a handler. Running this method a second time would attach the
      // navigation and command handlers twice, so it is called only once, from Load.
      foreach (Object item in mbToolBar1.toolStrip_DataControl.Items)
      {
        if (item is ToolStripButton)
        {
          ((ToolStripButton)item).Click += new EventHandler(Btn_Dta_Click);
        }
      }

      foreach (Object item in mbToolBar1.toolStrip_CommandButtons.Items)
      {
        if (item is ToolStripButton)
        {
          ((ToolStripButton)item).Click += new EventHandler(Btn_Cmd_Click);
        }
      }
    }
    #endregion ConfigureToolBar
    /// <summary>
    /// Handles First/Previous/Next/Last/Lookup. The GoTo method fills Text1[0] and the key boxes,
    /// the criteria dictionary is then rebuilt from those boxes, and Dsp_Dat loads the full row.
    /// </summary>
    private void Btn_Dta_Click(object eventSender, System.EventArgs eventArgs)
    {

      string firstFieldName = string.Empty;
      string keyField2 = string.Empty;
      int rsp = 0;

      // With no table selected, there is no field list or key field, so the click is ignored.
      if (Combo1.SelectedIndex > -1)
      {
        // A response of 2 aborts the move. A response of 6 saves first and aborts if Changes is
        // still nonzero, meaning the save failed. Any other response drops the pending edits by
        // zeroing Changes.
        rsp = FormManager.Frm_Ext_Msg(Changes);
        switch (rsp)
        {
          case 2:
            return;
          case 6:
            Mnu_Save_Click(Mnu_Save, eventArgs);
            if (Changes != 0)
            {
              return;
            }
            break;
          default:
            Changes = 0;
            break;
        }

        // The navigation strip is disabled while the queries run and enabled again once the record
        // is displayed.
        ControlEnabled(mbToolBar1.toolStrip_DataControl, false);

        firstFieldName = string.Empty;

        // A fresh dictionary per click keeps keys from the previous table or record out of the new
        // where clause.
        criteria = new Dictionary<string, string>();
        switch (((ToolStripButton)eventSender).Name)
        {
          case "btnFirst":
            Text1[0].Text = GoToFirstRecord(out firstFieldName);
            break;
          case "btnPrevious":
            Text1[0].Text = GoToPreviousRecord(out firstFieldName);
            break;
          case "btnNext":
            Text1[0].Text = GoToNextRecord(out firstFieldName);
            break;
          case "btnLast":
            Text1[0].Text = GoToLastRecord(out firstFieldName);
            break;
          // Schedule tables have no lookup; their positions are in-memory counters, not record
          // numbers.
          case "btnLookup":
            // look up record # of selected item in table
            if (IsSpecialScheuleTable(ThsFle))
              break;

            // Kept so a cancelled lookup (no calendar pick, or a result of 0) restores what was
            // typed instead of blanking the box.
            string oldvalue = Text1[0].Text;

            // dlypyr is keyed by date, so the calendar form supplies the value through
            // GlobalConstants.CmpCal instead of a record lookup.
            if (ThsFle == "dlypyr")
            {
              FormManager.Frm_Shw_Frm(Common.Calendar.DefInstance, 1);
              if (GlobalConstants.CmpCal != "")
              {
                Text1[0].Text = GlobalConstants.CmpCal;
              }
              else if (oldvalue.Length > 0)
              {
                Text1[0].Text = oldvalue;
              }
            }
            else
            {
              decimal wndrcd = DBFunctions.Dbs_Wnd_Rcd(Text1[0], ThsFle);
              if (wndrcd > 0m)
              {
                Text1[0].Text = System.Convert.ToString(wndrcd);
              }
              else if (oldvalue.Length > 0)
              {
                Text1[0].Text = oldvalue;
              }
            }

            // reset scroll controls on lookup
            if (Text1[0].Text.Length > 0)
            {
              // Clearing criteria and every last* value resets the scroll position, so the
              // following GoToFirstRecord starts from the looked-up record instead of the old one.
              criteria.Clear();

              lastRecord = string.Empty;
              lastLine = string.Empty;
              lastKeyField = string.Empty;
              lastKeyField2 = string.Empty;
              // Called only for its side effects: it sets firstFieldName and fills Text1[1]–[3].
              // Its returned record number is discarded, so Text1[0] keeps the looked-up value.
              GoToFirstRecord(out firstFieldName);
            }
            break;
        }

        // Criteria are built from the key boxes in this order: main key, line number, first key,
        // second key. The dlypyr date stays as text, and other main keys pass through Str_Num_Val.
        if (!IsSpecialScheuleTable(ThsFle))
        {
          if (ThsFle == "dlypyr" && Text1[0].Text.Length > 0)
            criteria.Add(firstFieldName, Text1[0].Text);
          else if (Text1[0].Text.Length > 0)
            criteria.Add(firstFieldName, ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[0].Text).ToString());

          // The line number takes part only for tables with a linnum row and a nonempty line box.
          if (lineNumberRow > 0 && Text1[2].Text.Length > 0)
            criteria.Add("linnum", Text1[2].Text);

          // Parent key fields are added only when the selected table defines one and the box holds
          // a value, so plain tables match on the main key alone.
          if (Text1[1].DataField.Length > 0 && Text1[1].Text.Length > 0)
          {
            criteria.Add(Text1[1].DataField, Text1[1].Text);
          }
          if (Text1[3].DataField.Length > 0 && Text1[3].Text.Length > 0)
          {
            criteria.Add(Text1[3].DataField, Text1[3].Text);
          }

          // Dsp_Dat runs only for database tables; schedule positions were already displayed by
          // the GoTo method.
          Dsp_Dat();
        }

        ControlEnabled(mbToolBar1.toolStrip_DataControl, true);
      }
    }

    /// <summary>
    /// The five schedule tables named here are browsed from dictionaries loaded in memory rather
    /// than by SQL navigation. Every GoTo method checks ThsFle against the same names.
    /// </summary>
    private Boolean IsSpecialScheuleTable(string tableName)
    {
      Boolean returnValue = false;
      if (tableName == "schprd" || tableName == "schdte" || tableName == "schemp" || tableName == "scheqp" || tableName == "schsub")
      {
        returnValue = true;
      }
      return returnValue;
    }

    /// <summary>
    /// Switching tables resets all position state, sets the per-table parent key DataFields,
    /// rebuilds the grid labels, and then shows the first record.
    /// </summary>
    private void combo1_SelectedIndexChanged(object eventSender, System.EventArgs eventArgs)
    {
      string fldTyp = string.Empty;
      string fldVal = string.Empty;

      try
      {
        string[] FldDta = new string[4];
        string[] TblDta = new string[3];
        int[] LenDta = new int[3];
        // Cleared here and again in PopulateTableColumnNames, so a memo flag from the previous
        // table cannot survive a failed rebuild.
        isMemoField.Clear();

        if (Combo1.SelectedIndex > -1)
        {
          // Relies on Load adding Combo1 items and TblNms entries in the same loop, so the indexes
          // line up.
          ThsFle = TblNms[Combo1.SelectedIndex].ToLower();
          lastRecord = string.Empty;
          lastLine = string.Empty;
          lastKeyField = string.Empty;
          lastKeyField2 = string.Empty;
          // Schedule loaders disable Text1[0], so it is enabled again before deciding whether the
          // new table is a schedule table.
          Text1[0].Enabled = true;  // Text 1 is the RecordNumber control in this form
          // Both key DataFields are emptied first, so tables missing from the switch below have no
          // parent key and use the plain-table rules everywhere.
          Text1[1].DataField = string.Empty;
          Text1[3].DataField = string.Empty;

          // Parent key fields of the child tables are set here by hand
          switch (ThsFle)
          {
            case "bdglin":
              Text1[1].DataField = "phsnum";
              break;
            case "cscpln":
              Text1[1].DataField = "phsnum";
              break;
            case "hrcpln":
              Text1[1].DataField = "phsnum";
              break;
            case "jobphs":
              Text1[1].DataField = "phsnum";
              break;
            case "jobpgp":
              Text1[1].DataField = "reggrp";
              break;
            case "lgrsub":
              Text1[1].DataField = "ctract";
              break;
            case "biditm":
              Text1[1].DataField = "itmnum";
              break;
            case "prplin":
              Text1[1].DataField = "phsnum";
              break;
            case "schedl":
              Text1[1].DataField = "schphs";
              break;
            case "schlin":
              Text1[1].DataField = "phsnum";
              break;
            case "srveqp":
              Text1[1].DataField = "eqpnum";
              break;
            case "srvloc":
              Text1[1].DataField = "locnum";
              break;
            case "tkflin":
              // tkflin is the only table with a second key (Text1[3]); all the key2 branches
              // elsewhere exist for it.
              Text1[1].DataField = "itmnum";
              Text1[3].DataField = "phsnum";
              break;
            case "tmcddd":
              Text1[1].DataField = "clcnum";
              break;
            case "unprln":
              Text1[1].DataField = "phsnum";
              break;
          }

          string s = string.Empty;
          // Must run before any navigation, because idRefRow, lineNumberRow and
          // Text1[0].DataField, which the queries use, are set there.
          PopulateTableColumnNames();

          // Each schedule table loads all its rows into its dictionary and then shows position 1.
          // If nothing loads, GoToFirstRecord returns empty and Text1[0] is blanked.
          if (ThsFle == "schprd")
          {
            GetSchedulePredecessors();
            Text1[0].Text = GoToFirstRecord(out s);
          }
          else if (ThsFle == "schdte")
          {
            GetScheduleDates();
            Text1[0].Text = GoToFirstRecord(out s);
          }
          else if (ThsFle == "schemp")
          {
            GetScheduleEmployees();
            Text1[0].Text = GoToFirstRecord(out s);
          }
          else if (ThsFle == "scheqp")
          {
            GetScheduleEquipment();
            Text1[0].Text = GoToFirstRecord(out s);
          }
          else if (ThsFle == "schsub")
          {
            GetScheduleSubcontractors();
            Text1[0].Text = GoToFirstRecord(out s);
          }
          else
          {
            // simulate a click on the first data control button
            foreach (Object item in mbToolBar1.toolStrip_DataControl.Items)
            {
              if (item is ToolStripButton)
              {
                // The first ToolStripButton in the data control strip is passed to Btn_Dta_Click
                // as if clicked. Which record loads depends on that button's Name, and the loop
                // stops after one.
                Btn_Dta_Click(item, eventArgs);
                break;
              }
            }
          }

          // Focus returns to the table list, so arrow keys keep switching tables.
          FormManager.Frm_Set_Fcs(Combo1);
        }
      }
      catch (Exception e)
      {
        // Failures while switching tables are only logged and not shown, which can leave the grid
        // with the previous table's values.
        Sage.Diagnostics.Log.Exception(e, "", "");
      }
    }

    // Builds a string of user-defined or localized labels for each fld in the tbl
    // Also populates the RowDataField array with the correct DBS assignments for each row
    private void PopulateTableColumnNames()
    {
      string formStringpop = string.Empty;

      // Only Text1[0]–[2] are cleared here; Text1[3] keeps its text until the next navigation
      // fills it.
      Text1[0].Text = string.Empty;
      Text1[1].Text = string.Empty;
      Text1[2].Text = string.Empty;
      parentRelation.Clear();
      isMemoField.Clear();

      int i;
      // Both label and value columns are blanked up to the last row of the previous table, so a
      // shorter table does not show stale rows.
      for (i = 1; i <= GridManager.Fnd_Lst(Grid1); i++)
      {
        Grid1.set_TextMatrix(i, 2, "");
        Grid1.set_TextMatrix(i, 1, "");
      }

      selectedTableFieldList = MiddleMan.GetFieldList(ThsFle, false);
      string remainder = selectedTableFieldList;
      // t counts entries in the field list; entry t becomes grid row t, and every row-keyed
      // dictionary uses that number.
      int t = 0;
      idRefRow = 0;
      idNumRow = 0;
      lineNumberRow = 0;
      rowDataField.Clear();

      while (remainder.Length > 0)
      {
        // The next comma-separated entry is taken off remainder; the loop ends only because each
        // call shortens it.
        string currentFld = MBString.Str_Nxt_Stx(ref remainder, ",");
        // Assumes six-letter table names: "tkflin.itmnum" gives Substring(7) = "itmnum".
        currentFld = currentFld.Substring(7).ToLower(); // remove table name and dot
        t++;

        // The two ID columns get fixed labels and no field-library lookup, and their rows are
        // remembered for delete, save and the editing blocks.
        if (currentFld == "_idref")
        {
          formStringpop += "ID Ref" + "\r";

          isMemoField.Add(t, false);
          parentRelation.Add(t, string.Empty);
          idRefRow = t;
          rowDataField.Add(t, ThsFle + "._idref");
        }
        else if (currentFld == "_idnum")
        {
          formStringpop += "ID Num" + "\r";

          isMemoField.Add(t, false);
          parentRelation.Add(t, string.Empty);
          idNumRow = t;
          rowDataField.Add(t, ThsFle + "._idnum");
        }
        else
        {
          // Field properties come from the cached MiddleMan.fieldProps, matched by table and
          // lowercase field name.
          MiddleMan.FldPrp fp = MiddleMan.fieldProps.Values.Where(tableFields => tableFields.TblNme == ThsFle && tableFields.FldNme.ToLower() == currentFld).FirstOrDefault();

          // Required fields are marked with a leading "* " in their label.
          if (fp.FldReq == 1)
          {
            formStringpop += "* ";
          }

          formStringpop += DBFunctions.GetUserDefOrLocalizedDataIfExists(fp.FldDsc, fp.UsrDsc, fp.CanDsc) + '\r';

          // The FldNum 0 field is the table's main key. Its qualified name becomes
          // Text1[0].DataField, which the line-table ORDER BY uses.
          if (fp.FldNum == 0)
          {
            Text1[0].DataField = ThsFle + "." + fp.FldNme;
          }

          // Memo rows are flagged, so display shows Memo and save skips them.
          if (fp.FldTyp == "M")
          {
            isMemoField.Add(t, true);
          }
          else
          {
            isMemoField.Add(t, false);
          }

          // Only key rows get a parentRelation entry; ContainsKey in LeaveCellSpecial is false for
          // all other data rows.
          if (fp.FldNum == 0)
          {
            parentRelation.Add(t, fp.RelFld);
          }

          // This test uses fp.FldNme as stored, not the lowercased currentFld.
          if (fp.FldNme == "linnum")
          {
            lineNumberRow = t;
          }

          // Row-to-field map used by RowColChange to point Text2 at the edited column.
          rowDataField.Add(t, ThsFle + "." + currentFld);
        }
      }

      // Resetting to two rows before writing the labels lets Grd_Put fill from row 1; Dsp_Dat
      // later sets the final row count.
      Grid1.Rows = 2;
      GridManager.Grd_Put(Grid1, 1, 0, 1, 0, formStringpop);
    }

    private void Frm7_3_Load(object eventSender, System.EventArgs eventArgs)
    {
      string formStringload = string.Empty;
      string SqlLoad = string.Empty;

      // Captured before Shown replaces the caption with a width-fitted version of it.
      formBasicCaption = this.Text;
      // The toolbar must be configured before the shared load helper runs, since both work on the
      // same form.
      ConfigureToolBar();
      FormManager.Frm_Frm_Lod_Lite(this);

      // The grid fills the client area below its top, less a margin equal to its left offset and 8
      // DPI-scaled pixels; at dpiFactor 1.5 that extra gap is 12 px.
      Grid1.Height = this.ClientRectangle.Height - Grid1.Top - Grid1.Left - (int)(8 * GlobalConstants.dpiFactor);

      SqlLoad = "TblNam,TblDsc";
      // FldLib rows with FldNum 0 are the key fields, one per table, so this lists each table
      // once, sorted by description.
      formStringload = "Select " + SqlLoad + " From FldLib Where FldNum = 0 Order By fldlib.tbldsc";

      List<string> tableList = new List<string>();

      string[] tblData = new string[3];

      RowData records = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.ReadData(formStringload);
      List<string> fieldData = records.GetFieldData();

      foreach (string dbData in fieldData)
      {
        // Index 1 is the table name and index 2 the description: the combo shows descriptions
        // while TblNms keeps the names at matching indexes.
        tblData = ZalriRix.StringUtilities.MBString.ConvertToStringArray(dbData);
        Combo1.Items.Add(tblData[2]);
        tableList.Add(tblData[1]);
      }
      TblNms = tableList.ToArray();

      // Nothing is selected at start, so no table loads until the user picks one.
      Combo1.SelectedIndex = -1;

      // Headers for the row column, field names and field contents.
      Grid1.FormatString = "Row  |<Field Name  |<Field Contents  ";
      Grid1.Rows = 2;
      Grid1.Cols = 2;

      // Widths scale with DPI. At dpiFactor 1 on a 505-pixel grid, column 2 gets 505 − 252 = 253
      // pixels.
      Grid1.set_ColWidth(0, (int)(32 * GlobalConstants.dpiFactor));
      Grid1.set_ColWidth(1, (int)(172 * GlobalConstants.dpiFactor));
      Grid1.set_ColWidth(2, Grid1.Width - (int)(252 * GlobalConstants.dpiFactor));
      Grid1.Row = 1;
      Grid1.Col = 2;
      Grid1.Col = 1;
      Grid1.FixedRows = 1;
      Grid1.set_ColAlignment(1, 0);
      Grid1.set_ColAlignment(2, 0);
      GridManager.Grd_Set_Edt(Grid1, "");

      // An archive company keeps only the remove-archive item and a normal company only the
      // transform item; RemoveByKey matches on the menu item Name.
      if (GlobalConstants.IsArchiveCompany)
        Mnu_Options.DropDownItems.RemoveByKey("Mnu_RemoveArchiveData");
      else
        Mnu_Options.DropDownItems.RemoveByKey("Mnu_TransformCompanyIntoArchive");
    }

    /// <summary>
    /// Deletes the displayed row by its _idnum and then moves to the next record. Only the ID Num
    /// key is used, whatever other keys the table has.
    /// </summary>
    public void Mnu_Delete_Click(object eventSender, System.EventArgs eventArgs)
    {

      int rsp = 0;
      int cbl = 0;

      cbl = Combo1.SelectedIndex;

      if (cbl > -1)
      {
        // The delete goes ahead only on a response of 6 from the confirmation box.
        rsp = ZalriRix.Messaging.MBMessageBox.mbMsgBox("You have chosen to delete this record.\n\nDo you want to continue?", 36, "");
        if (rsp == 6)
        {
          // This form only performs deletion on tables with a single key field.
          // If this is changed to handle a 2nd key field, you'll need to refactor this logic.
          var indexFields = new string[2];
          // The _idnum value is read from the contents column of the ID Num row found in
          // PopulateTableColumnNames.
          indexFields[0] = Grid1.get_TextMatrix(idNumRow, 2);

          Dictionary<string, string> deleteCriteria = new Dictionary<string, string>();

          // An empty ID Num cell leaves deleteCriteria empty, and the user is told the record
          // cannot be deleted.
          if (indexFields[0].Length > 0)
          {
            deleteCriteria.Add("_idnum", indexFields[0]);
          }

          if (deleteCriteria.Count > 0)
          {
            // The delete runs in its own transaction and commits only if DeleteRecord returns
            // without throwing.
            using (Connection conn = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnectionForBackdoorAccess())
            {
              try
              {
                using (var tran = conn.BeginTransaction())
                {
                  ZalriRix.DataAccess.MiddleMan.DeleteRecord(tran, ThsFle, deleteCriteria);
                  tran.Commit();
                }
              }
              catch (NorveTor.SQL.Exceptions.SQLException ex)
              {
                // On a SQL error the transaction is not committed, the message is shown, and the
                // grid stays on the record that failed to delete.
                Sage.Diagnostics.Log.Exception(ex, "", "");
                MessageStrings.ShowSQLErrorMessage(ex.Message);
                return;
              }
            }

            // Navigation starts from lastRecord, which still holds the deleted record's key, so
            // Next finds the following row or falls back to the last one.
            criteria = new Dictionary<string, string>();
            string firstFieldName = string.Empty;
            Text1[0].Text = GoToNextRecord(out firstFieldName);
            criteria.Add(firstFieldName, Text1[0].Text);
            Dsp_Dat();
          }
          else
          {
            ZalriRix.Messaging.MBMessageBox.mbMsgBox("Unable to delete record because the ID Num field was not found.");
          }
        }
      }
    }

    public void Mnu_Exit_Click(object eventSender, System.EventArgs eventArgs)
    {

      // Same prompt handling as navigation, except that any response other than 2 or 6 closes
      // without zeroing Changes.
      int rsp = FormManager.Frm_Ext_Msg(Changes);
      switch (rsp)
      {
        case 2:
          return;
        case 6:
          Mnu_Save_Click(Mnu_Save, eventArgs);
          if (Changes != 0)
          {
            return;
          }
          break;
      }

      this.Close();
    }

    /// <summary>
    /// Reads the first row matching criteria and writes its values into grid column 2. It then
    /// records the shown keys as the navigation position.
    /// </summary>
    public void Dsp_Dat()
    {
      string formStringdsp = string.Empty;

      try
      {
        // Whatever is shown from here on is an existing row, so Save will update rather than
        // insert.
        isNewRecord = false;

        using (Connection conn = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnectionForBackdoorAccess())
        using (Command comm = conn.CreateCommand())
        {
          // Selects every field in selectedTableFieldList order, so value i lands on grid row i;
          // the where clause is built from criteria by MiddleMan on the same command.
          string sql = "select " + selectedTableFieldList + " from " + ThsFle;
          string whereClause = ZalriRix.DataAccess.MiddleMan.BuildWhereClauseForSelect(comm, ThsFle, criteria);
          sql += whereClause;
          // The field list is passed again so the reader can return values in the same order as
          // the select.
          RowData records = ZalriRix.DataAccess.Core.Read(comm, sql, selectedTableFieldList);
          List<string> fieldData = records.GetFieldData();

          // Display field data of the first record returned
          if (fieldData.Count > 0)
          {
            // Callers read the first selected column at index 1. The loop therefore starts at 1
            // and index i matches grid row i.
            var vatDta = ZalriRix.StringUtilities.MBString.ConvertToStringArray(fieldData[0]);

            for (short i = 1; i < vatDta.Length; i = (short)(i + 1))
            {
              // Memo contents are never loaded into the grid; the word Memo stands in their place.
              if (isMemoField[i])
              {
                formStringdsp += "Memo";
              }
              else
              {
                formStringdsp += vatDta[i];
              }
              formStringdsp += '\r';
            }
          }
        }

        // If no row matched, formStringdsp is empty and the contents column is written with
        // nothing.
        GridManager.Grd_Put(Grid1, 1, 0, 2, 2, formStringdsp);
        // Called directly so Text2, its DataField and the lookup button follow the current cell
        // after the refill.
        Grid1_RowColChange(Grid1, new System.EventArgs());
        // These assignments record what is now shown, so the next Next/Previous searches from this
        // record.
        lastRecord = Text1[0].Text; // store first value for scrolling

        if (lineNumberRow > 0)
        {
          lastLine = Text1[2].Text;
        }

        if (Text1[1].DataField.Length > 0)
        {
          lastKeyField = Text1[1].Text;
        }

        if (Text1[3].DataField.Length > 0)
        {
          lastKeyField2 = Text1[3].Text;
        }

        Grid1.Tag = ThsFle; // this exit the dirty check in column resize
        // The row count is one fixed header row plus the data rows. If Fnd_Lst returns 12, Rows
        // becomes 13.
        Grid1.MaxRows = GridManager.Fnd_Lst(Grid1);
        Grid1.Rows = (int)Grid1.MaxRows + 1;
      }
      catch (Exception ex)
      {
        Sage.Diagnostics.Log.Exception(ex, "", "");
        ZalriRix.Messaging.MBMessageBox.mbMsgBox("Error displaying data: " + ex.Message);
      }
    }

    /// <summary>
    /// Closing clears the shared GlobalConstants WndSql and WndSrc values.
    /// </summary>
    private void Frm7_3_Closed(object eventSender, System.EventArgs eventArgs)
    {
      GlobalConstants.WndSql = "";
      GlobalConstants.WndSrc = 0;
    }

    public void Mnu_New_Click(object eventSender, System.EventArgs eventArgs)
    {

      string firstFieldName = string.Empty;
      string keyField2 = string.Empty;
      string secondFieldName = string.Empty;

      // Without a selected table there is no field list to clear, so the user hears a beep
      // instead.
      if (Combo1.SelectedIndex > -1)
      {
        // Save will insert. With every last* value emptied, a following Next goes to the last
        // record and Previous to the first, because GetSearchFields then gives an empty or zero
        // record.
        isNewRecord = true;
        // Redraw is off while clearing. This also makes LeaveCellSpecial skip its parent lookup
        // during the refill.
        Grid1.Redraw = false;
        Text1[0].Text = string.Empty;
        Text1[1].Text = string.Empty;
        Text1[2].Text = string.Empty;
        Text1[3].Text = string.Empty;

        lastRecord = string.Empty;
        lastLine = string.Empty;
        lastKeyField = string.Empty;
        lastKeyField2 = string.Empty;

        // Memo rows keep their text, since memo values are never edited or saved from this grid.
        for (int i = 1; i <= GridManager.Fnd_Lst(Grid1); i++)
        {
          if (!isMemoField[i])
          {
            Grid1.set_TextMatrix(i, 2, "");
          }
        }
        Grid1.Row = 1;
        Grid1.Redraw = true;
        Changes = 0;
      }
      else
      {
        System.Media.SystemSounds.Beep.Play();
      }
    }

    public void Mnu_Save_Click(object eventSender, System.EventArgs eventArgs)
    {
      string[] FldDta = new string[2];
      string modFlds = string.Empty;

      // Saving needs a selected table and a passing IsValidRecordEntry, which has already shown
      // its own message on failure.
      if (Combo1.SelectedIndex > -1 && IsValidRecordEntry())
      {
        Cursor.Current = Cursors.WaitCursor;

        // The field list is walked again, so column-2 text at row t is paired with entry t.
        string remainder = selectedTableFieldList;
        List<RecordDataInfo> dataToSave = new List<RecordDataInfo>();

        int t = 0;
        // A table with an _idref column is saved through the child-record path when inserting.
        bool hasParent = selectedTableFieldList.Contains("._idref");

        while (remainder.Length > 0)
        {
          t++;
          string currentFld = MBString.Str_Nxt_Stx(ref remainder, ",");
          // Memo rows hold the placeholder Memo, so they are never sent.
          if (!isMemoField[t])
          {
            // Same six-letter assumption as elsewhere: "bdglin.phsnum" gives "phsnum", keeping the
            // field's original case.
            string currentFld2 = currentFld.Substring(7); // remove first 6 chars and the dot
            string currentFldData = Grid1.get_TextMatrix(t, 2);
            // _idnum is never written from the grid, on either insert or update.
            if (currentFld2.ToLower() != "_idnum")
            {
              dataToSave.Add(new RecordDataInfo(currentFld2, currentFldData));
            }
          }
        }

        // The insert or update runs in a single transaction; nothing is committed if MiddleMan
        // throws.
        using (Connection conn = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnectionForBackdoorAccess())
        {
          try
          {
            using (var tran = conn.BeginTransaction())
            {
              if (isNewRecord)
              {
                if (hasParent)
                {
                  ZalriRix.DataAccess.MiddleMan.AddNewChildRecord(tran, ThsFle, dataToSave);
                }
                else
                {
                  string idNum;
                  ZalriRix.DataAccess.MiddleMan.AddNewParentRecord(tran, ThsFle, dataToSave, out idNum);
                }
              }
              else
              {
                // The update targets the row matched by criteria, which Dsp_Dat or navigation last
                // set.
                ZalriRix.DataAccess.MiddleMan.IsUpdatedRecord(tran, ThsFle, dataToSave, criteria);
              }

              tran.Commit();

              // After a successful insert, New is clicked again so the grid is blank for the next
              // entry.
              if (isNewRecord)
                Mnu_New.PerformClick();
            }
          }
          catch (NorveTor.SQL.Exceptions.SQLException ex)
          {
            // On a SQL error Changes keeps its value, so the exit and navigation prompts still see
            // unsaved edits.
            Sage.Diagnostics.Log.Exception(ex, "", "");
            MessageStrings.ShowSQLErrorMessage(ex.Message);
            Cursor.Current = Cursors.Default;
            return;
          }
        }

        Cursor.Current = Cursors.Default;
        Changes = 0;
      }
      else
      {
        // The beep also follows a failed validation, on top of the message it showed.
        System.Media.SystemSounds.Beep.Play();
      }
    }

    private void Text1_Enter(object eventSender, System.EventArgs eventArgs)
    {
      // Array.IndexOf finds which Text1 element raised the event. Changes is zeroed afterwards, so
      // key-box edits never mark the record dirty.
      FormManager.Frm_Txt_Gfc(ref Changes, Text1[Array.IndexOf(this.Text1, eventSender)]);
      Changes = 0;
    }

    private void Text1_KeyDown(object eventSender, System.Windows.Forms.KeyEventArgs eventArgs)
    {
      var KeyCode = (int)eventArgs.KeyCode;
      // Keys modifier flags sit in the upper 16 bits, so dividing gives 1 for Shift, 2 for
      // Control, 4 for Alt, or their sum.
      var Shift = (int)eventArgs.KeyData / 0x10000;

      FormManager.Frm_Key_Dwn(Text1[Array.IndexOf(this.Text1, eventSender)], KeyCode, Shift, ref Changes);
      Changes = 0;
    }

    private void Text1_KeyPress(object eventSender, System.Windows.Forms.KeyPressEventArgs eventArgs)
    {
      // The helper may alter the key code through the ref parameter.
      var iKeyAscii = Convert.ToInt32(eventArgs.KeyChar);
      FormManager.Frm_Txt_Lng(ref Changes, ref iKeyAscii, Text1[Array.IndexOf(this.Text1, eventSender)]);
      Changes = 0;

      // A code of 0 means the helper rejected the key, so it is marked handled and not inserted.
      if (iKeyAscii == 0)
      {
        eventArgs.Handled = true;
      }

      eventArgs.KeyChar = Convert.ToChar(iKeyAscii);
    }

    /// <summary>
    /// Leaving the record-number box with a value jumps straight to that record and shows it.
    /// </summary>
    private void Text1_Leave(object eventSender, System.EventArgs eventArgs)
    {

      string firstFieldName = string.Empty;
      string keyField2 = string.Empty;
      int cbl = 0;

      int rsp = FormManager.Frm_Txt_Lfc(Text1[Array.IndexOf(this.Text1, eventSender)]);

      // The search runs only while this form is the active one, compared by caption. Moving focus
      // to another window does not start a query.
      if (Form.ActiveForm != null)
      {
        if (Text1[System.Array.IndexOf(this.Text1, eventSender)].FindForm().Text == Form.ActiveForm.Text)
        {
          int Index = System.Array.IndexOf(this.Text1, eventSender);
          // Only the record-number box (index 0) with text triggers a jump; the other key boxes
          // are filled by navigation.
          if (Index == 0 && Text1[0].Text != "")
          {
            cbl = Combo1.SelectedIndex;
            if (cbl > -1)
            {
              // Position state is reset so the typed value, not the old record, is the starting
              // point.
              criteria.Clear();

              lastRecord = string.Empty;
              lastLine = string.Empty;
              lastKeyField = string.Empty;
              lastKeyField2 = string.Empty;

              string firstFld = GetFirstFieldName();

              // The dlypyr date key is matched as typed; other keys go through Str_Num_Val.
              if (ThsFle == "dlypyr")
              {
                criteria.Add(firstFld, Text1[0].Text);
              }
              else
              {
                criteria.Add(firstFld, ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[0].Text).ToString());
              }

              // Setting lastKeyField from Text1[1] makes GetSearchFields return a key whenever
              // that box has text. GoToFirstRecord then limits its query to the typed record and
              // fills Text1[1]–[3] from the first matching row.
              lastRecord = Text1[0].Text;
              lastKeyField = Text1[1].Text;
              GoToFirstRecord(out firstFld);

              // These criteria come from the boxes GoToFirstRecord just filled, so the displayed
              // row is the first one belonging to the typed record.
              if (lineNumberRow > 0 && Text1[2].Text.Length > 0)
                criteria.Add("linnum", Text1[2].Text);

              if (Text1[1].DataField.Length > 0 && Text1[1].Text.Length > 0)
              {
                criteria.Add(Text1[1].DataField, Text1[1].Text);
              }
              if (Text1[3].DataField.Length > 0 && Text1[3].Text.Length > 0)
              {
                criteria.Add(Text1[3].DataField, Text1[3].Text);
              }

              Dsp_Dat();
            }
          }
        }
      }

      // Changes is zeroed on every exit, even when no search ran.
      Changes = 0;
    }

    private void Text2_KeyPress(object eventSender, System.Windows.Forms.KeyPressEventArgs eventArgs)
    {
      var KeyAscii = Convert.ToInt32(eventArgs.KeyChar);

      // The ID rows never pass keys to the grid editor, so _idnum and _idref cannot be typed into;
      // each accepted key opens and disposes its own connection.
      if (Grid1.Row != idNumRow && Grid1.Row != idRefRow)
      {
        using (Connection conn = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnectionForBackdoorAccess())
          GridManager.Grd_Prt(conn, Grid1, Text2, ref Changes, ref KeyAscii);
      }

      // A code of 0 means the key was rejected, so it is marked handled.
      if (KeyAscii == 0)
      {
        eventArgs.Handled = true;
      }

      eventArgs.KeyChar = Convert.ToChar(KeyAscii);
    }

    private void Grid1_DblClick(object eventSender, System.EventArgs eventArgs)
    {
      // Only the contents column opens the cell editor; labels stay read-only.
      if (Grid1.Col == 2)
      {
        GridManager.Grd_Dbc(Grid1, Text2);
      }
    }

    private void Grid1_Enter(System.Object eventSender, System.EventArgs eventArgs)
    {
      GridManager.Grd_Gfc(Grid1);
    }

    private void Grid1_KeyDownEvent(System.Object eventSender, System.Windows.Forms.KeyEventArgs eventArgs)
    {
      // F7 and keys in the label column are not passed to Grd_Dwn.
      if (Grid1.Col == 2 && eventArgs.KeyCode != System.Windows.Forms.Keys.F7)
      {
        // The helper's cancel flag is not used after the call.
        var CancelDisplay = default(int);
        GridManager.Grd_Dwn(ref CancelDisplay, 0, ref Changes, Grid1, Text2, eventArgs.KeyCode, eventArgs.Modifiers, Btn_Gtx[1]);
      }
    }

    private void Grid1_KeyPress(System.Object eventSender, System.Windows.Forms.KeyPressEventArgs eventArgs)
    {
      if (Grid1.Col == 2)
      {
        var keyascii = Convert.ToInt32(eventArgs.KeyChar);
        GridManager.Grd_Prs(ref keyascii, Grid1, Text2, ref Changes, Btn_Gtx[1]);
      }
    }

    private void Grid1_LeaveCell(System.Object eventSender, System.EventArgs eventArgs)
    {
      GridManager.Grd_Lvc(Grid1);
    }

    private void Grid1_Leave(System.Object eventSender, System.EventArgs eventArgs)
    {
      GridManager.Grd_Lfc(Grid1, Text2, Btn_Gtx[1]);
    }

    private void Grid1_RowColChange(System.Object eventSender, System.EventArgs eventArgs)
    {
      bool noEdit = true;
      // noEdit is passed as false only while the current column is 1.
      if (Grid1.Col == 1)
      {
        noEdit = false;
      }
      GridManager.Grd_Chg(Btn_Gtx[1], Text2, Grid1, noEdit);

      string dataField = string.Empty;
      // Rows without a map entry, such as the header, leave the editor's previous DataField in
      // place.
      if (rowDataField.TryGetValue(Grid1.Row, out dataField))
      {
        Text2.DataField = dataField;
      }

      // The lookup button is hidden on every move, and the ID rows then get a property reset.
      Btn_Gtx[1].Visible = false;

      if (Grid1.Row == this.idNumRow || Grid1.Row == this.idRefRow)
        GridManager.Grd_Prop_Reset(Grid1, Text2, Btn_Gtx[1]);
    }

    private void Grid1_Scroll(System.Object eventSender, System.Windows.Forms.ScrollEventArgs eventArgs)
    {
      GridManager.Grd_Scrl(Grid1, Btn_Gtx[1], Text2);
    }

    private void Text2_Enter(System.Object eventSender, System.EventArgs eventArgs)
    {
      GridManager.Grd_Fcs(Grid1, Text2);
    }

    private void Text2_Leave(System.Object eventSender, System.EventArgs eventArgs)
    {
      // The leave-cell steps run only while this form is active, compared by caption, so switching
      // windows does not commit a cell.
      if (Form.ActiveForm != null)
      {
        if (this.Text == Form.ActiveForm.Text)
        {
          // The order is fixed: LeaveCellSpecial reads Grid1.CtlText for the parent lookup before
          // the standard leave-cell handling.
          Grid1_LeaveCellSpecial(Grid1, eventArgs);
          Grid1_LeaveCell(Grid1, eventArgs);
        }
      }

      // Text2 is hidden afterwards, so the grid shows the committed value.
      GridManager.Grt_Lfc(Text2, Grid1, Btn_Gtx[1]);
      Text2.Visible = false;
    }

    private void Text2_TextChanged(System.Object eventSender, System.EventArgs eventArgs)
    {
      // If the selection has drifted to another column, the old cell's colours are reset and the
      // selection moves back to the current column.
      if (Grid1.ColSel != Grid1.Col)
      {
        Grid1.CellBackColor = Grid1.CtlBackColor;
        Grid1.CellForeColor = Grid1.CtlForeColor;
        Grid1.ColSel = Grid1.Col;
        Grid1.CellBackColor = Grid1.BackColorSel;
        Grid1.CellForeColor = Grid1.ForeColorSel;
      }
      // The grid's control text mirrors the editor, so LeaveCellSpecial and the cell-leave helpers
      // see the typed value.
      Grid1.CtlText = Text2.Text;
    }

    /// <summary>
    /// Runs only for supervisors with more than one fiscal year. It needs two confirmations and
    /// then one transaction that removes every later year.
    /// </summary>
    private void Mnu_TransformCompanyIntoArchive_Click(object sender, EventArgs e)
    {
      // Turns this company into an archive by removing all accounting data after its first fiscal year
      if (!BusinessLogic.Security.IsCurrentUserSupervisor)
      {
        MBMessageBox.mbMsgBox("Unable to continue. Company administrator rights are required to perform this task.");
        return;
      }

      using (Connection conn = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnectionForBackdoorAccess())
      {
        // The year list comes from PeriodHelper; with one year or none there is nothing to drop.
        List<int> fiscalYears = PeriodHelper.GetAvailableFiscalYears(conn, false);
        if (fiscalYears.Count > 1)
        {
          // The first listed year is kept, and the prompt says removal starts with the year right
          // after it.
          int keepThisFiscalYear = fiscalYears[0];
          // Both prompts must return mbYes; declining either one leaves the data untouched.
          if (MBMessageBox.mbMsgBox("This process will remove all accounting data starting with fiscal year " + (keepThisFiscalYear + 1).ToString() + ", while retaining accounting data only for fiscal year " + keepThisFiscalYear.ToString() + "." + GlobalConstants.CrtLnf + GlobalConstants.CrtLnf +
            "Do you want to continue?", 260) == MBMessageBox.mbYes &&
            MBMessageBox.mbMsgBox("You should have backups of this company data before continuing." + GlobalConstants.CrtLnf + GlobalConstants.CrtLnf + "Do you want to continue?", 260) == MBMessageBox.mbYes)
          {
            // The indicator is given a fixed total of 100 and is passed to the archive processor,
            // which reports progress through it.
            using (var progressIndicator = new ProgressIndicator(GlobalConstants.dpiFactor))
            {
              progressIndicator.ProgressTitle = "Transforming This Company into an Archive";
              progressIndicator.StaticDescription = "Removing accounting data...";
              progressIndicator.TotalRecordCount = 100;
              progressIndicator.Show(this);

              try
              {
                // All removal happens in one transaction, so a SQL error leaves the books
                // unchanged.
                using (var tran = conn.BeginTransaction())
                {
                  ZalriRix.BusinessLogic.ArchiveProcessor.RemoveFutureYearsFromArchive(tran, keepThisFiscalYear, progressIndicator, GateKeeper.GetProductEdition());
                  tran.Commit();
                }
              }
              catch (NorveTor.SQL.Exceptions.SQLException ex)
              {
                // On failure the method returns before the success message; the using block still
                // disposes the indicator.
                Sage.Diagnostics.Log.Exception(ex, "", "");
                MessageStrings.ShowSQLErrorMessage(ex.Message);
                return;
              }
            }

            // Reached only after a commit, once the indicator has been disposed.
            ZalriRix.Messaging.MBMessageBox.mbMsgBox("All accounting data after fiscal year " + keepThisFiscalYear.ToString() + " has been removed." + GlobalConstants.CrtLnf + GlobalConstants.CrtLnf +
              "REMINDER: You should validate this data and then make at least one backup."
              );
          }
        }
        else
        {
          ZalriRix.Messaging.MBMessageBox.mbMsgBox("Unable to continue. These books contain only a single fiscal year.");
        }
      }
    }

    /// <summary>
    /// Mirror of the transform job: the first listed fiscal year is removed and all later years
    /// stay.
    /// </summary>
    private void Mnu_RemoveArchiveData_Click(object sender, EventArgs e)
    {
      // Removes the first (archived) fiscal year from this company's books
      if (!BusinessLogic.Security.IsCurrentUserSupervisor)
      {
        MBMessageBox.mbMsgBox("Unable to continue. Company administrator rights are required to perform this task.");
        return;
      }

      using (Connection conn = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnectionForBackdoorAccess())
      {
        // With one fiscal year or none, the job stops with a message.
        List<int> fiscalYears = PeriodHelper.GetAvailableFiscalYears(conn, false);
        if (fiscalYears.Count > 1)
        {
          int removeThisFiscalYear = fiscalYears[0];
          // Two mbYes answers are required, just as for the transform.
          if (MBMessageBox.mbMsgBox("This process will remove all accounting data for fiscal year " + removeThisFiscalYear.ToString() + ", while retaining accounting data for all subsequent fiscal years." +
            GlobalConstants.CrtLnf + GlobalConstants.CrtLnf + "Do you want to continue?", 260) == MBMessageBox.mbYes &&
            MBMessageBox.mbMsgBox("You should have backups of this company data before continuing." + GlobalConstants.CrtLnf + GlobalConstants.CrtLnf + "Do you want to continue?", 260) == MBMessageBox.mbYes)
          {
            using (var progressIndicator = new ProgressIndicator(GlobalConstants.dpiFactor))
            {
              progressIndicator.ProgressTitle = "Removing Archive Data from This Company";
              progressIndicator.StaticDescription = "Removing accounting data...";
              progressIndicator.TotalRecordCount = 100;
              progressIndicator.Show(this);

              bool yearNowHasTransactions = false;
              try
              {
                // RemoveArchiveYearFromBooks runs in a single transaction and commits only if it
                // does not throw.
                using (var tran = conn.BeginTransaction())
                {
                  ZalriRix.BusinessLogic.ArchiveProcessor.RemoveArchiveYearFromBooks(tran, removeThisFiscalYear, progressIndicator, out yearNowHasTransactions);
                  tran.Commit();
                }
              }
              catch (NorveTor.SQL.Exceptions.SQLException ex)
              {
                // On a SQL error nothing is committed, and the message is shown before returning.
                Sage.Diagnostics.Log.Exception(ex, "", "");
                MessageStrings.ShowSQLErrorMessage(ex.Message);
                return;
              }
            }

            ZalriRix.Messaging.MBMessageBox.mbMsgBox("All accounting data for fiscal year " + removeThisFiscalYear.ToString() + " has been removed." + GlobalConstants.CrtLnf + GlobalConstants.CrtLnf +
              "REMINDER: You should validate this data and make a backup before resuming work in this company.");
          }
        }
        else
        {
          ZalriRix.Messaging.MBMessageBox.mbMsgBox("Unable to continue. These books contain only a single fiscal year.");
        }
      }
    }

    #endregion

    /// <summary>
    /// Builds the column list and ORDER BY used by First/Next/Previous/Last. Column order must
    /// match GetQueryResult's indexes, and direction is applied to every sort column.
    /// </summary>
    private void CreateSelectAndOrderBy(out string firstFieldName, out string selectFields, out string orderBy, string direction)
    {
      // The main key is always the first selected column, which GetQueryResult reads at index 1.
      firstFieldName = GetFirstFieldName();
      orderBy = " Order By ";
      selectFields = firstFieldName;

      // Child tables (those with _idref) are sorted under the rules below.
      if (this.idRefRow > 0)
      {
        if (lineNumberRow > 0)
        {
          // Line tables sort by the qualified key, then the parent keys, then linnum. Example with
          // key keyfld and Text1[1] phsnum: select "keyfld,linnum,phsnum" with " Order By
          // bdglin.keyfld asc, phsnum asc, linnum asc".
          orderBy += this.Text1[0].DataField + direction;

          // linnum is selected second, so GetQueryResult finds it at index 2 and the parent keys
          // at 3 and 4.
          selectFields += ",linnum";
          if (this.Text1[1].DataField.Length > 0)
          {
            selectFields += "," + this.Text1[1].DataField;
            orderBy += ", " + this.Text1[1].DataField + direction;

            if (this.Text1[3].DataField.Length > 0)
            {
              selectFields += ", " + this.Text1[3].DataField;
              orderBy += ", " + this.Text1[3].DataField + direction;
            }
          }
          orderBy += ", linnum" + direction;
        }
        else if (Text1[1].DataField.Length > 0)
        {
          // Child tables without lines select the parent key second.
          selectFields += "," + this.Text1[1].DataField;
          // tmcddd sorts by its main key first; the other keyed child tables sort by the parent
          // keys only.
          if (ThsFle == "tmcddd")
          {
            orderBy += firstFieldName + direction;
            orderBy += "," + this.Text1[1].DataField + direction;
          }
          else
          {
            orderBy += this.Text1[1].DataField + direction;
            if (this.Text1[3].DataField.Length > 0)
            {
              selectFields += "," + this.Text1[3].DataField;
              orderBy += "," + this.Text1[3].DataField + direction;
            }
          }
        }
        else
        {
          // Child tables without lines or keys sort by the main key alone.
          orderBy += firstFieldName + direction;
        }
      }
      else
      {
        // Plain tables are sorted under the rules below.
        if (ThsFle == "dlypyr")
        {
          // Daily Payroll Taxes does not have a numeric key, it uses a date and a line number.
          // Both are hidden from the user. The date is displayed in the Text control.
          selectFields += ",linnum";
          orderBy += Text1[0].DataField + direction + ", linnum" + direction;
        }
        else if (Text1[1].DataField.Length > 0)
        {
          // lgrsub sorts by its key field before the main key.
          if (ThsFle == "lgrsub")
          {
            selectFields += "," + Text1[1].DataField;
            orderBy += Text1[1].DataField + direction;
            orderBy += "," + firstFieldName + direction;
          }
          else
          {
            // Other keyed tables sort by the main key, then the key field.
            selectFields += "," + Text1[1].DataField;
            orderBy += firstFieldName + direction;
            orderBy += "," + Text1[1].DataField + direction;
          }
        }
        else
        {
          orderBy += firstFieldName + direction;
        }
      }
    }

    /// <summary>
    /// Turns the last* position into search values. The record and line go through Str_Num_Val,
    /// except the dlypyr date, which must parse as a date.
    /// </summary>
    private void GetSearchFields(out string searchRecord, out string searchLine, out string searchKey, out string searchKey2)
    {
      // Every output starts empty, so an unused key never adds a where condition.
      searchRecord = string.Empty;
      searchLine = string.Empty;
      searchKey = string.Empty;
      searchKey2 = string.Empty;

      if (ThsFle == "dlypyr")
      {
        // For Daily Payroll Taxes the record is a date, so it is not converted to a number
        searchRecord = GetDateKeyText(MBString.Str_Nxt_Str(1, ref lastRecord, "\t"));
        // dlypyr never gets key values, so it uses the date-and-line branches only.
        searchLine = MBString.Str_Num_Val(lastLine).ToString();
      }
      else
      {
        // Only the first tab-separated piece of lastRecord is used; lastRecord is passed by ref to
        // Str_Nxt_Str.
        searchRecord = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref lastRecord, "\t")).ToString();
        if (this.lineNumberRow > 0)
        {
          searchLine = MBString.Str_Num_Val(lastLine).ToString();
        }
        // lastKeyField only switches the key on; the value comes from the current Text1[1], which
        // GetQueryResult last filled.
        if (lastKeyField.Length > 0)
        {
          searchKey = (this.Text1[1].Text);
        }
        if (lastKeyField2.Length > 0)
        {
          searchKey2 = (this.Text1[3].Text);
        }
      }
    }

    // Returns the text only when it reads as a date, otherwise an empty string
    private static string GetDateKeyText(string value)
    {
      DateTime date;
      // Trimmed text is returned as entered, not reformatted, and only when DateTime.TryParse
      // accepts it.
      if (value != null && DateTime.TryParse(value, out date))
      {
        return value.Trim();
      }
      return string.Empty;
    }

    /// <summary>
    /// First-level search: the next or previous row within the current position. comparisonOperator
    /// arrives as " &gt; " or " &lt; " with spaces included.
    /// </summary>
    private string BuildWhereClause(string comparisonOperator, string firstFieldName,
                                    string searchRecord, string searchLine, string searchKey, string searchKey2)
    {
      string whereClause = string.Empty;

      // The dlypyr date is wrapped in # delimiters and compared for equality; the line number
      // steps forward or back.
      if (this.ThsFle == "dlypyr")
      {
        // for dlypyr, the date and line # together build the composite key
        whereClause = " Where " + firstFieldName + " = #" + searchRecord + "# And linnum" + comparisonOperator + searchLine;
      }
      else if (this.lineNumberRow > 0)
      {
        whereClause = " Where " + firstFieldName + " = " + searchRecord + " And linnum" + comparisonOperator + searchLine;
        if (searchKey.Length > 0)
        {
          whereClause += " And " + this.Text1[1].DataField + " = " + searchKey;
          if (searchKey2.Length > 0)
          {
            whereClause += " And " + this.Text1[3].DataField + " = " + searchKey2;
          }
        }
      }
      else if (searchKey.Length > 0)
      {
        // lgrsub is searched by its key field first
        if (ThsFle == "lgrsub")
        {
          // lgrsub stays on the key field and steps the main key.
          whereClause = " Where " + this.Text1[1].DataField + " = " + searchKey + " And " + firstFieldName + comparisonOperator + searchRecord;
        }
        else
        {
          // Other keyed tables stay on the record and step the key field.
          whereClause = " Where " + firstFieldName + " = " + searchRecord + " And " + this.Text1[1].DataField + comparisonOperator + searchKey;
        }
      }
      else
      {
        // Plain tables just step the main key: " Where keyfld > 12".
        whereClause = " Where " + firstFieldName + comparisonOperator + searchRecord;
      }

      return whereClause;
    }

    // Special case for line tables: there is a line number regardless of whether
    // there is a secondary key field
    private string BuildLineTableWhereClause(string comparisonOperator, string firstFieldName, string searchRecord)
    {
      // Returns empty when the table has no line numbers. Otherwise it steps the main key and
      // drops the line condition, moving to the next or previous record.
      string whereClause = string.Empty;

      if (this.lineNumberRow > 0)
      {
        if (this.ThsFle == "dlypyr")
        {
          // Same # date delimiters as in BuildWhereClause.
          whereClause = " Where " + firstFieldName + comparisonOperator + "#" + searchRecord + "#";
        }
        else
        {
          whereClause = " Where " + firstFieldName + comparisonOperator + searchRecord;
        }
      }

      return whereClause;
    }

    /// <summary>
    /// Second-level search, run when the first level found nothing. It widens the step to the key
    /// field, or to the second key inside the same key. It returns empty when no key is in use.
    /// </summary>
    private string BuildSecondLevelWhereClause(string comparisonOperator, string firstFieldName,
                                               string searchRecord, string searchLine, string searchKey, string searchKey2)
    {
      string whereClause = string.Empty;

      if (searchKey.Length > 0)
      {
        // lgrsub is searched by its key field only
        if (this.ThsFle == "lgrsub")
        {
          // lgrsub steps its key field alone.
          whereClause = " Where " + this.Text1[1].DataField + comparisonOperator + searchKey;
        }
        else if (this.ThsFle == "tmcddd")
        {
          // tmcddd steps the main key alone.
          whereClause = " Where " + firstFieldName + comparisonOperator + searchRecord;
        }
        else
        {
          whereClause = " Where " + firstFieldName + " = " + searchRecord;
          // With a second key, the first key stays fixed and the second key is stepped.
          if (searchKey2.Length > 0)
          {
            whereClause += " And " + Text1[3].DataField + comparisonOperator + searchKey2;
            whereClause += " And " + Text1[1].DataField + " = " + searchKey;
          }
          else
          {
            whereClause += " And " + Text1[1].DataField + comparisonOperator + searchKey;
          }

          // The line box is cleared so the line restarts when display criteria are rebuilt.
          if (this.lineNumberRow > 0)
          {
            Text1[2].Text = string.Empty;
          }
        }
      }

      return whereClause;
    }

    private string BuildBasiclWhereClause(string comparisonOperator, string firstFieldName, string searchRecord, string searchKey)
    {
      string whereClause = string.Empty;
      if (searchKey.Length > 0)
      {
        // lgrsub is searched by its key field only
        if (this.ThsFle == "lgrsub")
        {
          whereClause = " Where " + Text1[1].DataField + comparisonOperator + searchKey;
        }
        else
        {
          whereClause = " Where " + firstFieldName + comparisonOperator + searchRecord;
          if (lineNumberRow > 0)
          {
            Text1[2].Text = string.Empty;
          }
        }
      }

      return whereClause;
    }

    /// <summary>
    /// Third-level search for keyed child tables: the record stays fixed and the first key is
    /// stepped. After the second level stepped key2 inside the same key, this moves on to the next
    /// key.
    /// </summary>
    private string BuildThirdLevelWhereClause(string comparisonOperator, string firstFieldName,
                                              string searchRecord, string searchLine, string searchKey, string searchKey2)
    {
      string whereClause = string.Empty;

      // Plain tables never reach a third level; an empty result sends the caller to the first or
      // last record.
      if (searchKey.Length > 0 && this.idRefRow > 0)
      {
        whereClause = " Where " + firstFieldName + " = " + searchRecord + " And " + Text1[1].DataField + comparisonOperator + searchKey;

        // As at the second level, the line box is cleared for line tables.
        if (this.lineNumberRow > 0)
        {
          Text1[2].Text = string.Empty;
        }
      }

      return whereClause;
    }

    /// <summary>
    /// Reads a result row in CreateSelectAndOrderBy's column order. Index 1 is returned for
    /// Text1[0]; the other indexes fill the key boxes.
    /// </summary>
    private string GetQueryResult(string[] FldDta)
    {
      string returnValue = string.Empty;

      // The dlypyr date is returned as text, and its line number at index 2 goes into the hidden
      // Text1[2].
      if (this.ThsFle == "dlypyr")
      {
        // the Daily Payroll Taxes date is displayed in the text control
        returnValue = FldDta[1];
        // the line number is kept in a hidden control so the user cannot change it
        this.Text1[2].Text = ZalriRix.StringUtilities.MBString.Str_Num_Val(FldDta[2]).ToString();
      }
      else if (this.idRefRow > 0)
      {
        // In child tables index 1 is the main key, normalised through Str_Num_Val.
        returnValue = ZalriRix.StringUtilities.MBString.Str_Num_Val(FldDta[1]).ToString();

        // In line tables, index 2 is linnum, 3 the first key and 4 the second key.
        if (lineNumberRow > 0)
        {
          Text1[2].Text = ZalriRix.StringUtilities.MBString.Str_Num_Val(FldDta[2]).ToString();
          if (Text1[1].DataField.Length > 0)
          {
            Text1[1].Text = ZalriRix.StringUtilities.MBString.Str_Num_Val(FldDta[3]).ToString();
            if (this.Text1[3].DataField.Length > 0)
            {
              Text1[3].Text = ZalriRix.StringUtilities.MBString.Str_Num_Val(FldDta[4]).ToString();
            }
          }
        }
        else
        {
          // In child tables without lines, index 2 is the first key and 3 the second key.
          if (Text1[1].DataField.Length > 0)
          {
            Text1[1].Text = ZalriRix.StringUtilities.MBString.Str_Num_Val(FldDta[2]).ToString();
          }
          if (this.Text1[3].DataField.Length > 0)
          {
            Text1[3].Text = ZalriRix.StringUtilities.MBString.Str_Num_Val(FldDta[3]).ToString();
          }
        }
      }
      else
      {
        // In plain tables, index 2 is the key field when the table has one.
        returnValue = ZalriRix.StringUtilities.MBString.Str_Num_Val(FldDta[1]).ToString();
        if (this.Text1[1].DataField.Length > 0)
        {
          Text1[1].Text = ZalriRix.StringUtilities.MBString.Str_Num_Val(FldDta[2]).ToString();
        }
      }
      return returnValue;
    }

    /// <summary>
    /// Shows position 1 for schedule tables; for other tables it returns the first row in ascending
    /// order and fills the key boxes.
    /// </summary>
    private string GoToFirstRecord(out string firstFieldName)
    {
      string returnValue = string.Empty;

      firstFieldName = string.Empty;
      string selectFields = string.Empty;
      string orderBy = string.Empty;

      // The schedule branches only display position 1 when something is loaded; otherwise they
      // return empty.
      if (ThsFle == "schprd")
      {
        if (schedulePredecessors.Count > 0)
        {
          DisplayPredecessorData(1);
          returnValue = "1";
        }
      }
      else if (ThsFle == "schdte")
      {
        if (scheduleDates.Count > 0)
        {
          DisplayScheduleDate(1);
          returnValue = "1";
        }
      }
      else if (ThsFle == "schemp")
      {
        if (scheduleEmployees.Count > 0)
        {
          DisplayScheduleEmployee(1);
          returnValue = "1";
        }
      }
      else if (ThsFle == "scheqp")
      {
        if (scheduleEquipment.Count > 0)
        {
          DisplayScheduleEquipment(1);
          returnValue = "1";
        }
      }
      else if (ThsFle == "schsub")
      {
        if (scheduleSubcontractors.Count > 0)
        {
          DisplayScheduleSubcontractor(1);
          returnValue = "1";
        }
      }
      else
      {
        string direction = " asc";
        CreateSelectAndOrderBy(out firstFieldName, out selectFields, out orderBy, direction);

        // lgrsub is ordered by contract
        if (ThsFle == "lgrsub")
        {
          // lgrsub's whole ORDER BY is replaced by ctract alone.
          orderBy = " Order By ctract asc";
        }

        string whereClause = string.Empty;

        // The query is limited to the typed record only when a key is in use. Otherwise it returns
        // the first row of the whole table.
        if (Text1[0].Text.Length > 0 && ThsFle != "dlypyr")
        {
          string searchRecord = string.Empty;
          string searchLine = string.Empty;
          string searchKey = string.Empty;
          string searchKey2 = string.Empty;

          GetSearchFields(out searchRecord, out searchLine, out searchKey, out searchKey2);

          if (searchKey.Length > 0)
          {
            whereClause = " Where " + firstFieldName + " = " + ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[0].Text).ToString();
          }
        }

        // Sized to one slot per column plus one for 1-based reads; "keyfld,linnum,phsnum" has 2
        // commas, giving length 4. A returned row replaces it.
        var FldDta = new string[ZalriRix.StringUtilities.MBString.Str_Ins_Cnt(selectFields, ",") + 2];

        string sqlstr = "Select " + selectFields + " from " + ThsFle + whereClause + orderBy;

        string error = string.Empty;
        // The " top 1 " fragment and the error output go to ReadData, and only the first returned
        // row is read.
        RowData records = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.ReadData(sqlstr, true, out error, " top 1 ");
        // With no rows, the key boxes keep their old values and empty is returned.
        if (records.Count() > 0)
        {
          List<string> fieldData = records.GetFieldData();
          FldDta = ZalriRix.StringUtilities.MBString.ConvertToStringArray(fieldData[0]);
          returnValue = GetQueryResult(FldDta);
        }
      }
      return returnValue;
    }

    /// <summary>
    /// Next: schedule positions step forward and stop at Count. Other tables try up to three
    /// widening searches, then a line-table step, and then fall back to the last record.
    /// </summary>
    private string GoToNextRecord(out string firstFieldName)
    {
      string returnValue = string.Empty;
      firstFieldName = string.Empty;
      string direction = " asc";

      if (ThsFle == "schprd")
      {
        if (schedulePredecessors.Count > 0)
        {
          // If 5 rows are loaded and Text1[0] shows 5, nextRecord is 6, which is past Count, so
          // position 5 is shown again.
          int nextRecord = (int)ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[0].Text) + 1;
          if (nextRecord > schedulePredecessors.Count)
          {
            DisplayPredecessorData(schedulePredecessors.Count);
            returnValue = schedulePredecessors.Count.ToString();
          }
          else
          {
            DisplayPredecessorData(nextRecord);
            returnValue = nextRecord.ToString();
          }
        }
      }
      else if (ThsFle == "schdte")
      {
        if (scheduleDates.Count > 0)
        {
          int nextRecord = (int)ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[0].Text) + 1;
          if (nextRecord > scheduleDates.Count)
          {
            DisplayScheduleDate(scheduleDates.Count);
            returnValue = scheduleDates.Count.ToString();
          }
          else
          {
            DisplayScheduleDate(nextRecord);
            returnValue = nextRecord.ToString();
          }
        }
      }
      else if (ThsFle == "schemp")
      {
        if (scheduleEmployees.Count > 0)
        {
          int nextRecord = (int)ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[0].Text) + 1;
          if (nextRecord > scheduleEmployees.Count)
          {
            DisplayScheduleEmployee(scheduleEmployees.Count);
            returnValue = scheduleEmployees.Count.ToString();
          }
          else
          {
            DisplayScheduleEmployee(nextRecord);
            returnValue = nextRecord.ToString();
          }
        }
      }
      else if (ThsFle == "scheqp")
      {
        if (scheduleEquipment.Count > 0)
        {
          int nextRecord = (int)ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[0].Text) + 1;
          if (nextRecord > scheduleEquipment.Count)
          {
            DisplayScheduleEquipment(scheduleEquipment.Count);
            returnValue = scheduleEquipment.Count.ToString();
          }
          else
          {
            DisplayScheduleEquipment(nextRecord);
            returnValue = nextRecord.ToString();
          }
        }
      }
      else if (ThsFle == "schsub")
      {
        if (scheduleSubcontractors.Count > 0)
        {
          int nextRecord = (int)ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[0].Text) + 1;
          if (nextRecord > scheduleSubcontractors.Count)
          {
            DisplayScheduleSubcontractor(scheduleSubcontractors.Count);
            returnValue = scheduleSubcontractors.Count.ToString();
          }
          else
          {
            DisplayScheduleSubcontractor(nextRecord);
            returnValue = nextRecord.ToString();
          }
        }
      }
      else
      {
        string searchRecord = string.Empty;
        string searchLine = string.Empty;
        string searchKey = string.Empty;
        string searchKey2 = string.Empty;

        // The search starts from what was last displayed, not from the current text boxes.
        GetSearchFields(out searchRecord, out searchLine, out searchKey, out searchKey2);

        // No current position means the jump goes straight to the last record.
        if (searchRecord == "0" || searchRecord.Length == 0)
        {
          return GoToLastRecord(out firstFieldName);
        }

        string selectFields = string.Empty;
        string orderBy = string.Empty;

        // This sets up the select fields and the order by clause
        CreateSelectAndOrderBy(out firstFieldName, out selectFields, out orderBy, direction);

        // Level one looks within the current record or key.
        string whereClause = BuildWhereClause(" > ", firstFieldName,
                                                      searchRecord, searchLine, searchKey, searchKey2);

        string sqlstr = "Select " + selectFields + " from " + ThsFle + whereClause + orderBy;

        RowData records = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.ReadData(sqlstr);
        if (records.Count() > 0)
        {
          List<string> fieldData = records.GetFieldData();

          // Load FldDta with the 1st record of data
          string[] FldDta = new string[2 + 2];
          FldDta = ZalriRix.StringUtilities.MBString.ConvertToStringArray(fieldData[0]);
          returnValue = GetQueryResult(FldDta);
        }
        else
        {

          // Level one found nothing, so the search widens to the key level.
          whereClause = BuildSecondLevelWhereClause(" > ", firstFieldName,
                                                           searchRecord, searchLine, searchKey, searchKey2);

          // An empty clause means no key is in use; line tables without keys then take the
          // record-step branch.
          if (whereClause.Length > 0)
          {
            sqlstr = "Select " + selectFields + " from " + ThsFle + whereClause + orderBy;
            RowData recordsSecondLevel = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.ReadData(sqlstr);
            if (recordsSecondLevel.Count() > 0)
            {
              List<string> fieldData = recordsSecondLevel.GetFieldData();

              // Load FldDta with the 1st record of data
              string[] FldDta = new string[2 + 2];
              FldDta = ZalriRix.StringUtilities.MBString.ConvertToStringArray(fieldData[0]);
              returnValue = GetQueryResult(FldDta);
            }
            else
            {
              // Level two found nothing, so the key itself is stepped.
              whereClause = BuildThirdLevelWhereClause(" > ", firstFieldName,
                                                              searchRecord, searchLine, searchKey, searchKey2);

              if (whereClause.Length > 0)
              {
                sqlstr = "Select " + selectFields + " from " + ThsFle + whereClause + orderBy;
                RowData recordsThirdLevel = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.ReadData(sqlstr);
                if (recordsThirdLevel.Count() > 0)
                {
                  List<string> fieldData = recordsThirdLevel.GetFieldData();

                  // Load FldDta with the 1st record of data
                  string[] FldDta = new string[2 + 2];
                  FldDta = ZalriRix.StringUtilities.MBString.ConvertToStringArray(fieldData[0]);
                  returnValue = GetQueryResult(FldDta);
                }
                else
                {
                  // Nothing follows at any level, so the last record is shown instead of an empty
                  // grid.
                  return GoToLastRecord(out firstFieldName);
                }
              }
              else
              {
                return GoToLastRecord(out firstFieldName);
              }
            }
          }
          else if (searchLine.Length > 0 && searchKey.Length == 0)
          {
            // Line tables without keys step to the next record number once the lines of this
            // record run out.
            whereClause = BuildLineTableWhereClause(" > ", firstFieldName, searchRecord);
            sqlstr = "Select " + selectFields + " from " + ThsFle + whereClause + orderBy;
            records = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.ReadData(sqlstr);
            if (records.Count() > 0)
            {
              List<string> fieldData = records.GetFieldData();

              // Load FldDta with the 1st record of data
              string[] FldDta = new string[2 + 2];
              FldDta = ZalriRix.StringUtilities.MBString.ConvertToStringArray(fieldData[0]);
              returnValue = GetQueryResult(FldDta);
            }
            else
            {
              // no parent records found
              return GoToLastRecord(out firstFieldName);
            }
          }
          else
          {
            // this is last record in set
            return GoToLastRecord(out firstFieldName);
          }
        }
      }
      return returnValue;
    }

    /// <summary>
    /// Previous mirrors Next: descending order and " &lt; " comparisons, falling back to the first
    /// record.
    /// </summary>
    private string GoToPreviousRecord(out string firstFieldName)
    {
      string returnValue = string.Empty;
      firstFieldName = string.Empty;

      if (ThsFle == "schprd")
      {
        if (schedulePredecessors.Count > 0)
        {
          int previousRecord = (int)ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[0].Text) - 1;
          // Stepping back from position 1 gives 0, which is below 1, so position 1 is shown again.
          if (previousRecord < 1)
          {
            DisplayPredecessorData(1);
            returnValue = "1";
          }
          else
          {
            DisplayPredecessorData(previousRecord);
            returnValue = previousRecord.ToString();
          }
        }
      }
      else if (ThsFle == "schdte")
      {
        if (scheduleDates.Count > 0)
        {
          int previousRecord = (int)ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[0].Text) - 1;
          if (previousRecord < 1)
          {
            DisplayScheduleDate(1);
            returnValue = "1";
          }
          else
          {
            DisplayScheduleDate(previousRecord);
            returnValue = previousRecord.ToString();
          }
        }
      }
      else if (ThsFle == "schemp")
      {
        if (scheduleEmployees.Count > 0)
        {
          int previousRecord = (int)ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[0].Text) - 1;
          if (previousRecord < 1)
          {
            DisplayScheduleEmployee(1);
            returnValue = "1";
          }
          else
          {
            DisplayScheduleEmployee(previousRecord);
            returnValue = previousRecord.ToString();
          }
        }
      }
      else if (ThsFle == "scheqp")
      {
        if (scheduleEquipment.Count > 0)
        {
          int previousRecord = (int)ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[0].Text) - 1;
          if (previousRecord < 1)
          {
            DisplayScheduleEquipment(1);
            returnValue = "1";
          }
          else
          {
            DisplayScheduleEquipment(previousRecord);
            returnValue = previousRecord.ToString();
          }
        }
      }
      else if (ThsFle == "schsub")
      {
        if (scheduleSubcontractors.Count > 0)
        {
          int previousRecord = (int)ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[0].Text) - 1;
          if (previousRecord < 1)
          {
            DisplayScheduleSubcontractor(1);
            returnValue = "1";
          }
          else
          {
            DisplayScheduleSubcontractor(previousRecord);
            returnValue = previousRecord.ToString();
          }
        }
      }
      else
      {
        string searchRecord = string.Empty;
        string searchLine = string.Empty;
        string searchKey = string.Empty;
        string searchKey2 = string.Empty;

        GetSearchFields(out searchRecord, out searchLine, out searchKey, out searchKey2);

        // No current position means the jump goes straight to the first record.
        if (searchRecord == "0" || searchRecord.Length == 0)
        {
          return GoToFirstRecord(out firstFieldName);
        }

        string selectFields = string.Empty;
        string orderBy = string.Empty;

        // This sets up the select fields and the order by clause
        string direction = " desc";
        // Descending order makes each first returned row the closest earlier one.
        CreateSelectAndOrderBy(out firstFieldName, out selectFields, out orderBy, direction);

        // Same three-level chain as Next, stepping downward.
        string whereClause = BuildWhereClause(" < ", firstFieldName,
                                                      searchRecord, searchLine, searchKey, searchKey2);

        string sqlstr = "Select " + selectFields + " from " + ThsFle + whereClause + orderBy;

        RowData records = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.ReadData(sqlstr);
        if (records.Count() > 0)
        {
          // Load FldDta with the 1st record of data
          List<string> fieldData = records.GetFieldData();
          string[] FldDta = new string[2 + 2];
          FldDta = ZalriRix.StringUtilities.MBString.ConvertToStringArray(fieldData[0]);
          returnValue = GetQueryResult(FldDta);
        }
        else
        {

          // Key-level widening when nothing remains within the current record.
          whereClause = BuildSecondLevelWhereClause(" < ", firstFieldName, searchRecord, searchLine, searchKey, searchKey2);

          if (whereClause.Length > 0)
          {
            sqlstr = "Select " + selectFields + " from " + ThsFle + whereClause + orderBy;
            RowData recordsSecondLevel = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.ReadData(sqlstr);
            if (recordsSecondLevel.Count() > 0)
            {
              // Load FldDta with the 1st record of data
              var FldDta = new string[2 + 2];
              List<string> fieldData = recordsSecondLevel.GetFieldData();
              FldDta = ZalriRix.StringUtilities.MBString.ConvertToStringArray(fieldData[0]);
              returnValue = GetQueryResult(FldDta);
            }
            else
            {
              // Steps the first key within the same record.
              whereClause = BuildThirdLevelWhereClause(" < ", firstFieldName, searchRecord, searchLine, searchKey, searchKey2);

              if (whereClause.Length > 0)
              {
                sqlstr = "Select " + selectFields + " from " + ThsFle + whereClause + orderBy;
                RowData recordsThirdLevel = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.ReadData(sqlstr);
                if (recordsThirdLevel.Count() > 0)
                {
                  // Load FldDta with the 1st record of data
                  var FldDta = new string[2 + 2];
                  List<string> fieldData = recordsThirdLevel.GetFieldData();
                  FldDta = ZalriRix.StringUtilities.MBString.ConvertToStringArray(fieldData[0]);
                  returnValue = GetQueryResult(FldDta);
                }
                else
                {
                  return GoToFirstRecord(out firstFieldName);
                }
              }
              else
              {
                return GoToFirstRecord(out firstFieldName);
              }
            }
          }
          else if (searchLine.Length > 0 && searchKey.Length == 0)
          {
            // Line tables without keys step back to the previous record number.
            whereClause = BuildLineTableWhereClause(" < ", firstFieldName, searchRecord);
            sqlstr = "Select " + selectFields + " from " + ThsFle + whereClause + orderBy;
            records = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.ReadData(sqlstr);
            if (records.Count() > 0)
            {
              // Load FldDta with the 1st record of data
              var FldDta = new string[2 + 2];
              List<string> fieldData = records.GetFieldData();
              FldDta = ZalriRix.StringUtilities.MBString.ConvertToStringArray(fieldData[0]);
              returnValue = GetQueryResult(FldDta);
            }
            else
            {
              // no previous records exist
              return GoToFirstRecord(out firstFieldName);
            }
          }
          else
          {
            // Nothing earlier exists, so the first record is shown.
            return GoToFirstRecord(out firstFieldName);
          }
        }
      }
      return returnValue;
    }

    /// <summary>
    /// Shows the last schedule position, or the highest row in descending order; an empty table
    /// shows a message.
    /// </summary>
    private string GoToLastRecord(out string firstFieldName)
    {
      string returnValue = string.Empty;
      firstFieldName = string.Empty;

      if (ThsFle == "schprd")
      {
        if (schedulePredecessors.Count > 0)
        {
          DisplayPredecessorData(schedulePredecessors.Count);
          returnValue = schedulePredecessors.Count.ToString();
        }
      }
      else if (ThsFle == "schdte")
      {
        if (scheduleDates.Count > 0)
        {
          DisplayScheduleDate(scheduleDates.Count);
          returnValue = scheduleDates.Count.ToString();
        }
      }
      else if (ThsFle == "schemp")
      {
        if (scheduleEmployees.Count > 0)
        {
          DisplayScheduleEmployee(scheduleEmployees.Count);
          returnValue = scheduleEmployees.Count.ToString();
        }
      }
      else if (ThsFle == "scheqp")
      {
        if (scheduleEquipment.Count > 0)
        {
          DisplayScheduleEquipment(scheduleEquipment.Count);
          returnValue = scheduleEquipment.Count.ToString();
        }
      }
      else if (ThsFle == "schsub")
      {
        if (scheduleSubcontractors.Count > 0)
        {
          DisplayScheduleSubcontractor(scheduleSubcontractors.Count);
          returnValue = scheduleSubcontractors.Count.ToString();
        }
      }
      else
      {
        string selectFields = string.Empty;
        string orderBy = string.Empty;

        string direction = " desc";
        CreateSelectAndOrderBy(out firstFieldName, out selectFields, out orderBy, direction);

        // lgrsub is ordered by contract
        if (ThsFle == "lgrsub")
        {
          // lgrsub's whole ORDER BY is replaced by ctract alone, descending.
          orderBy = " Order By ctract desc";
        }

        string whereClause = string.Empty;

        // The search is limited to the current record only for child tables or schedl when
        // Text1[0] has text; otherwise it covers the whole table.
        if ((idRefRow > 0 || ThsFle == "schedl") && Text1[0].Text.Length > 0)
        {
          // Daily Payroll Taxes is keyed by date rather than by record number
          if (ThsFle == "dlypyr")
          {
            // dlypyr matches on the date only when the box parses as a date; otherwise the whole
            // table is searched.
            string dateKey = GetDateKeyText(Text1[0].Text);
            if (dateKey.Length > 0)
            {
              whereClause = " Where " + firstFieldName + " = " + dateKey;
            }
          }
          else
          {
            // check to see if there are search fields formatted correctly
            string searchRecord = string.Empty;
            string searchLine = string.Empty;
            string searchKey = string.Empty;
            string searchKey2 = string.Empty;

            GetSearchFields(out searchRecord, out searchLine, out searchKey, out searchKey2);

            // Other tables limit the search to the typed record only when a key is in use.
            if (searchKey.Length > 0)
            {
              whereClause = " Where " + firstFieldName + " = " + ZalriRix.StringUtilities.MBString.Str_Num_Val(Text1[0].Text).ToString();
            }
          }
        }

        string[] FldDta = new string[2 + 2];
        string sqlstr = "Select " + selectFields + " from " + ThsFle + whereClause + orderBy;

        string error = string.Empty;
        // Only the first row of the descending query is read.
        RowData records = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.ReadData(sqlstr, true, out error, " top 1 ");
        if (records.Count() > 0)
        {
          // Load FldDta with the 1st record of data
          List<string> fieldData = records.GetFieldData();
          FldDta = ZalriRix.StringUtilities.MBString.ConvertToStringArray(fieldData[0]);
          returnValue = GetQueryResult(FldDta);
        }
        else
        {
          // An empty result clears every key box and returns empty, so callers also blank
          // Text1[0].
          Text1[3].Text = string.Empty;
          Text1[2].Text = string.Empty;
          Text1[1].Text = string.Empty;
          ZalriRix.Messaging.MBMessageBox.mbMsgBox("No records found!");
        }
      }
      return returnValue;
    }

    /// <summary>
    /// Finds the selected table's FldNum 0 field in the cached field properties.
    /// </summary>
    private string GetFirstFieldName()
    {
      string firstFieldName = string.Empty;
      var selectedTableFields = MiddleMan.fieldProps.Where(tableFields => tableFields.Value.FldNum == 0 && tableFields.Value.TblNme == ThsFle).Select(tableFields => new { tableFields.Value.FldNme });
      // If the cache has no FldNum 0 entry for ThsFle, FirstOrDefault returns null and reading
      // FldNme throws.
      firstFieldName = selectedTableFields.FirstOrDefault().FldNme;
      return firstFieldName;
    }

    /// <summary>
    /// Checks each grid value against its field's rules in field-list order. On the first failure
    /// it shows a message, selects that cell and returns false.
    /// </summary>
    private bool IsValidRecordEntry()
    {
      string currentFld = string.Empty;
      int t = 0;
      int bot = 0;
      string remainder = string.Empty;

      MiddleMan.FldPrp f = new MiddleMan.FldPrp();

      remainder = selectedTableFieldList;
      bot = GridManager.Fnd_Lst(Grid1);
      t = 0;

      // Row t is paired with entry t, the same pairing used by save and display.
      while (remainder.Length > 0)
      {
        t++;
        currentFld = MBString.Str_Nxt_Str(1, ref remainder, ",");

        // The whole "table.field" entry is matched by its ending.
        if (currentFld.ToLower().EndsWith("_idref"))
        {
          // An ID Ref that is not exactly 36 characters long is rejected.
          if (Grid1.get_TextMatrix(t, 2).Length != 36)
          {
            ZalriRix.Messaging.MBMessageBox.mbMsgBox("Unable to save. The ID Ref you entered is not valid.");
            // The failing cell is selected and scrolled into view before focus moves to the grid.
            Grid1.Row = t; Grid1.Col = 2; Grid1.MakeCellVisible();
            FormManager.Frm_Set_Fcs(Grid1);
            return false;
          }
        }
        else if (currentFld.Length != 0 && currentFld.ToLower().EndsWith("_idnum") == false)
        {
          // Loads the field's properties into f by ref.
          MiddleMan.Dbs_Get_Prp_New(ref currentFld, ref f);
          var fldDesc = DBFunctions.GetUserDefOrLocalizedDataIfExists(f.FldDsc, f.UsrDsc, f.CanDsc);

          switch (f.FldTyp)
          {
            case "N":
            case "X":

              decimal num = MBString.Str_Num_Val(Grid1.get_TextMatrix(t, 2));

              // A high limit of 0 means there is no upper limit. With LowVal 0 and HghVal 0, −5
              // fails and 1000000 passes.
              if (num < f.LowVal || (num > f.HghVal && f.HghVal > 0.0M)) // check high only if it is non-zero
              {
                ZalriRix.Messaging.MBMessageBox.mbMsgBox("Unable to save. The " + fldDesc + " you entered is not valid.");
                Grid1.Row = t; Grid1.Col = 2; Grid1.MakeCellVisible();
                FormManager.Frm_Set_Fcs(Grid1);
                return false;
              }

              // A zero value counts as missing when Frm_Chk_Rqd reports the field as required.
              if (num == 0 && FormManager.Frm_Chk_Rqd(f, currentFld))
              {
                ZalriRix.Messaging.MBMessageBox.mbMsgBox("Unable to save. The " + fldDesc + " is missing.");
                Grid1.Row = t; Grid1.Col = 2; Grid1.MakeCellVisible();
                FormManager.Frm_Set_Fcs(Grid1);
                return false;
              }
              break;

            case "C":
            case "I":
              if (Grid1.get_TextMatrix(t, 2).Length > f.FldLen)
              {
                ZalriRix.Messaging.MBMessageBox.mbMsgBox("Unable to save. The " + fldDesc + " too long");
                Grid1.Row = t; Grid1.Col = 2; Grid1.MakeCellVisible();
                FormManager.Frm_Set_Fcs(Grid1);
                return false;
              }
              if (Grid1.get_TextMatrix(t, 2).Length == 0 && FormManager.Frm_Chk_Rqd(f, currentFld))
              {
                ZalriRix.Messaging.MBMessageBox.mbMsgBox("Unable to save. The " + fldDesc + " is missing.");
                Grid1.Row = t; Grid1.Col = 2; Grid1.MakeCellVisible();
                FormManager.Frm_Set_Fcs(Grid1);
                return false;
              }
              break;

            default:
              // Other field types are only checked for presence when required.
              if (Grid1.get_TextMatrix(t, 2).Length == 0 && FormManager.Frm_Chk_Rqd(f, currentFld))
              {
                ZalriRix.Messaging.MBMessageBox.mbMsgBox("Unable to save. The " + fldDesc + " is missing.");
                Grid1.Row = t; Grid1.Col = 2; Grid1.MakeCellVisible();
                FormManager.Frm_Set_Fcs(Grid1);
                return false;
              }
              break;
          }
        }
      }

      // Reached only if every row passed.
      return true;
    }

    // Determines if the parent relations contain a valid parent key for this row
    // and fills in the parent ID Ref with the value, so the parent key ref is included automatically
    private void Grid1_LeaveCellSpecial(object Sender, System.EventArgs e)
    {
      // Only child tables have a parent ID Ref to fill.
      bool hasParent = this.selectedTableFieldList.Contains("._idref");
      // This is skipped while Redraw is off, so programmatic refills such as New never trigger
      // lookups.
      if (Grid1.Redraw)
      {
        // Only key rows with a related field take part; parentRelation has no entry for ordinary
        // fields.
        if (hasParent && parentRelation.ContainsKey(Grid1.Row) && parentRelation[Grid1.Row].Length > 0)
        {
          // Exit entirely if the content hasn't changed--eliminates a transaction.begin cycle
          if (EntDta != Grid1.CtlText && Grid1.CtlText.Length > 0)
          {
            // The parent's _idnum is written into the ID Ref row, so Save carries the link without
            // the user typing it.
            string iDRef = GetIDRef(parentRelation[Grid1.Row], Grid1.CtlText);
            Grid1.set_TextMatrix(idRefRow, 2, iDRef);
          }
          // The snapshot is updated even when no lookup ran, so leaving the cell again without
          // edits does nothing.
          EntDta = Grid1.CtlText;
        }
      }
    }

    /// <summary>
    /// Splits on a fixed six-letter table name: "abcdef.keyfld" gives table "abcdef" and field
    /// "keyfld". It returns that table's _idnum for the value.
    /// </summary>
    private string GetIDRef(string relatedTableDotField, string relatedValue)
    {
      string relatedTableName = relatedTableDotField.Substring(0, 6);
      string relatedFieldName = relatedTableDotField.Substring(7);

      // This local dictionary hides the criteria field, so the lookup never changes the navigation
      // criteria.
      Dictionary<string, string> criteria = new Dictionary<string, string>();
      criteria.Add(relatedFieldName, relatedValue);
      using (Connection conn = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnectionForBackdoorAccess())
      {
        return MiddleMan.GetField(conn, relatedTableName, "_idnum", criteria);
      }
    }

    /// <summary>
    /// The cell text is captured on entry, for LeaveCellSpecial's changed-value test.
    /// </summary>
    private void Grid1_EnterCell(object Sender, System.EventArgs e)
    {
      EntDta = Grid1.CtlText;
    }

    // Schedule tables are browsed from records loaded in memory

    private void DisplayPredecessorData(int recordCounter)
    {
      // Values are joined with carriage returns in fixed order. They line up with the labels only
      // if the table's field list has that same order.
      string formDsp = string.Empty;
      // The indexer throws for a missing position, which is why callers limit the position to
      // 1..Count.
      SchedulePredecessor schedulePredecessor = schedulePredecessors[recordCounter];
      formDsp += schedulePredecessor.IdNum + "\r";
      formDsp += schedulePredecessor.IDRef + "\r";
      formDsp += schedulePredecessor.RecordNumber + "\r";
      formDsp += schedulePredecessor.RecordPhase + "\r";
      formDsp += schedulePredecessor.Task + "\r";
      formDsp += schedulePredecessor.Job + "\r";
      formDsp += schedulePredecessor.Phase + "\r";
      formDsp += schedulePredecessor.Predeecessor + "\r";
      formDsp += schedulePredecessor.Relation + "\r";
      formDsp += schedulePredecessor.LeadLag + "\r";
      // Predecessor notes are always the Memo placeholder set when loading.
      formDsp += schedulePredecessor.Notes;

      // The display steps are the same as Dsp_Dat's, so the editor, tag and row count match a
      // database record.
      GridManager.Grd_Put(Grid1, 1, 0, 2, 2, formDsp);
      Grid1_RowColChange(Grid1, new System.EventArgs());
      Grid1.Tag = ThsFle; // this exit the dirty check in column resize
      Grid1.MaxRows = GridManager.Fnd_Lst(Grid1);
      Grid1.Rows = (int)Grid1.MaxRows + 1;
    }

    private void DisplayScheduleDate(int recordCounter)
    {
      string formDsp = string.Empty;
      // Same pattern for schedule dates: the position picks the entry and its six values fill rows
      // 1 to 6.
      ScheduleDate scheduleDate = scheduleDates[recordCounter];
      formDsp += scheduleDate.IdNum + "\r";
      formDsp += scheduleDate.IDRef + "\r";
      formDsp += scheduleDate.RecordNumber + "\r";
      formDsp += scheduleDate.Phase + "\r";
      formDsp += scheduleDate.Task + "\r";
      formDsp += scheduleDate.Date;

      GridManager.Grd_Put(Grid1, 1, 0, 2, 2, formDsp);
      Grid1_RowColChange(Grid1, new System.EventArgs());
      Grid1.Tag = ThsFle; // this exit the dirty check in column resize
      Grid1.MaxRows = GridManager.Fnd_Lst(Grid1);
      Grid1.Rows = (int)Grid1.MaxRows + 1;
    }

    /// <summary>
    /// Same pattern for employees, ending with the notes text as loaded.
    /// </summary>
    private void DisplayScheduleEmployee(int recordCounter)
    {
      string formDsp = string.Empty;
      ScheduleEmployee scheduleEmployee = scheduleEmployees[recordCounter];
      formDsp += scheduleEmployee.IdNum + "\r";
      formDsp += scheduleEmployee.IDRef + "\r";
      formDsp += scheduleEmployee.RecordNumber + "\r";
      formDsp += scheduleEmployee.Phase + "\r";
      formDsp += scheduleEmployee.Task + "\r";
      formDsp += scheduleEmployee.Employee + "\r";
      formDsp += scheduleEmployee.StartTime + "\r";
      formDsp += scheduleEmployee.EndTime + "\r";
      formDsp += scheduleEmployee.Notes;

      GridManager.Grd_Put(Grid1, 1, 0, 2, 2, formDsp);
      Grid1_RowColChange(Grid1, new System.EventArgs());
      Grid1.Tag = ThsFle; // this exit the dirty check in column resize
      Grid1.MaxRows = GridManager.Fnd_Lst(Grid1);
      Grid1.Rows = (int)Grid1.MaxRows + 1;
    }

    private void DisplayScheduleEquipment(int recordCounter)
    {
      string formDsp = string.Empty;
      // this.scheduleEquipment is the dictionary; the local variable with the same name is the
      // single entry.
      ScheduleEquipment scheduleEquipment = this.scheduleEquipment[recordCounter];
      formDsp += scheduleEquipment.IdNum + "\r";
      formDsp += scheduleEquipment.IDRef + "\r";
      formDsp += scheduleEquipment.RecordNumber + "\r";
      formDsp += scheduleEquipment.Phase + "\r";
      formDsp += scheduleEquipment.Task + "\r";
      formDsp += scheduleEquipment.Equipment + "\r";
      formDsp += scheduleEquipment.StartTime + "\r";
      formDsp += scheduleEquipment.EndTime + "\r";
      formDsp += scheduleEquipment.Notes;

      GridManager.Grd_Put(Grid1, 1, 0, 2, 2, formDsp);
      Grid1_RowColChange(Grid1, new System.EventArgs());
      Grid1.Tag = ThsFle; // this exit the dirty check in column resize
      Grid1.MaxRows = GridManager.Fnd_Lst(Grid1);
      Grid1.Rows = (int)Grid1.MaxRows + 1;
    }

    /// <summary>
    /// Same pattern for subcontractors.
    /// </summary>
    private void DisplayScheduleSubcontractor(int recordCounter)
    {
      string formDsp = string.Empty;
      ScheduleSubcontractor scheduleSubcontractor = scheduleSubcontractors[recordCounter];
      formDsp += scheduleSubcontractor.IdNum + "\r";
      formDsp += scheduleSubcontractor.IDRef + "\r";
      formDsp += scheduleSubcontractor.RecordNumber + "\r";
      formDsp += scheduleSubcontractor.Phase + "\r";
      formDsp += scheduleSubcontractor.Task + "\r";
      formDsp += scheduleSubcontractor.Subcontractor + "\r";
      formDsp += scheduleSubcontractor.StartTime + "\r";
      formDsp += scheduleSubcontractor.EndTime + "\r";
      formDsp += scheduleSubcontractor.Notes;

      GridManager.Grd_Put(Grid1, 1, 0, 2, 2, formDsp);
      Grid1_RowColChange(Grid1, new System.EventArgs());
      Grid1.Tag = ThsFle; // this exit the dirty check in column resize
      Grid1.MaxRows = GridManager.Fnd_Lst(Grid1);
      Grid1.Rows = (int)Grid1.MaxRows + 1;
    }

    /// <summary>
    /// Loads every predecessor row into memory. Positions start at 1 in the ORDER BY order, and the
    /// previous contents are discarded first.
    /// </summary>
    private void GetSchedulePredecessors()
    {
      // The record box is disabled, because positions are counters and cannot be typed as record
      // numbers.
      Text1[0].Enabled = false;
      schedulePredecessors.Clear();

      string[] FldDta = new string[10 + 1];
      // The column order here fixes the FldDta indexes used below, and it also fixes the display
      // order in DisplayPredecessorData.
      string sqlstr = "Select _idnum,_idref,recnum,recphs,tsknum,jobnum,phsnum,prdnum,reltyp,ledlag from schprd Order By recnum,recphs,tsknum,prdnum";

      string error = string.Empty;
      RowData records = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.ReadData(sqlstr, true, out error);
      if (records.Count() > 0)
      {
        List<string> fieldData = records.GetFieldData();

        int i = 0;
        foreach (string dbData in fieldData)
        {
          // The position is incremented before the add, so keys run 1..n with no gaps.
          i++;
          FldDta = ZalriRix.StringUtilities.MBString.ConvertToStringArray(dbData);
          SchedulePredecessor schedulePredecessor = new SchedulePredecessor();
          // Index 1 is the first selected column.
          schedulePredecessor.IdNum = FldDta[1];
          schedulePredecessor.IDRef = FldDta[2];
          schedulePredecessor.RecordNumber = FldDta[3];
          schedulePredecessor.RecordPhase = FldDta[4];
          schedulePredecessor.Task = FldDta[5];
          schedulePredecessor.Job = FldDta[6];
          schedulePredecessor.Phase = FldDta[7];
          schedulePredecessor.Predeecessor = FldDta[8];
          schedulePredecessor.Relation = FldDta[9];
          schedulePredecessor.LeadLag = FldDta[10];
          // Notes are not selected; the Memo placeholder stands in for them.
          schedulePredecessor.Notes = "Memo";
          schedulePredecessors.Add(i, schedulePredecessor);
        }
      }
      else
      {
        // With no rows the dictionary stays empty, so GoToFirstRecord returns empty and nothing is
        // displayed.
        ZalriRix.Messaging.MBMessageBox.mbMsgBox("No records found!");
      }
    }

    /// <summary>
    /// Same loading pattern for schedule dates, six columns.
    /// </summary>
    private void GetScheduleDates()
    {
      Text1[0].Enabled = false;
      scheduleDates.Clear();

      string[] FldDta = new string[6 + 1];
      string sqlstr = "Select _idnum,_idref,recnum,phsnum,tsknum,schdte from schdte Order By recnum,phsnum,tsknum";

      string error = string.Empty;
      RowData records = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.ReadData(sqlstr, true, out error);
      if (records.Count() > 0)
      {
        List<string> fieldData = records.GetFieldData();
        int i = 0;
        foreach (string dbData in fieldData)
        {
          i++;
          FldDta = ZalriRix.StringUtilities.MBString.ConvertToStringArray(dbData);
          ScheduleDate scheduleDate = new ScheduleDate();
          scheduleDate.IdNum = FldDta[1];
          scheduleDate.IDRef = FldDta[2];
          scheduleDate.RecordNumber = FldDta[3];
          scheduleDate.Phase = FldDta[4];
          scheduleDate.Task = FldDta[5];
          scheduleDate.Date = FldDta[6];

          scheduleDates.Add(i, scheduleDate);
        }
      }
      else
      {
        ZalriRix.Messaging.MBMessageBox.mbMsgBox("No records found!");
      }
    }

    /// <summary>
    /// Same loading pattern for employees; notes are read from the query.
    /// </summary>
    private void GetScheduleEmployees()
    {
      Text1[0].Enabled = false;
      scheduleEmployees.Clear();

      string[] FldDta = new string[9 + 1];
      string sqlstr = "Select _idnum,_idref,recnum,phsnum,tsknum,empnum,strtme,endtme,ntetxt from schemp Order By recnum,phsnum,tsknum";

      string error = string.Empty;
      RowData records = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.ReadData(sqlstr, true, out error);
      if (records.Count() > 0)
      {
        List<string> fieldData = records.GetFieldData();
        int i = 0;
        foreach (string dbData in fieldData)
        {
          i++;
          FldDta = ZalriRix.StringUtilities.MBString.ConvertToStringArray(dbData);
          ScheduleEmployee scheduleEmployee = new ScheduleEmployee();
          scheduleEmployee.IdNum = FldDta[1];
          scheduleEmployee.IDRef = FldDta[2];
          scheduleEmployee.RecordNumber = FldDta[3];
          scheduleEmployee.Phase = FldDta[4];
          scheduleEmployee.Task = FldDta[5];
          scheduleEmployee.Employee = FldDta[6];
          scheduleEmployee.StartTime = FldDta[7];
          scheduleEmployee.EndTime = FldDta[8];
          scheduleEmployee.Notes = FldDta[9];
          scheduleEmployees.Add(i, scheduleEmployee);
        }
      }
      else
      {
        ZalriRix.Messaging.MBMessageBox.mbMsgBox("No records found!");
      }
    }

    /// <summary>
    /// Same loading pattern for equipment.
    /// </summary>
    private void GetScheduleEquipment()
    {
      Text1[0].Enabled = false;
      scheduleEquipment.Clear();

      string[] FldDta = new string[9 + 1];
      string sqlstr = "Select _idnum,_idref,recnum,phsnum,tsknum,eqpnum,strtme,endtme,ntetxt from scheqp Order By recnum,phsnum,tsknum";

      string error = string.Empty;
      RowData records = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.ReadData(sqlstr, true, out error);
      if (records.Count() > 0)
      {
        List<string> fieldData = records.GetFieldData();
        int i = 0;
        foreach (string dbData in fieldData)
        {
          i++;
          FldDta = ZalriRix.StringUtilities.MBString.ConvertToStringArray(dbData);
          ScheduleEquipment equipment = new ScheduleEquipment();
          equipment.IdNum = FldDta[1];
          equipment.IDRef = FldDta[2];
          equipment.RecordNumber = FldDta[3];
          equipment.Phase = FldDta[4];
          equipment.Task = FldDta[5];
          equipment.Equipment = FldDta[6];
          equipment.StartTime = FldDta[7];
          equipment.EndTime = FldDta[8];
          equipment.Notes = FldDta[9];
          scheduleEquipment.Add(i, equipment);
        }
      }
      else
      {
        ZalriRix.Messaging.MBMessageBox.mbMsgBox("No records found!");
      }
    }

    /// <summary>
    /// Same loading pattern for subcontractors.
    /// </summary>
    private void GetScheduleSubcontractors()
    {
      Text1[0].Enabled = false;
      scheduleSubcontractors.Clear();

      string[] FldDta = new string[9 + 1];
      string sqlstr = "Select _idnum,_idref,recnum,phsnum,tsknum,subnum,strtme,endtme,ntetxt from schsub Order By recnum,phsnum,tsknum";

      string error = string.Empty;
      RowData records = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.ReadData(sqlstr, true, out error);
      if (records.Count() > 0)
      {
        List<string> fieldData = records.GetFieldData();
        int i = 0;
        foreach (string dbData in fieldData)
        {
          i++;
          FldDta = ZalriRix.StringUtilities.MBString.ConvertToStringArray(dbData);
          ScheduleSubcontractor scheduleSubcontractor = new ScheduleSubcontractor();
          scheduleSubcontractor.IdNum = FldDta[1];
          scheduleSubcontractor.IDRef = FldDta[2];
          scheduleSubcontractor.RecordNumber = FldDta[3];
          scheduleSubcontractor.Phase = FldDta[4];
          scheduleSubcontractor.Task = FldDta[5];
          scheduleSubcontractor.Subcontractor = FldDta[6];
          scheduleSubcontractor.StartTime = FldDta[7];
          scheduleSubcontractor.EndTime = FldDta[8];
          scheduleSubcontractor.Notes = FldDta[9];
          scheduleSubcontractors.Add(i, scheduleSubcontractor);
        }
      }
      else
      {
        ZalriRix.Messaging.MBMessageBox.mbMsgBox("No records found!");
      }
    }

    private void Frm7_3_KeyDown(object sender, System.Windows.Forms.KeyEventArgs eventArgs)
    {
      // Form-level keys go to the shared hotkey processor with the toolbar and the displaying
      // flag.
      FormManager.DataControlHotKeyProcessor(this, mbToolBar1, eventArgs, ref this.isDisplayingRecord);
    }

    private void Frm7_3_Shown(object sender, EventArgs e)
    {
      // The title is rebuilt from the saved caption to fit the current width and caption-bar
      // buttons.
      this.Text = FormManager.GetDynamicWindowTitle(formBasicCaption, this.Width, this.Font, this.ControlBox, this.MinimizeBox, this.MaximizeBox);
    }

    private void Mnu_RecalculateSubcontracts_Click(object sender, EventArgs e)
    {
      RecalcSubcontractsProgress rcsp = new RecalcSubcontractsProgress();
      // The dialog is modal, so Dispose runs only after it closes.
      rcsp.ShowDialog(this);
      rcsp.Dispose();
    }

    /// <summary>
    /// Counts duplicated Link# values, asks to repair them, runs the repair script, then counts
    /// again to report the result.
    /// </summary>
    private void Mnu_RepairDuplicateLinkNumbers_Click(object sender, EventArgs e)
    {
      int dupCount = GetCountOfDuplicateLinkNumbers();
      if (dupCount == 0)
      {
        MBMessageBox.mbMsgBox("No duplicated Link# numbers found.");
        return;

      }
      else if (dupCount == 1)
      {
        // The same question is asked for one or several duplicates; mbNo stops before any change.
        if (MBMessageBox.mbMsgBox("One duplicated Link# number found." + "\n\nDo you want to repair it now?", 4) == MBMessageBox.mbNo)
        { return; }
      }
      else if (MBMessageBox.mbMsgBox($"{dupCount} duplicated Link# numbers found." + "\n\nDo you want to repair them now?", 4) == MBMessageBox.mbNo)
      { return; }

      // The wait cursor stays on for the script only.
      Cursor.Current = Cursors.WaitCursor;

      #region ScriptToUpdateTables
      // First pass: each duplicated lgrrec from a distinct insusr is renumbered above the current
      // maximum in lgrtrn and its linked tables. Second pass: up to 5 rounds move records whose
      // insdte is earlier than the latest one to new numbers. The script includes GO batch
      // separators.
      string script = @"

-- FIRST PASS:
---- Find all duplicates
---- Return the Link# and inserted User Name
---- If the pair of duplicated Link#s have different User Names, this cursor will fix it
DECLARE [CR:DupsByUserName] CURSOR STATIC LOCAL FOR
    SELECT [lgrrec],[insusr] FROM [lgrtrn] WHERE [lgrrec] IN (
	    SELECT [lgrrec] FROM [dbo].[lgrtrn] GROUP BY [lgrrec] HAVING COUNT([lgrrec]) > 1
    )
    GROUP BY [lgrrec],[insusr];

DECLARE @lgrrec BIGINT;
DECLARE @insusr SYSNAME;

-- Get the next Link# value 
---- Don't depend on the Sequence value, it may not be in sync right now
---- It's synched up at the end of this script
DECLARE @newLgrrec BIGINT;
SELECT @newLgrrec = MAX([lgrrec]) FROM [dbo].[lgrtrn]; 
	
OPEN [CR:DupsByUserName];
FETCH NEXT FROM [CR:DupsByUserName] INTO @lgrrec, @insusr;
WHILE (@@FETCH_STATUS = 0)
BEGIN

    -- Continue only if this combination of @lgrrec and @insusr is unique
    --   If not unique, the special trigger in [lgrtrn] will blow up the script
    IF (SELECT COUNT(*) FROM [dbo].[lgrtrn] WHERE [lgrrec] = @lgrrec AND [insusr] = @insusr) = 1
    BEGIN

	    SET @newLgrrec = @newLgrrec + 1; 
	
	    -- Update all the records for the existing Link# and user
	    UPDATE [dbo].[lgrtrn] SET [lgrrec] = @newLgrrec WHERE [lgrrec] = @lgrrec AND [insusr] = @insusr

	    UPDATE [dbo].[acpinv] SET [lgrrec] = @newLgrrec WHERE [lgrrec] = @lgrrec AND [insusr] = @insusr
	    UPDATE [dbo].[acppmt] SET [lgrrec] = @newLgrrec WHERE [lgrrec] = @lgrrec AND [insusr] = @insusr
	    UPDATE [dbo].[acrinv] SET [lgrrec] = @newLgrrec WHERE [lgrrec] = @lgrrec AND [insusr] = @insusr
	    UPDATE [dbo].[acrpmt] SET [lgrrec] = @newLgrrec WHERE [lgrrec] = @lgrrec AND [insusr] = @insusr
	    UPDATE [dbo].[aiafrm] SET [lgrrec] = @newLgrrec WHERE [lgrrec] = @lgrrec AND [insusr] = @insusr
	    UPDATE [dbo].[elcrcp] SET [lgrrec] = @newLgrrec WHERE [lgrrec] = @lgrrec AND [insusr] = @insusr
	    UPDATE [dbo].[eqpcst] SET [lgrrec] = @newLgrrec WHERE [lgrrec] = @lgrrec AND [insusr] = @insusr
	    UPDATE [dbo].[eqprvw] SET [lgrrec] = @newLgrrec WHERE [lgrrec] = @lgrrec AND [insusr] = @insusr
	    UPDATE [dbo].[invalc] SET [lgrrec] = @newLgrrec WHERE [lgrrec] = @lgrrec AND [insusr] = @insusr
	    UPDATE [dbo].[invbal] SET [lgrref] = @newLgrrec WHERE [lgrref] = @lgrrec AND [insusr] = @insusr
	    UPDATE [dbo].[invhst] SET [lgrrec] = @newLgrrec WHERE [lgrrec] = @lgrrec AND [insusr] = @insusr
	    UPDATE [dbo].[invout] SET [lgrref] = @newLgrrec WHERE [lgrref] = @lgrrec AND [insusr] = @insusr
	    UPDATE [dbo].[jobcst] SET [lgrrec] = @newLgrrec WHERE [lgrrec] = @lgrrec AND [insusr] = @insusr
	    UPDATE [dbo].[payrec] SET [lgrrec] = @newLgrrec WHERE [lgrrec] = @lgrrec AND [insusr] = @insusr
	    UPDATE [dbo].[srvinv] SET [lgrrec] = @newLgrrec WHERE [lgrrec] = @lgrrec AND [insusr] = @insusr
	    UPDATE [dbo].[srvpmt] SET [lgrrec] = @newLgrrec WHERE [lgrrec] = @lgrrec AND [insusr] = @insusr
	    UPDATE [dbo].[untbll] SET [lgrrec] = @newLgrrec WHERE [lgrrec] = @lgrrec AND [insusr] = @insusr

    END;

    FETCH NEXT FROM [CR:DupsByUserName] INTO @lgrrec, @insusr;

END;

CLOSE [CR:DupsByUserName];
DEALLOCATE [CR:DupsByUserName];
GO


-- SECOND PASS:
---- Find all remaining duplicates
---- Return the Link# and inserted DateTime stamp
---- This cursor will update the 'first' transaction's records as their DateTime stamp is less than the 'second' transaction's
DECLARE @retryCounter INT = 5;

WHILE((@retryCounter > 0) AND EXISTS(SELECT[lgrrec] FROM[dbo].[lgrtrn] GROUP BY[lgrrec] HAVING COUNT([lgrrec]) > 1))
BEGIN

    SET @retryCounter = @retryCounter - 1;

    DECLARE[CR:DupsByDateStamp] CURSOR STATIC LOCAL FOR
    SELECT[lgrrec],MAX([insdte]) FROM[lgrtrn] WHERE[lgrrec] IN(
        SELECT[lgrrec] FROM[dbo].[lgrtrn] GROUP BY[lgrrec] HAVING COUNT([lgrrec]) > 1
	    )
	    GROUP BY[lgrrec],[insdte];

    DECLARE @lgrrec BIGINT;
    DECLARE @insdte DATETIME;

    --Get the next Link# value 
    ---- Don't depend on the Sequence value, it may not be in sync right now
    ---- It's synched up at the end of this script 
    DECLARE @newLgrrec BIGINT;
    SELECT @newLgrrec = MAX([lgrrec]) FROM[dbo].[lgrtrn];

    OPEN[CR:DupsByDateStamp];
    FETCH NEXT FROM[CR:DupsByDateStamp] INTO @lgrrec, @insdte;
    WHILE(@@FETCH_STATUS = 0)
    BEGIN

        SET @newLgrrec = @newLgrrec + 1;

        --Update all the records for the existing Link# and that are time stamped earlier than the second record's transaction
        UPDATE[dbo].[lgrtrn] SET[lgrrec] = @newLgrrec WHERE[lgrrec] = @lgrrec AND[insdte] < @insdte
        UPDATE[dbo].[acpinv] SET[lgrrec] = @newLgrrec WHERE[lgrrec] = @lgrrec AND[insdte] < @insdte
        UPDATE[dbo].[acppmt] SET[lgrrec] = @newLgrrec WHERE[lgrrec] = @lgrrec AND[insdte] < @insdte
        UPDATE[dbo].[acrinv] SET[lgrrec] = @newLgrrec WHERE[lgrrec] = @lgrrec AND[insdte] < @insdte
        UPDATE[dbo].[acrpmt] SET[lgrrec] = @newLgrrec WHERE[lgrrec] = @lgrrec AND[insdte] < @insdte
        UPDATE[dbo].[aiafrm] SET[lgrrec] = @newLgrrec WHERE[lgrrec] = @lgrrec AND[insdte] < @insdte
        UPDATE[dbo].[elcrcp] SET[lgrrec] = @newLgrrec WHERE[lgrrec] = @lgrrec AND[insdte] < @insdte
        UPDATE[dbo].[eqpcst] SET[lgrrec] = @newLgrrec WHERE[lgrrec] = @lgrrec AND[insdte] < @insdte
        UPDATE[dbo].[eqprvw] SET[lgrrec] = @newLgrrec WHERE[lgrrec] = @lgrrec AND[insdte] < @insdte
        UPDATE[dbo].[invalc] SET[lgrrec] = @newLgrrec WHERE[lgrrec] = @lgrrec AND[insdte] < @insdte
        UPDATE[dbo].[invbal] SET[lgrref] = @newLgrrec WHERE[lgrref] = @lgrrec AND[insdte] < @insdte
        UPDATE[dbo].[invhst] SET[lgrrec] = @newLgrrec WHERE[lgrrec] = @lgrrec AND[insdte] < @insdte
        UPDATE[dbo].[invout] SET[lgrref] = @newLgrrec WHERE[lgrref] = @lgrrec AND[insdte] < @insdte
        UPDATE[dbo].[jobcst] SET[lgrrec] = @newLgrrec WHERE[lgrrec] = @lgrrec AND[insdte] < @insdte
        UPDATE[dbo].[payrec] SET[lgrrec] = @newLgrrec WHERE[lgrrec] = @lgrrec AND[insdte] < @insdte
        UPDATE[dbo].[srvinv] SET[lgrrec] = @newLgrrec WHERE[lgrrec] = @lgrrec AND[insdte] < @insdte
        UPDATE[dbo].[srvpmt] SET[lgrrec] = @newLgrrec WHERE[lgrrec] = @lgrrec AND[insdte] < @insdte
        UPDATE[dbo].[untbll] SET[lgrrec] = @newLgrrec WHERE[lgrrec] = @lgrrec AND[insdte] < @insdte

        FETCH NEXT FROM[CR:DupsByDateStamp] INTO @lgrrec, @insdte;

    END;

    CLOSE[CR:DupsByDateStamp];
    DEALLOCATE[CR:DupsByDateStamp];

END;
GO

";
      #endregion

      // The whole script is passed to ExecuteScript with no transaction opened in this method.
      DatabaseConnection.singleton.Database.ExecuteScript(script);

      Cursor.Current = Cursors.Default;

      // Success is judged by recounting duplicates, not by anything the script returns.
      int leftOver = GetCountOfDuplicateLinkNumbers();
      if (leftOver == 0)
        MBMessageBox.mbMsgBox("All duplicated Link# numbers have been repaired.");
      else
        MBMessageBox.mbMsgBox("Unable to repair duplicated Link# numbers.");
    }

    /// <summary>
    /// Counts lgrrec values that occur more than once: values 7,7,9,9,9,10 give 2.
    /// </summary>
    private int GetCountOfDuplicateLinkNumbers()
    {
      using (var conn = DatabaseConnection.singleton.Database.CreateConnection())
      {
        // The query runs inside a no-op transaction on a new connection, and all three objects are
        // disposed on return.
        using (var tran = conn.BeginNoopTransaction("", false))
        {
          using (var comm = tran.CreateCommand())
          {
            // COUNT(*) returns an int, so the cast matches the scalar type.
            return (int)comm.ExecuteScalar(@"SELECT COUNT(*) FROM (SELECT [lgrrec] FROM [dbo].[lgrtrn] GROUP BY [lgrrec] HAVING COUNT([lgrrec]) > 1) AS Q");
          }
        }
      }
    }

    /// <summary>
    /// Other forms must close first; if closing is cancelled, the period change does not open.
    /// </summary>
    private void Mnu_AdvancePeriod_Click(object sender, EventArgs e)
    {
      // Close any open forms
      if (ZalriRix.MasterBuilder.UIManagement.FormManager.CancelClosingOpenForms(true, this.Name) == true)
        return;

      // Launch the Advance Period dialog
      ZalriRix.MasterBuilder.Forms.GL.AuditCloseBooks.DefInstance.SelectedFunction = ZalriRix.MasterBuilder.Forms.GL.AuditCloseBooks.Function.ChangePeriod;
      // The shared AuditCloseBooks form is set up for a period change, told which form called it,
      // and its caption and start button are relabelled.
      ZalriRix.MasterBuilder.Forms.GL.AuditCloseBooks.DefInstance.CallingForm = this.Name;
      ZalriRix.MasterBuilder.Forms.GL.AuditCloseBooks.DefInstance.Text = "Change Period";
      ZalriRix.MasterBuilder.Forms.GL.AuditCloseBooks.DefInstance.btnStart.Text = "Change Period";

      // The configured shared instance is then shown.
      FormManager.Frm_Shw_Frm(ZalriRix.MasterBuilder.Forms.GL.AuditCloseBooks.DefInstance, 1);
    }
  }
}
