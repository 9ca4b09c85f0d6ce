/*
 * Reads subcontract lines and job figures through the shared query helpers to feed project
 * management reports. Red_Sbc walks the subcontract lines of one job, or of one job phase, and
 * adds each line's amount into a caller-supplied commitment array indexed by cost-code position.
 * In the Canada build it also adds provincial tax for lines flagged for it. Red_Sbc_Fil only
 * writes a subcontract-line query to a query file and passes back its name and the value
 * Dbs_Qry_Fil returns. Rpt06010821 prints a job billing report: for each selected job it combines
 * contract, change order, cost and invoice figures, prints a detail pair with drill-down links,
 * then prints grand totals. It points ReportObjects.DataField1[3] and DataField2[3] at
 * actrec.recnum for the run and restores them before each return or no-records exit.
 */
using System;
using System.Windows.Forms;
using ZalriRix.ReportManager;
using ZalriRix.FileUtilities;
using ZalriRix.DateUtilities;
using ZalriRix.PathUtilities;
using ZalriRix.DB;
using ZalriRix.StringUtilities;
using ZalriRix.NumberUtilities;
using ZalriRix.DrillDown;

namespace ZalriRix.Reporting
{
    public partial class ProjectManagementReports
    {
		/// <summary>
		/// Red_Sbc: 'Collect Subcontract
		/// </summary>
		public static void Red_Sbc(decimal Job, decimal[] CstCde, decimal[] CmtCon, int ByPhs, decimal Phs)
		{
			try
			{
				string Fld = String.Empty;
				string Sql = String.Empty;
				int NumRec = 0;
				int NumFld = 0;
				int DbNum = 0;

				decimal Amt = 0;
				int CstInx = 0;
				bool PstFlg = false;
				bool GstFlg = false;

				// The reads below use FldVar 1-based in this field order: 1 cost code, 2 amount, 3
				// vendor number, 4 GST flag, 5 PST flag.
				Fld = "sbcnln.cstcde,sbcnln.amount,subcon.vndnum,sbcnln.gstsbj,sbcnln.pstsbj";
				// Phs is only used when ByPhs is nonzero; subcontracts with status 2 are left out
				// either way.
				if (ByPhs == 0)
				{
					Sql = "Select " + Fld + " " +
						"from sbcnln,subcon," +
						"sbcnln Inner Join subcon On subcon.recnum = sbcnln.recnum " +
						"Where subcon.jobnum = " + Convert.ToString(Job) + " And subcon.status <> 2";
				}
				else
				{
					Sql = "Select " + Fld + " " +
						"from sbcnln,subcon," +
						"sbcnln Inner Join subcon On subcon.recnum = sbcnln.recnum " +
						"Where subcon.jobnum = " + Convert.ToString(Job) + " And subcon.phsnum = " + Convert.ToString(Phs) + " And subcon.status <> 2";
				}

				int[] FldTyp = new int[11];
				string[] FldVar = new string[6];
				string[] FldNme = new string[11];

				// The query's first row lands in FldVar; a return of 0 from the open or from
				// Dbs_Nxt_Qry ends the loop, and Dbs_Cls_Qry closes the query afterwards.
				DbNum = CBFunctions.Dbs_Opn_Qry(0, DataFunctions.GetDataPath(), Sql, FldVar, ref Fld, ref NumRec, ref FldTyp, ref FldNme, ref NumFld);


				int CstUb = CstCde.GetUpperBound(0);

				while (DbNum != 0)
				{
					// Amt first holds the cost code from slot 1, not an amount; lines whose code
					// is 0 or less are skipped.
					Amt = MBString.Str_Num_Val(FldVar[1]);
					if (Amt > 0)
					{
						// Only a CstInx above 0 is used, as the slot in CmtCon parallel to CstCde,
						// so CmtCon needs at least as many elements as CstCde; slot 0 keeps the
						// total of all matched lines. Example: a 5,000 line landing on slot 3
						// raises CmtCon[3] and CmtCon[0] by 5,000 each.
						CstInx = MBNumber.Sch_Num_Cur(1, CstCde, Amt, CstUb);

						if (CstInx > 0)
						{
							CmtCon[CstInx] += MBString.Str_Num_Val(FldVar[2]);
							CmtCon[0] += MBString.Str_Num_Val(FldVar[2]);

							// For PST-subject lines, GetPST receives the vendor number, the line
							// amount and both flags, and its result goes into the same slot and
							// the total; the GST flag is only passed along.
							if (GlobalValues.IsCanadaVersion)
							{
								GstFlg =( FldVar[4].ToUpper() == "Y");
								PstFlg = (FldVar[5].ToUpper() == "Y");
								if (PstFlg)
								{
									Amt = GetPST(MBString.Str_Num_Val(FldVar[3]), MBString.Str_Num_Val(FldVar[2]), GstFlg, PstFlg);
									CmtCon[CstInx] += Amt;
									CmtCon[0] += Amt;
								}
							}
						}
					}
					DbNum = CBFunctions.Dbs_Nxt_Qry(0, FldVar, Fld, NumRec, FldTyp, FldNme);
				}
				DbNum = CBFunctions.Dbs_Cls_Qry(ref NumRec, FldNme);
				return;

			}
			catch (CustomErrorException eCust)
			{
				// Known report exceptions pass through unchanged; anything else becomes a
				// CustomErrorException carrying the method name.
				throw eCust;
			}
			catch (NoRecordsFoundException eNoRecs)
			{
				throw eNoRecs;
			}
			catch (Exception err)
			{
				throw new CustomErrorException("Error in Red_Sbc. " + err.Message);
			}
		}

