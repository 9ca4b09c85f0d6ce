/*
 * Builds job cost summary report rows by cost code from three data sets: posted job costs, budget
 * lines and approved change order lines. Job_Summary_RedCst, Job_Summary_RedBgt and
 * Job_Summary_RedCgt each run a query and add amounts into a matrix indexed by the cost code's
 * position in CdeNum. Job_Summary_PrtSum and Job_Summary_Phased_PrtSum call those three readers,
 * then walk the codes in order to print detail rows, optional division or phase headers, subtotals
 * and grand totals through ReportUtilities. Each printed row also carries formula text so the
 * report can recompute new budget, percent spent and balance. POAuditInvoiceList_PrtSubTTl prints
 * a purchase/invoice subtotal and extends running formula strings that the caller keeps.
 */
using System;
using ZalriRix.BusinessObjects;
using ZalriRix.DataAccess;
using ZalriRix.NumberUtilities;
using ZalriRix.PathUtilities;
using ZalriRix.ReportManager;
using ZalriRix.StringUtilities;
using NorveTor.SQL;

namespace ZalriRix.Reporting
{
	public partial class ProjectManagementReports
	{
  	#region RDLC-only methods

		private static void POAuditInvoiceList_PrtSubTTl(Connection connection, 
                                                        string[] RptLns, 
                                                        ref string RptHdr, 
                                                        ref string DtlTxt, 
                                                        ref int TxtHgt, 
                                                        string[] SrtNme, 
                                                        ref decimal SubTtl, 
                                                        ref decimal SivTtl,
                                                        string[] St, 
                                                        ref string pchttlFormula,
                                                        ref string invttlFormula,
                                                        ref string pchttlSubFormula,
                                                        ref string invttlSubFormula)
		{
			// Rpt_Wid_Orp receives the line numbers "6,7" before either line is printed, so the
			// two lines are handled as a pair.
			ReportUtilities.Rpt_Wid_Orp (connection, "6,7", RptLns, RptHdr, ref DtlTxt, ref TxtHgt);
			ReportUtilities.Rpt_Usg_Str (connection, "", RptLns [6], SrtNme, ref DtlTxt, ref TxtHgt, ref RptHdr);
			St [1] = MBString.Str_Fmt_Num (SubTtl);
			St [2] = MBString.Str_Fmt_Num (SivTtl);

			// Each formula entry is a field name, then CHR164, then its expression. Entries are
			// joined with CHR177, so this row carries one entry for pchord.pchttl and one for
			// acpinv*invttl.
			string formula = "pchord.pchttl" + GlobalValues.CHR164 + pchttlFormula;
			formula = formula + GlobalValues.CHR177 + "acpinv*invttl" + GlobalValues.CHR164 + invttlFormula;
			ReportUtilities.Rpt_Usg_Str (connection, "pchord.pchttl,acpinv*invttl", RptLns [7], St, ref DtlTxt, ref TxtHgt, ref RptHdr, "pchord.pchttl,acpinv*invttl", formula);

			// The two ids are read right after the subtotal row is printed. The first token from
			// the comma list goes into the purchase sub-formula and the second into the invoice
			// one, so the order of the two Str_Nxt_Stx calls matters. Each id is wrapped in CHR167
			// and appended with "+", which builds a sum over every subtotal printed so far.
			string guidList = ReportUtilities.GetLastReportGUIDs (2);
			pchttlSubFormula = pchttlSubFormula + "+" + GlobalValues.CHR167 + MBString.Str_Nxt_Stx (ref guidList, ",") + GlobalValues.CHR167;
			invttlSubFormula = invttlSubFormula + "+" + GlobalValues.CHR167 + MBString.Str_Nxt_Stx (ref guidList, ",") + GlobalValues.CHR167;
			ReportUtilities.Rpt_Usg_Str (connection, "", RptLns [10], SrtNme, ref DtlTxt, ref TxtHgt, ref RptHdr);
			// The totals and the per-group formulas are reset so the next group starts from zero.
			// The running sub-formulas are left as they are.
			SubTtl = 0;
			SivTtl = 0;
			pchttlFormula = "";
			invttlFormula = "";
		}

