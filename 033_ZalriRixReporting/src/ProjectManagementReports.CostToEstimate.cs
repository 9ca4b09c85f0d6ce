using Sage.Diagnostics;
using NorveTor.SQL;
using ZalriRix.DataAccess;
using ZalriRix.DrillDown;
using ZalriRix.NumberUtilities;
using ZalriRix.PrintingUtilities;
using ZalriRix.ReportManager;
using ZalriRix.StringUtilities;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace ZalriRix.Reporting
{
	/// <summary>
	/// Class used to support the Project Management report
	/// entry points.
	/// </summary>
	/// <remarks>Methods must not be marked Private or Static</remarks>
	public partial class ProjectManagementReports
	{
		#region ReportEntryPoints

		/// <summary>
		/// This routine generates the :Cost to Estimate Revenues and Margins Report.
		/// </summary>
		/// <param name="RptLns">An array of strings containing the report formats.</param>
		/// <param name="drillDownController">
		/// The passed reference to the Controller class for drill down support.
		/// </param>
		/// <remarks>Methods must not be marked Private or Static</remarks>
		public static void Rpt06010731(string[] RptLns, Controller drillDownController)
		{
			// ***********************************************************************
			// ** Setup the local variables for the C# Version of the report.
			// ***********************************************************************

			string TmpStr = string.Empty;
			decimal[] RecArr = new decimal[16];
			decimal[] RecTot = new decimal[16];
			decimal[] GrdTot = new decimal[16];
			string[] ColArr = new string[15];
			string qryFlds = string.Empty;
			string Fld_Lst = string.Empty;
			string WrkStr1 = string.Empty;
			string WrkStr2 = string.Empty;
			string TmpRpt = string.Empty;
			string CurRec = string.Empty;
			int i = 0;
			string CurHdr = string.Empty;
			string CurLne = string.Empty;
			string CurLn2 = string.Empty;
			string CurLn3 = string.Empty;
			string CurLn4 = string.Empty;
			string CurRepSel = string.Empty;
			string WhereStatement = string.Empty;
			decimal JobRec;
			JobRec = 0;
			decimal CostToCompleteOverUnder;
			CostToCompleteOverUnder = 0;
			decimal ContractChange;
			ContractChange = 0;
			string WrkRpt = string.Empty;
			int InputPeriod = 0;
			int InputYear = 0;
			int DrillLne = 0;
			string DrillWhr = string.Empty;

			//store the drill down controller to use in the report
			mDrillDownController = drillDownController;
			//if there is an option set the report will remember it on home
			DDManager.SetDrillDownReportOption("06010731");

			// *************************************************************
			// ** Storing the global fields. This lets us manipulate the
			// ** field names to do a enhanced select field calculation.
			// *************************************************************
			string SavRptSelFlds = string.Empty;
			string SavRptWhrFlds = string.Empty;
			string SavRepSel = GlobalValues.RepSel;
			bool fldSaved = false;


			try
			{

				using (Connection Conn = DatabaseConnection.singleton.Database.CreateConnection())
				{
					// With no period/year selection, the report defaults to period 12 of the
					// current fiscal year and stores that selection for the drill-down criteria.
					switch (ReportObjects.PeriodYearSelection1.Length)
					{
						case 0:
							InputPeriod = 12;
							InputYear = ReportUtilities.GetCurrentFiscalYear();
							ReportObjects.PeriodYearSelection1 = ReportUtilities.SetPeriodYearSelection(InputPeriod, InputYear);
							break;

						default:
							ReportUtilities.GetPeriodAndYearFromCriteria(ReportObjects.PeriodYearSelection1, out InputPeriod, out InputYear);
							break;
					}

					// The report select fields are saved here and restored in the finally, so that
					// later reports see the globals unchanged.
					SavRptSelFlds = ReportObjects.DataField1[3];
					SavRptWhrFlds = ReportObjects.DataField2[3];
					fldSaved = true;
					// Job number is placed in slot 3 so that the where builder filters on
					// actrec.recnum.
					ReportObjects.DataField1[3] = "actrec.recnum";
					ReportObjects.DataField2[3] = "actrec.recnum";

					// Filters are limited to job, supervisor, status, job type, salesperson and
					// estimator.
					ReportUtilities.Rpt_Whr_Rpt(Conn, "actrec.recnum,actrec.sprvsr,actrec.status,actrec.jobtyp,actrec.slsemp,actrec.estemp", ref WhereStatement, true);

					WrkRpt = GlobalValues.RptHdr;
					TmpRpt = GlobalValues.RptHdr;

					// This walks the header text a line at a time, adding each line's count to i
					// as the running line position.
					while (TmpRpt.Length > 0)
					{
						i = (int)(i + MBString.Str_Nxt_Str(3, ref TmpRpt, "\t").Str_Num_Val());
						CurHdr = MBString.Str_Nxt_Str(2, ref TmpRpt, GlobalValues.CrtLnf);
					}

					CurRepSel = GlobalValues.RepSel;

					// RptCk1 sorts jobs within each status by name instead of by number.
					if (GlobalValues.RptCk1 == 1)
					{
						TmpRpt = ReportUtilities.BuildNewQuery("Select actrec.recnum,actrec.jobnme,actrec.cntrct,actrec.status,actrec.sprvsr from actrec", WhereStatement, " Order By actrec.status, actrec.jobnme");
					}
					else
					{
						TmpRpt = ReportUtilities.BuildNewQuery("Select actrec.recnum,actrec.jobnme,actrec.cntrct,actrec.status,actrec.sprvsr from actrec", WhereStatement, " Order By actrec.status, actrec.recnum");
					}

					Fld_Lst = "actrec.recnum,actrec.jobnme,actrec.cntrct";

					// *************************************************************
					// ** Add the special fields.
					// *************************************************************
					Fld_Lst = Fld_Lst + ",jobcst.cstamt,jobcst.jobnum,jobcst.status";
					Fld_Lst = Fld_Lst + ",bdglin.ttlbdg";
					Fld_Lst = Fld_Lst + ",prmchg.recnum,prmchg.chgdte,prmchg.aprdte,prmchg.appamt,sbcgln.bdgprc";
					Fld_Lst = Fld_Lst + ",acrinv.invttl,acrinv.slstax,acrinv.status,acrinv.invtyp";

					//if option to check over/under is true then get over/under amount for job
					if (GlobalValues.RptCk3 == 1)
					{
						Fld_Lst = Fld_Lst + ",cscpln.recnum,cscpln.ovrund";
					}

					// *************************************************************
					// ** Setup the query using the fields and where filter.
					// *************************************************************
					WrkStr1 = StandardReports.Rpt_Fld_Clc();
					WrkStr2 = StandardReports.Rpt_Whr_Fld();
					Fld_Lst = Fld_Lst + WrkStr1 + WrkStr2;

					// ******************************************************************
					// ** If the user selects abort at the field check routine, stop.
					// ******************************************************************
					if (StandardReports.Rpt_Chk_Scr(ref Fld_Lst) == -1)
					{
						PrintingStopLight.IsRed = true;
						goto PROCESS_END;
					}

					// *************************************************************
					// ** Restore the report fields to global variables.
					// *************************************************************
					GlobalValues.RepSel = CurRepSel;

					// *************************************************************
					// ** Setup the SQL query with data.
					//  *************************************************************
					RowData rData = MiddleMan_Extensions.ReadData(Conn, TmpRpt, false, out CurLn2, false, false);
					List<string> RecLst = rData.GetFieldData();
					int RecMax = RecLst.Count;
					// The column count is one more than the number of commas in the returned
					// header list.
					int ColMax = (CurLn2.Str_Ins_Cnt(",")) + 1;
					string[] ColAlt = new string[ColMax + 1];

					// An empty result stops printing and reports no records to the caller.
					if (RecMax == 0)
					{
						PrintingStopLight.IsRed = true;
						throw new NoRecordsFoundException();
					}
					else
					{
						//build accrual date criteria
						qryFlds = ReportUtilities.GetPeriodYearCriteria("jobcst.actprd", " <= ", ReportObjects.PeriodYearSelection1);

						string invQryFlds = ReportUtilities.GetPeriodYearCriteria("acrinv.actper", " <= ", ReportObjects.PeriodYearSelection1);

						int CurInd = 0;
						// This outer loop handles one job status group. The inner loop advances
						// CurInd, so grouping relies on both queries ordering by status first.
						while (CurInd < RecLst.Count)
						{
							//if this job has changed a new Heading is printed.
							ColAlt = RecLst[CurInd].ConvertToStringArray();
							// This pumps the message loop so that a user's stop request can turn
							// the stop light red before the next row.
							Application.DoEvents();

							// *************************************************************
							// ** Check for process break.
							// *************************************************************
							if (PrintingStopLight.IsRed == true)
							{
								goto PROCESS_END;
							}

							//get the job category
							int CurCat = Convert.ToInt32(ColAlt[4].Str_Num_Val());
							int SavCat = CurCat;
							string CurCatNme = "";
							// The status name comes from jobsts for the group heading and the
							// subtotal label.
							CurCatNme = MiddleMan.GetField(Conn, "jobsts", "stsnme", CurCat.ToString(), "recnum");
							ColArr[1] = CurCatNme + " (Job Status = " + CurCat.ToString() + ")";
							CurRec = "Total " + CurCatNme + ":";

							//print heading
							ReportUtilities.Rpt_Usg_Str(Conn, "acrinv*jobsts", RptLns[1], ColArr, ref WrkRpt, ref i,
								ref GlobalValues.RptHdr, PageObject.eRowType.Adt);
							//print detail
							ReportUtilities.Rpt_Usg_Str(Conn, "", RptLns[5], ColArr, ref WrkRpt, ref i,
								ref GlobalValues.RptHdr);

							//while execute the do stuff while records that share this category are executed
							while (CurCat == SavCat)
							{
								//reset the record holder array.
								RecArr = new decimal[16];

								JobRec = ColAlt[1].Str_Num_Val();
								RecArr[1] = ColAlt[3].Str_Num_Val();

								// With RptCk2 set, jobs without a positive contract are skipped.
								// They print nothing and add nothing to the totals, but the loop
								// below still moves to the next record.
								if (GlobalValues.RptCk2 == 0 || RecArr[1] > 0)
								{
									//GetJobCostedTotal
									RecArr[5] = Red_Jcs(Conn, JobRec,
														InputPeriod, ReportObjects.PeriodYearSelection1);
									//get budget
									RecArr[7] = Red_Jbg(Conn, JobRec);
									//calculate the job budget and job estimate
									Red_Jcg(Conn, JobRec, ref CostToCompleteOverUnder, ref ContractChange, InputPeriod, ReportObjects.PeriodYearSelection1);
									decimal ProjMgrOverUnder;
									ProjMgrOverUnder = 0;

									//Include over under from change order form if checked
									if ((GlobalValues.RptCk3 == 1) && (MiddleMan.RecordExists(Conn, "cstcmp", JobRec.ToString(), "recnum") == true))
									{
										ProjMgrOverUnder = GetCostToCompleteOverUnder(Conn, JobRec);
										// This must run after Red_Jcg, which sets
										// CostToCompleteOverUnder through its ref argument. The
										// change-order amount is added on top of that value.
										CostToCompleteOverUnder = CostToCompleteOverUnder + ProjMgrOverUnder;
									}

									RecArr[2] = ContractChange;

									RecArr[4] = Red_Jiv(Conn, JobRec,
														InputPeriod, ReportObjects.PeriodYearSelection1);
									RecArr[8] = CostToCompleteOverUnder;
									RecArr[3] = RecArr[1] + RecArr[2];
									RecArr[6] = RecArr[4] - RecArr[5];
									RecArr[9] = RecArr[7] + RecArr[8];
									// Estimated profit is the revised contract less the revised
									// budget, where the revised budget is the budget plus the
									// cost-to-complete over/under.
									RecArr[15] = RecArr[3] - RecArr[9];

									//calculate earned % and earned
									if (RecArr[9] > 0)
									{
										// Earned percent is cost to date over the revised budget,
										// rounded to 2 places. For example, cost 40,000 against a
										// budget of 100,000 gives 40.00, and on a revised contract
										// of 150,000 that earns 60,000.
										RecArr[10] = MBNumber.Rnd_Num(100 * RecArr[5] / RecArr[9], 2);
										RecArr[11] = MBNumber.Rnd_Num(RecArr[3] * RecArr[10] / 100, 2);

									}
									// At most one of over billing (12) and under billing (13) is
									// set. For example, billed 70,000 against earned 60,000 gives
									// 10,000 over, and billed 50,000 gives 10,000 under. When
									// billed equals earned, both stay 0.
									if ((RecArr[4] - RecArr[11]) > 0)
									{
										RecArr[12] = (RecArr[4]) - RecArr[11];
									}

									if ((RecArr[4] - RecArr[11]) < 0)
									{
										RecArr[13] = Math.Abs((RecArr[4]) - RecArr[11]);
									}

									RecArr[14] = RecArr[11] - RecArr[5];

									// *************************************************************
									// ** Setup the Project Manager.
									// *************************************************************

									decimal ProjectManager = ColAlt[5].Str_Num_Val();

									// A zero or missing supervisor leaves the project manager
									// column blank.
									if (ProjectManager > 0)
									{
										string EmployName = "";
										EmployName = MiddleMan.GetField(Conn, "employ", "fstnme,lstnme", ProjectManager.ToString(), "recnum");
										// The first name is split off at the tab, leaving the last
										// name in EmployName.
										string PrjMgr1 = MBString.Str_Nxt_Stx(ref EmployName, "\t");
										ColArr[1] = PrjMgr1 + " " + EmployName;
									}
									else
									{
										ColArr[1] = "";
									}

									// *************************************************************
									// ** Fomat the numeric values when then write the array
									// ** out.
									// *************************************************************
									ColArr[2] = ColAlt[1].Trim() + " - " + ColAlt[2];
									ColArr[3] = RecArr[3].Str_Fmt_Num();
									ColArr[4] = RecArr[9].Str_Fmt_Num();
									ColArr[5] = RecArr[15].Str_Fmt_Num();

									//calculat the percent of job converted to revenue only if TTLCST is not 0
									if (ColArr[4].Str_Num_Val() > 0)
									{
										ColArr[6] = RecArr[10].Str_Fmt_Num();
									}
									else
									{
										ColArr[6] = "";
									}

									ColArr[7] = RecArr[4].Str_Fmt_Num();
									ColArr[8] = RecArr[5].Str_Fmt_Num();
									ColArr[9] = RecArr[6].Str_Fmt_Num();
									ColArr[10] = RecArr[12].Str_Fmt_Num();
									ColArr[11] = RecArr[13].Str_Fmt_Num();
									ColArr[12] = RecArr[11].Str_Fmt_Num();
									ColArr[13] = RecArr[5].Str_Fmt_Num();
									ColArr[14] = RecArr[14].Str_Fmt_Num();

									// *************************************************************
									// ** Setup the bottom data lines. One data type
									// ** DataFields array.
									// *************************************************************
									CurLn3 = GlobalValues.CHR167 + "acrinv*curbud" + GlobalValues.CHR167;
									CurLn2 = GlobalValues.CHR167 + "acrinv*cstdte" + GlobalValues.CHR167;
									CurLn4 = GlobalValues.CHR167 + "acrinv*curcnt" + GlobalValues.CHR167;
									WrkStr1 = GlobalValues.CHR167 + "acrinv*bildte" + GlobalValues.CHR167;
									WrkStr2 = GlobalValues.CHR167 + "acrinv*prcbud" + GlobalValues.CHR167;
									CurLne = GlobalValues.CHR167 + "acrinv*ttlrev" + GlobalValues.CHR167;
									// These formulas let the report engine recompute the columns
									// on rows it builds itself. They mirror the C# math: profit is
									// contract less budget, percent is cost over budget, and
									// earned is contract times percent. Over and under billing are
									// billed less earned, or earned less billed.
									TmpStr = "acrinv*estpft" + GlobalValues.CHR164 + CurLn4 + "-" + CurLn3;
									TmpStr = TmpStr + GlobalValues.CHR177 + "acrinv*prcbud" + GlobalValues.CHR164 + "IF(" + CurLn3 + ">0,ROUND((100*" + CurLn2 + ")/" + CurLn3 + ",2),0)";
									TmpStr = TmpStr + GlobalValues.CHR177 + "acrinv*erndte" + GlobalValues.CHR164 + WrkStr1 + "-" + CurLn2;
									TmpStr = TmpStr + GlobalValues.CHR177 + "acrinv*ttlrev" + GlobalValues.CHR164 + "ROUND(" + CurLn4 + "*" + WrkStr2 + "/100,2)";
									TmpStr = TmpStr + GlobalValues.CHR177 + "acrinv*ovrbil" + GlobalValues.CHR164 + "IF(" + WrkStr1 + "-" + CurLne + ">0," + WrkStr1 + " - " + CurLne + ",0)";
									TmpStr = TmpStr + GlobalValues.CHR177 + "acrinv*undbil" + GlobalValues.CHR164 + "IF(" + WrkStr1 + "-" + CurLne + "<0," + CurLne + " - " + WrkStr1 + ",0)";
									TmpStr = TmpStr + GlobalValues.CHR177 + "acrinv*ttlpft" + GlobalValues.CHR164 + CurLne + "-" + CurLn2;

									// *************************************************************
									// ** Write the line to the standard Report.
									// *************************************************************
									ReportUtilities.Rpt_Usg_Str(Conn, "acrinv*prjmgr,acrinv*jobnme,acrinv*curcnt,acrinv*curbud,acrinv*estpft,acrinv*prcbud,acrinv*bildte,acrinv*cstdte,acrinv*erndte,acrinv*ovrbil,acrinv*undbil,acrinv*ttlrev,acrinv*ttlcst,acrinv*ttlpft", RptLns[2], ColArr, ref WrkRpt, ref i,
											ref GlobalValues.RptHdr, "acrinv*curcnt,acrinv*curbud,acrinv*estpft,acrinv*cstdte,acrinv*prcbud,acrinv*ttlrev,acrinv*bildte,acrinv*erndte,acrinv*ovrbil,acrinv*undbil,acrinv*ttlcst,acrinv*ttlpft", TmpStr);

									// This collects the rows just written so that drill-downs can
									// be attached to them. DrillLne tracks the position.
									WrkStr1 = ReportUtilities.GetBottomDetailRows(RptLns[2] + GlobalValues.CrtLnf, WrkRpt, ref DrillLne);

									// *************************************************************
									// ** Setup drill down fields.
									// *************************************************************
									//Open job rec in Job Records
									ReportUtilities.CodedReportMiracleWorker(RptLns[2], WrkStr1, mDrillDownController, ref DrillLne, "actrec.recnum", "acrinv*jobnme", "", "", true);

									//open the corresponding job cost report
									DrillWhr = "jobcst.jobnum = " + JobRec.ToString() + " And jobcst.status = 1 And " + qryFlds;
									ReportUtilities.CodedReportMiracleWorker(RptLns[2], WrkStr1, mDrillDownController, ref DrillLne, "", "acrinv*cstdte", "06010221.RPF", DrillWhr, true);

									// Setup Report Drill Downs
									DrillWhr = "bdglin.recnum = " + JobRec.ToString() + " And prmchg.actper <= " + ReportObjects.PeriodYearSelection1;
									// A nonzero change-order over/under opens the project manager
									// change report; otherwise the budget drill-down opens the job
									// record.
									if (ProjMgrOverUnder != 0)
									{
										// 70000163.RPF = Project Mgr Chg vs 70000001.RPF = Job Record
										ReportUtilities.CodedReportMiracleWorker(RptLns[2], WrkStr1, mDrillDownController, ref DrillLne, "", "acrinv*curbud", "70000163.RPF", DrillWhr, true);
									}
									else
									{
										ReportUtilities.CodedReportMiracleWorker(RptLns[2], WrkStr1, mDrillDownController, ref DrillLne, "", "acrinv*curbud", "70000001.RPF", DrillWhr, true);
									}

									//Open JTD Billings screen
									DrillWhr = "acrinv.jobnum = " + JobRec.ToString() + " And acrinv.actper <= " + ReportObjects.PeriodYearSelection1;
									ReportUtilities.CodedReportMiracleWorker(RptLns[2], WrkStr1, mDrillDownController, ref DrillLne, "", "acrinv*curcnt", "70000005.RPF", DrillWhr, true);

									//Open the AR Invoice report
									DrillWhr = "acrinv.jobnum = " + JobRec.ToString() + " And acrinv.status < 5 And acrinv.invtyp = 1 And " + invQryFlds;
									ReportUtilities.CodedReportMiracleWorker(RptLns[2], WrkStr1, mDrillDownController, ref DrillLne, "", "acrinv*bildte", "03010221.RPF", DrillWhr, true);

									//add all field lines to the totals
									for (int lp = 1; lp <= 15; lp++)
									{
										RecTot[lp] = RecTot[lp] + RecArr[lp];
										GrdTot[lp] = GrdTot[lp] + RecArr[lp];
									}
								}



								//reset Col Array so the data can be reused.
								ColAlt = new string[ColAlt.GetUpperBound(0) + 1];

								CurInd += 1;
								if (CurInd < RecLst.Count)
								{
									ColAlt = RecLst[CurInd].ConvertToStringArray();
									// A different status here ends the group and prints its
									// subtotal before the next heading.
									SavCat = Convert.ToInt32(ColAlt[4].Str_Num_Val());
								}
								else
								{
									// -1 forces the inner loop to end after the last record.
									SavCat = -1;
								}
							}

							//print total line
							ColArr[1] = CurRec;
							// Total rows have no project manager column, so each value shifts one
							// slot left compared with the detail row.
							ColArr[2] = RecTot[3].Str_Fmt_Num();
							ColArr[3] = RecTot[9].Str_Fmt_Num();
							ColArr[4] = RecTot[15].Str_Fmt_Num();
							ColArr[5] = RecTot[4].Str_Fmt_Num();
							ColArr[6] = RecTot[5].Str_Fmt_Num();
							ColArr[7] = RecTot[6].Str_Fmt_Num();
							ColArr[8] = RecTot[12].Str_Fmt_Num();
							ColArr[9] = RecTot[13].Str_Fmt_Num();
							ColArr[10] = RecTot[11].Str_Fmt_Num();
							ColArr[11] = RecTot[5].Str_Fmt_Num();
							ColArr[12] = RecTot[14].Str_Fmt_Num();

							//reset recTot line
							RecTot = new decimal[16];
							//print detail
							ReportUtilities.Rpt_Usg_Str(Conn, "", RptLns[3], ColAlt, ref WrkRpt, ref i, ref GlobalValues.RptHdr);
							// RecTot was already reset above, so the next group starts from zero.
							// The printed line uses ColArr, which was filled before the reset.
							ReportUtilities.Rpt_Usg_Str(Conn, "acrinv*ttlnme,acrinv*curcnt,acrinv*curbud,acrinv*estpft,acrinv*bildte,acrinv*cstdte,acrinv*erndte,acrinv*ovrbil,acrinv*undbil,acrinv*ttlrev,acrinv*ttlcst,acrinv*ttlpft", RptLns[4], ColArr, ref WrkRpt, ref i, ref GlobalValues.RptHdr, PageObject.eRowType.GTl);
							ReportUtilities.Rpt_Usg_Str(Conn, "", RptLns[5], ColAlt, ref WrkRpt, ref i, ref GlobalValues.RptHdr);
						}//end category block

						ColArr[1] = "Grand Total:";
						ColArr[2] = GrdTot[3].Str_Fmt_Num();
						ColArr[3] = GrdTot[9].Str_Fmt_Num();
						ColArr[4] = GrdTot[15].Str_Fmt_Num();
						ColArr[5] = GrdTot[4].Str_Fmt_Num();
						ColArr[6] = GrdTot[5].Str_Fmt_Num();
						ColArr[7] = GrdTot[6].Str_Fmt_Num();
						ColArr[8] = GrdTot[12].Str_Fmt_Num();
						ColArr[9] = GrdTot[13].Str_Fmt_Num();
						ColArr[10] = GrdTot[11].Str_Fmt_Num();
						ColArr[11] = GrdTot[5].Str_Fmt_Num();
						ColArr[12] = GrdTot[14].Str_Fmt_Num();
						//end of report column widths
						ReportUtilities.Rpt_Wid_Orp(Conn, "3,4", RptLns, GlobalValues.RptHdr, ref WrkRpt, ref i);
						// *************************************************************
						// ** These are the print statements for the End of the Report
						// *************************************************************
						ReportUtilities.Rpt_Usg_Str(Conn, "", RptLns[3], ColAlt, ref WrkRpt, ref i, ref GlobalValues.RptHdr);
						ReportUtilities.Rpt_Usg_Str(Conn, "acrinv*ttlnme,acrinv*curcnt,acrinv*curbud,acrinv*estpft,acrinv*bildte,acrinv*cstdte,acrinv*erndte,acrinv*ovrbil,acrinv*undbil,acrinv*ttlrev,acrinv*ttlcst,acrinv*ttlpft", RptLns[4], ColArr, ref WrkRpt, ref i, ref GlobalValues.RptHdr, PageObject.eRowType.GTr);
						ReportUtilities.Rpt_End_Rpt(Conn, ref WrkRpt);
					}
				}
			PROCESS_END:;

				// *************************************************************
				// ** Restore the report select global values.
				// *************************************************************
				GlobalValues.RepSel = SavRepSel;
			}
			catch (CustomErrorException ex)
			{
				// Custom and no-record errors are logged and passed up; any other error is wrapped
				// with the report name.
				Log.Exception(ex, "", "");
				throw ex;
			}
			catch (NoRecordsFoundException ex)
			{
				Log.Exception(ex, "", "");
				throw ex;
			}
			catch (Exception ex)
			{
				Log.Exception(ex, "", "");
				throw new CustomErrorException("Error in Rpt06010731. " + ex.Message);
			}
			finally
			{
				if (fldSaved)
				{
					ReportObjects.DataField1[3] = SavRptSelFlds;
					ReportObjects.DataField2[3] = SavRptWhrFlds;
				}
			}
		}

		/// <summary>
		/// This routine generates the report without drill down support.
		/// </summary>
		/// <param name="RptLns">An array of strings containing the report formats.</param>
		/// <remarks>Methods must not be marked Private or Static</remarks>
		public static void Rpt06010131(string[] RptLns)
		{
			Rpt06010131(RptLns, null);
		}
		#endregion ReportEntryPoints
	}
}
