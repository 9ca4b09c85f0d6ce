using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Text;
using System.Windows.Forms;

namespace ZalriRix.MasterBuilder.UIManagement.Drawing
{
    public static class DrawingHelpers
    {
        /// <summary>
        /// Inset on every side of the swatch, so a cell must be wider and taller than 6 pixels
        /// before anything is drawn.
        /// </summary>
        private static readonly int COLORCELL_COLORBOX_PADDING = 3;
        private static readonly int COLORCELL_TEXT_PADDING_LEFT = 2;
        /// <summary>
        /// Swatch width follows the screen scale, e.g. 20 at a factor of 1.0 and 30 at 1.5; a
        /// narrower cell clips it to its own inner width.
        /// </summary>
        private static readonly int COLORCELL_COLORBOX_WIDTH = (int)(20 * GlobalConstants.dpiFactor);
        private static readonly int COLORCELL_COLORBOX_ROUNDEDCORNERRADIUS = 2;

        /// <summary>
        /// Get the PrettyPrint version of a color
        /// </summary>
        /// <param name="knownColor"></param>
        /// <returns></returns>
        public static string GetKnownColorPrettyPrint(this Color knownColor)
        {
            // Custom colours have no enum name to split, so they print as an empty label and the
            // swatch is drawn without text.
            if (!knownColor.IsKnownColor)
            {
                return string.Empty;
            }

            char[] chars = knownColor.Name.ToCharArray();
            StringBuilder sb = new StringBuilder();
            foreach (char c in chars)
            {
                // Inserts a space before each capital after the first, so "LightSeaGreen" becomes
                // "Light Sea Green"; the first capital never gets a leading space.
                if (Char.IsUpper(c) && sb.Length > 0)
                {
                    sb.Append(" ");
                }
                sb.Append(c);
            }
            return sb.ToString();
        }

        /// <summary>
        /// Finds a known color from an existing color
        /// </summary>
        /// <param name="c"></param>
        /// <returns></returns>
        public static Color FindKnownColor(this Color c)
        {
            // Already-named, empty and partly transparent colours are returned unchanged, since
            // only fully opaque values can equal a named colour's ARGB.
            if (c.IsKnownColor || c.IsEmpty || c.A != 255)
            {
                return c;
            }

            // Walks the whole KnownColor enum, so the first non-system name with the same ARGB
            // wins when several names share a value.
            Array colors = Enum.GetValues(typeof(KnownColor));
            foreach (KnownColor colrec in colors)
            {
                Color knownColorTest = Color.FromKnownColor(colrec);
                // System colours are skipped because their values come from the current Windows
                // theme rather than a fixed RGB.
                if (!knownColorTest.IsSystemColor && c.ToArgb() == knownColorTest.ToArgb())
                {
                    return knownColorTest;
                }
            }

            return c;
        }

        /// <summary>
        /// Create a database string format for colors. Since AL2 only knows about KnownColors it's safer to save them off as RGB
        /// </summary>
        /// <param name="c"></param>
        /// <returns></returns>
        public static string ToDatabaseString(this Color c)
        {
            // Alpha first, then red, green and blue, joined by pipes; opaque red is stored as
            // "255|255|0|0". GetCompanyColorFromDBString reads fields in this order.
            return $"{c.A}|{c.R}|{c.G}|{c.B}";
        }