		/// <summary>
		/// Prints the non-phased job summary. RptCk2 == 1 limits output to over-budget codes,
		/// RptCk3 == 1 (with RptCk2 == 0) groups codes by division through Job_Summary_PrtDiv, and
		/// RptCk1 == 0 adds drill-down links. Grt collects grand totals and Sbt collects running
		/// subtotals. In both arrays, index 1 is budget, 2 is changes, 3 is budget plus changes, 4
		/// is cost and 5 is balance. Grt, Bdg, Chg and Cst are reallocated here, so any values
		/// passed in are discarded.
		/// </summary>
		private static void Job_Summary_PrtSum(Connection connection, 
                                            decimal Job, 
                                            decimal [] Grt, 
                                            ref decimal [,] Bdg, 
                                            ref decimal [,] Chg, 
                                            ref decimal [,] Cst, 
                                            string CstSql, 
                                            string BdgSql, 
                                            string ChgSql, 
                                            int NumCde, 
                                            int CdeCnt, 
                                            decimal [] CdeNum, 
                                            int RptCk3, 
                                            int RptCk2, 
                                            decimal [] DivNum, 
                                            ref decimal LstDiv, 
                                            ref int DivCdeCnt, 
                                            ref string DtlLn, 
                                            string [] St, 
                                            string [] RptLns, 
                                            ref string DtlTxt, 
                                            ref int TxtHgt, 
                                            ref string RptHdr, 
                                            int RptCk1,
                                            ref string detailRows,
                                            ref int rowNumber,
                                            string strBudgetPhaseCriteria,
                                            string strChangesPhaseCriteria,
                                            decimal [] Sbt,
                                            string [] CdeNme,
                                            string strCostsPhaseCriteria)
		{
			#region "Define Variables"
			// Row index matches the position in CdeNum, starting at 1, so row 0 stays unused.
			// Column 0 holds the code total and columns 1 to 9 hold per-type amounts. Grt has room
			// for 11 entries but only 1 to 5 are used here.
			Grt = new decimal[11];
			Bdg = new decimal[NumCde + 1, 10];
			Chg = new decimal[NumCde + 1, 10];
			Cst = new decimal[NumCde + 1, 10];
			decimal Dvs = 0;
			string Dvn = "";
			int i = 0;
			decimal Cde = 0;
			string CdeStr = "";
			#endregion
			#region "RedCst starts"
			// The three readers must all run before the loop, because every row needs cost, budget
			// and changes for the same code.
			Job_Summary_RedCst (connection, CstSql, Cst, CdeNum, NumCde);
			#endregion
			#region "RedBgt starts"
			Job_Summary_RedBgt (connection, BdgSql, Bdg, CdeNum, NumCde);
			#endregion
			#region "RedCGt starts"
			Job_Summary_RedCgt (connection, ChgSql, Chg, CdeNum, NumCde);
			#endregion
			#region "Report Code"
			// In report formula text a field is referenced by wrapping it in CHR167. RedCmp is
			// therefore the expression "current budget + total changes", reused in each formula
			// below.
			string RedCmp = GlobalValues.CHR167 + "acrinv*curbud" + GlobalValues.CHR167 + "+" + GlobalValues.CHR167 + "acrinv*ttlchg" + GlobalValues.CHR167;
			i = 1;

			// Walks codes 1 to CdeCnt. After the loop, i is CdeCnt + 1, and that value is passed
			// to the final Job_Summary_PrtDiv call.
			for (; i <= CdeCnt; i++) {
				Cde = CdeNum [i];
				// In division mode, a change of DivNum from LstDiv closes the previous division
				// before this code is considered. LstDiv is updated only when a code is actually
				// printed.
				if (RptCk3 == 1 && RptCk2 == 0 && DivNum [i] != LstDiv) {
					Job_Summary_PrtDiv (connection, Job, ref DivCdeCnt, ref DtlLn, St, RptLns, ref DtlTxt, ref TxtHgt, ref RptHdr, RptCk1, ref detailRows, ref rowNumber, strBudgetPhaseCriteria, strChangesPhaseCriteria, strCostsPhaseCriteria, i, DivNum, ref Dvs, LstDiv, ref Dvn, ref Sbt);
				}
				// && binds tighter than ||. With RptCk2 == 0, any code with a nonzero cost, budget
				// or change prints. With RptCk2 == 1, only codes whose cost exceeds budget plus
				// changes print: for example cost 1300 against 1000 + 200 prints, and cost 900
				// does not.
				if (RptCk2 == 0 && (System.Math.Abs (Cst [i, 0]) > 0 || System.Math.Abs (Bdg [i, 0]) > 0 || System.Math.Abs (Chg [i, 0]) > 0) || RptCk2 == 1 && Cst [i, 0] > Bdg [i, 0] + Chg [i, 0]) {
					// Dvs and Dvn come back from Job_Summary_PrtDiv. A positive Dvs means a
					// division heading is still pending, and it is printed only once a code in
					// that division passes the filter. It is then reset to 0 so it prints once.
					if (Dvs > 0 && RptCk3 == 1 && RptCk2 == 0) {
						St [1] = Dvs.ToString () .Trim () + " - " + Dvn ;
						ReportUtilities.Rpt_Wid_Orp (connection, "1,2", RptLns, RptHdr, ref DtlTxt, ref TxtHgt);
						ReportUtilities.Rpt_Usg_Str (connection, "acrinv*divnum", RptLns [1], St, ref DtlTxt, ref TxtHgt, ref RptHdr, PageObject.eRowType.Header);
						if (RptCk1 == 0) {
							// Drill-down links on the division heading are added only when RptCk1
							// == 0.
							detailRows = ReportUtilities.GetBottomDetailRows (RptLns [1] + GlobalValues.CrtLnf, DtlTxt, ref rowNumber);
							ReportUtilities.CodedReportMiracleWorker (RptLns [1], detailRows, mDrillDownController, ref rowNumber, "cstdiv.recnum", "acrinv*divnum", "", "", false);
						}
						Dvs = 0;
					}
					// Codes are formatted with three decimals, so 12.5 becomes "12.500" and
					// appears as "12.500 - name". A code of zero or less prints an empty label.
					if (Cde > 0) {
						CdeStr = Cde.ToString ("##############0.000");
						St [1] = CdeStr + " - " + CdeNme [i];
					} else {
						St [1] = "";
					}
					St [2] = MBString.Str_Fmt_Num (Bdg [i, 0]);
					St [3] = MBString.Str_Fmt_Num (Chg [i, 0]);
					St [4] = MBString.Str_Fmt_Num (Chg [i, 0] + Bdg [i, 0]);
					St [5] = MBString.Str_Fmt_Num (Cst [i, 0]);

					// Percent spent is cost over budget plus changes. For example, budget 1000,
					// changes 200 and cost 900 give St[4] = 1200, St[6] = 75 and St[7] = 300. When
					// the denominator is zero or negative, the percent is left blank rather than
					// dividing.
					if (Bdg [i, 0] + Chg [i, 0] > 0) {
						St [6] = MBString.Str_Fmt_Num (100 * (Cst [i, 0] / (Bdg [i, 0] + Chg [i, 0])));
					} else {
						St [6] = "";
					}
					St [7] = MBString.Str_Fmt_Num (((Bdg [i, 0] + Chg [i, 0]) - Cst [i, 0]));
					// In division mode the row is not printed here. It is appended to DtlLn as
					// tab-separated cells ending in "\r", and DivCdeCnt is counted, for
					// Job_Summary_PrtDiv to emit later.
					if (RptCk3 == 1 && RptCk2 == 0) {
						LstDiv = DivNum [i];
						DivCdeCnt = DivCdeCnt + 1;
						DtlLn = DtlLn + St [1] + "\t" + St [2] + "\t" + St [3] + "\t" + St [4] + "\t" + St [5] + "\t" + St [6] + "\t" + St [7] + "\r";
					} else {
						// The row carries three formula entries: *prcnt guards against a zero
						// denominator with IF(...>0, ..., 0), newbud is budget plus changes, and
						// balnce is that sum minus cost. This lets the report recompute them from
						// the field values.
						string formula = "*prcnt" + GlobalValues.CHR164 + "IF(" + RedCmp + ">0,100*" + GlobalValues.CHR167 + "acrinv*ttlcst" + GlobalValues.CHR167 + "/(" + RedCmp + "),0)";
						formula = formula + GlobalValues.CHR177 + "acrinv*newbud" + GlobalValues.CHR164 + RedCmp;
						formula = formula + GlobalValues.CHR177 + "acrinv*balnce" + GlobalValues.CHR164 + RedCmp + "-" + GlobalValues.CHR167 + "acrinv*ttlcst" + GlobalValues.CHR167;
						ReportUtilities.Rpt_Usg_Str (connection, "acrinv*cstcde,acrinv*curbud,acrinv*ttlchg,acrinv*newbud,acrinv*ttlcst,*prcnt,acrinv*balnce", RptLns [2], St, ref DtlTxt, ref TxtHgt, ref RptHdr, "acrinv*curbud,acrinv*ttlchg,acrinv*newbud,acrinv*ttlcst,*prcnt,acrinv*balnce", formula);
						if (RptCk1 == 0) {
							detailRows = ReportUtilities.GetBottomDetailRows (RptLns [2] + GlobalValues.CrtLnf, DtlTxt, ref rowNumber);
							Job_Summary_Drill_Down (RptLns, Job, Cde, strBudgetPhaseCriteria, strChangesPhaseCriteria, strCostsPhaseCriteria,
							                       rowNumber, detailRows);
						}
					}
					// Totals are added for every printed code, in either mode, so Grt and Sbt
					// match exactly the rows that passed the filter.
					Grt [1] = Grt [1] + Bdg [i, 0];
					Grt [2] = Grt [2] + Chg [i, 0];
					Grt [3] = Grt [3] + Chg [i, 0] + Bdg [i, 0];
					Grt [4] = Grt [4] + Cst [i, 0];
					Grt [5] = Grt [5] + ((Bdg [i, 0] + Chg [i, 0]) - Cst [i, 0]);
					Sbt [1] = Sbt [1] + Bdg [i, 0];
					Sbt [2] = Sbt [2] + Chg [i, 0];
					Sbt [3] = Sbt [3] + Chg [i, 0] + Bdg [i, 0];
					Sbt [4] = Sbt [4] + Cst [i, 0];
					Sbt [5] = Sbt [5] + ((Bdg [i, 0] + Chg [i, 0]) - Cst [i, 0]);
				}
			}
			// Flushes the last division, because the in-loop check only fires when the division
			// changes.
			if (RptCk3 == 1 && RptCk2 == 0) {
				Job_Summary_PrtDiv (connection, Job, ref DivCdeCnt, ref DtlLn, St, RptLns, ref DtlTxt, ref TxtHgt, ref RptHdr, RptCk1, ref detailRows, ref rowNumber, strBudgetPhaseCriteria, strChangesPhaseCriteria, strCostsPhaseCriteria, i, DivNum, ref Dvs, LstDiv, ref Dvn, ref Sbt);
			}
			// A single subtotal block is printed only in plain mode. Division mode handles its
			// subtotals through Job_Summary_PrtDiv, and over-budget mode has none.
			if (RptCk2 == 0 && RptCk3 == 0) {
				Job_Summary_PrtSbt (connection, ref Sbt, St, RptLns, ref RptHdr, ref DtlTxt, ref TxtHgt);
			}
			// The grand total line uses a shifted layout compared with the detail row. Percent
			// goes in St[5] and balance in St[6], and Grt[5] fills St[6].
			St [1] = MBString.Str_Fmt_Num (Grt [1]);
			St [2] = MBString.Str_Fmt_Num (Grt [2]);
			St [3] = MBString.Str_Fmt_Num (Grt [3]);
			St [4] = MBString.Str_Fmt_Num (Grt [4]);
			St [6] = MBString.Str_Fmt_Num (Grt [5]);

			RedCmp = GlobalValues.CHR167 + "acrinv*curbud" + GlobalValues.CHR167 + "+" + GlobalValues.CHR167 + "acrinv*ttlchg" + GlobalValues.CHR167;
			string Frm = "*prcnt" + GlobalValues.CHR164 + "IF(" + RedCmp + ">0,100*" + GlobalValues.CHR167 + "acrinv*ttlcst" + GlobalValues.CHR167 + "/(" + RedCmp + "),0)";
			// Same zero guard as the detail rows. For example, totals of 1000 + 200 budget and 900
			// cost give 75.
			if (Grt [1] + Grt [2] > 0) {
				St [5] = MBString.Str_Fmt_Num (100 * (Grt [4] / (Grt [1] + Grt [2])));
			} else {
				St [5] = "";
			}
			ReportUtilities.Rpt_Wid_Orp (connection, "5,6", RptLns, RptHdr, ref DtlTxt, ref TxtHgt);
			ReportUtilities.Rpt_Usg_Str (connection, "", RptLns [5], St, ref DtlTxt, ref TxtHgt, ref RptHdr);
			ReportUtilities.Rpt_Usg_Str (connection, "acrinv*curbud,acrinv*ttlchg,acrinv*newbud,acrinv*ttlcst,*prcnt,acrinv*balnce", RptLns [6], St, ref DtlTxt, ref TxtHgt, ref RptHdr, "acrinv*curbud,acrinv*ttlchg,acrinv*ttlcst,*prcnt", Frm, PageObject.eRowType.Total);

			// Rpt_End_Rpt closes the report text. TxtHgt is reset so the next report starts with
			// zero height.
			ReportUtilities.Rpt_End_Rpt (connection, ref DtlTxt);
			TxtHgt = 0;
			#endregion
		}

