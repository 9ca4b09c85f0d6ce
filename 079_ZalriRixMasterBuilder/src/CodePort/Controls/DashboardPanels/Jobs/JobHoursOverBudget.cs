/*
 * Shows, for the one job chosen in the panel's saved default, the cost codes whose actual hours
 * exceed budgeted hours, largest overrun first, in six fixed label rows. Populate runs LoadJob,
 * which parses the default and calls GetJobHoursOverBudget; that method fills the rows from
 * GetSortedOverBudgetHours and keeps every row in _AllOverBudgetHours. CreateZones then registers
 * a drill zone per filled row with DashboardDrillZoneManager under PanelGUID. When there are more
 * than six rows it also registers a hidden zone 7 carrying all rows. Mouse moves and Tab presses
 * set _currentZone, painting highlights it, and click or Return drills into it.
 */
#region Using Directives

using NorveTor.SQL;

using ZalriRix.DataAccess;
using ZalriRix.DateUtilities;
using ZalriRix.HelpViewer;
using ZalriRix.MasterBuilder.Forms.Main;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.NumberUtilities;
using ZalriRix.PathUtilities;
using ZalriRix.PayrollTax;
using ZalriRix.ReportManager;
using ZalriRix.StringUtilities;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Convert = System.Convert;

#endregion

namespace ZalriRix.MasterBuilder.CodePort.Controls.DashboardPanels.Jobs
{
  #region JobHoursOverBudget Class

  public class JobHoursOverBudget : DashboardPanel, IDashboard
  {
    #region Public Properties

    public event TabPanelCurrentPanelMisMatchEventHandler TabPanelCurrentPanelMisMatchEvent;

    public bool ShowEditState { get; set; }

    public bool ShowHelpState { get; set; }

    public bool ShowOtherLinkState { get; set; }
    #endregion

    #region Private Variables

    private string _criteria = string.Empty;

    /// <summary>
    /// Padding added round each row's drill rectangle, scaled for screen DPI; with a dpiFactor of
    /// 1.5 it is (int)6.0 = 6 pixels.
    /// </summary>
    private int _buffer = (int)(4d * GlobalConstants.dpiFactor);
    private DashboardPanelZone _currentZone;
    /// <summary>
    /// Every over-budget cost code for the job, keyed by code, valued "budget\tactual\tover" as
    /// formatted text. It holds all rows, not just the six shown, and CreateZones reads it in
    /// enumeration order to build the zone 7 payload.
    /// </summary>
    private Dictionary<decimal, string> _AllOverBudgetHours = new Dictionary<decimal, string>();
    /// <summary>
    /// Tab index of the last filled row, set by CreateZones and used as the target of
    /// SetToLastDrillZone.
    /// </summary>
    private int _lastZoneTabIndex;
    private string _panelGUID = string.Empty;

    #endregion

    #region Designer Variables

    private IContainer components;
    private DoubleBufferPanel JobHoursOverBudgetPanel;
    private DashboardLabel _lblOverBudget_6;
    private DashboardLabel _lblOverBudget_5;
    private DashboardLabel _lblOverBudget_4;
    private DashboardLabel _lblActual_6;
    private DashboardLabel _lblActual_5;
    private DashboardLabel _lblActual_4;
    private DashboardLabel _lblBudget_6;
    private DashboardLabel _lblBudget_5;
    private DashboardLabel _lblBudget_4;
    private DashboardLabel _lblCodeName_6;
    private DashboardLabel _lblCodeName_5;
    private DashboardLabel _lblCodeName_4;
    public Label lblBudgetOverHead2;
    public Label lblBudgetOverHead;
    private DashboardLabel _lblActual_3;
    private DashboardLabel _lblActual_2;
    private DashboardLabel _lblActual_1;
    private DashboardLabel _lblOverBudget_1;
    public Label lblActualHead;
    public Label lblBudgetHead;
    private DashboardLabel _lblOverBudget_3;
    private DashboardLabel _lblCodeName_3;
    private DashboardLabel _lblCodeName_2;
    private DashboardLabel _lblCodeName_1;
    private DashboardLabel _lblBudget_3;
    private DashboardLabel _lblOverBudget_2;
    private DashboardLabel _lblBudget_2;
    private DashboardLabel _lblBudget_1;
    public Label lblNoJobsFound;

    #endregion

    #region Public Variables

    /// <summary>
    /// Row label arrays are used 1-based: slots 1 to 6 point at the designer labels and slot 0
    /// stays null, so loops run from 1 to 6.
    /// </summary>
    public DashboardLabel[] lblCodeName = new DashboardLabel[7];
    public DashboardLabel[] lblBudget = new DashboardLabel[7];
    public DashboardLabel[] lblActual = new DashboardLabel[7];
    public DashboardLabel[] lblOverBudget = new DashboardLabel[7];

    #endregion

    #region Constructor

    public JobHoursOverBudget()
    {
      // The Initialize calls copy designer label references into the arrays, so they must follow
      // InitializeComponent; before it those fields are still null.
      InitializeComponent();
      InitializelblBudget();
      InitializelblActual();
      InitializelblOverBudget();
      InitializelblCodeName();
    }
    #endregion

    public eDashboardPanelType DashboardPanelType
    {
      get { return PanelType; }
    }


    public string PanelGUID
    {
      get { return _panelGUID; }
      // The value goes to the base BasePanelGUID as well, so this class and its base refer to the
      // same panel.
      set
      {
        BasePanelGUID = value;
        _panelGUID = value;
      }
    }


    public void MakeFirstSelection()
    {
      // Opens the defaults editor exactly as the title bar's edit link does, so a new panel starts
      // by asking which job to show.
      JobHoursOverBudget_PanelEditClicked(this);
    }


    public void StopQuery()
    {
    }


    public void Populate(Connection connection)
    {
      // Order matters: LoadJob fills label text and tags, and CreateZones reads both to decide
      // which rows get zones.
      LoadJob(connection);
      CreateZones();
      JobHoursOverBudgetPanel.Invalidate();
    }


    public void SetToFirstDrillZone()
    {
      // Tab index 1 is always the top row, since AddZone uses the row number as the tab index.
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
      // The current flags are saved before being hidden so ResetForPrinting can restore them.
      // Calling this twice before a reset would save the already hidden false values.
      ShowEditState = ShowEdit;
      ShowEdit = false;

      ShowHelpState = ShowHelp;
      ShowHelp = false;

      ShowOtherLinkState = ShowOtherLink;
      ShowOtherLink = false;
      IsPrinting = true;

      Invalidate(true);
    }


    public void ResetForPrinting()
    {
      ShowEdit = ShowEditState;
      ShowHelp = ShowHelpState;
      ShowOtherLink = ShowOtherLinkState;

      IsPrinting = false;

      Invalidate(true);
    }


    /// <summary>
    /// Moves the keyboard selection through this panel's zones by tab index. Forward starts at zone
    /// 1 when nothing is selected, and backward with nothing selected leaves at once for the
    /// previous panel. When the next lookup yields no zone, the selection is cleared and the caller
    /// is told to move to the neighbouring panel.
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
            JobHoursOverBudgetPanel.Invalidate();
            PositionCursorToZone();
            return eDashboardPanelTabResult.OK;
          }

