/*
 * Turns one report line template into printable text by finding each 13-character calculated-field
 * name in it, reading that name's expression from the tab-separated calc list, and resolving the
 * expression in a fixed order: report variables through Rpt_Rpc_Var, embedded queries through
 * Rpt_Evl_SQL, field data through Rpt_Rpc_Fld, then arithmetic and comparisons through
 * Rpt_Exp_Str. Between these steps, values travel as text wrapped in marker characters:
 * GlobalValues.CHR163 around dates, CHR164 around strings and the break character around numbers.
 * The markers are stripped once the line is finished. Results are also totalled in the shared
 * GlobalValues.ClcLst, ClcTtl and NonTtl arrays, which gain one column per new calc name.
 * Alongside sit layout helpers for summing line widths, wrapping memo text, finding a page's first
 * detail line, formatting numbers to a picture and adding missing fields and tables to a report's
 * field list.
 */
#region Using

using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.Drawing.Printing;
using System.Runtime.CompilerServices;
using ZalriRix.PrintingUtilities;
using ZalriRix.DrillDown;
using ZalriRix.DB;
using ZalriRix.DateUtilities;
using ZalriRix.StringUtilities;
using ZalriRix.PathUtilities;
using ZalriRix.FileUtilities;

#endregion

namespace ZalriRix.ReportManager
{
    public partial class ReportUtilities
    {
        /// <summary>
        /// Returns LinFmt with every calculated field replaced by its evaluated text and every
        /// plain field name replaced by its data. FldStr is a comma-separated field list whose n-th
        /// name pairs with FldDta[n], counting from 1. ClcStr is rewritten in place when it holds a
        /// date variable. A non-null drill-down controller has its grid cleared and then receives
        /// calc data as each field is processed.
        /// </summary>
        public static string Rpt_Evl_Str(string FldStr, string LinFmt, string[] FldDta, ref string ClcStr, ref Controller drillDownController)
        {
            string FldNme = string.Empty;
            string MbsFld = string.Empty;
            int BrkPnt = 0;
            string OpnExp = string.Empty;
            string RstStr = string.Empty;
            int ClcPnt = 0;
            int ClcNum = 0;
            int ClcIdx = 0;
            string[] ClcLis = default(string[]);
            int Ctr = 0;
            string ClcTyp = string.Empty;

            // Both menu values must match for this exit; the line then comes back exactly as
            // passed in, with no substitution and no marker removal.
            if ((GlobalValues.RptMn1 == 13) && (GlobalValues.RptMn2 == 5))
            {
                return LinFmt;   // Avoiding a stack overflow on the I/C Retail Price report
            }
            // The check ignores case, and the replacement puts the current date between CHR163
            // markers so Rpt_Exp_Str can later turn it into a day number.
            if (ClcStr.ToLower().Contains("date$"))
            {
                ClcStr = ReplaceDateVariableWithCurrentDate(ClcStr);
            }

            // A "cp^" or "ap^" anywhere in the line, in any case, sends the whole line to
            // Rpt_Sub_Cmp and skips calc evaluation, totals and marker removal.
            if (LinFmt.ToLower().IndexOf("cp^") >= 0 || LinFmt.ToLower().IndexOf("ap^") >= 0)
            {
                Rpt_Sub_Cmp(ref LinFmt);    // Substitute computer fields
                return LinFmt;
            }

            if (drillDownController != null)
            {
                // Cleared on each call so the grid data recorded below belongs only to this line.
                drillDownController.ClearGridData();
            }

            // A 13-character line starting with the cmpany file name is a single file/field
            // reference: six characters, a separator at index 6, then six more characters. A "."
            // separator reads the value from the database and "^" substitutes it through
            // Rpt_Sub_Cmp. Any other separator leaves the text as it is, apart from the marker
            // stripping at the end.
            if (LinFmt.Substring(0, Math.Min(LinFmt.Length, 6)).ToLower() == "cmpany" && LinFmt.Length == 13)
            {
                if (LinFmt[6].ToString() == ".")
                {
                    // FldNme and MbsFld are still empty at this point, since they are only set
                    // inside the calc loop below.
                    LinFmt = CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "cmpany", LinFmt, FldNme, MbsFld);
                }
                else if (LinFmt[6].ToString() == "^")
                {
                    Rpt_Sub_Cmp(ref LinFmt);
                }
            }
            else
            {
                // Applies only to notes for Excel files. Replaces field substitutions with dummy values.
                if (GlobalValues.IsExcelOutput)
                {
                    var fieldMoniker = GlobalValues.RepClc;
                    var moniker = string.Empty;
                    string delimiter = string.Empty;
                    // Each pass appends the leading tab-delimited token of the RepClc copy to a
                    // comma-joined list and then consumes more of the copy through Str_Nxt_Str.
                    // The loop ends once the copy is empty; GlobalValues.RepClc itself is not
                    // shortened.
                    while (fieldMoniker.Length > 0)
                    {
                        moniker = moniker + delimiter + MBString.Str_Nxt_Stx(ref fieldMoniker, "\t");
                        delimiter = ",";
                        MBString.Str_Nxt_Str(2, ref fieldMoniker, "\t");
                    }
                    RetainReplacementFieldsForExcel(ref LinFmt, moniker);
                }

                // Rpt_Fnd_Clc gives the 1-based position of the first "^" or "`" outside
                // CHR164-quoted text, or 0 when none is left, in which case the loop is skipped.
                BrkPnt = Rpt_Fnd_Clc(LinFmt);  // Locate calculated field

                while (BrkPnt > 0)
                {
                    // Because BrkPnt is 1-based, index BrkPnt is the character after the separator
                    // and BrkPnt - 7 is six characters before it. Example: in "Total:
                    // actrec^amount x" the "^" is at 1-based 14, so FldNme is "amount" and MbsFld
                    // is "actrec^amount". If that evaluates to 12.50, the splice further down
                    // makes the line "Total: 12.50 x". The separator therefore needs six
                    // characters on each side.
                    FldNme = LinFmt.Substring(BrkPnt, 6).Trim().ToLower();
                    MbsFld = LinFmt.Substring(BrkPnt - 7, 13).Trim().ToLower();

                    // Find calc field constant expression
                    ClcPnt = (ClcStr.ToLower().IndexOf(MbsFld + '\t')) + 1;

                    // The name must be followed by a tab in ClcStr. A match past the start must
                    // also be preceded by a tab; otherwise it lies inside a longer entry, ClcPnt
                    // becomes 0 and this field is left unreplaced. A match at the very start
                    // (ClcPnt 1) is accepted.
                    if (ClcPnt > 1)
                    {
                        // Changed to fix situation where the first calc field isn't formatted properly when running Purchases/AP Trial Balance by vendor (J5505)
                        if (ClcStr[ClcPnt - 2].ToString() != "\t") { ClcPnt = 0; }
                    }

                    if (ClcPnt > 0)
                    {
                        // The expression is read from the tab-separated text that begins at the
                        // matched name, using Str_Nxt_Str with field index 3.
                        string tmpClcStr = ClcStr.Substring(ClcPnt - 1);
                        OpnExp = MBString.Str_Nxt_Str(3, ref tmpClcStr, "\t");
                        // "]}" closes a {name[T]} variable reference, and Rpt_Rpc_Var swaps these
                        // for their values before any field data is inserted.
                        if (OpnExp.IndexOf("]}") >= 0)
                        {
                            Rpt_Rpc_Var(ref OpnExp);    // Replace calc variables
                        }
                        // IndexOf(...) + 1 == 0 is a not-found test. Expressions containing a
                        // "[SELECT" query or a CASE( call skip this drill-down recording and are
                        // handled only by the steps below.
                        if (OpnExp.ToUpper().IndexOf("[SELECT") + 1 == 0 && OpnExp.ToUpper().IndexOf("CASE(") + 1 == 0)
                        {
                            // Replaces sub-report with placeholder (and records in DrillDownData), or else records Sage fields among the simple math calcs.
                            if (OpnExp.ToUpper().IndexOf("IF(") >= 0)
                            {
                                CalcProcessing.ProcessIfThenElse(drillDownController, MbsFld, OpnExp);
                            }
                            else
                            {
                                CalcProcessing.ProcessSimpleMathCalcs(drillDownController, MbsFld, OpnExp, FldStr, FldDta);
                            }
                        }
                        // Order matters here: queries and field data must be substituted before
                        // Rpt_Exp_Str runs, because it evaluates only literal values. Numeric
                        // fields arrive wrapped in CHR166, which Rpt_Exp_Str strips before doing
                        // arithmetic. The calc name is passed on to the controller's recording
                        // calls.
                        Rpt_Evl_SQL(ref OpnExp,  FldStr, FldDta, MbsFld, ref drillDownController);    // Replace SQL Queries
                        Rpt_Rpc_Fld(ref OpnExp, FldStr, FldDta, GlobalValues.CHR166, MbsFld, ref drillDownController);      // Replace field calcs
                        Rpt_Exp_Str(ref OpnExp);    // Evaluate field expression
                        // Runs after evaluation, so the if-then-else results are taken from the
                        // evaluated expression.
                        CalcProcessing.SetIfThenElseResults(drillDownController, MbsFld, OpnExp, FldStr);
                        // Str_Not_Ins is true when the trimmed text holds any character other than
                        // digits, ".", "," and CHR166. That means Rpt_Exp_Str left a formula or
                        // text that Str_Evl_Frm still has to evaluate. A purely numeric result
                        // only loses its CHR166 markers.
                        if (MBString.Str_Not_Ins(0, OpnExp.Trim(), "0123456789.," + GlobalValues.CHR166))
                        {
                            OpnExp = OpnExp.Replace(GlobalValues.CHR163.ToString(), "");
                            RstStr = MBString.Str_Evl_Frm(OpnExp);
                            // Str_Evl_Frm signals failure with the "***ERROR***" text rather than
                            // an exception, so it is turned into a CustomErrorException that names
                            // the expression.
                            if (RstStr == "***ERROR***")
                            {
                                throw new CustomErrorException("An error has occurred while evaluating the following expression: " + OpnExp);
                            }

                            // Quotes and CHR166 markers are kept while note text is being printed
                            // and removed otherwise.
                            if (GlobalValues.NotePrintText.Length == 0)
                            {
                                RstStr = RstStr.Replace("\"", "");
                                RstStr = RstStr.Replace(GlobalValues.CHR166.ToString(), "");
                            }
                        }
                        else
                        {
                            RstStr = OpnExp.Replace(GlobalValues.CHR166.ToString(), "");
                        }
                        // Replaces each IfThenElse placeholder with actual calculation results.
                        CalcProcessing.RecordIfData(drillDownController, MbsFld, RstStr, FldStr, FldDta);

                        // Find calc field index in calculation total array (ie. ITEM1 = 1)
                        ClcNum = 0;
                        // Names using the "`" separator get no totals column: ClcNum stays 0 and
                        // the numeric totals below skip them.
                        if (MbsFld.IndexOf('`') + 1 == 0)
                        {
                            // Slot 0 of ClcLst is not used for names, so the search starts at 1
                            // and ClcNum 0 means the name has no column yet.
                            for (Ctr = 1; Ctr <= GlobalValues.ClcLst.GetUpperBound(0); Ctr++)
                            {
                                if (GlobalValues.ClcLst[Ctr] == MbsFld)
                                {
                                    ClcNum = Ctr;
                                    break;
                                }
                            }
                            // A new name grows ClcLst by one entry and adds one column to ClcTtl
                            // and NonTtl, keeping their row count. Example: with ClcLst of length
                            // 4 and ClcTtl sized [4,4], ClcLst becomes length 5 and both totals
                            // arrays become [4,5]. The name goes into index 4, matching the new
                            // last column.
                            if (ClcNum < 1)
                            {
                                ClcLis = new string[GlobalValues.ClcLst.GetUpperBound(0) + 2];
                                Array.Copy(GlobalValues.ClcLst, ClcLis, Math.Min(GlobalValues.ClcLst.Length, ClcLis.Length));
                                GlobalValues.ClcLst = ClcLis;
                                int[] ArrLis = new int[2] { GlobalValues.ClcTtl.GetUpperBound(0) + 1, GlobalValues.ClcTtl.GetUpperBound(1) + 2 };
                                GlobalValues.ClcTtl = (decimal[,])MBArray.ArrayResize(GlobalValues.ClcTtl, ArrLis);
                                GlobalValues.NonTtl = (string[,])MBArray.ArrayResize(GlobalValues.NonTtl, ArrLis);
                                ClcNum = GlobalValues.ClcLst.GetUpperBound(0);
                                GlobalValues.ClcLst[ClcNum] = MbsFld;
                            }
                        }

                        // Add calc field to total
                        if (!MBString.Str_Not_Ins(0, RstStr.Trim(), "0123456789.,-E"))
                        {
                            // Numeric value
                            if (MbsFld.IndexOf('`') + 1 == 0)
                            {
                                // Each calc field keeps four accumulator rows, 0 to 3, and the
                                // same value is added to each. A result of "-12.50" counts as
                                // numeric because "-" and "E" are allowed in the test above, so
                                // -12.5 goes into all four rows.
                                for (ClcIdx = 0; ClcIdx <= 3; ClcIdx++)
                                {
                                    GlobalValues.ClcTtl[ClcIdx, ClcNum] += MBString.Str_Num_Val(RstStr);
                                }
                            }
                        }
                        else
                        {
                            // Non-numeric or scientific notation value
                            if (Rpt_Ttl_Wrd(RstStr) != -1)
                            {
                                // Only text that Rpt_Ttl_Wrd recognises (any result but -1) is
                                // stored as the non-numeric type; other text stores an empty
                                // string.
                                ClcTyp = RstStr;
                            }
                            else
                            {
                                ClcTyp = "";
                            }
                            for (ClcIdx = 0; ClcIdx <= 3; ClcIdx++)
                            {
                                GlobalValues.NonTtl[ClcIdx, ClcNum] = ClcTyp;
                            }
                        }

                        // Replace calc field with resulting text
                        LinFmt = LinFmt.Substring(0, Math.Min(LinFmt.Length, ((BrkPnt - 7)))) + RstStr + LinFmt.Substring((BrkPnt + 6));
                    }

                    // When Rpt_Fnd_Clc returns the same position again, nothing was spliced there
                    // because the name had no expression. The loop stops instead of repeating
                    // forever.
                    int CurPnt = 0;
                    CurPnt = BrkPnt;
                    BrkPnt = Rpt_Fnd_Clc(LinFmt);   // Locate next calculated field
                    if (CurPnt == BrkPnt)
                    {
                        break;
                    }
                }
                // Plain field names left outside calc fields are replaced last, with the field
                // list lowercased and no break character, so numeric data goes in bare rather than
                // wrapped.
                Rpt_Rpc_Fld(ref LinFmt, FldStr.ToLower(), FldDta);
            }

