/*
 * Builds the detail, subtotal and total rows for three project reports: a per-division
 * committed-cost section, a billing summary drawn from a job's latest progress-billing
 * application, and per-division job summary blocks. Each row is loaded into the shared St array
 * and passed to Rpt_Usg_Str with a field list and a formula string. Drill-down links are then
 * attached using the bottom detail rows of DtlTxt, so each row must be written before its links
 * are added. Running totals come in by ref and are cleared after their subtotal or total row
 * prints, so the caller's next section starts from zero.
 */
using System;

using ZalriRix.NumberUtilities;
using ZalriRix.StringUtilities;
using ZalriRix.DrillDown;
using ZalriRix.DB;
using ZalriRix.ReportManager;
using ZalriRix.PrintingUtilities;

namespace ZalriRix.Reporting
{
	public partial class ProjectManagementReports
	{
		/// <summary>
		/// Prints one division block. When RptCk5 is 0 it writes every buffered line in DtlLn with
		/// its drill-downs. It then writes a subtotal only if Ttl1, Ttl2 or Ttl3 is nonzero, and
		/// always writes the footer line RptLns[5].
		/// </summary>
		public static void Committed_Cost_Developer_PrtDiv(int RptCk5, ref string DtlLn, string[] RptLns, string[] St, ref string DtlTxt, ref int TxtHgt, ref string RptHdr, ref string detailRows, ref int rowNumber, decimal Job, ref decimal Ttl1, ref decimal Ttl2, ref decimal Ttl3, ref decimal Ttl4, ref decimal Ttl5, ref decimal Ttl6, ref decimal GrTtl1, ref decimal GrTtl2, ref decimal GrTtl3, ref decimal GrTtl4, ref decimal GrTtl5, ref decimal GrTtl6)
		{
			string s = string.Empty;
			string DrillDownFilter = string.Empty;

			// print
			if (RptCk5 == 0)
			{
				// Each pass takes the text up to the next carriage return off DtlLn through the
				// ref argument, so the loop ends once the buffer is empty.
				while (DtlLn.Length > 0)
				{
					s = MBString.Str_Nxt_Str(1, ref DtlLn, "\r");
					// Nine tab-separated columns fill St[1..9]. St[1] holds the cost code used in
					// every filter below, and St[5] holds the "*" marker tested later.
					for (int Col = 1; Col <= 9; Col++)
						St[Col] = MBString.Str_Nxt_Str(1, ref s, "\t");

					// Defines two computed columns. CHR164 separates a name from its expression,
					// CHR167 wraps field references, and CHR177 separates entries: bdgcom is
					// budchg minus comcst, and comdte is comcst minus cstdte. For example, budget
					// 1000 and committed 800 give bdgcom 200.
					string RptUsgStr = "sbcgln*bdgcom" + GlobalValues.CHR164 +
										GlobalValues.CHR167 + "sbcgln*budchg" + GlobalValues.CHR167 + "-" + GlobalValues.CHR167 + "sbcgln*comcst" + GlobalValues.CHR167
										+ GlobalValues.CHR177 + "sbcgln*comdte" + GlobalValues.CHR164 + GlobalValues.CHR167 + "sbcgln*comcst" + GlobalValues.CHR167 + "-" + GlobalValues.CHR167 + "sbcgln*cstdte" + GlobalValues.CHR167;
					ReportUtilities.Rpt_Usg_Str("sbcgln*cstcde,sbcgln*cdedsc,sbcgln*budchg,sbcgln*comcst,*s,sbcgln*cstdte,sbcgln*comdte,sbcgln*bdgcom", RptLns[2], St,
												ref DtlTxt, ref TxtHgt, ref RptHdr, "sbcgln*budchg,sbcgln*comcst,sbcgln*cstdte,sbcgln*comdte,sbcgln*bdgcom", RptUsgStr);

					detailRows = ReportUtilities.GetBottomDetailRows(RptLns[2] + GlobalValues.CrtLnf, DtlTxt, ref rowNumber);
					// Links the cost-code column to its cost-code record; no report file is named
					// for this link.
					ReportUtilities.CodedReportMiracleWorker(RptLns[2], detailRows, mDrillDownController, ref rowNumber, "cstcde.recnum", "sbcgln*cstcde", "", "");

					// For example, Job 42 and cost code "110" give "prplin.recnum = 42 And
					// prplin.cstcde = 110".
					DrillDownFilter = "prplin.recnum = " + Job.ToString() + " And prplin.cstcde = " + MBString.Str_Num_Val(St[1]);
					ReportUtilities.CodedReportMiracleWorker(RptLns[2], detailRows, mDrillDownController, ref rowNumber, "", "sbcgln*budchg", "06011121.RPF", DrillDownFilter);

					// A "*" in column 5 sends the committed-cost link to the same report and
					// filter as the budget column; otherwise it opens purchase-order lines for
					// this job and cost code.
					if (St[5] == "*") {
						ReportUtilities.CodedReportMiracleWorker(RptLns[2], detailRows, mDrillDownController, ref rowNumber, "", "sbcgln*comcst", "06011121.RPF", DrillDownFilter);
					} else {
						DrillDownFilter = "pchord.jobnum = " + Job.ToString() + " And pcorln.cstcde = " + MBString.Str_Num_Val(St[1]);
						ReportUtilities.CodedReportMiracleWorker(RptLns[2], detailRows, mDrillDownController, ref rowNumber, "", "sbcgln*comcst", "70000002.RPF", DrillDownFilter);
					}

					// Only job-cost records with status 1 are included in the cost-to-date
					// drill-down.
					DrillDownFilter = "jobcst.jobnum = " + Job.ToString() + " And jobcst.cstcde = " + MBString.Str_Num_Val(St[1]) + " And jobcst.status = 1";
					ReportUtilities.CodedReportMiracleWorker(RptLns[2], detailRows, mDrillDownController, ref rowNumber, "", "sbcgln*cstdte", "06010221.RPF", DrillDownFilter);
				}
			}

			// subtotals
			if (Ttl1 != 0 || Ttl2 != 0 || Ttl3 != 0) {
				ReportUtilities.Rpt_Wid_Orp("3,4", RptLns, RptHdr, ref DtlTxt, ref TxtHgt);
				ReportUtilities.Rpt_Usg_Str("", RptLns[3], St, ref DtlTxt, ref TxtHgt, ref RptHdr);
				// The St order follows the field list passed below (budchg, comcst, cstdte,
				// comdte, bdgcom), which is why Ttl3 sits before Ttl2. For example, Ttl1=1000,
				// Ttl2=300 and Ttl3=800 give comdte 500 and bdgcom 200.
				St[1] = MBString.Str_Fmt_Num(Ttl1);
				St[2] = MBString.Str_Fmt_Num(Ttl3);
				St[3] = MBString.Str_Fmt_Num(Ttl2);
				St[4] = MBString.Str_Fmt_Num(Ttl3 - Ttl2);
				St[5] = MBString.Str_Fmt_Num(Ttl1 - Ttl3);
				// The totals are cleared only after their values are formatted, so the next
				// division accumulates from zero.
				Ttl1 = 0;
				Ttl2 = 0;
				Ttl3 = 0;
				// No formula string is passed here, so the differences computed above are printed
				// as they stand, as a value header row.
				ReportUtilities.Rpt_Usg_Str("sbcgln*budchg,sbcgln*comcst,sbcgln*cstdte,sbcgln*comdte,sbcgln*bdgcom", RptLns[4], St, ref DtlTxt, ref TxtHgt, ref RptHdr, PageObject.eRowType.eRptValHeader);
			}

			// footers
			ReportUtilities.Rpt_Usg_Str("", RptLns[5], St, ref DtlTxt, ref TxtHgt, ref RptHdr);
		}
		
