/*
 * Builds a per-phase cost report. For each phase, five result sets ordered by cost code (bdglin,
 * sbcgln, jobcst, pcorln and sbcnln) are merged into one printed row per cost code, followed by
 * phase totals, grand totals and, when RptCk1 is 1, a commitment-source section. Rows come from
 * Dbs_Qry_Fil into result files read with Dbs_Fst_Fil and Dbs_Nxt_Fil, and every printed line goes
 * through Rpt_Usg_Str into RptFil along with the running line count Totlns. Before each query,
 * DataField1[2] and DataField2[2] are pointed at that query's field and Rpt_Whr_Rpt rebuilds
 * WhrClc, so the caller's values are saved first and put back at the end. Amounts build up per
 * cost code, per phase and for the whole report; the first two levels are cleared right after they
 * are printed.
 */
using System;
using System.Windows.Forms;
using System.Runtime;

using ZalriRix.FileUtilities;
using ZalriRix.DB;
using ZalriRix.PrintingUtilities;
using ZalriRix.ReportManager;
using ZalriRix.StringUtilities;
using ZalriRix.DrillDown;
using ZalriRix.DateUtilities;
using ZalriRix.NumberUtilities;
using ZalriRix.PathUtilities;

namespace ZalriRix.Reporting
{
	public partial class ProjectManagementReports
	{
		/// <summary>
		/// RptLns is read from index 1 to 14: 1 for the phase heading, 2 for each cost code row, 3
		/// and 4 for phase totals, 5 before the grand total, 6 after each total block, and 7 to 14
		/// for the optional commitment-source section. Any unexpected exception reaches the caller
		/// as a CustomErrorException.
		/// </summary>
		public static void Rpt06010536(String[] RptLns)
		{
			// Cnt holds the phase cursor's last read result; Cnt1 to Cnt5 hold those of the
			// bdglin, jobcst, pcorln, sbcgln and sbcnln cursors. Nonzero means the matching ...Lin
			// array holds a current row. F and the ...Num variables receive the out value of
			// Dbs_Fst_Fil and are passed back to Dbs_Nxt_Fil for the same file.
			int Cnt = 0, Cnt1 = 0, Cnt2 = 0, Cnt3 = 0, Cnt4 = 0, Cnt5 = 0, F = 0, Retval = 0;
			int Qry_Cnt = 0, Totlns = 0;
			int BdgNum = 0, SbgNum = 0, CstNum = 0, OrdNum = 0, SbcNum = 0;
			int Prd = 0, Yr = 0;
			// C08 is the phase number being reported; it starts at -1 so the first phase row never
			// matches it. Cos_Nxt is the cost code at the head of the cursor being drained, and
			// Cst_Nxt is a cost code's prior plus current actuals.
			decimal C08 = 0, Cnl_Amt = 0, Cos_Nxt = 0, Cst_Nxt = 0;
			// Cst_Sum01 is the cost code chosen for the current merged row. Cst_Sum02 is the phase
			// budget, Cst_Sum03 the report budget and Cst_Sum04 the report commitment.
			decimal Cst_Sum01 = 0, Cst_Sum02 = 0, Cst_Sum03 = 0, Cst_Sum04 = 0;
			// Cst_Sum05 is the cost code's commitment and Cst_Sum06 the phase's. Cst_Sum07,
			// Cst_Sum08 and Cst_Sum09 are prior-period actuals at code, phase and report level.
			decimal Cst_Sum05 = 0, Cst_Sum06 = 0, Cst_Sum07 = 0, Cst_Sum08 = 0, Cst_Sum09 = 0;
			// Current-period actuals at code (Cst_Sum11), phase (Cst_Sum13) and report (Cst_Sum14)
			// level.
			decimal Cst_Sum11 = 0, Cst_Sum13 = 0, Cst_Sum14 = 0;
			// Report-level commitment split by source for the RptCk1 section: sbcnln amounts,
			// sbcgln budgets with a non-blank vndctc, and net pcorln amounts. None of these is
			// ever cleared.
			decimal Cst_Sum95 = 0, Cst_Sum98 = 0, Cst_Sum99 = 0;
			// Phase sums of the values shown in a cost code row's Line[9], Line[12] and Line[13];
			// the next line holds the same three sums for the whole report.
			decimal Cst_Tot3 = 0, Cst_Tot4 = 0, Cst_Tot5 = 0;
			decimal Grd1c02 = 0, Grdc02 = 0, Grdc03 = 0;
			// Sentinel meaning no cost code has been chosen yet in a merge pass, or that a cursor
			// has run out.
			decimal Neg1 = -1;
			decimal Zero = 0;
			// Temp is the cost code's budget from bdglin and sbcgln; Temp2 is its commitment left
			// after actuals.
			decimal Temp = 0, Temp2 = 0;

			string CdsJobnum = "", CdsPhsnum = "";
			bool IgnoreRecord = false, IsPrior = false, IsCurrent = false;
			string Lna = "", LnB = "", Res_Str = "";
			string Templ_Cnt = "", Templ_Udp = "", Templ_Dif = "";
			// Line and every ...Lin array are read from index 1, so each is sized one more than
			// the fields it holds and index 0 stays unused.
			string[] Line = new string[14];
			string[] PhsLin, BdgLin, SbgLin, CstLin, OrdLin, SbcLin;
			string Qry_Fld = "", Qry_Tbl = "", Fld_Clc = "", Whr_Fld = "", Phs_Fld = "";
			string RptFil = "", PhsFil = "", BdgFil = "", SbgFil = "", CstFil = "", OrdFil = "", SbcFil = "";
			string SBIds = "";
			string Sql = "";
			string WhrClc = "";

			try {
				//' Verify the pick fields
				if (StandardReports.Rpt_Vfy_Prd(0) != 0) {

					// A nonzero result from the period check ends the report quietly, before
					// anything in ReportObjects or GlobalValues is changed.
					return;
				}

				//'Verify you last field
				if (ReportObjects.Selection1[2].Trim() == "") {

					PrintingStopLight.IsRed = true;
					// A blank Selection1[2] stops the report here with the stop light red; the
					// data fields have not been overwritten yet, so nothing needs restoring.
					throw new CustomErrorException("Job number is a required entry for this report");

				}


				//' Initialize variables
				RptFil = GlobalValues.RptHdr;
				// Only s is passed by ref below, so the loop wears down this copy and leaves
				// GlobalValues.RptHdr intact for later calls.
				string s = GlobalValues.RptHdr;

				while (s.Length > 0) {
					// Each pass adds the numeric value of what Str_Nxt_Str returns for
					// tab-separated position 3, then calls it again with CrtLnf. The loop relies
					// on these calls shortening s and ends once s is empty.
					Totlns = (int)(Totlns + MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref s, "\t")));
					MBString.Str_Nxt_Str(2, ref s, GlobalValues.CrtLnf);
				}

