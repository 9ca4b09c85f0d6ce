/*
 * Holds report selection criteria in static arrays and period fields shared through static state.
 * Initialize must run first: it allocates every array with 16 slots and resets the strings, and
 * the methods here number criteria from 1, never writing index 0. SetReportSelection records data
 * fields, visibility and grouping from delimited strings. SetReportSelectionDefaults and
 * SetSCAReportSelectionDefaults fill comparison types and values, the first relying on DataField1
 * entries set by SetReportSelection. A criterion on a period table field is moved out of the
 * arrays by SetPeriodYearSelection into the PeriodYear fields, with a where clause and subtitle
 * built from it.
 */
namespace ZalriRix.ReportManager
{
    using System;
    using System.Collections.Generic;
    using ZalriRix.DB;
    using ZalriRix.FileUtilities;
    using ZalriRix.PathUtilities;
    using ZalriRix.PrintingUtilities;
    using ZalriRix.StringUtilities;

    /// <summary>
    /// All members are static, so callers in different places read and overwrite the same arrays
    /// and fields.
    /// </summary>
    public class ReportObjects
    {
        #region Report Selection Variables

        public static string recordNumber;

        // First Column Value
        public static string[] Selection1;
        
        // Selection Value of Field1 - Hidden
        public static string[] DataField1;
        
        // Data Field of Column selected in last runs - hidden
        public static string[] DataField2;
        
        // This array is composed of all "Visible" properties of the first value of the where
        // statements.
        public static Boolean[] IsVisible1;
        
        // Second Column Value.
        public static string[] Selection2;
        
        // This array is composed of all "Visible" properties of the second values of the where
        // statements.
        public static Boolean[] IsVisible2;
        
        // And and Or
        public static string[] AndOr;
        
        // Open Parentheses
        public static string[] OpenParen;
        
        // Close Parentheses
        public static string[] CloseParen;
        
        // Where Type: "Greater","Greater or =","Equal","Not equal","Less or =",
        //             "Less","Between","= Zero","Checked","Not Checked"
        public static string[] WhereType;
        
        public static string PeriodYearDataField;// Data Selection Field
        
        public static string PeriodYearSelection1;// Data Selection Value - 1
        
        public static string PeriodYearSelection2;// Data Selection Value - 2
        
        /// <summary>
        /// Copied from the period criterion's WhereType by SetPeriodYearSelection; it selects which
        /// clause builder runs.
        /// </summary>
        public static string PeriodYearWhereType;
        
        /// <summary>
        /// Built through ReportUtilities in SetPeriodYearSelection for the where types it handles;
        /// other types leave the previous value.
        /// </summary>
        public static string PeriodYearWhereClause;
        
        /// <summary>
        /// Subtitle text starting with "Period ", built alongside PeriodYearWhereClause.
        /// </summary>
        public static string PeriodYearRepSel;

        /// <summary>
        /// Set only by SetReportSelectionDefaults from the last value of its input; a value that
        /// does not parse gives 0.
        /// </summary>
        public static int ReportCount;

        
        /// <summary>
        /// Initialize this instance.
        /// </summary>
        public static void Initialize()
        {
            // Arrays are replaced rather than cleared, so a reference taken earlier still points
            // to the old arrays.
            Selection1 = new string[16];
            DataField1 = new string[16];
            IsVisible1 = new Boolean[16];
            Selection2 = new string[16];
            DataField2 = new string[16];
            IsVisible2 = new Boolean[16];
            AndOr = new string[16];
            OpenParen = new string[16];
            CloseParen = new string[16];
            WhereType = new string[16];
            // The string arrays get empty strings in all 16 slots, index 0 included; IsVisible1
            // and IsVisible2 keep the bool default false.
            for (int i = 0; i < 16; i++)
            {
                Selection1[i] = string.Empty;
                DataField1[i] = string.Empty;
                Selection2[i] = string.Empty;
                DataField2[i] = string.Empty;
                AndOr[i] = string.Empty;
                OpenParen[i] = string.Empty;
                CloseParen[i] = string.Empty;
                WhereType[i] = string.Empty;
            }

            // Period fields are reset too, so a previous period criterion does not carry into the
            // next selection; recordNumber and ReportCount are left as they are.
            PeriodYearDataField = string.Empty;
            PeriodYearSelection1 = string.Empty;
            PeriodYearSelection2 = string.Empty;
            PeriodYearWhereType = string.Empty;
            PeriodYearWhereClause = string.Empty;
            PeriodYearRepSel = string.Empty;
        }

