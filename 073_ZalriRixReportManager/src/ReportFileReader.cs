/*
 * Loads report layout and report definition files into GlobalValues and into lists of PageObject.
 * ReadFormDesign reads a form file's header and objects. For versions below 2 it uses the
 * multi-line record parser GetV13PageObjects, and for later ones it reads one line per object
 * through POConvert; either way it then moves boxes ahead of text. Read_Rpf skips the note at the
 * top of a report definition, reads its header values, collects its row lines and works out
 * calculation names into GlobalValues. The static helpers test whether a report uses a form below
 * version 2 or a custom number, and whether any variable calculation is named in a row.
 */
namespace ZalriRix.ReportManager
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.IO;
    using System.Diagnostics.CodeAnalysis;
    using System.Drawing.Drawing2D;
    using System.Drawing.Printing;
    using System.Text;
    using ZalriRix.DB;
    using ZalriRix.FileUtilities;
    using ZalriRix.PathUtilities;
    using ZalriRix.PrintingUtilities;
    using ZalriRix.StringUtilities;

    /// <summary>
    /// Holds no fields, so every method works only on its arguments and on GlobalValues, and an
    /// instance carries no state between calls.
    /// </summary>
    public class ReportFileReader
    {
        #region File Reading Methods

        /// <summary>
        /// This method reads the report form files. 
        /// </summary>
        /// <param name="reportForm"></param>
        /// <param name="rptPageObjects"></param>
        public void ReadFormDesign(string reportForm, ref List<PageObject> rptPageObjects)
        {
            string lineText = string.Empty;
            string pageObj = string.Empty;
            int Version = 0;
            string FormFile = reportForm;          
            // A rooted path is opened as given; any other value is passed to
            // PathHelper.GetReportFormPath to locate the form file.
            if (!Path.IsPathRooted(reportForm))
            {
                FormFile = PathHelper.GetReportFormPath(reportForm);
            }

            // Encoding.Default is used, so the bytes are decoded with the runtime's default
            // encoding rather than a fixed one.
            StreamReader rdr = new StreamReader(FormFile, Encoding.Default);

            lineText = rdr.ReadLine();
            
            // Version stays 0 unless the first line contains "version" in any case; then the
            // single character at index 9 is parsed, so a version line must have a digit there or
            // Int32.Parse throws.
            if (lineText.ToLower().Contains("version"))
            {
                Version = Int32.Parse(lineText.Substring(9, 1));
            }

            // For versions below 2 the line already read is handed to FormatCalcExpression, and
            // the next line holds both page sizes, parsed with Single.Parse and not
            // unit-converted.
            if (Version < 2)
            {
                GlobalValues.FrmClc = ReportUtilities.FormatCalcExpression(lineText);

                lineText = rdr.ReadLine();
                // Repeated spaces are collapsed first so the single-space delimiter in the two
                // Str_Nxt_Str calls below separates the two values.
                lineText = ReportUtilities.RemoveExtraSpacesFromLineData(lineText);

                GlobalValues.PgeWdt = Single.Parse(MBString.Str_Nxt_Str(1, ref lineText, " "));
                GlobalValues.PgeHgt = Single.Parse(MBString.Str_Nxt_Str(1, ref lineText, " "));
            }
            else
            {
                // Version 2 and later keep one value per line: the calculation, then the two page
                // sizes converted by ConvertToInches, then four lines that are read and discarded
                // so object lines start right after.
                GlobalValues.FrmClc = ReportUtilities.FormatCalcExpression(rdr.ReadLine());
                GlobalValues.PgeWdt = ConvertToInches(rdr.ReadLine());
                GlobalValues.PgeHgt = ConvertToInches(rdr.ReadLine());
                rdr.ReadLine();
                rdr.ReadLine();
                rdr.ReadLine();
                rdr.ReadLine();
            }

            // pages is passed by reference to whichever parser runs and afterward copied to
            // GlobalValues.NumPge.
            int pages = 0;
            if (Version < 2)
            {
                // Old Page Objects
                GetV13PageObjects(ref rptPageObjects, rdr, ref pages);
            }
            else
            {
                // New Page Objects
                while ((pageObj = rdr.ReadLine()) != null)
                {
                    // Every remaining line becomes one object, until ReadLine returns null at end
                    // of file.
                    rptPageObjects.Add(POConvert.StringToPageObject(pageObj, ref pages));
                }
            }

            rdr.Close();

            // Both counts are taken after parsing; RptObj is the list's full count, which includes
            // any objects the caller's list already held.
            GlobalValues.NumPge = pages;
            GlobalValues.RptObj = rptPageObjects.Count;

            // Starting at index 1, each object is compared with the one before it. When an
            // ObjectBox follows a Textx they swap and counter steps back, so the box keeps moving
            // earlier past a run of text objects: [Textx, Textx, Box] becomes [Textx, Box, Textx]
            // and then [Box, Textx, Textx]. counter never drops below 1, so counter - 1 stays a
            // valid index, and a list of zero or one item skips the loop.
            int counter = 1;
            PageObject po = new PageObject();

            // Ensure text formatted objects are not covered up by object boxes.
            while (counter < rptPageObjects.Count)
            {
                if (rptPageObjects[counter].Type == PageObject.eElementType.ObjectBox &&
                    rptPageObjects[counter - 1].Type == PageObject.eElementType.Textx)
                {
                    po = rptPageObjects[counter];
                    rptPageObjects[counter] = rptPageObjects[counter - 1];
                    rptPageObjects[counter - 1] = po;

                    if (counter > 1)
                    {
                        counter--;
                    }
                }
                else
                {
                    counter++;
                }
            }

            // The same list instance is stored in GlobalValues.ObjDta, so later changes through
            // either reference are seen by both.
            GlobalValues.ObjDta = rptPageObjects;
        }

        /// <summary>
        /// This method reads a single line of application specific report and reads the filedata 
        /// into the various data fields 
        /// </summary>
        /// <param name="reader"></param>
        /// <param name="ReportLines"></param>
        /// <param name="version"></param>
        public void Read_Rpf(ref StreamReader reader, ref string[] ReportLines, int version)
        {
            // counter is incremented before each store, so body rows land at index 1 upward and
            // index 0 is not written here; the caller's array must have a slot for every
            // non-header row or the store throws IndexOutOfRangeException.
            int counter = 0;
            string lineText = string.Empty;
            PageObject.eRowType rowType = PageObject.eRowType.Body;
            string col1 = string.Empty;
            string col2 = string.Empty;
            string calc = string.Empty;
            string toCalcField = string.Empty;
            string cName = string.Empty;
            string chk = string.Empty;
            // TitleOnlyNames and chk are comma-terminated lists of 13-character names, built while
            // scanning rows and searched with IndexOf and Contains afterward.
            StringBuilder TitleOnlyNames = new StringBuilder();
            TitleOnlyNames.Append(string.Empty);

            // Reads past the note at the top of the file so the next ReadLine returns the first
            // header value.
            GetCustomReportNote(reader);
            // The three header lines come in a different order for versions 0-1 and version 2; any
            // other version reads none of them. GrpFrm and GrpPge must be integers or Int32.Parse
            // throws.
            switch (version)
            {
                case 0:
                case 1:
                    GlobalValues.RepClc = ReportUtilities.FormatCalcExpression(reader.ReadLine());
                    GlobalValues.GrpFrm = Int32.Parse(reader.ReadLine());
                    GlobalValues.GrpPge = Int32.Parse(reader.ReadLine());
                    break;
                case 2:
                    GlobalValues.GrpFrm = Int32.Parse(reader.ReadLine());
                    GlobalValues.GrpPge = Int32.Parse(reader.ReadLine());
                    GlobalValues.RepClc = ReportUtilities.FormatCalcExpression(reader.ReadLine());
                    break;
            }

            // Header rows are concatenated into RptHdr, each followed by CrtLnf, so it is emptied
            // before the loop.
            GlobalValues.RptHdr = "";
            while ((lineText = reader.ReadLine()) != null)
            {
                // Rows from versions below 2 pass through RowDataToPixel and then have one field
                // removed by RemoveDeadProperty; later versions pass through RowHeightl and
                // NoPrintFlag instead.
                if (version < 2)
                {
                    lineText = POConvert.RowDataToPixel(lineText);
                    lineText = this.RemoveDeadProperty(lineText);
                }
                else
                {
                    lineText = POConvert.RowHeightl(lineText);
                    lineText = POConvert.NoPrintFlag(lineText);
                }

                rowType = GetRowType(lineText);
                if (rowType == PageObject.eRowType.Header)
                {
                    GlobalValues.RptHdr += lineText + GlobalValues.CrtLnf;
                }
                else
                {
                    counter++;
                    ReportLines[counter] = lineText;
                    // The first call strips the leading part of the row, and the loop works on the
                    // rest as col1/col2 pairs taken by the two calls below, until the row is used
                    // up.
                    MBString.Str_Nxt_Str(3, ref lineText, "\t");
                    while (lineText.Length > 0)
                    {
                        col1 = MBString.Str_Nxt_Str(3, ref lineText, "\t");
                        col2 = MBString.Str_Nxt_Str(1, ref lineText, "\t");
                        // Only 13-character col1 values are examined, and the character at index 6
                        // decides the case.
                        if (col1.Length == 13)
                        {
                            switch (col1[6].ToString())
                            {
                                case "^":
                                case "`":
                                    // Rows whose eRowType value is 5 or less add the name to
                                    // TitleOnlyNames once (IndexOf + 1 == 0 means not found).
                                    // Higher rows add it to chk only when the marker is '^', so a
                                    // '`' name in such a row is not recorded.
                                    if ((int)rowType <= 5)
                                    {
                                        if (TitleOnlyNames.ToString().IndexOf(col1) + 1 == 0)
                                        {
                                            TitleOnlyNames.Append(col1 + ",");
                                        }
                                    }
                                    else if ((int)rowType > 5 && !chk.Contains(col1))
                                    {
                                        if (col1[6].ToString() == "^")
                                        {
                                            chk = chk + col1 + ",";
                                        }
                                    }
                                    break;
                                default:
                                    // A '.' at index 6, in a file of version 1 or later, has the
                                    // part of col2 returned by Str_Nxt_Str(5, ..., ",") trimmed
                                    // and tested. "1" or "True" appends col1 to
                                    // GlobalValues.RptNoTtl with no separator.
                                    if (col1[6].ToString() == "." && version > 0)
                                    {
                                        
                                        string isNoTotal = MBString.Str_Nxt_Str(5, ref col2, ",").Trim(); 
                                        if (isNoTotal == "1" || isNoTotal == "True")
                                        {
                                            GlobalValues.RptNoTtl += col1;
                                        }
                                    }

                                    break;
                            }
                        }
                    }
                }
            }

            // The reader passed in is closed here, so the caller cannot read from it after this
            // call.
            reader.Close();

            // The array is cut to counter + 1 slots, covering index 0 and the stored rows at
            // 1..counter; with 3 body rows it becomes length 4. Because ReportLines is passed by
            // ref, the caller receives the new array.
            string[] tmp = new string[counter + 1];
            Array.Copy(ReportLines, tmp, Math.Min(ReportLines.Length, tmp.Length));
            ReportLines = tmp;

            // Each group taken from RepClc by Str_Rtn_Str starts with a calculation name, the text
            // before its first tab. The whole group plus a tab goes into RptClcNme only when that
            // name was seen with '^' in a row above type 5 (chk) and never in a row of type 5 or
            // less (TitleOnlyNames).
            calc = GlobalValues.RepClc;
            while (calc.Length > 0)
            {
                toCalcField = MBString.Str_Rtn_Str(3, ref calc, "\t");
                cName = toCalcField.Substring(0, Math.Min(toCalcField.Length, toCalcField.IndexOf("\t")));

                if (chk.IndexOf(cName) >= 0)
                {
                    if (TitleOnlyNames.ToString().IndexOf(cName) + 1 == 0)
                    {
                        GlobalValues.RptClcNme = GlobalValues.RptClcNme + toCalcField + "\t";
                    }
                }
            }
        }

        /// <summary>
        /// This method reads the custom note stored at the start of the report file. 
        /// </summary>
        /// <param name="rdr"></param>
        /// <returns></returns>
        private string GetCustomReportNote(StreamReader rdr)
        {
            string lineText = string.Empty;
            bool blnLastLine = false;
            // A null first line (empty file) or one made of two copies of GlobalValues.CHR165
            // means there is no note, and only that one line is consumed.
            string rptText = rdr.ReadLine();
            if (string.IsNullOrEmpty(rptText) || rptText == GlobalValues.CHR165 + GlobalValues.CHR165)
            {
                return string.Empty;
            }

            if (rptText.StartsWith(GlobalValues.CHR165) && rptText.EndsWith(GlobalValues.CHR165))
            { // note is only one line
                rptText = rptText.Substring(1, rptText.Length - 2);
            }
            else
            {
                // For a note spanning several lines, the first character is dropped and lines are
                // read until one ends with CHR165, whose last character is cut off. Every line,
                // the first included, is followed by CrtLnf. The closing line must exist, because
                // ReadLine returns null at end of file and EndsWith on null throws.
                rptText = rptText.Substring(1) + GlobalValues.CrtLnf;
                while (!blnLastLine)
                {
                    lineText = rdr.ReadLine();

                    if (lineText.EndsWith(GlobalValues.CHR165))
                    {
                        blnLastLine = true;
                        lineText = lineText.Substring(0, lineText.Length - 1);
                    }

                    rptText = rptText + lineText + GlobalValues.CrtLnf;
                }
            }

            return rptText;
        }

        /// <summary>
        /// Removes the dead property.
        /// </summary>
        /// <param name="lineText">Line text.</param>
        [SuppressMessage("Performance", "CA1807:AvoidUnnecessaryStringCreation", MessageId = "sTemp", Justification = "Reviwed.")]
        private string RemoveDeadProperty(string lineText)
        {
            // Keeps the part Str_Rtn_Str returns and drops the field that Str_Nxt_Stx takes next.
            // The kept part and the rest are then rejoined with one tab.
            string temp = MBString.Str_Rtn_Str(3, ref lineText, "\t");
            string sTemp = MBString.Str_Nxt_Stx(ref lineText, "\t");
            return temp + "\t" + lineText;
        }

        /// <summary>
        /// Gets the type of the row.
        /// </summary>
        /// <returns>The row type.</returns>
        /// <param name="lineText">Line text.</param>
        private PageObject.eRowType GetRowType(string lineText)
        {
            // lineText is a by-value parameter, so the ref call trims only this local copy and the
            // caller's row is unchanged.
            return POConvert.ToRowType(MBString.Str_Nxt_Str(2, ref lineText, "\t"));
        }

        /// <summary>
        /// Converts a pixel value to inches.
        /// </summary>
        /// <returns>The value in inches.</returns>
        /// <param name="pageProperty">Page property.</param>
        private float ConvertToInches(string pageProperty)
        {
            // float.Parse uses the current culture, and the value is divided by 96, so "192" gives
            // 2.
            float value = float.Parse(pageProperty);
            return value / 96;
        }

        /// <summary>
        /// Gets the version 13 page objects.
        /// </summary>
        /// <param name="pageObjects">Page objects.</param>
        /// <param name="rdr">Rdr.</param>
        /// <param name="pages">Pages.</param>
        public void GetV13PageObjects(ref List<PageObject> pageObjects, StreamReader rdr, ref int pages)
        {
            string lineText;
            PageObject.eElementType type;
            int page, width;
            // font starts as Verdana 8 and is replaced only for valid Textx records, so every
            // other object gets the font of the last valid Textx before it, or Verdana 8 if there
            // is none.
            Font font = new Font("verdana", 8);
            
            PageObject.eAlignment alignment;
            
            Color borderColor, fillColor;
            int left, top, height;
            string text;
            int textY;
            bool borders = false;
            bool runCollapsed = false;
            string fontName;
            float fontSize;
            bool italic = false;
            bool underline = false;
            // skip and noPrint are never changed here, so every object is built with both false.
            bool skip = false;
            string textFont = string.Empty;
            bool noPrint = false;
            // borderStyle and borders carry over between records, so a Textx record keeps the
            // borderStyle read for the last non-text record before it.
            DashStyle borderStyle = DashStyle.Solid;
            int lineWidth;
            bool valid = true;
            string eValu = string.Empty;
            int hgIndent = 0;
            
            // One record spans several lines: the space-delimited page, type and geometry line,
            // three more space-delimited value lines, the text font, the font name, a text length
            // and the text lines. Only this read checks for end of file, so a record cut short
            // makes a later read or parse throw.
            while ((lineText = rdr.ReadLine()) != null)
            {
                valid = true;

                // Page, Type, Top, Left, Width, Height - Delimited By Space
                lineText = MBString.RemoveExtraSpaces(lineText);
                page = Int32.Parse(MBString.Str_Nxt_Stx(ref lineText, " "));

                // pages ends up as the highest page number across all records, or keeps the
                // caller's value if that is larger.
                if (page > pages)
                {
                    pages = page;
                }

                type = POConvert.ToObjectType(MBString.Str_Nxt_Stx(ref lineText, " "));
                top = POConvert.ToPixelsY(MBString.Str_Nxt_Stx(ref lineText, " "));
                left = POConvert.ToPixelsX(MBString.Str_Nxt_Stx(ref lineText, " "));
                width = POConvert.ToPixelsX(MBString.Str_Nxt_Stx(ref lineText, " "));
                height = POConvert.ToPixelsY(MBString.Str_Nxt_Stx(ref lineText, " "));

                // For ObjectBox the third and fourth values are far edges and become sizes after
                // pixel conversion: left 100 with a width value of 300 gives width 200.
                if (type == PageObject.eElementType.ObjectBox)
                {
                    width = width - left;
                    height = height - top;
                }

                // A Line with a zero width or height takes left or top in its place.
                if (type == PageObject.eElementType.Line)
                {
                    if (width == 0)
                    {
                        width = left;
                    }
                    if (height == 0)
                    {
                        height = top;
                    }
                }

                lineText = MBString.RemoveExtraSpaces(rdr.ReadLine());
                // The first value on this line is a border flag for Textx and a dash style for
                // every other type.
                if (type == PageObject.eElementType.Textx)
                {
                    borders = POConvert.ToBoolean(MBString.Str_Nxt_Stx(ref lineText, " "));
                }
                else
                {
                    borderStyle = POConvert.ToDashStyle(MBString.Str_Nxt_Stx(ref lineText, " "));
                }

                italic = POConvert.ToBoolean(MBString.Str_Nxt_Stx(ref lineText, " "));
                underline = false;                
                string varValu = MBString.Str_Nxt_Stx(ref lineText, " ");
                // When the third value is numerically below 30 it is read as the underline flag
                // and hgIndent is 0. Otherwise underline is off and the value becomes hgIndent
                // through ToPixelsY, so "1" gives ToBoolean("1") and indent 0, while "45" gives
                // indent ToPixelsY("45").
                if (MBString.Str_Num_Val(varValu) < 30)
                {
                    underline = POConvert.ToBoolean(varValu);
                    hgIndent = 0;
                }
                else
                {
                    underline = false;                    
                    hgIndent = POConvert.ToPixelsY(varValu);
                }

                // <BorderColor>, <LineWidth>, <BackConverColor>, <JustifyText>, <VerticalTextAlign>, <SingleLine> - Delimited By Space
                lineText = MBString.RemoveExtraSpaces(rdr.ReadLine());
                borderColor = POConvert.ToColor(MBString.Str_Nxt_Stx(ref lineText, " "));
                // The middle value is parsed as the font size and, truncated to int, also used as
                // lineWidth: 2.5 gives lineWidth 2.
                fontSize = Single.Parse(MBString.Str_Nxt_Stx(ref lineText, " "));
                lineWidth = (int)fontSize;
                fillColor = POConvert.ToColor(MBString.Str_Nxt_Stx(ref lineText, " "));

                lineText = MBString.RemoveExtraSpaces(rdr.ReadLine());
                alignment = POConvert.ToAlignment(MBString.Str_Nxt_Stx(ref lineText, " "));

                // textY must be an integer or Int32.Parse throws.
                textY = Int32.Parse(MBString.Str_Nxt_Stx(ref lineText, " "));

                runCollapsed = POConvert.ToBoolean(MBString.Str_Nxt_Stx(ref lineText, " "));

                // Pipe characters in the text font line become commas.
                textFont = rdr.ReadLine().Replace("|", ",");
                fontName = rdr.ReadLine();
                int textLength = Int32.Parse(rdr.ReadLine());
                text = rdr.ReadLine();
                // Text lines are joined with "\r\n" until the length reaches textLength, and the
                // two separator characters count toward it. With textLength 10, "Hello" then
                // "World" give "Hello\r\nWorld" (12), ending the loop; a first line already that
                // long reads no more.
                for (; text.Length < textLength; text += rdr.ReadLine())
                {
                    text += "\r\n";
                }

                // Any case of "detail" turns the object into TextDetailRow, so the Textx checks
                // below do not apply to it.
                if (text.ToLower() == "detail")
                {
                    type = PageObject.eElementType.TextDetailRow;
                }

                // For Picture the font name line is passed on as eValu; other types pass an empty
                // string.
                if (type == PageObject.eElementType.Picture)
                {
                    eValu = fontName;
                }
                else
                {
                    eValu = string.Empty;
                }

                if (type == PageObject.eElementType.Textx)
                {
                    // Only Textx objects can be rejected, by IsValidPageObject; a rejected one is
                    // not added and does not change font.
                    valid = POConvert.IsValidPageObject(type, width, height, fontSize);
                    if (valid)
                    {
                        FontStyle fs = POConvert.ToFontStyle(italic, borders, underline);
                        font = new Font(fontName, fontSize, fs);
                    }
                }

                if (valid)
                {
                    pageObjects.Add(new PageObject(type, page, top, left, height, width, font, alignment, fillColor, borderColor, text, textY, textFont, runCollapsed, skip, noPrint, eValu, borderStyle, lineWidth, hgIndent));
                }
            }
        }


        /// <summary>
        /// Determines whether this instance is custom report or old form design the specified reportForm reportNumber.
        /// </summary>
        /// <returns><c>true</c> if this instance is custom report or old form design the specified reportForm reportNumber; otherwise, <c>false</c>.</returns>
        /// <param name="reportForm">Report form.</param>
        /// <param name="reportNumber">Report number.</param>
        public bool IsCustomReportOrOldFormDesign(string reportForm, string reportNumber)
        {
            int version = 0;
            string formFile = string.Empty;

            // Path resolution works the same way as in ReadFormDesign.
            if (Path.IsPathRooted(reportForm))
            {
                formFile = reportForm;
            }
            else
            {
                formFile = PathHelper.GetReportFormPath(reportForm);
            }

            // Only the first line is read before closing, and it must exist, since ToLower on a
            // null line throws.
            StreamReader rdr = new StreamReader(formFile, Encoding.Default);
            string formData = rdr.ReadLine();
            rdr.Close();

            if (formData.ToLower().Contains("version"))
            {
                version = Int32.Parse(formData.Substring(9, 1));
            }

            // Any form below version 2, including one with no version line, gives true without
            // looking at reportNumber.
            if (version < 2)
            {
                return true;
            }

            return IsCustomReport(reportNumber);
        }

        /// <summary>
        /// Determines whether this instance is custom report the specified reportNumber.
        /// </summary>
        /// <returns><c>true</c> if this instance is custom report the specified reportNumber; otherwise, <c>false</c>.</returns>
        /// <param name="reportNumber">Report number.</param>
        internal static bool IsCustomReport(string reportNumber)
        {
            if (reportNumber.Length != 12)
            {
                // not standard report number
                return true;
            }

            if (!MBString.IsNumeric(reportNumber.Substring(0, 8)))
            {
                // not standard report number
                return true;
            }

            // Reached only for 12-character numbers whose first 8 characters pass IsNumeric. The
            // two characters at index 6 are parsed, so "00000025ABCD" gives 25 and returns false,
            // while "00000020ABCD" returns true.
            if (Int32.Parse(reportNumber.Substring(6, 2)) < 21)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Determines whether this instance is report free of variables the specified reportName.
        /// </summary>
        /// <returns><c>true</c> if this instance is report free of variables the specified reportName; otherwise, <c>false</c>.</returns>
        /// <param name="reportName">Report name.</param>
        internal static bool IsReportFreeOfVariables(string reportName)
        {
            bool valid = true;
            string lineText = string.Empty;
            
            int version = 0;
            string strCls = string.Empty;
            int beginningOffset = 0;

            // A relative name is resolved with GetReportPath; an empty or null result returns
            // false without opening anything.
            if (!Path.IsPathRooted(reportName))
            {
                reportName = PathHelper.GetReportPath(reportName);
            }

            if (!string.IsNullOrEmpty(reportName))
            {

                StreamReader rdr = new StreamReader(reportName, Encoding.Default);
                lineText = rdr.ReadLine();

                if (lineText.ToLower().Contains("version"))
                {
                    version = Int32.Parse(lineText.Substring(9, 1));
                }

                // Because the loop below runs from 0 to beginningOffset inclusive, versions 0-1
                // skip 13 lines after the first, version 2 skips 15, and any other version skips
                // one. The next line is taken as the calculations and every remaining line as
                // rows.
                switch (version)
                {
                    case 0:
                    case 1:
                        beginningOffset = 12;
                        break;

                    case 2:
                        beginningOffset = 14;
                        break;
                }

                for (int counter = 0; counter <= beginningOffset; counter++)
                {
                    lineText = rdr.ReadLine();
                }

                strCls = rdr.ReadLine();

                List<string> strHdr = new List<string>();
                while ((lineText = rdr.ReadLine()) != null)
                {
                    strHdr.Add(lineText);
                }

                // The result is true when no variable calculation is named in any row.
                valid = VariableNotUsedInReport(strCls, strHdr);
            }
            else
            {
                valid = false;
            }

            return valid;
        }

        /// <summary>
        /// [SCA Report] there are some regular report converted to SCA reports which have variables. 
        /// but they are not be used. 
        /// this function will determine if need to switch to regular report if a variable is not be used. 
        /// </summary>
        /// <returns>The not used in report.</returns>
        /// <param name="calcs">Calcs.</param>
        /// <param name="rows">Rows.</param>
        private static bool VariableNotUsedInReport(string calcs, List<string> rows)
        {
            // Inverts CalcContainsVariable, so an empty or null calcs string counts as free of
            // variables.
            string[] lines = rows.ToArray();
            return !CalcContainsVariable(calcs, lines);
        }

        /// <summary>
        /// Calcses the contains variables.
        /// </summary>
        /// <returns><c>true</c>, if contains variables was calcsed, <c>false</c> otherwise.</returns>
        /// <param name="calcs">Calcs.</param>
        /// <param name="lines">Lines.</param>
        public bool CalcsContainVariables(string calcs, string[] lines)
        {
            // Instance wrapper that gives callers holding a ReportFileReader access to the private
            // static search.
            return CalcContainsVariable(calcs, lines);
        }

        /// <summary>
        /// Calcs the contains variable.
        /// </summary>
        /// <returns><c>true</c>, if contains variable was calced, <c>false</c> otherwise.</returns>
        /// <param name="calcs">Calcs.</param>
        /// <param name="lines">Lines.</param>
        private static bool CalcContainsVariable(string calcs, string[] lines)
        {
            bool used = false;
            // No calculations means no variable, so the result is false.
            if (string.IsNullOrEmpty(calcs))
            {
                return used;
            }
            
            // Each search starts one character past the last match. The nearest "[S]}", "[N]}"
            // or "[D]}" marker after that point is taken, so every match is visited in order.
            for (int pos = FindNextVariablePosition(calcs, -1); pos > -1; pos = FindNextVariablePosition(calcs, pos))
            {
                // An empty name, as returned for the {PRDDTE[D]} token, is passed over; the first
                // name found in any row ends the search with true.
                string calcName = GetVariableCalcName(calcs, pos);
                if (calcName.Length > 0)
                {
                    if (CalcUsedInLine(calcName, lines))
                    {
                        used = true;
                        break;
                    }
                }
            }

            return used;
        }

        /// <summary>
        /// Finds the next variable position.
        /// </summary>
        /// <returns>The next variable position.</returns>
        /// <param name="calcs">Calcs.</param>
        /// <param name="varPos">Variable position.</param>
        private static int FindNextVariablePosition(string calcs, int varPos)
        {
            // Searching starts one past varPos, so -1 searches from index 0. The result is the
            // smallest index among the three markers, or -1 when none is left: with "[N]}" at 20
            // and "[S]}" at 35, 20 is returned.
            varPos++;

            int foundPos = calcs.IndexOf("[S]}", varPos);
            int nextPos = calcs.IndexOf("[N]}", varPos);
            if (nextPos > -1 && (foundPos == -1 || nextPos < foundPos))
            {
                foundPos = nextPos;
            }

            nextPos = calcs.IndexOf("[D]}", varPos);
            if (nextPos > -1 && (foundPos == -1 || nextPos < foundPos))
            {
                foundPos = nextPos;
            }

            return foundPos;
        }

        /// <summary>
        /// Gets the name of the variable calc.
        /// </summary>
        /// <returns>The variable calc name.</returns>
        /// <param name="calcs">Calcs.</param>
        /// <param name="varPos">Variable position.</param>
        private static string GetVariableCalcName(string calcs, int varPos)
        {
            string calcName = string.Empty;
            // The 11-character window starting 7 before the marker covers a 7-character prefix
            // plus the 4-character marker; "{PRDDTE[D]}" in any case gives an empty name. The
            // marker must be at least 7 characters in, or Substring throws.
            if (calcs.Substring(varPos - 7, 11).ToUpper() != "{PRDDTE[D]}")
            {
                string workCalcs = calcs.Substring(0, varPos);
                // Two tab fields are stepped back from the variable marker. The 13-character
                // calculation name is taken as the text starting 6 characters before the nearest
                // '^' or '`', matching the name layout checked in Read_Rpf.
                workCalcs = workCalcs.Substring(0, workCalcs.LastIndexOf("\t"));
                workCalcs = workCalcs.Substring(0, workCalcs.LastIndexOf("\t"));
                int posCalcName = Math.Max(workCalcs.LastIndexOf("^"), workCalcs.LastIndexOf("`"));
                calcName = workCalcs.Substring(posCalcName - 6, 13);
            }

            return calcName;
        }

        /// <summary>
        /// Calcs the used in line.
        /// </summary>
        /// <returns><c>true</c>, if used in line was calced, <c>false</c> otherwise.</returns>
        /// <param name="calc">Calc.</param>
        /// <param name="lines">Lines.</param>
        private static bool CalcUsedInLine(string calc, string[] lines)
        {
            bool used = false;
            // Each row gets a plain substring test, the first match stops the loop, and an empty
            // array gives false.
            foreach (string line in lines)
            {
                if (line.Contains(calc))
                {
                    used = true;
                    break;
                }
            }

            return used;
        }

        #endregion
    }
}