        /// <summary>
        /// Checks the GlobalConstants vs. the string from the database and returns the correct color for a company background
        /// </summary>
        /// <param name="dbColorString"></param>
        /// <returns></returns>
        public static Color GetCompanyColorFromDBString(string dbColorString)
        {
            Color c = GlobalConstants.DefaultCompanyBackgroundColor;

            // An empty string skips parsing and falls to the default colours below; a null string
            // throws here.
            if (dbColorString.Length > 0)
            {
                // Anything but exactly four fields is ignored; a field that is not an integer
                // throws, and a value outside 0 to 255 makes FromArgb throw.
                string[] args = dbColorString.Split(char.Parse("|"));
                if (args.Length == 4)
                {
                    int a = Int32.Parse(args[0]);
                    int r = Int32.Parse(args[1]);
                    int g = Int32.Parse(args[2]);
                    int b = Int32.Parse(args[3]);
                    c = Color.FromArgb(a, r, g, b).FindKnownColor();
                    // A stored colour is used only if it matches a named colour; any other RGB
                    // value falls through to the defaults below.
                    if (c.IsKnownColor)
                    {
                        return c;
                    }
                }
            }

            // Archive companies get their own default so an unmatched or missing stored colour
            // still sets them apart.
            if (GlobalConstants.IsArchiveCompany)
            {
                return GlobalConstants.DefaultArchiveBackgroundColor;
            }

            return GlobalConstants.DefaultCompanyBackgroundColor;
        }

        /// <summary>
        /// Uses the brightness of a color to determine if light text should be used with it. Used for color picker on grid
        /// </summary>
        /// <param name="c"></param>
        /// <returns></returns>
        public static bool UseLightColorText(this Color c)
        {
            float brightness = c.GetBrightness();
            // GetBrightness runs 0 to 1; at 0.42 or below, light text is used for contrast, so
            // pure black at 0 gets light text and white at 1 gets dark text.
            if (brightness > 0.42)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Draws a color in a cell. Used for color picker on grid
        /// </summary>
        /// <param name="c"></param>
        public static void DrawKnownColor(this Color c, Graphics graphics, Rectangle drawRect, Color textColor, Font font, StringFormat stringFormat)
        {
            // A cell no larger than twice the padding would give a swatch of zero or negative
            // size, so nothing is drawn at all.
            if (drawRect.Height > (COLORCELL_COLORBOX_PADDING * 2) && drawRect.Width > (COLORCELL_COLORBOX_PADDING * 2))
            {
                //Fill in rectangle
                Rectangle colorRect = new Rectangle(drawRect.X + COLORCELL_COLORBOX_PADDING, drawRect.Y + COLORCELL_COLORBOX_PADDING, Math.Min(drawRect.Width - (COLORCELL_COLORBOX_PADDING * 2), COLORCELL_COLORBOX_WIDTH), drawRect.Height - (COLORCELL_COLORBOX_PADDING * 2));
                using (SolidBrush brush = new SolidBrush(c))
                {
                    // Fill is drawn before the outline so the stroke in the text colour stays
                    // visible on the swatch edge.
                    graphics.FillRoundedRectangle(brush, colorRect, COLORCELL_COLORBOX_ROUNDEDCORNERRADIUS);
                }
                //Stroke rect
                using (Pen pen = new Pen(textColor))
                {
                    graphics.DrawRoundedRectangle(pen, colorRect, COLORCELL_COLORBOX_ROUNDEDCORNERRADIUS);
                }
                if (drawRect.Width > colorRect.Width + COLORCELL_TEXT_PADDING_LEFT)
                {
                    // The text starts to the right of the swatch plus its left inset and the text
                    // gap; with a 20-pixel swatch that is 3 + 2 + 20 = 25 pixels from the cell's
                    // left edge.
                    Rectangle textDrawRect = new Rectangle(drawRect.X + colorRect.Width + COLORCELL_COLORBOX_PADDING + COLORCELL_TEXT_PADDING_LEFT, drawRect.Y, drawRect.Width - (colorRect.Width + COLORCELL_COLORBOX_PADDING + COLORCELL_TEXT_PADDING_LEFT), drawRect.Height);
                    string colorText = c.GetKnownColorPrettyPrint();
                    //Draw text
                    DrawColorText(colorText, textColor, graphics, textDrawRect, font, stringFormat);
                }
            }
        }

        /// <summary>
        /// Draw color text
        /// </summary>
        /// <param name="text"></param>
        /// <param name="foreColor"></param>
        /// <param name="graphics"></param>
        /// <param name="drawRect"></param>
        /// <param name="font"></param>
        /// <param name="stringFormat"></param>
        private static void DrawColorText(string text, Color foreColor, Graphics graphics, Rectangle drawRect, Font font, StringFormat stringFormat)
        {
            if (!string.IsNullOrEmpty(text))
            {
                // Insets the text 3 pixels on each side and 1 pixel from the top.
                RectangleF textDrawRect = new RectangleF(drawRect.X + 3, drawRect.Y + 1, drawRect.Width - 6, drawRect.Height - 1);
                float hDelta = textDrawRect.Height;
                RectangleF lineRect = textDrawRect;
                lineRect.Height = hDelta;
                using (SolidBrush brush = new SolidBrush(foreColor))
                {
                    graphics.DrawString(text, font, brush, lineRect, stringFormat);
                }
                lineRect.Y += hDelta;
            }
        }

        /// <summary>
        /// Helper Method for generating Rich Chart Text Title
        /// </summary>
        /// <param name="title"></param>
        /// <param name="chartTitleTopFont"></param>
        /// <param name="chartWidth"></param>
        /// <param name="chartMarginLeft"></param>
        /// <param name="chartMarginRight"></param>
        /// <returns></returns>
        public static string TrimTitleString(string title, Font chartTitleTopFont, int chartWidth, int chartMarginLeft, int chartMarginRight)
        {
            bool trimmed = false;
            // A throwaway Panel supplies a Graphics object only so the text can be measured before
            // the chart exists.
            using (Panel measurePanel = new Panel())
            using (Graphics g = measurePanel.CreateGraphics())
            {
                // Only half the chart width, less doubled margins and 8 pixels, is allowed; a 400
                // wide chart with margins of 10 gives 200 - 20 - 20 - 8 = 152.
                var maxwidth = (chartWidth / 2) - (chartMarginLeft * 2) - (chartMarginRight * 2) - 8;
                // When the margins use up all the room, the title is returned whole rather than
                // cut to nothing.
                if (maxwidth <= 0)
                {
                    return title;
                }
                // Removes one character per measurement until the title fits; the ellipsis added
                // afterwards is not measured, so the result can run slightly past the limit.
                while ((int)g.MeasureString(title, chartTitleTopFont).Width > maxwidth)
                {
                    title = title.Substring(0, title.Length - 1);
                    trimmed = true;
                }
                if (trimmed)
                {
                    title = title + "...";
                }
                return title;
            }
        }
    }

