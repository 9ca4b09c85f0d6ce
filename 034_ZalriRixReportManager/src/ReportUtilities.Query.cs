/*
 * Holds the static report state shared by this partial class and two helpers: one joins separate
 * select, where and order-by text into a single SQL string, and one checks the current report file
 * name against a fixed list. The fields are static, so their values are shared by every caller in
 * the process rather than kept per report.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace ZalriRix.ReportManager
{
    public partial class ReportUtilities
    {
        #region Private Fields 
        public static readonly decimal LINEWIDTHFACTOR = 0.1M;
        public static ReportPages _reportPages = new ReportPages();
        private static int _offsetX = 0;
        private static int _offsetY = 0;
        private static int _columnPos = 0;
        private static int _rowPos = 0;
        private static int _lastPagePrinted = 0;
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
        private static bool mblnForcePage = false;
        public static int _reportVersion = 0;
        private static bool _hasInvalidFont = false;
        private static List<string> _testedFonts = new List<string>();
        private static List<string> _currentReportGuids = new List<string>();
        private static bool _dollarRounding = false;
        private static bool _parenthesisFormatting = false;
        private static string _lastHorizontalFormula = string.Empty;
        public static string _imageNotFoundPath = string.Empty;
        private static Stopwatch sw = new Stopwatch();
        #endregion

        /// <summary>
        /// Build the complete SQL select statement.
        /// </summary>
        /// <param name="select">The SQL select clause.</param>
        /// <param name="where">The SQL where clause.</param>
        /// <param name="orderBy">The SQL order by clause.</param>
        public static string BuildNewQuery(string select, string where, string orderBy)
        {
            // Trailing spaces are removed so each appended clause is joined by exactly one space;
            // select must not be null because TrimEnd is called on it.
            var newQuery = select.TrimEnd();

            if (!String.IsNullOrEmpty(where))
            {
                // This is a case-insensitive text search for " where " anywhere in the select, so
                // the filter is joined with And rather than starting a second Where.
                if (newQuery.ToLower().Contains(" where "))
                {
                    // A filter that already starts with "and " is appended as it is, which avoids
                    // "And and".
                    if (where.Trim().ToLower().StartsWith("and "))
                    {
                        newQuery = newQuery + " " + where.Trim();
                    }
                    else
                    {
                        // For example, "Select * From T Where A=1" with "B=2" gives "Select * From
                        // T Where A=1 And B=2".
                        newQuery = newQuery + " And " + where.Trim();
                    }
                }
                else
                {
                    // For example, "Select * From T" with "A=1" gives "Select * From T Where A=1".
                    newQuery = newQuery + " Where " + where.Trim();
                }
            }

            if (!String.IsNullOrEmpty(orderBy))
            {
                // No keyword is added and orderBy is not trimmed, so the caller must supply the
                // whole clause, such as "Order By Name".
                if (orderBy.StartsWith(" "))
                {
                    newQuery += orderBy;
                }
                else
                {
                    newQuery = newQuery + " " + orderBy;
                }
            }
            
            return newQuery;
        }


        private static bool IsReportForcingPeriodSelection()
        {
            // Upper-casing makes the match below ignore case.
            string rptName = GlobalValues.RptFnm.ToUpper();

            // Each listed file name returns false, and any other name returns true.
            switch (rptName)
            {
                case "06010471.RPF":
                case "03010381.RPF":
                case "03010386.RPF":
                case "03010391.RPF":
                case "03010396.RPF":
                case "11010381.RPF":
                case "11010386.RPF":
                case "11010391.RPF":
                case "11010396.RPF":
                    return false;

                default:
                    return true;
            }
        }
    }
}
