namespace ZalriRix.ReportManager
{
    using Microsoft.Office.Interop.Outlook;
    using ZalriRix.DateUtilities;
    using ZalriRix.DB;
    using ZalriRix.DrillDown;
    using ZalriRix.FileUtilities;
    using ZalriRix.PathUtilities;
    using ZalriRix.PrintingUtilities;
    using ZalriRix.StringUtilities;
    using System;
    using System.Collections.Generic;
    using System.Drawing.Imaging;
    using System.Runtime.CompilerServices;
    using System.Text.RegularExpressions;
    using System.Windows.Forms;

    /// <summary>
    /// ReportUtilities class
    /// </summary>
    public partial class ReportUtilities
    {
        #region Private Constants

        /// <summary>
        /// Fixed Width Conversion between Screen and printer resolution
        /// </summary>
        public static readonly decimal LINEWIDTHFACTOR = 0.1m;

        #endregion Private Constants

        #region Private Fields

        /// <summary>
        /// Report pages in memory
        /// </summary>
        public static ReportPages _reportPages = new ReportPages();

        private static int _offsetX = 0;
        private static int _offsetY = 0;

        // get/set the current column position
        private static int _columnPos = 0;

        private static int _rowPos = 0;

        private static int _lastPagePrinted = 0;

        /// <summary>
        /// String in which to put all of the version strings for this project.
        ///  NOTE: Updated by calls to ReportFileReader
        /// </summary>
        public static string ScrLst = string.Empty;

        public static bool mblnPageFeedFired = false;

        private static string mDrillReportFileName = string.Empty;
        private static int mFirstPage = 0;
        private static int mLastPage = 0;
        private static int mPageCounter = 0;
        private static string mReportOption = string.Empty;

        private static string mReportForm = string.Empty;

        private static int mReportPage = 0;

        private static string mWorthyFieldsList = string.Empty;
        private static string mNonWorthyFieldsList = string.Empty;
        private static bool mblnForcePage = false;   // used to tell when to override current nopagebrk setting
        private static bool _hasInvalidFont = false;

        /// <summary>
        /// Helps us figure out what kind of commands to use in the .rpf.html files for HTML representation of the report.
        /// </summary>
        public static int _reportVersion = 0;

        private static List<string> _testedFonts = new List<string>();

        private static List<string> _currentReportGuids = new List<string>();

        private static bool _dollarRounding = false;
        private static bool _parenthesisFormatting = false;

        private static string _lastHorizontalFormula = string.Empty;

        public static string _imageNotFoundPath = string.Empty;

        #endregion Private Fields

        #region Public Methods

        /// <summary>
        /// This report uses cascaded subreports that fail in TS server, so at least allow those reports
        /// </summary>
        /// <param name="reportName">report name to check</param>
        /// <returns>true if report allows schedule report</returns>
        public static bool CanScheduleReport(string reportName)
        {
            bool blnResult = false;

            // Names are upper-cased so that ".rpf" and ".RPF" match alike. A null name throws
            // here.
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
                    blnResult = true;
                    break;

                default:

                    // do not allow scheduling if the report uses variables or user/company data
                    if (ReportFileReader.IsCustomReport(reportName))
                    {
                        // custom reports don't have fully qualified variables
                        blnResult = ReportFileReader.IsReportFreeOfVariables(reportName);
                    }
                    else
                    {
                        // Non-custom reports that are not listed are still schedulable.
                        blnResult = true;
                    }

                    break;
            }

            return blnResult;
        }

        /// <summary>
        /// Get the boolean operator for this SQL query
        /// </summary>
        /// <param name="criteriaOperator"></param>
        /// <returns></returns>
        public static string GetPeriodWhereClauseDelimiter(string criteriaOperator)
        {
            string returnValue = string.Empty;

            // The match is exact and case-sensitive. Unknown text returns an empty string.
            switch (criteriaOperator)
            {
                case "Equal":
                case "Checked":
                case "Not Checked":
                    returnValue = " = ";
                    break;

                case "Greater":
                    returnValue = " > ";
                    break;

                case "Less":
                    returnValue = " < ";
                    break;

                case "Greater or =":
                    returnValue = " >= ";
                    break;

                case "Less or =":
                    returnValue = " <= ";
                    break;

                case "Not equal":
                    returnValue = " <> ";
                    break;

                // "Between" and "= Zero" come back as marker words, not SQL operators. Callers use
                // them to pick GetPeriodYearBetweenCriteria or GetPeriodZeroCriteria.
                case "Between":
                    returnValue = "Between";
                    break;

                case "= Zero":
                    returnValue = "= Zero";
                    break;
            }

            return returnValue;
        }

