/*
 * Shows up to six cash-account rows, each a name and a balance, on a dashboard panel, and lets the
 * user highlight and drill into rows by mouse or Tab key. Populate reads the user's saved account
 * list: if it is non-empty, each listed account gets its own row and the remaining type-1 accounts
 * are summed into the next row; if it is empty, the first five type-1 accounts by recnum fill rows
 * 1–5 and the rest are summed into row 6. CreateZones then registers one drill zone per row that
 * has balance text, keyed by PanelGUID. Mouse, Tab and paint handlers share _currentZone to
 * highlight, move the cursor and run the drill-down. PanelGUID must be set before Populate,
 * because zones are added and removed under it.
 */
using System;
using System.Collections.Generic;
using System.Text;
using ZalriRix.DataAccess;
using ZalriRix.MasterBuilder.Forms.Main;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.HelpViewer;
using ZalriRix.StringUtilities;

namespace ZalriRix.MasterBuilder.CodePort.Controls.DashboardPanels
{
    public class CashAccounts : DashboardPanel, IDashboard
    {
        /// <summary>
        /// InitializeComponent must run first: the two Initialize helpers copy the label fields
        /// into the arrays, and before that those fields are still null.
        /// </summary>
        public CashAccounts() : base()
        {
            InitializeComponent();
            InitializelblCashBalance();
            InitializelblCashAccount();
        }

        public eDashboardPanelType DashboardPanelType
        {
            get
            {
                return this.PanelType;
            }
        }

        private string _panelGUID = string.Empty;
        /// <summary>
        /// The setter also writes BasePanelGUID, so the base panel and this class's zone lookups
        /// use the same key.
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

        public void MakeFirstSelection()
        {
            
        }

        public void StopQuery()
        {
            
        }

        /// <summary>
        /// Label text is loaded first because CreateZones picks rows by their balance text. Nothing
        /// is cleared here; the edit handler calls ClearAccounts before calling this again.
        /// </summary>
        public void Populate(NorveTor.SQL.Connection connection)
        {
            Load_Cash_Accounts(connection);
            this.CreateZones();
            panel1.Invalidate();
        }

        /// <summary>
        /// If no zone has tab index 1, _currentZone becomes null, no highlight is drawn and
        /// PositionCursorToZone leaves the cursor where it is.
        /// </summary>
        public void SetToFirstDrillZone()
        {
            this._currentZone = DashboardDrillZoneManager.DefInstance.GetZoneByTabIndex(this.PanelGUID, 1);
            this.Invalidate(true);
            this.PositionCursorToZone();
        }

        /// <summary>
        /// _lastZoneTabIndex is the highest row number CreateZones registered, so this selects the
        /// bottom row that has a balance.
        /// </summary>
        public void SetToLastDrillZone()
        {
            this._currentZone = DashboardDrillZoneManager.DefInstance.GetZoneByTabIndex(this.PanelGUID, this._lastZoneTabIndex);
            this.Invalidate(true);
            this.PositionCursorToZone();
        }

        public void ReturnKeyPressed()
        {
            this.DrillDown();
        }

        /// <summary>
        /// Clearing the zone makes the next paint pass null to HighlightZone, which removes the
        /// highlight and restores the default cursor.
        /// </summary>
        public void CleanUp()
        {
            this._currentZone = null;
            this.Invalidate(true);
        }

        /// <summary>
        /// Saves the edit and help flags so ResetForPrinting can put them back. Calls must
        /// alternate: calling this twice in a row would save the already-cleared false values.
        /// </summary>
        public void CleanForPrinting()
        {
            this.ShowEditState = this.ShowEdit;
            this.ShowEdit = false;

            this.ShowHelpState = this.ShowHelp;
            this.ShowHelp = false;

            this.IsPrinting = true;

            this.Invalidate(true);
        }

        public void ResetForPrinting()
        {
            this.ShowEdit = this.ShowEditState;
            this.ShowHelp = this.ShowHelpState;
            
            this.IsPrinting = false;

            this.Invalidate(true);
        }

        /// <summary>
        /// Zone tab indices equal row numbers, so Tab moves to the row below and Shift+Tab to the
        /// row above. When the lookup finds no zone, the selection is cleared and focus passes to
        /// the adjacent panel. Example with zones 1–3: Tab from zone 3 looks up 4, gets null and
        /// returns NextPanel; Shift+Tab from zone 1 looks up 0 and returns PreviousPanel.
        /// </summary>
        public eDashboardPanelTabResult TabPressed(bool isShiftTab)
        {
            if (isShiftTab == false)
            { 
                //no current zone so get the first
                if (this._currentZone == null)
                {
                    this._currentZone = DashboardDrillZoneManager.DefInstance.GetZoneByTabIndex(this.PanelGUID, 1);
                                        
                    if (this._currentZone != null)
                    {
                        this.panel1.Invalidate();

                        this.PositionCursorToZone();

                        return eDashboardPanelTabResult.OK;
                    }
                    else
                    {
                        this.CleanUp();

                        return eDashboardPanelTabResult.NextPanel;
                    }
                }
                else
                {
                    // The TabIndex of the old zone is read before the field is overwritten with
                    // the result of the lookup.
                    this._currentZone = DashboardDrillZoneManager.DefInstance.GetZoneByTabIndex(this.PanelGUID, this._currentZone.TabIndex + 1);

                    if (this._currentZone != null)
                    {
                        this.panel1.Invalidate();

                        this.PositionCursorToZone();

                        return eDashboardPanelTabResult.OK;
                    }
                    else
                    {
                        this.CleanUp();

                        return eDashboardPanelTabResult.NextPanel;
                    }
                }
            }
            else
            {
                if (this._currentZone == null)
                {        
                    // Shift+Tab with nothing selected leaves this panel at once, without selecting
                    // any of its zones.
                    return eDashboardPanelTabResult.PreviousPanel;
                }
                else
                {
                    this._currentZone = DashboardDrillZoneManager.DefInstance.GetZoneByTabIndex(this.PanelGUID, this._currentZone.TabIndex - 1);

                    if (this._currentZone != null)
                    {
                        this.panel1.Invalidate();

                        this.PositionCursorToZone();

                        return eDashboardPanelTabResult.OK;
                    }
                    else
                    {
                        this.CleanUp();

                        return eDashboardPanelTabResult.PreviousPanel;
                    }
                }
            }
        }

