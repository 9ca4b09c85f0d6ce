/*
 * Runs a scheduled report. It turns the per-row selection settings held in ReportObjects into a
 * where clause plus a readable summary in GlobalValues.RepSel, then hands the shared ReportLines
 * buffer to the report routine chosen by GlobalValues.RptFnm. Smaller helpers build and record a
 * temporary PDF path, decide page orientation, tidy line and calculation text, count printer paper
 * sizes and read check box flags from a parameter dictionary. Set_Job_Profit_Rpt_Period rewrites
 * one row's WhereType, so it changes the where clause only when it runs before
 * Create_Where_Clause. Failures in the temp-file and where-clause builders are logged through
 * CEventHandler and followed by a call to Module13.Close_Program.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Printing;
using System.IO;
using System.Text;
using System.Windows.Forms;

using ZalriRix.DateUtilities;
using ZalriRix.DB;
using ZalriRix.FaxServer;
using ZalriRix.FileUtilities;
using ZalriRix.PathUtilities;
using ZalriRix.PrintingUtilities;
using ZalriRix.Reporting;
using ZalriRix.ReportManager;
using ZalriRix.StringUtilities;

namespace ZalriRix.Sara
{
    /// <summary>
    /// CScheduledReport contains the code to parse the Scheduled Report XML file
    /// and then run the report based on the selections made in the that XML file
    /// </summary>
    partial class CScheduledReport
    {
        /// <summary>
        /// Builds a path in PathHelper.TempFileFolder named "Published Report " followed by the
        /// file-name part of a unique temp name ending in ".pdf", and stores it in
        /// GlobalValues.gstrKillFile2 before returning it. For example, if the helper returns a
        /// path ending in \x.pdf, the result is TempFileFolder\Published Report x.pdf. On any
        /// exception it logs a ReportCustomErrorMsg event, calls Module13.Close_Program and, if
        /// that returns, gives back an empty string, so callers must handle an empty path.
        /// </summary>
        private static string BuildTempPDFFile()
        {
            string fileName = string.Empty;

            // If the unique name has no backslash, LastIndexOf gives -1, so the Substring starts
            // at 0 and the whole name is kept.
            try
            {
                // get a unique filename in the temp folder
                fileName = ZalriRix.FileUtilities.MBFile.CreateUniqueFileNameInTempfile(".pdf");

                // extract the filename which will be the datestamp
                fileName = fileName.Substring(fileName.LastIndexOf(@"\") + 1);

                // now prepend with a proper name
                fileName = Path.Combine(PathHelper.TempFileFolder, "Published Report " + fileName);

                // The path is kept in a shared global as well as returned, so other code that
                // reads gstrKillFile2 sees the same file; each call overwrites the previous value.
                GlobalValues.gstrKillFile2 = fileName;

                return fileName;
            }
            catch (Exception ex)
            {
                CEventHandler.AddEvent(Event_Types.ReportCustomErrorMsg,
                                                "Error in BuildTempPDFFile. " + ex.Message);
                Module13.Close_Program();
            }

            // Reached only after the catch block has run.
            return string.Empty;
        }


        /// <summary>
        /// Returns false (landscape) when ReportForm contains "land" in any letter case, or when
        /// the width exceeds both the height and 8.5; otherwise returns true. Examples: a form
        /// named "Landscape" gives false whatever the size; width 11 with height 8.5 gives false;
        /// width 8 with height 6 gives true because 8 is not over 8.5. ReportForm must not be null,
        /// since ToLower is called on it.
        /// </summary>
        private bool ReportOrientationIsPortrait(string ReportForm, float width, float height)
        {
            //determine report orientation depending on ReportForm and Report Limits
            if (ReportForm.ToLower().IndexOf("land") != -1)
            {
                return false;
            }
            else if (width > height && width > 8.5)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Repeatedly replaces each double space with a single one and trims, until no double space
        /// remains. Example: "  a    b " becomes "a  b" on the first pass and "a b" on the second.
        /// Trim runs only inside the loop, so text that has no double spaces, such as " a b ",
        /// comes back unchanged with its single outer spaces.
        /// </summary>
        private string RemoveExtraSpacesFromLineData(string lineData)
        {
            while (lineData.IndexOf("  ") >= 0)
            {
                lineData = lineData.Replace("  ", " ").Trim();
            }

            return lineData;
        }
        
        /// <summary>
        /// Turns each GlobalValues.CrtLnf sequence into "|" and deletes every "&amp;", in that
        /// order. Empty input is returned as is, and the input must not be null because Length is
        /// read first.
        /// </summary>
        private string FormatCalcExpression(string calc)
        {
            if (calc.Length > 0)
            {
                calc = calc.Replace(ZalriRix.ReportManager.GlobalValues.CrtLnf, "|");
                // Every ampersand is dropped, including any that appear inside literal text of the
                // expression.
                calc = calc.Replace("&", "");
            }
            return calc;
        }

        /// <summary>
        /// Walks selection rows 1 to 15 of ReportObjects and builds two parallel texts: the
        /// returned where clause, which uses field names, and GlobalValues.RepSel, which states the
        /// same conditions using field descriptions. Each row contributes its AndOr connector, its
        /// OpenParen and CloseParen text, and a condition chosen by WhereType and by the field type
        /// supplied through DataFunctions.Dbs_Get_Prp. Any period/year clause is added after all
        /// rows. An empty result means no row produced a condition.
        /// </summary>
        public string Create_Where_Clause()
        {
            string Create_Where_Clause = string.Empty;
            // Reused for every row; it is passed by ref to Dbs_Get_Prp, and the type, length and
            // descriptions read later come from that call.
            DataFunctions.FldPrp FldPrp = new DataFunctions.FldPrp();
            // Tok_Str holds the row's first selection value and Tok1 its second, which only
            // Between and the visibility test use.
            string Tok_Str = string.Empty;
            string Tok1 = string.Empty;
            // Flg_NmTry holds the connector placed before a condition; Flg_Txt_Or holds the
            // comparison operator and, inside In List, the " Or " separator between terms.
            string Flg_NmTry = string.Empty;
            string Flg_Txt_Or = string.Empty;
            string FldNm;

            StringBuilder where = new StringBuilder();
            where.Append(string.Empty);

            try
            {
                // RepSel is shared global state; clearing it first keeps text from an earlier call
                // out of this one.
                GlobalValues.RepSel = "";

                // Rows start at index 1, and the first null DataField1 ends the scan, so rows
                // after a gap are never read.
                for (int i = 1; i <= 15; i++)
                {
                    if (ReportObjects.DataField1[i] == null) break;
                    FldNm = ReportObjects.DataField1[i];
                    // FldNm is passed by ref, so the name written into the clause is whatever the
                    // call leaves in it.
                    DataFunctions.Dbs_Get_Prp(ref FldNm, ref FldPrp);

                    string whereType = string.Empty;
                    if (ReportObjects.WhereType[i] != null) whereType = ReportObjects.WhereType[i];

                    // This switch ignores case, but the switches further down match exact
                    // spellings such as "Equal" and "Not Checked".
                    switch (whereType.ToUpper())
                    {
                        case "CHECKED":
                            Tok_Str = "1"; //got to fill this with something or the next if statement will not see a non empty string
                            break;

                        // These types need no user value. Giving Tok_Str "0" lets the row pass the
                        // test below; Not Checked then compares with "0" just as Checked compares
                        // with "1", and the zero tests write a literal 0.
                        case "NOT CHECKED":
                        case "= ZERO":
                        case "<> ZERO":
                            Tok_Str = "0";
                            break;

                        default:
                            if (ReportObjects.Selection1[i] != null) Tok_Str = ReportObjects.Selection1[i];
                            if (ReportObjects.Selection2[i] != null) Tok1 = ReportObjects.Selection2[i];
                            break;
                    }

                    // A row contributes only when it has a first value, or when its second
                    // selection is visible and filled.
                    if (Tok_Str.Length > 0 || (ReportObjects.IsVisible2[i] && Tok1.Length > 0))
                    {
                        // For rows after the first, the connector comes from AndOr padded with
                        // spaces; for example "And" becomes " And ".
                        if (i > 1) Flg_NmTry = " " + ReportObjects.AndOr[i] + " ";
                        // Maps the WhereType to a comparison operator. Checked and Not Checked use
                        // " = " against "1" or "0". The remaining types build their own operator
                        // text below.
                        switch (whereType)
                        {
                            case "Equal":
                            case "Checked":
                            case "Not Checked":
                                Flg_Txt_Or = " = ";
                                break;
                            case "Greater":
                                Flg_Txt_Or = " > ";
                                break;
                            case "Less":
                                Flg_Txt_Or = " < ";
                                break;
                            case "Greater or =":
                                Flg_Txt_Or = " >= ";
                                break;
                            case "Less or =":
                                Flg_Txt_Or = " <= ";
                                break;
                            case "Not equal":
                                Flg_Txt_Or = " <> ";
                                break;
                        }

                        // When nothing has been written yet the connector is dropped, so the
                        // clause never starts with And or Or, even if earlier rows added nothing.
                        if (where.ToString().Length == 0) Flg_NmTry = "";

                        // RepSel shows this description instead of the raw field name; the helper
                        // picks among FldDsc, UsrDsc and CanDsc.
                        string FldDsc = ReportUtilities.GetUserDefOrLocalizedDataIfExists(FldPrp.FldDsc, FldPrp.UsrDsc, FldPrp.CanDsc);
                        switch (whereType)
                        {
                            case "Equal":
                            case "Greater":
                            case "Less":
                            case "Greater or =":
                            case "Less or =":
                            case "Not equal":
                            case "Checked":
                            case "Not Checked":
                                // The field type decides quoting. The listed letter codes compare
                                // Upper(field) with an upper-cased quoted value, "Y" uses only the
                                // first character, "D" wraps the value in #, and "N" writes the
                                // number unquoted. Any other type adds nothing for this row.
                                switch (FldPrp.FldTyp)
                                {
                                    case "C":
                                    case "P":
                                    case "T":
                                    case "Z":
                                    case "R":
                                    case "I":
                                    case "S":
                                    case "G":
                                        // Pads the value with spaces to the field length before
                                        // quoting. Example: FldLen 5 and "ab" give "ab   ", so the
                                        // clause holds Upper(FLD) = 'AB    ' (one more space comes
                                        // from the literal " '"), while RepSel shows 'ab   '.
                                        if (Tok_Str.Length < FldPrp.FldLen)
                                        {
                                            Tok_Str += new string(' ', FldPrp.FldLen - Tok_Str.Length);
                                        }
                                        where.Append(Flg_NmTry + ReportObjects.OpenParen[i] + "Upper(" + FldNm + ")" + Flg_Txt_Or + "'" + Tok_Str.ToUpper() + " '" + ReportObjects.CloseParen[i]);
                                        GlobalValues.RepSel = GlobalValues.RepSel + Flg_NmTry.ToLower() + ReportObjects.OpenParen[i] + FldDsc + Flg_Txt_Or + "'" + Tok_Str + "'" + ReportObjects.CloseParen[i];
                                        break;

                                    // Example: "yes" becomes 'Y ' in the clause and 'Y' in RepSel;
                                    // Math.Min keeps Substring from failing on an empty value.
                                    case "Y":
                                        where.Append(Flg_NmTry + ReportObjects.OpenParen[i] + FldNm + Flg_Txt_Or + "'" + Tok_Str.Substring(0, Math.Min(Tok_Str.Length, 1)).ToUpper() + " '" + ReportObjects.CloseParen[i]);
                                        GlobalValues.RepSel = GlobalValues.RepSel + Flg_NmTry.ToLower() + ReportObjects.OpenParen[i] + FldDsc + Flg_Txt_Or + "'" + Tok_Str.Substring(0, Math.Min(Tok_Str.Length, 1)).ToUpper() + "'" + ReportObjects.CloseParen[i];
                                        break;

                                    // The clause gets #value#, while RepSel shows the bare value.
                                    case "D":
                                        where.Append(Flg_NmTry + ReportObjects.OpenParen[i] + FldNm + Flg_Txt_Or + "#" + Tok_Str + "#" + ReportObjects.CloseParen[i]);
                                        GlobalValues.RepSel = GlobalValues.RepSel + Flg_NmTry.ToLower() + ReportObjects.OpenParen[i] + FldDsc + Flg_Txt_Or + Tok_Str + ReportObjects.CloseParen[i];
                                        break;

                                    // Both texts use the trimmed result of MBString.Str_Num_Val,
                                    // so the clause holds that number rather than the text as
                                    // typed.
                                    case "N":
                                        where.Append(Flg_NmTry + ReportObjects.OpenParen[i] + FldNm + Flg_Txt_Or + MBString.Str_Num_Val(Tok_Str).ToString().Trim() + ReportObjects.CloseParen[i]);
                                        GlobalValues.RepSel = GlobalValues.RepSel + Flg_NmTry.ToLower() + ReportObjects.OpenParen[i] + FldDsc + Flg_Txt_Or + MBString.Str_Num_Val(Tok_Str).ToString().Trim() + ReportObjects.CloseParen[i];
                                        break;
                                }
                                break;

                            // Uses the $ operator with the value quoted as typed, with no padding
                            // or case change; RepSel reads "contains".
                            case "Contains":
                                where.Append(Flg_NmTry + ReportObjects.OpenParen[i] + FldNm + " $ '" + Tok_Str + "'" + ReportObjects.CloseParen[i]);
                                GlobalValues.RepSel = GlobalValues.RepSel + Flg_NmTry.ToLower() + ReportObjects.OpenParen[i] + FldDsc + " contains '" + Tok_Str + "'" + ReportObjects.CloseParen[i];
                                break;

                            // Only "D" and "N" fields get a Between condition, with Tok_Str as the
                            // low end and Tok1 as the high end; other types add nothing. For a "D"
                            // field with values a and b, the clause reads FLD Between #a# And #b#
                            // and RepSel reads "desc a to b".
                            case "Between":
                                switch (FldPrp.FldTyp)
                                {
                                    case "D":
                                        where.Append(Flg_NmTry + ReportObjects.OpenParen[i] + FldNm + " Between #" + Tok_Str + "# And #" + Tok1 + "#" + ReportObjects.CloseParen[i]);
                                        GlobalValues.RepSel = GlobalValues.RepSel + Flg_NmTry.ToLower() + ReportObjects.OpenParen[i] + FldDsc + " " + Tok_Str + " to " + Tok1 + ReportObjects.CloseParen[i];
                                        break;
                                    case "N":
                                        where.Append(Flg_NmTry + ReportObjects.OpenParen[i] + FldNm + " Between " + MBString.Str_Num_Val(Tok_Str).ToString().Trim() + " And " + MBString.Str_Num_Val(Tok1).ToString().Trim() + ReportObjects.CloseParen[i]);
                                        GlobalValues.RepSel = GlobalValues.RepSel + Flg_NmTry.ToLower() + ReportObjects.OpenParen[i] + FldDsc + " " + MBString.Str_Num_Val(Tok_Str).ToString().Trim() + " to " + MBString.Str_Num_Val(Tok1).ToString().Trim() + ReportObjects.CloseParen[i];
                                        break;
                                }
                                break;

                            // Removes all spaces, then takes one of two paths depending on
                            // MBString.Str_Not_Ins: either a single equality, or one equality per
                            // comma-separated piece, joined by Or.
                            case "In List":
                                Tok_Str = Tok_Str.Replace(" ", "");//remove any left/right spaces the user may have put in the <Selection1> item

                                //Is it anything other than a list of numbers
                                if (MBString.Str_Not_Ins(0, Tok_Str, "0123456789,."))
                                {
                                    // The whole text is reduced to one numeric value, giving a
                                    // single equality.
                                    Tok_Str = MBString.Str_Num_Val(Tok_Str).ToString().Trim();
                                    where.Append(Flg_NmTry + ReportObjects.OpenParen[i] + FldNm + " = " + Tok_Str + ReportObjects.CloseParen[i]);
                                    GlobalValues.RepSel = GlobalValues.RepSel + Flg_NmTry.ToLower() + ReportObjects.OpenParen[i] + FldDsc + " = " + Tok_Str;
                                }
                                else
                                {
                                    // RepSel shows the list as entered, without its spaces.
                                    GlobalValues.RepSel = GlobalValues.RepSel + Flg_NmTry.ToLower() + ReportObjects.OpenParen[i] + FldDsc + " in list " + Tok_Str;
                                    where.Append(Flg_NmTry + ReportObjects.OpenParen[i] + "(");
                                    Flg_Txt_Or = "";
                                    // Each pass appends one "FLD = piece" term taken from
                                    // MBString.Str_Nxt_Str. The loop ends only because that call,
                                    // which takes Tok_Str by ref, shortens it. If the pieces are
                                    // 1, 2 and 3, the output is (FLD = 1 Or FLD = 2 Or FLD = 3)
                                    // inside the row's own parentheses.
                                    while (Tok_Str.Length > 0)
                                    {
                                        where.Append(Flg_Txt_Or + FldNm + " = " + MBString.Str_Nxt_Str(1, ref Tok_Str, ","));
                                        Flg_Txt_Or = " Or ";
                                    }
                                    where.Append(")" + ReportObjects.CloseParen[i]);
                                }
                                break;

                            // The zero tests ignore any entered value and compare the field with
                            // 0.
                            case "= Zero":
                                where.Append(Flg_NmTry + ReportObjects.OpenParen[i] + FldNm + " = 0" + ReportObjects.CloseParen[i]);
                                GlobalValues.RepSel = GlobalValues.RepSel + Flg_NmTry.ToLower() + ReportObjects.OpenParen[i] + FldDsc + " = 0" + ReportObjects.CloseParen[i];
                                break;

                            case "<> Zero":
                                where.Append(Flg_NmTry + ReportObjects.OpenParen[i] + FldNm + " <> 0" + ReportObjects.CloseParen[i]);
                                GlobalValues.RepSel = GlobalValues.RepSel + Flg_NmTry.ToLower() + ReportObjects.OpenParen[i] + FldDsc + " <> 0" + ReportObjects.CloseParen[i];
                                break;

                            // An unrecognised WhereType adds nothing for the row.
                            default:
                                break;
                        }
                    }
                }

                // The period/year condition is joined with " And " after the row conditions, or
                // stands alone when no row added one.
                if (ReportObjects.PeriodYearWhereClause.Length > 0)
                {
                    if (where.ToString().Length == 0)
                    {
                        where.Append(ReportObjects.PeriodYearWhereClause);
                    }
                    else
                    {
                        where.Append(" And " + ReportObjects.PeriodYearWhereClause);
                    }

                    // RepSel gets the matching PeriodYearRepSel text the same way, with a
                    // lower-case " and ".
                    if (GlobalValues.RepSel.Length == 0)
                        GlobalValues.RepSel = ReportObjects.PeriodYearRepSel;
                    else
                        GlobalValues.RepSel = GlobalValues.RepSel + " and " + ReportObjects.PeriodYearRepSel;
                }

                Create_Where_Clause = where.ToString().Trim();
                // RepSel is passed by ref to ReportUtilities.Rpt_Sze_Txt along with 60 and ",", so
                // that helper may rewrite it in place.
                ReportUtilities.Rpt_Sze_Txt(60, ref GlobalValues.RepSel, ",");
            }
            catch (Exception ex)
            {
                // On an exception the error is logged and Close_Program is called. The method then
                // returns the clause only if it was already stored at the Trim step; otherwise it
                // returns an empty string.
                CEventHandler.AddEvent(Event_Types.ReportCustomErrorMsg,
                                                "Error in Create_Where_Clause. " + ex.Message);
                Module13.Close_Program();
            }

            return Create_Where_Clause;
        }

        /// <summary>
        /// Applies only to report file "06010461.RPF", compared without case. It scans rows 1 to
        /// intNumRow for the first DataField1 whose last six characters are "actper" in any case,
        /// and sets that row's WhereType to "Between" so Create_Where_Clause later reads both
        /// selections for it. Example: "X.ACTPER" matches; Math.Min makes a name shorter than six
        /// characters be compared whole. Every DataField1 entry up to intNumRow must be non-null.
        /// </summary>
        private void Set_Job_Profit_Rpt_Period(string strRptFnm, int intNumRow)
        {
            if (strRptFnm.ToUpper() == "06010461.RPF")
            {
                for (int Fld_num = 1; Fld_num <= intNumRow; Fld_num++)
                {
                    if (ReportObjects.DataField1[Fld_num].Substring(ReportObjects.DataField1[Fld_num].Length - Math.Min(ReportObjects.DataField1[Fld_num].Length, 6)).ToLower() == "actper")
                    {
                        ReportObjects.WhereType[Fld_num] = "Between";
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Returns how many paper sizes are reported by the PrinterSettings created here, which
        /// reflects the default printer. The settings object is dropped and a full garbage
        /// collection is forced before returning.
        /// </summary>
        public int GetPaperSizes()
        {
            PrinterSettings settings = new PrinterSettings();

            //get available paper sizes
            int PaperSizes = settings.PaperSizes.Count;

            settings = null;

            GC.Collect();

            return PaperSizes;
        }

        /// <summary>
        /// For check 1 to 5, picks the "Check1" to "Check5" entry of SCAParams. Returns 1 when that
        /// entry reads "true" in any case, ignoring surrounding spaces, or when
        /// MBString.Str_Num_Val gives 1; otherwise returns 0. The selected key must exist, or the
        /// dictionary indexer throws KeyNotFoundException. A check outside 1 to 5 reads no entry
        /// and leaves checkValue empty.
        /// </summary>
        static int GetSCACheckBoxParamSetting(int check, Dictionary<String, String> SCAParams)
        {
            string checkValue = string.Empty;
            switch (check)
            {
                case 1:
                    checkValue = SCAParams["Check1"];
                    break;
                case 2:
                    checkValue = SCAParams["Check2"];
                    break;
                case 3:
                    checkValue = SCAParams["Check3"];
                    break;
                case 4:
                    checkValue = SCAParams["Check4"];
                    break;
                case 5:
                    checkValue = SCAParams["Check5"];
                    break;
            }
            if (checkValue.Trim().ToUpper() == "TRUE" || MBString.Str_Num_Val(checkValue) == 1)
            {
                return 1;
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// Line buffer with 101 entries, indices 0 to 100, passed to every report routine that
        /// RunReport calls.
        /// </summary>
        private string[] ReportLines = new string[101];

        private ReportObjects ReptObjt = new ReportObjects();

        private List<PageObject> rptPageObjects = new List<PageObject>();

        #region RUN THE REPORT BASED ON RPTFNM

        /// <summary>
        /// Chooses the report routine by GlobalValues.RptFnm, upper-cased so file names match in
        /// any case, and passes it the shared ReportLines. Names not listed fall through to
        /// StandardReports.Rpt00020000. Where a routine takes a second argument, its null or flag
        /// value is fixed per case here. Cases ending in return instead of break behave the same,
        /// because nothing follows the switch.
        /// </summary>
        private void RunReport()
        {
            switch (GlobalValues.RptFnm.ToUpper())
            {
                #region General Ledger Reports

                // Like several routines below, this one is given null as its second argument.
                case "01030021.RPF":
                    GeneralLedgerReports.Rpt01030021(ReportLines, null);
                    break;

                case "01080021.RPF":
                    GeneralLedgerReports.Rpt01080021(ReportLines);
                    break;
                #endregion

                #region Accounting Reports

                case "02010021.RPF":
                    AccountingReports.Rpt02010021(ReportLines);
                    break;

                case "02010031.RPF":
                    AccountingReports.Rpt02010031(ReportLines);
                    break;

                case "02020021.RPF":
                    AccountingReports.Rpt02020021(ReportLines, null);
                    break;

                case "02020031.RPF":
                    AccountingReports.Rpt02020031(ReportLines, null);
                    break;

                case "02030021.RPF":
                    AccountingReports.Rpt02030021(ReportLines, null);
                    break;

                case "02030031.RPF":
                    AccountingReports.Rpt02030031(ReportLines);
                    break;

                case "02030032.RPF":
                    AccountingReports.Rpt02030032(ReportLines);
                    break;

                case "02030033.RPF":
                    AccountingReports.Rpt02030033(ReportLines);
                    break;

                case "02030034.RPF":
                    AccountingReports.Rpt02030034(ReportLines);
                    break;

                case "02030041.RPF":
                    AccountingReports.Rpt02030041(ReportLines);
                    break;

                case "02030051.RPF":
                    AccountingReports.Rpt02030051(ReportLines);
                    break;

                case "02030053.RPF":
                    AccountingReports.Rpt02030053(ReportLines);
                    break;

                case "02030061.RPF":
                    AccountingReports.Rpt02030061(ReportLines);
                    break;

                case "02030071.RPF":
                    AccountingReports.Rpt02030071(ReportLines);
                    break;

                case "02040021.RPF":
                    AccountingReports.Rpt02040021(ReportLines);
                    break;

                case "02040031.RPF":
                    AccountingReports.Rpt02040031(ReportLines);
                    break;

                case "02040041.RPF":
                    AccountingReports.Rpt02040041(ReportLines);
                    break;

                case "02040051.RPF":
                    AccountingReports.Rpt02040051(ReportLines);
                    break;

                case "02040053.RPF":
                    AccountingReports.Rpt02040053(ReportLines);
                    break;

                case "02040061.RPF":
                    AccountingReports.Rpt02040061(ReportLines);
                    break;

                case "02050021.RPF":
                    AccountingReports.Rpt02050021(ReportLines);
                    break;

                case "02050031.RPF":
                    AccountingReports.Rpt02050031(ReportLines);
                    break;

                case "02060021.RPF":
                    AccountingReports.Rpt02060021(ReportLines);
                    break;

                case "02060031.RPF":
                    AccountingReports.Rpt02060031(ReportLines);
                    break;

                case "02060041.RPF":
                    AccountingReports.Rpt02060041(ReportLines);
                    break;

                case "02090021.RPF":
                    AccountingReports.Rpt02090021(ReportLines);
                    break;

                case "02110021.RPF":
                    AccountingReports.Rpt02110021(ReportLines);
                    break;

                case "02110022.RPF":
                    AccountingReports.Rpt02110022(ReportLines, null);
                    break;

                case "02110031.RPF":
                    AccountingReports.Rpt02110031(ReportLines, null);
                    break;

                case "02110032.RPF":
                    AccountingReports.Rpt02110032(ReportLines, null);
                    break;

                #endregion

                #region Receivables Reports

                case "03010321.RPF":
                    ReceivableReports.Rpt03010321(ReportLines);
                    break;

                case "03010326.RPF":
                    ReceivableReports.Rpt03010326(ReportLines);
                    break;

                case "03010421.RPF":
                    ReceivableReports.Rpt03010421(ReportLines);
                    break;

                case "03010431.RPF":
                    ReceivableReports.Rpt03010431(ReportLines);
                    break;

                case "03010441.RPF":
                    ReceivableReports.Rpt03010441(ReportLines);
                    break;

                case "03010451.RPF":
                    ReceivableReports.Rpt03010451(ReportLines, null);
                    break;

                case "03100361.RPF":
                    ReceivableReports.Rpt03100361(ReportLines);
                    break;

                case "03100821.RPF":
                    ReceivableReports.Rpt03100821(ReportLines);
                    break;

                case "03100826.RPF":
                    ReceivableReports.Rpt03100826(ReportLines);
                    break;

                case "03100831.RPF":
                    ReceivableReports.Rpt03100831(ReportLines);
                    break;

                case "03100836.RPF":
                    ReceivableReports.Rpt03100836(ReportLines);
                    break;

                #endregion

                #region Payable Reports

                case "04010161.RPF":
                    PayableReports.Rpt04010161(ReportLines);
                    break;

                case "04010321.RPF":
                    PayableReports.Rpt04010321(ReportLines);
                    break;

                case "04010326.RPF":
                    PayableReports.Rpt04010326(ReportLines);
                    break;

                case "04010421.RPF":
                    PayableReports.Rpt04010421(ReportLines);
                    break;

                case "04010431.RPF":
                    PayableReports.Rpt04010431(ReportLines);
                    break;

                case "04010441.RPF":
                    PayableReports.Rpt04010441(ReportLines);
                    break;

                case "04010451.RPF":
                    PayableReports.Rpt04010451(ReportLines);
                    break;

                case "04010521.RPF":
                    PayableReports.Rpt04010521(ReportLines);
                    break;

                case "04010531.RPF":
                    PayableReports.Rpt04010531(ReportLines);
                    break;

                case "04010561.RPF":
                    PayableReports.Rpt04010561(ReportLines);
                    break;

                #endregion

                #region Payroll Reports

                case "05010221.RPF":
                    PayrollReports.Rpt05010221(ReportLines);
                    break;

                case "05010241.RPF":
                    PayrollReports.Rpt05010241(ReportLines);
                    break;
                // 05010321 and 05010322 share Rpt05010321, differing only in the flag: false for
                // the first, true for the second. The same pattern holds for 05010331/05010332 and
                // 05010341/05010342.
                case "05010321.RPF":
                    PayrollReports.Rpt05010321(ReportLines, false);
                    break;
                case "05010322.RPF":
                    PayrollReports.Rpt05010321(ReportLines, true);
                    break;

                // These cases return directly; with no code after the switch, this has the same
                // effect as break.
                case "05010331.RPF":
                    PayrollReports.Rpt05010331(ReportLines, false);
                    return;
                case "05010332.RPF":
                    PayrollReports.Rpt05010331(ReportLines, true);
                    return;

                case "05010341.RPF":
                    PayrollReports.Rpt05010341(ReportLines, false);
                    break;
                case "05010342.RPF":
                    PayrollReports.Rpt05010341(ReportLines, true);
                    break;
                // The same file name runs a different routine when Module1.IsCanadaLicense is
                // true.
                case "05010521.RPF":
                    if (Module1.IsCanadaLicense)
                    {
                        PayrollReports.CanadaWorkersCompReport(ReportLines);
                    }
                    else
                    {
                        PayrollReports.Rpt05010521(ReportLines, null);
                    }
                    break;

                case "05010541.RPF":
                    PayrollReports.Rpt05010541(ReportLines, null);
                    break;

                case "05010542.RPF":
                    PayrollReports.Rpt05010542(ReportLines, null);
                    break;

                case "05010544.RPF":
                    PayrollReports.Rpt05010544(ReportLines, null);
                    break;

                case "05010545.RPF":
                    PayrollReports.Rpt05010545(ReportLines, null);
                    break;

                case "05010596.RPF":
                    PayrollReports.Rpt05010596(ReportLines);
                    break;

                case "05010557.RPF":
                    PayrollReports.Rpt05010557(ReportLines);
                    break;

                case "05010582.RPF":
                    PayrollReports.Rpt05010582(ReportLines);
                    break;

                case "05010586.RPF":
                    PayrollReports.Rpt05010586(ReportLines);
                    break;

                case "05010587.RPF":
                    PayrollReports.Rpt05010587(ReportLines);
                    break;

                case "05010593.RPF":
                    PayrollReports.Rpt05010593(ReportLines);
                    break;

                case "05010599.RPF":
                    PayrollReports.Rpt05010599(ReportLines);
                    break;

                case "05010621.RPF":
                    PayrollReports.Rpt05010621(ReportLines);
                    break;

                case "05010651.RPF":
                    PayrollReports.Rpt05010651(ReportLines);
                    break;

                case "05010661.RPF":
                    PayrollReports.Rpt05010661(ReportLines);
                    break;

                case "05010641.RPF":
                    PayrollReports.Rpt05010641(ReportLines);
                    break;

                case "05010631.RPF":
                    PayrollReports.Rpt05010631(ReportLines);
                    break;

                case "05010721.RPF":
                    PayrollReports.Rpt05010721(ReportLines);
                    break;

                case "05010726.RPF":
                    PayrollReports.Rpt05010726(ReportLines);
                    break;

                case "05010731.RPF":
                    PayrollReports.Rpt05010731(ReportLines);
                    break;

                case "05010736.RPF":
                    PayrollReports.Rpt05010736(ReportLines);
                    break;

                case "05010881.RPF":
                    PayrollReports.Rpt05010881(ReportLines);
                    break;

                case "05050221.RPF":
                    PayrollReports.Rpt05050221(ReportLines);
                    break;

                case "05020741.RPF":
                    PayrollReports.Rpt05020741(ReportLines);
                    break;

                #endregion

                #region Project Management Reports

                case "06010121.RPF":
                    ProjectManagementReports.Rpt06010121(ReportLines);
                    break;

                case "06010131.RPF":
                    ProjectManagementReports.Rpt06010131(ReportLines);
                    break;

                case "06010247.RPF":
                    ProjectManagementReports.Rpt06010247(ReportLines);
                    break;

                case "06010341.RPF":
                    ProjectManagementReports.Rpt06010341(ReportLines);
                    break;

                case "06010421.RPF":
                    ProjectManagementReports.Rpt06010421(ReportLines);
                    break;

                case "06010431.RPF":
                    ProjectManagementReports.Rpt06010431(ReportLines, null);
                    break;

                case "06010441.RPF":
                    ProjectManagementReports.Rpt06010441(ReportLines);
                    break;

                case "06010451.RPF":
                    ProjectManagementReports.Rpt06010451(ReportLines);
                    break;

                // This is the file name that Set_Job_Profit_Rpt_Period checks; its period row is
                // switched to Between there, not here.
                case "06010461.RPF":
                    ProjectManagementReports.Rpt06010461(ReportLines);
                    break;

                case "06010471.RPF":
                    ProjectManagementReports.Rpt06010471(ReportLines);
                    break;

                case "06010521.RPF":
                    
                    ProjectManagementReports.Rpt06010521(ReportLines);
                    break;

                case "06010531.RPF":
                    ProjectManagementReports.Rpt06010531(ReportLines);
                    break;

                case "06010536.RPF":
                    ProjectManagementReports.Rpt06010536(ReportLines);
                    break;

                case "06010721.RPF":
                    ProjectManagementReports.Rpt06010721(ReportLines, null);
                    break;

                case "06010731.RPF":
                    ProjectManagementReports.Rpt06010731(ReportLines);
                    break;

                case "06010821.RPF":
                    ProjectManagementReports.Rpt06010821(ReportLines);
                    break;

                case "06040621.RPF":
                    ProjectManagementReports.Rpt06040621(ReportLines);
                    break;

                case "06011231.RPF":
                    ProjectManagementReports.Rpt06011231(ReportLines);
                    break;

                case "06011241.RPF":
                    ProjectManagementReports.Rpt06011241(ReportLines);
                    break;

                case "06011251.RPF":
                    ProjectManagementReports.Rpt06011251(ReportLines);
                    break;

                case "06011261.RPF":
                    ProjectManagementReports.Rpt06011261(ReportLines);
                    break;

                case "06011331.RPF":
                    ProjectManagementReports.Rpt06011331(ReportLines);
                    break;

                case "06011351.RPF":
                    ProjectManagementReports.Rpt06011351(ReportLines);
                    break;

                case "06060321.RPF":
                    ProjectManagementReports.Rpt06060321(ReportLines);
                    break;

                case "06060331.RPF":
                    ProjectManagementReports.Rpt06060331(ReportLines);
                    break;

                case "06060341.RPF":
                    ProjectManagementReports.Rpt06060341(ReportLines);
                    break;

                case "06060351.RPF":
                    ProjectManagementReports.Rpt06060351(ReportLines);
                    break;

                case "06070421.RPF":
                    ProjectManagementReports.Rpt06070421(ReportLines);
                    break;

                case "06070441.RPF":
                    ProjectManagementReports.Rpt06070441(ReportLines);
                    break;

                case "06070431.RPF":
                    ProjectManagementReports.Rpt06070431(ReportLines);
                    break;

                case "06110621.RPF":
                    ProjectManagementReports.Rpt06110621(ReportLines);
                    break;

                case "06110622.RPF":
                    ProjectManagementReports.Rpt06110622(ReportLines);
                    break;

                #endregion

                #region Equipment Reports

                case "08010321.RPF":
                    EquipmentReports.Rpt08010321(ReportLines);
                    break;

                case "08010331.RPF":
                    EquipmentReports.Rpt08010331(ReportLines);
                    break;

                #endregion


                #region Estimating Reports

                case "09010781.RPF":
                    EstimatingReports.Rpt09010781(ReportLines);
                    break;

                #endregion

                #region Scheduling Reports

                case "10010521.RPF":
                    SchedulingReports.Rpt10010521(ReportLines);
                    break;
                // The scheduling cases from here through 10010341 also return instead of breaking,
                // with the same effect.
                case "10010121.RPF":
                    SchedulingReports.Rpt10010121(ReportLines);
                    return;

                case "10010221.RPF":
                    SchedulingReports.Rpt10010221(ReportLines);
                    return;
                case "10010222.RPF":
                    SchedulingReports.Rpt10010222(ReportLines);
                    return;

                case "10010321.RPF":
                    SchedulingReports.Rpt10010321(ReportLines);
                    return;

                case "10010331.RPF":
                    SchedulingReports.Rpt10010331(ReportLines);
                    return;
                case "10010341.RPF":
                    SchedulingReports.Rpt10010341(ReportLines);
                    return;
                case "10010421.RPF":
                    SchedulingReports.Rpt10010421(ReportLines);
                    break;

                case "10010641.RPF":
                    SchedulingReports.Rpt10010641(ReportLines);
                    break;

                case "10010646.RPF":
                    SchedulingReports.Rpt10010646(ReportLines);
                    break;

                case "10010647.RPF":
                    // Both flags are passed as false.
                    SchedulingReports.Rpt10010647(ReportLines, false,false);
                    break;

                case "10010721.RPF":
                    SchedulingReports.Rpt10010721(ReportLines);
                    break;

                case "10030021.RPF":
                    SchedulingReports.Rpt10030021(ReportLines);
                    break;
                #endregion


                #region Service Reports

                case "11010291.RPF":
                    ServiceReports.Rpt11010291(ReportLines);
                    break;

                case "11010321.RPF":
                    ServiceReports.Rpt11010321(ReportLines);
                    break;

                case "11010326.RPF":
                    ServiceReports.Rpt11010326(ReportLines);
                    break;

                case "11010421.RPF":
                    ServiceReports.Rpt11010421(ReportLines);
                    break;

                case "11010431.RPF":
                    ServiceReports.Rpt11010431(ReportLines);
                    break;

                case "11010441.RPF":
                    ServiceReports.Rpt11010441(ReportLines);
                    break;

                case "11010451.RPF":
                    ServiceReports.Rpt11010451(ReportLines);
                    break;

                case "11010721.RPF":
                    ServiceReports.Rpt11010721(ReportLines);
                    break;

                #endregion

                #region Inventory Reports

                case "12010321.RPF":
                    InventoryReports.Rpt12010321(ReportLines);
                    break;

                case "12010331.RPF":
                    InventoryReports.Rpt12010331(ReportLines);
                    break;

                case "12010341.RPF":
                    InventoryReports.Rpt12010341(ReportLines);
                    break;

                case "12010351.RPF":
                    InventoryReports.Rpt12010351(ReportLines);
                    break;

                case "12010421.RPF":
                    InventoryReports.Rpt12010421(ReportLines);
                    break;

                case "12010431.RPF":
                    InventoryReports.Rpt12010431(ReportLines);
                    break;

                case "12010441.RPF":
                    InventoryReports.Rpt12010441(ReportLines);
                    break;

                #endregion

                #region Utility Reports

                case "13070021.RPF":
                    UtilityReports.Rpt13070021(ReportLines);
                    break;

                case "13070022.RPF":
                    UtilityReports.Rpt13070022(ReportLines);
                    break;

                #endregion

                // Any file name not matched above runs the standard report.
                default:
                    StandardReports.Rpt00020000(ReportLines);
                    break;
            }
        }
        #endregion


    }
}
