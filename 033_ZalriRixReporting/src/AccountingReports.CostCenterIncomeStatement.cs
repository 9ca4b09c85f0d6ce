using Sage.Diagnostics;
using NorveTor.SQL;
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using SMB = ZalriRix;
using ZalriRix.DataAccess;
using ZalriRix.PrintingUtilities;
using ZalriRix.StringUtilities;
using ZalriRix.NumberUtilities;

namespace ZalriRix.Reporting
{
	public partial class AccountingReports
	{
		public static void Rpt02030051(string[] RptLns, SMB.DrillDown.Controller drillDownController)
		{
			// ++++++++++++++++++++++++++++++++++++++++++++++
			// Income Statement - Cost Centers Vertical
			// ++++++++++++++++++++++++++++++++++++++++++++++
			string[] S4 = new string[3];
			decimal[] AMT1 = new decimal[18];
			decimal[] AMT = new decimal[18];
			bool[] beTrue = new bool[18];
			int[] ACTC = new int[17];
			bool Prt_Tot = false;
			string[] V1 = new string[21];
			string[] V2 = new string[2];
			string Rpt_Tmp = string.Empty;
			string Rpt_Qry = string.Empty;
			string Rpt_Tmp1 = string.Empty;
			int Prd1 = 0;
			int Prd2 = 0;
			string Cdhdr = string.Empty;
			string sRptHdr = string.Empty;
			int Costctr = 0;
			string Rpt_Tmp_Qry = string.Empty;
			int Dpt_Cnt = 0;
			string Query_Scr = string.Empty;
			decimal TV = 0;
			int records = 0;
			int Fld_Qty = 0;
			string sDptmnt_RecNums_Where = string.Empty;
			decimal rDptmnt_RecNum = 0;
			int Account_Type = 0;
			decimal Ac1 = 0;
			decimal Ac2 = 0;
			decimal Ac;
			int Str_Cnt = 0;
			decimal TVt = 0;
			string detailRowString = string.Empty;
			int iDetailRow = 0;
			string sPostedTrxSelection = string.Empty;
			string cdescr;
			mDrillDownController = drillDownController;
			mDrillReportRPF = "02040051.RPF";
			string[] SAry = new string[18];
			string[] SA = new string[18];
			string f1 = string.Empty;
			string f1y = string.Empty;
			for (int Idx1 = 0; Idx1 < SAry.Length; Idx1++)
			{
				SAry[Idx1] = string.Empty;
				SA[Idx1] = string.Empty;
			}

			try
			{
				using (Connection sqlConnection = DatabaseConnection.singleton.Database.CreateConnection())
				{
					Cdhdr = SMB.ReportManager.GlobalValues.RptHdr;
					sRptHdr = SMB.ReportManager.GlobalValues.RptHdr;

					while (sRptHdr.Length > 0)
					{
						Costctr = (int)(Costctr + SMB.StringUtilities.MBString.Str_Num_Val(SMB.StringUtilities.MBString.Str_Nxt_Str(3, ref sRptHdr, "\t")));
						SMB.StringUtilities.MBString.Str_Nxt_Str(2, ref sRptHdr, ZalriRix.ReportManager.GlobalValues.CrtLnf);
					}
					Fld_Qty = Costctr;

					int Prd1y = 0;
					int Prd2y = 0;
					string sPostedPrdSelection;
					string dQuery;
					List<ZalriRix.BusinessObjects.GL.LedgerSubaccountBalance> colSubBalances;
					RowData mrd;
					List<string> rlst;
					string[] rsDpTemp;

					// Check for drill-downs
					if (!SMB.DrillDown.DDManager.IsDrillDownInEffect())
					{
						// No drill-downs, so take the report input
						// Verify the user input, Check start Month and End Month               
						if (ZalriRix.ReportManager.StandardReports.Rpt_Vfy_Prd(0) != 0)
						{
							return;
						}

						ZalriRix.ReportManager.ReportUtilities.GetPeriodAndYearFromCriteria(ZalriRix.ReportManager.ReportObjects.PeriodYearSelection1, out Prd1, out Prd1y);
						ZalriRix.ReportManager.ReportUtilities.GetPeriodAndYearFromCriteria(ZalriRix.ReportManager.ReportObjects.PeriodYearSelection2, out Prd2, out Prd2y);

						if (!ZalriRix.ReportManager.StandardReports.IsReportSingleYearSelectionCriteria(Prd1y, Prd2y))
						{
							return;
						}

						// create Where cls for Data Selection
						ZalriRix.ReportManager.ReportUtilities.Rpt_Whr_Rpt(sqlConnection, "dptmnt.recnum", ref sDptmnt_RecNums_Where); // Based on sort criteria, create the query WHERE clause.
					}
					else
					{
						// drill-downs are in effect, so use the current Where clause to get the criteria.
						string nterm = SMB.ReportManager.GlobalValues.RepWhr;

						// Get the Period and Year information from the WHERE clause.
						if (nterm.ToUpper().IndexOf("AND") >= 0)
						{
							// there is more than 1 criteria (period and year) in the WHERE clause.
							string sNewWhere = nterm.Substring(nterm.ToUpper().IndexOf("BETWEEN") + 8);
							// Cuts the first bound at the next "AND", which in "BETWEEN x AND y"
							// is the separator between the two period/year values. The text starts
							// 8 characters past the index of "BETWEEN" to skip the keyword and the
							// space after it. If "BETWEEN" is absent, IndexOf returns -1 and the
							// text starts at offset 7 instead.
							sNewWhere = sNewWhere.Substring(0, sNewWhere.ToUpper().IndexOf("AND"));
							ZalriRix.ReportManager.ReportUtilities.GetPeriodAndYearFromCriteria(sNewWhere, out Prd1, out Prd1y);
							ZalriRix.ReportManager.ReportObjects.PeriodYearSelection1 = ZalriRix.ReportManager.ReportUtilities.SetPeriodYearSelection(Prd1, Prd1y);
							// The second bound is taken from just after the first "AND" in the
							// whole clause. This assumes the first "AND" in the text is the one
							// inside the BETWEEN, so a column name or value that contains "and"
							// earlier in the clause would shift both bounds.
							sNewWhere = nterm.Substring(nterm.ToUpper().IndexOf("AND") + 3);
							if (sNewWhere.ToUpper().Contains("AND"))
							{
								// Sometimes there's a third condition in the where clause (e.g. where Year is 2007 and Period is 1 AND dptmnt.recnum in (whatever))
								sNewWhere = sNewWhere.Substring(0, sNewWhere.ToUpper().IndexOf("AND"));
							}

							// The period and year parsed here also rebuild PeriodYearSelection2,
							// which the drill-through selections below use as their upper bound.
							ZalriRix.ReportManager.ReportUtilities.GetPeriodAndYearFromCriteria(sNewWhere, out Prd2, out Prd2y);
							ZalriRix.ReportManager.ReportObjects.PeriodYearSelection2 = ZalriRix.ReportManager.ReportUtilities.SetPeriodYearSelection(Prd2, Prd2y);
						}
						else
						{
							// Since the WHERE clause does not contain a period/year criteria, just use the current year.
							Prd1y = ZalriRix.ReportManager.ReportUtilities.GetCurrentFiscalYear();
							// With no period criteria in a drill-down, the report covers periods 1
							// through 12 of the current fiscal year for both the period columns
							// and the year-to-date columns.
							Prd2y = Prd1y;
							Prd1 = 1;
							Prd2 = 12;

							ZalriRix.ReportManager.ReportObjects.PeriodYearSelection1 = ZalriRix.ReportManager.ReportUtilities.SetPeriodYearSelection(1);
							ZalriRix.ReportManager.ReportObjects.PeriodYearSelection2 = ZalriRix.ReportManager.ReportUtilities.SetPeriodYearSelection(12);
						}

						// Pull the department criteria out of the WHERE clause.
						if (nterm.ToUpper().IndexOf("DPTMNT.RECNUM") >= 0)
						{
							// The check for "(DPTMNT.RECNUM" comes first so the opening
							// parenthesis stays in the extracted text. Without it, a parenthesised
							// department condition would be cut after its "(" and its closing ")"
							// would be left unmatched. Everything from the match to the end of the
							// clause is kept.
							if (nterm.ToUpper().IndexOf("(DPTMNT.RECNUM") >= 0)
							{
								sDptmnt_RecNums_Where = nterm.Substring(nterm.ToUpper().IndexOf("(DPTMNT.RECNUM"));
							}
							else
							{
								sDptmnt_RecNums_Where = nterm.Substring(nterm.ToUpper().IndexOf("DPTMNT.RECNUM"));
							}
						}

						// Number format is already populated since drill downs are in effect. 
						// Reset it to Dollar.
						SMB.ReportManager.GlobalValues.RptCk1 = 1;

					}

					/* ===================================
					' Adjust Rounding according to Ck2
					' ================================ */
					if (SMB.ReportManager.GlobalValues.RptCk2 == 0)
					{
						// When RptCk2 is 0, amounts print with cents, and Prt_Tot is passed to
						// Format_Dollar for every amount. When RptCk2 is set, dollar rounding is
						// switched on, and each balance below is also rounded to whole units
						// before it is accumulated.
						Prt_Tot = true;
					}
					else
					{
						ZalriRix.ReportManager.ReportUtilities.SetDollarRounding(true);
					}

					// Create the saved period selection for the year-to-date columns.
					sPostedPrdSelection = SMB.ReportManager.ReportUtilities.SetPeriodYearSelection(1, Prd1y);

					// ====================
					//   DEPARTMENT QUERY setup
					// ====================
					if (sDptmnt_RecNums_Where == "")
					{
						//user did not enter where so grab all dptmnts
						dQuery = SMB.ReportManager.ReportUtilities.BuildNewQuery("Select dptmnt.recnum,dptmnt.dptnme From dptmnt", sDptmnt_RecNums_Where, " Order By recnum");
					}
					else
					{
						dQuery = SMB.ReportManager.ReportUtilities.BuildNewQuery("Select dptmnt.recnum,dptmnt.dptnme From dptmnt", sDptmnt_RecNums_Where, " Order By recnum");
					}


					Rpt_Tmp = SMB.ReportManager.GlobalValues.AllFld;
					Rpt_Tmp = Rpt_Tmp + ",lgrsub.ctract,lgract.acttyp,lgract.shtnme";
					Rpt_Tmp1 = SMB.ReportManager.StandardReports.Rpt_Fld_Clc();
					Rpt_Qry = SMB.ReportManager.StandardReports.Rpt_Whr_Fld();
					Rpt_Tmp = Rpt_Tmp + Rpt_Tmp1 + Rpt_Qry;

					/* =======================
					'  check field information
					' ===================== */
					if (SMB.ReportManager.StandardReports.Rpt_Chk_Scr(ref Rpt_Tmp) == -1)
					{
						PrintingStopLight.IsRed = true;
						return;
					}

					//Create a list of all balances that match our criteria
					colSubBalances = PopulateSubBalList(sqlConnection, sDptmnt_RecNums_Where, Prd1y, Prd2y, true);
					if (PrintingStopLight.IsRed) { return; }


					/* =====================
					' Open Department File
					' =================== */
					mrd = MiddleMan_Extensions.ReadData(sqlConnection, dQuery, false, out Rpt_Tmp_Qry, false, false);
					rlst = mrd.GetFieldData();
					// An empty department result stops printing and raises
					// NoRecordsFoundException. The handler below logs it and rethrows it
					// unchanged.
					records = rlst.Count;  //using this as a boolean to tell whether any records returned
					Dpt_Cnt = ZalriRix.StringUtilities.MBString.Str_Ins_Cnt(Rpt_Tmp_Qry, ",") + 1;  //find out how many comma seps in Qry, add one (Dpt_Cnt will be returned)
					rsDpTemp = new string[Dpt_Cnt + 1];
					if (records == 0)
					{
						PrintingStopLight.IsRed = true;
						//File Open DPTMNT
						throw new SMB.ReportManager.NoRecordsFoundException();
					}

					foreach (string dpRow in rlst)
					{
						// Field values are read from index 1 (recnum) and 2 (dptnme), following
						// the column order of dQuery.
						rsDpTemp = StringUtilities.MBString.ConvertToStringArray(dpRow);

						// while not at end of file
						System.Windows.Forms.Application.DoEvents();
						// DoEvents keeps the UI responsive and gives a user cancel a chance to set
						// the stop light. The check runs before each department.
						if (PrintingStopLight.IsRed) { return; }
						Cdhdr = SMB.ReportManager.GlobalValues.RptHdr;

						// remember report header
						Costctr = Fld_Qty;
						rDptmnt_RecNum = SMB.StringUtilities.MBString.Str_Num_Val(rsDpTemp[1]);

						//store the entity, will use it in report header
						SMB.ReportManager.GlobalValues.RepSel = rsDpTemp[2].Trim() + " Income Statement";

						// Add the reporting period to the report selection text
						Income_Statement_Reporting_Period(Prd1, Prd2, Prd1y, Prd2y, ref SMB.ReportManager.GlobalValues.RepSel);



						/* ================================
							 Accumulate department costs
							 ================================ */
						//for each income statement line
						for (int Il_Format = 11; Il_Format <= 17; Il_Format++)
						{
							//get all the accounts that are associated with this report line
							Rpt_Tmp = "lgrsub.ctract,lgract.acttyp";
							S4 = new string[3];
							// The same lgrsub/lgract query runs once for each of the seven types
							// and is filtered in code by acttyp. Only accounts with subact = 2 are
							// included.
							Query_Scr = "Select " + Rpt_Tmp + " from lgrsub,lgract,lgrsub inner join lgract on lgrsub.ctract = lgract.recnum where lgrsub.recnum = " + rDptmnt_RecNum.ToString() + " And lgract.subact = 2 Order by lgrsub.ctract"; // Exclude Subactivities that will not currently appear on Income Statements
							RowData mrdq = MiddleMan_Extensions.ReadData(sqlConnection, Query_Scr);
							List<string> rlstq = mrdq.GetFieldData();
							foreach (string qRow in rlstq)
							{
								S4 = SMB.StringUtilities.MBString.ConvertToStringArray(qRow);
								Account_Type = (int)ZalriRix.StringUtilities.MBString.Str_Num_Val(S4[2]);

								if (Account_Type == Il_Format)
								{
									TV = 0;
									TVt = 0m;
									//grab LGRSUB.CTRACT
									Ac = ZalriRix.StringUtilities.MBString.Str_Num_Val(S4[1]);

									//look at the balance for the selected periods
									TV = AccumulateSubAccountEndingBalance(colSubBalances, Ac, rDptmnt_RecNum, Prd1, Prd2, Prd1y, Prd2y);
									//and look at the year-to-date balance
									TVt = AccumulateSubAccountEndingBalance(colSubBalances, Ac, rDptmnt_RecNum, 1, Prd2, Prd1y, Prd2y);

									/* =======================================
									' Perform Rounding if needed
									' ===================================== */
									if (SMB.ReportManager.GlobalValues.RptCk2 == 1)
									{
										TV = SMB.NumberUtilities.MBNumber.Rnd_Num(TV, 0);
										TVt = SMB.NumberUtilities.MBNumber.Rnd_Num(TVt, 0);
									}

									//accumulate it
									AMT[Il_Format] = AMT[Il_Format] + TV;
									AMT1[Il_Format] = AMT1[Il_Format] + TVt;
								}
							}
						}

						//the account type 11 totals are the base for the percent columns
						Ac1 = AMT[11];
						Ac2 = AMT1[11];

						//find the account types that we need to pull the GL names for this department
						Populate_Account_Type_Array(ACTC);


						/* =================================
						' Loop through accounts for one departmnent
						' =============================== */
						for (int Row = 1; Row <= 7; Row++)
						{
							V2[1] = Get_Account_Type_Description(ACTC[Row]);
							Rpt_Tmp = "lgract.recnum,lgract.shtnme,lgrsub.ctract";
							// This query returns recnum, shtnme and ctract, in that order. S4[1]
							// is the account recnum, S4[2] is its short name, and S4[3] is the
							// ctract used in the drill-through selections.
							Query_Scr = "Select " + Rpt_Tmp + " from lgrsub,lgract,lgrsub inner join lgract on lgrsub.ctract = lgract.recnum where lgrsub.recnum = " + rDptmnt_RecNum.ToString() + " And lgract.acttyp = " + ACTC[Row].ToString() + " And lgract.subact = 2 Order by lgrsub.ctract";
							S4 = new string[3 + 1];

							//pull the accounts for this department
							RowData mrdq = MiddleMan_Extensions.ReadData(sqlConnection, Query_Scr);
							List<string> rlstq = mrdq.GetFieldData();

							//for each account, LGRSUB.CTRACT
							Str_Cnt = 0;
							foreach (string qRow in rlstq)
							{
								S4 = SMB.StringUtilities.MBString.ConvertToStringArray(qRow);

								//grab the balances
								TV = 0;
								TVt = 0;
								//grab the account number
								Ac = ZalriRix.StringUtilities.MBString.Str_Num_Val(S4[1]);
								//look at the balance for the selected periods
								TV = AccumulateSubAccountEndingBalance(colSubBalances, Ac, rDptmnt_RecNum, Prd1, Prd2, Prd1y, Prd2y);
								//and look at the year-to-date balance
								TVt = AccumulateSubAccountEndingBalance(colSubBalances, Ac, rDptmnt_RecNum, 1, Prd2, Prd1y, Prd2y);

								/* =======================================
								' Perform Rounding if needed
								' ===================================== */
								if (SMB.ReportManager.GlobalValues.RptCk2 == 1)
								{
									TV = SMB.NumberUtilities.MBNumber.Rnd_Num(TV, 0);
									TVt = SMB.NumberUtilities.MBNumber.Rnd_Num(TVt, 0);
								}

								/*===============================
								' If Total Amount is Not Zero for this account.
								' Add account to Vetical Inc Stmt array V1
								' =============================*/
								if (!(Math.Abs(TVt) < (decimal).005 && Math.Abs(TV) < (decimal).005))
								{
									/* =======================
									' Set Account Description
									' ===================== */
									if (SMB.ReportManager.GlobalValues.RptCk1 == 1)
									{
										V1[1] = S4[1] + "  " + S4[2];
									}
									else
									{
										V1[1] = S4[2];
									}

									/* ===============================
									' Set Column Values
									' ============================= */
									V1[2] = Format_Dollar(TV, Prt_Tot, false);

									// Eliminate Division By 0
									if (Math.Abs(Ac1) > 1)
									{
										V1[3] = SMB.StringUtilities.MBString.Str_Fmt_Cur((100 * TV) / Ac1);
									}
									else
									{
										V1[3] = "0.00";
									}

									V1[4] = Format_Dollar(TVt, Prt_Tot, false);

									// Eliminate Division By 0
									if (Math.Abs(Ac2) > 1)
									{
										V1[5] = SMB.StringUtilities.MBString.Str_Fmt_Cur((100 * TVt) / Ac2);
									}
									else
									{
										V1[5] = "0.00";
									}

									/* =====================================
									' if Account Type line has not been printed yet
									'    PRINT REPORT HEADER
									'    PRINT ACCOUNT TYPE LINE
									' ================================ */
									if (Str_Cnt == 0)
									{
										ZalriRix.ReportManager.ReportUtilities.Rpt_Wid_Orp(sqlConnection, "1,2", RptLns, SMB.ReportManager.GlobalValues.RptHdr, ref Cdhdr, ref Costctr);
										ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(sqlConnection, "lgract*acttyp", RptLns[1], V2, ref Cdhdr, ref Costctr, ref SMB.ReportManager.GlobalValues.RptHdr, SMB.ReportManager.PageObject.eRowType.Header);
										Str_Cnt = -1;
									}

									/* =====================
									' print totals line
									' =================== */
									cdescr = string.Empty;
									string colJustify = ZalriRix.ReportManager.GlobalValues.CHR167 + "lgract*prdamt" + ZalriRix.ReportManager.GlobalValues.CHR167;
									string colJustifyYtd = ZalriRix.ReportManager.GlobalValues.CHR167 + "lgract*ytdamt" + ZalriRix.ReportManager.GlobalValues.CHR167;
									if (f1.Length > 0)
									{
										// The percentage cell gets a formula that mirrors the
										// check in code: it divides only when the base in f1 or
										// f1y exceeds 1. f1 and f1y start empty and are returned
										// by Print_Comparitive_Income_Statement_Totals, so the
										// first type printed has no formula.
										cdescr = "lgract*prdprc" + ZalriRix.ReportManager.GlobalValues.CHR164 + "IF(" + f1 + ">1,ROUND((100*" + colJustify + ")/" + f1 + ",2),0)";
									}
									if (f1y.Length > 0)
									{
										cdescr = cdescr + ZalriRix.ReportManager.GlobalValues.CHR177 + "lgract*ytdprc" + ZalriRix.ReportManager.GlobalValues.CHR164 + "IF(" + f1y + ">1,ROUND((100*" + colJustifyYtd + ")/" + f1y + ",2),0)";
									}

									ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(sqlConnection, "lgract*actnme,lgract*prdamt,lgract*prdprc,lgract*ytdamt,lgract*ytdprc", RptLns[2], V1, ref Cdhdr, ref Costctr, ref SMB.ReportManager.GlobalValues.RptHdr, "lgract*prdamt,lgract*prdprc,lgract*ytdamt,lgract*ytdprc", cdescr);
									// iDetailRow is advanced by this call, and the drill-through
									// calls below use it to attach links to the row just written.
									detailRowString = SMB.ReportManager.ReportUtilities.GetBottomDetailRows(RptLns[2] + ZalriRix.ReportManager.GlobalValues.CrtLnf, Cdhdr, ref iDetailRow);
									//put drill-throughs in
									if (SMB.ReportManager.GlobalValues.RptCk1 == 1)
									{
										//Account number drilldown
										ZalriRix.ReportManager.ReportUtilities.CodedReportMiracleWorker(RptLns[2], detailRowString, mDrillDownController, ref iDetailRow, "lgract.recnum", "lgract*actnme", "", "", true, ZalriRix.StringUtilities.MBString.Str_Num_Val(S4[1]).ToString());
									}

									//Current Period amount
									sPostedTrxSelection = "lgrtrn.actprd Between " + ZalriRix.ReportManager.ReportObjects.PeriodYearSelection1 + " And " + ZalriRix.ReportManager.ReportObjects.PeriodYearSelection2 + " And lgrsub.recnum = " + rDptmnt_RecNum.ToString() + " And lgrsub.ctract = " + ZalriRix.StringUtilities.MBString.Str_Num_Val(S4[3]).ToString();
									ZalriRix.ReportManager.ReportUtilities.CodedReportMiracleWorker(RptLns[2], detailRowString, mDrillDownController, ref iDetailRow, "", "lgract*prdamt", mDrillReportRPF, sPostedTrxSelection, true, ZalriRix.StringUtilities.MBString.Str_Num_Val(S4[3]).ToString());

									//year-to-date amount
									sPostedTrxSelection = "lgrtrn.actprd Between " + sPostedPrdSelection + " And " + ZalriRix.ReportManager.ReportObjects.PeriodYearSelection2 + " And lgrsub.recnum = " + rDptmnt_RecNum.ToString() + " And lgrsub.ctract = " + ZalriRix.StringUtilities.MBString.Str_Num_Val(S4[3]).ToString();
									ZalriRix.ReportManager.ReportUtilities.CodedReportMiracleWorker(RptLns[2], detailRowString, mDrillDownController, ref iDetailRow, "", "lgract*ytdamt", mDrillReportRPF, sPostedTrxSelection, true, ZalriRix.StringUtilities.MBString.Str_Num_Val(S4[3]).ToString());
								}
							}

							//print the account type total
							Print_Comparitive_Income_Statement_Totals(sqlConnection, AMT, AMT1, beTrue, ACTC[Row], 1, V2, Prt_Tot, Ac1, Ac2, RptLns, SMB.ReportManager.GlobalValues.RptHdr, ref Cdhdr, ref Costctr, SAry, SA, ref f1, ref f1y);

						}

						// end report
						ZalriRix.ReportManager.ReportUtilities.Rpt_End_Rpt(sqlConnection, ref Cdhdr);
						// clear the cost center accumulators

						AMT = new decimal[18];
						AMT1 = new decimal[18];
						SAry = new string[18];
						SA = new string[18];
						for (int Idx1 = 0; Idx1 < SAry.Length; Idx1++)
						{
							SAry[Idx1] = string.Empty;
							SA[Idx1] = string.Empty;
						}

					}//end department while loop
				}
			}
			catch (SMB.ReportManager.CustomErrorException ex)
			{
				Log.Exception(ex, "", "");
				// "throw ex" resets the stack trace to this point. Both known report exceptions
				// are logged and passed up as they are. Any other exception is wrapped in
				// CustomErrorException with the report name.
				throw ex;
			}
			catch (SMB.ReportManager.NoRecordsFoundException ex)
			{
				Log.Exception(ex, "", "");
				throw ex;
			}
			catch (Exception ex)
			{
				Log.Exception(ex, "", "");
				throw new SMB.ReportManager.CustomErrorException("Error in Rpt02030051. " + ex.Message);
			}
		}

