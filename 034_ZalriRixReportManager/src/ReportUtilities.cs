/*
 * Builds the data-selection SQL for a report from its saved definition file and from the wizard's
 * per-row criteria, and keeps shared report state behind small get and set helpers. Rpt_Cst_Sql
 * reads the definition file into GlobalValues, then calls Rpt_Whr_Rpt. Rpt_Whr_Rpt turns the
 * criteria rows in ReportObjects into a WHERE clause and a readable selection text in
 * GlobalValues.RepSel. Rpt_Cst_Sql then appends Order By from the group and sort settings.
 * Rpt_Sql_Fld and Rpt_Add_Fld scan calculation SQL for braced field tokens and collect distinct
 * field and table-prefix lists, and Rpt_Fix_Dte rewrites marked date tokens into #date# literals
 * with optional day offsets. All state is static and shared, so each result depends on what
 * earlier calls left in ReportObjects and GlobalValues.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using ZalriRix.BusinessLogic;
using ZalriRix.DataAccess;
using ZalriRix.DateUtilities;
using ZalriRix.DrillDown;
using ZalriRix.FileUtilities;
using ZalriRix.Foundation;
using ZalriRix.PathUtilities;
using ZalriRix.StringUtilities;
using NorveTor.SQL;
using ZalriRix.StringUtilities;
using Outlook = Microsoft.Office.Interop.Outlook;

namespace ZalriRix.ReportManager
{
    public partial class ReportUtilities
    {
        #region Report Wizard Declarations
        /// <summary>
        /// Shared Graphics surface for the wizard preview; it stays null until some caller assigns
        /// it.
        /// </summary>
        public static Graphics _previewGraphics = null;

        #endregion

        /// <summary>
        /// Returns the trimmed text before the first '[', so "Invoice [Scope]" becomes "Invoice".
        /// Input with no '[' is returned unchanged and untrimmed. A null argument throws on
        /// IndexOf.
        /// </summary>
        public static string RemoveFormDesignScope(string formDesign)
        {
            int b = formDesign.IndexOf("[");
            if (b > -1)
                formDesign = formDesign.Substring(0, b).Trim();

            return formDesign;
        }

        #region ReportUtilities Helper Methods
        /// <summary>
        /// The flag accessors below give report code one shared static value per setting, read and
        /// written only through these pairs.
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

        public static void SetReportVersion(int version)
        {
            _reportVersion = version;
        }

        /// <summary>
        /// Reads Version from the current page collection, not the value stored by
        /// SetReportVersion. The two agree after SetReportPages, because SetReportPages copies
        /// pages.Version into _reportVersion.
        /// </summary>
        public static int GetReportVersion()
        {
            return _reportPages.Version;
        }

        public static ReportPages GetPageCollection()
        {
            return _reportPages;
        }

        public static List<ReportRows> GetReportPages()
        {
            return _reportPages.AllPages;
        }

        /// <summary>
        /// Keeps _reportVersion in step with the new collection. A null argument throws when
        /// Version is read, after _reportPages has already been set to null.
        /// </summary>
        public static void SetReportPages(ReportPages pages)
        {
            _reportPages = pages;
            _reportVersion = pages.Version;
        }

        /// <summary>
        /// Starts a new report by putting a fresh, empty ReportPages in place and setting the
        /// last-printed counter back to zero, so later page access never meets a null collection.
        /// </summary>
        public static void ResetReportFile()
        {
            _reportPages = null;
            _reportPages = new ReportPages();
            _lastPagePrinted = 0;
        }

        /// <summary>
        /// Restarts print tracking from page zero but keeps the pages already built.
        /// </summary>
        public static void ResetLastPagePrinted()
        {
            _lastPagePrinted = 0;
        }
        #endregion

        /// <summary>
        /// Fills ScrLst from Security.Dbs_Scr_Lst for the current user ID and the current security
        /// groups, using the given connection.
        /// </summary>
        public static void SetFieldSecurity(Connection connection)
        {
            ScrLst = Security.Dbs_Scr_Lst(connection, GlobalValues.strUserID, Security.SecurityGroups);
        }

        /// <summary>
        /// Appends FldNme to the comma list FldStr unless it is already there. When it is added,
        /// the name's first six characters also go into TblStr as a table prefix, unless that
        /// prefix is already present. Example: with both strings empty, "abcdef.ghijkl" gives
        /// FldStr "abcdef.ghijkl" and TblStr "abcdef"; adding "abcdef.mnopqr" then extends FldStr
        /// only.
        /// </summary>
        private static void Rpt_Add_Fld(string FldNme, ref string FldStr, ref string TblStr)
        {
            // IndexOf plus one equals zero only when the name is not found. The test is a
            // case-insensitive substring match, so a name that is part of a longer listed name
            // counts as already present.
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
                // This prefix test is case-sensitive, unlike the field test above. Names shorter
                // than six characters use the whole name as the prefix.
                if (TblStr.IndexOf(FldNme.Substring(0, Math.Min(FldNme.Length, 6))) + 1 == 0)
                {
                    if (TblStr.Length > 0)
                    {
                        TblStr = TblStr + "," + FldNme.Substring(0, Math.Min(FldNme.Length, 6));
                    }
                    else
                    {
                        TblStr = FldNme.Substring(0, Math.Min(FldNme.Length, 6));
                    }
                }
            }
        } //Rpt_Add_Fld

        /// <summary>
        /// Reads the report definition for the current user and GlobalValues.RptFnm in a fixed line
        /// order. It stores the report file, group and sort lines in GlobalValues, builds RepWhr
        /// through Rpt_Whr_Rpt and writes the result into NewSql. When the WHERE part is empty,
        /// NewSql keeps whatever the caller passed and any Order By is appended to it.
        /// </summary>
        public static void Rpt_Cst_Sql(NorveTor.SQL.Connection connection, string DtaLst, ref string NewSql,
            bool bFixedRepSel)
        {
            string RptRec = string.Empty;
            string CrtCmp = string.Empty;
            string CrtCmpOp = string.Empty;
            string CrtCmpVl = string.Empty;
            string WrtBck = string.Empty;
            // The using block disposes the reader even when Rpt_Whr_Rpt throws on unbalanced
            // parentheses.
            using (GenReader R = new GenReader(PathHelper.GetReportPath(GlobalValues.strUserID, GlobalValues.RptFnm)))
            {
                RptRec = R.ReadLine(); //Program name
                // A first line containing "[Version" is a header, and the program name then comes
                // on the next line. After that, both layouts are read in the same order.
                if (RptRec.IndexOf("[Version") >= 0)
                {
                    RptRec = R.ReadLine(); //Program name
                }
                CrtCmp = R.ReadLine(); //Criteria component direct
                CrtCmpOp = R.ReadLine(); //Criteria comparison operator
                CrtCmpVl = R.ReadLine(); //Criteria comparison value

                // The ReadLine calls must follow the file's line order exactly. Adding or dropping
                // one shifts every value read after it into the wrong setting.
                GlobalValues.RepFld = R.ReadLine(); //Report file direct
                string WrtFld = R.ReadLine(); //Write fields only to work file option
                WrtBck = R.ReadLine(); //Write selection back to RPT file option
                GlobalValues.RepGrp = R.ReadLine(); //Group by selection direct
                GlobalValues.RepSrt = R.ReadLine(); //Sort by selection direct

                // Builds GlobalValues.RepWhr from the criteria rows. A nonzero result would return
                // with NewSql untouched; the method shown returns 0 or throws.
                if (Rpt_Whr_Rpt(connection, DtaLst, ref GlobalValues.RepWhr, bFixedRepSel) != 0) return;

                if (GlobalValues.RepWhr.Length > 0)
                {
                    NewSql = " Where " + GlobalValues.RepWhr;
                }
                // Group columns come first so that sort columns order the rows within each group.
                // Example: RepGrp "a.x" and RepSrt "a.y" give " Order By a.x,a.y".
                if (GlobalValues.RepGrp.Length > 0)
                {
                    NewSql = NewSql + " Order By " + GlobalValues.RepGrp;
                    if (GlobalValues.RepSrt.Length > 0)
                    {
                        NewSql = NewSql + "," + GlobalValues.RepSrt;
                    }
                }
                else if (GlobalValues.RepSrt.Length > 0)
                {
                    // Without grouping, the sort columns alone make up the Order By.
                    NewSql = NewSql + " Order By " + GlobalValues.RepSrt;
                }
            } // using GenReader
        } // Rpt_Cst_Sql

        /// <summary>
        /// Returns false for each report identifier listed below and true for any other value. A
        /// null or empty string also reaches default and returns true.
        /// </summary>
        public static bool CanRunFromSearchOrRefresh(string selectedRpf)
        {
            switch (selectedRpf)
            {
                case "03030121":
                case "03030131":
                case "03030221":
                case "03030231":
                case "06120021":
                case "01010021":
                case "01020021":
                case "01050021":
                case "09010621":
                case "09050071":
                case "08040021":
                case "08050021":
                case "08060021":
                case "02080021":
                case "04030421":
                case "04030221":
                case "04030521":
                case "04030522":
                case "04030523":
                case "04030621":
                    return false;
                default:
                    return true;
            }
        } // CanRunFromSearchOrRefresh

        /// <summary>
        /// Overload with bFixedRepSel false, so GlobalValues.RepSel is cleared and rebuilt along
        /// with the WHERE clause.
        /// </summary>
        public static void Rpt_Cst_Sql(NorveTor.SQL.Connection connection, string DtaLst, ref string NewSql)
        {
            Rpt_Cst_Sql(connection, DtaLst, ref NewSql, false);
        }

        /// <summary>
        /// Scans the text after the first WHERE, word by word on spaces. After each
        /// comparison-operator word, it takes the next word as a candidate field. A candidate is
        /// accepted as "{abcdef.ghijkl}" (15 characters) or as "\"{abcdef.ghijkl}" (16 characters).
        /// It must also pass DataDefs.IsValidField, and its six-character prefix must appear in
        /// FdTbNm. FldNme is left holding the last operand word seen, lowercased, whether or not it
        /// was accepted.
        /// </summary>
        private static void Rpt_Sql_Fld(string ClcStr, ref string FldNme, ref string FldStr, ref string TblStr, string FdTbNm)
        {
            string ClcExp = string.Empty;
            string FldChr = string.Empty;
            string FdTbNm1 = string.Empty;

            // Without a WHERE, nothing is changed, including the ref arguments.
            if ((ClcStr.ToUpper().IndexOf("WHERE")) >= 0)
            {
                //>> Parse SQL for field names and make them column headings <<
                ClcExp = ClcStr.Substring(ClcStr.ToUpper().IndexOf("WHERE") + 5);
                while (ClcExp.Length > 0)
                {
                    // The loop ends only because Str_Nxt_Stx shortens ClcExp through its ref
                    // parameter as each word is taken.
                    FldChr = MBString.Str_Nxt_Stx(ref ClcExp, " "); //Grab a word from sql
                    if (FldChr == "=" || FldChr == ">" || FldChr == "<" || FldChr == ">=" ||
                        FldChr == "<=" || FldChr == "<>" || FldChr == "=>" || FldChr == "=<")
                    {
                        // The operand is lowercased, so FldStr and TblStr collect lowercase names
                        // and prefixes.
                        FldNme = MBString.Str_Nxt_Stx(ref ClcExp, " ").ToLower();
                        //remove TSQL field delimiters '[' and ']'
                        FldNme = FldNme.Replace("}]", "}");
                        // These two Replace calls drop a trailing ']' after the closing brace. For
                        // example, "{abcdef.ghijkl}]" becomes the 15-character form, and
                        // "\"{abcdef.ghijkl}\"]" becomes the 16-character form.
                        FldNme = FldNme.Replace("}\"]", "}");
                        // Fifteen characters means two braces around a 13-character name. The dot
                        // at index 7 tells a field apart from other braced text. Example:
                        // "{abcdef.ghijkl}" yields "abcdef.ghijkl".
                        if (FldNme.Length == 15) // 2 field could be string literal
                        {
                            if (FldNme.StartsWith("{") && FldNme.EndsWith("}"))
                            {
                                if (FldNme[7].ToString() == ".")
                                {
                                    FldNme = FldNme.Substring(1, 13); //Convert to field name
                                    if (DataDefs.IsValidField(FldNme))
                                    {
                                        FdTbNm1 = FldNme.Substring(0, Math.Min(FldNme.Length, 6)).ToLower();
                                        // FdTbNm holds the allowed table prefixes. A valid field
                                        // whose prefix is not in it is skipped.
                                        if (FdTbNm.ToLower().IndexOf(FdTbNm1) >= 0) //Exclude non-table fields
                                        {
                                            Rpt_Add_Fld(FldNme, ref FldStr, ref TblStr); //Add field to strings
                                        }
                                    }
                                }
                            }
                        }
                        // This is a separate if, not an else. After the first branch shortens
                        // FldNme to 13 characters, this length test fails, so a field is never
                        // added twice.
                        if (FldNme.Length == 16)  //SQL 2008 added the additional 2 closing tokens to TSQL condition - "fieldname"}
                        {
                            if (FldNme.StartsWith("\"{") && FldNme.EndsWith("}"))
                            {
                                if (FldNme[8].ToString() == ".")
                                {
                                    // Skips the leading quote and brace, keeping the 13-character
                                    // name that follows.
                                    FldNme = FldNme.Substring(2, 13); //Convert to field name
                                    if (DataDefs.IsValidField(FldNme))
                                    {
                                        FdTbNm1 = FldNme.Substring(0, Math.Min(FldNme.Length, 6)).ToLower();
                                        if (FdTbNm.ToLower().IndexOf(FdTbNm1) >= 0) //Exclude non-table fields
                                        {
                                            Rpt_Add_Fld(FldNme, ref FldStr, ref TblStr); //Add field to strings
                                        }
                                    }
                                }
                            }
                        }

                    }
                } //While Expression

            } //If Where found in SQL


        } //Rpt_Sql_Fld

        /// <summary>
        /// Consumes the comma-separated DtaLst. For each entry, it checks criteria rows 1 to 15 of
        /// ReportObjects, stopping at the first empty DataField1. Every row whose field matches the
        /// entry, ignoring case, appends a condition to RptWhr. The condition is wrapped in the
        /// row's OpenParen and CloseParen text and joined to earlier ones by the row's AndOr word.
        /// Unless bFixedRepSel is set, readable text is added to GlobalValues.RepSel as well. The
        /// method returns 0, or throws CustomErrorException when the parentheses in RptWhr do not
        /// balance.
        /// </summary>
        public static int Rpt_Whr_Rpt(NorveTor.SQL.Connection connection, string DtaLst, ref string RptWhr, bool bFixedRepSel)
        {
            MiddleMan.FldPrp FldRec; FldRec = new MiddleMan.FldPrp();
            string DatVal = string.Empty;
            string AryFld = string.Empty;
            string RelOp = string.Empty;
            string Temps = string.Empty;
            string LstIns = string.Empty;
            string temp02 = string.Empty;

            RptWhr = string.Empty;
            // With a fixed selection, RepSel keeps the caller's text and none of the branches
            // below append to it.
            if (bFixedRepSel == false) GlobalValues.RepSel = string.Empty;
            while (DtaLst.Length > 0)
            {
                LstIns = MBString.Str_Nxt_Stx(ref DtaLst, ",");
                // Rows are numbered from 1, so each ReportObjects array needs at least 16 slots.
                for (int i = 1; i <= 15; i++)
                {
                    AryFld = ReportObjects.DataField1[i];  //static arrays
                    if (AryFld == null || AryFld.Length == 0) break;
                    // Dbs_Get_Prp_New fills FldRec with the type, length and descriptions used
                    // below. AryFld is passed by ref, and the match test uses its value after the
                    // call.
                    MiddleMan.Dbs_Get_Prp_New(ref AryFld, ref FldRec);
                    // Fields from the period table take their values from the shared
                    // PeriodYearSelection pair instead of from the row.
                    bool fldIsPeriodTableDotField = MiddleMan.IsPeriodTableDotField(AryFld);
                    if (AryFld.ToLower() == LstIns.ToLower())
                    {
                        string operatorType = ReportObjects.WhereType[i];
                        // Checkbox and zero types get a fixed value, so the length test further
                        // down lets them through without user input. Other types take the row's
                        // Selection1 and Selection2 values, trimmed.
                        switch (operatorType)
                        {
                            case "Checked":
                                DatVal = "1";
                                break;
                            case "Not Checked":
                            case "= Zero":
                            case "<> Zero":
                                DatVal = "0";
                                break;
                            default:
                                // For period-table fields, the row's own Selection values are
                                // never read.
                                if (fldIsPeriodTableDotField)
                                {
                                    // override with specific 'virtual report field' VRF_Per_and_Yr value
                                    DatVal = ReportObjects.PeriodYearSelection1;
                                    temp02 = (ReportObjects.PeriodYearSelection2);
                                    break;
                                }
                                DatVal = ReportObjects.Selection1[i].Trim();
                                temp02 = ReportObjects.Selection2[i].Trim();
                                break;
                        }

                        if (DatVal.Length == 0)
                        {
                            // When a period field has no value and the report forces a period
                            // selection, the range defaults to SetPeriodYearSelection(1) through
                            // SetPeriodYearSelection(12). The defaults are also written back to
                            // ReportObjects, so later rows and subtitles see them.
                            if (fldIsPeriodTableDotField && IsReportForcingPeriodSelection())
                            {
                                ReportObjects.PeriodYearSelection1 = SetPeriodYearSelection(1);
                                ReportObjects.PeriodYearSelection2 = SetPeriodYearSelection(12);
                                DatVal = ReportObjects.PeriodYearSelection1;
                                temp02 = (ReportObjects.PeriodYearSelection2);
                            }
                        }

                        // A row adds a condition only if its first value is filled, or if its
                        // second box is visible and filled.
                        if (DatVal.Length > 0 || (ReportObjects.IsVisible2[i] && temp02.Length > 0))
                        {
                            if (RptWhr.Length > 0)
                            {
                                // A leading comma is removed from the AndOr word and the fix is
                                // stored back in the array, so later rows read the corrected
                                // joiner.
                                if (ReportObjects.AndOr[i].StartsWith(","))
                                    //It should NEVER start with comma.  Delimiter ONLY.
                                {
                                    ReportObjects.AndOr[i] = ReportObjects.AndOr[i].Substring(1);
                                }

                                // Temps holds the joining word, such as " And ". It is set only
                                // when earlier conditions exist and is emptied again at the first
                                // condition.
                                Temps = " " + ReportObjects.AndOr[i] + " ";
                            }

                            // Only the relational types set RelOp here. Contains, Between, In List
                            // and the zero checks build their own operators further down.
                            switch (ReportObjects.WhereType[i]) //SQL Operators operator
                            {
                                case "Equal":
                                case "Checked":
                                case "Not Checked":
                                    RelOp = " = ";
                                    break;
                                case "Greater":
                                    RelOp = " > ";
                                    break;
                                case "Less":
                                    RelOp = " < ";
                                    break;
                                case "Greater or =":
                                    RelOp = " >= ";
                                    break;
                                case "Less or =":
                                    RelOp = " <= ";
                                    break;
                                case "Not equal":
                                    RelOp = " <> ";
                                    break;
                            }

                            // The first condition gets no joining word, so RptWhr never starts
                            // with And or Or.
                            if (RptWhr.Length == 0)
                                Temps = "";


                            // The RepSel text shows the field under the description chosen by
                            // GetUserDefOrLocalizedDataIfExists, not under its SQL name.
                            string dispStr = GetUserDefOrLocalizedDataIfExists(FldRec.FldDsc, FldRec.UsrDsc, FldRec.CanDsc);

                            switch (ReportObjects.WhereType[i])
                            {
                                #region Equality Compare

                                case "Equal":
                                case "Greater":
                                case "Checked":
                                case "Less":
                                case "Greater or =":
                                case "Less or =":
                                case "Not equal":
                                case "Not Checked":
                                    switch (FldRec.FldTyp)
                                    {
                                        #region -- Character --
                                        // Character-like types are compared upper-cased after the
                                        // value is padded with spaces to FldLen. Example: with
                                        // FldLen 5 and "ab", SQL gets Upper(field) = 'AB    ' (the
                                        // padding plus the extra space before the closing quote),
                                        // while RepSel shows 'ab   '.
                                        case "C":
                                        case "G":
                                        case "I":
                                        case "P":
                                        case "R":
                                        case "S":
                                        case "T":
                                        case "Z":
                                            // A value longer than FldLen is neither padded nor
                                            // cut.
                                            if (DatVal.Length < FldRec.FldLen)
                                            {
                                                DatVal += new string(' ', FldRec.FldLen - DatVal.Length);
                                            }
                                            RptWhr = RptWhr + Temps + ReportObjects.OpenParen[i] + "Upper(" + AryFld + ")" + RelOp +
                                                     "'" + DatVal.ToUpper() + " '" +
                                                     ReportObjects.CloseParen[i];
                                            if (bFixedRepSel == false)
                                            {
                                                GlobalValues.RepSel = GlobalValues.RepSel + Temps.ToLower() +
                                                                      ReportObjects.OpenParen[i] + dispStr + RelOp +
                                                                      "'" + DatVal + "'" + ReportObjects.CloseParen[i];
                                            }
                                            break;
                                        // End Case
                                        #endregion

                                        #region -- Logical --
                                        case "Y":
                                            // Logical fields compare only the first character,
                                            // upper-cased, so "yes" becomes 'Y '.
                                            RptWhr = RptWhr + Temps + ReportObjects.OpenParen[i] + AryFld + RelOp + "'" +
                                                     DatVal.Substring(0, Math.Min(DatVal.Length, 1)).ToUpper() + " '" +
                                                     ReportObjects.CloseParen[i];
                                            if (bFixedRepSel == false)
                                            {
                                                GlobalValues.RepSel = GlobalValues.RepSel + Temps.ToLower() +
                                                                      ReportObjects.OpenParen[i] + dispStr + RelOp +
                                                                      DatVal.Substring(0, Math.Min(DatVal.Length, 1)).
                                                                          ToUpper() + "'" + ReportObjects.CloseParen[i];
                                            }
                                            break;
                                        // End Case
                                        #endregion

                                        #region -- Date --
                                        case "D":
                                            // Date fields are compared with a #...# literal built
                                            // from the value as entered.
                                            RptWhr = RptWhr + Temps + ReportObjects.OpenParen[i] + AryFld + RelOp + "#" +
                                                     DatVal + "#" + ReportObjects.CloseParen[i];
                                            if (bFixedRepSel == false)
                                            {
                                                GlobalValues.RepSel = GlobalValues.RepSel + Temps.ToLower() +
                                                                      ReportObjects.OpenParen[i] + dispStr + RelOp +
                                                                      DatVal + ReportObjects.CloseParen[i];
                                            }
                                            break;
                                        // End Case
                                        #endregion

                                        #region -- Numeric --
                                        case "N":
                                        case "X":
                                            // Period fields are always joined with " And ",
                                            // whatever the row's AndOr says, and RptWhr does not
                                            // get the row's OpenParen or CloseParen here. A period
                                            // value of "0" uses GetPeriodZeroCriteria with the
                                            // connection. Any other value uses
                                            // GetPeriodYearCriteria with the operator, wrapped in
                                            // parentheses.
                                            if (fldIsPeriodTableDotField)
                                            {
                                                if (RptWhr.Length > 0)
                                                    Temps = " And "; //allow one period
                                                if (ReportObjects.PeriodYearSelection1 == "0")
                                                {
                                                    string periodTableCriteria = GetPeriodZeroCriteria(connection, AryFld);
                                                    RptWhr = RptWhr + Temps + periodTableCriteria;
                                                    if (bFixedRepSel == false)
                                                    {
                                                        GlobalValues.RepSel = GlobalValues.RepSel + Temps.ToLower() +
                                                                              ReportObjects.OpenParen[i] + dispStr +
                                                                              " =  Period Zero " + ReportObjects.CloseParen[i];
                                                    }
                                                }
                                                else
                                                {
                                                    string periodTableCriteria = GetPeriodYearCriteria(AryFld, RelOp, ReportObjects.PeriodYearSelection1);
                                                    RptWhr = RptWhr + Temps + "(" + periodTableCriteria + ")";

                                                    if (bFixedRepSel == false)
                                                    {
                                                        GlobalValues.RepSel = GlobalValues.RepSel + Temps.ToLower() +
                                                                              ReportObjects.OpenParen[i] + dispStr +
                                                                              RelOp + GetPeriodReportSubTitle(DatVal) + ReportObjects.CloseParen[i];
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                // Other numeric fields use the value converted by
                                                // Str_Num_Val, without quotes.
                                                RptWhr = RptWhr + Temps + ReportObjects.OpenParen[i] + AryFld + RelOp + MBString.Str_Num_Val(DatVal) + ReportObjects.CloseParen[i];
                                                if (bFixedRepSel == false)
                                                {
                                                    GlobalValues.RepSel = GlobalValues.RepSel + Temps.ToLower() + ReportObjects.OpenParen[i] + dispStr + RelOp + MBString.Str_Num_Val(DatVal) + ReportObjects.CloseParen[i];
                                                }
                                            }
                                            break;
                                        // End Case
                                        #endregion

                                        default:
                                            break;
                                    }
                                    break;

                                #endregion

                                #region -- Contains --
                                case "Contains":
                                    // Contains writes the raw value between quotes after the " $ "
                                    // operator. The value is neither upper-cased nor padded.
                                    RptWhr = RptWhr + Temps + ReportObjects.OpenParen[i] + AryFld + " $ '" + DatVal + "'" +
                                             ReportObjects.CloseParen[i];
                                    if (bFixedRepSel == false)
                                    {
                                        GlobalValues.RepSel = GlobalValues.RepSel + Temps.ToLower() +
                                                              ReportObjects.OpenParen[i] + dispStr + " contains '" +
                                                              DatVal + "'" + ReportObjects.CloseParen[i];
                                    }
                                    break;
                                #endregion

                                #region -- Between --
                                // Between handles only date fields and type N. Other types add no
                                // condition at all.
                                case "Between":
                                    switch (FldRec.FldTyp)
                                    {
                                        case "D":
                                            // Dates use two #...# literals. RepSel shows the range
                                            // as "first to second".
                                            RptWhr = RptWhr + Temps + ReportObjects.OpenParen[i] + AryFld +
                                                     " Between #" + DatVal + "# And #" + temp02 + "#" +
                                                     ReportObjects.CloseParen[i];
                                            if (bFixedRepSel == false)
                                            {
                                                GlobalValues.RepSel = GlobalValues.RepSel + Temps.ToLower() +
                                                                      ReportObjects.OpenParen[i] + dispStr + " " +
                                                                      DatVal + " to " + temp02 +
                                                                      ReportObjects.CloseParen[i];
                                            }
                                            break;
                                        // Only type N is handled here. Type X, which the
                                        // relational cases accept, goes to default.
                                        case "N": //Numeric         
                                            {
                                                if (fldIsPeriodTableDotField)
                                                {
                                                    if (RptWhr.Length > 0)
                                                        Temps = " And "; //allow one period
                                                    // As in the relational case, period zero replaces
                                                    // the range with GetPeriodZeroCriteria, wrapped in
                                                    // parentheses. Any other value uses
                                                    // GetPeriodYearBetweenCriteria over both period
                                                    // selections.
                                                    if (ReportObjects.PeriodYearSelection1 == "0")
                                                    {
                                                        string periodTableCriteria_pz = GetPeriodZeroCriteria(connection, AryFld);
                                                        RptWhr = RptWhr + Temps + "(" + periodTableCriteria_pz + ")";

                                                        if (bFixedRepSel == false)
                                                        {
                                                            GlobalValues.RepSel = GlobalValues.RepSel + Temps.ToLower() +
                                                                                  ReportObjects.OpenParen[i] +
                                                                                  dispStr + RelOp +
                                                                                  " Period Zero " + ReportObjects.CloseParen[i];
                                                        }
                                                    }
                                                    else
                                                    {
                                                        string periodTableCriteria = GetPeriodYearBetweenCriteria(AryFld, ReportObjects.PeriodYearSelection1, ReportObjects.PeriodYearSelection2);
                                                        RptWhr = RptWhr + Temps + periodTableCriteria;

                                                        if (bFixedRepSel == false)
                                                        {
                                                            GlobalValues.RepSel = GlobalValues.RepSel + Temps.ToLower() +
                                                                                  ReportObjects.OpenParen[i] +
                                                                                  dispStr + " " + GetPeriodReportSubTitle(DatVal) + " to " + GetPeriodReportSubTitle(temp02) + ReportObjects.CloseParen[i];
                                                        }
                                                    }
                                                }
                                                else
                                                {
                                                    // Example: values "10" and "20" give field Between
                                                    // 10 And 20 in SQL and "description 10 to 20" in
                                                    // RepSel.
                                                    RptWhr = RptWhr + Temps + ReportObjects.OpenParen[i] + AryFld +
                                                             " Between " + MBString.Str_Num_Val(DatVal) + " And " +
                                                             MBString.Str_Num_Val(temp02) + ReportObjects.CloseParen[i];
                                                    if (bFixedRepSel == false)
                                                    {
                                                        GlobalValues.RepSel = GlobalValues.RepSel + Temps.ToLower() +
                                                                              ReportObjects.OpenParen[i] + dispStr + " " +
                                                                              MBString.Str_Num_Val(DatVal) + " to " +
                                                                              MBString.Str_Num_Val(temp02) +
                                                                              ReportObjects.CloseParen[i];
                                                    }
                                                }
                                            }
                                            break;
                                        default:
                                            break;
                                    } // End Switch
                                    break; // Between
                                #endregion

                                #region -- In list --
                                case "In List":
                                    // Spaces are removed first, so "1, 2" is read as "1,2".
                                    DatVal = DatVal.Replace(" ", "");
                                    // When Str_Not_Ins returns true for the set of digits, comma
                                    // and period, the whole value goes through Str_Num_Val and is
                                    // compared with a single " = ". Otherwise each comma-separated
                                    // item becomes its own equality.
                                    if (MBString.Str_Not_Ins(0, DatVal, "0123456789,.") == true)
                                    {
                                        DatVal = MBString.Str_Num_Val(DatVal).ToString();
                                        RptWhr = RptWhr + Temps + ReportObjects.OpenParen[i] + AryFld + " = " + DatVal + ReportObjects.CloseParen[i];
                                        if (bFixedRepSel == false)
                                        {
                                            GlobalValues.RepSel = GlobalValues.RepSel + Temps.ToLower() + ReportObjects.OpenParen[i] + dispStr + " = " + DatVal;
                                        }
                                    }
                                    else
                                    {
                                        if (bFixedRepSel == false)
                                        {
                                            GlobalValues.RepSel = GlobalValues.RepSel + Temps.ToLower() + ReportObjects.OpenParen[i] + dispStr + " in list " + DatVal;
                                        }
                                        // Example: "1,2,3" becomes (field = 1 Or field = 2 Or
                                        // field = 3), surrounded by the row's own parentheses.
                                        RptWhr = RptWhr + Temps + ReportObjects.OpenParen[i] + "(";
                                        // RelOp is reused as the Or joiner and is empty before the
                                        // first item.
                                        RelOp = "";
                                        while (DatVal.Length > 0)
                                        {
                                            RptWhr = RptWhr + RelOp + AryFld + " = " + MBString.Str_Nxt_Stx(ref DatVal, ",");
                                            RelOp = " Or ";
                                        }
                                        RptWhr = RptWhr + ")" + ReportObjects.CloseParen[i];
                                    }
                                    break;
                                    #endregion

                                #region -- Zero --
                                case "= Zero":
                                    // The zero checks need no user value, because DatVal was set
                                    // to "0" above.
                                    RptWhr = RptWhr + Temps + ReportObjects.OpenParen[i] + AryFld + " = 0" +
                                             ReportObjects.CloseParen[i];
                                    if (bFixedRepSel == false)
                                    {
                                        GlobalValues.RepSel = GlobalValues.RepSel + Temps.ToLower() +
                                                              ReportObjects.OpenParen[i] + dispStr + " = 0" +
                                                              ReportObjects.CloseParen[i];
                                    }
                                    break;

                                    #endregion

                                #region -- Not Zero --
                                case "<> Zero":
                                    RptWhr = RptWhr + Temps + ReportObjects.OpenParen[i] + AryFld + " <> 0" +
                                             ReportObjects.CloseParen[i];
                                    if (bFixedRepSel == false)
                                    {
                                        GlobalValues.RepSel = GlobalValues.RepSel + Temps.ToLower() +
                                                              ReportObjects.OpenParen[i] + dispStr + " <> 0" +
                                                              ReportObjects.CloseParen[i];
                                    }
                                    break;
                                    #endregion
                                default:
                                    break;
                            }
                        }
                    }
                }
            }

            // The balance test counts every parenthesis in RptWhr, including any inside values or
            // period criteria. Example: a row with OpenParen "(" and no matching CloseParen gives
            // counts 1 and 0, and the method throws.
            RptWhr = RptWhr.Trim();
            if (MBString.Str_Ins_Cnt(RptWhr, "(") != MBString.Str_Ins_Cnt(RptWhr, ")"))
                throw new CustomErrorException(
                    @"Parenthetical logic is not valid." + "\n\n" + @"Solution: Fill in missing fields and then try again.");

            // Rpt_Sze_Txt receives RepSel with 60 and a comma only after every row has been added,
            // so it sees the complete text. This happens even when the selection is fixed.
            Rpt_Sze_Txt(60, ref GlobalValues.RepSel, ",");
            return 0;
        } //Rpt_Whr_Rpt


        /// <summary>
        /// Overload that always rebuilds GlobalValues.RepSel.
        /// </summary>
        public static int Rpt_Whr_Rpt(NorveTor.SQL.Connection connection, string DtaLst, ref string RptWhr)
        {
            return Rpt_Whr_Rpt(connection, DtaLst, ref RptWhr, false);

        } //Rpt_Whr_Rpt

        /// <summary>
        /// Finds each token that starts with a brace and GlobalValues.CHR163, takes the text up to
        /// the next closing brace and strips the marker. When that text is longer than ten
        /// characters and contains '+' or '-', the first ten characters are taken as a date and the
        /// signed rest as a day count passed to MBDate.AddDays. Each token is replaced by #value#.
        /// </summary>
        private static string Rpt_Fix_Dte(string ClcExp)
        {
            int i = 0;
            int j = 0;
            string DteStr = string.Empty;
            int Op_Ins = 0;
            string NewDte = string.Empty;
            int NoDays = 0;

            i = ClcExp.IndexOf("{" + GlobalValues.CHR163);
            // The loop requires i greater than zero, so a token at the very start of ClcExp is
            // never rewritten. A token with no closing brace makes j -1, and Substring then throws
            // ArgumentOutOfRangeException.
            while (i > 0)
            {
                j = ClcExp.IndexOf("}", i);
                DteStr = ClcExp.Substring(i + 1, j - i - 1);
                DteStr = DteStr.Replace(GlobalValues.CHR163, "");
                if (DteStr.Length > 10)
                {
                    // Str_Ins_Tbl gives the position of the first '+' or '-'. A value of -1 means
                    // neither is present, and the text is then used as it is.
                    Op_Ins = MBString.Str_Ins_Tbl(0, DteStr, "+-");
                    if (Op_Ins > -1)
                    {
                        NewDte = DteStr.Substring(0, Math.Min(DteStr.Length, 10));
                        // The sign is kept, so "- 3" becomes "-3" once spaces are removed and
                        // gives minus three days.
                        DteStr = DteStr.Substring(Op_Ins);
                        DteStr = DteStr.Replace(" ", "");
                        NoDays = (int)MBString.Str_Num_Val(DteStr);
                        DteStr = MBDate.AddDays(NewDte, NoDays);
                    }
                }
                ClcExp = ClcExp.Substring(0, Math.Min(ClcExp.Length, i)) + "#" + DteStr + "#" +
                         ClcExp.Substring(j + 1);
                // The search resumes past the #...# text just written, which is twelve characters
                // for a ten-character date, so a rewritten token is not matched again.
                i = ClcExp.IndexOf("{" + GlobalValues.CHR163, i + 13); //move index past edited expression
            } // i > 0
            return ClcExp;
        } //Rpt_Fix_Dte
    } //class
} //namespace
