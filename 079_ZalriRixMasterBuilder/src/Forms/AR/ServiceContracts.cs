/*
 * Windows form for viewing, entering, navigating and deleting service contracts stored in the
 * srvcnt table, with two child grids for the locations (srcnlc) and equipment (srcneq) that a
 * contract covers. A coverage combo decides which grid can be used: option 2 allows only the
 * locations grid, option 3 only the equipment grid, and option 1 clears and disables both. Menus,
 * toolbar buttons and field events lead into a few methods: Dsp_Rcd loads a record and its grid
 * lines, Mnu_Save_Click writes the header and both grids in one transaction, and Mnu_New_Click
 * clears the form. The shared Changes flag (-1 for unsaved edits, 0 otherwise) drives the save
 * prompt that comes before navigation, recall, new, exit and close. GlobalConstants values such as
 * ClnLoc, ClnEqp, WndSql and WndSrc carry the current client number into the lookup and pick-list
 * helpers, and the hidden overlay boxes Text2 and Text3 edit the cells of Grid1 and Grid2.
 */
using Microsoft.VisualBasic;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using Sage.Diagnostics;
using ZalriRix.DataAccess;
using ZalriRix.Messaging;
using ZalriRix.MasterBuilder.AppInit;
using ZalriRix.MasterBuilder.BusinessObject;
using ZalriRix.MasterBuilder.CodePort;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.CodePort.Enumerator;
using ZalriRix.MasterBuilder.Data;
using ZalriRix.MasterBuilder.Forms.Common;
using ZalriRix.MasterBuilder.HelpMapper;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.MasterBuilder.UserMessages;
using ZalriRix.MasterBuilder.Utilities;
using ZalriRix.MasterBuilder.MasterBuilderCommonResources;
using ZalriRix.MasterBuilderResources;
using ZalriRix.ReportManager;
using ZalriRix.StringUtilities;

namespace ZalriRix.MasterBuilder.Forms.AR
{
    internal class ServiceContracts : VbxForm
    {
        /// <summary>
        /// Changes is the dirty flag shared by every handler: -1 once a field, the combo or a grid
        /// is edited, 0 after load, save, delete or clear. Save only runs when it is -1, and
        /// callers read a non-zero value after a save attempt as a failed save. LstFcs is -1 while
        /// the pointer is over a toolbar, shortcut or lookup button, so that Text1_Leave skips its
        /// field check once and then falls back to 0.
        /// </summary>
        private int LstFcs, Changes;
        /// <summary>
        /// Passed by reference to Dbs_Dsp_Rcd; Btn_Dta_Click and Mnu_Save_Click declare a local
        /// string with the same name that hides this field.
        /// </summary>
        private decimal PrvRcd;
        /// <summary>
        /// -1 while Dsp_Rcd is loading a record, 0 otherwise; Dsp_Cmb_Click checks it so that
        /// writing stored data into the coverage combo does not run Dsp_Grd and its prompts.
        /// </summary>
        private int DsplyRcd;
        /// <summary>
        /// Save permission level copied from GlobalConstants.PmSave at load and handed to
        /// MessageStrings.Sec_Msg before every save.
        /// </summary>
        private int FrmSave;
        /// <summary>
        /// Filled by reference by the grid and overlay mouse-down helpers, and later handed to
        /// Grd_Pop_Fcs after a pop-up command has run.
        /// </summary>
        private bool TextPop;
        /// <summary>
        /// Which grid a pop-up or pick-list action targets: 1 for Grid1 (locations), 2 for Grid2
        /// (equipment). Mouse-down and F8 handlers set it before Pck_Lst or Mnu_Pop_Click read it.
        /// </summary>
        private int GridPop;
        /// <summary>
        /// Table name of the header record, set to "srvcnt" in ServiceContracts_Load and passed to
        /// every load, save, delete, count and paste helper.
        /// </summary>
        private string ThsFle = string.Empty;
        /// <summary>
        /// Passed by reference to the navigation, display, save and recall helpers, which keep the
        /// last record reached in it.
        /// </summary>
        private string LstRcd = string.Empty;
        private string QryFil = string.Empty;
        /// <summary>
        /// Snapshot of the form's values taken by Copy and by Delete, and consumed by Paste.
        /// </summary>
        private string CpyTxt = string.Empty;
        /// <summary>
        /// Client number handed in through GlobalConstants.SrvCl when the form loads; Mnu_New_Click
        /// writes it back into the client field after each clear.
        /// </summary>
        private string SrvAc = string.Empty;
        /// <summary>
        /// Numeric value, as a string, of the last coverage choice that was applied. Dsp_Grd puts
        /// the combo back to it when the user declines to clear a grid, and Mnu_New_Click empties
        /// it.
        /// </summary>
        private string LstDspCmb = string.Empty;

        // hold a reference to the original form caption
        private string formBasicCaption = string.Empty;

        /// <summary>
        /// Context menu passed by reference to Grd_Mse_Dwn for mouse-downs in either grid; it is
        /// disposed in ServiceContracts_Closed.
        /// </summary>
        private System.Windows.Forms.ContextMenuStrip popup = new System.Windows.Forms.ContextMenuStrip();

        /// <summary>
        /// Delete permission captured from GlobalConstants.gblnHasDeleteRights at load;
        /// Mnu_Delete_Click stops when the rights check reports it.
        /// </summary>
        private bool mblnHasFormDeleteRights;
        private bool focusOnImportantNotes;

        // to control resizing of the form while in its initialize component phase
        private bool isInitializingComponent;

        #region Upgrade Support

        private static ServiceContracts m_vb6FormDefInstance;
        /// <summary>
        /// True only while the DefInstance getter is calling the constructor, so that the
        /// constructor registers the new object as the default instance.
        /// </summary>
        private static bool m_InitializingDefInstance;

