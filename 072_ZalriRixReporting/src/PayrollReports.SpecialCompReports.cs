/*
 * Builds a compensation report for one state from posted payroll records. It first loads every
 * wkrcmp code number into iRec, then writes the matching payroll records to a temporary file. For
 * each record it sums gross and subject wages per code from the record's tmcdln lines, keeping
 * only codes whose wkrcmp tax state equals strState. These per-record sums (ptd4–ptd6) feed
 * per-code running totals (ptd1–ptd3), and slot 0 of those arrays holds the grand totals. When
 * GlobalValues.RptCk1 is 0 each record also prints detail rows, while the per-code summary and
 * final totals always print; strSav and lRts are passed by reference through every ReportUtilities
 * call up to Rpt_End_Rpt.
 */
using System;
using System.Windows.Forms;
using ZalriRix.ReportManager;
using ZalriRix.DB;
using ZalriRix.DrillDown;
using ZalriRix.StringUtilities;
using ZalriRix.NumberUtilities;
using ZalriRix.FileUtilities;
using ZalriRix.PrintingUtilities;

namespace ZalriRix.Reporting
{
	public partial class PayrollReports
	{


		#region Special Comp Report

		/// <summary>
		/// RptLns must supply line templates at indexes 1 to 13. strState must be upper case,
		/// because it is compared with the upper-cased wkrcmp.taxste. Most failures set
		/// PrintingStopLight.IsRed and throw; a failed field check and a cancel only return.
		/// </summary>
		private static void Special_Comp_Reports(string[] RptLns, string strState, Controller Controller)
		{

			string strKy1, strKy2, wrkk, strSel;

			int j, k = 0, lRts = 0, lRec, lCtr, lKy1;

			string strFld, strWhr, strTot = "";

			int i;
			int lP2 = 0;

			string strFst, strCma, strLst;

			string strSav;
			string strOut, strOutR;
			string strXClc, strXOut;

			decimal ch3 = 0, ch4 = 0, ch5, ch6_2;

			string strAmt2;
			int icmnum, iRctr = 0, iCmpIdx;
			decimal lREmp, lRChk, lRCde, lRJob;

			decimal dlRJob, dlRCde, dlCdeBeg, dlCdeEnd;

			string strWrkSt = "";

			int bFound;

			string wrkBasRte = "";

			decimal dFedRte, dModRte, dModRte2;

			string[] xWRow = new string[11];

			int xRow = 0;

			string strHld;

			decimal decLkA;

			string tmpFilePath = "";

			mController = Controller;

			try
			{

				// Selection index 4 is the job range and index 5 the cost-code range. A range
				// whose two bounds are both zero applies no filter.
				dlRJob = MBString.Str_Num_Val(ReportObjects.Selection1[4]);
				dlRCde = MBString.Str_Num_Val(ReportObjects.Selection2[4]);

				// A lone lower job bound becomes a one-value range: Selection1 of 100 with no
				// upper bound filters jobs 100 to 100. From here on dlRCde holds the upper job
				// bound, not a cost code.
				if (dlRJob > 0 && dlRCde == 0)
				{
					dlRCde = dlRJob;

				}
				else
				{
					if (ReportObjects.WhereType[4] != "Between" && ReportObjects.Selection1[4].Length > 0)
					{
						PrintingStopLight.IsRed = true;
						throw new CustomErrorException("The Job must be set to 'Between'");
					}
				}

				// The cost code has no single-value fallback, so any filled-in cost code that is
				// not a Between range is rejected.
				if (ReportObjects.WhereType[5] != "Between" && ReportObjects.Selection1[5].Length > 0)
				{
					PrintingStopLight.IsRed = true;
					throw new CustomErrorException("The Cost Code must be set to 'Between'");
				}




				// wkrcmp is read twice. The first pass only counts rows so the arrays can be
				// sized, and the second stores each code number.
				strFld = "wkrcmp.recnum";
				strWhr = "Select " + strFld + " from wkrcmp";

				string[] arrServerAndDatabaseNo = new string[2];
				int[] arrFieldNoType = new int[11];
				string[] arrValues = new string[11];

				j = CBFunctions.Dbs_Opn_Qry(0, DataFunctions.GetDataPath(), strWhr, arrServerAndDatabaseNo, ref strFld, ref k, ref arrFieldNoType, ref arrValues, ref lP2);
				while (j != 0)
				{
					iRctr++;
					j = CBFunctions.Dbs_Nxt_Qry(0, arrServerAndDatabaseNo, strFld, k, arrFieldNoType, arrValues);
				}
				j = CBFunctions.Dbs_Cls_Qry(ref k, arrValues);

				// The arrays are 1-based, with iRctr+1 slots so positions 1..iRctr match the code
				// rows. Slot 0 of ptd1–ptd3 collects grand totals.
				int[] iRec = new int[iRctr + 1];
				decimal[] ptd1 = new decimal[iRctr + 1];
				decimal[] ptd2 = new decimal[iRctr + 1];
				decimal[] ptd3 = new decimal[iRctr + 1];
				decimal[] ptd4 = new decimal[iRctr + 1];
				decimal[] ptd5 = new decimal[iRctr + 1];
				decimal[] ptd6 = new decimal[iRctr + 1];

				iRctr = 0;
				arrServerAndDatabaseNo = new string[2];
				arrFieldNoType = new int[11];
				arrValues = new string[11];
				j = CBFunctions.Dbs_Opn_Qry(0, DataFunctions.GetDataPath(), strWhr, arrServerAndDatabaseNo, ref strFld, ref k, ref arrFieldNoType, ref arrValues, ref lP2);
				while (j != 0)
				{
					iRctr++;
					// The code stored at iRec[i] owns slot i in every ptd array.
					iRec[iRctr] = (int)MBString.Str_Num_Val(arrServerAndDatabaseNo[1]);
					j = CBFunctions.Dbs_Nxt_Qry(0, arrServerAndDatabaseNo, strFld, k, arrFieldNoType, arrValues);
				} //  ' use arrServerAndDatabaseNo because it is the first int string array
				j = CBFunctions.Dbs_Cls_Qry(ref k, arrValues);





				GlobalValues.RptHdr = GlobalValues.ResetReportHdr;
				strSav = GlobalValues.RptHdr;
				strOutR = GlobalValues.RptHdr;

				// Each pass adds one tab-delimited numeric value from the header to lRts, then
				// skips past the next line break, until the header text is used up.
				while (strOutR.Length > 0)
				{

					lRts = (int)(lRts + MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref strOutR, "\t")));
					MBString.Str_Nxt_Str(2, ref strOutR, GlobalValues.CrtLnf); //we want to move the pointer down

				}

