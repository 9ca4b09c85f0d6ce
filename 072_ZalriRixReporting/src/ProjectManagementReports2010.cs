/*
 * Prints a cost summary for each selected job, listing budget, cost to date, committed cost,
 * purchase orders, accrued labor and remaining budget by cost code. It first loads every cost code
 * record number into AMT3, and that order fixes the index used by all per-job amount arrays. It
 * then runs the job query into a temporary file and walks it row by row. When RptCk3 is 1, each
 * job's phases are read, the Red_* helpers fill the amount arrays for each phase, and rows and
 * totals are printed with drill-down links. Otherwise, or when a job has no phases, NoPhase does
 * the work. DataField1[1] and DataField2[1] are swapped to actrec.recnum and put back after the
 * job loop.
 */
using System;
using ZalriRix.PrintingUtilities;
using ZalriRix.ReportManager;
using ZalriRix.DrillDown;
using ZalriRix.StringUtilities;
using ZalriRix.DB;
using ZalriRix.FileUtilities;
using System.Windows.Forms;
using ZalriRix.DateUtilities;
using ZalriRix.NumberUtilities;

namespace ZalriRix.Reporting
{
	public partial class ProjectManagementReports
	{
		/// <summary>
		/// RptLns is read at indexes 1 to 4: the phase heading line, the cost code detail line, and
		/// two total lines.
		/// </summary>
		static public void Rpt06011231(string[] RptLns, Controller drillDownController)
		{
			// Arrays are used 1-based, so index 0 is never read. The zero-length amount arrays are
			// resized to X_Cnt+1 before use.
			decimal[] AMT = new decimal[0];decimal[] PBLAMT = new decimal[0];decimal[] JSTAMT = new decimal[0];decimal[] BGRAMT = new decimal[0];int[] ChgOrds = new int[11];string[] MB_Param = new string[3];
			string[] Phs_Array = new string[11];string[] Mb_Array2 = new string[11];decimal[] AMT3 = new decimal[0];string Rptcmn = "";string Rptfld = "";string Rptwhr = "";
			string Rptfls1 = "";int Rptwth = 0;int Rptwth_old = 0;string B_Qry = "";string Rptrol = "";int Rptkys = 0;int MB_Error = 0;int Rptorg = 0;int Rptalc = 0;
			string S_Qry = "";int recValet = 0;int fldValet = 0;int LasRecn = 0;string S_Srt = "";string Shld = "";int PO_Prt = 0;int X_Cnt = 0;string Whr_Fld = "";int Rptwtp = 0;
			decimal JobNum = 0;int Bdg_Phs = 0;decimal Bdgt = 0;string Phs_Fld = "";string Rptqry = "";int phsValet = 0;int PHS_Cnt = 0;decimal Place_Hld = 0;
			string Cde_Txt = "";string S_Key = "";int CmdId = 0;string Whr_Dtl = "";

			// The shared static controller receives every drill-down link that
			// CodedReportMiracleWorker registers below.
			mDrillDownController = drillDownController;
			try{
			// Initialize the drill-down settings for this report.
			DDManager.SetReportCheckBox1 (GlobalValues.RptCk1);
			DDManager.SetReportCheckBox2 (GlobalValues.RptCk2);
			// Check boxes 1, 2 and 4 mirror the user's options, while check box 3 is set to 1 on
			// every run.
			DDManager.SetReportCheckBox3 (1);
			DDManager.SetReportCheckBox4 (GlobalValues.RptCk3);
			DDManager.SetReportOptionButton (3);
			DDManager.SetDrillDownReportOption("06011231");

			// Pass the labor burden rate to the drill-down object.
			Bdgt = ZalriRix.StringUtilities.MBString.Str_Num_Val(GlobalValues.VarDta[1]);
			// Bdgt holds the numeric value of VarDta[1]. It is also passed to Red_Ctm and NoPhase.
			DDManager.SetLaborBurdenRate(Bdgt);

			if(GlobalValues.RptCk1 == 1)
			{ 
				// PO_Prt becomes -1 only when open changes are included. It is passed to Red_Chg
				// and NoPhase.
				PO_Prt = -1; 
			} 
			S_Qry = "Select recnum From cstcde order by cstcde.recnum"; 
			int[] CdeOrds = new int[11];
			string[] CdeParam = new string[2];
			string[] CdeArray = new string[11];
			string CdeFld = "recnum";
			LasRecn = CBFunctions.Dbs_Opn_Qry(0, DataFunctions.GetDataPath(), S_Qry, CdeParam, ref CdeFld, ref recValet, ref CdeOrds, ref CdeArray, ref fldValet); 
			X_Cnt = 0;
			// Each cost code row grows AMT3 by one slot. Three codes give AMT3 a length of 4 with
			// values in [1]..[3], and X_Cnt ends at 3. X_Cnt then sizes every amount array, so one
			// index means the same cost code in all of them.
			while(LasRecn != 0)
			{ 
				X_Cnt = X_Cnt + 1; 
				decimal[] tmpAMT33 = new decimal[X_Cnt+1];
				System.Array.Copy(AMT3, tmpAMT33, System.Math.Min(AMT3.Length, tmpAMT33.Length));
				AMT3 = tmpAMT33;
				AMT3[X_Cnt] = ZalriRix.StringUtilities.MBString.Str_Num_Val(CdeParam[1]); 
				LasRecn = CBFunctions.Dbs_Nxt_Qry(0, CdeParam, "recnum", recValet, CdeOrds, CdeArray); 
			} 
			LasRecn = CBFunctions.Dbs_Cls_Qry(ref recValet, CdeArray); 
			// The current values are saved in S_Srt and Shld and restored after the job loop.
			S_Srt = ReportObjects.DataField1[1]; 
			Shld = ReportObjects.DataField2[1]; 
			ReportObjects.DataField1[1] = "actrec.recnum"; 
			ReportObjects.DataField2[1] = "actrec.recnum"; 
			ReportUtilities.Rpt_Whr_Rpt("actrec.recnum", ref Whr_Fld);
			// With no user filter, every job with a record number above zero is selected.
			if(Whr_Fld == "")
			{ 
				GlobalValues.RptSql = "Select recnum,jobnme from actrec Where recnum > 0 order by actrec.recnum"; 
			} 
			else
			{ 
				GlobalValues.RptSql = "Select recnum,jobnme from actrec Where " + Whr_Fld + " order by actrec.recnum"; 
			} 
			// Rptcmn names every column the report reads, plus the calculated and where fields. If
			// Rpt_Chk_Scr returns -1, the stop light turns red and the report body is skipped.
			Rptcmn = "cstcde.recnum,actrec.recnum,actrec.jobnme"; 
			Rptcmn = Rptcmn + ",bdglin.cstcde,bdglin.ttlbdg,bdglin.jobnum"; 
			Rptcmn = Rptcmn + ",prplin.cstcde,prplin.ttlpr,prplin.jobnum"; 
			Rptcmn = Rptcmn + ",prmchg.status,sbcgln.bdgprc,sbcgln.cstcde,sbcgln.vndctc,prmchg.status,prmchg.jobnum"; 
			Rptcmn = Rptcmn + ",sbcnln.cstcde,sbcnln.amount,subcon.jobnum"; 
			Rptcmn = Rptcmn + ",jobcst.cstcde,jobcst.cstamt,jobcst.lgrrec,jobcst.jobnum"; 
			Rptcmn = Rptcmn + ",pcorln.cstcde,pcorln.linqty,pcorln.rcvdte,pcorln.cancel,pcorln.linprc,pchord.recnum,pchord.taxdst,pchord.jobnum,pcorln.gstsbj,pcorln.pstsbj,pcorln.hstsbj,pchord.vndnum"; 
			Rptcmn = Rptcmn + ",tmcdln.cstcde,tmcdln.paytyp,tmcdln.hrswrk,tmcdln.payrte,tmcdln.pcerte,tmcdln.pieces,tmcdln.jobnum,dlypyr.cstcde,dlypyr.paytyp,dlypyr.payhrs,dlypyr.payrte,dlypyr.pcerte,dlypyr.pieces,dlypyr.jobnum"; 
			if(GlobalValues.RptCk3 == 1)
			{ 
				// Phase columns are only added when sorting by phase.
				Rptcmn = Rptcmn + ",bdglin.phsnum,prplin.phsnum,subcon.phsnum,jobcst.phsnum,pchord.phsnum,tmcdln.phsnum,dlypyr.phsnum"; 
			} 
			Rptfld = StandardReports.Rpt_Fld_Clc(); 
			Rptwhr = StandardReports.Rpt_Whr_Fld(); 
			Rptcmn = Rptcmn + Rptfld + Rptwhr; 
			if(StandardReports.Rpt_Chk_Scr(ref Rptcmn) == -1)
			{ 
				PrintingStopLight.IsRed = true; 
			} 
			else
			{
				Rptfls1 = GlobalValues.RptHdr;
				Rptfld = GlobalValues.RptHdr;
				// Reads the third tab-delimited field of each header line as a number and adds it
				// to Rptwth. The second call moves Rptfld on to the next line so the loop ends
				// when the header is used up.
				while(Rptfld.Length> 0)
				{ 
					Rptwth = (int)((decimal)Rptwth + ZalriRix.StringUtilities.MBString.Str_Num_Val(ZalriRix.StringUtilities.MBString.Str_Nxt_Str((int) 3, ref Rptfld, (string) "\t"))); 
					ZalriRix.StringUtilities.MBString.Str_Nxt_Str((int) 2, ref Rptfld, (string) GlobalValues.CrtLnf); 
				} 
				// Rptwtp keeps the starting width so it can be restored before each job and phase.
				Rptwtp = Rptwth; 
				Rptkys = CBFunctions.Dbs_Qry_Fil("T", Rptwth_old, DataFunctions.GetDataPath(), ref B_Qry, ref GlobalValues.RptSql, ref Rptfld, ref Rptrol); 
				// The array holds one slot per comma-separated field plus the unused index 0. For
				// example, "recnum,jobnme" has one comma and gives a length of 3.
				MB_Error = ZalriRix.StringUtilities.MBString.Str_Ins_Cnt(Rptfld, ",") + 1; 
				string[] Mb_Array = new string[MB_Error + 1];
				// When no job matches, the temporary file is deleted and NoRecordsFoundException
				// ends the report.
				if(Rptkys == 0)
				{ 
					MBFile.Fil_Kil_Fle(Rptrol); 
					PrintingStopLight.IsRed = true; 
					throw new ZalriRix.ReportManager.NoRecordsFoundException();
				} 
				Rptalc = DataFunctions.Dbs_Fst_Fil(Rptrol, out Rptorg, Mb_Array); 
				while(Rptalc != 0)
				{ 
					Rptfls1 = GlobalValues.RptHdr; 
					Rptwth = Rptwtp; 
					// DoEvents keeps the UI responsive while rows are processed. If the stop light
					// is turned red meanwhile, the job loop ends.
					System.Windows.Forms.Application.DoEvents();
					if(PrintingStopLight.IsRed)
						break;
					// Mb_Array follows the select order: [1] is the job record number and [2] is
					// the job name.
					JobNum = ZalriRix.StringUtilities.MBString.Str_Num_Val(Mb_Array[1]); 
					GlobalValues.RepSel = "Job# " + JobNum.ToString() + " " + Mb_Array[2]; 
					// Builds the selection caption. With RptCk1 and RptCk2 both 1, job 12 "Main"
					// gives "Job# 12 Main, Includes Open Changes, PO Sales Tax".
					if(GlobalValues.RptCk1 == 1 || GlobalValues.RptCk2 == 1)
					{ 
						GlobalValues.RepSel = GlobalValues.RepSel + ", Includes"; 
					} 
					if(GlobalValues.RptCk1 == 1)
					{ 
						GlobalValues.RepSel = GlobalValues.RepSel + " Open Changes"; 
					} 
					if(GlobalValues.RptCk2 == 1)
					{ 
						if(GlobalValues.RptCk1 == 1)
						{ 
							GlobalValues.RepSel = GlobalValues.RepSel + ", PO Sales Tax"; 
						} 
						else
						{ 
							GlobalValues.RepSel = GlobalValues.RepSel + " PO Sales Tax"; 
						} 
					} 
					if(GlobalValues.RptCk3 == 1)
					{ 
						GlobalValues.RepSel = GlobalValues.RepSel + ", Sort By Phase"; 
					} 
					// The caption is passed to Rpt_Sze_Txt with a limit of 60 and a comma
					// separator.
					ReportUtilities.Rpt_Sze_Txt(60, ref GlobalValues.RepSel, ","); 
					if(GlobalValues.RptCk3 == 1)
					{ 
						Phs_Fld = "jobphs.phsnum,jobphs.phsnme"; 
						decimal[] CHGAMT;decimal[] AMT1;decimal[] PROAMT;
						decimal Bdg_Prt;decimal Jst_Prt;decimal Cmt_Prt;decimal Pbl_Prt;decimal Ctm_Prt;int PrtWht_old;
						string Bdg_Fst;string Bdg_Lst;string Tdt_Fst;string Tdt_Lst;string Com_Fst;string Com_Lst;string Pch_Fst;string Pch_Lst;string Lab_Fst;string Lab_Lst;
						int X_Prt;string Frm_Fld;string GUIDs;string Tot_Frm;
						Rptqry = "Select " + Phs_Fld + " from jobphs where recnum = " + JobNum.ToString() + " order by phsnum"; 
						ChgOrds = new int[11];
						MB_Param = new string[3];
						Phs_Array = new string[11];
						// Opens this job's phases in phase order. MB_Param[1] receives the phase
						// number and MB_Param[2] the phase name.
						PHS_Cnt = CBFunctions.Dbs_Opn_Qry(0, DataFunctions.GetDataPath(), Rptqry, MB_Param, ref Phs_Fld, ref phsValet, ref ChgOrds, ref Phs_Array, ref fldValet); 
						if(PHS_Cnt != 0)
						{ 
							while(PHS_Cnt != 0)
							{ 
								//% Initialization for report totals per Job and Phase
								CHGAMT = new decimal[X_Cnt+1];
								AMT1 = new decimal[X_Cnt+1];
								PROAMT = new decimal[X_Cnt+1];
								AMT = new decimal[X_Cnt+1];
								PBLAMT = new decimal[X_Cnt+1];
								JSTAMT = new decimal[X_Cnt+1];
								BGRAMT = new decimal[X_Cnt+1];
								//End of Re-dimensions

								Place_Hld = ZalriRix.StringUtilities.MBString.Str_Num_Val(MB_Param[1]); 
								Red_Bgr(JobNum, AMT3, BGRAMT, -1, Place_Hld); 
								Red_Prp(JobNum, AMT3, PROAMT, -1, Place_Hld); 
								// Red_Chg, Red_Sbc and Red_Jst all receive AMT, so the committed
								// column combines what they write there.
								Red_Chg(JobNum, PO_Prt, AMT3, CHGAMT, AMT, 0, -1, Place_Hld); 
								Red_Sbc(JobNum, AMT3, AMT, -1, Place_Hld); 
								Red_Jst(JobNum, AMT3, JSTAMT, AMT, Bdg_Phs, 0, -1, Place_Hld);
								Red_Pbl(JobNum, AMT3, PBLAMT, Bdg_Phs, GlobalValues.RptCk2, -1, Place_Hld);
								Red_Ctm(JobNum, Bdgt, AMT3, AMT1, -1, Place_Hld); 
								// The heading shows the phase number and name separated by three
								// spaces. For example, phase 2 named Framing gives "2   Framing".
								Mb_Array2[1] = Place_Hld.ToString().Trim() + "   " + MB_Param[2]; 
								ReportUtilities.Rpt_Usg_Str("jobphs*phsnum", RptLns[1], Mb_Array2, ref Rptfls1, ref Rptwth, ref GlobalValues.RptHdr, ZalriRix.PrintingUtilities.PageObject.eRowType.ptAfterHeading);
								S_Key = ReportUtilities.GetBottomDetailRows(RptLns[1] + GlobalValues.CrtLnf, Rptfls1, ref CmdId);
								// Links the phase heading row to the job's phase record for
								// drill-down.
								ReportUtilities.CodedReportMiracleWorker(RptLns[1], S_Key, mDrillDownController, ref CmdId, "jobphs.recnum", "jobphs*phsnum",
									"", JobNum.ToString(), false);
								Bdg_Prt = 0; 
								Jst_Prt = 0; 
								Cmt_Prt = 0; 
								Pbl_Prt = 0; 
								Ctm_Prt = 0; 
								// PrtWht_old is 1 until the first detail row with cell GUIDs has
								// been printed. The ten _Fst/_Lst strings hold the first and last
								// cells of five columns.
								PrtWht_old = 1; 
								Bdg_Fst = ""; 
								Bdg_Lst = ""; 
								Tdt_Fst = ""; 
								Tdt_Lst = ""; 
								Com_Fst = ""; 
								Com_Lst = ""; 
								Pch_Fst = ""; 
								Pch_Lst = ""; 
								Lab_Fst = ""; 
								Lab_Lst = ""; 
								for(X_Prt = 1;X_Prt<=X_Cnt;X_Prt++)
								{ 
									// A cost code is printed only if at least one of the six
									// tested arrays is nonzero for it.
									if(System.Math.Abs(BGRAMT[X_Prt])> 0 || System.Math.Abs(CHGAMT[X_Prt])> 0 || System.Math.Abs(JSTAMT[X_Prt])> 0 || System.Math.Abs(AMT[X_Prt])> 0 || System.Math.Abs(PBLAMT[X_Prt])> 0 || System.Math.Abs(AMT1[X_Prt])> 0)
									{ 
										// The format keeps three decimals, so code 1.5 is shown as
										// "1.500".
										Cde_Txt = AMT3[X_Prt].ToString("##############0.000"); 
										Mb_Array2[1] = Cde_Txt + " - " + CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "cstcde", "cdenme", AMT3[X_Prt].ToString(), "recnum"); 
										// The budget column is the original budget plus changes.
										// Each running total adds the parsed formatted string, so
										// totals match the rounded figures shown.
										Mb_Array2[2] = ZalriRix.StringUtilities.MBString.Str_Fmt_Num(BGRAMT[X_Prt] + CHGAMT[X_Prt]); 
										Bdg_Prt = Bdg_Prt + ZalriRix.StringUtilities.MBString.Str_Num_Val(Mb_Array2[2]); 
										Mb_Array2[3] = ZalriRix.StringUtilities.MBString.Str_Fmt_Num(JSTAMT[X_Prt]); 
										Jst_Prt = Jst_Prt + ZalriRix.StringUtilities.MBString.Str_Num_Val(Mb_Array2[3]); 
										Mb_Array2[4] = ZalriRix.StringUtilities.MBString.Str_Fmt_Num(AMT[X_Prt]); 
										Cmt_Prt = Cmt_Prt + ZalriRix.StringUtilities.MBString.Str_Num_Val(Mb_Array2[4]); 
										Mb_Array2[5] = ZalriRix.StringUtilities.MBString.Str_Fmt_Num(PBLAMT[X_Prt]); 
										Pbl_Prt = Pbl_Prt + ZalriRix.StringUtilities.MBString.Str_Num_Val(Mb_Array2[5]); 
										Mb_Array2[6] = ZalriRix.StringUtilities.MBString.Str_Fmt_Num(AMT1[X_Prt]); 
										Ctm_Prt = Ctm_Prt + ZalriRix.StringUtilities.MBString.Str_Num_Val(Mb_Array2[6]); 
										// Remaining budget is budget minus cost to date minus the
										// sum of committed, purchase order and labor amounts. For
										// example, 1000 - 200 - (300 + 100 + 50) gives 350.
										Mb_Array2[7] = ZalriRix.StringUtilities.MBString.Str_Fmt_Num(ZalriRix.StringUtilities.MBString.Str_Num_Val(Mb_Array2[2]) - ZalriRix.StringUtilities.MBString.Str_Num_Val(Mb_Array2[3]) - (ZalriRix.StringUtilities.MBString.Str_Num_Val(Mb_Array2[4]) + ZalriRix.StringUtilities.MBString.Str_Num_Val(Mb_Array2[5]) + ZalriRix.StringUtilities.MBString.Str_Num_Val(Mb_Array2[6]))); 
										// Formula for the remaining cell: CHR164 separates the
										// target column from its expression, and CHR167 marks each
										// column reference.
										Frm_Fld = "sbcgln*rembdg" + GlobalValues.CHR164 + GlobalValues.CHR167 + "sbcgln*budchg" + GlobalValues.CHR167 + "-" + GlobalValues.CHR167 + "sbcgln*todate" + GlobalValues.CHR167 + "-(" + GlobalValues.CHR167 + "sbcgln*comcst" + GlobalValues.CHR167 + "+" + GlobalValues.CHR167 + "sbcgln*pchord" + GlobalValues.CHR167 + "+" + GlobalValues.CHR167 + "sbcgln*acclab" + GlobalValues.CHR167 + ")";
										ReportUtilities.Rpt_Usg_Str("sbcgln*cstcde,sbcgln*budchg,sbcgln*todate,sbcgln*comcst,sbcgln*pchord,sbcgln*acclab,sbcgln*rembdg", RptLns[2], Mb_Array2, ref Rptfls1, ref Rptwth, ref GlobalValues.RptHdr, "sbcgln*budchg,sbcgln*todate,sbcgln*comcst,sbcgln*pchord,sbcgln*acclab,sbcgln*rembdg", Frm_Fld);

										// Remember the first and last cell of each amount column for the total formulas.
										GUIDs = ReportUtilities.GetLastReportGUIDs(6);
										if(GUIDs.Length> 0)  
										{ 
											// On the first printed row each column's first and
											// last cell are the same. Later rows move only the
											// last cell.
											if(PrtWht_old == 1)  
											{ 
												PrtWht_old = 0; 
												Bdg_Fst = ZalriRix.StringUtilities.MBString.Str_Nxt_Stx(ref GUIDs, (string) ","); 
												Bdg_Lst = Bdg_Fst; 
												Tdt_Fst = ZalriRix.StringUtilities.MBString.Str_Nxt_Stx(ref GUIDs, (string) ","); 
												Tdt_Lst = Tdt_Fst; 
												Com_Fst = ZalriRix.StringUtilities.MBString.Str_Nxt_Stx(ref GUIDs, (string) ","); 
												Com_Lst = Com_Fst; 
												Pch_Fst = ZalriRix.StringUtilities.MBString.Str_Nxt_Stx(ref GUIDs, (string) ","); 
												Pch_Lst = Pch_Fst; 
												Lab_Fst = ZalriRix.StringUtilities.MBString.Str_Nxt_Stx(ref GUIDs, (string) ","); 
												Lab_Lst = Lab_Fst; 
											} 
											else
											{ 
												Bdg_Lst = ZalriRix.StringUtilities.MBString.Str_Nxt_Stx(ref GUIDs, (string) ","); 
												Tdt_Lst = ZalriRix.StringUtilities.MBString.Str_Nxt_Stx(ref GUIDs, (string) ","); 
												Com_Lst = ZalriRix.StringUtilities.MBString.Str_Nxt_Stx(ref GUIDs, (string) ","); 
												Pch_Lst = ZalriRix.StringUtilities.MBString.Str_Nxt_Stx(ref GUIDs, (string) ","); 
												Lab_Lst = ZalriRix.StringUtilities.MBString.Str_Nxt_Stx(ref GUIDs, (string) ","); 
											} 
										} 
										S_Key = ReportUtilities.GetBottomDetailRows(RptLns[2] + GlobalValues.CrtLnf, Rptfls1, ref CmdId);
										// Registers drill-downs for this cost code row. The calls
										// below link budget, cost to date, and the three
										// committed-type columns to detail reports filtered by
										// job, cost code and phase.
										ReportUtilities.CodedReportMiracleWorker(RptLns[2], S_Key, mDrillDownController, ref CmdId, "cstcde.recnum", "sbcgln*cstcde", 
											"", "", true);

										// Budget change details.
										Whr_Dtl = "bdglin.recnum = " + JobNum.ToString() + " And bdglin.cstcde = " + AMT3[X_Prt].ToString() + " And bdglin.phsnum = " + Place_Hld.ToString();
										ReportUtilities.CodedReportMiracleWorker(RptLns[2], S_Key, mDrillDownController, ref CmdId, "", "sbcgln*budchg",
											"70000001.RPF", Whr_Dtl, true);

										// Cost to date details.
										Whr_Dtl = "jobcst.jobnum = " + JobNum.ToString() + " And jobcst.cstcde = " + AMT3[X_Prt].ToString() + " And jobcst.status = 1 And jobcst.phsnum = " + Place_Hld.ToString();
										// Only job cost rows with status 1 are included in the
										// cost to date drill-down.
										ReportUtilities.CodedReportMiracleWorker(RptLns[2], S_Key, mDrillDownController, ref CmdId, "", "sbcgln*todate",
											"06010221.RPF", Whr_Dtl, true);

										// Purchase order details.
										Whr_Dtl = "pchord.jobnum = " + JobNum.ToString() + " And pcorln.cstcde = " + AMT3[X_Prt].ToString() + " And pchord.phsnum = " + Place_Hld.ToString();
										// One purchase order detail report serves the committed,
										// purchase order and labor columns together.
										ReportUtilities.CodedReportMiracleWorker(RptLns[2], S_Key, mDrillDownController, ref CmdId, "", "sbcgln*comcst,sbcgln*pchord,sbcgln*acclab",
											"70000002.RPF", Whr_Dtl, true);
									} 
								} 
								ReportUtilities.Rpt_Wid_Orp("3,4", RptLns, GlobalValues.RptHdr, ref Rptfls1, ref Rptwth); 
								ReportUtilities.Rpt_Usg_Str(Rptfld, RptLns[3], Mb_Array, ref Rptfls1, ref Rptwth, ref GlobalValues.RptHdr);
								Mb_Array2[1] = ZalriRix.StringUtilities.MBString.Str_Fmt_Num(Bdg_Prt);
								Mb_Array2[2] = ZalriRix.StringUtilities.MBString.Str_Fmt_Num(Jst_Prt);
								Mb_Array2[3] = ZalriRix.StringUtilities.MBString.Str_Fmt_Num(Cmt_Prt);
								Mb_Array2[4] = ZalriRix.StringUtilities.MBString.Str_Fmt_Num(Pbl_Prt);
								Mb_Array2[5] = ZalriRix.StringUtilities.MBString.Str_Fmt_Num(Ctm_Prt);
								// The phase's remaining total uses the same formula as the detail
								// rows.
								Mb_Array2[6] = ZalriRix.StringUtilities.MBString.Str_Fmt_Num(ZalriRix.StringUtilities.MBString.Str_Num_Val(Mb_Array2[1]) - ZalriRix.StringUtilities.MBString.Str_Num_Val(Mb_Array2[2]) - (ZalriRix.StringUtilities.MBString.Str_Num_Val(Mb_Array2[3]) + ZalriRix.StringUtilities.MBString.Str_Num_Val(Mb_Array2[4]) + ZalriRix.StringUtilities.MBString.Str_Num_Val(Mb_Array2[5])));
								Tot_Frm = ""; 
								// SUM formulas are built only when at least one detail row
								// returned cell GUIDs. Otherwise Tot_Frm stays empty and the total
								// row prints plain values. CHR177 separates the column formulas.
								if(Bdg_Fst.Length> 0)
								{ 
									// Build the total formulas.
									Tot_Frm = "sbcgln*budchg" + GlobalValues.CHR164 + "SUM(" + GlobalValues.CHR167 + Bdg_Fst + GlobalValues.CHR167 + ".." + GlobalValues.CHR167 + Bdg_Lst + GlobalValues.CHR167 + ")"; 
									Tot_Frm = Tot_Frm + GlobalValues.CHR177 + "sbcgln*todate" + GlobalValues.CHR164 + "SUM(" + GlobalValues.CHR167 + Tdt_Fst + GlobalValues.CHR167 + ".." + GlobalValues.CHR167 + Tdt_Lst + GlobalValues.CHR167 + ")"; 
									Tot_Frm = Tot_Frm + GlobalValues.CHR177 + "sbcgln*comcst" + GlobalValues.CHR164 + "SUM(" + GlobalValues.CHR167 + Com_Fst + GlobalValues.CHR167 + ".." + GlobalValues.CHR167 + Com_Lst + GlobalValues.CHR167 + ")"; 
									Tot_Frm = Tot_Frm + GlobalValues.CHR177 + "sbcgln*pchord" + GlobalValues.CHR164 + "SUM(" + GlobalValues.CHR167 + Pch_Fst + GlobalValues.CHR167 + ".." + GlobalValues.CHR167 + Pch_Lst + GlobalValues.CHR167 + ")"; 
									Tot_Frm = Tot_Frm + GlobalValues.CHR177 + "sbcgln*acclab" + GlobalValues.CHR164 + "SUM(" + GlobalValues.CHR167 + Lab_Fst + GlobalValues.CHR167 + ".." + GlobalValues.CHR167 + Lab_Lst + GlobalValues.CHR167 + ")"; 
									Tot_Frm = Tot_Frm + GlobalValues.CHR177 + "sbcgln*rembdg" + GlobalValues.CHR164 + GlobalValues.CHR167 + "sbcgln*budchg" + GlobalValues.CHR167 + "-" + GlobalValues.CHR167 + "sbcgln*todate" + GlobalValues.CHR167 + "-(" + GlobalValues.CHR167 + "sbcgln*comcst" + GlobalValues.CHR167 + "+" + GlobalValues.CHR167 + "sbcgln*pchord" + GlobalValues.CHR167 + "+" + GlobalValues.CHR167 + "sbcgln*acclab" + GlobalValues.CHR167 + ")"; 
								} 
								ReportUtilities.Rpt_Usg_Str("sbcgln*budchg,sbcgln*todate,sbcgln*comcst,sbcgln*pchord,sbcgln*acclab,sbcgln*rembdg", RptLns[4], Mb_Array2, ref Rptfls1, ref Rptwth, ref GlobalValues.RptHdr, "sbcgln*budchg,sbcgln*todate,sbcgln*comcst,sbcgln*pchord,sbcgln*acclab,sbcgln*rembdg", Tot_Frm, ZalriRix.PrintingUtilities.PageObject.eRowType.ptTotal);
								// Ends the phase section, then resets the header text and width so
								// the next phase starts a new section.
								ReportUtilities.Rpt_End_Rpt(ref Rptfls1); 
								Rptfls1 = GlobalValues.RptHdr; 
								Rptwth = Rptwtp; 
								PHS_Cnt = CBFunctions.Dbs_Nxt_Qry(0, MB_Param, Phs_Fld, phsValet, ChgOrds, Phs_Array); 
							} 
							PHS_Cnt = CBFunctions.Dbs_Cls_Qry(ref phsValet, Phs_Array); 
						} 
						else
						{ 
							// A job with no phases gets one "0   None" heading and is then
							// reported by NoPhase.
							AMT = new decimal[X_Cnt+1];
							PBLAMT = new decimal[X_Cnt+1];
							JSTAMT = new decimal[X_Cnt+1];
							BGRAMT = new decimal[X_Cnt+1];
							Mb_Array2[1] = "0   None";
							ReportUtilities.Rpt_Usg_Str("jobphs*phsnum", RptLns[1], Mb_Array2, ref Rptfls1, ref Rptwth, ref GlobalValues.RptHdr);
							NoPhase(X_Cnt,JobNum,AMT3,BGRAMT,AMT,Bdg_Phs,PBLAMT,Bdgt,
								Mb_Array2,RptLns,ref Rptfls1,ref Rptwth,PO_Prt,Rptfld,Mb_Array,JSTAMT,ref S_Key,ref CmdId);
						}
					}
					else //no  phase stuff
					{
						// Without phase sorting, NoPhase prints the whole job.
						AMT = new decimal[X_Cnt+1];
						PBLAMT = new decimal[X_Cnt+1];
						JSTAMT = new decimal[X_Cnt+1];
						BGRAMT = new decimal[X_Cnt+1];
						NoPhase(X_Cnt,JobNum,AMT3,BGRAMT,AMT,Bdg_Phs,PBLAMT,Bdgt,
							Mb_Array2,RptLns,ref Rptfls1,ref Rptwth,PO_Prt,Rptfld,Mb_Array,JSTAMT,ref S_Key,ref CmdId);
					}
					// A new blank array of the same size is created before reading the next job,
					// so no values from the previous row remain.
					Mb_Array = new string[Mb_Array.GetUpperBound(0)+1];
					Rptalc = DataFunctions.Dbs_Nxt_Fil(Rptrol, Rptorg, ref Mb_Array);
				} 
			} 
			ReportObjects.DataField1[1] = S_Srt;
			ReportObjects.DataField2[1] = Shld;
			}	
				
				catch(CustomErrorException cee)
				{
					throw cee;
				}
				catch(NoRecordsFoundException nfe)
				{
					throw nfe;
				}
				catch(Exception e)
				{
					throw new CustomErrorException("Error in Rpt06011231. " + e.Message );			
				}
		}
	}
}
