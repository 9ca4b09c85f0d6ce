/*
 * Shows the six service customers with the largest invoiced totals and lets the user drill into
 * one with the mouse or keyboard. Populate drives the flow: QueryCustomers sums invoice amounts
 * per customer into Customer values, LoadCustomers sorts them largest first and fills up to six
 * label rows, and CreateZones registers a drill zone with the shared DashboardDrillZoneManager for
 * each filled row. _currentZone holds the selection. Mouse moves, Tab keys and the first/last
 * calls set it, Paint highlights it, Click or Return drills into it, and leave events clear it.
 * The label arrays are filled by the constructor and must be in place before any data call.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ZalriRix.DataAccess;
using ZalriRix.HelpViewer;
using ZalriRix.MasterBuilder.AppInit;
using ZalriRix.MasterBuilder.Forms.Main;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.StringUtilities;

namespace ZalriRix.MasterBuilder.CodePort.Controls.DashboardPanels.AR
{
  public class TopServiceCustomers : DashboardPanel, IDashboard
  {
    /// <summary>
    /// Pairs a customer number with its summed invoice amount. CompareTo is used by ArrayList.Sort
    /// in LoadCustomers.
    /// </summary>
    private struct Customer : IComparable
    {
      decimal _custNum;
      decimal _invoiced;

      public Customer(decimal vndNum, decimal invoiced)
      {
        this._custNum = vndNum;
        this._invoiced = invoiced;
      }

      public decimal CustNum
      {
        get { return _custNum; }
      }

      public decimal Invoiced
      {
        get { return _invoiced; }
      }

      public int CompareTo(object obj)
      {
        if (obj == null)
          return 1;

        Customer otherVendor = (Customer)obj;
        // Negating the decimal comparison reverses the order. With this at 250 and the other at
        // 900, CompareTo gives -1, which becomes 1, so 250 sorts after 900.
        return -1 * this._invoiced.CompareTo(otherVendor._invoiced);
      }
    }

    public event TabPanelCurrentPanelMisMatchEventHandler TabPanelCurrentPanelMisMatchEvent;

    /// <summary>
    /// Padding in pixels around each drill zone, scaled by dpiFactor. At a factor of 1.5 the
    /// truncated value is 6.
    /// </summary>
    private readonly int _buffer = (int)(4.0 * GlobalConstants.dpiFactor);

    private DashboardPanelZone _currentZone;
    /// <summary>
    /// Highest tab index created by CreateZones. SetToLastDrillZone selects this zone.
    /// </summary>
    private int _lastZoneTabIndex;

    private IContainer components;
    private DoubleBufferPanel TopCustomerPanel;
    private DashboardLabel _lblCustomer_1;
    private DashboardLabel _lblInvoiced_1;
    private DashboardLabel _lblCustomer_6;
    private DashboardLabel _lblCustomer_5;
    private DashboardLabel _lblCustomer_4;
    private DashboardLabel _lblCustomer_3;
    private DashboardLabel _lblCustomer_2;
    private DashboardLabel _lblInvoiced_6;
    private DashboardLabel _lblInvoiced_5;
    private DashboardLabel _lblInvoiced_4;
    private DashboardLabel _lblInvoiced_3;
    private DashboardLabel _lblInvoiced_2;

    private string _panelGUID = string.Empty;
    public bool ShowEditState { get; set; }
    public bool ShowHelpState { get; set; }
    /// <summary>
    /// Length 7 so that indexes 1 to 6 match both the row number and the zone tab index. Element 0
    /// is never assigned.
    /// </summary>
    public DashboardLabel[] lblCustomer = new DashboardLabel[7];
    public DashboardLabel[] lblInvoiced = new DashboardLabel[7];

    #region Constructor

    public TopServiceCustomers()
    {
      //This call is required by the Windows.Forms Designer.
      InitializeComponent();
      // These must follow InitializeComponent, because they copy the label fields that it creates.
      InitializelblInvoiced();
      InitializelblCustomer();
    }

    #endregion

    #region Properties

    public eDashboardPanelType DashboardPanelType
    {
      get { return PanelType; }
    }

    public string PanelGUID
    {
      get { return _panelGUID; }
      set
      {
        // Keeps the base class copy in step. Zones and manager lookups are keyed by this GUID.
        this.BasePanelGUID = value;
        this._panelGUID = value;
      }
    }

    #endregion

    #region Public Methods

    public void MakeFirstSelection()
    {
    }

    public void StopQuery()
    {
    }

    /// <summary>
    /// Labels are filled before CreateZones, because zones exist only for rows with invoiced text
    /// and are sized from the label positions.
    /// </summary>
    public void Populate(NorveTor.SQL.Connection connection)
    {
      LoadCustomers(connection);
      CreateZones();
      TopCustomerPanel.Invalidate();
    }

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
      // Saves the edit and help flags so ResetForPrinting can restore them. Each call should be
      // paired with a reset, since a second call would save the already cleared values.
      ShowEditState = this.ShowEdit;
      this.ShowEdit = false;
      ShowHelpState = this.ShowHelp;
      this.ShowHelp = false;
      IsPrinting = true;
      Invalidate(true);
    }

    public void ResetForPrinting()
    {
      this.ShowEdit = ShowEditState;
      this.ShowHelp = ShowHelpState;
      IsPrinting = false;
      Invalidate(true);
    }

    /// <summary>
    /// Forward Tab asks for the zone at the next tab index. When none exists, for example stepping
    /// from zone 4 when only zones 1 to 4 exist, the selection is cleared and NextPanel tells the
    /// caller to move on. Shift-Tab steps back the same way and returns PreviousPanel below index
    /// 1.
    /// </summary>
    public eDashboardPanelTabResult TabPressed(bool isShiftTab)
    {

      if (!isShiftTab) //tab forward
      {
        // With no selection, Tab starts at zone 1. A panel with no zones passes straight to the
        // next panel.
        if (_currentZone == null)
        {
          _currentZone = DashboardDrillZoneManager.DefInstance.GetZoneByTabIndex(PanelGUID, 1);

          if (_currentZone != null)
          {
            TopCustomerPanel.Invalidate();
            PositionCursorToZone();
            return eDashboardPanelTabResult.OK;
          }
          CleanUp();
          return eDashboardPanelTabResult.NextPanel;
        }


        _currentZone = DashboardDrillZoneManager.DefInstance.GetZoneByTabIndex(PanelGUID, _currentZone.TabIndex + 1);
        if (_currentZone != null)
        {
          TopCustomerPanel.Invalidate();
          PositionCursorToZone();
          return eDashboardPanelTabResult.OK;
        }
        CleanUp();
        return eDashboardPanelTabResult.NextPanel;

      }

      //shift-tab backward

      if (_currentZone == null)
      {
        return eDashboardPanelTabResult.PreviousPanel;
      }


      _currentZone = DashboardDrillZoneManager.DefInstance.GetZoneByTabIndex(PanelGUID, _currentZone.TabIndex - 1);
      if (_currentZone != null)
      {
        TopCustomerPanel.Invalidate();
        PositionCursorToZone();
        return eDashboardPanelTabResult.OK;
      }

      CleanUp();
      return eDashboardPanelTabResult.PreviousPanel;
    }

    public void ClearData()
    {
      ClearCustomers();
    }

    #endregion

    #region Private Methods

    private void CreateZones()
    {
      // Existing zones for this panel are dropped first, so repeated Populate calls do not stack
      // duplicates.
      DashboardDrillZoneManager.DefInstance.RemoveDrillZones(PanelGUID);

      for (int i = 1; i <= 6; i++)
      {
        // An empty amount means no customer fills this row, so no zone is made. This happens with
        // fewer than six customers or after ClearCustomers.
        if (lblInvoiced[i].Text.Length > 0)
        {
          this.AddZone(i);
          _lastZoneTabIndex = i;
        }

      }

    }

    private void AddZone(int zoneIndex)
    {
      var zone = new DashboardPanelZone();
      zone.TabIndex = zoneIndex;
      // The zone ID is the customer number that LoadCustomers stores in the label Tag.
      zone.ID = lblCustomer[zoneIndex].Tag.ToString();
      zone.DashboardType = eDashboardPanelType.TopServiceCustomers;
      zone.PanelGUID = PanelGUID;
      zone.DashboardDrillType = eDashboardDrillType.TopServiceCustomers;
      // The rectangle spans from the customer label's left edge to the amount label's right edge,
      // padded on every side. For row 1 with a buffer of 4, Left is 17, Top is 4, Width is
      // 178-21+100+8=265 and Height is 21.
      zone.Left = this.lblCustomer[zoneIndex].Left - this._buffer;
      zone.Top = this.lblCustomer[zoneIndex].Top - this._buffer;
      zone.Width = this.lblInvoiced[zoneIndex].Left - this.lblCustomer[zoneIndex].Left + this.lblInvoiced[zoneIndex].Width + _buffer * 2;
      zone.Height = this.lblInvoiced[zoneIndex].Height + this._buffer * 2;
      DashboardDrillZoneManager.DefInstance.DashboardZones.Add(zone);
    }

    private void HighlightZone(DashboardPanelZone mouseZone, Graphics gfx)
    {
      // With no zone, the default cursor is restored and nothing is highlighted.
      if (mouseZone == null)
      {
        Cursor = Cursors.Default;
        return;
      }

      Cursor = DrillCursor;
      // Highlighting makes this panel current. If the tab panel disagrees, the mismatch event is
      // raised with the manager's tab token.
      DashboardPanelManager.DefInstance.SetCurrentPanel(PanelGUID, false);
      if (DashboardPanelManager.DefInstance.IsTabPanelCurrentPanelMisMatch())
        TabPanelCurrentPanelMisMatchEvent(DashboardPanelManager.DefInstance.TabToken);

      DashboardDrillZoneManager.DefInstance.HighlightDashboardDrillZone(mouseZone, gfx);
    }

    private void DrillDown()
    {
      if (_currentZone != null)
      {
        // The cancel control is shown only while the drill-down runs.
        MyDashboard.DefInstance.ShowCancel();
        DashboardDrillZoneManager.DefInstance.RunZoneDrillDown(_currentZone);
        MyDashboard.DefInstance.HideCancel();
      }
    }

    private void PositionCursorToZone()
    {
      if (_currentZone != null)
      {
        //The difference in height/width is a border surrounding the user's actual working area; need to account for this
        int verticalBar = (ParentForm.Height - ParentForm.ClientRectangle.Height);
        int horizontalBar = (ParentForm.Width - ParentForm.ClientRectangle.Width);
        // The screen point is the form origin plus the border difference, this panel's location,
        // TopCustomerPanel's offset and the zone's top-left corner. The cursor lands on that
        // corner.
        Cursor.Position = new Point(
          ParentForm.Left + (Left + (horizontalBar + TopCustomerPanel.Left) + _currentZone.Left),
          ParentForm.Top + (Top + verticalBar + TopCustomerPanel.Top + _currentZone.Top));

      }



    }

    #endregion

    #region Event Handlers

    private void TopCustomersPanel_MouseMove(object sender, MouseEventArgs e)
    {
      // Mouse coordinates are relative to TopCustomerPanel, the same space as the zone rectangles
      // built from label positions.
      _currentZone = DashboardDrillZoneManager.DefInstance.GetMouseZone(PanelGUID, e.X, e.Y);
      TopCustomerPanel.Invalidate();
    }

    private void TopCustomersPanel_Click(object sender, EventArgs e)
    {
      DrillDown();
    }

    private void TopServiceCustomers_MouseLeave(object sender, EventArgs e)
    {
      CleanUp();
    }

    private void TopServiceCustomers_Leave(object sender, EventArgs e)
    {
      CleanUp();
    }

    private void TopCustomersPanel_MouseLeave(object sender, EventArgs e)
    {
      CleanUp();
    }

    private void TopCustomersPanel_Paint(object sender, PaintEventArgs e)
    {
      Graphics gfx = e.Graphics;
      // The panel is cleared to white on each paint, then the current zone's highlight is drawn
      // over it.
      gfx.Clear(Color.White);
      HighlightZone(_currentZone, gfx);
    }

    private void TopCustomersPanel_Leave(object sender, EventArgs e)
    {
      CleanUp();
    }

    private void TopServiceCustomers_TitleMouseDown(object sender, MouseEventArgs e)
    {
      OnMouseDownPanelTitle(sender, new PanelTitleMouseDownEventArgs(e.X, e.Y, PanelGUID));
    }

    private void TopServiceCustomers_PanelHelpClicked(object sender)
    {

      // The help manager is disposed as soon as the topic is shown.
      using (var helpManager = new HelpManager(HelpSystem.RalviZo, AppInit.GateKeeper.GetProductEdition()))
      {
        helpManager.ShowHelp((int)HelpTopic.dshTopCustomAR);
      }
    }

    #endregion

    #region Data
    private void ClearCustomers()
    {
      // Empty text makes CreateZones skip these rows, and an empty Tag leaves no stale customer
      // number behind.
      for (int i = 1; i <= 6; i++)
      {
        lblInvoiced[i].Text = "";
        lblCustomer[i].Text = "";
        lblCustomer[i].Tag = "";
      }


    }

    private void LoadCustomers(NorveTor.SQL.Connection connection)
    {
      // The wait cursor covers the query and the per-customer name lookups, and is reset at the
      // end.
      System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;

      // Get Customers With Invoices
      ArrayList customers = QueryCustomers(connection);

      // Sort Lines
      customers.Sort();

      // Populate customer lines
      int i = 0;

      foreach (Customer customer in customers)
      {
        i += 1;
        // Only the first six sorted customers are shown. The seventh ends the loop.
        if (i < 7)
        {
          // Each displayed customer costs one extra lookup of clnnme in reccln by recnum.
          string custnme = MiddleMan.GetField(connection, "reccln", "clnnme", customer.CustNum.ToString(), "recnum");
          lblCustomer[i].Text = custnme;
          lblCustomer[i].Tag = customer.CustNum.ToString();
          lblInvoiced[i].Text = MBString.Str_Fmt_Num(customer.Invoiced, 2);
        }
        else
        {
          break;
        }


      }

      System.Windows.Forms.Cursor.Current = Cursors.Default;
    }

    // Get data from database
    private ArrayList QueryCustomers(NorveTor.SQL.Connection connection)
    {
      ArrayList customers = new ArrayList();

      string criteria = "reccln.recnum,srvinv.invttl,srvinv.recnum";
      // Status 5 invoices are excluded. Ordering by srvinv.clnnum keeps each customer's rows
      // adjacent, which the grouping loop below relies on.
      string sqlString = "Select " + criteria + " From srvinv,reccln,srvinv inner join reccln on srvinv.clnnum = reccln.recnum Where srvinv.status <> 5 Order By srvinv.clnnum";

      String[] StrRecord = new String[4];

      var rowData = MiddleMan_Extensions.ReadData(connection, sqlString);
      var fieldData = rowData.GetFieldData();
      int i = 0;
      // Each pass of the outer loop starts a group at row i. The inner loop adds field 2 while
      // field 1 still matches, and uses -1 at the end of data to stop. For example, rows (7,100),
      // (7,50), (9,30) yield 150 for customer 7 and 30 for customer 9.
      while (i < fieldData.Count())
      {
        StrRecord = MBString.ConvertToStringArray(fieldData[i]);

        decimal sum;
        sum = 0;
        decimal reccln = MBString.Str_Num_Val(StrRecord[1]);
        decimal currentReccln = reccln;


        while (i < fieldData.Count() && currentReccln == reccln)
        {
          sum += MBString.Str_Num_Val(StrRecord[2]);
          i = i + 1;
          if (i < fieldData.Count())
          {
            StrRecord = MBString.ConvertToStringArray(fieldData[i]);
            currentReccln = MBString.Str_Num_Val(StrRecord[1]);
          }
          else
          {
            currentReccln = -1;
          }
        }

        // Customers whose amounts net to zero are left out.
        if (sum != 0)
        {
          customers.Add(new Customer(reccln, sum));
        }
      }

      return customers;
    }

    #endregion

    #region Designer

    protected override void Dispose(bool disposing)
    {
      // Disposing the container disposes the panel and labels that were created with it.
      if (disposing && components != null)
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// Six rows sit 25 pixels apart starting at y 8. Names are at x 21 and amounts are
    /// right-aligned at x 178, which is the geometry AddZone measures.
    /// </summary>
    private void InitializeComponent()
    {
      this.components = new Container();
      this.TopCustomerPanel = new DoubleBufferPanel(this.components);
      this._lblCustomer_1 = new DashboardLabel(this.components);
      this._lblInvoiced_1 = new DashboardLabel(this.components);
      this._lblCustomer_6 = new DashboardLabel(this.components);
      this._lblCustomer_5 = new DashboardLabel(this.components);
      this._lblCustomer_4 = new DashboardLabel(this.components);
      this._lblCustomer_3 = new DashboardLabel(this.components);
      this._lblCustomer_2 = new DashboardLabel(this.components);
      this._lblInvoiced_6 = new DashboardLabel(this.components);
      this._lblInvoiced_5 = new DashboardLabel(this.components);
      this._lblInvoiced_4 = new DashboardLabel(this.components);
      this._lblInvoiced_3 = new DashboardLabel(this.components);
      this._lblInvoiced_2 = new DashboardLabel(this.components);
      this.TopCustomerPanel.SuspendLayout();
      this.SuspendLayout();
      //
      // TopCustomerPanel
      //
      this.TopCustomerPanel.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
      this.TopCustomerPanel.Controls.Add(this._lblCustomer_1);
      this.TopCustomerPanel.Controls.Add(this._lblInvoiced_1);
      this.TopCustomerPanel.Controls.Add(this._lblCustomer_6);
      this.TopCustomerPanel.Controls.Add(this._lblCustomer_5);
      this.TopCustomerPanel.Controls.Add(this._lblCustomer_4);
      this.TopCustomerPanel.Controls.Add(this._lblCustomer_3);
      this.TopCustomerPanel.Controls.Add(this._lblCustomer_2);
      this.TopCustomerPanel.Controls.Add(this._lblInvoiced_6);
      this.TopCustomerPanel.Controls.Add(this._lblInvoiced_5);
      this.TopCustomerPanel.Controls.Add(this._lblInvoiced_4);
      this.TopCustomerPanel.Controls.Add(this._lblInvoiced_3);
      this.TopCustomerPanel.Controls.Add(this._lblInvoiced_2);
      this.TopCustomerPanel.Location = new Point(3, 26);
      this.TopCustomerPanel.Name = "TopCustomerPanel";
      this.TopCustomerPanel.Size = new Size(281, 160);
      this.TopCustomerPanel.TabIndex = 164;
      this.TopCustomerPanel.Click += new EventHandler(this.TopCustomersPanel_Click);
      this.TopCustomerPanel.Paint += new PaintEventHandler(this.TopCustomersPanel_Paint);
      this.TopCustomerPanel.Leave += new EventHandler(this.TopCustomersPanel_Leave);
      this.TopCustomerPanel.MouseLeave += new EventHandler(this.TopCustomersPanel_MouseLeave);
      this.TopCustomerPanel.MouseMove += new MouseEventHandler(this.TopCustomersPanel_MouseMove);
      //
      // _lblCustomer_1
      //
      this._lblCustomer_1.BackColor = Color.White;
      this._lblCustomer_1.Enabled = false;
      this._lblCustomer_1.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
      this._lblCustomer_1.ForeColor = Color.Black;
      this._lblCustomer_1.Location = new Point(21, 8);
      this._lblCustomer_1.Name = "_lblCustomer_1";
      this._lblCustomer_1.Size = new Size(135, 13);
      this._lblCustomer_1.TabIndex = 14;
      this._lblCustomer_1.Text = "Customer1";
      //
      // _lblInvoiced_1
      //
      this._lblInvoiced_1.BackColor = Color.White;
      this._lblInvoiced_1.Enabled = false;
      this._lblInvoiced_1.Font = new Font("Tahoma", 8.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
      this._lblInvoiced_1.ForeColor = Color.Black;
      this._lblInvoiced_1.Location = new Point(178, 8);
      this._lblInvoiced_1.Name = "_lblInvoiced_1";
      this._lblInvoiced_1.Size = new Size(100, 13);
      this._lblInvoiced_1.TabIndex = 13;
      this._lblInvoiced_1.Text = "Invoiced1";
      this._lblInvoiced_1.TextAlign = ContentAlignment.TopRight;
      //
      // _lblCustomer_6
      //
      this._lblCustomer_6.BackColor = Color.White;
      this._lblCustomer_6.Enabled = false;
      this._lblCustomer_6.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
      this._lblCustomer_6.ForeColor = Color.Black;
      this._lblCustomer_6.Location = new Point(21, 133);
      this._lblCustomer_6.Name = "_lblCustomer_6";
      this._lblCustomer_6.Size = new Size(135, 13);
      this._lblCustomer_6.TabIndex = 12;
      this._lblCustomer_6.Text = "Customer6";
      //
      // _lblCustomer_5
      //
      this._lblCustomer_5.BackColor = Color.White;
      this._lblCustomer_5.Enabled = false;
      this._lblCustomer_5.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
      this._lblCustomer_5.ForeColor = Color.Black;
      this._lblCustomer_5.Location = new Point(21, 108);
      this._lblCustomer_5.Name = "_lblCustomer_5";
      this._lblCustomer_5.Size = new Size(135, 13);
      this._lblCustomer_5.TabIndex = 11;
      this._lblCustomer_5.Text = "Customer5";
      //
      // _lblCustomer_4
      //
      this._lblCustomer_4.BackColor = Color.White;
      this._lblCustomer_4.Enabled = false;
      this._lblCustomer_4.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
      this._lblCustomer_4.ForeColor = Color.Black;
      this._lblCustomer_4.Location = new Point(21, 83);
      this._lblCustomer_4.Name = "_lblCustomer_4";
      this._lblCustomer_4.Size = new Size(135, 13);
      this._lblCustomer_4.TabIndex = 10;
      this._lblCustomer_4.Text = "Customer4";
      //
      // _lblCustomer_3
      //
      this._lblCustomer_3.BackColor = Color.White;
      this._lblCustomer_3.Enabled = false;
      this._lblCustomer_3.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
      this._lblCustomer_3.ForeColor = Color.Black;
      this._lblCustomer_3.Location = new Point(21, 58);
      this._lblCustomer_3.Name = "_lblCustomer_3";
      this._lblCustomer_3.Size = new Size(135, 13);
      this._lblCustomer_3.TabIndex = 9;
      this._lblCustomer_3.Text = "Customer3";
      //
      // _lblCustomer_2
      //
      this._lblCustomer_2.BackColor = Color.White;
      this._lblCustomer_2.Enabled = false;
      this._lblCustomer_2.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
      this._lblCustomer_2.ForeColor = Color.Black;
      this._lblCustomer_2.Location = new Point(21, 33);
      this._lblCustomer_2.Name = "_lblCustomer_2";
      this._lblCustomer_2.Size = new Size(135, 13);
      this._lblCustomer_2.TabIndex = 8;
      this._lblCustomer_2.Text = "Customer2";
      //
      // _lblInvoiced_6
      //
      this._lblInvoiced_6.BackColor = Color.White;
      this._lblInvoiced_6.Enabled = false;
      this._lblInvoiced_6.Font = new Font("Tahoma", 8.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
      this._lblInvoiced_6.ForeColor = Color.Black;
      this._lblInvoiced_6.Location = new Point(178, 133);
      this._lblInvoiced_6.Name = "_lblInvoiced_6";
      this._lblInvoiced_6.Size = new Size(100, 13);
      this._lblInvoiced_6.TabIndex = 6;
      this._lblInvoiced_6.Text = "Invoiced6";
      this._lblInvoiced_6.TextAlign = ContentAlignment.TopRight;
      //
      // _lblInvoiced_5
      //
      this._lblInvoiced_5.BackColor = Color.White;
      this._lblInvoiced_5.Enabled = false;
      this._lblInvoiced_5.Font = new Font("Tahoma", 8.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
      this._lblInvoiced_5.ForeColor = Color.Black;
      this._lblInvoiced_5.Location = new Point(178, 108);
      this._lblInvoiced_5.Name = "_lblInvoiced_5";
      this._lblInvoiced_5.Size = new Size(100, 13);
      this._lblInvoiced_5.TabIndex = 5;
      this._lblInvoiced_5.Text = "Invoiced5";
      this._lblInvoiced_5.TextAlign = ContentAlignment.TopRight;
      //
      // _lblInvoiced_4
      //
      this._lblInvoiced_4.BackColor = Color.White;
      this._lblInvoiced_4.Enabled = false;
      this._lblInvoiced_4.Font = new Font("Tahoma", 8.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
      this._lblInvoiced_4.ForeColor = Color.Black;
      this._lblInvoiced_4.Location = new Point(178, 83);
      this._lblInvoiced_4.Name = "_lblInvoiced_4";
      this._lblInvoiced_4.Size = new Size(100, 13);
      this._lblInvoiced_4.TabIndex = 4;
      this._lblInvoiced_4.Text = "Invoiced4";
      this._lblInvoiced_4.TextAlign = ContentAlignment.TopRight;
      //
      // _lblInvoiced_3
      //
      this._lblInvoiced_3.BackColor = Color.White;
      this._lblInvoiced_3.Enabled = false;
      this._lblInvoiced_3.Font = new Font("Tahoma", 8.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
      this._lblInvoiced_3.ForeColor = Color.Black;
      this._lblInvoiced_3.Location = new Point(178, 58);
      this._lblInvoiced_3.Name = "_lblInvoiced_3";
      this._lblInvoiced_3.Size = new Size(100, 13);
      this._lblInvoiced_3.TabIndex = 3;
      this._lblInvoiced_3.Text = "Invoiced3";
      this._lblInvoiced_3.TextAlign = ContentAlignment.TopRight;
      //
      // _lblInvoiced_2
      //
      this._lblInvoiced_2.BackColor = Color.White;
      this._lblInvoiced_2.Enabled = false;
      this._lblInvoiced_2.Font = new Font("Tahoma", 8.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
      this._lblInvoiced_2.ForeColor = Color.Black;
      this._lblInvoiced_2.Location = new Point(178, 33);
      this._lblInvoiced_2.Name = "_lblInvoiced_2";
      this._lblInvoiced_2.Size = new Size(100, 13);
      this._lblInvoiced_2.TabIndex = 2;
      this._lblInvoiced_2.Text = "Invoiced2";
      this._lblInvoiced_2.TextAlign = ContentAlignment.TopRight;
      //
      // TopServiceCustomers
      //
      this.AutoScaleDimensions = new SizeF(6F, 13F);
      this.AutoScaleMode = AutoScaleMode.Font;
      this.Controls.Add(this.TopCustomerPanel);
      this.Name = "TopServiceCustomers";
      this.PanelType = eDashboardPanelType.TopServiceCustomers;
      this.ShowHelp = true;
      this.Size = new Size(287, 189);
      this.TitleText = "Top Service Customers";
      this.PanelHelpClicked += new DashboardPanelHelpClickEventHandler(this.TopServiceCustomers_PanelHelpClicked);
      this.TitleMouseDown += new DashboardPanelTitleMouseDownEventHandler(this.TopServiceCustomers_TitleMouseDown);
      this.Leave += new EventHandler(this.TopServiceCustomers_Leave);
      this.MouseLeave += new EventHandler(this.TopServiceCustomers_MouseLeave);
      this.Controls.SetChildIndex(this.TopCustomerPanel, 0);
      this.TopCustomerPanel.ResumeLayout(false);
      this.ResumeLayout(false);
    }

    #endregion

    #region Initialize

    /// <summary>
    /// Maps row numbers 1 to 6 onto the amount labels.
    /// </summary>
    private void InitializelblInvoiced()
    {
      lblInvoiced[1] = _lblInvoiced_1;
      lblInvoiced[2] = _lblInvoiced_2;
      lblInvoiced[3] = _lblInvoiced_3;
      lblInvoiced[4] = _lblInvoiced_4;
      lblInvoiced[5] = _lblInvoiced_5;
      lblInvoiced[6] = _lblInvoiced_6;

    }


    /// <summary>
    /// Maps row numbers 1 to 6 onto the customer labels, whose Tag later carries the customer
    /// number.
    /// </summary>
    private void InitializelblCustomer()
    {
      lblCustomer[1] = _lblCustomer_1;
      lblCustomer[2] = _lblCustomer_2;
      lblCustomer[3] = _lblCustomer_3;
      lblCustomer[4] = _lblCustomer_4;
      lblCustomer[5] = _lblCustomer_5;
      lblCustomer[6] = _lblCustomer_6;

    }
    #endregion
  }
}
