/*
 * Shows up to six job tasks for the job and optional phase range stored as this panel's dashboard
 * default, and lets the user drill into any row. Populate fills the row labels through LoadTasks
 * and GetJobTasks, then CreateZones registers one drill zone per filled row with the shared
 * DashboardDrillZoneManager, keyed by the panel GUID. When the query's result asks for it, a zone
 * with tab index 7 is also added for the title-bar link. _currentZone is the state shared by mouse
 * moves, Tab navigation, painting and drill-down: hit-testing or tab-index lookup sets it, Paint
 * highlights it, and Click or Return runs it.
 */
using System;
using System.Globalization;
using System.Drawing;
using System.Windows.Forms;

using NorveTor.SQL;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.MasterBuilder.AppInit;
using ZalriRix.DataAccess;
using ZalriRix.MasterBuilder.Forms.Main;
using ZalriRix.HelpViewer;
using ZalriRix.MasterBuilder;
using ZalriRix.StringUtilities;
using ZalriRix.ReportManager;

namespace ZalriRix.MasterBuilder.CodePort.Controls.DashboardPanels.Jobs
{
	public class JobTasksTomorrow : DashboardPanel, ZalriRix.MasterBuilder.UIManagement.IDashboard
	{

		#region Controls

		private System.ComponentModel.IContainer components;
		private DoubleBufferPanel JobTasksTomorrowPanel;
		public System.Windows.Forms.Label lblDayHead;
		public System.Windows.Forms.Label lblPhaseHead;
		private DashboardLabel _lblDay_6;
		private DashboardLabel _lblPhase_6;
		private DashboardLabel _lblTaskName_6;
		private DashboardLabel _lblTaskName_5;
		private DashboardLabel _lblTaskName_4;
		private DashboardLabel _lblTaskName_3;
		private DashboardLabel _lblTaskName_2;
		private DashboardLabel _lblTaskName_1;
		private DashboardLabel _lblDay_5;
		private DashboardLabel _lblPhase_5;
		private DashboardLabel _lblDay_4;
		private DashboardLabel _lblPhase_4;
		private DashboardLabel _lblDay_3;
		private DashboardLabel _lblPhase_3;
		private DashboardLabel _lblDay_2;
		private DashboardLabel _lblPhase_2;
		private DashboardLabel _lblDay_1;
		private DashboardLabel _lblPhase_1;
		public System.Windows.Forms.Label lblNoJobsFound;

		/// <summary>
		/// Slot 0 of each label array stays null; rows use slots 1 to 6, so a row's index equals
		/// its drill zone tab index.
		/// </summary>
		public DashboardLabel[] lblTaskName = new DashboardLabel[7];
		public DashboardLabel[] lblPhase = new DashboardLabel[7];
		public DashboardLabel[] lblDay = new DashboardLabel[7];

		#endregion

		public event TabPanelCurrentPanelMisMatchEventHandler TabPanelCurrentPanelMisMatchEvent;
		private DashboardPanelZone _currentZone;
		/// <summary>
		/// Set by CreateZones to the highest row index that received a zone; SetToLastDrillZone
		/// looks up this index.
		/// </summary>
		private int _lastZoneTabIndex;
		private string _criteria = string.Empty;
		/// <summary>
		/// Built in GetJobTasks from the job number and phase range; it becomes the ID of the tab
		/// index 7 zone.
		/// </summary>
		private string _AllTaskQuery = string.Empty;
		/// <summary>
		/// Padding in pixels around each row's drill zone, scaled for DPI; a factor of 1.5 gives 6.
		/// </summary>
		private int _buffer = (int)(4 * ZalriRix.MasterBuilder.GlobalConstants.dpiFactor);
		public bool ShowEditState { get; set; }
		public bool ShowHelpState { get; set; }
		private string _panelGUID = string.Empty;

		public JobTasksTomorrow()
		{
			// The label arrays are filled from the designer fields, so this call must run first
			// while those fields are still null.
			InitializeComponent();

			InitializelblDay();
			InitializelblPhase();
			InitializelblTaskName();
		}

		public eDashboardPanelType DashboardPanelType
		{
			get
			{
				return PanelType;
			}
		}

		public string PanelGUID
		{
			get
			{
				return _panelGUID;
			}
			set
			{
				// The base class keeps its own copy of the GUID, so both copies are set together.
				BasePanelGUID = value;
				_panelGUID = value;
			}
		}

		public void MakeFirstSelection()
		{
			// Opens the defaults editor, exactly as a click on the edit button does.
			this.JobTasksTomorrow_PanelEditClicked(this);
		}

		public void StopQuery()
		{
		}

		public void Populate(Connection connection)
		{
			// LoadTasks must run before CreateZones, because zones read each row's label text and
			// Tag.
			LoadTasks(connection);
			CreateZones();
			JobTasksTomorrowPanel.Invalidate();
		}

		public void SetToFirstDrillZone()
		{
			// With no filled rows the lookup returns null, and PositionCursorToZone then leaves
			// the cursor where it is.
			_currentZone = DashboardDrillZoneManager.DefInstance.GetZoneByTabIndex(PanelGUID, 1);
			Invalidate(true);
			this.PositionCursorToZone();
		}

		public void SetToLastDrillZone()
		{
			_currentZone = DashboardDrillZoneManager.DefInstance.GetZoneByTabIndex(PanelGUID, _lastZoneTabIndex);

			Invalidate(true);
			PositionCursorToZone();
		}

		public void ReturnKeyPressed()
		{
			DrillDown();
		}

		public void CleanUp()
		{
			_currentZone = null;
			Invalidate(true);
		}

		public void CleanForPrinting()
		{
			// The current flags are saved here for ResetForPrinting to restore, so the two calls
			// must be paired; a second call before a reset would save false.
			ShowEditState = ShowEdit;
			ShowEdit = false;
			ShowHelpState = ShowHelp;
			ShowHelp = false;
			IsPrinting = true;
			Invalidate(true);
		}

