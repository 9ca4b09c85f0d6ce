/*
 * Builds the Realized Profit/Loss report: it runs the report query into a result file, then for
 * each row sums that job's active cost amounts from jobcst and writes a detail line with cost,
 * sales, profit and two profit percentages. Each line also carries spreadsheet-style formulas over
 * its own cells. The GUIDs of the first and last detail cost cells are kept so the average line
 * can count the detail rows. A grand-total line, an average line, optional group lines and the
 * closing call follow, and the drill-down settings live in static fields that every call
 * overwrites.
 */
using System;
using ZalriRix.ReportManager;
using ZalriRix.StringUtilities;

namespace ZalriRix.Reporting
{
	/// <summary>
	/// Rpt0601 Project management functions
	/// </summary>
	public class ProjectManagementReports
	{
		#region Private Member Variables
		/// <summary>
		/// Static, so it is shared by all reports run through this class; the drill-down overload
		/// overwrites it on every call and passes it to each detail row's drill-down wiring.
		/// </summary>
		public static ZalriRix.DrillDown.Controller mDrillDownController = null;
		/// <summary>
		/// Report definition opened when the detail cost cell is drilled into; assigned at the
		/// start of each report run.
		/// </summary>
		public static string mDrillReportRPF = null;
		#endregion

		#region Report 06011351 Realized Profit/Loss Report
		/// <summary>
		/// Report 06011351 Realized Profit/Loss Report
		/// </summary>
		/// <param name="RptLns">RptLns(0) holds table information</param>
		/// <param name="RptLns">RptLns(1) holds detail line format</param>
		/// <param name="RptLns">RptLns(2) holds column total format</param>
		/// <param name="RptLns">RptLns(3) holds column average format</param>
		/// <param name="RptLns">RptLns(4) holds group header format</param>
		/// <param name="RptLns">RptLns(5) holds group total format</param>
		/// <param name="RptLns">RptLns(6) holds group average format</param>
		/// <param name="RptLns">RptLns(7) holds group break line</param>
		/// <param name="RptLns">RptLns(8) holds group spacer</param>
		public static void Rpt06011351(string[] RptLns)
		{
			// A null controller is passed on, so this report runs without drill-down.
			Rpt06011351(RptLns, null);
		}

		/// <summary>
		/// Report 06011351 Realized Profit/Loss Report
		/// </summary>
		/// <param name="RptLns">RptLns(0) holds table information</param>
		/// <param name="RptLns">RptLns(1) holds detail line format</param>
		/// <param name="RptLns">RptLns(2) holds column total format</param>
		/// <param name="RptLns">RptLns(3) holds column average format</param>
		/// <param name="RptLns">RptLns(4) holds group header format</param>
		/// <param name="RptLns">RptLns(5) holds group total format</param>
		/// <param name="RptLns">RptLns(6) holds group average format</param>
		/// <param name="RptLns">RptLns(7) holds group break line</param>
		/// <param name="RptLns">RptLns(8) holds group spacer</param>
		/// <param name="drillDownController">Set to non-null to enable drill down</param>
		public static void Rpt06011351(string[] RptLns,
			ZalriRix.DrillDown.Controller drillDownController)
		{
			// Size of the table-number and argument arrays that the per-job cost query fills.
			const int kmxtbl = 11;
			int[] tblnum = new int[kmxtbl];
			string[] tblsrt = new string[2];
			string[] tblarg = new string[kmxtbl];

			mDrillDownController = drillDownController;
			mDrillReportRPF = "06010221.RPF";

			try
			{
				var lPrintValues = new string[12];
				string lFieldsNeeded = string.Empty;
				string lCalculatedFields = string.Empty;
				string lWhereFields = string.Empty;
				string lRpt = GlobalValues.RptHdr;
				string lTemp = GlobalValues.RptHdr;
				int lTableInfo = 0;

				// Each pass reads a tab-separated value from the current header line, adds its
				// numeric value to lTableInfo, then moves past the next line break; the loop ends
				// only when these calls have consumed lTemp.
				while (lTemp.Length > 0)
				{
					lTableInfo = (int)(lTableInfo + MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref lTemp, "\t")));
					MBString.Str_Nxt_Str(2, ref lTemp, GlobalValues.CrtLnf);
				}

