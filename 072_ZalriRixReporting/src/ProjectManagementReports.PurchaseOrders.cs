/*
 * Builds report output for project management. NextJob finishes one job section of a printed
 * report. It reads the next record, prints the phase total when that option is on, and prints
 * budget-versus-actual totals, with over-budget lines for amount and hours. Each printed total
 * carries a formula that later cells refer to by GUID. It then clears the job accumulators and
 * restarts the page body from the header. AIA_Lst_App and Red_Jbg each run one query through the
 * open, next and close cycle. Rpt06060321 builds a purchase-order audit listing with three
 * groupings, and each pass through its loop checks PrintingStopLight so the user can cancel.
 */
using System;
using System.Windows.Forms;
using ZalriRix.ReportManager;
using ZalriRix.PrintingUtilities;
using ZalriRix.DB;
using ZalriRix.DateUtilities;
using FileUtilities = ZalriRix.FileUtilities;
using ZalriRix.NumberUtilities;
using ZalriRix.StringUtilities;
using ZalriRix.DrillDown;
using ZalriRix.PathUtilities;

namespace ZalriRix.Reporting
{
	/// <summary>
	/// Reports Implementation
	/// </summary>
	public partial class ProjectManagementReports
	{
		/// <summary>
		/// Ends the current job's section. The caller's running totals, formulas and text buffers
		/// are all passed by ref, so every reset made here is seen by the caller. The next record
		/// is fetched first, and Rfn returns its handle, so the caller's loop can test the new
		/// record once the totals are printed.
		/// </summary>
		private static void NextJob(ref decimal LstPhs, ref decimal PhsHrs, ref decimal PhsTtl, ref int PhsZero, ref string[] St, ref string[] RptLns, ref string DtlTxt, ref int TxtHgt, ref decimal PbgTtl, ref decimal PbgHrs, ref decimal GbgTtl, ref decimal GrdTtl, ref decimal GbgHrs, ref decimal GrdHrs, int HdrHgt, ref string QryFil, ref int FilNum, ref string[] FldDta, ref int Rfn, ref string GrdHrsFormula, ref string GrdTtlFormula, ref string GbgHrsFormula, ref string GbgTtlFormula, ref string PhsHrsFormula, ref string PbgHrsFormula, ref string PbgTtlFormula)
		{
			Rfn = DataFunctions.Dbs_Nxt_Fil(QryFil, FilNum, ref FldDta);

			// The pending phase total is printed only when RptCk1 is 1 and the phase has non-zero
			// hours or amount. LstPhs is then set to -1 so the next record is treated as a new
			// phase, and the phase-budget totals and formulas are cleared.
			if (GlobalValues.RptCk1 == 1)
			{
				if (Math.Abs(PhsHrs) > 0 || Math.Abs(PhsTtl) > 0)
				{
					Job_Cost_Journal_PrnPhsTtl(LstPhs, ref PhsTtl, ref PhsHrs, ref PhsZero, ref St, ref RptLns, ref DtlTxt, ref TxtHgt, ref GlobalValues.RptHdr, PbgTtl, PbgHrs, ref PhsHrsFormula, ref PbgHrsFormula, ref PbgTtlFormula);
					LstPhs = -1;
					PbgTtl = 0;
					PbgHrs = 0;
					PbgHrsFormula = string.Empty;
					PbgTtlFormula = string.Empty;
				}
			}

			ReportUtilities.Rpt_Usg_Str(string.Empty, RptLns[10], St, ref DtlTxt, ref TxtHgt, ref GlobalValues.RptHdr);
			ReportUtilities.Rpt_Usg_Str(string.Empty, RptLns[11], St, ref DtlTxt, ref TxtHgt, ref GlobalValues.RptHdr);
			St[1] = MBString.Str_Fmt_Num(GbgTtl);
			St[2] = MBString.Str_Fmt_Num(GrdTtl);

			string formulas = "jobcst*bdgamt" + GlobalValues.CHR164 + GbgTtlFormula;
			formulas += GlobalValues.CHR177 + "jobcst.cstamt" + GlobalValues.CHR164 + GrdTtlFormula;

			ReportUtilities.Rpt_Usg_Str("jobcst*bdgamt,jobcst.cstamt", RptLns[12], St, ref DtlTxt, ref TxtHgt, ref GlobalValues.RptHdr, "jobcst*bdgamt,jobcst.cstamt", formulas);

			// Must follow the line-12 print directly, so that the two GUIDs returned belong to
			// that line's two cells. They are split on commas in the order returned. When none
			// come back, both stay empty.
			string lastRptGuids = ReportUtilities.GetLastReportGUIDs(2);
			string RptGUIDx = string.Empty;
			string RptGUIDy = string.Empty;
			if (lastRptGuids.Length > 0)
			{
				RptGUIDx = MBString.Str_Nxt_Stx(ref lastRptGuids, ",");
				RptGUIDy = MBString.Str_Nxt_Stx(ref lastRptGuids, ",");
			}

			// The over-budget line is printed only when actual exceeds budget. For example, a
			// budget of 1000 and a total of 1250 print 250. Its formula repeats the test on the
			// two referenced cells and yields 0 when the second is not greater.
			if (GrdTtl > GbgTtl)
			{
				St[1] = MBString.Str_Fmt_Num(GrdTtl - GbgTtl);
				formulas = "jobcst.cstamt" + GlobalValues.CHR164 + "IF(" + GlobalValues.CHR167 + RptGUIDy + GlobalValues.CHR167 + ">" + GlobalValues.CHR167 + RptGUIDx + GlobalValues.CHR167 + "," + GlobalValues.CHR167 + RptGUIDy + GlobalValues.CHR167 + "-" + GlobalValues.CHR167 + RptGUIDx + GlobalValues.CHR167 + ", 0)";
				ReportUtilities.Rpt_Usg_Str("jobcst.cstamt", RptLns[13], St, ref DtlTxt, ref TxtHgt, ref GlobalValues.RptHdr, "jobcst.cstamt", formulas);
			}

			St[1] = MBString.Str_Fmt_Num(GbgHrs);
			St[2] = MBString.Str_Fmt_Num(GrdHrs);

			formulas = "jobcst*bdghrs" + GlobalValues.CHR164 + GbgHrsFormula;
			formulas += GlobalValues.CHR177 + "jobcst.ttlhrs" + GlobalValues.CHR164 + GrdHrsFormula;

			ReportUtilities.Rpt_Usg_Str("jobcst*bdghrs,jobcst*ttlhrs", RptLns[14], St, ref DtlTxt, ref TxtHgt, ref GlobalValues.RptHdr, "jobcst*bdghrs,jobcst*ttlhrs", formulas);

			// The GUIDs are fetched again so that the hours over-budget formula refers to the
			// line-14 cells and not to the amount cells.
			lastRptGuids = ReportUtilities.GetLastReportGUIDs(2);
			RptGUIDx = string.Empty;
			RptGUIDy = string.Empty;
			if (lastRptGuids.Length > 0)
			{
				RptGUIDx = MBString.Str_Nxt_Stx(ref lastRptGuids, ",");
				RptGUIDy = MBString.Str_Nxt_Stx(ref lastRptGuids, ",");
			}

			if (GrdHrs > GbgHrs)
			{
				St[1] = MBString.Str_Fmt_Num(GrdHrs - GbgHrs);
				formulas = "jobcst*ovrbdg" + GlobalValues.CHR164 + "IF(" + GlobalValues.CHR167 + RptGUIDy + GlobalValues.CHR167 + ">" + GlobalValues.CHR167 + RptGUIDx + GlobalValues.CHR167 + "," + GlobalValues.CHR167 + RptGUIDy + GlobalValues.CHR167 + "-" + GlobalValues.CHR167 + RptGUIDx + GlobalValues.CHR167 + ", 0)";
				ReportUtilities.Rpt_Usg_Str("jobcst*ovrbdg", RptLns[15], St, ref DtlTxt, ref TxtHgt, ref GlobalValues.RptHdr, "jobcst*ovrbdg", formulas);
			}

			// Clears the job-level totals and formulas so the next job starts from zero.
			GrdTtl = 0;
			GbgTtl = 0;
			GbgHrs = 0;
			GrdHrs = 0;
			GbgHrsFormula = string.Empty;
			GrdHrsFormula = string.Empty;
			GbgTtlFormula = string.Empty;
			GrdTtlFormula = string.Empty;

			// After the job's report is ended, the height and text are reset to the header, so the
			// next job's output begins with a fresh header.
			ReportUtilities.Rpt_End_Rpt(ref DtlTxt);
			TxtHgt = HdrHgt;
			DtlTxt = GlobalValues.RptHdr;
		}


