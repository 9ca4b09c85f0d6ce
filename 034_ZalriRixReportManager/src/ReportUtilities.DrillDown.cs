/*
 * Turns printed report text into drill-down hotspots. It pairs the detail-line definitions of a
 * report with the rows that were actually printed and finds the fields marked as drillable. Each
 * value that passes its tests is registered with a Controller through CreateNewProp, keyed by
 * page, row and left position. ProcessDrillDown works out which slice of printed detail belongs to
 * which page, cuts it with GetNonCodedDetailRows and hands it to MiracleWorker;
 * CodedReportMiracleWorker does the same pairing for coded reports using a worthy-field list and
 * calc expressions. The calls share static state (mReportPage, mblnForcePage, mFirstPage,
 * mLastPage and GlobalValues), so page numbers and ranges must be set before they run.
 */
namespace ZalriRix.ReportManager
{
    using ZalriRix.DateUtilities;
    using ZalriRix.DrillDown;
    using ZalriRix.FileUtilities;
    using ZalriRix.PrintingUtilities;
    using ZalriRix.StringUtilities;
    using System;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Text;
    using System.Windows.Forms;
    using Sage.Diagnostics;

    public partial class ReportUtilities
    {
        /// <summary>
        /// Draws the image file scaled into the given rectangle; an empty path, or one MBFile.Exist
        /// rejects, draws nothing. Exceptions are logged and shown in a message box instead of
        /// being thrown, so the caller carries on.
        /// </summary>
        private static void DrawPicture(Graphics gfx, string path, float left, float top, float width, float height)
        {
            try
            {
                // The smoothing mode is set on the caller's Graphics object and stays set after
                // this method returns.
                gfx.SmoothingMode = SmoothingMode.HighQuality;
                if ((path.Length > 0) && MBFile.Exist(path))
                {
                    Image image = Image.FromFile(path);

                    gfx.DrawImage(image, left, top, width, height);
                    // Image.FromFile keeps the file open until the image is disposed, so the image
                    // is released right after drawing.
                    image.Dispose();
                }
            }
            catch (Exception e1)
            {
                Log.Exception(e1, "", "");
                MessageBox.Show("ERROR: " + e1.Message);
            }
        }
        /// <summary>
        /// Known colors are returned unchanged; any other color is rebuilt from its ARGB value,
        /// giving an unnamed color with the same channels.
        /// </summary>
        private static Color SetColorFromPen(Color penColor)
        {
            if (!penColor.IsKnownColor)
            {
                return Color.FromArgb(penColor.ToArgb());
            }
            return penColor;
        }