				lFieldsNeeded = GlobalValues.AllFld;
				// The job cost amount is added to the standard field list so the screen check
				// covers the jobcst table queried per row below.
				lFieldsNeeded += ",jobcst.cstamt";
				lCalculatedFields = StandardReports.Rpt_Fld_Clc();
				lWhereFields = StandardReports.Rpt_Whr_Fld();
				lFieldsNeeded += lCalculatedFields + lWhereFields;

				// A result of -1 ends the report quietly, with no exception, after setting the
				// stop light.
				if (StandardReports.Rpt_Chk_Scr(ref lFieldsNeeded) == -1)
				{
					// STOP LIGHT TURNED RED //
					PrintingUtilities.PrintingStopLight.IsRed = true;
					return;
				}

				int lScrid = 0;
				string lQuery = string.Empty;
				string lFieldList = string.Empty;
				string lFile = string.Empty;
				int lStatus = DB.CBFunctions.Dbs_Qry_Fil("T", lScrid, DB.DataFunctions.GetDataPath(), ref lQuery, ref GlobalValues.RptSql, ref lFieldList, ref lFile);
				// Field count is commas plus one, e.g. "a,b,c" gives 3; the row buffer gets one
				// extra slot because the code reads fields from index 1 (cPrvFld[1] to
				// cPrvFld[6]).
				int cCtFld = MBString.Str_Ins_Cnt(lFieldList, ",") + 1;
				string[] cPrvFld = new string[cCtFld + 1];
				// Status 0 means the query matched no rows: the result file is deleted and the
				// exception passes through the matching catch below unchanged.
				if (lStatus == 0)
				{
					FileUtilities.MBFile.Fil_Kil_Fle(lFile);
					// STOP LIGHT TURNED RED //
					PrintingUtilities.PrintingStopLight.IsRed = true;
					throw new ReportManager.NoRecordsFoundException();
				}

				int lDbReturn = DB.DataFunctions.Dbs_Fst_Fil(lFile, out int lFileHandle, cPrvFld);

				// Cell references wrapped in CHR167 for the row formulas: lResult points at the
				// total-cost cell, lCost at the price cell and lProfit at the profit cell.
				string lResult = GlobalValues.CHR167 + "actrec*ttlcst" + GlobalValues.CHR167;
				string lCost = GlobalValues.CHR167 + "actrec.actprc" + GlobalValues.CHR167;
				string lProfit = GlobalValues.CHR167 + "actrec*pftlss" + GlobalValues.CHR167;

				// On the first detail row both ends of the cost-cell range are set; later rows
				// move only sumCostEnd, so the range spans every detail row written.
				bool firstIteration = true;
				string sumCostStart = string.Empty;
				string sumCostEnd = string.Empty;

				decimal lRecords = 0;
				decimal lTotalCalc = 0;
				decimal lTotalSales = 0;
				int lCols = 0;
				int lRows = 0;
				int lBottomRowCount = 0;