		/// <summary>
		/// This overload and the next default to all phases (ByPhs 0), so the phase number is
		/// ignored.
		/// </summary>
		public static void Red_Sbc(decimal Job, decimal[] CstCde, decimal[] CmtCon, int ByPhs)
		{
			Red_Sbc(Job, CstCde, CmtCon, ByPhs, 0);
		}

		public static void Red_Sbc(decimal Job, decimal[] CstCde, decimal[] CmtCon)
		{
			Red_Sbc(Job, CstCde, CmtCon, 0, 0);
		}

		/// <summary>
		/// Returns the number of records and the query file holding
		/// the subcontract lines for the subcontractor summary.
		/// </summary>
		public static void Red_Sbc_Fil(string RptWhr, string[] SubFil, ref int NumSub, ref string QryFilSub)
		{
			try
			{
				string Fld = String.Empty;
				string Sql = String.Empty;
				string DatSrc = String.Empty;

				// Only lines with a cost code above 0 on subcontracts whose status is not 2 are
				// selected.
				Fld = "cstcde.divnum,sbcnln.cstcde,subcon.jobnum,sbcnln.amount,subcon.vndnum,sbcnln.gstsbj,sbcnln.pstsbj";

				// A nonempty RptWhr adds the actrec join so the caller's criteria can refer to job
				// record columns; RptWhr is appended to the SQL text as given.
				if (RptWhr.Length > 0)
				{
					Sql = "Select " + Fld + " " +
						"From sbcnln,subcon,actrec,cstcde," +
						"sbcnln inner join subcon On subcon.recnum = sbcnln.recnum," +
						"subcon inner join actrec on subcon.jobnum = actrec.recnum," +
						"sbcnln inner join cstcde on sbcnln.cstcde = cstcde.recnum " +
						"Where sbcnln.cstcde > 0 And subcon.status <> 2 And " + RptWhr;
				}
				else
				{
					Sql = "Select " + Fld + " " +
						"From sbcnln,subcon,cstcde," +
						"sbcnln inner join subcon On subcon.recnum = sbcnln.recnum," +
						"sbcnln inner join cstcde on sbcnln.cstcde = cstcde.recnum " +
						"Where sbcnln.cstcde > 0 And subcon.status <> 2";
				}

				// Rows come out grouped by division, then cost code, then job.
				Sql = Sql + " order by cstcde.divnum,sbcnln.cstcde,subcon.jobnum";

				SubFil = new string[9];
				// The value returned by Dbs_Qry_Fil is stored in NumSub, and the query file name
				// comes back through QryFilSub.
				NumSub = CBFunctions.Dbs_Qry_Fil("T", 0, DataFunctions.GetDataPath(), ref DatSrc, ref Sql, ref Fld, ref QryFilSub);
				return;
			}
			catch (CustomErrorException eCust)
			{
				throw eCust;
			}
			catch (NoRecordsFoundException eNoRecs)
			{
				throw eNoRecs;
			}
			catch (Exception err)
			{
				throw new CustomErrorException("Error in Red_Sbc_Fil. " + err.Message);
			}
		}

		public static void Rpt06010821(string[] RptLns) 
		{
			Rpt06010821(RptLns, null);
		}