		/// <summary>
		/// Selects aiafrm rows matching AIASql with status 3 or 4, in ascending appnum order. Each
		/// row overwrites the outputs, so LstApp (appnum), Basis (bllbas) and the returned value
		/// (the second selected field) all come from the last row. With no rows, it returns 0 and
		/// leaves LstApp and Basis unchanged.
		/// </summary>
		private static decimal AIA_Lst_App(string AIASql, ref int Basis, ref decimal LstApp)
		{
			decimal ret = 0;

			try
			{
				string fields = string.Empty;
				string lReadCmd = string.Empty;
				int lHndle = 0;
				int lOffSet = 0;
				int lEntLen = 0;
				decimal CurApp = 0;

				fields = "aiafrm.appnum,aiafrm.recnum,aiafrm.bllbas";
				// AIASql is spliced into the WHERE clause as given and must be a complete
				// condition, because " And (...)" is appended after it.
				lReadCmd = "Select " + fields + " From " + "aiafrm" + " Where " + AIASql + " And (status = 3 or status = 4) Order By aiafrm.appnum";

				int[] Pntrs = new int[11];
				// MyData is read from index 1 to 3, matching the three selected fields, and index
				// 0 is not read.
				string[] MyData = new string[4];
				string[] Uflds = new string[11];

				lHndle = (int)CBFunctions.Dbs_Opn_Qry(0, DataFunctions.GetDataPath(), lReadCmd, MyData, ref fields, ref lOffSet, ref Pntrs, ref Uflds, ref lEntLen);
				while (lHndle != 0)
				{
					LstApp = MBString.Str_Num_Val(MyData[1]);
					CurApp = MBString.Str_Num_Val(MyData[2]);
					Basis = (int)MBString.Str_Num_Val(MyData[3]);

					lHndle = CBFunctions.Dbs_Nxt_Qry(0, MyData, fields, lOffSet, Pntrs, Uflds);
				}

				lHndle = CBFunctions.Dbs_Cls_Qry(ref lOffSet, Uflds);

				ret = CurApp;

				return ret;
			}
			catch (CustomErrorException ex)
			{
				throw ex;
			}
			catch (NoRecordsFoundException ex)
			{
				throw ex;
			}
			catch (Exception ex)
			{
				throw new CustomErrorException("Error in AIA_Lst_App. " + ex.Message);
			}
		}


