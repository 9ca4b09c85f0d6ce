using System;
using ZalriRix.DataAccess;
using NorveTor.SQL;
using ZalriRix.StringUtilities;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;

namespace ZalriRix.DrillDown
{
    /// <summary>
    /// This class keeps drill-down state in static members, so there is one shared copy for the
    /// whole process.
    /// </summary>
    public class DDManager // Mod   DrillDown in V4
    {
        public static string TblLst = string.Empty;
        public static string[] RptLns = null; // StringArray containing collection of report file output...
        public static string rpfSelectionFields = string.Empty;
        /// <summary>
        /// This is a single static dictionary shared by every caller and never cleared here.
        /// </summary>
        public static Dictionary<string, string> ExtraParentSelectionFields = new Dictionary<string, string>();
        private static string mDrillReportFileName = string.Empty;
        public static bool mIsDrillDownInEffect = false;
        private static int mReportCheckBox1 = 0; // Need to store if the below is "Checked"...only applies if true (1) 
        private static int mReportCheckBox2 = 0; // Need to store if the below is "Checked" ...only applies if true (1)
        private static int mReportCheckBox3 = 0; // Need to store if the below is "Checked" ...only applies if true (1)
        private static int mReportCheckBox4 = 0; // Need to store if the below is "Checked" ...only applies if true (1)
        private static int mReportCheckBox5 = 0; // Need to store if the below is "Checked" ...only applies if true (1)
        private static int mReportOptionButton = 0; // Need to store what the option button was set to 0 or 1
        private static decimal mLaborBurdenRate = 0; // Digits.Value to store the labor burden rate
        private static string mReportOption = string.Empty;
        private static string mReportForm = string.Empty;
        private static bool mIsDashboardDrillDownInEffect = false;
        private static bool mIsPrintingDashboard = false;

        public static string FixUpFileName(string strName)
        {
            // Fixes the filename by removing disallowed characters...
            string strBad = "/\\:*?<>|\"";
            // Each of / \ : * ? < > | and " is replaced by a space. For example, "A/B:C" becomes
            // "A B C".
            for (int N = 1; N <= strBad.Length; N++)
            {
                strName = strName.Replace(strBad[N - 1].ToString(), " ");
            }
            return strName;
        }

