/*
 * Builds the pieces that report setup needs around posting periods and years. It turns period
 * selections into SQL-style WHERE fragments on a period field and its "postyr" field, maps fiscal
 * periods to calendar months, and tests transactions against period ranges. It also decides
 * whether a report can be scheduled or needs a period. Selection text comes from
 * SetPeriodYearSelection in the form "03   2021   (Mar 2021)"; GetPeriodAndYearFromCriteria parses
 * it back, and the criteria builders use the result. Shared static state is read or rewritten
 * throughout: GlobalValues.FscYrd, RepSel, RptHdr, RepClc and ObjDta, plus the page-range fields
 * and the font cache.
 */
using NorveTor.SQL;
using ZalriRix.DataAccess;
using ZalriRix.DateUtilities;
using ZalriRix.DrillDown;
using ZalriRix.StringUtilities;
using System;
using System.Drawing.Text;
using System.Text;

namespace ZalriRix.ReportManager
{
    public partial class ReportUtilities
    {
        /// <summary>
        /// Walks calc one record at a time until it is empty. Each record is a CHR165-ended field
        /// followed by three tab-ended fields, and the second of those four is dropped. The loop
        /// ends only because each Str_Nxt_Stx call consumes text from calc through its ref
        /// parameter. Each kept field is followed by a tab, so the output always ends with a tab
        /// when calc was not empty.
        /// </summary>
        private static String StripOutDisplayedName(String calc)
        {
            StringBuilder tempStrBuilder = new StringBuilder();
            while (calc.Length > 0)
            {
                tempStrBuilder.Append(MBString.Str_Nxt_Stx(ref calc, GlobalValues.CHR165));
                tempStrBuilder.Append("\t");
                // Reads the field after the CHR165 piece and throws it away, so it never reaches
                // the output.
                MBString.Str_Nxt_Stx(ref calc, "\t");
                tempStrBuilder.Append(MBString.Str_Nxt_Stx(ref calc, "\t"));
                tempStrBuilder.Append("\t");
                tempStrBuilder.Append(MBString.Str_Nxt_Stx(ref calc, "\t"));
                tempStrBuilder.Append("\t");
            }
            return tempStrBuilder.ToString();
        }

        /// <summary>
        /// Stores the range in the partial class's static fields as given, with no check that
        /// firstPage &lt;= lastPage; every later reader sees the last values set.
        /// </summary>
        public static void SetDrillDownPageRange(Int32 firstPage, Int32 lastPage)
        {
            mFirstPage = firstPage;
            mLastPage = lastPage;
        }

        /// <summary>
        /// Uses _testedFonts as a cache of fonts already found, so a repeated lookup of an
        /// installed font skips enumeration. A font that is not found is never cached, so each miss
        /// enumerates the installed families again. The name match is exact and case-sensitive.
        /// </summary>
        public static Boolean FontIsInstalled(String fontName)
        {
            if (_testedFonts.Contains(fontName))
            {
                return true;
            }
            // The using block disposes the InstalledFontCollection after the search, whatever the
            // outcome.
            using (var fonts = new InstalledFontCollection())
            {
                bool fontFound = false;
                for (var i = 0; i < fonts.Families.Length; i++)
                {
                    if (fonts.Families[i].Name == fontName)
                    {
                        fontFound = true;
                        _testedFonts.Add(fontName);
                        break;
                    }
                }

                return fontFound;
            }
        }

        public static String GetUserDefOrLocalizedDataIfExists(String libraryDef, String userDef, String canadaDef)
        {
            // Passes GlobalValues.IsCanadaVersion so that the shared string helper can choose
            // between the Canadian definition and the others.
            return MBString.GetUserDefOrLocalizedDataIfExists(
                libraryDef,
                userDef, 
                canadaDef,
                GlobalValues.IsCanadaVersion);
        }