		/// <summary>
		/// Returns the sum of bdglin.ttlbdg over every row whose recnum equals Job. For example,
		/// rows of 500 and 250 give 750. When no row matches, it returns 0.
		/// </summary>
		private static decimal Red_Jbg(decimal Job)
		{
			decimal ret = 0;

			try
			{
				decimal BudgetTtl = 0;
				string V_bdglin = string.Empty;
				string lReadCmd = string.Empty;
				int lHndle = 0;
				int lOffSet = 0;
				int lEntLen = 0;

				BudgetTtl = 0;
				V_bdglin = "bdglin.ttlbdg";
				lReadCmd = "Select " + V_bdglin + " From " + "bdglin" + " Where recnum = " + Job.ToString();

				int[] Pntrs = new int[11];
				string[] MyData = new string[2];
				string[] Uflds = new string[11];

				lHndle = (int)CBFunctions.Dbs_Opn_Qry(0, DataFunctions.GetDataPath(), lReadCmd, MyData, ref V_bdglin, ref lOffSet, ref Pntrs, ref Uflds, ref lEntLen);
				while (lHndle != 0)
				{
					BudgetTtl = BudgetTtl + MBString.Str_Num_Val(MyData[1]);
					lHndle = CBFunctions.Dbs_Nxt_Qry(0, MyData, V_bdglin, lOffSet, Pntrs, Uflds);
				}

				lHndle = CBFunctions.Dbs_Cls_Qry(ref lOffSet, Uflds);

				ret = BudgetTtl;

				return ret;
			}
			catch (CustomErrorException ex)
			{
				throw ex;
			}
			catch (NoRecordsFoundException ex)
			{
				throw ex;
			}
			catch (Exception ex)
			{
				throw new CustomErrorException("Error in Red_Jbg. " + ex.Message);
			}
		}


