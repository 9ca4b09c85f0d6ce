/*
 * Converts paginated report output into an Excel workbook through COM interop, and also provides a
 * small reader for existing workbook files. ExportToExcel walks the report pages and parses each
 * page's text lines into a growing list of udtWorkSheet objects with ExcelLoadObjectArray.
 * Whenever a page numbered 1 appears after the first page, the collected objects are flushed to a
 * new sheet by AddExcelSheet. That method maps positions to grid rows and columns
 * (SetUpDetailArea, SetUpHeaderObjects, SetUpFooterObjects), then writes cells, number formats and
 * SUM formulas (CreateExcelFile). Almost all state lives in static fields: the object list, the
 * sorted anchor list, the last page number, the detail-area page list and the error text. These
 * are reset at the start of each export and each new sheet. The reader side needs OpenExcelFile,
 * then SetWorkSheet, before ReadCell, and CloseExcelFile to release its COM objects.
 */
using System;
using System.Linq;
using Sage.Diagnostics;
using ZalriRix.ReportManager;
using ZalriRix.PrintingUtilities;
using ZalriRix.StringUtilities;
using ZalriRix.Messaging;
using ZalriRix.NumberUtilities;
using System.Runtime.InteropServices;

namespace ZalriRix.MasterBuilder.Reporting
{
    /// <summary>
    /// Every member works on static fields, so all instances share one reader workbook, one
    /// export's object list and the grid-print setting.
    /// </summary>
    public class ExcelOutput
    {
        /// <summary>
        /// Worksheet count of the workbook opened by OpenExcelFile, read through GetSheets.
        /// </summary>
        private static int mlngSheets = 0;
        /// <summary>
        /// After SetWorkSheet this holds the used-range row count. During an export it is reused as
        /// a running row counter: ExportToExcel zeroes it per sheet, SetUpHeaderObjects counts
        /// distinct header lines into it, and SetUpFooterObjects sets it to one past the last
        /// detail row.
        /// </summary>
        private static int mlngRows = 0;
        private static int mlngColumns = 0;
        /// <summary>
        /// Absolute sheet row and column where the used range starts, as set by SetWorkSheet. The
        /// used range need not begin at A1, so cell loops must start from these values rather than
        /// from 1.
        /// </summary>
        private static int mlngFirstRow = 0;
        private static int mlngFirstColumn = 0;

        /// <summary>
        /// COM objects for reading an existing file through OpenExcelFile, SetWorkSheet and
        /// ReadCell. The export builds its own application and workbook in locals, but still
        /// releases these two on its failure path.
        /// </summary>
        private static Microsoft.Office.Interop.Excel.ApplicationClass excel = null;
        private static Microsoft.Office.Interop.Excel.Workbook mobjWorkbook = null;
        private static Microsoft.Office.Interop.Excel.Worksheet mobjWorksheet = null;

        /// <summary>
        /// Distinct horizontal anchor positions found in detail objects: the left edge for
        /// left-aligned objects or grid printing, otherwise the right edge (left plus width).
        /// Positions within 4 units (8 for bold) are merged by FindMatch. Once AddExcelSheet sorts
        /// the list, an anchor's one-based position is the grid column its objects go to.
        /// </summary>
        private static System.Collections.Generic.List<int> mlngUniqueLeft = null;
        /// <summary>
        /// Objects parsed from the pages of the sheet being built. InitStringReportObjects appends
        /// a blank work slot with every index increment, so while loading the list always holds one
        /// more entry than the current index.
        /// </summary>
        private static System.Collections.Generic.List<udtWorkSheet> mudtReportObjects = null;
        /// <summary>
        /// Highest page number seen during the export. It sizes the page dimension of the tops
        /// arrays and is not reset between sheets.
        /// </summary>
        private static int mintLastPage = 0;
        /// <summary>
        /// Text of the last failure. Each setup step stores ex.Message here and returns false, and
        /// AddExcelSheet and ExportToExcel pass it up as their result.
        /// </summary>
        private static string mstrExcelExportError = string.Empty;
        /// <summary>
        /// Largest grid row reached by placed objects after AddRowOffset shifts them below the
        /// headers; SetUpFooterObjects starts the footers below it.
        /// </summary>
        private static int mlngDetailRows = 0;
        /// <summary>
        /// Page numbers that contained a detail area, each followed by a comma, e.g. "1,1,3,".
        /// IsHeaderObject wraps it as ",1,1,3," and searches for ",3,", so page 3 cannot match page
        /// 13.
        /// </summary>
        private static string mstrDetailAreaList = string.Empty;
        /// <summary>
        /// Set at the start of an export so the first page, even though its page number is 1, loads
        /// into the current sheet instead of flushing an empty one.
        /// </summary>
        private static bool mblnIgnoreFirstPass = false;
        /// <summary>
        /// Column prefix used by the BeginsWithColumnLetter predicate. BuildCellFormula and
        /// RemoveColumnFromList set it just before calling FindAll or RemoveAll, because a
        /// method-group predicate takes no extra argument.
        /// </summary>
        private static string _ColumnLetterMatch = string.Empty;
        /// <summary>
        /// These two flags are set while loading when a detail row has the Detail line type, or one
        /// of Subtotal_NOSPACE, SubTotalSubTotal and TotalSubTotal. Either flag makes
        /// CreateExcelFile skip the DetailSubTotal, SubTotal and Total list bookkeeping and restart
        /// the range at those rows. The Detail flag also enables row-range sums for the
        /// subtotal-level types.
        /// </summary>
        private static bool _HasDetailLineType = false;
        private static bool _HasSubTotalLineType = false;
        /// <summary>
        /// Report settings read once per export. FormatNumber uses parenthesis formatting for
        /// negatives, and dollar rounding gives whole numbers and formula cells zero decimals.
        /// </summary>
        private static bool _IsDollarRounding = false;
        private static bool _IsParenthesisFormatting = false;
        /// <summary>
        /// True for a locked report. CreateExcelFile then records each row's first line type for
        /// the TotalSubTotal range rule, and SetCalculatedCell skips the TotalingNonMatchingFields
        /// check.
        /// </summary>
        private static bool _IsCodedReport = false;

        /// <summary>
        /// Win32 call used after a successful export to bring the now visible Excel window to the
        /// front.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("user32.dll", EntryPoint = "SetForegroundWindow")]
        public static extern bool SetForegroundWindow(System.IntPtr hWnd);

        //----------------------- Properties ---\\
        #region Properties
        public int GetSheets
        {
            // Each getter returns a static field, so values come from the last SetWorkSheet or
            // OpenExcelFile call made through any instance; the export path also overwrites the
            // row count.
            get { return mlngSheets; }
        }
        public int GetRows
        {
            get { return mlngRows; }
        }
        public int GetColumns
        {
            get { return mlngColumns; }
        }
        public int GetFirstRow
        {
            get { return mlngFirstRow; }
        }
        public int GetFirstColumn
        {
            get { return mlngFirstColumn; }
        }

        /// <summary>
        /// When true, every object is anchored by its left edge whatever its alignment. It is
        /// static, so setting it on one instance affects all of them.
        /// </summary>
        private static bool isGridPrint = false;
        internal void SetIsGridPrint(bool isGrid)
        { isGridPrint = isGrid; }


        #endregion
        //----------------------- Methods ---\\
        #region Methods

        #region "Methods:Miscellaneous"

        //----------------------------------------------------------------------
        // Routine to Export To Excel
        //----------------------------------------------------------------------
        public string ExportToExcel(ref string formulaFailureMessage)
        {
            // Each page is a sequence of text lines. Pages are walked in order, and a page
            // numbered 1 after the first one starts a new sheet.
            System.Collections.Generic.List<ReportRows> reportPages = ReportUtilities._reportPages.AllPages;
            string strResult = string.Empty;
            string strWorkSheet = string.Empty;
            Microsoft.Office.Interop.Excel.ApplicationClass objXL = null;
            Microsoft.Office.Interop.Excel.Workbook wBook = null;
            int lngRowNumber = 0;
            bool blnHaveColumnHeaders = false;
            bool blnDetailFound = false;
            bool blnThisSheetDone = false;
            int intLinkNumber = 0;
            bool blnIncrementLink = false;
            bool FormStartedOver = false;
            int lngPageCount = 0;
            string strPageCount = string.Empty;
            bool blnFailed = false;

            strResult = "";
            int lngIndex = 0;
            mblnIgnoreFirstPass = true;
            _HasDetailLineType = false;
            _HasSubTotalLineType = false;
            // Read once so every sheet of this export formats numbers the same way.
            _IsDollarRounding = ReportUtilities.GetDollarRounding();
            _IsParenthesisFormatting = ReportUtilities.GetParenthesisFormatting();

            // Resets per-export state. The object list starts with one blank slot so index 0 is
            // valid before the first line is parsed.
            mlngRows = 0;
            mlngDetailRows = 0;
            mintLastPage = 0;
            intLinkNumber = 1;
            mstrDetailAreaList = "";
            mudtReportObjects = new System.Collections.Generic.List<udtWorkSheet>();
            InitStringReportObjects(ref mudtReportObjects);

            mlngUniqueLeft = new System.Collections.Generic.List<int>();
            // Locked-report status is looked up from the report file name held in
            // GlobalConstants.RptFnm.
            _IsCodedReport = ReportUtilities.Rpt_IsReportLocked(GlobalConstants.RptFnm);

            foreach (ReportRows reportPage in reportPages)
            {
                // The second line of every page holds its page number. The enumerator is reset and
                // advanced twice to read it, and ExcelLoadObjectArray later walks the page again
                // from its own fresh enumerator.
                System.Collections.IEnumerator pageEnum = reportPage.GetEnumerator();
                pageEnum.Reset();
                pageEnum.MoveNext();
                pageEnum.MoveNext();
                strPageCount = pageEnum.Current.ToString();
                // Example: pages numbered 1, 2, 3, 1, 2 give two sheets. Pages 1 to 3 load into
                // the first sheet, and reaching the second page 1 flushes them before that page is
                // loaded.
                lngPageCount = (int)MBString.Str_Num_Val(strPageCount);
                if (lngPageCount > mintLastPage)
                {
                    mintLastPage = lngPageCount;
                }
                // On every page but the first, page number 1 ends the current sheet. Its objects
                // are written by AddExcelSheet, and all per-sheet counters, lists and flags are
                // reset before this page loads.
                if (mblnIgnoreFirstPass == false)
                {
                    if (lngPageCount == 1)
                    {
                        // AddExcelSheet returns an empty string on success and the error text
                        // otherwise. objXL, wBook and strWorkSheet are passed by ref so later
                        // sheets reuse the same application and workbook and continue the sheet
                        // numbering.
                        strResult = AddExcelSheet(ref mlngUniqueLeft, ref mudtReportObjects, ref strWorkSheet, ref objXL, ref wBook, FormStartedOver, ref formulaFailureMessage);
                        if (strResult.Length > 0)
                        {
                            blnFailed = true;
                            break;
                        }
                        // Later sheets pass FormStartedOver = true, which makes SetUpFooterObjects
                        // treat page 1 as already current when it starts stacking footer pages.
                        FormStartedOver = true;
                        // Everything collected for the flushed sheet is discarded. mintLastPage is
                        // kept, so the tops arrays stay sized for the highest page seen so far.
                        mlngRows = 0;
                        mlngDetailRows = 0;
                        intLinkNumber = 1;
                        lngRowNumber = 0;
                        lngIndex = 0;
                        blnDetailFound = false;
                        mstrDetailAreaList = "";
                        blnHaveColumnHeaders = false;
                        mudtReportObjects = new System.Collections.Generic.List<udtWorkSheet>();
                        InitStringReportObjects(ref mudtReportObjects);
                        mlngUniqueLeft = new System.Collections.Generic.List<int>();
                    }
                }
                else
                {
                    mblnIgnoreFirstPass = false;
                }

                // Appends this page's objects to the shared list. The counters passed by ref (row
                // number, link number, index, column-header and detail flags) carry over between
                // pages of the same sheet, so detail rows keep numbering across pages.
                if (ExcelLoadObjectArray(reportPage, ref mudtReportObjects, ref blnHaveColumnHeaders, ref blnDetailFound, ref blnThisSheetDone,
                    ref intLinkNumber, ref blnIncrementLink, ref lngRowNumber, lngPageCount, ref lngIndex, ref mlngUniqueLeft) == false)
                {
                    strResult = mstrExcelExportError;
                    blnFailed = true;
                    break;
                }

            }

            // Pages loaded after the last flush still sit in the list and are written to the final
            // sheet here.
            if (blnFailed == false)
            {
                strResult = AddExcelSheet(ref mlngUniqueLeft, ref mudtReportObjects, ref strWorkSheet, ref objXL, ref wBook, FormStartedOver, ref formulaFailureMessage);
                if (strResult.Length <= 0)
                {
                    // On success, Sheet1 is selected so the workbook opens on its first sheet, and
                    // Excel is made visible and brought forward. Excel stays running for the user;
                    // only this process's reference to it is released.
                    Microsoft.Office.Interop.Excel.Worksheet objXLActiveSheet = (Microsoft.Office.Interop.Excel.Worksheet)objXL.Sheets["Sheet1"];
                    objXLActiveSheet.Select(System.Type.Missing);
                    objXL.Visible = true;
                    SetForegroundWindow((System.IntPtr)objXL.Hwnd);
                    Marshal.ReleaseComObject(objXL);
                    mobjWorksheet = null;
                    mobjWorkbook = null;
                    objXL = null;
                    // Collecting, waiting for pending finalizers and collecting again lets
                    // finalizers of the released interop wrappers run before the method returns.
                    System.GC.GetTotalMemory(false);
                    System.GC.Collect();
                    System.GC.WaitForPendingFinalizers();
                    System.GC.Collect();
                    System.GC.GetTotalMemory(true);

                    return strResult;
                }
            }

            // Failure path: every workbook is closed without saving (the first Close argument is
            // false), Excel is quit, and all references are released so the hidden instance is
            // shut down.
            if (objXL != null)
            {
                if (mobjWorksheet != null)
                {
                    Marshal.ReleaseComObject(mobjWorksheet);
                }
                if (mobjWorkbook != null)
                {
                    mobjWorkbook.Close(false, mobjWorkbook.FullName, null);
                    Marshal.ReleaseComObject(mobjWorkbook);
                }
                if (wBook != null)
                {
                    wBook.Close(false, wBook.FullName, null);
                    Marshal.ReleaseComObject(wBook);
                }
                objXL.Quit();
                Marshal.ReleaseComObject(objXL);
                mobjWorksheet = null;
                mobjWorkbook = null;
                wBook = null;
                objXL = null;
                System.GC.GetTotalMemory(false);
                System.GC.Collect();
                System.GC.WaitForPendingFinalizers();
                System.GC.Collect();
                System.GC.GetTotalMemory(true);
            }

            // Reached only after a failure, carrying the error text that stopped the export; the
            // success path returned earlier.
            return strResult;
        }