		/// <summary>
		/// Prints one row per progress-billing line of the job's latest application, using that
		/// line's cost code. Lines whose code is not in CdeNum are pooled into a single "Undefined"
		/// row. A grand-total row follows. Grt is reassigned locally, so the caller's array is not
		/// changed. TxtHgt is always set to 0 on return.
		/// </summary>
		private static void Billing_Summary_PrtSum(decimal[] Grt, ref decimal[,] Bdg, ref decimal[,] Chg, ref decimal[,] Cst, string CstSql, string BdgSql, string ChgSql, int NumCde, decimal[] CdeNum, string[] St, string[] RptLns, ref string DtlTxt, ref int TxtHgt, ref string RptHdr, ref string detailRows, ref int rowNumber, string[] CdeNme, decimal Job, string AIASql, string strBudgetPhaseCriteria, string strCostsPhaseCriteria)
		{
			int[] Fld = new int[10 + 1];
			string[] Src = new string[6 + 1];
			string[] CdeDta = new string[10 + 1];
			string Drd = string.Empty, DtaFld = string.Empty;
			int CdeChn = 0, CdeNxt = 0;
			decimal CdeTmp = 0;
			int TmpCde = 0;
			decimal Bil = 0, Ret = 0, NetBil = 0;
			decimal CTBudgt = 0;
			int nUndefined = 0;
			decimal AIA_Nbr = 0;
			int AIA_Ln_Nbr = 0;
			decimal Undefined_Con = 0;
			decimal Undefined_Bil = 0;
			decimal Undefined_Ret = 0;
			decimal Undefined_NetBil = 0;
			string DrillDownFilter = string.Empty;

			//get applicable amounts by phase code/section
			Grt = new decimal[10 + 1];
			// Each array has NumCde+1 rows and 10 columns. The row index is the position that
			// Sch_Num_Cur returns for a cost code, so row 0 is the row that unmatched billing
			// lines read.
			Bdg = (decimal[,])Array.CreateInstance(typeof(decimal), new int[] {
				NumCde + 1,
				9 + 1 }, new int[] { 0, 0 });
			Chg = (decimal[,])Array.CreateInstance(typeof(decimal), new int[] {
				NumCde + 1,
				9 + 1 }, new int[] { 0, 0 });
			Cst = (decimal[,])Array.CreateInstance(typeof(decimal), new int[] {
				NumCde + 1,
				9 + 1 }, new int[] { 0, 0 });

			// The three readers fill the arrays just created, so every amount starts from zero
			// before the reads.
			Job_Summary_RedCst(CstSql, Cst, CdeNum, NumCde);
			Job_Summary_RedBgt(BdgSql, Bdg, CdeNum, NumCde);
			Job_Summary_RedCgt(ChgSql, Chg, CdeNum, NumCde);

			//loop through each pro bill line in the last application created
			int nUsesCostCodes = 0;
			decimal nApplicationNo = 0;

			// Three outcomes lead to a warning with no rows: no application exists, billing is
			// division based (nUsesCostCodes 0), or the application number is 0. Only the
			// remaining case prints.
			decimal nLastAppNo = AIA_Lst_App(AIASql, ref nUsesCostCodes, ref nApplicationNo);

			if (nLastAppNo > 0) {
				if (nUsesCostCodes == 0) {
					WarningManager.Instance().Add(string.Concat("Warning: Progress billing for job# ", Job.ToString(), " is division based. Only cost code based progress billing allowed for 'Billing Summary'."));

				} else if (nApplicationNo == 0) {
					WarningManager.Instance().Add(string.Concat("Warning: Application# required on progress billing for 'Billing Summary' report for job# ", Job.ToString()));

				} else {
					//query the progress billing lines in the application
					DtaFld = "aialin.cstcde,aialin.prvbll,aialin.curbll,aialin.strmat,aialin.retamt,aialin.newcon";
					AIA_Nbr = nLastAppNo;
					// Rows come back ordered by cost code. Src[1..6] follow the order of DtaFld:
					// cost code, previous billed, current billed, stored materials, retention, and
					// contract amount.
					Drd = "Select " + DtaFld + " From aialin,aiafrm,aialin Inner Join aiafrm On aiafrm.recnum = aialin.recnum Where aiafrm.recnum = " + AIA_Nbr.ToString() + " order by aialin.cstcde";
					Fld = new int[10 + 1];
					Src = new string[6 + 1];
					CdeDta = new string[10 + 1];
					// A nonzero channel means a row is loaded into Src. The loop below runs until
					// Dbs_Nxt_Qry returns 0.
					CdeChn = CBFunctions.Dbs_Opn_Qry(0, DataFunctions.GetDataPath(), Drd, Src, ref DtaFld, ref CdeNxt, ref Fld, ref CdeDta, ref AIA_Ln_Nbr);

					// These CHR167-wrapped field references are reused in the detail, undefined
					// and total formula strings.
					string RevBudFld = GlobalValues.CHR167 + "acrinv*revbud" + GlobalValues.CHR167;
					string BilDteFld = GlobalValues.CHR167 + "acrinv*bildte" + GlobalValues.CHR167;
					string BudChgFld = GlobalValues.CHR167 + "acrinv*budchg" + GlobalValues.CHR167;
					string CstDteFld = GlobalValues.CHR167 + "acrinv*cstdte" + GlobalValues.CHR167;
					string NetBilFml = BilDteFld + "-" + GlobalValues.CHR167 + "acrinv*ttlret" + GlobalValues.CHR167;

					//loop through progress billing lines
					while (CdeChn != 0)
					{
						CdeTmp = MBString.Str_Num_Val(Src[1]);
						// A result of 0 means the cost code was not found. That sends the line to
						// the Undefined totals and turns on the Undefined row after the loop.
						TmpCde = MBNumber.Sch_Num_Cur(1, CdeNum, CdeTmp, NumCde);
						if (TmpCde == 0) {
							nUndefined = -1;
						}

						//totals
						Bil = MBString.Str_Num_Val(Src[2]) + MBString.Str_Num_Val(Src[3]) + MBString.Str_Num_Val(Src[4]);
						Ret = MBString.Str_Num_Val(Src[5]);
						NetBil = Bil - Ret;

						// Revised budget is original budget plus changes, both taken from column 0
						// of this code's row.
						CTBudgt = Bdg[TmpCde, 0] + Chg[TmpCde, 0];

						// Unmatched lines are added to the Undefined sums instead of printing
						// individually. They still feed the grand totals below.
						if (TmpCde == 0)
						{
							Undefined_Con = Undefined_Con + MBString.Str_Num_Val(Src[6]);
							Undefined_Bil = Undefined_Bil + Bil;
							Undefined_Ret = Undefined_Ret + Ret;
							Undefined_NetBil = Undefined_NetBil + NetBil;
						}
						//print only records that have a cost code
						else
						{
							//print
							St[1] = Src[1];
							St[2] = CdeNme[TmpCde];
							St[3] = Src[6];
							St[4] = MBString.Str_Fmt_Num(Bil);
							St[5] = MBString.Str_Fmt_Num(Ret);
							St[6] = MBString.Str_Fmt_Num(NetBil);
							// Percent billed is billed over contract times 100, blank when either
							// is zero. For example, 7500 over 10000 shows 75.
							if ((Bil != 0) && (MBString.Str_Num_Val(Src[6]) != 0))
							{
								St[7] = MBString.Str_Fmt_Num((Bil / MBString.Str_Num_Val(Src[6]) * 100));
							}
							else
							{
								St[7] = String.Empty;
							}
							St[8] = MBString.Str_Fmt_Num(CTBudgt);
							St[9] = MBString.Str_Fmt_Num(Cst[TmpCde, 0]);
							// Percent of cost to revised budget, left blank when either value is
							// zero so that no division by zero occurs.
							if ((Cst[TmpCde, 0] != 0) && (CTBudgt != 0))
							{
								St[10] = MBString.Str_Fmt_Num((Cst[TmpCde, 0] / CTBudgt * 100));
							}
							else
							{
								St[10] = String.Empty;
							}
							// Cash flow is net billed minus cost to date. For example, 6750 − 6000
							// = 750.
							St[11] = MBString.Str_Fmt_Num((NetBil - Cst[TmpCde, 0]));

							// These formulas recompute the derived columns on the report side:
							// netbil is bildte minus ttlret, prcb is bildte/revbud×100, pr is
							// cstdte/budchg×100, and cshflw is net billed minus cstdte. Each
							// percentage is 0 when its divisor is 0.
							string RptUsgStr = "acrinv*netbil" + GlobalValues.CHR164
											   + NetBilFml
											   + GlobalValues.CHR177
											   + "acrinv*prcb" + GlobalValues.CHR164
											   + "IF(" + RevBudFld + "<>0" + ",(" + BilDteFld + "/" + RevBudFld + ")" + "*100,0)"
											   + GlobalValues.CHR177
											   + "acrinv*pr" + GlobalValues.CHR164
											   + "IF(" + BudChgFld + "<>0" + ",(" + CstDteFld + "/" + BudChgFld + ")" + "*100,0)"
											   + GlobalValues.CHR177
											   + "acrinv*cshflw" + GlobalValues.CHR164
											   + NetBilFml + "-" + CstDteFld;
							ReportUtilities.Rpt_Usg_Str("acrinv*cstcde,acrinv*cdenme,acrinv*revbud,acrinv*bildte,acrinv*ttlret,acrinv*netbil,acrinv*prcb,acrinv*budchg,acrinv*cstdte,acrinv*pr,acrinv*cshflw", RptLns[1], St,
							                        ref DtlTxt, ref TxtHgt, ref RptHdr, 
							                        "acrinv*revbud,acrinv*bildte,acrinv*ttlret,acrinv*netbil,acrinv*prcb,acrinv*budchg,acrinv*cstdte,acrinv*pr,acrinv*cshflw", RptUsgStr);
		
							detailRows = ReportUtilities.GetBottomDetailRows(RptLns[1] + GlobalValues.CrtLnf, DtlTxt, ref rowNumber);
							ReportUtilities.CodedReportMiracleWorker(RptLns[1], detailRows, mDrillDownController, ref rowNumber, "cstcde.recnum", "acrinv*cstcde", "", "");

							// The four billing columns link to the application record, passing
							// AIA_Nbr as the key.
							ReportUtilities.CodedReportMiracleWorker(RptLns[1], detailRows, mDrillDownController, ref rowNumber, "aiafrm.recnum", "acrinv*revbud,acrinv*bildte,acrinv*ttlret,acrinv*netbil", "", "", true, AIA_Nbr.ToString());
							// The budget drill-down is narrowed by the phase criteria only when
							// some are supplied.
							DrillDownFilter = "bdglin.recnum = " + Job.ToString() + " And bdglin.cstcde = " + MBString.Str_Num_Val(Src[1]);
							if (strBudgetPhaseCriteria.Length > 0)
							{
								DrillDownFilter = DrillDownFilter + " And " + strBudgetPhaseCriteria;
							}
							ReportUtilities.CodedReportMiracleWorker(RptLns[1], detailRows, mDrillDownController, ref rowNumber, "", "acrinv*budchg", "70000001.RPF", DrillDownFilter);
							// The cost drill-down keeps only status 1 records and is narrowed by
							// cost phase criteria when given.
							DrillDownFilter = "jobcst.jobnum = " + Job.ToString() + " And jobcst.cstcde = " + MBString.Str_Num_Val(Src[1]) + " And jobcst.status = 1";
							if (strCostsPhaseCriteria.Length > 0)
							{
								DrillDownFilter = DrillDownFilter + " And " + strCostsPhaseCriteria;
							}
							ReportUtilities.CodedReportMiracleWorker(RptLns[1], detailRows, mDrillDownController, ref rowNumber, "", "acrinv*cstdte", "06010221.RPF", DrillDownFilter);
						}

						//subtotals
						Grt[1] = Grt[1] + MBString.Str_Num_Val(Src[6]);
						Grt[2] = Grt[2] + Bil;
						Grt[3] = Grt[3] + Ret;
						Grt[4] = Grt[4] + NetBil;
						Grt[5] = Grt[5] + CTBudgt;
						Grt[6] = Grt[6] + Cst[TmpCde, 0];

						CdeChn = CBFunctions.Dbs_Nxt_Qry(0, Src, DtaFld, CdeNxt, Fld, CdeDta);
					}
                    
					//close query
					CdeChn = CBFunctions.Dbs_Cls_Qry(ref CdeNxt, CdeDta);

					//print 'Undefined'
					if (nUndefined == -1)
					{
						// The Undefined row leaves the budget and cost columns blank. Its cash
						// flow equals net billed, because no cost is assigned to it.
						St[1] = String.Empty;
						St[2] = "Undefined";
						St[3] = MBString.Str_Fmt_Num(Undefined_Con);
						St[4] = MBString.Str_Fmt_Num(Undefined_Bil);
						St[5] = MBString.Str_Fmt_Num(Undefined_Ret);
						St[6] = MBString.Str_Fmt_Num(Undefined_NetBil);
						
						if ((Undefined_Bil != 0) && (Undefined_Con != 0))
						{
							St[7] = MBString.Str_Fmt_Num((Undefined_Bil / Undefined_Con * 100));
						}
						else
						{
							St[7] = String.Empty;
						}
						
						St[8] = string.Empty;
						St[9] = string.Empty;
						St[10] = string.Empty;
						St[11] = MBString.Str_Fmt_Num((Undefined_NetBil));

						// Only net billed and percent billed are recomputed here, matching the
						// four fields this row treats as formula columns.
						string RptUsgStr = "acrinv*netbil" + GlobalValues.CHR164
										   + NetBilFml
										   + GlobalValues.CHR177
										   + "acrinv*prcb" + GlobalValues.CHR164
										   + "IF(" + RevBudFld + "<>0" + ",(" + BilDteFld + "/" + RevBudFld + ")" + "*100,0)";
						ReportUtilities.Rpt_Usg_Str("acrinv*cstcde,acrinv*cdenme,acrinv*revbud,acrinv*bildte,acrinv*ttlret,acrinv*netbil,acrinv*prcb,acrinv*budchg,acrinv*cstdte,acrinv*pr,acrinv*cshflw", RptLns[1], St, 
													ref DtlTxt, ref TxtHgt, ref RptHdr, 
													"acrinv*bildte,acrinv*ttlret,acrinv*netbil,acrinv*prcb", RptUsgStr);
						
						WarningManager.Instance().Add(string.Concat("Warning: Progress billing lines found for Job# ", Job.ToString(), " without cost codes. These lines were allocated to the 'Undefined' code on the 'Billing Summary' report."));
					}

                    //bottom totals
					St[1] = MBString.Str_Fmt_Cur(Grt[1]);
                    St[2] = MBString.Str_Fmt_Cur(Grt[2]);
					St[3] = MBString.Str_Fmt_Cur(Grt[3]);
					St[4] = MBString.Str_Fmt_Cur(Grt[4]);
					
                    // When either total is zero the percentage prints as "0.00" rather than blank,
                    // unlike the detail rows.
                    if (Grt[2] != 0 && Grt[1] != 0)
					{
						St[5] = MBString.Str_Fmt_Num(((Grt[2] / Grt[1]) * 100));
					}
					else
					{
						St[5] = "0.00";
					}
					
					St[6] = MBString.Str_Fmt_Cur(Grt[5]);
					St[7] = MBString.Str_Fmt_Cur(Grt[6]);
					
					if ((Grt[6] != 0) && (Grt[5] != 0))
					{
						St[8] = MBString.Str_Fmt_Num(((Grt[6] / Grt[5]) * 100));
					}
					else
					{
						St[8] = "0.00";
					}
					
					// Total cash flow is total net billed minus total cost.
					St[9] = MBString.Str_Fmt_Cur(Grt[4] - Grt[6]);

					// Grand totals are cleared after formatting.
					Grt[1] = 0;
					Grt[2] = 0;
					Grt[3] = 0;
					Grt[4] = 0;
					Grt[5] = 0;
					Grt[6] = 0;
					
					// Only the two percentages are recomputed on the total row.
					string PhaseUsgStr = "acrinv*prcb" + GlobalValues.CHR164 + "IF(" + RevBudFld + "<>0" + ",(" + BilDteFld + "/" + RevBudFld + ")" + "*100,0)" + GlobalValues.CHR177 + "acrinv*pr" + GlobalValues.CHR164 + "IF(" + BudChgFld + "<>0" + ",(" + CstDteFld + "/" + BudChgFld + ")" + "*100,0)";
					ReportUtilities.Rpt_Usg_Str("acrinv*revbud,acrinv*bildte,acrinv*ttlnet,acrinv*netbil,acrinv*prcb,acrinv*budchg,acrinv*cstdte,acrinv*pr,acrinv*cshflw", RptLns[2], St, 
													ref DtlTxt, ref TxtHgt, ref RptHdr, "acrinv*bildte,acrinv*ttlnet,acrinv*netbil,acrinv*prcb,acrinv*budchg,acrinv*cstdte,acrinv*pr", 
													PhaseUsgStr, PageObject.eRowType.eRptFootingHeader);
					
					ReportUtilities.Rpt_End_Rpt(ref DtlTxt);
				}
			}
			else
			{
				//print warning if no ProBill
				WarningManager.Instance().Add(string.Concat("Warning: No progress billing for job# ", Job.ToString()));
			}
			
            //this is to ensure no new page after this subroutine
			TxtHgt = 0;
		}