        public static string GetLastColumnTotal(string strData)
        {
            //
            // Sums the last column of the report from the View Grid control
            // and builds a new line to be added to the TOTALS row of the
            // control. This code assumes that the data is of a good
            // format to start with...
            //
            int lRow = 0;
            int lPos = 0;
            string strWork = string.Empty;
            decimal curData = 0;
            int tCol = 0;
            // Each row must end in '\r', and the number in the last tab-separated cell is added to
            // the total. The column count is taken from the first row only. The substring also
            // takes in the '\r' character, so Str_Num_Val must accept it. Data without any '\r'
            // makes IndexOf return -1, and the next Substring throws.
            while (lRow < strData.Length - 1)
            {
                lRow = strData.IndexOf(System.Convert.ToString('\r'), lRow + 1);
                if (tCol == 0)
                {
                    tCol = MBString.Str_Ins_Cnt(strData.Substring(0, Math.Min(strData.Length, lRow - 1)), System.Convert.ToString('\t'));
                }
                lPos = strData.LastIndexOf(System.Convert.ToString('\t'), lRow - 1);
                strWork = strData.Substring(lPos + 1, lRow - lPos);
                curData = curData + MBString.Str_Num_Val(strWork);
            }
            // Assume $ for now and add to top of return string
            return new string(System.Convert.ToChar(9), tCol) + MBString.Str_Fmt_Cur(curData) + System.Convert.ToChar(13) + strData;
        }
        /// <summary>
        /// Gets the report header criteria.
        /// </summary>
        /// <param name="selectionCriteria">Selection criteria.</param>
        /// <remarks>Converts a selection criteria into an English representation</remarks>
        public static string GetReportHeaderCriteria(string selectionCriteria)
        {
            string[] selFields = null;
            MiddleMan.FldPrp fldProps = new MiddleMan.FldPrp();
            int bwIndex = 0;
            int endPos = 0;
            string criteria = string.Empty;
            string newCriteria = string.Empty;
            string fldName = string.Empty;
            if (selectionCriteria.Length > 0)
            {
                selectionCriteria = selectionCriteria.Replace("#", "");
                selFields = selectionCriteria.Split(' ');
                for (int X = 0; X <= selFields.GetUpperBound(0); X++)
                {
                    // A 13-character token is treated as a field name and replaced by its
                    // description. "UPPER(" plus a name takes the 13 characters after it. A
                    // description is only looked up for fields that pass IsNormalField.
                    if (selFields[X].Length == 13)
                    {
                        if (CalcProcessing.IsNormalField(selFields[X]))
                        {
                            MiddleMan.Dbs_Get_Prp_New(ref selFields[X], ref fldProps);
                            selFields[X] = MBString.GetUserDefOrLocalizedDataIfExists(fldProps.FldDsc.Trim(), fldProps.UsrDsc.Trim(), fldProps.CanDsc.Trim(), LicensingVersion.DefInstance.IsCanadaLicense);
                        }
                    }
                    else if (selFields[X].ToUpper().IndexOf("UPPER(") >= 0 && selFields[X].Length > 19)
                    {
                        fldName = selFields[X].Substring(6, 13);
                        if (CalcProcessing.IsNormalField(fldName))
                        {
                            MiddleMan.Dbs_Get_Prp_New(ref fldName, ref fldProps);
                            selFields[X] = MBString.GetUserDefOrLocalizedDataIfExists(fldProps.FldDsc.Trim(), fldProps.UsrDsc.Trim(), fldProps.CanDsc.Trim(), LicensingVersion.DefInstance.IsCanadaLicense);
                        }
                    }

                    newCriteria += selFields[X] + ' ';
                }
                // peform a little adjustment for the BETWEEN clause
                while (newCriteria.ToUpper().IndexOf("BETWEEN") >= 0)
                {
                    bwIndex = newCriteria.ToUpper().IndexOf("BETWEEN");
                    criteria = newCriteria.Substring(0, bwIndex) + newCriteria.Substring(bwIndex + 8);
                    endPos = criteria.ToUpper().IndexOf("AND", bwIndex);
                    criteria = criteria.Substring(0, endPos) + "to" + criteria.Substring(endPos + 3);
                    newCriteria = criteria;
                }
                // get rid of double-spaces just to make things look nice
                newCriteria = newCriteria.Replace("  ", " ");
                // need to make "And" all lower-case (to keep consistency with the form "Selection Criteria" header)
                newCriteria = newCriteria.Replace("And", "and");
            }
            return newCriteria;
        }

        /// <summary>
        /// Cleans up a given grid tag to be comma delimited with each item (where there has been series of commas following each item, but if no item (i.e. a cfString), just leave comma there. It really just parses out the ¥","  marker sequence and puts a regular comma in its place
        /// </summary>
        /// <returns>Cleaned up tag.</returns>
        /// <param name="strTag">String tag.</param>
        public static string CleanUpGridTag(string strTag)
        {
            string nstr = string.Empty;
            string wstr = string.Empty;
            // Clean up the tag to be comma delimited with each item...
            while (strTag.Length > 0)
            {
                wstr = ZalriRix.StringUtilities.MBString.Str_Nxt_Stx(ref strTag, ",");
                // Each 13-character item is kept, and any other item becomes an empty slot. For
                // example, "abc,FIELD0000001X," with a short first item gives ",field0000001x". An
                // empty tag leaves nstr empty, and the trim below then throws.
                if (wstr.Length == 13) { nstr = nstr + wstr + ","; }
                else { nstr = nstr + ",";}
            }
            nstr = nstr.Substring(0, nstr.Length - 1); // to remove trailing comma!
            // '¥' markers are removed after splitting, and the result is lowercased so it matches
            // the lowercase field search in AddDataToIfGrid.
            return nstr.Replace(System.Convert.ToString('¥'), "").ToLower();
        }

