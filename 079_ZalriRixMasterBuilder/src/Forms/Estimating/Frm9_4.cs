/*
 * Edits two trees of class records, part classes and assembly classes, read from the prtcls and
 * asmcls tables. Each tree is held in memory as a flat list in class-number order, with a root
 * entry "All Classes" (number 0) at index 0. Every entry carries its indent level, its parent's
 * number, a has-children flag, a visibility flag and a pending change. WorkingClasses holds the
 * visible entries of the active tab's list, as the same objects, and pnlTree paints them and turns
 * mouse positions back into row indexes. Insert, append, rename, delete, indent and outdent change
 * these objects and mark them, and the edits reach the tables only when Save sends each marked
 * entry in its own transaction.
 */
using ZalriRix.MasterBuilder.AppInit;
using ZalriRix.MasterBuilder.CodePort;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.Data;
using ZalriRix.MasterBuilder.Forms.Common;
using ZalriRix.DataAccess;
using ZalriRix.DateUtilities;
using ZalriRix.HelpViewer;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.Messaging;
using NorveTor.SQL;
using ZalriRix.SWrapper;
using ZalriRix.SWrapper.MbData;
using ZalriRix.SWrapper.MbString;
using ZalriRix.PathUtilities;
using ZalriRix.StringUtilities;
using ZalriRix.MasterBuilder.IO;
using ZalriRix.MasterBuilder.UserMessages;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Media;
using System.Windows.Forms;
using MBString = ZalriRix.StringUtilities.MBString;


namespace ZalriRix.MasterBuilder.Forms.Estimating
{
	internal partial class Frm9_4 : CodePort.Controls.VbxForm
	{
		/// <summary>
		/// Current editing state. Append, Insert and Modify make Draw_Tree place the text frame,
		/// while None leaves the tree for browsing only.
		/// </summary>
		private EditMode eMode;
		private bool isInitializingComponent;
		/// <summary>
		/// Tab indexes of SSTab1. They are compared with SelectedIndex and SSTab1PreviousTab to
		/// choose between PartClasses and AssemblyClasses.
		/// </summary>
		private const int PARTS = 0;
		private const int ASSEM = 1;
		/// <summary>
		/// Option code passed to MessageStrings.Sec_Msg on save. It is set from
		/// GlobalConstants.PmSave at load.
		/// </summary>
		private int FrmSave;
		/// <summary>
		/// Set after any edit. It drives the unsaved-work prompt on exit, print and close, and only
		/// a save that completes clears it.
		/// </summary>
		private bool changes;
		/// <summary>
		/// While this is set, pnlTree_Paint returns at once, so placing and focusing the text frame
		/// from inside Draw_Tree does not start another paint.
		/// </summary>
		private bool killPaint;
		/// <summary>
		/// Last vertical scroll position of each tab page. OnTabPageScroll writes it and
		/// DoTabSwitch restores it.
		/// </summary>
		private int vScrollParts;
		private int vScrollAssem;
		/// <summary>
		/// Index into WorkingClasses of the highlighted row, or -1 for none. Row 0 is the root,
		/// which the mouse and arrow handlers clear rather than keep selected.
		/// </summary>
		private int selectedRow = -1;
		private int mouseRow = -1;
		/// <summary>
		/// Next ID for a class created in this session. Its decimal string is far shorter than the
		/// 36-character IDs of stored rows, and HasDeleteConflicts and Mnu_Save_Click test ID
		/// length.
		/// </summary>
		private int tempID = 1;
		/// <summary>
		/// Selection kept separately for each tab by StoreSelectedRow, so DoTabSwitch can restore
		/// it.
		/// </summary>
		private int lastRowParts;
		private int lastRowAssem;
		/// <summary>
		/// Set once focus moves from txtNumber to txtName during an append. It stops Draw_Tree from
		/// re-placing the append frame, which would blank both boxes and send focus back to
		/// txtNumber.
		/// </summary>
		private bool killTab;
		/// <summary>
		/// Full class list of each tab, in number order with the root at index 0. Deleted entries
		/// stay in the list, hidden and marked Delete for Mnu_Save_Click.
		/// </summary>
		private List<ClassData> PartClasses = new List<ClassData>();
		private List<ClassData> AssemblyClasses = new List<ClassData>();
		/// <summary>
		/// Visible entries of the active tab's list, in the same order. It holds the same objects
		/// as that list, so flag, level and name changes show in both, but an add or remove must be
		/// done on each list.
		/// </summary>
		private List<ClassData> WorkingClasses = new List<ClassData>();
		/// <summary>
		/// Context menu filled at load with the items of the hidden Mnu_PopMenu. It is shown on a
		/// right click over a row.
		/// </summary>
		private ContextMenuStrip popup = new ContextMenuStrip();
		/// <summary>
		/// Sizes scaled by the DPI factor. At a factor of 1 a row is 20 pixels tall, each level
		/// indents 21 pixels and the first row starts 15 pixels down, so row i's text sits at y =
		/// 20*i + 15.
		/// </summary>
		private int rowHeight = (int)(20.0 * GlobalConstants.dpiFactor);
		private int indentSpace = (int)(21.0 * GlobalConstants.dpiFactor);
		private int whiteSpace = (int)(15.0 * GlobalConstants.dpiFactor);
		/// <summary>
		/// Caption captured at load, before Frm9_4_Resize replaces Text with a title fitted to the
		/// window width.
		/// </summary>
		private string formBasicCaption = string.Empty;
		public CodePort.Controls.VbxPictureBox[] img_Sign = new CodePort.Controls.VbxPictureBox[1];
		#region "Windows Form Designer generated code "
		/// <summary>
		/// Shared default instance returned by DefInstance. m_InitializingDefInstance is set while
		/// DefInstance itself is building one.
		/// </summary>
		static private Frm9_4 m_vb6FormDefInstance;
		static private bool m_InitializingDefInstance;
		public Frm9_4()
			: base()
		{
			// The object registers itself as the default instance only when none exists. It does
			// so only when DefInstance is creating it or when this form type declares the
			// assembly's entry point.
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
					catch { }
				}
			}

			// Set while InitializeComponent runs, so Frm9_4_Resize ignores the layout events that
			// it raises.
			isInitializingComponent = true;
			//This call is required by the Windows Form Designer.
			InitializeComponent();

