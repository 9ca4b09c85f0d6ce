/*
 * Prints the long form of a job summary, one block per cost code followed by a grand-total block.
 * Three reader routines get SQL text and freshly sized amount arrays; the loop then treats column
 * 0 as each code's total, columns 1 to 5 as the five cost types, and columns 6 to 9 as extra types
 * folded into type 5. For each code that passes the RptCk2 test, it writes a label line, a budget
 * line (budget plus change), a cost line and a remaining line through the St value buffer. After
 * each of these lines it fetches that line's GUIDs, so the column formulas of later lines and of
 * the totals can refer back to them. When RptCk1 is 0, drill-down links are attached after each
 * line, using filters built from the job and the cost code.
 */
using System;

using NorveTor.SQL;
using ZalriRix.DataAccess;
using ZalriRix.StringUtilities;
using ZalriRix.DrillDown;
using ZalriRix.ReportManager;

namespace ZalriRix.Reporting
{
	/// <summary>
	/// Project management reports.
	/// </summary>	
	public partial class ProjectManagementReports
	{
		#region Job Summary

		/// <summary>
		/// The body uses the parameters this way: NumCde sizes the amount arrays, CdeCnt bounds the
		/// code loop, CdeNum and CdeNme are read from index 1, RptLns[1..8] are line templates, and
		/// St[1..6] is the buffer each printed line reads. TtlCtc and TtlCss are running totals
		/// owned by the caller; this method only adds to them.
		/// </summary>
		private static void Job_Summary_Lng_PrtSum(Connection connection,
			decimal[] Grt, ref decimal[,] Bdg, ref decimal[,] Chg, ref decimal[,] Cst, string CstSql, string BdgSql, string ChgSql, int NumCde, int CdeCnt, decimal[] CdeNum,
			int RptCk2, string DtlLn, string[] St, string[] RptLns, ref string DtlTxt, ref int TxtHgt, ref string RptHdr, int RptCk1, ref string detailRows, ref int rowNumber, string strBudgetPhaseCriteria,
			string[] CdeNme, decimal[] TtlCtc, decimal[] TtlCss, decimal Job, string strCostsPhaseCriteria) 
		{
			// For the current code, Bms, Cms and Rms hold the sums of columns 6 to 9 for budget
			// plus change, cost and remaining. Each is reset to 0 before use.
			decimal Bms, Cms, Rms;
			string strdbColumns1;
			string strFilter1;
			string guids;
			string[] budgetGuids;
			string[] costGuids;
			// sA1, tmpTL1 and ErrRpt collect one "+" term per printed code for cost types 1 to 5,
			// from the budget, cost and remaining lines respectively. Each term is a GUID wrapped
			// in CHR167. Index 0 is never written.
			string[] sA1 = {"", "", "", "", "", ""};
			string[] ErrRpt = {"", "", "", "", "", ""};
			string[] tmpTL1 = {"", "", "", "", "", ""};
			string Des;
			int i1;
			int i, i2, i3, i4, i5;

			Grt = new decimal[11];
			// Rows run to NumCde so that a 1-based code position can be used directly as the row
			// index. The 10 columns are the total (0), types 1 to 5, and extra types 6 to 9, all
			// starting at zero.
			Bdg = new decimal[NumCde + 1, 10];
			Chg = new decimal[NumCde + 1, 10];
			Cst = new decimal[NumCde + 1, 10];

			Bms = new decimal();
			Cms = new decimal();
			Rms = new decimal();
			// Pgr becomes true once any printed code has a nonzero sum in columns 6 to 9. At the
			// end it decides whether the two extra closing lines are written.
			bool Pgr = false;
			string strdbColumns = string.Empty;

			// The loop below only reads Cst, Bdg and Chg, so these three reads must run before it.
			Job_Summary_RedCst(connection, CstSql, Cst, CdeNum, NumCde);
			Job_Summary_RedBgt(connection, BdgSql, Bdg, CdeNum, NumCde);
			Job_Summary_RedCgt(connection, ChgSql, Chg, CdeNum, NumCde);

			// Positions go from 1 to CdeCnt. A CdeCnt larger than NumCde would index past the
			// amount arrays.
			for (int CdeCount = 1; CdeCount <= CdeCnt; CdeCount++)
			{
                // A code is printed in two cases. With RptCk2 = 0, any nonzero cost, budget or
                // change total qualifies. With RptCk2 = 1, the cost total must exceed budget plus
                // change. For example, cost 1,200 against budget 1,000 plus change 100 is printed
                // under RptCk2 = 1. Any other RptCk2 value prints no code blocks.
                decimal tmpCostCodeNO = CdeNum[CdeCount];

				//Code based tests
				if ((RptCk2 == 0 && (Math.Abs(Cst[CdeCount, 0]) > 0 || Math.Abs(Bdg[CdeCount, 0]) > 0 || Math.Abs(Chg[CdeCount, 0]) > 0)) ||
					(RptCk2 == 1 && Cst[CdeCount, 0] > (Bdg[CdeCount, 0] + Chg[CdeCount, 0])))
				{
	                // A code number of zero or below gives an empty label. Otherwise the label is
	                // the number with three decimals, then " - " and the code name.
	                if (tmpCostCodeNO > 0)
	                {
	                    St[1] = tmpCostCodeNO.ToString("##############0.000") + " - " + CdeNme[CdeCount];
	                }
					else
					{
						St[1] = "";
					}

					// Called with the line list "1,2,3,4" and the current header before any line
					// of the code block is written.
					ZalriRix.ReportManager.ReportUtilities.Rpt_Wid_Orp(connection, "1,2,3,4", RptLns, RptHdr, ref DtlTxt, ref TxtHgt);
                  
                    // Writes the code label line, for which only St[1] has been set.
                    ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(connection, "acrinv*cstcde", RptLns[1], St, ref DtlTxt, ref TxtHgt, ref RptHdr);
					if (RptCk1 == 0)
					{
						// With RptCk1 = 0, the rows just added to DtlTxt are linked to the cost
						// code record by its recnum.
						detailRows = ZalriRix.ReportManager.ReportUtilities.GetBottomDetailRows(RptLns[1] + GlobalValues.CrtLnf, DtlTxt, ref rowNumber);
						ZalriRix.ReportManager.ReportUtilities.CodedReportMiracleWorker(RptLns[1], detailRows, mDrillDownController,
							ref rowNumber, "cstcde.recnum", "acrinv*cstcde", "", "");
					}
					//Copy to String
					for (int i_1 = 1; i_1 <= 5; i_1++)
					{
						// Each budget field is budget plus change for one type. For example, Bdg
						// 100 and Chg 20 in column 1 give St[1] = 120.
						St[i_1] = ZalriRix.StringUtilities.MBString.Str_Fmt_Num(Bdg[CdeCount, i_1] + Chg[CdeCount, i_1]); 
					}
					Bms = 0;
					// Types 6 to 9 have no field of their own, so their sum is added into the
					// type-5 field. St[5] is parsed back and reformatted: a field showing 50 with
					// Bms = 7 becomes 57.
					for (int i_2 = 6; i_2 <= 9; i_2++)
					{
						Bms = Bms + Bdg[CdeCount, i_2] + Chg[CdeCount, i_2];
					}
					if (Bms != 0)
					{

						St[5] = ZalriRix.StringUtilities.MBString.Str_Fmt_Num(MBString.Str_Num_Val(St[5]) + Bms);
						Pgr = true;
					}
					// St[6] is taken from column 0 and is not recomputed from St[1..5].
					St[6] = ZalriRix.StringUtilities.MBString.Str_Fmt_Num(Bdg[CdeCount, 0] + Chg[CdeCount, 0]);
                    //Report the Budget

                    strdbColumns1 = "acrinv*budttl" + GlobalValues.CHR164 + GlobalValues.CHR167 + "acrinv*budmat" + GlobalValues.CHR167 + "+" + GlobalValues.CHR167 + "acrinv*budlab" + GlobalValues.CHR167 + "+";
					// The total column's formula is budttl = budmat + budlab + budeqp + budsub +
					// budoth. The target name is followed by CHR164, and each operand is wrapped
					// in CHR167.
					strdbColumns1 = strdbColumns1 + GlobalValues.CHR167 + "acrinv*budeqp" + GlobalValues.CHR167 + "+" + GlobalValues.CHR167 + "acrinv*budsub" + GlobalValues.CHR167 + "+" + GlobalValues.CHR167 + "acrinv*budoth" + GlobalValues.CHR167;
					ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(connection, "acrinv*budmat,acrinv*budlab,acrinv*budeqp,acrinv*budsub,acrinv*budoth,acrinv*budttl", RptLns[2], St, ref DtlTxt, ref TxtHgt, ref RptHdr, "acrinv*budmat,acrinv*budlab,acrinv*budeqp,acrinv*budsub,acrinv*budoth,acrinv*budttl", strdbColumns1);
					budgetGuids = new string[] {"", "", "", "", "", ""};
					// The GUIDs are read right after the line is printed so that the six values
					// belong to its six columns. Only the first five, the type columns, are kept,
					// at indexes 1 to 5.
					guids = ZalriRix.ReportManager.ReportUtilities.GetLastReportGUIDs(6);
					for (i1 = 1; i1 <= 5; i1++)
					{
						budgetGuids[i1] = MBString.Str_Nxt_Stx(ref guids, ",");
						// Appending here builds the grand-total budget formula across codes. After
						// codes A and B, sA1[1] holds "+" gA "+" gB, with each GUID wrapped in
						// CHR167.
						sA1[i1] = sA1[i1] + "+" + GlobalValues.CHR167 + budgetGuids[i1] + GlobalValues.CHR167;						
					}
					if (RptCk1 == 0)
					{
						detailRows = ZalriRix.ReportManager.ReportUtilities.GetBottomDetailRows(RptLns[2] + GlobalValues.CrtLnf, DtlTxt, ref rowNumber);
                        // There is one drill-down per cost type. Each covers this job's budget
                        // lines for this code, with sbcgln.csttyp 1 to 5 matching budmat, budlab,
                        // budeqp, budsub and budoth. The phase criteria is ANDed on only when it
                        // is non-empty.
                        strFilter1 = "bdglin.recnum = " + Job + " And bdglin.cstcde = " + CdeNum[CdeCount] + " And sbcgln.csttyp = 1";
                        if (strBudgetPhaseCriteria.Length > 0)
                            strFilter1 = strFilter1 + " And " + strBudgetPhaseCriteria;

						ZalriRix.ReportManager.ReportUtilities.CodedReportMiracleWorker(RptLns[2], detailRows, mDrillDownController,
							ref rowNumber, "", "acrinv*budmat", "70000001.RPF", strFilter1, true);
                        
                        strFilter1 = "bdglin.recnum = " + Job + " And bdglin.cstcde = " + CdeNum[CdeCount] + " And sbcgln.csttyp = 2";
                        if (strBudgetPhaseCriteria.Length > 0)
                            strFilter1 = strFilter1 + " And " + strBudgetPhaseCriteria;

						ZalriRix.ReportManager.ReportUtilities.CodedReportMiracleWorker(RptLns[2], detailRows, mDrillDownController,
							ref rowNumber, "", "acrinv*budlab", "70000001.RPF", strFilter1, true);

                        strFilter1 = "bdglin.recnum = " + Job + " And bdglin.cstcde = " + CdeNum[CdeCount] + " And sbcgln.csttyp = 3";
                        if (strBudgetPhaseCriteria.Length > 0)
                            strFilter1 = strFilter1 + " And " + strBudgetPhaseCriteria;

						ZalriRix.ReportManager.ReportUtilities.CodedReportMiracleWorker(RptLns[2], detailRows, mDrillDownController,
							ref rowNumber, "", "acrinv*budeqp", "70000001.RPF", strFilter1, true);

                        strFilter1 = "bdglin.recnum = " + Job + " And bdglin.cstcde = " + CdeNum[CdeCount] + " And sbcgln.csttyp = 4";
                        if (strBudgetPhaseCriteria.Length > 0)
                            strFilter1 = strFilter1 + " And " + strBudgetPhaseCriteria;

						ZalriRix.ReportManager.ReportUtilities.CodedReportMiracleWorker(RptLns[2], detailRows, mDrillDownController,
							ref rowNumber, "", "acrinv*budsub", "70000001.RPF", strFilter1, true);

                        strFilter1 = "bdglin.recnum = " + Job + " And bdglin.cstcde = " + CdeNum[CdeCount] + " And sbcgln.csttyp = 5";
                        if (strBudgetPhaseCriteria.Length > 0)
                            strFilter1 = strFilter1 + " And " + strBudgetPhaseCriteria;

						ZalriRix.ReportManager.ReportUtilities.CodedReportMiracleWorker(RptLns[2], detailRows, mDrillDownController,
							ref rowNumber, "", "acrinv*budoth", "70000001.RPF", strFilter1, true);
					}
					//Copy to String
					for (int i_3 = 1; i_3 <= 5; i_3++)
					{
						// The cost line shows Cst alone for each type. The type-5 fold below
						// follows the same steps as for the budget.
						St[i_3] = ZalriRix.StringUtilities.MBString.Str_Fmt_Num(Cst[CdeCount, i_3]);
					}
					Cms = 0;
					for (int i_4 = 6; i_4 <= 9; i_4++)
					{
						Cms = Cms + Cst[CdeCount, i_4];
					}
					if (Cms != 0)
					{
						St[5] = ZalriRix.StringUtilities.MBString.Str_Fmt_Num(ZalriRix.StringUtilities.MBString.Str_Num_Val(St[5]) + Cms);
						Pgr = true;
					}
					// St[6] on the cost line is this code's column 0 cost total.
					St[6] = ZalriRix.StringUtilities.MBString.Str_Fmt_Num(Cst[CdeCount, 0]);
                    // Report the Costs

                    strdbColumns1 = "acrinv*cstttl" + GlobalValues.CHR164 + GlobalValues.CHR167 + "acrinv*cstmat" + GlobalValues.CHR167 + "+" + GlobalValues.CHR167 + "acrinv*cstlab" + GlobalValues.CHR167 + "+";
					// The cost total formula has the same shape as the budget one: cstttl = cstmat
					// + cstlab + csteqp + cstsub + cstoth.
					strdbColumns1 = strdbColumns1 + GlobalValues.CHR167 + "acrinv*csteqp" + GlobalValues.CHR167 + "+" + GlobalValues.CHR167 + "acrinv*cstsub" + GlobalValues.CHR167 + "+" + GlobalValues.CHR167 + "acrinv*cstoth" + GlobalValues.CHR167;
					ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(connection, "acrinv*cstmat,acrinv*cstlab,acrinv*csteqp,acrinv*cstsub,acrinv*cstoth,acrinv*cstttl", RptLns[3], St, ref DtlTxt, ref TxtHgt, ref RptHdr, "acrinv*cstmat,acrinv*cstlab,acrinv*csteqp,acrinv*cstsub,acrinv*cstoth,acrinv*cstttl", strdbColumns1);
					costGuids = new string[] {"", "", "", "", "", ""};
					guids = ZalriRix.ReportManager.ReportUtilities.GetLastReportGUIDs(6);
					for (i2 = 1; i2 <= 5; i2++)
					{
						// costGuids must stay paired with budgetGuids from the same code, because
						// the remaining line's formulas below subtract one from the other.
						costGuids[i2] = MBString.Str_Nxt_Stx(ref guids, ",");
						tmpTL1[i2] = tmpTL1[i2] + "+" + GlobalValues.CHR167 + costGuids[i2] + GlobalValues.CHR167;
					}
					if (RptCk1 == 0)
					{
						detailRows = ZalriRix.ReportManager.ReportUtilities.GetBottomDetailRows(RptLns[3] + GlobalValues.CrtLnf, DtlTxt, ref rowNumber);
						// Cost drill-downs use jobcst rows with status 1. The fifth uses csttyp
						// Between 5 And 9, so "other" covers the same types that the fold places
						// in the type-5 field.
						strFilter1 = "jobcst.jobnum = " + Job + " And jobcst.cstcde = " + CdeNum[CdeCount] + " And jobcst.status = 1 And jobcst.csttyp = 1";
						if (strCostsPhaseCriteria.Length > 0)
							strFilter1 = strFilter1 + " And " + strCostsPhaseCriteria;

						ZalriRix.ReportManager.ReportUtilities.CodedReportMiracleWorker(RptLns[3], detailRows, mDrillDownController,
							ref rowNumber, "", "acrinv*cstmat", "06010221.RPF", strFilter1, true);

						strFilter1 = "jobcst.jobnum = " + Job + " And jobcst.cstcde = " + CdeNum[CdeCount] + " And jobcst.status = 1 And jobcst.csttyp = 2";
						if (strCostsPhaseCriteria.Length > 0)
							strFilter1 = strFilter1 + " And " + strCostsPhaseCriteria;

						ZalriRix.ReportManager.ReportUtilities.CodedReportMiracleWorker(RptLns[3], detailRows, mDrillDownController,
							ref rowNumber, "", "acrinv*cstlab", "06010221.RPF", strFilter1, true);

						strFilter1 = "jobcst.jobnum = " + Job + " And jobcst.cstcde = " + CdeNum[CdeCount] + " And jobcst.status = 1 And jobcst.csttyp = 3";
						if (strCostsPhaseCriteria.Length > 0)
							strFilter1 = strFilter1 + " And " + strCostsPhaseCriteria;

						ZalriRix.ReportManager.ReportUtilities.CodedReportMiracleWorker(RptLns[3], detailRows, mDrillDownController,
							ref rowNumber, "", "acrinv*csteqp", "06010221.RPF", strFilter1, true);

						strFilter1 = "jobcst.jobnum = " + Job + " And jobcst.cstcde = " + CdeNum[CdeCount] + " And jobcst.status = 1 And jobcst.csttyp = 4";
						if (strCostsPhaseCriteria.Length > 0)
							strFilter1 = strFilter1 + " And " + strCostsPhaseCriteria;

						ZalriRix.ReportManager.ReportUtilities.CodedReportMiracleWorker(RptLns[3], detailRows, mDrillDownController,
							ref rowNumber, "", "acrinv*cstsub", "06010221.RPF", strFilter1, true);

						strFilter1 = "jobcst.jobnum = " + Job + " And jobcst.cstcde = " + CdeNum[CdeCount] + " And jobcst.status = 1 And jobcst.csttyp Between 5 And 9";
						if (strCostsPhaseCriteria.Length > 0)
							strFilter1 = strFilter1 + " And " + strCostsPhaseCriteria;

						ZalriRix.ReportManager.ReportUtilities.CodedReportMiracleWorker(RptLns[3], detailRows, mDrillDownController,
							ref rowNumber, "", "acrinv*cstoth", "06010221.RPF", strFilter1, true);

					}
					//Copy to String
					for (int i_5 = 1; i_5 <= 5; i_5++)
					{
						// Remaining for each type is budget plus change minus cost. For example,
						// 100 + 20 - 90 gives 30, and a cost overrun gives a negative field.
						St[i_5] = ZalriRix.StringUtilities.MBString.Str_Fmt_Num(Bdg[CdeCount, i_5] + Chg[CdeCount, i_5] - Cst[CdeCount, i_5]);
					}
					Rms = 0;
					for (int i_6 = 6; i_6 <= 9; i_6++)
					{
						Rms = Rms + Bdg[CdeCount, i_6] + Chg[CdeCount, i_6] - Cst[CdeCount, i_6];
					}
					if (Rms != 0)
					{
						St[5] = ZalriRix.StringUtilities.MBString.Str_Fmt_Num(Rms + ZalriRix.StringUtilities.MBString.Str_Num_Val(St[5]));
						Pgr = true;
					}
					// St[6] is the remaining total computed from column 0.
					St[6] = ZalriRix.StringUtilities.MBString.Str_Fmt_Num(Bdg[CdeCount, 0] + Chg[CdeCount, 0] - Cst[CdeCount, 0]);
                    // Report Net

					for (i3 = 1; i3 < 6; i3++)
					{
						switch (i3)
						{
							case 1:
								strdbColumns1 = "acrinv*rmnmat" + GlobalValues.CHR164;
								break;
							case 2:
								strdbColumns1 = strdbColumns1 + GlobalValues.CHR177 + "acrinv*rmnlab" + GlobalValues.CHR164;
								break;
							case 3:
								strdbColumns1 = strdbColumns1 + GlobalValues.CHR177 + "acrinv*rmneqp" + GlobalValues.CHR164;
								break;
							case 4:
								strdbColumns1 = strdbColumns1 + GlobalValues.CHR177 + "acrinv*rmnsub" + GlobalValues.CHR164;
								break;
							case 5:
								strdbColumns1 = strdbColumns1 + GlobalValues.CHR177 + "acrinv*rmnoth" + GlobalValues.CHR164;
								break;
						}
						strdbColumns1 = strdbColumns1 + GlobalValues.CHR167 + budgetGuids[i3] + GlobalValues.CHR167 + "-" + GlobalValues.CHR167 + costGuids[i3] + GlobalValues.CHR167;
					}
					// The total remaining column adds the five remaining type columns, the same
					// way the budget and cost totals are built.
					strdbColumns1 = strdbColumns1 + GlobalValues.CHR177 + "acrinv*rmnttl" + GlobalValues.CHR164 + GlobalValues.CHR167 + "acrinv*rmnmat" + GlobalValues.CHR167 + "+" + GlobalValues.CHR167 + "acrinv*rmnlab" + GlobalValues.CHR167 + "+";
					strdbColumns1 = strdbColumns1 + GlobalValues.CHR167 + "acrinv*rmneqp" + GlobalValues.CHR167 + "+" + GlobalValues.CHR167 + "acrinv*rmnsub" + GlobalValues.CHR167 + "+" + GlobalValues.CHR167 + "acrinv*rmnoth" + GlobalValues.CHR167;

					ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(connection, "acrinv*rmnmat,acrinv*rmnlab,acrinv*rmneqp,acrinv*rmnsub,acrinv*rmnoth,acrinv*rmnttl", RptLns[4], St, ref DtlTxt, ref TxtHgt, ref RptHdr, "acrinv*rmnmat,acrinv*rmnlab,acrinv*rmneqp,acrinv*rmnsub,acrinv*rmnoth,acrinv*rmnttl", strdbColumns1);
					// The remaining line's GUIDs go into ErrRpt for the grand-total remaining
					// formula.
					guids = ZalriRix.ReportManager.ReportUtilities.GetLastReportGUIDs(6);
					for (i4 = 1; i4 <= 5; i4++)
					{
						ErrRpt[i4] = ErrRpt[i4] + "+" + GlobalValues.CHR167 + MBString.Str_Nxt_Stx(ref guids, ",") + GlobalValues.CHR167;
					}

					// TtlCtc accumulates budget plus change and TtlCss accumulates cost, per type
					// at indexes 1 to 5 and overall at index 6. Values the caller passes in carry
					// into the printed totals.
					for (i5 = 1; i5 <= 5; i5++)
					{
						TtlCtc[i5] = TtlCtc[i5] + Bdg[CdeCount, i5] + Chg[CdeCount, i5];
						TtlCss[i5] = TtlCss[i5] + Cst[CdeCount, i5];
						TtlCtc[6] = TtlCtc[6] + Bdg[CdeCount, i5] + Chg[CdeCount, i5];
						TtlCss[6] = TtlCss[6] + Cst[CdeCount, i5];
						// On the last type, the extra-type sums are added to type 5 and to the
						// overall total, matching the printed fields. No remaining total is kept
						// here; the remaining totals are later derived as TtlCtc minus TtlCss.
						if (i5 == 5)
						{
							TtlCtc[i5] = TtlCtc[i5] + Bms;
							TtlCss[i5] = TtlCss[i5] + Cms;
							TtlCtc[6] = TtlCtc[6] + Bms;
							TtlCss[6] = TtlCss[6] + Cms;
						}
					}
					// RptLns[5] closes each code block and is written with whatever St currently
					// holds.
					ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(connection, "", RptLns[5], St, ref DtlTxt, ref TxtHgt, ref RptHdr);
				}
			}
			ZalriRix.ReportManager.ReportUtilities.Rpt_Wid_Orp(connection, "6,7,2,3,4", RptLns, RptHdr, ref DtlTxt, ref TxtHgt);
			ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(connection, "", RptLns[6], St, ref DtlTxt, ref TxtHgt, ref RptHdr);
			ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(connection, "", RptLns[7], St, ref DtlTxt, ref TxtHgt, ref RptHdr);

			//Copy to String
			for (i = 1; i <= 5; i++)
			{
				St[i] = ZalriRix.StringUtilities.MBString.Str_Fmt_Num(TtlCtc[i]);
			}
			// The total field uses Str_Fmt_Cur, while the type fields use Str_Fmt_Num.
			St[6] = ZalriRix.StringUtilities.MBString.Str_Fmt_Cur(TtlCtc[6]);

			strdbColumns = string.Empty;
			// Each total budget type column sums every printed code's budget GUID for that type
			// from sA1. With two codes, budmat becomes budmat, then CHR164, then "+" g1 "+" g2. If
			// no code was printed, each type carries only its name and CHR164.
			for (int i_1 = 1; i_1 < 6; i_1++)
			{
				switch (i_1)
				{
					case 1:
						strdbColumns = "acrinv*budmat" + GlobalValues.CHR164;
						break;
					case 2:
						strdbColumns = strdbColumns + GlobalValues.CHR177 + "acrinv*budlab" + GlobalValues.CHR164;
						break;
					case 3:
						strdbColumns = strdbColumns + GlobalValues.CHR177 + "acrinv*budeqp" + GlobalValues.CHR164;
						break;
					case 4:
						strdbColumns = strdbColumns + GlobalValues.CHR177 + "acrinv*budsub" + GlobalValues.CHR164;
						break;
					case 5:
						strdbColumns = strdbColumns + GlobalValues.CHR177 + "acrinv*budoth" + GlobalValues.CHR164;
						break;
				}
				strdbColumns = strdbColumns + sA1[i_1];
			}
			strdbColumns = strdbColumns + GlobalValues.CHR177 + "acrinv*budttl" + GlobalValues.CHR164 + GlobalValues.CHR167 + "acrinv*budmat" + GlobalValues.CHR167 + "+" + GlobalValues.CHR167 + "acrinv*budlab" + GlobalValues.CHR167 + "+";
			strdbColumns = strdbColumns + GlobalValues.CHR167 + "acrinv*budeqp" + GlobalValues.CHR167 + "+" + GlobalValues.CHR167 + "acrinv*budsub" + GlobalValues.CHR167 + "+" + GlobalValues.CHR167 + "acrinv*budoth" + GlobalValues.CHR167;
			// Writes the total budget line, which is RptLns[2] again but with the cross-code
			// formula.
			ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(connection, "acrinv*budmat,acrinv*budlab,acrinv*budeqp,acrinv*budsub,acrinv*budoth,acrinv*budttl", RptLns[2], St, ref DtlTxt, ref TxtHgt, ref RptHdr, "acrinv*budmat,acrinv*budlab,acrinv*budeqp,acrinv*budsub,acrinv*budoth,acrinv*budttl", strdbColumns);
			for (int i_2 = 1; i_2 <= 5; i_2++)
			{
				// The cost totals come only from TtlCss, so they include any amounts the caller
				// passed in.
				St[i_2] = ZalriRix.StringUtilities.MBString.Str_Fmt_Num(TtlCss[i_2]);
			}
			St[6] = ZalriRix.StringUtilities.MBString.Str_Fmt_Cur(TtlCss[6]);

			// Des is rebuilt from empty for the cost totals, with tmpTL1 supplying the per-code
			// cost GUIDs.
			Des = string.Empty;
			for (i1 = 1; i1 < 6; i1++)
			{
				switch (i1)
				{
					case 1:
						Des = "acrinv*cstmat" + GlobalValues.CHR164;
						break;
					case 2:
						Des = Des + GlobalValues.CHR177 + "acrinv*cstlab" + GlobalValues.CHR164;
						break;
					case 3:
						Des = Des + GlobalValues.CHR177 + "acrinv*csteqp" + GlobalValues.CHR164;
						break;
					case 4:
						Des = Des + GlobalValues.CHR177 + "acrinv*cstsub" + GlobalValues.CHR164;
						break;
					case 5:
						Des = Des + GlobalValues.CHR177 + "acrinv*cstoth" + GlobalValues.CHR164;
						break;
				}
				Des = Des + tmpTL1[i1];
			}
			Des = Des + GlobalValues.CHR177 + "acrinv*cstttl" + GlobalValues.CHR164 + GlobalValues.CHR167 + "acrinv*cstmat" + GlobalValues.CHR167 + "+" + GlobalValues.CHR167 + "acrinv*cstlab" + GlobalValues.CHR167 + "+";
			Des = Des + GlobalValues.CHR167 + "acrinv*csteqp" + GlobalValues.CHR167 + "+" + GlobalValues.CHR167 + "acrinv*cstsub" + GlobalValues.CHR167 + "+" + GlobalValues.CHR167 + "acrinv*cstoth" + GlobalValues.CHR167;
			ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(connection, "acrinv*cstmat,acrinv*cstlab,acrinv*csteqp,acrinv*cstsub,acrinv*cstoth,acrinv*cstttl", RptLns[3], St, ref DtlTxt, ref TxtHgt, ref RptHdr, "acrinv*cstmat,acrinv*cstlab,acrinv*csteqp,acrinv*cstsub,acrinv*cstoth,acrinv*cstttl", Des);
			//Copy to String
			for (int i_3 = 1; i_3 <= 5; i_3++)
			{
				// The remaining totals are TtlCtc minus TtlCss for each type. For example, 1,500 -
				// 1,200 gives 300.
				St[i_3] = ZalriRix.StringUtilities.MBString.Str_Fmt_Num(TtlCtc[i_3] - TtlCss[i_3]);
			}
			St[6] = ZalriRix.StringUtilities.MBString.Str_Fmt_Cur(TtlCtc[6] - TtlCss[6]);

			// Des is cleared again so the remaining formula reuses nothing from the cost formula.
			// The terms come from ErrRpt.
			Des = string.Empty;
			for (i1 = 1; i1 < 6; i1++)
			{
				switch (i1)
				{
					case 1:
						Des = "acrinv*rmnmat" + GlobalValues.CHR164;
						break;
					case 2:
						Des = Des + GlobalValues.CHR177 + "acrinv*rmnlab" + GlobalValues.CHR164;
						break;
					case 3:
						Des = Des + GlobalValues.CHR177 + "acrinv*rmneqp" + GlobalValues.CHR164;
						break;
					case 4:
						Des = Des + GlobalValues.CHR177 + "acrinv*rmnsub" + GlobalValues.CHR164;
						break;
					case 5:
						Des = Des + GlobalValues.CHR177 + "acrinv*rmnoth" + GlobalValues.CHR164;
						break;
				}
				Des = Des + ErrRpt[i1];
			}
			Des = Des + GlobalValues.CHR177 + "acrinv*rmnttl" + GlobalValues.CHR164 + GlobalValues.CHR167 + "acrinv*rmnmat" + GlobalValues.CHR167 + "+" + GlobalValues.CHR167 + "acrinv*rmnlab" + GlobalValues.CHR167 + "+";
			Des = Des + GlobalValues.CHR167 + "acrinv*rmneqp" + GlobalValues.CHR167 + "+" + GlobalValues.CHR167 + "acrinv*rmnsub" + GlobalValues.CHR167 + "+" + GlobalValues.CHR167 + "acrinv*rmnoth" + GlobalValues.CHR167;
			ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(connection, "acrinv*rmnmat,acrinv*rmnlab,acrinv*rmneqp,acrinv*rmnsub,acrinv*rmnoth,acrinv*rmnttl", RptLns[4], St, ref DtlTxt, ref TxtHgt, ref RptHdr, "acrinv*rmnmat,acrinv*rmnlab,acrinv*rmneqp,acrinv*rmnsub,acrinv*rmnoth,acrinv*rmnttl", Des);
			if (Pgr)
			{
				ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(connection, "", RptLns[5], St, ref DtlTxt, ref TxtHgt, ref RptHdr);
				ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(connection, "", RptLns[8], St, ref DtlTxt, ref TxtHgt, ref RptHdr);
			}
			// The report is ended with DtlTxt, and TxtHgt is then set back to 0 for the caller.
			ZalriRix.ReportManager.ReportUtilities.Rpt_End_Rpt(connection, ref DtlTxt);
			TxtHgt = 0;
		}
		#endregion
	}
}
