/*
 * Builds a per-job cost report by cost code. The method first loads every cost code record number
 * into a 1-based array (slot 0 unused), then builds the job selection from actrec. For each
 * selected job it fills fresh per-cost-code amount arrays through the Red_* readers, writes a
 * detail line with drill-down links for each code that has any nonzero amount, and then writes a
 * totals block. ReportObjects.DataField1[1] and DataField2[1] are switched to actrec.recnum for
 * the run and put back when they were saved.
 */
using System;
using System.Windows.Forms;
using ZalriRix.DB;
using ZalriRix.ReportManager;
using ZalriRix.StringUtilities;
using ZalriRix.FileUtilities;
using ZalriRix.PathUtilities;
using ZalriRix.NumberUtilities;
using ZalriRix.DateUtilities;
using ZalriRix.PrintingUtilities;
using ZalriRix.DrillDown;

namespace ZalriRix.Reporting
{
	public partial class ProjectManagementReports
	{
		/// <summary>
		/// Forwards to the two-argument overload with no drill-down controller.
		/// </summary>
		public static void Rpt06011261(string[] RptLns)
		{
			Rpt06011261(RptLns, null);
		}

		public static void Rpt06011261(string[] RptLns, Controller drillDownController)
		{
			// Project Costs by PO or Subcontract
			decimal[] EstCst = null;
			decimal[] AplCst = new decimal[0];
			decimal[] ComCst = new decimal[0];
			decimal[] PrjCst = new decimal[0];
			string[] DtlAry = new string[11];
			decimal[] Cstcde = new decimal[0];
			int RtrSgn = 0;
			string RepFlds = string.Empty;
			string qstr = string.Empty;
			string RptFlds = string.Empty;
			string TtlHdr = string.Empty;
			int TvrWid = 0;
			int RecCnt = 0;
			string RptWhr = string.Empty;
			string RecHbk = string.Empty;
			string DBstrg = string.Empty;
			string[] RecAry = new string[2];
			int DBPtr = 0;
			int RepOpt = 0;
			int TtlMax = 0;
			decimal Job = 0;
			string JobDsc = string.Empty;
			int jobCount = 0;
			int positionOfFirstJob = 0;
			string DtlRpt = string.Empty;
			string RcdLne = string.Empty;
			int RecDel = 0;
			int SrtFld = 0;
			string DBField1 = string.Empty;
			string DBField2 = string.Empty;
			string InsWhr = string.Empty;
			string RecLink = string.Empty;
			int LinSnd = 0;
			string tempstr = string.Empty;
			bool fieldsSaved = false;

			// Records the report's options and its id "06011261" in DDManager, and keeps the
			// controller in mDrillDownController for the drill-down calls below.
			DDManager.SetReportCheckBox1(GlobalValues.RptCk1);
			DDManager.SetReportCheckBox2(GlobalValues.RptCk2);
			DDManager.SetReportCheckBox3(0);
			DDManager.SetReportCheckBox4(0);
			DDManager.SetReportOptionButton(GlobalValues.RptOpt);
			DDManager.SetDrillDownReportOption("06011261");
			mDrillDownController = drillDownController;

			try
			{
				if (GlobalValues.RptCk1 == 1)
				{
					// When check box 1 (Open Changes) is on, RtrSgn becomes -1 and is passed to
					// Red_Chg and Red_Prm_Chg; otherwise it stays 0.
					RtrSgn = -1;
				}

				// Open cost code file to initialize the Cost Code array.
				RepFlds = "Select recnum From cstcde order by cstcde.recnum";
				int[] errCstcde = new int[11];
				string[] qryStrCstcde = new string[2];
				string[] errMsgCstcde = new string[11];
				string whereClause;
				int bufferSize = 0;
				int connectRow = 0;
				int EOF;

				whereClause = "recnum";
				EOF = CBFunctions.Dbs_Opn_Qry(0, DataFunctions.GetDataPath(), RepFlds, qryStrCstcde, ref whereClause, ref bufferSize, ref errCstcde, ref errMsgCstcde, ref connectRow);

				TtlMax = 0;
				// Grows Cstcde by one slot per row, so after three rows it holds {0, c1, c2, c3}
				// and TtlMax is 3. Every per-job array below is sized TtlMax + 1 to line up with
				// these indexes.
				while (EOF != 0)
				{
					TtlMax++;
					decimal[] tmpArray = new decimal[TtlMax + 1];
					Array.Copy(Cstcde, tmpArray, Math.Min(Cstcde.Length, tmpArray.Length));
					Cstcde = tmpArray;
					Cstcde[TtlMax] = MBString.Str_Num_Val(qryStrCstcde[1]);
					EOF = CBFunctions.Dbs_Nxt_Qry(0, qryStrCstcde, "recnum", bufferSize, errCstcde, errMsgCstcde);
				}
				EOF = CBFunctions.Dbs_Cls_Qry(ref bufferSize, errMsgCstcde);

				// The current values are saved before being overwritten, and fieldsSaved lets the
				// finally block restore them only after this point.
				DBField1 = ReportObjects.DataField1[1];
				DBField2 = ReportObjects.DataField2[1];
				fieldsSaved = true;
				ReportObjects.DataField1[1] = "actrec.recnum";
				ReportObjects.DataField2[1] = "actrec.recnum";

				ReportUtilities.Rpt_Whr_Rpt("actrec.recnum", ref InsWhr);


				// With no user selection on actrec.recnum, every job with recnum > 0 is included;
				// otherwise the generated clause filters the jobs.
				if (InsWhr == "")
				{
					GlobalValues.RptSql = "Select recnum,jobnme from actrec Where recnum > 0 order by actrec.recnum";
				}
				else
				{
					GlobalValues.RptSql = "Select recnum,jobnme from actrec Where " + InsWhr + " order by actrec.recnum";
				}

				RepFlds = "cstcde.recnum,actrec.recnum,actrec.jobnme";
				RepFlds += ",prplin.cstcde,prplin.ttlpr,prplin.recnum";
				RepFlds += ",prmchg.status,sbcgln.bdgprc,sbcgln.cstcde,sbcgln.vndctc,prmchg.status,prmchg.jobnum,pmcgln.aprprc,pmcgln.reqprc,pmcgln.cstcde";
				// Subcontract columns are requested only for options 2 and 3. Purchase order
				// columns below are requested only for options 1 and 3, matching the Red_Sbc and
				// Red_Pbl calls further down.
				if (GlobalValues.RptOpt == 2 || GlobalValues.RptOpt == 3)
				{
					RepFlds += ",sbcnln.cstcde,sbcnln.amount,subcon.jobnum";
				}
				RepFlds += ",jobcst.cstcde,jobcst.cstamt,jobcst.lgrrec,jobcst.jobnum";
				if (GlobalValues.RptOpt == 1 || GlobalValues.RptOpt == 3)
				{
					RepFlds += ",pcorln.cstcde,pcorln.linqty,pcorln.rcvdte,pcorln.cancel,pcorln.linprc,pchord.recnum,pchord.taxdst,pchord.jobnum,pcorln.gstsbj,pcorln.pstsbj,pcorln.hstsbj,pchord.vndnum";
				}
				RepFlds += ",tmcdln.cstcde,tmcdln.paytyp,tmcdln.hrswrk,tmcdln.payrte,tmcdln.pcerte,tmcdln.pieces,tmcdln.jobnum,dlypyr.cstcde,dlypyr.paytyp,dlypyr.payhrs,dlypyr.payrte,dlypyr.pcerte,dlypyr.pieces,dlypyr.jobnum";
				qstr = StandardReports.Rpt_Fld_Clc();
				RptWhr = StandardReports.Rpt_Whr_Fld();
				RepFlds += qstr + RptWhr;
				// A result of -1 from the field check stops the report. The light is set red and
				// the data fields are restored before the early return.
				if (StandardReports.Rpt_Chk_Scr(ref RepFlds) == -1)
				{
					PrintingStopLight.IsRed = true;
					ReportObjects.DataField1[1] = DBField1;
					ReportObjects.DataField2[1] = DBField2;
					return;
				}

				RptFlds = GlobalValues.RptHdr;
				TtlHdr = GlobalValues.RptHdr;
				// Walks the header text line by line, adding the number taken from each line to
				// TvrWid. The total is kept as the starting width that each job restarts from.
				while (TtlHdr.Length > 0)
				{
					TvrWid = (int)(TvrWid + MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref TtlHdr, "\t")));
					MBString.Str_Nxt_Str(2, ref TtlHdr, GlobalValues.CrtLnf);
				}

