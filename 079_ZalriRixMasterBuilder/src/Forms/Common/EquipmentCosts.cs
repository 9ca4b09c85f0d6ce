/*
 * Shows the equipment cost lines of a ledger record in an editable grid, with a ledger total and a
 * running equipment total beneath it. The form opens in one of two modes, chosen in MyOnLoad. If
 * GlobalConstants.Glb_LgrRec is empty, the form is a child editor: it finds its parent form from
 * the handle and name the opener set, and its Save calls a named save method on that parent by
 * reflection. Otherwise it reads the eqpcst rows for that ledger record in a read-only, drill-down
 * view. Most editing, keystroke and focus handling goes to GridManager, with Text2 as the floating
 * cell editor and Btn_Gtx[1] as its lookup button. A posted record can prompt the user to unlock
 * it or to go to its source.
 */
using System.ComponentModel;
using ZalriRix.MasterBuilder;
using System;
using ZalriRix.MasterBuilder.CodePort;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.StringUtilities;
using ZalriRix.MasterBuilder.Data;
using ZalriRix.MasterBuilder.UserMessages;
using ZalriRix.HelpViewer;
using ZalriRix.DataAccess;
using ZalriRix.Messaging;
using ZalriRix.MasterBuilder.AppInit;
using ZalriRix.MasterBuilder.Posting;
using ZalriRix.MasterBuilder.Forms.Equipment;
using System.Drawing;
using System.Collections.Generic;
using ZalriRix.MasterBuilder.Properties;
using System.Media;
using PelraRo.Licensing.Interfaces;
using PelraRo.Licensing.Proxy;
using NorveTor.SQL;
using System.Windows.Forms;

namespace ZalriRix.MasterBuilder.Forms.Common
{
	/// <summary>
	/// A VB6-style form that can be reached through the lazily created DefInstance property, and
	/// whose user close hides it rather than disposing it.
	/// </summary>
	internal class EquipmentCosts : VbxForm
	{
		/// <summary>
		/// The shared default instance. DefInstance recreates it when it is null or disposed.
		/// </summary>
		static EquipmentCosts vb6FormDefInstance;

		/// <summary>
		/// Set only while DefInstance is constructing a new form, so that the constructor knows to
		/// store itself as the default instance.
		/// </summary>
		static bool m_InitializingDefInstance;
		public static EquipmentCosts DefInstance
		{
			get
			{
				if (vb6FormDefInstance == null || vb6FormDefInstance.IsDisposed)
				{
					m_InitializingDefInstance = true;
					vb6FormDefInstance = new EquipmentCosts();
					m_InitializingDefInstance = false;
					// Marks the instance as the default one, as opposed to one created directly
					// with new.
					vb6FormDefInstance.mHasDefInstance = true;
				}
				return vb6FormDefInstance;
			}
			set
			{
				vb6FormDefInstance = value;
			}
		}



