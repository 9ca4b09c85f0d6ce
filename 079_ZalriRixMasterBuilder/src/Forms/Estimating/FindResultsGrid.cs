/*
 * Lists the cells a Find All search matched and reports the line the user picks to the
 * FindSearchRow subscribers. PopulateGrid fills the list and the caption. Each line carries a
 * hidden key column, which GoToSelected sends on double-click or Go to Cell. Closing the form
 * sends the literal "close" in place of a key.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.UIManagement;

namespace ZalriRix.MasterBuilder.Forms.Estimating
{
	/// <summary>
	/// 9-5's Find All results: one line a cell found in the takeoff. Choosing a line raises
	/// FindSearchRow with "bid item-phase-row-column", and closing raises it with "close".
	/// Laid out as RowTagsGrid.
	/// </summary>
	public class FindResultsGrid : VbxForm
	{
		public delegate void FindRowEventHandler(string rowID);

		public event FindRowEventHandler FindSearchRow;

		/// <summary>
		/// Used only for the caption; an empty job number leaves the job out.
		/// </summary>
		private readonly string jobNumber;
		private IContainer components;
		private MbListView listView1;
		private ColumnHeader columnBidItem;
		private ColumnHeader columnPhase;
		private ColumnHeader columnRow;
		private ColumnHeader columnColumn;
		private ColumnHeader columnText;
		private ColumnHeader columnKey;
		private Button btnClose;
		private Button btnGoTo;

		public FindResultsGrid(string jobNumber)
		{
			this.jobNumber = jobNumber;
			InitializeComponent();
		}

		internal void PopulateGrid(List<FoundRow> foundRows)
		{
			listView1.Items.Clear();
			foreach (FoundRow found in foundRows)
			{
				ListViewItem item = new ListViewItem(found.BidItem);
				item.SubItems.Add(found.Phase);
				item.SubItems.Add(found.Grid6Row.ToString());
				item.SubItems.Add(found.ColumnHeader);
				item.SubItems.Add(found.Text);
				// Hidden key: the numeric values of bid item and phase, then row and column,
				// joined by '-'. Bid item "3", phase "10", row 4 and column 7 give "3-10-4-7".
				item.SubItems.Add(ZalriRix.StringUtilities.MBString.Str_Num_Val(found.BidItem).ToString() + "-" + ZalriRix.StringUtilities.MBString.Str_Num_Val(found.Phase).ToString() + "-" + found.Grid6Row.ToString() + "-" + found.Grid6Col.ToString());
				listView1.Items.Add(item);
			}
			// For example, one match in job 120 gives "Find Results - 1 match in Job# 120".
			Text = "Find Results - " + foundRows.Count.ToString() + (foundRows.Count == 1 ? " match" : " matches") + (jobNumber.Length > 0 ? " in Job# " + jobNumber : string.Empty);
		}

		private void FindResultsGrid_Load(object sender, EventArgs e)
		{
			FormManager.Frm_Frm_Lod_Lite(this);
		}

		private void GoToSelected()
		{
			if (listView1.SelectedItems.Count == 0)
			{
				return;
			}
			// Sub-item 5 is the zero-width Key column; with no subscriber nothing happens.
			FindSearchRow?.Invoke(listView1.SelectedItems[0].SubItems[5].Text);
		}

		private void listView1_DoubleClick(object sender, EventArgs e)
		{
			GoToSelected();
		}

		private void listView1_ItemSelectionChanged(object sender, ListViewItemSelectionChangedEventArgs e)
		{
			// Go to Cell is enabled only while exactly one line is selected; MultiSelect is off,
			// so any selection qualifies.
			btnGoTo.Enabled = listView1.SelectedItems.Count == 1;
		}

		private void btnGoTo_Click(object sender, EventArgs e)
		{
			GoToSelected();
		}

		private void btnClose_Click(object sender, EventArgs e)
		{
			Close();
		}

		private void FindResultsGrid_FormClosed(object sender, FormClosedEventArgs e)
		{
			// Raised on every close, including the Close button and Escape through CancelButton.
			FindSearchRow?.Invoke("close");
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
			components = new Container();
			listView1 = new MbListView(components);
			columnBidItem = new ColumnHeader();
			columnPhase = new ColumnHeader();
			columnRow = new ColumnHeader();
			columnColumn = new ColumnHeader();
			columnText = new ColumnHeader();
			columnKey = new ColumnHeader();
			btnClose = new Button();
			btnGoTo = new Button();
			SuspendLayout();

			listView1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			listView1.Columns.AddRange(new ColumnHeader[] { columnBidItem, columnPhase, columnRow, columnColumn, columnText, columnKey });
			listView1.FullRowSelect = true;
			listView1.GridLines = true;
			listView1.HideSelection = false;
			listView1.MultiSelect = false;
			listView1.Location = new Point(12, 12);
			listView1.Name = "listView1";
			listView1.Size = new Size(560, 230);
			listView1.TabIndex = 0;
			listView1.View = View.Details;
			listView1.ItemSelectionChanged += new ListViewItemSelectionChangedEventHandler(listView1_ItemSelectionChanged);
			listView1.DoubleClick += new EventHandler(listView1_DoubleClick);

			columnBidItem.Text = "Bid Item";
			columnBidItem.Width = 90;
			columnPhase.Text = "Phase";
			columnPhase.Width = 90;
			columnRow.Text = "Row";
			columnRow.Width = 50;
			columnColumn.Text = "Column";
			columnColumn.Width = 110;
			columnText.Text = "Text";
			columnText.Width = 200;
			columnKey.Text = "Key";
			columnKey.Width = 0;

			btnGoTo.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			btnGoTo.Enabled = false;
			btnGoTo.Location = new Point(12, 252);
			btnGoTo.Name = "btnGoTo";
			btnGoTo.Size = new Size(88, 25);
			btnGoTo.TabIndex = 1;
			btnGoTo.Text = "Go to Cell";
			btnGoTo.UseVisualStyleBackColor = true;
			btnGoTo.Click += new EventHandler(btnGoTo_Click);

			btnClose.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			btnClose.DialogResult = DialogResult.Cancel;
			btnClose.Location = new Point(492, 252);
			btnClose.Name = "btnClose";
			btnClose.Size = new Size(80, 25);
			btnClose.TabIndex = 2;
			btnClose.Text = "Close";
			btnClose.UseVisualStyleBackColor = true;
			btnClose.Click += new EventHandler(btnClose_Click);

			AutoScaleMode = AutoScaleMode.None;
			CancelButton = btnClose;
			ClientSize = new Size(584, 289);
			Controls.Add(listView1);
			Controls.Add(btnGoTo);
			Controls.Add(btnClose);
			Font = new Font("Segoe UI", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
			FormBorderStyle = FormBorderStyle.SizableToolWindow;
			MaximizeBox = false;
			MinimizeBox = false;
			MinimumSize = new Size(400, 200);
			Name = "FindResultsGrid";
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.Manual;
			Text = "Find Results";
			FormClosed += new FormClosedEventHandler(FindResultsGrid_FormClosed);
			Load += new EventHandler(FindResultsGrid_Load);
			ResumeLayout(false);
		}
	}
}
