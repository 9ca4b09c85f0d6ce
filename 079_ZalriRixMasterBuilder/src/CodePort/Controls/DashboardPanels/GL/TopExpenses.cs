/*
 * Shows a dashboard panel that lists the six expense accounts furthest over their budget, along
 * with each account's expense total and its percent of budget. Populate reads ledger balances
 * through the connection and ranks the accounts by percent. It then fills three parallel label
 * arrays and registers one drill zone per filled row with the shared DashboardDrillZoneManager,
 * plus a zero-size seventh zone that carries the full list for the "other" link. Keyboard tabbing,
 * mouse movement and painting all work through _currentZone, and a click or Return drills into
 * that zone.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using NorveTor.SQL;
using ZalriRix.DataAccess;
using ZalriRix.StringUtilities;
using ZalriRix.DateUtilities;
using ZalriRix.NumberUtilities;
using ZalriRix.BusinessLogic;

namespace ZalriRix.MasterBuilder.CodePort.Controls.DashboardPanels.GL
{
    /// <summary>
    /// Implements the IDashboard hooks the dashboard host calls for population, tab navigation,
    /// printing and drill-down; the drill zones themselves live in the manager singleton, keyed by
    /// PanelGUID.
    /// </summary>
    public class TopExpenses : DashboardPanel, UIManagement.IDashboard
    {
        #region Instance Declarations
        /// <summary>
        /// The currently selected drill zone, shared by the keyboard and mouse paths; null means
        /// nothing is selected and nothing is highlighted when the panel paints.
        /// </summary>
        private UIManagement.DashboardPanelZone _currentZone;

        /// <summary>
        /// Holds one line per ranked account, in the form account, tab, formatted expense, tab,
        /// percent, ending in a carriage return; it becomes the ID of zone 7, so a drill on that
        /// zone receives every account and not only the six shown.
        /// </summary>
        private string _AllTopExpenses = string.Empty;
        private string _panelGUID = string.Empty;

        /// <summary>
        /// The tab index of the last filled row, set by CreateZones; forward tabbing stops here,
        /// and SetToLastDrillZone jumps here.
        /// </summary>
        private int _lastZoneTabIndex = 0;
        /// <summary>
        /// Padding in pixels around each drill zone, scaled by screen DPI; for example, a dpiFactor
        /// of 1.5 gives (int)6.0 = 6.
        /// </summary>
        private int _buffer = (int)(4 * GlobalConstants.dpiFactor);

        /// <summary>
        /// The three arrays run in parallel and are used from index 1 to 6, matching the designer
        /// labels _1 to _6; slot 0 is never assigned, so every loop here starts at 1.
        /// </summary>
        public DashboardLabel[] lblAccount = new DashboardLabel[7];
        public DashboardLabel[] lblExpense = new DashboardLabel[7];
        public DashboardLabel[] lblBudget = new DashboardLabel[7];

        public event TabPanelCurrentPanelMisMatchEventHandler TabPanelCurrentPanelMisMatchEvent;

        /// <summary>
        /// These hold the Show* values that CleanForPrinting saves and ResetForPrinting restores.
        /// </summary>
        public bool ShowEditState { get; set; }
        public bool ShowHelpState { get; set; }
        public bool ShowOtherLinkState { get; set; }
        #endregion

        #region Class Constructors

        public TopExpenses()
        {
            this.InitializeComponent();
            this.InitializelblAccount();
            this.InitializelblExpense();
            this.InitializelblBudget();
        }
        #endregion

        #region Dashboard panel implements 
        public UIManagement.eDashboardPanelType DashboardPanelType
        {
            get
            {
                return base.PanelType;
            }
        }

        /// <summary>
        /// The setter writes the base class copy and the local copy together, so the title
        /// mouse-down arguments and the zone lookups use the same key.
        /// </summary>
        public string PanelGUID
        {
            get
            {
                return _panelGUID;
            }
            set
            {
                base.BasePanelGUID = value;
                _panelGUID = value;
            }
        }

        public void MakeFirstSelection()
        {
        }

        public void StopQuery()
        {
        }
        /// <summary>
        /// The order matters here: LoadExpenseAccounts fills the labels and sets ShowOtherLink, and
        /// CreateZones reads both to decide which zones exist.
        /// </summary>
        public void Populate(RENBEREN.SQL.Connection connection)
        {
            this.LoadExpenseAccounts(connection);

            this.CreateZones();
            this.TopExpensesPanel.Invalidate();
        }

        public void SetToFirstDrillZone()
        {
            _currentZone = UIManagement.DashboardDrillZoneManager.DefInstance.GetZoneByTabIndex(this.PanelGUID, 1);
            Invalidate(true);
            PositionCursorToZone();
        }

        /// <summary>
        /// If no row was filled, _lastZoneTabIndex is still 0 (or holds a value from an earlier
        /// populate), and the lookup uses that index.
        /// </summary>
        public void SetToLastDrillZone()
        {
            _currentZone = UIManagement.DashboardDrillZoneManager.DefInstance.GetZoneByTabIndex(this.PanelGUID, _lastZoneTabIndex);
            Invalidate(true);
            PositionCursorToZone();
        }

        public void ReturnKeyPressed()
        {
            this.DrillDown();
        }

        public void CleanUp()
        {
            this._currentZone = null;
            Invalidate(true);
        }

        /// <summary>
        /// Hides the edit, help and other-link adornments for printing and remembers their earlier
        /// values; ResetForPrinting must follow, because it restores exactly what this call saved.
        /// </summary>
        public void CleanForPrinting()
        {
            ShowEditState = ShowEdit;
            ShowEdit = false;
            ShowHelpState = ShowHelp;
            ShowHelp = false;
            ShowOtherLinkState = ShowOtherLink;
            ShowOtherLink = false;
            IsPrinting = true;

            Invalidate(true);
        }

        /// <summary>
        /// Restores the flags saved by the last CleanForPrinting; without that call first, all
        /// three come from the auto-properties, which start out false.
        /// </summary>
        public void ResetForPrinting()
        {
            ShowEdit = ShowEditState;
            ShowHelp = ShowHelpState;
            ShowOtherLink = ShowOtherLinkState;
            IsPrinting = false;

            Invalidate(true);
        }

        /// <summary>
        /// Returns OK while focus stays inside this panel. It returns NextPanel or PreviousPanel
        /// when the zone lookup gives no zone in that direction, and it clears the selection before
        /// handing focus on.
        /// </summary>
        public UIManagement.eDashboardPanelTabResult TabPressed(bool isShiftTab)
        {
            if (!isShiftTab)
            {
                if (_currentZone == null)
                {
                    _currentZone = UIManagement.DashboardDrillZoneManager.DefInstance.GetZoneByTabIndex(this.PanelGUID, 1);
                    if (_currentZone != null)
                    {
                        this.TopExpensesPanel.Invalidate();
                        PositionCursorToZone();
                        return UIManagement.eDashboardPanelTabResult.OK;
                    }
                    else
                    {
                        CleanUp();
                        return UIManagement.eDashboardPanelTabResult.NextPanel;
                    }
                }
                else
                {
                    // Forward tabbing ends after the last filled row, so zone 7 is never reached
                    // by tab.
                    _currentZone = _currentZone.TabIndex < _lastZoneTabIndex ? UIManagement.DashboardDrillZoneManager.DefInstance.GetZoneByTabIndex(this.PanelGUID, _currentZone.TabIndex + 1) : null;
                    if (_currentZone != null)
                    {
                        this.TopExpensesPanel.Invalidate();
                        PositionCursorToZone();
                        return UIManagement.eDashboardPanelTabResult.OK;
                    }
                    else
                    {
                        CleanUp();
                        return UIManagement.eDashboardPanelTabResult.NextPanel;
                    }
                }
            }
            else
            {
                if (_currentZone == null)
                {
                    return UIManagement.eDashboardPanelTabResult.PreviousPanel;
                }

                // Steps back one tab index; moving back from zone 1 asks for index 0, and if the
                // lookup returns null the selection is cleared and focus goes to the previous
                // panel.
                _currentZone = UIManagement.DashboardDrillZoneManager.DefInstance.GetZoneByTabIndex(this.PanelGUID, _currentZone.TabIndex - 1);
                if (_currentZone != null)
                {
                    TopExpensesPanel.Invalidate();
                    PositionCursorToZone();
                    return UIManagement.eDashboardPanelTabResult.OK;
                }
                else
                {
                    CleanUp();
                    return UIManagement.eDashboardPanelTabResult.PreviousPanel;
                }
            }
        }

        public void ClearData()
        {
            ClearAccounts();
        }
        #endregion

        /// <summary>
        /// Rebuilds this panel's zones from scratch: the old ones are removed by GUID first, so
        /// repeated populates do not stack duplicates. Only rows whose account label has text get a
        /// zone, so _lastZoneTabIndex ends at the highest filled row.
        /// </summary>
        private void CreateZones()
        {
            ZalriRix.MasterBuilder.UIManagement.DashboardDrillZoneManager.DefInstance.RemoveDrillZones(this.PanelGUID);
            for (int zoneIndex = 1; zoneIndex <= 6; zoneIndex++)
            {
                if (lblAccount[zoneIndex].Text.Length > 0)
                {
                    AddZone(zoneIndex);
                    _lastZoneTabIndex = zoneIndex;
                }
            }
            // Zone 7 has zero size, so the mouse hit test can never land on it; it is reached only
            // by tab index in TopExpenses_PanelOtherLinkClicked.
            if (this.ShowOtherLink)
            {
                UIManagement.DashboardPanelZone zone_7 = new UIManagement.DashboardPanelZone();
                zone_7.TabIndex = 7;
                zone_7.ID = _AllTopExpenses;
                zone_7.DashboardType = UIManagement.eDashboardPanelType.TopExpenses;
                zone_7.DashboardDrillType = ZalriRix.MasterBuilder.CodePort.Controls.eDashboardDrillType.AllTopExpenses;
                zone_7.PanelGUID = this.PanelGUID;
                zone_7.Left = 0;
                zone_7.Top = 0;
                zone_7.Width = 0;
                zone_7.Height = 0;
                VELNENIX.MasterBuilder.UIManagement.DashboardDrillZoneManager.DefInstance.DashboardZones.Add(zone_7);
            }
        }

        /// <summary>
        /// Builds a zone that runs from the account label's left edge to the budget label's right
        /// edge, padded by _buffer on every side. For row 1 with a buffer of 4: Left = 7 - 4 = 3,
        /// Width = 321 - 7 + 100 + 8 = 422, Height = 13 + 8 = 21. The label's Tag must be set,
        /// because it supplies the zone ID.
        /// </summary>
        private void AddZone(int zoneIndex)
        {
            UIManagement.DashboardPanelZone zone = new UIManagement.DashboardPanelZone();
            zone.TabIndex = zoneIndex;
            zone.ID = lblAccount[zoneIndex].Tag.ToString();
            zone.DashboardType = this.DashboardPanelType;
            zone.PanelGUID = this.PanelGUID;
            zone.DashboardDrillType = ZalriRix.MasterBuilder.CodePort.Controls.eDashboardDrillType.TopExpenses;
            zone.Left = lblAccount[zoneIndex].Left - _buffer;
            zone.Top = lblAccount[zoneIndex].Top - _buffer;
            zone.Width = lblBudget[zoneIndex].Left - lblAccount[zoneIndex].Left + lblBudget[zoneIndex].Width + (_buffer * 2);
            zone.Height = lblBudget[zoneIndex].Height + (_buffer * 2);
            VELNENIX.MasterBuilder.UIManagement.DashboardDrillZoneManager.DefInstance.DashboardZones.Add(zone);
        }

        /// <summary>
        /// A null zone resets the cursor and skips any highlight. Otherwise the panel marks itself
        /// current before drawing, and it raises the mismatch event with the manager's TabToken
        /// when the tab panel and the current panel disagree.
        /// </summary>
        private void HighlightZone(UIManagement.DashboardPanelZone mouseZone, Graphics gfx)
        {
            if (mouseZone == null)
            {
                Cursor = System.Windows.Forms.Cursors.Default;
                return;
            }
            Cursor = DrillCursor;

            // This improves an issue whereby switching tabs with either keyboard or mouse left the highlighted drill on incorrect tab. 
            VELNENIX.MasterBuilder.UIManagement.DashboardPanelManager.DefInstance.SetCurrentPanel(this.PanelGUID, false);
            if (VELNENIX.MasterBuilder.UIManagement.DashboardPanelManager.DefInstance.IsTabPanelCurrentPanelMisMatch())
            {
                TabPanelCurrentPanelMisMatchEvent(VELNENIX.MasterBuilder.UIManagement.DashboardPanelManager.DefInstance.TabToken);
            }
            VELNENIX.MasterBuilder.UIManagement.DashboardDrillZoneManager.DefInstance.HighlightDashboardDrillZone(mouseZone, gfx);
        }

        /// <summary>
        /// Shows the cancel control for the length of the drill-down call and hides it once the
        /// call returns.
        /// </summary>
        private void DrillDown()
        {
            if (_currentZone != null)
            {
                ZalriRix.MasterBuilder.Forms.Main.MyDashboard.DefInstance.ShowCancel();
                VELNENIX.MasterBuilder.UIManagement.DashboardDrillZoneManager.DefInstance.RunZoneDrillDown(_currentZone);
                ZalriRix.MasterBuilder.Forms.Main.MyDashboard.DefInstance.HideCancel();
            }
        }

        /// <summary>
        /// Moves the screen cursor to the zone's top-left corner. It does this by adding the form
        /// origin, the form's non-client width and height (full size minus client size), this
        /// control's offset, the inner panel's offset and the zone offset.
        /// </summary>
        private void PositionCursorToZone()
        {
            if (_currentZone != null)
            {
                int headerHeight = this.ParentForm.Height - this.ParentForm.ClientRectangle.Height;    // Heigth of window header
                int borderWidth = this.ParentForm.Width - this.ParentForm.ClientRectangle.Width;      // Width of window borders
                System.Windows.Forms.Cursor.Position = new System.Drawing.Point(this.ParentForm.Left + this.Left + borderWidth + this.TopExpensesPanel.Left + _currentZone.Left, this.ParentForm.Top + this.Top + headerHeight + this.TopExpensesPanel.Top + _currentZone.Top);
            }
        }

        private void TopExpenses_MouseLeave(object sender, EventArgs e)
        {
            CleanUp();
        }

        private void TopExpenses_TitleMouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            OnMouseDownPanelTitle(sender, new ZalriRix.MasterBuilder.CodePort.Controls.PanelTitleMouseDownEventArgs(e.X, e.Y, _panelGUID));
        }

        /// <summary>
        /// The panel is cleared to white before the highlight is drawn, so the highlight from an
        /// earlier selection does not stay on screen.
        /// </summary>
        private void TopExpensesPanel_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            e.Graphics.Clear(Color.White);

            HighlightZone(_currentZone, e.Graphics);
        }

        private void TopExpensesPanel_MouseLeave(object sender, EventArgs e)
        {
            CleanUp();
        }

        private void TopExpensesPanel_Leave(object sender, EventArgs e)
        {
            CleanUp();
        }

        private void TopExpensesPanel_Click(object sender, EventArgs e)
        {
            this.DrillDown();
        }

        /// <summary>
        /// Each mouse move replaces the selection with the zone under the pointer, or null, and
        /// repaints, so the mouse selection overrides any keyboard selection.
        /// </summary>
        private void TopExpensesPanel_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            _currentZone = VELNENIX.MasterBuilder.UIManagement.DashboardDrillZoneManager.DefInstance.GetMouseZone(this.PanelGUID, e.X, e.Y);
            TopExpensesPanel.Invalidate();
        }

        private void TopExpenses_Leave(object sender, EventArgs e)
        {
            CleanUp();
        }

        /// <summary>
        /// Looks up zone 7, built by CreateZones only while ShowOtherLink was true, and drills into
        /// it with the cancel control shown.
        /// </summary>
        private void TopExpenses_PanelOtherLinkClicked(object sender)
        {
            UIManagement.DashboardPanelZone zone_7 = ZalriRix.MasterBuilder.UIManagement.DashboardDrillZoneManager.DefInstance.GetZoneByTabIndex(this.PanelGUID, 7);
            VELNENIX.MasterBuilder.Forms.Main.MyDashboard.DefInstance.ShowCancel();
            VELNENIX.MasterBuilder.UIManagement.DashboardDrillZoneManager.DefInstance.RunZoneDrillDown(zone_7);
            VELNENIX.MasterBuilder.Forms.Main.MyDashboard.DefInstance.HideCancel();
        }

        /// <summary>
        /// The help manager is created for the help topic and disposed as soon as ShowHelp returns.
        /// </summary>
        private void TopExpenses_PanelHelpClicked(object sender)
        {
            using (VELNENIX.HelpViewer.HelpManager h = new VELNENIX.HelpViewer.HelpManager(VELNENIX.HelpViewer.HelpSystem.RalviZo, VELNENIX.MasterBuilder.AppInit.GateKeeper.GetProductEdition()))
            {
                h.ShowHelp((int)VELNENIX.HelpViewer.HelpTopic.hlpDshFinTopExpenses);
            }
        }

        /// <summary>
        /// Empties rows 1 to 6 and hides the other link; the Tag values and the column headings are
        /// left as they are.
        /// </summary>
        private void ClearAccounts()
        {
            for (int x = 1; x < 7; x++)
            {
                lblAccount[x].Text = "";
                lblExpense[x].Text = "";
                lblBudget[x].Text = "";
            }
            ShowOtherLink = false;
            Invalidate(true);
        }
        /// <summary>
        /// Ranks the accounts by percent of budget. The first six go into the labels, and every
        /// account, including those six, is appended to _AllTopExpenses. The wait cursor is shown
        /// for the whole load.
        /// </summary>
        private void LoadExpenseAccounts(RENBEREN.SQL.Connection connection)
        {
            Cursor.Current = Cursors.WaitCursor;

            _AllTopExpenses = string.Empty;
            Dictionary<decimal, decimal> accountsExpenseBudgetPercent = GetPercentOfBudget(connection);
            if (accountsExpenseBudgetPercent.Count > 0)
            {
                // Sorts the account keys from the highest percent of budget to the lowest, so row
                // 1 holds the account that is furthest over its budget.
                IEnumerable<Decimal> sortedAccounts = accountsExpenseBudgetPercent.Keys.OrderByDescending(k => accountsExpenseBudgetPercent[k]);

                int x = 0;
                foreach (decimal acct in sortedAccounts)
                {
                    x++;
                    // Accounts ranked seventh and lower get no label; only their expense and
                    // percent are queried, for the all-accounts text.
                    if (x > 6)
                    {
                        string expense = GetAccountExpense(connection, acct).Str_Fmt_Cur();
                        _AllTopExpenses += acct.ToString() + "\t" + expense + "\t" + accountsExpenseBudgetPercent[acct].Rnd_Num(0).ToString() + "%" + "\r";
                    }
                    else
                    {
                        // Looks up the account's display text from the ledger account record whose
                        // record number matches acct; the Tag keeps the raw account number that
                        // AddZone uses as the zone ID.
                        string accountName = MiddleMan.GetField(connection, "lgract", "lngnme", acct.ToString(), "recnum");
                        lblAccount[x].Text = accountName;
                        lblAccount[x].Tag = acct.ToString();
                        Decimal expense = GetAccountExpense(connection, acct);
                        lblExpense[x].Text = expense.Str_Fmt_Cur();
                        lblBudget[x].Text = accountsExpenseBudgetPercent[acct].Rnd_Num(0).ToString() + "%";
                        _AllTopExpenses += acct.ToString() + "\t" + lblExpense[x].Text + "\t" + lblBudget[x].Text + "\r";
                    }
                }
            }
            // The headings become visible only when at least one row was filled.
            if (lblAccount[1].Text.Length > 0)
            {
                lblExpenseHead.Visible = true;
                lblBudgetHead.Visible = true;
            }
            // The other link is offered only when there are more accounts than the six rows can
            // show.
            if (accountsExpenseBudgetPercent.Count() > 6)
            {
                ShowOtherLink = true;
                Invalidate(true);
            }

            Cursor.Current = Cursors.Default;
        }
        /// <summary>
        /// Returns each account's net total up to the default period, as a percent of its budget up
        /// to that period. Budget is read from every period up to the default one, and the default
        /// period's budget is prorated by the fraction of its month that has passed. Accounts whose
        /// summed budget is zero are left out.
        /// </summary>
        private static Dictionary<decimal, decimal> GetPercentOfBudget(RENBEREN.SQL.Connection connection)
        {
            Dictionary<decimal, decimal> accountsExpenseBudgetPercent = new Dictionary<decimal, decimal>();

            decimal PercentMonthToDate = TopExpenses.PercentOfMonthToDate();

            decimal expenseBudget = 0M;
            decimal percentBudget = 0M;
            string fieldList = "lgrbal.lgract,lgrbal.balnce,lgrbal.actprd,lgrbal.budget";
            // Ordering by account keeps all rows for one account next to each other; the grouping
            // loop below depends on this, because it treats each run of equal account numbers as
            // one account.
            string mySql = "Select " + fieldList + " From lgrbal,lgract,lgrbal inner join lgract on lgrbal.lgract = lgract.recnum " +
            "Where lgract.acttyp Between 13 And 17 And lgrbal.actprd > 0 And lgrbal.postyr = " + PeriodHelper.GetCurrentFiscalYear(connection).ToString() + " Order By lgrbal.lgract";

            string[] myFields = new string[5];

            // Run the select to find needed records.
            RowData rows = MiddleMan_Extensions.ReadData(connection, mySql);
            List<string> FieldData = rows.GetFieldData();

            int z = 0;
            // The outer loop starts a new account at row z, and the inner loop uses up that
            // account's rows, so z only moves forward and each row is read once.
            while (z < FieldData.Count())
            {
                myFields = FieldData[z].ConvertToStringArray();

                // Read appropriate fields from work table.
                decimal thisAccount = myFields[1].Str_Num_Val();
                // The fields are read from index 1 in field-list order: account, balance, period,
                // budget.
                decimal lastAccount = thisAccount;

                decimal expenseNetMTD = 0M;
                expenseBudget = 0M;

                // Add all accounts to account field.
                while (thisAccount == lastAccount)
                {
                    // Rows for periods after the default period are still consumed by the loop but
                    // add nothing to either total.
                    int period = (int)myFields[3].Str_Num_Val();
                    if (period <= LedgerProps.DefaultPeriod)
                    {
                        expenseNetMTD += myFields[2].Str_Num_Val();
                        if (period == LedgerProps.DefaultPeriod)
                        {
                            // Only the default period's budget is prorated; for example, with a
                            // budget of 1000 and half the month gone, 1000 * 0.5 = 500.00 is
                            // added.
                            expenseBudget += (myFields[4].Str_Num_Val() * PercentMonthToDate).Rnd_Num(2);
                        }
                        else
                        {
                            expenseBudget += myFields[4].Str_Num_Val();
                        }
                    }
                    z++;
                    if (z < FieldData.Count())
                    {
                        myFields = FieldData[z].ConvertToStringArray();
                        lastAccount = myFields[1].Str_Num_Val();
                    }
                    else
                    {
                        // The value -1 ends the inner loop once the rows run out, so the last
                        // account is still closed and stored.
                        lastAccount = -1;
                    }
                }

                // Store account title and value for later display.
                percentBudget = 0M;
                // This test also avoids a division by zero; for example, a net of 250 against a
                // budget of 500 gives 50.
                if (expenseBudget != 0)
                {
                    percentBudget = (expenseNetMTD / expenseBudget * 100).Rnd_Num(2);
                    accountsExpenseBudgetPercent.Add(thisAccount, percentBudget);
                }
            }

            return accountsExpenseBudgetPercent;
        }

        /// <summary>
        /// Sums the account's balances for periods 1 up to the default period in the current fiscal
        /// year, using its own query for each account; here the fields are period at index 1 and
        /// balance at index 2.
        /// </summary>
        private decimal GetAccountExpense(RENBEREN.SQL.Connection connection, decimal account)
        {
            decimal expenseNetMTD = 0M;

            string fieldList = "lgrbal.actprd,lgrbal.balnce";
            string mySql = "Select " + fieldList + " From lgrbal,lgract,lgrbal inner join lgract on lgrbal.lgract = lgract.recnum " +
            "Where lgrbal.lgract = " + account.ToString() + " And lgrbal.actprd > 0 And lgrbal.postyr = " + PeriodHelper.GetCurrentFiscalYear(connection).ToString();

            string[] myFields = new string[3];

            // Run the select to find needed records.
            RowData rows = MiddleMan_Extensions.ReadData(connection, mySql);
            List<string> FieldData = rows.GetFieldData();


            foreach (string fieldData in FieldData)
            {
                myFields = fieldData.ConvertToStringArray();

                //total the accounts
                int period = (int)myFields[1].Str_Num_Val();

                if (period <= LedgerProps.DefaultPeriod)
                {
                    expenseNetMTD += myFields[2].Str_Num_Val();
                }
            }
            return expenseNetMTD;
        }

        /// <summary>
        /// Returns how much of the default period's month has passed, as a value from 0 to 1. A
        /// month earlier than today's gives 1, a later month gives 0, and a different year gives 0.
        /// </summary>
        private static decimal PercentOfMonthToDate()
        {
            if (LedgerProps.FiscalYearEnd.Length == 0)//MB-647 null year check added
            {
                return 0M;
            }

            int curDteYear = MBDate.GetYearValue(MBDate.CurDte());
            int curDteMonth = MBDate.GetMonthValue(MBDate.CurDte());

            string endPrdDate = string.Empty;

            // Dte_Cst_Prd fills endPrdDate with the end date of the default period, based on the
            // fiscal year end.
            MBDate.Dte_Cst_Prd(LedgerProps.DefaultPeriod, ref endPrdDate, LedgerProps.FiscalYearEnd);

            int endPrdYear = MBDate.GetYearValue(endPrdDate);
            int endPrdMonth = MBDate.GetMonthValue(endPrdDate);

            if (curDteYear != endPrdYear)
            {
                return 0M;
            }

            if (curDteMonth > endPrdMonth)
            {
                return 1;
            }

            if (curDteMonth < endPrdMonth)
            {
                return 0;
            }

            // In the current month the fraction is decimal division of the day by the month
            // length: day 10 of a 29-day month gives 10 / 29 ≈ 0.3448.
            int daysInCurMonth = DateTime.DaysInMonth(curDteYear, curDteMonth);
            int curDay = MBDate.GetDayValue(MBDate.CurDte());

            return curDay / (Decimal)daysInCurMonth;
        }

        #region Label arrays
        /// <summary>
        /// Connects the designer labels to array slots 1 to 6; these three methods must run after
        /// InitializeComponent, which creates the labels.
        /// </summary>
        private void InitializelblBudget()
        {
            this.lblBudget[1] = this._lblBudget_1;
            this.lblBudget[2] = this._lblBudget_2;
            this.lblBudget[3] = this._lblBudget_3;
            this.lblBudget[4] = this._lblBudget_4;
            this.lblBudget[5] = this._lblBudget_5;
            this.lblBudget[6] = this._lblBudget_6;
        }

        private void InitializelblAccount()
        {
            this.lblAccount[1] = this._lblAccount_1;
            this.lblAccount[2] = this._lblAccount_2;
            this.lblAccount[3] = this._lblAccount_3;
            this.lblAccount[4] = this._lblAccount_4;
            this.lblAccount[5] = this._lblAccount_5;
            this.lblAccount[6] = this._lblAccount_6;
        }

        private void InitializelblExpense()
        {
            this.lblExpense[1] = this._lblExpense_1;
            this.lblExpense[2] = this._lblExpense_2;
            this.lblExpense[3] = this._lblExpense_3;
            this.lblExpense[4] = this._lblExpense_4;
            this.lblExpense[5] = this._lblExpense_5;
            this.lblExpense[6] = this._lblExpense_6;
        }
        #endregion

        #region Windows Form Designer generated code
        private System.ComponentModel.IContainer components;
        private DoubleBufferPanel TopExpensesPanel;
        public System.Windows.Forms.Label lblBudgetHead;
        public System.Windows.Forms.Label lblExpenseHead;
        private DashboardLabel _lblBudget_6;
        private DashboardLabel _lblExpense_6;
        private DashboardLabel _lblAccount_6;
        private DashboardLabel _lblAccount_5;
        private DashboardLabel _lblAccount_4;
        private DashboardLabel _lblAccount_3;
        private DashboardLabel _lblAccount_2;
        private DashboardLabel _lblAccount_1;
        private DashboardLabel _lblBudget_5;
        private DashboardLabel _lblExpense_5;
        private DashboardLabel _lblBudget_4;
        private DashboardLabel _lblExpense_4;
        private DashboardLabel _lblBudget_3;
        private DashboardLabel _lblExpense_3;
        private DashboardLabel _lblBudget_2;
        private DashboardLabel _lblExpense_2;
        private DashboardLabel _lblBudget_1;
        private DashboardLabel _lblExpense_1;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The designer gives the data labels placeholder text and hides both headings;
        /// LoadExpenseAccounts replaces the text and shows the headings.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.TopExpensesPanel = new DoubleBufferPanel(this.components);
            this.lblBudgetHead = new System.Windows.Forms.Label();
            this.lblExpenseHead = new System.Windows.Forms.Label();
            this._lblBudget_6 = new DashboardLabel(this.components);
            this._lblExpense_6 = new DashboardLabel(this.components);
            this._lblAccount_6 = new DashboardLabel(this.components);
            this._lblAccount_5 = new DashboardLabel(this.components);
            this._lblAccount_4 = new DashboardLabel(this.components);
            this._lblAccount_3 = new DashboardLabel(this.components);
            this._lblAccount_2 = new DashboardLabel(this.components);
            this._lblAccount_1 = new DashboardLabel(this.components);
            this._lblBudget_5 = new DashboardLabel(this.components);
            this._lblExpense_5 = new DashboardLabel(this.components);
            this._lblBudget_4 = new DashboardLabel(this.components);
            this._lblExpense_4 = new DashboardLabel(this.components);
            this._lblBudget_3 = new DashboardLabel(this.components);
            this._lblExpense_3 = new DashboardLabel(this.components);
            this._lblBudget_2 = new DashboardLabel(this.components);
            this._lblExpense_2 = new DashboardLabel(this.components);
            this._lblBudget_1 = new DashboardLabel(this.components);
            this._lblExpense_1 = new DashboardLabel(this.components);
            this.TopExpensesPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // TopExpensesPanel
            // 
            this.TopExpensesPanel.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right);
            this.TopExpensesPanel.Controls.Add(this.lblBudgetHead);
            this.TopExpensesPanel.Controls.Add(this.lblExpenseHead);
            this.TopExpensesPanel.Controls.Add(this._lblBudget_6);
            this.TopExpensesPanel.Controls.Add(this._lblExpense_6);
            this.TopExpensesPanel.Controls.Add(this._lblAccount_6);
            this.TopExpensesPanel.Controls.Add(this._lblAccount_5);
            this.TopExpensesPanel.Controls.Add(this._lblAccount_4);
            this.TopExpensesPanel.Controls.Add(this._lblAccount_3);
            this.TopExpensesPanel.Controls.Add(this._lblAccount_2);
            this.TopExpensesPanel.Controls.Add(this._lblAccount_1);
            this.TopExpensesPanel.Controls.Add(this._lblBudget_5);
            this.TopExpensesPanel.Controls.Add(this._lblExpense_5);
            this.TopExpensesPanel.Controls.Add(this._lblBudget_4);
            this.TopExpensesPanel.Controls.Add(this._lblExpense_4);
            this.TopExpensesPanel.Controls.Add(this._lblBudget_3);
            this.TopExpensesPanel.Controls.Add(this._lblExpense_3);
            this.TopExpensesPanel.Controls.Add(this._lblBudget_2);
            this.TopExpensesPanel.Controls.Add(this._lblExpense_2);
            this.TopExpensesPanel.Controls.Add(this._lblBudget_1);
            this.TopExpensesPanel.Controls.Add(this._lblExpense_1);
            this.TopExpensesPanel.Location = new System.Drawing.Point(3, 26);
            this.TopExpensesPanel.Margin = new System.Windows.Forms.Padding(3, 3, 3, 0);
            this.TopExpensesPanel.Name = "TopExpensesPanel";
            this.TopExpensesPanel.Size = new System.Drawing.Size(428, 164);
            this.TopExpensesPanel.TabIndex = 6;
            this.TopExpensesPanel.Click += new System.EventHandler(this.TopExpensesPanel_Click);
            this.TopExpensesPanel.Paint += new System.Windows.Forms.PaintEventHandler(this.TopExpensesPanel_Paint);
            this.TopExpensesPanel.Leave += new System.EventHandler(this.TopExpensesPanel_Leave);
            this.TopExpensesPanel.MouseLeave += new System.EventHandler(this.TopExpensesPanel_MouseLeave);
            this.TopExpensesPanel.MouseMove += new System.Windows.Forms.MouseEventHandler(this.TopExpensesPanel_MouseMove);
            // 
            // lblBudgetHead
            // 
            this.lblBudgetHead.BackColor = System.Drawing.Color.White;
            this.lblBudgetHead.Cursor = System.Windows.Forms.Cursors.Default;
            this.lblBudgetHead.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.lblBudgetHead.ForeColor = System.Drawing.Color.Black;
            this.lblBudgetHead.Location = new System.Drawing.Point(337, 10);
            this.lblBudgetHead.Name = "lblBudgetHead";
            this.lblBudgetHead.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.lblBudgetHead.Size = new System.Drawing.Size(87, 13);
            this.lblBudgetHead.TabIndex = 187;
            this.lblBudgetHead.Text = "% of Budget";
            this.lblBudgetHead.TextAlign = System.Drawing.ContentAlignment.TopRight;
            this.lblBudgetHead.Visible = false;
            // 
            // lblExpenseHead
            // 
            this.lblExpenseHead.BackColor = System.Drawing.Color.White;
            this.lblExpenseHead.Cursor = System.Windows.Forms.Cursors.Default;
            this.lblExpenseHead.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.lblExpenseHead.ForeColor = System.Drawing.Color.Black;
            this.lblExpenseHead.Location = new System.Drawing.Point(218, 10);
            this.lblExpenseHead.Name = "lblExpenseHead";
            this.lblExpenseHead.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.lblExpenseHead.Size = new System.Drawing.Size(87, 13);
            this.lblExpenseHead.TabIndex = 186;
            this.lblExpenseHead.Text = "Expense";
            this.lblExpenseHead.TextAlign = System.Drawing.ContentAlignment.TopRight;
            this.lblExpenseHead.Visible = false;
            // 
            // _lblBudget_6
            // 
            this._lblBudget_6.BackColor = System.Drawing.Color.White;
            this._lblBudget_6.Cursor = System.Windows.Forms.Cursors.Default;
            this._lblBudget_6.Enabled = false;
            this._lblBudget_6.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this._lblBudget_6.ForeColor = System.Drawing.Color.Black;
            this._lblBudget_6.Location = new System.Drawing.Point(321, 142);
            this._lblBudget_6.Name = "_lblBudget_6";
            this._lblBudget_6.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._lblBudget_6.Size = new System.Drawing.Size(100, 13);
            this._lblBudget_6.TabIndex = 185;
            this._lblBudget_6.Text = "Budget6";
            this._lblBudget_6.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // _lblExpense_6
            // 
            this._lblExpense_6.BackColor = System.Drawing.Color.White;
            this._lblExpense_6.Cursor = System.Windows.Forms.Cursors.Default;
            this._lblExpense_6.Enabled = false;
            this._lblExpense_6.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this._lblExpense_6.ForeColor = System.Drawing.Color.Black;
            this._lblExpense_6.Location = new System.Drawing.Point(203, 142);
            this._lblExpense_6.Name = "_lblExpense_6";
            this._lblExpense_6.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._lblExpense_6.Size = new System.Drawing.Size(100, 13);
            this._lblExpense_6.TabIndex = 184;
            this._lblExpense_6.Text = "Expense6";
            this._lblExpense_6.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // _lblAccount_6
            // 
            this._lblAccount_6.BackColor = System.Drawing.Color.White;
            this._lblAccount_6.Cursor = System.Windows.Forms.Cursors.Default;
            this._lblAccount_6.Enabled = false;
            this._lblAccount_6.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this._lblAccount_6.ForeColor = System.Drawing.Color.Black;
            this._lblAccount_6.Location = new System.Drawing.Point(7, 142);
            this._lblAccount_6.Name = "_lblAccount_6";
            this._lblAccount_6.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._lblAccount_6.Size = new System.Drawing.Size(200, 13);
            this._lblAccount_6.TabIndex = 183;
            this._lblAccount_6.Text = "Account6";
            this._lblAccount_6.UseMnemonic = false;
            // 
            // _lblAccount_5
            // 
            this._lblAccount_5.BackColor = System.Drawing.Color.White;
            this._lblAccount_5.Cursor = System.Windows.Forms.Cursors.Default;
            this._lblAccount_5.Enabled = false;
            this._lblAccount_5.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this._lblAccount_5.ForeColor = System.Drawing.Color.Black;
            this._lblAccount_5.Location = new System.Drawing.Point(7, 119);
            this._lblAccount_5.Name = "_lblAccount_5";
            this._lblAccount_5.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._lblAccount_5.Size = new System.Drawing.Size(200, 13);
            this._lblAccount_5.TabIndex = 166;
            this._lblAccount_5.Text = "Account5";
            this._lblAccount_5.UseMnemonic = false;
            // 
            // _lblAccount_4
            // 
            this._lblAccount_4.BackColor = System.Drawing.Color.White;
            this._lblAccount_4.Cursor = System.Windows.Forms.Cursors.Default;
            this._lblAccount_4.Enabled = false;
            this._lblAccount_4.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this._lblAccount_4.ForeColor = System.Drawing.Color.Black;
            this._lblAccount_4.Location = new System.Drawing.Point(7, 96);
            this._lblAccount_4.Name = "_lblAccount_4";
            this._lblAccount_4.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._lblAccount_4.Size = new System.Drawing.Size(200, 13);
            this._lblAccount_4.TabIndex = 167;
            this._lblAccount_4.Text = "Account4";
            this._lblAccount_4.UseMnemonic = false;
            // 
            // _lblAccount_3
            // 
            this._lblAccount_3.BackColor = System.Drawing.Color.White;
            this._lblAccount_3.Cursor = System.Windows.Forms.Cursors.Default;
            this._lblAccount_3.Enabled = false;
            this._lblAccount_3.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this._lblAccount_3.ForeColor = System.Drawing.Color.Black;
            this._lblAccount_3.Location = new System.Drawing.Point(7, 73);
            this._lblAccount_3.Name = "_lblAccount_3";
            this._lblAccount_3.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._lblAccount_3.Size = new System.Drawing.Size(200, 13);
            this._lblAccount_3.TabIndex = 168;
            this._lblAccount_3.Text = "Account3";
            this._lblAccount_3.UseMnemonic = false;
            // 
            // _lblAccount_2
            // 
            this._lblAccount_2.BackColor = System.Drawing.Color.White;
            this._lblAccount_2.Cursor = System.Windows.Forms.Cursors.Default;
            this._lblAccount_2.Enabled = false;
            this._lblAccount_2.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this._lblAccount_2.ForeColor = System.Drawing.Color.Black;
            this._lblAccount_2.Location = new System.Drawing.Point(7, 51);
            this._lblAccount_2.Name = "_lblAccount_2";
            this._lblAccount_2.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._lblAccount_2.Size = new System.Drawing.Size(200, 13);
            this._lblAccount_2.TabIndex = 169;
            this._lblAccount_2.Text = "Account2";
            this._lblAccount_2.UseMnemonic = false;
            // 
            // _lblAccount_1
            // 
            this._lblAccount_1.BackColor = System.Drawing.Color.White;
            this._lblAccount_1.Cursor = System.Windows.Forms.Cursors.Default;
            this._lblAccount_1.Enabled = false;
            this._lblAccount_1.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this._lblAccount_1.ForeColor = System.Drawing.Color.Black;
            this._lblAccount_1.Location = new System.Drawing.Point(7, 28);
            this._lblAccount_1.Name = "_lblAccount_1";
            this._lblAccount_1.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._lblAccount_1.Size = new System.Drawing.Size(200, 13);
            this._lblAccount_1.TabIndex = 170;
            this._lblAccount_1.Text = "Account1";
            this._lblAccount_1.UseMnemonic = false;
            // 
            // _lblBudget_5
            // 
            this._lblBudget_5.BackColor = System.Drawing.Color.White;
            this._lblBudget_5.Cursor = System.Windows.Forms.Cursors.Default;
            this._lblBudget_5.Enabled = false;
            this._lblBudget_5.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this._lblBudget_5.ForeColor = System.Drawing.Color.Black;
            this._lblBudget_5.Location = new System.Drawing.Point(321, 119);
            this._lblBudget_5.Name = "_lblBudget_5";
            this._lblBudget_5.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._lblBudget_5.Size = new System.Drawing.Size(100, 13);
            this._lblBudget_5.TabIndex = 175;
            this._lblBudget_5.Text = "Budget5";
            this._lblBudget_5.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // _lblExpense_5
            // 
            this._lblExpense_5.BackColor = System.Drawing.Color.White;
            this._lblExpense_5.Cursor = System.Windows.Forms.Cursors.Default;
            this._lblExpense_5.Enabled = false;
            this._lblExpense_5.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this._lblExpense_5.ForeColor = System.Drawing.Color.Black;
            this._lblExpense_5.Location = new System.Drawing.Point(203, 119);
            this._lblExpense_5.Name = "_lblExpense_5";
            this._lblExpense_5.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._lblExpense_5.Size = new System.Drawing.Size(100, 13);
            this._lblExpense_5.TabIndex = 161;
            this._lblExpense_5.Text = "Expense5";
            this._lblExpense_5.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // _lblBudget_4
            // 
            this._lblBudget_4.BackColor = System.Drawing.Color.White;
            this._lblBudget_4.Cursor = System.Windows.Forms.Cursors.Default;
            this._lblBudget_4.Enabled = false;
            this._lblBudget_4.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this._lblBudget_4.ForeColor = System.Drawing.Color.Black;
            this._lblBudget_4.Location = new System.Drawing.Point(321, 96);
            this._lblBudget_4.Name = "_lblBudget_4";
            this._lblBudget_4.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._lblBudget_4.Size = new System.Drawing.Size(100, 13);
            this._lblBudget_4.TabIndex = 174;
            this._lblBudget_4.Text = "Budget4";
            this._lblBudget_4.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // _lblExpense_4
            // 
            this._lblExpense_4.BackColor = System.Drawing.Color.White;
            this._lblExpense_4.Cursor = System.Windows.Forms.Cursors.Default;
            this._lblExpense_4.Enabled = false;
            this._lblExpense_4.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this._lblExpense_4.ForeColor = System.Drawing.Color.Black;
            this._lblExpense_4.Location = new System.Drawing.Point(203, 96);
            this._lblExpense_4.Name = "_lblExpense_4";
            this._lblExpense_4.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._lblExpense_4.Size = new System.Drawing.Size(100, 13);
            this._lblExpense_4.TabIndex = 162;
            this._lblExpense_4.Text = "Expense4";
            this._lblExpense_4.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // _lblBudget_3
            // 
            this._lblBudget_3.BackColor = System.Drawing.Color.White;
            this._lblBudget_3.Cursor = System.Windows.Forms.Cursors.Default;
            this._lblBudget_3.Enabled = false;
            this._lblBudget_3.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this._lblBudget_3.ForeColor = System.Drawing.Color.Black;
            this._lblBudget_3.Location = new System.Drawing.Point(321, 73);
            this._lblBudget_3.Name = "_lblBudget_3";
            this._lblBudget_3.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._lblBudget_3.Size = new System.Drawing.Size(100, 13);
            this._lblBudget_3.TabIndex = 173;
            this._lblBudget_3.Text = "Budget3";
            this._lblBudget_3.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // _lblExpense_3
            // 
            this._lblExpense_3.BackColor = System.Drawing.Color.White;
            this._lblExpense_3.Cursor = System.Windows.Forms.Cursors.Default;
            this._lblExpense_3.Enabled = false;
            this._lblExpense_3.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this._lblExpense_3.ForeColor = System.Drawing.Color.Black;
            this._lblExpense_3.Location = new System.Drawing.Point(203, 73);
            this._lblExpense_3.Name = "_lblExpense_3";
            this._lblExpense_3.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._lblExpense_3.Size = new System.Drawing.Size(100, 13);
            this._lblExpense_3.TabIndex = 163;
            this._lblExpense_3.Text = "Expense3";
            this._lblExpense_3.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // _lblBudget_2
            // 
            this._lblBudget_2.BackColor = System.Drawing.Color.White;
            this._lblBudget_2.Cursor = System.Windows.Forms.Cursors.Default;
            this._lblBudget_2.Enabled = false;
            this._lblBudget_2.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this._lblBudget_2.ForeColor = System.Drawing.Color.Black;
            this._lblBudget_2.Location = new System.Drawing.Point(321, 51);
            this._lblBudget_2.Name = "_lblBudget_2";
            this._lblBudget_2.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._lblBudget_2.Size = new System.Drawing.Size(100, 13);
            this._lblBudget_2.TabIndex = 172;
            this._lblBudget_2.Text = "Budget2";
            this._lblBudget_2.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // _lblExpense_2
            // 
            this._lblExpense_2.BackColor = System.Drawing.Color.White;
            this._lblExpense_2.Cursor = System.Windows.Forms.Cursors.Default;
            this._lblExpense_2.Enabled = false;
            this._lblExpense_2.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this._lblExpense_2.ForeColor = System.Drawing.Color.Black;
            this._lblExpense_2.Location = new System.Drawing.Point(203, 51);
            this._lblExpense_2.Name = "_lblExpense_2";
            this._lblExpense_2.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._lblExpense_2.Size = new System.Drawing.Size(100, 13);
            this._lblExpense_2.TabIndex = 164;
            this._lblExpense_2.Text = "Expense2";
            this._lblExpense_2.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // _lblBudget_1
            // 
            this._lblBudget_1.BackColor = System.Drawing.Color.White;
            this._lblBudget_1.Cursor = System.Windows.Forms.Cursors.Default;
            this._lblBudget_1.Enabled = false;
            this._lblBudget_1.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this._lblBudget_1.ForeColor = System.Drawing.Color.Black;
            this._lblBudget_1.Location = new System.Drawing.Point(321, 28);
            this._lblBudget_1.Name = "_lblBudget_1";
            this._lblBudget_1.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._lblBudget_1.Size = new System.Drawing.Size(100, 13);
            this._lblBudget_1.TabIndex = 171;
            this._lblBudget_1.Text = "Budget1";
            this._lblBudget_1.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // _lblExpense_1
            // 
            this._lblExpense_1.BackColor = System.Drawing.Color.White;
            this._lblExpense_1.Cursor = System.Windows.Forms.Cursors.Default;
            this._lblExpense_1.Enabled = false;
            this._lblExpense_1.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this._lblExpense_1.ForeColor = System.Drawing.Color.Black;
            this._lblExpense_1.Location = new System.Drawing.Point(203, 28);
            this._lblExpense_1.Name = "_lblExpense_1";
            this._lblExpense_1.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._lblExpense_1.Size = new System.Drawing.Size(100, 13);
            this._lblExpense_1.TabIndex = 165;
            this._lblExpense_1.Text = "Expense1";
            this._lblExpense_1.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // TopExpenses
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.TopExpensesPanel);
            this.Name = "TopExpenses";
            this.OtherLinkText = "Show All in Report";
            this.ShowHelp = true;
            this.Size = new System.Drawing.Size(434, 191);
            this.TitleText = "Budgeted Expenses";
            this.PanelOtherLinkClicked += new DashboardPanelOtherLinkClickEventHandler(this.TopExpenses_PanelOtherLinkClicked);
            this.PanelHelpClicked += new DashboardPanelHelpClickEventHandler(this.TopExpenses_PanelHelpClicked);
            this.TitleMouseDown += new DashboardPanelTitleMouseDownEventHandler(this.TopExpenses_TitleMouseDown);
            this.Leave += new System.EventHandler(this.TopExpenses_Leave);
            this.MouseLeave += new System.EventHandler(this.TopExpenses_MouseLeave);
            this.Controls.SetChildIndex(this.TopExpensesPanel, 0);
            this.TopExpensesPanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