				int cProd = 0;
				int cYr = 0;

				int financialYear = 0;
				int postedYear = 0;

				//'Get the default dates
				ReportUtilities.GetPeriodAndYearFromCriteria(ReportObjects.PeriodYearSelection1, out cProd, out financialYear);
				// cYr receives the period of the second selection, not a year. It is used only as
				// the second period passed to the range check for current actuals.
				ReportUtilities.GetPeriodAndYearFromCriteria(ReportObjects.PeriodYearSelection2, out cYr, out postedYear);

				// SBIds keeps RepSel as it is now, so that every where clause below is built from
				// this same value.
				SBIds = GlobalValues.RepSel;

				//Free Fields
				CdsJobnum = ReportObjects.DataField1[2];
				// The caller's two field names are saved here and written back at the end, because
				// each query below points both fields at its own column.
				CdsPhsnum = ReportObjects.DataField2[2];
				ReportObjects.DataField1[2] = "jobphs.recnum";
				ReportObjects.DataField2[2] = "jobphs.recnum";

				//Where Part
				ReportUtilities.Rpt_Whr_Rpt("jobphs.recnum", ref WhrClc);

				// This field list is only given to Rpt_Chk_Scr; each query below sets its own
				// Qry_Fld before use.
				Qry_Fld = "jobphs.phsnum,jobphs.phsnme";

				Qry_Fld += ",bdglin.cstcde,bdglin.ttlbdg";
				Qry_Fld += ",sbcgln.cstcde,sbcgln.bdgprc";
				Qry_Fld += ".prmchg.phsnum";

				// Actual issue and returns in Jobcst table
				Qry_Fld += ",jobcst.cstcde,jobcst.actprd,jobcst.cstamt,jobcst.status,jobcst.phsnum";

				// Object Cost, i.e. matched ordered amounts from pcorln table
				Qry_Fld += ",pcorln.cstcde,pcorln.linprc,pcorln.cancel,pcorln.extttl,pchord.status,pchord.phsnum";

				Fld_Clc = StandardReports.Rpt_Fld_Clc();
				Whr_Fld = StandardReports.Rpt_Whr_Fld();
				// The calculated fields and where fields from StandardReports are appended so they
				// are part of the list checked next.
				Qry_Fld = Qry_Fld + Fld_Clc + Whr_Fld;

