/*
 * Draws stored report pages onto a Graphics surface, either a printer page or the preview surface.
 * PrintAllPages handles PrintPage events: it walks _reportPages.AllPages, skips pages already
 * printed, fits several logical pages onto one sheet by setting _offsetX and _offsetY, and hands
 * each page to Prt_Rvw. Both short Prt_Rvw overloads call the main Prt_Rvw. It reads a page's rows
 * as a stream of tags ("-*Box*-", "-*Line*-", "-*Text*-", "-*Picture*-"), each followed by
 * delimited data rows, and draws them; in preview it also registers drill-down mouse zones. Calls
 * share static state: GlobalValues.RptPgn goes up by one per rendered page, and the offsets,
 * _reportVersion and _previewGraphics are read during each render, so callers must set them first.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;
using System.Text;
using System.Windows.Forms;

using ZalriRix.PrintingUtilities;
using ST = ZalriRix.StringUtilities;
using ZalriRix.FileUtilities;
using ZalriRix.DrillDown;
using ZalriRix.PathUtilities;


namespace ZalriRix.ReportManager
{
    public partial class ReportUtilities
    {
        /// <summary>
        /// Runs once per PrintPage event and draws at most one sheet. It sets e.HasMorePages and
        /// breaks out of the loop as soon as the next page belongs on a new sheet, and the printing
        /// system then raises the event again for that sheet.
        /// </summary>
        public static void PrintAllPages(object sender, System.Drawing.Printing.PrintPageEventArgs e)
        {
            // Counts every page from the start of the list on each call. Pages numbered at or
            // below _lastPagePrinted are skipped, which is how a new event resumes after the
            // previous sheet.
            int pagesPrinted = 0;
            // Cleared for each event and set again if any page drawn in this batch had to fall
            // back to a substitute font.
            SetHasInvalidFont(false);

            // Works out how many logical pages fit down the sheet: the printer height is divided
            // by 100 and then by the page height. The result is truncated and kept at 1 or more.
            // Example: 1100 / 100 / 1 gives 11 rows, which the next step reduces to 10.
            int rows = Math.Max((int)((PrinterSetup.GetPrinterHeight() / 100.0F) / GlobalValues.PgeHgt), 1);

            //fix so it does not print a blank page on page load
            if (rows > 10) { rows = rows - 1; }

            // Works out the number of logical pages across the sheet in the same way, but with no
            // reduction for large counts.
            int columns = Math.Max((int)((PrinterSetup.GetPrinterWidth() / 100.0F) / GlobalValues.PgeWdt), 1);
            // Number of logical pages per sheet. When it is 1, no tiling offsets are computed, and
            // each page starts a new sheet.
            int onePage = rows * columns;
            // Any list of the same pages is walked again on every event, so its order fixes print
            // order.
            List<ReportRows> pages = _reportPages.AllPages;
            foreach (ReportRows item in pages)
            {
                // Lets the UI process pending messages, such as a stop request, before each page.
                // Breaking on a red light leaves HasMorePages unset, so the print job ends.
                Application.DoEvents();
                if (PrintingStopLight.IsRed)
                {
                    break;
                }
                // Counts the page even when it is skipped, so the count matches the page's 1-based
                // position in the list.
                pagesPrinted++;
                // Only pages after the last printed one are drawn.
                if (pagesPrinted > _lastPagePrinted)
                {
                    if (onePage > 1)
                    {
                        if (columns > 1)
                        {
                            // RptPgn holds the number of pages rendered so far, so RptPgn + 1 is
                            // the page about to be drawn. A remainder of 0 means the last column.
                            // Example with 2 columns: RptPgn 2 gives 3 % 2 = 1, column 1; RptPgn 3
                            // gives 4 % 2 = 0, column 2.
                            _columnPos = (GlobalValues.RptPgn + 1) % columns;
                            if (_columnPos == 0)
                            {
                                _columnPos = columns;
                            }
                        }
                        else
                        {
                            // A single column always draws at the left edge.
                            _columnPos = 1;
                        }

                        if (rows > 1)
                        {
                            // First finds the page's 1-based slot on the sheet (0 becomes
                            // onePage), then turns the slot into a row. Example with 2 rows and 2
                            // columns: RptPgn 2 gives slot 3 % 4 = 3, and (3 - 1) / 2 + 1 = row 2.
                            _rowPos = (GlobalValues.RptPgn + 1) % onePage;
                            if (_rowPos == 0)
                            {
                                _rowPos = onePage;
                            }
                            if (columns > 1)
                            {
                                _rowPos = (_rowPos - 1) / columns + 1;
                            }
                        }
                        else
                        {
                            _rowPos = 1;
                        }

                        //ConvertPixels() so, works for high-resolution printers
                        _offsetX = ConvertPixels((int)((_columnPos - 1) * GlobalValues.PgeWdt * 96F));
                        _offsetY = ConvertPixels((int)((_rowPos - 1) * GlobalValues.PgeHgt * 96F));
                    }
                    // Prt_Rvw increments RptPgn and returns true when a text element had to be
                    // drawn in a substitute font.
                    bool invalidFontWarning = Prt_Rvw(sender, e, item);
                    if (invalidFontWarning)
                    {
                        SetHasInvalidFont(true);
                    }
                    // Records the page just drawn, so the next PrintPage event skips it.
                    _lastPagePrinted = GlobalValues.RptPgn;
                    // Offsets are cleared after every page, so a later preview or untiled page
                    // draws from the origin unless new offsets are computed.
                    _offsetY = 0;
                    _offsetX = 0;
                    // When RptPgn reaches the page count, the loop runs out and HasMorePages stays
                    // false, ending the job.
                    if (GlobalValues.RptPgn < pages.Count)
                    {
                        if (onePage > 1)
                        {
                            // When tiling, a new sheet is requested only when the next page opens
                            // a new group. Example with onePage 4: after RptPgn 4, 5 % 4 == 1, so
                            // the sheet is ended. After RptPgn 5, drawing continues on the same
                            // sheet.
                            if ((GlobalValues.RptPgn + 1) % onePage == 1)
                            {
                                e.HasMorePages = true;
                                break;
                            }
                        }
                        else
                        {
                            // Untiled: every page gets its own sheet.
                            e.HasMorePages = true;
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Entry for Preview documents
        /// </summary>
        public static bool Prt_Rvw(Controller ddController, ReportRows reportPage, int pageNumber, float viewScale, int version)
        {
            // A version of 0 or less keeps the previous _reportVersion. That value decides whether
            // element rows carry the extra border fields and how boxes and lines get their pen.
            if (version > 0)
            {
                _reportVersion = version;
            }
            // Preview passes no page event, so the main routine draws on _previewGraphics, scales
            // it, and adjusts for screen DPI.
            return Prt_Rvw(null, null, ddController, reportPage, pageNumber, viewScale, true);
        }

        /// <summary>
        /// Entry for Printed documents
        /// </summary>
        public static bool Prt_Rvw(object sender, System.Drawing.Printing.PrintPageEventArgs e, ReportRows reportPage)
        {
            // Printing uses no drill-down controller, page number 0, scale 1 and no DPI
            // adjustment, so stored sizes are used unchanged.
            return Prt_Rvw(sender, e, null, reportPage, 0, 1F, false);
        }

        // Converts the font size stored from the VB6 code base to a font size that works in C#.
        public static float ConvertToVB6FontSize(float fontSize, double dpiFactor)
        {
            // First undoes the DPI multiplier. When printing, the multiplier is 1 and the size
            // passes through unchanged.
            float baseFont = fontSize / (float)dpiFactor;

            // Math.Round uses banker's rounding, so 10.5 rounds to 10. The remainder of the
            // rounded size modulo 6 picks a small correction. Examples at factor 1: 10 gives
            // remainder 4 and returns 10.08; 11 gives 5 and returns 11.04; 8 gives 2 and returns
            // 7.92; 12 gives 0 and stays 12. A negative size gives a negative remainder and takes
            // the default branch.
            int nearestFontSize = (int)Math.Round(baseFont);
            switch (nearestFontSize % 6)
            {
                case 5:
                    return baseFont + 0.04F;
                case 4:
                    return baseFont + 0.08F;
                case 3:
                    return baseFont + 0.12F;
                case 2:
                    return baseFont - 0.08F;
                case 1:
                    return baseFont - 0.04F;
                case 0:
                default:
                    return baseFont;
            }
        }
        
        /// <summary>
        /// Main function for display reports and doing drill downs
        /// </summary>
        public static bool Prt_Rvw(object sender, System.Drawing.Printing.PrintPageEventArgs printPageArgs, Controller ddController, ReportRows reportPage, int pageNumber, float viewScale, bool adjustDpiForScreen)
        {
            // Returns true when any text element's font is not installed or lacks the needed
            // style, so it had to be drawn in Arial. Most locals below carry values from one
            // element to the next, so fields that are left out inherit earlier settings.
            bool useAlternateFont = false;
            int nLeft = 0;
            int nRight = 0;
            int nTop = 0;
            int nBottom = 0;
            int nPixels = 0;

            int nTmpY = 0;

            string tmpStr = string.Empty;
            float tmpFnt = 0F;
            bool bBold = false;
            bool bItalic = false;
            bool bUndln = false;
            int nTxtTop = 0;
            int nTxtLeft = 0;
            int nTxtWidth = 0;
            int nTxtHeight = 0;
            int nObjLeft = 0;
            int nObjWidth = 0;
            int nObjHeight = 0;

            PageObject.eAlignment nAlign = PageObject.eAlignment.Left;
            StringBuilder strDat = new StringBuilder();
            strDat.Append(string.Empty);
            string tmpDat = string.Empty;
            string BinLine = string.Empty;
            int nCount = 0;

            PageObject.eElementType nElementType = PageObject.eElementType.Text;
            int nLinLth = 0;
            string strLin = string.Empty;
            string strFnt = string.Empty;
            string strVal = string.Empty;
            decimal nPtSze = 0;
            bool bStb = false;
            bool bSty = false;
            bool bStu = false;
            Color _txtForeColor = Color.Black;
            Color _txtBackColor = Color.White;
            int curCharPos = 0;
            string textToFormat = string.Empty;
            int textHeight = 0;
            string fieldObject = string.Empty;
            string pictureFile = string.Empty;
            string textBlock = string.Empty;
            int nTextX = 0;
            int nTextY = 0;
            DrillDownProperty ddProp;
            int elementID = 0;
            bool drillLineFound = false;
            // GenericTypographic removes the default padding, so measured and drawn text line up.
            // LineLimit lays out only whole lines, and NoClip lets glyphs spill past the layout
            // point.
            StringFormat drawFormat = new StringFormat(StringFormat.GenericTypographic);
            drawFormat.FormatFlags = StringFormatFlags.LineLimit | StringFormatFlags.NoClip;

            int borderWidth = 0;
            DashStyle borderStyle = DashStyle.Solid;

            // A new bitmap's horizontal resolution divided by 96 gives the DPI multiplier: 1 at 96
            // DPI, 1.5 at 144 DPI.
            Bitmap bmp = new Bitmap(10, 10);
            double dpMulti = Convert.ToDouble(bmp.HorizontalResolution / 96);

            // ddMulti keeps the real multiplier even after dpMulti is forced to 1 for printing,
            // because the print path still needs it when measuring text widths.
            double ddMulti = dpMulti;
            bmp = null;
            // Without the screen adjustment, font sizes and drill-zone coordinates are left
            // unscaled.
            if (!adjustDpiForScreen)
            {
                dpMulti = 1;
            }


            Graphics GraphicObject;
            // Printing draws on the page's Graphics. Preview draws on the shared _previewGraphics,
            // which must have been set beforehand.
            if (printPageArgs != null)
            {
                GraphicObject = printPageArgs.Graphics;
            }
            else
            {
                if (ddController != null)
                {
                    // Zones from the previous render are dropped, because this pass creates a
                    // fresh set for every drillable text element it draws.
                    ddController.ClearMouseZones();
                }
                GraphicObject = _previewGraphics;
                // Invoked from Preview pane
                // Need to scale this since once an element on a report is displayed, either via found text
                // or a drill down, the scale is applied, which over-writes previous scales.

                // If DPI is moving away from the 96 baseline then needs to be adjusted to avoid jitter on screen with varied DPI
                if (adjustDpiForScreen)
                {
                    GraphicObject.ScaleTransform(viewScale * (float)dpMulti, viewScale * (float)dpMulti);
                }
                else
                {
                    // This is the stock VB6 version.
                    GraphicObject.ScaleTransform(viewScale, viewScale);
                }
            }
            // A single pen, brush and font are reused for all elements. Each element sets only
            // some properties, so colors, widths and dash styles carry over to later elements. The
            // font stays Arial 10 until a text block names another.
            Pen drawPen = new Pen(Color.Black);
            SolidBrush brush = new SolidBrush(Color.White);
            Font printFont = new Font("Arial", 10);
            ColorConverter obj = new ColorConverter();
            // Incremented before drawing, so during and after this call RptPgn equals the number
            // of pages rendered so far.
            GlobalValues.RptPgn++;
            // GlobalValues.RptPgn points to the last Preview/printed page
            System.Collections.IEnumerator row = reportPage.GetEnumerator();
            // Rows are read as a tag followed by one or more data rows. Each case moves the
            // enumerator forward itself to consume its data rows.
            row.Reset();
            while (row.MoveNext())
            {
                switch (row.Current.ToString())
                {
                    // The data row holds tab-separated fields in this order: dash style, pen
                    // width, left, width, top, height, rule spacing, pen color and fill color.
                    // Positions pass through ConvertPixels and get the page offsets.
                    case "-*Box*-":
                        Rectangle rect = new Rectangle();
                        row.MoveNext();
                        BinLine = row.Current.ToString();
                        drawPen.DashStyle = POConvert.ToDashStyle(ST.MBString.Str_Nxt_Str(1, ref BinLine, "\t"));
                        drawPen.Width = float.Parse(ST.MBString.Str_Nxt_Str(1, ref BinLine, "\t"));
                        rect.X = ConvertPixels(int.Parse(ST.MBString.Str_Nxt_Str(1, ref BinLine, "\t"))) + _offsetX;
                        rect.Width = ConvertPixels(int.Parse(ST.MBString.Str_Nxt_Str(1, ref BinLine, "\t")));
                        rect.Y = ConvertPixels(int.Parse(ST.MBString.Str_Nxt_Str(1, ref BinLine, "\t"))) + _offsetY;
                        rect.Height = ConvertPixels(int.Parse(ST.MBString.Str_Nxt_Str(1, ref BinLine, "\t")));
                        nPixels = ConvertPixels(int.Parse(ST.MBString.Str_Nxt_Str(1, ref BinLine, "\t")));
                        drawPen.Color = (Color)obj.ConvertFromString(ST.MBString.Str_Nxt_Str(1, ref BinLine, "\t"));
                        brush.Color = (Color)obj.ConvertFromString(ST.MBString.Str_Nxt_Str(1, ref BinLine, "\t"));
                        // A white fill is treated as no fill, so only the outline is drawn.
                        if (brush.Color != Color.White)
                        {
                            GraphicObject.FillRectangle(brush, rect);
                        }
                        GraphicObject.DrawRectangle(drawPen, rect);
                        // A non-zero spacing draws horizontal rules across the box. The first is
                        // one step below the top, and they stop before the bottom edge. Example:
                        // top 100, height 50, spacing 20 draws rules at 120 and 140.
                        if (nPixels != 0)
                        {
                            nTop = rect.Y + nPixels;
                            nBottom = rect.Y + rect.Height;
                            while (nTop < nBottom)
                            {
                                GraphicObject.DrawLine(drawPen, rect.X, nTop, rect.X + rect.Width, nTop);
                                nTop += nPixels;
                            }
                        }
                        break;

                    // Fields: dash style, width, left, right, top, bottom and color. The ends are
                    // snapped so the line becomes exactly horizontal or vertical.
                    case "-*Line*-":
                        row.MoveNext();
                        BinLine = row.Current.ToString();
                        drawPen.DashStyle = POConvert.ToDashStyle(ST.MBString.Str_Nxt_Str(1, ref BinLine, "\t"));
                        drawPen.Width = float.Parse(ST.MBString.Str_Nxt_Str(1, ref BinLine, "\t"));
                        nLeft = ConvertPixels(int.Parse(ST.MBString.Str_Nxt_Str(1, ref BinLine, "\t"))) + _offsetX;
                        nRight = ConvertPixels(int.Parse(ST.MBString.Str_Nxt_Str(1, ref BinLine, "\t"))) + _offsetX;
                        nTop = ConvertPixels(int.Parse(ST.MBString.Str_Nxt_Str(1, ref BinLine, "\t"))) + _offsetY;
                        nBottom = ConvertPixels(int.Parse(ST.MBString.Str_Nxt_Str(1, ref BinLine, "\t"))) + _offsetY;
                        drawPen.Color = (Color)obj.ConvertFromString(ST.MBString.Str_Nxt_Str(1, ref BinLine, "\t"));
                        TweakLineEnds(ref nLeft, ref nTop, ref nRight, ref nBottom);
                        GraphicObject.DrawLine(drawPen, nLeft, nTop, nRight, nBottom);
                        break;

                    // The first data row is the block's font name. The second holds size, pen
                    // color, brush color, bold, italic, underline, top, left, width, height and
                    // alignment. The rows after that are the block's content.
                    case "-*Text*-":
                        row.MoveNext();
                        tmpStr = row.Current.ToString();
                        row.MoveNext();
                        BinLine = row.Current.ToString();
                        tmpFnt = float.Parse(ST.MBString.Str_Nxt_Str(1, ref BinLine, "\t"));
                        // The stored size is corrected before any font is built from it.
                        tmpFnt = ConvertToVB6FontSize(tmpFnt, dpMulti);
                        drawPen.Color = (Color)obj.ConvertFromString(ST.MBString.Str_Nxt_Str(1, ref BinLine, "\t"));
                        brush.Color = (Color)obj.ConvertFromString(ST.MBString.Str_Nxt_Str(1, ref BinLine, "\t"));
                        bBold = Convert.ToBoolean(ST.MBString.Str_Nxt_Str(1, ref BinLine, "\t"));
                        bItalic = Convert.ToBoolean(ST.MBString.Str_Nxt_Str(1, ref BinLine, "\t"));
                        bUndln = Convert.ToBoolean(ST.MBString.Str_Nxt_Str(1, ref BinLine, "\t"));
                        nTxtTop = (int)ST.MBString.Str_Num_Val(ST.MBString.Str_Nxt_Str(1, ref BinLine, "\t"));
                        nTxtLeft = (int)ST.MBString.Str_Num_Val(ST.MBString.Str_Nxt_Str(1, ref BinLine, "\t"));
                        nTxtWidth = (int)ST.MBString.Str_Num_Val(ST.MBString.Str_Nxt_Str(1, ref BinLine, "\t"));
                        nTxtHeight = (int)ST.MBString.Str_Num_Val(ST.MBString.Str_Nxt_Str(1, ref BinLine, "\t"));
                        nAlign = POConvert.ToAlignment(ST.MBString.Str_Nxt_Str(1, ref BinLine, "\t"));

                        // Right edge used for line drill zones. It spans the whole text block
                        // width, scaled by the DPI multiplier.
                        int nLineDrillRight = (int)(nTxtWidth * dpMulti);

                        // The element geometry starts as the whole block. Structured element rows
                        // then overwrite it, and the plain-text branch reads whatever values are
                        // left.
                        nObjLeft = nTxtLeft;
                        nObjWidth = nTxtWidth;
                        nObjHeight = nTxtHeight;

                        strDat = new StringBuilder("");
                        BinLine = "";
                        nTextY = nTxtTop;
                        // An empty font name keeps the font from the previous block, or Arial 10
                        // if there was none.
                        if ((tmpStr != null) && (tmpStr.Length > 0))
                        {
                            printFont = new Font(tmpStr, tmpFnt, POConvert.ToFontStyle(bBold, bItalic, bUndln));
                        }

                        // Content rows are consumed until a row that is exactly "-*Text*-", which
                        // closes the block.
                        while (row.MoveNext())
                        {
                            string textLine = row.Current.ToString();
                            if (textLine == "-*Text*-")
                            {
                                break;
                            }
                            // Each pass strips two characters, the length of a CR LF pair, so any
                            // number of trailing line breaks is removed.
                            while (textLine.EndsWith(GlobalValues.CrtLnf))
                            {
                                textLine = textLine.Substring(0, textLine.Length - 2);
                            }
                            textBlock = textLine;
                            while (textBlock.Length > 0)
                            {
                                // A row with a tab but no CR LF followed by a tab is parsed as
                                // positioned element data. Any other row is drawn as one plain
                                // string in the else branch.
                                if ((textBlock.IndexOf("\t") >= 0) && (textBlock.IndexOf("\r\n\t") == -1))
                                {
                                    textBlock = ST.MBString.Str_Nxt_Str(1, ref textBlock, GlobalValues.CrtLnf);
                                    while (textBlock.Length > 0)
                                    {
                                        BinLine = ST.MBString.Str_Nxt_Str(1, ref textBlock, GlobalValues.CrtLnf);
                                        // Counts structured lines across the page. Together with
                                        // the element's left position and the page number, it
                                        // identifies the drill-down property to look up.
                                        elementID++;
                                        // The third tab field is the line's height step. It is
                                        // added to nTextY after all the line's elements are drawn,
                                        // which moves the next line down.
                                        nCount = (int)ST.MBString.Str_Num_Val(ST.MBString.Str_Nxt_Str(3, ref BinLine, "\t"));
                                        while (BinLine.Length > 0)
                                        {
                                            drillLineFound = false;
                                            // Each element is read in this order: type, vertical
                                            // offset, left, width and height as comma fields;
                                            // alignment up to a tab; the font spec up to a tab;
                                            // the data value up to a tab; then character limit,
                                            // format, zero flag, the version 2 border fields and
                                            // the picture name.
                                            nElementType = POConvert.ToObjectType(ST.MBString.Str_Nxt_Str(1, ref BinLine, ","));
                                            nLinLth = (int)ST.MBString.Str_Num_Val(ST.MBString.Str_Nxt_Str(1, ref BinLine, ","));
                                            nObjLeft = (int)ST.MBString.Str_Num_Val(ST.MBString.Str_Nxt_Str(1, ref BinLine, ","));
                                            nObjWidth = (int)ST.MBString.Str_Num_Val(ST.MBString.Str_Nxt_Str(1, ref BinLine, ","));
                                            nObjHeight = (int)ST.MBString.Str_Num_Val(ST.MBString.Str_Nxt_Str(1, ref BinLine, ","));
                                            nAlign = POConvert.ToAlignment(ST.MBString.Str_Nxt_Str(1, ref BinLine, "\t"));
                                            strLin = ST.MBString.Str_Nxt_Str(1, ref BinLine, "\t");
                                            // The font spec is parsed only when it differs from
                                            // the previous element's spec. An identical spec
                                            // reuses the earlier font name, size, style flags and
                                            // colors.
                                            if ((strLin.Length > 0) && (strLin != strFnt))
                                            {
                                                strVal = ST.MBString.Str_Nxt_Str(1, ref strLin, ",");
                                                nPtSze = ST.MBString.Str_Num_Val(ST.MBString.Str_Nxt_Str(1, ref strLin, ","));
                                                nPtSze = (decimal)ConvertToVB6FontSize((float)nPtSze, dpMulti);
                                                bStb = POConvert.ToBoolean(ST.MBString.Str_Nxt_Str(1, ref strLin, ","));
                                                bSty = POConvert.ToBoolean(ST.MBString.Str_Nxt_Str(1, ref strLin, ","));
                                                bStu = POConvert.ToBoolean(ST.MBString.Str_Nxt_Str(1, ref strLin, ","));
                                                // In the bracketed form, the foreground color text
                                                // runs up to and including "]". The background color
                                                // is the rest, with its first character dropped.
                                                if (strLin.Contains("]"))
                                                {
                                                    string colorText = ST.MBString.Str_Nxt_Stx(ref strLin, "]") + "]";
                                                    _txtForeColor = POConvert.ToColor(colorText);
                                                    // Drops the one character left between the two
                                                    // colors.
                                                    colorText = strLin.Substring(1);
                                                    _txtBackColor = POConvert.ToColor(colorText);
                                                }
                                                else
                                                {
                                                    _txtForeColor = POConvert.ToColor(ST.MBString.Str_Nxt_Str(1, ref strLin, ","));
                                                    _txtBackColor = POConvert.ToColor(ST.MBString.Str_Nxt_Str(1, ref strLin, ","));
                                                }
                                            }
                                            // Remembered so that an unchanged spec on the next
                                            // element skips parsing.
                                            strFnt = strLin;
                                            tmpDat = ST.MBString.Str_Nxt_Str(1, ref BinLine, "\t");
                                            // The "<-'" marker in stored data stands for a line
                                            // break.
                                            tmpDat = tmpDat.Replace("<-'", "\r\n");
                                            curCharPos = (int)ST.MBString.Str_Num_Val(ST.MBString.Str_Nxt_Str(1, ref BinLine, ","));
                                            textToFormat = ST.MBString.Str_Nxt_Str(1, ref BinLine, ",");
                                            // The format string stores commas as "|", because
                                            // commas separate the fields.
                                            textToFormat = textToFormat.Replace("|", ",");
                                            // The zero flag may be "true", "false" or a number.
                                            // "true" becomes 1 and "false" becomes 0. A value of 0
                                            // blanks numeric zero data below.
                                            string zeroFlag = ST.MBString.Str_Nxt_Str(1, ref BinLine, ",");
                                            if (zeroFlag.Trim().ToLower() == "true")
                                            {
                                                textHeight = 1;
                                            }
                                            else if (zeroFlag.Trim().ToLower() == "false")
                                            {
                                                textHeight = 0;
                                            }
                                            else
                                            {
                                                textHeight = (int)ST.MBString.Str_Num_Val(zeroFlag);
                                            }
                                            // Version 2 rows carry a border dash style and width.
                                            // Older versions set the box or line pen from the size
                                            // and italic fields instead.
                                            if (_reportVersion == 2)
                                            {
                                                borderStyle = POConvert.ToDashStyle(ST.MBString.Str_Nxt_Str(3, ref BinLine, ","));
                                                int parsedWidth = 0;
                                                int.TryParse(ST.MBString.Str_Nxt_Str(1, ref BinLine, ","), out parsedWidth);
                                                borderWidth = parsedWidth;
                                            }
                                            string strPicture = ST.MBString.Str_Nxt_Str(1, ref BinLine, "\t");
                                            // Values such as "0" or "0.00" are blanked when the
                                            // zero flag is 0, so zero amounts print as empty
                                            // fields.
                                            if (ST.MBString.IsNumeric(tmpDat))
                                            {
                                                if ((tmpDat.Trim() == "0") || (tmpDat.Trim().StartsWith("0.") && ST.MBString.Str_Num_Val(tmpDat) == 0M))
                                                {
                                                    if (textHeight == 0)
                                                    {
                                                        tmpDat = "";
                                                    }
                                                }
                                            }
                                            // Formatting is applied only when IsOKtoFormat accepts
                                            // the value and format pair. Otherwise the raw text is
                                            // drawn.
                                            if (IsOKtoFormat(tmpDat, textToFormat))
                                            {
                                                tmpDat = FormatLineText(tmpDat, textToFormat);
                                            }

                                            switch (nElementType)
                                            {
                                                case PageObject.eElementType.Text:
                                                    drawPen.Color = _txtForeColor;
                                                    // A new font is built only when a name is present
                                                    // and POConvert.IsValidPageObject accepts the
                                                    // element's size. Otherwise the previous printFont
                                                    // is used.
                                                    if ((strVal != null) && (strVal.Length > 0) && POConvert.IsValidPageObject(nElementType, nObjWidth, nObjHeight, (float)nPtSze))
                                                    {
                                                        FontStyle fontStyle = POConvert.ToFontStyle(bStb, bSty, bStu);
                                                        // If the font is not installed, or lacks the
                                                        // requested style, Arial is used at the same size
                                                        // and style, and the alternate-font result is set.
                                                        if (FontIsInstalled(strVal))
                                                        {
                                                            FontFamily fontFamily = new FontFamily(strVal);
                                                            if (fontFamily.IsStyleAvailable(fontStyle))
                                                            {
                                                                printFont = new Font(strVal, (float)nPtSze, fontStyle);
                                                            }
                                                            else
                                                            {
                                                                useAlternateFont = true;
                                                                printFont = new Font("Arial", (float)nPtSze, fontStyle);
                                                            }
                                                        }
                                                        else
                                                        {
                                                            useAlternateFont = true;
                                                            printFont = new Font("Arial", (float)nPtSze, fontStyle);
                                                        }
                                                    }
                                                    int textWidth = 0;
                                                    // Left-aligned text starts at the element's left
                                                    // plus the block's left. A positive character limit
                                                    // cuts the text to that many characters. Without a
                                                    // limit, characters are dropped from the end one at
                                                    // a time until the measured width fits the element
                                                    // width.
                                                    if (nAlign == PageObject.eAlignment.Left)
                                                    {
                                                        drawFormat.Alignment = StringAlignment.Near;
                                                        fieldObject = tmpDat;
                                                        nTextX = nObjLeft + nTxtLeft;
                                                        if (curCharPos > 0)
                                                        {
                                                            fieldObject = fieldObject.Substring(0, Math.Min(fieldObject.Length, curCharPos));
                                                        }
                                                        else
                                                        {
                                                            if (adjustDpiForScreen)
                                                            {
                                                                textWidth = ST.MBString.GetTextWidth(fieldObject, printFont);
                                                            }
                                                            else
                                                            {
                                                                // The print path built its font without the DPI
                                                                // division, so it measures with a copy shrunk by the
                                                                // real multiplier. Example: at 12 points and
                                                                // multiplier 1.5, it measures at 8 points.
                                                                textWidth = GetTextWidth(fieldObject, printFont, printFont.Size / ddMulti);
                                                            }
                                                            while ((textWidth > nObjWidth) && (fieldObject.Length > 0))
                                                            {
                                                                fieldObject = fieldObject.Substring(0, fieldObject.Length - 1);
                                                                textWidth = adjustDpiForScreen ? ST.MBString.GetTextWidth(fieldObject, printFont) : GetTextWidth(fieldObject, printFont, printFont.Size / ddMulti);
                                                            }
                                                        }
                                                    }
                                                    else
                                                    {
                                                        // Right-aligned text is anchored at the element's
                                                        // right edge. If the text is longer than a positive
                                                        // character limit, only its last characters are
                                                        // kept: "12345" with limit 3 gives "345". Otherwise
                                                        // trailing spaces are trimmed.
                                                        drawFormat.Alignment = StringAlignment.Far;
                                                        if ((curCharPos > 0) && (tmpDat.Length - curCharPos > 0))
                                                        {
                                                            fieldObject = tmpDat.Substring(tmpDat.Length - curCharPos);
                                                        }
                                                        else
                                                        {
                                                            fieldObject = tmpDat.TrimEnd();
                                                        }
                                                        nTextX = nObjLeft + nObjWidth + nTxtLeft;
                                                    }
                                                    // textWidth is non-zero only on the measured
                                                    // left-aligned path. Remaining line data means
                                                    // another element follows on the same line, and that
                                                    // element may need this text shortened by one
                                                    // character.
                                                    if ((BinLine.Length > 0) && (textWidth > 0))
                                                    {
                                                        fieldObject = AdjustTextAsNeeded(fieldObject, textWidth, nObjLeft, BinLine);
                                                    }
                                                    nTmpY = nTextY;
                                                    // Moves the drawing point down by 7/15 of the font
                                                    // size plus the element's vertical offset. Example:
                                                    // size 15 at offset 0 moves it down 7.
                                                    nTextY = nTextY + (int)Math.Floor((double)(printFont.Size * 7F / 15F)) + nLinLth;
                                                    // Converts from 96 per inch to hundredths of an
                                                    // inch. Example: 192 gives 200. Offsets are added
                                                    // here.
                                                    nTextX = (int)Math.Floor((decimal)nTextX / 96M * 100M) + _offsetX;
                                                    nTextY = (int)Math.Floor((decimal)nTextY / 96M * 100M) + _offsetY;
                                                    // The background fill uses the already-shifted and
                                                    // converted top, and the element's full width and
                                                    // height.
                                                    if (_txtBackColor != Color.White)
                                                    {
                                                        brush.Color = _txtBackColor;
                                                        int backFillX = (int)Math.Floor((decimal)(nObjLeft + nTxtLeft) / 96M * 100M) + _offsetX;
                                                        GraphicObject.FillRectangle(brush, backFillX, nTextY, (int)Math.Floor((decimal)nObjWidth / 96M * 100M), (int)Math.Floor((decimal)nObjHeight / 96M * 100M));
                                                    }
                                                    // Text is drawn with a brush in the foreground color
                                                    // that was set on the pen.
                                                    brush.Color = drawPen.Color;
                                                    GraphicObject.DrawString(fieldObject, printFont, brush, nTextX, nTextY, drawFormat);
                                                    // Restores the line's top, so the next element on
                                                    // the same line starts from the same position.
                                                    nTextY = nTmpY;
                                                    if (ddController != null)
                                                    {
                                                        // The drill-down lookup is keyed by element left,
                                                        // page number and line counter. When a property is
                                                        // found, the page is listed as drillable and a mouse
                                                        // zone is created that targets pageNumber + 1.
                                                        ddProp = ddController.FindPropInCollection(nObjLeft, pageNumber, elementID);
                                                        if (ddProp != null)
                                                        {
                                                            // Zone coordinates are scaled by the DPI multiplier.
                                                            // The top is moved down by 2 plus the offset, and
                                                            // the height is reduced by 4 times the multiplier.
                                                            // Example: multiplier 1.5 and height 20 give 30 - 6
                                                            // = 24.
                                                            int rectTop = (int)(nTmpY * dpMulti) + 2 + nLinLth;
                                                            int rectLeft = (int)(nObjLeft * dpMulti) + nTxtLeft;
                                                            int rectHeight = (int)(nObjHeight * dpMulti) - (int)(4.0 * dpMulti);
                                                            int rectWidth = (int)(nObjWidth * dpMulti);

                                                            ddController.AddToDrillablePageList(pageNumber.ToString());

                                                            if (ddProp.ddIsLineDrill && !drillLineFound)
                                                            {
                                                                //hit region is the size of the line
                                                                ddController.CreateMouseZone(rectTop, rectLeft, nLineDrillRight - rectLeft, rectHeight, pageNumber + 1, ref ddProp);
                                                                drillLineFound = true;
                                                            }
                                                            else
                                                            {
                                                                ddController.CreateMouseZone(rectTop, rectLeft, rectWidth, rectHeight, (pageNumber + 1), ref ddProp);
                                                            }
                                                        }
                                                    }
                                                    break;

                                                case PageObject.eElementType.Box:
                                                    // Older versions take the pen width from the
                                                    // element's size field and the dash style from its
                                                    // italic flag. Version 2 uses the parsed border
                                                    // fields.
                                                    if (_reportVersion < 2)
                                                    {
                                                        drawPen.Width = (float)nPtSze;
                                                        drawPen.DashStyle = POConvert.ToDashStyle(bSty.ToString());
                                                    }
                                                    else
                                                    {
                                                        drawPen.Width = (float)borderWidth;
                                                        drawPen.DashStyle = borderStyle;
                                                    }

                                                    drawPen.Color = _txtForeColor;
                                                    brush.Color = _txtBackColor;

                                                    // Position and size are converted from 96-per-inch
                                                    // units to hundredths of an inch and rounded down.
                                                    // The top uses the line's current top plus the
                                                    // element's offset, and the height excludes the
                                                    // offset.
                                                    int boxLeft = (int)Math.Floor((decimal)(nObjLeft + nTxtLeft) / 96M * 100M);
                                                    int boxTop = (int)Math.Floor((decimal)(nTextY + nLinLth) / 96M * 100M);
                                                    int boxWidth = (int)Math.Floor((decimal)nObjWidth / 96M * 100M);
                                                    int boxHeight = (int)Math.Floor((decimal)(nObjHeight - nLinLth) / 96M * 100M);
                                                    if (brush.Color != Color.White)
                                                    {
                                                        GraphicObject.FillRectangle(brush, boxLeft, boxTop, boxWidth, boxHeight);
                                                    }
                                                    GraphicObject.DrawRectangle(drawPen, boxLeft, boxTop, boxWidth, boxHeight);
                                                    break;

                                                // Ends are reset, so values from an earlier element
                                                // cannot leak into this line.
                                                case PageObject.eElementType.Line:
                                                    nLeft = 0;
                                                    nRight = 0;
                                                    nTop = 0;
                                                    nBottom = 0;

                                                    if (_reportVersion < 2)
                                                    {
                                                        drawPen.Width = (float)nPtSze;
                                                        drawPen.DashStyle = POConvert.ToDashStyle(bSty.ToString());
                                                        drawPen.Color = _txtForeColor;
                                                        nLeft = (int)Math.Floor((decimal)(nObjLeft + nTxtLeft) / 96M * 100M);
                                                        nTop = (int)Math.Floor((decimal)(nTextY + nLinLth) / 96M * 100M);
                                                        // In older versions, the width field is treated as
                                                        // the right-hand x position rather than a length.
                                                        nRight = (int)Math.Floor((decimal)(nObjWidth + nTxtLeft) / 96M * 100M);
                                                        nBottom = (int)Math.Floor((decimal)(nTextY + nObjHeight) / 96M * 100M);
                                                    }
                                                    else
                                                    {
                                                        drawPen.Width = (float)borderWidth;
                                                        drawPen.DashStyle = borderStyle;
                                                        drawPen.Color = _txtForeColor;
                                                        nLeft = (int)Math.Floor((decimal)(nObjLeft + nTxtLeft) / 96M * 100M);
                                                        nTop = (int)Math.Floor((decimal)(nTextY + nLinLth) / 96M * 100M);
                                                        // In version 2, the right end is left plus width,
                                                        // and the bottom also includes the element's offset.
                                                        nRight = (int)Math.Floor((decimal)(nObjWidth + nObjLeft + nTxtLeft) / 96M * 100M);
                                                        nBottom = (int)Math.Floor((decimal)(nTextY + nObjHeight + nLinLth) / 96M * 100M);
                                                    }

                                                    // Snapping makes the line exactly horizontal or
                                                    // vertical, whichever its larger span suggests.
                                                    TweakLineEnds(ref nLeft, ref nTop, ref nRight, ref nBottom);
                                                    GraphicObject.DrawLine(drawPen, new System.Drawing.Point(nLeft, nTop), new System.Drawing.Point(nRight, nBottom));
                                                    break;

                                                case PageObject.eElementType.Picture:
                                                    // A non-empty data value names the image. Otherwise
                                                    // the element's picture field is used. Position and
                                                    // size stay in 96-per-inch units.
                                                    if (tmpDat.Length > 0)
                                                    {
                                                        DrawPicture(GraphicObject, tmpDat, nObjLeft, nTextY + nLinLth, nObjWidth, nObjHeight);
                                                    }
                                                    else
                                                    {
                                                        DrawPicture(GraphicObject, strPicture, nObjLeft, nTextY + nLinLth, nObjWidth, nObjHeight);
                                                    }
                                                    break;
                                            }
                                        }
                                        // Moves to the next structured line by the step read from
                                        // the line header.
                                        nTextY += nCount;
                                    }
                                }
                                else
                                {
                                    // Plain-text rows are drawn at the block's top and left
                                    // through ConvertPixels with the page offsets. Right alignment
                                    // anchors at the current element left plus width.
                                    brush.Color = SetColorFromPen(drawPen.Color);
                                    int plainTop = ConvertPixels(nTxtTop) + _offsetY;
                                    int plainLeft = nTxtLeft;
                                    if (nAlign == PageObject.eAlignment.Right)
                                    {
                                        drawFormat.Alignment = StringAlignment.Far;
                                        plainLeft = nObjLeft + nObjWidth;
                                    }
                                    else
                                    {
                                        drawFormat.Alignment = StringAlignment.Near;
                                    }
                                    plainLeft = ConvertPixels(plainLeft) + _offsetX;
                                    // A trailing space is appended, and the measurable range
                                    // covers the whole string including it.
                                    textBlock += " ";
                                    CharacterRange textRange = new CharacterRange(0, textBlock.Length);
                                    drawFormat.SetMeasurableCharacterRanges(new CharacterRange[] { textRange });
                                    GraphicObject.DrawString(textBlock, printFont, brush, plainLeft, plainTop, drawFormat);
                                    textBlock = string.Empty;
                                }
                            }
                        }
                        break;

                    case "-*Picture*-":
                        row.MoveNext();
                        // The stored path is redirected to a known image folder when needed. The
                        // next row holds four tab-separated numbers.
                        pictureFile = ValidImagePath(row.Current.ToString());
                        row.MoveNext();
                        BinLine = row.Current.ToString();
                        nLeft = int.Parse(ST.MBString.Str_Nxt_Str(1, ref BinLine, "\t"));
                        nRight = int.Parse(ST.MBString.Str_Nxt_Str(1, ref BinLine, "\t"));
                        nTop = int.Parse(ST.MBString.Str_Nxt_Str(1, ref BinLine, "\t"));
                        nBottom = int.Parse(ST.MBString.Str_Nxt_Str(1, ref BinLine, "\t"));
                        // The other picture calls pass left, top, width and height in that order.
                        // Here the second field goes in the left argument and the first field in
                        // the top argument; no page offset or ConvertPixels is applied.
                        DrawPicture(GraphicObject, pictureFile, nRight, nLeft, nTop, nBottom);
                        break;

                    default:
                        break;
                }
            }
            // True if any text element on this page was drawn in the Arial fallback.
            return useAlternateFont;
        }

        public static string ValidImagePath(string imagePath)
        {
            // A path under "\Program Files (x86)", or one that does not exist, is replaced by the
            // first candidate folder that holds a file with the same name. If none matches, the
            // input is returned unchanged, even when it is missing.
            if (imagePath.Contains(@"\Program Files (x86)") || !MBFile.Exist(imagePath))
            {
                List<string> potentialImageFolders = GetPotentialFormDesignImageFolders();
                // Takes the text after the last backslash. A path with no backslash is used whole,
                // because LastIndexOf returns -1.
                string shortPath = imagePath.Substring(imagePath.LastIndexOf(@"\") + 1);
                // Folder and file name are joined directly, so a folder must already end with a
                // separator for the match to work.
                for (int i = 0; i < potentialImageFolders.Count; i++)
                {
                    if (MBFile.Exist(potentialImageFolders[i] + shortPath))
                    {
                        return potentialImageFolders[i] + shortPath;
                    }
                }
            }

            return imagePath;
        }

        /// <summary>
        /// Builds the image search order: shared forms, user custom forms, the legacy "\Bmp\"
        /// folder, then system forms. Only existing directories are added, so the list can be
        /// empty.
        /// </summary>
        static List<string> GetPotentialFormDesignImageFolders()
        {
            List<string> folders = new List<string>();

            if (MBFile.DirExists(ZalriRix.PathUtilities.PathHelper.SharedReportFormsFolder))
            {
                folders.Add(ZalriRix.PathUtilities.PathHelper.SharedReportFormsFolder);
            }
            if (MBFile.DirExists(ZalriRix.PathUtilities.PathHelper.UserCustomReportFormsFolder))
            {
                folders.Add(ZalriRix.PathUtilities.PathHelper.UserCustomReportFormsFolder);
            }
            string legacyImageFolder = ZalriRix.PathUtilities.PathHelper.LegacyMB7Root + @"\Bmp\";
            if (MBFile.DirExists(legacyImageFolder))
            {
                folders.Add(legacyImageFolder);
            }
            if (MBFile.DirExists(ZalriRix.PathUtilities.PathHelper.SystemReportFormsFolder))
            {
                folders.Add(ZalriRix.PathUtilities.PathHelper.SystemReportFormsFolder);
            }
            return folders;
        }

        static void TweakLineEnds(ref int x1, ref int y1, ref int x2, ref int y2)
        {
            // Hack to make lines and rectangles line up when line are nearly horizantle or vertical
            if (Math.Abs(x1 - x2) > Math.Abs(y1 - y2))
            {
                // The longer span wins and the line is snapped flat. Example: (0,0)-(100,3)
                // becomes (0,0)-(100,0). A tie snaps it vertical.
                y2 = y1;
            }
            else
            {
                x2 = x1;
            }
        }


        /// <summary>
        /// Since text behind a line begins a bit further to the left than text not behind a line,
        /// text behind the line must be truncated ONLY when it is significantly close to the beginning of the
        /// line (or if it is too long to fit).
        /// </summary>
        private static string AdjustTextAsNeeded(string Txt, int textWidth, int objLeft, string lineData)
        {
            // Right edge of the measured text. The caller's line data is not consumed, because
            // strings are passed by value.
            int nTmpObjLft = objLeft + textWidth;
            int nLineX = 0;

            // The third comma field of the remaining line data is the next element's left
            // position.
            if (int.TryParse(ST.MBString.Str_Nxt_Str(3, ref lineData, ","), out nLineX))
            {
                string lnDat = ST.MBString.Str_Nxt_Stx(ref lineData, "\t");
                // The next element's alignment is the last comma field before its tab.
                string LnAlg = lnDat.Substring(lnDat.LastIndexOf(",") + 1);
                if (nLineX > objLeft)
                {
                    // The last character is dropped only when the next element starts to the
                    // right, is left-aligned, and begins less than 8 units after this text ends.
                    // Example: left 100 and width 50 against a next left of 155 leaves a gap of 5,
                    // so the text is shortened.
                    if ((LnAlg.ToLower() == "left") && (nLineX - nTmpObjLft < 8))
                    {
                        Txt = Txt.Substring(0, Txt.Length - 1);
                    }
                }
            }

            return Txt;
        }

        public static int GetTextWidth(string text, Font font, double size)
        {
            // Measures with a font of the same family and style at the requested size. Prt_Rvw
            // uses this to measure print text at a DPI-reduced size.
            Font measureFont = new Font(font.Name, (float)size, font.Style);
            return ST.MBString.GetTextWidth(text, measureFont);
        }

    }
}