		public static void Rpt06010821(string[] RptLns, Controller drillDownController) 
		{
			// Ern holds one job's figures and Tot the running totals, both read 1-based through
			// index 11; WrkLin carries the formatted strings for each print line.
			decimal[] Ern = new decimal[12];
			decimal[] Tot = new decimal[12];
			String[] WrkLin = new string[14];
			int RptPrd = 0;
			String Fld = String.Empty;
			String FldClc = String.Empty;
			String WhrFld = String.Empty;
			String HldRpt = String.Empty;
			String HldDat = String.Empty;
			String HldRpt2 = String.Empty;
			int HldWid = 0;
			int Ctr = 0;

			String QryFil = String.Empty;
			int DbNum = 0;
			int Nxt = 0;

			string SrcFil = String.Empty;
			string SelStr = String.Empty;
			string ByFld = String.Empty;
			string Whr = String.Empty;

			int NumRec = 0;
			int NumFld = 0;

			decimal Job = 0;
			int Rec = 0;
		
			decimal ClcCsp = 0;
			decimal ClcBdg = 0;
			int i = 0;
			string Msk = String.Empty;

			string LftMrg = String.Empty;
			int Xta = 0;

			string Who = String.Empty;

			// The controller goes into the shared mDrillDownController field used by the
			// drill-down calls below; the one-argument overload passes null.
			mDrillDownController = drillDownController;
			DDManager.SetDrillDownReportOption( "06010821" );

			try
			{
				// A nonzero result from the period check ends the report before anything prints.
				if (StandardReports.Rpt_Vfy_Prd(0) != 0)
				{
					return;
				}
				int tempPer = 0;

				ReportUtilities.GetPeriodAndYearFromCriteria( ReportObjects.PeriodYearSelection1, out RptPrd, out tempPer);
				HldRpt = GlobalValues.RptHdr;
				Who = GlobalValues.RptHdr;
				// Each pass adds the number Str_Nxt_Str returns for the current header line to
				// HldWid, then drops text through the next CrtLnf, until the copy of RptHdr is
				// empty.
				while (Who.Length > 0)
				{
					HldWid = (int) (HldWid + MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref Who, "\t")));
					MBString.Str_Nxt_Str(2, ref Who, GlobalValues.CrtLnf);
				}
				SelStr = GlobalValues.RepSel;

				// Saved here and set to actrec.recnum for this run; the early returns, the
				// no-records exit and the normal end all restore them.
				HldDat = ReportObjects.DataField1[3];
				HldRpt2 = ReportObjects.DataField2[3];
				ReportObjects.DataField1[3] = "actrec.recnum";
				ReportObjects.DataField2[3] = "actrec.recnum";

				// The job query takes criteria from the job type, status and number selections,
				// and sorts by job name when RptCk1 is 1, otherwise by job number.
				GlobalValues.RptSql = "Select actrec.recnum,actrec.jobnme,actrec.cntrct" +
					" from actrec";

				ReportUtilities.Rpt_Whr_Rpt("actrec.jobtyp,actrec.status,actrec.recnum", ref Msk);
				if (Msk != "")
				{
					GlobalValues.RptSql = GlobalValues.RptSql + " Where " + Msk;
				}

				if (GlobalValues.RptCk1 == 1)
				{
					GlobalValues.RptSql = GlobalValues.RptSql + " Order By actrec.jobnme";
				}
				else
				{
					GlobalValues.RptSql = GlobalValues.RptSql + " Order By actrec.recnum";
				}
				Fld = "actrec.recnum,actrec.jobnme,actrec.cntrct";
				Fld = Fld + ",jobcst.cstamt,jobcst.jobnum,jobcst.status";
				Fld = Fld + ",bdglin.ttlbdg";
				Fld = Fld + ",prmchg.recnum,prmchg.chgdte,prmchg.aprdte,prmchg.appamt,sbcgln.bdgprc";
				Fld = Fld + ",acrinv.invttl,acrinv.slstax,acrinv.status,acrinv.invtyp";

				FldClc = StandardReports.Rpt_Fld_Clc();
				WhrFld = StandardReports.Rpt_Whr_Fld();
				Fld = Fld + FldClc + WhrFld;

				// Rpt_Chk_Scr may rewrite Fld; a result of -1 stops the report.
				if (StandardReports.Rpt_Chk_Scr(ref Fld) == -1)
				{
					PrintingUtilities.PrintingStopLight.IsRed = true;
					ReportObjects.DataField1[3] = HldDat;
					ReportObjects.DataField2[3] = HldRpt2;
					return;
				}

				GlobalValues.RepSel = SelStr;

