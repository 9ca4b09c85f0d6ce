/*
 * Resolves bracketed SQL lookups inside report calculation expressions, strips report lines whose
 * flagged value is blank or zero, counts line heights and appends lines to the page text, and
 * replaces company and report tokens with their values. Rpt_Evl_SQL takes each "[...]" query in a
 * calc expression and fills its "{field}" holes from the current record's FldStr/FldDta pair. It
 * then runs the query, either through the drill-down path or as a plain lookup, and puts the
 * returned values back into the select-list arithmetic. The token handlers read the cmpany table
 * through CBFunctions and shared GlobalValues and ReportObjects state, and one of them rewrites
 * GlobalValues.RepSel in place.
 */
using System;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Drawing.Text;
using System.Drawing.Printing;
using Microsoft.Office.Interop.Outlook;
using System.Printing;

using ZalriRix.PrintingUtilities;
using ZalriRix.DrillDown;
using ZalriRix.DB;
using ZalriRix.DateUtilities;
using ZalriRix.StringUtilities;
using ZalriRix.PathUtilities;
using ZalriRix.FileUtilities;
using ReportFontOptions = ZalriRix.DrillDown.ReportFontOptions;
using FieldProperties = ZalriRix.DB.DataFunctions.FldPrp;

namespace ZalriRix.ReportManager
{
    public partial class ReportUtilities
    {
        /// <summary>
        /// Each pass of the outer loop takes the first "[...]" in ClcExp and replaces it with its
        /// select-list expression, with the queried values put in place of the table.field names.
        /// The loop ends when no '[' is left. FldDta is indexed by a field's position in the
        /// comma-separated FldStr and is modified in place, so the caller sees the padded or quoted
        /// values. recnumIndex counts the queries handled so far and picks the drill-down slot for
        /// each one.
        /// </summary>
        private static void Rpt_Evl_SQL(ref string ClcExp, string FldStr, string[] FldDta, string calcName, ref Controller drillDownController)
        {
            FieldProperties FldLst = new FieldProperties();
            int FwdBrk = 0;
            int RevBrk = 0;
            string LftSrt = String.Empty;
            string BelExp = String.Empty;
            int InrSrt = 0;
            int InrEnd = 0;
            string InrFld = String.Empty;
            int InrNum = 0;
            string InrDat = string.Empty;
            string RgtExp = string.Empty;
            int RgtNum = 0;
            int RgtStr = 0;
            string RgtQot = String.Empty;
            int RgtIns = 0;
            string SqlExp = String.Empty;
            string SqlFld = String.Empty;
            string SqlTyp = String.Empty;
            string SqlDta = String.Empty;
            string Typ1 = String.Empty;
            int FldLoc = 0;
            int recnumIndex = 0;
            // Stays null unless the drill-down setup block below runs, which needs a controller
            // and an expression free of IF( and CASE(.
            CalcFieldData thisCalcFieldData = null;

            // IndexOf(...) + 1 == 0 is true only when the text is absent, so conditional
            // expressions never get drill-down formatting.
            if (drillDownController != null && ClcExp.IndexOf('[') >= 0 &&
                ClcExp.ToUpper().IndexOf("IF(") + 1 == 0 &&
                ClcExp.ToUpper().IndexOf("CASE(") + 1 == 0)
            {
                thisCalcFieldData = drillDownController.FindCalcFieldData(calcName);
                if (thisCalcFieldData == null)
                {
                    // On first sight of this calc name the formatting data is built from the
                    // expression and then looked up again, so the next line expects the rebuild to
                    // have registered it.
                    CalcProcessing.BuildGridFormattingForSQL(ClcExp, calcName, drillDownController, FldStr);
                    thisCalcFieldData = drillDownController.FindCalcFieldData(calcName);
                }

                // A non-empty temporary format string makes the calc drillable and promotes it to
                // the grid format, and an empty one turns drilling off.
                if (thisCalcFieldData.cfTempFormatString.Length > 0)
                {
                    thisCalcFieldData.cfGridFormat = thisCalcFieldData.cfTempFormatString;
                    thisCalcFieldData.cfFieldType = CalcFieldType.up;
                    thisCalcFieldData.cfCanDrill = true;
                }
                else
                    thisCalcFieldData.cfCanDrill = false;
            }

            while (ClcExp.IndexOf('[') >= 0)
            {
                FwdBrk = ClcExp.IndexOf('[');
                // A bracket that encloses exactly one character, as in "[x]", ends evaluation at
                // once and leaves the rest of ClcExp untouched.
                if (ClcExp.Length >= FwdBrk + 2)
                {
                    if (ClcExp[FwdBrk + 2].ToString() == "]")
                        return;
                }
                ClcExp = Rpt_Fix_Dte(ClcExp);
                // Date values put in by an earlier pass are marked with CHR163. Turning those
                // marks into '#' gives the next query the date delimiters it expects.
                ClcExp = ClcExp.Replace(GlobalValues.CHR163, "#");
                FwdBrk = ClcExp.IndexOf('[');
                // Brackets are looked up again because Rpt_Fix_Dte and the Replace can shift
                // positions. The ']' search starts at the '[' so it pairs with that bracket.
                RevBrk = ClcExp.IndexOf("]", FwdBrk);
                if (FwdBrk > 0)
                    LftSrt = ClcExp.Substring(0, Math.Min(ClcExp.Length, FwdBrk));
                // RgtExp keeps any text after the closing bracket so it can be joined back on
                // after the query is swapped out.
                if (RevBrk + 1 < ClcExp.Length)
                    RgtExp = ClcExp.Substring(RevBrk + 1);
                if (RevBrk > 0)
                {
                    BelExp = ClcExp.Substring(FwdBrk + 1, RevBrk - FwdBrk - 1).Trim();
                    // The hole search starts after "WHERE " (five letters plus one character).
                    // With no WHERE, IndexOf gives -1 and the search starts at index 5.
                    InrSrt = BelExp.ToUpper().IndexOf("WHERE") + 6;
                    // Runs only while a '{' exists and a '}' follows it, so an unmatched '{' stops
                    // substitution.
                    while (BelExp.IndexOf("{", InrSrt) > -1 && BelExp.IndexOf("}", InrSrt) > BelExp.IndexOf("{", InrSrt))
                    {
                        InrSrt = BelExp.IndexOf("{", InrSrt) + 1;
                        InrEnd = BelExp.IndexOf("}", InrSrt) - 1;
                        // InrSrt points just past '{' and InrEnd just before '}', so InrFld is the
                        // bare field name.
                        InrFld = BelExp.Substring(InrSrt, InrEnd - InrSrt + 1);
                        // Holes whose name is not in FldStr stay as they are, braces included.
                        if (FldStr.IndexOf(InrFld.ToLower()) >= 0)
                        {
                            // InrNum is one more than what Str_Ins_Cnt returns for the part of
                            // FldStr before the field's first match, using ",". That number is the
                            // FldDta slot that holds this field's value.
                            InrNum = StringUtilities.MBString.Str_Ins_Cnt(FldStr.Substring(0, Math.Min(FldStr.Length, FldStr.IndexOf(InrFld.ToLower()))), ",") + 1;
                            ZalriRix.DB.DataFunctions.Dbs_Get_Prp(ref InrFld, ref FldLst);
                            // Formatting follows the type filled in by Dbs_Get_Prp. M and F pass
                            // through unchanged.
                            switch (FldLst.FldTyp)
                            {
                                case "M":
                                case "F":
                                    break;
                                // A date is wrapped in '#' only once. A value that already holds
                                // '#' from an earlier use is left as it is.
                                case "D":
                                    if (FldDta[InrNum].IndexOf("#") != -1)
                                        break;
                                    FldDta[InrNum] = "#" + FldDta[InrNum] + "#";
                                    break;
                                // An empty numeric value becomes "0" so the WHERE clause never
                                // gets a bare operator.
                                case "N":
                                    if (FldDta[InrNum].Length == 0)
                                        FldDta[InrNum] = "0";
                                    break;
                                // Any other type is padded with Str_Pad_Wrd to the field length
                                // from Dbs_Get_Prp.
                                default:
                                    FldDta[InrNum] = StringUtilities.MBString.Str_Pad_Wrd(FldDta[InrNum], FldLst.FldLen);
                                    break;
                            }
                            InrDat = FldDta[InrNum];
                            // The marker characters and commas are removed. Single quotes are
                            // doubled so the value stays inside an SQL string literal.
                            InrDat = InrDat.Replace(GlobalValues.CHR163.ToString(), "");
                            InrDat = InrDat.Replace(GlobalValues.CHR164.ToString(), "");
                            InrDat = InrDat.Replace(",", "");
                            InrDat = InrDat.Replace("'", "''");
                            // Replaces the whole hole, braces included. For "{abc}" with '{' at
                            // 10: InrSrt is 11 and InrEnd is 13, so the text keeps characters 0–9,
                            // then InrDat, then everything from 15 onward.
                            BelExp = BelExp.Substring(0, Math.Min(BelExp.Length, InrSrt - 1)) + InrDat + BelExp.Substring(InrEnd + 2);
                        }
                        // The next search starts at the old InrSrt, which is past the hole just
                        // handled, so a name left unreplaced is skipped and not retried.
                        InrSrt = BelExp.IndexOf("{", InrSrt);
                        if (InrSrt == -1)
                            break;
                    }

                    // Second pass over "{#...}" holes after WHERE. Each one goes through
                    // Rpt_Exp_Str, is read as an integer, and is written by Num2Date as a date
                    // between '#' signs.
                    RgtStr = BelExp.ToUpper().IndexOf("WHERE") + 6;
                    while (BelExp.IndexOf("{#", RgtStr) > 0 && BelExp.IndexOf("}", RgtStr) > BelExp.IndexOf("{#", RgtStr))
                    {
                        RgtStr = BelExp.IndexOf("{#", RgtStr);
                        InrEnd = BelExp.IndexOf("}", RgtStr);
                        InrDat = BelExp.Substring(RgtStr, InrEnd - RgtStr + 1);
                        Rpt_Exp_Str(ref InrDat);
                        RgtNum = (int)StringUtilities.MBString.Str_Num_Val(InrDat);
                        BelExp = BelExp.Substring(0, Math.Min(BelExp.Length, RgtStr)) + "#" + DateUtilities.MBDate.Num2Date(RgtNum) + "#" + BelExp.Substring(InrEnd + 1);
                    }
                    // The select list starts 7 characters after SELECT, past "SELECT ". Its length
                    // is FROM's index minus one, which drops the space before FROM.
                    SqlExp = BelExp.Substring(BelExp.ToUpper().IndexOf("SELECT") + 7);
                    SqlExp = SqlExp.Substring(0, Math.Min(SqlExp.Length, SqlExp.ToUpper().IndexOf("FROM") + 1 - 2));
                    SqlExp = SqlExp.Trim();
                    // A leading SUM is dropped so only the bracketed column arithmetic stays for
                    // substitution.
                    if (SqlExp.ToUpper().StartsWith("SUM"))
                        SqlExp = SqlExp.Substring(3);
                    // Every '.' marks a table.field name of exactly 6+1+6 characters. The search
                    // starts at 6 so the 6-character prefix before the dot always exists.
                    RgtIns = SqlExp.IndexOf(".", 6);
                    RgtQot = "";
                    while (RgtIns > -1)
                    {
                        // Example: in "(aaaaaa.bbbbbb)" the dot is at 7, so Substring(1, 13) gives
                        // "aaaaaa.bbbbbb".
                        InrFld = SqlExp.Substring(RgtIns - 6, 13).ToLower();
                        ZalriRix.DB.DataFunctions.Dbs_Get_Prp(ref InrFld, ref FldLst);
                        // Only names that Dbs_Get_Prp gives a type for are added. SqlFld and
                        // SqlTyp are built in step, comma-separated, so the same position refers
                        // to the same field in both.
                        if (FldLst.FldTyp != " ")
                        {
                            SqlFld = SqlFld + RgtQot + InrFld;
                            SqlTyp = SqlTyp + RgtQot + FldLst.FldTyp;
                            RgtQot = ",";
                        }
                        RgtIns = SqlExp.IndexOf(".", RgtIns + 1);
                    }
                    // In the drill-down branch the select list is swapped for the drill field
                    // list, and the grid format gets this query's WHERE clause stored under
                    // recnumIndex.
                    if (ZalriRix.DrillDown.CalcProcessing.OkToRunDrillDownQuery(drillDownController, thisCalcFieldData))
                    {
                        thisCalcFieldData.SetGridContainsRecnum(BelExp);
                        BelExp = "Select " + thisCalcFieldData.GetDrillFieldsList(recnumIndex) + " " + BelExp.Substring(BelExp.ToUpper().IndexOf("FROM"));
                        thisCalcFieldData.cfGridFormat = CalcProcessing.SetWhereClauseInFormat(CalcProcessing.GetDrillDownWhereClause(BelExp), recnumIndex, thisCalcFieldData.cfGridFormat);
                        SqlFld = thisCalcFieldData.GetDrillFieldsList(recnumIndex);
                        SqlDta = ZalriRix.DrillDown.CalcProcessing.Dbs_Qry_Val_Drill(ZalriRix.DB.DataFunctions.GetDataPath(), ref SqlFld, ref BelExp, drillDownController, ref calcName, ref recnumIndex, thisCalcFieldData.GetIgnoreFieldsList(recnumIndex));
                    }
                    else
                    {
                        // Without drill-down the query selects only the recognised fields. The
                        // result comes back tab-separated, in the same order as SqlFld.
                        BelExp = "Select " + SqlFld + " " + BelExp.Substring(BelExp.ToUpper().IndexOf("FROM"));
                        SqlDta = ZalriRix.DB.DataFunctions.Dbs_Qry_Val(ZalriRix.DB.DataFunctions.GetDataPath(), ref SqlFld, ref BelExp);
                    }
                    // Field names, values and types are taken one at a time from their separated
                    // lists. Str_Nxt_Stx shortens SqlFld each time, which ends the loop.
                    while (SqlFld.Length > 0)
                    {
                        InrFld = StringUtilities.MBString.Str_Nxt_Stx(ref SqlFld, ",");
                        InrDat = StringUtilities.MBString.Str_Nxt_Stx(ref SqlDta, "\t").Trim();
                        Typ1 = StringUtilities.MBString.Str_Nxt_Stx(ref SqlTyp, ",").Trim();
                        // FldLoc is 1-based, so 0 means the field no longer appears in the
                        // expression.
                        FldLoc = SqlExp.ToLower().IndexOf(InrFld.ToLower()) + 1;
                        // Numbers go in bare. Dates are wrapped in CHR163, which a later pass
                        // turns into '#'. All other values are wrapped in CHR164.
                        switch (Typ1)
                        {
                            case "N":
                                break;
                            case "D":
                                InrDat = GlobalValues.CHR163 + InrDat + GlobalValues.CHR163;
                                break;
                            default:
                                InrDat = GlobalValues.CHR164 + InrDat + GlobalValues.CHR164;
                                break;
                        }
                        while (FldLoc > 0)
                        {
                            // Replaces the 13-character name that starts at FldLoc-1 (text resumes
                            // at FldLoc+12), and repeats until every copy of the name is gone.
                            SqlExp = SqlExp.Substring(0, Math.Min(SqlExp.Length, FldLoc - 1)) + InrDat + SqlExp.Substring(FldLoc + 12);
                            FldLoc = SqlExp.ToLower().IndexOf(InrFld.ToLower()) + 1;
                        }
                    }
                }
                else
                    throw new CustomErrorException("The following invalid SQL statement has been found in this report: " + BelExp);
                // One pair of outer parentheses is removed, which undoes the "(...)" left behind
                // when SUM was stripped.
                SqlExp = SqlExp.Trim();
                if (SqlExp.StartsWith("("))
                {
                    SqlExp = SqlExp.Substring(1);
                    if (SqlExp.EndsWith(")"))
                        SqlExp = SqlExp.Substring(0, SqlExp.Length - 1);
                }
                // The resolved expression takes the place of the bracketed query, so the while
                // condition sees the next '[' if any is left.
                ClcExp = LftSrt + SqlExp + RgtExp;
                // Cleared so a later bracket that ends the expression does not reuse the tail from
                // this pass.
                RgtExp = "";
                // The next query in the same expression gets its own drill-down slot.
                recnumIndex++;
            }
        }