				while (lDbReturn != 0)
				{
					// Lets the UI process input between rows so the user can turn the stop light
					// red; the report then stops without being closed.
					System.Windows.Forms.Application.DoEvents();
					// STOP LIGHT TURNED RED BY USER //
					if (PrintingUtilities.PrintingStopLight.IsRed)
					{
						return;
					}

					lRecords = lRecords + 1;
					decimal lJobNum;
					lJobNum = MBString.Str_Num_Val(cPrvFld[2]);
					string lField = "jobcst.cstamt";
					string lExp = "Select " + lField + " From jobcst Where jobnum = " + lJobNum + " And status = 1";
					// The query arrays are replaced on every row so that values from the previous
					// job's query are not reused.
					tblnum = new int[kmxtbl];
					tblsrt = new string[2];
					tblarg = new string[kmxtbl];
					int lQueryId = DB.CBFunctions.Dbs_Opn_Qry(0, DB.DataFunctions.GetDataPath(), lExp, tblsrt, ref lField,
						ref lCols, ref tblnum, ref tblarg, ref lRows);
					decimal lJobCost = 0;
					// Sums cstamt over all status-1 cost rows of this job; with no rows the job
					// cost stays 0.
					while (lQueryId != 0)
					{
						lJobCost += MBString.Str_Num_Val(tblsrt[1]);
						lQueryId = DB.CBFunctions.Dbs_Nxt_Qry(0, tblsrt, lField, lCols, tblnum, tblarg);
					}
					lQueryId = DB.CBFunctions.Dbs_Cls_Qry(ref lCols, tblarg);
					lTotalCalc += lJobCost;
					lTotalSales += MBString.Str_Num_Val(cPrvFld[6]);

					lPrintValues[1] = cPrvFld[1];
					lPrintValues[2] = cPrvFld[2];
					lPrintValues[3] = cPrvFld[3];
					lPrintValues[4] = cPrvFld[4];
					lPrintValues[5] = cPrvFld[5];
					lPrintValues[6] = MBString.Str_Fmt_Num(lJobCost);
					lPrintValues[7] = cPrvFld[6];
					// Profit is sales minus cost, and a loss is shown in parentheses: sales 1000
					// and cost 1200 print as the formatted 200 inside brackets.
					if ((MBString.Str_Num_Val(cPrvFld[6]) - lJobCost) < 0)
					{
						lPrintValues[8] = "(" + MBString.Str_Fmt_Cur(Math.Abs(MBString.Str_Num_Val(cPrvFld[6]) - lJobCost)) + ")";
					}
					else
					{
						lPrintValues[8] = MBString.Str_Fmt_Cur(MBString.Str_Num_Val(cPrvFld[6]) - lJobCost);
					}
					// Return on sales is profit over sales times 100, given only for positive
					// sales and a non-negative ratio, else 0: sales 1000 and cost 800 give
					// 200/1000*100 = 20.
					if (MBString.Str_Num_Val(cPrvFld[6]) > 0)
					{
						if ((MBString.Str_Num_Val(lPrintValues[8]) / MBString.Str_Num_Val(cPrvFld[6])) >= 0)
						{
							lPrintValues[9] = MBString.Str_Fmt_Num((MBString.Str_Num_Val(lPrintValues[8]) / MBString.Str_Num_Val(cPrvFld[6]) * 100));
						}
						else
						{
							lPrintValues[9] = MBString.Str_Fmt_Cur(0);
						}
					}
					else
					{
						lPrintValues[9] = MBString.Str_Fmt_Cur(0);
					}
					// Profit over cost times 100 when cost is positive, else 0: profit 200 on cost
					// 800 gives 25.
					if (lJobCost > 0)
					{
						lPrintValues[10] = MBString.Str_Fmt_Num(MBString.Str_Num_Val(lPrintValues[8]) / lJobCost * 100);
					}
					else
					{
						lPrintValues[10] = MBString.Str_Fmt_Cur(0);
					}

					string lUsageFields = "actrec.lotnum,actrec.recnum,actrec.jobnme,actrec.modnme,actrec.actdte,actrec*ttlcst,actrec.actprc,actrec*pftlss,actrec*rtnsls,actrec*pftprc";
					// CHR164 separates a cell name from its formula and CHR177 separates entries:
					// pftlss is price minus total cost, rtnsls is ROUND(profit/price*100,2) when
					// price is positive and the ratio non-negative, and pftprc is
					// ROUND(profit/total cost*100,2) when cost is positive and profit
					// non-negative, otherwise 0.
					string lSumOfFields = "actrec*pftlss" + GlobalValues.CHR164 + lCost + "-" + lResult;
					lSumOfFields += GlobalValues.CHR177 + "actrec*rtnsls" + GlobalValues.CHR164 + "IF(" + lCost + ">0," +
									"IF(" + lProfit + "/" + lCost + ">=0,ROUND(" + lProfit + "/" + lCost + "*100,2),0),0)";
					lSumOfFields += GlobalValues.CHR177 + "actrec*pftprc" + GlobalValues.CHR164 + "IF(" + lResult + ">0," +
									 "IF(" + lProfit + ">=0,ROUND(" + lProfit + "/" + lResult + "*100,2),0),0)";

					ReportUtilities.Rpt_Usg_Str(lUsageFields, RptLns[1], lPrintValues, ref lRpt, ref lTableInfo, ref GlobalValues.RptHdr,
						"actrec*ttlcst,actrec.actprc,actrec*pftlss,actrec*rtnsls,actrec*pftprc", lSumOfFields);

					// The first of the GUIDs returned for the line just written is taken as this
					// row's cost cell for the average line's COUNT range.
					string lastGUIDs = ReportUtilities.GetLastReportGUIDs(5);
					if (lastGUIDs.Length > 0)
					{
						if (firstIteration)
						{
							firstIteration = false;
							sumCostStart = GlobalValues.CHR167 + MBString.Str_Nxt_Stx(ref lastGUIDs, ",") + GlobalValues.CHR167;
							sumCostEnd = sumCostStart;
						}
						else
						{
							sumCostEnd = GlobalValues.CHR167 + MBString.Str_Nxt_Stx(ref lastGUIDs, ",") + GlobalValues.CHR167;
						}
					}

					string bottomRows = ReportUtilities.GetBottomDetailRows(RptLns[1] + GlobalValues.CrtLnf, lRpt, ref lBottomRowCount);
					// Two drill-down links on the latest detail row: one keyed on the record
					// number, and one on the total-cost cell that opens mDrillReportRPF filtered
					// to this job's status-1 cost rows, the same filter as the cost query.
					ReportUtilities.CodedReportMiracleWorker(RptLns[1], bottomRows, mDrillDownController, ref lBottomRowCount,
						"actrec.recnum", "actrec.recnum", "", "", true);
					string sqlWhere = "jobcst.jobnum = " + lJobNum + " And jobcst.status = 1";
					ReportUtilities.CodedReportMiracleWorker(RptLns[1], bottomRows, mDrillDownController, ref lBottomRowCount,
						"", "actrec*ttlcst", mDrillReportRPF, sqlWhere, true);

					// The row buffer is replaced with one of the same length before the next fetch
					// so fields from the previous row are not carried over.
					cPrvFld = new string[cPrvFld.GetUpperBound(0) + 1];
					lDbReturn = DB.DataFunctions.Dbs_Nxt_Fil(lFile, lFileHandle, ref cPrvFld);
				}

