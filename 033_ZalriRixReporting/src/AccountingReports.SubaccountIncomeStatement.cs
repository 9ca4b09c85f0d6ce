/*
 * Builds a comparative income statement. For each of seven account types it lists every ledger
 * account with its period and year-to-date amounts, the percent of each against the type-11
 * totals, and then the account's subaccounts. The printed cells carry sum formulas and drill-down
 * links. Rpt02030071 checks the field list and period selections, loads subaccount balances once
 * through PopulateSubBalList, and totals account types 11 through 17. It then walks the types
 * given by Populate_Account_Type_Array and closes each type with
 * Print_Comparitive_Income_Statement_Totals. Percent formulas come from prdPrc and ytdPrc, which
 * change only when that totals routine writes them back by ref, so accounts printed before the
 * first totals call get no percent formula.
 */
using System;
using System.Collections.Generic;
using ZalriRix.BusinessObjects.GL;
using ZalriRix.DataAccess;
using ZalriRix.DateUtilities;
using ZalriRix.DrillDown;
using ZalriRix.NumberUtilities;
using ZalriRix.PrintingUtilities;
using ZalriRix.ReportManager;
using NorveTor.SQL;
using ZalriRix.StringUtilities;

// ReSharper disable InconsistentNaming
// ReSharper disable PossibleNullReferenceException
namespace ZalriRix.Reporting
{
	/// <summary>
	/// General Ledger Reports
	/// </summary>
	public partial class AccountingReports
	{
		/// <summary>
		/// Output follows the RptLns layouts: entries 1 and 8 frame a type header, entry 2 is the
		/// account line and entry 9 the subaccount line, so the array needs at least ten entries.
		/// The method returns without printing when the field check, the period check or the year
		/// test fails.
		/// </summary>
		public static void Rpt02030071(string[] RptLns, DrillDown.Controller drillDownController)
		{
			var fldItem = new string[3];
			var rtrStr = new string[14];
			string prtStr = string.Empty;
			int prtLin = 0;
			string prtWhr = string.Empty;

			// The controller is kept in the shared field so every CodedReportMiracleWorker call
			// below links to it; the one-argument overload passes null here.
			mDrillDownController = drillDownController;

			try
			{
				// One connection serves every account query in the report and is disposed when the
				// report ends or throws.
				using (Connection dbConn = DatabaseConnection.singleton.Database.CreateConnection())
				{
					string allFld = string.Empty;
					string clcFld = string.Empty;
					string whrFld = string.Empty;
					int reportPeriod = 0;
					int endingPeriod = 0;
					string lod;
					string tmpStr;
					int i;
					int maxChr;
					int j;
					string firstPeriodForLastYear;
					bool zerosNo = false;
					decimal ctractBgn;
					decimal priorDec;
					decimal totPrdBgn;
					decimal totYtdBgn;
					string gTmp;
					bool skpTest;
					string subFld;
					string subLod;
					string btmStr = string.Empty;
					string fldTmp = string.Empty;
					bool hdrWri = false;
					var ctractLst = new int[8];
					string prdPrc = string.Empty;
					string ytdPrc = string.Empty;

					// set up the request selections
					allFld = ZalriRix.ReportManager.GlobalValues.AllFld;
					// The account and subaccount columns are appended so Rpt_Chk_Scr verifies them
					// together with the global, calculated and where fields.
					allFld += ",lgract.recnum,lgract.lngnme,lgract.endbal";
					allFld += ",lgrsub.recnum,lgrsub.lngnme";
					clcFld = StandardReports.Rpt_Fld_Clc();
					whrFld = StandardReports.Rpt_Whr_Fld();
					allFld = allFld + clcFld + whrFld;

					// Check database and verify all fields exist
					if (StandardReports.Rpt_Chk_Scr(ref allFld) == -1)
					{
						// A field check result of -1 turns the printing stop light red and ends
						// the report before any output is written.
						PrintingStopLight.IsRed = true;
						return;
					}

					// A nonzero period check ends the report quietly, without touching the stop
					// light.
					if (StandardReports.Rpt_Vfy_Prd(0) != 0)
						return;

					int financPerd, financYr;

					// The first selection supplies the starting period for period amounts and the
					// second supplies the ending period. The second out value of each goes to the
					// year test below, and the report stops when that test fails.
					ReportUtilities.GetPeriodAndYearFromCriteria(ReportObjects.PeriodYearSelection1, out reportPeriod, out financPerd);
					ReportUtilities.GetPeriodAndYearFromCriteria(ReportObjects.PeriodYearSelection2, out endingPeriod, out financYr);
					if (!StandardReports.IsReportSingleYearSelectionCriteria(financPerd, financYr))
						return;

					// This period-1 selection is the lower bound of both the account and
					// subaccount year-to-date drill-down filters.
					firstPeriodForLastYear = ReportUtilities.SetPeriodYearSelection(1, financPerd);
					// RptCk2 of 0 sets zerosNo for Format_Dollar; RptCk2 of 1 instead rounds every
					// amount to whole units before it is summed or printed.
					if (ZalriRix.ReportManager.GlobalValues.RptCk2 == 0)
						zerosNo = true;
					// These arrays are indexed by the account type number itself, so 18 slots
					// reach type 17. actBal holds period amounts and lastYrActBal holds amounts
					// from period 1 to the ending period.
					decimal[] actBal = new decimal[18];
					decimal[] lastYrActBal = new decimal[18];
					var ctractLine = new string[2];
					var strVal = new string[21];
					bool[] skipActTyp = new bool[18];

					// Both arrays start as empty strings because the totals routine receives them
					// for every type.
					string[] prtLin3 = new string[18];
					string[] prtWhr3 = new string[18];
					for (int ctr = 0; ctr < prtLin3.Length; ctr++)
					{
						prtLin3[ctr] = string.Empty;
						prtWhr3[ctr] = string.Empty;
					}
					gTmp = string.Empty;
					// All subaccount balances are read once here and filtered in memory for each
					// subaccount, instead of querying once per subaccount.
					List<LedgerSubaccountBalance> subBalList = PopulateSubBalList(dbConn, string.Empty, financPerd, financYr, false);

					// If the stop light is red after the load, nothing is printed.
					if (PrintingStopLight.IsRed)
						return;
					// RepSel is cleared before Income_Statement_Reporting_Period writes into it by
					// ref.
					ZalriRix.ReportManager.GlobalValues.RepSel = string.Empty;
					Income_Statement_Reporting_Period(reportPeriod, endingPeriod, financPerd, financYr, ref ZalriRix.ReportManager.GlobalValues.RepSel);
					prtStr = ZalriRix.ReportManager.GlobalValues.RptHdr;
					tmpStr = ZalriRix.ReportManager.GlobalValues.RptHdr;
					maxChr = 0;
					// This loop sums a numeric item from each header line into maxChr. Str_Nxt_Str
					// picks the tab-delimited item and then advances past the line break until no
					// header text remains. The print calls take maxChr by ref.
					while (tmpStr.Length > 0)
					{
						maxChr = (int)(maxChr + ZalriRix.StringUtilities.MBString.Str_Num_Val(ZalriRix.StringUtilities.MBString.Str_Nxt_Str(3, ref tmpStr, "\t")));
						ZalriRix.StringUtilities.MBString.Str_Nxt_Str(2, ref tmpStr, ZalriRix.ReportManager.GlobalValues.CrtLnf);
					}

					// Types 11 through 17 are totaled before anything prints because the type-11
					// sums become the percent denominators for every line.
					for (i = 11; i <= 17; i++)
					{
						fldTmp = "lgract.recnum,lgract.inactv";
						lod = "Select " + fldTmp + " FROM LgrAct Where acttyp = " + i + " Order By Recnum";
						rtrStr = new string[3];
						RowData account = dbConn.ReadData(lod);
						foreach (string actRow in account.GetFieldData())
						{
							// Fields come back 1-based: [1] is recnum and [2] is inactv.
							rtrStr = MBString.ConvertToStringArray(actRow);
							decimal actNum = ZalriRix.StringUtilities.MBString.Str_Num_Val(rtrStr[1]);
							ctractBgn = AccumulateAccountEndingBalance(dbConn, actNum, reportPeriod, endingPeriod, financPerd, financPerd);
							if (ZalriRix.ReportManager.GlobalValues.RptCk2 == 1)
								ctractBgn = ZalriRix.NumberUtilities.MBNumber.Rnd_Num(ctractBgn, 0);
							actBal[i] = actBal[i] + ctractBgn;
							ctractBgn = AccumulateAccountEndingBalance(dbConn, actNum, 1, endingPeriod, financPerd, financPerd);
							if (ZalriRix.ReportManager.GlobalValues.RptCk2 == 1)
								ctractBgn = ZalriRix.NumberUtilities.MBNumber.Rnd_Num(ctractBgn, 0);
							// Any account whose inactv value is not 1 marks its whole type in
							// skipActTyp, which the totals routine receives.
							if (ZalriRix.StringUtilities.MBString.Str_Num_Val(rtrStr[2]) != 1)
								skipActTyp[i] = true;
							lastYrActBal[i] = lastYrActBal[i] + ctractBgn;
						}
					}

					// Example: type-11 accounts with period amounts 600 and 400 give totPrdBgn
					// 1000.
					totPrdBgn =
						actBal[11];
					totYtdBgn = lastYrActBal[11];
					// Only slots 1 to 7 of ctractLst are read by the loop below.
					Populate_Account_Type_Array(ctractLst);

					// Big loop for income and expense
					for (i = 1; i <= 7; i++)
					{
						// The type description goes into ctractLine[1] for both the header and the
						// totals call.
						ctractLine[1] = Get_Account_Type_Description(ctractLst[i]);
						j = ctractLst[i];
						fldTmp = "lgract.recnum,lgract.lngnme,lgract.inactv";
						lod = "Select " + fldTmp + " FROM LgrAct Where acttyp = " + j + " Order By Recnum";
						rtrStr = new string[4];
						RowData account = dbConn.ReadData(lod);
						// These flags reset for each type, so a header prints once, just before
						// the first printed account. A type with no printed accounts gets no
						// header here.
						hdrWri = false;
						bool lineItemWritten = false;
						// gSum and gSum2 hold the first printed account's period and YTD cell ids,
						// and gSum1 and gSum3 hold the latest ones. gSum4 and gStx4 gather
						// subtraction terms for subaccount ranges.
						string gSum = string.Empty;
						string gStx = string.Empty;
						string gSum1 = string.Empty;
						string gStx1 = string.Empty;
						string gSum2 = string.Empty;
						string gStx2 = string.Empty;
						string gSum3 = string.Empty;
						string gStx3 = string.Empty;
						string gSum4 = string.Empty;
						string gStx4 = string.Empty;

						foreach (string actbal in account.GetFieldData())
						{
							// Fields are 1-based: [1] recnum, [2] lngnme, [3] inactv.
							rtrStr = MBString.ConvertToStringArray(actbal);
							strVal = new string[21];

							ctractBgn = 0;
							ctractBgn = ctractBgn + AccumulateAccountEndingBalance(dbConn, ZalriRix.StringUtilities.MBString.Str_Num_Val(rtrStr[1]),
															   reportPeriod, endingPeriod, financPerd, financPerd);

							priorDec = 0;
							priorDec = priorDec + AccumulateAccountEndingBalance(dbConn, ZalriRix.StringUtilities.MBString.Str_Num_Val(rtrStr[1]), 1, endingPeriod, financPerd, financPerd);
							if (ZalriRix.ReportManager.GlobalValues.RptCk2 == 1)
							{
								ctractBgn = ZalriRix.NumberUtilities.MBNumber.Rnd_Num(ctractBgn, 0);
								priorDec = ZalriRix.NumberUtilities.MBNumber.Rnd_Num(priorDec, 0);
							}

							bool valueIsOne2 = ZalriRix.StringUtilities.MBString.Str_Num_Val(rtrStr[3]) == 1;
							if (!valueIsOne2)
								skipActTyp[j] = true;
							// A line prints when either amount is at least 0.0005 in magnitude, so
							// 0.0004 counts as zero. It also prints when RptCk1 is 0 and inactv is
							// not 1, even with zero amounts.
							if (Math.Abs(priorDec) >= (decimal).0005 || Math.Abs(ctractBgn) >= (decimal).0005 || (ZalriRix.ReportManager.GlobalValues.RptCk1 == 0 && !valueIsOne2))
							{
								if (!hdrWri)
								{
									// The header prints the layouts 1, 8 and 2 by width, then the
									// type description line, then layout 8.
									ReportUtilities.Rpt_Wid_Orp(dbConn, "1,8,2", RptLns, ZalriRix.ReportManager.GlobalValues.RptHdr, ref prtStr, ref maxChr);
									ReportUtilities.Rpt_Usg_Str(dbConn, "lgract*acttyp", RptLns[1], ctractLine, ref prtStr, ref maxChr,
																ref ZalriRix.ReportManager.GlobalValues.RptHdr, PageObject.eRowType.Detail);
									ReportUtilities.Rpt_Usg_Str(dbConn, "", RptLns[8], ctractLine, ref prtStr, ref maxChr, ref ZalriRix.ReportManager.GlobalValues.RptHdr);
									hdrWri = true;
									lineItemWritten = true;
									gSum4 = string.Empty;
									gStx4 = string.Empty;
								}

								strVal[1] = rtrStr[1] + " - " + rtrStr[2];
								strVal[2] = Format_Dollar(ctractBgn, zerosNo, false);

								// A percent is shown only when the denominator exceeds 1 in
								// magnitude, which also avoids dividing by zero. Example: 250
								// against 1000 gives 25.00.
								if (Math.Abs(totPrdBgn) > 1)
									strVal[3] = MBString.Str_Fmt_Cur((100 * ctractBgn) / totPrdBgn);
								else
									strVal[3] = " 0.00";

								strVal[4] = Format_Dollar(priorDec, zerosNo, false);

								if (Math.Abs(totYtdBgn) > 1)
									strVal[5] = ZalriRix.StringUtilities.MBString.Str_Fmt_Cur((Decimal.Divide(100 * priorDec, totYtdBgn)));
								else
									strVal[5] = " 0.00";
								// The cell formula repeats the same greater-than-1 guard and
								// rounds to two places. Name and formula are joined by CHR164, and
								// the two parts by CHR177.
								string pctFml = string.Empty;
								var prdAmt = ZalriRix.ReportManager.GlobalValues.CHR167 + "lgract*prdamt" + ZalriRix.ReportManager.GlobalValues.CHR167;
								var ytdAmt = ZalriRix.ReportManager.GlobalValues.CHR167 + "lgract*ytdamt" + ZalriRix.ReportManager.GlobalValues.CHR167;
								if (prdPrc.Length > 0)
									pctFml = "lgract*prdprc" + ZalriRix.ReportManager.GlobalValues.CHR164 + "IF(" + prdPrc + ">1,ROUND((100*" + prdAmt + ")/" + prdPrc + ",2),0)";
								if (ytdPrc.Length > 0)
									pctFml = pctFml + ZalriRix.ReportManager.GlobalValues.CHR177 + "lgract*ytdprc" + ZalriRix.ReportManager.GlobalValues.CHR164 + "IF(" + ytdPrc + ">1,ROUND((100*" + ytdAmt + ")/" + ytdPrc + ",2),0)";
								ReportUtilities.Rpt_Usg_Str(dbConn, "lgract*ctract,lgract*prdamt,lgract*prdprc,lgract*ytdamt,lgract*ytdprc", RptLns[2], strVal, ref prtStr, ref maxChr, ref ZalriRix.ReportManager.GlobalValues.RptHdr, "lgract*prdamt,lgract*prdprc,lgract*ytdamt,lgract*ytdprc", pctFml);
								// The four ids match the four amount fields in the order passed to
								// Rpt_Usg_Str, so the first and third belong to prdamt and ytdamt.
								string getPeriodGuids = ReportUtilities.GetLastReportGUIDs(4);
								// The first printed account of a type sets both the start and the
								// end of the range; later accounts only move the end.
								if (lineItemWritten)
								{
									gSum = MBString.Str_Nxt_Stx(ref getPeriodGuids, ",");
									MBString.Str_Nxt_Stx(ref getPeriodGuids, ",");
									gSum2 = MBString.Str_Nxt_Stx(ref getPeriodGuids, ",");
									gSum1 = gSum;
									gSum3 = gSum2;
									lineItemWritten = false;
								}
								else
								{
									gSum1 = MBString.Str_Nxt_Stx(ref getPeriodGuids, ",");
									MBString.Str_Nxt_Stx(ref getPeriodGuids, ",");
									gSum3 = MBString.Str_Nxt_Stx(ref getPeriodGuids, ",");
								}

								// The period drill-down covers both selections for this one
								// account.
								prtWhr =
						"lgrtrn.actprd Between " + ReportObjects.PeriodYearSelection1 + " And " + ReportObjects.PeriodYearSelection2 +
						" And lgract.recnum  = " + rtrStr[1].Trim();
								// Three links follow: the account number cell, the period amount
								// and the YTD amount, each with its own filter.
								btmStr = ReportUtilities.GetBottomDetailRows(RptLns[2] + ZalriRix.ReportManager.GlobalValues.CrtLnf, prtStr, ref prtLin);
								ReportUtilities.CodedReportMiracleWorker(RptLns[2], btmStr, mDrillDownController, ref prtLin, "lgract.recnum", "lgract*ctract", "", "", true);
								ReportUtilities.CodedReportMiracleWorker(RptLns[2], btmStr, mDrillDownController, ref prtLin, "", "lgract*prdamt", "02040021.RPF", prtWhr, true);

								// The YTD drill-down starts at period 1 of the financial year and
								// runs to the ending period-year selection.
								prtWhr = "lgrtrn.actprd Between " + firstPeriodForLastYear + " And " + ReportObjects.PeriodYearSelection2 + " And lgract.recnum  = " + rtrStr[1].Trim();
								ReportUtilities.CodedReportMiracleWorker(RptLns[2], btmStr, mDrillDownController, ref prtLin, "", "lgract*ytdamt", "02040021.RPF", prtWhr, true);
								// skpTest and prtHdr reset per account so subaccount ranges never
								// span two accounts.
								skpTest = false;
								bool prtHdr = true;
								gStx = string.Empty;
								gStx1 = string.Empty;
								gStx2 = string.Empty;
								gStx3 = string.Empty;
								subFld = "lgrsub.recnum,lgrsub.lngnme";
								decimal actNum = ZalriRix.StringUtilities.MBString.Str_Num_Val(rtrStr[1]);
								// Subaccounts are matched to the account through ctract.
								subLod = "Select " + subFld + " from lgrsub Where ctract = " + actNum + " Order by lgrsub.recnum";
								RowData resultSet = dbConn.ReadData(subLod);

								foreach (var result in resultSet.GetFieldData())
								{
									fldItem = MBString.ConvertToStringArray(result);
									ctractBgn = 0;
									priorDec = 0;
									decimal subNum = MBString.Str_Num_Val(fldItem[1]);

									// Unlike accounts, subaccounts have no inactive rule; only the
									// nonzero test below decides whether they print.
									ctractBgn = AccumulateSubAccountEndingBalance(subBalList, 
																				actNum, 
																				subNum, 
																				reportPeriod,
																				endingPeriod,
																				financPerd,
																				financYr);
									
									priorDec = AccumulateSubAccountEndingBalance(subBalList, 
																				actNum, 
																				subNum, 
																				1,
																				endingPeriod,
																				financPerd,
																				financYr);

									if (ZalriRix.ReportManager.GlobalValues.RptCk2 == 1)
									{
										ctractBgn = ZalriRix.NumberUtilities.MBNumber.Rnd_Num(ctractBgn, 0);
										priorDec = ZalriRix.NumberUtilities.MBNumber.Rnd_Num(priorDec, 0);
									}
									if (Math.Abs(priorDec) >= (decimal).0005 || Math.Abs(ctractBgn) >= (decimal).0005)
									{
										skpTest = true;
										strVal[1] = fldItem[1] + " - " + fldItem[2];
										strVal[2] = Format_Dollar(ctractBgn, zerosNo, false);

										if (Math.Abs(totPrdBgn) > 1)
											strVal[3] = MBString.Str_Fmt_Cur((100 * ctractBgn) / totPrdBgn);
										else
											strVal[3] = " 0.00";

										strVal[4] = Format_Dollar(priorDec, zerosNo, false);

										if (Math.Abs(totYtdBgn) > 1)
											strVal[5] = MBString.Str_Fmt_Cur((Decimal.Divide(100 * priorDec, totYtdBgn)));
										else
											strVal[5] = " 0.00";
										pctFml = string.Empty;
										prdAmt = ZalriRix.ReportManager.GlobalValues.CHR167 + "lgract*prdamt" + ZalriRix.ReportManager.GlobalValues.CHR167;
										ytdAmt = ZalriRix.ReportManager.GlobalValues.CHR167 + "lgract*ytdamt" + ZalriRix.ReportManager.GlobalValues.CHR167;
										if (prdPrc.Length > 0)
											pctFml = "lgract*prdprc" + ZalriRix.ReportManager.GlobalValues.CHR164 + "IF(" + prdPrc + ">1,ROUND((100*" + prdAmt + ")/" + prdPrc + ",2),0)";
										if (ytdPrc.Length > 0)
											pctFml = pctFml + ZalriRix.ReportManager.GlobalValues.CHR177 + "lgract*ytdprc" + ZalriRix.ReportManager.GlobalValues.CHR164 + "IF(" + ytdPrc + ">1,ROUND((100*" + ytdAmt + ")/" + ytdPrc + ",2),0)";
										ReportUtilities.Rpt_Usg_Str(dbConn, "lgract*actnme,lgract*prdamt,lgract*prdprc,lgract*ytdamt,lgract*ytdprc", RptLns[9], strVal, ref prtStr, ref maxChr, ref ZalriRix.ReportManager.GlobalValues.RptHdr, "lgract*prdamt,lgract*prdprc,lgract*ytdamt,lgract*ytdprc", pctFml);
										getPeriodGuids = ReportUtilities.GetLastReportGUIDs(4);
										// The first printed subaccount sets the start and end of
										// the subaccount range; later ones move only the end.
										if (prtHdr)
										{
											gStx = MBString.Str_Nxt_Stx(ref getPeriodGuids, ",");
											MBString.Str_Nxt_Stx(ref getPeriodGuids, ",");
											gStx2 = MBString.Str_Nxt_Stx(ref getPeriodGuids, ",");
											gStx1 = gStx;
											gStx3 = gStx2;
											prtHdr = false;
										}
										else
										{
											gStx1 = MBString.Str_Nxt_Stx(ref getPeriodGuids, ",");
											MBString.Str_Nxt_Stx(ref getPeriodGuids, ",");
											gStx3 = MBString.Str_Nxt_Stx(ref getPeriodGuids, ",");
										}
										btmStr = ReportUtilities.GetBottomDetailRows(RptLns[9] + ZalriRix.ReportManager.GlobalValues.CrtLnf, prtStr, ref prtLin);
										// The subaccount drill-downs filter on both the subaccount
										// number and its parent account.
										ReportUtilities.CodedReportMiracleWorker(RptLns[9], btmStr, mDrillDownController, ref prtLin, "lgrsub.recnum", "lgract*actnme", "", subNum.ToString(), true);
										prtWhr = "lgrtrn.actprd Between " + ReportObjects.PeriodYearSelection1 + " And " +
												ReportObjects.PeriodYearSelection2 +
												" And lgrsub.recnum = " +
												subNum + " And lgrsub.ctract = " + actNum;
										ReportUtilities.CodedReportMiracleWorker(RptLns[9], btmStr, mDrillDownController, ref prtLin, "", "lgract*prdamt", "02040051.RPF", prtWhr, true);
										prtWhr = "lgrtrn.actprd Between " + firstPeriodForLastYear + " And " +
												ReportObjects.PeriodYearSelection2 +
												" And lgrsub.recnum = " +
												subNum + " And lgrsub.ctract = " + actNum;
										ReportUtilities.CodedReportMiracleWorker(RptLns[9], btmStr, mDrillDownController, ref prtLin, "", "lgract*ytdamt", "02040051.RPF", prtWhr, true);
									}
								}
								// Example: account cell A5 followed by subaccount cells A6 to A7.
								// The range end moves to A7, so SUM(A5:A7) gets -SUM(A6:A7)
								// appended, leaving only A5 and keeping subaccount rows from being
								// counted twice. strVal still holds the last subaccount's values
								// when the layout 8 line is written.
								if (skpTest)
								{
									gSum4 = gSum4 + "-SUM(" + ZalriRix.ReportManager.GlobalValues.CHR167 + gStx + ZalriRix.ReportManager.GlobalValues.CHR167 + ":" + ZalriRix.ReportManager.GlobalValues.CHR167 + gStx1 + ZalriRix.ReportManager.GlobalValues.CHR167 + ")";
									gStx4 = gStx4 + "-SUM(" + ZalriRix.ReportManager.GlobalValues.CHR167 + gStx2 + ZalriRix.ReportManager.GlobalValues.CHR167 + ":" + ZalriRix.ReportManager.GlobalValues.CHR167 + gStx3 + ZalriRix.ReportManager.GlobalValues.CHR167 + ")";
									ReportUtilities.Rpt_Usg_Str(dbConn, fldTmp, RptLns[8], strVal, ref prtStr, ref maxChr, ref ZalriRix.ReportManager.GlobalValues.RptHdr);
									gSum1 = gStx1;
									gSum3 = gStx3;
								}
							}
						}

						// gTmp is built only when some account in the type printed subaccounts;
						// otherwise it is passed empty.
						gTmp = string.Empty;
						if (gSum4.Length > 0)
						{
							gTmp = "lgract*prdamt" + ZalriRix.ReportManager.GlobalValues.CHR164 + "SUM(" + ZalriRix.ReportManager.GlobalValues.CHR167 + gSum + ZalriRix.ReportManager.GlobalValues.CHR167 + ":" + ZalriRix.ReportManager.GlobalValues.CHR167 + gSum1 + ZalriRix.ReportManager.GlobalValues.CHR167 + ")" + gSum4;
							gTmp = gTmp + ZalriRix.ReportManager.GlobalValues.CHR177 + "lgract*ytdamt" + ZalriRix.ReportManager.GlobalValues.CHR164 + "SUM(" + ZalriRix.ReportManager.GlobalValues.CHR167 + gSum2 + ZalriRix.ReportManager.GlobalValues.CHR167 + ":" + ZalriRix.ReportManager.GlobalValues.CHR167 + gSum3 + ZalriRix.ReportManager.GlobalValues.CHR167 + ")" + gStx4;
							gSum4 = string.Empty;
							gStx4 = string.Empty;
						}
						// The totals call runs for every type and writes prdPrc and ytdPrc back by
						// ref for the formulas of later lines.
						Print_Comparitive_Income_Statement_Totals(dbConn, actBal, lastYrActBal, skipActTyp, j, ZalriRix.ReportManager.GlobalValues.RptCk1, ctractLine, zerosNo, totPrdBgn, totYtdBgn, RptLns, ZalriRix.ReportManager.GlobalValues.RptHdr, ref prtStr, ref maxChr, prtLin3, prtWhr3, ref prdPrc, ref ytdPrc, gTmp);
					}

					ReportUtilities.Rpt_End_Rpt(dbConn, ref prtStr);
				}
			}
			catch (CustomErrorException ce)
			{
				// Custom and no-records exceptions are logged and rethrown as they are.
				Sage.Diagnostics.Log.Exception(ce);
				throw ce;
			}
			catch (NoRecordsFoundException nre)
			{
				Sage.Diagnostics.Log.Exception(nre);
				throw nre;
			}
			catch (Exception ex)
			{
				// Any other exception is logged and wrapped in a CustomErrorException carrying its
				// message.
				Sage.Diagnostics.Log.Exception(ex);
				throw new CustomErrorException("Error in Rpt020390071. " + ex.Message);
			}
		}
	}
}