        public void ClearData()
        {
            ClearAccounts();
        }

        #region Overriding

        /// <summary>
        /// components owns every label and panel1, so disposing it releases all child controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if ((disposing) && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Rows are laid out 25 px apart starting at y = 8. Account labels sit at x = 21, 135 px
        /// wide; balance labels sit at x = 178, 100 px wide and right-aligned. AddZone computes its
        /// rectangles from these positions, and every position is relative to panel1.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this._lblCashAccount_1 = new DashboardLabel(this.components);
            this._lblCashBalance_1 = new DashboardLabel(this.components);
            this._lblCashAccount_6 = new DashboardLabel(this.components);
            this._lblCashAccount_5 = new DashboardLabel(this.components);
            this._lblCashAccount_4 = new DashboardLabel(this.components);
            this._lblCashAccount_3 = new DashboardLabel(this.components);
            this._lblCashAccount_2 = new DashboardLabel(this.components);
            this._lblCashBalance_6 = new DashboardLabel(this.components);
            this._lblCashBalance_5 = new DashboardLabel(this.components);
            this._lblCashBalance_4 = new DashboardLabel(this.components);
            this._lblCashBalance_3 = new DashboardLabel(this.components);
            this._lblCashBalance_2 = new DashboardLabel(this.components);
            this.panel1 = new ZalriRix.MasterBuilder.CodePort.Controls.DoubleBufferPanel(this.components);
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // _lblCashAccount_1
            // 
            this._lblCashAccount_1.BackColor = System.Drawing.Color.White;
            this._lblCashAccount_1.Enabled = false;
            this._lblCashAccount_1.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this._lblCashAccount_1.ForeColor = System.Drawing.Color.Black;
            this._lblCashAccount_1.Location = new System.Drawing.Point(21, 8);
            this._lblCashAccount_1.Name = "_lblCashAccount_1";
            this._lblCashAccount_1.Size = new System.Drawing.Size(135, 13);
            this._lblCashAccount_1.TabIndex = 14;
            this._lblCashAccount_1.Text = "CashAccount1";
            // 
            // _lblCashBalance_1
            // 
            this._lblCashBalance_1.BackColor = System.Drawing.Color.White;
            this._lblCashBalance_1.Enabled = false;
            this._lblCashBalance_1.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this._lblCashBalance_1.ForeColor = System.Drawing.Color.Black;
            this._lblCashBalance_1.Location = new System.Drawing.Point(178, 8);
            this._lblCashBalance_1.Name = "_lblCashBalance_1";
            this._lblCashBalance_1.Size = new System.Drawing.Size(100, 13);
            this._lblCashBalance_1.TabIndex = 13;
            this._lblCashBalance_1.Text = "CashBalance1";
            this._lblCashBalance_1.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // _lblCashAccount_6
            // 
            this._lblCashAccount_6.BackColor = System.Drawing.Color.White;
            this._lblCashAccount_6.Enabled = false;
            this._lblCashAccount_6.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this._lblCashAccount_6.ForeColor = System.Drawing.Color.Black;
            this._lblCashAccount_6.Location = new System.Drawing.Point(21, 133);
            this._lblCashAccount_6.Name = "_lblCashAccount_6";
            this._lblCashAccount_6.Size = new System.Drawing.Size(135, 13);
            this._lblCashAccount_6.TabIndex = 12;
            this._lblCashAccount_6.Text = "CashAccount6";
            this._lblCashAccount_6.Click += new System.EventHandler(this.CashAccountsPanel_Click);
            this._lblCashAccount_6.MouseMove += new System.Windows.Forms.MouseEventHandler(this.CashAccountsPanel_MouseMove);
            // 
            // _lblCashAccount_5
            // 
            this._lblCashAccount_5.BackColor = System.Drawing.Color.White;
            this._lblCashAccount_5.Enabled = false;
            this._lblCashAccount_5.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this._lblCashAccount_5.ForeColor = System.Drawing.Color.Black;
            this._lblCashAccount_5.Location = new System.Drawing.Point(21, 108);
            this._lblCashAccount_5.Name = "_lblCashAccount_5";
            this._lblCashAccount_5.Size = new System.Drawing.Size(135, 13);
            this._lblCashAccount_5.TabIndex = 11;
            this._lblCashAccount_5.Text = "CashAccount5";
            this._lblCashAccount_5.Click += new System.EventHandler(this.CashAccountsPanel_Click);
            this._lblCashAccount_5.MouseMove += new System.Windows.Forms.MouseEventHandler(this.CashAccountsPanel_MouseMove);
            // 
            // _lblCashAccount_4
            // 
            this._lblCashAccount_4.BackColor = System.Drawing.Color.White;
            this._lblCashAccount_4.Enabled = false;
            this._lblCashAccount_4.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this._lblCashAccount_4.ForeColor = System.Drawing.Color.Black;
            this._lblCashAccount_4.Location = new System.Drawing.Point(21, 83);
            this._lblCashAccount_4.Name = "_lblCashAccount_4";
            this._lblCashAccount_4.Size = new System.Drawing.Size(135, 13);
            this._lblCashAccount_4.TabIndex = 10;
            this._lblCashAccount_4.Text = "CashAccount4";
            this._lblCashAccount_4.Click += new System.EventHandler(this.CashAccountsPanel_Click);
            this._lblCashAccount_4.MouseMove += new System.Windows.Forms.MouseEventHandler(this.CashAccountsPanel_MouseMove);
            // 
            // _lblCashAccount_3
            // 
            this._lblCashAccount_3.BackColor = System.Drawing.Color.White;
            this._lblCashAccount_3.Enabled = false;
            this._lblCashAccount_3.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this._lblCashAccount_3.ForeColor = System.Drawing.Color.Black;
            this._lblCashAccount_3.Location = new System.Drawing.Point(21, 58);
            this._lblCashAccount_3.Name = "_lblCashAccount_3";
            this._lblCashAccount_3.Size = new System.Drawing.Size(135, 13);
            this._lblCashAccount_3.TabIndex = 9;
            this._lblCashAccount_3.Text = "CashAccount3";
            this._lblCashAccount_3.Click += new System.EventHandler(this.CashAccountsPanel_Click);
            this._lblCashAccount_3.MouseMove += new System.Windows.Forms.MouseEventHandler(this.CashAccountsPanel_MouseMove);
            // 
            // _lblCashAccount_2
            // 
            this._lblCashAccount_2.BackColor = System.Drawing.Color.White;
            this._lblCashAccount_2.Enabled = false;
            this._lblCashAccount_2.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this._lblCashAccount_2.ForeColor = System.Drawing.Color.Black;
            this._lblCashAccount_2.Location = new System.Drawing.Point(21, 33);
            this._lblCashAccount_2.Name = "_lblCashAccount_2";
            this._lblCashAccount_2.Size = new System.Drawing.Size(135, 13);
            this._lblCashAccount_2.TabIndex = 8;
            this._lblCashAccount_2.Text = "CashAccount2";
            this._lblCashAccount_2.Click += new System.EventHandler(this.CashAccountsPanel_Click);
            this._lblCashAccount_2.MouseMove += new System.Windows.Forms.MouseEventHandler(this.CashAccountsPanel_MouseMove);
            // 
            // _lblCashBalance_6
            // 
            this._lblCashBalance_6.BackColor = System.Drawing.Color.White;
            this._lblCashBalance_6.Enabled = false;
            this._lblCashBalance_6.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this._lblCashBalance_6.ForeColor = System.Drawing.Color.Black;
            this._lblCashBalance_6.Location = new System.Drawing.Point(178, 133);
            this._lblCashBalance_6.Name = "_lblCashBalance_6";
            this._lblCashBalance_6.Size = new System.Drawing.Size(100, 13);
            this._lblCashBalance_6.TabIndex = 6;
            this._lblCashBalance_6.Text = "CashBalance6";
            this._lblCashBalance_6.TextAlign = System.Drawing.ContentAlignment.TopRight;
            this._lblCashBalance_6.Click += new System.EventHandler(this.CashAccountsPanel_Click);
            this._lblCashBalance_6.MouseMove += new System.Windows.Forms.MouseEventHandler(this.CashAccountsPanel_MouseMove);
            // 
            // _lblCashBalance_5
            // 
            this._lblCashBalance_5.BackColor = System.Drawing.Color.White;
            this._lblCashBalance_5.Enabled = false;
            this._lblCashBalance_5.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this._lblCashBalance_5.ForeColor = System.Drawing.Color.Black;
            this._lblCashBalance_5.Location = new System.Drawing.Point(178, 108);
            this._lblCashBalance_5.Name = "_lblCashBalance_5";
            this._lblCashBalance_5.Size = new System.Drawing.Size(100, 13);
            this._lblCashBalance_5.TabIndex = 5;
            this._lblCashBalance_5.Text = "CashBalance5";
            this._lblCashBalance_5.TextAlign = System.Drawing.ContentAlignment.TopRight;
            this._lblCashBalance_5.Click += new System.EventHandler(this.CashAccountsPanel_Click);
            this._lblCashBalance_5.MouseMove += new System.Windows.Forms.MouseEventHandler(this.CashAccountsPanel_MouseMove);
            // 
            // _lblCashBalance_4
            // 
            this._lblCashBalance_4.BackColor = System.Drawing.Color.White;
            this._lblCashBalance_4.Enabled = false;
            this._lblCashBalance_4.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this._lblCashBalance_4.ForeColor = System.Drawing.Color.Black;
            this._lblCashBalance_4.Location = new System.Drawing.Point(178, 83);
            this._lblCashBalance_4.Name = "_lblCashBalance_4";
            this._lblCashBalance_4.Size = new System.Drawing.Size(100, 13);
            this._lblCashBalance_4.TabIndex = 4;
            this._lblCashBalance_4.Text = "CashBalance4";
            this._lblCashBalance_4.TextAlign = System.Drawing.ContentAlignment.TopRight;
            this._lblCashBalance_4.Click += new System.EventHandler(this.CashAccountsPanel_Click);
            this._lblCashBalance_4.MouseMove += new System.Windows.Forms.MouseEventHandler(this.CashAccountsPanel_MouseMove);
            // 
            // _lblCashBalance_3
            // 
            this._lblCashBalance_3.BackColor = System.Drawing.Color.White;
            this._lblCashBalance_3.Enabled = false;
            this._lblCashBalance_3.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this._lblCashBalance_3.ForeColor = System.Drawing.Color.Black;
            this._lblCashBalance_3.Location = new System.Drawing.Point(178, 58);
            this._lblCashBalance_3.Name = "_lblCashBalance_3";
            this._lblCashBalance_3.Size = new System.Drawing.Size(100, 13);
            this._lblCashBalance_3.TabIndex = 3;
            this._lblCashBalance_3.Text = "CashBalance3";
            this._lblCashBalance_3.TextAlign = System.Drawing.ContentAlignment.TopRight;
            this._lblCashBalance_3.Click += new System.EventHandler(this.CashAccountsPanel_Click);
            this._lblCashBalance_3.MouseMove += new System.Windows.Forms.MouseEventHandler(this.CashAccountsPanel_MouseMove);
            // 
            // _lblCashBalance_2
            // 
            this._lblCashBalance_2.BackColor = System.Drawing.Color.White;
            this._lblCashBalance_2.Enabled = false;
            this._lblCashBalance_2.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this._lblCashBalance_2.ForeColor = System.Drawing.Color.Black;
            this._lblCashBalance_2.Location = new System.Drawing.Point(178, 33);
            this._lblCashBalance_2.Name = "_lblCashBalance_2";
            this._lblCashBalance_2.Size = new System.Drawing.Size(100, 13);
            this._lblCashBalance_2.TabIndex = 2;
            this._lblCashBalance_2.Text = "CashBalance2";
            this._lblCashBalance_2.TextAlign = System.Drawing.ContentAlignment.TopRight;
            this._lblCashBalance_2.Click += new System.EventHandler(this.CashAccountsPanel_Click);
            this._lblCashBalance_2.MouseMove += new System.Windows.Forms.MouseEventHandler(this.CashAccountsPanel_MouseMove);
            // 
            // panel1
            // 
            this.panel1.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right);
            this.panel1.Controls.Add(this._lblCashAccount_1);
            this.panel1.Controls.Add(this._lblCashBalance_1);
            this.panel1.Controls.Add(this._lblCashAccount_6);
            this.panel1.Controls.Add(this._lblCashAccount_5);
            this.panel1.Controls.Add(this._lblCashAccount_4);
            this.panel1.Controls.Add(this._lblCashAccount_3);
            this.panel1.Controls.Add(this._lblCashAccount_2);
            this.panel1.Controls.Add(this._lblCashBalance_6);
            this.panel1.Controls.Add(this._lblCashBalance_5);
            this.panel1.Controls.Add(this._lblCashBalance_4);
            this.panel1.Controls.Add(this._lblCashBalance_3);
            this.panel1.Controls.Add(this._lblCashBalance_2);
            this.panel1.Location = new System.Drawing.Point(3, 26);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(281, 160);
            this.panel1.TabIndex = 160;
            this.panel1.Click += new System.EventHandler(this.CashAccountsPanel_Click);
            this.panel1.Paint += new System.Windows.Forms.PaintEventHandler(this.panel1_Paint);
            this.panel1.Leave += new System.EventHandler(this.panel1_Leave);
            this.panel1.MouseLeave += new System.EventHandler(this.panel1_MouseLeave);
            this.panel1.MouseMove += new System.Windows.Forms.MouseEventHandler(this.CashAccountsPanel_MouseMove);
            // 
            // CashAccounts
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.panel1);
            this.Name = "CashAccounts";
            this.PanelType = ZalriRix.MasterBuilder.UIManagement.eDashboardPanelType.CashAccounts;
            this.ShowEdit = true;
            this.ShowHelp = true;
            this.Size = new System.Drawing.Size(287, 189);
            this.TitleText = "Cash Accounts";
            this.PanelEditClicked += new ZalriRix.MasterBuilder.CodePort.Controls.DashboardPanelEditClickEventHandler(this.CashAccounts_PanelEditClicked);
            this.PanelHelpClicked += new ZalriRix.MasterBuilder.CodePort.Controls.DashboardPanelHelpClickEventHandler(this.CashAccounts_PanelHelpClicked);
            this.TitleMouseDown += new ZalriRix.MasterBuilder.CodePort.Controls.DashboardPanelTitleMouseDownEventHandler(this.CashAccounts_TitleMouseDown);
            this.Leave += new System.EventHandler(this.CashAccounts_Leave);
            this.MouseLeave += new System.EventHandler(this.CashAccounts_MouseLeave);
            this.Controls.SetChildIndex(this.panel1, 0);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion

        #region Events
        /// <summary>
        /// Padding around each drill zone: 4 px scaled by the DPI factor and truncated, e.g. a
        /// factor of 1.5 gives 6.
        /// </summary>
        private Int32 _buffer = (Int32)(4.0 * GlobalConstants.dpiFactor);
        private DashboardPanelZone _currentZone;
        /// <summary>
        /// Old zones for this panel are removed first, so a repopulate does not register
        /// duplicates. Rows with empty balance text get no zone. If no row qualifies,
        /// _lastZoneTabIndex keeps its previous value.
        /// </summary>
        private void CreateZones()
        {
            DashboardDrillZoneManager.DefInstance.RemoveDrillZones(this.PanelGUID);

            for (int lblCntr = 1; lblCntr <= 6; lblCntr++)
            {
                if (this.lblCashBalance[lblCntr].Text.Length > 0)
                {
                    this.AddZone(lblCntr);
                    this._lastZoneTabIndex = lblCntr;
                }
            }
        }

        /// <summary>
        /// Each row that has balance text needs a Tag, because the zone ID is read from it. A Tag
        /// that contains a comma is a list of recnums and marks the "other accounts" row, e.g.
        /// "12,15,". A Tag for a single account, e.g. "12", has no comma.
        /// </summary>
        private void AddZone(int zoneIndex)
        {
            DashboardPanelZone zone = new DashboardPanelZone();

            zone.TabIndex = zoneIndex;
            zone.ID = lblCashAccount[zoneIndex].Tag.ToString();
            zone.DashboardType = eDashboardPanelType.CashAccounts;
            zone.PanelGUID = this.PanelGUID;

            if (zone.ID.Contains(","))
            {
                zone.DashboardDrillType = eDashboardDrillType.OtherCashAccounts;
            }
            else
            {
                zone.DashboardDrillType = eDashboardDrillType.CashAccounts;
            }           

            // The rectangle runs from the left of the account label to the right of the balance
            // label, padded on every side. For row 1 with a buffer of 4: Left 17, Top 4, Width 178
            // − 21 + 100 + 8 = 265, Height 13 + 8 = 21.
            zone.Left = lblCashAccount[zoneIndex].Left - this._buffer;
            zone.Top = lblCashAccount[zoneIndex].Top - this._buffer;
            zone.Width = lblCashBalance[zoneIndex].Left - lblCashAccount[zoneIndex].Left + lblCashBalance[zoneIndex].Width + (this._buffer * 2);
            zone.Height = lblCashBalance[zoneIndex].Height + (this._buffer * 2);

            DashboardDrillZoneManager.DefInstance.DashboardZones.Add(zone);
        }

        /// <summary>
        /// Runs on every paint. A non-null zone also makes this panel current and raises the
        /// mismatch event whenever the manager reports that the tab panel and the current panel
        /// differ.
        /// </summary>
        private void HighlightZone(DashboardPanelZone mouseZone, System.Drawing.Graphics gfx)
        {
            if (mouseZone == null)
            {
                this.Cursor = System.Windows.Forms.Cursors.Default;
            }
            else
            {
                this.Cursor = this.DrillCursor;
                DashboardPanelManager.DefInstance.SetCurrentPanel(this.PanelGUID, false);
                if (DashboardPanelManager.DefInstance.IsTabPanelCurrentPanelMisMatch())
                {
                    TabPanelCurrentPanelMisMatchEvent(DashboardPanelManager.DefInstance.TabToken);
                }
                DashboardDrillZoneManager.DefInstance.HighlightDashboardDrillZone(mouseZone, gfx);
            }
        }

        /// <summary>
        /// The cancel control is shown only for the duration of the drill-down call.
        /// </summary>
        private void DrillDown()
        {           
            if (this._currentZone != null)
            {
                MyDashboard.DefInstance.ShowCancel();
                DashboardDrillZoneManager.DefInstance.RunZoneDrillDown(this._currentZone);
                MyDashboard.DefInstance.HideCancel();
            }
        }

        /// <summary>
        /// Converts the zone's panel-relative corner to screen coordinates by adding the form
        /// position, the full frame size, and the control and panel offsets. Example: a form at
        /// (100, 50) with frame 16 × 38, this control at (10, 20), panel1 at (3, 26) and a zone at
        /// (17, 4) gives (146, 138).
        /// </summary>
        private void PositionCursorToZone()
        {
            if (this._currentZone != null)
            {
                int formBorderHeight = this.ParentForm.Height - this.ParentForm.ClientRectangle.Height;
                int formBorderWidth = this.ParentForm.Width - this.ParentForm.ClientRectangle.Width;
                System.Windows.Forms.Cursor.Position = new System.Drawing.Point(this.ParentForm.Left + this.Left + formBorderWidth + this.panel1.Left + this._currentZone.Left,
                                                                                this.ParentForm.Top + this.Top + formBorderHeight + this.panel1.Top + this._currentZone.Top);
            }
        }
        #endregion

        #region Events
        /// <summary>
        /// Holds the ShowEdit value saved by CleanForPrinting and restored by ResetForPrinting.
        /// </summary>
        public bool ShowEditState { get; set; }

        public bool ShowHelpState { get; set; }

        /// <summary>
        /// Looks up the zone under the mouse point for this panel's GUID, which may be null, then
        /// repaints panel1 so the highlight follows the mouse.
        /// </summary>
        private void CashAccountsPanel_MouseMove(System.Object sender, System.Windows.Forms.MouseEventArgs e)
        {
            this._currentZone = DashboardDrillZoneManager.DefInstance.GetMouseZone(this.PanelGUID, e.X, e.Y);
            this.panel1.Invalidate();
        }
      
        private void CashAccountsPanel_Paint(System.Object sender, System.Windows.Forms.PaintEventArgs e)
        {
            e.Graphics.Clear(System.Drawing.Color.White);
            this.HighlightZone(this._currentZone, e.Graphics);
        }

        private void CashAccountsPanel_Click(System.Object sender, System.EventArgs e)
        {
            this.DrillDown();
        }

        /// <summary>
        /// This handler, CashAccounts_Leave, panel1_MouseLeave and panel1_Leave all drop the
        /// selection, so no highlight stays behind after the mouse or focus leaves.
        /// </summary>
        private void CashAccounts_MouseLeave(System.Object sender, System.EventArgs e)
        {
            this.CleanUp();
        }

        private void CashAccounts_Leave(System.Object sender, System.EventArgs e)
        {
            this.CleanUp();
        }

        private void panel1_MouseLeave(System.Object sender, System.EventArgs e)
        {
            this.CleanUp();
        }

        /// <summary>
        /// Clearing to white wipes the previous highlight before the current zone, if any, is
        /// drawn.
        /// </summary>
        private void panel1_Paint(System.Object sender, System.Windows.Forms.PaintEventArgs e)
        {
            e.Graphics.Clear(System.Drawing.Color.White);
            this.HighlightZone(this._currentZone, e.Graphics);
        }

        private void panel1_Leave(System.Object sender, System.EventArgs e)
        {
            this.CleanUp();
        }

        #endregion

        #region TabPanel events
        /// <summary>
        /// Raised from HighlightZone with the manager's TabToken.
        /// </summary>
        public event TabPanelCurrentPanelMisMatchEventHandler TabPanelCurrentPanelMisMatchEvent;
        #endregion

        /// <summary>
        /// Reads the saved selection before and after showing the selection form, using one
        /// connection for both reads. The panel is rebuilt only if the stored string changed, and
        /// it is cleared first so rows with no new data end up blank.
        /// </summary>
        private void CashAccounts_PanelEditClicked(object sender)
        {
            using (NorveTor.SQL.Connection connection = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
            {
                string CashAccounts = this.Get_Account_Selection(connection);
                FormManager.Frm_Shw_Frm(SelectCashAccounts.DefInstance, 1);

                string strAccounts = this.Get_Account_Selection(connection);
                if (CashAccounts != strAccounts)
                {
                    this.ClearAccounts();
                    this.Populate(connection);
                }
            }
        }

        /// <summary>
        /// Forwards the title mouse-down with this panel's GUID, so the handler can tell which
        /// panel was pressed.
        /// </summary>
        private void CashAccounts_TitleMouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            this.OnMouseDownPanelTitle(sender, new PanelTitleMouseDownEventArgs(e.X, e.Y, this.PanelGUID));
        }
       
        /// <summary>
        /// The HelpManager is created for this one call and disposed right after it.
        /// </summary>
        private void CashAccounts_PanelHelpClicked(object sender)
        {
            //Context Help
            using (HelpManager helpManager = new HelpManager(HelpSystem.RalviZo, ZalriRix.MasterBuilder.AppInit.GateKeeper.GetProductEdition()))
            {
                helpManager.ShowHelp(2604);
            }
        }

        /// <summary>
        /// Empty balance text makes CreateZones skip a row. The font is reset because the "All
        /// Other Cash Accounts" row is set to italic.
        /// </summary>
        private void ClearAccounts()
        {
            for (int lblCntr = 1; lblCntr <= 6; lblCntr++)
            {
                lblCashBalance[lblCntr].Text = "";
                lblCashAccount[lblCntr].Text = "";
                lblCashAccount[lblCntr].Tag = "";
                lblCashAccount[lblCntr].Font = new System.Drawing.Font(this.lblCashAccount[lblCntr].Font.Name, this.lblCashAccount[lblCntr].Font.Size, System.Drawing.FontStyle.Regular);
            }
        }

        #region Query Methods
        /// <summary>
        /// A non-empty saved selection means the user chose accounts; otherwise the default
        /// first-five layout is used.
        /// </summary>
        private void Load_Cash_Accounts(NorveTor.SQL.Connection connection)
        {
            //get the preferences to see what accounts the user wants to view
            string SelectedAccounts = this.Get_Account_Selection(connection);
            if (SelectedAccounts.Length > 0)
            {
                this.Query_Cash_Accounts_Has_Selected(connection, SelectedAccounts);
            }
            else
            {
                this.Query_Cash_Accounts_None_Selected(connection);
            }
        }

        /// <summary>
        /// The lookup key is "DSHBRDCASH" plus the current user, padded to 150 characters. The
        /// DtaLin field of the matching MscTbl row holds the comma-separated recnums that the
        /// selected-accounts query reads.
        /// </summary>
        private string Get_Account_Selection(NorveTor.SQL.Connection connection)
        {
            string keyVal = MBString.Str_Pad_Wrd("DSHBRDCASH" + GlobalConstants.CurUsr, 150, false);
            return MiddleMan.GetField(connection, "MscTbl", "DtaLin", keyVal, "dtanme");

        }

        /// <summary>
        /// Str_Nxt_Str consumes the selection string through ref, so the loop ends once every entry
        /// has been taken. Each recnum fills the next row and adds an exclusion to the WHERE
        /// clause. Example: "12,15" fills rows 1 and 2 and builds " lgract.recnum &lt;&gt; 12 And
        /// lgract.recnum &lt;&gt; 15".
        /// </summary>
        private void Query_Cash_Accounts_Has_Selected(NorveTor.SQL.Connection connection, string strSelectedAccounts)
        {
            string strFields = String.Empty;
            decimal RecVal = 0;
            string AccountShortName = string.Empty;
            decimal Bal = 0;

            string strData = string.Empty;


            decimal OtherAccountsTotalBal = 0;
            StringBuilder whereClause = new StringBuilder();
            whereClause.Append(string.Empty);

            string andText = string.Empty;
            string TagGroup = string.Empty; // To consolidate additional accounts, combines each Cash Account Recnum with a comma between them.

            int lblCashCntr = 0;
            
            while (strSelectedAccounts.Length > 0)
            {
                lblCashCntr++;
                RecVal = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref strSelectedAccounts, ","));
                whereClause.Append(andText + " lgract.recnum <> " + RecVal);
                andText = " And ";
                strFields = "shtnme,endbal";

                // Returns shtnme and endbal separated by a tab; the two Str_Nxt_Str calls below
                // split them in that order.
                strData = MiddleMan.GetField(connection, "lgract", strFields, RecVal.ToString(), "recnum");

                AccountShortName = MBString.Str_Nxt_Str(1, ref strData, "\t");
                Bal = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref strData, "\t"));

                this.lblCashAccount[lblCashCntr].Text = AccountShortName;
                this.lblCashAccount[lblCashCntr].Tag = RecVal.ToString();
                // Collects the shown recnums, each followed by a comma. This list becomes the Tag
                // of the "other" row.
                TagGroup = TagGroup + lblCashAccount[lblCashCntr].Tag.ToString() + ",";
                if (Bal < 0)
                {
                    // A negative amount has the first character of its formatted text dropped and
                    // the rest wrapped in parentheses.
                    this.lblCashBalance[lblCashCntr].Text = "(" + MBString.Str_Fmt_Cur(Bal).Substring(1) + ")";
                }
                else
                {
                    this.lblCashBalance[lblCashCntr].Text = MBString.Str_Fmt_Cur(Bal);
                }
            }

            strFields = "recnum,endbal";
            // Selects every type-1 account that is not already shown, so their balances can be
            // summed into one row.
            string strSql = "Select " + strFields + " from lgract Where " + whereClause.ToString() + " And acttyp = 1 order by recnum";
            string[] fields = new string[3];

            RowData fromDb = MiddleMan_Extensions.ReadData(connection, strSql);
            List<string> dataLines = fromDb.GetFieldData();

            // The "other" row gets its Tag even when the total is zero, but its text only when the
            // total is non-zero. A zero total therefore leaves that row without a zone.
            if (dataLines.Count > 0)
            {
                lblCashCntr++;
                this.lblCashAccount[lblCashCntr].Tag = TagGroup;
                
                foreach (string dataLine in dataLines)
                {
                    fields = MBString.ConvertToStringArray(dataLine);
                    // Fields from ConvertToStringArray are indexed from 1 here, so [2] is endbal,
                    // the second selected column.
                    Bal = MBString.Str_Num_Val(fields[2]);                    
                    OtherAccountsTotalBal = OtherAccountsTotalBal + Bal;                    
                }
                if (OtherAccountsTotalBal != 0)
                {
                    this.lblCashAccount[lblCashCntr].Text = "All Other Cash Accounts";
                    this.lblCashAccount[lblCashCntr].Font = new System.Drawing.Font(this.lblCashAccount[lblCashCntr].Font.Name, this.lblCashAccount[lblCashCntr].Font.Size, System.Drawing.FontStyle.Italic);

                    if (OtherAccountsTotalBal < 0)
                    {
                        this.lblCashBalance[lblCashCntr].Text = "(" + MBString.Str_Fmt_Cur(OtherAccountsTotalBal).Substring(1) + ")";
                    }
                    else
                    {
                        this.lblCashBalance[lblCashCntr].Text = MBString.Str_Fmt_Cur(OtherAccountsTotalBal);
                    }
                }
            }            
        }

        /// <summary>
        /// Accounts are taken in recnum order. The first five fill rows 1–5 and every later one is
        /// added to the row 6 total. With five or fewer accounts, row 6 is left untouched. Example:
        /// with seven accounts, row 6 shows the sum of the sixth and seventh balances.
        /// </summary>
        private void Query_Cash_Accounts_None_Selected(NorveTor.SQL.Connection connection)
        {
            //****Search Lgract table for the first five cash accounts****

            decimal recnum = 0;
            string AccountShortName = string.Empty;
            decimal Bal = 0;
            decimal OtherAccountsTotalBal = 0;
            StringBuilder TagGroup = new StringBuilder();
            TagGroup.Append(string.Empty);

            //FIND THE FIRST 5 Cash accounts from laract and populate the 
            //Dashboard labels with the Account Shorthand and Balance. 
            string strFields = "recnum,shtnme,endbal";
            string strSql = "Select " + strFields + " from lgract Where acttyp = 1 order by recnum";
            string[] fields = new string[4];

            RowData fromDb = MiddleMan_Extensions.ReadData(connection, strSql);
            List<string> dataLines = fromDb.GetFieldData();

            int iCount = 0;
            foreach (string dataLine in dataLines)
            {
                fields = MBString.ConvertToStringArray(dataLine);
                // Fields are indexed from 1: [1] recnum, [2] shtnme, [3] endbal.
                Bal = MBString.Str_Num_Val(fields[3]);
                iCount++;

                if (iCount <= 5)
                {
                    recnum = MBString.Str_Num_Val(fields[1]);
                    AccountShortName = fields[2];
                    this.lblCashAccount[iCount].Text = AccountShortName;
                    this.lblCashAccount[iCount].Tag = recnum.ToString();
                    TagGroup.Append(lblCashAccount[iCount].Tag.ToString() + ",");
                    if (Bal < 0)
                    {
                        this.lblCashBalance[iCount].Text = "(" + MBString.Str_Fmt_Cur(Bal).Substring(1) + ")";
                    }
                    else
                    {
                        this.lblCashBalance[iCount].Text = MBString.Str_Fmt_Cur(Bal);
                    }
                }

                if (iCount > 5)
                {
                    // Consolidate multiple accounts after 5.
                    lblCashAccount[6].Tag = TagGroup.ToString();
                    // Row 6's Tag lists the five shown recnums; the drill-down receives this list.
                    OtherAccountsTotalBal = OtherAccountsTotalBal + Bal;
                }
            }
            //Additional Cash Accounts
            if (OtherAccountsTotalBal != 0)
            {
                this.lblCashAccount[6].Text = "All Other Cash Accounts";
                this.lblCashAccount[6].Font = new System.Drawing.Font(this.lblCashAccount[6].Font.Name, this.lblCashAccount[6].Font.Size, System.Drawing.FontStyle.Italic);

                if (OtherAccountsTotalBal < 0)
                {
                    this.lblCashBalance[6].Text = "(" + MBString.Str_Fmt_Cur(OtherAccountsTotalBal).Substring(1) + ")";
                }
                else
                {
                    this.lblCashBalance[6].Text = MBString.Str_Fmt_Cur(OtherAccountsTotalBal);
                }
            }
        }

        #endregion

        /// <summary>
        /// Maps each named label into the array slot that matches its row number.
        /// </summary>
        private void InitializelblCashBalance()
        {
            lblCashBalance[5] = this._lblCashBalance_5;
            lblCashBalance[1] = this._lblCashBalance_1;
            lblCashBalance[2] = this._lblCashBalance_2;
            lblCashBalance[3] = this._lblCashBalance_3;
            lblCashBalance[4] = this._lblCashBalance_4;
            lblCashBalance[6] = this._lblCashBalance_6;
        }

        private void InitializelblCashAccount()
        {
            lblCashAccount[5] = this._lblCashAccount_5;
            lblCashAccount[1] = this._lblCashAccount_1;
            lblCashAccount[2] = this._lblCashAccount_2;
            lblCashAccount[3] = this._lblCashAccount_3;
            lblCashAccount[4] = this._lblCashAccount_4;
            lblCashAccount[6] = this._lblCashAccount_6;
        }

        private System.ComponentModel.IContainer components;
        #region To prevent flicker
        private DashboardLabel _lblCashBalance_1;
        private DashboardLabel _lblCashAccount_1;
        private DashboardLabel _lblCashBalance_2;
        private DashboardLabel _lblCashAccount_2;
        private DashboardLabel _lblCashBalance_3;
        private DashboardLabel _lblCashAccount_3;
        private DashboardLabel _lblCashBalance_4;
        private DashboardLabel _lblCashAccount_4;
        private DashboardLabel _lblCashBalance_5;
        private DashboardLabel _lblCashAccount_5;
        private DashboardLabel _lblCashBalance_6;
        private DashboardLabel _lblCashAccount_6;        
        #endregion
        #region To prevent flicker
        private DoubleBufferPanel panel1;
        #endregion
        /// <summary>
        /// The arrays hold rows 1–6; slot 0 is never assigned.
        /// </summary>
        public DashboardLabel[] lblCashAccount = new DashboardLabel[7];
        public DashboardLabel[] lblCashBalance = new DashboardLabel[7];
        /// <summary>
        /// Highest row number given a zone by the last CreateZones call; SetToLastDrillZone uses
        /// it.
        /// </summary>
        private int _lastZoneTabIndex;
    }
}