            // Date and string markers are needed only during evaluation and are removed from the
            // final text.
            LinFmt = LinFmt.Replace(GlobalValues.CHR163.ToString(), "");
            LinFmt = LinFmt.Replace(GlobalValues.CHR164.ToString(), "");

            return LinFmt;
        }

        /// <summary>
        /// Only the three casings "Date$", "DATE$" and "date$" are replaced; each becomes the
        /// current date from MBDate.CurDte between CHR163 markers.
        /// </summary>
        private static string ReplaceDateVariableWithCurrentDate(string calc)
        {
            var newCalc = calc;
            var replacement = GlobalValues.CHR163 + MBDate.CurDte() + GlobalValues.CHR163;
            newCalc = newCalc.Replace("Date$", replacement);
            newCalc = newCalc.Replace("DATE$", replacement);
            newCalc = newCalc.Replace("date$", replacement);
            return newCalc;
        }

        /// <summary>
        /// A separator counts only when an even number of CHR164 markers precedes it, which places
        /// it outside quoted string data. Example: if the only markers in a line are at indexes 0
        /// and 4, a "^" at index 2 has one marker before it and is skipped, and a "^" at index 7 is
        /// returned as 8. The smaller of the "^" and "`" positions wins, and 0 means neither was
        /// found.
        /// </summary>
        private static int Rpt_Fnd_Clc(string LinFmt)
        {
            // Procedure will parse the format string and locate
            // the next occurence of a substituted field.

            int DalLoc = 0;
            int StxLoc = 0;

            StxLoc = (LinFmt.IndexOf('^')) + 1;     // Locate difference field
            // Str_Ins_Cnt counts the markers up to and including the current separator. When no
            // further "^" exists, IndexOf gives -1, the +1 makes StxLoc 0, the empty prefix counts
            // zero and the loop ends.
            while (MBString.Str_Ins_Cnt(LinFmt.Substring(0, Math.Min(LinFmt.Length, StxLoc)), GlobalValues.CHR164.ToString()) % 2 != 0)
            {
                // The search resumes after the current separator, and StxLoc stays 1-based.
                StxLoc = (LinFmt.IndexOf("^", StxLoc) + 1);
                if (StxLoc == -1) { StxLoc = 0; }
            }

            DalLoc = (LinFmt.IndexOf('`')) + 1;     // Locate calc expression

            // Same search for the "`" separator, ending the same way.
            while (MBString.Str_Ins_Cnt(LinFmt.Substring(0, Math.Min(LinFmt.Length, DalLoc)), GlobalValues.CHR164.ToString()) % 2 != 0)
            {
                DalLoc = (LinFmt.IndexOf("`", DalLoc) + 1);
                if (DalLoc == -1) { DalLoc = 0; }
            }

            if (StxLoc > 0 && DalLoc > 0)
            {
                if (StxLoc < DalLoc)
                {
                    return StxLoc;
                }
                else
                {
                    return DalLoc;
                }
            }
            else if (StxLoc > 0)
            {
                return StxLoc;
            }
            else
            {
                return DalLoc;
            }
        }

