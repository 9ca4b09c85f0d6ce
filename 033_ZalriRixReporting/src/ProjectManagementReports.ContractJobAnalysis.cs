/*
 * Queries job-costing tables and turns the results into job totals and a printed job analysis by
 * contract. Red_Pbl_Fil and Red_Sbc_Fil hand raw purchase-order and subcontract rows back to the
 * caller. Red_Prp and Red_Sbc add amounts into caller-owned decimal arrays: slot 0 is a running
 * total, and each other slot is a position found in the CstCde array. Rpt06010821 reads the
 * selected jobs and works out eleven columns per job. It prints each job with drill-down links,
 * then prints grand totals, while temporarily overriding shared report settings that a finally
 * block restores.
 */
using System;
using System.Collections.Generic;
using NorveTor.SQL;
using ZalriRix.StringUtilities;
using ZalriRix.ReportManager;
using ZalriRix.NumberUtilities;
using Sage.Diagnostics;
using System.Windows.Forms;
using ZalriRix.DrillDown;
using ZalriRix.DataAccess;
using ZalriRix.PrintingUtilities;

namespace ZalriRix.Reporting
{
	/// <summary> 
	/// The reports that required source control from Project Management
	/// </summary>
	public partial class ProjectManagementReports
	{
		#region Public Interface

		/// <summary>
		/// Fetches purchase-order lines for jobs as raw rows. poRows is replaced with the query
		/// result and NumPbl is set to its count, so the caller gets both through the ref
		/// parameters.
		/// </summary>
		public static void Red_Pbl_Fil(Connection connection, string RptWhr, string[] PblFil, ref int NumPbl, ref List<string> poRows)
		{
			try
			{
				string Tbl = string.Empty;
				string Fld = string.Empty;
				string Cmd = string.Empty;
				string Sql = string.Empty;
				string strTbls = string.Empty;

				Fld = "cstcde.divnum,pcorln.cstcde,pchord.jobnum,pcorln.linqty,pcorln.rcvdte,pcorln.cancel,pcorln.linprc,pchord.recnum,pchord.taxdst,pcorln.gstsbj,pcorln.pstsbj,pchord.vndnum,pcorln.taxabl";
				// The actrec join is added only when a caller filter is present, so that RptWhr
				// can refer to actrec columns. Without a filter the query never touches actrec.
				if (RptWhr.Length > 0)
				{
					Sql = "Select " + Fld + " From pcorln,pchord,actrec,cstcde,pcorln Inner Join pchord On pchord.recnum = pcorln.recnum,pchord inner join actrec on pchord.jobnum = actrec.recnum,pcorln inner join cstcde on pcorln.cstcde = cstcde.recnum Where " + RptWhr + " And pchord.jobnum > 0 And pchord.status < 5 And pcorln.cstcde > 0";
				}
				else
				{
					Sql = "Select " + Fld + " From pcorln,pchord,cstcde,pcorln Inner Join pchord On pchord.recnum = pcorln.recnum,pcorln inner join cstcde on pcorln.cstcde = cstcde.recnum Where pchord.status < 5 And pchord.jobnum > 0 And pcorln.cstcde > 0";
				};
				// Rows come back grouped by division, then cost code, then job, and the caller can
				// read them in that order.
				Sql = Sql + " order by cstcde.divnum,pcorln.cstcde,pchord.jobnum";
				PblFil = new string[14];

				RowData data = connection.ReadData(Sql);

				poRows = data.GetFieldData();
				NumPbl = poRows.Count;
			}
			catch (CustomErrorException cee)
			{
				// Known exception types are logged and passed on unchanged, so callers can still
				// tell "no records" apart from other errors.
				Log.Exception(cee);
				throw cee;
			}
			catch (NoRecordsFoundException noRecordsFound)
			{
				Log.Exception(noRecordsFound);
				throw noRecordsFound;
			}
			catch (Exception x)
			{
				Log.Exception(x);
				// Any other failure is logged and wrapped in CustomErrorException with the method
				// name prefixed, so this method only ever lets the two known exception types
				// escape.
				throw new CustomErrorException("Error in Red_Pbl_Fil. " + x.Message);
			}
		}