		/// <summary>
		/// Prints one phase of a phased job summary. Here RptCk1 == 1 selects over-budget codes,
		/// and drill-down links are always added. PrntPhs == -1 tells the method to print the phase
		/// heading from PhsStr before the first printed code. Phase totals print only if at least
		/// one code printed.
		/// </summary>
		private static void Job_Summary_Phased_PrtSum(Connection connection, 
                                                    ref decimal [] Grt, 
                                                    ref decimal [,] Bdg, 
                                                    ref decimal [,] Chg, 
                                                    ref decimal [,] Cst, 
                                                    string CstSql,
                                                    string BdgSql,
                                                    string ChgSql,
                                                    int NumCde,
                                                    int CdeCnt,
                                                    decimal [] CdeNum,
                                                    int RptCk1,
                                                    string [] St,
                                                    string [] RptLns,
                                                    ref string DtlTxt,
                                                    ref int TxtHgt,
                                                    ref string RptHdr,
                                                    ref string detailRows,
                                                    ref int rowNumber,
                                                    string [] CdeNme,
                                                    ref int PrntPhs,
                                                    decimal Job,
                                                    decimal [] Sbt,
                                                    string [] PhsStr)
		{
			#region "Define Variables"
			// The arrays are freshly sized as in Job_Summary_PrtSum. Because they are passed by
			// ref, the caller sees the new matrices and the new Grt.
			Grt = new decimal[11];
			Bdg = new decimal[NumCde + 1, 10];
			Chg = new decimal[NumCde + 1, 10];
			Cst = new decimal[NumCde + 1, 10];

			int i = 0;
			int j = 0;
			decimal Cde = 0;
            string tmp_str22 = "";
			#endregion
			#region "RedCst starts"
			Job_Summary_RedCst (connection, CstSql, Cst, CdeNum, NumCde);
			#endregion
			#region "RedBgt starts"
			Job_Summary_RedBgt (connection, BdgSql, Bdg, CdeNum, NumCde);
			#endregion
			#region "RedCgt starts"
			Job_Summary_RedCgt (connection, ChgSql, Chg, CdeNum, NumCde);
			#endregion
			#region "Report Code"
			string RedCmp = GlobalValues.CHR167 + "acrinv*curbud" + GlobalValues.CHR167 + "+" + GlobalValues.CHR167 + "acrinv*ttlchg" + GlobalValues.CHR167;
            for (i = 1; i <= CdeCnt; i++) {
                Cde = CdeNum[i];
                // Same filter as Job_Summary_PrtSum, but driven by RptCk1: any nonzero amount
                // prints when it is 0, and only cost above budget plus changes prints when it is
                // 1.
                if (RptCk1 == 0 && (System.Math.Abs(Cst[i, 0]) > 0 || System.Math.Abs(Bdg[i, 0]) > 0 || System.Math.Abs(Chg[i, 0]) > 0) || RptCk1 == 1 && Cst[i, 0] > Bdg[i, 0] + Chg[i, 0]) {
                    // j becomes -1 once any code prints, and that is the signal for the totals
                    // block after the loop.
                    j = -1;
                    // Code and name sit in separate cells here, so amounts start at St[3], one
                    // position later than in Job_Summary_PrtSum.
                    St[1] = Cde.ToString("##############0.000").Trim();
                    St[2] = CdeNme[i];
                    St[3] = MBString.Str_Fmt_Num(Bdg[i, 0]);
                    St[4] = MBString.Str_Fmt_Num(Chg[i, 0]);
                    St[5] = MBString.Str_Fmt_Num(Chg[i, 0] + Bdg[i, 0]);
                    St[6] = MBString.Str_Fmt_Num(Cst[i, 0]);
                    if (Bdg[i, 0] + Chg[i, 0] > 0)
                    {
                        St[7] = MBString.Str_Fmt_Num(100 * (Cst[i, 0] / (Bdg[i, 0] + Chg[i, 0])));
                    }
                    else
                    {
                        St[7] = "";
                    }
                    St[8] = MBString.Str_Fmt_Num(((Bdg[i, 0] + Chg[i, 0]) - Cst[i, 0]));
                    // PrntPhs is set to 0 before the heading is printed, so later codes in the
                    // same phase skip it. The caller must set it back to -1 for the next phase.
                    if (PrntPhs == -1)
                    {
                        PrntPhs = 0;
                        ReportUtilities.Rpt_Wid_Orp(connection, "1,2", RptLns, RptHdr, ref DtlTxt, ref TxtHgt);
                        ReportUtilities.Rpt_Usg_Str(connection, "acrinv*phsnum,acrinv*phsnme", RptLns[1], PhsStr, ref DtlTxt, ref TxtHgt, ref RptHdr, PageObject.eRowType.Header);
                        detailRows = ReportUtilities.GetBottomDetailRows(RptLns[1] + GlobalValues.CrtLnf, DtlTxt, ref rowNumber);
                        ReportUtilities.CodedReportMiracleWorker(RptLns[1], detailRows, mDrillDownController, ref rowNumber, "jobphs.recnum", "acrinv*phsnum", "", Job.ToString(), false);
                    }
                    string formula = "*prcnt" + GlobalValues.CHR164 + "IF(" + RedCmp + ">0,100*" + GlobalValues.CHR167 + "acrinv*ttlcst" + GlobalValues.CHR167 + "/(" + RedCmp + "),0)";
                    formula = formula + GlobalValues.CHR177 + "acrinv*newbud" + GlobalValues.CHR164 + RedCmp;
                    formula = formula + GlobalValues.CHR177 + "acrinv*balnce" + GlobalValues.CHR164 + RedCmp + "-" + GlobalValues.CHR167 + "acrinv*ttlcst" + GlobalValues.CHR167;
                    ReportUtilities.Rpt_Usg_Str(connection, "acrinv*cstcde,acrinv*cdenme,acrinv*curbud,acrinv*ttlchg,acrinv*newbud,acrinv*ttlcst,*prcnt,acrinv*balnce", RptLns[2], St, ref DtlTxt, ref TxtHgt, ref RptHdr, "acrinv*curbud,acrinv*ttlchg,acrinv*newbud,acrinv*ttlcst,*prcnt,acrinv*balnce", formula);
                    // Drill-down targets are added for the code cell and for the budget, change
                    // and cost cells. Each target gets the matching source query narrowed to this
                    // code.
                    detailRows = ReportUtilities.GetBottomDetailRows(RptLns[2] + GlobalValues.CrtLnf, DtlTxt, ref rowNumber);
                    ReportUtilities.CodedReportMiracleWorker(RptLns[2], detailRows, mDrillDownController, ref rowNumber, "cstcde.recnum", "acrinv*cstcde", "", "", true);
                    tmp_str22 = BdgSql + " And bdglin.cstcde = " + Cde.ToString();
                    ReportUtilities.CodedReportMiracleWorker(RptLns[2], detailRows, mDrillDownController, ref rowNumber, "", "acrinv*curbud", "06010921.RPF", tmp_str22, true);
                    // Change drill-downs add prmchg.status = 1, matching the status filter in
                    // Job_Summary_RedCgt.
                    tmp_str22 = ChgSql + " And sbcgln.cstcde = " + Cde.ToString() + " And prmchg.status = 1";
                    ReportUtilities.CodedReportMiracleWorker(RptLns[2], detailRows, mDrillDownController, ref rowNumber, "", "acrinv*ttlchg", "06040521.RPF", tmp_str22, true);
                    // Cost drill-downs add jobcst.status = 1, while Job_Summary_RedCst counts both
                    // status 0 and 1. Drill-down rows can therefore cover fewer records than the
                    // summed amount.
                    tmp_str22 = CstSql + " And jobcst.cstcde = " + Cde.ToString() + " And jobcst.status = 1";
                    ReportUtilities.CodedReportMiracleWorker(RptLns[2], detailRows, mDrillDownController, ref rowNumber, "", "acrinv*ttlcst", "06010221.RPF", tmp_str22, true);
                    Grt[1] = Grt[1] + Bdg[i, 0];
                    Grt[2] = Grt[2] + Chg[i, 0];
                    Grt[3] = Grt[3] + Chg[i, 0] + Bdg[i, 0];
                    Grt[4] = Grt[4] + Cst[i, 0];
                    Grt[5] = Grt[5] + ((Bdg[i, 0] + Chg[i, 0]) - Cst[i, 0]);
                    Sbt[1] = Sbt[1] + Bdg[i, 0];
                    Sbt[2] = Sbt[2] + Chg[i, 0];
                    Sbt[3] = Sbt[3] + Chg[i, 0] + Bdg[i, 0];
                    Sbt[4] = Sbt[4] + Cst[i, 0];
                    Sbt[5] = Sbt[5] + ((Bdg[i, 0] + Chg[i, 0]) - Cst[i, 0]);
                }
            }
            // Skipped entirely when no code in the phase passed the filter. In that case no phase
            // heading or totals appear.
            if (j == -1)
            {
                j = 0;
                // Amounts here use Str_Fmt_Cur, while the percent uses Str_Fmt_Num. The layout
                // matches the grand total line in Job_Summary_PrtSum, with percent in St[5] and
                // balance in St[6].
                St[1] = MBString.Str_Fmt_Cur(Grt[1]);
                St[2] = MBString.Str_Fmt_Cur(Grt[2]);
                St[3] = MBString.Str_Fmt_Cur(Grt[3]);
                St[4] = MBString.Str_Fmt_Cur(Grt[4]);
                St[6] = MBString.Str_Fmt_Cur(Grt[5]);
                if (Grt[1] + Grt[2] > 0)
                {
                    St[5] = MBString.Str_Fmt_Num(100 * Grt[4] / (Grt[1] + Grt[2]));
                }
                else
                {
                    St[5] = "";
                }
                ReportUtilities.Rpt_Wid_Orp(connection, "3,4", RptLns, RptHdr, ref DtlTxt, ref TxtHgt);
                ReportUtilities.Rpt_Usg_Str(connection, "", RptLns[3], St, ref DtlTxt, ref TxtHgt, ref RptHdr);
                string formula = "*prcnt" + GlobalValues.CHR164 + "IF(" + RedCmp + ">0,100*" + GlobalValues.CHR167 + "acrinv*ttlcst" + GlobalValues.CHR167 + "/(" + RedCmp + "),0)";
                ReportUtilities.Rpt_Usg_Str(connection, "acrinv*curbud,acrinv*ttlchg,acrinv*newbud,acrinv*ttlcst,*prcnt,acrinv*balnce", RptLns[4], St, ref DtlTxt, ref TxtHgt, ref RptHdr, "acrinv*curbud,acrinv*ttlchg,acrinv*ttlcst,*prcnt", formula, PageObject.eRowType.SubTotal);
                ReportUtilities.Rpt_Usg_Str(connection, "", RptLns[7], St, ref DtlTxt, ref TxtHgt, ref RptHdr);
            }
            #endregion
        }
        
