/*
 * Turns the pages of a finished report into an Excel workbook with ClosedXML and writes the
 * workbook to a file. ExportToExcelClosedXML walks every page. ExcelLoadObjectArray parses each
 * page's tagged text rows into udtWorkSheet objects held in the static list mudtReportObjects, and
 * each later page numbered 1 closes the current worksheet. AddExcelSheetClosedXML then lays the
 * objects on a grid in a fixed order: detail rows, then header rows, then footer rows.
 * CreateExcelFileClosedXML writes values, number formats and SUM formulas for the total line
 * types, and the sheet is rebuilt while formulas fail. All working state is static, reset by
 * ExportToExcelClosedXML at its start and whenever a new worksheet begins, so these steps must run
 * in this sequence.
 */
using ClosedXML.Excel;
using ZalriRix.ReportManager;
using ZalriRix.NumberUtilities;
using ZalriRix.PrintingUtilities;
using ZalriRix.StringUtilities;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;

namespace ZalriRix.MasterBuilder.Reporting
{
    /// <summary>
    /// This class is responsible for converting a Report Builder
    /// report into a ClosedXML Excel file
    /// </summary>
    public class ExcelOutputClosedXML
    {
        /// <summary>
        /// So it can be decided to autofit the grid columns or not
        /// </summary>
        internal void SetIsGridPrint(bool isGrid)
        {
            // The flag is static, so it keeps its value across exports until it is set again. When
            // it is true, every object with content is tied to a grid column by its left edge.
            // When it is false, objects that are not left aligned are tied by their right edge
            // (left plus width), both when columns are collected and when they are assigned.
            isGridPrint = isGrid;
        }

        /// <summary>
        /// Main routine to build report workbook and worksheet based on report pages
        /// </summary>
        public string ExportToExcelClosedXML(ref string formulaFailureMessage, string exportFile, out bool addedFile)
        {
            // addedFile stays false on every early return. It becomes true only after the file
            // stream has been written, so the caller can tell whether a file exists.
            addedFile = false; 
            // Each element of AllPages is one page's ReportRows. The page loop below reads the
            // page number from the second item of each page.
            var allPages = ReportUtilities._reportPages.AllPages;
            string ExportToExcelClosedXMLRet = string.Empty;
            string strWorkSheet = string.Empty;
            int lngIndex = 0;
            int intLinkNumber = 0;
            bool blnHaveColumnHeaders = false;
            bool blnDetailFound = false;
            bool blnThisSheetDone = false;
            int intPageNumber = 0;
            bool blnIncrementLink = false;
            bool formCreated = false;
            int lngRowNumber = 0;
            string pageNumber = string.Empty;

            // An empty return string means success. Any non-empty value is an error text handed
            // back unchanged from the step that failed.
            ExportToExcelClosedXMLRet = "";

            // initialize variables
            mblnIgnoreFirstPass = true;
            // These flags are static and are set while rows are parsed, so they must be cleared
            // before a new export. Otherwise line types seen in a previous export would change how
            // totals are built here.
            _HasDetailLineType = false;
            _HasSubTotalLineType = false;
            // Both settings are read once per export. Dollar rounding makes right-aligned whole
            // numbers and object formulas use zero decimals. Parenthesis formatting selects the
            // accounting style formats in FormatNumberClosedXML.
            _IsDollarRounding = ReportUtilities.GetDollarRounding();
            _IsParenthesisFormatting = ReportUtilities.GetParenthesisFormatting();
            // mlngRows counts header rows and mlngDetailRows holds the highest detail grid row.
            // Footer placement depends on both, so they start at zero for every sheet.
            mlngRows = 0;
            mlngDetailRows = 0;
            mintLastPage = 0;
            intLinkNumber = 1;
            mstrDetailAreaList = "";
            // The list starts with one blank object, so index 0 already exists when parsing
            // begins. Each later advance of lngIndex is paired with InitStringReportObjects, which
            // keeps Count equal to lngIndex + 1.
            mudtReportObjects = new List<udtWorkSheet>();
            InitStringReportObjects(ref mudtReportObjects);
            // The unique left positions become the grid columns of this sheet and are rebuilt from
            // scratch for each sheet.
            mlngUniqueLeft = new List<int>();

            // For a locked report, CreateExcelFileClosedXML keeps a per-row map of line types,
            // SetCalculatedCellClosedXML recalculates the whole sheet before comparing values, and
            // the check for totals over non-matching fields is skipped.
            _IsCodedReport = ReportUtilities.Rpt_IsReportLocked(GlobalConstants.RptFnm);

            // handle all report rows from all pages
            using (XLWorkbook wBook = new XLWorkbook())
            {
                // Auto calculation lets cells holding the SUM and reference formulas built below
                // produce values when the workbook is opened.
                wBook.CalculateMode = XLCalculateMode.Auto;
                foreach (ReportRows reportPage in allPages)
                {
                    // The page enumerator is reset and advanced twice, so the second item of the
                    // page is the one taken as its page number.
                    System.Collections.IEnumerator pageEnumerator = reportPage.GetEnumerator();
                    pageEnumerator.Reset();
                    pageEnumerator.MoveNext();
                    pageEnumerator.MoveNext();
                    pageNumber = pageEnumerator.Current.ToString();

                    // VB Conversion - Get pageNumber from the reportPage
                    intPageNumber = (int)MBString.Str_Num_Val(pageNumber);
                    // mintLastPage keeps the highest page number seen in the whole export and is
                    // not reset when a new sheet starts. It sizes the first dimension of the tops
                    // arrays used for header and footer rows.
                    if (intPageNumber > mintLastPage)
                    {
                        mintLastPage = intPageNumber;
                    }

                    // check for continuing or a new worksheet
                    if (!mblnIgnoreFirstPass)
                    {
                        // A page numbered 1 after the first page marks a new copy of the form.
                        // Everything gathered so far becomes a worksheet before this page is
                        // parsed. For pages 1, 2, 3, 1, 2 this gives two filled worksheets.
                        if (intPageNumber == 1)
                        {
                            // formCreated is false only for the first sheet. It is passed on as
                            // formStartedOver and decides which page number the footer layout
                            // starts from.
                            ExportToExcelClosedXMLRet = AddExcelSheetClosedXML(wBook, ref mlngUniqueLeft, ref mudtReportObjects, ref strWorkSheet, formCreated, ref formulaFailureMessage);
                            if (ExportToExcelClosedXMLRet.Length > 0)
                            {
                                // Returning here skips the save, so no file is written and
                                // addedFile stays false.
                                return ExportToExcelClosedXMLRet;
                            }
                            // From here to the end of the block, every per-sheet counter, flag and
                            // list is reset so the next sheet's rows start at 1 and its columns
                            // are collected afresh. The link number restarts at 1 as well.
                            formCreated = true;
                            mlngRows = 0;
                            mlngDetailRows = 0;
                            intLinkNumber = 1;
                            lngRowNumber = 0;
                            lngIndex = 0;
                            blnDetailFound = false;
                            mstrDetailAreaList = "";
                            blnHaveColumnHeaders = false;
                            mudtReportObjects = new List<udtWorkSheet>();
                            InitStringReportObjects(ref mudtReportObjects);
                            mlngUniqueLeft = new List<int>();
                        }
                    }
                    else // mblnIgnoreFirstPass
                    {
                        // The first page has nothing before it to flush. Clearing the flag makes
                        // the next page numbered 1 start a new sheet.
                        mblnIgnoreFirstPass = false;
                    }

                    // process this reportpage
                    if (!ExcelLoadObjectArray(reportPage, ref mudtReportObjects, ref blnHaveColumnHeaders, ref blnDetailFound, ref blnThisSheetDone, ref intLinkNumber,
                        ref blnIncrementLink, ref lngRowNumber, intPageNumber, ref lngIndex, ref mlngUniqueLeft))
                    {
                        // ExcelLoadObjectArray keeps its error text in mstrExcelExportError, which
                        // covers row or column limit exceptions. On cancellation it returns false
                        // without writing a new message.
                        ExportToExcelClosedXMLRet = mstrExcelExportError;
                        return ExportToExcelClosedXMLRet;
                    }  
                }

                // add last worksheet
                ExportToExcelClosedXMLRet = AddExcelSheetClosedXML(wBook, ref mlngUniqueLeft, ref mudtReportObjects, ref strWorkSheet, formCreated, ref formulaFailureMessage);
                // The last group of objects is turned into a worksheet here, so a report with a
                // single form still produces one sheet.
                if (ExportToExcelClosedXMLRet.Length > 0)
                {
                    return ExportToExcelClosedXMLRet;
                }

                // Save the workbook to a memory stream
                using (var memoryStream = new MemoryStream())
                {
                    // The workbook is written to memory first, and the export file is opened only
                    // after SaveAs completes. If SaveAs throws, an existing file at exportFile is
                    // left as it was.
                    wBook.SaveAs(memoryStream);
                    // The stream is rewound so that CopyTo reads the saved bytes from the start
                    // rather than from the end.
                    memoryStream.Position = 0;

                    // FileMode.Create replaces an existing file of the same name, truncating it to
                    // zero length before the copy.
                    using (var fileStream = new FileStream(exportFile, FileMode.Create, FileAccess.Write))
                    {
                        memoryStream.CopyTo(fileStream);
                    }

                    // The flag is set only after the copy into the file stream finishes. The file
                    // stream is disposed when its using block ends.
                    addedFile = true;
                }
            }
            // On success this is the empty string returned by the last AddExcelSheetClosedXML
            // call.
            return ExportToExcelClosedXMLRet;
        }

        /// <summary>
        /// Holds the header row count produced by SetUpHeaderObjects, which is used to shift detail
        /// rows down. SetUpFooterObjects then reuses it as the detail row count plus one.
        /// </summary>
        private static int mlngRows = 0;
        /// <summary>
        /// Horizontal positions of the grid columns, sorted before layout. Position n in the list
        /// (1-based) is worksheet column n, which is why FindMatch returns its index plus one.
        /// </summary>
        private static List<int> mlngUniqueLeft = null;
        /// <summary>
        /// Every parsed object of the current sheet, in reading order. It is shared by all the
        /// layout steps and replaced with a fresh list whenever a new sheet starts.
        /// </summary>
        private static List<udtWorkSheet> mudtReportObjects = null;
        /// <summary>
        /// Highest page number seen so far in this export. It is also the upper index of the page
        /// dimension of the tops arrays.
        /// </summary>
        private static int mintLastPage = 0;
        /// <summary>
        /// The last error text. Each step that returns false leaves its message here, and the
        /// callers return it as their result.
        /// </summary>
        private static string mstrExcelExportError = string.Empty;
        /// <summary>
        /// Highest grid row given to any detail object after the header offset. Footer rows are
        /// placed below it.
        /// </summary>
        private static int mlngDetailRows = 0;
        /// <summary>
        /// Comma-terminated page numbers that held a detail block, for example "1,2,".
        /// IsHeaderObject searches it for ",n," after putting a comma in front, so page 1 does not
        /// match page 11.
        /// </summary>
        private static string mstrDetailAreaList = string.Empty;
        /// <summary>
        /// True until the first page has been handled, so the first page numbered 1 does not flush
        /// an empty sheet.
        /// </summary>
        private static bool mblnIgnoreFirstPass = false;
        /// <summary>
        /// Column letter read by BeginsWithColumnLetter. The predicate passed to FindAll and
        /// RemoveAll takes only the address, so the letter must be stored here just before each
        /// call.
        /// </summary>
        private static string _ColumnLetterMatch = string.Empty;
        /// <summary>
        /// Set while parsing when any detail object's line type is Total. CreateExcelFileClosedXML
        /// uses it to choose between the range-SUM paths and the net or subtotal paths.
        /// </summary>
        private static bool _HasDetailLineType = false;
        /// <summary>
        /// Set when a detail object's line type falls in the enum range from DetailToFooting
        /// through SubtotalToCumulativeTotal. Like the flag above, it switches the total logic.
        /// </summary>
        private static bool _HasSubTotalLineType = false;
        /// <summary>
        /// Read once per export from report settings. When it is set, right-aligned numbers without
        /// a decimal point become whole-number cells instead of text.
        /// </summary>
        private static bool _IsDollarRounding = false;
        /// <summary>
        /// Read once per export from report settings. It selects the formats with a parenthesised
        /// negative section in FormatNumberClosedXML.
        /// </summary>
        private static bool _IsParenthesisFormatting = false;
        /// <summary>
        /// True for a locked report. It turns on the per-row line type map and whole-sheet
        /// recalculation, and it skips the non-matching field test.
        /// </summary>
        private static bool _IsCodedReport = false;
        /// <summary>
        /// Set only through SetIsGridPrint. It changes how columns are keyed for objects that are
        /// not left aligned.
        /// </summary>
        private static bool isGridPrint = false;
        /// <summary>
        /// Formulas that failed on an earlier pass over the current sheet. The list is cleared when
        /// each sheet starts and grows with every rebuild, so FailedSetCellFormulaClosedXML never
        /// retries them on that sheet.
        /// </summary>
        private static List<string> _failedFormulas = new List<string>();