				#region Display totals
				ReportUtilities.Rpt_Wid_Orp("2,3", RptLns, GlobalValues.RptHdr, ref lRpt, ref lTableInfo);
				lPrintValues[1] = MBString.Str_Fmt_Num(lTotalCalc);
				lPrintValues[2] = MBString.Str_Fmt_Num(lTotalSales);
				// Grand totals use the same rules as each detail row, applied to summed cost and
				// sales.
				if ((lTotalSales - lTotalCalc) < 0)
				{
					lPrintValues[3] = "(" + MBString.Str_Fmt_Cur(Math.Abs(lTotalSales - lTotalCalc)) + ")";
				}
				else
				{
					lPrintValues[3] = MBString.Str_Fmt_Cur(lTotalSales - lTotalCalc);
				}
				if (lTotalSales > 0)
				{
					if ((MBString.Str_Num_Val(lPrintValues[3]) / lTotalSales) >= 0)
					{
						lPrintValues[4] = MBString.Str_Fmt_Num(MBString.Str_Num_Val(lPrintValues[3]) / lTotalSales * 100);
					}
					else
					{
						lPrintValues[4] = MBString.Str_Fmt_Cur(0);
					}
				}
				else
				{
					lPrintValues[4] = MBString.Str_Fmt_Cur(0);
				}
				if (lTotalCalc > 0)
				{
					lPrintValues[5] = MBString.Str_Fmt_Num(MBString.Str_Num_Val(lPrintValues[3]) / lTotalCalc * 100);
				}
				else
				{
					lPrintValues[5] = MBString.Str_Fmt_Cur(0);
				}
				string sql = GlobalValues.CHR167 + "actrec*actprc" + GlobalValues.CHR167;
				string resultMatchSum = string.Empty;
				// The return-on-sales formula is attached only when total sales are non-zero.
				if (lTotalSales != 0)
				{
					resultMatchSum = "actrec*rtnsls" + GlobalValues.CHR164 + "IF(" + sql + ">0,IF(" + lProfit + "/" + sql + ">=0," + "ROUND(" + lProfit + "/" + sql + "*100,2),0),0)";
				}
				resultMatchSum += GlobalValues.CHR177 + "actrec*pftprc" + GlobalValues.CHR164 + "IF(" + lResult + ">0," +
							 "IF(" + lProfit + ">=0,ROUND(" + lProfit + "/" + lResult + "*100,2),0),0)";
				// Written as a grand-total row; its first two GUIDs are then read as the
				// total-cost and total-sales cells.
				ReportUtilities.Rpt_Usg_Str("actrec*ttlcst,actrec*actprc,actrec*pftlss,actrec*rtnsls,actrec*pftprc", RptLns[2],
					lPrintValues, ref lRpt, ref lTableInfo, ref GlobalValues.RptHdr,
					"actrec*ttlcst,actrec*actprc,actrec*pftlss,actrec*rtnsls,actrec*pftprc", resultMatchSum,
					PrintingUtilities.PageObject.eRowType.kGrandTotal);
				string lastGUIDs2 = ReportUtilities.GetLastReportGUIDs(5);
				string sumCost = string.Empty;
				string sumResult = string.Empty;
				string resultWhere = string.Empty;
				if (lastGUIDs2.Length > 0)
				{
					sumCost = GlobalValues.CHR167 + MBString.Str_Nxt_Stx(ref lastGUIDs2, ",") + GlobalValues.CHR167;
					sumResult = GlobalValues.CHR167 + MBString.Str_Nxt_Stx(ref lastGUIDs2, ",") + GlobalValues.CHR167;
				}
				// Counts the detail cost cells from the first to the last row, giving the divisor
				// for the average formulas.
				string sumAllGuids = "COUNT(" + sumCostStart + ":" + sumCostEnd + ")";

