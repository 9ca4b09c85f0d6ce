/*
 * Holds one color swatch's fill color, border colors, selection and hover flags and rectangle, and
 * paints it as a rounded square onto a Graphics surface. DrawRect must be set first, because the
 * one-argument Draw and HitTest both read only that stored rectangle.
 */
using System.Drawing;
using ZalriRix.MasterBuilder.UIManagement.Drawing;
namespace ZalriRix.MasterBuilder.UIManagement
{
    public class ColorSquare
    {
        /// <summary>
        /// The fill and the border use the same radius so that their outlines line up.
        /// </summary>
        private static readonly int ROUNDED_CORNER_RADIUS = 2;
        private static readonly int BORDER_PEN_WIDTH_NORMAL = 1;
        /// <summary>
        /// This width applies whenever the square is selected or hovered.
        /// </summary>
        private static readonly int BORDER_PEN_WIDTH_SELECTED = 3;

        private Color _color;
        private bool _isSelected;
        /// <summary>
        /// The default Rectangle is empty, so until it is set, Draw(g) paints nothing and HitTest
        /// returns false.
        /// </summary>
        private Rectangle _drawRect;
        private bool _isMouseHovered;
        private Color _borderColor = Color.Black;
        private Color _borderHighlightColor = Color.Blue;

        public ColorSquare()
        {
        }
        public Color Color { get { return this._color; }
            set { this._color = value; }
        }
        public Color BorderColor { get { return this._borderColor; }
            set { this._borderColor = value; }
        }
        public Color BorderHighlightColor { get { return this._borderHighlightColor; }
            set { this._borderHighlightColor = value; }
        }
        public bool IsSelected { get { return this._isSelected; }
            set { this._isSelected = value; }
        }
        public bool IsMouseHovered { get { return this._isMouseHovered; }
            set { this._isMouseHovered = value; }
        }
        public Rectangle DrawRect { get { return this._drawRect; }
            set { this._drawRect = value; }
        }
        public void Draw(Graphics g)
        {
            Draw(g, DrawRect);
        }
        public bool HitTest(Point hitPoint)
        {
            // Contains includes the left and top edges but excludes the right and bottom edges, so
            // with DrawRect (10,10,20,20) the point (30,15) misses.
            return DrawRect.Contains(hitPoint);
        }
        public void Draw(Graphics g, Rectangle drawRect)
        {
            // An empty rectangle returns before any brush or pen is created.
            if (drawRect.IsEmpty)
            {
                return;
            }
            // The fill is drawn first so that the border painted after it sits on top.
            using (SolidBrush backgroundBrush = new SolidBrush(Color))
            {
                RoundedRectangle.FillRoundedRectangle(g, backgroundBrush, drawRect, ROUNDED_CORNER_RADIUS);
            }

            // Hover alone gets the same highlight border as selection.
            if (IsSelected || IsMouseHovered)
            {
                using (SolidBrush highlightBorderBrush = new SolidBrush(BorderHighlightColor))
                using (Pen highlightBorderPen = new Pen(highlightBorderBrush, BORDER_PEN_WIDTH_SELECTED))
                {
                    RoundedRectangle.DrawRoundedRectangle(g, highlightBorderPen, drawRect, ROUNDED_CORNER_RADIUS);
                }
            }
            else
            {
                using (SolidBrush normalBorderBrush = new SolidBrush(BorderColor))
                using (Pen normalBorderPen = new Pen(normalBorderBrush, BORDER_PEN_WIDTH_NORMAL))
                {
                    RoundedRectangle.DrawRoundedRectangle(g, normalBorderPen, drawRect, ROUNDED_CORNER_RADIUS);
                }
            }
        }
    }
}