          CleanUp();
          return eDashboardPanelTabResult.NextPanel;
        }

        // Steps by one tab index from the current zone; on row 3 a forward Tab asks for zone 4.
        _currentZone = DashboardDrillZoneManager.DefInstance.GetZoneByTabIndex(PanelGUID, _currentZone.TabIndex + 1);
        if (_currentZone != null)
        {
          JobHoursOverBudgetPanel.Invalidate();
          PositionCursorToZone();
          return eDashboardPanelTabResult.OK;
        }

        CleanUp();

        return eDashboardPanelTabResult.NextPanel;
      }
      
      // Shift+Tab with nothing selected hands focus straight back without entering this panel.
      if (_currentZone == null)
        return eDashboardPanelTabResult.PreviousPanel;

      _currentZone = DashboardDrillZoneManager.DefInstance.GetZoneByTabIndex(PanelGUID, _currentZone.TabIndex - 1);
      if (_currentZone != null)
      {
        JobHoursOverBudgetPanel.Invalidate();
        PositionCursorToZone();
        return eDashboardPanelTabResult.OK;
      }

      CleanUp();

      return eDashboardPanelTabResult.PreviousPanel;
    }


    public void ClearData()
    {
      // Clears only the row label text; tags, zones and _AllOverBudgetHours are left as they are.
      ClearCodes();
    }

    private void CreateZones()
    {
      // Old zones for this panel are removed first so that repopulating does not register
      // duplicate zones.
      DashboardDrillZoneManager.DefInstance.RemoveDrillZones(PanelGUID);
      for (int i = 1; i <= 6; i++)
      {
        // Rows whose code label is empty get no zone, so the tab indices 1 to _lastZoneTabIndex
        // match the filled rows.
        if (lblCodeName[i].Text.Length > 0)
        {
          AddZone(i);
          _lastZoneTabIndex = i;
        }
      }

      // Zone 7 exists only when GetJobHoursOverBudget found more than six rows, and in that case
      // row 1 is always filled.
      if (ShowOtherLink)
      {
        DashboardPanelZone zone = new DashboardPanelZone();
        // Row 1's tag has the form job, separator, cost code; the job part followed by the
        // separator begins the payload.
        string cs = lblCodeName[1].Tag.ToString();
        string _job = MBString.Str_Nxt_Stx(ref cs, GlobalValues.CHR165);
        _job = _job + GlobalValues.CHR165;

        using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
        {
          foreach (KeyValuePair<decimal, string> item in _AllOverBudgetHours)
          {
            string name = MiddleMan.GetField(connection, "cstcde", "cdenme", item.Key.ToString(), "recnum");
            string data = item.Value.ToString();
            // Each row is appended as code-name, budget, actual and over, separated by tabs and
            // ended by a carriage return. Key 110 named Labor with value "12.00\t15.00\t3.00"
            // appends "110-Labor\t12.00\t15.00\t3.00\r".
            _job = _job + item.Key.ToString() + "-" + name + "\t" + MBString.Str_Nxt_Stx(ref data, "\t") + "\t" + MBString.Str_Nxt_Stx(ref data, "\t") + "\t" + MBString.Str_Nxt_Stx(ref data, "\t") + "\r";
          }
        }

        // Zone 7 has no size, so mouse hit tests over the panel do not reach it; the other link
        // handler looks it up by tab index instead.
        zone.TabIndex = 7;
        zone.ID = _job;
        zone.DashboardType = eDashboardPanelType.JobHoursOverBudget;
        zone.DashboardDrillType = eDashboardDrillType.AllJobHoursOverBudget;
        zone.PanelGUID = this.PanelGUID;
        zone.Left = 0;
        zone.Top = 0;
        zone.Width = 0;
        zone.Height = 0;
        DashboardDrillZoneManager.DefInstance.DashboardZones.Add(zone);
      }
    }


    /// <summary>
    /// Builds one drill rectangle covering a row from its code label to its over-budget label,
    /// padded by _buffer on each side. At design size with a 4 pixel buffer, row 1 runs from Left
    /// 6-4 = 2 and Top 42-4 = 38, with Width 338-6+85+8 = 425 and Height 0+13+8 = 21.
    /// </summary>
    private void AddZone(int zoneIndex)
    {
      DashboardPanelZone zone = new DashboardPanelZone();
      zone.TabIndex = zoneIndex;
      // The zone ID is the row tag, job plus separator plus cost code, which the drill-down
      // receives.
      zone.ID = lblCodeName[zoneIndex].Tag.ToString();
      zone.DashboardType = DashboardPanelType;
      zone.PanelGUID = this.PanelGUID;
      zone.DashboardDrillType = eDashboardDrillType.JobHoursOverBudget;
      zone.Left = lblCodeName[zoneIndex].Left - _buffer;
      zone.Top = lblCodeName[zoneIndex].Top - _buffer;
      zone.Width = lblOverBudget[zoneIndex].Left - lblCodeName[zoneIndex].Left + lblOverBudget[zoneIndex].Width +
                   _buffer*2;
      zone.Height = lblOverBudget[zoneIndex].Top - lblCodeName[zoneIndex].Top + lblOverBudget[zoneIndex].Height +
                    _buffer*2;
      DashboardDrillZoneManager.DefInstance.DashboardZones.Add(zone);
    }


    /// <summary>
    /// Runs on each paint. With no zone it restores the default cursor; otherwise it shows the
    /// drill cursor, marks this panel as current, and reports a mismatch if the tab panel no longer
    /// agrees.
    /// </summary>
    private void HighlightZone(DashboardPanelZone mouseZone, Graphics gfx)
    {
      if (mouseZone == null)
      {
        Cursor = Cursors.Default;
        return;
      }
      
      Cursor = DrillCursor;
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
        // The cancel control is shown only for the length of the drill-down call and hidden again
        // afterwards.
        MyDashboard.DefInstance.ShowCancel();
        DashboardDrillZoneManager.DefInstance.RunZoneDrillDown(_currentZone);
        MyDashboard.DefInstance.HideCancel();
      }
    }


    private void PositionCursorToZone()
    {
      if (_currentZone != null)
      {     
        // The gap between outer and client size of the parent form is used as the border and title
        // offset. With the form at (100,50), gaps 16 and 39, this control at (10,20), the inner
        // panel at (3,26) and the zone at (2,38), the cursor lands at (131,173).
        int distanceZoneHeight = ParentForm.Height - ParentForm.ClientRectangle.Height, distanceZoneWidth = ParentForm.Width - ParentForm.ClientRectangle.Width;
        Cursor.Position = new Point(ParentForm.Left + Left + distanceZoneWidth + JobHoursOverBudgetPanel.Left + _currentZone.Left, ParentForm.Top + Top + distanceZoneHeight + JobHoursOverBudgetPanel.Top + _currentZone.Top);   
      }
    }


    private void JobHoursOverBudget_MouseLeave(object sender, EventArgs e)
    {
      CleanUp();
    }


    private void JobHoursOverBudget_PanelEditClicked(object sender)
    {
      using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
      {
        // The default is read before and after the modal defaults form, and comparing the two
        // shows whether the user changed anything.
        string defaultData = DashboardPanelManager.DefInstance.GetDashboardDefault(connection, PanelGUID);
        DashboardGenericDefaults.DefInstance.DashboardDefaultGUID = PanelGUID;
        DashboardGenericDefaults.DefInstance.DashboardPanelType = DashboardPanelType;
        FormManager.Frm_Shw_Frm(DashboardGenericDefaults.DefInstance, 1);
        string data = DashboardPanelManager.DefInstance.GetDashboardDefault(connection, PanelGUID);
        // Only a changed default triggers a reload; an unchanged but empty default shows a prompt
        // instead.
        if (defaultData != data)
        {
          ClearCodes();
          Populate(connection);
        }
        else if (data.Length == 0)
        {
          lblNoJobsFound.Text = "No job selected";
          lblNoJobsFound.BringToFront();
          lblNoJobsFound.Visible = true;
        }
      }
    }


    private void JobHoursOverBudget_TitleMouseDown(object sender, MouseEventArgs e)
    {
      OnMouseDownPanelTitle(sender, new PanelTitleMouseDownEventArgs(e.X, e.Y, PanelGUID));
    }


    private void JobHoursOverBudgetPanel_Paint(object sender, PaintEventArgs e)
    {
      // The whole panel is cleared to white on each paint before the highlight is drawn, so a
      // previously highlighted zone does not linger.
      e.Graphics.Clear(Color.White);
      HighlightZone(_currentZone, e.Graphics);
    }

    private void JobHoursOverBudgetPanel_MouseLeave(object sender, EventArgs e)
    {
      CleanUp();
    }


    private void JobHoursOverBudgetPanel_Leave(object sender, EventArgs e)
    {
      CleanUp();
    }

    private void JobHoursOverBudgetPanel_Click(object sender, EventArgs e)
    {
      // Drills into whichever zone the last mouse move selected; a click outside any zone does
      // nothing.
      DrillDown();
    }

    private void JobHoursOverBudgetPanel_MouseMove(object sender, MouseEventArgs e)
    {
      // Hit tests on each move; outside every zone the result is null, which removes the highlight
      // on the next paint.
      _currentZone = DashboardDrillZoneManager.DefInstance.GetMouseZone(PanelGUID, e.X, e.Y);
      JobHoursOverBudgetPanel.Invalidate();
    }


    private void JobHoursOverBudget_Leave(object sender, EventArgs e)
    {
      CleanUp();
    }


    private void JobHoursOverBudget_PanelHelpClicked(object sender)
    {
      using (HelpManager helpManager = new HelpManager(HelpSystem.RalviZo, AppInit.GateKeeper.GetProductEdition()))
      {
        helpManager.ShowHelp(Convert.ToInt32(HelpTopic.Details_of_the_Dashboard_Job_Hours_Over_Budget_Panel));
      }
    }


    private void JobHoursOverBudget_PanelOtherLinkClicked(object sender)
    {
      // Zone 7 is the hidden all-rows zone that CreateZones adds only when more than six rows
      // exist.
      DashboardPanelZone zone = DashboardDrillZoneManager.DefInstance.GetZoneByTabIndex(PanelGUID, 7);
      MyDashboard.DefInstance.ShowCancel();
      DashboardDrillZoneManager.DefInstance.RunZoneDrillDown(zone);
      MyDashboard.DefInstance.HideCancel();
    }


    private void ClearCodes()
    {
      for(int i=1;i<=6;i++)
      {
        lblCodeName[i].Text = "";
        lblBudget[i].Text = "";
        lblActual[i].Text = "";
        lblOverBudget[i].Text = "";
      }
    }


    private void LoadJob(Connection connection)
    {
      Cursor.Current = Cursors.WaitCursor;

      eDashboardPanelDefaultType defaultType = eDashboardPanelDefaultType.Unknown;
      string defaultCriteria = string.Empty;
      string defaultName = string.Empty;

      // The saved default is tab-separated: panel default type, criteria, then display name. When
      // it is empty, the type stays Unknown and the criteria stay empty, so no job number is
      // parsed.
      string data = DashboardPanelManager.DefInstance.GetDashboardDefault(connection, PanelGUID);
      if (data.Length > 0)
      {
        defaultType = (eDashboardPanelDefaultType)MBString.Str_Nxt_Stx(ref data, "\t").Str_Num_Val();
        defaultCriteria = MBString.Str_Nxt_Stx(ref data, "\t");
        defaultName = MBString.Str_Nxt_Stx(ref data, "\t");
      }

      GetJobHoursOverBudget(connection, defaultType, defaultCriteria, defaultName);

      Cursor.Current = Cursors.Default;
    }


    private void GetJobHoursOverBudget(Connection connection, eDashboardPanelDefaultType defaultType,
                                       string defaultCriteria, string defaultName)
    {

      // Criteria hold three ¥-separated fields in order: customer type, customer, job. Only the
      // job field is used below.
      string customerType = MBString.Str_Nxt_Stx(ref defaultCriteria, '¥'.ToString());

      string customer = MBString.Str_Nxt_Stx(ref defaultCriteria, '¥'.ToString());

      string newdecjobDecimal = MBString.Str_Nxt_Stx(ref defaultCriteria, '¥'.ToString());

      decimal job = newdecjobDecimal.Str_Num_Val();

      // The heading shows the job number and the job name looked up by record number; a saved
      // display name replaces it.
      lblNoJobsFound.Text = "Job " + newdecjobDecimal + " " + MiddleMan.GetField(connection, "actrec", "jobnme", newdecjobDecimal, "recnum");

      if ((defaultName.Length > 0))
      {

        lblNoJobsFound.Text = defaultName;

      }

      lblNoJobsFound.Visible = true;

      Dictionary<decimal, string> sortedOverBudgetHours = this.GetSortedOverBudgetHours(connection, job);


      _AllOverBudgetHours.Clear();
      int i = 1;
      foreach (KeyValuePair<decimal, string> item in sortedOverBudgetHours)
      {

        // Only the first six ranked rows go into labels, but every row is still added to
        // _AllOverBudgetHours below.
        if (i < 7)
        {

          string name = MiddleMan.GetField(connection, "cstcde", "cdenme", item.Key.ToString(), "recnum");

          lblCodeName[i].Text = item.Key.ToString() + "-" + name;
          // The tag becomes the drill zone ID in AddZone and is parsed for the job in CreateZones.
          lblCodeName[i].Tag = job.ToString() + GlobalValues.CHR165 + item.Key.ToString();
          string data = item.Value.ToString();
          lblBudget[i].Text = MBString.Str_Nxt_Stx(ref data, "\t");
          lblActual[i].Text = MBString.Str_Nxt_Stx(ref data, "\t");
          lblOverBudget[i].Text = MBString.Str_Nxt_Stx(ref data, "\t");

        }

        _AllOverBudgetHours.Add(item.Key, item.Value.ToString());
        i += 1;

      }


      // Row 1 empty means nothing is over budget, so the column headings are hidden and the
      // heading line becomes the not-found message.
      if (lblCodeName[1].Text != "")
      {

        lblBudgetHead.Visible = true;
        lblActualHead.Visible = true;
        lblBudgetOverHead.Visible = true;
        lblBudgetOverHead2.Visible = true;

      }

      else
      {
        lblNoJobsFound.BringToFront();
        lblNoJobsFound.Text = "No over budget hours found for " + lblNoJobsFound.Text;
        lblNoJobsFound.Visible = true;
        lblBudgetHead.Visible = false;
        lblActualHead.Visible = false;
        lblBudgetOverHead.Visible = false;
        lblBudgetOverHead2.Visible = false;

      }


      // A seventh row turns on the "Show All in Report" link, which CreateZones backs with zone 7.
      if (sortedOverBudgetHours.Count > 6)
      {
        ShowOtherLink = true;
        Invalidate(true);
      }
    }

    /// <summary>
    /// Totals budget and actual hours per cost code for one job and returns codes with actual above
    /// budget, ranked by overrun. Each value is "budget\tactual\tover" as formatted text. With no
    /// cost codes on file it returns an empty dictionary.
    /// </summary>
    private Dictionary<decimal, string> GetSortedOverBudgetHours(Connection connection, decimal job)
    {

      Dictionary<decimal, string> sortedOverBudgetHours = new Dictionary<decimal, string>();

      Dictionary<decimal, decimal> costCodesOverBudget = new Dictionary<decimal, decimal>();

      int countCostCodes = 0;

      decimal masterCostCodeDecimal;
      decimal costCodeDecimal;

      int accumIndex = 0;
      string queryString = string.Empty;
      string columns = string.Empty;

      queryString = "Select recnum from cstcde Order BY cstcde.recnum";
      // The master list of every cost code, ordered by record number, sets the slot positions used
      // in all the merges below.
      countCostCodes = MiddleMan.Dbs_Qry_Cnt(connection, queryString);

      string[] cstrow = new string[2];
      RowData SqCstcdeData = connection.ReadData(queryString);
      List<string> SqCstcdeList = SqCstcdeData.GetFieldData();

      if (countCostCodes > 0 && SqCstcdeList.Count > 0)
      {

        // One row per master cost code plus slot 0, because accumIndex starts counting at 1.
        // Columns 1, 2 and 3 hold budget, actual and over hours.
        decimal[][] jobCstRow = new decimal[countCostCodes + 1][];
        for (int i = 0; i < (countCostCodes + 1); ++i)
        {
          jobCstRow[i] = new decimal[4];
        }

        //'Get the Budget Hours from the budget. (Estimate)

        columns = "bdglin.cstcde,bdglin.hrsbdg";
        queryString = "Select " + columns + " from bdglin Where RecNum = " + job + " Order By bdglin.cstcde";

        string[] jobrow = new string[3];
        RowData SqBdgLinData = connection.ReadData(queryString);
        List<string> SqBdgLinList = SqBdgLinData.GetFieldData();
        accumIndex = 0;

        // CSTCDE_COLUMN and HOURS_COLUMN index the arrays ConvertToStringArray returns for each
        // query row, and the other three name jobCstRow columns.
        int CSTCDE_COLUMN = 1, HOURS_COLUMN = 2;
        int BUDGET_HOURS_COLUMN = 1, ACTUAL_HOURS_COLUMN = 2, OVER_BUDGET_COLUMN = 3;

        // Merge walk: both lists are sorted by cost code, i moves through master codes and j
        // through budget lines. The loop ends as soon as either list runs out.
        for (int i = 0, j = 0; (i < SqCstcdeList.Count() && j < SqBdgLinList.Count() ); ++i)
        {
          cstrow = SqCstcdeList[i].ConvertToStringArray();
          jobrow = SqBdgLinList[j].ConvertToStringArray();
          
          {
            accumIndex = accumIndex + 1;
            masterCostCodeDecimal = cstrow[CSTCDE_COLUMN].Str_Num_Val();
            costCodeDecimal = jobrow[CSTCDE_COLUMN].Str_Num_Val();

            // All budget lines whose code is at or below the current master code are added to that
            // master's slot. With masters 100 and 200 and lines (100,10), (150,5), (200,8), slot 1
            // gets 10 and slot 2 gets 5+8 = 13, so a code missing from the master list is added to
            // the next higher one.
            while (costCodeDecimal <= masterCostCodeDecimal)
            {
              jobCstRow[accumIndex][BUDGET_HOURS_COLUMN] = jobCstRow[accumIndex][BUDGET_HOURS_COLUMN] + jobrow[HOURS_COLUMN].Str_Num_Val();
              j+=1;//Increment j
              if (j >= SqBdgLinList.Count())
              { break;}
              jobrow = SqBdgLinList[j].ConvertToStringArray();
              costCodeDecimal = jobrow[CSTCDE_COLUMN].Str_Num_Val();


            }
          }
        }


        //'Get the change order hours, added to the budget

        columns = "sbcgln.cstcde,sbcgln.chghrs";
        queryString = "Select " + columns + " From sbcgln,prmchg,sbcgln Inner Join prmchg On sbcgln.recnum = prmchg.recnum Where prmchg.jobnum = " + job +
          " And prmchg.status = 1 Order By sbcgln.cstcde";
        
        jobrow = new string[3];
        RowData SqSbcglnData = connection.ReadData(queryString);
        List<string> SqSbcglnList = SqSbcglnData.GetFieldData();
        accumIndex = 0;


        // Same merge for change order lines with status 1; their hours add to the budget column,
        // raising the budget before actuals are compared.
        for (int i = 0, j = 0; (i < SqCstcdeList.Count() && j < SqSbcglnList.Count()); ++i)
        {
          cstrow = SqCstcdeList[i].ConvertToStringArray();
          jobrow = SqSbcglnList[j].ConvertToStringArray();

          {
            accumIndex = accumIndex + 1;
            masterCostCodeDecimal = cstrow[CSTCDE_COLUMN].Str_Num_Val();
            costCodeDecimal = jobrow[CSTCDE_COLUMN].Str_Num_Val();

            while (costCodeDecimal <= masterCostCodeDecimal)
            {
              jobCstRow[accumIndex][BUDGET_HOURS_COLUMN] = jobCstRow[accumIndex][BUDGET_HOURS_COLUMN] + jobrow[HOURS_COLUMN].Str_Num_Val();
              j += 1;//Increment j
              if (j >= SqSbcglnList.Count())
              { break; }
              jobrow = SqSbcglnList[j].ConvertToStringArray();
              costCodeDecimal = jobrow[CSTCDE_COLUMN].Str_Num_Val();


            }
          }
        }

        //'Get the JobCst hours for cost type 2
        columns = "jobcst.cstcde,jobcst.csthrs";
        queryString = "Select " + columns + " From JobCst Where JobNum = " + job + " And Status = 1 and csttyp = 2 Order By jobcst.cstcde";

        string[] jobCstrow = new string[3];
        RowData SqJobCstData = connection.ReadData(queryString);
        List<string> SqJobCstList = SqJobCstData.GetFieldData();
        accumIndex = 0;


        // Same merge for job cost rows of cost type 2 with status 1; their hours go into the
        // actual column.
        for (int i = 0, j = 0; (i < SqCstcdeList.Count() && j < SqJobCstList.Count()); ++i)
        {
          cstrow = SqCstcdeList[i].ConvertToStringArray();
          jobCstrow = SqJobCstList[j].ConvertToStringArray();

          {
            accumIndex = accumIndex + 1;
            masterCostCodeDecimal = cstrow[CSTCDE_COLUMN].Str_Num_Val();
            costCodeDecimal = jobCstrow[CSTCDE_COLUMN].Str_Num_Val();

            while (costCodeDecimal <= masterCostCodeDecimal)
            {
              jobCstRow[accumIndex][ACTUAL_HOURS_COLUMN] = jobCstRow[accumIndex][ACTUAL_HOURS_COLUMN] + jobCstrow[HOURS_COLUMN].Str_Num_Val();
              j += 1;//Increment j
              if (j >= SqJobCstList.Count())
              { break; }
              jobCstrow = SqJobCstList[j].ConvertToStringArray();
              costCodeDecimal = jobCstrow[CSTCDE_COLUMN].Str_Num_Val();


            }
          }
        }


        //'Get the TmCdLn hours

        columns = "tmcdln.cstcde,tmcdln.hrswrk";
        queryString = "Select " + columns + " From tmcdln,payrec,paytyp,tmcdln Inner Join PayRec On TmCdLn.RecNum = PayRec.RecNum, " +
          "tmcdln inner join paytyp on tmcdln.paytyp = paytyp.recnum Where PayRec.Status = 1 And paytyp.systyp <= 7 " +
          "And TmCdLn.JobNum = " + job + " Order By TmCdLn.CstCde";
        
        jobCstrow = new string[3];
        RowData SqTmCdLnData = connection.ReadData(queryString);
        List<string> SqTmCdLnList = SqTmCdLnData.GetFieldData();
        accumIndex = 0;

        // Same merge for time card lines whose payroll record has status 1 and whose pay type
        // systyp is at most 7, added to actual hours.
        for (int i = 0, j = 0; (i < SqCstcdeList.Count() && j < SqTmCdLnList.Count()); ++i)
        {
          cstrow = SqCstcdeList[i].ConvertToStringArray();
          jobCstrow = SqTmCdLnList[j].ConvertToStringArray();

          {
            accumIndex = accumIndex + 1;
            masterCostCodeDecimal = cstrow[CSTCDE_COLUMN].Str_Num_Val();
            costCodeDecimal = jobCstrow[CSTCDE_COLUMN].Str_Num_Val();

            while (costCodeDecimal <= masterCostCodeDecimal)
            {
              jobCstRow[accumIndex][ACTUAL_HOURS_COLUMN] = jobCstRow[accumIndex][ACTUAL_HOURS_COLUMN] + jobCstrow[HOURS_COLUMN].Str_Num_Val();
              j += 1;//Increment j
              if (j >= SqTmCdLnList.Count())
              { break; }
              jobCstrow = SqTmCdLnList[j].ConvertToStringArray();
              costCodeDecimal = jobCstrow[CSTCDE_COLUMN].Str_Num_Val();


            }
          }
        }

        //'Get the DlyPyr hours

        columns = "dlypyr.cstcde,dlypyr.payhrs";
        queryString = "Select " + columns + " From DlyPyr,paytyp,dlypyr inner join paytyp on dlypyr.paytyp = paytyp.recnum Where paytyp.systyp <= 7 And JobNum = " + job + " Order By dlypyr.cstcde";
        
        jobCstrow = new string[3];
        RowData SqDlyPyrData = connection.ReadData(queryString);
        List<string> SqDlyPyrList = SqDlyPyrData.GetFieldData();
        accumIndex = 0;

        // Same merge for daily payroll lines with pay type systyp at most 7, also added to actual
        // hours.
        for (int i = 0, j = 0; (i < SqCstcdeList.Count() && j < SqDlyPyrList.Count()); ++i)
        {
          cstrow = SqCstcdeList[i].ConvertToStringArray();
          jobCstrow = SqDlyPyrList[j].ConvertToStringArray();

          {
            accumIndex = accumIndex + 1;
            masterCostCodeDecimal = cstrow[CSTCDE_COLUMN].Str_Num_Val();
            costCodeDecimal = jobCstrow[CSTCDE_COLUMN].Str_Num_Val();

            while (costCodeDecimal <= masterCostCodeDecimal)
            {
              jobCstRow[accumIndex][ACTUAL_HOURS_COLUMN] = jobCstRow[accumIndex][ACTUAL_HOURS_COLUMN] + jobCstrow[HOURS_COLUMN].Str_Num_Val();
              j += 1;//Increment j
              if (j >= SqDlyPyrList.Count())
              { break; }
              jobCstrow = SqDlyPyrList[j].ConvertToStringArray();
              costCodeDecimal = jobCstrow[CSTCDE_COLUMN].Str_Num_Val();


            }
          }
        }

        // accumIndex is reset so slot numbers line up with the same master positions the merges
        // used.
        accumIndex = 0;
        for (int i = 0; i < SqCstcdeList.Count(); ++i)
        {
          cstrow = SqCstcdeList[i].ConvertToStringArray();

          {
            accumIndex = accumIndex + 1;
            jobCstRow[accumIndex][OVER_BUDGET_COLUMN] = jobCstRow[accumIndex][ACTUAL_HOURS_COLUMN] - jobCstRow[accumIndex][BUDGET_HOURS_COLUMN];
            masterCostCodeDecimal = cstrow[CSTCDE_COLUMN].Str_Num_Val();
            // A code is kept only with a positive budget and a positive overrun: budget 40 and
            // actual 52 gives over 12 and is kept, while budget 0 and actual 5 is skipped. Add
            // throws if the same code appears twice in the master list.
            if (jobCstRow[accumIndex][BUDGET_HOURS_COLUMN] > 0 && jobCstRow[accumIndex][OVER_BUDGET_COLUMN] > 0)
            { 
              sortedOverBudgetHours.Add(masterCostCodeDecimal, jobCstRow[accumIndex][BUDGET_HOURS_COLUMN].Str_Fmt_Cur() + "\t" + jobCstRow[accumIndex][ACTUAL_HOURS_COLUMN].Str_Fmt_Cur() + "\t" + jobCstRow[accumIndex][OVER_BUDGET_COLUMN].Str_Fmt_Cur());
              costCodesOverBudget.Add(masterCostCodeDecimal, jobCstRow[accumIndex][OVER_BUDGET_COLUMN]);
            }
          }
        }

        Dictionary<decimal, decimal> someDictionary = costCodesOverBudget;
        if (someDictionary.Count > 0)
        {
          // Orders codes by over-budget hours, largest first; orderby is stable, so ties keep
          // their cost code order.
          var sorted = from key in someDictionary.Keys
                       orderby someDictionary[key] descending
                       select key;

          Dictionary<decimal, string> newDictionary = new Dictionary<decimal, string>();
          foreach (decimal value in sorted)
          {
            string hours = string.Empty;
            if (sortedOverBudgetHours.TryGetValue(value, out hours))
            {
              newDictionary.Add(value, hours);
            }
          }

          // The result is rebuilt by inserting keys in ranked order, because callers read it in
          // enumeration order as the ranking.
          sortedOverBudgetHours.Clear();
          foreach (KeyValuePair<decimal, string> item in newDictionary)
          {
            sortedOverBudgetHours.Add(item.Key, item.Value);
          }
        }
      }

      return sortedOverBudgetHours;
    }


    protected override void Dispose(bool disposing)
    {
      // Disposes the designer container and so the labels created with it.
      if (disposing && components != null)
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }


    /// <summary>
    /// Designer layout: six rows 20 pixels apart starting at y 42, with name, budget, actual and
    /// over columns. The placeholder text is replaced on load, and the panel's click, paint, leave
    /// and mouse events are wired to the handlers above.
    /// </summary>
    private void InitializeComponent()
    {
      this.components = new Container();
      this.JobHoursOverBudgetPanel = new DoubleBufferPanel(this.components);
      this._lblOverBudget_6 = new DashboardLabel(this.components);
      this._lblOverBudget_5 = new DashboardLabel(this.components);
      this._lblOverBudget_4 = new DashboardLabel(this.components);
      this._lblActual_6 = new DashboardLabel(this.components);
      this._lblActual_5 = new DashboardLabel(this.components);
      this._lblActual_4 = new DashboardLabel(this.components);
      this._lblBudget_6 = new DashboardLabel(this.components);
      this._lblBudget_5 = new DashboardLabel(this.components);
      this._lblBudget_4 = new DashboardLabel(this.components);
      this._lblCodeName_6 = new DashboardLabel(this.components);
      this._lblCodeName_5 = new DashboardLabel(this.components);
      this._lblCodeName_4 = new DashboardLabel(this.components);
      this.lblBudgetOverHead2 = new Label();
      this.lblBudgetOverHead = new Label();
      this._lblActual_3 = new DashboardLabel(this.components);
      this._lblActual_2 = new DashboardLabel(this.components);
      this._lblActual_1 = new DashboardLabel(this.components);
      this._lblOverBudget_1 = new DashboardLabel(this.components);
      this.lblActualHead = new Label();
      this.lblBudgetHead = new Label();
      this._lblOverBudget_3 = new DashboardLabel(this.components);
      this._lblCodeName_3 = new DashboardLabel(this.components);
      this._lblCodeName_2 = new DashboardLabel(this.components);
      this._lblCodeName_1 = new DashboardLabel(this.components);
      this._lblBudget_3 = new DashboardLabel(this.components);
      this._lblOverBudget_2 = new DashboardLabel(this.components);
      this._lblBudget_2 = new DashboardLabel(this.components);
      this._lblBudget_1 = new DashboardLabel(this.components);
      this.lblNoJobsFound = new Label();
      this.JobHoursOverBudgetPanel.SuspendLayout();
      this.SuspendLayout();
      // 
      // JobHoursOverBudgetPanel
      // 
      this.JobHoursOverBudgetPanel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
      this.JobHoursOverBudgetPanel.Controls.Add(this._lblOverBudget_6);
      this.JobHoursOverBudgetPanel.Controls.Add(this._lblOverBudget_5);
      this.JobHoursOverBudgetPanel.Controls.Add(this._lblOverBudget_4);
      this.JobHoursOverBudgetPanel.Controls.Add(this._lblActual_6);
      this.JobHoursOverBudgetPanel.Controls.Add(this._lblActual_5);
      this.JobHoursOverBudgetPanel.Controls.Add(this._lblActual_4);
      this.JobHoursOverBudgetPanel.Controls.Add(this._lblBudget_6);
      this.JobHoursOverBudgetPanel.Controls.Add(this._lblBudget_5);
      this.JobHoursOverBudgetPanel.Controls.Add(this._lblBudget_4);
      this.JobHoursOverBudgetPanel.Controls.Add(this._lblCodeName_6);
      this.JobHoursOverBudgetPanel.Controls.Add(this._lblCodeName_5);
      this.JobHoursOverBudgetPanel.Controls.Add(this._lblCodeName_4);
      this.JobHoursOverBudgetPanel.Controls.Add(this.lblBudgetOverHead2);
      this.JobHoursOverBudgetPanel.Controls.Add(this.lblBudgetOverHead);
      this.JobHoursOverBudgetPanel.Controls.Add(this._lblActual_3);
      this.JobHoursOverBudgetPanel.Controls.Add(this._lblActual_2);
      this.JobHoursOverBudgetPanel.Controls.Add(this._lblActual_1);
      this.JobHoursOverBudgetPanel.Controls.Add(this._lblOverBudget_1);
      this.JobHoursOverBudgetPanel.Controls.Add(this.lblActualHead);
      this.JobHoursOverBudgetPanel.Controls.Add(this.lblBudgetHead);
      this.JobHoursOverBudgetPanel.Controls.Add(this._lblOverBudget_3);
      this.JobHoursOverBudgetPanel.Controls.Add(this._lblCodeName_3);
      this.JobHoursOverBudgetPanel.Controls.Add(this._lblCodeName_2);
      this.JobHoursOverBudgetPanel.Controls.Add(this._lblCodeName_1);
      this.JobHoursOverBudgetPanel.Controls.Add(this._lblBudget_3);
      this.JobHoursOverBudgetPanel.Controls.Add(this._lblOverBudget_2);
      this.JobHoursOverBudgetPanel.Controls.Add(this._lblBudget_2);
      this.JobHoursOverBudgetPanel.Controls.Add(this._lblBudget_1);
      this.JobHoursOverBudgetPanel.Controls.Add(this.lblNoJobsFound);
      this.JobHoursOverBudgetPanel.Location = new Point(3, 26);
      this.JobHoursOverBudgetPanel.Margin = new Padding(3, 3, 3, 0);
      this.JobHoursOverBudgetPanel.Name = "JobHoursOverBudgetPanel";
      this.JobHoursOverBudgetPanel.Size = new Size(427, 162);
      this.JobHoursOverBudgetPanel.TabIndex = 6;
      this.JobHoursOverBudgetPanel.Click += new EventHandler(this.JobHoursOverBudgetPanel_Click);
      this.JobHoursOverBudgetPanel.Paint += new PaintEventHandler(this.JobHoursOverBudgetPanel_Paint);
      this.JobHoursOverBudgetPanel.Leave += new EventHandler(this.JobHoursOverBudgetPanel_Leave);
      this.JobHoursOverBudgetPanel.MouseLeave += new EventHandler(this.JobHoursOverBudgetPanel_MouseLeave);
      this.JobHoursOverBudgetPanel.MouseMove += new MouseEventHandler(this.JobHoursOverBudgetPanel_MouseMove);
      // 
      // _lblOverBudget_6
      // 
      this._lblOverBudget_6.BackColor = Color.White;
      this._lblOverBudget_6.Cursor = Cursors.Default;
      this._lblOverBudget_6.Enabled = false;
      this._lblOverBudget_6.Font = new Font("Tahoma", 8.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
      this._lblOverBudget_6.ForeColor = Color.Black;
      this._lblOverBudget_6.Location = new Point(338, 142);
      this._lblOverBudget_6.Name = "_lblOverBudget_6";
      this._lblOverBudget_6.RightToLeft = RightToLeft.No;
      this._lblOverBudget_6.Size = new Size(85, 13);
      this._lblOverBudget_6.TabIndex = 209;
      this._lblOverBudget_6.Text = "Over6";
      this._lblOverBudget_6.TextAlign = ContentAlignment.TopRight;
      // 
      // _lblOverBudget_5
      // 
      this._lblOverBudget_5.BackColor = Color.White;
      this._lblOverBudget_5.Cursor = Cursors.Default;
      this._lblOverBudget_5.Enabled = false;
      this._lblOverBudget_5.Font = new Font("Tahoma", 8.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
      this._lblOverBudget_5.ForeColor = Color.Black;
      this._lblOverBudget_5.Location = new Point(338, 122);
      this._lblOverBudget_5.Name = "_lblOverBudget_5";
      this._lblOverBudget_5.RightToLeft = RightToLeft.No;
      this._lblOverBudget_5.Size = new Size(85, 13);
      this._lblOverBudget_5.TabIndex = 208;
      this._lblOverBudget_5.Text = "Over5";
      this._lblOverBudget_5.TextAlign = ContentAlignment.TopRight;
      // 
      // _lblOverBudget_4
      // 
      this._lblOverBudget_4.BackColor = Color.White;
      this._lblOverBudget_4.Cursor = Cursors.Default;
      this._lblOverBudget_4.Enabled = false;
      this._lblOverBudget_4.Font = new Font("Tahoma", 8.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
      this._lblOverBudget_4.ForeColor = Color.Black;
      this._lblOverBudget_4.Location = new Point(338, 102);
      this._lblOverBudget_4.Name = "_lblOverBudget_4";
      this._lblOverBudget_4.RightToLeft = RightToLeft.No;
      this._lblOverBudget_4.Size = new Size(85, 13);
      this._lblOverBudget_4.TabIndex = 207;
      this._lblOverBudget_4.Text = "Over4";
      this._lblOverBudget_4.TextAlign = ContentAlignment.TopRight;
      // 
      // _lblActual_6
      // 
      this._lblActual_6.BackColor = Color.White;
      this._lblActual_6.Cursor = Cursors.Default;
      this._lblActual_6.Enabled = false;
      this._lblActual_6.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
      this._lblActual_6.ForeColor = Color.Black;
      this._lblActual_6.Location = new Point(247, 142);
      this._lblActual_6.Name = "_lblActual_6";
      this._lblActual_6.RightToLeft = RightToLeft.No;
      this._lblActual_6.Size = new Size(85, 13);
      this._lblActual_6.TabIndex = 206;
      this._lblActual_6.Text = "Actual6";
      this._lblActual_6.TextAlign = ContentAlignment.TopRight;
      // 
      // _lblActual_5
      // 
      this._lblActual_5.BackColor = Color.White;
      this._lblActual_5.Cursor = Cursors.Default;
      this._lblActual_5.Enabled = false;
      this._lblActual_5.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
      this._lblActual_5.ForeColor = Color.Black;
      this._lblActual_5.Location = new Point(247, 122);
      this._lblActual_5.Name = "_lblActual_5";
      this._lblActual_5.RightToLeft = RightToLeft.No;
      this._lblActual_5.Size = new Size(85, 13);
      this._lblActual_5.TabIndex = 205;
      this._lblActual_5.Text = "Actual5";
      this._lblActual_5.TextAlign = ContentAlignment.TopRight;
      // 
      // _lblActual_4
      // 
      this._lblActual_4.BackColor = Color.White;
      this._lblActual_4.Cursor = Cursors.Default;
      this._lblActual_4.Enabled = false;
      this._lblActual_4.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
      this._lblActual_4.ForeColor = Color.Black;
      this._lblActual_4.Location = new Point(247, 102);
      this._lblActual_4.Name = "_lblActual_4";
      this._lblActual_4.RightToLeft = RightToLeft.No;
      this._lblActual_4.Size = new Size(85, 13);
      this._lblActual_4.TabIndex = 204;
      this._lblActual_4.Text = "Actual4";
      this._lblActual_4.TextAlign = ContentAlignment.TopRight;
      // 
      // _lblBudget_6
      // 
      this._lblBudget_6.BackColor = Color.White;
      this._lblBudget_6.Cursor = Cursors.Default;
      this._lblBudget_6.Enabled = false;
      this._lblBudget_6.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
      this._lblBudget_6.ForeColor = Color.Black;
      this._lblBudget_6.Location = new Point(151, 142);
      this._lblBudget_6.Name = "_lblBudget_6";
      this._lblBudget_6.RightToLeft = RightToLeft.No;
      this._lblBudget_6.Size = new Size(85, 13);
      this._lblBudget_6.TabIndex = 203;
      this._lblBudget_6.Text = "Budget6";
      this._lblBudget_6.TextAlign = ContentAlignment.TopRight;
      // 
      // _lblBudget_5
      // 
      this._lblBudget_5.BackColor = Color.White;
      this._lblBudget_5.Cursor = Cursors.Default;
      this._lblBudget_5.Enabled = false;
      this._lblBudget_5.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
      this._lblBudget_5.ForeColor = Color.Black;
      this._lblBudget_5.Location = new Point(151, 122);
      this._lblBudget_5.Name = "_lblBudget_5";
      this._lblBudget_5.RightToLeft = RightToLeft.No;
      this._lblBudget_5.Size = new Size(85, 13);
      this._lblBudget_5.TabIndex = 202;
      this._lblBudget_5.Text = "Budget5";
      this._lblBudget_5.TextAlign = ContentAlignment.TopRight;
      // 
      // _lblBudget_4
      // 
      this._lblBudget_4.BackColor = Color.White;
      this._lblBudget_4.Cursor = Cursors.Default;
      this._lblBudget_4.Enabled = false;
      this._lblBudget_4.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
      this._lblBudget_4.ForeColor = Color.Black;
      this._lblBudget_4.Location = new Point(151, 102);
      this._lblBudget_4.Name = "_lblBudget_4";
      this._lblBudget_4.RightToLeft = RightToLeft.No;
      this._lblBudget_4.Size = new Size(85, 13);
      this._lblBudget_4.TabIndex = 201;
      this._lblBudget_4.Text = "Budget4";
      this._lblBudget_4.TextAlign = ContentAlignment.TopRight;
      // 
      // _lblCodeName_6
      // 
      this._lblCodeName_6.BackColor = Color.White;
      this._lblCodeName_6.Cursor = Cursors.Default;
      this._lblCodeName_6.Enabled = false;
      this._lblCodeName_6.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
      this._lblCodeName_6.ForeColor = Color.Black;
      this._lblCodeName_6.Location = new Point(6, 142);
      this._lblCodeName_6.Name = "_lblCodeName_6";
      this._lblCodeName_6.RightToLeft = RightToLeft.No;
      this._lblCodeName_6.Size = new Size(135, 13);
      this._lblCodeName_6.TabIndex = 200;
      this._lblCodeName_6.Text = "Cost Code 6";
      this._lblCodeName_6.UseMnemonic = false;
      // 
      // _lblCodeName_5
      // 
      this._lblCodeName_5.BackColor = Color.White;
      this._lblCodeName_5.Cursor = Cursors.Default;
      this._lblCodeName_5.Enabled = false;
      this._lblCodeName_5.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
      this._lblCodeName_5.ForeColor = Color.Black;
      this._lblCodeName_5.Location = new Point(6, 122);
      this._lblCodeName_5.Name = "_lblCodeName_5";
      this._lblCodeName_5.RightToLeft = RightToLeft.No;
      this._lblCodeName_5.Size = new Size(135, 13);
      this._lblCodeName_5.TabIndex = 199;
      this._lblCodeName_5.Text = "Cost Code 5";
      this._lblCodeName_5.UseMnemonic = false;
      // 
      // _lblCodeName_4
      // 
      this._lblCodeName_4.BackColor = Color.White;
      this._lblCodeName_4.Cursor = Cursors.Default;
      this._lblCodeName_4.Enabled = false;
      this._lblCodeName_4.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
      this._lblCodeName_4.ForeColor = Color.Black;
      this._lblCodeName_4.Location = new Point(6, 102);
      this._lblCodeName_4.Name = "_lblCodeName_4";
      this._lblCodeName_4.RightToLeft = RightToLeft.No;
      this._lblCodeName_4.Size = new Size(135, 13);
      this._lblCodeName_4.TabIndex = 198;
      this._lblCodeName_4.Text = "Cost Code 4";
      this._lblCodeName_4.UseMnemonic = false;
      // 
      // lblBudgetOverHead2
      // 
      this.lblBudgetOverHead2.BackColor = Color.White;
      this.lblBudgetOverHead2.Cursor = Cursors.Default;
      this.lblBudgetOverHead2.Font = new Font("Tahoma", 8.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
      this.lblBudgetOverHead2.ForeColor = Color.Black;
      this.lblBudgetOverHead2.Location = new Point(371, 11);
      this.lblBudgetOverHead2.Name = "lblBudgetOverHead2";
      this.lblBudgetOverHead2.RightToLeft = RightToLeft.No;
      this.lblBudgetOverHead2.Size = new Size(53, 13);
      this.lblBudgetOverHead2.TabIndex = 197;
      this.lblBudgetOverHead2.Text = "Over";
      this.lblBudgetOverHead2.TextAlign = ContentAlignment.TopRight;
      this.lblBudgetOverHead2.Visible = false;
      // 
      // lblBudgetOverHead
      // 
      this.lblBudgetOverHead.BackColor = Color.White;
      this.lblBudgetOverHead.Cursor = Cursors.Default;
      this.lblBudgetOverHead.Font = new Font("Tahoma", 8.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
      this.lblBudgetOverHead.ForeColor = Color.Black;
      this.lblBudgetOverHead.Location = new Point(342, 25);
      this.lblBudgetOverHead.Name = "lblBudgetOverHead";
      this.lblBudgetOverHead.RightToLeft = RightToLeft.No;
      this.lblBudgetOverHead.Size = new Size(82, 13);
      this.lblBudgetOverHead.TabIndex = 196;
      this.lblBudgetOverHead.Text = "Budget";
      this.lblBudgetOverHead.TextAlign = ContentAlignment.TopRight;
      this.lblBudgetOverHead.Visible = false;
      // 
      // _lblActual_3
      // 
      this._lblActual_3.BackColor = Color.White;
      this._lblActual_3.Cursor = Cursors.Default;
      this._lblActual_3.Enabled = false;
      this._lblActual_3.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
      this._lblActual_3.ForeColor = Color.Black;
      this._lblActual_3.Location = new Point(247, 82);
      this._lblActual_3.Name = "_lblActual_3";
      this._lblActual_3.RightToLeft = RightToLeft.No;
      this._lblActual_3.Size = new Size(85, 13);
      this._lblActual_3.TabIndex = 194;
      this._lblActual_3.Text = "Actual3";
      this._lblActual_3.TextAlign = ContentAlignment.TopRight;
      // 
      // _lblActual_2
      // 
      this._lblActual_2.BackColor = Color.White;
      this._lblActual_2.Cursor = Cursors.Default;
      this._lblActual_2.Enabled = false;
      this._lblActual_2.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
      this._lblActual_2.ForeColor = Color.Black;
      this._lblActual_2.Location = new Point(247, 62);
      this._lblActual_2.Name = "_lblActual_2";
      this._lblActual_2.RightToLeft = RightToLeft.No;
      this._lblActual_2.Size = new Size(85, 13);
      this._lblActual_2.TabIndex = 191;
      this._lblActual_2.Text = "Actual2";
      this._lblActual_2.TextAlign = ContentAlignment.TopRight;
      // 
      // _lblActual_1
      // 
      this._lblActual_1.BackColor = Color.White;
      this._lblActual_1.Cursor = Cursors.Default;
      this._lblActual_1.Enabled = false;
      this._lblActual_1.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
      this._lblActual_1.ForeColor = Color.Black;
      this._lblActual_1.Location = new Point(247, 42);
      this._lblActual_1.Name = "_lblActual_1";
      this._lblActual_1.RightToLeft = RightToLeft.No;
      this._lblActual_1.Size = new Size(85, 13);
      this._lblActual_1.TabIndex = 190;
      this._lblActual_1.Text = "Actual1";
      this._lblActual_1.TextAlign = ContentAlignment.TopRight;
      // 
      // _lblOverBudget_1
      // 
      this._lblOverBudget_1.BackColor = Color.White;
      this._lblOverBudget_1.Cursor = Cursors.Default;
      this._lblOverBudget_1.Enabled = false;
      this._lblOverBudget_1.Font = new Font("Tahoma", 8.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
      this._lblOverBudget_1.ForeColor = Color.Black;
      this._lblOverBudget_1.Location = new Point(338, 42);
      this._lblOverBudget_1.Name = "_lblOverBudget_1";
      this._lblOverBudget_1.RightToLeft = RightToLeft.No;
      this._lblOverBudget_1.Size = new Size(85, 13);
      this._lblOverBudget_1.TabIndex = 189;
      this._lblOverBudget_1.Text = "Over1";
      this._lblOverBudget_1.TextAlign = ContentAlignment.TopRight;
      // 
      // lblActualHead
      // 
      this.lblActualHead.BackColor = Color.White;
      this.lblActualHead.Cursor = Cursors.Default;
      this.lblActualHead.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
      this.lblActualHead.ForeColor = Color.Black;
      this.lblActualHead.Location = new Point(250, 25);
      this.lblActualHead.Name = "lblActualHead";
      this.lblActualHead.RightToLeft = RightToLeft.No;
      this.lblActualHead.Size = new Size(85, 13);
      this.lblActualHead.TabIndex = 188;
      this.lblActualHead.Text = "Actual Hours";
      this.lblActualHead.TextAlign = ContentAlignment.TopRight;
      this.lblActualHead.Visible = false;
      // 
      // lblBudgetHead
      // 
      this.lblBudgetHead.BackColor = Color.White;
      this.lblBudgetHead.Cursor = Cursors.Default;
      this.lblBudgetHead.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
      this.lblBudgetHead.ForeColor = Color.Black;
      this.lblBudgetHead.Location = new Point(144, 25);
      this.lblBudgetHead.Name = "lblBudgetHead";
      this.lblBudgetHead.RightToLeft = RightToLeft.No;
      this.lblBudgetHead.Size = new Size(95, 13);
      this.lblBudgetHead.TabIndex = 186;
      this.lblBudgetHead.Text = "Budgeted Hours";
      this.lblBudgetHead.TextAlign = ContentAlignment.TopRight;
      this.lblBudgetHead.Visible = false;
      // 
      // _lblOverBudget_3
      // 
      this._lblOverBudget_3.BackColor = Color.White;
      this._lblOverBudget_3.Cursor = Cursors.Default;
      this._lblOverBudget_3.Enabled = false;
      this._lblOverBudget_3.Font = new Font("Tahoma", 8.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
      this._lblOverBudget_3.ForeColor = Color.Black;
      this._lblOverBudget_3.Location = new Point(338, 82);
      this._lblOverBudget_3.Name = "_lblOverBudget_3";
      this._lblOverBudget_3.RightToLeft = RightToLeft.No;
      this._lblOverBudget_3.Size = new Size(85, 13);
      this._lblOverBudget_3.TabIndex = 185;
      this._lblOverBudget_3.Text = "Over3";
      this._lblOverBudget_3.TextAlign = ContentAlignment.TopRight;
      // 
      // _lblCodeName_3
      // 
      this._lblCodeName_3.BackColor = Color.White;
      this._lblCodeName_3.Cursor = Cursors.Default;
      this._lblCodeName_3.Enabled = false;
      this._lblCodeName_3.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
      this._lblCodeName_3.ForeColor = Color.Black;
      this._lblCodeName_3.Location = new Point(6, 82);
      this._lblCodeName_3.Name = "_lblCodeName_3";
      this._lblCodeName_3.RightToLeft = RightToLeft.No;
      this._lblCodeName_3.Size = new Size(135, 13);
      this._lblCodeName_3.TabIndex = 166;
      this._lblCodeName_3.Text = "Cost Code 3";
      this._lblCodeName_3.UseMnemonic = false;
      // 
      // _lblCodeName_2
      // 
      this._lblCodeName_2.BackColor = Color.White;
      this._lblCodeName_2.Cursor = Cursors.Default;
      this._lblCodeName_2.Enabled = false;
      this._lblCodeName_2.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
      this._lblCodeName_2.ForeColor = Color.Black;
      this._lblCodeName_2.Location = new Point(6, 62);
      this._lblCodeName_2.Name = "_lblCodeName_2";
      this._lblCodeName_2.RightToLeft = RightToLeft.No;
      this._lblCodeName_2.Size = new Size(135, 13);
      this._lblCodeName_2.TabIndex = 168;
      this._lblCodeName_2.Text = "Cost Code 2";
      this._lblCodeName_2.UseMnemonic = false;
      // 
      // _lblCodeName_1
      // 
      this._lblCodeName_1.BackColor = Color.White;
      this._lblCodeName_1.Cursor = Cursors.Default;
      this._lblCodeName_1.Enabled = false;
      this._lblCodeName_1.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
      this._lblCodeName_1.ForeColor = Color.Black;
      this._lblCodeName_1.Location = new Point(6, 42);
      this._lblCodeName_1.Name = "_lblCodeName_1";
      this._lblCodeName_1.RightToLeft = RightToLeft.No;
      this._lblCodeName_1.Size = new Size(135, 13);
      this._lblCodeName_1.TabIndex = 170;
      this._lblCodeName_1.Text = "Cost Code 1";
      this._lblCodeName_1.UseMnemonic = false;
      // 
      // _lblBudget_3
      // 
      this._lblBudget_3.BackColor = Color.White;
      this._lblBudget_3.Cursor = Cursors.Default;
      this._lblBudget_3.Enabled = false;
      this._lblBudget_3.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
      this._lblBudget_3.ForeColor = Color.Black;
      this._lblBudget_3.Location = new Point(151, 82);
      this._lblBudget_3.Name = "_lblBudget_3";
      this._lblBudget_3.RightToLeft = RightToLeft.No;
      this._lblBudget_3.Size = new Size(85, 13);
      this._lblBudget_3.TabIndex = 161;
      this._lblBudget_3.Text = "Budget3";
      this._lblBudget_3.TextAlign = ContentAlignment.TopRight;
      // 
      // _lblOverBudget_2
      // 
      this._lblOverBudget_2.BackColor = Color.White;
      this._lblOverBudget_2.Cursor = Cursors.Default;
      this._lblOverBudget_2.Enabled = false;
      this._lblOverBudget_2.Font = new Font("Tahoma", 8.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
      this._lblOverBudget_2.ForeColor = Color.Black;
      this._lblOverBudget_2.Location = new Point(338, 62);
      this._lblOverBudget_2.Name = "_lblOverBudget_2";
      this._lblOverBudget_2.RightToLeft = RightToLeft.No;
      this._lblOverBudget_2.Size = new Size(85, 13);
      this._lblOverBudget_2.TabIndex = 174;
      this._lblOverBudget_2.Text = "Over2";
      this._lblOverBudget_2.TextAlign = ContentAlignment.TopRight;
      // 
      // _lblBudget_2
      // 
      this._lblBudget_2.BackColor = Color.White;
      this._lblBudget_2.Cursor = Cursors.Default;
      this._lblBudget_2.Enabled = false;
      this._lblBudget_2.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
      this._lblBudget_2.ForeColor = Color.Black;
      this._lblBudget_2.Location = new Point(151, 62);
      this._lblBudget_2.Name = "_lblBudget_2";
      this._lblBudget_2.RightToLeft = RightToLeft.No;
      this._lblBudget_2.Size = new Size(85, 13);
      this._lblBudget_2.TabIndex = 163;
      this._lblBudget_2.Text = "Budget2";
      this._lblBudget_2.TextAlign = ContentAlignment.TopRight;
      // 
      // _lblBudget_1
      // 
      this._lblBudget_1.BackColor = Color.White;
      this._lblBudget_1.Cursor = Cursors.Default;
      this._lblBudget_1.Enabled = false;
      this._lblBudget_1.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
      this._lblBudget_1.ForeColor = Color.Black;
      this._lblBudget_1.Location = new Point(151, 42);
      this._lblBudget_1.Name = "_lblBudget_1";
      this._lblBudget_1.RightToLeft = RightToLeft.No;
      this._lblBudget_1.Size = new Size(85, 13);
      this._lblBudget_1.TabIndex = 165;
      this._lblBudget_1.Text = "Budget1";
      this._lblBudget_1.TextAlign = ContentAlignment.TopRight;
      // 
      // lblNoJobsFound
      // 
      this.lblNoJobsFound.BackColor = Color.White;
      this.lblNoJobsFound.Cursor = Cursors.Default;
      this.lblNoJobsFound.Font = new Font("Tahoma", 8.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
      this.lblNoJobsFound.ForeColor = Color.Black;
      this.lblNoJobsFound.Location = new Point(6, 7);
      this.lblNoJobsFound.Name = "lblNoJobsFound";
      this.lblNoJobsFound.RightToLeft = RightToLeft.No;
      this.lblNoJobsFound.Size = new Size(360, 15);
      this.lblNoJobsFound.TabIndex = 195;
      this.lblNoJobsFound.Tag = "ND";
      this.lblNoJobsFound.Text = "No jobs found ";
      this.lblNoJobsFound.Visible = false;
      // 
      // JobHoursOverBudget
      // 
      this.AutoScaleDimensions = new SizeF(6F, 13F);
      this.AutoScaleMode = AutoScaleMode.Font;
      this.Controls.Add(this.JobHoursOverBudgetPanel);
      this.Name = "JobHoursOverBudget";
      this.OtherLinkText = "Show All in Report";
      this.PanelType = eDashboardPanelType.JobHoursOverBudget;
      this.ShowEdit = true;
      this.ShowHelp = true;
      this.Size = new Size(433, 189);
      this.TitleText = "Job Hours Over Budget";
      this.PanelEditClicked += new DashboardPanelEditClickEventHandler(this.JobHoursOverBudget_PanelEditClicked);
      this.PanelOtherLinkClicked += new DashboardPanelOtherLinkClickEventHandler(this.JobHoursOverBudget_PanelOtherLinkClicked);
      this.PanelHelpClicked += new DashboardPanelHelpClickEventHandler(this.JobHoursOverBudget_PanelHelpClicked);
      this.TitleMouseDown += new DashboardPanelTitleMouseDownEventHandler(this.JobHoursOverBudget_TitleMouseDown);
      this.Leave += new EventHandler(this.JobHoursOverBudget_Leave);
      this.MouseLeave += new EventHandler(this.JobHoursOverBudget_MouseLeave);
      this.Controls.SetChildIndex(this.JobHoursOverBudgetPanel, 0);
      this.JobHoursOverBudgetPanel.ResumeLayout(false);
      this.ResumeLayout(false);
    }


    /// <summary>
    /// Fills budget slots 1 to 6 so rows can be addressed by number; slot 0 is left null.
    /// </summary>
    private void InitializelblBudget()
    {
      lblBudget[1] = _lblBudget_1;
      lblBudget[2] = _lblBudget_2;
      lblBudget[3] = _lblBudget_3;
      lblBudget[4] = _lblBudget_4;
      lblBudget[5] = _lblBudget_5;
      lblBudget[6] = _lblBudget_6;
    }


    /// <summary>
    /// Fills code name slots 1 to 6; CreateZones and AddZone read these labels' text, tag and
    /// bounds.
    /// </summary>
    private void InitializelblCodeName()
    {
      lblCodeName[1] = _lblCodeName_1;
      lblCodeName[2] = _lblCodeName_2;
      lblCodeName[3] = _lblCodeName_3;
      lblCodeName[4] = _lblCodeName_4;
      lblCodeName[5] = _lblCodeName_5;
      lblCodeName[6] = _lblCodeName_6;
    }


    /// <summary>
    /// Fills over-budget slots 1 to 6; AddZone uses their right and bottom edges to size each drill
    /// rectangle.
    /// </summary>
    private void InitializelblOverBudget()
    {
      lblOverBudget[1] = _lblOverBudget_1;
      lblOverBudget[2] = _lblOverBudget_2;
      lblOverBudget[3] = _lblOverBudget_3;
      lblOverBudget[4] = _lblOverBudget_4;
      lblOverBudget[5] = _lblOverBudget_5;
      lblOverBudget[6] = _lblOverBudget_6;
    }


    /// <summary>
    /// Fills actual hours slots 1 to 6, matching the row numbering of the other three arrays.
    /// </summary>
    private void InitializelblActual()
    {
      lblActual[1] = _lblActual_1;
      lblActual[2] = _lblActual_2;
      lblActual[3] = _lblActual_3;
      lblActual[4] = _lblActual_4;
      lblActual[5] = _lblActual_5;
      lblActual[6] = _lblActual_6;
    }
  }
#endregion
}
