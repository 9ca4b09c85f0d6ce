/*
 * Supports drill-down from calculated report fields: it decides whether a cell can be drilled,
 * builds the grid tag and format used to show a drill grid, and runs the queries that fill it.
 * Calc expressions go to the Controller through the Process and Record methods.
 * BuildGridFormattingForSQL turns an expression into a comma-separated tag (BuildGridTag,
 * AddFieldToTag, InsertField), converts that tag into a '|'-separated format (BuildFormatFromTag)
 * and stores both with the controller. Dbs_Qry_Val_Drill then runs each query, hands every row to
 * the controller and returns column totals. Worthiness and drill-target checks read field
 * properties and the per-table "candrl" setting through TableAllowsDrill; mReportPage is the only
 * static state.
 */
using System;
using ZalriRix.DB;
using ZalriRix.StringUtilities;

namespace ZalriRix.DrillDown
{
    public class CalcProcessing
    {
        /// <summary>
        /// Static page counter shared by every caller. It stays 0 until InitReportPageNumber sets
        /// it to 1, and IncrementReportPageNumber only adds to whatever value it holds at that
        /// point.
        /// </summary>
        public static int mReportPage = 0;
        /// <summary>
        /// Registers an if-then-else calc with the controller. strCalc is read before the
        /// controller check, so it must not be null even when the controller is.
        /// </summary>
        public static void ProcessIfThenElse(Controller drillDownController, string strName, string strCalc) {
            string strCalcExpr = string.Empty;
            int calcFieldIndex = 0;

            // Stripping spaces first lets "If (" and "IF(" both match the upper-cased test below,
            // and the stripped text, not strCalc, is what AddIf receives.
            strCalcExpr = strCalc.Replace(" ", "");

            if (drillDownController == null) {
                return;
            }

            if (strCalcExpr.ToUpper().IndexOf("IF(") == -1) {
                return;
            }
            calcFieldIndex = drillDownController.CalcFieldIndex(strName);
            drillDownController.AddIf(calcFieldIndex, strName, strCalcExpr);
        }

        /// <summary>
        /// Registers a plain math calc under the controller's index for strName. Unlike the
        /// if-then-else path, the expression is not inspected, so any calc reaching here is added.
        /// </summary>
        public static void ProcessSimpleMathCalcs(Controller drillDownController, string strName, string strCalc, string strFields, string[] fieldData) {
            int calcFieldIndex = 0;

            if (drillDownController == null) {
                return;
            }

            calcFieldIndex = drillDownController.CalcFieldIndex(strName);
            drillDownController.AddSimpleCalc(calcFieldIndex, strName, strCalc, strFields, fieldData);
        }

        /// <summary>
        /// Adds a row of field data to the if-then-else grid for strName. An index of zero or below
        /// is treated as no match, and nothing is recorded; strData is not used.
        /// </summary>
        public static void RecordIfData(Controller drillDownController, string strName, string strData, string strFields, string[] fieldData) {
            int calcFieldIndex = 0;

            if (drillDownController != null) {
                calcFieldIndex = drillDownController.CalcFieldIndex(strName);
                if (calcFieldIndex > 0) {
                    drillDownController.AddDataToIfGrid(calcFieldIndex, strFields, fieldData);
                }
            }
        }

        /// <summary>
        /// Applies if-then-else results using the controller's current rowType. The IF( test here
        /// runs on the space-stripped text without upper-casing, while SetIfResults receives the
        /// original strCalc with its spaces intact.
        /// </summary>
        public static void SetIfThenElseResults(Controller drillDownController, string strName, string strCalc, string fieldList) {
            string strCalcExpr = string.Empty;
            int calcFieldIndex = 0;

            strCalcExpr = strCalc.Replace(" ", "");
            if (drillDownController == null || strCalcExpr.IndexOf("IF(") + 1 == 0) {
                return;
            }

            calcFieldIndex = drillDownController.CalcFieldIndex(strName);
            if (calcFieldIndex > 0) {
                drillDownController.SetIfResults(calcFieldIndex, strName, strCalc, fieldList, drillDownController.rowType);
            }
        }

        /// <summary>
        /// Returns the table.field a cell should drill to, or an empty string. For a normal calc
        /// whose result list holds exactly two dots, only the result list is consulted. Otherwise
        /// the grid tag is read: first its rightmost field, then a pair of neighbouring fields
        /// where one relates to the other, chosen by where the first left-aligned ("|&lt;") item
        /// sits in the grid format.
        /// </summary>
        public static string GetFieldToDrillTo(Controller drillDownController, string strField) {
            string fieldToDrillTo = string.Empty;
            int found = 0;
            int foundCount = 0;
            int commaCount = 0;
            string strDrill = string.Empty;
            string strDrill2 = string.Empty;
            DataFunctions.FldPrp vStru = default(DataFunctions.FldPrp);

            // Every path that fails a test falls through to this empty value, so an empty return
            // means "no drill target".
            fieldToDrillTo = "";
            CalcFieldData calcFieldData = drillDownController.FindCalcFieldData(strField);
            if (calcFieldData != null) {
                if (calcFieldData.cfFieldType == CalcFieldType.eNormalCalc) {
                    if (calcFieldData.cfResultFields.Length > 0) {
                        // Example: a result list such as "aaaaaa.bbbbbb,cccccc.dddddd" has two
                        // dots. Only the first valid name is checked, and the return at the end of
                        // this branch happens whether or not it passes, so the grid tag is never
                        // read for such calcs.
                        if (MBString.Str_Ins_Cnt(calcFieldData.cfResultFields, ".") == 2) {
                            string pSrc = calcFieldData.cfResultFields;
                            strDrill = GetNextField(ref pSrc, ".");
                            if (strDrill.Length > 0) {
                                DataFunctions.Dbs_Get_Prp(ref strDrill, ref vStru);
                                // ResultIsRecnumOrRelated can replace strDrill with its related
                                // field, so the value tested by TableAllowsDrill may differ from
                                // the one read out of the result list.
                                if (ResultIsRecnumOrRelated(ref strDrill, vStru)) {
                                    if (TableAllowsDrill(strDrill)) {
                                        fieldToDrillTo = strDrill;
                                    }
                                }
                                return fieldToDrillTo;
                            }
                        }
                    }
                }

                // Takes the 13 characters around the last dot of the tag. An empty result skips
                // all tag-based rules and leaves the return empty.
                strDrill = GetRightMostField(calcFieldData.cfGridTag);
                if (strDrill != string.Empty) {
                    DataFunctions.Dbs_Get_Prp(ref strDrill, ref vStru);
                    // A related field on the rightmost field takes priority. The method returns
                    // here even when the related table refuses drilling, so the pair logic below
                    // is never reached in that case.
                    if (vStru.RelFld.Length > 0) {
                        if (TableAllowsDrill(vStru.RelFld)) {
                            fieldToDrillTo = vStru.RelFld;
                        }

                        return fieldToDrillTo;
                    }

                    commaCount = MBString.Str_Ins_Cnt(calcFieldData.cfGridTag, ",");
                    // The stored tag is a comma-separated field list, so one comma means two
                    // items. The test below needs a left-aligned item at a position after the
                    // first one, and then the first 13 characters, which form the first name,
                    // become the target.
                    if (commaCount == 1) {
                        if ((calcFieldData.cfGridFormat.IndexOf("|<") + 1) > 1) {
                            strDrill = calcFieldData.cfGridTag.Substring(0, Math.Min(calcFieldData.cfGridTag.Length, 13));
                            if (TableAllowsDrill(strDrill)) {
                                fieldToDrillTo = strDrill;
                            }
                        }
                    } else {
                        // found is the 1-based position of the first "|<". Counting '|' up to and
                        // including it gives foundCount. Example: in "a|b|<c", found is 4 and the
                        // prefix "a|b|" holds two bars, so foundCount is 2.
                        found = calcFieldData.cfGridFormat.IndexOf("|<") + 1;
                        if (found > 0) {
                            foundCount = MBString.Str_Ins_Cnt(calcFieldData.cfGridFormat.Substring(0, Math.Min(calcFieldData.cfGridFormat.Length, found)), "|");

                            if (foundCount > 1) {
                                string pSext = calcFieldData.cfGridTag;
                                strDrill = MBString.Str_Nxt_Str(foundCount - 1, ref pSext, ",");
                                string pSext2 = calcFieldData.cfGridTag;
                                strDrill2 = MBString.Str_Nxt_Str(foundCount, ref pSext2, ",");
                                DataFunctions.Dbs_Get_Prp(ref strDrill, ref vStru);
                                // The two neighbouring tag items are compared both ways, ignoring
                                // case: if the first relates to the second the target is the
                                // second, and if the second relates to the first the target is the
                                // first.
                                if ((vStru.RelFld.ToLower()) == strDrill2.ToLower()) {
                                    if (TableAllowsDrill(strDrill2)) {
                                        fieldToDrillTo = strDrill2;
                                    }
                                } else {
                                    DataFunctions.Dbs_Get_Prp(ref strDrill2, ref vStru);
                                    if ((vStru.RelFld.ToLower()) == strDrill.ToLower()) {
                                        if (TableAllowsDrill(strDrill)) {
                                            fieldToDrillTo = strDrill;
                                        }
                                    }
                                }
                            } else if (foundCount == 1 && MBString.Str_Ins_Cnt(calcFieldData.cfGridFormat, "|<") == commaCount) {
                                strDrill = calcFieldData.cfGridTag.Substring(0, Math.Min(calcFieldData.cfGridTag.Length, 13));
                                if (strDrill.Length > 0) {
                                    DataFunctions.Dbs_Get_Prp(ref strDrill, ref vStru);
                                    if (ResultIsRecnumOrRelated(ref strDrill, vStru)) {
                                        if (TableAllowsDrill(strDrill)) {
                                            fieldToDrillTo = strDrill;
                                        }
                                    }
                                    return fieldToDrillTo;
                                }
                            }

                            // Fallback for three-item tags whose format matches
                            // IsFormatIncludeRecnumNamePaterrn; it only runs if no earlier rule
                            // picked a target.
                            if (fieldToDrillTo.Length == 0 && commaCount == 2 && IsFormatIncludeRecnumNamePaterrn(calcFieldData.cfGridFormat)) {
                                string pSextDrill = calcFieldData.cfGridTag;
                                strDrill = MBString.Str_Nxt_Str(2, ref pSextDrill, ",");
                                if (TableAllowsDrill(strDrill)) {
                                    fieldToDrillTo = strDrill;
                                }
                            }
                        }
                    }
                }
            }

            return fieldToDrillTo;
        }