        public static void GetPeriodAndYearFromCriteria(string criteria, out int period, out int year)
        {
            // The leading number of a selection such as "05   2010   (Sep 2009)" is the period.
            period = (int)MBString.Str_Num_Val(criteria);
            year = 0;

            // With period 0 or a non-numeric value, year stays 0.
            if (period > 0)
            {
                // A "(" marks the full text built by SetPeriodYearSelection, which carries its own
                // posting year after the period. A bare period falls back to the current fiscal
                // year.
                if (criteria.Contains("("))
                {
                    criteria = criteria.TrimStart();

                    // skip the period value
                    MBString.Str_Nxt_Stx(ref criteria, " ").Trim();
                    criteria = criteria.TrimStart();

                    // get the year value
                    year = (int)MBString.Str_Num_Val(criteria);
                }
                else
                {
                    year = GetCurrentFiscalYear();
                }
            }
        }

        public static int GetCurrentFiscalYear()
        {
            return (MBDate.GetYearValue(GlobalValues.FscYrd));
        }

        public static string GetPeriodYearCriteria(string periodTableDotField, string comparisonOperator, string selectedPeriodYear)
        {
            // returns a where clause containing the period to always act on the year of the period, regardless of the fscyr in Checkbooks

            int period = 0;
            int year = 0;

            GetPeriodAndYearFromCriteria(selectedPeriodYear, out period, out year);

            string returnValue = string.Empty;
            // An operator outside these cases returns an empty string. The callers must handle
            // that.
            switch (comparisonOperator.Trim())
            {
                // where chrper <> 05
                case "<>":
                    // "Not equal" excludes a row only when both the period and the posting year
                    // match, so a row passes if either one differs. For example, 05 in 2010 still
                    // keeps period 05 rows from 2009.
                    returnValue = "(( " + periodTableDotField + "<" + period + " Or " + periodTableDotField + ">" + period + ") "
                                    + "Or ( " + periodTableDotField.Substring(0, 7) + "postyr  < " + year + " Or " + periodTableDotField.Substring(0, 7) + "postyr > " + year + "))";
                    break;

                // where chrper = 05
                case "=":
                    // Both the period and the posting year must match exactly.
                    returnValue = "(" + periodTableDotField + comparisonOperator + period + " And " + periodTableDotField.Substring(0, 7) + "postyr " + comparisonOperator + year + ")";
                    break;

                // where chrper < 05 (gets rows from previous year, since the year is lower)
                case "<":

                // where chrper > 05 (gets rows from previous year, since the period is higher)
                case ">":
                    // "<" and ">" both use this form. The period is compared only within the
                    // selected posting year, and any earlier or later posting year matches as a
                    // whole. For example, "< 05 (2010)" gives periods 01-04 of 2010 plus every
                    // period of years before 2010.
                    returnValue = "(( " + periodTableDotField + comparisonOperator + period + " And " + periodTableDotField.Substring(0, 7) + "postyr  = " + year + ") "
                                    + "Or ( " + periodTableDotField.Substring(0, 7) + "postyr " + comparisonOperator + year + "))";

                    break;

                // where chrper <= 05
                case "<=":
                    // Same form as "<", with the period bound made inclusive. Earlier posting
                    // years match whatever their period.
                    returnValue = "(( " + periodTableDotField + comparisonOperator + period + " And " + periodTableDotField.Substring(0, 7) + "postyr  = " + year + ") "
                                + "Or ( " + periodTableDotField.Substring(0, 7) + "postyr < " + year + "))";
                    break;

                // where chrper >= 05
                case ">=":
                    // Same form as ">", with the period bound made inclusive. Later posting years
                    // match whatever their period.
                    returnValue = "(( " + periodTableDotField + comparisonOperator + period + " And " + periodTableDotField.Substring(0, 7) + "postyr  = " + year + ") "
                                + "Or ( " + periodTableDotField.Substring(0, 7) + "postyr > " + year + "))";
                    break;
            }

            return returnValue;
        }

