/*
 * Builds a per-job billing position report, deriving percent complete, earned amount and
 * over/under billing for each selected job, and writing one detail line per job with drill-down
 * links. It first settles the period and the record filter, taken either from the report's own
 * criteria or from a drill-down filter already in effect. It then reads the job list, collects
 * each job's figures from reader helpers in a fixed order, and adds the printed jobs into grand
 * totals. Totals and footer lines are written last. It temporarily changes shared report fields
 * and the global selection text, and the finally block puts them back.
 */
using System;
using System.Collections.Generic;
using NorveTor.SQL;
using ZalriRix.ReportManager;
using ZalriRix.DataAccess;
using ZalriRix.StringUtilities;
using ZalriRix.NumberUtilities;
using ZalriRix.DrillDown;
using ZalriRix.PrintingUtilities;
using Sage.Diagnostics;

namespace ZalriRix.Reporting
{
    /// <summary>
    /// Package 06: Project Management
    /// </summary>
	public partial class ProjectManagementReports
	{
        #region Job Billing Position Report

        /// <summary>
        /// Job billing position report (percent complete, earned and over/under billing)
        /// </summary>
        /// <param name="RptLns"></param>
        /// <param name="drillDownController"></param>
        /// <remarks>
        /// indication made relevant to when a cost to complete override was applied to the job
        /// Current Budget drilldown added to report
        /// </remarks>
        public static void Rpt06010721(string[] RptLns, Controller drillDownController)
		{
			string RepSql = string.Empty;
			// Per-job figures in slots 1 to 12, with slot 0 unused; the printed columns are cstdte
			// from slot 5, curbud from 9, prcbud from 10, curcnt from 3, erndte from 11, bildte
			// from 4 and undbil from 12.
			decimal[] SumFld = new decimal[13];
			// Running sums of SumFld slots 1 to 12, over printed jobs only.
			decimal[] GrdTot = new decimal[13];
			// One-based output values for a report line; slot 0 is never filled.
			string[] Fld = new string[11];
			string SelFld = string.Empty;
			string WhrFld = string.Empty;
			string WhrRc = string.Empty;
			// Starts as the sum of numbers read from the header text below and is passed by ref to
			// every row writer.
			int OrpRowCnt = 0;
			string DBR = string.Empty;
			string TmpStr = string.Empty;
			string TmpStr2 = string.Empty;
			int RetRws = 0;
			int RetFld = 0;
			string FldLst = string.Empty;
			decimal JobNum;
			decimal ChgAmt = 0;
			decimal CstTtl = 0;
			string Clc = string.Empty;
			// Stays 0 unless some job's budget was raised from its cost; when nonzero, the two
			// extra footer lines are printed.
			int DrgCt = 0;
			string Criteria;
			string SpecChar = string.Empty;
			int PeriodNumber = 0;
			string AbrSel = string.Empty;
			int DataLn = 0;
			string keytype = String.Empty;

			// Kept in the shared field so the drill-down calls in the loop can reach the
			// controller.
			mDrillDownController = drillDownController;

			DDManager.SetDrillDownReportOption("06010721");

            // Saved because RepSel is rewritten in the drill-down branch and reassigned later; the
            // finally block restores it on every path.
            string SaveSel = GlobalValues.RepSel;
			bool Swapped = false;
			try
			{
				using (Connection CurPrm = DatabaseConnection.singleton.Database.CreateConnection())
				{
					if (!DDManager.IsDrillDownInEffect())
					{
						int Yer1;
						// With no period chosen, the default is period 12 of the current fiscal
						// year, written back so the period criteria built later use the same
						// value.
						if (ReportObjects.PeriodYearSelection1.Length > 0)
							ReportUtilities.GetPeriodAndYearFromCriteria(ReportObjects.PeriodYearSelection1, out PeriodNumber,out  Yer1);
						else
						{
							PeriodNumber = 12;
							Yer1 = ReportUtilities.GetCurrentFiscalYear();
							ReportObjects.PeriodYearSelection1 = ReportUtilities.SetPeriodYearSelection(PeriodNumber, Yer1);
						}

                        // Slot 3 of both data field arrays is pointed at the job key while the
                        // filter is built; Swapped tells the finally block to restore the saved
                        // values.
                        SpecChar = ReportObjects.DataField1[3];
                        AbrSel = ReportObjects.DataField2[3];
                        ReportObjects.DataField1[3] = "actrec.recnum";
                        ReportObjects.DataField2[3] = "actrec.recnum";
						Swapped = true;
						ReportUtilities.Rpt_Whr_Rpt(CurPrm, "actrec.jobtyp,actrec.status,actrec.recnum,actrec.sprvsr,actrec.slsemp,actrec.estemp", ref WhrRc, true);

					}
					else
					{
						// The drill-down filter is reused as is, and the period is always forced
						// to 12 of the current fiscal year.
						WhrRc = GlobalValues.RepWhr;
						PeriodNumber = 12;
						int Yer1 = ReportUtilities.GetCurrentFiscalYear();
						ReportObjects.PeriodYearSelection1 = ReportUtilities.SetPeriodYearSelection(PeriodNumber, Yer1);
						if (GlobalValues.RepSel.Length > 0)
						{
							// Keeps the selection text up to the first carriage return and appends
							// the period limit.
							string tempString = GlobalValues.RepSel.Substring(0, GlobalValues.RepSel.IndexOf("\r"));
							GlobalValues.RepSel = tempString + ", Period <= " + ReportUtilities.GetPeriodReportSubTitle(ReportObjects.PeriodYearSelection1);
						}
						else
							GlobalValues.RepSel = "Period <= " + ReportUtilities.GetPeriodReportSubTitle(ReportObjects.PeriodYearSelection1);
					}
					
					TmpStr = GlobalValues.RptHdr;
					TmpStr2 = GlobalValues.RptHdr;
					// Each pass pulls a tab-delimited value from the remaining header text and
					// adds its numeric value to OrpRowCnt, then moves TmpStr2 past the next line
					// break, until the text is used up.
					while (TmpStr2.Length > 0)
					{
						OrpRowCnt = (int)(OrpRowCnt + MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref TmpStr2, "\t")));
						MBString.Str_Nxt_Str(2, ref TmpStr2, GlobalValues.CrtLnf);
					}

					SelFld = GlobalValues.RepSel;
					// RptCk1 set to 1 orders jobs by name; any other value orders them by record
					// number.
					if (GlobalValues.RptCk1 == 1)
						RepSql = ReportUtilities.BuildNewQuery("Select actrec.recnum,actrec.jobnme,actrec.cntrct from actrec", WhrRc, " Order By actrec.jobnme");
					else
						RepSql = ReportUtilities.BuildNewQuery("Select actrec.recnum,actrec.jobnme,actrec.cntrct from actrec", WhrRc, " Order By actrec.recnum");
					// Lists every column the report uses so the field check below can test them;
					// the cost-to-complete columns are included only when RptCk4 is 1.
					FldLst = "actrec.recnum,actrec.jobnme,actrec.cntrct";
					FldLst += ",jobcst.cstamt,jobcst.jobnum,jobcst.status";
                    FldLst += ",bdglin.ttlbdg";
					FldLst += ",prmchg.recnum,prmchg.chgdte,prmchg.aprdte,prmchg.appamt,sbcgln.bdgprc";
					FldLst += ",acrinv.invttl,acrinv.slstax,acrinv.status,acrinv.invtyp";
					
					if (GlobalValues.RptCk4 == 1)
						FldLst += ",cscpln.recnum,cscpln.ovrund";
					
					Clc = StandardReports.Rpt_Fld_Clc();
					WhrFld = StandardReports.Rpt_Whr_Fld();
					FldLst = FldLst + Clc + WhrFld;
                 
                    // A result of -1 only turns the stop light red, so no report is produced and
                    // no exception is raised.
                    if (StandardReports.Rpt_Chk_Scr(ref FldLst) == -1)
                    {
                        PrintingStopLight.IsRed = true;
                    }
					else
                    {
                      
						GlobalValues.RepSel = SelFld;
						// FldLst is replaced by the returned field list, so "a,b,c" gives RetFld 3
						// and a DatFld sized 4 for one-based access.
						RowData DatAra = CurPrm.ReadData(RepSql, false, out FldLst, false, false);
						List<string> GetInv = DatAra.GetFieldData();
						RetRws = GetInv.Count;
						RetFld = MBString.Str_Ins_Cnt(FldLst, ",") + 1;
                        string[] DatFld = new string[RetFld + 1];
						// An empty result turns the stop light red and throws, and the handler
						// below logs and rethrows it unchanged.
						if (RetRws == 0)
						{
							PrintingStopLight.IsRed = true;
							throw new NoRecordsFoundException();
						}

						// Built once, before the loop, for the drill-down criteria of every job.
						string Curmo = ReportUtilities.GetPeriodYearCriteria("jobcst.actprd", " <= ", ReportObjects.PeriodYearSelection1);
						string Curmo1 = ReportUtilities.GetPeriodYearCriteria("acrinv.actper", " <= ", ReportObjects.PeriodYearSelection1);
						bool Stopped = false;
						foreach (string GetStr in GetInv)
						{
							DatFld = MBString.ConvertToStringArray(GetStr);
							// Pumping messages lets the stop light change mid-run; a stop skips
							// the totals.
							System.Windows.Forms.Application.DoEvents();
							if (PrintingStopLight.IsRed)
							{
								Stopped = true;
								break;
							}
							
							// A fresh array per job keeps slots 10 to 12 at zero when there is no
							// budget.
							SumFld = new decimal[13];
							JobNum = MBString.Str_Num_Val(DatFld[1]);
							SumFld[1] = MBString.Str_Num_Val(DatFld[3]);
							
							SumFld[5] = Red_Jcs(CurPrm, JobNum, PeriodNumber, ReportObjects.PeriodYearSelection1);

                            SumFld[7] = Red_Jbg(CurPrm, JobNum);

							// Fills CstTtl and ChgAmt by ref; CstTtl must be filled before the
							// cost-to-complete amount is added to it.
							Red_Jcg(CurPrm, JobNum, ref CstTtl, ref ChgAmt, PeriodNumber, ReportObjects.PeriodYearSelection1);
                            decimal costToCompleteOverUnder = 0;
                            
                            // A nonzero over/under amount also selects a different budget
                            // drill-down further on.
                            if ((GlobalValues.RptCk4 == 1) && (MiddleMan.RecordExists(CurPrm, "cstcmp", JobNum.ToString(), "recnum")))
                            {
                                costToCompleteOverUnder = GetCostToCompleteOverUnder(CurPrm, JobNum);
                                CstTtl += costToCompleteOverUnder;
                            }
                            SumFld[2] = ChgAmt;
                            
							SumFld[4] = Red_Jiv(CurPrm, JobNum, PeriodNumber, ReportObjects.PeriodYearSelection1);

                            SumFld[8] = CstTtl;
							
							// When RptCk3 is 0, a cost above budget raises slot 7 so that slot 9
							// equals slot 5 and marks the job with a star: with 120 > 80 + 20,
							// slot 7 becomes 100, slot 9 is 120 and percent complete is 100.
							if (SumFld[5] > SumFld[7] + SumFld[8])
							{
								if (GlobalValues.RptCk3 == 0)
								{
									SumFld[7] = SumFld[5] - SumFld[8];
									keytype = "*";
									DrgCt = -1;
								}
							}
							else
								keytype = "";
							// Example: contract 1000 plus change 200 gives 1200; cost 60 over
							// budget 120 gives 50.00 percent, so 600 is earned, and with 700
							// billed, slot 12 is -100.
							SumFld[3] = SumFld[1] + SumFld[2];
							SumFld[6] = SumFld[4] - SumFld[5];
							SumFld[9] = SumFld[7] + SumFld[8];
							// A zero or negative budget leaves slots 10 to 12 at zero, with no
							// division.
							if (SumFld[9] > 0)
							{
								SumFld[10] = NumberUtilities.MBNumber.Rnd_Num(100 * SumFld[5] / SumFld[9], 2);
								SumFld[11] = NumberUtilities.MBNumber.Rnd_Num(SumFld[3] * SumFld[10] / 100, 2);
								SumFld[12] = SumFld[11] - SumFld[4];
							}
							// With RptCk2 set, only jobs whose contract is positive are printed
							// and totalled.
							if (GlobalValues.RptCk2 == 0 ||
								SumFld[1] > 0)
							{
								Fld[1] = DatFld[1].Trim() + " - " + DatFld[2] + keytype;
								Fld[2] = MBString.Str_Fmt_Num(SumFld[5]);
								Fld[3] = MBString.Str_Fmt_Num(SumFld[9]);
								Fld[4] = MBString.Str_Fmt_Num(SumFld[10]);
								Fld[5] = MBString.Str_Fmt_Num(SumFld[3]);
								Fld[6] = MBString.Str_Fmt_Num(SumFld[11]);
								Fld[7] = MBString.Str_Fmt_Num(SumFld[4]);
								Fld[8] = MBString.Str_Fmt_Num(SumFld[12]);
                               
                                string curbud = GlobalValues.CHR167 + "acrinv*curbud" + GlobalValues.CHR167;
                                string cstdte = GlobalValues.CHR167 + "acrinv*cstdte" + GlobalValues.CHR167;
                                string curcnt = GlobalValues.CHR167 + "acrinv*curcnt" + GlobalValues.CHR167;

                                //breakout prcbud, erndte, undbil calculations to display regardless of overrides
                                string ValBld = "acrinv*prcbud" + GlobalValues.CHR164 + "IF(" + curbud + ">0,ROUND((100*" + cstdte + ")/" + curbud + ",2),0)";
                                ValBld = ValBld + GlobalValues.CHR177 + "acrinv*erndte" + GlobalValues.CHR164 + "IF(" + curbud + ">0,ROUND(" + curcnt + "*" + GlobalValues.CHR167 + "acrinv*prcbud" + GlobalValues.CHR167 + "/100,2),0)";
                                ValBld = ValBld + GlobalValues.CHR177 + "acrinv*undbil" + GlobalValues.CHR164 + "IF(" + curbud + ">0," + GlobalValues.CHR167 + "acrinv*erndte" + GlobalValues.CHR167 + "-" + GlobalValues.CHR167 + "acrinv*bildte" + GlobalValues.CHR167 + ",0)";

                                ReportUtilities.Rpt_Usg_Str(CurPrm, "acrinv*jobnme,acrinv*cstdte,acrinv*curbud,acrinv*prcbud,acrinv*curcnt,acrinv*erndte,acrinv*bildte,acrinv*undbil",
                                    RptLns[1], Fld, ref TmpStr, ref OrpRowCnt, ref GlobalValues.RptHdr,
                                    "acrinv*cstdte,acrinv*curbud,acrinv*prcbud,acrinv*curcnt,acrinv*erndte,acrinv*bildte,acrinv*undbil", //remove unneeded fields
                                    ValBld);

                                // DBR holds the rows just written, and DataLn is advanced by ref
                                // through each drill-down call that follows.
                                DBR = ReportUtilities.GetBottomDetailRows(RptLns[1] + GlobalValues.CrtLnf, TmpStr, ref DataLn);
                                ReportUtilities.CodedReportMiracleWorker(RptLns[1], DBR, mDrillDownController, ref DataLn, "actrec.recnum", "acrinv*jobnme", "", "", true);

                                // Cost drill-down limited to this job, status 1 and periods up to
                                // the selected one.
                                Criteria = "jobcst.jobnum = " + MBString.Str_Num_Val(DatFld[1]).ToString() + " And jobcst.status = 1 And " + Curmo;
                                ReportUtilities.CodedReportMiracleWorker(RptLns[1], DBR, mDrillDownController, ref DataLn, "", "acrinv*cstdte", "06010221.RPF", Criteria, true);
                                // For a starred job, curbud was derived from cost, so its
                                // drill-down reuses the cost criteria.
                                if (keytype == "*") 
                                {
                                    // draw down current budget report and pass the job ID #, also pass additional criteria
                                    ReportUtilities.CodedReportMiracleWorker(RptLns[1], DBR, mDrillDownController, ref DataLn, "", "acrinv*curbud", "06010221.RPF", Criteria, true);
                                }
                                else
                                {
                                    // Otherwise the budget drill-down report file depends on
                                    // whether a cost-to-complete adjustment was applied.
                                    Criteria = "bdglin.recnum = " + MBString.Str_Num_Val(DatFld[1]).ToString() + " And prmchg.actper <= " + ReportObjects.PeriodYearSelection1;
                                    if (costToCompleteOverUnder != 0)
                                        ReportUtilities.CodedReportMiracleWorker(RptLns[1], DBR, mDrillDownController, ref DataLn, "", "acrinv*curbud", "70000163.RPF", Criteria, true);
                                    else
                                    {
                                        ReportUtilities.CodedReportMiracleWorker(RptLns[1], DBR, mDrillDownController, ref DataLn, "", "acrinv*curbud", "70000001.RPF", Criteria, true);
                                    }
                                }
                                
                                Criteria = "acrinv.jobnum = " + MBString.Str_Num_Val(DatFld[1]).ToString() + " And acrinv.actper <= " + ReportObjects.PeriodYearSelection1;
                                ReportUtilities.CodedReportMiracleWorker(RptLns[1], DBR, mDrillDownController, ref DataLn, "", "acrinv*curcnt", "70000005.RPF", Criteria, true);
                                // The billing drill-down keeps only type 1 invoices with status
                                // below 5 up to the selected period.
                                Criteria = "acrinv.jobnum = " + MBString.Str_Num_Val(DatFld[1]).ToString() + " And acrinv.status < 5 And acrinv.invtyp = 1 And " + Curmo1;
                                ReportUtilities.CodedReportMiracleWorker(RptLns[1], DBR, mDrillDownController, ref DataLn, "", "acrinv*bildte", "03010221.RPF", Criteria, true);
                                
                                // Only printed jobs reach the grand totals.
                                for (int LstPos = 1; LstPos <= 12; LstPos++)
                                {
                                    GrdTot[LstPos] += SumFld[LstPos];
                                }
							}

							// Leaves an empty array of the same size, which the total and footer
							// writers receive as blank data after the loop.
							DatFld = new string[DatFld.GetUpperBound(0) + 1];
						}
						
						if (!Stopped)
						{
							// prcbud is not summed, so the total line omits it and uses six
							// fields.
							Fld[1] = MBString.Str_Fmt_Num(GrdTot[5]);
							Fld[2] = MBString.Str_Fmt_Num(GrdTot[9]);
							Fld[3] = MBString.Str_Fmt_Num(GrdTot[3]);
							Fld[4] = MBString.Str_Fmt_Num(GrdTot[11]);
							Fld[5] = MBString.Str_Fmt_Num(GrdTot[4]);
							Fld[6] = MBString.Str_Fmt_Num(GrdTot[12]);

							ReportUtilities.Rpt_Wid_Orp(CurPrm, "2,3,4", RptLns, GlobalValues.RptHdr, ref TmpStr, ref OrpRowCnt);

							ReportUtilities.Rpt_Usg_Str(CurPrm, "", RptLns[2], DatFld, ref TmpStr, ref OrpRowCnt, ref GlobalValues.RptHdr);

							ReportUtilities.Rpt_Usg_Str(CurPrm, "acrinv*cstdte,acrinv*curbud,acrinv*curcnt,acrinv*erndte,acrinv*bildte,acrinv*undbil", //remove fields not part of totals
	                            RptLns[3], Fld, ref TmpStr, ref OrpRowCnt, ref GlobalValues.RptHdr, PageObject.eRowType.TL);
							// Set when at least one job was starred.
							if (DrgCt != 0)
							{
								ReportUtilities.Rpt_Usg_Str(CurPrm, "", RptLns[4], DatFld, ref TmpStr, ref OrpRowCnt, ref GlobalValues.RptHdr);
								ReportUtilities.Rpt_Usg_Str(CurPrm, "", RptLns[5], DatFld, ref TmpStr, ref OrpRowCnt, ref GlobalValues.RptHdr);
							}
							ReportUtilities.Rpt_End_Rpt(CurPrm, ref TmpStr);
						}
					}

				}
			}
			catch (CustomErrorException Eek)
			{
				// Known report exceptions are logged and rethrown; any other is logged and wrapped
				// with the method name.
				Log.Exception(Eek, "", "");
				throw Eek;
			}
			catch (NoRecordsFoundException Nrf)
			{
				Log.Exception(Nrf, "", "");
				throw Nrf;
			}
			catch (Exception Ex)
			{
				Log.Exception(Ex, "", "");
				throw new CustomErrorException("Error in Rpt06010721. " + Ex.Message);
			}
			finally
			{
				// The data fields swapped in before the filter was built are restored, only
				// when they were swapped. The caller's selection text is restored on every path.
				if (Swapped)
				{
					ReportObjects.DataField1[3] = SpecChar;
					ReportObjects.DataField2[3] = AbrSel;
				}
				GlobalValues.RepSel = SaveSel;
			}
		}
        /// <summary>
        /// Forwards to the two-argument overload with a null second argument.
        /// </summary>
        public static void Rpt06010731(string[] RptLns) { Rpt06010731(RptLns,null); }

        #endregion 
	}

}
