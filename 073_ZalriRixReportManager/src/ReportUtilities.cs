/*
 * Holds report settings and the current page collection in static fields of the partial class, so
 * every caller in the process shares one report state, and builds SQL filter and ordering text
 * from a report definition file and the user's selection rows. Rpt_Cst_Sql reads the field, group
 * and sort lines from the report file into GlobalValues, then calls Rpt_Whr_Rpt. Rpt_Whr_Rpt
 * matches each comma-separated name in the data list against up to 15 criteria rows in
 * ReportObjects. For each match it appends a SQL condition to the where text and a readable
 * description to GlobalValues.RepSel. Rpt_Add_Fld, Rpt_Sql_Fld and Rpt_Fix_Dte are string helpers
 * that collect field and table names and rewrite marked date tokens.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ZalriRix.DateUtilities;
using ZalriRix.DB;
using ZalriRix.FileUtilities;
using ZalriRix.PathUtilities;
using ZalriRix.StringUtilities;

namespace ZalriRix.ReportManager { 
public partial class ReportUtilities
{
    #region Public Fields

    /// <summary>
    /// One Graphics instance shared by every caller through a public static field.
    /// </summary>
    public static Graphics _previewGraphics;

    #endregion

    #region Report Options
    /// <summary>
    /// The report options below are plain static flags, so a value set here stays in effect for
    /// every later report until it is set again.
    /// </summary>
    public static void SetHasInvalidFont(bool hasInvalidFont)
    {
        _hasInvalidFont = hasInvalidFont;
    }

    public static bool GetHasInvalidFont()
    {
        return _hasInvalidFont;
    }

    public static void SetDollarRounding(bool dollarRounding)
    {
        _dollarRounding = dollarRounding;
    }

    public static bool GetDollarRounding()
    {
        return _dollarRounding;
    }


    public static void SetParenthesisFormatting(bool parenthesisFormatting)
    {
       _parenthesisFormatting = parenthesisFormatting;
    }

    public static bool GetParenthesisFormatting()
    {
       return _parenthesisFormatting;
    }

    public static void SetReportVersion(Int32 version)
    {
        _reportVersion = version;
    }

    /// <summary>
    /// Reads the version from the current page collection, not from the value SetReportVersion
    /// stores, so it reflects the last SetReportPages or ResetReportFile call.
    /// </summary>
    public static Int32 GetReportVersion()
    {
        return _reportPages.Version;
    }

    #endregion

    #region Report Pages

        public static ReportPages GetPageCollection()
        {
            return ReportUtilities._reportPages;
        }

       public static System.Collections.Generic.List<ReportRows> GetReportPages()
    {
       return ReportUtilities._reportPages.AllPages;
    }

    /// <summary>
    /// Replaces the shared page collection and copies its Version into _reportVersion so the two
    /// stay in step; a null argument throws when Version is read.
    /// </summary>
    public static void SetReportPages(ReportPages pages)
    {
       ReportUtilities._reportPages = pages;
       _reportVersion = pages.Version;
    }

    /// <summary>
    /// Starts a fresh report by installing an empty page collection and rewinding the last-printed
    /// page counter to 0, so the next print begins from the first page.
    /// </summary>
    public static void ResetReportFile()
    {
        _reportPages = null;
        _reportPages = new ReportPages();
        _lastPagePrinted = 0;
    }

    public static void ResetLastPagePrinted()
    {
        _lastPagePrinted = 0;
    }

#endregion

    #region Security

    /// <summary>
    /// Loads ScrLst for GlobalValues.strUserID, so the user id must be set before this is called;
    /// calling it again reloads the list for whichever user is current.
    /// </summary>
    public static void SetFieldSecurity()
    {
        ScrLst = DataFunctions.Dbs_Scr_Lst(GlobalValues.strUserID);
    }

    #endregion
    #region Reporting

    /// <summary>
    /// Adds FldNme to the comma-separated FldStr when it is not already there, and adds its first
    /// six characters to TblStr as a table prefix when that prefix is not already there. For
    /// example, with both lists empty, "abcdef.ghijkl" gives FldStr "abcdef.ghijkl" and TblStr
    /// "abcdef". The presence test is a substring search, so a name contained in a longer listed
    /// name counts as present.
    /// </summary>
    private static void Rpt_Add_Fld(string FldNme , ref string FldStr , ref string TblStr)
    {
        // IndexOf + 1 == 0 means not found; the field test lowercases both sides, so it ignores
        // case.
        if (FldStr.ToLower().IndexOf(FldNme.ToLower()) + 1 == 0)
        {
            if (FldStr.Length > 0)
            {
                FldStr = FldStr + "," + FldNme;
            }
            else
            {
                FldStr = FldNme;
            }
            // Unlike the field test, this prefix test compares case-sensitively, and a name
            // shorter than six characters uses the whole name as its prefix.
            if (TblStr.IndexOf(FldNme.Substring(0 , Math.Min(FldNme.Length , 6))) + 1 == 0)
            {
                if (TblStr.Length > 0)
                {
                    TblStr = TblStr + "," + FldNme.Substring(0, Math.Min(FldNme.Length, 6));
                }
                else
                {
                    TblStr = FldNme.Substring(0 , Math.Min(FldNme.Length, 6));
                }
            }
        }
    }

    /// <summary>
    /// Reads header lines at fixed positions from the report file, builds the where text through
    /// Rpt_Whr_Rpt, then sets NewSql to " Where ..." followed by an Order By of the group and sort
    /// fields. With RepWhr "A = 1", RepGrp "G" and RepSrt "S", NewSql becomes " Where A = 1 Order
    /// By G,S". When RepWhr is empty, the incoming NewSql is kept and the Order By is appended to
    /// it.
    /// </summary>
    public static void Rpt_Cst_Sql(string DtaLst, ref string NewSql, bool bFixedRepSel)
    {
        String Tmpstr = String.Empty;
        String Sq1 = String.Empty;
        String Sq2 = String.Empty;
        String FldNme = String.Empty;
        String FldStr = String.Empty;
        String TblStr = String.Empty;

        GenReader ReportFile = new GenReader(PathHelper.GetReportPath(GlobalValues.RptFnm));

        Tmpstr = ReportFile.ReadLine();
        if (Tmpstr.IndexOf("[Version") >= 0)
        {
            Tmpstr = ReportFile.ReadLine();
        }

        Tmpstr = ReportFile.ReadLine();
        Tmpstr = ReportFile.ReadLine();
        Tmpstr = ReportFile.ReadLine();
        GlobalValues.RepFld = ReportFile.ReadLine();
        Tmpstr = ReportFile.ReadLine();
        Tmpstr = ReportFile.ReadLine();
        GlobalValues.RepGrp = ReportFile.ReadLine();
        GlobalValues.RepSrt = ReportFile.ReadLine();

        // The reader is only needed for these header lines, so it is disposed before the where
        // clause is built.
        ReportFile.Dispose();
        // A nonzero result stops the method before NewSql is changed; the Rpt_Whr_Rpt shown here
        // either returns 0 or throws.
        if (Rpt_Whr_Rpt(DtaLst , ref GlobalValues.RepWhr, bFixedRepSel) != 0)
        {
            return;
        }

        if (GlobalValues.RepWhr.Length != 0)
        {
            NewSql = " Where " + GlobalValues.RepWhr;
        }

        // Group fields come first and sort fields follow after a comma, so grouping takes
        // precedence in the ordering; with only sort fields, they alone form the Order By.
        if (GlobalValues.RepGrp.Length != 0)
        {
            NewSql = NewSql + " Order By " + GlobalValues.RepGrp;
            if (GlobalValues.RepSrt.Length != 0)
            {
                NewSql = NewSql + "," + GlobalValues.RepSrt;
            }
        }
        else
        {
            if (GlobalValues.RepSrt.Length != 0)
            {
                NewSql = NewSql + " Order By " + GlobalValues.RepSrt;
            }
        }

    }

    /// <summary>
    /// Convenience overload that passes bFixedRepSel as false, so GlobalValues.RepSel is cleared
    /// and rebuilt.
    /// </summary>
    public static void Rpt_Cst_Sql(string DtaLst , ref string NewSql)
    {
        Rpt_Cst_Sql(DtaLst, ref NewSql, false);

    }

    /// <summary>
    /// Scans the text after the first "WHERE" in ClcStr, token by token on spaces. Whenever a token
    /// is a comparison operator, the next token is taken as a candidate field reference. The loop
    /// ends only when StrToUse becomes empty, so it relies on Str_Nxt_Stx removing each token it
    /// returns. Only the operand to the right of an operator is examined.
    /// </summary>
    private static void Rpt_Sql_Fld(String ClcStr , ref string FldNme , ref string FldStr , ref string TblStr , string FdTbNm)
    {
       
        String StrToUse = String.Empty;
        String ComOpr= String.Empty;
	    String TblNme= String.Empty;
        if (ClcStr.ToUpper().IndexOf("WHERE") >= 0)
        {
            StrToUse = ClcStr.Substring(ClcStr.ToUpper().IndexOf("WHERE") + 5);
            while (StrToUse.Length > 0)
            {
                ComOpr = MBString.Str_Nxt_Stx(ref StrToUse, " ");

                if (ComOpr == "=" || ComOpr == ">" || ComOpr == "<" || ComOpr == ">=" || ComOpr == "<=" || ComOpr == "<>" || ComOpr == "=>" || ComOpr == "=<")
                {
                    FldNme = MBString.Str_Nxt_Stx(ref StrToUse, " ").ToLower();
                    // Normalises a "}]" ending to "}" so that bracketed references pass the shape
                    // test below.
                    FldNme = FldNme.Replace("}]", "}");
                    // An accepted token is exactly 15 characters: a brace, six characters, a dot
                    // at index 7, six characters and a closing brace, for example
                    // "{abcdef.ghijkl}". The inner 13 characters become FldNme.
                    if (FldNme.Length == 15)
                    {
                        if (FldNme.StartsWith("{") && FldNme.EndsWith("}"))
                        {
                            if (FldNme[7].ToString() == ".")
                            {
                                FldNme = FldNme.Substring(1, 13);
                                // The field is added only if Dbs_Vld_Fld returns nonzero and its
                                // six-character table prefix appears in FdTbNm. FldNme is passed
                                // by ref, so it keeps the last token parsed even when that token
                                // is rejected.
                                if (CBFunctions.Dbs_Vld_Fld(FldNme) != 0)
                                {
                                    TblNme = FldNme.Substring(0 , Math.Min(FldNme.Length , 6)).ToLower();
                                    if (FdTbNm.ToLower().IndexOf(TblNme) >= 0)
                                    {
                                        Rpt_Add_Fld (FldNme , ref FldStr , ref TblStr);
                                    }
                                }
                            }

                        }

                    }

                }

            }

        }

    }

    /// <summary>
    /// Builds RptWhr as SQL condition text, and unless bFixedRepSel is set, builds
    /// GlobalValues.RepSel as a readable description. For each comma-separated name in DtaLst it
    /// walks criteria rows 1 to 15 of the 1-based ReportObjects arrays and stops at the first empty
    /// DataField1. Rows whose field matches the name emit one condition, joined by the row's AndOr
    /// and wrapped in its OpenParen and CloseParen. SrhLmt1, SrhLmt2, RelOpr and RexOpr are not
    /// reset between rows.
    /// </summary>
    public static Int32 Rpt_Whr_Rpt(string DtaLst, ref string RptWhr, bool bFixedRepSel)
    {
        DataFunctions.FldPrp FldRcd= new DataFunctions.FldPrp();
        String DtaTxt= String.Empty;
        String DbfNme= String.Empty;
        String TmpStr= String.Empty;
        String SrhLmt1= String.Empty;
        String SrhLmt2= String.Empty;
        String RelOpr= String.Empty;
        String RexOpr = String.Empty;
	    // The where text is always rebuilt from empty, whatever the caller passed in.
	    RptWhr = "";
        bool PeriodYearCheck = false;

        // With bFixedRepSel set, RepSel keeps the caller's text and nothing below appends to it.
        if (!bFixedRepSel)
        {
            GlobalValues.RepSel = "";
        }
        while (DtaLst.Length > 0)
        {
            DbfNme = MBString.Str_Nxt_Stx(ref DtaLst, ",");
            for (Int32 i = 1; i <= 15; i++)
            {
                DtaTxt = ReportObjects.DataField1[i];
                if (DtaTxt == null || DtaTxt.Length == 0)
                {
                    break;
                }
                // Dbs_Get_Prp fills FldRcd with the field's type, length and descriptions. It
                // takes DtaTxt by ref, so the name compared and emitted below is whatever it
                // leaves there.
                DataFunctions.Dbs_Get_Prp(ref DtaTxt, ref FldRcd);
                PeriodYearCheck = DataFunctions.IsPeriodTableDotField(DtaTxt);

                if (DtaTxt.ToLower() == DbfNme.ToLower())
                {
                    switch (ReportObjects.WhereType[i])
                    {
                        // Checked rows always search for "1". Not Checked and both zero tests
                        // always search for "0", so these rows always produce a condition.
                        case "Checked":
                            {
                                SrhLmt1 = "1";
                                break;
                            }

                        case "Not Checked":
                        case "= Zero":
                        case "<> Zero":
                            {
                                SrhLmt1 = "0";
                                break;
                            }

                        default:
                            {
                                if (PeriodYearCheck)
                                {
                                    SrhLmt1 = ReportObjects.PeriodYearSelection1;
                                    SrhLmt2 = ReportObjects.PeriodYearSelection2;
                                }
                                else
                                {
                                    SrhLmt1 = ReportObjects.Selection1[i].Trim();
                                    SrhLmt2 = ReportObjects.Selection2[i].Trim();
                                }
                                break;
                            }
                    }
                    // A period-year field with no first limit defaults to
                    // SetPeriodYearSelection(1) through SetPeriodYearSelection(12). The defaults
                    // are written back into ReportObjects so later rows and the period helpers see
                    // them. Report files named "06010471.RPF" skip this default.
                    if (SrhLmt1.Length == 0 && GlobalValues.RptFnm.ToUpper() != "06010471.RPF")
                    {
                        if (PeriodYearCheck)
                        {
                            ReportObjects.PeriodYearSelection1 = SetPeriodYearSelection(1);
                            ReportObjects.PeriodYearSelection2 = SetPeriodYearSelection(12);
                            SrhLmt1 = ReportObjects.PeriodYearSelection1;
                            SrhLmt2 = ReportObjects.PeriodYearSelection2;
                        }
                    }
                    // && binds tighter than ||, so a row is emitted when SrhLmt1 is non-empty, or
                    // when the second limit is visible and non-empty.
                    if (SrhLmt1.Length > 0 || ReportObjects.IsVisible2[i] && SrhLmt2.Length > 0)
                    {
                        // Only rows after the first take their And/Or connector from AndOr[i].
                        if (i > 1)
                        {
                            RexOpr = " " + ReportObjects.AndOr[i] + " ";
                        }
                        switch (ReportObjects.WhereType[i])
                        {
                            case "Equal":
                            case "Checked":
                            case "Not Checked":
                                {
                                    RelOpr = " = ";
                                    break;
                                }

                            case "Greater":
                                {
                                    RelOpr = " > ";
                                    break;
                                }

                            case "Less":
                                {
                                    RelOpr = " < ";
                                    break;
                                }

                            case "Greater or =":
                                {
                                    RelOpr = " >= ";
                                    break;
                                }

                            case "Less or =":
                                {
                                    RelOpr = " <= ";
                                    break;
                                }

                            case "Not equal":
                                {
                                    RelOpr = " <> ";
                                    break;
                                }
                        }
                        // The connector is dropped while RptWhr is still empty, so the text never
                        // starts with And or Or.
                        if (RptWhr.Length == 0)
                        {
                            RexOpr = "";
                        }
                        // The readable description uses the user-defined or localized field
                        // description when one exists, instead of the raw field name.
                        var FldDsc = GetUserDefOrLocalizedDataIfExists(FldRcd.FldDsc, FldRcd.UsrDsc, FldRcd.CanDsc);

                        switch (ReportObjects.WhereType[i])
                        {
                            case "Equal":
                            case "Greater":
                            case "Less":
                            case "Greater or =":
                            case "Less or =":
                            case "Not equal":
                            case "Checked":
                            case "Not Checked":
                                {
                                    // Character-like types pad SrhLmt1 with spaces to FldLen and
                                    // compare the upper-cased field with the upper-cased literal
                                    // plus one extra space inside the quotes. With FldLen 5 and
                                    // "ab", the condition is Upper(f) = 'AB    ' (the padded value
                                    // plus one space). A type outside the cases listed here adds
                                    // nothing for these where types.
                                    switch (FldRcd.FldTyp)
                                    {
                                        case "C":
                                        case "P":
                                        case "T":
                                        case "Z":
                                        case "R":
                                        case "I":
                                        case "S":
                                        case "G":
                                            {
                                                if (SrhLmt1.Length < FldRcd.FldLen)
                                                {
                                                    SrhLmt1 = SrhLmt1 + new string(' ',FldRcd.FldLen - SrhLmt1.Length);
                                                }
                                                RptWhr = RptWhr + RexOpr + ReportObjects.OpenParen[i] + "Upper(" + DtaTxt + ")" + RelOpr + "'" + SrhLmt1.ToUpper() + " '" + ReportObjects.CloseParen[i];
                                                if (bFixedRepSel == false)
                                                {
                                                    GlobalValues.RepSel = GlobalValues.RepSel + RexOpr.ToLower() + ReportObjects.OpenParen[i] + FldDsc + RelOpr + "'" + SrhLmt1 + "'" + ReportObjects.CloseParen[i];
                                                }
                                                break;
                                            }

                                        // Logical fields compare only the first character of the
                                        // limit, upper-cased, followed by a space.
                                        case "Y":
                                            {
                                                RptWhr = RptWhr + RexOpr + ReportObjects.OpenParen[i] + DtaTxt + RelOpr + "'" + SrhLmt1.Substring(0, Math.Min(SrhLmt1.Length, 1)).ToUpper() + " '" + ReportObjects.CloseParen[i];
                                                if (bFixedRepSel == false)
                                                {
                                                    GlobalValues.RepSel = GlobalValues.RepSel + RexOpr.ToLower() + ReportObjects.OpenParen[i] + FldDsc + RelOpr + SrhLmt1.Substring(0 , Math.Min(SrhLmt1.Length , 1)).ToUpper() + "'" + ReportObjects.CloseParen[i];
                                                }
                                                break;
                                            }

                                        // Dates are written between '#' characters exactly as the
                                        // user typed them, with no padding or case change.
                                        case "D":
                                            {
                                                RptWhr = RptWhr + RexOpr + ReportObjects.OpenParen[i] + DtaTxt + RelOpr + '#' + SrhLmt1 + '#' + ReportObjects.CloseParen[i];
                                                if (bFixedRepSel == false)
                                                {
                                                    GlobalValues.RepSel = GlobalValues.RepSel + RexOpr.ToLower() + ReportObjects.OpenParen[i] + FldDsc + RelOpr + SrhLmt1 + ReportObjects.CloseParen[i];
                                                }
                                                break;
                                            }

                                        // For period-year numeric fields, the connector is forced
                                        // to " And " whenever RptWhr already has text, whatever
                                        // AndOr[i] holds. A first period selection of "0" uses
                                        // GetPeriodZeroCriteria; any other value uses
                                        // GetPeriodYearCriteria with the current operator. In this
                                        // branch the row's OpenParen and CloseParen go only into
                                        // RepSel, not into RptWhr.
                                        case "N":
                                            {
                                                if (PeriodYearCheck)
                                                {
                                                    if (RptWhr.Length > 0)
                                                    {
                                                        RexOpr = " And ";
                                                    }
                                                    if (ReportObjects.PeriodYearSelection1 == "0")
                                                    {
                                                        TmpStr = GetPeriodZeroCriteria(DtaTxt);
                                                        RptWhr = RptWhr + RexOpr + TmpStr;
                                                        if (bFixedRepSel == false)
                                                        {
                                                            GlobalValues.RepSel = GlobalValues.RepSel + RexOpr.ToLower() + ReportObjects.OpenParen[i] + FldDsc + " =  Period Zero " + ReportObjects.CloseParen[i];

                                                        }
                                                    }
                                                    else
                                                    {
                                                        TmpStr = GetPeriodYearCriteria(DtaTxt, RelOpr, ReportObjects.PeriodYearSelection1);
                                                        RptWhr = RptWhr + RexOpr + "(" + TmpStr + ")";
                                                        if (bFixedRepSel == false)
                                                        {
                                                            GlobalValues.RepSel = GlobalValues.RepSel + RexOpr.ToLower() + ReportObjects.OpenParen[i] + FldDsc + RelOpr + GetPeriodReportSubTitle(SrhLmt1) + ReportObjects.CloseParen[i];
                                                        }
                                                    }
                                                }
                                                else
                                                {
                                                    // Other numeric fields pass the limit through
                                                    // Str_Num_Val, so the value is written as an
                                                    // unquoted number.
                                                    RptWhr = RptWhr + RexOpr + ReportObjects.OpenParen[i] + DtaTxt + RelOpr + MBString.Str_Num_Val(SrhLmt1).ToString() + ReportObjects.CloseParen[i];
                                                    if (bFixedRepSel == false)
                                                    {
                                                        GlobalValues.RepSel = GlobalValues.RepSel + RexOpr.ToLower() + ReportObjects.OpenParen[i] + FldDsc + RelOpr + MBString.Str_Num_Val(SrhLmt1).ToString() + ReportObjects.CloseParen[i];
                                                    }
                                                }
                                                break;
                                            }
                                    }

                                    break;
                                }

                            // Contains writes the field, then the " $ " operator, then the limit
                            // in single quotes, without padding or case change.
                            case "Contains":
                                {
                                    RptWhr = RptWhr + RexOpr + ReportObjects.OpenParen[i] + DtaTxt + " $ '" + SrhLmt1 + "'" + ReportObjects.CloseParen[i];
                                    if (bFixedRepSel == false)
                                    {
                                        GlobalValues.RepSel = GlobalValues.RepSel + RexOpr.ToLower() + ReportObjects.OpenParen[i] + FldDsc + " contains '" + SrhLmt1 + "'" + ReportObjects.CloseParen[i];
                                    }
                                    break;
                                }

                            // Between handles only date and numeric fields; any other field type
                            // adds nothing to either string.
                            case "Between":
                                {
                                        switch (FldRcd.FldTyp)
                                        {
                                            case "D":
                                                {
                                                    RptWhr = RptWhr + RexOpr + ReportObjects.OpenParen[i] + DtaTxt + " Between #" + SrhLmt1 + "# And #" + SrhLmt2 + "#" + ReportObjects.CloseParen[i];
                                                    if (bFixedRepSel == false)
                                                    {
                                                        GlobalValues.RepSel = GlobalValues.RepSel + RexOpr.ToLower() + ReportObjects.OpenParen[i] + FldDsc + " " + SrhLmt1 + " to " + SrhLmt2 + ReportObjects.CloseParen[i];
                                                    }
                                                    break;
                                                }

                                            case "N":
                                                {
                                                    if (PeriodYearCheck)
                                                    {
                                                        if (RptWhr.Length > 0)
                                                        {
                                                            RexOpr = " And ";
                                                        }
                                                        if (ReportObjects.PeriodYearSelection1 == "0")
                                                        {
                                                            TmpStr = GetPeriodZeroCriteria(DtaTxt);
                                                            // The period-zero form is wrapped in an extra pair
                                                            // of parentheses, while the period range form below
                                                            // is appended as GetPeriodYearBetweenCriteria
                                                            // returns it.
                                                            RptWhr = RptWhr + RexOpr + "(" + TmpStr + ")";
                                                            if (bFixedRepSel == false)
                                                            {

                                                                GlobalValues.RepSel = GlobalValues.RepSel + RexOpr.ToLower() + ReportObjects.OpenParen[i] + FldDsc + RelOpr + " Period Zero " + ReportObjects.CloseParen[i];

                                                            }
                                                        }
                                                        else
                                                        {
                                                            TmpStr = GetPeriodYearBetweenCriteria(DtaTxt, ReportObjects.PeriodYearSelection1, ReportObjects.PeriodYearSelection2);
                                                            RptWhr = RptWhr + RexOpr + TmpStr;
                                                            if (bFixedRepSel == false)
                                                            {
                                                                GlobalValues.RepSel = GlobalValues.RepSel + RexOpr.ToLower() + ReportObjects.OpenParen[i] + FldDsc + " " + GetPeriodReportSubTitle(SrhLmt1) + " to " + GetPeriodReportSubTitle(SrhLmt2) + ReportObjects.CloseParen[i];
                                                            }
                                                        }
                                                    }
                                                    else
                                                    {
                                                        RptWhr = RptWhr + RexOpr + ReportObjects.OpenParen[i] + DtaTxt + " Between " + MBString.Str_Num_Val(SrhLmt1) + " And " + MBString.Str_Num_Val(SrhLmt2) + ReportObjects.CloseParen[i];
                                                        if (bFixedRepSel == false)
                                                        {
                                                            GlobalValues.RepSel = GlobalValues.RepSel + RexOpr.ToLower() + ReportObjects.OpenParen[i] + FldDsc + " " + MBString.Str_Num_Val(SrhLmt1) + " to " + MBString.Str_Num_Val(SrhLmt2) + ReportObjects.CloseParen[i];
                                                        }
                                                    }
                                                    
                                                    break;
                                                }
                                        }

                                        break;
                                    }

                            // Spaces are removed first, then Str_Not_Ins decides between a single
                            // numeric equality and an Or chain over the comma-separated values.
                            case "In List":
                                {
                                        SrhLmt1 = SrhLmt1.Replace(" ", "");
                                        if (MBString.Str_Not_Ins(0, SrhLmt1, "0123456789,."))
                                        {
                                            SrhLmt1 = MBString.Str_Num_Val(SrhLmt1).ToString();
                                        
                                            RptWhr = RptWhr + RexOpr + ReportObjects.OpenParen[i] + DtaTxt + " = " + SrhLmt1 + ReportObjects.CloseParen[i];
                                            if (bFixedRepSel == false)
                                            {
                                                GlobalValues.RepSel = GlobalValues.RepSel + RexOpr.ToLower() + ReportObjects.OpenParen[i] + FldDsc + " = " + SrhLmt1;
                                            }
                                        }
                                        else
                                        {
                                            if (bFixedRepSel == false)
                                            {
                                                GlobalValues.RepSel = GlobalValues.RepSel + RexOpr.ToLower() + ReportObjects.OpenParen[i] + FldDsc + " in list " + SrhLmt1;
                                            }
                                        // In the chain, RelOpr is reused as the separator: empty
                                        // before the first value and " Or " after it. For example,
                                        // "1,2" on field X gives (X = 1 Or X = 2), with the values
                                        // written unquoted.
                                        RptWhr = RptWhr + RexOpr + ReportObjects.OpenParen[i] + "(";
                                        RelOpr = "";
                                        while (SrhLmt1.Length > 0)
                                        {
                                                RptWhr = RptWhr + RelOpr + DtaTxt + " = " + MBString.Str_Nxt_Stx(ref SrhLmt1, ",");
                                            RelOpr = " Or ";
                                        }
                                        RptWhr = RptWhr + ")" + ReportObjects.CloseParen[i];
                                        }
                                    break;
                                }

                            // Zero tests ignore the limits and compare the field directly with 0.
                            case "= Zero":
                                {
                                    RptWhr = RptWhr + RexOpr + ReportObjects.OpenParen[i] + DtaTxt + " = 0" + ReportObjects.CloseParen[i];
                                    if (bFixedRepSel == false)
                                    {
                                        GlobalValues.RepSel = GlobalValues.RepSel + RexOpr.ToLower() + ReportObjects.OpenParen[i] + FldDsc + " = 0" + ReportObjects.CloseParen[i];
                                    }
                                    break;
                                }

                            case "<> Zero":
                                {
                                    RptWhr = RptWhr + RexOpr + ReportObjects.OpenParen[i] + DtaTxt + " <> 0" + ReportObjects.CloseParen[i];
                                    if (bFixedRepSel == false)
                                    {
                                        GlobalValues.RepSel = GlobalValues.RepSel + RexOpr.ToLower() + ReportObjects.OpenParen[i] + FldDsc + " <> 0" + ReportObjects.CloseParen[i];
                                    }
                                    break;
                                }
                        }
                    }
                }
            }
        }
        // The balance check only counts "(" against ")" over the whole where text, including the
        // row parentheses, so it does not catch wrong order such as ")(". A mismatch throws
        // instead of returning a nonzero code.
        RptWhr = RptWhr.Trim();
        if (MBString.Str_Ins_Cnt(RptWhr, "(") != MBString.Str_Ins_Cnt(RptWhr, ")"))
        {
            throw new CustomErrorException("Invalid parenthetical logic. Solution: Fill in missing fields and retry.");
        }
        // RepSel is passed to Rpt_Sze_Txt with 60 and ",", even when bFixedRepSel kept the
        // caller's text.
        Rpt_Sze_Txt(60 , ref GlobalValues.RepSel , ",");
        // Every path that does not throw returns 0.
        return 0;
    }

    /// <summary>
    /// Convenience overload that passes bFixedRepSel as false, so RepSel is rebuilt.
    /// </summary>
    public static Int32 Rpt_Whr_Rpt(string DtaLst, ref string RptWhr)
    {
        return Rpt_Whr_Rpt(DtaLst, ref RptWhr, false);
    }

    /// <summary>
    /// Replaces each token that starts with "{" plus GlobalValues.CHR163 and ends at the next "}"
    /// with the same text wrapped in '#' characters, after removing every CHR163 from it. If that
    /// text is longer than 10 characters and contains "+" or "-", the first 10 characters are
    /// treated as a date. The part from the sign onward, with spaces removed (for example "+ 5"
    /// becomes "+5"), is added to it in days through MBDate.AddDays.
    /// </summary>
    private static string Rpt_Fix_Dte(string ClcExp)
    {
        int StrLoc = 0;
        int DteLcB = 0;
        string DteStr = String.Empty;
        int NmbLcA = 0;
        string DteTmp = String.Empty;
        int DteInt = 0;
        StrLoc = ClcExp.IndexOf("{" + GlobalValues.CHR163);
        // The loop runs only while StrLoc is above zero, so a marker at the very start of ClcExp
        // is not rewritten.
        while (StrLoc > 0)
        {
            // A marker with no closing brace makes DteLcB -1, so the Substring length is negative
            // and the call throws.
            DteLcB = ClcExp.IndexOf("}" , StrLoc);
            DteStr = ClcExp.Substring(StrLoc + 1 , DteLcB - StrLoc - 1);
            DteStr = DteStr.Replace(GlobalValues.CHR163 , "");
            if (DteStr.Length > 10)
            {
                NmbLcA = MBString.Str_Ins_Tbl(0 , DteStr, "+-");
                if (NmbLcA > - 1)
                {
                    DteTmp = DteStr.Substring(0 , Math.Min(DteStr.Length , 10));
                    DteStr = DteStr.Substring(NmbLcA);
                    DteStr = DteStr.Replace (" " , "");
                    // decimal.ToInt32 truncates any fractional part of the offset, so "+2.7" adds
                    // 2 days.
                    DteInt = decimal.ToInt32(MBString.Str_Num_Val(DteStr));
                    DteStr = MBDate.AddDays(DteTmp, DteInt);
                }
            }
            ClcExp = ClcExp.Substring(0 , StrLoc) + "#" + DteStr + "#" + ClcExp.Substring(DteLcB + 1);
            // The next search starts 13 characters after the previous marker's position, measured
            // in the rewritten string.
            StrLoc = ClcExp.IndexOf("{" + GlobalValues.CHR163, StrLoc + 13);
        }
        return ClcExp;
    }
#endregion
}
}