	#endregion

		/// <summary>
		/// Sums posted job cost amounts into Cst by cost code. Each amount is added both to column
		/// 0, the code total, and to the column given by its cost type.
		/// </summary>
		private static void Job_Summary_RedCst (Connection connection, string CstSql, decimal [,] Cst, decimal [] CdeNum, int NumCde)
		{
			int status = 0;
			int costType = 0;
			decimal costCode = 0;
			decimal amount = 0;
			int n = 0;
			// The order of this field list fixes the positions read below. ConvertToStringArray
			// values are read from index 1, so index 1 is cstcde and index 5 is recnum.
			string SForm = "jobcst.cstcde,jobcst.status,jobcst.csttyp,jobcst.cstamt,jobcst.recnum";
            string MForm = "Select " + SForm + " from jobcst Where " + CstSql; 
            string[] cstRefArray = new string[6];

            RowData sqlReader = connection.ReadData(MForm);
            var readingCStRows = sqlReader.GetFieldData();

		    foreach (string Crd in readingCStRows)
		    {
		        cstRefArray = MBString.ConvertToStringArray(Crd);
		        costCode = MBString.Str_Num_Val(cstRefArray[1]);
		        status = (int)MBString.Str_Num_Val(cstRefArray[2]);
		        costType = (int)MBString.Str_Num_Val(cstRefArray[3]);
		        amount = MBString.Str_Num_Val(cstRefArray[4]);
		        // Only status 0 and 1 records are counted. Rows with status 2 or higher are
		        // skipped without a warning.
		        if (status < 2)
		        {
		            // A positive result is used as the row in Cst. Any other result means the code
		            // is not in CdeNum, and a warning naming the cost record is queued instead of
		            // adding the amount.
		            n = MBNumber.Sch_Num_Cur(1, CdeNum, costCode, NumCde);
		            if (n > 0)
		            {
		                Cst[n, 0] = Cst[n, 0] + amount;
		                // costType is used directly as a column. For example, type 3 with amount
		                // 250 adds 250 to both Cst[n, 0] and Cst[n, 3].
		                Cst[n, costType] = Cst[n, costType] + amount;
		            }
		            else
		            {
		                string invalidString = "Warning: The cost code# " + costCode.ToString() + " on cost record# " + cstRefArray[5] + " is not valid";
		                WarningManager.Instance().Add(invalidString);
		            }
		        }
		    }
        }