        public bool OpenExcelFile(string strFileName)
        {
            // Returns true once the workbook is open and its worksheet count is stored.
            bool success = false;
            try
            {
                excel = new Microsoft.Office.Interop.Excel.ApplicationClass();
                // Opens the file read-only, without updating links and without adding it to the
                // recently used list. A newly created application stays hidden because Visible is
                // never set here.
                mobjWorkbook = excel.Workbooks.Open(strFileName, 0, true, 5, "", "",
                true, Microsoft.Office.Interop.Excel.XlPlatform.xlWindows, "\t", false, false, 0, false, null, null);

                mlngSheets = mobjWorkbook.Worksheets.Count;
                success = true;
            }
            catch (Exception ex)
            {
                // Any failure, including a missing file, is logged, shown to the user and reported
                // as false. The application object may already exist at that point, and
                // CloseExcelFile releases it while excel is set.
                Log.Exception(ex);
                MBMessageBox.mbMsgBox("Unable to continue. Cannot read the Excel file.");
            }
            return success;
        }

        //----------------------------------------------------------------------
        // Routine to set the current sheet
        //----------------------------------------------------------------------
        public void SetWorkSheet(int lngSheetNumber)
        {
            // Sheet numbers are one-based COM indexes, and a successful OpenExcelFile is required
            // first. The cached counts and origin let callers loop over rows GetFirstRow to
            // GetFirstRow + GetRows - 1; for example, a used range of B3:D10 gives first row 3,
            // first column 2, 8 rows and 3 columns.
            mobjWorksheet = (Microsoft.Office.Interop.Excel.Worksheet)mobjWorkbook.Sheets[lngSheetNumber];
            mlngRows = System.Convert.ToInt32(mobjWorksheet.UsedRange.Rows.Count);
            mlngFirstRow = System.Convert.ToInt32(mobjWorksheet.UsedRange.Row);
            mlngFirstColumn = System.Convert.ToInt32(mobjWorksheet.UsedRange.Column);
            mlngColumns = System.Convert.ToInt32(mobjWorksheet.UsedRange.Columns.Count);
        }

        //----------------------------------------------------------------------
        // Routine to read a cell
        //----------------------------------------------------------------------
        public string ReadCell(int lngRow, int lngCol)
        {
            // Value2 gives the raw stored value without currency or date formatting, and
            // Convert.ToString turns an empty cell's null into an empty string. Row and column are
            // absolute, one-based sheet positions.
            return System.Convert.ToString(((Microsoft.Office.Interop.Excel.Range)
                 mobjWorksheet.Cells[lngRow, lngCol]).Value2);
        }

        //----------------------------------------------------------------------
        // Routine to close the excel file
        //----------------------------------------------------------------------
        public void CloseExcelFile()
        {
            try
            {
                // Releases the worksheet and workbook wrappers, then quits and releases the
                // application.
                if (excel != null)
                {
                    if (mobjWorksheet != null)
                    {
                        Marshal.ReleaseComObject(mobjWorksheet);
                    }
                    if (mobjWorkbook != null)
                    {
                        Marshal.ReleaseComObject(mobjWorkbook);
                    }
                    excel.Quit();
                    Marshal.ReleaseComObject(excel);
                    mobjWorksheet = null;
                    mobjWorkbook = null;
                    excel = null;
                    System.GC.GetTotalMemory(false);
                    System.GC.Collect();
                    System.GC.WaitForPendingFinalizers();
                    System.GC.Collect();
                    System.GC.GetTotalMemory(true);
                }
            }
            catch (Exception ex)
            {
                // Errors while closing are only logged. The worksheet and workbook fields are
                // cleared again below, so later calls start without them.
                Log.Exception(ex);
            }
            mobjWorksheet = null;
            mobjWorkbook = null;
        }

        private static string NextWorksheet(string strWorkSheet)
        {
            string Result = string.Empty;
            int lngLen = 0;

            // An empty name starts the numbering at "Sheet1".
            if (strWorkSheet == "")
            {
                Result = "Sheet1";
            }
            else
            {
                // Otherwise the characters after the five-letter prefix are read as a number and
                // incremented. "Sheet3" has length 6 - 5 = 1, so its last character "3" gives
                // "Sheet4"; "Sheet12" gives "Sheet13".
                lngLen = strWorkSheet.Length - "sheet".Length;
                Result = "Sheet" + (MBString.Str_Num_Val(strWorkSheet.Substring(strWorkSheet.Length - Math.Min(strWorkSheet.Length, lngLen))) + 1).ToString();
            }
            return Result;
        }


        private static bool FindMatch(System.Collections.Generic.List<int> lngUniqueLeft, int lngTestValue, bool blnIsBold)
        {
            // Overload for callers that only need to know whether a close anchor already exists.
            int value = -1;
            return FindMatch(lngUniqueLeft, lngTestValue, blnIsBold, out value);
        }
        private static bool FindMatch(System.Collections.Generic.List<int> lngUniqueLeft, int lngTestValue, bool blnIsBold, out int index)
        {
            bool Result = false;
            index = -1;
            // Positions closer than 4 units count as the same column, or 8 for bold text. Example:
            // with anchors [100, 250], testing 253 matches the second anchor (difference 3) and
            // yields index 2, while testing 256 matches only if bold (difference 6).
            int lngIncrement = 4;
            if (blnIsBold)
            {
                lngIncrement = 8;
            }
            for (int i = 0; i < lngUniqueLeft.Count; i++)
            {
                if (Math.Abs(lngUniqueLeft[i] - lngTestValue) < lngIncrement)
                {
                    Result = true;
                    // The returned index is the one-based position of the first close anchor,
                    // which is the grid column number; -1 means no match.
                    index = ++i;
                    break;
                }
            }
            return Result;
        }

        private static int GetClosestColumn(System.Collections.Generic.List<int> lngUniqueLeft, int lngTestValue)
        {
            int Result = 0;

            // Finds the first anchor at or to the right of the test position.
            for (Result = 0; Result < lngUniqueLeft.Count; Result++)
            {
                if (lngUniqueLeft[Result] >= lngTestValue) break;
            }
            // Example with anchors [100, 250, 400]: 50 or 100 gives column 1. 250 stops at
            // position 1 and returns 2, and 260 stops at 2 and returns 3. 500 runs off the end at
            // position 3 and returns 4, one past the last anchor.
            if (Result == 0) { return 1; }
            return ++Result;
        }

        private static bool SetUpDetailArea(System.Collections.Generic.List<udtWorkSheet> udtObjectArray)
        {
            bool Result = false;
            try
            {
                Result = true;
                int intIndex = -1;
                // Only objects with a loaded row number, the detail rows, are placed here. Their
                // grid row is that row number, which AddRowOffset later shifts below the headers.
                for (int i = 0; i < udtObjectArray.Count; i++)
                {
                    if (udtObjectArray[i].wsRow > 0)
                    {
                        udtObjectArray[i].wsGridRow = udtObjectArray[i].wsRow;
                        // The column lookup uses the same anchor rule as loading: the left edge,
                        // or the right edge for non-left alignment unless grid printing. Each
                        // object therefore finds the anchor it added or merged with. The list must
                        // be sorted first, as AddExcelSheet does.
                        if (isGridPrint || udtObjectArray[i].wsAlign == PageObject.eAlignment.Left)
                        {
                            if (FindMatch(mlngUniqueLeft, udtObjectArray[i].wsLeft, udtObjectArray[i].wsBold, out intIndex))
                            {
                                udtObjectArray[i].wsGridColumn = intIndex;
                            }
                        }
                        else
                        {
                            if (FindMatch(mlngUniqueLeft, (udtObjectArray[i].wsLeft + udtObjectArray[i].wsWidth), udtObjectArray[i].wsBold, out intIndex))
                            {
                                udtObjectArray[i].wsGridColumn = intIndex;
                            }
                        }
                        // An object with no close anchor falls back to column 1.
                        if (udtObjectArray[i].wsGridColumn == 0)
                        {
                            udtObjectArray[i].wsGridColumn = 1;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception is logged and stored in mstrExcelExportError, and false stops
                // AddExcelSheet.
                Log.Exception(ex);
                mstrExcelExportError = ex.Message;
                Result = false;
            }

            return Result;
        }

        /// <summary>
        /// Places header objects as the top grid rows and pushes everything after them down by the
        /// number of header lines.
        /// </summary>
        private static bool SetUpHeaderObjects(System.Collections.Generic.List<udtWorkSheet> udtObjectArray)
        {
            bool result = false;
            int index = 0;
            int intDetailTop = 0;
            System.Text.StringBuilder strTops = new System.Text.StringBuilder();
            strTops.Append(string.Empty);
            int[,] intTops = null;
            string strIndexList = string.Empty;
            int index2 = 0;
            System.Collections.Generic.List<udtWorkSheet> TempArray = null;

            try
            {
                result = true;
                // Header candidates are text objects above the first detail area on pages 0 and 1
                // (see IsHeaderObject). With no detail area the top is -1 and nothing qualifies.
                intDetailTop = FindDetailTop(udtObjectArray);
                // One row per page with a single column to start; AddToTopsArray widens it as
                // distinct tops arrive.
                intTops = new int[mintLastPage + 1, 1];

                for (index = 0; index < udtObjectArray.Count; index++)
                {
                    // Only objects without a detail row can be headers.
                    if (udtObjectArray[index].wsRow == 0 && IsHeaderObject(udtObjectArray, index, intDetailTop) == true)
                    {
                        // strIndexList collects list positions separated by tabs, e.g.
                        // "3\t7\t8\t". SortTempArray and the write-back loop below both consume it
                        // in this order.
                        strIndexList = strIndexList + index.ToString() + "\t";
                        // strTops works as a seen-set of "page|top" keys such as "1|120\t";
                        // wrapping both sides in tabs keeps "1|12" from matching "1|120". Each new
                        // key is one header line: mlngRows counts it, and its top is inserted in
                        // sorted order for FindTheRow.
                        if (("\t" + strTops.ToString()).IndexOf("\t" + udtObjectArray[index].wsPage.ToString() + "|" + udtObjectArray[index].wsTop.ToString() + "\t") + 1 == 0)
                        {
                            strTops.Append(udtObjectArray[index].wsPage.ToString() + "|" + udtObjectArray[index].wsTop.ToString() + "\t");
                            mlngRows++;
                            AddToTopsArray(ref intTops, udtObjectArray[index].wsPage, udtObjectArray[index].wsTop);
                        }
                    }
                }
                // TempArray receives the header objects sorted by page, top and left, with grid
                // rows and columns assigned.
                SortTempArray(strIndexList, ref TempArray, udtObjectArray, intTops);
                index2 = 0;
                index = -1;
                // Sorted objects are written back into the original header slots in list order, so
                // the list keeps its size and non-header entries stay where they are. index ends
                // at the last header slot, or stays -1 when there were none.
                while (strIndexList.Length > 0)
                {
                    index = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref strIndexList, "\t"));
                    udtObjectArray[index] = TempArray[index2];
                    index2++;
                }
                // Shifts every placed object after the last header slot down by the number of
                // header lines; with 2 header lines, detail row 1 becomes grid row 3.
                AddRowOffset(udtObjectArray, index, mlngRows);
            }
            catch (Exception ex)
            {
                Log.Exception(ex);
                mstrExcelExportError = ex.Message;
                result = false;
            }

            return result;
        }

        /// <summary>
        /// Places every object still without a grid row as footers below the detail area, stacking
        /// the footer lines of successive pages one after another.
        /// </summary>
        private static bool SetUpFooterObjects(System.Collections.Generic.List<udtWorkSheet> udtObjectArray, bool formStartedOver)
        {
            bool result = false;
            int index = 0;
            int index2 = 0;
            int intDetailTop = 0;
            System.Text.StringBuilder strTops = new System.Text.StringBuilder();
            strTops.Append(string.Empty);
            int[,] intTops = null;
            string strIndexList = string.Empty;
            System.Collections.Generic.List<udtWorkSheet> TempArray = null;
            int pageLength = 0;
            int PreviousPage = 0;
            int lngTop = 0;
            int lngBottom = 0;
            try
            {
                result = true;
                intDetailTop = FindDetailTop(udtObjectArray);
                // Footers start below the last placed row: with mlngDetailRows at 20, this is 21.
                mlngRows = mlngDetailRows + 1;
                // Two starting columns per page; AddToTopsArray widens them.
                intTops = new int[mintLastPage + 1, 2];

                for (index = 0; index < udtObjectArray.Count; index++)
                {
                    // Everything still without a grid row is a footer candidate: not detail, not
                    // header, and not marked by IsHeaderObject.
                    if (udtObjectArray[index].wsGridRow == 0)
                    {
                        strIndexList = strIndexList + index.ToString() + "\t";
                        if (("\t" + strTops.ToString()).IndexOf("\t" + udtObjectArray[index].wsPage.ToString() + "|" + udtObjectArray[index].wsTop.ToString() + "\t") + 1 == 0)
                        {
                            strTops.Append(udtObjectArray[index].wsPage.ToString() + "|" + udtObjectArray[index].wsTop.ToString() + "\t");
                            AddToTopsArray(ref intTops, udtObjectArray[index].wsPage, udtObjectArray[index].wsTop);
                        }
                    }
                }

                // Sorting also gives each footer with text its rank within its page (1 for the
                // highest distinct top) as wsGridRow.
                SortTempArray(strIndexList, ref TempArray, udtObjectArray, intTops);

                // pageLength is the base row for the current page. When the page changes, it grows
                // by the previous page's rank span plus 2. Trace with mlngDetailRows 20 and
                // formStartedOver true: the base is 22, so page 1 ranks 1 and 2 land on rows 23
                // and 24. Page 2 moves the base to 22 + (2 - 0) + 2 = 26, so its rank 1 lands on
                // row 27.
                pageLength = mlngRows + 1;
                // For the first sheet PreviousPage starts at 0, so the first footer page always
                // counts as a change and adds 2 to the base. Later sheets start at 1.
                if (formStartedOver)
                    PreviousPage = 1;
                else
                    PreviousPage = 0;

                for (index2 = 0; index2 < TempArray.Count; index2++)
                {
                    // Objects with empty text keep grid row 0 and are later skipped by
                    // CreateExcelFile.
                    if (TempArray[index2].wsText != null && TempArray[index2].wsText.Length > 0)
                    {
                        if (TempArray[index2].wsPage == PreviousPage)
                        {
                            if (TempArray[index2].wsGridRow < lngTop) { lngTop = TempArray[index2].wsGridRow; }
                            if (TempArray[index2].wsGridRow > lngBottom) { lngBottom = TempArray[index2].wsGridRow; }
                        }
                        else
                        {
                            PreviousPage = TempArray[index2].wsPage;
                            pageLength = pageLength + (lngBottom - lngTop) + 2;
                            lngBottom = TempArray[index2].wsGridRow;
                            lngTop = TempArray[index2].wsGridRow;
                        }
                        TempArray[index2].wsGridRow += pageLength;
                    }
                }
                index2 = 0;
                // Writes the shifted footers back into their original slots in list order.
                while (strIndexList.Length > 0)
                {
                    index = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref strIndexList, "\t"));
                    udtObjectArray[index] = TempArray[index2++];
                }
            }
            catch (Exception ex)
            {
                Log.Exception(ex);
                mstrExcelExportError = ex.Message;
                result = false;
            }