		/// <summary>
		/// Runs the report with no drill-down controller.
		/// </summary>
		public static void Rpt06060321(string[] RptLns)
		{
			Rpt06060321(RptLns, null);
		}


		/// <summary>
		/// Builds the purchase-order audit report. RptOpt 1 lists orders by order number, 2 groups
		/// them by job and 3 groups them by vendor, with a subtotal after each group in options 2
		/// and 3 and report totals at the end. The controller is stored in mDrillDownController
		/// before any output is produced.
		/// </summary>
		public static void Rpt06060321(string[] RptLns, Controller drillDownController)
		{
			string[] FldDta = new string[0];
			string[] tmpFldDta = new string[11];
			string[] MyData = new string[3];

			string tmpPrm = string.Empty;
			string tmpPrm1 = string.Empty;
			string tmpPrm2 = string.Empty;
			string tmpHdr = string.Empty;
			int RptWdt = 0;
			string RptDt = string.Empty;
			int lFlNum = 0;
			string QryRst = string.Empty;
			string QryCnt = string.Empty;
			string QryFnm = string.Empty;
			int lRecord = 0;
			int NbrFld = 0;
			int iFilNm = 0;
			decimal PORunTOT = 0;
			decimal JobRunTOT = 0;
			decimal SubJobTOT = 0;
			decimal SubPOTOT = 0;
			decimal RunningJOB = 0;
			decimal RunningVND = 0;
			decimal PrevJob = 0;
			decimal PrevVnd = 0;
			bool RptTtls = false;
			string[] WrkLst = null;
			decimal[] WrkAm1 = new decimal[0];
			decimal[] WrkAm2 = new decimal[0];
			decimal[] WrkAm3 = new decimal[0];
			decimal[] WrkAm4 = new decimal[0];
			string WrkStr = string.Empty;
			int WrkCnt = 0;

			mDrillDownController = drillDownController;

			try
			{
				// Builds the field list for the screen check: all fields, the invoice-line fields,
				// the job or vendor name for options 2 and 3, and then the calculated and where
				// fields.
				tmpPrm += GlobalValues.AllFld;
				tmpPrm += ",apivln.prtdsc,apivln.prtnum,apivln.linqty,apivln.extttl";
				if (GlobalValues.RptOpt == 2)
				{
					tmpPrm += ",actrec.jobnme";
				}
				if (GlobalValues.RptOpt == 3)
				{
					tmpPrm += ",actpay.vndnme";
				}

				tmpPrm1 = StandardReports.Rpt_Fld_Clc();
				tmpPrm2 = StandardReports.Rpt_Whr_Fld();
				tmpPrm += tmpPrm1 + tmpPrm2;

				// A result of -1 means the report is abandoned, and the red stop light tells the
				// caller that nothing was printed.
				if (StandardReports.Rpt_Chk_Scr(ref tmpPrm) == -1)
				{
					PrintingStopLight.IsRed = true;
					return;
				}

				tmpHdr = GlobalValues.RptHdr;
				RptDt = GlobalValues.RptHdr;
				// Adds to RptWdt a number parsed from each header entry with Str_Nxt_Str(3, ...,
				// tab). The second call then consumes the entry up to CrtLnf, and the loop runs
				// until RptDt is empty.
				while (RptDt.Length > 0)
				{
					RptWdt = (int)(RptWdt + MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref RptDt, "\t")));
					MBString.Str_Nxt_Str(2, ref RptDt, GlobalValues.CrtLnf);
				}