        /// <summary>
        /// Passes a null controller, so the drill-down setup and query path are skipped.
        /// </summary>
        private static void Rpt_Evl_SQL(ref string ClcExp, string FldStr, string[] FldDta, string calcName)
        {
            Controller drillDownController = null;
            Rpt_Evl_SQL(ref ClcExp, FldStr, FldDta, calcName, ref drillDownController);
        }


        /// <summary>
        /// Same as above, with an empty calc name as well.
        /// </summary>
        private static void Rpt_Evl_SQL(ref string ClcExp, string FldStr, string[] FldDta)
        {
            Controller drillDownController = null;
            Rpt_Evl_SQL(ref ClcExp, FldStr, FldDta, "", ref drillDownController);
        }

        /// <summary>
        /// Rebuilds LinFmt line by line and drops every line whose "&lt;~&gt;"-flagged cell is
        /// blank or numerically zero. Each kept line ends with CrtLnf, and empty input returns an
        /// empty string.
        /// </summary>
        private static string Rpt_No_Pnt(string LinFmt)
        {
            string LinPnt = String.Empty;
            string LinOut = String.Empty;
            int TxtSrt = 0;
            int FwdBrk = 0;
            int TabFwd = 0;
            int TabBel = 0;
            string TstVal = String.Empty;

            LinPnt = LinFmt;
            LinFmt = "";
            while (LinPnt.Length > 0)
            {
                // Str_Nxt_Str takes the first CrtLnf-separated line and shortens LinPnt, which
                // ends the outer loop.
                LinOut = StringUtilities.MBString.Str_Nxt_Str(1, ref LinPnt, GlobalValues.CrtLnf);
                TxtSrt = 0;
                while (LinOut.IndexOf("<~>", TxtSrt) >= 0)
                {
                    FwdBrk = LinOut.IndexOf("<~>", TxtSrt);
                    TxtSrt = FwdBrk + 1;
                    // TstVal is the text strictly between the positions TabBel and TabFwd that
                    // Str_Ins_TbB gives around the marker.
                    TabFwd = StringUtilities.MBString.Str_Ins_TbB(FwdBrk, LinOut, "\t");
                    TabBel = StringUtilities.MBString.Str_Ins_TbB(TabFwd - 1, LinOut, "\t");
                    TstVal = LinOut.Substring(TabBel + 1, TabFwd - TabBel - 1).Trim();
                    // One blank or zero flagged value is enough to drop the line. The break stops
                    // checking any further markers on it.
                    if (TstVal.Length == 0)
                    {
                        LinOut = "";
                        break;
                    }
                    else if (StringUtilities.MBString.IsNumeric(TstVal) && StringUtilities.MBString.Str_Num_Val(TstVal) == 0)
                    {
                        LinOut = "";
                        break;
                    }
                }
                if (LinOut.Length > 0)
                    LinFmt = LinFmt + LinOut + GlobalValues.CrtLnf;
            }
            return LinFmt;
        }

