/*
 * Draws one scrollable page of shortcut boxes, connector arrows, straight lines and rounded group
 * boxes, and lets the user edit that page while the bottom edit panel is visible. Every paint
 * redraws the whole page from three lists: shortcuts, arrows and groups. The mouse and drag
 * handlers change those lists according to arrowMode, and each change first calls
 * pm.StoreCurrentPage so that Undo can pop the previous state. Entering edit mode through the
 * "Click here" area keeps deep copies of the lists for Cancel. Save writes the lists back through
 * pm and persists them. ConfigureFor120DPI has to run before the first paint or drop, because the
 * grid metrics stay zero and aCalcs stays null until it does.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Linq;
using System.Windows.Forms;
using System.IO;
using System.Runtime.InteropServices;
using ZalriRix.DataAccess;
using ZalriRix.Messaging;
using ZalriRix.StringUtilities;
using ZalriRix.MasterBuilder.DesktopManagement;
using ZalriRix.MasterBuilder.CodePort.Controls.DeskTopUI;
using ZalriRix.MasterBuilder.Forms.Main;
using ZalriRix.MasterBuilder.Layouts;
using ZalriRix.MasterBuilder.Properties;
using ZalriRix.HelpViewer;
using System.Runtime.CompilerServices;
using Microsoft.CSharp.RuntimeBinder;
using System.Reflection;
using ZalriRix.MasterBuilder.AppInit;
using ZalriRix.PathUtilities;
using Sage.Diagnostics;

namespace ZalriRix.MasterBuilder.CodePort.Controls
{
	/// <summary>
	/// All drawing uses page coordinates, which are client coordinates plus the two scroll bar
	/// values; only the link area, scroll bars and outline use raw client coordinates.
	/// </summary>
	public class Desktop : UserControl
	{
		#region API Wrapper
		/// <summary>
		/// Start and End are the two clicks of a manual connection: the first picks the origin
		/// target and the second picks the destination target. Group drags a capture rectangle,
		/// Line draws a straight line locked to one axis, and Delete highlights the item under the
		/// mouse and removes it. Off is plain select-and-move mode.
		/// </summary>
		private enum ArrowMode
		{
			Start,
			End,
			Group,
			Line,
			Off,
			Delete
		}
		#region embedded members
		/// <summary>
		/// Raised at the start of every mouse press, in or out of edit mode, so the host can close
		/// any open menus.
		/// </summary>
		public delegate void HideMenusEventHandler();
		public event HideMenusEventHandler OnHideMenus;
		/// <summary>
		/// Raised with true when edit mode opens and with false from ResetUI, so the host can
		/// shrink or restore the desktop.
		/// </summary>
		public delegate void SetEditModeEventHandler(EditModeEventArgs ema);
		public event SetEditModeEventHandler OnSetEditMode;
		/// <summary>
		/// Raised only on a double click outside edit mode over a shortcut that is not hidden.
		/// </summary>
		public delegate void ShortcutClickedEventHandler(ShortcutClickedEventArgs scea);
		public event ShortcutClickedEventHandler OnShortcutClicked;
		public int TabLeft { get; set; }
		/// <summary>
		/// End colour of the diagonal white-to-colour gradient filled behind every paint; the
		/// constructor picks it from the archive or company default.
		/// </summary>
		public Color DesktopBackgroundColor { get; set; }

		/// <summary>
		/// Filled from the page in GetDesktopObjects, or set to false on a refresh. Cancel hands it
		/// back to pm.SetPage, while Save always passes false.
		/// </summary>
		private bool isSystemMap;
		// true if the page is part of the system defaults and will restore
		// with that display (they can't permanently be edited away)

		#endregion
		#region members
		TabPageManager pm = new TabPageManager();
		/// <summary>
		/// Undo, Clear All, Restore, Cancel and page loads replace this list outright, so any code
		/// that keeps an older reference ends up with a stale copy.
		/// </summary>
		List<ShortCut> shortcuts = new List<ShortCut>();
		/// <summary>
		/// Holds the 24-pixel hotspots on box edges. CreateTargets fills it with outgoing targets,
		/// and ReverseArrowTargets replaces it with incoming targets on every other box.
		/// </summary>
		List<Target> arrowTargets = new List<Target>();
		/// <summary>
		/// Entries with IsConnector set are drawn as one plain segment by DrawConnector; the rest
		/// are routed through GetArrowLineSet as straight, single-bend or double-bend polylines.
		/// </summary>
		List<Arrow> arrows = new List<Arrow>();

		/// <summary>
		/// Deep copies taken when edit mode opens; RestoreOriginals copies them back so Cancel
		/// discards the whole session.
		/// </summary>
		List<ShortCut> origShortcuts = new List<ShortCut>();
		List<Arrow> origArrows = new List<Arrow>();
		/// <summary>
		/// The arrow being built across the two manual clicks. A StartPoint.X of zero or less means
		/// no origin has been picked yet, and MakeConnection resets both points to (-1,-1) after
		/// each attempt.
		/// </summary>
		private Arrow tempArrow = new Arrow();
		/// <summary>
		/// Each entry is the outer rectangle of a group box; CleanUpLineEnds snaps the ends of
		/// drawn lines to these edges.
		/// </summary>
		private List<System.Drawing.Rectangle> groups = new List<System.Drawing.Rectangle>();
		private List<System.Drawing.Rectangle> origGroups = new List<System.Drawing.Rectangle>();
		/// <summary>
		/// Rubber-band rectangle during a capture, rebuilt on every move from mouseDown and
		/// curMouse so its width and height are never negative.
		/// </summary>
		private System.Drawing.Rectangle tempGroup;


		/// <summary>
		/// Last pointer position. The mouse handlers store it in page coordinates, but DragOver
		/// stores the raw client point.
		/// </summary>
		private Point curMouse = new Point(0, 0);
		/// <summary>
		/// Grab offset inside the box being moved. Only GetExternalUpperLeft uses it, so external
		/// boxes keep the grab point under the cursor while other boxes snap to the cell under the
		/// cursor.
		/// </summary>
		private Point mouseOffset = new Point(0, 0);
		/// <summary>
		/// Page coordinates of the last press. Choosing the Group tool sets it to (-1,-1) so no
		/// capture box is drawn until the first press.
		/// </summary>
		private Point mouseDown = new Point(0, 0);
		private Point arrowEnd = new Point(0, 0);
		/// <summary>
		/// Set when the Group tool is chosen and again on each press in Group mode; MouseUp clears
		/// it after CreateGroup runs.
		/// </summary>
		private bool isCapture;
		/// <summary>
		/// Page index found from the tab title. HOME is never assigned here, so page 0 is the one
		/// that shows the company name as its title.
		/// </summary>
		private int displayPage;

		/// <summary>
		/// Set by DragEnter only for accepted data; DragOver and DragDrop do nothing while it is
		/// false.
		/// </summary>
		private bool isDragDrop;
		private bool isFileDrop;
		/// <summary>
		/// Text of the menu item being dragged, with its leading marker character removed; used
		/// only to paint the ghost box during the drag.
		/// </summary>
		private string _dragData = string.Empty;
		/// <summary>
		/// True from a left press on a box in Off mode until the release, while DragShortcut makes
		/// the box follow the cursor.
		/// </summary>
		private bool isDragImage;
		/// <summary>
		/// When set, each new dropped menu shortcut is joined to the previously added one by
		/// DoAutoConnect.
		/// </summary>
		private bool isAutoConnect;
		private ShortCut selectedSC;
		private bool showTargets;
		private ArrowMode arrowMode = ArrowMode.Off;
		private int startTargetParent;
		/// <summary>
		/// Created in ConfigureFor120DPI with the scaled block size; it computes arrow directions,
		/// orientation and end points.
		/// </summary>
		private ArrowCalcs aCalcs;
		private string companyName = string.Empty;
		private string userName = string.Empty;
		private string dataPath = string.Empty;
		/// <summary>
		/// When true, paint stops after the background and title, so no page objects appear.
		/// </summary>
		private bool clearDesktop;
		/// <summary>
		/// Reset to zero at the start of each paint and raised by DrawShortcut to the furthest
		/// top-left box corner; ConfigureScrollBars reads both values after the drawing loop.
		/// </summary>
		private int bottomMost;
		private int rightMost;
		/// <summary>
		/// Drawn in gray after the underlined "Click here"; when empty, the link is neither drawn
		/// nor given a new hit area.
		/// </summary>
		private string editNote = string.Empty;
		private string tabName = string.Empty;

		/// <summary>
		/// All five grid values are zero until ConfigureFor120DPI scales them, and
		/// GetUpperLeftPoint divides by CELLSIZE.
		/// </summary>
		private int HOME;
		private int CELLSIZE;
		private int BLOCKWIDTH;
		private int BLOCKHEIGHT;
		private int ROWHEIGHT;
		/// <summary>
		/// Side of each square arrow target, in pixels, unscaled.
		/// </summary>
		private static int TARGETSIZE = 24;
		/// <summary>
		/// Alpha multiplier placed in the colour matrix, so ghost and hidden boxes draw at 35%
		/// opacity.
		/// </summary>
		public static readonly float SHORTCUT_DRAG_TRANSPARENCY = 0.35f;

		/// <summary>
		/// Hit area of the "Click here" text in unscrolled client coordinates; it is recomputed on
		/// each paint that has an edit note.
		/// </summary>
		private System.Drawing.Rectangle linkZone;
		/// <summary>
		/// An X of -1 on either end means no line is in progress; MouseUp restores the sentinel
		/// after every line attempt.
		/// </summary>
		private System.Drawing.Point lineStart = new System.Drawing.Point(-1, -1);
		private System.Drawing.Point lineEnd = new System.Drawing.Point(-1, -1);
		/// <summary>
		/// Once one axis is locked, the other coordinate of lineEnd is pinned to lineStart, which
		/// keeps drawn lines horizontal or vertical.
		/// </summary>
		private bool isVertLock;
		private bool isHorzLock;
		private bool isPenDown;
		/// <summary>
		/// Index of the group or arrow under the cursor in Delete mode, or -1. MouseMove resets
		/// both on every move and MouseDown deletes whatever they point at.
		/// </summary>
		private int deleteGroup = -1;
		private int deleteArrow = -1;
		/// <summary>
		/// Cursor to show on the page itself; OnMouseEnter and OnMouseLeave swap it in and out when
		/// the pointer crosses the edit panel controls.
		/// </summary>
		private Cursor useCursor = Cursors.Default;
		/// <summary>
		/// The outer and inner rectangles sit 2 pixels outside and inside the group being targeted,
		/// which gives it a double orange outline.
		/// </summary>
		private System.Drawing.Rectangle rectOuter;
		private System.Drawing.Rectangle rectInner;
		private Point myIconPos = new Point(0, 0);
		private string iconText = string.Empty;
		/// <summary>
		/// Dirty flag for the edit session; Save writes the page only when it is true.
		/// </summary>
		private bool changes;
		/// <summary>
		/// Keeps the tooltip from being shown again on every move while the pointer stays over a
		/// box; it is cleared once the pointer is over no box.
		/// </summary>
		private bool tooltipIsOn;
		/// <summary>
		/// Box position before a move started; DropInGrid puts the box back here when the drop spot
		/// overlaps another box.
		/// </summary>
		private Point origLocation = new Point(-1, -1);
		#endregion
		#endregion

		#region constructor

		/// <summary>
		/// Constructor of the Desktop class
		/// </summary>
		public Desktop()
		{
			InitializeComponent();
		    Font = GlobalConstants.FormFont;

		    if(GlobalConstants.IsArchiveCompany)
                DesktopBackgroundColor = GlobalConstants.DefaultArchiveBackgroundColor;
		    else
		        DesktopBackgroundColor = GlobalConstants.DefaultCompanyBackgroundColor;

		}
        /// <summary>
        /// Scales the grid and panel layout by dpiFactor. It must run before painting because the
        /// grid values start at zero. With a factor of 1.25, CELLSIZE becomes 81, BLOCKWIDTH 110,
        /// BLOCKHEIGHT 120 and ROWHEIGHT 15. A second call scales the panel children again.
        /// </summary>
        internal void ConfigureFor120DPI()
        {
            //multiple font-specific sizes
            CELLSIZE = (int)(65 * GlobalConstants.dpiFactor);
            BLOCKWIDTH = (int)(88 * GlobalConstants.dpiFactor);
            BLOCKHEIGHT = (int)(96 * GlobalConstants.dpiFactor);
            ROWHEIGHT = (int)(12 * GlobalConstants.dpiFactor);
            aCalcs = new ArrowCalcs(BLOCKWIDTH, BLOCKHEIGHT);

            //resize anything else dependent on font


            foreach (Control c in pnlEdit.Controls)
            {
                // The tool palette is skipped here because it is sized from the button row at the
                // end of this method.
                if (c.Name != "dTools1")
                {
                    c.Width = (int)(c.Width * GlobalConstants.dpiFactor);
                    c.Height = (int)(c.Height * GlobalConstants.dpiFactor);
                }
            }
            // The two pnlEdit.Height terms cancel, leaving the truncated scaled height: 85 becomes
            // 106 at a factor of 1.25.
            pnlEdit.Height = pnlEdit.Height + (int)(pnlEdit.Height * GlobalConstants.dpiFactor) - pnlEdit.Height;

            //reposition
            lblMessage.Top = lblSelectedTool.Top + lblSelectedTool.Height + 4;

            // The buttons are laid in one row, 4 pixels apart, left to right: Help, Undo, Clear
            // All, Restore, Save, Cancel. Each takes its Top from Help.
            btnHelp.Top = lblMessage.Top+lblMessage.Height+4;

            btnUndo.Top = btnHelp.Top;
            btnUndo.Left = btnHelp.Right + 4;

            btnClearAll.Top = btnHelp.Top;
            btnClearAll.Left = btnUndo.Right + 4;

            btnRestore.Top = btnHelp.Top;
            btnRestore.Left = btnClearAll.Right + 4;

            btnApply.Top = btnHelp.Top;
            btnApply.Left = btnRestore.Right + 4;

            btnCancel.Top = btnHelp.Top;
            btnCancel.Left = btnApply.Right + 4;

            // The message label is stretched to end at Cancel's right edge, so the tool palette
            // sits to the right of both the label and the buttons.
            lblMessage.Width = btnCancel.Right - lblMessage.Left - 1;
            dTools1.Left = lblMessage.Right + 6;
            dTools1.Height = btnApply.Bottom - 1;
            // The palette keeps a 3:2 width-to-height ratio, with its height taken from the bottom
            // of the button row.
            dTools1.Width = (int)(dTools1.Height * 1.5);

        }
        #endregion

        #region events
        /// <summary>
        /// Paint handler for the Desktop
        /// </summary>
        /// <param name="sender">Passed through, control that originated this event</param>
        /// <param name="e">Passed through, arguments</param>
        private void Desktop_Paint(object sender, PaintEventArgs e)
        {
            // Both extents must be zeroed before the shortcut loop, because DrawShortcut only ever
            // raises them.
            bottomMost = 0;
            rightMost = 0;
            using (LinearGradientBrush br = new LinearGradientBrush(this.ClientRectangle,
                Color.White, DesktopBackgroundColor, LinearGradientMode.ForwardDiagonal))
            {
                e.Graphics.FillRectangle(br, this.ClientRectangle);
            }
            // Everything drawn until ResetTransform is in page coordinates, so a box at X 300 with
            // the bar at 100 appears at client X 200.
            e.Graphics.TranslateTransform(-hScrollBar1.Value, -vScrollBar1.Value);
            if(displayPage == HOME)
            {
                lblPageTitle.Text = companyName;
            }
            // Returning here also skips the scroll bar, link and outline steps below.
            if(clearDesktop) return;
            using (System.Drawing.Pen gray = new System.Drawing.Pen(Color.DarkGray))
            {
                using (System.Drawing.Pen orange = new System.Drawing.Pen(Color.Orange))
                {
                    // draw shortcuts and connector arrows
                    foreach (Arrow arrow in arrows)
                    {
                        // Connectors are single straight segments, while routed arrows become
                        // polylines; both get the same pens and the same one-paint delete
                        // highlight.
                        if (arrow.IsConnector)
                        {
                            DrawConnector(e.Graphics, arrow, gray, orange);
                        }
                        else
                        {
                            DrawArrow(e.Graphics, arrow, gray, orange);
                        }
                    }
                    // Draw the arrow to the point the mouse is now, if the
                    // user has clicked to start the arrow
                    //
                    // Draw the line to the next anchor point, if the
                    // user has clicked to start drawing straighline objects
                    if (arrowMode != ArrowMode.Off)
                    {
                        // The capture box is requested whenever capture is on, but
                        // DrawGroupCaptureBox draws nothing until a press has set mouseDown.
                        if (isCapture)
                        {
                            DrawGroupCaptureBox(e.Graphics);
                        }
                        else if (arrowMode == ArrowMode.End)
                        {
                            // Rubber-band preview from the first manual click to the cursor while
                            // the destination target is awaited.
                            e.Graphics.DrawLine(gray, mouseDown, curMouse);
                        }
                    }
                    // With no list there is nothing left to draw, so targets, groups, scroll bars
                    // and outline are skipped for this paint.
                    if (shortcuts == null) return;

                    // draw all the shortcuts
                    if (shortcuts.Count() > 0)
                    {
                        // One database connection serves every icon lookup in this paint; GetImage
                        // can query it for shortcuts that have no image of their own.
                        using (NorveTor.SQL.Connection conn = DatabaseConnection.singleton.Database.CreateConnection())
                        {
                            foreach (ShortCut sc in shortcuts)
                            {
                                // Hidden shortcuts appear only as translucent ghosts, and only in
                                // edit mode; outside edit mode they are not drawn at all.
                                if (sc.IsHidden)
                                {
                                    if(pnlEdit.Visible)
                                       DrawTransparentShortcut(conn, e.Graphics, sc);
                                }
                                else if (sc.IsDrag)
                                {
                                    DragShortcut(conn, e.Graphics, sc);
                                }
                                else
                                {
                                    DrawShortcut(conn, e.Graphics, sc);
                                }
                            }
                        }
                    }
                    // Draw the arrow targets
                    if (showTargets)
                    {
                        // Targets are drawn after the boxes so they sit over the box edges.
                        ShowTargets(e.Graphics);
                    }
                    // Draw the delete group box if the delete tool is active
                    if (deleteGroup > -1)
                    {
                        // The shared orange pen is widened to 2 here; DrawConnector and DrawArrow
                        // set it to 6 before their own highlights.
                        orange.Width = 2;
                        DrawGroupBox(e.Graphics, rectOuter, orange);
                        DrawGroupBox(e.Graphics, rectInner, orange);
                    }
                    foreach (System.Drawing.Rectangle grp in groups)
                    {
                        DrawGroupBox(e.Graphics, grp, gray);
                    }
                    // Preview of a straight line between press and release, already locked to one
                    // axis by MouseMove.
                    if (isPenDown && lineStart.X > -1 && lineEnd.X > -1)
                    {
                        e.Graphics.DrawLine(gray, lineStart, lineEnd);
                    }
                    // Ghost of the menu item being dragged in from outside, drawn at the grid cell
                    // under the cursor.
                    if (isDragDrop)
                    {
                        using (NorveTor.SQL.Connection conn = DatabaseConnection.singleton.Database.CreateConnection())
                        {
                            HighlightCell(conn, e.Graphics);
                        }
                    }
                    // The steps below use client coordinates: the scroll bars, the edit link and
                    // the frame.
                    e.Graphics.ResetTransform();
                    // Must follow the shortcut loop, because it sizes the bars from the extents
                    // gathered during this paint.
                    ConfigureScrollBars();
                    DrawPsuedoLabel(e.Graphics);
                    DrawOutline(e.Graphics);
                }
            }
        }

        /// <summary>
        /// Draws the "Click here" link and the gray note at the bottom left and records the link's
        /// hit area for MouseDown. It draws nothing before Populate has set a note.
        /// </summary>
        private void DrawPsuedoLabel(Graphics g)
        {
            if (string.IsNullOrEmpty(editNote)) return;
            // The text sits 20 scaled pixels above the bottom edge, and higher by the bar height
            // when the horizontal bar shows.
            int y = this.Height - (int)(20 * GlobalConstants.dpiFactor);
            if (hScrollBar1.Visible) y -= hScrollBar1.Height;

            using (SolidBrush br = new SolidBrush(Color.SteelBlue))
            {
                using (Font fbr = new System.Drawing.Font(Font.Name, 8.25F, FontStyle.Underline))
                {
                    g.DrawString("Click here", fbr, br, 8, y);
                    br.Color = Color.Gray;
                    using (Font f = new System.Drawing.Font(Font.Name, 8.25F, FontStyle.Regular))
                    {
                        g.DrawString(editNote + tabName, f, br, (int)(62 * GlobalConstants.dpiFactor), y);
                    }
                }
            }
            // The 58-pixel-wide zone covers only "Click here"; the note text starts at 62 scaled
            // pixels, to its right.
            linkZone = new System.Drawing.Rectangle(4, y, (int)(58 * GlobalConstants.dpiFactor), (int)(14 * GlobalConstants.dpiFactor));
        }

        /// <summary>
        /// Shows each bar when the furthest box corner plus one block passes the control edge. For
        /// example, rightMost 600, BLOCKWIDTH 88 and width 555 give 688 &gt; 555, so the bar shows
        /// with Maximum 600 + 176 − 555 = 221.
        /// </summary>
        private void ConfigureScrollBars()
        {
            hScrollBar1.Visible = rightMost + BLOCKWIDTH > this.Width ? true : false;
            if (hScrollBar1.Visible)
                hScrollBar1.Maximum = rightMost + (BLOCKWIDTH * 2) - this.Width;

            bool vertBarNeeded = false;
            if (bottomMost + BLOCKHEIGHT > this.Height)
            {
                vScrollBar1.Visible = true;
                vertBarNeeded = true;
            }
            else  // allow space for the edit panel
            {
                // In edit mode the vertical bar stays visible even without overflow, with Maximum
                // equal to the panel height, so boxes behind the bottom-docked panel can be
                // scrolled into view.
                vScrollBar1.Visible = pnlEdit.Visible;
            }

            if (vScrollBar1.Visible)
            {
                if (pnlEdit.Visible)
                {
                    if (vertBarNeeded)
                        vScrollBar1.Maximum = bottomMost + (BLOCKHEIGHT * 2) - this.Height + pnlEdit.Height;
                    else
                        vScrollBar1.Maximum = pnlEdit.Height;
                }
                else
                {
                    if (vertBarNeeded)
                        vScrollBar1.Maximum = bottomMost + (BLOCKHEIGHT * 2) - this.Height;
                }
            }

        }

        /// <summary>
        /// Dashed blue rubber band for the Group tool; skipped while mouseDown still holds the
        /// (-1,-1) sentinel.
        /// </summary>
        private void DrawGroupCaptureBox(Graphics g)
        {
            if (mouseDown.X == -1) return;
            using (System.Drawing.Pen bl = new System.Drawing.Pen(Color.Blue))
            {
                bl.DashStyle = DashStyle.Dash;
                g.DrawRectangle(bl, tempGroup);
            }
        }

        private void DrawGroupBox(Graphics g, System.Drawing.Rectangle r, System.Drawing.Pen p)
        {
            GraphicsPath path = GetRoundedRect(r);
            g.DrawPath(p, path);
        }

        /// <summary>
        /// Draws an arrow image in each target box, its direction chosen from the target's
        /// direction name.
        /// </summary>
        private void ShowTargets(Graphics g)
        {
            foreach (Target t in arrowTargets)
            {
                // image is already sized at 24 pixels but the 
                // drawing region is not constrained to that size
                Image arrow = GetArrowImage(t.Direction);
                g.DrawImage(arrow, t.Box);
            }
        }

        /// <summary>
        /// Matches on the enum name: any name without Up, Down or Right gets the left-pointing
        /// image.
        /// </summary>
        private Image GetArrowImage(Target.DrawMode direction)
        {
            string d = direction.ToString();
            if(d.Contains("Up")) return Resources.TargetUp;
            if(d.Contains("Down")) return Resources.TargetDown;
            if(d.Contains("Right")) return Resources.TargetRight;
            return Resources.TargetLeft;
        }

        /// <summary>
        /// Draws a 2-pixel gray frame in client coordinates. The right edge moves inside the
        /// vertical bar and the bottom edge above the horizontal bar. A top line is added only when
        /// the control sits at Top 0 in its parent.
        /// </summary>
        private void DrawOutline(Graphics g)
        {
            using (System.Drawing.Pen p = new System.Drawing.Pen(Color.Gray, 2))
            {
                int bottom = (int)(this.Height - p.Width);
                g.DrawLine(p, 1, 0, 1, bottom);
                if (vScrollBar1.Visible)
                    g.DrawLine(p, this.Width - vScrollBar1.Width - p.Width, 0, this.Width - vScrollBar1.Width - p.Width, bottom);
                else
                    g.DrawLine(p, this.Width - p.Width, 0, this.Width - p.Width, bottom);
                if (hScrollBar1.Visible)
                    g.DrawLine(p, 0, hScrollBar1.Top - p.Width, this.Width, hScrollBar1.Top - p.Width);
                else
                    g.DrawLine(p, 0, bottom, this.Width, bottom);
                if (Top == 0)
                {
                    g.DrawLine(p, 0, 1, Width, 1);
                }
            }
        }

        /// <summary>
        /// Renders the box into an offscreen bitmap and blends it onto g at the drag transparency.
        /// The bitmap is the client size plus the scroll offsets, because g is already translated
        /// and page coordinates up to that size must fit. A new bitmap is allocated on each call.
        /// </summary>
        private void DrawTransparentShortcut(NorveTor.SQL.Connection connection, Graphics g, ShortCut sc)
        {
            using (Bitmap bm = new Bitmap(ClientRectangle.Width+hScrollBar1.Value, ClientRectangle.Height+vScrollBar1.Value))
            {
                using (Graphics g2 = Graphics.FromImage(bm))
                {
                    DrawShortcut(connection, g2, sc);
                    ColorMatrix cm = new ColorMatrix();
                    cm.Matrix33 = SHORTCUT_DRAG_TRANSPARENCY;
                    ImageAttributes attrs = new ImageAttributes();
                    attrs.SetColorMatrix(cm);
                    g.DrawImage(bm, new Rectangle(0, 0, bm.Width, bm.Height), 0, 0, bm.Width, bm.Height, GraphicsUnit.Pixel, attrs);
                }
            }
        }

        /// <summary>
        /// Ghost for an outside drag. It builds a throwaway shortcut with ID 0 from the drag text
        /// at the cell under the cursor; nothing is drawn once _dragData has been cleared.
        /// </summary>
        private void HighlightCell(NorveTor.SQL.Connection connection, Graphics g)
        {
            Point pt = GetUpperLeftPoint(curMouse);

            if (!string.IsNullOrEmpty(_dragData))
                DrawTransparentShortcut(connection, g, new ShortCut(_dragData, pt, 0, false));
        }

        /// <summary>
        /// Draws one box in one of two layouts. External items get their icon and a single text
        /// line with no box. Menu items get a boxed icon and CR-separated lines centered one
        /// ROWHEIGHT apart. Only menu items raise the scroll extents.
        /// </summary>
        private void DrawShortcut(NorveTor.SQL.Connection connection, Graphics g, ShortCut sc)
        {
            if (sc.IsHidden && !pnlEdit.Visible) return;
            DrawEnclosure(g, sc);
            if (sc.IsExternal)
            {
                Image ext = GetExternalImage(sc.MenuRef);
                if (ext != null)
                {
                    // Centers the scaled icon: with BLOCKWIDTH 88, a 32-pixel icon and a factor of
                    // 1, x is the left edge plus 28.
                    int x = sc.Location.X + (BLOCKWIDTH - (int)(ext.Width * GlobalConstants.dpiFactor)) / 2;
                    // The vertical offset is 6 plus the factor, truncated, which gives 7 at a
                    // factor of 1.
                    g.DrawImage(ext, x, sc.Location.Y + (int)(6 + GlobalConstants.dpiFactor), (int)(ext.Width * GlobalConstants.dpiFactor), (int)(ext.Height * GlobalConstants.dpiFactor));
                }

                using (System.Drawing.SolidBrush br = new System.Drawing.SolidBrush(Color.Black))
                {
                    // lower the text center of mass by 20 pixels
                    // so it slides further down away from the top
                    // (images are 32x32 so it fills closer to the
                    // top)
                    int width = MBString.GetTextWidth(sc.Text, this.Font);
                    int startx = sc.Location.X + (BLOCKWIDTH - width) / 2;
                    // Starts 20 pixels above three rows from the bottom: at a factor of 1 that is
                    // 96 − 36 − 20 = 40 pixels below the top.
                    int starty = sc.Location.Y + BLOCKHEIGHT - (ROWHEIGHT * 3) - 20;
                    g.DrawString(sc.Text, this.Font, br, new Point(startx, starty));
                }
            }
            else
            {
                Image icon = GetImage(connection, sc.MenuRef, sc.IsQuery);
                int startX = sc.Location.X + (BLOCKWIDTH - (int)(icon.Width * GlobalConstants.dpiFactor)) / 2;
                g.DrawImage(icon, startX, sc.Location.Y + (int)(6 + GlobalConstants.dpiFactor), (int)(icon.Width * GlobalConstants.dpiFactor), (int)(icon.Height * GlobalConstants.dpiFactor));
                using (SolidBrush br = new SolidBrush(Color.Black))
                {
                    // CRLF is folded to a single CR, so each pass of the loop splits off one line
                    // at "\r". The loop relies on Str_Nxt_Stx consuming txt through its ref
                    // argument until nothing remains.
                    string txt = sc.Text.Replace("\r\n", "\r");
                    int starty = sc.Location.Y + BLOCKHEIGHT - (ROWHEIGHT * 3) - 5;
                    // Scaled layouts move the first line up by 4 more pixels.
                    if (GlobalConstants.dpiFactor > 1) starty -= 4;
                    while (txt.Length > 0)
                    {
                        string line = MBString.Str_Nxt_Stx(ref txt, "\r");
                        int width = MBString.GetTextWidth(line, this.Font);
                        int startx = sc.Location.X + (BLOCKWIDTH - width) / 2;
                        g.DrawString(line, this.Font, br, new Point(startx, starty));
                        starty += ROWHEIGHT;
                    }
                    // The extents track top-left corners; ConfigureScrollBars adds the block size
                    // on top of them.
                    if (rightMost < sc.Location.X)
                    {
                        rightMost = sc.Location.X;
                    }
                    if (bottomMost < sc.Location.Y)
                    {
                        bottomMost = sc.Location.Y;
                    }
                }
            }
        }

        /// <summary>
        /// Draws an orange halo 4 pixels larger on every side when the box is marked for deletion,
        /// then a white box with a black border unless the item is external. It leaves AntiAlias
        /// set on the passed graphics for the rest of the paint.
        /// </summary>
        private void DrawEnclosure(Graphics g, ShortCut sc)
        {
            g.SmoothingMode = SmoothingMode.AntiAlias;
            float x = Convert.ToSingle(sc.Location.X);
            float y = Convert.ToSingle(sc.Location.Y);
            float width = Convert.ToSingle(BLOCKWIDTH);
            float height = Convert.ToSingle(BLOCKHEIGHT);

            if (sc.IsDeletable)
            {
                GraphicsPath highlight = GetRoundedRect(new RectangleF(x - 4, y - 4, width + 8, height + 8));
                using (SolidBrush br = new SolidBrush(Color.Orange))
                {
                    g.FillPath(br, highlight);
                }
            }
            // external documents and exceles don't get the box
            if (!sc.IsExternal)
            {
                using (GraphicsPath path = GetRoundedRect(new RectangleF(x, y, width, height)))
                {
                    using (SolidBrush br = new SolidBrush(Color.White))
                    {
                        g.FillPath(br, path);
                    }
                    using (System.Drawing.Pen p = new Pen(Color.Black))
                    {
                        g.DrawPath(p, path);
                    }
                }
            }
        }

        /// <summary>
        /// Builds a closed path from four 90-degree arcs of 10-pixel diameter, clockwise from the
        /// top-left corner. CloseFigure draws the straight sides between them. Callers pass either
        /// a Rectangle or a RectangleF.
        /// </summary>
        private GraphicsPath GetRoundedRect(RectangleF baseRect)
        {
            float diameter = 10F;
            SizeF sizeF = new SizeF(diameter, diameter);
            System.Drawing.RectangleF arc = new System.Drawing.RectangleF(baseRect.Location, sizeF);
            GraphicsPath path = new GraphicsPath();

            // top left
            path.AddArc(arc, 180, 90);

            // top right
            arc.X = baseRect.Right - diameter;
            path.AddArc(arc, 270, 90);

            // bottom right
            arc.Y = baseRect.Bottom - diameter;
            path.AddArc(arc, 0, 90);

            // bottom left
            arc.X = baseRect.Left;
            path.AddArc(arc, 90, 90);

            path.CloseFigure();
            return path;
        }

        /// <summary>
        /// Moves the live box to the cursor on every paint, using the grab offset for external
        /// items and the grid snap for the rest, then draws it as a ghost. On release, DropInGrid
        /// recomputes the spot and may put the box back.
        /// </summary>
        private void DragShortcut(NorveTor.SQL.Connection connection, Graphics g, ShortCut sc)
        {
            if (sc.IsExternal)
                sc.Location = GetExternalUpperLeft(curMouse);
            else
                sc.Location = GetUpperLeftPoint(curMouse);
            DrawTransparentShortcut(connection, g, sc);
        }

        /// <summary>
        /// A marked connector is drawn first as a 6-pixel orange band, then the gray line over it.
        /// The mark is cleared at once, so the highlight lasts one paint unless MouseMove marks it
        /// again.
        /// </summary>
        private void DrawConnector(Graphics g, Arrow arrow, System.Drawing.Pen gray, System.Drawing.Pen orange)
        {
            if (arrow.IsDeletable)
            {
                orange.Width = 6;
                g.DrawLine(orange, arrow.StartPoint, arrow.EndPoint);
                arrow.IsDeletable = false; // reset it to normal now
            }
            g.DrawLine(gray, arrow.StartPoint, arrow.EndPoint);
        }

        private void DrawArrow(Graphics g, Arrow arrow, System.Drawing.Pen gray, System.Drawing.Pen orange)
        {
            Point[] arrowSet = GetArrowLineSet(arrow);
            if (arrow.IsDeletable)
            {
                orange.Width = 6;
                g.DrawLines(orange, arrowSet);
                arrow.IsDeletable = false; // reset it to normal now
            }
            g.DrawLines(gray, arrowSet);
        }

        /// <summary>
        /// Picks the route in a fixed order: straight horizontal, straight vertical, single bend,
        /// and otherwise double bend.
        /// </summary>
        private Point[] GetArrowLineSet(Arrow arrow)
        {
            if (IsStraightHorizontal(arrow))
            {
                return GetArrowLines.StraightLine(arrow);
            }
            if (IsStraightVertical(arrow))
            {
                return GetArrowLines.StraightLine(arrow);
            }
            if (arrow.IsSingleBend)
            {
                return GetArrowLines.SingleBend(arrow);
            }
            return GetArrowLines.DoubleBend(arrow);
        }

// true if the points are above and below each other and the ends are
        // aligned
        private bool IsStraightVertical(Arrow arrow)
        {
            // up/down entry and up/down exit mean we have a straight line
            if (arrow.DirStart.ToString().Contains("Down") || arrow.DirStart.ToString().Contains("Up"))
            {
                // While the second click is pending, the live end points count as aligned within 5
                // pixels. Once placed, the arrow is straight only when both box X positions are
                // exactly equal.
                if (arrowMode == ArrowMode.End)
                {
                    if (Math.Abs(arrow.StartPoint.X - arrow.EndPoint.X) < 5) return true;
                }
                else
                {
                    Point start = FindShortcutLocationByID(arrow.OriginTask);
                    Point end = FindShortcutLocationByID(arrow.DestinationTask);
                    if (start.X == end.X)
                    {
                        return true;
                    }
                }
            }
            return false;
        }
        // true if the points are side-by-side and vertically aligned centers
        private bool IsStraightHorizontal(Arrow arrow)
        {
            // right/left entry and right/left exit mean we have a straight line
            if (arrow.DirStart.ToString().Contains("Right") || arrow.DirStart.ToString().Contains("Left"))
            {
                // Same rule on the other axis: a pending arrow is straight within 5 pixels of Y,
                // and a stored one when both box Y positions match exactly.
                if (arrowMode == ArrowMode.End)
                {
                    if (Math.Abs(arrow.StartPoint.Y - arrow.EndPoint.Y) < 5) return true;
                }
                else
                {
                    Point start = FindShortcutLocationByID(arrow.OriginTask);
                    Point end = FindShortcutLocationByID(arrow.DestinationTask);
                    if (start.Y == end.Y)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Chooses the icon in priority order: an image keyed by the menu reference itself, then
        /// the report icon when the database says so, then the binoculars for find queries, then a
        /// generic image chosen by the length of the reference.
        /// </summary>
        private Image GetImage(NorveTor.SQL.Connection connection, string menuRef, bool isFindQuery)
        {
            if (imageList1.Images.ContainsKey(menuRef))
            {
                return imageList1.Images[menuRef];
            }
            if (IsReports(connection, menuRef, isFindQuery))
            {
                return imageList1.Images["reports"];
            }
            if (isFindQuery) return imageList1.Images["Binos"];
            return GetGeneric(menuRef);
        }

        /// <summary>
        /// The icon is looked up by the same key GetKey produced on drop; an unknown key returns
        /// null, which DrawShortcut checks before drawing.
        /// </summary>
        private Image GetExternalImage(string path)
        {
            string key = GetKey(path);
            return imgExternal.Images[key];
        }

        /// <summary>
        /// References longer than 7 characters and find queries are never looked up. Otherwise the
        /// three dash-separated parts select a row of mnudat, and an mnutyp of "2" marks a report;
        /// "3-6-0" gives menu_1 "3", menu_2 "6", menu_3 "0".
        /// </summary>
        private bool IsReports(NorveTor.SQL.Connection connection, string menuRef, bool isFindQuery)
        {
            if (menuRef.Length > 7 || isFindQuery)
            {
                return false;
            }
            Dictionary<string, string> dict = FormatMenuRefForDB(menuRef);
            string mnuType = MiddleMan.GetField(connection, "mnudat", "mnutyp", dict);
            return mnuType == "2";
        }

// format menu ref for use in a database select
        private Dictionary<string, string> FormatMenuRefForDB(string menuRef)
        {
            Dictionary<string, string> dict = new Dictionary<string, string>();
            dict.Add("menu_1", MBString.Str_Nxt_Stx(ref menuRef, "-"));
            dict.Add("menu_2", MBString.Str_Nxt_Stx(ref menuRef, "-"));
            dict.Add("menu_3", MBString.Str_Nxt_Stx(ref menuRef, "-"));
            return dict;
        }

        /// <summary>
        /// Length decides: "3-6-0" (5 characters) gets the generic task image, while references of
        /// 8 or more characters get the generic report image.
        /// </summary>
        private Image GetGeneric(string menuRef)
        {
            if (menuRef.Length < 8)
            {
                return imageList1.Images["genericTask"];
            }
            else
            {
                return imageList1.Images["genericReport"];

            }
        }

        private void Desktop_MouseDown(object sender, MouseEventArgs e)
        {
            // Hiding menus and the property tooltip happens on every press, before the edit-mode
            // test.
            if(OnHideMenus != null) OnHideMenus();
            ttProps.Hide(this.Parent);
            // Stored in page coordinates so it can be compared with box locations directly.
            mouseDown = new Point(e.X + hScrollBar1.Value, e.Y + vScrollBar1.Value);

            // linkZone is computed after the paint transform is reset, so it is tested with raw
            // control coordinates rather than mouseDown. In edit mode the link starts nothing.
            if (!pnlEdit.Visible && linkZone.Contains(new Point(e.X, e.Y)))
            {
                lnkEdit_LinkClicked();
            }
            // Outside edit mode a press does nothing else; the link test above is its only effect.
            if (!pnlEdit.Visible) return;
            // In Group mode the press only anchors the capture; MouseMove sizes tempGroup from
            // this point and MouseUp builds the group.
            if (arrowMode == ArrowMode.Group)
            {
                isCapture = true;
            }
            else if (arrowMode == ArrowMode.Line)
            {
                // starting the line always starts with this mouse down position
                lineStart = mouseDown;
                isPenDown = true;
            }
            else
            {
                Target target = null;
                // 1st click establishes the origination shortcut to connect
                if (arrowMode == ArrowMode.Start)
                {
                    // A press in Start mode is used only while no origin is chosen; choosing one
                    // switches the mode to End through ReverseArrowTargets.
                    Point aStart = tempArrow.StartPoint;
                    if (aStart.X <= 0)
                    {
                        target = FindTarget(mouseDown);
                        if (target != null)
                        {
                            // The arrow starts at the center of the origin box, not at the clicked
                            // target; the target supplies only the direction and the box ID.
                            tempArrow.StartPoint = GetArrowPoint(target.Parent);
                            tempArrow.DirStart = target.Direction;
                            tempArrow.OriginTask = target.Parent;
                            startTargetParent = target.Parent;
                            // After 1st click, arrowTargets contains all of the 
                            // other shortcuts 
                            ReverseArrowTargets(target);
                            lblMessage.Text = "Select the end point";
                            this.Invalidate();
                        }
                    }
                }
                else if (arrowMode == ArrowMode.End)
                {
                    // A press on a destination target snapshots the page and adds a copy of
                    // tempArrow, because MakeConnection then replaces tempArrow. MakeConnection
                    // runs even when the press misses every target, so a stray click abandons the
                    // pending arrow and restarts at Start.
                    target = FindTarget(mouseDown);
                    if (target != null)
                    {
                        pm.StoreCurrentPage(shortcuts, arrows, groups);
                        tempArrow.EndPoint = GetArrowPoint(target.Parent);
                        tempArrow.DestinationTask = target.Parent;
                        tempArrow.DirEnd = target.Direction;
                        tempArrow.IsSingleBend = DetermineArrowShape(tempArrow);
                        tempArrow.Orientation = aCalcs.DetermineOrientation(tempArrow.StartPoint, tempArrow.EndPoint);
                        arrows.Add(new Arrow(tempArrow));
                    }
                    MakeConnection();
                }
                else
                {
                    // This branch serves Off and Delete modes. The press location picks the box
                    // and remembers where it stood, so a failed drop can put it back.
                    selectedSC = FindShortCutByPoint(mouseDown);
                    // remember the original location for move-related undo
                    if(selectedSC != null) 
                        origLocation = selectedSC.Location;

                    // don't get caught up in a move or delete operation
                    // unless the mouse left button is pressed
                    if (e.Button == MouseButtons.Left)
                    {
                        // In Delete mode the group or arrow picked by the last MouseMove goes
                        // first, then a box marked deletable; a press over both an arrow and a box
                        // removes both.
                        if (deleteGroup > -1)
                        {
                            DeleteGroup();
                        }
                        else if(deleteArrow > -1)
                        {
                            DeleteArrow();
                        }
                        // Now do the drag/drop or delete for task boxes
                        if (selectedSC != null)
                        {
                            if (selectedSC.IsDeletable)
                            {
                                DeleteShortcut();
                            }
                            else if (arrowMode == ArrowMode.Off)
                            {
                                // Starting a move: the page is snapshotted, the box is flagged for
                                // ghost dragging, and the grab offset is kept for external items.
                                pm.StoreCurrentPage(shortcuts, arrows, groups);
                                isDragImage = true;
                                selectedSC.IsDrag = true;
                                int x = mouseDown.X - selectedSC.Location.X;
                                int y = mouseDown.Y - selectedSC.Location.Y;
                                mouseOffset = new Point(x, y);
                                curMouse = mouseDown;
                            }
                        }
                    }
                    else
                    {
                        // A press with any button other than left over a box opens the menu whose
                        // only entry edits the box text.
                        if (pnlEdit.Visible)
                        {
                            if (selectedSC != null)
                            {
                                popMenu.Show(this, e.X, e.Y);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Shows the properties tooltip once per hover for 5 seconds, 12 pixels right of and below
        /// the pointer. The Y adds this.Top because the tooltip is placed relative to the parent
        /// control.
        /// </summary>
        private void DisplayProperties(Point mouseDown, ShortCut sc)
        {
            if (tooltipIsOn) return;
            tooltipIsOn = true;
            string ttext = FormatForTootTip(FormatMenu(sc.MenuRef), sc.OriginalText, sc.Subtext, sc.IsHidden, sc.Company);
            ttProps.Show(ttext, this.Parent, mouseDown.X + 12, mouseDown.Y + this.Top + 12, 5000);
        }

        /// <summary>
        /// A trailing "-0" is dropped for display: "3-6-0" becomes "3-6", while "3-10-2" is
        /// unchanged.
        /// </summary>
        private string FormatMenu(string menu)
        {
            if (menu.EndsWith("-0"))
                return menu.Substring(0, menu.LastIndexOf("-"));
            return menu;
        }
        /// <summary>
        /// Chooses the tooltip heading from the shape of the reference. Six characters with no dash
        /// give "Query"; fewer than three dashes give a menu option, so "3-6" and "3-10-2" both
        /// land there; three or more dashes give a report. Hidden boxes get a trailing company
        /// line.
        /// </summary>
        private string FormatForTootTip(string menuRef, string title, string subtitle, bool isHidden, string company)
        {
            string text = string.Empty;

            if (menuRef.Length == 6 && !menuRef.Contains("-"))
            {
                // this works for queries and screens
                text = "Query" + "\r\n" + subtitle;
            }
            else if (MBString.Str_Ins_Cnt(menuRef, "-") < 3)
            {
                text = "Menu option " + menuRef + "\r\n" + title.Replace("\r\n", " ");
            }
            else
            {
                text = "Report " + menuRef + "\r\n" + FormatTitle(title, subtitle);
            }
            
            if (isHidden)
            {
                text += "\r\n* " + company + " *";
            }
            return text;
        }

        /// <summary>
        /// Flattens both strings to one line and drops a trailing "..." from the title. If the
        /// subtitle begins with the shortened title, the subtitle alone is used: "Job Cost..." with
        /// "Job Cost Detail" gives "Job Cost Detail". Otherwise the two are joined with a space.
        /// </summary>
        private string FormatTitle(string title, string subtitle)
        {
            title = title.Replace("\r\n", " ");
            subtitle = subtitle.Replace("\r\n", " ");

            if (title.EndsWith("...")) title = title.Substring(0, title.Length - 3); // manifest long screens as "Screen Name..."

            // only add in the long subtitle if the title
            // was truncated in the data base - can't add
            // "subtitles" to menu headings
            if (subtitle.StartsWith(title))
            {
                title = subtitle;
            }
            else
            {
                title = title + " " + subtitle;
            }

            return title;
        }

        private void Desktop_MouseMove(object sender, MouseEventArgs e)
        {
            // Both delete indices are cleared on every move, so only what is under the cursor now
            // can be deleted by the next press.
            deleteGroup = -1;
            deleteArrow = -1;
            curMouse = new Point(e.X + hScrollBar1.Value, e.Y + vScrollBar1.Value);
            // Avoid rapid flaring that accompanies multiple mouse events that
            // have the cursor in the same place (mouse down, mouse move similar
            // conditions)
            if (mouseDown.X == curMouse.X && mouseDown.Y == curMouse.Y) return;
            // Is the cursor hovering over a task?
            bool isOverTask = false;
            // The tooltip is shown for the first box under the pointer; hidden boxes are passed
            // over outside edit mode.
            foreach (ShortCut sc in shortcuts)
            {
                System.Drawing.Rectangle containmentRect = new System.Drawing.Rectangle(sc.Location, new Size(BLOCKWIDTH, BLOCKHEIGHT));
                if (containmentRect.Contains(curMouse))
                {
                    isOverTask = true;
                    if (!tooltipIsOn)
                    {
                        if(sc.IsHidden && !pnlEdit.Visible) continue;
                        DisplayProperties(curMouse, sc);
                    }
                }
            }
            if (!isOverTask)
            {
                tooltipIsOn = false;
                ttProps.RemoveAll();
                ttProps.Hide(this);
            }

            // Now handle the Drawing tools
            switch (arrowMode)
            {
                // Hit tests run in order: groups (the first containing group wins), then arrows,
                // then boxes. A box hit clears deleteGroup, so a box inside a group is chosen over
                // the group.
                case ArrowMode.Delete:
                    this.Cursor = Cursors.No; 
                    // check the curMouse against each group and see if its contained
                    for (int i = 0; i < groups.Count; i++)
                    {
                        if (groups[i].Contains(curMouse))
                        {
                            deleteGroup = i;
                            rectOuter = new System.Drawing.Rectangle(groups[i].Left - 2, groups[i].Top - 2, groups[i].Width + 4, groups[i].Height + 4);
                            rectInner = new System.Drawing.Rectangle(groups[i].Left + 2, groups[i].Top + 2, groups[i].Width - 4, groups[i].Height - 4);
                            break;
                        }
                    }
                    // check the arrows
                    for (int i = 0; i < arrows.Count; i++)
                    {
                        // check for mouse contained in a straight line
                        if (arrows[i].StartPoint.X == arrows[i].EndPoint.X || arrows[i].StartPoint.Y == arrows[i].EndPoint.Y)
                        {
                            if (IsMouseNearArrowLine(arrows[i]))
                            {
                                arrows[i].IsDeletable = true;
                                deleteArrow = i;
                                break;
                            }
                        }
                        // Check for mouse contained in a drawn line with bends
                        else
                        {
                            // Break it into four straight lines and check
                            // each one.
                            Point[] p = GetArrowLineSet(arrows[i]);
                            for (int j = 0; j < p.Length - 1; j++)
                            {
                                Arrow line = new Arrow(p[j],p[j+1],false); // isDeleteable == false so no infinite loop
                                if (IsMouseNearArrowLine(line))
                                {
                                    arrows[i].IsDeletable = true;
                                    deleteArrow = i;
                                    break;
                                }
                            }
                        }
                    }
                    // check the shortcuts
                    foreach (ShortCut sc in shortcuts)
                    {
                        System.Drawing.Rectangle containmentRect = new System.Drawing.Rectangle(sc.Location, new Size(BLOCKWIDTH, BLOCKHEIGHT));
                        if (containmentRect.Contains(curMouse))
                        {
                            sc.IsDeletable = true;
                            deleteGroup = -1;
                            HighlightAttachedArrows(sc);
                            break;
                        }
                        else
                        {
                            sc.IsDeletable = false;
                        }
                    }
                    this.Invalidate();
                    break;

                default:
                    if (linkZone.Contains(curMouse))
                        this.Cursor = Cursors.Hand;
                    else
                        this.Cursor = useCursor;
                    // Normalises the band so either drag direction works: a press at (200,150)
                    // with the cursor at (120,180) gives X 120, Y 150, width 80, height 30.
                    if ( isCapture)  // Capturing a group of shortcuts
                    {
                        tempGroup.X = Math.Min(curMouse.X, mouseDown.X);
                        tempGroup.Y = Math.Min(curMouse.Y, mouseDown.Y);
                        tempGroup.Width = Math.Abs(curMouse.X - mouseDown.X);
                        tempGroup.Height = Math.Abs(curMouse.Y - mouseDown.Y);
                        this.Invalidate();
                    }
                    else if (isDragImage || arrowMode != ArrowMode.Off)
                    {
                        if (arrowMode == ArrowMode.Line && isPenDown)
                        {
                            // constrain opposing movements until "straight"
                            if (!isHorzLock && !isVertLock && lineStart.X > -1)
                            {
                                lineEnd = curMouse;
                                if (Math.Abs(curMouse.X - lineStart.X) >= 3) isHorzLock = true;
                                if (Math.Abs(curMouse.Y - lineStart.Y) >= 3) isVertLock = true;
                            }
                            if (isHorzLock)
                            {
                                lineEnd = new Point(curMouse.X, lineStart.Y);
                            }
                            if (isVertLock)
                            {
                                lineEnd = new Point(lineStart.X, curMouse.Y);
                            }
                        }
                        // Repaints for box drags and every drawing tool, so the ghost or preview
                        // follows the cursor.
                        this.Invalidate(); // Draw the arrow for the new location
                    }
                    break;
            }
        }

        /// <summary>
        /// Mouseup event - refreshes the desktop and resets the arrowmode on
        /// up event
        /// </summary>
        /// <param name="sender">Control that originated the event</param>
        /// <param name="e">Arguments, if any</param>
        private void Desktop_MouseUp(object sender, MouseEventArgs e)
        {
            // The pen lifts on every release, which ends line preview drawing even when no line is
            // kept.
            isPenDown = false; 
            // Finishing a capture marks the page changed even when CreateGroup found no boxes to
            // group.
            if (isCapture)
            {
                CreateGroup();
                isCapture = false;
                ChangeMade();
            }else if (lineStart.X > -1 && lineEnd.X > -1)
            {
                // Lines of 3 pixels or less on both axes are discarded. Kept lines are
                // snapshotted, snapped to nearby group edges and stored.
                if (IsLineDrawn())
                {
                    pm.StoreCurrentPage(shortcuts, arrows, groups);
                    CleanUpLineEnds();
                    arrows.Add(new Arrow(lineStart, lineEnd, true));
                    ChangeMade();
                }
                // The end sentinels and both axis locks are reset whether or not a line was kept,
                // ready for the next press.
                lineStart.X = -1;
                lineEnd.X = -1;
                isVertLock = false;
                isHorzLock = false;
            }
            else if (isDragImage)
            {
                // Ends a move: DropInGrid snaps the box and either keeps the new spot or restores
                // the old one.
                isDragImage = false;
                if (selectedSC != null)
                {
                    DropInGrid(selectedSC);
                    this.Invalidate();
                }
            }
        }

        /// <summary>
        /// Runs a shortcut only outside edit mode; the event carries the shortcut's reference,
        /// text, query flag, key and ID for the host to act on.
        /// </summary>
        private void Desktop_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            if(pnlEdit.Visible) return;
            ShortCut sc = FindShortCutByPoint(new Point(e.X, e.Y));
            if (sc != null && !sc.IsHidden)
            {
                if(OnShortcutClicked != null)
                OnShortcutClicked(new ShortcutClickedEventArgs(sc.MenuRef, sc.IsExternal, sc.Text, sc.Subtext, sc.IsQuery, sc.MenuKey, sc.ID));
            }
        }
        /// <summary>
        /// Accepts a drop only in edit mode. Text must start with the marker character, which is
        /// stripped into _dragData; a file drop is also accepted. Anything else leaves isDragDrop
        /// false, so DragOver and DragDrop ignore it.
        /// </summary>
        private void Desktop_DragEnter(object sender, DragEventArgs e)
        {
            isDragDrop = false;
            isFileDrop = false;
            // Only accept string data i.e. drag & drop data from the shortcuts bar
            if (pnlEdit.Visible)
            {
                if (e.Data.GetDataPresent(DataFormats.StringFormat))
                {
                    _dragData = e.Data.GetData(DataFormats.Text).ToString();
                    // Only accept drop of a loaded shortcut
                    // (with the int 165 character as the 1st character),
                    // otherwise its the legacy 9-5-99 shortcut that is 
                    // waiting for further abuse
                    if (_dragData.StartsWith(MBString.CHR165))
                    {
                        _dragData = _dragData.Substring(1);
                        e.Effect = DragDropEffects.Copy;
                        isDragDrop = true;
                    }
                }
                if (e.Data.GetDataPresent(DataFormats.FileDrop))
                {
                    e.Effect = DragDropEffects.Copy;
                    isDragDrop = true;
                    isFileDrop = true;
                }
            }
        }

        private void Desktop_DragOver(object sender, DragEventArgs e)
        {
            if(!isDragDrop) return;
            // curMouse is set to the client point here, without the scroll offsets the mouse
            // handlers add.
            Point pt = this.PointToClient(new Point(e.X, e.Y));
            curMouse = new Point(pt.X, pt.Y);
            this.Invalidate(); // draws the "ghost" image for drop
        }
        /// <summary>
        /// Adds a box for the dropped item at a free grid spot found by GetUpperLeftDropPoint. Only
        /// the first file of a file drop is used. Text drops go through the duplicate check and may
        /// be auto-connected to the previous box.
        /// </summary>
        private void Desktop_DragDrop(object sender, DragEventArgs e)
        {
            if (!isDragDrop) return;
            string text = string.Empty;
            // Create a shortcut of the dropped item on the destkop
            Point pt = GetUpperLeftDropPoint(this.PointToClient(new Point(e.X, e.Y)));
            if (isFileDrop)
            {
                string[] fileName = (string[])e.Data.GetData(DataFormats.FileDrop);
                string file = string.Empty;
                // Try to extract the correct payload. Order of importance
                // is lnk, pif, then path,
                if (Path.GetExtension(fileName[0])?.Equals(".lnk", StringComparison.OrdinalIgnoreCase) ?? false)
                {
                    file = GetTargetFromLnkFile(fileName[0]);
                    if (string.IsNullOrEmpty(file))
                    {
                        file = GetTargetFromShortcut(fileName[0]);
                    }
                }
                if (string.IsNullOrEmpty(file))
                {
                    file = fileName[0];
                }
                // The icon handle is fetched before the box is added; the box text is "name/path"
                // from FormatFilePath.
                IntPtr myIcon = GetIcon(file);
                pm.StoreCurrentPage(shortcuts, arrows, groups);
                int id = pm.CreateShortcutID(shortcuts);
                text = FormatFilePath(file);
                shortcuts.Add(new ShortCut(text, pt, id, true));
                ChangeMade();

                // An icon is stored only for a new key, so all files sharing an extension keep the
                // first icon added for it.
                Icon myIconBitmap = Icon.FromHandle(myIcon);
                string key = GetKey(file);
                if (!imgExternal.Images.Keys.Contains(key))
                    imgExternal.Images.Add(key, myIconBitmap);
            }
            else
            {
                // The text still starts with the marker character here; TestForSameTakeoff relies
                // on that when it strips the first character.
                text = e.Data.GetData(DataFormats.Text).ToString();
                if(!IsDuplicate(text))
                {
                    pm.StoreCurrentPage(shortcuts, arrows, groups);
                    int id = pm.CreateShortcutID(shortcuts);
                    shortcuts.Add(new ShortCut(text, pt, id, false));
                    ChangeMade();
                    if (isAutoConnect) DoAutoConnect();
                    // Targets are rebuilt so the new box gets hotspots while target display is on.
                    if (showTargets) CreateTargets(); // re-evaluate the new set of targets available
                }
            }
            isDragDrop = false;
            _dragData = string.Empty;
            this.Invalidate();
        }

        // Shortcut links .lnk file just deliver the
        // path to the target, not the actual file path
        private string GetTargetFromLnkFile(string file)
        {
            try
            {
                FileStream fs = File.Open(file, FileMode.Open, FileAccess.Read);
                using (BinaryReader fileReader = new BinaryReader(fs))
                {
                    fs.Seek(0x14, SeekOrigin.Begin);     // Seek to flags
                    uint flags = fileReader.ReadUInt32();
                    if ((flags & 1) == 1)
                    {
                        fs.Seek(0x4C, SeekOrigin.Begin);  // Seek to beginning of Shell Item ID List
                        uint offset = fileReader.ReadUInt16(); // Shell Item ID List is preceded by the count
                        fs.Seek(offset, SeekOrigin.Current);   // Inside Shell Item ID list four offsets are available
                    }
                    long pos = fs.Position;                  // They give the position of the block where paths are given
                    uint localVolTableOffset = fileReader.ReadUInt32();
                    fs.Seek(0xc, SeekOrigin.Current); // we are interested in second ofsset - it give us offset from 
                    // current position of the structure where local and network paths are located
                    uint networkVolTableOffset = fileReader.ReadUInt32();
                    fs.Seek(pos + networkVolTableOffset, SeekOrigin.Begin);

                    // Reads from the current position up to localVolTableOffset past pos, minus
                    // one character.
                    long count = localVolTableOffset + pos - fs.Position - 1;
                    char[] target = fileReader.ReadChars((int)count);
                    string temp = new string(target);
                    if (temp.EndsWith("\0"))
                    {
                        temp = temp.Substring(0, temp.Length - 1);
                    }
                    int index = temp.IndexOf("\0\0");
                    if (index > -1)
                    {
                        int pos2 = temp.IndexOf("\\\\", index + 2) + 2;
                        pos2 = temp.IndexOf('\0', pos2) + 1;
                        string part1 = temp.Substring(0, index);
                        string part2 = temp.Substring(pos2);
                        return part1 + part2;
                    }
                    return temp;
                }
            }
            catch
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Resolves the link target through the late-bound WScript.Shell COM object; any failure is
        /// swallowed and an empty string is returned.
        /// </summary>
        public string GetTargetFromShortcut(string file)
        {
            string target = string.Empty;
            try
            {
                Type shellType = Type.GetTypeFromProgID("WScript.Shell");
                dynamic shell = Activator.CreateInstance(shellType);
                dynamic sc = shell.CreateShortcut(file);
                target = sc.TargetPath;
                shell = null;
                sc = null;
            }
            catch
            {

            }
            return target;
        }

        /// <summary>
        /// Prefers the large icon from the shell. When the shell returns no handle, it falls back
        /// to the associated icon, or to the Windows logo when extraction throws.
        /// </summary>
        private IntPtr GetIcon(string file)
        {
            // get the default icon based on the file ext
            Icon defaultIco;
            try
            {
                defaultIco = Icon.ExtractAssociatedIcon(file);
            }
            catch
            {
                // if there is no association, use the default windows icon
                defaultIco = SystemIcons.WinLogo;
            }
            SHFILEINFO shinfo = new SHFILEINFO();
            shinfo = new SHFILEINFO();
            Win32.SHGetFileInfo(file, 0, ref shinfo,
                (uint)Marshal.SizeOf(shinfo), (uint)(SHGFI.Icon | SHGFI.LargeIcon));

            if (shinfo.hIcon.ToInt32() >0)
            {
                return shinfo.hIcon;
            }
            return defaultIco.Handle;
        }

        /// <summary>
        /// Maps a path to an icon key. "C:\Tools\calc.exe" gives "calc", "plan.xlsx" gives "xlsx",
        /// and a path without a dot, or whose extension is empty, gives "folder". The test is
        /// case-sensitive, so "CALC.EXE" gives "EXE".
        /// </summary>
        private string GetKey(string file)
        {
            // remove " - Shortcut.lnk" if it's there
            file = file.Replace(" - Shortcut.lnk", "");
            // save the folders and filetypes, not the actual file names 
            // so that any executable file assocated with an icon
            // is saved as the file name, but everything else gets
            // the association for the file
            string key;
            if (file.Contains("."))
            {
                string ext = Path.GetExtension(file);
                if (ext == ".exe" || ext==".lnk")
                {
                    key = Path.GetFileNameWithoutExtension(file);
                }
                else
                {
                    key = ext.Length > 0 ? ext.Substring(1) : "folder";     // non-executables use the extension as the key
                }
            }
            else // All folders get the same icon
            {
                key = "folder";
            }
            return key;
        }

        /// <summary>
        /// If a "Program Files (x86)" path is missing but the "Program Files" version exists, the
        /// latter is used. The result is the file name without extension, a slash, then the path:
        /// "a/C:\Program Files\App\a.exe".
        /// </summary>
        private string FormatFilePath(string path)
        {
            if (path.Contains("Program Files (x86)") && !File.Exists(path))
            {
                string alt = path.Replace("Program Files (x86)", "Program Files");
                if (File.Exists(alt))
                {
                    path = alt;
                }
            }
            string friendlyName = Path.GetFileNameWithoutExtension(path);
            return friendlyName + "/" + path;
        }

        // determine whether the lineStart is connected
        // or nearly connected to another shortcut box
        // and bring the end of the line to the nearest
        // seemingly connected wall - this works because
        // the group cleans up before the line is computed
        private void CleanUpLineEnds()
        {
            // Each group adjusts at most one end, the first edge match in the else-if chain. For
            // example, a vertical line starting at Y 205 near a group top at 200 starts at 200
            // instead.
            const int TOLERANCE = 8;
            foreach (System.Drawing.Rectangle r in groups)
            {
                if (lineStart.X == lineEnd.X)
                {
                    // look for anchor points on the left and right
                    // and bring the end of the vertical link it
                    // really close proximity
                    if (Math.Abs(r.Top - lineStart.Y) <= TOLERANCE)
                    {
                        lineStart.Y = r.Top;
                    }
                    else if (Math.Abs(r.Top - lineEnd.Y) <= TOLERANCE)
                    {
                        lineEnd.Y = r.Top;
                    }
                    else if (Math.Abs(r.Bottom - lineStart.Y) <= TOLERANCE)
                    {
                        lineStart.Y = r.Bottom;
                    }
                    else if (Math.Abs(r.Bottom - lineEnd.Y) <= TOLERANCE)
                    {
                        lineEnd.Y = r.Bottom;
                    }
                }
                else
                {
                    // look for anchor points on top and bottom
                    // and bring the end of the horizontal link it
                    // really close proximity
                    if (Math.Abs(r.Left - lineStart.X) <= TOLERANCE)
                    {
                        lineStart.X = r.Left;
                    }
                    else if (Math.Abs(r.Left - lineEnd.X) <= TOLERANCE)
                    {
                        lineEnd.X = r.Left;
                    }
                    else if (Math.Abs(r.Right - lineStart.X) <= TOLERANCE)
                    {
                        lineStart.X = r.Right;
                    }
                    else if (Math.Abs(r.Right - lineEnd.X) <= TOLERANCE)
                    {
                        lineEnd.X = r.Right;
                    }
                }
            }
        }

        /// <summary>
        /// Keeps the grab offset without grid snapping. It clamps the box inside the visible area
        /// left of the vertical bar and above the edit panel, and the zero floor is applied last so
        /// it wins.
        /// </summary>
        private Point GetExternalUpperLeft(Point curMouse)
        {
            int x = curMouse.X - this.mouseOffset.X;
            int y = curMouse.Y - this.mouseOffset.Y;
            x = Math.Min(x, this.ClientRectangle.Width + hScrollBar1.Value - BLOCKWIDTH - vScrollBar1.Width);
            y = Math.Min(y, pnlEdit.Top + vScrollBar1.Value - BLOCKHEIGHT);
            x = Math.Max(x, 0);
            y = Math.Max(y, 0);
            return new Point(x, y);
        }

        /// <summary>
        /// Snaps down to the containing cell: with CELLSIZE 65, X 140 becomes 130. It then clamps
        /// the box inside the visible area left of the vertical bar and above the edit panel.
        /// </summary>
        private Point GetUpperLeftPoint(Point dropPoint)
        {
            int x = Math.Max((dropPoint.X / CELLSIZE) * CELLSIZE, 0);
            int y = Math.Max((dropPoint.Y / CELLSIZE) * CELLSIZE, 0);
            x = Math.Min(x, this.ClientRectangle.Width + hScrollBar1.Value - BLOCKWIDTH - vScrollBar1.Width);
            y = Math.Min(y, pnlEdit.Top + vScrollBar1.Value - BLOCKHEIGHT);
            return new Point(x, y);
        }

        /// <summary>
        /// Same snap and clamp as GetUpperLeftPoint, then moves the spot off any box it overlaps;
        /// -1 tests the spot against every existing box.
        /// </summary>
        private Point GetUpperLeftDropPoint(Point dropPoint)
        {
            int x = Math.Max((dropPoint.X / CELLSIZE) * CELLSIZE, 0);
            int y = Math.Max((dropPoint.Y / CELLSIZE) * CELLSIZE, 0);
            x = Math.Min(x, this.ClientRectangle.Width + hScrollBar1.Value - BLOCKWIDTH - vScrollBar1.Width);
            y = Math.Min(y, pnlEdit.Top + vScrollBar1.Value - BLOCKHEIGHT);
            return PreventCollision(-1, new Rectangle(new Point(x,y), new Size (BLOCKWIDTH, BLOCKHEIGHT)));
        }

        // move the point over one grid and test for collision again,
        // up to the right edge of the page.  If that fails, go to
        // the start (upper left corner) and scan the entire page
        // until an open space is found
        private Point PreventCollision(int id, Rectangle testBox)
        {
            // The scan never changes Y. For example, with CELLSIZE 65, width 88, rightEdge 450 and
            // a start X of 260, it tries 325, stops because 325 + 88 + 65 is not below 450, and
            // then tries 195, 130 and 65 going left. At 65 the step would not leave X above 0, so
            // the whole-page scan takes over.
            int rightEdge = this.ClientRectangle.Width + hScrollBar1.Value - BLOCKWIDTH - vScrollBar1.Width;
            int init = testBox.X;
            bool toRight = true;

            while (IsCollidingWithOtherShortcut(id, testBox))
            {
                if (toRight)
                {
                    if (testBox.X + testBox.Width + CELLSIZE < rightEdge)
                    {
                        testBox.X += CELLSIZE;
                    }
                    else
                    {
                        // at the top edge of toRight scan
                        testBox.X = init;
                        toRight = false;
                    }
                }
                else  // scan to the left & at the left edge
                {
                    if (testBox.X - CELLSIZE > 0)
                    {
                        testBox.X -= CELLSIZE;
                    }
                    else
                    {
                        ScanEntireDesktopGrid(id, ref testBox, rightEdge);
                        break;
                    }
                }
            }
            return new Point(testBox.X, testBox.Y);
        }

        /// <summary>
        /// Scans row by row from (CELLSIZE, CELLSIZE) down to the top of the edit panel. If no spot
        /// is free, the box rests at (0, CELLSIZE) even if that spot is taken.
        /// </summary>
        private void ScanEntireDesktopGrid(int id, ref Rectangle testBox, int rightEdge)
        {
            int bottomEdge = pnlEdit.Top + vScrollBar1.Value - BLOCKHEIGHT;
            testBox.X = CELLSIZE;
            testBox.Y = CELLSIZE;
            while (IsCollidingWithOtherShortcut(id, testBox))
            {
                if (testBox.X + testBox.Width + CELLSIZE < rightEdge)
                {
                    testBox.X += CELLSIZE;
                }
                else if (testBox.Y + CELLSIZE < bottomEdge)
                {
                    // move down one grid and to the left wall again
                    testBox.X = CELLSIZE;
                    testBox.Y = testBox.Y + CELLSIZE;
                }
                else
                {
                    // no place found, come to rest at the border
                    testBox.X = 0;
                    testBox.Y = CELLSIZE;
                    break;
                }
            }
        }
        /// <summary>
        /// The segment's bounding box grows 3 pixels on every side: (100,50) to (200,50) becomes X
        /// 97, Y 47, width 106, height 6, so Y 47 through 52 count as near.
        /// </summary>
        private bool IsMouseNearArrowLine(Arrow arrow)
        {
            int left = Math.Min(arrow.StartPoint.X, arrow.EndPoint.X);
            int right = Math.Max(arrow.StartPoint.X, arrow.EndPoint.X);
            int top = Math.Min(arrow.StartPoint.Y, arrow.EndPoint.Y);
            int bottom = Math.Max(arrow.StartPoint.Y, arrow.EndPoint.Y);

            // 6 pixel tolerance
            System.Drawing.Rectangle arrowRectangle = new System.Drawing.Rectangle(left - 3, top - 3, right - left + 6, bottom - top + 6);
            return arrowRectangle.Contains(curMouse);
        }

        /// <summary>
        /// Marks the routed arrows touching the box for the orange highlight; connectors are left
        /// out.
        /// </summary>
        private void HighlightAttachedArrows(ShortCut sc)
        {
            foreach (Arrow a in arrows)
            {
                if (a.OriginTask == sc.ID || a.DestinationTask == sc.ID)
                {
                    if (!a.IsConnector)
                    {
                        a.IsDeletable = true;
                    }
                }
            }
        }

        /// <summary>
        /// The ID is the text after the last slash. For reference "9-5-0", only a matching job
        /// number counts as a duplicate. On a duplicate, the user is asked, and true is returned
        /// only if they decline to make another.
        /// </summary>
        private bool IsDuplicate(string data)
        {
            string id = data.Substring(data.LastIndexOf("/") + 1);
            bool isDup = false;
            foreach (ShortCut s in shortcuts)
            {
                if (s.MenuRef == id)
                {
                    if (s.MenuRef == "9-5-0")
                    {
                        isDup = TestForSameTakeoff(s.Subtext, data);
                    }
                    else
                    {
                        isDup = true;
                    }
                }
                if (isDup) break;
            }
            if (isDup)
            {
                if (MBMessageBox.mbMsgBox("You already have a shortcut to this menu option.\n\nDo you want to create a duplicate?",
                    MBMessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    isDup = false;
                }
            }
            return isDup;
        }
        private bool TestForSameTakeoff(string jobRef, string data)
        {
            // special case just for takeoff - "takeoff" is the 5-3 main, with "5" as the jobRef
            if (jobRef == "5" && data.StartsWith((MBString.CHR165 + "5 - Takeoff")))
            {
                return false;
            }
            // For true takeoffs,jobRef will be 5+ and stripping the 165 from the data
            // will give a 2-5 screen slugline that starts with the job number; convert
            // both to decimal for testing
            decimal jobNo = MBString.Str_Num_Val(data.Substring(1));
            decimal test = MBString.Str_Num_Val(jobRef);
            return (jobNo == test);
        }
        // assumes (perhaps risky) that the shortcuts are being
        // added sequentially
        private void DoAutoConnect()
        {
            // Joins the second-to-last box to the last one; with fewer than two boxes there is
            // nothing to connect.
            if (shortcuts.Count < 2) return;
            int idx = shortcuts.Count - 1;
            Target.DrawMode mode1 = aCalcs.StartDirection(shortcuts[idx - 1], shortcuts[idx]);
            Target.DrawMode mode2 = aCalcs.EndDirection(shortcuts[idx - 1], shortcuts[idx]);
            Point end = aCalcs.NewArrowTerminationPoint(shortcuts[idx - 1].Location);
            Point start = aCalcs.NewArrowTerminationPoint(shortcuts[idx].Location);
            Arrow arrow = new Arrow(end, start, true, idx);
            arrow.DirStart = mode1;
            arrow.DirEnd = mode2;
            // The shortcut IDs are used, since arrows are matched to shortcuts elsewhere by ID.
            arrow.OriginTask = shortcuts[idx - 1].ID;
            arrow.DestinationTask = shortcuts[idx].ID;
            arrows.Add(arrow);
        }

        /// <summary>
        /// For example, start (100,100), end (300,250) with both directions Right gives false, a
        /// double bend. Arrows aligned on an axis always return true.
        /// </summary>
        private bool DetermineArrowShape(Arrow a)
        {
            // entering/leaving with same orientation
            // (top-down or left-right) means straight
            // the co-relative points form a line,
            // y == y or x == x respectivly, which means
            // single bend is not true because one end
            // is vertically or horizontally centered on
            // the other
            // translation: if y or x are "the same" for
            // start and end points, it is either a straight line
            // or a double-bend line; all other alignment possibilities
            // show single bend
            if (a.StartPoint.X != a.EndPoint.X && a.StartPoint.Y != a.EndPoint.Y)
            {
                return a.DirStart != a.DirEnd;
            }
            return true; //default for single bend stuff.
        }

        // calculate and return a point at the center
        // of a task box
        private Point GetArrowPoint(int id)
        {
            Point p = FindShortcutLocationByID(id);
            Point ret = new Point();
            int xCenter = BLOCKWIDTH / 2;
            int yCenter = BLOCKHEIGHT / 2;
            ret.X = p.X + xCenter;
            ret.Y = p.Y + yCenter;
            return ret;
        }

        /// <summary>
        /// Returns the first box with the ID, or (0,0) when none has it.
        /// </summary>
        private Point FindShortcutLocationByID(int id)
        {
            for (int i = 0; i < shortcuts.Count; i++)
            {
                if (shortcuts[i].ID == id)
                {
                    return shortcuts[i].Location;
                }
            }
            return new Point(0, 0);
        }

        // finds the "target" that was clicked which is the place on
        // a shortcut that an arrow touches
        private Target FindTarget(Point pt)
        {
            foreach (Target t in arrowTargets)
            {
                if (t.Box.Contains(pt))
                {
                    return t;
                }
            }
            return null;
        }
        
        // find which shortcut, if any, corresponds to the click point
        // returns null if none is found
        private ShortCut FindShortCutByPoint(Point pt)
        {
            for (int i = 0; i < shortcuts.Count; i++)
            {
                System.Drawing.Rectangle r = new System.Drawing.Rectangle(shortcuts[i].Location, new Size(BLOCKWIDTH, BLOCKHEIGHT));
                if (r.Contains(curMouse))
                {
                    return shortcuts[i];
                }
            }
            return null;
        }

        /// <summary>
        /// Counts as a line when either axis moved more than 3 pixels.
        /// </summary>
        private bool IsLineDrawn()
        {
            int horiz = Math.Abs(lineStart.X - lineEnd.X);
            int vert = Math.Abs(lineStart.Y - lineEnd.Y);
            return (horiz > 3 || vert > 3);
        }

        private void CreateGroup()
        {
            // after mouse down and up, tempGroup knows where the box is
            // find out which shortcuts are actually in the group, and
            // draw a box around those boxes now
            int left = 9999;
            int right = 0;
            int top = 9999;
            int bottom = 0;
            foreach (ShortCut sc in shortcuts)
            {
                if (tempGroup.Contains(sc.Location))
                {
                    left = Math.Min(left, sc.Location.X);
                    right = Math.Max(right, sc.Location.X);
                    top = Math.Min(top, sc.Location.Y);
                    bottom = Math.Max(bottom, sc.Location.Y);
                }
            }
            // Create a group if it found something, don't do anything for
            // null capture
            if (left < 9999)
            {
                pm.StoreCurrentPage(shortcuts, arrows, groups);
                // The box spans 30 pixels beyond the outermost corners on each side: at a factor
                // of 1, 148 = 30 + 88 + 30 and 156 = 30 + 96 + 30, all scaled by dpiFactor.
                groups.Add(new System.Drawing.Rectangle(left - (int)(30 * GlobalConstants.dpiFactor), top - (int)(30 * GlobalConstants.dpiFactor), right - left + (int)(148 * GlobalConstants.dpiFactor), bottom - top + (int)(156 * GlobalConstants.dpiFactor)));
            }
        }

        // checks the new shortcut's box against all the other placed shortcuts,
        // ignores the currently dragged version of shortcut
        private void DropInGrid(ShortCut sc)
        {
            // Snaps the box to its drop spot. Overlapping another box sends it back to
            // origLocation without a change mark; otherwise arrows attached to a menu box are
            // rerouted.
            if (sc.IsExternal)
                sc.Location = GetExternalUpperLeft(curMouse);
            else
                sc.Location = GetUpperLeftPoint(curMouse);
            sc.IsDrag = false;
            if (IsCollidingWithOtherShortcut(sc.ID, new System.Drawing.Rectangle(sc.Location, new Size(BLOCKWIDTH, BLOCKHEIGHT))))
            {
                sc.Location = origLocation;
                return;
            }
            if (!sc.IsExternal) AdjustArrowEnds(sc.ID);
            ChangeMade();
        }

        // The id of the shortcut to check can be -1 to test the box
        // against all other shortcuts
        private bool IsCollidingWithOtherShortcut(int id, System.Drawing.Rectangle testBox)
        {
            for (int i = 0; i < shortcuts.Count; i++)
            {
                // Move mode has -1 as the id because there is no shortcut
                // that has been already recorded at this spot, but the "drag"
                // shortcut must not be tested against itself.
                if (id == -1 || (shortcuts[i].ID != id))
                {
                    System.Drawing.Rectangle r = new System.Drawing.Rectangle(shortcuts[i].Location, new Size(BLOCKWIDTH, BLOCKHEIGHT));
                    if (testBox.IntersectsWith(r))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        // recalculate the start and end locations and connecting angles
        private void AdjustArrowEnds(int movedRef)
        {
            // Each arrow touching the moved box is replaced by a rerouted copy computed from both
            // boxes' current locations.
            for (int i = 0; i < arrows.Count; i++)
            {
                if (arrows[i].DestinationTask == movedRef || arrows[i].OriginTask == movedRef)
                {
                    arrows[i] = aCalcs.ResetArrow(arrows[i], FindShortcutLocationByID(arrows[i].OriginTask), FindShortcutLocationByID(arrows[i].DestinationTask));
                }
            }
        }

        /// <summary>
        /// Clears the pending arrow, rebuilds outgoing targets and returns to Start, so the manual
        /// tool keeps chaining connections until another tool is chosen.
        /// </summary>
        private void MakeConnection()
        {
            tempArrow = new Arrow(new System.Drawing.Point(-1, -1), new System.Drawing.Point(-1, -1), false);
            CreateTargets();
            lblMessage.Text = "Select the starting point";
            showTargets = true;
            arrowMode = ArrowMode.Start;
            this.Invalidate();
        }
        // create possible target spots using grid coordinates
        private void CreateTargets()
        {
            // Places a target at the middle of each box side, skipping external items. A side is
            // left out when the box sits at X or Y 0, or when less than one block is left to the
            // right or below. For example, width 555, BLOCKWIDTH 88 and left 390 give 77, so there
            // is no right target.
            int left, top;
            int midX = (BLOCKWIDTH - TARGETSIZE) / 2;
            int midY = (BLOCKHEIGHT - TARGETSIZE) / 2;

            arrowTargets = new List<Target>();
            foreach (ShortCut sc in shortcuts)
            {
                if(sc.IsExternal) continue;
                left = sc.Location.X;
                top = sc.Location.Y;
                if (left > 0)
                {
                    arrowTargets.Add(
                        new Target(new Rectangle(left - (TARGETSIZE / 2), top + midY, TARGETSIZE, TARGETSIZE),
                        Target.DrawMode.Left, sc.ID)
                    );
                }
                if (this.Width - left - BLOCKWIDTH > BLOCKWIDTH)
                {
                    arrowTargets.Add(
                        new Target(new Rectangle(left + BLOCKWIDTH - (TARGETSIZE / 2), top + midY, TARGETSIZE, TARGETSIZE),
                        Target.DrawMode.Right, sc.ID)
                    );
                }
                if (top > 0)
                {
                    arrowTargets.Add(
                        new Target(new Rectangle(left + midX, top - (TARGETSIZE / 2), TARGETSIZE, TARGETSIZE),
                        Target.DrawMode.Up, sc.ID)
                    );
                }
                if (this.Height - top - BLOCKHEIGHT > BLOCKHEIGHT)
                {
                    arrowTargets.Add(
                        new Target(new Rectangle(left + midX, top + BLOCKHEIGHT - (TARGETSIZE / 2), TARGETSIZE, TARGETSIZE),
                        Target.DrawMode.Down, sc.ID)
                    );
                }
            }
        }

        // isStart determines whether we are working out the
        // start or the end of a new connector arrow
        private void ReverseArrowTargets(Target target)
        {
            // Switches to End mode and rebuilds targets on every box except the origin with the
            // direction labels flipped: the left edge is labelled Right and the top edge Down.
            // Unlike CreateTargets, external items are included.
            int left, top;
            int midX = (BLOCKWIDTH - TARGETSIZE) / 2;
            int midY = (BLOCKHEIGHT - TARGETSIZE) / 2;

            arrowMode = ArrowMode.End;
            arrowTargets = new List<Target>();
            foreach (ShortCut sc in shortcuts)
            {
                left = sc.Location.X;
                top = sc.Location.Y;
                if (sc.ID != target.Parent)
                {
                    // reverse these
                    if (left > 0)
                    {
                        arrowTargets.Add(
                            new Target(new Rectangle(left - (TARGETSIZE / 2), top + midY, TARGETSIZE, TARGETSIZE),
                            Target.DrawMode.Right, sc.ID)
                        );
                    }
                    if (this.Width - left - BLOCKWIDTH > BLOCKWIDTH)
                    {
                        arrowTargets.Add(
                            new Target(new Rectangle(left + BLOCKWIDTH - (TARGETSIZE / 2), top + midY, TARGETSIZE, TARGETSIZE),
                            Target.DrawMode.Left, sc.ID)
                        );
                    }
                    if (top > 0)
                    {
                        arrowTargets.Add(
                            new Target(new Rectangle(left + midX, top - (TARGETSIZE / 2), TARGETSIZE, TARGETSIZE),
                            Target.DrawMode.Down, sc.ID)
                        );
                    }
                    if (this.Height - top - BLOCKHEIGHT > BLOCKHEIGHT)
                    {
                        arrowTargets.Add(
                            new Target(new Rectangle(left + midX, top + BLOCKHEIGHT - (TARGETSIZE / 2), TARGETSIZE, TARGETSIZE),
                            Target.DrawMode.Up, sc.ID)
                        );
                    }
                }
            }
        }

        /// <summary>
        /// Loads the page whose tab title matches; an empty title does nothing. Titles starting
        /// with "Home" get the shortcut note, while others show the title with "&amp;" replaced by
        /// "and" and reuse it in the note.
        /// </summary>
        internal void Populate(string title)
        {
            if(string.IsNullOrEmpty(title)) return;
            displayPage = pm.FindTabNumberByTitle(title);
            GetDesktopObjects(false);
            if(title.StartsWith("Home"))
            {
                editNote = "to edit your shortcuts.";
                tabName = string.Empty;
            }
            else
            {
                editNote = "to edit the process map for ";
                lblPageTitle.Text = title.Replace("&", "and"); //it's not a function key
                tabName = lblPageTitle.Text;
            }
            Invalidate();
        }
        #region for Bratalin
        /// <summary>
        /// Reloads the current page and clears the system-map flag, so a later Cancel does not mark
        /// it as a system map.
        /// </summary>
        internal void RefreshAll()
        {
            GetDesktopObjects(true);
            this.Invalidate();
        }
        /// <summary>
        /// Takes the lists from the page held by pm, clears the dirty flag and replaces a missing
        /// group list with an empty one.
        /// </summary>
        private void GetDesktopObjects(bool isRefresh)
        {
            ProcessMapPage pg = pm.GetPage(displayPage);
            shortcuts = pg.Shortcuts;
            arrows = pg.Arrows;
            groups = pg.Groups;
            if(isRefresh)
                isSystemMap = false;
            else
                isSystemMap = pg.IsSystemMap;
            changes = false;
            if (groups == null) groups = new List<System.Drawing.Rectangle>();
        }
        #endregion
        internal void ShowHome()
        {
            Populate("Home & Resources");
        }
        internal void SavePages()
        {
            pm.SavePages();
        }

        /// <summary>
        /// Snapshots first so Undo brings back both the box and its arrows; arrows go before the
        /// box so none still refers to its ID when IDs are renumbered.
        /// </summary>
        private void DeleteShortcut()
        {
            pm.StoreCurrentPage(shortcuts, arrows, groups);
            RemoveConnectedArrows(selectedSC.ID);
            RemoveSelectedShortcut(selectedSC);
            ChangeMade();
        }

        // Add this in case anything from the outside needs the desktop
        // to delete a valid shortcut choice
        public void AutoDeleteShortcut(int id, int pageIndex)
        {
            pm.StoreCurrentPage(shortcuts, arrows, groups);
            RemoveConnectedArrows(id);
            pm.FindAndRemoveShortcut(id, pageIndex);
            pm.SavePages();
            ChangeMade();
        }

        /// <summary>
        /// Uses the index set by the last MouseMove; the following move recomputes it.
        /// </summary>
        private void DeleteGroup()
        {
            pm.StoreCurrentPage(shortcuts, arrows, groups);
            groups.RemoveAt(deleteGroup);
            deleteGroup = -1;
            ChangeMade();
        }

        private void DeleteArrow()
        {
            pm.StoreCurrentPage(shortcuts, arrows, groups);
            arrows.RemoveAt(deleteArrow);
            deleteArrow = -1;
            ChangeMade();
        }

        /// <summary>
        /// Marks the session dirty, enables Undo and repaints.
        /// </summary>
        private void ChangeMade()
        {
            changes = true;
            this.btnUndo.Enabled = true;
            this.Invalidate();
        }

        private void RemoveSelectedShortcut(ShortCut selectedSC)
        {
            // IDs above the removed one shift down by one so they stay contiguous: removing ID 2
            // from 0–3 turns 3 into 2. Arrow ends at or above the ID shift too; DeleteShortcut has
            // already removed arrows that pointed at the removed ID.
            int id = selectedSC.ID;
            shortcuts.Remove(selectedSC);
            foreach (ShortCut sc in shortcuts)
            {
                if (sc.ID > id)
                    sc.ID--;
            }
            foreach (Arrow arrow in arrows)
            {
                if (arrow.OriginTask >= id)
                    arrow.OriginTask--;
                if (arrow.DestinationTask >= id)
                    arrow.DestinationTask--;
            }
        }

        /// <summary>
        /// Edits the box that the right-click chose; the page is snapshotted only when the dialog
        /// returns OK.
        /// </summary>
        private void popEditText_Click(object sender, EventArgs e)
        {
            using(TextEdit te = new TextEdit())
            {
                te.TaskText = selectedSC.Text;
                te.ShowDialog();
                if (te.IsOK)
                {
                    pm.StoreCurrentPage(shortcuts, arrows, groups);
                    selectedSC.Text = te.TaskText;
                    ChangeMade();
                }
                else
                {
                    this.Invalidate();
                }
            }
        }

        /// <summary>
        /// Leaves edit mode: hides the panel, turns off every tool and tells the host to restore
        /// the desktop size.
        /// </summary>
        private void ResetUI()
        {
            pnlEdit.Visible = false;
            vScrollBar1.Visible = false;
            this.arrowMode = ArrowMode.Off;
            showTargets = false;
            isAutoConnect = false;
            this.Cursor = Cursors.Default;
            useCursor = Cursors.Default;
            this.Invalidate();
            
            // Tell the form to resize
            if (OnSetEditMode != null) OnSetEditMode(new EditModeEventArgs(false));
        }

        // called by delete shortcut or delete arrow
        private void RemoveConnectedArrows(int id)
        {
            // Walks backwards so removing an arrow does not skip the one after it.
            for (int i = arrows.Count - 1; i >= 0; i--)
            {
                if (arrows[i].OriginTask == id || arrows[i].DestinationTask == id)
                {
                    arrows.Remove(arrows[i]);
                }
            }
        }

        /// <summary>
        /// The title is the server's data source followed by the company name, or the company name
        /// alone when the cloud check returns true; a null server changes nothing.
        /// </summary>
        internal void SetCompanyAndUser(NorveTor.SQL.Server server, string company)
        {
            if(server == null) return;
            companyName = server.DataSource + " " + company;
            if (Sage.Cloud.IsSageCloud())
            {
                companyName = company;
            }
            lblPageTitle.Text = companyName;
            lblPageTitle.Refresh();
        }

        internal void RunSelectedShortCut()
        {
        }
        private void StoreOriginals()
        {
            // Deep copies, so edits to boxes and arrows in the session cannot reach the saved
            // originals.
            origShortcuts = pm.MakeDeepCopy(shortcuts);
            origArrows = pm.MakeDeepCopy(arrows);
            origGroups = new List<System.Drawing.Rectangle>(groups);
        }
        private void RestoreOriginals()
        {
            // Copies again, so a second Cancel in a later session still starts from the untouched
            // originals.
            shortcuts = pm.MakeDeepCopy(origShortcuts);
            arrows = pm.MakeDeepCopy(origArrows);
            groups = new List<System.Drawing.Rectangle>(origGroups);
            changes = false;
        }

        // Edit mode is osught, turn on the edit tools and switch to
        // edit mode
        private void lnkEdit_LinkClicked()
        {
            StoreOriginals(); // for RESTORE and CANCEL buttons
            pnlEdit.Visible = true;
            vScrollBar1.BringToFront();
            vScrollBar1.Visible = true;
            dTools1.ClearSelection();
            changes = false; // just entering edit mode
            System.Windows.Forms.Application.DoEvents();
            
            // SHrink the desktop
            if (OnSetEditMode != null) OnSetEditMode(new EditModeEventArgs(true));
            
        }

        private void btnHelp_Click(object sender, EventArgs e)
        {
            using (HelpManager help = new HelpManager(HelpSystem.RalviZo, AppInit.GateKeeper.GetProductEdition()))
            {
                help.ShowHelp(2656); //Home & Resources
            }
        }

        private void btnUndo_Click(object sender, EventArgs e)
        {
            Undo();
        }

        /// <summary>
        /// Empties the page with a snapshot first, so Undo can bring it back; the dirty flag is set
        /// directly instead of through ChangeMade.
        /// </summary>
        private void btnClear_Click(object sender, EventArgs e)
        {
            pm.StoreCurrentPage(shortcuts, arrows, groups);
            shortcuts = new List<ShortCut>();
            arrows = new List<Arrow>();
            groups = new List<System.Drawing.Rectangle>();
            arrowMode = ArrowMode.Off;
            showTargets = false;
            isAutoConnect = false;
            dTools1.ClearSelection();
            changes = true;
            this.btnUndo.Enabled = true;
            this.Invalidate();
        }
        
        /// <summary>
        /// After confirmation, snapshots and lets pm replace the lists with the system map. The
        /// dirty flag is cleared, so Save writes nothing unless more edits follow.
        /// </summary>
        private void btnRestore_Click(object sender, EventArgs e)
        {
            if (MBMessageBox.mbMsgBox("This will restore the current process map to the system's original map. \n\nDo you want to continue?",
                MBMessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                pm.StoreCurrentPage(shortcuts, arrows, groups);
                pm.RestoreSystemMap(displayPage, ref shortcuts, ref arrows, ref groups);
                changes = false;
                this.Invalidate();
            }
        }

        /// <summary>
        /// Puts the originals back into pm's page with its system-map flag and leaves edit mode
        /// without saving to disk.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            RestoreOriginals();
            pm.SetPage(displayPage, shortcuts, arrows, groups, isSystemMap);
            ResetUI();
        }

        /// <summary>
        /// Writes the page with the system-map flag cleared and saves all pages, but only when
        /// something changed.
        /// </summary>
        private void btnApply_Click(object sender, EventArgs e)
        {
            if (changes)
            {
                pm.SetPage(displayPage, shortcuts, arrows, groups, false);
                SavePages();
            }
            ResetUI();
        }

        private void OnScrollValueChanged(object sender, EventArgs e)
        {
            this.Invalidate(); 
        }

        /// <summary>
        /// Works only in edit mode. It pops the previous snapshot into new lists, then disables
        /// Undo and clears the dirty flag once no snapshots remain.
        /// </summary>
        internal void Undo()
        {
            if(!pnlEdit.Visible) return;
            showTargets = false;
            ProcessMapPage pm1 = pm.GetPreviousPage();
            if (pm1 != null)
            {
                shortcuts = new List<ShortCut>(pm1.Shortcuts);
                arrows = new List<Arrow>(pm1.Arrows);
                groups = new List<System.Drawing.Rectangle>(pm1.Groups);
                this.Invalidate(); // must be called because there may be no changes to the display
            }
            if (pm.GetUndoPagesCount() == 0)
            {
                btnUndo.Enabled = false;
                changes = false;
            }
        }

        /// <summary>
        /// Every tool choice first clears auto-connect, capture, targets and the cursor, and then
        /// sets only what that tool needs.
        /// </summary>
        private void dTools1_OnDToolClicked(DToolClickedEventArgs scea)
        {
            isAutoConnect = false;
            isCapture = false;
            showTargets = false;
            this.Cursor = Cursors.Default;
            useCursor = Cursors.Default;
            switch (scea.SelectedTool)
            {
                case DTools.DrawTools.Line:
                    lblSelectedTool.Text = "Drawing straight lines to connect groups";
                    lblMessage.Text = "Draw a line between group boxes";
                    arrowMode = ArrowMode.Line;
                    break;
                case DTools.DrawTools.Manual:
                    lblSelectedTool.Text = "Manually connecting tasks";
                    lblMessage.Text = "Select the starting point";
                    arrowMode = ArrowMode.Start;
                    showTargets = true;
                    CreateTargets();
                    break;
                case DTools.DrawTools.Delete:
                    lblSelectedTool.Text = "Deleting selected objects";
                    lblMessage.Text = "Select an object to delete";
                    arrowMode = ArrowMode.Delete;
                    useCursor = Cursors.No;
                    this.Cursor = Cursors.No;
                    break;
                case DTools.DrawTools.Group:
                    lblSelectedTool.Text = "Creating group boxes";
                    lblMessage.Text = "Draw a box around the tasks to group";
                    arrowMode = ArrowMode.Group;
                    isCapture = true;
                    mouseDown = new Point(-1, -1);
                    break;
                case DTools.DrawTools.AutoConnect:
                    lblSelectedTool.Text = "Automatically connecting tasks as they are added";
                    lblMessage.Text = "Drag items from the system menu";
                    arrowMode = ArrowMode.Start;
                    isAutoConnect = true;
                    break;
                case DTools.DrawTools.Select:
                    lblSelectedTool.Text = "Selecting objects to move around the map";
                    lblMessage.Text = "Move tasks or add tasks from the menu";
                    arrowMode = ArrowMode.Off;
                    break;
                default:
                    break;
            }
            this.Invalidate();
        }
        #region Get rid of the delete icon (delete mode may not be turned off)
        /// <summary>
        /// Wired to the edit panel controls and scroll bars: it keeps the page cursor for
        /// OnMouseLeave, shows the default cursor and clears any delete highlights.
        /// </summary>
        private void OnMouseEnter(object sender, EventArgs e)
        {
            useCursor = this.Cursor;
            this.Cursor = Cursors.Default;
            if (arrowMode == ArrowMode.Delete)
            {
                RemoveDeleteHighlight();
            }
        }

        private void RemoveDeleteHighlight()
        {
            foreach (ShortCut s in shortcuts)
            {
                s.IsDeletable = false;
            }
            foreach (Arrow a in arrows)
            {
                a.IsDeletable = false;
            }
            deleteGroup = -1;
            this.Invalidate();
        }

        private void OnMouseLeave(object sender, EventArgs e)
        {
            this.Cursor = useCursor;
        }
        /// <summary>
        /// Each bar returns to the top or left whenever it is shown or hidden, so a stale offset
        /// never shifts the page.
        /// </summary>
        private void vScrollBar1_VisibleChanged(object sender, EventArgs e)
        {
            vScrollBar1.Value = 0;
        }

        private void hScrollBar1_VisibleChanged(object sender, EventArgs e)
        {
            hScrollBar1.Value = 0;
        }
        #endregion
        
        internal void CreateShortcut(string menuRef, string title, string tabTitle, string subtext, string menuKey)
        {
            // pm needs the current size and grid before it can place the new box.
            pm.SetDesktopSizes(this.Width, this.Height, CELLSIZE, BLOCKWIDTH, BLOCKHEIGHT);
            bool bb5 = false;
            // Redo the subtext's for screens to be filter names
            if (menuRef == "9-5-99")
            {
                // For the "9-5-99" reference the subtext becomes the numeric value of the title.
                // Otherwise bb5 is true when the reference without dashes is six non-numeric
                // characters: "AB-12-34" gives true and "1-2-3" gives false.
                subtext = MBString.Str_Num_Val(title).ToString();
            } else {
                string m = menuRef.Replace("-", "");
                bb5 = m.Length == 6 && !MBString.IsNumeric(m);
            }
            
            pm.CreateShortcut(menuRef, title, tabTitle, subtext, menuKey, bb5);
        }

        private void Desktop_DragLeave(object sender, EventArgs e)
        {
            isDragDrop = false;
            this.Invalidate();
        }

        #region Open/Close Company and so forth
        /// <summary>
        /// Empties the page and the company name; the repaint shows only the background.
        /// </summary>
        internal void ClearAll()
        {
            shortcuts = new List<ShortCut>();
            arrows = new List<Arrow>();
            groups = new List<System.Drawing.Rectangle>();
            companyName = string.Empty;
            this.Invalidate(); // handle clearing of the desktop this way
        }

        /// <summary>
        /// Titles must be set before pages are loaded; saved external icons are then reloaded for
        /// this login.
        /// </summary>
        internal void LoadProcessMaps(string loginName, List<string> titles, bool isInitLoad)
        {
            pm.SetTitles(titles);
            pm.LoadPages(isInitLoad);
            LoadExternalImages(loginName);
        }

        /// <summary>
        /// Writes each external icon to disk under its key so LoadExternalImages can restore it.
        /// </summary>
        internal void Close(string loginName)
        {
            for (int i = 0; i < imgExternal.Images.Count;i++ )
            {
                SaveExternalImage(loginName, imgExternal.Images.Keys[i], imgExternal.Images[i]);
            }
        }

        /// <summary>
        /// Does nothing for an empty login name and never overwrites an existing file; save
        /// failures are logged and skipped.
        /// </summary>
        private void SaveExternalImage(string loginName, string key, Image image)
        {
            if (loginName.Length == 0) return;
            string root = PathHelper.UserMapsFolderSQL(loginName);
            if(!Directory.Exists(root + "Externals"))
            {
                Directory.CreateDirectory(root + "Externals");
            }
            // File name will be same as the key name plus ".key" extension
            string file = root + "Externals\\" + key + ".key";
            if (!File.Exists(file))
            {
                try
                {
                    image.Save(file);
                }
                catch (Exception e)
                {
                    Log.Exception(e);
                }
            }
        }

        /// <summary>
        /// Every file in the Externals folder is loaded, keyed by its name minus the last four
        /// characters.
        /// </summary>
        private void LoadExternalImages(string loginName)
        {
            if (loginName.Length == 0) return;
            string root = PathHelper.UserMapsFolderSQL(loginName);
            if (!Directory.Exists(root + "Externals")) return;
            DirectoryInfo dInfo = new DirectoryInfo(root + "Externals");
            FileSystemInfo[] files = dInfo.GetFileSystemInfos();
            foreach (FileSystemInfo fi in files)
            {
                string key = fi.Name.Substring(0, fi.Name.Length - 4); // chop ".key"
                imgExternal.Images.Add(key, Image.FromFile(fi.FullName)); // the alternative,
                // Icon.ExtractIcon(fi.FullName), doesn't look as good
            }
        }
        #endregion
        #endregion
        #region IDisposable Support
        protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		#endregion

		#region Designer generated code
		/// <summary>
		/// Method required for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ZalriRix.MasterBuilder.CodePort.Controls.Desktop));
            this.lblPageTitle = new System.Windows.Forms.Label();
            this.popMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.popEditText = new System.Windows.Forms.ToolStripMenuItem();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.pnlEdit = new System.Windows.Forms.Panel();
            this.lblSelectedTool = new System.Windows.Forms.Label();
            this.dTools1 = new ZalriRix.MasterBuilder.CodePort.Controls.DeskTopUI.DTools();
            this.btnHelp = new System.Windows.Forms.Button();
            this.lblMessage = new System.Windows.Forms.Label();
            this.btnApply = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnRestore = new System.Windows.Forms.Button();
            this.btnClearAll = new System.Windows.Forms.Button();
            this.btnUndo = new System.Windows.Forms.Button();
            this.vScrollBar1 = new System.Windows.Forms.VScrollBar();
            this.hScrollBar1 = new System.Windows.Forms.HScrollBar();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.ttProps = new System.Windows.Forms.ToolTip(this.components);
            this.imgExternal = new System.Windows.Forms.ImageList(this.components);
            this.popMenu.SuspendLayout();
            this.pnlEdit.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblPageTitle
            // 
            this.lblPageTitle.AutoSize = true;
            this.lblPageTitle.BackColor = System.Drawing.Color.Transparent;
            this.lblPageTitle.Font = new System.Drawing.Font("Segoe UI", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.lblPageTitle.Location = new System.Drawing.Point(12, 9);
            this.lblPageTitle.Name = "lblPageTitle";
            this.lblPageTitle.Size = new System.Drawing.Size(101, 30);
            this.lblPageTitle.TabIndex = 8;
            this.lblPageTitle.Text = "Company";
            // 
            // popMenu
            // 
            this.popMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.popEditText});
            this.popMenu.Name = "popMenu";
            this.popMenu.Size = new System.Drawing.Size(119, 26);
            // 
            // popEditText
            // 
            this.popEditText.Name = "popEditText";
            this.popEditText.Size = new System.Drawing.Size(118, 22);
            this.popEditText.Text = "Edit Text";
            this.popEditText.Click += new System.EventHandler(this.popEditText_Click);
            // 
            // pnlEdit
            // 
            this.pnlEdit.BackColor = System.Drawing.SystemColors.MenuBar;
            this.pnlEdit.Controls.Add(this.lblSelectedTool);
            this.pnlEdit.Controls.Add(this.dTools1);
            this.pnlEdit.Controls.Add(this.btnHelp);
            this.pnlEdit.Controls.Add(this.lblMessage);
            this.pnlEdit.Controls.Add(this.btnApply);
            this.pnlEdit.Controls.Add(this.btnCancel);
            this.pnlEdit.Controls.Add(this.btnRestore);
            this.pnlEdit.Controls.Add(this.btnClearAll);
            this.pnlEdit.Controls.Add(this.btnUndo);
            this.pnlEdit.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlEdit.Location = new System.Drawing.Point(0, 544);
            this.pnlEdit.Name = "pnlEdit";
            this.pnlEdit.Size = new System.Drawing.Size(555, 85);
            this.pnlEdit.TabIndex = 15;
            this.pnlEdit.Visible = false;
            this.pnlEdit.MouseEnter += new System.EventHandler(this.OnMouseEnter);
            this.pnlEdit.MouseLeave += new System.EventHandler(this.OnMouseLeave);
            // 
            // lblSelectedTool
            // 
            this.lblSelectedTool.Location = new System.Drawing.Point(7, 6);
            this.lblSelectedTool.Name = "lblSelectedTool";
            this.lblSelectedTool.Size = new System.Drawing.Size(372, 16);
            this.lblSelectedTool.TabIndex = 41;
            this.lblSelectedTool.Text = "No drawing tool is currently selected";
            this.lblSelectedTool.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.lblSelectedTool.MouseEnter += new System.EventHandler(this.OnMouseEnter);
            // 
            // dTools1
            // 
            this.dTools1.BackColor = System.Drawing.SystemColors.MenuBar;
            this.dTools1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.dTools1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.dTools1.Location = new System.Drawing.Point(385, 0);
            this.dTools1.Margin = new System.Windows.Forms.Padding(4);
            this.dTools1.Name = "dTools1";
            this.dTools1.Size = new System.Drawing.Size(120, 80);
            this.dTools1.TabIndex = 40;
            this.dTools1.OnDToolClicked += new ZalriRix.MasterBuilder.CodePort.Controls.DeskTopUI.DTools.DToolClickedEventHandler(this.dTools1_OnDToolClicked);
            this.dTools1.MouseEnter += new System.EventHandler(this.OnMouseEnter);
            // 
            // btnHelp
            // 
            this.btnHelp.Location = new System.Drawing.Point(6, 56);
            this.btnHelp.Name = "btnHelp";
            this.btnHelp.Size = new System.Drawing.Size(54, 25);
            this.btnHelp.TabIndex = 29;
            this.btnHelp.Text = "Help";
            this.btnHelp.UseVisualStyleBackColor = true;
            this.btnHelp.Click += new System.EventHandler(this.btnHelp_Click);
            this.btnHelp.MouseEnter += new System.EventHandler(this.OnMouseEnter);
            // 
            // lblMessage
            // 
            this.lblMessage.BackColor = System.Drawing.Color.LemonChiffon;
            this.lblMessage.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lblMessage.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.lblMessage.ForeColor = System.Drawing.Color.Black;
            this.lblMessage.Location = new System.Drawing.Point(7, 27);
            this.lblMessage.Name = "lblMessage";
            this.lblMessage.Size = new System.Drawing.Size(372, 25);
            this.lblMessage.TabIndex = 12;
            this.lblMessage.Text = "Select a drawing tool or drag items from the menu";
            this.lblMessage.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.lblMessage.MouseEnter += new System.EventHandler(this.OnMouseEnter);
            // 
            // btnApply
            // 
            this.btnApply.Location = new System.Drawing.Point(260, 56);
            this.btnApply.Name = "btnApply";
            this.btnApply.Size = new System.Drawing.Size(56, 25);
            this.btnApply.TabIndex = 4;
            this.btnApply.Text = "Save";
            this.btnApply.UseVisualStyleBackColor = true;
            this.btnApply.Click += new System.EventHandler(this.btnApply_Click);
            this.btnApply.MouseEnter += new System.EventHandler(this.OnMouseEnter);
            this.btnApply.MouseLeave += new System.EventHandler(this.OnMouseLeave);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(320, 56);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(60, 25);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            this.btnCancel.MouseEnter += new System.EventHandler(this.OnMouseEnter);
            this.btnCancel.MouseLeave += new System.EventHandler(this.OnMouseLeave);
            // 
            // btnRestore
            // 
            this.btnRestore.Location = new System.Drawing.Point(194, 56);
            this.btnRestore.Name = "btnRestore";
            this.btnRestore.Size = new System.Drawing.Size(62, 25);
            this.btnRestore.TabIndex = 2;
            this.btnRestore.Text = "Restore";
            this.btnRestore.UseVisualStyleBackColor = true;
            this.btnRestore.Click += new System.EventHandler(this.btnRestore_Click);
            this.btnRestore.MouseEnter += new System.EventHandler(this.OnMouseEnter);
            this.btnRestore.MouseLeave += new System.EventHandler(this.OnMouseLeave);
            // 
            // btnClearAll
            // 
            this.btnClearAll.Location = new System.Drawing.Point(122, 56);
            this.btnClearAll.Name = "btnClearAll";
            this.btnClearAll.Size = new System.Drawing.Size(68, 25);
            this.btnClearAll.TabIndex = 1;
            this.btnClearAll.Text = "Clear All";
            this.btnClearAll.UseVisualStyleBackColor = true;
            this.btnClearAll.Click += new System.EventHandler(this.btnClear_Click);
            this.btnClearAll.MouseEnter += new System.EventHandler(this.OnMouseEnter);
            this.btnClearAll.MouseLeave += new System.EventHandler(this.OnMouseLeave);
            // 
            // btnUndo
            // 
            this.btnUndo.Location = new System.Drawing.Point(64, 56);
            this.btnUndo.Name = "btnUndo";
            this.btnUndo.Size = new System.Drawing.Size(54, 25);
            this.btnUndo.TabIndex = 0;
            this.btnUndo.Text = "Undo";
            this.btnUndo.UseVisualStyleBackColor = true;
            this.btnUndo.Click += new System.EventHandler(this.btnUndo_Click);
            this.btnUndo.MouseEnter += new System.EventHandler(this.OnMouseEnter);
            this.btnUndo.MouseLeave += new System.EventHandler(this.OnMouseLeave);
            // 
            // vScrollBar1
            // 
            this.vScrollBar1.Dock = System.Windows.Forms.DockStyle.Right;
            this.vScrollBar1.LargeChange = 25;
            this.vScrollBar1.Location = new System.Drawing.Point(538, 0);
            this.vScrollBar1.Maximum = 94;
            this.vScrollBar1.Name = "vScrollBar1";
            this.vScrollBar1.Size = new System.Drawing.Size(17, 544);
            this.vScrollBar1.SmallChange = 5;
            this.vScrollBar1.TabIndex = 16;
            this.vScrollBar1.Visible = false;
            this.vScrollBar1.ValueChanged += new System.EventHandler(this.OnScrollValueChanged);
            this.vScrollBar1.VisibleChanged += new System.EventHandler(this.vScrollBar1_VisibleChanged);
            this.vScrollBar1.MouseEnter += new System.EventHandler(this.OnMouseEnter);
            this.vScrollBar1.MouseLeave += new System.EventHandler(this.OnMouseLeave);
            // 
            // hScrollBar1
            // 
            this.hScrollBar1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.hScrollBar1.LargeChange = 25;
            this.hScrollBar1.Location = new System.Drawing.Point(0, 527);
            this.hScrollBar1.Name = "hScrollBar1";
            this.hScrollBar1.Size = new System.Drawing.Size(538, 17);
            this.hScrollBar1.SmallChange = 5;
            this.hScrollBar1.TabIndex = 18;
            this.hScrollBar1.ValueChanged += new System.EventHandler(this.OnScrollValueChanged);
            this.hScrollBar1.VisibleChanged += new System.EventHandler(this.hScrollBar1_VisibleChanged);
            this.hScrollBar1.MouseEnter += new System.EventHandler(this.OnMouseEnter);
            this.hScrollBar1.MouseLeave += new System.EventHandler(this.OnMouseLeave);
            // 
            // imageList1
            // 
            this.imageList1.Images.AddStrip((System.Drawing.Image)resources.GetObject("imageList1.ImageStream"));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "1-1-0");
            this.imageList1.Images.SetKeyName(1, "1-2-0");
            this.imageList1.Images.SetKeyName(2, "1-5-0");
            this.imageList1.Images.SetKeyName(3, "1-6-0");
            this.imageList1.Images.SetKeyName(4, "2-6-0");
            this.imageList1.Images.SetKeyName(5, "3-6-0");
            this.imageList1.Images.SetKeyName(6, "3-2-0");
            this.imageList1.Images.SetKeyName(7, "3-4-0");
            this.imageList1.Images.SetKeyName(8, "3-9-0");
            this.imageList1.Images.SetKeyName(9, "3-10-2");
            this.imageList1.Images.SetKeyName(10, "3-10-3");
            this.imageList1.Images.SetKeyName(11, "3-10-4");
            this.imageList1.Images.SetKeyName(12, "4-3-3");
            this.imageList1.Images.SetKeyName(13, "4-4-0");
            this.imageList1.Images.SetKeyName(14, "4-7-3");
            this.imageList1.Images.SetKeyName(15, "5-2-1");
            this.imageList1.Images.SetKeyName(16, "5-2-3");
            this.imageList1.Images.SetKeyName(17, "5-2-4");
            this.imageList1.Images.SetKeyName(18, "3-5-0");
            this.imageList1.Images.SetKeyName(19, "3-7-0");
            this.imageList1.Images.SetKeyName(20, "4-2-0");
            this.imageList1.Images.SetKeyName(21, "4-3-1");
            this.imageList1.Images.SetKeyName(22, "4-3-2");
            this.imageList1.Images.SetKeyName(23, "5-2-2");
            this.imageList1.Images.SetKeyName(24, "5-2-6");
            this.imageList1.Images.SetKeyName(25, "5-3-7");
            this.imageList1.Images.SetKeyName(26, "5-5-1");
            this.imageList1.Images.SetKeyName(27, "6-2-0");
            this.imageList1.Images.SetKeyName(28, "6-3-0");
            this.imageList1.Images.SetKeyName(29, "6-4-1");
            this.imageList1.Images.SetKeyName(30, "6-6-1");
            this.imageList1.Images.SetKeyName(31, "6-7-1");
            this.imageList1.Images.SetKeyName(32, "6-9-0");
            this.imageList1.Images.SetKeyName(33, "6-11-1");
            this.imageList1.Images.SetKeyName(34, "7-4-0");
            this.imageList1.Images.SetKeyName(35, "7-6-0");
            this.imageList1.Images.SetKeyName(36, "8-3-0");
            this.imageList1.Images.SetKeyName(37, "8-5-0");
            this.imageList1.Images.SetKeyName(38, "9-2-0");
            this.imageList1.Images.SetKeyName(39, "9-3-0");
            this.imageList1.Images.SetKeyName(40, "9-5-0");
            this.imageList1.Images.SetKeyName(41, "10-3-0");
            this.imageList1.Images.SetKeyName(42, "11-2-0");
            this.imageList1.Images.SetKeyName(43, "11-3-0");
            this.imageList1.Images.SetKeyName(44, "reports");
            this.imageList1.Images.SetKeyName(45, "12-2-0");
            this.imageList1.Images.SetKeyName(46, "12-4-0");
            this.imageList1.Images.SetKeyName(47, "genericTask");
            this.imageList1.Images.SetKeyName(48, "genericReport");
            this.imageList1.Images.SetKeyName(49, "Binos");
            // 
            // ttProps
            // 
            this.ttProps.AutoPopDelay = 5000;
            this.ttProps.InitialDelay = 0;
            this.ttProps.ReshowDelay = 0;
            // 
            // imgExternal
            // 
            this.imgExternal.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
            this.imgExternal.ImageSize = new System.Drawing.Size(32, 32);
            this.imgExternal.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // Desktop
            // 
            this.AllowDrop = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.hScrollBar1);
            this.Controls.Add(this.vScrollBar1);
            this.Controls.Add(this.pnlEdit);
            this.Controls.Add(this.lblPageTitle);
            this.DoubleBuffered = true;
            this.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.Name = "Desktop";
            this.Size = new System.Drawing.Size(555, 629);
            this.DragDrop += new System.Windows.Forms.DragEventHandler(this.Desktop_DragDrop);
            this.DragEnter += new System.Windows.Forms.DragEventHandler(this.Desktop_DragEnter);
            this.DragOver += new System.Windows.Forms.DragEventHandler(this.Desktop_DragOver);
            this.DragLeave += new System.EventHandler(this.Desktop_DragLeave);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.Desktop_Paint);
            this.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.Desktop_MouseDoubleClick);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Desktop_MouseDown);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.Desktop_MouseMove);
            this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.Desktop_MouseUp);
            this.popMenu.ResumeLayout(false);
            this.pnlEdit.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
        private Label lblPageTitle;
        private ContextMenuStrip popMenu;
        private ToolStripMenuItem popEditText;
        private ToolTip toolTip1;
        private Panel pnlEdit;
        private Button btnApply;
        private Button btnCancel;
        private Button btnRestore;
        private Button btnClearAll;
        private Button btnUndo;
        private Label lblMessage;
        private VScrollBar vScrollBar1;
        private Button btnHelp;
        private HScrollBar hScrollBar1;
        private DTools dTools1;
        private Label lblSelectedTool;
        /// <summary>
        /// Images keyed by menu reference, plus the reports, genericTask, genericReport and Binos
        /// fallbacks that GetImage uses.
        /// </summary>
        private System.Windows.Forms.ImageList imageList1;
        private ToolTip ttProps;
        /// <summary>
        /// Icons for external files and folders, keyed by GetKey and held at 32 by 32 pixels in
        /// 8-bit colour.
        /// </summary>
        private ImageList imgExternal;
        private IContainer components;
	}
}
