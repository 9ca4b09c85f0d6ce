/*
 * Checks whether SQL-driven calculation fields in report and form definitions reference only
 * tables in their own FROM lists, and drives page release and line wrapping during report output.
 * InvalidSqlCalcs gathers calculation codes from page objects and report lines and finds their SQL
 * text in the tab-delimited tables GlobalValues.FrmClc and GlobalValues.RepClc. IsValidSqlCalc
 * tests each statement by turning parameters into constants, rebuilding the select with recognized
 * fields only, and passing the parsed parts to IsValidFieldList and IsValidWhereClause. The paging
 * methods share the GlobalValues counters DspPgn, PagNbr, PagRpc, RepPag and NumPge and the
 * mblnPageFeedFired flag. Rpt_Usg_Str feeds lines to Rpt_Pge_Tst, Rpt_Pge_Fed breaks pages through
 * Rpt_Pge_Brk and Rpt_New_Pge, and Rpt_End_Rpt flushes the last pages and resets the counters.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Drawing;
using System.Windows.Forms;
using ZalriRix.PrintingUtilities;
using ZalriRix.DB;
using ZalriRix.StringUtilities;

namespace ZalriRix.ReportManager
{
    public partial class ReportUtilities
    {
        /// <summary>
        /// Returns the lowercased codes whose SQL fails IsValidSqlCalc, each followed by ", ", and
        /// returns an empty string if none fail. Only the first RptObj page objects are scanned,
        /// and RptLns is read from index 1. The final Trim removes only the last space, so two
        /// failures give "aaaaaa^bbbbbb, cccccc`dddddd," and GetSqlErrorMessage later drops that
        /// trailing comma.
        /// </summary>
        public static string InvalidSqlCalcs(List<PageObject> ObjPrp, int RptObj, string[] RptLns)
        {
            string strRpfCalc = string.Empty;
            string strSqlFld = string.Empty;
            string strSqlCls = string.Empty;
            string strSqlCde = string.Empty;
            string strFldNam = string.Empty;
            string strDbsCls = string.Empty;
            string strRpfCls = string.Empty;
            string strSqlCds = string.Empty;
            string strInvClc = string.Empty;
            StringBuilder strbInvCals = new StringBuilder();
            strbInvCals.Append(string.Empty);

            // Form-design calculation table; a code is found in it by a case-insensitive substring
            // search, so the match may fall anywhere in the text.
            strDbsCls = GlobalValues.FrmClc;

            // A qualifying calculation is 13 characters after trimming, with '^' or '`' at index
            // 6, the same shape as the report-line codes below.
            for (int intSubCde = 0; intSubCde < RptObj; intSubCde++)
                if (ObjPrp[intSubCde].Type == PageObject.eElementType.Calculation && ObjPrp[intSubCde].Text.Trim().Length == 13)
                {
                    strRpfCalc = ObjPrp[intSubCde].Text.Trim().ToLower();
                    if (strRpfCalc[6].ToString() != "^" && strRpfCalc[6].ToString() != "`")
                        continue;
                    if (strDbsCls.ToLower().IndexOf(strRpfCalc.ToLower()) >= 0)
                    {
                        // Skips the 13-character code and one separator character (hence +14). The
                        // first tab-delimited value after that is read into strSqlFld, and the
                        // second is trimmed and tested as the SQL text.
                        strSqlCls = strDbsCls.Substring(strDbsCls.ToLower().IndexOf(strRpfCalc.ToLower()) + 14);
                        strSqlFld = MBString.Str_Nxt_Stx(ref strSqlCls, "\t");
                        strSqlCde = MBString.Str_Nxt_Stx(ref strSqlCls, "\t").Trim();
                        if (!IsValidSqlCalc(strSqlCde))
                        {
                            strbInvCals.Append(strRpfCalc.Trim() + ", ");
                        }
                    }
                }
            // Report-file calculations are scanned only when the report table holds at least one
            // "[select" statement, so plain report calcs are not checked.
            if ((GlobalValues.RepClc.Length != 0) && (GlobalValues.RepClc.ToLower().IndexOf("[select") > -1))
            {
                int iMrkCde = 0;
                string sRpfDta = string.Empty;
                string sRpfPgn = string.Empty;
                string sRpfCde = string.Empty;
                string sRpfFld = string.Empty;
                int iRplCnt = 0;

                for (int intSubCde = 1; intSubCde < RptLns.Length; intSubCde++)
                {
                    sRpfDta = RptLns[intSubCde];
                    // Lines containing "cp^" or "ap^", and 13-character lines starting with
                    // "cmpany", are skipped and never searched for codes.
                    if (sRpfDta.ToLower().IndexOf("cp^") >= 0)
                        continue;
                    if (sRpfDta.ToLower().IndexOf("ap^") >= 0)
                        continue;
                    if (sRpfDta.Substring(0, Math.Min(sRpfDta.Length, 6)).ToLower() == "cmpany" && sRpfDta.Length == 13)
                        continue;

                    // Rpt_Fnd_Clc gives a position that the code treats as 7 past the start of a
                    // 13-character code. For iMrkCde 20 the code occupies indexes 13 to 25, and
                    // sRpfPgn is indexes 20 to 25. A result of 0 or less ends the search for this
                    // line.
                    iMrkCde = Rpt_Fnd_Clc(sRpfDta);
                    while (iMrkCde > 0)
                    {
                        sRpfPgn = sRpfDta.Substring(iMrkCde, 6).Trim().ToLower();
                        sRpfCde = sRpfDta.Substring(iMrkCde - 7, 13).Trim().ToLower();

                        // Looks for the code followed by a tab. Adding 1 makes the result a
                        // 1-based position, so 0 means not found.
                        iRplCnt = GlobalValues.RepClc.ToLower().IndexOf(sRpfCde + "\t") + 1;
                        // When the match is not at the very start of RepClc, the character before
                        // it must be a tab. This keeps the code from matching the tail of a longer
                        // tab column.
                        if (iRplCnt > 1)
                        {
                            if (GlobalValues.RepClc[iRplCnt - 2].ToString() != "\t")
                            {
                                iRplCnt = 0;
                            }
                        }

                        if (iRplCnt > 0)
                        {
                            // Starts the record at the code itself. The value read with
                            // Str_Nxt_Str(3, ...) is checked only when it contains "[select";
                            // report calcs without SQL are never flagged.
                            string sSqlCde = GlobalValues.RepClc.Substring(iRplCnt - 1);
                            sRpfFld = MBString.Str_Nxt_Str(3, ref sSqlCde, "\t");
                            if ((sRpfFld.ToLower().IndexOf("[select") > -1) && (!IsValidSqlCalc(sRpfFld)))
                            {
                                strbInvCals.Append(sRpfCde.Trim() + ", ");
                            }
                        }
                        // Overwrites the code just handled with " replace " so the next
                        // Rpt_Fnd_Clc call moves on to a later code in the same line. The Math.Min
                        // keeps the prefix length within the string.
                        sRpfDta = sRpfDta.Substring(0, Math.Min(sRpfDta.Length, iMrkCde - 7)) + " replace " + sRpfDta.Substring(iMrkCde + 6);
                        int iTstCde = 0;
                        iTstCde = iMrkCde;
                        iMrkCde = Rpt_Fnd_Clc(sRpfDta);
                        if (iTstCde == iMrkCde) //If the code isn't found or the index doesn't change, get out of this loop.
                        {
                            break;
                        }
                    }
                }
            }
            return strbInvCals.ToString().Trim();
        }

        /// <summary>
        /// Builds a user message from the list made by InvalidSqlCalcs. Each comma-separated entry
        /// is looked up in the report and form tables to decide where the bad fields live.
        /// invalidCalcs must not be empty, because its last character is cut off below.
        /// </summary>
        public static string GetSqlErrorMessage(string invalidCalcs)
        {
            int invalidCalcsCount = 0;

            string invClcs = invalidCalcs;
            string invClc = string.Empty;
            bool inRpfFle = false;
            bool inFrmDns = false;

            while (invClcs.Length > 0)
            {
                invClc = MBString.Str_Nxt_Stx(ref invClcs, ",").Trim();
                // Both tables are lowercased before the search, which matches the lowercased codes
                // that InvalidSqlCalcs produces.
                if (GlobalValues.RepClc.ToLower().IndexOf(invClc) > -1)
                {
                    inRpfFle = true;
                }
                if (GlobalValues.FrmClc.ToLower().IndexOf(invClc) > -1)
                {
                    inFrmDns = true;
                }
                invalidCalcsCount++;
            }
            string fldText = string.Empty;
            // More than one entry gives the plural wording throughout, e.g. "fields found ... have
            // invalid SQL statements: ". One entry gives "field found ... has an invalid SQL
            // statement: ".
            if (invalidCalcsCount > 1)
            {
                fldText = "fields found ";
            }
            else
            {
                fldText = "field found ";
            }

            string inText = string.Empty;
            // The message says "both" only when both flags are set. It names the form design when
            // only that flag is set. In every other case it names the custom report file,
            // including when neither table contained the code.
            if (inRpfFle && inFrmDns != false)
            {
                inText = "in both the custom report file and form design ";
            }
            else if (inFrmDns)
            {
                inText = "in the form design ";
            }
            else
            {
                inText = "in the custom report file ";
            }

            if (invalidCalcsCount > 1)
            {
                inText = inText + "have invalid SQL statements: ";
            }
            else
            {
                inText = inText + "has an invalid SQL statement: ";
            }

            // Drops the trailing comma left by InvalidSqlCalcs, so "abc, def," ends the message as
            // "abc, def".
            invalidCalcs = invalidCalcs.Substring(0, invalidCalcs.Length - 1).TrimEnd();
            string errorMessage = fldText + inText + invalidCalcs;

            return errorMessage;
        }

        /// <summary>
        /// Pulls every "[SELECT ...]" block out of calcExpr and returns one record: calcField,
        /// calcDesc, the text left after the last block, then each block followed by a tab, ended
        /// by CHR165. It returns an empty string when calcExpr has no "[SELECT", case-insensitive.
        /// SqlCalcsAreValid reads this record layout.
        /// </summary>
        public static string GetSqlStatements(string calcField, string calcDesc, string calcExpr)
        {
            int Pos = 0;
            StringBuilder sqlFormula = new StringBuilder();
            sqlFormula.Append(string.Empty); 

            sqlFormula = new StringBuilder("");
            string sqlStmts = string.Empty;
            StringBuilder sqlCalc = new StringBuilder();
            sqlCalc.Append(string.Empty);

            while (calcExpr.ToUpper().IndexOf("[SELECT") >= 0)
            {
                if (calcExpr.ToUpper().IndexOf("[SELECT") + 1 > 13)
                {
                    sqlFormula.Append(calcExpr.Substring(0, Math.Min(calcExpr.Length, 
                        calcExpr.ToUpper().IndexOf("[SELECT"))) + " ");
                }
                // Cuts the expression so it begins at the next "[SELECT", dropping any text in
                // front of it from calcExpr.
                calcExpr = calcExpr.Substring(calcExpr.ToUpper().IndexOf("[SELECT"));
                // Pos is the index just past the first ']'. If the character two before that ']'
                // is '[', the ']' closes a one-character bracket such as "[P]", so the search
                // moves on. For "[SELECT a FROM t WHERE x={[P]}]" the ']' of "[P]" is skipped and
                // the block ends at the outer ']'.
                Pos = calcExpr.IndexOf(']') + 1;
                while (Pos > 2 && calcExpr[Pos - 3].ToString() == "[")
                {
                    Pos = calcExpr.IndexOf("]", Math.Min(calcExpr.Length, Pos)) + 1;
                }
                // An unclosed block takes the rest of the expression as its statement.
                if (Pos == 0) Pos = calcExpr.Length;
                sqlStmts = sqlStmts + calcExpr.Substring(0, Math.Min(calcExpr.Length, Pos)) + "\t";
                // Skips the closing ']' and one more character before looking for the next block.
                calcExpr = calcExpr.Substring(Math.Min(calcExpr.Length, Pos + 1));
            }
            if (sqlStmts.ToString().Length != 0)
            {
                sqlCalc.Append(calcField + "\t" + calcDesc + "\t" + calcExpr + 
                    "\t" + sqlStmts + GlobalValues.CHR165);
            }
            return sqlCalc.ToString();
        }

        /// <summary>
        /// Returns false if any record's statement fails IsValidSqlCalc, and true for an empty
        /// string. Records are split on CHR165. The first three tab fields (field, description,
        /// remaining expression) are discarded, so only the first SQL block of each record is
        /// tested. The loop keeps going after a failure.
        /// </summary>
        public static bool SqlCalcsAreValid(string sqlCalcs)
        {
            bool sqlCalcIsValid = true;
            string sqlFrom = string.Empty;
            string sqlWhere = string.Empty;
            string sqlFlds = string.Empty;
            string sqlStmt = string.Empty;

            while (sqlCalcs.Length > 0)
            {
                string sqlRec = MBString.Str_Nxt_Stx(ref sqlCalcs, GlobalValues.CHR165);
                MBString.Str_Nxt_Stx(ref sqlRec, "\t");
                MBString.Str_Nxt_Stx(ref sqlRec, "\t");
                MBString.Str_Nxt_Stx(ref sqlRec, "\t");
                sqlStmt = MBString.Str_Nxt_Stx(ref sqlRec, "\t");
                if (!IsValidSqlCalc(sqlStmt))
                {
                    sqlCalcIsValid = false;
                }
            }
            return sqlCalcIsValid;
        }

        /// <summary>
        /// Returns false when any table-qualified field in the WHERE text names a table that is not
        /// a substring of queryTables. An empty or short (12 characters or fewer) clause is always
        /// valid.
        /// </summary>
        public static bool IsValidWhereClause(string codebaseWhere, string queryTables)
        {
            bool tableIsValid = true;
            string sqlFromCbs = string.Empty;
            string sqlWhereCbs = string.Empty;
            string sqlFlds = string.Empty;
            string sqlField = string.Empty;
            int fldIndx = 0;

            if (codebaseWhere.Length > 0)
            {
                // "->" qualifiers are turned into "." so both notations are checked the same way.
                codebaseWhere = codebaseWhere.Replace("->", ".");
                if (codebaseWhere.Length > 12)
                {
                    // Starting the search at index 6 keeps fldIndx - 6 from going negative. Each
                    // '.' is taken as the middle of a six.six field name.
                    fldIndx = codebaseWhere.IndexOf(".", 6);
                    while (fldIndx > 0)
                    {
                        // Takes a 13-character window centred on the dot, clamped at the end of
                        // the string. A window with a space is not a field reference and is
                        // ignored. For "custmr.cusnam = 1" with tables "custmr", the window
                        // "custmr.cusnam" passes.
                        sqlField = codebaseWhere.Substring(fldIndx - 6, Math.Min(13, codebaseWhere.Length + 6 - fldIndx));
                        if (sqlField.IndexOf(" ", 0) == -1)
                        {
                            sqlFromCbs = sqlField.Substring(0, Math.Min(6, sqlField.Length)).ToLower();
                            if (queryTables.ToLower().IndexOf(sqlFromCbs) == -1)
                            {
                                tableIsValid = false;
                            }
                        }
                        fldIndx = codebaseWhere.IndexOf(".", fldIndx + 1);
                    }
                }
            }

            return tableIsValid;
        }

        /// <summary>
        /// Returns false when any listed field names a table missing from queryTables. Entries are
        /// split on commas and are not trimmed, so the length test counts surrounding spaces. Only
        /// 13-character entries with '.' at index 6 that Dbs_Vld_Fld accepts (non-zero) are
        /// checked; the rest are ignored. An empty list is valid.
        /// </summary>
        public static bool IsValidFieldList(string queryFields, string queryTables)
        {
            bool tableIsValid = true;
            string sqlFromCbs = string.Empty;
            string sqlWhereCbs = string.Empty;
            string sqlFlds = string.Empty;
            string sqlField = string.Empty;

            while (queryFields.Length > 0)
            {
                sqlField = MBString.Str_Nxt_Stx(ref queryFields, ",").ToLower();
                if (sqlField.Length == 13)
                {
                    if ((sqlField[6].ToString() == ".") &&
                        (CBFunctions.Dbs_Vld_Fld(sqlField) != 0))
                    {
                        sqlFromCbs = sqlField.Substring(0, Math.Min(sqlField.Length, 6)).ToLower();
                        if (queryTables.ToLower().IndexOf(sqlFromCbs) == -1)
                        {
                            tableIsValid = false;
                        }
                    }
                }
            }
            return tableIsValid;
        }

        /// <summary>
        /// Tests every bracketed SQL statement in sqlCalc in turn and returns false if any
        /// references a table outside its FROM list, if a '[' has no closing ']', or if any step
        /// throws. Parameters are replaced with the constant 1 so the text parses as SQL. For
        /// "[Select custmr.cusnam From custmr Where custmr.cusnum = {[P]}]", "{[P]}" becomes 1, the
        /// field list is "custmr.cusnam" and the table "custmr" is present, so the result is true.
        /// </summary>
        public static bool IsValidSqlCalc(string sqlCalc)
        {
            bool isValidCalc = true;
            string sqlFromCbs = string.Empty;
            string sqlWhereCbs = string.Empty;
            string sqlFields = string.Empty;
            string sqlField = string.Empty;
            int sqlNum = 0;
            int s = 0;
            int e = 0;
            string sqlWrk_2 = string.Empty;
            DataFunctions.FldPrp fldPrp = new DataFunctions.FldPrp();

            try
            {
                // The "{[P]}" page marker is replaced first, so the loop below only sees other
                // "{name[x]}" parameters.
                sqlCalc = sqlCalc.Replace("{[P]}", "1");

                e = 1;
                // Each "{name[x]}" is collapsed to "1". Starting from the "]}", the code searches
                // backwards for '{' and takes the name between '{' and the next '['. It then
                // removes the brace, the name and four more characters. For example, "x={abc[1]}"
                // becomes "x=1".
                while (sqlCalc.IndexOf("]}") >= 0)
                {
                    s = sqlCalc.IndexOf("]}", e);
                    e = MBString.Str_Ins_TbB(s, sqlCalc, "{") + 1;
                    sqlNum = sqlCalc.IndexOf("[", e);
                    sqlWrk_2 = sqlCalc.Substring(e, sqlNum - e);
                    sqlCalc = sqlCalc.Substring(0, Math.Min(sqlCalc.Length, sqlCalc.IndexOf(sqlWrk_2) + 1 - 2)) + "1" +
                              sqlCalc.Substring(sqlCalc.IndexOf(sqlWrk_2) + 1 + sqlWrk_2.Length + 3);
                }

                int iStrt = 0;
                int iStop = 0;
                string tmpcalc = string.Empty;
                string tmpwork = string.Empty;
                // Each pass handles the first bracketed statement, then continues with the text
                // after its ']' (tmpwork).
                while (sqlCalc.IndexOf('[') >= 0)
                {
                    iStrt = sqlCalc.IndexOf('[');
                    if (sqlCalc.Length >= iStrt + 2)
                    {
                        // A one-character bracket such as "[x]" ends the check early with the
                        // result so far.
                        if (sqlCalc[iStrt + 2].ToString() == "]")
                        {
                            return isValidCalc;
                        }
                    }
                    // Rpt_Fix_Dte rewrites date text, and CHR163 is turned into '#', before the
                    // brackets are located again. The rewrite can move the indexes found above.
                    sqlCalc = Rpt_Fix_Dte(sqlCalc);
                    sqlCalc = sqlCalc.Replace(GlobalValues.CHR163, "#");
                    iStrt = sqlCalc.IndexOf('[');
                    iStop = sqlCalc.IndexOf("]", iStrt);
                    if (iStop < 0) return false;
                    // tmpwork keeps the text after the closing ']'. It is cleared after each
                    // statement, so a statement that ends the string leaves nothing to scan next
                    // time.
                    if (iStop + 1 < sqlCalc.Length)
                    {
                        tmpwork = sqlCalc.Substring(iStop + 1);
                    }

                    if (iStop > 0)
                    {
                        tmpcalc = sqlCalc.Substring(iStrt + 1, iStop - iStrt - 1).Trim();
                        // We need to change the text within embedded statements that are functions or parameter driven.
                        // For parameter driven, we need to make them a valid SQL statement,
                        // For functions, we need to change anything to a constant value of the same data type.

                        sqlNum = tmpcalc.ToUpper().IndexOf("WHERE") + 6;

                        string tmpsrch = string.Empty;
                        while (tmpcalc.IndexOf("{", sqlNum) > -1 && tmpcalc.IndexOf("}", sqlNum) > tmpcalc.IndexOf("{", sqlNum))
                        {
                            sqlNum = tmpcalc.IndexOf("{", sqlNum) + 1;
                            e = tmpcalc.IndexOf("}", sqlNum) - 1;
                            tmpsrch = tmpcalc.Substring(sqlNum, e - sqlNum + 1);
                            // Replaces the whole "{...}" with 1, keeping the text on either side.
                            tmpcalc = tmpcalc.Substring(0, Math.Min(tmpcalc.Length, sqlNum - 1)) + "1" + tmpcalc.Substring(e + 2);
                            sqlNum = tmpcalc.IndexOf("{", sqlNum);
                            if (sqlNum == -1) break;
                        }

                        sqlNum = 0;
                        sqlNum = tmpcalc.ToUpper().IndexOf("WHERE") + 6;
                        // Date parameters "{#...}" become a fixed date literal.
                        while (tmpcalc.IndexOf("{#", sqlNum) > 0 && tmpcalc.IndexOf("}", sqlNum) > tmpcalc.IndexOf("{#", sqlNum))
                        {
                            sqlNum = tmpcalc.IndexOf("{#", sqlNum);
                            e = tmpcalc.IndexOf("}", sqlNum);
                            tmpcalc = tmpcalc.Substring(0, Math.Min(tmpcalc.Length, sqlNum)) + "#01/01/2008#" + tmpcalc.Substring(e + 1);
                        }

                        string tmpfield = string.Empty;
                        tmpfield = tmpcalc.Substring(tmpcalc.ToUpper().IndexOf("SELECT") + 7);

                        // Field list is the text from 7 past "SELECT" up to one character before
                        // "FROM", which drops the space before FROM.
                        tmpfield = tmpfield.Substring(0, Math.Min(tmpfield.Length, tmpfield.ToUpper().IndexOf("FROM") + 1 - 2));

                        tmpfield = tmpfield.Trim();
                        // A leading SUM is stripped so the aggregated field inside its parentheses
                        // is still found by the dot scan.
                        if (tmpfield.ToUpper().StartsWith("SUM"))
                        {
                            tmpfield = tmpfield.Substring(3);
                        }

                        int fldIndx = -1;
                        fldIndx = tmpfield.IndexOf(".", 6);
                        string COMMA = string.Empty;
                        COMMA = "";

                        string clcFlds = string.Empty;
                        while (fldIndx > -1)
                        {
                            // Each '.' at index 6 or later is taken as the middle of a
                            // 13-character table.field name. Only names for which Dbs_Get_Prp sets
                            // a field type other than " " go into the rebuilt select list.
                            tmpsrch = tmpfield.Substring(fldIndx - 6, 13).ToLower();

                            DataFunctions.Dbs_Get_Prp(ref tmpsrch, ref fldPrp);
                            if (fldPrp.FldTyp != " ")
                            {
                                clcFlds = clcFlds + COMMA + tmpsrch;
                                COMMA = ",";
                            }
                            fldIndx = tmpfield.IndexOf(".", fldIndx + 1);
                        }

                        // The select is rebuilt from the recognized fields plus the original
                        // FROM/WHERE tail. Dbs_Sql_Cbs then parses it into the WHERE text, field
                        // list and FROM tables used by the two table checks.
                        tmpcalc = "Select " + clcFlds + " " + tmpcalc.Substring(tmpcalc.ToUpper().IndexOf("FROM"));

                        DataFunctions.Dbs_Sql_Cbs(tmpcalc, ref sqlWhereCbs, ref sqlFields, ref sqlField, ref sqlFromCbs);

                        if (!IsValidFieldList(sqlFields, sqlFromCbs))
                        {
                            isValidCalc = false;
                        }
                        if (!IsValidWhereClause(sqlWhereCbs, sqlFromCbs))
                        {
                            isValidCalc = false;
                        }
                        // The next pass works on the text after this statement.
                        sqlCalc = tmpwork;
                        tmpwork = "";
                    }
                }
            }
            catch
            {
                isValidCalc = false;
                return false;
            }
            return isValidCalc;
        }

        /// <summary>
        /// Releases the page held in Tmp through Rpt_Rvw_Pge and advances PgeNxt and RptPgn. When
        /// Tmp is empty and the display page has a detail section while ReportObjects.ReportCount
        /// is above zero, nothing is released and no counter moves.
        /// </summary>
        public static void Rpt_New_Pge(ref string Tmp, bool Rpl, int PagNbr, ref int DspPgn)
        {
            int Cde = 0;
            int PagFrm = 0;          //Specifies the page ranges to print.
            int PagToo = 0;

            // Must find a detail section, other than number 1, before releasing a page.
            if (Tmp.Length == 0)
            {
                Cde = Rpt_Fnd_Det(DspPgn, GlobalValues.ObjDta);
                if (Cde > 0 && ReportObjects.ReportCount > 0)
                    return;
            }

            GlobalValues.PgeNxt++;
            GlobalValues.RptPgn++;

            PagFrm = PrinterSetup.FromPage;
            PagToo = PrinterSetup.ToPage;

            // With a From page set and no drill-down, only pages from FromPage to ToPage are
            // rendered, but RptPgn still advances for skipped pages. With FromPage 3 and ToPage 4,
            // report pages 1 and 2 are counted but not rendered.
            if ((PagFrm > 0) && (!ZalriRix.DrillDown.DDManager.IsDrillDownInEffect()))
            {
                if (GlobalValues.RptPgn >= PagFrm && GlobalValues.RptPgn <= PagToo)
                {
                    ZalriRix.DrillDown.CalcProcessing.IncrementReportPageNumber();

                    Rpt_Rvw_Pge(ref Tmp, Rpl, DspPgn, PagNbr);
                }
            }
            else
            {
                ZalriRix.DrillDown.CalcProcessing.IncrementReportPageNumber();

                Rpt_Rvw_Pge(ref Tmp, Rpl, DspPgn, PagNbr);
            }
            // Set even when the page was outside the print range; Rpt_End_Rpt and Rpt_Usg_Str
            // clear it.
            ReportUtilities.mblnPageFeedFired = true;
        }

        /// <summary>
        /// Flushes the end of a report and resets the shared page counters to 1 for the next run.
        /// </summary>
        public static void Rpt_End_Rpt(ref string Tmp)
        {
            int Cde = 0;
            bool PgnInd = false;

            //This handles the next release due to subs with multiple pages.
            //Make a copy of the prior page for mulitple releases.
            if (Tmp.Length > 0)
            {
                // When text is pending, pages before the next detail section (Rpt_Fnd_Det returns
                // 0) are released empty first, advancing DspPgn, PagNbr and PagRpc each time.
                Cde = Rpt_Fnd_Det(GlobalValues.DspPgn, GlobalValues.ObjDta);
                while (GlobalValues.DspPgn < GlobalValues.NumPge && Cde == 0)
                {
                    //Prints any msg area while 'NumPge' is greater than the number of pages printed.
                    string TmpStr = "";
                    Rpt_New_Pge(ref TmpStr, true, GlobalValues.PagNbr, ref GlobalValues.DspPgn);
                    GlobalValues.DspPgn++;
                    GlobalValues.PagNbr++;
                    GlobalValues.PagRpc++;
                    GlobalValues.RepPag = GlobalValues.PagRpc.ToString();
                    Cde = Rpt_Fnd_Det(GlobalValues.DspPgn, GlobalValues.ObjDta);
                }
            }

            // RepPag gets the "N of N" form (e.g. "3 of 3") when the display page is the last one.
            // Otherwise it gets that form only if every later page has a detail section and the
            // report count is non-zero; any page failing that leaves the plain number.
            if (GlobalValues.DspPgn == GlobalValues.NumPge)
                GlobalValues.RepPag = GlobalValues.PagRpc.ToString() + " of " + GlobalValues.PagRpc.ToString();
            else
            {
                for (int i = GlobalValues.DspPgn + 1; i <= GlobalValues.NumPge; i++)
                {
                    Cde = Rpt_Fnd_Det(i, GlobalValues.ObjDta);
                    if (Cde == 0 || ReportObjects.ReportCount == 0)
                    {
                        PgnInd = true;
                        break;
                    }
                }
                if (PgnInd != true)
                    GlobalValues.RepPag = GlobalValues.PagRpc.ToString() + " of " + GlobalValues.PagRpc.ToString();
            }

            //This releases the final amount of information.
            if (Tmp.Length != 0)
            {
                // Releases the text still held in Tmp.
                Rpt_New_Pge(ref Tmp, true, GlobalValues.PagNbr, ref GlobalValues.DspPgn);
            }


            // Walks the remaining display pages. Each page without a detail section (or with a
            // zero report count) gets its own numbered page, unless RptFnm is "00010000.rpf" or a
            // dashboard drill-down is in effect. The last one is labelled "N of N".
            for (; GlobalValues.DspPgn < GlobalValues.NumPge; )
            {
                GlobalValues.DspPgn++;
                Cde = Rpt_Fnd_Det(GlobalValues.DspPgn, GlobalValues.ObjDta);
                if (Cde == 0 || ReportObjects.ReportCount == 0)
                {
                    if (GlobalValues.RptFnm != "00010000.rpf" && 
                        (!ZalriRix.DrillDown.DDManager.IsDashboardDrillDownInEffect()))
                    {
                        GlobalValues.PagNbr++;
                        GlobalValues.PagRpc++;
                        if (GlobalValues.DspPgn == GlobalValues.NumPge)
                            GlobalValues.RepPag = GlobalValues.PagRpc.ToString() + " of " + GlobalValues.PagRpc.ToString();
                        else
                            GlobalValues.RepPag = GlobalValues.PagRpc.ToString();
                        Rpt_New_Pge(ref Tmp, true, GlobalValues.PagNbr, ref GlobalValues.DspPgn);
                    }
                }
            }
            // Counters and the page-feed flag go back to their starting values so the next report
            // numbers from page 1.
            GlobalValues.DspPgn = 1;
            GlobalValues.PagNbr = 1;
            GlobalValues.PagRpc = 1;
            GlobalValues.RepPag = GlobalValues.PagRpc.ToString();
            ReportUtilities.mblnPageFeedFired = false;
        }

        /// <summary>
        /// Decides whether the line about to be added forces a new page, and releases the page when
        /// it does. It acts only when GlobalValues.RplOpt is 4 or 5. LinHgt of -1 requests a feed
        /// for grand totals. If NoPgeFeed is true when a detail break is needed, one break is
        /// skipped and the flag is cleared.
        /// </summary>
        public static void Rpt_Pge_Fed(int LinHgt, string Hdr, ref string Tmp, ref int TxtHgt, ref bool NoPgeFeed)
        {
            int Cde = 0;
            int Mrg = 0;         //This is the inch margin for the bottom of the form.  This must be fractional.
            string Msg = string.Empty;
            int PrtTop = 0;
            int DtaBot = 0;

            if (GlobalValues.RplOpt != 4 && GlobalValues.RplOpt != 5)
                return;

            // Must find a detail section, other than number 1, before releasing a page.
            Cde = Rpt_Fnd_Det(GlobalValues.DspPgn, GlobalValues.ObjDta);

            // This handles the next release due to subs with multiple pages.
            // Make a copy of the prior page for mulitple releases.
            while (GlobalValues.DspPgn < GlobalValues.NumPge && Cde == 0)
            {
                // Prints any msg area while 'NumPge' is greater than the number 
                //of pages printed.
                string TmpStr = "";
                Rpt_New_Pge(ref TmpStr, true, GlobalValues.PagNbr, ref GlobalValues.DspPgn);
                GlobalValues.DspPgn++;
                GlobalValues.PagNbr++;
                GlobalValues.PagRpc++;
                GlobalValues.RepPag = GlobalValues.PagRpc.ToString();
                int interTpg = GlobalValues.RptObj;
                Cde = Rpt_Fnd_Det(GlobalValues.DspPgn, GlobalValues.ObjDta);
            }

            if (LinHgt == -1)
            {
                // New Page for Grands 
                if (Cde > 0)
                {
                    Rpt_New_Pge(ref Tmp, true, GlobalValues.PagNbr, ref GlobalValues.DspPgn);
                    // The new page starts with the header text. TxtHgt is rebuilt by adding the
                    // third tab field of each CR-separated header line.
                    Tmp = Hdr;
                    TxtHgt = 0;
                    while (Hdr.Length > 0)
                    {
                        TxtHgt = (int)(TxtHgt + MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref Hdr, "\t")));
                        string CRT_LNF = "\r";
                        MBString.Str_Nxt_Str(2, ref Hdr, CRT_LNF);
                    }

                    GlobalValues.PagNbr++;
                    GlobalValues.PagRpc++;
                    GlobalValues.RepPag = GlobalValues.PagRpc.ToString();
                    //Check for new detail or release the grand totals.
                    if (GlobalValues.DspPgn < GlobalValues.NumPge)
                    {
                        // If the current display page has a detail section, the display page moves
                        // forward so the grand totals go after it.
                        Cde = Rpt_Fnd_Det(GlobalValues.DspPgn, GlobalValues.ObjDta);
                        if (Cde > 0)
                        {
                            GlobalValues.DspPgn++;
                        }
                    }
                }
                else
                {
                    //Print the grand totals on a newpage.
                    Rpt_New_Pge(ref Tmp, true, GlobalValues.PagNbr, ref GlobalValues.DspPgn);
                    GlobalValues.PagNbr++;
                    GlobalValues.PagRpc++;
                    GlobalValues.RepPag = GlobalValues.PagRpc.ToString();
                    //Check for new detail or release the grand totals.
                    if (GlobalValues.DspPgn < GlobalValues.NumPge)
                    {
                        GlobalValues.DspPgn++;
                    }
                }
            }
            else
            {
                //Used to update each detail line.
                if (Cde > 0)
                {
                    // Bottom margin is printer height minus printable height minus 1, truncated to
                    // an int. DtaBot is the usable bottom of the detail section. With Height 1000,
                    // Top 100 and Mrg 20, DtaBot is 880, so a line with LinHgt 30 and TxtHgt 860
                    // (890) breaks the page.
                    Mrg = (int)((PrinterSetup.GetPrinterHeight() - PrinterSetup.GetPrintableAreaHeight()) - 1f);
                    PrtTop = LinHgt + TxtHgt;
                    DtaBot = GlobalValues.ObjDta[Cde].Height - GlobalValues.ObjDta[Cde].Top - Mrg;
                    if (Rpt_Pge_Brk(PrtTop, DtaBot, Tmp) != 0)
                    {
                        if (NoPgeFeed)
                        {
                            NoPgeFeed = false;
                            return;
                        }

                        Rpt_New_Pge(ref Tmp, true, GlobalValues.PagNbr, ref GlobalValues.DspPgn);
                        Tmp = Hdr;
                        TxtHgt = 0;
                        while (Hdr.Length > 0)
                        {
                            TxtHgt = (int)(TxtHgt + MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref Hdr, "\t")));
                            string CRT_LNF = "\r";
                            MBString.Str_Nxt_Str(2, ref Hdr, CRT_LNF);
                        }

                        GlobalValues.PagNbr++;
                        GlobalValues.PagRpc++;
                        GlobalValues.RepPag = GlobalValues.PagRpc.ToString();
                        //Must have a detail page to print summary totals.
                        if (GlobalValues.DspPgn < GlobalValues.NumPge)
                        {
                            // In the detail path, the next display page is checked. DspPgn
                            // advances only if that page has a detail section.
                            Cde = Rpt_Fnd_Det(GlobalValues.DspPgn + 1, GlobalValues.ObjDta);
                            if (Cde > 0) GlobalValues.DspPgn++;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Same as the main Rpt_Pge_Fed with page-feed suppression turned off.
        /// </summary>
        public static void Rpt_Pge_Fed(int LinHgt, string Hdr, ref string Tmp, ref int TxtHgt)
        {
            bool NoPgeFeed = false;
            Rpt_Pge_Fed(LinHgt, Hdr, ref Tmp, ref TxtHgt, ref NoPgeFeed);
        }

        /// <summary>
        /// Returns -1 when a break is needed and 0 otherwise. A break is needed when TtlHgt exceeds
        /// WorkArea. It is also needed when the last line in Tmp has a row type beyond Footer and
        /// the space left is less than twice its row height. For example, WorkArea 880, TtlHgt 850
        /// and RowHgt 20 leave 30, which is less than 40, so it breaks.
        /// </summary>
        private static int Rpt_Pge_Brk(int TtlHgt, int WorkArea, string Tmp)
        {
            int Cde = 0;
            string PagLin = string.Empty;
            string StrTmp = string.Empty;
            PageObject.eRowType RowTyp = 0;
            int RowHgt = 0;

            // Check to see if the new line will fit on the current page.
            Cde = 0;
            if (TtlHgt > WorkArea)
                Cde = -1;
            else
            {
                // Look at the line prior to the line that will fit.
                PagLin = Tmp;
                if (PagLin.Length > 0)
                {
                    int L_X_Print = -1;
                    // Searches backwards from two characters before the end so the buffer's own
                    // trailing line end is skipped. The last line then starts two characters after
                    // the match, past the two-character CrtLnf.
                    L_X_Print = PagLin.LastIndexOf(GlobalValues.CrtLnf, PagLin.Length - 2);
                    //See if the current line in the string buffer is greater than zero characters.
                    if (L_X_Print > -1)
                    {
                        StrTmp = PagLin.Substring(L_X_Print + 2);
                        // The last line's first tab field is its row type and the next field is
                        // its row height.
                        RowTyp = POConvert.ToRowType(MBString.Str_Nxt_Str(2, ref StrTmp, "\t"));

                        // Determine the number of line feeds 
                        if (RowTyp > PageObject.eRowType.Footer)
                        {
                            // Number of line feeds 
                            RowHgt = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref StrTmp, "\t"));
                            //If the line height is greater than 2 lines, see if one line will fit on the page.
                            if (WorkArea - TtlHgt < RowHgt * 2)
                                Cde = -1;
                        }
                    }
                }
            }
            return Cde;
        }

        /// <summary>
        /// Evaluates a report line's fields, wraps any field marked with width 32767 to the detail
        /// width, and hands each resulting line to Rpt_Pge_Tst, which may start new pages. For
        /// Excel output LinFmt is reshaped first. An invalid calculation sets Tmp to "ERROR" and
        /// returns before anything is printed.
        /// </summary>
        public static void Rpt_Usg_Str(string FldStr, string LinFmt, string[] LinDta, ref string Tmp, ref int TxtHgt,
            ref string RptHdr, ref Boolean NoPgeFeed, ref ZalriRix.DrillDown.Controller drillDownController,
            string excelFormulaFields, string excelGUIDFormula, PageObject.eRowType newExcelRowType)
        {
            int cdeNum = 0;
            int cdeStx = 0;
            string strTmp = string.Empty;
            int numMrk = 0;
            string fmtFld = string.Empty;
            int insMrk = 0;
            string repDta = string.Empty;
            int stxMrk = 0;
            string fldTyp = string.Empty;
            int eolMrk = 0;
            string seqNum = string.Empty;
            int dtaHgt = 0;
            string prtCde = string.Empty;
            int prtChh = 0;
            string fntNam = string.Empty;
            float fntSze = 0;
            string strOut = string.Empty;
            string tmpFld = string.Empty;
            int wrkWid = 0;
            int numFld = 0;
            int prtDet = 0;
            int txtPxl = 0;
            int tabPos = 0;
            int fldEnd = 0;

            if (GlobalValues.IsExcelOutput)
            {                
                if (FldStr.Length != 0)
                {
                    // SED-1481.  Preserve @@@@@ substitution strings so that DisplayReport.CalcProcessing
                    // can call ProcessCalcForExcel() to handle report's calc fields.
                    RetainReplacementFieldsForExcel(ref LinFmt, FldStr);
                }

                // Format 'LinFmt' to Excel
                if (excelGUIDFormula.Length != 0)
                {
                    // Modified section of RPT file
                    InsertExcelFormulaGUIDs(excelFormulaFields, excelGUIDFormula, ref LinFmt);

                    // Also, Change row type if Heading2
                    if (newExcelRowType != PageObject.eRowType.Content)
                    {
                        ModifyRowTypeForExcel( newExcelRowType, ref LinFmt);
                    }
                }
                else
                {
                    // This is a section of RPT file that does not contain formulas.
                    ModifyLineFormatForExcel(ref LinFmt, newExcelRowType, excelFormulaFields);
                }
            }

            // Process all fields in format line
            if (FldStr.Length != 0)
            {
                // Rpt_Evl_Str fills the field values and can update GlobalValues.RepClc through
                // its ref argument. It returns "***ERROR***" when a calculation field is invalid.
                LinFmt = Rpt_Evl_Str(FldStr, LinFmt, LinDta, ref GlobalValues.RepClc, ref drillDownController);
                if (drillDownController != null)
                {
                    drillDownController.mstrPageFeedPage = "";
                }
                if (LinFmt == "***ERROR***")
                {
                    //Exit if invalid calculation field is detected.
                    Tmp = "ERROR";
                    return;
                }

                // Conditional print done.  Convert <~> text to spaces.
                if (LinFmt.IndexOf("<~>") >= 0)
                    LinFmt = Rpt_No_Pnt(LinFmt);
            }

            // Wrap detail line fields to a size < 32,000 characters.
            string repMrkPrnDat = string.Empty;
            // Only one spelling of the 32767 marker is handled per call, with or without the
            // leading space. Each marker found is rewritten to " 32766" so the loop stops once
            // none remain.
            if (LinFmt.IndexOf("\t 32767,") >= 0)
            {
                repMrkPrnDat = "\t 32767,";

            }
            else
                if (LinFmt.IndexOf("\t32767,") >= 0)
                {
                    repMrkPrnDat = "\t32767,";
                }
            while (repMrkPrnDat.Length > 0 && LinFmt.IndexOf(repMrkPrnDat) >= 0)
            {
                cdeNum = LinFmt.IndexOf(repMrkPrnDat);

                // Change 32,767 to 32,766
                LinFmt = LinFmt.Substring(0, cdeNum) + "\t 32766," + LinFmt.Substring(cdeNum + repMrkPrnDat.Length);

                // Works backwards from the marker. The text to wrap lies between the previous tab
                // and the marker, and before it come the font field (fldTyp) and the print code
                // (prtCde). Line ends in the text become '|' so each original line is wrapped on
                // its own.
                cdeStx = MBString.Str_Ins_TbB(cdeNum - 1, LinFmt, "\t");
                //Get the format line to be wrapped.
                strTmp = LinFmt.Substring(cdeStx + 1, cdeNum - cdeStx - 1);
                //Use newline as delimiter to expand the characters from one to multiple lines. 
                strTmp = strTmp.Replace(GlobalValues.CrtLnf, "|");

                // numMrk stores position of the next tab in 'LinFmt'
                numMrk = MBString.Str_Ins_Tbl(cdeNum + 1, LinFmt, "\t");
                // repDta holds whatever follows the wrapped field. It becomes the rest of LinFmt
                // after two characters are skipped.
                if (numMrk > -1) repDta = LinFmt.Substring(numMrk + 1);
                else 
                { 
                    numMrk = LinFmt.Length; 
                    repDta = ""; 
                }

                fmtFld = LinFmt.Substring(cdeNum + 1, numMrk - cdeNum - 1);
                insMrk = MBString.Str_Ins_TbB(cdeStx - 1, LinFmt, "\t"); //Store position of previous tab.
                //Get the typeface selection.
                fldTyp = LinFmt.Substring(insMrk + 1, cdeStx - insMrk - 1);
                stxMrk = MBString.Str_Ins_TbB(insMrk - 1, LinFmt, "\t"); //Store position of previous tab.
                prtCde = LinFmt.Substring(stxMrk + 1, insMrk - stxMrk - 1);
                prtChh = 0;

                // prtChh is the third comma field of the print code and is subtracted from the
                // detail width. It stays 0 when that field is not an integer.
                int.TryParse(MBString.Str_Mid_Str(3, prtCde, ","), out prtChh);

                eolMrk = MBString.Str_Ins_TbB(stxMrk - 1, LinFmt, GlobalValues.CrtLnf);     // Find the last new line or form feed.
                string seqTmp = string.Empty;
                // The sequence prefix is the first three tab fields of the 20 characters after the
                // last line end. It starts each continuation line.
                if (eolMrk > 0)
                    seqTmp = LinFmt.Substring(eolMrk + 1, 20);
                else
                    seqTmp = LinFmt.Substring(eolMrk, 20);
                seqNum = MBString.Str_Rtn_Str(3, ref seqTmp, "\t") + "\t";

                // With no font field, the code steps back four tab positions per pass into earlier
                // text and borrows the font field found there.
                if (fldTyp.Length == 0)
                {
                    //If the calculation field type is omitted, retrieve it from prior section from 
                    //this report (i.e. OE701.RPF).
                    dtaHgt = insMrk - 1;
                    while (fldTyp == "")
                    {
                        for (int i = 1; i <= 4; i++)
                        {
                            tabPos = MBString.Str_Ins_TbB(dtaHgt, LinFmt, "\t");
                            if (i == 3) fldEnd = tabPos;
                            dtaHgt = tabPos - 1;
                        }
                        fldTyp = LinFmt.Substring(tabPos + 1, fldEnd - tabPos - 1);
                    }
                }
                tmpFld = strTmp.Trim();
                strTmp = "";

                fntNam = MBString.Str_Mid_Str(1, fldTyp, ",");
                fntSze = (float)MBString.Str_Num_Val(MBString.Str_Mid_Str(2, fldTyp, ","));
                // Text is measured in the field's own font, taken from the first two comma parts
                // of fldTyp (name, size).
                Font fnt = new Font(fntNam, fntSze);

                // Create a temporary form for control calculations.
                Panel pnl = new Panel();
                StringFormat SF = new StringFormat(StringFormat.GenericTypographic);
                Form frmPreview;
                while (tmpFld.Length > 0)
                {
                    frmPreview = new Form();
                    //Get the string from the field array with space to wrapped at a time.
                    strOut = MBString.Str_Nxt_Str(1, ref tmpFld, "|");
                    wrkWid = MBString.GetTextWidth(strOut, fnt);
                    numFld = Rpt_Fnd_Det(GlobalValues.DspPgn, GlobalValues.ObjDta);
                    prtDet = GlobalValues.ObjDta[numFld].Width - GlobalValues.ObjDta[numFld].Left - prtChh;
                    // Integer division means a segment is wrapped only when it is at least as wide
                    // as the detail area. Width 900 against 400 gives 3, so it wraps; width 300
                    // gives 1, so it does not.
                    if ((wrkWid / prtDet) + 1 > 1)
                        strOut = MBString.Str_Wrd_Wrp(strOut, prtDet, fnt);

                    //Check for ending Def 13.
                    if (strOut.Substring(strOut.Length - Math.Min(strOut.Length, 2)) == GlobalValues.CrtLnf)
                        strTmp = strTmp + strOut;
                    else
                        strTmp = strTmp + strOut + GlobalValues.CrtLnf;

                    //Releases temporary form not needed.
                    frmPreview.Dispose();
                }
                // The first wrapped line keeps the original line prefix. It is sent to Rpt_Pge_Tst
                // before the continuation lines are built.
                LinFmt = LinFmt.Substring(0, Math.Min(LinFmt.Length, cdeStx + 1)) + 
                    MBString.Str_Nxt_Str(1, ref strTmp, GlobalValues.CrtLnf) + 
                    "\t" + fmtFld + GlobalValues.CrtLnf;

                Rpt_Pge_Tst(LinFmt, ref txtPxl, RptHdr, ref Tmp, 
                    ref TxtHgt, ref NoPgeFeed, ref drillDownController);

                while (strTmp.Length > 0)
                {
                    // Each continuation line repeats the sequence, print code and font so it
                    // prints in the same column and style. txtPxl is reset to 0 for it.
                    LinFmt = seqNum + 
                            prtCde + "\t" + 
                            fldTyp + "\t" + 
                            MBString.Str_Nxt_Str(1, ref strTmp, GlobalValues.CrtLnf) + "\t" + 
                            fmtFld + GlobalValues.CrtLnf;
                    txtPxl = 0;
                    Rpt_Pge_Tst(LinFmt, ref txtPxl, RptHdr, ref Tmp, 
                        ref TxtHgt, ref NoPgeFeed, ref drillDownController);
                }
                LinFmt = repDta.Substring(Math.Min(repDta.Length, 2));
            }

            //Also, print any remaining text at the end of the report line.
            if (LinFmt.Length > 0)
                Rpt_Pge_Tst(LinFmt, ref txtPxl, RptHdr, ref Tmp, ref TxtHgt,
                    ref NoPgeFeed, ref drillDownController);
            // Cleared after the whole line has been handled so the next line starts without a
            // pending feed.
            ReportUtilities.mblnPageFeedFired = false;
            return;
        }
        #region Overloads
        /// <summary>
        /// Runs the main Rpt_Usg_Str with page-feed suppression off. The controller is passed by
        /// value, so the caller's variable is not reassigned.
        /// </summary>
        public static void Rpt_Usg_Str(string FldStr, string LinFmt, string[] LinDta, ref string Tmp, ref int TxtHgt,
            ref string RptHdr, ZalriRix.DrillDown.Controller drillDownController, 
            string excelFormulaFields, string excelGUIDFormula, 
            PageObject.eRowType newExcelRowType)
        {
            bool noPgeFeed = false;
            Rpt_Usg_Str(FldStr, LinFmt, LinDta, ref Tmp, ref TxtHgt, ref RptHdr, 
                ref noPgeFeed, ref drillDownController, excelFormulaFields, excelGUIDFormula, newExcelRowType);
        }
        /// <summary>
        /// Also passes an empty Excel GUID formula, so Excel output goes through
        /// ModifyLineFormatForExcel instead of the formula GUID path.
        /// </summary>
        public static void Rpt_Usg_Str(string FldStr, string LinFmt, string[] LinDta, ref string Tmp, ref int TxtHgt,
            ref string RptHdr, ZalriRix.DrillDown.Controller drillDownController, 
            string excelFormulaFields, PageObject.eRowType newExcelRowType)
        {
            bool noPgeFeed = false;
            string excelGUIDFormula = string.Empty;
            Rpt_Usg_Str(FldStr, LinFmt, LinDta, ref Tmp, ref TxtHgt, ref RptHdr,
                ref noPgeFeed, ref drillDownController, excelFormulaFields, excelGUIDFormula, newExcelRowType);
        }
        #endregion
    }
}