            return result;
        }

        /// <summary>
        /// Objects with grid row 0, not placed yet, are left alone. The method also tracks the
        /// largest shifted row in mlngDetailRows for the footer pass. The parameter named mlngRows
        /// hides the static field and carries the header-line count.
        /// </summary>
        private static void AddRowOffset(System.Collections.Generic.List<udtWorkSheet> udtObjectArray, int index, int mlngRows)
        {
            for (int i = index + 1; i < udtObjectArray.Count; i++)
            {
                if (udtObjectArray[i].wsGridRow > 0)
                {
                    udtObjectArray[i].wsGridRow += mlngRows;
                    if (udtObjectArray[i].wsGridRow > mlngDetailRows)
                    {
                        mlngDetailRows = udtObjectArray[i].wsGridRow;
                    }
                }
            }
        }

        private static int FindDetailTop(System.Collections.Generic.List<udtWorkSheet> udtObjectArray)
        {
            int i = 0;
            for (i = 0; i < udtObjectArray.Count; i++)
            {
                // ExcelLoadObjectArray gives the "DETAIL AREA" type to the first detail object of
                // the sheet. This returns that object's top, or -1 when the sheet has none.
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

        private static bool IsHeaderObject(System.Collections.Generic.List<udtWorkSheet> udtObjectArray, int index, int intDetailTop)
        {
            bool Result = false;
            // Pages 0 and 1 supply header candidates: non-empty text objects without a detail row
            // whose top lies above the detail area.
            if (udtObjectArray[index].wsPage < 2)
            {
                if (udtObjectArray[index].wsTop < intDetailTop && udtObjectArray[index].wsRow == 0 && udtObjectArray[index].wsType.ToUpper() == "TEXT" && udtObjectArray[index].wsText.Length > 0)
                {
                    Result = true;
                }
            }
            else
            {
                // On later pages that contain a detail area, objects get grid row 1.
                // SetUpFooterObjects only takes objects whose grid row is still 0, so these stay
                // out of the footers. Objects on these pages never count as headers.
                if (("," + mstrDetailAreaList).IndexOf("," + udtObjectArray[index].wsPage.ToString() + ",") >= 0)
                {
                    udtObjectArray[index].wsGridRow = 1;
                }
            }
            return Result;
        }

        /// <summary>
        /// Writes each placed object into its cell with font, number format and alignment, then
        /// adds formulas by line type. Objects are handled in list order, top to bottom, because
        /// range starts and the recorded total cells build up as rows go down.
        /// </summary>
        private static bool CreateExcelFile(Microsoft.Office.Interop.Excel.ApplicationClass objXL, System.Collections.Generic.List<udtWorkSheet> udtObjectArray, string strWorkSheet, ref string formulaFailureMessage)
        {
            bool result = false;
            string formatStr = string.Empty;
            int insertRowIndex = 0;
            int insertColumnIndex = 0;
            int firstRowForCalcs = 0;
            int lastRowForCalcs = 0;
            int calcStartRow = 0;
            bool inDetail = false;
            bool inSubTotal = false;
            bool inTotal = false;
            bool hasLockedRange = false;
            // Each list holds the A1 addresses of cells written at one total level, such as "C14".
            // A higher level sums the entries of its own column and removes them; for example,
            // SubTotal sums DetailSubTotal cells and Total sums SubTotal cells.
            System.Collections.Generic.List<string> detailSubTotalColumns = new System.Collections.Generic.List<string>();
            System.Collections.Generic.List<string> subTotalCells = new System.Collections.Generic.List<string>();
            System.Collections.Generic.List<string> subTotalNoSpaceCells = new System.Collections.Generic.List<string>();
            System.Collections.Generic.List<string> subTotalSubTotalCells = new System.Collections.Generic.List<string>();
            System.Collections.Generic.List<string> totalCells = new System.Collections.Generic.List<string>();
            System.Collections.Generic.List<string> totalSubTotalCells = new System.Collections.Generic.List<string>();


            //Now we have the complete array of objects, go and put them in the worksheet
            Microsoft.Office.Interop.Excel.Range objRange = null;
            // Maps a grid row to the line type of the first object written on it, for coded
            // reports only. Because it is sorted by row, a TotalSubTotal row can look up the row
            // written just before it.
            System.Collections.Generic.SortedList<int, int> usedRangeLineTypes = new System.Collections.Generic.SortedList<int, int>();
            try
            {
                result = true;
                // The worksheet is looked up by the name AddExcelSheet just selected.
                Microsoft.Office.Interop.Excel.Worksheet myWorksheet = (Microsoft.Office.Interop.Excel.Worksheet)objXL.Worksheets[strWorkSheet];
                // Columns that hold right-aligned numbers; they are autofitted once all objects
                // are written.
                System.Collections.Generic.List<int> alignRightCellColumns = new System.Collections.Generic.List<int>();
                for (int i = 0; i < udtObjectArray.Count; i++)
                {
                    // Pending UI messages are processed for each object so the stop light can be
                    // clicked; a red light stops the write with "Canceled by user".
                    System.Windows.Forms.Application.DoEvents();
                    if (PrintingStopLight.IsRed)
                    {
                        mstrExcelExportError = "Canceled by user";
                        return false;
                    }

                    //remove canceled detail lines
                    if (udtObjectArray[i].wsNoPrint && udtObjectArray[i].wsLeft >= 1053)
                    {
                        // Only no-print objects at a left position of 1053 or more are dropped;
                        // other no-print objects are still written.
                        continue;
                    }
                    // For the four summary line types, an object whose type is "1" is kept even
                    // when blank, so a total can still be written into its cell.
                    bool ignoreFailedFunction = false;
                    // mudtReportObjects and udtObjectArray are the same list here, because
                    // AddExcelSheet passes the shared field by ref.
                    PageObject.eRowType rowType = mudtReportObjects[i].wsLineType;
                    switch (rowType)
                    {
                        case PageObject.eRowType.Subtotal_NOSPACE:
                        case PageObject.eRowType.SubTotalSubTotal:
                        case PageObject.eRowType.TotalSubTotal:
                        case PageObject.eRowType.GrandTotal:
                            if (mudtReportObjects[i].wsType == "1")
                            {
                                ignoreFailedFunction = true;
                            }
                            break;
                    }

                    // Objects with no text and no formula are skipped, unless they were kept above
                    // or are right-aligned numerics of type "1".
                    if (udtObjectArray[i].wsText.Trim().Length == 0 && ignoreFailedFunction == false && udtObjectArray[i].wsObjFormula.Length == 0 &&
                       !(mudtReportObjects[i].wsIsRightAlignedNumeric && mudtReportObjects[i].wsType == "1"))
                    {
                        continue;
                    }

                    // Objects that got no grid row or column are not written.
                    if (udtObjectArray[i].wsGridRow <= 0 || udtObjectArray[i].wsGridColumn <= 0)
                    {
                        continue;
                    }

                    // objXL.Cells addresses the active sheet, which AddExcelSheet selected, so
                    // objRange and wsRange point to the same cell.
                    objRange = (Microsoft.Office.Interop.Excel.Range)objXL.Cells[udtObjectArray[i].wsGridRow, udtObjectArray[i].wsGridColumn];
                    if (udtObjectArray[i].wsBold == true)
                    {
                        objRange.Font.Bold = true;
                    }
                    if (udtObjectArray[i].wsItalic == true)
                    {
                        objRange.Font.Italic = true;
                    }
                    if (udtObjectArray[i].wsUnderscore == true)
                    {
                        objRange.Font.Underline = true;
                    }
                    // With print-zero off, a text of exactly "0" becomes blank.
                    if (udtObjectArray[i].wsPrintZero == false && udtObjectArray[i].wsText == "0")
                    {
                        udtObjectArray[i].wsText = "";
                    }
                    // A positive character limit cuts the text to that many characters; a limit of
                    // 3 turns "Account" into "Acc".
                    if (udtObjectArray[i].wsCharacters > 0)
                    {
                        udtObjectArray[i].wsText = udtObjectArray[i].wsText.Substring(0, Math.Min(udtObjectArray[i].wsText.Length, udtObjectArray[i].wsCharacters));
                    }

                    //Write the object to the client station
                    insertRowIndex = udtObjectArray[i].wsGridRow;
                    insertColumnIndex = udtObjectArray[i].wsGridColumn;
                    Microsoft.Office.Interop.Excel.Range wsRange = (Microsoft.Office.Interop.Excel.Range)myWorksheet.Cells[insertRowIndex, insertColumnIndex];
                    // Written cells start unlocked. Only cells confirmed as calculated are locked,
                    // by SetValidCalcCell.
                    wsRange.Locked = false;
                    bool isRightAligned = false;
                    if(_IsCodedReport && !usedRangeLineTypes.ContainsKey(insertRowIndex))
                    {
                        usedRangeLineTypes.Add(insertRowIndex, (int)mudtReportObjects[i].wsLineType);
                    }
                    // With a stored format, "|" separators are turned into "," before use.
                    if (udtObjectArray[i].wsFormat.Length > 0)
                    {
                        formatStr = udtObjectArray[i].wsFormat.Replace("|", ",");
                        udtObjectArray[i].wsText = string.Format("{0:" + formatStr + "}", udtObjectArray[i].wsText);
                        if (udtObjectArray[i].wsText == null)
                        {
                            udtObjectArray[i].wsText = "";
                        }
                        // Numeric text with a '#' format gets that format as the Excel number
                        // format and, when right aligned, right alignment and an autofit entry.
                        // Numeric text under a format without '#' gets the text format "_(@_)",
                        // which pads the text by a parenthesis width on each side.
                        if (MBString.IsNumeric(udtObjectArray[i].wsText))
                        {
                            if (formatStr.IndexOf('#') >= 0)
                            {
                                if (udtObjectArray[i].wsAlign == PageObject.eAlignment.Right)
                                {
                                    objRange.HorizontalAlignment = Microsoft.Office.Interop.Excel.XlHAlign.xlHAlignRight;
                                    if (alignRightCellColumns.IndexOf(insertColumnIndex) == -1) { alignRightCellColumns.Add(insertColumnIndex); }
                                    isRightAligned = true;
                                }
                                wsRange.NumberFormat = formatStr;
                            }
                            else
                            {
                                wsRange.NumberFormat = "_(@_)";
                            }
                        }
                        else if (udtObjectArray[i].wsText.Length == 0 && formatStr.IndexOf('#') >= 0 && udtObjectArray[i].wsAlign == PageObject.eAlignment.Right)
                        {
                            wsRange.NumberFormat = formatStr;
                            isRightAligned = true;
                        }
                        else
                        {
                            wsRange.NumberFormat = "_(@_)";
                        }
                    }
                    else
                    {
                        // Without a stored format, only right-aligned numeric text gets a number
                        // format, chosen by the characters after the decimal point: "1,234.56"
                        // gives 2. Exactly three characters is treated as text unless the text
                        // ends in ")"; for example, "(12.50)" counts three and goes to
                        // FormatNumber's default two-decimal format.
                        if (udtObjectArray[i].wsAlign == PageObject.eAlignment.Right)
                        {
                            objRange.HorizontalAlignment = Microsoft.Office.Interop.Excel.XlHAlign.xlHAlignRight;
                            if (MBString.IsNumeric(udtObjectArray[i].wsText))
                            {
                                int lngIntegerValue = udtObjectArray[i].wsText.IndexOf(".");
                                if (lngIntegerValue > -1)
                                {
                                    int decimalValue = 0;
                                    decimalValue = udtObjectArray[i].wsText.Substring(Math.Min(lngIntegerValue + 1, udtObjectArray[i].wsText.Length)).Length;
                                    if (decimalValue != 3 || udtObjectArray[i].wsText.EndsWith(")"))
                                    {
                                        isRightAligned = true;
                                        FormatNumber(wsRange, decimalValue, udtObjectArray[i].wsText);
                                        if (alignRightCellColumns.IndexOf(insertColumnIndex) == -1) { alignRightCellColumns.Add(insertColumnIndex); }
                                    }
                                    else
                                    {
                                        wsRange.NumberFormat = "_(@_)";
                                    }
                                }
                                else if(_IsDollarRounding)
                                {
                                    // With dollar rounding, whole numbers get the zero-decimal
                                    // format; otherwise they are written as text.
                                    FormatNumber(wsRange, 0, udtObjectArray[i].wsText);
                                    isRightAligned = true;
                                    if (alignRightCellColumns.IndexOf(insertColumnIndex) == -1) { alignRightCellColumns.Add(insertColumnIndex); }
                                }
                                else
                                {
                                    wsRange.NumberFormat = "_(@_)";
                                }
                            }
                            else
                            {
                                wsRange.NumberFormat = "_(@_)";
                            }
                        }
                        else
                        {
                            wsRange.NumberFormat = "_(@_)";
                        }
                    }

                    // Text is written when the cell still displays nothing, and always for
                    // right-aligned objects. A later left-aligned object aimed at an occupied cell
                    // leaves that cell as it is.
                    if (wsRange.Text.ToString().Length == 0 || udtObjectArray[i].wsAlign == PageObject.eAlignment.Right)
                    {
                        objXL.Cells[insertRowIndex, insertColumnIndex] = udtObjectArray[i].wsText;
                    }

                    //now get formulas/dynamics in place
                    if (_HasDetailLineType == true || _HasSubTotalLineType == true)
                    {
                        // In range-sum mode, a Total, SubTotal or DetailSubTotal row becomes the
                        // new range start. calcStartRow remembers that row so a later sum can
                        // begin one row below it.
                        rowType = mudtReportObjects[i].wsLineType;
                        if (rowType == PageObject.eRowType.Total || rowType == PageObject.eRowType.SubTotal || rowType == PageObject.eRowType.DetailSubTotal)
                        {
                            inDetail = false;
                            firstRowForCalcs = insertRowIndex;
                            calcStartRow = firstRowForCalcs;
                        }
                    }

                    // Formula work applies only to right-aligned numbers and to objects that carry
                    // a GUID formula.
                    if (isRightAligned || udtObjectArray[i].wsObjFormula.Length > 0)
                    {
                        if (udtObjectArray[i].wsObjFormula.Length > 0)
                        {
                            //extract formulas based on GUID
                            string formulaFromGUID = BuildFormulaFromGUID(udtObjectArray, i);
                            // A GUID formula resolves to cell addresses. An empty result, from an
                            // unresolved or missing reference, leaves the cell as plain text.
                            if (formulaFromGUID.Length > 0)
                            {
                                // A formula cell not yet formatted gets 0 decimals with dollar
                                // rounding, otherwise 2.
                                if (isRightAligned == false)
                                {
                                    if (_IsDollarRounding)
                                    {
                                        FormatNumber(wsRange, 0, udtObjectArray[i].wsText);
                                    }
                                    else
                                    {
                                        FormatNumber(wsRange, 2, udtObjectArray[i].wsText);
                                    }
                                }
                                // Example: "C12+D12-" becomes "=+C12+D12-", and FixFormulaErros
                                // drops the trailing "-" to give "=+C12+D12".
                                formulaFromGUID = "=+" + formulaFromGUID;
                                formulaFromGUID = FixFormulaErros(formulaFromGUID);
                                // If Excel rejects the formula, the report text is written back.
                                // Otherwise SetCalculatedCell locks and shades the cell, since a
                                // non-empty wsObjFormula skips its value comparison.
                                if (FailedSetCellFormula(wsRange, formulaFromGUID, ref formulaFailureMessage))
                                {
                                    objXL.Cells[insertRowIndex, insertColumnIndex] = udtObjectArray[i].wsText;
                                }
                                else
                                {
                                    SetCalculatedCell(myWorksheet, wsRange, udtObjectArray, i, objXL, ref hasLockedRange, firstRowForCalcs);
                                }
                            }
                        }
                        else
                        {
                            string strColumName = string.Empty;
                            PageObject.eRowType rowType1 = mudtReportObjects[i].wsLineType;
                            switch (rowType1)
                            {
                                // The first Detail row of a run marks where a later range sum
                                // starts. Further Detail rows are skipped until a total row clears
                                // inDetail.
                                case PageObject.eRowType.Detail:
                                    if (inDetail) continue;
                                    inDetail = true;
                                    firstRowForCalcs = insertRowIndex;
                                    continue;
                                // In list mode (no Detail or subtotal-level types), a
                                // DetailSubTotal cell is only recorded, for the SubTotal row below
                                // it to sum.
                                case PageObject.eRowType.DetailSubTotal:
                                    {
                                        inDetail = false;
                                        if (_HasDetailLineType == true || _HasSubTotalLineType == true) continue;
                                        //subtotal (sum of detail rows)
                                        //hit row for other computed values (row 123 is sum of rows 14 through 122)
                                        strColumName = GetStandardExcelColumnName(insertColumnIndex);
                                        detailSubTotalColumns.Add(strColumName + insertRowIndex.ToString());
                                        continue;
                                    }
                                // SubTotal sums the recorded DetailSubTotal cells of its column,
                                // then removes them so each is counted once. For column C, the
                                // list ["C14", "D14", "C30"] gives "=SUM(+C14+C30)" and leaves
                                // ["D14"].
                                case PageObject.eRowType.SubTotal:
                                    {
                                        inDetail = false;
                                        if (_HasDetailLineType == true || _HasSubTotalLineType == true) continue;
                                        //subtotal (sum of subtotal rows in detail)
                                        //hit row for other computed values (row 25 is sum of rows 123 & 25)
                                        strColumName = GetStandardExcelColumnName(insertColumnIndex);
                                        if (detailSubTotalColumns.Count > 0)
                                        {
                                            string sumFormula = BuildCellFormula(detailSubTotalColumns, strColumName);
                                            RemoveColumnFromList(ref detailSubTotalColumns, strColumName);
                                            if (sumFormula.Length > 0)
                                            {
                                                if (FailedSetCellFormula(wsRange, sumFormula, ref formulaFailureMessage))
                                                {
                                                    objXL.Cells[insertRowIndex, insertColumnIndex] = udtObjectArray[i].wsText;
                                                }
                                            }
                                        }
                                        // The cell is recorded for the Total level only if
                                        // SetCalculatedCell accepts the result; a mismatch leaves
                                        // static text and no entry.
                                        bool subtotalSet = false;
                                        if (wsRange.Formula.ToString().Length > 0)
                                        {
                                            subtotalSet = SetCalculatedCell(myWorksheet, wsRange, udtObjectArray, i, objXL, ref hasLockedRange, firstRowForCalcs);
                                        }
                                        if (subtotalSet == false) continue;
                                        subTotalCells.Add(strColumName + insertRowIndex.ToString());
                                        continue;
                                    }
                                // Total sums the recorded SubTotal cells of its column. With none
                                // recorded, the first Total row instead marks the start of a
                                // range.
                                case PageObject.eRowType.Total:
                                    {
                                        inDetail = false;
                                        if (_HasDetailLineType == true || _HasSubTotalLineType == true) continue;
                                        //Total of (detail sum) & subtotals
                                        //hit row for other computed values (row 124 is sum of rows 25 & 123)
                                        strColumName = GetStandardExcelColumnName(insertColumnIndex);
                                        if (subTotalCells.Count > 0)
                                        {
                                            string sumFormula = BuildCellFormula(subTotalCells, strColumName);
                                            RemoveColumnFromList(ref subTotalCells, strColumName);
                                            if (sumFormula.Length > 0)
                                            {
                                                if (FailedSetCellFormula(wsRange, sumFormula, ref formulaFailureMessage))
                                                {
                                                    objXL.Cells[insertRowIndex, insertColumnIndex] = udtObjectArray[i].wsText;
                                                }
                                            }
                                            bool totalSet = false;
                                            if (wsRange.Formula.ToString().Length > 0)
                                            {
                                                totalSet = SetCalculatedCell(myWorksheet, wsRange, udtObjectArray, i, objXL, ref hasLockedRange, firstRowForCalcs);
                                            }
                                            if (totalSet == false) continue;
                                            totalCells.Add(strColumName + insertRowIndex.ToString());
                                        }
                                        else
                                        {
                                            //need to find the beginning of the range to be added up
                                            if (inTotal == false)
                                            {
                                                inTotal = true;
                                                firstRowForCalcs = insertRowIndex;
                                            }
                                        }
                                        continue;
                                    }
                                // In Detail mode, Subtotal_NOSPACE sums the rows from the range
                                // start to the row above. Example: a Total row at 14 set the
                                // start, so on row 23 the start moves to 15 and the formula is
                                // "=SUM(C15..C22)".
                                case PageObject.eRowType.Subtotal_NOSPACE:
                                    {
                                        strColumName = GetStandardExcelColumnName(insertColumnIndex);
                                        // Without Detail types, subtotalNoSpace stays true and the
                                        // cell address is recorded even though no formula was set.
                                        bool subtotalNoSpace = true;
                                        if (_HasDetailLineType == true)
                                        {
                                            inDetail = false;
                                            lastRowForCalcs = insertRowIndex - 1;
                                            if (firstRowForCalcs == calcStartRow)
                                            {
                                                firstRowForCalcs += 1;
                                            }
                                            if (firstRowForCalcs > 0 && lastRowForCalcs >= firstRowForCalcs)
                                            {
                                                string formula = "=SUM(" + strColumName + firstRowForCalcs.ToString() + ".." + strColumName + lastRowForCalcs.ToString() + ")";
                                                if (FailedSetCellFormula(wsRange, formula, ref formulaFailureMessage))
                                                {
                                                    objXL.Cells[insertRowIndex, insertColumnIndex] = udtObjectArray[i].wsText;
                                                }
                                            }
                                            if (wsRange.Formula.ToString().Length > 0)
                                            {
                                                subtotalNoSpace = SetCalculatedCell(myWorksheet, wsRange, udtObjectArray, i, objXL, ref hasLockedRange, firstRowForCalcs);
                                            }
                                        }
                                        if (subtotalNoSpace == false) continue;
                                        subTotalNoSpaceCells.Add(strColumName + insertRowIndex.ToString());
                                        continue;
                                    }
                                // SubTotalSubTotal sums the recorded Subtotal_NOSPACE cells of its
                                // column when there are any; otherwise, in Detail mode only, it
                                // sums the row range above.
                                case PageObject.eRowType.SubTotalSubTotal:
                                    {
                                        strColumName = GetStandardExcelColumnName(insertColumnIndex);
                                        bool subtotalSubtotal = false;
                                        if (_HasDetailLineType == true)
                                        {
                                            inDetail = false;
                                            if (subTotalNoSpaceCells.Count > 0)
                                            {
                                                string sumFormula = BuildCellFormula(subTotalNoSpaceCells, strColumName);
                                                RemoveColumnFromList(ref subTotalNoSpaceCells, strColumName);
                                                if (sumFormula.Length > 0)
                                                {
                                                    if (FailedSetCellFormula(wsRange, sumFormula, ref formulaFailureMessage))
                                                    {
                                                        objXL.Cells[insertRowIndex, insertColumnIndex] = udtObjectArray[i].wsText;
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                lastRowForCalcs = insertRowIndex - 1;
                                                if (firstRowForCalcs == calcStartRow)
                                                {
                                                    firstRowForCalcs += 1;
                                                }
                                                if (firstRowForCalcs > 0 && lastRowForCalcs >= firstRowForCalcs)
                                                {
                                                    string formula = "=SUM(" + strColumName + firstRowForCalcs.ToString() + ".." + strColumName + lastRowForCalcs.ToString() + ")";
                                                    if (FailedSetCellFormula(wsRange, formula, ref formulaFailureMessage))
                                                    {
                                                        objXL.Cells[insertRowIndex, insertColumnIndex] = udtObjectArray[i].wsText;
                                                    }
                                                }
                                            }
                                            if (wsRange.Formula.ToString().Length > 0)
                                            {
                                                subtotalSubtotal = SetCalculatedCell(myWorksheet, wsRange, udtObjectArray, i, objXL, ref hasLockedRange, firstRowForCalcs);
                                            }
                                        }
                                        else
                                        {
                                            if (subTotalNoSpaceCells.Count > 0)
                                            {
                                                string sumFormula = BuildCellFormula(subTotalNoSpaceCells, strColumName);
                                                RemoveColumnFromList(ref subTotalNoSpaceCells, strColumName);
                                                if (sumFormula.Length > 0)
                                                {
                                                    if (FailedSetCellFormula(wsRange, sumFormula, ref formulaFailureMessage))
                                                    {
                                                        objXL.Cells[insertRowIndex, insertColumnIndex] = udtObjectArray[i].wsText;
                                                    }
                                                }
                                            }
                                            if (wsRange.Formula.ToString().Length > 0)
                                            {
                                                subtotalSubtotal = SetCalculatedCell(myWorksheet, wsRange, udtObjectArray, i, objXL, ref hasLockedRange, firstRowForCalcs);
                                            }
                                        }
                                        if (subtotalSubtotal == false) continue;
                                        subTotalSubTotalCells.Add(strColumName + insertRowIndex.ToString());
                                        continue;
                                    }
                                // TotalSubTotal follows the same pattern one level up, summing the
                                // recorded SubTotalSubTotal cells or, in Detail mode, the row
                                // range above.
                                case PageObject.eRowType.TotalSubTotal:
                                    {
                                        strColumName = GetStandardExcelColumnName(insertColumnIndex);
                                        if (_HasDetailLineType == true)
                                        {
                                            inDetail = false;
                                            if (subTotalSubTotalCells.Count > 0)
                                            {
                                                string sumFormula = BuildCellFormula(subTotalSubTotalCells, strColumName);
                                                RemoveColumnFromList(ref subTotalSubTotalCells, strColumName);
                                                if (sumFormula.Length > 0)
                                                {
                                                    if (FailedSetCellFormula(wsRange, sumFormula, ref formulaFailureMessage))
                                                    {
                                                        objXL.Cells[insertRowIndex, insertColumnIndex] = udtObjectArray[i].wsText;
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                lastRowForCalcs = insertRowIndex - 1;
                                                if (firstRowForCalcs == calcStartRow)
                                                {
                                                    firstRowForCalcs += 1;
                                                }
                                                else if (_IsCodedReport)
                                                {
                                                    // For a coded report, when the previously written
                                                    // row was also TotalSubTotal, the range shrinks to
                                                    // the single row above. With rows 40 and 41 both
                                                    // TotalSubTotal, row 41 gets "=SUM(C40..C40)".
                                                    int type;
                                                    var item = usedRangeLineTypes.IndexOfKey(insertRowIndex);
                                                    if (item - 1 > -1)
                                                    {
                                                        int lastKnownLineType = usedRangeLineTypes.Keys[item - 1];
                                                        if (usedRangeLineTypes.TryGetValue(lastKnownLineType, out type) && type == (int)PageObject.eRowType.TotalSubTotal)
                                                        {
                                                            firstRowForCalcs = lastRowForCalcs;
                                                        }
                                                    }
                                                }
                                                if (firstRowForCalcs > 0 && lastRowForCalcs >= firstRowForCalcs)
                                                {
                                                    string formula = "=SUM(" + strColumName + firstRowForCalcs.ToString() + ".." + strColumName + lastRowForCalcs.ToString() + ")";
                                                    if (FailedSetCellFormula(wsRange, formula, ref formulaFailureMessage))
                                                    {
                                                        objXL.Cells[insertRowIndex, insertColumnIndex] = udtObjectArray[i].wsText;
                                                    }
                                                }
                                            }
                                            bool totalSubtotalSet = false;
                                            if (wsRange.Formula.ToString().Length > 0)
                                            {
                                                totalSubtotalSet = SetCalculatedCell(myWorksheet, wsRange, udtObjectArray, i, objXL, ref hasLockedRange, firstRowForCalcs);
                                            }
                                            if (totalSubtotalSet == false) continue;
                                            totalSubTotalCells.Add(strColumName + insertRowIndex.ToString());
                                            continue;
                                        }
                                        // Outside Detail mode, TotalSubTotal sums the recorded
                                        // SubTotalSubTotal cells; if there are none, the first
                                        // such row marks a range start.
                                        if (subTotalSubTotalCells.Count > 0)
                                        {
                                            string sumFormula = BuildCellFormula(subTotalSubTotalCells, strColumName);
                                            RemoveColumnFromList(ref subTotalSubTotalCells, strColumName);
                                            if (sumFormula.Length > 0)
                                            {
                                                if (FailedSetCellFormula(wsRange, sumFormula, ref formulaFailureMessage))
                                                {
                                                    objXL.Cells[insertRowIndex, insertColumnIndex] = udtObjectArray[i].wsText;
                                                }
                                            }
                                            bool totalSubtotalSet = false;
                                            if (wsRange.Formula.ToString().Length > 0)
                                            {
                                                totalSubtotalSet = SetCalculatedCell(myWorksheet, wsRange, udtObjectArray, i, objXL, ref hasLockedRange, firstRowForCalcs);
                                            }
                                            if (totalSubtotalSet == false) continue;
                                            totalSubTotalCells.Add(strColumName + insertRowIndex.ToString());
                                            continue;
                                        }
                                        if (inSubTotal) continue;
                                        inSubTotal = true;
                                        firstRowForCalcs = insertRowIndex;
                                        continue;
                                    }
                                // GrandTotal picks its source in this order. With no TotalSubTotal
                                // cells, it uses the SubTotalSubTotal list or the Subtotal_NOSPACE
                                // list when only one of them has entries. Next come the
                                // TotalSubTotal cells, then the Total cells, and finally the row
                                // range above. These lists are not cleared here, so grand totals
                                // in several columns each find their own column's cells.
                                case PageObject.eRowType.GrandTotal:
                                    {
                                        strColumName = GetStandardExcelColumnName(insertColumnIndex);
                                        if (totalSubTotalCells.Count == 0 && (subTotalSubTotalCells.Count > 0 || subTotalNoSpaceCells.Count > 0))
                                        {
                                            if (subTotalSubTotalCells.Count > 0 && subTotalNoSpaceCells.Count == 0)
                                            {
                                                string sumFormula = BuildCellFormula(subTotalSubTotalCells, strColumName);
                                                if (sumFormula.Length > 0)
                                                {
                                                    if (FailedSetCellFormula(wsRange, sumFormula, ref formulaFailureMessage))
                                                    {
                                                        objXL.Cells[insertRowIndex, insertColumnIndex] = udtObjectArray[i].wsText;
                                                    }
                                                }
                                            }
                                            if (subTotalSubTotalCells.Count == 0 && subTotalNoSpaceCells.Count > 0)
                                            {
                                                string sumFormula = BuildCellFormula(subTotalNoSpaceCells, strColumName);
                                                if (sumFormula.Length > 0)
                                                {
                                                    if (FailedSetCellFormula(wsRange, sumFormula, ref formulaFailureMessage))
                                                    {
                                                        objXL.Cells[insertRowIndex, insertColumnIndex] = udtObjectArray[i].wsText;
                                                    }
                                                }
                                            }
                                        }
                                        else if (totalSubTotalCells.Count > 0)
                                        {
                                            string sumFormula = BuildCellFormula(totalSubTotalCells, strColumName);
                                            if (sumFormula.Length > 0)
                                            {
                                                if (FailedSetCellFormula(wsRange, sumFormula, ref formulaFailureMessage))
                                                {
                                                    objXL.Cells[insertRowIndex, insertColumnIndex] = udtObjectArray[i].wsText;
                                                }
                                            }
                                        }
                                        else if (totalCells.Count > 0)
                                        {
                                            string sumFormula = BuildCellFormula(totalCells, strColumName);
                                            if (sumFormula.Length > 0)
                                            {
                                                if (FailedSetCellFormula(wsRange, sumFormula, ref formulaFailureMessage))
                                                {
                                                    objXL.Cells[insertRowIndex, insertColumnIndex] = udtObjectArray[i].wsText;
                                                }
                                            }
                                        }
                                        else
                                        {
                                            // In range mode, a start row that was set by a total
                                            // row is skipped by moving one row down.
                                            lastRowForCalcs = insertRowIndex - 1;
                                            if (firstRowForCalcs == calcStartRow)
                                            {
                                                if (_HasDetailLineType == true || _HasSubTotalLineType == true)
                                                {
                                                    firstRowForCalcs += 1;
                                                }
                                            }
                                            if (firstRowForCalcs > 0 && lastRowForCalcs >= firstRowForCalcs)
                                            {
                                                string formula = "=SUM(" + strColumName + firstRowForCalcs.ToString() + ".." + strColumName + lastRowForCalcs.ToString() + ")";
                                                if (FailedSetCellFormula(wsRange, formula, ref formulaFailureMessage))
                                                {
                                                    objXL.Cells[insertRowIndex, insertColumnIndex] = udtObjectArray[i].wsText;
                                                }
                                            }
                                        }

                                        if (wsRange.Formula.ToString().Length > 0)
                                        {
                                            SetCalculatedCell(myWorksheet, wsRange, udtObjectArray, i, objXL, ref hasLockedRange, firstRowForCalcs);
                                        }
                                        continue;
                                    }

                                // Other line types get no formula.
                                default:
                                    continue;
                            }
                        }
                    }
                }

                // Right-aligned numeric columns are widened to fit once all values and formulas
                // are in place.
                foreach (int columnIndex in alignRightCellColumns)
                {
                    AutoFitColumn(myWorksheet, columnIndex);
                }
            }
            catch (Exception ex)
            {
                // Any COM or other error is logged and stored, and false makes AddExcelSheet
                // return it.
                Log.Exception(ex);
                mstrExcelExportError = ex.Message;
                result = false;
            }

            return result;
        }

        private static void FormatNumber(Microsoft.Office.Interop.Excel.Range wsRange, int decimals, string objText)
        {
            // A "$" anywhere in the report text adds a dollar sign to the parenthesis formats.
            bool containsDollar = objText.Contains("$");

            // Decimals 0, 1, 2, 4, 5 and 6 get matching formats. Anything else, including 3, uses
            // two decimals.
            switch (decimals)
            {
                case 0:
                    // Parenthesis formats show negatives in brackets and pad positives with "_)"
                    // so the digits line up; without the setting, plain digit grouping is used.
                    // Two decimals with a "$" in the text gives "$#,##0.00_);$(#,##0.00)".
                    if (_IsParenthesisFormatting)
                    {
                        if (containsDollar)
                        {
                            wsRange.NumberFormat = "$#,##0_);$(#,##0)";
                        }
                        else
                        {
                            wsRange.NumberFormat = "#,##0_);(#,##0)";
                        }
                    }
                    else
                    {
                        wsRange.NumberFormat = "###,###,##0";
                    }
                    break;
                case 1:
                    if (_IsParenthesisFormatting)
                    {
                        if (containsDollar)
                        {
                            wsRange.NumberFormat = "$#,##0.0_);$(#,##0.0)";
                        }
                        else
                        {
                            wsRange.NumberFormat = "#,##0.0_);(#,##0.0)";
                        }
                    }
                    else
                    {
                        wsRange.NumberFormat = "###,###,##0.0";
                    }
                    break;
                case 2:
                    if (_IsParenthesisFormatting)
                    {
                        if (containsDollar)
                        {
                            wsRange.NumberFormat = "$#,##0.00_);$(#,##0.00)";
                        }
                        else
                        {
                            wsRange.NumberFormat = "#,##0.00_);(#,##0.00)";
                        }
                    }
                    else
                    {
                        wsRange.NumberFormat = "###,###,##0.00";
                    }
                    break;
                case 4:
                    if (_IsParenthesisFormatting)
                    {
                        if (containsDollar)
                        {
                            wsRange.NumberFormat = "$#,##0.0000_);$(#,##0.0000)";
                        }
                        else
                        {
                            wsRange.NumberFormat = "#,##0.0000_);(#,##0.0000)";
                        }
                    }
                    else
                    {
                        wsRange.NumberFormat = "###,###,##0.0000";
                    }
                    break;
                case 5:
                    if (_IsParenthesisFormatting)
                    {
                        if (containsDollar)
                        {
                            wsRange.NumberFormat = "$#,##0.00000_);$(#,##0.00000)";
                        }
                        else
                        {
                            wsRange.NumberFormat = "#,##0.00000_);(#,##0.00000)";
                        }
                    }
                    else
                    {
                        wsRange.NumberFormat = "###,###,##0.00000";
                    }
                    break;
                case 6:
                    if (_IsParenthesisFormatting)
                    {
                        if (containsDollar)
                        {
                            wsRange.NumberFormat = "$#,##0.000000_);$(#,##0.000000)";
                        }
                        else
                        {
                            wsRange.NumberFormat = "#,##0.000000_);(#,##0.000000)";
                        }
                    }
                    else
                    {
                        wsRange.NumberFormat = "###,###,##0.000000";
                    }
                    break;
                default:
                    if (_IsParenthesisFormatting)
                    {
                        if (containsDollar)
                        {
                            wsRange.NumberFormat = "$#,##0.00_);$(#,##0.00)";
                        }
                        else
                        {
                            wsRange.NumberFormat = "#,##0.00_);(#,##0.00)";
                        }
                    }
                    else
                    {
                        wsRange.NumberFormat = "###,###,##0.00";
                    }
                    break;
            }
        }

        /// <summary>
        /// Returns true when the formula could not be set, so callers write static text in that
        /// case.
        /// </summary>
        private static bool FailedSetCellFormula(Microsoft.Office.Interop.Excel.Range wsRange, string formula, ref string errorResult)
        {
            bool function_return_value = false;
            try
            {
                wsRange.Formula = formula;
                function_return_value = false;
            }
            catch (System.Runtime.InteropServices.COMException ex)
            {
                Log.Exception(ex);
                wsRange.Formula = string.Empty;
                wsRange.Interior.ColorIndex = 3;
                // A rejected formula clears the cell, sets its interior ColorIndex to 3 and
                // reports the message through errorResult. Formulas over 1024 characters report
                // "OUTOFMEMORY" instead.
                if (formula.Length > 1024)
                {
                    errorResult = "OUTOFMEMORY";
                }
                else
                {
                    errorResult = ex.Message;
                }
                function_return_value = true;
            }
            catch (Exception ex)
            {
                Log.Exception(ex);
                wsRange.Formula = string.Empty;
                wsRange.Interior.ColorIndex = 3;
                errorResult = ex.Message;
                function_return_value = true;
            }
            
            return function_return_value;
        }

        private static bool CellHasFormula(Microsoft.Office.Interop.Excel.Range wsRange)
        {
            bool function_return_value = false;
            string cellFormula = string.Empty;
            cellFormula = wsRange.Formula.ToString();
            if (cellFormula.Length > 0)
            {
                // Counts a cell as computed when its formula text contains ":" or "+", such as
                // "=SUM(+C14+C30)" or "=+C12-D12". A plain constant such as "125.00" has neither.
                if (cellFormula.IndexOf(":") > -1 || cellFormula.IndexOf("+") > -1)
                {
                    function_return_value = true;
                }
            }
            return function_return_value;
        }

        /// <summary>
        /// Checks a formula just set on wsRange against the report's printed value. It keeps and
        /// locks the formula when they agree, and restores static text otherwise. beginTotalRow is
        /// the range start passed on to TotalingNonMatchingFields.
        /// </summary>
        private static bool SetCalculatedCell(Microsoft.Office.Interop.Excel.Worksheet sheet, Microsoft.Office.Interop.Excel.Range wsRange, System.Collections.Generic.List<udtWorkSheet> udtObjectArray, int lngIndex, Microsoft.Office.Interop.Excel.ApplicationClass objXL, ref bool hasLockedRange, int beginTotalRow)
        {
            // The report's own text and position are captured before Calculate, so they remain
            // available for comparison and fallback.
            string cellText = udtObjectArray[lngIndex].wsText;
            string cellFormula = udtObjectArray[lngIndex].wsObjFormula;
            int cellRow = udtObjectArray[lngIndex].wsGridRow;
            int cellColumn = udtObjectArray[lngIndex].wsGridColumn;
            bool function_return_value = false;
            //calculate the value
            wsRange.Calculate();
            // The displayed text after Calculate is what gets compared.
            string CalculatedText = wsRange.Text.ToString();
            // Summation cells (no GUID formula) are checked against the report's printed value;
            // GUID-formula cells are locked directly in the else branch.
            if (cellFormula.Length == 0)
            {
                bool wasNonMatchingSummationFormula = false;
                if (_IsCodedReport == false)
                {
                    // For non-coded reports, a range sum over rows whose replacement fields differ
                    // from this one's is replaced by the report's static text.
                    wasNonMatchingSummationFormula = TotalingNonMatchingFields(lngIndex, beginTotalRow, udtObjectArray, wsRange.Formula.ToString());
                    if (wasNonMatchingSummationFormula)
                    {
                        wsRange.Formula = string.Empty;
                        wsRange.Calculate();
                        objXL.Cells[cellRow, cellColumn] = cellText;
                        function_return_value = false;
                    }
                }

                //when we are adding to a column that has no match, we will have a difference
                //comapare the numbers at this point
                string srText = cellText;
                // Both texts are normalised the same way before comparing through Str_Num_Val:
                // "(1,250.00)" and "$-1,250.00" both become "-1,250.00".
                srText = srText.Replace("(", "-");
                srText = srText.Replace(")", "");
                srText = srText.Replace("$", "");
                string CalcText = CalculatedText;
                CalcText = CalcText.Replace("(", "-");
                CalcText = CalcText.Replace(")", "");
                CalcText = CalcText.Replace("$", "");

                //When the excel numbers don't match and aren't skipped because of the totaling issue...
                if (!wasNonMatchingSummationFormula && (MBString.Str_Num_Val(CalcText) != MBString.Str_Num_Val(srText) ||
                   (!MBString.Str_Not_Ins(0, CalculatedText, "#")) && MBString.Str_Num_Val(srText) == 0))
                {
                    // A '#' in the displayed text triggers an autofit and a second read, since a
                    // narrow column can show '#' in place of the value. If the values still
                    // differ, the formula is dropped.
                    if (!MBString.Str_Not_Ins(0, CalculatedText, "#"))
                    {
                        //need to widen the column and rerun
                        AutoFitColumn(sheet, cellColumn);
                        CalcText = wsRange.Text.ToString();
                        CalcText = CalcText.Replace("(", "-");
                        CalcText = CalcText.Replace(")", "");
                        CalcText = CalcText.Replace("$", "");
                        if (MBString.Str_Num_Val(CalcText) != MBString.Str_Num_Val(srText))
                        {
                            //need to set a static value because this is all we have.
                            wsRange.Formula = string.Empty;
                            wsRange.Calculate();
                            objXL.Cells[cellRow, cellColumn] = cellText;
                            function_return_value = false;
                        }
                        else
                        {
                            if (CellHasFormula(wsRange))
                            {
                                hasLockedRange = SetValidCalcCell(wsRange);
                            }
                            function_return_value = true;
                        }
                    }
                    else
                    {
                        //need to set a static value because this is all we have.
                        wsRange.Formula = string.Empty;
                        wsRange.Calculate();
                        objXL.Cells[cellRow, cellColumn] = cellText;
                        function_return_value = false;
                    }
                    // Returns false whenever the static text was restored, so callers do not
                    // record the cell for higher totals.
                    return function_return_value;
                }
                // When the values match, the cell is locked and shaded if its formula is a sum or
                // expression, and success is reported.
                if (wasNonMatchingSummationFormula == false)
                {
                    if (CellHasFormula(wsRange))
                    {
                        hasLockedRange = SetValidCalcCell(wsRange);
                    }
                    function_return_value = true;
                }
            }
            else
            {
                //need to be sure this cell is locked
                hasLockedRange = SetValidCalcCell(wsRange);
                function_return_value = true;
            }

            return function_return_value;
        }

        private static bool SetValidCalcCell(Microsoft.Office.Interop.Excel.Range wsRange)
        {
            // Marks a confirmed calculated cell: locked, interior ColorIndex 40 and right aligned.
            // It always returns true, so hasLockedRange becomes true.
            wsRange.Locked = true;
            wsRange.Interior.ColorIndex = 40;
            wsRange.HorizontalAlignment = Microsoft.Office.Interop.Excel.XlHAlign.xlHAlignRight;
            return true;
        }

        private static bool TotalingNonMatchingFields(int lngIndex, int beginRow, System.Collections.Generic.List<udtWorkSheet> udtObjectArray, string newFormula)
        {
            bool Result = false;

            bool noMatchFound = false;
            // Applies only when the formula read back from the cell contains ":".
            if (newFormula.IndexOf(":") > -1)
            {
                //we have a SUM range
                string subTotalColumn = udtObjectArray[lngIndex].wsReplacementField;
                for (int i = 0; i < udtObjectArray.Count; i++)
                {
                    //look for all cells that fit this formula
                    int lngRowTest = udtObjectArray[i].wsGridRow;
                    int lngColTest = udtObjectArray[i].wsGridColumn;
                    string rowFormula = udtObjectArray[i].wsReplacementField;
                    // Considers right-aligned objects with a replacement field in the same column,
                    // from beginRow up to the row above. It returns true as soon as one has a
                    // different replacement field, and also when none qualify; it returns false
                    // only when all qualifying rows match. A total with field "AMT" over rows
                    // "AMT", "AMT" keeps its formula; over "AMT", "QTY" it is replaced.
                    if (lngColTest == udtObjectArray[lngIndex].wsGridColumn && lngRowTest >= beginRow &&
                        lngRowTest < udtObjectArray[lngIndex].wsGridRow && udtObjectArray[i].wsAlign == PageObject.eAlignment.Right && rowFormula.Length > 0)
                    {
                        noMatchFound = true;
                        if (rowFormula != subTotalColumn)
                        {
                            Result = true;
                            break;
                        }
                    }
                }
                if (noMatchFound == false) Result = true;
            }

            return Result;
        }

        private static string FixFormulaErros(string formulaFromGUID)
        {
            string localString = string.Empty;
            localString = formulaFromGUID;
            // Drops one trailing "+" and then one trailing "-", then collapses doubled or mixed
            // signs: "=+C5+-D5+" becomes "=+C5+-D5" and then "=+C5-D5".
            if (localString.EndsWith("+")) { localString = localString.Substring(0, localString.Length - 1); }
            if (localString.EndsWith("-")) { localString = localString.Substring(0, localString.Length - 1); }
            localString = localString.Replace("++", "+");
            localString = localString.Replace("--", "-");
            localString = localString.Replace("+-", "-");
            localString = localString.Replace("-+", "-");
            return localString;
        }

        /// <summary>
        /// Autofits a whole column, reached through its cell in row 1; col is one-based.
        /// </summary>
        private static void AutoFitColumn(Microsoft.Office.Interop.Excel.Worksheet ws, int col)
        {
            ((Microsoft.Office.Interop.Excel.Range)ws.Cells[1, col]).EntireColumn.AutoFit();
        }

        private static bool BeginsWithColumnLetter(string columnA1)
        {
            // Compares the start of an A1 address with the letters stored in _ColumnLetterMatch,
            // so "C14" matches "C".
            int lngLen = _ColumnLetterMatch.Length;
            if ((columnA1.Substring(0, lngLen)) == _ColumnLetterMatch)
            {
                return true;
            }
            return false;
        }

        private static string BuildCellFormula(System.Collections.Generic.List<string> subTotalCells, string columLetter)
        {
            string result = string.Empty;
            // Stores the letter for the predicate, then builds "=SUM(" plus "+address" for each
            // matching entry plus ")". It returns empty when the column has no entries, and
            // callers then set no formula.
            _ColumnLetterMatch = columLetter;
            System.Collections.Generic.List<string> subtotalCellsInColumn = subTotalCells.FindAll(BeginsWithColumnLetter);
            if (subtotalCellsInColumn.Count > 0)
            {
                result = "=SUM(";
                foreach (string item in subtotalCellsInColumn)
                {
                    result = result + "+" + item;
                }
                result += ")";
            }
            return result;
        }

        private static void RemoveColumnFromList(ref System.Collections.Generic.List<string> subTotalCells, string columLetter)
        {
            // Removes every address in this column so the next level does not add them again.
            _ColumnLetterMatch = columLetter;
            subTotalCells.RemoveAll(BeginsWithColumnLetter);
        }

        private static bool ObjIsGUIDFormula(string objGUID)
        {
            bool Result = false;
            // True when the text contains the GlobalValues.CHR167 tag character that delimits
            // references in GUID formulas.
            if (objGUID.IndexOf(GlobalValues.CHR167) > -1)
            {
                Result = true;
            }
            return Result;
        }

        private static string BuildFormulaFromGUID(System.Collections.Generic.List<udtWorkSheet> udtObjectArray, int lngIndex)
        {
            string formula = udtObjectArray[lngIndex].wsObjFormula;
            string localString = formula;
            // CHR172 characters become commas. A reference is written as CHR167, a 32-character
            // id, then CHR167.
            localString = localString.Replace(GlobalValues.CHR172, ",");
            int GUIDTagStart = localString.IndexOf(GlobalValues.CHR167);
            int GUIDTagEnd = localString.IndexOf(GlobalValues.CHR167, GUIDTagStart + 1);

            // Without a second tag character there is nothing to resolve, and the result is empty.
            if (GUIDTagEnd == -1)
            {
                return string.Empty;
            }

            while (GUIDTagStart > -1 && GUIDTagEnd > -1)
            {
                // A tag too close to the end of the string to hold 32 characters is treated as
                // stray. Empty tag pairs are removed, and the formula is abandoned if no tag
                // remains or none was removed.
                if (localString.Length > 32 + GUIDTagStart)
                {
                    string strGUID = localString.Substring(GUIDTagStart + 1, 32);
                    // FindGUIDObj returns 0 for no match, so only a position above 0 counts as
                    // found.
                    int lngGUIDIndex = FindGUIDObj(udtObjectArray, strGUID);
                    if (lngGUIDIndex > 0)
                    {
                        int lngTopValue = udtObjectArray[lngGUIDIndex].wsGridRow;
                        int lngLeftValue = udtObjectArray[lngGUIDIndex].wsGridColumn;
                        string strColumName = GetStandardExcelColumnName(lngLeftValue);
                        string strTargetIdentifier = GlobalValues.CHR167 + strGUID + GlobalValues.CHR167;
                        // Every occurrence of the tagged id is replaced by the referenced object's
                        // A1 address; an object at grid row 12, column 3 becomes "C12". Repeated
                        // references therefore resolve in one step.
                        localString = localString.Replace(strTargetIdentifier, strColumName + lngTopValue.ToString());
                    }
                    else
                    {
                        //remove the formula on this object because the referenced object was removed
                        localString = string.Empty;
                        break;
                    }
                    // Resolution continues with the next remaining tag, if there is one.
                    GUIDTagStart = localString.IndexOf(GlobalValues.CHR167);
                    if (GUIDTagStart == -1)
                    {
                        break;
                    }
                }
                else
                {
                    //we have extra identifiers, remove them
                    string beforeReplace = localString;
                    localString = localString.Replace(GlobalValues.CHR167 + GlobalValues.CHR167, "");
                    if (localString.IndexOf(GlobalValues.CHR167) == -1 || localString == beforeReplace)
                    {
                        localString = string.Empty;
                        break;
                    }
                    GUIDTagStart = localString.IndexOf(GlobalValues.CHR167);
                }
                GUIDTagEnd = localString.IndexOf(GlobalValues.CHR167, GUIDTagStart + 1);
            }
            return localString;
        }

        private static int FindGUIDObj(System.Collections.Generic.List<udtWorkSheet> udtObjectArray, string searchGUID)
        {
            int Result = 0;
            // Linear search for the first object with an equal wsObjGUID; 0 means not found.
            for (int i = 0; i < udtObjectArray.Count; i++)
            {
                if (udtObjectArray[i].wsObjGUID == searchGUID)
                {
                    Result = i;
                    break;
                }
            }
            return Result;
        }

        private static void AddToTopsArray(ref int[,] intTops, int intThisPage, int intTopValue)
        {
            int i = 0;
            int intStartLook = 0;

            // Asks MBArray.ArrayResize for mintLastPage + 1 rows and one more column than before,
            // for every page at once.
            int[] intMyRank = new int[] { mintLastPage + 1, intTops.GetUpperBound(1) + 2 };
            intTops = (int[,])MBArray.ArrayResize(intTops, intMyRank);

            // Finds the first existing slot on this page that holds a larger top. Unused slots
            // hold 0 and never compare larger, so positive tops stay in ascending order, possibly
            // with zero slots in between.
            for (i = 0; i <= intTops.GetUpperBound(1) - 1; i++)
            {
                if (intTopValue < intTops[intThisPage, i])
                {
                    intStartLook = i;
                    break;
                }
            }
            // If a larger top was found, the tail shifts right one slot and the new top goes in;
            // otherwise it goes in the new last slot. A page row of [0, 120, 300] receiving 50
            // becomes [0, 50, 120, 300]; receiving 400 instead, it becomes [0, 120, 300, 400].
            if (i < intTops.GetUpperBound(1))
            {
                for (i = intTops.GetUpperBound(1); i >= intStartLook + 1; i--)
                {
                    intTops[intThisPage, i] = intTops[intThisPage, i - 1];
                }
                intTops[intThisPage, intStartLook] = intTopValue;
            }
            else
            {
                intTops[intThisPage, intTops.GetUpperBound(1)] = intTopValue;
            }
        }

        private static int FindTheRow(int[,] intTops, int intThisPage, int intTopValue)
        {
            int i = 0;
            int rowNumber = 0;
            // Counts positive slots up to and including the one equal to the top, which gives its
            // one-based rank among the distinct tops on that page: for [0, 50, 120, 300], top 120
            // gives 2. A top that is not present gets the count of all positive slots.
            for (i = 0; i <= intTops.GetUpperBound(1); i++)
            {
                if (intTops[intThisPage, i] > 0)
                {
                    rowNumber++;
                    if (intTops[intThisPage, i] == intTopValue)
                    {
                        break;
                    }
                }
            }
            return rowNumber;
        }

        private static void SortTempArray(string strIndexList, ref System.Collections.Generic.List<udtWorkSheet> TempObject, System.Collections.Generic.List<udtWorkSheet> udtObjectArray, int[,] intTops)
        {
            int index = 0;
            int index2 = 0;
            int parsedIndex = 0;
            string sngVal = string.Empty;
            int lngOldColumn = 0;
            int col = 0;
            int maxColIndex = 0;
            int[,] intSort = null;

            // test is the number of listed objects, one tab after each. intSort row 0 holds list
            // positions and row 1 their pages, in slots 1 to test; slot 0 stays 0 as a sentinel
            // for the first comparison.
            int test = MBString.Str_Ins_Cnt(strIndexList, "\t");
            intSort = new int[2, test + 1];
            string tempIndex = strIndexList;
            while (tempIndex.Length > 0)
            {
                parsedIndex = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref tempIndex, "\t"));
                index++;
                intSort[0, index] = parsedIndex;
                intSort[1, index] = udtObjectArray[parsedIndex].wsPage;
            }

            index = 1;
            // Gnome sort by page: swap with the left neighbour and step back while out of order,
            // otherwise step forward. Objects with equal pages keep their relative order.
            while (index <= test)
            {
                if (intSort[1, index] < intSort[1, index - 1])
                {
                    MBNumber.Swp_Num_Lng(ref intSort[0, index], ref intSort[0, index - 1]);
                    MBNumber.Swp_Num_Lng(ref intSort[1, index], ref intSort[1, index - 1]);
                    if (index > 1)
                    {
                        index--;
                    }
                }
                else
                {
                    index++;
                }
            }

            // TempObject is the page-ordered list, now zero-based.
            TempObject = new System.Collections.Generic.List<udtWorkSheet>();
            for (index = 1; index <= test; index++)
            {
                TempObject.Add(udtObjectArray[intSort[0, index]]);
                intSort[0, index] = intSort[0, index];
                intSort[1, index] = TempObject[index - 1].wsTop;
            }
            // A second gnome sort orders by top, swapping only neighbours on the same page, so
            // page groups stay together.
            index = 1;
            while (index < test)
            {
                if (TempObject[index].wsPage == TempObject[index - 1].wsPage)
                {
                    if (TempObject[index].wsTop < TempObject[index - 1].wsTop)
                    {
                        SwapElements(TempObject, index);
                        if (index > 1)
                        {
                            index--;
                        }
                    }
                    else
                    {
                        index++;
                    }
                }
                else
                {
                    index++;
                }
            }

            // A third pass orders objects with the same page and top by left edge, giving reading
            // order.
            index = 1;
            while (index < test)
            {
                if (TempObject[index].wsPage == TempObject[index - 1].wsPage)
                {
                    if (TempObject[index].wsTop == TempObject[index - 1].wsTop)
                    {
                        if (TempObject[index].wsLeft < TempObject[index - 1].wsLeft)
                        {
                            SwapElements(TempObject, index);
                            if (index > 1)
                            {
                                index--;
                            }
                        }
                        else
                        {
                            index++;
                        }
                    }
                    else
                    {
                        index++;
                    }
                }
                else
                {
                    index++;
                }
            }

            // A later object with the same trimmed text loses that text unless it is numeric or
            // formatted, so labels repeated on each page appear once. When the repeated text is
            // "page" (any case), the first occurrence and the object right after it in sorted
            // order are blanked instead. Blanked objects get no grid row below.
            for (index = 0; index < test; index++)
            {
                sngVal = TempObject[index].wsText.Trim();
                for (index2 = index + 1; index2 < test; index2++)
                {
                    if (TempObject[index2].wsText != null && TempObject[index2].wsText.Trim() == sngVal)
                    {
                        if (sngVal.ToLower() != "page")
                        {
                            if (MBString.IsNumeric(TempObject[index2].wsText) == false &&
                               TempObject[index2].wsFormat.Length == 0)
                            {
                                TempObject[index2].wsText = "";
                            }
                        }
                        else
                        {
                            TempObject[index].wsText = "";
                            TempObject[index + 1].wsText = "";
                        }
                    }
                }
            }

            // The grid row is the rank of the object's top among its page's tops (FindTheRow).
            for (index = 0; index < test; index++)
            {
                if (!string.IsNullOrEmpty(TempObject[index].wsText))
                {
                    TempObject[index].wsGridRow = FindTheRow(intTops, TempObject[index].wsPage, TempObject[index].wsTop);
                }
            }

            // Grid columns come from the left edge through GetClosestColumn, so headers and
            // footers use the sorted anchor list built from the detail area.
            for (index = 0; index < test; index++)
            {
                if (!string.IsNullOrEmpty(TempObject[index].wsText) || !string.IsNullOrEmpty(TempObject[index].wsObjFormula) ||
                   mudtReportObjects[parsedIndex].wsIsRightAlignedNumeric)
                {
                    TempObject[index].wsGridColumn = GetClosestColumn(mlngUniqueLeft, TempObject[index].wsLeft);
                }
            }

            //fix overlap
            for (index = 0; index < test; index++)
            {
                // Overlap fix: within a run of consecutive objects on the same grid row, two that
                // map to the same column are separated by moving the one further right over by one
                // column. With lefts 100 and 140 both in column 2, the one at 140 moves to column
                // 3.
                if (TempObject[index].wsText != null)
                {
                    if (TempObject[index].wsText.Length > 0 || !string.IsNullOrEmpty(TempObject[index].wsObjFormula) ||
                       mudtReportObjects[parsedIndex].wsIsRightAlignedNumeric)
                    {
                        lngOldColumn = TempObject[index].wsGridColumn;
                        for (index2 = index + 1; index2 < test; index2++)
                        {
                            if (TempObject[index].wsGridRow != TempObject[index2].wsGridRow) break;
                            if (TempObject[index2].wsGridColumn == lngOldColumn)
                            {
                                if (TempObject[index].wsLeft < TempObject[index2].wsLeft)
                                {
                                    TempObject[index2].wsGridColumn = lngOldColumn + 1;
                                }
                                else
                                {
                                    TempObject[index].wsGridColumn = lngOldColumn + 1;
                                }
                            }
                        }
                    }
                }
            }

            // Objects that share a positive wsLink came from one text split over several lines.
            // All of them take the largest column in the group, and then the link is cleared so
            // the group is handled only once.
            for (index = 0; index < test; index++)
            {
                if (TempObject[index].wsLink > 0)
                {
                    col = TempObject[index].wsLink;
                    maxColIndex = TempObject[index].wsGridColumn;
                    for (index2 = index + 1; index2 < test; index2++)
                    {
                        if (TempObject[index2].wsLink == col && TempObject[index2].wsGridColumn > maxColIndex)
                        {
                            maxColIndex = TempObject[index2].wsGridColumn;
                        }
                    }
                    for (index2 = index; index2 < test; index2++)
                    {
                        if (TempObject[index2].wsLink == col)
                        {
                            TempObject[index2].wsGridColumn = maxColIndex;
                            TempObject[index2].wsLink = 0;
                        }
                    }
                }
            }
        }

        private static void SwapElements(System.Collections.Generic.List<udtWorkSheet> udtObjectArray, int Index)
        {
            // Swaps the object at Index with its left neighbour; Index must be at least 1.
            udtWorkSheet[] tmpPlaceHolder = new udtWorkSheet[2];

            tmpPlaceHolder[0] = udtObjectArray[Index];
            udtObjectArray[Index] = udtObjectArray[Index - 1];
            udtObjectArray[Index - 1] = tmpPlaceHolder[0];
        }

        /// <summary>
        /// Parses one page's lines into objects in the shared list. It returns false after a parse
        /// error (with mstrExcelExportError set) or a user cancel.
        /// </summary>
        private static bool ExcelLoadObjectArray(ReportRows reportPage, ref System.Collections.Generic.List<udtWorkSheet> mudtReportObjects, ref bool blnHaveColumnHeaders,
           ref bool blnDetailFound, ref bool blnThisSheetDone, ref int intLinkNumber, ref bool blnIncrementLink, ref int lngRowNumber, int intPageNumber, ref int lngIndex, ref System.Collections.Generic.List<int> mlngUniqueLeft)
        {
            bool Result = false;
            string myLine = string.Empty;
            enumDataType dataType = enumDataType.eFont;
            string tempLine = string.Empty;
            string tempLine2 = string.Empty;
            string tempLine3 = string.Empty;
            PageObject.eRowType lineType = 0;
            decimal lngColor = 0;

            System.Drawing.ColorConverter colConverter = new System.Drawing.ColorConverter();

            Result = true;

            try
            {
                System.Collections.IEnumerator pageEnum = reportPage.GetEnumerator();
                pageEnum.Reset();

                while (pageEnum.MoveNext())
                {
                    // This gives the UI a chance to repaint, e.g., if the red
                    // stop light has been clicked, the red box will turn gray.
                    System.Windows.Forms.Application.DoEvents();
                    // A click on the stop light ends loading with false.
                    if (PrintingStopLight.IsRed) return false;

                    myLine = pageEnum.Current.ToString();

                    // A marker line such as "-*TEXT*-" or "~*DETAIL*~" names the type of the
                    // object in the current slot, with the two characters at each end stripped. It
                    // also restarts the per-object state machine at the font line.
                    if ((myLine.StartsWith("-*") && myLine.EndsWith("*-")) ||
                       (myLine.StartsWith("~*") && myLine.EndsWith("*~")))
                    {
                        mudtReportObjects[lngIndex].wsType = myLine.Substring(2, myLine.Length - 4);
                        dataType = enumDataType.eFont;
                    }
                    else if (dataType == enumDataType.eEndTag)
                    {
                        // After a text object's text line, any further non-blank line before the
                        // next marker continues that text. The current slot becomes MakeCopy() of
                        // the previous object with its top increased by 1, both share link number
                        // intLinkNumber, and the new line becomes its text. "Net" followed by
                        // "Sales" yields two linked objects that SortTempArray later puts in one
                        // column.
                        if (myLine.Trim().Length > 0)
                        {
                            mudtReportObjects[lngIndex].wsPage = intPageNumber;
                            mudtReportObjects[lngIndex] = mudtReportObjects[lngIndex - 1].MakeCopy();
                            mudtReportObjects[lngIndex].wsTop += 1;
                            mudtReportObjects[lngIndex - 1].wsLink = intLinkNumber;
                            mudtReportObjects[lngIndex].wsLink = intLinkNumber;
                            // Flags that the link number must advance when the next text object
                            // completes. Further continuation lines of the same text keep the same
                            // number.
                            blnIncrementLink = true;
                            mudtReportObjects[lngIndex].wsText = myLine;
                            lngIndex = lngIndex + 1;
                            InitStringReportObjects(ref mudtReportObjects);
                        }
                    }
                    else
                    {
                        // Fields for a TEXT object arrive in order: a font line, a tab-separated
                        // info line, then a text line.
                        mudtReportObjects[lngIndex].wsPage = intPageNumber;
                        if (mudtReportObjects[lngIndex].wsType.ToUpper() == "TEXT")
                        {
                            mudtReportObjects[lngIndex].wsPage = intPageNumber;
                            if (dataType == enumDataType.eFont)
                            {
                                mudtReportObjects[lngIndex].wsFont = myLine;
                                dataType = enumDataType.eInfo;
                            }
                            else if (dataType == enumDataType.eInfo)
                            {
                                myLine = myLine.Trim();
                                // The info line holds size, fore colour, back colour, italic,
                                // bold, underscore, top, left, width, height and alignment. The
                                // first value, read into lngColor, is the size and is converted by
                                // ConvertToVB6FontSize.
                                lngColor = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref myLine, "\t"));
                                mudtReportObjects[lngIndex].wsSize = (decimal)ReportUtilities.ConvertToVB6FontSize((float)lngColor, 1);
                                mudtReportObjects[lngIndex].wsForeColor = POConvert.ToColor(MBString.Str_Nxt_Str(1, ref myLine, "\t"));
                                mudtReportObjects[lngIndex].wsBackColor = POConvert.ToColor(MBString.Str_Nxt_Str(1, ref myLine, "\t"));
                                mudtReportObjects[lngIndex].wsItalic = POConvert.ToBoolean(MBString.Str_Nxt_Str(1, ref myLine, "\t"));
                                mudtReportObjects[lngIndex].wsBold = POConvert.ToBoolean(MBString.Str_Nxt_Str(1, ref myLine, "\t"));
                                mudtReportObjects[lngIndex].wsUnderscore = POConvert.ToBoolean(MBString.Str_Nxt_Str(1, ref myLine, "\t"));
                                mudtReportObjects[lngIndex].wsTop = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref myLine, "\t"));
                                mudtReportObjects[lngIndex].wsLeft = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref myLine, "\t"));
                                mudtReportObjects[lngIndex].wsWidth = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref myLine, "\t"));
                                mudtReportObjects[lngIndex].wsHeight = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref myLine, "\t"));
                                mudtReportObjects[lngIndex].wsAlign = POConvert.ToAlignment(MBString.Str_Nxt_Str(1, ref myLine, "\t"));
                                dataType = enumDataType.eText;
                            }
                            else if (dataType == enumDataType.eText)
                            {
                                // The text completes the object: the index advances to a fresh
                                // blank slot, and loading waits for continuation lines or a
                                // marker.
                                mudtReportObjects[lngIndex].wsText = myLine;
                                dataType = enumDataType.eEndTag;
                                lngIndex = lngIndex + 1;
                                InitStringReportObjects(ref mudtReportObjects);
                                if (blnIncrementLink == true)
                                {
                                    intLinkNumber = intLinkNumber + 1;
                                    blnIncrementLink = false;
                                }
                            }
                        }
                        else if (mudtReportObjects[lngIndex].wsType.ToUpper() == "DETAIL") //Details area
                        {
                            mudtReportObjects[lngIndex].wsPage = intPageNumber;
                            if (dataType == enumDataType.eFont)
                            {
                                mudtReportObjects[lngIndex].wsFont = myLine;
                                dataType = enumDataType.eInfo;
                            }
                            else if (dataType == enumDataType.eInfo)
                            {
                                // Same info-line layout as for text objects; here it positions the
                                // detail area itself.
                                myLine = myLine.Trim();
                                lngColor = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref myLine, "\t"));
                                mudtReportObjects[lngIndex].wsSize = (decimal)ReportUtilities.ConvertToVB6FontSize((float)lngColor, 1);
                                mudtReportObjects[lngIndex].wsForeColor = POConvert.ToColor(MBString.Str_Nxt_Str(1, ref myLine, "\t"));
                                mudtReportObjects[lngIndex].wsBackColor = POConvert.ToColor(MBString.Str_Nxt_Str(1, ref myLine, "\t"));
                                mudtReportObjects[lngIndex].wsItalic = POConvert.ToBoolean(MBString.Str_Nxt_Str(1, ref myLine, "\t"));
                                mudtReportObjects[lngIndex].wsBold = POConvert.ToBoolean(MBString.Str_Nxt_Str(1, ref myLine, "\t"));
                                mudtReportObjects[lngIndex].wsUnderscore = POConvert.ToBoolean(MBString.Str_Nxt_Str(1, ref myLine, "\t"));
                                mudtReportObjects[lngIndex].wsTop = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref myLine, "\t"));
                                mudtReportObjects[lngIndex].wsLeft = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref myLine, "\t"));
                                mudtReportObjects[lngIndex].wsWidth = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref myLine, "\t"));
                                mudtReportObjects[lngIndex].wsHeight = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref myLine, "\t"));
                                mudtReportObjects[lngIndex].wsAlign = POConvert.ToAlignment(MBString.Str_Nxt_Str(1, ref myLine, "\t"));
                                dataType = enumDataType.eText;
                            }
                            else if (dataType == enumDataType.eText)
                            {
                                // Every page with a detail area is recorded for IsHeaderObject.
                                mstrDetailAreaList = mstrDetailAreaList + intPageNumber.ToString() + ",";

                                // Only the first detail area of the sheet is tagged "DETAIL AREA";
                                // FindDetailTop uses its top to tell headers from footers.
                                if (blnDetailFound == false)
                                {
                                    mudtReportObjects[lngIndex].wsType = "DETAIL AREA";
                                    blnDetailFound = true;
                                }

                                // Reads grid lines until the closing "~*DETAIL*~" marker. The
                                // inner loop below consumes each line completely, so an empty line
                                // here means the next line must be fetched.
                                while (myLine.ToUpper() != "~*DETAIL*~")
                                {
                                    if (myLine.Length == 0)
                                    {
                                        pageEnum.MoveNext();
                                        myLine = pageEnum.Current.ToString();
                                    }
                                    mudtReportObjects[lngIndex].wsPage = intPageNumber;
                                    tempLine = myLine;
                                    // The second tab field of a grid line is its row type.
                                    lineType = POConvert.ToRowType(MBString.Str_Nxt_Str(2, ref tempLine, "\t"));
                                    // Any line that is neither a column header nor
                                    // NoTotal_No_subtotal sets blnHaveColumnHeaders. After that,
                                    // column-header lines are blanked and skipped, so only headers
                                    // before the first data line of the sheet survive and headers
                                    // repeated on later pages are dropped.
                                    if (lineType != PageObject.eRowType.ColumnHeader && lineType != PageObject.eRowType.NoTotal_No_subtotal)
                                    {
                                        if (blnHaveColumnHeaders == false)
                                        {
                                            blnHaveColumnHeaders = true;
                                        }
                                    }
                                    else
                                    {
                                        if (lineType == PageObject.eRowType.ColumnHeader)
                                        {
                                            if (blnHaveColumnHeaders == true)
                                            {
                                                myLine = "";
                                            }
                                        }
                                    }

                                    if (myLine.Length > 0 && myLine.ToUpper() != "~*DETAIL*~")
                                    {
                                        int firstObjectSetRow = 0;
                                        int lastObjectSetRow = 0;
                                        // Each pass takes one object off the line and stores it in
                                        // a new slot; detail objects are all given page 1.
                                        while (myLine.Length > 0)
                                        {
                                            lngIndex = lngIndex + 1;
                                            InitStringReportObjects(ref mudtReportObjects);
                                            if (firstObjectSetRow == 0) { firstObjectSetRow = lngIndex; }
                                            lastObjectSetRow = lngIndex;
                                            mudtReportObjects[lngIndex].wsPage = 1;
                                            // A new grid row starts when the next tab comes before
                                            // the next comma, or when there is no comma. The
                                            // leading tab field is then skipped, the row counter
                                            // advances, and the row type and row height are read.
                                            // Otherwise the object continues the previous object's
                                            // row and copies its row, type and height.
                                            if (myLine.IndexOf("\t") + 1 < (myLine.IndexOf(',') + 1) || myLine.IndexOf(',') + 1 == 0)
                                            {
                                                MBString.Str_Nxt_Str(1, ref myLine, "\t");
                                                lngRowNumber = lngRowNumber + 1;
                                                // Rows above 65535 throw, and the catch below turns
                                                // the message into the export error.
                                                if (lngRowNumber > 65535)
                                                {
                                                    throw new Exception("1001, , This report will exceed the maximum number of rows allowed in Excel., , ");
                                                }
                                                mudtReportObjects[lngIndex].wsRow = lngRowNumber;
                                                mudtReportObjects[lngIndex].wsLineType = POConvert.ToRowType(MBString.Str_Nxt_Str(1, ref myLine, "\t"));
                                                mudtReportObjects[lngIndex].wsRowHeight = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref myLine, "\t"));
                                            }
                                            else
                                            {
                                                mudtReportObjects[lngIndex].wsRow = mudtReportObjects[lngIndex - 1].wsRow;
                                                mudtReportObjects[lngIndex].wsLineType = mudtReportObjects[lngIndex - 1].wsLineType;
                                                mudtReportObjects[lngIndex].wsRowHeight = mudtReportObjects[lngIndex - 1].wsRowHeight;
                                            }

                                            // Any Detail or subtotal-level row switches
                                            // CreateExcelFile to its range-sum handling for the
                                            // rest of the export; these flags are reset only at
                                            // the start of ExportToExcel.
                                            switch (mudtReportObjects[lngIndex].wsLineType)
                                            {
                                                case PageObject.eRowType.Detail:
                                                    _HasDetailLineType = true;
                                                    break;
                                                case PageObject.eRowType.Subtotal_NOSPACE:
                                                case PageObject.eRowType.SubTotalSubTotal:
                                                case PageObject.eRowType.TotalSubTotal:
                                                    _HasSubTotalLineType = true;
                                                    break;
                                            }

                                            // The first comma group holds type, top, left, width,
                                            // height, alignment, replacement field, GUID and
                                            // formula, in that order.
                                            tempLine2 = MBString.Str_Nxt_Str(1, ref myLine, "\t");
                                            //'  -Top,Left,Width,Height,Align,replacementField,GUID/ObjFormula,Font/FromTable
                                            mudtReportObjects[lngIndex].wsType = ToObjectType(MBString.Str_Nxt_Str(1, ref tempLine2, ",")).ToString();
                                            mudtReportObjects[lngIndex].wsTop = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref tempLine2, ","));
                                            mudtReportObjects[lngIndex].wsLeft = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref tempLine2, ","));
                                            mudtReportObjects[lngIndex].wsWidth = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref tempLine2, ","));
                                            mudtReportObjects[lngIndex].wsHeight = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref tempLine2, ","));
                                            mudtReportObjects[lngIndex].wsAlign = POConvert.ToAlignment(MBString.Str_Nxt_Str(1, ref tempLine2, ","));
                                            // The replacement field has its GlobalValues
                                            // characters substituted: CHR172 removed, CHR177
                                            // mapped to "^" and CHR167 mapped to "'".
                                            mudtReportObjects[lngIndex].wsReplacementField = MBString.Str_Nxt_Str(1, ref tempLine2, ",");
                                            mudtReportObjects[lngIndex].wsReplacementField = mudtReportObjects[lngIndex].wsReplacementField.Replace(GlobalValues.CHR172, "");
                                            mudtReportObjects[lngIndex].wsReplacementField = mudtReportObjects[lngIndex].wsReplacementField.Replace(GlobalValues.CHR177, "^");
                                            mudtReportObjects[lngIndex].wsReplacementField = mudtReportObjects[lngIndex].wsReplacementField.Replace(GlobalValues.CHR167, "'");
                                            mudtReportObjects[lngIndex].wsObjGUID = MBString.Str_Nxt_Str(1, ref tempLine2, ",");
                                            mudtReportObjects[lngIndex].wsObjFormula = MBString.Str_Nxt_Str(1, ref tempLine2, ",");

                                            // The second comma group holds font, size, italic,
                                            // bold, underline, fore colour and back colour. When
                                            // it is empty, the object inherits all of these from
                                            // the previous slot.
                                            tempLine3 = MBString.Str_Nxt_Str(1, ref myLine, "\t"); //Grid.Text
                                            if (tempLine3.Length > 0)
                                            {
                                                //  -Font,size,Italic,Bold,underline,Fcolor,Bcolor
                                                mudtReportObjects[lngIndex].wsFont = MBString.Str_Nxt_Str(1, ref tempLine3, ",");
                                                lngColor = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref tempLine3, ","));
                                                mudtReportObjects[lngIndex].wsSize = (decimal)ReportUtilities.ConvertToVB6FontSize((float)lngColor, 1);
                                                mudtReportObjects[lngIndex].wsItalic = POConvert.ToBoolean(MBString.Str_Nxt_Str(1, ref tempLine3, ","));
                                                mudtReportObjects[lngIndex].wsBold = POConvert.ToBoolean(MBString.Str_Nxt_Str(1, ref tempLine3, ","));
                                                mudtReportObjects[lngIndex].wsUnderscore = POConvert.ToBoolean(MBString.Str_Nxt_Str(1, ref tempLine3, ","));
                                                mudtReportObjects[lngIndex].wsForeColor = POConvert.ToColor(MBString.Str_Nxt_Str(1, ref tempLine3, ","));
                                                mudtReportObjects[lngIndex].wsBackColor = POConvert.ToColor(MBString.Str_Nxt_Str(1, ref tempLine3, ","));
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

                                            mudtReportObjects[lngIndex].wsText = MBString.Str_Nxt_Str(1, ref myLine, "\t");

                                            // wsType holds ToObjectType's number as a string, so
                                            // it is parsed back for comparison with Field. Only
                                            // field objects keep their text.
                                            if (double.Parse(mudtReportObjects[lngIndex].wsType) != (int)PageObject.eType.Field)
                                            {
                                                mudtReportObjects[lngIndex].wsText = "";
                                            }

                                            // The tail holds the character limit, format,
                                            // print-zero flag, no-print marker "<~>" and no-total
                                            // flag. The format field ends at the next comma, so it
                                            // cannot carry commas; CreateExcelFile maps "|" to ","
                                            // when applying it.
                                            mudtReportObjects[lngIndex].wsCharacters = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref myLine, ",")); //chops the end off
                                            mudtReportObjects[lngIndex].wsFormat = MBString.Str_Nxt_Str(1, ref myLine, ",");
                                            mudtReportObjects[lngIndex].wsPrintZero = POConvert.ToBoolean(MBString.Str_Nxt_Str(1, ref myLine, ","));
                                            if (MBString.Str_Nxt_Str(1, ref myLine, ",") == "<~>")
                                                mudtReportObjects[lngIndex].wsNoPrint = true;
                                            else
                                                mudtReportObjects[lngIndex].wsNoPrint = false;
                                            mudtReportObjects[lngIndex].wsNoTotal = POConvert.ToBoolean(MBString.Str_Nxt_Str(1, ref myLine, "\t"));

                                            // A right-aligned object with a '#' format counts as
                                            // numeric even when its text is empty, so it still
                                            // gets a column and a cell.
                                            if (mudtReportObjects[lngIndex].wsFormat.IndexOf("#") >= 0 && mudtReportObjects[lngIndex].wsAlign == PageObject.eAlignment.Right)
                                            {
                                                mudtReportObjects[lngIndex].wsIsRightAlignedNumeric = true;
                                            }

                                            //Take care of the left position in the grid
                                            if (mudtReportObjects[lngIndex].wsText.Length > 0 || mudtReportObjects[lngIndex].wsObjFormula.Length > 0 || mudtReportObjects[lngIndex].wsIsRightAlignedNumeric)
                                            {
                                                // Objects with something to show register their
                                                // anchor: the left edge for left alignment or grid
                                                // printing, otherwise the right edge. A new anchor
                                                // is added only when none lies within FindMatch's
                                                // tolerance.
                                                if (isGridPrint || mudtReportObjects[lngIndex].wsAlign == PageObject.eAlignment.Left)
                                                {
                                                    if (!FindMatch(mlngUniqueLeft, mudtReportObjects[lngIndex].wsLeft, mudtReportObjects[lngIndex].wsBold))
                                                    {
                                                        mlngUniqueLeft.Add(mudtReportObjects[lngIndex].wsLeft);
                                                    }
                                                }
                                                else
                                                {
                                                    if (!FindMatch(mlngUniqueLeft, mudtReportObjects[lngIndex].wsLeft + mudtReportObjects[lngIndex].wsWidth, mudtReportObjects[lngIndex].wsBold))
                                                    {
                                                        mlngUniqueLeft.Add(mudtReportObjects[lngIndex].wsLeft + mudtReportObjects[lngIndex].wsWidth);
                                                    }
                                                }
                                                // More than 255 anchors stops loading with an error.
                                                if (mlngUniqueLeft.Count > 255)
                                                {
                                                    throw new Exception("1001, , This report will exceed the maximum number of columns allowed in Excel., , ");
                                                }
                                            }
                                        }
                                        // Column-header rows whose objects sit at clearly
                                        // different heights are split into several grid rows.
                                        // After sorting by top, a new row starts whenever a top
                                        // exceeds the previous one by more than 10. Tops 100, 102
                                        // and 130 on row 5 leave the first two on row 5 and move
                                        // the third to row 6, advancing the row counter.
                                        if (mudtReportObjects[lngIndex].wsLineType == PageObject.eRowType.ColumnHeader)
                                        {
                                            int testRow = lngRowNumber;
                                            // List elements are modified in place through the
                                            // indexer, which requires udtWorkSheet to be a
                                            // reference type. Changing wsRow on these array
                                            // entries therefore updates the listed objects.
                                            udtWorkSheet[] rowsToBreakUp = mudtReportObjects.Where(x => x.wsRow == testRow).OrderBy(x => x.wsTop).ToArray();
                                            decimal am = 0;
                                            if (rowsToBreakUp.Length > 1)
                                            {
                                                am = rowsToBreakUp[0].wsTop;
                                                for (int i = 0; i < rowsToBreakUp.Length; i++)
                                                {
                                                    if (rowsToBreakUp[i].wsTop > am + 10)
                                                    {
                                                        lngRowNumber = lngRowNumber + 1;
                                                        testRow++;
                                                        for (int c = i; c < rowsToBreakUp.Length; c++)
                                                        {
                                                            rowsToBreakUp[c].wsRow = testRow;
                                                        }
                                                    }
                                                    am = rowsToBreakUp[i].wsTop;
                                                }
                                            }
                                        }
                                    }
                                }

                                // After the closing marker, the index moves past the last grid
                                // object and a fresh work slot is opened.
                                lngIndex = lngIndex + 1;
                                InitStringReportObjects(ref mudtReportObjects);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any parse error, including the row and column limits, is logged and stored as
                // the export error.
                Log.Exception(ex);
                mstrExcelExportError = ex.Message;
                Result = false;
            }

            return Result;
        }

        /// <summary>
        /// Turns the collected objects into one worksheet: places them on the grid, picks the next
        /// sheet name, creates Excel and the workbook if needed, and writes the cells.
        /// </summary>
        private static string AddExcelSheet(ref System.Collections.Generic.List<int> mlngUniqueLeft, ref System.Collections.Generic.List<udtWorkSheet> mudtReportObjects, ref string strWorkSheet, ref Microsoft.Office.Interop.Excel.ApplicationClass objXL, ref Microsoft.Office.Interop.Excel.Workbook wBook, bool formStartedOver, ref string formulaFailureMessage)
        {
            string Result = string.Empty;
            int lngStuff = 0;
            Microsoft.Office.Interop.Excel.Worksheet objXLActiveSheet = null;

            // Sorting makes anchor positions, and therefore grid columns, increase from left to
            // right; every lookup below depends on it.
            mlngUniqueLeft.Sort();
            // The order matters: detail rows come first, then headers, which push placed rows
            // down, then footers, which start below the mlngDetailRows set by that push.
            if (SetUpDetailArea(mudtReportObjects) == false)
            {
                Result = mstrExcelExportError;
                return Result;
            }
            if (SetUpHeaderObjects(mudtReportObjects) == false)
            {
                Result = mstrExcelExportError;
                return Result;
            }
            if (SetUpFooterObjects(mudtReportObjects, formStartedOver) == false)
            {
                Result = mstrExcelExportError;
                return Result;
            }

            //set the sheet name
            strWorkSheet = NextWorksheet(strWorkSheet);

            // ReSharper disable ExpressionIsAlwaysNull
            if (objXL == null)
            {
                // The application and workbook are created on the first call and reused for later
                // sheets through the ref parameters.
                objXL = new Microsoft.Office.Interop.Excel.ApplicationClass();
            }
            if (wBook == null)
            {
                wBook = objXL.Workbooks.Add(System.Type.Missing);
            }
            Microsoft.Office.Interop.Excel.Sheets sheets = wBook.Worksheets;
            // Selecting the sheet makes it active, which CreateExcelFile relies on when it writes
            // through objXL.Cells.
            objXLActiveSheet = (Microsoft.Office.Interop.Excel.Worksheet)sheets.get_Item(strWorkSheet);
            objXLActiveSheet.Select(System.Type.Missing);

            if (CreateExcelFile(objXL, mudtReportObjects, strWorkSheet, ref formulaFailureMessage) == false)
            {
                Result = mstrExcelExportError;
                return Result;
            }

            // ReSharper restore ExpressionIsAlwaysNull

            lngStuff = strWorkSheet.Length - "sheet".Length;
            // Uses the same number extraction as NextWorksheet. When this sheet's number plus one
            // reaches the workbook's sheet count, a new sheet is added and moved to the end.
            // Writing "Sheet2" into a three-sheet workbook gives 3 >= 3 and adds a fourth sheet.
            if (MBString.Str_Num_Val(strWorkSheet.Substring(strWorkSheet.Length - Math.Min(strWorkSheet.Length, lngStuff))) + 1 >= objXL.Worksheets.Count)
            {
                objXLActiveSheet = (Microsoft.Office.Interop.Excel.Worksheet)wBook.Worksheets.Add(System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing);
                objXLActiveSheet.Move(System.Type.Missing, objXL.Worksheets[objXL.Worksheets.Count]);
            }

            // Empty on success.
            return Result;
        }

        private static void InitStringReportObjects(ref System.Collections.Generic.List<udtWorkSheet> mudtReportObjects)
        {
            // Appends one blank object with all its string fields set to empty, so later Trim,
            // ToUpper and Length calls on unfilled slots do not meet null.
            udtWorkSheet myObject = new udtWorkSheet();
            myObject.wsFont = string.Empty;
            myObject.wsFormat = string.Empty;
            myObject.wsText = string.Empty;
            myObject.wsType = string.Empty;
            myObject.wsReplacementField = string.Empty;
            myObject.wsObjGUID = string.Empty;
            myObject.wsObjFormula = string.Empty;
            mudtReportObjects.Add(myObject);
        }

        private static int ToObjectType(string type)
        {
            // Accepts a type name or its digit, trimmed and case-insensitive; anything else gives
            // 0. The result is stored as a string in wsType.
            switch (type.Trim().ToLower())
            {
                case "text":
                case "1":
                    return (int)PageObject.eType.Field;
                case "box":
                case "2":
                    return (int)PageObject.eType.Box;
                case "line":
                case "3":
                    return (int)PageObject.eType.Line;
                case "picture":
                case "4":
                    return (int)PageObject.eType.Picture;
                case "detail":
                case "5":
                    return (int)PageObject.eType.Detail;

                default:
                    return 0;
            }
        }

        /// <summary>
        /// This code returns the A1 column name.
        /// </summary>
        public static string GetStandardExcelColumnName(int columnNumberOneBased)
        {
            // Bijective base 26: each step takes (n - 1) mod 26 as the letter and divides the rest
            // by 26. For 28, (27 mod 26) = 1 gives "B", then (28 - 1) / 26 = 1 gives "A", so the
            // result is "AB". 26 gives "Z", and 0 or less gives an empty string.
            int dividend = columnNumberOneBased;
            string columnName = String.Empty;

            while (dividend > 0)
            {
                int modulo = (dividend - 1) % 26;
                columnName = Convert.ToChar(65 + modulo).ToString() + columnName;
                dividend = (dividend - modulo) / 26;
            }

            return columnName;
        }

        #endregion

        #endregion

    }
}
