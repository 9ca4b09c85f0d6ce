/*
 * Holds page size and margins in pixels, converted from inches at 96 pixels per inch, along with
 * grid and snap settings, and draws the page outline with its margin box.
 */
using System.Drawing;

namespace ZalriRix.MasterBuilder.CodePort.Controls
{
    public class Page
    {
        // Fields

        /// <summary>
        /// Pixels per inch
        /// </summary>
        private const int PIX_PER_INCH = 96;

        // Properties
        public float Width { get; set; }
        public float Height { get; set; }
        public float MarginTop { get; set; }
        public float MarginBottom { get; set; }
        public float MarginRight { get; set; }
        public float MarginLeft { get; set; }
        public string SnapPosition { get; set; }
        public bool IsGridOn { get; set; }

        // Constructors
        public Page()
        {
            // Defaults to 8.5 by 11 inches with half-inch margins, which gives 816 by 1056 pixels
            // and 48-pixel margins.
            CreateNewPage(8.5f, 11.0f, .5f, .5f, .5f, .5f);
        }

        /// <summary>
        /// Arguments are in inches, and the margin order is left, right, top, bottom.
        /// </summary>
        public Page(float Width, float Height, float LeftMargin, float RightMargin, float TopMargin, float BottomMargin)
        {
            CreateNewPage(Width, Height, LeftMargin, RightMargin, TopMargin, BottomMargin);
        }

        // Methods
        private void CreateNewPage(float width, float height, float leftMargin, float rightMargin, float topMargin, float bottomMargin)
        {
            Width = width * PIX_PER_INCH;
            Height = height * PIX_PER_INCH;
            MarginLeft = leftMargin * PIX_PER_INCH;
            MarginRight = rightMargin * PIX_PER_INCH;
            MarginTop = topMargin * PIX_PER_INCH;
            MarginBottom = bottomMargin * PIX_PER_INCH;
            IsGridOn = false;
            SnapPosition = "0/16";
        }

        /// <summary>
        /// Draws a solid black rectangle for the page edge, then a dashed blue one for the area
        /// inside the margins. The same pen is reused, so its color and dash change only after the
        /// first rectangle is drawn. With the defaults, the inner box starts at (48, 48) and
        /// measures 816 - 96 = 720 by 1056 - 96 = 960 pixels.
        /// </summary>
        internal void DrawBordersAndMargins(Graphics g)
        {
            using (Pen p = new Pen(Color.Black))
            {
                g.DrawRectangle(p, 0f, 0f, Width, Height);
                p.Color = Color.Blue;
                p.DashPattern = new float[] { 4.0f, 3.0f };
                float interiorWidth = Width - (MarginLeft + MarginRight);
                float interiorHeight = Height - (MarginTop + MarginBottom);
                g.DrawRectangle(p, MarginLeft, MarginTop, interiorWidth, interiorHeight);
            }
        }

    }
}