        /// <summary>
        /// Returns true when the listed report lines plus lngTxtHgt would not fit in the space left
        /// in the detail object that Rpt_Fnd_Det finds for the displayed page. strLinNum is a comma
        /// list of indexes into strRptLns, and each indexed line supplies its height from a
        /// tab-separated field.
        /// </summary>
        public static bool Rpt_Test_Lines(string strLinNum, string[] strRptLns, int lngTxtHgt)
        {
            bool exceedsPage = false;
            int index = 0;
            string lineText = string.Empty;
            int totalHeight = 0;
            int margin = 0;
            int neededHeight = 0;
            int availableHeight = 0;
            while (strLinNum.Length > 0)
            {
                index = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref strLinNum, ","));
                lineText = strRptLns[index];
                // The height is the tab field that Str_Nxt_Str picks with index 3, read as a
                // number and truncated to int as it is added.
                totalHeight = (int)(totalHeight + MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref lineText, "\t")));
            }
            // When no detail object is found (index 0 or less), the method returns false whatever
            // the line heights are.
            int detailIndex = Rpt_Fnd_Det(GlobalValues.DspPgn, GlobalValues.ObjDta);
            if (detailIndex > 0)
            {
                // The margin is the printer height minus its printable height, minus 1; for
                // example 1100 and 1050 give 49.
                margin = (int)(PrinterSetup.GetPrinterHeight() - PrinterSetup.GetPrintableAreaHeight() - 1f);
                neededHeight = totalHeight + lngTxtHgt;
                // Available space is the detail object's Height minus its Top, less the margin.
                // With Height 1000, Top 200 and margin 49 it is 751, so 700 of lines plus 60 of
                // text (760) exceeds the page.
                availableHeight = GlobalValues.ObjDta[detailIndex].Height - GlobalValues.ObjDta[detailIndex].Top;
                availableHeight -= margin;
                if (neededHeight > availableHeight)
                {
                    exceedsPage = true;
                }
            }
            
            return exceedsPage;
        }

        /// <summary>
        /// Scales by 100/96 in decimal arithmetic and truncates toward zero: 48 gives 50, and 100
        /// gives 104 (from 104.17).
        /// </summary>
        private static int ConvertPixels(int pixels)
        {
            return (int)(pixels / 96m * 100m);
        }

        /// <summary>
        /// Splits a block of printed detail across a page break. thisPage is compared with the page
        /// CalcProcessing reports now. If they are equal and no forced split is pending, only the
        /// part of strDetail past lengthPrintedDetail is processed. If the page moved on, the rows
        /// that went to the earlier page are processed first, under the decremented page number,
        /// and the rest are processed on the current page. Grid data for subtotalLevel is cleared
        /// at the end in every case.
        /// </summary>
        public static void ProcessDrillDown(int thisPage, int lengthPrintedDetail, string strHeader, string strDetail, string strRPFline, Controller drillDownController, string[] strHeaders, string[] strFieldNames, int subtotalLevel)
        {
            string realLastRows = string.Empty;
            int startingDetailLine = 0;
            bool forcePage = false;
            // MiracleWorker stamps each hotspot with mReportPage, so it is set to the current page
            // here and lowered around the call for the earlier page.
            mReportPage = CalcProcessing.GetReportPageNumber();
            int reportPage = CalcProcessing.GetReportPageNumber();
            // mblnForcePage is raised below when a page before mFirstPage is seen; on an unchanged
            // page it forces the split path.
            if ((thisPage == reportPage) && mblnForcePage)
            {
                forcePage = true;
            }
            if ((thisPage != reportPage) || forcePage)
            {
                // A move of exactly one page (or a forced split) takes the page-feed detail after
                // lengthPrintedDetail. It is used only when that snapshot differs from the
                // pre-print one; otherwise realLastRows stays empty and the earlier-page pass adds
                // nothing.
                if (((reportPage - thisPage) == 1) || forcePage)
                {
                    if (drillDownController.mstrPrePrintDetail != drillDownController.mstrPageFeedDetail)
                    {
                        realLastRows = GetNonCodedDetailRows(strRPFline, drillDownController.mstrPageFeedDetail, ref startingDetailLine, lengthPrintedDetail);
                    }
                }
                else if (drillDownController.mstrPrePrintDetail != drillDownController.mstrPageFeedPage)
                {
                    // A move of more than one page takes the page-feed page text after the header
                    // instead.
                    realLastRows = GetNonCodedDetailRows(strHeader, drillDownController.mstrPageFeedPage, ref startingDetailLine, strHeader.Length);
                    // The starting row is then read from the text up to and including the first
                    // comma of those rows, replacing the row count GetNonCodedDetailRows produced.
                    startingDetailLine = (int)MBString.Str_Num_Val(realLastRows.Substring(0, Math.Min(realLastRows.Length, realLastRows.IndexOf(',') + 1)));
                }
                // Hotspots for rows that landed on the earlier page get that page's number; the
                // increment after the call restores the current page for the steps that follow.
                mReportPage--;
                MiracleWorker(strRPFline, realLastRows, drillDownController, startingDetailLine, strHeaders, strFieldNames, subtotalLevel);
                mReportPage++;

                // On a forced split the flag is cleared, and everything in strDetail after the
                // header is processed again on the current page.
                if (forcePage)
                {
                    mblnForcePage = false;
                    realLastRows = GetNonCodedDetailRows(strRPFline, strDetail, ref startingDetailLine, strHeader.Length);
                    MiracleWorker(strRPFline, realLastRows, drillDownController, startingDetailLine, strHeaders, strFieldNames, subtotalLevel);
                    // The whole detail after the header has been passed, so none is left below.
                    lengthPrintedDetail = strDetail.Length;
                }
                else
                {
                    // Only the header counts as printed, so the final step below processes the
                    // rest of strDetail on the current page.
                    lengthPrintedDetail = strHeader.Length;
                }
            }
            else if (thisPage < mFirstPage)
            {
                mblnForcePage = true;
            }
            // Any detail past the printed length is processed on the current page. For example,
            // with strDetail 500 characters long and 320 already handled, the last 180 are passed
            // on.
            if (strDetail.Length > lengthPrintedDetail)
            {
                realLastRows = GetNonCodedDetailRows(strRPFline, strDetail, ref startingDetailLine, lengthPrintedDetail);
                MiracleWorker(strRPFline, realLastRows, drillDownController, startingDetailLine, strHeaders, strFieldNames, subtotalLevel);
            }
            // Runs on every path, so grid data for this subtotal level never carries into the next
            // call.
            drillDownController.ClearGridData(subtotalLevel);
        }
        /// <summary>
        /// Returns printedRows after its first previousLength characters. rowNumber is set to the
        /// number of lines in printedRows minus the lines in the rows CalcProcessing says were
        /// printed as detail: 10 separators (11 lines) minus 4 gives row 7. previousLength must not
        /// exceed printedRows' length, or Substring throws.
        /// </summary>
        public static string GetNonCodedDetailRows(string RPF_Rows, string printedRows, ref int rowNumber, int previousLength)
        {
            string realLastRows = string.Empty;

            realLastRows = printedRows.Substring(previousLength);
            string printedDetailRows = CalcProcessing.GetDetailRowsThatGotPrinted(RPF_Rows, realLastRows);
            rowNumber = (MBString.Str_Ins_Cnt(printedRows, GlobalValues.CrtLnf) + 1) - MBString.Str_Ins_Cnt(printedDetailRows, GlobalValues.CrtLnf);
            return realLastRows;
        }
        /// <summary>
        /// Walks the definition lines in Detail and the printed rows in detailRows in step, with
        /// each line split on tabs. When a definition has two or more columns, its first column is
        /// the key that both sides must agree on. A first pass tags each data field and appends its
        /// drill target; a second pass creates a hotspot for each tagged field whose printed value
        /// is non-zero. rowNumber is a value parameter, so the caller's count does not change.
        /// </summary>
        public static void MiracleWorker(string Detail, string detailRows, Controller drillDownController, int rowNumber, string[] columnHeaders, string[] fieldNames, int subtotalLevel)
        {
            
            string printLineFields;
            string printLineDef;
            string anyField=string.Empty;
            string anyValue = string.Empty;
            string tag;
            string drillField = string.Empty;
            string targetValue = string.Empty;
            string sentWhere = string.Empty;
			string[] lineFields = null;
			string[] lineValues = null;

			// Nothing is recorded without a controller, or when the next report page (RptPgn + 1)
			// lies outside mFirstPage to mLastPage.
			if ((drillDownController == null) || !IsPageInRange(GlobalValues.RptPgn + 1))
			{
			    return;
			}
			subtotalLevel = (int)MBString.Str_Num_Val(subtotalLevel.ToString());
			// The loop ends when printed rows run out; Detail normally gives up one line per row,
			// and more while keys are being aligned.
			while (detailRows.Length > 0)
			{
			    printLineDef = MBString.Str_Nxt_Str(1, ref Detail, GlobalValues.CrtLnf);
				lineFields = printLineDef.Split('\t');
				printLineFields = MBString.Str_Nxt_Str(1, ref detailRows, GlobalValues.CrtLnf);
				lineValues = printLineFields.Split('\t');
				if (lineFields.GetUpperBound(0) > 0)
				{
					// While keys differ, the side whose key sorts first by string CompareTo moves
					// on. With definition keys "A" then "C" and a row keyed "C", "A" is skipped.
					// If either side runs out, the whole method returns, so later rows get no
					// hotspots.
					while (lineFields[0] != lineValues[0])
					{
						if (lineFields[0].CompareTo(lineValues[0]) < 0)
						{
							if (Detail.Length > 0)
							{
							    printLineDef = MBString.Str_Nxt_Str(1, ref Detail, GlobalValues.CrtLnf);
								lineFields = printLineDef.Split('\t');
							}
							else
							{
								return;
							}
						}
						else if (detailRows.Length > 0)
						{
						    printLineFields = MBString.Str_Nxt_Str(1, ref detailRows, GlobalValues.CrtLnf);
							lineValues = printLineFields.Split('\t');
						}
						else
						{
							return;
						}
					}
				}
				// The loop bound is the upper bound, not the length, so the last tab column is
				// never tagged or checked.
				for (int i = 0; i < lineFields.GetUpperBound(0); i++)
				{
					if (CalcProcessing.IsDataAnyField(lineFields[i]))
					{
					    tag = CalcProcessing.GetWorthinessTag(drillDownController, lineFields[i]);
						lineFields[i] = lineFields[i] + tag;
						// For this tag the field becomes its 13-character name, the tag at index
						// 13, and then the drill target from GetFieldToDrillTo.
						if (tag == GlobalValues.CHR165)
						{
						    drillField = string.Empty;
						    drillField = CalcProcessing.GetFieldToDrillTo(drillDownController, lineFields[i].Substring(0, Math.Min(lineFields[i].Length,13)));
							lineFields[i] += drillField;
							// anyField is not reset between rows, so it holds the first tagged
							// field with '.' at index 6 seen in the whole call. It takes the last
							// 13 characters (the drill target) when the field is longer than 14,
							// else its first 13, and anyValue takes that column's printed value.
							if (anyField == "")
							{
								if (lineFields[i][6].ToString() == ".")
								{
									if (lineFields[i].Length > 14)
									{
									    anyField = lineFields[i].Substring(lineFields[i].Length - Math.Min(lineFields[i].Length,13));
                                    }
									else{
									    anyField = lineFields[i].Substring(0, Math.Min(lineFields[i].Length,13));
								    }
								    if (i <= lineValues.GetUpperBound(0))
									{
										anyValue = lineValues[i];
									}
								}
							}
						}
					}
				}
				// The second pass reads the tag character at index 13 that the first pass
				// appended.
				for (int j = 0; j < lineFields.GetUpperBound(0); j++)
				{
					if (lineFields[j].Length >= 14)
					{
							tag = lineFields[j][13].ToString();
						// A CHR163-tagged field records a hotspot for the remembered anyField and
						// anyValue at left 0, with the true flag, provided anyValue is non-zero.
						if (tag == GlobalValues.CHR163)
						{
							if (MBString.Str_Num_Val(anyValue) != decimal.Zero)
							{
								drillDownController.CreateNewProp(anyField, anyValue, 0, mReportPage, GlobalValues.PgeWdt, rowNumber, subtotalLevel, "", "", true, drillDownController.rowType);
							}
						}
						else if ((tag == GlobalValues.CHR165) && (j <= lineValues.GetUpperBound(0)))
						{
							// "$" is removed first so that currency text still reads as a number
							// in the zero test and in the stored value.
							lineValues[j] = lineValues[j].Replace("$", "");
							if (MBString.Str_Num_Val(lineValues[j]) != decimal.Zero)
							{
							    // As with anyField, the target is the appended drill target when
							    // the field is longer than 14, otherwise the field's own
							    // 13-character name.
							    if (lineFields[j].Length > 14)
							    {
							        targetValue = lineFields[j].Substring(lineFields[j].Length - Math.Min(lineFields[j].Length,13));
							    }
							    else
							    {
							        targetValue = lineFields[j].Substring(0, Math.Min(lineFields[j].Length,13));
							    }
							    // This target records a hotspot only when its printed value reads
							    // as a date, and the raw date text is stored rather than a number.
							    if (targetValue.ToLower() == "dlypyr.paydte")
			{
									if (MBDate.MbIsDate(lineValues[j]))
									{
										// The left position is read from column j - 2, which
										// exists only when j is at least 2.
										drillDownController.CreateNewProp(targetValue, lineValues[j], CalcProcessing.GetLeft(lineValues[j -2]), mReportPage, GlobalValues.PgeWdt, rowNumber, subtotalLevel, "", "", false, drillDownController.rowType);
									}
							    }
							    else
			{
				// The subtitle is rebuilt for each hotspot, so the controller keeps the one built
				// for the last target handled.
				drillDownController.mstrSubtitle = CreateSubtitle(targetValue, columnHeaders, fieldNames, GlobalValues.RepTtl);
				drillDownController.CreateNewProp(targetValue, MBString.Str_Num_Val(lineValues[j]).ToString(), CalcProcessing.GetLeft(lineValues[j -2]), mReportPage, GlobalValues.PgeWdt, rowNumber, subtotalLevel, "", sentWhere, false, drillDownController.rowType);
			}
							}
						}
					}
				}
				// Advances once per loop pass; printed rows skipped while aligning keys are not
				// counted.
				rowNumber++;
			}
		}
        /// <summary>
        /// Builds "title part~column header" for the drill target. The title part is ReportTitle up
        /// to and including its first '~', or the whole title with '~' added. fieldNames and
        /// columnHeaders entries are "offset|name" with a CHR165 marker after the name, and index 0
        /// of both arrays is skipped. For example, a matching field at offset 40 with headers at
        /// offsets 10 and 42 takes the header at 42 (a difference of 2), giving "Sales~" plus that
        /// header. When no header matches, "Drill Down" is appended.
        /// </summary>
        private static string CreateSubtitle(string fieldName, string[] columnHeaders, string[] fieldNames, string ReportTitle)
        {
            StringBuilder subTitle = new StringBuilder();
            subTitle.Append(string.Empty);

            int fieldNameOffset = 0;

            int columnHeaderOffset = 0;

            bool headerNameFound = false;

            string currentFieldName = string.Empty;

            string header = string.Empty;

            if(ReportTitle.IndexOf('~') >= 0)
            {
                subTitle = new StringBuilder(ReportTitle.Substring(0,Math.Min(ReportTitle.Length,(ReportTitle.IndexOf('~') + 1))));
            }
            else
            {
                subTitle = new StringBuilder(ReportTitle + "~");
            }

            for (int i = 1; i <= fieldNames.GetUpperBound(0); i++)
            {
                headerNameFound = false;

                // The field name is the text after '|', trimmed and cut at the first CHR165
                // marker; the match ignores case and surrounding spaces.
                currentFieldName = fieldNames[i].Substring(fieldNames[i].IndexOf('|')+ 1).Trim();

                currentFieldName = currentFieldName.Substring(0,Math.Min(currentFieldName.Length,currentFieldName.IndexOf(GlobalValues.CHR165)));

                if(fieldName.Trim().ToUpper() == currentFieldName.ToUpper())
                {
                    // The offset is read from the text up to and including '|'.
                    fieldNameOffset = (int)MBString.Str_Num_Val(fieldNames[i].Substring(0,Math.Min(fieldNames[i].Length,fieldNames[i].IndexOf('|') + 1)));

                    // Headers are scanned from last to first, so when two lie within 3 of the
                    // field's offset, the later one in the array wins.
                    for(int j = columnHeaders.GetUpperBound(0); j >= 1; j--)
                    {
                        columnHeaderOffset = (int)MBString.Str_Num_Val(columnHeaders[j].Substring(0,Math.Min(columnHeaders[j].Length,columnHeaders[j].IndexOf('|') + 1)));

                        if(Math.Abs(fieldNameOffset - columnHeaderOffset) <= 3 )
                        {
                            header = columnHeaders[j].Substring(columnHeaders[j].IndexOf('|') + 1);

                            header = header.Substring(0,Math.Min(header.Length,header.IndexOf(GlobalValues.CHR165)));
                            subTitle.Append(header);
                            headerNameFound = true;
                            break;
                        }
                    }
                    // Only the first matching field name is used, even if it finds no header.
                    if(headerNameFound)
                    {
                        break;
                    }

                }
            }
            if (subTitle.ToString().EndsWith("~"))
            {
                subTitle.Append("Drill Down");
            }

            return subTitle.ToString();
        }

        /// <summary>
        /// Same as the main overload, with subtotal level 0.
        /// </summary>
        public static void MiracleWorker(string Detail, string detailRows, Controller drillDownController, int rowNumber, string[] columnHeaders, string[] fieldNames)
        {
            MiracleWorker(Detail, detailRows, drillDownController, rowNumber, columnHeaders, fieldNames, 0);
        }

        /// <summary>
        /// True when pageNumber is at least mFirstPage and mLastPage is either 0 (no upper limit)
        /// or not below it. With first 3 and last 0, page 5 is in range and page 2 is not.
        /// </summary>
        private static bool IsPageInRange(int pageNumber)
        {
            bool pageInRange = false;

            if(pageNumber >= mFirstPage)
            {
                if((mLastPage == 0) || (pageNumber <= mLastPage))
                {
                    pageInRange = true;
                }
            }

            return pageInRange;
        }

        /// <summary>
        /// Puts the report option and all five check-box values back to 0.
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
        /// Pairs each printed row with the next definition line in order, with no key alignment. A
        /// field is considered when its non-empty definition has a value that is non-zero, or when
        /// drillRecordValue is given, or, for the one report file named below, when the value
        /// starts with '*' or the delimiter character. Worthiness depends on the field type from
        /// GetDrillFieldType. Each worthy field on an in-range page records a hotspot, and
        /// rowNumber is passed on unchanged.
        /// </summary>
        public static void CodedReportMiracleWorker(string Detail, string detailRows, Controller drillDownController, ref int rowNumber, string drillFieldName, string worthyFields, string reportRPF, string selectionCriteria, bool hasMultipleDrill, string drillRecordValue)
        {
            string[] lineFields = null;
            string[] lineValues = null;
            string printLineFields = string.Empty;
            string printLineDef = string.Empty;
            int fieldType = 0;
            bool isFieldWorthy = false;
            string worthyFieldName = string.Empty;
            int rowsOnPrintCodedFieldsForSC = 0;
            string rememberDrillValue = string.Empty;
            string rememberDrillFieldName = string.Empty;
            string val = string.Empty;
            string retValue = string.Empty;
			if (drillDownController == null)
			{
			    return;
			}
            // Only this one report file name enables the extra leading-character test.
            bool reportNosePicker = reportRPF == "70000152.RPF";
            // A one-character string used as a second leading marker beside '*'.
            string reportNoseDelimiter = Convert.ToString('\u0087');
            while (detailRows.Length > 0)
			{
			    printLineFields = MBString.Str_Nxt_Str(1, ref detailRows, GlobalValues.CrtLnf);
			    printLineDef = MBString.Str_Nxt_Str(1, ref Detail, GlobalValues.CrtLnf);
				lineFields = printLineDef.Split('\t');
				lineValues = printLineFields.Split('\t');
				// The hotspot count restarts for every row, so the single-hotspot replacement
				// below is decided row by row.
				rowsOnPrintCodedFieldsForSC = 0;
				// As in MiracleWorker, the last tab column is excluded; '(' and '$' are stripped
				// so that bracketed and currency values read as numbers.
				for (int i = 0; i < lineFields.GetUpperBound(0); i++)
				{
					if (lineFields[i].Length > 0 && i <= lineValues.GetUpperBound(0))
					{
						lineValues[i] = lineValues[i].Replace("(" , "");
						lineValues[i] = lineValues[i].Replace("$" , "");
						if (MBString.Str_Num_Val(lineValues[i]) != decimal.Zero || drillRecordValue.Length > 0 || (reportNosePicker && (lineValues[i].StartsWith("*") || lineValues[i].StartsWith(reportNoseDelimiter))))
						{
						    fieldType = (int)CalcProcessing.GetDrillFieldType(lineFields[i]);
						    isFieldWorthy = false;
							// Type 1 fields are judged by the controller when no worthy list is
							// given, and by the list otherwise; a non-empty drillFieldName
							// replaces the recorded name whether or not the field was worthy.
							if (fieldType == 1)
							{
								if (worthyFields.Length == 0)
								{
								    string t = lineFields[i];

								    isFieldWorthy = CalcProcessing.FieldIsWorthy(drillDownController, ref t);
								}
								else
								{
								    isFieldWorthy = FieldNameInWorthList(lineFields[i], worthyFields);
								}
								worthyFieldName = lineFields[i];
								if (drillFieldName.Length > 0)
								{
								    worthyFieldName = drillFieldName;
								}
							}
							else if (fieldType == 2)
							{
								// A type 2 field containing '*' is judged by the list alone.
								// drillFieldName replaces its name only when no report file is
								// given.
								if (lineFields[i].IndexOf('*') >= 0)
								{
								    isFieldWorthy = FieldNameInWorthList(lineFields[i], worthyFields);
									if (drillFieldName.Length > 0 && reportRPF.Length == 0)
									{
										worthyFieldName = drillFieldName;
									}
									else if (isFieldWorthy)
									{
										  worthyFieldName = lineFields[i];
									}
								}
								else
								{
								    // Other type 2 fields are checked as report calcs in RepClc,
								    // which may also set worthyFieldName; when that fails, the
								    // worthy list is tried.
								    isFieldWorthy = CalcFieldIsWorthy(drillDownController, lineFields[i], ref worthyFieldName, GlobalValues.RepClc);
									if (!isFieldWorthy && worthyFields.Length > 0)
									{
									    isFieldWorthy = FieldNameInWorthList(lineFields[i], worthyFields);
										if (isFieldWorthy && drillFieldName.Length > 0)
										{
											worthyFieldName = drillFieldName;
										}
									}
								}
							}
							// The page range is checked per field, so rows keep being scanned even
							// when no hotspots can be added.
							if (isFieldWorthy && IsPageInRange(GlobalValues.RptPgn + 1))
							{
								if (drillRecordValue.Length > 0)
								{
								    val = drillRecordValue;
								}
								else
								{
								    val = MBString.Str_Num_Val(lineValues[i]).ToString();
								}
								// Later hotspots add to the count only when their value or the
								// first six letters of their name differ from the first hotspot on
								// the row. A row with two hotspots of the same value and name
								// prefix therefore still counts as 1.
								if (rowsOnPrintCodedFieldsForSC > 0)
								{
									if (val != rememberDrillValue || worthyFieldName.ToUpper().Substring(0,Math.Min(worthyFieldName.ToUpper().Length,6)) != rememberDrillFieldName.ToUpper().Substring(0, Math.Min(rememberDrillFieldName.ToUpper().Length, 6)))
									{
										rowsOnPrintCodedFieldsForSC++;
									}
								}
								else
								{
								    rowsOnPrintCodedFieldsForSC++;
									rememberDrillFieldName = worthyFieldName;
									rememberDrillValue = val;
								}
								mPageCounter = GlobalValues.PagNbr;
								// The left position comes from column i - 2, which exists only
								// when i is at least 2; the page number is read again from
								// CalcProcessing for each hotspot.
								drillDownController.CreateNewProp(worthyFieldName, val, CalcProcessing.GetLeft(lineValues[i-2]), CalcProcessing.GetReportPageNumber(), GlobalValues.PgeWdt, rowNumber, 0, reportRPF, selectionCriteria);
							}
						}
					}
				}
				// When a row yields one distinct hotspot and multiple drills are off, the last
				// hotspot is removed. It is replaced by one at left 0 with the remembered name and
				// value and the true flag, added at the first type 1 or type 2 field on the row.
				if (rowsOnPrintCodedFieldsForSC == 1 && !hasMultipleDrill)
				{
				    drillDownController.RemoveLastProp();
					for (int i = 0; i < lineFields.GetUpperBound(0); i++)
					{
						fieldType = (int)CalcProcessing.GetDrillFieldType(lineFields[i]);
						isFieldWorthy = false;
						if (fieldType == 1 || fieldType == 2)
						{
							isFieldWorthy = true;
						}
						if (isFieldWorthy)
						{
						    drillDownController.CreateNewProp(rememberDrillFieldName, rememberDrillValue, 0, CalcProcessing.GetReportPageNumber(), GlobalValues.PgeWdt, rowNumber, 0, reportRPF, selectionCriteria, true);
							break;
						}
					}
				}
			}
		}
        /// <summary>
        /// Same as the main overload, with no drill record value, so the zero test on each value
        /// applies.
        /// </summary>
        public static void CodedReportMiracleWorker(string Detail, string detailRows, Controller drillDownController, ref int rowNumber, string drillFieldName, string worthyFields, string reportRPF, string selectionCriteria, bool hasMultipleDrill)
        {
            CodedReportMiracleWorker(Detail, detailRows, drillDownController, ref rowNumber, drillFieldName, worthyFields, reportRPF, selectionCriteria, hasMultipleDrill, "");
        }

        /// <summary>
        /// A line that names no drill field, report or selection of its own where they are left out.
        /// </summary>
        public static void CodedReportMiracleWorker(string Detail, string detailRows, Controller drillDownController, ref int rowNumber, string drillFieldName = "", string worthyFields = "", string reportRPF = "", string selectionCriteria = "")
        {
            // hasMultipleDrill is false here, so a row with one distinct hotspot always has it
            // replaced by the left-0 form.
            CodedReportMiracleWorker(Detail, detailRows, drillDownController, ref rowNumber, drillFieldName, worthyFields, reportRPF, selectionCriteria, false, "");
        }

        /// <summary>
        /// A case-insensitive substring test, so a name also matches when it sits inside a longer
        /// listed name: "AMT" matches a list containing "TOTAMT".
        /// </summary>
        private static bool FieldNameInWorthList(string fieldName, string worthyFields)
        {
            return (worthyFields.ToUpper().IndexOf(fieldName.ToUpper()) >= 0);
        }

        /// <summary>
        /// Looks up calcFieldName in reportCalcs by a case-sensitive search and reads the
        /// expression from the tab field Str_Nxt_Str picks with index 3. Expressions containing
        /// "CASE(" are never worthy. Those containing "SELECT" go to QueryIsWorthy. Any other
        /// expression is worthy only when CalcProcessing accepts its leading field, and fieldName
        /// is changed only on this last path.
        /// </summary>
        private static bool CalcFieldIsWorthy(Controller drillDownController, string calcFieldName, ref string fieldName, string reportCalcs)
        {
            bool returnValue = false;
            string aCalc = string.Empty;
            string calc = string.Empty;
            // Adding 1 turns IndexOf's -1 into 0, so 0 means the calc name was not found.
            int intPositionOfCalcField = reportCalcs.IndexOf(calcFieldName) + 1;
            if (intPositionOfCalcField > 0)
            {
                aCalc = reportCalcs.Substring(intPositionOfCalcField - 1);
                calc = MBString.Str_Nxt_Str(3, ref aCalc, "\t").Trim();
                if ((calc.ToUpper().IndexOf("CASE(") + 1) == 0)
                {
                    if (calc.ToUpper().IndexOf("SELECT") >= 0)
                    {
                        returnValue = QueryIsWorthy(calc);
                    }
                    else
                    {
                        // The field is taken from a copy of this calc's expression, which
                        // FieldIsWorthy still reads whole.
                        aCalc = calc;
                        fieldName = CalcProcessing.GetNextField(ref aCalc, ".");
                        if (CalcProcessing.IsNormalField(fieldName))
                        {
                            returnValue = CalcProcessing.FieldIsWorthy(drillDownController, ref fieldName, calc);
                        }
                    }
                }
            }
            
            return returnValue;
        }
        /// <summary>
        /// Spaces are removed and case ignored, so "if (" and "If(" count as "IF(" and make the
        /// query unworthy; any other query is worthy.
        /// </summary>
        private static bool QueryIsWorthy(string strSQL)
        {
            string strSimpleSelection = strSQL.Replace(" ", "").ToUpper();
            if (strSimpleSelection.IndexOf("IF(") >= 0)
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Splits printedRows on the first character of CrtLnf and returns the next-to-last piece,
        /// since text ending in a break leaves an empty last piece. rowNumber becomes the piece
        /// count minus one: three separators give four pieces, and the method returns the third
        /// with rowNumber 3. If CrtLnf has a second character, it stays at the start of each piece.
        /// The text needs at least one separator, or the index is -1.
        /// </summary>
        public static string GetBottomDetailRows(string RPF_Rows, string printedRows, ref int rowNumber)
        {
            string realLastRows = string.Empty;
			string[] lastDetailRows = printedRows.Split(GlobalValues.CrtLnf[0]);
			realLastRows = lastDetailRows[lastDetailRows.GetUpperBound(0) - 1];
			rowNumber = lastDetailRows.GetUpperBound(0);
			return realLastRows;
		}
        /// <summary>
        /// Cuts the periodField condition out of a where clause. The cut resumes 6 characters
        /// before the first '.' found from 13 characters after the field's start. For
        /// "ABCDEF.PERIOD = 5 AND GHIJKL.NAME=x", that dot is at index 28, so the result is
        /// "GHIJKL.NAME=x". periodField must occur in the text, followed later by a dotted field.
        /// </summary>
        public static string StripDrillDownPeriod(string reportWhere, string periodField)
        {
            int firstFieldPosition = reportWhere.IndexOf(periodField) + 1;
            int secondFieldPosition = reportWhere.IndexOf(".", Math.Min(reportWhere.Length, firstFieldPosition + 12));

            // A match at the very start has no text before it to keep.
            if (firstFieldPosition == 1)
            {
                return reportWhere.Substring(secondFieldPosition - 6);
            }

            return reportWhere.Substring(0, Math.Min(reportWhere.Length, firstFieldPosition - 1)) + reportWhere.Substring(secondFieldPosition - 6);
        }

        /// <summary>
        /// Matches the upper-cased report file name against fixed lists. Most listed names are
        /// locked, with NoShortCut left false. A second group is locked with NoShortCut set true.
        /// One name is not locked but still has NoShortCut set, and any other name is unlocked with
        /// NoShortCut false.
        /// </summary>
        public static bool Rpt_IsReportLocked(string report, ref bool NoShortCut)
        {
            // NoShortCut is always reset first, so a caller's earlier value never leaks through.
            NoShortCut = false;
            switch ((report.ToUpper()))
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
                case "03010351.RPF":
                case "03010356.RPF":
                case "03010391.RPF":
                case "03010396.RPF":
                case "03010381.RPF":
                case "03010386.RPF":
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
                case "05010161.RPF":
                case "05010162.RPF":
                case "05010221.RPF":
                case "05010241.RPF":
                case "05010321.RPF":
                case "05010322.RPF":
                case "05010331.RPF":
                case "05010341.RPF":
                case "05010342.RPF":
                case "05010332.RPF":
                case "05010421.RPF":
                case "05010422.RPF":
                case "05010431.RPF":
                case "05010432.RPF":
                case "05010471.RPF":
                case "05010521.RPF":
                case "05010529.RPF":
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
                case "05010961.RPF":
                case "05010971.RPF":
                case "05010981.RPF":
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
                case "03011141.RPF":
                case "03100361.RPF":
                case "04010299.RPF":
                case "04010321.RPF":
                case "04010326.RPF":
                case "04010351.RPF":
                case "04010356.RPF":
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
                case "05010599.RPF":
                case "05010841.RPF":
                case "05010861.RPF":
                case "05010881.RPF":
                case "05010886.RPF":
                case "05020422.RPF":
                case "05020432.RPF":
                case "05020437.RPF":
                case "05020442.RPF":
                case "05020443.RPF":
                case "05020452.RPF":
                case "05020457.RPF":
                case "05020521.RPF":
                case "05040321.RPF":
                case "05040331.RPF":
                case "06010247.RPF":
                case "06010341.RPF":
                case "06010461.RPF":
                case "06010481.RPF":
                case "06010482.RPF":
                case "06010536.RPF":
                case "06011299.RPF":
                case "06030041.RPF":
                case "06030042.RPF":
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
                case "11010351.RPF":
                case "11010356.RPF":
                case "11010381.RPF":
                case "11010386.RPF":
                case "11010391.RPF":
                case "11010396.RPF":
                case "11010421.RPF":
                case "11010431.RPF":
                case "11010441.RPF":
                case "11010451.RPF":
                case "11011041.RPF":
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
                case "70000153.RPF":
                case "70000154.RPF":
                case "70000155.RPF":
                case "70000156.RPF":
                case "70000158.RPF":
                case "70000159.RPF":
                case "70000160.RPF":
                case "70000161.RPF":
                case "70000162.RPF":
                case "70000163.RPF":
                case "13070021.RPF":
                case "13070022.RPF":
                case "13070023.RPF":
                case "13070099.RPF":
                    return true;

                case "01020021.RPF":
                case "01050021.RPF":
                case "01100021.RPF":
                case "03030121.RPF":
                case "03030131.RPF":
                case "03030221.RPF":
                case "03030231.RPF":
                case "04070521.RPF":
                case "12040021.RPF":
                case "08040021.RPF":
                case "08050021.RPF":
                case "08060021.RPF":
                    // These reports are locked and also flagged as having no shortcut.
                    NoShortCut = true;
                    return true;

                case "01030121.RPF":
                    // This report is the only case that sets NoShortCut while returning false.
                    NoShortCut = true;
                    return false;

                default:
                    return false;
            }

        }

        /// <summary>
        /// For callers that need only the locked flag; the shortcut flag is discarded.
        /// </summary>
        public static bool Rpt_IsReportLocked(string RpfFle)
        {
            bool noShort = false;
            return Rpt_IsReportLocked(RpfFle, ref noShort);
        }

        /// <summary>
        /// Builds "n-n-n-n - name": each of the four inputs is read as a number and truncated to
        /// int. The name is ReportName after its first '-' segment, trimmed and cut before any '~'.
        /// For example, remaining text "Sales~Detail" gives " - Sales".
        /// </summary>
        public static string Rpt_Fmt_Shortcut(string Mnu001, string Mnu002, string Mnu003, string ReportName)
        {
            string ShortCt2 = string.Empty;
            string ShortCurl = string.Empty;
            string ReturnValue = string.Empty;
            int Pgn123 = 0;
            int Pgn12 = 0;
            int Pgn1 = 0;
            int Pgn3 = 0;
            string intNbr = string.Empty;
            Pgn3 = (int) MBString.Str_Num_Val(Mnu001);
            Pgn1 = (int) MBString.Str_Num_Val(Mnu002);
            Pgn12 = (int) MBString.Str_Num_Val(Mnu003);
            Pgn123 = (int) MBString.Str_Num_Val(ReportName);
            ReturnValue = Pgn3.ToString() + "-" + Pgn1.ToString() + "-" + Pgn12.ToString() + "-" + Pgn123.ToString();
            // Str_Nxt_Str consumes the leading segment from ReportName by reference; its return
            // value is not used.
            MBString.Str_Nxt_Str(1, ref ReportName, "-");
            ShortCurl = ReportName.Replace("~", " ~ ").Trim();
            ShortCt2 = ReportName.Trim();
            if (ShortCt2.IndexOf('~') >= 0)
            {
                return ReturnValue + " - " + ShortCt2.Substring(0,Math.Min(ShortCt2.Length,ShortCt2.IndexOf('~')));
            }
            return ReturnValue + " - " + ShortCt2;
        }

        /// <summary>
        /// Replace shrinks each run of spaces only partly per pass: "a   b" becomes "a  b" and then
        /// "a b". Trim runs only while a double space exists, so a string without one keeps its
        /// single leading or trailing spaces.
        /// </summary>
        public static string RemoveExtraSpacesFromLineData (string lineData)
        {
            while (lineData.IndexOf("  ") >= 0)
            {
                lineData = lineData.Replace("  ", " ").Trim();
            }
            return lineData;
        }

        /// <summary>
        /// Line breaks become '|' and every '&amp;' is removed. Displayed names are stripped only
        /// when a CHR165 marker is present, and an empty calc is returned unchanged.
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
    }
}