    public static class RoundedRectangle
    {
        /// <summary>
        /// Create a rounded rectangle
        /// </summary>
        /// <param name="g"></param>
        /// <param name="pen"></param>
        /// <param name="drawRect"></param>
        /// <param name="radius"></param>
        public static void DrawRoundedRectangle(this Graphics g, Pen pen, Rectangle drawRect, int radius)
        {
            DrawRoundedRectangle(g, pen, drawRect, radius, RoundedRectangleCorners.TopLeft | RoundedRectangleCorners.TopRight | RoundedRectangleCorners.BottomLeft | RoundedRectangleCorners.BottomRight);
        }

        /// <summary>
        /// Create a rounded rectangle
        /// </summary>
        /// <param name="g"></param>
        /// <param name="pen"></param>
        /// <param name="drawRect"></param>
        /// <param name="radius"></param>
        /// <param name="corners"></param>
        public static void DrawRoundedRectangle(this Graphics g, Pen pen, Rectangle drawRect, int radius, RoundedRectangleCorners corners)
        {
            // The radius is clamped first so the arcs can never overlap on a small rectangle.
            radius = CalcRadius(radius, drawRect);

            //If the radius is greater than 0 draw the rounded rectangle. Otherwise we will just draw an actual rectangle
            if (radius > 0)
            {
                var roundedRectPath = GetRoundedRectangle(drawRect, radius, corners);
                g.DrawPath(pen, roundedRectPath);
            }
            else
            {
                g.DrawRectangle(pen, drawRect);
            }
        }

