/*
 * Checks the printer's paper size before a print run and turns the report's selection rows into a
 * where clause and a readable summary of the same criteria. Create_Where_Clause walks up to
 * fifteen rows in ReportObjects, looks up each field's type, length and descriptions through
 * MiddleMan.Dbs_Get_Prp_New, and writes each row's condition twice. The where clause gets column
 * names and typed literals, and GlobalValues.RepSel gets the field's description and the values as
 * typed. The period/year condition is appended to both after the rows. A failure shows a message
 * and turns PrintingStopLight red.
 */
using System;
using System.Text;
using Sage.Diagnostics;
using ZalriRix.DataAccess;
using ZalriRix.Messaging;
using ZalriRix.PrintingUtilities;
using ZalriRix.ReportManager;
using ZalriRix.StringUtilities;

namespace ZalriRix.MasterBuilder.Reporting
{
    public partial class ReportInitializer
    {
        /// <summary>
        /// A paper size the printer reports without a width or height cannot be printed on; the
        /// user is told and the run stops. Pages larger than the paper are printed in tiles.
        /// </summary>
        private static bool PreventInvalidPapersizePrinting(System.Drawing.Printing.PrintDocument document)
        {
            // A null paper size, or a width or height of zero or less, returns true after the
            // message. The message names the printer so the user knows where to change the paper.
            System.Drawing.Printing.PaperSize paperSize = document.DefaultPageSettings.PaperSize;
            if (paperSize == null || paperSize.Width <= 0 || paperSize.Height <= 0)
            {
                MBMessageBox.mbMsgBox("Unable to print. The paper size selected for " + document.PrinterSettings.PrinterName + " is not valid. Choose another paper size and try again.");
                return true;
            }
            return false;
        }

