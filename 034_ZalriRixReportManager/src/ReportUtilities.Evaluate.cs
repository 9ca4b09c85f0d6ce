/*
 * Turns report line templates into printable text. Rpt_Evl_Str finds each 13-character token (six
 * characters, a '^' or '`' mark, six more) and looks up that token's calculation in the
 * tab-delimited ClcStr. It evaluates the calculation through the drill-down, SQL,
 * field-substitution and formula helpers, writes the result into the line, and adds it to the
 * shared GlobalValues.ClcLst, ClcTtl and NonTtl totals. Lines naming a company or report-header
 * value are answered instead by Rpt_Sub_Cmp, from the cmpany table or from GlobalValues. Quote
 * handling, date substitution and token location are done by small helpers called from the
 * evaluation loop.
 */
using System;
using System.Collections.Generic;
using ZalriRix.StringUtilities;
using ZalriRix.DateUtilities;
using ZalriRix.DataAccess;
using NorveTor.SQL;
using ZalriRix.Messaging;
using ZalriRix.DrillDown;
using ZalriRix.FileUtilities;

namespace ZalriRix.ReportManager
{
    public partial class ReportUtilities
    {
        //--------------------------------
        // Rpt_Sub_Cmp
        //--------------------------------------------------------

        private static void Rpt_Sub_Cmp(Connection connection, ref string LinFmt)
        {
            string w;
            string s = string.Empty;
            string str;
            string text2;
            string text3;
            string text4;
            string str12;
            string str13;

            // The whole trimmed, lower-cased line is matched against the known keys, so a key with
            // any other text around it matches nothing. With no match, LinFmt is left exactly as
            // passed in, untrimmed. Most keys accept both a cmpany^ and a cp^ spelling and read
            // one column of the cmpany table through MiddleMan.GetField.
            switch (LinFmt.Trim().ToLower())
            {
                case "cmpany^dtefmt":
                case "cp^dtefmt":
                    // The output date format is given in lower case inside parentheses, e.g.
                    // MM/DD/YYYY prints as (mm/dd/yyyy).
                    LinFmt = "(" + MBDate.OutputFormat.ToLower() + ")";
                    break;

                case "cmpany^curdat":
                case "cmpany^curdte":
                case "cp^curdte":
                    LinFmt = MBDate.CurDte();
                    break;

                case "cmpany^curtme":
                case "cp^curtme":
                    // Parsing the short time string back and formatting with hh:mm tt drops
                    // seconds and forces the 12-hour pattern, e.g. 2:05 PM prints as 02:05 PM.
                    LinFmt = DateTime.Parse(DateTime.Now.ToShortTimeString()).ToString("hh:mm tt");
                    break;

                case "cmpany^curusr":
                case "cp^curusr":
                    LinFmt = GlobalValues.strUserID;
                    break;

                case "cmpany^licnum":
                case "cp^licnum":
                    LinFmt = MiddleMan.GetField(connection, "cmpany", "licnum", "", "");
                    break;

                case "cmpany.cmpnme":
                case "cp^cmpnme":
                case "cmpany^cmpnme":
                    LinFmt = MiddleMan.GetField(connection, "cmpany", "cmpnme", "", "");
                    break;

                case "cmpany^cmplbl":
                case "cp^cmplbl":
                    // Six columns are requested in one call and the result is consumed one
                    // tab-delimited piece at a time by Str_Nxt_Stx, so the reads below must stay
                    // in the same order as this column list.
                    w = MiddleMan.GetField(connection, "cmpany", "cmpad1,cmpad2,phnnum,ctynme,state_,zipcde", "", "");
                    LinFmt = MBString.Str_Nxt_Stx(ref w, "\x0009") + GlobalValues.CrtLnf;
                    text2 = MBString.Str_Nxt_Stx(ref w, "\x0009");
                    // A blank second address line is skipped, so the label has no empty line in
                    // its place.
                    if (text2.Trim().Length > 0)
                    {
                        LinFmt = LinFmt + text2 + GlobalValues.CrtLnf;
                    }
                    // The phone number is held back in s with a leading line break so it lands
                    // after the city, state and zip line; an empty phone adds nothing.
                    text4 = MBString.Str_Nxt_Stx(ref w, "\x0009");
                    if (text4.Trim().Length > 0)
                    {
                        s = GlobalValues.CrtLnf + text4;
                    }
                    // Resulting shape: address 1, optional address 2, then city, state and zip
                    // separated by single spaces, then the optional phone line.
                    LinFmt = LinFmt + MBString.Str_Nxt_Stx(ref w, "\x0009") + " " + MBString.Str_Nxt_Stx(ref w, "\x0009") + " " + MBString.Str_Nxt_Stx(ref w, "\x0009") + s;
                    break;

                case "cmpany^mallbl":
                case "cp^mallbl":
                    // Same piece-by-piece reading as the cmplbl case, but starting with the
                    // company name and with no phone.
                    w = MiddleMan.GetField(connection, "cmpany", "cmpnme,cmpad1,cmpad2,ctynme,state_,zipcde", "", "");
                    LinFmt = MBString.Str_Nxt_Stx(ref w, "\x0009") + GlobalValues.CrtLnf;
                    LinFmt = LinFmt + MBString.Str_Nxt_Stx(ref w, "\x0009") + GlobalValues.CrtLnf;
                    text2 = MBString.Str_Nxt_Stx(ref w, "\x0009");
                    // Unlike the cmplbl case, only an empty second address line is skipped; one
                    // holding just spaces still produces a line.
                    if (text2.Length > 0)
                    {
                        LinFmt = LinFmt + text2 + GlobalValues.CrtLnf;
                    }
                    LinFmt = LinFmt + MBString.Str_Nxt_Stx(ref w, "\x0009") + " " + MBString.Str_Nxt_Stx(ref w, "\x0009") + " " + MBString.Str_Nxt_Stx(ref w, "\x0009");
                    break;

                case "cmpany^ctyste":
                case "cp^ctyste":
                    w = MiddleMan.GetField(connection, "cmpany", "ctynme,state_", "", "");
                    str12 = MBString.Str_Nxt_Stx(ref w, "\x0009");
                    str13 = MBString.Str_Nxt_Stx(ref w, "\x0009");
                    // A missing state still yields the comma and space, e.g. a city with no state
                    // prints as the city followed by ", ".
                    LinFmt = str12 + ", " + str13;
                    break;

                case "cmpany^ctynme":
                case "cp^ctynme":
                    LinFmt = MiddleMan.GetField(connection, "cmpany", "ctynme", "", "");
                    break;

                case "cmpany^state_":
                case "cp^state_":
                    LinFmt = MiddleMan.GetField(connection, "cmpany", "state_", "", "");
                    break;

                case "cmpany^cmpad1":
                case "cp^cmpad1":
                case "cp^cmad1":
                    LinFmt = MiddleMan.GetField(connection, "cmpany", "cmpad1", "", "");
                    break;

                case "cmpany^cmpad2":
                case "cp^cmpad2":
                case "cp^cmad2":
                    LinFmt = MiddleMan.GetField(connection, "cmpany", "cmpad2", "", "");
                    break;

                case "cmpany^zipcde":
                case "cp^zipcde":
                    LinFmt = MiddleMan.GetField(connection, "cmpany", "zipcde", "", "");
                    break;

                case "cmpany^stetax":
                case "cp^stetax":
                    LinFmt = MiddleMan.GetField(connection, "cmpany", "stetax", "", "");
                    break;

                case "cmpany^fedtax":
                case "cp^fedtax":
                    LinFmt = MiddleMan.GetField(connection, "cmpany", "fedtax", "", "");
                    break;

                case "cmpany^phnnum":
                case "cp^phnnum":
                    LinFmt = MiddleMan.GetField(connection, "cmpany", "phnnum", "", "");
                    break;

                case "cmpany^faxnum":
                case "cp^faxnum":
                    LinFmt = MiddleMan.GetField(connection, "cmpany", "faxnum", "", "");
                    break;

                case "cmpany^rslnum":
                case "cp^rslnum":
                    LinFmt = MiddleMan.GetField(connection, "cmpany", "rslnum", "", "");
                    break;

                case "cmpany^usrdf1":
                case "cp^usrdf1":
                    LinFmt = MiddleMan.GetField(connection, "cmpany", "usrdf1", "", "");
                    break;

                case "cmpany^usrdf2":
                case "cp^usrdf2":
                    LinFmt = MiddleMan.GetField(connection, "cmpany", "usrdf2", "", "");
                    break;

                case "cmpany^e_mail":
                case "cp^e_mail":
                    LinFmt = MiddleMan.GetField(connection, "cmpany", "e_mail", "", "");
                    break;

                case "cmpany^bnkact":
                case "cp^bnkact":
                    LinFmt = MiddleMan.GetField(connection, "cmpany", "bnkact", "", "");
                    break;

                case "cmpany^rtnmbr":
                case "cp^rtnmbr":
                    LinFmt = MiddleMan.GetField(connection, "cmpany", "rtnmbr", "", "");
                    break;

                case "cmpany^ntetxt":
                case "cp^ntetxt":
                    LinFmt = MiddleMan.GetField(connection, "cmpany", "ntetxt", "", "");
                    break;

                case "cmpany^rptttl":
                case "cp^rptttl":
                    str = GlobalValues.RepTtl;
                    if (str.Length > 3)
                    {
                        // Titles whose fourth character is '-' carry a prefix. Only the text
                        // before the first '~' is used, and when it contains "- " the second piece
                        // split on "- " becomes the title.
                        if (str[3] == '-')
                        {
                            text3 = MBString.Str_Nxt_Stx(ref str, "~");
                            if (text3.IndexOf("- ") > -1)
                            {
                                LinFmt = MBString.Str_Nxt_Str(2, ref text3, "- ");
                            }
                            else
                            {
                                LinFmt = text3;
                            }
                            break;
                        }
                    }
                    // Any other title, including one of three characters or fewer, prints as its
                    // text up to the first '~'.
                    LinFmt = MBString.Str_Nxt_Stx(ref str, "~");
                    break;

                case "cmpany^subttl":
                case "cp^subttl":
                    str = GlobalValues.RepTtl;
                    // The subtitle is the trimmed part after '~' in the report title; a title
                    // without '~' gives an empty subtitle rather than repeating the title.
                    if (str.IndexOf('~') >= 0)
                    {
                        LinFmt = MBString.Str_Nxt_Str(2, ref str, "~").Trim();
                    }
                    else
                    {
                        LinFmt = "";
                    }
                    break;

                case "cmpany^select":
                case "cp^select":
                    // These steps rewrite GlobalValues.RepSel itself, so the trimmed selection
                    // text persists for every later line that reads it.
                    if (GlobalValues.RepSel.Substring(GlobalValues.RepSel.Length - System.Math.Min(GlobalValues.RepSel.Length, 2)) == GlobalValues.CrtLnf)
                    {
                        GlobalValues.RepSel = GlobalValues.RepSel.Substring(0, GlobalValues.RepSel.Length - GlobalValues.CrtLnf.Length);
                    }
                    if (GlobalValues.RepSel.EndsWith(","))
                    {
                        GlobalValues.RepSel = GlobalValues.RepSel.Substring(0, GlobalValues.RepSel.Length - ",".Length);
                    }
                    if (GlobalValues.RepSel.Trim().StartsWith(","))
                    {
                        GlobalValues.RepSel = GlobalValues.RepSel.Substring(",".Length);
                    }
                    // Each " and " joining selection criteria prints as a comma, e.g. "Rep = 4 and
                    // Area = 2" becomes "Rep = 4, Area = 2".
                    LinFmt = GlobalValues.RepSel.Replace(" and ", ", ");
                    break;

                case "cmpany^pagnum":
                case "cp^pagnum":
                    LinFmt = GlobalValues.RepPag;
                    break;

                case "cmpany^pagnxt":
                case "cp^pagnxt":
                    // PgeNxt is numeric and is printed with ToString.
                    LinFmt = GlobalValues.PgeNxt.ToString();
                    break;

                case "cmpany^memnte":
                case "cp^memnte":
                    LinFmt = GlobalValues.RepNte;
                    break;

                case "cmpany^rptopt":
                case "cp^rptopt":
                    // During a drill-down the option label comes from the drill report's file name
                    // rather than from GlobalValues.RepOpt.
                    if (DDManager.IsDrillDownInEffect())
                    {
                        string drillReportFileName = DDManager.GetDrillReportFileName();
                        if (drillReportFileName.StartsWith("700001"))
                        {
                            LinFmt = "Dashboard";
                        }
                        else
                        {
                            LinFmt = DDManager.GetDrillDownReportOption(drillReportFileName);
                        }
                    }
                    else if (GlobalValues.RepOpt.Length == 0)
                    {
                        LinFmt = "";
                    }
                    else if (GlobalValues.RepOpt == "7-0-1")
                    {
                        LinFmt = "Dashboard";
                    }
                    else
                    {
                        string str2 = string.Empty;
                        if (GlobalValues.CustomReportType != GlobalValues.ReportType.None)
                        {
                            str2 = " [" + GlobalValues.CustomReportType.ToString() + "]";
                        }

                        // Options other than 13-4-0 get characters 6 and 7 of RptFnm appended
                        // after a dash, so RptFnm must be at least eight characters long here. A
                        // custom report type adds " [type]" in both branches.
                        if (GlobalValues.RepOpt != "13-4-0")
                        {
                            LinFmt = GlobalValues.RepOpt + "-" + GlobalValues.RptFnm.Substring(6, 2) + str2;
                        }
                        else
                        {
                            LinFmt = GlobalValues.RepOpt + str2;
                        }
                    }
                    break;

                case "cp^stmdte":
                    LinFmt = MBDate.CurDte();
                    // Defaults to today. It then takes the selection value of the first of slots 1
                    // to 15 whose data field ends in duedte, is visible and has a selection, so
                    // the three ReportObjects arrays must reach index 15.
                    for (int index = 1; index <= 15; index++)
                    {
                        if ((ReportObjects.DataField1[index].EndsWith("duedte")) && (ReportObjects.IsVisible1[index] == true) && (ReportObjects.Selection1[index].Length > 0))
                        {
                            LinFmt = ReportObjects.Selection1[index];
                            break;
                        }
                    }
                    break;

                case "cmpany^rlsnum":
                    // This key reads the rslnum column, the same one as cp^rslnum.
                    LinFmt = MiddleMan.GetField(connection, "cmpany", "rslnum", "", "");
                    break;
            }
        }