		/// <summary>
		/// Sums budget lines into Bdg by cost code. There is no status filter: ttlbdg goes to
		/// column 0, and the nine breakdown fields fill columns 1 to 9 in the order listed.
		/// </summary>
		private static void Job_Summary_RedBgt (Connection connection, string BdgSql, decimal [,] Bdg, decimal [] CdeNum, int NumCde)
		{
            decimal costCode = 0;
            string fieldList = "bdglin.cstcde,bdglin.ttlbdg,bdglin.matbdg,bdglin.labbdg,bdglin.eqpbdg,bdglin.subbdg,bdglin.othbdg,bdglin.usrcs6,bdglin.usrcs7,bdglin.usrcs8,bdglin.usrcs9,bdglin.recnum";
            string query = "Select " + fieldList + " from bdglin Where " + BdgSql; 
            string[] budgetRefArray = new string[13];

            RowData sqlReader = connection.ReadData(query);
            var readRefList = sqlReader.GetFieldData();

            foreach (var row in readRefList)
            {
                budgetRefArray = MBString.ConvertToStringArray(row);
                costCode = MBString.Str_Num_Val(budgetRefArray[1]);
                // A budget line whose code is not found adds nothing, and its recnum (index 12) is
                // reported in a warning.
                int index = MBNumber.Sch_Num_Cur(1, CdeNum, costCode, NumCde);
                if (index > 0)
                {
                    // Each column is added to separately, so several budget lines for the same
                    // code accumulate. Column 0 comes from ttlbdg and is not summed from the
                    // breakdown columns.
                    Bdg[index, 0] = Bdg[index, 0] + MBString.Str_Num_Val(budgetRefArray[2]);
                    Bdg[index, 1] = Bdg[index, 1] + MBString.Str_Num_Val(budgetRefArray[3]);
                    Bdg[index, 2] = Bdg[index, 2] + MBString.Str_Num_Val(budgetRefArray[4]);
                    Bdg[index, 3] = Bdg[index, 3] + MBString.Str_Num_Val(budgetRefArray[5]);
                    Bdg[index, 4] = Bdg[index, 4] + MBString.Str_Num_Val(budgetRefArray[6]);
                    Bdg[index, 5] = Bdg[index, 5] + MBString.Str_Num_Val(budgetRefArray[7]);
                    Bdg[index, 6] = Bdg[index, 6] + MBString.Str_Num_Val(budgetRefArray[8]);
                    Bdg[index, 7] = Bdg[index, 7] + MBString.Str_Num_Val(budgetRefArray[9]);
                    Bdg[index, 8] = Bdg[index, 8] + MBString.Str_Num_Val(budgetRefArray[10]);
                    Bdg[index, 9] = Bdg[index, 9] + MBString.Str_Num_Val(budgetRefArray[11]);
                }
                else
                {
                    string invalidString = "Warning: The cost code# " + costCode.ToString() + " on job budget# " + budgetRefArray[12] + " is not valid";
                    WarningManager.Instance().Add(invalidString);
                }
            }
        }

