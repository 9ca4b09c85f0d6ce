/*
 * Prepares takeoff data for export by bid item. It lists the job's bid items with itmtyp 4 that
 * have takeoff lines, checks those lines for a missing cost code or cost type, expands chosen
 * items into item/phase entries, and turns one selected entry into tab-separated grid text. Item
 * lists pass between methods as tab-separated strings, and the loops consume them token by token.
 * GetGridData runs BuildQuery, GetLines, CombineLikeParts and ConvertToString in that order, each
 * handing its array to the next; rows are 1-based throughout. BuildQuery also appends each
 * exported selection to mstrSelectedList, which strSelectedList exposes.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using ZalriRix.StringUtilities;
using ZalriRix.DataAccess;
using ODBC = NorveTor.SQL;

namespace ZalriRix.MasterBuilder.Takeoffs
{
	internal class ExportCOPrime
	{
		/// <summary>
		/// Accumulates "item/phase\t" or "item\t" on every BuildQuery call on this instance;
		/// nothing shown resets it.
		/// </summary>
		private string mstrSelectedList = string.Empty;
		public string strSelectedList
		{
			get
			{
				return mstrSelectedList;
			}
		}
		/// <summary>
		/// Returns "itmnum - itmnme\t" for each itmtyp 4 bid item of the job that has at least one
		/// takeoff line passing GetPhaseList's filters, or an empty string when none qualify. The
		/// item list is read through the singleton database, while the per-item check uses the
		/// connection passed in.
		/// </summary>
		public string BuildExportList(ODBC.Connection connection, string strJobNumber)
		{
			System.Text.StringBuilder strChangeList = new System.Text.StringBuilder();
			strChangeList.Append(string.Empty);
			string[] arrItem = new string[3];
			for (int i = 0; i < arrItem.Length; i++)
			{
				arrItem[i] = string.Empty;
			}
			string strFields = "itmnum,itmnme";
			// The job number goes through ToSqlNumber, so only a formatted number reaches the SQL
			// text.
			string strItemQry = "Select " + strFields + " From biditm Where itmtyp = 4 And recnum = " + ToSqlNumber(strJobNumber);
			RowData rdData = ZalriRix.DataAccess.MiddleMan_Extensions.ReadData(ZalriRix.DataAccess.DatabaseConnection.singleton.Database, strItemQry);

            List<string> results = rdData.GetFieldData();
			foreach (string item in results)
			{
				// Fields are read from index 1, so the converted row is treated as 1-based: [1] is
				// itmnum and [2] is itmnme, in the order of strFields.
				arrItem = ZalriRix.StringUtilities.MBString.ConvertToStringArray(item);
				// The item number alone is passed as a one-token list; DoesDataExist works on its
				// own copy of the string.
				if (DoesDataExist(connection, arrItem[1], strJobNumber))
				{
					strChangeList.Append(arrItem[1] + " - " + arrItem[2] + "\t");
				}
			}
			return strChangeList.ToString();
		}

		/// <summary>
		/// Walks a tab-separated item list and returns a message for the first takeoff line (extttl
		/// nonzero, asmnum 0) whose cost code or cost type is zero, or an empty string when every
		/// line has both. The list is passed by value, so consuming it here leaves the caller's
		/// string intact.
		/// </summary>
		public string ValidateCostCodeAndType(string strChangeList, string strJobNumber)
		{
			string strQuery = string.Empty;
			string strItemNumber = string.Empty;
			string[] arrLine = new string[4];
			for (int i = 0; i < arrLine.Length; i++)
			{
				arrLine[i] = string.Empty;
			}
			string strReturnValue = "";
			string strFields = "phsnum,cstcde,csttyp";
			while (strChangeList.Length > 0)
			{
				// Str_Nxt_Str takes the leading token off strChangeList, which is what lets the
				// while loop end; only the token's numeric value is kept as the item number.
				strItemNumber = (ZalriRix.StringUtilities.MBString.Str_Num_Val(ZalriRix.StringUtilities.MBString.Str_Nxt_Str(1, ref strChangeList, "\t"))).ToString();
				strQuery = "Select " + strFields + " From tkflin Where itmnum = " + strItemNumber + " And recnum = " + ToSqlNumber(strJobNumber) + " and extttl <> 0 and asmnum = 0";
				RowData rdData = ZalriRix.DataAccess.MiddleMan_Extensions.ReadData(ZalriRix.DataAccess.DatabaseConnection.singleton.Database, strQuery);

                List<string> results = rdData.GetFieldData();
				foreach (string item in results)
				{
					arrLine = ZalriRix.StringUtilities.MBString.ConvertToStringArray(item);
					// Indexes follow strFields from 1: [1] phsnum, [2] cstcde, [3] csttyp. A zero
					// cost code or cost type fails the check.
					if (ZalriRix.StringUtilities.MBString.Str_Num_Val(arrLine[2]) == 0 || ZalriRix.StringUtilities.MBString.Str_Num_Val(arrLine[3]) == 0)
					{
						// A line with no numeric phase is reported as Phase 0.
						if (ZalriRix.StringUtilities.MBString.Str_Num_Val(arrLine[1]) == 0)
						{
							arrLine[1] = "0";
						}
						strReturnValue = "Unable to export. Bid Item " + strItemNumber + ", Phase " + arrLine[1] + " is missing a cost code or cost type.";
						// The first failure stops the row loop, and the length check below then
						// stops the outer loop, so at most one message is returned.
						break;
					}
				}
				if (strReturnValue.Length > 0)
				{
					break;
				}
			}
			return strReturnValue;
		}

		/// <summary>
		/// For each item in the tab-separated strChangeList, finds the distinct phases of its
		/// takeoff lines (extttl nonzero, asmnum 0). On return strChangeList holds tab-separated
		/// display entries: the original token, CHR165, the phase, and the phase name from jobphs
		/// or "None" for phase 0. The method returns the de-duplication keys, such as ",12/3," then
		/// "\t,12/5,". Both are empty when no line matches.
		/// </summary>
		public string GetPhaseList(ODBC.Connection connection, ref string strChangeList, string strJobNumber)
		{
			string strQuery = string.Empty;
			string[] arrLines = new string[3];
			for (int i = 0; i < arrLines.Length; i++)
			{
				arrLines[i] = string.Empty;
			}
			string strItemNumber = string.Empty;
			string strList = string.Empty;
			System.Text.StringBuilder strSelectedList = new System.Text.StringBuilder();
			strSelectedList.Append(string.Empty);
			string strComma = string.Empty;
			string strName = string.Empty;
			string strFields = "phsnum";
			while (strChangeList.Length > 0)
			{
                string itemAndPhase = ZalriRix.StringUtilities.MBString.Str_Nxt_Str(1, ref strChangeList, "\t");
				strItemNumber = (ZalriRix.StringUtilities.MBString.Str_Num_Val(itemAndPhase)).ToString();
				strQuery = "Select " + strFields + " from tkflin where recnum = " + ToSqlNumber(strJobNumber) + " and itmnum = " + strItemNumber + " and extttl <> 0 and asmnum = 0";
				RowData rdData = ZalriRix.DataAccess.MiddleMan_Extensions.ReadData(connection, strQuery);

                List<string> results = rdData.GetFieldData();
				foreach (string item in results)
				{
					arrLines = ZalriRix.StringUtilities.MBString.ConvertToStringArray(item);
					// A zero or non-numeric phase becomes "0" and is named "None", so all such
					// lines of an item share one entry.
					if (ZalriRix.StringUtilities.MBString.Str_Num_Val(arrLines[1]) == 0)
					{
						arrLines[1] = "0";
						strName = "None";
					}
					// IndexOf gives -1 when the key is absent, so +1 == 0 means this item/phase is
					// new. The commas around each key stop 1/2 from matching inside 11/22.
					if (strSelectedList.ToString().IndexOf("," + strItemNumber + "/" + arrLines[1].Trim() + ",") + 1 == 0)
					{
                        strSelectedList.Append(strComma + "," + strItemNumber + "/" + arrLines[1].Trim() + ",");
						// Nonzero phases take their name from jobphs, matched on phase number and
						// job.
						if (arrLines[1] != "0")
						{
                            Dictionary<string, string> where = new Dictionary<string, string>();
							where.Add("phsnum", arrLines[1]);
							where.Add("recnum", strJobNumber);
                            strName = MiddleMan.GetField(connection, "jobphs", "phsnme", where);
						}
						strList += strComma + itemAndPhase + ZalriRix.StringUtilities.MBString.CHR165 + arrLines[1].Trim() + " - " + strName;
						// The separator starts empty, so the first entry has no leading tab.
						strComma = "\t";
					}
				}
			}
			// The ref parameter is overwritten with the display list, replacing the consumed
			// input.
			strChangeList = strList;
			return strSelectedList.ToString();
		}
		/// <summary>
		/// True when GetPhaseList finds any phase for the items in strChangeList. The parameter is
		/// a local copy, so the rewrite GetPhaseList makes to it does not reach the caller.
		/// </summary>
		public bool DoesDataExist(ODBC.Connection connection, string strChangeList, string strJobNumber)
		{
			return GetPhaseList(connection, ref strChangeList, strJobNumber).Length > 0;
		}
		/// <summary>
		/// Values are the 1-based positions of the fields in GetGridData's strFields. They are used
		/// both to read query rows and as column indexes of the combined grid, so reordering one
		/// breaks the other.
		/// </summary>
		private enum enumLines
		{
			eLine_Total = 1,
			eLine_Price = 2,
			eLine_CostCode = 3,
			eLine_CostType = 4,
			eLine_Phase = 5,
			eLine_SalesTax = 6,
			eLine_OverHead = 7,
			eLine_Profit = 8
		}
		/// <summary>
		/// Loads the lines for one selected list entry, merges lines sharing cost type, cost code,
		/// overhead and profit, and returns the merged lines as tab-separated text with rows ending
		/// in "\r".
		/// </summary>
		public string GetGridData(string strJobNumber, string strData, bool blnByPhase)
		{
			ExportLineItems[] astrLines = null;
			string[,] astrLineData = null;
			string strFields = "extttl,bidprc,cstcde,csttyp,phsnum,slstax,ovhmrk,pftmrk";
			string strQuery = BuildQuery(strJobNumber, strData, strFields, blnByPhase);
			GetLines(strQuery, strFields, ref astrLines);
			CombineLikeParts(astrLines, ref astrLineData);
			return ConvertToString(astrLineData);
		}
       /// <summary>
       /// Reads the item number from the text before the first " - ". With blnByPhase, it skips
       /// past the first tab and reads the phase from the text before the next " - ", then adds a
       /// phsnum filter. Ordering by cost type, code, overhead and profit puts lines that
       /// CombineLikeParts can merge next to each other.
       /// </summary>
       private string BuildQuery(string strJobNumber, string strListText, string strFields, bool blnByPhase)
{
    string strPhaseClause = string.Empty;
    string strPhase = "";

    // Extract item number and phase from the selected list item
    string strItemNumber = ZalriRix.StringUtilities.MBString.Str_Num_Val(ZalriRix.StringUtilities.MBString.Str_Nxt_Str(1, ref strListText, " - ")).ToString();

    // Parse phase number if exporting by phase
    if (blnByPhase)
    {
        strListText = strListText.Substring(strListText.IndexOf("\t") + 1);
        var phaseItem=ZalriRix.StringUtilities.MBString.Str_Nxt_Str(1, ref strListText, " - ");
        strPhase = ZalriRix.StringUtilities.MBString.Str_Num_Val(phaseItem).ToString();

        // Records the exported selection as item/phase, or as the item alone, each followed by a
        // tab.
        mstrSelectedList += strItemNumber + "/" + strPhase + "\t";
        strPhaseClause = " and phsnum = " + strPhase;
    }
    else
    {
        mstrSelectedList += strItemNumber + "\t";
    }

    return "Select " + strFields + " From tkflin Where recnum = " + ToSqlNumber(strJobNumber) + " And itmnum = " + strItemNumber + strPhaseClause +
        " and asmnum = 0 and extttl <> 0 order by tkflin.csttyp,tkflin.cstcde,tkflin.ovhmrk,tkflin.pftmrk";
}


        /// <summary>
        /// Appends one ExportLineItems per result row at index lngLines and grows the array by one
        /// each time. Index 0 stays empty, and valid lines run from 1 to the upper bound.
        /// </summary>
        private void GetLines(string strQuery, string strFields,ref ExportLineItems[] objLines)
		{
			string[] arrLine = new string[9];
			for (int i = 0; i < arrLine.Length; i++)
			{
				arrLine[i] = string.Empty;
			}
			int lngLines = 0;
			RowData rdData = ZalriRix.DataAccess.MiddleMan_Extensions.ReadData(ZalriRix.DataAccess.DatabaseConnection.singleton.Database, strQuery);

            List<string> results = rdData.GetFieldData();
			foreach (string item in results)
			{
				arrLine = ZalriRix.StringUtilities.MBString.ConvertToStringArray(item);
				lngLines++;
				Array.Resize(ref objLines, lngLines + 1);
				objLines[lngLines] = new ExportLineItems();
				objLines[lngLines].strTotal = arrLine[(int)enumLines.eLine_Total];
				objLines[lngLines].strPrice = arrLine[(int)enumLines.eLine_Price];
				objLines[lngLines].strCostCode = arrLine[(int)enumLines.eLine_CostCode];
				objLines[lngLines].strCostType = arrLine[(int)enumLines.eLine_CostType];
				objLines[lngLines].strPhase = arrLine[(int)enumLines.eLine_Phase];
				objLines[lngLines].strSalesTax = arrLine[(int)enumLines.eLine_SalesTax];
				objLines[lngLines].strOverhead = arrLine[(int)enumLines.eLine_OverHead];
				objLines[lngLines].strProfit = arrLine[(int)enumLines.eLine_Profit];
			}
		}
		/// <summary>
		/// Merges consecutive lines whose cost type, cost code, overhead and profit equal the
		/// current group's, so it relies on BuildQuery's sort. The grid has one row per source line
		/// plus row 0, with columns indexed by enumLines; groups fill rows from 1 and unused rows
		/// stay empty. Example: two adjacent lines with the same keys, totals 50 and 30 and sales
		/// tax 2 and 1, become one row with total 83 and tax 3.
		/// </summary>
		private void CombineLikeParts(ExportLineItems[] objLines, ref string[,] astrLineData)
		{
			string strCostType = string.Empty;
			string strCostCode = string.Empty;
			string strOverhead = string.Empty;
			string strProfit = string.Empty;
			astrLineData = new string[objLines.GetUpperBound(0) + 1, (int)enumLines.eLine_Profit + 1];
			for (int i = 0; i < objLines.GetUpperBound(0) + 1; i++)
			{
				for (int j = 0; j < (int)enumLines.eLine_Profit + 1; j++)
				{
					astrLineData[i, j] = string.Empty;
				}
			}
			int lngLineRef = 0;
			for (int lngObjectRef = 1; lngObjectRef <= objLines.GetUpperBound(0); lngObjectRef++)
			{
				if (strCostType == objLines[lngObjectRef].strCostType && strCostCode == objLines[lngObjectRef].strCostCode && strOverhead == objLines[lngObjectRef].strOverhead && strProfit == objLines[lngObjectRef].strProfit)
				{
					MergeLines(objLines, astrLineData, lngObjectRef, lngLineRef);
				}
				else
				{
					lngLineRef++;
					CreateLineItem(objLines, astrLineData, lngObjectRef, lngLineRef);
					strCostType = objLines[lngObjectRef].strCostType;
					strCostCode = objLines[lngObjectRef].strCostCode;
					strOverhead = objLines[lngObjectRef].strOverhead;
					strProfit = objLines[lngObjectRef].strProfit;
				}
			}
			// The source lines are cleared once copied into the grid; the array keeps its length.
			if (objLines != null)
			{
				Array.Clear(objLines, 0, objLines.Length);
			}
		}
		/// <summary>
		/// Adds price and sales tax into the group row, and adds both the line total and its sales
		/// tax to the group total, matching CreateLineItem's tax-inclusive total.
		/// </summary>
		private void MergeLines(ExportLineItems[] objLines, string[,] astrLineData, int lngObjectRef, int lngLineRef)
		{
			astrLineData[lngLineRef, (int)enumLines.eLine_Price] = (ZalriRix.StringUtilities.MBString.Str_Num_Val(astrLineData[lngLineRef, (int)enumLines.eLine_Price]) + ZalriRix.StringUtilities.MBString.Str_Num_Val(objLines[lngObjectRef].strPrice)).ToString();
			astrLineData[lngLineRef, (int)enumLines.eLine_SalesTax] = (ZalriRix.StringUtilities.MBString.Str_Num_Val(astrLineData[lngLineRef, (int)enumLines.eLine_SalesTax]) + ZalriRix.StringUtilities.MBString.Str_Num_Val(objLines[lngObjectRef].strSalesTax)).ToString();
			astrLineData[lngLineRef, (int)enumLines.eLine_Total] = (ZalriRix.StringUtilities.MBString.Str_Num_Val(astrLineData[lngLineRef, (int)enumLines.eLine_Total]) + ZalriRix.StringUtilities.MBString.Str_Num_Val(objLines[lngObjectRef].strTotal) + ZalriRix.StringUtilities.MBString.Str_Num_Val(objLines[lngObjectRef].strSalesTax)).ToString();
		}
		/// <summary>
		/// Starts a group row from one line. Only the total is derived, as line total plus sales
		/// tax.
		/// </summary>
		private void CreateLineItem(ExportLineItems[] objLines, string[,] astrLineData, int lngObjectRef, int lngLineRef)
		{
			astrLineData[lngLineRef, (int)enumLines.eLine_Price] = objLines[lngObjectRef].strPrice;
			astrLineData[lngLineRef, (int)enumLines.eLine_CostCode] = objLines[lngObjectRef].strCostCode;
			astrLineData[lngLineRef, (int)enumLines.eLine_CostType] = objLines[lngObjectRef].strCostType;
			astrLineData[lngLineRef, (int)enumLines.eLine_Phase] = objLines[lngObjectRef].strPhase;
			astrLineData[lngLineRef, (int)enumLines.eLine_SalesTax] = objLines[lngObjectRef].strSalesTax;
			astrLineData[lngLineRef, (int)enumLines.eLine_OverHead] = objLines[lngObjectRef].strOverhead;
			astrLineData[lngLineRef, (int)enumLines.eLine_Profit] = objLines[lngObjectRef].strProfit;
			astrLineData[lngLineRef, (int)enumLines.eLine_Total] = (ZalriRix.StringUtilities.MBString.Str_Num_Val(objLines[lngObjectRef].strTotal) + ZalriRix.StringUtilities.MBString.Str_Num_Val(objLines[lngObjectRef].strSalesTax)).ToString();
		}
		/// <summary>
		/// Writes the phase held in row 0, then one tab-separated record per group row whose total
		/// is nonzero. Each record holds the cost type name, the total as currency, overhead,
		/// profit, the price as currency twice, "code - code name" and "type - type name", and ends
		/// with "\r". Names come from cstcde and csttyp lookups over one connection, which the
		/// using block disposes.
		/// </summary>
		private string ConvertToString(string[,] astrLineData)
		{
			int lngLoopCounter = 0;
			System.Text.StringBuilder strValue = new System.Text.StringBuilder();
			if (astrLineData != null)
			{
				strValue.Append(astrLineData[lngLoopCounter, (int)enumLines.eLine_Phase] + "\t");
                using (var connection = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
				{
                    for (lngLoopCounter = 1;  lngLoopCounter <= astrLineData.GetUpperBound(0); lngLoopCounter++)
                    {
                        if (ZalriRix.StringUtilities.MBString.Str_Num_Val(astrLineData[lngLoopCounter, (int)enumLines.eLine_Total]) != 0)
                        {
                            strValue.Append(MiddleMan.GetField(connection, "csttyp", "typnme", astrLineData[lngLoopCounter, (int)enumLines.eLine_CostType], "recnum") + "\t");
                            strValue.Append(MBString.Str_Fmt_Cur(MBString.Str_Num_Val(astrLineData[lngLoopCounter, (int)enumLines.eLine_Total])) + "\t");
                            strValue.Append(astrLineData[lngLoopCounter, (int)enumLines.eLine_OverHead] + "\t" + astrLineData[lngLoopCounter, (int)enumLines.eLine_Profit] + "\t");
                            strValue.Append(MBString.Str_Fmt_Cur(MBString.Str_Num_Val(astrLineData[lngLoopCounter, (int)enumLines.eLine_Price])) + "\t");
                            strValue.Append(MBString.Str_Fmt_Cur(MBString.Str_Num_Val(astrLineData[lngLoopCounter, (int)enumLines.eLine_Price])) + "\t");
                            strValue.Append(astrLineData[lngLoopCounter, (int)enumLines.eLine_CostCode] + " - " + MiddleMan.GetField(connection, "cstcde", "cdenme", astrLineData[lngLoopCounter, (int)enumLines.eLine_CostCode], "recnum") + "\t");
                            strValue.Append(astrLineData[lngLoopCounter, (int)enumLines.eLine_CostType] + " - " + MiddleMan.GetField(connection, "csttyp", "typnme", astrLineData[lngLoopCounter, (int)enumLines.eLine_CostType], "recnum") + "\t");
                            strValue.Append("\r");
                        }
                    }
				}
			}
			return strValue.ToString();
		}

		/// <summary>
		/// Parses the value to a number and formats it with the invariant culture, so the SQL text
		/// always gets a plain number with a '.' decimal separator, whatever the current locale.
		/// </summary>
		private static string ToSqlNumber(string strValue)
		{
			return ZalriRix.StringUtilities.MBString.Str_Num_Val(strValue).ToString(CultureInfo.InvariantCulture);
		}
	}
}
