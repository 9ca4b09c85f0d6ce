/*
 * Builds a project progress report: one row per job, with cost to date, total budget, percent
 * complete, revised contract, earned revenue, billed amount and the billed-versus-earned
 * difference, followed by a grand-total row. Rpt06010721 selects the jobs, reads each one from a
 * temporary query file, pulls its figures through the Red_* helpers and writes each row into
 * TmpRpt. It attaches per-column drill-down links through CodedReportMiracleWorker, using the
 * controller kept in the shared mDrillDownController field. Both the selection screen and a
 * drill-down can start it, and its period and filter come from a different source in each case.
 */
using System;
using System.IO;
using System.Windows.Forms;
using ZalriRix.DrillDown;
using ZalriRix.DB;
using ZalriRix.DateUtilities;
using ZalriRix.FileUtilities;
using ZalriRix.NumberUtilities;
using ZalriRix.PathUtilities;
using ZalriRix.PrintingUtilities;
using ZalriRix.ReportManager;
using ZalriRix.StringUtilities;

namespace ZalriRix.Reporting
{
	public partial class ProjectManagementReports
	{
		public static void Rpt06010721(string[] RptLns, Controller drillDownController)
		{
			decimal[] NetSls = new decimal[13];
			decimal[] GrnNets = new decimal[13];
			string[] Vals = new string[11];
			string aryflds = string.Empty;
			string calflds = string.Empty;
			string whrflds = string.Empty;
			string TmpRpt = string.Empty;
			string tmpWrk = string.Empty;
			int CntWrk = 0;
			int sfx = 0;
			string File = string.Empty;
			string Nams = string.Empty;
			int Pnt = 0;
			int Nxt = 0;
			string oldDataField1 = string.Empty;
			string oldDataField2 = string.Empty;
			bool dataFieldsSaved = false;
			string whr = string.Empty;
			string whrTmp = string.Empty;
			decimal jobnum = 0;
			decimal curbud = 0;
			decimal prcbud = 0;
			string chgsts = string.Empty;
			int chgpts = 0;
			string typfldinr = string.Empty;
			string BottomMiracleKey = string.Empty;
			int BottomMiracleRow = 0;
			string TmpRpt1 = string.Empty;
			// Stored in the class-level field so the helper calls below, which receive
			// mDrillDownController, use the controller of this run.
			mDrillDownController = drillDownController;
			ZalriRix.DrillDown.DDManager.SetDrillDownReportOption("06010721");
			try
			{
				int year;
				int month;
				if(!DDManager.IsDrillDownInEffect())
				{
                    // A nonzero result from the period check ends the run here, before
                    // dataFieldsSaved is set, so the finally block restores nothing.
                    if (StandardReports.Rpt_Vfy_Prd(0) != 0) 
                        return;
                    
                    ReportUtilities.GetPeriodAndYearFromCriteria(ReportObjects.PeriodYearSelection1, out month, out year);
                    // DataField1/2[3] are overridden so the selection screen filters on
                    // actrec.recnum, and are restored when the run ends, even when it throws.
                    oldDataField1 = ReportObjects.DataField1[3];
                    oldDataField2 = ReportObjects.DataField2[3];
                    dataFieldsSaved = true;
                    ReportObjects.DataField1[3] = "actrec.recnum";
                    ReportObjects.DataField2[3] = "actrec.recnum";
                    ReportUtilities.Rpt_Whr_Rpt("actrec.jobtyp,actrec.status,actrec.recnum", ref whr, true);
				}
				else
				{
					whr = GlobalValues.RepWhr;
					// A drill-down run has no period screen, so it is pinned to period 12 of the
					// current fiscal year.
					month = 12;
					int curFiscalYear = ReportUtilities.GetCurrentFiscalYear();
					ReportObjects.PeriodYearSelection1 = ReportUtilities.SetPeriodYearSelection(month, curFiscalYear);
					if (GlobalValues.RepSel.Length > 0)
					{
						// Only the text before the first carriage return is kept. If RepSel has
						// none, IndexOf gives -1, Substring throws, and the general catch turns
						// that into a CustomErrorException.
						string SavedRepSel = GlobalValues.RepSel.Substring(0, GlobalValues.RepSel.IndexOf("\r"));
						GlobalValues.RepSel = SavedRepSel +", Period = "+ ReportUtilities.GetPeriodReportSubTitle(ReportObjects.PeriodYearSelection1);
					}
					else
					{
						GlobalValues.RepSel = "Period = "+ ReportUtilities.GetPeriodReportSubTitle(ReportObjects.PeriodYearSelection1);
					}
				}

				TmpRpt = GlobalValues.RptHdr;
				string hdr = GlobalValues.RptHdr;
                // The loop consumes hdr piece by piece and adds each piece's numeric value to sfx.
                // sfx is then passed by ref to every row-writing call as the running row position.
                while (hdr.Length > 0)
                {
                    sfx = (int)(sfx + MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref hdr, "\t")));
                    MBString.Str_Nxt_Str(2, ref hdr, GlobalValues.CrtLnf);
                }
				TmpRpt1 = GlobalValues.RepSel;
				GlobalValues.RptSql = "Select actrec.recnum,actrec.jobnme,actrec.cntrct from actrec";

