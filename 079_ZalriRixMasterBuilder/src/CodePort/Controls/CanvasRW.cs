/*
 * Implements an interactive report-layout canvas: a fixed array of 100 ReportRow bands, each
 * holding PageObject text, line, box, detail and picture elements, drawn beside a column of row
 * buttons and edited with the mouse, keyboard, context menu and an in-place AutoSizeTextbox.
 * Mouse-down records the press and picks a mode, mouse-move updates hover cursors and drag
 * previews, mouse-up commits the result, and Paint redraws everything from the shared Rows,
 * selectedObjects and coordinate fields. Object Tops are absolute canvas pixels and Lefts include
 * the button column, while each row's Top is kept equal to the previous row's Top plus Height by
 * AddToRowHeight, CalcRowTops and AdjustRowTopsFromThisRowDown. Edits push UndoObject entries onto
 * one stack, and entries sharing a group number are undone together. File open, save, style
 * templates and report generation convert between these canvas coordinates and row-relative,
 * button-free ones.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;
using System.Text;
using System.Windows.Forms;
using NorveTor.SQL;
using ZalriRix.DataAccess;
using ZalriRix.FileUtilities;
using ZalriRix.MasterBuilder.Data;
using ZalriRix.MasterBuilder.Forms.ReviewAndReporting;
using ZalriRix.MasterBuilder.IO;
using ZalriRix.MasterBuilder.Reporting;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.Messaging;
using ZalriRix.PathUtilities;
using ZalriRix.ReportManager;
using ZalriRix.Reporting;
using ZalriRix.StringUtilities;

namespace ZalriRix.MasterBuilder.CodePort.Controls
{
	public class CanvasRW : UserControl
	{
        /// <summary>
        /// Layout metrics scaled by GlobalConstants.dpiFactor: the row-button column width, the
        /// standard row height and the width of the drop-down arrow area at the right end of each
        /// button. They are field initializers, so they already hold their values when the
        /// constructor calls InitRows.
        /// </summary>
        private int BUTTON_WIDTH = (int)(106 * GlobalConstants.dpiFactor);
        private int ROW_HEIGHT = (int)(22 * GlobalConstants.dpiFactor);
        private int DOWNBUTTON_WIDTH = (int)(22 * GlobalConstants.dpiFactor);

		/// <summary>
		/// Always 100 rows; FindMouseRow, GetModifiedRowsForSaving and the loops below rely on that
		/// count. Each row's Top is the running sum of the heights above it, and its PageObjects
		/// carry absolute canvas Tops plus a RowTop measured from the row's Top.
		/// </summary>
		public ReportRow[] Rows = new ReportRow[100];
		bool changes;

		/// <summary>
		/// artist paints shapes, capture areas and splitters; canMan answers field-type questions,
		/// hit tests resize handles, builds resize targets and calc strings, and nudges selections
		/// sideways.
		/// </summary>
		Artist artist = new Artist();
		CanvasManager canMan = new CanvasManager();
		Pen pen = new Pen(Color.Black);
        bool drawing = false;
		/// <summary>
		/// nowXY is the latest pointer position and downXY the press position, both with X shifted
		/// by HScrollValue into page space and Y left in control space. downXY.X == -1 marks that
		/// no press is pending, so MouseUp ignores the release.
		/// </summary>
		Point nowXY = new Point();
		Point downXY = new Point(-1, -1);
		/// <summary>
		/// During a resize, anchorXY is the corner that stays fixed and resizeXY the corner or edge
		/// following the pointer; NormalizeResizeStartAndEndPoints turns the pair into a rectangle.
		/// resizeTargets holds the handle rectangles of the single selected object.
		/// </summary>
		Point anchorXY = new Point();
		Point resizeXY = new Point();
		List<Rectangle> resizeTargets = new List<Rectangle>();
        DashStyle dashStyle = System.Drawing.Drawing2D.DashStyle.Solid;
        Canvas.eResize resizeMode = Canvas.eResize.None;
        /// <summary>
        /// Undo history of UndoObject entries; consecutive entries with the same GroupNumber are
        /// undone as one step, which is why composite actions increment groupNumber before pushing
        /// their entries.
        /// </summary>
        Stack undoStack = new Stack();
		/// <summary>
		/// activeObject is the index, within Rows[mouseRow].PageObjects, of the object last hit by
		/// a click, or -1; the align commands use it as the reference object.
		/// </summary>
		int activeObject = -1;
		int groupNumber = 0;
		bool isControlKeyDown = false;
        /// <summary>
        /// Row indexes: buttonRow is the row whose button is pressed or highlighted, mouseRow the
        /// row under the last press, mouseUpRow the row under the release, and lastRow the row
        /// highlighted on the previous paint so HiLiteRow can redraw its button raised. killRow
        /// asks the next DrawButtons to clear the highlight once.
        /// </summary>
        int buttonRow = -1;
        int mouseRow = -1;
        int mouseUpRow = -1;
        int lastRow = -1;
        bool isRowDrag = false;
        bool killRow = false;
        /// <summary>
        /// vTop is the canvas Top of the first visible row; it is subtracted from canvas Y values
        /// to get control Y values and added for the reverse.
        /// </summary>
        int vTop = 0;
        int tbHeight = 0;
		/// <summary>
		/// origDrawMode holds the tool the user chose; drawMode may switch temporarily to Move or
		/// Resize during a drag, and ResetDrawingFlags restores it from origDrawMode.
		/// </summary>
		Canvas.eLineLock lineLock = Canvas.eLineLock.None;
		Canvas.eDrawMode origDrawMode = Canvas.eDrawMode.Text;
		Canvas.eDrawMode drawMode = Canvas.eDrawMode.Text;
		List<CalcField> _calcFields = new List<CalcField>();
        ZalriRix.MasterBuilder.Forms.ReviewAndReporting.ImportField importer;
		Cursor defaultCursor = Cursors.Cross;
		/// <summary>
		/// isRowSwitchOK is false when the selection spans more than one row; such selections stay
		/// on their rows when moved and disable Cut, Copy and Align Tops. isPotentialGroupSelect is
		/// set by a press on empty space in Select mode and cleared once the drag passes 5 pixels
		/// on both axes. isExistingText tells AssignText that the text box holds an object removed
		/// by a double-click.
		/// </summary>
		bool isRowSwitchOK = true;
		bool isPotentialGroupSelect = false;
		bool isExistingText = false;
        /// <summary>
        /// Set by BuildLists and written by SaveFile, so BuildLists has to run before a save for
        /// the current calculations to be stored.
        /// </summary>
        string _calcFieldString = string.Empty;
        /// <summary>
        /// Cached results of CalcNewHeight(2) and CalcNewHeight(4), filled on first use by
        /// CleanUpRowHeight.
        /// </summary>
        int halfHeight = 0;
        int quarterHeight = 0;
        /// <summary>
        /// Index into Rows[mouseRow].Splitters of the splitter being dragged, or -1 when none is.
        /// </summary>
        int activeSplitter = -1;
		/// <summary>
		/// Size of the printable detail area in canvas pixels, set by SetDetailArea; it is drawn to
		/// the right of the button column and limits field growth and the rows built by
		/// GenerateRowObjects.
		/// </summary>
		int detailWidth = 816;
		int detailHeight = 1056;

		// Properties
		#region Properties
		public int VScrollValue { get; set; }
		public int HScrollValue { get; set; }
		/// <summary>
		/// Set by the host after scrolling; the next Paint commits an open text box and clears the
		/// flag.
		/// </summary>
		public bool IsScroll { get; set; }
		public Color PageForeColor { get; set; }
		public Color PageBackColor { get; set; }
		public int LineWidth { get; set; }
		/// <summary>
		/// Dirty flag raised by edits and cleared by NewPage, OpenFile and SaveFile.
		/// </summary>
		public bool Changes 
		{
			get { return changes; }
			set { changes = value; } 
		}
		public string PrimaryTable { get; set; }
		/// <summary>
		/// True while the in-place text box is open for typing.
		/// </summary>
		public bool IsTextActive 
		{
			get { return autoSizeTextbox1.Visible;}
		}
		/// <summary>
		/// selectedObjects holds references to selected PageObjects inside Rows, except after a row
		/// change where it holds a copy of the moved object; slot 0 can be null, which
		/// IsObjectToWorkWith checks. It has no initializer, so it exists only after Load or
		/// NewPage. copiedObjects is the internal clipboard, null until the first copy.
		/// </summary>
		private List<PageObject> selectedObjects { get; set; }
		private List<PageObject> copiedObjects { get; set; }
		#endregion

		// Constructor
		#region Constructor
		public CanvasRW()
		{
			InitializeComponent();
			InitRows(false);

			LineWidth = 1;
		}
		#endregion
		// Public methods
		#region Public methods
		public void SetVScrollValue(int vScroll)
		{
			VScrollValue = vScroll;
            vTop = Rows[VScrollValue].Top;
		}
		#endregion
		// Public properties
		#region Public properties

		public Canvas.eDrawMode DrawMode
		{
			get { return drawMode; }
			set
			{
				drawMode = value;
				origDrawMode = DrawMode;
				switch (value)
				{
					case Canvas.eDrawMode.Text:
                    case Canvas.eDrawMode.Line:
                    case Canvas.eDrawMode.Detail:
                    case Canvas.eDrawMode.Box:
                    case Canvas.eDrawMode.Picture:
						DeSelectAll();
						defaultCursor = Cursors.Cross;
						break;
					case Canvas.eDrawMode.Move:
						defaultCursor = Cursors.SizeAll;
						break;
					case Canvas.eDrawMode.Delete:
					case Canvas.eDrawMode.Resize:
						break;
					case Canvas.eDrawMode.Select:
						defaultCursor = Cursors.Arrow;
						break;
				}
			}
		}

        /// <summary>
        /// Write-only; the style name is converted by POConvert and used for new lines and boxes
        /// and for text created in AssignText.
        /// </summary>
        public string LineDrawStyle
        {
            set { dashStyle = POConvert.ToDashStyle(value); }
        }
		#endregion
		// Events
		#region Events
		private void CanvasRW_Load(Object sender, EventArgs e)
		{
			selectedObjects = new List<PageObject>();

			PageForeColor = Color.Black;
			PageBackColor = Color.White;
			lstRowType.Visible = false;
			lstProps.Visible = false;
		}

		/// <summary>
		/// Paints back to front: the white detail area, the Select rubber band, row separators, the
		/// dashed detail outline, the objects and splitters of visible rows, the shape being drawn,
		/// dashed move or resize previews, and finally the row-button column on top. Text left open
		/// while scrolling is committed first so it is not drawn at a stale position.
		/// </summary>
		private void CanvasRW_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
            if (IsScroll && autoSizeTextbox1.Visible)
            {
                AssignText();
            }
            IsScroll = false;

			DisplayDetailArea(e.Graphics, false);

			if (drawing && drawMode == Canvas.eDrawMode.Select)
			{
                Point p1 = new Point();
                Point p2 = new Point();
				NormalizeStartAndEndPoints(ref p1, ref p2);
				artist.DrawCaptureArea(p1, p2, e.Graphics);
			}

            DrawRows(e.Graphics);

			DisplayDetailArea(e.Graphics, true);

            int height = 0;

			// Rows are drawn from the first visible one, stopping once the running total of row
			// heights would pass the control height.
			for (int i = VScrollValue; i < Rows.Length; i++)
			{
                if (height + Rows[i].Height > Height)
                {
                    break;
                }

                artist.DrawTheRowObjects(Rows[i].PageObjects, e.Graphics, Rows[VScrollValue].Top, HScrollValue);
                artist.DrawSplitters(Rows[i].Splitters, e.Graphics, vTop, HScrollValue);
                height += Rows[i].Height;
			}

			// The rubber-band shape uses page X, so the horizontal scroll is removed before
			// drawing in control coordinates.
			if (drawing && drawMode != Canvas.eDrawMode.Select)
			{
				artist.ForeColor = PageForeColor;
				artist.BackColor = PageBackColor;
				artist.PenDashStyle = dashStyle;
				artist.PenLineWidth = LineWidth;

                Point p1 = new Point();
                Point p2 = new Point();

				NormalizeStartAndEndPoints(ref p1, ref p2);
				p1.X -= HScrollValue;
                p2.X -= HScrollValue;
                
				artist.DrawCurrentObject(p1, p2, e.Graphics, GetObjectType());
			}

			if (IsObjectToWorkWith())
			{
                using (Pen p = new Pen(Color.Black))
                {
                    p.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;

                    // Each selected object is drawn dashed at the pointer, keeping its offset from
                    // the press point.
                    if (drawMode == Canvas.eDrawMode.Move)
                    {
                        bool saveNowY = false;

                        // A selection spread over several rows may not change rows, so its preview
                        // keeps the press Y and only slides sideways.
                        if (selectedObjects.Count > 1 && !isRowSwitchOK)
                        {
                            saveNowY = true;
                        }

                        foreach (PageObject po in selectedObjects)
                        {
                            artist.OffsetX = downXY.X - po.Left + HScrollValue;
                            artist.OffsetY = downXY.Y - po.Top;
                            if (saveNowY)
                            {
                                nowXY.Y = downXY.Y;
                            }
                            nowXY.Y -= vTop;
                            
                            artist.DrawCurrentObject(p, po, nowXY, e.Graphics);
                        }

                        // A single object also gets vertical guide lines from the top of the
                        // control to its left and right edges.
                        if (selectedObjects.Count == 1)
                        {
                            TrackTheObject(e.Graphics);
                        }
                    }
                    else if (drawMode == Canvas.eDrawMode.Resize)
                    {
                        // The resize preview is the rectangle spanned by the fixed anchor and the
                        // dragged corner, shifted into control coordinates.
                        Point p1 = new Point();
                        Point p2 = new Point();

                        NormalizeResizeStartAndEndPoints(ref p1, ref p2);
                        p1.X -= HScrollValue;
                        p1.Y -= vTop;
                        p2.X -= HScrollValue;
                        p2.Y -= vTop;
                        
                        artist.DrawCurrentObject(p, p1, p2, e.Graphics, GetObjectType());
                        
                    }
                }
			}

			DrawButtons(e.Graphics);
		}
		
		/// <summary>
		/// Draws two dashed salmon lines from y = 0 down to the moving object's top, at its left
		/// and right edges, using the offsets recorded by SetObjectOffsets; e.g. pointer (400, 90)
		/// with offsets (20, 5) and width 100 gives lines at x 380 and 480 reaching y 85.
		/// </summary>
		private void TrackTheObject(Graphics g)
		{
			pen.Color = Color.Salmon;
			pen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;

            Point p1 = new Point(nowXY.X - artist.OffsetX, nowXY.Y - artist.OffsetY);
            Point p2 = new Point(p1.X + selectedObjects[0].Width, p1.Y + selectedObjects[0].Height);

			g.DrawLine(pen, p1.X, 0 ,p1.X, p1.Y);
			g.DrawLine(pen, p2.X, 0, p2.X, p1.Y);            
		}		

		/// <summary>
		/// Reopens plain text for editing: the clicked object, already selected by the preceding
		/// MouseDown, is removed from its row and the text box is loaded with its text.
		/// isExistingText makes AssignText push a Delete for the original in the same undo group as
		/// the re-added text, so one undo restores it.
		/// </summary>
		private void CanvasRW_DoubleClick(object sender, System.EventArgs e)
		{
			if (IsMouseOnExistingText())
			{
                int i;
				for (i = 0; i < Rows[mouseRow].PageObjects.Count; i++)
				{
					if (Rows[mouseRow].PageObjects[i].Equals(selectedObjects[0]))
					{
						isExistingText = true;

						Rows[mouseRow].PageObjects.RemoveAt(i);
						Invalidate();
						LocateTextBox(true);
						return;
					}
				}
			}
		}

        /// <summary>
        /// True only for a selected Text object whose Text equals its DisplayText and is not a
        /// calculated field, i.e. literal text rather than a field shown by a label.
        /// </summary>
        private bool IsMouseOnExistingText()
        {
            if (IsObjectToWorkWith() && (selectedObjects[0].Type == PageObject.eElementType.Text) &&
                (selectedObjects[0].Text == selectedObjects[0].DisplayText) &&
                canMan.IsCalcField(selectedObjects[0].Text) == false)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Compares press and current points exactly, so a one-pixel drag counts as movement.
        /// </summary>
        private bool IsMouseMoved()
        {
            if (downXY.X == nowXY.X && downXY.Y == nowXY.Y)
            {
                return false;
            }

            return true;
        }

		/// <summary>
		/// Any open text is committed first so the press acts on saved objects. The press is then
		/// routed to the row-button column when it lands in the leftmost BUTTON_WIDTH pixels,
		/// otherwise to the page.
		/// </summary>
		private void CanvasRW_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
            AssignText();

            // X is stored in page space (scroll added) while Y stays in control space; later code
            // adds vTop wherever canvas Y is needed.
            downXY = new Point(e.X + HScrollValue, e.Y);
			mouseRow = FindMouseRow(e.Y);
			KillLists();

			if (e.X < BUTTON_WIDTH)
			{
				MouseDownOnRowButtons(mouseRow, e);
				return;
			}
			else
			{
				MouseDownOnReportPage(ref mouseRow, e);
			}
		}

        #region CanvasRW private methods
		/// <summary>
		/// A left click on the arrow part of a button (its last ROW_HEIGHT pixels) opens the
		/// row-type list; a right press starts a row drag whose target follows the pointer in
		/// MouseMovedOnRowButtons and is applied on MouseUp.
		/// </summary>
		private void MouseDownOnRowButtons(int mouseRow, MouseEventArgs e)
		{
            buttonRow = mouseRow;
			switch (e.Button)
            {
                case MouseButtons.Left:
                    {
                        if (e.X > BUTTON_WIDTH - ROW_HEIGHT && e.X < BUTTON_WIDTH)
                        {
                            PlaceAndShowRowTypeList();
                        }
                        break;
                    }

                case MouseButtons.Right:
                    {
                        isRowDrag = true;
                        lastRow = mouseRow;
                        break;
                    }
            }

			Invalidate();
		}


		/// <summary>
		/// Decides what a press on the page starts. mouseRow is passed by reference because a hit
		/// on an unassigned image switches it to row 0. The order matters: the selection is settled
		/// first, a right click then shows the menu and ends the press, a hovered handle or
		/// splitter switches to Resize, the four-way cursor over a selection switches to Move, and
		/// the final switch prepares the chosen mode.
		/// </summary>
		private void MouseDownOnReportPage(ref int mouseRow, MouseEventArgs e)
		{
			bool isText = false;

			// The user's tool is saved so the temporary Move or Resize chosen below is reverted by
			// ResetDrawingFlags.
			origDrawMode = drawMode;
            buttonRow = -1;

            // The VSplit cursor, set while hovering a splitter, means the press grabs the
            // splitter, so object hit testing is skipped.
            if (this.Cursor != Cursors.VSplit)
            {
                activeObject = FindSelectedObject(downXY, ref mouseRow);
            }
            else
            {
                activeObject = -1;
            }

			if (activeObject > -1)
			{
                if (Rows[mouseRow].PageObjects[activeObject].Type == PageObject.eElementType.Text)
				{
					isText = true;
				}

				// Ctrl-click toggles the object in or out of the group and rechecks whether the
				// group still fits on one row.
				if (isControlKeyDown)
				{
                    if (Rows[mouseRow].PageObjects[activeObject].IsSelected)
					{
                        Rows[mouseRow].PageObjects[activeObject].IsSelected = false;
						RemoveSelectedObjectFromGroup(Rows[mouseRow].PageObjects[activeObject]);
					}
					else
					{
						AddSelectedObjectToGroup(activeObject, mouseRow);
					}

					isRowSwitchOK = AreSelectedObjectsOnSameRow();
				}
				else if (!canMan.IsMouseOnGroupObject(selectedObjects, downXY)
					&& (e.Button == MouseButtons.Left
					|| (e.Button == MouseButtons.Right && selectedObjects.Count <= 1)))
				{
					// The hit replaces the selection unless the press lands on an already selected
					// group member, so the group can be dragged, or is a right click with several
					// objects selected, so the menu applies to the group.
					SelectSingleObject(activeObject, mouseRow);
				}
			}
			else
			{
				// On empty space, a press away from any resize handle clears the selection; it
				// then either starts a splitter drag, with the point converted to canvas Y, or in
				// Select mode arms a rubber-band selection.
				if (resizeMode == Canvas.eResize.None)
				{
					DeSelectAll();
                    this.selectedObjects = new List<PageObject>();
                    if (e.Button == MouseButtons.Left && this.Cursor == Cursors.VSplit)
                    {
                        resizeMode = Canvas.eResize.Splitter;
                        activeSplitter = GetSplitter(new Point(downXY.X, downXY.Y + vTop), mouseRow);
                    }
                    else if (drawMode == Canvas.eDrawMode.Select)
                    {
                        isPotentialGroupSelect = true;
                    }
				}
			}

			// The context menu consumes a right click; downXY.X = -1 tells MouseUp to ignore the
			// release.
			if (e.Button == MouseButtons.Right && this.Cursor != Cursors.VSplit)
			{
				ManagePopMenu(e.X, e.Y);

				downXY.X = -1;
				return;
			}

			// resizeMode was set by hovering over a handle in MouseMovedOnReportPage.
			if (resizeMode != Canvas.eResize.None)
			{
                if (IsObjectToWorkWith() || this.Cursor == Cursors.VSplit)
                {
                    drawMode = Canvas.eDrawMode.Resize;
                }
			}

			if (this.Cursor == Cursors.SizeAll)
			{
				if (drawMode == Canvas.eDrawMode.Select || drawMode == Canvas.eDrawMode.Text)
				{
					if (selectedObjects.Count > 0)
					{
						drawMode = Canvas.eDrawMode.Move;
					}
				}
			}

			// Shape tools and Select start a rubber band; Text opens a new text box unless the
			// press hit existing text or a splitter; Move records the pointer offset; Resize fixes
			// the anchor corner.
			switch (drawMode)
			{
                case Canvas.eDrawMode.Box:
                case Canvas.eDrawMode.Detail:
                case Canvas.eDrawMode.Line:
                case Canvas.eDrawMode.Picture:
				case Canvas.eDrawMode.Select:
                    {
                        drawing = true;
                        break;
                    }

                case Canvas.eDrawMode.Text:
                    {
                        if (isText == false && this.Cursor != Cursors.VSplit)
                        {
                            LocateTextBox(false);
                        }
                        break;
                    }

				case Canvas.eDrawMode.Move:
                    {
                        SetObjectOffsets();
                        break;
                    }

				case Canvas.eDrawMode.Resize:
                    {
                        SetResizeAnchorPoints();
                        break;
                    }

                case Canvas.eDrawMode.Delete:
                	break;
			}
		}

		/// <summary>
		/// Stores the pointer in page X, routes to the button column or the page, and repaints on
		/// every move so previews follow the pointer.
		/// </summary>
		private void CanvasRW_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
            nowXY = new Point(e.X + HScrollValue, e.Y);

            if (e.X < BUTTON_WIDTH)
            {
                MouseMovedOnRowButtons(e);
            }
            else
            {
                MouseMovedOnReportPage(e);
            }

			this.Invalidate();
		}

		/// <summary>
		/// Hovering the button column shows a hand; during a right drag buttonRow, the target of
		/// the row move, follows the row under the pointer.
		/// </summary>
		private void MouseMovedOnRowButtons(MouseEventArgs e)
		{
			switch (e.Button)
			{
				case MouseButtons.None:
					{
						this.Cursor = Cursors.Hand;
						break;
					}

				case MouseButtons.Right:
					{
						buttonRow = FindMouseRow(e.Y);
						break;
					}
			}
		}

		/// <summary>
		/// With no button down this sets hover state: text objects never offer resize handles,
		/// other selected objects report the handle under the pointer, and the cursor becomes a
		/// handle cursor, the splitter cursor, the four-way cursor over an object, or the tool's
		/// default. With the left button down it updates the rubber-band threshold, the line lock
		/// or the resize point.
		/// </summary>
		private void MouseMovedOnReportPage(MouseEventArgs e)
		{
			switch (e.Button)
			{
				case MouseButtons.None:
					{
						if (IsObjectToWorkWith())
						{
                            if (selectedObjects[0].Type == PageObject.eElementType.Text)
							{
								resizeMode = Canvas.eResize.None;
							}
							else
							{
								resizeMode = canMan.TestResizeTargets(nowXY, resizeTargets);
							}
						}

						if (resizeMode == Canvas.eResize.None)
						{
							switch (drawMode)
							{
								// In Select and Line modes objects are never hit, so the cursor
								// stays the default.
								case Canvas.eDrawMode.Select: //Fall through
								case Canvas.eDrawMode.Line:
									{
										this.Cursor = defaultCursor;
										break;
									}

								default:
									{
                                        if (IsMouseOnSplitter())
                                        {
                                            this.Cursor = Cursors.VSplit;
                                        }
										else if (IsMouseInsideObject(nowXY))
										{
											this.Cursor = Cursors.SizeAll;
										}
										else
										{
											this.Cursor = defaultCursor;
										}
										break;
									}
							}
						}
						else
						{
                            this.Cursor = canMan.GetResizeCursor(resizeMode);
						}
						break;
					}

				case MouseButtons.Left:
					{
						// isPotentialGroupSelect is cleared, making the drag a real rubber band,
						// only once both axes move more than 5 pixels; a drag of (8, 3) stays
						// potential and MouseUp discards it.
						if (isPotentialGroupSelect && (Math.Abs(downXY.X - nowXY.X) > 5 && Math.Abs(downXY.Y - nowXY.Y) > 5))
						{
							isPotentialGroupSelect = false;
						}

						switch (drawMode)
						{
							case Canvas.eDrawMode.Line:
								{
									SetLineLock();
									AdjustMouseToLineLock();
									break;
								}

							case Canvas.eDrawMode.Resize:
								{
                                    if (resizeMode == Canvas.eResize.Splitter)
                                    {
                                        MoveSplitter(e.X);
                                    }
                                    else
                                    {
                                        AdjustMouseLocationPoint();
                                    }
									break;
								}
						}
						break;
					}
			}
		}

		/// <summary>
		/// Commits what the press started. A release with no pending press (downXY.X == -1) does
		/// nothing. If the pointer moved, the left button finishes a rubber band, a move, a
		/// splitter drag, a resize or a new shape, and the heights and field widths of the touched
		/// rows are recomputed; a right drag from the button column moves a row. ResetDrawingFlags
		/// runs at the end so the next press starts from the user's tool.
		/// </summary>
		private void CanvasRW_MouseUp(object sender, MouseEventArgs e)
		{
			if (downXY.X == -1)
			{
				return;
			}

			// A press on empty space in Select mode that moved less than 5 pixels on both axes is
			// treated as a click and opens a text box there.
			if (isPotentialGroupSelect && Math.Abs(downXY.X - nowXY.X) < 5 && Math.Abs(downXY.Y - nowXY.Y) < 5)
			{
				LocateTextBox(false);
			}

			if (downXY.X != nowXY.X || downXY.Y != nowXY.Y)
			{
                // The release point replaces nowXY, and line locking is applied again to it below.
                nowXY = new Point(e.X + HScrollValue, e.Y);
				mouseUpRow = FindMouseRow(e.Y);
				
				// A drag still marked as a potential group select is too small to be a rubber
				// band, so the action and the selection are cancelled.
				if (mouseUpRow < 0 || isPotentialGroupSelect)
				{
					ResetDrawingFlags();
					DeSelectAll();
					Invalidate();
					return;
				}

				if (e.Button == MouseButtons.Left)
				{
					if (drawMode == Canvas.eDrawMode.Select)
					{
						CaptureSelectedObjects();
					}
					else
					{
                        AdjustMouseToLineLock();
						AdjustMouseLocationPoint();

                        if (drawMode == Canvas.eDrawMode.Move)
                        {
                            // Adjust mouseUpRow if selected object(s) is(are) changing rows
                            if (selectedObjects.Count > 0)
                            {
                                // Text lands in the row under the pointer; other objects land in
                                // the row holding their new top edge, converted back to control Y
                                // by removing vTop.
                                if (selectedObjects[0].Type == PageObject.eElementType.Text)
                                {
                                    mouseUpRow = FindMouseRow(nowXY.Y);
                                }
                                else
                                {
                                    mouseUpRow = FindMouseRow(nowXY.Y - (downXY.Y - selectedObjects[0].Top) - vTop);
                                }
                            }

                            // A selection spanning rows is held on its original row.
                            if (selectedObjects.Count > 1 && !isRowSwitchOK)
                            {
                                mouseUpRow = mouseRow;
                            }

                            if (mouseRow == mouseUpRow)
                            {
                                MoveObjectOnSameRow();
                            }
                            else
                            {
                                MoveObjectToDifferentRow();
                            }

                            if (selectedObjects.Count == 1)
                            {
                                canMan.CreateResizeTaregets(selectedObjects[0], ref resizeTargets);
                            }
                            changes = true;
                        }
                        else 
                        {
							// Dragging a top handle above the row into an earlier row moves the
							// object to that row first and reselects it there, so the resize
							// applies to the moved object.
							if (drawMode == Canvas.eDrawMode.Resize && resizeMode != Canvas.eResize.Splitter && 
                                nowXY.Y - vTop < selectedObjects[0].Top && mouseRow > mouseUpRow)
							{
                                MoveObjectToDifferentRow();
								int thisGuy = GetSelectedObjectIndex(selectedObjects[0]);
                                SelectSingleObject(thisGuy, selectedObjects[0].Row);
							}
                            if (resizeMode == Canvas.eResize.Splitter)
                            {
                                UpdateSplitterObjects();
                            }
                            else
                            {
                                SaveObject();
                            }
						}

						// Row heights and field widths are refreshed for the row now holding the
						// first selected object, for the press row if different, for the other
						// rows of a multi-row selection, and for the release row.
						int mouseUpRowNum = -1;
                        if (selectedObjects.Count > 0)
						{
							mouseUpRowNum = FindMouseRow(selectedObjects[0].Top);
							SetRowHeightToTallestObject(mouseUpRowNum);
							AdjustFieldWidths(mouseUpRowNum);
						}

						if (mouseUpRowNum != mouseRow)
						{
							SetRowHeightToTallestObject(mouseRow);
							AdjustFieldWidths(mouseRow);
						}

						if (selectedObjects.Count > 1)
						{
							List<int> rows = new List<int>();
							foreach (PageObject po in selectedObjects)
							{
								if (po.Row != mouseRow && !rows.Contains(po.Row))
								{
									rows.Add(po.Row);
								}

								AdjustFieldWidths(rows);
							}
						}

						if (mouseUpRow != mouseRow)
						{
							SetRowHeightToTallestObject(mouseUpRow);
							AdjustFieldWidths(mouseUpRow);
						}
					}
				}
				else if (isRowDrag)
				{
					// A right drag on the button column moves the pressed row's objects to the row
					// under the release.
					MoveRowObjects(mouseRow, buttonRow);
					lastRow = buttonRow;
				}
			}

			ResetDrawingFlags();
			Invalidate();
		}

        /// <summary>
        /// SetRowType selects the row's current type while the list is still hidden, so the
        /// selection-changed handler ignores that programmatic change.
        /// </summary>
        private void PlaceAndShowRowTypeList()
        {
            SetListboxLocation(lstRowType);
            SetRowType(Rows[mouseRow].RowType);
            lstRowType.Visible = true;
        }
        
        private void PlaceAndShowRowProperties()
        {
            SetListboxLocation(lstProps);
            lstProps.Visible = true;
        }

        /// <summary>
        /// Sizes the list to show every item (ItemHeight × count + 6) and places it at the pressed
        /// row; if it would run past the bottom of the control it is raised so its bottom meets the
        /// row's bottom, never above y = 0. For the 10-item row-type list with 15-pixel items the
        /// height is 156. The left edge lines up with the button's arrow area.
        /// </summary>
        private void SetListboxLocation(ListBox listX)
        {
            listX.Height = (listX.ItemHeight * listX.Items.Count) + 6;
            if (Rows[mouseRow].Top - vTop + listX.Height > this.Height)
            {
                listX.Top = Math.Max(Rows[mouseRow].Top - vTop - listX.Height + Rows[mouseRow].Height, 0);
            }
            else
            {
                listX.Top = Math.Max(Rows[mouseRow].Top - vTop, 0);
            }

            listX.Left = BUTTON_WIDTH - ROW_HEIGHT;
        }

        /// <summary>
        /// Changing the type closes the list, records the row as lastRow and sets killRow so the
        /// next paint clears the button highlight.
        /// </summary>
        private void lstRowType_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (!lstRowType.Visible)
            {
                return;
            }

            lstRowType.Visible = false;
            Rows[mouseRow].RowType = RowButtons.GetRowType(lstRowType.SelectedIndex);
            lastRow = mouseRow;
            killRow = true;

            Invalidate();
        }

		/// <summary>
		/// Applies the chosen row property to buttonRow: Font and Color change every object in the
		/// row, each undoable as one EditRow entry, while the height entries, matched by their
		/// text, are allowed only for empty rows.
		/// </summary>
		private void lstProps_SelectedIndexChanged(object sender, System.EventArgs e)
		{
            switch (lstProps.Text)
            {
                case "Font":
                    {
                        using (FontDialog fd = new FontDialog())
                        {
                            fd.Font = this.Font;
                            if (fd.ShowDialog(this.ParentForm) != DialogResult.Cancel)
                            {
                                ChangeRowFont(fd.Font);
                            }
                        }
                        break;
                    }

                case "Color":
                    {
                        using (ColorPickerDialog picker = new ColorPickerDialog())
                        {
                            picker.SelectedColor = this.PageForeColor;
                            picker.ShowDialog(this);

                            if (picker.DialogResult == DialogResult.OK)
                            {
                                Color color = picker.SelectedColor;
                                this.ChangeRowColor(color);
                            }
                        }
                        break;
                    }

                default:
                    {
                        if (Rows[buttonRow].PageObjects.Count > 0)
                        {
                            MBMessageBox.mbMsgBox("You can only adjust the height of an empty row.");
                        }
                        else
                        {
                            ChangeRowHeight(lstProps.Text);
                        }
                        
                        break;
                    }
            }

			lstProps.Visible = false;

            Invalidate();
		}

		/// <summary>
		/// The text box measures each object's text in the new font, so widths and heights follow
		/// the font.
		/// </summary>
		private void ChangeRowFont(System.Drawing.Font font)
		{
			undoStack.Push(new UndoObject(Canvas.eAction.EditRow, new ReportRow(Rows[buttonRow], buttonRow)));

            foreach (PageObject po in Rows[buttonRow].PageObjects)
			{
				po.Font = font;

                this.autoSizeTextbox1.Font = font;
                RectangleF rect = this.autoSizeTextbox1.GetRectangle(po.Text);
                po.Width = (int)rect.Width;
				po.Height = (int)rect.Height;
			}
		}

		/// <summary>
		/// Recolours every object of buttonRow after saving a copy of the row, from which Reset
		/// restores the colour on undo.
		/// </summary>
		private void ChangeRowColor(System.Drawing.Color color)
		{
			undoStack.Push(new UndoObject(Canvas.eAction.EditRow, new ReportRow(Rows[buttonRow], buttonRow)));

            foreach (PageObject po in Rows[buttonRow].PageObjects)
			{
                po.ForeColor = color;
			}
		}

        /// <summary>
        /// Selecting a fractured row height shortens the height based on the div by to truncate dangling 
        /// pixels. Selecting the full height turns all row height to the global height
        /// in case they were fractured.
        /// </summary>
        /// <param name="selectedHeight"></param>
		private void ChangeRowHeight(string selectedHeight)
        {
            int newHeight = 0;
            int divBy = 0;

            if (selectedHeight.StartsWith("1/4"))
            {
                divBy = 4;
            }
            else if (selectedHeight.StartsWith("1/2"))
            {
                divBy = 2;
            }
            
            newHeight = CalcNewHeight(divBy);
            AddToRowHeight(this.buttonRow, newHeight - Rows[buttonRow].Height);
            Rows[buttonRow].Height = newHeight;

            return;
        }

        /// <summary>
        /// Raises ROW_HEIGHT to the next multiple of the factor strictly above it, then divides;
        /// with ROW_HEIGHT 22, factor 4 gives (22 + 4 − 2) / 4 = 6 and factor 2 gives (22 + 2 − 0)
        /// / 2 = 12. A factor of 0 or less returns ROW_HEIGHT unchanged.
        /// </summary>
        private int CalcNewHeight(int factor)
        {
            int newHeight = ROW_HEIGHT;

            if (factor > 0)
            {
                newHeight = ROW_HEIGHT + (int)(factor - decimal.Remainder(ROW_HEIGHT, factor));
                newHeight /= factor;
            }

            return newHeight;
        }

        /// <summary>
        /// When an output file is opened, roundoff errors can result in the row height
        /// being affected by .5 conversions. Attempt to fix this.
        /// </summary>
        /// <param name="height"></param>
        /// <returns></returns>
        private int CleanUpRowHeight(int height)
        {
            // Snaps a short height to a fractional row size: 10 or less becomes the quarter
            // height, 11 to 14 the half height, and anything larger the full ROW_HEIGHT.
            // CalcRowTops calls it only for heights under ROW_HEIGHT.
            int newHeight = -1;

            if (halfHeight == 0)
            {
                halfHeight = CalcNewHeight(2);
                quarterHeight = CalcNewHeight(4);
            }

            if (height <= 10)
            {
                newHeight = quarterHeight;
            }
            else if (height <= 14)
            {
                newHeight = halfHeight;
            }
            else
            {
                newHeight = ROW_HEIGHT;
            }

            return newHeight;
        }
        
        /// <summary>
        /// Shifts all the PageObjects in origRow to newRow. The origRow is then cleared of PageObjects.
        /// </summary>
        /// <param name="origRow"></param>
        /// <param name="newRow"></param>
		private void MoveRowObjects(int origRow, int newRow)
		{
            if (origRow == newRow) 
            {
                return;
            }

            groupNumber++;

            // If there are existing PageObjects in newRow, copy them down a row
            if (Rows[newRow].PageObjects.Count > 0)
            {
                // Inserting a blank row at the target shifts every later row down one, so a source
                // row below the target has moved to the next index.
                InsertRow(newRow, groupNumber, true);
                if (origRow > newRow)
                {
                    origRow++;
                }
            }

            CopyObjectsToNewRow(origRow, newRow);
            Rows[origRow].PageObjects = new List<PageObject>();

            // Finish setting properties for new row
            Rows[newRow].RowType = Rows[origRow].RowType;

            // The target takes the source's row type. The saved row copy holds the objects now on
            // newRow and is tagged with the source index, which MoveRowObjects(UndoObject) reads
            // as OriginalRow.RowNumber to copy them back.
            undoStack.Push(new UndoObject(Canvas.eAction.MoveRow, new ReportRow(Rows[newRow], origRow), groupNumber));

            Invalidate();
		}

		private void CopyObjectsToNewRow(int origRow, int newRow)
		{
            CopyObjectsToNewRow(origRow, newRow, false);
		}

        /// <summary>
        /// Relabels each source object with the target row and a Top computed from its RowTop, then
        /// appends a copy to the target, so the source objects are changed too. During an insert
        /// the target Top is taken as the previous row's Top plus ROW_HEIGHT, since row Tops are
        /// rebuilt only after the shift. Example: RowTop 3 into a row whose Top is 110 gives Top
        /// 113.
        /// </summary>
        private void CopyObjectsToNewRow(int origRow, int newRow, bool isInsert)
        {
            foreach (PageObject po in Rows[origRow].PageObjects)
            {
                po.Row = newRow;
                if (isInsert)
                {
                    if (newRow > 0)
                    {
                        po.Top = Rows[newRow - 1].Top + ROW_HEIGHT + po.RowTop;
                    }
                    else
                    {
                        po.Top = ROW_HEIGHT + po.RowTop;
                    }
                }
                else
                {
                    po.Top = Rows[newRow].Top + po.RowTop;
                }
                Rows[newRow].PageObjects.Add(new PageObject(po));
            }
        }
        
        /// <summary>
        /// Copies the PageObjects in each row down one row, effectively inserting a new blank row.
        /// </summary>
        /// <param name="newRow"></param>
        /// <param name="groupNumber"></param>
        /// <param name="doPush"></param>
        private void InsertRow(int newRow, int groupNumber, bool doPush)
        {
            int lastRow = FindLastRow() + 1;

            for (int i = lastRow; i > newRow; i--)
            {
                Rows[i].PageObjects = new List<PageObject>();

                CopyObjectsToNewRow(i - 1, i, true);

                Rows[i].Height = Rows[i - 1].Height;
                Rows[i].RowType = Rows[i - 1].RowType;
            }

            Rows[newRow].PageObjects = new List<PageObject>();
            Rows[newRow].Height = ROW_HEIGHT;

            CalcRowTops(false);

            if (doPush)
            {
                undoStack.Push(new UndoObject(Canvas.eAction.InsertRow, newRow, groupNumber));
            }

            killRow = true;
            Changes = true;
        }
        
        /// <summary>
        /// Copies the PageObjects in rows downward and deletes the origin row.
        /// </summary>
        /// <param name="origRow"></param>
        private void DeleteRow(int origRow)
		{
            undoStack.Push(new UndoObject(Canvas.eAction.DeleteRow, new ReportRow(Rows[origRow], origRow)));

            for (int i = origRow; i < Rows.Length - 1; i++)
            {
                Rows[i].PageObjects = new List<PageObject>();

                CopyObjectsToNewRow(i + 1, i);
                Rows[i].RowType = Rows[i + 1].RowType;
                Rows[i].Height = Rows[i + 1].Height;

                Rows[i + 1].Top = Rows[i].Top + Rows[i].Height;
            }

            Rows[Rows.Length - 1].PageObjects = new List<PageObject>();
            killRow = true;
            Changes = true;
		}
        
		/// <summary>
		/// Maps the type to the list index through RowButtons.
		/// </summary>
		private void SetRowType(PageObject.eRowType type)
		{
			lstRowType.SelectedIndex = RowButtons.GetRowTypeValue(type);
		}
        #endregion
		#endregion
		#region DrawingSupport
        /// <summary>
        /// Highlights the buttons of the selected row, or the last row it was on if
        /// the mouse has moved on to another row.
        /// </summary>
        /// <param name="g"></param>
		private void HiLiteRow(Graphics g)
		{
			if (buttonRow == -1)
			{
				return;
			}

            using (Pen silverPen = new Pen(Color.Silver))
            {
                if ((lastRow > -1 && lastRow != mouseRow) || killRow)
                {
                    DrawButtonBorders(Color.White, Color.DarkGray, lastRow, g);

                    silverPen.Width = 1;
                    g.DrawLine(silverPen, BUTTON_WIDTH, Rows[buttonRow].Top - vTop, g.VisibleClipBounds.Width, Rows[buttonRow].Top - vTop);
                    g.DrawLine(silverPen, BUTTON_WIDTH, Rows[buttonRow + 1].Top - vTop, g.VisibleClipBounds.Width, Rows[buttonRow + 1].Top - vTop);
                }

                if (!killRow)
                {
                    DrawButtonBorders(Color.Gray, Color.White, mouseRow, g);

                    silverPen.Color = Color.Black;
                    silverPen.Width = 2;

                    g.DrawLine(silverPen, BUTTON_WIDTH, Rows[buttonRow].Top - vTop, g.VisibleClipBounds.Width,
                        Rows[buttonRow].Top - vTop);

                    g.DrawLine(silverPen, BUTTON_WIDTH, Rows[buttonRow + 1].Top - vTop, g.VisibleClipBounds.Width,
                        Rows[buttonRow + 1].Top - vTop);
                }

                lastRow = mouseRow;
            }
		}

		/// <summary>
		/// Returns the index of the matching object in its row, or the row's object count when none
		/// matches.
		/// </summary>
		private int GetSelectedObjectIndex(PageObject po)
		{
			int i;

            for (i = 0; i < Rows[po.Row].PageObjects.Count; i++)
			{
                if (Rows[po.Row].PageObjects[i].Equals(po))
				{
					break;
				}
			}

			return i;
		}

		/// <summary>
		/// True for an empty selection as well.
		/// </summary>
		private bool AreSelectedObjectsOnSameRow()
		{
			foreach (PageObject po in selectedObjects)
			{
				if (po.Row != selectedObjects[0].Row)
				{
					return false;
				}
			}
			return true;
		}

        /// <summary>
        /// Draws a bevelled border around a row button: c1 on the top and left edges of the label
        /// part and the arrow part, c2 on the bottom and right edges, so swapping the colours
        /// switches between raised and sunken looks. A row of -1 draws nothing.
        /// </summary>
        private void DrawButtonBorders(Color c1, Color c2, int row, Graphics g)
        {
            if (row == -1)
            {
                return;
            }

            using (Pen p = new Pen(c1))
            {
                g.DrawLine(p, 0, Rows[row].Top - vTop + 1, BUTTON_WIDTH - (DOWNBUTTON_WIDTH + 1),
                    Rows[row].Top - vTop + 1);

                g.DrawLine(p, BUTTON_WIDTH - (DOWNBUTTON_WIDTH - 1), Rows[row].Top - vTop + 1, BUTTON_WIDTH - 2,
                    Rows[row].Top - vTop + 1);

                g.DrawLine(p, 0, Rows[row].Top - vTop + 1, 0, Rows[row].Top - vTop + Rows[row].Height - 1);

                g.DrawLine(p, BUTTON_WIDTH - (DOWNBUTTON_WIDTH - 1), Rows[row].Top - vTop + 1, BUTTON_WIDTH - (DOWNBUTTON_WIDTH - 1),
                    Rows[row].Top - vTop + Rows[row].Height - 1);

                p.Color = c2;

                g.DrawLine(p, 1, Rows[row].Top - vTop + Rows[row].Height - 1, BUTTON_WIDTH - 2,
                    Rows[row].Top - vTop + Rows[row].Height - 1);

                g.DrawLine(p, BUTTON_WIDTH - 2, Rows[row].Top - vTop + 1, BUTTON_WIDTH - 2,
                    Rows[row].Top - vTop + Rows[row].Height - 1);

                g.DrawLine(p, BUTTON_WIDTH - (DOWNBUTTON_WIDTH + 1), Rows[row].Top - vTop + 1, BUTTON_WIDTH - (DOWNBUTTON_WIDTH + 1),
                    Rows[row].Top - vTop + Rows[row].Height - 1);
            }
        }
        
        /// <summary>
        /// Displays a dashed line rectangle around the current row.
        /// </summary>
        /// <param name="row"></param>
        /// <param name="g"></param>
        private void ShowMoveBox(int row, Graphics g)
        {
            using (Pen p = new Pen(Color.Black))
            {
                p.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
                g.DrawRectangle(p, 3, Rows[row].Top - vTop + 3, BUTTON_WIDTH - 28, Rows[row].Height - 4);
            }
        }
        
		/// <summary>
		/// Hides both row pop-up lists on every press, so a list closes when the user clicks
		/// elsewhere.
		/// </summary>
		private void KillLists()
		{
			lstRowType.Visible = false;
			lstProps.Visible = false;

            this.Invalidate();
		}
		
		/// <summary>
		/// Applies the drag delta to every selected object in its own row and records each change
		/// in one undo group. Text in a standard-height row only moves sideways, keeping its
		/// vertical slot; other objects move by the delta, e.g. a press at y 60 and release at y 75
		/// moves a top of 52 to 67, and RowTop is recomputed. The selection copies are updated and
		/// each moved object is trimmed against overlapping text.
		/// </summary>
		private void MoveObjectOnSameRow()
		{
            groupNumber++;
            SortRowObjects(mouseRow);

			foreach (PageObject selPO in selectedObjects)
			{
                for (int i = 0; i < Rows[selPO.Row].PageObjects.Count; i++)
				{
                    if (Rows[selPO.Row].PageObjects[i].Equals(selPO))
					{
                        PageObject origPO = new PageObject(Rows[selPO.Row].PageObjects[i]);

                        if (Rows[selPO.Row].PageObjects[i].Type != PageObject.eElementType.Text
                            || Rows[selPO.Row].Height > ROW_HEIGHT)
                        {
                            Rows[selPO.Row].PageObjects[i].Top = 
                                nowXY.Y - (downXY.Y - Rows[selPO.Row].PageObjects[i].Top);

                            Rows[selPO.Row].PageObjects[i].RowTop =
                                Rows[selPO.Row].PageObjects[i].Top - Rows[selPO.Row].Top;
                        }

						Rows[selPO.Row].PageObjects[i].Left = nowXY.X - (downXY.X - Rows[selPO.Row].PageObjects[i].Left);

						selPO.Top = Rows[selPO.Row].PageObjects[i].Top;
                        selPO.RowTop = Rows[selPO.Row].PageObjects[i].RowTop;
						selPO.Left = Rows[selPO.Row].PageObjects[i].Left;

                        AutosizePageObjectAfterMove(Rows[selPO.Row].PageObjects[i], Rows[selPO.Row].PageObjects[i].Row);
						undoStack.Push(new UndoObject(Canvas.eAction.Edit, origPO, new PageObject(Rows[selPO.Row].PageObjects[i]), groupNumber));
					}
				}
			}
		}

		/// <summary>
		/// Moves only the first selected object: it is removed from mouseRow with a Delete entry
		/// and added to mouseUpRow with an Add entry in the same group, and the selection is
		/// replaced by the moved object.
		/// </summary>
		private void MoveObjectToDifferentRow()
		{
			groupNumber++;
            SortRowObjects(mouseUpRow);
            
            PageObject re_poObj = new PageObject();

			for (int i = 0; i < Rows[mouseRow].PageObjects.Count; i++)
			{
				if (Rows[mouseRow].PageObjects[i].Equals(selectedObjects[0]))
				{
					re_poObj = new PageObject(selectedObjects[0]);

					undoStack.Push(new UndoObject(Canvas.eAction.Delete, new PageObject(Rows[mouseRow].PageObjects[i]), groupNumber));
					Rows[mouseRow].PageObjects.RemoveAt(i);
					
					break;
				}
			}

            this.selectedObjects = new List<PageObject>();

            // Moving down, the source row may shrink once the object leaves, which lifts the
            // target row; the object's Top is lifted by the same amount so the drag delta below
            // still lands it where it was dropped. E.g. if the target Top falls from 88 to 66, Top
            // is reduced by 22.
            if (mouseUpRow > mouseRow)
            {
                int origTop = Rows[mouseUpRow].Top;
                SetRowHeightToTallestObject(mouseRow);

                re_poObj.Top -= origTop - Rows[mouseUpRow].Top;
            }

			re_poObj.Row = mouseUpRow;
            // Text dropped into a standard-height row snaps to 3 pixels below the row top;
            // anything else keeps its drag offset.
            if (re_poObj.Type == PageObject.eElementType.Text && Rows[mouseUpRow].Height == ROW_HEIGHT)
            {
                re_poObj.Top = Rows[mouseUpRow].Top + 3;
            }
            else
            {
                re_poObj.Top = nowXY.Y - (downXY.Y - re_poObj.Top);
            }

            re_poObj.RowTop = re_poObj.Top - Rows[mouseUpRow].Top;
            re_poObj.Left = nowXY.X - (downXY.X - re_poObj.Left);
			
			AutosizePageObjectAfterMove(re_poObj, mouseUpRow);
            // Placing an unassigned picture clears its marker, so it becomes an ordinary picture
            // of its new row.
            if (re_poObj.Type == PageObject.eElementType.Picture && re_poObj.Text == "unassigned")
            {
                re_poObj.Text = "";
            }

			Rows[mouseUpRow].PageObjects.Add(new PageObject(re_poObj));
			undoStack.Push(new UndoObject(Canvas.eAction.Add, new PageObject(re_poObj), groupNumber));
			selectedObjects.Add(re_poObj);

			SetRowHeightToTallestObject(mouseUpRow);

            // Moving up, the source row below is also refitted after the target row.
            if (mouseUpRow < mouseRow)
            {
                SetRowHeightToTallestObject(mouseRow);
            }
		}

		/// <summary>
		/// Resolves overlap between po and each other Text object in the row. If po.Trounces the
		/// neighbour, po gives way: a right-aligned po moves its left edge to the neighbour's right
		/// edge, otherwise it is cut back to the neighbour's left edge, e.g. Left 200, Width 100
		/// against a neighbour at 260 becomes Width 60. If po lies inside the neighbour, the
		/// neighbour gives way from its aligned side instead. Selected copies equal to po receive
		/// its new Left and Width.
		/// </summary>
		private void AutosizePageObjectAfterMove(PageObject po, int row)
		{
			for (int i = 0; i < Rows[row].PageObjects.Count; i++)
			{
				if (Rows[row].PageObjects[i].Equals(po) == false
                    && Rows[row].PageObjects[i].Type == PageObject.eElementType.Text)
				{
					if (po.Trounces(Rows[row].PageObjects[i]))
					{
						if (po.Alignment == PageObject.eAlignment.Right)
						{
							int nextLeft = Rows[row].PageObjects[i].Left + Rows[row].PageObjects[i].Width;
							int diff = nextLeft - po.Left;

							po.Left = nextLeft;
							po.Width -= diff;
						}
						else
						{
							int diff = po.Left + po.Width - Rows[row].PageObjects[i].Left;
							po.Width -= diff;
						}
					}
					else if (po.IsThisObjectInsideOther(Rows[row].PageObjects[i]))
					{
						if (Rows[row].PageObjects[i].Alignment == PageObject.eAlignment.Right)
						{
							int show = po.Left + po.Width;
							int diff = show - Rows[row].PageObjects[i].Left;

							Rows[row].PageObjects[i].Left += diff;
							Rows[row].PageObjects[i].Width -= diff;
						}
						else
						{
							int show = Rows[row].PageObjects[i].Left + Rows[row].PageObjects[i].Width;
							int diff = show - po.Left;

							Rows[row].PageObjects[i].Width -= diff;
						}
					}

					foreach (PageObject sO in selectedObjects)
					{
						if (sO.Equals(po))
						{
							sO.Left = po.Left;
							sO.Width = po.Width;
						}
					}
				}
			}
		}

		/// <summary>
		/// Maps the tool to the element type being drawn; Resize reports the selected object's own
		/// type and any other mode falls back to Box.
		/// </summary>
		private PageObject.eElementType GetObjectType()
		{
			switch(drawMode)
			{
                case Canvas.eDrawMode.Box:
                	return PageObject.eElementType.Box;
                case Canvas.eDrawMode.Detail:
                	return PageObject.eElementType.Detail;
                case Canvas.eDrawMode.Line:
                	return PageObject.eElementType.Line;
                case Canvas.eDrawMode.Text:
                	return PageObject.eElementType.Text;
                case Canvas.eDrawMode.Picture:
                	return PageObject.eElementType.Picture;
                case Canvas.eDrawMode.Resize:
                	return selectedObjects[0].Type;
                default:
            		return PageObject.eElementType.Box;
			}
		}

		/// <summary>
		/// Hit test for hover cursors: unassigned images in row 0 count wherever they are, then
		/// objects of the row under the pointer are tested in canvas coordinates, lines using the
		/// 3-pixel band from GetLineRectangle.
		/// </summary>
		private bool IsMouseInsideObject(Point mouse)
		{
			if (IsMouseOnUnassignedImage(mouse) > -1)
			{
				return true;
			}

			Rectangle r = new Rectangle();

			int mouseRow = FindMouseRow(mouse.Y);
            mouse.Y += vTop;

            foreach (PageObject po in Rows[mouseRow].PageObjects)
			{
                if (po.Type == PageObject.eElementType.Line)
				{
					r = GetLineRectangle(po);
				}
				else
				{
					r = po.Rectangle;
				}

				if (r.Contains(mouse))
				{
					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// Returns the index in row 0 of an unassigned picture containing the point, or -1;
		/// ImportImage puts such placeholders only in row 0.
		/// </summary>
		private int IsMouseOnUnassignedImage(Point mouse)
		{
			for (int i = 0; i < Rows[0].PageObjects.Count; i++)
			{
                if (Rows[0].PageObjects[i].Type == PageObject.eElementType.Picture
					&& Rows[0].PageObjects[i].Text == "unassigned")
				{
					if (Rows[0].PageObjects[i].Rectangle.Contains(mouse))
					{
						return i;
					}
				}
			}

			return -1;
		}

		/// <summary>
		/// Clears the unassigned marker on every row-0 placeholder picture; SaveFile calls it so
		/// they are saved as ordinary pictures.
		/// </summary>
		private void AssignUnassignedImages()
		{
            for (int i = 0; i < Rows[0].PageObjects.Count; i++)
			{
                if (Rows[0].PageObjects[i].Type == PageObject.eElementType.Picture
					&& Rows[0].PageObjects[i].Text == "unassigned")
				{
					Rows[0].PageObjects[i].Text = "";
				}
			}
		}

		#endregion
		#region Text handling
		
		/// <summary>
		/// Assigns the typed text to PageObject.
		/// </summary>
		public void AssignText()
		{
			AssignText("");
		}
		
		 /// <summary>
		 /// Turns the text box contents into a Text PageObject on mouseRow. Text-based actions
		 /// (insert, spell check, font and colours) return at once so the box stays open while they
		 /// run. An alignment action sets the alignment and commits but leaves the box open; every
		 /// other call commits, then empties and hides the box and returns focus to the canvas.
		 /// </summary>
		 public void AssignText(string action)
        {
            if (autoSizeTextbox1.Visible == false || IsTextBasedAction(action))
            {
            	return;
            }

            bool assignOnly = false;
            
            if (action.ToLower().Contains("left"))
            {
            	SetTextAlign("left");
                assignOnly = true;
            }
            else if (action.ToLower().Contains("right"))
            {
            	SetTextAlign("right");
                assignOnly = true;
            }

            if (autoSizeTextbox1.Text.Length > 0 || isExistingText)
            {
                Changes = true;
				// Converts the box position to canvas coordinates by adding both scroll offsets
				// plus a small inset, e.g. a box at (250, 40) with HScrollValue 100 and vTop 66
				// gives (356, 108).
				Point p1 = new Point(autoSizeTextbox1.Left + HScrollValue + 6, autoSizeTextbox1.Top + vTop + 2);

				RectangleF stringSize = autoSizeTextbox1.GetRectangle(autoSizeTextbox1.Text);

                // The new object is never shorter than a standard row.
                stringSize.Height = Math.Max(ROW_HEIGHT, stringSize.Height);

				PageObject.eAlignment align = PageObject.eAlignment.Left;

				if (autoSizeTextbox1.TextAlign == HorizontalAlignment.Right)
				{
					align = PageObject.eAlignment.Right;
				}

				float width = stringSize.Width;
                int charLength = 0;
                // Special calculated fields are sized for 30 average characters instead of their
                // visible text, with CharLength 30 recorded for later width estimates.
                if (canMan.IsTextSpecialCalcField(autoSizeTextbox1.Text))
                {
                    charLength = 30;
                    float avgChar = this.autoSizeTextbox1.GetAverageCharacterLength();
                    width = avgChar * 30;
                }

				Rows[mouseRow].PageObjects.Add(new PageObject(PageObject.eElementType.Text, mouseRow, p1.Y, p1.X, 
                    (int)stringSize.Height, (int)width,
					autoSizeTextbox1.Font, align, autoSizeTextbox1.ForeColor,
                    autoSizeTextbox1.BackColor, autoSizeTextbox1.Text, charLength, "", false, false, false, "",
                    this.dashStyle, this.LineWidth, 0));

                int newPO = Rows[mouseRow].PageObjects.Count - 1;
                
                Rows[mouseRow].PageObjects[newPO].RowTop = Rows[mouseRow].PageObjects[newPO].Top - Rows[mouseRow].Top;
				// Typing into an unused row turns it into a detail row.
				if (Rows[mouseRow].RowType == PageObject.eRowType.unused)
				{
					Rows[mouseRow].RowType = PageObject.eRowType.detail;
				}
					
				// After a field insert the box holds the visible label, while Text keeps the field
				// key and widths come from the field definition; memo fields ("M") get CharLength
				// 32767, which the width code treats as unlimited, and numeric fields ("N") align
				// right.
				if (action == "splitText")
				{
                    Rows[mouseRow].PageObjects[newPO].Text = autoSizeTextbox1.FieldText;
                    Rows[mouseRow].PageObjects[newPO].DisplayText = autoSizeTextbox1.Text;
                    Rows[mouseRow].PageObjects[newPO].Width = autoSizeTextbox1.FieldWidth;
                    Rows[mouseRow].PageObjects[newPO].DefaultWidth = autoSizeTextbox1.FieldWidth;
					Rows[mouseRow].PageObjects[newPO].DefinedWidth = autoSizeTextbox1.FieldWidth;
					
					if (autoSizeTextbox1.FieldType == "M")
					{
						Rows[mouseRow].PageObjects[newPO].CharLength = 32767;
					}
					
					if (autoSizeTextbox1.FieldType == "N")
					{
						Rows[mouseRow].PageObjects[newPO].Alignment = PageObject.eAlignment.Right;
					}
				}

                groupNumber++;
                undoStack.Push(new UndoObject(Canvas.eAction.Add, 
					new PageObject(Rows[mouseRow].PageObjects[newPO]), groupNumber));
				
				// When editing existing text, the removed original is logged as a Delete in the
				// same group, so one undo restores the old text and removes the new one.
				if (isExistingText)
				{
					undoStack.Push(new UndoObject(Canvas.eAction.Delete, new PageObject(selectedObjects[0]),
						groupNumber));
					isExistingText = false;
					this.selectedObjects.Clear();
				}

                AutoSizeFields();

                // Only multi-line text can outgrow the row, so the row is refitted only then.
                if (autoSizeTextbox1.Text.IndexOf("\n") > -1)
                {
                    this.SetRowHeightToTallestObject(mouseRow);
                }
			}

            if (!assignOnly)
            {
                autoSizeTextbox1.Text = string.Empty;
                autoSizeTextbox1.Visible = false;
                this.Invalidate();
            }

            this.Focus();
        }

		/// <summary>
		/// Shows the in-place text box. With isPriorText it takes the selected object's text,
		/// colours, alignment and position; otherwise it opens empty at the press point in the page
		/// colours. Short fractional rows are first grown to ROW_HEIGHT, and in a standard-height
		/// row the box snaps to the row top while taller rows keep the press Y. Left positions are
		/// page X, so HScrollValue is removed at the end.
		/// </summary>
		private void LocateTextBox(bool isPriorText)
		{
            autoSizeTextbox1.Font = this.Font;

			if (isPriorText)
			{
				ConfigureAutoSizingTextBox();
			}
			else
			{
                autoSizeTextbox1.BackColor = this.PageBackColor;
				autoSizeTextbox1.ForeColor = this.PageForeColor;

                // Short rows are raised to ROW_HEIGHT to fit the box, and the rows below are
                // shifted to match.
                if (Rows[mouseRow].Height < ROW_HEIGHT)
                {
                    AddToRowHeight(mouseRow, ROW_HEIGHT - Rows[mouseRow].Height);
                }

                if (Rows[mouseRow].Height == ROW_HEIGHT)
                {
                    autoSizeTextbox1.Top = Rows[mouseRow].Top - vTop + 1;
                }
                else
                {
                    autoSizeTextbox1.Top = downXY.Y;
                }

                autoSizeTextbox1.Left = downXY.X;
			}

            autoSizeTextbox1.Left -= HScrollValue;
			autoSizeTextbox1.AutoSizeText();
			autoSizeTextbox1.Visible = true;
            tbHeight = autoSizeTextbox1.Height;
			autoSizeTextbox1.Focus();
        }

        /// <summary>
        /// True when the object shows a label that differs from its stored Text, as inserted fields
        /// do.
        /// </summary>
        private bool IsTextTableDotField()
        {
            return (selectedObjects[0].Text != selectedObjects[0].DisplayText);
        }

        /// <summary>
        /// This function is used to reset all row heights if a row has been rezised or
        /// if new objects have been added or removed. It may not be necessary when setting
        /// the row height manually.
        /// </summary>
        private void ResetAllRowHeights()
        {
            for (int i = 0; i < Rows.Length; i++)
            {
                SetRowHeightToTallestObject(i);
            }
        }

        /// <summary>
        /// Makes sure that a row with non-text PageObjects does not contract to less
        /// than the designated row height. Also sets the row height to the tallest PageObject,
        /// including text. Text height is not affected by a row height change.
        /// </summary>
        /// <param name="row"></param>
        private void SetRowHeightToTallestObject(int row)
        {
            if (Rows[row].Height < ROW_HEIGHT) // Exclude the button fix
            {
                return;
            }

            int newBottom = 0;

            foreach (PageObject po in Rows[row].PageObjects)
            {
                // Excludes a text with full row height from setting the height
                // of the row.
                if ((po.Type != PageObject.eElementType.Text) || (po.Height != ROW_HEIGHT) ||
                    (Rows[row].Height != ROW_HEIGHT))
                {
                    if ((po.Top + po.Height) > newBottom)
                    {
                        newBottom = po.Top + po.Height;
                    }
                }
            }

            newBottom -= Rows[row].Top;

            // Object's height cannot shrink to less than the global height.
            newBottom = Math.Max(ROW_HEIGHT, newBottom);

            if (Rows[row].Height != newBottom)
            {
                int diff = newBottom - Rows[row].Height;

                if (diff < 0)
                {
                    if (Rows[row].Height + diff < ROW_HEIGHT)
                    {
                        diff = ROW_HEIGHT - Rows[row].Height;
                    }
                }
                
                if (diff != 0)
                {
                    AddToRowHeight(row, diff);
                }
            }
        }

        /// <summary>
        /// An attempt was made to programmatically measure text height but there seems
        /// to be a couple points short every time. It's a font issue and you can see it
        /// when the Helvetica font is selected in a Label.Text. The labels are slightly
        /// clipped at the bottom.
        /// </summary>
        /// <param name="text"></param>
        /// <param name="font"></param>
        /// <returns></returns>
        private int MeasureTextHeight(string text, Font font)
        {
            CharacterRange[] characterRanges =
            {
                new CharacterRange(0, text.Length)   //The entire string
            };
            using (StringFormat stringFormat = new StringFormat())
            {
                stringFormat.SetMeasurableCharacterRanges(characterRanges);
                Graphics graphics = this.Parent.CreateGraphics();
                Region[] stringRegions = graphics.MeasureCharacterRanges(text, font, this.Parent.ClientRectangle,
                    stringFormat);

                RectangleF r = stringRegions[0].GetBounds(graphics);

                return (int)r.Height;
            }
        }
        /// <summary>
        /// Each row is adjusted in height individually but all rows below are also adjusted
        /// for any change in height for any of the objects. This should be called after
        /// any increase or decrease occurs in minimum height for any row.
        /// </summary>
        /// <param name="mouseRow"></param>
        /// <param name="diff"></param>
		private void AddToRowHeight(int mouseRow, int diff)
		{
			Rows[mouseRow].Height += diff;
			for (int i = mouseRow + 1; i < Rows.Length; i++)
			{
				Rows[i].Top += diff;
                foreach (PageObject po in Rows[i].PageObjects)
                {
                    po.Top += diff;
                }
			}
		}

		/// <summary>
		/// Loads the box from the first selected object; Top moves from canvas to control Y with a
		/// 2-pixel lift and Left comes from CalcLeftPosition.
		/// </summary>
		private void ConfigureAutoSizingTextBox()
		{
            this.autoSizeTextbox1.BackColor = selectedObjects[0].BackColor;
            this.autoSizeTextbox1.ForeColor = selectedObjects[0].ForeColor;
			if (selectedObjects[0].Alignment == PageObject.eAlignment.Left)
			{
				autoSizeTextbox1.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
			}
			else
			{
				autoSizeTextbox1.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			}

            this.autoSizeTextbox1.Font = selectedObjects[0].Font;
			this.autoSizeTextbox1.Text = selectedObjects[0].Text;
			autoSizeTextbox1.AutoSizeText();
			this.autoSizeTextbox1.Top = selectedObjects[0].Top - vTop - 2;
			this.autoSizeTextbox1.Left = CalcLeftPosition();
		}

		/// <summary>
		/// Returns the box's left in page X: 7 pixels left of a left-aligned object, or for right
		/// alignment so the measured text ends where the object ends. E.g. Left 300, Width 120 and
		/// text width 50 give 300 + 120 − 50 − 7 = 363.
		/// </summary>
		private int CalcLeftPosition()
		{
			if (selectedObjects[0].Alignment == PageObject.eAlignment.Left)
			{
				return this.selectedObjects[0].Left - 7;
			}

			RectangleF r = autoSizeTextbox1.GetRectangle(selectedObjects[0].Text);

			return this.selectedObjects[0].Left + this.selectedObjects[0].Width - (int)r.Width - 7;
			
		}
		
		/// <summary>
		/// Case-insensitive check for the actions that must leave the text box open; AssignText
		/// returns early for them.
		/// </summary>
		private bool IsTextBasedAction(string action)
		{
			string theAction = action.ToLower();
			if (theAction == "insert"
				|| theAction == "spellcheck"
				|| theAction == "font"
				|| theAction == "forecolor"
				|| theAction == "backcolor")
			{
				return true;
			}
			
			return false;
		}

		/// <summary>
		/// Spell checks the text box contents in a modal dialog.
		/// </summary>
		public void DoSpellCheck()
		{
			using (ModalSpellCheck m = new ModalSpellCheck(autoSizeTextbox1))
			{
				m.ShowDialog(this);
			}
		}

		/// <summary>
		/// Any value other than "left", in any case, aligns right; focus then returns to the box.
		/// </summary>
		public void SetTextAlign(string align)
		{
			if (align.ToLower() == "left")
			{
				autoSizeTextbox1.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
			}
			else
			{
				autoSizeTextbox1.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			}
			autoSizeTextbox1.Focus();
		}

		/// <summary>
		/// Converts a control Y to a row index: the Top of the first visible row is added to get
		/// canvas Y, then rows are walked from VScrollValue until one starts below that point. With
		/// 22-pixel rows and VScrollValue 0, y 50 passes rows 0 to 2 and returns 2. Negative Y
		/// returns 0, and the walk stops at 100, returning 99.
		/// </summary>
		private int FindMouseRow(int mouseY)
		{
            if (mouseY < 0)
            {
                return 0;
            }

            int i = VScrollValue;
            mouseY += Rows[i].Top;

            while (mouseY >= Rows[i].Top)
            {
                i++;
                if (i == 100)
                {
                    break;
                }
            }

			return i - 1;
		}

		/// <summary>
		/// Returns the index in Rows[row] of the object under the point, or -1. Select and Line
		/// modes never pick objects, so their drags always draw. An unassigned image is checked
		/// first and switches row to 0. When several objects contain the point,
		/// IsCurrentObjectCloserThanPrevious decides which one is kept.
		/// </summary>
		private int FindSelectedObject(Point mouse, ref int row)
		{
            if (drawMode == Canvas.eDrawMode.Select || drawMode == Canvas.eDrawMode.Line)
            {
                return -1;
            }

            int imageIndex = IsMouseOnUnassignedImage(mouse);

            if (imageIndex > -1)
            {
                row = 0;
                return imageIndex;
            }

			Rectangle r = new Rectangle();
			
			int i = 0;
			int found = -1;

            mouse.Y += vTop;

            for (i = 0; i < Rows[row].PageObjects.Count; i++)
			{
                if (Rows[row].PageObjects[i].Type == PageObject.eElementType.Line)
				{
					r = GetLineRectangle(Rows[row].PageObjects[i]);
				}
				else
				{
                    r = Rows[row].PageObjects[i].Rectangle;
				}
				
				if (r.Contains(mouse))
				{
					if (found == -1)
					{
						found = i;
					}
					else
					{
						if (IsCurrentObjectCloserThanPrevious(i, found, row))
						{
							found = i;
						}
					}
				}
			}
			
			return found;
			
		}
		
		/// <summary>
		/// Subtracting the pointer on both sides cancels out, so this prefers object i when its top
		/// and left are not above or left of the current pick and it is narrower. E.g. text at
		/// (160, 47) with width 80 inside a box at (150, 44) with width 300 replaces the box.
		/// </summary>
		private bool IsCurrentObjectCloserThanPrevious(int i, int found, int row)
		{
            if ((Rows[row].PageObjects[i].Top - nowXY.Y >= Rows[row].PageObjects[found].Top - nowXY.Y)
                && (Rows[row].PageObjects[i].Left - nowXY.X >= Rows[row].PageObjects[found].Left - nowXY.X)
                && Rows[row].PageObjects[i].Width < Rows[row].PageObjects[found].Width)
            {
                return true;
            }
			
			return false;
		}

		/// <summary>
		/// Drops the object from the selection by equality; an emptied selection may switch rows
		/// again.
		/// </summary>
		private void RemoveSelectedObjectFromGroup(PageObject po)
		{
			for (int i = 0; i < selectedObjects.Count; i++)
			{
				if (selectedObjects[i].Equals(po))
				{
					selectedObjects.RemoveAt(i);
					break;
				}
			}

            if (selectedObjects.Count == 0)
            {
                isRowSwitchOK = true;
            }
		}

		/// <summary>
		/// Marks and appends without a duplicate check; the Ctrl-click path calls it only for
		/// objects not already selected.
		/// </summary>
		private void AddSelectedObjectToGroup(int index, int row)
		{
			Rows[row].PageObjects[index].IsSelected = true;
			selectedObjects.Add(Rows[row].PageObjects[index]);

			Invalidate();
		}

		/// <summary>
		/// Clears every flag, then puts the object in slot 0, flags it and builds its resize
		/// handles.
		/// </summary>
		private void SelectSingleObject(int index, int row)
		{
			DeSelectAll();

			SetSelectedObject(index, row);
			HighLightSelectedObject();
		}

		/// <summary>
		/// Clears the IsSelected flag on every object of every row and starts a new, empty
		/// selection list.
		/// </summary>
		internal void DeSelectAll()
		{
			activeObject = -1;

            for (int i = 0; i < this.Rows.Length; i++)
            {
                foreach (PageObject po in Rows[i].PageObjects)
                {
                    po.IsSelected = false;
                }
            }

			selectedObjects = new List<PageObject>();
            isRowSwitchOK = true;
        }

		/// <summary>
		/// In Text mode boxes cannot be selected, so a click inside a box starts new text. A valid
		/// index fills or replaces slot 0; index -1 nulls slot 0 unless a resize is under way.
		/// </summary>
		private void SetSelectedObject(int index, int row)
		{
			if (index != -1)
			{
                if (drawMode == Canvas.eDrawMode.Text && Rows[row].PageObjects[index].Type == PageObject.eElementType.Box)
				{
					return;
				}

				if (selectedObjects.Count == 0)
				{
					selectedObjects.Add(Rows[row].PageObjects[index]);
				}
				else
				{
					selectedObjects[0] = Rows[row].PageObjects[index];
				}
			}
            else
            {
                if (selectedObjects.Count > 0)
                {
                    if (this.resizeMode == Canvas.eResize.None)
                    {
                        this.selectedObjects[0] = null;
                    }
                }
            }
        }

		private void HighLightSelectedObject()
		{
			if (IsObjectToWorkWith())
			{
                selectedObjects[0].IsSelected = true;

				canMan.CreateResizeTaregets(selectedObjects[0], ref resizeTargets);

				Invalidate();
			}
		}

		/// <summary>
		/// Records how far the press is from the selected object's top-left, so the move preview
		/// and TrackTheObject keep that offset.
		/// </summary>
		private void SetObjectOffsets()
		{
			// Offset of mouse to selected object is handled by the artist
			if (IsObjectToWorkWith())
			{
				artist.OffsetX = downXY.X - selectedObjects[0].Left;
				artist.OffsetY = downXY.Y - selectedObjects[0].Top;
			}
		}

		/// <summary>
		/// Ends the press: clears rubber-band, line-lock, resize and splitter state, marks no press
		/// pending and restores the user's tool. Row-drag state is cleared only when a row drag was
		/// active.
		/// </summary>
		private void ResetDrawingFlags()
		{
			isPotentialGroupSelect = false;
			drawing = false;
			downXY.X = -1;
			lineLock = Canvas.eLineLock.None;
			drawMode = origDrawMode;
			resizeMode = Canvas.eResize.None;
            activeSplitter = -1;

            if (isRowDrag)
            {
                buttonRow = -1;
                isRowDrag = false;
            }
		}

		#endregion
		#region Drawing
		/// <summary>
		/// The first movement of 2 pixels or more fixes the line's axis for the rest of the drag; X
		/// is tested first, so a diagonal start such as (3, 3) locks horizontal.
		/// </summary>
		private void SetLineLock()
		{
			// lineLock gets reset to eLineLock.None on MouseUp
			if (lineLock != Canvas.eLineLock.None)
			{
				return;
			}

			if (Math.Abs(nowXY.X - downXY.X) >= 2)
			{
				lineLock = Canvas.eLineLock.Horz;
			}
			else if (Math.Abs(nowXY.Y - downXY.Y) >= 2)
			{
				lineLock = Canvas.eLineLock.Vert;
			}

		}

		/// <summary>
		/// Projects the pointer onto the locked axis, giving a straight horizontal or vertical
		/// line.
		/// </summary>
		private void AdjustMouseToLineLock()
		{
			if (lineLock == Canvas.eLineLock.Horz)
			{
				nowXY.Y = downXY.Y;
			}
			else if (lineLock == Canvas.eLineLock.Vert)
			{
				nowXY.X = downXY.X;
			}
		}

		/// <summary>
		/// Sets the fixed corner opposite the grabbed handle and the starting dragged corner. Top
		/// and Left share the TopLeft pair and Right and Bottom the BottomRight pair, with
		/// AdjustMouseLocationPoint limiting edge handles to one axis. E.g. a Right handle on a box
		/// at (200, 50) sized 100 × 40 anchors (200, 50) and drags (300, 90).
		/// </summary>
		private void SetResizeAnchorPoints()
		{

			switch (resizeMode)
			{
				case Canvas.eResize.TopLeft:
				case Canvas.eResize.Top:
				case Canvas.eResize.Left:
					{
                        anchorXY = new Point(selectedObjects[0].Left + selectedObjects[0].Width,
                            selectedObjects[0].Top + selectedObjects[0].Height);
                        resizeXY = new Point(selectedObjects[0].Left, selectedObjects[0].Top);
						break;

					}

				case Canvas.eResize.BottomLeft:
					{
                        anchorXY = new Point(selectedObjects[0].Left + selectedObjects[0].Width,
                            selectedObjects[0].Top);
                        resizeXY = new Point(selectedObjects[0].Left, 
                            selectedObjects[0].Top + selectedObjects[0].Height);
						break;
					}

				case Canvas.eResize.TopRight:
					{
                        anchorXY = new Point(selectedObjects[0].Left, selectedObjects[0].Top + selectedObjects[0].Height);
                        resizeXY = new Point(selectedObjects[0].Left + selectedObjects[0].Width,
                            selectedObjects[0].Top);
						break;
					}

				case Canvas.eResize.Right: // Fall through
				case Canvas.eResize.BottomRight:
				case Canvas.eResize.Bottom:
					{
						anchorXY = new Point(selectedObjects[0].Left, selectedObjects[0].Top);
						resizeXY = new Point(selectedObjects[0].Left + selectedObjects[0].Width,
                            selectedObjects[0].Top + selectedObjects[0].Height);

						break;
					}

                default:
                    {
                        break;
                    }
			}
		}

		/// <summary>
		/// Moves the dragged point with the pointer: corners follow both axes, top and bottom
		/// handles only Y, left and right handles only X. Continuing the example, pulling the right
		/// edge to x 340 gives a rectangle 140 wide and still 40 high.
		/// </summary>
		private void AdjustMouseLocationPoint()
		{
			if (drawMode != Canvas.eDrawMode.Resize)
			{
				return;
			}

			switch (resizeMode)
			{
				case Canvas.eResize.TopLeft:
				case Canvas.eResize.TopRight:
				case Canvas.eResize.BottomRight:
				case Canvas.eResize.BottomLeft:
					{
						resizeXY.Y = nowXY.Y;
						resizeXY.X = nowXY.X;
						break;
					}

				case Canvas.eResize.Top:
				case Canvas.eResize.Bottom:
					{
						resizeXY.Y = nowXY.Y;
						break;
					}
				case Canvas.eResize.Right:
				case Canvas.eResize.Left:
					{
						resizeXY.X = nowXY.X;
						break;
					}

                default:
                    {
                        break;
                    }
			}
		}

		/// <summary>
		/// This method handles the saving of the object when the selectedObject is new.
		/// When an object has been modified, the corresponding method is UpdateResizeObject.
		/// </summary>
		private void SaveObject()
		{
            Point p1 = new Point(0, 0);
            Point p2 = new Point(0, 0);
			
			if (!IsMouseMoved() || autoSizeTextbox1.Visible)
			{
				return;
			}
			
			if (drawMode != Canvas.eDrawMode.Move)
			{
				NormalizeStartAndEndPoints(ref p1, ref p2);
			}

            p1.Y += vTop;
            p2.Y += vTop;

			PageObject.eElementType poType = PageObject.eElementType.Box;

			// One-time different handling for these three drawModes.
			switch (drawMode)
			{
                case Canvas.eDrawMode.Line:
                	poType = PageObject.eElementType.Line;
                	break;
                case Canvas.eDrawMode.Detail:
                	poType = PageObject.eElementType.Detail;
                	break;
                case Canvas.eDrawMode.Resize:
                	UpdateResizeObject();
                	Changes = true;
                	return;
			}

			if (drawMode != Canvas.eDrawMode.Select)
			{
				Rows[mouseRow].PageObjects.Add(new PageObject(poType, mouseRow, p1.Y, p1.X, p2.Y - p1.Y, p2.X - p1.X,
					this.Font, PageObject.eAlignment.Left,
					PageForeColor, PageBackColor, "", 0, "", false, false, false, "", dashStyle, LineWidth, 0));

				int newPageObject = Rows[mouseRow].PageObjects.Count - 1;

                Rows[mouseRow].PageObjects[newPageObject].RowTop = Rows[mouseRow].PageObjects[newPageObject].Top - 
                    Rows[mouseRow].Top;
				undoStack.Push(new UndoObject(Canvas.eAction.Add, new PageObject(Rows[mouseRow].PageObjects[newPageObject])));
			}

			if (Rows[mouseRow].RowType == PageObject.eRowType.unused)
			{
				Rows[mouseRow].RowType = PageObject.eRowType.detail;
			}

            Changes = true;
		}

		/// <summary>
		/// Orders the press and current points into top-left and bottom-right, so drags in any
		/// direction give a positive size.
		/// </summary>
		private void NormalizeStartAndEndPoints(ref Point p1, ref Point p2)
		{
			p1.X = Math.Min(downXY.X, nowXY.X);
			p1.Y = Math.Min(downXY.Y, nowXY.Y);

			p2.X = Math.Max(downXY.X, nowXY.X);
			p2.Y = Math.Max(downXY.Y, nowXY.Y);
		}

		private void NormalizeResizeStartAndEndPoints(ref Point p1, ref Point p2)
		{
			p1.X = Math.Min(anchorXY.X, resizeXY.X);
			p1.Y = Math.Min(anchorXY.Y, resizeXY.Y);

			p2.X = Math.Max(anchorXY.X, resizeXY.X);
			p2.Y = Math.Max(anchorXY.Y, resizeXY.Y);
		}

		/// <summary>
		/// Adds a Picture object. With import text, the path starts as ImageArea.bmp in the
		/// programs folder and the text keeps what follows the first tab; with empty text an
		/// unassigned placeholder goes into row 0 at the left of the visible page. The image is
		/// loaded through MBFile.LoadImage, which may change the path, and nothing is added when it
		/// returns null. The object is capped at half the control's width and height and pushed as
		/// an Add.
		/// </summary>
		internal void ImportImage(string text, int left, int top)
		{
            string path = String.Empty;
			int row = mouseRow;
            if (text != String.Empty)
            {
                path = FileIO.Combine(PathHelper.ProgramsFolder, "ImageArea.bmp");
				text = text.Substring(text.IndexOf("\t") + 1);
            }
            else
            {
                left = BUTTON_WIDTH + HScrollValue;
                top = this.VScrollValue;
                text = "unassigned";
				row = 0;
            }

			Image image = MBFile.LoadImage(ref path);
			
			if (image == null)
			{
				return;
			}

			int height = Math.Min(image.Height, this.Height / 2);
			int width = Math.Min(image.Width, this.Width / 2);

			Rows[row].PageObjects.Add(new PageObject(PageObject.eElementType.Picture, row, top, left, height, width,
                this.Font, PageObject.eAlignment.Left, PageForeColor, PageBackColor, text, 0, "", false, false, false, path, dashStyle, LineWidth, 0));
			
			int i = Rows[row].PageObjects.Count - 1;

			Rows[row].PageObjects[i].Picture = image;
			Rows[row].PageObjects[i].RowTop = Rows[row].PageObjects[i].Top - Rows[row].Top;
			undoStack.Push(new UndoObject(Canvas.eAction.Add, new PageObject(Rows[row].PageObjects[i])));

            if (text != "unassigned")
            {
                
                SetRowHeightToTallestObject(mouseRow);
            }

            this.Invalidate();
		}

		/// <summary>
		/// Applies the resize: drawMode returns to the user's tool, the object's rectangle becomes
		/// the anchor-to-drag rectangle, a before and after Edit entry is pushed, and the handles
		/// are rebuilt for the new bounds.
		/// </summary>
		private void UpdateResizeObject()
		{
            PageObject resizePO = new PageObject(selectedObjects[0]);
			drawMode = origDrawMode;

            Point p1 = new Point(0, 0);
            Point p2 = new Point(0, 0);

			NormalizeResizeStartAndEndPoints(ref p1, ref p2);

			selectedObjects[0].Rectangle = new Rectangle(p1.X, p1.Y, p2.X - p1.X, p2.Y - p1.Y);

			undoStack.Push(new UndoObject(Canvas.eAction.Edit, resizePO, 
				new PageObject(selectedObjects[0])));

			canMan.CreateResizeTaregets(selectedObjects[0], ref resizeTargets);
		}

		/// <summary>
		/// A selection counts only when slot 0 is set; SetSelectedObject can leave it null.
		/// </summary>
		private bool IsObjectToWorkWith()
		{
			return selectedObjects.Count > 0 && selectedObjects[0] != null;
		}

		#endregion
		#region Group
		/// <summary>
		/// Selects every object the rubber band captures, scanning rows in increasing order.
		/// Because of that order, isRowSwitchOK ends false whenever any captured object lies on a
		/// different row from the first one.
		/// </summary>
		private void CaptureSelectedObjects()
		{
			int startRow = -1;
			int thisRow = -1;
			isRowSwitchOK = true;

            Point p1 = new Point();
            Point p2 = new Point();

			NormalizeStartAndEndPoints(ref p1, ref p2);
            p1.Y += vTop;
            p2.Y += vTop;
            Rectangle captureArea = new Rectangle(p1.X, p1.Y, p2.X - p1.X, p2.Y - p1.Y);

			selectedObjects = new List<PageObject>();

			foreach (ReportRow ro in Rows)
			{
				thisRow++;
                foreach (PageObject po in ro.PageObjects)
                {
                    if (IsObjectCaptured(captureArea, po))
                    {
                        if (startRow == -1)
                        {
                            startRow = thisRow;
                        }
                        else
                        {
                            isRowSwitchOK = startRow == thisRow;
                        }

                        po.IsSelected = true;
                        selectedObjects.Add(po);
                    }
                }
			}
		}

		/// <summary>
		/// Lines and boxes must lie fully inside the band (both corners); other objects are
		/// captured when any of their four corners is inside. Rectangles that do not meet the band
		/// are rejected first.
		/// </summary>
		private bool IsObjectCaptured(Rectangle captureArea, PageObject po)
		{
            Rectangle r = po.Rectangle;

			if (!captureArea.IntersectsWith(r))
			{
				return false;
			}

            if ((po.Type == PageObject.eElementType.Line) || (po.Type == PageObject.eElementType.Box))
			{
				Point upperLeft = new Point(r.Location.X, r.Location.Y);
				Point lowerRight = new Point(r.Location.X + r.Width, r.Location.Y + r.Height);

				return captureArea.Contains(upperLeft) && captureArea.Contains(lowerRight);
			}
			else
			{
				Point thisTime = new Point(r.Location.X, r.Location.Y); // Upper left
				if (captureArea.Contains(thisTime))
				{
					return true;
				}

				thisTime = new Point(r.Location.X + r.Width, r.Location.Y); // Upper right
				if (captureArea.Contains(thisTime))
				{
					return true;
				}

				thisTime = new Point(r.Location.X + r.Width, r.Location.Y + r.Height); // Lower right
				if (captureArea.Contains(thisTime))
				{
					return true;
				}

				thisTime = new Point(r.Location.X, r.Location.Y + r.Height); // Lower left
				if (captureArea.Contains(thisTime))
				{
					return true;
				}

				return false;
				
			}
		}
		#endregion
		#region Private methods
		/// <summary>
		/// Gives a line a 3-pixel hit band: a horizontal line (Height 0) spans one pixel above to
		/// one below, and any other line is widened the same way around its X.
		/// </summary>
		private Rectangle GetLineRectangle(PageObject po)
		{
            Rectangle r = po.Rectangle;

			if (po.Height == 0)
			{
				r.Y -= 1;
				r.Height = 3;
			}
			else
			{
				r.X -= 1;
				r.Width = 3;
			}

			return r;
		}

		/// <summary>
		/// Replaces every row with a new empty ReportRow, stacked at ROW_HEIGHT intervals (0, 22,
		/// 44 … for 22-pixel rows). New pages get two header rows followed by two detail rows;
		/// isOpen skips assigning types.
		/// </summary>
		private void InitRows(bool isOpen)
        {
            int top = 0;

            // Initialize all report rows to minimal settings
            for (int i = 0; i < Rows.Length; i++)
            {
                Rows[i] = new ReportRow(top, ROW_HEIGHT);
                top += ROW_HEIGHT;
            }

            if (isOpen == false)
            {
                // If this isn't the open report sub, initialize the default rows of the new page created.
                // The first two rows are header rows and the next two are detail rows.
                Rows[0].RowType = PageObject.eRowType.header;
                Rows[1].RowType = PageObject.eRowType.header;
                Rows[2].RowType = PageObject.eRowType.detail;
                Rows[3].RowType = PageObject.eRowType.detail;
            }
		}

        /// <summary>
        /// Handles all the row button housekeeping: drawing the buttons, changing the row type,
        /// dragging, adding, or deleting rows.
        /// </summary>
        /// <param name="g"></param>
		private void DrawButtons(Graphics g)
		{
			using (Pen p = new Pen(Color.Black))
			{
				using (SolidBrush sb = new SolidBrush(Color.Silver))
				{
					g.FillRectangle(sb, 0, 0, BUTTON_WIDTH, this.Height);
					sb.Color = Color.Black;
					p.Color = Color.White;
					g.DrawLine(p, 0, 1, 0, this.Height);
					g.DrawLine(p, 1, 1, BUTTON_WIDTH, 1);

					using (Font font = new Font("Tahoma", 9, FontStyle.Regular))
					{
						for (int i = VScrollValue; i < Rows.Length - 1; i++)
						{
                            if (Rows[i].Top - vTop >= Height)
                            {
                                break;
                            }

							if (Rows[i].Height >= ROW_HEIGHT)
							{
								g.DrawString(Rows[i].Description, font, sb, 4,
									Rows[i].Top - vTop + (int)(5 * GlobalConstants.dpiFactor));

								g.DrawImage(ZalriRix.MasterBuilder.Properties.Resources.dwnbtn, BUTTON_WIDTH - (DOWNBUTTON_WIDTH - 2), Rows[i].Top - vTop + 4);
							}

							p.Color = Color.White;
                            g.DrawLine(p, 0, Rows[i].Top - vTop + 1, BUTTON_WIDTH, Rows[i].Top - vTop + 1);
							g.DrawLine(p, BUTTON_WIDTH - (DOWNBUTTON_WIDTH - 1), Rows[i].Top - vTop + 2, BUTTON_WIDTH - (DOWNBUTTON_WIDTH - 1), 
								Rows[i + 1].Top - vTop);

							p.Color = Color.DarkGray;
                            g.DrawLine(p, 0, Rows[i].Top - vTop - 1, BUTTON_WIDTH, Rows[i].Top - vTop - 1);
							g.DrawLine(p, BUTTON_WIDTH - (DOWNBUTTON_WIDTH + 1), Rows[i].Top - vTop + 2, BUTTON_WIDTH - (DOWNBUTTON_WIDTH + 1), 
								Rows[i + 1].Top - vTop);

							p.Color = Color.Black;
                            g.DrawLine(p, 0, Rows[i].Top - vTop, BUTTON_WIDTH, Rows[i].Top - vTop);
							g.DrawLine(p, BUTTON_WIDTH - (DOWNBUTTON_WIDTH), Rows[i].Top - vTop, BUTTON_WIDTH - (DOWNBUTTON_WIDTH), 
								Rows[i + 1].Top - vTop);
						}

						g.DrawLine(p, BUTTON_WIDTH - 1, 1, BUTTON_WIDTH - 1, this.Height);

						HiLiteRow(g);

						if (isRowDrag)
						{
							ShowMoveBox(buttonRow, g);
						}

                        if (killRow)
                        {
                            killRow = false;
                            buttonRow = -1;
                        }
					}
				}
			}
		}

		/// <summary>
		/// Draws a silver separator at each row top across the page, stopping at the first row
		/// below the visible area.
		/// </summary>
		private void DrawRows(System.Drawing.Graphics g)
		{
			using (Pen p = new Pen(Color.Silver))
			{
                for (int i = 0; i < Rows.Length; i++)
                {
                    if ((Rows[i].Top - vTop) >= g.VisibleClipBounds.Height)
                    {
                        break;
                    }
                    p.Width = 1;
                    g.DrawLine(p, BUTTON_WIDTH, Rows[i].Top - vTop, g.VisibleClipBounds.Width, Rows[i].Top - vTop);
                }
            }
        }
        #endregion

        #region Controls events
        /// <summary>
		/// Handles all the changes made to the text, calling AutoSizeText() when it occurs.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void autoSizeTextbox1_TextChanged(object sender, EventArgs e)
		{
			autoSizeTextbox1.AutoSizeText();
		}
		#endregion

	

		#region Internal methods
		/// <summary>
		/// Clears the dirty flag, rebuilds the rows (typed only when isOpen is false) and empties
		/// the selection.
		/// </summary>
		internal void NewPage(bool isOpen)
		{
			changes = false;
			InitRows(isOpen);
			selectedObjects = new List<PageObject>();
			Invalidate();
		}

		/// <summary>
		/// Every item needs a selection; a selection spanning rows also disables Cut, Copy and
		/// Align Tops, and Paste is offered only when something was copied and nothing is selected.
		/// </summary>
		private void ManagePopMenu(int x, int y)
		{
			bool isObjectToWorkWith = IsObjectToWorkWith();

			for (int i = 0; i < popMenu.Items.Count; i++)
			{
				popMenu.Items[i].Enabled = isObjectToWorkWith;
			}

			if (!isRowSwitchOK)
			{
				popMenu.Items["popCut"].Enabled = false;
				popMenu.Items["popCopy"].Enabled = false;
				popMenu.Items["mnuAlignTops"].Enabled = false;
			}

            if (copiedObjects == null || isObjectToWorkWith)
			{
				popMenu.Items["popPaste"].Enabled = false;
			}
			else
			{
				popMenu.Items["popPaste"].Enabled = true;	
			}

			popMenu.Show(this, x, y);
		}

		/// <summary>
		/// Opens a connection for the duration of the property dialog and shows the single-object
		/// or multi-object form.
		/// </summary>
		private void popProps_Click(object sender, EventArgs e)
		{
            Connection connection;
            using (connection = DatabaseConnection.singleton.Database.CreateConnection())
            {
                if (selectedObjects.Count == 1)
                {
                    SingleObjectProps(connection);
                }
                else
                {
                    MultiObjectProps();
                }
            }
			return;
		}

        /// <summary>
        /// The property form works in page coordinates without the button column, so Left is
        /// reduced by BUTTON_WIDTH while it is open and restored afterwards. A calc field's
        /// definition is fetched first. On OK the form's Top is offset by the row Top, a before and
        /// after Edit entry is pushed, and the matching row object is updated; pictures reload from
        /// their path.
        /// </summary>
        private void SingleObjectProps(Connection connection)
        {
            CalcField calcField = null;
            if (canMan.IsCalcField(this.selectedObjects[0].Text))
            {
                calcField = canMan.GetCalcField(connection, this._calcFields, this.selectedObjects[0].Text);
            }

            this.selectedObjects[0].Left -= BUTTON_WIDTH;
            
            using (PropertyBase poForm = PropFormFactory.GetPropertyForm(
                this.selectedObjects[0], this.Parent.Name, Rows[mouseRow].Top, calcField))
            {
                poForm.ShowDialog(this.ParentForm);
                poForm.PageObject.Left += BUTTON_WIDTH;
                this.selectedObjects[0].Left += BUTTON_WIDTH;

                if (poForm.IsOK == true)
                {
                    poForm.PageObject.Top = poForm.PageObject.Top + Rows[mouseRow].Top;
                    this.undoStack.Push(new UndoObject(Canvas.eAction.Edit, new PageObject(selectedObjects[0]),
                        new PageObject(poForm.PageObject)));

                    int pageObjectIndex = 0;
                    for (; pageObjectIndex < Rows[mouseRow].PageObjects.Count; pageObjectIndex++)
                    {
                        if (Rows[mouseRow].PageObjects[pageObjectIndex].Equals(this.selectedObjects[0]))
                        {
                            break;
                        }
                    }

                    if (pageObjectIndex < Rows[mouseRow].PageObjects.Count)
                    {
                        Rows[mouseRow].PageObjects[pageObjectIndex].Update(poForm.PageObject);
                        if (Rows[mouseRow].PageObjects[pageObjectIndex].Type == PageObject.eElementType.Picture)
                        {
                            string path = Rows[mouseRow].PageObjects[pageObjectIndex].Path;
                            Rows[mouseRow].PageObjects[pageObjectIndex].Picture = MBFile.LoadImage(ref path);
                        }
                        this.Changes = true;
                        AutoSizeFields();
                    }

                    this.Invalidate();
                }
            }
        }

        /// <summary>
        /// The group form receives the undo stack by reference and a new group number, so its edits
        /// undo together; the dirty flag can only be raised here, never cleared.
        /// </summary>
        private void MultiObjectProps()
        {
            using (ZalriRix.MasterBuilder.Forms.ReviewAndReporting.PropsAll poForm = new ZalriRix.MasterBuilder.Forms.ReviewAndReporting.PropsAll(this.selectedObjects,
                ++groupNumber, ref this.undoStack))
            {
                poForm.ShowDialog(this.Parent);

                if (this.Changes == false)
                {
                    this.Changes = poForm.ChangesMade;
                }
            }
        }
        
        /// <summary>
        /// Implements the Edit menu functions triggered when right-clicking over the canvas.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
		private void popCut_Click(object sender, System.EventArgs e)
		{
			CutObjects();
		}

		private void popCopy_Click(object sender, System.EventArgs e)
		{
			CopyObjects();
		}

		private void popPaste_Click(object sender, System.EventArgs e)
		{
			PasteObjects();
		}

		private void popDelete_Click(object sender, System.EventArgs e)
		{
            DeleteSelectedObjects();
        }

		/// <summary>
		/// The last clicked object (activeObject in mouseRow) is the reference. Each selected
		/// object is centred on its midpoint in one undo group; e.g. reference Left 200 and Width
		/// 100 give 250, so a 60-wide object gets Left 220.
		/// </summary>
		private void popAlignCenters_Click(object sender, System.EventArgs e)
		{
			if (activeObject == -1)
			{
				return;
			}

			groupNumber++;
			int middle = Rows[mouseRow].PageObjects[activeObject].Left + 
				Rows[mouseRow].PageObjects[activeObject].Width / 2;
			
			foreach (PageObject po in selectedObjects)
			{
				PageObject undoMod = new PageObject(po);
				po.Left = middle - po.Width / 2;

				undoStack.Push(new UndoObject(Canvas.eAction.Edit, undoMod, new PageObject(po), groupNumber));
			}

			DeSelectAll();
		}

		/// <summary>
		/// Copies the reference object's Left to every selected object, then refits field widths.
		/// </summary>
		private void popAlignLefts_Click(object sender, System.EventArgs e)
		{
			if (activeObject == -1)
			{
				return;
			}

			groupNumber++;
			foreach (PageObject po in selectedObjects)
			{
				PageObject undoMod = new PageObject(po);
				po.Left = Rows[mouseRow].PageObjects[activeObject].Left;

				undoStack.Push(new UndoObject(Canvas.eAction.Edit, undoMod, new PageObject(po), groupNumber));
			}

			DeSelectAll();
			AutoSizeFields();
		}

		/// <summary>
		/// Right edges are matched: Left = reference Left + reference Width − own Width, e.g. 200 +
		/// 100 − 60 = 240.
		/// </summary>
		private void popAlignRights_Click(object sender, System.EventArgs e)
		{
			if (activeObject == -1)
			{
				return;
			}

			groupNumber++;
			foreach (PageObject po in selectedObjects)
			{
				PageObject undoMod = new PageObject(po);
				po.Left = Rows[mouseRow].PageObjects[activeObject].Left + 
					Rows[mouseRow].PageObjects[activeObject].Width -
					po.Width;

				undoStack.Push(new UndoObject(Canvas.eAction.Edit, undoMod, new PageObject(po), groupNumber));
			}

			DeSelectAll();
			AutoSizeFields();
		}

		/// <summary>
		/// Copies the reference Top to each selected object; Row and RowTop are left as they are.
		/// </summary>
		private void mnuAlignTops_Click(object sender, System.EventArgs e)
		{
			if (activeObject == -1)
			{
				return;
			}

			groupNumber++;
			foreach (PageObject po in selectedObjects)
			{
				PageObject undoMod = new PageObject(po);
				po.Top = Rows[mouseRow].PageObjects[activeObject].Top;

				undoStack.Push(new UndoObject(Canvas.eAction.Edit, undoMod, new PageObject(po), groupNumber));
			}

			DeSelectAll();
			AutoSizeFields();
		}

		/// <summary>
		/// Deletes the objects currently selected on the canvas.
		/// </summary>
		private void DeleteSelectedObjects()
		{
			if (!IsObjectToWorkWith())
			{
				return;
			}

			groupNumber++;
			for (int i = selectedObjects.Count - 1; i >= 0; i--)
			{
				selectedObjects[i].IsSelected = false;
                undoStack.Push(new UndoObject(Canvas.eAction.Delete, new PageObject(selectedObjects[i]), groupNumber));

				for (int j = 0; j < Rows[selectedObjects[i].Row].PageObjects.Count; j++)
				{
					if (Rows[selectedObjects[i].Row].PageObjects[j].ID == selectedObjects[i].ID)
					{
						Rows[selectedObjects[i].Row].PageObjects.RemoveAt(j);
						break;
					}
				}
				selectedObjects.RemoveAt(i);
			}

            this.ResetAllRowHeights();
			AutoSizeFields();
		}

		/// <summary>
		/// CopyObjects empties selectedObjects, so the list is saved first and restored for
		/// DeleteSelectedObjects.
		/// </summary>
		private void CutObjects()
		{
			if (!IsObjectToWorkWith())
			{
				return;
			}

			List<PageObject> cutObjects = new List<PageObject>(selectedObjects);
			CopyObjects();
			selectedObjects = cutObjects;
			DeleteSelectedObjects();

            this.ResetAllRowHeights();
            AutoSizeFields();
		}

		/// <summary>
		/// Stores independent copies so later edits do not change the clipboard, then empties the
		/// selection list.
		/// </summary>
		private void CopyObjects()
		{
			if (!IsObjectToWorkWith())
			{
				return;
			}

			copiedObjects = new List<PageObject>();

			foreach (PageObject po in selectedObjects)
			{
				copiedObjects.Add(new PageObject(po));
			}

			selectedObjects.Clear();
		}

		/// <summary>
		/// Places the clipboard at the pointer, adds fresh copies and refits rows and field widths.
		/// </summary>
		private void PasteObjects()
		{
			if (copiedObjects == null)
			{
				return;
			}

			AdjustObjectsToMouseLocation();
			PasteCopiedObjects();

            this.ResetAllRowHeights();
			AutoSizeFields();
		}

		/// <summary>
		/// Moves the clipboard objects so the smallest Top and smallest Left among them (9999 is
		/// the starting bound) land at the pointer, keeping their spacing. E.g. tops 100 and 120
		/// and lefts 200 and 150 with the pointer at (400, 60) become tops 60 and 80 and lefts 450
		/// and 400. Text in a standard-height row instead snaps to 3 pixels below the row under the
		/// pointer. The clipboard is changed in place, so the next paste starts from these
		/// positions.
		/// </summary>
		private void AdjustObjectsToMouseLocation()
		{
			int minTop = 9999;
			int minLeft = 9999;

            foreach (PageObject po in copiedObjects)
			{
                if (po.Top < minTop)
				{
                    minTop = po.Top;
				}

                if (po.Left < minLeft)
				{
                    minLeft = po.Left;
				}
			}

			foreach (PageObject po in copiedObjects)
			{
                if (OkToAdjustTop(po.Type, po.Row))
				{
                    po.Top += nowXY.Y - minTop;
				}
				else
				{
					int thisRow = FindMouseRow(nowXY.Y);
                    po.Top = Rows[thisRow].Top + 3;
				}

                po.Left += nowXY.X - minLeft;
			}
		}

        /// <summary>
        /// True for every non-text object and for text in a row whose height is not exactly
        /// ROW_HEIGHT.
        /// </summary>
        private bool OkToAdjustTop(PageObject.eElementType poType, int row)
        {
            if (poType != PageObject.eElementType.Text || (poType == PageObject.eElementType.Text && Rows[row].Height != ROW_HEIGHT))
            {
                return true;
            }

            return false;
        }

		/// <summary>
		/// Each pasted object gets a new GUID ID so repeated pastes yield distinct objects, and
		/// takes the row found from its Top; all Adds share one group.
		/// </summary>
		private void PasteCopiedObjects()
		{
			groupNumber++;
			foreach (PageObject poAdd in copiedObjects)
			{
                PageObject po = new PageObject(poAdd);
				po.ID = Guid.NewGuid().ToString();
				po.Row = FindMouseRow(po.Top);
				Rows[po.Row].PageObjects.Add(po);

				undoStack.Push(new UndoObject(Canvas.eAction.Add, new PageObject(po), groupNumber));
			}
			AutoSizeFields();
		}

		/// <summary>
		/// Pops the top entry and keeps popping while the next one shares its group number, so a
		/// composite action is reversed as one step; a negative group number reverses only the top
		/// entry. Reversing an InsertRow calls DeleteRow, which pushes its own entry, so that entry
		/// is popped again. Afterwards the cursor matches the tool, the selection is cleared and
		/// heights and widths are refitted.
		/// </summary>
		internal void Undo()
		{
			if (undoStack.Count == 0)
			{
				return;
			}

			UndoObject obj = (UndoObject)undoStack.Peek();
			int thisUndo = obj.GroupNumber;

            do
            {
                undoStack.Pop();

                switch (obj.ActionTaken)
                {
                    case Canvas.eAction.Add:
                        {
                            RemoveObject(obj.OriginalPO);
                            break;
                        }

                    case Canvas.eAction.Delete:
                        {
                            Rows[obj.OriginalPO.Row].PageObjects.Add(obj.OriginalPO);
                            break;
                        }

                    case Canvas.eAction.Edit:
                        {
                            RestoreObject(obj);
                            break;
                        }

                    case Canvas.eAction.DeleteRow:
                        {
                            RestoreRow(obj.OriginalRow);
                            break;
                        }

                    case Canvas.eAction.EditRow:
                        {
                            Reset(obj.OriginalRow);
                            break;
                        }
                    
                    case Canvas.eAction.InsertRow:
                        {
                            DeleteRow(obj.InsertedRowNumber);
                            undoStack.Pop();
                            break;
                        }
                    
                    case Canvas.eAction.MoveRow:
                        {
                            MoveRowObjects(obj);
                            break;
                        }

                    default:
                        {
                            break;
                        }
                }

                if (undoStack.Count <= 0)
                {
                    break;
                }

                obj = (UndoObject)undoStack.Peek();
            } while (thisUndo > -1 && thisUndo == obj.GroupNumber);
            
            if (drawMode == Canvas.eDrawMode.Select)
			{
				this.Cursor = Cursors.Arrow;
			}
			else
			{
				this.Cursor = Cursors.Cross;
			}

			DeSelectAll();
            ResetAllRowHeights();
			AutoSizeFields();
			Invalidate();
		}

		/// <summary>
		/// Removes the object matching an undone Add from the row recorded in it.
		/// </summary>
		private void RemoveObject(PageObject undoPO)
		{
			int i = FindUndoObject(undoPO);

			if (i > -1)
			{
				Rows[undoPO.Row].PageObjects.RemoveAt(i);
			}
		}

		/// <summary>
		/// Swaps an edited object back: the match for the modified copy is removed and a copy of
		/// the original is added to the original's row, which also reverses row changes.
		/// </summary>
		private void RestoreObject(UndoObject undoObj)
		{
			int i = FindUndoObject(undoObj.ModifiedPO);

			if (i > -1)
			{
				Rows[undoObj.ModifiedPO.Row].PageObjects.RemoveAt(i);
				Rows[undoObj.OriginalPO.Row].PageObjects.Add(new PageObject(undoObj.OriginalPO));
			}
		}

		/// <summary>
		/// Returns the index of an equal object in the row recorded in undoPO, or -1.
		/// </summary>
		private int FindUndoObject(PageObject undoPO)
		{
			for (int i = 0; i < Rows[undoPO.Row].PageObjects.Count; i++)
			{
				if (Rows[undoPO.Row].PageObjects[i].Equals(undoPO))
				{
					return i;
				}

			}
			return -1;
		}

        /// <summary>
        /// Opens a gap at the saved row number without an undo entry, puts a copy of the saved row
        /// there, then recomputes the Tops below.
        /// </summary>
        private void RestoreRow(ReportRow reportRow)
        {
            this.InsertRow(reportRow.RowNumber, 0, false);
            this.Rows[reportRow.RowNumber] = new ReportRow(reportRow, reportRow.RowNumber);
            this.AdjustRowTopsFromThisRowDown(reportRow.RowNumber);            
        }

        /// <summary>
        /// The copy down in InsertRow does not adjust the top of PageObjects. This
        /// function takes whatever offset was used with the copy and makes the copy
        /// proper.
        /// </summary>
        /// <param name="restoredRow"></param>
        private void AdjustRowTopsFromThisRowDown(int restoredRow)
        {
            for (int i = restoredRow + 1; i < this.Rows.Length; i++)
            {
                Rows[i].Top = Rows[i - 1].Top + Rows[i - 1].Height;
                foreach (PageObject po in Rows[i].PageObjects)
                {
                    po.Top = Rows[i].Top + po.RowTop;
                }
            }
        }

        /// <summary>
        /// Resetting the row involves changing the font and font color back to the
        /// contents of the saved reportRow. reportRow.PageObjects should have only one
        /// object in it because we are targeting the first one of the collection for
        /// the new settings because they are all uniform for saving memory.
        /// </summary>
        /// <param name="reportRow"></param>
        private void Reset(ReportRow reportRow)
        {
            int row = reportRow.PageObjects[0].Row;
			foreach (PageObject po in Rows[row].PageObjects)
            {
				po.Font = reportRow.PageObjects[0].Font;
				po.ForeColor = reportRow.PageObjects[0].ForeColor;
			}
        }
        
        /// <summary>
        /// Copies the PageObjects of the moved row back to its original row.
        /// </summary>
        /// <param name="undoObj"></param>
        private void MoveRowObjects(UndoObject undoObj)
        {
            int origRow = undoObj.OriginalRow.PageObjects[0].Row;
            int newRow = undoObj.OriginalRow.RowNumber;

            CopyObjectsToNewRow(origRow, newRow);
            Rows[origRow].PageObjects = new List<PageObject>();
        }

		#endregion
		#region Keyboard
		/// <summary>
		/// Handles canvas shortcuts for the host form and returns whether the key was used. Ctrl is
		/// recorded first for Ctrl-click selection; while the text box is open all keys are left to
		/// it. Ctrl+Z, X, C and V undo, cut, copy and paste; Right and Left nudge the selection
		/// through canMan; Delete removes it. A handled key refits field widths and marks the
		/// report changed.
		/// </summary>
		internal bool ProcessKeyDown(Object sender, KeyEventArgs e)
		{
			if (e.Control)
			{
				isControlKeyDown = true;
			}

			if (autoSizeTextbox1.Visible)
			{
				return false;
			}

			bool bDo = false;

			if (e.Control)
			{
				switch (e.KeyCode)
				{
					case Keys.Z:
						{
							Undo();
							bDo = true;
							break;
						}
					case Keys.X:
						{
							CutObjects();
							bDo = true;
							break;
						}
					case Keys.C:
						{
							CopyObjects();
							bDo = true;
							break;
						}
					case Keys.V:
						{
							PasteObjects();
							bDo = true;
							break;
						}
				}
			}
			else
			{
				switch (e.KeyCode)
				{
					case Keys.Right:
						{
							canMan.MoveSelectedObjectsRight(selectedObjects);
							bDo = true;
							break;
						}

					case Keys.Left:
						{
							canMan.MoveSelectedObjectsLeft(selectedObjects);
							bDo = true;
							break;
						}

					case Keys.Delete:
						{
							DeleteSelectedObjects();
							bDo = true;
							break;
						}

				}
			}

			if (bDo)
			{
				AutoSizeFields();
			}

			this.Invalidate();

			if (bDo)
			{
				Changes = true;
			}

			return bDo;
		}

		/// <summary>
		/// Keeps isControlKeyDown in step with the Ctrl key when a key is released.
		/// </summary>
		internal void ProcessKeyUp(Object sender, KeyEventArgs e)
		{
			isControlKeyDown = e.Control;
		}

        #endregion

        /// <summary>
        /// Stores the detail area size and repaints only when it differs from the default 816 ×
        /// 1056.
        /// </summary>
        internal void SetDetailArea(int width, int height)
        {
            detailWidth = width;
            detailHeight = height;
            if (detailWidth != 816 || detailHeight != 1056)
            {
                this.Invalidate();
            }
        }

        /// <summary>
        /// Draws the detail area in control coordinates, offset by the button column and both
        /// scroll positions. The first pass fills it white under everything; the second draws its
        /// right and bottom edges as blue 5-on-5 dashes over the objects. E.g. width 816 with
        /// HScrollValue 100 puts the right edge 716 pixels past the button column.
        /// </summary>
        private void DisplayDetailArea(Graphics g, bool isOutlineOnly)
        {
            int newWidth = this.detailWidth - HScrollValue;
            int newHeight = this.detailHeight - vTop;

            if (isOutlineOnly)
            {
                using (Pen p = new Pen(Color.Blue))
                {
                    p.DashPattern = new float[] { 5, 5 };
                    g.DrawLine(p, BUTTON_WIDTH + newWidth, 0, BUTTON_WIDTH + newWidth, newHeight);
                    g.DrawLine(p, BUTTON_WIDTH, newHeight, BUTTON_WIDTH + newWidth, newHeight);
                }
            }
            else
            {
                using (SolidBrush sb = new SolidBrush(Color.White))
                {
                    g.FillRectangle(sb, BUTTON_WIDTH, 0, newWidth, newHeight);
                }
            }
        }

        /// <summary>
        /// Inserts a blank row at the last pressed row; group -1 makes it undo on its own.
        /// </summary>
        internal void InsertNewRow()
        {
            this.InsertRow(mouseRow, -1, true);
            Invalidate();
        }

        /// <summary>
        /// Deletes the last pressed row, whose copy DeleteRow pushes for undo.
        /// </summary>
        internal void DeleteCurrentRow()
        {
            this.DeleteRow(mouseRow);
            Invalidate();
        }

        /// <summary>
        /// With no highlighted row, the last pressed row is taken and painted at once on a new
        /// Graphics so the highlight shows before the properties list opens.
        /// </summary>
        internal void SetRowProperties()
        {
            if (buttonRow == -1)
            {
                buttonRow = mouseRow;
                this.CanvasRW_Paint(this, new PaintEventArgs(this.CreateGraphics(), this.ClientRectangle));
            }
            PlaceAndShowRowProperties();
        }

		#region Route functions
		/// <summary>
		/// Loads a report into the rows. A shallow copy of the row array is kept, and since NewPage
		/// puts new ReportRow objects into the array, the copy still holds the old rows and
		/// restores them when OpenReport succeeds but leaves fileName empty. A missing font offers
		/// a reopen with the font replaced, done by calling this method again with fixInvalidFont
		/// true; a refusal or any other read error keeps whatever was recovered.
		/// </summary>
		internal void OpenFile(ref string fileName, ref string header, bool fixInvalidFont)
		{
			bool isInvalidFont = false;
            FileIO fileIO = new FileIO();
			ReportRow[] templateRows = (ReportRow[])Rows.Clone();
			
			NewPage(true);
			
			string invalidFontItems = string.Empty;
			if (fileIO.OpenReport(ref _calcFields, ref Rows, ref fileName, ref header, ref invalidFontItems, fixInvalidFont))
			{
                if (fileName.Length == 0)
				{
					Rows = (ReportRow[])templateRows.Clone();
					return;
				}
            }
			else if (invalidFontItems.Length > 0)
			{
				string theFont = MBString.Str_Nxt_Stx(ref invalidFontItems, "\t");
				if (MBMessageBox.mbMsgBox("An error has occured while reading the report file. The " + theFont +
						" font used for the following report text, " + invalidFontItems + ", is not installed on this computer." +
				        GlobalConstants.CrtLnf + GlobalConstants.CrtLnf + "If you want to switch the font to Arial automatically, click Yes." + 
				        GlobalConstants.CrtLnf + GlobalConstants.CrtLnf + "If you want the system to create the report with as much data as it could recover, click No.",
						4 + 32, "") == MBMessageBox.mbYes)
				{
                    OpenFile(ref fileName, ref header, true);
                    return;
				}
                else
                {
                    isInvalidFont = true;
                }
            }
			else
			{
				MBMessageBox.mbMsgBox("An error has occured while reading the report file: \r\n\r\n   '" +
				        GlobalConstants.DlgRtn + "'\r\n\r\nThe system will create the report with as much data as it could recover.");
				isInvalidFont = true;
			}
			
            // The order matters: display text and defined widths come from the loaded data,
            // CalcRowTops then turns row-relative Tops and button-free Lefts into canvas values,
            // and only after heights are fitted is RowTop recomputed from the final Tops.
            SetCalcFieldDisplayText();
            GetDefinedFieldWidths();
            CalcRowTops(true);
            ResetAllRowHeights();
            SetRelativeObjectTops();
			changes = false;
			
			if (isInvalidFont)
			{
				Invalidate();
			}
		}

        /// <summary>
        /// RowTop = Top − row Top for every object, e.g. Top 113 in a row at 110 gives 3.
        /// </summary>
        private void SetRelativeObjectTops()
        {
            for (int i = 0; i < Rows.Length; i++)
            {
                foreach (PageObject po in Rows[i].PageObjects)
                {
                    po.RowTop = po.Top - Rows[po.Row].Top;
                }
            }
        }

        /// <summary>
        /// Gives each calculated-field object the display text defined for its code.
        /// </summary>
        private void SetCalcFieldDisplayText()
        {
            for (int i = 0; i < Rows.Length; i++)
            {
                foreach (PageObject po in Rows[i].PageObjects)
                {
                    if (canMan.IsCalcField(po.Text))
                    {
                        po.DisplayText = this.canMan.GetCalcDisplayText(this._calcFields, po.Text);
                    }
                }
            }
        }

		/// <summary>
		/// Lists the display text of calculated fields whose code matches no entry in _calcFields
		/// (compared without case), each followed by ", ". Codes starting with "cp^" are never
		/// listed, and codes starting with "cmpany" are listed only when the database lookup gives
		/// 0; an empty string means nothing was found.
		/// </summary>
		internal string GetInvalidCalcsFields(Connection connection)
		{
			string invalidCalcs = string.Empty;
			
            for (int i = 0; i < Rows.Length; i++)
			{
                foreach (PageObject po in Rows[i].PageObjects)
				{
                    if (this.canMan.IsCalcField(po.Text, true))
					{
						bool isFoundFlag = false;
						foreach (CalcField cf in _calcFields)
						{
                            if (cf.Code.ToLower() == po.Text.ToLower())
							{
								isFoundFlag = true;
								break;
							}
						}

						if (isFoundFlag == false)
						{
							bool isValidCalc = false;

                            if (po.Text.ToLower().StartsWith("cmpany"))
							{
                                int lineNum = (int)MBString.Str_Num_Val(MiddleMan.GetField(connection, 
                                    "glbclc", "omwlck", po.Text.ToUpper(), "clcnme"));
                                if (lineNum == 0)
                                {
                                    isValidCalc = true;
                                }
							}
                            else if (!po.Text.ToLower().StartsWith("cp^"))
							{
								isValidCalc = true;
							}

							if (isValidCalc)
							{
                                invalidCalcs += po.DisplayText + ", ";
							}
						}
					}
				}
			}
			
			return invalidCalcs;
		}

		/// <summary>
		/// Uses the text box as a measuring tool, set to each object's font, to record the defined
		/// width of table-dot and calculated fields.
		/// </summary>
		private void GetDefinedFieldWidths()
		{
			for (int i = 0; i < Rows.Length; i++)
			{
                foreach (PageObject po in Rows[i].PageObjects)
				{
                    if (po.Type == PageObject.eElementType.Text)
					{
                        autoSizeTextbox1.Font = po.Font;
                        if (canMan.IsTableDotField(po.Text))
                        {
							autoSizeTextbox1.SetFieldWidth(po.Text, true);
							po.DefinedWidth = autoSizeTextbox1.FieldWidth;
                        }
                        else if (canMan.IsCalcField(po.Text))
                        {
                            autoSizeTextbox1.SetFieldWidth(po.Text, false);
                            po.DefinedWidth = autoSizeTextbox1.FieldWidth;
                        }
                    }
				}
			}
        }

        /// <summary>
        /// True for a text object showing a label instead of its Text, when that Text is 13
        /// characters long with a dot at index 6, e.g. the pattern "aaaaaa.bbbbbb".
        /// </summary>
        private bool IsReplacementField(PageObject po)
        {
            if (po.Type != PageObject.eElementType.Text)
            {
                return false;
            }
            if (po.Text == po.DisplayText)
            {
                return false;
            }
            if (po.Text.Length != 13)
            {
                return false;
            }
            if (po.Text.Substring(6, 1) != ".")
            {
                return false;
            }

            return true;
        }
        
        /// <summary>
		/// Postions the Row top values on opening a file.
		/// </summary>
		private void CalcRowTops(bool isNewFile)
		{
			for (int i = 0; i < Rows.Length; i++)
			{
                if (Rows[i].Height < ROW_HEIGHT)
                {
                    Rows[i].Height = CleanUpRowHeight(Rows[i].Height);
                }
                
				if (i > 0)
				{
					Rows[i].Top = Rows[i - 1].Top + Rows[i - 1].Height;
				}

                if (isNewFile)
                {
                    foreach (PageObject po in Rows[i].PageObjects)
                    {
                        po.Top += Rows[i].Top;
                        po.Left += BUTTON_WIDTH;
                    }
                }
			}
		}
		#endregion
			
		internal void AutoSizeFields()
		{
			AutoSizeFields(false);
		}
			
		/// <summary>
		/// Refits every row; isOpen also repairs negative widths from a loaded file.
		/// </summary>
		internal void AutoSizeFields(bool isOpen)
		{
			for (int i = 0; i < Rows.Length; i++)
			{
				AdjustFieldWidths(i, isOpen);
			}
		}

		private void AdjustFieldWidths(List<int> affectedRows)
		{
			foreach (int row in affectedRows)
			{
				AdjustFieldWidths(row, false);
			}
		}

		/// <summary>
		/// Explore each object to find it's closest neighbors, grow it if possible but not to the point of collision.
		/// Create a splitter if the collision of two objects is imminent, or there is another object blocking the left
		/// or right alignment of the growing objects.
		/// </summary>
		/// <param name="row"></param>
		internal void AdjustFieldWidths(int row)
		{
			AdjustFieldWidths(row, false);
		}

		/// <summary>
		/// Rebuilds the row's splitters and sorts its objects before fitting. When opening, a
		/// negative width is flipped by moving Left back by it and estimating 7 pixels per display
		/// character, e.g. Left 300, Width −50 and "Total" become Left 250, Width 35. Otherwise
		/// only table-dot and calc fields resize: left-aligned ones grow east to the next blocker,
		/// or are cut to touch it on an imminent collision (at least 6 pixels), and right-aligned
		/// ones grow from their left edge. Width changes join the current undo group.
		/// </summary>
		internal void AdjustFieldWidths(int row, bool isOpen)
		{
            Rows[row].Splitters = new List<FieldSplitter>();
			SortRowObjects(row);

			for (int i = 0; i < Rows[row].PageObjects.Count; i++)
			{
                if (isOpen)
                {
                    if (Rows[row].PageObjects[i].Width < 0)
                    {
                        Rows[row].PageObjects[i].Left += Rows[row].PageObjects[i].Width;
                        Rows[row].PageObjects[i].Width = Rows[row].PageObjects[i].DisplayText.Length * 7;
                    }

                    AutosizePageObjectAfterMove(Rows[row].PageObjects[i], row);
                }
                else if (IsAutoResizeableField(Rows[row].PageObjects[i].Text))
                {
                    PageObject po = new PageObject(Rows[row].PageObjects[i]);
                    if (Rows[row].PageObjects[i].Alignment == PageObject.eAlignment.Left)
                    {
                        int nextLeft;
                        int nextID;
                        bool isSplit;
                        bool isCollision = GetNextBlockerToTheRight(Rows[row].PageObjects, i, out nextLeft,
                            row, out nextID, out isSplit);
                        if (isCollision)
                        {
                            Rows[row].PageObjects[i].Width = Math.Max(nextLeft - Rows[row].PageObjects[i].Left, 6);
                        }
                        else
                        {
                            Rows[row].PageObjects[i].Width = GetGreatestExpansionEast(row, i, nextLeft);
                        }

                        if (isSplit)
                        {
                            CreateSplitter(Rows[row].PageObjects, i, nextID, row);
                        }
                    }
                    else
                    {
                        int prevRight;
                        bool isCollision = GetNextBlockerToTheLeft(Rows[row].PageObjects, i, out prevRight);

                        int diff = 0;
                        if (isCollision)
                        {
                            diff = prevRight - Rows[row].PageObjects[i].Left;
                        }
                        else
                        {
                            diff = GetGreatestExpansionWest(row, i, prevRight);
                        }

                        Rows[row].PageObjects[i].Left += diff;
                        Rows[row].PageObjects[i].Width -= diff;
                    }

                    if (po.Width != Rows[row].PageObjects[i].Width)
                    {
                        this.undoStack.Push(new UndoObject(Canvas.eAction.Edit, po, new PageObject(Rows[row].PageObjects[i]), groupNumber));
                        foreach (PageObject po2 in this.selectedObjects)
                        {
                            if (po2.Equals(Rows[row].PageObjects[i]))
                            {
                                po2.Left = Rows[row].PageObjects[i].Left;
                                po2.Width = Rows[row].PageObjects[i].Width;
                            }
                        }
                    }
                }
			}
		}
		
		/// <summary>
		/// Orders the row's objects with PageObjectComparer; splitters store indexes into this
		/// order, so they match the objects only until the row is re-sorted or changed.
		/// </summary>
		private void SortRowObjects(int row)
		{
			PageObjectComparer theObjects = new PageObjectComparer();
			Rows[row].PageObjects.Sort(theObjects);
		}

		/// <summary>
		/// Only table-dot and calculated fields take part in automatic widths.
		/// </summary>
		private bool IsAutoResizeableField(string fieldText)
		{
			if (canMan.IsTableDotField(fieldText) || canMan.IsCalcField(fieldText))
			{
				return true;
			}

			return false;

		}

		/// <summary>
		/// Stretches text east from its left edge, testing to see if the nextLeft edge is breached.
		/// </summary>
		/// <param name="row"></param>
		/// <param name="id"></param>
		/// <param name="nextLeft"></param>
		/// <returns></returns>
		private int GetGreatestExpansionEast(int row, int id, int nextLeft)
		{
			int width = Math.Max(Rows[row].PageObjects[id].DefinedWidth, 
                Rows[row].PageObjects[id].DefaultWidth);
			
			if (Rows[row].PageObjects[id].CharLength > 0 && Rows[row].PageObjects[id].CharLength != 32767)
			{
                width = this.autoSizeTextbox1.GetEstimatedWidth(Rows[row].PageObjects[id].Font,
                    Rows[row].PageObjects[id].CharLength);
			}
			else if (Rows[row].PageObjects[id].CharLength == 32767)
			{
				width = detailWidth - Rows[row].PageObjects[id].Left + BUTTON_WIDTH;
			}

			while ((Rows[row].PageObjects[id].Left + width) > nextLeft)
			{
				width--;
			}
			
			return width;
		}
		
		/// <summary>
		/// Stretches text west from its right edge, testing to see if the prevRight edge is violated.
		/// </summary>
		/// <param name="row"></param>
		/// <param name="id"></param>
		/// <param name="prevRight"></param>
		/// <returns></returns>
		private int GetGreatestExpansionWest(int row, int id, int prevRight)
		{
			int diff = 0;
            int width = Math.Max(Rows[row].PageObjects[id].DefinedWidth,
                Rows[row].PageObjects[id].DefaultWidth);

            if (Rows[row].PageObjects[id].CharLength > 0 && Rows[row].PageObjects[id].CharLength < 32767)
            {
                width = autoSizeTextbox1.GetEstimatedWidth(Rows[row].PageObjects[id].Font,
                    Rows[row].PageObjects[id].CharLength);
            }
			
            if (Rows[row].PageObjects[id].Width < width)
			{
                while ((Rows[row].PageObjects[id].Left - diff) > prevRight)
                {
                    diff++;
                    if (Rows[row].PageObjects[id].Width + diff == width)
                    {break;}
                }
			}

			return (diff * -1);
		}
		
        /// <summary>
        /// Tests to see if there is another PageObject occupying space to the right of the current one
        /// on the same level.
        /// </summary>
        /// <param name="rowObjects"></param>
        /// <param name="me"></param>
        /// <param name="nextLeft"></param>
        /// <returns></returns>
		private bool GetNextBlockerToTheRight(List<PageObject> rowObjects, int me, out int nextLeft,
            int row, out int nextID, out bool IsSplit)
		{
			nextLeft = 2700;
            nextID = -1;
            IsSplit = false;

			bool isCollision = false;

			for (int i = 0; i < rowObjects.Count; i++)
			{
				if (!rowObjects[me].IsInsideBox(rowObjects[i])
					&& rowObjects[i].Type != PageObject.eElementType.Line
					&& rowObjects[i].Left > rowObjects[me].Left
                    && IsNeighborOnSameLevel(rowObjects[me], rowObjects[i])
					&& rowObjects[i].Left < nextLeft)
				{
					nextLeft = rowObjects[i].Left;
                    nextID = i;
				}
			}

            if (nextID > -1)
            {
                isCollision = IsCollisionImminent(rowObjects, me, nextID);
                IsSplit = IsBlockingRightAlignedNeighbor(rowObjects[me], rowObjects[nextID]);
            }

			return isCollision;
		}
        
        /// <summary>
        /// A PageObject is on the same level as another as long as there is a vertical
        /// intersection between them.
        /// </summary>
        /// <param name="me"></param>
        /// <param name="neighbor"></param>
        /// <returns></returns>
        private bool IsNeighborOnSameLevel(PageObject me, PageObject neighbor)
        {
            if (neighbor.Top < me.Top)
            {
                if (me.Top < (neighbor.Top + neighbor.Height))
                {
                    return true;
                }
            }
            else if (neighbor.Top < (me.Top + me.Height))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Adds a draggable divider 2 pixels right of this field's right edge. Its range runs from
        /// the greater of 20 pixels into this field and the neighbour's right edge minus its
        /// default width, to the lesser of the point where this field is fully shown and 20 pixels
        /// before the neighbour's right edge. E.g. me at Left 200 with defined width 150, and a
        /// neighbour ending at 500 with default width 250, give a range of 250 to 350.
        /// </summary>
        private void CreateSplitter(List<PageObject> rowObjects, int me, int neighbor, int row)
        {
            int minLeft = rowObjects[neighbor].Left + rowObjects[neighbor].Width - rowObjects[neighbor].DefaultWidth;
            int maxLeft = rowObjects[neighbor].Left + rowObjects[neighbor].Width - 20;
            int uncoverPos = 0;

            if (rowObjects[me].CharLength == 0)
            {
                uncoverPos = rowObjects[me].Left + rowObjects[me].DefinedWidth;
            }
            else
            {
                uncoverPos = rowObjects[me].Left + autoSizeTextbox1.GetEstimatedWidth(
                    rowObjects[me].Font, rowObjects[me].CharLength);
            }

            int minMid = rowObjects[me].Left + 20;
            int minLeftPos = Math.Max(minMid, minLeft);
            int maxLeftPos = Math.Min(uncoverPos, maxLeft);

			Rows[row].Splitters.Add(new FieldSplitter(me, neighbor, rowObjects[me].Top,
                rowObjects[me].Left + rowObjects[me].Width + 2, minLeftPos, maxLeftPos));
        }

        /// <summary>
        /// A right-aligned neighbour counts as blocked when it is narrower than its defined width
        /// (or its estimated width when CharLength is set), or when this field's default width
        /// reaches past the neighbour's left edge; left-aligned neighbours never do.
        /// </summary>
        private bool IsBlockingRightAlignedNeighbor(PageObject poMe, PageObject poNeighbor)
        {
            if (poNeighbor.Alignment == PageObject.eAlignment.Left)
            {
                return false;
            }

            if (poNeighbor.CharLength == 0) 
            {
                if (poNeighbor.Width < poNeighbor.DefinedWidth)
                {
                    return true;
                }
            }
            else
            {
                int desiredWidth = this.autoSizeTextbox1.GetEstimatedWidth(poNeighbor.Font, poNeighbor.CharLength);
                if (poNeighbor.Width < desiredWidth)
                {
                    return true;
                }
            }

            if (poMe.Left + poMe.DefaultWidth > poNeighbor.Left)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Decides whether me cannot grow without hitting neighbour. An object lying horizontally
        /// inside a box on either side is exempt. A field with a character length collides as soon
        /// as its default width reaches the neighbour. Otherwise points on me's defined right edge
        /// and on the neighbour's left edge are tested against each other's rectangles, followed by
        /// the corner and run-through checks.
        /// </summary>
        private bool IsCollisionImminent(List<PageObject> rowObjects, int me, int neighbor)
        {
            if (rowObjects[neighbor].Type == PageObject.eElementType.Box)
            {
                if ((rowObjects[me].Left > rowObjects[neighbor].Left)
                    && (rowObjects[me].Left + rowObjects[me].Width < rowObjects[neighbor].Left + rowObjects[neighbor].Width))
                {
                    return false;
                }
            }
            else if (rowObjects[me].Type == PageObject.eElementType.Box)
            {
                if ((rowObjects[neighbor].Left > rowObjects[me].Left)
                    && (rowObjects[neighbor].Left + rowObjects[neighbor].Width < rowObjects[me].Left + rowObjects[me].Width))
                {
                    return false;
                }
            }

            if (rowObjects[me].CharLength > 0 && rowObjects[me].CharLength < 32767)
            {
                if (rowObjects[me].Left + rowObjects[me].DefaultWidth > rowObjects[neighbor].Left)
                {
                    return true;
                }
            }

            // Six tests are required to test all the possible collision combinations
			Point upper = new Point(rowObjects[me].Left + rowObjects[me].DefinedWidth, rowObjects[me].Top);
			Point lower = new Point(rowObjects[me].Left + rowObjects[me].DefinedWidth, 
				rowObjects[me].Top + rowObjects[me].Height);

            if (rowObjects[neighbor].Rectangle.Contains(upper) || rowObjects[neighbor].Rectangle.Contains(lower))
			{
				return true;
			}
			
			if (IsCornerOverlapped(rowObjects[neighbor].Rectangle, upper, lower))
			{
				return true;
			}

			upper = new Point(rowObjects[neighbor].Left, rowObjects[neighbor].Top);
			lower = new Point(rowObjects[neighbor].Left, rowObjects[neighbor].Top + rowObjects[neighbor].Height);

			if (rowObjects[me].Rectangle.Contains(upper) || rowObjects[me].Rectangle.Contains(lower))
			{
				return true;
			}

			if (IsCornerOverlapped(rowObjects[me].Rectangle, upper, lower))
			{
				return true;
			}

			if (IsNeighborRunThrough(rowObjects[me].Rectangle, rowObjects[neighbor].Rectangle))
			{
				return true;
			}
			
			return false;
		}
		
		/// <summary>
		/// True when me's vertical span lies strictly inside the neighbour's and the neighbour's
		/// right edge is left of me's right edge.
		/// </summary>
		private bool IsNeighborRunThrough(Rectangle rectMe, Rectangle rectNeighbor)
		{
			if (rectMe.Top > rectNeighbor.Top
				&& rectMe.Top + rectMe.Height < rectNeighbor.Top + rectNeighbor.Height
				&& rectNeighbor.Left + rectNeighbor.Width < rectMe.Left + rectMe.Width)
			{
				return true;
			}
			
			return false;
		}

		/// <summary>
		/// Tests to see if the neighbor PageObject to the left of the current one is intersecting
		/// it on the same level.
		/// </summary>
		/// <param name="rowObjects"></param>
		/// <param name="me"></param>
		/// <param name="prevRight"></param>
		/// <returns></returns>
        private bool GetNextBlockerToTheLeft(List<PageObject> rowObjects, int me, out int prevRight)
		{
			prevRight = 0;
			int found = -1;

			for (int i = rowObjects.Count - 1; i >= 0; i--)
			{
				if (!rowObjects[me].IsInsideBox(rowObjects[i]) && rowObjects[i].Type != PageObject.eElementType.Line
					&& rowObjects[i].Left < rowObjects[me].Left
                    && IsNeighborOnSameLevel(rowObjects[me], rowObjects[i])
					&& rowObjects[i].Left + rowObjects[i].Width > prevRight)
				{
					prevRight = rowObjects[i].Left + rowObjects[i].Width;
					found = i;
				}
			}
			
			if (found > -1 && IsCollisionImminent(rowObjects, found, me))
			{
				return true;
			}
			
			return false;
		}

		/// <summary>
		/// Applies only when the rectangle's right edge sits exactly at the corners' X; the Y
		/// comparisons then decide.
		/// </summary>
		private bool IsCornerOverlapped(Rectangle r, Point upperCorner, Point lowerCorner)
		{
			if (r.Left + r.Width == upperCorner.X)
			{
				if (upperCorner.Y > r.Top && upperCorner.Y > r.Top + r.Height)
				{
					return true;
				}
				
				if (lowerCorner.Y > r.Top && lowerCorner.Y > r.Top + r.Height)
				{
					return true;
				}
			}
			
			return false;
		}
		
		/// <summary>
		/// Checks all the rows and notes any detail rows that are out of a correct sequence,
		/// i.e. a heading appearing before a detail. 
		/// </summary>
		/// <returns></returns>
		internal bool AreRowsValid(out int row, string groupFields)
		{
			PageObject.eRowType prevType = PageObject.eRowType.unused;
			bool result = true;
			row = -1;
			
			for (int i = 0; i < Rows.Length; i++)
			{
                if (Rows[i].RowType != PageObject.eRowType.unused && Rows[i].RowType != PageObject.eRowType.noPrint)
				{
					if (Rows[i].RowType < prevType)
					{
						row = i;
						result = false;
                        break;
					}
					else
					{
						prevType = Rows[i].RowType;
						bool isGroupOK = true;
                        switch (Rows[i].RowType)
						{
							case PageObject.eRowType.group1:
                				isGroupOK = ValidateGroupField(groupFields, 1);
                				break;
                			case PageObject.eRowType.group2:
                				isGroupOK = ValidateGroupField(groupFields, 2);
                				break;
                			case PageObject.eRowType.group3:
                				isGroupOK = ValidateGroupField(groupFields, 3);
                				break;
						}
						
						if (!isGroupOK)
						{
                            MBMessageBox.mbMsgBox("Unable to save. You cannot have Group lines displayed in the report if there are no corresponding group fields in the Group definition. To modify the Group definition click the Grouping/Sorting option on the Edit menu."); 
							result = false;
							row = -1;
							break;
						}
                    }
                }
			}
			return result;
		}
		
		/// <summary>
		/// Takes the field at the given position (1 to 3 for the three group levels) of the
		/// comma-separated list and checks it with DataDefs.
		/// </summary>
		private bool ValidateGroupField(string fieldList, int position)
		{
			string fieldDotField = MBString.Str_Nxt_Str(position, ref fieldList, ",");
			
			if (DataDefs.IsValidField(fieldDotField))
			{
				return true;
			}
			
			return false;
		}

		/// <summary>
		/// Placeholder pictures are made ordinary first, then rows up to the last used one are
		/// written with the calc string from the latest BuildLists call, and the dirty flag is
		/// cleared.
		/// </summary>
		internal void SaveFile(string fileName, string header)
		{
			AssignUnassignedImages();
            int lastRow = FindLastRow();

            ReportRow[] modifiedRows = GetModifiedRowsForSaving(lastRow);

            FileIO.SaveReportFile(fileName, header, this._calcFieldString, modifiedRows, lastRow); 
			Changes = false;
		}

        /// <summary>
        /// Builds copies of rows 0 to lastRow in file form: when the DPI factor exceeds 1 heights
        /// are divided by it and 1 is added (e.g. 44 at factor 2 becomes 23), object Tops become
        /// row-relative and Lefts drop the button column. Later slots of the 100-entry array stay
        /// null.
        /// </summary>
        private ReportRow[] GetModifiedRowsForSaving(int lastRow)
        {
            ReportRow[] modifiedRows = new ReportRow[100];

            int i = 0;
            for (; i <= lastRow; i++)
            {
                modifiedRows[i] = new ReportRow(Rows[i], i);

                if (GlobalConstants.dpiFactor > 1)
                {
                    modifiedRows[i].Height = (int)((modifiedRows[i].Height / GlobalConstants.dpiFactor) + 1);
                }

                modifiedRows[i].PageObjects = new List<PageObject>();

                int j = 0;
                foreach (PageObject po in Rows[i].PageObjects)
                {
                    modifiedRows[i].PageObjects.Add(new PageObject(po));
                    modifiedRows[i].PageObjects[j].Top -= Rows[i].Top; // Strip the offset
                    modifiedRows[i].PageObjects[j].Left -= BUTTON_WIDTH;
                    j++;
                }
            } 
            
            return modifiedRows;
        }

        #region Style template handling
        /// <summary>
        /// Returns copies of rows 0 through the last used one in an array sized exactly, with
        /// canvas coordinates left as they are, unlike the save form.
        /// </summary>
        public ReportRow[] GetCurrentReportInfo()
        {
            int lastRow = FindLastRow() + 1;
            ReportRow[] modifiedRows = new ReportRow[lastRow];
            
            for (int i = 0; i < lastRow; i++)
            {
                modifiedRows[i] = new ReportRow(Rows[i], i);
                modifiedRows[i].PageObjects = new List<PageObject>();

                foreach (PageObject po in Rows[i].PageObjects)
                {
                    modifiedRows[i].PageObjects.Add(new PageObject(po));
                }
            }

            return modifiedRows;
        }
        #endregion

		/// <summary>
		/// Highest row whose type is not unused; 0 when every row is unused.
		/// </summary>
		private int FindLastRow()
		{
			int lastRow = Rows.Length - 1;
			while (lastRow > 0)
			{
				if (Rows[lastRow].RowType != PageObject.eRowType.unused)
				{
					break;
				}
				lastRow--;
			}
			
			return lastRow;
		}

		/// <summary>
		/// Hands copies of every object to ReportUtilities.Rpt_Fld_Chk to build the query field and
		/// table lists, and refreshes _calcFieldString, which SaveFile writes.
		/// </summary>
		internal void BuildLists(ref string queryFields, ref string queryTables, string primaryTable, string treeTables)
		{
			List<PageObject> pageObjects = new List<PageObject>();

			foreach (ReportRow ro in Rows)
			{
				foreach (PageObject po in ro.PageObjects)
				{
					pageObjects.Add(new PageObject(po));
				}
			}
			_calcFieldString = canMan.CreateCalcString(_calcFields);
			ReportUtilities.Rpt_Fld_Chk(pageObjects, pageObjects.Count, ref queryFields, ref queryTables, 
				this._calcFieldString, ref treeTables);
		}
		#region Style template handling
		/// <summary>
		/// Picks a template file, resets to a new page and reads the rows from it, then converts
		/// its coordinates with CalcRowTops(true). Any exception is logged and reported, leaving
		/// whatever was loaded.
		/// </summary>
		internal void ImportStyleSheet()
		{
			try
			{
				FileIO fileIO = new FileIO();
				// Shows the OpenFileLocation dialog box and return the path of the file to be read.
                string path = FileIO.Fil_Fle_Nme_OpenFileDialog("*.Rpf", "Report Template(*.Rpt_template)" +
                    "|*.Rpt_template", PathHelper.UserCustomReportsFolderSQL(GlobalConstants.CurUsr), "Open Style Template", "");
				if (path.Length == 0)
				{
					return;
				}

				NewPage(false);
				// Opens the text file with the template data.
                fileIO.ImportReportFormat(ref Rows, path);
				CalcRowTops(true);
                Invalidate();
			}
			catch (Exception e)
			{
				Sage.Diagnostics.Log.Exception(e, "", "");
				MBMessageBox.mbMsgBox("Unable to read the style sheet file. " + e.Message);
				return;
			}
		}

		/// <summary>
		/// Saves only the formatting of the Canvas in a template format.
		/// </summary>
		internal void ExportStyleSheet()
		{
            int lastRow = FindLastRow();
            ReportRow[] modifiedRows = GetModifiedRowsForSaving(lastRow);

            FileIO.SaveReportFormat(modifiedRows, lastRow); 
		}

		/// <summary>
		/// Prints out a selected page's formatting containing a text string of all properties 
		/// of PageObject. It does not contain Report Header or permanent fields that are saved in the
		/// *.report files.
		/// </summary>
		internal void PrintFormat(string header)
		{
			ReportFormat rep = new ReportFormat();
			StringBuilder sb = new StringBuilder();
			int lastRow = FindLastRow();

            int rowNum = 0;
            for (int i = 0; i <= lastRow; i++)
            {
                rowNum = i + 1;
                sb.Append(rowNum.ToString() + ", " + Rows[i].CreateFormatString(Rows[i]) +
                    GlobalValues.CrtLnf);
            }

			rep.RowData = sb.ToString();
			rep.Header = header;
			
			
			rep.CalcFields = canMan.CreateCalcString(_calcFields);

            using (PrintDocument pd = new PrintDocument())
            {
                pd.PrintPage += new PrintPageEventHandler(rep.PrintReportFormat);
                pd.DefaultPageSettings.Landscape = true;
                pd.Print();
            }
		}
		#endregion
		#region Import field handling

        /// <summary>
        /// Shows the field import dialog and places the selected field, calculation or image
        /// into the editable text area.
        /// </summary>
        internal void InsertField()
        {
            if (this.importer == null)
            {
                this.importer = new ImportField(PrimaryTable, _calcFields);
            }
            else
            {
                this.importer.UpdateCalcFieldList(_calcFields);
            }
            this.importer.ShowDialog(this.Parent);
            string importText = GlobalConstants.DlgRtn;
            GlobalConstants.DlgRtn = string.Empty;
            if (importText.Length > 0)
            {
                if (importText.EndsWith(".imgfle"))
                {
                    this.ImportImage(importText, this.autoSizeTextbox1.Left + HScrollValue, this.autoSizeTextbox1.Top + 2);
                    this.autoSizeTextbox1.Visible = false;
                }
                else
                {
                    if (canMan.IsCalcField(importText) == true)
                    {
                        if (canMan.IsRunTimeCalcField(importText) == true)
                        {
                            string newCalcString = importText;
                            MBString.Str_Nxt_Stx(ref newCalcString, "\t");
                            importText = this.canMan.AddRuntimeCalc(newCalcString, this._calcFields);
                        }
                        autoSizeTextbox1.SetCalcFieldText(importText);
                    }
                    else
                    {
                        autoSizeTextbox1.SetFieldText(importText);
                    }
                    Changes = true;
                    this.AssignText("splitText");
                }
            }
        }

		/// <summary>
		/// Field import needs an open text box; otherwise the user is told so.
		/// </summary>
		internal bool IsTextboxActive()
		{
			if (autoSizeTextbox1.Visible == true)
			{
				return true;
			}

            MBMessageBox.mbMsgBox("A text box needs to be created into which the imported field can be placed.");
			return false;
		}

        internal List<CalcField> GetCalcFields()
        {
            return this._calcFields;
        }

        /// <summary>
        /// Tab-terminated list of calc codes used by text objects; a code appears once per use.
        /// </summary>
        internal string GetUsedCalcFields()
        {
            string calcFields = string.Empty;

            for (int i = 0; i < Rows.Length; i++)
            {
                foreach (PageObject po in Rows[i].PageObjects)
                {
                    if ((po.Type == PageObject.eElementType.Text) && this.canMan.IsCalcField(po.Text))
                    {
                        calcFields = calcFields + po.Text + "\t";
                    }
                }
            }

            return calcFields;
        }

        /// <summary>
        /// Replaces the list by reference, so later changes through either holder affect both.
        /// </summary>
        internal void SetCalcFields(List<CalcField> calcFields)
        {
            this._calcFields = calcFields;
        }	

        internal string CreateCalcString()
        {
            return this.canMan.CreateCalcString(_calcFields);
        }

        /// <summary>
        /// Runtime calcs, recognised by a length of 27 or a "^[Select " marker, are registered
        /// through canMan and replaced in the display and group lists by the value it returns.
        /// </summary>
        private void AddRuntimeCalcs(WizardManager wizard, ref string fieldsToDisplay, ref string groupFields)
        {
            string importField;
            string orig = fieldsToDisplay;

            // The wizard builder creates runtime Calcs in the display list, but we need
            // to also add them to the group list further down.
            while (orig.Length > 0)
            {
                importField = MBString.Str_Nxt_Stx(ref orig, ",");
                if (importField.Length == 27 || importField.Contains("^[Select "))
                {
                    string treePopulator = this.canMan.AddRuntimeCalc(importField, this._calcFields);
                    MBString.Str_Nxt_Stx(ref treePopulator, "\t");
                    fieldsToDisplay = fieldsToDisplay.Replace(importField, treePopulator);
                }
            }
            string origGroupFields = groupFields;
            while (origGroupFields.Length > 0)
            {
                importField = MBString.Str_Nxt_Stx(ref origGroupFields, ",");
                if (importField.Length == 27 || importField.Contains("^[Select "))
                {
                    string treePopulator = this.canMan.AddRuntimeCalc(importField, this._calcFields);
                    MBString.Str_Nxt_Stx(ref treePopulator, "\t");
                    groupFields = groupFields.Replace(importField, treePopulator);
                }
            }
        }

        /// <summary>
        /// Field insertion needs a primary table to list fields from.
        /// </summary>
        private void autoSizeTextbox1_DoFieldInsert(object sender, EventArgs e)
        {
            if (this.PrimaryTable == null || this.PrimaryTable.Length == 0)
            {
                MBMessageBox.mbMsgBox("Please select a primary table first.");
                return;
            }
            InsertField();
        }
        #endregion

        #region Splitter methods
        /// <summary>
        /// Tests the hover point, in canvas Y, against the splitter zones of the row under it.
        /// </summary>
        private bool IsMouseOnSplitter()
        {
            int mouseRow = FindMouseRow(nowXY.Y);
            if (GetSplitter(new Point(nowXY.X, nowXY.Y + vTop), mouseRow) > -1)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Returns the index of the first splitter in the row whose zone contains the canvas point,
        /// or -1.
        /// </summary>
        private int GetSplitter(Point mouse, int row)
        {
            for (int i = 0; i < Rows[row].Splitters.Count; i++)
            {
                if (Rows[row].Splitters[i].Zone.Contains(mouse))
                {
                    return i;
                }
            }

            return -1;
        }

        /// <summary>
        /// Clamps the dragged X to the splitter's range before storing it with the horizontal
        /// scroll added.
        /// </summary>
        private void MoveSplitter(int x)
        {
            if (activeSplitter == -1)
            {
                return;
            }

            x = Math.Max(x, Rows[mouseRow].Splitters[activeSplitter].MinLeft);
            x = Math.Min(x, Rows[mouseRow].Splitters[activeSplitter].MaxLeft);
            Rows[mouseRow].Splitters[activeSplitter].SetMidPoint(x + HScrollValue);
        }

        /// <summary>
        /// Applies the dropped splitter: the field on its left (Clown) ends at the midpoint, capped
        /// at its estimated width when it has a character length, and the field on its right
        /// (Joker) starts at the midpoint. E.g. Clown at 200 and midpoint 320 give width 120; Joker
        /// at 340 with width 80 becomes Left 320, width 100. Both edits share one undo group.
        /// </summary>
        private void UpdateSplitterObjects()
        {
            if (activeSplitter == -1)
            {
                return;
            }

            groupNumber++;

            int newMidpoint = Rows[mouseRow].Splitters[activeSplitter].MidPoint;
            PageObject poClown = Rows[mouseRow].PageObjects[Rows[mouseRow].Splitters[activeSplitter].Clown];
            PageObject poJoker = Rows[mouseRow].PageObjects[Rows[mouseRow].Splitters[activeSplitter].Joker];
            
            PageObject undoPO = new PageObject(poClown);
            int newWidth = this.autoSizeTextbox1.GetEstimatedWidth(poClown.Font, poClown.CharLength);
            
            if (poClown.CharLength == 0)
            {
                poClown.Width = newMidpoint - poClown.Left;
            }
            else
            {
                poClown.Width = Math.Min(newMidpoint - poClown.Left, newWidth);
            }

            undoStack.Push(new UndoObject(Canvas.eAction.Edit, undoPO, new PageObject(poClown), groupNumber));
            
            undoPO = new PageObject(poJoker);
            int diff = poJoker.Left - newMidpoint;

            if (poJoker.CharLength == 0)
            {
                poJoker.Left = newMidpoint;
                poJoker.Width += diff;
            }
            else
            {
                newWidth = this.autoSizeTextbox1.GetEstimatedWidth(poClown.Font, poJoker.CharLength);
                int adjustedWidth = Math.Min((poJoker.Left + poJoker.Width) - newMidpoint, newWidth);
                int adjust = poJoker.Width - adjustedWidth;

                poJoker.Left += adjust;
                poJoker.Width = adjustedWidth;
            }
            undoStack.Push(new UndoObject(Canvas.eAction.Edit, undoPO, new PageObject(poJoker), groupNumber));
            
            drawMode = origDrawMode;
        }
        #endregion

        /// <summary>
        /// Lays out a new report from the wizard: row 0 holds column titles, the next row and one
        /// row per group field hold group titles, then detail rows hold the fields, followed by
        /// subtotal rows (only with grouping) and total rows for the fields collected as totals.
        /// Sort and group lists are rebuilt without runtime calcs, while the original group list,
        /// with runtime calcs registered, drives the titles. Fields are indented 33 pixels when
        /// grouping is used.
        /// </summary>
        internal void GenerateReport(WizardManager wizard, ref string groupFields, ref string sortFields)
        {
			string fieldsToDisplay = wizard.GetDisplayFields();
            this.autoSizeTextbox1.Font = this.Font;
            float averageCharWidth = this.autoSizeTextbox1.GetAverageCharacterLength();
            int newRowLeft = BUTTON_WIDTH;
            int row = 0;
			string totalFields = string.Empty;
            
            // Make a fresh list of sortFields and new runtime calcs, in case the user has opened
            // another RunTimeCalc since the last file was created.
            string cleanSortFields = this.RebuildListForRuntimeCalcs(sortFields);
            sortFields = cleanSortFields;
            
            // Also make a  fresh list of groupFields with new runtimeCalcs.
            string origGroupFields = groupFields;
            string cleanGroupFields = this.RebuildListForRuntimeCalcs(groupFields);
            groupFields = cleanGroupFields;
            
            this.AddRuntimeCalcs(wizard, ref fieldsToDisplay, ref origGroupFields);

            Rows[row].RowType = PageObject.eRowType.header;

            // Add header fields
            if (origGroupFields.Length > 0)
            {
                newRowLeft = BUTTON_WIDTH + 33;
            }

            GenerateRowObjects(ref row, fieldsToDisplay, newRowLeft, BUTTON_WIDTH + 50, "header", ref totalFields, 
                averageCharWidth);
            row++;

            // Titles on top of group sections
            Rows[row].RowType = PageObject.eRowType.header;
            GenerateRowObjects(ref row, origGroupFields, 0, BUTTON_WIDTH, "group", ref totalFields, averageCharWidth);

            if (groupFields.Length > 0)
            {
                newRowLeft = BUTTON_WIDTH + 33;
            }
            else
            {
                newRowLeft = BUTTON_WIDTH;
            }

            row++;
            Rows[row].RowType = PageObject.eRowType.detail;
            GenerateRowObjects(ref row, fieldsToDisplay, newRowLeft, BUTTON_WIDTH + 50, "detail", ref totalFields, 
                averageCharWidth);

            if (groupFields.Length > 0 && totalFields.Length > 0)
            {
                GenerateRowObjects(ref row, totalFields, newRowLeft, BUTTON_WIDTH, "subtotal", ref totalFields,
                    averageCharWidth);
            }

            if (totalFields.Length > 0)
            {
                GenerateRowObjects(ref row, totalFields, newRowLeft, BUTTON_WIDTH, "total", ref totalFields,
                    averageCharWidth);
            }

            Changes = true;
            Invalidate();
        }

        /// <summary>
        /// Because the runtime calculated fields are transitory, we don't want any of the grid based
        /// ones recurring. Extract the values out of the optional fields and drop the runtime calcs.
        /// </summary>
        /// <returns></returns>
        public string RebuildListForRuntimeCalcs(string originalList)
        {
            string newSortFields = string.Empty;
            while (originalList.Length > 0)
            {
                string currentField = MBString.Str_Nxt_Stx(ref originalList, ",");
                if (currentField.Length > 0)
                {
                    if (currentField.Length == 27 || currentField.Contains("^[Select "))
                    {
                        currentField = currentField.Substring(0, 13);
                    }

                    if (this.canMan.IsTableDotField(currentField))
                    {
                        newSortFields = newSortFields + currentField + ",";
                    }
                }
            }

            if (newSortFields.EndsWith(","))
            {
                newSortFields = newSortFields.Substring(0, newSortFields.Length - 1);
            }
            
            return newSortFields;
        }
        
        /// <summary>
        /// Adds one Text or Picture object per entry of fieldList, left to right from leftPos with
        /// 10 pixels between, wrapping to a new row of the same type at newRowLeft when a field
        /// would pass the detail area. Group entries each open a row whose type is the previous
        /// type plus one. Total lists are tab triples of field, left and source row, and each new
        /// source row opens a new subtotal or total row. In detail rows, numeric fields with two
        /// decimals are appended to totalFields.
        /// </summary>
        private void GenerateRowObjects(ref int row, string fieldList, int leftPos, int newRowLeft, string rowType,
			ref string totalFields, float averageCharWidth)
        {
			MiddleMan.FldPrp theFieldProps = default(MiddleMan.FldPrp);
			string fieldPair = string.Empty;
			System.Drawing.Font theFont = new Font("Arial", 9);
			string fieldName = string.Empty;
			int width = 0;
			int height = 0;
			int titleWidth = 0;
			int fieldLength = 0;
			int charLength = 0;
			int titleCharLength = 0;
			string listTag = string.Empty;
			string lastListTag = string.Empty;
			string calcKey = string.Empty;
			
			PageObject.eAlignment currAlign = PageObject.eAlignment.Left;
			bool isTableDotField = false;
			
			// Generate PageObject for header row
			// The header row is the first
			while (fieldList.Length > 0)
			{
				if (rowType == "group")
				{
					row += 1;
					Rows[row].RowType = (PageObject.eRowType)((int)Rows[row - 1].RowType + 1);
					leftPos = newRowLeft;
					theFont = new Font("Arial", 9, FontStyle.Bold);
				}
				
				if (rowType.ToString().ToLower().Contains("total"))
				{
					fieldPair = MBString.Str_Nxt_Stx(ref fieldList, "\t");
					leftPos = Int32.Parse(MBString.Str_Nxt_Stx(ref fieldList, "\t"));
					listTag = MBString.Str_Nxt_Stx(ref fieldList, "\t");
					
					if (listTag != lastListTag)
					{
						row += 1;
						lastListTag = listTag;
						
						if (rowType == "subtotal")
						{
							Rows[row].RowType = PageObject.eRowType.subtotal1;
						}
						else
						{
							Rows[row].RowType = PageObject.eRowType.total;
						}
					}
				}
				else
				{	
					fieldPair = MBString.Str_Nxt_Stx(ref fieldList, ",").Trim();
				}
				
				// Get the canned pageobject properties and change on a case by case basis further down
				PageObject.eElementType elementType = PageObject.eElementType.Text;
				height = ROW_HEIGHT;
				width = autoSizeTextbox1.GetTextWidth(Font, fieldPair);
				currAlign = PageObject.eAlignment.Left;
				fieldName = fieldPair;
				
				// Table-dot fields take size and type from the field properties: the width covers
				// both the measured title and field length × average character width, numbers
				// align right, image fields become 70 × 70 pictures and memo fields get unlimited
				// CharLength.
				if (canMan.IsTableDotField(fieldName))
				{
					// Convert the imported field.dot field to UF, P & B format to get the field properties later
					isTableDotField = true;
					MiddleMan.Dbs_Get_Prp_New(ref fieldPair, ref theFieldProps);
					
					if (rowType == "header")
					{
						fieldName = DBFunctions.GetUserDefOrLocalizedDataIfExists(theFieldProps.FldDsc, theFieldProps.UsrDsc, theFieldProps.CanDsc);
					}
					titleWidth = autoSizeTextbox1.GetTextWidth(Font, fieldName);
					
					if (rowType == "header")
					{
						titleCharLength = titleWidth;
					}
					
					fieldLength = (int)(theFieldProps.FldLen * averageCharWidth);
					
					// Don't let the title fall off the end of the field
					if (titleWidth > fieldLength)
					{
						width = Math.Max(width, titleWidth);
					}
					else
					{
						width = Math.Max(width, fieldLength);
					}
					
					// Do the other property setting, right vs left, summation, imaging, strings
					if (theFieldProps.FldTyp == "N")
					{
						currAlign = PageObject.eAlignment.Right;

						if (rowType == "detail" && theFieldProps.FldDec == 2)
						{
							totalFields = totalFields + fieldPair + "\t" + leftPos.ToString() + "\t" + row.ToString() + "\t";
						}
					}
					
					if (rowType == "detail")
					{
						if (fieldPair.EndsWith("imgfle"))
						{
							elementType = PageObject.eElementType.Picture;
                            height = 70;
							width = 70;
						}

						// If the text field is a memo field * length, set it to the biggest possible allowable number.
						if (theFieldProps.FldTyp == "M")
						{
							charLength = 32767;
						}
						else
						{
							charLength = 0;
						}
					}
				}
				else
				{
					// It's a calculated field									
 					isTableDotField = false;
					// Calculated fields are sized for 30 average characters and shown by name,
					// keeping the code in calcKey; a header title whose calc expression starts
					// with a table-dot field takes that field's description and width.
					width = (int)(30 * averageCharWidth);

					// display the CalcField Name, not the Code, but keep the code as the Text field for saving to a file.
					string calcFieldName = canMan.GetCalcDisplayText(this._calcFields, fieldName);
					if (calcFieldName.Length > 0)
					{
						calcKey = fieldName;
						fieldName = calcFieldName;
						if (rowType == "header")
						{
							// If the column header title is based on an underlying UF,P or B, then change its font and alignment
							string calc = string.Empty;
							foreach (CalcField cF in this._calcFields)
							{
                                if (cF.Code.ToLower() == calcKey.ToLower())
								{
									calc = cF.Expression;
                                    break;
								}
							}
							
							if (calc.Length > 0)
							{
								string calcCode = MBString.Str_Nxt_Stx(ref calc, " ");
								if (canMan.IsTableDotField(calcCode))
								{
									isTableDotField = true;
									MiddleMan.Dbs_Get_Prp_New(ref calcCode, ref theFieldProps);
                                    if (rowType == "header")
                                    {
                                        fieldName = DBFunctions.GetUserDefOrLocalizedDataIfExists(theFieldProps.FldDsc, theFieldProps.UsrDsc, theFieldProps.CanDsc);
                                    }
									titleWidth = autoSizeTextbox1.GetTextWidth(theFont, fieldName);
									fieldLength = (int)(theFieldProps.FldLen * averageCharWidth);

									if (titleWidth > fieldLength)
									{
										width = Math.Max(width, titleWidth);
									}
									else
									{
										width = Math.Max(width, fieldLength);
									}
									
									currAlign = PageObject.eAlignment.Left;
								}
							}
						}
					}
				}
				
				// Test whether there is enough room to squeeze in this next field.
				if (width + leftPos > detailWidth + BUTTON_WIDTH)
				{
					// A field passing the detail area's right edge starts a new row of the same
					// type at newRowLeft.
					row += 1;
					Rows[row].RowType = Rows[row - 1].RowType;
					leftPos = newRowLeft;				// The detail fields are indented from the header.
				}
				
				// Only write out the '.' fields of the header, the rest of it should use the localized label strings
                if ((rowType == "header" && isTableDotField == true) || rowType != "header")
				{

                    // Add the page object
                    if (rowType == "header")
                    {
						// Header titles use titleCharLength, the measured title width, as their
						// width, and are written only for table-dot fields; other rows use the
						// computed field width.
						Rows[row].PageObjects.Add(new PageObject(elementType, row, Rows[row].Top + 3, leftPos, 
							height, titleCharLength, theFont, currAlign, Color.Black, Color.White, fieldName, 
							charLength, "", false, false, false, "", DashStyle.Solid, 0, 0));
					}
                    else
                    {
						Rows[row].PageObjects.Add(new PageObject(elementType, row, Rows[row].Top + 3, leftPos, 
							height, width, theFont, currAlign, Color.Black, Color.White, fieldName,
							charLength, "", false, false, false, "", DashStyle.Solid, 0, 0));
                    }
                    int lastPO = Rows[row].PageObjects.Count - 1;

						
					Rows[row].PageObjects[lastPO].RowTop = Rows[row].PageObjects[lastPO].Top - Rows[row].Top;

					// Reset the display field back to the key name.
					if (calcKey.Length > 0 && rowType != "header")
					{
						// Non-header calc objects store the code in Text and the name in
						// DisplayText, the label form that the width and property code expects.
						Rows[row].PageObjects[lastPO].Text = calcKey;
                        Rows[row].PageObjects[lastPO].DisplayText = fieldName;
						calcKey = string.Empty;
					}
                }

                leftPos = leftPos + width + 10;
            }
        }
        
        /// <summary>
        /// Actions ending in "right" align right and anything else left; each selected object's
        /// change is one Edit entry in a shared group.
        /// </summary>
        internal void SetAlignment(string action)
        {
            PageObject.eAlignment newVal = PageObject.eAlignment.Left;
            
            if (action.ToLower().EndsWith("right"))
            {
            	newVal = PageObject.eAlignment.Right;
            }

            groupNumber++;
            foreach (PageObject selPook in selectedObjects)
            {
                for (int i = 0; i < Rows[selPook.Row].PageObjects.Count; i++)
                {
                    if (Rows[selPook.Row].PageObjects[i].Equals(selPook))
                    {
                        PageObject undoMod = new PageObject(Rows[selPook.Row].PageObjects[i]);                        
                        Rows[selPook.Row].PageObjects[i].Alignment = newVal;

                        undoStack.Push(new UndoObject(Canvas.eAction.Edit, undoMod,
                            new PageObject(Rows[selPook.Row].PageObjects[i]), groupNumber));
                    }
                }
            }

            Changes = true;
            Invalidate();
        }

        /// <summary>
        /// Gives every selected object the current page fore colour, as one undo group.
        /// </summary>
        internal void SetColorOnSelectedObjects()
        {
            groupNumber++;

            foreach (PageObject selPo in this.selectedObjects)
            {
                for (int i = 0; i < Rows[selPo.Row].PageObjects.Count; i++)
                {
                    if (Rows[selPo.Row].PageObjects[i].Equals(selPo))
                    {
                        PageObject undoMod = new PageObject(Rows[selPo.Row].PageObjects[i]);

                        Rows[selPo.Row].PageObjects[i].ForeColor = this.PageForeColor;

						undoStack.Push(new UndoObject(Canvas.eAction.Edit, undoMod,
							new PageObject(Rows[selPo.Row].PageObjects[i]), groupNumber));
					}
				}
			}

			Changes = true;
			Invalidate();
		}

		/// <summary>
		/// Applies the control's current font to each selected object in one undo group. When
		/// canMan says the width depends on the font, the height is remeasured, and the width is
		/// measured for literal text or estimated from CharLength for fields shown by label.
		/// </summary>
		internal void SetFontOnSelectedObjects()
		{
			groupNumber++;

			foreach (PageObject selPo in selectedObjects)
			{
				for (int i = 0; i < Rows[selPo.Row].PageObjects.Count; i++)
				{
					if (Rows[selPo.Row].PageObjects[i].Equals(selPo))
					{
						PageObject undoMod = new PageObject(Rows[selPo.Row].PageObjects[i]);
						Rows[selPo.Row].PageObjects[i].Font = this.Font;
						this.autoSizeTextbox1.Font = this.Font;


						if (canMan.IsWidthFontDependant(selPo))
						{
							RectangleF stringSize = this.autoSizeTextbox1.GetRectangle(Rows[selPo.Row].PageObjects[i].Text);
							Rows[selPo.Row].PageObjects[i].Height = (int)stringSize.Height;
							if (Rows[selPo.Row].PageObjects[i].Text == Rows[selPo.Row].PageObjects[i].DisplayText)
							{
								Rows[selPo.Row].PageObjects[i].Width = (int)stringSize.Width;
							}
							else
							{
								Rows[selPo.Row].PageObjects[i].Width = this.autoSizeTextbox1.GetEstimatedWidth(this.Font,
									Rows[selPo.Row].PageObjects[i].CharLength);
							}
						}

						this.undoStack.Push(new UndoObject(Canvas.eAction.Edit, undoMod, 
							new PageObject(Rows[selPo.Row].PageObjects[i]), groupNumber));
					}
				}
			}

			Changes = true;
			Invalidate();
		}

        /// <summary>
        /// Appends a no-print row after the last used one and lays out the given comma-separated
        /// fields in it.
        /// </summary>
        internal void AddNoPrintLineForMissingCriteriaFields(string addNoPrintFields)
        {
            autoSizeTextbox1.Font = this.Font;
            float averageCharWidth = this.autoSizeTextbox1.GetAverageCharacterLength();
            int newRowLeft = BUTTON_WIDTH + 33;
            int row = 1 + this.FindLastRow();
            this.Rows[row].RowType = PageObject.eRowType.noPrint;

            GenerateRowObjects(ref row, addNoPrintFields, newRowLeft, BUTTON_WIDTH + 50, "noprint", 
                ref addNoPrintFields, averageCharWidth);

            this.Changes = true;
            this.Invalidate();
        }

        /// <summary>
        /// Changes to the calculations could result in a text field being replaced by a different calcField.Code (key).
        /// Find any parent fields that use this calcField.Name and change their code to point to the new key.
        /// </summary>
        internal void UpdateCalcs()
        {
            foreach (ReportRow ro in Rows)
            {
                foreach (PageObject po in ro.PageObjects)
                {
                    if (po.Type == PageObject.eElementType.Text)
                    {
                        foreach (CalcField cF in this._calcFields)
                        {
                            if (po.DisplayText == cF.Name && po.DisplayText != po.Text)
                            {
                                po.Text = cF.Code;
                                po.Nototal = cF.Code.Contains("`");
                                this.Changes = true;
                                break;
                            }
                        }
                    }
                }
            }
        }

        #region Component Designer generated code
        /// <summary>
        /// Designer-created child controls: the in-place text box, the row-type and row-property
        /// lists, and the context menu whose item names ManagePopMenu looks up.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private AutoSizeTextbox autoSizeTextbox1;
        private System.Windows.Forms.ListBox lstRowType;
        private System.Windows.Forms.ListBox lstProps;
        private System.Windows.Forms.ContextMenuStrip popMenu;
        private System.Windows.Forms.ToolStripMenuItem popProps;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem2;
        private System.Windows.Forms.ToolStripMenuItem popCut;
        private System.Windows.Forms.ToolStripMenuItem popCopy;
        private System.Windows.Forms.ToolStripMenuItem popPaste;
        private System.Windows.Forms.ToolStripMenuItem popDelete;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem popAlignCenters;
        private System.Windows.Forms.ToolStripMenuItem popAlignLefts;
        private System.Windows.Forms.ToolStripMenuItem popAlignRights;
        private System.Windows.Forms.ToolStripMenuItem mnuAlignTops;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates the child controls and wires every handler. The lstProps item texts are matched
        /// by lstProps_SelectedIndexChanged and ChangeRowHeight, and the lstRowType item order is
        /// the index RowButtons converts to a row type. The control is double-buffered, which keeps
        /// the full repaint on every mouse move from flickering.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.lstRowType = new System.Windows.Forms.ListBox();
            this.lstProps = new System.Windows.Forms.ListBox();
            this.popMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.popProps = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripSeparator();
            this.popCut = new System.Windows.Forms.ToolStripMenuItem();
            this.popCopy = new System.Windows.Forms.ToolStripMenuItem();
            this.popPaste = new System.Windows.Forms.ToolStripMenuItem();
            this.popDelete = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            this.popAlignCenters = new System.Windows.Forms.ToolStripMenuItem();
            this.popAlignLefts = new System.Windows.Forms.ToolStripMenuItem();
            this.popAlignRights = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuAlignTops = new System.Windows.Forms.ToolStripMenuItem();
            this.autoSizeTextbox1 = new AutoSizeTextbox();
            this.popMenu.SuspendLayout();
            this.SuspendLayout();
            // 
            // lstRowType
            // 
            this.lstRowType.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lstRowType.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.lstRowType.FormattingEnabled = true;
            this.lstRowType.ItemHeight = 15;
            this.lstRowType.Items.AddRange(new object[] {
            "Heading",
            "Group1",
            "Group2",
            "Group3",
            "Detail",
            "Sutotal3",
            "Sutotal2",
            "Sutotal1",
            "Total",
            "No Print"});
            this.lstRowType.Location = new System.Drawing.Point(0, 36);
            this.lstRowType.Name = "lstRowType";
            this.lstRowType.Size = new System.Drawing.Size(65, 139);
            this.lstRowType.TabIndex = 1;
            this.lstRowType.SelectedIndexChanged += new System.EventHandler(this.lstRowType_SelectedIndexChanged);
            // 
            // lstProps
            // 
            this.lstProps.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lstProps.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.lstProps.FormattingEnabled = true;
            this.lstProps.ItemHeight = 15;
            this.lstProps.Items.AddRange(new object[] {
            "Font",
            "Color",
            "1/4 Height",
            "1/2 Height",
            "Full Height"});
            this.lstProps.Location = new System.Drawing.Point(0, 212);
            this.lstProps.Name = "lstProps";
            this.lstProps.Size = new System.Drawing.Size(80, 79);
            this.lstProps.TabIndex = 2;
            this.lstProps.SelectedIndexChanged += new System.EventHandler(this.lstProps_SelectedIndexChanged);
            // 
            // popMenu
            // 
            this.popMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.popProps,
            this.toolStripMenuItem2,
            this.popCut,
            this.popCopy,
            this.popPaste,
            this.popDelete,
            this.toolStripMenuItem1,
            this.popAlignCenters,
            this.popAlignLefts,
            this.popAlignRights,
            this.mnuAlignTops});
            this.popMenu.Name = "popMenu";
            this.popMenu.Size = new System.Drawing.Size(185, 214);
            // 
            // popProps
            // 
            this.popProps.Name = "popProps";
            this.popProps.Size = new System.Drawing.Size(184, 22);
            this.popProps.Text = "Properties";
            this.popProps.Click += new System.EventHandler(this.popProps_Click);
            // 
            // toolStripMenuItem2
            // 
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            this.toolStripMenuItem2.Size = new System.Drawing.Size(181, 6);
            // 
            // popCut
            // 
            this.popCut.Name = "popCut";
            this.popCut.Size = new System.Drawing.Size(184, 22);
            this.popCut.Text = "Cut";
            this.popCut.Click += new System.EventHandler(this.popCut_Click);
            // 
            // popCopy
            // 
            this.popCopy.Name = "popCopy";
            this.popCopy.Size = new System.Drawing.Size(184, 22);
            this.popCopy.Text = "Copy";
            this.popCopy.Click += new System.EventHandler(this.popCopy_Click);
            // 
            // popPaste
            // 
            this.popPaste.Name = "popPaste";
            this.popPaste.Size = new System.Drawing.Size(184, 22);
            this.popPaste.Text = "Paste";
            this.popPaste.Click += new System.EventHandler(this.popPaste_Click);
            // 
            // popDelete
            // 
            this.popDelete.Name = "popDelete";
            this.popDelete.Size = new System.Drawing.Size(184, 22);
            this.popDelete.Text = "Delete";
            this.popDelete.Click += new System.EventHandler(this.popDelete_Click);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(181, 6);
            // 
            // popAlignCenters
            // 
            this.popAlignCenters.Name = "popAlignCenters";
            this.popAlignCenters.Size = new System.Drawing.Size(184, 22);
            this.popAlignCenters.Text = "Align Centers";
            this.popAlignCenters.Click += new System.EventHandler(this.popAlignCenters_Click);
            // 
            // popAlignLefts
            // 
            this.popAlignLefts.Name = "popAlignLefts";
            this.popAlignLefts.Size = new System.Drawing.Size(184, 22);
            this.popAlignLefts.Text = "Align Left Positions";
            this.popAlignLefts.Click += new System.EventHandler(this.popAlignLefts_Click);
            // 
            // popAlignRights
            // 
            this.popAlignRights.Name = "popAlignRights";
            this.popAlignRights.Size = new System.Drawing.Size(184, 22);
            this.popAlignRights.Text = "Align Right Positions";
            this.popAlignRights.Click += new System.EventHandler(this.popAlignRights_Click);
            // 
            // mnuAlignTops
            // 
            this.mnuAlignTops.Name = "mnuAlignTops";
            this.mnuAlignTops.Size = new System.Drawing.Size(184, 22);
            this.mnuAlignTops.Text = "Align Top Positions";
            this.mnuAlignTops.Click += new System.EventHandler(this.mnuAlignTops_Click);
            // 
            // autoSizeTextbox1
            // 
            this.autoSizeTextbox1.Changes = false;
            this.autoSizeTextbox1.FieldText = null;
            this.autoSizeTextbox1.FieldType = null;
            this.autoSizeTextbox1.FieldWidth = 0;
            this.autoSizeTextbox1.Location = new System.Drawing.Point(150, 41);
            this.autoSizeTextbox1.Multiline = true;
            this.autoSizeTextbox1.Name = "autoSizeTextbox1";
            this.autoSizeTextbox1.Size = new System.Drawing.Size(116, 22);
            this.autoSizeTextbox1.TabIndex = 0;
            this.autoSizeTextbox1.UnderlineColor = System.Drawing.Color.Red;
            this.autoSizeTextbox1.Visible = false;
            this.autoSizeTextbox1.DoFieldInsert += new InsertFieldEventHandler(this.autoSizeTextbox1_DoFieldInsert);
            this.autoSizeTextbox1.TextChanged += new System.EventHandler(this.autoSizeTextbox1_TextChanged);
            // 
            // CanvasRW
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Gainsboro;
            this.Controls.Add(this.lstProps);
            this.Controls.Add(this.autoSizeTextbox1);
            this.Controls.Add(this.lstRowType);
            this.DoubleBuffered = true;
            this.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.ForeColor = System.Drawing.Color.Black;
            this.Name = "CanvasRW";
            this.Size = new System.Drawing.Size(706, 342);
            this.Load += new System.EventHandler(this.CanvasRW_Load);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.CanvasRW_Paint);
            this.DoubleClick += new System.EventHandler(this.CanvasRW_DoubleClick);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.CanvasRW_MouseDown);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.CanvasRW_MouseMove);
            this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.CanvasRW_MouseUp);
            this.popMenu.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
	}
}