				strKy1 = "payrec.empnum,payrec.recnum,payrec.chknum,payrec.payprd,payrec.taxste,payrec.salary,payrec.grspay";

				// RepSel is saved and put back around Rpt_Whr_Rpt, so any change that call makes
				// to it does not carry into later reports.
				strSel = GlobalValues.RepSel;
				ReportUtilities.Rpt_Whr_Rpt("payrec.empnum,payrec.payprd,payrec.chkdte", ref strWrkSt);

				GlobalValues.RepSel = strSel;




				// Only statuses 2 and 3 are read, and pay type 5 is excluded. Ordering by employee
				// and record keeps each employee's checks together in the output.
				if (strWrkSt.Length == 0)
				{
					GlobalValues.RptSql = "Select " + strKy1 + " from payrec" + " Where payrec.status Between 2 and 3" + " And payrec.paytyp <> 5" + " Order By payrec.empnum, payrec.recnum";

				}
				else
				{
					GlobalValues.RptSql = "Select " + strKy1 + " from payrec" + " Where payrec.status Between 2 and 3" + " And payrec.paytyp <> 5" + " And " + strWrkSt + " Order By payrec.empnum, payrec.recnum";

				}



				strKy2 = "payrec.empnum,payrec.recnum,payrec.chknum,payrec.payprd,payrec.status,payrec.taxste,payrec.salary,payrec.grspay";
				strKy2 = strKy2 + ",wkrcmp.recnum,payded.maxtyp,payded.taxste";
				strKy2 = strKy2 + ",tmcdln.cmpcde,tmcdln.jobnum,tmcdln.cmpgrs,tmcdln.cmpwge";
				strKy2 = strKy2 + ",wkrcmp.taxste,employ.wrkcmp,employ.fstnme,employ.midini,employ.lstnme,wkrcmp.cdenme,wkrcmp.expmod,wkrcmp.addmod";

				strFld = StandardReports.Rpt_Fld_Clc();
				strWhr = StandardReports.Rpt_Whr_Fld();

				strKy2 = strKy2 + strFld + strWhr;

