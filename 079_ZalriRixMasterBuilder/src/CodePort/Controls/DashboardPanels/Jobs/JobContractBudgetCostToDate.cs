/*
 * Displays up to six jobs with their contract, budget and cost-to-date totals, read from the
 * database according to the saved dashboard default for this panel. Each filled row is registered
 * as a drill zone in the shared DashboardDrillZoneManager, keyed by PanelGUID. Mouse movement,
 * Tab, Shift-Tab and the first/last calls all set _currentZone, which the paint handler
 * highlights; a click or Return drills into it. Populate fills the labels first and only then
 * builds zones from their text, so PanelGUID must be set before Populate runs.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.StringUtilities;
using ZalriRix.HelpViewer;
using ZalriRix.MasterBuilder.AppInit;
using ZalriRix.MasterBuilder.Forms.Main;
using ZalriRix.DataAccess;
using ZalriRix.MasterBuilder.BusinessObjects;
using NorveTor.SQL;

namespace ZalriRix.MasterBuilder.CodePort.Controls.DashboardPanels.Jobs
{
	public partial class JobContractBudgetCostToDate : DashboardPanel, IDashboard
	{
		/// <summary>
		/// The zone that is highlighted and targeted by drill-down; null means no zone is selected,
		/// and CleanUp resets it to null.
		/// </summary>
		private DashboardPanelZone _currentZone;
		/// <summary>
		/// The highest row index given a zone by CreateZones, used by SetToLastDrillZone.
		/// </summary>
		private int _lastZoneTabIndex;
		/// <summary>
		/// Padding around each zone, scaled by the DPI factor; at a factor of 1 it is 4 pixels.
		/// </summary>
		private int _buffer = (int)(4 * GlobalConstants.dpiFactor);
		private string _panelGUID = string.Empty;

		public event TabPanelCurrentPanelMisMatchEventHandler TabPanelCurrentPanelMisMatchEvent;

		public bool ShowEditState { get; set; }

		public bool ShowHelpState { get; set; }

		/// <summary>
		/// InitializeComponent has to run first, because the Initialize methods copy its labels
		/// into the arrays at slots 1 to 6; slot 0 of every array stays null.
		/// </summary>
		public JobContractBudgetCostToDate()
		{
			InitializeComponent();
			InitializelblCost();
			InitializelblContract();
			InitializelblBudget();
			InitializelblJobName();
		}

		public eDashboardPanelType DashboardPanelType
		{
			get { return this.PanelType; }
		}

		/// <summary>
		/// Writes the value to both the base panel and the local field; zones are registered and
		/// looked up under this key.
		/// </summary>
		public string PanelGUID
		{
			get { return _panelGUID; }
			set
			{
				this.BasePanelGUID = value;
				_panelGUID = value;
			}
		}

		/// <summary>
		/// The first selection opens the defaults editor, just as the title bar edit button does.
		/// </summary>
		public void MakeFirstSelection()
		{
			JobBudgetCostToDate_PanelEditClicked(this);
		}

		public void StopQuery()
		{
		}

		/// <summary>
		/// LoadJobs must come before CreateZones, which decides which rows get zones from the cost
		/// label text that LoadJobs writes. Populate does not clear the labels itself, so the edit
		/// handler calls ClearJobs before it.
		/// </summary>
		public void Populate(RENBEREN.SQL.Connection connection)
		{
			LoadJobs(connection);
			CreateZones();
			JobsBudgetCostTodatePanel.Invalidate();
		}

		/// <summary>
		/// Asks for tab index 1; if no zones exist the result is null, and PositionCursorToZone
		/// then does nothing.
		/// </summary>
		public void SetToFirstDrillZone()
		{
			_currentZone = DashboardDrillZoneManager.DefInstance.GetZoneByTabIndex(PanelGUID, 1);
			Invalidate(true);
			PositionCursorToZone();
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
		/// Forward Tab starts at zone 1 when none is selected, and otherwise asks for TabIndex + 1.
		/// When no zone comes back, the selection is cleared and focus passes to the next panel.
		/// For example, with zones 1 to 3 and zone 3 current, Tab asks for 4 and returns NextPanel.
		/// Shift-Tab with no zone goes straight to the previous panel.
		/// </summary>
		public eDashboardPanelTabResult TabPressed(bool isShiftTab)
		{
			if (!isShiftTab)
			{
				if (_currentZone == null)
				{
					_currentZone = DashboardDrillZoneManager.DefInstance.GetZoneByTabIndex(PanelGUID, 1);
					if (_currentZone != null)
					{
						JobsBudgetCostTodatePanel.Invalidate();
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
						JobsBudgetCostTodatePanel.Invalidate();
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
				else
				{
					_currentZone = DashboardDrillZoneManager.DefInstance.GetZoneByTabIndex(PanelGUID, _currentZone.TabIndex - 1);
					if (_currentZone != null)
					{
						JobsBudgetCostTodatePanel.Invalidate();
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
		}

		public void ClearData()
		{
			ClearJobs();
		}

		/// <summary>
		/// Removes the zones previously registered under this GUID so that repeated populates do
		/// not stack duplicates. A row gets a zone only when its cost label has text, and LoadJobs
		/// sets that text for every loaded job.
		/// </summary>
		private void CreateZones()
		{
			DashboardDrillZoneManager.DefInstance.RemoveDrillZones(PanelGUID);
			for (int i = 1; i <= 6; i++)
			{
				if (lblCost[i].Text.Length > 0)
				{
					AddZone(i);
					_lastZoneTabIndex = i;
				}
			}
		}

		/// <summary>
		/// The zone ID is the number parsed from the job name label, whose text begins with the job
		/// number (for example "123 - name"). The rectangle spans from the job name column to the
		/// right edge of the cost column, padded by _buffer. For row 1 with a buffer of 4 this
		/// gives Left 3, Top 36, Width 327 - 7 + 95 + 8 = 423 and Height 13 + 8 = 21.
		/// </summary>
		private void AddZone(int zoneIndex)
		{
			DashboardPanelZone zone = new DashboardPanelZone();
			zone.TabIndex = zoneIndex;
			zone.ID = MBString.Str_Num_Val(lblJobName[zoneIndex].Text).ToString();
			zone.DashboardType = this.DashboardPanelType;
			zone.PanelGUID = PanelGUID;
			zone.DashboardDrillType = eDashboardDrillType.JobContractBudgetCostToDate;
			zone.Left = lblJobName[zoneIndex].Left - _buffer;
			zone.Top = lblJobName[zoneIndex].Top - _buffer;
			zone.Width = lblCost[zoneIndex].Left - lblJobName[zoneIndex].Left + lblCost[zoneIndex].Width + (_buffer * 2);
			zone.Height = lblCost[zoneIndex].Height + (_buffer * 2);
			DashboardDrillZoneManager.DefInstance.DashboardZones.Add(zone);
		}

		/// <summary>
		/// Called on every paint. A null zone restores the default cursor. Otherwise the method
		/// shows the drill cursor, marks this panel as current, and raises the mismatch event when
		/// the manager reports that the tab panel and the current panel differ.
		/// </summary>
		private void HighlightZone(DashboardPanelZone mouseZone, Graphics gfx)
		{
			if (mouseZone == null)
			{
				//Return to the default cursor.
				this.Cursor = Cursors.Default;
				return;
			}
			//Change to the drill cursor.
			this.Cursor = this.DrillCursor;
			DashboardPanelManager.DefInstance.SetCurrentPanel(PanelGUID, false);
			if (DashboardPanelManager.DefInstance.IsTabPanelCurrentPanelMisMatch())
			{
				TabPanelCurrentPanelMisMatchEvent(DashboardPanelManager.DefInstance.TabToken);
			}

			DashboardDrillZoneManager.DefInstance.HighlightDashboardDrillZone(mouseZone, gfx);
		}

		private void DrillDown()
		{
			if (_currentZone != null)
			{
				// The cancel control is shown only while the drill-down call runs.
				ZalriRix.MasterBuilder.Forms.Main.MyDashboard.DefInstance.ShowCancel();
				DashboardDrillZoneManager.DefInstance.RunZoneDrillDown(_currentZone);
				ZalriRix.MasterBuilder.Forms.Main.MyDashboard.DefInstance.HideCancel();
			}
		}

		private void PositionCursorToZone()
		{
			if (_currentZone != null)
			{
				// Converts the zone's coordinates, which are relative to the inner panel, into
				// screen coordinates. It adds the form position, this control's offset, the form's
				// frame sizes and the inner panel offset. The whole height difference counts as
				// title bar and the whole width difference as border.
				int titleBarHeight = this.ParentForm.Height - this.ParentForm.ClientRectangle.Height;
				int borderWidth = this.ParentForm.Width - this.ParentForm.ClientRectangle.Width;
				Cursor.Position = new Point(this.ParentForm.Left + this.Left + borderWidth + JobsBudgetCostTodatePanel.Left + _currentZone.Left, this.ParentForm.Top + this.Top + titleBarHeight + JobsBudgetCostTodatePanel.Top + _currentZone.Top);
			}
		}

		private void JobBudgetCostToDate_MouseLeave(object sender, EventArgs e)
		{
			CleanUp();
		}

		private void JobBudgetCostToDate_PanelEditClicked(object sender)
		{
			// Reads the saved default before and after the modal defaults form, and repopulates
			// only when the value changed. An unchanged empty default shows "No jobs selected"
			// instead.
			using (RENBEREN.SQL.Connection connection = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
			{
				string selectedDefault = DashboardPanelManager.DefInstance.GetDashboardDefault(connection, this.PanelGUID);
				DashboardGenericDefaults.DefInstance.DashboardDefaultGUID = this.PanelGUID;
				DashboardGenericDefaults.DefInstance.DashboardPanelType = DashboardPanelType;
				FormManager.Frm_Shw_Frm(DashboardGenericDefaults.DefInstance, 1);
				string selectedDefaultAfterEdit = DashboardPanelManager.DefInstance.GetDashboardDefault(connection, this.PanelGUID);
				//If the dashboard jobs default changed then populate with the new job
				if (selectedDefault != selectedDefaultAfterEdit)
				{
					ClearJobs();
					Populate(connection);
				}
				else
				{
					if (selectedDefaultAfterEdit.Length == 0)
					{
						lblNoJobsFound.Text = "No jobs selected";
						lblNoJobsFound.BringToFront();
						lblNoJobsFound.Visible = true;
					}
				}
			}
		}

		private void JobBudgetCostToDate_TitleMouseDown(object sender, MouseEventArgs e)
		{
			OnMouseDownPanelTitle(sender, new PanelTitleMouseDownEventArgs(e.X, e.Y, PanelGUID));
		}

		private void JobsBudgetCostTodatePanel_Paint(object sender, PaintEventArgs e)
		{
			// Clearing to white first removes the previous highlight before the current zone is
			// drawn.
			e.Graphics.Clear(Color.White);
			HighlightZone(_currentZone, e.Graphics);
		}

		private void JobsBudgetCostTodatePanel_MouseLeave(object sender, EventArgs e)
		{
			CleanUp();
		}

		private void JobsBudgetCostTodatePanel_Leave(object sender, EventArgs e)
		{
			CleanUp();
		}

		private void JobsBudgetCostTodatePanel_Click(object sender, EventArgs e)
		{
			DrillDown();
		}

		private void JobsBudgetCostTodatePanel_MouseMove(object sender, MouseEventArgs e)
		{
			// The coordinates are relative to the inner panel, the same space the zones use;
			// invalidating triggers the repaint that moves the highlight.
			_currentZone = DashboardDrillZoneManager.DefInstance.GetMouseZone(PanelGUID, e.X, e.Y);
			JobsBudgetCostTodatePanel.Invalidate();
		}

		private void JobBudgetCostToDate_Leave(object sender, EventArgs e)
		{
			CleanUp();
		}

		private void JobContractBudgetCostToDate_PanelHelpClicked(object sender)
		{
			using (HelpManager helpMgr = new HelpManager(HelpSystem.RalviZo, AppInit.GateKeeper.GetProductEdition()))
			{
				helpMgr.ShowHelp(2634);
			}
		}

		/// <summary>
		/// Clears only the text of rows 1 to 6; cost colours and header visibility keep their old
		/// values.
		/// </summary>
		private void ClearJobs()
		{
			for (int i = 1; i < 7; i++)
			{
				this.lblJobName[i].Text = "";
				this.lblContract[i].Text = "";
				this.lblBudget[i].Text = "";
				this.lblCost[i].Text = "";
			}
		}

		private void LoadJobs(RENBEREN.SQL.Connection connection)
		{
			Cursor.Current = Cursors.WaitCursor;
			eDashboardPanelDefaultType defaultType = eDashboardPanelDefaultType.Unknown;
			string defaultCriteria = string.Empty;
			string defaultName = string.Empty;
			// The saved default is tab-separated: numeric type, criteria, display name, read in
			// that order. An empty default leaves the type Unknown.
			string selectedDefault = DashboardPanelManager.DefInstance.GetDashboardDefault(connection, this.PanelGUID);
			if (selectedDefault.Length > 0)
			{
				defaultType = (eDashboardPanelDefaultType)MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref selectedDefault, "\t"));
				defaultCriteria = MBString.Str_Nxt_Stx(ref selectedDefault, "\t");
				defaultName = MBString.Str_Nxt_Stx(ref selectedDefault, "\t");
			}

			GetJobBudgetCostToDate(connection, defaultType, defaultCriteria, defaultName);
			Cursor.Current = Cursors.Default;
		}

		private void GetJobBudgetCostToDate(RENBEREN.SQL.Connection connection, eDashboardPanelDefaultType defaultType, string defaultCriteria, string defaultName)
		{
			// Arrays are sized 7 so that indexes 1 to 6 line up with the label arrays; slot 0 is
			// unused. Zeroing matters because JobQuerying adds into the values it is passed.
			string[] jobName = new string[7];
			for (int i = 0; i < jobName.Length; i++)
				jobName[i] = "";
			decimal[] contract = new decimal[7];
			for (int i = 0; i < contract.Length; i++)
				contract[i] = 0;
			decimal[] budget = new decimal[7];
			for (int i = 0; i < budget.Length; i++)
				budget[i] = 0;
			decimal[] costToDate = new decimal[7];
			for (int i = 0; i < costToDate.Length; i++)
				costToDate[i] = 0;
			// A saved display name takes priority as the caption; otherwise the project manager
			// and My Jobs types build their own captions.
			if (defaultName.Length > 0)
			{
				this.lblNoJobsFound.Text = defaultName;
				this.lblNoJobsFound.Visible = true;
			}
			else
			{
				this.lblNoJobsFound.Text = string.Empty;
				if (defaultType == eDashboardPanelDefaultType.ListJobsForProjectManager && defaultCriteria.Contains(Convert.ToString(Convert.ToChar(165))))
				{
					// In project manager criteria, the text before character 165 is an employee
					// record number, whose first and last names are read from employ for the
					// caption.
					string empwrd = defaultCriteria.Substring(0, defaultCriteria.IndexOf(Convert.ToString(Convert.ToChar(165))));
					if (empwrd.Trim().Length > 0)
					{
						string empName = MiddleMan.GetField(connection, "employ", "fstnme,lstnme", empwrd, "recnum");
						string first = StringUtilities.MBString.Str_Nxt_Stx(ref empName, "\t");
						string last = StringUtilities.MBString.Str_Nxt_Stx(ref empName, "\t");
						lblNoJobsFound.Text = "Jobs managed by " + first + " " + last;
						lblNoJobsFound.Visible = true;
					}

				}
				if (
					defaultType == eDashboardPanelDefaultType.ListMyJobs)
				{
					lblNoJobsFound.Text = "My Jobs";
					lblNoJobsFound.Visible = true;
				}
			}
			string strsql = string.Empty;
			string getFields = "actrec.recnum,actrec.jobnme";
			if (defaultType == eDashboardPanelDefaultType.ListJobsForEmployee ||
			    defaultType == eDashboardPanelDefaultType.ListJobsForProjectManager ||
			    defaultType == eDashboardPanelDefaultType.ListMyJobs)
			{
				// Drops everything up to character 165, leaving the list of job record numbers. A
				// comma-separated list becomes an OR clause, so "12,15" yields "(actrec.recnum =
				// 12 Or actrec.recnum = 15)"; a single value becomes one equality test.
				StringUtilities.MBString.Str_Nxt_Stx(ref defaultCriteria, Convert.ToString(Convert.ToChar(165)));
				if (defaultCriteria.Contains(","))
				{
					string orString = "";
					string criteriaActualString = "(";
					while (defaultCriteria.Length > 0)
					{
						criteriaActualString = criteriaActualString + orString + "actrec.recnum = " +
											   StringUtilities.MBString.Str_Num_Val(StringUtilities.MBString.Str_Nxt_Stx(ref defaultCriteria, ",")).ToString();
						orString = " Or ";
					}
					criteriaActualString = criteriaActualString + ")";
					strsql = "Select " + getFields +
					         " From actrec,jobsts,actrec inner join jobsts on actrec.status = jobsts.recnum where jobsts.sysjob between 3 and 5 and actrec.cntrct > 0 And " +
							 criteriaActualString;
				}
				else
				{
					strsql = "Select " + getFields +
					         " From actrec,jobsts,actrec inner join jobsts on actrec.status = jobsts.recnum where jobsts.sysjob between 3 and 5 and actrec.cntrct > 0 And actrec.recnum = " +
					         StringUtilities.MBString.Str_Num_Val(defaultCriteria).ToString();
				}
			}

			string[] field = new string[3];
			RowData rowData = MiddleMan_Extensions.ReadData(connection, strsql);
			List<string> fieldData = rowData.GetFieldData();
			// k is incremented before use, so the first row lands in slot 1, and any rows after
			// the sixth are ignored. Field 1 is the record number and field 2 is the job name.
			int k = 0;
			foreach (string str in fieldData)
			{
				field = MBString.ConvertToStringArray(str);
				k++;
				if (k > 6)
					break;
				decimal jobnme = MBString.Str_Num_Val(field[1]);
				jobName[k] = jobnme + " - " + field[2];
				JobQuerying(connection, jobnme, ref contract[k], ref budget[k], ref costToDate[k]);
			}
			for (int l = 1; l < jobName.Length; l++)
			{
				if (jobName[l].Length > 0)
				{
					this.lblJobName[l].Text = jobName[l];
					this.lblContract[l].Text = MBString.Str_Fmt_Cur(contract[l]);
					this.lblBudget[l].Text = MBString.Str_Fmt_Cur(budget[l]);
					this.lblCost[l].Text = MBString.Str_Fmt_Cur(costToDate[l]);
					// Cost is shown in red when it exceeds the budget, and black otherwise, so
					// that a reused label does not keep a red colour from earlier.
					if (costToDate[l] > budget[l])
					{
						this.lblCost[l].ForeColor = Color.Red;
					}
					else
					{
						this.lblCost[l].ForeColor = Color.Black;
					}
				}
			}
			// Column headers appear only when row 1 has a job; otherwise the caption label is
			// brought to the front as the only text.
			if (lblJobName[1].Text != "")
			{
				lblContractHead.Visible = true;
				lblBudgetHead.Visible = true;
				lblCostHead.Visible = true;
			}
			else
			{
				this.lblNoJobsFound.BringToFront();
				this.lblNoJobsFound.Visible = true;
			}
		}

		/// <summary>
		/// Contract is actrec.cntrct plus the appamt of each change with status 1. For example,
		/// 100000 with changes of 5000 and 2500 gives 107500. Cost to date sums cstamt over jobcst
		/// rows with status 1. Budget sums ttlbdg from bdglin plus bdgprc of sbcgln rows joined to
		/// approved changes. Cost and budget are added into the ref arguments, so callers must pass
		/// them as zero.
		/// </summary>
		private void JobQuerying(RENBEREN.SQL.Connection connection, decimal jobNumber, ref decimal contract, ref decimal budget, ref decimal costToDate)
		{
			decimal apprvdChnge = 0;
			decimal line = 0;
			string strSql = string.Empty;
			string[] field = new string[2];
			contract = MBString.Str_Num_Val(MiddleMan.GetField(connection, "actrec", "cntrct", jobNumber.ToString(), "recnum"));
			strSql = "SELECT appamt FROM prmchg WHERE jobnum = " + jobNumber.ToString() + " AND status = 1";
			field = new string[2];
			RowData rowData = MiddleMan_Extensions.ReadData(connection, strSql);
			List<string> fieldData = rowData.GetFieldData();
			foreach (string str in fieldData)
			{
				field = MBString.ConvertToStringArray(str);
				apprvdChnge = apprvdChnge + MBString.Str_Num_Val(field[1]);
			}
			contract = contract + apprvdChnge;
			strSql = "SELECT cstamt FROM jobcst WHERE jobnum = " + jobNumber.ToString() + " AND status = 1";
			field = new string[2];
			RowData rowData2 = MiddleMan_Extensions.ReadData(connection, strSql);
			List<string> fieldData2 = rowData2.GetFieldData();
			foreach (string str in fieldData2)
			{
				field = MBString.ConvertToStringArray(str);
				costToDate = costToDate + MBString.Str_Num_Val(field[1]);
			}
			strSql = "SELECT ttlbdg FROM bdglin WHERE recnum = " + jobNumber.ToString();
			field = new string[2];
			RowData rowData3 = MiddleMan_Extensions.ReadData(connection, strSql);
			List<string> fieldData3 = rowData3.GetFieldData();
			foreach (string str in fieldData3)
			{
				field = MBString.ConvertToStringArray(str);
				budget = budget + MBString.Str_Num_Val(field[1]);
			}
			field = new string[2];
			strSql = "SELECT sbcgln.bdgprc FROM sbcgln,prmchg,sbcgln INNER JOIN prmchg ON sbcgln.recnum = prmchg.recnum WHERE prmchg.jobnum = " + jobNumber.ToString() + " AND prmchg.status = 1";
			RowData rowData4 = MiddleMan_Extensions.ReadData(connection, strSql);
			List<string> fieldData4 = rowData4.GetFieldData();
			foreach (string str in fieldData4)
			{
				field = MBString.ConvertToStringArray(str);
				line = line + MBString.Str_Num_Val(field[1]);
			}
			budget = budget + line;
		}
	}
}