        /// <summary>
        /// Sets the report selection.
        /// </summary>
        /// <param name="SelStr">Sel string.</param>
        /// <param name="SelCrt">Sel CRT.</param>
        public static void SetReportSelection(string SelStr, string SelCrt)
        {
            int intCtr = 0;
            string dtaFld = string.Empty;
            string andOr = string.Empty;
            string parOpen = string.Empty;
            string selCond = string.Empty;
            string mApps = string.Empty;
            string sOPts = string.Empty;
            string parClose = string.Empty;
            DataFunctions.FldPrp fldPrp = new DataFunctions.FldPrp();

            // SelStr holds one comma-separated data field per criterion and SelCrt six
            // tab-separated values per criterion, consumed in step. Criterion n goes to index n
            // starting at 1, so a 16th field is past the arrays and throws
            // IndexOutOfRangeException.
            while (SelStr.Length > 0)
            {
                intCtr += 1;
                dtaFld = MBString.Str_Nxt_Str(1, ref SelStr, ",");

                // Both arguments are passed by ref, so Dbs_Get_Prp can fill fldPrp and also change
                // dtaFld before it is stored; the same fldPrp object is reused for every field.
                DataFunctions.Dbs_Get_Prp(
                    ref dtaFld, ref fldPrp);
                
                andOr = MBString.Str_Nxt_Str(1, ref SelCrt, "\t");
                parOpen = MBString.Str_Nxt_Str(1, ref SelCrt, "\t");
                // The condition and the two values after it are read so SelCrt stays aligned on
                // the sixth value, the closing parenthesis; they are not stored here.
                selCond = MBString.Str_Nxt_Str(1, ref SelCrt, "\t");
                mApps = MBString.Str_Nxt_Str(1, ref SelCrt, "\t");
                sOPts = MBString.Str_Nxt_Str(1, ref SelCrt, "\t");
                parClose = MBString.Str_Nxt_Str(1, ref SelCrt, "\t");

                DataField1[intCtr] = dtaFld;
                DataField2[intCtr] = dtaFld; //Hidden variable for report result to be written to

                string strArNm = dtaFld;
                bool isPeriod = strArNm.ToLower().Contains(".actprd") || strArNm.ToLower().Contains(".actper");
                // IsVisible1 is false only when HghVal equals 1.
                if (fldPrp.HghVal != 1)
                {
                    IsVisible1[intCtr] = true;
                }
                else
                {
                    IsVisible1[intCtr] = false;
                }

                // Types N and D show the second value, and C, I, S and Y hide it; any other type
                // leaves the earlier entry at this index unchanged.
                switch (fldPrp.FldTyp)
                {
                    case "C":
                    case "I":
                    case "S":
                        IsVisible2[intCtr] = false;
                        break;
                    case "N":
                    case "D":
                        IsVisible2[intCtr] = true;
                        break;
                    case "Y":
                        IsVisible2[intCtr] = false;

                        break;
                }

                AndOr[intCtr] = andOr;
                OpenParen[intCtr] = parOpen;
                CloseParen[intCtr] = parClose;
                // When the lowercase field name contains ".actprd" or ".actper", its first 7
                // characters get "postyr" appended, so "ledger1.actprd" gives "ledger1postyr"; a
                // later period field overwrites an earlier one.
                if (isPeriod)
                {
                    PeriodYearDataField = strArNm.Substring(0, 7) + "postyr";
                }
            }
        }