		/// <summary>
		/// Attaches four drill-downs to the row just printed: cost code, budget, approved changes
		/// (status 1) and costs (status 1). Each filter is narrowed by its own phase criteria when
		/// they are supplied. rowNumber is taken by value, so any advance made by the calls stays
		/// local.
		/// </summary>
		private static void Job_Summary_Drill_Down(string[] RptLns, decimal CurJob, decimal curCostCode, string strBudgetPhaseCriteria, string strChangesPhaseCriteria, string strCostsPhaseCriteria, int rowNumber, string detailRows)
		{
			string DrillDownFilter = string.Empty;

			ReportUtilities.CodedReportMiracleWorker(RptLns[2], detailRows, mDrillDownController, ref rowNumber, "cstcde.recnum", "acrinv*cstcde", "", "", true);
				
			DrillDownFilter = "bdglin.recnum = " + CurJob.ToString() + " And bdglin.cstcde = " + curCostCode.ToString();
			if (strBudgetPhaseCriteria.Length > 0) {
				DrillDownFilter += " And " + strBudgetPhaseCriteria;
			}
			ReportUtilities.CodedReportMiracleWorker(RptLns[2], detailRows, mDrillDownController, ref rowNumber, "", "acrinv*curbud", "06010921.RPF", DrillDownFilter);

			DrillDownFilter = "prmchg.jobnum = " + CurJob.ToString() + " And sbcgln.cstcde = " + curCostCode.ToString() + " And prmchg.status = 1";
			if (strChangesPhaseCriteria.Length > 0) {
				DrillDownFilter += " And " + strChangesPhaseCriteria;
			}
			ReportUtilities.CodedReportMiracleWorker(RptLns[2], detailRows, mDrillDownController, ref rowNumber, "", "acrinv*ttlchg", "06040521.RPF", DrillDownFilter);

			DrillDownFilter = "jobcst.jobnum = " + CurJob.ToString() + " And jobcst.cstcde = " + curCostCode.ToString() + " And jobcst.status = 1";
			if (strCostsPhaseCriteria.Length > 0) {
				DrillDownFilter += " And " + strCostsPhaseCriteria;
			}
			ReportUtilities.CodedReportMiracleWorker(RptLns[2], detailRows, mDrillDownController, ref rowNumber, "", "acrinv*ttlcst", "06010221.RPF", DrillDownFilter);
		}

