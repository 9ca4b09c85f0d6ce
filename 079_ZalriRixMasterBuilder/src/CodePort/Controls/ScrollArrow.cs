/*
 * Button subclass that carries colour, direction and line-width settings for a scroll arrow, plus
 * private helpers that render one into a given rectangle. DrawArrow drives that rendering: it
 * paints a rounded background via DrawBackground, then fills and outlines the polygon from
 * GetArrowPoints. Both helpers inset the rectangle by the same two-pixel margin through
 * GetBackgroundPaddedRect, so the arrow is laid out inside the rounded shape's bounds. The arrow's
 * shape follows ScrollArrowDirection, and its colours come from ArrowFillColor, ArrowLineColor,
 * BackgroundFillColor, BackgroundLineColor and ControlColor.
 */
using System.Xml.Linq;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Drawing.Drawing2D;

namespace ZalriRix.MasterBuilder.CodePort.Controls
{
    public class ScrollArrow : Button
    {
        #region Constants ...
        /// <summary>
        /// Fractions of the padded rect: left and right of its width, top and bottom of its height.
        /// </summary>
        private static readonly float PADDING_LEFTPERCENT = 0.10f;
        private static readonly float PADDING_RIGHTPERCENT = 0.10f;
        private static readonly float PADDING_TOPPERCENT = 0.30f;
        private static readonly float PADDING_BOTTOMPERCENT = 0.30f;
        /// <summary>
        /// Fraction of the width left after left and right padding that the shaft takes up.
        /// </summary>
        private static readonly float ARROW_SHAFTWIDTHPERCENT = 0.42f;
        /// <summary>
        /// Shaft heights as fractions of the padded height; the shaft tapers from wide at its outer
        /// end to thin where it meets the head.
        /// </summary>
        private static readonly float ARROW_SHAFTHEIGHTWIDEPERCENT = 0.18f;
        private static readonly float ARROW_SHAFTHEIGHTTHINPERCENT = 0.17f;

        /// <summary>
        /// Pixel insets applied on every side, so the padded rect is 4 pixels smaller in each
        /// dimension.
        /// </summary>
        private static readonly float PADDING_BACKGROUND_HORIZONTAL = 2.0f;
        private static readonly float PADDING_BACKGROUND_VERTICAL = 2.0f;
        /// <summary>
        /// Each rounded corner arc is drawn inside a square of twice this radius.
        /// </summary>
        private static readonly float BACKGROUND_ROUNDEDCORNER_RADIUS = 2.0f;
        #endregion

        private ScrollArrowDirection _scrollArrowDirection;
        private IContainer components;
        /// <summary>
        /// The colour the rounded background is filled with; only this class can reassign it.
        /// </summary>
        private Color _backgroundFillColor = SystemColors.Control;
        private Color _backgroundFillColorNormal = SystemColors.Control;
        private Color _backgroundFillColorMouseOver = Color.LightBlue;
        private Color _backgroundFillColorMouseClick = System.Drawing.Color.FromArgb(255, 89, 155, 255);
        private Color _backgroundLineColor = System.Drawing.Color.Black;
        private Color _arrowFillColor = System.Drawing.Color.Black;
        private Color _arrowLineColor = System.Drawing.Color.Black;
        private Color _arrowFillColorEnabled = System.Drawing.Color.Black;
        private Color _arrowLineColorEnabled = System.Drawing.Color.Black;
        private Color _arrowFillColorDisabled = System.Drawing.Color.DarkGray;
        private Color _arrowLineColorDisabled = System.Drawing.Color.DarkGray;
        /// <summary>
        /// Fills the full rect behind the rounded shape, covering the corners it leaves uncovered.
        /// </summary>
        private Color _controlColor = SystemColors.Control;
        private float _arrowLineWidth = 1.5f;
        private float _backgroundLineWidth = 1.5f;

        public ScrollArrow()
            : base()
        {
            InitializeComponent();
        }