        /// <summary>
        /// Gets the if grid totals by row.
        /// </summary>
        /// <returns>String The if grid totals by row.</returns>
        /// <param name="strData">String data.</param>
        /// <param name="strFormat">String format.</param>
        /// <param name="Title">Title.</param>
        public static string GetIfGridTotalsByRow(string strData, ref string strFormat, string Title)
        {
            // Sums the last column of the report from the View Grid control
            // and builds a new line to be added to the TOTALS row of the
            // control. This code assumes that the data is of a good
            // format to start with...
            string subTitle = string.Empty;
            // The text after '~' in the title labels the totals row. "Drill Down", or a title with
            // no '~', is shown as "Total".
            if (Title.IndexOf('~') >= 0)
            {
                subTitle = Title.Substring(Title.IndexOf('~') + 1);
                if (subTitle == "Drill Down") { subTitle = "Total"; }
            }
            else { subTitle = "Total"; }
            if (strFormat.EndsWith("|")) { strFormat = strFormat + "^=|>" + subTitle; }
            else { strFormat = strFormat + "|" + "^=|>" + subTitle; }
            return GetLastColumnTotal(strData);
        }
        /// <summary>
        /// Adds the rec number headers.
        /// </summary>
        /// <param name="strFormat">String format.</param>
        public static string AddRecNumHeaders(string strFormat)
        {
            string strHdrs = string.Empty;
            int r = 0;
            int i = 0;
            // Each "||" gets ">" plus text taken from the first '¤' marker, written right after
            // the first "|". Each pass removes one "||", so the loop ends. The format must contain
            // two '¤' markers, otherwise Substring throws.
            for (r = strFormat.IndexOf("||") + 1; r > 0; r = strFormat.IndexOf("||") + 1)
            {
                i = strFormat.IndexOf(Convert.ToString('¤'));
                int j = strFormat.IndexOf(Convert.ToString('¤'), i + 1);
                strHdrs = strFormat.Substring(i + 1, j - i - 1);
                strFormat = strFormat.Substring(0, Math.Min(strFormat.Length, r)) + ">" + strHdrs + strFormat.Substring(r);
            }
            return strFormat;
        }
        /// <summary>
        /// Formats the grid cell.
        /// </summary>
        /// <returns>String The grid cell.</returns>
        /// <param name="strData">String data.</param>
        /// <param name="decimals">Int decimals.</param>
        public static string FormatGridCell(string strData, int decimals)
        {
            //0,1,2-6 decimals
            if (decimals == 1)
            {
                decimals = 2;
            }
            else if (decimals == 3)
            {
                decimals = 4;
            }
            else if (decimals == 5)
            {
                decimals = 6;
            }
            else if (decimals > 6)
            {
                decimals = 6;
            }
            decimal val = 0;
            if (decimal.TryParse(strData, out val)) return MBString.Str_Fmt_Num(val, decimals);
            else return String.Empty;
        }

        /// <summary>
        /// Checks if the tag contain decimal fields
        /// </summary>
        /// <param name="strTag">String tag.</param>
        public static bool DoesTagContainDecimalFields(string strTag)
        {
            string lstr = string.Empty;
            MiddleMan.FldPrp Fpr = new MiddleMan.FldPrp();
            bool DecimalField = false;
            string wstr = strTag;
            while (wstr.Length > 0)
            {
                lstr = MBString.Str_Nxt_Stx(ref wstr,",");
                if (lstr.Length > 0)
                {
                    MiddleMan.Dbs_Get_Prp_New(ref lstr, ref Fpr);
                    // The method returns on the first field with decimal places. Empty tag items
                    // are skipped.
                    if (Fpr.FldDec > 0)
                    {
                        DecimalField = true;
                        break;
                    }
                }
            }
            return DecimalField;
        }

        /// <summary>
        /// Gets the last detail row of the printed rows and its row number.
        /// </summary>
        /// <returns>The bottom detail row.</returns>
        /// <param name="RPF_Rows">RPF rows.</param>
        /// <param name="printedRows">Printed rows.</param>
        /// <param name="rowNumber">Row number.</param>
        public static string GetBottomDetailRows(string RPF_Rows, string printedRows, ref int rowNumber)
        {
            string gridData = string.Empty;
            // Get the bottom row of the drill down...
            string[] rowInfo = printedRows.Split(Convert.ToChar("\r"));
            // The split assumes printedRows ends in '\r', so the final element is empty and the
            // one before it is the last real row. For "r1\rr2\r" it returns "r2" and sets
            // rowNumber to 2. Text with no '\r' makes the index -1, and that throws.
            gridData = rowInfo[rowInfo.GetUpperBound(0) - 1];
            rowNumber = rowInfo.GetUpperBound(0);
            return gridData;
        }

