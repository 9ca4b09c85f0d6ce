using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace ZalriRix.MasterBuilder.CodePort.Controls
{
	/// <summary>
	/// The work order an unassigned list acts on: its board ID ("line-technician-record-order#")
	/// and, for a priority change, the new priority number.
	/// </summary>
	public class WorkOrderEventArgs : EventArgs
	{
		public string ID { get; private set; }
		public string Priority { get; private set; }

		public WorkOrderEventArgs(string id, string priority)
		{
			ID = id;
			Priority = priority;
		}
	}

	/// <summary>
	/// One priority section of the dispatch board's unassigned column: a title bar in the
	/// priority's colour over the list of the unassigned work orders with that priority.
	/// </summary>
	public class UnassignedList : Panel
	{
		private readonly Label lblTitle;
		internal readonly ListBox List;
		private string title = string.Empty;

		public int Priority { get; private set; }

		public UnassignedList(int priority, string title, Color color)
		{
			Priority = priority;
			this.title = title;
			lblTitle = new Label();
			lblTitle.Dock = DockStyle.Top;
			lblTitle.Height = 18;
			lblTitle.TextAlign = ContentAlignment.MiddleLeft;
			List = new ListBox();
			List.Dock = DockStyle.Fill;
			List.IntegralHeight = false;
			List.BorderStyle = BorderStyle.None;
			List.AllowDrop = true;
			Controls.Add(List);
			Controls.Add(lblTitle);
			SetColor(color);
			ResetLabel();
		}

		internal void SetColor(Color color)
		{
			lblTitle.BackColor = color.IsEmpty ? SystemColors.ControlDark : color;
			// Dark colours get white text so the title stays readable.
			lblTitle.ForeColor = lblTitle.BackColor.GetBrightness() < 0.5f ? Color.White : Color.Black;
		}

		internal void ResetLabel()
		{
			lblTitle.Text = title + " (" + List.Items.Count.ToString() + ")";
		}

		internal bool IsCollapsed
		{
			get { return !List.Visible; }
			set
			{
				List.Visible = !value;
			}
		}

		internal int TitleHeight
		{
			get { return lblTitle.Height; }
		}

		internal Label TitleLabel
		{
			get { return lblTitle; }
		}
	}

	/// <summary>
	/// The dispatch board's column of unassigned work orders, one section per priority. A work
	/// order is dragged from here onto a technician's column of the board, or onto another
	/// section to change its priority; its menu goes to the work order, shows it or deletes it.
	/// </summary>
	public class UnassignedColumn : UserControl
	{
		public delegate void ResetPriorityEventHandler(WorkOrderEventArgs woea);
		public delegate void DeleteWorkOrderEventHandler(WorkOrderEventArgs woea);
		public delegate void WorkOrderPropsEventHandler(WorkOrderEventArgs woea);
		public delegate void GoToWorkOrderEventHandler(WorkOrderEventArgs woea);

		public event ResetPriorityEventHandler OnResetPriority;
		public event DeleteWorkOrderEventHandler OnDeleteWorkOrder;
		public event WorkOrderPropsEventHandler OnShowWorkOrderProps;
		public event GoToWorkOrderEventHandler OnGoToWorkOrder;
		public event EventHandler BeginUnassignedUpdateAction;
		public event EventHandler EndUnassignedUpdateAction;

		private readonly List<UnassignedList> sections = new List<UnassignedList>();
		private readonly ContextMenuStrip menu = new ContextMenuStrip();
		private DispatchPriority dispatchPriority;
		private bool isEditable;
		private Point mouseDownPoint = Point.Empty;
		private ListBox mouseDownList;
		private ListBox activeList;

		private sealed class Item
		{
			public WorkOrder Order;
			public override string ToString()
			{
				return Order.OrderNumber + " " + Order.ClientName + (string.IsNullOrEmpty(Order.Type) ? string.Empty : " - " + Order.Type);
			}
		}

		public UnassignedColumn()
		{
			AutoScroll = true;
			menu.Items.Add("&Go to Work Order", null, (s, e) => RaiseForSelected(OnGoToWorkOrder));
			menu.Items.Add("&Properties", null, (s, e) => RaiseForSelected(OnShowWorkOrderProps));
			menu.Items.Add(new ToolStripSeparator());
			menu.Items.Add("&Delete Work Order", null, (s, e) => RaiseForSelected(OnDeleteWorkOrder));
		}

		internal void SetDispatchPriorityReference(ref DispatchPriority priority)
		{
			dispatchPriority = priority;
			dispatchPriority.SetSections(sections);
		}

		/// <summary>
		/// Removes the sections, ready for up to count priorities in the given height.
		/// </summary>
		internal void ResetSections(int height, int count)
		{
			foreach (UnassignedList section in sections)
			{
				Controls.Remove(section);
				section.Dispose();
			}
			sections.Clear();
			Height = Math.Max(Height, Math.Min(height, count * 60));
			dispatchPriority?.SetSections(sections);
		}

		internal void AddSection(string title, Color color)
		{
			UnassignedList section = new UnassignedList(sections.Count + 1, title, color);
			section.List.MouseDown += List_MouseDown;
			section.List.MouseMove += List_MouseMove;
			section.List.MouseUp += (s, e) => ResetMouseDown();
			section.List.DoubleClick += (s, e) => RaiseForSelected(OnGoToWorkOrder);
			section.List.DragEnter += List_DragEnter;
			section.List.DragDrop += List_DragDrop;
			section.TitleLabel.DoubleClick += (s, e) => { section.IsCollapsed = !section.IsCollapsed; LayoutSections(); };
			sections.Add(section);
			Controls.Add(section);
			LayoutSections();
			dispatchPriority?.SetSections(sections);
		}

		private void LayoutSections()
		{
			if (sections.Count == 0)
			{
				return;
			}
			int open = 0;
			foreach (UnassignedList section in sections)
			{
				if (!section.IsCollapsed)
				{
					open++;
				}
			}
			int fixedHeight = 0;
			foreach (UnassignedList section in sections)
			{
				fixedHeight += section.TitleHeight;
			}
			int listHeight = open == 0 ? 0 : Math.Max(40, (ClientSize.Height - fixedHeight) / open);
			int top = 0;
			foreach (UnassignedList section in sections)
			{
				section.SetBounds(0, top, ClientSize.Width, section.TitleHeight + (section.IsCollapsed ? 0 : listHeight));
				top = section.Bottom;
			}
		}

		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);
			LayoutSections();
		}

		/// <summary>
		/// The collapsed sections, as "1,0,..." (1 collapsed), kept with the board's screen state.
		/// </summary>
		internal string GetListData()
		{
			List<string> states = new List<string>();
			foreach (UnassignedList section in sections)
			{
				states.Add(section.IsCollapsed ? "1" : "0");
			}
			return string.Join(",", states);
		}

		internal void SetListData(string data)
		{
			string[] states = (data ?? string.Empty).Split(',');
			for (int i = 0; i < states.Length && i < sections.Count; i++)
			{
				sections[i].IsCollapsed = states[i].Trim() == "1";
			}
			LayoutSections();
		}

		internal void ResetLabels()
		{
			foreach (UnassignedList section in sections)
			{
				section.ResetLabel();
			}
		}

		/// <summary>
		/// Lists the unassigned work orders under their priority; a priority without a section
		/// goes to the last one.
		/// </summary>
		internal void PopulateLists(List<WorkOrder> unassigned, bool editable)
		{
			isEditable = editable;
			foreach (UnassignedList section in sections)
			{
				section.List.BeginUpdate();
				section.List.Items.Clear();
			}
			if (sections.Count > 0)
			{
				foreach (WorkOrder order in unassigned)
				{
					int index = Math.Max(1, Math.Min(order.Priority, sections.Count)) - 1;
					sections[index].List.Items.Add(new Item { Order = order });
				}
			}
			foreach (UnassignedList section in sections)
			{
				section.List.EndUpdate();
			}
			menu.Items[3].Enabled = editable;
			ResetLabels();
		}

		internal void ResetMouseDown()
		{
			mouseDownPoint = Point.Empty;
			mouseDownList = null;
		}

		internal void UpdateColors(Dictionary<int, Color> colors)
		{
			foreach (UnassignedList section in sections)
			{
				Color color;
				if (colors.TryGetValue(section.Priority, out color))
				{
					section.SetColor(color);
				}
			}
		}

		private void List_MouseDown(object sender, MouseEventArgs e)
		{
			ListBox list = (ListBox)sender;
			activeList = list;
			int index = list.IndexFromPoint(e.Location);
			if (index < 0)
			{
				ResetMouseDown();
				return;
			}
			list.SelectedIndex = index;
			if (e.Button == MouseButtons.Right)
			{
				menu.Show(list, e.Location);
				return;
			}
			mouseDownPoint = e.Location;
			mouseDownList = list;
		}

		/// <summary>
		/// Dragging a work order carries its board ID after the last tab, as the board's drop
		/// reads it.
		/// </summary>
		private void List_MouseMove(object sender, MouseEventArgs e)
		{
			if (!isEditable || mouseDownList == null || e.Button != MouseButtons.Left)
			{
				return;
			}
			Size drag = SystemInformation.DragSize;
			if (Math.Abs(e.X - mouseDownPoint.X) < drag.Width && Math.Abs(e.Y - mouseDownPoint.Y) < drag.Height)
			{
				return;
			}
			Item item = mouseDownList.SelectedItem as Item;
			ResetMouseDown();
			if (item != null)
			{
				DoDragDrop(item.ToString() + "\t" + item.Order.ID, DragDropEffects.Move);
			}
		}

		private void List_DragEnter(object sender, DragEventArgs e)
		{
			e.Effect = isEditable && e.Data.GetDataPresent(DataFormats.StringFormat) ? DragDropEffects.Move : DragDropEffects.None;
		}

		/// <summary>
		/// Dropped on another section, the work order takes that section's priority.
		/// </summary>
		private void List_DragDrop(object sender, DragEventArgs e)
		{
			string text = e.Data.GetData(DataFormats.Text) as string;
			if (string.IsNullOrEmpty(text))
			{
				return;
			}
			string id = text.Substring(text.LastIndexOf("\t") + 1);
			int priority = sections.FindIndex(s => s.List == sender) + 1;
			if (dispatchPriority != null)
			{
				// The level is the section under the pointer: the first whose top lies below it.
				int level;
				dispatchPriority.CalcLevel(PointToClient(new Point(e.X, e.Y)).Y);
				if (int.TryParse(dispatchPriority.Level, out level) && level >= 1 && level <= sections.Count)
				{
					priority = level;
				}
			}
			foreach (UnassignedList section in sections)
			{
				foreach (Item item in section.List.Items)
				{
					if (item.Order.ID == id)
					{
						if (section.Priority == priority)
						{
							return;
						}
						BeginUnassignedUpdateAction?.Invoke(this, EventArgs.Empty);
						OnResetPriority?.Invoke(new WorkOrderEventArgs(id, priority.ToString()));
						section.List.Items.Remove(item);
						sections[priority - 1].List.Items.Add(item);
						ResetLabels();
						EndUnassignedUpdateAction?.Invoke(this, EventArgs.Empty);
						return;
					}
				}
			}
		}

		/// <summary>
		/// Raises the menu or double-click event for the work order selected in the section last
		/// clicked.
		/// </summary>
		private void RaiseForSelected(Delegate handler)
		{
			UnassignedList section = sections.Find(s => s.List == activeList);
			Item item = section?.List.SelectedItem as Item;
			if (item != null)
			{
				handler?.DynamicInvoke(new WorkOrderEventArgs(item.Order.ID, section.Priority.ToString()));
			}
		}
	}
}
