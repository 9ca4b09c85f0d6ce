/*
 * Supports mouse tracking over a page layout panel. MouseZone pairs a vertical range with a page
 * and segment, and MBScrollEventArgs carries a page and segment position for page-turn events.
 * MouseTracker draws short reversible lines at each edge of the page, at the mouse's X and Y. A
 * reversible line drawn twice in the same place cancels itself, so old markers are erased by
 * drawing them again at the previous position, and then new ones are drawn at the current
 * position.
 */
using System.Windows.Forms;
using System.Drawing;

namespace ZalriRix.MasterBuilder.CodePort.Controls
{
    #region MouseZone Class

    /// <summary>
    /// create a mouse zone so that when the mouse is in one zone we can keep track of which
    /// page should be highlighted...
    /// </summary>
    internal class MouseZone
    {
        public decimal Top { get; set; }
        public decimal Bottom { get; set; }
        public int Page { get; set; }
        public int Segment { get; set; }

        public MouseZone(decimal top, decimal bottom, int page, int segment)
        {
            this.Top = top;
            this.Bottom = bottom;
            this.Page = page;
            this.Segment = segment;
        }
    }

    #endregion

    #region MBScrollEventArgs Class
    /// <summary>
    /// arguments for turning the page of the report layout panel
    /// </summary>
    public class MBScrollEventArgs : System.EventArgs
    {
        private int _page;
        private int _SegmentPosition;

        public MBScrollEventArgs(int page, int segmentPosition)
        {
            this._page = page;
            this._SegmentPosition = segmentPosition;
        }

        public int Page
        {
            get { return this._page; }
        }

        public int SegmentPosition
        {
            get { return this._SegmentPosition; }
        }
    }
    #endregion

    #region MouseTracker
    /// <summary>
    /// This is a mouse tracker for when the user hovers the mouse over the report layout designer;
    /// it draws reversible markers along the edges of the page at the mouse position.
    /// </summary>
    public class MouseTracker : System.ComponentModel.Component
    {
        private Panel _panel;
        private int _prevX;
        private int _prevY;
        private int _currentX;
        private int _currentY;
        private int _width;
        private int _height;
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// This constructor leaves current X and Y at 0, so DrawMouseTrackers would place the
        /// markers at X 0 and Y 0.
        /// </summary>
        public MouseTracker(Panel panel, int prevX, int prevY, Page page)
        {
            this._panel = panel;
            this._prevX = prevX;
            this._prevY = prevY;
            // Page size is truncated to whole pixels and sets where the bottom and right markers
            // go.
            this._width = (int)page.Width;
            this._height = (int)page.Height;
        }

        public MouseTracker(Panel panel, int prevX, int prevY, int currentX, int currentY, Page page)
        {
            this._panel = panel;
            this._prevX = prevX;
            this._prevY = prevY;
            this._currentX = currentX;
            this._currentY = currentY;
            this._width = (int)page.Width;
            this._height = (int)page.Height;
        }


        internal void DrawMouseTrackers()
        {
            this.DrawTopBottomMarkers();
            this.DrawSideMarkers();
        }

        /// <summary>
        /// Drawing again at the previous positions inverts the pixels back, which erases the
        /// markers drawn there.
        /// </summary>
        internal void ClearMouseTrackers()
        {
            DrawTopBottomLines(_prevX);
            DrawSideLines(_prevY);
        }


        /// <summary>
        /// A previous value of -1 means no marker has been drawn yet, so there is nothing to erase.
        /// </summary>
        private void DrawTopBottomMarkers()
        {
            // erase prev tracker
            if (_prevX != -1)
                DrawTopBottomLines(_prevX);

            // draw current tracker
            DrawTopBottomLines(_currentX);
        }


        private void DrawSideMarkers()
        {
            // erase prev tracker
            if (_prevY != -1)
                DrawSideLines(_prevY);

            // draw current tracker
            DrawSideLines(_currentY);
        }


        /// <summary>
        /// Draws a 30-pixel line down from the top edge and another up from the page height at the
        /// given X; for a height of 500 the second line runs from Y 500 to 470.
        /// </summary>
        private void DrawTopBottomLines(int x)
        {
            Point startPnt = new Point(x, 0);
            Point endPnt = new Point(x, 30);
            DrawLine(startPnt, endPnt);

            startPnt.Y = _height;
            endPnt.Y = _height - 30;
            DrawLine(startPnt, endPnt);
        }


        private void DrawSideLines(int y)
        {
            Point startPnt = new Point(0, y);
            Point endPnt = new Point(30, y);
            DrawLine(startPnt, endPnt);

            startPnt.X = _width;
            endPnt.X = _width - 30;
            DrawLine(startPnt, endPnt);
        }


        /// <summary>
        /// Points arrive in panel coordinates, and the whole line is skipped if either end, once
        /// converted to screen coordinates, lies outside the visible area, so a partly visible
        /// marker is never drawn.
        /// </summary>
        private void DrawLine(Point p1, Point p2)
        {
            p1 = _panel.PointToScreen(p1);
            if (!IsPointOnScreen(p1))
                return;

            p2 = _panel.PointToScreen(p2);
            if (!IsPointOnScreen(p2))
                return;

            // Reversible lines invert the screen pixels instead of painting a fixed colour, which
            // is what lets a second identical call erase the first.
            ControlPaint.DrawReversibleLine(p1, p2, Color.Black);
        }

        private bool IsPointOnScreen(Point p)
        {
            // A panel that is not on a form has no screen area, so every line is rejected.
            Form form = _panel.FindForm();
            if (form == null)
                return false;

            // The visible area has the parent's client size and is placed at the panel rectangle
            // mapped through the form, shifted by the parent's Left and Top.
            Rectangle r = new System.Drawing.Rectangle(0, 0, _panel.Width, _panel.Height);
            r = form.RectangleToScreen(r);
            Point pnt = new Point(r.Left + _panel.Parent.Left, r.Top + _panel.Parent.Top);
            Rectangle dRect = new Rectangle(pnt.X, pnt.Y, _panel.Parent.ClientSize.Width, _panel.Parent.ClientSize.Height);


            return dRect.Contains(p);
        }


        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
        }
    }
    #endregion
}
