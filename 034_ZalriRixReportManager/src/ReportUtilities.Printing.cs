/*
 * Draws paginated report data onto a printer page or onto a preview surface that has drill-down
 * mouse zones. The data arrives as marker strings followed by tab- and comma-delimited records.
 * PrintAllPages is a PrintPage handler: it walks _reportPages.AllPages, skips pages at or below
 * _lastPagePrinted and computes tile offsets when one report page spans several physical sheets.
 * It then calls Prt_Rvw for each page and sets HasMorePages to end the event. Every Prt_Rvw call
 * increments GlobalValues.RptPgn, and PrintAllPages reads that counter afterwards for tiling and
 * resume decisions. The helpers resolve image paths across candidate folders, snap near-straight
 * lines, trim overlapping text and measure text at a chosen size.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;
using System.IO;
using System.Windows.Forms;
using System.Drawing;
using System.Text;
using ZalriRix.PrintingUtilities;
using ZalriRix.FileUtilities;
using ZalriRix.StringUtilities;
using ZalriRix.PathUtilities;
using ZalriRix.DrillDown;

namespace ZalriRix.ReportManager
{
    public partial class ReportUtilities
    {
        #region ---> Functions

        #region Printing functions

        /// <param name="sender">object</param>
        /// <param name="e">PrintPageEventArgs</param>
        public static void PrintAllPages(object sender, PrintPageEventArgs e)
        {
            // Counts report pages within this event so that pages already handled by an earlier
            // PrintPage call can be skipped by comparing against _lastPagePrinted.
            int iCurrentPageIndex = 0;
            // The invalid-font flag is cleared at the start of every PrintPage event and is raised
            // again if any page drawn in this event reports a substituted font.
            SetHasInvalidFont(false);
            // Works out how many sheets tall one report page is, with a minimum of one. For
            // example, a printer height of 2200 with PgeHgt 11 gives 2200 / 100 / 11 = 2.
            int PageCntH = Math.Max((int)(PrinterSetup.GetPrinterHeight() / 100f / GlobalValues.PgeHgt), 1);
            // Counts above ten are reduced by one, so a computed 12 becomes 11. Counts of ten or
            // less are left as they are.
            if (PageCntH > 10) PageCntH -= 1;
            // Same computation across the width. A printer width of 1700 with PgeWdt 8.5 gives 2.
            // The total tile count is height times width.
            int PageCntW = Math.Max((int)(PrinterSetup.GetPrinterWidth() / 100f / GlobalValues.PgeWdt), 1);
            int PageCntT = PageCntH * PageCntW;
            List<ReportRows> allPages = _reportPages.AllPages;
            foreach (ReportRows currentReportRow in allPages)
            {
                // Pumps the message queue so the UI stays responsive and a stop request can turn
                // PrintingStopLight red. The light is checked before each page is drawn.
                Application.DoEvents();
                if (PrintingStopLight.IsRed == true) break;
                ++iCurrentPageIndex;
                // Pages up to _lastPagePrinted were handled by an earlier PrintPage event, so only
                // later pages are drawn here.
                if (iCurrentPageIndex > _lastPagePrinted)
                {
                    if (PageCntT > 1)
                    {
                        if (PageCntW > 1)
                        {
                            // RptPgn has not yet been incremented for this sheet, so RptPgn + 1 is
                            // the sheet about to print. With PageCntW 2 and RptPgn 3, (4 % 2) is
                            // 0, which maps to column 2.
                            _columnPos = (GlobalValues.RptPgn + 1) % PageCntW;
                            if (_columnPos == 0) _columnPos = PageCntW;
                        }
                        else _columnPos = 1;
                        if (PageCntH > 1)
                        {
                            // The sheet number is taken modulo the total tile count, with 0 mapped
                            // to the last tile, and then divided by the width to get the tile row.
                            // With a 2x2 grid and RptPgn 2, sheet 3 gives 3 % 4 = 3 and (3 - 1) /
                            // 2 + 1 = row 2; column 3 % 2 = 1.
                            _rowPos = (GlobalValues.RptPgn + 1) % PageCntT;
                            if (_rowPos == 0) _rowPos = PageCntT;
                            if (PageCntW > 1) _rowPos = (_rowPos - 1) / PageCntW + 1;
                        }
                        else _rowPos = 1;

                        // Shifts drawing left and up by whole tile sizes so the chosen tile lands
                        // on the sheet. With column 2 and PgeWdt 8.5, the value passed to
                        // ConvertPixels is 816 (8.5 × 96), and the result is negated.
                        _offsetX = -ConvertPixels((int)((_columnPos - 1) * GlobalValues.PgeWdt * 96.0f));
                        _offsetY = -ConvertPixels((int)((_rowPos - 1) * GlobalValues.PgeHgt * 96.0f));
                    }
                    // A true result means at least one text element fell back to Arial, so the
                    // shared invalid-font flag is raised for this event.
                    if (Prt_Rvw(sender, e, currentReportRow) == true)
                    {
                        SetHasInvalidFont(true);
                    }
                    // Records the sheet counter as the resume point for the next PrintPage event.
                    // The offsets are reset so the next page starts untiled.
                    _lastPagePrinted = GlobalValues.RptPgn;
                    _offsetY = 0;
                    _offsetX = 0;
                    // Another sheet is requested only while the counter is below the number of
                    // report pages.
                    if (GlobalValues.RptPgn < allPages.Count)
                    {
                        if (PageCntT > 1)
                        {
                            // When tiling, the event ends only when the next sheet starts a new
                            // tile group. With 4 tiles, that happens after RptPgn reaches 4,
                            // because 5 % 4 == 1. Otherwise the loop goes on to the next page in
                            // this same event.
                            if ((GlobalValues.RptPgn + 1) % PageCntT == 1)
                            {
                                e.HasMorePages = true;
                                break;
                            }
                        }
                        else
                        {
                            // Without tiling, each event draws exactly one new page and then asks
                            // for another.
                            e.HasMorePages = true;
                            break;
                        }
                    }
                }
            }
        }

        // Draws a page on the preview graphics with the drill-down controller, adjusting for the screen DPI.
        public static bool Prt_Rvw(Controller ddController, ReportRows reportPage, int pageNumber, float viewScale, int version)
        {
            // Only a positive version replaces the stored _reportVersion. Zero or negative values
            // keep whatever version the earlier call set, and that version controls how box and
            // line fields are read.
            if (version > 0) _reportVersion = version;
            // Passing no print arguments makes the core method draw on _previewGraphics, apply the
            // screen DPI factor and build drill-down zones.
            return Prt_Rvw(null, null, ddController, reportPage, pageNumber, viewScale, true);
        }

        // Draws a page on the printer graphics.
        public static bool Prt_Rvw(object sender, PrintPageEventArgs e, ReportRows reportPage)
        {
            // Printer path: there is no drill-down controller, the page number is 0, the scale is
            // 1 and there is no DPI adjustment, so DpiFactor is forced to 1.
            return Prt_Rvw(sender, e, null, reportPage, 0, 1, false);
        }

        /// <summary>
        /// Divides out the DPI factor, then nudges the size by a multiple of 0.04 chosen from the
        /// rounded size modulo 6. For example, 11 at factor 1 gives 11 % 6 = 5 and returns 11.04,
        /// while 8 gives 8 % 6 = 2 and returns 7.92.
        /// </summary>
        public static float ConvertToVB6FontSize(float fontSize, double dpiFactor)
        {
            // Look for Font sizes that are off by 1/25. They are Equal to Remainder of 1/6, 2/6, 3/6, 4/6, 5/6.
            float result = fontSize / (float)dpiFactor;
            // Math.Round rounds midpoints to even, so 8.5 rounds to 8 and falls in the remainder-2
            // case. A negative size gives a negative remainder, which reaches the default case and
            // is returned unadjusted.
            int test = (int)Math.Round((double)result);
            switch (test % 6)
            {
                case 5:
                    return result + 0.04f; // 1/25
                case 4:
                    return result + 0.08f; // 2/25
                case 3:
                    return result + 0.12f; // 3/25
                case 2:
                    return result - 0.08f; //2/25 but negative for this case
                case 1:
                    return result - 0.04f; //1/25 but negative for this case
                case 0:
                default:
                    return result;
            }
        }

        /// <param name="sender">object</param>
        /// <param name="printPageArgs">PrintPageEventArgs</param>
        /// <returns>bool</returns>
        public static bool Prt_Rvw(object sender, PrintPageEventArgs printPageArgs, Controller ddController,  ReportRows reportPage,
            int pageNumber, float viewScale, bool adjustDpiForScreen)
        {
            // Becomes true when a text element's font is not installed or lacks the requested
            // style. It is returned so callers can warn about substituted fonts.
            bool HasInvalidFont = false;
            int x1 = 0;
            int x2 = 0;
            int y1 = 0;
            int y2 = 0;
            int btmOff = 0;
            Color lineCol = Color.Black;
            Color bgCol = Color.White;
            int spacing = 0;
            String fontName = string.Empty;
            float nSize = 0;
             bool bold = false;
             bool italic = false;
            bool underline = false;
            int top = 0;
            int left = 0;
            int objWidth = 0;
            int objHeight = 0;
            int elemLeft = 0;
            int elemWidth = 0;
            int elemHeight = 0;
            PageObject.eAlignment iAlign = PageObject.eAlignment.Left;

            StringBuilder strBld = new StringBuilder();
            strBld.Append(string.Empty);

            string txt = string.Empty;
            string rowData = string.Empty;
            int rowHeight = 0;
            PageObject.eElementType iObjType = PageObject.eElementType.Text;
            int lineExtraSpacing = 0;
            string fontDets = string.Empty;
            string lastFontDets = string.Empty;
            string txFontName = string.Empty;
            decimal fontSize;
            fontSize = 0;
            bool bolBold = false;
            bool bolItal = false;
            bool bolUnder = false;
            Color fCol = Color.Black;
            Color bCol = Color.White;
            int maxChars = 0;
            string formatString = string.Empty;
            int showZero = 0;
            string outText = string.Empty;
            int prevX = 0;
            string lineDat;
            int textX = 0;
            int rowTop = 0;
            DrillDownProperty ddProp;
            int rowNumber = 0;
            bool setLineDrill = false;
            // A single StringFormat is shared by every DrawString on the page. Each text branch
            // sets Alignment before drawing, because the value left by the previous element would
            // otherwise carry over.
            StringFormat strFormat = new StringFormat(StringFormat.GenericTypographic);
            strFormat.FormatFlags = StringFormatFlags.LineLimit | StringFormatFlags.NoClip;
            int penWidth = 0;
            DashStyle penStyle = DashStyle.Solid;
            int H = 0;

            double DpiFactor = 0;
            double DpiAdjNfnt = 0;
            // The 10x10 bitmap exists only to read a horizontal resolution. Dividing by 96 gives
            // the DPI factor, so 120 gives 1.25.
            using (Bitmap graph = new Bitmap(10, 10))
            {
                DpiFactor = Convert.ToDouble(graph.HorizontalResolution / 96f);
                // DpiAdjNfnt keeps the measured factor even after DpiFactor is forced to 1 for
                // printing. The printer-side width measurement later divides font sizes by it.
                DpiAdjNfnt = DpiFactor;
            }
            
            // Printer output is not rescaled for screen DPI, so all DpiFactor products below
            // become identity operations.
            if (!adjustDpiForScreen) DpiFactor = 1d;
            Graphics gr;
            if (printPageArgs != null) gr = printPageArgs.Graphics;
            else
            {
                // Old mouse zones are cleared before the page is redrawn, so zones from a
                // previously shown page do not remain clickable.
                if (ddController != null) ddController.ClearMouseZones();
                gr = _previewGraphics;
                // Scales the preview by view scale times DPI factor. For example, a view scale of
                // 1.5 at factor 1.25 scales by 1.875.
                gr.ScaleTransform(viewScale * (float)DpiFactor, viewScale * (float)DpiFactor); 
            }

            // The pen and brush are reused for every element on the page. Each branch sets the
            // color, width and dash style it needs, because values from the previous element
            // persist.
            using (Pen sPen = new Pen(Color.Black))
            using (SolidBrush sBG = new SolidBrush(Color.White))
            {
                // Arial 10 is the text font until a text header or element supplies a usable font
                // name.
                Font textFont = new Font("Arial", 10);
                ColorConverter colorConverter = new ColorConverter();

                // The sheet counter is incremented before any drawing. PrintAllPages reads it
                // after this call returns to decide tiling and whether more pages follow.
                GlobalValues.RptPgn++; //---- Ready for next print page
                // Each enumerated item is either a section marker or the payload that follows one.
                // Payload items are consumed by extra MoveNext calls inside the matching case, so
                // unrecognised items are skipped.
                IEnumerator pageRow = reportPage.GetEnumerator();
                pageRow.Reset();
                while (pageRow.MoveNext())
                {
                    txt = pageRow.Current.ToString();
                    switch (txt)
                    {
                        // A box record is one tab-delimited item. Its fields are read in order:
                        // dash style, pen width, left, width, top, height, grid spacing, pen color
                        // and fill color.
                        case "-*Box*-":
                            //.. Box.
                            pageRow.MoveNext();
                            lineDat = pageRow.Current.ToString();
                            sPen.DashStyle = POConvert.ToDashStyle(MBString.Str_Nxt_Str(1, ref lineDat, "\t"));
                            sPen.Width = float.Parse(MBString.Str_Nxt_Str(1, ref lineDat, "\t"));

                            Rectangle boxRect = new Rectangle();
                            boxRect.X = ConvertPixels(int.Parse(MBString.Str_Nxt_Str(1, ref lineDat, "\t"))) + _offsetX; //Left
                            boxRect.Width = ConvertPixels(int.Parse(MBString.Str_Nxt_Str(1, ref lineDat, "\t"))); //width
                            boxRect.Y = ConvertPixels(int.Parse(MBString.Str_Nxt_Str(1, ref lineDat, "\t"))) + _offsetY; //top
                            boxRect.Height = ConvertPixels(int.Parse(MBString.Str_Nxt_Str(1, ref lineDat, "\t")));
                            btmOff = ConvertPixels(int.Parse(MBString.Str_Nxt_Str(1, ref lineDat, "\t"))); //grid spacing
                            sPen.Color = (Color)colorConverter.ConvertFromString(MBString.Str_Nxt_Str(1, ref lineDat, "\t"));
                            sBG.Color = (Color)colorConverter.ConvertFromString(MBString.Str_Nxt_Str(1, ref lineDat, "\t"));
                            // A white fill is treated as no fill and is not painted, so anything
                            // already drawn underneath stays visible.
                            if (sBG.Color != Color.White)
                            {
                                gr.FillRectangle(sBG, boxRect); //.. Fill Rect.
                            }
                            gr.DrawRectangle(sPen, boxRect);
                            //.. Column Grid lines.
                            if (btmOff != 0)
                            {
                                // Horizontal grid lines are drawn every btmOff from the top,
                                // strictly inside the box. With Y 100, height 50 and spacing 20,
                                // lines are drawn at 120 and 140, but not at 150. A spacing of
                                // zero draws no grid.
                                int btm = boxRect.Y + btmOff;
                                while (btm < boxRect.Y + boxRect.Height)
                                {
                                    gr.DrawLine(sPen, boxRect.X, btm, boxRect.X + boxRect.Width, btm);
                                    btm = btm + btmOff;
                                }
                            }
                            break;
                        // A line record reads style, width, both X values, then both Y values,
                        // then color. The X pair comes before the Y pair, not as point pairs.
                        case "-*Line*-":
                            pageRow.MoveNext();
                            lineDat = pageRow.Current.ToString();
                            sPen.DashStyle = POConvert.ToDashStyle(MBString.Str_Nxt_Str(1, ref lineDat, "\t"));
                            sPen.Width = float.Parse(MBString.Str_Nxt_Str(1, ref lineDat, "\t"));
                            x1 = ConvertPixels(int.Parse(MBString.Str_Nxt_Str(1, ref lineDat, "\t"))) + _offsetX;
                            x2 = ConvertPixels(int.Parse(MBString.Str_Nxt_Str(1, ref lineDat, "\t"))) + _offsetX;
                            y1 = ConvertPixels(int.Parse(MBString.Str_Nxt_Str(1, ref lineDat, "\t"))) + _offsetY;
                            y2 = ConvertPixels(int.Parse(MBString.Str_Nxt_Str(1, ref lineDat, "\t"))) + _offsetY;
                            sPen.Color = (Color)colorConverter.ConvertFromString(MBString.Str_Nxt_Str(1, ref lineDat, "\t"));
                            // Near-straight lines are forced exactly horizontal or vertical before
                            // drawing.
                            TweakLineEnds(ref x1, ref y1, ref x2, ref y2);
                            gr.DrawLine(sPen, x1, y1, x2, y2);
                            break;
                        // A text section is a font-name item, then a tab-delimited header, then
                        // content items up to the next "-*Text*-" marker. The header holds size,
                        // pen and background colors, bold, italic and underline flags, top, left,
                        // width, height and alignment.
                        case "-*Text*-":
                            //.. Textual line.
                            pageRow.MoveNext();
                            fontName = pageRow.Current.ToString();
                            pageRow.MoveNext();
                            lineDat = pageRow.Current.ToString();
                            nSize = float.Parse(MBString.Str_Nxt_Str(1, ref lineDat, "\t"));
                            nSize = ConvertToVB6FontSize(nSize, DpiFactor);
                            sPen.Color = (Color)colorConverter.ConvertFromString(MBString.Str_Nxt_Str(1, ref lineDat, "\t"));
                            sBG.Color = (Color)colorConverter.ConvertFromString(MBString.Str_Nxt_Str(1, ref lineDat, "\t"));
                            bold = Convert.ToBoolean(MBString.Str_Nxt_Str(1, ref lineDat, "\t"));
                            italic = Convert.ToBoolean(MBString.Str_Nxt_Str(1, ref lineDat, "\t"));
                            underline = Convert.ToBoolean(MBString.Str_Nxt_Str(1, ref lineDat, "\t"));
                            top = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref lineDat, "\t"));
                            left = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref lineDat, "\t"));
                            objWidth = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref lineDat, "\t"));
                            objHeight = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref lineDat, "\t"));
                            iAlign = POConvert.ToAlignment(MBString.Str_Nxt_Str(1, ref lineDat, "\t"));
                            // H is the header width scaled by the DPI factor. It marks the right
                            // edge of full-line drill-down zones, which span from their left edge
                            // to H.
                            H = (int)(objWidth * DpiFactor);
                            elemLeft = left;
                            elemWidth = objWidth;
                            elemHeight = objHeight;
                            strBld = new StringBuilder("");
                            lineDat = "";
                            // rowTop starts at the header top and advances by each row's height as
                            // object rows are drawn.
                            rowTop = top;
                            // An empty font name keeps the previous textFont, so the header font
                            // carries over from earlier sections.
                            if (fontName != null && fontName.Length > 0)
                            {
                                textFont = new Font(fontName, nSize, POConvert.ToFontStyle(bold, italic, underline));
                            }

                            // Content lines are consumed until the next "-*Text*-" marker. That
                            // marker is consumed here rather than by the outer loop.
                            while (pageRow.MoveNext())
                            {
                                string textLine = pageRow.Current.ToString();
                                if (textLine == "-*Text*-") break;

                                // Trailing line terminators are removed by cutting two characters
                                // at a time until none remain.
                                while (textLine.EndsWith(GlobalValues.CrtLnf))
                                {
                                    textLine = textLine.Substring(0, textLine.Length - 2);
                                }
                                lineDat = textLine;
                                while (lineDat.Length > 0)
                                {
                                    // A line that contains a tab but no "\r\n\t" sequence is
                                    // parsed as rows of positioned page objects. Anything else is
                                    // drawn as one plain text block.
                                    if (lineDat.IndexOf("\t") >= 0 && lineDat.IndexOf("\r\n\t") == -1)
                                    {
                                        //.. Rows of page objects.
                                        lineDat = MBString.Str_Nxt_Str(1, ref lineDat, GlobalValues.CrtLnf);
                                        // Each row, separated by GlobalValues.CrtLnf, is drawn in
                                        // turn. rowNumber counts rows across the whole page and is
                                        // used as the drill-down lookup key.
                                        while (lineDat.Length > 0)
                                        {
                                            rowData = MBString.Str_Nxt_Str(1, ref lineDat, GlobalValues.CrtLnf);
                                            rowNumber++;
                                            // The third tab field of the row gives its height.
                                            // rowTop advances by that amount once every element in
                                            // the row is drawn.
                                            rowHeight = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref rowData, "\t"));
                                            while (rowData.Length > 0)
                                            {
                                                // The line-drill flag is cleared at the start of
                                                // each element.
                                                setLineDrill = false;
                                                // Element fields are read in this order: type, extra
                                                // spacing, left, width and height (comma-separated),
                                                // then alignment. Font details, text, max
                                                // characters, format, zero flag, pen fields for
                                                // version 2 and the picture file follow.
                                                iObjType = POConvert.ToObjectType(MBString.Str_Nxt_Str(1, ref rowData, ","));
                                                lineExtraSpacing = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref rowData, ","));
                                                elemLeft = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref rowData, ","));
                                                elemWidth = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref rowData, ","));
                                                elemHeight = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref rowData, ","));
                                                iAlign = POConvert.ToAlignment(MBString.Str_Nxt_Str(1, ref rowData, "\t"));
                                                fontDets = MBString.Str_Nxt_Str(1, ref rowData, "\t");
                                                // Font details are parsed only when present and
                                                // different from the previous element's. Otherwise
                                                // the earlier font name, size, style flags and
                                                // colors are reused.
                                                if (fontDets.Length > 0 && fontDets != lastFontDets)
                                                {
                                                    txFontName = MBString.Str_Nxt_Str(1, ref fontDets, ",");
                                                    fontSize = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref fontDets, ","));
                                                    fontSize = (decimal)ConvertToVB6FontSize((float)fontSize, DpiFactor);
                                                    bolBold = POConvert.ToBoolean(MBString.Str_Nxt_Str(1, ref fontDets, ","));
                                                    bolItal = POConvert.ToBoolean(MBString.Str_Nxt_Str(1, ref fontDets, ","));
                                                    bolUnder = POConvert.ToBoolean(MBString.Str_Nxt_Str(1, ref fontDets, ","));
                                                    // When the details contain "]", the foreground color
                                                    // runs up to and including the first "]". The
                                                    // background is the rest after dropping its first
                                                    // character. Otherwise both colors are plain comma
                                                    // fields.
                                                    if (fontDets.Contains("]"))
                                                    {
                                                        string colorText = MBString.Str_Nxt_Stx(ref fontDets, "]") + "]";
                                                        fCol = POConvert.ToColor(colorText);
                                                        colorText = fontDets.Substring(1);
                                                        bCol = POConvert.ToColor(colorText);
                                                    }
                                                    else
                                                    {
                                                        fCol = POConvert.ToColor(MBString.Str_Nxt_Str(1, ref fontDets, ","));
                                                        bCol = POConvert.ToColor(MBString.Str_Nxt_Str(1, ref fontDets, ","));
                                                    }
                                                }
                                                lastFontDets = fontDets;
                                                txt = MBString.Str_Nxt_Str(1, ref rowData, "\t");
                                                // The "<-'" sequence in element text stands for a
                                                // line break and is turned into "\r\n" before
                                                // drawing.
                                                txt = txt.Replace("<-'", "\r\n");
                                                maxChars = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref rowData, ","));
                                                formatString = MBString.Str_Nxt_Str(1, ref rowData, ",");
                                                // Commas separate fields in the row, so commas
                                                // inside a format string are stored as "|" and
                                                // restored here.
                                                formatString = formatString.Replace("|", ",");
                                                string zeroFlag = MBString.Str_Nxt_Str(1, ref rowData, ",");
                                                // The zero flag accepts "true" or "false" in any
                                                // case, or a number. Any nonzero number means zeros
                                                // are shown.
                                                if (zeroFlag.Trim().ToLower() == "true")
                                                {
                                                    showZero = 1;
                                                }
                                                else if (zeroFlag.Trim().ToLower() == "false")
                                                {
                                                    showZero = 0;
                                                }
                                                else
                                                {
                                                    showZero = (int)MBString.Str_Num_Val(zeroFlag);
                                                }
                                                // Version 2 rows carry a pen dash style and width.
                                                // These are used by boxes and lines, while older
                                                // rows reuse font fields for those values.
                                                if (_reportVersion == 2)
                                                {
                                                    penStyle = POConvert.ToDashStyle(MBString.Str_Nxt_Str(3, ref rowData, ","));
                                                    int parsedWidth = 0;
                                                    // A width that does not parse leaves penWidth at 0.
                                                    int.TryParse(MBString.Str_Nxt_Str(1, ref rowData, ","), out parsedWidth);
                                                    penWidth = parsedWidth;
                                                }
                                                string pictureFile = MBString.Str_Nxt_Str(1, ref rowData, "\t");
                                                if (MBString.IsNumeric(txt))
                                                {
                                                    // A numeric value of zero, such as "0" or "0.00", is
                                                    // blanked unless the zero flag asked for zeros to be
                                                    // shown.
                                                    if (txt.Trim() == "0" || txt.Trim().StartsWith("0.") && MBString.Str_Num_Val(txt) == decimal.Zero)
                                                    {
                                                        if (showZero == 0)
                                                        {
                                                            txt = "";
                                                        }
                                                    }
                                                }
                                                // Formatting is applied only when IsOKtoFormat
                                                // accepts this text and format pair. Otherwise the
                                                // text is drawn as read.
                                                if (IsOKtoFormat(txt, formatString))
                                                {
                                                    txt = FormatLineText(txt, formatString);
                                                }
                                                switch (iObjType)
                                                {
                                                    case PageObject.eElementType.Text:
                                                        sPen.Color = fCol;
                                                        // A new font is built only when a name is present
                                                        // and POConvert.IsValidPageObject accepts the
                                                        // element size and font size. Otherwise the last
                                                        // textFont is used.
                                                        if (txFontName != null && txFontName.Length > 0 && POConvert.IsValidPageObject(iObjType, elemWidth, elemHeight, (float)fontSize))
                                                        {
                                                            FontStyle style = POConvert.ToFontStyle(bolBold, bolItal, bolUnder);
                                                            // A font that is missing, or that lacks the style,
                                                            // is replaced by Arial at the same size and style,
                                                            // and the invalid-font flag is raised.
                                                            if (FontIsInstalled(txFontName))
                                                            {
                                                                FontFamily family = new FontFamily(txFontName);
                                                                if (family.IsStyleAvailable(style))
                                                                {
                                                                    textFont = new Font(txFontName, (float)fontSize, style);
                                                                }
                                                                else
                                                                {
                                                                    HasInvalidFont = true;
                                                                    textFont = new Font("Arial", (float)fontSize, style);
                                                                }
                                                            }
                                                            else
                                                            {
                                                                HasInvalidFont = true;
                                                                textFont = new Font("Arial", (float)fontSize, style);
                                                            }
                                                        }
                                                        int textWidth = 0;
                                                        // Left-aligned text is cut to maxChars when that is
                                                        // positive. Otherwise characters are removed from
                                                        // the end, one at a time, until the measured width
                                                        // fits elemWidth.
                                                        if (iAlign == PageObject.eAlignment.Left)
                                                        {
                                                            strFormat.Alignment = StringAlignment.Near;
                                                            outText = txt;
                                                            textX = elemLeft + left;
                                                            if (maxChars > 0)
                                                            {
                                                                outText = outText.Substring(0, Math.Min(outText.Length, maxChars));
                                                            }
                                                            else if (adjustDpiForScreen)
                                                            {
                                                                textWidth = MBString.GetTextWidth(outText, textFont);
                                                                while (textWidth > elemWidth && outText.Length > 0)
                                                                {
                                                                    outText = outText.Substring(0, outText.Length - 1);
                                                                    textWidth = MBString.GetTextWidth(outText, textFont);
                                                                }
                                                            }
                                                            else
                                                            {
                                                                // The printer path measures with the font size
                                                                // divided by the screen DPI factor. For example, a
                                                                // 12-point font at factor 1.25 is measured as 9.6
                                                                // points.
                                                                textWidth = GetTextWidth(outText, textFont, textFont.Size / DpiAdjNfnt);
                                                                while (textWidth > elemWidth && outText.Length > 0)
                                                                {
                                                                    outText = outText.Substring(0, outText.Length - 1);
                                                                    textWidth = GetTextWidth(outText, textFont, textFont.Size / DpiAdjNfnt);
                                                                }
                                                            }
                                                        }
                                                        else
                                                        {
                                                            // Right-aligned text keeps only its last maxChars
                                                            // characters, or is trimmed of trailing spaces. It
                                                            // is anchored at the element's right edge.
                                                            strFormat.Alignment = StringAlignment.Far;
                                                            if (maxChars > 0 && txt.Length - maxChars > 0)
                                                            {
                                                                outText = txt.Substring(txt.Length - maxChars);
                                                            }
                                                            else
                                                            {
                                                                outText = txt.TrimEnd();
                                                            }
                                                            textX = elemLeft + elemWidth + left;
                                                        }
                                                        // textWidth is nonzero only after a left-aligned
                                                        // width measurement, so only that case is checked
                                                        // for crowding the next element.
                                                        if (rowData.Length > 0 && textWidth > 0)
                                                        {
                                                            outText = AdjustTextAsNeeded(outText, textWidth, elemLeft, rowData);
                                                        }
                                                        // spacing saves the unconverted rowTop so that it
                                                        // can be restored after the baseline shift and unit
                                                        // conversion used for this element's drawing.
                                                        spacing = rowTop;
                                                        prevX = textX;
                                                        // The text is lowered by the floor of 7/15 of the
                                                        // font size plus extra spacing. A 10-point font adds
                                                        // 4, because 4.67 floors to 4.
                                                        rowTop = rowTop + (int)Math.Floor((double)(textFont.Size * 7f / 15f)) + lineExtraSpacing;
                                                        // Positions are scaled by 100/96 and floored before
                                                        // the page offset is added. For example, 192 becomes
                                                        // 200.
                                                        textX = (int)Math.Floor(textX / 96m * 100m) + _offsetX;
                                                        rowTop = (int)Math.Floor(rowTop / 96m * 100m) + _offsetY;
                                                        if (bCol != Color.White)
                                                        {
                                                            sBG.Color = bCol;
                                                            // This fill converts left and size the same way as
                                                            // the text position, and uses the converted and
                                                            // offset rowTop.
                                                            int fillLeft = (int)Math.Floor((elemLeft + left) / 96m * 100m) + _offsetX;
                                                            gr.FillRectangle(sBG, fillLeft, rowTop, (int)Math.Floor(elemWidth / 96m * 100m), (int)Math.Floor(elemHeight / 96m * 100m));
                                                        }
                                                        // The text brush takes the pen color, which was set
                                                        // from the element's foreground color.
                                                        sBG.Color = sPen.Color;
                                                        gr.DrawString(outText, textFont, sBG, textX, rowTop, strFormat);
                                                        rowTop = spacing;
                                                        if (ddController != null)
                                                        {
                                                            ddProp = ddController.FindPropInCollection(elemLeft, pageNumber, rowNumber);
                                                            if (ddProp != null)
                                                            {
                                                                // Drill zones use the unconverted row top scaled by
                                                                // the DPI factor, plus 2 and the extra spacing, and
                                                                // a height reduced by 4 × DpiFactor. With spacing
                                                                // 100 and factor 1.25, the top is 127. A height of
                                                                // 20 becomes 25 − 5 = 20.
                                                                int zoneTop = (int)(spacing * DpiFactor) + 2 + lineExtraSpacing;
                                                                int zoneLeft = (int)(elemLeft * DpiFactor) + left;
                                                                int zoneHeight = (int)(elemHeight * DpiFactor) - (int)(4d * DpiFactor);
                                                                int zoneWidth = (int)(elemWidth * DpiFactor);
                                                                ddController.AddToDrillablePageList(pageNumber.ToString());
                                                                // A line-drill property gets a zone stretching from
                                                                // its left edge to H, which covers the rest of the
                                                                // row. For example, H 800 and zoneLeft 100 give a
                                                                // width of 700. Other properties cover only the
                                                                // element.
                                                                if (ddProp.ddIsLineDrill && !setLineDrill)
                                                                {
                                                                    ddController.CreateMouseZone(zoneTop, zoneLeft, H - zoneLeft, zoneHeight, pageNumber + 1, ref ddProp);
                                                                    setLineDrill = true;
                                                                }
                                                                else
                                                                {
                                                                    ddController.CreateMouseZone(zoneTop, zoneLeft, zoneWidth, zoneHeight, pageNumber + 1, ref ddProp);
                                                                }
                                                            }
                                                        }
                                                        break;
                                                    case PageObject.eElementType.Box:
                                                        // Older rows reuse the font size as the pen width
                                                        // and the italic flag's text as the dash style.
                                                        if (_reportVersion < 2)
                                                        {
                                                            sPen.Width = (float)fontSize;
                                                            sPen.DashStyle = POConvert.ToDashStyle(bolItal.ToString());
                                                        }
                                                        else
                                                        {
                                                            sPen.Width = penWidth;
                                                            sPen.DashStyle = penStyle;
                                                        }
                                                        sPen.Color = fCol;
                                                        sBG.Color = bCol;
                                                        // The box uses the row top plus extra spacing, and
                                                        // its height is reduced by the same spacing. All
                                                        // values are scaled by 100/96. The page offsets are
                                                        // not applied here.
                                                        int boxLeft = (int)Math.Floor((elemLeft + left) / 96m * 100m);
                                                        int boxTop = (int)Math.Floor((rowTop + lineExtraSpacing) / 96m * 100m);
                                                        int boxWidth = (int)Math.Floor(elemWidth / 96m * 100m);
                                                        int boxHeight = (int)Math.Floor((elemHeight - lineExtraSpacing) / 96m * 100m);
                                                        if (sBG.Color != Color.White)
                                                        {
                                                            gr.FillRectangle(sBG, boxLeft, boxTop, boxWidth, boxHeight);
                                                        }
                                                        gr.DrawRectangle(sPen, boxLeft, boxTop, boxWidth, boxHeight);
                                                        break;
                                                    case PageObject.eElementType.Line:
                                                        int lineX1 = 0;
                                                        int lineY1 = 0;
                                                        int lineX2 = 0;
                                                        int lineY2 = 0;
                                                        if (_reportVersion < 2)
                                                        {
                                                            sPen.Width = (float)fontSize;
                                                            sPen.DashStyle = POConvert.ToDashStyle(bolItal.ToString());
                                                            sPen.Color = fCol;
                                                            lineX1 = (int)Math.Floor((elemLeft + left) / 96m * 100m);
                                                            lineY1 = (int)Math.Floor((rowTop + lineExtraSpacing) / 96m * 100m);
                                                            // In pre-version-2 rows the end X comes from the
                                                            // element width plus the header left, without
                                                            // elemLeft. Version 2 adds elemLeft and extra
                                                            // spacing to the end point.
                                                            lineX2 = (int)Math.Floor((elemWidth + left) / 96m * 100m);
                                                            lineY2 = (int)Math.Floor((rowTop + elemHeight) / 96m * 100m);
                                                        }
                                                        else
                                                        {
                                                            sPen.Width = penWidth;
                                                            sPen.DashStyle = penStyle;
                                                            sPen.Color = fCol;
                                                            lineX1 = (int)Math.Floor((elemLeft + left) / 96m * 100m);
                                                            lineY1 = (int)Math.Floor((rowTop + lineExtraSpacing) / 96m * 100m);
                                                            lineX2 = (int)Math.Floor((elemWidth + elemLeft + left) / 96m * 100m);
                                                            lineY2 = (int)Math.Floor((rowTop + elemHeight + lineExtraSpacing) / 96m * 100m);
                                                        }
                                                        TweakLineEnds(ref lineX1, ref lineY1, ref lineX2, ref lineY2);
                                                        gr.DrawLine(sPen, new Point(lineX1, lineY1), new Point(lineX2, lineY2));
                                                        break;
                                                    case PageObject.eElementType.Picture:
                                                        int picLeft = (int)Math.Floor((elemLeft + left) / 96m * 100m);
                                                        int picTop = (int)Math.Floor((rowTop + lineExtraSpacing) / 96m * 100m);
                                                        int picWidth = (int)Math.Floor(elemWidth / 96m * 100m);
                                                        int picHeight = (int)Math.Floor(elemHeight / 96m * 100m);
                                                        // Text in a picture element is treated as an image
                                                        // path. Otherwise the trailing picture-file field is
                                                        // drawn, using the unscaled element width and
                                                        // height.
                                                        if (txt.Length > 0)
                                                        {
                                                            DrawPicture(gr, txt, picLeft, picTop, picWidth, picHeight);
                                                        }
                                                        else
                                                        {
                                                            DrawPicture(gr, pictureFile, picLeft, picTop, elemWidth, elemHeight);
                                                        }
                                                        break;
                                                }
                                            }
                                            // After every element of a row is drawn, the next row
                                            // starts rowHeight further down.
                                            rowTop += rowHeight;
                                        }
                                    }
                                    else
                                    {
                                        //.. Plain text block.
                                        sBG.Color = SetColorFromPen(sPen.Color);
                                        // Plain text uses top and left from the header,
                                        // converted for this line only.
                                        int plainTop = ConvertPixels(top) + _offsetY;
                                        // Plain text takes its top and left from the section
                                        // header. Right alignment anchors at elemLeft + elemWidth,
                                        // using whichever values were parsed last.
                                        int plainLeft = left;
                                        if (iAlign == PageObject.eAlignment.Right)
                                        {
                                            strFormat.Alignment = StringAlignment.Far;
                                            plainLeft = elemLeft + elemWidth;
                                        }
                                        else
                                        {
                                            strFormat.Alignment = StringAlignment.Near;
                                        }
                                        plainLeft = ConvertPixels(plainLeft) + _offsetX;
                                        // A trailing space is added and a measurable range
                                        // covering the whole string is set before drawing.
                                        // Clearing lineDat afterwards ends the loop for this
                                        // content item.
                                        lineDat += " ";
                                        CharacterRange range = new CharacterRange(0, lineDat.Length);
                                        strFormat.SetMeasurableCharacterRanges(new CharacterRange[] { range });
                                        gr.DrawString(lineDat, textFont, sBG, plainLeft, plainTop, strFormat);
                                        lineDat = string.Empty;
                                    }
                                }
                            }
                            break;

                        // A picture section is a path item followed by a tab-delimited record read
                        // as top, left, width and height. Top is read first.
                        case "-*Picture*-":
                            //.. Picture.
                            string imagePath = string.Empty;
                            pageRow.MoveNext();
                            // The stored path is resolved through the candidate image folders. The
                            // result may be empty when no file is found.
                            imagePath = ValidImagePath(GlobalValues.strUserID, pageRow.Current.ToString()); //.. Image path
                            pageRow.MoveNext();
                            lineDat = pageRow.Current.ToString();
                            int imageTop = int.Parse(MBString.Str_Nxt_Str(1, ref lineDat, "\t"));
                            int imageLeft = int.Parse(MBString.Str_Nxt_Str(1, ref lineDat, "\t"));
                            int imageWidth = int.Parse(MBString.Str_Nxt_Str(1, ref lineDat, "\t"));
                            int imageHeight = int.Parse(MBString.Str_Nxt_Str(1, ref lineDat, "\t"));
                            // When a logo path was found earlier, the newly resolved path is
                            // recorded if it differs from that path or that file no longer exists.
                            if (!string.IsNullOrEmpty(LogoPath.OrigLogoPath))
                            {
                                //This means that we looped through a list of potential folders and found one here
                                if (LogoPath.OrigLogoPath != imagePath || !File.Exists(LogoPath.OrigLogoPath))
                                {
                                    LogoPath.NewLogoPath = imagePath;
                                }
                            }

                            // The image is drawn with the record values as read. No pixel
                            // conversion or tile offset is applied.
                            DrawPicture(gr, imagePath, imageLeft, imageTop, imageWidth, imageHeight);
                            break;
                    }
                }
            } //end using, local pens

            return HasInvalidFont;
        }

        #endregion

        /// <summary>
        /// A path that contains "\Program Files (x86)", or that does not exist, is searched for by
        /// file name in the candidate folders, in priority order, and the first match wins.
        /// Otherwise, an existing path is returned unchanged and a missing one becomes an empty
        /// string.
        /// </summary>
        public static string ValidImagePath(string loginName, string imagePath)
        {
            //first check to see if it was saved in the old form designer location.
            if (imagePath.Contains("\\Program Files (x86)") || !MBFile.Exist(imagePath))
            {
                //get the potential folders in priority order CompanyReportFormsFolder, SharedReportFormsFolder, UserCustomReportFormsFolderSQL, SystemReportFormsFolder
                List<string> potentialFolders = GetPotentialFormDesignImageFolders(loginName);

                //get the filename and go through all potential folders
                string fileName = imagePath.Substring(imagePath.LastIndexOf("\\") + 1);
                // Folder and file name are joined by plain concatenation, so each folder string
                // must already end with a separator for the lookup to find anything.
                for (int i = 0; i < potentialFolders.Count; i++)
                {
                    //if we find a file with the same name show that, otherwise use what was sent in
                    if (MBFile.Exist(potentialFolders[i] + fileName))
                    {
                        return potentialFolders[i] + fileName;
                    }
                }
            }
            // An existing Program Files path with no match in the candidate folders is still
            // returned as given.
            if (!MBFile.Exist(imagePath))
            {
                return string.Empty;
            }
            return imagePath;
        }



        /// <summary>
        /// Returns only folders that exist, in a fixed priority order: company, shared, the user's
        /// custom folder for loginName, then system. The result may be empty.
        /// </summary>
        public static List<string> GetPotentialFormDesignImageFolders(string loginName)
        {
            //get the potential folders in priority order CompanyReportFormsFolder, SharedReportFormsFolder, UserCustomReportFormsFolderSQL, SystemReportFormsFolder
            List<string> potentialFolders = new List<string>();
            if (MBFile.DirExists(PathHelper.CompanyReportFormsFolder))
            {
                potentialFolders.Add(PathHelper.CompanyReportFormsFolder);
            }
            if (MBFile.DirExists(PathHelper.SharedReportFormsFolder))
            {
                potentialFolders.Add(PathHelper.SharedReportFormsFolder);
            }
            if (MBFile.DirExists(PathHelper.UserCustomReportFormsFolderSQL(loginName)))
            {
                potentialFolders.Add(PathHelper.UserCustomReportFormsFolderSQL(loginName));
            }
            if (MBFile.DirExists(PathHelper.SystemReportFormsFolder))
            {
                potentialFolders.Add(PathHelper.SystemReportFormsFolder);
            }

            return potentialFolders;
        }


        //Tweak lines that are slightly off horizontal or vertical.
        private static void TweakLineEnds(ref int x1, ref int y1, ref int x2, ref int y2)
        {
            // Whichever axis has the larger span is kept and the other is flattened. For example,
            // (0,0)-(100,3) becomes horizontal with y2 = 0. Equal spans favour vertical, so
            // (0,0)-(5,5) sets x2 = 0.
            if (Math.Abs(x1 - x2) > Math.Abs(y1 - y2))
            {
                y2 = y1;
            }
            else x2 = x1;
        }
        /// <summary>
        /// Removes one trailing character from Txt when the next element is left-aligned and starts
        /// fewer than 8 units past this text's right edge. lineData is a copy of the remaining row,
        /// so the caller's row is not consumed.
        /// </summary>
        private static string AdjustTextAsNeeded(string Txt, int textWidth, int objLeft, string lineData)
        {
            int objRight = objLeft + textWidth;
            int B = 0;
            // The third comma field of the remaining row is taken as the next element's left edge.
            // If it does not parse as an integer, the text is returned unchanged.
            bool isInt = int.TryParse(MBString.Str_Nxt_Str(3, ref lineData, ","), out B);
            if (isInt)
            {
                //Check next object for overlap.
                string collumnData = MBString.Str_Nxt_Stx(ref lineData, "\t");
                string nextObjAlign = collumnData.Substring(collumnData.LastIndexOf(",") + 1);
                // For example, objLeft 100 with textWidth 50 gives a right edge of 150. A next
                // element at 155 leaves a gap of 5, so one character is dropped.
                if (B > objLeft && nextObjAlign.ToLower() == "left" && B - objRight < 8)
                {
                    Txt = Txt.Substring(0, Txt.Length - 1);
                }
            }

            return Txt;
        }


        public static int GetTextWidth(string text, Font font, double size)
        {
            // A temporary font with the same name and style, but the requested size, is used only
            // for this measurement and is disposed afterwards.
            using (Font newFont = new Font(font.Name, (float)size, font.Style))
            {
                return MBString.GetTextWidth(text, newFont);
            }
        }
        #endregion
    }
}
