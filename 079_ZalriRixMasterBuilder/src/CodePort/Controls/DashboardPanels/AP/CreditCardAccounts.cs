/*
 * Shows up to six rows of credit card account names and balances, turns each filled row into a
 * clickable drill zone, and lets the user move between zones by mouse or Tab and drill into one.
 * Populate reads the panel's saved default, fills the label rows either from the chosen accounts
 * or from every card account, and then registers one zone per row that has a balance with
 * DashboardDrillZoneManager under PanelGUID. _currentZone is the selection shared by the Tab
 * handling, mouse moves, painting and drill-down. Each repaint clears the panel and highlights
 * that zone, and leaving the panel clears the selection.
 */
using NorveTor.SQL;
using ZalriRix.DataAccess;
using ZalriRix.HelpViewer;
using ZalriRix.MasterBuilder.Forms.Main;
using ZalriRix.MasterBuilder.UIManagement;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using static ZalriRix.StringUtilities.MBString;

namespace ZalriRix.MasterBuilder.CodePort.Controls.DashboardPanels.AP
{
    /// <summary>
    /// Dashboard panel whose rows double as drill targets, which the shared dashboard and
    /// drill-zone managers look up by PanelGUID.
    /// </summary>
    public class CreditCardAccounts : DashboardPanel, IDashboard
    {
        /// <summary>
        /// Raised from HighlightZone with the manager's TabToken when hovering makes this panel
        /// current but the manager reports that the tab panel and the current panel differ.
        /// </summary>
        public event TabPanelCurrentPanelMisMatchEventHandler TabPanelCurrentPanelMisMatchEvent;

        /// <summary>
        /// The selected drill zone, set by Tab, the first/last calls and mouse moves; null means
        /// nothing is highlighted and TabPressed starts from the first zone.
        /// </summary>
        private DashboardPanelZone _currentZone = null;
        /// <summary>
        /// Highest tab index given a zone by the last CreateZones, used as the target when entering
        /// the panel backwards.
        /// </summary>
        private int _lastZoneTabIndex;
        /// <summary>
        /// Padding in pixels around each zone, scaled for DPI and truncated by the cast, so a
        /// dpiFactor of 1.5 gives 6 and 1.0 gives 4.
        /// </summary>
        int _buffer = (int) (4d * GlobalConstants.dpiFactor);
        string _panelGUID = string.Empty;

        /// <summary>
        /// Holds ShowEdit while printing hides it, so ResetForPrinting can restore it.
        /// </summary>
        public bool ShowEditState { get; set; } // REM ShowEdit state before printing
        public bool ShowHelpState { get; set; } // REM ShowHelp state before printing

        public eDashboardPanelType DashboardPanelType => PanelType;

        /// <summary>
        /// Key under which this panel's zones are registered and looked up; the setter mirrors it
        /// into the base class so both share one value.
        /// </summary>
        public string PanelGUID
        {
            get { return this._panelGUID; }
            set
            {
                this.BasePanelGUID = value;
                this._panelGUID = value;
            }
        }

        public void MakeFirstSelection() { }

        public void StopQuery() { }

        /// <summary>
        /// Seven slots, but only slots 1 to 6 are filled and used, so row numbers match the 1-based
        /// loops and the zone tab indices.
        /// </summary>
        public DashboardLabel[] lblAccount = new DashboardLabel[7];
        public DashboardLabel[] lblBalance = new DashboardLabel[7];

        /// <summary>
        /// The label arrays are filled from the designer fields, so InitializeComponent must run
        /// before the two array initializers.
        /// </summary>
        public CreditCardAccounts()
        {
            InitializeComponent();
            InitializelblBalance();
            InitializelblAccount();
        }

        /// <summary>
        /// Zones are rebuilt after loading because CreateZones decides which rows get a zone from
        /// the balance text that LoadAccounts just wrote.
        /// </summary>
        public void Populate(NorveTor.SQL.Connection connection)
        {
            LoadAccounts(connection);
            CreateZones();
            this.CreditCardAccountsPanel.Invalidate();
        }

        /// <summary>
        /// Invalidate(true) repaints the child labels as well, so the highlight for the new zone is
        /// drawn before the cursor is moved onto it.
        /// </summary>
        public void SetToFirstDrillZone()
        {
            _currentZone = DashboardDrillZoneManager.DefInstance.GetZoneByTabIndex(PanelGUID, 1);
            this.Invalidate(true);
            PositionCursorToZone();
        }

        /// <summary>
        /// Relies on _lastZoneTabIndex from the most recent CreateZones, so after Populate this
        /// lands on the bottom row that has a balance.
        /// </summary>
        public void SetToLastDrillZone()
        {
            _currentZone = DashboardDrillZoneManager.DefInstance.GetZoneByTabIndex(PanelGUID, _lastZoneTabIndex);
            this.Invalidate(true);
            PositionCursorToZone();
        }

