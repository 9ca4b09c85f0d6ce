/*
 * A borderless pop-up checklist that lets the user choose which of a set of names stay in a list
 * owned by the caller. The constructor copies the incoming list as a snapshot, builds one
 * checkable, optionally colored row per candidate, and sizes the form to at most half the screen's
 * working height. When the form loses activation, the checked rows are written back into the
 * caller's list and the form closes. Escape resets the check marks to the snapshot before closing,
 * and Changed compares the snapshot with the list.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace LogViewer
{
	public class Filter : Form
	{
		private IContainer components;

		private ListView listView1;

		/// <summary>
		/// The caller's own list object, kept by reference; Filter_Deactivate clears and refills it
		/// in place, so the caller sees the result without any return value.
		/// </summary>
		private readonly List<string> currentFilter;

		/// <summary>
		/// Snapshot taken at construction; Escape restores check marks from it and Changed compares
		/// against it.
		/// </summary>
		private readonly List<string> originalFitler = new List<string>();

		public bool Changed
		{
			get
			{
				// Both lists are sorted in place first, so order does not count: [B, A] against
				// [A, B] is unchanged. The caller's list is reordered as a side effect.
				originalFitler.Sort();
				currentFilter.Sort();
				return !Enumerable.SequenceEqual(originalFitler, currentFilter);
			}
		}

		public Filter(List<string> allItems, ref List<string> currentFilter, Dictionary<string, Color> backColors = null, Dictionary<string, Color> foreColors = null)
		{
			using (new Sage.Diagnostics.ScopeLogger("Trace"))
			{
				InitializeComponent();
				originalFitler.AddRange(currentFilter);
				this.currentFilter = currentFilter;
				listView1.Columns.Add(" ");
				foreach (string allItem in allItems)
				{
					ListViewItem obj = new ListViewItem(allItem.ToString())
					{
						Checked = this.currentFilter.Contains(allItem)
					};
					// The back color applies only on an exact key match.
					if (backColors?.ContainsKey(allItem) ?? false)
					{
						obj.BackColor = backColors[allItem];
					}
					if (foreColors != null)
					{
						if (foreColors.ContainsKey(allItem))
						{
							obj.ForeColor = foreColors[allItem];
						}
						else
						{
							// With no exact match, the first key in dictionary enumeration order
							// that is a case-insensitive prefix wins; for example, key "Err"
							// colors "ERROR.X".
							foreach (KeyValuePair<string, Color> foreColor in foreColors)
							{
								if (allItem.StartsWith(foreColor.Key, StringComparison.OrdinalIgnoreCase))
								{
									obj.ForeColor = foreColor.Value;
									break;
								}
							}
						}
					}
					listView1.Items.Add(obj);
				}
				listView1.AutoResizeColumns(ColumnHeaderAutoResizeStyle.ColumnContent);
				// Rows that fit in half the working area, by integer division: a height of 1040
				// with 16-pixel rows gives 1040/16/2 = 32.
				int num = Screen.FromPoint(new Point(Top, Left)).WorkingArea.Height / listView1.GetItemRect(0).Height / 2;
				SetWidth(num);
				int num2 = Math.Min(num, listView1.Items.Count);
				// The height fits min(rows, items) rows plus four border heights; for example, 10
				// items of 16 pixels with a 1-pixel border gives 164.
				base.Height = num2 * listView1.GetItemRect(0).Height + SystemInformation.BorderSize.Height * 4;
				// Selecting and focusing the first row makes the keys work at once; this and
				// GetItemRect(0) expect allItems to be non-empty.
				listView1.Items[0].Selected = true;
				listView1.Select();
				listView1.Focus();
			}
		}

		/// <summary>
		/// The width is the sum of the column widths plus four border widths, plus a scrollbar once
		/// the item count reaches the visible row count.
		/// </summary>
		private void SetWidth(int itemsPerHorizontalScreen)
		{
			int num = SystemInformation.BorderSize.Width * 4;
			foreach (ColumnHeader column in listView1.Columns)
			{
				num += column.Width;
			}
			if (listView1.Items.Count >= itemsPerHorizontalScreen)
			{
				num += SystemInformation.VerticalScrollBarWidth;
			}
			base.Width = num;
		}

		private void Filter_Deactivate(object sender, EventArgs e)
		{
			currentFilter.Clear();
			foreach (ListViewItem item in listView1.Items)
			{
				if (item.Checked)
				{
					currentFilter.Add(item.Text);
				}
			}
			Close();
		}

		private void ListView1_KeyUp(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Escape)
			{
				foreach (ListViewItem item in listView1.Items)
				{
					item.Checked = originalFitler.Contains(item.Text);
				}
				Close();
			}
			else if (e.KeyCode == Keys.Return)
			{
				Close();
			}
			else if (e.KeyCode == Keys.A && e.Control)
			{
				foreach (ListViewItem item2 in listView1.Items)
				{
					item2.Selected = true;
				}
			}
			else if (e.KeyCode == Keys.I && e.Control)
			{
				foreach (ListViewItem item3 in listView1.Items)
				{
					item3.Selected = !item3.Selected;
				}
			}
		}

		private void Filter_Load(object sender, EventArgs e)
		{
			int itemsPerHorizontalScreen = Screen.FromPoint(new Point(Top, Left)).WorkingArea.Height / listView1.GetItemRect(0).Height / 2;
			SetWidth(itemsPerHorizontalScreen);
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
			listView1 = new ListView();
			SuspendLayout();
			listView1.CheckBoxes = true;
			listView1.Dock = DockStyle.Fill;
			listView1.FullRowSelect = true;
			listView1.GridLines = true;
			listView1.HeaderStyle = ColumnHeaderStyle.None;
			listView1.Location = new Point(0, 0);
			listView1.Name = "listView1";
			listView1.Size = new Size(158, 273);
			listView1.TabIndex = 0;
			listView1.UseCompatibleStateImageBehavior = false;
			listView1.View = View.Details;
			listView1.KeyUp += new KeyEventHandler(ListView1_KeyUp);
			base.AutoScaleDimensions = new SizeF(6f, 13f);
			base.AutoScaleMode = AutoScaleMode.Font;
			base.ClientSize = new Size(158, 273);
			base.Controls.Add(listView1);
			base.FormBorderStyle = FormBorderStyle.None;
			base.MaximizeBox = false;
			base.MinimizeBox = false;
			base.Name = "Filter";
			base.ShowIcon = false;
			base.ShowInTaskbar = false;
			base.StartPosition = FormStartPosition.Manual;
			base.Deactivate += new EventHandler(Filter_Deactivate);
			base.Load += new EventHandler(Filter_Load);
			ResumeLayout(false);
		}
	}
}
