/*
 * Holds the report screen's selection criteria as public static parallel arrays, so there is one
 * set per process. Each fill method writes from index 1 upward and leaves slot 0 unused.
 * Initialize must run first to allocate the arrays, since every other method writes into them.
 * SetReportSelection parses field selections into the field, visibility and operator arrays; the
 * two defaults methods then overlay saved values from one delimited string or from a dictionary. A
 * row whose field is a period field is moved into the single set of PeriodYear fields, which also
 * get a where clause and subtitle text.
 */
using Microsoft.Win32;
using NorveTor;
using NorveTor.Layouts;
using NorveTor.SQL;
using NorveTor.StringUtilities;
using ZalriRix.DataAccess;
using ZalriRix.FrmSupport;
using ZalriRix.Reports;
using ZalriRix.SMBCompany;
using ZalriRix.SMBDataAccess;
using ZalriRix.StringUtilities;
using System;
using System.Collections.Generic;
using System.Drawing.Printing;
using System.Windows.Forms;

namespace ZalriRix.ReportManager
{
	public class ReportObjects
	{
        /// <summary>
        /// Allocates 16 slots per array, so criteria rows 1 to 15 are usable. It must be called
        /// before any other method here, as they index into these arrays. Calling it again also
        /// discards the previous report's criteria.
        /// </summary>
        public static void Initialize()
        {

            Selection1 = new string[16];
            DataField1 = new string[16];
            IsVisible1 = new bool[16];

            Selection2 = new string[16];
            DataField2 = new string[16];
            IsVisible2 = new bool[16];

            AndOr = new string[16];
            OpenParen = new string[16];
            CloseParen = new string[16];
            WhereType = new string[16];

            // Strings are set to empty rather than left null, so later Length checks such as the
            // one in SetPeriodYearSelection do not throw. The bool arrays need no loop because new
            // bool[] elements start as false.
            for (int x = 0; x < 16; x++)
            {
                Selection1[x] = string.Empty;
                DataField1[x] = string.Empty;

                Selection2[x] = string.Empty;
                DataField2[x] = string.Empty;

                AndOr[x] = string.Empty;
                OpenParen[x] = string.Empty;
                CloseParen[x] = string.Empty;
                WhereType[x] = string.Empty;
            }

            // Only the period-year strings are reset here; ReportCount and recordNumber keep
            // whatever the last report left in them.
            PeriodYearDataField = string.Empty;
            PeriodYearSelection1 = string.Empty;
            PeriodYearSelection2 = string.Empty;
            PeriodYearWhereType = string.Empty;
            PeriodYearWhereClause = string.Empty;
            PeriodYearRepSel = string.Empty;
        }
        /// <summary>
        /// Given the selection(s) strings setup the visual report parameters
        /// </summary>
        /// <param name="SelStr">The selection strings</param>
        /// <param name="SelCrt">The comparison strings (value(s) of the comparison operators)</param>
        public static void SetReportSelection(string SelStr, string SelCrt)
        {
            // RecCt is the row index being filled, and it also becomes the running count of
            // selections.
            int RecCt = 0;
            string TmpSelection = string.Empty;
            string ComparisonOperator = string.Empty;
            string OpenParen = string.Empty;
            string CloseParen = string.Empty;
            string AndOr = string.Empty;
            string sz4 = string.Empty;
            string sz5 = string.Empty;

            MiddleMan.FldPrp FldPrproOld = new MiddleMan.FldPrp();
            // The loop ends only once SelStr has been emptied through the ref argument below, so
            // each pass must consume one comma-separated selection.
            while (SelStr.Length > 0)
            {
                // The increment comes before any use, so the first selection lands in index 1.
                // More than 15 selections would run past the 16-element arrays.
                RecCt++; //For Visual Reports
                TmpSelection = MBString.Str_Nxt_Str(1, ref SelStr, ",");
                // Fills FldPrproOld with the field properties for this selection; its HghVal and
                // FldTyp drive the two visibility decisions below.
                MiddleMan.Dbs_Get_Prp_New(ref TmpSelection, ref FldPrproOld);    //When setting SelCrt
                // Six tab-separated tokens are read from SelCrt for every selection, even the ones
                // not stored (sz4, CloseParen local). This keeps SelCrt aligned so the next pass
                // starts at the next selection's tokens.
                ComparisonOperator = MBString.Str_Nxt_Str(1, ref SelCrt, "\t");
                OpenParen = MBString.Str_Nxt_Str(1, ref SelCrt, "\t");
                CloseParen = MBString.Str_Nxt_Str(1, ref SelCrt, "\t");
                AndOr = MBString.Str_Nxt_Str(1, ref SelCrt, "\t");
                sz4 = MBString.Str_Nxt_Str(1, ref SelCrt, "\t");
                sz5 = MBString.Str_Nxt_Str(1, ref SelCrt, "\t");

                DataField1[RecCt] = TmpSelection;
                DataField2[RecCt] = TmpSelection;

                //Does the selection contain ".actprd" or ".actper"?
                bool ActPerTable = (TmpSelection.ToLower().Contains(".actprd") || TmpSelection.ToLower().Contains(".actper"));

                // A HghVal of exactly 1 hides the first selection column; any other value,
                // including 0, shows it.
                if (FldPrproOld.HghVal != 1)
                {
                    IsVisible1[RecCt] = true;
                }
                else
                {
                    IsVisible1[RecCt] = false;
                }

                // Only date and numeric types show the second selection column, which carries the
                // upper bound of a range. For example, FldTyp "N" sets IsVisible2 true and "S"
                // sets it false.
                switch (FldPrproOld.FldTyp)
                {
                    //if Char / Integer / String
                    case ("C"):
                    case ("I"):
                    case ("S"):
                        IsVisible2[RecCt] = false;
                        break;
                    //numeric or date
                    case ("D"):
                    case ("N"):
                        IsVisible2[RecCt] = true;
                        break;
                    case ("X"):
                    case ("Y"):
                        IsVisible2[RecCt] = false;
                        break;
                    // An unlisted type leaves IsVisible2 at its earlier value, which is false
                    // after Initialize unless an earlier call set it.
                    default:
                        break;
                }

                // The static fields are qualified with the class name because the locals AndOr,
                // OpenParen and CloseParen declared above shadow them.
                ReportObjects.AndOr[RecCt] = ComparisonOperator;
                ReportObjects.OpenParen[RecCt] = OpenParen;
                ReportObjects.CloseParen[RecCt] = sz5;

                // For a period table use the postyr field of the same table as the period year field
                if (ActPerTable)
                {                    
                    // The selection contains ".actprd" or ".actper", so it is at least seven
                    // characters long and Substring cannot throw. Its first seven characters are
                    // kept and "postyr" is appended.
                    PeriodYearDataField = TmpSelection.Substring(0, 7) + "postyr";
                }
            }
        }