				DbNum = CBFunctions.Dbs_Qry_Fil("T", Nxt, DataFunctions.GetDataPath(), ref SrcFil, ref GlobalValues.RptSql, ref QryFil, ref Whr);
				// QryFld is sized one past the comma-separated entries of QryFil so it can be read
				// 1-based.
				NumFld = MBString.Str_Ins_Cnt(QryFil, ",") + 1;
				String[] QryFld = new String[NumFld + 1];
				if (DbNum == 0)
				{
					// With no jobs the file named in Whr is deleted, the data fields restored and
					// NoRecordsFoundException thrown.
					FileUtilities.MBFile.Fil_Kil_Fle(Whr);
					PrintingUtilities.PrintingStopLight.IsRed = true;
					ReportObjects.DataField1[3] = HldDat;
					ReportObjects.DataField2[3] = HldRpt2;
					throw new NoRecordsFoundException();
				}
				NumRec = DataFunctions.Dbs_Fst_Fil(Whr, out Rec, QryFld);

				// Period limits up to the selected period, used by the job cost and invoice
				// drill-down filters.
				String PrevWhr = ReportUtilities.GetPeriodYearCriteria("jobcst.actprd", " <= ", ReportObjects.PeriodYearSelection1) ;
				String PrevWhr2 = ReportUtilities.GetPeriodYearCriteria("acrinv.actper", " <= ", ReportObjects.PeriodYearSelection1);