        /// <summary> 
        /// 
        /// IS DRILL DOWN IN EFFECT 
        ///  
        /// This is a method to determine if the program is currently in drill down reports. 
        /// 
        /// </summary> 
        /// <param name="">(no parameters)</param> 
        /// <returns>This method returns [True] if the program is in drill down reports;
        /// otherwise, [False] is returned.</returns> 
        public static bool IsDrillDownInEffect()
        {
            return mIsDrillDownInEffect;
        }

        /// <summary> 
        /// 
        /// IS DRILL DOWN IN EFFECT 
        ///  
        /// This is a method to determine if the program is currently in drill down reports 
        /// for Dashboard. 
        /// 
        /// </summary> 
        /// <param name="">(no parameters)</param> 
        /// <returns>This method returns [True] or [False].</returns> 
        public static bool IsDashboardDrillDownInEffect()
        {
            return mIsDashboardDrillDownInEffect;
        }
        /// <summary> 
        /// 
        /// GET DRILL DOWN FORM DESIGN 
        ///  
        /// This is a method to get the report form design for the drill down. 
        /// 
        /// </summary> 
        /// <param name="">(no parameters)</param> 
        /// <returns>The report form design.</returns> 
        public static string GetDrillDownFormDesign()
        {
            return mReportForm;
        }
        /// <summary> 
        /// 
        /// SET DASHBOARD DRILL DOWN IN EFFECT
        ///  
        /// This is a method to set if the program is currently in drill down reports 
        /// for Dashboard. 
        /// 
        /// </summary> 
        /// <param name="blnDashboardDrillDownInEffect">True=Dashboard Drill down Para</param> 
        /// <returns>(no returns)</returns> 
        public static void SetDashboardDrillDownInEffect(bool blnDashboardDrillDownInEffect)
        {
            mIsDashboardDrillDownInEffect = blnDashboardDrillDownInEffect;
        }

        /// <summary> 
        /// 
        /// IS PRINTING DASHBOARD 
        ///  
        /// This is a method to determine if the program is currently printing Dashboard. 
        /// 
        /// </summary> 
        /// <param name="">(no parameters)</param> 
        /// <returns>This method returns [True] or [False].</returns> 
        public static bool IsPrintingDashboard()
        {
            return mIsPrintingDashboard;
        }
        /// <summary> 
        /// 
        /// SET PRINTING DASHBOARD 
        ///  
        /// This is a method to Set program is currently printing Dashboard. 
        /// 
        /// </summary> 
        /// <param name="">(no parameters)</param> 
        /// <returns></returns> 
        public static void SetPrintingDashboard(bool blnPrintingDashboard)
        {
            mIsPrintingDashboard = blnPrintingDashboard;
        }

        /// <summary> 
        /// 
        /// SET DRILL DOWN REPORT OPTION
        ///  
        /// This is a method to save the report option for the drill down. 
        /// 
        /// </summary> 
        /// <param name="reportOption">Parameter:Report option passed in as a string.
        /// </param> 
        /// <returns>(no returns)</returns> 
        public static void SetDrillDownReportOption(string reportOption)
        {
            mReportOption = reportOption;
        }

        /// <summary> 
        /// 
        /// SET REPORT CHECK BOX ONE 
        ///  
        /// This is a method to save the value of check box one for the drill down.
        /// 
        /// </summary> 
        /// <param name="reportOption">Parameter:value of the check box one
        /// </param> 
        /// <returns>(no returns)</returns> 
        public static void SetReportCheckBox1(int intReportCheckBox1)
        {
            mReportCheckBox1 = intReportCheckBox1;
        }

        /// <summary> 
        /// 
        /// GET REPORT CHECK BOX ONE 
        ///  
        /// This is a method to get the value of check box one for the drill down.
        /// 
        /// </summary> 
        /// <param name="">(no returns)
        /// </param> 
        /// <returns>value of the check box one</returns> 
        public static int GetReportCheckBox1()
        {
            return mReportCheckBox1;
        }

        /// <summary> 
        /// 
        /// SET REPORT CHECK BOX TWO
        ///  
        /// This is a method to save the value of check box two for the drill down.
        /// 
        /// </summary> 
        /// <param name="intReportCheckBox2">Parameter:value of the check box two
        /// </param> 
        /// <returns>(no returns)</returns> 
        public static void SetReportCheckBox2(int intReportCheckBox2)
        {
            mReportCheckBox2 = intReportCheckBox2;
        }

