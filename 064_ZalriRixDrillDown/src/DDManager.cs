/*
 * Holds drill-down settings in static fields that any caller in the process reads and writes, and
 * offers static string helpers for grid drill-down text. Grid rows are separated by "\r" and
 * columns by tabs, and grid tags are comma lists whose field entries are 13 characters long.
 * GetLastColumnTotal and GetIfGridTotalsByRow work together: the second adds a totals column to
 * the format and passes the data to the first, which adds a totals row. Field descriptions and
 * decimal counts come from DataFunctions.Dbs_Get_Prp, and GetDrillDownReportOption uses the stored
 * report option when the file name is on the sub-report list.
 */
using System;
using System.Linq;

namespace ZalriRix.DrillDown
{
public class DDManager
{
	/// <summary>
	/// Static state is shared by every caller, so one report's settings stay in effect until
	/// another call replaces them.
	/// </summary>
	public static string TblLst = string.Empty;
	public static string[] RptLns = null;
	public static string rpfSelectionFields = string.Empty;
	private static string mDrillReportFileName = String.Empty;
	public static bool mIsDrillDownInEffect = false;
	private static int mReportCheckBox1 = 0;
	private static int mReportCheckBox2 = 0;
	private static int mReportCheckBox3 = 0;
	private static int mReportCheckBox4 = 0;
	private static int mReportCheckBox5 = 0;
	private static int mReportOptionButton = 0;
	private static decimal mLaborBurdenRate = 0;
	private static string mReportOption = String.Empty;
	private static string mReportForm = String.Empty;
	private static bool mIsDashboardDrillDownInEffect = false;
	private static bool mIsPrintingDashboard = false;
	private static bool mIsCalledFromDrilldown = false;
	private static string mWorthyFieldsList = String.Empty;
	private static string mNonWorthyFieldsList = String.Empty;

	public static string FixUpFileName(string strName)
	{
		// Each of these nine characters becomes a space, so "a/b:c" becomes "a b c".
		string strFixers = "/\\:*?<>|\"";
		for (int i = 1; i <= strFixers.Length; i++)
		{
			strName = strName.Replace(strFixers[i - 1].ToString(), " ");
		}
		return strName;
	}

	public static string GetLastColumnTotal(string strData)
	{
		int intNewLine = 0, intTabIndex = 0;
		string strTotals = string.Empty;
		decimal mCurTotals = 0;
		int intColCount = 0;

		        // Find the Total Row For the last column
		while (intNewLine < strData.Length - 1)
		{
			intNewLine = strData.IndexOf("\r", intNewLine + 1);
			// The column count is taken from the first row only and gives the number of leading
			// tabs in the totals row.
			if (intColCount == 0)
			{
				intColCount = ZalriRix.StringUtilities.MBString.Str_Ins_Cnt(strData.Substring(0, 
					Math.Min(strData.Length, intNewLine-1)), "\t");
			}
			intTabIndex = strData.LastIndexOf("\t", intNewLine - 1);
			strTotals = strData.Substring((intTabIndex + 1), intNewLine - intTabIndex);
			mCurTotals = mCurTotals + ZalriRix.StringUtilities.MBString.Str_Num_Val(strTotals);
		}
		// The totals row goes in front of the data, so in the example above the result is "\t" +
		// formatted 12 + "\r" + the original rows.
		return new string('\t', intColCount) + ZalriRix.StringUtilities.MBString.Str_Fmt_Cur(mCurTotals) + "\r" + 
			strData;
	}

