/*
 * Shows up to six vendors with the largest year-to-date amounts for the current fiscal year, and
 * lets the user drill into any row by mouse, Tab or Return. Populate reads the vndytd rows and
 * sorts them by amount, largest first. It fills row slots 1 to 6 with the vendor name, the
 * formatted amount and the vendor number in Tag. CreateZones then registers one drill zone per
 * filled row with the shared drill zone manager, keyed by PanelGUID. _currentZone is the
 * selection: mouse moves, tabbing and first/last selection set it, Paint highlights it, click or
 * Return drills into it, and leave events clear it.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Collections;
using System.Reflection;
using System.Windows.Forms;
using ZalriRix.DataAccess;
using ZalriRix.Messaging;
using ZalriRix.HelpViewer;
using ZalriRix.BusinessLogic;
using ZalriRix.StringUtilities;
using ZalriRix.MasterBuilder.Forms.Main;
using ZalriRix.MasterBuilder.AppInit;
using ZalriRix.MasterBuilder.UIManagement;

namespace ZalriRix.MasterBuilder.CodePort.Controls.DashboardPanels.AP
{
	public class TopVendors : DashboardPanel, IDashboard
	{
		private DashboardPanelZone _currentZone;

		/// <summary>
		/// Padding added around each drill zone: 4 pixels at a dpiFactor of 1.0, 6 at 1.5.
		/// </summary>
		private int _buffer = (int)(4d * GlobalConstants.dpiFactor);

		/// <summary>
		/// Set by CreateZones to the highest filled row so SetToLastDrillZone can jump to it.
		/// </summary>
		private int _lastZoneTabIndex;

		private string _panelGUID = string.Empty;

		/// <summary>
		/// Both arrays are used 1-based: index 0 is never assigned and every loop runs from 1 to 6.
		/// </summary>
		public DashboardLabel[] lblVendor = new DashboardLabel[7];

		public DashboardLabel[] lblInvoiced = new DashboardLabel[7];

		private System.ComponentModel.IContainer components;

		private DoubleBufferPanel TopVendorsPanel;

		private DashboardLabel _lblVendor_1;

		private DashboardLabel _lblInvoiced_1;

		private DashboardLabel _lblVendor_6;

		private DashboardLabel _lblVendor_5;

		private DashboardLabel _lblVendor_4;

		private DashboardLabel _lblVendor_3;

		private DashboardLabel _lblVendor_2;

		private DashboardLabel _lblInvoiced_6;

		private DashboardLabel _lblInvoiced_5;

		private DashboardLabel _lblInvoiced_4;

		private DashboardLabel _lblInvoiced_3;

		private DashboardLabel _lblInvoiced_2;

		public TopVendors()
		{
			InitializeComponent();
			// Must follow InitializeComponent, because the designer fields copied into the arrays
			// are null until then.
			InitializelblInvoiced();
			InitializelblVendor();
		}

		public bool ShowEditState { get; set; }

		public bool ShowHelpState { get; set; }

		public eDashboardPanelType DashboardPanelType => PanelType;

		public string PanelGUID
		{
			get
			{
				return _panelGUID;
			}
			set
			{
				// The base class gets the same key, so the base and this panel look up zones and
				// panels under one GUID.
				BasePanelGUID = value;
				_panelGUID = value;
			}
		}

		public event TabPanelCurrentPanelMisMatchEventHandler TabPanelCurrentPanelMisMatchEvent;

		public void MakeFirstSelection()
		{
		}

		public void StopQuery()
		{
		}

		public void Populate(NorveTor.SQL.Connection connection)
		{
			// Order matters: CreateZones reads label texts and positions that LoadVendors has just
			// written. LoadVendors opens its own connection.
			LoadVendors();
			CreateZones();
			TopVendorsPanel.Invalidate();
		}

		public void SetToFirstDrillZone()
		{
			_currentZone = DashboardDrillZoneManager.DefInstance.GetZoneByTabIndex(PanelGUID, 1);
			Invalidate(invalidateChildren: true);
			PositionCursorToZone();
		}

		public void SetToLastDrillZone()
		{
			_currentZone = DashboardDrillZoneManager.DefInstance.GetZoneByTabIndex(PanelGUID, _lastZoneTabIndex);
			Invalidate(invalidateChildren: true);
			PositionCursorToZone();
		}

		public void ReturnKeyPressed()
		{
			DrillDown();
		}

		public void CleanUp()
		{
			_currentZone = null;
			Invalidate(invalidateChildren: true);
		}

		public void CleanForPrinting()
		{
			// Saves the visible flags before hiding them, so ResetForPrinting can restore them.
			// Calling ResetForPrinting first would restore whatever states were saved last.
			ShowEditState = ShowEdit;
			ShowEdit = false;
			ShowHelpState = ShowHelp;
			ShowHelp = false;
			IsPrinting = true;
			Invalidate(invalidateChildren: true);
		}

		public void ResetForPrinting()
		{
			ShowEdit = ShowEditState;
			ShowHelp = ShowHelpState;
			IsPrinting = false;
			Invalidate(invalidateChildren: true);
		}

		/// <summary>
		/// Tab moves to zone TabIndex + 1. When no zone has that index, the selection is cleared
		/// and focus passes to the next panel. For example, with rows 1 to 3 filled and row 3
		/// selected, Tab asks for index 4, finds none and returns NextPanel.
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
						TopVendorsPanel.Invalidate();
						PositionCursorToZone();
						return eDashboardPanelTabResult.OK;
					}
					CleanUp();
					return eDashboardPanelTabResult.NextPanel;
				}
				_currentZone = DashboardDrillZoneManager.DefInstance.GetZoneByTabIndex(PanelGUID, _currentZone.TabIndex + 1);
				if (_currentZone != null)
				{
					TopVendorsPanel.Invalidate();
					PositionCursorToZone();
					return eDashboardPanelTabResult.OK;
				}
				CleanUp();
				return eDashboardPanelTabResult.NextPanel;
			}
			// Shift-Tab with nothing selected leaves the panel at once instead of selecting the
			// last row.
			if (_currentZone == null)
			{
				return eDashboardPanelTabResult.PreviousPanel;
			}
			_currentZone = DashboardDrillZoneManager.DefInstance.GetZoneByTabIndex(PanelGUID, _currentZone.TabIndex - 1);
			if (_currentZone != null)
			{
				TopVendorsPanel.Invalidate();
				PositionCursorToZone();
				return eDashboardPanelTabResult.OK;
			}
			CleanUp();
			return eDashboardPanelTabResult.PreviousPanel;
		}

		public void ClearData()
		{
			ClearVendors();
		}

		private void CreateZones()
		{
			// Old zones for this GUID are removed first, so repopulating never leaves zones for
			// rows that are now empty.
			DashboardDrillZoneManager.DefInstance.RemoveDrillZones(PanelGUID);
			for (int i = 1; i <= 6; i++)
			{
				// A row counts only when its amount text is non-empty; ClearVendors blanks the
				// rows so that they are skipped.
				if (lblInvoiced[i].Text.Length > 0)
				{
					AddZone(i);
					_lastZoneTabIndex = i;
				}
			}
		}

		private void AddZone(int zoneIndex)
		{
			DashboardPanelZone dashboardPanelZone = new DashboardPanelZone();
			dashboardPanelZone.TabIndex = zoneIndex;
			// The zone ID is the vendor number that LoadVendors stored in the Tag.
			dashboardPanelZone.ID = lblVendor[zoneIndex].Tag.ToString();
			dashboardPanelZone.DashboardType = eDashboardPanelType.TopVendors;
			dashboardPanelZone.PanelGUID = PanelGUID;
			dashboardPanelZone.DashboardDrillType = eDashboardDrillType.TopVendors;
			dashboardPanelZone.Left = lblVendor[zoneIndex].Left - _buffer;
			dashboardPanelZone.Top = lblVendor[zoneIndex].Top - _buffer;
			// The zone spans from the vendor label's left edge to the amount label's right edge,
			// padded on every side. With the designer layout and a buffer of 4, row 1 gets Left
			// 17, Top 4, Width 178 - 21 + 100 + 8 = 265 and Height 13 + 8 = 21.
			dashboardPanelZone.Width = lblInvoiced[zoneIndex].Left - lblVendor[zoneIndex].Left + lblInvoiced[zoneIndex].Width + _buffer * 2;
			dashboardPanelZone.Height = lblInvoiced[zoneIndex].Height + _buffer * 2;
			DashboardDrillZoneManager.DefInstance.DashboardZones.Add(dashboardPanelZone);
		}

		private void HighlightZone(DashboardPanelZone mouseZone, Graphics gfx)
		{
			if (mouseZone == null)
			{
				Cursor = Cursors.Default;
				return;
			}
			Cursor = DrillCursor;
			// Hovering a zone makes this the current panel. If the tab-order panel then differs,
			// listeners are told through TabPanelCurrentPanelMisMatchEvent.
			DashboardPanelManager.DefInstance.SetCurrentPanel(PanelGUID, false);
			if (DashboardPanelManager.DefInstance.IsTabPanelCurrentPanelMisMatch())
			{
				this.TabPanelCurrentPanelMisMatchEvent(DashboardPanelManager.DefInstance.TabToken);
			}
			DashboardDrillZoneManager.DefInstance.HighlightDashboardDrillZone(mouseZone, gfx);
		}

		private void DrillDown()
		{
			if (_currentZone != null)
			{
				// The cancel control stays shown while the drill-down runs.
				MyDashboard.DefInstance.ShowCancel();
				DashboardDrillZoneManager.DefInstance.RunZoneDrillDown(_currentZone);
				MyDashboard.DefInstance.HideCancel();
			}
		}

		private void PositionCursorToZone()
		{
			if (_currentZone != null)
			{
				// Zone coordinates are relative to the inner panel. They are turned into screen
				// coordinates by adding the form origin, the form's non-client size, this
				// control's offset and the panel's offset. For example, with the form at (100,50),
				// non-client sizes of 16 wide and 30 high, this control at (10,20), the panel at
				// (3,26) and a zone at (17,4), the cursor goes to (146,130).
				int num = ParentForm.Height - ParentForm.ClientRectangle.Height;
				int num2 = ParentForm.Width - ParentForm.ClientRectangle.Width;
				global::System.Windows.Forms.Cursor.Position = new Point(ParentForm.Left + Left + num2 + TopVendorsPanel.Left + _currentZone.Left, ParentForm.Top + Top + num + TopVendorsPanel.Top + _currentZone.Top);
			}
		}

		private void TopVendorsPanel_MouseMove(object sender, global::System.Windows.Forms.MouseEventArgs e)
		{
			// Every mouse move re-resolves the zone and repaints, so the highlight follows the
			// pointer or disappears when the pointer is between rows.
			_currentZone = DashboardDrillZoneManager.DefInstance.GetMouseZone(PanelGUID, e.X, e.Y);
			TopVendorsPanel.Invalidate();
		}

		private void TopVendorsAccountsPanel_Click(object sender, global::System.EventArgs e)
		{
			DrillDown();
		}

		private void TopVendors_MouseLeave(object sender, global::System.EventArgs e)
		{
			CleanUp();
		}

		private void TopVendors_Leave(object sender, global::System.EventArgs e)
		{
			CleanUp();
		}

		private void TopVendorsPanel_MouseLeave(object sender, global::System.EventArgs e)
		{
			CleanUp();
		}

		private void TopVendorsPanel_Paint(object sender, global::System.Windows.Forms.PaintEventArgs e)
		{
			// Clearing to white wipes the previous highlight before the current zone, if any, is
			// drawn.
			e.Graphics.Clear(Color.White);
			HighlightZone(_currentZone, e.Graphics);
		}

		private void TopVendorsPanel_Leave(object sender, global::System.EventArgs e)
		{
			CleanUp();
		}

		private void TopVendors_TitleMouseDown(object sender, global::System.Windows.Forms.MouseEventArgs e)
		{
			OnMouseDownPanelTitle(sender, new PanelTitleMouseDownEventArgs(e.X, e.Y, PanelGUID));
		}

		private void TopVendors_PanelHelpClicked(object sender)
		{
			using (HelpManager helpManager = new HelpManager(default(HelpSystem), GateKeeper.GetProductEdition()))
			{
				helpManager.ShowHelp(2624);
			}
		}

		private void ClearVendors()
		{
			// Text and Tag are both blanked so that CreateZones skips these rows and no stale
			// vendor number is left behind.
			for (int i = 1; i <= 6; i++)
			{
				lblInvoiced[i].Text = "";
				lblVendor[i].Text = "";
				lblVendor[i].Tag = "";
			}
		}

		private void LoadVendors()
		{
			using (new WaitCursor(null))
			{
				using (NorveTor.SQL.Connection cn = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
				{
					ArrayList arrayList = QueryVendors(cn);
					// Uses Vendor.CompareTo, so the list ends up ordered by amount, largest first.
					arrayList.Sort();
					int num = 0;
					foreach (Vendor vendor in arrayList)
					{
						num++;
						// num runs from 1. The seventh vendor returns early, and the using blocks
						// still dispose the connection and the wait cursor.
						if (num < 7)
						{
							// Each vendor's name is looked up one query at a time, by matching its
							// number against recnum in actpay.
							string field = MiddleMan.GetField(cn, "actpay", "vndnme", vendor.VndNum.ToString(), "recnum");
							lblVendor[num].Text = field;
							lblVendor[num].Tag = vendor.VndNum.ToString();
							lblInvoiced[num].Text = MBString.Str_Fmt_Num(vendor.Invoiced, 2);
						}
						else
						{
							return;
						}
					}
				}
			}
		}

		private ArrayList QueryVendors(NorveTor.SQL.Connection connection)
		{
			ArrayList arrayList = new ArrayList();
			int currentFiscalYear = PeriodHelper.GetCurrentFiscalYear(connection);
			string text = "vndnum,ytdact";
			// The fiscal year is an integer, so it is placed directly into the query text. The
			// vndnum ordering is replaced by the sort in LoadVendors.
			string command = "Select " + text + " from vndytd where fscyer = " + currentFiscalYear + " order by vndnum";
			global::System.Collections.Generic.List<string> fieldData = MiddleMan_Extensions.ReadData(connection, command).GetFieldData();
			foreach (string item in fieldData)
			{
				string[] array = MBString.ConvertToStringArray(item);
				// Elements 1 and 2 of the converted row are read as vndnum and ytdact, the order
				// in which the query selects them.
				decimal vndNum = MBString.Str_Num_Val(array[1]);
				decimal invoiced = MBString.Str_Num_Val(array[2]);
				arrayList.Add(new Vendor(vndNum, invoiced));
			}
			return arrayList;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
			TopVendorsPanel = new DoubleBufferPanel(components);
			_lblVendor_1 = new DashboardLabel(components);
			_lblInvoiced_1 = new DashboardLabel(components);
			_lblVendor_6 = new DashboardLabel(components);
			_lblVendor_5 = new DashboardLabel(components);
			_lblVendor_4 = new DashboardLabel(components);
			_lblVendor_3 = new DashboardLabel(components);
			_lblVendor_2 = new DashboardLabel(components);
			_lblInvoiced_6 = new DashboardLabel(components);
			_lblInvoiced_5 = new DashboardLabel(components);
			_lblInvoiced_4 = new DashboardLabel(components);
			_lblInvoiced_3 = new DashboardLabel(components);
			_lblInvoiced_2 = new DashboardLabel(components);
			TopVendorsPanel.SuspendLayout();
			base.SuspendLayout();
			TopVendorsPanel.Anchor = (global::System.Windows.Forms.AnchorStyles.Top | global::System.Windows.Forms.AnchorStyles.Bottom | global::System.Windows.Forms.AnchorStyles.Left | global::System.Windows.Forms.AnchorStyles.Right);
			TopVendorsPanel.Controls.Add(_lblVendor_1);
			TopVendorsPanel.Controls.Add(_lblInvoiced_1);
			TopVendorsPanel.Controls.Add(_lblVendor_6);
			TopVendorsPanel.Controls.Add(_lblVendor_5);
			TopVendorsPanel.Controls.Add(_lblVendor_4);
			TopVendorsPanel.Controls.Add(_lblVendor_3);
			TopVendorsPanel.Controls.Add(_lblVendor_2);
			TopVendorsPanel.Controls.Add(_lblInvoiced_6);
			TopVendorsPanel.Controls.Add(_lblInvoiced_5);
			TopVendorsPanel.Controls.Add(_lblInvoiced_4);
			TopVendorsPanel.Controls.Add(_lblInvoiced_3);
			TopVendorsPanel.Controls.Add(_lblInvoiced_2);
			TopVendorsPanel.Location = new Point(3, 26);
			TopVendorsPanel.Name = "TopVendorsPanel";
			TopVendorsPanel.Size = new Size(281, 160);
			TopVendorsPanel.TabIndex = 162;
			TopVendorsPanel.Click += TopVendorsAccountsPanel_Click;
			TopVendorsPanel.Paint += TopVendorsPanel_Paint;
			TopVendorsPanel.Leave += TopVendorsPanel_Leave;
			TopVendorsPanel.MouseLeave += TopVendorsPanel_MouseLeave;
			TopVendorsPanel.MouseMove += TopVendorsPanel_MouseMove;
			_lblVendor_1.BackColor = Color.White;
			_lblVendor_1.Enabled = false;
			_lblVendor_1.Font = new Font("Tahoma", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
			_lblVendor_1.ForeColor = Color.Black;
			_lblVendor_1.Location = new Point(21, 8);
			_lblVendor_1.Name = "_lblVendor_1";
			_lblVendor_1.Size = new Size(135, 13);
			_lblVendor_1.TabIndex = 14;
			_lblVendor_1.Text = "Vendor1";
			_lblInvoiced_1.BackColor = Color.White;
			_lblInvoiced_1.Enabled = false;
			_lblInvoiced_1.Font = new Font("Tahoma", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
			_lblInvoiced_1.ForeColor = Color.Black;
			_lblInvoiced_1.Location = new Point(178, 8);
			_lblInvoiced_1.Name = "_lblInvoiced_1";
			_lblInvoiced_1.Size = new Size(100, 13);
			_lblInvoiced_1.TabIndex = 13;
			_lblInvoiced_1.Text = "Invoiced1";
			_lblInvoiced_1.TextAlign = ContentAlignment.TopRight;
			_lblVendor_6.BackColor = Color.White;
			_lblVendor_6.Enabled = false;
			_lblVendor_6.Font = new Font("Tahoma", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
			_lblVendor_6.ForeColor = Color.Black;
			_lblVendor_6.Location = new Point(21, 133);
			_lblVendor_6.Name = "_lblVendor_6";
			_lblVendor_6.Size = new Size(135, 13);
			_lblVendor_6.TabIndex = 12;
			_lblVendor_6.Text = "Vendor6";
			_lblVendor_5.BackColor = Color.White;
			_lblVendor_5.Enabled = false;
			_lblVendor_5.Font = new Font("Tahoma", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
			_lblVendor_5.ForeColor = Color.Black;
			_lblVendor_5.Location = new Point(21, 108);
			_lblVendor_5.Name = "_lblVendor_5";
			_lblVendor_5.Size = new Size(135, 13);
			_lblVendor_5.TabIndex = 11;
			_lblVendor_5.Text = "Vendor5";
			_lblVendor_4.BackColor = Color.White;
			_lblVendor_4.Enabled = false;
			_lblVendor_4.Font = new Font("Tahoma", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
			_lblVendor_4.ForeColor = Color.Black;
			_lblVendor_4.Location = new Point(21, 83);
			_lblVendor_4.Name = "_lblVendor_4";
			_lblVendor_4.Size = new Size(135, 13);
			_lblVendor_4.TabIndex = 10;
			_lblVendor_4.Text = "Vendor4";
			_lblVendor_3.BackColor = Color.White;
			_lblVendor_3.Enabled = false;
			_lblVendor_3.Font = new Font("Tahoma", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
			_lblVendor_3.ForeColor = Color.Black;
			_lblVendor_3.Location = new Point(21, 58);
			_lblVendor_3.Name = "_lblVendor_3";
			_lblVendor_3.Size = new Size(135, 13);
			_lblVendor_3.TabIndex = 9;
			_lblVendor_3.Text = "Vendor3";
			_lblVendor_2.BackColor = Color.White;
			_lblVendor_2.Enabled = false;
			_lblVendor_2.Font = new Font("Tahoma", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
			_lblVendor_2.ForeColor = Color.Black;
			_lblVendor_2.Location = new Point(21, 33);
			_lblVendor_2.Name = "_lblVendor_2";
			_lblVendor_2.Size = new Size(135, 13);
			_lblVendor_2.TabIndex = 8;
			_lblVendor_2.Text = "Vendor2";
			_lblInvoiced_6.BackColor = Color.White;
			_lblInvoiced_6.Enabled = false;
			_lblInvoiced_6.Font = new Font("Tahoma", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
			_lblInvoiced_6.ForeColor = Color.Black;
			_lblInvoiced_6.Location = new Point(178, 133);
			_lblInvoiced_6.Name = "_lblInvoiced_6";
			_lblInvoiced_6.Size = new Size(100, 13);
			_lblInvoiced_6.TabIndex = 6;
			_lblInvoiced_6.Text = "Invoiced6";
			_lblInvoiced_6.TextAlign = ContentAlignment.TopRight;
			_lblInvoiced_5.BackColor = Color.White;
			_lblInvoiced_5.Enabled = false;
			_lblInvoiced_5.Font = new Font("Tahoma", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
			_lblInvoiced_5.ForeColor = Color.Black;
			_lblInvoiced_5.Location = new Point(178, 108);
			_lblInvoiced_5.Name = "_lblInvoiced_5";
			_lblInvoiced_5.Size = new Size(100, 13);
			_lblInvoiced_5.TabIndex = 5;
			_lblInvoiced_5.Text = "Invoiced5";
			_lblInvoiced_5.TextAlign = ContentAlignment.TopRight;
			_lblInvoiced_4.BackColor = Color.White;
			_lblInvoiced_4.Enabled = false;
			_lblInvoiced_4.Font = new Font("Tahoma", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
			_lblInvoiced_4.ForeColor = Color.Black;
			_lblInvoiced_4.Location = new Point(178, 83);
			_lblInvoiced_4.Name = "_lblInvoiced_4";
			_lblInvoiced_4.Size = new Size(100, 13);
			_lblInvoiced_4.TabIndex = 4;
			_lblInvoiced_4.Text = "Invoiced4";
			_lblInvoiced_4.TextAlign = ContentAlignment.TopRight;
			_lblInvoiced_3.BackColor = Color.White;
			_lblInvoiced_3.Enabled = false;
			_lblInvoiced_3.Font = new Font("Tahoma", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
			_lblInvoiced_3.ForeColor = Color.Black;
			_lblInvoiced_3.Location = new Point(178, 58);
			_lblInvoiced_3.Name = "_lblInvoiced_3";
			_lblInvoiced_3.Size = new Size(100, 13);
			_lblInvoiced_3.TabIndex = 3;
			_lblInvoiced_3.Text = "Invoiced3";
			_lblInvoiced_3.TextAlign = ContentAlignment.TopRight;
			_lblInvoiced_2.BackColor = Color.White;
			_lblInvoiced_2.Enabled = false;
			_lblInvoiced_2.Font = new Font("Tahoma", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
			_lblInvoiced_2.ForeColor = Color.Black;
			_lblInvoiced_2.Location = new Point(178, 33);
			_lblInvoiced_2.Name = "_lblInvoiced_2";
			_lblInvoiced_2.Size = new Size(100, 13);
			_lblInvoiced_2.TabIndex = 2;
			_lblInvoiced_2.Text = "Invoiced2";
			_lblInvoiced_2.TextAlign = ContentAlignment.TopRight;
			base.AutoScaleDimensions = new SizeF(6f, 13f);
			base.AutoScaleMode = global::System.Windows.Forms.AutoScaleMode.Font;
			base.Controls.Add(TopVendorsPanel);
			base.Name = "TopVendors";
			ShowHelp = true;
			base.Size = new Size(287, 189);
			TitleText = "Top Vendors";
			PanelHelpClicked += TopVendors_PanelHelpClicked;
			TitleMouseDown += TopVendors_TitleMouseDown;
			base.Leave += TopVendorsPanel_Leave;
			base.MouseLeave += TopVendorsPanel_MouseLeave;
			base.Controls.SetChildIndex(TopVendorsPanel, 0);
			TopVendorsPanel.ResumeLayout(performLayout: false);
			base.ResumeLayout(performLayout: false);
		}

		private void InitializelblInvoiced()
		{
			// Fills slots 1 to 6 from the designer fields. Slot 0 stays null.
			lblInvoiced[1] = _lblInvoiced_1;
			lblInvoiced[2] = _lblInvoiced_2;
			lblInvoiced[3] = _lblInvoiced_3;
			lblInvoiced[4] = _lblInvoiced_4;
			lblInvoiced[5] = _lblInvoiced_5;
			lblInvoiced[6] = _lblInvoiced_6;
		}

		private void InitializelblVendor()
		{
			lblVendor[1] = _lblVendor_1;
			lblVendor[2] = _lblVendor_2;
			lblVendor[3] = _lblVendor_3;
			lblVendor[4] = _lblVendor_4;
			lblVendor[5] = _lblVendor_5;
			lblVendor[6] = _lblVendor_6;
		}

		/// <summary>
		/// Holds one vendor number with its year-to-date amount, and sorts in descending order of
		/// amount.
		/// </summary>
		private struct Vendor : IComparable
		{
			private decimal _vndNum;

			private decimal _invoiced;

			public Vendor(decimal vndNum, decimal invoiced)
			{
				_vndNum = vndNum;
				_invoiced = invoiced;
			}

			public decimal VndNum
			{
				get
				{
					return _vndNum;
				}
			}

			public decimal Invoiced
			{
				get
				{
					return _invoiced;
				}
			}

			public int CompareTo(object obj)
			{
				if (obj == null)
				{
					return 1;
				}
				Vendor other = (Vendor)obj;
				// Negating the comparison reverses the order. For 500 against 200, CompareTo gives
				// 1, which becomes -1, so 500 sorts first. A null argument always sorts before
				// this item.
				return -1 * _invoiced.CompareTo(other._invoiced);
			}
		}
	}
}