        /// <summary>
        /// Loads the array of objects to be drawn on the Excel work sheet
        /// </summary>
        private static bool ExcelLoadObjectArray(ReportRows reportPage, ref List<udtWorkSheet> mudtReportObjects, ref bool blnHaveColumnHeaders, ref bool blnDetailFound, ref bool blnThisSheetDone,
            ref int intLinkNumber, ref bool blnIncrementLink, ref int lngRowNumber, int intPageNumber, ref int lngIndex, ref List<int> mlngUniqueLeft)
        {
            bool ExcelLoadObjectArrayRet = false;
            string strData = string.Empty;
            // Parsing state for one object. A tag line starts eFont, the next line is the font
            // name (eInfo follows), then the info line (eText follows), then the text line
            // (eEndTag follows). After eEndTag, further non-blank lines are continuation text
            // until the next tag.
            enumDataTypeClosedXML eType = enumDataTypeClosedXML.eFont;
            string strObjData = string.Empty;
            string strFontData = string.Empty;
            string strRowData = string.Empty;
            PageObject.eRowType eLineType = PageObject.eRowType.Text;
            decimal sngTempValue = 0;
            ColorConverter oColorConverter = new ColorConverter();

            // The result is true unless cancellation or an exception occurs.
            ExcelLoadObjectArrayRet = true;
            try
            {
                // Rows are read from the first item of the page. Items that arrive while the
                // current object's type is neither TEXT nor DETAIL fall to the default branch and
                // are skipped.
                System.Collections.IEnumerator rowEnumerator = reportPage.GetEnumerator();
                rowEnumerator.Reset();
                while (rowEnumerator.MoveNext())
                {
                    // Pending window messages are processed before each row, just ahead of the
                    // cancel check on the next line.
                    System.Windows.Forms.Application.DoEvents();
                    // Cancelling returns false at once and leaves mstrExcelExportError as it was.
                    if (PrintingStopLight.IsRed) return false;
                    strData = rowEnumerator.Current.ToString();
                    // A tag is two marker characters, a type name and two closing marker
                    // characters. For example, "~*TEXT*~" gives the type "TEXT", because
                    // Substring(2, Length - 4) drops two characters at each end. A tag always
                    // restarts the object at the font stage.
                    if (strData.StartsWith("-*") && strData.EndsWith("*-") || strData.StartsWith("~*") && strData.EndsWith("*~"))
                    {
                        mudtReportObjects[lngIndex].wsType = strData.Substring(2, strData.Length - 4);
                        eType = enumDataTypeClosedXML.eFont;
                    }
                    else
                    {
                        // After an object's text is stored, the state is eEndTag. A blank line is
                        // then ignored, and a non-blank line is extra text belonging to the same
                        // printed item.
                        if (eType == enumDataTypeClosedXML.eEndTag)
                        {
                            if (strData.Trim().Length > 0)
                            {
                                mudtReportObjects[lngIndex].wsPage = intPageNumber;
                                // The fresh slot is replaced by MakeCopy of the previous object,
                                // and its top is raised by one so the continuation sorts just
                                // below the line it continues. udtWorkSheet must be a reference
                                // type for the member assignments through the list indexer to
                                // compile, so the change through tempValue reaches the list entry.
                                mudtReportObjects[lngIndex] = mudtReportObjects[lngIndex - 1].MakeCopy();
                                var tempValue = mudtReportObjects[lngIndex];
                                tempValue.wsTop = tempValue.wsTop + 1;
                                // Both pieces get the same link number. SortTempArray later moves
                                // every object sharing a link into the same grid column, so
                                // multi-line text stays in one column.
                                mudtReportObjects[lngIndex - 1].wsLink = intLinkNumber;
                                mudtReportObjects[lngIndex].wsLink = intLinkNumber;
                                // Ask for a new link number once the next complete text object is
                                // stored, so the next continuation group does not share this link.
                                blnIncrementLink = true;
                                mudtReportObjects[lngIndex].wsText = strData;
                                // The continuation takes the slot, and a new empty slot is
                                // appended for whatever follows. The state stays eEndTag, so
                                // further lines continue the same group.
                                lngIndex += 1;

                                InitStringReportObjects(ref mudtReportObjects);
                            }
                        }
                        else
                        {
                            // VB Conversion - Adding Page information
                            mudtReportObjects[lngIndex].wsPage = intPageNumber;
                            // Set only in the DETAIL case, after the font line. It sends the eText
                            // stage to the detail block reader instead of the single text path.
                            bool blnIsDetail = false;

                            // VB Conversion - Added the To Upper call to be consistent with VB code
                            switch (mudtReportObjects[lngIndex].wsType.ToUpper())
                            {
                                // For TEXT the first line after the tag is the font name. continue
                                // skips the rest of the loop body, so the same line is not read
                                // again as an info line.
                                case "TEXT":
                                    // VB Conversion - Adding Page information
                                    mudtReportObjects[lngIndex].wsPage = intPageNumber;
                                    if (eType == enumDataTypeClosedXML.eFont)
                                    {
                                        mudtReportObjects[lngIndex].wsFont = strData;
                                        eType = enumDataTypeClosedXML.eInfo;
                                        // continue moves to the next row with the state now at
                                        // eInfo.
                                        continue;
                                    }
                                    break;
                                // DETAIL objects carry the same font and info lines as TEXT
                                // objects. Their text stage is a whole block of tab-separated
                                // rows.
                                case "DETAIL":
                                    // VB Conversion - Adding Page information
                                    mudtReportObjects[lngIndex].wsPage = intPageNumber;
                                    if (eType == enumDataTypeClosedXML.eFont)
                                    {
                                        mudtReportObjects[lngIndex].wsFont = strData;
                                        eType = enumDataTypeClosedXML.eInfo;
                                        continue;
                                    }
                                    blnIsDetail = true;
                                    break;
                                // Objects of any other type are read past line by line until the
                                // next tag.
                                default:
                                    continue;
                            }
                            // The info line is tab separated and is read in this order: size, fore
                            // color, back color, italic, bold, underscore, top, left, width,
                            // height, alignment. The top of a DETAIL object later marks where the
                            // header area ends.
                            if (eType == enumDataTypeClosedXML.eInfo)
                            {
                                strData = strData.Trim();
                                sngTempValue = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref strData, "\t"));
                                mudtReportObjects[lngIndex].wsSize = (decimal)ReportUtilities.ConvertToVB6FontSize(Convert.ToSingle(sngTempValue), 1);
                                mudtReportObjects[lngIndex].wsForeColor = POConvert.ToColor(MBString.Str_Nxt_Str(1, ref strData, "\t"));
                                mudtReportObjects[lngIndex].wsBackColor = POConvert.ToColor(MBString.Str_Nxt_Str(1, ref strData, "\t"));
                                mudtReportObjects[lngIndex].wsItalic = POConvert.ToBoolean(MBString.Str_Nxt_Str(1, ref strData, "\t"));
                                mudtReportObjects[lngIndex].wsBold = POConvert.ToBoolean(MBString.Str_Nxt_Str(1, ref strData, "\t"));
                                mudtReportObjects[lngIndex].wsUnderscore = POConvert.ToBoolean(MBString.Str_Nxt_Str(1, ref strData, "\t"));
                                mudtReportObjects[lngIndex].wsTop = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref strData, "\t"));
                                mudtReportObjects[lngIndex].wsLeft = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref strData, "\t"));
                                mudtReportObjects[lngIndex].wsWidth = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref strData, "\t"));
                                mudtReportObjects[lngIndex].wsHeight = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref strData, "\t"));
                                mudtReportObjects[lngIndex].wsAlign = POConvert.ToAlignment(MBString.Str_Nxt_Str(1, ref strData, "\t"));
                                // The next line is the object's text. For a DETAIL object it is
                                // the first row of the detail block.
                                eType = enumDataTypeClosedXML.eText;
                            }
                            else if (eType == enumDataTypeClosedXML.eText && !blnIsDetail)
                            {
                                // A TEXT object is complete once its text is stored. The index
                                // moves on and an empty slot is appended, so the next tag writes
                                // into a new object.
                                mudtReportObjects[lngIndex].wsText = strData;
                                eType = enumDataTypeClosedXML.eEndTag;
                                lngIndex += 1;

                                InitStringReportObjects(ref mudtReportObjects);

                                // A continuation group has just been closed, so the next group
                                // needs a new link number.
                                if (blnIncrementLink == true)
                                {
                                    intLinkNumber += 1;
                                    blnIncrementLink = false;
                                }
                            }
                            else if (eType == enumDataTypeClosedXML.eText)
                            {
                                // The page number is recorded with a trailing comma each time a
                                // detail block starts. A block on page 2 after one on page 1 gives
                                // "1,2,".
                                mstrDetailAreaList = mstrDetailAreaList + intPageNumber.ToString() + ",";
                                // Only the first detail object of a sheet is retyped to "DETAIL
                                // AREA". FindDetailTop looks for that type and uses its top as the
                                // line between header and footer objects.
                                if (!blnDetailFound)
                                {
                                    mudtReportObjects[lngIndex].wsType = "DETAIL AREA";
                                    blnDetailFound = true;
                                }

                                // read the detail rows until the closing detail tag
                                while (strData.ToUpper() != "~*DETAIL*~")
                                {
                                    // A blank line, including the one left after a row has been
                                    // fully consumed, pulls the next row from the same enumerator.
                                    // Rows read here never reach the outer tag check, and the
                                    // closing "~*DETAIL*~" is consumed by this loop as well.
                                    if (strData.Length == 0)
                                    {
                                        rowEnumerator.MoveNext();
                                        strData = rowEnumerator.Current.ToString();
                                    }
                                    mudtReportObjects[lngIndex].wsPage = intPageNumber;
                                    // The line type is the second tab field. It is read from a
                                    // copy so strData still holds the whole row for the field
                                    // parsing below.
                                    strRowData = strData;
                                    eLineType = POConvert.ToRowType(MBString.Str_Nxt_Str(2, ref strRowData, "\t"));
                                    // Once any row that is neither a heading nor plain text
                                    // appears, column headings count as seen. The flag is carried
                                    // across pages of the same sheet.
                                    if (eLineType != PageObject.eRowType.Heading && eLineType != PageObject.eRowType.Text)
                                    {
                                        if (!blnHaveColumnHeaders)
                                        {
                                            blnHaveColumnHeaders = true;
                                        }
                                    }
                                    else if (eLineType == PageObject.eRowType.Heading)
                                    {
                                        // column headings are only taken once
                                        if (blnHaveColumnHeaders)
                                        {
                                            // Heading rows after the first data row are dropped by
                                            // emptying the line. For example, column headings
                                            // repeated at the top of page 2 are not written a
                                            // second time.
                                            strData = "";
                                        }
                                    }

                                    // A row line can hold several objects one after another. Each
                                    // pass of the inner loop below builds one object and consumes
                                    // its fields from strData.
                                    if (strData.Length > 0 && strData.ToUpper() != "~*DETAIL*~")
                                    {
                                        while (strData.Length > 0)
                                        {
                                            // A new slot is opened for every object in the row.
                                            // Detail objects are tagged as page 1 whatever page
                                            // they came from.
                                            lngIndex += 1;
                                            InitStringReportObjects(ref mudtReportObjects);
                                            mudtReportObjects[lngIndex].wsPage = 1;

                                            // A new row begins when a tab comes before the first
                                            // comma, or when there is no comma at all. The +1 on
                                            // both sides turns a missing character (-1) into 0.
                                            // Once the row prefix of discarded field, line type
                                            // and height is consumed, the next object's text
                                            // starts "type,top,..." with a comma before any tab,
                                            // so it joins the same row.
                                            if (strData.IndexOf("\t") + 1 < strData.IndexOf(',') + 1 || strData.IndexOf(',') + 1 == 0)
                                            {
                                                // a new row starts here
                                                MBString.Str_Nxt_Str(1, ref strData, "\t");
                                                lngRowNumber += 1;
                                                // The limit check counts detail rows only. The
                                                // exception text becomes the error message through
                                                // the catch at the end of this method.
                                                if (lngRowNumber > 65535)
                                                {
                                                    throw new Exception("1001, , This report will exceed the maximum number of rows allowed in Excel., , ");
                                                }
                                                // Rows are numbered from 1 per sheet, because
                                                // lngRowNumber is reset only when a new sheet
                                                // begins.
                                                mudtReportObjects[lngIndex].wsRow = lngRowNumber;
                                                mudtReportObjects[lngIndex].wsLineType = POConvert.ToRowType(MBString.Str_Nxt_Str(1, ref strData, "\t"));
                                                mudtReportObjects[lngIndex].wsRowHeight = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref strData, "\t"));
                                            }
                                            else
                                            {
                                                // Later objects on the same line inherit the row
                                                // number, line type and height of the object before
                                                // them. This relies on lngIndex - 1 being in the
                                                // same row.
                                                mudtReportObjects[lngIndex].wsRow = mudtReportObjects[lngIndex - 1].wsRow;
                                                mudtReportObjects[lngIndex].wsLineType = mudtReportObjects[lngIndex - 1].wsLineType;
                                                mudtReportObjects[lngIndex].wsRowHeight = mudtReportObjects[lngIndex - 1].wsRowHeight;
                                            }

                                            PageObject.eRowType rowLineType = mudtReportObjects[lngIndex].wsLineType;
                                            // Any Total row sets the detail flag. Rows in the
                                            // range DetailToFooting through
                                            // SubtotalToCumulativeTotal set the subtotal flag.
                                            // These depend on the enum order.
                                            if (rowLineType == PageObject.eRowType.Total)
                                            {
                                                _HasDetailLineType = true;
                                            }
                                            else if (rowLineType >= PageObject.eRowType.DetailToFooting && rowLineType <= PageObject.eRowType.SubtotalToCumulativeTotal)
                                            {
                                                _HasSubTotalLineType = true;
                                            }

                                            // object information
                                            strObjData = MBString.Str_Nxt_Str(1, ref strData, "\t");
                                            // The type is stored as a numeric string, "1" for
                                            // text. Later checks compare wsType with "1" and parse
                                            // it as a double.
                                            mudtReportObjects[lngIndex].wsType = ToObjectType(MBString.Str_Nxt_Str(1, ref strObjData, ",")).ToString();
                                            mudtReportObjects[lngIndex].wsTop = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref strObjData, ","));
                                            mudtReportObjects[lngIndex].wsLeft = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref strObjData, ","));
                                            mudtReportObjects[lngIndex].wsWidth = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref strObjData, ","));
                                            mudtReportObjects[lngIndex].wsHeight = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref strObjData, ","));
                                            mudtReportObjects[lngIndex].wsAlign = POConvert.ToAlignment(MBString.Str_Nxt_Str(1, ref strObjData, ","));
                                            mudtReportObjects[lngIndex].wsReplacementField = MBString.Str_Nxt_Str(1, ref strObjData, ",");
                                            // Token characters in the replacement field are
                                            // removed or mapped to a caret or an apostrophe.
                                            // TotalingNonMatchingFields later compares these
                                            // cleaned values between cells.
                                            mudtReportObjects[lngIndex].wsReplacementField = mudtReportObjects[lngIndex].wsReplacementField.Replace(GlobalValues.CHR172, "");
                                            mudtReportObjects[lngIndex].wsReplacementField = mudtReportObjects[lngIndex].wsReplacementField.Replace(GlobalValues.CHR177, "^");
                                            mudtReportObjects[lngIndex].wsReplacementField = mudtReportObjects[lngIndex].wsReplacementField.Replace(GlobalValues.CHR167, "'");
                                            mudtReportObjects[lngIndex].wsObjGUID = MBString.Str_Nxt_Str(1, ref strObjData, ",");
                                            mudtReportObjects[lngIndex].wsObjFormula = MBString.Str_Nxt_Str(1, ref strObjData, ",");

                                            // font information
                                            strFontData = MBString.Str_Nxt_Str(1, ref strData, "\t");
                                            if (strFontData.Length > 0)
                                            {
                                                // Font fields, comma separated, in this order: name,
                                                // size, italic, bold, underscore, fore colour, back
                                                // colour.
                                                mudtReportObjects[lngIndex].wsFont = MBString.Str_Nxt_Str(1, ref strFontData, ",");
                                                sngTempValue = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref strFontData, ","));
                                                mudtReportObjects[lngIndex].wsSize = (decimal)ReportUtilities.ConvertToVB6FontSize(Convert.ToSingle(sngTempValue), 1);
                                                mudtReportObjects[lngIndex].wsItalic = POConvert.ToBoolean(MBString.Str_Nxt_Str(1, ref strFontData, ","));
                                                mudtReportObjects[lngIndex].wsBold = POConvert.ToBoolean(MBString.Str_Nxt_Str(1, ref strFontData, ","));
                                                mudtReportObjects[lngIndex].wsUnderscore = POConvert.ToBoolean(MBString.Str_Nxt_Str(1, ref strFontData, ","));
                                                mudtReportObjects[lngIndex].wsForeColor = POConvert.ToColor(MBString.Str_Nxt_Str(1, ref strFontData, ","));
                                                mudtReportObjects[lngIndex].wsBackColor = POConvert.ToColor(MBString.Str_Nxt_Str(1, ref strFontData, ","));
                                            }
                                            else
                                            {
                                                mudtReportObjects[lngIndex].wsFont = mudtReportObjects[lngIndex - 1].wsFont;
                                                mudtReportObjects[lngIndex].wsSize = mudtReportObjects[lngIndex - 1].wsSize;
                                                mudtReportObjects[lngIndex].wsItalic = mudtReportObjects[lngIndex - 1].wsItalic;
                                                mudtReportObjects[lngIndex].wsBold = mudtReportObjects[lngIndex - 1].wsBold;
                                                mudtReportObjects[lngIndex].wsUnderscore = mudtReportObjects[lngIndex - 1].wsUnderscore;
                                                mudtReportObjects[lngIndex].wsForeColor = mudtReportObjects[lngIndex - 1].wsForeColor;
                                                mudtReportObjects[lngIndex].wsBackColor = mudtReportObjects[lngIndex - 1].wsBackColor;
                                            }

                                            // text and formatting
                                            mudtReportObjects[lngIndex].wsText = MBString.Str_Nxt_Str(1, ref strData, "\t");
                                            if (double.Parse(mudtReportObjects[lngIndex].wsType) != 1)
                                            {
                                                mudtReportObjects[lngIndex].wsText = "";
                                            }
                                            // The remaining fields are the character limit, the
                                            // number format, print zero, a no-print marker and no
                                            // total. wsNoPrint is true only when the field is
                                            // exactly "<~>". Commas inside the format are written
                                            // as '|' and restored when the cell is formatted.
                                            mudtReportObjects[lngIndex].wsCharacters = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref strData, ","));
                                            mudtReportObjects[lngIndex].wsFormat = MBString.Str_Nxt_Str(1, ref strData, ",");
                                            mudtReportObjects[lngIndex].wsPrintZero = POConvert.ToBoolean(MBString.Str_Nxt_Str(1, ref strData, ","));
                                            mudtReportObjects[lngIndex].wsNoPrint = MBString.Str_Nxt_Str(1, ref strData, ",") == "<~>";
                                            mudtReportObjects[lngIndex].wsNoTotal = POConvert.ToBoolean(MBString.Str_Nxt_Str(1, ref strData, "\t"));
                                            // A format containing '#' together with right
                                            // alignment marks a numeric column. The flag keeps the
                                            // object in the column list and in the output even
                                            // when its text is empty.
                                            if (mudtReportObjects[lngIndex].wsFormat.IndexOf("#") >= 0 && mudtReportObjects[lngIndex].wsAlign == PageObject.eAlignment.Right)
                                            {
                                                mudtReportObjects[lngIndex].wsIsRightAlignedNumeric = true;
                                            }

                                            // collect the unique column positions
                                            if (mudtReportObjects[lngIndex].wsText.Length > 0 || mudtReportObjects[lngIndex].wsObjFormula.Length > 0 || mudtReportObjects[lngIndex].wsIsRightAlignedNumeric)
                                            {
                                                // Left-aligned objects, or all objects in grid
                                                // print, add their left edge. The others add their
                                                // right edge, so a right-aligned amount at left 100
                                                // with width 50 is keyed at 150 and lines up with
                                                // other amounts ending there.
                                                if (isGridPrint || mudtReportObjects[lngIndex].wsAlign == PageObject.eAlignment.Left)
                                                {
                                                    // FindMatch treats positions less than 4 apart (8
                                                    // for bold) as the same column, so 150 and 152 give
                                                    // one column while 150 and 156 give two.
                                                    if (!FindMatch(mlngUniqueLeft, mudtReportObjects[lngIndex].wsLeft, mudtReportObjects[lngIndex].wsBold))
                                                    {
                                                        mlngUniqueLeft.Add(mudtReportObjects[lngIndex].wsLeft);
                                                    }
                                                }
                                                else if (!FindMatch(mlngUniqueLeft, mudtReportObjects[lngIndex].wsLeft + mudtReportObjects[lngIndex].wsWidth, mudtReportObjects[lngIndex].wsBold))
                                                {
                                                    mlngUniqueLeft.Add(mudtReportObjects[lngIndex].wsLeft + mudtReportObjects[lngIndex].wsWidth);
                                                }
                                                // More than 255 distinct positions stops the export
                                                // with a column limit message, through the catch
                                                // below.
                                                if (mlngUniqueLeft.Count > 255)
                                                {
                                                    throw new Exception("1001, , This report will exceed the maximum number of columns allowed in Excel., , ");
                                                }
                                            }
                                        }

                                        // split heading objects that sit on different lines into their own rows
                                        if (mudtReportObjects[lngIndex].wsLineType == PageObject.eRowType.Heading)
                                        {
                                            // For heading rows, objects of the current row are
                                            // ordered by top. A gap of more than 10 from the
                                            // previous top starts a new row that takes that object
                                            // and all after it. Tops 100, 115 and 130 give three
                                            // rows: 115 is more than 10 below 100, and 130 is more
                                            // than 10 below 115. The array entries are the list's
                                            // own objects, so setting wsRow changes them in place.
                                            int testRow = lngRowNumber;
                                            udtWorkSheet[] rowObjects = mudtReportObjects.Where(x => x.wsRow == testRow).OrderBy(x => x.wsTop).ToArray();
                                            int lastTop = 0;
                                            if (rowObjects.Length > 1)
                                            {
                                                lastTop = rowObjects[0].wsTop;
                                                for (int n = 0; n < rowObjects.Length; n++)
                                                {
                                                    if (rowObjects[n].wsTop > lastTop + 10)
                                                    {
                                                        lngRowNumber += 1;
                                                        testRow += 1;
                                                        for (int y = n; y < rowObjects.Length; y++)
                                                        {
                                                            rowObjects[y].wsRow = testRow;
                                                        }
                                                    }
                                                    lastTop = rowObjects[n].wsTop;
                                                }
                                            }
                                        }
                                    }
                                }
                                // After the closing detail tag the index moves past the last
                                // detail object, so the next tag does not overwrite it.
                                lngIndex += 1;
                                InitStringReportObjects(ref mudtReportObjects);
                            }
                        }
                    }
                }

            }
            catch (Exception ex) //DE791264    Red X appears when BB report select detail area
            {
                // The exception is logged, and its message is kept for ExportToExcelClosedXML to
                // return.
                Sage.Diagnostics.Log.Exception(ex);
                mstrExcelExportError = ex.Message;
                ExcelLoadObjectArrayRet = false;
            }

            return ExcelLoadObjectArrayRet;
        }

        /// <summary>
        /// Modularize the adding of the Excel worksheet
        /// </summary>
        private static string AddExcelSheetClosedXML(XLWorkbook wBook, ref List<int> mlngUniqueLeft, ref List<udtWorkSheet> mudtReportObjects, ref string strWorkSheet, bool formStartedOver, ref string formulaFailureMessage)
        {
            string AddExcelSheetClosedXMLRet = string.Empty;

            // Sorting makes the 1-based position of each entry its left-to-right column number,
            // which FindMatch and GetClosestColumn depend on.
            mlngUniqueLeft.Sort();
            // The order matters. Detail objects must have grid rows before the header pass offsets
            // them, and footer placement takes whatever is still without a row, starting below
            // mlngDetailRows.
            if (!SetUpDetailArea(mudtReportObjects))
            {
                AddExcelSheetClosedXMLRet = mstrExcelExportError;
                return AddExcelSheetClosedXMLRet;
            }
            if (!SetUpHeaderObjects(mudtReportObjects))
            {
                AddExcelSheetClosedXMLRet = mstrExcelExportError;
                return AddExcelSheetClosedXMLRet;
            }

            if (!SetUpFooterObjects(mudtReportObjects, formStartedOver))
            {
                AddExcelSheetClosedXMLRet = mstrExcelExportError;
                return AddExcelSheetClosedXMLRet;
            }
            // NextWorksheet gives "Sheet1" for the first call and the next number after that, so
            // "Sheet3" becomes "Sheet4".
            strWorkSheet = NextWorksheet(strWorkSheet);
            // add the workbook
            // add a new worksheet
            if (wBook == null)
            {
                wBook = new XLWorkbook();
            }

            IXLWorksheet ws = null;
            // A sheet with this name may already exist, because the end of the previous call adds
            // the next numbered sheet ahead of time. In that case it is reused rather than added a
            // second time.
            if (wBook.Worksheets.Count > 0)
            {
                ws = wBook.Worksheet(strWorkSheet);
            }
            if (ws == null)
            {
                ws = wBook.Worksheets.Add(strWorkSheet);
            }

            var formulaExceptions = new List<string>();
            // Failures recorded for the previous sheet do not carry over.
            _failedFormulas.Clear();
            // A pass that stops because a formula failed leaves formulaExceptions non-empty. The
            // sheet is then deleted and built again from the same objects. On the next pass,
            // formulas already in _failedFormulas are not set again, their cells turn red and the
            // printed value is used, so each pass can only add new failures.
            if (!CreateExcelFileClosedXML(wBook, ws, mudtReportObjects, strWorkSheet, ref formulaFailureMessage, ref formulaExceptions))
            {
                AddExcelSheetClosedXMLRet = mstrExcelExportError;
                if (formulaExceptions.Count > 0)
                {
                    wBook.Worksheets.Delete(strWorkSheet);
                    ws = wBook.Worksheets.Add(strWorkSheet);
                    _failedFormulas.AddRange(formulaExceptions);
                    formulaExceptions.Clear();
                    while (!CreateExcelFileClosedXML(wBook, ws, mudtReportObjects, strWorkSheet, ref formulaFailureMessage, ref formulaExceptions))
                    {
                        wBook.Worksheets.Delete(strWorkSheet);
                        ws = wBook.Worksheets.Add(strWorkSheet);
                        _failedFormulas.AddRange(formulaExceptions);
                        formulaExceptions.Clear();
                    }
                    // Once a rebuild completes, the formula errors no longer fail the export. The
                    // last message stays in formulaFailureMessage for the caller.
                    AddExcelSheetClosedXMLRet = string.Empty;
                }
                else
                {
                    // A failure without formula exceptions, such as cancellation or an exception,
                    // ends the export with its message.
                    return AddExcelSheetClosedXMLRet;
                }
            }

            // The number after the "Sheet" prefix is read from the last Length - 5 characters of
            // the name, so "Sheet12" gives 12. When that number plus one reaches the sheet count,
            // the next numbered sheet is added now and moved to the end. After "Sheet1" with one
            // sheet present, "Sheet2" is added, and the next call picks it up by name.
            int lngStrIndex = strWorkSheet.Length - "sheet".Length;
            decimal sheettem = MBString.Str_Num_Val(strWorkSheet.Substring(strWorkSheet.Length - Math.Min(strWorkSheet.Length, lngStrIndex)));
            if (sheettem + 1 >= wBook.Worksheets.Count)
            {
                ws = wBook.Worksheets.Add("Sheet" + (wBook.Worksheets.Count + 1));
                // VB Conversion - Want to position a new WS AFTER the previous one
                ws.Position = wBook.Worksheets.Count;
            }

            return AddExcelSheetClosedXMLRet;
        }

        private static string NextWorksheet(string strWorkSheet)
        {
            // An empty name gives "Sheet1". Otherwise the digits after the five-letter prefix are
            // read and increased by one, for example "Sheet9" to "Sheet10".
            string NextWorksheetRet = string.Empty;
            int lngStrIndex = 0;  // VB Conversion - Defaulting to 0 for non-object

            if (strWorkSheet == "")
            {
                strWorkSheet = "Sheet1";
                NextWorksheetRet = strWorkSheet;
            }
            else
            {
                lngStrIndex = strWorkSheet.Length - "sheet".Length;
                decimal sheetTemp = MBString.Str_Num_Val(strWorkSheet.Substring(strWorkSheet.Length - Math.Min(strWorkSheet.Length, lngStrIndex)));
                NextWorksheetRet = "Sheet" + (sheetTemp + 1).ToString();
            }
            return NextWorksheetRet;
        }

        /// <summary>
        /// Modularize creation of the Excel file
        /// </summary>
        private static bool CreateExcelFileClosedXML(XLWorkbook wBook, IXLWorksheet sheet, List<udtWorkSheet> udtObjectArray, string strWorkSheet,
            ref string formulaFailureMessage, ref List<string> formulaExceptions)
        {
            // The address lists collect cells such as "C12" for each total level. Later levels add
            // up the cells of the level below in the same column, using BuildCellFormula, and then
            // drop them. intBeginTotalRow and intDetailRow mark where the current SUM range
            // starts.
            bool CreateExcelFileClosedXMLRet = false;
            string strValue = string.Empty;
            int lngColumn = 0;
            int intLastRow = 0;
            int intBeginTotalRow = 0;
            int intEndTotalRow = 0;
            int intDetailRow = 0;
            bool blnInTotalFlag = false;
            bool blnAddNetFlag = false;
            bool blnAddSubTotalFlag = false;
            bool forceRecalc = false;
            List<string> subTotalCells = new List<string>();
            List<string> totalCells = new List<string>();
            List<string> cumulativeTotalCells = new List<string>();
            List<string> netCells = new List<string>();
            List<string> runningSubTotalCells = new List<string>();
            List<string> cumulativeSubTotalCells = new List<string>();
            SortedList<int, int> lineTypes = new SortedList<int, int>();

            try
            {
                CreateExcelFileClosedXMLRet = true;
                // Columns that receive right-aligned numbers are remembered and sized to their
                // contents once all cells are written.
                var autoFitColumns = new List<int>();
                for (int i = 0; i < udtObjectArray.Count; i++)
                {
                    System.Windows.Forms.Application.DoEvents();
                    // Cancellation stops the pass with its own message.
                    if (PrintingStopLight.IsRed)
                    {
                        mstrExcelExportError = "Canceled by user";
                        return false;
                    }

                    // Objects not marked no-print are written. No-print objects are still written
                    // when their left position is below 1053.
                    if (udtObjectArray[i].wsNoPrint == false || udtObjectArray[i].wsNoPrint && udtObjectArray[i].wsLeft < 1053)
                    {
                        var blnLineTypeText = false;
                        // mudtReportObjects is read with the same index as udtObjectArray. When
                        // the call comes from AddExcelSheetClosedXML, both are the same list.
                        PageObject.eRowType lineType = mudtReportObjects[i].wsLineType;
                        // Text objects on a total line type count as content even when empty, so a
                        // total formula can still be placed in their cell.
                        if (lineType >= PageObject.eRowType.DetailToFooting && lineType <= PageObject.eRowType.GrandTotal && mudtReportObjects[i].wsType == "1")
                        {
                            blnLineTypeText = true;
                        }
                        if (udtObjectArray[i].wsText.Trim().Length > 0 | blnLineTypeText == true || udtObjectArray[i].wsObjFormula.Length > 0 || (mudtReportObjects[i].wsIsRightAlignedNumeric && mudtReportObjects[i].wsType == "1"))
                        {

                            // Objects that the layout steps left without a row or a column are not
                            // written.
                            if (udtObjectArray[i].wsGridRow > 0 && udtObjectArray[i].wsGridColumn > 0)
                            {
                                var cell = sheet.Range(sheet.Cell(udtObjectArray[i].wsGridRow, udtObjectArray[i].wsGridColumn).Address,
                                        sheet.Cell(udtObjectArray[i].wsGridRow, udtObjectArray[i].wsGridColumn).Address);

                                cell.Select();

                                // set the data alignment
                                if (udtObjectArray[i].wsBold == true)
                                {
                                    cell.Style.Font.Bold = true;
                                }

                                if (udtObjectArray[i].wsItalic == true)
                                {
                                    cell.Style.Font.Italic = true;
                                }

                                if (udtObjectArray[i].wsUnderscore == true)
                                {
                                    cell.Style.Font.Underline = XLFontUnderlineValues.Single;
                                }

                                // With print zero off, a text of exactly "0" is written as empty.
                                // Other zero forms such as "0.00" are kept.
                                if (udtObjectArray[i].wsPrintZero == false)
                                {
                                    if (udtObjectArray[i].wsText == "0")
                                    {
                                        udtObjectArray[i].wsText = "";
                                    }
                                }

                                // The character limit cuts the text, so a limit of 5 turns
                                // "Description" into "Descr". Shorter texts are left alone.
                                if (udtObjectArray[i].wsCharacters > 0)
                                {
                                    udtObjectArray[i].wsText = udtObjectArray[i].wsText.Substring(0, Math.Min(udtObjectArray[i].wsText.Length, udtObjectArray[i].wsCharacters));
                                }

                                intLastRow = udtObjectArray[i].wsGridRow;
                                lngColumn = udtObjectArray[i].wsGridColumn;

                                var wasCellFormulaSet = false;
                                var isNumeric = false;

                                // This range is the same single cell as above. It is unlocked
                                // here, and only cells that SetValidCalcCellClosedXML accepts as
                                // formulas are locked again.
                                var wsRange = sheet.Range(sheet.Cell(intLastRow, lngColumn).Address,
                                        sheet.Cell(intLastRow, lngColumn).Address);

                                // set the cell to users control
                                wsRange.Style.Protection.SetLocked(false);

                                // For locked reports the line type of the first object written in
                                // each row is recorded. The SubtotalToCumulativeTotal path looks
                                // up the previous recorded row through this sorted map.
                                if (_IsCodedReport && !lineTypes.ContainsKey(intLastRow))
                                {
                                    lineTypes.Add(intLastRow, (int)mudtReportObjects[i].wsLineType);
                                }

                                // now format then numbers
                                if (udtObjectArray[i].wsFormat.Length > 0)
                                {
                                    // Commas in the format were stored as '|' because object
                                    // fields are comma separated, so they are restored before use.
                                    strValue = udtObjectArray[i].wsFormat.Replace("|", ",");
                                    udtObjectArray[i].wsText = string.Format("{0:" + strValue + "}", udtObjectArray[i].wsText);

                                    if (udtObjectArray[i].wsText == null)
                                    {
                                        udtObjectArray[i].wsText = "";
                                    }
                                    // Numeric text with a '#' format gets that format. If right
                                    // aligned it is also treated as a number cell and its column
                                    // is auto-fitted; otherwise only isNumeric is set. A format
                                    // without '#' keeps the value as padded text.
                                    if (MBString.IsNumeric(udtObjectArray[i].wsText))
                                    {
                                        // don't format a plain text to right justify this way
                                        if (strValue.IndexOf('#') >= 0)
                                        {
                                            if (udtObjectArray[i].wsAlign == PageObject.eAlignment.Right)
                                            {
                                                cell.Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Right;
                                                //get unique right columns
                                                if (autoFitColumns.IndexOf(lngColumn) == -1)
                                                {
                                                    autoFitColumns.Add(lngColumn);
                                                }
                                                wasCellFormulaSet = true;
                                            }
                                            else
                                            {
                                                isNumeric = true;
                                            }

                                            wsRange.Style.NumberFormat.Format = strValue;
                                        }
                                        else
                                        {
                                            // "_(@_)" formats the cell as text, with a space the
                                            // width of a parenthesis on each side.
                                            wsRange.Style.NumberFormat.Format = "_(@_)";
                                        }
                                    }
                                    else if ((udtObjectArray[i].wsText.Length == 0 && strValue.IndexOf('#') >= 0) && udtObjectArray[i].wsAlign == PageObject.eAlignment.Right)
                                    {
                                        wsRange.Style.NumberFormat.Format = strValue;
                                        wasCellFormulaSet = true;
                                    }
                                    else
                                    {
                                        wsRange.Style.NumberFormat.Format = "_(@_)";
                                    }
                                }
                                else if (udtObjectArray[i].wsAlign == PageObject.eAlignment.Right)
                                {
                                    // Right-aligned numeric text without a format is inspected for
                                    // decimals. Non-numeric text stays as padded text.
                                    cell.Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Right;
                                    // test if there are unprinted decimal places
                                    if (MBString.IsNumeric(udtObjectArray[i].wsText))
                                    {
                                        // The count includes everything after the point.
                                        // "1,234.56" gives 2. "12.345" gives 3 and stays text.
                                        // "(1.25)" gives 3 because of the closing parenthesis, but
                                        // the parenthesis sends it to FormatNumberClosedXML, whose
                                        // default case uses two decimals.
                                        int decimalPlace = udtObjectArray[i].wsText.IndexOf(".");
                                        if (decimalPlace > -1)
                                        {
                                            int numDecimals = 0;
                                            numDecimals = udtObjectArray[i].wsText.Substring(Math.Min(decimalPlace + 1, udtObjectArray[i].wsText.Length)).Length;
                                            if (numDecimals != 3 || udtObjectArray[i].wsText.EndsWith(")"))
                                            {
                                                wasCellFormulaSet = true;
                                                FormatNumberClosedXML(wsRange, numDecimals, udtObjectArray[i].wsText);
                                                //get unique right columns
                                                if (autoFitColumns.IndexOf(lngColumn) == -1)
                                                {
                                                    autoFitColumns.Add(lngColumn);
                                                }
                                            }
                                            else
                                            {
                                                wsRange.Style.NumberFormat.Format = "_(@_)";
                                            }
                                        }
                                        else
                                        {
                                            // MBASVB-188 
                                            // Start - Changes for align datatype - left,right,center  
                                            if (_IsDollarRounding)
                                            {
                                                FormatNumberClosedXML(wsRange, 0, udtObjectArray[i].wsText);
                                                wasCellFormulaSet = true;
                                                //get unique right columns
                                                if (autoFitColumns.IndexOf(lngColumn) == -1)
                                                {
                                                    autoFitColumns.Add(lngColumn);
                                                }
                                            }
                                            else
                                            {
                                                wsRange.Style.NumberFormat.Format = "_(@_)";
                                            }
                                        }
                                    }
                                    else
                                    {
                                        wsRange.Style.NumberFormat.Format = "_(@_)";
                                    }
                                }
                                else
                                {
                                    wsRange.Style.NumberFormat.Format = "_(@_)";
                                }

                                // the number header shouldn't be flowed into the date cell to the right (MBASVB-429 - Grid Print PO INFO)
                                // Check if right cell is empty or if this is a right aligned, numeric value that should be in a cell of its own
                                if (wsRange.Cell(1, 1).IsEmpty() || udtObjectArray[i].wsAlign == PageObject.eAlignment.Right)
                                {
                                    // The cell is written only if it is still empty or the object
                                    // is right aligned. When two left-aligned objects share a
                                    // cell, the first one wins. Number cells go through
                                    // PlaceNumericDataInCell, and an empty numeric cell is set to
                                    // blank.
                                    if (wasCellFormulaSet || isNumeric)
                                    {
                                        if (udtObjectArray[i].wsText.Length > 0)
                                        {
                                            PlaceNumericDataInCell(udtObjectArray[i].wsText, wsRange);
                                        }
                                        else
                                        {
                                            sheet.Cell(intLastRow, lngColumn).Value = Blank.Value;
                                        }
                                    }
                                    else
                                    {
                                        sheet.Cell(intLastRow, lngColumn).Value = udtObjectArray[i].wsText;
                                    }
                                }

                                // When the report has detail or subtotal line types, any row from
                                // SubtotalToSubtotal through Net starts a new range at this row.
                                // intDetailRow remembers the row, so the range-SUM paths below
                                // start one row after it.
                                if (_HasDetailLineType || _HasSubTotalLineType)
                                {
                                    PageObject.eRowType rowLineType = mudtReportObjects[i].wsLineType;
                                    if (rowLineType >= PageObject.eRowType.SubtotalToSubtotal && rowLineType <= PageObject.eRowType.Net)
                                    {
                                        blnInTotalFlag = false;
                                        intBeginTotalRow = intLastRow;
                                        intDetailRow = intBeginTotalRow;
                                    }
                                }

                                // If this cell has a number or a formula, set up subtotal/total
                                if (wasCellFormulaSet || udtObjectArray[i].wsObjFormula.Length > 0)
                                {
                                    // An object formula takes priority over the line-type totals.
                                    if (udtObjectArray[i].wsObjFormula.Length > 0)
                                    {
                                        // Because this report came from excel, there may be more than replacement field in the strText field
                                        var formulaFromGUID = BuildFormulaFromGUID(udtObjectArray, i);
                                        if (formulaFromGUID.Length > 0)
                                        {
                                            // A cell not yet formatted as a number gets zero
                                            // decimals under dollar rounding and two decimals
                                            // otherwise.
                                            if (!wasCellFormulaSet)
                                            {
                                                // MBASVB-188  - Start
                                                if (_IsDollarRounding)
                                                {
                                                    FormatNumberClosedXML(wsRange, 0, udtObjectArray[i].wsText);
                                                }
                                                else
                                                {
                                                    FormatNumberClosedXML(wsRange, 2, udtObjectArray[i].wsText);
                                                }

                                                // MBASVB-188  - Stop
                                            }
                                            // The "=+" prefix makes the resolved reference list a
                                            // formula. "C5+C9" becomes "=+C5+C9".
                                            formulaFromGUID = "=+" + formulaFromGUID;

                                            // Trailing operators are trimmed and doubled signs
                                            // collapsed. A leading "+C5" would otherwise give
                                            // "=++C5", which becomes "=+C5".
                                            formulaFromGUID = FixFormulaErros(formulaFromGUID);

                                            // If the formula is accepted,
                                            // SetCalculatedCellClosedXML compares its value with
                                            // the printed one and may put the printed value back.
                                            if (!FailedSetCellFormulaClosedXML(wsRange, formulaFromGUID, ref formulaFailureMessage, ref formulaExceptions))
                                            {
                                                SetCalculatedCellClosedXML(sheet, wsRange, udtObjectArray, i, ref forceRecalc, intBeginTotalRow);
                                            }
                                            else
                                            {
                                                // A new failure (formulaExceptions not empty) ends
                                                // this pass so AddExcelSheetClosedXML can rebuild
                                                // the sheet. A formula already known to fail has
                                                // left the cell cleared and red, and the printed
                                                // value is written back into it.
                                                mstrExcelExportError = formulaFailureMessage;
                                                if (formulaExceptions.Count > 0)
                                                {
                                                    return false;
                                                }
                                                if (udtObjectArray[i].wsText.Length > 0)
                                                {
                                                    PlaceNumericDataInCell(udtObjectArray[i].wsText, wsRange);
                                                }
                                                else
                                                {
                                                    sheet.Cell(intLastRow, lngColumn).Value = udtObjectArray[i].wsText;
                                                }
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // Cells with a number but no object formula get totals
                                        // according to their row's line type. Each level adds the
                                        // level below in the same column, and the address of each
                                        // accepted total is kept for the next level.
                                        string cellLetter = string.Empty;
                                        bool doSetCell = false;

                                        // VB Conversion - Handle Enumerations instead of Integers
                                        switch (mudtReportObjects[i].wsLineType)
                                        {
                                            // The first Total row of a run marks where the run
                                            // starts. Further Total rows keep that start.
                                            case PageObject.eRowType.Total:
                                                // Just totalling up a totalled field?
                                                if (blnInTotalFlag)
                                                {
                                                }
                                                else
                                                {
                                                    // Note that this is where a total starts
                                                    blnInTotalFlag = true;
                                                    intBeginTotalRow = intLastRow;
                                                }
                                                break;
                                            // Net cells are collected only for reports without
                                            // detail or subtotal line types, so that a later
                                            // Subtotal row can add them up.
                                            case PageObject.eRowType.Net:
                                                blnInTotalFlag = false;
                                                if (!_HasDetailLineType && !_HasSubTotalLineType)
                                                {
                                                    cellLetter = GetStandardExcelColumnName(lngColumn);
                                                    netCells.Add(cellLetter + intLastRow);
                                                }
                                                break;
                                            // A Subtotal row adds up the collected net cells of
                                            // its column and then removes them, so the next
                                            // subtotal starts fresh. The cell is kept as a running
                                            // subtotal when its formula passes
                                            // SetCalculatedCellClosedXML or the cell simply holds
                                            // a value.
                                            case PageObject.eRowType.Subtotal:
                                                blnInTotalFlag = false;
                                                if (!_HasDetailLineType && !_HasSubTotalLineType)
                                                {
                                                    cellLetter = GetStandardExcelColumnName(lngColumn);

                                                    // build any subtotal that needs doing
                                                    if (netCells.Count > 0)
                                                    {
                                                        // With net cells "C5", "D5" and "C9" and column "C",
                                                        // the formula is "=SUM(+C5+C9)" and both C entries
                                                        // are removed. A single match gives "+C5".
                                                        var formulaString = BuildCellFormula(netCells, cellLetter);
                                                        RemoveColumnFromList(ref netCells, cellLetter);
                                                        if (formulaString.Length > 0)
                                                        {
                                                            if (FailedSetCellFormulaClosedXML(wsRange, formulaString,
                                                                ref formulaFailureMessage, ref formulaExceptions))
                                                            {
                                                                mstrExcelExportError = formulaFailureMessage;
                                                                if (formulaExceptions.Count > 0)
                                                                {
                                                                    return false;
                                                                }
                                                                if (udtObjectArray[i].wsText.Length > 0)
                                                                {
                                                                    PlaceNumericDataInCell(udtObjectArray[i].wsText, wsRange);
                                                                }
                                                                else
                                                                {
                                                                    sheet.Cell(intLastRow, lngColumn).Value = udtObjectArray[i].wsText;
                                                                }
                                                            }
                                                        }
                                                    }

                                                    doSetCell = false;
                                                    if (!string.IsNullOrEmpty(wsRange.Cell(1, 1).FormulaA1.ToString()))
                                                    {
                                                        doSetCell = SetCalculatedCellClosedXML(sheet, wsRange, udtObjectArray, i, ref forceRecalc, intBeginTotalRow);
                                                    }
                                                    else if (!wsRange.Cell(1, 1).IsEmpty())
                                                    {
                                                        doSetCell = true;
                                                    }

                                                    if (doSetCell)
                                                    {
                                                        runningSubTotalCells.Add(cellLetter + intLastRow);
                                                    }
                                                }
                                                break;
                                            // A SubtotalToSubtotal row adds up the running
                                            // subtotals of its column. When there are none, the
                                            // first such row marks where a range begins.
                                            case PageObject.eRowType.SubtotalToSubtotal:
                                                blnInTotalFlag = false;
                                                // Just after a total type, expect a subtotal situation
                                                if (!_HasDetailLineType && !_HasSubTotalLineType)
                                                {
                                                    if (runningSubTotalCells.Count > 0)
                                                    {
                                                        cellLetter = GetStandardExcelColumnName(lngColumn);

                                                        // build any subtotal that needs doing
                                                        var formulaString = BuildCellFormula(runningSubTotalCells, cellLetter);
                                                        RemoveColumnFromList(ref runningSubTotalCells, cellLetter);
                                                        if (formulaString.Length > 0)
                                                        {
                                                            if (FailedSetCellFormulaClosedXML(wsRange, formulaString, ref formulaFailureMessage, ref formulaExceptions))
                                                            {
                                                                mstrExcelExportError = formulaFailureMessage;
                                                                if (formulaExceptions.Count > 0)
                                                                {
                                                                    return false;
                                                                }
                                                                if (udtObjectArray[i].wsText.Length > 0)
                                                                {
                                                                    PlaceNumericDataInCell(udtObjectArray[i].wsText, wsRange);
                                                                }
                                                                else
                                                                {
                                                                    sheet.Cell(intLastRow, lngColumn).Value = udtObjectArray[i].wsText;
                                                                }
                                                            }
                                                        }

                                                        doSetCell = false;
                                                        if (!string.IsNullOrEmpty(wsRange.Cell(1, 1).FormulaA1.ToString()))
                                                        {
                                                            doSetCell = SetCalculatedCellClosedXML(sheet, wsRange, udtObjectArray, i, ref forceRecalc, intBeginTotalRow);
                                                        }
                                                        else if (!wsRange.Cell(1, 1).IsEmpty())
                                                        {
                                                            doSetCell = true;
                                                        }

                                                        if (doSetCell)
                                                        {
                                                            subTotalCells.Add(cellLetter + intLastRow);
                                                        }
                                                    }
                                                    else
                                                    {
                                                        // Only the first SubtotalToSubtotal row without
                                                        // running subtotals sets the start, because
                                                        // blnAddNetFlag stays set for the rest of the pass.
                                                        if (blnAddNetFlag)
                                                        {
                                                        }
                                                        else
                                                        {
                                                            // Note that this is where a total starts
                                                            blnAddNetFlag = true;
                                                            intBeginTotalRow = intLastRow;
                                                        }
                                                    }
                                                }
                                                break;
                                            // DetailToFooting adds up the rows above it when the
                                            // report has Total line types. If the range starts on
                                            // the detail row itself, it moves down one. With start
                                            // 10 equal to intDetailRow and this row 20, the
                                            // formula is "=SUM(C11:C19)". Without Total line types
                                            // the cell is recorded for the cumulative total
                                            // unchanged.
                                            case PageObject.eRowType.DetailToFooting:
                                                // Detail to footing:  Add everything above
                                                cellLetter = GetStandardExcelColumnName(lngColumn);

                                                doSetCell = true;
                                                if (_HasDetailLineType)
                                                {
                                                    blnInTotalFlag = false;
                                                    intEndTotalRow = intLastRow - 1;
                                                    if (intBeginTotalRow == intDetailRow)
                                                    {
                                                        intBeginTotalRow += 1;
                                                    }
                                                    // The range is written only when it holds at least
                                                    // one row. A start of 0 or an end above the start
                                                    // leaves the cell with its printed value.
                                                    if (intBeginTotalRow > 0 && intEndTotalRow >= intBeginTotalRow)
                                                    {
                                                        var formulaString = "=SUM(" + cellLetter + intBeginTotalRow + ":" + cellLetter + intEndTotalRow + ")";
                                                        if (FailedSetCellFormulaClosedXML(wsRange, formulaString, ref formulaFailureMessage, ref formulaExceptions))
                                                        {
                                                            mstrExcelExportError = formulaFailureMessage;
                                                            if (formulaExceptions.Count > 0)
                                                            {
                                                                return false;
                                                            }
                                                            if (udtObjectArray[i].wsText.Length > 0)
                                                            {
                                                                PlaceNumericDataInCell(udtObjectArray[i].wsText, wsRange);
                                                            }
                                                            else
                                                            {
                                                                sheet.Cell(intLastRow, lngColumn).Value = udtObjectArray[i].wsText;
                                                            }
                                                        }
                                                    }

                                                    if (!string.IsNullOrEmpty(wsRange.Cell(1, 1).FormulaA1.ToString()))
                                                    {
                                                        doSetCell = SetCalculatedCellClosedXML(sheet, wsRange, udtObjectArray, i, ref forceRecalc, intBeginTotalRow);
                                                    }
                                                    else if (!wsRange.Cell(1, 1).IsEmpty())
                                                    {
                                                        doSetCell = true;
                                                    }
                                                }
                                                if (doSetCell)
                                                {
                                                    totalCells.Add(cellLetter + intLastRow);
                                                }
                                                break;
                                            // CumulativeTotal adds up the DetailToFooting cells of
                                            // its column when there are any. Otherwise, with Total
                                            // line types present, it falls back to a SUM over the
                                            // rows since the range start. Accepted cells feed
                                            // SubtotalToCumulativeTotal and GrandTotal.
                                            case PageObject.eRowType.CumulativeTotal:
                                                // Cumulative Totals
                                                cellLetter = GetStandardExcelColumnName(lngColumn);

                                                doSetCell = false;
                                                if (_HasDetailLineType)
                                                {
                                                    blnInTotalFlag = false;
                                                    if (totalCells.Count > 0)
                                                    {
                                                        var formulaString = BuildCellFormula(totalCells, cellLetter);
                                                        RemoveColumnFromList(ref totalCells, cellLetter);
                                                        if (formulaString.Length > 0)
                                                        {
                                                            if (FailedSetCellFormulaClosedXML(wsRange, formulaString,
                                                                ref formulaFailureMessage, ref formulaExceptions))
                                                            {
                                                                mstrExcelExportError = formulaFailureMessage;
                                                                if (formulaExceptions.Count > 0)
                                                                {
                                                                    return false;
                                                                }
                                                                if (udtObjectArray[i].wsText.Length > 0)
                                                                {
                                                                    PlaceNumericDataInCell(udtObjectArray[i].wsText, wsRange);
                                                                }
                                                                else
                                                                {
                                                                    sheet.Cell(intLastRow, lngColumn).Value = udtObjectArray[i].wsText;
                                                                }
                                                            }
                                                        }
                                                    }
                                                    else
                                                    {
                                                        // Same range rule as DetailToFooting: the range ends
                                                        // at the row above and skips the detail row it
                                                        // started on.
                                                        intEndTotalRow = intLastRow - 1;
                                                        if (intBeginTotalRow == intDetailRow)
                                                        {
                                                            intBeginTotalRow += 1;
                                                        }
                                                        if (intBeginTotalRow > 0 && intEndTotalRow >= intBeginTotalRow)
                                                        {
                                                            var formulaString = "=SUM(" + cellLetter + intBeginTotalRow + ":" + cellLetter + intEndTotalRow + ")";
                                                            if (FailedSetCellFormulaClosedXML(wsRange, formulaString, ref formulaFailureMessage, ref formulaExceptions))
                                                            {
                                                                mstrExcelExportError = formulaFailureMessage;
                                                                if (formulaExceptions.Count > 0)
                                                                {
                                                                    return false;
                                                                }
                                                                if (udtObjectArray[i].wsText.Length > 0)
                                                                {
                                                                    PlaceNumericDataInCell(udtObjectArray[i].wsText, wsRange);
                                                                }
                                                                else
                                                                {
                                                                    sheet.Cell(intLastRow, lngColumn).Value = udtObjectArray[i].wsText;
                                                                }
                                                            }
                                                        }
                                                    }
                                                    if (!string.IsNullOrEmpty(wsRange.Cell(1, 1).FormulaA1.ToString()))
                                                    {
                                                        doSetCell = SetCalculatedCellClosedXML(sheet, wsRange, udtObjectArray, i, ref forceRecalc, intBeginTotalRow);
                                                    }
                                                    else if (!wsRange.Cell(1, 1).IsEmpty())
                                                    {
                                                        doSetCell = true;
                                                    }
                                                }
                                                else
                                                {
                                                    // Without Total line types only the collected
                                                    // DetailToFooting cells are added up, and no row
                                                    // range is used.
                                                    if (totalCells.Count > 0)
                                                    {
                                                        var formulaString = BuildCellFormula(totalCells, cellLetter);
                                                        RemoveColumnFromList(ref totalCells, cellLetter);
                                                        if (formulaString.Length > 0)
                                                        {
                                                            if (FailedSetCellFormulaClosedXML(wsRange, formulaString,
                                                                ref formulaFailureMessage, ref formulaExceptions))
                                                            {
                                                                mstrExcelExportError = formulaFailureMessage;
                                                                if (formulaExceptions.Count > 0)
                                                                {
                                                                    return false;
                                                                }
                                                                if (udtObjectArray[i].wsText.Length > 0)
                                                                {
                                                                    PlaceNumericDataInCell(udtObjectArray[i].wsText, wsRange);
                                                                }
                                                                else
                                                                {
                                                                    sheet.Cell(intLastRow, lngColumn).Value = udtObjectArray[i].wsText;
                                                                }
                                                            }
                                                        }
                                                    }
                                                    if (!string.IsNullOrEmpty(wsRange.Cell(1, 1).FormulaA1.ToString()))
                                                    {
                                                        doSetCell = SetCalculatedCellClosedXML(sheet, wsRange, udtObjectArray, i, ref forceRecalc, intBeginTotalRow);
                                                    }
                                                    else if (!wsRange.Cell(1, 1).IsEmpty())
                                                    {
                                                        doSetCell = true;
                                                    }
                                                }
                                                if (doSetCell)
                                                {
                                                    cumulativeTotalCells.Add(cellLetter + intLastRow);
                                                }
                                                break;
                                            // SubtotalToCumulativeTotal adds up the cumulative
                                            // totals of its column when there are any, otherwise
                                            // the row range. Accepted cells are collected for
                                            // GrandTotal.
                                            case PageObject.eRowType.SubtotalToCumulativeTotal:
                                                // Subtotal to Cumulative Totals
                                                cellLetter = GetStandardExcelColumnName(lngColumn);
                                                if (_HasDetailLineType)
                                                {
                                                    blnInTotalFlag = false;
                                                    if (cumulativeTotalCells.Count > 0)
                                                    {
                                                        var formulaString = BuildCellFormula(cumulativeTotalCells, cellLetter);
                                                        RemoveColumnFromList(ref cumulativeTotalCells, cellLetter);
                                                        if (formulaString.Length > 0)
                                                        {
                                                            if (FailedSetCellFormulaClosedXML(wsRange, formulaString, ref formulaFailureMessage, ref formulaExceptions))
                                                            {
                                                                mstrExcelExportError = formulaFailureMessage;
                                                                if (formulaExceptions.Count > 0)
                                                                {
                                                                    return false;
                                                                }
                                                                if (udtObjectArray[i].wsText.Length > 0)
                                                                {
                                                                    PlaceNumericDataInCell(udtObjectArray[i].wsText, wsRange);
                                                                }
                                                                else
                                                                {
                                                                    sheet.Cell(intLastRow, lngColumn).Value = udtObjectArray[i].wsText;
                                                                }
                                                            }
                                                        }
                                                    }
                                                    else
                                                    {
                                                        intEndTotalRow = intLastRow - 1;
                                                        if (intBeginTotalRow == intDetailRow)
                                                        {
                                                            intBeginTotalRow += 1;
                                                        }
                                                        else if (_IsCodedReport)
                                                        {
                                                            // start over after a previous row of this same type
                                                            int previousLineType = 0;
                                                            int rowPosition = lineTypes.IndexOfKey(intLastRow);
                                                            if (rowPosition - 1 > -1)
                                                            {
                                                                int previousRow = lineTypes.Keys[rowPosition - 1];
                                                                if (lineTypes.TryGetValue(previousRow, out previousLineType) && previousLineType == (int)PageObject.eRowType.SubtotalToCumulativeTotal)
                                                                {
                                                                    intBeginTotalRow = intEndTotalRow;
                                                                }
                                                            }
                                                        }
                                                        if (intBeginTotalRow > 0 && intEndTotalRow >= intBeginTotalRow)
                                                        {
                                                            var formulaString = "=SUM(" + cellLetter + intBeginTotalRow + ":" + cellLetter + intEndTotalRow + ")";
                                                            if (FailedSetCellFormulaClosedXML(wsRange, formulaString, ref formulaFailureMessage, ref formulaExceptions))
                                                            {
                                                                mstrExcelExportError = formulaFailureMessage;
                                                                if (formulaExceptions.Count > 0)
                                                                {
                                                                    return false;
                                                                }
                                                                if (udtObjectArray[i].wsText.Length > 0)
                                                                {
                                                                    PlaceNumericDataInCell(udtObjectArray[i].wsText, wsRange);
                                                                }
                                                                else
                                                                {
                                                                    sheet.Cell(intLastRow, lngColumn).Value = udtObjectArray[i].wsText;
                                                                }
                                                            }
                                                        }
                                                    }
                                                    doSetCell = false;
                                                    if (!string.IsNullOrEmpty(wsRange.Cell(1, 1).FormulaA1.ToString()))
                                                    {
                                                        doSetCell = SetCalculatedCellClosedXML(sheet, wsRange, udtObjectArray, i, ref forceRecalc, intBeginTotalRow);
                                                    }
                                                    else if (!wsRange.Cell(1, 1).IsEmpty())
                                                    {
                                                        doSetCell = true;
                                                    }
                                                    if (doSetCell)
                                                    {
                                                        cumulativeSubTotalCells.Add(cellLetter + intLastRow);
                                                    }
                                                }
                                                else if (cumulativeTotalCells.Count > 0)
                                                {
                                                    var formulaString = BuildCellFormula(cumulativeTotalCells, cellLetter);
                                                    RemoveColumnFromList(ref cumulativeTotalCells, cellLetter);
                                                    if (formulaString.Length > 0)
                                                    {
                                                        if (FailedSetCellFormulaClosedXML(wsRange, formulaString, ref formulaFailureMessage, ref formulaExceptions))
                                                        {
                                                            mstrExcelExportError = formulaFailureMessage;
                                                            if (formulaExceptions.Count > 0)
                                                            {
                                                                return false;
                                                            }
                                                            if (udtObjectArray[i].wsText.Length > 0)
                                                            {
                                                                PlaceNumericDataInCell(udtObjectArray[i].wsText, wsRange);
                                                            }
                                                            else
                                                            {
                                                                sheet.Cell(intLastRow, lngColumn).Value = udtObjectArray[i].wsText;
                                                            }
                                                        }
                                                    }
                                                    doSetCell = false;
                                                    if (!string.IsNullOrEmpty(wsRange.Cell(1, 1).FormulaA1.ToString()))
                                                    {
                                                        doSetCell = SetCalculatedCellClosedXML(sheet, wsRange, udtObjectArray, i, ref forceRecalc, intBeginTotalRow);
                                                    }
                                                    else if (!wsRange.Cell(1, 1).IsEmpty())
                                                    {
                                                        doSetCell = true;
                                                    }
                                                    if (doSetCell)
                                                    {
                                                        cumulativeSubTotalCells.Add(cellLetter + intLastRow);
                                                    }
                                                }
                                                else if (!blnAddSubTotalFlag)
                                                {
                                                    // Note that this is where a total starts
                                                    blnAddSubTotalFlag = true;
                                                    intBeginTotalRow = intLastRow;
                                                }
                                                break;
                                            // GrandTotal uses the highest level that has cells.
                                            // First come cumulative or DetailToFooting totals when
                                            // no cumulative subtotals exist, then cumulative
                                            // subtotals, then SubtotalToSubtotal cells, and
                                            // finally a plain row range. Unlike the other levels
                                            // it removes nothing from the lists.
                                            case PageObject.eRowType.GrandTotal:
                                                cellLetter = GetStandardExcelColumnName(lngColumn);
                                                if (cumulativeSubTotalCells.Count == 0 && (cumulativeTotalCells.Count > 0 || totalCells.Count > 0))
                                                {
                                                    if (cumulativeTotalCells.Count > 0 && totalCells.Count == 0)
                                                    {
                                                        string formulaString = BuildCellFormula(cumulativeTotalCells, cellLetter);
                                                        if (formulaString.Length > 0)
                                                        {
                                                            if (FailedSetCellFormulaClosedXML(wsRange, formulaString, ref formulaFailureMessage, ref formulaExceptions))
                                                            {
                                                                mstrExcelExportError = formulaFailureMessage;
                                                                // As on the other paths, a formula already known to
                                                                // fail leaves the list empty here and the printed
                                                                // value is placed instead.
                                                                if (formulaExceptions.Count > 0)
                                                                {
                                                                    return false;
                                                                }
                                                                if (udtObjectArray[i].wsText.Length > 0)
                                                                {
                                                                    PlaceNumericDataInCell(udtObjectArray[i].wsText, wsRange);
                                                                }
                                                                else
                                                                {
                                                                    sheet.Cell(intLastRow, lngColumn).Value = udtObjectArray[i].wsText;
                                                                }
                                                            }
                                                        }
                                                    }

                                                    if (cumulativeTotalCells.Count == 0 && totalCells.Count > 0)
                                                    {
                                                        string formulaString = BuildCellFormula(totalCells, cellLetter);
                                                        if (formulaString.Length > 0)
                                                        {
                                                            if (FailedSetCellFormulaClosedXML(wsRange, formulaString, ref formulaFailureMessage, ref formulaExceptions))
                                                            {
                                                                mstrExcelExportError = formulaFailureMessage;
                                                                if (formulaExceptions.Count > 0)
                                                                {
                                                                    return false;
                                                                }
                                                                if (udtObjectArray[i].wsText.Length > 0)
                                                                {
                                                                    PlaceNumericDataInCell(udtObjectArray[i].wsText, wsRange);
                                                                }
                                                                else
                                                                {
                                                                    sheet.Cell(intLastRow, lngColumn).Value = udtObjectArray[i].wsText;
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                                else if (cumulativeSubTotalCells.Count > 0)
                                                {
                                                    string formulaString = BuildCellFormula(cumulativeSubTotalCells, cellLetter);
                                                    if (formulaString.Length > 0)
                                                    {
                                                        if (FailedSetCellFormulaClosedXML(wsRange, formulaString, ref formulaFailureMessage, ref formulaExceptions))
                                                        {
                                                            mstrExcelExportError = formulaFailureMessage;
                                                            if (formulaExceptions.Count > 0)
                                                            {
                                                                return false;
                                                            }
                                                            if (udtObjectArray[i].wsText.Length > 0)
                                                            {
                                                                PlaceNumericDataInCell(udtObjectArray[i].wsText, wsRange);
                                                            }
                                                            else
                                                            {
                                                                sheet.Cell(intLastRow, lngColumn).Value = udtObjectArray[i].wsText;
                                                            }
                                                        }
                                                    }
                                                }
                                                else if (subTotalCells.Count > 0)
                                                {
                                                    string formulaString = BuildCellFormula(subTotalCells, cellLetter);
                                                    if (formulaString.Length > 0)
                                                    {
                                                        if (FailedSetCellFormulaClosedXML(wsRange, formulaString, ref formulaFailureMessage, ref formulaExceptions))
                                                        {
                                                            mstrExcelExportError = formulaFailureMessage;
                                                            if (formulaExceptions.Count > 0)
                                                            {
                                                                return false;
                                                            }
                                                            if (udtObjectArray[i].wsText.Length > 0)
                                                            {
                                                                PlaceNumericDataInCell(udtObjectArray[i].wsText, wsRange);
                                                            }
                                                            else
                                                            {
                                                                sheet.Cell(intLastRow, lngColumn).Value = udtObjectArray[i].wsText;
                                                            }
                                                        }
                                                    }
                                                }
                                                else
                                                {
                                                    // The plain range moves past the detail row only
                                                    // when the report has detail or subtotal line types.
                                                    // Otherwise it may start on that row.
                                                    intEndTotalRow = intLastRow - 1;
                                                    if (intBeginTotalRow == intDetailRow)
                                                    {
                                                        if (_HasDetailLineType || _HasSubTotalLineType)
                                                        {
                                                            intBeginTotalRow += 1;
                                                        }
                                                    }
                                                    if (intBeginTotalRow > 0 && intEndTotalRow >= intBeginTotalRow)
                                                    {
                                                        var formulaString = "=SUM(" + cellLetter + intBeginTotalRow + ":" + cellLetter + intEndTotalRow + ")";
                                                        if (FailedSetCellFormulaClosedXML(wsRange, formulaString, ref formulaFailureMessage, ref formulaExceptions))
                                                        {
                                                            mstrExcelExportError = formulaFailureMessage;
                                                            if (formulaExceptions.Count > 0)
                                                            {
                                                                return false;
                                                            }
                                                            if (udtObjectArray[i].wsText.Length > 0)
                                                            {
                                                                PlaceNumericDataInCell(udtObjectArray[i].wsText, wsRange);
                                                            }
                                                            else
                                                            {
                                                                sheet.Cell(intLastRow, lngColumn).Value = udtObjectArray[i].wsText;
                                                            }
                                                        }
                                                    }
                                                }

                                                // Only a cell that really holds a formula is checked
                                                // against its printed value.
                                                if (sheet.Cell(wsRange.Cell(1, 1).Address).HasFormula)
                                                {
                                                    SetCalculatedCellClosedXML(sheet, wsRange, udtObjectArray, i, ref forceRecalc, intBeginTotalRow);
                                                }
                                                break;
                                        }
                                    }
                                }
                            }  // field has content ?

                        }  // field has content ?

                    } // try to print?

                }  // for each

                // Sizing is done after all values are in place, so each column fits its widest
                // content.
                foreach (var col in autoFitColumns)
                {
                    AutoFitColumnClosedXML(sheet, col);
                }
            }

            catch (Exception ex) //DE791264    Red X appears when BB report select detail area
            {
                // The exception is logged and its message kept, so AddExcelSheetClosedXML sees a
                // failure with no formula exceptions and ends the export.
                Sage.Diagnostics.Log.Exception(ex);
                mstrExcelExportError = ex.Message;
                CreateExcelFileClosedXMLRet = false;
            }

            return CreateExcelFileClosedXMLRet;

        }

        private static bool FailedSetCellFormulaClosedXML(IXLRange wsRange, string formula, ref string errorResult, ref List<string> formulaExceptions)
        {
            // The result is true when the formula was not set, and false when FormulaA1 was
            // assigned without an exception.
            bool rtnVal = false;

            try
            {
                // A formula that is already in the exception list, or among the earlier failures,
                // failed on an earlier pass over this sheet. This time it is not retried. The cell
                // contents are cleared, the cell is filled red, and the formula is removed from the
                // list. Earlier failures stay known for the whole sheet, so each later use of the
                // same formula is marked red as well.
                if (formulaExceptions.Contains(formula) || _failedFormulas.Contains(formula))
                {
                    // This time it was supposed to fail, 
                    // so this is the second time through
                    wsRange.Cell(1, 1).Clear(XLClearOptions.Contents);
                    wsRange.Style.Fill.BackgroundColor = XLColor.Red;
                    formulaExceptions.Remove(formula);
                    return true;
                }
                // Assigning FormulaA1 can throw. Any exception puts the formula in
                // formulaExceptions once, so the caller stops the pass and the rebuild can avoid
                // it.
                wsRange.Cell(1, 1).FormulaA1 = formula;
                rtnVal = false;
            }
            catch (ArgumentOutOfRangeException cmrEx)
            {
                Sage.Diagnostics.Log.Exception(cmrEx);
                if (!formulaExceptions.Contains(formula))
                {
                    formulaExceptions.Add(formula);
                }
                errorResult = cmrEx.Message;
                // Formulas longer than 8192 characters, the Excel formula length limit, are
                // reported with the fixed text "OUTOFMEMORY" instead of the exception message.
                if (formula.Length > 8192)
                {
                    errorResult = "OUTOFMEMORY";
                }
                rtnVal = true;
            }
            catch (Exception cme)
            {
                Sage.Diagnostics.Log.Exception(cme);
                if (!formulaExceptions.Contains(formula))
                {
                    formulaExceptions.Add(formula);
                }
                errorResult = cme.Message;
                rtnVal = true;
            }
            return rtnVal;
        }

        private static bool CellHasFormulaClosedXML(IXLRange wsRange)
        {
            // Counts as a calculated cell only when the formula text has a range colon or a plus
            // sign. Both SUM ranges and the "=+" GUID formulas qualify.
            bool cellHasForm = false;
            string cellFormula = string.Empty;

            cellFormula = wsRange.Cell(1, 1).FormulaA1;
            if (cellFormula.Length > 0)
            {
                if (cellFormula.IndexOf(":") > -1 || cellFormula.IndexOf("+") > -1)
                {
                    cellHasForm = true;
                }
            }
            return cellHasForm;
        }

        private static bool SetCalculatedCellClosedXML(IXLWorksheet sheet, IXLRange wsRange, List<udtWorkSheet> udtObjectArray, int lngIndex, ref bool forceRecalc, int beginTotalRow)
        {
            // The printed text is the reference value. A formula is kept only when it produces the
            // same number, so the sheet shows what the report printed. The result tells the caller
            // whether the cell keeps its formula and may be added to the next total level.
            string strContents = udtObjectArray[lngIndex].wsText;
            string formulaFromGUID = udtObjectArray[lngIndex].wsObjFormula;
            int lngRow = udtObjectArray[lngIndex].wsGridRow;
            int lngColumn = udtObjectArray[lngIndex].wsGridColumn;
            bool retVal = false;

            if (_IsCodedReport)
            {
                // Locked reports recalculate every formula first, so the value read below reflects
                // the formula that was just set.
                sheet.RecalculateAllFormulas();
            }

            XLCellValue wsRangeValue = wsRange.Cell(1, 1).Value;
            string wsRangeValueCell = string.Empty;
            // The displayed text is read only when the cell has a number format. Otherwise the
            // comparison text stays empty.
            if (!string.IsNullOrEmpty(wsRange.Cell(1, 1).Style.NumberFormat.Format))
            {
                wsRangeValueCell = wsRange.Cell(1, 1).GetRichText()?.ToString();
            }

            if (formulaFromGUID.Length == 0)
            {
                // Issue:  a Total line may (or may not) include other totaled values.  If the ReplacementField value is non-empty and
                // different between the cell and a cell in the totaling range, then this cell should be 
                // a constant, not a calculated value!
                var isTotalingNonMatchingFields = false;
                if (!_IsCodedReport)
                {
                    // For range formulas, TotalingNonMatchingFields decides whether the range
                    // mixes different source fields. If it does, the formula is dropped and the
                    // printed value put back, and the result is false.
                    isTotalingNonMatchingFields = TotalingNonMatchingFields(lngIndex, beginTotalRow, udtObjectArray, wsRange.Cell(1, 1).FormulaA1);
                    if (isTotalingNonMatchingFields)
                    {
                        wsRange.Cell(1, 1).Clear(XLClearOptions.Contents);
                        // restore the cell value from the report
                        if (strContents.Length > 0)
                        {
                            PlaceNumericDataInCell(strContents, wsRange);
                        }
                        else
                        {
                            wsRange.Cell(1, 1).Value = strContents;
                        }
                        retVal = false;
                    }
                }

                // Both sides are normalised before the numeric comparison: a parenthesis becomes a
                // minus sign and dollar signs are removed, so "$(1,234)" and "-1,234" compare as
                // the same text.
                var comp1 = strContents;
                comp1 = comp1.Replace("(", "-");
                comp1 = comp1.Replace(")", "");
                comp1 = comp1.Replace("$", "");

                var comp2 = wsRangeValueCell.ToString();
                comp2 = comp2.Replace("(", "-");
                comp2 = comp2.Replace(")", "");
                comp2 = comp2.Replace("$", "");

                if (!isTotalingNonMatchingFields)
                {

                    // A different number, or the '#' test on the displayed text together with a
                    // printed value of zero, sends the cell down the replace path below.
                    if (!(MBString.Str_Num_Val(comp2) == MBString.Str_Num_Val(comp1)) ||
                        (!MBString.Str_Not_Ins(0, wsRangeValueCell.ToString(), "#") && MBString.Str_Num_Val(comp1) == 0))
                    {
                        // Kill this cell; No matching value in current cell
                        // Bring over the ReportBuilder value instead
                        if (!MBString.Str_Not_Ins(0, wsRangeValueCell.ToString(), "#"))
                        {
                            // The column is auto-fitted first. Then the cell's raw value is
                            // compared with the printed value, and only a real difference puts the
                            // printed value back.
                            AutoFitColumnClosedXML(sheet, lngColumn);

                            comp2 = wsRange.Cell(1, 1).Value.ToString();
                            comp2 = comp2.Replace("(", "-");
                            comp2 = comp2.Replace(")", "");
                            comp2 = comp2.Replace("$", "");

                            if (MBString.Str_Num_Val(comp2) != MBString.Str_Num_Val(comp1))
                            {
                                wsRange.Cell(1, 1).Clear(XLClearOptions.Contents);
                                // restore the cell value from the report
                                if (strContents.Length > 0)
                                {
                                    PlaceNumericDataInCell(strContents, wsRange);
                                }
                                else
                                {
                                    wsRange.Cell(1, 1).Value = strContents;
                                }
                                return false;
                            }
                            // A value that matches keeps its formula, and cells whose formula has
                            // a range or a plus sign are marked as calculated.
                            if (CellHasFormulaClosedXML(wsRange))
                            {
                                forceRecalc = SetValidCalcCellClosedXML(wsRange);
                            }
                            return true;
                        }
                        else
                        {
                            // The printed value replaces the formula, and false keeps this cell
                            // out of the higher totals.
                            wsRange.Cell(1, 1).Clear(XLClearOptions.Contents);
                            // restore the cell value from the report
                            if (strContents.Length > 0)
                            {
                                PlaceNumericDataInCell(strContents, wsRange);
                            }
                            else
                            {
                                wsRange.Cell(1, 1).Value = strContents;
                            }
                            return false;
                        }
                    }
                }
                // The formula stays when the values agree, and the function returns true.
                if (!isTotalingNonMatchingFields)
                {
                    if (CellHasFormulaClosedXML(wsRange))
                    {
                        forceRecalc = SetValidCalcCellClosedXML(wsRange);
                    }
                    retVal = true;
                }
            }
            else
            {
                // Formulas built from object GUIDs are kept and marked without comparing them with
                // the printed value.
                forceRecalc = SetValidCalcCellClosedXML(wsRange);
                retVal = true;
            }

            return retVal;
        }

        private static bool SetValidCalcCellClosedXML(IXLRange wsRange)
        {
            //values added based on DE851051
            wsRange.Style.Protection.SetLocked(true);
            // Calculated cells are locked, filled wheat and right aligned, which sets them apart
            // from the unlocked value cells. The function always returns true.
            wsRange.Style.Fill.BackgroundColor = XLColor.Wheat;
            wsRange.Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Right;
            return true;
        }

        /// <summary>
        /// Determines if testvalue is found unique left column
        /// </summary>
        private static bool FindMatch(List<int> lngUniqueLeft, int lngTestValue, bool blnIsBold)
        {
            int index = -1;
            // The index is not needed here, only whether a close position exists.
            return FindMatch(lngUniqueLeft, lngTestValue, blnIsBold, out index);
        }

        /// <summary>
        /// Determines if testvalue is found unique left column an returns index
        /// </summary>
        private static bool FindMatch(List<int> lngUniqueLeft, int lngTestValue, bool blnIsBold, out int index)
        {
            bool FindMatchRet = false;
            index = -1;

            // Two positions are the same column when they differ by less than 4, or by less than 8
            // for bold text. With columns 100 and 200, a test value of 103 matches column 1, 196
            // matches column 2 when bold, and 150 matches nothing.
            int lngOffset = 4; // value to check for a match

            if (blnIsBold)
            {
                lngOffset = 8;
            }
            // The first entry within the tolerance wins, so in the sorted list the leftmost close
            // column is chosen.
            for (var i = 0; i < lngUniqueLeft.Count; i++)
            {
                if (Math.Abs(lngUniqueLeft[i] - lngTestValue) < lngOffset)
                {
                    FindMatchRet = true;
                    // Grid columns are 1-based
                    index = i + 1;
                    break;
                }
            }

            return FindMatchRet;
        }

        private static int GetClosestColumn(List<int> lngUniqueLeft, int lngTestValue)
        {
            // Returns the 1-based position of the first column at or right of the value, or Count
            // + 1 when every column is to its left. With columns 100, 200 and 300, the value 150
            // gives 2, 50 gives 1 and 400 gives 4.
            int i = 0;

            for (i = 0; i < lngUniqueLeft.Count; i++)
            {
                if (lngUniqueLeft[i] >= lngTestValue)
                {
                    break;
                }
            }
            if (i == 0)
            {
                return 1;
            }

            return (i = i + 1);
        }

        /// <summary>
        /// Sets up property values for all detail area items
        /// </summary>
        private static bool SetUpDetailArea(List<udtWorkSheet> udtObjectArray)
        {
            bool rtnVal = false;

            try
            {
                rtnVal = true;
                int index = -1;
                // Only detail objects have a row from parsing. Their grid row is that row before
                // the header offset is added. The column comes from the same edge rule used when
                // the columns were collected.
                for (int i = 0; i < udtObjectArray.Count; i++)
                {
                    if (udtObjectArray[i].wsRow > 0)
                    {
                        udtObjectArray[i].wsGridRow = udtObjectArray[i].wsRow;
                        if (isGridPrint || udtObjectArray[i].wsAlign == PageObject.eAlignment.Left)
                        {
                            if (FindMatch(mlngUniqueLeft, udtObjectArray[i].wsLeft, udtObjectArray[i].wsBold, out index))
                            {
                                udtObjectArray[i].wsGridColumn = index;
                            }
                        }
                        else
                        {
                            if (FindMatch(mlngUniqueLeft, udtObjectArray[i].wsLeft + udtObjectArray[i].wsWidth, udtObjectArray[i].wsBold, out index))
                            {
                                udtObjectArray[i].wsGridColumn = index;
                            }
                        }

                        // An object whose edge matches no column, for example one that added no
                        // position because it had no content, is put in column 1.
                        if (udtObjectArray[i].wsGridColumn == 0)
                        {
                            udtObjectArray[i].wsGridColumn = 1;
                        }
                    }
                }
            }
            catch (Exception ex)  //DE791264     Red X appears when BB report select detail area
            {
                // The exception is logged, and its message is kept for AddExcelSheetClosedXML to
                // return.
                Sage.Diagnostics.Log.Exception(ex);
                mstrExcelExportError = ex.Message;
                rtnVal = false;
            }
            return rtnVal;
        }

        /// <summary>
        /// Set up the object array for the header objects
        /// </summary>
        private static bool SetUpHeaderObjects(List<udtWorkSheet> udtObjectArray)
        {
            bool SetUpHeaderObjectsRet = false;
            int i = 0;
            int intDetailTop = 0;
            const string vbTab = "\t";
            System.Text.StringBuilder s = new System.Text.StringBuilder();
            s.Append(string.Empty);
            int[,] intTops = null;
            string strIndexList = string.Empty;
            int lngTest = 0;
            List<udtWorkSheet> tempArray = null;

            try
            {
                SetUpHeaderObjectsRet = true;
                // Header objects are text objects on page 1 that sit above the detail block's top.
                // Without a detail block the top is -1 and no header objects are found.
                intDetailTop = FindDetailTop(udtObjectArray);
                // One row of tops per page number. The second dimension grows by one in
                // AddToTopsArray for each distinct page and top pair.
                intTops = new int[1 + mintLastPage, 1];
                for (i = 0; i < udtObjectArray.Count; i++)
                {
                    // IsHeaderObject also gives objects on later detail pages grid row 1, which
                    // keeps them out of the footer placement.
                    if (udtObjectArray[i].wsRow == 0 && IsHeaderObject(udtObjectArray, i, intDetailTop))
                    {
                        strIndexList = strIndexList + i.ToString() + vbTab;
                        // The distinct header lines are tracked as "page|top" keys separated by
                        // tabs. A tab is put in front so the first key can be found too. Two
                        // objects at the same top make one header row. For tops 50, 80 and 50 on
                        // page 1, mlngRows becomes 2.
                        if (("\t" + s.ToString()).IndexOf("\t" + udtObjectArray[i].wsPage.ToString() + "|" + udtObjectArray[i].wsTop.ToString() + "\t") + 1 == 0)
                        {
                            s.Append(udtObjectArray[i].wsPage.ToString() + "|" + udtObjectArray[i].wsTop.ToString() + vbTab);
                            mlngRows = mlngRows + 1;
                            AddToTopsArray(ref intTops, udtObjectArray[i].wsPage, udtObjectArray[i].wsTop);
                        }
                    }
                }
                // SortTempArray returns the header objects in page, top and left order, each with
                // its grid row and column.
                SortTempArray(strIndexList, ref tempArray, udtObjectArray, intTops);
                lngTest = 0;
                i = -1;
                while (strIndexList.Length > 0)
                {
                    i = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref strIndexList, vbTab));
                    // The sorted objects are written back into the header slots in ascending index
                    // order, so their positions in the list change but only among those slots.
                    udtObjectArray[i] = tempArray[lngTest];
                    lngTest = lngTest + 1;
                }
                // After the write-back loop, i is the last header index, or -1 when there is none. Only objects after it are
                // shifted down by the header row count, which also extends mlngDetailRows.
                AddRowOffset(udtObjectArray, i, mlngRows);

            }
            catch (Exception ex)  //DE791264     Red X appears when BB report select detail area
            {
                // The exception is logged, and its message is kept for AddExcelSheetClosedXML to
                // return.
                Sage.Diagnostics.Log.Exception(ex);
                mstrExcelExportError = ex.Message;
                SetUpHeaderObjectsRet = false;
            }

            return SetUpHeaderObjectsRet;
        }

        /// <summary>
        /// Set up the object array for the footer objects
        /// </summary>
        private static bool SetUpFooterObjects(List<udtWorkSheet> udtObjectArray, bool formStartedOver)
        {
            bool rtnVal = false;
            int i = 0;
            const string vbTab = "\t";
            System.Text.StringBuilder s = new System.Text.StringBuilder();
            s.Append(string.Empty);
            int intDetailTop = 0;
            int[,] intTops = null;
            string strIndexList = string.Empty;
            int lngTest = 0;
            List<udtWorkSheet> tempArray = null;
            int lngStartRow = 0;
            int intNewPage = 0;
            int intLastTop = 0;
            int intLastBottom = 0;

            try
            {
                rtnVal = true;
                // Header/footer are all on one page
                // find the top to the footer block
                intDetailTop = FindDetailTop(udtObjectArray);
                // Footer rows begin below the last detail row. mlngRows now holds that row plus
                // one, and the start row below adds one more.
                mlngRows = mlngDetailRows + 1;
                // The tops array starts with two columns per page. It grows as distinct tops are
                // added.
                intTops = new int[1 + mintLastPage, 2];
                for (i = 0; i < udtObjectArray.Count; i++)
                {
                    // unplaced objects are footer objects. Place them
                    if (udtObjectArray[i].wsGridRow == 0)
                    {
                        strIndexList = strIndexList + i.ToString() + vbTab;
                        if (("\t" + s.ToString()).IndexOf("\t" + udtObjectArray[i].wsPage.ToString() + "|" + udtObjectArray[i].wsTop.ToString() + "\t") + 1 == 0)
                        {
                            s.Append(udtObjectArray[i].wsPage.ToString() + "|" + udtObjectArray[i].wsTop.ToString() + vbTab);
                            AddToTopsArray(ref intTops, udtObjectArray[i].wsPage, udtObjectArray[i].wsTop);
                        }
                    }
                }
                SortTempArray(strIndexList, ref tempArray, udtObjectArray, intTops);

                // Now assign this sorted array to rows
                lngStartRow = mlngRows + 1; // start one row after the last detail area row
                intNewPage = 0;
                // On the first sheet the start page is 0, so the first footer page already counts
                // as a page change and adds a two-row gap. On later sheets it starts at page 1, so
                // footers of page 1 follow the detail rows directly.
                if (formStartedOver)
                {
                    intNewPage = 1;
                }
                else
                {
                    intNewPage = 0;
                }
                lngTest = 0;
                // Each page's footer block is shifted by a running start row, and every page
                // change moves the start past the previous block's height plus two blank rows.
                // With 20 detail rows on the first sheet the start is 22. A page-1 object in
                // footer row 1 is bumped to start 24 and lands on 25, and one in row 2 on 26. A
                // page-2 object in row 1 then moves the start to 24 + (2 - 1) + 2 = 27 and lands
                // on 28.
                for (i = 0; i < tempArray.Count; i++)
                {
                    // Objects without text keep grid row 0 and are not written.
                    if (tempArray[i].wsText != null && tempArray[i].wsText.Length > 0)
                    {
                        if (tempArray[i].wsPage == intNewPage)
                        {
                            if (tempArray[i].wsGridRow < intLastTop)
                            {
                                intLastTop = tempArray[i].wsGridRow;
                            }
                            if (tempArray[i].wsGridRow > intLastBottom)
                            {
                                intLastBottom = tempArray[i].wsGridRow;
                            }
                        }
                        else
                        {
                            intNewPage = tempArray[i].wsPage;
                            lngStartRow = lngStartRow + (intLastBottom - intLastTop) + 2;  // two empty rows
                            intLastBottom = tempArray[i].wsGridRow;
                            intLastTop = tempArray[i].wsGridRow;
                        }

                        // FindTheRow gave the row within the page. The start row turns it into a
                        // sheet row.
                        tempArray[i].wsGridRow += lngStartRow;

                    }
                }
                lngTest = 0;
                while (strIndexList.Length > 0)
                {
                    i = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref strIndexList, vbTab));
                    // As with headers, the sorted footer objects go back into the footer slots in
                    // ascending index order.
                    udtObjectArray[i] = tempArray[lngTest++];
                }
            }
            catch (Exception ex)  //DE791264     Red X appears when BB report select detail area
            {
                // The exception is logged, and its message is kept for AddExcelSheetClosedXML to
                // return.
                Sage.Diagnostics.Log.Exception(ex);
                mstrExcelExportError = ex.Message;
                rtnVal = false;
            }
            return rtnVal;
        }

        /// <summary>
        /// Identify the position of the DETAIL row
        /// </summary>
        private static int FindDetailTop(List<udtWorkSheet> udtObjectArray)
        {
            int i = 0;

            // The first object retyped to "DETAIL AREA" marks the boundary. Its top came from the
            // detail object's info line.
            for (i = 0; i < udtObjectArray.Count; i++)
            {
                if (udtObjectArray[i].wsType.ToUpper() == "DETAIL AREA")
                {
                    break;
                }
            }
            if (i < udtObjectArray.Count)
            {
                return udtObjectArray[i].wsTop;
            }
            return -1;
        }

        /// <summary>
        /// Sorts the tempArray using the objects TOP and PAGE properties
        /// </summary>
        private static void SortTempArray(string strIndexList, ref List<udtWorkSheet> TempObject, List<udtWorkSheet> udtObjectArray, int[,] intTops)
        {
            int i = 0;
            int lngTest = 0;
            const string vbTab = "\t";
            int lngItem = 0;
            var strText = string.Empty;
            int lngGridColumn = 0;
            int lngLink = 0;
            int lngCompare = 0;
            int[,] intTempArray = null;

            // The index list ends every entry with a tab, so the tab count is the number of
            // objects. The work array is 1-based, leaving slot 0 at zero.
            int intNumRows = MBString.Str_Ins_Cnt(strIndexList, vbTab);
            intTempArray = new int[2, intNumRows + 1];  // Method uses a 1 based array
            string strValues = strIndexList;
            // Copy to temporary Array
            while (strValues.Length > 0)
            {
                // Row 0 of the work array holds object indexes and row 1 their pages.
                lngTest = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref strValues, vbTab));

                i = i + 1;
                intTempArray[0, i] = lngTest;
                intTempArray[1, i] = udtObjectArray[lngTest].wsPage;

            }
            // Bubble sort array by page
            i = 1;
            // This sort steps back one place after each swap and forward otherwise, which leaves
            // the objects in ascending page order. Slot 0 holds page 0, so the first comparison
            // swaps only for a negative page.
            while (i <= intNumRows)
            {
                if (intTempArray[1, i] < intTempArray[1, i - 1])
                {
                    MBNumber.Swp_Num_Lng(ref intTempArray[0, i], ref intTempArray[0, i - 1]);
                    MBNumber.Swp_Num_Lng(ref intTempArray[1, i], ref intTempArray[1, i - 1]);
                    if (i > 1)
                    {
                        i = i - 1;  // force backup only when necessary
                    }
                }
                else
                {
                    i = i + 1;
                }
            }

            // The array is in order by page,
            // Copy to temp array in order.
            TempObject = new List<udtWorkSheet>();
            for (i = 1; i < intNumRows + 1; i++)
            {
                // The objects are copied into TempObject in page order. The loop rewrites the work
                // array, but nothing after this loop reads it.
                TempObject.Add(udtObjectArray[intTempArray[0, i]]);
                intTempArray[0, i] = intTempArray[0, i];
                intTempArray[1, i] = TempObject[i - 1].wsTop;
            }

            // Now bubble sort the page sorted array by page, then within a page by top value
            i = 1;
            // The same step-back sort orders objects by top, but only swaps neighbours on the same
            // page, so the page order stays.
            while (i < intNumRows)
            {
                if (TempObject[i].wsPage == TempObject[i - 1].wsPage)
                {
                    if (TempObject[i].wsTop < TempObject[i - 1].wsTop)
                    {
                        SwapElements(TempObject, i);
                        if (i > 1)
                        {
                            i = i - 1;  // force backup only when necessary
                        }
                    }
                    else
                    {
                        i = i + 1;
                    }
                }
                else
                {
                    i = i + 1;
                }
            }

            // Now bubble sort the page sorted array by page, then within a page by
            // top value, then within the row by Left value
            i = 1;
            // Within equal page and top, objects are ordered by left, so each visual line reads
            // left to right.
            while (i < intNumRows)
            {
                if (TempObject[i].wsPage == TempObject[i - 1].wsPage)
                {
                    if (TempObject[i].wsTop == TempObject[i - 1].wsTop)
                    {
                        if (TempObject[i].wsLeft < TempObject[i - 1].wsLeft)
                        {
                            SwapElements(TempObject, i);
                            if (i > 1)
                            {
                                i = i - 1;  // force backup only when necessary
                            }
                        }
                        else
                        {
                            i = i + 1;
                        }
                    }
                    else
                    {
                        i = i + 1;
                    }
                }
                else
                {
                    i = i + 1;
                }
            }

            // Remove duplicates
            for (i = 0; i < intNumRows; i++)
            {
                // A later object with the same trimmed text is cleared unless it is numeric or has
                // a format. Repeated labels, such as a title printed on every page, are written
                // once, while repeated amounts stay.
                strText = TempObject[i].wsText.Trim();
                for (lngGridColumn = i + 1; lngGridColumn < intNumRows; lngGridColumn++)
                {
                    if (TempObject[lngGridColumn].wsText != null && TempObject[lngGridColumn].wsText.Trim() == strText)
                    {
                        // must make sure this doesn't wipe out a field name
                        if (strText.ToLower() != "page")
                        {
                            if (!MBString.IsNumeric(TempObject[lngGridColumn].wsText) && TempObject[lngGridColumn].wsFormat.Length == 0)
                            {
                                TempObject[lngGridColumn].wsText = "";
                            }
                        }
                        else
                        {
                            TempObject[i].wsText = "";
                            TempObject[i + 1].wsText = "";
                        }
                    }
                }
            }

            // Place all the rows in their proper position
            for (i = 0; i < intNumRows; i++)
            {
                // Each object with text gets a grid row equal to the rank of its top among the
                // distinct tops of its page.
                if (!string.IsNullOrEmpty(TempObject[i].wsText))
                {
                    TempObject[i].wsGridRow = FindTheRow(intTops, TempObject[i].wsPage, TempObject[i].wsTop);
                }
            }

            // Determine which objects have text associated with them and then find all the
            // left values associated with these objects for the unique column list
            for (i = 0; i < intNumRows; i++)
            {
                // Objects with content get the first grid column at or right of their left edge.
                if (!string.IsNullOrEmpty(TempObject[i].wsText) || TempObject[i].wsObjFormula.Length > 0 || mudtReportObjects[lngTest].wsIsRightAlignedNumeric)
                {
                    TempObject[i].wsGridColumn = GetClosestColumn(mlngUniqueLeft, TempObject[i].wsLeft);
                }
            }

            // Now, see if items overlap each other in the same column
            for (lngItem = 0; lngItem < intNumRows; lngItem++)
            {
                // Objects are in row order, so neighbours in the same grid row are consecutive,
                // and the inner scan stops at the first different row. When two share a column,
                // the one further right moves one column to the right.
                if (TempObject[lngItem].wsText != null)
                {
                    if (TempObject[lngItem].wsText.Length > 0 || TempObject[lngItem].wsObjFormula.Length > 0 || mudtReportObjects[lngTest].wsIsRightAlignedNumeric)
                    {
                        lngGridColumn = TempObject[lngItem].wsGridColumn;
                        for (lngCompare = lngItem + 1; lngCompare < intNumRows; lngCompare++)
                        {
                            if (TempObject[lngItem].wsGridRow != TempObject[lngCompare].wsGridRow)
                            {
                                break;
                            }
                            if (TempObject[lngCompare].wsGridColumn == lngGridColumn)
                            {
                                if (TempObject[lngItem].wsLeft < TempObject[lngCompare].wsLeft)
                                {
                                    TempObject[lngCompare].wsGridColumn = lngGridColumn + 1;
                                }
                                else
                                {
                                    TempObject[lngItem].wsGridColumn = lngGridColumn + 1;
                                }
                            }
                        }
                    }
                }
            }

            // Set affected items to same column
            for (lngItem = 0; lngItem < (intNumRows); lngItem++)
            {
                // All pieces of a linked continuation group are moved to the rightmost column any
                // of them received. Their links are then cleared, so each group is handled once.
                if (TempObject[lngItem].wsLink > 0)
                {
                    lngLink = TempObject[lngItem].wsLink;
                    lngGridColumn = TempObject[lngItem].wsGridColumn;
                    for (lngTest = lngItem + 1; lngTest < intNumRows; lngTest++)
                    {
                        if (TempObject[lngTest].wsLink == lngLink)
                        {
                            if (TempObject[lngTest].wsGridColumn > lngGridColumn)
                            {
                                lngGridColumn = TempObject[lngTest].wsGridColumn;
                            }
                        }
                    }
                    for (lngTest = lngItem; lngTest < intNumRows; lngTest++)
                    {
                        if (TempObject[lngTest].wsLink == lngLink)
                        {
                            TempObject[lngTest].wsGridColumn = lngGridColumn;
                            TempObject[lngTest].wsLink = 0;
                        }
                    }
                }
            }

        }

        private static int FindTheRow(int[,] intTops, int intThisPage, int intTopValue)
        {
            // Counts the non-zero tops in the page's row up to and including the matching one,
            // which gives a 1-based row. For tops 50, 80 and 120 a top of 80 gives 2. Zero slots
            // from growing the array are skipped. A top that is not found gives the count of all
            // non-zero tops.
            int returnRow = 0;
            int i = 0;

            for (i = 0; i <= intTops.GetUpperBound(1); i++)
            {
                if (intTops[intThisPage, i] > 0)
                {
                    returnRow += 1;
                    if (intTops[intThisPage, i] == intTopValue)
                    {
                        break;
                    }
                }
            }

            return returnRow;
        }

        private static void SwapElements(List<udtWorkSheet> udtObjectArray, int Index)
        {
            // Exchanges the entries at Index and Index - 1. Index must be at least 1.
            udtWorkSheet[] vTemp = new udtWorkSheet[2];
            vTemp[0] = udtObjectArray[Index];
            udtObjectArray[Index] = udtObjectArray[Index - 1];
            udtObjectArray[Index - 1] = vTemp[0];
        }

        private static void AddToTopsArray(ref int[,] intTops, int intThisPage, int intTopValue)
        {
            int i = 0;
            int lngTemp = 0;
            // The second dimension grows by one for every page, and the page dimension is
            // recomputed from mintLastPage.
            int[] dimpArray = { 1 + mintLastPage, intTops.GetUpperBound(1) + 2 };

            intTops = (int[,])MBArray.ArrayResize(intTops, dimpArray);

            // The new top goes in front of the first larger entry in this page's row, and later
            // entries shift right. With the earlier entries carried through the resize, a row 0,
            // 50 receiving 30 becomes 0, 30, 50. A top larger than all of them goes in the last
            // slot.
            for (i = 0; i <= intTops.GetUpperBound(1) - 1; i++)
            {
                if (intTopValue < intTops[intThisPage, i])
                {
                    lngTemp = i;
                    break;
                }
            }
            if (i < intTops.GetUpperBound(1))
            {
                for (i = intTops.GetUpperBound(1); i >= lngTemp + 1; i--)
                {
                    intTops[intThisPage, i] = intTops[intThisPage, i - 1];
                }
                intTops[intThisPage, lngTemp] = intTopValue;
            }
            else
            {
                intTops[intThisPage, intTops.GetUpperBound(1)] = intTopValue;
            }

        }

        /// <summary>
        /// Offset the row by the header length (since header is printed first)
        /// </summary>
        private static void AddRowOffset(List<udtWorkSheet> udtObjectArray, int lngStart, int mlngRows)
        {
            int i = 0;

            // Only grid rows already set, meaning detail rows, are shifted. mlngDetailRows follows
            // the largest shifted row, which the footer pass starts from.
            for (i = lngStart + 1; i < udtObjectArray.Count; i++)
            {
                if (udtObjectArray[i].wsGridRow > 0)
                {
                    udtObjectArray[i].wsGridRow = udtObjectArray[i].wsGridRow + mlngRows;
                    if (udtObjectArray[i].wsGridRow > mlngDetailRows)
                    {
                        mlngDetailRows = udtObjectArray[i].wsGridRow;
                    }
                }
            }
        }

        private static bool IsHeaderObject(List<udtWorkSheet> udtObjectArray, int lngIndex, int intDetailTop)
        {
            bool blnRetVal = false;

            // Only page 1 objects can be headers, and only text objects with text above the detail
            // top. The type check is case-insensitive.
            if (udtObjectArray[lngIndex].wsPage < 2)
            {
                if (udtObjectArray[lngIndex].wsTop < intDetailTop && udtObjectArray[lngIndex].wsRow == 0)
                {
                    if (udtObjectArray[lngIndex].wsType.ToUpper() == "TEXT" && udtObjectArray[lngIndex].wsText.Length > 0)
                    {
                        blnRetVal = true;
                    }
                }
            }
            else if (("," + mstrDetailAreaList).IndexOf("," + udtObjectArray[lngIndex].wsPage.ToString() + ",") >= 0)
            {
                // An object from a later page that held a detail block gets grid row 1, so
                // SetUpFooterObjects does not treat it as a footer. Its column is still 0, so
                // CreateExcelFileClosedXML does not write it.
                udtObjectArray[lngIndex].wsGridRow = 1;
            }

            return blnRetVal;
        }

        /// <summary>
        /// Autofit single column
        /// </summary>
        private static void AutoFitColumnClosedXML(IXLWorksheet sheet, int col)
        {
            // The column is sized to its current contents, so this must run after the values are
            // written.
            sheet.Column(col).AdjustToContents();
        }

        /// <summary>
        /// Determines if this total line is comparing different calculated values to be totaled
        /// </summary>
        private static bool TotalingNonMatchingFields(int lngIndex, int beginRow, List<udtWorkSheet> udtObjectArray, string newFormula)
        {
            bool hasNonMatchingField = false;
            bool replacementFieldDetected = false;
            // Only range formulas are checked. Formulas without a colon are never treated as
            // mixing fields.
            if (newFormula.IndexOf(":") > -1)
            {
                string sourceReplacementField = udtObjectArray[lngIndex].wsReplacementField;
                for (int tempIndex = 0; tempIndex < udtObjectArray.Count; tempIndex++)
                {
                    var lngRow = udtObjectArray[tempIndex].wsGridRow;
                    var lngColumn = udtObjectArray[tempIndex].wsGridColumn;
                    var compReplacementField = udtObjectArray[tempIndex].wsReplacementField;
                    // Looks at right-aligned objects in the same column from the range's start row
                    // down to the row above this one. Any non-empty replacement field that differs
                    // from this object's field means the total mixes fields.
                    if (lngColumn == udtObjectArray[lngIndex].wsGridColumn && lngRow >= beginRow && lngRow < udtObjectArray[lngIndex].wsGridRow && udtObjectArray[tempIndex].wsAlign == PageObject.eAlignment.Right)
                    {
                        if (!string.IsNullOrEmpty(compReplacementField))
                        {
                            replacementFieldDetected = true;
                            if (compReplacementField != sourceReplacementField)
                            {
                                hasNonMatchingField = true;
                                break;
                            }
                        }
                    }
                }

                // If nothing was going to be totaled anyway...
                if (!replacementFieldDetected)
                {
                    // When no object in the range has a replacement field, the result is true as
                    // well. The range formula is then kept only when at least one field was found
                    // and all found fields equal this one.
                    hasNonMatchingField = true;
                }
            }
            return hasNonMatchingField;
        }

        private static bool BeginsWithColumnLetter(string columnA1)
        {
            // Compares the start of the address with the column letter stored by the caller. "C12"
            // matches "C".
            var index = _ColumnLetterMatch.Length;
            if (columnA1.Substring(0,index) == _ColumnLetterMatch)
            {
                return true;
            }
            return false;
        }

        private static string BuildCellFormula(List<string> subTotalCells, string columLetter)
        {
            var retVal = string.Empty;
            // The letter must be stored before FindAll, because the predicate reads it from the
            // static field.
            _ColumnLetterMatch = columLetter;
            var items = subTotalCells.FindAll(BeginsWithColumnLetter);
            
            // Build the formula based on the number of cells to total
            if (items.Count > 0)
            {
                // One matching cell gives a plain reference such as "+C7". Several give
                // "=SUM(+C7+C12+C20)". No match gives an empty string, and the caller then sets no
                // formula.
                if (items.Count == 1)
                {
                    retVal = "+" + items[0];
                }
                else
                {
                    retVal = "=SUM(";
                    foreach (var s in items)
                    {
                        retVal += "+" + s;
                    }
                    retVal += ")";
                }
            }

            return retVal;
        }

        /// <summary>
        /// Because of Word Variable Replacement fields, some formulas cannot be distilled down to a
        /// representative Excel formula.  In those cases, just let the original display be.
        /// </summary>
        private static string BuildFormulaFromGUID(List<udtWorkSheet> udtObjectArray, int lngIndex)
        {
            string strFormula = udtObjectArray[lngIndex].wsObjFormula;
            // ".." in the stored formula becomes a range colon, and the comma token becomes a real
            // comma.
            strFormula = strFormula.Replace("..", ":");
            string retVal = strFormula;
            retVal = retVal.Replace(GlobalValues.CHR172, ","); // Replace COMMA token
            // GUID references sit between two marker characters. Without a closing marker the
            // formula cannot be turned into cell references, and an empty string is returned.
            int fieldStart = retVal.IndexOf(GlobalValues.CHR167);
            int fieldStop = retVal.IndexOf(GlobalValues.CHR167, fieldStart + 1);
            if (fieldStop == -1)
            {
                return string.Empty;
            }
            while (fieldStart > -1 && fieldStop > -1)
            {
                // A marker followed by at least 32 characters is read as a GUID. Every occurrence
                // of that marker-wrapped GUID is replaced with the address of the object carrying
                // it, so a formula naming two objects becomes something like "C5+C9".
                if (retVal.Length > 32 + fieldStart)
                {
                    string GUID = retVal.Substring(fieldStart + 1, 32);
                    var objGUID = FindGUIDObj(udtObjectArray, GUID);
                    // FindGUIDObj returns 0 when no object has the GUID, and an unresolved
                    // reference gives up the whole formula.
                    if (objGUID > 0)
                    {
                        int lngObjRow = udtObjectArray[objGUID].wsGridRow;
                        int lngObjColumn = udtObjectArray[objGUID].wsGridColumn;
                        string cellLetter = GetStandardExcelColumnName(lngObjColumn);
                        string fieldReplace = GlobalValues.CHR167 + GUID + GlobalValues.CHR167;
                        retVal = retVal.Replace(fieldReplace, cellLetter + lngObjRow.ToString());
                    }
                    else
                    {
                        return string.Empty;
                    }
                    // VB Conversion - restructured this code
                    fieldStart = retVal.IndexOf(GlobalValues.CHR167);
                    // No marker left means every reference was resolved, and the finished formula
                    // is returned.
                    if (fieldStart == -1)
                    {
                        return retVal;
                    }
                }
                else
                {
                    // Where fewer than 32 characters follow the marker, empty CHR167 pairs are
                    // removed. If no marker is left afterwards, or nothing was removed, the formula
                    // is given up.
                    string beforeReplace = retVal;
                    retVal = retVal.Replace(GlobalValues.CHR167 + GlobalValues.CHR167, "");
                    if (retVal.IndexOf(GlobalValues.CHR167) == -1 || retVal == beforeReplace)
                    {
                        return string.Empty;
                    }
                    fieldStart = retVal.IndexOf(GlobalValues.CHR167);
                }
                // The search for the closing marker always starts just after the current opening
                // marker.
                fieldStop = retVal.IndexOf(GlobalValues.CHR167, (fieldStart + 1));
            }

            return retVal;
        }

        public static string GetStandardExcelColumnName(int columnNumberOneBased)
        {
            // Converts a 1-based column number to letters in base 26 without a zero digit. 28
            // gives remainder (28 - 1) % 26 = 1, so "B", then (28 - 1) / 26 = 1 gives "A", making
            // "AB". 26 gives "Z", 27 gives "AA", and 0 or less gives an empty string.
            int dividend = columnNumberOneBased;
            string columnName = String.Empty;
            while (dividend > 0)
            {
                int modulo = (dividend - 1) % 26;
                columnName = Convert.ToChar(65 + modulo).ToString() + columnName;
                dividend = ((dividend - modulo) / 26);
            }
            return columnName;
        }

        private static void PlaceNumericDataInCell(string cellUDTText, IXLRange wsRange)
        {
            // Dollar signs are removed, and a value wrapped in parentheses becomes negative.
            // "$(1,234.50)" becomes "-1,234.50" before Str_Num_Val turns it into the number stored
            // in the cell.
            var convertTest = cellUDTText.Replace("$", "").Trim();
            // Convert MBA negative value mark accounting format
            if (convertTest.TrimStart().StartsWith("(") && convertTest.TrimEnd().EndsWith(")"))
            {
                convertTest = convertTest.Replace("(", "");
                convertTest = convertTest.Replace(")", "");
                convertTest = "-" + convertTest;
            }
            wsRange.Cell(1, 1).Value = MBString.Str_Num_Val(convertTest);
        }
        private static int FindGUIDObj(List<udtWorkSheet> udtObjectArray, string searchGUID)
        {
            // Returns the index of the first object with this GUID, or 0 when there is none.
            var retIndex = 0;
            for (int i = 0; i < udtObjectArray.Count; i++)
            {
                if (udtObjectArray[i].wsObjGUID == searchGUID)
                {
                    retIndex = i;
                    break;
                }
            }
            return retIndex;
        }
        private static void RemoveColumnFromList(ref List<string> subTotalCells, string columLetter)
        {
            // Removes every address in the list that begins with this column letter, so the next
            // total in the column starts from an empty set.
            _ColumnLetterMatch = columLetter;
            subTotalCells.RemoveAll(BeginsWithColumnLetter);
        }
        private static void FormatNumberClosedXML(IXLRange wsRange, int decimals, string objText)
        {
            // The dollar sign only matters with parenthesis formatting, where it adds a currency
            // symbol to both the positive and the negative section.
            bool containsDollar = objText.Contains("$");
            // Add parenth formatting if parenth source was present
            // MBASVB-174 Unexpected cents in output
            switch (decimals)
            {
                // Zero, one, two, four, five and six decimals have their own formats, and any
                // other count, 3 included, falls to the two-decimal default. Under parenthesis
                // formatting "_)" pads positive values to line up with the closing parenthesis of
                // negatives. For two decimals with a dollar sign the format is
                // "$#,##0.00_);$(#,##0.00)".
                case 0:
                    if (_IsParenthesisFormatting)
                    {
                        if (containsDollar)
                        {
                            wsRange.Style.NumberFormat.Format = "$#,##0_);$(#,##0)";
                        }
                        else
                        {
                            wsRange.Style.NumberFormat.Format = "#,##0_);(#,##0)";
                        }
                    }
                    else
                    {
                        wsRange.Style.NumberFormat.Format = "###,###,##0";
                    }
                    break;
                case 1:
                    if (_IsParenthesisFormatting)
                    {
                        if (containsDollar)
                        {
                            wsRange.Style.NumberFormat.Format = "$#,##0.0_);$(#,##0.0)";
                        }
                        else
                        {
                            wsRange.Style.NumberFormat.Format = "#,##0.0_);(#,##0.0)";
                        }
                    }
                    else
                    {
                        wsRange.Style.NumberFormat.Format = "###,###,##0.0";
                    }
                    break;
                case 2:
                    if (_IsParenthesisFormatting)
                    {
                        if (containsDollar)
                        {
                            wsRange.Style.NumberFormat.Format = "$#,##0.00_);$(#,##0.00)";
                        }
                        else
                        {
                            wsRange.Style.NumberFormat.Format = "#,##0.00_);(#,##0.00)";
                        }
                    }
                    else
                    {
                        wsRange.Style.NumberFormat.Format = "###,###,##0.00";
                    }
                    break;
                case 4:
                    if (_IsParenthesisFormatting)
                    {
                        if (containsDollar)
                        {
                            wsRange.Style.NumberFormat.Format = "$#,##0.0000_);$(#,##0.0000)";
                        }
                        else
                        {
                            wsRange.Style.NumberFormat.Format = "#,##0.0000_);(#,##0.0000)";
                        }
                    }
                    else
                    {
                        wsRange.Style.NumberFormat.Format = "###,###,##0.0000";
                    }
                    break;
                case 5:
                    if (_IsParenthesisFormatting)
                    {
                        if (containsDollar)
                        {
                            wsRange.Style.NumberFormat.Format = "$#,##0.00000_);$(#,##0.00000)";
                        }
                        else
                        {
                            wsRange.Style.NumberFormat.Format = "#,##0.00000_);(#,##0.00000)";
                        }
                    }
                    else
                    {
                        wsRange.Style.NumberFormat.Format = "###,###,##0.00000";
                    }
                    break;
                case 6:
                    if (_IsParenthesisFormatting)
                    {
                        if (containsDollar)
                        {
                            wsRange.Style.NumberFormat.Format = "$#,##0.000000_);$(#,##0.000000)";
                        }
                        else
                        {
                            wsRange.Style.NumberFormat.Format = "#,##0.000000_);(#,##0.000000)";
                        }
                    }
                    else
                    {
                        wsRange.Style.NumberFormat.Format = "###,###,##0.000000";
                    }
                    break;
                default:
                    if (_IsParenthesisFormatting)
                    {
                        if (containsDollar)
                        {
                            wsRange.Style.NumberFormat.Format = "$#,##0.00_);$(#,##0.00)";
                        }
                        else
                        {
                            wsRange.Style.NumberFormat.Format = "#,##0.00_);(#,##0.00)";
                        }
                    }
                    else
                    {
                        wsRange.Style.NumberFormat.Format = "###,###,##0.00";
                    }
                    break;
            }
        }
        private static int ToObjectType(string type)
        {
            // Accepts either a type name or its digit, ignoring case and surrounding spaces, so
            // "Text", " 1 " and "text" all give 1. Anything else gives 0. The caller stores the
            // result as a string, which later code parses as a number.
            switch (type.Trim().ToLower())
            {
                case "text":
                case "1":
                    return 1;
                case "box":
                case "2":
                    return 2;
                case "line":
                case "3":
                    return 3;
                case "picture":
                case "4":
                    return 4;
                case "detail":
                case "5":
                    return 5;
                default:
                    return 0;
            }
        }

        private static string FixFormulaErros(string formulaFromGUID)
        {
            string ret = string.Empty;
            ret = formulaFromGUID;
            // One trailing plus and then one trailing minus are removed. "=+C5+C6-" becomes
            // "=+C5+C6".
            if (ret.EndsWith("+"))
            {
                ret = ret.Substring(0, ret.Length - 1);
            }
            if (ret.EndsWith("-"))
            {
                ret = ret.Substring(0, ret.Length - 1);
            }
            // Each Replace is a single pass, so runs of three signs are only partly collapsed.
            // "++" and "--" become one sign, and mixed pairs become a minus.
            ret = ret.Replace("++", "+");
            ret = ret.Replace("--", "-");
            ret = ret.Replace("+-", "-");
            ret = ret.Replace("-+", "-");
            return ret;
        }
        private static void InitStringReportObjects(ref List<udtWorkSheet> mudtReportObjects)
        {
            // Every string field starts empty rather than null, so the Length, Trim and IndexOf
            // calls in the parsing and layout steps work on objects that never received those
            // fields. Fields not set here keep their defaults.
            udtWorkSheet newObj = new udtWorkSheet();
            newObj.wsFont = string.Empty;
            newObj.wsFormat = string.Empty;
            newObj.wsText = string.Empty;
            newObj.wsType = string.Empty;
            newObj.wsReplacementField = string.Empty;
            newObj.wsObjGUID = string.Empty;
            newObj.wsObjFormula = string.Empty;
            mudtReportObjects.Add(newObj);
        }
    }
}