        public static Boolean CanScheduleReport(String reportName)
        {
            Boolean retVal = false;

            // Upper-casing the name lets "01010021.rpf" match the listed "01010021.RPF". A null
            // reportName throws here.
            switch (reportName.ToUpper())
            {
                case "01010021.RPF":
                case "01020021.RPF":
                case "01030121.RPF":
                case "01050021.RPF":
                case "01060021.RPF":
                case "01060022.RPF":
                case "01060023.RPF":
                case "01060031.RPF":
                case "01100021.RPF":
                case "02080021.RPF":
                case "03030121.RPF":
                case "03030131.RPF":
                case "03030221.RPF":
                case "03030231.RPF":
                case "03040021.RPF":
                case "03040022.RPF":
                case "03040023.RPF":
                case "03040024.RPF":
                case "04010299.RPF":
                case "04030421.RPF":
                case "04030221.RPF":
                case "04030521.RPF":
                case "04030522.RPF":
                case "04030523.RPF":
                case "04030621.RPF":
                case "04030721.RPF":
                case "04030821.RPF":
                case "04070321.RPF":
                case "04070521.RPF":
                case "05010421.RPF":
                case "05010422.RPF":
                case "05010431.RPF":
                case "05010432.RPF":
                case "05010471.RPF":
                case "05010583.RPF":
                case "05010584.RPF":
                case "05010621.RPF":
                case "05010626.RPF":
                case "05010631.RPF":
                case "05010636.RPF":
                case "05010651.RPF":
                case "05010656.RPF":
                case "05010661.RPF":
                case "05010726.RPF":
                case "05020421.RPF":
                case "05020422.RPF":
                case "05020431.RPF":
                case "05020432.RPF":
                case "05020436.RPF":
                case "05020437.RPF":
                case "05020442.RPF":
                case "05020443.RPF":
                case "05020452.RPF":
                case "05020457.RPF":
                case "05020521.RPF":
                case "05010461.RPF":
                case "05010466.RPF":
                case "05040321.RPF":
                case "05040331.RPF":
                case "06011221.RPF":
                case "06011231.RPF":
                case "06011241.RPF":
                case "06011299.RPF":
                case "06011321.RPF":
                case "06011326.RPF":
                case "06011341.RPF":
                case "06120021.RPF":
                case "08010422.RPF":
                case "08010427.RPF":
                case "08010432.RPF":
                case "08010437.RPF":
                case "08040021.RPF":
                case "08050021.RPF":
                case "08060021.RPF":
                case "09010621.RPF":
                case "09050071.RPF":
                case "12040021.RPF":
                case "13050000.RPF":
                case "13060021.RPF":
                case "13070099.RPF":
                case "88888888.RPF":
                case "99999999.RPF":
                    // Every listed built-in report is refused scheduling.
                    retVal = false;
                    break;
                default:
                    // Any unlisted report can be scheduled unless it is a custom report. A custom
                    // report can be scheduled only when ReportFileReader finds it has no
                    // variables.
                    if (ReportFileReader.IsCustomReport(reportName))
                    {
                        retVal = ReportFileReader.IsReportFreeOfVariables(reportName);
                    }
                    else
                    {
                        retVal = true;
                    }
                    break;
            }

            return retVal;
        }
        public static String GetPeriodWhereClauseDelimiter(String criteriaOperator)
        {
            // Maps the operator labels shown to the user to comparison text, with case-sensitive
            // matching. "Checked" and "Not Checked" both give " = ". "Between" and "= Zero" come
            // back as markers rather than operators, so callers must treat them separately. An
            // unknown label returns an empty string.
            String delimiter = String.Empty;
            switch (criteriaOperator)
            {
                case "Equal":
                case "Checked":
                case "Not Checked":
                    delimiter = " = ";
                    break;
                case "Greater":
                    delimiter = " > ";
                    break;
                case "Less":
                    delimiter = " < ";
                    break;
                case "Greater or =":
                    delimiter = " >= ";
                    break;
                case "Less or =":
                    delimiter = " <= ";
                    break;
                case "Not equal":
                    delimiter = " <> ";
                    break;
                case "Between":
                    delimiter = "Between";
                    break;
                case "= Zero":
                    delimiter = "= Zero";
                    break;
            }            
            return delimiter;
        }

        public static void GetPeriodAndYearFromCriteria(String criteria, out Int32 period, out Int32 year)
        {            
            // Reads the period from the start of the criteria text, and the cast drops any
            // fraction. For "03   2021   (Mar 2021)" this gives 3.
            period = (Int32)MBString.Str_Num_Val(criteria);
            year = 0;
            // A period of zero or less leaves year at 0. GetPeriodYearBetweenCriteria depends on
            // this to spot a missing second bound.
            if (period > 0)
            {
                if (criteria.Contains("("))
                {
                    String temp;
                    // The leading spaces are trimmed first, so the first space-delimited token is
                    // the period itself and not an empty string.
                    criteria = criteria.TrimStart();
                    // Removes the period token from criteria. The returned text is not used; only
                    // the shortened criteria matters. In the example, "2021   (Mar 2021)" is left,
                    // and the year 2021 is read from it.
                    temp = MBString.Str_Nxt_Stx(ref criteria, " ").Trim();
                    criteria = criteria.TrimStart();
                    year = (Int32)MBString.Str_Num_Val(criteria);
                }
                else
                {
                    // Text with no "(" carries no year, so the current fiscal year is used.
                    year = GetCurrentFiscalYear();
                }
            }            
        }

        public static Int32 GetCurrentFiscalYear()
        {
            // The fiscal year is the year part of the date held in GlobalValues.FscYrd.
            return MBDate.GetYearValue(GlobalValues.FscYrd);
        }