				switch (GlobalValues.RptOpt)
				{
					case 1:
					{
						GlobalValues.RptSql += " Order By pchord.recnum";

						// Runs the query into the file QryFnm. A return of 0 means no rows, so the
						// file is deleted, the stop light is set to red and
						// NoRecordsFoundException is raised.
						lFlNum = CBFunctions.Dbs_Qry_Fil("T", 0, DataFunctions.GetDataPath(), ref QryRst, ref GlobalValues.RptSql, ref QryCnt, ref QryFnm);
						// There is one field per comma plus one, and FldDta gets one extra slot.
						// For example, "a,b,c" gives 3 fields and an array of length 4.
						NbrFld = MBString.Str_Ins_Cnt(QryCnt, ",") + 1;
						FldDta = new string[NbrFld + 1];
						if (lFlNum == 0)
						{
							FileUtilities.MBFile.Fil_Kil_Fle(QryFnm);
							PrintingStopLight.IsRed = true;
							throw new NoRecordsFoundException();
						}

						lRecord = DataFunctions.Dbs_Fst_Fil(QryFnm, out iFilNm, FldDta);
						while (lRecord != 0)
						{
							// DoEvents keeps the form responsive and lets a cancel set the stop
							// light. A cancel returns at once, skipping the totals and
							// Rpt_End_Rpt.
							System.Windows.Forms.Application.DoEvents();

							if (PrintingStopLight.IsRed)
							{
								return;
							}

							// POAudit_PrtPchOrd advances lRecord itself through its ref argument.
							// This loop depends on that call to move forward and eventually reach
							// 0.
							POAudit_PrtPchOrd(WrkLst, WrkAm1, WrkAm2, WrkAm3, WrkAm4, ref FldDta, tmpFldDta, GlobalValues.RptOpt, MyData, ref RptTtls, ref QryFnm, ref iFilNm, ref lRecord, ref PORunTOT, ref JobRunTOT, ref SubJobTOT, ref SubPOTOT, RptLns, ref GlobalValues.RptHdr, ref tmpHdr, ref RptWdt, ref mDrillDownController, ref WrkStr, ref WrkCnt);
						}
						break;
					}
					case 2:
					{
						GlobalValues.RptSql += " Order By pchord.jobnum, pchord.recnum";

						lFlNum = CBFunctions.Dbs_Qry_Fil("T", 0, DataFunctions.GetDataPath(), ref QryRst, ref GlobalValues.RptSql, ref QryCnt, ref QryFnm);
						NbrFld = MBString.Str_Ins_Cnt(QryCnt, ",") + 1;
						FldDta = new string[NbrFld + 1];
						if (lFlNum == 0)
						{
							FileUtilities.MBFile.Fil_Kil_Fle(QryFnm);
							PrintingStopLight.IsRed = true;
							throw new NoRecordsFoundException();
						}

						lRecord = DataFunctions.Dbs_Fst_Fil(QryFnm, out iFilNm, FldDta);
						while (lRecord != 0)
						{
							System.Windows.Forms.Application.DoEvents();

							if (PrintingStopLight.IsRed)
							{
								return;
							}

							// FldDta[9] is used as the job number and FldDta[10] as the vendor
							// number. The group heading in MyData[1] is the job number followed by
							// the job name looked up from actrec.
							RunningJOB = MBString.Str_Num_Val(FldDta[9]);
							PrevJob = RunningJOB;
							MyData[1] = RunningJOB + "  " + CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "actrec", "jobnme", RunningJOB.ToString(), "recnum");

							while (PrevJob == RunningJOB)
							{
								RunningVND = MBString.Str_Num_Val(FldDta[10]);
								// A vendor number of 0 or less leaves the vendor label empty
								// instead of looking it up.
								if(RunningVND > 0)
								{
									MyData[2] = RunningVND + "  " + CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "actpay", "vndnme", RunningVND.ToString(), "recnum");
								}
								else
								{
									MyData[2] = string.Empty;
								}
								POAudit_PrtPchOrd(WrkLst, WrkAm1, WrkAm2, WrkAm3, WrkAm4, ref FldDta, tmpFldDta, GlobalValues.RptOpt, MyData, ref RptTtls, ref QryFnm, ref iFilNm, ref lRecord, ref PORunTOT, ref JobRunTOT, ref SubJobTOT, ref SubPOTOT, RptLns, ref GlobalValues.RptHdr, ref tmpHdr, ref RptWdt, ref mDrillDownController, ref WrkStr, ref WrkCnt);

								// At the end of the file, PrevJob is set to -1, which is never a
								// valid job number. The inner loop then exits, the last group
								// still gets its subtotal, and the outer loop ends on lRecord 0.
								if (lRecord != 0)
								{
									PrevJob = MBString.Str_Num_Val(FldDta[9]);
								}
								else
								{
									PrevJob = -1;
								}
							}

							// Prints the group subtotal once the job number changes or the records
							// run out.
							POAudit_PrtSubTTl(RptLns, ref GlobalValues.RptHdr, ref tmpHdr, ref RptWdt, MyData, ref SubJobTOT, ref SubPOTOT, tmpFldDta);
						}
						break;
					}
					case 3:
					{
						GlobalValues.RptSql += " Order By pchord.vndnum, pchord.recnum";

						lFlNum = CBFunctions.Dbs_Qry_Fil("T", 0, DataFunctions.GetDataPath(), ref QryRst, ref GlobalValues.RptSql, ref QryCnt, ref QryFnm);
						NbrFld = MBString.Str_Ins_Cnt(QryCnt, ",") + 1;
						FldDta = new string[NbrFld + 1];
						if (lFlNum == 0)
						{
							FileUtilities.MBFile.Fil_Kil_Fle(QryFnm);
							PrintingStopLight.IsRed = true;
							throw new NoRecordsFoundException();
						}

						lRecord = DataFunctions.Dbs_Fst_Fil(QryFnm, out iFilNm, FldDta);
						while (lRecord != 0)
						{
							System.Windows.Forms.Application.DoEvents();

							if (PrintingStopLight.IsRed)
							{
								return;
							}

							// Mirrors option 2 with job and vendor swapped. The vendor heading
							// comes from actpay, and the job label is left empty when the job
							// number is not positive.
							RunningVND = MBString.Str_Num_Val(FldDta[10]);
							PrevVnd = RunningVND;
							MyData[1] = RunningVND + "  " + CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "actpay", "vndnme", RunningVND.ToString(), "recnum");

							while (PrevVnd == RunningVND)
							{
								RunningJOB = MBString.Str_Num_Val(FldDta[9]);
								if (RunningJOB > 0)
								{
									MyData[2] = RunningJOB + "  " + CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "actrec", "jobnme", RunningJOB.ToString(), "recnum");
								}
								else
								{
									MyData[2] = "";
								}
								POAudit_PrtPchOrd(WrkLst, WrkAm1, WrkAm2, WrkAm3, WrkAm4, ref FldDta, tmpFldDta, GlobalValues.RptOpt, MyData, ref RptTtls, ref QryFnm, ref iFilNm, ref lRecord, ref PORunTOT, ref JobRunTOT, ref SubJobTOT, ref SubPOTOT, RptLns, ref GlobalValues.RptHdr, ref tmpHdr, ref RptWdt, ref mDrillDownController, ref WrkStr, ref WrkCnt);

								if (lRecord != 0)
								{
									PrevVnd = MBString.Str_Num_Val(FldDta[10]);
								}
								else
								{
									PrevVnd = -1;
								}
							}