		/// <summary>
		/// This Sub Routine reads the prplin table and totals Prelim amounts based on 
		/// cost code.
		/// </summary>
		public static void Red_Prp(Connection connection, Decimal Job, decimal[] CstCde, decimal[] PrpTtl, int ByPhs, decimal Phs)
		{
			try
			{
				string Fld = string.Empty;
				string Cmd = string.Empty;
				int Upr = 0;
				decimal Cst = 0;
				int Num_Cur = 0;

				Fld = "prplin.cstcde,prplin.ttlprp";
				// With ByPhs 0 all preliminary lines of the job are read; any other value also
				// filters on phsnum = Phs.
				if (ByPhs == 0)
				{
					Cmd = "Select " + Fld + " From prplin Where recnum = " + Job.ToString();
				}
				else
				{
					Cmd = "Select " + Fld + " From prplin Where recnum = " + Job.ToString() + " And phsnum = " + Phs.ToString();
				};
				string[] fileData = new string[3];

				RowData data = connection.ReadData(Cmd);

				List<string> rows = data.GetFieldData();
				// The upper bound of CstCde limits the cost-code lookup, so PrpTtl must be at
				// least as long as CstCde.
				Upr = CstCde.GetUpperBound(0);
				foreach (string row in rows)
				{
					fileData = row.ConvertToStringArray();

					// fileData index 1 holds the first selected column (cstcde) and index 2 holds
					// ttlprp, matching the order in Fld.
					Cst = fileData[1].Str_Num_Val();
					// The lookup starts at position 1. A result of 0 means no usable match, so a
					// line whose cost code is not in CstCde adds nothing, not even to the slot 0
					// total.
					Num_Cur = MBNumber.Sch_Num_Cur(1, CstCde, Cst, Upr);
					if (Num_Cur > 0)
					{
						// The same amount goes to the matched cost-code slot and to slot 0. For
						// example, two lines of 100 and 50 on one code raise that slot and
						// PrpTtl[0] by 150 each.
						PrpTtl[Num_Cur] = PrpTtl[Num_Cur] + fileData[2].Str_Num_Val();
						PrpTtl[0] = PrpTtl[0] + fileData[2].Str_Num_Val();
					}
				}
			}
			catch (CustomErrorException cee)
			{
				Log.Exception(cee);
				throw cee;
			}
			catch (NoRecordsFoundException noRecordsFound)
			{
				Log.Exception(noRecordsFound);
				throw noRecordsFound;
			}
			catch (Exception x)
			{
				Log.Exception(x);
				throw new CustomErrorException("Error in Red_Prp. " + x.Message);
			}
		}
		/// <summary>
		/// Same as the full overload with phase 0.
		/// </summary>
		public static void Red_Prp(Connection connection, Decimal Job, decimal[] CstCde, decimal[] PrpTtl, int ByPhs)
		{
			Red_Prp(connection, Job, CstCde, PrpTtl, ByPhs, 0);
		}
		/// <summary>
		/// Reads the whole job without phase filtering.
		/// </summary>
		public static void Red_Prp(Connection connection, Decimal Job, decimal[] CstCde, decimal[] PrpTtl)
		{
			Red_Prp(connection, Job, CstCde, PrpTtl, 0, 0);
		}