        /// <summary>
        /// Fill a rounded rectangle
        /// </summary>
        /// <param name="g"></param>
        /// <param name="brush"></param>
        /// <param name="drawRect"></param>
        /// <param name="radius"></param>
        public static void FillRoundedRectangle(this Graphics g, Brush brush, Rectangle drawRect, int radius)
        {
            FillRoundedRectangle(g, brush, drawRect, radius, RoundedRectangleCorners.TopLeft | RoundedRectangleCorners.TopRight | RoundedRectangleCorners.BottomLeft | RoundedRectangleCorners.BottomRight);
        }

        /// <summary>
        /// Fill a rounded rectangle
        /// </summary>
        /// <param name="g"></param>
        /// <param name="brush"></param>
        /// <param name="drawRect"></param>
        /// <param name="radius"></param>
        /// <param name="corners"></param>
        public static void FillRoundedRectangle(this Graphics g, Brush brush, Rectangle drawRect, int radius, RoundedRectangleCorners corners)
        {
            radius = CalcRadius(radius, drawRect);

            //If the radius is greater than 0 draw the rounded rectangle. Otherwise we will just draw an actual rectangle
            if (radius > 0)
            {
                var roundedRectPath = GetRoundedRectangle(drawRect, radius, corners);
                g.FillPath(brush, roundedRectPath);
            }
            else
            {
                g.FillRectangle(brush, drawRect);
            }
        }

        /// <summary>
        /// Create a rounded rectangle
        /// </summary>
        /// <param name="g"></param>
        /// <param name="pen"></param>
        /// <param name="drawRect"></param>
        /// <param name="radius"></param>
        public static void DrawRoundedRectangleF(this Graphics g, Pen pen, RectangleF drawRect, float radius)
        {
            DrawRoundedRectangleF(g, pen, drawRect, radius, RoundedRectangleCorners.TopLeft | RoundedRectangleCorners.TopRight | RoundedRectangleCorners.BottomLeft | RoundedRectangleCorners.BottomRight);
        }

        /// <summary>
        /// Create a rounded rectangle
        /// </summary>
        /// <param name="g"></param>
        /// <param name="pen"></param>
        /// <param name="drawRect"></param>
        /// <param name="radius"></param>
        /// <param name="corners"></param>
        public static void DrawRoundedRectangleF(this Graphics g, Pen pen, RectangleF drawRect, float radius, RoundedRectangleCorners corners)
        {
            radius = CalcRadiusF(radius, drawRect);

            //If the radius is greater than 0 draw the rounded rectangle. Otherwise we will just draw an actual rectangle
            if (radius > 0)
            {
                var roundedRectPath = GetRoundedRectangleF(drawRect, radius, corners);
                g.DrawPath(pen, roundedRectPath);
            }
            else
            {
                g.DrawRectangle(pen, drawRect.X, drawRect.Y, drawRect.Width, drawRect.Height);
            }
        }

        /// <summary>
        /// Fill a rounded rectangle
        /// </summary>
        /// <param name="g"></param>
        /// <param name="brush"></param>
        /// <param name="drawRect"></param>
        /// <param name="radius"></param>
        public static void FillRoundedRectangleF(this Graphics g, Brush brush, RectangleF drawRect, float radius)
        {
            FillRoundedRectangleF(g, brush, drawRect, radius, RoundedRectangleCorners.TopLeft | RoundedRectangleCorners.TopRight | RoundedRectangleCorners.BottomLeft | RoundedRectangleCorners.BottomRight);
        }

