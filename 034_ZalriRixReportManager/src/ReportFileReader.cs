/*
 * Reads report form-design files and report-definition files into page objects and global report
 * settings. ReadFormDesign resolves the file path and reads a version digit from the first line.
 * It then parses either the version 2 layout (one page object per line, page size in pixels) or
 * the older multi-line layout through GetV13PageObjects, and publishes the result to GlobalValues.
 * Read_Rpf consumes a report file whose note is read first by GetCustomReportNote, storing row
 * lines and collecting the calc codes used in total and later rows. IsCustomReport classifies
 * report numbers, and IsReportFreeOfVariables with its helpers checks whether a calc that refers
 * to a variable appears in any report row.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Text;
using System.IO;
using System.Text;
using ZalriRix.SQL;
using ZalriRix.BusinessLogic;
using ZalriRix.DataAccess;
using ZalriRix.FileUtilities;
using ZalriRix.PathUtilities;
using ZalriRix.StringUtilities;
using ZalriRix.Foundation;

namespace ZalriRix.ReportManager
{
    public class ReportFileReader
    {
        /// <summary>
        /// Appends the form's page objects to rptPageObjects without clearing it first. It sets
        /// FrmClc, PgeWdt, PgeHgt, NumPge, RptObj and ObjDta on GlobalValues.
        /// </summary>
        public void ReadFormDesign(string loginName, string reportForm, ref List<PageObject> rptPageObjects)
        {
            string lineData = string.Empty;
            int version = 0;
            List<int> groupFields = new List<int>();

            // if reportForm is a full file name to a custom report form, use that.
            // otherwise, it is a standard report form.
            string FileName = reportForm;
            if (!Path.IsPathRooted(reportForm))
            {
                FileName = PathHelper.GetReportFormPath(loginName, reportForm);
            }
            using (StreamReader reader = new StreamReader(FileName, Encoding.Default))
            {
                string versionMarker = reader.ReadLine();
                // The version is the single character at index 9 of the first line, and is read
                // only when that line contains "version" in any letter case. A file without such a
                // line stays at version 0.
                if (versionMarker.ToLower().Contains("version"))
                {
                    version = int.Parse(versionMarker.Substring(9, 1));
                }
                // Below version 2 the first line itself, even when it carried the version marker,
                // is passed on as the form calc expression. The next line holds page width and
                // height as space-separated numbers once extra spaces are removed.
                if (version < 2)
                {
                    GlobalValues.FrmClc = ReportUtilities.FormatCalcExpression(versionMarker);
                    string pgeData = reader.ReadLine();
                    pgeData = ReportUtilities.RemoveExtraSpacesFromLineData(pgeData);
                    GlobalValues.PgeWdt = float.Parse(MBString.Str_Nxt_Str(1, ref pgeData, " "));
                    GlobalValues.PgeHgt = float.Parse(MBString.Str_Nxt_Str(1, ref pgeData, " "));
                }
                else
                {
                    GlobalValues.FrmClc = ReportUtilities.FormatCalcExpression(reader.ReadLine());
                    // Version 2 stores width and height on their own lines in pixels, which are
                    // converted to inches. The four lines after them are read and discarded so
                    // that the page-object lines come next.
                    GlobalValues.PgeWdt = ConvertToInches(reader.ReadLine());
                    GlobalValues.PgeHgt = ConvertToInches(reader.ReadLine());
                    reader.ReadLine();
                    reader.ReadLine();
                    reader.ReadLine();
                    reader.ReadLine();
                }

                int pages = 0;
                if (version >= 2)
                {
                    // New File Format
                    while ((lineData = reader.ReadLine()) != null)
                    {
                        // StringToPageObject also receives groupFields, and the final count of
                        // that list becomes the page count.
                        rptPageObjects.Add(POConvert.StringToPageObject(lineData,ref groupFields));
                    }
                    pages = groupFields.Count;
                }
                else
                {
                    // Old file format
                    GetV13PageObjects(ref rptPageObjects, reader, ref pages);
                }
                // RptObj is taken before the reordering below, but that step only swaps entries,
                // so the count is unchanged.
                GlobalValues.NumPge = pages;
                GlobalValues.RptObj = rptPageObjects.Count;
                int i = 1;
                PageObject tempPageObject = new PageObject();
                // Moves each Detail object ahead of the Text objects directly before it by
                // swapping neighbours, stepping back only while i is above 2. Example: [A, T, T,
                // D] swaps at i=3 to [A, T, D, T] and steps to i=2. It swaps again to [A, D, T, T]
                // and, since i is not above 2, stays at 2, finds a Text there and moves on.
                while (i < rptPageObjects.Count)
                {
                    if (rptPageObjects[i].Type == PageObject.eElementType.Detail && rptPageObjects[i - 1].Type == PageObject.eElementType.Text)
                    {
                        tempPageObject = rptPageObjects[i];
                        rptPageObjects[i] = rptPageObjects[i - 1];
                        rptPageObjects[i - 1] = tempPageObject;
                        if (i > 2)
                        {
                            i--;
                        }
                    }
                    else
                    {
                        i++;
                    }
                }
                GlobalValues.ObjDta = rptPageObjects;
            }
        }

        /// <summary>
        /// Reads a report file from reader into ReportLines and the GlobalValues report fields,
        /// then closes the reader. Rows are stored from index 1 upward, so ReportLines must already
        /// have room for every non-heading row plus one. At the end the array is replaced by one of
        /// exactly i + 1 entries.
        /// </summary>
        public void Read_Rpf(ref StreamReader reader, ref string[] ReportLines, int version)
        {
            int i = 0; //counts line number
            string linText = string.Empty;
            string rptDta = string.Empty;
            PageObject.eRowType rowType = PageObject.eRowType.None;
            string rowText = string.Empty;
            string rptCmpExp = string.Empty;
            string clcNme = string.Empty;
            
            // Get used calc codes
            StringBuilder usedCalcs = new StringBuilder();
            usedCalcs.Append(string.Empty);

            // Need to read in one line before reading sections.
            // This is required for ReportNote
            string comment = GetCustomReportNote(reader);

            // Version 2 files hold the two group values before the report calc line, while version
            // 0 and 1 files hold the calc line first. A version above 2 matches no case and reads
            // none of these lines here.
            if (version > 1)
            {
                switch (version)
                {
                    case 2:
                        {
                            GlobalValues.GrpFrm = int.Parse(reader.ReadLine());
                            GlobalValues.GrpPge = int.Parse(reader.ReadLine());
                            GlobalValues.RepClc = ReportUtilities.FormatCalcExpression(reader.ReadLine());
                            break;
                        }
                }          
            }
            else
            {
                GlobalValues.RepClc = ReportUtilities.FormatCalcExpression(reader.ReadLine());
                GlobalValues.GrpFrm = int.Parse(reader.ReadLine());
                GlobalValues.GrpPge = int.Parse(reader.ReadLine());
            }
            // Only the heading text is cleared here. RptNoTtl and RptClcNme are appended to below
            // without being reset in this method.
            GlobalValues.RptHdr = "";
           
            // Read Report Data
            while ((rptDta = reader.ReadLine()) != null)
            {

                if (version < 2)
                {
                    // Need to convert the rptDta since it doesn't have the NoPrint flag or the rowHeight. 
                    rptDta = POConvert.RowDataToPixel(rptDta); //converts rowwidth (old format value to pixels
                    // RemoveDeadProperty drops one tab-delimited field from old rows after their
                    // pixel conversion. Version 2 rows go through POConvert.RowHeightl and
                    // POConvert.NoPrintFlag instead.
                    rptDta = RemoveDeadProperty(rptDta);
                }
                else
                {
                    rptDta = POConvert.RowHeightl(rptDta); //converts rowwidth (old format value to pixels
                    rptDta = POConvert.NoPrintFlag(rptDta);
                }
                

                rowType = GetRowType(rptDta);

                // Heading rows never reach ReportLines; they are joined into RptHdr, each followed
                // by CrtLnf.
                if (rowType == PageObject.eRowType.Heading)
                {
                    GlobalValues.RptHdr += rptDta + GlobalValues.CrtLnf;
                }
                else
                {
                    // i is incremented before storing, so the first non-heading row lands at index
                    // 1 and index 0 is left as the caller set it.
                    i++;
                    ReportLines[i] = rptDta;

                    rptCmpExp = MBString.Str_Nxt_Str(3, ref rptDta, "\t");
                    // Each pass takes two more pieces off rptDta through Str_Nxt_Str: a code field
                    // and the comma-separated property text that follows it. The loop ends once
                    // rptDta is empty.
                    while (rptDta.Length > 0)
                    {
                        linText = MBString.Str_Nxt_Str(3, ref rptDta, "\t");
                        rowText = MBString.Str_Nxt_Str(1, ref rptDta, "\t");
                        // A code counts only if it is exactly 13 characters long. Its character at
                        // index 6 gives its kind: '^' or '`' for a calc, and '.' for an item whose
                        // no-total flag is checked.
                        if (linText.Length == 13)
                        {
                            char test = linText[6];
                            if (test == '^' || test == '`')
                            {
                                // Calcs seen in rows up to Total are recorded once each in
                                // usedCalcs, comma-separated, where IndexOf + 1 == 0 is a
                                // not-found test. Rows after Total add only their '^' calcs to
                                // clcNme, again without duplicates.
                                if (rowType <= PageObject.eRowType.Total)
                                {
                                    if (usedCalcs.ToString().IndexOf(linText) + 1 == 0)
                                    {
                                        usedCalcs.Append(linText + ",");
                                    }
                                }
                                else
                                {
                                    if (rowType > PageObject.eRowType.Total && !clcNme.Contains(linText))
                                    {
                                        if (linText[6] == '^')
                                        {
                                            clcNme += linText + ",";
                                        }
                                    }
                                }
                            }
                            else if(linText[6] == '.' && version > 0)
                            {
                                // The fifth comma-separated property is the no-total flag. A value
                                // of "1" or "True" appends the bare 13-character code to RptNoTtl
                                // with no separator.
                                string val = MBString.Str_Nxt_Str(5, ref rowText, ",").Trim();
                                if(val == "1" || val == "True")
                                {
                                    // Add to no-total list
                                    GlobalValues.RptNoTtl += linText;
                                }
                            }
                        }
                    }
                }
            }
            // This closes the caller's reader as well, so it must not be read after this call.
            reader.Close();
            // Trims ReportLines to the stored rows. With rows at 1..i, i + 1 entries keep them
            // plus index 0, so three stored rows give a four-entry array.
            string[] temp = new string[i + 1];
            Array.Copy(ReportLines, temp, Math.Min(ReportLines.Length, temp.Length));

            ReportLines = temp;
            rptDta = GlobalValues.RepClc;
            // Walks the report calc list one entry at a time; an entry's name is the text before
            // its first tab. The entry is appended to RptClcNme, followed by a tab, when that name
            // appeared in a row after Total but never in a row up to Total.
            while (rptDta.Length > 0)
            {
                rptCmpExp = MBString.Str_Rtn_Str(3, ref rptDta, "\t");
                string calcName = rptCmpExp.Substring(0, Math.Min(rptCmpExp.Length, rptCmpExp.IndexOf("\t")));
                if (clcNme.IndexOf(calcName) >= 0 && usedCalcs.ToString().IndexOf(calcName) + 1 == 0)
                {
                    GlobalValues.RptClcNme += rptCmpExp + "\t";
                }
            }
        }

        /// <summary>
        /// Reads the report note at the reader's current position and leaves the reader on the
        /// first line after the note, so the header lines that Read_Rpf reads next line up. CHR165
        /// marks where a note starts and ends.
        /// </summary>
        public string GetCustomReportNote(StreamReader rdr)
        {
            string comment = string.Empty;
            bool note = false;
            string line = rdr.ReadLine();

            // Handle NoNote or BlankNote first
            if (string.IsNullOrEmpty(line) || line == GlobalValues.CHR165 + GlobalValues.CHR165)
            {
                // An empty line, end of file, or a line of exactly two CHR165 markers means no
                // note, yet that line is still consumed.
                return string.Empty;
            }
            else if(line.StartsWith(GlobalValues.CHR165) && line.EndsWith(GlobalValues.CHR165))
            {
                // A line that both starts and ends with CHR165 is a one-line note. Only the two
                // markers are removed, and no line break is added.
                line = line.Substring(1, line.Length - 2); // Remove markers
            }
            else
            {// Current line needs to be added
                // Otherwise the note spans several lines. The first character is dropped, and
                // lines are read until one ends with CHR165, which is removed. Every line of the
                // note, the first and last included, is followed by CrtLnf.
                line = line.Substring(1) + GlobalValues.CrtLnf;

                // Since we have not reached the end, we must continue reading
                while (note == false)
                {
                    comment = rdr.ReadLine();
                    //Test for CHR(165) - marks end of ReportNote
                    if(comment.EndsWith(GlobalValues.CHR165))
                    {
                        note = true;
                        comment = comment.Substring(0, comment.Length - 1);
                    }
                    line += comment + GlobalValues.CrtLnf;
                }
            }
            
            return line;
        }

        /// <summary>
        /// Returns the row minus one field: the leading part kept by Str_Rtn_Str with count 3, then
        /// a tab, then what remains after Str_Nxt_Stx has taken off the next tab-delimited field.
        /// </summary>
        private string RemoveDeadProperty(string lineText)
        {
            string begStr = MBString.Str_Rtn_Str(3, ref lineText, "\t");
            string junk = MBString.Str_Nxt_Stx(ref lineText, "\t");
            string value = begStr + "\t" + lineText;
            return value;
        }

        private PageObject.eRowType GetRowType(string lineText)
        {
            // lineText is this method's own copy of the string reference, so consuming it by ref
            // here leaves the caller's row unchanged.
            return POConvert.ToRowType(MBString.Str_Nxt_Str(2, ref lineText, "\t"));
        }

        private float ConvertToInches(string pageProperty)
        {
            float convert = float.Parse(pageProperty);
            // Treats the value as pixels at 96 per inch, so 816 becomes 8.5 and 1056 becomes 11.
            return (convert / 96f);
        }

        /// <summary>
        /// Parses the older multi-line page-object format until end of file and appends one
        /// PageObject per accepted record. It sets pages to the number of distinct group numbers
        /// seen. A record is four space-separated lines, then suffix, font name, text length, and
        /// text that may span several lines.
        /// </summary>
        public void GetV13PageObjects(ref List<PageObject> pageObjects, StreamReader rdr, ref int pages)
        {

            string lineData = string.Empty;
            PageObject.eElementType objType;
            int top, left, height, width;
            PageObject.eAlignment alignment;
            Color foreColor, backColor;
            int byteLen;
            int textLength;
            string text;
            string suffix;
            bool hasCommaSep = false;
            bool autoSize = false;
            string font;
            float fontSize;
            
            bool _italic = false;
            bool _underline = false;
            bool _bold = false;
            string filename = string.Empty;
            System.Drawing.Drawing2D.DashStyle borderDashStyle = System.Drawing.Drawing2D.DashStyle.Solid;
            int borderSize;

            // Add page object data, skipping invalid data fonts
            bool validFont = true;

            string pictureRepeatData = string.Empty; // This can hold a Y-coordinate value that could be misinterpreted as a bool 
            // and converted to true (1) or false(0).  If we get a value < 30, it is most likely true(1)
            int pictureStackOffset = 0;

            List<int> groupFields = new List<int>();
            // Non-text objects reuse the font of the most recent valid Text object, or Verdana 8
            // if none has been read yet.
            Font oldPageFont = new Font("verdana",8);
            while ((lineData = rdr.ReadLine()) != null)
            {
                validFont = true;

                #region Get Data Line
                lineData = StringUtilities.MBString.RemoveExtraSpaces(lineData);
                // The group number is the first field. Each new value is kept once in groupFields,
                // whose count becomes the page count.
                int group = int.Parse(MBString.Str_Nxt_Stx(ref lineData, " ")); // ReportGroup

                if (!groupFields.Contains(group))
                {
                    groupFields.Add(group);
                }

                objType = POConvert.ToObjectType(MBString.Str_Nxt_Stx(ref lineData, " ")); // ObjectType
                top = POConvert.ToPixelsY(MBString.Str_Nxt_Stx(ref lineData, " "));
                left = POConvert.ToPixelsX(MBString.Str_Nxt_Stx(ref lineData, " "));
                width = POConvert.ToPixelsX(MBString.Str_Nxt_Stx(ref lineData, " "));
                height = POConvert.ToPixelsY(MBString.Str_Nxt_Stx(ref lineData, " "));

                // For Detail objects the size fields act as right and bottom edges, so left and
                // top are subtracted after pixel conversion. For example, left 10 and a width
                // field of 110 give a width of 100.
                if (objType == PageObject.eElementType.Detail)
                {
                    width = width - left;
                    height = height - top;
                }
                if(objType == PageObject.eElementType.Line)
                {
                    // A Line with zero width or height takes left or top as that size instead.
                    if (width == 0)
                    {
                        width = left;
                    }
                    if (height == 0)
                    {
                        height = top;
                    }
                }


                lineData = StringUtilities.MBString.RemoveExtraSpaces(rdr.ReadLine());
                // The first field of the second line means italic for Text objects and border dash
                // style for all other types; the bold flag follows for both.
                if (objType == PageObject.eElementType.Text)
                {
                    _italic = POConvert.ToBoolean(MBString.Str_Nxt_Stx(ref lineData, " "));
                }
                else
                {
                    borderDashStyle = POConvert.ToDashStyle(MBString.Str_Nxt_Stx(ref lineData, " "));
                }
           
                _bold = POConvert.ToBoolean(MBString.Str_Nxt_Stx(ref lineData, " "));
                bool notPrnt = false;
                pictureRepeatData = MBString.Str_Nxt_Stx(ref lineData, " ");
                // A numeric value under 30 goes to ToBoolean as the flag and clears the offset.
                // Any other value, such as 240, becomes a Y offset through ToPixelsY, with notPrnt
                // false.
                if (StringUtilities.MBString.Str_Num_Val(pictureRepeatData) < 30)
                {
                    notPrnt = POConvert.ToBoolean(pictureRepeatData);
                    pictureStackOffset = 0;
                }
                else
                {
                    notPrnt = false;
                    pictureStackOffset = POConvert.ToPixelsY(pictureRepeatData);
                }
                lineData = StringUtilities.MBString.RemoveExtraSpaces(rdr.ReadLine());

                foreColor = POConvert.ToColor(MBString.Str_Nxt_Stx(ref lineData, " "));
                
                fontSize = float.Parse(MBString.Str_Nxt_Stx(ref lineData, " "));
                // The same number serves as font size for Text and, truncated to an int, as border
                // size, so 2.7 gives border size 2.
                borderSize = (int) fontSize;
                backColor = POConvert.ToColor(MBString.Str_Nxt_Stx(ref lineData, " "));

                lineData = StringUtilities.MBString.RemoveExtraSpaces(rdr.ReadLine());
                alignment = POConvert.ToAlignment(MBString.Str_Nxt_Stx(ref lineData, " "));
                byteLen = int.Parse(MBString.Str_Nxt_Stx(ref lineData, " "));
                _underline = POConvert.ToBoolean(MBString.Str_Nxt_Stx(ref lineData, " "));

                // Commas in the suffix are stored as '|' in the file and restored here.
                suffix = rdr.ReadLine().Replace("|", ",");

                // For Picture objects this line is taken as the image file name rather than a font
                // name.
                font = rdr.ReadLine();

                textLength = int.Parse(rdr.ReadLine());
                
                text = rdr.ReadLine();
                // Lines are joined with CRLF until the text reaches the stored length, and the two
                // break characters count toward it. A stored length of 9 for "abc" and "defg" is
                // met after one join (3 + 2 + 4).
                while (text.Length < textLength)
                {
                    text += "\r\n";
                    text += rdr.ReadLine();
                }

                // A text of "detail" in any letter case makes the object a Detail, whatever type
                // its first line gave.
                if (text.ToLower() == "detail")
                {
                    objType = PageObject.eElementType.Detail;
                }

                if (objType == PageObject.eElementType.Picture)
                {
                    filename = font;
                }
                else
                {
                    filename = string.Empty;
                }

                // Only Text objects are checked, and validFont is reset at the top of each record,
                // so other types are always added. A valid Text object also sets the font used by
                // the objects after it.
                if (objType == PageObject.eElementType.Text)
                {
                    validFont = POConvert.IsValidPageObject(objType, width, height, fontSize);

                    if (validFont)
                    {
                        FontStyle fStyle = POConvert.ToFontStyle(_bold, _italic, notPrnt);
                        oldPageFont = new System.Drawing.Font(font, fontSize, fStyle);
                    }
                }
                #endregion

                if(validFont)
                {
                    // hasCommaSep and autoSize are never set in this method, so every object from
                    // this format gets false for both.
                    pageObjects.Add(new PageObject(objType, group, top, left, height, width, oldPageFont, alignment,
                        backColor, foreColor, text, byteLen, suffix, _underline, hasCommaSep, autoSize, filename, 
                        borderDashStyle, borderSize, pictureStackOffset));
                }
            }
            pages = groupFields.Count;
        }


        /// <summary>
        /// Returns true for form files below version 2 regardless of reportNumber. From version 2
        /// on, the answer depends only on reportNumber, and a path that is not rooted is resolved
        /// for GlobalValues.strUserID.
        /// </summary>
        public bool IsCustomReportOrOldFormDesign(string reportForm, string reportNumber)
        {
            int version = 0;
            string filename = string.Empty;

            if (Path.IsPathRooted(reportForm))
            {
                filename = reportForm;
            }
            else
            {
                filename = PathHelper.GetReportFormPath(GlobalValues.strUserID, reportForm);
            }

            using (StreamReader reader = new StreamReader(filename, Encoding.Default))
            {
                string versionMarker = reader.ReadLine();
                if (versionMarker.ToLower().Contains("version"))
                {
                    version = int.Parse(versionMarker.Substring(9, 1));
                }
                if (version < 2)
                {
                    return true;
                }
                else
                {
                    return IsCustomReport(reportNumber);
                }
            }
        }

        #region Is Custom Report
        /// <summary>
        /// Example: "000001250000" is 12 characters, its first 8 are numeric and indexes 6 and 7
        /// give 25, so it is standard and returns false. "000001200000" gives 20 and returns true.
        /// The int.Parse step is reached only after those digits were found numeric.
        /// </summary>
        internal static bool IsCustomReport(string reportNumber)
        {
            // Logic:
            // Standard reports are all 12 digits long
            if (reportNumber.Length != 12)
            {
                return true;
            }

            // Standard reports are all numeric in the first 8 digits
            if (!StringUtilities.MBString.IsNumeric(reportNumber.Substring(0, 8)))
            {
                return true;
            }

            // Standard reports have major version greater than 20
            if (int.Parse(reportNumber.Substring(6, 2)) < 21)
            {
                return true;
            }

            return false;
        }
        #endregion

        #region IsReportFreeOfVariables
        /// <summary>
        /// Returns true when no variable-bearing calc of the report appears in its rows. It returns
        /// false when one does, or when the resolved name is null or empty.
        /// </summary>
        internal static bool IsReportFreeOfVariables(string reportName)
        {
            bool result = true;
            string data = string.Empty;
            int version = 0;
            string calcs = string.Empty;
            int ignore = 0;

            // figure out full path of report
            if (!Path.IsPathRooted(reportName))
            {
                reportName = PathHelper.GetReportPath(GlobalValues.strUserID, reportName);
            }

            if (!string.IsNullOrEmpty(reportName))
            {
                using (StreamReader reader = new StreamReader(reportName, Encoding.Default))
                {
                    data = reader.ReadLine();
                    if (data.ToLower().Contains("version"))
                    {
                        version = int.Parse(data.Substring(9, 1));
                    }
                    // Read past unwanted lines.
                    switch (version)
                    {
                        case 0:
                        case 1:
                            ignore = 12;
                            break;
                        case 2:
                            ignore = 14;
                            break;
                    }
                    // The loop runs ignore + 1 times: 13 lines for versions 0 and 1, 15 for
                    // version 2, and one for any other version, where ignore stays 0.
                    for (int i = 0; i <= ignore; i++)
                    {
                        data = reader.ReadLine();
                    }

                    // Read in Calc Components
                    calcs = reader.ReadLine();

                    // Read report data
                    List<string> rows = new List<string>();
                    while ((data = reader.ReadLine()) != null)
                    {
                        rows.Add(data);
                    }
                    // Determine if report uses variable
                    result = VariableNotUsedInReport(calcs, rows);
                }
            }
            else
            {
                result = false;  // file/reportName doesn't exist.
            }

            return result;
        }
        private static bool VariableNotUsedInReport(string calcs, List<string> rows)
        {
            string[] arrRows = rows.ToArray();
            // Inverts CalcContainsVariable so that true means no variable is used.
            return !CalcContainsVariable(calcs, arrRows);
        }
        /// <summary>
        /// Visits the variable markers in calcs in order and stops at the first one whose owning
        /// calc code appears in any row. Empty calcs or no markers give false. The period ending
        /// date marker yields an empty name and is passed over.
        /// </summary>
        private static bool CalcContainsVariable(string calcs, string[] lines)
        {
            bool result = false;
            if (string.IsNullOrEmpty(calcs))
            {
                return result;
            }

            int varPos = FindNextVariablePosition(calcs, -1);
            while (varPos > -1)
            {
                string calcName = GetVariableCalcName(calcs, varPos);
                if (calcName.Length > 0 && CalcUsedInLine(calcName, lines))
                {
                    result = true;
                    break;
                }
                varPos = FindNextVariablePosition(calcs, varPos);
            }
            
            return result;
        }
        private static int FindNextVariablePosition(string calcs, int varPos)
        {
            // Searching from one past varPos keeps the scan moving: the first call passes -1 to
            // start at index 0, and later calls pass the last hit so it is not found again.
            varPos = varPos + 1;
            // Each marker type is searched separately and the earliest match is returned. The
            // search stops once none of the three is found.
            int result = calcs.IndexOf("[S]}", varPos);
            int nextPos = calcs.IndexOf("[N]}", varPos);
            if (nextPos > -1 && (result == -1 || nextPos < result))
            {
                result = nextPos;
            }
            nextPos = calcs.IndexOf("[D]}", varPos);
            if (nextPos > -1 && (result == -1 || nextPos < result))
            {
                result = nextPos;
            }
            return result;
        }
        /// <summary>
        /// varPos points at the '[' of a marker, so the 11 characters from varPos - 7 are compared
        /// with the period ending date variable. For other variables, the text before the marker is
        /// cut back past its last two tabs. The latest '^' or '`' there is taken as index 6 of a
        /// 13-character calc code, the same shape Read_Rpf collects.
        /// </summary>
        private static string GetVariableCalcName(string calcs, int varPos)
        {
            string result = string.Empty;
            if (calcs.Substring(varPos - 7, 11).ToUpper() != "{PRDDTE[D]}") //Ignore the automatic Period Ending Date variable
            {
                string calcNames = calcs.Substring(0, varPos);
                calcNames = calcNames.Substring(0, calcNames.LastIndexOf("\t"));
                calcNames = calcNames.Substring(0, calcNames.LastIndexOf("\t"));
                int startPos = calcNames.LastIndexOf("^");
                if (calcNames.LastIndexOf("`") > startPos)
                {
                    startPos = calcNames.LastIndexOf("`");
                }
                result = calcNames.Substring(startPos - 6, 13);
            }
            return result;
        }
        /// <summary>
        /// A plain substring test: true if any row contains the code anywhere, and false when there
        /// are no rows.
        /// </summary>
        private static bool CalcUsedInLine(string calc, string[] lines)
        {
            bool result = false;
            foreach (string lin in lines)
            {
                if (lin.Contains(calc))
                {
                    result = true;
                    break;
                }
            }
            return result;
        }
        #endregion
    }
}