		public void ResetForPrinting()
		{
			ShowEdit = ShowEditState;
			ShowHelp = ShowHelpState;
			IsPrinting = false;
			Invalidate(true);
		}

		/// <summary>
		/// Zones are found by consecutive tab index, so Tab stops when index plus one has no zone.
		/// For example, with rows 1 to 3 and current zone 3, index 4 returns null, the panel is
		/// cleaned up and NextPanel is returned. Shift+Tab with no current zone hands focus back at
		/// once.
		/// </summary>
		public eDashboardPanelTabResult TabPressed(bool isShiftTab)
		{
			if (isShiftTab == false)
			{
				if (_currentZone == null)
				{
					_currentZone = DashboardDrillZoneManager.DefInstance.GetZoneByTabIndex(PanelGUID, 1);

					if (_currentZone != null)
					{
						JobTasksTomorrowPanel.Invalidate();
						PositionCursorToZone();
						return eDashboardPanelTabResult.OK;
					}
					else
					{
						CleanUp();
						return eDashboardPanelTabResult.NextPanel;
					}
				}
				else
				{
					_currentZone = DashboardDrillZoneManager.DefInstance.GetZoneByTabIndex(PanelGUID, _currentZone.TabIndex + 1);

					if (_currentZone != null)
					{
						JobTasksTomorrowPanel.Invalidate();
						PositionCursorToZone();
						return eDashboardPanelTabResult.OK;
					}
					else
					{
						CleanUp();
						return eDashboardPanelTabResult.NextPanel;
					}
				}
			}
			else
			{
				if (_currentZone == null)
				{
					return eDashboardPanelTabResult.PreviousPanel;
				}

				_currentZone = DashboardDrillZoneManager.DefInstance.GetZoneByTabIndex(PanelGUID, _currentZone.TabIndex - 1);

				if (_currentZone != null)
				{
					JobTasksTomorrowPanel.Invalidate();
					PositionCursorToZone();
					return eDashboardPanelTabResult.OK;
				}
				else
				{
					CleanUp();
					return eDashboardPanelTabResult.PreviousPanel;
				}
			}
		}

		public void ClearData()
		{
			ClearTasks();
		}

		private void CreateZones()
		{
			// Old zones for this GUID are removed first, so repeated Populate calls do not pile up
			// duplicates.
			DashboardDrillZoneManager.DefInstance.RemoveDrillZones(_panelGUID);

			for (int i = 1; i <= 6; i++)
			{
				// Rows whose day text is empty, such as those blanked by ClearTasks, get no zone.
				if (lblDay[i].Text.Length > 0)
				{
					AddZone(i);
					_lastZoneTabIndex = i;
				}
			}

			if (ShowOtherLink)
			{
				//create zone for 'All Tasks' link
				DashboardPanelZone myZone = new DashboardPanelZone();
				// This zone has zero size. The link handler finds it by tab index 7 rather than by
				// its position.
				myZone.TabIndex = 7;
				myZone.ID = _AllTaskQuery;
				myZone.DashboardType = eDashboardPanelType.JobTasksTomorrow;
				myZone.DashboardDrillType = eDashboardDrillType.JobTasksTomorrow;
				myZone.PanelGUID = _panelGUID;
				myZone.Left = 0;
				myZone.Top = 0;
				myZone.Width = 0;
				myZone.Height = 0;

				DashboardDrillZoneManager.DefInstance.DashboardZones.Add(myZone); // add 'All Tasks' zone to zone collection
			}
		}

		/// <summary>
		/// Builds one rectangle spanning from the task name to the right edge of the day label,
		/// padded by _buffer. With the designer layout and a buffer of 4, row 1 gives Left 3, Top
		/// 37, Width 327 - 7 + 95 + 8 = 423 and Height 13 + 8 = 21. The row's Tag must already be
		/// set by GetJobTasks.
		/// </summary>
		private void AddZone(int zoneIndex)
		{
			// create single zone around all elements for given job task.
			DashboardPanelZone myZone = new DashboardPanelZone();
			myZone.TabIndex = zoneIndex;
			myZone.ID = lblTaskName[zoneIndex].Tag.ToString();
			myZone.DashboardType = DashboardPanelType;
			myZone.PanelGUID = _panelGUID;
			myZone.DashboardDrillType = eDashboardDrillType.JobTasksTomorrow;

			myZone.Left = lblTaskName[zoneIndex].Left - _buffer;
			myZone.Top = lblTaskName[zoneIndex].Top - _buffer;
			myZone.Width = lblDay[zoneIndex].Left - lblTaskName[zoneIndex].Left + lblDay[zoneIndex].Width + _buffer * 2;
			myZone.Height = lblDay[zoneIndex].Height + _buffer * 2;

			DashboardDrillZoneManager.DefInstance.DashboardZones.Add(myZone);
		}

		private void HighlightZone(DashboardPanelZone mouseZone, Graphics gfx)
		{
			// A null zone means the mouse is outside every row, so only the cursor is reset and
			// nothing is drawn.
			if (mouseZone == null)
			{
				this.Cursor = Cursors.Default;
				return;
			}

			this.Cursor = base.DrillCursor;

			// Begin TabPanelCurrentPanelMisMatch code
			DashboardPanelManager.DefInstance.SetCurrentPanel(_panelGUID, false);
			if (DashboardPanelManager.DefInstance.IsTabPanelCurrentPanelMisMatch())
			{
				// transitioning to another panel
				TabPanelCurrentPanelMisMatchEvent(DashboardPanelManager.DefInstance.TabToken);	// fire tabPanelCurrentPanelMisMatchEvent to set the tabbing panel as the current panel
			}
			// End TabPanelCurrentPanelMisMatch code
			
			DashboardDrillZoneManager.DefInstance.HighlightDashboardDrillZone(mouseZone, gfx);
		}

		private void DrillDown()
		{
			if (_currentZone != null)
			{
				// The drill-down runs synchronously, so the Cancel button is visible only for its
				// duration.
				MyDashboard.DefInstance.ShowCancel();		// display Cancel button at top of dashboard
				DashboardDrillZoneManager.DefInstance.RunZoneDrillDown(_currentZone);
				MyDashboard.DefInstance.HideCancel();		// hide Cancel button at top of dashboard
			}
		}

