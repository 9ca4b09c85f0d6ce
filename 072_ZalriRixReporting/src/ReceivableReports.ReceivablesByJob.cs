/*
 * Builds two receivables reports that group general ledger transaction lines by sub-account on one
 * ledger account (GlobalValues.LgrDed[1]). Each group is headed by the job name from actrec and
 * the client name from reccln. Each report saves slots 1 to 3 of ReportObjects.DataField1 and
 * DataField2 and points them at the sub-account, period and entry-date columns so Rpt_Whr_Rpt can
 * build extra WHERE text, then puts the saved values back before leaving. Rows come back sorted
 * into a temporary result file and are read one at a time with Dbs_Fst_Fil and Dbs_Nxt_Fil, then
 * printed through Rpt_Usg_Str with section and grand totals.
 */
using System;
using System.Windows.Forms;
using ZalriRix.FileUtilities;
using ZalriRix.StringUtilities;
using ZalriRix.ReportManager;
using ZalriRix.DB;
using ZalriRix.PrintingUtilities;
using ZalriRix.DrillDown;

namespace ZalriRix.Reporting
{

	public partial class ReceivableReports
	{
		
		/// <summary>
		/// Prints one section per sub-account with a line per transaction line showing debit and
		/// credit, then section totals and grand totals. RptLns is used from index 1 to 6: 1 is the
		/// job heading, 2 the detail line, 3 and 5 are printed with no fields around the section
		/// total on 4, and 6 is the grand total. A failed field check ends the report without an
		/// exception, and an empty result throws NoRecordsFoundException.
		/// </summary>
		public static void Rpt03010421(string[] RptLns, Controller drillDownController)
		{
			// Tot is used from index 1, like the other field arrays here: slot 1 carries the debit
			// total and slot 2 the credit total.
			string[] Tot = new string[3];
			string AllFld = string.Empty;
			string PrmFld = string.Empty;
			string SclFld = string.Empty;
			string RptHdr = String.Empty;
			string RptHdrC = string.Empty;
			int RptHdrW = 0;
			int RptHdrCW = 0;
			int RtnCde = 0;
			string PrmTmp = string.Empty;
			string SclTmp = string.Empty;
			string RtnStr = string.Empty;
			int ThsPgn = 0;
			string RtnFil = string.Empty;
			string RtnFld = string.Empty;
			int ThsDbs = 0;
			int ThsSrt = 0;
			int ThsDig = 0;
			decimal aJob = 0;
			decimal diffVal = 0;
			decimal PrevVal = 0;
			decimal diffValDate = 0;
			decimal PrevValDate = 0;
			decimal DetVal1 = 0;
			decimal DetVal2 = 0;
			decimal TotVal1 = 0;
			decimal TotVal2 = 0;
			
			// The drill-down calls below read the controller from this class-level field, so it is
			// set before any row is printed; it may be null.
			mDrillDownController = drillDownController;
			
			try
			{
				// A nonzero result from the period check ends the report before any DataField slot
				// is changed, so nothing needs restoring on this path.
				if (StandardReports.Rpt_Vfy_Prd(GlobalValues.RptCk1) != 0)
				{
					return;
				}

				RptHdr = GlobalValues.RptHdr;
				RptHdrC = GlobalValues.RptHdr;
				// Adds up a width from every line of a copy of the header text: each pass adds the
				// number read from RptHdrC to RptHdrW and then takes text up to CrtLnf off the
				// copy, so the loop ends once the copy is empty. RptHdr keeps the untouched text
				// for the printing calls.
				while (RptHdrC.Length > 0)
				{
					RptHdrW = (int) (RptHdrW + MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref RptHdrC, "\t")));
					MBString.Str_Nxt_Str(2, ref RptHdrC, GlobalValues.CrtLnf);
				}


				int tmpPrdNbr1 = 0;
				int tmpPrdNbr2 = 0;
				int tmpPrdYear1 = 0;
				int tmpPrdYear2 = 0;
				ReportUtilities.GetPeriodAndYearFromCriteria(ReportObjects.PeriodYearSelection1, out tmpPrdNbr1, out tmpPrdYear1);
				ReportUtilities.GetPeriodAndYearFromCriteria(ReportObjects.PeriodYearSelection2, out tmpPrdNbr2, out tmpPrdYear2);