				// strKy2 lists the columns the layout may use, plus any calculated and where
				// fields. A -1 from the check ends the report without an exception.
				if (StandardReports.Rpt_Chk_Scr(ref strKy2) == -1)
				{
					PrintingStopLight.IsRed = true;
					return;
				}

				dlCdeBeg = MBString.Str_Num_Val(ReportObjects.Selection1[5]);
				dlCdeEnd = MBString.Str_Num_Val(ReportObjects.Selection2[5]);

				// The payroll query results are written to a temporary file whose path comes back
				// in strTot. lRec is zero when nothing matched.
				lRec = CBFunctions.Dbs_Qry_Fil("T", 0, DataFunctions.GetDataPath(), ref tmpFilePath, ref GlobalValues.RptSql, ref strKy1, ref strTot);

				// One column per comma plus one: the seven fields of strKy1 give an array of
				// eight, filled from index 1.
				lKy1 = MBString.Str_Ins_Cnt(strKy1, ",") + 1;

				string[] lkDgv = new string[lKy1 + 1];


				// The empty temporary file is deleted before the no-records exception is raised.
				if (lRec == 0)
				{
					MBFile.Fil_Kil_Fle(strTot);
					PrintingStopLight.IsRed = true;
					throw new NoRecordsFoundException();
				}



				lRec = DataFunctions.Dbs_Fst_Fil(strTot, out lCtr, lkDgv);

				while (lRec != 0)
				{

					// DoEvents keeps the form responsive, and a red stop light set meanwhile
					// cancels the report.
					Application.DoEvents();

					if (PrintingStopLight.IsRed)
					{
						return;
					}


					// Indexes follow strKy1: [1] is empnum, [2] is payrec.recnum, which is the key
					// used to find the tmcdln lines, and [5] is taxste.
					lREmp = MBString.Str_Num_Val(lkDgv[1]);
					lRChk = MBString.Str_Num_Val(lkDgv[2]);
					strWrkSt = lkDgv[5].Trim().ToUpper();

					decLkA = 0;

					// Go get the right rate

					strFld = "tmcdln.cmpcde,tmcdln.jobnum,tmcdln.cmpgrs,tmcdln.cmpwge";
					strWhr = "Select " + strFld + " from tmcdLn Where recnum = " + lRChk.ToString();

					arrServerAndDatabaseNo = new string[5];
					arrFieldNoType = new int[11];
					arrValues = new string[11];
					j = CBFunctions.Dbs_Opn_Qry(0, DataFunctions.GetDataPath(), strWhr, arrServerAndDatabaseNo, ref strFld, ref k, ref arrFieldNoType, ref arrValues, ref lP2);
					j = CBFunctions.Dbs_Cls_Qry(ref k, arrValues);

					bFound = 0;

					// The per-record accumulators are cleared for each payroll record. ptd1–ptd3
					// are not cleared, so they keep running totals.
					ptd5 = new decimal[iRctr + 1];
					ptd4 = new decimal[iRctr + 1];
					ptd6 = new decimal[iRctr + 1];

					arrServerAndDatabaseNo = new string[5];
					arrFieldNoType = new int[11];
					arrValues = new string[11];
					// Each row holds [1] cmpcde, [2] jobnum, [3] cmpgrs and [4] cmpwge.
					j = CBFunctions.Dbs_Opn_Qry(0, DataFunctions.GetDataPath(), strWhr, arrServerAndDatabaseNo, ref strFld, ref k, ref arrFieldNoType, ref arrValues, ref lP2);

					while (j != 0)
					{

						lRCde = MBString.Str_Num_Val(arrServerAndDatabaseNo[1]);
						lRJob = MBString.Str_Num_Val(arrServerAndDatabaseNo[2]);


						// Lines with no compensation code are skipped.
						if (lRCde > 0)
						{
							// && binds tighter than ||, so a line passes when its value is in
							// range or when no range was given.
							if (lRJob >= dlRJob && lRJob <= dlRCde || dlRJob == 0 && dlRCde == 0)
							{

								if (lRCde >= dlCdeBeg && lRCde <= dlCdeEnd || dlCdeBeg == 0 && dlCdeEnd == 0)
								{

									wrkBasRte = CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "wkrcmp", "taxste", lRCde.ToString(), "recnum");
									icmnum = (int)lRCde;

									// Get An Index Number

									iCmpIdx = NumberUtilities.MBNumber.Sch_Num_Lng(0, iRec, icmnum, iRec.GetUpperBound(0));


									// A code missing from wkrcmp ends the report; the open query
									// is closed before the exception is thrown.
									if (iCmpIdx > 0)
									{
										// Codes whose state differs from strState are skipped
										// without an error.
										if (wrkBasRte.ToUpper() == strState)
										{

											bFound = -1;

											ptd5[iCmpIdx] += MBString.Str_Num_Val(arrServerAndDatabaseNo[3]);
											ptd4[iCmpIdx] += MBString.Str_Num_Val(arrServerAndDatabaseNo[4]);

											decLkA = decLkA + MBString.Str_Num_Val(arrServerAndDatabaseNo[3]);

											strAmt2 = CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "wkrcmp", "pctrte,expmod,addmod", lRCde.ToString(), "recnum");

											// pctrte, expmod and addmod come back tab-separated in
											// the requested order.
											dFedRte = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref strAmt2, "\t"));
											dModRte = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref strAmt2, "\t"));
											dModRte2 = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref strAmt2, "\t"));