				positionOfFirstJob = TvrWid;

				jobCount = CBFunctions.Dbs_Qry_Fil("T", RecCnt, DataFunctions.GetDataPath(), ref RecHbk, ref GlobalValues.RptSql, ref DBstrg, ref RecLink);
				DBPtr = MBString.Str_Ins_Cnt(DBstrg, ",") + 1;
				// DBPtr is the comma count of the returned field list plus one, one slot per
				// field. Index 0 is unused, so Rec_Ary[1] is recnum and Rec_Ary[2] is jobnme.
				string[] Rec_Ary = new string[DBPtr + 1];

				// An empty selection removes the result file, sets the light red and throws
				// NoRecordsFoundException, which the catch below rethrows unchanged.
				if (jobCount == 0)
				{
					MBFile.Fil_Kil_Fle(RecLink);
					PrintingStopLight.IsRed = true;
					throw new NoRecordsFoundException();
				}

				EOF = DataFunctions.Dbs_Fst_Fil(RecLink, out LinSnd, Rec_Ary);
				while (EOF != 0)
				{
					RptFlds = GlobalValues.RptHdr;
					TvrWid = positionOfFirstJob;
					// Lets the UI process pending events, so a stop request that sets
					// PrintingStopLight.IsRed ends the loop before the next job.
					Application.DoEvents();

					if (PrintingStopLight.IsRed)
					{
						break;
					}

					Job = MBString.Str_Num_Val(Rec_Ary[1]);
					JobDsc = Rec_Ary[2];
					GlobalValues.RepSel = "Job# " + Job.ToString() + " " + JobDsc;
					GlobalValues.RepSel += ", Includes";
					switch (GlobalValues.RptOpt)
					{
						case 1:
							GlobalValues.RepSel += " Purchase Orders";
							// SrtFld becomes -1 only for the purchase-order-only option and
							// otherwise stays 0. It is passed to Red_Chg and Red_Jst.
							SrtFld = -1;
							break;
						case 2:
							GlobalValues.RepSel += " Subcontracts";
							break;
						case 3:
							GlobalValues.RepSel += " POs and Subcontracts";
							break;
					}
					if (GlobalValues.RptCk1 == 1)
					{
						GlobalValues.RepSel += ", Open Changes";
					}
					if (GlobalValues.RptCk2 == 1)
					{
						GlobalValues.RepSel += ", PO Sales Tax";
					}
					ReportUtilities.Rpt_Sze_Txt(60, ref GlobalValues.RepSel, ",");

					// The arrays are allocated fresh for each job, so amounts never carry over
					// from the previous job.
					decimal[] aprCst = new decimal[TtlMax + 1];
					decimal[] reqCost = new decimal[TtlMax + 1];
					decimal[] cstCmp = new decimal[TtlMax + 1];
					EstCst = new decimal[TtlMax + 1];
					AplCst = new decimal[TtlMax + 1];
					ComCst = new decimal[TtlMax + 1];
					PrjCst = new decimal[TtlMax + 1];

					decimal gtl1 = 0;
					decimal gtl2 = 0;
					decimal gtl3 = 0;
					decimal gtl4 = 0;

					// The readers add into the arrays passed to them. reqCost is filled by
					// Red_Chg, Red_Sbc and Red_Jst together, so a cost code can collect amounts
					// from all three.
					Red_Prp(Job, Cstcde, cstCmp);
					Red_Chg(Job, RtrSgn, Cstcde, EstCst, reqCost, SrtFld);
					Red_Prm_Chg(Job, RtrSgn, Cstcde, PrjCst);
					if (GlobalValues.RptOpt == 2 || GlobalValues.RptOpt == 3)
					{
						Red_Sbc(Job, Cstcde, reqCost);
					}
					Red_Jst(Job, Cstcde, aprCst, reqCost, RepOpt, SrtFld);
					if (GlobalValues.RptOpt == 1 || GlobalValues.RptOpt == 3)
					{
						Red_Pbl(Job, Cstcde, AplCst, RepOpt, GlobalValues.RptCk2);
					}
					Red_Cst_Cmp(Job, Cstcde, ComCst);

					for (int C = 1; C <= TtlMax; C++)
					{
						// A cost code with all six amounts zero gets no line.
						if (Math.Abs(cstCmp[C]) > 0 || Math.Abs(PrjCst[C]) > 0 || Math.Abs(aprCst[C]) > 0 || Math.Abs(reqCost[C]) > 0 || Math.Abs(AplCst[C]) > 0 || Math.Abs(ComCst[C]) > 0)
						{
							RcdLne = Cstcde[C].ToString("##############0.000");
							DtlAry[1] = RcdLne + " - " + CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "cstcde", "cdenme", Cstcde[C].ToString(), "recnum");
							// For each code, column revcnt is cstCmp + PrjCst, todate is aprCst,
							// cstcmp is ComCst and comcst is reqCost + AplCst. Then prjcst =
							// cstcmp − comcst, estcst = todate + comcst + prjcst and varnce =
							// revcnt − estcst. Example: 1000+200=1200, 300, 500, 400 gives prjcst
							// 100, estcst 800 and varnce 400.
							DtlAry[2] = MBString.Str_Fmt_Num(cstCmp[C] + PrjCst[C]);
							// Running totals are added from the formatted text parsed back to
							// numbers, so they sum exactly the values shown on the lines.
							gtl1 += MBString.Str_Num_Val(DtlAry[2]);
							DtlAry[3] = MBString.Str_Fmt_Num(aprCst[C]);
							gtl2 += MBString.Str_Num_Val(DtlAry[3]);
							DtlAry[4] = MBString.Str_Fmt_Num(ComCst[C]);
							gtl3 += MBString.Str_Num_Val(DtlAry[4]);
							DtlAry[5] = MBString.Str_Fmt_Num(reqCost[C] + AplCst[C]);
							gtl4 += MBString.Str_Num_Val(DtlAry[5]);
							DtlAry[6] = MBString.Str_Fmt_Num(MBString.Str_Num_Val(DtlAry[4]) - MBString.Str_Num_Val(DtlAry[5]));
							DtlAry[7] = MBString.Str_Fmt_Num(MBString.Str_Num_Val(DtlAry[3]) + MBString.Str_Num_Val(DtlAry[5]) + MBString.Str_Num_Val(DtlAry[6]));
							DtlAry[8] = MBString.Str_Fmt_Num(MBString.Str_Num_Val(DtlAry[2]) - MBString.Str_Num_Val(DtlAry[7]));
							// Formula text for the computed columns prjcst, estcst and varnce,
							// using the same arithmetic as DtlAry[6] to DtlAry[8]. It is passed
							// with the detail line.
							RecAry[1] = "sbcgln*prjcst" + GlobalValues.CHR164 + GlobalValues.CHR167 + "sbcgln*cstcmp" + GlobalValues.CHR167 + "-" + GlobalValues.CHR167 + "sbcgln*comcst" + GlobalValues.CHR167;
							RecAry[1] += GlobalValues.CHR177 + "sbcgln*estcst" + GlobalValues.CHR164 + GlobalValues.CHR167 + "sbcgln*todate" + GlobalValues.CHR167 + "+" + GlobalValues.CHR167 + "sbcgln*comcst" + GlobalValues.CHR167 + "+" + GlobalValues.CHR167 + "sbcgln*prjcst" + GlobalValues.CHR167;
							RecAry[1] += GlobalValues.CHR177 + "sbcgln*varnce" + GlobalValues.CHR164 + GlobalValues.CHR167 + "sbcgln*revcnt" + GlobalValues.CHR167 + "-" + GlobalValues.CHR167 + "sbcgln*estcst" + GlobalValues.CHR167;
							ReportUtilities.Rpt_Usg_Str("sbcgln*cstcde,sbcgln*revcnt,sbcgln*todate,sbcgln*cstcmp,sbcgln*comcst,sbcgln*prjcst,sbcgln*estcst,sbcgln*varnce", RptLns[1], DtlAry, ref RptFlds, ref TvrWid, ref GlobalValues.RptHdr, "sbcgln*revcnt,sbcgln*todate,sbcgln*cstcmp,sbcgln*comcst,sbcgln*prjcst,sbcgln*estcst,sbcgln*varnce", RecAry[1]);
							DtlRpt = ReportUtilities.GetBottomDetailRows(RptLns[1] + GlobalValues.CrtLnf, RptFlds, ref RecDel);
							// Adds drill-down links to the printed line. The cost code links by
							// cstcde.recnum, and revcnt, todate and comcst open other reports
							// filtered to this job and cost code. The todate link also requires
							// jobcst.status = 1, and cstcmp links by cstcmp.recnum with the job
							// number.
							ReportUtilities.CodedReportMiracleWorker(RptLns[1], DtlRpt, mDrillDownController, ref RecDel, "cstcde.recnum", "sbcgln*cstcde", "", "", true);
							tempstr = "prplin.recnum = " + Job.ToString() + " And prplin.cstcde = " + Cstcde[C].ToString();
							ReportUtilities.CodedReportMiracleWorker(RptLns[1], DtlRpt, mDrillDownController, ref RecDel, "", "sbcgln*revcnt", "70000006.RPF", tempstr, true);
							tempstr = "jobcst.jobnum = " + Job.ToString() + " And jobcst.cstcde = " + Cstcde[C].ToString() + " And jobcst.status = 1";
							ReportUtilities.CodedReportMiracleWorker(RptLns[1], DtlRpt, mDrillDownController, ref RecDel, "", "sbcgln*todate", "06010221.RPF", tempstr, true);
							ReportUtilities.CodedReportMiracleWorker(RptLns[1], DtlRpt, mDrillDownController, ref RecDel, "cstcmp.recnum", "sbcgln*cstcmp", "", "", true, Job.ToString());
							tempstr = "pchord.jobnum = " + Job.ToString() + " And pcorln.cstcde = " + Cstcde[C].ToString();
							ReportUtilities.CodedReportMiracleWorker(RptLns[1], DtlRpt, mDrillDownController, ref RecDel, "", "sbcgln*comcst", "70000002.RPF", tempstr, true);
						}
					}