				// RptCk1 equal to 1 selects the period zero report, so both period selections
				// become "0". Otherwise, when no start period was chosen, the range defaults to
				// the selections for periods 1 and 12.
				if (GlobalValues.RptCk1 == 1)
				{
					ReportObjects.PeriodYearSelection1 = "0";
					ReportObjects.PeriodYearSelection2 = "0";
				}
				else
				{
					if (tmpPrdNbr1 == 0)
					{
						ReportObjects.PeriodYearSelection1 = ReportUtilities.SetPeriodYearSelection(1);
						ReportObjects.PeriodYearSelection2 = ReportUtilities.SetPeriodYearSelection(12);
					}
				}


				// The column order here fixes TmpDbs positions 1 to 8: subact, recnum, trnnum,
				// trndte, dscrpt, lgract, dbtamt, crdamt. WHERE and ORDER BY text is appended
				// further down.
				GlobalValues.RptSql = "Select lgtnln.subact,lgrtrn.recnum,lgrtrn.trnnum,lgrtrn.trndte,lgtnln.dscrpt,lgtnln.lgract,lgtnln.dbtamt,lgtnln.crdamt from lgtnln,lgrtrn,lgtnln inner join lgrtrn on lgtnln.recnum = lgrtrn.recnum ";

				// The caller's first three DataField pairs are saved here and must be put back on
				// every exit. Both the no-records branch and the ExitFunction label copy them
				// back.
				string aField1 = ReportObjects.DataField1[1];
				string aField2 = ReportObjects.DataField2[1];
				string aField3 = ReportObjects.DataField1[2];
				string aField4 = ReportObjects.DataField2[2];
				string aField5 = ReportObjects.DataField1[3];
				string aField6 = ReportObjects.DataField2[3];
				// The slots are pointed at the same three columns passed to Rpt_Whr_Rpt just
				// below, which fills PrmTmp with the condition text added to the WHERE clause.
				ReportObjects.DataField1[1] = "lgtnln.subact";
				ReportObjects.DataField2[1] = "lgtnln.subact";
				ReportObjects.DataField1[2] = "lgrtrn.actprd";
				ReportObjects.DataField2[2] = "lgrtrn.actprd";
				ReportObjects.DataField1[3] = "lgrtrn.entdte";
				ReportObjects.DataField2[3] = "lgrtrn.entdte";

				ReportUtilities.Rpt_Whr_Rpt("lgtnln.subact,lgrtrn.actprd,lgrtrn.entdte", ref PrmTmp, true);
				
				if (GlobalValues.RptCk1 == 1)
				{
					ReportUtilities.GetPeriodZeroReportSubTitle();
				}
				// Keeps transactions with status below 3 posted to ledger account LgrDed[1],
				// adding " And " only when PrmTmp is not empty. Sorting on sub-account first is
				// what the grouping loop relies on, since a section ends as soon as subact
				// changes. recnum and linnum keep the lines of one transaction together and in
				// order.
				SclTmp = "Where lgrtrn.status < 3 and lgtnln.lgract = " + GlobalValues.LgrDed[1].ToString() + (PrmTmp != "" ? " And " + PrmTmp : "") + " Order By lgtnln.subact,lgtnln.recnum,lgtnln.linnum";

				GlobalValues.RptSql = GlobalValues.RptSql + SclTmp;

				// GlobalValues.AllFld is set before Rpt_Fld_Clc and Rpt_Whr_Fld run, and their
				// field lists are appended to the local copy that Rpt_Chk_Scr checks.
				AllFld = "lgtnln.subact,lgrtrn.recnum,lgrtrn.trnnum,lgrtrn.trndte,lgtnln.dscrpt,lgtnln.lgract,lgtnln.dbtamt,lgtnln.crdamt";
				GlobalValues.AllFld = AllFld;
				SclFld = StandardReports.Rpt_Fld_Clc();
				PrmFld = StandardReports.Rpt_Whr_Fld();
				AllFld = AllFld + SclFld + PrmFld;

				// A result of -1 stops printing and jumps to ExitFunction, which restores the
				// DataField slots; no exception is thrown.
				if (StandardReports.Rpt_Chk_Scr(ref AllFld) == -1)
				{
					PrintingStopLight.IsRed = true;
					goto ExitFunction;
				}

				RtnCde = CBFunctions.Dbs_Qry_Fil("T", ThsPgn, DataFunctions.GetDataPath(), ref RtnStr, ref GlobalValues.RptSql, ref RtnFld, ref RtnFil);

