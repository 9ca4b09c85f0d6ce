/*
 * Gives each list panel seven fixed caption and amount label pairs, built once in
 * InitializeComponent. Populate blanks every pair, asks the subclass's LoadRows for its lines, and
 * writes them in order. CleanForPrinting and ResetForPrinting must be called as a pair, because
 * the second restores what the first saved. Hovering over the row area makes this panel the
 * dashboard manager's current panel, using the same PanelGUID that the title handler passes on.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using NorveTor.SQL;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.StringUtilities;

namespace ZalriRix.MasterBuilder.CodePort.Controls.DashboardPanels
{
	/// <summary>
	/// A dashboard panel that shows a short list of caption and amount lines, as the Top
	/// Customers panel does. Each panel of this kind says what its lines are (LoadRows); this
	/// class shows them and takes part in the dashboard's printing and tab order. The lines
	/// have no drill-down zones, so Tab passes straight on to the next panel.
	/// </summary>
	public abstract class DashboardListPanel : DashboardPanel, IDashboard
	{
		/// <summary>
		/// Sizes both label arrays and caps Populate. Rows are laid out 21 pixels apart from y = 8,
		/// so the seventh row sits at 8 + 6 × 21 = 134, inside the 160-pixel row area.
		/// </summary>
		protected const int MaximumRows = 7;

		private System.ComponentModel.IContainer components;
		private DoubleBufferPanel pnlRows;
		private readonly DashboardLabel[] lblCaption = new DashboardLabel[MaximumRows];
		private readonly DashboardLabel[] lblAmount = new DashboardLabel[MaximumRows];
		private string _panelGUID = string.Empty;

		public event TabPanelCurrentPanelMisMatchEventHandler TabPanelCurrentPanelMisMatchEvent;

		/// <summary>
		/// These hold the edit and help flags saved by CleanForPrinting. Before any print they are
		/// false.
		/// </summary>
		public bool ShowEditState { get; set; }
		public bool ShowHelpState { get; set; }

		protected DashboardListPanel(eDashboardPanelType panelType, string title)
		{
			InitializeComponent();
			PanelType = panelType;
			TitleText = title;
			Name = panelType.ToString();
		}

		/// <summary>
		/// The lines to show: caption and the amount (or text) beside it.
		/// </summary>
		protected abstract List<KeyValuePair<string, string>> LoadRows(Connection connection);

		/// <summary>
		/// Runs a query whose values are passed as the parameters @p0, @p1 ...
		/// </summary>
		protected static DataTable Query(Connection connection, string sql, params object[] values)
		{
			using (Command command = connection.CreateCommand())
			{
				// Parameters are named by position: Query(connection, sql, year) binds year to
				// @p0. With no values, the SQL runs without parameters.
				for (int index = 0; index < values.Length; index++)
				{
					command.SetParameter("@p" + index.ToString(), values[index]);
				}
				return command.FillTable(sql);
			}
		}

		protected static decimal ToDecimal(object value)
		{
			// Both null and DBNull become 0, so a SUM over no rows shows 0.00 instead of failing.
			return value == null || value == DBNull.Value ? 0m : Convert.ToDecimal(value);
		}

		protected static string Amount(decimal amount)
		{
			return MBString.Str_Fmt_Num(amount, 2);
		}

		public eDashboardPanelType DashboardPanelType
		{
			get { return base.PanelType; }
		}

		public string PanelGUID
		{
			get { return _panelGUID; }
			set
			{
				// The base copy and this field are set together, so BasePanelGUID and PanelGUID
				// always agree.
				base.BasePanelGUID = value;
				_panelGUID = value;
			}
		}

		public void Populate(Connection connection)
		{
			Cursor.Current = Cursors.WaitCursor;
			try
			{
				// Clearing first blanks lines the new result no longer fills. If the last load had
				// six lines and this one has three, lines four to six become empty.
				ClearData();
				List<KeyValuePair<string, string>> rows = LoadRows(connection);
				// Lines past the seventh are dropped: a nine-line result shows only the first
				// seven.
				for (int index = 0; index < rows.Count && index < MaximumRows; index++)
				{
					lblCaption[index].Text = rows[index].Key;
					lblAmount[index].Text = rows[index].Value;
				}
			}
			finally
			{
				// The cursor is restored even when LoadRows throws, and the exception still
				// reaches the caller.
				Cursor.Current = Cursors.Default;
			}
		}

		public void ClearData()
		{
			for (int index = 0; index < MaximumRows; index++)
			{
				lblCaption[index].Text = string.Empty;
				lblAmount[index].Text = string.Empty;
			}
		}

		public void MakeFirstSelection() { }

		public void StopQuery() { }

		public void SetToFirstDrillZone() { }

		public void SetToLastDrillZone() { }

		public void ReturnKeyPressed() { }

		public void CleanUp()
		{
			this.Invalidate(true);
		}

		public eDashboardPanelTabResult TabPressed(bool isShiftTab)
		{
			return isShiftTab ? eDashboardPanelTabResult.PreviousPanel : eDashboardPanelTabResult.NextPanel;
		}

		/// <summary>
		/// Edit and help are hidden while the dashboard prints; ResetForPrinting puts them back.
		/// </summary>
		public void CleanForPrinting()
		{
			// Each flag is saved before it is cleared. Reversing the order would save false and
			// leave the button hidden after printing.
			ShowEditState = base.ShowEdit;
			base.ShowEdit = false;
			ShowHelpState = base.ShowHelp;
			base.ShowHelp = false;
			IsPrinting = true;
			this.Invalidate(true);
		}

		public void ResetForPrinting()
		{
			base.ShowEdit = ShowEditState;
			base.ShowHelp = ShowHelpState;
			IsPrinting = false;
			this.Invalidate(true);
		}

		private void pnlRows_MouseMove(object sender, MouseEventArgs e)
		{
			// Hovering makes this the dashboard's current panel, as on the other panels.
			DashboardPanelManager.DefInstance.SetCurrentPanel(PanelGUID, false);
			// The manager is asked only after SetCurrentPanel has run. The event fires only when
			// it reports a mismatch and has a subscriber.
			if (DashboardPanelManager.DefInstance.IsTabPanelCurrentPanelMisMatch() && TabPanelCurrentPanelMisMatchEvent != null)
			{
				TabPanelCurrentPanelMisMatchEvent.Invoke(DashboardPanelManager.DefInstance.TabToken);
			}
		}

		private void DashboardListPanel_TitleMouseDown(object sender, MouseEventArgs e)
		{
			OnMouseDownPanelTitle(sender, new PanelTitleMouseDownEventArgs(e.X, e.Y, PanelGUID));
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
			pnlRows = new DoubleBufferPanel(components);
			pnlRows.SuspendLayout();
			this.SuspendLayout();
			pnlRows.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			pnlRows.BackColor = Color.White;
			pnlRows.Location = new Point(3, 26);
			pnlRows.Name = "pnlRows";
			pnlRows.Size = new Size(281, 160);
			pnlRows.MouseMove += pnlRows_MouseMove;
			for (int index = 0; index < MaximumRows; index++)
			{
				lblCaption[index] = new DashboardLabel(components);
				lblCaption[index].BackColor = Color.White;
				lblCaption[index].Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
				lblCaption[index].ForeColor = Color.Black;
				lblCaption[index].Location = new Point(8, 8 + index * 21);
				lblCaption[index].Size = new Size(160, 13);
				lblAmount[index] = new DashboardLabel(components);
				lblAmount[index].BackColor = Color.White;
				lblAmount[index].Font = new Font("Tahoma", 8.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
				lblAmount[index].ForeColor = Color.Black;
				lblAmount[index].Location = new Point(170, 8 + index * 21);
				lblAmount[index].Size = new Size(105, 13);
				lblAmount[index].TextAlign = ContentAlignment.TopRight;
				pnlRows.Controls.Add(lblCaption[index]);
				pnlRows.Controls.Add(lblAmount[index]);
			}
			AutoScaleDimensions = new SizeF(6F, 13F);
			AutoScaleMode = AutoScaleMode.Font;
			Controls.Add(pnlRows);
			Size = new Size(287, 189);
			TitleMouseDown += DashboardListPanel_TitleMouseDown;
			Controls.SetChildIndex(pnlRows, 0);
			pnlRows.ResumeLayout(false);
			ResumeLayout(false);
		}
	}
}
