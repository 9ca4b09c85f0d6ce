/*
 * Supports report drill-down in four ways: it turns calculated-field expressions and report text
 * into grid tags and grid formats, decides which fields, tables and rows can be drilled to, and
 * runs the queries behind a drill. BuildGridFormattingForSQL drives the main path.
 * ProcessPreceedingFields and BuildGridTag walk the expression into a comma-separated tag of
 * 13-character table.field names carrying per-query markers, BuildFormatFromTag turns that tag
 * into a '|' separated format, and the pair is stored on the Controller. Drill permission comes
 * from table and field properties read through MiddleMan, and TableAllowsDrill caches its verdicts
 * in the Controller's two table sets. SetWhereClauseInFormat, RemoveWhereDataFromFormat,
 * ProcessRowWithMath and Dbs_Qry_Val_Drill then fill and consume those formats row by row.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using ZalriRix.StringUtilities;
using ZalriRix.DataAccess;
using NorveTor.SQL;

namespace ZalriRix.DrillDown
{
	public class CalcProcessing
	{
		#region private members

		/// <summary>
		/// Shared by every caller in the process. InitReportPageNumber sets it to 1,
		/// IncrementReportPageNumber adds one and GetReportPageNumber reads it, and it holds 0
		/// until InitReportPageNumber has run.
		/// </summary>
		public static int mReportPage;
		#endregion

		#region public static methods

		public static void ProcessIfThenElse(Controller drillDownController, string strName, string strCalc)
		{
			// Spaces are removed before the test, so "IF (" also matches, and ToUpper makes the
			// test case-insensitive; AddIf receives the space-free copy, not the original text.
			string strCalcCopy = strCalc.Replace(" ", "");
			if (drillDownController == null || strCalcCopy.ToUpper().IndexOf("IF(") == -1)
				return;
			int intRow = drillDownController.CalcFieldIndex(strName);
			drillDownController.AddIf(intRow, strName, strCalcCopy);
		}

		public static void ProcessSimpleMathCalcs(Controller drillDownController, string strName, string strCalc, string strFields, string[] fieldData)
		{
			if (drillDownController == null)
				return;
			int row = drillDownController.CalcFieldIndex(strName);
			drillDownController.AddSimpleCalc(row, strName, strCalc, strFields, fieldData);
		}

		public static void RecordIfData(Controller drillDownController, string strName, string strData, string strFields, string[] fieldData)
		{
			int row = 0;
			if (drillDownController != null)
			{
				row = drillDownController.CalcFieldIndex(strName);
				// A negative index means the name has no row, and the data is dropped.
				if (row >= 0)
				{
					drillDownController.AddDataToIfGrid(row, strFields, fieldData);
				}
			}
		}

		public static void SetIfThenElseResults(Controller drillDownController, string strName, string strCalc, string fieldList)
		{
			string strCalcCopy = strCalc.Replace(" ", "");
			// Unlike ProcessIfThenElse this test is case-sensitive and matches only upper-case
			// "IF(" after spaces are removed; the original strCalc, spaces included, is what
			// reaches SetIfResults.
			if (drillDownController == null || strCalcCopy.IndexOf("IF(") + 1 == 0)
				return;
			int row = drillDownController.CalcFieldIndex(strName);
			if (row >= 0)
			{
				drillDownController.SetIfResults(row, strName, strCalc, fieldList, drillDownController.rowType);
			}
		}

		/// <summary>
		/// Returns the table.field a calc field should drill to, or an empty string. When a normal
		/// calc's results name exactly two dotted fields and the first of them is valid, only that
		/// field is judged. Everything else is judged from the grid tag and format, where "|&lt;"
		/// marks a non-numeric column (see GetFieldFormat). Each candidate must also pass
		/// TableAllowsDrill.
		/// </summary>
		public static string GetFieldToDrillTo(Controller drillDownController, string strField)
		{
			string strObj = string.Empty;
			int intRelfldPos = 0;
			int intRecnumPos = 0;
			int cntField = 0;
			string strType = string.Empty;
			string strRelfld = string.Empty;
			MiddleMan.FldPrp fldPrp = default(MiddleMan.FldPrp);

			strObj = "";
			CalcFieldData cfData = drillDownController.FindCalcFieldData(strField);

			if (cfData != null)
			{
				if (cfData.cfFieldType == CalcFieldType.eNormalCalc && cfData.cfResultFields.Length > 0 &&
					(System.Convert.ToDouble(MBString.Str_Ins_Cnt(cfData.cfResultFields, ".")) == 2))
				{
					string strResults = cfData.cfResultFields;
					strRelfld = GetNextField(ref strResults, ".");
					if (strRelfld.Length > 0)
					{
						MiddleMan.Dbs_Get_Prp_New(ref strRelfld, ref fldPrp);
						// ResultIsRecnumOrRelated may replace strRelfld with the field's related
						// field, and that replacement is what gets returned.
						if (ResultIsRecnumOrRelated(ref strRelfld, fldPrp))
						{
							if (TableAllowsDrill(drillDownController, strRelfld))
								strObj = strRelfld;
						}
						// Once a valid first result field exists the answer is final, even when it
						// is empty, and the grid tag is not consulted.
						return strObj;
					}
				}
				// GetRightMostField yields the last table.field in the tag, or empty when the
				// tag's last '.' sits too close to its start.
				strField = GetRightMostField(cfData.cfGridTag);
				if (strField != string.Empty)
				{
					MiddleMan.Dbs_Get_Prp_New(ref strField, ref fldPrp);
					// A related field on the last column wins outright. It is returned if its
					// table allows drill; otherwise an empty result is returned without trying the
					// remaining rules.
					if (fldPrp.RelFld.Length > 0)
					{
						if (TableAllowsDrill(drillDownController, fldPrp.RelFld))
							strObj = fldPrp.RelFld;
						return strObj;
					}

					// The comma count picks the rule. One comma means a two-item tag, whose first
					// 13 characters are its first field.
					cntField = MBString.Str_Ins_Cnt(cfData.cfGridTag, ",");
					if (cntField == 1)
					{
						// IndexOf + 1 > 1 requires a "|<" (non-numeric) column somewhere after the
						// format's first character, not at its very start.
						if ((cfData.cfGridFormat.IndexOf("|<") + 1) > 1)
						{
							strField = cfData.cfGridTag.Substring(0, Math.Min(cfData.cfGridTag.Length, 13));
							if (TableAllowsDrill(drillDownController, strField))
								strObj = strField;
						}
					}
					else
					{
						// intRelfldPos is the 1-based position of the first "|<". The count of '|'
						// up to and including it locates that column among the tag's
						// comma-separated fields; e.g. format "a|b|<c" gives intRecnumPos 2.
						intRelfldPos = cfData.cfGridFormat.IndexOf("|<") + 1;
						if (intRelfldPos > 0)
						{
							intRecnumPos = MBString.Str_Ins_Cnt(cfData.cfGridFormat.Substring(0, Math.Min(cfData.cfGridFormat.Length, intRelfldPos)), "|");
							if (intRecnumPos > 1)
							{
								string d1 = cfData.cfGridTag;
								// The tag items at intRecnumPos - 1 and intRecnumPos are paired.
								// Whichever one is the other's related field, compared
								// case-insensitively, becomes the drill target.
								strField = MBString.Str_Nxt_Str(intRecnumPos - 1, ref d1, ",");
								string d2 = cfData.cfGridTag;
								strRelfld = MBString.Str_Nxt_Str(intRecnumPos, ref d2, ",");
								MiddleMan.Dbs_Get_Prp_New(ref strField, ref fldPrp);
								if (fldPrp.RelFld.ToLower() == strRelfld.ToLower())
								{
									if (TableAllowsDrill(drillDownController, strRelfld))
										strObj = strRelfld;
								}
								else
								{
									MiddleMan.Dbs_Get_Prp_New(ref strRelfld, ref fldPrp);
									if ((fldPrp.RelFld.ToLower() == strField.ToLower()) && TableAllowsDrill(drillDownController, strField))
										strObj = strField;
								}
							}
							else if (intRecnumPos == 1 && System.Convert.ToDouble(MBString.Str_Ins_Cnt(cfData.cfGridFormat, "|<")) == cntField)
							{
								strField = cfData.cfGridTag.Substring(0, Math.Min(cfData.cfGridTag.Length, 13));
								if (strField.Length > 0)
								{
									MiddleMan.Dbs_Get_Prp_New(ref strField, ref fldPrp);
									if (ResultIsRecnumOrRelated(ref strField, fldPrp))
									{
										if (TableAllowsDrill(drillDownController, strField))
											strObj = strField;
									}
									return strObj;
								}
							}

							// This is the last fallback, for three-item tags whose format fits
							// IsFormatIncludeRecnumNamePaterrn: item 2 of the tag becomes the
							// target.
							if (strObj.Length == 0 && cntField == 2 && IsFormatIncludeRecnumNamePaterrn(cfData.cfGridFormat))
							{
								string d3 = cfData.cfGridTag;
								strField = MBString.Str_Nxt_Str(2, ref d3, ",");
								if (TableAllowsDrill(drillDownController, strField))
									strObj = strField;
							}
						}
					}
				}
			}
			return strObj;
		}

		// Return last GridTag List Field; in strTag - [DDD] (left(PMCCT.recnum, 3) | left(PMCCT.cct_no,4) | substr(PMCJH.job_descr,1,15)) , >(PMCCT.cct_nbr | PMCCT.CCT_DESC)
		private static string GetRightMostField(string strTag)
		{
			// ArrayLength is the 1-based position of the last '.', so the 13-character window
			// starting 7 back spans the 6-character table, the dot and 6 field characters. E.g.
			// "(aaaaaa.bbbbbb)" has its last '.' at index 7, giving Substring(1, 13) =
			// "aaaaaa.bbbbbb".
			int ArrayLength = strTag.LastIndexOf(".") + 1;
			if (ArrayLength >= 6)
				return strTag.Substring(ArrayLength-7, 13);
			return string.Empty;
		}

		// Must have this format: ">`FieldNum,>(CalcFieldDescription | Contract Nbr+Name)"
		private static bool IsFormatIncludeRecnumNamePaterrn(string strFormat)
		{
			// Splits on '|' and expects at least three pieces: the first starting ">`", the second
			// starting ">" but not ">`", and the third starting "<".
			bool Result = false;
			string[] strArrayWords;

			strArrayWords = strFormat.Split('|');
			if (strArrayWords[0].StartsWith(">`") && strArrayWords[1].StartsWith(">"))
			{
				if (strArrayWords[1][1] != '`' && strArrayWords[2].StartsWith("<"))
					Result = true;
			}
			return Result;
		}

		private static bool IsCalcFieldDataWorthy(Controller drillDownController, CalcFieldData calcFieldData, eRowType rowType)
		{
			// An empty grid tag is never worthy, and calcs other than if-then-else are worthy
			// whenever they have a tag. For if-then-else calcs the row type decides. Subtotal rows
			// use the calc's IsOkToDrillToSubtotal flag, and all other rows need non-empty result
			// fields. Group rows also need results that would be drill-worthy on a detail row, and
			// the remaining rows are then worthy.
			bool worthyOfDrilling = false;

			if (calcFieldData.cfGridTag.Length > 0)
			{
				if (calcFieldData.cfFieldType == CalcFieldType.eIf_Then_Else)
				{
					// ok to add worthy tag to if calc on subtotal line
					if (rowType == eRowType.eSubtotal)
					{
						if (calcFieldData.IsOkToDrillToSubtotal)
							worthyOfDrilling = true;
					}
					else if (calcFieldData.cfResultFields.Length > 0)
					{
						// adding if tag to group lines ok only if results are drill worthy
						if (rowType == eRowType.eGroup)
						{
							worthyOfDrilling = ResultsAreDrillWorthy(drillDownController, calcFieldData.cfResultFields, eRowType.eDetail);
						}
						// draw arrow for all detail lines
						else
							worthyOfDrilling = true;
					}
				}
				else
					worthyOfDrilling = true;
			}
			return worthyOfDrilling;
		}

		public static bool ResultsAreDrillWorthy(Controller drillDownController, string resultFields, eRowType rowType)
		{
			// There is no drill unless the results name a numeric field in a drillable table, and
			// fldPrp then holds that field's properties. Subtotal rows accept it as is. With
			// exactly one '.' in the results, detail rows also need ResultIsRecnumOrRelated to
			// pass. Other row types, and results with more than one '.', are accepted.
			bool okToDrill = false;
			MiddleMan.FldPrp fldPrp = default(MiddleMan.FldPrp);

			if (ResultsContainsDrillableNumericField(drillDownController, resultFields, ref fldPrp))
			{
				// okay to drill to subtotal lines if numeric recnum present
				if (rowType == eRowType.eSubtotal)
					okToDrill = true;
				// okay to drill to detail lines only if results are recnum or relative
				else if (System.Convert.ToDouble(MBString.Str_Ins_Cnt(resultFields, ".")) == 1)
				{
					// okay to drill to detail lines only if numeric recnum present
					if (rowType == eRowType.eDetail)
						okToDrill = ResultIsRecnumOrRelated(ref resultFields, fldPrp);
					else
						okToDrill = true;
				}
				else
					okToDrill = true;
			}
			return okToDrill;
		}

		public static string GetWorthinessTag(Controller drillDownController, string strField)
		{
			// Returns "¥" for worthy and "£" otherwise. A name without calc data is checked only
			// if its character at index 6 is '.', so it must be at least 7 characters long.
			// FieldIsWorthy may rewrite the local copy, which is then discarded.
			string tag = string.Empty;

			// not worthy by default
			tag = Convert.ToString('£');

			CalcFieldData cfData = drillDownController.FindCalcFieldData(strField);
			if (cfData != null)
			{
				if (IsCalcFieldDataWorthy(drillDownController, cfData, drillDownController.rowType))
					tag = Convert.ToString('¥');
			}
			else
			{
				if (strField[6].ToString() == "." && FieldIsWorthy(drillDownController, ref strField))
					tag = Convert.ToString('¥');
			}
			return tag;
		}

		public static bool FieldIsWorthy(Controller drillDownController, ref string fieldName, string calcExpression)
		{
			bool worthy = false;
			MiddleMan.FldPrp fldPrp = default(MiddleMan.FldPrp);
			string fldKey = string.Empty;
			string fldName = string.Empty;

			if (fieldName.ToUpper().IndexOf("RECNUM") >= 0 || fieldName.ToUpper().IndexOf("PAYDTE") >= 0)
			{
				if (TableAllowsDrill(drillDownController, fieldName))
					worthy = true;
			}
			else
			{
				MiddleMan.Dbs_Get_Prp_New(ref fieldName, ref fldPrp);
				// related file exists 
				if (fldPrp.RelFld.ToUpper().IndexOf("RECNUM") >= 0)
				{
					if (TableAllowsDrill(drillDownController, fldPrp.RelFld))
					{
						// calc on file.relfld is okay
						fieldName = fldPrp.RelFld;
						worthy = true;
					}
				}
				else
				{
					if (MBString.Str_Ins_Tbl(0, "+-*/", calcExpression) > -1)
					{
						if (fldPrp.FldTyp == "N")
						{
							worthy = true;
							if (calcExpression.Length > 0)
							{
								// Every occurrence of the field's own name is removed first, so
								// the loop checks only the other table.field names in the
								// expression. One non-numeric field makes the whole calc unworthy.
								fldKey = calcExpression.ToLower().Replace(fieldName.ToLower(), "");
								while (fldKey.Length > 0)
								{
									fldName = GetNextField(ref fldKey, ".");
									MiddleMan.Dbs_Get_Prp_New(ref fldName, ref fldPrp);
									if (fldPrp.FldTyp != "N")
									{
										worthy = false;
										break;
									}
								}
							}
						}
					}
					// Cleared whether or not the field was found worthy, so callers see an empty
					// name after this branch.
					fieldName = "";
				}
			}
			return worthy;
		}

		public static bool FieldIsWorthy(Controller drillDownController, ref string fieldName)
		{
			return FieldIsWorthy(drillDownController, ref fieldName, "");
		}

		public static int GetLeft(string line)
		{
			// Takes item 3 of the comma-separated line, converts it with Str_Num_Val and truncates
			// it to int; Str_Nxt_Str works on the local copy of line passed by ref.
			return (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref line, ","));
		}

		public static bool IsDataAnyField(string strData)
		{
			bool Result = false;
			// True only for exactly 13 characters with '.' (a plain table.field) or '^' (a calc
			// field, the same mark GetCalculatedHeaderFields looks for) at index 6.
			if (strData.Length == 13)
			{
				if (strData[6].ToString() == "." || strData[6].ToString() == "^")
					Result = true;
			}
			return Result;
		}

		public static string GetNonCodedDetailRows(string RPF_Rows, string printedRows, ref int rowNumber, int previousLength)
		{
			string rows = string.Empty;

			// previousLength must not exceed printedRows.Length. The tail after it is what is
			// returned, while the line-break counts only feed rowNumber.
			rows = printedRows.Substring(previousLength);
			string detailRows = GetDetailRowsThatGotPrinted(RPF_Rows, rows);
			// rowNumber is the CRLF count of all printed rows, minus the CRLF count of the matched
			// detail rows, plus one; e.g. counts of 10 and 3 give 8.
			rowNumber = (int)(Convert.ToDouble(Convert.ToDouble(MBString.Str_Ins_Cnt(printedRows, "\r\n")) - Convert.ToDouble(MBString.Str_Ins_Cnt(detailRows, "\r\n"))) + 1);
			return rows;
		}

		public static string GetDetailRowsThatGotPrinted(string RPF_Rows, string printedRows)
		{
			StringBuilder sb = new StringBuilder();
			sb.Append(string.Empty);
			
			string strDetailCatch = string.Empty;
			string strRptLine = string.Empty;
			int rptLine = 0;
			int detailLine = 0;
			// Both inputs are normalised to single '\r' separators, so Split on one character
			// gives one element per line. The empty element after a trailing break is skipped by
			// the upper-bound - 1 loop limits.
			string strPrintCatch = printedRows.Replace("\r\n", "\r");
			string[] strPrintArray = strPrintCatch.Split(Char.Parse("\r"));

			string strRptCatch = RPF_Rows.Replace("\r\n", "\r");
			string[] strRptArray = strRptCatch.Split(Char.Parse("\r"));

			int currentLine = 0;
			int nextLine = 0;
			for (int i = 0; i <= (strRptArray.GetUpperBound(0) - 1); i++)
			{
				strRptLine = strRptArray[i];
				rptLine = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref strRptLine, "\t"));
				nextLine = currentLine;

				for (int j = nextLine; j <= (strPrintArray.GetUpperBound(0) - 1); j++)
				{
					strDetailCatch = strPrintArray[j];
					detailLine = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref strDetailCatch, "\t"));
					if (rptLine == detailLine)
						sb.Append(strRptArray[i] + "\r\n");
					else if (detailLine > rptLine)
						{currentLine = j; break; }
				}
			}
			return sb.ToString();
		}

		public static void InitReportPageNumber()
		{
			mReportPage = 1;
		}

		public static void IncrementReportPageNumber()
		{
			mReportPage++;
		}

		public static int GetReportPageNumber()
		{
			return mReportPage;
		}

		public static void AppendRecnumToReportSQL(ref string strSQL, ref string strFields)
		{
			int intPos = 0;
			string strTables = string.Empty;
			string strTable = string.Empty;
			string strField = string.Empty;
			string strOrigSQL = strSQL;
			// intFrom is the 1-based position of the first character after " FROM ", so intFrom -
			// 1 is its 0-based index and intFrom - 7 is the index of the space before FROM. E.g.
			// "SELECT f FROM aaaaaa,bbbbbb WHERE x" gives intFrom 15 and a table list of
			// "aaaaaa,bbbbbb".
			int intFrom = strSQL.ToUpper().IndexOf(" FROM ") + 1 + 6;
			int intWhere = strSQL.ToUpper().IndexOf(" WHERE ", intFrom);

			// The table list ends at the first " WHERE ", else at " ORDER BY", else at the end of
			// the statement.
			if (intWhere > 0)
			{
				strTables = strSQL.Substring((intFrom - 1), (intWhere - intFrom + 1));
			}
			else if ((intPos = strSQL.ToUpper().IndexOf(" ORDER BY", intFrom)) > 0)
			{
				strTables = strSQL.Substring((intFrom - 1), (intPos - intFrom + 1));
			}
			else
			{
				strTables = strSQL.Substring(intFrom - 1);
			}

			// Only items of exactly 6 characters are considered, so items with spaces around them
			// or with aliases add nothing.
			while (strTables.Length > 0)
			{
				// extract all subsequent table names from query...
				strTable = MBString.Str_Nxt_Str(1, ref strTables, ",");
				// add recnum field to 'select' fields if not already present...
				if (strTable.Length == 6 && DataDefs.IsValidField(strTable + ".recnum"))
				{
					// The presence test is a case-insensitive substring match against the whole
					// field list. On a miss the statement is rebuilt as "Select " + strFields +
					// the original text from the space before FROM, so strFields has to carry the
					// complete select list.
					if (strFields.ToUpper().IndexOf((strTable + ".recnum").ToUpper()) + 1 == 0)
					{
						strFields = strFields + "," + strTable + ".recnum";
						strSQL = "Select " + strFields + strOrigSQL.Substring(intFrom - 7);
					}
					MiddleMan.FldPrp myFldPrp;
					// The table's "¦0" entry may name a DrlInc field, which is appended, and the
					// statement rebuilt, in the same way when it is not already listed.
					if (MiddleMan.fieldProps_ByTableAndFieldNum.TryGetValue(strTable.ToLower() + "¦0", out myFldPrp))
					{
						if (!String.IsNullOrEmpty(myFldPrp.DrlInc))
						{
							strField = myFldPrp.DrlInc;
							if (strFields.ToUpper().IndexOf((strTable + "." + strField).ToUpper()) + 1 == 0)
							{
								strFields = strFields + "," + strTable + "." + strField;
								strSQL = "Select " + strFields + strOrigSQL.Substring(intFrom - 7);
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Walks each CRLF row of the header and each column definition in it, and columns whose
		/// first comma item has numeric value 1 produce a header. The array grows by one per header
		/// and index 0 stays unset, so headers start at index 1. Each header comes from
		/// GetColumnHeader, which sees the headers built so far.
		/// </summary>
		public static string[] GetColumnHeaders(string strReportHeader)
		{
			string tableRow = string.Empty;
			string strLeft = string.Empty;
			string strText = string.Empty;
			string col = string.Empty;
			string leftAlignment = string.Empty;
			string rightAlignment = string.Empty;
			
			string strWidth = string.Empty;
			int arrayLength = 0;
			string isPrintedRow = string.Empty;
			string strRows = string.Empty;
			string[] columnHeaders = new string[1];

			string strReportHeaderText = strReportHeader;
			while (strReportHeaderText.Length != 0)
			{
				tableRow = MBString.Str_Nxt_Str(1, ref strReportHeaderText, "\r\n");
				isPrintedRow = MBString.Str_Nxt_Str(3, ref tableRow, "\t");
				
				while (tableRow.Length > 0)
				{
					col = MBString.Str_Nxt_Str(1, ref tableRow, "\t");
					strLeft = MBString.Str_Nxt_Str(1, ref col, ",");
					leftAlignment = MBString.Str_Nxt_Str(2, ref col, ",");
					strWidth = MBString.Str_Nxt_Str(1, ref col, ",");
					rightAlignment = MBString.Str_Nxt_Str(2, ref col, ",");
					strText = MBString.Str_Nxt_Str(2, ref tableRow, "\t");
					
					if (MBString.Str_Num_Val(strLeft) == 1)
					{
						arrayLength++;
						string[] TempColumnHeaders = new string[arrayLength + 1];
						Array.Copy(columnHeaders, TempColumnHeaders, Math.Min(columnHeaders.Length, TempColumnHeaders.Length));
						columnHeaders = TempColumnHeaders;
						columnHeaders[arrayLength] = GetColumnHeader(strText, leftAlignment, strWidth, rightAlignment, columnHeaders);
					}
					isPrintedRow = MBString.Str_Nxt_Str(1, ref tableRow, "\t");
				}
			}
			return columnHeaders;
		}

		/// <summary>
		/// Same walk as GetColumnHeaders, but it keeps the raw text of every column whose trimmed
		/// text is 13 characters with '^' at index 6. Index 0 again stays unset.
		/// </summary>
		public static string[] GetCalculatedHeaderFields(string strReportHeader)
		{
			string tableRow = string.Empty;
			string strLeft = string.Empty;
			string strText = string.Empty;
			string col = string.Empty;
			string leftAlignment = string.Empty;
			string rightAlignment = string.Empty;
			string strWidth = string.Empty;
			int arrayLength = 0;
			string isPrintedRow = string.Empty;
			string strRows = string.Empty;
			string[] columnHeaders = new string[1];

			string strReportHeaderText = strReportHeader;
			while (strReportHeaderText.Length != 0)
			{
				tableRow = MBString.Str_Nxt_Str(1, ref strReportHeaderText, "\r\n");
				isPrintedRow = MBString.Str_Nxt_Str(3, ref tableRow, "\t");

				while (tableRow.Length > 0)
				{
					col = MBString.Str_Nxt_Str(1, ref tableRow, "\t");
					strLeft = MBString.Str_Nxt_Str(1, ref col, ",");
					leftAlignment = MBString.Str_Nxt_Str(2, ref col, ",");
					strWidth = MBString.Str_Nxt_Str(1, ref col, ",");
					rightAlignment = MBString.Str_Nxt_Str(2, ref col, ",");
					strText = MBString.Str_Nxt_Str(2, ref tableRow, "\t");
					if (strText.Trim().Length == 13)
					{
						if (strText.Trim()[6].ToString() == "^")
						{
							arrayLength++;
							string[] TempColumnHeaders = new string[arrayLength + 1];
							Array.Copy(columnHeaders, TempColumnHeaders, Math.Min(columnHeaders.Length, TempColumnHeaders.Length));
							columnHeaders = TempColumnHeaders;
							columnHeaders[arrayLength] = strText;
						}
					}
					isPrintedRow = MBString.Str_Nxt_Str(1, ref tableRow, "\t");
				}
			}
			return columnHeaders;
		}

		/// <summary>
		/// Returns "left|name¥alignment". A zero alignment keeps the left value; any other
		/// alignment uses left + width, the column's right edge. Names that are neither table.field
		/// nor calc fields get the text of every earlier header within 45 positions and with an
		/// equal alignment string put in front. E.g. an earlier "10|Job¥0" and a new "Cost" at left
		/// 20 with alignment "0" give "20|Job Cost¥0".
		/// </summary>
		private static string GetColumnHeader(string name, string Left, string Width, string Alignment, string[] columnText)
		{
			string strLeft = string.Empty;
			string strWidth = string.Empty;
			string strColumn = string.Empty;
			string col = string.Empty;
			string left = string.Empty;
			
			if (MBString.Str_Num_Val(Alignment) == 0)
				strLeft = Left;
			else
				strLeft = (MBString.Str_Num_Val(Left) + MBString.Str_Num_Val(Width)).ToString();

			if (GetDrillFieldType(name) == CalcFieldType.eUnKnown)
			{
				// i stops below the upper bound because the last slot is the one this header is
				// about to fill.
				for (int i = 0; i < columnText.GetUpperBound(0); i++)
				{
					col = columnText[i];
					left = MBString.Str_Nxt_Stx(ref col, "|");
					strColumn = MBString.Str_Nxt_Stx(ref col, Convert.ToString('¥'));
					strWidth = col;
					if (Math.Abs(MBString.Str_Num_Val(strLeft) - MBString.Str_Num_Val(left)) <= 45
						&& strWidth == Alignment)
					{
						name = strColumn + " " + name;
					}
				}
			}

			return strLeft + "|" + name + Convert.ToString('¥') + Alignment;
		}

		public static CalcFieldType GetDrillFieldType(string strField)
		{
			// Only 13-character names, 9-character trimmed names or names starting "CP^" are
			// classified, and anything else is eUnKnown. A valid table.field is eTableDotField.
			// Thirteen characters with '^', '`' or '*' at index 6, or nine starting "CP^", are
			// eNormalCalc.
			if (strField.Length != 13 && strField.Trim().Length != 9
				&& !strField.ToUpper().StartsWith("CP^"))
				return CalcFieldType.eUnKnown;

			string strDelimiter = string.Empty;
			CalcFieldType drillType = CalcFieldType.eUnKnown;
			strDelimiter = strField.Trim()[6].ToString();

			if (IsNormalField(strField))
				return CalcFieldType.eTableDotField;
			else if (strField.Trim().Length == 13)
			{
				if (strDelimiter == "^" || strDelimiter == "`" || strDelimiter == "*")
					return CalcFieldType.eNormalCalc;
			}
			strDelimiter = strField.Trim()[2].ToString();
			if (strField.Trim().Length == 9)
			{
				if (strField.ToUpper().StartsWith("CP^"))
					return CalcFieldType.eNormalCalc;
			}
			return drillType;
		}

		/// <summary>
		/// Reverses SetWhereClauseInFormat. For each '£' it keeps the text ahead of it, drops the
		/// where clause up to '§' and keeps what follows '§' up to the next '|'. It restores the
		/// '|' while format text remains, and a format without '£' is returned unchanged.
		/// </summary>
		public static string RemoveWhereDataFromFormat(ref string strFormat)
		{
			StringBuilder sb = new StringBuilder();
			sb.Append(string.Empty);

			string strWhere = string.Empty;
			int intPos = 0;
			
			int intCatchGridInstruction = strFormat.IndexOf(Convert.ToString('£')) + 1;
			if (intCatchGridInstruction > 0)
			{
				while (intCatchGridInstruction > 0)
				{
					// get word up to sql id...
					sb.Append(MBString.Str_Nxt_Stx(ref strFormat, Convert.ToString('£')));
					strWhere = MBString.Str_Nxt_Stx(ref strFormat, "|");
					// sql query? remove query...
					intPos = strWhere.IndexOf(Convert.ToString('§')) + 1;
					if (intPos > 0 && intPos < strWhere.Length)
						sb.Append(strWhere.Substring(intPos));
					if (strFormat.Length > 0)
						sb.Append("|");

					intCatchGridInstruction = strFormat.IndexOf(Convert.ToString('£')) + 1;
				}
				return sb.ToString() + strFormat;
			}
			return strFormat;
		}

		/// <summary>
		/// True unless the expression uses '*' or '/' with no '[' in it; e.g. "[a]+[b]" and "x*[y]"
		/// pass, while "sum(t.f)/2" fails.
		/// </summary>
		public static bool ShouldDoColumnMath(string calcExpression)
		{
			// a * calc like this: sum(apmvi.amt)/[boo+aah]*100 = bad (unless pure math) #Error
			bool result = false;
			result = true;
			if (calcExpression.IndexOf('*') >= 0 || calcExpression.IndexOf('/') >= 0)
			{
				if (calcExpression.IndexOf('[') + 1 == 0)
					result = false;
			}
			return result;
		}
		#endregion


		#region private static methods

		// not server communication...just drill to properties
		private static bool ResultsContainsDrillableNumericField(Controller drillDownController, string strResults, ref MiddleMan.FldPrp fieldInfo)
		{
			// Checks each valid table.field in the results in order and stops at the first numeric
			// one whose table allows drill. fieldInfo is left holding the properties of the last
			// field looked up, which is that match whenever true is returned.
			bool result = false;
			string strField = string.Empty;

			string strFields = strResults;
			while (strFields.Length > 0)
			{
				strField = GetNextField(ref strFields, ".");
				if (strField.Length > 0)
				{
					MiddleMan.Dbs_Get_Prp_New(ref strField, ref fieldInfo);
					if (fieldInfo.FldTyp == "N" && TableAllowsDrill(drillDownController, strField))
					{
						result = true;
						break;
					}
				}
			}
			return result;
		}

		// has to be both; either can be true; - not communicating with server
		// if results were recnum, we may assume 'related' is its last file property
		private static bool ResultIsRecnumOrRelated(ref string strResult, MiddleMan.FldPrp fieldInfo)
		{
			// Splits at fixed positions: the first 6 characters are the table and everything after
			// position 7 is the field. A fieldProps entry with FldNum 0 passes; otherwise any
			// related field on fieldInfo replaces strResult and also passes.
			bool result= false;
			string strTable = strResult.ToLower().Substring(0, Math.Min(strResult.Length, 6));
			string strField = strResult.ToLower().Substring(Math.Min(strResult.Length, 7));
			MiddleMan.FldPrp myFldPrp;
			if (MiddleMan.fieldProps.TryGetValue(strTable + "." + strField, out myFldPrp) && myFldPrp.FldNum == 0)
				result = true;
			else if (fieldInfo.RelFld.Length > 0)
			{
				strResult = fieldInfo.RelFld;
				result = true;
			}

			return result;
		}

		public static string GetNextField(ref string strSource, string delim)
		{
			// pt is the 1-based position of the first delimiter. A field needs 6 characters before
			// it and at least 6 after, and the 13-character window from pt - 7 is returned while
			// the source resumes after the 6 field characters. E.g. "xx(aaaaaa.bbbbbb)" yields
			// "aaaaaa.bbbbbb" and leaves ")". Failing the length test empties the source, which
			// ends the callers' loops.
			string result = string.Empty;
			int pt = strSource.IndexOf(delim) + 1;
			if (pt > 6 && strSource.Substring(pt).Length >= 6)
			{
				result = strSource.Substring((pt - 7), 13);
				strSource = strSource.Substring(pt + 6);
			}
			else
				strSource = "";

			// With "." as delimiter the window must also be a valid field per DataDefs; otherwise
			// "" is returned, although the source has already been advanced.
			if (delim == "." && result != "" && !DataDefs.IsValidField(result))
				result = "";
			return result;
		}

		public static bool TableAllowsDrill(Controller drillDownController, string strField)
		{
			bool okToDrill = false;
			// The table is the first 6 characters, lower-cased, and the controller's caches are
			// consulted first. Then the table's "¦0" entry must exist with CanDrl 0 and a non-null
			// TblNme. A table without a related field is allowed; one with a related field is
			// allowed only if the related table's entry also has CanDrl 0. Verdicts are cached
			// only in those last branches, so a missing entry or non-zero CanDrl returns false
			// uncached. Names under 6 characters are never allowed.
			string strFile = strField.Substring(0, Math.Min(strField.Length, 6)).ToLower();

			if (strField.Length >= 6)
			{
				if (drillDownController != null)
				{
					if (drillDownController.tablesAllowingDrillDown.Contains(strFile))
						return true;
					else if (drillDownController.tablesNotAllowingDrillDown.Contains(strFile))
						return false;
				}
				MiddleMan.FldPrp myFldPrp;
				if (MiddleMan.fieldProps_ByTableAndFieldNum.TryGetValue(strFile + "¦0", out myFldPrp) 
					&& myFldPrp.CanDrl == 0)
				{
					if (myFldPrp.TblNme != null)
					{
						if (myFldPrp.RelFld.Length == 0)
						{
							okToDrill = true;
							if (drillDownController != null)
								drillDownController.tablesAllowingDrillDown.Add(strFile);
						}
						else
						{
							string strRelFile = (myFldPrp.RelFld).Substring(0, Math.Min(myFldPrp.RelFld.Length, 6)).ToLower();
							MiddleMan.FldPrp myFldPrp1;
							if (MiddleMan.fieldProps_ByTableAndFieldNum.TryGetValue(strRelFile + "¦0", out myFldPrp1) 
								&& myFldPrp1.CanDrl == 0)
							{
								okToDrill = true;
								if (drillDownController != null)
									drillDownController.tablesAllowingDrillDown.Add(strFile);
							}
							else if (drillDownController != null)
								drillDownController.tablesNotAllowingDrillDown.Add(strFile);
						}
					}
				}
			}
			return okToDrill;
		}

		// Parameters: user defined columns(left inner, queryCount, drillableFields
		public static string BuildGridTag(Controller drillDownController, string tag, string calcFields, int queryCount, ref string drillFields)
		{
			int idx = 0;
			string calcChar = string.Empty;
			string field = string.Empty;
			string relfld = string.Empty;
			string prependComma = "`";
			bool drillable = false;

			while (idx < calcFields.Length)
			{
				idx += 1;
				// 'value' char built behind...
				calcChar = calcFields[idx - 1].ToString();
				if (MBString.IsNumeric(calcChar))
				{
					drillable = true;
					tag += prependComma + calcChar;
					prependComma = "";
				}
				else
				{
					// the seperator ","
					if (drillable)
					{
						drillable = false;
						prependComma = "`";
						tag += ",";
					}
					if (calcChar == "\"" && idx < calcFields.Length)
						// strings not relevant inside where clause...
						idx = MBString.Str_Find_Next(idx, calcFields, "\"");
					else if (calcChar == "+" || calcChar == "-" || calcChar == "*" || calcChar == "/")
						tag = tag + calcChar + ",";
					else if (calcChar == "(" || calcChar == ")")
						tag = AddParenToTag(tag, calcChar);
					// find only "." for valid fields
					else if (calcChar == ".")
					{
						// idx is the 1-based position of the '.', as ParseField expects. E.g. with
						// calcFields "aaaaaa.bbbbbb+2" and an empty tag, the field is added as
						// "aaaaaa.bbbbbb¥0¥,", the '+' adds "+," and the 2 adds "`2", support
						// fields aside.
						field = ParseField(idx, calcFields).ToLower();
						tag = AddFieldToTag(drillDownController, tag, ref field, queryCount, SupportType.eNotSupport);
						// Stopping here returns the tag built so far when only the field was
						// invalid, or an empty tag when its table cannot be drilled.
						if (tag.Length <= 0 || field.Length <= 0)
							break;
						// add it to drill list
						if (drillFields.IndexOf(field) + 1 == 0)
						{
							drillFields = drillFields + field + ",";
							// if wheredata field, add it...
							relfld = GetIncludedField(field).ToLower();
							if (relfld.Length > 0)
							{
								tag = AddFieldToTag(drillDownController, tag, ref relfld, queryCount, SupportType.eIncluded);
							}
							if (relfld.Length > 0 && drillFields.IndexOf(relfld) + 1 == 0)
							{
								drillFields = drillFields + relfld + ",";
							}

							relfld = GetRecnumOrRelfld(field).ToLower();
							if (relfld.Length > 0)
							{
								tag = AddFieldToTag(drillDownController, tag, ref relfld, queryCount, SupportType.eRelated);
							}
							if (relfld.Length > 0 && drillFields.IndexOf(relfld) + 1 == 0)
							{
								drillFields = drillFields + relfld + ",";
							}
							if (tag.Length == 0)
								break;
						}
						// Skips the 6 field characters after the '.', which ParseField has already
						// taken.
						idx += 6;
					}
				}
			} // while idx < len
			return tag;
		}
		
		private static bool IsCalcMixOfFields(string calcExpression)
		{
			// calc consists of both 'column math' & 'a field by itself'...
			bool result = false;
			string fieldName = string.Empty;
			bool hasFieldByItself = false;
			string literal = "[";
			string strFields = calcExpression;
			while (strFields.Length > 0)
			{
				fieldName = MBString.Str_Nxt_Stx(ref strFields, literal);
				if (literal == "[")
				{
					if (GetNextField(ref fieldName, ".").Length > 0)
					{
						hasFieldByItself = true;
						break;
					}
					literal = "]";
				}
				else
					literal = "[";
			}
			if (hasFieldByItself)
			{
				// a * calc like this: sum(apmvi.amt)/[boo+aah]*100 = bad #Error
				if (calcExpression.IndexOf('*') >= 0 || calcExpression.IndexOf('/') >= 0)
					result = true;
			}
			return result;
		}

		private static string ProcessPreceedingFields(Controller drillDownController, ref string tag, string calcExpression)
		{
			string myCalc = string.Empty;
			string strHead = string.Empty;
			int varPos = calcExpression.IndexOf('[');
			if (varPos > 0)
			{
				myCalc = calcExpression.Substring(varPos);
				strHead = calcExpression.Substring(0, Math.Min(calcExpression.Length, varPos));
				if (StringContainsValidTableDotField(strHead))
				{
					// Join prefixed to column math (usually begins with a table file)
					// ASSUMPTION: cstutl.taxare_file+[apmvi.amt - apmvi.disc_taken]
					// ASSUMPTION: substr(apmvi.descr,4)+[apmvi.amt - apmvi.disc_taken]
					string dummy = "";
					tag = BuildGridTag(drillDownController, tag, strHead, 0, ref dummy);
					if (tag == "")
						myCalc = "";
				}
				else
				{
					strHead = strHead.Replace(" ", "");
					if (!MBString.Str_Not_Ins(0, strHead, "+-*/()"))
					{
						string dummy = "";
						tag = BuildGridTag(drillDownController, tag, strHead, 0, ref dummy);
					}
					else
					{
						myCalc = "";
						tag = "";
					}
				}
			}
			else
				myCalc = calcExpression;

			return myCalc;
		}

		private static bool StringContainsValidTableDotField(string strData)
		{
			string strField = string.Empty;
			string strCalc = strData;
			while (strCalc.Length > 0)
			{
				strField = GetNextField(ref strCalc, ".");
				if (strField.Length > 0)
					return true;
			}
			return false;
		}

		private static string GetSelectFields(string fieldList)
		{
			// Positions are 1-based: intSelect points just past "SELECT" and intFrom at "FROM ",
			// so "select x from t" yields "x" after trimming. Parentheses are then dropped by
			// RemoveUnwantedParens, and SUM( wrappers by RemoveSumFromList.
			int intSelect = fieldList.ToUpper().IndexOf("SELECT") + 1 + "SELECT".Length;
			int intFrom = fieldList.ToUpper().IndexOf("FROM ") + 1;

			fieldList = fieldList.Substring((intSelect - 1), (intFrom - intSelect)).Trim();
			fieldList = RemoveUnwantedParens(fieldList);
			if (fieldList.ToUpper().IndexOf("SUM") >= 0)
				return RemoveSumFromList(fieldList);
			return fieldList;
		}

		private static string RemoveUnwantedParens(string selectFields)
		{
			int idx = 0;
			int iEnd = 0;
			string str1 = string.Empty;
			string str2 = string.Empty;
			string str3 = string.Empty;
			string str4 = string.Empty;
			string strTemp = string.Empty;

			// ROUND(apmvi.amt,2)
			// SUM ( APD.BALANCE ) + SUM ( APD.RETAINAGE ) / 100
			// ROUND ( SUM ( apmvi.amt  /   100 ),2)
			if (selectFields.IndexOf('(') >= 0)
			{
				// Without '*' or '/' anywhere, every parenthesis is deleted; e.g.
				// "ROUND(apmvi.amt,2)" becomes "ROUNDapmvi.amt,2".
				if (selectFields.IndexOf('*') + 1 == 0 && selectFields.IndexOf('/') + 1 == 0)
				{
					strTemp = selectFields.Replace("(", "");
					strTemp = strTemp.Replace(")", "");
				}
				else
				{
					idx = selectFields.IndexOf('(') + 1;
					while (idx > 0)
					{
						iEnd = selectFields.IndexOf(')', idx) + 1;
						str1 = selectFields.Substring((idx - 1), (iEnd - idx + 1));
						// Only parenthesised groups without * or / lose their parens; groups with
						// * or / are kept. Each pass uses the first ")" after its "(", so
						// nested groups are not matched pair by pair.
						if (str1.IndexOf('*') + 1 == 0 && str1.IndexOf('/') + 1 == 0)
						{
							str2 = selectFields.Substring(0, Math.Min(selectFields.Length, (idx - 1)));
							str3 = selectFields.Substring(idx, (iEnd - idx - 1));
							str4 = selectFields.Substring(iEnd);
							selectFields = str2 + str3 + str4;
						}
						idx = selectFields.IndexOf("(", idx) + 1;
					}
					strTemp = selectFields;
				}
			}
			else
				strTemp = selectFields;
			return strTemp;
		}

		private static string RemoveSumFromList(string strFields)
		{
			// Spaces go first, so "SUM (" also matches. Each pass deletes the four characters of
			// the first "SUM(", in any case, and then the first ')' after that point; e.g.
			// "sum(x)+y" becomes "x+y".
			strFields = strFields.Replace(" ", "");
			int intPos = strFields.ToUpper().IndexOf("SUM(") + 1;
			while (intPos > 0)
			{
				strFields = strFields.Substring(0, Math.Min(strFields.Length, (intPos - 1))) + strFields.Substring(intPos + 3);
				intPos = strFields.IndexOf(")", intPos - 1) + 1;
				strFields = strFields.Substring(0, Math.Min(strFields.Length, (intPos - 1))) + strFields.Substring(intPos);
				intPos = strFields.ToUpper().IndexOf("SUM(") + 1;
			}
			return strFields;
		}

		private static string GetFieldsToIgnore(string drillFields, string queryFields)
		{
			// Lists each valid field from drillFields that does not occur in queryFields as a
			// case-insensitive substring, each followed by a comma.
			string result = string.Empty;
			StringBuilder rFields = new StringBuilder();
			rFields.Append(string.Empty);

			// find which fields are in drill and not in sql...
			string field = string.Empty;
			string strFields = drillFields;
			while (strFields.Length > 0)
			{
				field = GetNextField(ref strFields, ".");
				if (queryFields.ToUpper().IndexOf(field.ToUpper()) + 1 == 0)
						rFields.Append(field + ",");
			}
			return rFields.ToString();
		}

		public static void BuildGridFormattingForSQL(string calcExpression, string calcName, Controller drillDownController, string reportFieldList)
		{
			string myCalc = string.Empty;
			string myCalcCopy = string.Empty;
			int queryCount = 0;
			// to avoid #Error in 1st iteration...
			string[] drillData = {""};
			string[] ignoreFields = {""};
			string myFormat = string.Empty;
			string workingTag = string.Empty;
			string sqlFields = string.Empty;
			string gridTag = string.Empty;
			// When column math is allowed but the calc mixes plain fields with '*' or '/', the
			// expression is emptied. Nothing is tagged then, and an empty tag and format are
			// stored.
			bool allowArray = ShouldDoColumnMath(calcExpression);
			if (allowArray)
			{
				if (IsCalcMixOfFields(calcExpression))
					calcExpression = "";
			}
			myCalcCopy = ProcessPreceedingFields(drillDownController, ref myCalc, calcExpression);
			while (myCalcCopy.Length > 0)
			{
				// Both arrays are resized to queryCount + 1 entries on every pass, so index
				// queryCount always exists and entries not filled stay empty strings.
				Array.Resize(ref drillData, queryCount + 1);
				drillData[drillData.GetUpperBound(0)] = string.Empty;
				Array.Resize(ref ignoreFields, queryCount + 1);
				ignoreFields[ignoreFields.GetUpperBound(0)] = string.Empty;

				if (myCalcCopy.IndexOf(']') >= 0)
				{
					sqlFields = MBString.Str_Nxt_Stx(ref myCalcCopy, "]");
					sqlFields = GetSelectFields(sqlFields);
				}
				else 
				{
					sqlFields = myCalcCopy;
					myCalcCopy = "";
				}

				// build tag for selected fields...
				myCalc = BuildGridTag(drillDownController, myCalc, sqlFields, queryCount, ref workingTag);
				// An empty tag comes from a non-drillable table or a rejected head. The loop then
				// ends, and the empty tag is what gets stored.
				if (myCalc.Length > 0)
				{
					if (workingTag.Length > 0)
					{
						drillData[queryCount] = workingTag;
						ignoreFields[queryCount] = GetFieldsToIgnore(workingTag, sqlFields);
					}
				}
				else
					myCalcCopy = "";

				myCalcCopy = ProcessPreceedingFields(drillDownController, ref myCalc, myCalcCopy);
				// workingTag collects drill fields for one query only, so it is cleared before the
				// next pass.
				workingTag = "";
				queryCount += 1;
			}

			if (myCalc.Length > 0)
			{
				gridTag = myCalc;
				// BuildFormatFromTag rewrites gridTag into the plain field list, which replaces
				// myCalc, and returns the format built in the same walk.
				myFormat = BuildFormatFromTag(ref gridTag);
				myCalc = gridTag;
			}
			if (drillDownController != null)
				drillDownController.StoreTempGridFormat(calcName, myCalc.ToLower(), myFormat, drillData, ignoreFields, allowArray);
		}

		private static string AddParenToTag(string tag, string @char)
		{
			// An opening parenthesis is appended. A closing one replaces the tag's last character,
			// normally the ',' after a field, and then restores it, so "f¥0¥," becomes "f¥0¥),".
			if (@char == "(")
				return tag + @char;
			
			return tag.Substring(0, tag.Length - 1) + @char + ",";
		}

		private static string ParseField(int linePos, string strSource)
		{
			// linePos is the 1-based position of the '.', so 6 characters must precede it and 6
			// follow; e.g. "aaaaaa.bbbbbb" with linePos 7 returns the whole string.
			if (linePos > 6 && linePos + 6 <= strSource.Length)
				return strSource.Substring((linePos - 7), 13);
			
			return "";
		}

		/// <summary>
		/// Outcome of GetFieldValidationType as AddFieldToTag uses it: drop the field, add it, or
		/// abandon the whole tag.
		/// </summary>
		private enum ValidationType
		{
			eNotValidField = 0,
			eFullValidation = 1,
			eNotDrillableTable = 2
		}

		private static string AddFieldToTag(Controller drillDownController, string tag, ref string field, int queryCount, SupportType fieldType)
		{
			// Main fields (eNotSupport) are appended with the query number between '¥' markers.
			// Supporting fields are inserted by InsertField unless already present. An invalid
			// field clears field and leaves the tag as it was; a non-drillable table returns an
			// empty tag, which callers treat as a stop.
			string strReturn = string.Empty;
			switch (GetFieldValidationType(drillDownController, tag, field))
			{
				case ValidationType.eNotValidField:
					field = "";
					strReturn = tag;
					break;
				case ValidationType.eFullValidation:
					if (fieldType == SupportType.eNotSupport)
						strReturn = tag + field + Convert.ToString('¥') + queryCount + Convert.ToString('¥') + ",";
					else if (tag.IndexOf(field) + 1 == 0)											// field not in tag, add it with recnum(?)
						strReturn = InsertField(field, tag, fieldType);
					else
						strReturn = tag;
					break;
				case ValidationType.eNotDrillableTable:
					strReturn = "";
					break;
			}
			return strReturn;
		}

		private static string GetIncludedField(string field)
		{
			string strResult = string.Empty;
			// The table's "¦0" entry may name a DrlInc field. The result is the input's first 7
			// characters (table and dot) followed by that name, or empty when there is none.
			string strFile = field.Substring(0, Math.Min(field.Length, 6)).ToLower();
			MiddleMan.FldPrp myFldPrp;
			if (MiddleMan.fieldProps_ByTableAndFieldNum.TryGetValue(strFile + "¦0", out myFldPrp)
				&& !String.IsNullOrEmpty(myFldPrp.DrlInc))
			{
				strResult = field.Substring(0, Math.Min(field.Length, 7)) + myFldPrp.DrlInc;
			}
			return strResult;
		}

		private static string GetRecnumOrRelfld(string field)
		{
			// Recnum fields yield nothing. Otherwise the same table's recnum field is used when
			// DataDefs accepts it; failing that, the field's related field is used when it ends in
			// "recnum" in any case; failing both, the result is empty.
			string result = string.Empty;
			string filenameRecnum = string.Empty;
			MiddleMan.FldPrp fieldProps = default(MiddleMan.FldPrp);

			result = "";
			if (!field.EndsWith("recnum"))
			{
				filenameRecnum = field.Substring(0, Math.Min(field.Length, 7)) + "recnum";
				// if original field has a changed relfld, this would not work
				if (DataDefs.IsValidField(filenameRecnum))
					result = filenameRecnum;
				else
				{
					MiddleMan.Dbs_Get_Prp_New(ref field, ref fieldProps);
					if (fieldProps.RelFld.Substring(fieldProps.RelFld.Length - Math.Min(fieldProps.RelFld.Length, 6)).ToLower() == "recnum")
						result = fieldProps.RelFld;
				}
			}
			return result;
		}

		private static ValidationType GetFieldValidationType(Controller drillDownController, string tag, string field)
		{
			// A field already inside the tag, found by substring, passes without further checks. A
			// new one must be 13 characters long, valid per DataDefs and in a table that
			// TableAllowsDrill accepts.
			ValidationType result = ValidationType.eNotValidField;
			if (tag.IndexOf(field) + 1 == 0)
			{
				if (field.Length == 13 && DataDefs.IsValidField(field))
				{
					if (TableAllowsDrill(drillDownController, field))
						result = ValidationType.eFullValidation;
					else
						result = ValidationType.eNotDrillableTable;
				}
			}
			else																//probably this is an avg field already there...
				result = ValidationType.eFullValidation;

			return result;
		}

		public static string InsertField(string field, string tag, SupportType fieldType)
		{
			int prev = 0;
			int linePos = 0;
			string fileName = string.Empty;
			string tableName = field.Substring(0, Math.Min(field.Length, 6));		// Start at 0 else find 'pmci' in 'apmci'

			if (tag.IndexOf(tableName + ".recnum") >= 0)
				linePos = tag.IndexOf(tableName + ".recnum") + 1 + 12;
			else
				linePos = 0;

			// file name not found, therefore new file...next in this chain
			if (linePos == 0)
			{
				// if not present, add new field from file when possible...
				// find last file.x instance...we must check for 6 character file only...
				prev = tag.Substring(0, tag.Length - 1).LastIndexOf(".") + 1;
				fileName = tag.Substring(prev - 7, 6);
				while (tableName == fileName)								// insert before last recnum header, only if diff
				{
					linePos = tag.Substring(0, tag.Length - 1).LastIndexOf(".", prev - 1 - 1) + 1;
					if (linePos <= 0)
						break;
					fileName = tag.Substring(linePos - 7, 6);
					if (tableName != fileName)
						break;
					prev = linePos;
				}
			}
			// GetInsertionPoint's prev parameter receives linePos here and its linePos parameter
			// receives prev, so the insertion point is derived from prev.
			linePos = GetInsertionPoint(tag, linePos, prev);
			if (linePos == 0)															// this happens on Not Supported Fields
				return "`" + field + "," + tag;
			return tag.Substring(0, Math.Min(tag.Length, linePos)) + ",`" + field + tag.Substring(linePos);
		}

		private static int GetInsertionPoint(string tag, int prev, int linePos)
		{
			// Starts 8 before the 1-based '.' position, which is the character just ahead of that
			// field's table name, and walks back to the nearest ','. Starting at or reaching index
			// 0 returns 0.
			prev = linePos - 8;
			if (prev <= 0)
				prev = 0;
			else
			{
				while (prev > 0)
				{
					if (tag[prev].ToString() == ",")
						break;
					prev -= 1;
				}
			}
			return prev;
		}

		public static string BuildFormatFromTag(ref string strTag)
		{
			string strText = string.Empty;
			StringBuilder sb = new StringBuilder();
			sb.Append(string.Empty);

			string relfld = string.Empty;
			string newTag = string.Empty;
			int parenPos = 0;
			string fieldTag = string.Empty;
			
			//the "," delimiter
			strTag = strTag.ToLower();
			while(strTag.Length > 0) 
			{
				strText = MBString.Str_Nxt_Stx(ref strTag, ",");

				// adding calc name, nonrecnum grid definitions, and stuff that is not a field to formatting string
				if (strText.Length < 13)
				{
					sb.Append("|^" + strText);
					if (strText == "+" || strText == "-" || strText == "*" || strText == "/")
						newTag += ",";
					else
						newTag = newTag + (strText.Replace("`", "")) + ",";
				}
				else if (strText.Length == 13)
				{
					sb.Append(GetFormatText(strText));
					newTag = newTag + strText + ",";
				}
				else if (strText.Length == 14)
				{
					parenPos = sb.ToString().Length;
					relfld = GetFormatText(strText.Substring(1));
					// not every line has a relfld...
					if (relfld.IndexOf("|<") >= 0)
						sb.Append(relfld);
					else
						sb.Append(relfld.Substring(0, Math.Min(relfld.Length, 2)) + "`" + relfld.Substring(2));
						//insert query indicator in format after the delimiter
					newTag = newTag + strText.Substring(1) + ",";
				}
				// not every field after first has trailing (
				else if (strText.Length > 14)
				{
					if (strText.StartsWith("("))
					{
						parenPos = 1;
						// parenPos ends one past the last leading '(' in 1-based terms, so
						// parenPos - 1 is both the count of parentheses and the 0-based index
						// where the field starts.
						while (strText[parenPos - 1].ToString() == "(")
							parenPos++;
						fieldTag = strText.Substring(parenPos - 1, 13);
						relfld = GetFormatText(fieldTag);
						sb.Append(relfld.Substring(0, Math.Min(relfld.Length, 2)) + new string('(', parenPos - 1) + relfld.Substring(2) + strText.Substring(strText.IndexOf(Convert.ToString('¥'))));
					}
					else
					{
						fieldTag = strText.Substring(0, Math.Min(strText.Length, 13));
						sb.Append(GetFormatText(fieldTag) + strText.Substring(strText.IndexOf(Convert.ToString('¥'))));
					}
					newTag = newTag + fieldTag + ",";
				}
			}
			// leave tag like "pmci.recnum,(apmci.mtype = "C") ,#ERROR,apmci.mtype
			strTag = newTag.Substring(0, newTag.Length - 1);
			return sb.ToString().Substring(1);
		}

		// only add data for those values to be drilled to
		public static bool IsOkToAddGridData(CalcFieldData calcFieldObject, bool isSimpleCalc)
		{
			// Result fields shorter than 13 characters cannot hold a table.field and are refused.
			// Otherwise simple calcs and if-then-else calcs qualify, and any other type does not.
			bool okToAdd = false;
			// check for smallest possible _file.recnum
			if (calcFieldObject.cfResultFields.Length < 13)
				okToAdd = false;
			else if (isSimpleCalc)
				okToAdd = true;
			else if (calcFieldObject.cfFieldType == CalcFieldType.eIf_Then_Else)
				okToAdd = true;
			return okToAdd;
		}

		public static string ProcessRowWithMath(string strRow, string strFormat)
		{
			string strField = string.Empty;
			string strCell = string.Empty;
			string strCellCopy = string.Empty;
			string srCalc = string.Empty;
			string strNewRow = string.Empty;
			
			int cntPosition = 0;
			StringBuilder sb = new StringBuilder();
			sb.Append(string.Empty);

			if (strRow.Length == 0)
				return string.Empty;
			// A trailing '\r' is dropped so that the last cell does not carry it into the
			// calculation.
			if (strRow[strRow.Length - 1] == '\r')
				strCellCopy = strRow.Substring(0, strRow.Length - 1);
			else
				strCellCopy = strRow;
			
			string strFormatCopy = strFormat;
			// built row partly on reading data...
			while (strCellCopy.Length > 0)
			{
				strCell = MBString.Str_Nxt_Stx(ref strCellCopy, "\t");
				strField = MBString.Str_Nxt_Stx(ref strFormatCopy, "|");
				// A where clause stored between '£' and '§' is cut out, keeping the text before
				// '£' and after '§'.
				if (strField.IndexOf("£") >= 0)
				{
					// make a copy of string value...
					sb = new StringBuilder(strField.Substring(0, Math.Min(strField.Length, strField.IndexOf("£"))));
					if (strField.IndexOf("§") + 1 < strField.Length)
						sb.Append(strField.Substring(strField.IndexOf("§") + 1));
					strField = sb.ToString();
				}
				if (strField.IndexOf(">`") >= 0 || strField.StartsWith("<"))
				{
					// don't add variable name "USERDEF" or "user_string"
					strNewRow = strNewRow + strCell + "\t";
				}
				else
				{
					if (strCell == "")
						strCell = "0.00";
					if (strField.StartsWith("^"))
					{
						strNewRow = strNewRow + strField.Substring(1).Replace("`", "") + "\t";
						srCalc = srCalc + strField.Substring(1).Replace("`", "");
					}
					else
					{
						//test for paren...
						if (strField.Length > 1)
						{
							// Leading parentheses after the one-character prefix are counted from
							// 1-based position 2 and placed before the cell; e.g. ">((x" gives 2.
							// The continue skips the closing-parenthesis check for this entry.
							if (strField[1].ToString() == "(")
							{
								cntPosition = 2;
								while (strField[cntPosition - 1].ToString() == "(")
									cntPosition++;

								strNewRow = strNewRow + new string('(', cntPosition - 2) + strCell + "\t";
								srCalc = srCalc + new string('(', cntPosition - 2) + strCell;
								continue;
							}
						}
						// For a trailing ')', everything from the entry's first ')' onward follows
						// the cell.
						if (strField.EndsWith(")"))
						{
							strNewRow = strNewRow + strCell + strField.Substring(strField.IndexOf(')')) + "\t";
							srCalc = srCalc + strCell + strField.Substring(strField.IndexOf(')'));
						}
						else
						{
							strNewRow = strNewRow + strCell + "\t";
							srCalc += strCell;
						}
					}
				}
			}
			//preparing for "evaluate"...
			srCalc = srCalc.Replace(",", "");
			return strNewRow + "=\t" + Convert.ToString(MBString.Evaluate(ref srCalc)) + "\r";
		}

		// get rid of unwanted fields in recap inner line definitions
		public static string RemoveFields(string strData)
		{
			// Blanks every cell that is a valid plain table.field while keeping its tab, copies
			// all other cells, and trims the final tab.
			string strReturn = string.Empty;
			StringBuilder sb = new StringBuilder();
			sb.Append(string.Empty);
			
			string strField = string.Empty;
			string strCatch = strData;
			while (strCatch.Length > 0)
			{
				strField = MBString.Str_Nxt_Stx(ref strCatch, "\t");
				if (IsNormalField(strField))
					sb.Append("\t");
				else
					sb.Append(strField + "\t");
			}
			if (sb.ToString().Length > 0)
				strReturn = sb.ToString().Substring(0, sb.ToString().Length - 1);
			return strReturn;
		}

		public static bool IsNormalField(string strField)
		{
			bool result = false;
			if (strField.Trim().Length == 13)
			{
				if (strField.Trim()[6].ToString() == "." && DataDefs.IsValidField(strField))
					result = true;
			}
			return result;
		}

		private static string GetFormatText(string field)
		{
			string strField = string.Empty;
			string strRelfld = string.Empty;
			string strFileDesc = string.Empty;
			string strTable = field.Substring(0, Math.Min(field.Length, 6)).ToLower();
			MiddleMan.FldPrp myFldPrp;
			if (MiddleMan.fieldProps_ByTableAndFieldNum.TryGetValue(strTable + "¦0", out myFldPrp))
			{
				strFileDesc = myFldPrp.TblDsc;
				strField = field.ToLower().Substring(Math.Min(field.Length, 7));
				MiddleMan.FldPrp myFldPrp1;
				if (MiddleMan.fieldProps.TryGetValue(strTable + "." + strField, out myFldPrp1) && myFldPrp1.FldNum > 0)
					return GetFieldFormat(strFileDesc, field);
				return "|>" + strFileDesc;
			}
			return "|>";
		}

		public static string GetFieldFormat(string tableDesc, string fieldName)
		{
			string result = string.Empty;
			string fldType = string.Empty;

			string fldDesc = GetFieldDescription(fieldName, ref fldType);
			if (fldType == "N")
				return "|>" + Convert.ToString('¤') + tableDesc + Convert.ToString('¤') + " " + fldDesc;
			else
				return "|<" + Convert.ToString('¤') + tableDesc + Convert.ToString('¤') + " " + fldDesc;
		}

		private static string GetFieldDescription(string fieldName, ref string fieldType)
		{
			MiddleMan.FldPrp myFldPrp = default(MiddleMan.FldPrp);
			MiddleMan.Dbs_Get_Prp_New(ref fieldName, ref myFldPrp);
			// MBString.GetUserDefOrLocalizedDataIfExists picks the description from the field,
			// user and Canadian descriptions plus the Canada licence flag. The field type is
			// returned trimmed through the ref parameter.
			string fldDesc = MBString.GetUserDefOrLocalizedDataIfExists(myFldPrp.FldDsc.Trim(), myFldPrp.UsrDsc.Trim(), myFldPrp.CanDsc.Trim(), LicensingVersion.DefInstance.IsCanadaLicense);
			fieldType = myFldPrp.FldTyp.Trim();
			return fldDesc;
		}

		private static string GetFieldDescription(string fieldName)
		{
			string fieldType = "";
			return GetFieldDescription(fieldName, ref fieldType);
		}

		public static bool OkToRunDrillDownQuery(Controller controller, CalcFieldData cfData)
		{
			// True only when the controller and the calc data are both non-null and cfCanDrill is
			// set.
			bool canRun = false;
			if (controller != null)
			{
				if (cfData != null)
				{
					if (cfData.cfCanDrill)
						canRun = true;
				}
			}
			return canRun;
		}

		// this usually happens on SQL querries like count...
		public static void ReplaceRecnumFields(Controller drillDownController, string fieldList, string[] fieldData, string calcName)
		{
			// Only query calcs are changed. The lower-cased field list is walked item by item with
			// a 1-based counter while "recnum" still occurs in what remains. Each recnum item's
			// name in grid row 1 is replaced by fieldData at that same 1-based index. Items after
			// the last recnum item are never reached.
			string strField = string.Empty;
			string strRecnum = string.Empty;
			int intArray = 0;

			CalcFieldData cfData = drillDownController.FindCalcFieldData(calcName);
			if (cfData != null)
			{
				if (cfData.cfFieldType == CalcFieldType.eQuery)
				{
					strField = fieldList.ToLower();
					while (strField.IndexOf("recnum") >= 0)
					{
						intArray += 1;
						strRecnum = MBString.Str_Nxt_Stx(ref strField, ",");
						if (strRecnum.IndexOf("recnum") >= 0)
							cfData.UpdateGridRowData(cfData.GetGridRowData(1).Replace(strRecnum, fieldData[intArray]), 1);
					}
				}
			}
		}

		// fill in all missing query fields and check to see if  numeric values are fixed for 2 decimal places
		public static void ReplaceFieldInCalcFieldData(Controller drillDownController, string fieldName, string fieldData, string calcName)
		{
			// Only query calcs are changed: the field name in grid row 1 is replaced by fieldData,
			// except that a zero value for a numeric field with 2, 4 or 6 decimals is written as
			// "0.00".
			MiddleMan.FldPrp fieldInfo = default(MiddleMan.FldPrp);

			CalcFieldData cfData = drillDownController.FindCalcFieldData(calcName);
			if (cfData != null)
			{
				if (cfData.cfFieldType == CalcFieldType.eQuery)
				{
					MiddleMan.Dbs_Get_Prp_New(ref fieldName, ref fieldInfo);
					if (fieldInfo.FldTyp == "N")
						if (fieldInfo.FldDec == 2 || fieldInfo.FldDec == 4 || fieldInfo.FldDec == 6)
							if (MBString.Str_Num_Val(fieldData) == 0)
								fieldData = "0.00";
					cfData.UpdateGridRowData(cfData.GetGridRowData(1).Replace(fieldName, fieldData), 1);
				}
			}
		}

		public static string SetWhereClauseInFormat(string whereClause, int queryCount, string gridFormat)
		{
			StringBuilder sb = new StringBuilder();
			sb.Append(string.Empty);
			int intArray = 0;

			string strArray = gridFormat;
			while(strArray.Length > 0)
			{
				sb.Append(MBString.Str_Nxt_Str(1, ref strArray, Convert.ToString('¥')));
				if (strArray.Length > 0)
				{
					intArray = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref strArray, Convert.ToString('¥')));
					if (intArray == queryCount)
						sb.Append(Convert.ToString('£') + whereClause + Convert.ToString('§'));
					else
						sb.Append(Convert.ToString('¥') + intArray + Convert.ToString('¥'));
				}
			}
			return sb.ToString();
		}

		public static string GetDrillDownWhereClause(string strSQL)
		{
			string strField = string.Empty;
			string strZDBDesc = string.Empty;
			// Takes everything from 6 characters past the first "WHERE", in any case, which skips
			// the keyword and one more character. Each valid table.field in that text is then
			// replaced by the field's description.
			string strWhere = strSQL.Substring(strSQL.ToUpper().IndexOf("WHERE") + 6);

			string strSQLCalc = strWhere;
			while (strSQLCalc.Length > 0)
			{
				strField = GetNextField(ref strSQLCalc, ".");
				if (strField.Length > 0)
				{
					strZDBDesc = GetFieldDescription(strField);
					strWhere = strWhere.Replace(strField, strZDBDesc);
				}
			}
			return strWhere;
		}

		// Execute dynamic sql query on Data Definition; user defined menu query/drill + file/file report/
		// if final method call, fill in row with values from drill data grid and make drilling
		// data an empty string

		public static string Dbs_Qry_Val_Drill(Connection connection, ref string FldStr, ref string SqlQry, 
			Controller drillDownController, ref string calcName, ref int queryCount, string ignoreFields)
		{
			StringBuilder sb = new StringBuilder();
			sb.Append(string.Empty);

			string field = string.Empty;
			int cntIdx = 0;
			string strField = string.Empty;
			int fieldCount = 0;
			string[] fieldTypes;
			string[] fieldValues;
			string[] fields;
			MiddleMan.FldPrp myFldPrp = default(MiddleMan.FldPrp);
			// The field count is commas plus one. Every per-field array is indexed from 1, leaving
			// index 0 unused, and rows from ConvertToStringArray are read at the same 1-based
			// indexes.
			fieldCount = (MBString.Str_Ins_Cnt(FldStr, ",")) + 1;
			fieldTypes = new string[(fieldCount) + 1];
			fieldValues = new string[(fieldCount) + 1];
			fields = new string[(fieldCount) + 1];
			int rowNumber = 0;
			string usrCmd = string.Empty;

			strField = FldStr;
			// get all fields, discard tables...
			while (strField.Length > 0)
			{
				cntIdx += 1;
				field = MBString.Str_Nxt_Str(1, ref strField, ",");
				MiddleMan.Dbs_Get_Prp_New(ref field, ref myFldPrp);
				fieldTypes[cntIdx] = myFldPrp.FldTyp;
				fields[cntIdx] = field;
			}

			string[] rowFields = new string[(fieldCount) + 1]; 
			decimal[] rowData = new decimal[(fieldCount) + 1];

			RowData aRowData = MiddleMan.ReadData(connection, SqlQry);

			List<string> dataRows = aRowData.GetFieldData();
			if (dataRows.Count == 0)
			{
				// With no rows, a single empty row numbered 1, with an empty field list, is sent
				// to the controller.
				if (drillDownController != null)
				{
					rowNumber += 1;
					drillDownController.SetGridArrayData(rowFields, calcName, "", rowNumber, fieldTypes, queryCount);
				}
			}
			else
			{
				foreach (string row in dataRows)
				{
					rowFields = MBString.ConvertToStringArray(row);
					rowNumber += 1;
					for (cntIdx = 1; cntIdx <= fieldCount; cntIdx++)
					{
						if (fieldTypes[cntIdx] == "N")
							rowData[cntIdx] += MBString.Str_Num_Val(rowFields[cntIdx]);
						else
							fieldValues[cntIdx] = fieldValues[cntIdx] + rowFields[cntIdx];
					}
					if (drillDownController != null)
						drillDownController.SetGridArrayData(rowFields, calcName, FldStr, rowNumber, fieldTypes, queryCount);
				}
			}
			FldStr = "";
			for (cntIdx = 1; cntIdx <= fieldCount; cntIdx++)
			{
				// Membership in ignoreFields is a case-insensitive substring test, and an empty
				// ignoreFields keeps every field.
				if (ignoreFields.ToUpper().IndexOf(fields[cntIdx].ToUpper()) == -1)
				{
					// if fields and fieldData is the same in query, ignore field in drill list...
					FldStr = FldStr + fields[cntIdx] + ",";
					if (fieldTypes[cntIdx] == "N")
						sb.Append(rowData[cntIdx].ToString() + "\t");
					else
						sb.Append(fieldValues[cntIdx] + "\t");
				}
			}
			// The trailing comma is dropped only when at least one field was kept.
			if (FldStr.Length > 0)
				FldStr = FldStr.Substring(0, FldStr.Length - 1);
			return sb.ToString();
		}

		#endregion
	}
}