        /// <summary>
        /// Builds an image path from the data path, an "Images" folder, a subfolder chosen by the
        /// first six characters of the field name, and the stored file name. Example: field
        /// "employ.imgfle" with data "a.jpg" gives the data path followed by
        /// Images\Employees\a.jpg. A file prefix not in the list puts the image directly under
        /// Images.
        /// </summary>
        private static string Rpt_Img_Pth(string FldNme, string RptImg)
        {
            string RptPth = string.Empty;

            switch (FldNme.Substring(0, Math.Min(FldNme.Length, 6)).ToLower())
            {
                case "acrinv":
                    {
                        RptPth = "Receivable Invoices\\";
                        break;
                    }
                case "actrec":
                    {
                        RptPth = "Jobs\\";
                        break;
                    }
                case "assemb":
                    {
                        RptPth = "Assemblies\\";
                        break;
                    }
                case "employ":
                    {
                        RptPth = "Employees\\";
                        break;
                    }
                case "eqpmnt":
                    {
                        RptPth = "Equipment\\";
                        break;
                    }
                case "tkfprt":
                    {
                        RptPth = "Parts\\";
                        break;
                    }
                default:
                    {
                        RptPth = "";
                        break;
                    }
            }

            return DataFunctions.GetDataPath() + "Images\\" + RptPth + RptImg;
        }

