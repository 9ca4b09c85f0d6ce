/*
 * Prints a job budget-versus-projection report, one phase at a time. It first checks the period
 * and requires a job number, then reads the job's phases. For each phase it runs five queries
 * ordered by cost code, against bdglin, sbcgln, jobcst, pcorln and sbcnln. A merge loop walks
 * those five row lists together by cost code and sums each source into per-code, per-phase and
 * grand-total accumulators. It prints one detail line per cost code with spreadsheet-style
 * formulas, then a phase total line. Grand totals and an optional detail summary follow, and the
 * shared ReportObjects.DataField1[2], DataField2[2] and GlobalValues.RepSel are overwritten to
 * steer each WHERE clause and put back at the end of the normal path.
 */
using ZalriRix.ReportManager;
using ZalriRix.DataAccess;
using NorveTor.BusinessObjects;
using NorveTor.SQL;
using ZalriRix.DrillDown;
using ZalriRix.StringUtilities;
using ZalriRix.NumberUtilities;
using ZalriRix.Foundation;
using ZalriRix.DateUtilities;
using ZalriRix.FileUtilities;
using Sage.Diagnostics;
using System;
using System.Collections.Generic;
 
namespace ZalriRix.Reporting
{
	public partial class ProjectManagementReports {
		
		/// <summary>
		/// RptLns holds the line templates, and indices 1 to 14 are used. Index 1 is the phase
		/// heading, 2 the cost-code detail line, 3 and 4 the total lines, 5 the line before grand
		/// totals, 6 the line after each total, and 7 to 14 the detail summary. RptFlds carries row
		/// values by index 1 to 13, and an index means something different on detail, phase-total
		/// and grand-total rows.
		/// </summary>
		public static void Rpt06010536(string[] RptLns) {

			//Declarations

			string[] RptFlds = new string[14];
			string RptFlds_err_inline = string.Empty;
			string RcdSel = string.Empty;
			string Tmp_Str1 = string.Empty;
			string RptStr1 = string.Empty;
			string RptStr2 = string.Empty;
			int RptWth = 0;
			string DatStr = string.Empty;
			string RepSel_Sav = string.Empty;
			string SltStr = string.Empty;
			string DataFld1_Sav = string.Empty;
			string DataFld2_Sav = string.Empty;
			string WhrFld = string.Empty;
			decimal PhsSel;
			string PhsDatStr1 = string.Empty;
			string BdgDatStr1 = string.Empty;
			// Each *End flag is -1 while its row list still has a row loaded at its cursor, and 0
			// once the list is used up. The merge loop runs while any flag is nonzero.
			int BdgEnd = 0;
			string SbgDatStr1 = string.Empty;
			int SbgEnd = 0;
			string JcsDatStr1 = string.Empty;
			int JcsEnd = 0;
			string PrcDatStr1 = string.Empty;
			int PrcEnd = 0;
			string SbnDatStr1 = string.Empty;
			int SbnEnd = 0;
			int JcsPrd1;
			int JcsYr1;
			decimal Tmp_Dbl1;
			decimal Tmp_Dbl2;
			decimal Tmp_Dbl3;
			decimal Tmp_Dbl14;
			// Tmp_Dbl15, Tmp_Dbl18 and Tmp_Dbl19 are per-phase sums of the over-projection column,
			// the projected total and the cash required. They are added into Tmp_Dbl20, Tmp_Dbl16
			// and Tmp_Dbl17 for the grand totals.
			decimal Tmp_Dbl15 = 0;
			decimal Tmp_Dbl16 = 0;
			decimal Tmp_Dbl17 = 0;
			decimal Tmp_Dbl18 = 0;
			decimal Tmp_Dbl19 = 0;
			decimal Tmp_Dbl20 = 0;
			string Tmp_Buf;
			int PhsAcmPg;
			int BdgAcmPg;
			int SbgAcmPg;
			int JcsAcmPg;
			int PrcAcmPg;
			int SbnAcmPg;
			int FrmPrd;
			int FrmYr;
			int ToPrd;
			int ToYr;
			// OrgCst, OrgCst1 and PrjCst1 are never reset, so they carry job-wide sums into the
			// detail summary.
			decimal OrgCst = 0;
			decimal OrgCst1 = 0;
			// Accumulators come in sets. ShdCst, CstApy, CstApl1 and JcsApl1 cover one cost code
			// and are zeroed after its line prints. ShdCst1, CstApy1, CstApl3 and JcsApl3 cover
			// one phase. ShdCst2, CstApy2, CstApl2 and JcsApl2 are the grand totals.
			decimal ShdCst = 0;
			decimal ShdCst1 = 0;
			decimal ShdCst2 = 0;
			decimal PrjCst1 = 0;
			decimal CstApy = 0;
			decimal CstApy1 = 0;
			decimal CstApy2 = 0;
			decimal CstApl1 = 0;
			decimal CstApl2 = 0;
			decimal CstApl3 = 0;
			decimal JcsApl1 = 0;
			decimal JcsApl2 = 0;
			decimal JcsApl3 = 0;
			decimal Tmp_Cur;

			// Selection in force on entry, put back at the end. RepSel_Sav is captured separately
			// after the width and period steps and is what each query starts from.
			string RepSel_Cur = GlobalValues.RepSel;
		  
			try {
				// The one connection serves every query, lookup and output call and is disposed
				// when the block is left.
				using (Connection conn = DatabaseConnection.singleton.Database.CreateConnection()) {
					// A nonzero period check ends the report silently, before any shared field has
					// been changed, so nothing needs restoring.
					if (StandardReports.Rpt_Vfy_Prd(Convert.ToInt32(0)) != 0)
						return;
        
					// A blank job selection turns the stop light red before throwing, so the
					// caller sees the failure state as well as the message.
					if (ReportObjects.Selection1[2].Trim() == "") {
						PrintingUtilities.PrintingStopLight.IsRed = true;
						throw new ZalriRix.ReportManager.CustomErrorException("Job number is a required entry for this report");
					}

					// Get the report width

					RptStr2 = GlobalValues.RptHdr;
					RptStr1 = GlobalValues.RptHdr;
					RptWth = 0;
					// Each pass adds the numeric value of a tab-delimited piece to RptWth and then
					// takes a piece ending at GlobalValues.CrtLnf. Both calls receive RptStr2 by
					// ref, and the loop relies on them shortening it until it is empty.
					while (RptStr2.Length != 0) {
						RptWth = (int)(RptWth + MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref RptStr2, "\x9")));
						Tmp_Str1 = MBString.Str_Nxt_Str(2, ref RptStr2, GlobalValues.CrtLnf);
					}

					// The From and To period/year bounds are used later to split jobcst rows into
					// amounts before the range and amounts inside it.
					ReportUtilities.GetPeriodAndYearFromCriteria(ReportObjects.PeriodYearSelection1, out FrmPrd, out FrmYr);
					ReportUtilities.GetPeriodAndYearFromCriteria(ReportObjects.PeriodYearSelection2, out ToPrd, out ToYr);

					RepSel_Sav = GlobalValues.RepSel;

					//Create the SQL Query
					//Read only the needed phases

					DataFld1_Sav = ReportObjects.DataField1[2];
					DataFld2_Sav = ReportObjects.DataField2[2];
					// Each query below first points DataField1[2] and DataField2[2] at its own
					// column and then calls Rpt_Whr_Rpt, which fills WhrFld by ref. The originals
					// saved here are put back after the report.
					ReportObjects.DataField1[2] = "jobphs.recnum";
					ReportObjects.DataField2[2] = "jobphs.recnum";

					ReportUtilities.Rpt_Whr_Rpt(conn, "jobphs.recnum", ref WhrFld);
					// This column list spans all the tables. It is only combined with the
					// calculated fields and record selection for the Rpt_Chk_Scr check and is
					// never run as a query itself.
					PhsDatStr1 = "jobphs.phsnum,jobphs.phsnme";
					PhsDatStr1 = PhsDatStr1 + ",bdglin.cstcde,bdglin.ttlbdg,sbcgln.cstcde,sbcgln.bdgprc,prmchg.phsnum";
					PhsDatStr1 = PhsDatStr1 + ",jobcst.cstcde,jobcst.actprd,jobcst.cstamt,jobcst.status,jobcst.phsnum";
					PhsDatStr1 = PhsDatStr1 + ",pcorln.cstcde,pcorln.linprc,pcorln.cancel,pcorln.extttl,pchord.status,pchord.phsnum";

					BdgDatStr1 = "bdglin.cstcde,bdglin.ttlbdg";

					SbgDatStr1 = "sbcgln.cstcde,sbcgln.bdgprc,sbcgln.vndctc";

					JcsDatStr1 = "jobcst.cstcde,jobcst.actprd,jobcst.cstamt,jobcst.postyr";

					PrcDatStr1 = "pcorln.cstcde,pcorln.linprc,pcorln.cancel,pcorln.extttl";

					// Calculated Fields

					RptFlds_err_inline = StandardReports.Rpt_Fld_Clc();
					RcdSel = StandardReports.Rpt_Whr_Fld();

					SltStr = PhsDatStr1 + RptFlds_err_inline + RcdSel;
					// A -1 from the check sets the stop light red and skips the whole report body.
					// Execution goes straight to the restore of the shared fields.
					if (StandardReports.Rpt_Chk_Scr(ref SltStr) == -1) {
						PrintingUtilities.PrintingStopLight.IsRed = true;
					} else {

						// Get The Budget, Projection and Actuals

						// Select Data From Job Phase

						GlobalValues.RepSel = RepSel_Sav;
						DatStr = "jobphs.phsnum,jobphs.phsnme";

						// Phases are read in phase-number order, which sets the order of the
						// printed sections.
						SltStr = "Select ";
						SltStr += DatStr;
						SltStr += " from jobphs Where ";
						SltStr += WhrFld;
						SltStr += " Order By jobphs.phsnum";

						string[] Phs = new string[3];
						// The out argument replaces DatStr with the field list of this read. The
						// later summary lines pass that list together with Phs.
						RowData phsData = MiddleMan_Extensions.ReadData(conn, SltStr, false, out DatStr, false, false);
						List<string> phsFieldData = phsData.GetFieldData();
						PhsAcmPg = phsFieldData.Count;

						foreach (string phsData1 in phsFieldData) {

							// Fields are read from index 1, so Phs[1] is the phase number and
							// Phs[2] the phase name.
							Phs = MBString.ConvertToStringArray(phsData1);

							PhsSel = MBString.Str_Num_Val(Phs[1]);

							// Phase number 0 is labelled "0 None" instead of using its name, and
							// both branches print the same heading line.
							if (PhsSel == 0) {
								RptFlds[1] = "0 None";
								ReportUtilities.Rpt_Wid_Orp(conn, "1,2", RptLns, GlobalValues.RptHdr, ref RptStr1, ref RptWth);
								ReportUtilities.Rpt_Usg_Str(conn, "jobphase*phsnme", RptLns[1], RptFlds, ref RptStr1, ref RptWth, ref GlobalValues.RptHdr, PageObject.eRowType.eDta);
							} else {
								RptFlds[1] = Phs[1].Trim() + " " + Phs[2].Trim();
								ReportUtilities.Rpt_Wid_Orp(conn, "1,2", RptLns, GlobalValues.RptHdr, ref RptStr1, ref RptWth);
								ReportUtilities.Rpt_Usg_Str(conn, "jobphase*phsnme", RptLns[1], RptFlds, ref RptStr1, ref RptWth, ref GlobalValues.RptHdr, PageObject.eRowType.eDta);
							}

							//Select Data From Budget Line

							ReportObjects.DataField1[2] = "bdglin.recnum";
							ReportObjects.DataField2[2] = "bdglin.recnum";
							// When WhrFld comes back empty, the query keeps only its fixed
							// filters. CstCde > 0 keeps non-positive codes out of the budget list.
							ReportUtilities.Rpt_Whr_Rpt(conn, "bdglin.recnum", ref WhrFld);
							GlobalValues.RepSel = RepSel_Sav;

							if (WhrFld != "") {
								SltStr = "Select " + BdgDatStr1 + " From BdgLin Where CstCde > 0 And " + 
								         WhrFld + " And phsnum = " + PhsSel.ToString() + " Order By CstCde";
							} else {
								SltStr = "Select " + BdgDatStr1 + " From BdgLin Where CstCde > 0 And phsnum = " + 
								         PhsSel.ToString() + " Order By CstCde";
							}

							string[] Bdg = new string[3];
							RowData bdgData = MiddleMan_Extensions.ReadData(conn, SltStr);
							List<string> bdgFieldData = bdgData.GetFieldData();
							BdgAcmPg = bdgFieldData.Count;
							// Only a non-empty list loads its first row and raises its flag. Flags
							// start at 0 and the merge loop ends only when all are 0, so an empty
							// list stays out of this phase's merge.
							if (BdgAcmPg > 0) {
								Bdg = MBString.ConvertToStringArray(bdgFieldData[0]);
								BdgEnd = -1;
							}

							//Select Data From Sub Change

							ReportObjects.DataField1[2] = "prmchg.jobnum";
							ReportObjects.DataField2[2] = "prmchg.jobnum";
							ReportUtilities.Rpt_Whr_Rpt(conn, "prmchg.jobnum", ref WhrFld);
							GlobalValues.RepSel = RepSel_Sav;

							if (WhrFld != "") {
								// The Sbg columns are 1 cstcde, 2 bdgprc and 3 vndctc, and only
								// prmchg rows with status 1 for this phase are read.
								SltStr = "Select " + SbgDatStr1 + " From sbcgln,prmchg,sbcgln Inner Join prmchg On sbcgln.recnum = prmchg.recnum Where prmchg.status = 1 And prmchg.PhsNum = " + 
								         PhsSel.ToString() + " And " + WhrFld + " Order By sbcgln.cstcde";
							} else {
								SltStr = "Select " + SbgDatStr1 + " From sbcgln,prmchg,sbcgln Inner Join prmchg On sbcgln.recnum = prmchg.recnum Where prmchg.status = 1 And prmchg.PhsNum = " + 
								         PhsSel.ToString() + " Order By sbcgln.cstcde";
							}

							string[] Sbg = new string[4];
							RowData sbgData = MiddleMan_Extensions.ReadData(conn, SltStr);
							List<string> sbgFieldData = sbgData.GetFieldData();
							SbgAcmPg = sbgFieldData.Count;
							if (SbgAcmPg > 0) {
								Sbg = MBString.ConvertToStringArray(sbgFieldData[0]);
								SbgEnd = -1;
							}

							//Select Data From Jobcost

							ReportObjects.DataField1[2] = "jobcst.jobnum";
							ReportObjects.DataField2[2] = "jobcst.jobnum";
							ReportUtilities.Rpt_Whr_Rpt(conn, "jobcst.jobnum", ref WhrFld);
							GlobalValues.RepSel = RepSel_Sav;

							if (WhrFld != "") {
								// Only jobcst rows with status 1 for this phase are read. The Jcs
								// columns are 1 cstcde, 2 actprd, 3 cstamt and 4 postyr.
								SltStr = "Select " + JcsDatStr1 + " From jobcst Where status = 1 And PhsNum = " + 
								         PhsSel.ToString() + " And " + WhrFld + " Order By CstCde";
							} else {
								SltStr = "Select " + JcsDatStr1 + " From jobcst Where status = 1 And PhsNum = " + 
								         PhsSel.ToString() + " Order By CstCde";
							}

							string[] Jcs = new string[5];
							RowData jcsData = MiddleMan_Extensions.ReadData(conn, SltStr);
							List<string> jcsFieldData = jcsData.GetFieldData();
							JcsAcmPg = jcsFieldData.Count;
							if (JcsAcmPg > 0) {
								Jcs = MBString.ConvertToStringArray(jcsFieldData[0]);
								JcsEnd = -1;
							}

							//Select Data From PCO Lines

							ReportObjects.DataField1[2] = "pchord.jobnum";
							ReportObjects.DataField2[2] = "pchord.jobnum";
							ReportUtilities.Rpt_Whr_Rpt(conn, "pchord.jobnum", ref WhrFld);
							GlobalValues.RepSel = RepSel_Sav;

							if (WhrFld != "") {
								// pchord status 1 or 4 is accepted. The Prc columns are 1 cstcde,
								// 2 linprc, 3 cancel and 4 extttl.
								SltStr = "Select " + PrcDatStr1 + " From pcorln,pchord,pcorln Inner Join pchord On pcorln.recnum = pchord.recnum Where (pchord.status = 1 or pchord.status = 4) And pchord.phsnum = " + 
								         PhsSel.ToString() + " And " + WhrFld + " Order By pcorln.cstcde";
							} else {
								SltStr = "Select " + PrcDatStr1 + " From pcorln,pchord,pcorln Inner Join pchord On pcorln.recnum = pchord.recnum Where (pchord.status = 1 or pchord.status = 4) And pchord.phsnum = " + 
								         PhsSel.ToString() + " Order By pcorln.cstcde";
							}

							string[] Prc = new string[5];
							RowData prcData = MiddleMan_Extensions.ReadData(conn, SltStr);
							List<string> prcFieldData = prcData.GetFieldData();
							PrcAcmPg = prcFieldData.Count;
							if (PrcAcmPg > 0) {
								Prc = MBString.ConvertToStringArray(prcFieldData[0]);
								PrcEnd = -1;
							}

							//Select Data From Subcontractor Change Order

							ReportObjects.DataField1[2] = "subcon.jobnum";
							ReportObjects.DataField2[2] = "subcon.jobnum";
							ReportUtilities.Rpt_Whr_Rpt(conn, "subcon.jobnum", ref WhrFld);
							GlobalValues.RepSel = RepSel_Sav;

							SbnDatStr1 = "sbcnln.cstcde,sbcnln.amount";
							if (WhrFld != "") {
								// subcon status must be greater than 2. The Sbn columns are 1
								// cstcde and 2 amount.
								SltStr = "Select " + SbnDatStr1 + " From sbcnln,subcon,sbcnln Inner Join subcon On sbcnln.recnum = subcon.recnum Where subcon.status > 2 And subcon.phsnum = " + 
								         PhsSel.ToString() + " And " + WhrFld + " Order By sbcnln.cstcde";
							} else {
								SltStr = "Select " + SbnDatStr1 + " From sbcnln,subcon,sbcnln Inner Join subcon On sbcnln.recnum = subcon.recnum Where subcon.status > 2 And subcon.phsnum = " + 
								         PhsSel.ToString() + " Order By sbcnln.cstcde";
							}

							string[] Sbn = new string[3];
							RowData sbnData = MiddleMan_Extensions.ReadData(conn, SltStr);
							List<string> sbnFieldData = sbnData.GetFieldData();
							SbnAcmPg = sbnFieldData.Count;
							if (SbnAcmPg > 0) {
								Sbn = MBString.ConvertToStringArray(sbnFieldData[0]);
								SbnEnd = -1;
							}

							// Row 0 of each list was loaded above, so each cursor's first advance
							// moves to index 1.
							int BdgNxt = 0;
							int SbgNxt = 0;
							int JcsNxt = 0;
							int PrcNxt = 0;
							int SbnNxt = 0;
							// Every list is ordered by cost code. Each pass takes the smallest
							// current code among the unfinished lists as Tmp_Dbl1, then drains the
							// rows with that code from each list. Example: bdglin codes 1 and 3
							// with jobcst code 2 give passes for codes 1, 2 and 3 in turn.
							while (BdgEnd != 0 || SbgEnd != 0 || JcsEnd != 0 || PrcEnd != 0 || SbnEnd != 0) {
								// -1 means no candidate yet, and any unfinished list's code then
								// replaces it. Otherwise a list replaces it only with a lower
								// code.
								if (BdgEnd == 0)
									Tmp_Dbl1 = decimal.MinusOne;
								else
									Tmp_Dbl1 = MBString.Str_Num_Val(Bdg[1]);

								if (SbgEnd != 0) {
									if (Tmp_Dbl1 == decimal.MinusOne || MBString.Str_Num_Val(Sbg[1]) < Tmp_Dbl1)
										Tmp_Dbl1 = MBString.Str_Num_Val(Sbg[1]);
								}

								if (JcsEnd != 0) {
									if (Tmp_Dbl1 == decimal.MinusOne || MBString.Str_Num_Val(Jcs[1]) < Tmp_Dbl1)
										Tmp_Dbl1 = MBString.Str_Num_Val(Jcs[1]);
								}

								if (PrcEnd != 0) {
									if (Tmp_Dbl1 == decimal.MinusOne || MBString.Str_Num_Val(Prc[1]) < Tmp_Dbl1)
										Tmp_Dbl1 = MBString.Str_Num_Val(Prc[1]);
								}

								if (SbnEnd != 0) {
									if (Tmp_Dbl1 == decimal.MinusOne || MBString.Str_Num_Val(Sbn[1]) < Tmp_Dbl1)
										Tmp_Dbl1 = MBString.Str_Num_Val(Sbn[1]);
								}

								if (SbgEnd != 0) {
									Tmp_Dbl2 = MBString.Str_Num_Val(Sbg[1]);
									// Every sbcgln row adds bdgprc to the budget at all three
									// levels. Rows with a non-blank vndctc also add it to the
									// projected sums and OrgCst. Reaching the list's end sets
									// Tmp_Dbl2 to -1 to stop the inner loop.
									while (Tmp_Dbl2 == Tmp_Dbl1) {
										ShdCst += MBString.Str_Num_Val(Sbg[2]);
										ShdCst1 += MBString.Str_Num_Val(Sbg[2]);
										ShdCst2 += MBString.Str_Num_Val(Sbg[2]);
										if (Sbg[3].Trim().Length > 0) {
											CstApy1 += MBString.Str_Num_Val(Sbg[2]);
											CstApy2 += MBString.Str_Num_Val(Sbg[2]);
											OrgCst += MBString.Str_Num_Val(Sbg[2]);
											CstApy += MBString.Str_Num_Val(Sbg[2]);
										}

										SbgNxt = SbgNxt + 1;
										if (SbgNxt == sbgFieldData.Count) {
											SbgEnd = 0;
											Tmp_Dbl2 = decimal.MinusOne;
										} else {
											SbgEnd = -1;
											Sbg = MBString.ConvertToStringArray(sbgFieldData[SbgNxt]);
											Tmp_Dbl2 = MBString.Str_Num_Val(Sbg[1]);
										}
									}
								}

								if (BdgEnd != 0) {
									Tmp_Dbl3 = MBString.Str_Num_Val(Bdg[1]);
									// Every bdglin row with this code adds ttlbdg to the code,
									// phase and grand budget sums.
									while (Tmp_Dbl3 == Tmp_Dbl1) {
										ShdCst += MBString.Str_Num_Val(Bdg[2]);
										ShdCst1 += MBString.Str_Num_Val(Bdg[2]);
										ShdCst2 += MBString.Str_Num_Val(Bdg[2]);
										BdgNxt = BdgNxt + 1;
										if (BdgNxt == bdgFieldData.Count) {
											BdgEnd = 0;
											Tmp_Dbl3 = decimal.MinusOne;
										} else {
											BdgEnd = -1;
											Bdg = MBString.ConvertToStringArray(bdgFieldData[BdgNxt]);
											Tmp_Dbl3 = MBString.Str_Num_Val(Bdg[1]);
										}
									}
								}

								if (PrcEnd != 0) {
									Tmp_Dbl3 = MBString.Str_Num_Val(Prc[1]);

									// Each pcorln row adds extttl minus linprc times cancel. For
									// example, extttl 1000, linprc 200 and cancel 1 add 800 to
									// each projected sum and to OrgCst1.
									while (Tmp_Dbl3 == Tmp_Dbl1) {
										Tmp_Cur = MBString.Str_Num_Val(Prc[2]) * MBString.Str_Num_Val(Prc[3]);
										CstApy1 = CstApy1 + MBString.Str_Num_Val(Prc[4]) - Tmp_Cur;
										CstApy2 = CstApy2 + MBString.Str_Num_Val(Prc[4]) - Tmp_Cur;
										OrgCst1 = OrgCst1 + MBString.Str_Num_Val(Prc[4]) - Tmp_Cur;
										CstApy = CstApy + MBString.Str_Num_Val(Prc[4]) - Tmp_Cur;

										PrcNxt = PrcNxt + 1;
										if (PrcNxt == prcFieldData.Count) {
											PrcEnd = 0;
											Tmp_Dbl3 = decimal.MinusOne;
										} else {
											PrcEnd = -1;
											Prc = MBString.ConvertToStringArray(prcFieldData[PrcNxt]);
											Tmp_Dbl3 = MBString.Str_Num_Val(Prc[1]);
										}
									}
								}

								if (SbnEnd != 0) {
									Tmp_Dbl3 = MBString.Str_Num_Val(Sbn[1]);
									// Each sbcnln amount goes to the projected sums and to
									// PrjCst1, which feeds the detail summary.
									while (Tmp_Dbl3 == Tmp_Dbl1) {
										CstApy1 += MBString.Str_Num_Val(Sbn[2]);
										CstApy2 += MBString.Str_Num_Val(Sbn[2]);
										PrjCst1 += MBString.Str_Num_Val(Sbn[2]);
										CstApy += MBString.Str_Num_Val(Sbn[2]);

										SbnNxt = SbnNxt + 1;
										if (SbnNxt == sbnFieldData.Count) {
											SbnEnd = 0;
											Tmp_Dbl3 = decimal.MinusOne;
										} else {
											SbnEnd = -1;
											Sbn = MBString.ConvertToStringArray(sbnFieldData[SbnNxt]);
											Tmp_Dbl3 = MBString.Str_Num_Val(Sbn[1]);
										}
									}
								}

								if (JcsEnd != 0) {
									Tmp_Dbl3 = MBString.Str_Num_Val(Jcs[1]);

									// A row's period and year are compared with the bounds. Rows
									// before the From bound add to the CstApl sums, and rows
									// inside the range add to the JcsApl sums. Rows after the To
									// bound add nothing, but the cursor still advances.
									while (Tmp_Dbl3 == Tmp_Dbl1) {
										JcsPrd1 = Convert.ToInt32(MBString.Str_Num_Val(Jcs[2]));
										JcsYr1 = Convert.ToInt32(MBString.Str_Num_Val(Jcs[4]));
										bool BfrFrm = ReportUtilities.TransactionIsBeforeFirstPeriodYearCriteria(JcsPrd1, JcsYr1, FrmPrd, FrmYr);
										bool InRng = ReportUtilities.TransactionIsBetweeenPeriodYearCriteria(JcsPrd1, JcsYr1, FrmPrd, ToPrd, FrmYr, ToYr);
										if (BfrFrm) {
											CstApl1 += MBString.Str_Num_Val(Jcs[3]);
											CstApl2 += MBString.Str_Num_Val(Jcs[3]);
											CstApl3 += MBString.Str_Num_Val(Jcs[3]);
										} else if (InRng) {
											JcsApl1 += MBString.Str_Num_Val(Jcs[3]);
											JcsApl2 += MBString.Str_Num_Val(Jcs[3]);
											JcsApl3 += MBString.Str_Num_Val(Jcs[3]);
										}
										JcsNxt = JcsNxt + 1;
										if (JcsNxt == jcsFieldData.Count) {
											JcsEnd = 0;
											Tmp_Dbl3 = decimal.MinusOne;
										} else {
											JcsEnd = -1;
											Jcs = MBString.ConvertToStringArray(jcsFieldData[JcsNxt]);
											Tmp_Dbl3 = MBString.Str_Num_Val(Jcs[1]);
										}
									}
								}

								// A detail line prints only when one of the four per-code sums is
								// nonzero. When none is, they are already zero, so skipping the
								// reset below carries nothing over.
								if (Math.Abs(CstApl1) > 0 || Math.Abs(ShdCst) > 0 || Math.Abs(JcsApl1) > 0 || Math.Abs(CstApy) > 0) {
									// The cost code is shown with three decimals. Its name is
									// looked up in cstcde by recnum using the same value.
									RptFlds[1] = Tmp_Dbl1.ToString("##############0.000");
									RptFlds[2] = MiddleMan.GetField(conn, "cstcde", "cdenme", Tmp_Dbl1.ToString(), "recnum");
									RptFlds[3] = MBString.Str_Fmt_Num(ShdCst);
									RptFlds[4] = MBString.Str_Fmt_Num(CstApy);
									RptFlds[5] = MBString.Str_Fmt_Num(ShdCst - CstApy);
									RptFlds[6] = MBString.Str_Fmt_Num(CstApl1);
									RptFlds[7] = MBString.Str_Fmt_Num(JcsApl1);
									RptFlds[8] = MBString.Str_Fmt_Num(CstApl1 + JcsApl1);

									// Tmp_Dbl14 is projected minus actual, forced to 0 in the
									// listed negative or zero cases. Only a positive value is
									// shown and added to Tmp_Dbl15. Example: CstApy 1000 with
									// actuals 400 gives 600.
									if ((CstApy == 0) && (CstApl1 + JcsApl1) < 0)
										Tmp_Dbl14 = 0;
									else if ((CstApy < 0) && (CstApl1 + JcsApl1) < 0)
										Tmp_Dbl14 = 0;
									else if ((CstApy < 0) && ((CstApl1 + JcsApl1) == 0))
										Tmp_Dbl14 = 0;
									else
										Tmp_Dbl14 = CstApy - (CstApl1 + JcsApl1);

									if ((Tmp_Dbl14) > 0) {
										RptFlds[9] = MBString.Str_Fmt_Num(Tmp_Dbl14);
										Tmp_Dbl15 = Tmp_Dbl15 + Tmp_Dbl14;
									} else {
										RptFlds[9] = MBString.Str_Fmt_Cur(0);
									}

									// Column 10 flags actual cost above projected, and column 11
									// flags projected above budget.
									if (((CstApl1 + JcsApl1) > CstApy)) {
										RptFlds[10] = "x";
									} else {
										RptFlds[10] = "";
									}

									if (CstApy > ShdCst) {
										RptFlds[11] = "x";
									} else {
										RptFlds[11] = "";
									}

									// The projected total is the largest of budget, projected and
									// actual when that is positive. Failing that, it takes the
									// single negative value when the other two are zero. Example:
									// budget 500, projected 800 and actual 300 fail the first test
									// and take 800 from the second.
									if (((ShdCst > 0) && (ShdCst >= CstApy)) && (ShdCst >= (CstApl1 + JcsApl1))){
										RptFlds[12] = MBString.Str_Fmt_Cur(ShdCst);
										Tmp_Dbl18 = Tmp_Dbl18 + ShdCst;
									} else if (((CstApy > 0) && (CstApy > ShdCst)) && (CstApy >= (CstApl1 + JcsApl1))) {
										RptFlds[12] = MBString.Str_Fmt_Cur(CstApy);
										Tmp_Dbl18 = Tmp_Dbl18 + CstApy;
									} else if (((CstApl1 + JcsApl1) > 0) && ((CstApl1 + JcsApl1) >= ShdCst) && ((CstApl1 + JcsApl1) >= CstApy)) {
										RptFlds[12] = MBString.Str_Fmt_Cur(CstApl1 + JcsApl1);
										Tmp_Dbl18 = Tmp_Dbl18 + (CstApl1 + JcsApl1);
									} else if ((ShdCst < 0) && (CstApy == 0) && ((CstApl1 + JcsApl1) == 0)) {
										RptFlds[12] = MBString.Str_Fmt_Cur(ShdCst);
										Tmp_Dbl18 = Tmp_Dbl18 + ShdCst;
									} else if ((CstApy < 0) && (ShdCst == 0) && ((CstApl1 + JcsApl1) == 0)) {
										RptFlds[12] = MBString.Str_Fmt_Cur(CstApy);
										Tmp_Dbl18 = Tmp_Dbl18 + CstApy;
									} else if (((CstApl1 + JcsApl1) < 0) && (ShdCst == 0) && (CstApy == 0)) {
										RptFlds[12] = MBString.Str_Fmt_Cur(CstApl1 + JcsApl1);
										Tmp_Dbl18 = Tmp_Dbl18 + (CstApl1 + JcsApl1);
									}

									// Cash required is the larger of budget and projected, minus
									// actual, floored at zero. Example: budget 500, projected 800
									// and actual 300 go to the else branch and give 500.
									if (ShdCst > CstApy) {
										if ((ShdCst - (CstApl1 + JcsApl1)) < 0) {
											RptFlds[13] = MBString.Str_Fmt_Cur(0);
										} else {
											RptFlds[13] = MBString.Str_Fmt_Cur(ShdCst - (CstApl1 + JcsApl1));
											Tmp_Dbl19 = Tmp_Dbl19 + (ShdCst - (CstApl1 + JcsApl1));
										}
									} else {
										if ((CstApy - (CstApl1 + JcsApl1)) < 0) {
											RptFlds[13] = MBString.Str_Fmt_Cur(0);
										} else {
											RptFlds[13] = MBString.Str_Fmt_Cur(CstApy - (CstApl1 + JcsApl1));
											Tmp_Dbl19 = Tmp_Dbl19 + (CstApy - (CstApl1 + JcsApl1));
										}
									}

									// Formulas for the calculated columns

									string PrpFld = GlobalValues.CHR167 + "cde*cstprp" + GlobalValues.CHR167; // Prior periods per cost
									string MthFld = GlobalValues.CHR167 + "cde*thsmth" + GlobalValues.CHR167; // This period per cost
									string BdgFld = GlobalValues.CHR167 + "cde*trgcnt" + GlobalValues.CHR167; // Budget
									string PoFld = GlobalValues.CHR167 + "cde*isudpo" + GlobalValues.CHR167; // Issued PO
									string CdtFld = GlobalValues.CHR167 + "cde*cstdte" + GlobalValues.CHR167; // Cost to date

									// Difference
									Tmp_Buf = "cde*trgdif" + GlobalValues.CHR164 + BdgFld + "-" + PoFld;

									// Cost to date
									Tmp_Buf += GlobalValues.CHR177 + "cde*cstdte" + GlobalValues.CHR164 + PrpFld + "+" + MthFld;

									// Balance to complete
									string BalStr = "IF(AND(" + PoFld + "<=0," + CdtFld + "<=0),0," + PoFld + "-" + CdtFld + ")";
									// The balance to complete is the issued PO minus cost to date.
									// It is 0 when both are non-positive or when the difference is
									// not positive.
									Tmp_Buf += GlobalValues.CHR177 + "cde*balcmp" + GlobalValues.CHR164 + "IF(" + BalStr + ">0, " + BalStr + ",0)";

									// Projected total
									Tmp_Buf += GlobalValues.CHR177 + "cde*prjttl" + GlobalValues.CHR164;
									// The projected-total formula repeats the RptFlds[12] rules:
									// the MAX when any value is positive, otherwise the lone
									// negative value, otherwise 0.
									Tmp_Buf += "IF(OR(" + BdgFld + ">0," + PoFld + ">0," + CdtFld + ">0)";
									Tmp_Buf += ",MAX(" + BdgFld + "," + PoFld + "," + CdtFld + ")";
									Tmp_Buf += ",IF(AND(" + BdgFld + "<0," + PoFld + "=0," + CdtFld + "=0)," + BdgFld;
									Tmp_Buf += ",IF(AND(" + PoFld + "<0," + BdgFld + "=0," + CdtFld + "=0)," + PoFld;
									Tmp_Buf += ",IF(AND(" + CdtFld + "<0," + BdgFld + "=0," + PoFld + "=0)," + CdtFld;
									Tmp_Buf += ",0))))";

									// Cash Required
									Tmp_Buf += GlobalValues.CHR177 + "cde*cshreq" + GlobalValues.CHR164;
									// The cash-required formula uses the budget when it exceeds
									// the PO and the PO otherwise, minus cost to date and floored
									// at 0, in line with RptFlds[13].
									Tmp_Buf += "IF(" + BdgFld + ">" + PoFld;
									Tmp_Buf += ",IF(" + BdgFld + "-" + CdtFld + "<0,0," + BdgFld + "-" + CdtFld + ")";
									Tmp_Buf += ",IF(" + PoFld + "-" + CdtFld + "<0,0," + PoFld + "-" + CdtFld + "))";

									// The second column list repeats the first without the name
									// columns and *tc,*po, and is passed along with the formulas
									// in Tmp_Buf.
									ReportUtilities.Rpt_Usg_Str(
                                        conn,
                                        "cstcde*cdenum,cstcde*cdenme," +
                                        "cde*trgcnt," +
                                        "cde*isudpo," +
                                        "cde*trgdif," +
                                        "cde*cstprp,cde*thsmth," +
                                        "cde*cstdte," +
                                        "cde*balcmp," +
                                        "*tc,*po," +
                                        "cde*prjttl," +
                                        "cde*cshreq," 
                                        , RptLns[2], RptFlds, ref RptStr1, ref RptWth, ref GlobalValues.RptHdr,
                                        "cde*trgcnt,"
                                        + "cde*isudpo,"
                                        + "cde*trgdif,"
                                        + "cde*cstprp,cde*thsmth,"
                                        + "cde*cstdte,"
                                        + "cde*balcmp,"
                                        + "cde*prjttl,"
                                        + "cde*cshreq",
                                        Tmp_Buf
                                        );

									// Only the per-code sums are cleared, so the next code starts
									// at zero while the phase and grand sums keep growing.
									ShdCst = 0;
									CstApy = 0;
									CstApl1 = 0;
									JcsApl1 = 0;
								}
							}

							// Phase sums are folded into the grand sums here, before the phase
							// total prints and the phase sums are zeroed.
							Tmp_Dbl20 += Tmp_Dbl15;
							Tmp_Dbl16 += Tmp_Dbl18;
							Tmp_Dbl17 += Tmp_Dbl19;

							// On the phase total row the columns shift one place left of the
							// detail row. Column 8 is the over-projection sum, 11 the
							// projected-total sum and 12 the cash-required sum.
							RptFlds[1] = "Phase Totals:";
							RptFlds[2] = MBString.Str_Fmt_Num(ShdCst1);
							RptFlds[3] = MBString.Str_Fmt_Num(CstApy1);
							RptFlds[4] = MBString.Str_Fmt_Num(ShdCst1 - CstApy1);
							RptFlds[5] = MBString.Str_Fmt_Num(CstApl3);
							RptFlds[6] = MBString.Str_Fmt_Num(JcsApl3);
							RptFlds[7] = MBString.Str_Fmt_Num(CstApl3 + JcsApl3);
							RptFlds[8] = MBString.Str_Fmt_Num(Tmp_Dbl15);

							if (((CstApl3 + JcsApl3) > CstApy1)) {
								RptFlds[9] = "x";
							} else {
								RptFlds[9] = "";
							}

							if (CstApy1 > ShdCst1) {
								RptFlds[10] = "x";
							} else {
								RptFlds[10] = "";
							}

							RptFlds[11] = MBString.Str_Fmt_Num(Tmp_Dbl18);
							RptFlds[12] = MBString.Str_Fmt_Num(Tmp_Dbl19);

							ReportUtilities.Rpt_Wid_Orp(conn, "3,4", RptLns, GlobalValues.RptHdr, ref RptStr1, ref RptWth);
							ReportUtilities.Rpt_Usg_Str(conn, "", RptLns[3], RptFlds, ref RptStr1, ref RptWth, ref GlobalValues.RptHdr);

							// This uses the same column list as the detail line, marked as a
							// phase-total row.
							ReportUtilities.Rpt_Usg_Str(
                                conn,
                                "*ttlnme," 
                                + "cde*trgcnt,"
                                + "cde*isudpo," 
                                + "cde*trgdif," 
                                + "cde*cstprp,cde*thsmth,"
                                + "cde*cstdte," 
                                + "cde*balcmp," 
                                + "*tc,*po," 
                                + "cde*prjttl," 
                                + "cde*cshreq," 
                                , RptLns[4], RptFlds, ref RptStr1, ref RptWth, ref GlobalValues.RptHdr, PageObject.eRowType.ePhsTtl
                            );

							ReportUtilities.Rpt_Usg_Str(conn, "", RptLns[6], RptFlds, ref RptStr1, ref RptWth, ref GlobalValues.RptHdr);

							// Phase sums are cleared so the next phase starts at zero. The grand
							// sums and the OrgCst, OrgCst1 and PrjCst1 sums are kept.
							ShdCst1 = 0;
							CstApy1 = 0;
							CstApl3 = 0;
							JcsApl3 = 0;
							Tmp_Dbl15 = 0;
							Tmp_Dbl18 = 0;
							Tmp_Dbl19 = 0;
						}
						ReportUtilities.Rpt_Wid_Orp(conn, "5,4", RptLns, GlobalValues.RptHdr, ref RptStr1, ref RptWth);
						ReportUtilities.Rpt_Usg_Str(conn, "", RptLns[5], RptFlds, ref RptStr1, ref RptWth, ref GlobalValues.RptHdr);

						// Grand totals use Str_Fmt_Cur where the phase totals use Str_Fmt_Num, and
						// the fields sit in the same positions as the phase total row.
						RptFlds[1] = "Grand Totals:";
						RptFlds[2] = MBString.Str_Fmt_Cur(ShdCst2);
						RptFlds[3] = MBString.Str_Fmt_Cur(CstApy2);
						RptFlds[4] = MBString.Str_Fmt_Cur(ShdCst2 - CstApy2);
						RptFlds[5] = MBString.Str_Fmt_Cur(CstApl2);
						RptFlds[6] = MBString.Str_Fmt_Cur(JcsApl2);
						RptFlds[7] = MBString.Str_Fmt_Cur(CstApl2 + JcsApl2);
						RptFlds[8] = MBString.Str_Fmt_Cur(Tmp_Dbl20);

						if (((CstApl2 + JcsApl2) > CstApy2)) {
							RptFlds[9] = "x";
						} else {
							RptFlds[9] = "";
						}

						if (CstApy2 > ShdCst2) {
							RptFlds[10] = "x";
						} else {
							RptFlds[10] = "";
						}

						RptFlds[11] = MBString.Str_Fmt_Cur(Tmp_Dbl16);
						RptFlds[12] = MBString.Str_Fmt_Cur(Tmp_Dbl17);

						ReportUtilities.Rpt_Usg_Str(
                            conn,
                            "*ttlnme," 
                            + "cde*trgcnt,"
                            + "cde*isudpo," 
                            + "cde*trgdif," 
                            + "cde*cstprp,cde*thsmth,"
                            + "cde*cstdte," 
                            + "cde*balcmp," 
                            + "*tc,*po," 
                            + "cde*prjttl," 
                            + "cde*cshreq," 
                            , RptLns[4], RptFlds, ref RptStr1, ref RptWth, ref GlobalValues.RptHdr, PageObject.eRowType.eGrdTtl
                        );

						// Phs still holds the last phase row read, or the empty three-slot array
						// when no phase came back.
						ReportUtilities.Rpt_Usg_Str(conn, DatStr, RptLns[6], Phs, ref RptStr1, ref RptWth, ref GlobalValues.RptHdr);

						//	Detail Summary

						if (GlobalValues.RptCk1 == 1) {
							// The detail summary prints only when GlobalValues.RptCk1 is 1.
							ReportUtilities.Rpt_Wid_Orp(conn, "7,8,9,10,11,12,13,14", RptLns, GlobalValues.RptHdr, ref RptStr1, ref RptWth);
							ReportUtilities.Rpt_Usg_Str(conn, DatStr, RptLns[7], Phs, ref RptStr1, ref RptWth, ref GlobalValues.RptHdr);
							ReportUtilities.Rpt_Usg_Str(conn, DatStr, RptLns[8], Phs, ref RptStr1, ref RptWth, ref GlobalValues.RptHdr);

							// OrgCst1 is the job-wide net of the pcorln rows from the merge.
							RptFlds[1] = MBString.Str_Fmt_Cur(OrgCst1);
							ReportUtilities.Rpt_Usg_Str(conn, "issue*pchord", RptLns[9], RptFlds, ref RptStr1, ref RptWth, ref GlobalValues.RptHdr);

							// The sum is the sbcnln amounts plus the sbcgln rows that had a
							// non-blank vndctc.
							RptFlds[1] = MBString.Str_Fmt_Cur(PrjCst1 + OrgCst);
							ReportUtilities.Rpt_Usg_Str(conn, "issue*subcon", RptLns[10], RptFlds, ref RptStr1, ref RptWth, ref GlobalValues.RptHdr);

							ReportUtilities.Rpt_Usg_Str(conn, DatStr, RptLns[11], Phs, ref RptStr1, ref RptWth, ref GlobalValues.RptHdr);
							ReportUtilities.Rpt_Usg_Str(conn, DatStr, RptLns[12], Phs, ref RptStr1, ref RptWth, ref GlobalValues.RptHdr);
							ReportUtilities.Rpt_Usg_Str(conn, DatStr, RptLns[13], Phs, ref RptStr1, ref RptWth, ref GlobalValues.RptHdr);
							ReportUtilities.Rpt_Usg_Str(conn, DatStr, RptLns[14], Phs, ref RptStr1, ref RptWth, ref GlobalValues.RptHdr);
						}

						// This closes the report output. It runs only when the Rpt_Chk_Scr check
						// passed.
						ReportUtilities.Rpt_End_Rpt(conn, ref RptStr1);
					}
					
					// The shared fields are restored both when the report ran and when the check
					// failed. An exception leaves the block before this point, so they are not
					// restored on that path.
					ReportObjects.DataField1[2] = DataFld1_Sav;
					ReportObjects.DataField2[2] = DataFld2_Sav;
					GlobalValues.RepSel = RepSel_Cur;
				}
			} catch (CustomErrorException ex) {
				// Report-level exceptions are logged and rethrown unchanged. Any other exception
				// is logged and wrapped with the method name and its message.
				Log.Exception(ex);
				throw;
			} catch (NoRecordsFoundException ex) {
				Log.Exception(ex);
				throw;
			} catch (Exception ex) {
				Log.Exception(ex);
				throw new ZalriRix.ReportManager.CustomErrorException("Error in Rpt06010536. " + ex.Message);
			}
		}

	}

}