		/// <summary>
		/// This overload runs the period-only report with no drill-down controller.
		/// </summary>
		public static void Rpt02030041(string[] RptLns)
		{
			Rpt02030041(RptLns, null);
		}

		/// <summary>
		/// This is the single-column income statement: period balances for each account type with
		/// section totals, and a drill-through from each account line to its posted transactions.
		/// </summary>
		public static void Rpt02030041(string[] RptLns, SMB.DrillDown.Controller drillDownController)
		{
			// ++++++++++++++++++++++++++++++++++++++++++++++
			// Income Statement - Cost Centers Vertical
			// ++++++++++++++++++++++++++++++++++++++++++++++
			decimal[] AMT = new decimal[18];
			string[] sLgrAcctCat = new string[3];
			string[] V1 = new string[21];
			string[] V2 = new string[2];
			// ILr31 holds the account type for each of print rows 1 to 7.
			int[] ILr31 = new int[17]; /* Holds accounts for various types*/
			bool xrequiredDoc = false;
			bool xHasData = false;
			bool Prt_Agn = false;
			string Rpt_Tmp = string.Empty;
			string Rpt_Qry = string.Empty;
			string Rpt_Tmp1 = string.Empty;
			int Prd1 = 0;
			int Prd2 = 0;
			string Cdhdr = string.Empty;
			string sRptHdr = string.Empty;
			int Costctr = 0;
			string Rpt_Tmp_Qry = string.Empty;
			int Dpt_Cnt = 0;
			int Account_Type = 0;
			string sQuery = string.Empty;
			decimal TV = 0;
			int records = 0;
			int Fld_Qty = 0;
			string sDptmnt_RecNums_Where = string.Empty;
			decimal rDptmnt_RecNum = 0;
			decimal rLgrsubCtract = 0m;
			int sVAcctType = 0;
			string detailRowString = string.Empty;
			int iDetailRow = 0;
			string sPostedTrxSelection = string.Empty;
			mDrillDownController = drillDownController;
			mDrillReportRPF = "02040051.RPF";
			bool Once_Dpt = false;
			string sInitaccrualViewPriorRowGuid = string.Empty;
			string sInitaccrualViewRowGuid = string.Empty;
			try
			{
				using (Connection sqlConnection = DatabaseConnection.singleton.Database.CreateConnection())
				{
					/* These arrays will hold key strings for drill-through rows */
					string[] SAry = new string[18];
					bool[] beTrue = new bool[18];
					int Beg_Loc, End_Loc;
					string dQuery;
					List<ZalriRix.BusinessObjects.GL.LedgerSubaccountBalance> colSubBalances;
					RowData mrd;
					List<string> rlst;
					string[] rsDpTemp;
					for (int Idx1 = 0; Idx1 < SAry.Length; Idx1++)
					{
						SAry[Idx1] = string.Empty;
					}

					Cdhdr = SMB.ReportManager.GlobalValues.RptHdr;
					sRptHdr = SMB.ReportManager.GlobalValues.RptHdr;

					while (sRptHdr.Length > 0)
					{
						Costctr = (int)(Costctr + SMB.StringUtilities.MBString.Str_Num_Val(SMB.StringUtilities.MBString.Str_Nxt_Str(3, ref sRptHdr, "\t")));
						SMB.StringUtilities.MBString.Str_Nxt_Str(2, ref sRptHdr, ZalriRix.ReportManager.GlobalValues.CrtLnf);
					}

					Fld_Qty = Costctr;
					Beg_Loc = 0;
					End_Loc = 0;

					// Check for drill-downs
					if (!SMB.DrillDown.DDManager.IsDrillDownInEffect())
					{

						// No drill-downs, so take the report input
						// Verify the user input, Check start Month and End Month               
						if (ZalriRix.ReportManager.StandardReports.Rpt_Vfy_Prd(0) != 0)
						{
							return;
						}


						// In this method Beg_Loc and End_Loc receive the start year and end year
						// of the selection.
						ZalriRix.ReportManager.ReportUtilities.GetPeriodAndYearFromCriteria(ZalriRix.ReportManager.ReportObjects.PeriodYearSelection1, out Prd1, out Beg_Loc);
						ZalriRix.ReportManager.ReportUtilities.GetPeriodAndYearFromCriteria(ZalriRix.ReportManager.ReportObjects.PeriodYearSelection2, out Prd2, out End_Loc);


						// create Where cls for Data Selection
						ZalriRix.ReportManager.ReportUtilities.Rpt_Whr_Rpt(sqlConnection, "dptmnt.recnum", ref sDptmnt_RecNums_Where); // Based on sort criteria, create the query WHERE clause.


					}
					else
					{

						// drill-downs are in effect, so use the current Where clause to get the criteria.
						string nterm = SMB.ReportManager.GlobalValues.RepWhr;

						// Get the Period and Year information from the WHERE clause.
						if (nterm.ToUpper().IndexOf("AND") >= 0)
						{
							// there is more than 1 criteria (period and year) in the WHERE clause.
							string sNewWhere = nterm.Substring(nterm.ToUpper().IndexOf("BETWEEN") + 8);
							sNewWhere = sNewWhere.Substring(0, sNewWhere.ToUpper().IndexOf("AND"));
							ZalriRix.ReportManager.ReportUtilities.GetPeriodAndYearFromCriteria(sNewWhere, out Prd1, out Beg_Loc);
							ZalriRix.ReportManager.ReportObjects.PeriodYearSelection1 = ZalriRix.ReportManager.ReportUtilities.SetPeriodYearSelection(Prd1, Beg_Loc);
							sNewWhere = nterm.Substring(nterm.ToUpper().IndexOf("AND") + 3);
							if (sNewWhere.ToUpper().Contains("AND"))
							{
								// Sometimes there's a third condition in the where clause (e.g. where Year is 2007 and Period is 1 AND dptmnt.recnum in (whatever))
								sNewWhere = sNewWhere.Substring(0, sNewWhere.ToUpper().IndexOf("AND"));
							}
							ZalriRix.ReportManager.ReportUtilities.GetPeriodAndYearFromCriteria(sNewWhere, out Prd2, out End_Loc);
							ZalriRix.ReportManager.ReportObjects.PeriodYearSelection2 = ZalriRix.ReportManager.ReportUtilities.SetPeriodYearSelection(Prd2, End_Loc);
						}
						else
						{
							// Since the WHERE clause does not contain a period/year criteria, just use the current year.
							Beg_Loc = ZalriRix.ReportManager.ReportUtilities.GetCurrentFiscalYear();
							End_Loc = Beg_Loc;
							Prd1 = 1;
							Prd2 = 12;

							ZalriRix.ReportManager.ReportObjects.PeriodYearSelection1 = ZalriRix.ReportManager.ReportUtilities.SetPeriodYearSelection(1);
							ZalriRix.ReportManager.ReportObjects.PeriodYearSelection2 = ZalriRix.ReportManager.ReportUtilities.SetPeriodYearSelection(12);
						}

						// Pull the department criteria out of the WHERE clause.
						if (nterm.ToUpper().IndexOf("DPTMNT.RECNUM") >= 0)
						{
							if (nterm.ToUpper().IndexOf("(DPTMNT.RECNUM") >= 0)
							{
								sDptmnt_RecNums_Where = nterm.Substring(nterm.ToUpper().IndexOf("(DPTMNT.RECNUM"));
							}
							else
							{
								sDptmnt_RecNums_Where = nterm.Substring(nterm.ToUpper().IndexOf("DPTMNT.RECNUM"));
							}
						}

						// Set the number to "Dollars."
						SMB.ReportManager.GlobalValues.RptCk1 = 1;
						// In a drill-down, amounts are also forced back to unrounded cents, so the
						// rounding branch below does not run.
						SMB.ReportManager.GlobalValues.RptCk2 = 0;

					}

					/* ===================================
					' Adjust Rounding according to Ck2
					' ================================ */
					if (SMB.ReportManager.GlobalValues.RptCk2 == 1)
					{
						ZalriRix.ReportManager.ReportUtilities.SetDollarRounding(true);
					}

					// ====================
					//   DEPARTMENT QUERY setup
					// ====================
					if (sDptmnt_RecNums_Where == "")
					{
						//user did not enter where so grab all dptmnts
						dQuery = SMB.ReportManager.ReportUtilities.BuildNewQuery("Select dptmnt.recnum,dptmnt.dptnme From dptmnt", sDptmnt_RecNums_Where, " Order By recnum");
					}
					else
					{
						dQuery = SMB.ReportManager.ReportUtilities.BuildNewQuery("Select dptmnt.recnum,dptmnt.dptnme From dptmnt", sDptmnt_RecNums_Where, " Order By recnum");
					}


					Rpt_Tmp = SMB.ReportManager.GlobalValues.AllFld;
					Rpt_Tmp = Rpt_Tmp + ",lgrsub.ctract,lgract.acttyp,lgract.shtnme";
					Rpt_Tmp1 = SMB.ReportManager.StandardReports.Rpt_Fld_Clc();
					Rpt_Qry = SMB.ReportManager.StandardReports.Rpt_Whr_Fld();
					Rpt_Tmp = Rpt_Tmp + Rpt_Tmp1 + Rpt_Qry;

					/* =======================
					'  check field information
					' ===================== */
					if (SMB.ReportManager.StandardReports.Rpt_Chk_Scr(ref Rpt_Tmp) == -1)
					{
						PrintingStopLight.IsRed = true;
						return;
					}

					//Create a list of all balances that match our criteria
					colSubBalances = PopulateSubBalList(sqlConnection, sDptmnt_RecNums_Where, Beg_Loc, End_Loc, true);
					if (PrintingStopLight.IsRed) { return; }

					/* =====================
					' Open Department File
					' =================== */

					mrd = MiddleMan_Extensions.ReadData(sqlConnection, dQuery, false, out Rpt_Tmp_Qry, false, false);
					rlst = mrd.GetFieldData();
					records = rlst.Count;  //using this as a boolean to tell whether any records returned

					Dpt_Cnt = ZalriRix.StringUtilities.MBString.Str_Ins_Cnt(Rpt_Tmp_Qry, ",") + 1;  //find out how many comma seps in Qry, add one (Dpt_Cnt will be returned)
					rsDpTemp = new string[Dpt_Cnt + 1];

					if (records == 0)
					{
						PrintingStopLight.IsRed = true;
						//File Open DPTMNT
						throw new SMB.ReportManager.NoRecordsFoundException();

					}

					/*========================================
					 ' LOOP THROUGH EACH DEPARTMENT
					 '======================================*/
					foreach (string dpRow in rlst)
					{
						rsDpTemp = StringUtilities.MBString.ConvertToStringArray(dpRow);
						// while not at end of file
						System.Windows.Forms.Application.DoEvents();
						if (PrintingStopLight.IsRed) { return; }
						// These flags are reset for each department and passed by reference into
						// Print_Income_Statement_Totals.
						xrequiredDoc = false;
						xHasData = false;
						Cdhdr = SMB.ReportManager.GlobalValues.RptHdr;
						Costctr = Fld_Qty;

						rDptmnt_RecNum = SMB.StringUtilities.MBString.Str_Num_Val(rsDpTemp[1]);

						//store the entity, will use it in report header
						SMB.ReportManager.GlobalValues.RepSel = rsDpTemp[2].Trim() + " Income Statement";

						// Add the reporting period to the report selection text
						Income_Statement_Reporting_Period(Prd1, Prd2, Beg_Loc, End_Loc, ref SMB.ReportManager.GlobalValues.RepSel);

						/****
						 * Begin listing actual GL account numbers
						 ***/
						//find the account types that we need to pull the GL names for this department
						Populate_Account_Type_Array(ILr31);

						/* ================================
							 ' Loop through ACCOUNT Types
							 ' ================================ */
						for (int Row = 1; Row <= 7; Row++)
						{
							//get the GL name for the account type
							V2[1] = Get_Account_Type_Description(ILr31[Row]);

							Account_Type = ILr31[Row];
							Rpt_Tmp = "lgrsub.ctract,lgract.acttyp";
							// Unlike the query in Rpt02030051, this one has no acttyp filter. All
							// subact = 2 accounts for the department are read for every type row
							// and then matched against Account_Type in code.
							sQuery = "Select " + Rpt_Tmp + " from lgrsub,lgract,lgrsub inner join lgract on lgrsub.ctract = lgract.recnum Where lgrsub.recnum = " + rDptmnt_RecNum.ToString() + " And lgract.subact = 2 Order by lgrsub.ctract";  // Exclude Subactivities that will not currently appear on Income Statements
							RowData mrlq = MiddleMan_Extensions.ReadData(sqlConnection, sQuery);
							List<string> rlstq = mrlq.GetFieldData();
							// Prt_Agn makes the type header print once, before the first non-zero
							// account of the type. Once_Dpt marks that first account so its row
							// GUID can be kept as the start of the section.
							Prt_Agn = false;
							Once_Dpt = false;
							sInitaccrualViewPriorRowGuid = string.Empty;
							sInitaccrualViewRowGuid = string.Empty;
							foreach (string qRow in rlstq)
							{
								sLgrAcctCat = SMB.StringUtilities.MBString.ConvertToStringArray(qRow);
								rLgrsubCtract = SMB.StringUtilities.MBString.Str_Num_Val(sLgrAcctCat[1]);
								sVAcctType = (int)ZalriRix.StringUtilities.MBString.Str_Num_Val(sLgrAcctCat[2]);
								if (sVAcctType == Account_Type)
								{
									TV = 0;
									//look at the balance for the selected periods
									TV = AccumulateSubAccountEndingBalance(colSubBalances, rLgrsubCtract, rDptmnt_RecNum, Prd1, Prd2, Beg_Loc, End_Loc);
									/* =======================================
									' Perform Rounding if needed
									' ===================================== */
									if (SMB.ReportManager.GlobalValues.RptCk2 == 1)
									{
										TV = SMB.NumberUtilities.MBNumber.Rnd_Num(TV, 0);
									}

									/* =======================================
									' Build Print Array if net non-zero
									' ===================================== */
									if (Math.Abs(TV) > 0)
									{
										/* ================================
											 ' First Time Account Type
											 ' ================================ */
										if (!Prt_Agn)
										{
											// Lines 1, 6 and 2 are checked together so the type
											// header is not left alone at the bottom of a page.
											ZalriRix.ReportManager.ReportUtilities.Rpt_Wid_Orp(sqlConnection, "1,6,2", RptLns, SMB.ReportManager.GlobalValues.RptHdr, ref Cdhdr, ref Costctr);
											ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(sqlConnection, "lgract*acttyp", RptLns[1], V2, ref Cdhdr, ref Costctr, ref SMB.ReportManager.GlobalValues.RptHdr);
											ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(sqlConnection, "", RptLns[6], V2, ref Cdhdr, ref Costctr, ref SMB.ReportManager.GlobalValues.RptHdr);
											Prt_Agn = true;
											Once_Dpt = true;
										}

										/* =======================
										' Set Account Description
										' ===================== */
										if (SMB.ReportManager.GlobalValues.RptCk1 == 0)
										{
											V1[1] = MiddleMan.GetField(sqlConnection, "lgract", "shtnme", rLgrsubCtract.ToString(), "recnum");
										}
										else
										{
											//we'll grab the description with the account number to do drilldown
											V1[1] = rLgrsubCtract.ToString().Trim() + "  " + MiddleMan.GetField(sqlConnection, "lgract", "shtnme", rLgrsubCtract.ToString(), "recnum");
										}

										/* ===============================
										' Set Column Values
										' ============================= */
										V1[2] = Format_Dollar_With_Sign(TV, SMB.ReportManager.GlobalValues.RptCk2, ref xrequiredDoc);

										//print the account line
										ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(sqlConnection, "lgract*actnme,lgract*amount", RptLns[2], V1, ref Cdhdr, ref Costctr, ref SMB.ReportManager.GlobalValues.RptHdr, "lgract*amount");

										//grab the row guid of the line we just wrote for drill-down
										if (Once_Dpt)
										{
											// The first printed row's GUID is kept in
											// sInitaccrualViewPriorRowGuid, while
											// sInitaccrualViewRowGuid follows the latest row.
											// Together they mark the first and last detail rows of
											// the section for the totals call.
											sInitaccrualViewPriorRowGuid = SMB.ReportManager.ReportUtilities.GetLastReportGUID();
											sInitaccrualViewRowGuid = sInitaccrualViewPriorRowGuid;
											Once_Dpt = false;
										}
										else
										{
											sInitaccrualViewRowGuid = SMB.ReportManager.ReportUtilities.GetLastReportGUID();
										}


										/* ================================
											 ' Drill through of
											 '      G/L Account Number & name
											 ' ================================ */
										sPostedTrxSelection = "lgrtrn.actprd Between " + ZalriRix.ReportManager.ReportObjects.PeriodYearSelection1 + " And " + ZalriRix.ReportManager.ReportObjects.PeriodYearSelection2 + " And lgrsub.recnum = " + rDptmnt_RecNum.ToString() + " And lgrsub.ctract = " + rLgrsubCtract.ToString();
										detailRowString = SMB.ReportManager.ReportUtilities.GetBottomDetailRows(RptLns[2] + ZalriRix.ReportManager.GlobalValues.CrtLnf, Cdhdr, ref iDetailRow);
										// Here the drill-through is attached to the account name
										// cell, because this report has no separate amount link.
										ZalriRix.ReportManager.ReportUtilities.CodedReportMiracleWorker(RptLns[2], detailRowString, mDrillDownController, ref iDetailRow, "", "lgract*actnme", mDrillReportRPF, sPostedTrxSelection, false, rLgrsubCtract.ToString());
										// store total in the cost center accumulator
										AMT[Account_Type] = AMT[Account_Type] + TV;

									}

								}

							}
							// next ctract 
							/* =============================
							' Print Account Type Totals
							' =========================== */
							//run the Account Type totals
							Print_Income_Statement_Totals(sqlConnection, Account_Type, AMT, beTrue, RptLns, SMB.ReportManager.GlobalValues.RptHdr, ref Cdhdr, ref Costctr, ref xrequiredDoc, ref xHasData, 1, SMB.ReportManager.GlobalValues.RptCk2, V2, sInitaccrualViewPriorRowGuid, sInitaccrualViewRowGuid, SAry);

						}
						// end report
						ZalriRix.ReportManager.ReportUtilities.Rpt_End_Rpt(sqlConnection, ref Cdhdr);

						// clear the cost center accumulators
						AMT = new decimal[18];
						//remove row guids from drill-down accumulator
						SAry = new string[18];
						for (int Idx1 = 0; Idx1 < SAry.Length; Idx1++)
						{
							SAry[Idx1] = string.Empty;
						}

					} //end department while loop
				}
			}
			catch (SMB.ReportManager.CustomErrorException ex)
			{
				Log.Exception(ex, "", "");
				throw ex;
			}
			catch (SMB.ReportManager.NoRecordsFoundException ex)
			{
				Log.Exception(ex, "", "");
				throw ex;
			}
			catch (Exception ex)
			{
				Log.Exception(ex, "", "");
				throw new SMB.ReportManager.CustomErrorException("Error in Rpt02030041. " + ex.Message);
			}
		}

		/// <summary>
		/// This overload runs the report with no drill-down controller.
		/// </summary>
		public static void Rpt02040061(string[] RptLns)
		{
			Rpt02040061(RptLns, null);
		}
	}
}