							POAudit_PrtSubTTl(RptLns, ref GlobalValues.RptHdr, ref tmpHdr, ref RptWdt, MyData, ref SubJobTOT, ref SubPOTOT, tmpFldDta);
						}
						break;
					}
				}

				// Report totals are printed once, after all options. RptTtls may have been set
				// through its ref argument by POAudit_PrtPchOrd.
				POAudit_PrtRptTtl(tmpFldDta, PORunTOT, JobRunTOT, RptLns, ref GlobalValues.RptHdr, ref tmpHdr, ref RptWdt, MyData, RptTtls);

				ReportUtilities.Rpt_End_Rpt(ref tmpHdr);
			}
			catch (CustomErrorException ex)
			{
				throw ex;
			}
			catch (NoRecordsFoundException ex)
			{
				throw ex;
			}
			catch (Exception ex)
			{
				throw new CustomErrorException("Error in Rpt06060321. " + ex.Message);
			}
		}


		/// <summary>
		/// Returns an empty string when the absolute value is at most 0.005, exactly 0.005
		/// included. Otherwise it formats with grouping and six decimals, so 1234.5 gives
		/// "1,234.500000" under a culture that uses commas.
		/// </summary>
		private static string Rpt_Fmt_Prc(decimal Nbr)
		{
			string ret = string.Empty;

			try
			{
				if (Math.Abs(Nbr) > 0.005m)
				{
					ret = Nbr.ToString("###,###,###,##0.000000");
				}

				return ret;
			}
			catch (Exception ex)
			{
				throw new CustomErrorException("Error in Rpt_Fmt_Prc. " + ex.Message);
			}
		}


		/// <summary>
		/// Runs the report with no drill-down controller.
		/// </summary>
		public static void Rpt06060331(string[] RptLns)
		{
			Rpt06060331(RptLns, null);
		}
	}
}