        public static string GetPeriodZeroCriteria(string periodTableDotField)
        {
            int period = 0;
            int year = GetPeriodZeroYear();

            // (chrper=0 and intyr=2009)
            string returnValue = "( " + periodTableDotField + " = " + period + " And " + periodTableDotField.Substring(0, 7) + "postyr  = " + year + ")";
            return returnValue;
        }

        public static string GetPeriodYearBetweenCriteria(string periodTableDotField, string firstPeriodYearCriteria, string secondPeriodYearCriteria)
        {
            // where chrper between 05 and 05

            string returnValue = string.Empty;
            // The year column comes from the first 7 characters of the period field plus "postyr".
            // A field shorter than 7 characters makes Substring throw.
            string yearField = periodTableDotField.Substring(0, 7) + "postyr";

            int firstPeriod = 0;
            int firstYear = 0;
            GetPeriodAndYearFromCriteria(firstPeriodYearCriteria, out firstPeriod, out firstYear);
            int secondPeriod = 0;
            int secondYear = 0;
            GetPeriodAndYearFromCriteria(secondPeriodYearCriteria, out secondPeriod, out secondYear);
            // A second selection that yields year 0 (period 0 or unparsable) borrows the first
            // year, so the range stays within one year.
            if (secondYear == 0)
                secondYear = firstYear;

            // With the same year on both ends, a plain period range is enough. If the first period
            // is higher than the second, the filter matches nothing.
            if (firstYear == secondYear)
            {
                if (firstPeriod == secondPeriod)
                    returnValue = "( " + periodTableDotField + " = " + firstPeriod + " And " + yearField + " = " + firstYear + ")";
                else
                    returnValue = "( " + periodTableDotField + " >= " + firstPeriod + " And " + periodTableDotField + " <= " + secondPeriod + " And " + yearField + " = " + firstYear + ")";
            }
            else
            {               
                // handle the case where we are looking beween year 2008 period 9 and year 2011 period 3,
                // we must get from the beginning (09-2008 thru 08-2009) and the end (09-2010 thru 03-2011)

                string OR = string.Empty;

                returnValue = "(";
                
                // This spans several years. The first year takes periods from firstPeriod on, the
                // last year takes periods up to secondPeriod, and every year in between matches
                // any period above 0. For example, 09 2008 to 03 2011 gives 2008 >=9, 2009 >0,
                // 2010 >0 and 2011 <=3. If firstYear is greater than secondYear, the loop never
                // runs and the result is "()".
                for (int iLoop = firstYear; iLoop <= secondYear; iLoop++)
                {
                    if (iLoop == firstYear)
                    {
                        // ( chrper >= 10 and intyr = 2008 )
                        returnValue += "( " + yearField + " = " + firstYear + " And " + periodTableDotField + " >= " + firstPeriod + ")";
                        OR = " Or ";
                    }
                    else if (iLoop == secondYear)
                    {
                        // ( chrper <= 09 and intyr = 2010 )
                        returnValue += OR + "( " + yearField + " = " + secondYear + " And " + periodTableDotField + " <= " + secondPeriod + ")";
                    }
                    else
                    {
                        // then add any other full-year values, ie: ( intyr = 2009 and chrprd > 0 )
                        returnValue += OR + "( " + yearField + " = " + iLoop + " And " + periodTableDotField + " > 0)";
                    }

                }
                returnValue += ")";
            }
            return returnValue;
        }

        public static bool RequirePeriodSelection(string baseReportFileName)
        {
            bool bReturn = false;

            // The ".rpf" extension is removed in any letter case. The remaining name is then
            // compared case-sensitively, which is fine for these all-digit names.
            if (baseReportFileName.ToLower().Contains(".rpf"))
                baseReportFileName = Regex.Replace(baseReportFileName, @"\.rpf", "", RegexOptions.IgnoreCase);

            switch (baseReportFileName)
            {
                // financial statements only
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

                // GENERAL LEDGER
                case "03010421":
                case "03010431":
                case "03010441":
                case "03010451":

                // SYSTEM REPORTS TRIAL BALANCE
                case "04010299":

                // SYSTEM REPORTS
                case "04010421":
                case "04010431":
                case "04010441":
                case "04010451":
                case "04010521":
                case "04010531":

                // JOB STATUS
                case "06010461":
                case "06010521":
                case "06010531":
                case "06010536":
                case "06010721":
                case "06010821":

                // ACCOUNTING
                case "11010421":
                case "11010431":
                case "11010441":
                case "11010451":

                // BUDGET AND YEARTO DATE
                case "12010321":
                case "12010331":
                case "12010341":
                case "12010351":
                    bReturn = true;
                    break;
            }
            return bReturn;
        }