		private static void Job_Summary_PrtDiv(decimal Job, ref int DivCdeCnt, ref string DtlLn, string[] St, string[] RptLns, ref string DtlTxt, ref int TxtHgt, ref string RptHdr, int RptCk1, ref string detailRows, ref int rowNumber, string strBudgetPhaseCriteria, string strChangesPhaseCriteria, string strCostsPhaseCriteria, int Cnt, decimal[] DivNum, ref decimal SDiv, decimal LstDiv, ref string Sbn, ref decimal[] Sbt)
		{
			string s = string.Empty;

			if (DivCdeCnt > 0) {
				while (DtlLn.Length > 0)
				{
					s = MBString.Str_Nxt_Str(1, ref DtlLn, "\r");
					for (int Col = 1; Col <= 7; Col++)
						St[Col] = MBString.Str_Nxt_Str(1, ref s, "\t");

					// newbud is curbud plus ttlchg. prcnt is 100×ttlcst/newbud when newbud is
					// above 0, otherwise 0. balnce is newbud minus ttlcst. For example, 1000 + 200
					// with a cost of 600 gives newbud 1200, prcnt 50 and balnce 600.
					string nbtmp2 = GlobalValues.CHR167 + "acrinv*curbud" + GlobalValues.CHR167 + "+" + GlobalValues.CHR167 + "acrinv*ttlchg" + GlobalValues.CHR167;
					string RptUsgStr = "*prcnt" + GlobalValues.CHR164 + "IF(" + nbtmp2 + ">0,100*" + GlobalValues.CHR167 + "acrinv*ttlcst" + GlobalValues.CHR167 + "/(" + nbtmp2 + "),0)"
								   + GlobalValues.CHR177 + "acrinv*newbud" + GlobalValues.CHR164 + nbtmp2
								   + GlobalValues.CHR177 + "acrinv*balnce" + GlobalValues.CHR164 + nbtmp2 + "-" + GlobalValues.CHR167 + "acrinv*ttlcst" + GlobalValues.CHR167;
					ReportUtilities.Rpt_Usg_Str("acrinv*cstcde,acrinv*curbud,acrinv*ttlchg,acrinv*newbud,acrinv*ttlcst,*prcnt,acrinv*balnce", RptLns[2], St, 
												ref DtlTxt, ref TxtHgt, ref RptHdr, "acrinv*curbud,acrinv*ttlchg,acrinv*newbud,acrinv*ttlcst,*prcnt,acrinv*balnce", RptUsgStr);
					
					// Drill-downs are added only when RptCk1 is 0.
					if (RptCk1 == 0) {
						detailRows = ReportUtilities.GetBottomDetailRows(RptLns[2] + GlobalValues.CrtLnf, DtlTxt, ref rowNumber);
						Job_Summary_Drill_Down(RptLns, Job, MBString.Str_Num_Val(St[1]), strBudgetPhaseCriteria, strChangesPhaseCriteria, strCostsPhaseCriteria, rowNumber, detailRows);
					}
				}

				// subtotals
				Job_Summary_PrtSbt(ref Sbt, St, RptLns, ref RptHdr, ref DtlTxt, ref TxtHgt);
				ReportUtilities.Rpt_Usg_Str("", RptLns[7], St, ref DtlTxt, ref TxtHgt, ref RptHdr);
			}

			// Past the end of DivNum the division falls back to LstDiv, so the index never exceeds
			// the array.
			if (Cnt > DivNum.GetUpperBound(0)) {
				SDiv = LstDiv;
			} else {
				SDiv = DivNum[Cnt];
			}
			// The division name is looked up in cstdiv by its record number.
			Sbn = CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "cstdiv", "divnme", SDiv.ToString(), "recnum");
			DivCdeCnt = 0;
		}

