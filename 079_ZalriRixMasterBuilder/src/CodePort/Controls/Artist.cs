/*
 * Renders report-layout page objects (boxes, lines, detail areas, text, image areas and pictures)
 * onto a GDI+ surface, and draws the designer's selection handles, drag rectangles and row
 * splitters. Page-level and row-level entry points filter or shift the objects and send each one
 * to DrawPageObject, which picks a drawing routine by element type; selected objects also get
 * handles from FrameObject. Text drawing decides whether the text is a replacement field, trims
 * the field name with << >> brackets to fit the object width, and turns the brackets red when the
 * width is below an estimate from an AutoSizeTextbox. The DrawCurrentObject overloads draw a shape
 * while it is being dragged, using the style properties and offsets set on this instance. The
 * resize helpers turn a mouse point into a corner point that keeps width and height in proportion.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;

using ZalriRix.ReportManager;
using ZalriRix.FileUtilities;
using ZalriRix.MasterBuilder.IO;

namespace ZalriRix.MasterBuilder.CodePort.Controls
{
    /// <summary>
    /// One instance keeps its cached image-area bitmap and its helper text box across paints, so
    /// reusing it avoids reloading the bitmap from disk.
    /// </summary>
    public class Artist
    {
        #region Class level variable

        /// <summary>
        /// Used here only to ask IsCalcField when deciding whether a text object is a replacement
        /// field.
        /// </summary>
        private CanvasManager canMan = new CanvasManager();
        /// <summary>
        /// Used only to estimate pixel widths from character counts; GetEstimatedWidth assigns the
        /// passed font to this box on every call.
        /// </summary>
        private AutoSizeTextbox astb = new AutoSizeTextbox();
        /// <summary>
        /// Filled on the first image-area draw and then handed out to every image-area object.
        /// </summary>
        private Image imageAreaPicture;

        #endregion Class level variable

        #region Properties

        /// <summary>
        /// Subtracted from the current mouse point when a whole object is dragged, so the object's
        /// top-left corner stays the same distance from the pointer.
        /// </summary>
        public int OffsetX { get; set; }
        public int OffsetY { get; set; }
        /// <summary>
        /// These style the shape drawn by the DrawCurrentObject overload that builds its own pen;
        /// BackColor is also the fill passed for a box.
        /// </summary>
        public Color ForeColor { get; set; }
        public Color BackColor { get; set; }
        public DashStyle PenDashStyle { get; set; }
        public int PenLineWidth { get; set; }

        #endregion Properties

        #region Used for redrawing page

        /// <summary>
        /// Draws the selected Page objects
        /// </summary>
        public void DrawThePageObjects(List<PageObject> objects, Graphics g, int page)
        {
            // Objects are painted in list order, so a later object covers an earlier one where
            // they overlap.
            foreach (PageObject o in objects)
            {
                // A page of -1 or lower means every object is drawn, whatever its PageNumber.
                if (page <= -1 || o.PageNumber == page)
                {
                    // Handles are drawn before the object here, while row drawing draws them after
                    // the object.
                    if (o.IsSelected)
                    {
                        FrameObject(o, g);
                    }

                    DrawPageObject(o, g);
                }
            }
        }

        #endregion Used for redrawing page

        /// <summary>
        /// Draws the row objects in the detail area
        /// </summary>
        internal void DrawTheRowObjects(List<PageObject> objects, Graphics g, int vTop, int hScroll)
        {
            foreach (PageObject o in objects)
            {
                //create clone of the element objects
                PageObject newPO = new PageObject(o);
                // The copy carries the scroll shift so the stored coordinates stay unchanged; for
                // example Top 120 with vTop 100 is drawn at 20.
                newPO.Top -= vTop;
                newPO.Left -= hScroll;

                DrawPageObject(newPO, g);

                // Selection is read from the original, but the handles are placed on the shifted
                // copy so they line up with what was just drawn.
                if (o.IsSelected)
                {
                    FrameObject(newPO, g);
                }
            }
        }

        internal void DrawPageObject(PageObject po, Graphics g)
        {
            using (Pen p = new Pen(po.ForeColor))
            {
                p.DashStyle = po.DashStyle;
                p.Width = po.LineWidth;

                switch (po.Type)
                {
                    case PageObject.eElementType.Box:
                        DrawBoxOnPage(g, p, po.BackColor, po.Left, po.Top, po.Width, po.Height);
                        break;
                    case PageObject.eElementType.Line:
                        // Width and Height act as deltas to the end point, so Left 10, Top 20,
                        // Width 50, Height 0 draws from (10,20) to (60,20).
                        g.DrawLine(p, po.Left, po.Top, po.Left + po.Width, po.Top + po.Height);
                        break;
                    case PageObject.eElementType.Detail:
                        DrawDetailArea(po.Left, po.Top, po.Width, po.Height, g);
                        break;
                    case PageObject.eElementType.Text:
                        // Text ending in ".imgfle" is shown as the image-area placeholder bitmap
                        // instead of as text.
                        if (po.Text.EndsWith(".imgfle"))
                        {
                            DrawImageArea(po, g);
                        }
                        else
                        {
                            DrawTextOnPage(po, g);
                        }
                        break;
                    case PageObject.eElementType.Picture:
                        if (po.Picture == null)
                        {
                            //Load photo if not done already.
                            string path = po.Path;
                            // The path is passed by ref through a local copy, so any change
                            // LoadImage makes to it does not reach po.Path.
                            po.Picture = MBFile.LoadImage(ref path);
                        }
                        // When loading yields null, nothing is drawn, and because Picture stays
                        // null the load is tried again on the next paint.
                        if (po.Picture != null)
                        {
                            g.DrawImage(po.Picture, new Rectangle(po.Left, po.Top, po.Width, po.Height));
                        }
                        break;
                    default:
                        break;
                }
            }
        }

        private void DrawImageArea(PageObject po, Graphics g)
        {
            // The placeholder bitmap is read from disk once, copied so the file is not held open,
            // and shared as the object's Picture by every image area.
            if (imageAreaPicture == null)
            {
                using (Image img = Image.FromFile(FileIO.Combine(PathUtilities.PathHelper.ProgramsFolder, "ImageArea.bmp")))
                {
                    imageAreaPicture = new Bitmap(img);
                }
            }
            // Every image-area object ends up holding the same Bitmap instance.
            po.Picture = imageAreaPicture;
            g.DrawImage(po.Picture, new Rectangle(po.Left, po.Top, po.Width, po.Height));
        }

        internal void DrawCaptureArea(Point downXY, Point nowXY, Graphics g)
        {
            using (Pen p = new Pen(Color.Blue))
            {
                p.DashStyle = DashStyle.Dot;

                using (SolidBrush b = new SolidBrush(Color.LightCyan))
                {
                    // Width and height are the raw differences between the two points, so they are
                    // positive only when the drag moves right and down.
                    g.FillRectangle(b, downXY.X, downXY.Y,
                    nowXY.X - downXY.X, nowXY.Y - downXY.Y);

                    g.DrawRectangle(p, downXY.X, downXY.Y,
                        nowXY.X - downXY.X, nowXY.Y - downXY.Y);
                }
            }
        }

        internal void DrawCurrentObject(Pen pen, PageObject po, Point nowXY, Graphics g)
        {
            // Mouse at (200,150) with OffsetX 30 and OffsetY 10 gives a start of (170,140), and
            // the end is that point plus the object's width and height.
            Point startXY = new Point((nowXY.X - this.OffsetX), nowXY.Y - this.OffsetY);
            Point endXY = new Point(startXY.X + po.Width, startXY.Y + po.Height);

            DrawCurrentObject(pen, startXY, endXY, g, po.Type);
        }

        internal void DrawCurrentObject(Point downXY, Point nowXY, Graphics g, PageObject.eElementType type)
        {
            // The pen is disposed as soon as the shared overload returns, so the caller never
            // holds it.
            using (Pen p = new Pen(this.ForeColor))
            {
                p.DashStyle = this.PenDashStyle;
                p.Width = this.PenLineWidth;

                DrawCurrentObject(p, downXY, nowXY, g, type);
            }
        }

        internal void DrawCurrentObject(Pen pen, Point startXY, Point endXY, Graphics g, PageObject.eElementType type)
        {
            switch (type)
            {
                case PageObject.eElementType.Box:
                    DrawBoxOnPage(g, pen, this.BackColor,
                        startXY.X, startXY.Y,
                        (endXY.X - startXY.X), (endXY.Y - startXY.Y));
                    break;
                case PageObject.eElementType.Detail:
                    DrawDetailArea(startXY.X, startXY.Y,
                        endXY.X - startXY.X, endXY.Y - startXY.Y, g);
                    break;
                case PageObject.eElementType.Line:
                    g.DrawLine(pen, startXY.X, startXY.Y, endXY.X, endXY.Y);
                    break;
                case PageObject.eElementType.Picture:
                case PageObject.eElementType.Text:
                    // These assignments change the passed pen itself, so a caller that supplies
                    // its own pen keeps the black, dotted, 1-pixel settings afterwards.
                    pen.Color = Color.Black;
                    pen.DashStyle = DashStyle.Dot;
                    pen.Width = 1;

                    g.DrawRectangle(pen,
                        startXY.X, startXY.Y,
                        (endXY.X - startXY.X), (endXY.Y - startXY.Y));
                    break;
                default:
                    break;
            }
        }

        private void DrawBoxOnPage(Graphics g, Pen pen, Color backColor, int left, int top, int width, int height)
        {
            // White counts as no fill and only the outline is drawn; Color equality also compares
            // how a color was created, so a white built from ARGB values is still filled.
            if (backColor != Color.White)
            {
                using (SolidBrush b = new SolidBrush(backColor))
                {
                    g.FillRectangle(b, left, top, width, height);
                }
            }
            g.DrawRectangle(pen, left, top, width, height);
        }

        private void DrawDetailArea(int left, int top, int width, int height, Graphics g)
        {
            using (Pen p = new Pen(Color.Black))
            {
                // A 5-on, 5-off dashed outline over a gray fill marks the detail area.
                float[] dashPattern = { 5, 5 };
                p.DashPattern = dashPattern;

                using (SolidBrush b = new SolidBrush(Color.Gainsboro))
                {
                    g.FillRectangle(b, left, top, width, height);
                    g.DrawRectangle(p, left, top, width, height);
                }
            }
        }

        private void DrawTextOnPage(PageObject po, Graphics g)
        {
            try
            {
                // Empty text draws nothing at all, not even the background fill.
                if (po.Text.Length > 0)
                {
                    // The field check uses the text as it is before the "<-'" markers are turned
                    // into line breaks.
                    bool isReplacementField = IsTextReplacementField(po.Text, po.DisplayText);
                    //check for carriage returns, should be done only once per lifetime of text value
                    if (po.Text.IndexOf("<-'") > -1)
                    {
                        // The stored Text is rewritten, so later paints no longer find the marker
                        // and later comparisons with DisplayText use the rewritten value.
                        po.Text = po.Text.Replace("<-'", "\r\n");
                    }
                    if (po.BackColor != Color.White)
                    {
                        using (SolidBrush b = new SolidBrush(po.BackColor))
                        {
                            g.FillRectangle(b, po.Left, po.Top, po.Width, po.Height);
                        }
                    }
                    // This stays empty unless the bracketed field name had to be shortened to fit.
                    string widthFitter = string.Empty;
                    if (isReplacementField)
                    {
                        string tm = po.DisplayText;

                        string replacementText = "<<" + tm + ">>";
                        int textPixelWidth = MeasureTextWidth(replacementText, po.Font, g);

                        // One character is removed per pass until the bracketed name fits;
                        // "<<CustomerName>>" at 95 px in a 60 px object becomes "<<CustomerNam>>",
                        // then "<<CustomerNa>>", and so on. If even "<<>>" is too wide, the result
                        // is just "<>".
                        while (textPixelWidth > po.Width)
                        {
                            if (tm.Length > 0)
                            {
                                tm = tm.Substring(0, tm.Length - 1);
                                replacementText = "<<" + tm + ">>";
                                textPixelWidth = MeasureTextWidth(replacementText, po.Font, g);
                            }
                            else
                            {
                                replacementText = "<>";
                                break;
                            }
                        }
                        // The trimmed form is kept only if trimming happened, so widthFitter is
                        // either empty or a shortened "<<name>>", "<<>>" or "<>".
                        if (tm != po.DisplayText)
                        {
                            widthFitter = replacementText;
                        }
                    }
                    if (po.Alignment == PageObject.eAlignment.Left)
                    {
                        string displayText = po.DisplayText;
                        if (widthFitter == string.Empty)
                        {
                            if (isReplacementField)
                            {
                                displayText = "<<" + po.DisplayText;
                            }
                        }
                        else
                        {
                            // The trailing ">>" is dropped because it is drawn on its own at the
                            // right edge; "<<Cust>>" becomes "<<Cust", "<<>>" becomes "<<", and
                            // "<>" is kept whole.
                            int wfLen = widthFitter.Length;
                            if (wfLen > 2)
                            {
                                displayText = widthFitter.Substring(0, wfLen - 2);
                            }
                            else
                            {
                                displayText = widthFitter;
                            }
                        }
                        using (Font f = new Font(po.Font.Name, po.Font.Size, po.Font.Style))
                        {
                            using (SolidBrush s = new SolidBrush(po.ForeColor))
                            {
                                // Drawn 3 px left of the object, which is where FrameText starts
                                // its left-aligned outline.
                                g.DrawString(displayText, f, s, new Point(po.Left - 3, po.Top + 1));
                            }
                        }
                        if (isReplacementField)
                        {
                            using (SolidBrush s = new SolidBrush(Color.Black))
                            {
                                // Red brackets tell the user that the object is narrower than the
                                // field needs.
                                if (IsFieldTooNarrow(po))
                                {
                                    s.Color = Color.Red;
                                }
                                if (displayText == "<>")
                                {
                                    using (Font ff = new Font(po.Font.Name, po.Font.Size, po.Font.Style))
                                    {
                                        g.DrawString(displayText, ff, s, new Point(po.Left - 3, po.Top + 1));
                                    }
                                }
                                else
                                {
                                    using (Font f = new Font(po.Font.Name, po.Font.Size, po.Font.Style))
                                    {
                                        // "<<" is redrawn in the bracket color over the start of
                                        // the text, then ">>" is placed so it ends at the right
                                        // edge; Left 100, Width 80 and a 12 px ">>" put it at x =
                                        // 168.
                                        g.DrawString("<<", f, s, new Point(po.Left - 3, po.Top + 1));

                                        int rw = MeasureTextWidth(">>", po.Font, g);
                                        int rx = po.Left + po.Width - (rw);

                                        g.DrawString(">>", f, s, new Point(rx, po.Top + 1));
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        using (StringFormat fmt = new StringFormat())
                        {
                            // With Far alignment and a point, the text ends at the point, so
                            // right-aligned text is anchored at Left + Width + 7, the right edge
                            // of FrameText's outline.
                            fmt.Alignment = StringAlignment.Far;
                            string displayText = po.DisplayText;
                            if (widthFitter == string.Empty)
                            {
                                if (isReplacementField)
                                {
                                    displayText = displayText + ">>";
                                }
                            }
                            else
                            {
                                int wfLen = widthFitter.Length;
                                if (wfLen > 2)
                                {
                                    // Removing the leading "<<" leaves the shortened name with its
                                    // ">>", for example "Cust>>".
                                    displayText = widthFitter.Substring(2);
                                }
                                else
                                {
                                    displayText = widthFitter;

                                }
                            }
                            using (SolidBrush s = new SolidBrush(Color.Black))
                            {
                                using (Font f = new Font(po.Font.Name, po.Font.Size, po.Font.Style))
                                {
                                    if (IsFieldTooNarrow(po))
                                    {
                                        s.Color = Color.Red;
                                    }
                                    // Only "<>" is shown when it is all that fits and the stored
                                    // text differs from what is displayed.
                                    if (displayText == "<>" && po.Text != po.DisplayText)
                                    {
                                        //too small to display field name and width indicators
                                        //show '<>' only
                                        g.DrawString("<>", f, s,
                                            new Point(po.Left + po.Width + 7, po.Top + 1), fmt);
                                    }
                                    else
                                    {
                                        //since right aligned, show value first
                                        if (displayText.EndsWith(">>"))
                                        {
                                            // Only the ">>" is drawn at the anchor here; the name
                                            // itself is drawn below, shifted left by the width of
                                            // ">>".
                                            g.DrawString(">>", f, s,
                                                new Point(po.Left + po.Width + 7, po.Top + 1), fmt);
                                        }
                                        else if (displayText == "<>")
                                        {
                                            g.DrawString(displayText, f, s,
                                                new Point(po.Left + po.Width + 7, po.Top + 1), fmt);
                                        }
                                        else
                                        {
                                            // Non-field text is drawn in the object's own color,
                                            // right-aligned at the anchor.
                                            using (SolidBrush fg = new SolidBrush(po.ForeColor))
                                            {
                                                g.DrawString(displayText, f, fg,
                                                    new Point(po.Left + po.Width + 7, po.Top + 1), fmt);
                                            }
                                        }
                                        //then show right bracket
                                        if (isReplacementField && displayText != "<>")
                                        {
                                            int rw = MeasureTextWidth(">>", po.Font, g);
                                            using (SolidBrush fg = new SolidBrush(po.ForeColor))
                                            {
                                                // The name without its ">>" ends rw pixels before
                                                // the anchor so that it sits just left of the
                                                // brackets, and "<<" then marks the object's left
                                                // edge.
                                                g.DrawString(displayText.Substring(0, displayText.Length - 2), f, fg,
                                                    new Point(po.Left + po.Width + 7 - rw, po.Top + 1), fmt);

                                            }
                                            rw = MeasureTextWidth("<<", po.Font, g);
                                            g.DrawString("<<", f, s, new Point(po.Left, po.Top + 1));
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // The exception is logged and shown to the user and not rethrown, so drawing goes
                // on with the next object.
                Sage.Diagnostics.Log.Exception(ex, "", "");
                System.Windows.Forms.MessageBox.Show(ex.Message);
            }
        }

        #region Text And Indicator Width Calculations

        private bool IsFieldTooNarrow(PageObject po)
        {
            // With no character length, the object's DefinedWidth is the limit. Otherwise the
            // limit is CharLength times the average character width truncated to an int: 10
            // characters at 7.2 px give 70, so a width of 65 is too narrow.
            if (po.CharLength == 0)
            {
                return po.Width < po.DefinedWidth;
            }
            else
            {
                return po.Width < astb.GetEstimatedWidth(po.Font, po.CharLength);
            }
        }

        private bool IsTextReplacementField(string text, string display)
        {
            // A text counts as a field when what is displayed differs from what is stored, or when
            // canMan reports it as a calc field.
            if (text != display || canMan.IsCalcField(text))
            {
                return true;
            }
            return false;
        }

        private int MeasureTextWidth(string text, Font font, Graphics g)
        {
            // One range spans the whole string, and the width of its bounds is truncated to whole
            // pixels.
            CharacterRange[] c = new CharacterRange[1] { new CharacterRange(0, text.Length) };

            using (StringFormat f = new StringFormat())
            {
                f.SetMeasurableCharacterRanges(c);
                Region[] r = g.MeasureCharacterRanges(text, font, g.VisibleClipBounds, f);
                RectangleF rf = r[0].GetBounds(g);
                return (int)rf.Width;
            }
        }

        #endregion Text And Indicator Width Calculations

        #region Framing and Splitters

        internal void FrameObject(PageObject po, Graphics g)
        {
            // Detail and Box objects, and any other type, fall through to the eight-handle box
            // frame.
            if (po.Type == PageObject.eElementType.Line)
            {
                FrameLine(po, g);
            }
            else if (po.Type == PageObject.eElementType.Text)
            {
                FrameText(po, g);
            }
            else if (po.Type == PageObject.eElementType.Picture)
            {
                FramePicture(po, g);
            }
            else
            {
                FrameBox(po, g);
            }
        }

        private void FrameLine(PageObject po, Graphics g)
        {
            using (Pen p = new Pen(Color.Blue, 4))
            {
                // A height of 0 is the only case treated as horizontal; any other line gets
                // vertical ticks at x = Left, above Top and below Top + Height.
                if (po.Height == 0)
                {
                    //horizontal line
                    Point p1 = new Point(po.Left - 4, po.Top);
                    Point p2 = new Point(po.Left, po.Top);
                    g.DrawLine(p, p1, p2);

                    // Left 10 and Width 50 give ticks from x 6 to 10 and from x 60 to 64, both at
                    // the line's Top.
                    p1.X = po.Left + po.Width;
                    p2.X = p1.X + 4;
                    g.DrawLine(p, p1, p2);
                }
                else
                {
                    //vertical line
                    Point p1 = new Point(po.Left, po.Top - 4);
                    Point p2 = new Point(po.Left, po.Top);
                    g.DrawLine(p, p1, p2);

                    p1.Y = po.Top + po.Height;
                    p2.Y = p1.Y + 4;
                    g.DrawLine(p, p1, p2);
                }
            }
        }

        internal void FramePicture(PageObject po, Graphics g)
        {
            using (Pen p = new Pen(Color.Blue, 4))
            {
                // Only three handles are drawn for a picture, at bottom-right, bottom-middle and
                // right-middle, set 1 px right of and 3 px below the image.
                Point p1 = new Point((po.Left + po.Width + 1), (po.Top + po.Height + 3));
                Point p2 = new Point(p1.X + 4, p1.Y);
                g.DrawLine(p, p1, p2);

                p1.X = (po.Left + (po.Width / 2));
                p2.X = p1.X + 4;
                g.DrawLine(p, p1, p2);

                p1.X = (po.Left + po.Width + 1);
                p1.Y = (po.Top + (po.Height / 2));
                p2.X = p1.X + 4;
                p2.Y = p1.Y;
                g.DrawLine(p, p1, p2);
            }
        }

        internal void FrameBox(PageObject po, Graphics g)
        {
            using (Pen p = new Pen(Color.Blue, 4))
            {
                // Eight 4-pixel handles sit at the corners and side midpoints, 2 px above the top
                // and 3 px below the bottom; the midpoints use integer halves of Width and Height.
                Point p1 = new Point((po.Left - 4), (po.Top - 2));
                Point p2 = new Point(po.Left, (po.Top - 2));
                g.DrawLine(p, p1, p2); //top left 

                p1.X = (po.Left + po.Width + 1);
                p2.X = p1.X + 4;
                g.DrawLine(p, p1, p2); //top right 

                p1.X = (po.Left + po.Width + 1);
                p1.Y = (po.Top + po.Height + 3);
                p2.Y = p1.Y;
                g.DrawLine(p, p1, p2); //bottom right

                p1.X = (po.Left - 4);
                p2.X = (po.Left);
                g.DrawLine(p, p1, p2); //bottom left 

                p1.X = po.Left + (po.Width / 2);
                p2.X = p1.X + 4;
                g.DrawLine(p, p1, p2); //vertical top

                p1.Y = po.Top - 2;
                p2.Y = p1.Y;
                g.DrawLine(p, p1, p2); //horizontal left

                p1.X = po.Left - 4;
                p1.Y = po.Top + (po.Height / 2);
                p2.X = po.Left;
                p2.Y = p1.Y;
                g.DrawLine(p, p1, p2); //horizontal right

                p1.X = po.Left + po.Width + 1;
                p2.X = p1.X + 4;
                g.DrawLine(p, p1, p2); //vertical bottom  
            }
        }

        private void FrameText(PageObject po, Graphics g)
        {
            using (Pen p = new Pen(Color.Blue, 2))
            {
                p.DashStyle = DashStyle.Dash;
                if (po.Alignment == PageObject.eAlignment.Left)
                {
                    // The outline starts 3 px left to match the left-aligned text drawn at Left -
                    // 3; the right-aligned outline extends 7 px past the right edge to match its
                    // anchor.
                    g.DrawRectangle(p, po.Left - 3, po.Top - 1, po.Width + 4, po.Height + 3);
                }
                else
                {
                    g.DrawRectangle(p, po.Left, po.Top - 1, po.Width + 7, po.Height + 3);
                }
            }
        }

        /// <summary>
        /// Draws the bars that sit between every element in a row
        /// </summary>
        internal void DrawSplitters(List<FieldSplitter> splitters, Graphics g, int vScroll, int hScroll)
        {
            using (Pen p = new Pen(Color.Blue))
            {
                p.DashStyle = DashStyle.Dot;

                using (SolidBrush b = new SolidBrush(Color.LightCyan))
                {
                    foreach (FieldSplitter fs in splitters)
                    {
                        // Splitter zones are kept in unscrolled coordinates, so both scroll
                        // amounts are subtracted before drawing.
                        g.FillRectangle(b, fs.Zone.X - hScroll, fs.Zone.Y - vScroll,
                            fs.Zone.Width, fs.Zone.Height);

                        g.DrawRectangle(p, fs.Zone.X - hScroll, fs.Zone.Y - vScroll,
                            fs.Zone.Width, fs.Zone.Height);
                    }
                }
            }
        }
        #endregion Framing and Splitters

        #region Calculation methods while resizing

        /// <summary>
        /// Called to keep the width and height of objects proportional if the user holds
        /// the shift key while making a selection.
        /// </summary>
        /// <remarks>
        /// Examines the x and y axis movement from point down to current mouse point
        /// and adjusts the proportional axis according to the strongest movement direction.
        /// </remarks>
        internal void CalcProportionalResize(ref Point resizeXY, Point nowXY, Point downXY,
            PageObject po)
        {
            // The axis that moved further drives the resize; a tie goes to the horizontal axis.
            if (Math.Abs(downXY.X - nowXY.X) < Math.Abs(downXY.Y - nowXY.Y))
            {
                resizeXY = CalcWidthBasedOnHeight(po, nowXY.Y);
            }
            else
            {
                resizeXY = CalcHeightBasedOnWidth(po, nowXY.X);
            }
        }

        /// <summary>
        /// Uses mouse move along the y axis to determine new width while keeping
        /// the height and width of the object proportional to each other.
        /// </summary>
        private Point CalcWidthBasedOnHeight(PageObject po, int mouseY)
        {
            // Width 200 and Height 100 give a proportion of 2; mouse Y 160 with Top 100 yields a
            // width of 120 and the point (Left + 120, 160). A height of 0 makes the decimal
            // division throw.
            decimal proportion = (po.Width / (decimal)po.Height);
            int adjWidth = (int)((mouseY - po.Top) * proportion);

            return new Point(po.Left + adjWidth, mouseY);
        }

        /// <summary>
        /// Uses mouse move along the x axis to determine new height while keeping
        /// the height and width of the object proportional to each other.
        /// </summary>
        private Point CalcHeightBasedOnWidth(PageObject po, int mouseX)
        {
            // Mirror of the width case: the horizontal distance times Height/Width gives the new
            // height, truncated toward zero, and a width of 0 makes the division throw.
            decimal proportion = (po.Height / (decimal)po.Width);
            int adjHeight = (int)((mouseX - po.Left) * proportion);

            return new Point(mouseX, po.Top + adjHeight);
        }

        #endregion Calculation methods while resizing
    }
}