        public static String GetPeriodYearCriteria(String periodTableDotField, String comparisonOperator, String selectedPeriodYear)
        {
            // Compares (year, period) as an ordered pair. The posting-year field is found by
            // keeping the first 7 characters of periodTableDotField and appending "postyr", so
            // "prdsts.actprd" pairs with "prdsts.postyr". A field shorter than 7 characters
            // throws.
            Int32 period;
            Int32 year;
            GetPeriodAndYearFromCriteria(selectedPeriodYear, out period, out year);

            String criteria = String.Empty;
            switch (comparisonOperator.Trim())
            {
                // Not-equal matches a row whose period or year differs from the selection.
                case "<>":
                    criteria = "(( " + periodTableDotField + "<" + period.ToString() + " Or " + periodTableDotField + ">" + period.ToString()
                        + ") Or ( " + periodTableDotField.Substring(0, 7) + "postyr  < " + year.ToString() + " Or " + periodTableDotField.Substring(0, 7) + "postyr > " + year.ToString() + "))";
                    break;
                case "=":
                    criteria = "(" + periodTableDotField + comparisonOperator + period.ToString() + " And "
                        + periodTableDotField.Substring(0, 7) + "postyr " + comparisonOperator + year.ToString() + ")";
                    break;
                // For "<" with period 5 of 2021 this gives "(( prdsts.actprd<5 And prdsts.postyr
                // = 2021) Or ( prdsts.postyr <2021))", meaning earlier periods of the same year or
                // any earlier year.
                case "<":
                case ">":
                    criteria = "(( " + periodTableDotField + comparisonOperator + period.ToString() + " And " + periodTableDotField.Substring(0, 7) + "postyr  = " + year.ToString()
                              + ") Or ( " + periodTableDotField.Substring(0, 7) + "postyr " + comparisonOperator + year.ToString() + "))";
                    break;
                // The inclusive forms keep the comparison on the period within the same year, but
                // use a strict comparison on the year itself.
                case "<=":
                    criteria = "(( " + periodTableDotField + comparisonOperator + period.ToString() + " And " + periodTableDotField.Substring(0, 7) + "postyr  = " + year.ToString()
                              + ") Or ( " + periodTableDotField.Substring(0, 7) + "postyr < " + year.ToString() + "))";
                    break;
                case ">=":
                    criteria = "(( " + periodTableDotField + comparisonOperator + period.ToString() + " And " + periodTableDotField.Substring(0, 7) + "postyr  = " + year.ToString()
                              + ") Or ( " + periodTableDotField.Substring(0, 7) + "postyr > " + year.ToString() + "))";
                    break;
            }

            // An operator that matches no case, after trimming, returns an empty string.
            return criteria;
        }

        /// <summary>
        /// Builds a condition for period 0 in the year that GetPeriodZeroYear reads from prdsts. If
        /// that table has no period-0 row, the year is 0.
        /// </summary>
        public static String GetPeriodZeroCriteria(Connection connection, String periodTableDotField)
        {
            Int32 period = 0;
            Int32 year;
            year = GetPeriodZeroYear(connection);

            return "( " + periodTableDotField + " = " + period.ToString() + " And " + periodTableDotField.Substring(0, 7) + "postyr  = " + year.ToString() + ")";
        }

        public static String GetPeriodYearBetweenCriteria(String periodTableDotField,
                                                           String firstPeriodYearCriteria,
                                                           String secondPeriodYearCriteria)
        {
            String criteria = String.Empty;
            // The posting-year field uses the same rule as GetPeriodYearCriteria: the first 7
            // characters of the period field plus "postyr".
            String postingYearField = periodTableDotField.Substring(0, 7) + "postyr";

            Int32 firstPeriod;
            Int32 firstYear;
            GetPeriodAndYearFromCriteria(firstPeriodYearCriteria, out firstPeriod, out firstYear);

            Int32 secondPeriod;
            Int32 secondYear;
            GetPeriodAndYearFromCriteria(secondPeriodYearCriteria, out secondPeriod, out secondYear);

            // A second bound with no usable period parses to year 0, so the range is treated as
            // lying within the first year.
            if (secondYear == 0)
            {
                secondYear = firstYear;
            }

            if (firstYear == secondYear)
            {
                if (firstPeriod == secondPeriod)
                {
                    criteria = "( " + periodTableDotField + " = " + firstPeriod.ToString()
                                    + " And " + postingYearField + " = " + firstYear.ToString() + ")";
                }
                else
                {
                    // Within one year this is a plain inclusive period range. Equal periods
                    // collapse to a single equality above.
                    criteria = "( " + periodTableDotField + " >= " + firstPeriod.ToString()
                                    + " And " + periodTableDotField + " <= " + secondPeriod.ToString()
                                    + " And " + postingYearField + " = " + firstYear.ToString() + ")";
                }
            }
            else
            {
                // Across years, each year gets its own OR branch. For 10/2020 to 3/2022 the result
                // is "(( prdsts.postyr = 2020 And prdsts.actprd >= 10) Or ( prdsts.postyr = 2021
                // And prdsts.actprd > 0) Or ( prdsts.postyr = 2022 And prdsts.actprd <= 3))".
                // Middle years exclude period 0. If secondYear is below firstYear, the loop never
                // runs and "()" is returned.
                String operatorJoiner = String.Empty;
                criteria = "(";
                for (int year = firstYear; year <= secondYear; year++)
                {
                    if (year == firstYear)
                    {
                        criteria += "( " + postingYearField + " = " + firstYear.ToString()
                            + " And " + periodTableDotField + " >= " + firstPeriod.ToString() + ")";
                        // The joiner stays empty until the first year's branch is written, so no
                        // leading " Or " appears.
                        operatorJoiner = " Or ";
                    }
                    else if (year == secondYear)
                    {
                        criteria += operatorJoiner + "( " + postingYearField + " = " + secondYear.ToString()
                            + " And " + periodTableDotField + " <= " + secondPeriod.ToString() + ")";
                    }
                    else
                    {
                        criteria += operatorJoiner + "( " + postingYearField + " = " + year.ToString()
                            + " And " + periodTableDotField + " > 0)";
                    }
                }
                criteria += ")";
            }

            return criteria;
        }