        public System.Drawing.Color ControlColor { get { return _controlColor; } set { _controlColor = value; } }
        public System.Drawing.Color BackgroundFillColor { get => _backgroundFillColor; private set => _backgroundFillColor = value; }
        public System.Drawing.Color BackgroundFillColorNormal { get => _backgroundFillColorNormal; set => _backgroundFillColorNormal = value; }
        public System.Drawing.Color BackgroundFillColorMouseOver { get => _backgroundFillColorMouseOver; set => _backgroundFillColorMouseOver = value; }
        public System.Drawing.Color BackgroundFillColorMouseClick { get => _backgroundFillColorMouseClick; set => _backgroundFillColorMouseClick = value; }
        public System.Drawing.Color BackgroundLineColor { get => _backgroundLineColor; set => _backgroundLineColor = value; }
        public System.Drawing.Color ArrowFillColor { get => _arrowFillColor; set => _arrowFillColor = value; }
        public System.Drawing.Color ArrowLineColor { get => _arrowLineColor; set => _arrowLineColor = value; }
        public float ArrowLineWidth { get => _arrowLineWidth; set => _arrowLineWidth = value; }
        public Color ArrowFillColorEnabled { get => _arrowFillColorEnabled; set => _arrowFillColorEnabled = value; }
        public Color ArrowFillColorDisabled { get => _arrowFillColorDisabled; set => _arrowFillColorDisabled = value; }
        public Color ArrowLineColorEnabled { get => _arrowLineColorEnabled; set => _arrowLineColorEnabled = value; }
        public Color ArrowLineColorDisabled { get => _arrowLineColorDisabled; set => _arrowLineColorDisabled = value; }
        public float BackgroundLineWidth { get => _backgroundLineWidth; set => _backgroundLineWidth = value; }
        public ScrollArrowDirection ScrollArrowDirection { get => _scrollArrowDirection; set => _scrollArrowDirection = value; }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            base.OnPaintBackground(e);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
        }
        /// <summary>
        /// Background goes first so the arrow lands on top of it; the fill goes before the outline
        /// so the outline stays visible around the fill.
        /// </summary>
        private void DrawArrow(RectangleF drawRect, Graphics g)
        {
            // Antialiases the corner arcs and the slanted edges of the head.
            g.SmoothingMode = SmoothingMode.HighQuality;
            DrawBackground(drawRect, g);

            PointF[] points = GetArrowPoints(drawRect);
            using (SolidBrush brushFill = new SolidBrush(ArrowFillColor))
                g.FillPolygon(brushFill, points);
            using (Pen penFill = new Pen(ArrowLineColor))
                g.DrawPolygon(penFill, points);
        }

        /// <summary>
        /// For a 42x136 rect at the origin this gives (2,2) with size 38x132; a rect under 4 pixels
        /// wide or high yields a negative size, which is passed on unchanged.
        /// </summary>
        private RectangleF GetBackgroundPaddedRect(RectangleF drawRect)
        {
            RectangleF paddedRect = new RectangleF(
                new PointF(drawRect.Left + PADDING_BACKGROUND_HORIZONTAL, drawRect.Top + PADDING_BACKGROUND_VERTICAL),
                new SizeF(drawRect.Width - (PADDING_BACKGROUND_HORIZONTAL * 2), drawRect.Height - (PADDING_BACKGROUND_VERTICAL * 2)));
            return paddedRect;
        }