		#region "Windows Form Designer generated code "
		/// <summary>
		/// Change counter passed by ref into most GridManager calls, which update it as cells are
		/// edited.
		/// </summary>
		private int Changes;
		/// <summary>
		/// Passed by ref to the mouse-down helpers and read back by Grd_Pop_Fcs, to decide where
		/// focus goes after a popup menu item runs.
		/// </summary>
		private bool TextPop;
		/// <summary>
		/// Ledger record number copied from GlobalConstants.Glb_LgrRec at load. Empty selects
		/// child-editor mode; a positive number selects ledger-view mode and loads that record's
		/// rows.
		/// </summary>
		private string LgrRec = string.Empty;
		/// <summary>
		/// Defaults for columns 3, 4, 5 and 2, parsed from the form's Tag by GetCostDefaults and
		/// applied by Grid1_RowColChange when the user lands on an empty cell.
		/// </summary>
		private string DscDft = string.Empty;
		private string VndCdeDft = string.Empty;
		private string VndTypDft = string.Empty;
		private string EquipmentDefault = string.Empty;
		/// <summary>
		/// Set by the opener before load, together with mstrParentName, and passed to
		/// FormManager.GetFormRefByHandle to find mfrmParent.
		/// </summary>
		public int mlngParentHandle;
		/// <summary>The name of the WinForms form that this form was opened from and that opened it using the MyFormInstances collection</summary>
		public string mstrParentName = string.Empty;
		/// <summary>
		/// Caption captured at load. The Resize and Shown handlers rebuild the visible title from
		/// it, so repeated resizes never work from a title that was already shortened.
		/// </summary>
		private string formBasicCaption = string.Empty;
		/// <summary>
		/// Parent form found at load. Mnu_Save_Click dispatches on its Name, and the posted-record
		/// prompts call methods on it by reflection.
		/// </summary>
		Form mfrmParent;
		/// <summary>
		/// Set when the parent form cannot be found during load. EquipmentCosts_Shown then reports
		/// the failure and closes the form.
		/// </summary>
		private bool mblnKillThisForm;
		/// <summary>
		/// Reset by Mnu_Save_Click, so that the next time Grid1 gains focus the defaults are parsed
		/// again from Tag.
		/// </summary>
		public bool hasRetrievedDefaults;
		public bool _isEditableRecord;
		public bool BlockEditing;
		private ContextMenuStrip popup = new ContextMenuStrip();
		/// <summary>
		/// Comma-separated eqpcst column names set at the end of load. They are passed to Grd_Chg
		/// and IsEditingVoidableRecord.
		/// </summary>
		private string _exceptionFields = string.Empty;
		/// <summary>
		/// True while a KeyDown unlock prompt is in progress; Grid1_KeyPressEvent skips Grd_Prs
		/// while it is set.
		/// </summary>
		private bool _isMessagingToUnlock = false;
		/// <summary>
		/// Once the user declines an unlock or go-to-source prompt, it stays true until the form
		/// closes, so the prompt is not shown again.
		/// </summary>
		private bool UserChoseNoEdit = false;
		private string GotToSourceMessage = "You are attempting to edit a posted transaction that can't be voided here.\n\nDo you want to go to the transaction's source now?";
		/// <summary>
		/// Guards MyOnLoad so that the Load event and BackgroundLoad together run it only once.
		/// </summary>
		private bool OnLoadRan;
		/// <summary>
		/// True only during InitializeComponent, so that EquipmentCosts_Resize ignores the resize
		/// events fired by the designer code.
		/// </summary>
		private bool isInitializingComponent;
		public EquipmentCosts()
		{
			// A form built directly with new becomes the default instance only if no default
			// exists yet. It also needs to be either built by DefInstance or be the type holding
			// the assembly's entry point.
			if (vb6FormDefInstance == null)
			{
				if (m_InitializingDefInstance)
				{
					vb6FormDefInstance = this;
				}
				else
				{
					// EntryPoint is null when the executing assembly has no entry point. The
					// resulting exception is swallowed, so the form is simply not made the
					// default.
					try
					{
						// SupportInitializingWithoutDefInstance.   Set the default instance.  
						if (System.Reflection.Assembly.GetExecutingAssembly().EntryPoint.DeclaringType == this.GetType())
						{
							vb6FormDefInstance = this;
						}
					}
					catch
					{
					}
				}
			}
			//This call is required by the Windows Form Designer.
			isInitializingComponent = true;
			InitializeComponent();
			isInitializingComponent = false;
			// These fill the control arrays (Btn_Gtx[1], Btn_View[0], Label1[10] and [13],
			// Mnu_Pop[0]) from the designer fields. The event handlers index these arrays, so the
			// arrays must be filled before any event can fire. The slots that are not filled stay
			// null.
			InitializeLabel1();
			InitializeMnu_Pop();
			InitializeBtn_Gtx();
			InitializeBtn_View();
	}
		[System.Diagnostics.DebuggerNonUserCode()]
		protected override void Dispose(bool Disposing)
		{
			// Disposes the designer's component container only on an explicit Dispose, not from
			// the finalizer path.
			if (Disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(Disposing);
		}

		//NOTE: The following procedure is required by the Windows Form Designer
        //It can be modified using the Windows Form Designer.
        //Do not modify it using the code editor.
        private System.ComponentModel.IContainer components;
        public System.Windows.Forms.ToolTip ToolTip1;
        public System.Windows.Forms.ToolStripMenuItem Mnu_Save;
        public System.Windows.Forms.ToolStripMenuItem Mnu_File;
        public System.Windows.Forms.ToolStripMenuItem Mnu_DrillDwn;

        public System.Windows.Forms.ToolStripMenuItem Mnu_Options;
        public System.Windows.Forms.ToolStripMenuItem Mnu_Context;
        public System.Windows.Forms.ToolStripMenuItem Mnu_Help;
        private System.Windows.Forms.ToolStripMenuItem _Mnu_Pop_0;
		public System.Windows.Forms.ToolStripMenuItem Mnu_PopUp;
		public System.Windows.Forms.MenuStrip MainMenu1;
		private System.Windows.Forms.Button _Btn_Gtx_1;
		public VbxTextBox Text2;
        public  MBGrid Grid1;
        private System.Windows.Forms.Button _Btn_View_0;
        private System.Windows.Forms.Label _Label1_10;
        private System.Windows.Forms.Label _Label1_13;
		public VbxPanel Frame2;
		public System.Windows.Forms.StatusStrip StatusBar1;
		private System.Windows.Forms.ToolStripStatusLabel StatuBar1;
		public VbxTextBox lbl_LgrTotal;
		public VbxTextBox lbl_TotalCost;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        public System.Windows.Forms.ToolStripMenuItem Mnu_Exit;
        public MBToolBar mbToolBar1;
        private System.Windows.Forms.Panel pnlOptionButtons;
        public System.Windows.Forms.Button[] Btn_Gtx = new System.Windows.Forms.Button[2];
        public System.Windows.Forms.Button[] Btn_View = new System.Windows.Forms.Button[1];
        public System.Windows.Forms.Label[] Label1 = new System.Windows.Forms.Label[14];
        public System.Windows.Forms.ToolStripItem[] Mnu_Pop = new System.Windows.Forms.ToolStripItem[1];
		///
		///<summary> NOTE: Do not add code to the ctor after the call to InitializeComponent()
		///         because this is called in the middle of the auto-generated 
		///         code block that may overwrite your added code. </summary>
		[System.Diagnostics.DebuggerStepThrough()]private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Drawing.StringFormat stringformat1 = new System.Drawing.StringFormat();
			this.ToolTip1 = new System.Windows.Forms.ToolTip(components);
			this._Btn_Gtx_1 = new System.Windows.Forms.Button();
			this._Btn_View_0 = new System.Windows.Forms.Button();
			this.MainMenu1 = new System.Windows.Forms.MenuStrip();
			this.Mnu_File = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_Save = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.Mnu_Exit = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_Options = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_DrillDwn = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_Help = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_Context = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_PopUp = new System.Windows.Forms.ToolStripMenuItem();
			this._Mnu_Pop_0 = new System.Windows.Forms.ToolStripMenuItem();
			this.Text2 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this.Grid1 = new ZalriRix.MasterBuilder.UIManagement.MBGrid();
			this.Frame2 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxPanel();
			this.lbl_TotalCost = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this.lbl_LgrTotal = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this._Label1_10 = new System.Windows.Forms.Label();
			this._Label1_13 = new System.Windows.Forms.Label();
			this.StatusBar1 = new System.Windows.Forms.StatusStrip();
			this.StatuBar1 = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabel_GridSum = new System.Windows.Forms.ToolStripStatusLabel();
            this.mbToolBar1 = new ZalriRix.MasterBuilder.CodePort.Controls.MBToolBar();
            this.pnlOptionButtons = new System.Windows.Forms.Panel();
            this.MainMenu1.SuspendLayout();
            this.Frame2.SuspendLayout();
            this.StatusBar1.SuspendLayout();
            this.pnlOptionButtons.SuspendLayout();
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
            this._Btn_Gtx_1.Image = global::ZalriRix.MasterBuilder.Properties.Resources.Lookup;
            this._Btn_Gtx_1.Location = new System.Drawing.Point(344, 102);
            this._Btn_Gtx_1.Name = "_Btn_Gtx_1";
            this._Btn_Gtx_1.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Btn_Gtx_1.Size = new System.Drawing.Size(17, 20);
            this._Btn_Gtx_1.TabIndex = 11;
            this._Btn_Gtx_1.TabStop = false;
            this.ToolTip1.SetToolTip(this._Btn_Gtx_1, "Display lookup window");
            this._Btn_Gtx_1.UseVisualStyleBackColor = false;
            this._Btn_Gtx_1.Click += new System.EventHandler(this.Btn_Gtx_Click);
            // 
            // _Btn_View_0
            // 
            this._Btn_View_0.BackColor = System.Drawing.SystemColors.Control;
            this._Btn_View_0.Cursor = System.Windows.Forms.Cursors.Default;
            this._Btn_View_0.ForeColor = System.Drawing.SystemColors.ControlText;
            this._Btn_View_0.Location = new System.Drawing.Point(5, 3);
            this._Btn_View_0.Name = "_Btn_View_0";
            this._Btn_View_0.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Btn_View_0.Size = new System.Drawing.Size(90, 25);
            this._Btn_View_0.TabIndex = 8;
            this._Btn_View_0.TabStop = false;
            this._Btn_View_0.Text = "Drill Down";
            this._Btn_View_0.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.ToolTip1.SetToolTip(this._Btn_View_0, "Display the selected record");
            this._Btn_View_0.UseVisualStyleBackColor = true;
            this._Btn_View_0.Click += new System.EventHandler(this.Btn_View_Click);
            // 
            // MainMenu1
            // 
            this.MainMenu1.BackColor = System.Drawing.SystemColors.MenuBar;
            this.MainMenu1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.Mnu_File,
            this.Mnu_Options,
            this.Mnu_Help,
            this.Mnu_PopUp});
            this.MainMenu1.Location = new System.Drawing.Point(0, 0);
            this.MainMenu1.Name = "MainMenu1";
            this.MainMenu1.Size = new System.Drawing.Size(624, 24);
            this.MainMenu1.TabIndex = 12;
            // 
            // Mnu_File
            // 
            this.Mnu_File.BackColor = System.Drawing.SystemColors.Control;
            this.Mnu_File.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.Mnu_Save,
            this.toolStripSeparator1,
            this.Mnu_Exit});
            this.Mnu_File.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Mnu_File.Name = "Mnu_File";
            this.Mnu_File.Size = new System.Drawing.Size(37, 20);
            this.Mnu_File.Text = "&File";
            // 
            // Mnu_Save
            // 
            this.Mnu_Save.Name = "Mnu_Save";
            this.Mnu_Save.ShortcutKeys = (System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.S);
            this.Mnu_Save.Size = new System.Drawing.Size(138, 22);
            this.Mnu_Save.Text = "&Save";
            this.Mnu_Save.Click += new System.EventHandler(this.Mnu_Save_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(135, 6);
            // 
            // Mnu_Exit
            // 
            this.Mnu_Exit.Name = "Mnu_Exit";
            this.Mnu_Exit.Size = new System.Drawing.Size(138, 22);
            this.Mnu_Exit.Text = "E&xit";
            this.Mnu_Exit.Click += new System.EventHandler(this.Mnu_Exit_Click);
            // 
            // Mnu_Options
            // 
            this.Mnu_Options.BackColor = System.Drawing.SystemColors.Control;
            this.Mnu_Options.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.Mnu_DrillDwn});
            this.Mnu_Options.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Mnu_Options.Name = "Mnu_Options";
            this.Mnu_Options.Size = new System.Drawing.Size(61, 20);
            this.Mnu_Options.Text = "&Options";
            // 
            // Mnu_DrillDwn
            // 
            this.Mnu_DrillDwn.Name = "Mnu_DrillDwn";
            this.Mnu_DrillDwn.Size = new System.Drawing.Size(129, 22);
            this.Mnu_DrillDwn.Text = "&Drill Down";
            this.Mnu_DrillDwn.Click += new System.EventHandler(this.Mnu_DrillDwn_Click);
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
            this.Text2.IsGridTextBox = false;
            this.Text2.KillF7Default = false;
            this.Text2.Location = new System.Drawing.Point(154, 102);
            this.Text2.MaxLength = 0;
            this.Text2.Name = "Text2";
            this.Text2.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.Text2.SelectTextOnEnter = true;
            this.Text2.Size = new System.Drawing.Size(189, 16);
            this.Text2.SuppressMessages = false;
            this.Text2.SuppressSelectOnFocus = false;
            this.Text2.TabIndex = 10;
            this.Text2.Text = "Text2";
            this.Text2.UnderlineColor = System.Drawing.Color.Red;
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
            this.Grid1.AllowColumnAccessToHiddenRows = false;
            this.Grid1.AllowUserToResizeColumns = true;
            this.Grid1.AllowUserToResizeRows = false;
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
            this.Grid1.Location = new System.Drawing.Point(0, 60);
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
            this.Grid1.Size = new System.Drawing.Size(624, 156);
            this.Grid1.SortColumn = 0;
            this.Grid1.SortOrder = System.Windows.Forms.SortOrder.None;
            this.Grid1.SuppressEnterCell = false;
            this.Grid1.SuppressLeaveCell = false;
            this.Grid1.SupressDefault = false;
            this.Grid1.TabIndex = 9;
            this.Grid1.Tag = "eqpcst";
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
            this.Grid1.LeaveCell += new ZalriRix.MasterBuilder.UIManagement.MBGrid.LeaveCellHandler(this.Grid1_LeaveCell);
            this.Grid1.RowColChange += new ZalriRix.MasterBuilder.UIManagement.MBGrid.RowColChangeHandler(this.Grid1_RowColChange);
            this.Grid1.Scroll += new System.Windows.Forms.ScrollEventHandler(this.Grid1_Scroll);
            this.Grid1.MultiCellSelectionChanged += new ZalriRix.MasterBuilder.UIManagement.MBGrid.MultiCellSelectionChangedHandler(this.Grid1_MultiCellSelectionChanged);
            // 
            // Frame2
            // 
            this.Frame2.BackColor = System.Drawing.SystemColors.Control;
            this.Frame2.Controls.Add(this.lbl_TotalCost);
            this.Frame2.Controls.Add(this.lbl_LgrTotal);
            this.Frame2.Controls.Add(this._Label1_10);
            this.Frame2.Controls.Add(this._Label1_13);
            this.Frame2.CurrentX = 0;
            this.Frame2.CurrentY = 0;
            this.Frame2.Cursor = System.Windows.Forms.Cursors.Default;
            this.Frame2.DataField = "";
            this.Frame2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.Frame2.DrawMode = 0;
            this.Frame2.DrawStyle = 0;
            this.Frame2.DrawWidth = 1;
            this.Frame2.FillColor = System.Drawing.SystemColors.ControlText;
            this.Frame2.FillStyle = 0;
            this.Frame2.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Frame2.Location = new System.Drawing.Point(0, 222);
            this.Frame2.MouseIcon = null;
            this.Frame2.Name = "Frame2";
            this.Frame2.PaintBackground = true;
            this.Frame2.Redraw = true;
            this.Frame2.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.Frame2.Size = new System.Drawing.Size(624, 30);
            this.Frame2.TabIndex = 1;
            this.Frame2.Text = "Frame2";
            stringformat1.Alignment = System.Drawing.StringAlignment.Near;
            stringformat1.FormatFlags = System.Drawing.StringFormatFlags.FitBlackBox | System.Drawing.StringFormatFlags.LineLimit | System.Drawing.StringFormatFlags.NoClip;
            stringformat1.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.None;
            stringformat1.LineAlignment = System.Drawing.StringAlignment.Near;
            stringformat1.Trimming = System.Drawing.StringTrimming.None;
            this.Frame2.TextWidthStringFormat = stringformat1;
            // 
            // lbl_TotalCost
            // 
            this.lbl_TotalCost.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
            this.lbl_TotalCost.BackColor = System.Drawing.SystemColors.Window;
            this.lbl_TotalCost.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.lbl_TotalCost.DataChanged = true;
            this.lbl_TotalCost.DataField = "mscfld.eqcost";
            this.lbl_TotalCost.Enabled = false;
            this.lbl_TotalCost.ForeColor = System.Drawing.SystemColors.WindowText;
            this.lbl_TotalCost.HasChangeHistory = false;
            this.lbl_TotalCost.HasSecurity = false;
            this.lbl_TotalCost.HideCaret = false;
            this.lbl_TotalCost.IsGridTextBox = false;
            this.lbl_TotalCost.KillF7Default = false;
            this.lbl_TotalCost.Location = new System.Drawing.Point(513, 0);
            this.lbl_TotalCost.MaxLength = 0;
            this.lbl_TotalCost.Name = "lbl_TotalCost";
            this.lbl_TotalCost.ReadOnly = true;
            this.lbl_TotalCost.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.lbl_TotalCost.SelectTextOnEnter = true;
            this.lbl_TotalCost.Size = new System.Drawing.Size(100, 23);
            this.lbl_TotalCost.SuppressMessages = false;
            this.lbl_TotalCost.SuppressSelectOnFocus = false;
            this.lbl_TotalCost.TabIndex = 37;
            this.lbl_TotalCost.TabStop = false;
            this.lbl_TotalCost.Tag = "ND";
            this.lbl_TotalCost.Text = "Equip Total";
            this.lbl_TotalCost.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.lbl_TotalCost.UnderlineColor = System.Drawing.Color.Red;
            // 
            // lbl_LgrTotal
            // 
            this.lbl_LgrTotal.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
            this.lbl_LgrTotal.BackColor = System.Drawing.SystemColors.Window;
            this.lbl_LgrTotal.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.lbl_LgrTotal.DataChanged = true;
            this.lbl_LgrTotal.DataField = "mscfld.eqlegr";
            this.lbl_LgrTotal.Enabled = false;
            this.lbl_LgrTotal.ForeColor = System.Drawing.SystemColors.WindowText;
            this.lbl_LgrTotal.HasChangeHistory = false;
            this.lbl_LgrTotal.HasSecurity = false;
            this.lbl_LgrTotal.HideCaret = false;
            this.lbl_LgrTotal.IsGridTextBox = false;
            this.lbl_LgrTotal.KillF7Default = false;
            this.lbl_LgrTotal.Location = new System.Drawing.Point(271, 0);
            this.lbl_LgrTotal.MaxLength = 0;
            this.lbl_LgrTotal.Name = "lbl_LgrTotal";
            this.lbl_LgrTotal.ReadOnly = true;
            this.lbl_LgrTotal.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.lbl_LgrTotal.SelectTextOnEnter = true;
            this.lbl_LgrTotal.Size = new System.Drawing.Size(100, 23);
            this.lbl_LgrTotal.SuppressMessages = false;
            this.lbl_LgrTotal.SuppressSelectOnFocus = false;
            this.lbl_LgrTotal.TabIndex = 36;
            this.lbl_LgrTotal.TabStop = false;
            this.lbl_LgrTotal.Tag = "ND";
            this.lbl_LgrTotal.Text = "Ledger Total";
            this.lbl_LgrTotal.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.lbl_LgrTotal.UnderlineColor = System.Drawing.Color.Red;
            // 
            // _Label1_10
            // 
            this._Label1_10.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
            this._Label1_10.BackColor = System.Drawing.SystemColors.Control;
            this._Label1_10.Cursor = System.Windows.Forms.Cursors.Default;
            this._Label1_10.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Label1_10.Location = new System.Drawing.Point(402, 3);
            this._Label1_10.Name = "_Label1_10";
            this._Label1_10.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Label1_10.Size = new System.Drawing.Size(109, 15);
            this._Label1_10.TabIndex = 3;
            this._Label1_10.Text = "Equipment Total";
            this._Label1_10.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // _Label1_13
            // 
            this._Label1_13.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
            this._Label1_13.BackColor = System.Drawing.SystemColors.Control;
            this._Label1_13.Cursor = System.Windows.Forms.Cursors.Default;
            this._Label1_13.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Label1_13.Location = new System.Drawing.Point(174, 3);
            this._Label1_13.Name = "_Label1_13";
            this._Label1_13.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Label1_13.Size = new System.Drawing.Size(95, 15);
            this._Label1_13.TabIndex = 2;
            this._Label1_13.Text = "Ledger Total";
            this._Label1_13.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // StatusBar1
            // 
            this.StatusBar1.BackColor = System.Drawing.SystemColors.MenuBar;
            this.StatusBar1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.StatuBar1,
            this.toolStripStatusLabel_GridSum});
            this.StatusBar1.Location = new System.Drawing.Point(0, 280);
            this.StatusBar1.Name = "StatusBar1";
            this.StatusBar1.Size = new System.Drawing.Size(624, 22);
            this.StatusBar1.SizingGrip = false;
            this.StatusBar1.TabIndex = 54;
            // 
            // StatuBar1
            // 
            this.StatuBar1.Name = "StatuBar1";
            this.StatuBar1.Size = new System.Drawing.Size(553, 17);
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
            this.mbToolBar1.Size = new System.Drawing.Size(624, 27);
            this.mbToolBar1.TabIndex = 55;
            this.mbToolBar1.TabStop = false;
            //
            // pnlOptionButtons
            //
            this.pnlOptionButtons.BackColor = System.Drawing.SystemColors.MenuBar;
            this.pnlOptionButtons.Controls.Add(this._Btn_View_0);
            this.pnlOptionButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlOptionButtons.Location = new System.Drawing.Point(0, 252);
            this.pnlOptionButtons.Name = "pnlOptionButtons";
            this.pnlOptionButtons.Size = new System.Drawing.Size(624, 28);
            this.pnlOptionButtons.TabIndex = 56;
            // 
            // EquipmentCosts
            // 
            this.BackColor = System.Drawing.SystemColors.Control;
            this.ClientSize = new System.Drawing.Size(624, 302);
            this.Controls.Add(this.mbToolBar1);
            this.Controls.Add(this.Frame2);
            this.Controls.Add(this._Btn_Gtx_1);
            this.Controls.Add(this.Text2);
            this.Controls.Add(this.Grid1);
            this.Controls.Add(this.MainMenu1);
            this.Controls.Add(this.pnlOptionButtons);
            this.Controls.Add(this.StatusBar1);
            this.Cursor = System.Windows.Forms.Cursors.Default;
            this.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.HelpContextID = 1534;
            this.Icon = global::ZalriRix.MasterBuilder.Properties.Resources.ProductIcon;
            this.Location = new System.Drawing.Point(32, 113);
            this.MinimumSize = new System.Drawing.Size(475, 270);
            this.Name = "EquipmentCosts";
            this.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "Equipment Costs";
            this.Closed += new System.EventHandler(this.EquipmentCosts_Closed);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.EquipmentCosts_FormClosing);
            this.Load += new System.EventHandler(this.EquipmentCosts_Load);
            this.Shown += new System.EventHandler(this.EquipmentCosts_Shown);
            this.Resize += new System.EventHandler(this.EquipmentCosts_Resize);
            this.MainMenu1.ResumeLayout(false);
            this.MainMenu1.PerformLayout();
            this.Frame2.ResumeLayout(false);
            this.Frame2.PerformLayout();
            this.StatusBar1.ResumeLayout(false);
            this.StatusBar1.PerformLayout();
            this.pnlOptionButtons.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

		}

		/// <summary>
		/// Status strip item 1. Grid1_MultiCellSelectionChanged and Grid1_RowColChange reach it
		/// through StatusBar1.Items[1] to show the sum of the selected cells.
		/// </summary>
		private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel_GridSum;
		/// <summary>
		/// Called once from MyOnLoad. It keeps only the toolbar's btnSave button and routes every
		/// remaining ToolStripButton to Btn_Cmd_Click. Because the load guard stops MyOnLoad from
		/// running twice, the handlers are never attached twice.
		/// </summary>
		private void ConfigureToolBar()
		{
			//remove all commandButton buttons except save
			mbToolBar1.RemoveAllCommandButtonsExcept(new string[]{"btnSave"});

			//wire up events for the command buttons
			foreach (ToolStripItem button in mbToolBar1.toolStrip_CommandButtons.Items)
			{
				if (button is System.Windows.Forms.ToolStripButton)
				{
					button.Click += new EventHandler(Btn_Cmd_Click);
				}
			}
		}

		/// <summary>
		/// The toolbar Save calls FormManager.Frm_Nxt_Tab on this form before running the same save
		/// path as File &gt; Save.
		/// </summary>
		private void Btn_Cmd_Click(object eventSender, EventArgs eventArgs)
		{
			FormManager.Frm_Nxt_Tab(this);
			Mnu_Save_Click(Mnu_Save, eventArgs);
		}

		/// <summary>
		/// Writes the value GridManager.Grd_Ttl returns for grid column 6 into lbl_TotalCost. The
		/// value is formatted by Str_Fmt_Num with 0 as its second argument. It is called after
		/// loading, deletes, cuts and cell changes so the footer follows the grid.
		/// </summary>
		private void Dsp_Ttl()
		{
			//Total / Balance Display
			lbl_TotalCost.Text = MBString.Str_Fmt_Num(GridManager.Grd_Ttl(Grid1, 6), 0);
		}

		/// <summary>
		/// Drill-down from the current cell. It does nothing when a multi-row selection is active
		/// (Row differs from RowSel). Otherwise the current column picks the target: 2 opens the
		/// journal form for a non-zero number, 4 lists cost codes, 5 lists cost types, and any
		/// other column opens the equipment master for the value in column 1. An empty or zero
		/// value only beeps.
		/// </summary>
		private void Btn_View_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			DatabaseConnection DBConn = DatabaseConnection.singleton;
			if (Grid1.Row != Grid1.RowSel)
			{
				return;
			}
			using (Connection conn7 = DBConn.Database.CreateConnection())
			{
				string m_2 = string.Empty;
				string m_3 = string.Empty;
				string m_4 = string.Empty;
				Frm8_3 frm8_3 = null;
				Frm8_2 frm8_2 = null;
				switch (Grid1.Col)
				{
					//Goto Journal View
					case 2 :
						// Normalises the cell to a number before parsing, so text such as "0" or
						// blank beeps instead of opening the journal.
						m_4 = Convert.ToString(MBString.Str_Num_Val(Grid1.get_TextMatrix(Grid1.Row, 2)));
						if (double.Parse(m_4) != 0)
						{
							// Each target opens only when DBFunctions.Dbs_Vfy_Grp returns non-zero
							// for its arguments. Column 5 uses the cost-type check instead.
							if (DBFunctions.Dbs_Vfy_Grp(conn7, 8, 3, 0) != 0)
							{
								GlobalConstants.DlgTxt = "";
								using (frm8_3 = new Frm8_3())
								{
									GlobalConstants.DlgDrl = m_4;
									FormManager.Frm_Shw_Frm(frm8_3, 1);
								}
							}
						}
						else
						{
							SystemSounds.Beep.Play();
						}
						break;
					//Goto Cost code Definitions
					case 4 :
						m_3 = Grid1.get_TextMatrix(Grid1.Row, 4);
						if (m_3 != "")
						{
							if (DBFunctions.Dbs_Vfy_Grp(conn7, 6, 5, 0) != 0)
							{
								// The cost code and cost type lists open through the generic
								// GridForm, driven by the query text, title and edit flag set in
								// GlobalConstants just before the call.
								GlobalConstants.DlgTxt = DBFunctions.Dbs_Mak_Qry("cstcde");
								GlobalConstants.DlgTtl = "Cost Codes";
								GlobalConstants.DlgEdt = -1;
								FormManager.Frm_Shw_Frm(null, 1, "GridForm");
							}
						}
						else
						{
							SystemSounds.Beep.Play();
						}
						break;
					//Goto Cost Type Definitions
					case 5 :
						m_2 = Grid1.get_TextMatrix(Grid1.Row, 5);
						if (m_2 != "")
						{
							if (DBFunctions.Dbs_Vfy_Grp_CostTypes(conn7))
							{
								GlobalConstants.DlgTxt = DBFunctions.Dbs_Mak_Qry("csttyp");
								GlobalConstants.DlgTtl = "Cost Types";
								GlobalConstants.DlgEdt = -1;
								FormManager.Frm_Shw_Frm(null, 1, "GridForm");
							}
						}
						else
						{
							SystemSounds.Beep.Play();
						}
						break;
					//Goto Equipment Master
					default:
						// Column 1 holds the equipment number. Trimming it means that a cell
						// holding only spaces counts as empty and beeps.
						m_2 = Grid1.get_TextMatrix(Grid1.Row, 1).Trim();
						if (m_2 != "")
						{
							if (DBFunctions.Dbs_Vfy_Grp(conn7, 8, 2, 0) != 0)
							{
								GlobalConstants.DlgTxt = "";
								using (frm8_2 = new Frm8_2())
								{
									GlobalConstants.DlgDrl = m_2;
									FormManager.Frm_Shw_Frm(frm8_2, 1);
								}
							}
						}
						else
						{
							SystemSounds.Beep.Play();
						}
						break;
				}
				// Finds the sender's slot in Btn_View and toggles that button's Enabled off and
				// back on. When called from the menu or a double-click, the sender is Btn_View[0],
				// so the lookup still finds slot 0.
				System.Windows.Forms.Button[] tempButtons = Btn_View;
				object[] temp_Item114 = Btn_View;
				tempButtons[Array.IndexOf(temp_Item114, eventSender)].Enabled = false;
				System.Windows.Forms.Button[] tempButtons2 = Btn_View;
				object[] temp_Item115 = Btn_View;
				tempButtons2[Array.IndexOf(temp_Item115, eventSender)].Enabled = true;
			}
		}

		/// <summary>
		/// Stops a user close of a non-modal form and hides it instead, so the same instance stays
		/// alive. Other close reasons, and modal forms, close normally.
		/// </summary>
		private void EquipmentCosts_FormClosing(System.Object eventSender, System.Windows.Forms.FormClosingEventArgs eventArgs)
		{
			int Cancel = eventArgs.Cancel ? 1 : 0;
			CloseReason UnloadMode = eventArgs.CloseReason;
			if (UnloadMode == CloseReason.UserClosing && !Modal)
			{
				Cancel = 1;
				this.Visible = false;
			}
			eventArgs.Cancel = Cancel != 0;
		}

		/// <summary>
		/// Runs only when the form really closes. It disposes the context menu, unregisters the
		/// form through Frm_Unl_Glb, and clears the parent link and posted-record flags so that a
		/// later instance does not inherit them.
		/// </summary>
		private void EquipmentCosts_Closed(Object eventSender, System.EventArgs eventArgs)
		{
			popup.Dispose();
			FormManager.Frm_Unl_Glb(this);
			mlngParentHandle = 0;
			mstrParentName = "";
			_isEditableRecord = false;
			BlockEditing = false;
			_isMessagingToUnlock = false;
			UserChoseNoEdit = false;
			mfrmParent = null;
		}

		/// <summary>
		/// Keeps the floating Text2 editor and its lookup button aligned with the current cell
		/// after a column width changes.
		/// </summary>
		private void Grid1_ColResize(System.Object eventSender, System.EventArgs eventArgs)
		{
			GridManager.Grd_Col_Sze(Btn_Gtx[1], Grid1, Text2);
		}

		private void Grid1_LeaveCell(System.Object eventSender, System.EventArgs eventArgs)
		{
			GridManager.Grd_Lvc(Grid1);
		}

		private void Grid1_Leave(System.Object eventSender, System.EventArgs eventArgs)
		{
			GridManager.Grd_Lfc(Grid1, Text2, Btn_Gtx[1]);
		}

		private void Grid1_MouseDownEvent(System.Object eventSender, System.Windows.Forms.MouseEventArgs eventArgs)
		{
			// Hands the right-click popup handling to GridManager together with the form's context
			// menu. GridManager records in TextPop where the click came from.
			GridManager.Grd_Mse_Dwn(eventArgs.Button, ref Mnu_PopUp, Btn_Gtx[1], Grid1, Text2, this, string.Empty, ref TextPop, new System.Drawing.Point(eventArgs.X, eventArgs.Y), ref popup);
		}

		private void Grid1_MultiCellSelectionChanged(System.Object Sender, EventArgs e)
		{
			StatusBar1.Items[1].Text = Grid1.GetTextForSumOfSelectedCells(true);
		}

		private void Grid1_Scroll(System.Object eventSender, System.Windows.Forms.ScrollEventArgs eventArgs)
		{
			GridManager.Grd_Scrl(Grid1, Btn_Gtx[1], Text2);
		}

		/// <summary>
		/// Opens help at this form's HelpContextID inside a using block, so the help manager is
		/// disposed right afterwards.
		/// </summary>
		public void Mnu_Context_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			using (HelpManager helper = new HelpManager(HelpSystem.RalviZo, AppInit.GateKeeper.GetProductEdition()))
			{
				helper.ShowHelp(this.HelpContextID);
			}
		}

		/// <summary>
		/// Exit only hides the form, as a user close does, keeping the instance and its grid
		/// contents.
		/// </summary>
		public void Mnu_Exit_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			this.Visible = false;
		}

		public void Mnu_DrillDwn_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			Btn_View_Click(Btn_View[0], eventArgs);
		}

		/// <summary>
		/// Finds which popup item was clicked by its position in Mnu_Pop. Index 0 opens the lookup
		/// window; any other index goes to Grd_Btn. Indexes 4, 6, 9 and 10 also refresh the
		/// equipment total. Focus is then restored according to TextPop.
		/// </summary>
		public void Mnu_Pop_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			Grid1.Refresh();
			int Index = Array.IndexOf(Mnu_Pop, eventSender);
			switch (Index)
			{
				//Goto Lookup Window
				case 0 :
					GridManager.Grd_Wnd(Grid1, Text2, ref Changes);
					break;
				case 4 : case 6 : case 9 : case 10 :
					GridManager.Grd_Btn(Grid1, Array.IndexOf(Mnu_Pop, eventSender), ref Changes, Text2, Btn_Gtx[1]);
					Dsp_Ttl();
					break;
				default:
					GridManager.Grd_Btn(Grid1, Array.IndexOf(Mnu_Pop, eventSender), ref Changes, Text2, Btn_Gtx[1]);
					break;
			}
			GridManager.Grd_Pop_Fcs(TextPop, Text2, Grid1);
		}

		/// <summary>
		/// Save runs only when the Save item is available, so in ledger-view mode, where it is
		/// hidden, Ctrl+S does nothing. It also stops if Sec_Msg returns true for the current user
		/// and save permission, or if grid validation returns non-zero. Otherwise it hides the form
		/// and asks the parent to save.
		/// </summary>
		public void Mnu_Save_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			if (Mnu_Save.Available == false)
			{
				return ;
			}
			//Verify Security
			if (MessageStrings.Sec_Msg(GlobalConstants.CurUsr, GlobalConstants.PmSave))
			{
				return ;
			}
			//Verify Grid
			if (DBFunctions.Dbs_Grd_Vld(Grid1, 0, false) != 0)
			{
				return ;
			}
			// DoEvents runs before and after hiding the form, so pending messages are processed
			// and the window has gone before the parent's save runs.
			Application.DoEvents();
            hasRetrievedDefaults = false;
            Visible = false;
			Application.DoEvents();
			// mfrmParent must be set by this point. The chosen method name depends on the parent's
			// form name; a parent not listed here gets no save call, although the form has already
			// been hidden.
			switch (mfrmParent.Name)
			{
				case "Frm12_2" :
					TypeResolver.InvokeReflectedMethodOnForm(mfrmParent, "Save12_2FromEquipmentCost", null);
					break;
				case "Frm1_1" :
					TypeResolver.InvokeReflectedMethodOnForm(mfrmParent, "Save1_1", null);
					break;
				case "Frm1_2" :
					TypeResolver.InvokeReflectedMethodOnForm(mfrmParent, "Save1_2", null);
					break;
				case "Frm1_3" :
					TypeResolver.InvokeReflectedMethodOnForm(mfrmParent, "Save1_3", null);
					break;
				case "Frm1_4" :
					TypeResolver.InvokeReflectedMethodOnForm(mfrmParent, "Save1_4sav", null);
					break;
				case "Frm3_2" :
					TypeResolver.InvokeReflectedMethodOnForm(mfrmParent, "Save3_2", null);
					break;
				case "Frm3_11" :
					TypeResolver.InvokeReflectedMethodOnForm(mfrmParent, "Save3_11sav", null);
					break;
				case "Frm4_2" :
					TypeResolver.InvokeReflectedMethodOnForm(mfrmParent, "Save4_2FromEquipmentCost", null);
					break;
				case "Frm4_6" :
					TypeResolver.InvokeReflectedMethodOnForm(mfrmParent, "Save4_6sav", null);
					break;
				case "Frm4_7_3" :
					TypeResolver.InvokeReflectedMethodOnForm(mfrmParent, "Save4_7_3FromEquipmentCost", null);
					break;
				case "AddGLTransaction" :
					TypeResolver.InvokeReflectedMethodOnForm(mfrmParent, "SaveTransactionForBankFeeds", null);
					break;
			}
        }

		/// <summary>
		/// If the selection spans more than one column, it first collapses the selection to the
		/// current column and repaints it. It then copies the editor text into the grid cell.
		/// </summary>
		private void Text2_TextChanged(System.Object eventSender, System.EventArgs eventArgs)
		{
			if (Grid1.ColSel != Grid1.Col)
			{
				Grid1.CellBackColor = Grid1.CtlBackColor;
				Grid1.CellForeColor = Grid1.CtlForeColor;
				Grid1.ColSel = Grid1.Col;
				Grid1.CellBackColor = Grid1.BackColorSel;
				Grid1.CellForeColor = Grid1.ForeColorSel;
			}
			Grid1.CtlText = Text2.Text;
		}

		private void Text2_Enter(System.Object eventSender, System.EventArgs eventArgs)
		{
			GridManager.Grd_Fcs(Grid1, Text2);
		}

		/// <summary>
		/// Passes the key code to GridManager as an int, together with the change counter.
		/// </summary>
		private void Text2_KeyDown(System.Object eventSender, System.Windows.Forms.KeyEventArgs eventArgs)
		{
			int KeyCode = (int) eventArgs.KeyCode;
			GridManager.Grt_Dwn(Grid1, Text2, KeyCode, ref Changes);
		}

		/// <summary>
		/// Grd_Prt may change or cancel the key through KeyAscii. A result of 0 marks the key as
		/// handled, and the possibly changed character is written back to KeyChar.
		/// </summary>
		private void Text2_KeyPress(System.Object eventSender, System.Windows.Forms.KeyPressEventArgs eventArgs)
		{
			DatabaseConnection DBConn = DatabaseConnection.singleton;
			using (Connection conn7 = DBConn.Database.CreateConnection())
			{
				int KeyAscii = Convert.ToInt32(eventArgs.KeyChar);
				GridManager.Grd_Prt(conn7, Grid1, Text2, ref Changes, ref KeyAscii);
				if (KeyAscii == 0)
				{
					eventArgs.Handled = true;
				}
				eventArgs.KeyChar = Convert.ToChar(KeyAscii);
			}
		}

		private void Btn_Gtx_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			GridManager.Grd_Wnd(Grid1, Text2, ref Changes);
		}

		/// <summary>
		/// Sorts on the double-clicked header. It then clears any multi-cell selection and repaints
		/// the current row and header, so the highlight matches the reordered rows.
		/// </summary>
		private void Grid1_ColumnHeaderDblClick(System.Object eventSender, System.EventArgs eventArgs)
		{
			bool StatusBarUpdate = false;
			GridManager.Grd_Srt(Grid1, false, ref StatusBarUpdate);
			Grid1.ClearMultiSelect();
			Grid1.RepaintCurrentRowAndColumnHeaderCells();
		}

		/// <summary>
		/// When Btn_View[0] is hidden, a double-click edits the cell. This is the case in
		/// child-editor mode, where its panel is hidden. Otherwise the posted-record checks below
		/// may prompt and close the form before the drill-down runs.
		/// </summary>
		private void Grid1_DblClick(System.Object eventSender, System.EventArgs eventArgs)
		{
			if (Btn_View[0].Visible == false)
			{
				GridManager.Grd_Dbc(Grid1, Text2);
				return ;
			}
			if (GlobalConstants.EditingPostedTransactionsEnabled && _isEditableRecord && mfrmParent != null)
			{
				if (BlockEditing)
				{
					// With editing blocked, a change that must be made at the source offers to go
					// there. Answering Yes calls the parent's GoToTransactionSource and closes
					// this form; answering anything else sets UserChoseNoEdit.
					if (!UserChoseNoEdit && LedgerProcessor.IsEditingVoidableRecordThatMustBeDoneAtSource(eventSender, true, 0, 0, Text2.DataField, _isEditableRecord))
					{
						if (MBMessageBox.mbMsgBox(GotToSourceMessage, 4) == MBMessageBox.mbYes)
						{
							using (Connection conn7 = DatabaseConnection.singleton.Database.CreateConnection())
							{
								TypeResolver.InvokeReflectedMethodOnForm(mfrmParent, "GoToTransactionSource");
							}
							Close();
							return ;
						}
						UserChoseNoEdit = true;
					}
				}
				else
				{
					if (!UserChoseNoEdit)
					{
						// Unlocking from here is offered only when the parent is Frm1_3, Frm3_2 or
						// Frm4_2. A return of 6 from standard message 33 calls the parent's
						// UnlockPostedTransaction and closes this form.
						if (mfrmParent.Name == "Frm1_3" || mfrmParent.Name == "Frm3_2" || mfrmParent.Name == "Frm4_2")
						{
							if (LedgerProcessor.IsEditingVoidableRecord(eventSender, true, 0, 0, Text2.DataField, _isEditableRecord, _exceptionFields))
							{
								int lngRet = 0;
								MessageStrings.Std_Msg(33, ref lngRet);
								if (lngRet == 6)
								{
									using (Connection conn7 = DatabaseConnection.singleton.Database.CreateConnection())
									{
										TypeResolver.InvokeReflectedMethodOnForm(mfrmParent, "UnlockPostedTransaction", conn7, false, true);
									}
									Close();
									return ;
								}
								else
								{
									UserChoseNoEdit = true;
								}
							}
						}
					}
				}
			}
			Btn_View_Click(Btn_View[0], eventArgs);
		}

		private void Grid1_Enter(System.Object eventSender, System.EventArgs eventArgs)
		{
			// Parses the Tag defaults once, before GridManager takes grid focus, so that the
			// RowColChange events that follow can apply them.
			GetCostDefaults();
			GridManager.Grd_Gfc(Grid1);
		}

		private void Grid1_KeyDownEvent(System.Object eventSender, System.Windows.Forms.KeyEventArgs eventArgs)
		{
			int NewRow = 0;
			int KeyCode = Convert.ToInt32(eventArgs.KeyCode);
			// KeyData holds the modifier flags in its high bits (Shift 0x10000, Control 0x20000,
			// Alt 0x40000). Integer division by 65536 turns them into 1, 2 and 4. For example,
			// Ctrl+X gives 0x20058 / 65536 = 2.
			int Shift = Convert.ToInt32(eventArgs.KeyData) / 65536;
			
			// The posted-record prompts run only when the selection lies within one column and the
			// parent is one of three forms. They follow the same rules as double-click, but pass
			// the key and shift state to IsEditingVoidableRecord.
			if (GlobalConstants.EditingPostedTransactionsEnabled && Grid1.Col == Grid1.ColSel && mfrmParent != null)
			{
				if (mfrmParent.Name == "Frm1_3" || mfrmParent.Name == "Frm3_2" || mfrmParent.Name == "Frm4_2")
				{
					if (BlockEditing)
					{
						if ((!UserChoseNoEdit) && LedgerProcessor.IsEditingVoidableRecordThatMustBeDoneAtSource(eventSender, true, 0, 0, Text2.DataField, _isEditableRecord))
						{
							_isMessagingToUnlock = true;
							if (MBMessageBox.mbMsgBox(GotToSourceMessage, 4) == MBMessageBox.mbYes)
							{
								_isMessagingToUnlock = false;
								using (Connection conn7 = DatabaseConnection.singleton.Database.CreateConnection())
								{
									TypeResolver.InvokeReflectedMethodOnForm(mfrmParent, "GoToTransactionSource");
								}
								Close();
								return ;
							}
							else
							{
								UserChoseNoEdit = true;
								_isMessagingToUnlock = false;
							}
						}
					}
					else
					{
						if (!UserChoseNoEdit && LedgerProcessor.IsEditingVoidableRecord(eventSender, false, KeyCode, Shift, Text2.DataField, _isEditableRecord, _exceptionFields))
						{
							int lngRet = 0;
							MessageStrings.Std_Msg(33, ref lngRet);
							if (lngRet == 6)
							{
								_isMessagingToUnlock = true;
								using (Connection conn7 = DatabaseConnection.singleton.Database.CreateConnection())
								{
									TypeResolver.InvokeReflectedMethodOnForm(mfrmParent, "UnlockPostedTransaction", conn7, false, true);
								}
								Close();
							}
							else
							{
								UserChoseNoEdit = true;
							}
							// Cleared on every path out of the unlock prompt, including after
							// Close, so later key presses reach Grd_Prs again.
							_isMessagingToUnlock = false;
						}
					}
				}
			}
			GridManager.Grd_Dwn(ref NewRow, 0, ref Changes, Grid1, Text2, eventArgs.KeyCode,
				eventArgs.Modifiers, Btn_Gtx[1]);
			// Delete and Ctrl+X can blank cost cells, so the equipment total is recomputed after
			// GridManager handles those keys.
			if (eventArgs.KeyCode == Keys.Delete ||
				(eventArgs.Modifiers == Keys.Control && eventArgs.KeyCode == Keys.X))
			{
				Dsp_Ttl();
			}
		}

		private void Grid1_KeyPressEvent(System.Object eventSender, System.Windows.Forms.KeyPressEventArgs eventArgs)
		{
			int KeyAscii = Convert.ToInt32(eventArgs.KeyChar);
			if (_isMessagingToUnlock == false)
			{
				GridManager.Grd_Prs(ref KeyAscii, Grid1, Text2, ref Changes, Btn_Gtx[1]);
			}
		}

		/// <summary>
		/// Configures the editor for the newly current cell. When redraw is on, it also refreshes
		/// the selection sum and the total, and fills an empty cell with its default.
		/// </summary>
		private void Grid1_RowColChange(System.Object eventSender, System.EventArgs eventArgs)
		{

			decimal Msg2 = 0;
			// Configure Easyedit box for cell
			GridManager.Grd_Chg(Btn_Gtx[1], Text2, Grid1, true, false, _isEditableRecord, _exceptionFields);
            if (Grid1.Redraw)
            {
                StatusBar1.Items[1].Text = Grid1.GetTextForSumOfSelectedCells(true);
                Dsp_Ttl();
                // On an empty column-6 cell, any gap larger than 0.004 between the ledger total
                // and the grid total is offered as the default. For example, ledger 1,000.00 and
                // grid 750.00 give "250.00", formatted with thousands separators and two decimals.
                if (Grid1.Col == 6 && Grid1.CtlText == "")
                {
                    Msg2 = GridManager.Grd_Ttl(Grid1, 6);
                    if (Math.Abs(MBString.Str_Num_Val(lbl_LgrTotal.Text) - Msg2) > 0.004M)
                    {
                        GridManager.Grd_Dft(2, Text2, Grid1,
                            (MBString.Str_Num_Val(lbl_LgrTotal.Text) - Msg2).ToString("###,###,###,##0.00"));
                        Dsp_Ttl();
                    }
                }
                //Fill defaults
                if (Grid1.Col == 2 && Grid1.get_TextMatrix(Grid1.Row, 2) == "" && EquipmentDefault != "")
                {
                    GridManager.Grd_Dft(3, Text2, Grid1, EquipmentDefault);
                }
                if (Grid1.Col == 3 && Grid1.get_TextMatrix(Grid1.Row, 3) == "" && DscDft != "")
                {
                    GridManager.Grd_Dft(3, Text2, Grid1, DscDft);
                }
                if (Grid1.Col == 4 && Grid1.CtlText == "")
                {
                    GridManager.Grd_Dft(3, Text2, Grid1, VndCdeDft);
                }
                if (Grid1.Col == 5 && Grid1.CtlText == "")
                {
                    GridManager.Grd_Dft(3, Text2, Grid1, VndTypDft);
                }
            }
		}

        /// <summary>
        /// Lets callers run the load logic without showing the form. The OnLoadRan guard keeps the
        /// later Load event from repeating it.
        /// </summary>
        public void BackgroundLoad()
        {
            MyOnLoad();
        }

        private void EquipmentCosts_Load(System.Object eventSender, System.EventArgs eventArgs)
        {
            MyOnLoad();
        }

        /// <summary>
        /// Runs the load once per instance. It captures and clears the global ledger record,
        /// configures the toolbar, picks a mode, reads the record's rows and sets the window state.
        /// </summary>
        private void MyOnLoad()       
		{
			DatabaseConnection DBConn = DatabaseConnection.singleton;
			using (Connection conn7 = DBConn.Database.CreateConnection())
			{
                if (OnLoadRan)
                {
                    return;
                }
                OnLoadRan = true;
                string Vw7 = string.Empty;
                string SQLStr = string.Empty;
                string SQLStr2 = string.Empty;
                int I = 0;
                int j = 0;
                int ReadCount = 0;
                int i = 0;
                Grid1.Redraw = false;
                LgrRec = GlobalConstants.Glb_LgrRec;
                // Clearing the global right after reading it means that the next form opened
                // without a ledger record starts in child-editor mode.
                GlobalConstants.Glb_LgrRec = "";
                SQLStr2 = "eqpcst";
                formBasicCaption = this.Text;
                ConfigureToolBar();
                FormManager.Frm_Frm_Lod(ref Changes, SQLStr2, this, false);
                // Child-editor mode: it needs the parent form, or it flags the form to be closed
                // in Shown. It hides column 1, shows the toolbar and Save, and gives the hidden
                // option panel's height to the grid.
                if (LgrRec == "")
                {
                    //get parent reference
                    mfrmParent = FormManager.GetFormRefByHandle(mlngParentHandle, mstrParentName, this.Name);
                    if (mfrmParent == null)
                    {
                        mblnKillThisForm = true;
                        return; 	// don't bother even loading since we're about to kill the form
                    }
                    Grid1.set_ColWidth(1, 0);
                    Grid1.UserTag1 = GridManager.Grd_View_Upd(Grid1, "1", "-1");
                    mbToolBar1.Visible = true;
                    Mnu_Save.Available = true;
                    Mnu_Options.Available = false;
                    pnlOptionButtons.Visible = false;
                    Grid1.Height += this.pnlOptionButtons.Height;
                }
                else
                {	//from equipment transaction detail
                    // Ledger-view mode: the grid is set to no editing, the toolbar is hidden and
                    // the grid moves up into its space, and Save and its separator are removed.
                    GridManager.Grd_Set_Edt(Grid1, "NONE");
                    mbToolBar1.Visible = false;
                    Grid1.Top -= (mbToolBar1.Height);
                    Grid1.Height += this.mbToolBar1.Height;
                    Mnu_Save.Available = false;
                    toolStripSeparator1.Available = false;

                    //remove bold formatting from headers, as it might be set due to a previous user action
                    for (int ix = 0; ix < Grid1.Cols; ix++)
                    {
                        if (Grid1.get_TextMatrix(0, ix).StartsWith("* "))
                        {
                            Grid1.set_TextMatrix(0, ix, Grid1.get_TextMatrix(0, ix).Substring(2));
                        }
                    }

                    // An editable ledger record also needs the parent form, for the unlock and
                    // go-to-source calls. Without it the form is flagged to close.
                    if (_isEditableRecord)
                    {
                        //get parent reference
                        mfrmParent = FormManager.GetFormRefByHandle(mlngParentHandle, mstrParentName, this.Name);
                        if (mfrmParent == null)
                        {
                            mblnKillThisForm = true;
                            return; 	// don't bother even loading since we're about to kill the form
                        }
                    }
                }
                if (MBString.Str_Num_Val(LgrRec) > 0)
                {
                    Vw7 = "eqpcst.recnum,eqpcst.eqpnum,eqpcst.dscrpt,eqpcst.cstcde,eqpcst.csttyp,eqpcst.cstamt,eqpcst.ntetxt,eqpcst._idnum";
                    // Loads every eqpcst line of the ledger record in recnum order. The numeric
                    // value of LgrRec is placed in the SQL, and the same column list tells
                    // ReadGrid how to map fields to columns.
                    SQLStr = "Select " + Vw7 + " from eqpcst Where eqpcst.lgrrec = " + MBString.Str_Num_Val(LgrRec) + " Order By eqpcst.recnum";
                    ReadCount = DBFunctions.ReadGrid(conn7, SQLStr, Vw7, Grid1, Text2);
                    Dsp_Ttl();
                }
                // Sizes the grid once, and only if some data cell in row 1 is non-empty. An empty
                // grid is left at its designer sizes.
                for (i = 1; i <= Grid1.Cols - 1; i++)
                {
                    if (Grid1.get_TextMatrix(1, i) != string.Empty)
                    {
                        GridManager.Grd_Sze(Grid1, j, I);
                        break;
                    }
                }
                _exceptionFields = "eqpcst.eqpnum,eqpcst.dscrpt,eqpcst.cstcde,eqpcst.csttyp,eqpcst.cstamt,eqpcst.ntetxt";
            }
            // Runs after the using block. An early return for a missing parent skips it and the
            // window-state setup.
            Grid1.Redraw = true;
            StatusBar1.Items[1].Text = string.Empty;
            this.WindowState = FormManager.GetDefaultWindowState(this);
        }

		private void Text2_Leave(System.Object eventSender, System.EventArgs eventArgs)
		{
			// Runs the grid's leave-cell logic only when this form is the active window, judged by
			// comparing captions. It always hands focus back and hides the editor.
			if (Form.ActiveForm != null)
			{
				if (this.Text == Form.ActiveForm.Text)
				{
					Grid1_LeaveCell(Grid1, eventArgs);
				}
			}
			GridManager.Grt_Lfc(Text2, Grid1, Btn_Gtx[1]);
			Text2.Visible = false;
		}

		private void Text2_MouseDown(System.Object eventSender, System.Windows.Forms.MouseEventArgs eventArgs)
		{
			// MouseButtons keeps its flags from 0x100000, so dividing by 1048576 maps Left, Right
			// and Middle to 1, 2 and 4. A right-click therefore passes 2.
			int Button = Convert.ToInt32(eventArgs.Button) / 1048576;
			GridManager.Grt_Mse_Dwn(Button, Mnu_PopUp, Text2, Grid1, this, string.Empty, ref TextPop);
		}

		private void EquipmentCosts_Resize(object sender, EventArgs e)
		{
			// Once initialised, each resize repositions the cell editor without redraw and
			// rebuilds the caption to fit the new width.
			if (isInitializingComponent)
			{
				return; // we can't resize when initializing the component. it will mess up the design time layout.
			}
			Grid1.Redraw = false;
			GridManager.Grd_Scrl(Grid1, Btn_Gtx[1], Text2);
			Grid1.Redraw = true;
			this.Text = FormManager.GetDynamicWindowTitle(formBasicCaption, this.Width, this.Font, this.ControlBox, this.MinimizeBox, this.MaximizeBox);
		}

		private void EquipmentCosts_Shown(object sender, EventArgs e)
		{
			this.Text = FormManager.GetDynamicWindowTitle(formBasicCaption, this.Width, this.Font, this.ControlBox, this.MinimizeBox, this.MaximizeBox);

			//show form that don't add any new records with the details of errors encountered that cause full stop.
			if (this.Mnu_Save.Enabled && mblnKillThisForm)
			{
				MBMessageBox.mbMsgBox("Unable to continue. Cannot load the " + this.Text + " window." + "\n\nSolution: Restart " + AppInit.GateKeeper.FullProdName + " and try again." + "\n\nContact Technical Support if you are still unable to load this window.");
				mblnKillThisForm = false;
				Close();
				return;
			}
		}

		/// <summary>
		/// Reads the Tag once per hasRetrievedDefaults cycle. Successive Str_Nxt_Str calls on the
		/// same tab-delimited string fill, in order, the column 3, 4, 5 and 2 defaults. A null Tag
		/// leaves every default as it was.
		/// </summary>
		private void GetCostDefaults()
		{
			if(!hasRetrievedDefaults && this.Tag != null)
			{
				string DfltStr = this.Tag.ToString();
				DscDft = MBString.Str_Nxt_Str(1, ref DfltStr, "\t");
				VndCdeDft = MBString.Str_Nxt_Str(1, ref DfltStr, "\t");
				VndTypDft = MBString.Str_Nxt_Str(1, ref DfltStr, "\t");
				EquipmentDefault = MBString.Str_Nxt_Str(1, ref DfltStr, "\t");
				hasRetrievedDefaults = true;
			}
		}

		#endregion

		/// <summary>
		/// Only slots 10 and 13 of Label1 refer to controls; the other slots stay null.
		/// </summary>
		private void InitializeLabel1()
		{
			Label1[10] = _Label1_10;
			Label1[13] = _Label1_13;
		}
		private void InitializeMnu_Pop()
		{
			Mnu_Pop[0] = _Mnu_Pop_0;
		}
		/// <summary> NOTE: Do not add code to the ctor after the call to InitializeBtn_Gtx()
		///         because this is called in the middle of the auto-generated 
		///         code block that may overwrite your added code. </summary>
		private void InitializeBtn_Gtx()
		{
			// Only slot 1 is filled, and it is the slot every GridManager call on this form passes
			// as the lookup button.
			Btn_Gtx[1] = _Btn_Gtx_1;
		}
		/// <summary> NOTE: Do not add code to the ctor after the call to InitializeBtn_View()
		///         because this is called in the middle of the auto-generated 
		///         code block that may overwrite your added code. </summary>
		private void InitializeBtn_View()
		{
			Btn_View[0] = _Btn_View_0;
		}
	}
}