		/// <summary>
		/// Prints a division subtotal unless the five totals' absolute values add up to less than
		/// .005; opposite signs cannot cancel in that test. Sbt[1..5] map to curbud, ttlchg,
		/// newbud, ttlcst and balnce, and percent complete goes in St[5]. The array is replaced
		/// with zeros, through the ref parameter, only when the subtotal prints.
		/// </summary>
		private static void Job_Summary_PrtSbt(ref decimal[] Sbt, string[] St, string[] RptLns, ref string RptHdr, ref string DtlTxt, ref int TxtHgt)
		{
			if (System.Math.Abs(Sbt[1]) + System.Math.Abs(Sbt[2]) + System.Math.Abs(Sbt[3]) + System.Math.Abs(Sbt[4]) + System.Math.Abs(Sbt[5]) >= (decimal).005)
			{
				St[1] = MBString.Str_Fmt_Num(Sbt[1]);
				St[2] = MBString.Str_Fmt_Num(Sbt[2]);
				St[3] = MBString.Str_Fmt_Num(Sbt[3]);
				St[4] = MBString.Str_Fmt_Num(Sbt[4]);
				St[6] = MBString.Str_Fmt_Num(Sbt[5]);
				// The percentage is ttlcst over curbud plus ttlchg, blank when that sum is not
				// positive. For example, 600 over 1000 + 200 gives 50.
				if (Sbt[1] + Sbt[2] > (decimal)0)
				{
					St[5] = MBString.Str_Fmt_Num((decimal)100 * (Sbt[4] / (Sbt[1] + Sbt[2])));
				}
				else
				{
					St[5] = String.Empty;
				}
				
				string nbtmp2 = GlobalValues.CHR167 + "acrinv*curbud" + GlobalValues.CHR167 + "+" + GlobalValues.CHR167 + "acrinv*ttlchg" + GlobalValues.CHR167;
				string RptUsgStr = "*prcnt" + GlobalValues.CHR164 + "IF(" + nbtmp2 + ">0,100*" + GlobalValues.CHR167 + "acrinv*ttlcst" + GlobalValues.CHR167 + "/(" + nbtmp2 + "),0)";
				ReportUtilities.Rpt_Wid_Orp("3,4", RptLns, RptHdr, ref DtlTxt, ref TxtHgt);
				ReportUtilities.Rpt_Usg_Str("", RptLns[3], St, ref DtlTxt, ref TxtHgt, ref RptHdr);
				ReportUtilities.Rpt_Usg_Str("acrinv*curbud,acrinv*ttlchg,acrinv*newbud,acrinv*ttlcst,*prcnt,acrinv*balnce", RptLns[4], St, 
											ref DtlTxt, ref TxtHgt, ref RptHdr, "acrinv*curbud,acrinv*ttlchg,acrinv*ttlcst,*prcnt", RptUsgStr, PageObject.eRowType.eRptValHeader);
				// A new zeroed array is assigned through the ref parameter, so the caller's next
				// division starts clean.
				Sbt = new decimal[5 + 1];
			}
		}
	}
}