				// Averages divide by the row count: total cost 3000 over 3 rows prints 1000. The
				// rows reached here were fetched, so lRecords is positive unless the first fetch
				// returned nothing; a zero count makes the decimal division throw, and the outer
				// catch wraps that exception.
				lPrintValues[1] = MBString.Str_Fmt_Num(lTotalCalc / lRecords);
				lPrintValues[2] = MBString.Str_Fmt_Num(lTotalSales / lRecords);
				if ((lTotalSales - lTotalCalc) < 0)
				{
					lPrintValues[3] = "(" + MBString.Str_Fmt_Cur(Math.Abs(lTotalSales - lTotalCalc) / lRecords) + ")";
				}
				else
				{
					lPrintValues[3] = MBString.Str_Fmt_Cur((lTotalSales - lTotalCalc) / lRecords);
				}
				// The average cost formula is always set; the average price and average profit
				// formulas are added only for non-zero total sales.
				resultWhere = "actrec*avgcst" + GlobalValues.CHR164 + sumCost + "/" + sumAllGuids;
				if (lTotalSales != 0)
				{
					resultWhere = resultWhere + GlobalValues.CHR177 + "actrec*avgprc" + GlobalValues.CHR164 + sumResult + "/" + sumAllGuids + GlobalValues.CHR177 + "actrec*avgpft" + GlobalValues.CHR164 + "(" + sumResult + "-" +
						 sumCost + ")/" + sumAllGuids;
				}
				ReportUtilities.Rpt_Usg_Str("actrec*avgcst,actrec*avgprc,actrec*avgpft", RptLns[3],
				 lPrintValues, ref lRpt, ref lTableInfo, ref GlobalValues.RptHdr, "actrec*avgcst,actrec*avgprc,actrec*avgpft", resultWhere);
				#endregion
				// Group lines (formats 4 to 8) are written only when RptCk1 is 1.
				if (GlobalValues.RptCk1 == 1)
				{
					ReportUtilities.Rpt_Usg_Str(lFieldList, RptLns[4], lPrintValues, ref lRpt, ref lTableInfo, ref GlobalValues.RptHdr);
					ReportUtilities.Rpt_Wid_Orp("5,6,7", RptLns, GlobalValues.RptHdr, ref lRpt, ref lTableInfo);
					ReportUtilities.Rpt_Usg_Str(lFieldList, RptLns[4], lPrintValues, ref lRpt, ref lTableInfo, ref GlobalValues.RptHdr);
					ReportUtilities.Rpt_Usg_Str(lFieldList, RptLns[5], lPrintValues, ref lRpt, ref lTableInfo, ref GlobalValues.RptHdr);
					ReportUtilities.Rpt_Usg_Str(lFieldList, RptLns[6], lPrintValues, ref lRpt, ref lTableInfo, ref GlobalValues.RptHdr);
					ReportUtilities.Rpt_Usg_Str(lFieldList, RptLns[7], lPrintValues, ref lRpt, ref lTableInfo, ref GlobalValues.RptHdr);
					ReportUtilities.Rpt_Usg_Str(lFieldList, RptLns[8], lPrintValues, ref lRpt, ref lTableInfo, ref GlobalValues.RptHdr);
				}
				ReportUtilities.Rpt_End_Rpt(ref lRpt);
			}
			catch (ReportManager.CustomErrorException Ex)
			{
				// Report errors and the no-records case propagate as they are; any other exception
				// becomes a CustomErrorException naming this report.
				throw Ex;
			}
			catch (ReportManager.NoRecordsFoundException Ex)
			{
				throw Ex;
			}
			catch (Exception Ex)
			{
				throw new ReportManager.CustomErrorException("Error in Rpt06011351. " + Ex.Message);
			}
		}

		#endregion
	}
}