        /// <summary>
        /// Evaluates a formula in place, one operator at a time. Rpt_Vld_Opr finds the next
        /// operator from a start index, returning below 0 when none is left, and Rpt_Fnd_Pos gives
        /// the operand span around it. The span is reduced to a value, spliced back, and the search
        /// resumes after the inserted value. Parenthesised groups that follow IF, THEN or ELSE keep
        /// their parentheses, so the conditional text stays intact.
        /// </summary>
        private static void Rpt_Exp_Str(ref string ClcExp)
        {
            // Procedure will parse report formula string and
            // evaluate mathematical operations.

            int OpsLoc = 0;
            int BgnLoc = 0;
            int EndLoc = 0;
            int BrkLoc = 0;
            int SubBeg = 0;
            int SubEnd = 0;
            string NxtCrt = string.Empty;
            string BldLin = string.Empty;
            bool IfThnFlg = false;
            int SlcLen = 0;
            int Ctr = 0;
            string DttStr = string.Empty;
            string ClcOut = string.Empty;
            bool IsContinue = false;

            if (ClcExp.Length == 0) { return; }

            // Removes one space before each "(", so "IF (" becomes "IF(" but "IF  (" keeps one
            // space.
            ClcExp = ClcExp.Replace(" (", "(");  // Remove spaces preceding parentheses

            OpsLoc = Rpt_Vld_Opr(ClcExp, 0);

            while (OpsLoc >= 0)
            {
                Rpt_Fnd_Pos(OpsLoc, ClcExp, ref BgnLoc, ref EndLoc);

                // If start or end is at the operation, skip to the next operation
                if (BgnLoc == OpsLoc || EndLoc == OpsLoc)
                {
                    // A span that begins or ends on the operator itself has nothing to evaluate,
                    // so the search moves one character past the operator.
                    BrkLoc = OpsLoc + 1;
                    OpsLoc = Rpt_Vld_Opr(ClcExp, BrkLoc);
                    continue;
                }

                // If this is a function, find whether it is a sub-function and where it ends.
                // (The beginning and ending locations calculated earlier go beyond the outer-level function.)
                if (ClcExp[BgnLoc].ToString() == "(" && ClcExp[EndLoc].ToString() == ")")
                {
                    // The walk tracks nesting depth and stops at the first ")" that brings it back
                    // to 0. If that happens before EndLoc, the span holds several groups, as in
                    // "(1)+(2)", and is used whole. If it happens at EndLoc, the outer parentheses
                    // enclose everything, as in "(1+2)", and only "1+2" is evaluated.
                    int IfLocPrn = 0;
                    IsContinue = false;
                    for (Ctr = BgnLoc; Ctr <= EndLoc; Ctr++)   // Check characters from the beginning to the end
                    {
                        string c = ClcExp[Ctr].ToString();
                        switch (c)
                        {
                            case "(":
                                IfLocPrn += 1;
                                break;
                            case ")":
                                IfLocPrn -= 1;
                                if (IfLocPrn == 0)
                                {
                                    if (Ctr < EndLoc)
                                    {
                                        SubBeg = BgnLoc;
                                        SubEnd = EndLoc;
                                    }
                                    else
                                    {
                                        SubBeg = BgnLoc + 1;
                                        SubEnd = EndLoc - 1;
                                    }
                                    IsContinue = true;
                                }
                                break;
                            default:
                                break;
                        }
                        if (IsContinue)
                        {
                            break;
                        }
                    }
                }
                else
                {
                    // A span without surrounding parentheses is evaluated as it stands.
                    SubBeg = BgnLoc;
                    SubEnd = EndLoc;
                }

                NxtCrt = ClcExp.Substring(SubBeg, SubEnd - SubBeg + 1).Trim();   // Copy the portion of code to be evaluated.
                IfThnFlg = false;

                if (ClcExp[BgnLoc].ToString() == "(")
                {
                    // Look for IF, THEN, and ELSE immediately prior to code snippet to make sure it is not intended to stand alone.
                    BldLin = "";
                    // The word before "(" is built right to left, skipping spaces, and the scan
                    // stops as soon as it reads IF, THEN or ELSE. In "x THEN(1+2)" it collects N,
                    // E, H and T and matches THEN. With no keyword the scan runs back to the start
                    // of the expression and IfThnFlg stays false.
                    for (Ctr = BgnLoc - 1; Ctr >= 0; Ctr--)
                    {
                        if (ClcExp[Ctr].ToString() != " ")
                        {
                            BldLin = ClcExp[Ctr] + BldLin;
                            if (BldLin.ToUpper() == "IF" || BldLin.ToUpper() == "THEN" || BldLin.ToUpper() == "ELSE")
                            {
                                IfThnFlg = true;
                                break;
                            }
                        }
                    }
                }

                // CHR163 markers must come in pairs, because each opening marker needs a closing
                // one for the Substring below.
                SlcLen = NxtCrt.IndexOf(GlobalValues.CHR163);
                while (SlcLen >= 0)
                {
                    // Date is required to be enclosed in the single-quote symbols and, when converted to an int, defines the specific date.
                    // Dates (if they are valid dates) are converted to an integer and readded to the calculation.
                    int endQuote = NxtCrt.IndexOf(GlobalValues.CHR163, SlcLen + 1);
                    DttStr = NxtCrt.Substring(SlcLen + 1, endQuote - SlcLen - 1);
                    if (MBDate.MbIsDate(DttStr))
                    {
                        // The quoted date and both of its marks are replaced by the day number.
                        NxtCrt = NxtCrt.Substring(0, Math.Min(NxtCrt.Length, SlcLen)) + MBDate.Date2Num(DttStr).ToString() + NxtCrt.Substring((endQuote + 1));
                    }
                    else
                    {
                        // Text between markers that is not a valid date is removed together with
                        // both markers.
                        NxtCrt = NxtCrt.Substring(0, Math.Min(NxtCrt.Length, SlcLen)) + NxtCrt.Substring((endQuote + 1));
                    }
                    SlcLen = NxtCrt.IndexOf(GlobalValues.CHR163);
                }

                // A CHR164 marker means string data is involved, so Rpt_Evl_Wrd evaluates the
                // snippet as text instead of numbers.
                if (NxtCrt.IndexOf(GlobalValues.CHR164) >= 0)
                {
                    // If any string constants are included in the calculation input, evaluate expression as a word (concatenation, not addition).
                    ClcOut = Rpt_Evl_Wrd(NxtCrt);
                }
                else
                {
                    // Remove currency symbols and comma separators
                    NxtCrt = NxtCrt.Replace(GlobalValues.CHR166, "");
                    // After this, a wrapped amount such as 1,234.50 is the plain 1234.50, ready
                    // for arithmetic.
                    NxtCrt = NxtCrt.Replace(",", "");

                    // Prepend 0 if first character is an operator
                    if ("=><".IndexOf(NxtCrt.Trim().Substring(0, Math.Min(NxtCrt.Trim().Length, 1))) >= 0)
                    { NxtCrt = "0" + NxtCrt; }

                    // Append 0 if last character is an operator
                    if ("=><".IndexOf(NxtCrt.Trim().Substring((NxtCrt.Trim().Length - Math.Min(NxtCrt.Trim().Length, 1)))) >= 0)
                    { NxtCrt = NxtCrt + "0"; }

                    // The padding above turns "=5" into "0=5" and "5>" into "5>0". It also turns
                    // an empty snippet into "0", because IndexOf of an empty string returns 0.
                    // These replacements then give empty-parenthesis comparisons fixed results:
                    // "()= 0" becomes the true "0=0", "()<> 0" the false "1=0", and an empty
                    // string literal becomes 0.
                    NxtCrt = NxtCrt.Replace("()= 0", "0=0");
                    NxtCrt = NxtCrt.Replace("()<> 0", "1=0");
                    NxtCrt = NxtCrt.Replace("\"\"", "0");

                    // When Str_Ins_Tbl finds one of "+", "-", "*" or "/", the snippet is
                    // calculated by Evaluate; otherwise it is treated as a comparison and handed
                    // to Compare.
                    if (MBString.Str_Ins_Tbl(1, NxtCrt, "+-*/") != -1)
                    {
                        // Calculate using math operations.
                        ClcOut = MBString.Evaluate(ref NxtCrt).ToString().Trim();
                    }
                    else
                    {
                        ClcOut = MBString.Compare(NxtCrt);
                    }
                }

                // Remove parentheses that are no longer needed
                if (ClcExp[BgnLoc].ToString() == "(" && ClcExp[EndLoc].ToString() == ")" && !IfThnFlg)
                {
                    // Outside a conditional, the whole span including its parentheses is replaced
                    // by the value. BrkLoc is set from SubBeg and the value's length, so the next
                    // operator search starts near the end of the inserted value.
                    ClcExp = ClcExp.Substring(0, Math.Min(ClcExp.Length, BgnLoc)) + ClcOut + ClcExp.Substring((EndLoc + 1));     // Remove quotes around low- and high-level calculated function(s)
                    BrkLoc = SubBeg + ClcOut.Length - 1;
                }
                else
                {
                    if (IfThnFlg)
                    {
                        // After IF, THEN or ELSE the "(" and ")" stay around the value; for
                        // example, IF(1=1) becomes IF( followed by the comparison result and a
                        // closing ")".
                        ClcExp = ClcExp.Substring(0, Math.Min(ClcExp.Length, ((BgnLoc + 1)))) + ClcOut + ClcExp.Substring(EndLoc);
                    }
                    else
                    {
                        ClcExp = ClcExp.Substring(0, Math.Min(ClcExp.Length, BgnLoc)) + ClcOut + ClcExp.Substring((EndLoc + 1));
                    }
                    // The next operator search begins just past the inserted value.
                    BrkLoc = SubBeg + ClcOut.Length;    // Evaluate next operand
                }
                OpsLoc = Rpt_Vld_Opr(ClcExp, BrkLoc);
            }
        }