		/// <summary>
		/// This Sub Routine reads the Subcontract table and totals committed costs based on
		/// cost code and optionally phase code.
		/// </summary>
		public static void Red_Sbc(Connection connection, Decimal Job, decimal[] CstCde, decimal[] CmtCon, int ByPhs, decimal Phs)
		{
			try
			{
				string Fld = string.Empty;
				string Cmd = string.Empty;
				int Upr = 0;
				decimal Cst = 0;
				int Num_Cur = 0;

				Fld = "sbcnln.cstcde,sbcnln.amount,subcon.vndnum,sbcnln.gstsbj,sbcnln.pstsbj";
				if (ByPhs == 0)
				{
					// Subcontracts with status 2 are left out in both branches. The phase branch
					// also requires subcon.phsnum to equal Phs.
					Cmd = "Select " + Fld + " from sbcnln,subcon,sbcnln Inner Join subcon On subcon.recnum = sbcnln.recnum Where subcon.jobnum = " + Job.ToString() + " And subcon.status <> 2";
				}
				else
				{
					Cmd = "Select " + Fld + " from sbcnln,subcon,sbcnln Inner Join subcon On subcon.recnum = sbcnln.recnum Where subcon.jobnum = " + Job.ToString() + " And subcon.phsnum = " + Phs.ToString() + " And subcon.status <> 2";
				};
				string[] fileData = new string[6];

				RowData data = connection.ReadData(Cmd);

				List<string> rows = data.GetFieldData();
				Upr = CstCde.GetUpperBound(0);
				foreach (string row in rows)
				{
					fileData = row.ConvertToStringArray();
					// Index 1 is cstcde, 2 amount, 3 vndnum, 4 gstsbj and 5 pstsbj, matching Fld.
					// Rows with a cost code of zero or less are skipped before the lookup.
					Cst = fileData[1].Str_Num_Val();
					if (Cst > 0)
					{
						Num_Cur = MBNumber.Sch_Num_Cur(1, CstCde, Cst, Upr);
						if (Num_Cur > 0)
						{
							CmtCon[Num_Cur] = CmtCon[Num_Cur] + fileData[2].Str_Num_Val();
							CmtCon[0] = CmtCon[0] + fileData[2].Str_Num_Val();

							// Only in the Canada version is PST added on top of the committed
							// amount. GST is never added here.
							if (GlobalValues.IsCanadaVersion)
							{
								// The gstsbj flag is passed to GetPST as isTaxable. Either flag is
								// true only for "Y" in any letter case.
								Boolean isTaxable = fileData[4].ToUpper() == "Y" ? true : false;
								Boolean pstSubject = fileData[5].ToUpper() == "Y" ? true : false;
								if (pstSubject)
								{
									// GetPST gets the vendor number and line amount. Its result is
									// added to the matched slot and to slot 0, keeping slot 0
									// equal to the sum of all matched slots.
									decimal transactionPST = GetPST(connection, fileData[3].Str_Num_Val(), fileData[2].Str_Num_Val(), isTaxable, pstSubject);
									CmtCon[Num_Cur] += transactionPST;
									CmtCon[0] += transactionPST;
								}
							}
						}
					}
				}
			}
			catch (CustomErrorException cee)
			{
				Log.Exception(cee);
				throw cee;
			}
			catch (NoRecordsFoundException noRecordsFound)
			{
				Log.Exception(noRecordsFound);
				throw noRecordsFound;
			}
			catch (Exception x)
			{
				Log.Exception(x);
				throw new CustomErrorException("Error in Red_Sbc. " + x.Message);
			}
		}
		/// <summary>
		/// Same as the full overload with phase 0.
		/// </summary>
		public static void Red_Sbc(Connection connection, Decimal Job, decimal[] CstCde, decimal[] CmtCon, int ByPhs)
		{
			Red_Sbc(connection, Job, CstCde, CmtCon, ByPhs, 0);
		}
		/// <summary>
		/// Reads every subcontract of the job without phase filtering.
		/// </summary>
		public static void Red_Sbc(Connection connection, Decimal Job, decimal[] CstCde, decimal[] CmtCon)
		{
			Red_Sbc(connection, Job, CstCde, CmtCon, 0, 0);
		}

		/// <summary>
		/// Fetches subcontract lines as raw rows. It follows the same pattern as Red_Pbl_Fil:
		/// subcontractRows and NumSub come back through ref, and actrec is joined only when RptWhr
		/// is given.
		/// </summary>
		public static void Red_Sbc_Fil(Connection connection, string RptWhr, string[] SubFil, ref int NumSub, ref List<string> subcontractRows)
		{
			try
			{
				string Tbl = string.Empty;
				string Fld = string.Empty;
				string Cmd = string.Empty;

				Fld = "cstcde.divnum,sbcnln.cstcde,subcon.jobnum,sbcnln.amount,subcon.vndnum,sbcnln.gstsbj,sbcnln.pstsbj";
				if (RptWhr.Length > 0)
				{
					Cmd = "Select " + Fld + " From sbcnln,subcon,actrec,cstcde,sbcnln inner join subcon On subcon.recnum = sbcnln.recnum,subcon inner join actrec on subcon.jobnum = actrec.recnum,sbcnln inner join cstcde on sbcnln.cstcde = cstcde.recnum Where sbcnln.cstcde > 0 And subcon.status <> 2 And " + RptWhr;
				}
				else
				{
					Cmd = "Select " + Fld + " From sbcnln,subcon,cstcde,sbcnln inner join subcon On subcon.recnum = sbcnln.recnum,sbcnln inner join cstcde on sbcnln.cstcde = cstcde.recnum Where sbcnln.cstcde > 0 And subcon.status <> 2";
				};
				// Rows are sorted by division, cost code and job.
				Cmd = Cmd + " order by cstcde.divnum,sbcnln.cstcde,subcon.jobnum";
				SubFil = new string[9];

				RowData data = connection.ReadData(Cmd);

				subcontractRows = data.GetFieldData();
				NumSub = subcontractRows.Count;
			}
			catch (CustomErrorException cee)
			{
				Log.Exception(cee);
				throw cee;
			}
			catch (NoRecordsFoundException noRecordsFound)
			{
				Log.Exception(noRecordsFound);
				throw noRecordsFound;
			}
			catch (Exception x)
			{
				Log.Exception(x);
				throw new CustomErrorException("Error in Red_Sbc_Fil. " + x.Message);
			}
		}

