/*
 * Builds a receivable register report. For each account record picked by the user's criteria, it
 * works out an opening balance from ledger lines posted before the chosen first period and year.
 * It then prints a header, one detail row per in-range ledger line with a running balance, and a
 * subtotal, followed by a grand total across all printed accounts. Alongside the printed values it
 * builds cell formulas from the identifiers ReportUtilities returns after each written line, so
 * running balances, subtotals and grand totals refer back to earlier cells. State is shared
 * through static GlobalValues, ReportObjects and the mDrillDownController field.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using ZalriRix.DataAccess;
using ZalriRix.DrillDown;
using ZalriRix.FileUtilities;
using ZalriRix.NumberUtilities;
using ZalriRix.PathUtilities;
using ZalriRix.PrintingUtilities;
using ZalriRix.ReportManager;
using ZalriRix.StringUtilities;
using Sage.Diagnostics;
using NorveTor.SQL;

namespace ZalriRix.Reporting
{
	public partial class ReceivableReports
	{
		/// <summary>
		/// RptLns holds the line layouts used from index 1: account header 1, detail 2, separators
		/// 3 and 5, account subtotal 4 and grand total 6.
		/// </summary>
		public static void Rpt03010451(string[] RptLns, Controller drillDownController)
		{
			string[] Usg = new string[4];
			string[] TotLns = new string[3 + 1];

			string CodBeg = string.Empty;
			string Fld = string.Empty;
			string OskFld = string.Empty;
			string RptHdr = string.Empty;
			string P = string.Empty;
			int RW = 0;
			string RC = string.Empty;
			string I = string.Empty;
			string J = string.Empty;
			int Count = 0;
			int FldCount = 0;
			string FldNum = string.Empty;
			string ClIDs = string.Empty;
			string ClIDt = string.Empty;
			string SlList0 = string.Empty;
			string NewQry = string.Empty;
			string Okf = string.Empty;
			string OkList = string.Empty;
			decimal TBalance = 0;
			string FnTot = string.Empty;
			int OkSkipCu = 0;
			int BlPd = 0;
			// These sum each printed account's subtotal values and feed the last line of the
			// report.
			decimal grandTotalDebits = 0, grandTotalCredits = 0, grandTotalBalance = 0;
			// Set only when the user stops the run through PrintingStopLight; it suppresses the
			// grand total and the end-of-report call.
			bool ReportCancelled = false;

			// Per ACR-1871: New local variables to support Period/Year between logic
			int Prd1 = 0, Prd2 = 0;
			// Bounds of the period/year range; filled from the user's selections, or defaulted to
			// periods 1 to 12 of the current fiscal year.
			int Year1 = 0, Year2 = 0;

			// ACR-1863: Set MDrillDownController to the Controller value passed in
			mDrillDownController = drillDownController;

			// Track Last Doc GUID
			bool IsFirstDocTrack = false;
			// Cell identifier of the most recent balance cell (opening balance first, then each
			// detail balance), so each running-balance formula can add to the cell before it.
			string strLastDocGUIDs = string.Empty;

			// Identifier of the last detail row's horizontal balance formula; the subtotal's
			// balance formula points to it when the account had details.
			string strLastDetailGUID = string.Empty;

			// Sage-FLEXI-12713 : Added try catch block to encapsulate all the exceptions generated in this module
			try
			{
				// The connection is disposed when the block ends, including on the early return
				// and on any exception.
				using (NorveTor.SQL.Connection dbConnection = DatabaseConnection.singleton.Database.CreateConnection())
				{
					// Verify Period
					if (StandardReports.Rpt_Vfy_Prd(0) != 0) { return; }

					RW = 0;
					OskFld = GlobalValues.RptHdr;
					RptHdr = GlobalValues.RptHdr;
					// Consumes a local copy of the header text piece by piece, adding numeric
					// values into RW until the copy is empty; GlobalValues.RptHdr itself is only
					// read here.
					while (RptHdr.Length > 0)
					{
						RW = (int)(RW + StringUtilities.MBString.Str_Num_Val(StringUtilities.MBString.Str_Nxt_Str(3, ref RptHdr, "\t")));
						Fld = StringUtilities.MBString.Str_Nxt_Str(2, ref RptHdr, GlobalValues.CrtLnf);
					}

					//Preserve Key User Selections For 
					string gblDF10 = ReportObjects.DataField1[1];
					string gblDF20 = ReportObjects.DataField2[1];
					// The account selection is forced to actrec.recnum for this report. The user's
					// values are saved above and restored after the report, on every path.
					ReportObjects.DataField1[1] = "actrec.recnum";
					ReportObjects.DataField2[1] = "actrec.recnum";
					try
					{

					ReportUtilities.GetPeriodAndYearFromCriteria(ReportObjects.PeriodYearSelection1, out Prd1, out Year1);
					ReportUtilities.GetPeriodAndYearFromCriteria(ReportObjects.PeriodYearSelection2, out Prd2, out Year2);
					// A first period of zero means no range was selected; the defaults are also
					// written back to the selections because the detail query builds its period
					// clause from them.
					if (Prd1 == 0)
					{
						//	'Set Default values for Period and year
						Prd1 = 1;
						Prd2 = 12;
						Year1 = ReportUtilities.GetCurrentFiscalYear();
						Year2 = Year1;
						ReportObjects.PeriodYearSelection1 = ReportUtilities.SetPeriodYearSelection(1);
						ReportObjects.PeriodYearSelection2 = ReportUtilities.SetPeriodYearSelection(12);
					}


					// RepSel is put back after building the where clause, so whatever Rpt_Whr_Rpt
					// does to it does not outlast this call.
					string OskFldRepSel = GlobalValues.RepSel;
					ReportUtilities.Rpt_Whr_Rpt(dbConnection, "actrec.recnum", ref RC);
					GlobalValues.RepSel = OskFldRepSel;

					// Only record numbers are fetched here; each account's figures come from the
					// per-account queries inside the loop below.
					NewQry = ReportUtilities.BuildNewQuery("Select actrec.recnum from actrec", RC, " Order By actrec.recnum");

					CodBeg = GlobalValues.AllFld;

					CodBeg += ",lgrtrn.actprd,lgtnln.dbtamt,lgtnln.crdamt,lgrtrn.status,lgrtrn.actprd,lgtnln.lgract,lgtnln.subact,actrec.jobnme";
					CodBeg += ",lgrtrn.recnum,lgrtrn.trnnum,lgrtrn.trndte,lgrtrn.dscrpt";

					I = StandardReports.Rpt_Fld_Clc();

					J = StandardReports.Rpt_Whr_Fld();

					CodBeg = CodBeg + I + J;
					// A result of -1 from the check marks the run as stopped; no data is read and
					// the report is not ended.
					if (StandardReports.Rpt_Chk_Scr(ref CodBeg) == -1)
					{
						PrintingStopLight.IsRed = true;
					}
					else
					{
						RowData RowDataRes = dbConnection.ReadData(NewQry, false, out P, false, false);
						List<string> DbRes = RowDataRes.GetFieldData();


						Count = DbRes.Count;
						// FldCount is the number of commas in the returned field list plus one,
						// e.g. "a,b,c" gives 3.
						FldCount = MBString.Str_Ins_Cnt(P, ",") + 1;
						
						string[] DVals = new string[FldCount + 1];

						// No matching accounts raises NoRecordsFoundException; it is logged and
						// rethrown by the catch below after the finally block restores the
						// selections.
						if (Count == 0)
						{
							PrintingStopLight.IsRed = true;
							throw new NoRecordsFoundException();
						}
						else
						{
							string[] HdrLns = new string[2 + 1];
							string[] DetLns = new string[7 + 1];

							foreach (string Vals in DbRes)
							{
								DVals = MBString.ConvertToStringArray(Vals);
								// Lets the form process pending events, such as a cancel request,
								// before the stop flag is checked.
								Application.DoEvents();
								if (PrintingStopLight.IsRed == true)
								{
									ReportCancelled = true;
									break;
								}

								OkList = "lgrtrn.actprd,lgtnln.dbtamt,lgtnln.crdamt,lgrtrn.postyr";
								// Reads every posted line (status below 3, period above 0) for the
								// receivable ledger account and this account's record number as
								// subaccount, whatever its period.
								Okf = "Select " + OkList + " from lgtnln,lgrtrn,lgtnln Inner Join lgrtrn on lgtnln.recnum = lgrtrn.recnum Where lgtnln.lgract = " + GlobalValues.LgrDed[1].ToString() + " And lgtnln.subact = " + MBString.Str_Num_Val(DVals[1]).ToString() + " And lgrtrn.status < 3 And lgrtrn.actprd > 0";
								Usg = new string[4 + 1];

								RowData RowDataResults = dbConnection.ReadData(Okf);
								List<string> AqmlRes = RowDataResults.GetFieldData();

								// Opening balance example: begbal 100 with earlier lines of debit
								// 50 and credit 20 gives 130; lines after the range are ignored.
								TBalance = MBString.Str_Num_Val(MiddleMan.GetField(dbConnection, "actrec", "begbal", DVals[1], "recnum"));
								OkSkipCu = 0;
								foreach (string Result in AqmlRes)
								{
									Usg = MBString.ConvertToStringArray(Result);
									int TrnPrd = (int)MBString.Str_Num_Val(Usg[1]); // lgrtrn.actprd
									int TrnYear = (int)MBString.Str_Num_Val(Usg[4]); // lgrtrn.postyr

									if (ReportUtilities.TransactionIsBeforeFirstPeriodYearCriteria(TrnPrd, TrnYear, Prd1, Year1)) // Transaction is before the period range.
									{
										//  Is before range transaction.
										TBalance = TBalance + MBString.Str_Num_Val(Usg[2]) - MBString.Str_Num_Val(Usg[3]);
									}
									else if (ReportUtilities.TransactionIsBetweeenPeriodYearCriteria(TrnPrd, TrnYear, Prd1, Prd2, Year1, Year2))  // Transaction is inside the period range.
									{
										OkSkipCu = -1;
									}
								}

								// An account is printed if it has at least one line inside the
								// range, or if RptCk1 is 0, which prints accounts with no activity
								// too.
								if (OkSkipCu == -1 || GlobalValues.RptCk1 == 0)
								{
									ReportUtilities.Rpt_Wid_Orp(dbConnection, "1,2,3,4", RptLns, GlobalValues.RptHdr, ref OskFld, ref RW);
									P = MiddleMan.GetField(dbConnection, "actrec", "jobnme", DVals[1], "recnum");
									HdrLns[1] = DVals[1].Trim() + " - " + P;
									// The format gives thousands separators and two decimals, e.g.
									// 1234.5 becomes "1,234.50".
									HdrLns[2] = TBalance.ToString("###,###,##0.00");
									ReportUtilities.Rpt_Usg_Str(dbConnection, "lgrtrn*jobnme,lgrtrn*balnce", RptLns[1], HdrLns, ref OskFld, ref RW, ref GlobalValues.RptHdr, "lgrtrn*balnce");

									// Records the opening-balance cell, so the first detail row's
									// balance formula starts from it.
									strLastDocGUIDs = ReportUtilities.GetLastReportGUID();
									IsFirstDocTrack = true;

									FnTot = ReportUtilities.GetBottomDetailRows(RptLns[1] + GlobalValues.CrtLnf, OskFld, ref BlPd);
									ReportUtilities.CodedReportMiracleWorker(RptLns[1], FnTot, mDrillDownController, ref BlPd, "actrec.recnum", "lgrtrn*jobnme", "", "", true);

									// ========================== DETAILS ===========================
									OkList = "lgrtrn.recnum,lgrtrn.trnnum,lgrtrn.trndte,lgrtrn.dscrpt,lgtnln.dbtamt,lgtnln.crdamt";
									// Unlike the first query, this one keeps only lines inside the
									// selected period/year range, ordered by record and line
									// number so the running balance follows posting order.
									string sTemp = ReportUtilities.GetPeriodYearBetweenCriteria("lgrtrn.actprd", ReportObjects.PeriodYearSelection1, ReportObjects.PeriodYearSelection2);

									Okf = "Select " + OkList + " from lgtnln,lgrtrn,lgtnln Inner Join lgrtrn on lgtnln.recnum = lgrtrn.recnum Where lgtnln.lgract = " + GlobalValues.LgrDed[1].ToString()
										+ " And lgtnln.subact = " + MBString.Str_Num_Val(DVals[1]).ToString()
										+ " And lgrtrn.status < 3 And " + sTemp + " Order By lgtnln.recnum, lgtnln.linnum";
									Usg = new string[6 + 1];

									// get updated result set for details
									RowData RowDataRes2 = dbConnection.ReadData(Okf);
									List<string> DbRets = RowDataRes2.GetFieldData();

									decimal nBalance = 0, nSumDbt = 0, nSumCrd = 0;
									string sSumDbS = string.Empty, sSumDbE = string.Empty, nSumCrS = string.Empty, nSumElneTia = string.Empty, nSumBaE = string.Empty;
									strLastDetailGUID = string.Empty;

									foreach (string Dets in DbRets)
									{
										Usg = MBString.ConvertToStringArray(Dets);
										TBalance = TBalance + MBString.Str_Num_Val(Usg[5]) - MBString.Str_Num_Val(Usg[6]);
										ReportUtilities.Rpt_Wid_Orp(dbConnection, "2,3,4", RptLns, GlobalValues.RptHdr, ref OskFld, ref RW);
										DetLns[1] = Usg[1];
										DetLns[2] = Usg[2];
										DetLns[3] = Usg[3];
										DetLns[4] = Usg[4];
										DetLns[5] = Usg[5];
										DetLns[6] = Usg[6];
										DetLns[7] = MBString.Str_Fmt_Cur(TBalance);
										// Balance formula for this row: previous balance cell plus
										// this row's debit minus its credit; it uses the
										// identifier from before the row is written.
										string blnc = "lgrtrn*balnce" + GlobalValues.CHR164 + GlobalValues.CHR167 + strLastDocGUIDs + GlobalValues.CHR167 + "+" + GlobalValues.CHR167 + "lgrtrn*dbtamt" + GlobalValues.CHR167 + "-" + GlobalValues.CHR167 + "lgrtrn*crdamt" + GlobalValues.CHR167;
										ReportUtilities.Rpt_Usg_Str(dbConnection, "lgrtrn*recnum,lgrtrn*trnnum,lgrtrn*trndte,lgrtrn*dscrpt,lgrtrn*dbtamt,lgrtrn*crdamt,lgrtrn*balnce", RptLns[2], DetLns, ref OskFld, ref RW, ref GlobalValues.RptHdr, "lgrtrn*dbtamt,lgrtrn*crdamt,lgrtrn*balnce", blnc);

										strLastDetailGUID = ReportUtilities.GetLastHorizontalFormula();

										// The first detail row opens the debit and credit cell
										// ranges; later rows move only the range ends, e.g. rows
										// A, B, C give ranges A..C.
										if (IsFirstDocTrack)
										{
											string strTemp = ReportUtilities.GetLastReportGUIDs(3);
											sSumDbS = MBString.Str_Nxt_Stx(ref strTemp, ",");
											sSumDbE = sSumDbS;
											nSumCrS = MBString.Str_Nxt_Stx(ref strTemp, ",");
											nSumElneTia = nSumCrS;
											strLastDocGUIDs = MBString.Str_Nxt_Stx(ref strTemp, ",");
											IsFirstDocTrack = false;
										}
										else
										{
											string strTemp = ReportUtilities.GetLastReportGUIDs(3);
											sSumDbE = MBString.Str_Nxt_Stx(ref strTemp, ",");
											nSumElneTia = MBString.Str_Nxt_Stx(ref strTemp, ",");
											strLastDocGUIDs = MBString.Str_Nxt_Stx(ref strTemp, ",");
										}

										FnTot = ReportUtilities.GetBottomDetailRows(RptLns[2] + GlobalValues.CrtLnf, OskFld, ref BlPd);
										ReportUtilities.CodedReportMiracleWorker(RptLns[2], FnTot, mDrillDownController, ref BlPd, "lgrtrn.recnum", "lgrtrn*recnum", "", "", false);

										// Keep track for Sub Totals.
										nBalance = nBalance + TBalance;
										nSumDbt = nSumDbt + MBString.Str_Num_Val(Usg[5]);
										nSumCrd = nSumCrd + MBString.Str_Num_Val(Usg[6]);
									}
									ReportUtilities.Rpt_Usg_Str(dbConnection, "", RptLns[3], DVals, ref OskFld, ref RW, ref GlobalValues.RptHdr);

									TotLns[1] = nSumDbt.ToString("###,###,##0.00");
									TotLns[2] = nSumCrd.ToString("###,###,##0.00");
									TotLns[3] = TBalance.ToString("###,###,##0.00");

									nSumBaE = string.Empty;

									if (sSumDbS.Length > 0)
									{
										string pp1 = "Sum(" + GlobalValues.CHR167 + sSumDbS + GlobalValues.CHR167 + ".." + GlobalValues.CHR167 + sSumDbE + GlobalValues.CHR167 + ")";
										nSumBaE = "lgrtrn*dbtamt" + GlobalValues.CHR164 + pp1;
									}

									if (nSumCrS.Length > 0)
									{
										string pp1 = "Sum(" + GlobalValues.CHR167 + nSumCrS + GlobalValues.CHR167 + ".." + GlobalValues.CHR167 + nSumElneTia + GlobalValues.CHR167 + ")";
										nSumBaE = nSumBaE + GlobalValues.CHR177 + "lgrtrn*crdamt" + GlobalValues.CHR164 + pp1;
									}

									if (strLastDetailGUID.Length > 0)
									{
										nSumBaE = nSumBaE + GlobalValues.CHR177 + "lgrtrn*balnce" + GlobalValues.CHR164 + strLastDetailGUID;
									}
									else
									{
										// With no detail rows, the subtotal balance points
										// straight at the opening-balance cell; the debit and
										// credit sums are left out because their start identifiers
										// are still empty.
										nSumBaE = nSumBaE + GlobalValues.CHR177 + "lgrtrn*balnce" + GlobalValues.CHR164 + GlobalValues.CHR167 + strLastDocGUIDs + GlobalValues.CHR167;
									}
									ReportUtilities.Rpt_Usg_Str(dbConnection, "lgrtrn*dbtamt,lgrtrn*crdamt,lgrtrn*balnce", RptLns[4], TotLns, ref OskFld, ref RW, ref GlobalValues.RptHdr, "lgrtrn*dbtamt,lgrtrn*crdamt,lgrtrn*balnce", nSumBaE);

									// Get Sub Totals for grand totals
									string strTemp1 = ReportUtilities.GetLastReportGUIDs(3);
									sSumDbS = MBString.Str_Nxt_Stx(ref strTemp1, ",");
									nSumCrS = MBString.Str_Nxt_Stx(ref strTemp1, ",");
									strLastDocGUIDs = MBString.Str_Nxt_Stx(ref strTemp1, ",");

									ClIDs = ClIDs + "+" + GlobalValues.CHR167 + sSumDbS + GlobalValues.CHR167;
									ClIDt = ClIDt + "+" + GlobalValues.CHR167 + nSumCrS + GlobalValues.CHR167;
									SlList0 = SlList0 + "+" + GlobalValues.CHR167 + strLastDocGUIDs + GlobalValues.CHR167;
									ReportUtilities.Rpt_Usg_Str(dbConnection, "", RptLns[5], DVals, ref OskFld, ref RW, ref GlobalValues.RptHdr);

									grandTotalDebits = grandTotalDebits + nSumDbt;
									grandTotalCredits = grandTotalCredits + nSumCrd;
									grandTotalBalance = grandTotalBalance + TBalance;
								}

								// Clears the row values; the next iteration replaces the array
								// anyway.
								DVals = new string[DVals.GetUpperBound(0) + 1];
							}

						} // Else Not: Count = 0

						// After a cancel, no grand total or end-of-report call is made; the
						// selections are still restored by the finally block.
						if (!ReportCancelled)
						{
							TotLns = new string[3 + 1];

							TotLns[1] = grandTotalDebits.ToString("###,###,##0.00");
							TotLns[2] = grandTotalCredits.ToString("###,###,##0.00");
							TotLns[3] = grandTotalBalance.ToString("###,###,##0.00");

							FldNum = "3,6";
							ReportUtilities.Rpt_Wid_Orp(dbConnection, FldNum, RptLns, GlobalValues.RptHdr, ref OskFld, ref RW);
							ReportUtilities.Rpt_Usg_Str(dbConnection, "", RptLns[3], DVals, ref OskFld, ref RW, ref GlobalValues.RptHdr);

							string GrandTotFormula = string.Empty;
							// Each formula part is added only when at least one account subtotal
							// was written; with no printed accounts the formula stays empty.
							if (ClIDs.Length > 0)
							{
								GrandTotFormula = "lgrtrn*dbtamt" + GlobalValues.CHR164 + ClIDs;
							}

							if (ClIDt.Length > 0)
							{
								GrandTotFormula = GrandTotFormula + GlobalValues.CHR177 + "lgrtrn*crdamt" + GlobalValues.CHR164 + ClIDt;
							}

							if (SlList0.Length > 0)
							{
								GrandTotFormula = GrandTotFormula + GlobalValues.CHR177 + "lgrtrn*balnce" + GlobalValues.CHR164 + SlList0;
							}

							ReportUtilities.Rpt_Usg_Str(dbConnection, "lgrtrn*dbtamt,lgrtrn*crdamt,lgrtrn*balnce", RptLns[6], TotLns, ref OskFld, ref RW, ref GlobalValues.RptHdr, "lgrtrn*dbtamt,lgrtrn*crdamt,lgrtrn*balnce", GrandTotFormula);

							ReportUtilities.Rpt_End_Rpt(dbConnection, ref OskFld);
						}
					} // PStopLight.IsRed = False

					}
					finally
					{
					// Restore User Selecteions
					ReportObjects.DataField1[1] = gblDF10;
					ReportObjects.DataField2[1] = gblDF20;
					}
				}
			}
			catch (CustomErrorException ErrCex)
			{
				Log.Exception(ErrCex);
				// Custom and no-records errors are logged and passed on as they are; any other
				// exception is logged and wrapped below.
				throw ErrCex;
			}
			catch (NoRecordsFoundException ErrNRFex)
			{
				Log.Exception(ErrNRFex);
				throw ErrNRFex;
			}
			catch (Exception Ex)
			{
				Log.Exception(Ex);
				// Wrapping keeps only the message text, prefixed with the report name.
				throw new CustomErrorException("Error in Rpt03010451. " + Ex.Message);
			}

		}

		/// <summary>
		/// Overload that forwards to the two-argument Rpt03010421 with no drill-down controller.
		/// </summary>
		public static void Rpt03010421(string[] RptLns)
		{
			Rpt03010421(RptLns, null);
		}
	} // ReceivableReports Main
}