        /// <summary>
        /// Builds a clockwise path of four edges joined by quarter arcs, starting after the
        /// top-left corner; GraphicsPath links each added segment to the previous one.
        /// </summary>
        private void DrawBackground(RectangleF drawRect, Graphics g)
        {
            using (SolidBrush backgroundFillBrush = new SolidBrush(ControlColor))
                g.FillRectangle(backgroundFillBrush, drawRect);
            using (GraphicsPath rndcornerPath = new GraphicsPath())
            {
                RectangleF paddedRect = GetBackgroundPaddedRect(drawRect);
                rndcornerPath.AddLine(
                    new PointF(paddedRect.X + BACKGROUND_ROUNDEDCORNER_RADIUS, paddedRect.Top),
                    new PointF(paddedRect.Right - BACKGROUND_ROUNDEDCORNER_RADIUS, paddedRect.Top));
                // GDI+ angles run clockwise from the x axis, so 270 to 360 turns from the top edge
                // down onto the right edge.
                rndcornerPath.AddArc(
                    new RectangleF(
                        new PointF(paddedRect.Right - BACKGROUND_ROUNDEDCORNER_RADIUS * 2, paddedRect.Top),
                        new SizeF(BACKGROUND_ROUNDEDCORNER_RADIUS * 2, BACKGROUND_ROUNDEDCORNER_RADIUS * 2)),
                    270, 90);
                rndcornerPath.AddLine(
                    new PointF(paddedRect.Right, paddedRect.Top + BACKGROUND_ROUNDEDCORNER_RADIUS),
                    new PointF(paddedRect.Right, paddedRect.Bottom - BACKGROUND_ROUNDEDCORNER_RADIUS));
                rndcornerPath.AddArc(
                    new RectangleF(
                        new PointF(paddedRect.Right - BACKGROUND_ROUNDEDCORNER_RADIUS * 2, paddedRect.Bottom - BACKGROUND_ROUNDEDCORNER_RADIUS * 2),
                        new SizeF(BACKGROUND_ROUNDEDCORNER_RADIUS * 2, BACKGROUND_ROUNDEDCORNER_RADIUS * 2)),
                    0, 90);
                rndcornerPath.AddLine(
                    new PointF(paddedRect.Right - BACKGROUND_ROUNDEDCORNER_RADIUS, paddedRect.Bottom),
                    new PointF(paddedRect.X + BACKGROUND_ROUNDEDCORNER_RADIUS, paddedRect.Bottom));
                rndcornerPath.AddArc(
                    new RectangleF(
                        new PointF(paddedRect.Left, paddedRect.Bottom - BACKGROUND_ROUNDEDCORNER_RADIUS * 2),
                        new SizeF(BACKGROUND_ROUNDEDCORNER_RADIUS * 2, BACKGROUND_ROUNDEDCORNER_RADIUS * 2)),
                    90, 90);
                rndcornerPath.AddLine(
                    new PointF(paddedRect.Left, paddedRect.Bottom - BACKGROUND_ROUNDEDCORNER_RADIUS),
                    new PointF(paddedRect.Left, paddedRect.Top + BACKGROUND_ROUNDEDCORNER_RADIUS));
                // Ends at (Left + radius, Top), the first line's start, so the outline meets
                // itself.
                rndcornerPath.AddArc(
                    new RectangleF(
                        new PointF(paddedRect.Left, paddedRect.Top), 
                        new SizeF(BACKGROUND_ROUNDEDCORNER_RADIUS * 2, BACKGROUND_ROUNDEDCORNER_RADIUS * 2)),
                    180, 90);

                // Filling before stroking keeps the border from being painted over.
                using (SolidBrush backgroundFillBrush = new SolidBrush(BackgroundFillColor))
                    g.FillPath(backgroundFillBrush, rndcornerPath);
                using (Pen penBackgroudrLine = new Pen(BackgroundLineColor))
                    g.DrawPath(penBackgroudrLine, rndcornerPath);
            }
        }