        //--------------------------------
        // Rpt_Ttl_Wrd
        //--------------------------------------------------------
        private static int Rpt_Ttl_Wrd(string RpcStr)
        {
            // Returns -1 (all bits set) for void or paid in any letter case and 0 otherwise. The
            // caller tests the result with ~, which is non-zero only for the 0 result.
            string LCsStr = RpcStr.ToLower();
            if (LCsStr == "void" || LCsStr == "paid")
            {
                return -1;
            }
            else
            {
                return 0;
            }
        }

        //--------------------------------
        // Rpt_Evl_Str
        //-----------------------------------------------------------------------
        public static string Rpt_Evl_Str(Connection connection, string FldStr, string LinFmt,
            string[] FldDta, ref string ClcStr, ref List<string> times)
        {
            // For callers without a drill-down controller. The null controller makes the full
            // overload skip ClearGridData and is handed to the CalcProcessing helpers as null.
            Controller drillDownController = null;

            return Rpt_Evl_Str(connection, FldStr, LinFmt, FldDta, ref ClcStr, ref drillDownController, ref times);
        }
        public static string Rpt_Evl_Str(Connection connection, string FldStr, string LinFmt,
            string[] FldDta, ref string ClcStr, ref Controller drillDownController, ref List<string> times)
        {
            int i;
            string w = string.Empty;
            string s = string.Empty;
            string clc;
            int num2;
            string cln;
            string res;
            int num7;
            string str8;

            // Menu 13, option 5 returns the template unevaluated before date substitution, so
            // ClcStr is also left untouched.
            if (GlobalValues.RptMn1 == 13 && GlobalValues.RptMn2 == 5) // layout on AIS
            {
                return LinFmt;
            }

            // ClcStr is passed by ref, so the caller keeps the expanded version. The test ignores
            // case, but only the Date$, DATE$ and date$ spellings are replaced.
            if (ClcStr.ToLower().Contains("date$"))
            {
                ClcStr = ReplaceDateVariableWithCurrentDate(ClcStr);
            }

            // Any line containing cp^ or ap^ anywhere goes wholly to Rpt_Sub_Cmp. Since that
            // method matches the entire trimmed line, a line with other text, or with any ap^ key,
            // comes back unchanged and no token evaluation runs.
            if (LinFmt.ToLower().IndexOf("cp^") >= 0 || LinFmt.ToLower().IndexOf("ap^") >= 0)
            {
                Rpt_Sub_Cmp(connection, ref LinFmt);
                return LinFmt;
            }

            // two reports have this problem - if user runs report (with drilldown) that uses these, reset them manually
            // as the program does not clear these when finished...forcing this.
            if (drillDownController != null)
            {
                // This happens before the company lookup and the token loop, so even a line
                // answered by the cmpany lookup clears grid 0.
                drillDownController.ClearGridData(0);
            }

            // check for simple company lookup

            if ((LinFmt.Substring(0, System.Math.Min(LinFmt.Length, "cmpany".Length)).ToLower() == "cmpany") && (LinFmt.Length == 13))
            {
                // Exactly 13 characters starting with cmpany in any case, e.g. cmpany.cmpnme. With
                // '.', the whole string is passed to GetField as the field name, with empty w and
                // s. With '^', Rpt_Sub_Cmp resolves it. Any other seventh character leaves the
                // text as is. CHR163 and CHR164 are stripped in every case.
                if (LinFmt[6] == '.')
                {
                    LinFmt = MiddleMan.GetField(connection, "cmpany", LinFmt, w, s);
                }
                else if (LinFmt[6] == '^')
                {
                    Rpt_Sub_Cmp(connection, ref LinFmt);
                }
                LinFmt = LinFmt.Replace(GlobalValues.CHR163.ToString(), "");
                LinFmt = LinFmt.Replace(GlobalValues.CHR164.ToString(), "");
                return LinFmt;
            }

            // check for formula
            if(GlobalValues.IsExcelOutput)
            {  
                // For Excel output, the tab-delimited pieces taken from GlobalValues.RepClc are
                // joined with commas (e.g. pieces a then b give "a,b") and handed to
                // RetainReplacementFieldsForExcel before tokens are replaced. The loop ends only
                // once the two MBString calls have emptied cln2.
                string cln2 = GlobalValues.RepClc;
                string cts3 = string.Empty;
                string cts4 = string.Empty;
                while (cln2.Length > 0)
                {
                    cts3 = cts3 + cts4 + MBString.Str_Nxt_Stx(ref cln2, "\x0009");
                    cts4 = ",";
                    MBString.Str_Nxt_Str(2, ref cln2, "\x0009");
                }

                RetainReplacementFieldsForExcel(ref LinFmt, cts3);
            }

            // Token positions are 1-based, so i is also the 0-based index just after the mark.
            // Substring(i, 6) is the six characters after the mark and Substring(i - 7, 13) is the
            // whole token. E.g. in "Total: invhdr^amount" the '^' is at index 13, i is 14, w is
            // "amount" and s is "invhdr^amount".
            i = Rpt_Fnd_Clc(LinFmt);
            while (i > 0)
            {
                w = LinFmt.Substring(i, 6).Trim().ToLower();
                s = LinFmt.Substring(i - 7, 13).Trim().ToLower();
                // num2 is the 1-based position of the token followed by a tab in ClcStr. A hit
                // that is not at the very start must also be preceded by a tab, so xinvhdr^amount
                // does not count as a match for invhdr^amount.
                num2 = ClcStr.ToLower().IndexOf(s + "\t") + 1;
                if (num2 > 1)
                {
                    if (ClcStr[num2 - 2] != '\t')
                    {
                        num2 = 0;
                    }
                }
                if (num2 > 0)
                {
                    // The expression is read from ClcStr starting at the token's own entry,
                    // through Str_Nxt_Str with index 3 over tab-delimited pieces.
                    clc = ClcStr.Substring(num2 - 1);
                    cln = MBString.Str_Nxt_Str(3, ref clc, "\x0009");
                    // ManageQuotes turns string quotes into CHR164 marks before any evaluation
                    // step sees the expression.
                    cln = ManageQuotes(cln);

                    // determine if rpc variables are to be used
                    if (cln.IndexOf("]}") >= 0)
                    {
                        Rpt_Rpc_Var(ref cln);
                    }

                    if (cln.ToUpper().IndexOf("[SELECT") + 1 == 0
                        && cln.ToUpper().IndexOf("CASE(") + 1 == 0) // "CASE(" expressions are skipped as well as "[SELECT"
                    {
                        // IF( expressions go to the if-then-else handler and all others to the
                        // simple math handler. Both see the expression as it stands before SQL
                        // evaluation and field substitution.
                        if (cln.ToUpper().IndexOf("IF(") >= 0)
                        {
                            ZalriRix.DrillDown.CalcProcessing.ProcessIfThenElse(drillDownController, s, cln);
                        }
                        else
                        {
                            ZalriRix.DrillDown.CalcProcessing.ProcessSimpleMathCalcs(drillDownController, s, cln, FldStr, FldDta);
                        }
                    }

                    // determine if it's an SQL Statement
                    Rpt_Evl_SQL(connection, ref cln, FldStr, FldDta, s, ref drillDownController);
                    // embedded fields
                    Rpt_Rpc_Fld(ref cln, FldStr, FldDta, GlobalValues.CHR166, s, ref drillDownController);
                    // After SQL evaluation and embedded-field replacement (marked with CHR166), an
                    // expression that reduces to the fixed empty pattern is blanked before
                    // Rpt_Exp_Str runs. SetIfThenElseResults then sees the final expression text.
                    cln = RemoveEmptyBogusCalcData(cln);
                    Rpt_Exp_Str(ref cln);
                    ZalriRix.DrillDown.CalcProcessing.SetIfThenElseResults(drillDownController, s, cln, FldStr);

                    // numbers
                    if (MBString.Str_Not_Ins(0, cln.Trim(), "0123456789.," + GlobalValues.CHR166.ToString()))
                    {
                        // CHR163 marks, such as those wrapping a substituted Date$, are removed
                        // before Str_Evl_Frm evaluates the expression.
                        cln = cln.Replace(GlobalValues.CHR163.ToString(), String.Empty);
                        res = MBString.Str_Evl_Frm(cln);
                        // Str_Evl_Frm reports failure with the ***ERROR*** text. It is turned into
                        // a CustomErrorException carrying the expression, which ends evaluation of
                        // the whole line.
                        if (res == "***ERROR***")
                        {
							string message = "An error has occurred while evaluating the following expression: ";
                            throw new CustomErrorException(message + cln);
                        }
                        // CHR164 and CHR166 marks stay in the result only while NotePrintText is
                        // non-empty.
                        if (GlobalValues.NotePrintText.Length == 0)
                        {
                            res = res.Replace(GlobalValues.CHR164.ToString(), String.Empty);
                            res = res.Replace(GlobalValues.CHR166.ToString(), String.Empty);
                        }
                    }
                    else
                    {
                        // All other expressions are used as plain text once their CHR166 and
                        // CHR164 marks are removed.
                        res = cln.Replace(GlobalValues.CHR166.ToString(), String.Empty);
                        res = res.Replace(GlobalValues.CHR164.ToString(), String.Empty);
                    }

                    // RecordIfData receives the same result text that is written into the line.
                    ZalriRix.DrillDown.CalcProcessing.RecordIfData(drillDownController, s, res, FldStr, FldDta);

                    // num7 is this token's column in the shared totals. The search starts at index
                    // 1, so slot 0 is never matched, and tokens containing a backtick skip the
                    // search and keep num7 at 0.
                    num7 = 0;
                    if (s.IndexOf('`') + 1 == 0)
                    {
                        for (int index = 1; index <= GlobalValues.ClcLst.GetUpperBound(0); index++)
                        {
                            if (GlobalValues.ClcLst[index] == s)
                            {
                                num7 = index;
                                break;
                            }
                        }
                        if (num7 < 1)
                        {
                            // A new token grows the shared arrays by one column. upperBound holds
                            // the current row count of ClcTtl and its column count plus one, and
                            // ClcLst gains one slot with all existing entries copied. The token
                            // takes the new last index, e.g. a ClcLst of length 3 grows to 4 and
                            // the token is stored at index 3.
                            int[] upperBound = new int[] { GlobalValues.ClcTtl.GetUpperBound(0) + 1, GlobalValues.ClcTtl.GetUpperBound(1) + 2 };
                            string[] destinationArray = new string[(GlobalValues.ClcLst.GetUpperBound(0)) + 2];
                            Array.Copy(GlobalValues.ClcLst, destinationArray, System.Math.Min(GlobalValues.ClcLst.Length, destinationArray.Length));
                            GlobalValues.ClcLst = destinationArray;
                            GlobalValues.ClcTtl = (decimal[,])MBArray.ArrayResize(GlobalValues.ClcTtl, upperBound);
                            GlobalValues.NonTtl = (string[,])MBArray.ArrayResize(GlobalValues.NonTtl, upperBound);
                            num7 = GlobalValues.ClcLst.GetUpperBound(0);
                            GlobalValues.ClcLst[num7] = s;
                        }
                    }
                    // When Str_Not_Ins is false for the result against digits, '.', ',', '-' and
                    // E, the Str_Num_Val value is added to rows 0 to 3 of the token's ClcTtl
                    // column. Backtick tokens are never accumulated.
                    if (!MBString.Str_Not_Ins(0, res.Trim(), "0123456789.,-E"))
                    {
                        if (s.IndexOf('`') + 1 == 0)
                        {
                            for (int index = 0; index <= 3; index++)
                            {
                                GlobalValues.ClcTtl[index, num7] = GlobalValues.ClcTtl[index,num7]+MBString.Str_Num_Val(res);
                            }
                        }
                    }
                    else
                    {
                        // Other results are copied to rows 0 to 3 of NonTtl, except void and paid,
                        // which are stored as empty. E.g. "Paid" gives -1, ~-1 is 0, so str8 is
                        // empty. For a backtick token this writes column 0.
                        if (~Rpt_Ttl_Wrd(res) != 0)
                        {
                            str8 = res;
                        }
                        else
                        {
                            str8 = "";
                        }
                        for (int index = 0; index <= 3; index++)
                        {
                            GlobalValues.NonTtl[index, num7] = str8;
                        }
                    }
                    // Replaces the 13-character token with the result, so the line can shrink or
                    // grow. E.g. "Total: invhdr^amount" with result 12.50 becomes "Total: 12.50".
                    LinFmt = LinFmt.Substring(0, System.Math.Min(LinFmt.Length, i - 7)) + res + LinFmt.Substring(i + 6);
                }
                // A token with no matching calculation is left in the line and the search resumes
                // after it. If the next calculation is found at the same position, stopping here
                // prevents an endless loop.
                int num6 = 0;
                num6 = i;
                // After a replacement the search restarts at i - 7, the index where the inserted
                // result begins. Without a replacement it starts at i, the index just past the
                // unmatched mark.
                i = Rpt_Fnd_Clc_From(LinFmt, num2 > 0 ? i - 7 : i);
                if (num6 == i)
                {
                    break;
                }
            }
            // Remaining field references are replaced using the lower-cased FldStr, then CHR163
            // and CHR164 marks are stripped from the final line.
            Rpt_Rpc_Fld(ref LinFmt, FldStr.ToLower(), FldDta);
            LinFmt = LinFmt.Replace(GlobalValues.CHR163.ToString(),"");
            LinFmt = LinFmt.Replace(GlobalValues.CHR164.ToString(), "");
            return LinFmt;
        }