        /// <summary>
        /// Replaces each name in the comma-separated FldStr, matched without regard to case, with
        /// the FldDta entry at the same 1-based position: the first name uses FldDta[1], the second
        /// FldDta[2], and FldDta[0] is never read. Each value is wrapped according to the field's
        /// type, so Rpt_Exp_Str can tell dates, numbers and text apart. A null FldDta leaves ClcExp
        /// unchanged.
        /// </summary>
        private static void Rpt_Rpc_Fld(ref string ClcExp, string FldStr, string[] FldDta, string BrkChr, string calcName, ref Controller drillDownController)
        {
            // Procedure will parse report format string and
            // replace 13-byte field names with field data.
            // Fields of type "MM/DD/YY" will be replaced with ~MM/DD/YY~
            // Fields of type "$#,##0.00" will be replaced with *0000000.00*
            // Numbers &equal; 0 will be replaced with blanks (Fields of those types only)

            if (FldDta == null) { return; }

            string TstFld = FldStr.ToLower();
            int Ctr = 0;
            string GotFld = string.Empty;
            DataFunctions.FldPrp FldPrp = default(DataFunctions.FldPrp);
            int BrkPnt = 0;
            string CalcFld = string.Empty;

            Ctr = 0;
            TstFld = FldStr.ToLower();
            // When a controller is supplied, record-number fields are handed to it before any text
            // is replaced.
            if (drillDownController != null)
            {
                CalcProcessing.ReplaceRecnumFields(drillDownController, FldStr, FldDta, calcName);
            }

            while (TstFld.Length > 0)
            {
                GotFld = MBString.Str_Nxt_Stx(ref TstFld, ",");
                Ctr += 1;
                BrkPnt = (ClcExp.ToLower().IndexOf(GotFld)) + 1;

                while (BrkPnt > 0)
                {
                    // A null entry is replaced with "" in the caller's array itself, so later
                    // calls see the empty string.
                    if (FldDta[Ctr] == null) { FldDta[Ctr] = ""; }
                    // A type is looked up only for names of the file.field form, with "." at index
                    // 6; any other name falls to the text branch.
                    if (GotFld.Length >= 7) 
                    {
                        if (GotFld[6].ToString() == ".")
                        {
                            DataFunctions.Dbs_Get_Prp(ref GotFld, ref FldPrp);
                            CalcFld = FldPrp.FldTyp;
                        }
                        else
                        {
                            CalcFld = "";
                        }
                    }
                    else
                    {
                        CalcFld = "";
                    }

                    switch (CalcFld)
                    {
                        // Dates are wrapped in CHR163 markers, and an empty date becomes an empty
                        // marker pair.
                        case "D":
                            {
                                if (FldDta[Ctr].Length == 0)
                                {
                                    CalcFld = GlobalValues.CHR163.ToString() + GlobalValues.CHR163.ToString();
                                }
                                else
                                {
                                    if (FldDta[Ctr].IndexOf(GlobalValues.CHR163) + 1 == 0)
                                    {
                                        CalcFld = GlobalValues.CHR163.ToString() + FldDta[Ctr] + GlobalValues.CHR163.ToString();
                                    }
                                }
                                break;
                            }
                        case "N":
                            {
                                // A value that Str_Num_Val reads as zero is written as "0" between
                                // break characters. Any other value keeps its original text,
                                // separators included, so 1,234.50 is inserted as it is between
                                // the break characters.
                                if (MBString.Str_Num_Val(FldDta[Ctr]) == 0)
                                {
                                    CalcFld = BrkChr + "0" + BrkChr;
                                }
                                else
                                {
                                    CalcFld = BrkChr + FldDta[Ctr] + BrkChr;
                                }
                                // The controller also receives each numeric field value under the
                                // calc name.
                                if (drillDownController != null)
                                {
                                    CalcProcessing.ReplaceFieldInCalcFieldData(drillDownController, GotFld, FldDta[Ctr], calcName);
                                }
                                break;
                            }
                        default:
                            {
                                // Image file fields carry the full path built by Rpt_Img_Pth
                                // instead of the bare file name, wrapped in CHR164 like other
                                // text.
                                if (GotFld.EndsWith("imgfle"))
                                {
                                    if (FldDta[Ctr].Length == 0)
                                    {
                                        CalcFld = GlobalValues.CHR164.ToString() + GlobalValues.CHR164.ToString();
                                    }
                                    else if (FldDta[Ctr].IndexOf(GlobalValues.CHR164) + 1 == 0)
                                    {
                                        CalcFld = GlobalValues.CHR164 + Rpt_Img_Pth(GotFld, FldDta[Ctr]) + GlobalValues.CHR164;
                                    }
                                }
                                else
                                {
                                    // Other text is wrapped in CHR164 markers; an empty value
                                    // becomes an empty pair, so the expression still holds a
                                    // string literal.
                                    if (FldDta[Ctr].Length == 0)
                                    {
                                        CalcFld = GlobalValues.CHR164.ToString() + GlobalValues.CHR164.ToString();
                                    }
                                    else if (FldDta[Ctr].IndexOf(GlobalValues.CHR164) + 1 == 0)
                                    {
                                        CalcFld = GlobalValues.CHR164 + FldDta[Ctr] + GlobalValues.CHR164;
                                    }
                                }
                                break;
                            }
                    }
                    // Splices CalcFld over the name: BrkPnt - 1 is the 0-based start of the match,
                    // and BrkPnt + GotFld.Length - 1 is the first character after it.
                    ClcExp = ClcExp.Substring(0, Math.Min(ClcExp.Length, ((BrkPnt - 1)))) + CalcFld + ClcExp.Substring((BrkPnt + GotFld.Length - 1));
                    // The next match is searched from the old position, which skips the inserted
                    // data when it is at least as long as the name. The search is case-insensitive,
                    // like the first one.
                    BrkPnt = (ClcExp.ToLower().IndexOf(GotFld, BrkPnt) + 1);
                }
            }
        }

        /// <summary>
        /// Same replacement with an empty calc name for drill-down recording.
        /// </summary>
        private static void Rpt_Rpc_Fld(ref string ClcExp, string FldStr, string[] FldDta, string BrkChr, ref Controller drillDownController)
        {
            Rpt_Rpc_Fld(ref ClcExp, FldStr, FldDta, BrkChr, "", ref drillDownController);
        }

        /// <summary>
        /// Same replacement without a controller, so no drill-down data is recorded.
        /// </summary>
        private static void Rpt_Rpc_Fld(ref string ClcExp, string FldStr, string[] FldDta, string BrkChr)
        {
            Controller drillDownController = null;
            Rpt_Rpc_Fld(ref ClcExp, FldStr, FldDta, BrkChr, "", ref drillDownController);
        }

