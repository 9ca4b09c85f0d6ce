/*
 * Shows a dashboard panel that lists up to six customers ranked by summed open invoice totals and
 * lets the user drill into one row by mouse or keyboard. Populate runs LoadCustomers, which takes
 * totals from QueryCustomers, sorts them and fills six label rows; CreateZones then registers one
 * drill zone per filled row with the shared DashboardDrillZoneManager, keyed by PanelGUID. Mouse
 * moves and Tab presses set _currentZone, every Paint highlights it, and Click or Return drills
 * into it. PanelGUID must be set before Populate, because zones are registered and looked up by
 * that value.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ZalriRix.MasterBuilder.UIManagement;
using NorveTor.SQL;
using ZalriRix.DataAccess;
using ZalriRix.StringUtilities;

namespace ZalriRix.MasterBuilder.CodePort.Controls.DashboardPanels.AR {
    public class TopCustomers : DashboardPanel, IDashboard {
        private DashboardPanelZone _currentZone;
        /// <summary>
        /// Padding in pixels added around each drill zone, scaled by the DPI factor; at a factor of
        /// 1.5 it is 6.
        /// </summary>
        private int _buffer = (int)(4 * GlobalConstants.dpiFactor);
        /// <summary>
        /// Highest tab index that the last CreateZones run gave a zone; SetToLastDrillZone jumps to
        /// it.
        /// </summary>
        private int _lastZoneTabIndex = 0;
        private string _panelGUID = string.Empty;

        /// <summary>
        /// Seven slots with slot 0 unused: the Initialize methods fill slots 1 to 6 with the
        /// designer labels, so every row loop runs 1 to 6 and a row number doubles as its zone tab
        /// index.
        /// </summary>
        public DashboardLabel[] lblCustomer = new DashboardLabel[7];
        public DashboardLabel[] lblInvoiced = new DashboardLabel[7];

        public event TabPanelCurrentPanelMisMatchEventHandler TabPanelCurrentPanelMisMatchEvent;

        public bool ShowEditState { get; set; }
        public bool ShowHelpState { get; set; }

        /// <summary>
        /// InitializeComponent must run first because the two array fillers copy label fields it
        /// creates; in the other order the arrays would hold nulls.
        /// </summary>
        public TopCustomers() {
            InitializeComponent();
            InitializelblInvoiced();
            InitializelblCustomer();
        }

        public eDashboardPanelType DashboardPanelType {
            get {
                return base.PanelType;
            }
        }

        public string PanelGUID {
            get {
                return _panelGUID;
            }
            // Writes the base GUID too, so the base panel and the zone lookups here use the same
            // key.
            set {
                base.BasePanelGUID = value;
                _panelGUID = value;
            }
        }

        public void MakeFirstSelection() {
        }

        public void StopQuery() {
        }

        /// <summary>
        /// Labels are filled before CreateZones because zones are only made for rows with invoiced
        /// text and take their bounds and ID from those labels.
        /// </summary>
        public void Populate(Connection connection) {
            LoadCustomers(connection);
            CreateZones();
            TopCustomerPanel.Invalidate();
        }

        /// <summary>
        /// Selects the zone with tab index 1, the top row; if the lookup yields null,
        /// PositionCursorToZone does nothing.
        /// </summary>
        public void SetToFirstDrillZone() {
            this._currentZone = DashboardDrillZoneManager.DefInstance.GetZoneByTabIndex(PanelGUID, 1);
            Invalidate(true);
            PositionCursorToZone();
        }

        public void SetToLastDrillZone() {
            this._currentZone = DashboardDrillZoneManager.DefInstance.GetZoneByTabIndex(PanelGUID, this._lastZoneTabIndex);
            Invalidate(true);
            PositionCursorToZone();
        }

        public void ReturnKeyPressed() {
            DrillDown();
        }

        public void CleanUp() {
            _currentZone = null;
            this.Invalidate(true);
        }

        /// <summary>
        /// Saves the edit and help flags before hiding them, so ResetForPrinting can restore them;
        /// calling Reset without this first restores whatever the saved properties hold.
        /// </summary>
        public void CleanForPrinting() {
            ShowEditState = base.ShowEdit;
            base.ShowEdit = false;
            ShowHelpState = base.ShowHelp;
            base.ShowHelp = false;
            IsPrinting = true;
            this.Invalidate(true);
        }

        public void ResetForPrinting() {
            base.ShowEdit = ShowEditState;
            base.ShowHelp = ShowHelpState;
            IsPrinting = false;
            this.Invalidate(true);
        }

        /// <summary>
        /// Steps through zones by tab index plus or minus one; when the lookup yields null the
        /// selection is cleared and the caller is told to move focus. Example with rows 1 to 3: Tab
        /// from 3 asks for 4, finds nothing and returns NextPanel. Shift-Tab with no selection goes
        /// straight to the previous panel instead of selecting the last row.
        /// </summary>
        public eDashboardPanelTabResult TabPressed(bool isShiftTab) {
            if (isShiftTab == false) {
                //Tab Pressed
                if (this._currentZone == null) {  //At beginning, bring up first tab position
                    this._currentZone = DashboardDrillZoneManager.DefInstance.GetZoneByTabIndex(PanelGUID, 1);
                    if (this._currentZone != null) {
                        this.TopCustomerPanel.Invalidate();
                        PositionCursorToZone();
                        return eDashboardPanelTabResult.OK;
                    } else {
                        CleanUp();
                        return eDashboardPanelTabResult.NextPanel;
                    }
                } else {
                    this._currentZone = DashboardDrillZoneManager.DefInstance.GetZoneByTabIndex(PanelGUID, this._currentZone.TabIndex + 1);
                    if (this._currentZone != null) {
                        this.TopCustomerPanel.Invalidate();
                        PositionCursorToZone();
                        return eDashboardPanelTabResult.OK;
                    } else {
                        CleanUp();
                        return eDashboardPanelTabResult.NextPanel;
                    }
                }
            } else {
                //Shift Tab Pressed
                if (this._currentZone == null) {  //At beginning, this needs to happen!
                    return eDashboardPanelTabResult.PreviousPanel;
                } else {
                    this._currentZone = DashboardDrillZoneManager.DefInstance.GetZoneByTabIndex(PanelGUID, this._currentZone.TabIndex - 1);
                    if (this._currentZone != null) {
                        this.TopCustomerPanel.Invalidate();
                        PositionCursorToZone();
                        return eDashboardPanelTabResult.OK;
                    } else {
                        CleanUp();
                        return eDashboardPanelTabResult.PreviousPanel;
                    }
                }
            }
        }

        public void ClearData() {
            ClearCustomers();
        }

        /// <summary>
        /// Old zones for this panel are removed first so repeated Populate calls do not stack
        /// duplicate zones; a row gets a zone only when its invoiced label has text.
        /// </summary>
        private void CreateZones() {
            DashboardDrillZoneManager.DefInstance.RemoveDrillZones(PanelGUID);

            for (int i = 1; i <= 6; i++) {
                if (this.lblInvoiced[i].Text.Length > 0) {   //If no Invoiced, there's no amount here
                    AddZone(i);
                    _lastZoneTabIndex = i;
                }
            }
        }

        /// <summary>
        /// The zone runs from the customer label's left edge to the invoiced label's right edge,
        /// padded by _buffer on each side. At designer sizes with a buffer of 4, row 1 gives Left
        /// 17, Top 4, Width (178-21)+100+8 = 265, Height 13+8 = 21. The ID is the customer number
        /// kept in the label Tag, carried in the zone for the drill-down.
        /// </summary>
        private void AddZone(int zoneIndex) {
            DashboardPanelZone zone = new DashboardPanelZone();
            zone.TabIndex = zoneIndex;
            zone.ID = lblCustomer[zoneIndex].Tag.ToString();
            zone.DashboardType = eDashboardPanelType.TopCustomers;
            zone.PanelGUID = PanelGUID;
            zone.DashboardDrillType = eDashboardDrillType.TopCustomers;
            zone.Left = lblCustomer[zoneIndex].Left - this._buffer;
            zone.Top = lblCustomer[zoneIndex].Top - this._buffer;
            zone.Width = (lblInvoiced[zoneIndex].Left - lblCustomer[zoneIndex].Left) + lblInvoiced[zoneIndex].Width + (this._buffer * 2);
            zone.Height = lblInvoiced[zoneIndex].Height + this._buffer * 2;
            DashboardDrillZoneManager.DefInstance.DashboardZones.Add(zone);
        }

        /// <summary>
        /// Runs on every paint. With no zone the cursor is reset; otherwise this panel is made
        /// current in the panel manager, a tab-panel mismatch is reported through the event with
        /// the manager's tab token, and the zone is drawn highlighted.
        /// </summary>
        private void HighlightZone(DashboardPanelZone mouseZone, Graphics gfx) {
            if (mouseZone == null) {
                Cursor = Cursors.Default;
            } else {
                Cursor = DrillCursor;
                DashboardPanelManager.DefInstance.SetCurrentPanel(PanelGUID, false);
                if (DashboardPanelManager.DefInstance.IsTabPanelCurrentPanelMisMatch()) {
                    TabPanelCurrentPanelMisMatchEvent.Invoke(DashboardPanelManager.DefInstance.TabToken);
                }
                DashboardDrillZoneManager.DefInstance.HighlightDashboardDrillZone(mouseZone, gfx);
            }
        }

        /// <summary>
        /// The drill-down is bracketed by showing and then hiding the main dashboard's cancel
        /// control; with no selected zone nothing runs.
        /// </summary>
        private void DrillDown() {
            if (this._currentZone != null) {
                ZalriRix.MasterBuilder.Forms.Main.MyDashboard.DefInstance.ShowCancel();
                DashboardDrillZoneManager.DefInstance.RunZoneDrillDown(this._currentZone);
                ZalriRix.MasterBuilder.Forms.Main.MyDashboard.DefInstance.HideCancel();
            }
        }

        /// <summary>
        /// Converts the zone's panel-relative corner to screen coordinates by adding the offsets of
        /// the form, this control and the inner panel, plus the form's outer size minus its client
        /// size for the frame. Example: form at (100,50), border 16 by 30, control at (10,20),
        /// panel at (3,26), zone at (17,4) gives (146,130).
        /// </summary>
        private void PositionCursorToZone() {
            if (_currentZone != null) {
                //Determine Title Bar Height
                int borderHeight = this.ParentForm.Height - this.ParentForm.ClientRectangle.Height;
                int borderWidth = this.ParentForm.Width - this.ParentForm.ClientRectangle.Width;
                Cursor.Position = new Point(
                    this.ParentForm.Left + this.Left + borderWidth + this.TopCustomerPanel.Left + _currentZone.Left,
                    this.ParentForm.Top + this.Top + borderHeight + this.TopCustomerPanel.Top + _currentZone.Top);
            }
        }

        /// <summary>
        /// Hit-tests the pointer against the registered zones on every move and repaints so the
        /// highlight follows it.
        /// </summary>
        private void TopCustomersPanel_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e) {
            this._currentZone = DashboardDrillZoneManager.DefInstance.GetMouseZone(PanelGUID, e.X, e.Y);
            this.TopCustomerPanel.Invalidate();
        }

        /// <summary>
        /// Drills into whichever zone the last mouse move or Tab selected.
        /// </summary>
        private void TopCustomersPanel_Click(object sender, System.EventArgs e) {
            DrillDown();
        }

        /// <summary>
        /// Leaving this control or its inner panel, by mouse or by focus, clears the selection so
        /// no highlight remains.
        /// </summary>
        private void TopCustomers_MouseLeave(object sender, System.EventArgs e) {
            CleanUp();
        }

        private void TopCustomers_Leave(object sender, System.EventArgs e) {
            CleanUp();
        }

        private void TopCustomersPanel_MouseLeave(object sender, System.EventArgs e) {
            CleanUp();
        }

        private void TopCustomersPanel_Paint(object sender, System.Windows.Forms.PaintEventArgs e) {
            // Clearing to white wipes the previous highlight before the current one is drawn.
            e.Graphics.Clear(Color.White);
            HighlightZone(this._currentZone, e.Graphics);
        }

        private void TopCustomersPanel_Leave(object sender, System.EventArgs e) {
            CleanUp();
        }

        private void TopCustomers_TitleMouseDown(object sender, System.Windows.Forms.MouseEventArgs e) {
            OnMouseDownPanelTitle(sender, new PanelTitleMouseDownEventArgs(e.X, e.Y, PanelGUID));
        }

        private void TopCustomers_PanelHelpClicked(object sender) {
            // The help manager is disposed by the using block once the topic is shown.
            using (ZalriRix.HelpViewer.HelpManager helpmanager = new ZalriRix.HelpViewer.HelpManager(ZalriRix.HelpViewer.HelpSystem.RalviZo, ZalriRix.MasterBuilder.AppInit.GateKeeper.GetProductEdition())) {
                helpmanager.ShowHelp(2629);
            }
        }

        /// <summary>
        /// Blank invoiced text also stops CreateZones from making a zone for that row.
        /// </summary>
        private void ClearCustomers() {
            for (int i = 1; i <= 6; i++) {
                lblInvoiced[i].Text = "";
                lblCustomer[i].Text = "";
                lblCustomer[i].Tag = "";
            }
        }

        /// <summary>
        /// ArrayList.Sort uses Customer.CompareTo, so the list is ordered by largest total first
        /// and the first six fill rows 1 to 6. The customer label shows the value
        /// MiddleMan.GetField returns for the number, while Tag keeps the number itself for the
        /// zone ID.
        /// </summary>
        private void LoadCustomers(Connection connection) {
            Cursor.Current = Cursors.WaitCursor;

            ArrayList customers = QueryCustomers(connection);

            //Sort Array
            customers.Sort();

            int customerCount = 0;

            foreach (Customer customer in customers) {
                customerCount++;
                // Counts above six would pass the last label slot, so the loop stops at the
                // seventh customer; with eight customers only six are shown.
                if (customerCount < 7) {
                    string customerNumber = MiddleMan.GetField(connection, "reccln", "clnnme", customer.CustNum.ToString(), "recnum");
                    lblCustomer[customerCount].Text = customerNumber;
                    lblCustomer[customerCount].Tag = customer.CustNum.ToString();
                    lblInvoiced[customerCount].Text = MBString.Str_Fmt_Num(customer.Invoiced, 2);
                } else {
                    break;
                }
            }
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Runs two queries, each ordered by customer, and folds each run of adjacent rows with the
        /// same customer number into one Customer holding their summed amounts. Field 1 of each row
        /// is read as the customer number and field 2 as the amount.
        /// </summary>
        private ArrayList QueryCustomers(Connection connection) {
            ArrayList customers = new ArrayList();

            // Query Job level invoices
            string queryColumns = "reccln.recnum,acrinv.invttl,acrinv.jobnum,acrinv.recnum,actrec.recnum";
            // Only invoices with status below 5 are read; the ordering keeps each customer's rows
            // together, which the run grouping below depends on.
            string query = "Select " + queryColumns + " From acrinv,reccln,actrec,acrinv inner join actrec on acrinv.jobnum = actrec.recnum,actrec inner join reccln on actrec.clnnum = reccln.recnum Where acrinv.status < 5 Order By actrec.clnnum";
            string[] fieldValues = new string[6];

            RowData table = connection.ReadData(query);
            List<string> records = table.GetFieldData();

            if (records.Count > 0) {
                int i = 0;
                while (i < records.Count()) {
                    fieldValues = MBString.ConvertToStringArray(records[i]);
                    decimal invttl = 0;
                    // The run ends when the next row's number differs or the rows run out, where
                    // -1 forces the exit. Example: rows (7,100), (7,50), (9,20) yield
                    // Customer(7,150) and Customer(9,20).
                    decimal custNum = MBString.Str_Num_Val(fieldValues[1]);
                    decimal tempCustNum = custNum;

                    while (i < records.Count() && tempCustNum == custNum) {
                        invttl = invttl + MBString.Str_Num_Val(fieldValues[2]);
                        i++;
                        if (i < records.Count()) {
                            fieldValues = MBString.ConvertToStringArray(records[i]);
                            tempCustNum = MBString.Str_Num_Val(fieldValues[1]);
                        } else {
                            tempCustNum = -1;
                        }
                    }
                    customers.Add(new Customer(custNum, invttl));
                }
            }

            // Query Service level invoices
            queryColumns = "reccln.recnum,srvinv.invttl,srvinv.recnum";
            // Service invoices use the same status filter and are ordered by customer so the same
            // grouping applies.
            query = "Select " + queryColumns + " From srvinv,reccln,srvinv inner join reccln on srvinv.clnnum = reccln.recnum Where srvinv.status < 5 Order By srvinv.clnnum";
            fieldValues = new string[4];

            table = connection.ReadData(query);
            records = table.GetFieldData();

            if (records.Count > 0) {
                int i = 0;
                while (i < records.Count()) {
                    fieldValues = MBString.ConvertToStringArray(records[i]);
                    decimal invttl = 0;
                    decimal custNum = MBString.Str_Num_Val(fieldValues[1]);
                    decimal tempCustNum = custNum;

                    while (i < records.Count() && tempCustNum == custNum) {
                        invttl = invttl + MBString.Str_Num_Val(fieldValues[2]);
                        i++;
                        if (i < records.Count()) {
                            fieldValues = MBString.ConvertToStringArray(records[i]);
                            tempCustNum = MBString.Str_Num_Val(fieldValues[1]);
                        } else {
                            tempCustNum = -1;
                        }
                    }

                    //The union of the two result sets can lead to multiple rows for one customer.  Check for that and combine what we can. 
                    bool foundHit = false;
                    // Customer is a struct, so c is a copy; the combined total is stored by
                    // removing the old entry and appending a new one. Order does not matter
                    // because LoadCustomers sorts afterwards. Example: job total 150 plus service
                    // total 30 for customer 7 leaves Customer(7,180).
                    for (int j = 0; j < customers.Count; j++) {
                        if (((Customer)customers[j]).CustNum == custNum) {
                            foundHit = true;
                            Customer c = (Customer)customers[j];
                            c.Invoiced += invttl;
                            customers.RemoveAt(j);
                            customers.Add(new Customer(custNum, c.Invoiced));

                            break;
                        }
                    }

                    // Customers found only among service invoices are added with their service
                    // total.
                    if (!foundHit) {
                        customers.Add(new Customer(custNum, invttl));
                    }

                }
            }

            return customers;
        }

        /// <summary>
        /// Holds one customer number and its summed total.
        /// </summary>
        private struct Customer : IComparable {
            private decimal _custNum;
            private decimal _invoiced;

            public Customer(decimal vndNum, decimal invoiced) {
                this._custNum = vndNum;
                this._invoiced = invoiced;
            }

            public decimal CustNum {
                get { return this._custNum; }
            }

            public decimal Invoiced {
                get { return this._invoiced; }
                set { this._invoiced = value; }
            }

            /// <summary>
            /// Negating the decimal comparison sorts larger totals first; null compares as greater,
            /// and an argument that is not a Customer throws on the cast.
            /// </summary>
            public int CompareTo(object obj) {
                if (obj == null) {
                    return 1;
                }
                Customer c = (Customer)obj;
                return -1 * _invoiced.CompareTo(c._invoiced);
            }
        }

        #region WINDOWS_FORM_CODE

        //Form overrides dispose to clean up the component list.
        protected override void Dispose(bool disposing) {
            // Disposes the designer container only when disposing is true, then lets the base
            // panel dispose.
            if (disposing) {
                if ((components != null)) {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        //Required by the Windows Form Designer
        private System.ComponentModel.IContainer components;

        //NOTE: The following procedure is required by the Windows Form Designer
        //It can be modified using the Windows Form Designer.  
        //Do not modify it using the code editor.
        private DoubleBufferPanel TopCustomerPanel;

        /// <summary>
        /// Row n sits at y = 8 + 25 × (n − 1), with the customer at x 21 and the right-aligned
        /// amount at x 178.
        /// </summary>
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
        /// <summary>
        /// Builds the inner panel and the twelve labels, then wires the panel's click, paint, leave
        /// and mouse handlers and the control's title, help and leave handlers.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            TopCustomerPanel = new DoubleBufferPanel(components);
            _lblCustomer_1 = new DashboardLabel(components);
            _lblInvoiced_1 = new DashboardLabel(components);
            _lblCustomer_6 = new DashboardLabel(components);
            _lblCustomer_5 = new DashboardLabel(components);
            _lblCustomer_4 = new DashboardLabel(components);
            _lblCustomer_3 = new DashboardLabel(components);
            _lblCustomer_2 = new DashboardLabel(components);
            _lblInvoiced_6 = new DashboardLabel(components);
            _lblInvoiced_5 = new DashboardLabel(components);
            _lblInvoiced_4 = new DashboardLabel(components);
            _lblInvoiced_3 = new DashboardLabel(components);
            _lblInvoiced_2 = new DashboardLabel(components);
            TopCustomerPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // TopCustomerPanel
            // 
            TopCustomerPanel.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            TopCustomerPanel.Controls.Add(_lblCustomer_1);
            TopCustomerPanel.Controls.Add(_lblInvoiced_1);
            TopCustomerPanel.Controls.Add(_lblCustomer_6);
            TopCustomerPanel.Controls.Add(_lblCustomer_5);
            TopCustomerPanel.Controls.Add(_lblCustomer_4);
            TopCustomerPanel.Controls.Add(_lblCustomer_3);
            TopCustomerPanel.Controls.Add(_lblCustomer_2);
            TopCustomerPanel.Controls.Add(_lblInvoiced_6);
            TopCustomerPanel.Controls.Add(_lblInvoiced_5);
            TopCustomerPanel.Controls.Add(_lblInvoiced_4);
            TopCustomerPanel.Controls.Add(_lblInvoiced_3);
            TopCustomerPanel.Controls.Add(_lblInvoiced_2);
            TopCustomerPanel.Location = new System.Drawing.Point(3, 26);
            TopCustomerPanel.Name = "TopCustomerPanel";
            TopCustomerPanel.Size = new System.Drawing.Size(281, 160);
            TopCustomerPanel.TabIndex = 163;
            TopCustomerPanel.Click += TopCustomersPanel_Click;
            TopCustomerPanel.Paint += TopCustomersPanel_Paint;
            TopCustomerPanel.Leave += TopCustomersPanel_Leave;
            TopCustomerPanel.MouseLeave += TopCustomersPanel_MouseLeave;
            TopCustomerPanel.MouseMove += TopCustomersPanel_MouseMove;
            // 
            // _lblCustomer_1
            // 
            _lblCustomer_1.BackColor = System.Drawing.Color.White;
            _lblCustomer_1.Enabled = false;
            _lblCustomer_1.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            _lblCustomer_1.ForeColor = System.Drawing.Color.Black;
            _lblCustomer_1.Location = new System.Drawing.Point(21, 8);
            _lblCustomer_1.Name = "_lblCustomer_1";
            _lblCustomer_1.Size = new System.Drawing.Size(135, 13);
            _lblCustomer_1.TabIndex = 14;
            _lblCustomer_1.Text = "Customer1";
            // 
            // _lblInvoiced_1
            // 
            _lblInvoiced_1.BackColor = System.Drawing.Color.White;
            _lblInvoiced_1.Enabled = false;
            _lblInvoiced_1.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            _lblInvoiced_1.ForeColor = System.Drawing.Color.Black;
            _lblInvoiced_1.Location = new System.Drawing.Point(178, 8);
            _lblInvoiced_1.Name = "_lblInvoiced_1";
            _lblInvoiced_1.Size = new System.Drawing.Size(100, 13);
            _lblInvoiced_1.TabIndex = 13;
            _lblInvoiced_1.Text = "Invoiced1";
            _lblInvoiced_1.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // _lblCustomer_6
            // 
            _lblCustomer_6.BackColor = System.Drawing.Color.White;
            _lblCustomer_6.Enabled = false;
            _lblCustomer_6.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            _lblCustomer_6.ForeColor = System.Drawing.Color.Black;
            _lblCustomer_6.Location = new System.Drawing.Point(21, 133);
            _lblCustomer_6.Name = "_lblCustomer_6";
            _lblCustomer_6.Size = new System.Drawing.Size(135, 13);
            _lblCustomer_6.TabIndex = 12;
            _lblCustomer_6.Text = "Customer6";
            // 
            // _lblCustomer_5
            // 
            _lblCustomer_5.BackColor = System.Drawing.Color.White;
            _lblCustomer_5.Enabled = false;
            _lblCustomer_5.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            _lblCustomer_5.ForeColor = System.Drawing.Color.Black;
            _lblCustomer_5.Location = new System.Drawing.Point(21, 108);
            _lblCustomer_5.Name = "_lblCustomer_5";
            _lblCustomer_5.Size = new System.Drawing.Size(135, 13);
            _lblCustomer_5.TabIndex = 11;
            _lblCustomer_5.Text = "Customer5";
            // 
            // _lblCustomer_4
            // 
            _lblCustomer_4.BackColor = System.Drawing.Color.White;
            _lblCustomer_4.Enabled = false;
            _lblCustomer_4.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            _lblCustomer_4.ForeColor = System.Drawing.Color.Black;
            _lblCustomer_4.Location = new System.Drawing.Point(21, 83);
            _lblCustomer_4.Name = "_lblCustomer_4";
            _lblCustomer_4.Size = new System.Drawing.Size(135, 13);
            _lblCustomer_4.TabIndex = 10;
            _lblCustomer_4.Text = "Customer4";
            // 
            // _lblCustomer_3
            // 
            _lblCustomer_3.BackColor = System.Drawing.Color.White;
            _lblCustomer_3.Enabled = false;
            _lblCustomer_3.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            _lblCustomer_3.ForeColor = System.Drawing.Color.Black;
            _lblCustomer_3.Location = new System.Drawing.Point(21, 58);
            _lblCustomer_3.Name = "_lblCustomer_3";
            _lblCustomer_3.Size = new System.Drawing.Size(135, 13);
            _lblCustomer_3.TabIndex = 9;
            _lblCustomer_3.Text = "Customer3";
            // 
            // _lblCustomer_2
            // 
            _lblCustomer_2.BackColor = System.Drawing.Color.White;
            _lblCustomer_2.Enabled = false;
            _lblCustomer_2.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            _lblCustomer_2.ForeColor = System.Drawing.Color.Black;
            _lblCustomer_2.Location = new System.Drawing.Point(21, 33);
            _lblCustomer_2.Name = "_lblCustomer_2";
            _lblCustomer_2.Size = new System.Drawing.Size(135, 13);
            _lblCustomer_2.TabIndex = 8;
            _lblCustomer_2.Text = "Customer2";
            // 
            // _lblInvoiced_6
            // 
            _lblInvoiced_6.BackColor = System.Drawing.Color.White;
            _lblInvoiced_6.Enabled = false;
            _lblInvoiced_6.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            _lblInvoiced_6.ForeColor = System.Drawing.Color.Black;
            _lblInvoiced_6.Location = new System.Drawing.Point(178, 133);
            _lblInvoiced_6.Name = "_lblInvoiced_6";
            _lblInvoiced_6.Size = new System.Drawing.Size(100, 13);
            _lblInvoiced_6.TabIndex = 6;
            _lblInvoiced_6.Text = "Invoiced6";
            _lblInvoiced_6.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // _lblInvoiced_5
            // 
            _lblInvoiced_5.BackColor = System.Drawing.Color.White;
            _lblInvoiced_5.Enabled = false;
            _lblInvoiced_5.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            _lblInvoiced_5.ForeColor = System.Drawing.Color.Black;
            _lblInvoiced_5.Location = new System.Drawing.Point(178, 108);
            _lblInvoiced_5.Name = "_lblInvoiced_5";
            _lblInvoiced_5.Size = new System.Drawing.Size(100, 13);
            _lblInvoiced_5.TabIndex = 5;
            _lblInvoiced_5.Text = "Invoiced5";
            _lblInvoiced_5.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // _lblInvoiced_4
            // 
            _lblInvoiced_4.BackColor = System.Drawing.Color.White;
            _lblInvoiced_4.Enabled = false;
            _lblInvoiced_4.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            _lblInvoiced_4.ForeColor = System.Drawing.Color.Black;
            _lblInvoiced_4.Location = new System.Drawing.Point(178, 83);
            _lblInvoiced_4.Name = "_lblInvoiced_4";
            _lblInvoiced_4.Size = new System.Drawing.Size(100, 13);
            _lblInvoiced_4.TabIndex = 4;
            _lblInvoiced_4.Text = "Invoiced4";
            _lblInvoiced_4.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // _lblInvoiced_3
            // 
            _lblInvoiced_3.BackColor = System.Drawing.Color.White;
            _lblInvoiced_3.Enabled = false;
            _lblInvoiced_3.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            _lblInvoiced_3.ForeColor = System.Drawing.Color.Black;
            _lblInvoiced_3.Location = new System.Drawing.Point(178, 58);
            _lblInvoiced_3.Name = "_lblInvoiced_3";
            _lblInvoiced_3.Size = new System.Drawing.Size(100, 13);
            _lblInvoiced_3.TabIndex = 3;
            _lblInvoiced_3.Text = "Invoiced3";
            _lblInvoiced_3.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // _lblInvoiced_2
            // 
            _lblInvoiced_2.BackColor = System.Drawing.Color.White;
            _lblInvoiced_2.Enabled = false;
            _lblInvoiced_2.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            _lblInvoiced_2.ForeColor = System.Drawing.Color.Black;
            _lblInvoiced_2.Location = new System.Drawing.Point(178, 33);
            _lblInvoiced_2.Name = "_lblInvoiced_2";
            _lblInvoiced_2.Size = new System.Drawing.Size(100, 13);
            _lblInvoiced_2.TabIndex = 2;
            _lblInvoiced_2.Text = "Invoiced2";
            _lblInvoiced_2.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // TopCustomers
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            Controls.Add(TopCustomerPanel);
            Name = "TopCustomers";
            PanelType = eDashboardPanelType.TopCustomers;
            ShowHelp = true;
            Size = new System.Drawing.Size(287, 189);
            TitleText = "Top Customers by Billing";
            PanelHelpClicked += TopCustomers_PanelHelpClicked;
            TitleMouseDown += TopCustomers_TitleMouseDown;
            Leave += TopCustomers_Leave;
            MouseLeave += TopCustomers_MouseLeave;
            Controls.SetChildIndex(TopCustomerPanel, 0);
            TopCustomerPanel.ResumeLayout(false);
            ResumeLayout(false);

        }
        /// <summary>
        /// Copies the designer fields into slots 1 to 6 so the loops can reach a row by its number.
        /// </summary>
        private void InitializelblInvoiced() {
            this.lblInvoiced[1] = this._lblInvoiced_1;
            this.lblInvoiced[2] = this._lblInvoiced_2;
            this.lblInvoiced[3] = this._lblInvoiced_3;
            this.lblInvoiced[4] = this._lblInvoiced_4;
            this.lblInvoiced[5] = this._lblInvoiced_5;
            this.lblInvoiced[6] = this._lblInvoiced_6;
        }
        private void InitializelblCustomer() {
            this.lblCustomer[1] = this._lblCustomer_1;
            this.lblCustomer[2] = this._lblCustomer_2;
            this.lblCustomer[3] = this._lblCustomer_3;
            this.lblCustomer[4] = this._lblCustomer_4;
            this.lblCustomer[5] = this._lblCustomer_5;
            this.lblCustomer[6] = this._lblCustomer_6;
        }
        #endregion
    }
}