        /// <summary>
        /// An expression whose space-free form equals the fixed pattern below becomes an empty
        /// string, so it contributes nothing to the line or totals.
        /// </summary>
        private static string RemoveEmptyBogusCalcData(string calcExp)
        {
            if (calcExp.Replace(" ", string.Empty) == "¦0¦¤-¤¤¤")
            {
                return string.Empty;
            }
            return calcExp;
        }

        /// <summary>
        /// Order matters: doubled quotes are parked on MBString.CHR171 before single quotes become
        /// CHR164, then restored, so the text must not already contain CHR171. E.g. x = "a" becomes
        /// x = CHR164 a CHR164, while a bare "" after = stays as two quotes.
        /// </summary>
        private static string ManageQuotes(string calc)
        {
            // clean some old ones - they are not needed anymore as we manage quotes now
            calc = CleanUpForTypeC(calc);
            // Quotes hugging braces are dropped here, so those quotes are not converted to CHR164
            // below.
            calc = calc.Replace("\"{", "{").Replace("}\"", "}");

            // manage quotes in quotes we don't want to treat those as one more open close quotes pair.
            calc = calc.Replace("\"\"", MBString.CHR171); // doubled quotes do not take part in string substitution [like "E""F"] and we are replacing them with some temp char

            calc = calc.Replace("\"", MBString.CHR164); // convert remaining ones to char164 [mostly used for string wrap]

            calc = calc.Replace(MBString.CHR171, "\"\""); // put doubled quotes back.
            return calc;
        }