											// Example: pctrte 5 on subject wages of 2000.00 gives
											// 100.00. An expmod of 1.1 makes that 110.00, and an
											// addmod of 0.9 then makes it 99.00. addmod applies
											// only when expmod is positive.
											ch6_2 = NumberUtilities.MBNumber.Rnd_Num((dFedRte * ptd4[iCmpIdx]) / 100, 2);

											if (dModRte > 0)
											{

												if (dModRte2 > 0)
												{
													ch5 = NumberUtilities.MBNumber.Rnd_Num(dModRte * ch6_2, 2);
													ch6_2 = NumberUtilities.MBNumber.Rnd_Num(dModRte2 * ch5, 2);
												}
												else
												{
													ch6_2 = NumberUtilities.MBNumber.Rnd_Num(dModRte * ch6_2, 2);
												}


											}

											// The amount is assigned, not added, because each pass
											// recomputes it from the wages accumulated so far. The
											// code's last line in the record sets the final
											// figure.
											ptd6[iCmpIdx] = ch6_2;


										}


									}
									else
									{
										j = CBFunctions.Dbs_Cls_Qry(ref k, arrValues);
										PrintingStopLight.IsRed = true;
										throw new CustomErrorException("Warning: Missing compensation code#" + lRCde.ToString() + ". Enter this comp code and re-run report.");
									}

								}
							}
						}

						j = CBFunctions.Dbs_Nxt_Qry(0, arrServerAndDatabaseNo, strFld, k, arrFieldNoType, arrValues);
					}

					j = CBFunctions.Dbs_Cls_Qry(ref k, arrValues);

					// A record with no qualifying line prints nothing and adds nothing to the
					// totals.
					if (bFound != 0)
					{

						if (GlobalValues.RptCk1 == 0)
						{
							xWRow[1] = lkDgv[2];
							xWRow[2] = lkDgv[3];
							xWRow[3] = lkDgv[4];
							wrkk = CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "employ", "fstnme,midini,lstnme", lREmp.ToString(), "recnum");


							strFst = MBString.Str_Nxt_Str(1, ref wrkk, "\t");
							strCma = MBString.Str_Nxt_Str(1, ref wrkk, "\t");
							strLst = MBString.Str_Nxt_Str(1, ref wrkk, "\t");

							// A blank middle initial gives "First Last"; otherwise the name reads
							// "First M Last".
							if (strCma == "")
							{
								wrkk = strFst + " " + strLst;
							}
							else
							{
								wrkk = strFst + " " + strCma + " " + strLst;
							}


							xWRow[4] = wrkk;
							ReportUtilities.Rpt_Wid_Orp("1,2", RptLns, GlobalValues.RptHdr, ref strSav, ref lRts);
							ReportUtilities.Rpt_Usg_Str("payrec.recnum,payrec.chknum,payrec.payprd,payrec*empnme", RptLns[1], xWRow, ref strSav, ref lRts, ref GlobalValues.RptHdr);

							strHld = ReportUtilities.GetBottomDetailRows(RptLns[1] + GlobalValues.CrtLnf, strSav, ref xRow);
							ReportUtilities.CodedReportMiracleWorker(RptLns[1], strHld, mController, ref xRow, "", "", "", "", false);




						}

						// Every code is scanned, but only codes with non-zero gross or subject
						// wages in this record produce a row.
						for (i = 1; i <= iRctr; i++)
						{
							if (Math.Abs(ptd5[i]) > 0 || Math.Abs(ptd4[i]) > 0)
							{
								wrkk = CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "wkrcmp", "cdenme", iRec[i].ToString(), "recnum");

								wrkk = iRec[i].ToString().Trim() + "   " + wrkk;

								if (GlobalValues.RptCk1 == 0)
								{
									xWRow[1] = wrkk;
									xWRow[2] = MBString.Str_Fmt_Num(ptd5[i]);
									xWRow[3] = MBString.Str_Fmt_Num(ptd4[i]);
									xWRow[4] = MBString.Str_Fmt_Num(ptd6[i]);

									ReportUtilities.Rpt_Usg_Str("payrec*cmpnme,payrec*grswge,payrec*sbjwge,payrec*cmpamt", RptLns[2], xWRow, ref strSav, ref lRts, ref GlobalValues.RptHdr);



									strHld = ReportUtilities.GetBottomDetailRows(RptLns[2] + GlobalValues.CrtLnf, strSav, ref xRow);
									ReportUtilities.CodedReportMiracleWorker(RptLns[2], strHld, mController, ref xRow, "wkrcmp.recnum", "payrec*cmpnme", "", "", false);



								}

								// The totals are added whether or not the detail rows print, so
								// the summary still has figures when RptCk1 is not 0.
								ptd1[i] += ptd5[i];
								ptd2[i] += ptd4[i];
								ptd3[i] += ptd6[i];
								ptd1[0] += ptd5[i];
								ptd2[0] += ptd4[i];
								ptd3[0] += ptd6[i];


							}
						}

						if (GlobalValues.RptCk1 == 0)
						{
							ReportUtilities.Rpt_Usg_Str("", RptLns[3], lkDgv, ref strSav, ref lRts, ref GlobalValues.RptHdr);
						}

					}



					// A fresh array is used so no values from the previous row are left in it.
					lkDgv = new string[lkDgv.GetUpperBound(0) + 1];

					lRec = DataFunctions.Dbs_Nxt_Fil(strTot, lCtr, ref lkDgv);

				}

				// The detail-mode grand totals use the slot 0 sums.
				if (GlobalValues.RptCk1 == 0)
				{
					xWRow[1] = MBString.Str_Fmt_Cur(ptd1[0]);
					xWRow[2] = MBString.Str_Fmt_Cur(ptd2[0]);
					xWRow[3] = MBString.Str_Fmt_Cur(ptd3[0]);

					ReportUtilities.Rpt_Wid_Orp("4,5", RptLns, GlobalValues.RptHdr, ref strSav, ref lRts);
					ReportUtilities.Rpt_Usg_Str("", RptLns[4], lkDgv, ref strSav, ref lRts, ref GlobalValues.RptHdr);
					ReportUtilities.Rpt_Usg_Str("payrec*grswge,payrec*sbjwge,payrec*cmpamt", RptLns[5], xWRow, ref strSav, ref lRts, ref GlobalValues.RptHdr, PageObject.eRowType.SHADED_CENTER);
				}




				ReportUtilities.Rpt_Usg_Str("", RptLns[3], lkDgv, ref strSav, ref lRts, ref GlobalValues.RptHdr);

				// Each code with totals adds two line numbers. With two such codes the list
				// becomes "6,7,8,9,10,11,10,11,12,13".
				strXClc = "6,7,8,9";


				for (i = 1; i <= iRctr; i++)
				{

					if (ptd1[i] != 0 || ptd2[i] != 0)
					{
						strXClc = strXClc + ",10,11";
					}
				}

				strXClc = strXClc + ",12,13";

				ReportUtilities.Rpt_Wid_Orp(strXClc, RptLns, GlobalValues.RptHdr, ref strSav, ref lRts);

				ReportUtilities.Rpt_Usg_Str("", RptLns[6], lkDgv, ref strSav, ref lRts, ref GlobalValues.RptHdr);
				ReportUtilities.Rpt_Usg_Str("", RptLns[7], lkDgv, ref strSav, ref lRts, ref GlobalValues.RptHdr);
				ReportUtilities.Rpt_Usg_Str("", RptLns[8], lkDgv, ref strSav, ref lRts, ref GlobalValues.RptHdr, PageObject.eRowType.SHADED);
				ReportUtilities.Rpt_Usg_Str("", RptLns[9], lkDgv, ref strSav, ref lRts, ref GlobalValues.RptHdr);



				for (i = 1; i <= iRctr; i++)
				{

					if (ptd1[i] != 0 || ptd2[i] != 0)
					{

						wrkk = CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "wkrcmp", "cdenme", iRec[i].ToString(), "recnum");

						wrkk = iRec[i].ToString().Trim() + "   " + wrkk;

						xWRow[1] = wrkk;


						ReportUtilities.Rpt_Usg_Str("payrec*cmpnme", RptLns[10], xWRow, ref strSav, ref lRts, ref GlobalValues.RptHdr);

						xWRow[1] = MBString.Str_Fmt_Num(ptd1[i]);
						xWRow[2] = MBString.Str_Fmt_Num(ptd2[i]);

						// The rate is printed as stored. The premium is recomputed from the rate
						// and the code's total subject wages, before any modifier is applied.
						xWRow[3] = CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "wkrcmp", "pctrte", iRec[i].ToString(), "recnum");


						xWRow[4] = MBString.Str_Fmt_Num(NumberUtilities.MBNumber.Rnd_Num((MBString.Str_Num_Val(xWRow[3]) * ptd2[i]) / 100, 2));


						xWRow[5] = CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "wkrcmp", "expmod", iRec[i].ToString(), "recnum");

						xWRow[6] = CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "wkrcmp", "addmod", iRec[i].ToString(), "recnum");


						xWRow[7] = MBString.Str_Fmt_Num(ptd3[i]);

						// ch3 adds up the printed unmodified premiums, and ch4 adds up the
						// modified per-record amounts. The two differ whenever modifiers apply or
						// per-record rounding differs.
						ch3 += MBString.Str_Num_Val(xWRow[4]); 
						ch4 += ptd3[i];

						// The formula names its columns between GlobalValues.CHR167 marks. CHR164
						// then pairs the formula with the cmpamt column, and the three columns it
						// reads are passed alongside it.
						strXOut = "ROUND((" + ZalriRix.ReportManager.GlobalValues.CHR167 + "payrec*sbjwge" + ZalriRix.ReportManager.GlobalValues.CHR167 + "/100)*" + ZalriRix.ReportManager.GlobalValues.CHR167 + "payrec*cmprte" + ZalriRix.ReportManager.GlobalValues.CHR167 + ", 2)";

						strOut = "payrec*cmpamt" + GlobalValues.CHR164 + strXOut;
						ReportUtilities.Rpt_Usg_Str("payrec*cmpwge,payrec*sbjwge,payrec*cmprte,payrec*cmpamt,payrec*mod1rt,payrec*mod2rt,payrec*ttlcmp", RptLns[11], xWRow, ref strSav, ref lRts, ref GlobalValues.RptHdr, "payrec*sbjwge,payrec*cmprte,payrec*cmpamt", strOut);

					}

				}

				ReportUtilities.Rpt_Usg_Str("", RptLns[12], lkDgv, ref strSav, ref lRts, ref GlobalValues.RptHdr);

				// The final row shows total gross wages, total subject wages, the unmodified
				// premium (ch3) and the modified premium (ch4).
				xWRow[1] = MBString.Str_Fmt_Cur(ptd1[0]);
				xWRow[2] = MBString.Str_Fmt_Cur(ptd2[0]);
				xWRow[3] = MBString.Str_Fmt_Cur(ch3);
				xWRow[4] = MBString.Str_Fmt_Cur(ch4);
				ReportUtilities.Rpt_Usg_Str("payrec*cmpwge,payrec*sbjwge,payrec*cmpamt,payrec*ttlcmp", RptLns[13], xWRow, ref strSav, ref lRts, ref GlobalValues.RptHdr, PageObject.eRowType.SHADED_TOTAL);


				ReportUtilities.Rpt_End_Rpt(ref strSav);


			}
			catch (CustomErrorException err)
			{
				throw err;
			}
			catch (NoRecordsFoundException err)
			{
				throw err;
			}
			catch (Exception err)
			{
				throw new CustomErrorException("Error in Special_Comp_Reports. " + err.Message);
			}

		}

		#endregion


		/// <summary>
		/// Forwards to the two-argument Rpt05010521 overload with null as the second argument.
		/// </summary>
		public static void Rpt05010521(string[] RptLns)
		{
			Rpt05010521(RptLns, null);
		}


	}
}