				// A -1 from the check marks the report red and skips every query and the
				// postamble; the saved field names are still restored afterwards.
				if (StandardReports.Rpt_Chk_Scr(ref Qry_Fld) == -1) {

					PrintingStopLight.IsRed = true;
				} else {

					GlobalValues.RepSel = SBIds;

					//'***********************  Phase Loop  ********************
					//' Repeat all sections for each phase found.
					Phs_Fld = "jobphs.phsnum,jobphs.phsnme";

					// Phases come back ordered by phsnum, so a repeated phase number arrives right
					// after its first row and is caught by the comparison with C08.
					Sql = "Select " + Phs_Fld + " from jobphs Where " + WhrClc + " Order By jobphs.phsnum";

					PhsLin = new string[3];
					Qry_Tbl = "jobphs";
					Qry_Cnt = CBFunctions.Dbs_Qry_Fil("T", Retval, DataFunctions.GetDataPath(), ref Qry_Tbl, ref Sql, ref Phs_Fld, ref PhsFil);

					C08 = -1;
					// With no phase rows, IgnoreRecord and Cnt = 1 force a single pass that prints
					// a "0 None" heading and gathers rows for phase 0. The break at the end of
					// that pass is what stops the loop, because IgnoreRecord stays true.
					if (Qry_Cnt <= 0) {

						IgnoreRecord = true;
						Cnt = 1;
					} else {

						Cnt = DataFunctions.Dbs_Fst_Fil(PhsFil, out F, PhsLin);
					}

					while (Cnt != 0 || IgnoreRecord) {

						// Rows that repeat the previous phase number skip the whole body and only
						// advance the cursor.
						if (MBString.Str_Num_Val(PhsLin[1]) != C08 || IgnoreRecord) {

							//' Handle the case when projobphase has no records
							if (MBString.Str_Num_Val(PhsLin[1]) == Zero || IgnoreRecord) {
								// Phase number 0 and the no-phase case share this heading. C08 = 0
								// then makes every query below select rows with phase 0.
								Line[1] = "0 " + "None";
								ReportUtilities.Rpt_Wid_Orp("1,2", RptLns, GlobalValues.RptHdr, ref RptFil, ref Totlns);
								ReportUtilities.Rpt_Usg_Str("jobphase*phsnme", RptLns[1], Line, ref RptFil, ref Totlns, ref GlobalValues.RptHdr, PageObject.eRowType.eR_PHASE);
								C08 = 0;
							} else {
								//' Concat Line Nos., Short Description, Separated by Spaces
								Line[1] = PhsLin[1].Trim() + " " + PhsLin[2].Trim();
								ReportUtilities.Rpt_Wid_Orp("1,2", RptLns, GlobalValues.RptHdr, ref RptFil, ref Totlns);
								ReportUtilities.Rpt_Usg_Str("jobphase*phsnme", RptLns[1], Line, ref RptFil, ref Totlns, ref GlobalValues.RptHdr, PageObject.eRowType.eR_PHASE);
								C08 = MBString.Str_Num_Val(PhsLin[1]);
							}

							// Each of the five queries repeats one order of steps: point the data
							// fields at its own column, rebuild WhrClc, restore RepSel from SBIds,
							// then build the SQL with or without the extra where clause.
							ReportObjects.DataField1[2] = "bdglin.recnum";
							ReportObjects.DataField2[2] = "bdglin.recnum";

							//Where Part
							ReportUtilities.Rpt_Whr_Rpt("bdglin.recnum", ref WhrClc);

							GlobalValues.RepSel = SBIds;

							// BUDGET LINE QUERY
							//'   Get Information from Budget Line
							//'   Get the first budget record
							Qry_Fld = "bdglin.cstcde,bdglin.ttlbdg";


							if (WhrClc != "") {

								// Only codes above zero are read from BdgLin, so no budget code
								// can equal the -1 sentinel used in the merge.
								Sql = "Select " + Qry_Fld + " " + "From BdgLin Where CstCde > 0 And " + WhrClc + " And phsnum = " + Convert.ToString(C08) + " Order By CstCde";
							} else {

								Sql = "Select " + Qry_Fld + " " + "From BdgLin Where CstCde > 0 And phsnum = " + Convert.ToString(C08) + " Order By CstCde";

							}

							BdgLin = new string[3];
							BdgFil = "";
							Qry_Tbl = "bdglin";
							Qry_Cnt = CBFunctions.Dbs_Qry_Fil("T", Retval, DataFunctions.GetDataPath(), ref Qry_Tbl, ref Sql, ref Qry_Fld, ref BdgFil);
							// Counters need no reset when a query is empty. They start at zero and
							// the merge loop ends only once all five are zero, so a query with no
							// rows leaves its counter at zero.
							if (Qry_Cnt > 0) {
								Cnt1 = DataFunctions.Dbs_Fst_Fil(BdgFil, out BdgNum, BdgLin);
							}

							//' SBcGLN QUERY
							//'   Get Information from SubContracts Budget
							//'   Get the first Subcontract Budget record
							ReportObjects.DataField1[2] = "prmchg.jobnum";
							ReportObjects.DataField2[2] = "prmchg.jobnum";

							//Where Part
							ReportUtilities.Rpt_Whr_Rpt("prmchg.jobnum", ref WhrClc);

							GlobalValues.RepSel = SBIds;

							Qry_Fld = "sbcgln.cstcde,sbcgln.bdgprc,sbcgln.vndctc";

							if (WhrClc != "") {

								// Only prmchg rows with status 1 for this phase are read. The
								// third field, vndctc, decides below whether a budget also counts
								// as commitment.
								Sql = "Select " + "sbcgln.cstcde,sbcgln.bdgprc," + "sbcgln" + ".vndctc From sbcgln" + ",prmchg" + ",sbcgln " + "Inner Join prmchg On sbcgln.recnum = prmchg.recnum " + 
									"Where prmchg.status = 1 And prmchg.PhsNum = " + Convert.ToString(C08) + " And " + WhrClc + " " + "Order By sbcgln.cstcde";
							} else {

								Sql = "Select " + "sbcgln.cstcde,sbcgln.bdgprc," + "sbcgln" + ".vndctc From sbcgln" + ",prmchg" + ",sbcgln " + "Inner Join prmchg On sbcgln.recnum = prmchg.recnum " + 
									"Where prmchg.status = 1 And prmchg.PhsNum = " + Convert.ToString(C08) + " " + "Order By sbcgln.cstcde";
							}

							SbgLin = new string[4];
							SbgFil = "";
							Qry_Tbl = "sbcgln";
							Qry_Cnt = CBFunctions.Dbs_Qry_Fil("T", Retval, DataFunctions.GetDataPath(), ref Qry_Tbl, ref Sql, ref Qry_Fld, ref SbgFil);
							if (Qry_Cnt > 0) {
								Cnt4 = DataFunctions.Dbs_Fst_Fil(SbgFil, out SbgNum, SbgLin);
							}

							ReportObjects.DataField1[2] = "jobcst.jobnum";
							ReportObjects.DataField2[2] = "jobcst.jobnum";

							//Where Part
							ReportUtilities.Rpt_Whr_Rpt("jobcst.jobnum", ref WhrClc);

							GlobalValues.RepSel = SBIds;

							Qry_Fld = "jobcst.cstcde,jobcst.actprd,jobcst.cstamt,jobcst.postyr";

							if (WhrClc != "") {

								// Only status 1 jobcst rows are read; actprd and postyr decide
								// below whether each cost is prior, current or left out.
								Sql = "Select " + Qry_Fld + " " + "From jobcst Where status = 1 And PhsNum = " + Convert.ToString(C08) + " And " + WhrClc + " " + "Order By CstCde";
							} else {

								Sql = "Select " + Qry_Fld + " " + "From jobcst Where status = 1 And PhsNum = " + Convert.ToString(C08) + " " + "Order By CstCde";

							}

							CstLin = new string[5];
							CstFil = "";
							Qry_Tbl = "jobcst";
							Qry_Cnt = CBFunctions.Dbs_Qry_Fil("T", Retval, DataFunctions.GetDataPath(), ref Qry_Tbl, ref Sql, ref Qry_Fld, ref CstFil);
							if (Qry_Cnt > 0) {
								Cnt2 = DataFunctions.Dbs_Fst_Fil(CstFil, out CstNum, CstLin);
							}

							//' Materials Matched Committments Query
							//' Get the first ordered record
							ReportObjects.DataField1[2] = "pchord.jobnum";
							ReportObjects.DataField2[2] = "pchord.jobnum";

							//Where Part
							ReportUtilities.Rpt_Whr_Rpt("pchord.jobnum", ref WhrClc);
							GlobalValues.RepSel = SBIds;

							Qry_Fld = "pcorln.cstcde,pcorln.linprc,pcorln.cancel,pcorln.extttl";

							if (WhrClc != "") {

								// Lines whose pchord status is 1 or 4 for this phase are read.
								Sql = "Select " + Qry_Fld + " " + "From pcorln,pchord,pcorln " + "Inner Join pchord On pcorln.recnum = pchord.recnum " + 
									"Where (pchord.status = 1 or pchord.status = 4) And pchord.phsnum = " + Convert.ToString(C08) + " And " + WhrClc + " " + 
									"Order By pcorln.cstcde";
							} else {

								Sql = "Select " + Qry_Fld + " " + "From pcorln,pchord,pcorln " + "Inner Join pchord On pcorln.recnum = pchord.recnum " + 
									"Where (pchord.status = 1 or pchord.status = 4) And pchord.phsnum = " + Convert.ToString(C08) + " " + "Order By pcorln.cstcde";
							}

							OrdLin = new string[5];
							OrdFil = "";
							Qry_Tbl = "pcorln";
							Qry_Cnt = CBFunctions.Dbs_Qry_Fil("T", Retval, DataFunctions.GetDataPath(), ref Qry_Tbl, ref Sql, ref Qry_Fld, ref OrdFil);
							if (Qry_Cnt > 0) {
								Cnt3 = DataFunctions.Dbs_Fst_Fil(OrdFil, out OrdNum, OrdLin);
							}

							ReportObjects.DataField1[2] = "subcon.jobnum";
							ReportObjects.DataField2[2] = "subcon.jobnum";

							//Where Part
							ReportUtilities.Rpt_Whr_Rpt("subcon.jobnum", ref WhrClc);
							GlobalValues.RepSel = SBIds;

							Qry_Fld = "sbcnln.cstcde,sbcnln.amount";

							if (WhrClc != "") {

								// Only subcon rows with status above 2 for this phase contribute
								// lines.
								Sql = "Select " + Qry_Fld + " " + "From sbcnln,subcon,sbcnln " + "Inner Join subcon On sbcnln.recnum = subcon.recnum " + 
									"Where subcon.status > 2 And subcon.phsnum = " + Convert.ToString(C08) + " And " + WhrClc + " " + 
									"Order By sbcnln.cstcde";
							} else {

								Sql = "Select " + Qry_Fld + " " + "From sbcnln,subcon,sbcnln " + "Inner Join subcon On sbcnln.recnum = subcon.recnum " + 
									"Where subcon.status > 2 And subcon.phsnum = " + Convert.ToString(C08) + " " + 
									"Order By sbcnln.cstcde";
							}

							SbcLin = new string[3];
							SbcFil = "";
							Qry_Tbl = "sbcnln";
							Qry_Cnt = CBFunctions.Dbs_Qry_Fil("T", Retval, DataFunctions.GetDataPath(), ref Qry_Tbl, ref Sql, ref Qry_Fld, ref SbcFil);
							if (Qry_Cnt > 0) {
								Cnt5 = DataFunctions.Dbs_Fst_Fil(SbcFil, out SbcNum, SbcLin);
							}

							//'
							//' GET STARTED HERE
							//'
							while (Cnt1 != 0 || Cnt4 != 0 || Cnt2 != 0 || Cnt3 != 0 || Cnt5 != 0) {

								//' New Code Number found in bdglin
								if (Cnt1 != 0) {
									// Each pass of the enclosing loop picks the smallest head code
									// among cursors that still have rows, drains every row with
									// that code from each cursor, and prints one line. For
									// example, bdglin codes 100 and 200 with jobcst codes 50 and
									// 100 give passes for 50 (jobcst only), 100 (both) and 200
									// (bdglin only).
									Cst_Sum01 = MBString.Str_Num_Val(BdgLin[1]);
								} else {
									// With no budget row left, Neg1 lets the first active cursor
									// below take the code unconditionally.
									Cst_Sum01 = Neg1;
								}

								//' New Code Number found in sbc -> sbcgln
								if (Cnt4 != 0) {

									// A lower code from this cursor replaces the candidate, so
									// after the five checks Cst_Sum01 is the minimum across active
									// cursors.
									if (Cst_Sum01 == Neg1 || MBString.Str_Num_Val(SbgLin[1]) < Cst_Sum01) {
										Cst_Sum01 = MBString.Str_Num_Val(SbgLin[1]);
									}
								}

								//' New Code Number found in actual -> jobcst
								if (Cnt2 != 0) {

									if (Cst_Sum01 == Neg1 || MBString.Str_Num_Val(CstLin[1]) < Cst_Sum01) {
										Cst_Sum01 = MBString.Str_Num_Val(CstLin[1]);
									}
								}

								//' New Code Number found in orders -> pcorln
								if (Cnt3 != 0) {

									if (Cst_Sum01 == Neg1 || MBString.Str_Num_Val(OrdLin[1]) < Cst_Sum01) {
										Cst_Sum01 = MBString.Str_Num_Val(OrdLin[1]);
									}
								}

								//' New Code Number found in subcontracts -> sbcnln
								if (Cnt5 != 0) {
									if (Cst_Sum01 == Neg1 || MBString.Str_Num_Val(SbcLin[1]) < Cst_Sum01) {
										Cst_Sum01 = MBString.Str_Num_Val(SbcLin[1]);
									}
								}

								//' Flush out all other sbcgln code numbers to get totals
								if (Cnt4 != 0) {
									// A cursor whose head code is larger than Cst_Sum01 is left
									// untouched until a later pass.
									Cos_Nxt = MBString.Str_Num_Val(SbgLin[1]);

									while (Cos_Nxt == Cst_Sum01) {
										// The sbcgln budget goes into the code, report and phase
										// budgets. When vndctc is non-blank, the same amount also
										// counts as commitment at code, report and phase level and
										// in Cst_Sum98.
										Temp += MBString.Str_Num_Val(SbgLin[2]);
										Cst_Sum03 += MBString.Str_Num_Val(SbgLin[2]);
										Cst_Sum02 += MBString.Str_Num_Val(SbgLin[2]);

										if (SbgLin[3].Trim().Length > 0) {
											Cst_Sum05 += MBString.Str_Num_Val(SbgLin[2]);
											Cst_Sum04 += MBString.Str_Num_Val(SbgLin[2]);
											Cst_Sum98 += MBString.Str_Num_Val(SbgLin[2]);
											Cst_Sum06 += MBString.Str_Num_Val(SbgLin[2]);
										}

										// When the cursor is exhausted, Cos_Nxt is set to Neg1 to
										// end the drain.
										Cnt4 = DataFunctions.Dbs_Nxt_Fil(SbgFil, SbgNum, ref SbgLin);

										if (Cnt4 == 0) {
											Cos_Nxt = Neg1;
										} else {
											Cos_Nxt = MBString.Str_Num_Val(SbgLin[1]);
										}

									}

								}

								//' Flush out all other bdg code numbers to get totals
								if (Cnt1 != 0) {
									Cos_Nxt = MBString.Str_Num_Val(BdgLin[1]);

									while (Cos_Nxt == Cst_Sum01) {
										Temp += MBString.Str_Num_Val(BdgLin[2]);
										Cst_Sum03 += MBString.Str_Num_Val(BdgLin[2]);
										Cst_Sum02 += MBString.Str_Num_Val(BdgLin[2]);
										Cnt1 = DataFunctions.Dbs_Nxt_Fil(BdgFil, BdgNum, ref BdgLin);

										if (Cnt1 == 0) {
											Cos_Nxt = Neg1;
										} else {
											Cos_Nxt = MBString.Str_Num_Val(BdgLin[1]);
										}

									}

								}

								//' Flush out all other order code numbers to get totals
								if (Cnt3 != 0) {
									Cos_Nxt = MBString.Str_Num_Val(OrdLin[1]);

									while (Cos_Nxt == Cst_Sum01) {
										// The cancelled part is linprc times cancel and is taken
										// off extttl. For example, extttl 1000, linprc 25 and
										// cancel 4 add 900 to each commitment sum and to
										// Cst_Sum99.
										Cnl_Amt = MBString.Str_Num_Val(OrdLin[2]) * MBString.Str_Num_Val(OrdLin[3]);
										Cst_Sum05 = Cst_Sum05 + MBString.Str_Num_Val(OrdLin[4]) - Cnl_Amt;
										Cst_Sum04 = Cst_Sum04 + MBString.Str_Num_Val(OrdLin[4]) - Cnl_Amt;
										Cst_Sum99 = Cst_Sum99 + MBString.Str_Num_Val(OrdLin[4]) - Cnl_Amt;
										Cst_Sum06 = Cst_Sum06 + MBString.Str_Num_Val(OrdLin[4]) - Cnl_Amt;
										Cnt3 = DataFunctions.Dbs_Nxt_Fil(OrdFil, OrdNum, ref OrdLin);

										if (Cnt3 == 0) {
											Cos_Nxt = Neg1;
										} else {
											Cos_Nxt = MBString.Str_Num_Val(OrdLin[1]);
										}

									}

								}

								//' Flush out all other sbc code numbers to get totals
								if (Cnt5 != 0) {
									Cos_Nxt = MBString.Str_Num_Val(SbcLin[1]);

									while (Cos_Nxt == Cst_Sum01) {
										// sbcnln amounts count only as commitment, at code, report
										// and phase level, and in Cst_Sum95.
										Cst_Sum05 += MBString.Str_Num_Val(SbcLin[2]);
										Cst_Sum04 += MBString.Str_Num_Val(SbcLin[2]);
										Cst_Sum95 += MBString.Str_Num_Val(SbcLin[2]);
										Cst_Sum06 += MBString.Str_Num_Val(SbcLin[2]);

										Cnt5 = DataFunctions.Dbs_Nxt_Fil(SbcFil, SbcNum, ref SbcLin);

										if (Cnt5 == 0) {
											Cos_Nxt = Neg1;
										} else {
											Cos_Nxt = MBString.Str_Num_Val(SbcLin[1]);
										}

									}

								}

								//' Flush out all other actual code numbers to get totals

								if (Cnt2 != 0) {
									Cos_Nxt = MBString.Str_Num_Val(CstLin[1]);

									while (Cos_Nxt == Cst_Sum01) {
										Prd = (int)MBString.Str_Num_Val(CstLin[2]);
										Yr = (int)MBString.Str_Num_Val(CstLin[4]);
										// The prior check comes first, so a row passing both
										// checks counts only as prior. A row passing neither is
										// consumed but adds to no sum.
										IsPrior = ReportUtilities.TransactionIsBeforeFirstPeriodYearCriteria(Prd, Yr, cProd, financialYear);
										IsCurrent = ReportUtilities.TransactionIsBetweeenPeriodYearCriteria(Prd, Yr, cProd, cYr, financialYear, postedYear);
										if (IsPrior) {
											Cst_Sum07 += MBString.Str_Num_Val(CstLin[3]);
											Cst_Sum09 += MBString.Str_Num_Val(CstLin[3]);
											Cst_Sum08 += MBString.Str_Num_Val(CstLin[3]);
										} else if (IsCurrent) {
											Cst_Sum11 += MBString.Str_Num_Val(CstLin[3]);
											Cst_Sum14 += MBString.Str_Num_Val(CstLin[3]);
											Cst_Sum13 += MBString.Str_Num_Val(CstLin[3]);
										}
										Cnt2 = DataFunctions.Dbs_Nxt_Fil(CstFil, CstNum, ref CstLin);

										if (Cnt2 == 0) {
											Cos_Nxt = Neg1;
										} else {
											Cos_Nxt = MBString.Str_Num_Val(CstLin[1]);
										}
									}

								}

								//'Check Zeros
								if (System.Math.Abs(Cst_Sum07) > Zero || System.Math.Abs(Temp) > Zero || System.Math.Abs(Cst_Sum11) > Zero || System.Math.Abs(Cst_Sum05) > Zero) {

									// A row prints only when budget, commitment, prior or current
									// actuals for the code is nonzero. When all four are zero they
									// need no reset, so skipping the clear at the end is harmless.
									Line[1] = Cst_Sum01.ToString("##############0.000"); // Real Code Number
									// The code's name is looked up in cstcde by recnum, using the
									// numeric cost code.
									Line[2] = CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "cstcde", "cdenme", Convert.ToString(Cst_Sum01), "recnum");
									Line[3] = MBString.Str_Fmt_Num(Temp);
									Line[4] = MBString.Str_Fmt_Num(Cst_Sum05);
									Line[5] = MBString.Str_Fmt_Num(Temp - Cst_Sum05);
									Line[6] = MBString.Str_Fmt_Num(Cst_Sum07);
									Line[7] = MBString.Str_Fmt_Num(Cst_Sum11);
									Cst_Nxt = Cst_Sum07 + Cst_Sum11;
									Line[8] = MBString.Str_Fmt_Num(Cst_Nxt);
									// && binds tighter than ||, so Temp2 is zero when commitment
									// is zero with negative actuals, or when commitment is
									// negative with actuals negative or zero; otherwise it is
									// commitment minus actuals. For example, commitment 500 and
									// actuals 300 give 200, which is added to Cst_Tot3; commitment
									// 300 and actuals 500 give -200, shown as zero.
									if (Cst_Sum05 == 0 && Cst_Nxt < Zero || (Cst_Sum05 < Zero && Cst_Nxt < Zero || Cst_Sum05 < Zero && Cst_Nxt == Zero)) {
										Temp2 = 0;
									} else {
										Temp2 = Cst_Sum05 - Cst_Nxt;
									}
									if (Temp2 > 0) {
										Line[9] = MBString.Str_Fmt_Num(Temp2);
										Cst_Tot3 += Temp2;
									} else {
										Line[9] = MBString.Str_Fmt_Cur(Zero);
									}
									// This flag marks actuals above commitment; the next one marks
									// commitment above budget.
									if (Cst_Sum07 + Cst_Sum11 > Cst_Sum05) {
										Line[10] = "x";
									} else {
										Line[10] = "";
									}
									if (Cst_Sum05 > Temp) {
										Line[11] = "x";
									} else {
										Line[11] = "";
									}

									// Shows the largest of budget, commitment and actuals when it
									// is positive, with ties going to budget and then commitment.
									// A negative value is shown only when the other two are zero.
									// For example, budget 1000, commitment 1200 and actuals 800
									// select 1200.
									if (Temp > Zero && Temp >= Cst_Sum05 && Temp >= Cst_Nxt || Temp < Zero && Cst_Sum05 == Zero && Cst_Nxt == Zero) {
										Line[12] = MBString.Str_Fmt_Cur(Temp);
										Cst_Tot4 += Temp;
									} else if (Cst_Sum05 > Zero && Cst_Sum05 >= Temp && Cst_Sum05 >= Cst_Nxt || Cst_Sum05 < Zero && Temp == Zero && Cst_Nxt == Zero) {
										Line[12] = MBString.Str_Fmt_Cur(Cst_Sum05);
										Cst_Tot4 += Cst_Sum05;
									} else if (Cst_Nxt > Zero && Cst_Nxt >= Temp && Cst_Nxt >= Cst_Sum05 || Cst_Nxt < Zero && Temp == Zero && Cst_Sum05 == Zero) {
										Line[12] = MBString.Str_Fmt_Cur(Cst_Nxt);
										Cst_Tot4 += Cst_Nxt;
									}
									// Takes the larger of budget and commitment, subtracts actuals
									// and floors the result at zero. With the numbers above, 1200
									// - 800 gives 400, which is added to Cst_Tot5.
									if (Temp > Cst_Sum05) {
										if (Temp - Cst_Nxt < Zero) {
											Line[13] = MBString.Str_Fmt_Cur(Zero);
										} else {
											Line[13] = MBString.Str_Fmt_Cur(Temp - Cst_Nxt);
											Cst_Tot5 += Temp - Cst_Nxt;
										}
									} else {
										if (Cst_Sum05 - Cst_Nxt < Zero) {
											Line[13] = MBString.Str_Fmt_Cur(Zero);
										} else {
											Line[13] = MBString.Str_Fmt_Cur(Cst_Sum05 - Cst_Nxt);
											Cst_Tot5 += Cst_Sum05 - Cst_Nxt;
										}
									}

									//Report Extra Fields.
									Lna = GlobalValues.CHR167 + "cde*cstprp" + GlobalValues.CHR167;
									// Names wrapped in CHR167 are field references inside the
									// formulas. Res_Str joins each name to its formula with CHR164
									// and separates pairs with CHR177.
									LnB = GlobalValues.CHR167 + "cde*thsmth" + GlobalValues.CHR167;
									Templ_Cnt = GlobalValues.CHR167 + "cde*trgcnt" + GlobalValues.CHR167;
									Templ_Udp = GlobalValues.CHR167 + "cde*isudpo" + GlobalValues.CHR167;
									// trgdif is trgcnt minus isudpo, and cstdte is cstprp plus
									// thsmth.
									Res_Str = "cde*trgdif" + GlobalValues.CHR164 + Templ_Cnt + "-" + Templ_Udp;
									Res_Str = Res_Str + GlobalValues.CHR177 + "cde*cstdte" + GlobalValues.CHR164 + Lna + "+" + LnB;
									// Templ_Dif is zero when isudpo and cstdte are both at or
									// below zero, otherwise isudpo minus cstdte; balcmp then
									// floors it at zero.
									Templ_Dif = "IF(AND(" + Templ_Udp + "<=0," + GlobalValues.CHR167 + "cde*cstdte" + GlobalValues.CHR167 + ("<=0),0," + Templ_Udp + "-" + GlobalValues.CHR167 + "cde*cstdte" + GlobalValues.CHR167 + ")");
									Res_Str = Res_Str + GlobalValues.CHR177 + "cde*balcmp" + GlobalValues.CHR164 + "IF(" + Templ_Dif + ">0, " + Templ_Dif + ",0)";
									// prjttl repeats the Line[12] choice on template fields: the
									// maximum when any of the three is positive, otherwise a lone
									// negative value, otherwise zero.
									Res_Str = Res_Str + GlobalValues.CHR177 + "cde*prjttl" + GlobalValues.CHR164 + "IF(OR(" + Templ_Cnt + ">0," + Templ_Udp + ">0," + GlobalValues.CHR167 + "cde*cstdte" + GlobalValues.CHR167 + (">0),MAX(" + Templ_Cnt + "," + Templ_Udp + "," + GlobalValues.CHR167 + "cde*cstdte" + GlobalValues.CHR167 + "),IF(AND(" + Templ_Cnt + ("<0," + Templ_Udp) + "=0," + GlobalValues.CHR167 + "cde*cstdte" + GlobalValues.CHR167 + "=0)," + Templ_Cnt + ",IF(AND(" + Templ_Udp + "<0," + Templ_Cnt + "=0," + GlobalValues.CHR167 + "cde*cstdte" + GlobalValues.CHR167 + "=0)," + Templ_Udp + ",IF(AND(" + GlobalValues.CHR167 + "cde*cstdte" + GlobalValues.CHR167 + "<0," + Templ_Cnt + "=0," + Templ_Udp + "=0)," + GlobalValues.CHR167 + "cde*cstdte" + GlobalValues.CHR167 + (",0))))"));
									// cshreq repeats the Line[13] rule: the larger of trgcnt and
									// isudpo, less cstdte, floored at zero.
									Res_Str = Res_Str + GlobalValues.CHR177 + "cde*cshreq" + GlobalValues.CHR164 + "IF(" + Templ_Cnt + ">" + Templ_Udp + ",IF(" + Templ_Cnt + "-" + GlobalValues.CHR167 + "cde*cstdte" + GlobalValues.CHR167 + "<0,0," + Templ_Cnt + "-" + GlobalValues.CHR167 + "cde*cstdte" + GlobalValues.CHR167 + ("),IF(" + Templ_Udp + "-" + GlobalValues.CHR167 + "cde*cstdte" + GlobalValues.CHR167 + "<0,0," + Templ_Udp + "-" + GlobalValues.CHR167 + "cde*cstdte" + GlobalValues.CHR167 + "))");
									// The 13 names in the first list line up one for one with
									// Line[1] to Line[13], with the two flags going to *tc and
									// *po.
									ReportUtilities.Rpt_Usg_Str("cstcde*cdenum,cstcde*cdenme,cde*trgcnt,cde*isudpo,cde*trgdif,cde*cstprp,cde*thsmth,cde*cstdte,cde*balcmp,*tc,*po,cde*prjttl,cde*cshreq,", RptLns[2], Line, ref RptFil, ref Totlns, ref GlobalValues.RptHdr, "cde*trgcnt,cde*isudpo,cde*trgdif,cde*cstprp,cde*thsmth,cde*cstdte,cde*balcmp,cde*prjttl,cde*cshreq", Res_Str);

									//' Clear out template variables

									Temp = Zero;
									// Only the per-code sums are cleared here; phase and report
									// sums keep growing.
									Cst_Sum07 = Zero;
									Cst_Sum11 = Zero;
									Cst_Sum05 = Zero;
								}
							}

							// Phase totals of the derived columns roll into the grand totals
							// before they are printed and cleared.
							Grd1c02 += Cst_Tot3;
							Grdc02 += Cst_Tot4;
							Grdc03 += Cst_Tot5;

							Line[1] = "Phase Totals:";
							Line[2] = MBString.Str_Fmt_Num(Cst_Sum02);
							Line[3] = MBString.Str_Fmt_Num(Cst_Sum06);
							Line[4] = MBString.Str_Fmt_Num(Cst_Sum02 - Cst_Sum06);
							Line[5] = MBString.Str_Fmt_Num(Cst_Sum08);
							Line[6] = MBString.Str_Fmt_Num(Cst_Sum13);
							Line[7] = MBString.Str_Fmt_Num(Cst_Sum08 + Cst_Sum13);
							Line[8] = MBString.Str_Fmt_Num(Cst_Tot3);
							// The same two flags as on the cost code row, computed from phase
							// sums.
							if (Cst_Sum08 + Cst_Sum13 > Cst_Sum06) {
								Line[9] = "x";
							} else {
								Line[9] = "";
							}
							if (Cst_Sum06 > Cst_Sum02) {
								Line[10] = "x";
							} else {
								Line[10] = "";
							}
							Line[11] = MBString.Str_Fmt_Num(Cst_Tot4);
							Line[12] = MBString.Str_Fmt_Num(Cst_Tot5);

							ReportUtilities.Rpt_Wid_Orp("3,4", RptLns, GlobalValues.RptHdr, ref RptFil, ref Totlns);
							ReportUtilities.Rpt_Usg_Str("", RptLns[3], Line, ref RptFil, ref Totlns, ref GlobalValues.RptHdr);
							ReportUtilities.Rpt_Usg_Str("*ttlnme,cde*trgcnt,cde*isudpo,cde*trgdif,cde*cstprp,cde*thsmth,cde*cstdte,cde*balcmp,*tc,*po,cde*prjttl,cde*cshreq,", RptLns[4], Line, ref RptFil, ref Totlns, ref GlobalValues.RptHdr, PageObject.eRowType.eR_LINITMS);

							ReportUtilities.Rpt_Usg_Str("", RptLns[6], Line, ref RptFil, ref Totlns, ref GlobalValues.RptHdr);

							// Phase sums are cleared so the next phase starts at zero; the
							// report-level sums carry on.
							Cst_Sum02 = Zero;
							Cst_Sum08 = Zero;
							Cst_Sum13 = Zero;
							Cst_Sum06 = Zero;
							Cst_Tot3 = Zero;
							Cst_Tot4 = Zero;
							Cst_Tot5 = Zero;

							if (IgnoreRecord) {
								break;
							}

						}
						//'while loop
						Cnt = DataFunctions.Dbs_Nxt_Fil(PhsFil, F, ref PhsLin);

					}