        /// <summary>
        /// Sets the Report tab's Selection loops given the SCA parameters 
        /// </summary>
        /// <param name="ReportDefaults">The SCA parameters</param>
        /// <returns>The number of selection loops used</returns>
        public static int SetReportSelectionDefaults(Connection connection, string ReportDefaults)
        {
            // rd counts the groups of six values parsed, and it is also the row each group is
            // written to, starting at 1.
            int rd = 0;
            while (ReportDefaults.Length > 0)
            {
                // When the first delimiter in what remains is its last character, only one token
                // is left. That token is the report count, not another group. If it is not an
                // integer, TryParse sets ReportCount to 0.
                if (ReportDefaults.Length > 0 && (ReportDefaults.IndexOf(GlobalValues.CHR165) + 1) == ReportDefaults.Length)
                {
                    int.TryParse(MBString.Str_Nxt_Str(1, ref ReportDefaults, GlobalValues.CHR165), out ReportCount);
                    break;
                }

                // The period check below reads DataField1[rd], which in this class is filled only
                // by SetReportSelection. That method must therefore run first for period rows to
                // be recognised.
                rd++;
                // Each group is read in a fixed order: and/or, open paren, where type, selection
                // 1, selection 2, close paren. A different order in the saved string would put
                // values in the wrong arrays.
                AndOr[rd] = MBString.Str_Nxt_Str(1, ref ReportDefaults, GlobalValues.CHR165);
                OpenParen[rd] = MBString.Str_Nxt_Str(1, ref ReportDefaults, GlobalValues.CHR165);
                WhereType[rd] = MBString.Str_Nxt_Str(1, ref ReportDefaults, GlobalValues.CHR165);
                Selection1[rd] = MBString.Str_Nxt_Str(1, ref ReportDefaults, GlobalValues.CHR165);
                Selection2[rd] = MBString.Str_Nxt_Str(1, ref ReportDefaults, GlobalValues.CHR165);
                CloseParen[rd] = MBString.Str_Nxt_Str(1, ref ReportDefaults, GlobalValues.CHR165);

                //Period fields get their own period and year selection
                if (MiddleMan.IsPeriodTableDotField(DataField1[rd]))
                    SetPeriodYearSelection(connection, rd);
            }

            // For example, two groups of six values followed by "3" and the delimiter return 2 and
            // set ReportCount to 3.
            return rd;
        }
        /// <summary>
        /// Moves row counter's criteria into the class-wide PeriodYear fields. If several rows are
        /// period fields, the last one processed overwrites the earlier ones.
        /// </summary>
        private static void SetPeriodYearSelection(Connection connection, int counter)
        {
            // A row with an empty first selection is left unchanged and produces no period clause.
            if (Selection1[counter].Length > 0)
            {
                //Period and year are handled differently from other fields.
                //Keep the selections in the class wide variables used for showing
                //them on the report screen and clear the original selection.
                PeriodYearSelection1 = Selection1[counter];
                PeriodYearSelection2 = Selection2[counter];
                PeriodYearWhereType = WhereType[counter];
                // DataField1 and WhereType of the row are kept, so only the values and operators
                // are blanked below.
                string selectionTableDotField = DataField1[counter];

                // Clearing the operators and values means the row adds nothing to the ordinary
                // criteria; the period condition is carried only by PeriodYearWhereClause.
                AndOr[counter] = "";
                OpenParen[counter] = "";
                CloseParen[counter] = "";
                Selection1[counter] = string.Empty;
                Selection2[counter] = string.Empty;

                //Based on the PeriodYearWhereType variable, set the 
                //text to be used between [period] and [year] variables.
                string whereClauseDelimiter = ReportUtilities.GetPeriodWhereClauseDelimiter(PeriodYearWhereType);

                // A where type not listed here leaves PeriodYearWhereClause and PeriodYearRepSel
                // at their earlier values, even though the row has already been cleared above.
                switch (PeriodYearWhereType)
                {
                    case ("Equal"):
                    case ("Greater"):
                    case ("Checked"):
                    case ("Less"):
                    case ("Greater or ="):
                    case ("Less or ="):
                    case ("Not equal"):
                    case ("Not Checked"):
                        PeriodYearWhereClause = ReportUtilities.GetPeriodYearCriteria(selectionTableDotField, whereClauseDelimiter, PeriodYearSelection1);
                        // The subtitle reads "Period ", then the delimiter text for the
                        // comparison, then the formatted first selection.
                        PeriodYearRepSel = "Period " + whereClauseDelimiter + ReportUtilities.GetPeriodReportSubTitle(PeriodYearSelection1);
                        break;
                    case ("Between"):
                        PeriodYearWhereClause = ReportUtilities.GetPeriodYearBetweenCriteria(selectionTableDotField, PeriodYearSelection1, PeriodYearSelection2);
                        // For "Between" both selections are used, giving a subtitle of the form
                        // "Period <first> to <second>".
                        PeriodYearRepSel = "Period " + ReportUtilities.GetPeriodReportSubTitle(PeriodYearSelection1) + " to " + ReportUtilities.GetPeriodReportSubTitle(PeriodYearSelection2);
                        break;
                    case ("= Zero"):
                        // Only the zero test passes the connection on, and its subtitle has no
                        // selection value, just "Period " and the delimiter.
                        PeriodYearWhereClause = ReportUtilities.GetPeriodZeroCriteria(connection, selectionTableDotField);
                        PeriodYearRepSel = "Period " + whereClauseDelimiter;
                        break;
                }
            }
        }