        /// <summary>
        /// Sets the report selection defaults.
        /// </summary>
        /// <returns>The report selection defaults.</returns>
        /// <param name="ReportDefaults">Report defaults.</param>
        public static int SetReportSelectionDefaults(string ReportDefaults)
        {
            int intCtr = 0;

            // Values are separated by CHR165, six per criterion in the order stored below. The
            // loop stops when the first remaining CHR165 is the last character, which leaves a
            // single value; that value becomes ReportCount.
            while (ReportDefaults.Length > 0)
            {
                if (ReportDefaults.Length > 0 && ReportDefaults.IndexOf(GlobalValues.CHR165) + 1 == ReportDefaults.Length)
                {
                    int reportCount;
                    int.TryParse(MBString.Str_Nxt_Str(1, ref ReportDefaults, GlobalValues.CHR165), out reportCount);
                    ReportCount = reportCount;
                    break;
                }

                // Criteria are numbered from 1 like SetReportSelection, so DataField1 at the same
                // index must already be set for the period check.
                intCtr += 1;
                AndOr[intCtr] = MBString.Str_Nxt_Str(1, ref ReportDefaults, GlobalValues.CHR165);
                OpenParen[intCtr] = MBString.Str_Nxt_Str(1, ref ReportDefaults, GlobalValues.CHR165);
                WhereType[intCtr] = MBString.Str_Nxt_Str(1, ref ReportDefaults, GlobalValues.CHR165);
                Selection1[intCtr] = MBString.Str_Nxt_Str(1, ref ReportDefaults, GlobalValues.CHR165);
                Selection2[intCtr] = MBString.Str_Nxt_Str(1, ref ReportDefaults, GlobalValues.CHR165);
                CloseParen[intCtr] = MBString.Str_Nxt_Str(1, ref ReportDefaults, GlobalValues.CHR165);

                if (DataFunctions.IsPeriodTableDotField(DataField1[intCtr]))
                {
                    SetPeriodYearSelection(intCtr);
                }
            }

            // The result counts the criteria read and leaves out the final count value.
            return intCtr;
        }

        /// <summary>
        /// Sets the period year selection.
        /// </summary>
        /// <param name="counter">Counter.</param>
        private static void SetPeriodYearSelection(int counter)
        {
            // An empty Selection1 leaves everything unchanged, so a period criterion without a
            // value stays in the arrays.
            if (Selection1[counter].Length > 0)
            {
                PeriodYearSelection1 = Selection1[counter];
                PeriodYearSelection2 = Selection2[counter];
                PeriodYearWhereType = WhereType[counter];
                string dataField = DataField1[counter];

                // The connective, parentheses and values are blanked at this index so the general
                // selection no longer contains the criterion; WhereType and DataField1 are kept.
                AndOr[counter] = string.Empty;
                OpenParen[counter] = string.Empty;
                CloseParen[counter] = string.Empty;
                Selection1[counter] = string.Empty;
                Selection2[counter] = string.Empty;

                // The delimiter is fetched once and used both in the single-value clause and in
                // the subtitle.
                string periodWhereClauseDelimiter = ReportUtilities.GetPeriodWhereClauseDelimiter(PeriodYearWhereType);
                // Eight single-value types share one builder, Between uses both values and a
                // subtitle joined by " to ", and "= Zero" needs no value. Any other WhereType
                // leaves PeriodYearWhereClause and PeriodYearRepSel as they were.
                switch (PeriodYearWhereType)
                {
                    case "Equal":
                    case "Greater":
                    case "Less":
                    case "Greater or =":
                    case "Less or =":
                    case "Not equal":
                    case "Checked":
                    case "Not Checked":
                        PeriodYearWhereClause = ReportUtilities.GetPeriodYearCriteria(dataField, periodWhereClauseDelimiter, PeriodYearSelection1);
                        PeriodYearRepSel = "Period " + periodWhereClauseDelimiter + ReportUtilities.GetPeriodReportSubTitle(PeriodYearSelection1);
                        break;

                    case "Between":
                        PeriodYearWhereClause = ReportUtilities.GetPeriodYearBetweenCriteria(dataField, PeriodYearSelection1, PeriodYearSelection2);
                        PeriodYearRepSel = "Period " + ReportUtilities.GetPeriodReportSubTitle(PeriodYearSelection1) + " to " + ReportUtilities.GetPeriodReportSubTitle(PeriodYearSelection2);
                        break;

                    case "= Zero":
                        PeriodYearWhereClause = ReportUtilities.GetPeriodZeroCriteria(dataField);
                        PeriodYearRepSel = "Period " + periodWhereClauseDelimiter;
                        break;
                }
            }
        }