		private void PositionCursorToZone()
		{
			if (_currentZone != null)
			{
				// These differences are the whole non-client height and width of the form. Adding
				// them, together with each nested Left or Top, turns the zone's top-left corner
				// into screen coordinates for the cursor.
				int TitleBarHeight = ParentForm.Height - ParentForm.ClientRectangle.Height;
				int BorderWidth = ParentForm.Width - ParentForm.ClientRectangle.Width;

				Cursor.Position = new Point(
					ParentForm.Left + this.Left + BorderWidth + JobTasksTomorrowPanel.Left + _currentZone.Left,
					ParentForm.Top + this.Top + TitleBarHeight + JobTasksTomorrowPanel.Top + _currentZone.Top);
			}
		}

		private void JobTasksTomorrow_MouseLeave(object sender, System.EventArgs e)
		{
			CleanUp();
		}

		private void JobTasksTomorrow_PanelEditClicked(object sender)
		{
			// The default is read before and after the modal defaults form, and the panel reloads
			// only when the stored value changed. An unchanged empty value instead shows "No job
			// selected".
			using (NorveTor.SQL.Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
			{
				string pdGUID = DashboardPanelManager.DefInstance.GetDashboardDefault(connection, PanelGUID);
				DashboardGenericDefaults.DefInstance.DashboardDefaultGUID = PanelGUID;
				DashboardGenericDefaults.DefInstance.DashboardPanelType = DashboardPanelType;

				FormManager.Frm_Shw_Frm(DashboardGenericDefaults.DefInstance, 1);

				string GUID = DashboardPanelManager.DefInstance.GetDashboardDefault(connection, PanelGUID);
				if (pdGUID != GUID)
				{
					ClearTasks();
					Populate(connection);
				}
				else
				{
					if (GUID.Length == 0)
					{
						lblNoJobsFound.Text = "No job selected";
						lblNoJobsFound.BringToFront();
						lblNoJobsFound.Visible = true;
					}
				}
			}
		}

		private void JobTasksTomorrow_TitleMouseDown(object sender, MouseEventArgs e)
		{
			this.OnMouseDownPanelTitle(sender, new PanelTitleMouseDownEventArgs(e.X, e.Y, PanelGUID));
		}

		private void JobTasksTomorrowPanel_Paint(object sender, PaintEventArgs e)
		{
			// The panel is cleared to white before the highlight is drawn; the labels are child
			// controls and paint themselves.
			e.Graphics.Clear(Color.White);
			HighlightZone(_currentZone, e.Graphics);
		}

		private void JobTasksTomorrowPanel_MouseLeave(object sender, System.EventArgs e)
		{
			CleanUp();
		}

		private void JobTasksTomorrowPanel_Leave(object sender, System.EventArgs e)
		{
			CleanUp();
		}

		private void JobTasksTomorrowPanel_Click(object sender, System.EventArgs e)
		{
			this.DrillDown();
		}

		private void JobTasksTomorrowPanel_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// The zone under the mouse is looked up on every move, or null outside all rows, and
			// the repaint updates the highlight.
			_currentZone = DashboardDrillZoneManager.DefInstance.GetMouseZone(_panelGUID, e.X, e.Y);
			JobTasksTomorrowPanel.Invalidate();
		}

		private void JobTasksTomorrow_Leave(object sender, System.EventArgs e)
		{
			CleanUp();
		}

		private void JobTasksTomorrow_PanelOtherLinkClicked(object sender)
		{
			// This zone exists only when CreateZones ran with ShowOtherLink set.
			DashboardPanelZone myZone = DashboardDrillZoneManager.DefInstance.GetZoneByTabIndex(_panelGUID, 7); // get 'all tasks' zone
			MyDashboard.DefInstance.ShowCancel(); // display Cancel button at top of dashboard
			DashboardDrillZoneManager.DefInstance.RunZoneDrillDown(myZone);
			MyDashboard.DefInstance.HideCancel(); // hide Cancel button at top of dashboard
		}

		private void JobTasksTomorrow_PanelHelpClicked(object sender)
		{
			using (HelpManager hm = new HelpManager(HelpSystem.RalviZo, GateKeeper.GetProductEdition()))
			{
				// The help system is disposed as soon as the topic has been shown.
				hm.ShowHelp(2638); // find and show help file
			}
		}

		#region ScheduleTaskData

		/// <summary>
		/// Only slots 1 to 6 are cleared, matching the label arrays.
		/// </summary>
		private void ClearTasks()
		{
			for (int i = 1; i < 7; i++)
			{
				lblTaskName[i].Text = "";
				lblPhase[i].Text = "";
				lblDay[i].Text = "";
			}
		}

