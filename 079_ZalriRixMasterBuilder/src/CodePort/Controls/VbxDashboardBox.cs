/*
 * A Label that paints overlapping sibling labels onto its own background and shows a dashed border
 * while the mouse is over it. On the first background paint it collects sibling labels whose
 * bounds intersect its own, skipping those tagged "ND", and keeps that list. Each background paint
 * draws their text in their font, color and horizontal alignment into an offscreen bitmap in local
 * coordinates, then draws the bitmap at the origin. OnPaint then adds a dashed rectangle inset by
 * one pixel.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;


namespace ZalriRix.MasterBuilder.CodePort.Controls
{
    public class VbxDashboardBox : Label
    {
        #region private members

        /// <summary>
        /// Set by mouse enter and cleared by mouse leave; it chooses the border pen color in
        /// OnPaint.
        /// </summary>
        private bool mBorderOn;
        /// <summary>
        /// Filled by FindPseudoChildren and not rebuilt later, so siblings that move or are added
        /// afterwards are not picked up.
        /// </summary>
        private List<Label> mChildList;

        #endregion

        #region constructors

        public VbxDashboardBox()
        {
            mChildList = new List<Label>();
        }

        #endregion

        #region private methods

        protected override void OnCreateControl()
        {
            base.OnCreateControl();
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            base.OnMouseEnter(e);

            mBorderOn = true;

            // Repainting here makes the border appear or disappear as soon as the pointer crosses
            // the edge.
            Invalidate();
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);

            mBorderOn = false;

            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            Rectangle itemRect = ClientRectangle;

            // The rectangle is inset so all four dashed sides stay inside the client area.
            // Example: a 100×30 client becomes (1, 1, 98, 28), and its right edge is drawn at x =
            // 99.
            itemRect.Inflate(-1, -1);

            // When not hovered, the dashes are drawn in BackColor, so the border blends into the
            // background.
            using (Pen redPen = new Pen(mBorderOn ? ForeColor : BackColor))
            {
                float[] dashValues = { 3, 3 };
                redPen.DashPattern = dashValues;

                e.Graphics.DrawRectangle(redPen, itemRect);
            }
        }

        private StringFormat GetStringFormat(Label l)
        {
            StringFormat result = new StringFormat(StringFormat.GenericDefault);
            ContentAlignment a = l.TextAlign;
            // Only horizontal alignment is mapped; the vertical part of TextAlign is ignored, and
            // the Left alignments fall through to Near.
            switch (a)
            {
                case ContentAlignment.BottomRight:
                case ContentAlignment.MiddleRight:
                case ContentAlignment.TopRight:
                    result.Alignment = StringAlignment.Far;
                    break;
                case ContentAlignment.BottomCenter:
                case ContentAlignment.MiddleCenter:
                case ContentAlignment.TopCenter:
                    result.Alignment = StringAlignment.Center;
                    break;
                default:
                    result.Alignment = StringAlignment.Near;
                    break;
            }
            return result;
        }

        private void FindPseudoChildren()
        {
            // The scan runs only while the list is empty, so if no sibling overlaps, the scan
            // repeats on every background paint.
            if (mChildList.Count <= 0)
            {
                Rectangle rText = new Rectangle(Location, Size);
                Control parent = this.Parent;
                if (parent != null)
                {
                    foreach (Control c in parent.Controls)
                    {
                        if (!ReferenceEquals(c, this) && c is Label)
                        {
                            // A sibling whose Tag text is exactly "ND" (case-sensitive) is left
                            // out of the overlay.
                            if (c.Tag == null || string.Compare(c.Tag.ToString(), "ND") != 0)
                            {
                                Rectangle rLabel = new Rectangle(c.Location, c.Size);
                                // Both rectangles come from Location and Size in the parent's
                                // client coordinates, so the overlap test compares like with like.
                                if (!Rectangle.Intersect(rText, rLabel).IsEmpty)
                                {
                                    mChildList.Add((Label)c);
                                }
                            }
                        }
                    }
                }
            }
        }

        protected override void OnPaintBackground(PaintEventArgs pevent)
        {
            base.OnPaintBackground(pevent);

            // this is a fairly expensive operation to repeat, so only do it the first time
            FindPseudoChildren();

            // The new bitmap starts transparent, so only the drawn text and lines cover the
            // background the base class already painted.
            Bitmap thisBitmap = new Bitmap(Size.Width, Size.Height);

            try
            {
                Graphics g = Graphics.FromImage(thisBitmap);

                Rectangle rTopLevel = new Rectangle(Location, Size);
                foreach (Label l in mChildList)
                {
                    // get the local pseudo-child rect, to match the parent rect (layout)
                    Rectangle rLabel = new Rectangle(l.Location, l.Size);
                    // Converts parent coordinates to this control's coordinates. Example: a box at
                    // (10, 20) and a child at (15, 25) sized 40×12 give rDraw (5, 5, 40, 12).
                    RectangleF rDraw = new RectangleF(rLabel.X - rTopLevel.X, rLabel.Y - rTopLevel.Y, rLabel.Width, rLabel.Height);
                    StringFormat sf = GetStringFormat(l);
                    g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAliasGridFit;
                    using (SolidBrush sb = new SolidBrush(l.ForeColor))
                    {
                        g.DrawString(l.Text, l.Font, sb, rDraw, sf);
                    }
                    // hack for status boxes with a 1px height
                    if (l.Height == 1)
                    {
                        // A label one pixel high is drawn as a line in its BackColor. Example:
                        // width 40 at local (5, 5) gives a line from (5, 5) to (45, 5).
                        using (Pen p = new Pen(l.BackColor, 1))
                        {
                            Rectangle r = new Rectangle((int)rDraw.X, (int)rDraw.Y, (int)rDraw.Width, (int)rDraw.Height);
                            if (r.Height <= 1)
                            {
                                g.DrawLine(p, r.Location, new Point(r.X + r.Width, r.Y));
                            }
                            else
                            {
                                r.Height -= 1;
                                g.DrawRectangle(p, r);
                            }
                        }
                    }
                }
                
                // just straight blit the underrendered image
                pevent.Graphics.DrawImage(thisBitmap, new Point(0, 0));
            }
            finally
            {
                thisBitmap?.Dispose();
            }
        }

        #endregion
    }
}
