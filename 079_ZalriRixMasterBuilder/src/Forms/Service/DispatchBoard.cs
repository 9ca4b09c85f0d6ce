/*
 * Runs a scheduling board window that shows technicians' dispatched work orders for one day or
 * five days, a column of unassigned work orders, and technician time off, all loaded from the
 * database by Read_Recs. Every way of changing the date (toolbar buttons, arrow and page keys, the
 * lookup and calendar dialogs) goes through DoDateSelection, which rewrites txtDate and then
 * reloads; the text of txtDate is the board date that every query and refresh filter parses. Load
 * configures the toolbar, the columns and a refresh subscriber, then restores per-user settings
 * from one delimited string in msctbl; Shown applies edit rights and does the first load; Closed
 * writes the same string back. Change messages from other machines trigger reloads, which are
 * queued while the page or the column reports an update in progress and run when it ends. Zoom is
 * held in a hidden trackbar, and its value is remembered separately for each view.
 */
namespace ZalriRix.MasterBuilder.Forms.Service
{
	#region Using Directives
	using global::System;
	using global::System.Collections;
	using global::System.Collections.Generic;
	using global::System.ComponentModel;
	using global::System.Diagnostics;
	using global::System.Drawing;
	using global::System.IO;
	using global::System.Runtime.InteropServices;
	using global::System.Windows.Forms;
	using global::ZalriRix.DataAccess;
	using global::ZalriRix.MasterBuilder.CodePort.Controls;
	using global::ZalriRix.MasterBuilder.Common;
	using global::ZalriRix.MasterBuilder.Forms.Common;
	using global::ZalriRix.MasterBuilder.Forms.Janitorial;
	using global::ZalriRix.MasterBuilder.ProdLite;
	using global::ZalriRix.MasterBuilder.RefreshManager;
	using global::ZalriRix.MasterBuilder.UIManagement;
	using global::ZalriRix.RefreshManager;
	using global::ZalriRix.HelpViewer;
	using Cloud = global::Sage.Cloud;
	#endregion

	#region Class Definition
	/// <summary>
	/// Form that hosts the board. It keeps one shared default instance in static fields, plus
	/// per-user view state that RestoreScreenState fills and SaveScreenState writes out.
	/// </summary>
	internal class DispatchBoard : VbxForm
	{
		/// <summary>
		/// Returns the shared instance, building a new one when none exists or the stored one has
		/// been disposed. The initializing flag is raised around the constructor so the constructor
		/// registers the new object itself; mHasDefInstance is set afterwards. The setter stores
		/// any value without checks, and storing null makes the next get build a new form.
		/// </summary>
		public static DispatchBoard DefInstance
		{
			get
			{
				if ((DispatchBoard.m_vb6FormDefInstance == null) || (DispatchBoard.m_vb6FormDefInstance.IsDisposed))
				{
					DispatchBoard.m_InitializingDefInstance = true;
					DispatchBoard.m_vb6FormDefInstance = new DispatchBoard();
					DispatchBoard.m_InitializingDefInstance = false;
					DispatchBoard.m_vb6FormDefInstance.mHasDefInstance = true;
				}
				return DispatchBoard.m_vb6FormDefInstance;
			}
			set
			{
				DispatchBoard.m_vb6FormDefInstance = value;
			}
		}
	#endregion

	#region Private Members
		/// <summary>
		/// Named tokens inside the saved state string. Each is written as token, value and '|', and
		/// GetNamedTokenValue matches them without regard to case; a saved value whose token no
		/// longer matches falls back to its default.
		/// </summary>
		private static readonly string PREFERENCES_TOKEN_AUTOREFRESH = "AutoRefresh=";
		private static readonly string PREFERENCES_TOKEN_SHOWOVERBOOKINGWARNING = "ShowOverbookingWarning=";
		private static readonly string PREFERENCES_TOKEN_DEFAULTDURATION = "DefaultDuration=";
		private static readonly string PREFERENCES_TOKEN_SHOWTRANSPARENT = "ShowTransparent=";

		/// <summary>
		/// Fallback length for a new dispatch, used when the saved DefaultDuration token is missing
		/// or is not an integer; the designer gives the page the same 30.
		/// </summary>
		public static readonly int DEFAULT_DBOARD_DURATION = 30;

		/// <summary>
		/// Shared default instance, and a flag the constructor reads to know that DefInstance is
		/// building it.
		/// </summary>
		private static DispatchBoard m_vb6FormDefInstance;
		private static bool m_InitializingDefInstance;

		private bool _hasDeleteRights;
		private bool _isEditable;

		/// <summary>
		/// Trackbar steps (0 to 7), remembered separately for the one-day and five-day views;
		/// SetZoom stores into the slot of the active view and OnViewChange reads the slot back
		/// when switching.
		/// </summary>
		private int last1DayZoom;
		private int last5DayZoom;

		/// <summary>
		/// True only while RestoreScreenState runs. Read_Recs returns at once while it is set, so
		/// applying saved settings never triggers a database load.
		/// </summary>
		private bool isRestore;

		/// <summary>
		/// Lower bound of the unassigned date range when the IsShowNewer filter is active.
		/// </summary>
		private DateTime _cutoffDate;

		/// <summary>
		/// Caption without the width adjustment; Shown and Resize pass it to GetDynamicWindowTitle
		/// so the title can be rebuilt from it each time.
		/// </summary>
		private string formBasicCaption = string.Empty;

		/// <summary>
		/// One priority object handed by reference to both the page and the unassigned column in
		/// Load, so both read the same priority scheme.
		/// </summary>
		private DispatchPriority dispPriortity = new DispatchPriority();
		/// <summary>
		/// Last date chosen in DoDateSelection, as a date string. Cases that pick nothing (an empty
		/// lookup result or calendar result) keep the previous value, so the board redisplays and
		/// reloads that date.
		/// </summary>
		private string workDate = string.Empty;

		/// <summary>
		/// Filter modes for the unassigned list. Read_Recs tests for-date, then newer, then
		/// in-range, and otherwise applies no date limit, so if several are true the first in that
		/// order wins. DaysPast and DaysFuture size the in-range window around the board date.
		/// </summary>
		private bool _isShowAll;
		private bool _isShowNewer;
		private bool _isShowInRange;
		private int _daysPast;
		private int _daysFuture;

		private bool _isShowForDate = true;
		/// <summary>
		/// Auto refresh starts off in the cloud-hosted case and on otherwise. A saved AutoRefresh
		/// token overrides this, and the same cloud check is the fallback when the token cannot be
		/// parsed.
		/// </summary>
		private bool _isAutoRefreshEnabled = !Cloud.IsSageCloud();
		private bool _isShowTransparent = true;
		private bool _showOverbookingWarnings = true;
		private int _defaultDispatchDuration = DEFAULT_DBOARD_DURATION;

		private const bool SKIPJOBSECURITY = true;

		/// <summary>
		/// _monitor publishes change messages from this board (see
		/// unassignedColumn1_OnResetPriority). _subscriber is created and connected in Load,
		/// delivers messages from other users, and is disconnected in OnFormClosed.
		/// </summary>
		private ZalriRix.Refresh.RefreshManager.DispatchBoardRefreshMonitor _monitor = new ZalriRix.Refresh.RefreshManager.DispatchBoardRefreshMonitor();
		private ZalriRix.Refresh.RefreshManager.DispatchBoardSubscriber _subscriber;

		/// <summary>
		/// While SuppressRefresh is true, relevant refresh messages set _queueRefresh instead of
		/// reloading; EndUpdate clears suppression and performs at most one reload for all messages
		/// queued in between.
		/// </summary>
		private bool _suppressRefresh;
		private bool _queueRefresh;

		public bool HasDeleteRights
		{
			get { return _hasDeleteRights; }
			set { _hasDeleteRights = value; }
		}

		public bool IsEditable
		{
			get { return _isEditable; }
			set { _isEditable = value; }
		}

		public DateTime CutoffDate
		{
			get { return this._cutoffDate; }
			set { this._cutoffDate = value; }
		}

		public bool IsShowForDate
		{
			get { return this._isShowForDate; }
			set { this._isShowForDate = value; }
		}

		public bool IsShowAll
		{
			get { return this._isShowAll; }
			set { this._isShowAll = value; }
		}

		public bool IsShowNewer
		{
			get { return this._isShowNewer; }
			set { this._isShowNewer = value; }
		}

		public bool IsShowInRange
		{
			get { return _isShowInRange; }
			set { _isShowInRange = value; }
		}

		public int DaysPast
		{
			get { return _daysPast; }
			set { _daysPast = value; }
		}

		public int DaysFuture
		{
			get { return _daysFuture; }
			set { _daysFuture = value; }
		}

		public bool IsAutoRefreshEnabled
		{
			get { return _isAutoRefreshEnabled; }
			set { _isAutoRefreshEnabled = value; }
		}

		public bool IsShowTransparent
		{
			get { return _isShowTransparent; }
			set
			{
				_isShowTransparent = value;
				dispatchPage1.ShowTransparent = true;
			}
		}

		public bool ShowOverbookingWarnings
		{
			get { return _showOverbookingWarnings; }
			set
			{
				_showOverbookingWarnings = value;

				// Guards a set made before InitializeComponent has created the page; the field
				// keeps the value either way.
				if (dispatchPage1 != null)
				{
					dispatchPage1.ShowOverbookingWarnings = value;
				}
			}
		}

		public int DefaultDispatchDuration
		{
			get { return _defaultDispatchDuration; }
			set
			{
				_defaultDispatchDuration = value;

				if (dispatchPage1 != null)
				{
					dispatchPage1.DefaultDuration = value;
				}
			}
		}

		public bool SuppressRefresh
		{
			get { return _suppressRefresh; }
			set { _suppressRefresh = value; }
		}

		public Button[] Btn_Dta = new Button[6];
		public VbxTextBox[] Text1 = new VbxTextBox[1];

		#endregion



		#region Public Methods

		/// <summary>
		/// Returns the board date as displayed: the long spelled-out form that DoDateSelection
		/// writes. MBDate.Parse turns it back into a DateTime for the refresh filter and for the
		/// range query.
		/// </summary>
		public string GetDate()
		{
			String result;

			result = txtDate.Text;

			return result;
		}

		#endregion

	#region VBPort Methods