		private void LoadTasks(Connection connection)
		{
			// The wait cursor covers the database query and is reset at the end of the method.
			System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;

			eDashboardPanelDefaultType defaultType = eDashboardPanelDefaultType.Unknown;
			string defaultCriteria = string.Empty;
			string defaultName = string.Empty;

			string panelDefault = DashboardPanelManager.DefInstance.GetDashboardDefault(connection, PanelGUID);

			if (panelDefault.Length > 0)
			{
				// The stored default is a tab-separated string of type, criteria and name. Each
				// call takes the next field from panelDefault, which is passed by reference. An
				// empty default leaves the type Unknown and the criteria empty.
				defaultType = (eDashboardPanelDefaultType)MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref panelDefault, "\t"));
				defaultCriteria = MBString.Str_Nxt_Stx(ref panelDefault, "\t");
				defaultName = MBString.Str_Nxt_Stx(ref panelDefault, "\t");
			}
			GetJobTasks(connection, defaultType, defaultCriteria, defaultName);
			System.Windows.Forms.Cursor.Current = Cursors.Default;
		}

		private void GetJobTasks(Connection connection, eDashboardPanelDefaultType defaultType, string defaultCriteria, string defaultName)
		{
			const int nmaxlines = 7;
			string[] taskName = new string[nmaxlines];
			decimal[] taskRecNum = new decimal[nmaxlines];
			decimal[] taskJobNum = new decimal[nmaxlines];
			string[] taskPhase = new string[nmaxlines];
			int[] taskDay = new int[nmaxlines];
			int[] taskDays = new int[nmaxlines];

			// Every slot is preset to empty or zero, so slots the query does not fill read as "no
			// task".
			for (int i = 0; i < taskName.Length; i++) taskName[i] = "";
			for (int i = 0; i < taskRecNum.Length; i++) taskRecNum[i] = (decimal)0.0;
			for (int i = 0; i < taskJobNum.Length; i++) taskJobNum[i] = (decimal)0.0;
			for (int i = 0; i < taskPhase.Length; i++) taskPhase[i] = string.Empty;
			for (int i = 0; i < taskDay.Length; i++) taskDay[i] = 0;
			for (int i = 0; i < taskDays.Length; i++) taskDays[i] = 0;


			// The criteria fields are separated by '¥'. The first field is skipped, the second
			// holds the phase range and the third holds the job number.
			MBString.Str_Nxt_Stx(ref defaultCriteria, '¥'.ToString());
			string myPhase = MBString.Str_Nxt_Stx(ref defaultCriteria, '¥'.ToString());

			string phaseClause = string.Empty;
			string phase1 = string.Empty;
			string phase2 = string.Empty;

			if (myPhase.Length > 0) // get job and phase criteria
			{
				phase1 = MBString.Str_Nxt_Stx(ref myPhase, ",");
				phase2 = MBString.Str_Nxt_Stx(ref myPhase, ",");
				// Invariant formatting keeps the numbers culture-neutral in the SQL text; a range
				// of "3,5" gives "schlin.phsnum Between 3 And 5".
				phaseClause = "schlin.phsnum Between " + MBString.Str_Num_Val(phase1).ToString(CultureInfo.InvariantCulture) + " And " + MBString.Str_Num_Val(phase2).ToString(CultureInfo.InvariantCulture);
			}

			string theJobNum = MBString.Str_Nxt_Stx(ref defaultCriteria, '¥'.ToString());
			decimal JobNumeric = MBString.Str_Num_Val(theJobNum);
			// With job "1024" and phases 3 and 5 this is "1024", CHR165, "3,5", CHR165. With no
			// phase range the middle part is just ",".
			_AllTaskQuery = theJobNum + GlobalValues.CHR165 + phase1 + "," + phase2 + GlobalValues.CHR165; // RecordSet.Filter of the Complete unfiltered record set

			// The header shows the job number and the job name looked up in actrec, then any phase
			// range. A non-empty default name replaces the whole header.
			lblNoJobsFound.Text = "Job " + theJobNum + " " + MiddleMan.GetField(connection, "actrec", "jobnme", theJobNum, "recnum");
			if (phaseClause.Length > 0)
			{
				lblNoJobsFound.Text += " Phase " + phase1;
				if (phase2 != phase1)
				{
					lblNoJobsFound.Text += " to " + phase2;
				}
			}

			if (defaultName.Length > 0)
			{
				lblNoJobsFound.Text = defaultName;
			}

			lblNoJobsFound.Visible = true;
			// The query fills the arrays through ref parameters. Its return value turns on the
			// link to all tasks.
			bool shownAll = ScheduleTaskData.TaskQuerying(connection, false, JobNumeric, phaseClause, ref taskRecNum, ref taskName, ref taskJobNum, ref taskPhase, ref taskDay, ref taskDays);

			// Slot 0 is skipped to keep the row index aligned with the label arrays. Only rows
			// with a task name are written, so other rows keep their previous text.
			for (int i = 1; i < taskName.Length; i++)
			{
				if (taskName[i].Length > 0)
				{
					lblTaskName[i].Text = taskName[i];
					string sTaskRecNum = string.Empty;
					if (taskJobNum[i] > 0)
					{
						sTaskRecNum = taskJobNum[i].ToString();
					}
					// The Tag becomes the drill zone ID: the job number, CHR165, the task's job
					// number (or empty when it is not positive), CHR165, then the record number.
					lblTaskName[i].Tag = JobNumeric.ToString() + GlobalValues.CHR165 + sTaskRecNum + GlobalValues.CHR165 + taskRecNum[i].ToString();
					lblPhase[i].Text = taskPhase[i];
					// Day values of 2 and 5 display as "2 of 5".
					lblDay[i].Text = taskDay[i] + " of " + taskDays[i];
				}
			}
			// An empty first row is treated as "no tasks", and the header message is prefixed to
			// say so.
			if (lblTaskName[1].Text != "")
			{
				lblPhaseHead.Visible = true;
				lblDayHead.Visible = true;
			}
			else
			{
				lblNoJobsFound.BringToFront();
				lblNoJobsFound.Text = "No tasks found for " + lblNoJobsFound.Text;
				lblNoJobsFound.Visible = true;
			}

			if (shownAll)
			{
				ShowOtherLink = true;
				Invalidate(true);
			}
		}
		#endregion
		#region Label collections and designer code
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// The container owns the panel and every label created with it in InitializeComponent,
			// so disposing it releases them all.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
	
		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.JobTasksTomorrowPanel = new DoubleBufferPanel(this.components);
			this.lblDayHead = new System.Windows.Forms.Label();
			this.lblPhaseHead = new System.Windows.Forms.Label();
			this._lblDay_6 = new ZalriRix.MasterBuilder.CodePort.Controls.DashboardPanels.DashboardLabel(this.components);
			this._lblPhase_6 = new ZalriRix.MasterBuilder.CodePort.Controls.DashboardPanels.DashboardLabel(this.components);
			this._lblTaskName_6 = new ZalriRix.MasterBuilder.CodePort.Controls.DashboardPanels.DashboardLabel(this.components);
			this._lblTaskName_5 = new ZalriRix.MasterBuilder.CodePort.Controls.DashboardPanels.DashboardLabel(this.components);
			this._lblTaskName_4 = new ZalriRix.MasterBuilder.CodePort.Controls.DashboardPanels.DashboardLabel(this.components);
			this._lblTaskName_3 = new ZalriRix.MasterBuilder.CodePort.Controls.DashboardPanels.DashboardLabel(this.components);
			this._lblTaskName_2 = new ZalriRix.MasterBuilder.CodePort.Controls.DashboardPanels.DashboardLabel(this.components);
			this._lblTaskName_1 = new ZalriRix.MasterBuilder.CodePort.Controls.DashboardPanels.DashboardLabel(this.components);
			this._lblDay_5 = new ZalriRix.MasterBuilder.CodePort.Controls.DashboardPanels.DashboardLabel(this.components);
			this._lblPhase_5 = new ZalriRix.MasterBuilder.CodePort.Controls.DashboardPanels.DashboardLabel(this.components);
			this._lblDay_4 = new ZalriRix.MasterBuilder.CodePort.Controls.DashboardPanels.DashboardLabel(this.components);
			this._lblPhase_4 = new ZalriRix.MasterBuilder.CodePort.Controls.DashboardPanels.DashboardLabel(this.components);
			this._lblDay_3 = new ZalriRix.MasterBuilder.CodePort.Controls.DashboardPanels.DashboardLabel(this.components);
			this._lblPhase_3 = new ZalriRix.MasterBuilder.CodePort.Controls.DashboardPanels.DashboardLabel(this.components);
			this._lblDay_2 = new ZalriRix.MasterBuilder.CodePort.Controls.DashboardPanels.DashboardLabel(this.components);
			this._lblPhase_2 = new ZalriRix.MasterBuilder.CodePort.Controls.DashboardPanels.DashboardLabel(this.components);
			this._lblDay_1 = new ZalriRix.MasterBuilder.CodePort.Controls.DashboardPanels.DashboardLabel(this.components);
			this._lblPhase_1 = new ZalriRix.MasterBuilder.CodePort.Controls.DashboardPanels.DashboardLabel(this.components);
			this.lblNoJobsFound = new System.Windows.Forms.Label();
			this.JobTasksTomorrowPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// JobTasksTomorrowPanel
			// 
			this.JobTasksTomorrowPanel.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right);
			this.JobTasksTomorrowPanel.Controls.Add(this.lblDayHead);
			this.JobTasksTomorrowPanel.Controls.Add(this.lblPhaseHead);
			this.JobTasksTomorrowPanel.Controls.Add(this._lblDay_6);
			this.JobTasksTomorrowPanel.Controls.Add(this._lblPhase_6);
			this.JobTasksTomorrowPanel.Controls.Add(this._lblTaskName_6);
			this.JobTasksTomorrowPanel.Controls.Add(this._lblTaskName_5);
			this.JobTasksTomorrowPanel.Controls.Add(this._lblTaskName_4);
			this.JobTasksTomorrowPanel.Controls.Add(this._lblTaskName_3);
			this.JobTasksTomorrowPanel.Controls.Add(this._lblTaskName_2);
			this.JobTasksTomorrowPanel.Controls.Add(this._lblTaskName_1);
			this.JobTasksTomorrowPanel.Controls.Add(this._lblDay_5);
			this.JobTasksTomorrowPanel.Controls.Add(this._lblPhase_5);
			this.JobTasksTomorrowPanel.Controls.Add(this._lblDay_4);
			this.JobTasksTomorrowPanel.Controls.Add(this._lblPhase_4);
			this.JobTasksTomorrowPanel.Controls.Add(this._lblDay_3);
			this.JobTasksTomorrowPanel.Controls.Add(this._lblPhase_3);
			this.JobTasksTomorrowPanel.Controls.Add(this._lblDay_2);
			this.JobTasksTomorrowPanel.Controls.Add(this._lblPhase_2);
			this.JobTasksTomorrowPanel.Controls.Add(this._lblDay_1);
			this.JobTasksTomorrowPanel.Controls.Add(this._lblPhase_1);
			this.JobTasksTomorrowPanel.Controls.Add(this.lblNoJobsFound);
			this.JobTasksTomorrowPanel.Location = new System.Drawing.Point(3, 26);
			this.JobTasksTomorrowPanel.Margin = new System.Windows.Forms.Padding(3, 3, 3, 0);
			this.JobTasksTomorrowPanel.Name = "JobTasksTomorrowPanel";
			this.JobTasksTomorrowPanel.Size = new System.Drawing.Size(427, 162);
			this.JobTasksTomorrowPanel.TabIndex = 6;
			this.JobTasksTomorrowPanel.Click += new System.EventHandler(this.JobTasksTomorrowPanel_Click);
			this.JobTasksTomorrowPanel.Paint += new System.Windows.Forms.PaintEventHandler(this.JobTasksTomorrowPanel_Paint);
			this.JobTasksTomorrowPanel.Leave += new System.EventHandler(this.JobTasksTomorrowPanel_Leave);
			this.JobTasksTomorrowPanel.MouseLeave += new System.EventHandler(this.JobTasksTomorrowPanel_MouseLeave);
			this.JobTasksTomorrowPanel.MouseMove += new System.Windows.Forms.MouseEventHandler(this.JobTasksTomorrowPanel_MouseMove);
			// 
			// lblDayHead
			// 
			this.lblDayHead.BackColor = System.Drawing.Color.White;
			this.lblDayHead.Cursor = System.Windows.Forms.Cursors.Default;
			this.lblDayHead.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.lblDayHead.ForeColor = System.Drawing.Color.Black;
			this.lblDayHead.Location = new System.Drawing.Point(337, 23);
			this.lblDayHead.Name = "lblDayHead";
			this.lblDayHead.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.lblDayHead.Size = new System.Drawing.Size(87, 13);
			this.lblDayHead.TabIndex = 187;
			this.lblDayHead.Text = "Day";
			this.lblDayHead.TextAlign = System.Drawing.ContentAlignment.TopRight;
			this.lblDayHead.Visible = false;
			// 
			// lblPhaseHead
			// 
			this.lblPhaseHead.BackColor = System.Drawing.Color.White;
			this.lblPhaseHead.Cursor = System.Windows.Forms.Cursors.Default;
			this.lblPhaseHead.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.lblPhaseHead.ForeColor = System.Drawing.Color.Black;
			this.lblPhaseHead.Location = new System.Drawing.Point(232, 23);
			this.lblPhaseHead.Name = "lblPhaseHead";
			this.lblPhaseHead.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.lblPhaseHead.Size = new System.Drawing.Size(87, 13);
			this.lblPhaseHead.TabIndex = 186;
			this.lblPhaseHead.Text = "Phase";
			this.lblPhaseHead.Visible = false;
			// 
			// _lblDay_6
			// 
			this._lblDay_6.BackColor = System.Drawing.Color.White;
			this._lblDay_6.Cursor = System.Windows.Forms.Cursors.Default;
			this._lblDay_6.Enabled = false;
			this._lblDay_6.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
			this._lblDay_6.ForeColor = System.Drawing.Color.Black;
			this._lblDay_6.Location = new System.Drawing.Point(327, 141);
			this._lblDay_6.Name = "_lblDay_6";
			this._lblDay_6.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._lblDay_6.Size = new System.Drawing.Size(95, 13);
			this._lblDay_6.TabIndex = 185;
			this._lblDay_6.Text = "Day6";
			this._lblDay_6.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// _lblPhase_6
			// 
			this._lblPhase_6.BackColor = System.Drawing.Color.White;
			this._lblPhase_6.Cursor = System.Windows.Forms.Cursors.Default;
			this._lblPhase_6.Enabled = false;
			this._lblPhase_6.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this._lblPhase_6.ForeColor = System.Drawing.Color.Black;
			this._lblPhase_6.Location = new System.Drawing.Point(232, 141);
			this._lblPhase_6.Name = "_lblPhase_6";
			this._lblPhase_6.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._lblPhase_6.Size = new System.Drawing.Size(90, 13);
			this._lblPhase_6.TabIndex = 184;
			this._lblPhase_6.Text = "Phase6";
			// 
			// _lblTaskName_6
			// 
			this._lblTaskName_6.BackColor = System.Drawing.Color.White;
			this._lblTaskName_6.Cursor = System.Windows.Forms.Cursors.Default;
			this._lblTaskName_6.Enabled = false;
			this._lblTaskName_6.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this._lblTaskName_6.ForeColor = System.Drawing.Color.Black;
			this._lblTaskName_6.Location = new System.Drawing.Point(7, 141);
			this._lblTaskName_6.Name = "_lblTaskName_6";
			this._lblTaskName_6.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._lblTaskName_6.Size = new System.Drawing.Size(200, 13);
			this._lblTaskName_6.TabIndex = 183;
			this._lblTaskName_6.Text = "Task6";
			this._lblTaskName_6.UseMnemonic = false;
			// 
			// _lblTaskName_5
			// 
			this._lblTaskName_5.BackColor = System.Drawing.Color.White;
			this._lblTaskName_5.Cursor = System.Windows.Forms.Cursors.Default;
			this._lblTaskName_5.Enabled = false;
			this._lblTaskName_5.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this._lblTaskName_5.ForeColor = System.Drawing.Color.Black;
			this._lblTaskName_5.Location = new System.Drawing.Point(7, 121);
			this._lblTaskName_5.Name = "_lblTaskName_5";
			this._lblTaskName_5.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._lblTaskName_5.Size = new System.Drawing.Size(200, 13);
			this._lblTaskName_5.TabIndex = 166;
			this._lblTaskName_5.Text = "Task5";
			this._lblTaskName_5.UseMnemonic = false;
			// 
			// _lblTaskName_4
			// 
			this._lblTaskName_4.BackColor = System.Drawing.Color.White;
			this._lblTaskName_4.Cursor = System.Windows.Forms.Cursors.Default;
			this._lblTaskName_4.Enabled = false;
			this._lblTaskName_4.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this._lblTaskName_4.ForeColor = System.Drawing.Color.Black;
			this._lblTaskName_4.Location = new System.Drawing.Point(7, 101);
			this._lblTaskName_4.Name = "_lblTaskName_4";
			this._lblTaskName_4.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._lblTaskName_4.Size = new System.Drawing.Size(200, 13);
			this._lblTaskName_4.TabIndex = 167;
			this._lblTaskName_4.Text = "Task4";
			this._lblTaskName_4.UseMnemonic = false;
			// 
			// _lblTaskName_3
			// 
			this._lblTaskName_3.BackColor = System.Drawing.Color.White;
			this._lblTaskName_3.Cursor = System.Windows.Forms.Cursors.Default;
			this._lblTaskName_3.Enabled = false;
			this._lblTaskName_3.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this._lblTaskName_3.ForeColor = System.Drawing.Color.Black;
			this._lblTaskName_3.Location = new System.Drawing.Point(7, 81);
			this._lblTaskName_3.Name = "_lblTaskName_3";
			this._lblTaskName_3.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._lblTaskName_3.Size = new System.Drawing.Size(200, 13);
			this._lblTaskName_3.TabIndex = 168;
			this._lblTaskName_3.Text = "Task3";
			this._lblTaskName_3.UseMnemonic = false;
			// 
			// _lblTaskName_2
			// 
			this._lblTaskName_2.BackColor = System.Drawing.Color.White;
			this._lblTaskName_2.Cursor = System.Windows.Forms.Cursors.Default;
			this._lblTaskName_2.Enabled = false;
			this._lblTaskName_2.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this._lblTaskName_2.ForeColor = System.Drawing.Color.Black;
			this._lblTaskName_2.Location = new System.Drawing.Point(7, 61);
			this._lblTaskName_2.Name = "_lblTaskName_2";
			this._lblTaskName_2.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._lblTaskName_2.Size = new System.Drawing.Size(200, 13);
			this._lblTaskName_2.TabIndex = 169;
			this._lblTaskName_2.Text = "Task2";
			this._lblTaskName_2.UseMnemonic = false;
			// 
			// _lblTaskName_1
			// 
			this._lblTaskName_1.BackColor = System.Drawing.Color.White;
			this._lblTaskName_1.Cursor = System.Windows.Forms.Cursors.Default;
			this._lblTaskName_1.Enabled = false;
			this._lblTaskName_1.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this._lblTaskName_1.ForeColor = System.Drawing.Color.Black;
			this._lblTaskName_1.Location = new System.Drawing.Point(7, 41);
			this._lblTaskName_1.Name = "_lblTaskName_1";
			this._lblTaskName_1.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._lblTaskName_1.Size = new System.Drawing.Size(200, 13);
			this._lblTaskName_1.TabIndex = 170;
			this._lblTaskName_1.Text = "Task1";
			this._lblTaskName_1.UseMnemonic = false;
			// 
			// _lblDay_5
			// 
			this._lblDay_5.BackColor = System.Drawing.Color.White;
			this._lblDay_5.Cursor = System.Windows.Forms.Cursors.Default;
			this._lblDay_5.Enabled = false;
			this._lblDay_5.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
			this._lblDay_5.ForeColor = System.Drawing.Color.Black;
			this._lblDay_5.Location = new System.Drawing.Point(327, 121);
			this._lblDay_5.Name = "_lblDay_5";
			this._lblDay_5.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._lblDay_5.Size = new System.Drawing.Size(95, 13);
			this._lblDay_5.TabIndex = 175;
			this._lblDay_5.Text = "Day5";
			this._lblDay_5.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// _lblPhase_5
			// 
			this._lblPhase_5.BackColor = System.Drawing.Color.White;
			this._lblPhase_5.Cursor = System.Windows.Forms.Cursors.Default;
			this._lblPhase_5.Enabled = false;
			this._lblPhase_5.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this._lblPhase_5.ForeColor = System.Drawing.Color.Black;
			this._lblPhase_5.Location = new System.Drawing.Point(232, 121);
			this._lblPhase_5.Name = "_lblPhase_5";
			this._lblPhase_5.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._lblPhase_5.Size = new System.Drawing.Size(90, 13);
			this._lblPhase_5.TabIndex = 161;
			this._lblPhase_5.Text = "Phase5";
			// 
			// _lblDay_4
			// 
			this._lblDay_4.BackColor = System.Drawing.Color.White;
			this._lblDay_4.Cursor = System.Windows.Forms.Cursors.Default;
			this._lblDay_4.Enabled = false;
			this._lblDay_4.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
			this._lblDay_4.ForeColor = System.Drawing.Color.Black;
			this._lblDay_4.Location = new System.Drawing.Point(327, 101);
			this._lblDay_4.Name = "_lblDay_4";
			this._lblDay_4.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._lblDay_4.Size = new System.Drawing.Size(95, 13);
			this._lblDay_4.TabIndex = 174;
			this._lblDay_4.Text = "Day4";
			this._lblDay_4.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// _lblPhase_4
			// 
			this._lblPhase_4.BackColor = System.Drawing.Color.White;
			this._lblPhase_4.Cursor = System.Windows.Forms.Cursors.Default;
			this._lblPhase_4.Enabled = false;
			this._lblPhase_4.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this._lblPhase_4.ForeColor = System.Drawing.Color.Black;
			this._lblPhase_4.Location = new System.Drawing.Point(232, 101);
			this._lblPhase_4.Name = "_lblPhase_4";
			this._lblPhase_4.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._lblPhase_4.Size = new System.Drawing.Size(90, 13);
			this._lblPhase_4.TabIndex = 162;
			this._lblPhase_4.Text = "Phase4";
			// 
			// _lblDay_3
			// 
			this._lblDay_3.BackColor = System.Drawing.Color.White;
			this._lblDay_3.Cursor = System.Windows.Forms.Cursors.Default;
			this._lblDay_3.Enabled = false;
			this._lblDay_3.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
			this._lblDay_3.ForeColor = System.Drawing.Color.Black;
			this._lblDay_3.Location = new System.Drawing.Point(327, 81);
			this._lblDay_3.Name = "_lblDay_3";
			this._lblDay_3.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._lblDay_3.Size = new System.Drawing.Size(95, 13);
			this._lblDay_3.TabIndex = 173;
			this._lblDay_3.Text = "Day3";
			this._lblDay_3.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// _lblPhase_3
			// 
			this._lblPhase_3.BackColor = System.Drawing.Color.White;
			this._lblPhase_3.Cursor = System.Windows.Forms.Cursors.Default;
			this._lblPhase_3.Enabled = false;
			this._lblPhase_3.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this._lblPhase_3.ForeColor = System.Drawing.Color.Black;
			this._lblPhase_3.Location = new System.Drawing.Point(232, 81);
			this._lblPhase_3.Name = "_lblPhase_3";
			this._lblPhase_3.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._lblPhase_3.Size = new System.Drawing.Size(90, 13);
			this._lblPhase_3.TabIndex = 163;
			this._lblPhase_3.Text = "Phase3";
			// 
			// _lblDay_2
			// 
			this._lblDay_2.BackColor = System.Drawing.Color.White;
			this._lblDay_2.Cursor = System.Windows.Forms.Cursors.Default;
			this._lblDay_2.Enabled = false;
			this._lblDay_2.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
			this._lblDay_2.ForeColor = System.Drawing.Color.Black;
			this._lblDay_2.Location = new System.Drawing.Point(327, 61);
			this._lblDay_2.Name = "_lblDay_2";
			this._lblDay_2.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._lblDay_2.Size = new System.Drawing.Size(95, 13);
			this._lblDay_2.TabIndex = 172;
			this._lblDay_2.Text = "Day2";
			this._lblDay_2.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// _lblPhase_2
			// 
			this._lblPhase_2.BackColor = System.Drawing.Color.White;
			this._lblPhase_2.Cursor = System.Windows.Forms.Cursors.Default;
			this._lblPhase_2.Enabled = false;
			this._lblPhase_2.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this._lblPhase_2.ForeColor = System.Drawing.Color.Black;
			this._lblPhase_2.Location = new System.Drawing.Point(232, 61);
			this._lblPhase_2.Name = "_lblPhase_2";
			this._lblPhase_2.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._lblPhase_2.Size = new System.Drawing.Size(90, 13);
			this._lblPhase_2.TabIndex = 164;
			this._lblPhase_2.Text = "Phase2";
			// 
			// _lblDay_1
			// 
			this._lblDay_1.BackColor = System.Drawing.Color.White;
			this._lblDay_1.Cursor = System.Windows.Forms.Cursors.Default;
			this._lblDay_1.Enabled = false;
			this._lblDay_1.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
			this._lblDay_1.ForeColor = System.Drawing.Color.Black;
			this._lblDay_1.Location = new System.Drawing.Point(327, 41);
			this._lblDay_1.Name = "_lblDay_1";
			this._lblDay_1.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._lblDay_1.Size = new System.Drawing.Size(95, 13);
			this._lblDay_1.TabIndex = 171;
			this._lblDay_1.Text = "Day1";
			this._lblDay_1.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// _lblPhase_1
			// 
			this._lblPhase_1.BackColor = System.Drawing.Color.White;
			this._lblPhase_1.Cursor = System.Windows.Forms.Cursors.Default;
			this._lblPhase_1.Enabled = false;
			this._lblPhase_1.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this._lblPhase_1.ForeColor = System.Drawing.Color.Black;
			this._lblPhase_1.Location = new System.Drawing.Point(232, 41);
			this._lblPhase_1.Name = "_lblPhase_1";
			this._lblPhase_1.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._lblPhase_1.Size = new System.Drawing.Size(90, 13);
			this._lblPhase_1.TabIndex = 165;
			this._lblPhase_1.Text = "Phase1";
			// 
			// lblNoJobsFound
			// 
			this.lblNoJobsFound.BackColor = System.Drawing.Color.White;
			this.lblNoJobsFound.Cursor = System.Windows.Forms.Cursors.Default;
			this.lblNoJobsFound.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
			this.lblNoJobsFound.ForeColor = System.Drawing.Color.Black;
			this.lblNoJobsFound.Location = new System.Drawing.Point(7, 8);
			this.lblNoJobsFound.Name = "lblNoJobsFound";
			this.lblNoJobsFound.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.lblNoJobsFound.Size = new System.Drawing.Size(417, 15);
			this.lblNoJobsFound.TabIndex = 195;
			this.lblNoJobsFound.Tag = "ND";
			this.lblNoJobsFound.Text = "No jobs found ";
			this.lblNoJobsFound.Visible = false;
			// 
			// JobTasksTomorrow
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.JobTasksTomorrowPanel);
			this.Name = "JobTasksTomorrow";
			this.OtherLinkText = "Show All in Report";
			this.PanelType = ZalriRix.MasterBuilder.UIManagement.eDashboardPanelType.JobTasksTomorrow;
			this.ShowEdit = true;
			this.ShowHelp = true;
			this.Size = new System.Drawing.Size(433, 189);
			this.TitleText = "Tomorrow\'s Job Tasks";
			this.PanelEditClicked += new ZalriRix.MasterBuilder.CodePort.Controls.DashboardPanelEditClickEventHandler(this.JobTasksTomorrow_PanelEditClicked);
			this.PanelOtherLinkClicked += new ZalriRix.MasterBuilder.CodePort.Controls.DashboardPanelOtherLinkClickEventHandler(this.JobTasksTomorrow_PanelOtherLinkClicked);
			this.PanelHelpClicked += new ZalriRix.MasterBuilder.CodePort.Controls.DashboardPanelHelpClickEventHandler(this.JobTasksTomorrow_PanelHelpClicked);
			this.TitleMouseDown += new ZalriRix.MasterBuilder.CodePort.Controls.DashboardPanelTitleMouseDownEventHandler(this.JobTasksTomorrow_TitleMouseDown);
			this.Leave += new System.EventHandler(this.JobTasksTomorrow_Leave);
			this.MouseLeave += new System.EventHandler(this.JobTasksTomorrow_MouseLeave);
			this.Controls.SetChildIndex(this.JobTasksTomorrowPanel, 0);
			this.JobTasksTomorrowPanel.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary> Initialize the local Dashboard lblDay collection.</summary>
		private void InitializelblDay()
		{
	        // Slot i receives the row i label, so the loops over indices 1 to 6 can address rows
	        // by number.
	        this.lblDay[1] = this._lblDay_1;
	        this.lblDay[2] = this._lblDay_2;
	        this.lblDay[3] = this._lblDay_3;
	        this.lblDay[4] = this._lblDay_4;
	        this.lblDay[5] = this._lblDay_5;
	        this.lblDay[6] = this._lblDay_6;
		}
		/// <summary> Initialize the local Dashboard lblPhase collection.</summary>
		private void InitializelblPhase()
		{
			// Same slot-to-row mapping as lblDay, for the phase column.
			lblPhase[1] = _lblPhase_1;
			lblPhase[2] = _lblPhase_2;
			lblPhase[3] = _lblPhase_3;
			lblPhase[4] = _lblPhase_4;
			lblPhase[5] = _lblPhase_5;
			lblPhase[6] = _lblPhase_6;
		}
		/// <summary> Initialize the local Dashboard lblTaskName collection.</summary>
		private void InitializelblTaskName() 
		{
			// Same slot-to-row mapping as lblDay, for the task name column that AddZone reads for
			// each zone's ID and position.
			lblTaskName[1] = _lblTaskName_1;
			lblTaskName[2] = _lblTaskName_2;
			lblTaskName[3] = _lblTaskName_3;
			lblTaskName[4] = _lblTaskName_4;
			lblTaskName[5] = _lblTaskName_5;
			lblTaskName[6] = _lblTaskName_6;
		}
		#endregion
	}
}
