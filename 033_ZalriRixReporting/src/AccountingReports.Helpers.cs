using System;
using ZalriRix.ReportManager;
using ZalriRix.StringUtilities;
using ZalriRix.NumberUtilities;
using ZalriRix.DateUtilities;

namespace ZalriRix.Reporting
{
    // The statement helpers the report bodies call: balance sheet rounding, dollar formatting,
    // account type names and order, and the income statement period line. They stand in the
    // older copy's AccountingReports.cs (072), which is otherwise not built.
    public partial class AccountingReports
    {
        /// <summary>
        /// Arrays are indexed by account type 1..17; types 1-5 add and 6 subtracts for assets, 7-9
        /// add and 10 subtracts, and 11-12 add and 13-17 subtract in the earnings part.
        /// </summary>
        private static bool Checked_Balance_Sheet_Rounding_Adjust(
            decimal[] acurTtlBal,
            decimal[] acurTtlYtd,
            decimal[] acurTtlBalNoRound,
            decimal[] acurTtlLastYrNoRound,
            bool blnPrintCompareRpt,
            ref decimal curAdjustment,
            ref decimal curLastYearAdjustment)
        //This subrountine will check the rounding of balance sheet totals
        //It will put any rounding error in the retained earnings lines
        //This will make it easier for accountants
        {
            bool results = false;
            decimal curAssetsNoRound;
            decimal curLiabilitiesPlusEquityNoRound;
            decimal curAssetsLastYearNoRound;
            decimal curLiabilitiesPlusEquityLastYearNoRound;
            decimal curTotalAssets;
            decimal curTotalLiabilitySum;
            decimal curliabilityOrEquityRoundError;
            decimal curTotalLastYrAssets;
            decimal curTotalLastYrLiabilitySum;
            decimal curliabilityOrEquityLastYearRoundError;
            results = true;

            //Remove decimal places (rounding)
            //Calculate the Dollar rounding Total
            curTotalAssets =
                acurTtlBal[1] +
                acurTtlBal[2] +
                acurTtlBal[3] +
                acurTtlBal[4] +
                acurTtlBal[5] -
                acurTtlBal[6];

            curTotalLastYrAssets =
                acurTtlYtd[1]
                + acurTtlYtd[2]
                + acurTtlYtd[3]
                + acurTtlYtd[4]
                + acurTtlYtd[5]
                - acurTtlYtd[6];

            curTotalLiabilitySum =
                acurTtlBal[11]
                + acurTtlBal[12]
                - acurTtlBal[13]
                - acurTtlBal[14]
                - acurTtlBal[15]
                - acurTtlBal[16]
                - acurTtlBal[17];

            curTotalLastYrLiabilitySum =
                acurTtlYtd[11]
                + acurTtlYtd[12]
                - acurTtlYtd[13]
                - acurTtlYtd[14]
                - acurTtlYtd[15]
                - acurTtlYtd[16]
                - acurTtlYtd[17];

            curliabilityOrEquityRoundError =
                acurTtlBal[7]
                + acurTtlBal[8]
                + acurTtlBal[9]
                - acurTtlBal[10]
                + curTotalLiabilitySum;

            curliabilityOrEquityLastYearRoundError =
                acurTtlYtd[7]
                + acurTtlYtd[8]
                + acurTtlYtd[9]
                - acurTtlYtd[10]
                + curTotalLastYrLiabilitySum;

            // check to see if totals will be off due to rounding
            curAssetsNoRound = curTotalAssets - curliabilityOrEquityRoundError;

            curLiabilitiesPlusEquityNoRound = curTotalLastYrAssets - curliabilityOrEquityLastYearRoundError;

            // The last-year side is checked only for comparative reports.
            if (Math.Abs(curAssetsNoRound) > 0 || blnPrintCompareRpt && Math.Abs(curLiabilitiesPlusEquityNoRound) > 0)
            {
                //Need to make adjustment to retained earnings total
                curAssetsLastYearNoRound =
                    acurTtlBalNoRound[1]
                    + acurTtlBalNoRound[2]
                    + acurTtlBalNoRound[3]
                    + acurTtlBalNoRound[4]
                    + acurTtlBalNoRound[5]
                    - acurTtlBalNoRound[6];

                curLiabilitiesPlusEquityLastYearNoRound =
                    acurTtlLastYrNoRound[1]
                    + acurTtlLastYrNoRound[2]
                    + acurTtlLastYrNoRound[3]
                    + acurTtlLastYrNoRound[4]
                    + acurTtlLastYrNoRound[5]
                    - acurTtlLastYrNoRound[6];

                curTotalLiabilitySum =
                    acurTtlBalNoRound[11]
                    + acurTtlBalNoRound[12]
                    - acurTtlBalNoRound[13]
                    - acurTtlBalNoRound[14]
                    - acurTtlBalNoRound[15]
                    - acurTtlBalNoRound[16]
                    - acurTtlBalNoRound[17];

                curTotalLastYrLiabilitySum =
                    acurTtlLastYrNoRound[11]
                    + acurTtlLastYrNoRound[12]
                    - acurTtlLastYrNoRound[13]
                    - acurTtlLastYrNoRound[14]
                    - acurTtlLastYrNoRound[15]
                    - acurTtlLastYrNoRound[16]
                    - acurTtlLastYrNoRound[17];

                curliabilityOrEquityRoundError =
                    acurTtlBalNoRound[7]
                    + acurTtlBalNoRound[8]
                    + acurTtlBalNoRound[9]
                    - acurTtlBalNoRound[10]
                    + curTotalLiabilitySum;

                curliabilityOrEquityLastYearRoundError =
                    acurTtlLastYrNoRound[7]
                    + acurTtlLastYrNoRound[8]
                    + acurTtlLastYrNoRound[9]
                    - acurTtlLastYrNoRound[10]
                    + curTotalLastYrLiabilitySum;

                // this is where the adjustment needs to take place
                curTotalAssets = curAssetsLastYearNoRound - curliabilityOrEquityRoundError;
                curTotalLastYrAssets = curLiabilitiesPlusEquityLastYearNoRound - curliabilityOrEquityLastYearRoundError;

                // The difference is added to retained earnings (index 9) only when the unrounded
                // figures balance exactly, so rounding drift is absorbed and a real imbalance is
                // left visible.
                if (curTotalAssets == 0)
                {
                    curAdjustment = curAssetsNoRound;
                    acurTtlBal[9] += curAdjustment;
                }

                if (blnPrintCompareRpt && curTotalLastYrAssets == 0)
                {
                    curLastYearAdjustment = curLiabilitiesPlusEquityNoRound;
                    acurTtlYtd[9] += curLastYearAdjustment;
                }
            }

            return results;
        }