        /// <summary>
        /// endPos is the 1-based position of the last dot, so the 13 characters start six before
        /// the dot. Example: "x,abcdef.ghijkl" has its last dot at index 8, so endPos is 9 and the
        /// slice from index 2 is "abcdef.ghijkl". With no dot, endPos is 0 and the result is empty.
        /// </summary>
        private static string GetRightMostField(string strTag) {
            int endPos = 0;

            endPos = strTag.LastIndexOf(".") + 1;
            if (endPos >= 6) {
                return strTag.Substring((endPos - 7), 13);
            } else {
                return string.Empty;
            }
        }  // GetRightMostField

        /// <summary>
        /// True when the first '|' item starts "&gt;`", the second starts "&gt;" without a
        /// following "`", and the third starts "&lt;". The format needs at least three items and a
        /// second item of two or more characters, because those positions are indexed directly.
        /// </summary>
        private static bool IsFormatIncludeRecnumNamePaterrn(string strFormat) {
            bool reTVal = false;
            string[] splitFormat;

            splitFormat = strFormat.Split(new[] { '|' });
            if (splitFormat[0].StartsWith(">`") && splitFormat[1].StartsWith(">")) {
                if (splitFormat[1][1].ToString() != "`" && splitFormat[2].StartsWith("<")) {
                    reTVal = true;
                }
            }
            return reTVal;
        }  // IsFormatIncludeRecnumNamePaterrn

        /// <summary>
        /// An empty grid tag always gives false, and any non-if-then-else calc with a tag gives
        /// true. If-then-else calcs depend on the row: subtotals use IsOkToDrillToSubtotal, other
        /// rows need result fields, and group rows also need those results to be drill-worthy when
        /// judged as detail rows.
        /// </summary>
        private static bool IsCalcFieldDataWorthy(CalcFieldData calcFieldData, eRowType rowType) {
            bool reTVal = false;
            if (calcFieldData.cfGridTag.Length > 0) {
                if (calcFieldData.cfFieldType == CalcFieldType.eIf_Then_Else) {
                    if (rowType == eRowType.eSubtotal) {
                        if (calcFieldData.IsOkToDrillToSubtotal) {
                            reTVal = true;
                        }
                    } else {
                        if (calcFieldData.cfResultFields.Length > 0) {
                            if (rowType == eRowType.eGroup) {
                                reTVal = ResultsAreDrillWorthy(calcFieldData.cfResultFields, eRowType.eDetail);
                            } else {
                                reTVal = true;
                            }
                        }
                    }
                } else {
                    reTVal = true;
                }
            }
            return reTVal;
        }

        /// <summary>
        /// Requires at least one numeric field in a drillable table. After that, subtotal rows
        /// always pass. A single-field result on a detail row must be a recnum or have a related
        /// field, and every other case passes. vStru holds the properties of the numeric field that
        /// was found.
        /// </summary>
        public static bool ResultsAreDrillWorthy(string resultFields, eRowType rowType) {
            bool reTVal = false;
            DataFunctions.FldPrp vStru = default(DataFunctions.FldPrp);

            if (ResultsContainsDrillableNumericField(resultFields, ref vStru) == true) {
                if (rowType == eRowType.eSubtotal) {
                    reTVal = true;
                } else {
                    if (MBString.Str_Ins_Cnt(resultFields, ".") == 1) {
                        if (rowType == eRowType.eDetail) {
                            reTVal = ResultIsRecnumOrRelated(ref resultFields, vStru);
                        } else {
                            reTVal = true;
                        }
                    } else {
                        reTVal = true;
                    }
                }
            }
            return reTVal;
        } // ResultsAreDrillWorthy

        /// <summary>
        /// Returns "¥" for a drillable cell and "£" otherwise. Names without calc data are only
        /// tested as plain fields when character 6 is a dot, and strField must have at least seven
        /// characters for that index.
        /// </summary>
        public static string GetWorthinessTag(Controller drillDownController, string strField) {
            string strWorthiness = string.Empty;

            strWorthiness = "£";
            CalcFieldData calcFieldData = drillDownController.FindCalcFieldData(strField);
            if (calcFieldData != null) {
                if (IsCalcFieldDataWorthy(calcFieldData, drillDownController.rowType) == true) {
                    strWorthiness = "¥";
                }
            } else {
                if (strField[6] == '.') {
                    if (FieldIsWorthy(ref strField) == true) {
                        strWorthiness = "¥";
                    }
                }
            }
            return strWorthiness;
        }

        /// <summary>
        /// Three cases. Names containing RECNUM or PAYDTE depend only on the table. Fields whose
        /// related field contains RECNUM are redirected to it through the ref parameter. The
        /// remaining fields pass only if numeric, with an arithmetic operator in the expression and
        /// every other field in the expression also numeric.
        /// </summary>
        public static bool FieldIsWorthy(ref string fieldName, string calcExpression)
        {
            bool reTVal = false;
            DataFunctions.FldPrp vStru = default(DataFunctions.FldPrp);
            String strTemp = String.Empty;
            String nextField = String.Empty;

            if (fieldName.ToUpper().IndexOf("RECNUM") >= 0 || fieldName.ToUpper().IndexOf("PAYDTE") >= 0)
            {
                if (TableAllowsDrill(fieldName) == true) {
                    reTVal = true;
                }
            } else {
                DataFunctions.Dbs_Get_Prp(ref fieldName, ref vStru);
                if (vStru.RelFld.ToUpper().IndexOf("RECNUM") >= 0) {
                    if (TableAllowsDrill(vStru.RelFld)) {
                        fieldName = vStru.RelFld;
                        reTVal = true;
                    }
                } else {
                    // vStru here still describes fieldName from the lookup above, so FldTyp is
                    // that field's type.
                    if (MBString.Str_Ins_Tbl(0, "+-*/", calcExpression) > -1 && vStru.FldTyp == "N")
                    {
                        reTVal = true;

                        if (calcExpression.Length > 0) {
                            // Lower-casing both sides removes every occurrence of this field
                            // regardless of case, so the loop checks only the other fields.
                            // Example: "abcdef.ghijkl*abcdef.mnopqr" leaves "*abcdef.mnopqr", and
                            // only abcdef.mnopqr is checked.
                            strTemp = calcExpression.ToLower().Replace(fieldName.ToLower(), "");
                            // Check for numeric type fields
                            while (strTemp.Length > 0) {
                                // GetNextField always shortens or clears strTemp, so the loop
                                // ends. The first non-numeric field stops it with a false result.
                                nextField = GetNextField(ref strTemp, ".");

                                DataFunctions.Dbs_Get_Prp(ref nextField, ref vStru);
                                if (vStru.FldTyp != "N") {
                                    reTVal = false;
                                    break;
                                }
                            }
                        }
                    }

                    // In this branch the caller's name is always cleared, even when the result is
                    // true, so a non-empty name on return means the field was a recnum-type name
                    // or was redirected.
                    fieldName = "";
                }
            }
            return reTVal;
        }

        /// <summary>
        /// Same checks with an empty expression, which affects only the operator test and the loop
        /// over other fields.
        /// </summary>
        public static bool FieldIsWorthy(ref string fieldName) {
            return FieldIsWorthy(ref fieldName, "");
        }

        /// <summary>
        /// Parses the third comma-separated item of a layout line as an integer left position.
        /// </summary>
        public static int GetLeft(string line) {
            string s;

            s = MBString.Str_Nxt_Str(3, ref line, ",");
            return (int)MBString.Str_Num_Val(s);
        }

        /// <summary>
        /// True for 13-character values with '.' or '^' at index 6, so "abcdef^ghijkl" counts as
        /// well as "abcdef.ghijkl".
        /// </summary>
        public static bool IsDataAnyField(string strData) {
            bool reTVal = false;

            if (strData.Length == 13) {
                Char charDecimalPointIndex = strData[6];
                if (charDecimalPointIndex == '.' || strData[6] == '^') {
                    reTVal = true;
                }
            }
            return reTVal;
        }

        /// <summary>
        /// Returns printedRows past previousLength. rowNumber is the CR/LF count of all printed
        /// rows, minus the CR/LF count of the detail rows matched in that tail, plus 1. Example: 10
        /// line breaks overall and 3 matched rows give 8.
        /// </summary>
        public static string GetNonCodedDetailRows(string RPF_Rows, string printedRows, ref int rowNumber, int previousLength) {
            string retVal = string.Empty;

            retVal = printedRows.Substring(previousLength);
            string intermediate = GetDetailRowsThatGotPrinted(RPF_Rows, retVal);
            rowNumber = (int)(Convert.ToDouble(Convert.ToDouble(MBString.Str_Ins_Cnt(printedRows, "\r\n")) - Convert.ToDouble(MBString.Str_Ins_Cnt(intermediate, "\r\n")) + 1));
            return retVal;
        } // GetNonCodedDetailRows

