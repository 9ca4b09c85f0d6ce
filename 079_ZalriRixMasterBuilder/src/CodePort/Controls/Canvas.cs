/*
 * Provides a WinForms surface on which the user draws and edits page objects (boxes, lines, detail
 * areas, text and pictures) on a fixed-size page. The mouse handlers act as a small state machine.
 * MouseDown snaps the press point, hit-tests objects and picks a draw mode; MouseMove tracks the
 * snapped pointer and cursor; MouseUp saves, moves, resizes or captures; Paint redraws everything
 * from the shared fields downXY, nowXY, drawMode and selectedObjects. Each edit pushes UndoObject
 * entries onto undoStack, tagged with a group number so that Undo reverts a whole batch at once.
 * Text is typed into an overlaid auto-sizing textbox, and AssignText turns its contents into a
 * text object. The selection and object lists are first created in Canvas_Load, so input handling
 * relies on Load having run.
 */
using NorveTor.SQL;
using ZalriRix.DataAccess;
using ZalriRix.FileUtilities;
using ZalriRix.MasterBuilder.Forms.ReviewAndReporting;
using ZalriRix.MasterBuilder.Front;
using ZalriRix.MasterBuilder.Reporting;
using ZalriRix.ReportManager;
using ZalriRix.StringUtilities;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace ZalriRix.MasterBuilder.CodePort.Controls
{
    /// <summary>
    /// Owns the list of page objects for every page but draws and hit-tests only those whose
    /// PageNumber equals the current PageNumber.
    /// </summary>
    public class Canvas : UserControl
    {

        #region Event Handlers

        /// <summary>
        /// Re-raises the control's own wheel events to subscribers. Nothing is raised when there
        /// are none.
        /// </summary>
        public event MouseWheeledEventHandler MouseWheeled;

        #endregion

        #region Enums

        /// <summary>
        /// The axis a line is held to while it is being dragged. SetLineLock picks it once per
        /// drag, and ResetDrawingFlags clears it on mouse up.
        /// </summary>
        public enum eLineLock
        {
            None,
            Horz,
            Vert
        }

        /// <summary>
        /// Identifies which grab handle of the selected object is under the pointer. The eight
        /// handles run clockwise from TopLeft, and None means the pointer is not on any handle.
        /// </summary>
        public enum eResize
        {
            TopLeft,
            Top,
            TopRight,
            Right,
            BottomRight,
            Bottom,
            BottomLeft,
            Left,
            None,
            Splitter
        }

        /// <summary>
        /// Tool modes for the canvas. Move and Resize are entered only for the length of a drag;
        /// ResetDrawingFlags then puts back the tool saved in origDrawMode.
        /// </summary>
        public enum eDrawMode
        {
            Box,
            Detail,
            Line,
            Text,
            Picture,
            Move,
            Resize,
            Delete,
            Select
        }

        /// <summary>
        /// Kinds of change recorded in UndoObject entries. Undo acts on Add, Delete and Edit.
        /// </summary>
        public enum eAction
        {
            Add,
            Delete,
            Edit,
            DeleteRow,
            InsertRow,
            MoveRow,
            EditRow
        }

        #endregion

        #region Private variables

        /// <summary>
        /// Does all the drawing. It also holds the grab offsets (OffsetX/OffsetY) that Paint and
        /// TrackTheObject read while objects are being moved.
        /// </summary>
        private Artist artist = new Artist();
        /// <summary>
        /// Spacing in pixels of the drawn grid lines only. Pointer snapping uses _snapPosition
        /// instead.
        /// </summary>
        private const int GRID_SIZE = 24;
        /// <summary>
        /// Helper for handle hit-tests, resize target rectangles, calc-field checks and arrow-key
        /// nudging of the selection.
        /// </summary>
        private CanvasManager canMan = new CanvasManager();
        private eLineLock lineLock = eLineLock.None;
        private System.Drawing.Pen pen = new Pen(Color.Black);
        /// <summary>
        /// True while the pointer is outside the control. It suppresses the crosshair and object
        /// tracking lines drawn during Paint.
        /// </summary>
        private bool killTracks = true;
        /// <summary>
        /// The current pointer position, always snapped, updated on every move and on mouse up.
        /// </summary>
        private Point nowXY;
        /// <summary>
        /// The fixed corner of a resize: the corner opposite the handle being dragged.
        /// </summary>
        private Point anchorXY;
        /// <summary>
        /// The moving corner of a resize, which follows the pointer through
        /// AdjustMouseLocationPoint.
        /// </summary>
        private Point resizeXY;
        /// <summary>
        /// The snapped press point. An X of -1 means there is no active press, so MouseUp ignores
        /// the release; right clicks and ResetDrawingFlags set it that way.
        /// </summary>
        private Point downXY = new Point(-1, -1);
        /// <summary>
        /// Set while hovering with no button down, then read on the next MouseDown to decide
        /// whether to enter Resize mode.
        /// </summary>
        private eResize resizeMode = eResize.None;
        /// <summary>
        /// Handle rectangles around the primary selection. They are rebuilt whenever that object is
        /// selected, moved or resized.
        /// </summary>
        private List<Rectangle> resizeTargets = new List<Rectangle>();
        /// <summary>
        /// True from MouseDown until MouseUp in the rubber-band modes (box, detail, line, picture,
        /// select). While true, Paint draws the shape in progress.
        /// </summary>
        private bool drawing;
        /// <summary>
        /// Non-generic stack of UndoObject entries. PropsAll also receives it by ref so it can push
        /// its own entries.
        /// </summary>
        private Stack undoStack = new Stack();
        private DashStyle dashStyle = DashStyle.Solid;
        /// <summary>
        /// The tool the user chose. It is restored after transient Move/Resize drags.
        /// </summary>
        private eDrawMode origDrawMode = eDrawMode.Text;
        private eDrawMode drawMode = eDrawMode.Text;
        /// <summary>
        /// Cursor shown when the pointer is over neither an object nor a handle. It is chosen by
        /// the DrawMode setter.
        /// </summary>
        private Cursor defaultCursor = Cursors.Cross;
        /// <summary>
        /// Set when a key event carries Control and refreshed on key up. When true, a click toggles
        /// an object in and out of the selection instead of replacing it.
        /// </summary>
        private bool isControlKeyDown;
        private int pageNumber = 1;
        /// <summary>
        /// Incremented once per batch of edits. Every undo entry of that batch carries the same
        /// number, so Undo pops them together.
        /// </summary>
        private int groupNumber = 0;
        private Page formPage = new Page();
        /// <summary>
        /// Index in PageObjects of the object hit by the last press, or -1. The align menu items
        /// use it as the reference object.
        /// </summary>
        private int activeObject = -1;
        /// <summary>
        /// Snap step in pixels, derived from FormPage.SnapPosition. Zero turns snapping off.
        /// </summary>
        private int _snapPosition;
        /// <summary>
        /// Field-insert dialog, created on first use and then reused with a refreshed calc-field
        /// list.
        /// </summary>
        private ImportField importer;
        /// <summary>
        /// True while a double-clicked text object is being edited. AssignText then records a
        /// Delete of the original next to the Add of the replacement.
        /// </summary>
        private bool isExistingText;
        /// <summary>
        /// Set when a left press may turn into a rubber-band selection or a plain click. It is
        /// dropped once the drag exceeds 5 px on both axes.
        /// </summary>
        private bool isPotentialGroupSelect;

        #endregion

        #region Properties

        /// <summary>
        /// selectedObjects and PageObjects are not created here; Canvas_Load creates them.
        /// </summary>
        public Canvas()
        {
            InitializeComponent();
            ReportRow[] ary = new ReportRow[100];
            CalcFields = new List<CalcField>();
        }



        /// <summary>
        /// Current selection. Index 0 is the primary object used for resize, text edit and
        /// properties, and SetSelectedObject may set it to null.
        /// </summary>
        private List<PageObject> selectedObjects { get; set; }
      
        /// <summary>
        /// Null until the first copy or cut. ManagePopMenu enables Paste from that.
        /// </summary>
        private List<PageObject> copiedObjects { get; set; }

        /// <summary>
        /// Objects of all pages in drawing order. Undo re-adds restored objects at the end.
        /// </summary>
        public List<PageObject> PageObjects { get; set; }

        public List<CalcField> CalcFields { get; set; }

        /// <summary>
        /// Scroll offsets supplied from outside. They place the crosshair ticks and imported images
        /// relative to the visible area.
        /// </summary>
        public int VScrollValue { get; set; }
        public int HScrollValue { get; set; }
        public Color PageForeColor { get; set; }
        public Color PageBackColor { get; set; }
        public int LineWidth { get; set; }
        public int RuleSpace { get; set; }

        /// <summary>
        /// Dirty flag set after edits. This class sets it but never clears it.
        /// </summary>
        public bool Changes { get; set; }

        /// <summary>
        /// Assigning a page also resizes the control to the page and recomputes the snap step.
        /// SetSnapPosition therefore needs SnapPosition to contain "/".
        /// </summary>
        public Page FormPage
        {
            get { return formPage; }
            set
            {
                formPage = value;
                SetPageSize();
                SetSnapPosition();
            }
        }
        /// <summary>
        /// The getter already returns the new value when origDrawMode is assigned, so both fields
        /// end up equal. The drawing tools clear the selection, while Resize and Delete keep the
        /// current cursor.
        /// </summary>
        public Canvas.eDrawMode DrawMode
        {
            get
            {
                return drawMode;
            }
            set
            {
                drawMode = value;
                origDrawMode = DrawMode;
                switch (value)
                {
                    case eDrawMode.Box:
                    case eDrawMode.Detail:
                    case eDrawMode.Line:
                    case eDrawMode.Text:
                    case eDrawMode.Picture:
                        DeSelectAll();
                        defaultCursor = Cursors.Cross;
                        break;
                    case eDrawMode.Select:
                        defaultCursor = Cursors.Arrow;
                        break;
                    case eDrawMode.Move:
                        defaultCursor = Cursors.SizeAll;
                        break;
                    default:
                        break;
                }
            }
        }
        /// <summary>
        /// Switching pages clears the selection so no objects from another page stay selected.
        /// </summary>
        public int PageNumber
        {
            get { return pageNumber; }
            set
            {
                pageNumber = value;
                DeSelectAll();
                selectedObjects = new List<PageObject>();
            }
        }

        /// <summary>
        /// Page width truncated to whole pixels. TrackTheMouse uses it to clamp the crosshair.
        /// </summary>
        public int WorkingWidth
        {
            get
            {
                return (int)FormPage.Width;
            }
        }
        public int WorkingHeight
        {
            get
            {
                return (int)FormPage.Height;
            }
        }
        /// <summary>
        /// Write-only. The string is converted by POConvert into the dash style used for new boxes,
        /// lines and details.
        /// </summary>
        public string LineDrawStyle
        {
            set
            {
                dashStyle = POConvert.ToDashStyle(value);
            }
        }

        #endregion        

        #region Event Handlers

        /// <summary>
        /// Turns tracking lines back on once the pointer is over the canvas.
        /// </summary>
        private void Canvas_MouseEnter(object sender, EventArgs e)
        {
            killTracks = false;
        }

        /// <summary>
        /// Hides the tracking lines and repaints so the last crosshair is erased.
        /// </summary>
        private void Canvas_MouseLeave(object sender, EventArgs e)
        {
            killTracks = true;
            Invalidate();
        }

        /// <summary>
        /// Commits any open text, then resolves what the press means: a Ctrl toggle, a single
        /// selection, a possible group select, a handle grab or a move. Finally it starts the
        /// matching drag.
        /// </summary>
        private void Canvas_MouseDown(object sender, MouseEventArgs e)
        {
            bool isText = false;
            // Remembers the chosen tool so that a Move or Resize entered below can be undone by
            // ResetDrawingFlags.
            origDrawMode = drawMode;
            // Commits text still open in the textbox before this press changes the selection or
            // the position.
            AssignText();
            downXY = new Point(e.X, e.Y);
            SnapToGrid(ref downXY);
            // Returns -1 in Box and Line modes, so drawing can start on top of existing objects.
            activeObject = FindSelectedObject(downXY);

            if (activeObject > -1)
            {
                if (PageObjects[activeObject].Type == PageObject.eElementType.Text)
                {
                    isText = true;
                }
                if (isControlKeyDown)
                {
                    if (PageObjects[activeObject].IsSelected)
                    {
                        PageObjects[activeObject].IsSelected = false;
                        RemoveSelectedObjectFromGroup(PageObjects[activeObject]);
                    }
                    else
                    {
                        AddSelectedObjectToGroup(activeObject);
                    }
                }
                else if (!canMan.IsMouseOnGroupObject(selectedObjects, downXY))
                {
                    // && binds tighter than ||. A left press always selects the object hit, while
                    // a right press does so only when at most one object is selected, so
                    // right-clicking inside a group keeps the group for the menu.
                    if ((e.Button == MouseButtons.Left ||
                        e.Button == MouseButtons.Right && selectedObjects.Count <= 1))
                    {
                        SelectSingleObject(activeObject);
                    }
                    // An empty selection here means SetSelectedObject refused the object (a box
                    // clicked in Text mode). The press may then become a new text click or a
                    // rubber-band selection.
                    if (e.Button == MouseButtons.Left && selectedObjects.Count == 0)
                    {
                        isPotentialGroupSelect = true;
                    }
                }
            }
            else
            {
                // A press on empty space, not on a handle, clears the selection. In Select mode it
                // may begin a rubber-band selection.
                if (resizeMode == eResize.None)
                {
                    DeSelectAll();
                    selectedObjects = new List<PageObject>();
                    if (drawMode == eDrawMode.Select)
                    {
                        isPotentialGroupSelect = true;
                    }
                }
            }

            // A right press only opens the menu. Setting X to -1 makes the matching MouseUp return
            // early, so no shape is created.
            if (e.Button == MouseButtons.Right)
            {
                ManagePopMenu(e.X, e.Y);
                // setting the downXY null window doesn't draw a new window on next click
                downXY.X = -1;
            }
            else
            {
                // resizeMode comes from the last hover in MouseMove, so a press on a handle of the
                // selection switches to Resize.
                if (resizeMode != eResize.None)
                {
                    if (IsObjectToWorkWith())
                    {
                        drawMode = eDrawMode.Resize;
                    }
                }
                // MouseMove shows SizeAll only when the pointer is inside some object. In Select
                // or Text mode with a selection, that press starts a move.
                if (Cursor == Cursors.SizeAll)
                {
                    if (drawMode == eDrawMode.Select || drawMode == eDrawMode.Text)
                    {
                        if (selectedObjects.Count > 0)
                        {
                            drawMode = eDrawMode.Move;
                        }
                    }
                }
                switch (drawMode)
                {
                    case eDrawMode.Box:
                    case eDrawMode.Detail:
                    case eDrawMode.Line:
                    case eDrawMode.Picture:
                    case eDrawMode.Select:
                        drawing = true;
                        break;
                    // In Text mode a press on anything other than a text object opens the textbox
                    // at the press point. Existing text is edited by double-clicking instead.
                    case eDrawMode.Text:
                        if (!isText)
                        {
                            LocateTextBox(false);
                        }
                        break;
                    // Stores the grab offset inside the primary object so the preview follows the
                    // pointer without jumping.
                    case eDrawMode.Move:
                        SetObjectOffsets();
                        break;
                    // Fixes the opposite corner as the anchor before the drag moves the other
                    // corner.
                    case eDrawMode.Resize:
                        SetResizeAnchorPoints();
                        break;
                }
            }
        }

        /// <summary>
        /// With no button down it updates the hover cursor and handle. With the left button down it
        /// applies line locking or resize tracking, then repaints for the live preview.
        /// </summary>
        private void Canvas_MouseMove(object sender, MouseEventArgs e)
        {
            nowXY = new Point(e.X, e.Y);
            SnapToGrid(ref nowXY);

            // Text objects never show resize handles, so hovering over one always yields
            // eResize.None.
            if (e.Button == 0)
            {
                if (IsObjectToWorkWith())
                {
                    if (selectedObjects[0].Type == PageObject.eElementType.Text)
                    {
                        resizeMode = eResize.None;
                    }
                    else
                    {
                        resizeMode = canMan.TestResizeTargets(nowXY, resizeTargets);
                    }
                }
                // The cursor becomes SizeAll inside any object on the page, a handle cursor on a
                // handle, and the tool's default cursor elsewhere.
                if (resizeMode == eResize.None)
                {
                    if (IsMouseInsideObject(nowXY))
                    {
                        Cursor = Cursors.SizeAll;
                    }
                    else
                    {
                        Cursor = defaultCursor;
                    }
                }
                else
                {
                    Cursor = canMan.GetResizeCursor(resizeMode);
                }
            }
            else if (e.Button == MouseButtons.Left)
            {
                // A drag that leaves the press point by more than 5 px on both axes is no longer a
                // click. For example, a press at (100,100) and a move to (108,103) keeps the flag,
                // because Y moved only 3.
                if (isPotentialGroupSelect &&
                    Math.Abs(downXY.X - nowXY.X) > 5 &&
                    Math.Abs(downXY.Y - nowXY.Y) > 5)
                {
                    isPotentialGroupSelect = false;
                }
                // Line drags lock to one axis after the first real movement, and resize drags move
                // the grabbed corner or edge.
                switch (drawMode)
                {
                    case eDrawMode.Line:
                        SetLineLock();
                        AdjustMouseToLineLock();
                        break;
                    case eDrawMode.Resize:

                        AdjustMouseLocationPoint();
                        break;
                }
            }
            // Repaints on every move so that the rubber band, previews and crosshair follow the
            // pointer.
            Invalidate();
        }

        /// <summary>
        /// Finishes a left drag by capturing a selection or saving a shape, move or resize. The
        /// drawing flags are always reset afterwards.
        /// </summary>
        private void Canvas_MouseUp(object sender, MouseEventArgs e)
        {
            // No active press: either a right click or a release whose press was already handled.
            if (downXY.X == -1) { return; }
            // This test runs before nowXY is refreshed, so it uses the last move position. A
            // potential group select that stayed within 5 px on both axes is treated as a click
            // that opens the textbox.
            if (isPotentialGroupSelect &&
                Math.Abs(downXY.X - nowXY.X) < 5 &&
                Math.Abs(downXY.Y - nowXY.Y) < 5)
            {
                LocateTextBox(false);
            }
            nowXY = new Point(e.X, e.Y);
            SnapToGrid(ref nowXY);
            // Select mode turns the rubber band into a selection. Other modes apply the line lock
            // and resize adjustments to the final point before saving.
            if (e.Button == MouseButtons.Left)
            {
                if (drawMode == eDrawMode.Select)
                {
                    CaptureSelectedObjects();
                }
                else
                {
                    AdjustMouseToLineLock();
                    AdjustMouseLocationPoint();
                    // Shapes released past the right or bottom page edge are discarded.
                    if (IsMouseOnPage()) { SaveObject(); }
                }
            }
            // Runs for every button so drawing, the line lock and the transient mode never leak
            // into the next press.
            ResetDrawingFlags();
            Invalidate();
        }

        /// <summary>
        /// Plain text under the primary selection is taken off the page and reopened in the
        /// textbox. When AssignText commits, it pushes an Add and a Delete with one group number,
        /// so a single Undo reverses the edit.
        /// </summary>
        private void Canvas_DoubleClick(object sender, EventArgs e)
        {
            if (IsMouseOnExistingText())
            {
                isExistingText = true;
                PageObjects.Remove(selectedObjects[0]);
                Invalidate();
                LocateTextBox(true); // this now is editing and not adding
            }
        }

        private void Canvas_MouseWheel(object sender, MouseEventArgs e)
        {
            if (MouseWheeled != null)
            {
                MouseWheeled(sender, e);
            }
        }

        /// <summary>
        /// Returns true when the key was handled here. Ctrl is noted before the textbox check, and
        /// while the textbox is visible every key is left to it by returning false.
        /// </summary>
        internal bool ProcessKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Control)
            {
                isControlKeyDown = true;
            }

            if (autoSizeTextbox1.Visible)
            {
                return false;
            }

            bool cntrlKey = false;
            if (e.Control)
            {
                switch (e.KeyCode)
                {
                    // Ctrl+W and Ctrl+Y are caught but do nothing, and they return false.
                    case Keys.W:
                        break;
                    case Keys.Y:
                        break;
                    case Keys.Z:    // undo
                        Undo();
                        cntrlKey = true;
                        break;
                    case Keys.X:    // cut
                        CutObjects();
                        cntrlKey = true;
                        break;
                    case Keys.C:    // copy
                        CopyObjects();
                        cntrlKey = true;
                        break;
                    case Keys.V:    // paste
                        PasteObjects();
                        cntrlKey = true;
                        break;
                }
            }
            else
            {
                switch (e.KeyCode)
                {

                    case Keys.Delete:
                        DeleteSelectedObjects();
                        cntrlKey = true;
                        break;
                    // Arrow keys nudge every selected object through canMan. Those nudges do not
                    // push undo entries.
                    case Keys.Right:
                        canMan.MoveSelectedObjectsRight(selectedObjects);
                        cntrlKey = true;
                        break;
                    case Keys.Left:
                        canMan.MoveSelectedObjectsLeft(selectedObjects);
                        cntrlKey = true;
                        break;
                    case Keys.Up:
                        canMan.MoveSelectedObjectsUp(selectedObjects);
                        cntrlKey = true;
                        break;
                    case Keys.Down:
                        canMan.MoveSelectedObjectsDown(selectedObjects);
                        cntrlKey = true;
                        break;

                }

            }
            Invalidate();
            // Only handled keys mark the canvas as changed, though the control is repainted on
            // every call.
            if (cntrlKey)
            {
                Changes = true;
            }
            return cntrlKey;
        }
        /// <summary>
        /// Clears the Ctrl flag once Control is released.
        /// </summary>
        private void Canvas_KeyUp(object sender, KeyEventArgs e)
        {
            isControlKeyDown = e.Control;
        }
        /// <summary>
        /// Creates the object and selection lists, default colours, a blank page and page 1, then
        /// reads the user's grid setting from MscTbl. Only a stored value equal to "true" in any
        /// letter case turns the grid on.
        /// </summary>
        private void Canvas_Load(object sender, EventArgs e)
        {
            using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
            {
                selectedObjects = new List<PageObject>();
                PageObjects = new List<PageObject>();
                PageForeColor = Color.Black;
                PageBackColor = Color.White;

                // Goes through the FormPage setter, so the control is resized and the snap step
                // computed from the new page's SnapPosition.
                FormPage = new Page();
                // Assigned to the field rather than the property, so the setter's deselect and
                // cursor change are skipped.
                drawMode = eDrawMode.Text;  // Default to text for now
                PageNumber = 1;
                // The lookup key combines the "FORMGRID" prefix and the current user, padded to
                // 150 by MBString.Str_Pad_Wrd.
                string groupKey = MBString.Str_Pad_Wrd("FORMGRID" + GlobalConstants.CurUsr, 150, false);
                string gridTest = MiddleMan.GetField(connection, "MscTbl", "DtaLin", groupKey, "dtanme").ToLower();
                if (gridTest == "true")
                {
                    FormPage.IsGridOn = true;
                }
                else
                {
                    FormPage.IsGridOn = false;
                }
            }


        }

        /// <summary>
        /// Drawing order gives the layering: grid, capture rectangle, the page's objects, the shape
        /// in progress, dashed move/resize feedback, and the crosshair on top.
        /// </summary>
        private void Canvas_Paint(object sender, PaintEventArgs e)
        {
            // Skips painting in the designer, where no page or objects exist.
            if (this.DesignMode) { return; }
            // This line must be first to prevent magenta background bleed
            e.Graphics.Clip = new Region(new Rectangle(0, 0, (int)FormPage.Width + 1, (int)FormPage.Height + 1));

            // This draws the grid first
            if (formPage.IsGridOn) { DrawGrid(e.Graphics); }

            // This draws the grouping rectangle
            if (drawing && drawMode == eDrawMode.Select)
            {
                // The rubber band spans the press point and the current point, normalized so the
                // rectangle has a non-negative size.
                Point p1 = Point.Empty;
                Point p2 = Point.Empty;
                NormalizeStartAndEndPoints(ref p1, ref p2);
                artist.DrawCaptureArea(p1, p2, e.Graphics);

            }
            // This draws the page elements
            artist.DrawThePageObjects(PageObjects, e.Graphics, PageNumber);

            // This draws the object while you are creating it
            if (drawing && drawMode != eDrawMode.Select)
            {
                // The in-progress shape uses the same colours, dash style and width that
                // SaveObject will give the stored object.
                artist.ForeColor = PageForeColor;
                artist.BackColor = PageBackColor;
                artist.PenDashStyle = dashStyle;
                artist.PenLineWidth = LineWidth;

                Point p1 = Point.Empty;
                Point p2 = Point.Empty;
                NormalizeStartAndEndPoints(ref p1, ref p2);
                artist.DrawCurrentObject(p1, p2, e.Graphics, GetObjectType());
            }
            // This draws the currently selected object as a dashed line
            if (IsObjectToWorkWith())
            {
                using (Pen pen = new Pen(Color.Black))
                {
                    pen.DashStyle = DashStyle.Dash;
                    // For a group move, each object's offset is recalculated from its own position
                    // so the whole group previews shifted by the same pointer delta. A single move
                    // also draws the salmon tracking lines.
                    if (drawMode == eDrawMode.Move)
                    {
                        if (selectedObjects.Count > 1)
                        {
                            foreach (PageObject po in selectedObjects)
                            {
                                artist.OffsetX = downXY.X - po.Left;
                                artist.OffsetY = downXY.Y - po.Top;
                                artist.DrawCurrentObject(pen, po, nowXY, e.Graphics);
                            }
                        }
                        else
                        {
                            artist.DrawCurrentObject(pen, selectedObjects[0], nowXY, e.Graphics);
                            TrackTheObject(e.Graphics);
                        }
                    }
                    else if (drawMode == eDrawMode.Resize)
                    {
                        // The resize preview is the rectangle between the anchor and the moving
                        // corner, whichever way the drag crosses.
                        Point p1 = Point.Empty;
                        Point p2 = Point.Empty;
                        NormalizeResizeStartAndEndPoints(ref p1, ref p2);
                        artist.DrawCurrentObject(pen, p1, p2, e.Graphics, GetObjectType());
                    }
                }
            }
            // Drawn last so the crosshair ticks sit above all objects.
            TrackTheMouse(e.Graphics);
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Draws dashed lines every GRID_SIZE pixels across the visible clip, starting at 24 so
        /// nothing is drawn on the top or left edge. A clip 100 px wide gets vertical lines at 24,
        /// 48, 72 and 96.
        /// </summary>
        private void DrawGrid(Graphics g)
        {
            using (Pen pen = new Pen(Color.Gainsboro))
            {
                pen.DashPattern = new float[] { 4, 3 };
                for (int y = GRID_SIZE; y < g.VisibleClipBounds.Height; y += GRID_SIZE)
                {
                    g.DrawLine(pen, 0, y, g.VisibleClipBounds.Width, y);
                }
                for (int x = GRID_SIZE; x < g.VisibleClipBounds.Width; x += GRID_SIZE)
                {
                    g.DrawLine(pen, x, 0, x, g.VisibleClipBounds.Height);
                }
            }
        }

        /// <summary>
        /// The control takes the page's size, truncated to whole pixels.
        /// </summary>
        private void SetPageSize()
        {
            Width = (int)formPage.Width;
            Height = (int)formPage.Height;
        }

        /// <summary>
        /// Only the digits before "/" are read. The step is 96 × n / 16 in integer maths, so "4/16"
        /// gives 24 px and "3/16" gives 18 px. A string without "/" makes IndexOf return -1 and
        /// Substring throw.
        /// </summary>
        private void SetSnapPosition()
        {
            int ppi = int.Parse(formPage.SnapPosition.Substring(0, formPage.SnapPosition.IndexOf("/")));
            _snapPosition = 96 * ppi / 16;
        }

        /// <summary>
        /// Integer division rounds down to the step for positive coordinates. With a 12 px step,
        /// (37, 50) becomes (36, 48).
        /// </summary>
        private void SnapToGrid(ref Point mousePos)
        {
            if (_snapPosition == 0) { return; }
            mousePos.X = (mousePos.X / _snapPosition) * _snapPosition;
            mousePos.Y = (mousePos.Y / _snapPosition) * _snapPosition;
        }

        /// <summary>
        /// The primary slot may hold null after SetSelectedObject clears it, so both the count and
        /// the null check are required.
        /// </summary>
        private bool IsObjectToWorkWith()
        {
            return selectedObjects.Count > 0 && selectedObjects[0] != null;
        }

        /// <summary>
        /// Replaces the selection with the objects on the current page that the normalized rubber
        /// band captures, marking each one IsSelected.
        /// </summary>
        private void CaptureSelectedObjects()
        {
            Point p1 = Point.Empty;
            Point p2 = Point.Empty;
            NormalizeStartAndEndPoints(ref p1, ref p2);
            Rectangle captureArea = new Rectangle(p1.X, p1.Y, p2.X - p1.X, p2.Y - p1.Y);
            selectedObjects = new List<PageObject>();
            foreach (PageObject po in PageObjects)
            {
                if (po.PageNumber == PageNumber && IsObjectCaptured(captureArea, po))
                {
                    po.IsSelected = true;
                    selectedObjects.Add(po);
                }
            }
        }

        /// <summary>
        /// Lines and boxes must lie wholly inside the band, with both corners contained. Any other
        /// object is captured once any one of its four corners is inside. Rectangle.Contains
        /// excludes the right and bottom edges.
        /// </summary>
        private bool IsObjectCaptured(Rectangle captureArea, PageObject po)
        {
            Rectangle objectRectangle = po.Rectangle;
            if (!captureArea.IntersectsWith(objectRectangle))
            {
                return false;
            }
            if (po.Type == PageObject.eElementType.Line || po.Type == PageObject.eElementType.Box)
            {
                Point p1 = new Point(objectRectangle.Location.X,
                                    objectRectangle.Location.Y);
                Point p2 = new Point(objectRectangle.Location.X +
                                    objectRectangle.Width,
                                    objectRectangle.Location.Y +
                                    objectRectangle.Height);

                return captureArea.Contains(p1) && captureArea.Contains(p2);
            }
            else
            {
                Point p1 = new Point(objectRectangle.Location.X,
                                     objectRectangle.Location.Y);
                if (captureArea.Contains(p1)) { return true; }

                p1 = new Point(objectRectangle.Location.X +
                               objectRectangle.Width,
                               objectRectangle.Location.Y);
                if (captureArea.Contains(p1)) { return true; }

                p1 = new Point(objectRectangle.Location.X +
                               objectRectangle.Width,
                               objectRectangle.Location.Y +
                               objectRectangle.Height);
                if (captureArea.Contains(p1)) { return true; }

                p1 = new Point(objectRectangle.Location.X,
                               objectRectangle.Location.Y +
                               objectRectangle.Height);
                return captureArea.Contains(p1);
            }
        }

        /// <summary>
        /// True only for a primary selection that is text, whose Text matches its DisplayText and
        /// which is not a calc field. Other text objects are not opened for in-place editing.
        /// </summary>
        private bool IsMouseOnExistingText()
        {
            return (IsObjectToWorkWith() &&
                    selectedObjects[0].Type == PageObject.eElementType.Text &&
                    selectedObjects[0].Text == selectedObjects[0].DisplayText &&
                    !canMan.IsCalcField(selectedObjects[0].Text));
        }

        /// <summary>
        /// Checks only the right and bottom edges. A point exactly on the width or height still
        /// counts as on the page.
        /// </summary>
        private bool IsMouseOnPage()
        {
            if (nowXY.X > FormPage.Width || nowXY.Y > FormPage.Height)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Offsets are measured from the press point to the primary object's top-left corner.
        /// </summary>
        private void SetObjectOffsets()
        {
            if (IsObjectToWorkWith())
            {
                artist.OffsetX = downXY.X - selectedObjects[0].Left;
                artist.OffsetY = downXY.Y - selectedObjects[0].Top;
            }
        }

        /// <summary>
        /// Clears the per-drag state and returns from a transient Move/Resize to the saved tool.
        /// </summary>
        private void ResetDrawingFlags()
        {
            isPotentialGroupSelect = false;
            drawing = false;
            downXY.X = -1;
            lineLock = eLineLock.None;
            drawMode = origDrawMode;
        }

        /// <summary>
        /// The lock is chosen at the first movement of 2 px or more and then kept. Horizontal wins
        /// when checked first: from (50,50) to (53,51) the lock is Horz.
        /// </summary>
        private void SetLineLock()
        {
            if (lineLock != eLineLock.None) { return; }
            if (Math.Abs(nowXY.X - downXY.X) >= 2)
            {
                lineLock = eLineLock.Horz;
            }
            else if (Math.Abs(nowXY.Y - downXY.Y) >= 2)
            {
                lineLock = eLineLock.Vert;
            }
        }

        /// <summary>
        /// Pins the locked axis to the press point so a locked line stays exactly horizontal or
        /// vertical.
        /// </summary>
        private void AdjustMouseToLineLock()
        {
            if (lineLock == eLineLock.Horz) { nowXY.Y = downXY.Y; }
            else if (lineLock == eLineLock.Vert) { nowXY.X = downXY.X; }

        }

        /// <summary>
        /// True while the text editor is open. Other code uses it to know that keys belong to the
        /// textbox.
        /// </summary>
        internal bool IsTextboxActive()
        {
            if (autoSizeTextbox1.Visible) return true;
            return false;
        }

        /// <summary>
        /// Sets anchorXY to the corner opposite the grabbed handle and resizeXY to the grabbed
        /// corner. For an object at Left 10, Top 20, 100×50, TopLeft gives anchor (110,70) and
        /// resize point (10,20). Edge handles share a corner group so that only one axis changes
        /// later.
        /// </summary>
        private void SetResizeAnchorPoints()
        {
            switch (resizeMode)
            {
                case eResize.TopLeft:
                case eResize.Top:
                case eResize.Left:
                    {
                        anchorXY = new Point(
                                        selectedObjects[0].Left + selectedObjects[0].Width,
                                        selectedObjects[0].Top + selectedObjects[0].Height
                                       );
                        resizeXY = new Point(
                                        selectedObjects[0].Left,
                                        selectedObjects[0].Top
                                       );
                        break;
                    }
                case eResize.BottomLeft:
                    {
                        anchorXY = new Point(
                                        selectedObjects[0].Left + selectedObjects[0].Width,
                                        selectedObjects[0].Top
                                       );
                        resizeXY = new Point(
                                        selectedObjects[0].Left,
                                        selectedObjects[0].Top + selectedObjects[0].Height
                                       );
                        break;
                    }
                case eResize.TopRight:
                    {
                        anchorXY = new Point(
                                        selectedObjects[0].Left,
                                        selectedObjects[0].Top + selectedObjects[0].Height
                                       );
                        resizeXY = new Point(
                                        selectedObjects[0].Left + selectedObjects[0].Width,
                                        selectedObjects[0].Top
                                       );
                        break;
                    }
                case eResize.Right:
                case eResize.BottomRight:
                case eResize.Bottom:
                    {
                        anchorXY = new Point(
                                        selectedObjects[0].Left,
                                        selectedObjects[0].Top
                                       );
                        resizeXY = new Point(
                                        selectedObjects[0].Left + selectedObjects[0].Width,
                                        selectedObjects[0].Top + selectedObjects[0].Height
                                       );
                        break;
                    }
            }
        }

        /// <summary>
        /// Corner handles move both coordinates of the moving corner, and pictures go through
        /// artist.CalcProportionalResize instead. Top/Bottom move only Y and Left/Right only X.
        /// Outside Resize mode it does nothing.
        /// </summary>
        private void AdjustMouseLocationPoint()
        {
            if (drawMode != eDrawMode.Resize) { return; }
            switch (resizeMode)
            {
                case eResize.TopLeft:
                case eResize.TopRight:
                case eResize.BottomRight:
                case eResize.BottomLeft:
                    {
                        if (selectedObjects[0].Type == PageObject.eElementType.Picture)
                        {
                            artist.CalcProportionalResize(ref resizeXY, nowXY, downXY, selectedObjects[0]);
                        }
                        else
                        {
                            resizeXY.Y = nowXY.Y;
                            resizeXY.X = nowXY.X;
                        }
                        break;
                    }
                case eResize.Top:
                case eResize.Bottom:
                    {
                        resizeXY.Y = nowXY.Y;
                        break;
                    }
                case eResize.Right:
                case eResize.Left:
                    resizeXY.X = nowXY.X; break;
            }
        }

        /// <summary>
        /// Stores the finished drag. A drag that ends where it began creates nothing. Box, line and
        /// detail modes add a new object from the normalized rectangle; Move and Resize apply their
        /// updates. The PageObject constructor takes top and left before height and width.
        /// </summary>
        private void SaveObject()
        {
            Point p1 = Point.Empty;
            Point p2 = Point.Empty;
       
            if (downXY.X == nowXY.X && downXY.Y == nowXY.Y) { return; }
            // Move uses the raw press and release points in UpdateObjectLocation, so no
            // normalizing is done for it.
            if (drawMode != eDrawMode.Move) { NormalizeStartAndEndPoints(ref p1, ref p2); }

            switch (drawMode)
            {
                case eDrawMode.Box:
                    PageObjects.Add(new PageObject(PageObject.eElementType.Box,
                                    PageNumber,
                                    p1.Y,
                                    p1.X,
                                    p2.Y - p1.Y,
                                    p2.X - p1.X,
                                    this.Font,
                                    PageObject.eAlignment.Left,
                                    PageForeColor,
                                    PageBackColor,
                                    /*Value*/"",
                                    /*CharLength*/0,
                                    /*FunctKey*/"",
                                    false, false, false,
                                    string.Empty,
                                    dashStyle,
                                    LineWidth,
                                    RuleSpace));
                    // The undo entry holds a separate PageObject built from the added one, so
                    // later edits of the live object do not change it.
                    undoStack.Push(new UndoObject(eAction.Add, new PageObject(PageObjects[PageObjects.Count - 1])));
                    break;
                case eDrawMode.Line:
                    // With a line lock one extent is zero; an unlocked diagonal drag gives a line
                    // whose rectangle has both width and height.
                    PageObjects.Add(new PageObject(PageObject.eElementType.Line,
                                    PageNumber,
                                    p1.Y,
                                    p1.X,
                                    p2.Y - p1.Y,
                                    p2.X - p1.X,
                                    this.Font,
                                    PageObject.eAlignment.Left,
                                    PageForeColor,
                                    PageBackColor,
                                    /*Value*/"",
                                    /*CharLength*/0,
                                    /*FunctKey*/"",
                                    false, false, false,
                                    string.Empty,
                                    dashStyle,
                                    LineWidth,
                                 RuleSpace));
                    undoStack.Push(new UndoObject(eAction.Add, new PageObject(PageObjects[PageObjects.Count - 1])));
                    break;
                case eDrawMode.Detail:
                    PageObjects.Add(new PageObject(PageObject.eElementType.Detail,
                                    PageNumber,
                                    p1.Y,
                                    p1.X,
                                    p2.Y - p1.Y,
                                    p2.X - p1.X,
                                    this.Font,
                                    PageObject.eAlignment.Left,
                                    PageForeColor,
                                    PageBackColor,
                                    /*Value*/"",
                                    /*CharLength*/0,
                                    /*FunctKey*/"",
                                    false, false, false,
                                    string.Empty,
                                    dashStyle,
                                    LineWidth,
                                    RuleSpace));
                    undoStack.Push(new UndoObject(eAction.Add, new PageObject(PageObjects[PageObjects.Count - 1])));
                    break;
                case eDrawMode.Move:
                    UpdateObjectMove();
                    break;
                case eDrawMode.Resize:
                    UpdateResizeObject();
                    break;

            }
            Changes = true;
        }

        /// <summary>
        /// Turns the press and current points into top-left and bottom-right corners. A press at
        /// (80,40) with the pointer at (20,60) gives p1 (20,40) and p2 (80,60).
        /// </summary>
        private void NormalizeStartAndEndPoints(ref Point p1, ref Point p2)
        {
            p1.X = Math.Min(downXY.X, nowXY.X);
            p1.Y = Math.Min(downXY.Y, nowXY.Y);

            p2.X = Math.Max(downXY.X, nowXY.X);
            p2.Y = Math.Max(downXY.Y, nowXY.Y);
        }

        /// <summary>
        /// Same normalization for the resize anchor and moving corner, so a drag past the anchor
        /// flips the rectangle instead of giving it a negative size.
        /// </summary>
        private void NormalizeResizeStartAndEndPoints(ref Point p1, ref Point p2)
        {
            p1.X = Math.Min(anchorXY.X, resizeXY.X);
            p1.Y = Math.Min(anchorXY.Y, resizeXY.Y);
            p2.X = Math.Max(anchorXY.X, resizeXY.X);
            p2.Y = Math.Max(anchorXY.Y, resizeXY.Y);
        }

        /// <summary>
        /// All objects of one move share a single new group number. Each gets an Edit entry with
        /// its before and after state. Resize handles are rebuilt only when exactly one object is
        /// selected.
        /// </summary>
        private void UpdateObjectMove()
        {
            groupNumber++;
            foreach (PageObject po in selectedObjects)
            {
                PageObject poOrg = new PageObject(po);
                UpdateObjectLocation(po);
                undoStack.Push(new UndoObject(eAction.Edit, poOrg, new PageObject(po), groupNumber));
            }
            if (selectedObjects.Count == 1)
            {
                canMan.CreateResizeTaregets(selectedObjects[0], ref resizeTargets);
            }
        }

        /// <summary>
        /// Loads an image through MBFile and places it at the top-left margin of the visible area.
        /// Width and height are each capped at half the control's size on their own, so a 1000×400
        /// image on an 800×1200 control becomes 400×400.
        /// </summary>
        internal void ImportImage()
        {
            string path = string.Empty;
            System.Drawing.Image img = MBFile.LoadImage(ref path);
           
            // A cancelled or failed load returns null and leaves the page unchanged.
            if (img == null){ return;}

            int x = (int)FormPage.MarginLeft + HScrollValue;
            int y = (int)FormPage.MarginTop + VScrollValue;
            int h = Math.Min(img.Height, this.Height/2);
            int w = Math.Min(img.Width, this.Width/2);

            PageObjects.Add(new PageObject(PageObject.eElementType.Picture,
                            PageNumber, y, x, h, w,
                            this.Font,
                            PageObject.eAlignment.Left,
                            PageForeColor,
                            PageBackColor,
                            /*Value*/"",
                            /*CharLength*/0,
                            /*FunctKey*/"",
                            false, false, false,
                            path,dashStyle,LineWidth,RuleSpace));
            // The image is attached after construction, and the undo copy is made from the object
            // once the image is set.
            PageObjects[PageObjects.Count - 1].Picture = img;
            undoStack.Push(new UndoObject(eAction.Add, new PageObject(PageObjects[PageObjects.Count - 1])));
            Invalidate();
        }

        /// <summary>
        /// Writes the previewed rectangle into the primary object and records an Edit with its
        /// before and after state. The handles are then rebuilt for the new bounds.
        /// </summary>
        private void UpdateResizeObject()
        {
            PageObject poOrg = new PageObject(selectedObjects[0]);
            drawMode = origDrawMode;
            Point p1 = Point.Empty;
            Point p2 = Point.Empty;
            NormalizeResizeStartAndEndPoints(ref p1, ref p2);
            selectedObjects[0].Rectangle = new Rectangle(p1.X, p1.Y, p2.X - p1.X, p2.Y - p1.Y);
            undoStack.Push(new UndoObject(eAction.Edit, poOrg, new PageObject(selectedObjects[0])));
            canMan.CreateResizeTaregets(selectedObjects[0], ref resizeTargets);
        }

        /// <summary>
        /// Keeps the grab offset constant. With a press at Y 100 on an object whose Top is 90,
        /// releasing at Y 150 sets Top to 150 − (100 − 90) = 140.
        /// </summary>
        private void UpdateObjectLocation(PageObject po)
        {
            if (po == null) { return; }
            po.Top = nowXY.Y - (downXY.Y - po.Top);
            po.Left = nowXY.X - (downXY.X - po.Left);
        }

        /// <summary>
        /// Draws 30 px ticks on the visible top and left edges, with scroll offsets added, at the
        /// pointer position clamped to the page size.
        /// </summary>
        private void TrackTheMouse(Graphics g)
        {
            if (killTracks) { return; }
            pen.Color = Color.Black;
            pen.DashStyle = DashStyle.Solid;
            int x = Math.Min(nowXY.X, WorkingWidth);
            int y = Math.Min(nowXY.Y, WorkingHeight);
            g.DrawLine(pen, x, VScrollValue, x, VScrollValue + 30);
            g.DrawLine(pen, HScrollValue, y, HScrollValue + 30, y);
        }

        /// <summary>
        /// Draws salmon dashed guides from the page edges to the moving object's previewed corners,
        /// using the artist's grab offset.
        /// </summary>
        private void TrackTheObject(Graphics g)
        {
            if (killTracks) { return; }
            pen.Color = Color.Salmon;
            pen.DashStyle = DashStyle.Dash;
            Point topLeft = new Point(nowXY.X - artist.OffsetX, nowXY.Y - artist.OffsetY);
            Point bottomRight = new Point(topLeft.X + selectedObjects[0].Width, topLeft.Y + selectedObjects[0].Height);

            g.DrawLine(pen, topLeft.X, 0, topLeft.X, topLeft.Y);
            g.DrawLine(pen, 0, topLeft.Y, topLeft.X, topLeft.Y);
            g.DrawLine(pen, bottomRight.X, 0, bottomRight.X, topLeft.Y);
            g.DrawLine(pen, 0, bottomRight.Y, topLeft.X, bottomRight.Y);
        }

        /// <summary>
        /// True when the snapped pointer differs from the snapped press point.
        /// </summary>
        private bool IsMouseMoved()
        {
            if (downXY.X == nowXY.X && downXY.Y == nowXY.Y)
            {
                return false;
            }
            else { return true; }
        }

        /// <summary>
        /// Maps the tool to the element type drawn in previews. Resize previews use the selected
        /// object's type, and Move, Select and Delete fall back to Box.
        /// </summary>
        private PageObject.eElementType GetObjectType()
        {
            switch (drawMode)
            {
                case eDrawMode.Box: return PageObject.eElementType.Box;
                case eDrawMode.Detail: return PageObject.eElementType.Detail;
                case eDrawMode.Line: return PageObject.eElementType.Line;
                case eDrawMode.Text: return PageObject.eElementType.Text;
                case eDrawMode.Picture: return PageObject.eElementType.Picture;
                case eDrawMode.Resize:
                    return selectedObjects[0].Type;
                default:
                    return PageObject.eElementType.Box;
            }
        }

        /// <summary>
        /// True when the point lies inside any object on the current page. Lines are tested against
        /// a 3 px band because their rectangle has zero thickness.
        /// </summary>
        private bool IsMouseInsideObject(Point mouse)
        {
            Rectangle r = new Rectangle();
            foreach (PageObject po in PageObjects)
            {
                if (po.PageNumber == PageNumber)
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
            }
            return false;
        }

        /// <summary>
        /// Returns the index of the object under the point, or -1. When several overlap,
        /// IsCurrentObjectCloserThanPrevious decides whether a later one replaces the earlier
        /// match.
        /// </summary>
        private int FindSelectedObject(Point mouse)
        {
            if (drawMode == eDrawMode.Box ||
                drawMode == eDrawMode.Line)
            {
                return -1;
            }
            Rectangle r = new Rectangle();
            int found = -1;
            for (int i = 0; i < PageObjects.Count; i++)
            {
                if (PageObjects[i].PageNumber == PageNumber)
                {
                    if (PageObjects[i].Type == PageObject.eElementType.Line)
                    {
                        r = GetLineRectangle(PageObjects[i]);
                    }
                    else
                    {
                        r = PageObjects[i].Rectangle;
                    }
                    if (r.Contains(mouse))
                    {
                        if (found == -1)
                        {
                            found = i;
                        }
                        else
                        {
                            if (IsCurrentObjectCloserThanPrevious(i, found))
                            {
                                found = i;
                            }
                        }
                    }
                }
            }
            return found;
        }

        /// <summary>
        /// Removes only the first entry that Equals the object.
        /// </summary>
        private void RemoveSelectedObjectFromGroup(PageObject po)
        {
            for (int i = 0; i < selectedObjects.Count; i++)
            {
                if (selectedObjects[i].Equals(po))
                {
                    selectedObjects.RemoveAt(i);
                    return;
                }
            }
        }

        /// <summary>
        /// Marks the object and appends it to the current group without clearing the others.
        /// </summary>
        private void AddSelectedObjectToGroup(int index)
        {
            PageObjects[index].IsSelected = true;
            selectedObjects.Add(PageObjects[index]);
            Invalidate();
        }

        /// <summary>
        /// Clears every selection mark, then makes the object at index the primary selection and
        /// builds its handles.
        /// </summary>
        private void SelectSingleObject(int index)
        {
            DeSelectAll();
            SetSelectedObject(index);
            HighLightSelectedObject();
        }

        /// <summary>
        /// In Text mode a box is never selected, so the press falls through to creating new text.
        /// For index -1 the primary slot is nulled only when no handle is active.
        /// </summary>
        private void SetSelectedObject(int index)
        {
            if (index != -1)
            {
                // When in text mode, if you click on the box, we want to add a new text        
                if (drawMode == eDrawMode.Text && PageObjects[index].Type == PageObject.eElementType.Box)
                {
                    return;
                }

                if (selectedObjects.Count == 0)
                {
                    selectedObjects.Add(PageObjects[index]);
                }
                else
                {
                    selectedObjects[0] = PageObjects[index];
                }
            }
            else
            {
                if (selectedObjects.Count > 0)
                {
                    if (resizeMode == eResize.None)
                    {
                        selectedObjects[0] = null;
                    }
                }
            }
        }

        /// <summary>
        /// Marks the primary selection, builds its resize handles and repaints. It does nothing
        /// when the primary slot is empty or null.
        /// </summary>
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
        /// Widens a zero-thickness line to a 3 px band centred on it. Height 0 is treated as
        /// horizontal and anything else as vertical, so a horizontal line at Y 50 hit-tests over Y
        /// 49 to 51.
        /// </summary>
        private Rectangle GetLineRectangle(PageObject po)
        {
            Rectangle r = po.Rectangle;

            if (po.Height == 0)
            {
                r.Y = r.Y - 1;
                r.Height = 3;
            }
            else
            {
                r.X = r.X - 1;
                r.Width = 3;
            }

            return r;

        }

        private bool IsCurrentObjectCloserThanPrevious(int i, int found)
        {
            // The nowXY terms cancel on each side, so this compares Top, Left and Width directly.
            // The later object wins only when it starts lower, further right and is narrower.
            if (PageObjects[i].Top - nowXY.Y > PageObjects[found].Top - nowXY.Y &&
                PageObjects[i].Left - nowXY.X > PageObjects[found].Left - nowXY.X &&
                PageObjects[i].Width < PageObjects[found].Width)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Drops every object, calc field and selection, then repaints.
        /// </summary>
        protected void ClearAll()
        {
            PageObjects = new List<PageObject>();
            CalcFields = new List<CalcField>();
            selectedObjects = new List<PageObject>();
            Invalidate();
        }

        /// <summary>
        /// With no object list yet it returns at once, and selectedObjects is left as it was.
        /// </summary>
        private void DeSelectAll()
        {
            if (PageObjects == null) { return; }
            activeObject = -1;
            foreach (PageObject po in PageObjects)
            {
                po.IsSelected = false;
            }
            selectedObjects = new List<PageObject>();
        }

        /// <summary>
        /// Turns stored right/bottom coordinates into extents: Width −= Left and Height −= Top, for
        /// lines and details. A line at Left 10 with Width 110 ends with Width 100. Each call
        /// subtracts again.
        /// </summary>
        internal void ModifyLines()
        {
            foreach (PageObject po in PageObjects)
            {
                if (po.Type == PageObject.eElementType.Line)
                {
                    if (po.Width == po.Left)
                    {
                        po.Width = 0;
                    }
                    else
                    {
                        po.Width = po.Width - po.Left;
                    }
                    if (po.Height == po.Top)
                    {
                        po.Height = 0;
                    }
                    else
                    {
                        po.Height = po.Height - po.Top;
                    }
                }

                if (po.Type == PageObject.eElementType.Detail)
                {
                    po.Height = po.Height - po.Top;
                    po.Width = po.Width - po.Left;
                }
            }
        }

        #endregion

        #region textbox stuff

        /// <summary>
        /// Resizes the editor to fit its text after every keystroke.
        /// </summary>
        private void autoSizeTextbox1_TextChanged(object sender, EventArgs e)
        {
            autoSizeTextbox1.AutoSizeText();
        }

        /// <summary>
        /// Commits the open textbox with no formatting action.
        /// </summary>
        public void AssignText()
        {
            AssignText("");
        }

        /// <summary>
        /// Commits the textbox as a text object unless it is hidden or the action is an
        /// insert/spellcheck/font/colour action, which keeps it open. An action containing "left"
        /// or "right" also sets alignment and keeps the editor open. Empty text that is not an
        /// existing-text edit adds nothing and just closes the editor.
        /// </summary>
        public void AssignText(string action)
        {
            if (!autoSizeTextbox1.Visible || IsTextBasedAction(action))
            {
                return;
            }

            bool hasTextAttributes = false;
            if (action.ToLower().Contains("left"))
            {
                SetTextAlign("left");
                hasTextAttributes = true;
            }
            else if (action.ToLower().Contains("right"))
            {
                SetTextAlign("right");
                hasTextAttributes = true;
            }
            if (autoSizeTextbox1.Text.Length > 0 || isExistingText)
            {
                Changes = true;
                // The +7/+2 offsets are the inverse of the −7 and −2 applied when the textbox is
                // placed over existing text, so reopening keeps the text where it was.
                Point xy = new Point(autoSizeTextbox1.Left+7, autoSizeTextbox1.Top+2);
                RectangleF sf = autoSizeTextbox1.GetRectangle(autoSizeTextbox1.Text);
                PageObject.eAlignment al = PageObject.eAlignment.Left;
                if (autoSizeTextbox1.TextAlign == HorizontalAlignment.Right)
                {
                    al = PageObject.eAlignment.Right;
                }
                // special calc fields get a fixed length of 30 average characters
                float xWidth = sf.Width;
                // pos becomes the object's CharLength: 0 for plain text, and 30 for special calc
                // fields, whose width is 30 average characters. At 6.5 px per character that is
                // 195 px.
                int pos = 0;
                if (canMan.IsTextSpecialCalcField(autoSizeTextbox1.Text))
                {
                    pos = 30;
                    float avgChar = autoSizeTextbox1.GetAverageCharacterLength();
                    xWidth = avgChar * 30;
                }
                PageObjects.Add(new PageObject(PageObject.eElementType.Text, 
                                PageNumber,xy.Y,xy.X, (int)sf.Height, (int)xWidth,
                                autoSizeTextbox1.Font,
                                al, 
                                autoSizeTextbox1.ForeColor,
                                autoSizeTextbox1.BackColor,
                                autoSizeTextbox1.Text,
                                pos,
                                /*FunctKey*/"",
                                false, false, false,
                                string.Empty,
                                dashStyle,
                                LineWidth,
                                RuleSpace));
                int pIndex = PageObjects.Count - 1;
                // A field insert stores the field text as Text and the visible text as
                // DisplayText, with the width fixed to the field width. Type "M" gets CharLength
                // Int16.MaxValue (32767), and type "N" is right-aligned.
                if(action == "splitText")
                {
                    PageObjects[pIndex].Text = autoSizeTextbox1.FieldText;
                    PageObjects[pIndex].DisplayText = autoSizeTextbox1.Text;
                    PageObjects[pIndex].Width = autoSizeTextbox1.FieldWidth;
                    PageObjects[pIndex].DefaultWidth = autoSizeTextbox1.FieldWidth;
                    if(autoSizeTextbox1.FieldType == "M") // this is a memo, max chars 32K
                    { PageObjects[pIndex].CharLength = Int16.MaxValue; }
                    if (autoSizeTextbox1.FieldType == "N")
                    { PageObjects[pIndex].Alignment = PageObject.eAlignment.Right; }
                }
                // The Add and, for an edit, the Delete of the original share one group number, so
                // a single Undo reverts both.
                groupNumber++;
                undoStack.Push(new UndoObject(eAction.Add, new PageObject(PageObjects[pIndex]),groupNumber));
                if (isExistingText)
                {
                    undoStack.Push(new UndoObject(eAction.Delete, new PageObject(selectedObjects[0]),groupNumber));
                    isExistingText = false;
                    selectedObjects.Clear();
                }
            }

            // Alignment actions leave the editor open with its text, so the user can keep typing.
            if (!hasTextAttributes)
            {
                autoSizeTextbox1.Text = string.Empty;
                autoSizeTextbox1.Visible = false;
            }
            Focus();
        }

        /// <summary>
        /// Shows the editor. A new text box opens at the press point in the page colours; an
        /// existing text object opens with its own colours, alignment, font and position.
        /// </summary>
        private void LocateTextBox(bool isExistingText)
        {
            autoSizeTextbox1.Font = this.Font;
            if (isExistingText)
            {
                ConfigureAutoSizingTextBox();
            }
            else
            {
                autoSizeTextbox1.Top = downXY.Y;
                autoSizeTextbox1.Left = downXY.X;
                autoSizeTextbox1.BackColor = PageBackColor;
                autoSizeTextbox1.ForeColor = PageForeColor;
            }
            autoSizeTextbox1.AutoSizeText();
            autoSizeTextbox1.Visible = true;
            autoSizeTextbox1.Focus();
        }

        /// <summary>
        /// Copies colours, alignment, font and text from the primary selection. AutoSizeText runs
        /// before Left is computed because right-aligned placement depends on the measured width.
        /// </summary>
        private void ConfigureAutoSizingTextBox()
        {
            autoSizeTextbox1.BackColor = selectedObjects[0].BackColor;
            autoSizeTextbox1.ForeColor = selectedObjects[0].ForeColor;
            if (selectedObjects[0].Alignment == PageObject.eAlignment.Left)
            {
                autoSizeTextbox1.TextAlign = HorizontalAlignment.Left;
            }
            else
            {
                autoSizeTextbox1.TextAlign = HorizontalAlignment.Right;
            }

            autoSizeTextbox1.Font = selectedObjects[0].Font;
            autoSizeTextbox1.Text = selectedObjects[0].Text;
            autoSizeTextbox1.AutoSizeText();
            autoSizeTextbox1.Top = selectedObjects[0].Top - 2;
            autoSizeTextbox1.Left = CalcLeftPosition();
        }

        /// <summary>
        /// Left-aligned text opens 7 px left of the object. Right-aligned text opens so its right
        /// edge meets the object's: Left 100, Width 80 and text width 50 give 100 + 80 − 50 − 7 =
        /// 123.
        /// </summary>
        private int CalcLeftPosition()
        {
            if (selectedObjects[0].Alignment == PageObject.eAlignment.Left)
            {
                return selectedObjects[0].Left - 7;
            }

            RectangleF sf = autoSizeTextbox1.GetRectangle(selectedObjects[0].Text);
            return selectedObjects[0].Left + selectedObjects[0].Width - (int)sf.Width - 7;

        }

        /// <summary>
        /// Case-insensitive match of the actions that must not commit the textbox.
        /// </summary>
        private bool IsTextBasedAction(string action)
        {
            string lcAction = action.ToLower();
            return (lcAction == "insert" ||
                    lcAction == "spellcheck" ||
                    lcAction == "font" ||
                    lcAction == "forecolor" ||
                    lcAction == "backcolor");
        }

        /// <summary>
        /// The modal dialog opens only when FindSpellingErrors reports at least one error.
        /// InlineChecking is on for the duration and switched off afterwards.
        /// </summary>
        public void DoSpellCheck()
        {
            // you need to make sure to turn off inline spellchecking when spelling a page
            autoSizeTextbox1.InlineChecking = true;
            using (ModalSpellCheck spell = new ModalSpellCheck(autoSizeTextbox1))
            {

                if (autoSizeTextbox1.FindSpellingErrors().Count > 0)
                {
                    spell.ShowDialog(this);

                }
            }
            autoSizeTextbox1.InlineChecking = false;
        }

        /// <summary>
        /// Any value other than "left", in any case, right-aligns the editor text.
        /// </summary>
        public void SetTextAlign(string align)
        {
            if (align.ToLower() == "left")
            {
                autoSizeTextbox1.TextAlign = HorizontalAlignment.Left;
            }
            else
            {
                autoSizeTextbox1.TextAlign = HorizontalAlignment.Right;
            }
            autoSizeTextbox1.Focus();
        }

        /// <summary>
        /// Shows the field dialog, which returns its choice through GlobalConstants.DlgRtn. That
        /// value is cleared right after reading so it cannot be picked up again. An empty result
        /// does nothing; otherwise the field is set as calc or plain text and committed with the
        /// "splitText" action.
        /// </summary>
        internal void InsertField()
        {
            if (importer == null)
            {
                importer = new ImportField(CalcFields);
            }
            else
            {
                importer.UpdateCalcFieldList(CalcFields);
            }


            importer.ShowDialog(this.Parent);
            string fieldText = GlobalConstants.DlgRtn;
            GlobalConstants.DlgRtn = string.Empty;
            if (fieldText.Length > 0)
            {
                if (canMan.IsCalcField(fieldText))
                {
                    autoSizeTextbox1.SetCalcFieldText(fieldText);
                }
                else
                {
                    autoSizeTextbox1.SetFieldText(fieldText);
                }
                AssignText("splitText"); //parameter is a command action that gets stored with the page object signifying a split,true,false
            }
        }

        /// <summary>
        /// Delegates to canMan to build the calc string from the current calc fields.
        /// </summary>
        internal string CreateCalcString()
        {
            return canMan.CreateCalcString(CalcFields);
        }

        /// <summary>
        /// Returns the canvas's current calc-field list itself.
        /// </summary>
        internal List<CalcField> GetCalcFields()
        {
            return CalcFields;
        }

        /// <summary>
        /// Replaces the calc-field list used by field inserts and display-text lookups.
        /// </summary>
        internal void SetCalcFields(List<CalcField> calcFields)
        {
            CalcFields = calcFields;
        }

        /// <summary>
        /// Delegates the calc-field test to canMan.
        /// </summary>
        internal bool IsCalcField(string fieldText)
        {
            return canMan.IsCalcField(fieldText);
        }


        #endregion

        #region Right Click Menu

        /// <summary>
        /// Every menu item is enabled only when a primary object is selected. Paste is then set on
        /// its own, based only on whether anything has been copied, and is found by its designer
        /// name "popPaste".
        /// </summary>
        private void ManagePopMenu(int x, int y)
        {
            bool sel = IsObjectToWorkWith();
            for (int i = 0; i < popMenu.Items.Count; i++)
            {
                popMenu.Items[i].Enabled = sel;
            }
            if (copiedObjects == null)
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
        /// Opens a database connection for the dialog. One selected object gets the full property
        /// form; several get the shared-properties form.
        /// </summary>
        private void popProps_Click(object sender, EventArgs e)
        {
            using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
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
        }

        /// <summary>
        /// Looks up the calc field behind a calc-field text, shows the property form, and on OK
        /// records an Edit of the old and new state. It then updates the matching object in
        /// PageObjects. Pictures reload their image from the path afterwards.
        /// </summary>
        private void SingleObjectProps(NorveTor.SQL.Connection connection)
        {
            CalcField calcField = null;
            if (canMan.IsCalcField(selectedObjects[0].Text))
            {
                calcField = canMan.GetCalcField(connection, CalcFields, selectedObjects[0].Text);
            }

            using (PropertyBase props = PropFormFactory.GetPropertyForm(selectedObjects[0], this.Parent.Name, 0, calcField))
            {
                props.ShowDialog(this.ParentForm);
                if (props.IsOK)
                {
                    undoStack.Push(new UndoObject(eAction.Edit, new PageObject(selectedObjects[0]), new PageObject(props.PageObject)));
                    int i;
                    for (i = 0; i < PageObjects.Count; i++)
                    {
                        if (PageObjects[i].Equals(selectedObjects[0])) { break; }
                    }
                    PageObjects[i].Update(props.PageObject);
                    if (PageObjects[i].Type == PageObject.eElementType.Picture)
                    {

                        string path = selectedObjects[0].Path;
                        PageObjects[i].Picture = MBFile.LoadImage(ref path);
                    }
                    Changes = true;
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// The group number is incremented and passed, with undoStack by ref, so the dialog's edits
        /// undo as one group. Changes stays true once set.
        /// </summary>
        private void MultiObjectProps()
        {
            using (PropsAll pall = new PropsAll(selectedObjects, ++groupNumber, ref undoStack))
            {
                pall.ShowDialog(this.Parent);
                Changes = Changes ? true : pall.ChangesMade;
            }
        }

        private void popCut_Click(object sender, EventArgs e)
        {
            CutObjects();
        }

        private void popCopy_Click(object sender, EventArgs e)
        {
            CopyObjects();
        }

        private void popPaste_Click(object sender, EventArgs e)
        {
           PasteObjects();
        }

        private void popDelete_Click(object sender, EventArgs e)
        {
            DeleteSelectedObjects();
        }

        /// <summary>
        /// Moves the primary selection horizontally to the computed centre, records an Edit entry
        /// for it, then clears the selection.
        /// </summary>
        private void popCenter_Click(object sender, EventArgs e)
        {
            if (selectedObjects[0] == null) { return; }
            PageObject po = new PageObject(selectedObjects[0]);
            int width = (int)(FormPage.Width - FormPage.MarginLeft - FormPage.MarginLeft) / 2;
            selectedObjects[0].Left = (int)(FormPage.MarginLeft) + width - selectedObjects[0].Width / 2;
            undoStack.Push(new UndoObject(eAction.Edit, po, new PageObject(selectedObjects[0])));
            DeSelectAll();
        }

        /// <summary>
        /// Centres every selected object on the centre of the last-clicked object, in one undo
        /// group. With a reference at Left 100 and Width 51, the centre is 125, so a 20 px object
        /// gets Left 115.
        /// </summary>
        private void alignCentersToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (activeObject == -1) { return; }
            groupNumber++;
            int left = PageObjects[activeObject].Left + PageObjects[activeObject].Width / 2;
            foreach (PageObject po in selectedObjects)
            {
                PageObject poOrg = new PageObject(po);
                po.Left = left - po.Width / 2;
                undoStack.Push(new UndoObject(eAction.Edit, poOrg, new PageObject(po), groupNumber));
            }
            DeSelectAll();
        }

        /// <summary>
        /// Gives every selected object the Left of the last-clicked object, in one undo group.
        /// </summary>
        private void alignLeftsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (activeObject == -1) { return; }
            groupNumber++;
            foreach (PageObject po in selectedObjects)
            {
                PageObject poOrg = new PageObject(po);
                po.Left = PageObjects[activeObject].Left;
                undoStack.Push(new UndoObject(eAction.Edit, poOrg, new PageObject(po), groupNumber));
            }
            DeSelectAll();
        }

        /// <summary>
        /// Lines up right edges with the last-clicked object: reference Left 100 and Width 80 put a
        /// 30 px object at Left 150.
        /// </summary>
        private void alignRightsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (activeObject == -1) { return; }
            groupNumber++;
            foreach (PageObject po in selectedObjects)
            {
                PageObject poOrg = new PageObject(po);
                po.Left = PageObjects[activeObject].Left + PageObjects[activeObject].Width - po.Width;
                undoStack.Push(new UndoObject(eAction.Edit, poOrg, new PageObject(po), groupNumber));
            }
            DeSelectAll();
        }

        /// <summary>
        /// Gives every selected object the Top of the last-clicked object, in one undo group.
        /// </summary>
        private void alignTopPositionsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (activeObject == -1) { return; }
            groupNumber++;
            foreach (PageObject po in selectedObjects)
            {
                PageObject poOrg = new PageObject(po);
                po.Top = PageObjects[activeObject].Top;
                undoStack.Push(new UndoObject(eAction.Edit, poOrg, new PageObject(po), groupNumber));
            }
            DeSelectAll();
        }

        /// <summary>
        /// Removes the selection from the page in one undo group. It walks backwards so RemoveAt
        /// does not shift the indices still to be visited.
        /// </summary>
        private void DeleteSelectedObjects()
        {
            if (!IsObjectToWorkWith()) { return; }

            groupNumber++;
            for (int i = selectedObjects.Count - 1; i >= 0; i--)
            {
                selectedObjects[i].IsSelected = false;
                undoStack.Push(new UndoObject(eAction.Delete, new PageObject(selectedObjects[i]), groupNumber));
                PageObjects.Remove(selectedObjects[i]);
                selectedObjects.RemoveAt(i);
            }
        }

        /// <summary>
        /// Copies before deleting because deletion empties the selection.
        /// </summary>
        private void CutObjects()
        {
            if (!IsObjectToWorkWith()) { return; }
            CopyObjects();
            DeleteSelectedObjects();
        }

        /// <summary>
        /// Replaces the clipboard list with new PageObject instances built from each selected
        /// object.
        /// </summary>
        private void CopyObjects()
        {
            if (!IsObjectToWorkWith()) { return; }
            copiedObjects = new List<PageObject>();
            foreach (PageObject po in selectedObjects)
            {
                copiedObjects.Add(new PageObject(po));
            }
        }

        /// <summary>
        /// Shifts the clipboard objects to the pointer first, then adds new objects built from
        /// them.
        /// </summary>
        private void PasteObjects()
        {
            if (copiedObjects == null) { return; }
            AdjustObjectsToMouseLocation();
            PasteCopiedObjects();
        }

        /// <summary>
        /// Moves the clipboard set so its minimum Top and Left land on the pointer while keeping
        /// the layout. Tops 50 and 80 with the pointer at Y 300 become 300 and 330. The clipboard
        /// objects themselves are changed, so the next paste starts from these positions.
        /// </summary>
        private void AdjustObjectsToMouseLocation()
        {
            int top = 9999;
            int left = 9999;

            foreach (PageObject po in copiedObjects)
            {
                if (po.Top < top) { top = po.Top; }
                if (po.Left < left) { left = po.Left; }
            }
            foreach (PageObject po in copiedObjects)
            {
                po.Top = po.Top + (nowXY.Y - top);
                po.Left = po.Left + (nowXY.X - left);
            }
        }

        /// <summary>
        /// Each pasted object gets a fresh GUID ID and the current page number, and all of them
        /// share one undo group.
        /// </summary>
        private void PasteCopiedObjects()
        {
            groupNumber++;
            foreach (PageObject po in copiedObjects)
            {
                PageObject poCopy = new PageObject(po);
                poCopy.ID = Guid.NewGuid().ToString();
                poCopy.PageNumber = PageNumber;
                PageObjects.Add(poCopy);
                undoStack.Push(new UndoObject(eAction.Add, new PageObject(poCopy), groupNumber));
            }
        }

        #endregion

        #region Undo

        /// <summary>
        /// Pops the top entry and keeps popping while the next entry has the same group number. For
        /// example, three moves pushed under group 7 undo together. A negative group on the top
        /// entry limits the undo to that one entry.
        /// </summary>
        internal void Undo()
        {
            // get the undo group
            if (undoStack.Count == 0) { return; }
            UndoObject uo = (UndoObject)undoStack.Peek();
            int previousGroup = uo.GroupNumber;
            do
            {
                uo = (UndoObject)undoStack.Pop();
                switch (uo.ActionTaken)
                {
                    case eAction.Add:
                        // Add is reverted by removing the object and Delete by appending the saved
                        // original, so restored objects draw on top. Edit swaps the modified
                        // object back to its original.
                        RemoveObject(uo.OriginalPO);
                        break;
                    case eAction.Delete:
                        PageObjects.Add(uo.OriginalPO);
                        break;
                    case eAction.Edit:
                        RestoreObject(uo);
                        break;
                }
                if (undoStack.Count <= 0) { break; }
                uo = (UndoObject)undoStack.Peek();
            } while (previousGroup > -1 && previousGroup == uo.GroupNumber);

            // Resets the cursor for the current tool, since a Move or hover cursor could remain.
            if (drawMode == eDrawMode.Select)
            {
                Cursor = Cursors.Arrow;
            }
            else
            {
                Cursor = Cursors.Cross;
            }
            Invalidate();
        }

        /// <summary>
        /// Removes the first object that Equals the saved copy. If none matches, nothing happens.
        /// </summary>
        private void RemoveObject(PageObject undoPO)
        {
            int index = FindUndoObject(undoPO);
            if (index > -1)
            {
                PageObjects.RemoveAt(index);
            }
        }

        /// <summary>
        /// Finds the object by its after-edit state and replaces it with an object built from the
        /// before-edit state. That object is appended at the end of PageObjects.
        /// </summary>
        private void RestoreObject(UndoObject undoObj)
        {
            int index = FindUndoObject(undoObj.ModifiedPO);
            if (index > -1)
            {
                PageObjects.RemoveAt(index);
                PageObjects.Add(new PageObject(undoObj.OriginalPO));
            }
        }

        /// <summary>
        /// Returns the first index whose object Equals undoPO, or -1.
        /// </summary>
        private int FindUndoObject(PageObject undoPO)
        {
            for (int i = 0; i < PageObjects.Count; i++)
            {
                if (PageObjects[i].Equals(undoPO))
                {
                    return i;
                }
            }
            return -1;
        }

        #endregion

        /// <summary>
        /// Refreshes DisplayText for every calc-field object from the current calc-field list.
        /// </summary>
        protected void SetCalcFieldDisplayText()
        {
            foreach (PageObject po in PageObjects)
            {
                if (canMan.IsCalcField(po.Text))
                {
                    po.DisplayText = canMan.GetCalcDisplayText(CalcFields, po.Text);
                }
            }
        }

        /// <summary>
        /// Raised by the textbox to open the field-insert dialog.
        /// </summary>
        private void autoSizeTextbox1_DoFieldInsert(object sender, EventArgs e)
        {
            InsertField();
        }

        /// <summary>
        /// An action ending in "right", in any case, sets Right and anything else sets Left. Each
        /// matching object gets an Edit entry in one shared group.
        /// </summary>
        internal void SetAlignment(string action)
        {
            groupNumber++;
            PageObject.eAlignment align = PageObject.eAlignment.Left;
            if (action.ToLower().EndsWith("right"))
            {
                align = PageObject.eAlignment.Right;
            }

            foreach (PageObject po in selectedObjects)
            {
                for (int i = 0; i < PageObjects.Count; i++)
                {
                    if (PageObjects[i].Equals(po))
                    {
                        PageObject poOrg = new PageObject(PageObjects[i]);
                        PageObjects[i].Alignment = align;
                        undoStack.Push(new UndoObject(eAction.Edit, poOrg, new PageObject(PageObjects[i]), groupNumber));
                    }
                }
            }
            Changes = true;
            Invalidate();
        }

        /// <summary>
        /// Applies PageForeColor to every selected object, recording each change in one undo group.
        /// </summary>
        internal void SetColorOnSelectedObjects()
        {
            groupNumber++;
            foreach (PageObject po in selectedObjects)
            {
                for (int i = 0; i < PageObjects.Count; i++)
                {
                    if (PageObjects[i].Equals(po))
                    {
                        PageObject poOrg = new PageObject(PageObjects[i]);
                        PageObjects[i].ForeColor = PageForeColor;
                        undoStack.Push(new UndoObject(eAction.Edit, poOrg, new PageObject(PageObjects[i]), groupNumber));
                    }
                }
            }
            Changes = true;
            Invalidate();
        }

        /// <summary>
        /// Applies the canvas font to each selected object. The editor gets the same font so
        /// measurements use it. Font-dependent objects get a measured height; plain text gets a
        /// measured width and fields get a width estimated from CharLength.
        /// </summary>
        internal void SetFontOnSelectedObjects()
        {
            groupNumber++;
            foreach (PageObject po in selectedObjects)
            {
                for (int i = 0; i < PageObjects.Count; i++)
                {
                    if (PageObjects[i].Equals(po))
                    {
                        PageObject poOrg = new PageObject(PageObjects[i]);
                        PageObjects[i].Font = this.Font;
                        autoSizeTextbox1.Font = this.Font;
                        if (canMan.IsWidthFontDependant(po))
                        {
                            RectangleF sf = autoSizeTextbox1.GetRectangle(PageObjects[i].Text);
                            PageObjects[i].Height = (int)sf.Height;
                            if (PageObjects[i].Text == PageObjects[i].DisplayText)
                            {
                                PageObjects[i].Width = (int)sf.Width;
                            }
                            else
                            {
                                PageObjects[i].Width = autoSizeTextbox1.GetEstimatedWidth(this.Font,PageObjects[i].CharLength);
                            }
                        }
                        undoStack.Push(new UndoObject(eAction.Edit, poOrg, new PageObject(PageObjects[i]), groupNumber));
                    }
                }
            }
            Changes = true;
            Invalidate();
        }

        #region Component Designer generated code

        /// <summary>
        /// Container that owns the context menu so Dispose releases it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// The in-place text editor. It is hidden except while text is being typed or edited.
        /// </summary>
        private AutoSizeTextbox autoSizeTextbox1;
        private System.Windows.Forms.ContextMenuStrip popMenu;
        private System.Windows.Forms.ToolStripMenuItem popProps;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem popCut;
        private System.Windows.Forms.ToolStripMenuItem popCopy;
        private System.Windows.Forms.ToolStripMenuItem popPaste;
        private System.Windows.Forms.ToolStripMenuItem popDelete;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem2;
        private System.Windows.Forms.ToolStripMenuItem popCenter;
        private System.Windows.Forms.ToolStripMenuItem alignCentersToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem alignLeftsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem alignRightsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem alignTopPositionsToolStripMenuItem;

        /// <summary>
        /// Disposes the designer components, then the base control.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the context menu, the hidden text editor and the event wiring. KeyDown is not
        /// wired here, so keys reach ProcessKeyDown only when other code calls it.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.popMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.popProps = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            this.popCut = new System.Windows.Forms.ToolStripMenuItem();
            this.popCopy = new System.Windows.Forms.ToolStripMenuItem();
            this.popPaste = new System.Windows.Forms.ToolStripMenuItem();
            this.popDelete = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripSeparator();
            this.popCenter = new System.Windows.Forms.ToolStripMenuItem();
            this.alignCentersToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.alignLeftsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.alignRightsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.alignTopPositionsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.autoSizeTextbox1 = new AutoSizeTextbox();
            this.popMenu.SuspendLayout();
            this.SuspendLayout();
            // 
            // popMenu
            // 
            this.popMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.popProps,
            this.toolStripMenuItem1,
            this.popCut,
            this.popCopy,
            this.popPaste,
            this.popDelete,
            this.toolStripMenuItem2,
            this.popCenter,
            this.alignCentersToolStripMenuItem,
            this.alignLeftsToolStripMenuItem,
            this.alignRightsToolStripMenuItem,
            this.alignTopPositionsToolStripMenuItem});
            this.popMenu.Name = "popMenu";
            this.popMenu.Size = new System.Drawing.Size(185, 236);
            // 
            // popProps
            // 
            this.popProps.Name = "popProps";
            this.popProps.Size = new System.Drawing.Size(184, 22);
            this.popProps.Text = "Properties";
            this.popProps.Click += new System.EventHandler(this.popProps_Click);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(181, 6);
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
            // toolStripMenuItem2
            // 
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            this.toolStripMenuItem2.Size = new System.Drawing.Size(181, 6);
            // 
            // popCenter
            // 
            this.popCenter.Name = "popCenter";
            this.popCenter.Size = new System.Drawing.Size(184, 22);
            this.popCenter.Text = "Center On Page";
            this.popCenter.Click += new System.EventHandler(this.popCenter_Click);
            // 
            // alignCentersToolStripMenuItem
            // 
            this.alignCentersToolStripMenuItem.Name = "alignCentersToolStripMenuItem";
            this.alignCentersToolStripMenuItem.Size = new System.Drawing.Size(184, 22);
            this.alignCentersToolStripMenuItem.Text = "Align Centers";
            this.alignCentersToolStripMenuItem.Click += new System.EventHandler(this.alignCentersToolStripMenuItem_Click);
            // 
            // alignLeftsToolStripMenuItem
            // 
            this.alignLeftsToolStripMenuItem.Name = "alignLeftsToolStripMenuItem";
            this.alignLeftsToolStripMenuItem.Size = new System.Drawing.Size(184, 22);
            this.alignLeftsToolStripMenuItem.Text = "Align Left Positions";
            this.alignLeftsToolStripMenuItem.Click += new System.EventHandler(this.alignLeftsToolStripMenuItem_Click);
            // 
            // alignRightsToolStripMenuItem
            // 
            this.alignRightsToolStripMenuItem.Name = "alignRightsToolStripMenuItem";
            this.alignRightsToolStripMenuItem.Size = new System.Drawing.Size(184, 22);
            this.alignRightsToolStripMenuItem.Text = "Align Right Positions";
            this.alignRightsToolStripMenuItem.Click += new System.EventHandler(this.alignRightsToolStripMenuItem_Click);
            // 
            // alignTopPositionsToolStripMenuItem
            // 
            this.alignTopPositionsToolStripMenuItem.Name = "alignTopPositionsToolStripMenuItem";
            this.alignTopPositionsToolStripMenuItem.Size = new System.Drawing.Size(184, 22);
            this.alignTopPositionsToolStripMenuItem.Text = "Align Top Positions";
            this.alignTopPositionsToolStripMenuItem.Click += new System.EventHandler(this.alignTopPositionsToolStripMenuItem_Click);
            // 
            // autoSizeTextbox1
            // 
            this.autoSizeTextbox1.Changes = false;
            this.autoSizeTextbox1.FieldText = null;
            this.autoSizeTextbox1.FieldType = null;
            this.autoSizeTextbox1.FieldWidth = 0;
            this.autoSizeTextbox1.InlineChecking = false;
            this.autoSizeTextbox1.Location = new System.Drawing.Point(151, 84);
            this.autoSizeTextbox1.ModalCheckOnLeave = false;
            this.autoSizeTextbox1.Multiline = true;
            this.autoSizeTextbox1.Name = "autoSizeTextbox1";
            this.autoSizeTextbox1.Size = new System.Drawing.Size(26, 30);
            this.autoSizeTextbox1.TabIndex = 4;
            this.autoSizeTextbox1.UnderlineColor = System.Drawing.Color.Red;
            this.autoSizeTextbox1.Visible = false;
            this.autoSizeTextbox1.DoFieldInsert += new InsertFieldEventHandler(this.autoSizeTextbox1_DoFieldInsert);
            this.autoSizeTextbox1.TextChanged += new System.EventHandler(this.autoSizeTextbox1_TextChanged);
            // 
            // Canvas
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.autoSizeTextbox1);
            this.DoubleBuffered = true;
            this.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.ForeColor = System.Drawing.Color.Black;
            this.Name = "Canvas";
            this.Size = new System.Drawing.Size(296, 189);
            this.Load += new System.EventHandler(this.Canvas_Load);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.Canvas_Paint);
            this.DoubleClick += new System.EventHandler(this.Canvas_DoubleClick);
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.Canvas_KeyUp);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Canvas_MouseDown);
            this.MouseEnter += new System.EventHandler(this.Canvas_MouseEnter);
            this.MouseLeave += new System.EventHandler(this.Canvas_MouseLeave);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.Canvas_MouseMove);
            this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.Canvas_MouseUp);
            this.MouseWheel += new System.Windows.Forms.MouseEventHandler(this.Canvas_MouseWheel);
            this.popMenu.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

    }

}