        /// <summary>
        /// Only the first amount printed gets the dollar sign; the flag is set so later calls omit
        /// it. intRoundChkVal 0 keeps cents, any other value shows whole units.
        /// </summary>
        private static string Format_Dollar_With_Sign(decimal curValue, int intRoundChkVal, ref bool blnPrintedDollarSign)
        {
            if (intRoundChkVal == 0)
            {
                if (blnPrintedDollarSign == false)
                {
                    blnPrintedDollarSign = true;
                    return Format_Dollar(curValue, true, true);
                }
                else
                {
                    return Format_Dollar(curValue, true, false);
                }
            }
            else
            {
                if (blnPrintedDollarSign == false)
                {
                    blnPrintedDollarSign = true;
                    return Format_Dollar(curValue, false, true);
                }
                else
                {
                    return Format_Dollar(curValue, false, false);
                }
            }
        }

        private static string Format_Dollar(decimal curValue, bool blnShowDecimal, bool blnShowDollarSign)
        {
            string strResult = string.Empty;

            ReportUtilities.SetParenthesisFormatting(true);
            if (blnShowDecimal)
            {
                strResult = MBString.Str_Fmt_Cur(curValue);
            }
            else
            {
                // Whole-unit format; for example, 1234.56 becomes "1,235".
                strResult = curValue.ToString("###,###,##0");
            }

            // Negative values drop their leading minus and go in parentheses, so -50 becomes
            // "(50)"; this assumes the formatted text starts with the sign.
            if (curValue < 0)
            {
                strResult = "(" + strResult.Substring(1) + ")";
            }

            if (blnShowDollarSign)
            {
                strResult = "$" + strResult;
            }

            return strResult;
        }