        /// <summary> 
        /// 
        /// GET REPORT CHECK BOX TWO
        ///  
        /// This is a method to get the value of check box two for the drill down.
        /// 
        /// </summary> 
        /// <param name="">(no returns)
        /// </param> 
        /// <returns>value of the check box two</returns> 
        public static int GetReportCheckBox2()
        {
            return mReportCheckBox2;
        }

        /// <summary> 
        /// 
        /// SET REPORT CHECK BOX THREE
        ///  
        /// This is a method to save the value of check box Three for the drill down.
        /// 
        /// </summary> 
        /// <param name="intReportCheckBox3">Parameter:value of the check box Three
        /// </param> 
        /// <returns>(no returns)</returns> 
        public static void SetReportCheckBox3(int intReportCheckBox3)
        {
            mReportCheckBox3 = intReportCheckBox3;
        }

        /// <summary> 
        /// 
        /// SET REPORT CHECK BOX FOUR
        ///  
        /// This is a method to save the value of check box Four for the drill down.
        /// 
        /// </summary> 
        /// <param name="intReportCheckBox4">Parameter:value of the check box Four
        /// </param> 
        /// <returns>(no returns)</returns> 
        public static void SetReportCheckBox4(int intReportCheckBox4)
        {
            mReportCheckBox4 = intReportCheckBox4;
        }

        /// <summary> 
        /// 
        /// SET REPORT CHECK BOX FIVE
        ///  
        /// This is a method to save the value of check box Five for the drill down.
        /// 
        /// </summary> 
        /// <param name="intReportCheckBox5">Parameter:value of the check box Five
        /// </param> 
        /// <returns>(no returns)</returns> 
        public static void SetReportCheckBox5(int intReportCheckBox5)
        {
            mReportCheckBox5 = intReportCheckBox5;
        }

        /// <summary> 
        /// 
        /// SET REPORT LABOR BURDEN RATE
        ///  
        /// This is a method to save the value of the labor burden rate for the drill down.
        /// 
        /// </summary> 
        /// <param name="curLaborBurdenRate">Parameter:value of Labor Burden Rate
        /// </param> 
        /// <returns>(no returns)</returns> 
        public static void SetLaborBurdenRate(decimal curLaborBurdenRate)
        {
            mLaborBurdenRate = curLaborBurdenRate;
        }

        /// <summary> 
        /// 
        /// SET REPORT OPTION BUTTON
        ///  
        /// This is a method to save the value of the report option for the drill down.
        /// 
        /// </summary> 
        /// <param name="reportOption">Parameter:value of Report Option
        /// </param> 
        /// <returns>(no returns)</returns> 
        public static void SetReportOptionButton(int intReportOption)
        {
            mReportOptionButton = intReportOption;
        }

        /// <summary> 
        /// 
        /// SET ALL REPORT OPTIONS
        ///  
        /// This is a method to save all the report check box values and the report
        /// option button value for the drill down.
        /// 
        /// </summary> 
        /// <param name="rptCk1">Parameter:value of check box one</param>
        /// <param name="rptCk2">Parameter:value of check box two</param>
        /// <param name="rptCk3">Parameter:value of check box three</param>
        /// <param name="rptCk4">Parameter:value of check box four</param>
        /// <param name="rptCk5">Parameter:value of check box five</param>
        /// <param name="rptOpt">Parameter:value of report option</param>
        /// <returns>(no returns)</returns> 
        public static void SetAllReportOptions(int rptCk1, int rptCk2, int rptCk3, int rptCk4, int rptCk5, int rptOpt)
        {
            // The values are stored in the order check boxes 1 to 5, then the option button. The
            // labor burden rate is not set here.
            SetReportCheckBox1(rptCk1);
            SetReportCheckBox2(rptCk2);
            SetReportCheckBox3(rptCk3);
            SetReportCheckBox4(rptCk4);
            SetReportCheckBox5(rptCk5);
            SetReportOptionButton(rptOpt);
        }