        /// <summary>
        /// Sets the SCA report selection defaults.
        /// </summary>
        /// <returns>The SCA report selection defaults.</returns>
        /// <param name="SCAParams">SCA parameters.</param>
        public static int SetSCAReportSelectionDefaults(Dictionary<string, string> SCAParams)
        {
            int intCtr = 0;
            int lastFilled = 0;

            // Criteria 1 to 13 come from keys such as Criteria<n>Datafield. The Datafield key must
            // exist for every n and the other three only when it is non-empty, because the
            // Dictionary indexer throws KeyNotFoundException for a missing key.
            for (int i = 1; i < 14; i++)
            {
                string dtaFld = string.Empty;
                switch (i)
                {
                    case 1:
                        dtaFld = SCAParams["Criteria1Datafield"];
                        if (dtaFld.Length > 0)
                        {
                            // Only WhereType and the two values are filled; the AndOr, parenthesis
                            // and DataField arrays are left as they are.
                            WhereType[i] = SCAParams["Criteria1ComparisonOperator"];
                            Selection1[i] = SCAParams["Criteria1ColumnOneValue"];
                            Selection2[i] = SCAParams["Criteria1ColumnTwoValue"];
                        }
                        else
                        {
                            // The count is reset by every later empty criterion and set to 13 only
                            // when the last one is filled. The returned count is taken from the
                            // highest filled criterion instead.
                            intCtr = i - 1;
                        }
                        break;

                    case 2:
                        dtaFld = SCAParams["Criteria2Datafield"];
                        if (dtaFld.Length > 0)
                        {
                            WhereType[i] = SCAParams["Criteria2ComparisonOperator"];
                            Selection1[i] = SCAParams["Criteria2ColumnOneValue"];
                            Selection2[i] = SCAParams["Criteria2ColumnTwoValue"];
                        }
                        else
                        {
                            intCtr = i - 1;
                        }
                        break;

                    case 3:
                        dtaFld = SCAParams["Criteria3Datafield"];
                        if (dtaFld.Length > 0)
                        {
                            WhereType[i] = SCAParams["Criteria3ComparisonOperator"];
                            Selection1[i] = SCAParams["Criteria3ColumnOneValue"];
                            Selection2[i] = SCAParams["Criteria3ColumnTwoValue"];
                        }
                        else
                        {
                            intCtr = i - 1;
                        }
                        break;

                    case 4:
                        dtaFld = SCAParams["Criteria4Datafield"];
                        if (dtaFld.Length > 0)
                        {
                            WhereType[i] = SCAParams["Criteria4ComparisonOperator"];
                            Selection1[i] = SCAParams["Criteria4ColumnOneValue"];
                            Selection2[i] = SCAParams["Criteria4ColumnTwoValue"];
                        }
                        else
                        {
                            intCtr = i - 1;
                        }
                        break;

                    case 5:
                        dtaFld = SCAParams["Criteria5Datafield"];
                        if (dtaFld.Length > 0)
                        {
                            WhereType[i] = SCAParams["Criteria5ComparisonOperator"];
                            Selection1[i] = SCAParams["Criteria5ColumnOneValue"];
                            Selection2[i] = SCAParams["Criteria5ColumnTwoValue"];
                        }
                        else
                        {
                            intCtr = i - 1;
                        }
                        break;

                    case 6:
                        dtaFld = SCAParams["Criteria6Datafield"];
                        if (dtaFld.Length > 0)
                        {
                            WhereType[i] = SCAParams["Criteria6ComparisonOperator"];
                            Selection1[i] = SCAParams["Criteria6ColumnOneValue"];
                            Selection2[i] = SCAParams["Criteria6ColumnTwoValue"];
                        }
                        else
                        {
                            intCtr = i - 1;
                        }
                        break;

                    case 7:
                        dtaFld = SCAParams["Criteria7Datafield"];
                        if (dtaFld.Length > 0)
                        {
                            WhereType[i] = SCAParams["Criteria7ComparisonOperator"];
                            Selection1[i] = SCAParams["Criteria7ColumnOneValue"];
                            Selection2[i] = SCAParams["Criteria7ColumnTwoValue"];
                        }
                        else
                        {
                            intCtr = i - 1;
                        }
                        break;

                    case 8:
                        dtaFld = SCAParams["Criteria8Datafield"];
                        if (dtaFld.Length > 0)
                        {
                            WhereType[i] = SCAParams["Criteria8ComparisonOperator"];
                            Selection1[i] = SCAParams["Criteria8ColumnOneValue"];
                            Selection2[i] = SCAParams["Criteria8ColumnTwoValue"];
                        }
                        else
                        {
                            intCtr = i - 1;
                        }
                        break;

                    case 9:
                        dtaFld = SCAParams["Criteria9Datafield"];
                        if (dtaFld.Length > 0)
                        {
                            WhereType[i] = SCAParams["Criteria9ComparisonOperator"];
                            Selection1[i] = SCAParams["Criteria9ColumnOneValue"];
                            Selection2[i] = SCAParams["Criteria9ColumnTwoValue"];
                        }
                        else
                        {
                            intCtr = i - 1;
                        }
                        break;

                    case 10:
                        dtaFld = SCAParams["Criteria10Datafield"];
                        if (dtaFld.Length > 0)
                        {
                            WhereType[i] = SCAParams["Criteria10ComparisonOperator"];
                            Selection1[i] = SCAParams["Criteria10ColumnOneValue"];
                            Selection2[i] = SCAParams["Criteria10ColumnTwoValue"];
                        }
                        else
                        {
                            intCtr = i - 1;
                        }
                        break;

                    case 11:
                        dtaFld = SCAParams["Criteria11Datafield"];
                        if (dtaFld.Length > 0)
                        {
                            WhereType[i] = SCAParams["Criteria11ComparisonOperator"];
                            Selection1[i] = SCAParams["Criteria11ColumnOneValue"];
                            Selection2[i] = SCAParams["Criteria11ColumnTwoValue"];
                        }
                        else
                        {
                            intCtr = i - 1;
                        }
                        break;

                    case 12:
                        dtaFld = SCAParams["Criteria12Datafield"];
                        if (dtaFld.Length > 0)
                        {
                            WhereType[i] = SCAParams["Criteria12ComparisonOperator"];
                            Selection1[i] = SCAParams["Criteria12ColumnOneValue"];
                            Selection2[i] = SCAParams["Criteria12ColumnTwoValue"];
                        }
                        else
                        {
                            intCtr = i - 1;
                        }
                        break;

                    case 13:
                        dtaFld = SCAParams["Criteria13Datafield"];
                        if (dtaFld.Length > 0)
                        {
                            WhereType[i] = SCAParams["Criteria13ComparisonOperator"];
                            Selection1[i] = SCAParams["Criteria13ColumnOneValue"];
                            Selection2[i] = SCAParams["Criteria13ColumnTwoValue"];
                            intCtr = i;
                        }
                        else
                        {
                            intCtr = i - 1;
                        }
                        break;
                }

                // The period check uses the dictionary's data field, not DataField1. It runs after
                // the values are stored so SetPeriodYearSelection can move them out.
                if (dtaFld.Length > 0 && DataFunctions.IsPeriodTableDotField(dtaFld))
                {
                    SetPeriodYearSelection(i);
                }

                if (dtaFld.Length > 0)
                {
                    lastFilled = i;
                }
            }

            // Returns the highest filled criterion: with 1, 2 and 4 filled it returns 4 even
            // though 3 is empty.
            return lastFilled;
        }

        #endregion
    }
}
