/*
 * Prints the accounts receivable invoice aging report. It builds the field list and SQL from the
 * shared report settings, reads the invoices that are not archived, and walks the rows in the
 * order chosen by GlobalValues.RptOpt: option 1 lists invoices alone, options 2 and 4 group them
 * by job, and options 3 and 5 group them by client and then job. For each row,
 * Invoice_Aging_ActPrd works out the two period amounts and the balance. Rows with a nonzero
 * balance go to Invoice_Aging_Prt_Rcd and the others go to Invoice_Aging_Inv_Job, and the loops
 * depend on both of these to move RowIdx, RptFld, CurJob and CurCln on by reference. Group headers
 * are printed only once a group has a printable invoice, and the job, client and grand totals come
 * from Invoice_Aging_Sub_Ttl through the shared AmtAry and SubTot.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using ZalriRix.ReportManager;
using ZalriRix.DataAccess;
using ZalriRix.DrillDown;
using NorveTor.SQL;
using ZalriRix.DateUtilities;
using ZalriRix.StringUtilities;
using ZalriRix.PrintingUtilities;
using ZalriRix.NumberUtilities;
using ZalriRix.FileUtilities;

namespace ZalriRix.Reporting
{
	public partial class ReceivableReports
	{
		/// <summary>
		/// Aging of Accounts Receivable Reports
		/// </summary>
		private static void ARInvoiceAgingReport(string[] RptLns, Controller drillDownController, bool ageByInvoiceDate)
		{
			string[] RptFld = new string[0];
			decimal[,] AmtAry = new decimal[4, 10 + 1];
			// SubTot, Cln and Job get one extra slot so they can be used from index 1. The code
			// here writes only index 1 and never uses index 0.
			string[] SubTot = new string[20 + 1];
			string[] Cln = new string[1 + 1];
			string[] Job = new string[1 + 1];
			// AgePrd is filled from the period criteria. A value of 0 means the report ages as of
			// today and skips the payment fields and payment criteria.
			int AgePrd = 0;
			string LstFlds = "";
			string LstWhr = "";
			string FldLst = "";
			string ClcFlds = "";
			string Fld = "";
			string WhrFlds = "";
			string HdrLns = "";
			int LinesHdrPgTot = 0;
			string HdrRem = "";

			int RcdCnt = 0;
			string FldNms = "";
			decimal JobNum = 0;
			decimal CurJob = 0;
			decimal ClnNum = 0;
			decimal CurCln = 0;
			decimal PrdAmt1 = 0M;
			decimal PrdAmt2 = 0M;
			decimal InvBal = 0M;
			int RowIdx = 0;
			// JobHdr and ClnHdr are 0 until the current group's header has been printed and -1
			// afterwards. The group totals test these flags too.
			int JobHdr = 0;
			int ClnHdr = 0;
			string TtlLvl = "";
			string ClnTtlLvl = "";
			string Fld5 = "";
			int LnsRcdIns = 0;

			// The controller is stored in the class field before anything is printed, so the
			// drill-down calls below and the record printer all use the one passed in.
			mDrillDownController = drillDownController;

			try
			{
				// The using block disposes the connection on every exit, including the early
				// returns on cancel and any thrown exception.
				using (Connection Cn = DatabaseConnection.singleton.Database.CreateConnection())
				{
					ReportUtilities.GetPeriodAndYearFromCriteria(ReportObjects.PeriodYearSelection1, out AgePrd, out int LstPrdYear);
					FldLst = GlobalValues.AllFld;
					FldLst = FldLst + ",acrinv.status,acrinv.recnum";
					if (AgePrd > 0)
					{
						// Payment columns are needed only when aging back to a chosen period.
						FldLst = FldLst + ",acrinv.actper,acrpmt.amount,acrpmt.dsctkn,acrpmt.aplcrd,acrpmt.recnum";
					}
					// The grouped options add the job fields, and options 3 and 5 also add the
					// client fields their headers and sort need.
					switch (GlobalValues.RptOpt)
					{
						case 2:
						case 4:
							FldLst = FldLst + ",acrinv.jobnum,actrec.jobnme";
							break;
						case 3:
						case 5:
							FldLst = FldLst + ",acrinv.jobnum,actrec.clnnum,actrec.jobnme,reccln.clnnme";
							break;
					}
					ClcFlds = StandardReports.Rpt_Fld_Clc();
					WhrFlds = StandardReports.Rpt_Whr_Fld();
					FldLst = FldLst + ClcFlds + WhrFlds;
					// Rpt_Chk_Scr takes the field list by reference. A result of -1 stops the
					// report before any SQL runs.
					if (StandardReports.Rpt_Chk_Scr(ref FldLst) == -1)
					{
						PrintingStopLight.IsRed = true;
						return;
					}
					HdrLns = GlobalValues.RptHdr;
					HdrRem = GlobalValues.RptHdr;
					// Each pass adds the numeric value pulled from the header text to
					// LinesHdrPgTot. The loop ends only because both Str_Nxt_Str calls consume
					// HdrRem by reference until it is empty.
					while (HdrRem.Length > 0)
					{
						LinesHdrPgTot = (int)(LinesHdrPgTot + MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref HdrRem, "\t")));
						LstFlds = MBString.Str_Nxt_Str(2, ref HdrRem, GlobalValues.CrtLnf);
					}

					string SQLtxt = GlobalValues.RptSql;

					//Be sure we don't pick up invoices that have been archived (status = 5).
					if (SQLtxt.ToUpper().IndexOf("WHERE") + 1 == 0)
					{
						// IndexOf gives -1 when no WHERE is present, so the +1 test is zero only
						// then. A query with no WHERE gets " Where acrinv.status < 5", and any
						// other query gets " And acrinv.status < 5".
						SQLtxt = SQLtxt + " Where acrinv.status < 5";
					}
					else
					{
						SQLtxt = SQLtxt + " And acrinv.status < 5";
					}

					if (AgePrd > 0)
					{
						// Fld holds a criterion for payments posted after the chosen period and is
						// passed to Invoice_Aging_ActPrd. The as-of date becomes the last day of
						// that period's calendar month.
						Fld = ReportUtilities.GetPeriodYearCriteria("acrpmt.actper", " > ", ReportObjects.PeriodYearSelection1);
						DateTime aslOf = ReportUtilities.GetCalendarDateForPeriod(LstPrdYear, AgePrd);
						LstWhr = MBDate.GetLastDayOfMonth(aslOf);
					}
					else
					{
						// With no period chosen, the as-of date is the current date.
						LstWhr = MBDate.CurDte();
					}

					// This sizing is replaced row by row by ConvertToStringArray.
					RptFld = new string[11 + 1];
					RowData rowData;
					List<string> rows;
					switch (GlobalValues.RptOpt)
					{
						case 1:
							SQLtxt += " Order By acrinv.recnum";
							rowData = Cn.ReadData(SQLtxt, false, out FldNms, false, false);
							rows = rowData.GetFieldData();
							RcdCnt = rows.Count;
							if (RcdCnt == 0)
							{
								PrintingStopLight.IsRed = true;
								// The stop light is set red before throwing. The catch below logs
								// the exception and rethrows it unchanged.
								throw (new NoRecordsFoundException());
							}
							RowIdx = 0;
							// RowIdx is never incremented here, so each pass relies on the record
							// printer or Invoice_Aging_Inv_Job advancing it by reference.
							while (RowIdx < rows.Count)
							{
								RptFld = MBString.ConvertToStringArray(rows[RowIdx]);
								// DoEvents lets the UI run, so a cancel can turn the stop light
								// red. The report then returns without printing any totals.
								Application.DoEvents();
								if (PrintingStopLight.IsRed) { return; }
								//  If the ageByInvoiceDate flag is true, 
								//    just set the Payment Amt Fld to the Inv Total.
								if (ageByInvoiceDate)
								{
									RptFld[3] = RptFld[11];
								}
								Invoice_Aging_ActPrd(Cn, ref PrdAmt1, ref PrdAmt2, RptFld, AgePrd, ref InvBal, Fld);

								// Abs lets negative (credit) balances print as well. Only a
								// balance of exactly zero is skipped.
								if (System.Math.Abs(InvBal) > 0)
								{
									bool iTemp = Invoice_Aging_Prt_Rcd(Cn, SubTot, ref RptFld, LstWhr, RptLns, ref HdrLns, ref LinesHdrPgTot, ref GlobalValues.RptHdr, ref RowIdx, rows, ref CurCln, ref CurJob, PrdAmt1, PrdAmt2, AmtAry, ref mDrillDownController, ref Fld5, ref LnsRcdIns);
									if (!iTemp) { return; }
								}
								else
								{
									Invoice_Aging_Inv_Job(ref RptFld, ref RowIdx, rows, ref CurCln, ref CurJob);
								}
							}

							break;
						case 2:
						case 4:
							if (GlobalValues.RptOpt == 2)
							{
								// Option 2 sorts by job number and option 4 by job name, but
								// either way a group breaks when the job number changes.
								SQLtxt += " Order By acrinv.jobnum, acrinv.recnum";
							}
							else
							{
								SQLtxt += " Order By actrec.jobnme, acrinv.recnum";
							}
							rowData = Cn.ReadData(SQLtxt, false, out FldNms, false, false);
							rows = rowData.GetFieldData();
							RcdCnt = rows.Count;
							if (RcdCnt == 0)
							{
								PrintingStopLight.IsRed = true;
								throw (new NoRecordsFoundException());
							}
							RowIdx = 0;
							while (RowIdx < rows.Count)
							{
								RptFld = MBString.ConvertToStringArray(rows[RowIdx]);
								Application.DoEvents();
								if (PrintingStopLight.IsRed) { return; }
								//  If the ageByInvoiceDate flag is true, 
								//    just set the Payment Amt Fld to the Inv Total.
								if (ageByInvoiceDate)
								{
									RptFld[3] = RptFld[11];
								}
								JobNum = MBString.Str_Num_Val(RptFld[5]);
								CurJob = JobNum;
								JobHdr = 0;
								// This inner loop has no row-count test. It ends only when a
								// callee changes CurJob by reference on reaching a row of another
								// job.
								while (CurJob == JobNum)
								{
									//  If the ageByInvoiceDate flag is true, 
									//    just set the Payment Amt Fld to the Inv Total.
									if (ageByInvoiceDate)
									{
										// The flag is applied again here because the callees
										// reload RptFld with the next row.
										RptFld[3] = RptFld[11];
									}
									Invoice_Aging_ActPrd(Cn, ref PrdAmt1, ref PrdAmt2, RptFld, AgePrd, ref InvBal, Fld);
									if (System.Math.Abs(InvBal) > 0)
									{
										// The header is printed lazily, so a job whose invoices
										// all have zero balance gets neither a header nor totals.
										if (JobHdr == 0)
										{
											// The list names the RptLns entries to be kept
											// together on a page before the header is written.
											ReportUtilities.Rpt_Wid_Orp(Cn, "1,6,3", RptLns, GlobalValues.RptHdr, ref HdrLns, ref LinesHdrPgTot);
											// For job 1042, Cln[1] becomes "1042  " followed by
											// the job name looked up in actrec by recnum.
											Cln[1] = JobNum.ToString() + "  " + MiddleMan.GetField(Cn, "actrec", "jobnme", JobNum.ToString(), "recnum");
											ReportUtilities.Rpt_Usg_Str(Cn, "acrinv*jobcln", RptLns[1], Cln, ref HdrLns, ref LinesHdrPgTot, ref GlobalValues.RptHdr, PageObject.eRowType.ByRow);

											// The rows just written are linked to the job record
											// for drill-down through actrec.recnum.
											Fld5 = ReportUtilities.GetBottomDetailRows(RptLns[1] + GlobalValues.CrtLnf, HdrLns, ref LnsRcdIns);
											ReportUtilities.CodedReportMiracleWorker(RptLns[1], Fld5, mDrillDownController, ref LnsRcdIns, "actrec.recnum", "acrinv*jobcln", "", "");

											ReportUtilities.Rpt_Usg_Str(Cn, "", RptLns[6], Cln, ref HdrLns, ref LinesHdrPgTot, ref GlobalValues.RptHdr);
											JobHdr = -1;
										}
										bool iTemp = Invoice_Aging_Prt_Rcd(Cn, SubTot, ref RptFld, LstWhr, RptLns, ref HdrLns, ref LinesHdrPgTot, ref GlobalValues.RptHdr, ref RowIdx, rows, ref CurCln, ref CurJob, PrdAmt1, PrdAmt2, AmtAry, ref mDrillDownController, ref Fld5, ref LnsRcdIns);
										if (!iTemp) { return; }
									}

									else
									{
										Invoice_Aging_Inv_Job(ref RptFld, ref RowIdx, rows, ref CurCln, ref CurJob);
									}
								}
								// Job totals print only for jobs whose header was printed, which
								// means at least one invoice was printed for that job.
								if (JobHdr != 0)
								{
									TtlLvl = "1";
									SubTot[1] = "Job Totals:";
									Invoice_Aging_Sub_Ttl(Cn, SubTot, AmtAry, Convert.ToInt32(TtlLvl), RptLns, ref GlobalValues.RptHdr, ref HdrLns, ref LinesHdrPgTot, Cln, RptFld);
								}
							}

							break;
						case 3:
						case 5:
							if (GlobalValues.RptOpt == 3)
							{
								// Option 3 sorts by client number and then job number, and option
								// 5 by client name and then job name. The breaks test the numbers.
								SQLtxt += " Order By actrec.clnnum, acrinv.jobnum, acrinv.recnum";
							}
							else
							{
								SQLtxt += " Order By reccln.clnnme, actrec.jobnme, acrinv.recnum";
							}
							rowData = Cn.ReadData(SQLtxt, false, out FldNms, false, false);
							rows = rowData.GetFieldData();
							RcdCnt = rows.Count;
							if (RcdCnt == 0)
							{
								PrintingStopLight.IsRed = true;
								throw (new NoRecordsFoundException());
							}
							RowIdx = 0;
							while (RowIdx < rows.Count)
							{
								RptFld = MBString.ConvertToStringArray(rows[RowIdx]);
								Application.DoEvents();
								if (PrintingStopLight.IsRed) { return; }
								//  If the ageByInvoiceDate flag is true, 
								//    just set the Payment Amt Fld to the Inv Total.
								if (ageByInvoiceDate)
								{
									RptFld[3] = RptFld[11];
								}
								ClnNum = MBString.Str_Num_Val(RptFld[4]);
								CurCln = ClnNum;
								ClnHdr = 0;
								while (CurCln == ClnNum)
								{
									JobNum = MBString.Str_Num_Val(RptFld[5]);
									CurJob = JobNum;
									JobHdr = 0;
									// Testing CurCln as well ends the job group when the client
									// changes, even if the job number stays the same.
									while (CurJob == JobNum && CurCln == ClnNum)
									{
										//  If the ageByInvoiceDate flag is true, 
										//    just set the Payment Amt Fld to the Inv Total.
										if (ageByInvoiceDate)
										{
											RptFld[3] = RptFld[11];
										}
										Invoice_Aging_ActPrd(Cn, ref PrdAmt1, ref PrdAmt2, RptFld, AgePrd, ref InvBal, Fld);
										if (System.Math.Abs(InvBal) > 0)
										{
											if (ClnHdr == 0)
											{
												ReportUtilities.Rpt_Wid_Orp(Cn, "1,6,2,6,3", RptLns, GlobalValues.RptHdr, ref HdrLns, ref LinesHdrPgTot);
												// A client number of 0 prints "Unassigned", with no
												// name lookup and no drill-down link.
												if (ClnNum > 0)
												{
													Cln[1] = System.Convert.ToString(ClnNum) + "  " + MiddleMan.GetField(Cn, "reccln", "clnnme", System.Convert.ToString(ClnNum), "recnum");
													ReportUtilities.Rpt_Usg_Str(Cn, "acrinv*jobcln", RptLns[1], Cln, ref HdrLns, ref LinesHdrPgTot, ref GlobalValues.RptHdr, PageObject.eRowType.ByRow);
													Fld5 = ReportUtilities.GetBottomDetailRows(RptLns[1] + GlobalValues.CrtLnf, HdrLns, ref LnsRcdIns);
													ReportUtilities.CodedReportMiracleWorker(RptLns[1], Fld5, mDrillDownController, ref LnsRcdIns, "reccln.recnum", "acrinv*jobcln", "", "");
													ReportUtilities.Rpt_Usg_Str(Cn, "", RptLns[6], Cln, ref HdrLns, ref LinesHdrPgTot, ref GlobalValues.RptHdr);
												}
												else
												{
													Cln[1] = "Unassigned";
													ReportUtilities.Rpt_Usg_Str(Cn, "acrinv*jobcln", RptLns[1], Cln, ref HdrLns, ref LinesHdrPgTot, ref GlobalValues.RptHdr, PageObject.eRowType.ByRow);
													ReportUtilities.Rpt_Usg_Str(Cn, "", RptLns[6], Cln, ref HdrLns, ref LinesHdrPgTot, ref GlobalValues.RptHdr);
												}
												ClnHdr = -1;
											}
											// Each job within a client gets its own sub-row
											// header, drilled through actrec.recnum.
											if (JobHdr == 0)
											{
												Job[1] = JobNum.ToString() + "  " + MiddleMan.GetField(Cn, "actrec", "jobnme", JobNum.ToString(), "recnum");
												ReportUtilities.Rpt_Usg_Str(Cn, "acrinv*jobnme", RptLns[2], Job, ref HdrLns, ref LinesHdrPgTot, ref GlobalValues.RptHdr, PageObject.eRowType.BySubRow);

												Fld5 = ReportUtilities.GetBottomDetailRows(RptLns[2] + GlobalValues.CrtLnf, HdrLns, ref LnsRcdIns);
												ReportUtilities.CodedReportMiracleWorker(RptLns[2], Fld5, mDrillDownController, ref LnsRcdIns, "actrec.recnum", "acrinv*jobnme", "", "");

												ReportUtilities.Rpt_Usg_Str(Cn, "", RptLns[6], Cln, ref HdrLns, ref LinesHdrPgTot, ref GlobalValues.RptHdr);
												JobHdr = -1;
											}
											bool iTemp = Invoice_Aging_Prt_Rcd(Cn, SubTot, ref RptFld, LstWhr, RptLns, ref HdrLns, ref LinesHdrPgTot, ref GlobalValues.RptHdr, ref RowIdx, rows, ref CurCln, ref CurJob, PrdAmt1, PrdAmt2, AmtAry, ref mDrillDownController, ref Fld5, ref LnsRcdIns);
											if (!iTemp) { return; }
										}

										else
										{
											Invoice_Aging_Inv_Job(ref RptFld, ref RowIdx, rows, ref CurCln, ref CurJob);
										}
									}
									if (JobHdr != 0)
									{
										TtlLvl = "1";
										SubTot[1] = "Job Totals:";
										Invoice_Aging_Sub_Ttl(Cn, SubTot, AmtAry, Convert.ToInt32(TtlLvl), RptLns, ref GlobalValues.RptHdr, ref HdrLns, ref LinesHdrPgTot, Cln, RptFld);
									}
								}
								// Client totals are level 2 and print only if the client header
								// was printed.
								if (ClnHdr != 0)
								{
									ClnTtlLvl = "2";
									SubTot[1] = "Client Totals:";
									Invoice_Aging_Sub_Ttl(Cn, SubTot, AmtAry, Convert.ToInt32(ClnTtlLvl), RptLns, ref GlobalValues.RptHdr, ref HdrLns, ref LinesHdrPgTot, Cln, RptFld);
								}
							}
							break;
					}

					ReportUtilities.Rpt_Usg_Str(Cn, "", RptLns[6], SubTot, ref HdrLns, ref LinesHdrPgTot, ref GlobalValues.RptHdr); //Grand Totals only once!

					// Grand totals are level 3 and print once after all groups.
					TtlLvl = "3";
					SubTot[1] = "Grand Totals:";
					Invoice_Aging_Sub_Ttl(Cn, SubTot, AmtAry, Convert.ToInt32(TtlLvl), RptLns, ref GlobalValues.RptHdr, ref HdrLns, ref LinesHdrPgTot, Cln, RptFld);

					// The report is finished only on a normal pass. Cancelled runs return earlier.
					ReportUtilities.Rpt_End_Rpt(Cn, ref HdrLns);
				}
			}
			catch (CustomErrorException ex)
			{
				// A CustomErrorException is logged and passed on as it is.
				Sage.Diagnostics.Log.Exception(ex);
				throw (ex);
			}
			catch (NoRecordsFoundException ex)
			{
				Sage.Diagnostics.Log.Exception(ex);
				throw(ex);
			}
			catch (Exception ex)
			{
				Sage.Diagnostics.Log.Exception(ex);
				// Any other exception is logged and wrapped in a CustomErrorException whose
				// message starts with the report identifier.
				throw(new CustomErrorException("Error in Rpt03010321. " + ex.Message));
			}
		}
	}
}