	public static string GetReportHeaderCriteria(string selectionCriteria)
	{
		string[] strMyLines = null;
		ZalriRix.DB.DataFunctions.FldPrp fp = new ZalriRix.DB.DataFunctions.FldPrp();

		int intIndex = 0, intSearchStr = 0;
		string strField = string.Empty, strReplaceStr = string.Empty, strFldName = string.Empty;

		// An empty criteria string skips all the work, and an empty string is returned.
		if (selectionCriteria.Length > 0)
		{
			// Get rid of the pound signs that are around everything
			selectionCriteria = selectionCriteria.Replace("#","");
			strMyLines = selectionCriteria.Split(' ');

			for (int I = 0; I <= strMyLines.GetUpperBound(0); I++)
			{
				// A 13-character token that IsNormalField accepts is replaced by the field's
				// user-defined or localized description.
				if (strMyLines[I].Length == 13) 
				{
					if (CalcProcessing.IsNormalField(strMyLines[I])) 
					{
						// get the new field description
						strFldName = strMyLines[I];
						ZalriRix.DB.DataFunctions.Dbs_Get_Prp(ref strFldName, ref fp);
						strMyLines[I] = ZalriRix.StringUtilities.MBString.GetUserDefOrLocalizedDataIfExists(fp.FldDsc.Trim(), fp.UsrDsc.Trim(),
							fp.CanDsc.Trim(), LicensingVersion.DefInstance.IsCanadaLicense);
					}
				}
				else if ((strMyLines[I].ToUpper().IndexOf("UPPER(") >= 0) && (strMyLines[I].Length > 19))
				{
					// get a valid field name and insert it back into the string
					strFldName = strMyLines[I].Substring(6, 13);
					if (CalcProcessing.IsNormalField(strFldName))
					{
						ZalriRix.DB.DataFunctions.Dbs_Get_Prp(ref strFldName, ref fp);
						strMyLines[I] = ZalriRix.StringUtilities.MBString.GetUserDefOrLocalizedDataIfExists(fp.FldDsc.Trim(), fp.UsrDsc.Trim(),
							fp.CanDsc.Trim(), LicensingVersion.DefInstance.IsCanadaLicense);
					}
				}
				strField += strMyLines[I] + new String(' ', 1);
			}
			
			// Removes "BETWEEN" and the character after it, then turns the next "AND" into "to":
			// "Amt BETWEEN 5 AND 9 " becomes "Amt 5 to 9 ".
			while (strField.ToUpper().IndexOf("BETWEEN") >= 0)
			{
				intIndex = strField.ToUpper().IndexOf("BETWEEN");
				strReplaceStr = strField.Substring(0, intIndex) + strField.Substring(intIndex + 8);
				intSearchStr = strReplaceStr.ToUpper().IndexOf("AND", intIndex);
				strReplaceStr = strReplaceStr.Substring(0, intSearchStr) + "to" + 
					strReplaceStr.Substring(intSearchStr + 3);
				strField = strReplaceStr;
			}
			// This runs once, so a run of three or more spaces is only partly reduced.
			strField = strField.Replace("  "," ");
			strField = strField.Replace("And", "and");
		}
		return strField;
	}

	public static string CleanUpGridTag(string strTag)
	{
		string STR4 = string.Empty, TMP_STX = string.Empty;

		while (strTag.Length > 0)
		{
			// Entries that are not 13 characters become empty slots, so each field keeps its
			// column position in the list.
			TMP_STX = ZalriRix.StringUtilities.MBString.Str_Nxt_Stx(ref strTag, ",");
			if (TMP_STX.Length == 13)
			{
				STR4 = STR4 + TMP_STX + ",";
			}
			else
			{
				STR4 = STR4 + ",";
			}
		}
		// Removes the trailing comma added by the loop, then strips '¥' and lowercases the tag.
		STR4 = STR4.Substring(0, STR4.Length - 1);
		STR4 = STR4.Replace(System.Convert.ToString('¥'),"");
		return STR4.ToLower();
	}

	public static string GetIfGridTotalsByRow(string strData, ref string strFormat, string Title)
	{
		string gdTitle = string.Empty;
		
		// Splits a drill down REPORT title, between the title displayed in the field, and the report
		// title displayed in the grid.  Embedded after the first ~sign on the first line of a report
		// Ex:   TITLE IN FIELD~REPORT TITLE
		if (Title.IndexOf('~')>=0)
		{
			gdTitle = Title.Substring(Title.IndexOf('~') + 1);
			if (gdTitle == "Drill Down")
				gdTitle = "Total";
		}
		else
		{
			gdTitle = "Total";
		}

		// Adds a pipe first only when the format does not already end with one, so the new column
		// is always separated from the others by exactly one pipe.
		if (strFormat.EndsWith("|"))
		{
			strFormat = strFormat + "^=|>" + gdTitle;
		}
		else
		{
			strFormat = strFormat + "|^=|>" + gdTitle;
		}
		return GetLastColumnTotal(strData);
	}

	public static string AddRecNumHeaders(string strFormat)
	{
		string strSub = string.Empty;

		int intMarker = 0, intPosition = 0;
		for (int I = strFormat.IndexOf("||") + 1; I > 0; I = strFormat.IndexOf("||") + 1)
		{
			// The header text is whatever lies between the first two '¤' markers, so with marker
			// text "N", "A||B" becomes "A|>N|B".
			intMarker = strFormat.IndexOf(System.Convert.ToString('¤'));
			intPosition = strFormat.IndexOf(System.Convert.ToString('¤'), intMarker + 1);
			strSub = strFormat.Substring(intMarker + 1, intPosition - intMarker - 1);
			strFormat = strFormat.Substring(0, Math.Min(strFormat.Length, I)) + ">" + strSub + 
				strFormat.Substring(I);
		}
		return strFormat;
	}

	public static string FormatGridCell(string strData, int decimals)
	{
		// An odd count of 1, 3 or 5 is raised to the next even number, and anything above 6 is
		// capped at 6, so 3 becomes 4 and 9 becomes 6.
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
		// decimal.Parse throws on text that is not a number, so callers must pass numeric cell
		// text.
		return ZalriRix.StringUtilities.MBString.Str_Fmt_Num(System.Decimal.Parse(strData), decimals);
	}