        /// <summary>
        /// Fill a rounded rectangle
        /// </summary>
        /// <param name="g"></param>
        /// <param name="brush"></param>
        /// <param name="drawRect"></param>
        /// <param name="radius"></param>
        /// <param name="corners"></param>
        public static void FillRoundedRectangleF(this Graphics g, Brush brush, RectangleF drawRect, float radius, RoundedRectangleCorners corners)
        {
            radius = CalcRadiusF(radius, drawRect);

            //If the radius is greater than 0 draw the rounded rectangle. Otherwise we will just draw an actual rectangle
            if (radius > 0)
            {
                var roundedRectPath = GetRoundedRectangleF(drawRect, radius, corners);
                g.FillPath(brush, roundedRectPath);
            }
            else
            {
                g.FillRectangle(brush, drawRect.X, drawRect.Y, drawRect.Width, drawRect.Height);
            }
        }

        /// <summary>
        /// Calculate radius if value is too large
        /// </summary>
        /// <param name="startRadius"></param>
        /// <param name="drawRect"></param>
        /// <returns></returns>
        private static float CalcRadiusF(float startRadius, RectangleF drawRect)
        {
            //If the radius is not possibly based on the width or height sweeping all the way around draw the round rect
            if (startRadius > drawRect.Width / 2)
            {
                startRadius = drawRect.Width / 2;
            }
            if (startRadius > drawRect.Height / 2)
            {
                startRadius = drawRect.Height / 2;
            }

            return startRadius;
        }

        /// <summary>
        /// Calculate radius if value is too large
        /// </summary>
        /// <param name="startRadius"></param>
        /// <param name="drawRect"></param>
        /// <returns></returns>
        private static int CalcRadius(int startRadius, Rectangle drawRect)
        {
            //If the radius is not possibly based on the width or height sweeping all the way around draw the round rect
            if (startRadius > drawRect.Width / 2)
            {
                startRadius = drawRect.Width / 2;
            }
            if (startRadius > drawRect.Height / 2)
            {
                startRadius = drawRect.Height / 2;
            }

            return startRadius;
        }

        /// <summary>
        /// Get GraphicsPath for rounded rectangle with supplied rect
        /// </summary>
        /// <param name="drawRect"></param>
        /// <param name="radius"></param>
        /// <returns></returns>
        private static GraphicsPath GetRoundedRectangle(Rectangle drawRect, int radius, RoundedRectangleCorners corners)
        {
            var p = new GraphicsPath();
            bool topRight = (corners & RoundedRectangleCorners.TopRight) == RoundedRectangleCorners.TopRight;
            bool topLeft = (corners & RoundedRectangleCorners.TopLeft) == RoundedRectangleCorners.TopLeft;
            bool bottomRight = (corners & RoundedRectangleCorners.BottomRight) == RoundedRectangleCorners.BottomRight;
            bool bottomLeft = (corners & RoundedRectangleCorners.BottomLeft) == RoundedRectangleCorners.BottomLeft;

            // top side
            p.AddLine(new Point(topLeft ? drawRect.X + radius : drawRect.X, drawRect.Top), new Point(topRight ? drawRect.Right - radius : drawRect.Right, drawRect.Top));
            if (topRight)
            {
                // Each arc's bounding box is twice the radius on a side and is placed inside the
                // matching corner, so it joins the two straight edges.
                p.AddArc(new Rectangle(new Point(drawRect.Right - (radius * 2), drawRect.Top), new Size(radius * 2, radius * 2)), 270.0F, 90.0F);
            }

            // right side
            p.AddLine(new Point(drawRect.Right, (topRight ? drawRect.Top + radius : drawRect.Top)), new Point(drawRect.Right, (bottomRight ? drawRect.Bottom - radius : drawRect.Bottom)));
            if (bottomRight)
            {
                p.AddArc(new Rectangle(new Point(drawRect.Right - (radius * 2), drawRect.Bottom - (radius * 2)), new Size(radius * 2, radius * 2)), 0.0F, 90.0F);
            }

            // bottom side
            p.AddLine(new Point(bottomRight ? drawRect.Right - radius : drawRect.Right, drawRect.Bottom), new Point(bottomLeft ? drawRect.X + radius : drawRect.X, drawRect.Bottom));
            if (bottomLeft)
            {
                p.AddArc(new Rectangle(new Point(drawRect.Left, drawRect.Bottom - (radius * 2)), new Size(radius * 2, radius * 2)), 90.0F, 90.0F);
            }

            // left side
            p.AddLine(new Point(drawRect.Left, (bottomLeft ? drawRect.Bottom - radius : drawRect.Bottom)), new Point(drawRect.Left, (topLeft ? drawRect.Top + radius : drawRect.Top)));
            if (topLeft)
            {
                p.AddArc(new RectangleF(new Point(drawRect.Left, drawRect.Top), new Size(radius * 2, radius * 2)), 180.0F, 90.0F);
            }
            // Closing the figure joins the last arc back to the start of the top edge, so FillPath
            // and DrawPath both see one closed outline.
            p.CloseFigure();
            return p;
        }