				// Field arrays are 1-based. With eight columns RtnFld holds seven commas, so
				// ThsDbs is 8 and TmpDbs gets length 9, letting TmpDbs[1] to TmpDbs[8] line up
				// with the select list.
				ThsDbs = (int) MBString.Str_Ins_Cnt(RtnFld, ",") + 1;
				string[] TmpDbs = new string[ThsDbs + 1];

				// A return code of 0 is treated as no rows. The result file is deleted and the
				// slots are restored here, because the throw skips ExitFunction.
				if (RtnCde == 0)
				{
					MBFile.Fil_Kil_Fle(RtnFil);
					PrintingStopLight.IsRed = true;
					ReportObjects.DataField1[1] = aField1;
					ReportObjects.DataField2[1] = aField2;
					ReportObjects.DataField1[2] = aField3;
					ReportObjects.DataField2[2] = aField4;
					ReportObjects.DataField1[3] = aField5;
					ReportObjects.DataField2[3] = aField6;
					throw new NoRecordsFoundException();
				}

				// Loads the first row into TmpDbs and sets ThsSrt for the later reads; a zero
				// ThsDig ends the loop.
				ThsDig = DataFunctions.Dbs_Fst_Fil(RtnFil, out ThsSrt, TmpDbs);

				while (ThsDig != 0)
				{
					// Lets the form process events between sections so that
					// PrintingStopLight.IsRed can be set. A red light jumps to ExitFunction
					// without printing any totals.
					Application.DoEvents();
					if (PrintingStopLight.IsRed)
					{
						goto ExitFunction;
					}

					ReportUtilities.Rpt_Wid_Orp("1,2,3,4", RptLns, GlobalValues.RptHdr, ref RptHdr, ref RptHdrW);

					string[] RowReportValues = new string[11];
					// Looks up the actrec record whose recnum equals the sub-account, which
					// returns the job name and client number separated by a tab. For sub-account
					// 12 the heading reads "12 - " followed by the job name.
					string tmpRowString = CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "actrec", "jobnme,clnnum", TmpDbs[1], "recnum");
					RowReportValues[1] = TmpDbs[1].Trim() + " - " + MBString.Str_Nxt_Str(1, ref tmpRowString, "\t");
					aJob = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref tmpRowString, "\t"));
					// A client number of zero or less leaves the client name blank.
					if (aJob > 0)
					{
						RowReportValues[2] = CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "reccln", "clnnme", aJob.ToString(), "recnum");
					}
					else
					{
						RowReportValues[2] = "";
					}

					ReportUtilities.Rpt_Usg_Str("lgrtrn*jobnme,lgrtrn*clnnme", RptLns[1], RowReportValues, ref RptHdr, ref RptHdrW, ref GlobalValues.RptHdr, PageObject.eRowType.MiscDetail);

					string tmpStrVal = ReportUtilities.GetBottomDetailRows(RptLns[1] + GlobalValues.CrtLnf, RptHdr, ref RptHdrCW);
					// The job name always gets a drill-down link into actrec. The client name gets
					// a link into reccln, keyed by the client number, only when a name was found.
					if (RowReportValues[2].Length == 0)
					{
						ReportUtilities.CodedReportMiracleWorker(RptLns[1], tmpStrVal, mDrillDownController, ref RptHdrCW, "actrec.recnum", "lgrtrn*jobnme", "", "", false);
					}
					else
					{
						ReportUtilities.CodedReportMiracleWorker(RptLns[1], tmpStrVal, mDrillDownController, ref RptHdrCW, "actrec.recnum", "lgrtrn*jobnme", "", "", true);
						ReportUtilities.CodedReportMiracleWorker(RptLns[1], tmpStrVal, mDrillDownController, ref RptHdrCW, "reccln.recnum", "lgrtrn*clnnme", "", "", true, aJob.ToString());
					}

					// diffVal and PrevVal hold this section's sub-account. The inner loop prints
					// rows until a fetched row carries a different one or the file ends.
					diffVal = MBString.Str_Num_Val(TmpDbs[1]);
					PrevVal = diffVal;

					while (diffVal == PrevVal)
					{
						ReportUtilities.Rpt_Wid_Orp("2,3,4", RptLns, GlobalValues.RptHdr, ref RptHdr, ref RptHdrW);

						// Column 6, lgract, is left out because the WHERE clause makes it the same
						// for every row. The detail line shows recnum, trnnum, trndte, dscrpt,
						// dbtamt and crdamt.
						RowReportValues[1] = TmpDbs[2];
						RowReportValues[2] = TmpDbs[3];
						RowReportValues[3] = TmpDbs[4];
						RowReportValues[4] = TmpDbs[5];
						RowReportValues[5] = TmpDbs[7];
						RowReportValues[6] = TmpDbs[8];
						
						ReportUtilities.Rpt_Usg_Str("lgrtrn*recnum,lgrtrn*trnnum,lgrtrn*trndte,lgrtrn*dscrpt,lgrtrn*dbtamt,lgrtrn*crdamt", RptLns[2], RowReportValues, ref RptHdr, ref RptHdrW, ref GlobalValues.RptHdr);

						tmpStrVal = ReportUtilities.GetBottomDetailRows(RptLns[2] + GlobalValues.CrtLnf, RptHdr, ref RptHdrCW);
						ReportUtilities.CodedReportMiracleWorker(RptLns[2], tmpStrVal, mDrillDownController, ref RptHdrCW, "lgrtrn.recnum", "lgrtrn*recnum", "", "", false);

						//running totals
						DetVal1 += MBString.Str_Num_Val(TmpDbs[7]);
						// Debits and credits are summed per section from the raw fields before the
						// next read replaces TmpDbs.
						DetVal2 += MBString.Str_Num_Val(TmpDbs[8]);

						// Each read fills a new array of the same length, so no value from the
						// previous row, blanked or not, is left in it.
						TmpDbs = new string[TmpDbs.GetUpperBound(0) + 1];
						ThsDig = DataFunctions.Dbs_Nxt_Fil(RtnFil, ThsSrt, ref TmpDbs);
						if (ThsDig != 0)
						{
							diffVal = MBString.Str_Num_Val(TmpDbs[1]);
							diffValDate = MBString.Str_Num_Val(TmpDbs[2]);
							// PrevValDate holds the recnum of the row read before, not a date.
							// When the new row belongs to the same transaction, its recnum, trnnum
							// and trndte are blanked, so they print only on the transaction's
							// first line. If recnum 500 comes twice in a row, the second line
							// shows only the description and amounts.
							if (MBString.Str_Num_Val(TmpDbs[2]) == PrevValDate)
							{
								TmpDbs[2] = "";
								TmpDbs[3] = "";
								TmpDbs[4] = "";
							}
							PrevValDate = diffValDate;
						}
						else
						{
							// A value of -1 ends the inner loop at end of file. ThsDig is then 0,
							// so the outer loop also stops after this section's totals.
							diffVal = -1;
						}
					}

					// An empty field list is passed for RptLns 3 and 5. The total line on RptLns 4
					// fills its debit and credit columns from Tot.
					ReportUtilities.Rpt_Usg_Str("", RptLns[3], TmpDbs, ref RptHdr, ref RptHdrW, ref GlobalValues.RptHdr);

					// With the ###,###,###.00 pattern, 1234.5 prints as 1,234.50 and a zero
					// section total prints as .00.
					Tot[1] = DetVal1.ToString("###,###,###.00");
					Tot[2] = DetVal2.ToString("###,###,###.00");
					ReportUtilities.Rpt_Usg_Str("lgrtrn*dbtamt,lgrtrn*crdamt", RptLns[4], Tot, ref RptHdr, ref RptHdrW, ref GlobalValues.RptHdr, PageObject.eRowType.TotalLine);
					ReportUtilities.Rpt_Usg_Str("", RptLns[5], TmpDbs, ref RptHdr, ref RptHdrW, ref GlobalValues.RptHdr);

					// Section totals roll into the grand totals, then DetVal1 and DetVal2 are
					// cleared for the next sub-account.
					TotVal1 += DetVal1;
					TotVal2 += DetVal2;

					//reset detail values
					DetVal1 = 0;
					DetVal2 = 0;
				}
				//grand totals
				Tot[1] = TotVal1.ToString("###,###,##0.00");
				// The grand total pattern ends in ##0.00, so a zero grand total prints as 0.00
				// rather than .00.
				Tot[2] = TotVal2.ToString("###,###,##0.00");
				ReportUtilities.Rpt_Wid_Orp("3,6", RptLns, GlobalValues.RptHdr, ref RptHdr, ref RptHdrW);
				ReportUtilities.Rpt_Usg_Str("", RptLns[3], TmpDbs, ref RptHdr, ref RptHdrW, ref GlobalValues.RptHdr);
				ReportUtilities.Rpt_Usg_Str("lgrtrn*dbtamt,lgrtrn*crdamt", RptLns[6], Tot, ref RptHdr, ref RptHdrW, ref GlobalValues.RptHdr, PageObject.eRowType.TotalLineBold);
				// Reached only when the loop ends at end of file; a red stoplight jumps past the
				// grand totals and this call.
				ReportUtilities.Rpt_End_Rpt(ref RptHdr);

			// Reached by falling through after Rpt_End_Rpt or by a jump from the checks above;
			// either way the caller's DataField slots get their saved values back.
			ExitFunction:
				ReportObjects.DataField1[1] = aField1;
				ReportObjects.DataField2[1] = aField2;
				ReportObjects.DataField1[2] = aField3;
				ReportObjects.DataField2[2] = aField4;
				ReportObjects.DataField1[3] = aField5;
				ReportObjects.DataField2[3] = aField6;
			}
			catch (CustomErrorException ex)
			{
				//Error is handled at a higher level
				throw ex;
			}
			catch (NoRecordsFoundException ex)
			{
				throw ex;
			}
			catch (Exception ex)
			{
				// Any other exception is wrapped in CustomErrorException with the method name put
				// before its message. The two report exceptions caught above pass through as they
				// are.
				throw new CustomErrorException("Error in Rpt03010421. " + ex.Message);
			}
		}
		
		/// <summary>
		/// Runs the two-argument version with a null drill-down controller.
		/// </summary>
		public static void Rpt03010431(string[] RptLns)
		{
			Rpt03010431(RptLns, null);
		}
		
		/// <summary>
		/// Prints one section per sub-account for transactions with source number 10 or 30. Each
		/// line shows a single net amount, credit minus debit, followed by a net total per section
		/// and a grand net total. Sections and transactions are found by comparing each row's
		/// sub-account and recnum with the row before, which works because the query sorts on
		/// sub-account, recnum and line number. Exits and exceptions work as in Rpt03010421.
		/// </summary>
		public static void Rpt03010431(string[] RptLns, Controller drillDownController)
		{
			
			string AllFld = string.Empty;
			string PrmFld = string.Empty;
			string SclFld = string.Empty;
			string RptHdr = String.Empty;
			string RptHdrC = string.Empty;
			int RptHdrW = 0;
			int RptHdrCW = 0;
			int RtnCde = 0;
			string PrmTmp = string.Empty;
			string SclTmp = string.Empty;
			string RtnStr = string.Empty;
			int ThsPgn = 0;
			string RtnFil = string.Empty;
			string RtnFld = string.Empty;
			int ThsDbs = 0;
			int ThsSrt = 0;
			int ThsDig = 0;
			int ThsFst = 0;
			decimal aJob = 0;
			decimal diffVal = 0;
			decimal PrevVal = 0;
			decimal diffValDate = 0;
			decimal PrevValDate = 0;
			decimal TotVal2 = 0;
			int tmpPrdNbr1 = 0;
			int tmpPrdNbr2 = 0;
			int tmpPrdYear1 = 0;
			int tmpPrdYear2 = 0;
			string aField1 = string.Empty;
			string aField2 = string.Empty;
			string aField3 = string.Empty;
			string aField4 = string.Empty;
			string aField5 = string.Empty;
			string aField6 = string.Empty;
			decimal totalAmount = 0;
			decimal totalField2 = 0;
			bool didWrite = false;
			string[] tempFldAry = new string[0];
			string tmpStrVal = String.Empty;
			
			mDrillDownController = drillDownController;
			
			try
			{
				if (StandardReports.Rpt_Vfy_Prd(GlobalValues.RptCk1) != 0)
				{
					return;
				}
				
				// (Re)Initialize local variables, so as to get the correct values when 
				// the report is rerun
				string[] Tot = new string[3];

				RptHdr = GlobalValues.RptHdr;
				RptHdrC = GlobalValues.RptHdr;

				while (RptHdrC.Length > 0)
				{
					RptHdrW = (int) (RptHdrW + MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref RptHdrC, "\t")));
					MBString.Str_Nxt_Str(2, ref RptHdrC, GlobalValues.CrtLnf);
				}
				
				ReportUtilities.GetPeriodAndYearFromCriteria(ReportObjects.PeriodYearSelection1, out tmpPrdNbr1, out tmpPrdYear1);
				ReportUtilities.GetPeriodAndYearFromCriteria(ReportObjects.PeriodYearSelection2, out tmpPrdNbr2, out tmpPrdYear2);

				if (GlobalValues.RptCk1 == 1)
				{
					ReportObjects.PeriodYearSelection1 = "0";
					ReportObjects.PeriodYearSelection2 = "0";
				}
				else
				{
					if (tmpPrdNbr1 == 0)
					{
						ReportObjects.PeriodYearSelection1 = ReportUtilities.SetPeriodYearSelection(1);
						ReportObjects.PeriodYearSelection2 = ReportUtilities.SetPeriodYearSelection(12);
					}
				}

				
				// Unlike Rpt03010421, column 5 takes the description from lgrtrn rather than
				// lgtnln.
				GlobalValues.RptSql = "Select lgtnln.subact,lgrtrn.recnum,lgrtrn.trnnum,lgrtrn.trndte,lgrtrn.dscrpt,lgtnln.lgract,lgtnln.dbtamt,lgtnln.crdamt from lgtnln,lgrtrn,lgtnln inner join lgrtrn on lgtnln.recnum = lgrtrn.recnum ";
				
				aField1 = ReportObjects.DataField1[1];
				aField2 = ReportObjects.DataField2[1];
				aField3 = ReportObjects.DataField1[2];
				aField4 = ReportObjects.DataField2[2];
				aField5 = ReportObjects.DataField1[3];
				aField6 = ReportObjects.DataField2[3];
				
				ReportObjects.DataField1[1] = "lgtnln.subact";
				ReportObjects.DataField2[1] = "lgtnln.subact";
				ReportObjects.DataField1[2] = "lgrtrn.actprd";
				ReportObjects.DataField2[2] = "lgrtrn.actprd";
				ReportObjects.DataField1[3] = "lgrtrn.entdte";
				ReportObjects.DataField2[3] = "lgrtrn.entdte";
				
				ReportUtilities.Rpt_Whr_Rpt("lgtnln.subact,lgrtrn.actprd,lgrtrn.entdte", ref PrmTmp, true);
				
				if (GlobalValues.RptCk1 == 1)
				{
					ReportUtilities.GetPeriodZeroReportSubTitle();
				}
				
				// The " And " joiner is added here only when there is condition text, so SclTmp
				// can append PrmTmp directly.
				if (PrmTmp != "")
				{
					PrmTmp = " And " + PrmTmp;
				}
				
				// Adds the filter for source number 10 or 30 to the same status and ledger account
				// conditions. The sort order is what the section and transaction breaks below rely
				// on.
				SclTmp = "Where lgrtrn.status < 3 and lgtnln.lgract = " + GlobalValues.LgrDed[1].ToString() + " And (lgrtrn.srcnum = 10 Or lgrtrn.srcnum = 30) " + PrmTmp + " Order By lgtnln.subact,lgtnln.recnum,lgtnln.linnum";
				
				GlobalValues.RptSql = GlobalValues.RptSql + SclTmp;
				
				AllFld = "lgtnln.subact,lgrtrn.recnum,lgrtrn.trnnum,lgrtrn.trndte,lgrtrn.dscrpt,lgtnln.lgract,lgtnln.dbtamt,lgtnln.crdamt";
				GlobalValues.AllFld = AllFld;
				SclFld = StandardReports.Rpt_Fld_Clc();
				PrmFld = StandardReports.Rpt_Whr_Fld();
				AllFld = AllFld + SclFld + PrmFld;
				
				if (StandardReports.Rpt_Chk_Scr(ref AllFld) == -1)
				{
					PrintingStopLight.IsRed = true;
					goto ExitFunction;
				}
				
				RtnCde = CBFunctions.Dbs_Qry_Fil("T", ThsPgn, DataFunctions.GetDataPath(), ref RtnStr, ref GlobalValues.RptSql, ref RtnFld, ref RtnFil);

				ThsDbs = (int) MBString.Str_Ins_Cnt(RtnFld, ",") + 1;
				string[] TmpDbs = new string[ThsDbs + 1];

				if (RtnCde == 0)
				{
					MBFile.Fil_Kil_Fle(RtnFil);
					PrintingStopLight.IsRed = true;
					ReportObjects.DataField1[1] = aField1;
					ReportObjects.DataField2[1] = aField2;
					ReportObjects.DataField1[2] = aField3;
					ReportObjects.DataField2[2] = aField4;
					ReportObjects.DataField1[3] = aField5;
					ReportObjects.DataField2[3] = aField6;
					throw new NoRecordsFoundException();
				}

				ThsDig = DataFunctions.Dbs_Fst_Fil(RtnFil, out ThsSrt, TmpDbs);

				while (ThsDig != 0)
				{
					Application.DoEvents();
					if (PrintingStopLight.IsRed)
					{
						goto ExitFunction;
					}
					
					// A heading is printed only when the row's sub-account differs from the
					// previous section's; PrevVal starts at 0.
					diffVal = MBString.Str_Num_Val(TmpDbs[1]);

					if (PrevVal != diffVal)
					{
						ReportUtilities.Rpt_Wid_Orp("1,2,3,4", RptLns, GlobalValues.RptHdr, ref RptHdr, ref RptHdrW);

						// tempFldAry is allocated only here, at the start of a section, and is
						// reused for every detail line in that section.
						tempFldAry = new string[11];
						string tmpRowString = CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "actrec", "jobnme,clnnum", TmpDbs[1], "recnum");
						tempFldAry[1] = TmpDbs[1].Trim() + " - " + MBString.Str_Nxt_Str(1, ref tmpRowString, "\t");
						aJob = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref tmpRowString, "\t"));
						if (aJob > 0)
						{
							tempFldAry[2] = CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "reccln", "clnnme", aJob.ToString(), "recnum");
						}
						else
						{
							tempFldAry[2] = "";
						}

						ReportUtilities.Rpt_Usg_Str("lgrtrn*jobnme,lgrtrn*clnnme", RptLns[1], tempFldAry, ref RptHdr, ref RptHdrW, ref GlobalValues.RptHdr, PageObject.eRowType.MiscDetail);

						tmpStrVal = ReportUtilities.GetBottomDetailRows(RptLns[1] + GlobalValues.CrtLnf, RptHdr, ref RptHdrCW);
						if (tempFldAry[2].Length == 0)
						{
							ReportUtilities.CodedReportMiracleWorker(RptLns[1], tmpStrVal, mDrillDownController, ref RptHdrCW, "actrec.recnum", "lgrtrn*jobnme", "", "", false);
						}
						else
						{
							ReportUtilities.CodedReportMiracleWorker(RptLns[1], tmpStrVal, mDrillDownController, ref RptHdrCW, "actrec.recnum", "lgrtrn*jobnme", "", "", true);
							ReportUtilities.CodedReportMiracleWorker(RptLns[1], tmpStrVal, mDrillDownController, ref RptHdrCW, "reccln.recnum", "lgrtrn*clnnme", "", "", true, aJob.ToString());
						}
					} //end of "if we're in a new section"

					// Each pass of the outer loop covers one transaction. PrevVal and PrevValDate
					// hold its sub-account and recnum (TmpDbs[2]), and ThsFst stays 0 until its
					// first line is printed.
					PrevVal = diffVal;
					PrevValDate = MBString.Str_Num_Val(TmpDbs[2]);
					diffValDate = PrevValDate;
					ThsFst = 0;

					// Runs while both the sub-account and the recnum match the transaction that
					// opened this pass.
					while (PrevVal == diffVal && PrevValDate == diffValDate)
					{
						// The net amount is credit minus debit. A line with debit 100 and credit
						// 250 shows 150, and one with debit 80 and credit 0 shows -80.
						totalAmount = MBString.Str_Num_Val(TmpDbs[8]) - MBString.Str_Num_Val(TmpDbs[7]);
						ReportUtilities.Rpt_Wid_Orp("2,3,4", RptLns, GlobalValues.RptHdr, ref RptHdr, ref RptHdrW);

						// After the first line of a transaction, ThsFst is -1 and recnum, trnnum
						// and trndte are left blank, so they appear only once per transaction.
						if (ThsFst == -1)
						{
							tempFldAry[1] = "";
							tempFldAry[2] = "";
							tempFldAry[3] = "";
						}
						else
						{
							tempFldAry[1] = TmpDbs[2];
							tempFldAry[2] = TmpDbs[3];
							tempFldAry[3] = TmpDbs[4];
						}
						tempFldAry[4] = TmpDbs[5];
						tempFldAry[5] = MBString.Str_Fmt_Num(totalAmount);

						// The detail line has five columns: recnum, trnnum, trndte, description,
						// and the net amount placed under the dbtamt column.
						ReportUtilities.Rpt_Usg_Str("lgrtrn*recnum,lgrtrn*trnnum,lgrtrn*trndte,lgtnln*dscrpt,lgrtrn*dbtamt", RptLns[2], tempFldAry, ref RptHdr, ref RptHdrW, ref GlobalValues.RptHdr);

						tmpStrVal = ReportUtilities.GetBottomDetailRows(RptLns[2] + GlobalValues.CrtLnf, RptHdr, ref RptHdrCW);
						ReportUtilities.CodedReportMiracleWorker(RptLns[2], tmpStrVal, mDrillDownController, ref RptHdrCW, "lgrtrn.recnum", "lgrtrn*recnum", "", "", false);

						ThsFst = -1;

						//running totals
						totalField2 += totalAmount;

						// Each read fills a new array of the same length, so nothing from the
						// previous row is left in it.
						TmpDbs = new string[TmpDbs.GetUpperBound(0) + 1];
						ThsDig = DataFunctions.Dbs_Nxt_Fil(RtnFil, ThsSrt, ref TmpDbs);

						if (ThsDig != 0)
						{
							diffVal = MBString.Str_Num_Val(TmpDbs[1]);
							diffValDate = MBString.Str_Num_Val(TmpDbs[2]);
						}
						else
						{
							// Setting both keys to -1 ends the inner loop at end of file and makes
							// PrevVal differ from diffVal, so the last section's total is still
							// printed.
							diffVal = -1;
							diffValDate = -1;
						}
					}

					// A section total is printed only when the sub-account changed; a new recnum
					// within the same sub-account only starts another transaction pass. didWrite
					// records that at least one section total was printed, and it gates the grand
					// total.
					if (PrevVal != diffVal)
					{
						didWrite = true;
						ReportUtilities.Rpt_Usg_Str("", RptLns[3], TmpDbs, ref RptHdr, ref RptHdrW, ref GlobalValues.RptHdr);
						Tot[1] = MBString.Str_Fmt_Num(totalField2, 2);
						ReportUtilities.Rpt_Usg_Str("lgrtrn*dbtamt", RptLns[4], Tot, ref RptHdr, ref RptHdrW, ref GlobalValues.RptHdr, PageObject.eRowType.TotalLine);
						ReportUtilities.Rpt_Usg_Str("", RptLns[5], TmpDbs, ref RptHdr, ref RptHdrW, ref GlobalValues.RptHdr);

						// The section's net total is added to the grand total and cleared for the
						// next sub-account.
						TotVal2 += totalField2;
						totalField2 = 0;
					}
				}

				if (didWrite)
				{
					//grand totals
					Tot[1] = MBString.Str_Fmt_Num(TotVal2, 2);
					ReportUtilities.Rpt_Wid_Orp("3,6", RptLns, GlobalValues.RptHdr, ref RptHdr, ref RptHdrW);
					ReportUtilities.Rpt_Usg_Str("", RptLns[3], TmpDbs, ref RptHdr, ref RptHdrW, ref GlobalValues.RptHdr);
					ReportUtilities.Rpt_Usg_Str("lgrtrn*dbtamt", RptLns[6], Tot, ref RptHdr, ref RptHdrW, ref GlobalValues.RptHdr, PageObject.eRowType.TotalLineBold);
				}
				// Rpt_End_Rpt runs whether or not a grand total was written, but not when the
				// stoplight jumps to ExitFunction.
				ReportUtilities.Rpt_End_Rpt(ref RptHdr);
			
			// Reached after Rpt_End_Rpt or by a jump from the field check or the stoplight test;
			// both paths put the caller's DataField slots back.
			ExitFunction:
				ReportObjects.DataField1[1] = aField1;
				ReportObjects.DataField2[1] = aField2;
				ReportObjects.DataField1[2] = aField3;
				ReportObjects.DataField2[2] = aField4;
				ReportObjects.DataField1[3] = aField5;
				ReportObjects.DataField2[3] = aField6;
				
			}
			catch (CustomErrorException ex)
			{
				//Error is handled at a higher level
				throw ex;
			}
			catch (NoRecordsFoundException ex)
			{
				throw ex;
			}
			catch (Exception ex)
			{
				// Any other exception is wrapped in CustomErrorException with this method's name
				// put before its message.
				throw new CustomErrorException("Error in Rpt03010431. " + ex.Message);
			}
		}
		
		/// <summary>
		/// Runs the two-argument version of this report with a null drill-down controller.
		/// </summary>
		public static void Rpt03010441(string[] RptLns)
		{
			Rpt03010441(RptLns, null);
		}
	}
}