	public static bool DoesTagContainDecimalFields(string strTag)
	{
		string strSub = string.Empty;
		ZalriRix.DB.DataFunctions.FldPrp fp = new ZalriRix.DB.DataFunctions.FldPrp();
		bool blnValue = false;

		// Stops at the first entry whose field has more than zero decimals, and skips empty
		// entries between commas.
		while (strTag.Length > 0)
		{
			strSub = ZalriRix.StringUtilities.MBString.Str_Nxt_Stx(ref strTag, ",");
			if (strSub.Length > 0)
			{
				ZalriRix.DB.DataFunctions.Dbs_Get_Prp(ref strSub, ref fp);
				if (fp.FldDec > 0)
				{
					blnValue = true;
					break;
				}
			}
		}
		return blnValue;
	}

	public static string GetBottomDetailRows(string RPF_Rows, string printedRows, ref int rowNumber)
	{
		string strBottomDetail = string.Empty, strPrintedRows = printedRows;
		string[] data;
		// With trailing "\r", "a\rb\r" splits into "a", "b" and "", so the second-to-last piece
		// "b" is returned and rowNumber becomes 2.
		data = strPrintedRows.Split('\r');
		strBottomDetail = data[data.GetUpperBound(0) - 1];
		rowNumber = data.GetUpperBound(0);
		return strBottomDetail;
	}

	public static bool IsDrillDownInEffect()
	{
		return mIsDrillDownInEffect;
	}

	public static bool IsDashboardDrillDownInEffect()
	{
		return mIsDashboardDrillDownInEffect;
	}

	public static string GetDrillDownFormDesign()
	{
		return mReportForm;
	}

	public static void SetDashboardDrillDownInEffect(bool blnDashboardDrillDownInEffect)
	{
		mIsDashboardDrillDownInEffect = blnDashboardDrillDownInEffect;
	}

	public static bool IsPrintingDashboard()
	{
		return mIsPrintingDashboard;
	}

	public static void SetPrintingDashboard(bool blnPrintingDashboard)
	{
		mIsPrintingDashboard = blnPrintingDashboard;
	}

	public static bool IsCalledFromDrilldown()
	{
		return mIsCalledFromDrilldown;
	}

	public static void SetIsCalledFromDrilldown(bool isCalledFromDrillDown)
	{
		mIsCalledFromDrilldown = isCalledFromDrillDown;
	}

	public static void SetDrillDownReportOption(string reportOption)
	{
		mReportOption = reportOption;
	}

	public static void SetReportCheckBox1(int intReportCheckBox1)
	{
		mReportCheckBox1 = intReportCheckBox1;
	}

	public static int GetReportCheckBox1()
	{
		return mReportCheckBox1;
	}

	public static void SetReportCheckBox2(int intReportCheckBox2)
	{
		mReportCheckBox2 = intReportCheckBox2;
	}

	public static int GetReportCheckBox2()
	{
		return mReportCheckBox2;
	}

	public static void SetReportCheckBox3(int intReportCheckBox3)
	{
		mReportCheckBox3 = intReportCheckBox3;
	}

	public static void SetReportCheckBox4(int intReportCheckBox4)
	{
		mReportCheckBox4 = intReportCheckBox4;
	}

	public static void SetReportCheckBox5(int intReportCheckBox5)
	{
		mReportCheckBox5 = intReportCheckBox5;
	}

	public static void SetLaborBurdenRate(decimal curLaborBurdenRate)
	{
		mLaborBurdenRate = curLaborBurdenRate;
	}

	public static void SetReportOptionButton(int intReportOption)
	{
		mReportOptionButton = intReportOption;
	}

	public static void SetAllReportOptions(int rptCk1, int rptCk2, int rptCk3, int rptCk4, int rptCk5, int rptOpt)
	{
		// Copies the six values into their fields in order, the same as calling each setter.
		SetReportCheckBox1(rptCk1);
		SetReportCheckBox2(rptCk2);
		SetReportCheckBox3(rptCk3);
		SetReportCheckBox4(rptCk4);
		SetReportCheckBox5(rptCk5);
		SetReportOptionButton(rptOpt);
	}

	public static int GetReportCheckBox3()
	{
		return mReportCheckBox3;
	}

	public static int GetReportCheckBox4()
	{
		return mReportCheckBox4;
	}

	public static int GetReportCheckBox5()
	{
		return mReportCheckBox5;
	}

	public static int GetReportOptionButton()
	{
		return mReportOptionButton;
	}

	public static string GetDrillDownReportRpfNumber()
	{
		return mReportOption;
	}

	public static string GetDrillReportFileName()
	{
		return mDrillReportFileName;
	}

