/*
 * Builds a comparative income statement for each selected department, one report per department
 * with current-range and year-to-date columns. The department list is read from the dptmnt table
 * into a select file, and sub-account balances are loaded once and shared by every department. For
 * each department, the code first sums category totals, with category 11 giving the income used as
 * the percentage base. It then prints one section per account type with detail rows, percentages
 * and drill-down links, prints the section totals, and clears the accumulators before moving to
 * the next department.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace ZalriRix.Reporting
{

    using ZalriRix.StringUtilities;
    using ZalriRix.ReportManager;
    using ZalriRix.NumberUtilities;
    using ZalriRix.PrintingUtilities;
    using ZalriRix.PathUtilities;
    using ZalriRix.FileUtilities;
    using ZalriRix.DateUtilities;
    using ZalriRix.DB;
    using ZalriRix.DrillDown;

	public partial class AccountingReports
	{
		#region

		/// <summary>
		/// Produces one income statement per department record, using either the user's period
		/// criteria or, in drill-down mode, values parsed from the incoming where clause.
		/// Cancellation is checked through PrintingStopLight before the department loop and on each
		/// pass of it.
		/// </summary>
		public static void Rpt02030051(string[] RptLns, ZalriRix.DrillDown.Controller drillDownController)
		{
			int[] StrAry = new int[3];
			string[] StrVal = new string[3];
			string[] TmpStrAry = new string[3];
			
			// Indexed by account category code; only slots 11 to 17 are filled, so the array needs
			// 18 elements.
			decimal[] PriYtdBalAmt = new decimal[18];
			decimal[] PriBalAmt = new decimal[18];
            // Filled by Populate_Account_Type_Array; this report reads only indexes 1 to 7 as the
            // account types of its sections.
            int[] ActTypAry = new int[(1 + 16)];
			bool ProcCk = false;
            // Detail row values in slots 1 to 5: name, period amount, period percent, year-to-date
            // amount, year-to-date percent.
            string[] TmpAccAry = new string[(1 + 20)];
            string[] RevExpDscAry = new string[2];
			string SrcWhr = string.Empty;
			int FstPerInd = 0;
			int LstPerInd = 0;
			string RptStr = string.Empty;
			string TmpStr = string.Empty;
			int StrCnt = 0;
			string AllStr = string.Empty;
            int FldCnt = 0;
            int QryFldCnt = 0;
			string FldStr = string.Empty;
			int WrkCnt = 0;
			string DeptSqlStr = string.Empty;
			int ReadCnt = 0;
            string WrkPth = string.Empty;
            string WrkStr = string.Empty;
            int QryFleNum = 0;
            string SelDbFle = string.Empty;			
			int Cnt = 0;
			decimal PriLstBalAmt = 0;
			int RcdCnt = 0;
			decimal DepNum = 0;
			int ActCatCde = 0;
            decimal DbtAmt = 0;
			int TmpOutCnt = 0;
			decimal TSALY = 0;
			decimal TSALPY = 0;
			int SelCnt = 0;
			decimal TmpAmt = 0;
			int OrpCnt = 0;
			int DtlRowCnt = 0;

            string DrllDownFldStr = string.Empty;
            string DrllDownClause = string.Empty;

			// Stored in the shared static field so the drill-down calls below can attach links to
			// the printed cells.
			mDrillDownController = drillDownController;
			mDrillReportRPF = "02040051.RPF";

			string[] YtdPtrStrAry = new string[18];
			string[] PrdPtrStrAry = new string[18];
			string PriAmtPtrStr = string.Empty;
			string YtdAmtPtrStr = string.Empty;

			for (int CtrPos = 0; CtrPos < YtdPtrStrAry.Length; CtrPos++)
			{
				YtdPtrStrAry[CtrPos] = string.Empty;
				PrdPtrStrAry[CtrPos] = string.Empty;
			}

			try
			{
				// make sure we have our header and report string
				// built in case of preview
				RptStr = ZalriRix.ReportManager.GlobalValues.RptHdr;
				TmpStr = ZalriRix.ReportManager.GlobalValues.RptHdr;
				while (TmpStr.Length > 0)
				{
					// Adds a numeric value taken from each header line to OrpCnt; the next call
					// consumes the rest of the line, so the loop ends once the header text is used
					// up.
					OrpCnt = (int)(OrpCnt + ZalriRix.StringUtilities.MBString.Str_Num_Val(ZalriRix.StringUtilities.MBString.Str_Nxt_Str(3, ref TmpStr, "\t")));
					ZalriRix.StringUtilities.MBString.Str_Nxt_Str(2, ref TmpStr, ZalriRix.ReportManager.GlobalValues.CrtLnf);
				};

				// Saved so that OrpCnt can be restored to the header-only count at the start of
				// each department.
				SelCnt = OrpCnt;

				int PriPerInd = 0;
				int PriYrInd = 0;
                // Normal run: check the period selection, read the from and to period/year, and
                // stop unless both fall in the same year.
                if (!DDManager.IsDrillDownInEffect())
                {
                    if (ZalriRix.ReportManager.StandardReports.Rpt_Vfy_Prd(0) != 0)
                    {
                        return;
                    }

                    // Verify single year option
                    ZalriRix.ReportManager.ReportUtilities.GetPeriodAndYearFromCriteria(ZalriRix.ReportManager.ReportObjects.PeriodYearSelection1, out FstPerInd, out PriPerInd);
                    ZalriRix.ReportManager.ReportUtilities.GetPeriodAndYearFromCriteria(ZalriRix.ReportManager.ReportObjects.PeriodYearSelection2, out LstPerInd, out PriYrInd);

                    if (!ZalriRix.ReportManager.StandardReports.IsReportSingleYearSelectionCriteria(PriPerInd, PriYrInd))
                    {
                        return;
                    }

                    ZalriRix.ReportManager.ReportUtilities.Rpt_Whr_Rpt("dptmnt.recnum", ref DeptSqlStr);
                }
                else
                {
                    //For drilldown purposes set up some default parameters
                    string DrillDownWhereClause = ZalriRix.ReportManager.GlobalValues.RepWhr;

                    // Period and year
                    if (DrillDownWhereClause.ToUpper().IndexOf("AND") >= 0)
                    {
                        // Skips past "BETWEEN " (seven letters and a space) so the text begins at
                        // the from value of a clause such as "Between X And Y".
                        string YrPerFrmLstCk = DrillDownWhereClause.Substring(DrillDownWhereClause.ToUpper().IndexOf("BETWEEN") + 8);
                        YrPerFrmLstCk = YrPerFrmLstCk.Substring(0, YrPerFrmLstCk.ToUpper().IndexOf("AND"));
                        ZalriRix.ReportManager.ReportUtilities.GetPeriodAndYearFromCriteria(YrPerFrmLstCk, out FstPerInd, out PriPerInd);
                        ZalriRix.ReportManager.ReportObjects.PeriodYearSelection1 =
                            ZalriRix.ReportManager.ReportUtilities.SetPeriodYearSelection(FstPerInd, PriPerInd);
                        // Starts after the first AND, which is the one inside the BETWEEN; the to
                        // value runs up to the next AND, if there is one.
                        string YrPerToLstCk = DrillDownWhereClause.Substring(DrillDownWhereClause.ToUpper().IndexOf("AND") + 3);
                        if (YrPerToLstCk.ToUpper().Contains("AND"))
                        {
                            YrPerToLstCk = YrPerToLstCk.Substring(0, YrPerToLstCk.ToUpper().IndexOf("AND"));
                        }
                        ZalriRix.ReportManager.ReportUtilities.GetPeriodAndYearFromCriteria(YrPerToLstCk, out LstPerInd, out PriYrInd);
                        ZalriRix.ReportManager.ReportObjects.PeriodYearSelection2 =
                            ZalriRix.ReportManager.ReportUtilities.SetPeriodYearSelection(LstPerInd, PriYrInd);
                    }
                    else
                    {
                        // With no range in the clause, the current fiscal year is used with
                        // periods 1 through 12.
                        PriPerInd = ZalriRix.ReportManager.ReportUtilities.GetCurrentFiscalYear();
                        PriYrInd = PriPerInd;
                        FstPerInd = 1;
                        LstPerInd = 12;
                        ZalriRix.ReportManager.ReportObjects.PeriodYearSelection1 = ZalriRix.ReportManager.ReportUtilities.SetPeriodYearSelection(1);
                        ZalriRix.ReportManager.ReportObjects.PeriodYearSelection2 = ZalriRix.ReportManager.ReportUtilities.SetPeriodYearSelection(12);
                    }

                    // Department
                    if (DrillDownWhereClause.ToUpper().IndexOf("DPTMNT.RECNUM") >= 0)
                    {
                        // The department filter is the rest of the clause from the department
                        // column onward, keeping an opening parenthesis when one is present.
                        if (DrillDownWhereClause.ToUpper().IndexOf("(DPTMNT.RECNUM") >= 0)
                        {
                            DeptSqlStr = DrillDownWhereClause.Substring(DrillDownWhereClause.ToUpper().IndexOf("(DPTMNT.RECNUM"));
                        }
                        else
                        {
                            DeptSqlStr = DrillDownWhereClause.Substring(DrillDownWhereClause.ToUpper().IndexOf("DPTMNT.RECNUM"));
                        }
                    }

                    // In drill-down mode this forces account numbers into the name column and
                    // makes account names drillable.
                    ZalriRix.ReportManager.GlobalValues.RptCk1 = 1;
                }

				// RptCk2 of 0 sets the flag passed to Format_Dollar; any other value turns on
				// dollar rounding, and a value of 1 also rounds amounts below.
				if (ZalriRix.ReportManager.GlobalValues.RptCk2 == 0)
				{
					ProcCk = true;
				}
				else
				{
					ZalriRix.ReportManager.ReportUtilities.SetDollarRounding(true);
				}

                // Period 1 of the report year, used as the start of the year-to-date drill-down
                // range.
                string StrYr01PerEnd = ZalriRix.ReportManager.ReportUtilities.SetPeriodYearSelection(1, PriPerInd);
                ZalriRix.ReportManager.GlobalValues.RptSql = "Select dptmnt.recnum,dptmnt.dptnme From dptmnt";
                if (DeptSqlStr != "")
                {
                    ZalriRix.ReportManager.GlobalValues.RptSql = ZalriRix.ReportManager.GlobalValues.RptSql + " Where " + DeptSqlStr;
                }
				ZalriRix.ReportManager.GlobalValues.RptSql = ZalriRix.ReportManager.GlobalValues.RptSql + " Order By recnum";
				// Call get select string.
				AllStr = ZalriRix.ReportManager.GlobalValues.AllFld;
				AllStr = AllStr + ",lgrsub.ctract,lgract.acttyp,lgract.shtnme";
				FldStr = ZalriRix.ReportManager.StandardReports.Rpt_Fld_Clc();
				SrcWhr = ZalriRix.ReportManager.StandardReports.Rpt_Whr_Fld();
				AllStr = AllStr + FldStr + SrcWhr;

				// The assembled field list is checked first; a result of -1 stops printing before
				// any data is read.
				if (ZalriRix.ReportManager.StandardReports.Rpt_Chk_Scr(ref AllStr) == -1)
				{
					PrintingStopLight.IsRed = true;
					return;
				}

				// Balances are loaded once for all departments and then looked up per account by
				// AccumulateSubAccountEndingBalance.
				List<LedgerSubBalance> subBalances = PopulateSubBalList(DeptSqlStr, PriPerInd, PriYrInd, true);
				if (PrintingStopLight.IsRed)
				{
					return;				
				}

                // Writes the department query result to a select file; WrkPth comes back
                // comma-separated, so its comma count plus one gives the field count.
                ReadCnt = CBFunctions.Dbs_Qry_Fil("T", QryFleNum, DataFunctions.GetDataPath(), ref WrkStr, ref ZalriRix.ReportManager.GlobalValues.RptSql, ref WrkPth, ref SelDbFle);
				FldCnt = ZalriRix.StringUtilities.MBString.Str_Ins_Cnt(WrkPth, ",") + 1;
                // One extra element because fields are read from index 1 on: [1] is the department
                // number and [2] is its name.
                string[] FldAry = new string[FldCnt + 1];
				if (ReadCnt == 0)
				{
					// The empty select file is deleted before raising the no-records exception.
					ZalriRix.FileUtilities.MBFile.Fil_Kil_Fle(SelDbFle);
					PrintingStopLight.IsRed = true;
					throw new ZalriRix.ReportManager.NoRecordsFoundException();
				}

				RcdCnt = DataFunctions.Dbs_Fst_Fil(SelDbFle, out StrCnt, FldAry);

				while (RcdCnt != 0)
				{
					// Keeps the UI responsive during long runs so a cancel can set the stop light.
					System.Windows.Forms.Application.DoEvents();

					if (PrintingStopLight.IsRed)
					{
						return;
					}

					// Each department restarts from the bare header and its header line count.
					RptStr = ZalriRix.ReportManager.GlobalValues.RptHdr;
					OrpCnt = SelCnt;
					DepNum = ZalriRix.StringUtilities.MBString.Str_Num_Val(FldAry[1]);
					ZalriRix.ReportManager.GlobalValues.RepSel = FldAry[2].Trim() + " Income Statement";
					// RepSel is passed by reference so the period text can be added to the
					// department title.
					Income_Statement_Reporting_Period(FstPerInd, LstPerInd, PriPerInd, PriYrInd, ref ZalriRix.ReportManager.GlobalValues.RepSel);

					// process each section of the report
					for (Cnt = 11; Cnt <= 17; Cnt++)
					{
						WrkStr = "lgrsub.ctract,lgract.acttyp";
						StrVal = new string[3];
						StrAry = new int[3];
						TmpStrAry = new string[3];
						// The same subsidiary account query runs once for each category 11 to 17,
						// and each pass adds only accounts whose type matches the current code.
						WrkPth = "Select " + WrkStr + " from lgrsub,lgract,lgrsub inner join lgract on lgrsub.ctract = lgract.recnum where lgrsub.recnum = " + DepNum + " And lgract.subact = 2 Order by lgrsub.ctract";
						ReadCnt = CBFunctions.Dbs_Opn_Qry(QryFleNum, DataFunctions.GetDataPath(), WrkPth, StrVal, ref WrkStr, ref QryFldCnt, ref StrAry, ref TmpStrAry, ref WrkCnt);
						while (ReadCnt != 0)
						{
							// check for the proper categories
							ActCatCde = (int)ZalriRix.StringUtilities.MBString.Str_Num_Val(StrVal[2]);
							if (ActCatCde == Cnt)
							{
								// fill the cumulative totals
								TmpAmt = 0;
								DbtAmt = 0;
								// Field 1 is lgrsub.ctract, the account number used as the balance
								// lookup key.
								PriLstBalAmt = ZalriRix.StringUtilities.MBString.Str_Num_Val(StrVal[1]);

								TmpAmt = AccumulateSubAccountEndingBalance(subBalances,
									PriLstBalAmt, DepNum, FstPerInd, LstPerInd, PriPerInd, PriYrInd);
								// The year-to-date figure uses the same end period but starts at
								// period 1; TmpAmt covers only the selected range.
								DbtAmt = AccumulateSubAccountEndingBalance(subBalances,
									PriLstBalAmt, DepNum, 1, LstPerInd, PriPerInd, PriYrInd);



								if (ZalriRix.ReportManager.GlobalValues.RptCk2 == 1)
								{
									// Whole-dollar rounding happens before accumulation, so totals
									// equal the sum of the rounded rows.
									TmpAmt = ZalriRix.NumberUtilities.MBNumber.Rnd_Num(TmpAmt, 0);
									DbtAmt = ZalriRix.NumberUtilities.MBNumber.Rnd_Num(DbtAmt, 0);
								}
								PriBalAmt[Cnt] = PriBalAmt[Cnt] + TmpAmt;
								PriYtdBalAmt[Cnt] = PriYtdBalAmt[Cnt] + DbtAmt;
							}

							ReadCnt = CBFunctions.Dbs_Nxt_Qry(QryFleNum, StrVal, WrkStr, QryFldCnt, StrAry, TmpStrAry);
						};

						//  close query file
						ReadCnt = CBFunctions.Dbs_Cls_Qry(ref QryFldCnt, TmpStrAry);

					}

					// get total income - calc it since it's an internal control account

					TSALY = PriBalAmt[11];
					TSALPY = PriYtdBalAmt[11];

					Populate_Account_Type_Array(ActTypAry);

					for (Cnt = 1; Cnt <= 7; Cnt++)
					{
						// Get category description
						RevExpDscAry[1] = Get_Account_Type_Description(ActTypAry[Cnt]);

						// Loop through all transactions and print
						WrkStr = "lgract.recnum,lgract.shtnme,lgrsub.ctract";
						// Selects this section's accounts: [1] account number, [2] short name, [3]
						// subsidiary control account.
						WrkPth = "Select " + WrkStr + " from lgrsub,lgract,lgrsub inner join lgract on lgrsub.ctract = lgract.recnum where lgrsub.recnum = " + DepNum + " And lgract.acttyp = " + ActTypAry[Cnt] + " And lgract.subact = 2 Order by lgrsub.ctract";
						StrVal = new string[4];
						StrAry = new int[3];
						TmpStrAry = new string[3];
						ReadCnt = CBFunctions.Dbs_Opn_Qry(QryFleNum, DataFunctions.GetDataPath(), WrkPth, StrVal, ref WrkStr, ref QryFldCnt, ref StrAry, ref TmpStrAry, ref WrkCnt);
						TmpOutCnt = 0;
						while (ReadCnt != 0)
						{
							// accumulate acccounts in a loop

							TmpAmt = new decimal(0);
							DbtAmt = new decimal(0);
							PriLstBalAmt = ZalriRix.StringUtilities.MBString.Str_Num_Val(StrVal[1]);
							TmpAmt = AccumulateSubAccountEndingBalance(subBalances,
								PriLstBalAmt, DepNum, FstPerInd, LstPerInd, PriPerInd, PriYrInd);
							DbtAmt = AccumulateSubAccountEndingBalance(subBalances,
								PriLstBalAmt, DepNum, 1, LstPerInd, PriPerInd, PriYrInd);

							if (ZalriRix.ReportManager.GlobalValues.RptCk2 == 1)
							{
								TmpAmt = ZalriRix.NumberUtilities.MBNumber.Rnd_Num(TmpAmt, 0);
								DbtAmt = ZalriRix.NumberUtilities.MBNumber.Rnd_Num(DbtAmt, 0);
							}

							// Skips accounts whose two amounts are both below 0.005 in absolute
							// value, so rows that would print as zero cents are left out. For
							// example, 0.004 and -0.001 are skipped, but 0.005 prints.
							if (System.Math.Abs(DbtAmt) >= new decimal(5, 0, 0, false, 3) || System.Math.Abs(TmpAmt) >= new decimal(5, 0, 0, false, 3))
							{

								if (ZalriRix.ReportManager.GlobalValues.RptCk1 == 1)
								{
									TmpAccAry[1] = StrVal[1] + "  " + StrVal[2];
								}
								else
								{
									TmpAccAry[1] = StrVal[2];
								}

								TmpAccAry[2] = Format_Dollar(TmpAmt, ProcCk, false);
								// The percentage is only computed when the income base exceeds 1
								// in absolute value, which also avoids division by zero. For
								// example, 2500 against income of 10000 gives 25.00.
								if (System.Math.Abs(TSALY) > new decimal(1))
								{
									TmpAccAry[3] = ZalriRix.StringUtilities.MBString.Str_Fmt_Cur(new decimal(100) * TmpAmt / TSALY);
								}
								else
								{
									TmpAccAry[3] = "0.00";
								}
								TmpAccAry[4] = Format_Dollar(DbtAmt, ProcCk, false);
								if (System.Math.Abs(TSALPY) > new decimal(1))
								{
									TmpAccAry[5] = ZalriRix.StringUtilities.MBString.Str_Fmt_Cur(new decimal(100) * DbtAmt / TSALPY);
								}
								else
								{
									TmpAccAry[5] = "0.00";
								}

								// The section header prints only when the first qualifying row
								// appears, so sections with no rows have no heading; -1 marks it
								// as printed.
								if (TmpOutCnt == 0)
								{
									// print out the header
									ZalriRix.ReportManager.ReportUtilities.Rpt_Wid_Orp("1,2", RptLns, ZalriRix.ReportManager.GlobalValues.RptHdr, ref RptStr, ref OrpCnt);
									ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str("lgract*acttyp", RptLns[1], RevExpDscAry, ref RptStr, ref OrpCnt, ref ZalriRix.ReportManager.GlobalValues.RptHdr, PageObject.eRowType.Header);
									TmpOutCnt = -1;
								}


								string RptCde = string.Empty;
								string RptCdePri = ZalriRix.ReportManager.GlobalValues.CHR167 + "lgract*prdamt" + ZalriRix.ReportManager.GlobalValues.CHR167;
								string RptCdeYtd = ZalriRix.ReportManager.GlobalValues.CHR167 + "lgract*ytdamt" + ZalriRix.ReportManager.GlobalValues.CHR167;
								// Builds cell formulas for the percent columns, with CHR164
								// between field and formula and CHR177 between entries. The
								// pointer strings start empty and change only through the totals
								// call below; they are not cleared between departments.
								if (PriAmtPtrStr.Length > 0)
								{
									RptCde = "lgract*prdprc" + ZalriRix.ReportManager.GlobalValues.CHR164 + "IF(" + PriAmtPtrStr + ">1,ROUND((100*" + RptCdePri + ")/" + PriAmtPtrStr + ",2),0)";
								}

								if (YtdAmtPtrStr.Length > 0)
								{
									RptCde = RptCde + ZalriRix.ReportManager.GlobalValues.CHR177 + "lgract*ytdprc" + ZalriRix.ReportManager.GlobalValues.CHR164 + "IF(" + YtdAmtPtrStr + ">1,ROUND((100*" + RptCdeYtd + ")/" + YtdAmtPtrStr + ",2),0)";
								}



								ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str("lgract*actnme,lgract*prdamt,lgract*prdprc,lgract*ytdamt,lgract*ytdprc",
									RptLns[2], TmpAccAry, ref RptStr, ref OrpCnt, ref ZalriRix.ReportManager.GlobalValues.RptHdr, "lgract*prdamt,lgract*prdprc,lgract*ytdamt,lgract*ytdprc",
									RptCde);

								// Takes the detail rows just added so the drill-down calls below
								// can attach links to those cells.
								string DtlRptStr = ZalriRix.ReportManager.ReportUtilities.GetBottomDetailRows(RptLns[2] + ZalriRix.ReportManager.GlobalValues.CrtLnf, RptStr, ref DtlRowCnt);

								if (ZalriRix.ReportManager.GlobalValues.RptCk1 == 1)
								{
									// The account name cell gets a link keyed by account number,
									// only when account numbers are shown.
									ZalriRix.ReportManager.ReportUtilities.CodedReportMiracleWorker(RptLns[2], DtlRptStr, mDrillDownController, ref DtlRowCnt, "lgract.recnum", "lgract*actnme", "", "", true, 
                                        ZalriRix.StringUtilities.MBString.Str_Num_Val(StrVal[1]).ToString());
                                }
                                DrllDownFldStr = "";
                                // Period amount link: transactions between the two selected
                                // periods for this department and control account, opened with the
                                // report file in mDrillReportRPF.
                                DrllDownClause = "lgrtrn.actprd Between " + ZalriRix.ReportManager.ReportObjects.PeriodYearSelection1 + " And " + ZalriRix.ReportManager.ReportObjects.PeriodYearSelection2 +
                                                           " And lgrsub.recnum = " + DepNum + " And lgrsub.ctract = " + ZalriRix.StringUtilities.MBString.Str_Num_Val(StrVal[3]);                                
                                ZalriRix.ReportManager.ReportUtilities.CodedReportMiracleWorker(RptLns[2], DtlRptStr, mDrillDownController, ref DtlRowCnt, DrllDownFldStr, 
                                    "lgract*prdamt", mDrillReportRPF, DrllDownClause, true, ZalriRix.StringUtilities.MBString.Str_Num_Val(StrVal[3]).ToString());
                                DrllDownFldStr = "";
                                // Year-to-date link: the same filter, but starting at period 1 of
                                // the report year.
                                DrllDownClause = "lgrtrn.actprd Between " + StrYr01PerEnd + " And " + ZalriRix.ReportManager.ReportObjects.PeriodYearSelection2 +
                                                           " And lgrsub.recnum = " + DepNum + " And lgrsub.ctract = " + ZalriRix.StringUtilities.MBString.Str_Num_Val(StrVal[3]);                                
                                ZalriRix.ReportManager.ReportUtilities.CodedReportMiracleWorker(RptLns[2], DtlRptStr, mDrillDownController, ref DtlRowCnt, DrllDownFldStr,
                                    "lgract*ytdamt", mDrillReportRPF, DrllDownClause, true, ZalriRix.StringUtilities.MBString.Str_Num_Val(StrVal[3]).ToString());
                            }

							ReadCnt = CBFunctions.Dbs_Nxt_Qry(QryFleNum, StrVal, WrkStr, QryFldCnt, StrAry, TmpStrAry);
						};

						// Each query is closed before the next section opens one.
						ReadCnt = CBFunctions.Dbs_Cls_Qry(ref QryFldCnt, TmpStrAry);
						// total activity

						Print_Comparitive_Income_Statement_Totals(PriBalAmt, PriYtdBalAmt, ActTypAry[Cnt], 1, RevExpDscAry, ProcCk, TSALY, TSALPY, RptLns, ZalriRix.ReportManager.GlobalValues.RptHdr, ref RptStr, ref OrpCnt, PrdPtrStrAry, YtdPtrStrAry, ref PriAmtPtrStr, ref YtdAmtPtrStr);

					}

					ZalriRix.ReportManager.ReportUtilities.Rpt_End_Rpt(ref RptStr);

					// New arrays are created so each department's totals start from zero.
					PriBalAmt = new decimal[18];
					PriYtdBalAmt = new decimal[18];

					PrdPtrStrAry = new string[18];
					YtdPtrStrAry = new string[18];
					for (int CtrPos = 0; CtrPos < YtdPtrStrAry.Length; CtrPos++)
					{
						PrdPtrStrAry[CtrPos] = string.Empty;
						YtdPtrStrAry[CtrPos] = string.Empty;
					}

					// Moves to the next department record; the loop ends when none remain.
					RcdCnt = DataFunctions.Dbs_Nxt_Fil(SelDbFle, StrCnt, ref FldAry);
				};
			}
			catch (ZalriRix.ReportManager.CustomErrorException ae)
			{
				// Known report exceptions are rethrown with the same type so callers can tell them
				// apart.
				throw ae;
			}
			catch (ZalriRix.ReportManager.NoRecordsFoundException aaa)
			{
				throw aaa;
			}
			catch (Exception ae)
			{
				// Any other failure is wrapped with the method name added to the message.
				throw new ZalriRix.ReportManager.CustomErrorException("Error in Rpt02030051. " + ae.Message);
			}
		}


        /// <summary>
        /// Forwards to the two-argument overload with null as the second argument.
        /// </summary>
        public static void Rpt02030041(string[] RptLns)
        {
            Rpt02030041(RptLns, null);
        }
		#endregion


	}

}