					ReportUtilities.Rpt_Wid_Orp("2,3", RptLns, GlobalValues.RptHdr, ref RptFlds, ref TvrWid);
					ReportUtilities.Rpt_Usg_Str(DBstrg, RptLns[2], Rec_Ary, ref RptFlds, ref TvrWid, ref GlobalValues.RptHdr);
					// The totals row has no cost code column, so the same formulas move down one
					// index: DtlAry[5] = [3] − [4], [6] = [2] + [4] + [5] and [7] = [1] − [6].
					DtlAry[1] = MBString.Str_Fmt_Num(gtl1);
					DtlAry[2] = MBString.Str_Fmt_Num(gtl2);
					DtlAry[3] = MBString.Str_Fmt_Num(gtl3);
					DtlAry[4] = MBString.Str_Fmt_Num(gtl4);
					DtlAry[5] = MBString.Str_Fmt_Num(MBString.Str_Num_Val(DtlAry[3]) - MBString.Str_Num_Val(DtlAry[4]));
					DtlAry[6] = MBString.Str_Fmt_Num(MBString.Str_Num_Val(DtlAry[2]) + MBString.Str_Num_Val(DtlAry[4]) + MBString.Str_Num_Val(DtlAry[5]));
					DtlAry[7] = MBString.Str_Fmt_Num(MBString.Str_Num_Val(DtlAry[1]) - MBString.Str_Num_Val(DtlAry[6]));
					ReportUtilities.Rpt_Usg_Str("sbcgln*revcnt,sbcgln*todate,sbcgln*cstcmp,sbcgln*comcst,sbcgln*prjcst,sbcgln*estcst,sbcgln*varnce", RptLns[3], DtlAry, ref RptFlds, ref TvrWid, ref GlobalValues.RptHdr, PageObject.eRowType.Totals);
					if (GlobalValues.RptCk3 == 1)
					{
						ReportUtilities.Rpt_Usg_Str(DBstrg, RptLns[4], DtlAry, ref RptFlds, ref TvrWid, ref GlobalValues.RptHdr);
						ReportUtilities.Rpt_Wid_Orp("5,6,7,8,9,10", RptLns, GlobalValues.RptHdr, ref RptFlds, ref TvrWid);
						ReportUtilities.Rpt_Usg_Str(DBstrg, RptLns[5], DtlAry, ref RptFlds, ref TvrWid, ref GlobalValues.RptHdr);
						ReportUtilities.Rpt_Usg_Str(DBstrg, RptLns[6], DtlAry, ref RptFlds, ref TvrWid, ref GlobalValues.RptHdr);
						ReportUtilities.Rpt_Usg_Str(DBstrg, RptLns[7], DtlAry, ref RptFlds, ref TvrWid, ref GlobalValues.RptHdr);
						ReportUtilities.Rpt_Usg_Str(DBstrg, RptLns[8], DtlAry, ref RptFlds, ref TvrWid, ref GlobalValues.RptHdr);
						ReportUtilities.Rpt_Usg_Str(DBstrg, RptLns[9], DtlAry, ref RptFlds, ref TvrWid, ref GlobalValues.RptHdr);
						ReportUtilities.Rpt_Usg_Str(DBstrg, RptLns[10], DtlAry, ref RptFlds, ref TvrWid, ref GlobalValues.RptHdr);
					}
					ReportUtilities.Rpt_End_Rpt(ref RptFlds);