	public static decimal GetLaborBurdenRate()
	{
		return mLaborBurdenRate;
	}

	public static string GetDrillDownReportOption(string reportFileName)
	{
		// Sub-reports show the stored report option instead of their own file name, with "
		// subreport" added.
		if (IsSubReport(reportFileName))
		{
			return FormatReportName(mReportOption, true);
		}
		else
		{
			return FormatReportName(reportFileName, false);
		}
	}

	private static string FormatReportName(string ReportName, bool isThisSubReport)
	{
		string strXActionReportName = string.Empty;
		// Reads the first eight characters as four two-digit groups and drops a leading zero from
		// the first three, so "01020304" gives "1-2-3-04" and "12345678" gives "12-34-56-78".
		string strMenuMajorNumber = ReportName.Substring(0, Math.Min(ReportName.Length, 2));
		if (strMenuMajorNumber.StartsWith("0")) 
		{
			strXActionReportName = strMenuMajorNumber.Substring(strMenuMajorNumber.Length - Math.Min(
				strMenuMajorNumber.Length, 1)) + "-";
		}
		else 
		{
			strXActionReportName = strMenuMajorNumber + "-";
		}
		// Substring(2, 2) and the later groups throw when the name is shorter than eight
		// characters.
		strMenuMajorNumber = ReportName.Substring(2, 2);
		if (strMenuMajorNumber.StartsWith("0")) 
		{
			strXActionReportName = strXActionReportName + strMenuMajorNumber.Substring(
				strMenuMajorNumber.Length - Math.Min(strMenuMajorNumber.Length, 1)) + "-";
		}
		else 
		{
			strXActionReportName = strXActionReportName + strMenuMajorNumber + "-";
		}
		strMenuMajorNumber = ReportName.Substring(4, 2);
		if (strMenuMajorNumber.StartsWith("0"))
		{
			strXActionReportName = strXActionReportName + 
				strMenuMajorNumber.Substring(strMenuMajorNumber.Length - Math.Min(strMenuMajorNumber.Length, 1)) + 
				"-" + ReportName.Substring(6, 2);
		}
		else
		{
			strXActionReportName = strXActionReportName + strMenuMajorNumber + "-" + ReportName.Substring(6, 2);
		}

		if (isThisSubReport)
		{
			return strXActionReportName + " subreport";
		}
		else
		{
			return strXActionReportName;
		}
	}

	private static bool IsSubReport(string reportFileName)
	{
		bool retValue;
		// The comparison is made on the upper-cased name, so the match ignores case, and any name
		// not in this fixed list returns false.
		string tempVar = reportFileName.ToUpper();
		if (tempVar == "70000001.RPF")
		{
			retValue = true;
		}
		else if (tempVar == "70000002.RPF")
		{
			retValue = true;
		}
		else if (tempVar == "70000003.RPF")
		{
			retValue = true;
		}
		else if (tempVar == "70000004.RPF")
		{
			retValue = true;
		}
		else if (tempVar == "70000005.RPF")
		{
			retValue = true;
		}
		else if (tempVar == "70000006.RPF")
		{
			retValue = true;
		}
		else if (tempVar == "70000007.RPF")
		{
			retValue = true;
		}
		else if (tempVar == "70000008.RPF")
		{
			retValue = true;
		}
		else if (tempVar == "70000009.RPF")
		{
			retValue = true;
		}
		else if (tempVar == "70000010.RPF")
		{
			retValue = true;
		}
		else if (tempVar == "70000011.RPF")
		{
			retValue = true;
		}
		else if (tempVar == "70000012.RPF")
		{
			retValue = true;
		}
		else if (tempVar == "70000013.RPF")
		{
			retValue = true;
		}
		else if (tempVar == "70000014.RPF")
		{
			retValue = true;
		}
		else if (tempVar == "70000015.RPF")
		{
			retValue = true;
		}
		else if (tempVar == "70000016.RPF")
		{
			retValue = true;
		}
		else if (tempVar == "70000017.RPF")
		{
			retValue = true;
		}
		else if (tempVar == "70000018.RPF")
		{
			retValue = true;
		}
		else if (tempVar == "70000019.RPF")
		{
			retValue = true;
		}
		else if (tempVar == "70000149.RPF")
		{
			retValue = true;
		}
		else if (tempVar == "70000150.RPF")
		{
			retValue = true;
		}
		else if (tempVar == "70000151.RPF")
		{
			retValue = true;
		}
		else if (tempVar == "70000152.RPF")
		{
			retValue = true;
		}
		else
		{
			retValue = false;
		}
		return retValue;
	}

	public static void SetDrillReportFileName(string drillReportFileName)
	{
		// Stores the name that GetDrillReportFileName returns.
		mDrillReportFileName = drillReportFileName;
	}
}
}