        /// <summary> 
        /// 
        /// GET REPORT CHECK BOX THREE
        ///  
        /// This is a method to get the value of check box three for the drill down.
        /// 
        /// </summary> 
        /// <param name="">(no returns)
        /// </param> 
        /// <returns>value of the check box three</returns> 
        public static int GetReportCheckBox3()
        {
            return mReportCheckBox3;
        }

        /// <summary> 
        /// 
        /// GET REPORT CHECK BOX FOUR
        ///  
        /// This is a method to get the value of check box four for the drill down.
        /// 
        /// </summary> 
        /// <param name="">(no returns)
        /// </param> 
        /// <returns>value of the check box four</returns> 
        public static int GetReportCheckBox4()
        {
            return mReportCheckBox4;
        }

        /// <summary> 
        /// 
        /// GET REPORT CHECK BOX FIVE
        ///  
        /// This is a method to get the value of check box five for the drill down.
        /// 
        /// </summary> 
        /// <param name="">(no returns)
        /// </param> 
        /// <returns>value of the check box five</returns> 
        public static int GetReportCheckBox5()
        {
            return mReportCheckBox5;
        }

        /// <summary> 
        /// 
        /// GET REPORT OPTION BUTTON
        ///  
        /// This is a method to get the value of the report option for the drill down.
        /// 
        /// </summary> 
        /// <param name="">(no returns)
        /// </param> 
        /// <returns>value of the report option</returns> 
        public static int GetReportOptionButton()
        {
            return mReportOptionButton;
        }

        /// <summary> 
        /// 
        /// GET DRILL DOWN REPORT RPF NUMBER
        ///  
        /// This is a method to get the RPF desiginator for the drill down report option.
        /// 
        /// </summary> 
        /// <param name="">(no parameters)</param> 
        /// <returns>The RPF designator of the report option</returns> 
        public static string GetDrillDownReportRpfNumber()
        {
            return mReportOption;
        }

        /// <summary> 
        /// 
        /// GET DRILL REPORT FILE NAME
        ///  
        /// This is a method to get the name of the report file that we will drill down to.
        /// 
        /// </summary> 
        /// <param name="">(no parameters)</param> 
        /// <returns>The name of the drill down report file</returns> 
        public static string GetDrillReportFileName()
        {
            return mDrillReportFileName;
        }

        /// <summary> 
        /// 
        /// GET REPORT LABOR BURDEN RATE
        ///  
        /// This is a method to get the value of labor burden rate.
        /// 
        /// </summary> 
        /// <param name="">(no returns)
        /// </param> 
        /// <returns>value of the labor burden rate</returns> 
        public static decimal GetLaborBurdenRate()
        {
            return mLaborBurdenRate;
        }

        /// <summary> 
        /// 
        /// GET DRILLDOWN REPORT OPTION NAME
        ///  
        /// This is a method to get the formatted right side of the title bar.
        /// 
        /// </summary> 
        /// <param name="reportFileName">String "file name"</param>
        /// <returns>The formatted report option name</returns> 
        public static string GetDrillDownReportOption(string reportFileName)
        {
            if (IsSubReport(reportFileName) == true)
            {
                // For subreports the stored report option is shown, not the subreport file name.
                return FormatReportName(mReportOption, true);
            }
            else
            {
                return FormatReportName(reportFileName, false);
            }
        }

        /// <summary> 
        /// 
        /// FORMAT REPORT NAME
        ///  
        /// This is a helper method to format the report option name for the report title
        /// and attach "subreport" if it is a subreport.
        /// 
        /// </summary> 
        /// <param name="ReportName">Parameter:filename of the report</param>
        /// <param name="isThisSubReport">Parameter:subreport or not</param> 
        /// <returns>Properly formatted report description</returns> 
        /// <remarks>This is the localized version.</remarks> 
        private static string FormatReportName(string ReportName, bool isThisSubReport)
        {
            string newReportOption = string.Empty;
            // An 8-character option such as "01020304" is split into pairs, and a leading zero is
            // dropped from each of the first three pairs. That example gives "1-2-3-04". The name
            // must have at least 8 characters, or Substring throws.
            string workReportOption = ReportName.Substring(0, Math.Min(ReportName.Length, 2));
            if (workReportOption.StartsWith("0"))
            {
                newReportOption = workReportOption.Substring(workReportOption.Length - Math.Min(workReportOption.Length, 1)) + "-";
            }
            else
            {
                newReportOption = workReportOption + "-";
            }
            workReportOption = ReportName.Substring(2, 2);
            if (workReportOption.StartsWith("0"))
            {
                newReportOption = newReportOption + workReportOption.Substring(workReportOption.Length - Math.Min(workReportOption.Length, 1)) + "-";
            }
            else
            {
                newReportOption = newReportOption + workReportOption + "-";
            }
            workReportOption = ReportName.Substring(4, 2);
            if (workReportOption.StartsWith("0"))
            {
                newReportOption = newReportOption + workReportOption.Substring(workReportOption.Length - Math.Min(workReportOption.Length, 1)) + "-" + ReportName.Substring(6, 2);
            }
            else
            {
                newReportOption = newReportOption + workReportOption + "-" + ReportName.Substring(6, 2);
            }

            if (isThisSubReport == true)
            {
                return newReportOption + " subreport";
            }
            else
            {
                return newReportOption;
            }
        }