				while (NumRec != 0)
				{
					// DoEvents lets the UI process a stop request, which sets
					// PrintingStopLight.IsRed and ends the loop at the next job.
					System.Windows.Forms.Application.DoEvents();

					if (PrintingUtilities.PrintingStopLight.IsRed) 
					{
						ReportObjects.DataField1[3] = HldDat;
						ReportObjects.DataField2[3] = HldRpt2;
						return;
					}
				
					// A fresh array per job keeps the previous job's figures, such as the percent,
					// from carrying over.
					Ern = new decimal[12];
					Job = MBString.Str_Num_Val(QryFld[1]);
					Ern[1] = MBString.Str_Num_Val(QryFld[3]); // Contract Amount
				
					Ern[2] =Red_Jbg(Job);
					Red_Jcg(Job, ref ClcCsp, ref ClcBdg, RptPrd, ReportObjects.PeriodYearSelection1);
					Ern[1] += ClcBdg;	// Contract Amount + Change Order Amounts
					Ern[2] += ClcCsp; // Estimated Cost + Adjusted Cost
					Ern[4] = Red_Jcs(Job, RptPrd, ReportObjects.PeriodYearSelection1); // Cost To Date
					Ern[8] =Red_Jiv(Job, RptPrd, ReportObjects.PeriodYearSelection1); // Invoiced To Date			
					// A cost overrun raises the estimate to the cost so far, marks the job name
					// with " *" and sets i so the extra lines after the totals print.
					if (Ern[4] > Ern[2]) 
					{
						Ern[2] = Ern[4];
						ByFld = " *";
						i=-1;
					}
					else
					{
						ByFld = "";
					}
					// With a zero estimate Ern[5] stays 0, so profit and sales to date are 0 as
					// well.
					if (Ern[2] > 0) // Budget Not 0
					{
						Ern[5] = MBNumber.Rnd_Num((100 * Ern[4]) / Ern[2], 2); // Percent Complete
					}
					// Example: contract 100,000 plus 5,000 in changes gives 105,000; estimate
					// 80,000 and cost 40,000 give 50.00 percent, profit 25,000, profit to date
					// 12,500 and sales to date 52,500; with 50,000 invoiced, underbilled is 2,500,
					// costs remaining 40,000 and contract remaining 55,000.
					Ern[3] = Ern[1] - Ern[2]; // Profit
					Ern[6] = MBNumber.Rnd_Num(Ern[3] * Ern[5] / 100, 2); // Profit To Date
					Ern[7] = MBNumber.Rnd_Num(Ern[1] * Ern[5] / 100, 2); // Sales To Date
					Ern[9] =Ern[7] - Ern[8]; // Underbilled

				
					Ern[10] = Ern[2] - Ern[4]; // Costs Remaining
					Ern[11] = Ern[1] - Ern[8]; // Contract Remaining
				
					// A job prints when RptCk2 is 0 or its contract is above 0; only printed jobs
					// add into Tot.
					if (GlobalValues.RptCk2 == 0 ||Ern[1] > 0) 
					{
						ReportUtilities.Rpt_Wid_Orp("1,2", RptLns, GlobalValues.RptHdr, ref HldRpt, ref HldWid);
						WrkLin[1] = Convert.ToString(Job).Trim() + " - " + QryFld[2] + ByFld;
						ReportUtilities.Rpt_Usg_Str("acrinv*jobnme", RptLns[1], WrkLin, ref HldRpt, ref HldWid, ref GlobalValues.RptHdr);
						Who = ReportUtilities.GetBottomDetailRows(RptLns[1] + GlobalValues.CrtLnf, HldRpt, ref Xta);
						ReportUtilities.CodedReportMiracleWorker(RptLns[1],Who, mDrillDownController, ref Xta, "actrec.recnum", "acrinv*jobnme", "", "");
						for (Ctr = 1; Ctr <= 11; Ctr++) 
						{
							WrkLin[Ctr] = MBString.Str_Fmt_Num(Ern[Ctr]);
							Tot[Ctr] = Tot[Ctr] + Ern[Ctr];
						}
						// LftMrg defines computed detail columns: each entry is a column name,
						// CHR164, then an expression whose column references are wrapped in
						// CHR167, with entries separated by CHR177; the expressions repeat the Ern
						// formulas, so both must change together.
						LftMrg = "acrinv*prcbud" + GlobalValues.CHR164;
						LftMrg += "IF(" + GlobalValues.CHR167 + "acrinv*curbud" + GlobalValues.CHR167 + ">0,ROUND((100*" +
							GlobalValues.CHR167 + "acrinv*cstdte" + GlobalValues.CHR167 + ")/" +
							GlobalValues.CHR167 + "acrinv*curbud" + GlobalValues.CHR167 + ",2),0)";
						LftMrg += GlobalValues.CHR177;
						LftMrg += "acrinv*estbud" + GlobalValues.CHR164 + GlobalValues.CHR167 +
							"acrinv*curcnt" + GlobalValues.CHR167 + "-" + GlobalValues.CHR167 +
							"acrinv*curbud" + GlobalValues.CHR167;
						LftMrg += GlobalValues.CHR177;
						LftMrg += "acrinv*pftdte" + GlobalValues.CHR164 +
							"ROUND((" + GlobalValues.CHR167 + "acrinv*estbud" + GlobalValues.CHR167 +
							"*" + GlobalValues.CHR167 + "acrinv*prcbud" + GlobalValues.CHR167 + ")/100,2)";
						LftMrg += GlobalValues.CHR177;
						LftMrg += "acrinv*erndte" + GlobalValues.CHR164 +
							"ROUND((" + GlobalValues.CHR167 + "acrinv*curcnt" + GlobalValues.CHR167 + "*" +
							GlobalValues.CHR167 + "acrinv*prcbud" + GlobalValues.CHR167 + ")/100,2)";
						LftMrg += GlobalValues.CHR177;
						LftMrg += "acrinv*undbil" + GlobalValues.CHR164 +
							GlobalValues.CHR167 + "acrinv*erndte" + GlobalValues.CHR167 + "-" +
							GlobalValues.CHR167 + "acrinv*bildte" + GlobalValues.CHR167;
						LftMrg += GlobalValues.CHR177;
						LftMrg += "acrinv*cstcmp" + GlobalValues.CHR164 + GlobalValues.CHR167 +
							"acrinv*curbud" + GlobalValues.CHR167 + "-" + GlobalValues.CHR167 +
							"acrinv*cstdte" + GlobalValues.CHR167;
						LftMrg += GlobalValues.CHR177;
						LftMrg += "acrinv*rmncnt" + GlobalValues.CHR164 + GlobalValues.CHR167 +
							"acrinv*curcnt" + GlobalValues.CHR167 + "-" + GlobalValues.CHR167 +
							"acrinv*bildte" + GlobalValues.CHR167;

						ReportUtilities.Rpt_Usg_Str("acrinv*curcnt,acrinv*curbud,acrinv*estbud,acrinv*cstdte,acrinv*prcbud,acrinv*pftdte,acrinv*erndte,acrinv*bildte,acrinv*undbil,acrinv*cstcmp,acrinv*rmncnt", RptLns[2], WrkLin, ref HldRpt, ref HldWid, ref GlobalValues.RptHdr, "acrinv*curcnt,acrinv*curbud,acrinv*estbud,acrinv*cstdte,acrinv*prcbud,acrinv*pftdte,acrinv*erndte,acrinv*bildte,acrinv*undbil,acrinv*cstcmp,acrinv*rmncnt", LftMrg);

						Who = ReportUtilities.GetBottomDetailRows(RptLns[2] + GlobalValues.CrtLnf, HldRpt, ref Xta);
						// Each call links one detail column to the named report file with a filter
						// for this job and period; this one covers the contract column with
						// invoices.
						Msk="acrinv.jobnum = " + Convert.ToString(Job) + " And acrinv.actper <= " + ReportObjects.PeriodYearSelection1;							
						ReportUtilities.CodedReportMiracleWorker(RptLns[2], Who, mDrillDownController, ref Xta, "", "acrinv*curcnt", "70000005.RPF",Msk, true);

						Msk="jobcst.jobnum = " + Convert.ToString(Job) + " And jobcst.status = 1 And " + PrevWhr;							
						ReportUtilities.CodedReportMiracleWorker(RptLns[2], Who, mDrillDownController, ref Xta, "", "acrinv*cstdte", "06010221.RPF",Msk, true);
						
						
						// For an overrun job the budget column equals cost to date, so it reuses
						// the job cost report and its Msk.
						if (ByFld.Trim() == "*") 
						{	
							ReportUtilities.CodedReportMiracleWorker(RptLns[2], Who, mDrillDownController, ref Xta, "", "acrinv*curbud", "06010221.RPF",Msk, true);
						}
						else
						{
							Msk="bdglin.recnum = " + Convert.ToString(Job) + " And prmchg.actper <= " + ReportObjects.PeriodYearSelection1;							
							ReportUtilities.CodedReportMiracleWorker(RptLns[2], Who, mDrillDownController, ref Xta, "", "acrinv*curbud", "70000001.RPF",Msk, true);
						}

						Msk="acrinv.jobnum = " + Convert.ToString(Job) + " And acrinv.status < 5 And acrinv.invtyp = 1 And " + PrevWhr2;							
						ReportUtilities.CodedReportMiracleWorker(RptLns[2], Who, mDrillDownController, ref Xta, "", "acrinv*bildte", "03010221.RPF",Msk, true);

					}
				
					// A new array of the same size is made before reading the next job.
					QryFld = new string[QryFld.GetUpperBound(0) + 1];
					NumRec = DataFunctions.Dbs_Nxt_Fil(Whr, Rec, ref QryFld);
				}
				for (Ctr = 1; Ctr <= 11; Ctr++)
				{
					WrkLin[Ctr] = MBString.Str_Fmt_Num(Tot[Ctr]);
				}
				// The summed percent complete is blanked on the total line.
				WrkLin[5] = "";
				ReportUtilities.Rpt_Wid_Orp("3,4,5", RptLns, GlobalValues.RptHdr, ref HldRpt, ref HldWid);
				ReportUtilities.Rpt_Usg_Str("", RptLns[3], QryFld, ref HldRpt, ref HldWid, ref GlobalValues.RptHdr);