        /// <summary>
        /// Returns each RPF row, CR/LF-terminated, once for every printed row whose leading tab
        /// item has the same number. Both lists are cut on '\r' after CR/LF is collapsed, and the
        /// last piece of each split is skipped, which is the empty piece after a trailing break.
        /// </summary>
        public static string GetDetailRowsThatGotPrinted(string RPF_Rows, string printedRows) {
            System.Text.StringBuilder reTVal = new System.Text.StringBuilder();
            reTVal.Append(string.Empty);

            string leftStr = String.Empty;
            string rightStr = String.Empty;
            int right = 0;
            int left = 0;

            String pstrLines = printedRows.Replace("\r\n", "\r");
            String pstrRight = pstrLines;
            var aryright = pstrRight.Split(new[] { '\r' });

            String pstrLeft = RPF_Rows.Replace("\r\n", "\r");
            String pstrLeft2 = pstrLeft;
            var aryLeft = pstrLeft2.Split(new[] { '\r' });

            int i, j, subRow;
            subRow = 0;
            int tRow = 0;
            for (i = 0; i <= aryLeft.GetUpperBound(0) - 1; i++) {
                leftStr = aryLeft[i];
                left = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref leftStr, "\t"));
                // The scan resumes at the first printed row whose key was greater than the
                // previous RPF key. It is not one past it, because that row may match the next RPF
                // row. Example: RPF keys 1,3,5 against printed keys 1,2,3,6 match 1 and 3.
                tRow = subRow;
                for (j = tRow; j <= aryright.GetUpperBound(0) - 1; j++) {
                    rightStr = aryright[j];
                    right = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref rightStr, "\t"));

