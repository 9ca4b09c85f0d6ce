/*
 * Builds the Nevada workers' comp report. It loads every comp code from wkrcmp into a table
 * indexed from 1 and reads the NV wage maximum from payded. It then walks payroll checks ordered
 * by employee, starting from January 1 of the reporting year. For each employee it adds subject
 * wages per comp code from three sources: the check's tmcdln lines, a salary fallback, and a
 * reconciliation against gross. The running total is capped at the maximum, and only checks in the
 * selected period are credited. Employees with credited wages get a section per code, and a
 * closing summary prices each code with its rate and modifiers. The buffer c and width i are
 * passed by ref through every print call, so those calls must stay in output order.
 */
using System;
using System.Windows.Forms;
using ZalriRix.DataAccess;
using ZalriRix.DateUtilities;
using ZalriRix.NumberUtilities;
using ZalriRix.PrintingUtilities;
using ZalriRix.ReportManager;
using ZalriRix.StringUtilities;

namespace ZalriRix.Reporting {
	public partial class PayrollReports {
		/// <summary>
		/// RptLns holds the report's template lines, used from index 1 to 11, and a[] carries the
		/// values for the line being printed. Report errors are logged and rethrown unchanged; any
		/// other exception is logged and wrapped in a CustomErrorException.
		/// </summary>
		public static void Rpt05010582(string[] RptLns) {
			string[] a = new string[11];
			string c = "";
			string e = "";
			int i = 0;
			string j = "";
			string x = "";
			string tFldClc = "", tWhrFld = "";
			string i_pyr = "";
			int rpt_cnt = 0;
			int fld_cnt = 0;
			string tWrkCmp = "", tmpWcRec = "";
			string tPayrec = "";
			string chk_stt = "";
			string sFirst = "", sMiddle = "", sLast = "";
			int wc_max = 0;
			// NV wage ceiling per employee for the year, taken from payded.dftmax.
			decimal max = default(decimal);
			decimal maxtyp = default(decimal);
			// Job-number bounds for the range test on each line; with both at zero the test passes
			// every line.
			decimal maxmin = default(decimal);
			decimal maxmax = default(decimal);
			decimal e_empnum = default(decimal);
			decimal num_wrk = default(decimal);
			// Employee's wages counted toward max for the year, including checks before the
			// selected start.
			decimal emp_ttl = default(decimal);
			decimal tmp1 = default(decimal);
			decimal tmp3 = default(decimal);
			decimal tmp4 = default(decimal);
			decimal pcrt = default(decimal);
			decimal tot_prs = default(decimal);
			// Set to -1 when the current check falls in the reported period; 0 means it only
			// counts toward the cap.
			int rpt_nxt = 0;
			int sys_typ = 0;
			decimal e_cmpnum = default(decimal);
			decimal tmcdln_jobnum = default(decimal);
			string wk_stt = "";
			decimal ded_ttl = default(decimal);
			decimal clc_num = default(decimal);
			int ded_typ = 0;
			decimal tmpWrkCmp = default(decimal);
			string w_num = "";
			string tmpHdr = "";
			decimal x_cmpttl = default(decimal);
			decimal t_emp_ttl = default(decimal);
			string tDll = "", tSel = "";
			decimal t_dll_ttl = default(decimal);
			// rpt_ck turns -1 once any wage of the employee is credited to a code, which decides
			// whether the employee section prints.
			int rpt_ck = 0, wc_cmp = 0;
			decimal t_cmp_amt = default(decimal);
			// Sum of every line amount on the current check regardless of state or cap, compared
			// later with the check's adjusted gross.
			decimal prt_emp_ttl = default(decimal);
			decimal t_all_ttl = default(decimal);
			int chk_typ = 0;
			// Selection text saved at entry so it can be put back into GlobalValues.RepSel once
			// the report has printed.
			string tmpSel = GlobalValues.RepSel;

			try {
				// One connection serves every query and lookup and is disposed when the using
				// block ends, also when an exception leaves it.
				using (NorveTor.SQL.Connection con = DatabaseConnection.singleton.Database.CreateConnection()) {
					//Put the Test for Reporting Years/Workman's Comp Limits
					tWrkCmp = "wkrcmp.recnum";
					tmpWcRec = "Select " + tWrkCmp + " from wkrcmp";

					string[] tmpstr = new string[2];
					RowData tmpRows = con.ReadData(tmpWcRec);
					var tList = tmpRows.GetFieldData();

					// wc_max first sizes the arrays from the row count, then is reset and
					// recounted in the loop, so it ends equal to the number of codes stored.
					wc_max = tList.Count;
					// Arrays are one larger and used from index 1, matching the wc_cmp position
					// returned by Sch_Num_Cur; index 0 stays unused. sptmp holds the codes, spemtt
					// the report-wide wages per code, and tot_wrk2 one employee's wages per code.
					decimal[] sptmp = new decimal[wc_max + 1];
					decimal[] spemtt = new decimal[wc_max + 1];
					decimal[] tot_wrk2 = new decimal[wc_max + 1];

					wc_max = 0;

					// [1] is the work comp value
					foreach (var tStr in tList) {
						tmpstr = MBString.ConvertToStringArray(tStr);
						wc_max += 1;
						sptmp[wc_max] = tmpstr[1].Str_Num_Val();
					}

					// Get the payded record for the Next Year, check the set up for the wage limit rule
					tWrkCmp = "payded.dftmax,payded.maxtyp";
					// Only the first matching payded row is used; with none, max and maxtyp stay
					// zero and the checks below stop the report.
					tmpWcRec = "Select " + tWrkCmp + " from payded where payded.taxtyp = 11 and Ucase$(payded.taxste) = 'NV '";
					tmpstr = new string[3];
					tmpRows = con.ReadData(tmpWcRec);
					tList = tmpRows.GetFieldData();

					if (tList.Count > 0) {
						tmpstr = MBString.ConvertToStringArray(tList[0]);
						max = tmpstr[1].Str_Num_Val();
						maxtyp = tmpstr[2].Str_Num_Val();
					}

					// maxtyp must be 1 through 4 to go on; zero, which is also the result when no
					// payded row was found, or 5 and above ends the report. The stop flag is set
					// before each throw.
					if (maxtyp == 0 || maxtyp >= 5) {
						PrintingStopLight.IsRed = true;
						throw new CustomErrorException("Cannot run the Nevada Workers Comp report because the Nevada workers comp calculation needs to have the maximum set to wages and not dollars!.");
					}

					// A zero maximum would make every emp_ttl < max test false so nothing could be
					// credited, so the report stops instead.
					if (max == 0) {
						PrintingStopLight.IsRed = true;
						throw new CustomErrorException("No Nevada workers comp maximum found! (Nevada workers comp calculation needs to have the maximum wages in the default maximum to run this report.");
					}

					c = GlobalValues.RptHdr;
					e = GlobalValues.RptHdr;
					// Each header line gives a width as its third tab-separated value, and i ends
					// as the sum over all lines. e is consumed by ref, so the loop runs once per
					// header line until it is empty.
					while (e.Length > 0) {
						i = (int) (i + MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref e, "\t")));
						j = MBString.Str_Nxt_Str(2, ref e, GlobalValues.CrtLnf);
					}

					tPayrec = "payrec.empnum,payrec.recnum,payrec.chknum,payrec.payprd,payrec.taxste,payrec.salary,payrec.grspay,payrec.chkdte";

					// Rpt_Whr_Rpt builds the employee filter into tDll and may change
					// GlobalValues.RepSel, which is restored right after.
					tSel = GlobalValues.RepSel;
					ReportUtilities.Rpt_Whr_Rpt(con, "payrec.empnum", ref tDll);
					if (tDll.Length > 0) tDll = " And " + tDll;
					GlobalValues.RepSel = tSel;

					// Only the upper end of a date range goes into the SQL; the lower end goes to
					// i_pyr and is tested per check. The pay-period range is tried first, so it
					// wins when both are filled. With neither, chk_typ stays 0 and every check is
					// reported.
					if (ReportObjects.Selection2[2].ToString().Trim() != "") {
						chk_typ = 1;
						i_pyr = ReportObjects.Selection1[2];
						tDll = tDll + " And payrec.payprd <= #" + ReportObjects.Selection2[2] + "#";
					}
					else if (ReportObjects.Selection2[3].ToString().Trim() != "") {
						chk_typ = 2;
						i_pyr = ReportObjects.Selection1[3];
						tDll = tDll + " And payrec.chkdte <= #" + ReportObjects.Selection2[3] + "#";
					}

                    // check the reporting year
                    int dt_yr = 0;
                    // A range sets the year only if both ends fall in the same year, the
                    // check-date range before the pay-period one. A range running from one year
                    // into the next yields no year from that range, and if neither yields one the
                    // report stops.
                    int dt1yr = DateUtilities.MBDate.GetYearValue(ReportObjects.Selection1[3]);
                    int dt2yr = DateUtilities.MBDate.GetYearValue(ReportObjects.Selection2[3]);
                    if (dt1yr == dt2yr) dt_yr = dt2yr;
                    if (dt_yr == 0) {
                        int dt3yr = DateUtilities.MBDate.GetYearValue(ReportObjects.Selection1[2]);
                        int dt4yr = DateUtilities.MBDate.GetYearValue(ReportObjects.Selection2[2]);
                        if (dt3yr == dt4yr) dt_yr = dt4yr;
                    }
                    if (dt_yr == 0) {
                        PrintingStopLight.IsRed = true;
                        throw new CustomErrorException("Unable to run the Workers Comp report."
                            + "\n\nYou need to enter a date range from a single calendar year."
                            + " The program uses these dates to determine the reporting year for which"
                            + " to calculate reportable wages, considering the annual maximum wage subject to workers compensation.");
                    }
                    // setting the year
                    string min_dt = DateUtilities.MBDate.CreateNewDateString(dt_yr, 1, 1, false);

					// Checks are read from January 1 of the reporting year, not from the selected
					// start, so earlier wages fill emp_ttl toward the annual maximum without being
					// reported. Example: with max 36000, 30000 paid before the start and 10000
					// after, only 6000 is credited to comp codes.
					string tmpSrt = "Select " + tPayrec + " from payrec Where payrec.status Between 2 and 3 And payrec.paytyp <> 5";
                    tmpSrt += " And payrec.chkdte >= #" + min_dt + "#";
					tmpSrt = ReportUtilities.BuildNewQuery(tmpSrt, tDll, " Order By payrec.empnum, payrec.recnum");

					// x lists the fields the report may show, extended by custom calculation and
					// where fields; it is only passed to Rpt_Chk_Scr and is not the payroll query.
					x = "payrec.empnum,payrec.recnum,payrec.chknum,payrec.payprd,payrec.taxste,payrec.salary,payrec.grspay,payrec.chkdte";
					x += ",wkrcmp.recnum,payded.dftmax,payded.maxtyp,payded.taxtyp,payded.taxste";
					x += ",tmcdln.paytyp,tmcdln.hrswrk,tmcdln.cmpcde,tmcdln.jobnum,tmcdln.payrte,tmcdln.bensub,tmcdln.cmpsub,tmcdln.pcerte,tmcdln.pieces";
					x += ",wkrcmp.taxste,employ.wrkcmp,tmcddd.clcnum,tmcddd.amount,employ.fstnme,employ.midini,employ.lstnme,wkrcmp.cdenme,wkrcmp.expmod,wkrcmp.addmod";

					// Add Custom Calculation Fields to Select String
					tFldClc = StandardReports.Rpt_Fld_Clc();

					// Adds Custom Where Fields to Query for Filtering
					tWhrFld = StandardReports.Rpt_Whr_Fld();
					x = x + tFldClc + tWhrFld;

					// A -1 from Rpt_Chk_Scr ends the report with the stop flag set and no
					// exception.
					if (StandardReports.Rpt_Chk_Scr(ref x) == -1) {
						PrintingStopLight.IsRed = true;
						return;
					}

					// tPayrec is reused as the out value for the returned field list, and fld_cnt
					// is its comma count plus one.
					RowData r = con.ReadData(tmpSrt, false, out tPayrec, false, false);
					var results = r.GetFieldData();
					rpt_cnt = results.Count; //payroll

					fld_cnt = MBString.Str_Ins_Cnt(tPayrec, ",") + 1;
					string[] tmpPay = new string[fld_cnt + 1];

					// An empty result throws NoRecordsFoundException, which the catch below logs
					// and rethrows unchanged.
					if (rpt_cnt == 0) { //payroll
						PrintingStopLight.IsRed = true;
						throw new NoRecordsFoundException();
					}

					int row_s = 0;

					// Rows are ordered by empnum, so the outer loop starts an employee and the
					// inner loop consumes that employee's consecutive rows; row_s only advances
					// inside the inner loop.
					while (row_s < results.Count) { //payroll
						tmpPay = MBString.ConvertToStringArray(results[row_s]);

						// DoEvents lets the window handle pending messages during the long loop,
						// and the stop flag is checked right after; a set flag returns without
						// printing the rest.
						Application.DoEvents();

						if (PrintingStopLight.IsRed) return;

						e_empnum = tmpPay[1].Str_Num_Val();
						num_wrk = e_empnum;
						// Per-employee figures are reset here, while spemtt keeps the report-wide
						// sums.
						tot_wrk2 = new decimal[wc_max + 1];

						emp_ttl = 0;
						t_all_ttl = 0;
						rpt_ck = 0;

						// Ends when the preloaded next row belongs to another employee, or when
						// num_wrk was set to -1 after the last row.
						while (num_wrk == e_empnum) {
							// Once emp_ttl reaches max, the employee's remaining checks are
							// skipped but still consumed.
							if (emp_ttl < max) {
								// tmpPay follows the field order of tPayrec: [2] recnum, [4]
								// payprd, [5] taxste, [6] salary, [7] grspay, [8] chkdte.
								tmp1 = tmpPay[2].Str_Num_Val();
								prt_emp_ttl = 0;
								chk_stt = tmpPay[5];
								tmp3 = tmpPay[6].Str_Num_Val();
								pcrt = 0;
								tot_prs = 0;
								rpt_nxt = 0;

								// rpt_nxt becomes -1 when the check's date of the chosen kind is
								// on or after i_pyr. An empty date leaves it 0, so that check only
								// counts toward the cap.
								switch (chk_typ) {
									case 0:
										rpt_nxt = -1;
										break;
									case 1:
										// make sure it is not empty for condition 1 or 2
										if (tmpPay[4].Length > 0 && MBDate.Date2Num(tmpPay[4]) >= MBDate.Date2Num(i_pyr)) {
											rpt_nxt = -1;
										}
										break;
									case 2:
										if (tmpPay[8].Length > 0 && MBDate.Date2Num(tmpPay[8]) >= MBDate.Date2Num(i_pyr)) {
											rpt_nxt = -1;
										}
										break;
								}

								tWrkCmp = "paytyp.systyp,tmcdln.hrswrk,tmcdln.cmpcde,tmcdln.jobnum,tmcdln.payrte,tmcdln.bensub,tmcdln.cmpsub,tmcdln.pcerte,tmcdln.pieces";
								// Reads the check's lines by tmcdln.recnum. Columns of tmpstr: [1]
								// systyp, [2] hrswrk, [3] cmpcde, [4] jobnum, [5] payrte, [6]
								// bensub, [8] pcerte, [9] pieces.
								tmpWcRec = "Select " + tWrkCmp + " from tmcdLn,paytyp,tmcdln inner join paytyp on tmcdln.paytyp = paytyp.recnum Where tmcdln.recnum = " + tmp1;

								tmpstr = new string[10];
								RowData dlsRows = con.ReadData(tmpWcRec, false, true);

								var tmpDls = dlsRows.GetFieldData();
								if (tmpDls.Count > 0) {
									foreach (var tStr in tmpDls) {
										tmpstr = MBString.ConvertToStringArray(tStr);
										// First pass: pcrt sums hrswrk over systyp 1 to 6 lines;
										// other systyp values add nothing.
										sys_typ = (int)tmpstr[1].Str_Num_Val();
										switch (sys_typ) {
											case 1:
											case 2:
											case 3:
											case 4:
											case 5:
											case 6:
												pcrt = pcrt + tmpstr[2].Str_Num_Val();
												break;
										}
									}

									// tot_prs spreads the check's salary over pcrt. Example:
									// salary 800 and hrswrk totalling 40 give tot_prs 20, which is
									// added per unit of hrswrk in every line amount below.
									if (tmp3 > 0 && pcrt > 0) {
										tot_prs = tmp3 / pcrt;
									}
								}

								tmpstr = new string[10];

								// Second pass credits each line to its comp code; lines without a
								// positive cmpcde are skipped.
								foreach (var tStr in tmpDls) {
									tmpstr = MBString.ConvertToStringArray(tStr);
									e_cmpnum = tmpstr[3].Str_Num_Val();
									tmcdln_jobnum = tmpstr[4].Str_Num_Val();
									if (e_cmpnum <= 0) {
										continue;
									}

									// The code's state must equal "NV" exactly, since the
									// comparison neither trims nor uppercases.
									wk_stt = MiddleMan.GetField(con, "wkrcmp", "taxste", e_cmpnum.ToString(), "recnum");

									// wc_cmp is the code's position in sptmp; zero means the code
									// is not in wkrcmp, and the report stops with a message.
									wc_cmp = MBNumber.Sch_Num_Cur(1, sptmp, e_cmpnum, sptmp.GetUpperBound(0));

									if (wc_cmp > 0) {
										sys_typ = (int)tmpstr[1].Str_Num_Val();
										// For systyp 1 to 6 the line amount is hrswrk × payrte +
										// bensub + hrswrk × tot_prs. Example: 40 × 15 + 0 + 40 ×
										// 20 = 1400.
										switch (sys_typ) {
											case 1:
											case 2:
											case 3:
											case 4:
											case 5:
											case 6:
												if (wk_stt == "NV" && emp_ttl < max) {
													if (rpt_nxt == -1) {
														// A line outside a set job range still raises
														// emp_ttl but credits no code.
														if ((tmcdln_jobnum >= maxmin && tmcdln_jobnum <= maxmax)
															|| (maxmin == 0 && maxmax == 0)) {
															// If the line would pass max, only the part up to
															// max is credited. Example: max 36000, emp_ttl 35500
															// and a line of 1400 put 500 on the code and set
															// emp_ttl to 36000.
															if (emp_ttl + tmpstr[2].Str_Num_Val() * tmpstr[5].Str_Num_Val() + tmpstr[6].Str_Num_Val()
																+ (tmpstr[2].Str_Num_Val() * tot_prs) > max) {
																rpt_ck = -1;
																tot_wrk2[wc_cmp] += max - emp_ttl;
																emp_ttl = max;
															}
															else {
																rpt_ck = -1;
																tot_wrk2[wc_cmp] += tmpstr[2].Str_Num_Val() * tmpstr[5].Str_Num_Val() + tmpstr[6].Str_Num_Val()
																	+ tmpstr[2].Str_Num_Val() * tot_prs;
																emp_ttl = emp_ttl + tmpstr[2].Str_Num_Val() * tmpstr[5].Str_Num_Val() + tmpstr[6].Str_Num_Val()
																	+ (tmpstr[2].Str_Num_Val() * tot_prs);
															}
														}
														else {
															if (emp_ttl + tmpstr[2].Str_Num_Val() * tmpstr[5].Str_Num_Val() + tmpstr[6].Str_Num_Val() + (tmpstr[2].Str_Num_Val() * tot_prs) > max) {
																emp_ttl = max;
															}
															else {
																emp_ttl = emp_ttl + tmpstr[2].Str_Num_Val() * tmpstr[5].Str_Num_Val() + tmpstr[6].Str_Num_Val() + (tmpstr[2].Str_Num_Val() * tot_prs);
															}
														}
													} // rpt_nxt = -1
													else { // rpt_nxt <> -1
														// Checks before the start add to emp_ttl with the
														// same cap, but credit nothing and leave rpt_ck
														// unchanged.
														if (emp_ttl + tmpstr[2].Str_Num_Val() * tmpstr[5].Str_Num_Val() + tmpstr[6].Str_Num_Val() + tmpstr[2].Str_Num_Val() * tot_prs
															> max) {
															emp_ttl = max;
														}
														else {
															emp_ttl = emp_ttl + tmpstr[2].Str_Num_Val() * tmpstr[5].Str_Num_Val() + tmpstr[6].Str_Num_Val()
																+ (tmpstr[2].Str_Num_Val() * tot_prs);
														}
													}
												} // end of wk_stt = NV and emp_ttl < max
												// prt_emp_ttl receives every line's amount whatever
												// its state or the cap, so the reconciliation below
												// compares whole-check figures.
												prt_emp_ttl = prt_emp_ttl + tmpstr[2].Str_Num_Val() * tmpstr[5].Str_Num_Val() + tmpstr[6].Str_Num_Val()
																+ (tmpstr[2].Str_Num_Val() * tot_prs);
												break;
											// systyp 7 lines use pieces × pcerte + bensub + hrswrk
											// × tot_prs instead; the cap and crediting follow the
											// same pattern.
											case 7:
												if (wk_stt == "NV" && emp_ttl < max) {
													if (rpt_nxt == -1) {
														if ((tmcdln_jobnum >= maxmin && tmcdln_jobnum <= maxmax)
															|| (maxmin == 0 && maxmax == 0)) {
															rpt_ck = -1;
															if (emp_ttl + tmpstr[9].Str_Num_Val() * tmpstr[8].Str_Num_Val() + tmpstr[6].Str_Num_Val() + tmpstr[2].Str_Num_Val() * tot_prs > max) {
																tot_wrk2[wc_cmp] += max - emp_ttl;
																emp_ttl = max;
															}
															else {
																tot_wrk2[wc_cmp] += tmpstr[9].Str_Num_Val() * tmpstr[8].Str_Num_Val() + tmpstr[6].Str_Num_Val()
																	+ (tmpstr[2].Str_Num_Val() * tot_prs);
																emp_ttl = emp_ttl + tmpstr[9].Str_Num_Val() * tmpstr[8].Str_Num_Val() + tmpstr[6].Str_Num_Val()
																	+ (tmpstr[2].Str_Num_Val() * tot_prs);
															}
														}
														else {
															if (emp_ttl + tmpstr[9].Str_Num_Val() * tmpstr[8].Str_Num_Val() + tmpstr[6].Str_Num_Val() + tmpstr[2].Str_Num_Val() * tot_prs > max) {
																emp_ttl = max;
															}
															else {
																emp_ttl = emp_ttl + tmpstr[9].Str_Num_Val() * tmpstr[8].Str_Num_Val() + tmpstr[6].Str_Num_Val() + tmpstr[2].Str_Num_Val() * tot_prs;
															}
														}
													} // rpt_nxt = -1
													else {  // rpt_nxt <> -1
														if (emp_ttl + tmpstr[9].Str_Num_Val() * tmpstr[8].Str_Num_Val() + tmpstr[6].Str_Num_Val() + tmpstr[2].Str_Num_Val() * tot_prs
															> max) {
															emp_ttl = max;
														}
														else {
															emp_ttl = emp_ttl + tmpstr[9].Str_Num_Val() * tmpstr[8].Str_Num_Val() + tmpstr[6].Str_Num_Val()
																+ (tmpstr[2].Str_Num_Val() * tot_prs);
														}
													}
												}  // end of wk_stt = NV and emp_ttl < max
												prt_emp_ttl = prt_emp_ttl + tmpstr[9].Str_Num_Val() * tmpstr[8].Str_Num_Val() + tmpstr[6].Str_Num_Val()
																+ (tmpstr[2].Str_Num_Val() * tot_prs);
												break;
											case 9: // Other Payment Type
												// systyp 9 lines count payrte + bensub only, with no
												// salary share.
												if (wk_stt == "NV" && emp_ttl < max) {
													if (rpt_nxt == -1) {
														if ((tmcdln_jobnum >= maxmin && tmcdln_jobnum <= maxmax)
															|| (maxmin == 0 && maxmax == 0)) {
															if (emp_ttl + tmpstr[5].Str_Num_Val() + tmpstr[6].Str_Num_Val() > max) {
																rpt_ck = -1;
																tot_wrk2[wc_cmp] += max - emp_ttl;
																emp_ttl = max;
															}
															else {
																rpt_ck = -1;
																tot_wrk2[wc_cmp] += tmpstr[5].Str_Num_Val() + tmpstr[6].Str_Num_Val();
																emp_ttl = emp_ttl + tmpstr[5].Str_Num_Val() + tmpstr[6].Str_Num_Val();
															}
														}
														else {
															if (emp_ttl + tmpstr[5].Str_Num_Val() + tmpstr[6].Str_Num_Val() > max) {
																emp_ttl = max;
															}
															else {
																emp_ttl = emp_ttl + tmpstr[5].Str_Num_Val() + tmpstr[6].Str_Num_Val();
															}
														}
													} // rpt_nxt = -1
													else {  // rpt_nxt <> -1
														if (emp_ttl + tmpstr[5].Str_Num_Val() + tmpstr[6].Str_Num_Val() > max) {
															emp_ttl = max;
														}
														else {
															emp_ttl = emp_ttl + tmpstr[5].Str_Num_Val() + tmpstr[6].Str_Num_Val();
														}
													}
												} // end of wk_stt = NV and emp_ttl < max
												prt_emp_ttl = prt_emp_ttl + tmpstr[5].Str_Num_Val() + tmpstr[6].Str_Num_Val();
												break;
										}
									}
									else {
										PrintingStopLight.IsRed = true;
										throw new CustomErrorException("Warning: Missing compensation code#" + e_cmpnum.ToString() + ". Enter this comp code and re-run report.");
									}
								}

								// Fallback for an NV check with salary but no systyp 1 to 6 line:
								// the whole salary goes to the comp code in employ.wrkcmp, capped
								// the same way. A code not found in sptmp is passed over here
								// without an error.
								if (pcrt == 0 && tmp3 != 0 && chk_stt == "NV" && maxmin == 0) {
									tmp4 = MiddleMan.GetField(con, "employ", "wrkcmp", e_empnum.ToString(), "recnum").Str_Num_Val();
									wc_cmp = MBNumber.Sch_Num_Cur(1, sptmp, tmp4, sptmp.GetUpperBound(0));
									if (wc_cmp > 0) {
										e_cmpnum = sptmp[wc_cmp];
										wk_stt = MiddleMan.GetField(con, "wkrcmp", "taxste", e_cmpnum.ToString(), "recnum");
										if (wk_stt == "NV" && emp_ttl < max) {
											// A nonzero rpt_nxt means the check is in the reported
											// period.
											if (rpt_nxt != 0) {
												if (emp_ttl + tmp3 > max) {
													rpt_ck = -1;
													tot_wrk2[wc_cmp] += max - emp_ttl;
													emp_ttl = max;
												}
												else {
													rpt_ck = -1;
													tot_wrk2[wc_cmp] += tmp3;
													emp_ttl = emp_ttl + tmp3;
												}
											}
											else { // rpt_nxt = 0 // not pay types and comp directed
												if (emp_ttl + tmp3 > max) {
													emp_ttl = max;
												}
												else {
													emp_ttl = emp_ttl + tmp3;
												}
											}
										}
										prt_emp_ttl = prt_emp_ttl + tmp3;
									}
								}

								// Reconciliation, done only while under max: ded_ttl starts at
								// grspay, drops clctyp 1 deductions whose payded.wkrcmp is zero,
								// and adds clctyp 2 to 4 ones whose wkrcmp is nonzero.
								if (chk_stt == "NV" && emp_ttl < max) {
									tWrkCmp = "tmcddd.clcnum,tmcddd.amount";
									tmpWcRec = "Select " + tWrkCmp + " From tmcddd Where recnum = " + tmpPay[2].Str_Num_Val().ToString();
									tmpstr = new string[3];

									RowData dedRows = con.ReadData(tmpWcRec, false, true);

									var tmpDed = dedRows.GetFieldData();
									ded_ttl = tmpPay[7].Str_Num_Val();
									foreach (var tStr in tmpDed) {
										tmpstr = MBString.ConvertToStringArray(tStr);
										clc_num = tmpstr[1].Str_Num_Val();
										// type of deduction
										ded_typ = (int) MiddleMan.GetField(con, "payded", "clctyp", clc_num.ToString(), "recnum").Str_Num_Val();
										switch (ded_typ) {
											case 1:
												if (MiddleMan.GetField(con, "payded", "wkrcmp", clc_num.ToString(), "recnum").Str_Num_Val() == 0) {
													ded_ttl -= tmpstr[2].Str_Num_Val();
												}
												break;
											case 2:
											case 3:
											case 4:
												if (MiddleMan.GetField(con, "payded", "wkrcmp", clc_num.ToString(), "recnum").Str_Num_Val() != 0) {
													ded_ttl += tmpstr[2].Str_Num_Val();
												}
												break;
										}

									} // end of for each ded

									// A gap of half a cent or more between the adjusted gross and
									// the line total goes to the employee's employ.wrkcmp code.
									// Example: grspay 1000, a clctyp 1 deduction of 50 with wkrcmp
									// zero, and lines totalling 900 leave 50 to credit.
									if (Math.Abs(ded_ttl - prt_emp_ttl) >= .005M) {
										// picks up the workers comp field from employ
										tmpWrkCmp = MiddleMan.GetField(con, "employ", "wrkcmp", e_empnum.ToString(), "recnum").Str_Num_Val();
										wk_stt = MiddleMan.GetField(con, "wkrcmp", "taxste", tmpWrkCmp.ToString(), "recnum");
										if (wk_stt == "NV") {
											wc_cmp = MBNumber.Sch_Num_Cur(1, sptmp, tmpWrkCmp, sptmp.GetUpperBound(0));
											if (wc_cmp > 0) {
												// The gap is credited, capped, only for a reported
												// check with both job bounds zero; otherwise it is
												// only added to emp_ttl.
												if (rpt_nxt != 0 && maxmin == 0 && maxmax == 0) {
													if (emp_ttl + ded_ttl - prt_emp_ttl > max) {
														rpt_ck = -1;
														tot_wrk2[wc_cmp] += max - emp_ttl;
														emp_ttl = max;
													}
													else {
														rpt_ck = -1;
														tot_wrk2[wc_cmp] += ded_ttl - prt_emp_ttl;
														emp_ttl = emp_ttl + ded_ttl - prt_emp_ttl;
													}
												}
												else {
													emp_ttl = emp_ttl + ded_ttl - prt_emp_ttl;
												}
											}
											else {
												PrintingStopLight.IsRed = true;
												throw new CustomErrorException("Warning: Missing compensation code#" + tmpWrkCmp.ToString() + ". Enter this comp code and re-run report.");
											}
										}
									}
								}
							} // emp_ttl < max

							// tmpPay is cleared, then the next row is preloaded so the inner loop
							// can see whose it is; the outer loop converts that row again when the
							// employee changes.
							tmpPay = new string[tmpPay.GetUpperBound(0) + 1];
							row_s += 1;
							if (row_s < results.Count) { //payroll
								tmpPay = MBString.ConvertToStringArray(results[row_s]);
								num_wrk = tmpPay[1].Str_Num_Val();
							}
							else {
								num_wrk = -1;
							}

						}  // end of while payrec.empnum = num_wrk
						// An employee prints only when an amount was credited to a code. When
						// RptCk1 is nonzero, printing is skipped but spemtt still gathers the
						// totals.
						if (rpt_ck != 0) {
							if (GlobalValues.RptCk1 == 0) {
								a[1] = e_empnum.ToString();
								// The name comes back tab-separated as first, middle and last, and
								// the middle part is left out when empty.
								w_num = MiddleMan.GetField(con, "employ", "fstnme,midini,lstnme", e_empnum.ToString(), "recnum");
								sFirst = MBString.Str_Nxt_Str(1, ref w_num, "\t");
								sMiddle = MBString.Str_Nxt_Str(1, ref w_num, "\t");
								sLast = MBString.Str_Nxt_Str(1, ref w_num, "\t");
								if (sMiddle != "") {
									a[2] = sFirst + " " + sMiddle + " " + sLast;
								}
								else {
									a[2] = sFirst + " " + sLast;
								}

                                // Rpt_Wid_Orp receives the template numbers about to print, "1,2"
                                // here, along with c and i by ref.
                                ReportUtilities.Rpt_Wid_Orp(con, "1,2", RptLns, GlobalValues.RptHdr, ref c, ref i);
                                ReportUtilities.Rpt_Usg_Str(con, "payrec*empnum,payrec*empnme", RptLns[1], a, ref c, ref i, ref GlobalValues.RptHdr, PageObject.eRowType.SECTION_HDR);
							}
                            // Only codes with credited wages print. t_all_ttl adds them for the
                            // employee's total line and is only gathered when detail prints.
                            for (int tmpJ = 1; tmpJ <= wc_max; tmpJ++) {
								if (Math.Abs(tot_wrk2[tmpJ]) > 0) {
									spemtt[tmpJ] += tot_wrk2[tmpJ];
									if (GlobalValues.RptCk1 == 0) {
										e_cmpnum = sptmp[tmpJ];
										a[1] = e_cmpnum.ToString().Trim();
                                        a[2] = MiddleMan.GetField(con, "wkrcmp", "cdenme", e_cmpnum.ToString(), "recnum");
										a[3] = MBString.Str_Fmt_Num(tot_wrk2[tmpJ]);
                                        ReportUtilities.Rpt_Usg_Str(con, "payrec*cmpnum,payrec*cmpnme,payrec*sbjwge", RptLns[2], a, ref c, ref i, ref GlobalValues.RptHdr);
										t_all_ttl += tot_wrk2[tmpJ];
									}
								}
							} // for j = 1 to wc_max
							// now we would put in an endsec here with the total amount
							if (GlobalValues.RptCk1 == 0) {
								// RptLns[3] to [5] close the employee section, with [4] carrying
								// t_all_ttl as an END_SECTION row.
								a[1] = MBString.Str_Fmt_Num(t_all_ttl);
                                ReportUtilities.Rpt_Wid_Orp(con, "3,4", RptLns, GlobalValues.RptHdr, ref c, ref i);
                                ReportUtilities.Rpt_Usg_Str(con, "", RptLns[3], a, ref c, ref i, ref GlobalValues.RptHdr);
                                ReportUtilities.Rpt_Usg_Str(con, "payrec*sbjwge", RptLns[4], a, ref c, ref i, ref GlobalValues.RptHdr, PageObject.eRowType.END_SECTION);
                                ReportUtilities.Rpt_Usg_Str(con, "", RptLns[5], a, ref c, ref i, ref GlobalValues.RptHdr);
							}
						} // if rpt_ck = -1, at least one wkr comp code was printed for employee
					} // while rows remain
                    // tmpHdr lists the RptLns numbers used by the summary, with 9 repeated once
                    // per code that will print, followed by 10 and 11.
                    if (GlobalValues.RptCk1 == 0) {
                        tmpHdr = "6,7,8";
                        for (int tmpJ = 1; tmpJ <= wc_max; tmpJ++) {
							if (spemtt[tmpJ] != 0) {
                                tmpHdr = tmpHdr + ",9";
							}
						}
                        tmpHdr = tmpHdr + ",10,11";

                        ReportUtilities.Rpt_Wid_Orp(con, tmpHdr, RptLns, GlobalValues.RptHdr, ref c, ref i);
                    }


                    // The summary heading lines print even when RptCk1 is nonzero.
                    ReportUtilities.Rpt_Usg_Str(con, "", RptLns[6], a, ref c, ref i, ref GlobalValues.RptHdr);
                    ReportUtilities.Rpt_Usg_Str(con, "", RptLns[7], a, ref c, ref i, ref GlobalValues.RptHdr, PageObject.eRowType.SECTION_HDR);
                    ReportUtilities.Rpt_Usg_Str(con, "", RptLns[8], a, ref c, ref i, ref GlobalValues.RptHdr);

                    // For each code with wages: a[3] wages, a[4] pctrte, a[5] the base premium
                    // round(pctrte × wages / 100, 2), a[6] expmod, a[7] addmod, a[8] the final
                    // premium.
                    for (int tmpJ = 1; tmpJ <= wc_max; tmpJ++) {
						if (spemtt[tmpJ] != 0) {
							e_cmpnum = sptmp[tmpJ];
							a[1] = e_cmpnum.ToString().Trim();
                            a[2] = MiddleMan.GetField(con, "wkrcmp", "cdenme", e_cmpnum.ToString(), "recnum");
							a[3] = MBString.Str_Fmt_Num(spemtt[tmpJ]);
                            a[4] = MiddleMan.GetField(con, "wkrcmp", "pctrte", e_cmpnum.ToString(), "recnum");
							a[5] = MBString.Str_Fmt_Num(MBNumber.Rnd_Num((a[4].Str_Num_Val() * spemtt[tmpJ]) / 100, 2));
                            a[6] = MiddleMan.GetField(con, "wkrcmp", "expmod", e_cmpnum.ToString(), "recnum");
                            a[7] = MiddleMan.GetField(con, "wkrcmp", "addmod", e_cmpnum.ToString(), "recnum");
							// The same arithmetic is also passed as expression text over payrec*
							// column names. CHR167 surrounds each name, CHR164 joins a column to
							// its expression, and CHR177 separates items.
							string tmpClc = "ROUND((" + GlobalValues.CHR167 + "payrec*sbjwge" + GlobalValues.CHR167 + "/100)*" + GlobalValues.CHR167 + "payrec*cmprte" + GlobalValues.CHR167 + ", 2)";
							string items = "payrec*cmpamt" + GlobalValues.CHR164 + tmpClc;
							// A positive expmod multiplies the base premium, and a positive addmod
							// multiplies that again, each step rounded to 2 places. Example: 10000
							// at pctrte 2.5 gives 250.00, × 1.2 = 300.00, × 1.1 = 330.00. Without
							// expmod, addmod is ignored.
							if (a[6].Str_Num_Val() > 0) {
								if (a[7].Str_Num_Val() > 0) {
									x_cmpttl = MBNumber.Rnd_Num(a[6].Str_Num_Val() * a[5].Str_Num_Val(), 2);
									a[8] = MBString.Str_Fmt_Num(MBNumber.Rnd_Num(a[7].Str_Num_Val() * x_cmpttl, 2));
									items = items + GlobalValues.CHR177 + "payrec*cmpttl" + GlobalValues.CHR164 + "ROUND(ROUND(" + tmpClc + "*" + GlobalValues.CHR167 + "payrec*modamt" + GlobalValues.CHR167 + ", 2) * " + GlobalValues.CHR167 + "payrec*addmod" + GlobalValues.CHR167
										+ ", 2)";
								}
								else {
									a[8] = MBString.Str_Fmt_Num(MBNumber.Rnd_Num(a[6].Str_Num_Val() * a[5].Str_Num_Val(), 2));
									items = items + GlobalValues.CHR177 + "payrec*cmpttl" + GlobalValues.CHR164 + "ROUND(" + tmpClc + "*" + GlobalValues.CHR167 + "payrec*modamt" + GlobalValues.CHR167 + ", 2)";
								}
							}
							else {
								a[8] = a[5];
								items = items + GlobalValues.CHR177 + "payrec*cmpttl" + GlobalValues.CHR164 + tmpClc;
							}

							// Grand totals are wages in t_cmp_amt, base premiums in t_emp_ttl and
							// final premiums in t_dll_ttl; the last two are read back from the
							// formatted strings.
							t_cmp_amt += spemtt[tmpJ];
							t_emp_ttl += a[5].Str_Num_Val();
							t_dll_ttl += a[8].Str_Num_Val();
                            ReportUtilities.Rpt_Usg_Str(con, "payrec*cmpnum,payrec*cmpnme,payrec*sbjwge,payrec*cmprte,payrec*cmpamt,payrec*modamt,payrec*addmod,payrec*cmpttl", RptLns[9], a, ref c, ref i, ref GlobalValues.RptHdr
								, "payrec*sbjwge,payrec*cmprte,payrec*cmpamt,payrec*modamt,payrec*addmod,payrec*cmpttl", items);
						}
					} // for j = 1 to wc_max

					a[1] = t_cmp_amt.Str_Fmt_Cur();
					a[2] = t_emp_ttl.Str_Fmt_Cur();
					a[3] = t_dll_ttl.Str_Fmt_Cur();
                    ReportUtilities.Rpt_Usg_Str(con, "payrec*sbjwge,payrec*cmpamt,payrec*cmpttl", RptLns[10], a, ref c, ref i, ref GlobalValues.RptHdr);
                    ReportUtilities.Rpt_Usg_Str(con, "payrec*sbjwge,payrec*cmpamt,payrec*cmpttl", RptLns[11], a, ref c, ref i, ref GlobalValues.RptHdr, PageObject.eRowType.END_SECTION);

                    // Rpt_End_Rpt completes the output buffer c.
                    ReportUtilities.Rpt_End_Rpt(con, ref c);

				// Restores the selection saved at entry.
				GlobalValues.RepSel = tmpSel;
				}
			}
			catch (CustomErrorException trex) {
				// A CustomErrorException is logged and rethrown as it is.
				Sage.Diagnostics.Log.Exception(trex);
				throw trex;
			}
			catch (NoRecordsFoundException enfex) {
				Sage.Diagnostics.Log.Exception(enfex);
				throw enfex;
			}
			catch (Exception ex) {
				// Any other exception is logged and wrapped in a CustomErrorException naming this
				// report, with its message appended.
				Sage.Diagnostics.Log.Exception(ex);
                throw new CustomErrorException("Error in Rpt05010582. " + ex.Message);
			}
		} //End of Rpt05010582
	} //end of class PayrollReports
} //end of namespace ZalriRix.Reporting