					// A new array of the same length is handed to the next read, so no field from
					// the previous job remains.
					Rec_Ary = new string[Rec_Ary.GetUpperBound(0) + 1];
					EOF = DataFunctions.Dbs_Nxt_Fil(RecLink, LinSnd, ref Rec_Ary);
				}
				// The data fields are restored here on normal completion and in the finally block
				// on any other exit.
				ReportObjects.DataField1[1] = DBField1;
				ReportObjects.DataField2[1] = DBField2;
			}
			catch (CustomErrorException customExc)
			{
				// Custom and no-records exceptions pass through unchanged; any other exception is
				// wrapped with the method name in its message.
				throw customExc;
			}
			catch (NoRecordsFoundException recEx)
			{
				throw recEx;
			}
			catch (Exception exc)
			{
				throw new CustomErrorException("Error in Rpt06011261. " + exc.Message);
			}
			finally
			{
				// Runs on every exit, including the early return and thrown exceptions.
				if (fieldsSaved)
				{
					ReportObjects.DataField1[1] = DBField1;
					ReportObjects.DataField2[1] = DBField2;
				}
			}
		}

		/// <summary>
		/// Adds each cscpln amount for the job into the CstCmp slot whose index matches its cost
		/// code in CstCde, and also into CstCmp[0] as a running total. With CstCde = {0, 100, 200},
		/// a row for code 200 with amount 50 adds 50 to CstCmp[2] and to CstCmp[0].
		/// </summary>
		public static void Red_Cst_Cmp(decimal Job, decimal[] CstCde, decimal[] CstCmp)
		{
			try
			{
				string NmeFlds = string.Empty;
				string StrVal = string.Empty;
				int DBPtr = 0;
				int RecCnt = 0;

				NmeFlds = "cscpln.cstcde,cscpln.cstcmp";
				StrVal = "Select " + NmeFlds + " From cscpln Where recnum = " + Job.ToString();
				int[] errCscpln = new int[11];
				// Results are 1-based: [1] is cscpln.cstcde and [2] is cscpln.cstcmp.
				string[] qryStrCscpln = new string[3];
				string[] errMsgCscpln = new string[11];
				int EOF = CBFunctions.Dbs_Opn_Qry(0, DataFunctions.GetDataPath(), StrVal, qryStrCscpln, ref NmeFlds, ref RecCnt, ref errCscpln, ref errMsgCscpln, ref DBPtr);
				int Fld_Max = CstCde.GetUpperBound(0);
				while (EOF != 0)
				{
					decimal dCstcde = MBString.Str_Num_Val(qryStrCscpln[1]);
					int FldPos = MBNumber.Sch_Num_Cur(1, CstCde, dCstcde, Fld_Max);
					// Only a positive search result is used as an index, so rows whose cost code
					// is not in CstCde are skipped.
					if (FldPos > 0)
					{
						CstCmp[FldPos] += MBString.Str_Num_Val(qryStrCscpln[2]);
						CstCmp[0] += MBString.Str_Num_Val(qryStrCscpln[2]);
					}
					EOF = CBFunctions.Dbs_Nxt_Qry(0, qryStrCscpln, NmeFlds, RecCnt, errCscpln, errMsgCscpln);
				}
				EOF = CBFunctions.Dbs_Cls_Qry(ref RecCnt, errMsgCscpln);
			}
			catch (CustomErrorException customExc)
			{
				throw customExc;
			}
			catch (NoRecordsFoundException recEx)
			{
				throw recEx;
			}
			catch (Exception exc)
			{
				// Non-custom failures are rethrown as CustomErrorException naming this method.
				throw new CustomErrorException("Error in Red_Cst_Cmp. " + exc.Message);
			}

		}

		/// <summary>
		/// Forwards to the two-argument overload of Rpt06011251 with a null drill-down controller.
		/// </summary>
		public static void Rpt06011251(string[] RptLns)
		{
			Rpt06011251(RptLns, null);
		}
	}
}