        /// <summary>
        /// Adds the heights of the lines in LinFmt to the caller's LinHgt, which is not reset, and
        /// lets Rpt_Pge_Fed insert a page feed. It then appends LinFmt to Tmp. An empty LinFmt
        /// changes nothing.
        /// </summary>
        public static void Rpt_Pge_Tst(string LinFmt, ref int LinHgt, string RptHdr, ref string Tmp, ref int TxtHgt, ref Boolean NoPgeFeed, ref Controller drillDownController)
        {
            string LinPnt = String.Empty;

            if (LinFmt.Length > 0)
            {
                LinPnt = LinFmt;
                while (LinPnt.Length > 0)
                {
                    // The third tab-separated field of each line is read as that line's height.
                    // The following call moves LinPnt past the rest of the line.
                    LinHgt = (int)(LinHgt + StringUtilities.MBString.Str_Num_Val(StringUtilities.MBString.Str_Nxt_Str(3, ref LinPnt, "\t")));
                    StringUtilities.MBString.Str_Nxt_Str(1, ref LinPnt, GlobalValues.CrtLnf);
                }
                // Both snapshots are taken before this block is appended. mstrPageFeedPage keeps
                // the longest Tmp seen so far.
                if (drillDownController != null)
                {
                    if (mblnPageFeedFired == false)
                        drillDownController.mstrPageFeedDetail = Tmp;
                    if (Tmp.Length > drillDownController.mstrPageFeedPage.Length)
                        drillDownController.mstrPageFeedPage = Tmp;
                }

                Rpt_Pge_Fed(LinHgt, RptHdr, ref Tmp, ref TxtHgt, ref NoPgeFeed);
                // The one extra unit is added for each block, on top of its summed line heights.
                TxtHgt = TxtHgt + LinHgt + 1;
                // A CrtLnf is added only when LinFmt does not already end with one, so blocks are
                // never run together or double-spaced.
                if (LinFmt.Substring(LinFmt.Length - Math.Min(LinFmt.Length, 2)) != GlobalValues.CrtLnf)
                {
                    Tmp = Tmp + LinFmt + GlobalValues.CrtLnf;
                }
                else
                {
                    Tmp = Tmp + LinFmt;
                }
            }
        }