        /// <summary>
        /// Shared instance created on demand: a new form is built when none is stored or the stored
        /// one has been disposed. The setter lets callers replace or clear the stored instance.
        /// </summary>
        public static ServiceContracts DefInstance
        {
            get
            {
                if (m_vb6FormDefInstance == null || m_vb6FormDefInstance.IsDisposed)
                {
                    m_InitializingDefInstance = true;
                    m_vb6FormDefInstance = new ServiceContracts();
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

        #endregion

        #region Component Designer generated code

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        public System.Windows.Forms.ToolTip ToolTip1;
        public System.Windows.Forms.ToolStripMenuItem Mnu_New;
        public System.Windows.Forms.ToolStripMenuItem Mnu_Save;
        public System.Windows.Forms.ToolStripMenuItem Mnu_Recall;
        public System.Windows.Forms.ToolStripSeparator Mnu_FileSep2;
        public System.Windows.Forms.ToolStripMenuItem Mnu_Find;
        public System.Windows.Forms.ToolStripMenuItem Mnu_Count;
        public System.Windows.Forms.ToolStripMenuItem Mnu_File;
        public System.Windows.Forms.ToolStripMenuItem Mnu_Delete;
        public System.Windows.Forms.ToolStripMenuItem Mnu_Copy;
        public System.Windows.Forms.ToolStripMenuItem Mnu_Paste;
        public System.Windows.Forms.ToolStripSeparator Mnu_EditSep;
        public System.Windows.Forms.ToolStripMenuItem Mnu_Notes;
        public System.Windows.Forms.ToolStripSeparator Mnu_EditSep2;
        public System.Windows.Forms.ToolStripMenuItem Mnu_Undo;
        public System.Windows.Forms.ToolStripMenuItem Mnu_Edit;
        public System.Windows.Forms.ToolStripMenuItem Mnu_Context;
        public System.Windows.Forms.ToolStripMenuItem Mnu_Help;
        private System.Windows.Forms.ToolStripMenuItem _Mnu_Pop_0;
        public System.Windows.Forms.ToolStripMenuItem Mnu_PopUp;
        public System.Windows.Forms.MenuStrip MainMenu1;
        private System.Windows.Forms.Button _Btn_Gtx_2;
        /// <summary>
        /// Hidden borderless editor laid over the current cell of Grid2; its handlers pass typing,
        /// focus and leave events to GridManager together with Grid2.
        /// </summary>
        public VbxTextBox Text3;
        /// <summary>
        /// Hidden borderless editor laid over the current cell of Grid1, handled the same way as
        /// Text3 but for the locations grid.
        /// </summary>
        public VbxTextBox Text2;
        private System.Windows.Forms.Button _Btn_Gtx_1;
        /// <summary>
        /// Equipment lines of the contract, read from and saved to srcneq; Dsp_Rcd builds its
        /// column list from this grid's Tag.
        /// </summary>
        public ZalriRix.MasterBuilder.UIManagement.MBGrid Grid2;
        /// <summary>
        /// Location lines of the contract, read from and saved to srcnlc, with the column list
        /// taken from its Tag as for Grid2.
        /// </summary>
        public ZalriRix.MasterBuilder.UIManagement.MBGrid Grid1;
        /// <summary>
        /// Coverage choice with DataField srvcnt.disply; the leading number of the selected item
        /// decides which grid can be used.
        /// </summary>
        public VbxComboBox Dsp_Cmb;
        private VbxTextBox _Text1_7;
        private VbxTextBox _Text1_6;
        private VbxTextBox _Text1_5;
        private VbxTextBox _Text1_4;
        private VbxTextBox _Text1_2;
        private VbxTextBox _Text1_1;
        private VbxPictureBox _Btn_Find_0;
        private VbxTextBox _Text1_14;
        private VbxTextBox _Text1_16;
        private VbxTextBox _Text1_15;
        public VbxPanel Frame_Total;
        private VbxTextBox _Text1_0;
        private System.Windows.Forms.Button _Btn_Sht_0;
        private System.Windows.Forms.Button _Btn_Wnd_0;
        private VbxTextBox _Text1_3;
        private System.Windows.Forms.Label _Label1_1;
        private System.Windows.Forms.Label _Label1_0;
        public System.Windows.Forms.StatusStrip StatusBar1;
        private System.Windows.Forms.ToolStripStatusLabel StatuBar1;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        public System.Windows.Forms.ToolStripMenuItem Mnu_Exit;
        public MBToolBar mbToolBar1;
        /// <summary>
        /// Second status-bar item; the grid handlers reach it as StatusBar1.Items[1] to show the
        /// sum of the selected cells.
        /// </summary>
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel_GridSum;
        public AlertNotes ImportantNotes;

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        [DebuggerStepThrough]
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ServiceContracts));
            System.Drawing.StringFormat _Btn_Find_0_TextWidthStringFormat = new System.Drawing.StringFormat();
            System.Drawing.StringFormat _Frame_Total_TextWidthStringFormat = new System.Drawing.StringFormat();

            this.ToolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this._Btn_Gtx_2 = new System.Windows.Forms.Button();
            this._Btn_Gtx_1 = new System.Windows.Forms.Button();
            this._Btn_Find_0 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxPictureBox();
            this._Btn_Sht_0 = new System.Windows.Forms.Button();
            this._Btn_Wnd_0 = new System.Windows.Forms.Button();
            this.MainMenu1 = new System.Windows.Forms.MenuStrip();
            this.Mnu_File = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_New = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_Save = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_Recall = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_FileSep2 = new System.Windows.Forms.ToolStripSeparator();
            this.Mnu_Find = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_Count = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.Mnu_Exit = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_Edit = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_Delete = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_Copy = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_Paste = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_EditSep = new System.Windows.Forms.ToolStripSeparator();
            this.Mnu_Notes = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_EditSep2 = new System.Windows.Forms.ToolStripSeparator();
            this.Mnu_Undo = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_Help = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_Context = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_PopUp = new System.Windows.Forms.ToolStripMenuItem();
            this._Mnu_Pop_0 = new System.Windows.Forms.ToolStripMenuItem();
            this.Text3 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this.Text2 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this.Grid2 = new ZalriRix.MasterBuilder.UIManagement.MBGrid();
            this.Grid1 = new ZalriRix.MasterBuilder.UIManagement.MBGrid();
            this.Dsp_Cmb = new ZalriRix.MasterBuilder.CodePort.Controls.VbxComboBox();
            this._Text1_7 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Text1_6 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Text1_5 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Text1_4 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Text1_2 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Text1_1 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Text1_14 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this.Frame_Total = new ZalriRix.MasterBuilder.CodePort.Controls.VbxPanel();
            this._Text1_16 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Text1_15 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Text1_0 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Text1_3 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Label1_1 = new System.Windows.Forms.Label();
            this._Label1_0 = new System.Windows.Forms.Label();
            this.StatusBar1 = new System.Windows.Forms.StatusStrip();
            this.StatuBar1 = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabel_GridSum = new System.Windows.Forms.ToolStripStatusLabel();
            this.mbToolBar1 = new ZalriRix.MasterBuilder.CodePort.Controls.MBToolBar();
            this.ImportantNotes = new ZalriRix.MasterBuilder.CodePort.Controls.AlertNotes();

            ((System.ComponentModel.ISupportInitialize)(this._Btn_Find_0)).BeginInit();
            this.MainMenu1.SuspendLayout();
            this.Frame_Total.SuspendLayout();
            this.StatusBar1.SuspendLayout();
            this.SuspendLayout();

            // 
            // _Btn_Gtx_2
            // 
            this._Btn_Gtx_2.BackColor = System.Drawing.SystemColors.Control;
            this._Btn_Gtx_2.Cursor = System.Windows.Forms.Cursors.Default;
            this._Btn_Gtx_2.FlatAppearance.BorderColor = System.Drawing.SystemColors.ControlDark;
            this._Btn_Gtx_2.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.MenuBar;
            this._Btn_Gtx_2.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.MenuBar;
            this._Btn_Gtx_2.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this._Btn_Gtx_2.ForeColor = System.Drawing.SystemColors.ControlText;
            this._Btn_Gtx_2.Image = (System.Drawing.Image)resources.GetObject("_Btn_Gtx_2.Image");
            this._Btn_Gtx_2.Location = new System.Drawing.Point(577, 277);
            this._Btn_Gtx_2.Name = "_Btn_Gtx_2";
            this._Btn_Gtx_2.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Btn_Gtx_2.Size = new System.Drawing.Size(17, 20);
            this._Btn_Gtx_2.TabIndex = 43;
            this._Btn_Gtx_2.TabStop = false;
            this.ToolTip1.SetToolTip(this._Btn_Gtx_2, "Display lookup window");
            this._Btn_Gtx_2.UseVisualStyleBackColor = false;
            this._Btn_Gtx_2.Click += new System.EventHandler(this.Btn_Gtx_Click);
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
            this._Btn_Gtx_1.Image = (System.Drawing.Image)resources.GetObject("_Btn_Gtx_1.Image");
            this._Btn_Gtx_1.Location = new System.Drawing.Point(250, 295);
            this._Btn_Gtx_1.Name = "_Btn_Gtx_1";
            this._Btn_Gtx_1.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Btn_Gtx_1.Size = new System.Drawing.Size(17, 20);
            this._Btn_Gtx_1.TabIndex = 40;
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
            this._Btn_Find_0.Location = new System.Drawing.Point(28, 67);
            this._Btn_Find_0.MouseIcon = null;
            this._Btn_Find_0.Name = "_Btn_Find_0";
            this._Btn_Find_0.Redraw = true;
            this._Btn_Find_0.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Btn_Find_0.Size = new System.Drawing.Size(4, 20);
            this._Btn_Find_0.TabIndex = 34;
            this._Btn_Find_0.TabStop = false;
            _Btn_Find_0_TextWidthStringFormat.Alignment = System.Drawing.StringAlignment.Near;
            _Btn_Find_0_TextWidthStringFormat.FormatFlags = System.Drawing.StringFormatFlags.FitBlackBox | System.Drawing.StringFormatFlags.LineLimit | System.Drawing.StringFormatFlags.NoClip;
            _Btn_Find_0_TextWidthStringFormat.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.None;
            _Btn_Find_0_TextWidthStringFormat.LineAlignment = System.Drawing.StringAlignment.Near;
            _Btn_Find_0_TextWidthStringFormat.Trimming = System.Drawing.StringTrimming.None;
            this._Btn_Find_0.TextWidthStringFormat = _Btn_Find_0_TextWidthStringFormat;
            this.ToolTip1.SetToolTip(this._Btn_Find_0, "Searchable field (use PgUp and PgDn)");
            this._Btn_Find_0.Visible = false;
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
            this._Btn_Sht_0.Image = global::ZalriRix.MasterBuilder.Properties.Resources.Shortcut;
            this._Btn_Sht_0.Location = new System.Drawing.Point(50, 70);
            this._Btn_Sht_0.Name = "_Btn_Sht_0";
            this._Btn_Sht_0.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Btn_Sht_0.Size = new System.Drawing.Size(20, 23);
            this._Btn_Sht_0.TabIndex = 21;
            this._Btn_Sht_0.TabStop = false;
            this.ToolTip1.SetToolTip(this._Btn_Sht_0, "View/Add records");
            this._Btn_Sht_0.UseVisualStyleBackColor = false;
            this._Btn_Sht_0.Visible = false;
            this._Btn_Sht_0.Click += new System.EventHandler(this.Btn_Sht_Click);
            this._Btn_Sht_0.MouseEnter += new System.EventHandler(this.Btn_Sht_MouseEnter);
            this._Btn_Sht_0.MouseLeave += new System.EventHandler(this.Btn_Sht_MouseLeave);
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
            this._Btn_Wnd_0.Image = (System.Drawing.Image)resources.GetObject("_Btn_Wnd_0.Image");
            this._Btn_Wnd_0.Location = new System.Drawing.Point(7, 70);
            this._Btn_Wnd_0.Name = "_Btn_Wnd_0";
            this._Btn_Wnd_0.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Btn_Wnd_0.Size = new System.Drawing.Size(20, 23);
            this._Btn_Wnd_0.TabIndex = 20;
            this._Btn_Wnd_0.TabStop = false;
            this.ToolTip1.SetToolTip(this._Btn_Wnd_0, "Display lookup window");
            this._Btn_Wnd_0.UseVisualStyleBackColor = false;
            this._Btn_Wnd_0.Visible = false;
            this._Btn_Wnd_0.Click += new System.EventHandler(this.Btn_Wnd_Click);
            this._Btn_Wnd_0.MouseEnter += new System.EventHandler(this.Btn_Wnd_MouseEnter);
            this._Btn_Wnd_0.MouseLeave += new System.EventHandler(this.Btn_Wnd_MouseLeave);
            // 
            // MainMenu1
            // 
            this.MainMenu1.BackColor = System.Drawing.SystemColors.MenuBar;
            this.MainMenu1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
                          this.Mnu_File,
                          this.Mnu_Edit,
                          this.Mnu_Help,
                          this.Mnu_PopUp});
            this.MainMenu1.Location = new System.Drawing.Point(0, 0);
            this.MainMenu1.Name = "MainMenu1";
            this.MainMenu1.Size = new System.Drawing.Size(764, 24);
            this.MainMenu1.TabIndex = 44;
            // 
            // Mnu_File
            // 
            this.Mnu_File.BackColor = System.Drawing.SystemColors.Control;
            this.Mnu_File.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
                          this.Mnu_New,
                          this.Mnu_Save,
                          this.Mnu_Recall,
                          this.Mnu_FileSep2,
                          this.Mnu_Find,
                          this.Mnu_Count,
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
            this.Mnu_New.ShortcutKeys = System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.N;
            this.Mnu_New.Size = new System.Drawing.Size(146, 22);
            this.Mnu_New.Text = "&New";
            this.Mnu_New.Click += new System.EventHandler(this.Mnu_New_Click);
            // 
            // Mnu_Save
            // 
            this.Mnu_Save.Name = "Mnu_Save";
            this.Mnu_Save.ShortcutKeys = System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.S;
            this.Mnu_Save.Size = new System.Drawing.Size(146, 22);
            this.Mnu_Save.Text = "&Save";
            this.Mnu_Save.Click += new System.EventHandler(this.Mnu_Save_Click);
            // 
            // Mnu_Recall
            // 
            this.Mnu_Recall.Name = "Mnu_Recall";
            this.Mnu_Recall.ShortcutKeys = System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.R;
            this.Mnu_Recall.Size = new System.Drawing.Size(146, 22);
            this.Mnu_Recall.Text = "&Recall";
            this.Mnu_Recall.Click += new System.EventHandler(this.Mnu_Recall_Click);
            // 
            // Mnu_FileSep2
            // 
            this.Mnu_FileSep2.Name = "Mnu_FileSep2";
            this.Mnu_FileSep2.Size = new System.Drawing.Size(143, 6);
            // 
            // Mnu_Find
            // 
            this.Mnu_Find.Name = "Mnu_Find";
            this.Mnu_Find.ShortcutKeys = System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.F;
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
                          this.Mnu_Undo});
            this.Mnu_Edit.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Mnu_Edit.Name = "Mnu_Edit";
            this.Mnu_Edit.Size = new System.Drawing.Size(39, 20);
            this.Mnu_Edit.Text = "&Edit";
            // 
            // Mnu_Delete
            // 
            this.Mnu_Delete.Name = "Mnu_Delete";
            this.Mnu_Delete.Size = new System.Drawing.Size(196, 22);
            this.Mnu_Delete.Text = "&Delete Service Contract";
            this.Mnu_Delete.Click += new System.EventHandler(this.Mnu_Delete_Click);
            // 
            // Mnu_Copy
            // 
            this.Mnu_Copy.Name = "Mnu_Copy";
            this.Mnu_Copy.Size = new System.Drawing.Size(196, 22);
            this.Mnu_Copy.Text = "&Copy Service Contract";
            this.Mnu_Copy.Click += new System.EventHandler(this.Mnu_Copy_Click);
            // 
            // Mnu_Paste
            // 
            this.Mnu_Paste.Name = "Mnu_Paste";
            this.Mnu_Paste.Size = new System.Drawing.Size(196, 22);
            this.Mnu_Paste.Text = "&Paste Service Contract";
            this.Mnu_Paste.Click += new System.EventHandler(this.Mnu_Paste_Click);
            // 
            // Mnu_EditSep
            // 
            this.Mnu_EditSep.Name = "Mnu_EditSep";
            this.Mnu_EditSep.Size = new System.Drawing.Size(193, 6);
            // 
            // Mnu_Notes
            // 
            this.Mnu_Notes.Name = "Mnu_Notes";
            this.Mnu_Notes.Size = new System.Drawing.Size(196, 22);
            this.Mnu_Notes.Text = "Contract &Notes";
            this.Mnu_Notes.Click += new System.EventHandler(this.Mnu_Notes_Click);
            // 
            // Mnu_EditSep2
            // 
            this.Mnu_EditSep2.Name = "Mnu_EditSep2";
            this.Mnu_EditSep2.Size = new System.Drawing.Size(193, 6);
            // 
            // Mnu_Undo
            // 
            this.Mnu_Undo.Name = "Mnu_Undo";
            this.Mnu_Undo.ShortcutKeys = System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Z;
            this.Mnu_Undo.Size = new System.Drawing.Size(196, 22);
            this.Mnu_Undo.Text = "&Undo Typing";
            this.Mnu_Undo.Click += new System.EventHandler(this.Mnu_Undo_Click);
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
            this._Mnu_Pop_0.Size = new System.Drawing.Size(176, 22);
            this._Mnu_Pop_0.Text = "Display Lookup List";
            this._Mnu_Pop_0.Click += new System.EventHandler(this.Mnu_Pop_Click);
            // 
            // Text3
            // 
            this.Text3.AcceptsReturn = true;
            this.Text3.BackColor = System.Drawing.SystemColors.Window;
            this.Text3.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.Text3.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.Text3.DataChanged = true;
            this.Text3.DataField = "";
            this.Text3.ForeColor = System.Drawing.SystemColors.WindowText;
            this.Text3.HasChangeHistory = false;
            this.Text3.HasSecurity = false;
            this.Text3.HideCaret = false;
            this.Text3.IsGridTextBox = true;
            this.Text3.KillF7Default = false;
            this.Text3.Location = new System.Drawing.Point(401, 277);
            this.Text3.MaxLength = 0;
            this.Text3.Name = "Text3";
            this.Text3.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.Text3.SelectTextOnEnter = true;
            this.Text3.Size = new System.Drawing.Size(155, 16);
            this.Text3.SuppressMessages = false;
            this.Text3.SuppressSelectOnFocus = false;
            this.Text3.TabIndex = 42;
            this.Text3.TabStop = false;
            this.Text3.Text = "Text3";
            this.Text3.UnderlineColor = System.Drawing.Color.Red;
            this.Text3.Visible = false;
            this.Text3.TextChanged += new System.EventHandler(this.Text3_TextChanged);
            this.Text3.Enter += new System.EventHandler(this.Text3_Enter);
            this.Text3.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text3_KeyDown);
            this.Text3.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text3_KeyPress);
            this.Text3.Leave += new System.EventHandler(this.Text3_Leave);
            this.Text3.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Text3_MouseDown);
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
            this.Text2.Location = new System.Drawing.Point(67, 296);
            this.Text2.MaxLength = 0;
            this.Text2.Name = "Text2";
            this.Text2.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.Text2.SelectTextOnEnter = true;
            this.Text2.Size = new System.Drawing.Size(155, 16);
            this.Text2.SuppressMessages = false;
            this.Text2.SuppressSelectOnFocus = false;
            this.Text2.TabIndex = 41;
            this.Text2.TabStop = false;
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
            // Grid2
            // 
            this.Grid2.AllowBigSelection = false;
            this.Grid2.AllowColumnAccessToHiddenRows = false;
            this.Grid2.AllowUserToResizeColumns = true;
            this.Grid2.AllowUserToResizeRows = false;
            this.Grid2.AlternateGridColors = true;
            this.Grid2.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.Grid2.BackColor = System.Drawing.SystemColors.Window;
            this.Grid2.BackColorBkg = System.Drawing.Color.Gray;
            this.Grid2.BackColorFixed = System.Drawing.SystemColors.Control;
            this.Grid2.BackColorSel = System.Drawing.Color.FromArgb(((byte)(51)), ((byte)(153)), ((byte)(255)));
            this.Grid2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Grid2.Calendar = false;
            this.Grid2.CellAlignment = 0;
            this.Grid2.CellBackColor = System.Drawing.Color.White;
            this.Grid2.CellFontBold = false;
            this.Grid2.CellFontItalic = false;
            this.Grid2.CellFontName = "Segoe UI";
            this.Grid2.CellFontSize = 9F;
            this.Grid2.CellFontStrikeThrough = false;
            this.Grid2.CellFontUnderline = false;
            this.Grid2.CellFontWidth = 9F;
            this.Grid2.CellForeColor = System.Drawing.Color.Black;
            this.Grid2.CellHeaderPicture = null;
            this.Grid2.CellPicture = null;
            this.Grid2.CellPictureAlignment = 0;
            this.Grid2.Clip = "";
            this.Grid2.Col = 1;
            this.Grid2.Cols = 9;
            this.Grid2.ColSel = 1;
            this.Grid2.ColumnHeaderBackColor = System.Drawing.Color.Empty;
            this.Grid2.ColumnHeaderForeColor = System.Drawing.SystemColors.ControlText;
            this.Grid2.ColumnHeadersVisible = true;
            this.Grid2.ColumnHeaderText = "";
            this.Grid2.CtlBackColor = System.Drawing.SystemColors.Control;
            this.Grid2.CtlEnabled = true;
            this.Grid2.CtlForeColor = System.Drawing.SystemColors.WindowText;
            this.Grid2.CtlText = "";
            this.Grid2.CurrentCellEnabled = true;
            this.Grid2.CurrentCellHasChangeHistory = false;
            this.Grid2.CurrentCellOverridden = false;
            this.Grid2.CursorDirection = 0;
            this.Grid2.FillRepeat = false;
            this.Grid2.FixedCols = 1;
            this.Grid2.FixedRows = 1;
            this.Grid2.FocusRect = true;
            this.Grid2.FontWidth = 9F;
            this.Grid2.ForeColorFixed = System.Drawing.SystemColors.ControlText;
            this.Grid2.ForeColorSel = System.Drawing.Color.White;
            this.Grid2.FormatString = "";
            this.Grid2.GridColor = System.Drawing.Color.Silver;
            this.Grid2.GridColorFixed = System.Drawing.Color.Black;
            this.Grid2.GridLinesVisible = true;
            this.Grid2.GridLineWidth = 1;
            this.Grid2.HorisontalGridLinesVisibleOnly = true;
            this.Grid2.IsGridWorkingControl = false;
            this.Grid2.IsShowingChangeHistory = false;
            this.Grid2.KeepLineGuidsWithRowContent = false;
            this.Grid2.KillHighlight = false;
            this.Grid2.LeftCol = 1;
            this.Grid2.Location = new System.Drawing.Point(308, 226);
            this.Grid2.Lookup = false;
            this.Grid2.MaxRows = 5000;
            this.Grid2.MouseIcon = null;
            this.Grid2.Name = "Grid2";
            this.Grid2.NoEditFlag = false;
            this.Grid2.Outlook = false;
            this.Grid2.Picklist = false;
            this.Grid2.PictureBackColor = System.Drawing.SystemColors.Control;
            this.Grid2.PictureType = 0;
            this.Grid2.Quicklist = false;
            this.Grid2.Redraw = true;
            this.Grid2.Row = 1;
            this.Grid2.RowHeadersVisible = true;
            this.Grid2.RowHeightMin = 0;
            this.Grid2.Rows = 21;
            this.Grid2.RowSel = 1;
            this.Grid2.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.Grid2.ScrollTrack = false;
            this.Grid2.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
            this.Grid2.Shortcut = false;
            this.Grid2.Size = new System.Drawing.Size(455, 157);
            this.Grid2.SortColumn = 0;
            this.Grid2.SortOrder = System.Windows.Forms.SortOrder.None;
            this.Grid2.SuppressEnterCell = false;
            this.Grid2.SuppressLeaveCell = false;
            this.Grid2.SupressDefault = false;
            this.Grid2.TabIndex = 10;
            this.Grid2.Tag = "srcneq";
            this.Grid2.TextDefault = "";
            this.Grid2.TextDisplay = true;
            this.Grid2.TextOffset = 0;
            this.Grid2.TopRow = 1;
            this.Grid2.UserTag1 = "";
            this.Grid2.WordWrap = false;
            this.Grid2.ColResize += new ZalriRix.MasterBuilder.UIManagement.MBGrid.ColResizeHandler(this.Grid2_ColResize);
            this.Grid2.Click += new EventHandler(Grid2_Click);
            this.Grid2.DblClick += new ZalriRix.MasterBuilder.UIManagement.MBGrid.DblClickHandler(this.Grid2_DblClick);
            this.Grid2.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Grid2_KeyDownEvent);
            this.Grid2.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Grid2_KeyPressEvent);
            this.Grid2.Leave += new System.EventHandler(this.Grid2_Leave);
            this.Grid2.Enter += new System.EventHandler(this.Grid2_Enter);
            this.Grid2.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Grid2_MouseDownEvent);
            this.Grid2.EnterCell += new ZalriRix.MasterBuilder.UIManagement.MBGrid.EnterCellHandler(this.Grid2_EnterCell);
            this.Grid2.LeaveCell += new ZalriRix.MasterBuilder.UIManagement.MBGrid.LeaveCellHandler(this.Grid2_LeaveCell);
            this.Grid2.RowColChange += new ZalriRix.MasterBuilder.UIManagement.MBGrid.RowColChangeHandler(this.Grid2_RowColChange);
            this.Grid2.MultiCellSelectionChanged += new ZalriRix.MasterBuilder.UIManagement.MBGrid.MultiCellSelectionChangedHandler(this.Grid2_MultiCellSelectionChanged);
            // 
            // Grid1
            // 
            this.Grid1.AllowBigSelection = false;
            this.Grid1.AllowColumnAccessToHiddenRows = false;
            this.Grid1.AllowUserToResizeColumns = true;
            this.Grid1.AllowUserToResizeRows = false;
            this.Grid1.AlternateGridColors = true;
            this.Grid1.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.Grid1.BackColor = System.Drawing.SystemColors.Window;
            this.Grid1.BackColorBkg = System.Drawing.Color.Gray;
            this.Grid1.BackColorFixed = System.Drawing.SystemColors.Control;
            this.Grid1.BackColorSel = System.Drawing.Color.FromArgb(((byte)(51)), ((byte)(153)), ((byte)(255)));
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
            this.Grid1.Cols = 8;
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
            this.Grid1.Location = new System.Drawing.Point(0, 226);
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
            this.Grid1.Size = new System.Drawing.Size(318, 157);
            this.Grid1.SortColumn = 0;
            this.Grid1.SortOrder = System.Windows.Forms.SortOrder.None;
            this.Grid1.SuppressEnterCell = false;
            this.Grid1.SuppressLeaveCell = false;
            this.Grid1.SupressDefault = false;
            this.Grid1.TabIndex = 9;
            this.Grid1.Tag = "srcnlc";
            this.Grid1.TextDefault = "";
            this.Grid1.TextDisplay = true;
            this.Grid1.TextOffset = 0;
            this.Grid1.TopRow = 1;
            this.Grid1.UserTag1 = "";
            this.Grid1.WordWrap = false;
            this.Grid1.ColResize += new ZalriRix.MasterBuilder.UIManagement.MBGrid.ColResizeHandler(this.Grid1_ColResize);
            this.Grid1.Click += new EventHandler(this.Grid1_Click);
            this.Grid1.DblClick += new ZalriRix.MasterBuilder.UIManagement.MBGrid.DblClickHandler(this.Grid1_DblClick);
            this.Grid1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Grid1_KeyDownEvent);
            this.Grid1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Grid1_KeyPressEvent);
            this.Grid1.Leave += new System.EventHandler(this.Grid1_Leave);
            this.Grid1.Enter += new System.EventHandler(this.Grid1_Enter);
            this.Grid1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Grid1_MouseDownEvent);
            this.Grid1.EnterCell += new ZalriRix.MasterBuilder.UIManagement.MBGrid.EnterCellHandler(this.Grid1_EnterCell);
            this.Grid1.LeaveCell += new ZalriRix.MasterBuilder.UIManagement.MBGrid.LeaveCellHandler(this.Grid1_LeaveCell);
            this.Grid1.RowColChange += new ZalriRix.MasterBuilder.UIManagement.MBGrid.RowColChangeHandler(this.Grid1_RowColChange);
            this.Grid1.Scroll += new System.Windows.Forms.ScrollEventHandler(this.Grid1_Scroll);
            this.Grid1.MultiCellSelectionChanged += new ZalriRix.MasterBuilder.UIManagement.MBGrid.MultiCellSelectionChangedHandler(this.Grid1_MultiCellSelectionChanged);
            // 
            // Dsp_Cmb
            // 
            this.Dsp_Cmb.BackColor = System.Drawing.SystemColors.Window;
            this.Dsp_Cmb.Cursor = System.Windows.Forms.Cursors.Default;
            this.Dsp_Cmb.DataChanged = false;
            this.Dsp_Cmb.DataField = "srvcnt.disply";
            this.Dsp_Cmb.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.Dsp_Cmb.DropDownStyleIsDropDown = false;
            this.Dsp_Cmb.ForeColor = System.Drawing.SystemColors.WindowText;
            this.Dsp_Cmb.HasChangeHistory = false;
            this.Dsp_Cmb.HasSecurity = false;
            this.Dsp_Cmb.Location = new System.Drawing.Point(105, 168);
            this.Dsp_Cmb.Name = "Dsp_Cmb";
            this.Dsp_Cmb.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.Dsp_Cmb.Size = new System.Drawing.Size(200, 23);
            this.Dsp_Cmb.TabIndex = 5;
            this.Dsp_Cmb.Tag = "";
            this.Dsp_Cmb.SelectedIndexChanged += new System.EventHandler(this.Dsp_Cmb_SelectedIndexChanged);
            this.Dsp_Cmb.Enter += new System.EventHandler(this.Dsp_Cmb_Enter);
            this.Dsp_Cmb.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Dsp_Cmb_KeyDown);
            this.Dsp_Cmb.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Dsp_Cmb_KeyPress);
            // 
            // _Text1_7
            // 
            this._Text1_7.AcceptsReturn = true;
            this._Text1_7.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_7.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_7.DataChanged = true;
            this._Text1_7.DataField = "srvcnt.conamt";
            this._Text1_7.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_7.HasChangeHistory = false;
            this._Text1_7.HasSecurity = false;
            this._Text1_7.HideCaret = false;
            this._Text1_7.IsGridTextBox = false;
            this._Text1_7.KillF7Default = false;
            this._Text1_7.Location = new System.Drawing.Point(425, 114);
            this._Text1_7.MaxLength = 0;
            this._Text1_7.Name = "_Text1_7";
            this._Text1_7.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_7.SelectTextOnEnter = true;
            this._Text1_7.Size = new System.Drawing.Size(125, 23);
            this._Text1_7.SuppressMessages = false;
            this._Text1_7.SuppressSelectOnFocus = false;
            this._Text1_7.TabIndex = 8;
            this._Text1_7.Tag = " ";
            this._Text1_7.Text = "Contract Amt.";
            this._Text1_7.TextAlign = HorizontalAlignment.Right;
            this._Text1_7.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_7.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_7.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_7.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_7.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // _Text1_6
            // 
            this._Text1_6.AcceptsReturn = true;
            this._Text1_6.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_6.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_6.DataChanged = true;
            this._Text1_6.DataField = "srvcnt.contyp";
            this._Text1_6.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_6.HasChangeHistory = false;
            this._Text1_6.HasSecurity = false;
            this._Text1_6.HideCaret = false;
            this._Text1_6.IsGridTextBox = false;
            this._Text1_6.KillF7Default = false;
            this._Text1_6.Location = new System.Drawing.Point(105, 141);
            this._Text1_6.MaxLength = 0;
            this._Text1_6.Name = "_Text1_6";
            this._Text1_6.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_6.SelectTextOnEnter = true;
            this._Text1_6.Size = new System.Drawing.Size(200, 23);
            this._Text1_6.SuppressMessages = false;
            this._Text1_6.SuppressSelectOnFocus = false;
            this._Text1_6.TabIndex = 4;
            this._Text1_6.Tag = " ";
            this._Text1_6.Text = "Contract Type";
            this._Text1_6.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_6.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_6.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_6.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_6.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // _Text1_5
            // 
            this._Text1_5.AcceptsReturn = true;
            this._Text1_5.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_5.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_5.DataChanged = true;
            this._Text1_5.DataField = "srvcnt.expdte";
            this._Text1_5.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_5.HasChangeHistory = false;
            this._Text1_5.HasSecurity = false;
            this._Text1_5.HideCaret = false;
            this._Text1_5.IsGridTextBox = false;
            this._Text1_5.KillF7Default = false;
            this._Text1_5.Location = new System.Drawing.Point(425, 87);
            this._Text1_5.MaxLength = 0;
            this._Text1_5.Name = "_Text1_5";
            this._Text1_5.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_5.SelectTextOnEnter = true;
            this._Text1_5.Size = new System.Drawing.Size(125, 23);
            this._Text1_5.SuppressMessages = false;
            this._Text1_5.SuppressSelectOnFocus = false;
            this._Text1_5.TabIndex = 7;
            this._Text1_5.Tag = " ";
            this._Text1_5.Text = "Exp Date";
            this._Text1_5.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_5.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_5.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_5.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_5.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // _Text1_4
            // 
            this._Text1_4.AcceptsReturn = true;
            this._Text1_4.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_4.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_4.DataChanged = true;
            this._Text1_4.DataField = "srvcnt.strdte";
            this._Text1_4.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_4.HasChangeHistory = false;
            this._Text1_4.HasSecurity = false;
            this._Text1_4.HideCaret = false;
            this._Text1_4.IsGridTextBox = false;
            this._Text1_4.KillF7Default = false;
            this._Text1_4.Location = new System.Drawing.Point(425, 60);
            this._Text1_4.MaxLength = 0;
            this._Text1_4.Name = "_Text1_4";
            this._Text1_4.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_4.SelectTextOnEnter = true;
            this._Text1_4.Size = new System.Drawing.Size(125, 23);
            this._Text1_4.SuppressMessages = false;
            this._Text1_4.SuppressSelectOnFocus = false;
            this._Text1_4.TabIndex = 6;
            this._Text1_4.Tag = " ";
            this._Text1_4.Text = "Start Date";
            this._Text1_4.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_4.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_4.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_4.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_4.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // _Text1_2
            // 
            this._Text1_2.AcceptsReturn = true;
            this._Text1_2.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_2.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_2.DataChanged = true;
            this._Text1_2.DataField = "srvcnt.dscrpt";
            this._Text1_2.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_2.HasChangeHistory = false;
            this._Text1_2.HasSecurity = false;
            this._Text1_2.HideCaret = false;
            this._Text1_2.IsGridTextBox = false;
            this._Text1_2.KillF7Default = false;
            this._Text1_2.Location = new System.Drawing.Point(105, 114);
            this._Text1_2.MaxLength = 0;
            this._Text1_2.Name = "_Text1_2";
            this._Text1_2.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_2.SelectTextOnEnter = true;
            this._Text1_2.Size = new System.Drawing.Size(200, 23);
            this._Text1_2.SuppressMessages = false;
            this._Text1_2.SuppressSelectOnFocus = false;
            this._Text1_2.TabIndex = 3;
            this._Text1_2.Tag = " ";
            this._Text1_2.Text = "Description";
            this._Text1_2.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_2.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_2.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_2.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_2.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // _Text1_1
            // 
            this._Text1_1.AcceptsReturn = true;
            this._Text1_1.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_1.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_1.DataChanged = true;
            this._Text1_1.DataField = "srvcnt.clnnum";
            this._Text1_1.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_1.HasChangeHistory = false;
            this._Text1_1.HasSecurity = false;
            this._Text1_1.HideCaret = false;
            this._Text1_1.IsGridTextBox = false;
            this._Text1_1.KillF7Default = false;
            this._Text1_1.Location = new System.Drawing.Point(105, 60);
            this._Text1_1.MaxLength = 0;
            this._Text1_1.Name = "_Text1_1";
            this._Text1_1.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_1.SelectTextOnEnter = true;
            this._Text1_1.Size = new System.Drawing.Size(200, 23);
            this._Text1_1.SuppressMessages = false;
            this._Text1_1.SuppressSelectOnFocus = false;
            this._Text1_1.TabIndex = 1;
            this._Text1_1.Tag = " ";
            this._Text1_1.Text = "Client#";
            this._Text1_1.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_1.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_1.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // _Text1_14
            // 
            this._Text1_14.AcceptsReturn = true;
            this._Text1_14.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_14.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_14.DataChanged = true;
            this._Text1_14.DataField = "srvcnt.ntetxt";
            this._Text1_14.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_14.HasChangeHistory = false;
            this._Text1_14.HasSecurity = false;
            this._Text1_14.HideCaret = false;
            this._Text1_14.IsGridTextBox = false;
            this._Text1_14.KillF7Default = false;
            this._Text1_14.Location = new System.Drawing.Point(7, 93);
            this._Text1_14.MaxLength = 0;
            this._Text1_14.Multiline = true;
            this._Text1_14.Name = "_Text1_14";
            this._Text1_14.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_14.SelectTextOnEnter = true;
            this._Text1_14.Size = new System.Drawing.Size(37, 17);
            this._Text1_14.SuppressMessages = false;
            this._Text1_14.SuppressSelectOnFocus = false;
            this._Text1_14.TabIndex = 8;
            this._Text1_14.Tag = " ND";
            this._Text1_14.Text = "Notes";
            this._Text1_14.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_14.Visible = false;
            this._Text1_14.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_14.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_14.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_14.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // Frame_Total
            // 
            this.Frame_Total.BackColor = System.Drawing.SystemColors.Control;
            this.Frame_Total.Controls.Add(this._Text1_16);
            this.Frame_Total.Controls.Add(this._Text1_15);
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
            this.Frame_Total.Location = new System.Drawing.Point(0, 389);
            this.Frame_Total.MouseIcon = null;
            this.Frame_Total.Name = "Frame_Total";
            this.Frame_Total.PaintBackground = true;
            this.Frame_Total.Redraw = true;
            this.Frame_Total.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.Frame_Total.Size = new System.Drawing.Size(764, 26);
            this.Frame_Total.TabIndex = 29;
            _Frame_Total_TextWidthStringFormat.Alignment = System.Drawing.StringAlignment.Near;
            _Frame_Total_TextWidthStringFormat.FormatFlags = System.Drawing.StringFormatFlags.FitBlackBox | System.Drawing.StringFormatFlags.LineLimit | System.Drawing.StringFormatFlags.NoClip;
            _Frame_Total_TextWidthStringFormat.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.None;
            _Frame_Total_TextWidthStringFormat.LineAlignment = System.Drawing.StringAlignment.Near;
            _Frame_Total_TextWidthStringFormat.Trimming = System.Drawing.StringTrimming.None;
            this.Frame_Total.TextWidthStringFormat = _Frame_Total_TextWidthStringFormat;
            // 
            // _Text1_16
            // 
            this._Text1_16.AcceptsReturn = true;
            this._Text1_16.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_16.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_16.DataChanged = true;
            this._Text1_16.DataField = "srvcnt.usrnme";
            this._Text1_16.Enabled = false;
            this._Text1_16.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_16.HasChangeHistory = false;
            this._Text1_16.HasSecurity = false;
            this._Text1_16.HideCaret = false;
            this._Text1_16.IsGridTextBox = false;
            this._Text1_16.KillF7Default = false;
            this._Text1_16.Location = new System.Drawing.Point(280, 0);
            this._Text1_16.MaxLength = 0;
            this._Text1_16.Name = "_Text1_16";
            this._Text1_16.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_16.SelectTextOnEnter = true;
            this._Text1_16.Size = new System.Drawing.Size(100, 23);
            this._Text1_16.SuppressMessages = false;
            this._Text1_16.SuppressSelectOnFocus = false;
            this._Text1_16.TabIndex = 32;
            this._Text1_16.TabStop = false;
            this._Text1_16.Tag = "";
            this._Text1_16.Text = "User";
            this._Text1_16.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_16.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_16.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_16.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_16.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // _Text1_15
            // 
            this._Text1_15.AcceptsReturn = true;
            this._Text1_15.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_15.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_15.DataChanged = true;
            this._Text1_15.DataField = "srvcnt.entdte";
            this._Text1_15.Enabled = false;
            this._Text1_15.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_15.HasChangeHistory = false;
            this._Text1_15.HasSecurity = false;
            this._Text1_15.HideCaret = false;
            this._Text1_15.IsGridTextBox = false;
            this._Text1_15.KillF7Default = false;
            this._Text1_15.Location = new System.Drawing.Point(90, 0);
            this._Text1_15.MaxLength = 0;
            this._Text1_15.Name = "_Text1_15";
            this._Text1_15.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_15.SelectTextOnEnter = true;
            this._Text1_15.Size = new System.Drawing.Size(100, 23);
            this._Text1_15.SuppressMessages = false;
            this._Text1_15.SuppressSelectOnFocus = false;
            this._Text1_15.TabIndex = 30;
            this._Text1_15.TabStop = false;
            this._Text1_15.Tag = "";
            this._Text1_15.Text = "Entered";
            this._Text1_15.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_15.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_15.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_15.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_15.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // _Text1_0
            // 
            this._Text1_0.AcceptsReturn = true;
            this._Text1_0.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_0.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_0.DataChanged = true;
            this._Text1_0.DataField = "srvcnt.recnum";
            this._Text1_0.Enabled = false;
            this._Text1_0.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_0.HasChangeHistory = false;
            this._Text1_0.HasSecurity = false;
            this._Text1_0.HideCaret = false;
            this._Text1_0.IsGridTextBox = false;
            this._Text1_0.KillF7Default = false;
            this._Text1_0.Location = new System.Drawing.Point(7, 114);
            this._Text1_0.MaxLength = 0;
            this._Text1_0.Name = "_Text1_0";
            this._Text1_0.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_0.SelectTextOnEnter = true;
            this._Text1_0.Size = new System.Drawing.Size(70, 23);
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
            // _Text1_3
            // 
            this._Text1_3.AcceptsReturn = true;
            this._Text1_3.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_3.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_3.DataChanged = true;
            this._Text1_3.DataField = "srvcnt.connum";
            this._Text1_3.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_3.HasChangeHistory = false;
            this._Text1_3.HasSecurity = false;
            this._Text1_3.HideCaret = false;
            this._Text1_3.IsGridTextBox = false;
            this._Text1_3.KillF7Default = false;
            this._Text1_3.Location = new System.Drawing.Point(105, 87);
            this._Text1_3.MaxLength = 0;
            this._Text1_3.Name = "_Text1_3";
            this._Text1_3.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_3.SelectTextOnEnter = true;
            this._Text1_3.Size = new System.Drawing.Size(200, 23);
            this._Text1_3.SuppressMessages = false;
            this._Text1_3.SuppressSelectOnFocus = false;
            this._Text1_3.TabIndex = 2;
            this._Text1_3.Tag = " ";
            this._Text1_3.Text = "Contract Number";
            this._Text1_3.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_3.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_3.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_3.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_3.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // _Label1_1
            // 
            this._Label1_1.AutoSize = true;
            this._Label1_1.BackColor = System.Drawing.SystemColors.Control;
            this._Label1_1.Cursor = System.Windows.Forms.Cursors.Default;
            this._Label1_1.Font = new System.Drawing.Font("Segoe UI", 9.00F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this._Label1_1.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Label1_1.Location = new System.Drawing.Point(317, 209);
            this._Label1_1.Name = "_Label1_1";
            this._Label1_1.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Label1_1.Size = new System.Drawing.Size(208, 15);
            this._Label1_1.TabIndex = 36;
            this._Label1_1.Text = "Equipment covered by this contract:";
            // 
            // _Label1_0
            // 
            this._Label1_0.AutoSize = true;
            this._Label1_0.BackColor = System.Drawing.SystemColors.Control;
            this._Label1_0.Cursor = System.Windows.Forms.Cursors.Default;
            this._Label1_0.Font = new System.Drawing.Font("Segoe UI", 9.00F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this._Label1_0.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Label1_0.Location = new System.Drawing.Point(9, 209);
            this._Label1_0.Name = "_Label1_0";
            this._Label1_0.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Label1_0.Size = new System.Drawing.Size(200, 15);
            this._Label1_0.TabIndex = 35;
            this._Label1_0.Text = "Locations covered by this contract:";
            // 
            // StatusBar1
            // 
            this.StatusBar1.BackColor = System.Drawing.SystemColors.MenuBar;
            this.StatusBar1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
                          this.StatuBar1,
                          this.toolStripStatusLabel_GridSum});
            this.StatusBar1.Location = new System.Drawing.Point(0, 415);
            this.StatusBar1.Name = "StatusBar1";
            this.StatusBar1.Size = new System.Drawing.Size(764, 22);
            this.StatusBar1.SizingGrip = false;
            this.StatusBar1.TabIndex = 54;
            // 
            // StatuBar1
            // 
            this.StatuBar1.Name = "StatuBar1";
            this.StatuBar1.Size = new System.Drawing.Size(693, 17);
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
            this.mbToolBar1.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.mbToolBar1.Location = new System.Drawing.Point(0, 24);
            this.mbToolBar1.Name = "mbToolBar1";
            this.mbToolBar1.Size = new System.Drawing.Size(764, 27);
            this.mbToolBar1.TabIndex = 55;
            this.mbToolBar1.TabStop = false;
            // 
            // ImportantNotes
            // 
            this.ImportantNotes.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.ImportantNotes.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.ImportantNotes.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.ImportantNotes.IsImportantNote = true;
            this.ImportantNotes.Location = new System.Drawing.Point(508, 60);
            this.ImportantNotes.Name = "ImportantNotes";
            this.ImportantNotes.Size = new System.Drawing.Size(244, 120);
            this.ImportantNotes.TabIndex = 195;
            this.ImportantNotes.TabStop = false;
            this.ImportantNotes.Visible = false;
            // 
            // ServiceContracts
            // 
            this.BackColor = System.Drawing.SystemColors.Control;
            this.ClientSize = new System.Drawing.Size(764, 437);
            this.Controls.Add(this.ImportantNotes);
            this.Controls.Add(this.mbToolBar1);
            this.Controls.Add(this._Label1_1);
            this.Controls.Add(this._Label1_0);
            this.Controls.Add(this.Text2);
            this.Controls.Add(this._Btn_Gtx_1);
            this.Controls.Add(this._Text1_0);
            this.Controls.Add(this._Btn_Gtx_2);
            this.Controls.Add(this.Text3);
            this.Controls.Add(this.Grid2);
            this.Controls.Add(this.Grid1);
            this.Controls.Add(this.Dsp_Cmb);
            this.Controls.Add(this._Btn_Find_0);
            this.Controls.Add(this._Text1_14);
            this.Controls.Add(this._Btn_Sht_0);
            this.Controls.Add(this._Btn_Wnd_0);
            this.Controls.Add(this.MainMenu1);
            this.Controls.Add(this.Frame_Total);
            this.Controls.Add(this.StatusBar1);
            this.Controls.Add(this._Text1_2);
            this.Controls.Add(this._Text1_1);
            this.Controls.Add(this._Text1_3);
            this.Controls.Add(this._Text1_5);
            this.Controls.Add(this._Text1_4);
            this.Controls.Add(this._Text1_7);
            this.Controls.Add(this._Text1_6);
            this.Cursor = System.Windows.Forms.Cursors.Default;
            this.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.HelpContextID = 605;
            this.Icon = ZalriRix.MasterBuilder.Properties.Resources.ProductIcon;
            this.Location = new System.Drawing.Point(9, 56);
            this.MinimumSize = new Size(600, 400);
            this.Name = "ServiceContracts";
            this.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Tag = "Frm6_11_3";
            this.Text = "Service Contracts";

            this.Activated += new System.EventHandler(this.ServiceContracts_Activated);
            this.Closed += new System.EventHandler(this.ServiceContracts_Closed);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ServiceContracts_FormClosing);
            this.Load += new System.EventHandler(this.ServiceContracts_Load);
            this.Shown += new EventHandler(this.ServiceContracts_Shown);
            this.Resize += new System.EventHandler(this.ServiceContracts_Resize);

            ((System.ComponentModel.ISupportInitialize)(this._Btn_Find_0)).EndInit();
            this.MainMenu1.ResumeLayout(false);
            this.MainMenu1.PerformLayout();
            this.Frame_Total.ResumeLayout(false);
            this.Frame_Total.PerformLayout();
            this.StatusBar1.ResumeLayout(false);
            this.StatusBar1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        #region Control array UI members

        /// <summary>
        /// Control arrays indexed by the numeric suffix of each designer control, so shared
        /// handlers can find the element that raised an event with Array.IndexOf. Slots with no
        /// matching control stay null, for example Btn_Gtx[0] and Text1[8] to Text1[13]; Btn_Gtx[1]
        /// belongs to Grid1 and Btn_Gtx[2] to Grid2.
        /// </summary>
        public ZalriRix.MasterBuilder.CodePort.Controls.VbxPictureBox[] Btn_Find = new ZalriRix.MasterBuilder.CodePort.Controls.VbxPictureBox[1];
        public Button[] Btn_Gtx = new Button[3];
        public Button[] Btn_Sht = new Button[1];
        public Button[] Btn_Wnd = new Button[1];
        public Label[] Label1 = new Label[7];
        public ToolStripItem[] Mnu_Pop = new ToolStripItem[1];
        /// <summary>
        /// Header fields by index, following each control's DataField: 0 record number, 1 client
        /// number, 2 description, 3 contract number, 4 start date, 5 expiry date, 6 contract type,
        /// 7 contract amount, 14 hidden notes, 15 entry date, 16 user.
        /// </summary>
        public VbxTextBox[] Text1 = new VbxTextBox[17];

        /// <summary>
        /// The Initialize* methods copy the designer controls into the arrays, so they only work
        /// after InitializeComponent has created those controls.
        /// </summary>
        private void InitializeLabel1()
        {
            Label1[1] = _Label1_1;
            Label1[0] = _Label1_0;
        }

        private void InitializeMnu_Pop()
        {
            Mnu_Pop[0] = _Mnu_Pop_0;
        }

        private void InitializeBtn_Find()
        {
            Btn_Find[0] = _Btn_Find_0;
        }

        private void InitializeBtn_Sht()
        {
            Btn_Sht[0] = _Btn_Sht_0;
        }

        private void InitializeBtn_Gtx()
        {
            Btn_Gtx[2] = _Btn_Gtx_2;
            Btn_Gtx[1] = _Btn_Gtx_1;
        }

        private void InitializeBtn_Wnd()
        {
            Btn_Wnd[0] = _Btn_Wnd_0;
        }

        private void InitializeText1()
        {
            Text1[7] = _Text1_7;
            Text1[6] = _Text1_6;
            Text1[5] = _Text1_5;
            Text1[4] = _Text1_4;
            Text1[2] = _Text1_2;
            Text1[1] = _Text1_1;
            Text1[14] = _Text1_14;
            Text1[16] = _Text1_16;
            Text1[15] = _Text1_15;
            Text1[0] = _Text1_0;
            Text1[3] = _Text1_3;
        }

        #endregion

        #region Code Ported from VB6 for Upgrade Support

        /// <summary>
        /// Registers the default instance, builds the controls, then fills the control arrays.
        /// isInitializingComponent is raised around InitializeComponent so that any Resize raised
        /// while the designer code runs is ignored; ServiceContracts_Resize needs Btn_Gtx entries,
        /// and they stay null until InitializeBtn_Gtx runs.
        /// </summary>
        public ServiceContracts()
        {
            if (m_vb6FormDefInstance == null)
            {
                // While DefInstance is constructing, this object becomes the default. Otherwise it
                // becomes the default only if this form type declares the assembly's entry point.
                if (m_InitializingDefInstance)
                    m_vb6FormDefInstance = this;
                else
                    try
                    {
                        // For the start-up form, the first instance created is the default instance.
                        if (System.Reflection.Assembly.GetExecutingAssembly().EntryPoint.DeclaringType == GetType())
                            m_vb6FormDefInstance = this;
                    }
                    catch (Exception exc)
                    {
                        // A failure here only means that no default instance is registered; it is
                        // logged and construction goes on.
                        Log.Exception(exc);
                    }
            }
            isInitializingComponent = true;
            //This call is required by the Windows Form Designer.
            InitializeComponent();
            isInitializingComponent = false;

            InitializeLabel1();
            InitializeMnu_Pop();
            InitializeBtn_Find();
            InitializeBtn_Sht();
            InitializeBtn_Gtx();
            InitializeBtn_Wnd();
            InitializeText1();
        }

        [DebuggerNonUserCode]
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

        /// <summary>
        /// Applies the coverage combo to the two grids. The cases match the leading digits of the
        /// three items added in ServiceContracts_Load: 1 clears and disables both grids, 2 enables
        /// locations (Grid1) and clears equipment, and 3 enables equipment (Grid2) and clears
        /// locations. Opr is 1 for a change made by the user, which may ask before discarding
        /// entered rows, and 2 when Dsp_Rcd calls it after loading, where cases 2 and 3 ask
        /// nothing.
        /// </summary>
        private void Dsp_Grd(int Opr)
        {
            // -1 means enable the grid and 0 means clear and disable it. A combo value outside 1
            // to 3, such as an empty combo, leaves both at 0, so both grids are cleared.
            int EqpGrd = 0;
            int LocGrd = 0;
            int SrbCon = 0;

            SrbCon = (int)MBString.Str_Num_Val(Dsp_Cmb.Text);

            switch (SrbCon)
            {
                case 1:
                    if (Grid1.get_TextMatrix(1, 1) != "" || Grid2.get_TextMatrix(1, 1) != "" && Opr == 1)
                    {
                        // Declining puts the combo back to the choice saved in LstDspCmb and
                        // returns before any grid is touched or LstDspCmb changes.
                        if (ZalriRix.Messaging.MBMessageBox.mbMsgBox("Both grids below will be cleared and disabled.\n\nDo you want to continue?", 36, "") != MBMessageBox.mbYes)
                        {
                            ListBoxManager.Lst_Dft_Cmb(1, Dsp_Cmb, LstDspCmb);
                            return;
                        }
                    }
                    LocGrd = 0;
                    EqpGrd = 0;
                    break;
                case 2:
                    if (Grid2.get_TextMatrix(1, 1) != "" && Opr == 1)
                    {
                        if (ZalriRix.Messaging.MBMessageBox.mbMsgBox("The Equipment grid will be cleared and disabled.\n\nDo you want to continue?", 36, "") != MBMessageBox.mbYes)
                        {
                            ListBoxManager.Lst_Dft_Cmb(1, Dsp_Cmb, LstDspCmb);
                            return;
                        }
                    }
                    LocGrd = -1;
                    EqpGrd = 0;
                    break;
                case 3:
                    if (Grid1.get_TextMatrix(1, 1) != "" && Opr == 1)
                    {
                        if (ZalriRix.Messaging.MBMessageBox.mbMsgBox("The Locations grid will be cleared and disabled.\n\nDo you want to continue?", 36, "") != MBMessageBox.mbYes)
                        {
                            ListBoxManager.Lst_Dft_Cmb(1, Dsp_Cmb, LstDspCmb);
                            return;
                        }
                    }
                    LocGrd = 0;
                    EqpGrd = -1;
                    break;
            }

            // Enabling only switches on the grid's label and tab stop; rows already in the grid
            // are kept.
            if (LocGrd == -1)
            {
                Label1[0].Enabled = true;
                Grid1.TabStop = true;
            }
            if (EqpGrd == -1)
            {
                Label1[1].Enabled = true;
                Grid2.TabStop = true;
            }
            // Redraw is off while the grid is emptied and its lookup button reset, so the grid
            // repaints only once.
            if (LocGrd == 0)
            {
                Grid1.Redraw = false;
                GridManager.Clr_Grd(Grid1);
                GridManager.Grd_Clr_New(Btn_Gtx[1], Grid1);
                Grid1.Redraw = true;
                Label1[0].Enabled = false;
                Grid1.TabStop = false;
            }
            if (EqpGrd == 0)
            {
                Grid2.Redraw = false;
                GridManager.Clr_Grd(Grid2);
                GridManager.Grd_Clr_New(Btn_Gtx[2], Grid2);
                Grid2.Redraw = true;
                Label1[1].Enabled = false;
                Grid2.TabStop = false;
            }
            // Recorded only after the choice has been applied, so a later decline restores this
            // value.
            LstDspCmb = MBString.Str_Num_Val(Dsp_Cmb.Text).ToString();
        }

        /// <summary>
        /// Loads header record RcdNum and, when Dbs_Dsp_Rcd returns -1, reads both child grids,
        /// applies the stored coverage, enables Delete and disables Paste. A return of 0 only hides
        /// the important-notes panel. Any other value clears the form through Mnu_New_Click, with
        /// Changes reset first so that no save prompt appears.
        /// </summary>
        private void Dsp_Rcd(NorveTor.SQL.Connection connection, decimal RcdNum)
        {
            string RcdFlt = string.Empty;
            int RcdOpt = 0;
            int GrdRows = 0;
            string SQLQuery = string.Empty;
            string SQLFields = string.Empty;

            // ClnEqp is aligned with ClnLoc first; both are refreshed from the client field once
            // the record has loaded.
            GlobalConstants.ClnEqp = GlobalConstants.ClnLoc;
            // Raised before the header is written, so combo change events raised by the load skip
            // Dsp_Grd.
            DsplyRcd = -1;
            int DspFlg = -1;
            // Dbs_Dsp_Rcd receives the form, the table name and the record number, updates PrvRcd,
            // LstRcd and Changes by reference, and returns the code handled below.
            int iResult = DBFunctions.Dbs_Dsp_Rcd(connection, ref PrvRcd, ref LstRcd, ref Changes, RcdOpt, ThsFle, RcdNum, this, RcdFlt, ref DspFlg);
            if (iResult == -1)
            {
                // ClnLoc and ClnEqp take the loaded contract's client number. Lookup filters are
                // later built as "recnum = <client>" from them, so the lists only show that
                // client's locations and equipment.
                GlobalConstants.ClnLoc = MBString.Str_Num_Val(Text1[1].Text).ToString();
                GlobalConstants.ClnEqp = GlobalConstants.ClnLoc;
                LstDspCmb = MBString.Str_Num_Val(Dsp_Cmb.Text).ToString();
                // The combo handler can set Changes to -1 while the header is written, so the flag
                // is cleared before the grids are read.
                Changes = 0;

                // The column list is linnum followed by the grid's Tag, and a doubled comma, which
                // appears when the Tag starts with a comma, is collapsed to one. For record 42 the
                // query reads Select srcnlc.linnum,<tag fields> from srcnlc where recnum = 42
                // order by srcnlc.linnum, so rows come back in line-number order.
                SQLFields = ("srcnlc.linnum," + Grid1.Tag.ToString()).Replace(",,", ",");
                SQLQuery = "Select " + SQLFields + " from srcnlc where recnum = " + RcdNum.ToString() + " order by srcnlc.linnum";
                GrdRows = DBFunctions.ReadGrid(connection, SQLQuery, SQLFields, Grid1, Text2);

                // Same read for the equipment lines in srcneq, filling Grid2 through Text3.
                SQLFields = ("srcneq.linnum," + Grid2.Tag.ToString()).Replace(",,", ",");
                SQLQuery = "Select " + SQLFields + " from srcneq where recnum = " + RcdNum.ToString() + " order by srcneq.linnum";
                GrdRows = DBFunctions.ReadGrid(connection, SQLQuery, SQLFields, Grid2, Text3);

                // Opr 2 applies the stored coverage without asking. For coverage 2 or 3 this
                // clears the grid that the coverage does not allow.
                Dsp_Grd(2);

                // A loaded record can be deleted but not pasted over; Mnu_New_Click reverses both
                // settings.
                this.mbToolBar1.SetCommandButtonEnablement("btnCut", true);
                this.Mnu_Delete.Enabled = true;
                this.mbToolBar1.SetCommandButtonEnablement("btnPaste", false);
                this.Mnu_Paste.Enabled = false;

                // Shows the important-notes panel for the loaded contract, or hides it when the
                // notes field is empty.
                DisplayImportantNote("");
            }
            else if (iResult == 0)
            {
                ImportantNotes.Visible = false;
            }
            else
            {
                Changes = 0;
                this.Mnu_New_Click("Dsp_Rcd", new System.EventArgs());
            }

            // Pending window messages are processed while DsplyRcd is still -1, so combo events
            // they raise are ignored. After that, the lookup buttons and overlays of both grids
            // are repositioned.
            System.Windows.Forms.Application.DoEvents();
            DsplyRcd = 0;
            GridManager.Grt_Mve_Pos(Btn_Gtx[1], Grid1, Text2, true);
            GridManager.Grt_Mve_Pos(Btn_Gtx[2], Grid2, Text3, true);
        }

        /// <summary>
        /// Shows the record-number field in the toolbar and removes the attachments,
        /// notes-separator and print commands. It then wires every remaining ToolStripButton:
        /// data-strip buttons go to Btn_Dta_Click for navigation, and command-strip buttons go to
        /// Btn_Cmd_Click plus the hover handlers that set LstFcs. Handlers are added on each call,
        /// and ServiceContracts_Load is the only caller.
        /// </summary>
        private void ConfigureToolBar()
        {
            Text1[0].TabIndex = 0;
            mbToolBar1.ShowDataControl(Text1[0]);

            this.mbToolBar1.RemoveCommandButton("btnAttachments", false);
            this.mbToolBar1.RemoveCommandButton("btnNotesSeparator", false);
            this.mbToolBar1.RemoveCommandButton("btnPrint", false);

            foreach (System.Windows.Forms.ToolStripItem iButton in this.mbToolBar1.toolStrip_DataControl.Items)
            {
                if (iButton is System.Windows.Forms.ToolStripButton)
                {
                    iButton.Click += new System.EventHandler(this.Btn_Dta_Click);
                }
            }

            foreach (System.Windows.Forms.ToolStripItem iButton in this.mbToolBar1.toolStrip_CommandButtons.Items)
            {
                if (iButton is System.Windows.Forms.ToolStripButton)
                {
                    iButton.Click += new System.EventHandler(this.Btn_Cmd_Click);
                    iButton.MouseEnter += new System.EventHandler(this.Btn_Cmd_MouseEnter);
                    iButton.MouseLeave += new System.EventHandler(this.Btn_Cmd_MouseLeave);
                }
            }
        }

        /// <summary>
        /// Moves focus on with Frm_Nxt_Tab, then maps the toolbar button's Name to the matching
        /// menu handler and passes the menu item as sender; btnCut maps to Delete. A name not
        /// listed does nothing.
        /// </summary>
        private void Btn_Cmd_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            FormManager.Frm_Nxt_Tab(this);
            switch (((System.Windows.Forms.ToolStripButton)eventSender).Name)
            {
                case "btnSave":
                    this.Mnu_Save_Click(this.Mnu_Save, eventArgs);
                    break;
                case "btnNew":
                    this.Mnu_New_Click(this.Mnu_New, eventArgs);
                    break;
                case "btnRecall":
                    this.Mnu_Recall_Click(this.Mnu_Recall, eventArgs);
                    break;
                case "btnFind":
                    this.Mnu_Find_Click(this.Mnu_Find, eventArgs);
                    break;
                case "btnCut":
                    this.Mnu_Delete_Click(this.Mnu_Delete, eventArgs);
                    break;
                case "btnCopy":
                    this.Mnu_Copy_Click(this.Mnu_Copy, eventArgs);
                    break;
                case "btnPaste":
                    this.Mnu_Paste_Click(this.Mnu_Paste, eventArgs);
                    break;
                case "btnNotes":
                    this.Mnu_Notes_Click(this.Mnu_Notes, eventArgs);
                    break;
            }
        }

        /// <summary>
        /// While the pointer is over a command button LstFcs is -1, so the Leave event raised when
        /// the click takes focus from a header field skips that field's check; leaving the button
        /// resets it.
        /// </summary>
        private void Btn_Cmd_MouseEnter(System.Object eventSender, System.EventArgs eventArgs)
        {
            LstFcs = -1;
        }

        private void Btn_Cmd_MouseLeave(System.Object eventSender, System.EventArgs eventArgs)
        {
            LstFcs = 0;
        }

        /// <summary>
        /// Navigates between the contracts of the current client. Unsaved edits are settled first:
        /// Cancel aborts, Yes saves and aborts if Changes is still non-zero, and No discards the
        /// edits and clears the form. The button Name then picks First, Previous, Lookup, Next or
        /// Last, and a positive record number is displayed on the same connection.
        /// </summary>
        private void Btn_Dta_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            using (NorveTor.SQL.Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
            {
                decimal RcdNum = default(decimal);
                string PrvRcd = string.Empty;

                switch ((MsgBoxResult)FormManager.Frm_Ext_Msg(Changes))
                {
                    case MsgBoxResult.Cancel:
                        return;
                    case MsgBoxResult.Yes:
                        this.Mnu_Save_Click(this.Mnu_Save, eventArgs);
                        if (Changes != 0)
                            return;
                        break;

                    case MsgBoxResult.No:
                        Changes = 0;
                        this.Mnu_New_Click(this.Mnu_New, eventArgs);
                        break;
                }

                // The client-number text is the key for First, Previous, Next and Last, so
                // navigation stays within that client's contracts; this local hides the PrvRcd
                // field.
                PrvRcd = FormManager.Frm_Fst_Str(Text1[1]);

                switch (((System.Windows.Forms.ToolStripButton)eventSender).Name)
                {
                    case "btnFirst":
                        RcdNum = Dbs_Fst_Srv_Rcd(PrvRcd);
                        break;
                    case "btnPrevious":
                        RcdNum = DBFunctions.Dbs_Prv_Srv_Rcd(connection, ref LstRcd, PrvRcd);
                        break;
                    case "btnLookup":
                        RcdNum = DBFunctions.Dbs_Wnd_Rcd(this.Text1[0], ThsFle);
                        break;
                    case "btnNext":
                        RcdNum = DBFunctions.Dbs_Nxt_Srv_Rcd(connection, ref LstRcd, PrvRcd);
                        break;
                    case "btnLast":
                        RcdNum = Dbs_Lst_Srv_Rcd(PrvRcd);
                        break;
                }
                // A result of 0, from a search that found nothing or from a name that matched no
                // case, leaves the form as it is.
                if (RcdNum > 0)
                    Dsp_Rcd(connection, RcdNum);

                // Set focus on first control to make sure that all data is saved before exit
                if (!this.ImportantNotes.Visible)
                    FormManager.Frm_Nxt_Tab(this);
            }
        }

        /// <summary>
        /// Opens the lookup window for the grid whose button was clicked, filtered to the current
        /// client by WndSql and with WndSrc set to 1. For client 105 the filter is "recnum = 105".
        /// The equipment button only acts while Grid2 is on column 1.
        /// </summary>
        private void Btn_Gtx_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            object[] argsender = Btn_Gtx;
            switch (Array.IndexOf(argsender, eventSender))
            {
                case 1:
                    GlobalConstants.WndSql = "recnum = " + GlobalConstants.ClnLoc;
                    GlobalConstants.WndSrc = 1;
                    GridManager.Grd_Wnd(Grid1, Text2, ref Changes);
                    break;
                case 2:
                    if (Grid2.Col == 1)
                    {
                        GlobalConstants.WndSql = "recnum = " + GlobalConstants.ClnEqp;
                        GlobalConstants.WndSrc = 1;
                        GridManager.Grd_Wnd(Grid2, Text3, ref Changes);
                    }
                    break;
            }
        }

        /// <summary>
        /// Imports a pick list into the grid chosen by GridPop, but only when that grid's Picklist
        /// flag is set. If the coverage combo does not allow the grid, its overlay is emptied and
        /// focus goes to the combo. Otherwise the srvloc (locations) or srveqp (equipment) rows for
        /// the client number in Text1[1] are imported by Imp_Lst, which updates Changes, and the
        /// lookup button and overlay are moved to the current cell.
        /// </summary>
        private void Pck_Lst(NorveTor.SQL.Connection connection)
        {
            decimal ClnNum = default(decimal);

            // Any lookup filter left by an earlier action is cleared first.
            GlobalConstants.WndSql = "";

            switch (GridPop)
            {
                case 1:
                    if (Grid1.Picklist)
                    {
                        if (GridWarningDisplayed(true, true))
                        {
                            Text2.Text = string.Empty;
                            FormManager.Frm_Set_Fcs(this.Dsp_Cmb);
                            return;
                        }
                        GlobalConstants.WndTbl = "srvloc";
                        GlobalConstants.WndSrc = 1;
                        ClnNum = MBString.Str_Num_Val(Text1[1].Text);
                        GridManager.Imp_Lst(connection, Grid1, GlobalConstants.WndTbl, ref Changes, "1,1", "srvloc.locnum,srvloc.locnme", 0, 1, ClnNum);
                        GridManager.Grt_Mve_Pos(Btn_Gtx[1], Grid1, Text2);
                    }
                    break;
                case 2:
                    if (Grid2.Picklist)
                    {
                        if (GridWarningDisplayed(false, true))
                        {
                            Text3.Text = string.Empty;
                            FormManager.Frm_Set_Fcs(this.Dsp_Cmb);
                            return;
                        }
                        GlobalConstants.WndTbl = "srveqp";
                        GlobalConstants.WndSrc = 1;
                        ClnNum = MBString.Str_Num_Val(Text1[1].Text);
                        GridManager.Imp_Lst(connection, Grid2, GlobalConstants.WndTbl, ref Changes, "1,1,2", "srveqp.eqpnum,srveqp.eqpnme,srveqp.locnum", 0, 1, ClnNum);
                        GridManager.Grt_Mve_Pos(Btn_Gtx[2], Grid2, Text3);
                    }
                    break;
            }
        }

        /// <summary>
        /// Finds the clicked button's index in Btn_Sht and hands the header field with the same
        /// index to Frm_Sht_Clk; index 0, the only element, pairs with the record-number field.
        /// </summary>
        private void Btn_Sht_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            object[] argsender = Btn_Sht;
            FormManager.Frm_Sht_Clk(Text1[Array.IndexOf(argsender, eventSender)], ref Changes);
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
        /// Same index pairing as Btn_Sht_Click, handing the matching header field to Frm_Wnd_Clk.
        /// </summary>
        private void Btn_Wnd_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            object[] argsender = Btn_Wnd;
            FormManager.Frm_Wnd_Clk(Text1[Array.IndexOf(argsender, eventSender)], ref Changes);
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
        /// Any coverage change marks the form dirty. Dsp_Grd(1) runs only outside Dsp_Rcd, where
        /// DsplyRcd is 0, so loading a record does not prompt.
        /// </summary>
        private void Dsp_Cmb_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            Changes = -1;
            if (DsplyRcd == 0)
                Dsp_Grd(1);
        }

        /// <summary>
        /// Selection changes made by code, including SelectedIndex = 0 in ServiceContracts_Load,
        /// also arrive here.
        /// </summary>
        private void Dsp_Cmb_SelectedIndexChanged(System.Object eventSender, System.EventArgs eventArgs)
        {
            Dsp_Cmb_Click(eventSender, eventArgs);
        }

        private void Dsp_Cmb_Enter(System.Object eventSender, System.EventArgs eventArgs)
        {
            FormManager.Frm_Cmb_Gfc(Dsp_Cmb);
        }

        private void Dsp_Cmb_KeyDown(System.Object eventSender, System.Windows.Forms.KeyEventArgs eventArgs)
        {
            int KeyCode = (int)eventArgs.KeyCode;
            FormManager.Frm_Cmb_Dwn(Dsp_Cmb, ref KeyCode);
        }

        /// <summary>
        /// Frm_Cmb_Prs may replace the key with 0; the event is then marked handled and the
        /// character becomes '\0', so the key is swallowed.
        /// </summary>
        private void Dsp_Cmb_KeyPress(System.Object eventSender, System.Windows.Forms.KeyPressEventArgs eventArgs)
        {
            int KeyAscii = eventArgs.KeyChar;
            FormManager.Frm_Cmb_Prs(ref KeyAscii);

            if (KeyAscii == 0)
            {
                eventArgs.Handled = true;
            }

            eventArgs.KeyChar = Convert.ToChar(KeyAscii);
        }

        /// <summary>
        /// A SkipActivate value of -1 is consumed once and reset to 0; activation does nothing else
        /// here.
        /// </summary>
        private void ServiceContracts_Activated(System.Object eventSender, System.EventArgs eventArgs)
        {
            if (GlobalConstants.SkipActivate == -1)
            {
                GlobalConstants.SkipActivate = 0;
                return;
            }
        }

        /// <summary>
        /// Returns the highest srvcnt record number for the client number in IdxRcd: the query
        /// sorts in descending order and ReadData is given " top 1 ", so one row comes back. For a
        /// client whose contracts are 7, 12 and 30 the result is 30. If the client has no
        /// contracts, a message is shown and 0 is returned, which Btn_Dta_Click treats as nothing
        /// to display.
        /// </summary>
        public static decimal Dbs_Lst_Srv_Rcd(string IdxRcd)
        {
            decimal Dbs_Fst_Srv_Rcd = default(decimal);
            string ifDeleted = string.Empty;
            string SQLQuery = string.Empty;

            SQLQuery = "Select srvcnt.recnum From srvcnt where srvcnt.clnnum  = " + MBString.Str_Num_Val(IdxRcd).ToString() + " ORDER BY srvcnt.recnum desc";

            string[] symbolicFieldNameArray = new string[2];
            // The top-1 clause is passed to ReadData separately from the query text; the first
            // field of the returned row is the record number.
            RowData dataFields = DatabaseConnection.singleton.Database.ReadData(SQLQuery, true, out ifDeleted, " top 1 ");

            System.Collections.Generic.List<string> rowData = dataFields.GetFieldData();
            if (rowData.Count > 0)
            {
                Dbs_Fst_Srv_Rcd = MBString.Str_Num_Val(rowData[0]);
            }
            else
            {
                MBMessageBox.mbMsgBox("No records found for this client!");
            }
            return Dbs_Fst_Srv_Rcd;
        }

        /// <summary>
        /// Mirror of Dbs_Lst_Srv_Rcd that sorts in ascending order, so the same client yields 7; it
        /// also returns 0 with a message when the client has no contracts.
        /// </summary>
        public decimal Dbs_Fst_Srv_Rcd(string IdxRcd)
        {
            decimal Dbs_Fst_Srv_Rcd = default(decimal);
            string ifDeleted = string.Empty;
            string SQLQuery = string.Empty;

            SQLQuery = "Select recnum From srvcnt where clnnum = " + MBString.Str_Num_Val(IdxRcd).ToString() + " ORDER BY srvcnt.recnum asc";

            string[] symbolicFieldNameArray = new string[2];
            RowData dataFields = DatabaseConnection.singleton.Database.ReadData(SQLQuery, true, out ifDeleted, " top 1 ");

            System.Collections.Generic.List<string> rowData = dataFields.GetFieldData();
            if (rowData.Count > 0)
            {
                Dbs_Fst_Srv_Rcd = MBString.Str_Num_Val(rowData[0]);
            }
            else
            {
                MBMessageBox.mbMsgBox("No records found for this client!");
            }
            return Dbs_Fst_Srv_Rcd;
        }

        #region TLB and VB 6 Conversion related code

        /// <summary>
        /// Fills the coverage combo, sets the table name, wires the toolbar, lets Frm_Frm_Lod
        /// prepare the form, reads permissions and the incoming client number, and then sizes
        /// Grid1. Both grids and their lookup buttons stay disabled until a record's coverage
        /// enables one of them.
        /// </summary>
        private void ServiceContracts_Load(System.Object eventSender, System.EventArgs eventArgs)
        {
            // Redraw stays off until the column width and current cells are set, so each grid
            // paints once.
            Grid1.Redraw = false;
            Grid2.Redraw = false;

            Dsp_Cmb.Items.Add("1 - All Locations/All Equipment");
            Dsp_Cmb.Items.Add("2 - Specified Locations Only");
            Dsp_Cmb.Items.Add("3 - Specified Equipment Only");
            // Setting the index raises SelectedIndexChanged. Because DsplyRcd is 0, that marks
            // Changes -1 and runs Dsp_Grd(1) for option 1, which is why Changes is reset at the
            // end of this method.
            Dsp_Cmb.SelectedIndex = 0;

            ThsFle = "srvcnt";

            // Captured before any resize, so GetDynamicWindowTitle always works from the full
            // caption.
            formBasicCaption = this.Text;

            this.ConfigureToolBar();

            FormManager.Frm_Frm_Lod(ref Changes, ThsFle, this, false);

            ImportantNotes.SetFonts();

            FrmSave = GlobalConstants.PmSave;

            mblnHasFormDeleteRights = GlobalConstants.gblnHasDeleteRights;
            SrvAc = GlobalConstants.SrvCl;
            Text1[1].Text = SrvAc;
            // With a client number, ClnLoc, ClnEqp and SrvCtlAct all hold its numeric value so
            // that lookups filter to that client. Without one, all three are emptied so that no
            // earlier client's filter carries over.
            if (Text1[1].Text.Length > 0)
            {
                GlobalConstants.ClnLoc = MBString.Str_Num_Val(Text1[1].Text).ToString();
                GlobalConstants.ClnEqp = GlobalConstants.ClnLoc;
                GlobalConstants.SrvCtlAct = GlobalConstants.ClnLoc;
            }
            else
            {
                GlobalConstants.ClnLoc = string.Empty;
                GlobalConstants.ClnEqp = string.Empty;
                GlobalConstants.SrvCtlAct = string.Empty;
            }
            this.mbToolBar1.SetCommandButtonEnablement("btnCut", false);
            this.Mnu_Delete.Enabled = false;

            // Column 1 takes the width left after the row-header column, the scrollbar and a
            // 28-pixel margin scaled by dpiFactor. Example: a grid width of 318, column 0 of 20, a
            // scrollbar of 17 and a dpiFactor of 1 give 318 - 20 - 17 - 28 = 253.
            Grid1.set_ColWidth(1, Grid1.Width - Grid1.get_ColWidth(0) - Grid1.ScrollWidth - (int)(28 * GlobalConstants.dpiFactor));
            Grid1.Col = 1;
            Grid1.Row = 1;
            Grid2.Col = 1;
            Grid2.Row = 1;
            Grid2.Redraw = true;
            Grid1.Redraw = true;
            Label1[0].Enabled = false;
            Label1[1].Enabled = false;
            this.Btn_Gtx[1].Enabled = false;
            this.Btn_Gtx[2].Enabled = false;
            // Cleared last because the combo and client-field writes above can mark the form
            // dirty.
            Changes = 0;
            this.StatusBar1.Items[1].Text = string.Empty;

            WindowState = FormManager.GetDefaultWindowState(this);
        }

        /// <summary>
        /// Only closes started by the user, Windows shutdown or Task Manager ask about saving;
        /// other close reasons close without asking. Cancel keeps the form open, Yes saves and
        /// keeps it open if the save left Changes non-zero, and No lets it close with the edits
        /// unsaved.
        /// </summary>
        private void ServiceContracts_FormClosing(Object eventSender, System.Windows.Forms.FormClosingEventArgs eventArgs)
        {
            System.Windows.Forms.CloseReason CloseMode = eventArgs.CloseReason;
            if (CloseMode == System.Windows.Forms.CloseReason.WindowsShutDown
                || CloseMode == System.Windows.Forms.CloseReason.UserClosing
                || CloseMode == System.Windows.Forms.CloseReason.TaskManagerClosing)
            {
                switch ((MsgBoxResult)FormManager.Frm_Ext_Msg(Changes))
                {
                    case MsgBoxResult.Cancel:
                        eventArgs.Cancel = true;
                        break;
                    case MsgBoxResult.Yes:
                        this.Mnu_Save_Click(this.Mnu_Save, eventArgs);
                        if (Changes != 0)
                            eventArgs.Cancel = true;
                        break;
                }
            }
        }

        /// <summary>
        /// Realigns each grid's lookup button and overlay editor, then recomputes the title from
        /// the saved caption and the new width. It returns at once while InitializeComponent is
        /// running.
        /// </summary>
        private void ServiceContracts_Resize(System.Object eventSender, System.EventArgs eventArgs)
        {
            if (isInitializingComponent)
            {
                return;
            }
            Grid1.Redraw = false;
            Grid2.Redraw = false;
            GridManager.Grd_Scrl(this.Grid1, this.Btn_Gtx[1], this.Text2);
            GridManager.Grd_Scrl(this.Grid2, this.Btn_Gtx[2], this.Text3);
            Grid1.Redraw = true;
            Grid2.Redraw = true;

            // change the text of the form title according to the form width
            this.Text = FormManager.GetDynamicWindowTitle(formBasicCaption, this.Width, this.Font, this.ControlBox, this.MinimizeBox, this.MaximizeBox);
        }

        /// <summary>
        /// Disposes the pop-up menu, lets Frm_Unl_Glb release the form, and clears the lookup
        /// filter so that later lookups are not limited to this form's client.
        /// </summary>
        private void ServiceContracts_Closed(System.Object eventSender, System.EventArgs eventArgs)
        {
            popup.Dispose();
            FormManager.Frm_Unl_Glb(this);
            GlobalConstants.WndSql = "";
            GlobalConstants.WndSrc = 0;
        }

        private void Grid1_ColResize(System.Object eventSender, System.EventArgs eventArgs)
        {
            GridManager.Grd_Col_Sze(this.Btn_Gtx[1], Grid1, Text2);
        }

        /// <summary>
        /// Refuses with a message and returns focus to the coverage combo when locations are not
        /// allowed. Otherwise it sets the client filter before Grd_Dbc, so a lookup opened from
        /// there lists only that client's locations.
        /// </summary>
        private void Grid1_DblClick(System.Object eventSender, System.EventArgs eventArgs)
        {
            if (GridWarningDisplayed(true, true))
            {
                FormManager.Frm_Set_Fcs(this.Dsp_Cmb);
                return;
            }

            GlobalConstants.WndSql = "recnum = " + GlobalConstants.ClnLoc;
            GlobalConstants.WndSrc = 1;
            GridManager.Grd_Dbc(Grid1, Text2);
        }

        /// <summary>
        /// Returns true when the coverage combo forbids the grid: the locations grid needs coverage
        /// 2 and the equipment grid needs coverage 3, so with coverage 1 both calls return true.
        /// With displayMessage false the row/column change handlers check silently, while keyboard
        /// and mouse handlers explain the refusal.
        /// </summary>
        private bool GridWarningDisplayed(bool isLocationsGrid, bool displayMessage)
        {
            int SrbCon = default(int);
            bool GridInvalid = false;

            SrbCon = (int)MBString.Str_Num_Val(Dsp_Cmb.Text);

            if (isLocationsGrid == true)
            {
                if (SrbCon != 2)
                {
                    GridInvalid = true;
                    if (displayMessage)
                        ZalriRix.Messaging.MBMessageBox.mbMsgBox("The Locations grid is only available when contract coverage is '2 - Specified Locations Only'.");
                }
            }
            else
            {
                if (SrbCon != 3)
                {
                    GridInvalid = true;
                    if (displayMessage)
                        ZalriRix.Messaging.MBMessageBox.mbMsgBox("The Equipment grid is only available when contract coverage is '3 - Specified Equipment Only'.");
                }
            }

            return GridInvalid;
        }

        /// <summary>
        /// When focus arrives on row 1, the row/column change handling runs directly, so the
        /// overlay and status-bar sum are set up for that row.
        /// </summary>
        private void Grid1_Enter(System.Object eventSender, System.EventArgs eventArgs)
        {
            GridManager.Grd_Gfc(Grid1);

            if (Grid1.Row == 1)
                Grid1_RowColChange(Grid1, new System.EventArgs());
        }

        /// <summary>
        /// In column 1 the listed keys set the client filter before Grd_Dwn, so a lookup those keys
        /// open is limited to the client's locations. F8 with a single cell selected (Col equals
        /// ColSel and Row equals RowSel) imports the pick list instead, and every other key goes to
        /// Grd_Dwn with the Grid1 overlay and lookup button.
        /// </summary>
        private void Grid1_KeyDownEvent(System.Object eventSender, System.Windows.Forms.KeyEventArgs eventArgs)
        {
            switch (Grid1.Col)
            {
                case 1:
                    switch (eventArgs.KeyCode)
                    {
                        case System.Windows.Forms.Keys.MButton:
                        case System.Windows.Forms.Keys.XButton1:
                        case System.Windows.Forms.Keys.XButton2:
                        case System.Windows.Forms.Keys.F4:
                        case System.Windows.Forms.Keys.F5:
                        case System.Windows.Forms.Keys.F6:
                        case System.Windows.Forms.Keys.F9:
                            GlobalConstants.WndSql = "recnum = " + GlobalConstants.ClnLoc;
                            GlobalConstants.WndSrc = 1;
                            break;
                    }
                    break;
            }

            if (eventArgs.KeyCode == System.Windows.Forms.Keys.F8 && Grid1.Col == Grid1.ColSel && Grid1.Row == Grid1.RowSel)
            {
                GridPop = 1;
                using (NorveTor.SQL.Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
                {
                    Pck_Lst(connection);
                }
            }
            else
            {
                int ColPrv = 0;
                GridManager.Grd_Dwn(ref ColPrv, 0, ref Changes, Grid1, Text2, eventArgs.KeyCode, eventArgs.Modifiers, Btn_Gtx[1]);
            }
        }

        /// <summary>
        /// Typing into a forbidden grid empties the overlay and returns focus to the combo. A '?'
        /// in column 1 sets the client filter first, and the key then goes to Grd_Prs with the
        /// overlay, the lookup button and Changes by reference.
        /// </summary>
        private void Grid1_KeyPressEvent(System.Object eventSender, System.Windows.Forms.KeyPressEventArgs eventArgs)
        {
            if (GridWarningDisplayed(true, true))
            {
                Text2.Text = string.Empty;
                FormManager.Frm_Set_Fcs(this.Dsp_Cmb);
                return;
            }

            int KeyAscii = eventArgs.KeyChar;
            if (eventArgs.KeyChar == '?' && Grid1.Col == 1)
            {
                GlobalConstants.WndSql = "recnum = " + GlobalConstants.ClnLoc;
                GlobalConstants.WndSrc = 1;
            }
            GridManager.Grd_Prs(ref KeyAscii, Grid1, Text2, ref Changes, Btn_Gtx[1]);
            return;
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
        /// Records Grid1 as the pop-up target, then lets Grd_Mse_Dwn handle the press with the
        /// shared menus and the item list in the string; Grid2 passes a shorter list.
        /// </summary>
        private void Grid1_MouseDownEvent(System.Object eventSender, System.Windows.Forms.MouseEventArgs eventArgs)
        {
            GridPop = 1;
            GridManager.Grd_Mse_Dwn(eventArgs.Button, ref Mnu_PopUp, Btn_Gtx[1], Grid1, Text2, this, "12,13,14,16,17,18,19,21,22", ref TextPop, new System.Drawing.Point(eventArgs.X, eventArgs.Y), ref popup);
        }

        /// <summary>
        /// Shows the sum of the selected cells in the second status-bar item.
        /// </summary>
        private void Grid1_MultiCellSelectionChanged(System.Object Sender, System.EventArgs e)
        {
            StatusBar1.Items[1].Text = Grid1.GetTextForSumOfSelectedCells(true);
        }

        /// <summary>
        /// Skips overlay positioning silently when locations are not allowed. Otherwise it moves
        /// Text2 and the lookup button to the new cell, passing whether the record-number field is
        /// enabled, and refreshes the sum.
        /// </summary>
        private void Grid1_RowColChange(System.Object eventSender, System.EventArgs eventArgs)
        {
            if (GridWarningDisplayed(true, false))
            {
                return;
            }

            GridManager.Grd_Chg(Btn_Gtx[1], Text2, Grid1, Text1[0].Enabled);
            StatusBar1.Items[1].Text = Grid1.GetTextForSumOfSelectedCells(true);
        }

        /// <summary>
        /// Lets Grd_Scrl realign Text2 and the lookup button after scrolling.
        /// </summary>
        private void Grid1_Scroll(System.Object eventSender, System.Windows.Forms.ScrollEventArgs eventArgs)
        {
            GridManager.Grd_Scrl(Grid1, Btn_Gtx[1], Text2);
        }

        private void Grid2_ColResize(System.Object eventSender, System.EventArgs eventArgs)
        {
            GridManager.Grd_Col_Sze(this.Btn_Gtx[2], Grid2, Text3);
        }

        /// <summary>
        /// Same flow as Grid1_DblClick for equipment; the equipment filter is written only while
        /// column 1 is current.
        /// </summary>
        private void Grid2_DblClick(System.Object eventSender, System.EventArgs eventArgs)
        {
            if (GridWarningDisplayed(false, true))
            {
                FormManager.Frm_Set_Fcs(this.Dsp_Cmb);
                return;
            }

            if (Grid2.Col == 1)
                GlobalConstants.WndSql = "recnum = " + GlobalConstants.ClnEqp;
            GlobalConstants.WndSrc = 1;
            GridManager.Grd_Dbc(Grid2, Text3);
        }

        private void Grid2_Enter(System.Object eventSender, System.EventArgs eventArgs)
        {
            GridManager.Grd_Gfc(Grid2);
        }

        /// <summary>
        /// Same key handling as Grid1_KeyDownEvent, but with ClnEqp, Text3 and Btn_Gtx[2], and
        /// GridPop 2 for F8.
        /// </summary>
        private void Grid2_KeyDownEvent(System.Object eventSender, System.Windows.Forms.KeyEventArgs eventArgs)
        {
            switch (Grid2.Col)
            {
                case 1:
                    switch (eventArgs.KeyCode)
                    {
                        case System.Windows.Forms.Keys.MButton:
                        case System.Windows.Forms.Keys.XButton1:
                        case System.Windows.Forms.Keys.XButton2:
                        case System.Windows.Forms.Keys.F4:
                        case System.Windows.Forms.Keys.F5:
                        case System.Windows.Forms.Keys.F6:
                        case System.Windows.Forms.Keys.F9:
                            GlobalConstants.WndSql = "recnum = " + GlobalConstants.ClnEqp;
                            GlobalConstants.WndSrc = 1;
                            break;
                    }
                    break;
            }

            if (eventArgs.KeyCode == System.Windows.Forms.Keys.F8 && Grid2.Col == Grid2.ColSel && Grid2.Row == Grid2.RowSel)
            {
                GridPop = 2;
                using (NorveTor.SQL.Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
                {
                    Pck_Lst(connection);
                }
            }
            else
            {
                int ColPrv = 0;
                GridManager.Grd_Dwn(ref ColPrv, 0, ref Changes, Grid2, Text3, eventArgs.KeyCode, eventArgs.Modifiers, Btn_Gtx[2]);
            }
        }

        /// <summary>
        /// Same flow as Grid1_KeyPressEvent for the equipment grid: on '?' the filter is written
        /// only in column 1, and the key then goes to Grd_Prs with Text3.
        /// </summary>
        private void Grid2_KeyPressEvent(System.Object eventSender, System.Windows.Forms.KeyPressEventArgs eventArgs)
        {
            if (GridWarningDisplayed(false, true))
            {
                Text2.Text = string.Empty;
                FormManager.Frm_Set_Fcs(this.Dsp_Cmb);
                return;
            }

            int KeyAscii = eventArgs.KeyChar;
            if (eventArgs.KeyChar == '?')
            {
                if (Grid2.Col == 1)
                    GlobalConstants.WndSql = "recnum = " + GlobalConstants.ClnEqp;
                GlobalConstants.WndSrc = 1;
            }
            GridManager.Grd_Prs(ref KeyAscii, Grid2, Text3, ref Changes, Btn_Gtx[2]);
            return;
        }

        /// <summary>
        /// When focus leaves a filled equipment-number cell, column 2 is filled with the location
        /// of that equipment. srveqp is read by client number (recnum) and eqpnum to get locnum;
        /// when that is non-zero, srvloc is read by client number and locnum for locnme. Example:
        /// equipment 12 at location 3 named Main Office writes "3 - Main Office". Nothing is read
        /// while Grid2.Redraw is false, as during the clears in Dsp_Grd and Mnu_New_Click, and
        /// Grd_Lvc runs in every case.
        /// </summary>
        private void Grid2_LeaveCell(System.Object eventSender, System.EventArgs eventArgs)
        {
            string cAlnNme = string.Empty;
            string SQLQuery = string.Empty;
            decimal coverLoc = default(decimal);
            string SQLFields = string.Empty;
            decimal coverEqu = default(decimal);
            decimal covrLoc = default(decimal);

            if (Grid2.Redraw)
            {
                if (Grid2.Col == 1 && Grid2.get_TextMatrix(Grid2.Row, 1) != "")
                {
                    // covrLoc holds the client number from Text1[1], used as the recnum key in
                    // both reads.
                    covrLoc = MBString.Str_Num_Val(Text1[1].Text);
                    coverEqu = MBString.Str_Num_Val(Grid2.get_TextMatrix(Grid2.Row, 1));

                    System.Collections.Generic.Dictionary<string, string> primaryKeyValues = new System.Collections.Generic.Dictionary<string, string>();
                    primaryKeyValues.Add("recnum", covrLoc.ToString());
                    primaryKeyValues.Add("eqpnum", coverEqu.ToString());
                    using (NorveTor.SQL.Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
                    {
                        coverLoc = MBString.Str_Num_Val(MiddleMan.GetField(connection, "srveqp", "locnum", primaryKeyValues));
                        // When locnum comes back as 0, column 2 is left unchanged.
                        if (coverLoc != 0)
                        {
                            primaryKeyValues = new System.Collections.Generic.Dictionary<string, string>();
                            primaryKeyValues.Add("recnum", covrLoc.ToString());
                            primaryKeyValues.Add("locnum", coverLoc.ToString());
                            cAlnNme = MiddleMan.GetField(connection, "srvloc", "locnme", primaryKeyValues);

                            Grid2.set_TextMatrix(Grid2.Row, 2, coverLoc.ToString().Trim() + " - " + cAlnNme);
                        }
                    }
                }
            }

            GridManager.Grd_Lvc(Grid2);
        }

        private void Grid2_Leave(System.Object eventSender, System.EventArgs eventArgs)
        {
            GridManager.Grd_Lfc(Grid2, Text3, Btn_Gtx[2]);
        }

        /// <summary>
        /// Same as Grid1_MouseDownEvent for Grid2, with its own item list.
        /// </summary>
        private void Grid2_MouseDownEvent(System.Object eventSender, System.Windows.Forms.MouseEventArgs eventArgs)
        {
            GridPop = 2;
            GridManager.Grd_Mse_Dwn(eventArgs.Button, ref Mnu_PopUp, Btn_Gtx[2], Grid2, Text3, this, "12,13,21,22", ref TextPop, new System.Drawing.Point(eventArgs.X, eventArgs.Y), ref popup);
        }

        private void Grid2_MultiCellSelectionChanged(System.Object Sender, System.EventArgs e)
        {
            StatusBar1.Items[1].Text = Grid2.GetTextForSumOfSelectedCells(true);
        }

        /// <summary>
        /// Same as Grid1_RowColChange for the equipment grid.
        /// </summary>
        private void Grid2_RowColChange(System.Object eventSender, System.EventArgs eventArgs)
        {
            if (GridWarningDisplayed(false, false))
            {
                return;
            }

            GridManager.Grd_Chg(Btn_Gtx[2], Text3, Grid2, Text1[0].Enabled);
            StatusBar1.Items[1].Text = Grid2.GetTextForSumOfSelectedCells(true);
        }

        private void Grid2_Scroll(System.Object eventSender, System.EventArgs eventArgs)
        {
            GridManager.Grd_Scrl(Grid2, Btn_Gtx[2], Text3);
        }

        /// <summary>
        /// Opens help at this form's HelpContextID, set to 605 in InitializeComponent, for the
        /// current product edition; the HelpManager is disposed when the call returns.
        /// </summary>
        public void mnu_Context_Click(Object eventSender, System.EventArgs eventArgs)
        {
            using (ZalriRix.HelpViewer.HelpManager helpManager = new ZalriRix.HelpViewer.HelpManager(ZalriRix.HelpViewer.HelpSystem.RalviZo, GateKeeper.GetProductEdition()))
            {
                helpManager.ShowHelp(HelpContextID);
            }
        }

        /// <summary>
        /// Stores a snapshot of the form's values for a later Paste.
        /// </summary>
        public void Mnu_Copy_Click(Object eventSender, System.EventArgs eventArgs)
        {
            CpyTxt = FormManager.Frm_Cpy_Txt(this);
        }

        /// <summary>
        /// Counts records through Dbs_Rcd_Cnt for ThsFle and reports the result, for example "42
        /// records found.".
        /// </summary>
        public void Mnu_Count_Click(Object eventSender, System.EventArgs eventArgs)
        {
            using (NorveTor.SQL.Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
            {
                int Cnt = default(int);

                Cnt = DBFunctions.Dbs_Rcd_Cnt(connection, ThsFle);
                ZalriRix.Messaging.MBMessageBox.mbMsgBox(Cnt.ToString() + " records found.");
            }
        }

        /// <summary>
        /// Deletes the displayed contract. It checks delete rights, keeps a copy of the values in
        /// CpyTxt so they can still be pasted, and asks for confirmation. Then, in one transaction,
        /// it removes the location lines (srcnlc) and equipment lines (srcneq) with that record
        /// number before the header row. Commit happens only after Dbs_Del_Rcd succeeds; if that
        /// fails the method returns without committing. SQL errors are logged and reported, and the
        /// form keeps its contents.
        /// </summary>
        public void Mnu_Delete_Click(Object eventSender, System.EventArgs eventArgs)
        {
            int iErr = 0;

            string sMsg = string.Empty;
            string SQLQuery = string.Empty;
            string Cmd2 = string.Empty;
            if (UserMessages.MessageStrings.Displayed_No_Delete_Right_Message(GlobalConstants.CurUsr, mblnHasFormDeleteRights))
            {
                return;
            }

            CpyTxt = FormManager.Frm_Cpy_Txt(this);

            // The record number is taken from the record-number field and passed through
            // Str_Num_Val before it goes into the delete queries.
            var deletedID = MBString.Str_Num_Val(Text1[0].Text).ToString();
            if (DBFunctions.Dbs_Cnf_Del())
            {
                using (NorveTor.SQL.Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
                {
                    try
                    {
                        using (NorveTor.SQL.Transaction trans = connection.BeginTransaction())
                        {
                            SQLQuery = "Select recnum from srcnlc Where recnum = " + deletedID;
                            MiddleMan.DeleteRecords(trans, SQLQuery);

                            SQLQuery = "Select recnum from srcneq Where recnum = " + deletedID;
                            MiddleMan.DeleteRecords(trans, SQLQuery);

                            System.Collections.Generic.Dictionary<string, string> primaryKeyValues = new System.Collections.Generic.Dictionary<string, string>();
                            primaryKeyValues.Add("recnum", deletedID);

                            if (!DBFunctions.Dbs_Del_Rcd(trans, ThsFle, primaryKeyValues, iErr))
                            {
                                return;
                            }

                            // Changes is cleared before Mnu_New_Click so that clearing the form
                            // raises no save prompt.
                            Changes = 0;
                            trans.Commit();
                            this.Mnu_New_Click(this.Mnu_New, eventArgs);
                        }
                    }
                    catch (NorveTor.SQL.Exceptions.SQLException e)
                    {
                        Log.Exception(e);
                        MessageStrings.ShowSQLErrorMessage(e.Message);
                    }
                }
            }
        }

        /// <summary>
        /// Same save prompt as Mnu_New_Click, followed by Close; a failed save keeps the form open.
        /// </summary>
        public void Mnu_Exit_Click(Object eventSender, System.EventArgs eventArgs)
        {
            switch ((MsgBoxResult)FormManager.Frm_Ext_Msg(Changes))
            {
                case MsgBoxResult.Cancel:
                    return;
                case MsgBoxResult.Yes:
                    this.Mnu_Save_Click(this.Mnu_Save, eventArgs);
                    if (Changes != 0)
                        return;
                    break;
            }

            this.Close();
        }

        /// <summary>
        /// Shows the shared Queries form for the srvcnt table with QGrdDrill set to 1. FndQry is -1
        /// during that call and reset to 0 once Frm_Shw_Frm returns.
        /// </summary>
        public void Mnu_Find_Click(Object eventSender, System.EventArgs eventArgs)
        {
            GlobalConstants.FndQry = -1;
            GlobalConstants.DlgTxt = ThsFle;
            GlobalConstants.QGrdDrill = 1;
            FormManager.Frm_Shw_Frm(Common.Queries.DefInstance, 1);
            GlobalConstants.FndQry = 0;
        }

        public void mnu_Help_Click(Object eventSender, System.EventArgs eventArgs)
        {
        }

        /// <summary>
        /// Clears the form after the usual save prompt: Cancel stops, Yes saves and stops if
        /// Changes is still non-zero, and No discards the edits. After clearing, Delete is disabled
        /// and Paste enabled, both grid labels and lookup buttons are disabled, the lookup filter
        /// and remembered coverage are reset, and the client number passed in at load is restored.
        /// </summary>
        public void Mnu_New_Click(Object eventSender, System.EventArgs eventArgs)
        {
            switch ((MsgBoxResult)FormManager.Frm_Ext_Msg(Changes))
            {
                case MsgBoxResult.Cancel:
                    return;
                case MsgBoxResult.Yes:
                    this.Mnu_Save_Click(this.Mnu_Save, eventArgs);
                    if (Changes != 0)
                        return;
                    break;
            }

            // Redraw is off while the form and both grids are cleared, so they repaint only once.
            Grid1.Redraw = false;
            Grid2.Redraw = false;
            FormManager.Frm_Clr_Frm(this, ref Changes);
            ImportantNotes.Visible = false;
            GridManager.Grd_Clr_New(Btn_Gtx[1], Grid1);
            GridManager.Grd_Clr_New(Btn_Gtx[2], Grid2);
            Grid1.Redraw = true;
            Grid2.Redraw = true;

            this.mbToolBar1.SetCommandButtonEnablement("btnCut", false);
            this.Mnu_Delete.Enabled = false;
            this.mbToolBar1.SetCommandButtonEnablement("btnPaste", true);
            this.Mnu_Paste.Enabled = true;

            Label1[0].Enabled = false;
            Label1[1].Enabled = false;
            this.Btn_Gtx[1].Enabled = false;
            this.Btn_Gtx[2].Enabled = false;
            GlobalConstants.WndSql = "";
            LstDspCmb = "";
            GlobalConstants.WndSrc = 0;
            // Restored after Frm_Clr_Frm, so a cleared form still belongs to the client it was
            // opened for.
            Text1[1].Text = SrvAc;
        }

        /// <summary>
        /// Keeps the note text from before editing and lets Frm_Edt_Nte edit the hidden notes field
        /// Text1[14] and update Changes. It then either refreshes the important-notes panel,
        /// passing the old text to DisplayImportantNote, or hides the panel when
        /// HideImportantNotesPopUpOnSave is set.
        /// </summary>
        public void Mnu_Notes_Click(Object eventSender, System.EventArgs eventArgs)
        {
            string oldValue = Text1[14].Text;
            FormManager.Frm_Edt_Nte(Text1[14], ref Changes);
            if (!GlobalConstants.HideImportantNotesPopUpOnSave)
            {
                DisplayImportantNote(oldValue);
            }
            else
            {
                this.ImportantNotes.Visible = false;
            }
        }

        /// <summary>
        /// Writes the values saved by Copy or Delete into this form through Frm_Pst_Txt, which
        /// receives Changes by reference.
        /// </summary>
        public void Mnu_Paste_Click(Object eventSender, System.EventArgs eventArgs)
        {
            FormManager.Frm_Pst_Txt(ThsFle, ref Changes, this, CpyTxt);
        }

        /// <summary>
        /// Runs a pop-up command for the grid chosen by GridPop, picked by the sender's index in
        /// Mnu_Pop. Index 0 opens the lookup window with the client filter, 1 sends F6 to the
        /// focused control, 2 imports the pick list, and other indexes go to Grd_Btn. Afterwards
        /// Grd_Pop_Fcs uses TextPop to settle focus between the overlay and the grid.
        /// </summary>
        public void Mnu_Pop_Click(Object eventSender, System.EventArgs eventArgs)
        {
            Grid1.Refresh();

            GlobalConstants.WndSql = "";

            switch (GridPop)
            {
                case 1:
                    object[] argsender = Mnu_Pop;
                    int argIndex1 = Array.IndexOf(argsender, eventSender);
                    switch (argIndex1)
                    {
                        case 0:
                            GlobalConstants.WndSql = "recnum = " + GlobalConstants.ClnLoc;
                            GlobalConstants.WndSrc = 1;
                            GridManager.Grd_Wnd(Grid1, Text2, ref Changes);
                            break;
                        case 1:
                            SendKeys.Send("{F6}");
                            break;
                        case 2:
                            using (NorveTor.SQL.Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
                            {
                                Pck_Lst(connection);
                            }
                            break;
                        default:
                            GridManager.Grd_Btn(Grid1, Array.IndexOf(Mnu_Pop, eventSender), ref Changes, Text2, Btn_Gtx[1]);
                            break;
                    }
                    GridManager.Grd_Pop_Fcs(TextPop, Text2, Grid1);
                    break;

                case 2:

                    object[] argsender1 = Mnu_Pop;
                    int argIndex = Array.IndexOf(argsender1, eventSender);
                    switch (argIndex)
                    {
                        // In the equipment grid, column 1 filters by ClnEqp and any other column
                        // by ClnLoc; after load or Dsp_Rcd both hold the same client number.
                        case 0:
                            if (Grid2.Col == 1)
                                GlobalConstants.WndSql = "recnum = " + GlobalConstants.ClnEqp;
                            else
                                GlobalConstants.WndSql = "recnum = " + GlobalConstants.ClnLoc;
                            GlobalConstants.WndSrc = 1;
                            GridManager.Grd_Wnd(Grid2, Text3, ref Changes);
                            break;
                        case 1:
                            SendKeys.Send("{F6}");
                            break;
                        case 2:
                            using (NorveTor.SQL.Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
                            {
                                Pck_Lst(connection);
                            }
                            break;
                        default:
                            GridManager.Grd_Btn(Grid2, Array.IndexOf(Mnu_Pop, eventSender), ref Changes, Text3, Btn_Gtx[2]);
                            break;
                    }
                    GridManager.Grd_Pop_Fcs(TextPop, Text3, Grid2);
                    break;
            }
        }

        public void Mnu_Print_Click(Object eventSender, System.EventArgs eventArgs)
        {
            switch ((MsgBoxResult)FormManager.Frm_Ext_Msg(Changes))
            {
                case MsgBoxResult.Cancel:
                    return;
                case MsgBoxResult.Yes:
                    this.Mnu_Save_Click(this.Mnu_Save, eventArgs);
                    if (Changes != 0)
                        return;
                    break;
            }

            GlobalConstants.RptMn1 = 3;
            GlobalConstants.RptMn2 = 6;
            GlobalConstants.RptMn3 = 7;
            FormManager.Frm_Shw_Frm(ReportPrinting.DefInstance, Convert.ToInt32(Modal));
        }

        /// <summary>
        /// After the save prompt, displays the record returned by Frm_Lst_Rcd, which takes LstRcd
        /// by reference, and then moves focus on.
        /// </summary>
        public void Mnu_Recall_Click(Object eventSender, System.EventArgs eventArgs)
        {
            int iExitCode = FormManager.Frm_Ext_Msg(Changes);
            switch ((MsgBoxResult)iExitCode)
            {
                case MsgBoxResult.Cancel:
                    return;
                case MsgBoxResult.Yes:
                    this.Mnu_Save_Click(this.Mnu_Save, eventArgs);
                    if (Changes != 0)
                        return;
                    break;
            }

            using (NorveTor.SQL.Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
            {
                Dsp_Rcd(connection, FormManager.Frm_Lst_Rcd(ref LstRcd, this));
            }

            FormManager.Frm_Nxt_Tab(this);
        }

        /// <summary>
        /// Saves only when Changes is -1, and only after the security check, the Frm_Vfy_Txt field
        /// check and Dbs_Grd_Vld on both grids pass. Any failure returns with Changes still -1,
        /// which callers read as a failed save. The header and grid lines are written in one
        /// transaction: Dbs_Sav_Frm returns the record number and an id reference, and SaveGrid
        /// writes srcnlc and srcneq keyed by that id reference, the record number and the client
        /// number. On success Changes becomes 0 and the form is cleared.
        /// </summary>
        public void Mnu_Save_Click(Object eventSender, System.EventArgs eventArgs)
        {
            string PrvRcd = string.Empty;
            string Tmp = string.Empty;
            string cSQLStmt = string.Empty;
            decimal RcdNum = default(decimal);
            string cPrimary = string.Empty;
            decimal iContractNumber = default(decimal);

            if (ZalriRix.MasterBuilder.UserMessages.MessageStrings.Sec_Msg(GlobalConstants.CurUsr, FrmSave)) { return; }

            if ((Changes == -1))
            {
                // The record-number field's value is passed to Frm_Vfy_Txt; a result of 0 aborts
                // the save.
                iContractNumber = MBString.Str_Num_Val(Text1[0].Text);
                if ((FormManager.Frm_Vfy_Txt(this, iContractNumber) == 0)) return;

                if ((ZalriRix.MasterBuilder.Data.DBFunctions.Dbs_Grd_Vld(Grid1, 0, false) != 0)) return;
                if ((ZalriRix.MasterBuilder.Data.DBFunctions.Dbs_Grd_Vld(Grid2, 0, false) != 0)) return;

                using (var connection = DatabaseConnection.singleton.Database.CreateConnection())
                {
                    try
                    {
                        using (var trans = connection.BeginTransaction())
                        {
                            string idref = string.Empty;

                            RcdNum = ZalriRix.MasterBuilder.Data.DBFunctions.Dbs_Sav_Frm(trans, ref LstRcd, ThsFle, this, "", out idref);

                            // A record number of 0 means the header was not saved; rolling back
                            // and returning here means no grid line is written without its header.
                            if ((RcdNum == 0))
                            {
                                trans.Rollback();
                                return;
                            }

                            var primaryKeyValues = new System.Collections.Generic.Dictionary<string, string>();
                            primaryKeyValues.Add("_idref", idref);
                            primaryKeyValues.Add("recnum", RcdNum.ToString());
                            primaryKeyValues.Add("clnnum", MBString.Str_Num_Val(Text1[1].Text).ToString());

                            DBFunctions.SaveGrid(trans, "srcnlc", Grid1, primaryKeyValues);
                            DBFunctions.SaveGrid(trans, "srcneq", Grid2, primaryKeyValues);

                            trans.Commit();
                        }
                    }
                    catch (NorveTor.SQL.Exceptions.SQLException e)
                    {
                        // SQL errors are logged and shown, and returning leaves Changes at -1 so
                        // that the edits stay for another attempt.
                        Log.Exception(e);
                        MessageStrings.ShowSQLErrorMessage(e.Message);
                        return;
                    }
                }

                // When AssNew is -1, the new record number is reported through
                // Dbs_Sav_Frm_AssNewMsg before the form is cleared.
                if (GlobalConstants.AssNew == -1)
                {
                    ZalriRix.MasterBuilder.Data.DBFunctions.Dbs_Sav_Frm_AssNewMsg(RcdNum);
                }
                Changes = 0;
                this.Mnu_New_Click(this.Mnu_New, eventArgs);
            }
        }

        /// <summary>
        /// For the grid overlays, undo goes through Grd_Ctl with the Z key code; any other focused
        /// control receives Ctrl+Z through SendKeys.
        /// </summary>
        public void Mnu_Undo_Click(Object eventSender, System.EventArgs eventArgs)
        {
            switch (this.ActiveControl.Name.ToUpper())
            {
                case "TEXT2":
                    GridManager.Grd_Ctl(Grid1, Text2, (int)System.Windows.Forms.Keys.Z, 2);
                    break;

                case "TEXT3":
                    GridManager.Grd_Ctl(Grid2, Text3, (int)System.Windows.Forms.Keys.Z, 2);
                    break;

                default:
                    System.Windows.Forms.SendKeys.Send("^Z");
                    break;
            }
        }

        private void Text1_Enter(System.Object eventSender, System.EventArgs eventArgs)
        {
            object[] argsender = Text1;
            switch (Array.IndexOf(argsender, eventSender))
            {
                case 8:
                    if (Text1[3].Text != "")
                    {
                        GlobalConstants.JobAct = MBString.Str_Num_Val(Text1[3].Text).ToString();
                        GlobalConstants.WndSql = "recnum = " + MBString.Str_Num_Val(Text1[3].Text).ToString();
                        GlobalConstants.WndSrc = 1;
                    }
                    else
                    {
                        GlobalConstants.JobAct = "";
                        GlobalConstants.WndSql = "";
                        GlobalConstants.WndSrc = 0;
                    }
                    break;
                default:
                    // Header fields reach this branch and clear the lookup filter, so lookups
                    // opened from them are not limited by a grid's client filter.
                    GlobalConstants.WndSql = "";
                    GlobalConstants.WndSrc = 0;
                    break;
            }
            // Focus arrived in a field normally, so any pending skip flag from a button hover is
            // dropped.
            LstFcs = 0;
            object[] argsender1 = Text1;
            FormManager.Frm_Txt_Gfc(ref Changes, Text1[Array.IndexOf(argsender1, eventSender)]);
        }

        private void Text1_KeyDown(System.Object eventSender, System.Windows.Forms.KeyEventArgs eventArgs)
        {
            int KeyCode = (int)eventArgs.KeyCode;
            // Modifier bits sit above the 16-bit key code, so dividing KeyData by 0x10000 gives 1
            // for Shift, 2 for Control and 4 for Alt, added together. Example: Ctrl+Shift+A is
            // 0x30041, which gives 3.
            int Shift = (int)eventArgs.KeyData / 0x10000;
            LstFcs = 0;
            object[] argsender = Text1;
            FormManager.Frm_Key_Dwn(Text1[Array.IndexOf(argsender, eventSender)], KeyCode, Shift, ref Changes);
        }

        /// <summary>
        /// Frm_Txt_Lng receives the key and Changes by reference; if it sets the key to 0, the
        /// event is marked handled and the character becomes '\0'.
        /// </summary>
        private void Text1_KeyPress(System.Object eventSender, System.Windows.Forms.KeyPressEventArgs eventArgs)
        {
            int KeyAscii = eventArgs.KeyChar;
            object[] argsender = Text1;
            FormManager.Frm_Txt_Lng(ref Changes, ref KeyAscii, Text1[Array.IndexOf(argsender, eventSender)]);

            if (KeyAscii == 0)
            {
                eventArgs.Handled = true;
            }

            eventArgs.KeyChar = Convert.ToChar(KeyAscii);
        }

        /// <summary>
        /// When LstFcs is -1 the check is skipped once and LstFcs is reset. Otherwise the field
        /// goes through Frm_Txt_Lfc. If this form is still the active form (compared by title) and
        /// the field left is the enabled, non-empty record-number field, that record is loaded, so
        /// typing 42 there and leaving displays record 42.
        /// </summary>
        private void Text1_Leave(System.Object eventSender, System.EventArgs eventArgs)
        {
            decimal LstFld = default(decimal);
            int iErr = 0;
            if (LstFcs == -1)
            {
                LstFcs = 0;
                return;
            }
            if (LstFcs == 0)
            {
                object[] argsender1 = Text1;
                iErr = FormManager.Frm_Txt_Lfc(Text1[Array.IndexOf(argsender1, eventSender)]);

                if (Form.ActiveForm != null)
                {
                    object[] argsender3 = Text1;
                    if (Text1[Array.IndexOf(argsender3, eventSender)].FindForm().Text == Form.ActiveForm.Text)
                    {
                        object[] argsender4 = Text1;
                        if ((Array.IndexOf(argsender4, eventSender) == 0 && (Text1[0].Enabled) && Text1[0].Text != ""))
                        {
                            LstFld = MBString.Str_Num_Val(Text1[0].Text);
                            using (NorveTor.SQL.Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
                            {
                                Dsp_Rcd(connection, LstFld);
                            }
                        }
                    }
                }
            }
        }

        #endregion

        /// <summary>
        /// Every change in the overlay is passed to Grd_Tbc together with Grid1.
        /// </summary>
        private void Text2_TextChanged(System.Object eventSender, System.EventArgs eventArgs)
        {
            GridManager.Grd_Tbc(Grid1, Text2);
        }

        private void Text2_Enter(System.Object eventSender, System.EventArgs eventArgs)
        {
            GridManager.Grd_Fcs(Grid1, this.Text2);
        }

        private void Text2_KeyDown(System.Object eventSender, System.Windows.Forms.KeyEventArgs eventArgs)
        {
            int KeyCode = (int)eventArgs.KeyCode;
            int Shift = (int)eventArgs.KeyData / 0x10000;

            // 119 is the key code of F8, the key Grid1_KeyDownEvent also uses for the pick list,
            // and it applies only when a single cell is selected. Other keys go to Grt_Dwn, which
            // receives Changes by reference.
            if (KeyCode == 119 && Grid1.Col == Grid1.ColSel && Grid1.Row == Grid1.RowSel)
            {
                GridPop = 1;
                using (NorveTor.SQL.Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
                {
                    Pck_Lst(connection);
                }
            }
            else
            {
                GridManager.Grt_Dwn(Grid1, this.Text2, KeyCode, ref Changes);
            }
        }

        /// <summary>
        /// When locations are not allowed, the key is swallowed, Text2 is emptied and focus returns
        /// to the combo. Otherwise Grd_Prt may rewrite or zero the key, and a zero key is
        /// swallowed.
        /// </summary>
        private void Text2_KeyPress(System.Object eventSender, System.Windows.Forms.KeyPressEventArgs eventArgs)
        {
            int KeyAscii = eventArgs.KeyChar;
            if (GridWarningDisplayed(true, true))
            {
                KeyAscii = 0;
                eventArgs.Handled = true;
                Text2.Text = string.Empty;
                FormManager.Frm_Set_Fcs(this.Dsp_Cmb);
                return;
            }
            using (NorveTor.SQL.Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
            {
                GridManager.Grd_Prt(connection, Grid1, Text2, ref Changes, ref KeyAscii);
                if (KeyAscii == 0)
                {
                    eventArgs.Handled = true;
                }

                eventArgs.KeyChar = Convert.ToChar(KeyAscii);
            }
        }

        /// <summary>
        /// Grt_Lfc handles leaving the overlay against Grid1 and its lookup button, and the overlay
        /// is hidden afterwards in every case.
        /// </summary>
        private void Text2_Leave(System.Object eventSender, System.EventArgs eventArgs)
        {
            int iErr = 0;

            iErr = GridManager.Grt_Lfc(Text2, Grid1, Btn_Gtx[1]);
            Text2.Visible = false;
        }

        private void Text2_MouseDown(System.Object eventSender, System.Windows.Forms.MouseEventArgs eventArgs)
        {
            // MouseButtons values start at bit 20, so dividing by 0x100000 gives 1 for Left, 2 for
            // Right and 4 for Middle, the numbering passed to Grt_Mse_Dwn.
            int Button = (int)eventArgs.Button / 0x100000;

            GridPop = 1;
            GridManager.Grt_Mse_Dwn(Button, Mnu_PopUp, Text2, Grid1, this, "12,13,14,16,17,18,19,21,22", ref TextPop);
        }

        private void Text3_TextChanged(System.Object eventSender, System.EventArgs eventArgs)
        {
            GridManager.Grd_Tbc(Grid2, Text3);
        }

        private void Text3_Enter(System.Object eventSender, System.EventArgs eventArgs)
        {
            GridManager.Grd_Fcs(Grid2, this.Text3);
        }

        /// <summary>
        /// Same F8 rule as Text2_KeyDown, applied to Grid2; no modifier value is computed here.
        /// </summary>
        private void Text3_KeyDown(System.Object eventSender, System.Windows.Forms.KeyEventArgs eventArgs)
        {
            int KeyCode = (int)eventArgs.KeyCode;

            if (KeyCode == 119 && Grid2.Col == Grid2.ColSel && Grid2.Row == Grid2.RowSel)
            {
                GridPop = 2;
                using (NorveTor.SQL.Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
                {
                    Pck_Lst(connection);
                }
            }
            else
            {
                GridManager.Grt_Dwn(Grid2, this.Text3, KeyCode, ref Changes);
            }
        }

        /// <summary>
        /// Same refusal and key handling as Text2_KeyPress, for the equipment grid and Text3.
        /// </summary>
        private void Text3_KeyPress(System.Object eventSender, System.Windows.Forms.KeyPressEventArgs eventArgs)
        {
            int KeyAscii = eventArgs.KeyChar;
            if (GridWarningDisplayed(false, true))
            {
                KeyAscii = 0;
                eventArgs.Handled = true;
                Text3.Text = string.Empty;
                FormManager.Frm_Set_Fcs(this.Dsp_Cmb);
                return;
            }
            using (NorveTor.SQL.Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
            {
                GridManager.Grd_Prt(connection, Grid2, Text3, ref Changes, ref KeyAscii);
                if (KeyAscii == 0)
                {
                    eventArgs.Handled = true;
                }

                eventArgs.KeyChar = Convert.ToChar(KeyAscii);
            }
        }

        /// <summary>
        /// Same as Text2_Leave, for Grid2 and its lookup button.
        /// </summary>
        private void Text3_Leave(Object eventSender, System.EventArgs eventArgs)
        {
            int iErr = 0;
            iErr = GridManager.Grt_Lfc(Text3, Grid2, Btn_Gtx[2]);
            Text3.Visible = false;
        }

        /// <summary>
        /// Same button decoding as Text2_MouseDown, with Grid2's shorter item list.
        /// </summary>
        private void Text3_MouseDown(System.Object eventSender, System.Windows.Forms.MouseEventArgs eventArgs)
        {
            int Button = (int)eventArgs.Button / 0x100000;

            GridPop = 2;
            GridManager.Grt_Mse_Dwn(Button, Mnu_PopUp, Text3, Grid2, this, "12,13,21,22", ref TextPop);
        }

        /// <summary>
        /// When equipment is not allowed, entering a cell shows the warning, disables the equipment
        /// lookup button and moves focus to the coverage combo, with Grd_Lvc run before and after
        /// the move.
        /// </summary>
        private void Grid2_EnterCell(System.Object Sender, System.EventArgs e)
        {
            if (GridWarningDisplayed(false, true))
            {
                this.Btn_Gtx[2].Enabled = false;
                GridManager.Grd_Lvc(Grid2);
                FormManager.Frm_Set_Fcs(this.Dsp_Cmb);
                GridManager.Grd_Lvc(Grid2);
                return;
            }
        }

        /// <summary>
        /// Same refusal as Grid2_EnterCell, raised by a mouse click.
        /// </summary>
        private void Grid2_Click(object sender, EventArgs e)
        {
            if (GridWarningDisplayed(false, true))
            {
                this.Btn_Gtx[2].Enabled = false;
                GridManager.Grd_Lvc(Grid2);
                FormManager.Frm_Set_Fcs(this.Dsp_Cmb);
                GridManager.Grd_Lvc(Grid2);
                return;
            }
        }

        /// <summary>
        /// Sets the width-fitted title. When a positive record number has been left in
        /// GlobalConstants.DlgDrl, it displays that record and empties DlgDrl so the record is not
        /// shown again.
        /// </summary>
        private void ServiceContracts_Shown(object sender, EventArgs e)
        {
            // change the text of the form title according to the form width
            this.Text = FormManager.GetDynamicWindowTitle(formBasicCaption, this.Width, this.Font, this.ControlBox, this.MinimizeBox, this.MaximizeBox);

            if (MBString.Str_Num_Val(GlobalConstants.DlgDrl) > 0)
            {
                using (NorveTor.SQL.Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
                {
                    Dsp_Rcd(connection, MBString.Str_Num_Val(GlobalConstants.DlgDrl));
                }
                GlobalConstants.DlgDrl = "";
            }
        }

        /// <summary>
        /// Same refusal as Grid2_EnterCell, for the locations grid and Btn_Gtx[1].
        /// </summary>
        private void Grid1_EnterCell(object Sender, EventArgs e)
        {
            if (GridWarningDisplayed(true, true))
            {
                this.Btn_Gtx[1].Enabled = false;
                GridManager.Grd_Lvc(Grid1);
                FormManager.Frm_Set_Fcs(this.Dsp_Cmb);
                GridManager.Grd_Lvc(Grid1);
                return;
            }
        }

        /// <summary>
        /// Same refusal as Grid1_EnterCell, raised by a mouse click.
        /// </summary>
        private void Grid1_Click(object sender, EventArgs e)
        {
            if (GridWarningDisplayed(true, true))
            {
                this.Btn_Gtx[1].Enabled = false;
                GridManager.Grd_Lvc(Grid1);
                FormManager.Frm_Set_Fcs(this.Dsp_Cmb);
                GridManager.Grd_Lvc(Grid1);
                return;
            }
        }

        private void ImportantNotes_VisibleChanged(object sender, EventArgs e)
        {
            if (!this.ImportantNotes.Visible && focusOnImportantNotes)
            {
                FormManager.Frm_Nxt_Tab(this);
            }
        }

        /// <summary>
        /// Hides the panel when the notes field is empty. Otherwise it asks GetImportantNotes for
        /// the text to show from the current notes and existingNotes, sets that text on the panel
        /// when it is non-empty, and hides the panel when nothing comes back.
        /// </summary>
        private void DisplayImportantNote(string existingNotes = "")
        {
            if (string.IsNullOrEmpty(Text1[14].Text))
            {
                this.ImportantNotes.Visible = false;
                return;
            }

            var importantNotes = MBString.GetImportantNotes(Text1[14].Text, existingNotes);

            if(!string.IsNullOrEmpty(importantNotes))
            {
                ImportantNotes.SetText(importantNotes);
            }
            else
            {
                ImportantNotes.Visible = false;
            }
        }

        #region important notes

        /// <summary>
        /// While the important-notes panel is visible, Enter or Escape hides it and returns true,
        /// so the key is consumed and never reaches the focused control; all other keys go through
        /// normal processing.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            focusOnImportantNotes = (this.ActiveControl == this.ImportantNotes);
            if (ImportantNotes.Visible)
            {
                if (keyData == Keys.Enter || keyData == Keys.Escape)
                {
                    ImportantNotes.Visible = false;
                    return true;
                }
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        #endregion
    }
}