				ReportUtilities.Rpt_Usg_Str("acrinv*curcnt,acrinv*curbud,acrinv*estbud,acrinv*cstdte,acrinv*prcbud,acrinv*pftdte,acrinv*erndte,acrinv*bildte,acrinv*undbil,acrinv*cstcmp,acrinv*rmncnt", RptLns[4], WrkLin, ref HldRpt, ref HldWid, ref GlobalValues.RptHdr, PrintingUtilities.PageObject.eRowType.RP_15_16_3);
	               

				// i is only set by an overrun, including on jobs that did not print, so RptLns[5]
				// and RptLns[6] appear whenever any job ran over.
				if (i != 0)
				{
					ReportUtilities.Rpt_Usg_Str("", RptLns[5], QryFld, ref HldRpt, ref HldWid, ref GlobalValues.RptHdr);
					ReportUtilities.Rpt_Usg_Str("", RptLns[6], QryFld, ref HldRpt, ref HldWid, ref GlobalValues.RptHdr);
				}

				ReportUtilities.Rpt_End_Rpt(ref HldRpt);

				ReportObjects.DataField1[3] = HldDat;
				ReportObjects.DataField2[3] = HldRpt2;
				return;
			}
			catch (CustomErrorException eCust)
			{
				throw eCust;
			}
			catch (NoRecordsFoundException eNoRecs)
			{
				throw eNoRecs;
			}
			catch (Exception err)
			{
				throw new CustomErrorException("Error in Rpt06010821. " + err.Message);
			}
		}

		/// <summary>
		/// Runs the report without a drill-down controller.
		/// </summary>
		public static void Rpt06040621(string[] RptLns)
		{
			Rpt06040621(RptLns, null);
		}


    }
}