        /// <summary>
        /// Removes empty "" pairs. ("") first becomes (). A remaining pair is kept when the nearest
        /// non-blank character to its left is '=', when only blanks precede it, or when it follows
        /// '(' and the nearest non-blank character to its right is '=' or only blanks follow. Every
        /// other pair is deleted, e.g. a,"" becomes a, while x = "" is kept.
        /// </summary>
        private static string CleanUpForTypeC(string calc)
        {
            calc = calc.Replace("(\"\")", "()");
            int startpos = calc.IndexOf("\"\"");
            while (startpos > -1)
            {
                bool cleanit = false;
                int firstpnt = -1;
                int secondpnt = -1;

                for (int i = startpos - 1; i >= 0; i--)
                {
                    if (calc[i].ToString() != " ")
                    {
                        if (calc[i].ToString() == "=")
                        {
                            break;
                        }
                        if (calc[i].ToString() == "(")
                        {
                            firstpnt = i + 1;
                            for (int j = (startpos + 2); j < calc.Length; j++)
                            {
                                if (calc[j].ToString() != " ")
                                {
                                    if (calc[j].ToString() == "=")
                                    {
                                        break;
                                    }
                                    if (calc[i].ToString() == ")")
                                    {
                                        secondpnt = j - 1;
                                        calc = calc.Substring(0, firstpnt) + calc.Substring(secondpnt);
                                        break;
                                    }
                                    cleanit = true;
                                    break;
                                }
                            }
                            break;
                        }
                        else
                        {
                            cleanit = true;
                            break;
                        }
                    }
                }

               if (cleanit)
                {
                    calc = calc.Substring(0, startpos) + calc.Substring(startpos+2);
                }

                // Searching resumes one past the current position. When a removal leaves startpos
                // at or past the end, the loop stops first, since IndexOf throws for a start index
                // beyond the string's length.
                if(startpos >= calc.Length)
                {
                    break;
                }
                startpos = startpos + 1;
                startpos = calc.IndexOf("\"\"", startpos);
            }
            return calc;
        }