        public static string SetPeriodYearSelection(int period)
        {
            // Without a posting year, the year is taken from FscYrd.
            return SetPeriodYearSelection(period, GetCurrentFiscalYear());
        }

        public static string SetPeriodYearSelection(int period, int postingYear)
        {
            string returnValue = string.Empty;
            // Periods are zero-padded to two digits so that GetPeriodReportSubTitle can cut at a
            // fixed position. For example, period 5 of 2011 gives "05   2011   (Sep 2010)".
            if (period < 10)
                returnValue = "0" + period.ToString();
            else
                returnValue = period.ToString();

            returnValue += "   " + postingYear.ToString() + "   (" + GetCalendarMonthAndYearForPeriod(postingYear, period) + ")";
            return returnValue;
        }

        public static string GetCalendarMonthAndYearForPeriod(int fiscalYear, int period)
        {
            string returnValue = string.Empty;

            // the period and year sent to us do not refer to the current year for the company but rather the year of the posting file
            // so the birthdT must be advanced to that posting year

            DateTime birthdT = MBDate.Parse(GlobalValues.FscYrd);
            // FscYrd is moved to the requested posting year, keeping its month and day. Period 12
            // then lands on that month.
            DateTime adjustedBirthday = birthdT.AddYears(fiscalYear - birthdT.Year);

            // Periods count back from the year-end month. For example, a year end of Jun 30 gives
            // fiscal year 2011, period 3 → 2011-06-30 minus 9 months → "Sep 2010".
            returnValue = adjustedBirthday.AddMonths(period - 12).ToString("MMM yyyy");
            return returnValue;
        }

        public static DateTime GetCalendarDateForPeriod(int fiscalYear, int period)
        {
            // the period and year sent to us do not refer to the current year for the company but rather the year of the posting file
            // so the birthdT must be advanced to that posting year
            DateTime birthdT = MBDate.Parse(GlobalValues.FscYrd);
            DateTime adjustedBirthday = birthdT.AddYears(fiscalYear - birthdT.Year);

            // Same mapping as GetCalendarMonthAndYearForPeriod, but the full date is returned.
            DateTime div_er = adjustedBirthday.AddMonths(period - 12);

            return div_er;
        }

        public static int GetPeriodZeroYear()
        {
            int zeroYear = 0;
            int status = 0;
            int oQry2 = 0;
            int i = 0;
            string szSel = string.Empty;
            string szErr = string.Empty;
            string sql_str = string.Empty;

            // The rows are sorted by postyr, and only the first row is read below, so the lowest
            // posting year holding period 0 wins.
            sql_str = "Select postyr from prdsts Where actprd = 0 order by postyr";

            string[] sScrLst = new string[2];
            string[] sOScrLst = new string[2];
            int[] nOScrLst = new int[2];

            status = CBFunctions.Dbs_Opn_Qry(0, DataFunctions.GetDataPath(), sql_str, sScrLst, ref szErr, ref oQry2, ref nOScrLst, ref sOScrLst, ref i);
            // A non-zero status is taken as a row having been returned. Otherwise 0 is returned.
            if (status != 0)
            {
                // Index 1 holds the first selected column, postyr.
                zeroYear = (int)MBString.Str_Num_Val(sScrLst[1]);
            }

            // The query is closed whether or not a row was read.
            status = CBFunctions.Dbs_Cls_Qry(ref oQry2, sOScrLst);

            return zeroYear;
        }