        /// <summary>
        /// Uses an empty break character, so numeric data is inserted without markers, as in the
        /// final pass of Rpt_Evl_Str.
        /// </summary>
        private static void Rpt_Rpc_Fld(ref string ClcExp, string FldStr, string[] FldDta)
        {
        Controller drillDownController = null;
            Rpt_Rpc_Fld(ref ClcExp, FldStr, FldDta, "", "", ref drillDownController);
        }

        /// <summary>
        /// Resolves {name[T]} variable references, where T is D for a date, N for a number, P for a
        /// period, and S or * for text. Values come from GlobalValues.VarDta at the slot matching
        /// the name's place in the comma-separated GlobalValues.VarLst. When a period and year
        /// selection is set, the prddte date variable is refreshed from it first.
        /// </summary>
        private static void Rpt_Rpc_Var(ref string ClcExp)
        {

            string CrsVal = string.Empty;
            int EndBrk = 0;
            int BgnBrk = 0;
            int CrsPos = 0;
            int CrsEnd = 0;
            string VarNme = string.Empty;
            string VarTyp = string.Empty;
            string VarRes = string.Empty;

            if (ClcExp.IndexOf("{prddte[D]}") >= 0)
            {
                // Without a period and year selection, CrsVal stays empty and an empty date is
                // stored.
                if (ReportObjects.PeriodYearSelection1.Length > 0)
                {
                    // Calculate date (used for period) based on criteria (J19504).
                    int year;
                    int period;
                    GetPeriodAndYearFromCriteria(ReportObjects.PeriodYearSelection1, out period, out year);
                    var periodDate = GetCalendarDateForPeriod(year, period);
                    CrsVal = MBDate.FormatDate(periodDate);
                }
                if (GlobalValues.VarLst.IndexOf("prddte") >= 0)
                {
                    // The slot number is the count of commas before the name, plus 1. Example:
                    // VarLst "{a[N]},{prddte[D]}" has one comma before "prddte", so its value goes
                    // to VarDta[2].
                    CrsPos = MBString.Str_Ins_Cnt(GlobalValues.VarLst.Substring(0, Math.Min(GlobalValues.VarLst.Length, ((GlobalValues.VarLst.IndexOf("prddte") + 1)))), ",") + 1;
                    // Record replacement variable's data for report variable. One loop only.
                    if (GlobalValues.VarLst == "{prddte[D]}")
                    {
                        // When prddte is the only variable, VarDta is rebuilt with two entries so
                        // that slot 1 exists.
                        GlobalValues.VarDta = new string[2];
                        GlobalValues.VarDta[1] = CrsVal;
                    }
                    else
                    {
                        GlobalValues.VarDta[CrsPos] = CrsVal;
                    }
                }
            }

            BgnBrk = 1;

            // Each pass handles the variable whose "]}" comes first from BgnBrk onward; the loop
            // runs while any type tag remains.
            while (ClcExp.IndexOf("[D]") >= 0 || ClcExp.IndexOf("[N]") >= 0 || ClcExp.IndexOf("[P]") >= 0 || ClcExp.IndexOf("[S]") >= 0 || ClcExp.IndexOf("[*]") >= 0)
            {
                EndBrk = ClcExp.IndexOf("]}", BgnBrk);
                // Str_Ins_TbB locates the "{" before that "]}", and the name starts one character
                // after it. Example: in "{qty[N]}*2" the name starts at 1 and "[" is at 4, so
                // VarNme is "qty" and VarTyp is "N".
                BgnBrk = ((MBString.Str_Ins_TbB(EndBrk, ClcExp, "{")) + 1);
                CrsEnd = ClcExp.IndexOf("[", BgnBrk);
                VarNme = ClcExp.Substring(BgnBrk, CrsEnd - BgnBrk);
                VarTyp = ClcExp[CrsEnd + 1].ToString();

                if (VarTyp == "P")
                {
                    if (ReportObjects.PeriodYearSelection1.Length > 0)
                    {
                        // A period variable is replaced together with the comparison before it.
                        // The text before "{" is searched backward for "actper", or for "actprd"
                        // when that is absent. The 13-character file.field name starting seven
                        // characters earlier, plus the trimmed relation text after it, go to
                        // GetPeriodYearCriteria. The result replaces everything from that name
                        // through the "[P]}" that ends at CrsEnd + 3.
                        var tmpClcExp = ClcExp.Substring(0, Math.Min(ClcExp.Length, BgnBrk - 1));
                        int actperLoc = tmpClcExp.ToLower().LastIndexOf("actper");
                        if (actperLoc == -1)
                        {
                            actperLoc = tmpClcExp.ToLower().LastIndexOf("actprd");
                        }
                        var periodFileAndField = tmpClcExp.Substring(actperLoc - 7, 13);
                        var periodRelationName = tmpClcExp.Substring(actperLoc + 6).Trim();
                        var periodCriteria = GetPeriodYearCriteria(periodFileAndField, periodRelationName, ReportObjects.PeriodYearSelection1);
                        ClcExp = ClcExp.Substring(0, Math.Min(ClcExp.Length, ((actperLoc - 7)))) + periodCriteria + ClcExp.Substring((CrsEnd + 4));
                    }
                    else
                    {
                        // Without a selection, the number comes from each visible selection slot,
                        // 1 to 15, whose data field ends in "actper", and it replaces the
                        // {name[P]} reference.
                        for (Int16 Ctr = 1; Ctr <= 15; Ctr++)
                        {
                            if (ReportObjects.DataField1[Ctr].EndsWith("actper") && ReportObjects.IsVisible1[Ctr])
                            {
                                ClcExp = ClcExp.Substring(0, Math.Min(ClcExp.Length, ((BgnBrk - 1)))) + MBString.Str_Num_Val(ReportObjects.Selection1[Ctr]).ToString() + ClcExp.Substring((CrsEnd + 4));
                            }
                        }
                    }
                }

                // VarNme is looked up as plain text in VarLst, and the comma count before it gives
                // its VarDta slot, as for prddte.
                if (GlobalValues.VarLst.IndexOf(VarNme) >= 0)
                {
                    CrsPos = MBString.Str_Ins_Cnt(GlobalValues.VarLst.Substring(0, Math.Min(GlobalValues.VarLst.Length, ((GlobalValues.VarLst.IndexOf(VarNme) + 1)))), ",") + 1;
                    switch (VarTyp)
                    {
                        case "P":
                            {
                                break;
                            }
                        case "D":
                            {
                                // Date values are wrapped in CHR163 and numbers are inserted bare
                                // through Str_Num_Val. The S and * types fall to the default
                                // branch and are wrapped in CHR164.
                                VarRes = GlobalValues.CHR163.ToString() + GlobalValues.VarDta[CrsPos] + GlobalValues.CHR163.ToString();
                                break;
                            }
                        case "N":
                            {
                                VarRes = MBString.Str_Num_Val(GlobalValues.VarDta[CrsPos]).ToString();
                                break;
                            }
                        default:
                            {
                                VarRes = GlobalValues.CHR164.ToString() + GlobalValues.VarDta[CrsPos] + GlobalValues.CHR164.ToString();
                                break;
                            }
                    }

                    if (VarNme.Length != 0)
                    {
                        while (ClcExp.IndexOf(VarNme) >= 0)
                        {
                            // Each pass replaces one "{name[T]}": removal starts one character
                            // before the name, on the "{", and also takes the four characters
                            // "[T]}" after it. Every use of the same name receives this one value.
                            ClcExp = ClcExp.Substring(0, Math.Min(ClcExp.Length, ((ClcExp.IndexOf(VarNme) + 1 - 2)))) + VarRes + ClcExp.Substring((ClcExp.IndexOf(VarNme) + 1 + VarNme.Length + 3));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Adds up the widths of the listed report lines and passes the total to Rpt_Pge_Fed.
        /// LinNum is a comma-separated list of indexes into RptLns, and each line's width is read
        /// from its tab-separated fields with Str_Nxt_Str index 3. For "2,5", the widths of
        /// RptLns[2] and RptLns[5] are summed.
        /// </summary>
        public static void Rpt_Wid_Orp(string LinNum, string[] RptLns, string RptHdr, ref string DtlTxt, ref Int32 TxtHgt)
        {
            int CmpLin = 0;
            string CurLin = string.Empty;
            int RowWid = 0;

            while (LinNum.Length > 0)
            {
                CmpLin = (int)(MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref LinNum, ",")));
                CurLin = RptLns[CmpLin];
                RowWid += (int)(MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref CurLin, "\t")));
            }

            Rpt_Pge_Fed(RowWid, RptHdr, ref DtlTxt, ref TxtHgt);
        }

        /// <summary>
        /// Wraps Txt into lines no longer than Sze, breaking at the character Ech, and cuts the
        /// result to two lines when more are produced. Only the first character of Ech is compared,
        /// so Ech must not be empty.
        /// </summary>
        public static void Rpt_Sze_Txt(Int32 Sze, ref string Txt, string Ech)
        {
            // Procedure will break memo into lines of specified
            // maximum character length.
            string Orp = string.Empty;
            string Nxt = string.Empty;
            int PrnLoc = 0;
            string NfdStr = string.Empty;

            Orp = Txt;
            while (Orp.Length > 0)
            {
                // Input lines are taken in turn. The remainder of an over-long line is pushed back
                // in front of the rest, joined by Ech, so it merges with the next line.
                Nxt = MBString.Str_Nxt_Str(1, ref Orp, GlobalValues.CrtLnf);
                if (Nxt.Length > Sze)
                {
                    PrnLoc = Nxt.Length;
                    // PrnLoc walks back until it is within Sze and points at Ech. Example: with
                    // Sze 10, Ech " " and "hello big world", PrnLoc stops at 10 because character
                    // 10 is the space. "hello big" is output and "world" is pushed back. If no Ech
                    // is found, PrnLoc ends at 1.
                    while (PrnLoc > 1 && (PrnLoc > Sze || Nxt.Substring(PrnLoc - 1)[0] != Ech[0]))
                    {
                        PrnLoc -= 1;
                    }
                    if (PrnLoc > 1)
                    {
                        // The Ech character at PrnLoc is dropped: the output ends before it and
                        // the remainder starts after it.
                        NfdStr += Nxt.Substring(0, Math.Min(Nxt.Length, ((PrnLoc - 1)))) + GlobalValues.CrtLnf;
                        Orp = Nxt.Substring(((PrnLoc))) + Ech + Orp;
                    }
                    else
                    {
                        // If there's a decimal or comma in the data, the above procedure fails. Break off the data at the first space or, failing that, at the character length.
                        for (int Ctr = Sze; Ctr >= 1; Ctr--)
                        {
                            if (Nxt[Ctr - 1].ToString() == " ")
                            {
                                PrnLoc = Ctr;
                                break;
                            }
                        }
                        // With no space found, PrnLoc is still 1, and the line is broken at Sze.
                        if (PrnLoc > 1 || Sze < 1)
                        {
                            NfdStr += Nxt.Substring(0, Math.Min(Nxt.Length, ((PrnLoc - 1)))) + GlobalValues.CrtLnf;
                            Orp = Nxt.Substring(((PrnLoc))) + Ech + Orp;
                        }
                        else
                        {
                            // No space lies within Sze, so the line is cut at exactly Sze
                            // characters.
                            NfdStr += Nxt.Substring(0, Sze) + GlobalValues.CrtLnf;
                            Orp = Nxt.Substring(Sze) + Ech + Orp;
                        }
                    }
                }
                else
                {
                    NfdStr += Nxt + GlobalValues.CrtLnf;
                }
            }

            // With more than one line break, only the text up to the first two carriage returns is
            // kept, ending in "...". Otherwise all wrapped text is returned, each line ending in
            // CrtLnf.
            if (MBString.Str_Ins_Cnt(NfdStr, GlobalValues.CrtLnf) > 1)
            {
                Txt = MBString.Str_Nxt_Str(1, ref NfdStr, "\r") + "\r";
                Txt = Txt + MBString.Str_Nxt_Str(1, ref NfdStr, "\r") + "...";
            }
            else
            {
                Txt = NfdStr;
            }
        }

        /// <summary>
        /// Returns the index in ObjDta of the first Detail element whose Row equals PagNum. When
        /// nothing matches the result is 0, the same as a match at index 0.
        /// </summary>
        public static int Rpt_Fnd_Det(int PagNum, List<PageObject> ObjDta)
        {
            // Procedure will accept a page number as input
            // and output the beginning detail line of the
            // selected page.

            int FndPag = 0;

            for (Int32 Ctr = 0; Ctr < ObjDta.Count; Ctr++)
            {
                if (ObjDta[Ctr].Type == PageObject.eElementType.Detail && ObjDta[Ctr].Row == PagNum)
                {
                    FndPag = (Int32)Ctr;
                    break;
                }
            }

            return FndPag;
        }

        /// <summary>
        /// Formats NumStr with a .NET custom numeric format built from the picture in FmtStr,
        /// right-aligned to the picture's length. Every character after the picture's "." becomes
        /// "0", so all decimal places print, and the rewritten picture is also returned through
        /// FmtStr. Example: "###0.##" becomes "###0.00", and "5" formats as "5.00", padded to "
        /// 5.00".
        /// </summary>
        public static string FUsing(string NumStr, ref string FmtStr)
        {
            // This procedure will format a number as PICTURE clause would in
            // Clarion's PRNFILE programs.

            string NumTam = string.Empty;
            int DelLoc = 0;

            string tmpFmtStr = FmtStr;
            // DelLoc is the 1-based position of ".", so it is also the length of the picture up to
            // and including the dot.
            DelLoc = tmpFmtStr.IndexOf('.') + 1;     // Locate decimal point in picture

            if (DelLoc > 0)
            {
                FmtStr = tmpFmtStr.Substring(0, Math.Min(tmpFmtStr.Length, DelLoc)) + new string('0', (FmtStr.Length - DelLoc));
            }

            NumTam = MBString.Str_Num_Exp(NumStr).ToString(FmtStr);

            if (NumTam.Length < FmtStr.Length)      // Right-align to match picture
            {
                NumTam = new string(' ', FmtStr.Length - NumTam.Length) + NumTam;
            }

            return NumTam;
        }

        /// <summary>
        /// Walks the first RptObj page objects and looks at text and wrapped-text objects whose
        /// trimmed text is a 13-character field name. A direct database field is added to FldStr
        /// and TblStr through Rpt_Add_Fld when its file appears in FdTbNm. For a calc field, its
        /// expression in ClcFld is searched for embedded queries and file.field names. Numeric
        /// database fields also get a default display format when none is set.
        /// </summary>
        public static void Rpt_Fld_Chk(List<PageObject> ObjPrp, int RptObj, ref string FldStr, ref string TblStr, string ClcFld, ref string FdTbNm)
        {
            // Add in missing field and file names to report structure

            string RefFld = string.Empty;
            string RefFle = string.Empty;
            int StrPos = 0;
            string SqlFld = string.Empty;
            string ClcOrp = string.Empty;
            string NxtOrd = string.Empty;
            DataFunctions.FldPrp PrpFld = default(DataFunctions.FldPrp);
            StringBuilder LocOrb = new StringBuilder();     // Sort order stack used for adding parent tables to report specifications

            LocOrb.Append(string.Empty);

            // CHR165 marks display names inside ClcFld, so the text goes through
            // StripOutDisplayedName before names are matched.
            if (ClcFld.Contains(GlobalValues.CHR165))
            {
                ClcFld = StripOutDisplayedName(ClcFld);
            }

            for (int i = 0; i < RptObj; i++)
            {
                // Procedure will check for missing fields that
                // are either direct datafiles or calc fields.

                if (ObjPrp[i].Type == PageObject.eElementType.TextField || ObjPrp[i].Type == PageObject.eElementType.WrappedText)
                {
                    if (ObjPrp[i].Text.Trim().Length == 13)
                    {
                        RefFld = ObjPrp[i].Text.Trim().ToLower();
                        if (CBFunctions.Dbs_Vld_Fld(RefFld) != 0)
                        {
                            DataFunctions.Dbs_Get_Prp(ref RefFld, ref PrpFld);
                            // Add formatting if none exists.
                            if (PrpFld.FldTyp == "N" && PrpFld.FldDec > 1 && PrpFld.FldDec != 3 && ObjPrp[i].Format == "")
                            {
                                 // Only numeric fields with more than one decimal place, other
                                 // than three, and no format get one; for two decimals the format
                                 // is "#,###,###,##0.00".
                                 ObjPrp[i].Format = "#,###,###,##0." + new string('0', PrpFld.FldDec);
                            }
                            RefFle = RefFld.Substring(0, Math.Min(RefFld.Length, 6)).ToLower();

                            // The field's six-character file prefix must appear in FdTbNm before
                            // the field is added.
                            if (FdTbNm.ToLower().IndexOf(RefFle) >= 0)
                            {
                                Rpt_Add_Fld(RefFld, ref FldStr, ref TblStr);
                            }
                        }
                        else if (RefFld[6].ToString() == "^" || RefFld[6].ToString() == "`")
                        {
                            // Calc names have "^" or "`" at index 6 and are looked up in ClcFld
                            // without regard to case.
                            if (ClcFld.ToLower().IndexOf(RefFld.ToLower()) >= 0)
                            {
                                // Skipping 14 characters passes the 13-character name and the tab
                                // after it. One more tab-delimited token is dropped, and the next
                                // one is the expression.
                                ClcOrp = ClcFld.Substring(((ClcFld.ToLower().IndexOf(RefFld.ToLower()) + 14)));
                                MBString.Str_Nxt_Stx(ref ClcOrp, "\t");
                                var ClcBrk = MBString.Str_Nxt_Stx(ref ClcOrp, "\t").Trim();
                                LocOrb = new StringBuilder("");

                                // If the field is a Select statement, evalute Sage fields from within. Added for J23705.
                                while (ClcBrk.ToUpper().IndexOf("[SELECT") >= 0)
                                {
                                    // Text before a query is kept for the later name scan only
                                    // when the query starts at index 13 or later.
                                    if (ClcBrk.ToUpper().IndexOf("[SELECT") + 1 > 13)
                                    {
                                        LocOrb.Append(ClcBrk.Substring(0, Math.Min(ClcBrk.Length, ClcBrk.ToUpper().IndexOf("[SELECT"))) + " ");
                                    }
                                    ClcBrk = ClcBrk.Substring(ClcBrk.ToUpper().IndexOf("[SELECT"));
                                    // StrPos is the 1-based position of a "]". When the character
                                    // two before it is "[", that "]" closes a one-letter tag such
                                    // as "[D]", and the search moves to the next "]". Example: in
                                    // "[SELECT x FROM t WHERE y={v[D]}]" the first "]" follows
                                    // "[D", and the second, after "}", ends the query.
                                    StrPos = ClcBrk.IndexOf(']') + 1;
                                    while (ClcBrk[StrPos - 3].ToString() == "[")
                                    {
                                        StrPos = ClcBrk.IndexOf("]", Math.Min(ClcBrk.Length, StrPos)) + 1;
                                    }
                                    // The whole bracketed query goes to Rpt_Sql_Fld, which can
                                    // update RefFld, FldStr and TblStr. Scanning resumes one
                                    // character after its closing "]".
                                    SqlFld = ClcBrk.Substring(0, Math.Min(ClcBrk.Length, StrPos));
                                    Rpt_Sql_Fld(SqlFld, ref RefFld, ref FldStr, ref TblStr, FdTbNm);

                                    ClcBrk = ClcBrk.Substring((Math.Min(ClcBrk.Length, ((StrPos + 1)))));
                                }
                                // The kept text is appended to whatever follows the last query, so
                                // the file.field scan below covers it too.
                                if (LocOrb.ToString().Length != 0)
                                {
                                    ClcBrk += LocOrb.ToString();
                                    LocOrb = new StringBuilder("");
                                }

                                // Check for actfle and inifle fields
                                while (ClcBrk.Length > 0)
                                {
                                    // Splits at each "."; the last six characters before the dot
                                    // and the first six after it form a candidate name. Example:
                                    // "qty*tkfprt.prcamt" yields "tkfprt.prcamt", which is added
                                    // when tkfprt is in FdTbNm and the name is a valid database
                                    // field. Both sides need more than five characters.
                                    NxtOrd = MBString.Str_Nxt_Stx(ref ClcBrk, ".");
                                    if (NxtOrd.Length > 5 && ClcBrk.Length > 5)
                                    {
                                        RefFld = NxtOrd.Substring(((NxtOrd.Length - Math.Min(NxtOrd.Length, 6)))) + "." + ClcBrk.Substring(0, Math.Min(ClcBrk.Length, 6));
                                        RefFle = RefFld.Substring(0, Math.Min(RefFld.Length, 6)).ToLower();
                                        if (FdTbNm.ToLower().IndexOf(RefFle) >= 0 && CBFunctions.Dbs_Vld_Fld(RefFld) != 0)
                                        {
                                            Rpt_Add_Fld(RefFld, ref FldStr, ref TblStr);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
    }
}