        /// <summary>
        /// Returns seven points: the shaft's outer top and bottom, the shaft bottom at the join,
        /// the head's lower corner, the tip, the head's upper corner, and the shaft top at the
        /// join. The polygon calls close the last point back to the first. For Left the shaft sits
        /// at the left padding and the tip at the right; any other direction mirrors every x.
        /// </summary>
        private PointF[] GetArrowPoints(RectangleF drawRect)
        {
            // shrink the drawRect for background
            drawRect = GetBackgroundPaddedRect(drawRect);

            List<PointF> points = new List<PointF>();

            // With a 42x136 rect the padded rect is (2,2) 38x132, giving left and right 3.8, top
            // and bottom 39.6, wide 23.76, thin 22.44, and shaft width (38 - 7.6) * 0.42 = 12.768.
            float left = drawRect.Width * ScrollArrow.PADDING_LEFTPERCENT;
            float right = drawRect.Width * ScrollArrow.PADDING_RIGHTPERCENT;
            float bottom = drawRect.Height * ScrollArrow.PADDING_BOTTOMPERCENT;
            float top = drawRect.Height * ScrollArrow.PADDING_TOPPERCENT;
            float arrowShaftHeightWide = drawRect.Height * ScrollArrow.ARROW_SHAFTHEIGHTWIDEPERCENT;
            float arrowShaftHeightThin = drawRect.Height * ScrollArrow.ARROW_SHAFTHEIGHTTHINPERCENT;
            float arrowShaftWidth = (drawRect.Width - (left + right)) * ARROW_SHAFTWIDTHPERCENT;
            // Centres the wide height vertically: 2 + (132 - 23.76) / 2 = 56.12.
            float curY = drawRect.Top + (drawRect.Height - arrowShaftHeightWide) / 2;
            // The shaft's outer end is 2 + 3.8 = 5.8 for Left, otherwise 40 - 3.8 = 36.2.
            float curX = this.ScrollArrowDirection == ScrollArrowDirection.Left ? drawRect.Left + left : drawRect.Right - left;

            //Starting point
            points.Add(new PointF(curX, curY));

            //Left edge - arrow shaft
            curY += arrowShaftHeightWide;
            points.Add(new PointF(curX, curY));    //to arrow bottom left
            // Rises by half the wide/thin difference (0.66) to 79.22, so the shaft narrows equally
            // top and bottom.
            curY -= (arrowShaftHeightWide - arrowShaftHeightThin) / 2;
            // Steps one shaft width toward the tip, to 18.568 for Left.
            curX = this.ScrollArrowDirection == ScrollArrowDirection.Left ? curX + arrowShaftWidth : curX - arrowShaftWidth;
            points.Add(new PointF(curX, curY));     //to arrow shaft right
            // The head's lower corner sits the bottom padding above the padded bottom: 2 + 132 -
            // 39.6 = 94.4.
            curY = drawRect.Top + (drawRect.Height - bottom);
            points.Add(new PointF(curX, curY));    //to arrow bottom

            // bottom point
            curY = drawRect.Top + drawRect.Height / 2;
            // The tip sits at the vertical centre (68), the right padding in from the far side:
            // 36.2 for Left.
            curX = this.ScrollArrowDirection == ScrollArrowDirection.Left ? drawRect.Right - right : drawRect.Left + right;
            points.Add(new PointF(curX, curY));    //to arrow bottom right

            // top arrow header point
            curX = this.ScrollArrowDirection == ScrollArrowDirection.Left ? drawRect.Left + left + arrowShaftWidth : drawRect.Right - left - arrowShaftWidth;
            // Shares the join x and sits the top padding below the top (41.6), so the head spans
            // 41.6 to 94.4 around 68.
            curY = drawRect.Top + top;
            points.Add(new PointF(curX, curY)); // top right

            // top arrow point
            curY = drawRect.Top + (drawRect.Height - arrowShaftHeightThin) / 2;
            // The thin height centred gives 56.78, matching the 79.22 bottom at the join.
            points.Add(new PointF(curX, curY)); // top right

            return points.ToArray();
        }

        /// <summary>
        /// Disposes the component container only on explicit disposal, not from the finalizer, then
        /// lets the base class clean up.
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
        /// Double buffering avoids flicker from the layered fills; the default size is 42 by 136.
        /// ResumeLayout(false) applies the batched changes without forcing a layout pass.
        /// </summary>
        private void InitializeComponent()
        {
            SuspendLayout();
            this.DoubleBuffered = true;
            this.Name = nameof(ZalriRix.MasterBuilder.CodePort.Controls.ScrollArrow);
            this.Size = new System.Drawing.Size(42, 136);
            ResumeLayout(false);
        }
    }
}