        /// <summary>
        /// Each of the three spellings becomes today's date from MBDate.CurDte wrapped in CHR163 on
        /// both sides, marks that later steps strip before printing.
        /// </summary>
        private static string ReplaceDateVariableWithCurrentDate(string calc)
        {
            string updatedCalc = calc;
            string sysdate = GlobalValues.CHR163 + MBDate.CurDte() + GlobalValues.CHR163;
            updatedCalc = updatedCalc.Replace("Date$", sysdate);
            updatedCalc = updatedCalc.Replace("DATE$", sysdate);
            updatedCalc = updatedCalc.Replace("date$", sysdate);
            return updatedCalc;
        }

        //--------------------------------
        // Rpt_Fnd_Clc
        //------------------------------------------------------------------------
        private static int Rpt_Fnd_Clc(String LinFmt)
        {
            // Returns the 1-based position of the earlier of the first '^' and the first accepted
            // '`', or whichever one exists, or 0 when there is neither. E.g. with '^' at 20 and a
            // backtick at 9 it returns 9.
            int p1 = FindNextCalcPosition(LinFmt, "^", 0);
            int p2 = FindNextCalcPosition(LinFmt, "`", 0);

            if (p1 > 0 && p2 > 0)
            {
                if (p1 < p2)
                {
                    return p1;
                }
                else
                {
                    return p2;
                }
            }
            else
            {
                if (p1 > 0)
                {
                    return p1;
                }
                else
                {
                    return p2;
                }
            }
        }

