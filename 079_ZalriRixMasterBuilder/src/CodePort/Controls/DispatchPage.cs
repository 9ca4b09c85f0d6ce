/*
 * Draws a scrollable schedule grid by hand in OnPaint and turns mouse input and drops into
 * schedule changes. The hosting board feeds it technicians, work orders, time off, preferences and
 * priority colours through the internal setters. Columns recomputes the layout from those on every
 * paint and hit test, so no position is cached. Every write goes through RunUpdate, which brackets
 * the database work with BeginUpdateAction and EndUpdateAction and notifies the refresh monitor.
 * Column collapse state is a set of technician numbers that round-trips through the screen-state
 * text.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;
using NorveTor.SQL;
using ZalriRix.DataAccess;
using ZalriRix.DateUtilities;
using ZalriRix.Messaging;
using ZalriRix.RefreshManager;
using ZalriRix.StringUtilities;
using EmailData = ZalriRix.MasterBuilder.Forms.Payroll.EmailData;

namespace ZalriRix.MasterBuilder.CodePort.Controls
{
	/// <summary>
	/// The dispatch board's page: a column per technician (per day in the five-day view) and a row
	/// per hour, with the scheduled work orders (srvsch lines) and the technicians' time off as
	/// blocks. Unassigned work orders dropped on it are scheduled for the technician and time under
	/// the pointer; blocks are moved by dragging, unassigned and opened from their menu. Each change
	/// is written to srvsch, published to the other boards and followed by RefreshAll, which
	/// reloads the board.
	/// </summary>
	public class DispatchPage : UserControl
	{
		public delegate void RefreshAllEventHandler();

		public event RefreshAllEventHandler RefreshAll;
		public event EventHandler BeginUpdateAction;
		public event EventHandler EndUpdateAction;

		/// <summary>MscTbl keys of the page's settings (display fields) and of the dispatch emails.</summary>
		internal const string DisplayFieldsKey = "M11M3DspFld";
		internal const string ShowTypeKey = "M11M3ShwTyp";
		internal const string EmailSettingsKey = "M11M3EmlSet";
		internal const string EmailFieldsKey = "M11M3EmlFld";

		private const int HeaderHeight = 36;
		private const int TimeWidth = 60;
		private const int ColumnWidth = 150;
		private const int CollapsedWidth = 22;

		/// <summary>
		/// Checked only by DeleteUnassigned; the host sets it.
		/// </summary>
		internal bool _hasDeleteRights;

		private List<DispatchTech> technicians = new List<DispatchTech>();
		private List<WorkOrder> assigned = new List<WorkOrder>();
		private List<WorkOrder> unassigned = new List<WorkOrder>();
		private List<WorkOrder> timeOff = new List<WorkOrder>();
		/// <summary>
		/// Technician numbers whose columns are drawn narrow; layout, painting and the screen-state
		/// text all read it.
		/// </summary>
		private readonly HashSet<string> collapsed = new HashSet<string>();
		/// <summary>
		/// Given the assigned orders and the time off together whenever either changes, and asked
		/// about each order while painting.
		/// </summary>
		private readonly OverbookedWorkOrders overbooked = new OverbookedWorkOrders();
		private Dictionary<int, Color> priorityColors = new Dictionary<int, Color>();
		private DispatchPriority dispatchPriority;
		private readonly ZalriRix.Refresh.RefreshManager.DispatchBoardRefreshMonitor monitor = new ZalriRix.Refresh.RefreshManager.DispatchBoardRefreshMonitor();
		private readonly ProgressBar progress = new ProgressBar();
		private readonly ContextMenuStrip menu = new ContextMenuStrip();
		private readonly ToolStripItem menuUnassign;

		private bool isFiveDayView;
		private bool isEditable;
		private bool showTransparent = true;
		private bool emailWarning;
		private int hourHeight = 60;
		/// <summary>
		/// Kept in MBDate's text form; BoardDate falls back to today's date for text MbIsDate
		/// rejects.
		/// </summary>
		private string boardDate = MBDate.CurDte();
		private string displayFields = string.Empty;
		/// <summary>
		/// Outline of the pending drop or move in page coordinates; Rectangle.Empty means no
		/// outline is drawn.
		/// </summary>
		private Rectangle dragTarget = Rectangle.Empty;
		/// <summary>
		/// pressedOrder, pressedPoint and isMoving track one left-button press from OnMouseDown to
		/// OnMouseUp.
		/// </summary>
		private WorkOrder pressedOrder;
		private WorkOrder menuOrder;
		private Point pressedPoint;
		private bool isMoving;

		public DispatchPage()
		{
			DoubleBuffered = true;
			AutoScroll = true;
			ResizeRedraw = true;
			progress.Visible = false;
			progress.Height = 18;
			Controls.Add(progress);
			// The menu items act on menuOrder, which OnMouseDown sets just before showing the
			// menu.
			menu.Items.Add("&Go to Work Order", null, (s, e) => GoToWorkOrder(menuOrder));
			menu.Items.Add("&Properties", null, (s, e) => ShowProperties(menuOrder));
			// Kept so SetMode can disable Unassign on a read-only board.
			menuUnassign = menu.Items.Add("&Unassign", null, (s, e) => Unassign(menuOrder));
		}

		#region Properties

		public bool ShowTransparent
		{
			get { return showTransparent; }
			set { showTransparent = value; Invalidate(); }
		}

		public bool ShowOverbookingWarnings { get; set; } = true;

		/// <summary>Minutes a dropped work order is scheduled for.</summary>
		public int DefaultDuration { get; set; } = 30;

		public bool IncludeQuote { get; set; }
		public bool IncludeRoute { get; set; }
		public bool IsLoadingOK { get; set; }

		/// <summary>Shows the invoice type on the work orders (Preferences).</summary>
		public bool ShowType { get; private set; }

		public string BoardDate
		{
			get { return boardDate; }
			set
			{
				boardDate = MBDate.MbIsDate(value) ? value : MBDate.CurDte();
				Invalidate();
			}
		}

		#endregion

		#region Set up

		internal void SetDispatchPriorityReference(ref DispatchPriority priority)
		{
			dispatchPriority = priority;
		}

		internal void SetTechnicianList(List<DispatchTech> techList, bool doRefresh)
		{
			// A null list becomes an empty one, so the layout code never has to check for null.
			technicians = techList ?? new List<DispatchTech>();
			UpdateScrollSize();
			if (doRefresh)
			{
				FireTotalRefresh();
			}
			Invalidate();
		}

		internal void SetMode(bool editable)
		{
			isEditable = editable;
			menuUnassign.Enabled = editable;
		}

		/// <summary>
		/// Reads the page's preferences: the fields shown on each work order and whether the type
		/// is shown.
		/// </summary>
		internal void SetPreferences()
		{
			using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
			{
				displayFields = ReadSetting(connection, DisplayFieldsKey + GlobalConstants.CurUsr);
				bool showType;
				// Only text that parses as true turns the type on; an empty or missing setting
				// leaves it off.
				ShowType = bool.TryParse(ReadSetting(connection, ShowTypeKey + GlobalConstants.CurUsr).Trim(), out showType) && showType;
			}
			if (displayFields.Length == 0)
			{
				// Used when the user has saved no fields; the trailing comma disappears in
				// BlockText's split.
				displayFields = "Order Number,Client Name,Description,";
			}
			Invalidate();
		}

		internal static string ReadSetting(Connection connection, string key)
		{
			// Str_Pad_Wrd pads the key to 150 and it is upper-cased before lookup; SaveSetting
			// builds its key the same way so both reach the same MscTbl row.
			return MiddleMan.GetField(connection, "MscTbl", "DtaLin", MBString.Str_Pad_Wrd(key, 150, false).ToUpper(), "dtanme");
		}

		internal static void SaveSetting(Transaction transaction, string key, string value)
		{
			MiddleMan.IsUpdatedRecord(transaction, "MscTbl", "dtalin", value, MBString.Str_Pad_Wrd(key, 150, false).ToUpper(), "dtanme");
		}

		/// <summary>
		/// Notes whether the user's email settings can send the dispatches; the page shows a
		/// warning when they cannot.
		/// </summary>
		internal void SetEmailWarning(Connection connection)
		{
			ReportManager.EmailHandler.EmailMethod method = ReportManager.EmailHandler.GetUsersEmailMethod(connection, GlobalConstants.CurUsr, ReportManager.EmailHandler.EmailSource.Dispatch);
			// The warning is set for any result other than OK; OnPaint then shows it in the corner
			// above the time column.
			emailWarning = ReportManager.EmailHandler.IsValidEmailMethod(connection, GlobalConstants.CurUsr, method) != ReportManager.EmailHandler.IsValidResult.OK;
			Invalidate();
		}

		internal void PopulatePriorityColors(Connection connection)
		{
			priorityColors = new Dictionary<int, Color>();
			foreach (string row in connection.ReadData("Select recnum,color_ from priort order by recnum").GetFieldData())
			{
				string[] fields = MBString.ConvertToStringArray(row);
				// The record number becomes the key OnPaint looks up with order.Priority; a colour
				// that fails to parse is stored as Color.Empty, which OnPaint treats as no colour.
				priorityColors[(int)MBString.Str_Num_Val(fields[1])] = ParseColor(fields[2]);
			}
			Invalidate();
		}

		internal Dictionary<int, Color> GetPriorityColors()
		{
			return priorityColors;
		}

		/// <summary>Colours are kept as "a|r|g|b".</summary>
		private static Color ParseColor(string value)
		{
			string[] parts = (value ?? string.Empty).Split('|');
			int a, r, g, b;
			if (parts.Length == 4 && int.TryParse(parts[0], out a) && int.TryParse(parts[1], out r) && int.TryParse(parts[2], out g) && int.TryParse(parts[3], out b))
			{
				// Example: "255|0|128|0" gives an opaque green; three parts or a non-number give
				// Color.Empty.
				return Color.FromArgb(a, r, g, b);
			}
			return Color.Empty;
		}

		/// <summary>
		/// The collapsed technician columns, as the "Expanders=" field of the board's screen state.
		/// </summary>
		internal string GetExpanderValues()
		{
			// Example: collapsed columns V3 and V7 give "Expanders=V3,V7|", the form
			// SetExpanderValues reads back.
			return "Expanders=" + string.Join(",", collapsed) + "|";
		}

		internal void SetExpanderValues(ref string screenState)
		{
			const string token = "Expanders=";
			collapsed.Clear();
			// Only text that starts with the token is read; otherwise every column ends up
			// expanded.
			if (screenState != null && screenState.StartsWith(token, StringComparison.OrdinalIgnoreCase))
			{
				// Str_Nxt_Stx takes screenState by ref and returns the text up to "|"; cutting the
				// token off the front leaves the comma list.
				string value = MBString.Str_Nxt_Stx(ref screenState, "|").Substring(token.Length);
				foreach (string tech in value.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
				{
					collapsed.Add(tech);
				}
			}
			// Collapsing a column changes the page width.
			UpdateScrollSize();
		}

		internal void InitSingleDayView()
		{
			isFiveDayView = false;
			UpdateScrollSize();
			Invalidate();
		}

		internal void InitFiveDayView()
		{
			isFiveDayView = true;
			UpdateScrollSize();
			Invalidate();
		}

		/// <summary>
		/// The zoom bar's value: 0 is full size, each step makes the hours smaller.
		/// </summary>
		internal void Zoom(int value)
		{
			// Example: 0 gives 60 pixels an hour, 3 gives 36, and 6 or more stop at 16.
			hourHeight = Math.Max(16, 60 - value * 8);
			UpdateScrollSize();
			Invalidate();
		}

		/// <summary>
		/// Shown, the page scrolls to the start of the working day.
		/// </summary>
		internal void BoardShown()
		{
			// At 60 pixels an hour the view starts at y 420, which puts the 7 o'clock line
			// HeaderHeight pixels below the top.
			AutoScrollPosition = new Point(0, 7 * hourHeight);
			Invalidate();
		}

		internal void FireTotalRefresh()
		{
			RefreshAll?.Invoke();
		}

		#endregion

		#region Work orders

		internal void SetWorkOrders(List<WorkOrder> workOrders)
		{
			assigned = workOrders ?? new List<WorkOrder>();
			// Both lists are passed on each change so the overbooking check always sees the
			// current pair.
			overbooked.SetWorkOrders(assigned, timeOff);
			Invalidate();
		}

		internal void SetTimeOff(List<WorkOrder> timesOff)
		{
			timeOff = timesOff ?? new List<WorkOrder>();
			overbooked.SetWorkOrders(assigned, timeOff);
			Invalidate();
		}

		internal void SetUnassignedWorkOrders(List<WorkOrder> workOrders)
		{
			// Unassigned orders are not drawn here; this list is only searched by ID for drop,
			// delete and properties.
			unassigned = workOrders ?? new List<WorkOrder>();
		}

		internal List<WorkOrder> GetUnassigned()
		{
			return unassigned;
		}

		internal string GetTechnicianName(string technician)
		{
			DispatchTech tech = technicians.FirstOrDefault(t => t.Number == technician);
			return tech == null ? string.Empty : tech.Name;
		}

		internal void StartLoadingUnassigned(int count)
		{
			progress.Minimum = 0;
			// Maximum is at least 1 so a zero count still gives a valid range, and the bar then
			// stays hidden.
			progress.Maximum = Math.Max(1, count);
			progress.Value = 0;
			// Width is capped at 300, and the bar is centred just under the header.
			progress.Width = Math.Min(300, ClientSize.Width - 20);
			progress.Location = new Point((ClientSize.Width - progress.Width) / 2, HeaderHeight + 8);
			progress.Visible = count > 0;
			progress.BringToFront();
		}

		/// <summary>
		/// Advances the load progress; false would stop the load, which nothing here asks for.
		/// </summary>
		internal bool UpdateProgress(int index)
		{
			if (progress.Visible)
			{
				progress.Value = Math.Min(progress.Maximum, index);
				// DoEvents lets the bar repaint while the load runs on the UI thread, which also
				// lets other queued input run in between.
				Application.DoEvents();
			}
			return true;
		}

		internal void TurnOffProgress()
		{
			progress.Visible = false;
		}

		#endregion

		#region Layout

		private int DayCount
		{
			get { return isFiveDayView ? 5 : 1; }
		}

		private string DayDate(int day)
		{
			// Day 0 is the board date itself; later days are offset by MBDate.AddDays.
			return day == 0 ? boardDate : MBDate.AddDays(boardDate, day);
		}

		private int TechWidth(DispatchTech tech)
		{
			return collapsed.Contains(tech.Number) ? CollapsedWidth : ColumnWidth;
		}

		/// <summary>
		/// The columns, left to right: for each day, each technician in column order.
		/// </summary>
		private IEnumerable<Tuple<int, DispatchTech, Rectangle>> Columns()
		{
			int x = TimeWidth;
			// Every column is full height: the header plus 24 hours.
			int height = HeaderHeight + 24 * hourHeight;
			for (int day = 0; day < DayCount; day++)
			{
				// Technicians are ordered by Column and repeated for each day. Example with widths
				// 150, 22 (collapsed) and 150: x = 60, 210 and 232, and the next day starts at
				// 382.
				foreach (DispatchTech tech in technicians.OrderBy(t => t.Column))
				{
					int width = TechWidth(tech);
					yield return Tuple.Create(day, tech, new Rectangle(x, 0, width, height));
					x += width;
				}
			}
		}

		private void UpdateScrollSize()
		{
			// Must match the widths Columns walks; the three widths above over five days give 60 +
			// 5 × 322 = 1670.
			int width = TimeWidth + DayCount * technicians.Sum(t => TechWidth(t));
			AutoScrollMinSize = new Size(width, HeaderHeight + 24 * hourHeight);
		}

		private Rectangle BlockRectangle(WorkOrder order)
		{
			foreach (var column in Columns())
			{
				// An order shows only if its technician is listed and its date is a shown day;
				// otherwise it gets Rectangle.Empty and is neither drawn nor hit.
				if (column.Item2.Number == order.Technician && SameDate(DayDate(column.Item1), order.Date))
				{
					// Time and Duration are in hours. At 60 pixels an hour, 9.5 and 1.25 give top
					// 36 + 570 = 606 and height 75. The height is at least 14, so short jobs can
					// still be clicked.
					int top = HeaderHeight + (int)(order.Time * hourHeight);
					int height = Math.Max(14, (int)(order.Duration * hourHeight));
					return new Rectangle(column.Item3.X + 2, top, column.Item3.Width - 4, height);
				}
			}
			return Rectangle.Empty;
		}

		private static bool SameDate(string first, string second)
		{
			// Dates are compared as numbers so two spellings of the same day match; text that
			// MbIsDate rejects never matches.
			return MBDate.MbIsDate(first) && MBDate.MbIsDate(second) && MBDate.Date2Num(first) == MBDate.Date2Num(second);
		}

		/// <summary>
		/// The technician, date and time (hours, to the quarter hour) under a point of the page.
		/// </summary>
		private bool HitTest(Point pagePoint, out DispatchTech tech, out string date, out decimal time)
		{
			tech = null;
			date = string.Empty;
			time = 0;
			// The header band belongs to no time slot.
			if (pagePoint.Y < HeaderHeight)
			{
				return false;
			}
			foreach (var column in Columns())
			{
				if (pagePoint.X >= column.Item3.Left && pagePoint.X < column.Item3.Right)
				{
					tech = column.Item2;
					date = DayDate(column.Item1);
					decimal hours = (decimal)(pagePoint.Y - HeaderHeight) / hourHeight;
					// Snaps down to the quarter hour. Example: y = 36 + 590 at 60 pixels gives
					// 9.833 hours, and floor(39.33) / 4 = 9.75. The result stops at 23.75 so a
					// block still starts before midnight.
					time = Math.Min(23.75m, Math.Floor(hours * 4) / 4);
					return true;
				}
			}
			return false;
		}

		private Point ToPage(Point clientPoint)
		{
			// AutoScrollPosition is negative when scrolled, so subtracting it turns client
			// coordinates into page coordinates.
			return new Point(clientPoint.X - AutoScrollPosition.X, clientPoint.Y - AutoScrollPosition.Y);
		}

		private WorkOrder OrderAt(Point pagePoint)
		{
			// Assigned orders are painted in list order, so the last match is the block drawn on
			// top.
			return assigned.LastOrDefault(o => BlockRectangle(o).Contains(pagePoint));
		}

		#endregion

		#region Painting

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			Graphics g = e.Graphics;
			// Everything below is drawn in page coordinates; the transform applies the scroll
			// offset.
			g.TranslateTransform(AutoScrollPosition.X, AutoScrollPosition.Y);
			int bottom = HeaderHeight + 24 * hourHeight;

			using (Pen gridPen = new Pen(Color.Gainsboro))
			using (Brush textBrush = new SolidBrush(ForeColor))
			{
				for (int hour = 0; hour < 24; hour++)
				{
					int y = HeaderHeight + hour * hourHeight;
					g.DrawLine(gridPen, 0, y, AutoScrollMinSize.Width, y);
					string label = MBDate.GetFormattedStringFromTime(TimeSpan.FromHours(hour));
					g.DrawString(label, Font, textBrush, 2, y + 2);
				}
				foreach (var column in Columns())
				{
					Rectangle r = column.Item3;
					g.DrawLine(Pens.Silver, r.Left, 0, r.Left, bottom);
					Rectangle header = new Rectangle(r.Left, 0, r.Width, HeaderHeight);
					g.FillRectangle(SystemBrushes.Control, header);
					g.DrawRectangle(SystemPens.ControlDark, header);
					if (!collapsed.Contains(column.Item2.Number))
					{
						string title = column.Item2.Name + (isFiveDayView ? Environment.NewLine + DayDate(column.Item1) : string.Empty);
						g.DrawString(title, Font, textBrush, header, new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center, Trimming = StringTrimming.EllipsisCharacter });
					}
				}
				g.FillRectangle(SystemBrushes.Control, 0, 0, TimeWidth, HeaderHeight);
				if (emailWarning)
				{
					g.DrawString("Email settings are not valid", Font, Brushes.Firebrick, new RectangleF(0, 0, TimeWidth, HeaderHeight));
				}

				// Time off is drawn before the work orders, so orders scheduled over it stay
				// visible.
				foreach (WorkOrder order in timeOff)
				{
					Rectangle r = BlockRectangle(order);
					if (!r.IsEmpty)
					{
						using (HatchBrush hatch = new HatchBrush(HatchStyle.BackwardDiagonal, Color.DarkGray, Color.LightGray))
						{
							g.FillRectangle(hatch, r);
						}
						g.DrawRectangle(Pens.Gray, r);
						g.DrawString(order.Reason, Font, textBrush, r);
					}
				}

				foreach (WorkOrder order in assigned)
				{
					Rectangle r = BlockRectangle(order);
					if (r.IsEmpty)
					{
						continue;
					}
					Color color;
					// Fill colour comes from the priority's colour, else the type's colour, else
					// PeachPuff; an empty priority colour counts as missing.
					if (!priorityColors.TryGetValue(order.Priority, out color) || color.IsEmpty)
					{
						color = order.TypeColor.IsEmpty ? Color.PeachPuff : order.TypeColor;
					}
					if (showTransparent)
					{
						// Alpha 170 of 255 lets the time-off hatching show through an order lying
						// over it.
						color = Color.FromArgb(170, color);
					}
					using (Brush fill = new SolidBrush(color))
					{
						g.FillRectangle(fill, r);
					}
					bool isOverbooked = ShowOverbookingWarnings && overbooked.IsWorkOrderOverbooked(order);
					// An overbooked order gets a 2-pixel red border in place of its area colour.
					using (Pen border = new Pen(isOverbooked ? Color.Red : (order.AreaColor.IsEmpty ? Color.DimGray : order.AreaColor), isOverbooked ? 2 : 1))
					{
						g.DrawRectangle(border, r);
					}
					// Collapsed columns are too narrow for text, so only the block is drawn there.
					if (!collapsed.Contains(order.Technician))
					{
						g.DrawString(BlockText(order), Font, Brushes.Black, new RectangleF(r.X + 2, r.Y + 1, r.Width - 4, r.Height - 2));
					}
				}
			}

			if (!dragTarget.IsEmpty)
			{
				using (Pen pen = new Pen(Color.RoyalBlue, 2) { DashStyle = DashStyle.Dash })
				{
					g.DrawRectangle(pen, dragTarget);
				}
			}
		}

		/// <summary>
		/// The chosen fields of a work order, one a line.
		/// </summary>
		private string BlockText(WorkOrder order)
		{
			List<string> lines = new List<string>();
			foreach (string field in displayFields.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
			{
				string value = FieldValue(order, field.Trim());
				if (!string.IsNullOrEmpty(value))
				{
					lines.Add(value);
				}
			}
			// The type is added once after the chosen fields, unless the field list already names
			// it.
			if (ShowType && !string.IsNullOrEmpty(order.Type) && !displayFields.Contains("Type"))
			{
				lines.Add(order.Type);
			}
			return string.Join(Environment.NewLine, lines);
		}

		/// <summary>
		/// The value of a field named as the field lists (DispatchFields) name them.
		/// </summary>
		internal static string FieldValue(WorkOrder order, string field)
		{
			switch (field)
			{
				case "Order Number": return order.OrderNumber;
				case "Client Name": return order.ClientName;
				case "Description": return order.Description;
				case "Client Location": return order.Location;
				case "Client Address 1": return order.Address;
				case "Client Address 2": return order.Address2;
				case "Client City": return order.City;
				case "Client Zip Code": return order.ZipCode;
				case "Client Phone": return order.Phone;
				case "Contact": return order.Contact;
				case "Customer PO": return order.CustomerPO;
				case "Location Notes": return order.LocationNotes;
				case "Service Area": return order.ServiceAreaName;
				case "Start Time": return TimeText(order.Time);
				case "Duration": return order.Duration.ToString("0.00") + " hr";
				case "Type": return order.Type;
				case "Work Order Priority": return order.PriorityName;
				case "Work Order Notes": return order.Note;
				case "Scheduled Date": return order.Date;
				// Unknown names give an empty string, which BlockText, ShowProperties and the
				// emails all leave out.
				default: return string.Empty;
			}
		}

		private static string TimeText(decimal hours)
		{
			// Hours are rounded to whole minutes before formatting: 9.75 becomes 585 minutes.
			return MBDate.GetFormattedStringFromTime(TimeSpan.FromMinutes((double)Math.Round(hours * 60)));
		}

		#endregion

		#region Mouse

		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			Focus();
			Point page = ToPage(e.Location);
			WorkOrder order = OrderAt(page);
			// A right-click on a block opens its menu and starts no drag; a right-click on empty
			// space does nothing.
			if (e.Button == MouseButtons.Right && order != null)
			{
				menuOrder = order;
				menu.Show(this, e.Location);
				return;
			}
			// Only a left press on a block arms a move.
			pressedOrder = e.Button == MouseButtons.Left ? order : null;
			pressedPoint = e.Location;
			isMoving = false;
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);
			if (pressedOrder == null || !isEditable || e.Button != MouseButtons.Left)
			{
				return;
			}
			Size drag = SystemInformation.DragSize;
			// Movement within the system drag size counts as a click, so a small wobble does not
			// reschedule the order.
			if (!isMoving && Math.Abs(e.X - pressedPoint.X) < drag.Width && Math.Abs(e.Y - pressedPoint.Y) < drag.Height)
			{
				return;
			}
			isMoving = true;
			DoDragUpdate(e.X, e.Y);
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp(e);
			WorkOrder order = pressedOrder;
			bool moved = isMoving;
			// The state is reset and the outline removed before the move, so nothing stays armed
			// if the move fails.
			pressedOrder = null;
			isMoving = false;
			DoDragLeave();
			// A plain click without a drag changes nothing.
			if (order == null || !moved)
			{
				return;
			}
			DispatchTech tech;
			string date;
			decimal time;
			if (HitTest(ToPage(e.Location), out tech, out date, out time))
			{
				MoveAssigned(order, tech, date, time);
			}
		}

		protected override void OnMouseDoubleClick(MouseEventArgs e)
		{
			base.OnMouseDoubleClick(e);
			Point page = ToPage(e.Location);
			if (page.Y < HeaderHeight)
			{
				// Double-clicking a technician's header collapses or opens the column.
				foreach (var column in Columns())
				{
					if (page.X >= column.Item3.Left && page.X < column.Item3.Right)
					{
						// Remove fails when the column was open, so the same double-click both
						// collapses and reopens it.
						if (!collapsed.Remove(column.Item2.Number))
						{
							collapsed.Add(column.Item2.Number);
						}
						UpdateScrollSize();
						Invalidate();
						return;
					}
				}
				return;
			}
			WorkOrder order = OrderAt(page);
			if (order != null)
			{
				GoToWorkOrder(order);
			}
		}

		/// <summary>
		/// Outlines where a dragged work order would go (client coordinates).
		/// </summary>
		internal void DoDragUpdate(int x, int y)
		{
			DispatchTech tech;
			string date;
			decimal time;
			Rectangle target = Rectangle.Empty;
			if (isEditable && HitTest(ToPage(new Point(x, y)), out tech, out date, out time))
			{
				foreach (var column in Columns())
				{
					// Here date comes from DayDate for this same column, so plain string equality
					// is enough.
					if (column.Item2 == tech && DayDate(column.Item1) == date)
					{
						// Outline height is DefaultDuration in pixels; for example, 30 minutes at
						// 60 pixels an hour gives 30, and the minimum is 14. Moves use the same
						// height whatever the order's own length.
						target = new Rectangle(column.Item3.X + 1, HeaderHeight + (int)(time * hourHeight), column.Item3.Width - 2, Math.Max(14, DefaultDuration * hourHeight / 60));
						break;
					}
				}
			}
			if (target != dragTarget)
			{
				dragTarget = target;
				Invalidate();
			}
		}

		internal void DoDragLeave()
		{
			if (!dragTarget.IsEmpty)
			{
				dragTarget = Rectangle.Empty;
				Invalidate();
			}
		}

		#endregion

		#region Scheduling

		/// <summary>
		/// An unassigned work order dropped on the page is scheduled for the technician, date and
		/// time under the drop point, for the default duration.
		/// </summary>
		internal void UnassignedDropped(string workOrderId, Point clientPoint)
		{
			DoDragLeave();
			WorkOrder order = unassigned.FirstOrDefault(o => o.ID == workOrderId);
			DispatchTech tech;
			string date;
			decimal time;
			// A drop is ignored on a read-only board, for an ID not in the unassigned list, or
			// outside the grid.
			if (!isEditable || order == null || !HitTest(ToPage(clientPoint), out tech, out date, out time))
			{
				return;
			}
			// Finish is capped at midnight: 23.75 plus 30 minutes would be 24.25 and becomes 24.
			decimal finish = Math.Min(24m, time + DefaultDuration / 60m);
			RunUpdate(order, NotificationCause.AssignWorkOrder, transaction =>
			{
				// The new schedule line takes one past the highest linnum of this work order, or 1
				// when it has none.
				int lineNumber = 1;
				using (Command command = transaction.CreateCommand())
				{
					command.SetParameter("recnum", order.Record);
					using (Reader reader = command.ExecuteQuery("SELECT MAX([linnum]) FROM [srvsch] WHERE [recnum] = @recnum"))
					{
						if (reader.Read() && !reader.IsDBNull(0))
						{
							lineNumber = (int)MBString.Str_Num_Val(Convert.ToString(reader.Get(0))) + 1;
						}
					}
				}
				// The schedule line refers to its srvinv parent through that record's _idnum.
				string parentId = MiddleMan.GetField(transaction, "srvinv", "_idnum", order.Record.ToString(), "recnum");
				// A technician number starting with V fills vndnum, and any other fills empnum;
				// the first character is dropped in both cases.
				List<RecordDataInfo> fields = new List<RecordDataInfo>
				{
					new RecordDataInfo("_idref", parentId),
					new RecordDataInfo("recnum", order.Record.ToString()),
					new RecordDataInfo("linnum", lineNumber.ToString()),
					new RecordDataInfo(tech.Number.StartsWith("V") ? "vndnum" : "empnum", tech.Number.Substring(1)),
					new RecordDataInfo("schdte", date),
					new RecordDataInfo("schstr", TimeText(time)),
					new RecordDataInfo("schfin", TimeText(finish)),
					new RecordDataInfo("priort", order.Priority.ToString())
				};
				MiddleMan.AddNewChildRecord(transaction, "srvsch", fields);
			});
		}

		/// <summary>
		/// Moves a scheduled work order to another technician, date or time, keeping its length.
		/// </summary>
		private void MoveAssigned(WorkOrder order, DispatchTech tech, string date, decimal time)
		{
			// Putting a block back where it was writes nothing and does not reload.
			if (order.Technician == tech.Number && SameDate(order.Date, date) && order.Time == time)
			{
				return;
			}
			// The order keeps its own Duration, and the finish is capped at midnight as for drops.
			decimal finish = Math.Min(24m, time + order.Duration);
			bool isVendor = tech.Number.StartsWith("V");
			RunUpdate(order, NotificationCause.UpdateWorkOrder, transaction =>
			{
				// Both technician fields and the times go in one tab-separated update, keyed by
				// work order and line number.
				MiddleMan.IsUpdatedField(transaction, "srvsch", "empnum\tvndnum\tschdte\tschstr\tschfin",
					// The other technician field is emptied: the board reads an empty empnum as a vendor's line.
					(isVendor ? string.Empty : tech.Number.Substring(1)) + "\t" + (isVendor ? tech.Number.Substring(1) : string.Empty) + "\t" + date + "\t" + TimeText(time) + "\t" + TimeText(finish),
					ScheduleKey(order), false);
			});
		}

		private void Unassign(WorkOrder order)
		{
			if (order == null || !isEditable)
			{
				return;
			}
			// Anything but Yes leaves the schedule line in place.
			if (MBMessageBox.mbMsgBox("Do you want to unassign work order " + order.OrderNumber + " from " + GetTechnicianName(order.Technician) + "?", MBMessageBox.mbYesNo) != MBMessageBox.mbYes)
			{
				return;
			}
			// Only the srvsch line is deleted; the work order itself remains, now unassigned.
			RunUpdate(order, NotificationCause.UnassignWorkOrder, transaction => MiddleMan.DeleteRecord(transaction, "srvsch", ScheduleKey(order)));
		}

		private static Dictionary<string, string> ScheduleKey(WorkOrder order)
		{
			// recnum plus linnum picks out one schedule line of a work order.
			return new Dictionary<string, string> { { "recnum", order.Record.ToString() }, { "linnum", order.LineNumber.ToString() } };
		}

		/// <summary>
		/// Writes one change in a transaction, tells the other boards and reloads this one.
		/// </summary>
		private void RunUpdate(WorkOrder order, NotificationCause cause, Action<Transaction> change)
		{
			// The host gets Begin before the change and End after it, even when the change throws.
			BeginUpdateAction?.Invoke(this, EventArgs.Empty);
			try
			{
				using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
				using (Transaction transaction = connection.BeginTransaction())
				{
					// Commit runs only if the change completed, and the other boards are told only
					// after the commit.
					change(transaction);
					transaction.Commit();
				}
				monitor.Update(new RefreshMessage(DatabaseConnection.singleton.Database.Name, order.ID, string.Empty, DispatchBoardRefreshArea.All, cause));
			}
			catch (NorveTor.SQL.Exceptions.SQLException ex)
			{
				// A SQL failure is logged and shown, and the board still reloads; any other
				// exception skips the reload and goes to the caller.
				Sage.Diagnostics.Log.Exception(ex);
				ZalriRix.MasterBuilder.UserMessages.MessageStrings.ShowSQLErrorMessage(ex.Message);
			}
			finally
			{
				EndUpdateAction?.Invoke(this, EventArgs.Empty);
			}
			FireTotalRefresh();
		}

		/// <summary>
		/// Deletes an unassigned work order through 11-2's own delete, with its checks.
		/// </summary>
		internal void DeleteUnassigned(string workOrderId)
		{
			WorkOrder order = unassigned.FirstOrDefault(o => o.ID == workOrderId);
			if (order == null)
			{
				return;
			}
			if (!_hasDeleteRights)
			{
				MBMessageBox.mbMsgBox("Unable to delete. You do not have rights to delete work orders.");
				return;
			}
			// The order is opened in 11-2 first so that 11-2's delete handler, which takes no work
			// order, acts on it.
			GoToWorkOrder(order);
			Forms.Service.Frm11_2.DefInstance.Mnu_DeleteRec_Click(Forms.Service.Frm11_2.DefInstance.Mnu_DeleteRec, EventArgs.Empty);
			// Reloads whether or not the delete went ahead.
			FireTotalRefresh();
		}

		internal void ShowUnassignedProps(string workOrderId)
		{
			ShowProperties(unassigned.FirstOrDefault(o => o.ID == workOrderId));
		}

		private void ShowProperties(WorkOrder order)
		{
			if (order == null)
			{
				return;
			}
			List<string> lines = new List<string>();
			// A fixed field list, unlike the user's chosen fields in BlockText; empty values are
			// left out.
			foreach (string field in new[] { "Order Number", "Client Name", "Description", "Client Location", "Client Address 1", "Client Address 2", "Client City", "Client Phone", "Contact", "Customer PO", "Service Area", "Type", "Work Order Priority", "Scheduled Date", "Work Order Notes" })
			{
				string value = FieldValue(order, field);
				if (!string.IsNullOrEmpty(value))
				{
					lines.Add(field + ": " + value);
				}
			}
			MBMessageBox.mbMsgBox(string.Join(Environment.NewLine, lines), MBMessageBox.mbInformation);
		}

		private static void GoToWorkOrder(WorkOrder order)
		{
			if (order == null)
			{
				return;
			}
			// Shows the 11-2 form first, then moves it to this work order's record.
			UIManagement.FormManager.Frm_Shw_Frm(Forms.Service.Frm11_2.DefInstance, 0);
			Forms.Service.Frm11_2.DefInstance.DisplayWorkOrder(order.Record);
		}

		#endregion

		#region Email

		internal string GetEmailSettings()
		{
			using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
			{
				return ReadSetting(connection, EmailSettingsKey);
			}
		}

		internal string GetEmailFieldList()
		{
			using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
			{
				return ReadSetting(connection, EmailFieldsKey);
			}
		}

		internal void EmailAllTechs()
		{
			EmailTechnicians(false);
		}

		internal void EmailFirstOfTheDay()
		{
			EmailTechnicians(true);
		}

		/// <summary>
		/// Emails each technician their work orders of the board's day (or only the first), with
		/// the fields chosen in Email Setup, and marks the schedule lines sent.
		/// </summary>
		private void EmailTechnicians(bool firstOnly)
		{
			string fields = GetEmailFieldList();
			// Default email fields when Email Setup has none saved.
			if (fields.Length == 0)
			{
				fields = "Client Name,Client Phone,Description,Client Address 1,Client Address 2,Client City,Contact,";
			}
			string subjectStart = GetEmailSettings().Trim();
			if (subjectStart.Length == 0)
			{
				// The subject is this text, a space and the board date.
				subjectStart = "Dispatch";
			}
			List<EmailData> emails = new List<EmailData>();
			Dictionary<EmailData, List<WorkOrder>> sent = new Dictionary<EmailData, List<WorkOrder>>();
			foreach (DispatchTech tech in technicians)
			{
				// Takes only orders on the board's own day, not the other days of a five-day view,
				// earliest first.
				List<WorkOrder> orders = assigned.Where(o => o.Technician == tech.Number && SameDate(o.Date, boardDate)).OrderBy(o => o.Time).ToList();
				if (orders.Count == 0)
				{
					continue;
				}
				if (firstOnly)
				{
					// First of the day keeps only the earliest order, so only that line is marked
					// sent.
					orders = orders.Take(1).ToList();
				}
				List<string> body = new List<string>();
				foreach (WorkOrder order in orders)
				{
					body.Add(TimeText(order.Time) + " - " + order.OrderNumber);
					foreach (string field in fields.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
					{
						string value = FieldValue(order, field.Trim());
						if (!string.IsNullOrEmpty(value))
						{
							body.Add("   " + field.Trim() + ": " + value);
						}
					}
					body.Add(string.Empty);
				}
				EmailData email = new EmailData
				{
					Recipient = tech.Email ?? string.Empty,
					EmployeeName = tech.Name,
					Subject = subjectStart + " " + boardDate,
					Message = string.Join(Environment.NewLine, body)
				};
				emails.Add(email);
				// Remembers which orders each email covers so their lines can be marked after
				// sending.
				sent[email] = orders;
			}
			if (emails.Count == 0)
			{
				MBMessageBox.mbMsgBox("There are no dispatches on " + boardDate + " to email.");
				return;
			}
			using (Forms.Service.Dispatcher dispatcher = new Forms.Service.Dispatcher())
			{
				dispatcher.Show(FindForm());
				// emails is passed by ref, and each EmailData's IsSent is read afterwards.
				dispatcher.SendEmail(ref emails);
			}
			using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
			using (Transaction transaction = connection.BeginTransaction())
			{
				// Only emails whose IsSent is set mark their lines, and all the marks share one
				// transaction.
				foreach (EmailData email in emails.Where(m => m.IsSent))
				{
					foreach (WorkOrder order in sent[email])
					{
						MiddleMan.IsUpdatedField(transaction, "srvsch", "emlsnt", "Y", ScheduleKey(order), false);
					}
				}
				transaction.Commit();
			}
			// Reloads the board after the marks are committed.
			FireTotalRefresh();
		}

		#endregion
	}
}