        public static void GetPeriodZeroReportSubTitle()
        {
            if (GlobalValues.RepSel.ToLower().Contains("period"))
            {
                // The text from "period" up to the next " and " or comma is replaced. Whatever
                // follows is kept. For example, "Period 05 and Job 12" becomes "Period Zero and
                // Job 12".
                int rsIndex = GlobalValues.RepSel.ToLower().IndexOf("period");

                // find the next two delimiters
                int indexSand = GlobalValues.RepSel.ToLower().Substring(rsIndex).IndexOf(" and ");
                int indexComma = GlobalValues.RepSel.ToLower().Substring(rsIndex).IndexOf(",");

                if (indexSand > -1 && (indexComma == -1 || indexSand < indexComma))
                {
                    string remainder = GlobalValues.RepSel.Substring(rsIndex + indexSand);
                    GlobalValues.RepSel = GlobalValues.RepSel.Substring(0, rsIndex) + "Period Zero " + remainder;
                }
                else if (indexComma > -1)
                {
                    string remainder = GlobalValues.RepSel.Substring(rsIndex + indexComma);
                    // The comma stays in remainder, so no space is added before it.
                    GlobalValues.RepSel = GlobalValues.RepSel.Substring(0, rsIndex) + "Period Zero" + remainder;
                }
                else
                {
                    // No delimiter follows, so everything after "period" is dropped.
                    GlobalValues.RepSel = GlobalValues.RepSel.Substring(0, rsIndex) + "Period Zero";
                }
            }
            else
            {
                // Without a period phrase, "Period Zero" is appended, or it becomes the whole text
                // when that is empty.
                if (GlobalValues.RepSel.Length == 0)
                    GlobalValues.RepSel = "Period Zero";
                else
                    GlobalValues.RepSel += " and Period Zero";
            }

            // The subtitle is resized to 60 with a comma as the break text, after it may have
            // grown.
            Rpt_Sze_Txt(60, ref GlobalValues.RepSel, ",");
        }

        public static bool TransactionIsBetweeenPeriodYearCriteria(int transactionPeriod, int transactionYear, int periodCriteria1, int periodCriteria2, int yearCriteria1, int yearCriteria2)
        {
            bool returnValue = false;

            // check to make sure the transaction year is in the range
            if (transactionYear >= yearCriteria1 && transactionYear <= yearCriteria2)
            {
                // handle the case where we are looking beween year 2008 period 9 and year 2011 period 3,
                // we must get from the beginning (09-2008 thru 08-2009) and the end (09-2010 thru 03-2011)

                // if the year criteria are the same, then we only need to check the period
                if (yearCriteria1 == yearCriteria2)
                {
                    // Within one year both period bounds apply inclusively.
                    if (transactionPeriod >= periodCriteria1 && transactionPeriod <= periodCriteria2)
                        returnValue = true;
                }

                // if the first year only has to be >= (checked above) with no upper limit for the period,
                // and the last year only has to be <= (checked above), the we only check the period on
                // the extremes (first and last)
                else
                {
                    // Only the edge years carry a period limit. Any transaction year strictly
                    // between them qualifies whatever its period, so once one edge matches it
                    // stays true.
                    for (int iLoop = yearCriteria1; iLoop <= yearCriteria2; iLoop++)
                    {
                        if (iLoop == yearCriteria1)
                        {
                            // ( chrper >= 10 and intyr = 2008 )
                            if (transactionYear == iLoop && transactionPeriod >= periodCriteria1)
                                returnValue = true;
                        }
                        else if (iLoop == yearCriteria2)
                        {
                            // ( chrper <= 09 and intyr = 2010 )
                            if (transactionYear == iLoop && transactionPeriod <= periodCriteria2)
                                returnValue = true;
                        }
                        else
                        {
                            // then add any other full-year values, ie: ( intyr = 2009 and chrprd > 0 )
                            returnValue = true;
                        }
                    }
                }
            }

            return returnValue;
        }

        public static bool TransactionIsBeforeFirstPeriodYearCriteria(int transactionPeriod, int transactionYear, int periodCriteria1, int yearCriteria1)
        {
            bool returnValue = false;

            // check to make sure the transaction year is in the range
            if (transactionYear <= yearCriteria1)
            {
                // In the boundary year only earlier periods count. The selected period itself is
                // excluded.
                if (transactionYear == yearCriteria1)
                {
                    // ( chrper < 10 and intyr = 2008 )
                    if (transactionPeriod < periodCriteria1)
                        returnValue = true;
                }
                else
                {
                    // any earlier year qualifies
                    returnValue = true;
                }
            }

            return returnValue;
        }

        public static string GetPeriodReportSubTitle(string periodSelection)
        {
            // shift the spaces to remove the year
            if (periodSelection.Length > 4 && periodSelection.IndexOf("(") > -1)
            {
                // This keeps the padded period and its space, then the calendar part. For example,
                // "05   2011   (Sep 2010)" becomes "05 (Sep 2010)". Input without "(" is returned
                // unchanged.
                periodSelection = periodSelection.Substring(0, 3) + periodSelection.Substring(periodSelection.IndexOf("("));
            }

            return periodSelection;
        }

        #endregion Public Methods
    }
}