        /// <summary>
        /// Makes the same choice as Rpt_Fnd_Clc but searches from the 0-based index linePos, so the
        /// main loop can continue past a token it has already handled.
        /// </summary>
        private static int Rpt_Fnd_Clc_From(string LinFmt, int linePos)
        {
            int p1 = FindNextCalcPosition(LinFmt, "^", linePos);
            int p2 = FindNextCalcPosition(LinFmt, "`", linePos);
            if (p1 > 0 && p2 > 0)
            {
                return System.Math.Min(p1, p2);
            }
            return p1 > 0 ? p1 : p2;
        }

        /// <summary>
        /// Returns the 1-based position of mark at or after 0-based linePos, or 0 if absent. A
        /// backtick in a line longer than 13 trimmed characters counts only inside a tab-delimited
        /// cell shaped as tab, six characters, mark, six characters, tab. That means res - xPos
        /// must be 8 (the 7-character literal's length plus one) and the next tab must sit 6 past
        /// res. Otherwise the search recurses from index res + 1; '^' marks and short lines accept
        /// any match.
        /// </summary>
        private static int FindNextCalcPosition(string LinFmt, string mark, int linePos)
        {
            int res = LinFmt.IndexOf(mark, linePos) + 1;
            if (res > 0)
            {
                if (mark == "`")
                {
                    if (LinFmt.Trim().Length > 13)
                    {
                        int xPos = LinFmt.LastIndexOf("\t", res);
                        int xPos2 = LinFmt.IndexOf("\t", res);
                        if (!(res - xPos == ("X000-0X".Length + 1) && (xPos2 - res) == 6))
                        {
                            res = FindNextCalcPosition(LinFmt, mark, res + 1);
                        }
                    }
                }
            }
            return res;
        }
    }
}