				if (whr != "") 
                    GlobalValues.RptSql = GlobalValues.RptSql + " Where "+ whr;
                    
                // RptCk1 equal to 1 sorts jobs by name; any other value sorts them by job number.
                if(GlobalValues.RptCk1 == 1)
                    GlobalValues.RptSql += " Order By actrec.jobnme";
				else
				    GlobalValues.RptSql += " Order By actrec.recnum";
				aryflds = "actrec.recnum,actrec.jobnme,actrec.cntrct";
				aryflds += ",jobcst.cstamt,jobcst.jobnum,jobcst.status";
				aryflds += ",bdglin.ttlbdg";
				aryflds += ",prmchg.recnum,prmchg.chgdte,prmchg.aprdte,prmchg.appamt,sbcgln.bdgprc";
				aryflds += ",acrinv.invttl,acrinv.slstax,acrinv.status,acrinv.invtyp";
				
				calflds = StandardReports.Rpt_Fld_Clc();
				whrflds = StandardReports.Rpt_Whr_Fld();
				aryflds = aryflds + calflds + whrflds;

				// The screen check gets the fixed field list plus any calculated and where fields.
				// A result of -1 stops the report without writing rows.
				if (StandardReports.Rpt_Chk_Scr(ref aryflds) == -1)
				{
					PrintingStopLight.IsRed = true;
				}
				else
				{
					GlobalValues.RepSel = TmpRpt1;
					CntWrk = CBFunctions.Dbs_Qry_Fil("T", 0, DataFunctions.GetDataPath(), ref tmpWrk, ref GlobalValues.RptSql, ref Nams, ref File);
					// flds gets one slot more than the number of returned columns, so columns are
					// read from index 1 upward. For example, three names give flds[0..3].
					int fllens = MBString.Str_Ins_Cnt(Nams, ",") + 1;
					string[] flds = new string[fllens + 1];
					// With no rows, the temporary file is deleted, and the NoRecordsFoundException
					// reaches the caller through its own catch.
					if (CntWrk == 0)
					{
						MBFile.Fil_Kil_Fle(File);
						PrintingStopLight.IsRed = true;
						throw new NoRecordsFoundException();
					}

					Pnt = DataFunctions.Dbs_Fst_Fil(File, out Nxt, flds);

					// The period criteria are built once and reused in each job's drill-down
					// filters.
					string actperStr = ReportUtilities.GetPeriodYearCriteria("jobcst.actprd", " <= ", ReportObjects.PeriodYearSelection1);
					string invperStr = ReportUtilities.GetPeriodYearCriteria("acrinv.actper", " <= ", ReportObjects.PeriodYearSelection1);

					bool stopped = false;
					while (Pnt != 0)
					{
						Application.DoEvents();
						if(PrintingStopLight.IsRed)
						{
							stopped = true;
							break;
						}

						// A fresh array per job keeps slots 10 to 12 at zero when the total budget
						// is not positive, instead of carrying over the previous job's values.
						NetSls = new decimal[13];
						jobnum = MBString.Str_Num_Val(flds[1]);
						NetSls[1] = MBString.Str_Num_Val(flds[3]);
						NetSls[5] = Red_Jcs(jobnum, month, ReportObjects.PeriodYearSelection1);
						NetSls[7] = Red_Jbg(jobnum);

						Red_Jcg(jobnum, ref curbud, ref prcbud, month, ReportObjects.PeriodYearSelection1);
						NetSls[2] = prcbud;
						NetSls[4] = Red_Jiv(jobnum, month, ReportObjects.PeriodYearSelection1);
						NetSls[8] = curbud;
						// When cost exceeds the budget, slot 7 is raised so that the total budget
						// equals cost, giving 100 percent complete. For example, cost 120, slot 7
						// at 80 and slot 8 at 30 become 90 and 30. The row is then flagged with
						// "*", and chgpts turns on the footnote lines.
						if(NetSls[5] > NetSls[7] + NetSls[8])
						{
							NetSls[7] = NetSls[5] - NetSls[8];
							chgsts = "*";
							chgpts = -1;
						}
						else
							chgsts = "";
						NetSls[3] = NetSls[1] + NetSls[2];
						NetSls[6] = NetSls[4] - NetSls[5];
						NetSls[9] = NetSls[7] + NetSls[8];
						if (NetSls[9] > 0M)
						{
							// For example, cost 50 against a total budget of 200 gives 25.00
							// percent. A revised contract of 1000 then earns 250, and billing 300
							// leaves -50 in slot 12.
							NetSls[10] = MBNumber.Rnd_Num(100 * NetSls[5] / NetSls[9], 2);
							NetSls[11] = MBNumber.Rnd_Num(NetSls[3] * NetSls[10] / 100M, 2);
							NetSls[12] = NetSls[11] - NetSls[4];
						}
						// When RptCk2 is nonzero, only jobs with a positive contract amount are
						// printed. Grand totals include printed jobs only.
						if (GlobalValues.RptCk2 == 0 || NetSls[1] > 0M)
						{
							Vals[1] = flds[1].Trim() + " - " + flds[2] + chgsts;
							Vals[2] = MBString.Str_Fmt_Num(NetSls[5]);
							Vals[3] = MBString.Str_Fmt_Num(NetSls[9]);
							Vals[4] = MBString.Str_Fmt_Num(NetSls[10]);
							Vals[5] = MBString.Str_Fmt_Num(NetSls[3]);
							Vals[6] = MBString.Str_Fmt_Num(NetSls[11]);
							Vals[7] = MBString.Str_Fmt_Num(NetSls[4]);
							Vals[8] = MBString.Str_Fmt_Num(NetSls[12]);
							string varcurbud = GlobalValues.CHR167 + "acrinv*curbud" + GlobalValues.CHR167;
							string invinvttl = GlobalValues.CHR167 + "acrinv*cstdte" + GlobalValues.CHR167;
							string invcurcnt = GlobalValues.CHR167 + "acrinv*curcnt" + GlobalValues.CHR167;

							// Per-column formulas sent with the row mirror the percent, earned and
							// under-billed arithmetic above. Column references are wrapped in
							// CHR167, each name is separated from its formula by CHR164, and the
							// entries are separated by CHR177.
							string typfld = "acrinv*prcbud" + GlobalValues.CHR164 + "IF(" + varcurbud + ">0,ROUND((100*" + invinvttl + ")/" + varcurbud + ",2),0)";
							typfld += GlobalValues.CHR177 + "acrinv*erndte" + GlobalValues.CHR164 + "IF(" + varcurbud + ">0,ROUND(" + invcurcnt + "*" + GlobalValues.CHR167 + "acrinv*prcbud" + GlobalValues.CHR167 + "/100,2),0)";
							typfld += GlobalValues.CHR177 + "acrinv*undbil" + GlobalValues.CHR164 + "IF(" + varcurbud + ">0," + GlobalValues.CHR167 + "acrinv*erndte" + GlobalValues.CHR167 + "-" + GlobalValues.CHR167 + "acrinv*bildte" + GlobalValues.CHR167 + ",0)";

							ReportUtilities.Rpt_Usg_Str("acrinv*jobnme,acrinv*cstdte,acrinv*curbud,acrinv*prcbud,acrinv*curcnt,acrinv*erndte,acrinv*bildte,acrinv*undbil",
								RptLns[1], Vals, ref TmpRpt, ref sfx, ref GlobalValues.RptHdr, "acrinv*cstdte,acrinv*curbud,acrinv*prcbud,acrinv*curcnt,acrinv*erndte,acrinv*bildte,acrinv*undbil", typfld);
							
							typfldinr = RptLns[1] + GlobalValues.CrtLnf;
							// Locates the row just written, so the following calls attach each
							// drill-down link to that row's cells.
							BottomMiracleKey = ReportUtilities.GetBottomDetailRows(typfldinr, TmpRpt, ref BottomMiracleRow);

							ReportUtilities.CodedReportMiracleWorker(RptLns[1], BottomMiracleKey, mDrillDownController, ref BottomMiracleRow, "actrec.recnum", "acrinv*jobnme", "", "", true);

							whrTmp = "jobcst.jobnum = " + MBString.Str_Num_Val(flds[1]).ToString() + " And jobcst.status = 1 And " + actperStr;
							ReportUtilities.CodedReportMiracleWorker(RptLns[1], BottomMiracleKey, mDrillDownController, ref BottomMiracleRow, "", "acrinv*cstdte", "06010221.RPF", whrTmp, true);

							// An over-budget job links its budget column to the same cost detail
							// as the cost column, because its budget was set from cost. Other jobs
							// link to the budget and change records up to the selected period.
							if (chgsts == "*")
							{
								ReportUtilities.CodedReportMiracleWorker(RptLns[1], BottomMiracleKey, mDrillDownController, ref BottomMiracleRow, "", "acrinv*curbud", "06010221.RPF", whrTmp, true);
							}
							else
							{
								whrTmp = "bdglin.recnum = " + MBString.Str_Num_Val(flds[1]).ToString() + " And prmchg.actper <= " + ReportObjects.PeriodYearSelection1;
								ReportUtilities.CodedReportMiracleWorker(RptLns[1], BottomMiracleKey, mDrillDownController, ref BottomMiracleRow, "", "acrinv*curbud", "70000001.RPF", whrTmp, true);
							}

							whrTmp = "acrinv.jobnum = " + MBString.Str_Num_Val(flds[1]).ToString() + " And acrinv.actper <= " + ReportObjects.PeriodYearSelection1;
							ReportUtilities.CodedReportMiracleWorker(RptLns[1], BottomMiracleKey, mDrillDownController, ref BottomMiracleRow, "", "acrinv*curcnt", "70000005.RPF", whrTmp, true);

							whrTmp = "acrinv.jobnum = " + MBString.Str_Num_Val(flds[1]).ToString() + " And acrinv.status < 5 And acrinv.invtyp = 1 And " + invperStr;
							ReportUtilities.CodedReportMiracleWorker(RptLns[1], BottomMiracleKey, mDrillDownController, ref BottomMiracleRow, "", "acrinv*bildte", "03010221.RPF", whrTmp, true);

							// Slot 0 is unused, so accumulation runs over slots 1 to 12.
							for (int fld = 1; fld <= 12; fld++)
								GrnNets[fld] = GrnNets[fld] + NetSls[fld];
						}

						// A new array of the same size keeps values from the previous record out
						// of the next read.
						flds = new string[flds.GetUpperBound(0) + 1];
						Pnt = DataFunctions.Dbs_Nxt_Fil(File, Nxt, ref flds);
					}

					// A run stopped through the stop light skips the totals and the report end.
					if (!stopped)
					{
						// Only six total columns are filled, in the order of the column list
						// passed with RptLns[3].
						Vals[1] = MBString.Str_Fmt_Num(GrnNets[5]);
						Vals[2] = MBString.Str_Fmt_Num(GrnNets[9]);
						Vals[3] = MBString.Str_Fmt_Num(GrnNets[3]);
						Vals[4] = MBString.Str_Fmt_Num(GrnNets[11]);
						Vals[5] = MBString.Str_Fmt_Num(GrnNets[4]);
						Vals[6] = MBString.Str_Fmt_Num(GrnNets[12]);

						ReportUtilities.Rpt_Wid_Orp("2,3,4", RptLns, GlobalValues.RptHdr, ref TmpRpt, ref sfx);
                
						ReportUtilities.Rpt_Usg_Str("", RptLns[2], flds, ref TmpRpt, ref sfx, ref GlobalValues.RptHdr);
                
						ReportUtilities.Rpt_Usg_Str("acrinv*cstdte,acrinv*curbud,acrinv*curcnt,acrinv*erndte,acrinv*bildte,acrinv*undbil",
							RptLns[3], Vals, ref TmpRpt, ref sfx, ref GlobalValues.RptHdr, PageObject.eRowType.NoSpace);

						// chgpts is never reset inside the loop, so one over-budget job is enough
						// to print the two footnote lines.
						if (chgpts != 0)
						{
							ReportUtilities.Rpt_Usg_Str("", RptLns[4], flds, ref TmpRpt, ref sfx, ref GlobalValues.RptHdr);
							ReportUtilities.Rpt_Usg_Str("", RptLns[5], flds, ref TmpRpt, ref sfx, ref GlobalValues.RptHdr);
						}
						ReportUtilities.Rpt_End_Rpt(ref TmpRpt);
					}
				}

				if(!DDManager.IsDrillDownInEffect())					
				{
					ReportObjects.DataField1[3] = oldDataField1;
					ReportObjects.DataField2[3] = oldDataField2;
				}
				
			}
			catch(CustomErrorException customErrorException)
			{
				// Report errors and the no-records case reach the caller unchanged; any other
				// exception is wrapped with this report's name.
				throw customErrorException;
			}
			catch(NoRecordsFoundException noRecordsFoundException)
			{
				throw noRecordsFoundException;
			}
			catch(Exception Exp)
			{
				throw new CustomErrorException("Error in Rpt06010721. " + Exp.Message);
			}
			finally
			{
				// Runs on every exit after the fields were overridden, including thrown
				// exceptions, so the selection screen gets its original data fields back.
				if (dataFieldsSaved)
				{
					ReportObjects.DataField1[3] = oldDataField1;
					ReportObjects.DataField2[3] = oldDataField2;
				}
			}
		}

		public static void Rpt06010731(string[] RptLns)
		{
			// Forwards to the two-argument overload with no drill-down controller.
			Rpt06010731(RptLns, null);
		}
	}
}