					// Runs once after all phases. The grand total row uses the report-level sums
					// together with Grd1c02, Grdc02 and Grdc03.
					ReportUtilities.Rpt_Wid_Orp("5,4", RptLns, GlobalValues.RptHdr, ref RptFil, ref Totlns);
					ReportUtilities.Rpt_Usg_Str("", RptLns[5], Line, ref RptFil, ref Totlns, ref GlobalValues.RptHdr);

					Line[1] = "Grand Totals:";
					Line[2] = MBString.Str_Fmt_Cur(Cst_Sum03); // Budgeted Amounts
					Line[3] = MBString.Str_Fmt_Cur(Cst_Sum04); // Commitment Amounts
					Line[4] = MBString.Str_Fmt_Cur(Cst_Sum03 - Cst_Sum04);
					Line[5] = MBString.Str_Fmt_Cur(Cst_Sum09);
					Line[6] = MBString.Str_Fmt_Cur(Cst_Sum14);
					Line[7] = MBString.Str_Fmt_Cur(Cst_Sum09 + Cst_Sum14);
					Line[8] = MBString.Str_Fmt_Cur(Grd1c02);
					if (Cst_Sum09 + Cst_Sum14 > Cst_Sum04) {
						Line[9] = "x";
					} else {
						Line[9] = "";
					}
					if (Cst_Sum04 > Cst_Sum03) {
						Line[10] = "x";
					} else {
						Line[10] = "";
					}
					Line[11] = MBString.Str_Fmt_Cur(Grdc02);
					Line[12] = MBString.Str_Fmt_Cur(Grdc03); // Cost to Complete Based on Plan