                    if (left == right) {
                        reTVal.Append(aryLeft[i] + "\r\n");
                    } else {
                        if (right > left) {
                            subRow = j;
                            break;
                        }
                    }
                }
            }

            return reTVal.ToString();
        } // GetDetailRowsThatGotPrinted

        /// <summary>
        /// Must run before the increments for a report, since mReportPage otherwise keeps its
        /// previous count.
        /// </summary>
        public static void InitReportPageNumber() {
            mReportPage = 1;
        }

        public static void IncrementReportPageNumber() {
            mReportPage = mReportPage + 1;
        }

        public static int GetReportPageNumber() {
            return mReportPage;
        }

        /// <summary>
        /// Ensures every six-character table in the FROM list that has a recnum field contributes
        /// table.recnum and its "drlinc" field to strFields. The table list ends at " WHERE ", at "
        /// ORDER BY", or at the end of the text.
        /// </summary>
        public static void AppendRecnumToReportSQL(ref string strSQL, ref string strFields) {
            int pos = 0;
            String strTables = String.Empty;
            String tblName = String.Empty;
            String strField = String.Empty;
            String strSQLTemp = strSQL;
            // stPos is the 1-based position just after " FROM ", so stPos - 1 is the 0-based start
            // of the table list and stPos - 7 the 0-based index of " FROM ". Example: in "Select a
            // FROM t", " FROM " is at index 8 and stPos is 15.
            int stPos = strSQL.ToUpper().IndexOf(" FROM ") + 1 + 6;

            int endPos = strSQL.ToUpper().IndexOf(" WHERE ", stPos);
            if (endPos > 0) {
                strTables = strSQL.Substring((stPos - 1), (endPos - stPos));
            } else {
                pos = strSQL.ToUpper().IndexOf(" ORDER BY", stPos);
                if (pos > 0) {
                    strTables = strSQL.Substring((stPos - 1), (pos - stPos));
                } else {
                    strTables = strSQL.Substring(stPos - 1);
                }
            }
            while (strTables.Length > 0) {
                tblName = MBString.Str_Nxt_Str(1, ref strTables, ",");
                if (tblName.Length == 6 && CBFunctions.Dbs_Vld_Fld(tblName + ".recnum") != 0) {
                    if ((strFields.ToUpper().IndexOf((tblName + ".recnum").ToUpper())) + 1 == 0) {
                        strFields = strFields + "," + tblName + ".recnum";
                        // The query is rebuilt from the untouched copy each time, so additions do
                        // not stack. The whole original select list is replaced by strFields, so
                        // strFields must already hold every selected column.
                        strSQL = "Select " + strFields + strSQLTemp.Substring(stPos - 7);
                    }

                    strField = CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "fldlib", "drlinc", tblName.ToLower(), "TbFdSt");
                    if ((strFields.ToUpper().IndexOf((tblName + "." + strField).ToUpper())) + 1 == 0) {
                        strFields = strFields + "," + tblName + "." + strField;
                        strSQL = "Select " + strFields + strSQLTemp.Substring(stPos - 7);
                    }
                }
            } // end while

        } // AppendRecnumToReportSQL  

        /// <summary>
        /// Walks the header text line by line and tab item by tab item. Each item whose left value
        /// is 1 becomes a column entry. Entries start at index 1, with the array grown by one slot
        /// each time, so slot 0 is never filled.
        /// </summary>
        public static string[] GetColumnHeaders(string strReportHeader) {
            String strLine = string.Empty;
            String strData = string.Empty;
            String strText = string.Empty;
            String filler = string.Empty;
            String strLeft = string.Empty;
            String strWidth = string.Empty;
            string strAlignment = string.Empty;
            int elementCount = 0;
            String nextField = String.Empty;
            String[] columnText = new string[1];

            string rpHeader = strReportHeader;
            while (rpHeader.Length != 0) {
                strLine = MBString.Str_Nxt_Str(1, ref rpHeader, "\r\n");
                MBString.Str_Nxt_Str(3, ref strLine, "\t");

                while (strLine.Length > 0) {
                    strAlignment = MBString.Str_Nxt_Str(1, ref strLine, "\t");
                    strLeft = MBString.Str_Nxt_Str(1, ref strAlignment, ",");
                    strWidth = MBString.Str_Nxt_Str(2, ref strAlignment, ",");
                    filler = MBString.Str_Nxt_Str(1, ref strAlignment, ",");
                    strAlignment = MBString.Str_Nxt_Str(2, ref strAlignment, ",");
                    strText = MBString.Str_Nxt_Str(2, ref strLine, "\t");

                    if (MBString.Str_Num_Val(strLeft) == 1) {
                        elementCount = elementCount + 1;
                        Array.Resize(ref columnText, elementCount + 1);
                        columnText[elementCount] = GetColumnHeader(strText, strWidth, filler, strAlignment, columnText);
                    }

                    MBString.Str_Nxt_Str(1, ref strLine, "\t");
                } // while
            } // while

            return columnText;
        } // GetColumnHeaders  

        /// <summary>
        /// Produces "position|name¥Alignment". For table.field names, the text of earlier entries
        /// whose position lies within 45 units and whose alignment matches is prefixed, so stacked
        /// header lines merge into one caption.
        /// </summary>
        private static String GetColumnHeader(string name, string Left, string Width, string Alignment, string[] columnText) {
            String retVal = string.Empty;
            String tbl = String.Empty;
            String col = String.Empty;
            String colAlign = String.Empty;
            int indx = 0;
            decimal a;

            // An alignment value of 0 keeps Left as the position, and any other value uses the
            // right edge. Example: Left 100 and Width 40 give 140.
            if (MBString.Str_Num_Val(Alignment) == 0) {
                retVal = Left;
            } else {
                a = MBString.Str_Num_Val(Left) + MBString.Str_Num_Val(Width);
                retVal = a.ToString();
            }

            if (GetDrillFieldType(name) == CalcFieldType.eTableDotField) {
                // The loop stops before the last slot, which is the one the caller is about to
                // fill with this result.
                for (indx = 0; indx < columnText.GetUpperBound(0); indx++) {
                    String nextField = columnText[indx];
                    tbl = MBString.Str_Nxt_Stx(ref nextField, "|");
                    col = MBString.Str_Nxt_Stx(ref nextField, "¥");
                    colAlign = nextField;

                    // Example: an earlier entry "100|Customer¥0" and a new position of 120 with
                    // alignment "0" differ by 20, so the name becomes "Customer " followed by the
                    // new text.
                    if (Math.Abs(MBString.Str_Num_Val(retVal) - MBString.Str_Num_Val(tbl)) <= 45) {
                        if (colAlign == Alignment) {
                            name = col + " " + name;
                        }
                    }
                }
            }
            return retVal + "|" + name + "¥" + Alignment;
        } // GetColumnHeader  

        /// <summary>
        /// Only 13-character values, 9-character trimmed values or values starting "CP^" are
        /// classified; anything else is eUnKnown. A valid table.field gives eTableDotField. A
        /// 13-character value with '^', '`' or '*' at index 6, or a 9-character "CP^" value, gives
        /// eNormalCalc.
        /// </summary>
        public static CalcFieldType GetDrillFieldType(String strField) {
            if (strField.Length != 13 && strField.Trim().Length != 9 && !(strField.ToUpper().StartsWith("CP^"))) {
                return CalcFieldType.eUnKnown;
            }

            string fldCode = string.Empty;
            CalcFieldType calcFieldType = CalcFieldType.eUnKnown;

            fldCode = strField.Trim()[6].ToString();

            if (IsNormalField(strField) == true) {
                return CalcFieldType.eTableDotField;
            }

            if (strField.Trim().Length == 13) {
                if (fldCode == "^" || fldCode == "`" || fldCode == "*") {
                    return CalcFieldType.eNormalCalc;
                }
            }

            fldCode = strField.Trim()[2].ToString();

            if (strField.Trim().Length == 9 && strField.ToUpper().StartsWith("CP^")) {
                return CalcFieldType.eNormalCalc;
            }
            return calcFieldType;
        }  // GetDrillFieldType

        /// <summary>
        /// Reverses SetWhereClauseInFormat. Each "£clause§" section is dropped, keeping what
        /// follows '§' up to the next '|'. Example: "|&gt;A¥0¥|&lt;B£where§" becomes
        /// "|&gt;A¥0¥|&lt;B". Text after the last marker is appended unchanged.
        /// </summary>
        public static string RemoveWhereDataFromFormat(ref string strFormat)
        {
            System.Text.StringBuilder reTVal = new System.Text.StringBuilder();
            reTVal.Append(string.Empty);
            string strWhereData = string.Empty;
            int nIfSign = 0;
            int iffyTag = strFormat.IndexOf("£") + 1;
            if (iffyTag > 0) {
                while (iffyTag > 0) {
                    reTVal.Append(MBString.Str_Nxt_Stx(ref strFormat, "£"));
                    strWhereData = MBString.Str_Nxt_Stx(ref strFormat, "|");
                    nIfSign = strWhereData.IndexOf("§") + 1;
                    // The '§' must sit before the last character for anything to be kept, so a
                    // marker ending the segment contributes nothing.
                    if (nIfSign > 0 && nIfSign < strWhereData.Length)
                        reTVal.Append(strWhereData.Substring(nIfSign));
                    if (strFormat.Length > 0)
                        reTVal.Append("|");
                    iffyTag = strFormat.IndexOf("£") + 1;
                }
                return reTVal.ToString() + strFormat;
            } else {
                return strFormat;
            }
        }  // RemoveWhereDataFromFormat

        /// <summary>
        /// Column math is skipped only when the expression multiplies or divides without any '['
        /// query. "a*b" gives false, while "[select…]*2" and "a+b" give true.
        /// </summary>
        public static bool ShouldDoColumnMath(string calcExpression) {
            bool reTVal = false;

            reTVal = true;
            if (calcExpression.IndexOf('*') >= 0 || calcExpression.IndexOf('/') >= 0) {
                if ((calcExpression.IndexOf('[')) + 1 == 0) {
                    reTVal = false;
                }
            }
            return reTVal;
        } // ShouldDoColumnMath

        /// <summary>
        /// Stops at the first numeric field whose table allows drilling. fieldInfo is left holding
        /// the properties of the last field looked up, which is that match when the result is true.
        /// </summary>
        private static bool ResultsContainsDrillableNumericField(string strResults, ref DataFunctions.FldPrp fieldInfo) {
            bool reTVal = false;
            string fieldName = string.Empty;
            string strTemp = strResults;

            while (strTemp.Length > 0) {
                fieldName = GetNextField(ref strTemp, ".");
                if (fieldName.Length > 0) {
                    DataFunctions.Dbs_Get_Prp(ref fieldName, ref fieldInfo);
                    if (fieldInfo.FldTyp == "N") {
                        if (TableAllowsDrill(fieldName)) {
                            reTVal = true;
                            break;
                        }
                    }
                }
            }

            return reTVal;
        } // ResultsContainsDrillableNumericField 

        /// <summary>
        /// A zero "fldnum" lookup counts as a recnum. Otherwise the result needs a related field,
        /// which replaces strResult. fieldInfo must describe the same field as strResult, since its
        /// RelFld is used without a new lookup.
        /// </summary>
        private static bool ResultIsRecnumOrRelated(ref string strResult, DataFunctions.FldPrp fieldInfo) {
            bool reTVal = false;

            if (MBString.Str_Num_Val(CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "fldlib", "fldnum", strResult.ToLower(), "tblfld")) == 0) {
                // must be recnum
                reTVal = true;
            } else {
                if (fieldInfo.RelFld.Length > 0) {
                    strResult = fieldInfo.RelFld;
                    reTVal = true;
                }
            }
            return reTVal;
        } // ResultIsRecnumOrRelated  

        /// <summary>
        /// Takes the 13 characters centred on the first delimiter, six on each side, and cuts the
        /// source just past them. Example: "x+abcdef.ghijkl*2" yields "abcdef.ghijkl" and leaves
        /// "*2". With fewer than six characters on either side, the source is cleared.
        /// </summary>
        public static string GetNextField(ref string strSource, string delim) {
            string fieldName = string.Empty;

            int p = 0;

            p = strSource.IndexOf(delim) + 1;
            if ((p > 6) && (((strSource.Substring(p)).Length) >= 6)) {
                fieldName = strSource.Substring((p - 7), 13);
                strSource = strSource.Substring(p + 6);
            } else {
                strSource = "";
            }

            // For dot names, any value Dbs_Vld_Fld reports as other than -1 is dropped. The source
            // has already been cut, so callers move past invalid names instead of looping on them.
            if (delim == "." && fieldName != "") {
                // make sure is valid dot fldname
                if (CBFunctions.Dbs_Vld_Fld(fieldName) != -1) {
                    fieldName = "";
                }
            }
            return fieldName;
        }  // GetNextField  

        /// <summary>
        /// Needs at least six characters. The field's table must have a zero "candrl" entry and, if
        /// the field has a related field, so must the related field's table.
        /// </summary>
        public static bool TableAllowsDrill(string strField) {
            bool reTVal = false;
            DataFunctions.FldPrp fieldProps = new DataFunctions.FldPrp();
            
            if (strField.Length >= 6) {
                if (MBString.Str_Num_Val(CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "fldlib", "candrl", strField.Substring(0, Math.Min(strField.Length, 6)).ToLower(), "TbFdSt")) == 0) {
                    DataFunctions.Dbs_Get_Prp(ref strField, ref fieldProps);
                    if (fieldProps.RelFld.Length == 0) {
                        reTVal = true;
                    } else {
                        if (MBString.Str_Num_Val(CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "fldlib", "candrl", fieldProps.RelFld.Substring(0, Math.Min(fieldProps.RelFld.Length, 6)).ToLower(), "TbFdSt")) == 0) {
                            reTVal = true;
                        }
                    }
                }
                // if field's table set as non-drill return false
            }
            return reTVal;
        } // TableAllowsDrill

        /// <summary>
        /// Scans the calc text one character at a time. Digit runs become backtick-prefixed
        /// literals, operators become their own items, parentheses attach to neighbouring items,
        /// and text inside double quotes is skipped. Each dot triggers a field parse.
        /// </summary>
        public static string BuildGridTag(string tag, string calcFields, int queryCount, ref string drillFields) {
            int linePos = 0;
            string strChar = string.Empty;
            string strField = string.Empty;
            string fieldRtn = string.Empty;
            bool fFld = false;
            string strLastTag = "`";

            while (linePos < calcFields.Length) {
                linePos = linePos + 1;
                System.Console.WriteLine(linePos.ToString());
                strChar = calcFields[linePos - 1].ToString();
                if (MBString.IsNumeric(strChar)) {
                    // The backtick goes only before the first digit of a run. The first non-digit
                    // after the run closes it with a comma, so a run at the very end stays
                    // unterminated.
                    fFld = true;
                    tag = tag + strLastTag + strChar;
                    strLastTag = "";
                } else {
                    if (fFld) {
                        fFld = false;
                        strLastTag = "`";
                        tag = tag + ",";
                    }
                    if (strChar == "\"" && linePos < calcFields.Length) {
                        linePos = MBString.Str_Find_Next(linePos, calcFields, "\"");
                    } else {
                        if (strChar == "+" || strChar == "-" || strChar == "*" || strChar == "/") {
                            tag = tag + strChar + ",";
                        } else {
                            if (strChar == "(" || strChar == ")") {
                                tag = AddParenToTag(tag, strChar);
                            } else {
                                if (strChar == ".") {
                                    // ParseField reads the 13 characters around this dot. The
                                    // letters before the dot were already passed over as
                                    // characters that add nothing.
                                    strField = ParseField(linePos, calcFields).ToLower();
                                    tag = AddFieldToTag(tag, ref strField, queryCount, SupportType.eNotSupport);
                                    if (tag.Length > 0) {
                                        if (strField.Length > 0) {
                                            // Only the first sighting of a field adds its
                                            // supporting fields. Each one goes into both the tag
                                            // and drillFields, which is a comma-terminated list
                                            // used for this duplicate test.
                                            if (drillFields.IndexOf(strField) + 1 == 0) {
                                                drillFields = drillFields + strField + ",";
                                                fieldRtn = GetIncludedField(strField).ToLower();
                                                if (fieldRtn.Length > 0) {
                                                    tag = AddFieldToTag(tag, ref fieldRtn, queryCount, SupportType.eIncluded);
                                                }       // included dep-fld, if any
                                                if (fieldRtn.Length > 0 && drillFields.IndexOf(fieldRtn) + 1 == 0) {
                                                    drillFields = drillFields + fieldRtn + ",";
                                                }
                                                fieldRtn = GetRecnumOrRelfld(strField).ToLower();
                                                if (fieldRtn.Length > 0) {
                                                    tag = AddFieldToTag(tag, ref fieldRtn, queryCount, SupportType.eRelated);
                                                }
                                                if (fieldRtn.Length > 0 && drillFields.IndexOf(fieldRtn) + 1 == 0) {
                                                    drillFields = drillFields + fieldRtn + ",";
                                                }
                                                // An empty tag means a supporting field's table
                                                // refuses drilling, and that ends the whole build
                                                // with an empty result.
                                                if (tag.Length == 0) {
                                                    break;
                                                }
                                            }
                                            // Skips the six characters after the dot so the rest
                                            // of the name is not scanned again.
                                            linePos = linePos + 6;
                                        } else {
                                            // An invalid name clears strField, which stops the
                                            // scan and keeps the tag built so far. An empty tag
                                            // ends the scan with an empty result.
                                            break;
                                        }
                                    } else {
                                        break;
                                    }
                                }
                            } // if Left$(strChar, 1) = "(" Or Left$(strChar, 1) = ")" Then    
                        } // if strChar = "+" Or strChar = "-" Or strChar = "*" Or strChar = "/" Then   
                    } // if strChar = Chr$(34) And linePos < Len(calcFields) Then 
                } // if IsNumeric(strChar) Then   
            }
            return tag;
        } // BuildGridTag   

        /// <summary>
        /// Alternates between the text outside and inside square brackets, and looks for valid
        /// fields only outside them. True requires such a field and a '*' or '/' anywhere in the
        /// expression.
        /// </summary>
        private static bool IsCalcMixOfFields(string calcExpression) {
            bool reTVal = false;
            string strTemp = string.Empty;
            bool hasField = false;
            string strPickUp = "[";
            string strExpression = calcExpression;
            while (strExpression.Length > 0) {
                strTemp = MBString.Str_Nxt_Stx(ref strExpression, strPickUp);
                if (strPickUp == "[") {
                    if (GetNextField(ref strTemp, ".").Length > 0) {
                        hasField = true;
                        break;
                    } else {
                        strPickUp = "]";
                    }
                } else {
                    strPickUp = "[";
                }
            }

            if (hasField) {
                if (calcExpression.IndexOf('*') >= 0 || calcExpression.IndexOf('/') >= 0) {
                    reTVal = true;
                }
            }

            return reTVal;
        }

        /// <summary>
        /// Handles the text before the first '[' and returns the rest from '['. When there is no
        /// '[' or it comes first, the whole expression is returned untouched and the tag is left
        /// alone.
        /// </summary>
        private static string ProcessPreceedingFields(ref string tag, string calcExpression) {
            string retVal = string.Empty;
            string strLeft = string.Empty;
            int stIndex = 0;
            stIndex = calcExpression.IndexOf('[');
            if (stIndex > 0) {
                retVal = calcExpression.Substring(stIndex);
                strLeft = calcExpression.Substring(0, Math.Min(calcExpression.Length, stIndex));
                if (StringContainsValidTableDotField(strLeft) == true) {
                    string strDrill = "";
                    tag = BuildGridTag(tag, strLeft, 0, ref strDrill);
                    // An empty tag means a field here refuses drilling, so the bracketed remainder
                    // is dropped too.
                    if (tag == "") {
                        retVal = "";
                    }
                } else {
                    // Text without fields is accepted only when Str_Not_Ins reports false for the
                    // operator and parenthesis set; otherwise both tag and remainder are cleared
                    // and the caller's loop ends.
                    strLeft = strLeft.Replace(" ", "");
                    if (MBString.Str_Not_Ins(0, strLeft, "+-*/()") == false) {
                        string strDrill = "";
                        tag = BuildGridTag(tag, strLeft, 0, ref strDrill);
                    } else {
                        retVal = "";
                        tag = "";
                    }
                }
            } else {
                retVal = calcExpression;
            }
            return retVal;
        }  // ProcessPreceedingFields

        /// <summary>
        /// Returns true at the first valid table.field. GetNextField's cutting guarantees the loop
        /// ends.
        /// </summary>
        private static bool StringContainsValidTableDotField(string strData) {
            string strField = String.Empty;
            while (strData.Length > 0) {
                strField = GetNextField(ref strData, ".");
                if (strField.Length > 0) {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// startPos is the 1-based position after "SELECT" and endPos the 1-based position of "FROM
        /// ". Example: "select a.b from t" gives 7 and 12, so the slice " a.b " trims to "a.b".
        /// </summary>
        private static string GetSelectFields(string fieldList) {
            int startPos = fieldList.ToUpper().IndexOf("SELECT") + 1 + 6;
            int endPos = fieldList.ToUpper().IndexOf("FROM ") + 1;
            string retVal = fieldList.Substring(startPos - 1, endPos - startPos).Trim();
            retVal = RemoveUnwantedParens(retVal);

            if (retVal.ToUpper().IndexOf("SUM") >= 0) {
                return RemoveSumFromList(retVal);
            } else {
                return retVal;
            }
        }

        /// <summary>
        /// With no '*' or '/' every parenthesis is dropped. Otherwise only groups without '*' or
        /// '/' are unwrapped. Each group runs to the first ')' after its '(', so this is meant for
        /// groups that are not nested.
        /// </summary>
        private static string RemoveUnwantedParens(string selectFields) {
            int parenStPos = 0;
            int parenEndPos = 0;
            string part1 = string.Empty;
            string part2 = string.Empty;
            string part3 = string.Empty;
            string strFieldToUse = string.Empty;
            if (selectFields.IndexOf('(') >= 0) {
                if (selectFields.IndexOf('*') + 1 == 0 && selectFields.IndexOf('/') + 1 == 0) {
                    strFieldToUse = selectFields.Replace("(", "");
                    strFieldToUse = strFieldToUse.Replace(")", "");
                } else {
                    parenStPos = selectFields.IndexOf('(') + 1;
                    while (parenStPos > 0) {
                        parenEndPos = selectFields.IndexOf(')', parenStPos) + 1;
                        part2 = selectFields.Substring((parenStPos - 1), (parenEndPos - parenStPos + 1));

                        if (part2.IndexOf('*') + 1 == 0 && part2.IndexOf('/') + 1 == 0) {
                            part1 = selectFields.Substring(0, Math.Min(selectFields.Length, parenStPos - 1));
                            part2 = selectFields.Substring(parenStPos, (parenEndPos - parenStPos - 1));
                            part3 = selectFields.Substring(parenEndPos);
                            selectFields = part1 + part2 + part3;
                            // After unwrapping, the text has shifted left, so the next search
                            // restarts at the removed '('. Example: "(x*y)+(z)" keeps the first
                            // group and becomes "(x*y)+z".
                            parenEndPos = parenStPos - 1;
                        }
                        parenStPos = selectFields.IndexOf('(', parenEndPos) + 1;
                    } // while
                    strFieldToUse = selectFields;
                }
            } else {
                strFieldToUse = selectFields;
            }
            return strFieldToUse;
        }

        /// <summary>
        /// Removes every "SUM(" along with the first ')' found after it, once spaces are gone.
        /// Example: "sum(a.b),c" becomes "a.b,c".
        /// </summary>
        private static string RemoveSumFromList(string strFields) {
            strFields = strFields.Replace(" ", "");
            int stPos = strFields.ToUpper().IndexOf("SUM(") + 1;

            while (stPos > 0) {
                strFields = strFields.Substring(0, Math.Min(strFields.Length, stPos - 1)) + strFields.Substring(stPos + 3);
                stPos = strFields.IndexOf(")", stPos);
                if (stPos >= 0) {
                    strFields = strFields.Substring(0, stPos) + strFields.Substring(stPos + 1);
                }
                stPos = strFields.ToUpper().IndexOf("SUM(") + 1;
            }
            return strFields;
        }

        /// <summary>
        /// Lists, comma-terminated, the drill fields absent from the query text, ignoring case.
        /// These are the supporting fields BuildGridTag added that the query itself does not
        /// select.
        /// </summary>
        private static string GetFieldsToIgnore(string drillFields, string queryFields) {
            string strField = string.Empty;
            System.Text.StringBuilder retVal = new System.Text.StringBuilder();
            retVal.Append(string.Empty);
            string pSrc = drillFields;

            while (pSrc.Length > 0) {
                strField = GetNextField(ref pSrc, ".");
                if (queryFields.ToUpper().IndexOf(strField.ToUpper()) + 1 == 0) {
                    retVal.Append(strField + ",");
                }
            }
            return retVal.ToString();
        } // GetFieldsToIgnore

        /// <summary>
        /// Main entry for building a drill grid. Each ']'-terminated query segment is numbered by
        /// firmsCount, and that number is the marker BuildGridTag writes after fields as "¥n¥".
        /// drillFields[n] and ignoreFieldsFlds[n] hold that query's extras, and the final tag and
        /// format are lowercased and stored with the controller.
        /// </summary>
        public static void BuildGridFormattingForSQL(string calcExpression, string calcName, Controller drillDownController, string reportFieldList) {
            string strTag = string.Empty;
            string strMyLine = string.Empty;

            int firmsCount = 0;
            string[] drillFields = new string[1];
            drillFields[0] = "";
            string[] ignoreFieldsFlds = new string[1];
            ignoreFieldsFlds[0] = "";
            string strIgnore = string.Empty;
            string strField = string.Empty;
            string strFormat = string.Empty;

            bool doColumnMath = ShouldDoColumnMath(calcExpression);
            if (doColumnMath == true) {
                // Multiplying or dividing a bracketed query by a field outside brackets clears the
                // expression, so an empty tag and format are stored.
                if (IsCalcMixOfFields(calcExpression) == true) {
                    calcExpression = "";
                }
            }

            String strLine = ProcessPreceedingFields(ref strTag, calcExpression);
            while (strLine.Length > 0) {
                // The arrays grow one slot per segment, so each index always matches firmsCount.
                Array.Resize(ref drillFields, firmsCount + 1);
                drillFields[drillFields.GetUpperBound(0)] = string.Empty;
                Array.Resize(ref ignoreFieldsFlds, firmsCount + 1);
                ignoreFieldsFlds[ignoreFieldsFlds.GetUpperBound(0)] = string.Empty;
                // A segment with ']' is SQL, and only its select list is scanned. A segment
                // without one is a plain expression, and it is the last one processed.
                if (strLine.IndexOf(']') >= 0) {
                    strMyLine = MBString.Str_Nxt_Stx(ref strLine, "]");
                    strMyLine = GetSelectFields(strMyLine);
                } else {
                    strMyLine = strLine;
                    strLine = "";
                }

                strTag = BuildGridTag(strTag, strMyLine, firmsCount, ref strField);
                if (strTag.Length > 0) {
                    if (strField.Length > 0) {
                        drillFields[firmsCount] = strField;
                        ignoreFieldsFlds[firmsCount] = GetFieldsToIgnore(strField, strMyLine);
                    }
                } else {
                    strLine = "";
                }

                // Continue processing if multiple sql statements in if then else functions
                strLine = ProcessPreceedingFields(ref strTag, strLine);
                // Cleared so the next query's duplicate test in BuildGridTag starts fresh.
                strField = "";
                firmsCount = firmsCount + 1;
            } // end while

            if (strTag.Length > 0) {
                strIgnore = strTag;
                strFormat = BuildFormatFromTag(ref strIgnore);
                strTag = strIgnore;
            }

            if (drillDownController != null) {
                drillDownController.StoreTempGridFormat(calcName, strTag.ToLower(), strFormat, drillFields, ignoreFieldsFlds, doColumnMath);
            }
        } // GrdBuildGridFormattingForSQL

        /// <summary>
        /// "(" is appended so it prefixes the next item. ")" replaces the tag's trailing comma so
        /// it attaches to the previous item: "abc¥0¥," becomes "abc¥0¥),". The tag must be
        /// non-empty for ")".
        /// </summary>
        private static String AddParenToTag(string tag, string @char) {
            if (@char == "(") {
                return tag + @char;
            } else {
                return tag.Substring(0, tag.Length - 1) + @char + ",";
            }
        }

        /// <summary>
        /// linePos is the 1-based position of the dot, so the slice starts six characters before
        /// it. Six characters are needed on each side, otherwise the result is empty.
        /// </summary>
        private static string ParseField(int linePos, string strSource) {
            if (linePos > 6 && (linePos + 6 <= strSource.Length)) {
                return strSource.Substring(linePos - 7, 13);
            } else {
                return "";
            }
        }

        /// <summary>
        /// A first-seen query field is appended with its query marker. Supporting fields are
        /// inserted ahead of their table's group through InsertField, unless already present. An
        /// invalid field clears the ref name and keeps the tag. A non-drillable table, or any other
        /// validation value, returns an empty tag.
        /// </summary>
        private static string AddFieldToTag(string tag, ref string field, int queryCount, SupportType fieldType) {
            string retVal = string.Empty;

            switch (GetFieldValidationType(tag, field)) {
                case ValidationType.eNotValidField:
                    field = "";
                    retVal = tag;
                    break;
                case ValidationType.eFullValidation:
                    if (fieldType == SupportType.eNotSupport) {
                        retVal = tag + field + "¥" + queryCount + "¥" + ",";
                    } else {
                        if ((tag.IndexOf(field)) + 1 == 0) {
                            retVal = InsertField(field, tag, fieldType);
                        } else {
                            retVal = tag;
                        }
                    }
                    break;
                case ValidationType.eNotDrillableTable:
                    retVal = "";
                    break;
                default:
                    break;
            }
            return retVal;
        }

        /// <summary>
        /// The table's "drlinc" entry names a field in the same table. Example: "abcdef.ghijkl"
        /// with entry "name12" gives "abcdef.name12". An empty entry gives an empty result.
        /// </summary>
        private static string GetIncludedField(string field) {
            string depField = CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "fldlib", "drlinc", field.Substring(0, Math.Min(field.Length, 6)), "TbFdSt");
            if (depField.Length > 0) {
                return field.Substring(0, Math.Min(field.Length, 7)) + depField;
            } else {
                return "";
            }
        }

        /// <summary>
        /// Recnum fields get nothing. For other fields, the same table's recnum is used when
        /// Dbs_Vld_Fld returns non-zero. Otherwise the related field is used when it ends in
        /// "recnum", and the result is empty if neither applies.
        /// </summary>
        private static string GetRecnumOrRelfld(string field) {
            string retVal = string.Empty;
            string strRecnum = string.Empty;
            DataFunctions.FldPrp fldProp = new DataFunctions.FldPrp();
            retVal = "";
            if (field.EndsWith("recnum") == false) {
                strRecnum = field.Substring(0, Math.Min(field.Length, 7)) + "recnum";
                if (CBFunctions.Dbs_Vld_Fld(strRecnum) != 0) {
                    retVal = strRecnum;
                } else {
                    DataFunctions.Dbs_Get_Prp(ref field, ref fldProp);
                    if ((fldProp.RelFld.Substring(fldProp.RelFld.Length - (Math.Min(fldProp.RelFld.Length, 6)))).ToLower() == "recnum") {
                        retVal = fldProp.RelFld;
                    }
                }
            }
            return retVal;
        }

        /// <summary>
        /// A field already in the tag counts as fully valid, so repeats never abort. New fields
        /// need 13 characters, a Dbs_Vld_Fld result of -1 and a drillable table; only a failing
        /// table gives eNotDrillableTable.
        /// </summary>
        private static ValidationType GetFieldValidationType(string tag, string field) {
            ValidationType retVal = ValidationType.eNotValidField;

            if ((tag.IndexOf(field)) + 1 == 0) {
                if (field.Length == 13) {
                    if (CBFunctions.Dbs_Vld_Fld(field) == (-1)) {
                        if (TableAllowsDrill(field)) {
                            retVal = ValidationType.eFullValidation;
                        } else {
                            retVal = ValidationType.eNotDrillableTable;
                        }
                    }
                }
            } else {
                retVal = ValidationType.eFullValidation;
            }
            return retVal;
        }


        /// <summary>
        /// Places a backtick-marked supporting field before the last run of same-table fields in
        /// the tag. Example: inserting "bbbbbb.recnum" into "aaaaaa.ffffff¥0¥,*,bbbbbb.gggggg¥0¥,"
        /// yields "aaaaaa.ffffff¥0¥,*,`bbbbbb.recnum,bbbbbb.gggggg¥0¥,".
        /// </summary>
        public static string InsertField(string field, string tag, SupportType fieldType) {
            int prev = 0;
            int linePos = 0;
            string tblName = String.Empty;

            tblName = field.Substring(0, Math.Min(field.Length, 6));

            if ((tag.IndexOf(tblName + ".recnum")) >= 0) {
                prev = ((tag.IndexOf(tblName + ".recnum")) + 1 + 12);
            } else {
                prev = 0;
            }

            if (prev == 0) {
                // The final character is excluded so a trailing comma is not searched. linePos is
                // the 1-based position of the last dot, and the table name occupies the six
                // characters before it.
                linePos = (tag.Substring(0, tag.Length - 1).LastIndexOf(".")) + 1;
                String nextTblName = tag.Substring(linePos - 7, 6);

                while (tblName == nextTblName) {
                    prev = (tag.Substring(0, tag.Length - 1).LastIndexOf(".", linePos - 1 - 1)) + 1;
                    if (prev <= 0) {
                        break;
                    }
                    nextTblName = tag.Substring(prev - 7, 6);
                    if (tblName != nextTblName) {
                        break;
                    }
                    linePos = prev;
                } // while
            } // if prev = 0 Then

            prev = GetInsertionPoint(tag, prev, linePos);
            if (prev == 0) {
                // With no comma before the run, the field goes to the front of the tag, still
                // marked with a backtick.
                return "`" + field + "," + tag;
            } else {
                return tag.Substring(0, Math.Min(tag.Length, prev)) + ",`" + field + tag.Substring(prev);
            }

        }

        /// <summary>
        /// Starts at linePos - 8, the character just before the table name, and walks back to a
        /// comma, returning 0 if none is found. In the example above this lands on the comma at
        /// index 18.
        /// </summary>
        private static int GetInsertionPoint(string tag, int prev, int linePos) {
            prev = linePos - 8;
            if (prev <= 0) {
                prev = 0;
            }
            while (prev > 0) {
                if (tag[prev].ToString() == ",") {
                    break;
                } else {
                    prev = prev - 1;
                }
            }
            return prev;
        }  // GrdGetInsertionPoint

        /// <summary>
        /// Converts each comma-separated tag item into a '|' format item and rewrites strTag as the
        /// plain field list. Short items become "^" literals; operators leave empty list slots.
        /// Backtick-marked 14-character items get a "`" after the two-character alignment prefix
        /// unless left-aligned. Longer items keep their "¥n¥" marker and parentheses.
        /// </summary>
        public static string BuildFormatFromTag(ref string strTag) {
            string strField = string.Empty;
            System.Text.StringBuilder retVal = new System.Text.StringBuilder();
            retVal.Append(string.Empty);
            string strVal = string.Empty;
            string strChar = string.Empty;
            int nextOne = 0;
            string pItst = string.Empty;

            strTag = strTag.ToLower();
            while (strTag.Length > 0) {
                strField = MBString.Str_Nxt_Stx(ref strTag, ",");
                if (strField.Length < 13) {
                    retVal.Append("|^" + strField);
                    if (strField == "+" || strField == "-" || strField == "*" || strField == "/") {
                        strChar = strChar + ",";
                    } else {
                        strChar = strChar + strField.Replace("`", "") + ",";
                    }
                } else {
                    if (strField.Length == 13) {
                        retVal.Append(GetFormatText(strField));
                        strChar = strChar + strField + ",";
                    } else {
                        if (strField.Length == 14) {
                            nextOne = retVal.ToString().Length;
                            strVal = GetFormatText(strField.Substring(1));
                            if (strVal.IndexOf("|<") >= 0) {
                                retVal.Append(strVal);
                            } else {
                                retVal.Append(strVal.Substring(0, Math.Min(strVal.Length, 2)) + "`" + strVal.Substring(2));
                            }
                            strChar = strChar + strField.Substring(1) + ",";
                        } else {
                            if (strField.Length > 14) {
                                if (strField.StartsWith("(")) {
                                    nextOne = 1;
                                    while (strField[nextOne - 1].ToString() == "(") {
                                        nextOne = nextOne + 1;
                                    }
                                    pItst = strField.Substring(nextOne - 1, 13);
                                    strVal = GetFormatText(pItst);
                                    // Leading parentheses move into the format after the
                                    // two-character prefix. Example: "((abcdef.ghijkl¥0¥" gives
                                    // "|>((" followed by the field text and "¥0¥", which
                                    // ProcessRowWithMath later counts.
                                    retVal.Append(strVal.Substring(0, Math.Min(strVal.Length, 2)) + new string('(', nextOne - 1) + strVal.Substring(2) + strField.Substring(strField.IndexOf("¥")));
                                } else {
                                    pItst = strField.Substring(0, Math.Min(strField.Length, 13));
                                    retVal.Append(GetFormatText(pItst) + strField.Substring(strField.IndexOf("¥")));
                                }
                                strChar = strChar + pItst + ",";
                            }
                        }
                    }
                }
            } // while

            // Example: "aaaaaa.ffffff¥0¥,*,`bbbbbb.recnum" becomes "aaaaaa.ffffff,,bbbbbb.recnum".
            // An empty tag would leave strChar empty here, which is why the caller checks the
            // tag's length first.
            strTag = strChar.Substring(0, strChar.Length - 1);
            return retVal.ToString().Substring(1);
        } // GrdBuildFormatFromTag

        /// <summary>
        /// At least 13 characters of result fields, room for one full table.field name, are
        /// required before the type test applies.
        /// </summary>
        public static bool IsOkToAddGridData(CalcFieldData calcFieldObject, bool isSimpleCalc) {
            bool reTVal = false;
            if (calcFieldObject.cfResultFields.Length < 13) {
                reTVal = false;	// if no result fields
            } else {
                if (isSimpleCalc) {
                    reTVal = true; // simple math calc is always okay to add data
                }
                else if (calcFieldObject.cfFieldType == CalcFieldType.eIf_Then_Else) {
                    reTVal = true; // if then else is okay to add data
                } else {
                    reTVal = false;
                }
            }
            return reTVal;
        }  // IsOkToAddGridData  

        /// <summary>
        /// Pairs each tab-separated cell with its format item, copies the cells and appends "=" and
        /// the evaluated arithmetic. Text columns ("&lt;") and backtick-marked supporting columns
        /// ("&gt;`") are copied but kept out of the math, and "£…§" where-clause sections are
        /// stripped from the item first.
        /// </summary>
        public static string ProcessRowWithMath(string strRow, string strFormat) {
            string strField = string.Empty;
            string strCol = string.Empty;
            string strItem = string.Empty;
            string strData = string.Empty;
            string strCalcRow = string.Empty;
            int paren = 0;
            System.Text.StringBuilder strFldName = new System.Text.StringBuilder();
            strFldName.Append(string.Empty);

            if (strRow.Length == 0) {
                return string.Empty;
            }
            if (strRow[strRow.Length - 1] == '\r') {
                strCol = strRow.Substring(0, strRow.Length - 1);
            } else {
                strCol = strRow;
            }

            string pFmt = strFormat;
            while (strCol.Length > 0) {
                strField = MBString.Str_Nxt_Stx(ref strCol, "\t");  // Get Data from Column
                strItem = MBString.Str_Nxt_Stx(ref pFmt, "|");    // Get Column Format

                if ((strItem.IndexOf("£")) >= 0) {
                    strFldName = new System.Text.StringBuilder(strItem.Substring(0, Math.Min(strItem.Length, strItem.IndexOf("£"))));
                    if ((strItem.IndexOf("§") + 1) < strItem.Length) {
                        strFldName.Append(strItem.Substring(strItem.IndexOf("§") + 1));
                    }
                    strItem = strFldName.ToString();
                }

                if ((strItem.IndexOf(">`") >= 0) || strItem.StartsWith("<")) {
                    strCalcRow = strCalcRow + strField + "\t";
                } else {
                    if (strField == "") {
                        // Empty numeric cells count as zero so the expression stays well-formed.
                        strField = "0.00";
                    }
                    if (strItem.StartsWith("^")) {
                        strCalcRow = strCalcRow + strItem.Substring(1).Replace("`", "") + "\t";
                        strData = strData + strItem.Substring(1).Replace("`", "");
                    } else {
                        if (strItem.Length > 0) {
                            // The first character is the alignment marker, so parentheses start at
                            // index 1. Example: ">((¤" counts two. Because of the continue, an
                            // item that opens parentheses never also appends a closing one.
                            if (strItem[1] == '(') {
                                paren = 2;
                                while (strItem[paren - 1] == '(') {
                                    paren = paren + 1;
                                }
                                strCalcRow = strCalcRow + new string('(', paren - 2) + strField + "\t";
                                strData = strData + new string('(', paren - 2) + strField;
                                continue;
                            }
                        } // if Len(strItem) > 0 Then

                        if (strItem.EndsWith(")")) {
                            strCalcRow = strCalcRow + strField + strItem.Substring(strItem.IndexOf(')')) + "\t";
                            strData = strData + strField + strItem.Substring(strItem.IndexOf(')'));
                        } else {
                            strCalcRow = strCalcRow + strField + "\t";
                            strData = strData + strField;
                        }
                    }
                }
            } // while

            // Commas are removed so thousands separators do not break the evaluation. Example:
            // cells 1,200.00 with items "^*" and "^2" build "1,200.00*2", which is evaluated as
            // "1200.00*2".
            strData = strData.Replace(",", "");

            return strCalcRow + "=\t" + Convert.ToString(MBString.Evaluate(ref strData)) + "\r";
        }

        /// <summary>
        /// Valid table.field names become empty cells, other items are kept, and the trailing tab
        /// is trimmed. Empty input gives an empty string.
        /// </summary>
        public static string RemoveFields(string strData) {
            string strItem = string.Empty;
            string strItems = string.Empty;
            String strTabbedData = String.Empty;
            System.Text.StringBuilder tempItems = new System.Text.StringBuilder();
            tempItems.Append(string.Empty);

            while (strData.Length > 0) {
                strItems = MBString.Str_Nxt_Stx(ref strData, "\t");
                if (IsNormalField(strItems) == true) {
                    tempItems.Append("\t");
                } else {
                    tempItems.Append(strItems + "\t");
                }
            }

            if ((tempItems.ToString()).Length > 0) {
                strTabbedData = tempItems.ToString().Substring(0, tempItems.ToString().Length - 1);
            }
            return strTabbedData;
        } // RemoveFields 

        /// <summary>
        /// Requires 13 characters after trimming, a dot at index 6, and a Dbs_Vld_Fld result of -1.
        /// </summary>
        public static bool IsNormalField(string strField) {
            bool reTVal = false;
            if ((strField.Trim()).Length == 13) {
                if (strField.Trim()[6].ToString() == ".") {
                    if (CBFunctions.Dbs_Vld_Fld(strField) == -1)
                    {
                        reTVal = true;
                    }
                }
            }
            return reTVal;
        } // IsNormalField 

        private static string GetFormatText(string field) {
            string retVal = string.Empty;
            string retTableDesc = string.Empty;
            string fieldDescription = string.Empty;
            string dataPath = DataFunctions.GetDataPath();

            // The "drldsc" table description is preferred, with "tbldsc" as the fallback when it
            // is empty.
            retTableDesc = CBFunctions.Dbs_Get_Fld(dataPath, "fldlib", "drldsc", field.Substring(0, Math.Min(field.Length, 6)), "TbFdSt");
            if (retTableDesc.Length == 0) {
                retTableDesc = CBFunctions.Dbs_Get_Fld(dataPath, "fldlib", "tbldsc", field.Substring(0, Math.Min(field.Length, 6)), "TbFdSt");
            }

            // A zero "fldnum" is the same test ResultIsRecnumOrRelated uses for a recnum, and such
            // fields get only the right-aligned table description.
            if (MBString.Str_Num_Val(CBFunctions.Dbs_Get_Fld(dataPath, "fldlib", "fldnum", field, "tblfld")) > 0)
                retVal = GetFieldFormat(retTableDesc, field);
            else
                retVal = "|>" + retTableDesc;

            return retVal;
        } // GetFormatText  

        /// <summary>
        /// Numeric fields are right-aligned ("&gt;") and all others left-aligned ("&lt;"), with '¤'
        /// around the table description. The left-aligned marker is what GetFieldToDrillTo and
        /// ProcessRowWithMath look for. The type code arrives through fieldLength.
        /// </summary>
        public static string GetFieldFormat(string tableDesc, string fieldName) {
            string retVal = string.Empty;
            string fieldLength = string.Empty;

            string fieldDescription = GetFieldDescription(fieldName, ref fieldLength);
            switch (fieldLength) {
                case "N":
                    retVal = "|>" + "¤" + tableDesc + "¤" + " " + fieldDescription;
                    break;
                default:
                    retVal = "|<" + "¤" + tableDesc + "¤" + " " + fieldDescription;
                    break;
            }
            return retVal;
        }

        private static string GetFieldDescription(string fieldName, ref string fieldType) {
            DataFunctions.FldPrp pStru = new DataFunctions.FldPrp();
            DataFunctions.Dbs_Get_Prp(ref fieldName, ref pStru);

            // MBString.GetUserDefOrLocalizedDataIfExists picks among the standard, user and CanDsc
            // descriptions using the license flag.
            String desc = MBString.GetUserDefOrLocalizedDataIfExists(pStru.FldDsc.Trim(), pStru.UsrDsc.Trim(), pStru.CanDsc.Trim(), LicensingVersion.DefInstance.IsCanadaLicense);
            fieldType = pStru.FldTyp.Trim();
            return desc;
        }  // GetFieldDescription

        private static string GetFieldDescription(string fieldName) {
            string fieldType = "";
            return GetFieldDescription(fieldName, ref fieldType);
        }

        /// <summary>
        /// Needs both objects and a set cfCanDrill flag.
        /// </summary>
        public static bool OkToRunDrillDownQuery(Controller controller, CalcFieldData cfData) {
            bool reTVal = false;

            if (controller != null && cfData != null) {
                if (cfData.cfCanDrill) {
                    reTVal = true;
                }
            }
            return reTVal;
        }

        /// <summary>
        /// Only query-type calcs are changed. counter is the 1-based position of each list item, so
        /// the name at position n is replaced by fieldData[n] in grid row 1. The loop stops once no
        /// "recnum" remains in the rest of the list.
        /// </summary>
        public static void ReplaceRecnumFields(Controller drillDownController, string fieldList, string[] fieldData, string calcName) {
            string strTemp = string.Empty;
            string fieldName = string.Empty;
            int counter = 0;

            CalcFieldData cfData = drillDownController.FindCalcFieldData(calcName);
            if (cfData != null) {
                if (cfData.cfFieldType == CalcFieldType.eQuery) {
                    strTemp = fieldList.ToLower();
                    while (strTemp.IndexOf("recnum") >= 0) {
                        counter = counter + 1;
                        fieldName = MBString.Str_Nxt_Stx(ref strTemp, ",");
                        if (fieldName.IndexOf("recnum") >= 0) {
                            cfData.UpdateGridRowData((cfData.GetGridRowData(1)).Replace(fieldName, fieldData[counter]), 1);
                        }
                    } // while
                }
            }
        } // ReplaceRecnumFields

        public static void ReplaceFieldInCalcFieldData(Controller drillDownController, string fieldName, string fieldData, string calcName) {
            DataFunctions.FldPrp fldProp = new DataFunctions.FldPrp();

            CalcFieldData cfData = drillDownController.FindCalcFieldData(calcName);
            if (cfData != null) {
                if (cfData.cfFieldType == CalcFieldType.eQuery) {
                    DataFunctions.Dbs_Get_Prp(ref fieldName, ref fldProp);
                    if (fldProp.FldTyp == "N") {
                        // Numeric fields with 2, 4 or 6 decimals that evaluate to zero are shown
                        // as "0.00" before substitution.
                        if (fldProp.FldDec == 2 || fldProp.FldDec == 4 || fldProp.FldDec == 6) {
                            if (MBString.Str_Num_Val(fieldData) == 0) {
                                fieldData = "0.00";
                            }
                        }
                    }
                    cfData.UpdateGridRowData((cfData.GetGridRowData(1)).Replace(fieldName, fieldData), 1);
                }
            }
        }  // ReplaceFieldInCalcFieldData

        /// <summary>
        /// Replaces the "¥n¥" marker whose number equals queryCount with "£clause§" and keeps the
        /// other markers. Example: "|&gt;A¥0¥|&lt;B¥1¥" with queryCount 1 becomes
        /// "|&gt;A¥0¥|&lt;B£where§".
        /// </summary>
        public static string SetWhereClauseInFormat(string whereClause, int queryCount, string gridFormat) {
            System.Text.StringBuilder retVal = new System.Text.StringBuilder();
            retVal.Append(string.Empty);

            int p = 0;
            string pFmt = gridFormat;
            while (pFmt.Length > 0) {
                retVal.Append(MBString.Str_Nxt_Str(1, ref pFmt, "¥"));
                if (pFmt.Length > 0) {
                    p = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref pFmt, "¥"));
                    if (p == queryCount) {
                        retVal.Append("£" + whereClause + "§");
                    } else {
                        retVal.Append("¥" + p + "¥");
                    }
                }
            } // while     
            return retVal.ToString();
        }

        /// <summary>
        /// Returns the text after "WHERE" plus one more character, with each valid table.field name
        /// replaced by its description.
        /// </summary>
        public static string GetDrillDownWhereClause(string strSQL) {
            string strField = String.Empty;
            string strDesc = String.Empty;
            string reTVal = strSQL.Substring(strSQL.ToUpper().IndexOf("WHERE") + 6);

            string strTemp = reTVal;
            while (strTemp.Length > 0) {
                strField = GetNextField(ref strTemp, ".");
                if (strField.Length > 0) {
                    strDesc = GetFieldDescription(strField);
                    reTVal = reTVal.Replace(strField, strDesc);
                }
            }

            return reTVal;
        }


        /// <summary>
        /// Runs one query, passes each row to the controller, and returns tab-separated per-column
        /// results in the order of the rewritten FldStr. Numeric columns are summed and other
        /// columns concatenated. Example: a.x over 10 and 5 with ignored b.y gives FldStr "a.x" and
        /// "15\t".
        /// </summary>
        public static string Dbs_Qry_Val_Drill(string PthNme, ref string FldStr, ref string SqlQry, Controller drillDownController, ref string calcName, ref int queryCount, string ignoreFields) {
            System.Text.StringBuilder retval = new System.Text.StringBuilder();
            retval.Append(string.Empty);
            int Rtn = 0;
            int Err = 0;        //  Error code
            int Qry = 0;        //  Query number (output)
            string Fld = string.Empty;
            int num = 0;
            string strTemp = string.Empty;
            int FldCnt = 0;
            DataFunctions.FldPrp lStru = default(DataFunctions.FldPrp);

            // The item count is the comma count plus one. All per-field arrays are read from index
            // 1, so slot 0 is never used.
            FldCnt = MBString.Str_Ins_Cnt(FldStr, ",") + 1;

            string[] Val = new string[FldCnt + 1]; // string array FldCnt + 1
            string[] FldTyp = new string[FldCnt + 1];
            string[] TmpSt = new string[FldCnt + 1];
            string[] TmpDat = new string[FldCnt + 1];
            int[] SizCls = new int[11];
            string[] SubStr = new string[11];
            decimal[] tmpDbl = new decimal[FldCnt + 1];
            int rowCount = 0;
            strTemp = FldStr;

            while (strTemp.Length > 0) {
                num = num + 1;
                Fld = MBString.Str_Nxt_Str(1, ref strTemp, ",");
                DataFunctions.Dbs_Get_Prp(ref Fld, ref lStru);
                FldTyp[num] = lStru.FldTyp;
                TmpSt[num] = Fld;
            }

            Rtn = CBFunctions.Dbs_Opn_Qry(0, PthNme, SqlQry, Val, ref FldStr, ref Qry, ref SizCls, ref SubStr, ref Err);

            // A zero return from the open call sends one row, numbered 1 with an empty field list,
            // to the controller and adds nothing to the totals.
            if (Rtn == 0) {

                if (drillDownController != null) {
                    rowCount = rowCount + 1;
                    drillDownController.SetGridArrayData(Val, calcName, "", rowCount, FldTyp, queryCount);
                }
            } else {
                while (Rtn != 0)
                {
                    rowCount = rowCount + 1;
                    for (num = 1; num <= FldCnt; num++) {
                        if (FldTyp[num] == "N") {
                            tmpDbl[num] = tmpDbl[num] + MBString.Str_Num_Val(Val[num]);
                        } else {
                            TmpDat[num] = TmpDat[num] + Val[num];
                        }
                    }

                    if (drillDownController != null) {
                        drillDownController.SetGridArrayData(Val, calcName, FldStr, rowCount, FldTyp, queryCount);
                    }

                    Rtn = CBFunctions.Dbs_Nxt_Qry(0, Val, FldStr, Qry, SizCls, SubStr);
                }
            }

            // The query is closed on both paths before the field list is rebuilt.
            Rtn = CBFunctions.Dbs_Cls_Qry(ref Qry, SubStr);

            FldStr = "";
            for (num = 1; num <= FldCnt; num++) {
                // Ignored fields are matched as substrings, ignoring case. They drop out of both
                // the rebuilt FldStr and the returned values, which keeps the two aligned.
                if (ignoreFields.ToUpper().IndexOf(TmpSt[num].ToUpper()) == -1) {
                    FldStr = FldStr + TmpSt[num] + ",";
                    if (FldTyp[num] == "N") {
                        retval.Append(tmpDbl[num].ToString() + "\t");
                    } else {
                        retval.Append(TmpDat[num] + "\t");
                    }

                }
            }

            if (FldStr.Length > 0) {
                FldStr = FldStr.Substring(0, FldStr.Length - 1);
            }

            return retval.ToString();
        } // Dbs_Qry_Val_Drill

    } // class CalcProcessing

} // namespace