        public void ReturnKeyPressed()
        {
            this.DrillDown();
        }

        /// <summary>
        /// Dropping the selection and repainting removes the highlight, because painting only draws
        /// a highlight for a non-null zone.
        /// </summary>
        public void CleanUp()
        {
            _currentZone = null;
            this.Invalidate(true);
        }

        /// <summary>
        /// Must be paired with ResetForPrinting; calling it twice in a row would store the already
        /// hidden false values and lose the real settings.
        /// </summary>
        public void CleanForPrinting()
        {
            this.ShowEditState = ShowEdit;
            this.ShowEdit = false;
            this.ShowHelpState = ShowHelp;
            this.ShowHelp = false;
            this.IsPrinting = true;
            this.Invalidate(true);
        }

        public void ResetForPrinting()
        {
            this.ShowEdit = ShowEditState;
            this.ShowHelp = ShowHelpState;
            this.IsPrinting = false;
            this.Invalidate(true);
        }

        /// <summary>
        /// Walks zones by tab index through the manager: forward starts at 1 and moves up one,
        /// backward moves down one. When the next index has no zone, the selection is cleared and
        /// the caller is told to move to the neighbouring panel. For example, with zones 1 to 3 and
        /// zone 3 selected, Tab asks for index 4, gets null and returns NextPanel. Shift+Tab from
        /// zone 1 asks for 0 and returns PreviousPanel.
        /// </summary>
        public eDashboardPanelTabResult TabPressed(bool isShiftTab)
        {
            if (isShiftTab == false)
            {
                // Entering the panel forward: if index 1 has no zone, as when no row shows a
                // balance, the panel is skipped at once.
                if (_currentZone == null)
                {
                    _currentZone = DashboardDrillZoneManager.DefInstance.GetZoneByTabIndex(PanelGUID, 1);
                    if (_currentZone != null)
                    {
                        this.CreditCardAccountsPanel.Invalidate();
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
                }
                if (_currentZone != null)
                {
                    this.CreditCardAccountsPanel.Invalidate();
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
                // With nothing selected, Shift+Tab hands focus back without selecting anything
                // here.
                if (_currentZone == null)
                {
                    return eDashboardPanelTabResult.PreviousPanel;
                }
                else
                {
                    _currentZone = DashboardDrillZoneManager.DefInstance.GetZoneByTabIndex(PanelGUID, _currentZone.TabIndex - 1);
                }
                if (_currentZone != null)
                {
                    this.CreditCardAccountsPanel.Invalidate();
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
            ClearAccounts();
        }

        /// <summary>
        /// Old zones for this PanelGUID are removed first, so repopulating does not leave stale
        /// rectangles. Only rows with balance text get a zone, so a row showing only a message, or
        /// an "other" row whose total came to zero, cannot be drilled.
        /// </summary>
        private void CreateZones()
        {
            DashboardDrillZoneManager.DefInstance.RemoveDrillZones(PanelGUID);
            for (int i = 1; i <= 6; i++)
            {
                if (lblBalance[i].Text.Length > 0)
                {
                    AddZone(i);
                    _lastZoneTabIndex = i;
                }
            }
        }

        /// <summary>
        /// The zone's ID is the account label's Tag: a single record number for a listed account,
        /// or a comma-terminated list of the shown or selected accounts for the "All Other Card
        /// Accounts" row, which the comma test uses to pick the drill type. The rectangle spans
        /// from the name label to the right edge of the balance label, padded by _buffer on every
        /// side. With the designer layout and a buffer of 4, row 1 gives left 21-4=17, top 8-4=4,
        /// width (178-21)+100+8=265, height 13+8=21.
        /// </summary>
        private void AddZone(int zoneIndex)
        {
            DashboardPanelZone AZone = new DashboardPanelZone();
            AZone.TabIndex = zoneIndex;
            AZone.ID = lblAccount[zoneIndex].Tag.ToString();
            AZone.DashboardType = eDashboardPanelType.CreditCardAccounts;
            AZone.PanelGUID = PanelGUID;
            if (AZone.ID.Contains(","))
            {
                AZone.DashboardDrillType = eDashboardDrillType.OtherCreditCardAccounts;
            }
            else
            {
                AZone.DashboardDrillType = eDashboardDrillType.CreditCardAccounts;
            }
            AZone.Left = lblAccount[zoneIndex].Left - _buffer;
            AZone.Top = lblAccount[zoneIndex].Top - _buffer;
            AZone.Width = (lblBalance[zoneIndex].Left - lblAccount[zoneIndex].Left) + lblBalance[zoneIndex].Width + (_buffer * 2);
            AZone.Height = lblBalance[zoneIndex].Height + (_buffer * 2);
            DashboardDrillZoneManager.DefInstance.DashboardZones.Add(AZone);
        }

        /// <summary>
        /// Called from Paint with the current selection; besides drawing, it sets the drill cursor
        /// and makes this panel the manager's current panel.
        /// </summary>
        private void HighlightZone(DashboardPanelZone mouseZone, System.Drawing.Graphics gfx)
        {
            if (mouseZone == null)
            {
                this.Cursor = Cursors.Default;
                return;
            }
            this.Cursor = DrillCursor;

            DashboardPanelManager.DefInstance.SetCurrentPanel(PanelGUID, false);
            if (DashboardPanelManager.DefInstance.IsTabPanelCurrentPanelMisMatch())
            {
                TabPanelCurrentPanelMisMatchEvent.Invoke(DashboardPanelManager.DefInstance.TabToken);
            }

            DashboardDrillZoneManager.DefInstance.HighlightDashboardDrillZone(mouseZone, gfx);
        }

        /// <summary>
        /// The cancel control on the main dashboard is shown only while the zone's drill-down runs.
        /// </summary>
        private void DrillDown()
        {
            if (_currentZone != null)
            {
                Forms.Main.MyDashboard.DefInstance.ShowCancel();
                DashboardDrillZoneManager.DefInstance.RunZoneDrillDown(_currentZone);
                Forms.Main.MyDashboard.DefInstance.HideCancel();
            }
        }

        /// <summary>
        /// Moves the mouse pointer to the top-left of the selected zone in screen coordinates. It
        /// adds the form's outer position, the width and height lost to the window frame and title
        /// bar, this control's offset, the panel's offset and the zone's offset. The sum treats
        /// this control's Left and Top as offsets within the form's client area.
        /// </summary>
        private void PositionCursorToZone()
        {
            if (_currentZone != null)
            {
                int afterTitle = this.ParentForm.Height - this.ParentForm.ClientRectangle.Height;
                int afterBorder = this.ParentForm.Width - this.ParentForm.ClientRectangle.Width;
                Cursor.Position = new System.Drawing.Point(this.ParentForm.Left + this.Left + afterBorder + this.CreditCardAccountsPanel.Left + _currentZone.Left, this.ParentForm.Top + this.Top + afterTitle + this.CreditCardAccountsPanel.Top + _currentZone.Top);
            }
        }

        /// <summary>
        /// Hit-tests the pointer against this panel's zones and repaints, so the highlight follows
        /// the mouse and a following click drills into whatever zone is under it.
        /// </summary>
        private void fraCreditCardAccountSummary_MouseMove(object eventSender, MouseEventArgs eventArgs)
        {
            int X = eventArgs.X;
            int Y = eventArgs.Y;
            _currentZone = DashboardDrillZoneManager.DefInstance.GetMouseZone(PanelGUID, X, Y);
            this.CreditCardAccountsPanel.Invalidate();
        }

        private void fraCreditCardAccountSummary_Click(object eventSender, EventArgs eventArgs)
        {
            this.DrillDown();
        }

        private void CreditCardAccounts_MouseLeave(object eventSender, EventArgs eventArgs)
        {
            this.CleanUp();
        }

        private void CreditCardAccounts_Leave(object eventSender, EventArgs eventArgs)
        {
            this.CleanUp();
        }

        private void fraCreditCardAccountSummary_MouseLeave(object eventSender, EventArgs eventArgs)
        {
            CleanUp();
        }

        /// <summary>
        /// The panel is cleared to white on every paint, so any earlier highlight is wiped before
        /// the current one is drawn.
        /// </summary>
        private void fraCreditCardAccountSummary_Paint(object eventSender, PaintEventArgs eventArgs)
        {
            Graphics graphics = eventArgs.Graphics;
            graphics.Clear(Color.White);
            this.HighlightZone(_currentZone, graphics);
        }

        private void fraCreditCardAccountSummary_Leave(object eventSender, EventArgs eventArgs)
        {
            CleanUp();
        }

        /// <summary>
        /// The stored default is read before and after the selection form is shown, and the panel
        /// reloads only when the default text changed. Rows are cleared first so that a shorter new
        /// list does not leave names, balances or tags from the previous one.
        /// </summary>
        private void CreditCardAccounts_PanelEditClicked(object sender)
        {

            using (NorveTor.SQL.Connection connection = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
            {
                string beforeDefault = DashboardPanelManager.DefInstance.GetDashboardDefault(connection, this.PanelGUID);
                SelectCashAccounts.DefInstance.DashboardDefaultGUID = this.PanelGUID;
                SelectCashAccounts.DefInstance.DashboardPanelType = this.DashboardPanelType;

                //REM Show form
                FormManager.Frm_Shw_Frm(SelectCashAccounts.DefInstance, 1);

                // REM Put information in panel
                string afterDefault = DashboardPanelManager.DefInstance.GetDashboardDefault(connection, this.PanelGUID);
                if (beforeDefault != afterDefault)
                {
                    ClearAccounts();
                    this.Populate(connection);
                }
            }
        }

        private void CreditCardAccounts_TitleMouseDown(object sender, MouseEventArgs e)
        {
            // Forwards the title mouse-down with this panel's GUID so the receiver knows which
            // panel was grabbed.
            OnMouseDownPanelTitle(sender, new PanelTitleMouseDownEventArgs(e.X, e.Y, PanelGUID));
        }

        void CreditCardAccounts_PanelHelpClicked(object sender)
        {
            // The help manager is disposed as soon as the help topic has been shown.
            using (ZalriRix.HelpViewer.HelpManager cHlpMan = new HelpManager())
                cHlpMan.ShowHelp((int)ZalriRix.HelpViewer.HelpTopic.CreditCardAccountsHelp);
        }

        //REM Clear account labels
        private void ClearAccounts()
        {
            // Resets rows 1 to 6 and sets the font back to regular, undoing the italic used for
            // the "All Other Card Accounts" row.
            for (int i = 1; i <= 6; i++)
            {
                lblBalance[i].Text = "";
                lblAccount[i].Text = "";
                lblAccount[i].Tag = "";
                lblAccount[i].Font = new Font(lblAccount[i].Font.Name, lblAccount[i].Font.Size, FontStyle.Regular);
            }
        }

        /// <summary>
        /// The saved default is a tab-separated text: a numeric default type, then a
        /// comma-separated list of selected account record numbers, then a third field. Str_Nxt_Stx
        /// consumes each field from the front of the text. A non-empty selection lists those
        /// accounts; otherwise every credit card account is listed. The wait cursor is shown for
        /// the duration of the load.
        /// </summary>
        private void LoadAccounts(NorveTor.SQL.Connection connection)

        {
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

            eDashboardPanelDefaultType lnggdftype = eDashboardPanelDefaultType.Unknown;
            string strSelectedAccounts = string.Empty;
            string strGlobalAccounts = string.Empty;

            string dashboardDefault = DashboardPanelManager.DefInstance.GetDashboardDefault(connection, PanelGUID);
            if (dashboardDefault != null && dashboardDefault.Length > 0)
            {
                lnggdftype = (eDashboardPanelDefaultType)Str_Num_Val(Str_Nxt_Stx(ref dashboardDefault, "\t"));
                strSelectedAccounts = Str_Nxt_Stx(ref dashboardDefault, "\t");
                strGlobalAccounts = Str_Nxt_Stx(ref dashboardDefault, "\t");
            }
            if (strSelectedAccounts != null && strSelectedAccounts.Length > 0)
            {
                QueryAccountsHasSelected(strSelectedAccounts);
            }
            else
            {
                QueryAccountsNoneSelected(connection);
            }
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
        }

        /// <summary>
        /// Works on its own connection and transaction rather than the caller's. For each selected
        /// record number, one row is filled with the account's short name and ending balance, and
        /// an exclusion clause is added to the query. For a selection "12,15" the clause becomes
        /// "lgract.recnum &lt;&gt; 12 And lgract.recnum &lt;&gt; 15", and strAccounts becomes
        /// "12,15,". The row after the selected ones then totals every other credit card account.
        /// </summary>
        private void QueryAccountsHasSelected(string strSelectedAccounts)
        {
            string strFieldList = string.Empty;
            decimal lngAccountCode;
            string strName = string.Empty;
            decimal curBalance, curShowBalance, curTotalBalance = 0;
            string strData = string.Empty;
            StringBuilder strSQL = new StringBuilder();
            strSQL.Append(string.Empty);
            string strOr = string.Empty;
            string strAccounts = string.Empty;
            string strGlobalAccounts = strSelectedAccounts;
            int listIndex = 0;

            using (Connection connection = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
            {
                using (Transaction trans = connection.BeginTransaction())
                {
                    // Each pass removes one comma-separated record number from the front of
                    // strSelectedAccounts, so the loop ends when the list has been consumed, and
                    // the rows are filled in selection order starting at 1.
                    while (strSelectedAccounts.Length > 0)
                    {
                        listIndex = listIndex + 1;

                        lngAccountCode = Str_Num_Val(Str_Nxt_Str(1, ref strSelectedAccounts, ","));
                        strSQL.Append(strOr + " lgract.recnum <> " + lngAccountCode);
                        strOr = " And ";

                        strFieldList = "shtnme,endbal";
                        // The requested fields come back tab-separated in the order asked for, so
                        // the name is read first and then the balance.
                        strData = MiddleMan.GetField(trans, "lgract", strFieldList, lngAccountCode.ToString(), "recnum");
                        strName = Str_Nxt_Str(1, ref strData, "\t");
                        curBalance = Str_Num_Val(Str_Nxt_Str(1, ref strData, "\t"));

                        lblAccount[listIndex].Text = strName;
                        lblAccount[listIndex].Tag = lngAccountCode.ToString();
                        strAccounts = strAccounts + lblAccount[listIndex].Tag.ToString() + ",";
                        // A negative balance is shown in parentheses: the first character of the
                        // formatted amount is dropped and the rest is wrapped in brackets.
                        if (curBalance < 0)
                        {
                            lblBalance[listIndex].Text = "(" + Str_Fmt_Cur(curBalance)?.Substring(1) + ")";
                        }
                        else
                        {
                            lblBalance[listIndex].Text = Str_Fmt_Cur(curBalance);
                        }
                    }

                    //REM Check for more accounts and sum up balances
                    strFieldList = "recnum,endbal";
                    string strSQL1 = "Select " + strFieldList + " from lgract Where " + strSQL.ToString() + " And lgract.iscrcd = 1 order by recnum";
                    string[] arrayData = new string[3];

                    // Fields from ConvertToStringArray are read from index 1, so index 2 is endbal
                    // in this recnum,endbal query.
                    RowData rd = MiddleMan.ReadData(trans, strSQL1);
                    List<string> data = rd.GetFieldData();
                    if (data != null && data.Count > 0)
                    {
                        listIndex = listIndex + 1;
                        // The tag holding the selected account list is set even when the total is
                        // zero; with no balance text, CreateZones still skips the row.
                        lblAccount[listIndex].Tag = strAccounts;
                        foreach (var d in data)
                        {
                            arrayData = ConvertToStringArray(d);
                            curShowBalance = Str_Num_Val(arrayData[2]);
                            curTotalBalance = curTotalBalance + curShowBalance;
                        }
                        if (curTotalBalance != 0)
                        {
                            lblAccount[listIndex].Text = "All Other Card Accounts";
                            lblAccount[listIndex].Font = new Font(lblAccount[listIndex].Font.Name, lblAccount[listIndex].Font.Size, FontStyle.Italic);
                            if (curTotalBalance < 0)
                            {
                                lblBalance[listIndex].Text = "(" + Str_Fmt_Cur(curTotalBalance)?.Substring(1) + ")";
                            }
                            else
                            {
                                lblBalance[listIndex].Text = Str_Fmt_Cur(curTotalBalance);
                            }
                        }
                    }
                    trans.Commit();
                }
            }
        }

        /// <summary>
        /// Uses the caller's connection and lists every credit card account in record-number order.
        /// The first five fill rows 1 to 5, and every account after that is added into row 6. With
        /// seven accounts whose sixth and seventh balances are 100 and -40, row 6 shows "All Other
        /// Card Accounts" with 60.
        /// </summary>
        private void QueryAccountsNoneSelected(NorveTor.SQL.Connection connection)
        {
            decimal lngAccountCode;
            string strName = string.Empty;
            decimal curBalance;
            decimal curTotalBalance = 0;
            StringBuilder strSQL = new StringBuilder();
            strSQL.Append(string.Empty);

            //REM Load up account labels,tags and balance
            string strFieldList = "recnum,shtnme,endbal";
            string strSQL1 = "Select " + strFieldList + " from lgract Where lgract.iscrcd = 1 order by recnum";
            string[] arrayData = new string[4];
            ZalriRix.DataAccess.RowData rd = ZalriRix.DataAccess.MiddleMan_Extensions.ReadData(connection, strSQL1);
            var data = rd.GetFieldData();
            if (data != null)
            {
                int listIndex = 0;
                // An empty result puts a message on row 1 without a balance, so no zone is created
                // for it.
                if (data.Count == 0)
                {
                    lblAccount[1].Text = "No card accounts found";
                }
                else
                {
                    foreach (var d in data)
                    {
                        arrayData = ConvertToStringArray(d);
                        // Columns are read from index 1, matching the recnum, shtnme, endbal order
                        // of the query.
                        curBalance = Str_Num_Val(arrayData[3]);
                        listIndex = listIndex + 1;
                        if (listIndex <= 5)
                        {
                            lngAccountCode = Str_Num_Val(arrayData[1]);
                            strName = arrayData[2];
                            lblAccount[listIndex].Text = strName;
                            lblAccount[listIndex].Tag = lngAccountCode.ToString();
                            strSQL.Append(lblAccount[listIndex].Tag.ToString() + ",");
                            if (curBalance < 0)
                            {
                                lblBalance[listIndex].Text = "(" + Str_Fmt_Cur(curBalance)?.Substring(1) + ")";
                            }
                            else
                            {
                                lblBalance[listIndex].Text = Str_Fmt_Cur(curBalance);
                            }
                        }

                        // Row 6's tag is the comma-terminated list of the five shown record
                        // numbers, so the drill-down can tell which accounts the total leaves out.
                        if (listIndex > 5)
                        {
                            lblAccount[6].Tag = strSQL.ToString();
                            curTotalBalance = curTotalBalance + curBalance;
                        }
                    }
                    // With five or fewer accounts, the total stays zero and row 6 is left
                    // unchanged by this method.
                    if (curTotalBalance != 0)
                    {
                        lblAccount[6].Text = "All Other Card Accounts";
                        lblAccount[6].Font = new Font(lblAccount[6].Font.Name, lblAccount[6].Font.Size, FontStyle.Italic);
                        if (curTotalBalance < 0)
                        {
                            lblBalance[6].Text = "(" + Str_Fmt_Cur(curTotalBalance)?.Substring(1) + ")";
                        }
                        else
                        {
                            lblBalance[6].Text = Str_Fmt_Cur(curTotalBalance);
                        }
                    }
                }
            }

        }

        /// <summary>
        /// Disposing the container also disposes the panel and labels created with it in
        /// InitializeComponent.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region WinForms Designer Generated Code
        /// <summary>
        /// Owns the panel and every label, because each one is constructed with this container.
        /// </summary>
        private System.ComponentModel.IContainer components;

        private DoubleBufferPanel CreditCardAccountsPanel;

        private DashboardLabel _lblAccount_1;

        private DashboardLabel _lblBalance_1;
        private DashboardLabel _lblAccount_6;

        private DashboardLabel _lblAccount_5;

        private DashboardLabel _lblAccount_4;

        private DashboardLabel _lblAccount_3;

        private DashboardLabel _lblAccount_2;

        private DashboardLabel _lblBalance_6;

        private DashboardLabel _lblBalance_5;

        private DashboardLabel _lblBalance_4;

        private DashboardLabel _lblBalance_3;

        private DashboardLabel _lblBalance_2;

        /// <summary>
        /// The rows are laid out 25 pixels apart, starting at y 8, with names at x 21 and
        /// right-aligned balances at x 178 with a width of 100. AddZone derives each zone's
        /// rectangle from these positions, so moving or resizing a label changes its drill area.
        /// The panel's mouse, click, paint and leave events are wired here.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.CreditCardAccountsPanel = new DoubleBufferPanel(this.components);
            this._lblAccount_1 = new DashboardLabel(this.components);
            this._lblBalance_1 = new DashboardLabel(this.components);
            this._lblAccount_6 = new DashboardLabel(this.components);
            this._lblAccount_5 = new DashboardLabel(this.components);
            this._lblAccount_4 = new DashboardLabel(this.components);
            this._lblAccount_3 = new DashboardLabel(this.components);
            this._lblAccount_2 = new DashboardLabel(this.components);
            this._lblBalance_6 = new DashboardLabel(this.components);
            this._lblBalance_5 = new DashboardLabel(this.components);
            this._lblBalance_4 = new DashboardLabel(this.components);
            this._lblBalance_3 = new DashboardLabel(this.components);
            this._lblBalance_2 = new DashboardLabel(this.components);
            this.CreditCardAccountsPanel.SuspendLayout();
            this.SuspendLayout();
            //
            // CreditCardAccountsPanel
            //
            this.CreditCardAccountsPanel.Anchor = (AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left | AnchorStyles.Right;
            this.CreditCardAccountsPanel.Controls.Add(this._lblAccount_1);
            this.CreditCardAccountsPanel.Controls.Add(this._lblBalance_1);
            this.CreditCardAccountsPanel.Controls.Add(this._lblAccount_6);
            this.CreditCardAccountsPanel.Controls.Add(this._lblAccount_5);
            this.CreditCardAccountsPanel.Controls.Add(this._lblAccount_4);
            this.CreditCardAccountsPanel.Controls.Add(this._lblAccount_3);
            this.CreditCardAccountsPanel.Controls.Add(this._lblAccount_2);
            this.CreditCardAccountsPanel.Controls.Add(this._lblBalance_6);
            this.CreditCardAccountsPanel.Controls.Add(this._lblBalance_5);
            this.CreditCardAccountsPanel.Controls.Add(this._lblBalance_4);
            this.CreditCardAccountsPanel.Controls.Add(this._lblBalance_3);
            this.CreditCardAccountsPanel.Controls.Add(this._lblBalance_2);
            this.CreditCardAccountsPanel.Location = new Point(3, 26);
            this.CreditCardAccountsPanel.Name = "CreditCardAccountsPanel";
            this.CreditCardAccountsPanel.Size = new Size(281, 160);
            this.CreditCardAccountsPanel.TabIndex = 161;
            this.CreditCardAccountsPanel.Click += new EventHandler(this.fraCreditCardAccountSummary_Click);
            this.CreditCardAccountsPanel.Paint += new System.Windows.Forms.PaintEventHandler(this.fraCreditCardAccountSummary_Paint);
            this.CreditCardAccountsPanel.Leave += new EventHandler(this.fraCreditCardAccountSummary_Leave);
            this.CreditCardAccountsPanel.MouseLeave += new EventHandler(this.fraCreditCardAccountSummary_MouseLeave);
            this.CreditCardAccountsPanel.MouseMove += new MouseEventHandler(this.fraCreditCardAccountSummary_MouseMove);
            //
            // _lblAccount_1
            //
            this._lblAccount_1.BackColor = Color.White;
            this._lblAccount_1.Enabled = false;
            this._lblAccount_1.Font = new Font("Tahoma", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this._lblAccount_1.ForeColor = Color.Black;
            this._lblAccount_1.Location = new Point(21, 8);
            this._lblAccount_1.Name = "_lblAccount_1";
            this._lblAccount_1.Size = new Size(135, 13);
            this._lblAccount_1.TabIndex = 14;
            this._lblAccount_1.Text = "Account1";
            //
            // _lblBalance_1
            //
            this._lblBalance_1.BackColor = Color.White;
            this._lblBalance_1.Enabled = false;
            this._lblBalance_1.Font = new Font("Tahoma", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
            this._lblBalance_1.ForeColor = Color.Black;
            this._lblBalance_1.Location = new Point(178, 8);
            this._lblBalance_1.Name = "_lblBalance_1";
            this._lblBalance_1.Size = new Size(100, 13);
            this._lblBalance_1.TabIndex = 13;
            this._lblBalance_1.Text = "Balance1";
            this._lblBalance_1.TextAlign = ContentAlignment.TopRight;
            //
            // _lblAccount_6
            //
            this._lblAccount_6.BackColor = Color.White;
            this._lblAccount_6.Enabled = false;
            this._lblAccount_6.Font = new Font("Tahoma", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this._lblAccount_6.ForeColor = Color.Black;
            this._lblAccount_6.Location = new Point(21, 133);
            this._lblAccount_6.Name = "_lblAccount_6";
            this._lblAccount_6.Size = new Size(135, 13);
            this._lblAccount_6.TabIndex = 12;
            this._lblAccount_6.Text = "Account6";
            //
            // _lblAccount_5
            //
            this._lblAccount_5.BackColor = Color.White;
            this._lblAccount_5.Enabled = false;
            this._lblAccount_5.Font = new Font("Tahoma", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this._lblAccount_5.ForeColor = Color.Black;
            this._lblAccount_5.Location = new Point(21, 108);
            this._lblAccount_5.Name = "_lblAccount_5";
            this._lblAccount_5.Size = new Size(135, 13);
            this._lblAccount_5.TabIndex = 11;
            this._lblAccount_5.Text = "Account5";
            //
            // _lblAccount_4
            //
            this._lblAccount_4.BackColor = Color.White;
            this._lblAccount_4.Enabled = false;
            this._lblAccount_4.Font = new Font("Tahoma", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this._lblAccount_4.ForeColor = Color.Black;
            this._lblAccount_4.Location = new Point(21, 83);
            this._lblAccount_4.Name = "_lblAccount_4";
            this._lblAccount_4.Size = new Size(135, 13);
            this._lblAccount_4.TabIndex = 10;
            this._lblAccount_4.Text = "Account4";
            //
            // _lblAccount_3
            //
            this._lblAccount_3.BackColor = Color.White;
            this._lblAccount_3.Enabled = false;
            this._lblAccount_3.Font = new Font("Tahoma", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this._lblAccount_3.ForeColor = Color.Black;
            this._lblAccount_3.Location = new Point(21, 58);
            this._lblAccount_3.Name = "_lblAccount_3";
            this._lblAccount_3.Size = new Size(135, 13);
            this._lblAccount_3.TabIndex = 9;
            this._lblAccount_3.Text = "Account3";
            //
            // _lblAccount_2
            //
            this._lblAccount_2.BackColor = Color.White;
            this._lblAccount_2.Enabled = false;
            this._lblAccount_2.Font = new Font("Tahoma", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this._lblAccount_2.ForeColor = Color.Black;
            this._lblAccount_2.Location = new Point(21, 33);
            this._lblAccount_2.Name = "_lblAccount_2";
            this._lblAccount_2.Size = new Size(135, 13);
            this._lblAccount_2.TabIndex = 8;
            this._lblAccount_2.Text = "Account2";
            //
            // _lblBalance_6
            //
            this._lblBalance_6.BackColor = Color.White;
            this._lblBalance_6.Enabled = false;
            this._lblBalance_6.Font = new Font("Tahoma", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
            this._lblBalance_6.ForeColor = Color.Black;
            this._lblBalance_6.Location = new Point(178, 133);
            this._lblBalance_6.Name = "_lblBalance_6";
            this._lblBalance_6.Size = new Size(100, 13);
            this._lblBalance_6.TabIndex = 6;
            this._lblBalance_6.Text = "Balance6";
            this._lblBalance_6.TextAlign = ContentAlignment.TopRight;
            //
            // _lblBalance_5
            //
            this._lblBalance_5.BackColor = Color.White;
            this._lblBalance_5.Enabled = false;
            this._lblBalance_5.Font = new Font("Tahoma", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
            this._lblBalance_5.ForeColor = Color.Black;
            this._lblBalance_5.Location = new Point(178, 108);
            this._lblBalance_5.Name = "_lblBalance_5";
            this._lblBalance_5.Size = new Size(100, 13);
            this._lblBalance_5.TabIndex = 5;
            this._lblBalance_5.Text = "Balance5";
            this._lblBalance_5.TextAlign = ContentAlignment.TopRight;
            //
            // _lblBalance_4
            //
            this._lblBalance_4.BackColor = Color.White;
            this._lblBalance_4.Enabled = false;
            this._lblBalance_4.Font = new Font("Tahoma", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
            this._lblBalance_4.ForeColor = Color.Black;
            this._lblBalance_4.Location = new Point(178, 83);
            this._lblBalance_4.Name = "_lblBalance_4";
            this._lblBalance_4.Size = new Size(100, 13);
            this._lblBalance_4.TabIndex = 4;
            this._lblBalance_4.Text = "Balance4";
            this._lblBalance_4.TextAlign = ContentAlignment.TopRight;
            //
            // _lblBalance_3
            //
            this._lblBalance_3.BackColor = Color.White;
            this._lblBalance_3.Enabled = false;
            this._lblBalance_3.Font = new Font("Tahoma", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
            this._lblBalance_3.ForeColor = Color.Black;
            this._lblBalance_3.Location = new Point(178, 58);
            this._lblBalance_3.Name = "_lblBalance_3";
            this._lblBalance_3.Size = new Size(100, 13);
            this._lblBalance_3.TabIndex = 3;
            this._lblBalance_3.Text = "Balance3";
            this._lblBalance_3.TextAlign = ContentAlignment.TopRight;
            //
            // _lblBalance_2
            //
            this._lblBalance_2.BackColor = Color.White;
            this._lblBalance_2.Enabled = false;
            this._lblBalance_2.Font = new Font("Tahoma", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
            this._lblBalance_2.ForeColor = Color.Black;
            this._lblBalance_2.Location = new Point(178, 33);
            this._lblBalance_2.Name = "_lblBalance_2";
            this._lblBalance_2.Size = new Size(100, 13);
            this._lblBalance_2.TabIndex = 2;
            this._lblBalance_2.Text = "Balance2";
            this._lblBalance_2.TextAlign = ContentAlignment.TopRight;
            //
            // CreditCardAccounts
            //
            this.AutoScaleDimensions = new SizeF(6f, 13f);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.CreditCardAccountsPanel);
            this.Name = "CreditCardAccounts";
            this.PanelType = eDashboardPanelType.CreditCardAccounts;
            this.ShowEdit = true;
            this.ShowHelp = true;
            this.Size = new Size(287, 189);
            this.TitleText = "Credit Card Accounts";
            PanelEditClicked += new DashboardPanelEditClickEventHandler(this.CreditCardAccounts_PanelEditClicked);
            PanelHelpClicked += new DashboardPanelHelpClickEventHandler(this.CreditCardAccounts_PanelHelpClicked);
            TitleMouseDown += new DashboardPanelTitleMouseDownEventHandler(this.CreditCardAccounts_TitleMouseDown);
            this.Leave += new EventHandler(this.CreditCardAccounts_Leave);
            this.MouseLeave += new EventHandler(this.CreditCardAccounts_MouseLeave);
            this.Controls.SetChildIndex(this.CreditCardAccountsPanel, 0);
            this.CreditCardAccountsPanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion WinForms Designer Generated Code

        /// <summary>
        /// Maps the designer's numbered balance labels to slots 1 to 6. Slot 0 stays null, and
        /// every loop starts at 1.
        /// </summary>
        private void InitializelblBalance()
        {
            this.lblBalance[1] = _lblBalance_1;
            this.lblBalance[2] = _lblBalance_2;
            this.lblBalance[3] = _lblBalance_3;
            this.lblBalance[4] = _lblBalance_4;
            this.lblBalance[5] = _lblBalance_5;
            this.lblBalance[6] = _lblBalance_6;
        }

        private void InitializelblAccount()
        {
            this.lblAccount[1] = _lblAccount_1;
            this.lblAccount[2] = _lblAccount_2;
            this.lblAccount[3] = _lblAccount_3;
            this.lblAccount[4] = _lblAccount_4;
            this.lblAccount[5] = _lblAccount_5;
            this.lblAccount[6] = _lblAccount_6;
        }

    }
}