        /// <summary>
        /// Sets the Report tab's Selection loops given the SCA2016 dictionary 
        /// </summary>
        /// <param name="SCAParams">The SCA parameters as a dictionary</param>
        /// <returns>The number of selection loops used</returns>
        public static int SetSCAReportSelectionDefaults(Connection connection, Dictionary<string, string> SCAParams)
        {
            // rd ends as the number of criteria filled in, taken as the highest filled index in
            // 1 to 13. Gaps are not skipped.
            int rd = 0;
            // lastFilled holds the highest index whose datafield was non-empty; it overrides the
            // rd values set inside the switch.
            int lastFilled = 0;
            // Covers criteria 1 to 13, which fit inside the 16-element arrays. Each case reads the
            // dictionary keys that carry its own number.
            for (int i = 1; i < (13 + 1); i++)
            {
                string dataField = string.Empty;
                switch (i)
                {
                    case (1):
                        // The dictionary must contain every CriteriaNDatafield key, and the three
                        // value keys for each non-empty one; a missing key throws
                        // KeyNotFoundException. Rows with an empty datafield are not touched, so
                        // their earlier values remain.
                        dataField = SCAParams["Criteria1Datafield"];
                        if (dataField.Length > 0)
                        {
                            WhereType[i] = SCAParams["Criteria1ComparisonOperator"];
                            Selection1[i] = SCAParams["Criteria1ColumnOneValue"];
                            Selection2[i] = SCAParams["Criteria1ColumnTwoValue"];
                        }
                        else
                        {
                            rd = i - 1;
                        }
                        break; 
                    case (2):
                        dataField = SCAParams["Criteria2Datafield"];
                        if (dataField.Length > 0)
                        {
                            WhereType[i] = SCAParams["Criteria2ComparisonOperator"];
                            Selection1[i] = SCAParams["Criteria2ColumnOneValue"];
                            Selection2[i] = SCAParams["Criteria2ColumnTwoValue"];
                        }
                        else
                        {
                            rd = i - 1;
                        }
                        break;
                    case (3):
                        dataField = SCAParams["Criteria3Datafield"];
                        if (dataField.Length > 0)
                        {
                            WhereType[i] = SCAParams["Criteria3ComparisonOperator"];
                            Selection1[i] = SCAParams["Criteria3ColumnOneValue"];
                            Selection2[i] = SCAParams["Criteria3ColumnTwoValue"];
                        }
                        else
                        {
                            rd = i - 1;
                        }
                        break;
                    case (4):
                        dataField = SCAParams["Criteria4Datafield"];
                        if (dataField.Length > 0)
                        {
                            WhereType[i] = SCAParams["Criteria4ComparisonOperator"];
                            Selection1[i] = SCAParams["Criteria4ColumnOneValue"];
                            Selection2[i] = SCAParams["Criteria4ColumnTwoValue"];
                        }
                        else
                        {
                            rd = i - 1;
                        }
                        break;
                    case (5):
                        dataField = SCAParams["Criteria5Datafield"];
                        if (dataField.Length > 0)
                        {
                            WhereType[i] = SCAParams["Criteria5ComparisonOperator"];
                            Selection1[i] = SCAParams["Criteria5ColumnOneValue"];
                            Selection2[i] = SCAParams["Criteria5ColumnTwoValue"];
                        }
                        else
                        {
                            rd = i - 1;
                        }
                        break;
                    case (6):
                        dataField = SCAParams["Criteria6Datafield"];
                        if (dataField.Length > 0)
                        {
                            WhereType[i] = SCAParams["Criteria6ComparisonOperator"];
                            Selection1[i] = SCAParams["Criteria6ColumnOneValue"];
                            Selection2[i] = SCAParams["Criteria6ColumnTwoValue"];
                        }
                        else
                        {
                            rd = i - 1;
                        }
                        break;
                    case (7):
                        dataField = SCAParams["Criteria7Datafield"];
                        if (dataField.Length > 0)
                        {
                            WhereType[i] = SCAParams["Criteria7ComparisonOperator"];
                            Selection1[i] = SCAParams["Criteria7ColumnOneValue"];
                            Selection2[i] = SCAParams["Criteria7ColumnTwoValue"];
                        }
                        else
                        {
                            rd = i - 1;
                        }
                        break;
                    case (8):
                        dataField = SCAParams["Criteria8Datafield"];
                        if (dataField.Length > 0)
                        {
                            WhereType[i] = SCAParams["Criteria8ComparisonOperator"];
                            Selection1[i] = SCAParams["Criteria8ColumnOneValue"];
                            Selection2[i] = SCAParams["Criteria8ColumnTwoValue"];
                        }
                        else
                        {
                            rd = i - 1;
                        }
                        break;
                    case (9):
                        dataField = SCAParams["Criteria9Datafield"];
                        if (dataField.Length > 0)
                        {
                            WhereType[i] = SCAParams["Criteria9ComparisonOperator"];
                            Selection1[i] = SCAParams["Criteria9ColumnOneValue"];
                            Selection2[i] = SCAParams["Criteria9ColumnTwoValue"];
                        }
                        else
                        {
                            rd = i - 1;
                        }
                        break;
                    case (10):
                        dataField = SCAParams["Criteria10Datafield"];
                        if (dataField.Length > 0)
                        {
                            WhereType[i] = SCAParams["Criteria10ComparisonOperator"];
                            Selection1[i] = SCAParams["Criteria10ColumnOneValue"];
                            Selection2[i] = SCAParams["Criteria10ColumnTwoValue"];
                        }
                        else
                        {
                            rd = i - 1;
                        }
                        break;
                    case (11):
                        dataField = SCAParams["Criteria11Datafield"];
                        if (dataField.Length > 0)
                        {
                            WhereType[i] = SCAParams["Criteria11ComparisonOperator"];
                            Selection1[i] = SCAParams["Criteria11ColumnOneValue"];
                            Selection2[i] = SCAParams["Criteria11ColumnTwoValue"];
                        }
                        else
                        {
                            rd = i - 1;
                        }
                        break;
                    case (12):
                        dataField = SCAParams["Criteria12Datafield"];
                        if (dataField.Length > 0)
                        {
                            WhereType[i] = SCAParams["Criteria12ComparisonOperator"];
                            Selection1[i] = SCAParams["Criteria12ColumnOneValue"];
                            Selection2[i] = SCAParams["Criteria12ColumnTwoValue"];
                        }
                        else
                        {
                            rd = i - 1;
                        }
                        break;
                    case (13):
                        dataField = SCAParams["Criteria13Datafield"];
                        if (dataField.Length > 0)
                        {
                            WhereType[i] = SCAParams["Criteria13ComparisonOperator"];
                            Selection1[i] = SCAParams["Criteria13ColumnOneValue"];
                            Selection2[i] = SCAParams["Criteria13ColumnTwoValue"];
                            rd = i;
                        }
                        else
                        {
                            rd = i - 1;
                        }
                        break;
                }

                //Period fields get their own period and year selection
                if (dataField.Length > 0 && MiddleMan.IsPeriodTableDotField(dataField))
                    SetPeriodYearSelection(connection, i);

                // For example, with criteria 1, 2 and 4 filled and 3 empty, lastFilled ends at 4
                // and 4 is returned.
                if (dataField.Length > 0)
                    lastFilled = i;
            }
            rd = lastFilled;
            return rd;
        }