			isInitializingComponent = false;
			// Starts with the designer's tab, which is 1. Frm9_4_Shown overwrites it before the
			// first real switch.
			SSTab1PreviousTab = SSTab1.SelectedIndex;
		}
		//Form overrides dispose to clean up the component list.
		[DebuggerNonUserCode()]
		protected override void Dispose(bool Disposing)
		{
			if (Disposing)
			{
				if ((components != null))
				{
					components.Dispose();
				}
			}
			base.Dispose(Disposing);
		}

		//Required by the Windows Form Designer
		private System.ComponentModel.IContainer components;
		public System.Windows.Forms.ToolTip ToolTip1;
		public System.Windows.Forms.MenuStrip MainMenu1;
		public System.Windows.Forms.ToolStripMenuItem mnu_File;
		public System.Windows.Forms.ToolStripMenuItem mnu_Save;
		public System.Windows.Forms.ToolStripSeparator mnu_spacer;
		public System.Windows.Forms.ToolStripMenuItem mnu_Print;
		public System.Windows.Forms.ToolStripSeparator mnu_spacer2;
		public System.Windows.Forms.ToolStripMenuItem mnu_TradeService;
		public System.Windows.Forms.ToolStripMenuItem mnu_ImportPlumbing;
		public System.Windows.Forms.ToolStripMenuItem mnu_Import_electrical;
		public System.Windows.Forms.ToolStripMenuItem mnu_Edit;
		public System.Windows.Forms.ToolStripMenuItem mnu_Edt_Expand;
		public System.Windows.Forms.ToolStripSeparator mnu_spacer9;
		public System.Windows.Forms.ToolStripMenuItem mnu_Edt_Insert;
		public System.Windows.Forms.ToolStripSeparator mnu_spacer4;
		public System.Windows.Forms.ToolStripMenuItem mnu_Edt_Indent;
		public System.Windows.Forms.ToolStripMenuItem mnu_Edt_Outdent;
		public System.Windows.Forms.ToolStripSeparator mnu_spacer5;
		public System.Windows.Forms.ToolStripMenuItem mnu_Edt_Rename;
		public System.Windows.Forms.ToolStripMenuItem mnu_Edt_Del;
		public System.Windows.Forms.ToolStripMenuItem mnu_Options;
		public System.Windows.Forms.ToolStripMenuItem mnu_Append;
		public System.Windows.Forms.ToolStripMenuItem mnu_Collapse_Tree;
		public System.Windows.Forms.ToolStripMenuItem mnu_Help;
		public System.Windows.Forms.ToolStripMenuItem mnu_Context;
		public System.Windows.Forms.ToolStripMenuItem Mnu_PopMenu;
		public System.Windows.Forms.ToolStripMenuItem mnu_Full_Expand;
		public System.Windows.Forms.ToolStripSeparator mnu_spacer6;
		public System.Windows.Forms.ToolStripMenuItem mnu_Insert;
		public System.Windows.Forms.ToolStripSeparator mnu_spacer7;
		public System.Windows.Forms.ToolStripMenuItem mnu_Indent;
		public System.Windows.Forms.ToolStripMenuItem mnu_Outdent;
		public System.Windows.Forms.ToolStripSeparator mnu_spacer8;
		public System.Windows.Forms.ToolStripMenuItem mnu_Rename;
		public System.Windows.Forms.ToolStripMenuItem mnu_Del;
		private CodePort.Controls.VbxTextBox txtName;
		private CodePort.Controls.VbxTextBox txtNumber;
		public System.Windows.Forms.Label Line1;
		public CodePort.Controls.VbxPanel fram_Text;
		public System.Windows.Forms.TabControl SSTab1;
		private System.Windows.Forms.TabPage tabPage0;
		private System.Windows.Forms.TabPage tabPage1;
		public System.Windows.Forms.ImageList ImageList1;
		private int SSTab1PreviousTab;
		public System.Windows.Forms.StatusStrip StatusBar1;
		private System.Windows.Forms.ToolStripStatusLabel StatuBar1;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
		private System.Windows.Forms.ToolStripMenuItem mnu_Exit;
		public MBToolBar mbToolBar1;
		private ZalriRix.MasterBuilder.CodePort.Controls.DoubleBufferPanel pnlTree;
		//NOTE: The following procedure is required by the Windows Form Designer
		//It can be modified using the Windows Form Designer.
		//Do not modify it using the code editor.
		[System.Diagnostics.DebuggerStepThrough()]

		private void InitializeComponent()
		{
            System.Drawing.StringFormat StringFormat1 = new System.Drawing.StringFormat();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Frm9_4));
			this.components = new System.ComponentModel.Container();
			this.ToolTip1 = new System.Windows.Forms.ToolTip(components);
			this.MainMenu1 = new System.Windows.Forms.MenuStrip();
			this.mnu_File = new System.Windows.Forms.ToolStripMenuItem();
			this.mnu_Save = new System.Windows.Forms.ToolStripMenuItem();
			this.mnu_spacer = new System.Windows.Forms.ToolStripSeparator();
			this.mnu_Print = new System.Windows.Forms.ToolStripMenuItem();
			this.mnu_spacer2 = new System.Windows.Forms.ToolStripSeparator();
			this.mnu_TradeService = new System.Windows.Forms.ToolStripMenuItem();
			this.mnu_ImportPlumbing = new System.Windows.Forms.ToolStripMenuItem();
			this.mnu_Import_electrical = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.mnu_Exit = new System.Windows.Forms.ToolStripMenuItem();
			this.mnu_Edit = new System.Windows.Forms.ToolStripMenuItem();
			this.mnu_Edt_Expand = new System.Windows.Forms.ToolStripMenuItem();
			this.mnu_spacer9 = new System.Windows.Forms.ToolStripSeparator();
			this.mnu_Edt_Insert = new System.Windows.Forms.ToolStripMenuItem();
			this.mnu_spacer4 = new System.Windows.Forms.ToolStripSeparator();
			this.mnu_Edt_Indent = new System.Windows.Forms.ToolStripMenuItem();
			this.mnu_Edt_Outdent = new System.Windows.Forms.ToolStripMenuItem();
			this.mnu_spacer5 = new System.Windows.Forms.ToolStripSeparator();
			this.mnu_Edt_Rename = new System.Windows.Forms.ToolStripMenuItem();
			this.mnu_Edt_Del = new System.Windows.Forms.ToolStripMenuItem();
			this.mnu_Options = new System.Windows.Forms.ToolStripMenuItem();
			this.mnu_Append = new System.Windows.Forms.ToolStripMenuItem();
			this.mnu_Collapse_Tree = new System.Windows.Forms.ToolStripMenuItem();
			this.mnu_Help = new System.Windows.Forms.ToolStripMenuItem();
			this.mnu_Context = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_PopMenu = new System.Windows.Forms.ToolStripMenuItem();
			this.mnu_Full_Expand = new System.Windows.Forms.ToolStripMenuItem();
			this.mnu_spacer6 = new System.Windows.Forms.ToolStripSeparator();
			this.mnu_Insert = new System.Windows.Forms.ToolStripMenuItem();
			this.mnu_spacer7 = new System.Windows.Forms.ToolStripSeparator();
			this.mnu_Indent = new System.Windows.Forms.ToolStripMenuItem();
			this.mnu_Outdent = new System.Windows.Forms.ToolStripMenuItem();
			this.mnu_spacer8 = new System.Windows.Forms.ToolStripSeparator();
			this.mnu_Rename = new System.Windows.Forms.ToolStripMenuItem();
			this.mnu_Del = new System.Windows.Forms.ToolStripMenuItem();
			this.fram_Text = new CodePort.Controls.VbxPanel();
			this.txtName = new CodePort.Controls.VbxTextBox();
			this.txtNumber = new CodePort.Controls.VbxTextBox();
			this.Line1 = new System.Windows.Forms.Label();
			this.SSTab1 = new System.Windows.Forms.TabControl();
			this.tabPage0 = new System.Windows.Forms.TabPage();
			this.pnlTree = new ZalriRix.MasterBuilder.CodePort.Controls.DoubleBufferPanel(this.components);
			this.tabPage1 = new System.Windows.Forms.TabPage();
			this.ImageList1 = new System.Windows.Forms.ImageList(this.components);
			this.StatusBar1 = new System.Windows.Forms.StatusStrip();
			this.StatuBar1 = new System.Windows.Forms.ToolStripStatusLabel();
			this.mbToolBar1 = new MBToolBar();
			this.MainMenu1.SuspendLayout();
			this.fram_Text.SuspendLayout();
			this.SSTab1.SuspendLayout();
			this.tabPage0.SuspendLayout();
			this.pnlTree.SuspendLayout();
			this.StatusBar1.SuspendLayout();
			this.SuspendLayout();
			//
			//MainMenu1
			//
			this.MainMenu1.BackColor = System.Drawing.SystemColors.MenuBar;
			this.MainMenu1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.mnu_File,
			this.mnu_Edit,
			this.mnu_Options,
			this.mnu_Help,
			this.Mnu_PopMenu});
			this.MainMenu1.Location = new System.Drawing.Point(0, 0);
			this.MainMenu1.Name = "MainMenu1";
			this.MainMenu1.Size = new System.Drawing.Size(284, 24);
			this.MainMenu1.TabIndex = 9;
			//
			//mnu_File
			//
			this.mnu_File.BackColor = System.Drawing.SystemColors.Control;
			this.mnu_File.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.mnu_Save,
			this.mnu_spacer,
			this.mnu_Print,
			this.mnu_spacer2,
			this.mnu_TradeService,
			this.toolStripSeparator1,
			this.mnu_Exit});
			this.mnu_File.ForeColor = System.Drawing.SystemColors.ControlText;
			this.mnu_File.Name = "mnu_File";
			this.mnu_File.Size = new System.Drawing.Size(37, 20);
			this.mnu_File.Text = "&File";
			//
			//mnu_Save
			//
			this.mnu_Save.Name = "mnu_Save";
			this.mnu_Save.ShortcutKeys = System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.S;
			this.mnu_Save.Size = new System.Drawing.Size(285, 22);
			this.mnu_Save.Text = "&Save";
			this.mnu_Save.Click += new System.EventHandler(this.Mnu_Save_Click);
			//
			//mnu_spacer
			//
			this.mnu_spacer.Name = "mnu_spacer";
			this.mnu_spacer.Size = new System.Drawing.Size(282, 6);
			//
			//mnu_Print
			//
			this.mnu_Print.Name = "mnu_Print";
			this.mnu_Print.ShortcutKeys = System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.P;
			this.mnu_Print.Size = new System.Drawing.Size(285, 22);
			this.mnu_Print.Text = "&Print";
			this.mnu_Print.Click += new System.EventHandler(this.Mnu_Print_Click);
			//
			//mnu_spacer2
			//
			this.mnu_spacer2.Name = "mnu_spacer2";
			this.mnu_spacer2.Size = new System.Drawing.Size(282, 6);
			this.mnu_spacer2.Visible = false;
			//
			//mnu_TradeService
			//
			this.mnu_TradeService.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.mnu_ImportPlumbing,
			this.mnu_Import_electrical});
			this.mnu_TradeService.Name = "mnu_TradeService";
			this.mnu_TradeService.Size = new System.Drawing.Size(285, 22);
			this.mnu_TradeService.Text = "&Import Trade Service Commodity Codes";
			this.mnu_TradeService.Visible = false;
			//
			//mnu_ImportPlumbing
			//
			this.mnu_ImportPlumbing.Name = "mnu_ImportPlumbing";
			this.mnu_ImportPlumbing.Size = new System.Drawing.Size(192, 22);
			this.mnu_ImportPlumbing.Text = "Plumbing/Mechanical";
			this.mnu_ImportPlumbing.Click += new System.EventHandler(this.mnu_ImportPlumbing_Click);
			//
			//mnu_Import_electrical
			//
			this.mnu_Import_electrical.Name = "mnu_Import_electrical";
			this.mnu_Import_electrical.Size = new System.Drawing.Size(192, 22);
			this.mnu_Import_electrical.Text = "Electrical";
			this.mnu_Import_electrical.Click += new System.EventHandler(this.mnu_Import_electrical_Click);
			//
			//toolStripSeparator1
			//
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			this.toolStripSeparator1.Size = new System.Drawing.Size(282, 6);
			//
			//mnu_Exit
			//
			this.mnu_Exit.Name = "mnu_Exit";
			this.mnu_Exit.Size = new System.Drawing.Size(285, 22);
			this.mnu_Exit.Text = "E&xit";
			this.mnu_Exit.Click += new System.EventHandler(this.Mnu_Exit_Click);
			//
			//mnu_Edit
			//
			this.mnu_Edit.BackColor = System.Drawing.SystemColors.Control;
			this.mnu_Edit.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.mnu_Edt_Expand,
			this.mnu_spacer9,
			this.mnu_Edt_Insert,
			this.mnu_spacer4,
			this.mnu_Edt_Indent,
			this.mnu_Edt_Outdent,
			this.mnu_spacer5,
			this.mnu_Edt_Rename,
			this.mnu_Edt_Del});
			this.mnu_Edit.Enabled = false;
			this.mnu_Edit.ForeColor = System.Drawing.SystemColors.ControlText;
			this.mnu_Edit.Name = "mnu_Edit";
			this.mnu_Edit.Size = new System.Drawing.Size(39, 20);
			this.mnu_Edit.Text = "&Edit";
			//
			//mnu_Edt_Expand
			//
			this.mnu_Edt_Expand.Name = "mnu_Edt_Expand";
			this.mnu_Edt_Expand.Size = new System.Drawing.Size(140, 22);
			this.mnu_Edt_Expand.Text = "&Fully Expand";
			this.mnu_Edt_Expand.Click += new System.EventHandler(this.mnu_Edt_Expand_Click);
			//
			//mnu_spacer9
			//
			this.mnu_spacer9.Name = "mnu_spacer9";
			this.mnu_spacer9.Size = new System.Drawing.Size(137, 6);
			//
			//mnu_Edt_Insert
			//
			this.mnu_Edt_Insert.Name = "mnu_Edt_Insert";
			this.mnu_Edt_Insert.Size = new System.Drawing.Size(140, 22);
			this.mnu_Edt_Insert.Text = "&Insert";
			this.mnu_Edt_Insert.Click += new System.EventHandler(this.mnu_Edt_Insert_Click);
			//
			//mnu_spacer4
			//
			this.mnu_spacer4.Name = "mnu_spacer4";
			this.mnu_spacer4.Size = new System.Drawing.Size(137, 6);
			//
			//mnu_Edt_Indent
			//
			this.mnu_Edt_Indent.Name = "mnu_Edt_Indent";
			this.mnu_Edt_Indent.Size = new System.Drawing.Size(140, 22);
			this.mnu_Edt_Indent.Text = "I&ndent";
			this.mnu_Edt_Indent.Click += new System.EventHandler(this.mnu_Edt_Indent_Click);
			//
			//mnu_Edt_Outdent
			//
			this.mnu_Edt_Outdent.Name = "mnu_Edt_Outdent";
			this.mnu_Edt_Outdent.Size = new System.Drawing.Size(140, 22);
			this.mnu_Edt_Outdent.Text = "&Outdent";
			this.mnu_Edt_Outdent.Click += new System.EventHandler(this.mnu_Edt_Outdent_Click);
			//
			//mnu_spacer5
			//
			this.mnu_spacer5.Name = "mnu_spacer5";
			this.mnu_spacer5.Size = new System.Drawing.Size(137, 6);
			//
			//mnu_Edt_Rename
			//
			this.mnu_Edt_Rename.Name = "mnu_Edt_Rename";
			this.mnu_Edt_Rename.Size = new System.Drawing.Size(140, 22);
			this.mnu_Edt_Rename.Text = "&Rename";
			this.mnu_Edt_Rename.Click += new System.EventHandler(this.mnu_Edt_Rename_Click);
			//
			//mnu_Edt_Del
			//
			this.mnu_Edt_Del.Name = "mnu_Edt_Del";
			this.mnu_Edt_Del.Size = new System.Drawing.Size(140, 22);
			this.mnu_Edt_Del.Text = "&Delete";
			this.mnu_Edt_Del.Click += new System.EventHandler(this.mnu_Edt_Del_Click);
			//
			//mnu_Options
			//
			this.mnu_Options.BackColor = System.Drawing.SystemColors.Control;
			this.mnu_Options.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.mnu_Append,
			this.mnu_Collapse_Tree});
			this.mnu_Options.ForeColor = System.Drawing.SystemColors.ControlText;
			this.mnu_Options.Name = "mnu_Options";
			this.mnu_Options.Size = new System.Drawing.Size(61, 20);
			this.mnu_Options.Text = "&Options";
			//
			//mnu_Append
			//
			this.mnu_Append.Name = "mnu_Append";
			this.mnu_Append.Size = new System.Drawing.Size(152, 22);
			this.mnu_Append.Tag = "mscfld.94000a";
			this.mnu_Append.Text = "&Append New";
			this.mnu_Append.Click += new System.EventHandler(this.mnu_Append_Click);
			//
			//mnu_Collapse_Tree
			//
			this.mnu_Collapse_Tree.Name = "mnu_Collapse_Tree";
			this.mnu_Collapse_Tree.Size = new System.Drawing.Size(152, 22);
			this.mnu_Collapse_Tree.Tag = "NOTSECURE";
			this.mnu_Collapse_Tree.Text = "&Collapse All";
			this.mnu_Collapse_Tree.Click += new System.EventHandler(this.mnu_Collapse_Tree_Click);
			//
			//mnu_Help
			//
			this.mnu_Help.BackColor = System.Drawing.SystemColors.Control;
			this.mnu_Help.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { this.mnu_Context });
			this.mnu_Help.ForeColor = System.Drawing.SystemColors.ControlText;
			this.mnu_Help.Name = "mnu_Help";
			this.mnu_Help.Size = new System.Drawing.Size(44, 20);
			this.mnu_Help.Text = "&Help";
			//
			//mnu_Context
			//
			this.mnu_Context.Name = "mnu_Context";
			this.mnu_Context.ShortcutKeys = System.Windows.Forms.Keys.F1;
			this.mnu_Context.Size = new System.Drawing.Size(195, 22);
			this.mnu_Context.Text = "&About this Window";
			this.mnu_Context.Click += new System.EventHandler(this.mnu_Context_Click);
			//
			//Mnu_PopMenu
			//
			this.Mnu_PopMenu.BackColor = System.Drawing.SystemColors.Control;
			this.Mnu_PopMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.mnu_Full_Expand,
			this.mnu_spacer6,
			this.mnu_Insert,
			this.mnu_spacer7,
			this.mnu_Indent,
			this.mnu_Outdent,
			this.mnu_spacer8,
			this.mnu_Rename,
			this.mnu_Del});
			this.Mnu_PopMenu.ForeColor = System.Drawing.SystemColors.ControlText;
			this.Mnu_PopMenu.Name = "Mnu_PopMenu";
			this.Mnu_PopMenu.Size = new System.Drawing.Size(71, 20);
			this.Mnu_PopMenu.Text = "PopMenu";
			this.Mnu_PopMenu.Visible = false;
			//
			//mnu_Full_Expand
			//
			this.mnu_Full_Expand.Name = "mnu_Full_Expand";
			this.mnu_Full_Expand.Size = new System.Drawing.Size(140, 22);
			this.mnu_Full_Expand.Text = "&Fully Expand";
			this.mnu_Full_Expand.Click += new System.EventHandler(this.mnu_Full_Expand_Click);
			//
			//mnu_spacer6
			//
			this.mnu_spacer6.Name = "mnu_spacer6";
			this.mnu_spacer6.Size = new System.Drawing.Size(137, 6);
			//
			//mnu_Insert
			//
			this.mnu_Insert.Name = "mnu_Insert";
			this.mnu_Insert.Size = new System.Drawing.Size(140, 22);
			this.mnu_Insert.Text = "&Insert";
			this.mnu_Insert.Click += new System.EventHandler(this.mnu_Insert_Click);
			//
			//mnu_spacer7
			//
			this.mnu_spacer7.Name = "mnu_spacer7";
			this.mnu_spacer7.Size = new System.Drawing.Size(137, 6);
			//
			//mnu_Indent
			//
			this.mnu_Indent.Name = "mnu_Indent";
			this.mnu_Indent.Size = new System.Drawing.Size(140, 22);
			this.mnu_Indent.Text = "I&ndent";
			this.mnu_Indent.Click += new System.EventHandler(this.mnu_Indent_Click);
			//
			//mnu_Outdent
			//
			this.mnu_Outdent.Name = "mnu_Outdent";
			this.mnu_Outdent.Size = new System.Drawing.Size(140, 22);
			this.mnu_Outdent.Text = "&Outdent";
			this.mnu_Outdent.Click += new System.EventHandler(this.mnu_Outdent_Click);
			//
			//mnu_spacer8
			//
			this.mnu_spacer8.Name = "mnu_spacer8";
			this.mnu_spacer8.Size = new System.Drawing.Size(137, 6);
			//
			//mnu_Rename
			//
			this.mnu_Rename.Name = "mnu_Rename";
			this.mnu_Rename.Size = new System.Drawing.Size(140, 22);
			this.mnu_Rename.Text = "&Rename";
			this.mnu_Rename.Click += new System.EventHandler(this.mnu_Rename_Click);
			//
			//mnu_Del
			//
			this.mnu_Del.Name = "mnu_Del";
			this.mnu_Del.Size = new System.Drawing.Size(140, 22);
			this.mnu_Del.Text = "&Delete";
			this.mnu_Del.Click += new System.EventHandler(this.mnu_Del_Click);
			//
			//fram_Text
			//
			this.fram_Text.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right);
			this.fram_Text.BackColor = System.Drawing.SystemColors.Window;
			this.fram_Text.Controls.Add(this.txtName);
			this.fram_Text.Controls.Add(this.txtNumber);
			this.fram_Text.Controls.Add(this.Line1);
			this.fram_Text.CurrentX = 0;
			this.fram_Text.CurrentY = 0;
			this.fram_Text.Cursor = System.Windows.Forms.Cursors.Default;
			this.fram_Text.DataField = "";
			this.fram_Text.DrawMode = 0;
			this.fram_Text.DrawStyle = 0;
			this.fram_Text.DrawWidth = 1;
			this.fram_Text.FillColor = System.Drawing.SystemColors.WindowText;
			this.fram_Text.FillStyle = 0;
			this.fram_Text.ForeColor = System.Drawing.SystemColors.WindowText;
			this.fram_Text.Location = new System.Drawing.Point(23, 3);
			this.fram_Text.MouseIcon = null;
			this.fram_Text.Name = "fram_Text";
			this.fram_Text.PaintBackground = true;
			this.fram_Text.Redraw = true;
			this.fram_Text.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.fram_Text.Size = new System.Drawing.Size(217, 26);
			this.fram_Text.TabIndex = 9;
			StringFormat1.Alignment = System.Drawing.StringAlignment.Near;
			StringFormat1.FormatFlags = System.Drawing.StringFormatFlags.FitBlackBox | System.Drawing.StringFormatFlags.LineLimit | System.Drawing.StringFormatFlags.NoClip;
			StringFormat1.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.None;
			StringFormat1.LineAlignment = System.Drawing.StringAlignment.Near;
			StringFormat1.Trimming = System.Drawing.StringTrimming.None;
			this.fram_Text.TextWidthStringFormat = StringFormat1;
			this.fram_Text.Visible = false;
			//
			//txtName
			//
			this.txtName.AcceptsReturn = true;
			this.txtName.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right);
			this.txtName.BackColor = System.Drawing.SystemColors.Window;
			this.txtName.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtName.Cursor = System.Windows.Forms.Cursors.IBeam;
			this.txtName.DataChanged = false;
			this.txtName.DataField = "prtcls.clsnme";
			this.txtName.ForeColor = System.Drawing.SystemColors.WindowText;
			this.txtName.HasChangeHistory = false;
			this.txtName.HideCaret = false;
			this.txtName.IsGridTextBox = false;
			this.txtName.KillF7Default = false;
			this.txtName.Location = new System.Drawing.Point(83, 2);
			this.txtName.MaxLength = 0;
			this.txtName.Name = "txtName";
			this.txtName.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.txtName.SelectTextOnEnter = true;
			this.txtName.Size = new System.Drawing.Size(102, 23);
			this.txtName.SuppressMessages = false;
			this.txtName.SuppressSelectOnFocus = false;
			this.txtName.TabIndex = 11;
			this.txtName.UnderlineColor = System.Drawing.Color.Red;
			this.txtName.Enter += this.txtName_Enter;
			this.txtName.KeyPress += this.OnTextboxKeyPress;
			//
			//txtNumber
			//
			this.txtNumber.AcceptsReturn = true;
			this.txtNumber.BackColor = System.Drawing.SystemColors.Window;
			this.txtNumber.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtNumber.Cursor = System.Windows.Forms.Cursors.IBeam;
			this.txtNumber.DataChanged = false;
			this.txtNumber.DataField = "prtcls.recnum";
			this.txtNumber.ForeColor = System.Drawing.SystemColors.WindowText;
			this.txtNumber.HasChangeHistory = false;
			this.txtNumber.HideCaret = false;
			this.txtNumber.IsGridTextBox = false;
			this.txtNumber.KillF7Default = false;
			this.txtNumber.Location = new System.Drawing.Point(1, 2);
			this.txtNumber.MaxLength = 0;
			this.txtNumber.Name = "txtNumber";
			this.txtNumber.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.txtNumber.SelectTextOnEnter = true;
			this.txtNumber.Size = new System.Drawing.Size(73, 23);
			this.txtNumber.SuppressMessages = false;
			this.txtNumber.SuppressSelectOnFocus = false;
			this.txtNumber.TabIndex = 10;
			this.txtNumber.UnderlineColor = System.Drawing.Color.Red;
			//
			//Line1
			//
			this.Line1.BackColor = System.Drawing.SystemColors.WindowText;
			this.Line1.Location = new System.Drawing.Point(76, 12);
			this.Line1.Name = "Line1";
			this.Line1.Size = new System.Drawing.Size(5, 1);
			this.Line1.TabIndex = 12;
			//
			//SSTab1
			//
			this.SSTab1.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right);
			this.SSTab1.Controls.Add(this.tabPage0);
			this.SSTab1.Controls.Add(this.tabPage1);
			this.SSTab1.ItemSize = new System.Drawing.Size(144, 22);
			this.SSTab1.Location = new System.Drawing.Point(12, 58);
			this.SSTab1.Multiline = true;
			this.SSTab1.Name = "SSTab1";
			this.SSTab1.SelectedIndex = 1;
			this.SSTab1.Size = new System.Drawing.Size(264, 344);
			this.SSTab1.TabIndex = 6;
			this.SSTab1.Tag = "0,0";
			this.SSTab1.SelectedIndexChanged += this.SSTab1_SelectedIndexChanged;
			//
			//tabPage0
			//
			this.tabPage0.AutoScroll = true;
			this.tabPage0.BackColor = System.Drawing.SystemColors.Window;
			this.tabPage0.Controls.Add(this.pnlTree);
			this.tabPage0.ForeColor = System.Drawing.SystemColors.WindowText;
			this.tabPage0.Location = new System.Drawing.Point(4, 26);
			this.tabPage0.Name = "tabPage0";
			this.tabPage0.Size = new System.Drawing.Size(256, 314);
			this.tabPage0.TabIndex = 0;
			this.tabPage0.Tag = "";
			this.tabPage0.Text = "Part Classes";
			this.tabPage0.Scroll += this.OnTabPageScroll;
			//
			//pnlTree
			//
			this.pnlTree.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right);
			this.pnlTree.BackColor = System.Drawing.SystemColors.Window;
			this.pnlTree.Controls.Add(this.fram_Text);
			this.pnlTree.ForeColor = System.Drawing.SystemColors.WindowText;
			this.pnlTree.Location = new System.Drawing.Point(0, 0);
			this.pnlTree.Name = "pnlTree";
			this.pnlTree.Size = new System.Drawing.Size(253, 313);
			this.pnlTree.TabIndex = 0;
			this.pnlTree.Paint += this.pnlTree_Paint;
			this.pnlTree.MouseDoubleClick += this.pnlTree_MouseDoubleClick;
			this.pnlTree.MouseDown += this.pnlTree_MouseDown;
			this.pnlTree.MouseLeave += this.pnlTree_MouseLeave;
			this.pnlTree.MouseMove += this.pnlTree_MouseMove;
			//
			//tabPage1
			//
			this.tabPage1.AutoScroll = true;
			this.tabPage1.BackColor = System.Drawing.SystemColors.Window;
			this.tabPage1.ForeColor = System.Drawing.SystemColors.WindowText;
			this.tabPage1.Location = new System.Drawing.Point(4, 26);
			this.tabPage1.Name = "tabPage1";
			this.tabPage1.Size = new System.Drawing.Size(256, 314);
			this.tabPage1.TabIndex = 1;
			this.tabPage1.Tag = "";
			this.tabPage1.Text = "Assembly Classes";
			this.tabPage1.Scroll += this.OnTabPageScroll;
			//
			//ImageList1
			//
			this.ImageList1.Images.AddStrip((System.Drawing.Image)resources.GetObject("ImageList1.ImageStream"));
			this.ImageList1.TransparentColor = System.Drawing.Color.FromArgb(192, 192, 192);
			this.ImageList1.Images.SetKeyName(0, "plus");
			this.ImageList1.Images.SetKeyName(1, "minus");
			//
			//StatusBar1
			//
			this.StatusBar1.BackColor = System.Drawing.SystemColors.MenuBar;
			this.StatusBar1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { this.StatuBar1});
			this.StatusBar1.Location = new System.Drawing.Point(0, 416);
			this.StatusBar1.Name = "StatusBar1";
			this.StatusBar1.Size = new System.Drawing.Size(284, 22);
			this.StatusBar1.SizingGrip = false;
			this.StatusBar1.TabIndex = 54;
			//
			//StatuBar1
			//
			this.StatuBar1.Name = "StatuBar1";
			this.StatuBar1.Size = new System.Drawing.Size(269, 17);
			this.StatuBar1.Spring = true;
			this.StatuBar1.Text = "toolStripStatusLabel1";
			this.StatuBar1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            //mbToolBar1
            //
            this.mbToolBar1.BackColor = System.Drawing.SystemColors.MenuBar;
            this.mbToolBar1.Dock = System.Windows.Forms.DockStyle.Top;
			this.mbToolBar1.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.mbToolBar1.Location = new System.Drawing.Point(0, 24);
            this.mbToolBar1.Name = "mbToolBar1";
            this.mbToolBar1.Size = new System.Drawing.Size(284, 27);
            this.mbToolBar1.TabIndex = 56;
            this.mbToolBar1.TabStop = false;
            //
            //Frm9_4
            //
            this.AccessibleRole = System.Windows.Forms.AccessibleRole.None;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.ClientSize = new System.Drawing.Size(284, 438);
            this.Controls.Add(this.mbToolBar1);
			this.Controls.Add(this.StatusBar1);
			this.Controls.Add(this.SSTab1);
			this.Controls.Add(this.MainMenu1);
			this.Cursor = System.Windows.Forms.Cursors.Default;
			this.DoubleBuffered = true;
            this.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.ForeColor = System.Drawing.Color.Black;
			this.HelpContextID = 2029;
			this.Icon = global::ZalriRix.MasterBuilder.Properties.Resources.ProductIcon;
			this.Location = new System.Drawing.Point(11, 49);
			this.MinimumSize = new System.Drawing.Size(300, 300);
			this.Name = "Frm9_4";
			this.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.Text = "9-4 Part/Assembly Classes";
			this.Closed += this.Frm9_4_Closed;
			this.FormClosing += this.Frm9_4_FormClosing;
			this.Load += this.Frm9_4_Load;
			this.Shown += this.Frm9_4_Shown;
			this.KeyDown += this.Frm9_4_KeyDown;
			this.Resize += this.Frm9_4_Resize;
			this.MainMenu1.ResumeLayout(false);
			this.MainMenu1.PerformLayout();
			this.fram_Text.ResumeLayout(false);
			this.fram_Text.PerformLayout();
			this.SSTab1.ResumeLayout(false);
			this.tabPage0.ResumeLayout(false);
			this.pnlTree.ResumeLayout(false);
			this.StatusBar1.ResumeLayout(false);
			this.StatusBar1.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		/// <summary>
		/// Creates a new form when none exists or the last one was disposed, and marks it through
		/// mHasDefInstance. The setter replaces the shared instance directly.
		/// </summary>
		public static Frm9_4 DefInstance {
			get {
				if (m_vb6FormDefInstance == null || m_vb6FormDefInstance.IsDisposed) {
					m_InitializingDefInstance = true;
					m_vb6FormDefInstance = new Frm9_4();
					m_InitializingDefInstance = false;
					m_vb6FormDefInstance.mHasDefInstance = true;
				}
				return m_vb6FormDefInstance;
			}
			set {
				m_vb6FormDefInstance = value;
			}
		}
		#endregion
		#region "Security Code"
		/// <summary>
		/// Pressing F7 in a dropdown that holds tagged items hands that dropdown to
		/// FormManager.SetOptionSecurity.
		/// </summary>
		private void DropDownItem_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.F7)
			{
				ToolStripDropDownMenu mnu = (ToolStripDropDownMenu)sender;
				FormManager.SetOptionSecurity(mnu);
			}
		}

		/// <summary>
		/// Walks a menu recursively. It descends into submenus, and for each leaf menu item with a
		/// Tag it attaches the F7 handler to that item's owning dropdown. Separators are skipped.
		/// </summary>
		private void AddMenuItemHandlers(ToolStripMenuItem menuItem)
		{
			var len = menuItem.DropDownItems.Count;
			for (int index = 0; index < len; index++)
			{
				if (!(menuItem.DropDownItems[index] is ToolStripSeparator) && menuItem.DropDownItems[index] is ToolStripMenuItem)
				{
					if (((ToolStripDropDownItem)menuItem.DropDownItems[index]).DropDownItems.Count > 0)
					{
						AddMenuItemHandlers((ToolStripMenuItem)menuItem.DropDownItems[index]);
					}
					else if (menuItem.DropDownItems[index].Tag != null)
					{
						// The KeyDown handler is attached once per dropdown, however many tagged items
						// it holds.
						menuItem.DropDown.KeyDown -= DropDownItem_KeyDown;
						menuItem.DropDown.KeyDown += DropDownItem_KeyDown;
					}
				}
			}
		}

		/// <summary>
		/// Mirror of AddMenuItemHandlers, run from Frm9_4_Closed. It detaches the F7 handler from
		/// the same dropdowns.
		/// </summary>
		private void RemoveMenuItemHandlers(ToolStripMenuItem menuItem)
		{
			var len = menuItem.DropDownItems.Count;
			for (int index = 0; index < len; index++)
			{
				if (!(menuItem.DropDownItems[index] is ToolStripSeparator) && menuItem.DropDownItems[index] is ToolStripMenuItem)
				{
					if (((ToolStripDropDownItem)menuItem.DropDownItems[index]).DropDownItems.Count > 0)
					{
						RemoveMenuItemHandlers((ToolStripMenuItem)menuItem.DropDownItems[index]);
					}
					else if (menuItem.DropDownItems[index].Tag != null)
					{
						menuItem.DropDown.KeyDown -= DropDownItem_KeyDown;
					}
				}
			}
		}

		#endregion
		/// <summary>
		/// This procedure opens up the Part and Assembly Class popup window.
		/// </summary>
		private void Frm9_4_Load(Object eventSender, EventArgs eventArgs)
		{
			// Load runs in a fixed order. It saves the caption before any resize, configures the
			// toolbar, builds the popup menu and reads both class lists, and only then attaches
			// the F7 handlers and applies the window state.
			using (var connection = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
			{
				Cursor.Current = Cursors.WaitCursor;
				formBasicCaption = Text;
				ConfigureToolBar();
				int tmpVar = 0;
				FormManager.Frm_Frm_Lod(ref tmpVar, "prtcls", this);
				FrmSave = GlobalConstants.PmSave;
				// The items are copied to an array first. Adding a ToolStripItem to another strip
				// removes it from its old owner, which would change Mnu_PopMenu.DropDownItems
				// while it was being read.
				var itemArray = new ToolStripItem[Mnu_PopMenu.DropDownItems.Count];
				Mnu_PopMenu.DropDownItems.CopyTo(itemArray, 0);
				if (itemArray != null)
				{
					popup.Items.AddRange(itemArray);
				}
				// Fills PartClasses and AssemblyClasses. WorkingClasses stays empty until
				// Frm9_4_Shown triggers DoTabSwitch.
				Get_Class_Data(connection);

				foreach (ToolStripMenuItem menuItem in MainMenu1.Items)
				{
					this.AddMenuItemHandlers(menuItem);
				}
				WindowState = FormManager.GetDefaultWindowState(this);
			}
		}
		/// <summary>
		/// Removes all commmand buttons on the toolbar and adds specific ones.
		/// </summary>
		private void ConfigureToolBar()
		{
			// Only Save and Print are kept. Collapse All, Append, Outdent and Indent are inserted
			// before Save, and every command button is then routed to Btn_Cmd_Click, which tells
			// them apart by name.
			mbToolBar1.RemoveAllCommandButtonsExcept(new[] { "btnSave", "btnPrint" });

			mbToolBar1.AddCommandButton(MBToolBar.CommandButton.CollapseAll, "btnSave", MBToolBar.InsertRelation.InsertBefore);
			mbToolBar1.AddCommandButton(MBToolBar.CommandButton.Append, "btnSave", MBToolBar.InsertRelation.InsertBefore, true);
			mbToolBar1.AddCommandButton(MBToolBar.CommandButton.Outdent, "btnSave", MBToolBar.InsertRelation.InsertBefore);
			mbToolBar1.AddCommandButton(MBToolBar.CommandButton.Indent, "btnSave", MBToolBar.InsertRelation.InsertBefore, true);

			foreach (var item in this.mbToolBar1.toolStrip_CommandButtons.Items)
			{
				if (item is ToolStripButton)
				{
					((ToolStripButton)item).Click += Btn_Cmd_Click;
				}
			}
		}
		/// <summary>
		/// This procedure pops up the Part and Assembly Class window.
		/// </summary>
		private void Frm9_4_Shown(Object sender, EventArgs e)
		{
			// Runs the resize handler once so the title fits the shown width.
			Frm9_4_Resize(sender, e);

			// The trade-service import entries are removed from the File menu every time the form
			// is shown.
			mnu_File.DropDownItems.RemoveByKey("mnu_spacer2");
			mnu_File.DropDownItems.RemoveByKey("mnu_TradeService");

			// DlgOpt 2 opens on the assembly tab and any other value on the part tab.
			// SSTab1PreviousTab is set to the other tab so DoTabSwitch loads the intended list.
			// When the target tab is already selected no SelectedIndexChanged event fires, so
			// DoTabSwitch is called directly.
			if (GlobalConstants.DlgOpt == 2)
			{
				SSTab1PreviousTab = 0;
				if (SSTab1.SelectedIndex == 1)
				{
					DoTabSwitch();
				}
				else
				{
					SSTab1.SelectedIndex = 1;
				}
			}
			else
			{
				SSTab1PreviousTab = 1;
				if (SSTab1.SelectedIndex == 0)
				{
					DoTabSwitch();
				}
				else
				{
					SSTab1.SelectedIndex = 0;
				}
			}
			// Both dialog globals are used up here. DlgOpt is reset, and a non-empty DlgDrl is
			// taken as a class number to start creating before it is cleared.
			GlobalConstants.DlgOpt = 0;
			if (GlobalConstants.DlgDrl.Length > 0)
			{
				Create_New_Class();
				GlobalConstants.DlgDrl = "";
			}
		}
		private void Frm9_4_Resize(Object eventSender, EventArgs eventArgs)
		{
			if (isInitializingComponent)
			{
				return;
			}
			// The title is recomputed on every resize from the caption saved at load, and the tree
			// is repainted for the new width.
			Text = FormManager.GetDynamicWindowTitle(formBasicCaption, Width, Font, ControlBox, MinimizeBox, MaximizeBox);
			pnlTree.Invalidate();
		}

		private void Frm9_4_Closed(Object eventSender, EventArgs eventArgs)
		{
			foreach (ToolStripMenuItem menuItem in this.MainMenu1.Items)
			{
				this.RemoveMenuItemHandlers(menuItem);
			}

			FormManager.Frm_Unl_Glb(this);
		}

		private void Frm9_4_FormClosing(Object eventSender, FormClosingEventArgs eventArgs)
		{
			var cancelEventState = eventArgs.CloseReason;
			// Only closes started by the user, by Windows shutdown or by Task Manager prompt about
			// unsaved work. Cancel keeps the form open. Yes saves, and keeps the form open if
			// changes is still set because the save failed or was blocked. No lets the form close
			// without saving.
			if (cancelEventState == CloseReason.WindowsShutDown || cancelEventState == CloseReason.UserClosing || cancelEventState == CloseReason.TaskManagerClosing)
			{
				switch (FormManager.Frm_Ext_Msg(changes))
				{
					case DialogResult.Cancel:
						eventArgs.Cancel = true;
						break;
					case DialogResult.Yes:
						Mnu_Save_Click(mnu_Save, eventArgs);
						if (changes)
						{
							eventArgs.Cancel = true;
						}
						break;
				}
			}
		}
		private void Frm9_4_KeyDown(Object sender, KeyEventArgs e)
		{
			// While the text frame is shown, only two kinds of key are handled. Escape abandons
			// the entry, and Tab or Return in the number box moves to the name box.
			if (fram_Text.Visible == true)
			{
				if ((int)e.KeyCode == (int)System.Windows.Forms.Keys.Escape)
				{
					Enable_Arrows(false);
					Reset_Text();
					eMode = EditMode.None;
					pnlTree.Invalidate();
					e.Handled = true;
				}
				else if ((e.KeyCode == System.Windows.Forms.Keys.Tab || e.KeyCode == System.Windows.Forms.Keys.Return) && txtNumber.Focused)
				{
					txtName.Focus();
					// Set after the Focus call, so the value holds even if txtName_Enter, which
					// clears it, runs during that call.
					killTab = true;
					e.Handled = true;
				}
			}
			else
			{
				// With no edit in progress, the keys browse and edit the tree. Page keys and
				// Home/End scroll the active page, Up/Down move the selection, Left/Right outdent
				// and indent, and Insert/Delete start those edits.
				switch (e.KeyCode)
				{
					case System.Windows.Forms.Keys.Escape:
						Mnu_Exit_Click(mnu_Exit, new System.EventArgs());
						e.Handled = true;
						break;
					case System.Windows.Forms.Keys.PageUp:
						// Asks for a position one LargeChange above the current one.
						// ScrollTabPageUp raises it to 0 if it is negative.
						ScrollTabPageUp(GetActiveTabPage(), tabPage0.VerticalScroll.Value - tabPage0.VerticalScroll.LargeChange);
						e.Handled = true;
						break;
					case System.Windows.Forms.Keys.PageDown:
						// PageDown and End both ask for a position derived from pnlTree's height.
						// ScrollTabPageDown caps it at the scroll maximum.
						ScrollTabPageDown(GetActiveTabPage(), pnlTree.Height + tabPage0.ClientRectangle.Height, tabPage0.VerticalScroll.Maximum);
						e.Handled = true;
						break;
					case System.Windows.Forms.Keys.End:
						ScrollTabPageDown(GetActiveTabPage(), pnlTree.Height - tabPage0.ClientRectangle.Height, tabPage0.VerticalScroll.Maximum);
						e.Handled = true;
						break;
					case System.Windows.Forms.Keys.Home:
						ScrollTabPageUp(GetActiveTabPage(), 0);
						e.Handled = true;
						break;
					case System.Windows.Forms.Keys.Up:
						DecrementSelectedRow(GetActiveTabPage());
						break;
					case System.Windows.Forms.Keys.Down:
						IncrementSelectedRow(GetActiveTabPage());
						break;
					case System.Windows.Forms.Keys.Left:
						Move_Left();
						e.Handled = !fram_Text.Visible;
						break;
					case System.Windows.Forms.Keys.Right:
						Move_Right();
						e.Handled = !fram_Text.Visible;
						break;
					case System.Windows.Forms.Keys.Insert:
						mnu_Insert_Click(mnu_Insert, new System.EventArgs());
						e.Handled = true;
						break;
					case System.Windows.Forms.Keys.Delete:
						mnu_Del_Click(mnu_Del, new System.EventArgs());
						e.Handled = true;
						break;
					case System.Windows.Forms.Keys.Return:
						// Return toggles the selected branch. With no selection there is no
						// branch to toggle.
						if (selectedRow != -1)
						{
							ExpandOrCollapseBranch(IsExpanding());
						}
						pnlTree.Invalidate();
						e.Handled = true;
						break;
				}
			}
		}
		/// <summary>
		/// Maps SSTab1's selection to its page. Any index other than PARTS gives the assembly page.
		/// </summary>
		private TabPage GetActiveTabPage()
		{
			if (SSTab1.SelectedIndex == PARTS)
			{
				return tabPage0;
			}
			else
			{
				return tabPage1;
			}
		}
		/// <summary>
		/// Moves the highlight up one row and scrolls so the row stays visible. Stepping onto row
		/// 0, the root, clears the selection and scrolls to the top. Example with rowHeight 20 and
		/// whiteSpace 15: going from row 5 to row 4 gives a row top of 95, and if the page is
		/// scrolled to 120 it scrolls up to 95.
		/// </summary>
		private void DecrementSelectedRow(TabPage tabPage)
		{
			if (selectedRow == -1 || fram_Text.Visible == true)
			{
				return;
			}

			selectedRow--;
			var newVal = 0;
			if (selectedRow > 0)
			{
				newVal = selectedRow * rowHeight + whiteSpace;
				// AutoScrollPosition reads back as negative offsets, hence Math.Abs. Setting it
				// takes positive values.
				if (newVal < Math.Abs(tabPage.AutoScrollPosition.Y))
				{
					ScrollTabPageUp(tabPage, newVal);
				}
			}
			else
			{
				KillSelectedRow();
				ScrollTabPageUp(tabPage, 0);
			}
			StoreSelectedRow();
			pnlTree.Invalidate();
		}
		/// <summary>
		/// Moves the highlight down one row. It stops at the last row and does nothing while a
		/// frame is open. From no selection (-1) or from the root it jumps to row 1. The row's
		/// bottom edge, (row+1)*rowHeight + whiteSpace, is compared with the visible bottom, and
		/// the page scrolls one row when the edge falls below it; for example, row 1 ends at 55
		/// with the default sizes.
		/// </summary>
		private void IncrementSelectedRow(TabPage tabPage)
		{
			if (selectedRow == WorkingClasses.Count - 1 || fram_Text.Visible == true)
			{
				return;
			}

			selectedRow = Math.Max(1, selectedRow + 1);
			StoreSelectedRow();

			var newVal = (selectedRow + 1) * rowHeight + whiteSpace;
			if (newVal > Math.Abs(tabPage.AutoScrollPosition.Y) + tabPage.Height)
			{
				ScrollTabPageDown(tabPage, tabPage.VerticalScroll.Value + rowHeight, tabPage.VerticalScroll.Maximum);
			}
			pnlTree.Invalidate();
		}
		/// <summary>
		/// Clears the selection for the active tab. It also disables the Edit menu and the
		/// indent/outdent buttons, which need a selected row.
		/// </summary>
		private void KillSelectedRow()
		{
			selectedRow = -1;
			StoreSelectedRow();
			mnu_Edit.Enabled = false;
			Enable_Arrows(false);
		}
		/// <summary>
		/// Scrolls to newVal, raised to 0 when it is negative.
		/// </summary>
		private void ScrollTabPageUp(TabPage tabPage, int newVal)
		{
			var val = Math.Max(newVal, 0);
			tabPage.AutoScrollPosition = new Point(tabPage.AutoScrollPosition.X, val);
		}
		/// <summary>
		/// Scrolls to newVal, capped at max.
		/// </summary>
		private void ScrollTabPageDown(TabPage tabPage, int newVal, int max)
		{
			var val = Math.Min(newVal, max);
			tabPage.AutoScrollPosition = new Point(tabPage.AutoScrollPosition.X, val);
		}
		/// <summary>
		/// Dispatches toolbar buttons by Name. Append and Collapse All go through their menu
		/// handlers, so the same checks apply, while Indent and Outdent call Move_Right and
		/// Move_Left directly.
		/// </summary>
		private void Btn_Cmd_Click(Object eventSender, EventArgs eventArgs)
		{
			string Index = ((ToolStripButton)eventSender).Name;

			if (Index == "btnCollapseAll")
			{
				mnu_Collapse_Tree_Click(mnu_Collapse_Tree, eventArgs);
			}
			else if (Index == "btnAppend")
			{
				mnu_Append_Click(mnu_Append, eventArgs);
			}
			else if (Index == "btnOutdent")
			{
				Move_Left();
			}
			else if (Index == "btnIndent")
			{
				Move_Right();
			}
			else if (Index == "btnSave")
			{
				Mnu_Save_Click(mnu_Save, eventArgs);
			}
			else if (Index == "btnPrint")
			{
				Mnu_Print_Click(mnu_Print, eventArgs);
			}
		}

		/// <summary>
		/// A click while the text frame is shown ends the edit. The entry is committed when the
		/// number is above zero and the name is not blank, otherwise it is discarded, and the
		/// selection is cleared. Mnu_Save_Click calls this handler with a synthetic left click at
		/// (0,0) for the same purpose.
		/// </summary>
		private void pnlTree_MouseDown(Object eventSender, MouseEventArgs eventArgs)
		{
			if (fram_Text.Visible == true)
			{
				if (MBString.Str_Num_Val(txtNumber.Text) > 0 && txtName.Text.Trim() != "")
				{
					Add_Edit_Class();
				}

				StatusBar1.Items[0].Text = "";
				Reset_Text();
				eMode = EditMode.None;
				pnlTree.Invalidate();
				KillSelectedRow();

				return;
			}

			// Converts the y position to a row index that matches the highlight drawn in
			// pnlTree_Paint. With rowHeight 20, y from 33 to 52 gives floor((y+7)/20) - 1 = 1,
			// which is the band where row 1's highlight starts at (1+1)*20 - 7 = 33.
			selectedRow = (int)Math.Floor((decimal)(eventArgs.Y + 7) / rowHeight) - 1;
			StoreSelectedRow();

			// Clicks on the root row or below the last row select nothing.
			if (selectedRow > WorkingClasses.Count - 1 || selectedRow <= 0)
			{
				KillSelectedRow();
				return;
			}

			// A right click only opens the popup at the cursor. A left click on the plus/minus
			// image also toggles the branch.
			if (eventArgs.Button == MouseButtons.Right)
			{
				popup.Show(pnlTree, new Point(eventArgs.X, eventArgs.Y));
				return;
			}
			else if (MouseIsOnImage(eventArgs.X))
			{
				ExpandOrCollapseBranch(IsExpanding());
			}
			mnu_Edit.Enabled = true;
			Enable_Arrows(true);
		}
		/// <summary>
		/// The image is drawn 6 pixels into the row's indent, so the hit zone is the 16 pixels to
		/// the left of where the text starts. Example: a level 0 row with indentSpace 21 has its
		/// text at x = 21 and accepts clicks where 5 &lt; x &lt; 21.
		/// </summary>
		private bool MouseIsOnImage(int x)
		{
			var imgX = (WorkingClasses[selectedRow].Level + 1) * indentSpace;
			return x < imgX && x > imgX - 16;
		}
		private void pnlTree_MouseMove(object sender, MouseEventArgs e)
		{
			if (fram_Text.Visible == true)
			{
				return;
			}
			mouseRow = (int)Math.Floor((decimal)(e.Y + 7) / rowHeight);
			pnlTree.Invalidate();
		}
		private void pnlTree_MouseLeave(object sender, EventArgs e)
		{
			if (fram_Text.Visible == true)
			{
				return;
			}
			mouseRow = -1;
			pnlTree.Invalidate();
		}
		private void pnlTree_MouseDoubleClick(object sender, MouseEventArgs e)
		{
			// Double-clicking only toggles rows whose HasChild flag is set.
			if (selectedRow == -1 || WorkingClasses[selectedRow].HasChild == false)
			{
				return;
			}

			ExpandOrCollapseBranch(IsExpanding());
		}
		/// <summary>
		/// True when no child is shown beneath the selected row, because the next visible row is
		/// not deeper or there is no next row, so the branch should open. False when its children
		/// are already shown. The result is passed to ExpandOrCollapseBranch as the visibility to
		/// apply.
		/// </summary>
		private bool IsExpanding()
		{
			return selectedRow >= 0 && (selectedRow == (WorkingClasses.Count - 1) || WorkingClasses[selectedRow].Level >= WorkingClasses[selectedRow + 1].Level);
		}
		/// <summary>
		/// Commits the text frame once Valid_Class_Number accepts the number. Append uses the level
		/// of the last visible row, Insert uses the level of the row above the gap, and both take
		/// tempID as the new entry's ID. Reset_Text keeps Append mode, so after one append the
		/// frame reopens for the next.
		/// </summary>
		private void Add_Edit_Class()
		{
			if (Valid_Class_Number())
			{
				switch (eMode)
				{
					case EditMode.Append:
						AddNewClass(new ClassData(tempID.ToString(), MBString.Str_Num_Val(txtNumber.Text), txtName.Text, WorkingClasses[WorkingClasses.Count - 1].Level));
						killTab = false;
						break;
					case EditMode.Insert:
						InsertNewClass(selectedRow, new ClassData(tempID.ToString(), MBString.Str_Num_Val(txtNumber.Text), txtName.Text, WorkingClasses[selectedRow - 1].Level));
						break;
					case EditMode.Modify:
						ModifySelectedClass();
						KillSelectedRow();
						eMode = EditMode.None;
						break;
				}

				Reset_Text();
				pnlTree.Invalidate();
				changes = true;
			}
		}
		/// <summary>
		/// Gives the entry the parent found by FindParent, adds it at the end of both
		/// WorkingClasses and the active main list, then advances tempID.
		/// </summary>
		private void AddNewClass(ClassData newClass)
		{
			newClass.SetParent(FindParent(newClass));
			WorkingClasses.Add(newClass);
			if (SSTab1.SelectedIndex == PARTS)
			{
				PartClasses.Add(newClass);
			}
			else
			{
				AssemblyClasses.Add(newClass);
			}
			tempID++;
		}
		/// <summary>
		/// selectedRow is stepped back first so that FindParent starts its search at the row above
		/// the gap, while the entry goes into WorkingClasses at the original row. In the main list
		/// it is placed in front of the first entry whose number is at least its own, which keeps
		/// that list in number order.
		/// </summary>
		private void InsertNewClass(int row, ClassData newClass)
		{
			selectedRow--;
			newClass.SetParent(FindParent(newClass));
			WorkingClasses.Insert(row, newClass);
			if (SSTab1.SelectedIndex == PARTS)
			{
				InsertIntoMainClass(ref PartClasses, newClass);
			}
			else
			{
				InsertIntoMainClass(ref AssemblyClasses, newClass);
			}
			KillSelectedRow();
			eMode = EditMode.None;
			tempID++;
		}

		/// <summary>
		/// Finds the 'parent' for new class.
		/// </summary>	
		/// <param name="newClass">
		/// The newly added class.
		/// </param>	
		private decimal FindParent(ClassData newClass)
		{
			// Scans upward from the start row, or from the last row when appending, for the
			// nearest visible row exactly one level shallower, and returns that row's number.
			// Level 0 entries, and searches that reach the root, get parent 0. Example: inserting
			// a level 2 entry below rows at levels 0, 1, 2, 2 returns the number of the level 1
			// row.
			if (newClass.Level == 0)
			{
				return 0M;
			}

			var row = selectedRow;
			if (eMode == EditMode.Append)
			{
				row = WorkingClasses.Count - 1;
			}
			for (var i = row; i > 0; i--)
			{
				if (WorkingClasses[i].Level == newClass.Level - 1)
				{
					return WorkingClasses[i].Number;
				}
			}
			return 0M;
		}
		/// <summary>
		/// The loop starts at index 1, so the root is never displaced.
		/// </summary>
		private void InsertIntoMainClass(ref List<ClassData> main, ClassData newClass)
		{
			for (var i = 1; i < main.Count; i++)
			{
				if (main[i].Number >= newClass.Number)
				{
					main.Insert(i, newClass);
					break;
				}
			}
		}
		private void ModifySelectedClass()
		{
			// Only the visible row and its main-list twin are renamed. Children in the main list
			// are then pointed at the new number if it changed.
			var oldNumber = WorkingClasses[selectedRow].Number;
			WorkingClasses[selectedRow].SetNumber(txtNumber.Text);
			WorkingClasses[selectedRow].SetName(txtName.Text);
			RenameMainClass(WorkingClasses[selectedRow].ID);
			var newNumber = WorkingClasses[selectedRow].Number;
			if (oldNumber != newNumber)
			{
				ResetChildRelationship(oldNumber, newNumber);
			}
		}
		private void RenameMainClass(string id)
		{
			if (SSTab1.SelectedIndex == PARTS)
			{
				RenameSelectedClass(ref PartClasses, id);
			}
			else
			{
				RenameSelectedClass(ref AssemblyClasses, id);
			}
		}
		/// <summary>
		/// Finds the main-list entry by ID, skipping the root, and copies the frame's number and
		/// name into it.
		/// </summary>
		private void RenameSelectedClass(ref List<ClassData> main, string id)
		{
			for (int i = 1; i < main.Count; i++)
			{
				if (main[i].ID == id)
				{
					main[i].SetNumber(txtNumber.Text);
					main[i].SetName(txtName.Text);
					break;
				}
			}
		}
		/// <summary>
		/// Paints each visible row as "number - name", indented by its level, with a plus or minus
		/// image in front of rows flagged HasChild. In Insert mode an empty row is left before
		/// selectedRow so the frame can sit in the gap. After the rows are drawn, the text frame is
		/// placed for the current edit mode.
		/// </summary>
		private void Draw_Tree(Graphics g)
		{
			var i = 0;
			var yLevel = 0;
			int rowX = 0, rowY = 0, lvl;
			var workingText = string.Empty;
			using (var recBrush = new SolidBrush(SystemColors.WindowText))
			{
				for (i = 0; i < WorkingClasses.Count; i++)
				{
					if (eMode == EditMode.Insert && i == selectedRow)
					{
						yLevel += rowHeight;
					}
					lvl = (int)MBString.Str_Num_Val(WorkingClasses[i].Level.ToString());
					rowX = lvl * indentSpace;
					if (WorkingClasses[i].HasChild)
					{
						Draw_Arrow(g, rowX, yLevel + whiteSpace, i);
					}
					rowX = (lvl + 1) * indentSpace;
					rowY = yLevel + whiteSpace;
					workingText = WorkingClasses[i].Number.ToString() + " - " + WorkingClasses[i].Name.Trim();
					g.DrawString(workingText, Font, recBrush, rowX, rowY);
					yLevel += rowHeight;
				}
				if (eMode == EditMode.Append)
				{
					if (killTab == false)
					{
						// yLevel is now one row past the last row, so subtracting one row height
						// gives the last row's top. The frame goes a scaled 36 pixels below that.
						PositionTextForAppend(yLevel - rowHeight);
					}
				}
				else if (eMode == EditMode.Insert)
				{
					PositionTextForInsert();
				}
				else if (eMode == EditMode.Modify)
				{
					PositionTextForRename();
				}
			}
			Cursor = Cursors.Default;
		}
		/// <summary>
		/// This procedure draws a + or - to the left of the class text
		/// </summary>
		public void Draw_Arrow(Graphics g, int x, int y, int row)
		{
			x += 6;
			y += 1;
			// The image is a minus when the next visible row is deeper, meaning the branch is
			// open. It is a plus otherwise, which includes the last row.
			if (row != WorkingClasses.Count - 1 && WorkingClasses[row + 1].Level > WorkingClasses[row].Level)
			{
				g.DrawImage(ImageList1.Images["minus"], x, y);
			}
			else
			{
				g.DrawImage(ImageList1.Images["plus"], x, y);
			}
		}
		/// <summary>
		/// A menu item with a Tag is first checked with FormActionRestrictedSecurity, and a
		/// restricted result stops here. The toolbar Append button passes mnu_Append, so it gets
		/// the same check. Appending clears the selection and opens the last branch, so the new
		/// entry takes the level of the last row shown.
		/// </summary>
		public void mnu_Append_Click(Object eventSender, EventArgs eventArgs)
		{
			var senderMenu = (ToolStripMenuItem)eventSender;
			if (senderMenu.Tag != null && FormManager.FormActionRestrictedSecurity(senderMenu.Tag.ToString()))
			{
				return;
			}

			KillSelectedRow();
			eMode = EditMode.Append;
			StatusBar1.Items[0].Text = "Append a class";
			ExpandTheLastBranch();
		}
		private void PositionTextForAppend(int lastRowY)
		{
			killPaint = true;
			SetTextFrame((int)(35d * GlobalConstants.dpiFactor), lastRowY + (int)(36d * GlobalConstants.dpiFactor), "", "");
			KillSelectedRow();
			txtNumber.Focus();
			killPaint = false;
		}
		private void PositionTextForRename()
		{
			killPaint = true;
			SetTextFrame(0, 0, WorkingClasses[selectedRow].Number.ToString(), WorkingClasses[selectedRow].Name);
			txtName.Focus();
			killPaint = false;
		}
		/// <summary>
		/// Returns when the frame is already shown, so repaints while the user types do not clear
		/// the boxes. Otherwise the frame is placed over the gap at the position SetTextFrame
		/// derives from the row.
		/// </summary>
		private void PositionTextForInsert()
		{
			if (fram_Text.Visible == true)
			{
				return;
			}
			killPaint = true;
			SetTextFrame(0, 0, "", "");
			txtNumber.Focus();
			mouseRow = -1;
			killPaint = false;
		}
		/// <summary>
		/// An x of 0 asks for a position derived from the selected row: one level of indent past it
		/// and 4 pixels above its text. BoundsSpecified.Location applies only x and y, so the frame
		/// keeps its size.
		/// </summary>
		private void SetTextFrame(int txtX, int txtY, string number, string name)
		{
			if (txtX == 0)
			{
				txtX = indentSpace * (WorkingClasses[selectedRow].Level + 1);
				txtY = selectedRow * rowHeight + whiteSpace - 4;
			}
			var width = pnlTree.Width - fram_Text.Left - 250;
			fram_Text.SetBounds(txtX, txtY, width, rowHeight, BoundsSpecified.Location);
			fram_Text.Visible = true;
			txtNumber.Text = number;
			txtName.Text = name;
		}
		/// <summary>
		/// Hides every entry below level 0 on the active tab, rebuilds the visible list, scrolls to
		/// the top and ends any edit.
		/// </summary>
		public void mnu_Collapse_Tree_Click(Object eventSender, EventArgs eventArgs)
		{
			CollapseTheWholeTree();
			Enable_Arrows(false);
			Reset_Text();
			pnlTree.Invalidate();
		}

		public void mnu_Context_Click(Object eventSender, EventArgs eventArgs)
		{
			using (var helpManager = new HelpManager(HelpSystem.RalviZo, GateKeeper.GetProductEdition()))
			{
				helpManager.ShowHelp(HelpContextID);
			}
		}
		public void mnu_Del_Click(Object eventSender, EventArgs eventArgs)
		{
			// Deletes the selected row and, after a confirmation, every descendant found through
			// parent numbers in the main list. Nothing changes if any stored record among them
			// still has references. The entries are removed from WorkingClasses and marked Delete
			// and hidden in the main list for Mnu_Save_Click. The former parent's HasChild flag is
			// then recomputed from the children it still has.
			using (var connection = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
			{
				// Row 0 is the root and cannot be deleted, and with no selection there is nothing
				// to delete.
				if (selectedRow <= 0)
				{
					return;
				}
				if (WorkingClasses[selectedRow].HasChild && MBMessageBox.mbMsgBox("Warning: Deleting this class will also delete all of its subclasses."
					+ "\n\nDo you want to continue?", MBMessageBoxStyles.YesNo | MBMessageBoxStyles.DefaultButton2) == MBMessageBoxReturnCodes.No)
				{
					return;
				}
				var workingId = WorkingClasses[selectedRow].ID;
				var workingParent = WorkingClasses[selectedRow].Parent;
				var childrenID = new List<string>();
				childrenID.Add(workingId);
				if (WorkingClasses[selectedRow].HasChild)
				{
					if (SSTab1.SelectedIndex == PARTS)
					{
						GetChildrenID(ref childrenID, ref PartClasses, WorkingClasses[selectedRow].Number);
					}
					else
					{
						GetChildrenID(ref childrenID, ref AssemblyClasses, WorkingClasses[selectedRow].Number);
					}
				}

				if (HasDeleteConflicts(connection, childrenID))
				{
					return;
				}

				WorkingClasses.RemoveAt(selectedRow);
				// The selected row was already removed by index, so only its descendants are
				// looked up by ID.
				childrenID.Remove(workingId);
				if (SSTab1.SelectedIndex == PARTS)
				{
					DeleteClassFromMain(PartClasses, workingId);
				}
				else
				{
					DeleteClassFromMain(AssemblyClasses, workingId);
				}
				foreach (var item in childrenID)
				{
					DeleteFromWorkingClasses(item);
					if (SSTab1.SelectedIndex == PARTS)
					{
						DeleteClassFromMain(PartClasses, item);
					}
					else
					{
						DeleteClassFromMain(AssemblyClasses, item);
					}
				}

				List<string> wcid = new List<string>();
				if (SSTab1.SelectedIndex == PARTS)
				{
					GetChildrenID(ref wcid, ref PartClasses, workingParent);
				}
				else
				{
					GetChildrenID(ref wcid, ref AssemblyClasses, workingParent);
				}

				// Example: deleting the only child of class 100 leaves no live child with parent
				// 100. Class 100's flag goes false and it loses its expand image.
				SetHasChildFlag(workingParent, (wcid.Count > 0));
				KillSelectedRow();
				pnlTree.Invalidate();
				Reset_Text();
				changes = true;
			}
		}
		/// <summary>
		/// Sets the flag on the visible entry with that number. The main list sees the change
		/// because both lists hold the same object. The root is skipped, so a parent of 0 changes
		/// nothing.
		/// </summary>
		private void SetHasChildFlag(decimal parent, bool hisKids)
		{
			for (int i = 1; i < WorkingClasses.Count; i++)
			{
				if (WorkingClasses[i].Number == parent)
				{
					WorkingClasses[i].SetChildFlag(hisKids);
					break;
				}
			}
		}
		/// <summary>
		/// Removes the visible entry with that ID if it is shown. Hidden descendants are simply not
		/// found.
		/// </summary>
		private void DeleteFromWorkingClasses(string dID)
		{
			for (int i = WorkingClasses.Count - 1; i > 0; i--)
			{
				if (WorkingClasses[i].ID == dID)
				{
					WorkingClasses.RemoveAt(i);
					break;
				}
			}
		}
		private void ResetLastParent(List<ClassData> main, string id)
		{
			for (int i = main.Count - 1; i > 0; i--)
			{
				if (main[i].ID == id)
				{
					main[i].SetChildFlag(false);
					break;
				}
			}
		}
		/// <summary>
		/// Marks the entry rather than removing it, so Mnu_Save_Click can still send the delete.
		/// Hiding it keeps it out of WorkingClasses.
		/// </summary>
		private void DeleteClassFromMain(List<ClassData> main, string id)
		{
			for (int i = 1; i < main.Count; i++)
			{
				if (main[i].ID == id)
				{
					main[i].Changes = ChangeType.Delete;
					main[i].SetVisible(false);
					break;
				}
			}
		}
		/// <summary>
		/// Only 36-character IDs name stored records, so entries created in this session, which
		/// have short tempID values, are left out. When no IDs remain, no query is made and false
		/// is returned.
		/// </summary>
		private bool HasDeleteConflicts(NorveTor.SQL.Connection connection, List<string> idNums)
		{
			var result = false;
			var table = string.Empty;
			if (SSTab1.SelectedIndex == 0)
			{
				table = "prtcls";
			}
			else
			{
				table = "asmcls";
			}
			var ids = new List<string>();
			foreach (var id in idNums)
			{
				if (id.Length == 36)
				{
					ids.Add(id);
				}
			}
			if (ids.Count > 0)
			{
				result = DBFunctions.HasDeleteReferences(connection, new Dictionary<string, string>(), table, ids);
			}
			return result;
		}
		public void mnu_Edt_Del_Click(Object eventSender, EventArgs eventArgs)
		{
			mnu_Del_Click(mnu_Del, eventArgs);
		}
		public void mnu_Edt_Expand_Click(Object eventSender, EventArgs eventArgs)
		{
			mnu_Full_Expand_Click(mnu_Full_Expand, eventArgs);
		}
		/// <summary>
		/// Clicks the toolbar button instead of calling Move_Right. PerformClick does nothing while
		/// the button is disabled, so this menu item follows the toolbar's enablement.
		/// </summary>
		public void mnu_Edt_Indent_Click(Object eventSender, EventArgs eventArgs)
		{
			mbToolBar1.toolStrip_CommandButtons.Items["btnIndent"].PerformClick();
		}
		public void mnu_Edt_Insert_Click(Object eventSender, EventArgs eventArgs)
		{
			mnu_Insert_Click(mnu_Insert, eventArgs);
		}
		public void mnu_Edt_Outdent_Click(Object eventSender, EventArgs eventArgs)
		{
			mbToolBar1.toolStrip_CommandButtons.Items["btnOutdent"].PerformClick();
		}
		public void mnu_Edt_Rename_Click(Object eventSender, EventArgs eventArgs)
		{
			mnu_Rename_Click(mnu_Rename, eventArgs);
		}
		/// <summary>
		/// Asks about unsaved changes. Yes saves, and keeps the form open if the save did not
		/// complete. Cancel keeps the form open. Any other answer closes the form.
		/// </summary>
		public void Mnu_Exit_Click(Object eventSender, EventArgs eventArgs)
		{
			switch (FormManager.Frm_Ext_Msg(changes))
			{
				case DialogResult.Cancel:
					return;
				case DialogResult.Yes:
					Mnu_Save_Click(mnu_Save, eventArgs);
					if (changes)
					{
						return;
					}
					break;
			}
			Close();
		}
		/// <summary>
		/// Shows the selected row's direct children. Deeper levels keep their own visibility.
		/// </summary>
		public void mnu_Full_Expand_Click(Object eventSender, EventArgs eventArgs)
		{
			ExpandOrCollapseBranch(true);
			pnlTree.Invalidate();
		}
		/// <summary>
		/// Two confirmations choose the import. The first must be Yes to go on, and the second
		/// decides whether assembly classes are created too. The lists are then reloaded from the
		/// database.
		/// </summary>
		public void mnu_Import_electrical_Click(Object eventSender, EventArgs eventArgs)
		{
			if (MBMessageBox.mbMsgBox("Reminder: Importing Trade Service part" +
				" classes will overwrite any existing part class list.\n\nDo you want to continue?",
                MBMessageBoxStyles.YesNo | MBMessageBoxStyles.Question, "") == MBMessageBoxReturnCodes.Yes)
			{
				if (MBMessageBox.mbMsgBox("Do you want to create Trade Service classes" +
					" for assemblies also?", MBMessageBoxStyles.YesNo) == MBMessageBoxReturnCodes.Yes)
				{
					FileIO.Fil_Import_TraSer("E", true);
				}
				else
				{
					FileIO.Fil_Import_TraSer("E", false);
				}

				using (var connection = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
				{
					FinishImport(connection);
				}
			}
		}
		/// <summary>
		/// Same flow as the electrical import, with "P" passed instead of "E".
		/// </summary>
		public void mnu_ImportPlumbing_Click(Object eventSender, EventArgs eventArgs)
		{
			if (MBMessageBox.mbMsgBox("Reminder: Importing Trade Service part" +
				" classes will overwrite any existing part class list.\n\nDo you want to continue?",
                MBMessageBoxStyles.YesNo | MBMessageBoxStyles.Question, "") == MBMessageBoxReturnCodes.Yes)
			{
				if (MBMessageBox.mbMsgBox("Do you want to create Trade Service classes" +
					" for assemblies also?", MBMessageBoxStyles.YesNo) == MBMessageBoxReturnCodes.Yes)
				{
					FileIO.Fil_Import_TraSer("P", true);
				}
				else
				{
					FileIO.Fil_Import_TraSer("P", false);
				}

				using (var connection = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
				{
					FinishImport(connection);
				}
			}
		}
		/// <summary>
		/// Clears the selection before reloading, because row indexes refer to the old lists.
		/// </summary>
		private void FinishImport(NorveTor.SQL.Connection connection)
		{
			KillSelectedRow();
			Get_Class_Data(connection);
			pnlTree.Invalidate();
		}
		public void mnu_Indent_Click(Object eventSender, EventArgs eventArgs)
		{
			Move_Right();
		}
		/// <summary>
		/// Only switches the mode. The next paint leaves a gap at selectedRow and opens an empty
		/// frame there.
		/// </summary>
		public void mnu_Insert_Click(Object eventSender, EventArgs eventArgs)
		{
			StatusBar1.Items[0].Text = "Insert a class";
			eMode = EditMode.Insert;
			pnlTree.Invalidate();
		}
		public void mnu_Outdent_Click(Object eventSender, EventArgs eventArgs)
		{
			Move_Left();
		}
		/// <summary>
		/// Unsaved changes must be saved or discarded first. The report menu globals are then set
		/// for ReportPrinting before it is shown.
		/// </summary>
		public void Mnu_Print_Click(Object eventSender, EventArgs eventArgs)
		{
			switch (FormManager.Frm_Ext_Msg(changes))
			{
				case DialogResult.Cancel:
					return;
				case DialogResult.Yes:
					Mnu_Save_Click(mnu_Save, eventArgs);
					if (changes)
					{
						return;
					}
					break;
			}
			GlobalConstants.RptMn1 = 9;
			GlobalConstants.RptMn2 = 4;
			GlobalConstants.RptMn3 = 0;
			FormManager.Frm_Shw_Frm(Forms.Common.ReportPrinting.DefInstance, 0);
		}
		/// <summary>
		/// The next paint opens the frame over the selected row, filled with that row's current
		/// number and name.
		/// </summary>
		public void mnu_Rename_Click(Object eventSender, EventArgs eventArgs)
		{
			mouseRow = -1;
			eMode = EditMode.Modify;
			pnlTree.Invalidate();
		}
		/// <summary>
		/// Commits any open frame, checks save permission, then walks PartClasses and then
		/// AssemblyClasses, sending each changed entry through SavedClassData. A new entry receives
		/// its stored ID back and keeps it. The first failure stops the walk, and a warning says
		/// the save may be partial.
		/// </summary>
		public void Mnu_Save_Click(Object eventSender, EventArgs eventArgs)
		{
			string GetClassData_tmp=string.Empty;
			var okay = false;
			if (fram_Text.Visible == true)
			{
				pnlTree_MouseDown(pnlTree, new System.Windows.Forms.MouseEventArgs(MouseButtons.Left, 0, 0, 0, 0));
			}
			// Sec_Msg returning true blocks the save; changes is left set in that case.
			if (!MessageStrings.Sec_Msg(GlobalConstants.CurUsr, FrmSave))
			{
				Cursor.Current = Cursors.WaitCursor;
				
				okay = true;
				foreach (var item in PartClasses)
				{
					if (item.Changes != ChangeType.None)
					{
						// Deleted part entries with a short ID were created in this session and
						// never stored, so no delete is sent for them.
						if (item.Changes != ChangeType.Delete || item.ID.Length >= 36)
						{
							if (!SavedClassData("prtcls", item, ref GetClassData_tmp))
							{
								okay = false;
								break;
							}
							item.Changes = ChangeType.None;
							if (!String.IsNullOrEmpty(GetClassData_tmp))
							{
								item.SetID(GetClassData_tmp);
								GetClassData_tmp = string.Empty;
							}
						}
					}
				}
				foreach (var item in AssemblyClasses)
				{
					if (item.Changes != ChangeType.None)
					{
						if (!SavedClassData("asmcls", item, ref GetClassData_tmp))
						{
							okay = false;
							break;
						}
						item.Changes = ChangeType.None;
						if (!String.IsNullOrEmpty(GetClassData_tmp))
						{
							item.SetID(GetClassData_tmp);
							GetClassData_tmp = string.Empty;
						}
					}
				}
				Cursor.Current = Cursors.Default;
				if (!okay)
				{
					MBMessageBox.mbMsgBox("Some records might have been saved and some not. You need to close and re-display this form to determine which records still need to be processed.");
				}
			}
			// Cleared only after a complete save, so closing afterwards will not prompt again.
			if (okay)
			{
				changes = false;
			}
			Reset_Text();
			pnlTree.Invalidate();
		}
		/// <summary>
		/// Builds the column values from the entry, with HasChild written as "1" or "0". It then
		/// runs an update by _idnum, an insert or a delete, each on its own connection with a
		/// committed transaction. An Add returns the new record's ID through idnum. SQL errors are
		/// shown and give false, and any other change value returns true without touching the
		/// database.
		/// </summary>
		private bool SavedClassData(string table, ClassData cd, ref string idnum)
		{
			List<RecordDataInfo> setData = new List<RecordDataInfo>();
			setData.Add(new RecordDataInfo("recnum", cd.Number.ToString()));
			setData.Add(new RecordDataInfo("clsnme", cd.Name));
			setData.Add(new RecordDataInfo("indent", cd.Level.ToString()));
			setData.Add(new RecordDataInfo("parcls", cd.Parent.ToString()));
			setData.Add(new RecordDataInfo("haskid", ConvertFromBool(cd.HasChild)));
			var result = true;
			switch (cd.Changes)
			{
				case ChangeType.Modify:
					using (var connection = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
					{
						try
						{
							using (var transaction = connection.BeginTransaction())
							{
								MiddleMan.IsUpdatedRecord(transaction, table, setData, cd.ID, "_idnum");
								transaction.Commit();
							}
						}
						catch (NorveTor.SQL.Exceptions.SQLException sqlException)
						{
							MessageStrings.ShowSQLErrorMessage(sqlException.Message);
							result = false;
						}
					}
					break;
				case ChangeType.Add:
					using (var connection = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
					{
						try
						{
							using (var transaction = connection.BeginTransaction())
							{
								MiddleMan.AddNewParentRecord(transaction, table, setData, out idnum);
								transaction.Commit();
							}
						}
						catch (NorveTor.SQL.Exceptions.SQLException sqlException)
						{
							MessageStrings.ShowSQLErrorMessage(sqlException.Message);
							result = false;
						}
					}
					break;
				case ChangeType.Delete:
					using (var connection = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
					{
						try
						{
							using (var transaction = connection.BeginTransaction())
							{
								MiddleMan.DeleteRecord(transaction, table, cd.ID, "_idnum");
								transaction.Commit();
							}
						}
						catch (NorveTor.SQL.Exceptions.SQLException sqlException)
						{
							MessageStrings.ShowSQLErrorMessage(sqlException.Message);
							result = false;
						}
					}
					break;
			}
			return result;
		}
		/// <summary>
		/// Paired with ConvertToBool, where only "1" reads back as true.
		/// </summary>
		private string ConvertFromBool(bool val)
		{
			return (val ? "1" : "0");
		}
		private bool ConvertToBool(string val)
		{
			return val == "1";
		}
		private void SSTab1_SelectedIndexChanged(Object eventSender, EventArgs eventArgs)
		{
			DoTabSwitch();
		}
		/// <summary>
		/// SSTab1PreviousTab still holds the tab being left, so PARTS here means the assembly tab
		/// is now showing. The single pnlTree is moved onto the new page, that page's scroll and
		/// selection are restored, WorkingClasses is rebuilt from its list and any edit is dropped.
		/// </summary>
		private void DoTabSwitch()
		{
			Enable_Arrows(false);
			pnlTree.Location = new Point(0, 0);
			if (SSTab1PreviousTab == PARTS)
			{
				tabPage1.Controls.Add(pnlTree);
				tabPage1.AutoScrollPosition = new Point(tabPage1.AutoScrollPosition.X, vScrollAssem);
				CreateWorkingClasses(AssemblyClasses);
				selectedRow = lastRowAssem;
			}
			else
			{
				tabPage0.Controls.Add(pnlTree);
				tabPage0.AutoScrollPosition = new Point(tabPage0.AutoScrollPosition.X, vScrollParts);
				CreateWorkingClasses(PartClasses);
				selectedRow = lastRowParts;
			}
			Reset_Text(true);
			pnlTree.Invalidate();
			SSTab1PreviousTab = SSTab1.SelectedIndex;
		}
		/// <summary>
		/// Rebuilds WorkingClasses from the entries currently flagged visible. It keeps main-list
		/// order and holds the same objects.
		/// </summary>
		private void CreateWorkingClasses(List<ClassData> main)
		{
			WorkingClasses = new List<ClassData>();
			for (int i = 0; i < main.Count; i++)
			{
				if (main[i].IsVisible)
				{
					WorkingClasses.Add(main[i]);
				}
			}
		}
		/// <summary>
		/// Return in the name box commits the entry when the name is not blank; otherwise the user
		/// is sent back to the name box. Marking the key handled keeps the carriage return out of
		/// the text.
		/// </summary>
		private void OnTextboxKeyPress(Object eventSender, KeyPressEventArgs eventArgs)
		{
			if (eventArgs.KeyChar == '\r')
			{
				if (txtName.Text.Trim() != "")
				{
					Add_Edit_Class();
				}
				else
				{
					MBMessageBox.mbMsgBox("Please enter a class name.");
					txtName.Focus();
				}
				eventArgs.Handled = true;
			}
		}
		/// <summary>
		/// Select all data from prtcls/asmcls table to PartClasses and AssemblyClasses.  Enable changes to be made
		/// to the class rather than having to save the class data to the database.
		/// </summary>
		private void Get_Class_Data(NorveTor.SQL.Connection connection)
		{
			// Each list starts with the root entry (number 0, level 0) and then gets every table
			// row in number order. Fields are read from positions 1 to 6 of each converted row,
			// matching the column order of the SELECT. Rows deeper than level 0 start hidden, so
			// the tree opens collapsed.
			var recordSQL = string.Empty;
			string[] tempClass = new string[7];
			int iCount = 0;

			//part classification table
			recordSQL = "Select recnum From prtcls where recnum > 0";
			iCount = MiddleMan.Dbs_Qry_Cnt(connection, recordSQL);

			//build out an array in our format to read in class info
			PartClasses.Add(new ClassData("class zero", 0, "All Classes", 0, 0, false));
			recordSQL = "Select prtcls._idnum,prtcls.recnum,prtcls.clsnme,prtcls.indent,prtcls.parcls,prtcls.haskid From prtcls Order by recnum";
            tempClass = new string[7];

			RowData getClassData = MiddleMan_Extensions.ReadData(connection, recordSQL);

			List<String> getClassData_tmp = getClassData.GetFieldData();

			foreach (var item in getClassData_tmp)
			{
				tempClass = MBString.ConvertToStringArray(item);

				PartClasses.Add(new ClassData(tempClass[1], MBString.Str_Num_Val(tempClass[2]), tempClass[3],
					(int)MBString.Str_Num_Val(tempClass[4]), MBString.Str_Num_Val(tempClass[5]), ConvertToBool(tempClass[6])));
				if (PartClasses[PartClasses.Count - 1].Level > 0)
				{
					PartClasses[PartClasses.Count - 1].SetVisible(false);
				}
			}

			//assembly classification
			recordSQL = "Select recnum From asmcls where recnum > 0";
			iCount = MiddleMan.Dbs_Qry_Cnt(connection, recordSQL);

			AssemblyClasses.Add(new ClassData("class zero", 0, "All Classes", 0, 0, false));
			recordSQL = "Select asmcls._idnum,asmcls.recnum,asmcls.clsnme,asmcls.indent,asmcls.parcls,asmcls.haskid From asmcls Order by recnum";

			RowData queryResult = MiddleMan_Extensions.ReadData(connection, recordSQL);

			List<string> getClassData_tmp2 = queryResult.GetFieldData();

			foreach (var item in getClassData_tmp2)
			{
				tempClass = MBString.ConvertToStringArray(item);
				AssemblyClasses.Add(new ClassData(tempClass[1], MBString.Str_Num_Val(tempClass[2]), tempClass[3],
					(int)MBString.Str_Num_Val(tempClass[4]), MBString.Str_Num_Val(tempClass[5]), ConvertToBool(tempClass[6])));

				if (AssemblyClasses[AssemblyClasses.Count - 1].Level > 0)
				{
					AssemblyClasses[AssemblyClasses.Count - 1].SetVisible(false);
				}
			}


		}
		/// <summary>
		/// Outdent. It needs a real row and no open frame, and beeps at level 0. Later siblings at
		/// the old level are collected before the level drops, because after the move they fall
		/// under this entry and are reparented to it. The entry's own parent is replaced; then its
		/// children move up with it, or, when it had none, the following deeper rows become its
		/// children.
		/// </summary>
		private void Move_Left()
		{
			var newChildNums = new List<decimal>();
			if (selectedRow < 1 || fram_Text.Visible == true)
			{
				return;
			}
			if (WorkingClasses[selectedRow].Level > 0)
			{
				TestForNewChildren(ref newChildNums);
				int indexMain = 0;
				ChangeSelectedClassLevel(-1, ref indexMain);
				ChangeSelectedClassParent(indexMain);
				ChangeSelectedClassChildren(indexMain);
				if (newChildNums.Count > 0)
				{
					ReassignNewParent(newChildNums);
				}
				RefreshWorkingClasses();
				pnlTree.Invalidate();
				changes = true;
			}
			else
			{
				SystemSounds.Beep.Play();
			}
		}

		/// <summary>
		/// This procedure tests for new children of the current selected class (selectedRow).
		/// This info will be used to re-parent these classes if the indent level of current Node is changed.
		/// </summary>
		/// <param name="newKids">receives the numbers of the classes that become children</param>
		private bool TestForNewChildren(ref List<decimal> newKids)
		{
			// Collects the following rows at the selected row's level, stopping at the first
			// shallower row, which ends the current parent's branch. Deeper rows in between are
			// skipped.
			for (var i = selectedRow + 1; i < WorkingClasses.Count; i++)
			{
				if (WorkingClasses[i].Level == WorkingClasses[selectedRow].Level)
				{
					newKids.Add(WorkingClasses[i].Number);
				}
				else if (WorkingClasses[i].Level < WorkingClasses[selectedRow].Level)
				{
					break;
				}
			}
			if (newKids.Count == 0)
			{
				return false;
			}

			return true;
		}
		private void ReassignNewParent(List<decimal> newKids)
		{
			if (SSTab1.SelectedIndex == PARTS)
			{
				FinalizeAdoption(PartClasses, newKids);
			}
			else
			{
				FinalizeAdoption(AssemblyClasses, newKids);
			}
		}
		/// <summary>
		/// The index is not reset between numbers, so this relies on newKids being in main-list
		/// order. That holds because they were collected from WorkingClasses, which keeps that
		/// order.
		/// </summary>
		private void FinalizeAdoption(List<ClassData> main, List<decimal> newKids)
		{
			var i = 1;
			foreach (var childNum in newKids)
			{
				for (; i < main.Count; i++)
				{
					if (main[i].Number == childNum)
					{
						main[i].SetParent(WorkingClasses[selectedRow].Number);
						break;
					}
				}
			}
		}
		/// <summary>
		/// Indent is allowed only when the row above is at the same level or deeper, so the entry
		/// always has a parent one level up. The nearest shallower main entry becomes its parent.
		/// If the entry has children, the user chooses: Yes moves them down with it, and No leaves
		/// them at their level and hands them to its new parent. Example: 200 at level 0 with child
		/// 210, indented under 100. Yes puts 210 at level 2 under 200, while No keeps 210 at level
		/// 1 under 100.
		/// </summary>
		private void Move_Right()
		{
			if (selectedRow < 1 || fram_Text.Visible == true)
			{
				return;
			}
			if (WorkingClasses[selectedRow - 1].Level >= WorkingClasses[selectedRow].Level)
			{
				int indexMain = 0;
				ChangeSelectedClassLevel(1, ref indexMain);
				SetNewParentClass(indexMain);
				if(WorkingClasses[selectedRow].HasChild)
				{
					if (MBMessageBox.mbMsgBox("This object has children.\n\nDo you want to maintain the relationships?", MBMessageBoxStyles.YesNo) == MBMessageBoxReturnCodes.Yes)
					{
						SetChildrenLevel(WorkingClasses[selectedRow].Number, 1);
					}
					else
					{
						WorkingClasses[selectedRow].SetChildFlag(false);
						ResetChildRelationship(WorkingClasses[selectedRow].Number, WorkingClasses[selectedRow].Parent);
					}
				}
				RefreshWorkingClasses();
				pnlTree.Invalidate();
				changes = true;
			}
			else
			{
				SystemSounds.Beep.Play();
			}
		}
		private void SetNewParentClass(int indexMain)
		{
			if (SSTab1.SelectedIndex == PARTS)
			{
				SetNewParent(ref PartClasses, indexMain);
			}
			else
			{
				SetNewParent(ref AssemblyClasses, indexMain);
			}
		}
		/// <summary>
		/// Searches backward from the entry for the first entry one level shallower. It sets that
		/// entry as the parent and flags that it has children.
		/// </summary>
		private void SetNewParent(ref List<ClassData> main, int indexMain)
		{
			for (int i = indexMain - 1; i >= 0; i--)
			{
				if (main[i].Level == main[indexMain].Level - 1)
				{
					main[indexMain].SetParent(main[i].Number);
					main[i].SetChildFlag(true);
					break;
				}
			}
		}
		private void RefreshWorkingClasses()
		{
			if (SSTab1.SelectedIndex == PARTS)
			{
				CreateWorkingClasses(PartClasses);
			}
			else
			{
				CreateWorkingClasses(AssemblyClasses);
			}
		}
		private void ChangeSelectedClassParent(int indexMain)
		{
			if (SSTab1.SelectedIndex == PARTS)
			{
				SetMainClassParent(ref PartClasses, indexMain);
			}
			else
			{
				SetMainClassParent(ref AssemblyClasses, indexMain);
			}
		}
		/// <summary>
		/// Sets the new parent to that of the nearest earlier entry now at the same level, noting
		/// on the way where the old parent sits. The old parent's flag is then recomputed from
		/// whether the entry right after it is one level deeper. Example: 100 (level 0), 110 (level
		/// 1), 111 (level 2). Outdenting 111 to level 1 meets 110 first, takes its parent 100, and
		/// leaves 110 without children.
		/// </summary>
		private void SetMainClassParent(ref List<ClassData> main, int indexMain)
		{
			int prevIndex = -1;
			for (int i = indexMain - 1; i >= 0; i--)
			{
				if (main[i].Number == main[indexMain].Parent)
				{
					prevIndex = i;
				}
				if (main[i].Level == main[indexMain].Level)
				{
					main[indexMain].SetParent(main[i].Parent);
					break;
				}
			}
			if (prevIndex > -1)
			{
				if (main[prevIndex + 1].Level == main[prevIndex].Level + 1)
				{
					main[prevIndex].SetChildFlag(true);
				}
				else
				{
					main[prevIndex].SetChildFlag(false);
				}
			}
		}
		private void ChangeSelectedClassChildren(int indexMain)
		{
			if (SSTab1.SelectedIndex == PARTS)
			{
				SetMainClassChildren(ref PartClasses, WorkingClasses[selectedRow].Number, indexMain);
			}
			else
			{
				SetMainClassChildren(ref AssemblyClasses, WorkingClasses[selectedRow].Number, indexMain);
			}
		}
		private void SetMainClassChildren(ref List<ClassData> main, decimal number, int indexMain)
		{
			if (WorkingClasses[selectedRow].HasChild)
			{
				SetChildrenLevel(WorkingClasses[selectedRow].Number, -1);
			}
			else //we have a new parent class, find and set parent for all classes that should be
				 //children, set HasChildren property of new parent
			{
				CreateNewChildRelationships(ref main, indexMain);
			}
		}
		/// <summary>
		/// Adopts the run of entries immediately after, one level deeper, stopping at the first
		/// entry that is not.
		/// </summary>
		private void CreateNewChildRelationships(ref List<ClassData> main, int indexMain)
		{
			for (int i = indexMain + 1; i < main.Count && main[i].Level == main[indexMain].Level + 1; i++)
			{
				main[i].SetParent(main[indexMain].Number);
				main[indexMain].SetChildFlag(true);
			}
		}

		/// <summary>
		/// Reset the children's parent if we are moving a class with children.
		/// </summary>
		private void ResetChildRelationship(decimal parent, decimal grandParent)
		{
			// Gives every entry in the active main list whose parent is parent the new parent
			// number. Levels are unchanged.
			foreach (var cls in (SSTab1.SelectedIndex == PARTS ? PartClasses : AssemblyClasses))
			{
				if (cls.Parent == parent)
				{
					cls.SetParent(grandParent);
				}
			}
		}
		private void Enable_Arrows(bool Setting)
		{
			mbToolBar1.SetCommandButtonEnablement("btnOutdent", Setting);
			mbToolBar1.SetCommandButtonEnablement("btnIndent", Setting);
		}
		/// <summary>
		/// Clears and hides the frame. Append mode survives a normal reset, so after one append the
		/// frame reopens for the next until Escape or a click ends it. A tab switch always ends it.
		/// </summary>
		private void Reset_Text(bool isTabSwitch = false)
		{
			txtNumber.Text = "";
			txtName.Text = "";
			fram_Text.Visible = false;
			if (isTabSwitch || (!isTabSwitch && eMode != EditMode.Append))
			{
				eMode = EditMode.None;
			}
		}
		/// <summary>
		/// Decides where the class number from DlgDrl goes. Above the last number it appends, and
		/// below the first real class it inserts at row 1. Otherwise the visible rows are scanned
		/// from row 2 for the first larger number, and FindSlotInParentClass works from the row
		/// before; a result of -1 means a branch was just opened, so the scan carries on over the
		/// new rows. Example: rows 0, 100, 200, with 100 holding hidden 110 and 120. For 115 the
		/// scan finds 200, opens 100, then finds 120 and inserts before it at row 3.
		/// </summary>
		private void Create_New_Class()
		{
			decimal lowerLim = default(decimal);
			decimal upperLim = default(decimal);
			var newVal = MBString.Str_Num_Val(GlobalConstants.DlgDrl);
			txtNumber.Text = GlobalConstants.DlgDrl;

			if (SSTab1.SelectedIndex == PARTS)
			{
				lowerLim = PartClasses[1].Number;
				upperLim = PartClasses[PartClasses.Count - 1].Number;
			}
			else
			{
				lowerLim = AssemblyClasses[1].Number;
				upperLim = AssemblyClasses[AssemblyClasses.Count - 1].Number;
			}

			if (newVal > upperLim)
			{
				mnu_Append.PerformClick();
				return;
			}
			else if (newVal < lowerLim)
			{
				selectedRow = 1;
				StoreSelectedRow();
				mnu_Insert.PerformClick();
				return;
			}
			var i = 1;
			selectedRow = -1;
			while (selectedRow == -1)
			{
				i++;
				//Check to see if new class falls between current node and its first child
				//Check to see in new class fits in its parent class
				if (newVal < WorkingClasses[i].Number)
				{
					selectedRow = FindSlotInParentClass(newVal, --i);
				}
			}
			StoreSelectedRow();
			mnu_Insert.PerformClick();
		}
		/// <summary>
		/// Locate the last valid insert spot (it can occur in multiple child classes).
		/// </summary>
		private int FindSlotInParentClass(decimal newClass, int i)
		{
			// A row flagged HasChild whose next row is at its own level is a closed branch, so it
			// is opened and -1 is returned for the caller to rescan. Otherwise rows are walked
			// while their number is below the new one, and the index of the first that is not is
			// returned.
			if (WorkingClasses[i].HasChild && (WorkingClasses[i].Level == WorkingClasses[i + 1].Level))
			{
				ExpandOrCollapseBranch(true, i);
				return -1;
			}
			while (newClass > WorkingClasses[i].Number)
			{
				i++;
				if (WorkingClasses[i].HasChild && (WorkingClasses[i].Level == WorkingClasses[i + 1].Level))
				{
					selectedRow = FindSlotInParentClass(newClass, --i);
				}
			}
			StoreSelectedRow();
			return i;
		}
		/// <summary>
		/// Checks the typed number against its visible neighbours for the current mode. An empty
		/// visible list or no edit mode passes.
		/// </summary>
		private bool Valid_Class_Number()
		{
			var result = false;
			if (WorkingClasses.Count > 0)
			{
				switch (eMode)
				{
					case EditMode.Append:
						result = IsValidForAppend();
						break;
					case EditMode.Insert:
						result = IsValidForInsert();
						break;
					case EditMode.Modify:
						// The last row has no next neighbour, so renaming it only needs a number
						// above the row before.
						if (selectedRow == WorkingClasses.Count - 1)
						{
							result = IsValidForLastClass();
						}
						else
						{
							result = IsValidForInsert();
						}
						break;
					default:
						result = true;
						break;
				}
			}
			else
			{
				result = true;
			}
			return result;
		}
		private bool IsValidForLastClass()
		{
			var newVal = MBString.Str_Num_Val(txtNumber.Text);
			var lowerLimit = WorkingClasses[WorkingClasses.Count - 2].Number;
			if (newVal <= lowerLimit)
			{
				MBMessageBox.mbMsgBox("Unable to continue. This class number needs to be higher than the last number in the list (" + lowerLimit.ToString() + ").");
				txtNumber.Focus();
				return false;
			}
			return true;
		}
		private bool IsValidForAppend()
		{
			var newVal = MBString.Str_Num_Val(txtNumber.Text);
			var lowerLimit = WorkingClasses[WorkingClasses.Count - 1].Number;
			if (newVal <= lowerLimit)
			{
				MBMessageBox.mbMsgBox("Unable to continue. When using Append Mode, the class number needs to be higher than the last number in the list (" + lowerLimit.ToString() + ").");
				txtNumber.Focus();
				return false;
			}
			return true;
		}
		/// <summary>
		/// The new number must lie strictly between its neighbours. Insert compares with the rows
		/// around the gap, selectedRow-1 and selectedRow, and Modify compares with the rows either
		/// side of the selected one. Example: rows 110 and 120 around an insert gap accept 115 and
		/// reject 110 or 120.
		/// </summary>
		private bool IsValidForInsert()
		{
			decimal upperLimit;
			var newVal = MBString.Str_Num_Val(txtNumber.Text);
			var lowerLimit = WorkingClasses[selectedRow - 1].Number;
			if (eMode == EditMode.Insert)
			{
				upperLimit = WorkingClasses[selectedRow].Number;
			}
			else
			{
				upperLimit = WorkingClasses[selectedRow + 1].Number;
			}
			if (newVal <= lowerLimit || newVal >= upperLimit)
			{
				MBMessageBox.mbMsgBox("Unable to continue. When using Insert or Rename Mode, the class number needs to be higher than the previous number in the list (" + lowerLimit.ToString() + ") and less than the next one (" + upperLimit.ToString() + ").");
				txtNumber.Focus();
				return false;
			}
			return true;
		}
		private void ExpandTheLastBranch()
		{
			if (WorkingClasses.Count > 0 && WorkingClasses[WorkingClasses.Count - 1].HasChild)
			{
				ExpandOrCollapseBranch(true, WorkingClasses.Count - 1);
			}
			pnlTree.Invalidate();
		}
		private void CollapseTheWholeTree()
		{
			if (SSTab1.SelectedIndex == PARTS)
			{
				CollapseAll(PartClasses);
				CreateWorkingClasses(PartClasses);
				tabPage0.AutoScrollPosition = new Point(tabPage0.AutoScrollPosition.X, 0);
			}
			else
			{
				CollapseAll(AssemblyClasses);
				CreateWorkingClasses(AssemblyClasses);
				tabPage1.AutoScrollPosition = new Point(tabPage1.AutoScrollPosition.X, 0);
			}
		}
		private void CollapseAll(List<ClassData> main)
		{
			foreach (var item in main)
			{
				if (item.Level > 0)
				{
					item.SetVisible(false);
				}
			}
		}
		private void ExpandOrCollapseBranch(bool isVisible)
		{
			ExpandOrCollapseBranch(isVisible, selectedRow);
		}
		private void ExpandOrCollapseBranch(bool isVisible, int row)
		{
			if (SSTab1.SelectedIndex == PARTS)
			{
				ExpandOrCollapseParent(PartClasses, WorkingClasses[row].Number, isVisible);
			}
			else
			{
				ExpandOrCollapseParent(AssemblyClasses, WorkingClasses[row].Number, isVisible);
			}
		}
		/// <summary>
		/// Showing affects only direct children, while hiding recurses through parent numbers so no
		/// descendant of a closed branch stays visible. Entries marked Delete are left hidden.
		/// WorkingClasses is rebuilt afterwards.
		/// </summary>
		private void ExpandOrCollapseParent(List<ClassData> main, decimal selectedClass, bool isVisible)
		{
			foreach (var item in main)
			{
				if (item.Parent == selectedClass && item.Changes != ChangeType.Delete)
				{
					item.SetVisible(isVisible);
					if (item.HasChild && !isVisible)
					{
						ExpandOrCollapseParent(main, item.Number, isVisible);
					}
				}
			}
			CreateWorkingClasses(main);
		}
		private void ChangeSelectedClassLevel(int val, ref int indexMain)
		{
			if (SSTab1.SelectedIndex == PARTS)
			{
				SetMainClassLevel(ref PartClasses, WorkingClasses[selectedRow].Number, val, ref indexMain);
			}
			else
			{
				SetMainClassLevel(ref AssemblyClasses, WorkingClasses[selectedRow].Number, val, ref indexMain);
			}
		}
		/// <summary>
		/// Finds the entry by number, skipping the root. It returns the entry's index through
		/// indexMain and changes its level by val.
		/// </summary>
		private void SetMainClassLevel(ref List<ClassData> main, decimal number, int val, ref int indexMain)
		{
			for (int i = 1; i < main.Count; i++)
			{
				if (main[i].Number == number)
				{
					indexMain = i;
					main[i].SetLevel(val);
					break;
				}
			}
		}
		private void SetChildrenLevel(decimal parent, int levelChange)
		{
			if (SSTab1.SelectedIndex == PARTS)
			{
				MoveChildren(ref PartClasses, parent, levelChange);
			}
			else
			{
				MoveChildren(ref AssemblyClasses, parent, levelChange);
			}
		}
		/// <summary>
		/// Changes the level of every descendant by levelChange, following parent numbers
		/// recursively, then rebuilds the visible list.
		/// </summary>
		private void MoveChildren(ref List<ClassData> main, decimal parent, int levelChange)
		{
			foreach (var item in main)
			{
				if (item.Parent == parent)
				{
					item.SetLevel(levelChange);
					if (item.HasChild)
					{
						MoveChildren(ref main, item.Number, levelChange);
					}
				}
			}
			CreateWorkingClasses(main);
		}

		/// <summary>
		/// Resizes the panel to fit the rows, clears it, highlights the selected row when no frame
		/// is open and draws the tree. In Append mode it also scrolls the page to the bottom so the
		/// frame is in view.
		/// </summary>
		private void pnlTree_Paint(object sender, PaintEventArgs e)
		{
			if (killPaint)
			{
				return;
			}

			pnlTree.Height = CalcPanelHeight();
			pnlTree.Width = SSTab1.Width;
			e.Graphics.Clear(SystemColors.Window);

			//if row is selected, make it pretty
			if ((selectedRow > 0) && fram_Text.Visible == false)
			{
				// (selectedRow+1)*rowHeight - 7 is the same band that pnlTree_MouseDown maps back
				// to selectedRow.
				int highlightTop = (selectedRow + 1) * rowHeight - 7;
				DrawBox(e.Graphics, highlightTop, SystemColors.Highlight, SystemColors.Highlight);
			}

			Draw_Tree(e.Graphics);

			if (eMode == EditMode.Append)
			{
				ScrollTabPageDown(GetActiveTabPage(), tabPage0.VerticalScroll.Maximum, tabPage0.VerticalScroll.Maximum);
			}
		}
		/// <summary>
		/// Allows one row per visible entry plus one, adds an extra row and margin while a frame
		/// needs a gap, then grows a row at a time until the panel nearly fills the page. Example:
		/// 5 rows at 20 pixels give 120. With the panel at the top of a 314-pixel page, it grows to
		/// 300, the first step that reaches 294.
		/// </summary>
		private int CalcPanelHeight()
		{
			var basePanelHeight = (WorkingClasses.Count + 1) * rowHeight;

			if (eMode == EditMode.Append || eMode == EditMode.Insert)
			{
				basePanelHeight += rowHeight + whiteSpace;
			}
			while (pnlTree.Top + basePanelHeight < tabPage0.Height - rowHeight)
			{
				basePanelHeight += rowHeight;
			}

			return basePanelHeight;
		}
		private void DrawBox(Graphics g, int top, Color fill, Color outline)
		{
			var rect = new Rectangle(0, top, pnlTree.Width - 2, rowHeight);
			using (var brsh = new SolidBrush(fill))
			{
				g.FillRectangle(brsh, rect);
			}
			using (var pen = new Pen(outline))
			{
				g.DrawRectangle(pen, rect);
			}
		}
		/// <summary>
		/// Records the position for the active tab so DoTabSwitch can restore it, and drops any
		/// open edit.
		/// </summary>
		private void OnTabPageScroll(Object sender, System.Windows.Forms.ScrollEventArgs e)
		{
			if (SSTab1.SelectedIndex == PARTS)
			{
				vScrollParts = e.NewValue;
			}
			else
			{
				vScrollAssem = e.NewValue;
			}
			Reset_Text();
			pnlTree.Invalidate();
		}
		/// <summary>
		/// Collects the IDs of all live descendants of parent, depth first through parent numbers.
		/// Entries marked Delete, and their subtrees, are skipped.
		/// </summary>
		private void GetChildrenID(ref List<string> childrenID, ref List<ClassData> main, decimal parent)
		{
			foreach (var item in main)
			{
				if (item.Parent == parent && item.Changes != ChangeType.Delete)
				{
					childrenID.Add(item.ID);
					if (item.HasChild)
					{
						GetChildrenID(ref childrenID, ref main, item.Number);
					}
				}
			}
		}
		/// <summary>
		/// Remembers selectedRow for the active tab only.
		/// </summary>
		private void StoreSelectedRow()
		{
			if (SSTab1.SelectedIndex == PARTS)
			{
				lastRowParts = selectedRow;
			}
			else
			{
				lastRowAssem = selectedRow;
			}
		}

		/// <summary>
		/// Cleared whenever the name box gains focus. Frm9_4_KeyDown sets it again after moving
		/// focus there.
		/// </summary>
		private void txtName_Enter(object sender, EventArgs e)
		{
			killTab = false;
		}
	}
}