		/// <summary>
		/// Sums change order line prices (bdgprc) into Chg by cost code and cost type, counting
		/// only lines whose prmchg.status is 1.
		/// </summary>
		private static void Job_Summary_RedCgt (Connection connection, string ChgSql, decimal [,] Chg, decimal [] CdeNum, int NumCde)
		{
            decimal costCode = 0;
            int i = 0;
            int n = 0;
            int costType = 0;
            string SForm = "prmchg.status,sbcgln.cstcde,sbcgln.csttyp,sbcgln.bdgprc,sbcgln.recnum";
            string MForm = "Select " + SForm + " From sbcgln,prmchg,sbcgln Inner Join prmchg On prmchg.recnum = sbcgln.recnum Where " + ChgSql; 
            string[] CgRefArray = new string[6];

            RowData sqlReader = connection.ReadData(MForm);
            var readingCGLRows = sqlReader.GetFieldData();
            foreach (var Crd in readingCGLRows)
            {
                CgRefArray = MBString.ConvertToStringArray(Crd);
                // Index 1 is prmchg.status because it is first in SForm. n holds that status here,
                // not a row index.
                n = (int)MBString.Str_Num_Val(CgRefArray[1]);
                costCode = MBString.Str_Num_Val(CgRefArray[2]);
                costType = (int)MBString.Str_Num_Val(CgRefArray[3]);
                // Lines with a cost code of zero are skipped silently. Only approved lines with a
                // real code can raise the invalid-code warning.
                if (n == 1 && costCode > 0)
                {
                    i = MBNumber.Sch_Num_Cur(1, CdeNum, costCode, NumCde);
                    if (i > 0)
                    {
                        // The same bdgprc value goes to both the per-type column and column 0, so
                        // column 0 stays the sum of all types counted for that code.
                        Chg[i, costType] = Chg[i, costType] + MBString.Str_Num_Val(CgRefArray[4]);
                        Chg[i, 0] = Chg[i, 0] + MBString.Str_Num_Val(CgRefArray[4]);
                    }
                    else
                    {
                        string invalidString = "Warning: The cost code# " + costCode.ToString() + " on change order# " + CgRefArray[5] + " is not valid";
                        WarningManager.Instance().Add(invalidString);
                    }
                }
            }
        }
    }
}