        /// <summary> 
        /// 
        /// IS SUB REPORT
        /// 
        /// This is a method to determine if we need to attach "subrepoprt" on the title bar.
        /// 
        /// </summary> 
        /// <param name="reportFileName">Parameter:filename of the report</param> 
        /// <returns>Our conclusion</returns> 
        private static bool IsSubReport(string reportFileName)
        {
            bool IsSubReportRet = false;
            // Determine if a special file name is sent.  If it is, we need to append "
            // subreport" to the report name and we need to hide the player and the standard
            // menu.
            switch (reportFileName.ToUpper())
            {
                case "70000001.RPF": { IsSubReportRet = true; break; }
                case "70000002.RPF": { IsSubReportRet = true; break; }
                case "70000003.RPF": { IsSubReportRet = true; break; }
                case "70000004.RPF": { IsSubReportRet = true; break; }
                case "70000005.RPF": { IsSubReportRet = true; break; }
                case "70000006.RPF": { IsSubReportRet = true; break; }
                case "70000007.RPF": { IsSubReportRet = true; break; }
                case "70000008.RPF": { IsSubReportRet = true; break; }
                case "70000009.RPF": { IsSubReportRet = true; break; }
                case "70000010.RPF": { IsSubReportRet = true; break; }
                case "70000011.RPF": { IsSubReportRet = true; break; }
                case "70000012.RPF": { IsSubReportRet = true; break; }
                case "70000013.RPF": { IsSubReportRet = true; break; }
                case "70000014.RPF": { IsSubReportRet = true; break; }
                case "70000015.RPF": { IsSubReportRet = true; break; }
                case "70000016.RPF": { IsSubReportRet = true; break; }
                case "70000017.RPF": { IsSubReportRet = true; break; }
                case "70000018.RPF": { IsSubReportRet = true; break; }
                case "70000019.RPF": { IsSubReportRet = true; break; }
                case "70000149.RPF": { IsSubReportRet = true; break; }
                case "70000150.RPF": { IsSubReportRet = true; break; }
                case "70000151.RPF": { IsSubReportRet = true; break; }
                case "70000152.RPF": { IsSubReportRet = true; break; }
                case "70000155.RPF": { IsSubReportRet = true; break; }
                case "70000156.RPF": { IsSubReportRet = true; break; }
                case "70000158.RPF": { IsSubReportRet = true; break; }
                case "70000159.RPF": { IsSubReportRet = true; break; }
                case "70000160.RPF": { IsSubReportRet = true; break; }
                case "70000161.RPF": { IsSubReportRet = true; break; }
                case "70000162.RPF": { IsSubReportRet = true; break; }
                case "70000163.RPF": { IsSubReportRet = true; break; }
                default: { IsSubReportRet = false; break; }
            }
            return IsSubReportRet;
        }

        /// <summary> 
        /// 
        /// SET DRILLDOWN REPORT PATH
        ///  
        /// This is a method to set the the name of the report file that we will drill down to.
        /// 
        /// </summary> 
        /// <param name="drillReportFileName">Parameter:[String] full file path
        /// </param> 
        /// <returns>(no returns)</returns> 
        public static void SetDrillReportFileName(string drillReportFileName)
        {
            mDrillReportFileName = drillReportFileName;
        }

    }
}