        /// <summary>
        /// Only income and expense types 11-17 have labels; any other type returns an empty string.
        /// </summary>
        private static string Get_Account_Type_Description(int intActTyp)
        {
            string strAccountTypeDescription = string.Empty;

            switch (intActTyp)
            {
                case 11:
                    strAccountTypeDescription = "Operating Income";
                    break;
                case 12:
                    strAccountTypeDescription = "Other Income";
                    break;
                case 13:
                    strAccountTypeDescription = "Direct Expense";
                    break;
                case 14:
                    strAccountTypeDescription = "Equip/Shop Expense";
                    break;
                case 15:
                    strAccountTypeDescription = "Overhead Expense";
                    break;
                case 16:
                    strAccountTypeDescription = "Administrative Expense";
                    break;
                case 17:
                    strAccountTypeDescription = "After Tax Expense";
                    break;
            }
            return strAccountTypeDescription;
        }

        //Income_Statement_Reporting_Period
        //
        //This procedure will format the reporting options from the income statement to
        //display how many months are being reported on.
        //
        private static void Income_Statement_Reporting_Period(int intPr1, int intPr2, int yearSelection1, int yearSelection2, ref string RepSel)
        {
            string strMonthEnding = string.Empty;
            string s2 = string.Empty;
            int intNumberMonths = 0;

            // With no fiscal year-end set the count stays 0, and the caption reads "0 Months
            // Ending" with no date.
            if (GlobalValues.FscYrd.Length > 0)
            {
                var firstPeriod = ReportUtilities.GetCalendarDateForPeriod(yearSelection1, intPr1);
                var lastPeriod = ReportUtilities.GetCalendarDateForPeriod(yearSelection2, intPr2);

                s2 = (lastPeriod.ToString("MMMM yyyy"));
                // Inclusive month count between the two period dates, in either order; for
                // example, March to May gives 2 + 1 = 3.
                intNumberMonths = Math.Abs(((firstPeriod.Year - lastPeriod.Year) * 12) + firstPeriod.Month - lastPeriod.Month);
                intNumberMonths++;
            }

            if (intNumberMonths == 1)
            {
                strMonthEnding = " Month Ending ";
            }
            else
            {
                strMonthEnding = " Months Ending ";
            }

            if (RepSel.Length > 0)
            {
                RepSel += ", For " + intNumberMonths.ToString() + strMonthEnding + s2;
            }
            else
            {
                RepSel = "For " + intNumberMonths.ToString() + strMonthEnding + s2;
            }
        }

        /// <summary>
        /// Print order of income statement sections: operating income, then expenses 13-16, then
        /// other income, then after-tax expense. Index 0 is unused, so the array needs at least 8
        /// slots.
        /// </summary>
        private static void Populate_Account_Type_Array(int[] aintAccountTypeOrder)
        {
            aintAccountTypeOrder[1] = 11;
            aintAccountTypeOrder[2] = 13;
            aintAccountTypeOrder[3] = 14;
            aintAccountTypeOrder[4] = 15;
            aintAccountTypeOrder[5] = 16;
            aintAccountTypeOrder[6] = 12;
            aintAccountTypeOrder[7] = 17;
        }
    }
}