        /// <summary>
        /// Get GraphicsPath for rounded rectangle with supplied rect
        /// </summary>
        /// <param name="drawRect"></param>
        /// <param name="radius"></param>
        /// <returns></returns>
        private static GraphicsPath GetRoundedRectangleF(RectangleF drawRect, float radius, RoundedRectangleCorners corners)
        {
            var p = new GraphicsPath();
            bool topRight = (corners & RoundedRectangleCorners.TopRight) == RoundedRectangleCorners.TopRight;
            bool topLeft = (corners & RoundedRectangleCorners.TopLeft) == RoundedRectangleCorners.TopLeft;
            bool bottomRight = (corners & RoundedRectangleCorners.BottomRight) == RoundedRectangleCorners.BottomRight;
            bool bottomLeft = (corners & RoundedRectangleCorners.BottomLeft) == RoundedRectangleCorners.BottomLeft;

            // top side
            p.AddLine(new PointF(topLeft ? drawRect.X + radius : drawRect.X, drawRect.Top), new PointF(topRight ? drawRect.Right - radius : drawRect.Right, drawRect.Top));
            if (topRight)
            {
                p.AddArc(new RectangleF(new PointF(drawRect.Right - (radius * 2), drawRect.Top), new SizeF(radius * 2, radius * 2)), 270.0F, 90.0F);
            }

            // right side
            p.AddLine(new PointF(drawRect.Right, topRight ? drawRect.Top + radius : drawRect.Top), new PointF(drawRect.Right, bottomRight ? drawRect.Bottom - radius : drawRect.Bottom));
            if (bottomRight)
            {
                p.AddArc(new RectangleF(new PointF(drawRect.Right - (radius * 2), drawRect.Bottom - (radius * 2)), new SizeF(radius * 2, radius * 2)), 0.0F, 90.0F);
            }

            // bottom side
            p.AddLine(new PointF(bottomRight ? drawRect.Right - radius : drawRect.Right, drawRect.Bottom), new PointF(bottomLeft ? drawRect.X + radius : drawRect.X, drawRect.Bottom));
            if (bottomLeft)
            {
                p.AddArc(new RectangleF(new PointF(drawRect.Left, drawRect.Bottom - (radius * 2)), new SizeF(radius * 2, radius * 2)), 90.0F, 90.0F);
            }

            // left side
            p.AddLine(new PointF(drawRect.Left, bottomLeft ? drawRect.Bottom - radius : drawRect.Bottom), new PointF(drawRect.Left, topLeft ? drawRect.Top + radius : drawRect.Top));
            if (topLeft)
            {
                p.AddArc(new RectangleF(new PointF(drawRect.Left, drawRect.Top), new SizeF(radius * 2, radius * 2)), 180.0F, 90.0F);
            }
            p.CloseFigure();
            return p;
        }
    }
}
