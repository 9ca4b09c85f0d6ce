/*
 * Builds a client ledger report: it selects client record numbers from reccln using the report's
 * selection criteria, then processes each client in record-number order. For each client it finds
 * the opening balance, writes a header row, writes one detail row per transaction in the chosen
 * period range with a running balance, and writes a subtotal row. A grand total row follows the
 * last client. Formulas for the subtotal and grand total rows are assembled from the GUIDs that
 * ReportUtilities hands back after each row is written, so totals point at cells and not at fixed
 * numbers. RetVal, RptLnRec and GlobalValues.RptHdr pass by ref through every output call.
 * ReportObjects.DataField1[1] and DataField2[1] are swapped for the run and put back afterwards.
 */
using System.Windows.Forms;
using ZalriRix.ReportManager;
using ZalriRix.DataAccess;
using ZalriRix.PrintingUtilities;
using ZalriRix.StringUtilities;
using ZalriRix.Foundation;
using ZalriRix.DrillDown;

namespace ZalriRix.Reporting
{
	public partial class ServiceReports
	{

		// === Start of Rpt11010451=================================================

		public static void Rpt11010451(string[] RptLns, DrillDown.Controller drillDownController)
		{
			// Collects the report text and is passed by ref to each output call; it starts as the
			// report header.
			string RetVal = string.Empty;
			// The record arrays are used from index 1, so element 0 stays empty.
			string[] CurTrn = new string[5];	// Current Transaction Record
			string[] RptTot = new string[4];	// Total line values
			string Fld = string.Empty;
			string Fld1 = string.Empty;
			string Fld2 = string.Empty;
			string Fld3 = string.Empty;
			int RptLnRec = 0;
			string RptHdrRec = string.Empty;
			string BaseQry = string.Empty;
			string Tbls = string.Empty;
			string QryFlds = string.Empty;
			int NumOfFlds = 0;
			int NumOfFldsAsked = 0;
			string OrgFilter = string.Empty;
			string QryLmt = string.Empty;
			string CurClnNme = string.Empty;
			int CurPrd = 0;
			int FrmPrd = 0;
			int ToPrd = 0;
			decimal CurClnBal = 0.0M;
			string WidCols = string.Empty;
			string lcTmpBal = string.Empty;
			int recnoStart = 0;
			decimal DtlYTD_Tot = 0.0M;
			decimal DtlYTD_Dbt = 0.0M;
			decimal DtlYTD_Crd = 0.0M;
			decimal Grd_Tot_Amt = 0.0M;
			decimal Grd_Tot_Dbt = 0.0M;
			decimal Grd_Tot_Crd = 0.0M;
			// For example, 1234.5 is shown as "1,234.50" and 0 as "0.00".
			string fmt = "###,###,##0.00";
			int r = 0;
			string FrmCrtCmb1 = string.Empty;
			// Kept in the class-level field so the detail-row calls further down can reach the
			// controller.
			mDrillDownController = drillDownController;

			bool NewRow1 = false;
			bool RptStopped = false;
			// The finally block restores the key fields only when this flag is set. Without it, an
			// early return would write the still-empty Fld1 and Fld2 into the DataField slots.
			bool FldSwapped = false;
			// These collect one "+" GUID term per client subtotal, for the debit, credit and
			// balance columns, to build the grand total formulas.
			string Guid1 = string.Empty;
			string Guid2 = string.Empty;
			string Guid3 = string.Empty;
			try
			{
				using (var conn = DatabaseConnection.singleton.Database.CreateConnection())
				{
					// A nonzero result ends the report before any output. FldSwapped is still
					// false, so nothing is restored.
					if (StandardReports.Rpt_Vfy_Prd(0) != 0)	// if period is incorrect
					{
						return;
					}
					RetVal = GlobalValues.RptHdr;
					string temp = GlobalValues.RptHdr;
					// Each pass consumes part of temp through the ref argument. It adds the
					// extracted number to RptLnRec and keeps the last extracted piece in
					// RptHdrRec.
					while (temp.Length > 0)
					{
						RptLnRec = (int)(RptLnRec + MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref temp, "\t")));
						RptHdrRec = MBString.Str_Nxt_Str(2, ref temp, GlobalValues.CrtLnf);
					}
					Fld1 = ReportObjects.DataField1[1];
					Fld2 = ReportObjects.DataField2[1];
					// The drill-down key fields are swapped to the customer record number for this
					// report. They are put back when the report finishes, whether or not an
					// exception is thrown.
					ReportObjects.DataField1[1] = "reccln.recnum";
					ReportObjects.DataField2[1] = "reccln.recnum";
					FldSwapped = true;

					int FrmYr1 = 0;
					int ToYr1 = 0;
					ReportUtilities.GetPeriodAndYearFromCriteria(ReportObjects.PeriodYearSelection1, out FrmPrd, out FrmYr1);
					ReportUtilities.GetPeriodAndYearFromCriteria(ReportObjects.PeriodYearSelection2, out ToPrd, out ToYr1);
					// A from-period of zero means no period was chosen. Periods 1 to 12 of the
					// current fiscal year are then used and written back into the selections,
					// because the detail query builds its period criteria from those selections.
					if (FrmPrd == 0)
					{
						FrmPrd = 1;
						ToPrd = 12;
						FrmYr1 = ReportUtilities.GetCurrentFiscalYear();
						ToYr1 = FrmYr1;
						ReportObjects.PeriodYearSelection1 = ReportUtilities.SetPeriodYearSelection(1);
						ReportObjects.PeriodYearSelection2 = ReportUtilities.SetPeriodYearSelection(12);
					}
					// RepSel is saved and restored around the call that fills Fld with the where
					// clause, so that call leaves RepSel unchanged.
					Fld3 = GlobalValues.RepSel;
					ReportUtilities.Rpt_Whr_Rpt(conn, "reccln.recnum", ref Fld);   // Build Report Select
					GlobalValues.RepSel = Fld3;
					BaseQry = ReportUtilities.BuildNewQuery("Select reccln.recnum from reccln", Fld, " Order By reccln.recnum");
					// Build query tables list
					Tbls = GlobalValues.AllFld;
					Tbls += ",lgrtrn.actprd,lgtnln.dbtamt,lgtnln.crdamt,reccln.clnnme";
					Tbls += ",lgrtrn.recnum,lgrtrn.trnnum,lgrtrn.trndte,lgrtrn.dscrpt,lgtnln.dbtamt,lgtnln.crdamt";
					OrgFilter = StandardReports.Rpt_Fld_Clc();	// Build field for calcualion list
					QryLmt = StandardReports.Rpt_Whr_Fld();      // Build limits on the fields from selection list
					Tbls = Tbls + OrgFilter + QryLmt;		// Add them together to get the number of fields needed
					// A result of -1 turns the stop light red, and the report produces no rows.
					if (StandardReports.Rpt_Chk_Scr(ref Tbls) == -1)
					{
						PrintingStopLight.IsRed = true;
					}
					else
					{
						RowData SearchRecs = conn.ReadData(BaseQry, false, out QryFlds, false, false);
						System.Collections.Generic.List<string> oSearchRecs = SearchRecs.GetFieldData();
						NumOfFlds = oSearchRecs.Count;
						// This counts the commas and adds one, so "a,b" gives 2. RecLst gets one
						// extra slot for 1-based indexing.
						NumOfFldsAsked = MBString.Str_Ins_Cnt(QryFlds, ",") + 1;
						string[] RecLst = new string[NumOfFldsAsked + 1];
						if (NumOfFlds == 0)		// There are no records in this file that meet the above query, stop.
						{
							PrintingStopLight.IsRed = true;
							// The NoRecordsFoundException handler below logs this exception and
							// rethrows it unchanged.
							throw new NoRecordsFoundException();
						}
						string[] RptV = new string[3];
						string[] RptLn = new string[8];
						string GrdBal1 = string.Empty;
						string GrdBal2 = string.Empty;
						string GrdBal3 = string.Empty;
						string GrdBal;
						foreach (string sRec in oSearchRecs)
						{
							RecLst = ZalriRix.StringUtilities.MBString.ConvertToStringArray(sRec);
							// DoEvents lets the stop button be clicked between clients. A stop
							// skips the grand total.
							Application.DoEvents();					// Allow stop on Red button
							if (PrintingStopLight.IsRed)
							{
								RptStopped = true;
								break;
							}
							Tbls = "lgrtrn.actprd,lgtnln.dbtamt,lgtnln.crdamt,lgrtrn.postyr";
							// This reads every transaction with status below 3 and a period above
							// 0 for ledger account LgrDed[2], where the subaccount is this
							// client's number. The columns are 1 period, 2 debit, 3 credit and 4
							// posting year.
							string query2 = "Select " + Tbls + " from lgtnln,lgrtrn,lgtnln Inner Join lgrtrn on lgtnln.recnum = lgrtrn.recnum Where lgtnln.lgract = " + GlobalValues.LgrDed[2].ToString() + " And lgtnln.subact = " + MBString.Str_Num_Val(RecLst[1]).ToString() + " And lgrtrn.status < 3 And lgrtrn.actprd > 0";
							RowData TrnRecCol = conn.ReadData(query2);
							System.Collections.Generic.List<string> oTrnRec = TrnRecCol.GetFieldData();
							// The balance starts from the client's begbal before earlier
							// transactions are added.
							CurClnBal = MBString.Str_Num_Val(ZalriRix.DataAccess.MiddleMan.GetField(conn, "reccln", "begbal", RecLst[1], "recnum"));
							r = 0;
							foreach(string sTrn in oTrnRec)
							{
								CurTrn = ZalriRix.StringUtilities.MBString.ConvertToStringArray(sTrn);
								CurPrd = (int)MBString.Str_Num_Val(CurTrn[1]);
								int CurYr = (int)MBString.Str_Num_Val(CurTrn[4]);
								// Transactions before the start period are added to the opening
								// balance. For example, begbal 100 plus an earlier debit of 50 and
								// credit of 20 gives 130. An in-range transaction only sets r to
								// -1, and later transactions are ignored.
								if (ReportUtilities.TransactionIsBeforeFirstPeriodYearCriteria(CurPrd, CurYr, FrmPrd, FrmYr1))
								{
									CurClnBal = CurClnBal + MBString.Str_Num_Val(CurTrn[2]) - MBString.Str_Num_Val(CurTrn[3]);
								}
								else if (ReportUtilities.TransactionIsBetweeenPeriodYearCriteria(CurPrd, CurYr, FrmPrd, ToPrd, FrmYr1, ToYr1))
								{
									r = -1;
								}
							}
							// A client is printed if it has activity in range, or for every client
							// when RptCk1 is 0.
							if (r == -1 || GlobalValues.RptCk1 == 0)
							{
								ReportUtilities.Rpt_Wid_Orp(conn, "1,2,3,4", RptLns, GlobalValues.RptHdr, ref RetVal, ref RptLnRec);
								CurClnNme = ZalriRix.DataAccess.MiddleMan.GetField(conn, "reccln", "clnnme", RecLst[1], "recnum");
								RptV[1] = RecLst[1].Trim() + " - " + CurClnNme;
								RptV[2] = CurClnBal.ToString(fmt);
								// Writes the client header row with the name and the opening
								// balance. The GUID of its balance cell goes into lcTmpBal, so the
								// first detail row's balance chains from it.
								ReportUtilities.Rpt_Usg_Str(conn, "lgrtrn*clnnme,lgrtrn*balnce", RptLns[1], RptV, ref RetVal, ref RptLnRec, ref GlobalValues.RptHdr, "lgrtrn*balnce", PageObject.eRowType.FunctionRow);
								lcTmpBal = ReportUtilities.GetLastReportGUID();
								NewRow1 = true;
								WidCols = ReportUtilities.GetBottomDetailRows(RptLns[1] + GlobalValues.CrtLnf, RetVal, ref recnoStart);
								ReportUtilities.CodedReportMiracleWorker(RptLns[1], WidCols, mDrillDownController, ref recnoStart, "reccln.recnum", "lgrtrn*clnnme", "", "", true);
								Tbls = "lgrtrn.recnum,lgrtrn.trnnum,lgrtrn.trndte,lgrtrn.dscrpt,lgtnln.dbtamt,lgtnln.crdamt";
								string GrpCrt = ReportUtilities.GetPeriodYearBetweenCriteria("lgrtrn.actprd", ReportObjects.PeriodYearSelection1, ReportObjects.PeriodYearSelection2);
								// Ordering by transaction and line number makes the running
								// balance build up in posting order.
								query2 = "Select " + Tbls + " from lgtnln,lgrtrn,lgtnln Inner Join lgrtrn on lgtnln.recnum = lgrtrn.recnum Where lgtnln.lgract = " + GlobalValues.LgrDed[2].ToString() + " And lgtnln.subact = " + MBString.Str_Num_Val(RecLst[1]).ToString() + " And lgrtrn.status < 3 And " + GrpCrt + " Order By lgtnln.recnum, lgtnln.linnum";
								// The detail columns are 1 recnum, 2 trnnum, 3 date, 4
								// description, 5 debit and 6 credit.
								CurTrn = new string[7];
								RowData TrnRecCol2 = conn.ReadData(query2);
								System.Collections.Generic.List<string> oTrnRec2 = TrnRecCol2.GetFieldData();
								DtlYTD_Tot = default(decimal);
								DtlYTD_Dbt = default(decimal);
								DtlYTD_Crd = default(decimal);
								string Row1Dbt = string.Empty;
								string Row2Dbt = string.Empty;
								string Row1Crd = string.Empty;
								string Row2Crd = string.Empty;
								string Row2Bal = string.Empty;
								string cFormula1;
								string DrillRows;
								foreach(string sTrn in oTrnRec2)
								{
									CurTrn = ZalriRix.StringUtilities.MBString.ConvertToStringArray(sTrn);
									// Each row carries the running balance. For example, 130 plus
									// a debit of 40 minus a credit of 0 gives 170.
									CurClnBal = CurClnBal + MBString.Str_Num_Val(CurTrn[5]) - MBString.Str_Num_Val(CurTrn[6]);
									ReportUtilities.Rpt_Wid_Orp(conn, "2,3,4", RptLns, GlobalValues.RptHdr, ref RetVal, ref RptLnRec);
									RptLn[1] = CurTrn[1];
									RptLn[2] = CurTrn[2];
									RptLn[3] = CurTrn[3];
									RptLn[4] = CurTrn[4];
									RptLn[5] = CurTrn[5];
									RptLn[6] = CurTrn[6];
									RptLn[7] = MBString.Str_Fmt_Cur(CurClnBal);
									// The balance cell formula is the previous balance GUID plus
									// this row's debit minus its credit. CHR164 separates the
									// column from the formula, and CHR167 encloses each GUID.
									string BalFrml = "lgrtrn*balnce" + GlobalValues.CHR164 + GlobalValues.CHR167 + lcTmpBal + GlobalValues.CHR167 + "+" + GlobalValues.CHR167 + "lgrtrn*dbtamt" + GlobalValues.CHR167 + "-" + GlobalValues.CHR167 + "lgrtrn*crdamt" + GlobalValues.CHR167;
									ReportUtilities.Rpt_Usg_Str(conn, "lgrtrn*recnum,lgrtrn*trnnum,lgrtrn*trndte,lgrtrn*dscrpt,lgrtrn*dbtamt,lgrtrn*crdamt,lgrtrn*balnce", RptLns[2], RptLn, ref RetVal, ref RptLnRec, ref GlobalValues.RptHdr, "lgrtrn*dbtamt,lgrtrn*crdamt,lgrtrn*balnce", BalFrml);
									// The last row's horizontal formula becomes the subtotal's
									// balance formula.
									Row2Bal = ReportUtilities.GetLastHorizontalFormula();
									// The first detail row of a client fixes both ends of the
									// debit and credit ranges, and later rows move only the end.
									// The balance GUID is refreshed on every row so the next row
									// chains from it. The GUID list is parsed as debit, credit,
									// balance.
									if (NewRow1)
									{
										GrdBal = ReportUtilities.GetLastReportGUIDs(3);
										Row1Dbt = MBString.Str_Nxt_Stx(ref GrdBal, ",");
										Row2Dbt = Row1Dbt;
										Row1Crd = MBString.Str_Nxt_Stx(ref GrdBal, ",");
										Row2Crd = Row1Crd;
										lcTmpBal = MBString.Str_Nxt_Stx(ref GrdBal, ",");
										NewRow1 = false;
									}
									else
									{
										GrdBal = ReportUtilities.GetLastReportGUIDs(3);
										Row2Dbt = MBString.Str_Nxt_Stx(ref GrdBal, ",");
										Row2Crd = MBString.Str_Nxt_Stx(ref GrdBal, ",");
										lcTmpBal = MBString.Str_Nxt_Stx(ref GrdBal, ",");
									}
									WidCols = ReportUtilities.GetBottomDetailRows(RptLns[2] + GlobalValues.CrtLnf, RetVal, ref recnoStart);
									ReportUtilities.CodedReportMiracleWorker(RptLns[2], WidCols, mDrillDownController, ref recnoStart, "lgrtrn.recnum", "lgrtrn*recnum", "", "", false);
									DtlYTD_Tot = DtlYTD_Tot + CurClnBal;
									DtlYTD_Dbt = DtlYTD_Dbt + MBString.Str_Num_Val(CurTrn[5]);
									DtlYTD_Crd = DtlYTD_Crd + MBString.Str_Num_Val(CurTrn[6]);
								}
								ReportUtilities.Rpt_Usg_Str(conn, "", RptLns[3], RecLst, ref RetVal, ref RptLnRec, ref GlobalValues.RptHdr);
								RptTot[1] = DtlYTD_Dbt.ToString(fmt);
								RptTot[2] = DtlYTD_Crd.ToString(fmt);
								RptTot[3] = CurClnBal.ToString(fmt);
								DrillRows = string.Empty;
								// Builds Sum(first..last) over the client's detail rows. These
								// strings are declared per client, so a client with no detail rows
								// gets no debit or credit formula.
								if (Row1Dbt.Length > 0)
								{
									cFormula1 = "Sum(" + GlobalValues.CHR167 + Row1Dbt + GlobalValues.CHR167 + ".." + GlobalValues.CHR167 + Row2Dbt + GlobalValues.CHR167 + ")";
									DrillRows = "lgrtrn*dbtamt" + GlobalValues.CHR164 + cFormula1;
								}
								if (Row1Crd.Length > 0)
								{
									cFormula1 = "Sum(" + GlobalValues.CHR167 + Row1Crd + GlobalValues.CHR167 + ".." + GlobalValues.CHR167 + Row2Crd + GlobalValues.CHR167 + ")";
									// CHR177 separates one column's formula from the next.
									DrillRows = DrillRows + GlobalValues.CHR177 + "lgrtrn*crdamt" + GlobalValues.CHR164 + cFormula1;
								}
								if (Row2Bal.Length > 0)
								{
									DrillRows = DrillRows + GlobalValues.CHR177 + "lgrtrn*balnce" + GlobalValues.CHR164 + Row2Bal;
								}
								else
								{
									// With no detail rows, the subtotal balance points at the
									// header row's opening balance cell.
									DrillRows = DrillRows + GlobalValues.CHR177 + "lgrtrn*balnce" + GlobalValues.CHR164 + GlobalValues.CHR167 + lcTmpBal + GlobalValues.CHR167;
								}
								ReportUtilities.Rpt_Usg_Str(conn, "lgrtrn*dbtamt,lgrtrn*crdamt,lgrtrn*balnce", RptLns[4], RptTot, ref RetVal, ref RptLnRec, ref GlobalValues.RptHdr, "lgrtrn*dbtamt,lgrtrn*crdamt,lgrtrn*balnce", DrillRows);
								GrdBal = ReportUtilities.GetLastReportGUIDs(3);
								GrdBal1 = MBString.Str_Nxt_Stx(ref GrdBal, ",");
								GrdBal2 = MBString.Str_Nxt_Stx(ref GrdBal, ",");
								GrdBal3 = MBString.Str_Nxt_Stx(ref GrdBal, ",");
								// After two clients, Guid1 holds "+§g1§+§g2§", with § standing for
								// CHR167, so the leading plus is part of the formula.
								Guid1 = Guid1 + "+" + GlobalValues.CHR167 + GrdBal1 + GlobalValues.CHR167;
								Guid2 = Guid2 + "+" + GlobalValues.CHR167 + GrdBal2 + GlobalValues.CHR167;
								Guid3 = Guid3 + "+" + GlobalValues.CHR167 + GrdBal3 + GlobalValues.CHR167;
								ReportUtilities.Rpt_Usg_Str(conn, "", RptLns[5], RecLst, ref RetVal, ref RptLnRec, ref GlobalValues.RptHdr);
								// The grand totals add each printed client's debits, credits and
								// closing balance.
								Grd_Tot_Dbt += DtlYTD_Dbt;
								Grd_Tot_Crd += DtlYTD_Crd;
								Grd_Tot_Amt += CurClnBal;
							}
							// RecLst is reset to empty values of the same length, so later lines
							// written from it show no field data.
							RecLst = new string[RecLst.GetUpperBound(0) + 1];
						}
						// Only a run that was not stopped writes the grand total and ends the
						// report.
						if (!RptStopped)
						{
							RptTot[1] = Grd_Tot_Dbt.ToString(fmt);
							RptTot[2] = Grd_Tot_Crd.ToString(fmt);
							RptTot[3] = Grd_Tot_Amt.ToString(fmt);
							ReportUtilities.Rpt_Wid_Orp(conn, "7,6", RptLns, GlobalValues.RptHdr, ref RetVal, ref RptLnRec);
							ReportUtilities.Rpt_Usg_Str(conn, "", RptLns[7], RecLst, ref RetVal, ref RptLnRec, ref GlobalValues.RptHdr);
							FrmCrtCmb1 = string.Empty;
							if (Guid1.Length > 0)
							{
								FrmCrtCmb1 = "lgrtrn*dbtamt" + GlobalValues.CHR164 + Guid1;
							}
							if (Guid2.Length > 0)
							{
								FrmCrtCmb1 = FrmCrtCmb1 + GlobalValues.CHR177 + "lgrtrn*crdamt" + GlobalValues.CHR164 + Guid2;
							}
							if (Guid3.Length > 0)
							{
								FrmCrtCmb1 = FrmCrtCmb1 + GlobalValues.CHR177 + "lgrtrn*balnce" + GlobalValues.CHR164 + Guid3;
							}
							ReportUtilities.Rpt_Usg_Str(conn, "lgrtrn*dbtamt,lgrtrn*crdamt,lgrtrn*balnce", RptLns[6], RptTot, ref RetVal, ref RptLnRec, ref GlobalValues.RptHdr, "lgrtrn*dbtamt,lgrtrn*crdamt,lgrtrn*balnce", FrmCrtCmb1);
							ReportUtilities.Rpt_End_Rpt(conn, ref RetVal);
						}
					}
					// On the normal path the key fields are restored here, and the finally block
					// restores them again.
					ReportObjects.DataField1[1] = Fld1;
					ReportObjects.DataField2[1] = Fld2;
				}
			}
			catch (CustomErrorException tmpVar)
			{
				Sage.Diagnostics.Log.Exception(tmpVar,"","");
				throw;
			}
			catch (NoRecordsFoundException tmpVar2)
			{
				Sage.Diagnostics.Log.Exception(tmpVar2, "", "");
				throw;
			}
			catch (System.Exception ex)
			{
				Sage.Diagnostics.Log.Exception(ex, "", "");
				// Any other exception is wrapped in a CustomErrorException that names this method.
				// The two exceptions above pass through unchanged.
				throw new CustomErrorException("Error in Rpt11010451. " + ex.Message);
			}
			finally
			{
				// The fields are restored here even when an exception is thrown after they were
				// swapped.
				if (FldSwapped)
				{
					ReportObjects.DataField1[1] = Fld1;
					ReportObjects.DataField2[1] = Fld2;
				}
			}
		}
		// ==== End of Rpt11010451 ==============================================

		// === Start of Rpt11010291 =================================================

		public static void Rpt11010291(string[] RptLns)
		{
			// Forwards the report lines with null as the second argument.
			ServiceReports.Rpt11010291(RptLns, null);
		}
		// ==== End of Rpt11010291 ==============================================
	}
}