		/// <summary>
		/// Job Analysis by Contracts
		/// </summary>
		public static void Rpt06010821(string[] RptLns)
		{
			// Runs the report without drill-down links by passing a null controller.
			Rpt06010821(RptLns, null);
		}
		public static void Rpt06010821(string[] RptLns, DrillDown.Controller drillDownController)
		{
			// Column arrays use indexes 1 to 11 for the report columns; index 0 is never read.
			decimal[] CstTtl = new decimal[12];
			decimal[] GrdTtl = new decimal[12];

			string[] RcdLin = new string[14];
			int RptLvl = 0;
			string PntLin = string.Empty;
			string RptHdr = string.Empty;
			int PrdMax = 0;
			string Asc_Dev = string.Empty;
			string Asc_R2 = string.Empty;
			string Asc_R4 = string.Empty;
			string Pst_Whr = string.Empty;
			string Wrk_Lin = string.Empty;
			int Num_Rows = 0;
			int Num_Suf = 0;
			decimal Job = 0;
			int AtChg = 0;
			bool stopped = false;

			decimal JobChg = 0, PrnChg = 0;

			// The controller is stored in the class-level field that every
			// CodedReportMiracleWorker call below reads, so it must be set before any printing.
			mDrillDownController = drillDownController;
			DDManager.SetDrillDownReportOption("06010821");

            // This is used in this subroutine because the other report has its own variable and does not use the GlobalValues one
            string savedRepSel = GlobalValues.RepSel;

			try
			{
				using (Connection connection = DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
				{
					// A nonzero result from the period check ends the report before any shared
					// setting is changed, so nothing needs restoring.
					if (StandardReports.Rpt_Vfy_Prd(0) != 0) // For Correct Customer Selection
						return;

					int year = 0;
					ReportUtilities.GetPeriodAndYearFromCriteria(ReportObjects.PeriodYearSelection1, out PrdMax, out year); // Get Mex Period Number
					RptHdr = GlobalValues.RptHdr;              // Save Original Value
					string FildAray = RptHdr;                 // Set Temp Working Report Lines
					// Walks a copy of the header text line by line, adding a numeric value from
					// each line to RptLvl. The loop stops once the copy is fully consumed.
					while (FildAray.Length > 0)                 // Count Number of Columns
					{
						RptLvl = (int)(RptLvl + MBString.Str_Nxt_Str(3, ref FildAray, "\t").Str_Num_Val());
						Wrk_Lin = MBString.Str_Nxt_Str(2, ref FildAray, GlobalValues.CrtLnf);
					}

					// this is a fix to do the sort of Job number properly in the query
					string savedRepSel1 = GlobalValues.RepSel; //this is a fix to do the sort of Job number properly in the query
					// Entry 3 of both data-field arrays is pointed at actrec.recnum for the
					// duration of the report. The finally block puts the saved values back even
					// when an exception escapes.
					string savedData1 = ReportObjects.DataField1[3];
					string savedData2 = ReportObjects.DataField2[3];
					ReportObjects.DataField1[3] = "actrec.recnum";
					ReportObjects.DataField2[3] = "actrec.recnum";
					try
					{
					string Cmd = "Select actrec.recnum,actrec.jobnme,actrec.cntrct from actrec";
					// Builds the user's selection filter for job type, status and job number into
					// Pst_Whr. An empty result means all jobs are read.
					ReportUtilities.Rpt_Whr_Rpt(connection, "actrec.jobtyp,actrec.status,actrec.recnum", ref Pst_Whr);
					if (Pst_Whr != "")
					{
						Cmd = Cmd + " Where " + Pst_Whr;
					}

					// RptCk1 equal to 1 sorts jobs by name; any other value sorts by job number.
					if (GlobalValues.RptCk1 == 1)
					{
						Cmd = Cmd + " Order By actrec.jobnme";
					}
					else
					{
						Cmd = Cmd + " Order By actrec.recnum";
					};  //Sorted by Job Number

					// Pst_Whr is reused here as the list of fields checked by Rpt_Chk_Scr. The
					// cscpln fields are included only when cost-to-complete adjustments are
					// enabled through RptCk3.
					Pst_Whr = "actrec.recnum,actrec.jobnme,actrec.cntrct";
					Pst_Whr = Pst_Whr + ",jobcst.cstamt,jobcst.jobnum,jobcst.status";
					Pst_Whr = Pst_Whr + ",bdglin.ttlbdg";
					Pst_Whr = Pst_Whr + ",prmchg.recnum,prmchg.chgdte,prmchg.aprdte,prmchg.appamt,sbcgln.bdgprc";
					Pst_Whr = Pst_Whr + ",acrinv.invttl,acrinv.slstax,acrinv.status,acrinv.invtyp";
					if (GlobalValues.RptCk3 == 1)
					{
						Pst_Whr = Pst_Whr + ",cscpln.recnum,cscpln.ovrund";
					}
					Asc_Dev = StandardReports.Rpt_Fld_Clc();
					Asc_R2 = StandardReports.Rpt_Whr_Fld();
					Pst_Whr = Pst_Whr + Asc_Dev + Asc_R2;
					// A result of -1 turns the stop light red and skips all reading and printing.
					if (StandardReports.Rpt_Chk_Scr(ref Pst_Whr) == -1)
					{
						PrintingStopLight.IsRed = true;
					}
					else
					{
						// RepSel is reset to the value captured before the field overrides, just
						// before the job query runs.
						GlobalValues.RepSel = savedRepSel1; //Fix to do the sort of Job number properly in the query  
						string Key_Dat;
						RowData data = connection.ReadData(Cmd, false, out Key_Dat, false);
						List<string> jobItems = data.GetFieldData();
						int numberOfJobItems = jobItems.Count;
						// Num_Rows counts the columns in Key_Dat as commas plus one. For example,
						// "a,b,c" gives 3 and an array of length 4, leaving room for 1-based
						// indexing.
						Num_Rows = Key_Dat.Str_Ins_Cnt(",") + 1; // Check for Data to Process
						string[] jobItemData = new string[Num_Rows + 1];
						// An empty job list stops printing and throws NoRecordsFoundException. The
						// outer handler logs and rethrows it after the finally block restores the
						// settings.
						if (numberOfJobItems == 0)
						{
							PrintingStopLight.IsRed = true;
							throw new NoRecordsFoundException();
						}
						// These period limits are built once and used only in the cost and invoice
						// drill-down filters.
						string postYear = ReportUtilities.GetPeriodYearCriteria("jobcst.actprd", " <= ", ReportObjects.PeriodYearSelection1);
						string InvtPrd = ReportUtilities.GetPeriodYearCriteria("acrinv.actper", " <= ", ReportObjects.PeriodYearSelection1);

						foreach (string record in jobItems)                 // Form Data Array
						{
							jobItemData = record.ConvertToStringArray();

							// Lets the form handle pending events so a stop request can turn the
							// light red. The break then also suppresses the footer, through the
							// stopped flag.
							System.Windows.Forms.Application.DoEvents();
							if (PrintingStopLight.IsRed == true)
							{
								stopped = true;
								break; // Can we stop processing
							}

							// A fresh array for each job means columns such as percent complete
							// start at 0 and do not carry over from the previous job.
							CstTtl = new decimal[12];
							Job = jobItemData[1].Str_Num_Val();       // Process Job Number
							CstTtl[1] = jobItemData[3].Str_Num_Val();   // Retrieve Contract Amount
							CstTtl[2] = Red_Jbg(connection, Job);    // Calculate Job Budget

							// Red_Jcg returns the job budget changes and the prime contract
							// changes through the two ref variables. They are added to columns 2
							// and 1 below.
							Red_Jcg(connection, Job, ref JobChg, ref PrnChg, PrdMax, ReportObjects.PeriodYearSelection1);
							decimal costToCompleteOverUnder = 0;
							// The over/under amount counts only when RptCk3 is 1 and the job has a
							// cstcmp record. It goes into the budget change, and its nonzero value
							// later picks a different budget drill-down.
							if (GlobalValues.RptCk3 == 1 && MiddleMan.RecordExists(connection, "cstcmp", Job.ToString(), "recnum"))
							{
								// Get the Up/Down value for this job
								costToCompleteOverUnder = GetCostToCompleteOverUnder(connection, Job);
								JobChg += costToCompleteOverUnder;
							}

							CstTtl[1] = CstTtl[1] + PrnChg; // Calculate Prime Contract Value
							CstTtl[2] = CstTtl[2] + JobChg; // Calculate Job Budget

							CstTtl[4] = Red_Jcs(connection, Job, PrdMax, ReportObjects.PeriodYearSelection1); // Calculate Job Cost
							CstTtl[8] = Red_Jiv(connection, Job, PrdMax, ReportObjects.PeriodYearSelection1); // Calculate Job Invoiced

							// When cost exceeds budget, the budget column is raised to the cost,
							// which makes percent complete 100. The job is marked with " *", and
							// AtChg turns on the warning line in the footer.
							if (CstTtl[4] > CstTtl[2])
							{
								CstTtl[2] = CstTtl[4]; // Check for Cost going Over Budget
								Asc_R4 = " *";
								AtChg = -1;
							}
							else
							{
								Asc_R4 = "";
							};
							// Percent complete is computed only for a positive budget; otherwise
							// it stays 0, so the profit and earned columns also come out 0.
							if (CstTtl[2] > 0)
							{
								CstTtl[5] = MBNumber.Rnd_Num(100 * CstTtl[4] / CstTtl[2], 2); // Calculate Percent Complete to Budget
							}

							// Worked example: contract 1000, budget 800, cost 200 and invoiced 300
							// give 25.00 percent, income 200, profit 50, earned 250, unbilled -50,
							// cost to complete 600 and remaining contract 700.
							CstTtl[3] = CstTtl[1] - CstTtl[2];          // Calculate Budgeted Income
							CstTtl[6] = MBNumber.Rnd_Num(CstTtl[3] * CstTtl[5] / 100, 2); // Calculate Profit to Date
							CstTtl[7] = MBNumber.Rnd_Num(CstTtl[1] * CstTtl[5] / 100, 2); // Calculate Earned to Date
							CstTtl[9] = CstTtl[7] - CstTtl[8];        // Calculate Unbilled Revenue
							CstTtl[10] = CstTtl[2] - CstTtl[4];     // Calculate Cost to Complete
							CstTtl[11] = CstTtl[1] - CstTtl[8];       // Calculate Remaining Contract
							// With RptCk2 not 0, jobs whose contract value is 0 or less are
							// neither printed nor added to the grand totals.
							if (GlobalValues.RptCk2 == 0 || CstTtl[1] > 0)
							{ // Print Zero Amounts Wanted or Not
							  // Generate Column Print Lines
								ReportUtilities.Rpt_Wid_Orp(connection, "1,2", RptLns, GlobalValues.RptHdr, ref RptHdr, ref RptLvl);

								// Slot 1 first holds the job caption (number, name and over-budget
								// marker). The number loop below then overwrites it with the
								// formatted contract value.
								RcdLin[1] = Job.ToString().Trim() + " - " + jobItemData[2] + Asc_R4;
								ReportUtilities.Rpt_Usg_Str(connection, "acrinv*jobnme", RptLns[1], RcdLin, ref RptHdr, ref RptLvl, ref GlobalValues.RptHdr);
								PntLin = ReportUtilities.GetBottomDetailRows(RptLns[1] + GlobalValues.CrtLnf, RptHdr, ref Num_Suf);
								ReportUtilities.CodedReportMiracleWorker(RptLns[1], PntLin, mDrillDownController, ref Num_Suf, "actrec.recnum", "acrinv*jobnme", "", "", false); // Print Final Lines

								// Only printed jobs are added into GrdTtl.
								for (int j = 1; j <= 11; j++)
								{
									RcdLin[j] = CstTtl[j].Str_Fmt_Num(); // Format Number Values
									GrdTtl[j] = GrdTtl[j] + CstTtl[j]; // Build Totals
								}

								// build dynamic formulas for the report
								string calculatePercentCompleteToBudget = "acrinv*prcbud" + GlobalValues.CHR164 +
									"IF(" + GlobalValues.CHR167 + "acrinv*curbud" + GlobalValues.CHR167 +
									">0,ROUND((100*" + GlobalValues.CHR167 + "acrinv*cstdte" + GlobalValues.CHR167 + ")/" + GlobalValues.CHR167 +
									"acrinv*curbud" + GlobalValues.CHR167 + ",2),0)";
								// Each formula string repeats the arithmetic done above on
								// acrinv-prefixed field names. CHR164 follows the target field,
								// CHR167 surrounds each referenced field, and CHR177 joins the
								// formulas.
								string calculateEstimatedIncome = "acrinv*estbud" + GlobalValues.CHR164 +
									GlobalValues.CHR167 + "acrinv*curcnt" + GlobalValues.CHR167 + "-" + GlobalValues.CHR167 + "acrinv*curbud" + GlobalValues.CHR167;
								string calculateProfitToDate = "acrinv*pftdte" + GlobalValues.CHR164 +
									"ROUND((" + GlobalValues.CHR167 + "acrinv*estbud" + GlobalValues.CHR167 +
									"*" + GlobalValues.CHR167 + "acrinv*prcbud" + GlobalValues.CHR167 + ")/100,2)";
								string calculateEarnedToDate = "acrinv*erndte" + GlobalValues.CHR164 +
									"ROUND((" + GlobalValues.CHR167 + "acrinv*curcnt" + GlobalValues.CHR167 +
									"*" + GlobalValues.CHR167 + "acrinv*prcbud" + GlobalValues.CHR167 + ")/100,2)";
								string calculateUnbilledRevenue = "acrinv*undbil" + GlobalValues.CHR164 +
									GlobalValues.CHR167 + "acrinv*erndte" + GlobalValues.CHR167 + "-" + GlobalValues.CHR167 + "acrinv*bildte" + GlobalValues.CHR167;
								string calculateCostToComplete = "acrinv*cstcmp" + GlobalValues.CHR164 +
									GlobalValues.CHR167 + "acrinv*curbud" + GlobalValues.CHR167 + "-" + GlobalValues.CHR167 + "acrinv*cstdte" + GlobalValues.CHR167;
								string calculateRemainingContract = "acrinv*rmncnt" + GlobalValues.CHR164 +
									GlobalValues.CHR167 + "acrinv*curcnt" + GlobalValues.CHR167 + "-" + GlobalValues.CHR167 + "acrinv*bildte" + GlobalValues.CHR167;
								string calculations = calculatePercentCompleteToBudget +
									GlobalValues.CHR177 + calculateEstimatedIncome +
									GlobalValues.CHR177 + calculateProfitToDate +
									GlobalValues.CHR177 + calculateEarnedToDate +
									GlobalValues.CHR177 + calculateUnbilledRevenue +
									GlobalValues.CHR177 + calculateCostToComplete +
									GlobalValues.CHR177 + calculateRemainingContract;

								// Print Value Lines
								Pst_Whr = "acrinv*curcnt,acrinv*curbud,acrinv*estbud,acrinv*cstdte,acrinv*prcbud,acrinv*pftdte,acrinv*erndte,acrinv*bildte,acrinv*undbil,acrinv*cstcmp,acrinv*rmncnt";

								// The value line receives both the formatted numbers and the
								// formula text for the same eleven fields.
								ReportUtilities.Rpt_Usg_Str(connection, Pst_Whr, RptLns[2], RcdLin, ref RptHdr, ref RptLvl, ref GlobalValues.RptHdr, 
									Pst_Whr, calculations);

								PntLin = ReportUtilities.GetBottomDetailRows(RptLns[2] + GlobalValues.CrtLnf, RptHdr, ref Num_Suf);

								// Print Drilldown Calls
								Pst_Whr = "acrinv.jobnum = " + Job.ToString() + " And acrinv.actper <= " + ReportObjects.PeriodYearSelection1;
								// The contract column drills into the job's invoices up to the
								// selected period.
								ReportUtilities.CodedReportMiracleWorker(RptLns[2], PntLin, mDrillDownController, ref Num_Suf, "", "acrinv*curcnt", "70000005.RPF", Pst_Whr, true);

								Pst_Whr = "jobcst.jobnum = " + Job.ToString() + " And jobcst.status = 1 And " + postYear;
								// The cost-to-date column drills into the job's cost records with
								// status 1 up to the selected period.
								ReportUtilities.CodedReportMiracleWorker(RptLns[2], PntLin, mDrillDownController, ref Num_Suf, "", "acrinv*cstdte", "06010221.RPF", Pst_Whr, true);

								if (Asc_R4.Trim() == "*")
								{
									// For an over-budget job, Pst_Whr still holds the job-cost
									// filter. The budget column therefore drills into the costs
									// that replaced it.
									ReportUtilities.CodedReportMiracleWorker(RptLns[2], PntLin, mDrillDownController, ref Num_Suf, "", "acrinv*curbud", "06010221.RPF", Pst_Whr, true);
								}
								else
								{
									Pst_Whr = "bdglin.recnum = " + Job.ToString() + " And prmchg.actper <= " + ReportObjects.PeriodYearSelection1;
									// A nonzero over/under adjustment selects a different
									// budget-change drill-down than an unadjusted budget.
									if (costToCompleteOverUnder != 0)
                                    {
										ReportUtilities.CodedReportMiracleWorker(RptLns[2], PntLin, mDrillDownController, ref Num_Suf, "", "acrinv*curbud", "70000163.RPF", Pst_Whr, true);
									}
									else
									{
										ReportUtilities.CodedReportMiracleWorker(RptLns[2], PntLin, mDrillDownController, ref Num_Suf, "", "acrinv*curbud", "70000001.RPF", Pst_Whr, true);
									}
								}

								Pst_Whr = "acrinv.jobnum = " + Job.ToString() + " And acrinv.status < 5 And acrinv.invtyp = 1 And " + InvtPrd;
								// The billed column drills into invoices with status below 5 and
								// type 1 up to the selected period.
								ReportUtilities.CodedReportMiracleWorker(RptLns[2], PntLin, mDrillDownController, ref Num_Suf, "", "acrinv*bildte", "03010221.RPF", Pst_Whr, true);
							}

        					// Clear Print String
							jobItemData = new string[jobItemData.GetUpperBound(0)+1];
						}; // For i

						// A stopped run prints no footer, totals or end of report.
						if (stopped == false)
						{
							// Report Footers and End Caps
							for (int j = 1; j <= 11; j++)
							{
								RcdLin[j] = GrdTtl[j].Str_Fmt_Num();
							}
							// The summed percent-complete column is blanked in the grand total
							// line.
							RcdLin[5] = "";

							ReportUtilities.Rpt_Wid_Orp(connection, "3,4,5", RptLns, GlobalValues.RptHdr, ref RptHdr, ref RptLvl);
							ReportUtilities.Rpt_Usg_Str(connection, "", RptLns[3], jobItemData, ref RptHdr, ref RptLvl, ref GlobalValues.RptHdr); // Print Blank Line

							// The totals line is marked as the report's terminating row.
							ReportUtilities.Rpt_Usg_Str(connection, "acrinv*curcnt,acrinv*curbud,acrinv*estbud,acrinv*cstdte,acrinv*prcbud,acrinv*pftdte,acrinv*erndte,acrinv*bildte,acrinv*undbil,acrinv*cstcmp,acrinv*rmncnt", RptLns[4], RcdLin, ref RptHdr, ref RptLvl, ref GlobalValues.RptHdr, PageObject.eRowType.ReportTerminate);

							// The over-budget warning prints only if at least one job had its
							// budget raised to its cost.
							if (AtChg != 0)
							{
								ReportUtilities.Rpt_Usg_Str(connection, "", RptLns[5], jobItemData, ref RptHdr, ref RptLvl, ref GlobalValues.RptHdr); // Print Blank Line
								ReportUtilities.Rpt_Usg_Str(connection, "", RptLns[6], jobItemData, ref RptHdr, ref RptLvl, ref GlobalValues.RptHdr); // Print Warning Over Budget
							}

							ReportUtilities.Rpt_End_Rpt(connection, ref RptHdr);// End Of Report
						}
					}
					}
					finally
					{
					// Restores the data-field overrides and the RepSel value saved before the
					// report started.
					ReportObjects.DataField1[3] = savedData1; //Fix to do the sort of Job number properly in the query
					ReportObjects.DataField2[3] = savedData2; //Fix to do the sort of Job number properly in the query
					GlobalValues.RepSel = savedRepSel;
					}
				}
			}
			catch (CustomErrorException cee)
			{
				Log.Exception(cee);
				throw cee;
			}
			catch (NoRecordsFoundException noRecordsFound)
			{
				Log.Exception(noRecordsFound);
				throw noRecordsFound;
			}
			catch (Exception x)
			{
				Log.Exception(x);
				// Unexpected errors, including any from the connection or printing calls, are
				// logged and wrapped with the report name.
				throw new CustomErrorException("Error in Rpt06010821. " + x.Message);
			}
		} 

		public static void Rpt06040621(string[] RptLns)
		{
			// Forwards to the two-argument overload with null as the second argument.
			Rpt06040621(RptLns, null);
		} 
		#endregion
	}
}