        /// <summary>
        /// Replaces a company or report token with its value. The match is made after trimming and
        /// lower-casing, and "cp^" is a synonym for "cmpany^". Text that matches no case is
        /// returned unchanged.
        /// </summary>
        private static void Rpt_Sub_Cmp(ref string LinFmt)
        {
            string CmpStr = String.Empty;
            string Address1 = String.Empty;
            string Address2 = String.Empty;
            string CityName = String.Empty;
            string StatelName = String.Empty;
            string TmpStr = String.Empty;
            int FldNum;

            string strtest;
            strtest = LinFmt.Trim().ToLower();
            switch (strtest)
            {
                case "cmpany^dtefmt":
                case "cp^dtefmt":
                    LinFmt = "(" + DateUtilities.MBDate.OutputFormat.ToLower() + ")";
                    break;
                case "cmpany^curdte":
                case "cmpany^curdat":
                case "cp^curdte":
                    LinFmt = DateUtilities.MBDate.CurDte();
                    break;
                case "cmpany^curtme":
                case "cp^curtme":
                    // The current time is reformatted as a 12-hour clock with an AM/PM marker.
                    LinFmt = System.DateTime.Parse(System.DateTime.Now.ToShortTimeString()).ToString("hh:mm tt");
                    break;
                case "cmpany^curusr":
                case "cp^curusr":
                    LinFmt = GlobalValues.strUserID;
                    break;
                case "cmpany^licnum":
                case "cp^licnum":
                    // The cmpany lookups each pass field names to Dbs_Get_Fld. A multi-field
                    // request comes back tab-separated in the order requested.
                    LinFmt = CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "cmpany", "licnum", CmpStr, "");
                    break;
                case "cmpany.cmpnme":
                case "cp^cmpnme":
                case "cmpany^cmpnme":
                    LinFmt = CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "cmpany", "cmpnme", CmpStr, "");
                    break;
                case "cmpany^cmplbl":
                case "cp^cmplbl":
                    // Builds: cmpad1, then cmpad2 if not blank, then city, state and zip on one
                    // line, and finally phnnum on its own line if not blank.
                    CmpStr = CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "cmpany", "cmpad1,cmpad2,phnnum,ctynme,state_,zipcde", CmpStr, "");
                    LinFmt = StringUtilities.MBString.Str_Nxt_Stx(ref CmpStr, "\t") + GlobalValues.CrtLnf;
                    Address1 = StringUtilities.MBString.Str_Nxt_Stx(ref CmpStr, "\t");
                    if (Address1.Trim().Length > 0)
                        LinFmt = LinFmt + Address1 + GlobalValues.CrtLnf;
                    // Address2 here receives the third field, phnnum, and TmpStr puts it after the
                    // city line.
                    Address2 = StringUtilities.MBString.Str_Nxt_Stx(ref CmpStr, "\t");
                    if (Address2.Trim().Length > 0)
                        TmpStr = GlobalValues.CrtLnf + Address2;
                    LinFmt = LinFmt + StringUtilities.MBString.Str_Nxt_Stx(ref CmpStr, "\t") + " " + StringUtilities.MBString.Str_Nxt_Stx(ref CmpStr, "\t") + " " + StringUtilities.MBString.Str_Nxt_Stx(ref CmpStr, "\t") + TmpStr;
                    break;
                case "cmpany^mallbl":
                case "cp^mallbl":
                    // Mailing label: company name, cmpad1, cmpad2 only when non-empty, then city,
                    // state and zip separated by spaces.
                    CmpStr = CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "cmpany", "cmpnme,cmpad1,cmpad2,ctynme,state_,zipcde", CmpStr, "");
                    LinFmt = StringUtilities.MBString.Str_Nxt_Stx(ref CmpStr, "\t") + GlobalValues.CrtLnf;
                    LinFmt = LinFmt + StringUtilities.MBString.Str_Nxt_Stx(ref CmpStr, "\t") + GlobalValues.CrtLnf;
                    Address1 = StringUtilities.MBString.Str_Nxt_Stx(ref CmpStr, "\t");
                    if (Address1.Length > 0)
                        LinFmt = LinFmt + Address1 + GlobalValues.CrtLnf;
                    LinFmt = LinFmt + StringUtilities.MBString.Str_Nxt_Stx(ref CmpStr, "\t") + " " + StringUtilities.MBString.Str_Nxt_Stx(ref CmpStr, "\t") + " " + StringUtilities.MBString.Str_Nxt_Stx(ref CmpStr, "\t");
                    break;
                case "cmpany^ctyste":
                case "cp^ctyste":
                    CmpStr = CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "cmpany", "ctynme,state_", CmpStr, "");
                    CityName = StringUtilities.MBString.Str_Nxt_Stx(ref CmpStr, "\t");
                    StatelName = StringUtilities.MBString.Str_Nxt_Stx(ref CmpStr, "\t");
                    LinFmt = CityName + ", " + StatelName;
                    break;
                case "cmpany^ctynme":
                case "cp^ctynme":
                    LinFmt = CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "cmpany", "ctynme", CmpStr, "");
                    break;
                case "cmpany^state_":
                case "cp^state_":
                    LinFmt = CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "cmpany", "state_", CmpStr, "");
                    break;
                case "cmpany^cmpad1":
                case "cp^cmpad1":
                case "cp^cmad1":
                    LinFmt = CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "cmpany", "cmpad1", CmpStr, "");
                    break;
                case "cmpany^cmpad2":
                case "cp^cmpad2":
                case "cp^cmad2":
                    LinFmt = CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "cmpany", "cmpad2", CmpStr, "");
                    break;
                case "cmpany^zipcde":
                case "cp^zipcde":
                    LinFmt = CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "cmpany", "zipcde", CmpStr, "");
                    break;
                case "cmpany^stetax":
                case "cp^stetax":
                    LinFmt = CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "cmpany", "stetax", CmpStr, "");
                    break;
                case "cmpany^fedtax":
                case "cp^fedtax":
                    LinFmt = CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "cmpany", "fedtax", CmpStr, "");
                    break;
                case "cmpany^phnnum":
                case "cp^phnnum":
                    LinFmt = CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "cmpany", "phnnum", CmpStr, "");
                    break;
                case "cmpany^faxnum":
                case "cp^faxnum":
                    LinFmt = CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "cmpany", "faxnum", CmpStr, "");
                    break;
                case "cmpany^rslnum":
                case "cp^rslnum":
                    LinFmt = CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "cmpany", "rslnum", CmpStr, "");
                    break;
                case "cmpany^usrdf1":
                case "cp^usrdf1":
                    LinFmt = CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "cmpany", "usrdf1", CmpStr, "");
                    break;
                case "cmpany^usrdf2":
                case "cp^usrdf2":
                    LinFmt = CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "cmpany", "usrdf2", CmpStr, "");
                    break;
                case "cmpany^e_mail":
                case "cp^e_mail":
                    LinFmt = CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "cmpany", "e_mail", CmpStr, "");
                    break;
                case "cmpany^bnkact":
                case "cp^bnkact":
                    LinFmt = CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "cmpany", "bnkact", CmpStr, "");
                    break;
                case "cmpany^rtnmbr":
                case "cp^rtnmbr":
                    LinFmt = CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "cmpany", "rtnmbr", CmpStr, "");
                    break;
                case "cmpany^ntetxt":
                case "cp^ntetxt":
                    LinFmt = CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "cmpany", "ntetxt", CmpStr, "");
                    break;
                case "cmpany^rptttl":
                case "cp^rptttl":
                    TmpStr = GlobalValues.RepTtl;
                    // A '-' in the fourth character changes the parsing: the part before '~' is
                    // taken, then the second piece after "- " if there is one. Otherwise the whole
                    // text before '~' is the title.
                    if (TmpStr.Length > 3 && TmpStr[3].ToString() == "-")
                    {
                        CmpStr = StringUtilities.MBString.Str_Nxt_Stx(ref TmpStr, "~");
                        if (CmpStr.IndexOf("- ") > -1)
                            LinFmt = StringUtilities.MBString.Str_Nxt_Str(2, ref CmpStr, "- ");
                        else
                            LinFmt = CmpStr;
                    }
                    else
                        LinFmt = StringUtilities.MBString.Str_Nxt_Stx(ref TmpStr, "~");
                    break;
                case "cmpany^subttl":
                case "cp^subttl":
                    TmpStr = GlobalValues.RepTtl;
                    // The subtitle is the second '~'-separated piece of RepTtl, trimmed. With no
                    // '~' it is empty.
                    if (TmpStr.IndexOf('~') >= 0)
                        LinFmt = StringUtilities.MBString.Str_Nxt_Str(2, ref TmpStr, "~").Trim();
                    else
                        LinFmt = "";
                    break;
                case "cmpany^select":
                case "cp^select":
                    // This rewrites the shared GlobalValues.RepSel itself: a trailing CrtLnf, a
                    // trailing comma and a leading comma are removed before " and " is shown as ",
                    // ".
                    if (GlobalValues.RepSel.Substring(GlobalValues.RepSel.Length - Math.Min(GlobalValues.RepSel.Length, 2)) == GlobalValues.CrtLnf)
                        GlobalValues.RepSel = GlobalValues.RepSel.Substring(0, GlobalValues.RepSel.Length - 2);
                    if (GlobalValues.RepSel.EndsWith(","))
                        GlobalValues.RepSel = GlobalValues.RepSel.Substring(0, GlobalValues.RepSel.Length - 1);
                    if (GlobalValues.RepSel.Trim().StartsWith(","))
                        GlobalValues.RepSel = GlobalValues.RepSel.Substring(1);
                    LinFmt = GlobalValues.RepSel.Replace(" and ", ", ");
                    break;
                case "cmpany^pagnum":
                case "cp^pagnum":
                    LinFmt = GlobalValues.RepPag;
                    break;
                case "cmpany^pagnxt":
                case "cp^pagnxt":
                    LinFmt = GlobalValues.PgeNxt.ToString();
                    break;
                case "cmpany^memnte":
                case "cp^memnte":
                    LinFmt = GlobalValues.RepNte;
                    break;
                case "cmpany^rptopt":
                case "cp^rptopt":
                    string reportfile = "";
                    // A drill-down in effect takes priority. Report files starting "700001" show
                    // as Dashboard.
                    if (DDManager.IsDrillDownInEffect())
                    {
                        reportfile = DDManager.GetDrillReportFileName();
                        if (reportfile.StartsWith("700001"))
                            LinFmt = "Dashboard";
                        else
                            LinFmt = DDManager.GetDrillDownReportOption(reportfile);
                        break;
                    }

                    // "7-0-1" shows as Dashboard, "13-4-0" is shown as it is, and any other option
                    // gets the two characters of RptFnm at index 6 added. That case requires
                    // RptFnm to have at least 8 characters.
                    if (GlobalValues.RepOpt.Length > 0)
                    {
                        if (GlobalValues.RepOpt == "7-0-1")
                        {
                            LinFmt = "Dashboard";
                            break;
                        }
                        else if (GlobalValues.RepOpt != "13-4-0")
                        {
                            LinFmt = GlobalValues.RepOpt + "-" + GlobalValues.RptFnm.Substring(6, 2);
                        }
                        else
                            LinFmt = GlobalValues.RepOpt;
                    }
                    else
                        LinFmt = "";
                    break;
                case "cp^stmdte":
                    LinFmt = DateUtilities.MBDate.CurDte();
                    // Defaults to today, then uses the selection text of the first of report
                    // fields 1–15 that ends with "duedte", is visible and has a selection.
                    for (FldNum = 1; FldNum <= 15; FldNum++)
                    {
                        if (ReportObjects.DataField1[FldNum].EndsWith("duedte") && ReportObjects.IsVisible1[FldNum] == true && ReportObjects.Selection1[FldNum].Length > 0)
                        {
                            LinFmt = ReportObjects.Selection1[FldNum];
                            break;
                        }
                    }
                    break;
                // This alias reads the same rslnum column as the rslnum case.
                case "cmpany^rlsnum":
                    LinFmt = CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "cmpany", "rslnum", CmpStr, "");
                    break;

            }
        }

        /// <summary>
        /// Returns -1 for "void" or "paid" in any letter case and 0 for any other word.
        /// </summary>
        private static int Rpt_Ttl_Wrd(string RpcStr)
        {
            switch (RpcStr.ToLower())
            {
                case "void":
                case "paid":
                    return -1;
                default:
                    return 0;
            }
        }

        /// <summary>
        /// Passes a local null controller by reference to the overload that accepts one.
        /// </summary>
        public static string Rpt_Evl_Str(string FldStr, string LinFmt, string[] FldDta, ref string ClcStr)
        {
            Controller drillDownController = null;
            return Rpt_Evl_Str(FldStr, LinFmt, FldDta, ref ClcStr, ref drillDownController);
        }

    }

}