		#region VB6 Local
		/// <summary>
		/// When no default instance exists, this object becomes the default either because
		/// DefInstance is building it or because this form type declares the program's entry point.
		/// In a library assembly EntryPoint is null, so the check throws; the exception is logged
		/// and the form stays non-default.
		/// </summary>
		public DispatchBoard()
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
						//For the start-up form, the first instance created is the default instance.
						if (System.Reflection.Assembly.GetExecutingAssembly().EntryPoint.DeclaringType == this.GetType())
						{
							m_vb6FormDefInstance = this;
						}
					}
					catch (System.Exception ex)
					{
						Sage.Diagnostics.Log.Exception(ex);
					}
				}
			}

			//This call is required by the Windows Form Designer.
			InitializeComponent();
		}

		// Form overrides dispose to clean up the component list.
		[DebuggerNonUserCode()]
		protected override void Dispose(bool Disposing)
		{
			// components holds only what was created with it: ToolTip1 and dispatchBoardImageList.
			if (Disposing)
			{
				if ((components != null))
				{
					components.Dispose();
				}
			}
			base.Dispose(Disposing);
		}

		#region Windows Form Designer generated code

		private System.ComponentModel.IContainer components;
		public System.Windows.Forms.ToolTip ToolTip1;
		public System.Windows.Forms.ToolStripMenuItem mnu_Options;
		public System.Windows.Forms.ToolStripMenuItem Mnu_HelpAbout;
		public System.Windows.Forms.ToolStripMenuItem Mnu_Help;
		public System.Windows.Forms.MenuStrip MainMenu1;
		/// <summary>
		/// Read-only box that ConfigureToolBar places in the toolbar's date control. Its text is
		/// the board date that every query, header and refresh filter parses.
		/// </summary>
		private VbxTextBox txtDate;
		private System.Windows.Forms.TrackBar trackBar1;
		private System.Windows.Forms.ToolStripMenuItem zoomToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem zoomInToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem zoomOutToolStripMenuItem;
		private System.Windows.Forms.SplitContainer splitContainer1;
		private System.Windows.Forms.Label lblHeader;
		private System.Windows.Forms.ToolStripMenuItem viewToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem singleDayToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem fiveDayToolStripMenuItem;
		private UnassignedColumn unassignedColumn1;
		private System.Windows.Forms.ToolStripMenuItem emailToAllTechsToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem settingsToolStripMenuItem;
		public System.Windows.Forms.ToolStripMenuItem mnu_ColumnSetup;
		private System.Windows.Forms.ToolStripMenuItem menuPreferences;
		private System.Windows.Forms.ToolStripMenuItem emailSettingsToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem allDispatchesToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem fisrtDispatchOfTheDayToolStripMenuItem;
		private DispatchPage dispatchPage1;
		private System.Windows.Forms.ImageList dispatchBoardImageList;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
		public MBToolBar mbToolBar1;
		private System.Windows.Forms.ToolStripMenuItem mnu_File;
		private System.Windows.Forms.ToolStripMenuItem mnu_Exit;
		private System.Windows.Forms.ToolStripMenuItem mnu_Refresh;
		private System.Windows.Forms.ToolStripMenuItem mnu_NewWorkOrder;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
		private System.Windows.Forms.ToolStripMenuItem Mnu_View;
		private System.Windows.Forms.ToolStripMenuItem Mnu_ViewSecurity;

		/// <summary>
		/// Builds the menus, a hidden zoom trackbar running from 0 to 7, the date box, and a split
		/// layout with the unassigned column on the left (fixed, at least 180 wide) and the
		/// dispatch page on the right. The Tag values on menu items feed the security code:
		/// AddMenuItemHandlers hooks only drop-downs that hold tagged leaf items, and the two email
		/// items pass their Tag to FormActionRestrictedSecurity. The mouse leaving the page is
		/// routed to the same handler as a drag leaving it.
		/// </summary>
		[DebuggerStepThrough()]
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DispatchBoard));
			this.ToolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.MainMenu1 = new System.Windows.Forms.MenuStrip();
			this.mnu_File = new System.Windows.Forms.ToolStripMenuItem();
			this.mnu_NewWorkOrder = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
			this.mnu_Exit = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_View = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_ViewSecurity = new System.Windows.Forms.ToolStripMenuItem();
			this.mnu_Options = new System.Windows.Forms.ToolStripMenuItem();
			this.zoomToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.zoomInToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.zoomOutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.viewToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.singleDayToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.fiveDayToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.emailToAllTechsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.allDispatchesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.fisrtDispatchOfTheDayToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
			this.mnu_Refresh = new System.Windows.Forms.ToolStripMenuItem();
			this.settingsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.mnu_ColumnSetup = new System.Windows.Forms.ToolStripMenuItem();
			this.emailSettingsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
			this.menuPreferences = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_Help = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_HelpAbout = new System.Windows.Forms.ToolStripMenuItem();
			this.trackBar1 = new System.Windows.Forms.TrackBar();
			this.txtDate = new VbxTextBox();
			this.splitContainer1 = new System.Windows.Forms.SplitContainer();
			this.unassignedColumn1 = new UnassignedColumn();
			this.lblHeader = new System.Windows.Forms.Label();
			this.dispatchPage1 = new DispatchPage();
			this.dispatchBoardImageList = new System.Windows.Forms.ImageList(this.components);
			this.mbToolBar1 = new MBToolBar();
			this.MainMenu1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.trackBar1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
			this.splitContainer1.Panel1.SuspendLayout();
			this.splitContainer1.Panel2.SuspendLayout();
			this.splitContainer1.SuspendLayout();
			this.SuspendLayout();
			// 
			// MainMenu1
			// 
			this.MainMenu1.BackColor = System.Drawing.SystemColors.MenuBar;
			this.MainMenu1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.mnu_File,
				this.Mnu_View,
				this.mnu_Options,
				this.settingsToolStripMenuItem,
				this.Mnu_Help});
			this.MainMenu1.Location = new System.Drawing.Point(0, 0);
			this.MainMenu1.Name = "MainMenu1";
			this.MainMenu1.Size = new System.Drawing.Size(782, 24);
			this.MainMenu1.TabIndex = 7;
			// 
			// mnu_File
			// 
			this.mnu_File.BackColor = System.Drawing.SystemColors.Control;
			this.mnu_File.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.mnu_NewWorkOrder,
				this.toolStripSeparator5,
				this.mnu_Exit});
			this.mnu_File.ForeColor = System.Drawing.SystemColors.ControlText;
			this.mnu_File.Name = "mnu_File";
			this.mnu_File.Size = new System.Drawing.Size(37, 20);
			this.mnu_File.Text = "&File";
			// 
			// mnu_NewWorkOrder
			// 
			this.mnu_NewWorkOrder.Name = "mnu_NewWorkOrder";
			this.mnu_NewWorkOrder.Size = new System.Drawing.Size(162, 22);
			this.mnu_NewWorkOrder.Text = "&New Work Order";
			this.mnu_NewWorkOrder.Click += new System.EventHandler(this.mnu_NewWorkOrder_Click);
			// 
			// toolStripSeparator5
			// 
			this.toolStripSeparator5.Name = "toolStripSeparator5";
			this.toolStripSeparator5.Size = new System.Drawing.Size(159, 6);
			// 
			// mnu_Exit
			// 
			this.mnu_Exit.Name = "mnu_Exit";
			this.mnu_Exit.Size = new System.Drawing.Size(162, 22);
			this.mnu_Exit.Text = "E&xit";
			this.mnu_Exit.Click += new System.EventHandler(this.Mnu_Exit_Click);
			// 
			// Mnu_View
			// 
			this.Mnu_View.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.Mnu_ViewSecurity});
			this.Mnu_View.Name = "Mnu_View";
			this.Mnu_View.Size = new System.Drawing.Size(44, 20);
			this.Mnu_View.Text = "&View";
			// 
			// Mnu_ViewSecurity
			// 
			this.Mnu_ViewSecurity.CheckOnClick = true;
			this.Mnu_ViewSecurity.Name = "Mnu_ViewSecurity";
			this.Mnu_ViewSecurity.Size = new System.Drawing.Size(152, 22);
			this.Mnu_ViewSecurity.Text = "&Security";
			this.Mnu_ViewSecurity.Click += new System.EventHandler(this.Mnu_ViewSecurity_Click);
			// 
			// mnu_Options
			// 
			this.mnu_Options.BackColor = System.Drawing.SystemColors.Control;
			this.mnu_Options.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.zoomToolStripMenuItem,
				this.viewToolStripMenuItem,
				this.toolStripSeparator1,
				this.emailToAllTechsToolStripMenuItem,
				this.toolStripSeparator2,
				this.mnu_Refresh});
			this.mnu_Options.ForeColor = System.Drawing.SystemColors.ControlText;
			this.mnu_Options.Name = "mnu_Options";
			this.mnu_Options.Size = new System.Drawing.Size(61, 20);
			this.mnu_Options.Text = "&Options";
			// 
			// zoomToolStripMenuItem
			// 
			this.zoomToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.zoomInToolStripMenuItem,
				this.zoomOutToolStripMenuItem});
			this.zoomToolStripMenuItem.Name = "zoomToolStripMenuItem";
			this.zoomToolStripMenuItem.Size = new System.Drawing.Size(185, 22);
			this.zoomToolStripMenuItem.Text = "&Zoom";
			// 
			// zoomInToolStripMenuItem
			// 
			this.zoomInToolStripMenuItem.Name = "zoomInToolStripMenuItem";
			this.zoomInToolStripMenuItem.ShortcutKeyDisplayString = "Ctrl +";
			this.zoomInToolStripMenuItem.Size = new System.Drawing.Size(163, 22);
			this.zoomInToolStripMenuItem.Tag = "NOTSECURE";
			this.zoomInToolStripMenuItem.Text = "Zoom &In";
			this.zoomInToolStripMenuItem.Click += new System.EventHandler(this.zoomInToolStripMenuItem_Click);
			// 
			// zoomOutToolStripMenuItem
			// 
			this.zoomOutToolStripMenuItem.Name = "zoomOutToolStripMenuItem";
			this.zoomOutToolStripMenuItem.ShortcutKeyDisplayString = "Ctrl -";
			this.zoomOutToolStripMenuItem.Size = new System.Drawing.Size(163, 22);
			this.zoomOutToolStripMenuItem.Tag = "NOTSECURE";
			this.zoomOutToolStripMenuItem.Text = "Zoom &Out";
			this.zoomOutToolStripMenuItem.Click += new System.EventHandler(this.zoomOutToolStripMenuItem_Click);
			// 
			// viewToolStripMenuItem
			// 
			this.viewToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.singleDayToolStripMenuItem,
				this.fiveDayToolStripMenuItem});
			this.viewToolStripMenuItem.Name = "viewToolStripMenuItem";
			this.viewToolStripMenuItem.Size = new System.Drawing.Size(185, 22);
			this.viewToolStripMenuItem.Text = "&View";
			// 
			// singleDayToolStripMenuItem
			// 
			this.singleDayToolStripMenuItem.Name = "singleDayToolStripMenuItem";
			this.singleDayToolStripMenuItem.Size = new System.Drawing.Size(123, 22);
			this.singleDayToolStripMenuItem.Tag = "NOTSECURE";
			this.singleDayToolStripMenuItem.Text = "&One Day";
			this.singleDayToolStripMenuItem.Click += new System.EventHandler(this.singleDayToolStripMenuItem_Click);
			// 
			// fiveDayToolStripMenuItem
			// 
			this.fiveDayToolStripMenuItem.Name = "fiveDayToolStripMenuItem";
			this.fiveDayToolStripMenuItem.Size = new System.Drawing.Size(123, 22);
			this.fiveDayToolStripMenuItem.Tag = "NOTSECURE";
			this.fiveDayToolStripMenuItem.Text = "&Five Days";
			this.fiveDayToolStripMenuItem.Click += new System.EventHandler(this.fiveDayToolStripMenuItem_Click);
			// 
			// toolStripSeparator1
			// 
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			this.toolStripSeparator1.Size = new System.Drawing.Size(182, 6);
			// 
			// emailToAllTechsToolStripMenuItem
			// 
			this.emailToAllTechsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.allDispatchesToolStripMenuItem,
				this.fisrtDispatchOfTheDayToolStripMenuItem});
			this.emailToAllTechsToolStripMenuItem.Name = "emailToAllTechsToolStripMenuItem";
			this.emailToAllTechsToolStripMenuItem.Size = new System.Drawing.Size(185, 22);
			this.emailToAllTechsToolStripMenuItem.Text = "&Email All Technicians";
			// 
			// allDispatchesToolStripMenuItem
			// 
			this.allDispatchesToolStripMenuItem.Name = "allDispatchesToolStripMenuItem";
			this.allDispatchesToolStripMenuItem.Size = new System.Drawing.Size(209, 22);
			this.allDispatchesToolStripMenuItem.Tag = "mscfld.11300a";
			this.allDispatchesToolStripMenuItem.Text = "&All Dispatches for the Day";
			this.allDispatchesToolStripMenuItem.Click += new System.EventHandler(this.allDispatchesToolStripMenuItem_Click);
			// 
			// fisrtDispatchOfTheDayToolStripMenuItem
			// 
			this.fisrtDispatchOfTheDayToolStripMenuItem.Name = "fisrtDispatchOfTheDayToolStripMenuItem";
			this.fisrtDispatchOfTheDayToolStripMenuItem.Size = new System.Drawing.Size(209, 22);
			this.fisrtDispatchOfTheDayToolStripMenuItem.Tag = "mscfld.11300b";
			this.fisrtDispatchOfTheDayToolStripMenuItem.Text = "&First Dispatch of the Day";
			this.fisrtDispatchOfTheDayToolStripMenuItem.Click += new System.EventHandler(this.fisrtDispatchOfTheDayToolStripMenuItem_Click);
			// 
			// toolStripSeparator2
			// 
			this.toolStripSeparator2.Name = "toolStripSeparator2";
			this.toolStripSeparator2.Size = new System.Drawing.Size(182, 6);
			// 
			// mnu_Refresh
			// 
			this.mnu_Refresh.Name = "mnu_Refresh";
			this.mnu_Refresh.ShortcutKeys = System.Windows.Forms.Keys.F5;
			this.mnu_Refresh.Size = new System.Drawing.Size(185, 22);
			this.mnu_Refresh.Tag = "NOTSECURE";
			this.mnu_Refresh.Text = "Refresh";
			this.mnu_Refresh.Click += new System.EventHandler(this.mnu_Refresh_Click);
			// 
			// settingsToolStripMenuItem
			// 
			this.settingsToolStripMenuItem.BackColor = System.Drawing.SystemColors.Control;
			this.settingsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.mnu_ColumnSetup,
				this.emailSettingsToolStripMenuItem,
				this.toolStripSeparator3,
				this.menuPreferences});
			this.settingsToolStripMenuItem.ForeColor = System.Drawing.SystemColors.ControlText;
			this.settingsToolStripMenuItem.Name = "settingsToolStripMenuItem";
			this.settingsToolStripMenuItem.Size = new System.Drawing.Size(61, 20);
			this.settingsToolStripMenuItem.Text = "&Settings";
			// 
			// mnu_ColumnSetup
			// 
			this.mnu_ColumnSetup.Name = "mnu_ColumnSetup";
			this.mnu_ColumnSetup.Size = new System.Drawing.Size(150, 22);
			this.mnu_ColumnSetup.Text = "&Column Setup";
			this.mnu_ColumnSetup.Click += new System.EventHandler(this.mnu_CoulmnSetup_Click);
			// 
			// emailSettingsToolStripMenuItem
			// 
			this.emailSettingsToolStripMenuItem.Name = "emailSettingsToolStripMenuItem";
			this.emailSettingsToolStripMenuItem.Size = new System.Drawing.Size(150, 22);
			this.emailSettingsToolStripMenuItem.Text = "&Email Setup";
			this.emailSettingsToolStripMenuItem.Click += new System.EventHandler(this.emailSettingsToolStripMenuItem_Click);
			// 
			// toolStripSeparator3
			// 
			this.toolStripSeparator3.Name = "toolStripSeparator3";
			this.toolStripSeparator3.Size = new System.Drawing.Size(147, 6);
			// 
			// menuPreferences
			// 
			this.menuPreferences.Name = "menuPreferences";
			this.menuPreferences.Size = new System.Drawing.Size(150, 22);
			this.menuPreferences.Text = "&Preferences";
			this.menuPreferences.Click += new System.EventHandler(this.menuPreferences_Click);
			// 
			// Mnu_Help
			// 
			this.Mnu_Help.BackColor = System.Drawing.SystemColors.Control;
			this.Mnu_Help.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.Mnu_HelpAbout});
			this.Mnu_Help.ForeColor = System.Drawing.SystemColors.ControlText;
			this.Mnu_Help.Name = "Mnu_Help";
			this.Mnu_Help.Size = new System.Drawing.Size(44, 20);
			this.Mnu_Help.Text = "&Help";
			// 
			// Mnu_HelpAbout
			// 
			this.Mnu_HelpAbout.Name = "Mnu_HelpAbout";
			this.Mnu_HelpAbout.ShortcutKeys = System.Windows.Forms.Keys.F1;
			this.Mnu_HelpAbout.Size = new System.Drawing.Size(195, 22);
			this.Mnu_HelpAbout.Text = "&About this Window";
			this.Mnu_HelpAbout.Click += new System.EventHandler(this.Mnu_HelpAbout_Click);
			// 
			// trackBar1
			// 
			this.trackBar1.Location = new System.Drawing.Point(206, 201);
			this.trackBar1.Maximum = 7;
			this.trackBar1.Name = "trackBar1";
			this.trackBar1.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
			this.trackBar1.Size = new System.Drawing.Size(156, 45);
			this.trackBar1.TabIndex = 14;
			this.trackBar1.TabStop = false;
			this.trackBar1.TickStyle = System.Windows.Forms.TickStyle.None;
			this.trackBar1.Visible = false;
			this.trackBar1.ValueChanged += new System.EventHandler(this.trackBar1_ValueChanged);
			// 
			// txtDate
			// 
			this.txtDate.AcceptsReturn = true;
			this.txtDate.BackColor = System.Drawing.SystemColors.Window;
			this.txtDate.Cursor = System.Windows.Forms.Cursors.IBeam;
			this.txtDate.DataChanged = true;
			this.txtDate.DataField = "lgrtrn.recnum";
			this.txtDate.ForeColor = System.Drawing.SystemColors.WindowText;
			this.txtDate.HasChangeHistory = false;
			this.txtDate.HasSecurity = false;
			this.txtDate.HideCaret = false;
			this.txtDate.IsGridTextBox = false;
			this.txtDate.KillF7Default = false;
			this.txtDate.Location = new System.Drawing.Point(46, 33);
			this.txtDate.MaxLength = 0;
			this.txtDate.Name = "txtDate";
			this.txtDate.ReadOnly = true;
			this.txtDate.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.txtDate.SelectTextOnEnter = true;
			this.txtDate.Size = new System.Drawing.Size(175, 23);
			this.txtDate.SuppressMessages = false;
			this.txtDate.SuppressSelectOnFocus = false;
			this.txtDate.TabIndex = 8;
			this.txtDate.Tag = "ND";
			this.txtDate.UnderlineColor = System.Drawing.Color.Red;
			this.txtDate.DoubleClick += new System.EventHandler(this.Text1_DoubleClick);
			this.txtDate.MouseUp += new System.Windows.Forms.MouseEventHandler(this.txtDate_MouseUp);
			// 
			// splitContainer1
			// 
			this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.splitContainer1.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
			this.splitContainer1.Location = new System.Drawing.Point(0, 51);
			this.splitContainer1.Name = "splitContainer1";
			// 
			// splitContainer1.Panel1
			// 
			this.splitContainer1.Panel1.Controls.Add(this.unassignedColumn1);
			this.splitContainer1.Panel1.Controls.Add(this.lblHeader);
			this.splitContainer1.Panel1MinSize = 180;
			// 
			// splitContainer1.Panel2
			// 
			this.splitContainer1.Panel2.Controls.Add(this.trackBar1);
			this.splitContainer1.Panel2.Controls.Add(this.dispatchPage1);
			this.splitContainer1.Size = new System.Drawing.Size(782, 434);
			this.splitContainer1.SplitterDistance = 180;
			this.splitContainer1.SplitterWidth = 6;
			this.splitContainer1.TabIndex = 9;
			// 
			// unassignedColumn1
			// 
			this.unassignedColumn1.BackColor = System.Drawing.SystemColors.Control;
			this.unassignedColumn1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.unassignedColumn1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.unassignedColumn1.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.unassignedColumn1.ForeColor = System.Drawing.SystemColors.WindowText;
			this.unassignedColumn1.Location = new System.Drawing.Point(0, 24);
			this.unassignedColumn1.Name = "unassignedColumn1";
			this.unassignedColumn1.Size = new System.Drawing.Size(180, 410);
			this.unassignedColumn1.TabIndex = 2;
			this.unassignedColumn1.OnResetPriority += new UnassignedColumn.ResetPriorityEventHandler(this.unassignedColumn1_OnResetPriority);
			this.unassignedColumn1.OnDeleteWorkOrder += new UnassignedColumn.DeleteWorkOrderEventHandler(this.unassignedColumn1_OnDeleteWorkOrder);
			this.unassignedColumn1.OnShowWorkOrderProps += new UnassignedColumn.WorkOrderPropsEventHandler(this.unassignedColumn1_OnShowWorkOrderProps);
			this.unassignedColumn1.OnGoToWorkOrder += new UnassignedColumn.GoToWorkOrderEventHandler(this.unassignedColumn1_OnGoToWorkOrder);
			// 
			// lblHeader
			// 
			this.lblHeader.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.lblHeader.Dock = System.Windows.Forms.DockStyle.Top;
			this.lblHeader.Location = new System.Drawing.Point(0, 0);
			this.lblHeader.Name = "lblHeader";
			this.lblHeader.Size = new System.Drawing.Size(180, 24);
			this.lblHeader.TabIndex = 1;
			this.lblHeader.Text = "Unassigned";
			this.lblHeader.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// dispatchPage1
			// 
			this.dispatchPage1.AllowDrop = true;
			this.dispatchPage1.BackColor = System.Drawing.Color.WhiteSmoke;
			this.dispatchPage1.DefaultDuration = 30;
			this.dispatchPage1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.dispatchPage1.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.dispatchPage1.IncludeQuote = false;
			this.dispatchPage1.IncludeRoute = false;
			this.dispatchPage1.IsLoadingOK = false;
			this.dispatchPage1.Location = new System.Drawing.Point(0, 0);
			this.dispatchPage1.Name = "dispatchPage1";
			this.dispatchPage1.ShowOverbookingWarnings = true;
			this.dispatchPage1.Size = new System.Drawing.Size(596, 434);
			this.dispatchPage1.TabIndex = 0;
			this.dispatchPage1.RefreshAll += new DispatchPage.RefreshAllEventHandler(this.dispatchPage1_RefreshAll);
			this.dispatchPage1.DragDrop += new System.Windows.Forms.DragEventHandler(this.dispatchPage1_DragDrop);
			this.dispatchPage1.DragEnter += new System.Windows.Forms.DragEventHandler(this.dispatchPage1_DragEnter);
			this.dispatchPage1.DragOver += new System.Windows.Forms.DragEventHandler(this.dispatchPage1_DragOver);
			this.dispatchPage1.DragLeave += new System.EventHandler(this.dispatchPage1_DragLeave);
			this.dispatchPage1.MouseLeave += new System.EventHandler(this.dispatchPage1_DragLeave);
			// 
			// dispatchBoardImageList
			// 
			this.dispatchBoardImageList.Images.AddStrip((System.Drawing.Image)resources.GetObject("dispatchBoardImageList.ImageStream"));
			this.dispatchBoardImageList.TransparentColor = System.Drawing.Color.Transparent;
			this.dispatchBoardImageList.Images.SetKeyName(0, "ManualRefresh");
			this.dispatchBoardImageList.Images.SetKeyName(1, "AutoRefreshActive");
			this.dispatchBoardImageList.Images.SetKeyName(2, "AutoRefreshInactive");
			this.dispatchBoardImageList.Images.SetKeyName(3, "AutoRefreshDisabled");
			// 
			// mbToolBar1
			// 
			this.mbToolBar1.BackColor = System.Drawing.SystemColors.MenuBar;
			this.mbToolBar1.Dock = System.Windows.Forms.DockStyle.Top;
			this.mbToolBar1.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.mbToolBar1.Location = new System.Drawing.Point(0, 24);
			this.mbToolBar1.Name = "mbToolBar1";
			this.mbToolBar1.Size = new System.Drawing.Size(782, 27);
			this.mbToolBar1.TabIndex = 11;
			this.mbToolBar1.TabStop = false;
			// 
			// DispatchBoard
			// 
			this.BackColor = System.Drawing.SystemColors.Control;
			this.ClientSize = new System.Drawing.Size(782, 485);
			this.Controls.Add(this.txtDate);
			this.Controls.Add(this.splitContainer1);
			this.Controls.Add(this.mbToolBar1);
			this.Controls.Add(this.MainMenu1);
			this.Cursor = System.Windows.Forms.Cursors.Default;
			this.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.HelpContextID = 7534;
			this.Icon = global::ZalriRix.MasterBuilder.Properties.Resources.ProductIcon;
			this.Location = new System.Drawing.Point(70, 149);
			this.MinimumSize = new System.Drawing.Size(798, 310);
			this.Name = "DispatchBoard";
			this.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = "Dispatch Board";
			this.Closed += new System.EventHandler(this.DispatchBoard_Closed);
			this.Load += new System.EventHandler(this.DispatchBoard_Load);
			this.Shown += new System.EventHandler(this.DispatchBoard_Shown);
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.DispatchBoard_KeyDown);
			this.Resize += new System.EventHandler(this.DispatchBoard_Resize);
			this.MainMenu1.ResumeLayout(false);
			this.MainMenu1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.trackBar1)).EndInit();
			this.splitContainer1.Panel1.ResumeLayout(false);
			this.splitContainer1.Panel2.ResumeLayout(false);
			this.splitContainer1.Panel2.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
			this.splitContainer1.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion

		/// <summary>
		/// Loads the technician columns from dsptch in colnum order and hands them to the page.
		/// Load passes doRefresh as false and Column Setup passes true. Each record is read from
		/// index 1 in select order (empnum, disply, e_mail, rectyp), and a running counter from 0
		/// is passed third to give each technician its position.
		/// </summary>
		private void GetTechnicianList(bool doRefresh)
		{
			int recnum = 0;

			List<DispatchTech> techList = new List<DispatchTech>();
			string flds = "dsptch.empnum,dsptch.disply,dsptch.e_mail,dsptch.rectyp";
			string qs = "Select " + flds + " from dsptch order by colnum";

			RowData rs = DatabaseConnection.singleton.Database.ReadData(qs, true);

			List<string> recs = rs.GetFieldData();
			string[] flda = new string[5];
			foreach (string record in recs)
			{
				flda = ZalriRix.StringUtilities.MBString.ConvertToStringArray(record);
				techList.Add(new DispatchTech(flda[1], flda[2], recnum++, flda[3], flda[4]));
			}

			this.dispatchPage1.SetTechnicianList(techList, doRefresh);
		}

		/// <summary>
		/// Toolbar date buttons are identified by their Name. The header is rebuilt here only in
		/// the for-date mode; headers for the other modes are set elsewhere.
		/// </summary>
		private void OnDateControlButtonClick(Object eventSender, EventArgs eventArgs)
		{
			DoDateSelection(((ToolStripButton)eventSender).Name);
			if (this.IsShowForDate == true)
			{
				this.lblHeader.Text = CreateHeaderDisplayDate();
			}
		}

		/// <summary>
		/// Works out the new board date from a command name, counted from the current txtDate text:
		/// a day, a week or a month back or forward, today, or a date from one of two dialogs. Any
		/// other name is taken as the date itself. Whatever the case, txtDate is rewritten in the
		/// long spelled-out form, the page gets the same text, and Read_Recs reloads everything
		/// before focus returns to the page.
		/// </summary>
		private void DoDateSelection(String showDate)
		{
			switch (showDate)
			{
				case "btnLookup":
				{
					#region Select Date
					CalendarPopUp.DefInstance.Title = "Select Dispatch Date"; 
					if (ZalriRix.DateUtilities.MBDate.MbIsDate(txtDate.Text))
					{
						CalendarPopUp.DefInstance.DefaultDate = txtDate.Text;
					}

                    Point ptScreenExt = txtDate.PointToScreen(Point.Empty);
                    // Places the popup just to the right of the date box in screen coordinates,
                    // with a 4-pixel gap scaled by dpiFactor; at a factor of 1.5 the gap is 6
                    // pixels.
                    CalendarPopUp.DefInstance.Location = new Point(ptScreenExt.X + txtDate.Width + (int)(4 * GlobalConstants.dpiFactor), ptScreenExt.Y); 
					CalendarPopUp.DefInstance.ShowDialog(this);
					// DlgTxt carries the dialog's result. An empty result leaves workDate
					// unchanged, so cancelling redisplays and reloads the previous date.
					if (GlobalConstants.DlgTxt.Length > 0)
					{
						workDate = GlobalConstants.DlgTxt;
					}
					#endregion
					break;
				}
				case "btnToday":
				{
					workDate = ZalriRix.DateUtilities.MBDate.CurDte();
					break;
				}
				case "btnPreviousPage":
				{
					workDate = ZalriRix.DateUtilities.MBDate.AddMonths(txtDate.Text, -1);
					break;
				}
				case "goPreviousWeek":
				{
					workDate = ZalriRix.DateUtilities.MBDate.AddDays(txtDate.Text, -7);
					break;
				}
				case "btnPrevious":
				{
					workDate = ZalriRix.DateUtilities.MBDate.AddDays(txtDate.Text, -1);
					break;
				}
				case "btnNext":
				{
					workDate = ZalriRix.DateUtilities.MBDate.AddDays(txtDate.Text, 1);
					break;
				}
				case "goNextWeek":
				{
					workDate = ZalriRix.DateUtilities.MBDate.AddDays(txtDate.Text, 7);
					break;
				}
				case "btnNextPage":
				{
					workDate = ZalriRix.DateUtilities.MBDate.AddMonths(txtDate.Text, 1);
					break;
				}
				case "Calendar":
				{
					ShowCalendar();
					break;
				}
				default:
				{
					workDate = showDate;
					break;
				}
			}

			// Normalizes whatever format workDate has. GetDate, CreateHeaderDisplayDate and
			// Read_Recs all parse this text back.
			txtDate.Text = ZalriRix.DateUtilities.MBDate.SpellOutLongDate(ZalriRix.DateUtilities.MBDate.Parse(workDate));
			dispatchPage1.BoardDate = txtDate.Text;

			Read_Recs();

			FormManager.Frm_Set_Fcs(dispatchPage1);
		}

		/// <summary>
		/// Detaches from the refresh subscriber and disconnects it, then unhooks the update-state
		/// handlers that Load and ConfigureUnassignedColumn attached.
		/// </summary>
		protected override void OnFormClosed(FormClosedEventArgs e)
		{
			base.OnFormClosed(e);

			_subscriber.MessageReceivedEvent -= DispatchBoardRefreshSubscriber_MessageReceivedEvent;
			_subscriber.RefreshConnectionStatusUpdateEvent -= DispatchBoardRefreshSubscriber_ConnectionStatusUpdateEvent;
			_subscriber.Disconnect();

			this.dispatchPage1.BeginUpdateAction -= this.dispatchPage1_BeginUpdateAction;
			this.dispatchPage1.EndUpdateAction -= this.dispatchPage1_EndUpdateAction;
			this.unassignedColumn1.EndUnassignedUpdateAction -= this.unassignedColumn1_EndUnassignedUpdateAction;
			this.unassignedColumn1.BeginUnassignedUpdateAction -= this.unassignedColumn1_BeginUnassignedUpdateAction;
		}

		/// <summary>
		/// Order matters here. The toolbar is configured first, which hosts txtDate and hooks the
		/// date and command buttons. Technicians load before the unassigned column. The subscriber
		/// and the shared priority reference are in place before RestoreScreenState, which runs
		/// last on the same connection and sets the view, zoom and filters. No work orders load
		/// here: Read_Recs is blocked during the restore, and the first load happens in Shown.
		/// </summary>
		private void DispatchBoard_Load(Object eventSender, EventArgs eventArgs)
		{
			NorveTor.SQL.Connection connection = DatabaseConnection.singleton.Database.CreateConnection();
			try 
			{
				formBasicCaption = this.Text;

				ConfigureToolBar();

				FormManager.Frm_Frm_Lod_Lite(this);

				//High DPI Support
				splitContainer1.Panel1MinSize = (int)(splitContainer1.Panel1MinSize * GlobalConstants.dpiFactor);
				mbToolBar1.toolStrip_DataControl.Items["txtRecordNumber"].Width += 4;
				mbToolBar1.toolStrip_DataControl.Items["txtRecordNumber"].Width -= 4;

				FormManager.Frm_Set_MinimumFormSize(this);

				FormManager.Frm_Frm_Dft(this);

				GetTechnicianList(false);

				ConfigureUnassignedColumn();

				_subscriber = ZalriRix.Refresh.RefreshManager.SubscriptionManager.CreateSubscriber();
				_subscriber.Connect();
				_subscriber.MessageReceivedEvent += DispatchBoardRefreshSubscriber_MessageReceivedEvent;
				_subscriber.RefreshConnectionStatusUpdateEvent += new EventHandler<ZalriRix.Refresh.RefreshManager.RefreshConnectionStatusEventArgs>(DispatchBoardRefreshSubscriber_ConnectionStatusUpdateEvent);

				//Monitor the dispatch page's update state so that we can suppress dbo refresh notifications during sleep and wake
				this.dispatchPage1.BeginUpdateAction += this.dispatchPage1_BeginUpdateAction;
				this.dispatchPage1.EndUpdateAction += this.dispatchPage1_EndUpdateAction;

				//Share the priority color scheme with the dispatchPage
				this.dispatchPage1.SetDispatchPriorityReference(ref this.dispPriortity);
				this.unassignedColumn1.SetDispatchPriorityReference(ref this.dispPriortity);

				// Only supervisors keep the View menu, which holds the security display toggle.
				if (!ZalriRix.BusinessLogic.Security.IsUserSupervisor(GlobalConstants.CurUsr))
				{
					this.MainMenu1.Items.RemoveByKey("Mnu_View");
				}

				//Add key handler to the menu items
				foreach (ToolStripMenuItem menuItem in this.MainMenu1.Items)
				{
					AddMenuItemHandlers(menuItem);
				}

				//Maximize Form if it was maximized on previously
				this.WindowState = FormManager.GetDefaultWindowState(this);

				//read dboard_preference table to retrieve previous settings
				RestoreScreenState(connection);
			}
			finally {
				connection.Dispose();
			}
		}


		/// <summary>
		/// Trims the toolbar to btnNew and btnNotesSeparator, then inserts the view, zoom and
		/// refresh commands around them. Each insert before btnNew lands just left of it, so the
		/// final order is one-day, five-day, zoom out, zoom level label, zoom in, then New. Every
		/// ToolStripButton in the date and command strips gets a click handler that switches on the
		/// button's Name, so these names must match the cases in DoDateSelection and
		/// OnCommandButtonClick.
		/// </summary>
		private void ConfigureToolBar()
		{
			this.txtDate.TabIndex = 0;
			this.mbToolBar1.ShowDailyPayrollDataControl(this.txtDate);

			this.mbToolBar1.RemoveAllCommandButtonsExcept(new string[] { "btnNew", "btnNotesSeparator" });
			this.mbToolBar1.AddCommandButton(MBToolBar.CommandButton.Text_OneDayView, "btnNew", MBToolBar.InsertRelation.InsertBefore, false);
			this.mbToolBar1.AddCommandButton(MBToolBar.CommandButton.Text_FiveDayView, "btnNew", MBToolBar.InsertRelation.InsertBefore, true);
			this.mbToolBar1.AddCommandButton(MBToolBar.CommandButton.ZoomOut, "btnNew", MBToolBar.InsertRelation.InsertBefore, false);
			this.mbToolBar1.AddCommandLabel(MBToolBar.CommandLabel.ZoomLevel, "btnNew", MBToolBar.InsertRelation.InsertBefore, false);
			this.mbToolBar1.AddCommandButton(MBToolBar.CommandButton.ZoomIn, "btnNew", MBToolBar.InsertRelation.InsertBefore, true);
			this.mbToolBar1.AddCommandButton(MBToolBar.CommandButton.RefreshGrid, "btnNotesSeparator", MBToolBar.InsertRelation.InsertAfter, false);

			this.mbToolBar1.SetCommandButtonToolTip("btnNew", "Create a new work order");
			this.mbToolBar1.SetCommandButtonToolTip("btnRefreshGrid", "Refresh the dispatch board");

			foreach (ToolStripItem dateItem in this.mbToolBar1.toolStrip_DataControl.Items)
			{
				if (dateItem is ToolStripButton)
				{
					dateItem.Click += this.OnDateControlButtonClick;
				}
			}

			foreach (ToolStripItem commandItem in this.mbToolBar1.toolStrip_CommandButtons.Items)
			{
				if (commandItem is ToolStripButton)
				{
					commandItem.Click += this.OnCommandButtonClick;
				}
			}
		}

		/// <summary>
		/// The page and the unassigned column both report the start and end of their updates
		/// through these four handlers, and all four drive the same SuppressRefresh flag.
		/// </summary>
		private void dispatchPage1_EndUpdateAction(object sender, EventArgs e)
		{
			this.EndUpdate();
		}

		private void dispatchPage1_BeginUpdateAction(object sender, EventArgs e)
		{
			this.BeginUpdate();
		}

		private void unassignedColumn1_EndUnassignedUpdateAction(object sender, EventArgs e)
		{
			this.EndUpdate();
		}

		private void unassignedColumn1_BeginUnassignedUpdateAction(object sender, EventArgs e)
		{
			this.BeginUpdate();
		}

		private void BeginUpdate()
		{
			this.SuppressRefresh = true;
		}

		private void EndUpdate()
		{
			//We need to Set SuppressRefresh = false
			//before calling Read_Recs
			this.SuppressRefresh = false;

			// A queued refresh runs once here, however many messages arrived while refresh was
			// suppressed.
			if (this._queueRefresh == true)
			{
				Read_Recs();
				this._queueRefresh = false;
			}
		}

		#region Auto Refresh Event Handler Methods

		/// <summary>
		/// Any status change shows the disconnection message if the subscriber is not connected at
		/// that moment; a change to connected shows nothing.
		/// </summary>
		private void DispatchBoardRefreshSubscriber_ConnectionStatusUpdateEvent(object sender, ZalriRix.Refresh.RefreshManager.RefreshConnectionStatusEventArgs e)
		{
			NotifyUserOfDisconnectedAutoRefresh();
		}

		private void DispatchBoardRefreshSubscriber_MessageReceivedEvent(object sender, ZalriRix.Refresh.RefreshManager.RefreshableObjectUpdateEventArgs e)
		{
			// While auto refresh is off, messages are dropped without queuing, so changes from
			// others appear only at the next reload.
			if (!this.IsAutoRefreshEnabled)
			{
				return;
			}

			if (e.Message != null && this.ShouldRefreshDispatchBoard(e.Message))
			{
				// Holds the publisher's SuppressUpdates flag on while this board reloads, then
				// restores the earlier value instead of clearing it, so a flag that was already
				// set stays set.
				bool revertSuppressUpdates = ZalriRix.Refresh.RefreshManager.DispatchBoardPublisher.SuppressUpdates;
				ZalriRix.Refresh.RefreshManager.DispatchBoardPublisher.SuppressUpdates = true;
				Read_Recs();
				ZalriRix.Refresh.RefreshManager.DispatchBoardPublisher.SuppressUpdates = revertSuppressUpdates;
			}
		}

		/// <summary>
		/// Filters in order. Messages from this machine (names compared without regard to case) and
		/// messages for another database are dropped. Appointment messages with a valid date must
		/// fall on the board date in one-day view, or from the board date through five days after
		/// it in five-day view, so with board date D a message for D+5 passes and one for D+6 does
		/// not. Other areas, and appointments without a valid date, skip the date test. Suppression
		/// is checked last, so only relevant messages queue a refresh.
		/// </summary>
		private bool ShouldRefreshDispatchBoard(ZalriRix.RefreshManager.RefreshMessage message)
		{
			if (string.Compare(Environment.MachineName, message.MachineName, true) == 0)
			{
				return false;
			}

			if (!ZalriRix.Refresh.RefreshManager.DispatchBoardRefreshMonitor.IsSameDatabaseName(DatabaseConnection.singleton.Database.Name, message.DatabaseName))
			{
				return false;
			}

			if (message.Area == ZalriRix.RefreshManager.DispatchBoardRefreshArea.Appointment && ZalriRix.DateUtilities.MBDate.MbIsDate(message.DateTime))
			{
				DateTime messageDateTime = ZalriRix.DateUtilities.MBDate.Parse(message.DateTime);
				DateTime dispatchBoardDate = ZalriRix.DateUtilities.MBDate.Parse(GetDate());

				if (IsSingleDayView())
				{
					if (messageDateTime.Date != dispatchBoardDate.Date)
					{
						return false;
					}
				}
				else
				{
					if (messageDateTime.Date < dispatchBoardDate.Date || messageDateTime.Date > dispatchBoardDate.AddDays(5).Date)
					{
						return false;
					}
				}
			}

			if (this.SuppressRefresh)
			{
				this._queueRefresh = true;
				return false;
			}

			return true;
		}

		#endregion

		/// <summary>
		/// Resets the column to the form height, with 8 passed as well, then adds one section per
		/// priority row that has a title, in recnum order. The second field is an 'a|r|g|b' color
		/// string, and rows with an empty title are skipped. The update-state handlers are attached
		/// here rather than in Load, and OnFormClosed removes them.
		/// </summary>
		private void ConfigureUnassignedColumn()
		{
			this.unassignedColumn1.ResetSections(this.Height, 8);

			string flds = "title_,color_";
			string qs = "Select " + flds + " from priort order by recnum";

			string[] flda = new string[3];
			RowData rs = DatabaseConnection.singleton.Database.ReadData(qs, true);
					
			List<string> recs = rs.GetFieldData();
			foreach (string record in recs)
			{
				flda = ZalriRix.StringUtilities.MBString.ConvertToStringArray(record);
				if (flda[1].Length > 0)
				{
					this.unassignedColumn1.AddSection(flda[1], RestoreColor(flda[2]));
				}
			}

			this.unassignedColumn1.BeginUnassignedUpdateAction += this.unassignedColumn1_BeginUnassignedUpdateAction;
			this.unassignedColumn1.EndUnassignedUpdateAction += this.unassignedColumn1_EndUnassignedUpdateAction;
		}

		/// <summary>
		/// Splits 'a|r|g|b' into four integers; for example '255|0|128|255' gives alpha 255, red 0,
		/// green 128, blue 255. Each part must parse as an integer from 0 to 255 for Color.FromArgb
		/// to accept it.
		/// </summary>
		private Color RestoreColor(string color)
		{
			string[] argvalues = color.Split('|');
			int a = Int32.Parse(argvalues[0]);
			int r = Int32.Parse(argvalues[1]);
			int g = Int32.Parse(argvalues[2]);
			int b = Int32.Parse(argvalues[3]);
			return Color.FromArgb(a, r, g, b);
		}

		/// <summary>
		/// State is saved before the page is disposed, because SaveScreenState reads the page's
		/// expander values.
		/// </summary>
		private void DispatchBoard_Closed(Object eventSender, EventArgs eventArgs)
		{
			//Remove key handlers to the menu items
			foreach (ToolStripMenuItem menuItem in this.MainMenu1.Items)
			{
				RemoveMenuItemHandlers(menuItem);
			}

			SaveScreenState();

			// Cleanup data resources
			this.dispatchPage1.Dispose();

			FormManager.Frm_Unl_Glb(this, "Dispatch Board");
		}


		/// <summary>
		/// Writes one string per user:
		/// splitter|columns*oneDay|zoom1|zoom5|forDate|all|newer|cutoff|AutoRefresh=v|ShowOverbookingWarning=v|DefaultDuration=v|ShowTransparent=v|,
		/// then the page's expander values, then inRange|daysPast|daysFuture|. RestoreScreenState
		/// reads the fields in exactly this order, so a new field has to go at the end or under a
		/// named token, in both methods. Booleans are written as True or False.
		/// </summary>
		private void SaveScreenState()
		{
			//This method should be called just prior to app close.
			//This saves all screen state settings to the msctbl table
			string dspout = splitContainer1.SplitterDistance.ToString() + "|";

			string columns = unassignedColumn1.GetListData();
			dspout = dspout + columns + "*";

			dspout += IsSingleDayView().ToString() + "|";

			dspout = dspout + last1DayZoom.ToString() + "|";
			dspout = dspout + last5DayZoom.ToString() + "|";

			dspout = dspout + IsShowForDate.ToString() + "|";
			dspout = dspout + IsShowAll.ToString() + "|";
			dspout = dspout + IsShowNewer.ToString() + "|";
			dspout = dspout + CutoffDate.ToString() + "|";

			dspout += string.Format("{0}{1}|", PREFERENCES_TOKEN_AUTOREFRESH, IsAutoRefreshEnabled.ToString());
			dspout += string.Format("{0}{1}|", PREFERENCES_TOKEN_SHOWOVERBOOKINGWARNING, this.ShowOverbookingWarnings.ToString());
			dspout += string.Format("{0}{1}|", PREFERENCES_TOKEN_DEFAULTDURATION, this.DefaultDispatchDuration.ToString());
			dspout += string.Format("{0}{1}|", PREFERENCES_TOKEN_SHOWTRANSPARENT, IsShowTransparent.ToString());

			dspout += this.dispatchPage1.GetExpanderValues();
			dspout = dspout + _isShowInRange.ToString() + "|";
			dspout = dspout + _daysPast.ToString() + "|";
			dspout = dspout + _daysFuture.ToString() + "|";

			// The key is DISPSTATE plus the user name in upper case, padded to 150 by Str_Pad_Wrd;
			// RestoreScreenState builds the same key to find the row.
			string keyval = ZalriRix.StringUtilities.MBString.Str_Pad_Wrd("DISPSTATE" + GlobalConstants.CurUsr.ToUpper(), 150, false);

			using (NorveTor.SQL.Connection cn = DatabaseConnection.singleton.Database.CreateConnection())
			{
				try
				{
					using (NorveTor.SQL.Transaction tran = cn.BeginTransaction())
					{
						// The string is stored in dtalin of the msctbl row keyed by dtanme. A SQL
						// failure is only logged, so the form still closes, without saving.
						MiddleMan.IsUpdatedRecord(tran, "MscTbl", "dtalin", dspout, keyval, "dtanme");
						tran.Commit();
					}
				}
				catch (NorveTor.SQL.Exceptions.SQLException ex)
				{
					Sage.Diagnostics.Log.Exception(ex);
				}
			}
		}

		/// <summary>
		/// Consumes the saved string from front to back with Str_Nxt_Stx, each call removing one
		/// field through its delimiter. Missing or unparsable values fall back to defaults:
		/// show-for-date true, show-all and show-newer false, auto refresh per the cloud check,
		/// overbooking warnings and transparency true, duration 30, range filter off with 30 days
		/// on each side. With no saved row, the board starts in one-day view at zoom step 0.
		/// </summary>
		private void RestoreScreenState(NorveTor.SQL.Connection connection)
		{
			this.isRestore = true;

			string keyval = ZalriRix.StringUtilities.MBString.Str_Pad_Wrd("DISPSTATE" + GlobalConstants.CurUsr.ToUpper(), 150, false);
			//Read from Database Table on machine
			string screenstate = MiddleMan.GetField(connection, "msctbl", "dtalin", keyval.ToUpper(), "dtanme");

			if (screenstate.Length > 0)
			{
				splitContainer1.SplitterDistance = (int)ZalriRix.StringUtilities.MBString.Str_Num_Val(ZalriRix.StringUtilities.MBString.Str_Nxt_Stx(ref screenstate, "|"));

				string columns = ZalriRix.StringUtilities.MBString.Str_Nxt_Stx(ref screenstate, "*");
				this.unassignedColumn1.SetListData(columns);

				// bool.ToString gives 'True' or 'False', so the value is lower-cased to match the
				// 'true' that InitDayViewOption compares against.
				string is1Day = ZalriRix.StringUtilities.MBString.Str_Nxt_Stx(ref screenstate, "|").ToLower();

				last1DayZoom = (int)ZalriRix.StringUtilities.MBString.Str_Num_Val(ZalriRix.StringUtilities.MBString.Str_Nxt_Stx(ref screenstate, "|"));
				last5DayZoom = (int)ZalriRix.StringUtilities.MBString.Str_Num_Val(ZalriRix.StringUtilities.MBString.Str_Nxt_Stx(ref screenstate, "|"));

				// Runs after both zoom values are read, because it puts the active view's zoom
				// into the trackbar, and the resulting ValueChanged applies that zoom through
				// SetZoom.
				InitDayViewOption(is1Day);

				bool placeHolder = false;
				if (bool.TryParse(ZalriRix.StringUtilities.MBString.Str_Nxt_Stx(ref screenstate, "|"), out placeHolder))
				{
					this.IsShowForDate = placeHolder;
				}
				else
				{
					this.IsShowForDate = true;
				}

				if (bool.TryParse(ZalriRix.StringUtilities.MBString.Str_Nxt_Stx(ref screenstate, "|"), out placeHolder))
				{
					this.IsShowAll = placeHolder;
				}
				else
				{
					this.IsShowAll = false;
				}

				if (bool.TryParse(ZalriRix.StringUtilities.MBString.Str_Nxt_Stx(ref screenstate, "|"), out placeHolder))
				{
					this.IsShowNewer = placeHolder;
				}
				else
				{
					this.IsShowNewer = false;
				}

				// An unparsable cutoff leaves CutoffDate as it was.
				string cutoffdate = ZalriRix.StringUtilities.MBString.Str_Nxt_Stx(ref screenstate, "|");
				if (ZalriRix.DateUtilities.MBDate.MbIsDate(cutoffdate))
				{
					this.CutoffDate = ZalriRix.DateUtilities.MBDate.Parse(cutoffdate);
				}

				string autoRefreshVal = GetNamedTokenValue(ref screenstate, PREFERENCES_TOKEN_AUTOREFRESH);
				bool tmpAutoRefresh = true;
				if (bool.TryParse(autoRefreshVal, out tmpAutoRefresh))
				{
					this.IsAutoRefreshEnabled = tmpAutoRefresh;
				}
				else
				{
					this.IsAutoRefreshEnabled = !Cloud.IsSageCloud();
				}

				string showOverbookingWarningsVal =
						GetNamedTokenValue(ref screenstate, PREFERENCES_TOKEN_SHOWOVERBOOKINGWARNING);

				bool showOverbookingWarnings = true;
				if (bool.TryParse(showOverbookingWarningsVal, out showOverbookingWarnings))
				{
					this.ShowOverbookingWarnings = showOverbookingWarnings;
				}
				else
				{
					this.ShowOverbookingWarnings = true;
				}

				string defaultDispatchDurationVal =
						GetNamedTokenValue(ref screenstate, PREFERENCES_TOKEN_DEFAULTDURATION);

				int defaultDispatchDuration = DEFAULT_DBOARD_DURATION;
				if (int.TryParse(defaultDispatchDurationVal, out defaultDispatchDuration))
				{
					this.DefaultDispatchDuration = defaultDispatchDuration;
				}
				else
				{
					this.DefaultDispatchDuration = DEFAULT_DBOARD_DURATION;
				}

				string tspVal = GetNamedTokenValue(ref screenstate, PREFERENCES_TOKEN_SHOWTRANSPARENT);
				bool showTransparent = true;
				if (bool.TryParse(tspVal, out showTransparent))
				{
					this.IsShowTransparent = showTransparent;
				}
				else
				{
					this.IsShowTransparent = true;
				}

				this.dispatchPage1.ShowTransparent = this.IsShowTransparent;

				// SetExpanderValues takes the string by ref and consumes its own part, leaving the
				// range fields for the code below.
				this.dispatchPage1.SetExpanderValues(ref screenstate);

				// The range defaults are set before the optional tail is read, so a string saved
				// without those three fields still gets 30 and 30 with the range filter off.
				this._daysPast = 30;
				this._daysFuture = 30;
				this.IsShowInRange = false;

				if (!string.IsNullOrEmpty(screenstate))
				{
					if (bool.TryParse(ZalriRix.StringUtilities.MBString.Str_Nxt_Stx(ref screenstate, "|"), out placeHolder))
					{
						this.IsShowInRange = placeHolder;
					}

					int placeHolder2 = 0;
					if (Int32.TryParse(ZalriRix.StringUtilities.MBString.Str_Nxt_Stx(ref screenstate, "|"), out placeHolder2))
					{
						this._daysPast = placeHolder2;
					}

					if (Int32.TryParse(ZalriRix.StringUtilities.MBString.Str_Nxt_Stx(ref screenstate, "|"), out placeHolder2))
					{
						this._daysFuture = placeHolder2;
					}

					// This header counts the range from today's date (CurDte); Read_Recs rebuilds
					// the header from the board date when the range filter is active.
					lblHeader.Text = "Unassigned from " + ZalriRix.DateUtilities.MBDate.AddDays(ZalriRix.DateUtilities.MBDate.CurDte(), this._daysPast * -1) + " to " + ZalriRix.DateUtilities.MBDate.AddDays(ZalriRix.DateUtilities.MBDate.CurDte(), this._daysFuture);
				}
			}
			else
			{
				InitDayViewOption("true");
			}

			this.isRestore = false;
		}

		/// <summary>
		/// Any value other than exactly 'true' selects the five-day view. The toolbar state is set
		/// before the trackbar, so SetZoom, run by the value change, stores the zoom under the
		/// right view.
		/// </summary>
		private void InitDayViewOption(string is1Day)
		{
			if (is1Day == "true")
			{
				this.mbToolBar1.UpdateCommandActiveState("btnOneDayView", new[] { "btnFiveDayView" });
				this.dispatchPage1.InitSingleDayView();
				this.trackBar1.Value = last1DayZoom;
			}
			else
			{
				this.mbToolBar1.UpdateCommandActiveState("btnFiveDayView", new[] { "btnOneDayView" });
				this.dispatchPage1.InitFiveDayView();
				this.trackBar1.Value = last5DayZoom;
			}
		}

		/// <summary>
		/// Reads the next field only if the remaining string starts with token (compared without
		/// regard to case) and is longer than it. Otherwise it returns empty and leaves the string
		/// untouched, so the next token check sees the same field. For example, with
		/// 'DefaultDuration=45|ShowTransparent=True|' and the duration token, it returns '45' and
		/// leaves 'ShowTransparent=True|'. Any exception is logged and an empty value returned.
		/// </summary>
		private string GetNamedTokenValue(ref string preferences, string token)
		{
			string value = string.Empty;

			try
			{
				if (!string.IsNullOrEmpty(preferences) && preferences.Length > token.Length && string.Compare(preferences.Substring(0, token.Length), token, true) == 0)
				{
					value = ZalriRix.StringUtilities.MBString.Str_Nxt_Stx(ref preferences, "|");
					value = value.Substring(token.Length, value.Length - token.Length);
				}
			}
			catch (Exception ex)
			{
				Sage.Diagnostics.Log.Exception(ex);
			}

			return value;
		}

		public void mnu_CoulmnSetup_Click(Object eventSender, EventArgs eventArgs)
		{
			using (ZalriRix.MasterBuilder.Forms.Common.ColumnSetup columnSetup = new ZalriRix.MasterBuilder.Forms.Common.ColumnSetup())
			{
				columnSetup.ShowDialog();
			}

			// Column Setup can change the technician columns, so the list is reloaded with refresh
			// requested.
			this.GetTechnicianList(true);
		}

		public void Mnu_Exit_Click(Object eventSender, EventArgs eventArgs)
		{
			Close();
		}

		public void Mnu_HelpAbout_Click(Object eventSender, EventArgs eventArgs)
		{
			using (HelpManager helpmanager = new HelpManager(HelpSystem.RalviZo, ZalriRix.MasterBuilder.AppInit.GateKeeper.GetProductEdition()))
			{
				helpmanager.ShowHelp(HelpContextID);
			}
		}

		public void mnu_Refresh_Click(Object eventSender, EventArgs eventArgs)
		{
			Read_Recs();
		}


		/// <summary>
		/// Double-clicking the date box opens the calendar through the normal date path, so the
		/// board reloads afterwards.
		/// </summary>
		private void Text1_DoubleClick(Object eventSender, EventArgs eventArgs)
		{
			DoDateSelection("Calendar");
		}


		/// <summary>
		/// Shows the calendar form with mode 1 and reads its choice from CmpCal; an empty value
		/// keeps the previous date. The text set here is replaced by DoDateSelection right after
		/// this returns.
		/// </summary>
		private void ShowCalendar()
		{
			FormManager.Frm_Shw_Frm(Calendar.DefInstance, 1);
			if (GlobalConstants.CmpCal.Length > 0)
			{
				this.workDate = GlobalConstants.CmpCal;
				this.txtDate.Text = ZalriRix.DateUtilities.MBDate.Parse(GlobalConstants.CmpCal).ToString("dddd, MMMM dd, yyyy");
			}
		}

		/// <summary>
		/// Keys map to the date commands: Left and Right move one day, Up and Down one week, PageUp
		/// (Prior) and PageDown (Next) one month. F5 reloads, F6 opens the date lookup, and Escape
		/// closes the form.
		/// </summary>
		private void DispatchBoard_KeyDown(object sender, KeyEventArgs e)
		{
			Keys intKeyCode;
			
			intKeyCode = e.KeyCode;
			switch (intKeyCode)
			{
				case Keys.Escape: // ESC
					Mnu_Exit_Click(null, null);
					break;

				case Keys.Down:
				{
					DoDateSelection("goNextWeek");
					e.Handled = true;
					break;
				}
				case Keys.Left:
				{
					DoDateSelection("btnPrevious");
					e.Handled = true;
					break;
				}
				case Keys.Next:
				{
					DoDateSelection("btnNextPage");
					e.Handled = true;
					break;
				}
				case Keys.Prior:
				{
					DoDateSelection("btnPreviousPage");
					e.Handled = true;
					break;
				}
				case Keys.Right:
				{
					DoDateSelection("btnNext");
					e.Handled = true;
					break;
				}
				case Keys.Up:
				{
					DoDateSelection("goPreviousWeek");
					e.Handled = true;
					break;
				}
				// Keys.Add and Keys.Subtract are the numeric keypad plus and minus; with Ctrl they
				// zoom, matching the Ctrl + and Ctrl - shown on the menu items. Without Ctrl the
				// key is left unhandled.
				case Keys.Add:
				{
					if (e.Control)
					{
						ZoomIn();
						e.Handled = true;
					}
					break;
				}
				case Keys.Subtract:
				{
					if (e.Control)
					{
						ZoomOut();
						e.Handled = true;
					}
					break;
				}
				case Keys.F5:
				{
					Read_Recs();
					e.Handled = true;
					break;
				}
				case Keys.F6:
				{
					DoDateSelection("btnLookup");
					e.Handled = true;
					break;
				}
			}
		}

		/// <summary>
		/// IsEditable and HasDeleteRights are read here, so the caller must set them before showing
		/// the form; view-only mode removes New Work Order from the File menu and from the toolbar.
		/// The first board load happens here through DoDateSelection with 'btnToday', after
		/// RestoreScreenState has finished, so the restored filters and view apply to it.
		/// </summary>
		private void DispatchBoard_Shown(object sender, EventArgs e)
		{
			NorveTor.SQL.Connection connection = DatabaseConnection.singleton.Database.CreateConnection();
			try
			{
				// Security Check on the Run Parameters
				if (IsEditable)
				{
					this.formBasicCaption = "11-3 Dispatch Board";
				}
				else
				{
					this.formBasicCaption = "11-3 Dispatch Board (view only mode)";

					mnu_File.DropDownItems.RemoveByKey("mnu_NewWorkOrder");
					mnu_File.DropDownItems.RemoveByKey("toolStripSeparator5");

					mbToolBar1.RemoveCommandButton("btnNew", true);
				}

				this.Text = FormManager.GetDynamicWindowTitle(this.formBasicCaption, this.Width, this.Font, this.ControlBox, this.MinimizeBox, this.MaximizeBox);

				dispatchPage1.SetMode(IsEditable);
				dispatchPage1._hasDeleteRights = this.HasDeleteRights;
				dispatchPage1.SetPreferences();
				dispatchPage1.SetEmailWarning(connection);

				//Refresh the dispatch priorities in the unassigned column
				unassignedColumn1.ResetLabels();

				//Initialize to todays date
				DoDateSelection("btnToday");
				if (this.IsShowForDate == true)
				{
					//Display todays date
					this.lblHeader.Text = CreateHeaderDisplayDate();
				}
				else if (this.IsShowAll == true)
				{
					//Display all work orders
					this.lblHeader.Text = "All Unassigned";
				}
				else if (this.IsShowNewer == true)
				{
					//Display all work orders since cutoff date
					this.lblHeader.Text = "Unassigned since " + ZalriRix.DateUtilities.MBDate.FormatDate(this.CutoffDate);
				}

				if (this.trackBar1.Value > 0)
				{
					dispatchPage1.Zoom(this.trackBar1.Value);
				}

				dispatchPage1.BoardShown();

				this.unassignedColumn1.Invalidate();

				NotifyUserOfDisabledAutoRefresh();

				SetZoomEnablement();
			}
			finally 
			{
				connection.Dispose();
			}
		}

		/// <summary>
		/// Parses the long date in txtDate and rebuilds it through CreateNewDateString behind the
		/// 'Unassigned for ' prefix.
		/// </summary>
		private string CreateHeaderDisplayDate()
		{
			string result;
			System.DateTime tmpDate;

			tmpDate = ZalriRix.DateUtilities.MBDate.Parse(txtDate.Text);
			result = "Unassigned for " + ZalriRix.DateUtilities.MBDate.CreateNewDateString(tmpDate.Year, tmpDate.Month, tmpDate.Day, false);

			return result;
		}

		/// <summary>
		/// Reloads the whole board in three passes: scheduled work orders for the board's date
		/// range, the unassigned list, and technician time off. One-day view uses '= #D#' and
		/// five-day view uses 'Between #D# And #D+4#', which covers five dates. An unparsable
		/// txtDate falls back to today. Each record becomes an array read from index 1 in select
		/// order, so adding or moving a selected field shifts every index used below.
		/// </summary>
		private void Read_Recs()
		{
			if (isRestore)
			{
				return;
			}

			using (NorveTor.SQL.Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
			{
			string flds;
			string qs = String.Empty;
			string strDte = String.Empty;
			string test;
			List<string> idList = new List<string>();
			List<string> deleteList = new List<string>();
			List<WorkOrder> woa = new List<WorkOrder>();
			System.DateTime tmpDate;

			#region get dispatched work orders
			if (ZalriRix.DateUtilities.MBDate.MbIsDate(txtDate.Text))
			{
				tmpDate = ZalriRix.DateUtilities.MBDate.Parse(txtDate.Text);
			}
			else
			{
				// the user can manually put in a date in the date field that is incorrect,
				// Have to handle that possibility.
				tmpDate = ZalriRix.DateUtilities.MBDate.Parse(ZalriRix.DateUtilities.MBDate.CurDte());
			}

			#region Build Query Strings
			//connect to the database and open the service table
			if (IsSingleDayView())
			{
				strDte = "= #" + ZalriRix.DateUtilities.MBDate.FormatDate(tmpDate) + "#";
			}
			else
			{
				strDte = "Between #" + ZalriRix.DateUtilities.MBDate.FormatDate(tmpDate) + "# And #";
				var endDte = tmpDate.AddDays(4d);
				strDte = strDte + ZalriRix.DateUtilities.MBDate.FormatDate(endDte) + "#";
			}

			flds = "srvsch.recnum,srvinv.ordnum,srvinv.srvgeo,srvinv.clnnum,srvinv.ctcnme,srvinv.addrs1,srvinv.addrs2," +
						 "srvinv.phnnum,srvinv.dscrpt,srvinv.ctynme,srvinv.crsstr,srvsch.linnum,srvsch.priort,srvsch.schstr," +
						 "srvsch.schfin,srvsch.tvltim,srvsch.empnum,srvinv.status,srvinv.invtyp,srvinv.shpnte," +
						 "srvinv.locnum,srvsch.schdte,srvsch.emlsnt,srvsch.emlvld,srvsch.emllst,srvinv.zipcde,srvinv.pchord,srvsch.vndnum,srvsch.emltyp";

			qs = "Select " + flds + " from srvinv,srvsch,srvinv left join srvsch on srvinv.recnum = srvsch.recnum where srvsch.schdte " + strDte + " and srvinv.status < 10 and srvinv.status <> 5";
			#endregion
			#endregion

			#region Query

			string[] flda = new string[30];
			RowData rs = connection.ReadData(qs, true, false);
	
			List<string> recs = rs.GetFieldData();
			foreach (string record in recs)
			{
				flda = ZalriRix.StringUtilities.MBString.ConvertToStringArray(record);

				// flda[2] is srvinv.ordnum. An empty order number is treated as a schedule entry
				// with no invoice record, as the prompt below tells the user.
				if (flda[2] != "")
				{
					// flda[14] and flda[15] are schstr and schfin. A non-empty finish earlier than
					// the start is reported, and that row is left off the board.
					if ((ZalriRix.DateUtilities.MBDate.Dte_Tim_Val(flda[15],false) < ZalriRix.DateUtilities.MBDate.Dte_Tim_Val(flda[14],true)) && (flda[15].Length > 0))
					{
						ZalriRix.Messaging.MBMessageBox.mbMsgBox("Unable to display record# " + flda[1] + ". Scheduled Finish time is earlier than the Scheduled Start time.\n\nThis problem needs to be corrected on the work order.");
					}
					else
					{
						woa.Add(new WorkOrder(flda, true, dispatchPage1.ShowType));

						// idList collects every order number placed on the board, so the
						// unassigned pass below can leave those orders out.
						if (!idList.Contains(flda[1]))	
							idList.Add(flda[1]);
					}
				}
				else
				{
					// The technician is named from empnum (flda[17]) with an 'E' prefix or, when
					// that is empty, from vndnum (flda[28]) with a 'V' prefix; the time-off pass
					// builds owner keys the same way, from rectyp plus a number.
					test = "Unable to display record# " + flda[1] + ". ";
					if (flda[17].Length > 0)
					{
						test += dispatchPage1.GetTechnicianName("E" + flda[17]);
					}
					else
					{
						test += dispatchPage1.GetTechnicianName("V" + flda[28]);  // technician number
					}

					test = test + " has been scheduled from " + flda[14] + " to " + flda[15] + " but the invoice record was not found. ";
					test += "This record should be removed from the schedule.\n\nDo you want to remove this record now?";
					if (ZalriRix.Messaging.MBMessageBox.mbMsgBox(test, ZalriRix.Messaging.MBMessageBox.mbMsgStyle.mbYesNo) == System.Windows.Forms.DialogResult.Yes)
					{
						// Confirmed entries are only collected here; they are deleted after the
						// page has its list, all in one transaction.
						deleteList.Add(flda[1]);
					}
				}
			}

			dispatchPage1.SetWorkOrders(woa);

			// Delete any marked records
			if (deleteList.Count > 0)
			{
				using (NorveTor.SQL.Connection cn = DatabaseConnection.singleton.Database.CreateConnection())
				{
					try
					{
						using (NorveTor.SQL.Transaction tran = cn.BeginTransaction())
						{
							foreach (string idn in deleteList)
							{
								// Each id is deleted from srvsch by recnum. On a SQL error the
								// Commit is skipped and the error logged, so the prompt can appear
								// again on the next load.
								ZalriRix.DataAccess.MiddleMan.DeleteRecord(tran, "srvsch", idn, "recnum");
							}
							tran.Commit();
						}
					}
					catch (NorveTor.SQL.Exceptions.SQLException ex)
					{
						Sage.Diagnostics.Log.Exception(ex);
					}
				}
			}

			List<WorkOrder> unassignedOrders = new List<WorkOrder>();

			//connect to the database and open the service table
			flds = "srvinv.recnum,srvinv.ordnum,srvinv.srvgeo,srvinv.clnnum,srvinv.ctcnme,srvinv.addrs1,srvinv.addrs2," +
						 "srvinv.phnnum,srvinv.dscrpt,srvinv.ctynme,srvinv.crsstr,srvinv.status,srvinv.invtyp,srvinv.shpnte,srvinv.locnum,srvinv.priort,srvinv.schdte," +
						 "srvsch.emlsnt,srvsch.emlvld,srvsch.emllst,srvinv.zipcde,srvinv.pchord,srvsch.emltyp,srvsch.schdte,srvinv.schtim";

			#region Build Query Strings
			// Unassigned rows are filtered by srvinv.schdte: the board's own date range in the
			// for-date mode; from CutoffDate to the board's last date in the newer mode; DaysPast
			// before to DaysFuture after the board date in the range mode; otherwise no date
			// limit.
			if (IsShowForDate)
			{
				qs = "Select " + flds + " from srvinv,srvsch,srvinv left join srvsch on srvinv.recnum = srvsch.recnum where srvinv.schdte " + strDte + " and ";
			}
			else if (IsShowNewer)
			{
				// Keeps only the end date of the clause; for 'Between #D1# And #D2#' this gives
				// '#D2#', and for '= #D#' it gives '#D#'.
				strDte = ParseLastDate(strDte);
				qs = "Select " + flds + " from srvinv,srvsch,srvinv left join srvsch on srvinv.recnum = srvsch.recnum where srvinv.schdte between #" + ZalriRix.DateUtilities.MBDate.FormatDate(this.CutoffDate) + "# and " + strDte + " and ";
			}
			else if (IsShowInRange)
			{
				System.DateTime dPast;
				dPast = ZalriRix.DateUtilities.MBDate.Parse(GetDate());
				// For example, board date D with DaysPast 30 and DaysFuture 14 gives D-30 to D+14,
				// and the header is changed to show the same range.
				string workDate = dPast.ToShortDateString();
				string datePast = ZalriRix.DateUtilities.MBDate.AddDays(workDate, this._daysPast * -1);
				string dateFuture = ZalriRix.DateUtilities.MBDate.AddDays(workDate, this._daysFuture);
				lblHeader.Text = "Unassigned from " + datePast + " to " + dateFuture;
				qs =
						"Select " + flds +
						" from srvinv,srvsch,srvinv left join srvsch on srvinv.recnum = srvsch.recnum where srvinv.schdte between #" +
						datePast + "# and #" + dateFuture + "# and ";
			}
			else
			{
				qs = "Select " + flds + " from srvinv,srvsch,srvinv left join srvsch on srvinv.recnum = srvsch.recnum where ";
			}

			// Status filter by the page's options: neither option keeps status 7 only; both keep
			// 6, 7 and 9; quotes alone keep 6 and 7; routes alone keep 7 and 9.
			if (dispatchPage1.IncludeQuote == false && dispatchPage1.IncludeRoute == false)
			{
				qs += " srvinv.status = 7";
			}
			else if (dispatchPage1.IncludeQuote && dispatchPage1.IncludeRoute)
			{
				qs += " srvinv.status > 5 and srvinv.status < 10 and srvinv.status <> 8";

			}
			else if (dispatchPage1.IncludeQuote)
			{
				qs += " srvinv.status > 5 and srvinv.status < 8";
			}
			else if (dispatchPage1.IncludeRoute)
			{
				qs += " srvinv.status > 6 and srvinv.status < 10 and srvinv.status <> 8";
			}

			#endregion
			#endregion

			// The count sizes the progress display before the rows are read; progress then
			// advances only for rows that pass the test below.
			int unassignedCount = MiddleMan.Dbs_Qry_Cnt(connection, qs);
			dispatchPage1.StartLoadingUnassigned(unassignedCount);
			int progressIndex = 0;
			bool isCanceled = false;

			#region Query
			flda = new string[26];
			RowData rsunassigned = DatabaseConnection.singleton.Database.ReadData(qs, true);
				
			List<string> recsUnassigned = rsunassigned.GetFieldData();
			foreach (string record in recsUnassigned)
			{
				flda = ZalriRix.StringUtilities.MBString.ConvertToStringArray(record);
				
				// flda[24] is srvsch.schdte. Only orders with no schedule date that are not
				// already on the board are listed, and adding each id to idList also drops
				// duplicate rows for the same order.
				if (string.IsNullOrEmpty(flda[24]) && !idList.Contains(flda[1]))
				{
					// UpdateProgress returning false means the user cancelled. The partial list is
					// then discarded, the page and the column keep their previous unassigned data,
					// and time off still loads.
					if (false == dispatchPage1.UpdateProgress(++progressIndex))
					{
						isCanceled = true;
						break;
					}

					unassignedOrders.Add(new WorkOrder(flda, false, dispatchPage1.ShowType));
					idList.Add(flda[1]);
				}
			}
			dispatchPage1.TurnOffProgress();

			if (false == isCanceled)
			{
				this.Cursor = Cursors.WaitCursor;
				dispatchPage1.SetUnassignedWorkOrders(unassignedOrders);
				unassignedColumn1.PopulateLists(dispatchPage1.GetUnassigned(), IsEditable);

				this.Cursor = Cursors.Default;
			}

			#endregion

			#region Get Technician Time Off List

			#region Build Query Strings
			//connect to the database and open the service table
			if (IsSingleDayView())
			{
				// Rebuilt here because the newer mode replaced strDte with its end date only.
				strDte = "= #" + ZalriRix.DateUtilities.MBDate.FormatDate(tmpDate) + "#";
			}
			else
			{
				strDte = "Between #" + ZalriRix.DateUtilities.MBDate.FormatDate(tmpDate) + "# And #";
				var endDte = tmpDate.AddDays(4d);
				strDte = strDte + ZalriRix.DateUtilities.MBDate.FormatDate(endDte) + "#";
			}

			List<WorkOrder> timeOff = new List<WorkOrder>();
			flds = "calnte.recnum,calnte.caltim,calnte.endtim,calnte.apttyp,calnte.empnum,calnte.caldte,calnte.rectyp";
			qs = "select " + flds + " from calnte where caldte " + strDte;
			#endregion
			#endregion

			#region Query

			flda = new string[8];
			RowData rsTechTimeOff = DatabaseConnection.singleton.Database.ReadData(qs, true);
					
			List<string> recTimeOff = rsTechTimeOff.GetFieldData();
			string ptype = String.Empty;
			foreach (string record in recTimeOff)
			{
				flda = ZalriRix.StringUtilities.MBString.ConvertToStringArray(record);
				// Time-off fields are recnum, caltim, endtim, apttyp, empnum, caldte, rectyp at
				// indexes 1 to 7. A zero apttyp is labelled Unknown; otherwise its description is
				// looked up in apttyp by recnum, one query per row.
				if (ZalriRix.StringUtilities.MBString.Str_Num_Val(flda[4]) == 0.0m)
				{
					ptype = "Unknown";
				}
				else
				{
					ptype = MiddleMan.GetField(connection, "apttyp", "dscrpt", flda[4], "recnum");
				}

				// An empty rectyp defaults to 'E', so the owner key becomes 'E' plus empnum, in
				// the same form the page uses for technicians.
				if (flda[7] == "")
				{
					flda[7] = "E";
				}

				//'Technican Time off is a special kind of workorder
				timeOff.Add(new WorkOrder(flda[1], flda[2], flda[3], ptype, flda[7] + flda[5], flda[6]));
			}
			dispatchPage1.SetTimeOff(timeOff);
			dispatchPage1.Invalidate();

			#endregion
			}
		}

		/// <summary>
		/// Finds 'and' without regard to case and skips it and the following space; with no 'and'
		/// it skips the first two characters, such as '= '. For example, 'Between #D1# And #D2#'
		/// returns '#D2#'.
		/// </summary>
		private string ParseLastDate(string scheduledDate)
		{
			int startPos = scheduledDate.ToLower().IndexOf("and");
			if (startPos == -1)
			{
				startPos = 2;
			}
			else
			{
				startPos += 4;
			}

			return scheduledDate.Substring(startPos);
		}

		/// <summary>
		/// Reset comes first so the column's mouse state is cleared even when the reload returns
		/// early.
		/// </summary>
		private void dispatchPage1_RefreshAll()
		{
			// Reset mouse down state even if grid doesn't refresh
			unassignedColumn1.ResetMouseDown();

			Read_Recs();
		}

		private void txtDate_MouseUp(object sender, MouseEventArgs e)
		{
			FormManager.Frm_Set_Fcs(dispatchPage1);
		}

		public void UpdateBoard()
		{
			// Using refresh so the the security settings will be applied
			dispatchPage1.FireTotalRefresh();
		}


		/// <summary>
		/// After the dialog closes, the header is rebuilt from the filter flags (show-all tested
		/// first here), then preferences and transparency are pushed to the page, the current zoom
		/// is reapplied and the page fully refreshed.
		/// </summary>
		private void menuPreferences_Click(object sender, EventArgs e)
		{
			using (DispatchPrefs prefs = new DispatchPrefs())
			{
				prefs.ShowDialog();
			}

			// Update the labels, the colors may have changed
			if (this.IsShowAll)
			{
				this.lblHeader.Text = "All Unassigned";
			}
			else if (this.IsShowForDate)
			{
				this.lblHeader.Text = CreateHeaderDisplayDate();
			}
			else if (this.IsShowNewer)
			{
				this.lblHeader.Text = "Unassigned since " + ZalriRix.DateUtilities.MBDate.FormatDate(this.CutoffDate);
			}
			else if (this.IsShowInRange)
			{
				this.lblHeader.Text = "Unassigned from " + ZalriRix.DateUtilities.MBDate.AddDays(ZalriRix.DateUtilities.MBDate.CurDte(), this._daysPast * -1) + " to " +
															ZalriRix.DateUtilities.MBDate.AddDays(ZalriRix.DateUtilities.MBDate.CurDte(), this._daysFuture);
			}


			dispatchPage1.SetPreferences();
			dispatchPage1.ShowTransparent = this.IsShowTransparent;
			SetZoom();
			dispatchPage1.FireTotalRefresh();
		}

		private void trackBar1_ValueChanged(object sender, EventArgs e)
		{
			SetZoom();
		}

		/// <summary>
		/// Records the step under the view that IsSingleDayView reports, then applies it to the
		/// page and updates the buttons and the label. It runs from trackbar ValueChanged and
		/// directly from OnViewChange and the preferences dialog.
		/// </summary>
		private void SetZoom()
		{
			// Store last zoom setting
			if (IsSingleDayView())
			{
				last1DayZoom = trackBar1.Value;
			}
			else
			{
				last5DayZoom = trackBar1.Value;
			}
			this.dispatchPage1.Zoom(trackBar1.Value);
			SetZoomEnablement();
			UpdateZoomLabel();
		}

		/// <summary>
		/// Zooming in lowers the trackbar value, clamped at its minimum. Assigning a changed value
		/// raises ValueChanged, which runs SetZoom; the calls after it keep the buttons and the
		/// label right when the value was already at its limit and no event fired.
		/// </summary>
		private void ZoomIn()
		{
			this.trackBar1.Value = Math.Max(this.trackBar1.Minimum, this.trackBar1.Value - 1);
			this.SetZoomEnablement();
			UpdateZoomLabel();
		}

		private void ZoomOut()
		{
			this.trackBar1.Value = Math.Min(this.trackBar1.Maximum, this.trackBar1.Value + 1);
			this.SetZoomEnablement();
			UpdateZoomLabel();
		}

		/// <summary>
		/// For example, step 0 gives '100%' and step 7 (the trackbar maximum) gives '  30%'; values
		/// under 100 get two leading spaces.
		/// </summary>
		private void UpdateZoomLabel()
		{
			// Each trackBar1 step lowers the zoom level by 10%
			int zoomLevel = 100;
			string zoomLevelStr = "100%";

			zoomLevel -= this.trackBar1.Value * 10;
			if (zoomLevel < 100)
			{
				zoomLevelStr = "  " + zoomLevel.ToString() + "%";
			}

			this.mbToolBar1.SetCommandLabelText("lblZoomLevel", zoomLevelStr);
		}

		/// <summary>
		/// Zoom in is possible above the trackbar minimum and zoom out below its maximum; the
		/// toolbar buttons and menu items follow the same two flags.
		/// </summary>
		private void SetZoomEnablement()
		{
			bool isCanZoomIn = trackBar1.Value > trackBar1.Minimum;
			bool isCanZoomOut = trackBar1.Value < trackBar1.Maximum;

			this.mbToolBar1.SetCommandButtonEnablement("btnZoomIn", isCanZoomIn);
			this.mbToolBar1.SetCommandButtonEnablement("btnZoomOut", isCanZoomOut);
			zoomInToolStripMenuItem.Enabled = isCanZoomIn;
			zoomOutToolStripMenuItem.Enabled = isCanZoomOut;
		}

		/// <summary>
		/// Only string data gets the Move effect; other data gets no effect set here.
		/// </summary>
		private void dispatchPage1_DragEnter(object sender, DragEventArgs e)
		{
			if (e.Data.GetDataPresent(DataFormats.StringFormat))
			{
				e.Effect = DragDropEffects.Move;
			}
		}

		private void dispatchPage1_DragLeave(object sender, EventArgs e)
		{
			dispatchPage1.DoDragLeave();
		}

		/// <summary>
		/// Shifts the screen point left by the splitter distance and up by the split container's
		/// top and the header height before converting it to client coordinates. For example, with
		/// splitter 180, top 51 and header 24, screen point (500, 300) is shifted to (320, 225)
		/// before PointToClient.
		/// </summary>
		private void dispatchPage1_DragOver(object sender, DragEventArgs e)
		{
			Point pHead = this.PointToClient(new Point(e.X - splitContainer1.SplitterDistance, e.Y - splitContainer1.Top - lblHeader.Height)); // x ,y 

			dispatchPage1.DoDragUpdate(pHead.X, pHead.Y);
		}

		private void dispatchPage1_DragDrop(object sender, DragEventArgs e)
		{
			Point pHead = this.PointToClient(new Point(e.X - splitContainer1.SplitterDistance, e.Y - splitContainer1.Top - lblHeader.Height));

			// The dragged text can hold several tab-separated parts, and only the part after the
			// last tab is passed on as the id. With no tab, LastIndexOf gives -1 and the whole
			// text is used.
			string workOrderID = e.Data.GetData(DataFormats.Text).ToString();
			string workOrderID_worker = workOrderID.Substring(workOrderID.LastIndexOf("\t") + 1);

			dispatchPage1.UnassignedDropped(workOrderID_worker, pHead);
		}

		private void singleDayToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			if (IsSingleDayView() == false)
			{
				OnViewChange(true);
			}
		}

		private void fiveDayToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			if (IsSingleDayView())
			{
				OnViewChange(false);
			}
		}

		/// <summary>
		/// The toolbar state is updated first because IsSingleDayView reads it and SetZoom stores
		/// the zoom for whichever view it reports. Assigning a different trackbar value runs
		/// SetZoom through ValueChanged; an equal value raises no event, so SetZoom is called
		/// directly to reapply zoom to the re-initialized page. The board then reloads for the new
		/// date range.
		/// </summary>
		private void OnViewChange(bool isOneDayView)
		{
			if (isOneDayView)
			{
				this.mbToolBar1.UpdateCommandActiveState("btnOneDayView", new[] { "btnFiveDayView" });
				// Switching from 5 -> 1
				dispatchPage1.InitSingleDayView();
				if (trackBar1.Value != last1DayZoom)
				{
					trackBar1.Value = last1DayZoom;
				}
				else
				{
					SetZoom();
				}
			}
			else
			{
				this.mbToolBar1.UpdateCommandActiveState("btnFiveDayView", new[] { "btnOneDayView" });
				// Switching from 1 -> 5
				dispatchPage1.InitFiveDayView();
				if (trackBar1.Value != last5DayZoom)
				{
					trackBar1.Value = last5DayZoom;
				}
				else
				{
					SetZoom();
				}
			}
			Read_Recs();
		}

		/// <summary>
		/// Writes the new priority into srvinv for the record number that Str_Nxt_Str extracts from
		/// the id (with 3 and '-'), then publishes an Unassigned-area update with no date.
		/// ShouldRefreshDispatchBoard applies no date test to that area, so other boards on the
		/// same database reload. Publishing follows the commit inside the try, so a SQL failure
		/// shows the error and publishes nothing.
		/// </summary>
		private void unassignedColumn1_OnResetPriority(WorkOrderEventArgs woea)
		{
			string strTmp = woea.ID;
			string strTmp2 = ZalriRix.StringUtilities.MBString.Str_Nxt_Str(3, ref strTmp, "-");
			RefreshMessage message;

			using (NorveTor.SQL.Connection cn = DatabaseConnection.singleton.Database.CreateConnection())
			{
				try
				{
					using (NorveTor.SQL.Transaction tran = cn.BeginTransaction())
					{
						ZalriRix.DataAccess.MiddleMan.IsUpdatedField(tran, "srvinv", "priort", woea.Priority, strTmp2, "recnum", false);
						tran.Commit();
					}


					message = new RefreshMessage(DatabaseConnection.singleton.Database.Name, woea.ID, string.Empty, DispatchBoardRefreshArea.Unassigned, NotificationCause.Updated);
					this._monitor.Update(message);
				}
				catch (NorveTor.SQL.Exceptions.SQLException ex)
				{
					Sage.Diagnostics.Log.Exception(ex);
					ZalriRix.MasterBuilder.UserMessages.MessageStrings.ShowSQLErrorMessage(ex.Message);
				}
			}
		}

		private void unassignedColumn1_OnDeleteWorkOrder(WorkOrderEventArgs woea)
		{
			this.dispatchPage1.DeleteUnassigned(woea.ID);
		}

		/// <summary>
		/// Uses the same id extraction as the priority reset, converted to a number, and opens the
		/// work order form's shared instance on that record.
		/// </summary>
		private void unassignedColumn1_OnGoToWorkOrder(WorkOrderEventArgs woea)
		{
			// Launch the work order form with the work order for editing

			string strTmp = woea.ID;
			decimal intTmp = ZalriRix.StringUtilities.MBString.Str_Num_Val(ZalriRix.StringUtilities.MBString.Str_Nxt_Str(3, ref strTmp, "-"));

			FormManager.Frm_Shw_Frm(Frm11_2.DefInstance, 0);
			Frm11_2.DefInstance.DisplayWorkOrder(intTmp);
		}

		private void unassignedColumn1_OnShowWorkOrderProps(WorkOrderEventArgs woea)
		{
			dispatchPage1.ShowUnassignedProps(woea.ID);
		}

		/// <summary>
		/// The email warning is worked out again after the dialog closes, on a connection opened
		/// for this purpose.
		/// </summary>
		private void emailSettingsToolStripMenuItem_Click(object sender, EventArgs e)
		{
			using (NorveTor.SQL.Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
			{
				string emailSettings = dispatchPage1.GetEmailSettings();
				string emailFields = dispatchPage1.GetEmailFieldList();

				using (EmailSetup emailSetup = new EmailSetup(emailSettings, emailFields))
				{
					emailSetup.ShowDialog(this);
				}

				emailFields = dispatchPage1.GetEmailFieldList();
				this.dispatchPage1.SetEmailWarning(connection);
			}
		}

		private void allDispatchesToolStripMenuItem_Click(object sender, EventArgs e)
		{
			// The Tag names the security option for this action; when FormActionRestrictedSecurity
			// reports it as restricted, nothing is sent. Items without a Tag are not checked.
			if (((ToolStripMenuItem)sender).Tag != null && FormManager.FormActionRestrictedSecurity(((ToolStripMenuItem)sender).Tag.ToString()))
			{
				return;
			}

			dispatchPage1.EmailAllTechs();
		}

		private void fisrtDispatchOfTheDayToolStripMenuItem_Click(object sender, EventArgs e)
		{
			if (((ToolStripMenuItem)sender).Tag != null && FormManager.FormActionRestrictedSecurity(((ToolStripMenuItem)sender).Tag.ToString()))
			{
				return;
			}

			dispatchPage1.EmailFirstOfTheDay();
		}

		/// <summary>
		/// Names not listed are ignored. New goes through the menu item's click, so both paths
		/// share one handler, and the view cases do nothing when the requested view is already
		/// active.
		/// </summary>
		private void OnCommandButtonClick(object eventSender, EventArgs eventArgs)
		{
			string commandID = ((ToolStripButton)eventSender).Name;
			switch (commandID)
			{
				case "btnOneDayView":
					{
						if (this.IsSingleDayView() == false)
						{
							this.OnViewChange(true);
						}
						break;
					}
				case "btnFiveDayView":
					{
						if (this.IsSingleDayView() == true)
						{
							this.OnViewChange(false);
						}
						break;
					}
				case "btnZoomOut":
					{
						this.ZoomOut();
						break;
					}
				case "btnZoomIn":
					{
						this.ZoomIn();
						break;
					}
				case "btnNew":
					{
						this.mnu_NewWorkOrder.PerformClick();
						break;
					}
				case "btnRefreshGrid":
					{
						this.Read_Recs();
						break;
					}
			}
		}

		private void NotifyUserOfDisconnectedAutoRefresh()
		{
			// Skipped in the cloud-hosted case, where auto refresh starts off.
			if (Cloud.IsSageCloud())
			{
				return;
			}

			if (!this._subscriber.IsConnected)
			{
				ZalriRix.Messaging.MBMessageBox.mbMsgBox("Real-time dispatch board updates are not active because " + ZalriRix.MasterBuilder.AppInit.GateKeeper.FullProdName + " cannot connect to the automatic real-time update service. This can be due to a network connection issue, or the " + ZalriRix.MasterBuilder.AppInit.GateKeeper.FullProdName + " SQL Hosting Framework service might be unavailable.\n\nRestarting your " + ZalriRix.MasterBuilder.AppInit.GateKeeper.FullProdName + " session might restore the connection. Otherwise, please contact your system administrator for assistance.\n\nWhile the real-time update service is unavailable, you can manually refresh the dispatch board using the refresh button.");
			}
		}

		/// <summary>
		/// Called from Shown. Answering Yes turns auto refresh on, which is saved on close, and
		/// reloads at once, since messages that arrived while it was off were not queued.
		/// </summary>
		private void NotifyUserOfDisabledAutoRefresh()
		{
			if (Cloud.IsSageCloud())
			{
				return;
			}

			if (!this.IsAutoRefreshEnabled)
			{
				if (ZalriRix.Messaging.MBMessageBox.mbMsgBox("Real-time dispatch board updates are currently disabled. Unless you enable real-time dispatch board updates, you will not see changes from other users of the dispatch board for this company until you manually refresh your dispatch board.\n\nDo you want to enable real-time dispatch board updates now?", ZalriRix.Messaging.MBMessageBox.mbMsgStyle.mbYesNo) == DialogResult.Yes)
				{
					this.IsAutoRefreshEnabled = true;
					Read_Recs();
				}
			}
		}

		/// <summary>
		/// Reloads the page's priority colors on the caller's connection, then copies them into the
		/// unassigned column so both match.
		/// </summary>
		internal void UpdateDispatchPriorityColors(NorveTor.SQL.Connection connection)
		{
			this.dispatchPage1.PopulatePriorityColors(connection);
			this.unassignedColumn1.UpdateColors(this.dispatchPage1.GetPriorityColors());
		}

		private void mnu_NewWorkOrder_Click(object sender, EventArgs e)
		{
			FormManager.Frm_Shw_Frm(Frm11_2.DefInstance, 0);
			Frm11_2.DefInstance.CreateNew();
		}

		private void zoomInToolStripMenuItem_Click(object sender, EventArgs e)
		{
			ZoomIn();
		}

		private void zoomOutToolStripMenuItem_Click(object sender, EventArgs e)
		{
			ZoomOut();
		}

		/// <summary>
		/// The toolbar's active one-day button is the only record of the current view;
		/// SaveScreenState saves it, and every query range and zoom slot follows it.
		/// </summary>
		private bool IsSingleDayView()
		{
			return this.mbToolBar1.IsCommandButtonActive("btnOneDayView");
		}

		private void DispatchBoard_Resize(object sender, EventArgs e)
		{
			// The title is rebuilt from the base caption on each resize, so it fits the new width.
			this.Text = FormManager.GetDynamicWindowTitle(this.formBasicCaption, this.Width, this.Font, this.ControlBox, this.MinimizeBox, this.MaximizeBox);
		}


		/// <summary>
		/// Attaches the F7 security handler to every drop-down that directly holds a tagged leaf
		/// item, recursing into submenus. A drop-down with several tagged items gets the handler
		/// once.
		/// </summary>
		private void AddMenuItemHandlers(ToolStripMenuItem menuItem)
		{
			for (int index = 0; index < menuItem.DropDownItems.Count; index++)
			{
				if (!(menuItem.DropDownItems[index] is ToolStripSeparator) && menuItem.DropDownItems[index] is ToolStripMenuItem)
				{
					if (((ToolStripDropDownItem)(menuItem.DropDownItems[index])).DropDownItems.Count > 0)
					{
						AddMenuItemHandlers((ToolStripMenuItem)(menuItem.DropDownItems[index]));
					}
					else if (menuItem.DropDownItems[index].Tag != null)
					{
						//On final Sub Items not on 2nd level of sub menus
						menuItem.DropDown.KeyDown -= this.DropDownItem_KeyDown;
						menuItem.DropDown.KeyDown += this.DropDownItem_KeyDown;
					}
				}
			}
		}

		/// <summary>
		/// Mirrors AddMenuItemHandlers. Removing a handler that is not attached has no effect, so a
		/// drop-down with several tagged items can be unhooked more than once without error.
		/// </summary>
		private void RemoveMenuItemHandlers(ToolStripMenuItem menuItem)
		{
			for (int index = 0; index < menuItem.DropDownItems.Count; ++index)
			{
				if (!(menuItem.DropDownItems[index] is ToolStripSeparator) && (menuItem.DropDownItems[index] is ToolStripMenuItem))
				{
					if (((ToolStripDropDownItem)(menuItem.DropDownItems[index])).DropDownItems.Count > 0)
					{
						RemoveMenuItemHandlers((ToolStripMenuItem)(menuItem.DropDownItems[index]));
					}
					else if (menuItem.DropDownItems[index].Tag != null)
					{
						// On final Sub Items not on 2nd level of sub menus
						menuItem.DropDown.KeyDown -= DropDownItem_KeyDown;
					}
				}
			}
		}

		/// <summary>
		/// Only F7 acts. The sender is the drop-down that AddMenuItemHandlers hooked; its security
		/// options are set, and the indicators are refreshed when security display is on.
		/// </summary>
		private void DropDownItem_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode != System.Windows.Forms.Keys.F7)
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

		private void Mnu_ViewSecurity_Click(object eventSender, EventArgs eventArgs)
		{
			// CheckOnClick has already toggled Checked when this runs, so Checked gives the new
			// state.
			if (Mnu_ViewSecurity.Checked == true)
			{
				this.IsShowingSecurity = true;
				FormManager.SetSecurityIndicators(this, this.MainMenu1);
			}
			else
			{
				this.IsShowingSecurity = false;
				FormManager.ClearSecurityIndicators(this, this.MainMenu1);
			}
		}
	#endregion
	#endregion
	}
}