        /// <summary>
        /// Not read or written by any method in this class.
        /// </summary>
        public static string recordNumber;
        //Selection 1 and their corresponding properties
        public static string[] Selection1;
        /// <summary>
        /// Parallel to Selection1: index n holds the table.field of criteria row n, filled by
        /// SetReportSelection.
        /// </summary>
        public static string[] DataField1;
        /// <summary>
        /// True when the first selection column of a row is shown; set from the field's HghVal.
        /// </summary>
        public static bool[] IsVisible1;

        //Selection 2 and their corresponding Properties
        public static string[] Selection2;
        public static string[] DataField2;
        /// <summary>
        /// True when the second selection column is shown; only date and numeric fields turn it on.
        /// </summary>
        public static bool[] IsVisible2;

        //Properties that are just passive strings
        public static string[] AndOr;
        public static string[] OpenParen;
        public static string[] CloseParen;
        //Where stuff!
        public static string[] WhereType;
        /// <summary>
        /// Set only when a selection is on a period table, to that table's postyr field.
        /// </summary>
        public static string PeriodYearDataField;
        public static string PeriodYearSelection1;
        public static string PeriodYearSelection2;
        public static string PeriodYearWhereType;
        /// <summary>
        /// Where-clause text built for the single period row; empty after Initialize until a period
        /// row with a recognised where type is processed.
        /// </summary>
        public static string PeriodYearWhereClause;
        /// <summary>
        /// Subtitle text that describes the period selection on the report.
        /// </summary>
        public static string PeriodYearRepSel;
        /// <summary>
        /// Set from the final token of the string passed to SetReportSelectionDefaults.
        /// </summary>
        public static int ReportCount;

	}
}
