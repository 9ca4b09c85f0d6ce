/*
 * Turns printed report rows into drill-down entries, and holds other report helpers of the partial
 * ReportUtilities class. ProcessDrillDown works out which slice of the printed detail belongs to
 * the page just finished. GetNonCodedDetailRows cuts that slice and finds its first row number,
 * and MiracleWorker receives it. CodedReportMiracleWorker walks printed rows beside their layout
 * rows and registers an entry on the controller for each qualifying field on a page that
 * IsPageInRange accepts. The page window from SetDrillDownPageRange and the mblnForcePage flag are
 * class-level state shared across these calls. The remaining members handle picture drawing,
 * locked-report lookup, shortcut labels, calc-expression formatting and a cached font check.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Text;
using System.Drawing.Printing;

using ZalriRix.StringUtilities;
using ZalriRix.FileUtilities;
using ZalriRix.PrintingUtilities;
using ZalriRix.DateUtilities;
using ZalriRix.PathUtilities;
using ZalriRix.DrillDown;

namespace ZalriRix.ReportManager
{
	public partial class ReportUtilities
	{
        /// <summary>
        /// Draws the image at path scaled into the given rectangle. A path whose second character
        /// is not ':' is treated as relative and prefixed with GlobalValues.RptDrv, so "logo.bmp"
        /// becomes RptDrv + "logo.bmp" while "C:\logo.bmp" is kept. A one-character path is left
        /// unprefixed.
        /// </summary>
        private static void DrawPicture(Graphics gfx, string path, float left, float top, float width, float height)
        {
            if (path.Length > 1)
            {
                if (path[1].ToString() != ":")
                {
                    path = GlobalValues.RptDrv + path;
                }
            }
            try
            {
                gfx.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
                // A missing file is skipped without any message; only load or draw errors reach
                // the message box below.
                if (path.Length > 0 && MBFile.Exist(path))
                {
                    // The using block disposes the image right after drawing, so the file handle
                    // is released.
                    using (Image image = System.Drawing.Image.FromFile(path))
                    {

                        gfx.DrawImage(image, left, top, width, height);
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("ERROR: " + ex.Message);
            }
        }

        /// <summary>
        /// Known colors are returned unchanged. Any other color is rebuilt from its ARGB value,
        /// which gives the same channels but a Color that is not a known or named color.
        /// </summary>
        private static Color SetColorFromPen(Color penColor)
		{
			if (penColor.IsKnownColor)
			{
				return (penColor);
			}
			Color newPenColor = new Color();
			newPenColor = Color.FromArgb(penColor.ToArgb());

			return (newPenColor);
		}




		/// <summary>
		/// Returns true when the listed report lines plus one more text line would not fit in the
		/// detail band. strLinNum is a comma-separated list of indexes into strRptLns, and each
		/// indexed row contributes one numeric tab field to intLinUse. Example: heights 100 and 150
		/// with lngTxtHgt 20 give 270. A band with Height 1000, Top 200 and intPagBtm 50 leaves
		/// 750, so the result is false. If Rpt_Fnd_Det finds no band (0 or less), the result is
		/// false.
		/// </summary>
		public static bool Rpt_Test_Lines(string strLinNum, string[] strRptLns, int lngTxtHgt)
		{
			bool Rpt_Test_Lines = false;
			int intLinNum = 0;
			string strRptLin = String.Empty;
			int intLinUse = 0;
			int intPagBtm = 0;
			int intUseTop = 0;
			int intRowTop = 0;
			while (strLinNum.Length > 0)
			{
				// Str_Nxt_Stx takes the next comma field out of strLinNum through the ref, and
				// that is what ends the loop.
				intLinNum = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref strLinNum, ","));
				strRptLin = strRptLns[intLinNum];
				intLinUse = (int)(intLinUse + MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref strRptLin, "\t")));
			}
			int intBndNumber = Rpt_Fnd_Det(GlobalValues.DspPgn, GlobalValues.ObjDta);
			if (intBndNumber > 0)
			{
				// The height of the printer page minus its printable area, less 1, is the space
				// held back at the page bottom.
				intPagBtm = (int)(PrinterSetup.GetPrinterHeight() - PrinterSetup.GetPrintableAreaHeight() - 1);
				intUseTop = intLinUse + lngTxtHgt;
				intRowTop = GlobalValues.ObjDta[intBndNumber].Height - GlobalValues.ObjDta[intBndNumber].Top - intPagBtm;
				if (intUseTop > intRowTop)
				{
					Rpt_Test_Lines = true;
				}
			}
			return Rpt_Test_Lines;
		}

		/// <summary>
		/// Converts pixels at 96 per inch into hundredths of an inch, truncating the result: 192
		/// gives 200, and 50 gives 52.08, which becomes 52.
		/// </summary>
		private static int ConvertPixels(int pixels)
		{
			return ((int)(((decimal)pixels / 96m) * 100m));
		}
	

        /// <summary>
        /// Hands the printed detail to MiracleWorker split by page. When the report page has moved
        /// past thisPage, or a forced feed is pending, the part belonging to the previous page goes
        /// first with mReportPage one lower. Whatever detail lies past lengthPrintedDetail then
        /// goes as current-page rows. The controller's grid data for subtotalLevel is cleared at
        /// the end on every path.
        /// </summary>
        public static void ProcessDrillDown(int thisPage, int lengthPrintedDetail, string strHeader, string strDetail, string strRPFline,
            ZalriRix.DrillDown.Controller drillDownController, string[] strHeaders, string[] strFieldNames, int subtotalLevel)
        {
            string detailToPass = String.Empty;
            int detailRow = 0;
            bool forcedPageFeed = false;
            mReportPage = CalcProcessing.GetReportPageNumber();
            int thisReportPage = CalcProcessing.GetReportPageNumber();

            // A pending force only counts while the caller is still on the current report page.
            if (thisPage == thisReportPage && mblnForcePage)
            {
                forcedPageFeed = true;
            }

            if (thisPage != thisReportPage || forcedPageFeed)
            {
                // A move of exactly one page, or a forced feed, uses the row layout and the
                // controller's page-feed detail cut after lengthPrintedDetail. Any other change,
                // whether a jump of several pages or a move backwards, takes the else branch
                // instead.
                if ((thisReportPage - thisPage) == 1 || forcedPageFeed)
                {
                    // Only when the two controller strings differ; if they are equal, detailToPass
                    // stays empty and detailRow stays 0 for the MiracleWorker call.
                    if (drillDownController.mstrPrePrintDetail != drillDownController.mstrPageFeedDetail)
                    {
                        detailToPass = GetNonCodedDetailRows(strRPFline, drillDownController.mstrPageFeedDetail, ref detailRow, lengthPrintedDetail);
                    }
                }
                else
                {

                    if (drillDownController.mstrPrePrintDetail != drillDownController.mstrPageFeedPage)
                    {
                        // Here the header acts as the layout, and the page-feed page text is cut
                        // after the header's length.
                        detailToPass = GetNonCodedDetailRows(strHeader, drillDownController.mstrPageFeedPage, ref detailRow, strHeader.Length);
                        // The row number is read from the text up to and including the first
                        // comma. With no comma, the length works out to 0 and the text taken is
                        // empty.
                        detailRow = (int)(MBString.Str_Num_Val(detailToPass.Substring(0, Math.Min(detailToPass.Length, detailToPass.IndexOf(',') + 1))));
                    }
                }

                // MiracleWorker runs while mReportPage is one lower, and the value is restored
                // right after.
                mReportPage = mReportPage - 1;
                MiracleWorker(strRPFline, detailToPass, drillDownController, detailRow, strHeaders, strFieldNames, subtotalLevel);
                mReportPage = mReportPage + 1;

                // The flag is cleared so the forced path runs once. The detail after the header is
                // then passed again as current-page rows.
                if (forcedPageFeed)
                {
                    mblnForcePage = false;
                    detailToPass = GetNonCodedDetailRows(strRPFline, strDetail, ref detailRow, strHeader.Length);
                    MiracleWorker(strRPFline, detailToPass, drillDownController, detailRow, strHeaders, strFieldNames, subtotalLevel);
                    // The whole detail after the header has been passed, so none is left below.
                    lengthPrintedDetail = strDetail.Length;
                }
                else
                {
                    // On a plain page change the current-page pass below starts right after the
                    // header.
                    lengthPrintedDetail = strHeader.Length;
                }               
            }
            else
            {
                // On the same page, a page before the first page of the drill-down range arms the
                // force flag, so the next call for that page takes the forced path.
                if (thisPage < mFirstPage)
                {
                    mblnForcePage = true;
                }
            }

            // Detail past lengthPrintedDetail has not been handed over yet. After a forced feed
            // that length equals strDetail.Length, so this step is skipped.
            if (strDetail.Length > lengthPrintedDetail)
            {
                detailToPass = GetNonCodedDetailRows(strRPFline, strDetail, ref detailRow, lengthPrintedDetail);
                MiracleWorker(strRPFline, detailToPass, drillDownController, detailRow, strHeaders, strFieldNames, subtotalLevel);
            }

            drillDownController.ClearGridData(subtotalLevel);
        }

        /// <summary>
        /// Returns printedRows after its first previousLength characters. previousLength must not
        /// exceed printedRows.Length, or Substring throws. The rows kept by
        /// GetDetailRowsThatGotPrinted are used only to compute rowNumber, which is the line-break
        /// count of the whole text minus the count in the kept rows, plus one. Example: 10 breaks
        /// in printedRows and 3 in worthyRows give rowNumber 8.
        /// </summary>
        public static string GetNonCodedDetailRows(string RPF_Rows, string printedRows, ref int rowNumber, int previousLength)
        {
            string detailRows = "";
            string worthyRows = string.Empty;
            detailRows = printedRows.Substring(previousLength);
            worthyRows = ZalriRix.DrillDown.CalcProcessing.GetDetailRowsThatGotPrinted(RPF_Rows, detailRows);
            rowNumber = MBString.Str_Ins_Cnt(printedRows, GlobalValues.CrtLnf) - MBString.Str_Ins_Cnt(worthyRows, GlobalValues.CrtLnf) + 1;
            return detailRows;
        }

        /// <summary>
        /// Builds a subtitle of the form "title~column header" for fieldName. Entries in fieldNames
        /// and columnHeaders begin with a numeric x position up to '|', followed by the text up to
        /// CHR165. The field's x is matched to the header whose x lies within 3 units, so a field
        /// at 120 matches a header at 118 but not one at 124. Index 0 of both arrays is never
        /// examined. When no header is found, "Drill Down" follows the '~'.
        /// </summary>
        private static string CreateSubtitle(string fieldName, string[] columnHeaders, string[] fieldNames, string ReportTitle)
        {
            StringBuilder sb = new StringBuilder();

            sb.Append(string.Empty);

            int currentLargestX = 0;
            int currentX = 0;

            bool foundSubtitle = false;
            string rawFieldName = string.Empty;
            string headerFld = string.Empty;

            // Everything after the title's first '~' is dropped, so the subtitle always follows
            // exactly one title part.
            if (ReportTitle.IndexOf('~') >= 0)
            {              
                sb = new StringBuilder(ReportTitle.Substring(0, Math.Min(ReportTitle.Length, ReportTitle.IndexOf('~') + 1)));
            }
            else
            {           
                sb = new StringBuilder(ReportTitle + "~");
            }         

            for (int i = 1; i <= fieldNames.GetUpperBound(0); i++)
            {
                foundSubtitle = false;

                rawFieldName = fieldNames[i].Substring(fieldNames[i].IndexOf('|') + 1).Trim();
                rawFieldName = rawFieldName.Substring(0, Math.Min(rawFieldName.Length, rawFieldName.IndexOf(GlobalValues.CHR165)));
                if (fieldName.Trim().ToUpper() == rawFieldName.ToUpper())
                {
                    currentLargestX = (int)(MBString.Str_Num_Val(fieldNames[i].Substring(0, Math.Min(fieldNames[i].Length, fieldNames[i].IndexOf('|') + 1))));
                    // Headers are scanned from the last one down, so when two headers are within 3
                    // units, the one with the higher index wins.
                    for (int j = columnHeaders.GetUpperBound(0); j >= 1; j--)
                    {
                        currentX = (int)(MBString.Str_Num_Val(columnHeaders[j].Substring(0, Math.Min(columnHeaders[j].Length, columnHeaders[j].IndexOf('|') + 1))));
                        if (Math.Abs(currentLargestX - currentX) <= 3)
                        {
                            headerFld = columnHeaders[j].Substring(columnHeaders[j].IndexOf('|') + 1);
                            headerFld = headerFld.Substring(0, Math.Min(headerFld.Length, headerFld.IndexOf(GlobalValues.CHR165)));
                            sb.Append(headerFld);
                            foundSubtitle = true;
                            break;
                        }
                    }
                    // The first field with a matching header ends the search. A name match with no
                    // nearby header lets later fields be tried.
                    if (foundSubtitle)
                    {
                        break;
                    }
                }
            }
            if (sb.ToString().EndsWith("~"))
            {
                sb.Append("Drill Down");
            }
            return sb.ToString();
        }

        /// <summary>
        /// Same as the full overload with subtotal level 0.
        /// </summary>
        public static void MiracleWorker(string Detail, string detailRows, Controller drillDownController, int rowNumber, string[] columnHeaders, string[] fieldNames)
        {
            MiracleWorker(Detail, detailRows, drillDownController, rowNumber, columnHeaders, fieldNames, 0);
        }

        /// <summary>
        /// A page is in range from mFirstPage upward, and mLastPage 0 means there is no upper
        /// limit. With mFirstPage 3 and mLastPage 0, page 2 is out and page 50 is in. With
        /// mLastPage 10, page 11 is out.
        /// </summary>
        private static bool IsPageInRange(int pageNumber)
        {
            bool pageIsInRange = false;

            if (pageNumber >= mFirstPage)
            {
                if (mLastPage == 0 || pageNumber <= mLastPage)
                {
                    pageIsInRange = true;
                }
            }

            return pageIsInRange;
        }

        /// <summary>
        /// Zeroes the report option and all five report check-box globals.
        /// </summary>
        public static void Reset_Report_CheckBoxes_Option()
		{
			GlobalValues.RptOpt = 0;
			GlobalValues.RptCk1 = 0;
			GlobalValues.RptCk2 = 0;
			GlobalValues.RptCk3 = 0;
			GlobalValues.RptCk4 = 0;
			GlobalValues.RptCk5 = 0;

		}

        /// <summary>
        /// Registers drill-down entries for one block of printed rows. detailRows (printed values)
        /// and Detail (layout) are consumed one line at a time in step, so rows pair up by
        /// position. Each layout row and printed row are split on tabs. Each non-empty layout field
        /// before the last one that has a printed counterpart at the same index is tested, and the
        /// type of that field decides whether it qualifies. After each row, a single distinct entry
        /// without hasMultipleDrill is replaced as described below.
        /// </summary>
        public static void CodedReportMiracleWorker(string Detail, string detailRows, ZalriRix.DrillDown.Controller drillDownController, ref int rowNumber, string drillFieldName,
            string worthyFields, string reportRPF, string selectionCriteria, bool hasMultipleDrill, string drillRecordValue)
        {
            string[] strReportFields = null;
            string[] detailFields = null;
            string Line = string.Empty;
            string curDetailRows = string.Empty;
            int fieldType = 0;
            bool createProp = false;
            string drillFieldDescription = string.Empty;
            string rawDetailData = string.Empty;
            int propCount = 0;
            string prevAsOf = string.Empty;
            string prevRaw = string.Empty;
            string fromDetail = string.Empty;

            // With no controller nothing is consumed or created.
            if (drillDownController == null)
            {
                return;
            }

            // Only this report file enables the '*' and dblDollar prefix test below.
            bool rebuildIncomeStatementReport = reportRPF == "70000152.RPF";
            string dblDollar = Convert.ToString('\u0087');

            while (detailRows.Length > 0)
            {

                Line = MBString.Str_Nxt_Str(1, ref detailRows, GlobalValues.CrtLnf);
                curDetailRows = MBString.Str_Nxt_Str(1, ref Detail, GlobalValues.CrtLnf);

                strReportFields = curDetailRows.Split("\t".ToCharArray());
                detailFields = Line.Split("\t".ToCharArray());

                propCount = 0;
                for (int i = 0; i < strReportFields.GetUpperBound(0); i++)
                {
                    if (strReportFields[i].Length > 0 && i <= detailFields.GetUpperBound(0))
                    {
                        //we need to check here to see if the current row of data has a value
                        //if it doesn't, we don't want to create a prop
                        detailFields[i] = detailFields[i].Replace("(", "");
                        detailFields[i] = detailFields[i].Replace("$", "");
                        // Because && binds tighter than ||, the report check pairs only with the
                        // prefix tests. A nonzero value or any drillRecordValue qualifies a field
                        // on its own.
                        if (MBString.Str_Num_Val(detailFields[i]) != 0m || drillRecordValue.Length > 0 ||
                            rebuildIncomeStatementReport  && (detailFields[i].StartsWith("*") || detailFields[i].StartsWith(dblDollar)))
                        {
                            fieldType = (int)CalcProcessing.GetDrillFieldType(strReportFields[i]);

                            createProp = false;
                            // A normal field with no worthy list is judged by
                            // CalcProcessing.FieldIsWorthy; otherwise it must appear in the list.
                            // The description is the layout field unless drillFieldName overrides
                            // it.
                            if (fieldType == (int)CalcProcessing.FieldType.NORMAL)
                            {
                                if (worthyFields.Length == 0)
                                {
                                    // A copy is passed, so the ref parameter cannot change
                                    // strReportFields[i].
                                    string worthyField = strReportFields[i];
                                    createProp = CalcProcessing.FieldIsWorthy(ref worthyField);
                                }
                                else
                                {
                                    createProp = FieldNameInWorthList(strReportFields[i], worthyFields);
                                }
                                // drillFieldDescription is not reset between fields, so a branch
                                // below that leaves it unset keeps the value from an earlier field
                                // or row.
                                drillFieldDescription = strReportFields[i];
                                if (drillFieldName.Length > 0)
                                {
                                    drillFieldDescription = drillFieldName;
                                }
                            }
                            else if (fieldType == (int)CalcProcessing.FieldType.CALC)
                            {
                                // A calc field containing '*' is matched against the worthy list.
                                // drillFieldName becomes its description only when no report file
                                // is given.
                                if (strReportFields[i].IndexOf('*') >= 0)
                                {
                                    createProp = FieldNameInWorthList(strReportFields[i], worthyFields);
                                    if (drillFieldName.Length > 0 && reportRPF.Length == 0)
                                    {
                                        drillFieldDescription = drillFieldName;
                                    }
                                    else if (createProp)
                                    {
                                        drillFieldDescription = strReportFields[i];
                                    }
                                }
                                else
                                {
                                    // Other calc fields are looked up in GlobalValues.RepClc,
                                    // which may also set the description. The worthy list is a
                                    // fallback, and there drillFieldName replaces the description.
                                    createProp = CalcFieldIsWorthy(strReportFields[i], ref drillFieldDescription, GlobalValues.RepClc);
                                    if (!createProp && worthyFields.Length > 0)
                                    {
                                        createProp = FieldNameInWorthList(strReportFields[i], worthyFields);
                                        if (createProp && drillFieldName.Length > 0)
                                        {
                                            drillFieldDescription = drillFieldName;
                                        }
                                    }
                                }
                            }

                            // The page tested against the drill-down range is GlobalValues.RptPgn
                            // + 1.
                            if (createProp && IsPageInRange(GlobalValues.RptPgn + 1))
                            {
                                if (drillRecordValue.Length > 0)
                                {
                                    rawDetailData = drillRecordValue;
                                }
                                else
                                {
                                    rawDetailData = MBString.Str_Num_Val(detailFields[i]).ToString();
                                }

                                // propCount counts distinct entries in this row. The first entry
                                // records prevAsOf and prevRaw; a later one counts only if its
                                // value differs or the first six characters of its description
                                // differ, ignoring case. "Amount A" and "Amount B" share "AMOUNT",
                                // so with equal values they count once.
                                if (propCount > 0)
                                {
                                    if (rawDetailData != prevRaw || drillFieldDescription.ToUpper().Substring(0, Math.Min(drillFieldDescription.ToUpper().Length, 6)) != prevAsOf.ToUpper().Substring(0, Math.Min(prevAsOf.ToUpper().Length, 6)))
                                    {
                                        propCount++;
                                    }

                                }
                                else
                                {
                                    propCount++;
                                    prevAsOf = drillFieldDescription;
                                    prevRaw = rawDetailData;
                                }

                                mPageCounter = GlobalValues.PagNbr;
                                // The left position comes from the printed field two places before
                                // the value.
                                drillDownController.CreateNewProp(drillFieldDescription, rawDetailData,
                                    CalcProcessing.GetLeft(detailFields[i - 2]), CalcProcessing.GetReportPageNumber(),
                                    GlobalValues.PgeWdt, rowNumber, 0, reportRPF, selectionCriteria);
                            }
                        }
                    }
                }

                // When a row yields exactly one distinct entry and multiple drill is off, the last
                // entry is replaced by one built from the first recorded description and value.
                // The replacement uses left 0 and the extra true argument. It is added once, as
                // long as any layout field before the last is NORMAL or CALC.
                if (propCount == 1 && !hasMultipleDrill)
                {
                    drillDownController.RemoveLastProp();
                    for (int j = 0; j < strReportFields.GetUpperBound(0); j++)
                    {
                        fieldType = (int)CalcProcessing.GetDrillFieldType(strReportFields[j]);
                        createProp = false;
                        if (fieldType == (int)CalcProcessing.FieldType.NORMAL|| fieldType == (int)CalcProcessing.FieldType.CALC)
                        {
                            createProp = true;
                        }
                        if (createProp)
                        {
                            drillDownController.CreateNewProp(prevAsOf, prevRaw, 0, CalcProcessing.GetReportPageNumber(), GlobalValues.PgeWdt, rowNumber, 0, reportRPF, selectionCriteria,true);
                            break;
                        }
                    }
                }

            }
        }


        /// <summary>
        /// Same as the full overload with an empty drillRecordValue, so only nonzero values or the
        /// prefix test qualify fields.
        /// </summary>
        public static void CodedReportMiracleWorker(string Detail, string detailRows, ZalriRix.DrillDown.Controller drillDownController, ref int rowNumber, string drillFieldName, string worthyFields, string reportRPF, string selectionCriteria, bool hasMultipleDrill)
        {
            CodedReportMiracleWorker(Detail, detailRows, drillDownController, ref rowNumber, drillFieldName, worthyFields, reportRPF, selectionCriteria, hasMultipleDrill, "");
        }
        /// <summary>
        /// A case-insensitive substring test, so "AMT" also matches a list containing "NETAMT". An
        /// empty fieldName always matches because IndexOf of an empty string returns 0.
        /// </summary>
        private static bool FieldNameInWorthList(string fieldName, string worthyFields)
        {
            bool fieldFoundInWorthyList = false;

            if (worthyFields.ToUpper().IndexOf(fieldName.ToUpper()) >= 0)
            {
                fieldFoundInWorthyList = true;
            }

            return fieldFoundInWorthyList;
        }

        /// <summary>
        /// Finds calcFieldName in reportCalcs and reads that calc's expression from a tab field. An
        /// expression with "CASE(" is never worthy, and one with "SELECT" is judged by
        /// QueryIsWorthy. Otherwise its first field before '.' is put into fieldName and judged by
        /// CalcProcessing.FieldIsWorthy when it is a normal field. fieldName changes only on that
        /// last path.
        /// </summary>
        private static bool CalcFieldIsWorthy(string calcFieldName, ref string fieldName, string reportCalcs)
        {
            bool calcFieldIsWorthy = false;
            string tempString = string.Empty;
            string straTemp004 = string.Empty;

            // pos is 1-based, so 0 means the name was not found.
            int pos = reportCalcs.IndexOf(calcFieldName) + 1;
            if (pos > 0)
            {
                tempString = reportCalcs.Substring(pos - 1);
                straTemp004 = MBString.Str_Nxt_Str(3, ref tempString, "\t").Trim();
                if (straTemp004.ToUpper().IndexOf("CASE(") + 1 == 0)
                {
                    if (straTemp004.ToUpper().IndexOf("SELECT") >= 0)
                    {
                        calcFieldIsWorthy = QueryIsWorthy(straTemp004);
                    }
                    else
                    {
                        // The field is taken from a copy of this calc's expression, which
                        // FieldIsWorthy still reads whole.
                        tempString = straTemp004;
                        fieldName = CalcProcessing.GetNextField(ref tempString, ".");

                        if (CalcProcessing.IsNormalField(fieldName))
                        {
                            calcFieldIsWorthy = CalcProcessing.FieldIsWorthy(ref fieldName, straTemp004);
                        }
                    }
                }
            }
            return calcFieldIsWorthy;
        }

        /// <summary>
        /// Spaces are removed and the text upper-cased, so "if (" and "IF(" are treated alike. Any
        /// IF( makes the query not worthy.
        /// </summary>
        private static bool QueryIsWorthy(string strSQL)
        {
            var sqlString = strSQL.Replace(" ", "").ToUpper();

            if (sqlString.IndexOf("IF(") >= 0)
            {
                return false;
            }
            else
            {
                return true;
            }
        }
        /// <summary>
        /// Splits on the first character of GlobalValues.CrtLnf and returns the piece before the
        /// last one, setting rowNumber to the last index. With three pieces it returns piece 1 and
        /// sets rowNumber to 2. Fewer than two pieces makes the index negative, and the array
        /// access throws.
        /// </summary>
        public static string GetBottomDetailRows(string RPF_Rows, string printedRows, ref int rowNumber)
		{
			string detailRows = string.Empty;
			String[] strRows = printedRows.Split(GlobalValues.CrtLnf[0]);
			detailRows = strRows[strRows.GetUpperBound(0) - 1];
			rowNumber = strRows.GetUpperBound(0);
			return detailRows;

		}

		/// <summary>
		/// Removes the text from periodField up to 6 characters before the next '.' found at least
		/// 12 characters past its start. Example: periodField at index 10 gives period 11, and the
		/// search starts at 23. A '.' at 30 keeps where[0..10) and then where from index 24. When
		/// periodField starts the string, only the tail from end - 6 is kept.
		/// </summary>
		public static string StripDrillDownPeriod(string reportWhere, string periodField)
		{
			int period = reportWhere.IndexOf(periodField) + 1;
			int end = reportWhere.IndexOf(".", Math.Min(reportWhere.Length, period + 12));
			if (period == 1)
			{
				return reportWhere.Substring(end - 6);
			}

			return reportWhere.Substring(0, Math.Min(reportWhere.Length, period - 1)) + reportWhere.Substring(end - 6);

		}
		/// <summary>
		/// Report names are compared upper-cased. NoShortCut is always reset first. The first group
		/// is locked; the second is locked and also sets NoShortCut; one file is not locked but
		/// sets NoShortCut. Any other name returns false with NoShortCut false.
		/// </summary>
		public static bool Rpt_IsReportLocked(string report, ref bool NoShortCut)
		{
			NoShortCut = false;
			switch (report.ToUpper())
			{
				case "01010021.RPF":
				case "01030021.RPF":
				case "01080021.RPF":
				case "02010021.RPF":
				case "02010031.RPF":
				case "02020021.RPF":
				case "02020031.RPF":
				case "02030021.RPF":
				case "02030031.RPF":
				case "02030032.RPF":
				case "02030034.RPF":
				case "02030041.RPF":
				case "02030051.RPF":
				case "02040021.RPF":
				case "02040031.RPF":
				case "02040041.RPF":
				case "02040051.RPF":
				case "02040061.RPF":
				case "02050021.RPF":
				case "02050031.RPF":
				case "02060021.RPF":
				case "02060031.RPF":
				case "02060041.RPF":
				case "02110021.RPF":
				case "02110022.RPF":
				case "02110031.RPF":
				case "02110032.RPF":
				case "03010321.RPF":
				case "03010421.RPF":
				case "03010431.RPF":
				case "03010451.RPF":
				case "03040021.RPF":
				case "03040022.RPF":
				case "03040023.RPF":
				case "03040024.RPF":
				case "03100821.RPF":
				case "03100826.RPF":
				case "03100831.RPF":
				case "03100836.RPF":
				case "04010161.RPF":
				case "04010521.RPF":
				case "04010531.RPF":
				case "04010561.RPF":
				case "04030521.RPF":
				case "04030522.RPF":
				case "04030523.RPF":
				case "04030421.RPF":
				case "05010221.RPF":
				case "05010241.RPF":
				case "05010321.RPF":
				case "05010322.RPF":
				case "05010331.RPF":
				case "05010332.RPF":
				case "05010341.RPF":
				case "05010342.RPF":
				case "05010421.RPF":
				case "05010422.RPF":
				case "05010431.RPF":
				case "05010432.RPF":
				case "05010471.RPF":
				case "05010521.RPF":
				case "05010596.RPF":
				case "05010582.RPF":
				case "05010586.RPF":
				case "05010621.RPF":
				case "05010651.RPF":
				case "05010661.RPF":
				case "05010641.RPF":
				case "05010631.RPF":
				case "05010721.RPF":
				case "05010726.RPF":
				case "05010731.RPF":
				case "05010736.RPF":
				case "05010881.RPF":
				case "05020421.RPF":
				case "05020431.RPF":
				case "05020436.RPF":
				case "05020741.RPF":
				case "05010461.RPF":
				case "05010463.RPF":
				case "05010466.RPF":
				case "05050221.RPF":
				case "06010121.RPF":
				case "06010131.RPF":
				case "06010421.RPF":
				case "06010431.RPF":
				case "06010441.RPF":
				case "06010471.RPF":
				case "06010451.RPF":
				case "06010521.RPF":
				case "06010531.RPF":
				case "06010721.RPF":
				case "06010731.RPF":
				case "06010821.RPF":
				case "06040621.RPF":
				case "06011221.RPF":
				case "06011231.RPF":
				case "06011241.RPF":
				case "06011251.RPF":
				case "06060321.RPF":
				case "06060331.RPF":
				case "06060341.RPF":
				case "06060351.RPF":
				case "06110621.RPF":
				case "06070421.RPF":
				case "06070441.RPF":
				case "06070431.RPF":
				case "07050021.RPF":
				case "07050022.RPF":
				case "10010521.RPF":
				case "10010221.RPF":
				case "10010222.RPF":
				case "10010321.RPF":
				case "10010331.RPF":
				case "10010341.RPF":
				case "10010721.RPF":
				case "11010721.RPF":
				case "99999999.RPF":
				case "01060021.RPF":
				case "01060022.RPF":
				case "01060023.RPF":
				case "01060031.RPF":
				case "02030033.RPF":
				case "02030053.RPF":
				case "02030061.RPF":
				case "02030071.RPF":
				case "02030073.RPF":
				case "02040053.RPF":
				case "02080021.RPF":
				case "02090021.RPF":
				case "03010326.RPF":
				case "03010441.RPF":
				case "03100361.RPF":
				case "04010299.RPF":
				case "04010321.RPF":
				case "04010326.RPF":
				case "04010421.RPF":
				case "04010431.RPF":
				case "04010441.RPF":
				case "04010451.RPF":
				case "04030221.RPF":
				case "04030621.RPF":
				case "04030721.RPF":
				case "04030821.RPF":
				case "04070321.RPF":
				case "06011261.RPF":
				case "06110622.RPF":
				case "05010541.RPF":
				case "05010542.RPF":
				case "05010543.RPF":
				case "05010544.RPF":
				case "05010545.RPF":
				case "05010557.RPF":
				case "05010583.RPF":
				case "05010584.RPF":
				case "05010587.RPF":
				case "05010593.RPF":
				case "05010599.RPF":
				case "05020422.RPF":
				case "05020437.RPF":
				case "05020432.RPF":
				case "05020521.RPF":
				case "05040321.RPF":
				case "05040331.RPF":
				case "06010247.RPF":
				case "06010341.RPF":
				case "06010461.RPF":
				case "06010536.RPF":
				case "06011299.RPF":
				case "13060021.RPF":
				case "13060026.RPF":
				case "06011321.RPF":
				case "06011351.RPF":
				case "10010641.RPF":
				case "06011326.RPF":
				case "06011331.RPF":
				case "06011341.RPF":
				case "06120021.RPF":
				case "08010321.RPF":
				case "08010331.RPF":
				case "09010621.RPF":
				case "10010121.RPF":
				case "09010781.RPF":
				case "09050071.RPF":
				case "10010421.RPF":
				case "10010646.RPF":
				case "10010647.RPF":
				case "10030021.RPF":
				case "11010291.RPF":
				case "11010321.RPF":
				case "11010326.RPF":
				case "11010421.RPF":
				case "11010431.RPF":
				case "11010441.RPF":
				case "11010451.RPF":
				case "12010321.RPF":
				case "12010331.RPF":
				case "12010341.RPF":
				case "12010351.RPF":
				case "12010421.RPF":
				case "12010431.RPF":
				case "12010441.RPF":
				case "70000001.RPF":
				case "70000002.RPF":
				case "70000003.RPF":
				case "70000004.RPF":
				case "70000005.RPF":
				case "70000006.RPF":
				case "70000007.RPF":
				case "70000008.RPF":
				case "70000009.RPF":
				case "70000010.RPF":
				case "70000011.RPF":
				case "70000012.RPF":
				case "70000013.RPF":
				case "70000014.RPF":
				case "70000015.RPF":
				case "70000016.RPF":
				case "70000017.RPF":
				case "70000018.RPF":
				case "70000019.RPF":
				case "70000101.RPF":
				case "70000102.RPF":
				case "70000103.RPF":
				case "70000104.RPF":
				case "70000111.RPF":
				case "70000112.RPF":
				case "70000113.RPF":
				case "70000114.RPF":
				case "70000121.RPF":
				case "70000122.RPF":
				case "70000123.RPF":
				case "70000124.RPF":
				case "70000125.RPF":
				case "70000126.RPF":
				case "70000127.RPF":
				case "70000128.RPF":
				case "70000129.RPF":
				case "70000130.RPF":
				case "70000131.RPF":
				case "70000132.RPF":
				case "70000133.RPF":
				case "70000134.RPF":
				case "70000135.RPF":
				case "70000136.RPF":
				case "70000141.RPF":
				case "70000142.RPF":
				case "70000143.RPF":
				case "70000144.RPF":
				case "70000145.RPF":
				case "70000146.RPF":
				case "70000147.RPF":
				case "70000148.RPF":
				case "70000149.RPF":
				case "70000150.RPF":
				case "70000151.RPF":
				case "70000152.RPF":
				case "13070021.RPF":
				case "13070022.RPF":
				case "13070099.RPF":
					return true;
				case "01020021.RPF":
				case "01050021.RPF":
				case "03030121.RPF":
				case "03030131.RPF":
				case "03030221.RPF":
				case "03030231.RPF":
				case "04070521.RPF":
				case "12040021.RPF":
				case "08040021.RPF":
				case "08050021.RPF":
				case "08060021.RPF":
					NoShortCut = true;
					return true;
				case "01030121.RPF":
					NoShortCut = true;
					return false;
					 
				default:
					return false;
			}
		}

        /// <summary>
        /// Same lookup with NoShortCut discarded.
        /// </summary>
        public static bool Rpt_IsReportLocked(string RpfFle)
        {
            bool NoShortCut = false;
            return Rpt_IsReportLocked(RpfFle, ref NoShortCut);
        }
        /// <summary>
        /// Builds a label number from the numeric values of the three menu strings and the report
        /// name, joined by "-". The report name, with its text up to the first '-' removed, is then
        /// used for the label, the key and the return value. If the values are 2, 3, 1 and 5 and
        /// the rest of the name is "Sales~Monthly", the return is "2-3-1-5 - Sales" and the label
        /// text is "Sales ~ Monthly".
        /// </summary>
        public static string Rpt_Fmt_Shortcut(string Mnu001, string Mnu002, string Mnu003, string ReportName, ref string ShtCutLbl, ref string ShtCutKey)
		{
			string shortcut = string.Empty;
			string lblText = string.Empty;
			string lblNumbr = string.Empty;
			int lblINumbr = 0;
			int itmindex = 0;
			int subIndex = 0;
			int strLen = 0;

			strLen = (int)(MBString.Str_Num_Val(Mnu001));
			subIndex = (int)(MBString.Str_Num_Val(Mnu002));
			itmindex = (int)(MBString.Str_Num_Val(Mnu003));
			lblINumbr = (int)(MBString.Str_Num_Val(ReportName));
			lblNumbr = strLen + "-" + subIndex + "-" + itmindex + "-" + lblINumbr;
			// The return value is discarded; only the change to ReportName through the ref is
			// used.
			MBString.Str_Nxt_Str(1, ref ReportName, "-");

			lblText = ReportName.Replace("~", " ~ ").Trim();
			shortcut = ReportName.Trim();
			ShtCutLbl = lblNumbr + GlobalValues.CrtLnf + lblText;
			ShtCutKey = "R" + lblNumbr + "- " + shortcut + GlobalValues.CHR165 + GlobalValues.RptDrv;

			if (shortcut.IndexOf('~') >= 0)
			{
				return (lblNumbr + " - " + shortcut.Substring(0, Math.Min(shortcut.Length, shortcut.IndexOf('~'))));
			}
			else
			{
				return (lblNumbr + " - " + shortcut);
			}
		}


		/// <summary>
		/// Repeats until no double space is left, trimming the ends on each pass: "a    b " becomes
		/// "a  b" and then "a b". Input with no double space is returned untrimmed, so "a b " stays
		/// as it is.
		/// </summary>
		public static string RemoveExtraSpacesFromLineData(string lineData)
		{
			while (lineData.IndexOf("  ") >= 0)
			{
				lineData = lineData.Replace("  ", " ").Trim();

			}

			return lineData;
		}


		/// <summary>
		/// Line breaks become '|' and '&amp;' is removed. Text containing CHR165 is further reduced
		/// by StripOutDisplayedName, and empty input is returned as is.
		/// </summary>
		public static string FormatCalcExpression(string calc)
        {
            if (calc.Length > 0)
            {
                calc = calc.Replace(GlobalValues.CrtLnf, "|");
                calc = calc.Replace("&", "");
                if (calc.Contains(GlobalValues.CHR165))
                {
                    calc = StripOutDisplayedName(calc);
                }
            }
            return calc;
        }

        /// <summary>
        /// Rebuilds each record from the text before CHR165 followed by the two tab fields after
        /// the next one, each followed by a tab. The tab field right after CHR165 is skipped. The
        /// loop runs until calc has been consumed through the refs.
        /// </summary>
        private static string StripOutDisplayedName(string calc)
        {
            StringBuilder sb = new StringBuilder();

            while (calc.Length > 0)
            {
                sb.Append(MBString.Str_Nxt_Stx(ref calc, GlobalValues.CHR165));
                sb.Append("\t");
                MBString.Str_Nxt_Stx(ref calc, "\t");                               
                sb.Append(MBString.Str_Nxt_Stx(ref calc, "\t"));
                sb.Append("\t");
                sb.Append(MBString.Str_Nxt_Stx(ref calc, "\t"));
                sb.Append("\t");

            }

            return sb.ToString();
        }

        /// <summary>
        /// A lastPage of 0 means no upper limit, as IsPageInRange reads it.
        /// </summary>
        public static void SetDrillDownPageRange(int firstPage, int lastPage)
        {
            mFirstPage = firstPage;
            mLastPage = lastPage;
        }

        /// <summary>
        /// Only fonts that are found are cached in _testedFonts, so a missing name rescans the
        /// installed families on every call. Names are compared exactly, including case.
        /// </summary>
        public static bool FontIsInstalled(string fontName)
        {
            if (_testedFonts.Contains(fontName))
            {
                return true;
            }

            System.Drawing.Text.InstalledFontCollection fontCollection = new InstalledFontCollection();
            bool fontIsInstalled = false;
            for (int index = 0; index < fontCollection.Families.Length; index++)
            {
                if (fontCollection.Families[index].Name == fontName)
                {
                    fontIsInstalled = true;
                    _testedFonts.Add(fontName);
                    break;
                }
            }
            return fontIsInstalled;
        }

        /// <summary>
        /// Passes GlobalValues.IsCanadaVersion as the fourth argument of the MBString helper of the
        /// same name.
        /// </summary>
        public static string GetUserDefOrLocalizedDataIfExists(string libraryDef, string userDef, string canadaDef)
        {
            return MBString.GetUserDefOrLocalizedDataIfExists(libraryDef, userDef, canadaDef, GlobalValues.IsCanadaVersion);      
        }
    }
}
