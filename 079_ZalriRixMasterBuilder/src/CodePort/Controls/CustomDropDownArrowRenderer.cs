/*
 * Replaces the toolstrip's arrow drawing with a small filled triangle for drop-down buttons and
 * leaves every other item to the stock professional renderer. The triangle is built from three
 * points around the middle of the arrow rectangle. Its size follows the global DPI factor and it
 * points in the requested direction.
 */
using System.Windows.Forms;
using System.Drawing;

namespace ZalriRix.MasterBuilder.CodePort.Controls
{
    internal class CustomDropDownArrowRenderer : ToolStripProfessionalRenderer
    {
        protected override void OnRenderArrow(ToolStripArrowRenderEventArgs e)
        {
            // Draw arrow only if item has drop down.
            if (e.Item.GetType() != typeof(ToolStripDropDownButton))
            {
                // The check compares exact types, so items whose type only derives from
                // ToolStripDropDownButton also get the base rendering.
                base.OnRenderArrow(e);
                return;
            }

            Graphics g = e.Graphics;
            Rectangle r = e.ArrowRectangle;

            using (Brush arrowBrush = new SolidBrush(e.ArrowColor))
            {
                // The centre is moved 2 pixels left of the rectangle's middle; for a 10x16
                // rectangle at the origin, middle is (3, 8).
                Point middle = new Point(r.Left + r.Width / 2 - 2, r.Top + r.Height / 2);
                Point[] arrows;
                // Half-width and half-height of the triangle are truncated to whole pixels, so a
                // dpiFactor of 1.5 gives 3.
                int arrowWidth = (int)(2 * GlobalConstants.dpiFactor);
                int arrowHeight = (int)(2 * GlobalConstants.dpiFactor);

                switch (e.Direction)
                {
                    case ArrowDirection.Up:
                        arrows = new Point[] { new Point(middle.X - arrowWidth, middle.Y +arrowHeight), 
                                            new Point(middle.X + arrowWidth, middle.Y + arrowHeight),
                                            new Point(middle.X, middle.Y - arrowHeight - 1)};
                        break;
                    case ArrowDirection.Left:
                        arrows = new Point[] { new Point(middle.X + arrowWidth, middle.Y - arrowHeight), 
                                            new Point(middle.X + arrowWidth, middle.Y + arrowHeight),
                                            new Point(middle.X - arrowWidth - 1, middle.Y)};
                        break;
                    case ArrowDirection.Right:
                        arrows = new Point[] { new Point(middle.X - arrowWidth, middle.Y - arrowHeight), 
                                            new Point(middle.X - arrowWidth, middle.Y + arrowHeight),
                                            new Point(middle.X + arrowWidth - 1, middle.Y)};
                        break;
                    case ArrowDirection.Down:
                    default:
                        // Down and any unlisted direction share this shape; with middle (3, 8) and
                        // size 2 the points are (1, 6), (5, 6) and (3, 9), so the tip sits one
                        // pixel short of the full height.
                        arrows = new Point[] { new Point(middle.X - arrowWidth, middle.Y - arrowHeight), 
                                            new Point(middle.X + arrowWidth, middle.Y - arrowHeight),
                                            new Point(middle.X, middle.Y + arrowHeight - 1)};
                        break;
                }
                // Anti-aliasing is set on the event's Graphics, which is the same object as g, and
                // it stays set for any later drawing on it.
                e.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
                // Draw arrows
                g.FillPolygon(arrowBrush, arrows);
            }
        }
    }
}