					ReportUtilities.Rpt_Usg_Str("*ttlnme,cde*trgcnt,cde*isudpo,cde*trgdif,cde*cstprp,cde*thsmth,cde*cstdte,cde*balcmp,*tc,*po,cde*prjttl,cde*cshreq,", RptLns[4], Line, ref RptFil, ref Totlns, ref GlobalValues.RptHdr, PageObject.eRowType.eR_TOTALS);

					ReportUtilities.Rpt_Usg_Str(Phs_Fld, RptLns[6], PhsLin, ref RptFil, ref Totlns, ref GlobalValues.RptHdr);

					if (GlobalValues.RptCk1 == 1) {
						// Display source of committments
						ReportUtilities.Rpt_Wid_Orp("7,8,9,10,11,12,13,14", RptLns, GlobalValues.RptHdr, ref RptFil, ref Totlns);
						ReportUtilities.Rpt_Usg_Str(Phs_Fld, RptLns[7], PhsLin, ref RptFil, ref Totlns, ref GlobalValues.RptHdr);
						ReportUtilities.Rpt_Usg_Str(Phs_Fld, RptLns[8], PhsLin, ref RptFil, ref Totlns, ref GlobalValues.RptHdr);

						Line[1] = MBString.Str_Fmt_Cur(Cst_Sum99); // Pending PO's
						ReportUtilities.Rpt_Usg_Str("issue*pchord", RptLns[9], Line, ref RptFil, ref Totlns, ref GlobalValues.RptHdr);
						Line[1] = MBString.Str_Fmt_Cur(Cst_Sum95 + Cst_Sum98);
						ReportUtilities.Rpt_Usg_Str("issue*subcon", RptLns[10], Line, ref RptFil, ref Totlns, ref GlobalValues.RptHdr);

						ReportUtilities.Rpt_Usg_Str(Phs_Fld, RptLns[11], PhsLin, ref RptFil, ref Totlns, ref GlobalValues.RptHdr);
						ReportUtilities.Rpt_Usg_Str(Phs_Fld, RptLns[12], PhsLin, ref RptFil, ref Totlns, ref GlobalValues.RptHdr);
						ReportUtilities.Rpt_Usg_Str(Phs_Fld, RptLns[13], PhsLin, ref RptFil, ref Totlns, ref GlobalValues.RptHdr);
						ReportUtilities.Rpt_Usg_Str(Phs_Fld, RptLns[14], PhsLin, ref RptFil, ref Totlns, ref GlobalValues.RptHdr);
					}

					//' Report Postamble
					ReportUtilities.Rpt_End_Rpt(ref RptFil);
				}

				// Puts back the field names saved at the start, whether the report ran or the
				// field check failed.
				ReportObjects.DataField1[2] = CdsJobnum;
				ReportObjects.DataField2[2] = CdsPhsnum;

			}
			catch (CustomErrorException err1)
			{
				// Known report errors pass through unchanged. Any other exception is rewrapped
				// with the method name, so callers only ever see these two types.
				throw(err1);
			}
			catch (NoRecordsFoundException err2)
			{
				throw(err2);
			}
			catch (Exception ex)
			{
				throw new CustomErrorException("Error in Rpt06010536. " + ex.Message);
			};
		} // END SUB 

	}
}
