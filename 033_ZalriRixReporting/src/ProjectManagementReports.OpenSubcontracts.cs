/*
 * Builds a report of subcontracts whose status is not 2. For each subcontract row it prints a
 * heading line and an amounts line, and after the last row it prints a grand-total line. For each
 * row it runs two more queries: one sums approved change amounts and the other sums payables
 * invoice amounts, and from these it works out the revised and remaining contract values. Report
 * text, width and header are passed by ref through each ReportUtilities call, so those calls must
 * keep their order. Errors are logged and rethrown, and unexpected ones are wrapped in
 * CustomErrorException.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using NorveTor.SQL;
using ZalriRix.DataAccess;
using ZalriRix.DrillDown;
using ZalriRix.ReportManager;
using ZalriRix.StringUtilities;
using ZalriRix.PrintingUtilities;


namespace ZalriRix.Reporting
{
	public partial class ProjectManagementReports
	{
		#region Fields


		#endregion

		#region Methods

		public static void Rpt06070441(string[] RptLns, Controller drillDownController)
		{
			string[] xStr = new string[1 + 1];
			string[] xVl = new string[10 + 1];
			// Running totals for the six amount columns use indices 1 to 6, and index 0 is never
			// used.
			decimal[] xChgTot = new decimal[6 + 1];
			string xIndFlds = string.Empty;
			string xCalcFlds = string.Empty;
			string xJoinFlds = string.Empty;
			string xRptDat = string.Empty;
			string xStrVal = string.Empty;
			int xRptWid = 0;
			string xHdrStr = string.Empty;
			string xSbcTbl = string.Empty;
			decimal xVndNum = 0;
			int xFldCnt = 0;
			int xDetFldCnt = 0;
			string xCtcNum = string.Empty;
			decimal xVndBakTot = 0;
			decimal xOrgConAmt = 0;
			decimal xAppChgAmt = 0;
			decimal xInvTtl = 0;
			decimal xCmpMnt = 0;
			string xSqlStrg = string.Empty;
			decimal xCurJob = 0;
			int xBotRpt = 0;
			string xSrcHld = string.Empty;
			// These class fields must be set first, because the drill-down registrations in the
			// loop read them.
			mDrillDownController = drillDownController;
			mDrillReportRPF = "06070421.RPF";
			try
			{
				using (Connection xCnn = DatabaseConnection.singleton.Database.CreateConnection())
				{
					xRptDat = GlobalValues.RptHdr;
					xStrVal = GlobalValues.RptHdr;
					// Each pass consumes part of xStrVal by ref and adds a numeric value to
					// xRptWid. The loop stops once the header copy is empty.
					while (xStrVal.Length > 0)
					{
						xRptWid = (int)(xRptWid + MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref xStrVal, "\t")));
						xHdrStr = MBString.Str_Nxt_Str(2, ref xStrVal, GlobalValues.CrtLnf);
					}
					xSqlStrg = GlobalValues.RptSql;
					// The WHERE check ignores case and picks the joiner. For example, "Select ...
					// From subcon" becomes "Select ... From subcon Where subcon.status <> 2 Order
					// By subcon.recnum".
					if (xSqlStrg.ToUpper().IndexOf("WHERE") >= 0)
					{
						xSqlStrg = xSqlStrg + " And " + "subcon.status <> 2";
					}
					else
					{
						xSqlStrg = xSqlStrg + " Where " + "subcon.status <> 2";
					}
					xSqlStrg = xSqlStrg + " Order By subcon.recnum";
					xIndFlds = GlobalValues.AllFld;
					xIndFlds = xIndFlds + ",sbcgln.bdgprc,sbcgln.vndctc,sbcgln.chgsts";
					xIndFlds = xIndFlds + ",acpinv.invttl,acpinv.amtpad,acpinv.dsctkn,acpinv.ctcnum,acpinv.status,acpinv.invtyp";
					xCalcFlds = StandardReports.Rpt_Fld_Clc();
					xJoinFlds = StandardReports.Rpt_Whr_Fld();
					xIndFlds = xIndFlds + xCalcFlds + xJoinFlds;
					// A result of -1 turns the stop light red and returns before any query or
					// output.
					if (StandardReports.Rpt_Chk_Scr(ref xIndFlds) == -1)
					{
						PrintingStopLight.IsRed = true;
						return;
					}
					// xStrVal is reused here as the out field list. Its comma count plus one sets
					// the row array size.
					RowData xSbcPro = xCnn.ReadData(xSqlStrg, false, out xStrVal, false, false);
					List<string> xSrcRcd = xSbcPro.GetFieldData();
					xFldCnt = xSrcRcd.Count;
					xDetFldCnt = MBString.Str_Ins_Cnt(xStrVal, ",") + 1;
					string[] xRowVl = new string[xDetFldCnt + 1];
					// An empty result raises NoRecordsFoundException. The matching catch logs it
					// and rethrows it unchanged.
					if (xFldCnt == 0)
					{
						PrintingStopLight.IsRed = true;
						throw new NoRecordsFoundException();
					}
					foreach (string xSbcPrsStr in xSrcRcd)
					{
						xRowVl = MBString.ConvertToStringArray(xSbcPrsStr);
						// DoEvents lets the UI run, so a cancel that turns the stop light red is
						// seen on the next row and ends the report without totals.
						Application.DoEvents();
						if (PrintingStopLight.IsRed)
						{
							return;
						}
						// The contract number is padded to 20 characters and upper-cased so it can
						// be compared with the Ucase$ column values in the invoice and drill-down
						// filters.
						xCtcNum = MBString.Str_Pad_Wrd(xRowVl[1], 20).ToUpper();
						xCurJob = MBString.Str_Num_Val(xRowVl[2]);
						xVndNum = MBString.Str_Num_Val(xRowVl[4]);
						xVndBakTot = MBString.Str_Num_Val(xRowVl[7]);
						xOrgConAmt = MBString.Str_Num_Val(xRowVl[8]);
						ReportUtilities.Rpt_Wid_Orp(xCnn, "1,2,3,4", RptLns, GlobalValues.RptHdr, ref xRptDat, ref xRptWid);
						xVl[1] = xRowVl[1];
						xVl[2] = xRowVl[2] + " " + xRowVl[3];
						xVl[3] = xRowVl[4] + " " + xRowVl[5];
						xVl[4] = xRowVl[6];
						ReportUtilities.Rpt_Usg_Str(xCnn, "subcon.ctcnum,subcon*jobnme,subcon*vndnme,subcon*dscrpt", RptLns[1], xVl, ref xRptDat, ref xRptWid, ref GlobalValues.RptHdr);
						xSrcHld = ReportUtilities.GetBottomDetailRows(RptLns[1] + GlobalValues.CrtLnf, xRptDat, ref xBotRpt);
						ReportUtilities.CodedReportMiracleWorker(RptLns[1], xSrcHld, mDrillDownController, ref xBotRpt, "actrec.recnum", "subcon*jobnme", "", "", true);
						ReportUtilities.CodedReportMiracleWorker(RptLns[1], xSrcHld, mDrillDownController, ref xBotRpt, "actpay.recnum", "subcon*vndnme", "", "", true);
						// Approved changes are the sum of bdgprc over sbcgln rows whose vndctc
						// equals the value read from field 7, where chgsts is 1 and prmchg status
						// is below 5.
						xAppChgAmt = 0;
						xIndFlds = "sbcgln.bdgprc";
						xSqlStrg = "Select " + xIndFlds + " From sbcgln,prmchg,sbcgln INNER JOIN prmchg ON sbcgln.recnum = prmchg.recnum Where sbcgln.vndctc = " + xVndBakTot.ToString() + " And sbcgln.chgsts = 1 And prmchg.status < 5 Order By sbcgln.recnum";
						xStr = new string[1 + 1];
						RowData xChgPro = xCnn.ReadData(xSqlStrg);
						List<string> xChgRcd = xChgPro.GetFieldData();
						foreach (string xChgStr in xChgRcd)
						{
							xStr = MBString.ConvertToStringArray(xChgStr);
							xAppChgAmt = xAppChgAmt + MBString.Str_Num_Val(xStr[1]);
						}
						xIndFlds = "acpinv.invttl,acpinv.invbal,acpinv.cmpamt";
						// Canadian builds read subttl, and the step below does not add cmpamt to
						// it. Elsewhere each invoice counts invttl plus cmpamt, so invttl 1000
						// with cmpamt 50 adds 1050. Column 2, invbal, is summed into xCmpMnt.
						if (GlobalValues.IsCanadaVersion)
						{
							xIndFlds = xIndFlds.Replace("acpinv.invttl", "acpinv.subttl");
						}
						xSqlStrg = "Select " + xIndFlds + " from acpinv Where Ucase$(acpinv.ctcnum) = '" + xCtcNum.Replace("'", "''") + " ' And " +
									"acpinv.status < 5 and acpinv.invtyp <> 2 order by acpinv.recnum";
						xStr = new string[3 + 1];
						RowData xInvPro = xCnn.ReadData(xSqlStrg);
						List<string> xInvRcd = xInvPro.GetFieldData();
						xInvTtl = 0;
						xCmpMnt = 0;
						foreach (string xInvStr in xInvRcd)
						{
							xStr = MBString.ConvertToStringArray(xInvStr);
							decimal i1 = MBString.Str_Num_Val(xStr[1]);
							decimal i2 = MBString.Str_Num_Val(xStr[3]);
							decimal c1 = MBString.Str_Num_Val(xStr[2]);
							if (!GlobalValues.IsCanadaVersion)
							{
								i1 = i1 + i2;
							}
							xInvTtl = xInvTtl + i1;
							xCmpMnt = xCmpMnt + c1;
						}
						// Revised is original plus changes, and remaining is revised minus
						// invoiced. For example, 10000 and 500 give 10500, and invoiced 4000
						// leaves 6500.
						xVl[1] = MBString.Str_Fmt_Cur(xOrgConAmt);
						xVl[2] = MBString.Str_Fmt_Cur(xAppChgAmt);
						xVl[3] = MBString.Str_Fmt_Cur(xOrgConAmt + xAppChgAmt);
						xVl[4] = MBString.Str_Fmt_Cur(xInvTtl);
						xVl[5] = MBString.Str_Fmt_Cur(xOrgConAmt + xAppChgAmt - xInvTtl);
						xVl[6] = MBString.Str_Fmt_Cur(xCmpMnt);
						// Totals are built by parsing the formatted strings back into numbers, so
						// they add the displayed values rather than the raw decimals.
						for (int i = 1; i <= 6; ++i)
						{
							xChgTot[i] = xChgTot[i] + MBString.Str_Num_Val(xVl[i]);
						}
						string frmCalc = GlobalValues.CHR167 + "subcon*orgcon" + GlobalValues.CHR167 + "";
						string appCalc = GlobalValues.CHR167 + "subcon*appchg" + GlobalValues.CHR167 + "";
						string clmnnCalc = GlobalValues.CHR167 + "subcon*newcon" + GlobalValues.CHR167 + "";
						string wtdCalc = GlobalValues.CHR167 + "subcon*todate" + GlobalValues.CHR167 + "";
						// This builds the layout formulas newcon = orgcon + appchg and rmncnt =
						// newcon − todate. CHR167 wraps each field reference, CHR164 separates the
						// target from its expression, and CHR177 separates one formula from the
						// next.
						string outCalc = "subcon*newcon" + GlobalValues.CHR164 + frmCalc + "+" + appCalc;
						outCalc = outCalc + GlobalValues.CHR177 + "subcon*rmncnt" + GlobalValues.CHR164 + clmnnCalc + "-" + wtdCalc;
						ReportUtilities.Rpt_Usg_Str(xCnn, "subcon*orgcon,subcon*appchg,subcon*newcon,subcon*todate,subcon*rmncnt,subcon*outbal", RptLns[2], xVl, ref xRptDat, ref xRptWid, ref GlobalValues.RptHdr, "subcon*orgcon,subcon*appchg,subcon*newcon,subcon*todate,subcon*rmncnt", outCalc);
						xSrcHld = ReportUtilities.GetBottomDetailRows(RptLns[2] + GlobalValues.CrtLnf, xRptDat, ref xBotRpt);
						// The drill-down filter for the original-contract column narrows to this
						// row's job, vendor and contract number.
						xSbcTbl = "subcon.jobnum = " + xCurJob.ToString() + " And " + "subcon.vndnum = " + xVndNum.ToString() +
								" And Ucase$(subcon.ctcnum) = '" + xCtcNum.Replace("'", "''") + " '";
						ReportUtilities.CodedReportMiracleWorker(RptLns[2], xSrcHld, mDrillDownController, ref xBotRpt, "", "subcon*orgcon", mDrillReportRPF, xSbcTbl, false);
						// The row array is cleared to blanks of the same size, so RptLns[3] after
						// the loop prints empty values instead of the last row.
						xRowVl = new string[xRowVl.GetUpperBound(0) + 1];
					}
					for (int j = 1; j <= 6; ++j)
					{
						xVl[j] = MBString.Str_Fmt_Cur(xChgTot[j]);
					}
					// After the loop the column totals are formatted and printed on RptLns[4] as a
					// total row.
					ReportUtilities.Rpt_Wid_Orp(xCnn, "3,4", RptLns, GlobalValues.RptHdr, ref xRptDat, ref xRptWid);
					ReportUtilities.Rpt_Usg_Str(xCnn, xStrVal, RptLns[3], xRowVl, ref xRptDat, ref xRptWid, ref GlobalValues.RptHdr);
					ReportUtilities.Rpt_Usg_Str(xCnn, "subcon*orgcon,subcon*appchg,subcon*newcon,subcon*todate,subcon*rmncnt,subcon*outbal", RptLns[4], xVl, ref xRptDat, ref xRptWid, ref GlobalValues.RptHdr, PageObject.eRowType.eRpt_Tot);
					ReportUtilities.Rpt_End_Rpt(xCnn, ref xRptDat);
				}
			}
			catch (CustomErrorException e)
			{
				Sage.Diagnostics.Log.Exception(e, "", "");
				throw e;
			}
			catch (NoRecordsFoundException e)
			{
				Sage.Diagnostics.Log.Exception(e, "", "");
				throw e;
			}
			catch (Exception e)
			{
				Sage.Diagnostics.Log.Exception(e, "", "");
				throw new CustomErrorException("Error in Rpt06070441. " + e.Message);
			}
		}

		#endregion Methods
	}
}