        public static Boolean RequirePeriodSelection(String baseReportFileName)
        {
            // Removes the first ".rpf" found, matched without regard to case, leaving the base
            // name. "02010021.RPF" becomes "02010021".
            if (baseReportFileName.ToLower().Contains(".rpf"))
            {
                Int32 extensionPos = baseReportFileName.IndexOf(".rpf", StringComparison.OrdinalIgnoreCase);
                baseReportFileName = baseReportFileName.Remove(extensionPos, 4);
            }

            // The base name must match a listed name exactly, with case-sensitive matching; every
            // other name returns false.
            switch (baseReportFileName)
            {
                case "02010021":
                case "02010031":
                case "02020021":
                case "02020031":
                case "02030021":
                case "02030031":
                case "02030032":
                case "02030033":
                case "02030041":
                case "02030051":
                case "02030053":
                case "02030061":
                case "02030071":
                case "02040021":
                case "02040031":
                case "02040041":
                case "02040051":
                case "02040053":
                case "02050021":
                case "02050031":
                case "02080021":
                case "02090021":
                case "03010421":
                case "03010431":
                case "03010441":
                case "03010451":
                case "04010299":
                case "04010421":
                case "04010431":
                case "04010441":
                case "04010451":
                case "04010521":
                case "04010531":
                case "06010461":
                case "06010521":
                case "06010531":
                case "06010536":
                case "06010821":
                case "06030041":
                case "06030042":
                case "11010421":
                case "11010431":
                case "11010441":
                case "11010451":
                case "12010321":
                case "12010331":
                case "12010341":
                case "12010351":
                    return true;
            }

            return false;
        }