        /// <summary>
        /// Builds the report's where clause from the selection criteria rows in ReportObjects and
        /// the period/year selection, and the readable selection text in GlobalValues.RepSel, as
        /// the scheduled report runner builds them (075 CScheduledReport).
        /// </summary>
        private string Create_Where_Clause()
        {
            // This stays empty unless the try block reaches its assignment near the end. The catch
            // returns it as it stands.
            string Create_Where_Clause = string.Empty;
            MiddleMan.FldPrp FldPrp = new MiddleMan.FldPrp();
            string Tok_Str = string.Empty;
            string Tok1 = string.Empty;
            string Flg_NmTry = string.Empty;
            string Flg_Txt_Or = string.Empty;
            string FldNm;

            // The builder's length decides two things later: whether a row gets a leading And/Or,
            // and whether the period/year condition needs " And ".
            StringBuilder where = new StringBuilder();
            where.Append(string.Empty);

            try
            {
                // The summary is cleared first so criteria from an earlier report never carry into
                // this one.
                GlobalValues.RepSel = "";

                // The arrays are read from index 1. The loop stops at the first row with no field,
                // so rows after a gap are ignored.
                for (int i = 1; i <= 15; i++)
                {
                    if (ReportObjects.DataField1[i] == null) break;
                    FldNm = ReportObjects.DataField1[i];
                    // FldPrp is filled by reference. Its FldTyp picks how the value is written
                    // below, and FldLen sets the padding for text fields.
                    MiddleMan.Dbs_Get_Prp_New(FldNm, ref FldPrp);

                    string whereType = string.Empty;
                    if (ReportObjects.WhereType[i] != null) whereType = ReportObjects.WhereType[i];

                    // This switch compares case-insensitively. Checked and the zero tests need no
                    // typed value, so a placeholder fills Tok_Str to get the row past the check
                    // below. Every other type reads both selection values, and Selection2 is the
                    // upper bound for Between.
                    switch (whereType.ToUpper())
                    {
                        case "CHECKED":
                            Tok_Str = "1"; //got to fill this with something or the next if statement will not see a non empty string
                            break;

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

                    // A row adds a condition when it has a first value, or when its second value
                    // is visible and non-empty.
                    if (Tok_Str.Length > 0 || (ReportObjects.IsVisible2[i] && Tok1.Length > 0))
                    {
                        if (i > 1) Flg_NmTry = " " + ReportObjects.AndOr[i] + " ";
                        // Checked and Not Checked become an equality against the placeholder 1 or
                        // 0. A numeric field then yields, for example, FLD = 1.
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

                        if (where.ToString().Length == 0) Flg_NmTry = "";

                        // The summary shows this description where the where clause uses the
                        // column name.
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
                                        // Text-like values are padded with spaces to the field
                                        // length and compared in upper case against Upper(field).
                                        // For example, with FldLen 6 the value "ab" becomes "ab
                                        // ". The clause gets 'AB     ', because the code adds one
                                        // more space before the closing quote, and the summary
                                        // shows 'ab    ' in its typed case. A value longer than
                                        // FldLen is neither padded nor cut.
                                        if (Tok_Str.Length < FldPrp.FldLen)
                                        {
                                            Tok_Str += new string(' ', FldPrp.FldLen - Tok_Str.Length);
                                        }
                                        where.Append(Flg_NmTry + ReportObjects.OpenParen[i] + "Upper(" + FldNm + ")" + Flg_Txt_Or + "'" + Tok_Str.ToUpper() + " '" + ReportObjects.CloseParen[i]);
                                        GlobalValues.RepSel = GlobalValues.RepSel + Flg_NmTry.ToLower() + ReportObjects.OpenParen[i] + FldDsc + Flg_Txt_Or + "'" + Tok_Str + "'" + ReportObjects.CloseParen[i];
                                        break;

                                    // Only the first character is kept, in upper case. "yes" gives
                                    // 'Y ' in the clause and 'Y' in the summary, and an empty
                                    // value gives an empty literal instead of failing.
                                    case "Y":
                                        where.Append(Flg_NmTry + ReportObjects.OpenParen[i] + FldNm + Flg_Txt_Or + "'" + Tok_Str.Substring(0, Math.Min(Tok_Str.Length, 1)).ToUpper() + " '" + ReportObjects.CloseParen[i]);
                                        GlobalValues.RepSel = GlobalValues.RepSel + Flg_NmTry.ToLower() + ReportObjects.OpenParen[i] + FldDsc + Flg_Txt_Or + "'" + Tok_Str.Substring(0, Math.Min(Tok_Str.Length, 1)).ToUpper() + "'" + ReportObjects.CloseParen[i];
                                        break;

                                    // Dates are wrapped in # in the clause but shown bare in the
                                    // summary.
                                    case "D":
                                        where.Append(Flg_NmTry + ReportObjects.OpenParen[i] + FldNm + Flg_Txt_Or + "#" + Tok_Str + "#" + ReportObjects.CloseParen[i]);
                                        GlobalValues.RepSel = GlobalValues.RepSel + Flg_NmTry.ToLower() + ReportObjects.OpenParen[i] + FldDsc + Flg_Txt_Or + Tok_Str + ReportObjects.CloseParen[i];
                                        break;

                                    // Numbers go through Str_Num_Val and are written unquoted and
                                    // trimmed, so the clause and the summary show the same
                                    // converted value.
                                    case "N":
                                        where.Append(Flg_NmTry + ReportObjects.OpenParen[i] + FldNm + Flg_Txt_Or + MBString.Str_Num_Val(Tok_Str).ToString().Trim() + ReportObjects.CloseParen[i]);
                                        GlobalValues.RepSel = GlobalValues.RepSel + Flg_NmTry.ToLower() + ReportObjects.OpenParen[i] + FldDsc + Flg_Txt_Or + MBString.Str_Num_Val(Tok_Str).ToString().Trim() + ReportObjects.CloseParen[i];
                                        break;
                                }
                                break;

                            // Contains uses the $ operator with the value as typed. It is neither
                            // uppercased nor padded.
                            case "Contains":
                                where.Append(Flg_NmTry + ReportObjects.OpenParen[i] + FldNm + " $ '" + Tok_Str + "'" + ReportObjects.CloseParen[i]);
                                GlobalValues.RepSel = GlobalValues.RepSel + Flg_NmTry.ToLower() + ReportObjects.OpenParen[i] + FldDsc + " contains '" + Tok_Str + "'" + ReportObjects.CloseParen[i];
                                break;

                            // Between is written only for date and number fields. For other types
                            // the row adds nothing. For a number, "10" and "20" give FLD Between
                            // 10 And 20 in the clause and "description 10 to 20" in the summary.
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

                            case "In List":
                                // Removing spaces lets "3, 7" be handled like "3,7".
                                Tok_Str = Tok_Str.Replace(" ", "");//remove any left/right spaces the user may have put in the <Selection1> item

                                //Is it anything other than a list of numbers
                                if (MBString.Str_Not_Ins(0, Tok_Str, "0123456789,."))
                                {
                                    Tok_Str = MBString.Str_Num_Val(Tok_Str).ToString().Trim();
                                    where.Append(Flg_NmTry + ReportObjects.OpenParen[i] + FldNm + " = " + Tok_Str + ReportObjects.CloseParen[i]);
                                    GlobalValues.RepSel = GlobalValues.RepSel + Flg_NmTry.ToLower() + ReportObjects.OpenParen[i] + FldDsc + " = " + Tok_Str;
                                }
                                else
                                {
                                    GlobalValues.RepSel = GlobalValues.RepSel + Flg_NmTry.ToLower() + ReportObjects.OpenParen[i] + FldDsc + " in list " + Tok_Str;
                                    where.Append(Flg_NmTry + ReportObjects.OpenParen[i] + "(");
                                    // Flg_Txt_Or is reused as the separator: empty before the
                                    // first item and " Or " before each later one, so the items
                                    // are joined inside one pair of parentheses.
                                    Flg_Txt_Or = "";
                                    // Str_Nxt_Str takes Tok_Str by reference, and the loop runs
                                    // until Tok_Str is empty.
                                    while (Tok_Str.Length > 0)
                                    {
                                        where.Append(Flg_Txt_Or + FldNm + " = " + MBString.Str_Nxt_Str(1, ref Tok_Str, ","));
                                        Flg_Txt_Or = " Or ";
                                    }
                                    where.Append(")" + ReportObjects.CloseParen[i]);
                                }
                                break;

                            // The zero tests ignore any typed value and compare the field with a
                            // literal 0, whatever its type.
                            case "= Zero":
                                where.Append(Flg_NmTry + ReportObjects.OpenParen[i] + FldNm + " = 0" + ReportObjects.CloseParen[i]);
                                GlobalValues.RepSel = GlobalValues.RepSel + Flg_NmTry.ToLower() + ReportObjects.OpenParen[i] + FldDsc + " = 0" + ReportObjects.CloseParen[i];
                                break;

                            case "<> Zero":
                                where.Append(Flg_NmTry + ReportObjects.OpenParen[i] + FldNm + " <> 0" + ReportObjects.CloseParen[i]);
                                GlobalValues.RepSel = GlobalValues.RepSel + Flg_NmTry.ToLower() + ReportObjects.OpenParen[i] + FldDsc + " <> 0" + ReportObjects.CloseParen[i];
                                break;

                            // Any other type, including a type matched above only under different
                            // letter case, adds nothing to either output.
                            default:
                                break;
                        }
                    }
                }

                // The period/year condition comes after all rows. It is joined with "And", or
                // stands alone when no row added anything.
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

                    // The summary joins it with a lowercase "and", matching the lowercased
                    // connectors used for the rows.
                    if (GlobalValues.RepSel.Length == 0)
                        GlobalValues.RepSel = ReportObjects.PeriodYearRepSel;
                    else
                        GlobalValues.RepSel = GlobalValues.RepSel + " and " + ReportObjects.PeriodYearRepSel;
                }

                // The result is set before Rpt_Sze_Txt runs, so a failure there still returns the
                // finished clause.
                Create_Where_Clause = where.ToString().Trim();
                ReportUtilities.Rpt_Sze_Txt(60, ref GlobalValues.RepSel, ",");
            }
            catch (Exception ex)
            {
                // A criteria row that cannot be read stops the run instead of printing without it.
                Log.Exception(ex);
                MBMessageBox.mbMsgBox("Error in Create_Where_Clause. " + ex.Message);
                // The stop light is turned red. The returned clause is empty unless the failure
                // came from Rpt_Sze_Txt.
                PrintingStopLight.IsRed = true;
            }

            return Create_Where_Clause;
        }
    }
}