        public static Boolean DeterminePeriodRequired(String criteria, String calcs, Boolean rpfDefinedRequired)
        {
            // A requirement set in the report definition takes precedence over the content checks.
            if (rpfDefinedRequired)
            {
                return true;
            }

            // Without that flag, a period is required only when both conditions hold: the criteria
            // refer to an actprd or actper field, and the calculations contain "[P]". Both checks
            // are case-sensitive.
            if (((criteria.Contains(".actprd")) || (criteria.Contains(".actper"))) && (calcs.Contains("[P]")))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Set period and posting year selections using the fiscal year as the posting year
        /// </summary>
        /// <returns>Concatenated string of the posting period, posting year and calendar month</returns>        
        public static String SetPeriodYearSelection(Int32 period)
        {
            // The year passed on comes from GlobalValues.FscYrd.
            return SetPeriodYearSelection(period, GetCurrentFiscalYear());
        }

        /// <summary>
        /// Set period and posting year selections using a specified posting year
        /// </summary>
        /// <returns>Concatenated string of the posting period, posting year and calendar month</returns>        
        public static String SetPeriodYearSelection(Int32 period, Int32 postingYear)
        {
            String periodSelection = String.Empty;

            // Single-digit periods get a leading zero, so period 3 of 2021 gives "03   2021   (Mar
            // 2021)" when the fiscal date falls in December. The three-space layout is what
            // GetPeriodAndYearFromCriteria and GetPeriodReportSubTitle parse.
            if (period < 10)
            {
                periodSelection = "0" + period.ToString();
            }
            else
            {
                periodSelection = period.ToString();
            }

            return periodSelection + "   " + postingYear.ToString() + "   (" + GetCalendarMonthAndYearForPeriod(postingYear, period) + ")";
        }

        public static String GetCalendarMonthAndYearForPeriod(Int32 fiscalYear, Int32 period)
        {
            String calendarMonthAndYear = String.Empty;

            // Treats the month of the FscYrd date as period 12. The date is moved to the requested
            // fiscal year, then stepped back 12 minus period months. If FscYrd parses to 30 Jun,
            // then fiscal year 2021, period 1 gives 30 Jun 2021 minus 11 months, which is "Jul
            // 2020". Period 0 goes back a full 12 months. The month abbreviation follows the
            // current culture.
            DateTime fDate = MBDate.Parse(GlobalValues.FscYrd);
            DateTime sDate = fDate.AddYears(fiscalYear - fDate.Year);

            calendarMonthAndYear = sDate.AddMonths(period - 12).ToString("MMM yyyy");

            return calendarMonthAndYear;
        }

        public static DateTime GetCalendarDateForPeriod(Int32 fiscalYear, Int32 period)
        {
            // Uses the same arithmetic as GetCalendarMonthAndYearForPeriod but returns the date
            // itself. AddMonths keeps the day or moves it to the end of a shorter month, so 31 Dec
            // stepped back 10 months lands on the last day of February.
            DateTime fDate = MBDate.Parse(GlobalValues.FscYrd);
            DateTime sDate = fDate.AddYears(fiscalYear - fDate.Year);

            DateTime calendarDate = sDate.AddMonths(period - 12);

            return calendarDate;
        }

        public static Int32 GetPeriodZeroYear(Connection connection)
        {
            Int32 year = 0;
            string query = String.Empty;
            // The ascending sort and the break after the first row mean the earliest posting year
            // with a period-0 row is returned. With no rows, 0 is returned.
            query = "Select postyr from prdsts Where actprd = 0 order by postyr";
            var idReturned = new string[2];

           var dataReturned = connection.ReadData(query);

                var fldData = dataReturned.GetFieldData();
                if (fldData.Count > 0)
                {
                    foreach (string data in fldData)
                    {
                        idReturned = MBString.ConvertToStringArray(data);
                        // Takes the year from element 1 of the first converted row.
                        year = (Int32)MBString.Str_Num_Val(idReturned[1]);
                        break;
                    }
                }
            return year;
        }

        public static void GetPeriodZeroReportSubTitle()
        {
            // Rewrites the shared report subtitle in GlobalValues.RepSel so that it names period
            // zero. Positions are found in a lower-cased copy but applied to the original text.
            if (GlobalValues.RepSel.ToLower().Contains("period"))
            {
                Int32 periodSubTitlePos = GlobalValues.RepSel.ToLower().IndexOf("period");
                // Both positions are relative to the start of "period", which is why
                // periodSubTitlePos is added back when slicing.
                Int32 andPos = GlobalValues.RepSel.ToLower().Substring(periodSubTitlePos).IndexOf(" and ");
                Int32 commaPos = GlobalValues.RepSel.ToLower().Substring(periodSubTitlePos).IndexOf(",");
                // Only the phrase from "period" up to the next " and " or ",", whichever comes
                // first, is replaced. Everything after it is kept.
                if (andPos > -1 && (commaPos == -1 || andPos < commaPos))
                {
                    String rightTitle = GlobalValues.RepSel.Substring(periodSubTitlePos + andPos);
                    GlobalValues.RepSel = GlobalValues.RepSel.Substring(0, periodSubTitlePos) + "Period Zero " + rightTitle;
                }
                else if (commaPos > -1)
                {
                    String rightTitle = GlobalValues.RepSel.Substring(periodSubTitlePos + commaPos);
                    GlobalValues.RepSel = GlobalValues.RepSel.Substring(0, periodSubTitlePos) + "Period Zero" + rightTitle;
                }
                else
                {
                    // With no following separator, everything from "period" on is replaced.
                    // "Branch 1, Period 03 (Mar 2021)" becomes "Branch 1, Period Zero".
                    GlobalValues.RepSel = GlobalValues.RepSel.Substring(0, periodSubTitlePos) + "Period Zero";
                }
            }
            else if (GlobalValues.RepSel.Length == 0)
            {
                GlobalValues.RepSel = "Period Zero";
            }
            else
            {
                GlobalValues.RepSel = GlobalValues.RepSel + " and Period Zero";
            }
            // The rewritten subtitle is passed to Rpt_Sze_Txt with 60 and ",", and that call can
            // change RepSel again through ref.
            Rpt_Sze_Txt(60, ref GlobalValues.RepSel, ",");
        }

        public static Boolean TransactionIsBetweeenPeriodYearCriteria(Int32 transactionPeriod, Int32 transactionYear,
                                                                      Int32 periodCriteria1, Int32 periodCriteria2,
                                                                      Int32 yearCriteria1, Int32 yearCriteria2)
        {
            // Tests the (year, period) pair against an inclusive range from (periodCriteria1,
            // yearCriteria1) to (periodCriteria2, yearCriteria2). A year outside the year bounds
            // returns false straight away.
            Boolean retVal = false;

            if (transactionYear >= yearCriteria1 && transactionYear <= yearCriteria2)
            {
                if (yearCriteria1 == yearCriteria2)
                {
                    if (transactionPeriod >= periodCriteria1 && transactionPeriod <= periodCriteria2)
                    {
                        retVal = true;
                    }
                }
                else
                {
                    // For a range spanning years, the first year needs period >= periodCriteria1
                    // and the last year needs period <= periodCriteria2. Any middle year matches
                    // on any period. With bounds 10/2020 to 3/2022, 5/2021 is true and 2/2020 is
                    // false.
                    for (int year = yearCriteria1; year <= yearCriteria2; year++)
                    {
                        if (year == yearCriteria1)
                        {
                            if (transactionYear == year && transactionPeriod >= periodCriteria1)
                            {
                                retVal = true;
                            }
                        }
                        else if (year == yearCriteria2)
                        {
                            if (transactionYear == year && transactionPeriod <= periodCriteria2)
                            {
                                retVal = true;
                            }
                        }
                        else if (transactionYear == year)
                        {
                            retVal = true;
                        }
                    }
                }
            }
            return retVal;
        }

        //<summary>
        //This function determines if the transaction is before the first period/year criteria
        //</summary>
        public static Boolean TransactionIsBeforeFirstPeriodYearCriteria(Int32 transactionPeriod, Int32 transactionYear,
                                                                      Int32 periodCriteria1, Int32 yearCriteria1)
        {
            // Returns true only when the pair is strictly earlier. An equal year and period
            // returns false.
            Boolean retVal = false;

            if (transactionYear <= yearCriteria1)
            {

                if (transactionYear == yearCriteria1)
                {
                    if (transactionPeriod < periodCriteria1)
                    {
                        retVal = true;
                    }
                }
                else
                {
                    retVal = true;
                }

            }

            return retVal;
        }

        public static String GetPeriodReportSubTitle(String periodSelection)
        {
            // Shortens a selection such as "03   2021   (Mar 2021)" to "03 (Mar 2021)" by keeping
            // the first three characters and everything from "(". Text of four characters or less,
            // or with no "(", is returned unchanged.
            if ((periodSelection.Length > 4) && (periodSelection.IndexOf("(") > -1))
            {
                periodSelection = periodSelection.Substring(0, 3) + periodSelection.Substring(periodSelection.IndexOf("("));
            }

            return periodSelection;
        }

        /// <summary>
        /// Determine if the specified string is used in the report form design
        /// </summary>
        /// <param name="search">The string to search for</param>
        public static Boolean FormDesignContainsString(string search)
        {
            // Compares each design object's whole Text, ignoring case, rather than searching
            // inside it. The loop stops at the first match.
            Boolean retVal = false;
            for (int x = 0; x < GlobalValues.ObjDta.Count; x++)
            {
                if (GlobalValues.ObjDta[x].Text.ToLower() == search.ToLower())
                {
                    retVal = true;
                    break;
                }
            }

            return retVal;
        }

        public static void ReplaceFormDesignString(String search, String newString)
        {
            // Replaces the whole Text of every object equal to search, ignoring case, and does not
            // stop at the first match.
            for (int x = 0; x < GlobalValues.ObjDta.Count; x++)
            {
                if (GlobalValues.ObjDta[x].Text.ToLower() == search.ToLower())
                {
                    GlobalValues.ObjDta[x].Text = newString;
                }
            }
        }     

        public static void ReplaceReportHeaderCalculatedFields(Connection connection)
        {
            String[] clcNames = null;

            // Each calculated field named in the report header is looked up in
            // GlobalValues.RepClc. Its expression is resolved, running any embedded queries, and
            // the result replaces the name everywhere in GlobalValues.RptHdr. Element 0 of the
            // returned names is skipped.
            clcNames = CalcProcessing.GetCalculatedHeaderFields(GlobalValues.RptHdr);

            if (clcNames != null)
            {
                String cExp = GlobalValues.RepClc;

                for (int i = 1; i < clcNames.Length; i++)
                {                    
                    // pos is 1-based, and 0 means the name was not found. Only cExp is
                    // lower-cased, so a name matches only when its text is already lower case.
                    Int32 pos = cExp.ToLower().IndexOf(clcNames[i] + "\t") + 1;

                    // A match must sit at the start or right after a tab, so a name that ends
                    // another name is not picked up. "xcalc1\t" gives pos 2, and the 'x' before it
                    // rejects the match.
                    if (pos > 1)
                    {
                        if (cExp[pos - 2].ToString() != "\t")
                        {
                            pos = 0;
                        }
                    }

                    if (pos > 0)
                    {
                        String tempCexp = cExp.Substring(pos - 1);
                        // The expression is the third tab-separated field of the text starting at
                        // the name.
                        String expression = MBString.Str_Nxt_Str(3, ref tempCexp, "\t");
                        String originalExpression = expression;

                        expression = ManageQuotes(expression);

                        // Rpt_Rpc_Var is called only when the expression contains "]}".
                        if (expression.IndexOf("]}") >= 0)
                        {
                            Rpt_Rpc_Var(ref expression);
                        }

                        // Any bracketed queries in the expression are run here and replaced by
                        // their values before the expression is evaluated.
                        GetHeaderCalculatedFieldReplacementData(connection, ref expression, clcNames[i]);

                        expression = RemoveEmptyBogusCalcData(expression);

                        Rpt_Exp_Str(ref expression);
                        // The Str_Not_Ins check against digits, '.', ',' and the CHR166 and CHR164
                        // markers decides the path. Either the expression is evaluated by
                        // Str_Evl_Frm, or its markers are simply stripped.
                        if (MBString.Str_Not_Ins(0, expression.Trim(),
                                        "0123456789.," + GlobalValues.CHR166 + GlobalValues.CHR164))
                        {
                            expression = expression.Replace(GlobalValues.CHR163.ToString(), string.Empty);
                            String evalExpression = MBString.Str_Evl_Frm(expression);
                            // An evaluation failure comes back as the text "***ERROR***", which is
                            // turned into an exception quoting the expression as first read.
                            if (evalExpression == "***ERROR***")
                            {
                                String str = "An error has occurred while evaluating the following expression: ";
                                throw new CustomErrorException(str + originalExpression);
                            }
                            else
                            {
                                // The evaluated result is used only when NotePrintText is empty.
                                // Otherwise the expression keeps its text, with only CHR163
                                // removed.
                                if (GlobalValues.NotePrintText.Length == 0)
                                {
                                    evalExpression = evalExpression.Replace(GlobalValues.CHR164.ToString(), string.Empty);
                                    evalExpression = evalExpression.Replace(GlobalValues.CHR166.ToString(), string.Empty);
                                    expression = evalExpression;
                                }
                            }
                        }
                        else
                        {
                            expression = expression.Replace(GlobalValues.CHR166.ToString(), string.Empty);
                            expression = expression.Replace(GlobalValues.CHR164.ToString(), string.Empty);
                            expression = expression.Replace(GlobalValues.CHR163.ToString(), "");
                        }

                        // Commas are removed from the final text. Then every case-sensitive
                        // occurrence of the name in the header is replaced.
                        expression = expression.Replace(",", "");
                        GlobalValues.RptHdr = GlobalValues.RptHdr.Replace(clcNames[i], expression);
                    }
                }
            }
        } 

        private static void GetHeaderCalculatedFieldReplacementData(Connection connection, ref String ClcExp, String calcName)
        {
            MiddleMan.FldPrp FldPrp = new MiddleMan.FldPrp();
            Int32 PstSrt = 0;
            Int32 PstEnd = 0;
            String LstPrt = String.Empty;
            String MidPrt = String.Empty;
            String FstPrt = String.Empty;
            Int32 TempPos = 0;
            String TableField = String.Empty;
            String basevalues = String.Empty;
            String basetypes = String.Empty;
            Int32 MyPos = 0;
            String QryStr = String.Empty;
            String MyQry = String.Empty;
            Int32 pos = 0;
            String SQLFld = String.Empty;
            String SQLTyp = String.Empty;

            // Each pass handles the first bracketed query, such as "[select sum(prdsts.actprd)
            // from prdsts where ...]", runs it, and splices its values back into ClcExp. Passes
            // continue while FindStartOfQuery still finds a query start.
            while (FindStartOfQuery(ClcExp, out PstSrt))
            {
                if (ClcExp.Length >= (PstSrt + 2))
                {
                    // Returns without changing ClcExp any further when the character two positions
                    // after the start is "]".
                    if (ClcExp[PstSrt + 2].ToString() == "]")
                    {
                        return;
                    }
                }
                // Dates are normalised and CHR163 markers become '#' before the bracket positions
                // are found again, because these changes can shift them.
                ClcExp = Rpt_Fix_Dte(ClcExp);
                ClcExp = ClcExp.Replace(GlobalValues.CHR163, "#");
                PstSrt = ClcExp.IndexOf('[');
                PstEnd = ClcExp.IndexOf("]", PstSrt);
                // FstPrt is assigned only when '[' is past index 0. Only LstPrt is cleared at the
                // end of a pass.
                if (PstSrt > 0)
                {
                    FstPrt = ClcExp.Substring(0, Math.Min(ClcExp.Length, PstSrt));
                }
                if ((PstEnd + 1) < ClcExp.Length)
                {
                    LstPrt = ClcExp.Substring(PstEnd + 1);
                }
                if (PstEnd > 0)
                {
                    MidPrt = ClcExp.Substring((PstSrt + 1), (PstEnd - PstSrt - 1)).Trim();

                    //Fixup date value in query
                    TempPos = MidPrt.ToUpper().IndexOf("where".ToUpper()) + 6;
                    // Each "{#...}" token, which must have a closing "}" after it, is expanded by
                    // Rpt_Exp_Str. It is then replaced by the date from Num2Date wrapped in '#',
                    // so the loop moves on to the next token.
                    while ((MidPrt.IndexOf("{#", TempPos) > 0) && (MidPrt.IndexOf("}", TempPos) > MidPrt.IndexOf("{#", TempPos)))
                    {
                        TempPos = MidPrt.IndexOf("{#", TempPos);
                        PstEnd = MidPrt.IndexOf("}", TempPos);
                        TableField = MidPrt.Substring(TempPos, (PstEnd - TempPos + 1));
                        Rpt_Exp_Str(ref TableField);
                        MidPrt = MidPrt.Substring(0, Math.Min(MidPrt.Length, TempPos)) + "#" +
                            MBDate.Num2Date((Int32)MBString.Str_Num_Val(TableField)) + "#" + MidPrt.Substring(PstEnd + 1);
                    }

                    // Skips "select" and one more character, then cuts just before the character
                    // preceding "from". "select sum(prdsts.actprd) from prdsts" yields
                    // "sum(prdsts.actprd)", and dropping "SUM" leaves "(prdsts.actprd)".
                    basevalues = MidPrt.Substring(MidPrt.ToUpper().IndexOf("select".ToUpper()) + 7);
                    basevalues = basevalues.Substring(0, Math.Min(basevalues.Length, basevalues.ToUpper().IndexOf("from".ToUpper()) + 1 - 2)).Trim();
                    if (basevalues.ToUpper().StartsWith("SUM"))
                    {
                        basevalues = basevalues.Substring(3);
                    }
                    // Fields are found by their dots. Each is read as the 6 characters before the
                    // dot, the dot and the 6 after, so only 13-character table.field names fit.
                    // Starting the search at 6 keeps MyPos - 6 from going negative.
                    MyPos = basevalues.IndexOf(".", 6);
                    TableField = "";
                    while (MyPos > -1)
                    {
                        calcName = basevalues.Substring(MyPos - 6, 13).ToLower();
                        MiddleMan.Dbs_Get_Prp_New(ref calcName, ref FldPrp);
                        // A field whose type comes back as a single space is left out. Otherwise
                        // SQLFld and basetypes grow as parallel comma lists in the same order.
                        if (FldPrp.FldTyp != " ")
                        {
                            SQLFld = SQLFld + TableField + calcName;
                            basetypes = basetypes + TableField + FldPrp.FldTyp;
                            TableField = ",";
                        }
                        MyPos = basevalues.IndexOf(".", MyPos + 1);
                    }
                    // The query is rebuilt to select just the recognised fields, keeping its
                    // original text from "from" on.
                    MidPrt = "Select " + SQLFld + " " + MidPrt.Substring(MidPrt.ToUpper().IndexOf("from".ToUpper()));
                    QryStr = MiddleMan.Dbs_Qry_Val(connection, ref SQLFld, ref MidPrt);
                    // SQLFld, the tab-separated QryStr and basetypes are consumed one item at a
                    // time together, so they must stay aligned.
                    while (SQLFld.Length > 0)
                    {
                        calcName = MBString.Str_Nxt_Stx(ref SQLFld, ",");
                        MyQry = MBString.Str_Nxt_Stx(ref QryStr, "\t").Trim();
                        SQLTyp = MBString.Str_Nxt_Stx(ref basetypes, ",").Trim();
                        pos = basevalues.ToLower().IndexOf(calcName.ToLower()) + 1;
                        // Numeric values are inserted bare, dates are wrapped in CHR163, and any
                        // other type is wrapped in CHR164.
                        switch (SQLTyp)
                        {
                            case "N":
                                break;
                            case "D":
                                MyQry = GlobalValues.CHR163 + MyQry + GlobalValues.CHR163;
                                break;
                            default:
                                MyQry = GlobalValues.CHR164 + MyQry + GlobalValues.CHR164;
                                break;
                        }
                        while (pos > 0)
                        {
                            // Replaces every occurrence of the 13-character field name, ignoring
                            // case, with its value. pos is 1-based, so pos + 12 is the index just
                            // past the name. For example, "(prdsts.actprd)" becomes "(5)".
                            basevalues = basevalues.Substring(0, Math.Min(basevalues.Length, pos - 1)) + MyQry + basevalues.Substring(pos + 12);
                            pos = basevalues.ToLower().IndexOf(calcName.ToLower()) + 1;
                        }
                    }
                }
                else
                {
                    // Reached when no "]" follows the "[".
                    throw new CustomErrorException("The following SQL statement in this report is not valid: " + MidPrt);
                }

                basevalues = basevalues.Trim();
                // One pair of outer parentheses is removed, so "(5)" becomes "5" before it is
                // spliced between the text that came before and after the bracket.
                if (basevalues.StartsWith("("))
                {
                    basevalues = basevalues.Substring(1);
                    if (basevalues.EndsWith(")"))
                    {
                        basevalues = basevalues.Substring(0, basevalues.Length - 1);
                    }
                }
                ClcExp = FstPrt + basevalues + LstPrt;
                LstPrt = "";
            }
            return;
        }
    }
}
