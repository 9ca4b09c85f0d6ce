/*
 * Prints a per-job summary of cost codes grouped by division. For each selected job it adds up
 * three amounts for every cost code: approved change-order amounts, proposal line amounts and
 * billed job-cost amounts. It prints one detail row for each code with any nonzero amount, a
 * subtotal whenever the division number rises, and a job total at the end. Cost codes are read
 * once into parallel arrays that start at index 1. The jobs come from a timmat query narrowed by
 * the report's where settings, for which ReportObjects.DataField1[1] and DataField2[1] are pointed
 * at timmat.recnum for the run and put back afterwards.
 */
using System;
using System.Collections.Generic;
using Sage.Diagnostics;
using NorveTor.SQL;
using ZalriRix.DataAccess;
using ZalriRix.PrintingUtilities;
using ZalriRix.ReportManager;
using ZalriRix.StringUtilities;
namespace ZalriRix.Reporting
{
	public partial class ReceivableReports
	{
		/// <summary>
		/// RptLns holds the report's layout lines by index, and entries 1 through 7 are read, so it
		/// must have at least eight elements. NoRecordsFoundException and CustomErrorException are
		/// logged and rethrown. Any other exception is logged and rethrown as a
		/// CustomErrorException whose message names this method.
		/// </summary>
		public static void Rpt03100836(string[] RptLns)
		{
			// Accumulators for one cost code, each indexed by cost type with slot 0 holding the
			// sum of all types: Amts for approved change lines, Amts2 for proposal lines, Amts3
			// for billed job cost.
			decimal[] Amts = new decimal[10];
			decimal[] Amts2 = new decimal[10];
			decimal[] Amts3 = new decimal[10];
			// Tot1 is the running division subtotal and Tot2 the job total. Slots 1 to 4 hold
			// budget, change, billed and balance, and slot 0 is never used.
			decimal[] Tot1 = new decimal[5];
			decimal[] Tot2 = new decimal[6];
			decimal[] Tot3 = new decimal[7];
			decimal[] Tot4 = new decimal[7];
			// Cell text handed to Rpt_Usg_Str. Detail rows fill slots 1 to 8 and total rows fill
			// slots 1 to 6.
			string[] Amts4 = new string[11];
			Tot3 = new decimal[7];
			Tot4 = new decimal[7];
			// Parallel arrays filled from cstcde with index 0 left empty: DblVar2 holds recnum,
			// VarArray2 the trimmed cdenme and DblVar3 divnum.
			decimal[] DblVar3 = Array.Empty<decimal>();
			decimal[] DblVar2 = Array.Empty<decimal>();
			string[] VarArray2 = Array.Empty<string>();
			string Fields = string.Empty;
			string Ptr = string.Empty;
			int DivCount = 0;
			int DivRcds = 0;
			string rptHdrLocal = string.Empty;
			string RcdPtrs = string.Empty;
			int DivRow = 0;
			string Field5 = string.Empty;
			int LineSts = 0;
			string Field6 = string.Empty;
			string Field7 = string.Empty;
			string WhereFlds = string.Empty;
			string LinFields = string.Empty;
			string CstFlds = string.Empty;
			string CstWhr = string.Empty;
			string Fields3 = string.Empty;
			int WhereRcds = 0;
			int FldCnt = 0;
			decimal JobVar = 0m;
			decimal LastDiv = 0m;
			decimal DivVar = 0m;
			decimal ExpTot = 0m;
			string ChgFlds = string.Empty;
			string ChgStr = string.Empty;
			int FieldCount = 0;
			string PrpFlds = string.Empty;
			string PrpStr = string.Empty;
			string JCFlds = string.Empty;
			string JCStr = string.Empty;
			int Count2 = 0;
			decimal BilTot = 0m;
			string String3 = string.Empty;
			string PGFlds = string.Empty;
			string PRFlds = string.Empty;
			string GrnTxt = string.Empty;
			bool Stopped = false;
			// Set only after the two DataField values are captured, so finally never overwrites
			// them with empty strings when an error comes earlier.
			bool FieldsSaved = false;
			try
			{
				using (Connection cn = DatabaseConnection.singleton.Database.CreateConnection())
				{
					Fields = "cstcde.recnum,cstcde.cdenme,cstcde.divnum";
					Ptr = "Select " + Fields + " From cstcde order by cstcde.divnum,cstcde.recnum";
					string[] Strings2 = new string[4];
					RowData Rd2 = cn.ReadData(Ptr);
					// Each row grows all three arrays by one slot through copying, so row n lands
					// at index n. The order by divnum, then recnum, is what lets the job loop
					// detect a new division simply by seeing a larger divnum.
					foreach (string FieldData2 in Rd2.GetFieldData())
					{
						Strings2 = MBString.ConvertToStringArray(FieldData2);
						DivCount++;
						decimal[] Dblary10 = new decimal[DivCount + 1];
						Array.Copy(DblVar2, Dblary10, Math.Min(DblVar2.Length, Dblary10.Length));
						DblVar2 = Dblary10;
						string[] StrAry2 = new string[DivCount + 1];
						Array.Copy(VarArray2, StrAry2, Math.Min(VarArray2.Length, StrAry2.Length));
						VarArray2 = StrAry2;
						decimal[] DblAry = new decimal[DivCount + 1];
						Array.Copy(DblVar3, DblAry, Math.Min(DblVar3.Length, DblAry.Length));
						DblVar3 = DblAry;
						DblVar2[DivCount] = MBString.Str_Num_Val(Strings2[1]);
						VarArray2[DivCount] = Strings2[2].Trim();
						DblVar3[DivCount] = MBString.Str_Num_Val(Strings2[3]);
					}
					// Equals DivCount when any cost code exists. With no rows the arrays are still
					// Array.Empty, whose upper bound is -1, so the DivRcds > 0 test below skips
					// every job body.
					DivRcds = DblVar2.GetUpperBound(0);
					rptHdrLocal = GlobalValues.RptHdr;
					RcdPtrs = GlobalValues.RptHdr;
					// Adds the third tab-separated value of each header record into DivRow. The
					// loop ends only once the ref calls have consumed RcdPtrs. The final count is
					// kept in LineSts as the starting row for every job.
					while (RcdPtrs.Length > 0)
					{
						DivRow = (int)(DivRow + MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref RcdPtrs, "\t")));
						LineSts = DivRow;
						Field5 = MBString.Str_Nxt_Str(2, ref RcdPtrs, GlobalValues.CrtLnf);
					}
					// The shared DataField values are saved before being replaced, because
					// Rpt_Whr_Rpt builds the job filter from them.
					Field6 = ReportObjects.DataField1[1];
					Field7 = ReportObjects.DataField2[1];
					FieldsSaved = true;
					ReportObjects.DataField1[1] = "timmat.recnum";
					ReportObjects.DataField2[1] = "timmat.recnum";
					ReportUtilities.Rpt_Whr_Rpt(cn, "timmat.recnum", ref WhereFlds);
					String3 = ReportUtilities.BuildNewQuery("Select timmat.recnum From timmat", WhereFlds, " Order By timmat.recnum");
					LinFields = "timmat.recnum,cstcde.recnum,cstcde.cdenme,cstcde.divnum";
					LinFields += ",actrec.jobnme";
					if (GlobalValues.RptCk2 == 1)
					{
						LinFields += ",timmat.otrhdn,timmat.otrshw,timmat.otrovh,timmat.otrpft,timmat.cs6hdn,timmat.cs6shw,timmat.cs6ovh,timmat.cs6pft,timmat.cs7hdn,timmat.cs7shw,timmat.cs7ovh,timmat.cs7pft,timmat.cs8hdn,timmat.cs8shw,timmat.cs8ovh,timmat.cs8pft,timmat.cs9hdn,timmat.cs9shw,timmat.cs9ovh,timmat.cs9pft";
					}
					LinFields += ",pmcgln.csttyp,pmcgln.aprprc,prmchg.status,prmchg.jobnum,pmcgln.cstcde";
					LinFields += ",prplin.matprp,prplin.labprp,prplin.eqpprp,prplin.subprp,prplin.othprp,prplin.usrcs6,prplin.usrcs7,prplin.usrcs8,prplin.usrcs9,prplin.cstcde";
					LinFields += ",jobcst.bllsts,jobcst.blgamt,jobcst.csttyp,jobcst.status,jobcst.jobnum,jobcst.cstcde";
					CstFlds = StandardReports.Rpt_Fld_Clc();
					CstWhr = StandardReports.Rpt_Whr_Fld();
					LinFields = LinFields + CstFlds + CstWhr;
					// A result of -1 sets the stop light and skips the report. Otherwise the job
					// query runs.
					if (StandardReports.Rpt_Chk_Scr(ref LinFields) == -1)
					{
						PrintingStopLight.IsRed = true;
					}
					else
					{
						RowData Rd3 = cn.ReadData(String3, false, out Fields3, false, false);
						List<string> FieldStr = Rd3.GetFieldData();
						WhereRcds = FieldStr.Count;
						FldCnt = MBString.Str_Ins_Cnt(Fields3, ",") + 1;
						string[] JobRow = new string[FldCnt + 1];
						// No matching jobs ends the run with NoRecordsFoundException. The finally
						// block still restores the DataField values.
						if (WhereRcds == 0)
						{
							PrintingStopLight.IsRed = true;
							throw new NoRecordsFoundException();
						}
						// Formula text for the percent and contract columns. Each formula is a
						// field name, then CHR164, then an expression with every referenced field
						// wrapped in CHR167. Here percnt is 100 times billed over (budget plus
						// change), and contrc is budget plus change.
						PGFlds = "acrinv*percnt" + GlobalValues.CHR164 + "(100*" + GlobalValues.CHR167 + "acrinv*billamt" + GlobalValues.CHR167 + ")/(" + GlobalValues.CHR167 + "acrinv*budget" + GlobalValues.CHR167 + "+" + GlobalValues.CHR167 + "acrinv*change" + GlobalValues.CHR167 + ")";
						PRFlds = "acrinv*contrc" + GlobalValues.CHR164 + GlobalValues.CHR167 + "acrinv*budget" + GlobalValues.CHR167 + "+" + GlobalValues.CHR167 + "acrinv*change" + GlobalValues.CHR167;
						foreach (string FieldData3 in FieldStr)
						{
							JobRow = MBString.ConvertToStringArray(FieldData3);
							System.Windows.Forms.Application.DoEvents();
							if (PrintingStopLight.IsRed)
							{
								break;
							}
							// Every job restarts from the saved header text and row count, so page
							// position does not carry over from the previous job.
							rptHdrLocal = GlobalValues.RptHdr;
							DivRow = LineSts;
							JobVar = MBString.Str_Num_Val(JobRow[1]);
							GlobalValues.RepSel = "Job# " + JobVar.ToString() + " " + MiddleMan.GetField(cn, "actrec", "jobnme", JobVar.ToString(), "recnum");
							// LastDiv of 0 means the first code with a positive divnum always
							// opens a division band. Codes whose divnum is 0 or below never exceed
							// it, so they print without a division header.
							LastDiv = 0m;
							Tot1 = new decimal[5];
							if (DivRcds > 0)
							{
								Tot2 = new decimal[6];
								Tot3 = new decimal[7];
								Tot4 = new decimal[7];
								for (int i = 1; i <= DivCount; i++)
								{
									System.Windows.Forms.Application.DoEvents();
									if (PrintingStopLight.IsRed)
									{
										Stopped = true;
										break;
									}
									DivVar = DblVar2[i];
									ExpTot = DblVar3[i];
									Amts = new decimal[10];
									Amts2 = new decimal[10];
									Amts3 = new decimal[10];
									ChgFlds = "pmcgln.csttyp,pmcgln.aprprc";
									// Approved change lines (prmchg.status 1) for this job and
									// cost code. Rows are bucketed by pmcgln.csttyp.
									ChgStr = "Select " + ChgFlds + " From pmcgln,prmchg,pmcgln Inner Join prmchg On pmcgln.recnum = prmchg.recnum Where prmchg.status = 1 And prmchg.jobnum = " + JobVar.ToString() + " And pmcgln.cstcde = " + DivVar.ToString();
									Strings2 = new string[4];
									RowData Rd4 = cn.ReadData(ChgStr);
									List<string> Fields8 = Rd4.GetFieldData();
									foreach (string FieldData4 in Fields8)
									{
										Strings2 = MBString.ConvertToStringArray(FieldData4);
										FieldCount = (int)MBString.Str_Num_Val(Strings2[1]);
										// csttyp must be 0 to 9. Any other value throws
										// IndexOutOfRangeException, which the outer catch turns
										// into a CustomErrorException.
										Amts[FieldCount] += MBString.Str_Num_Val(Strings2[2]);
										Amts[0] += MBString.Str_Num_Val(Strings2[2]);
									}
									PrpFlds = "prplin.matprp,prplin.labprp,prplin.eqpprp,prplin.subprp,prplin.othprp,prplin.usrcs6,prplin.usrcs7,prplin.usrcs8,prplin.usrcs9";
									PrpStr = "Select " + PrpFlds + " From prplin Where recnum = " + JobVar.ToString() + " And cstcde = " + DivVar.ToString();
									Strings2 = new string[10];
									RowData Rd5 = cn.ReadData(PrpStr);
									List<string> PrpRows = Rd5.GetFieldData();
									foreach (string FieldData5 in PrpRows)
									{
										Strings2 = MBString.ConvertToStringArray(FieldData5);
										// The nine proposal columns map to slots 1 to 9, matching
										// the cost-type slots used for the change lines.
										for (int j = 1; j <= 9; j++)
										{
											Amts2[j] += MBString.Str_Num_Val(Strings2[j]);
											Amts2[0] += MBString.Str_Num_Val(Strings2[j]);
										}
									}
									JCFlds = "jobcst.bllsts,jobcst.blgamt,jobcst.csttyp,jobcst.shwamt";
									JCStr = "Select " + JCFlds + " From jobcst Where status = 1 and jobnum = " + JobVar.ToString() + " And cstcde = " + DivVar.ToString();
									Strings2 = new string[5];
									RowData Rd = cn.ReadData(JCStr);
									List<string> JCRows = Rd.GetFieldData();
									foreach (string FieldData6 in JCRows)
									{
										Strings2 = MBString.ConvertToStringArray(FieldData6);
										FieldCount = (int)MBString.Str_Num_Val(Strings2[3]);
										Count2 = (int)MBString.Str_Num_Val(Strings2[1]);
										// Columns are bllsts, blgamt, csttyp, shwamt, and each
										// counted row adds blgamt plus shwamt. A bllsts of 3
										// always counts, 1 counts only when RptCk1 is 1, and any
										// other value is ignored.
										switch (Count2)
										{
										case 1:
											if (GlobalValues.RptCk1 == 1)
											{
												BilTot = MBString.Str_Num_Val(Strings2[2]) + MBString.Str_Num_Val(Strings2[4]);
												Amts3[FieldCount] += BilTot;
												Amts3[0] += BilTot;
											}
											break;
										case 3:
											BilTot = MBString.Str_Num_Val(Strings2[2]) + MBString.Str_Num_Val(Strings2[4]);
											Amts3[FieldCount] += BilTot;
											Amts3[0] += BilTot;
											break;
										}
									}
									// Codes with nothing in any of the three sources produce no
									// row and do not touch the totals.
									if (Math.Abs(Amts3[0]) > 0m || Math.Abs(Amts2[0]) > 0m || Math.Abs(Amts[0]) > 0m)
									{
										// A larger divnum starts a new division. The previous
										// division's subtotal is printed first, but only if it had
										// any nonzero figure, then the new division's number and
										// name from cstdiv are printed as a band row, and Tot1 is
										// cleared.
										if (ExpTot > LastDiv)
										{
											if (Math.Abs(Tot1[1]) > 0m || Math.Abs(Tot1[2]) > 0m || Math.Abs(Tot1[3]) > 0m || Math.Abs(Tot1[4]) > 0m)
											{
												Amts4[1] = MBString.Str_Fmt_Cur(Tot1[1]);
												Amts4[2] = MBString.Str_Fmt_Cur(Tot1[2]);
												Amts4[3] = MBString.Str_Fmt_Cur(Tot1[1] + Tot1[2]);
												GrnTxt = PRFlds;
												Amts4[4] = MBString.Str_Fmt_Cur(Tot1[3]);
												Amts4[6] = MBString.Str_Fmt_Cur(Tot1[4]);
												if (Tot1[1] + Tot1[2] > 0m)
												{
													Amts4[5] = MBString.Str_Fmt_Cur(100m * Tot1[3] / (Tot1[1] + Tot1[2]));
													GrnTxt = GrnTxt + GlobalValues.CHR177 + PGFlds;
												}
												else
												{
													Amts4[5] = "";
												}
												ReportUtilities.Rpt_Wid_Orp(cn, "3,4", RptLns, GlobalValues.RptHdr, ref rptHdrLocal, ref DivRow);
												ReportUtilities.Rpt_Usg_Str(cn, "", RptLns[3], Amts4, ref rptHdrLocal, ref DivRow, ref GlobalValues.RptHdr);
												ReportUtilities.Rpt_Usg_Str(cn, "acrinv*budget,acrinv*change,acrinv*contr,acrinv*billamt,acrinv*percnt,acrinv*balnce", RptLns[4], Amts4, ref rptHdrLocal, ref DivRow, ref GlobalValues.RptHdr, "acrinv*budget,acrinv*change,acrinv*contr,acrinv*billamt,acrinv*percnt,acrinv*balnce", GrnTxt, PageObject.eRowType.SubTotal);
												ReportUtilities.Rpt_Usg_Str(cn, "", RptLns[5], Amts4, ref rptHdrLocal, ref DivRow, ref GlobalValues.RptHdr);
											}
											ReportUtilities.Rpt_Wid_Orp(cn, "1,2", RptLns, GlobalValues.RptHdr, ref rptHdrLocal, ref DivRow);
											Amts4[1] = DblVar3[i].ToString();
											Amts4[2] = MiddleMan.GetField(cn, "cstdiv", "divnme", DblVar3[i].ToString(), "recnum");
											ReportUtilities.Rpt_Usg_Str(cn, "acrinv*divnum,acrinv*divnme", RptLns[1], Amts4, ref rptHdrLocal, ref DivRow, ref GlobalValues.RptHdr, PageObject.eRowType.BandRow);
											Tot1 = new decimal[5];
											LastDiv = ExpTot;
										}
										// Detail cells are code, name, budget, change, contract,
										// billed, percent and balance. For example, budget 1000,
										// change 200 and billed 300 give contract 1200, percent 25
										// and balance 900.
										Amts4[1] = DivVar.ToString("########0.000");
										Amts4[2] = VarArray2[i];
										Amts4[3] = MBString.Str_Fmt_Num(Amts2[0]);
										Amts4[4] = MBString.Str_Fmt_Num(Amts[0]);
										Amts4[5] = MBString.Str_Fmt_Num(Amts2[0] + Amts[0]);
										GrnTxt = PRFlds;
										Amts4[6] = MBString.Str_Fmt_Num(Amts3[0]);
										// Percent and its formula are only produced when the
										// contract is positive. This avoids division by zero and
										// leaves the cell blank for zero or negative contracts.
										if (Amts2[0] + Amts[0] > 0m)
										{
											Amts4[7] = MBString.Str_Fmt_Num(100m * Amts3[0] / (Amts2[0] + Amts[0]));
											GrnTxt = GrnTxt + GlobalValues.CHR177 + PGFlds;
										}
										else
										{
											Amts4[7] = "";
										}
										Amts4[8] = MBString.Str_Fmt_Num(Amts2[0] + Amts[0] - Amts3[0]);
										GrnTxt = GrnTxt + GlobalValues.CHR177 + "acrinv*balnce" + GlobalValues.CHR164 + "(" + GlobalValues.CHR167 + "acrinv*budget" + GlobalValues.CHR167 + "+" + GlobalValues.CHR167 + "acrinv*change" + GlobalValues.CHR167 + ")-" + GlobalValues.CHR167 + "acrinv*billamt" + GlobalValues.CHR167;
										ReportUtilities.Rpt_Usg_Str(cn, "acrinv*cstcde,acrinv*cdenme,acrinv*budget,acrinv*change,acrinv*contrc,acrinv*billamt,acrinv*percnt,acrinv*balnce", RptLns[2], Amts4, ref rptHdrLocal, ref DivRow, ref GlobalValues.RptHdr, "acrinv*budget,acrinv*change,acrinv*contrc,acrinv*billamt,acrinv*percnt,acrinv*balnce", GrnTxt);
										// Each printed code adds into both the job total and the
										// current division subtotal.
										Tot2[1] += Amts2[0];
										Tot2[2] += Amts[0];
										Tot2[3] += Amts3[0];
										Tot2[4] += Amts2[0] + Amts[0] - Amts3[0];
										Tot1[1] += Amts2[0];
										Tot1[2] += Amts[0];
										Tot1[3] += Amts3[0];
										Tot1[4] += Amts2[0] + Amts[0] - Amts3[0];
									}
								}
								// A stop inside the cost-code loop also leaves the job loop, so no
								// totals or end-of-report output follow for the interrupted job.
								if (Stopped)
								{
									break;
								}
								// Closes the last division, which no later divnum increase will
								// trigger.
								if (Math.Abs(Tot1[1]) > 0m || Math.Abs(Tot1[2]) > 0m || Math.Abs(Tot1[3]) > 0m || Math.Abs(Tot1[4]) > 0m)
								{
									Amts4[1] = MBString.Str_Fmt_Cur(Tot1[1]);
									Amts4[2] = MBString.Str_Fmt_Cur(Tot1[2]);
									Amts4[3] = MBString.Str_Fmt_Cur(Tot1[1] + Tot1[2]);
									GrnTxt = PRFlds;
									Amts4[4] = MBString.Str_Fmt_Cur(Tot1[3]);
									Amts4[6] = MBString.Str_Fmt_Cur(Tot1[4]);
									if (Tot1[1] + Tot1[2] > 0m)
									{
										Amts4[5] = MBString.Str_Fmt_Cur(100m * Tot1[3] / (Tot1[1] + Tot1[2]));
										GrnTxt = GrnTxt + GlobalValues.CHR177 + PGFlds;
									}
									else
									{
										Amts4[5] = "";
									}
									ReportUtilities.Rpt_Wid_Orp(cn, "3,4", RptLns, GlobalValues.RptHdr, ref rptHdrLocal, ref DivRow);
									ReportUtilities.Rpt_Usg_Str(cn, "", RptLns[3], Amts4, ref rptHdrLocal, ref DivRow, ref GlobalValues.RptHdr);
									ReportUtilities.Rpt_Usg_Str(cn, "acrinv*budget,acrinv*change,acrinv*contr,acrinv*billamt,acrinv*percnt,acrinv*balnce", RptLns[4], Amts4, ref rptHdrLocal, ref DivRow, ref GlobalValues.RptHdr, "acrinv*budget,acrinv*change,acrinv*contr,acrinv*billamt,acrinv*percnt,acrinv*balnce", GrnTxt, PageObject.eRowType.SubTotal);
									ReportUtilities.Rpt_Usg_Str(cn, "", RptLns[5], Amts4, ref rptHdrLocal, ref DivRow, ref GlobalValues.RptHdr);
								}
								Amts4[1] = MBString.Str_Fmt_Cur(Tot2[1]);
								Amts4[2] = MBString.Str_Fmt_Cur(Tot2[2]);
								Amts4[3] = MBString.Str_Fmt_Cur(Tot2[1] + Tot2[2]);
								GrnTxt = PRFlds;
								Amts4[4] = MBString.Str_Fmt_Cur(Tot2[3]);
								Amts4[6] = MBString.Str_Fmt_Cur(Tot2[4]);
								if (Tot2[1] + Tot2[2] > 0m)
								{
									Amts4[5] = MBString.Str_Fmt_Cur(100m * Tot2[3] / (Tot2[1] + Tot2[2]));
									GrnTxt = GrnTxt + GlobalValues.CHR177 + PGFlds;
								}
								else
								{
									Amts4[5] = "";
								}
								ReportUtilities.Rpt_Wid_Orp(cn, "6,7", RptLns, GlobalValues.RptHdr, ref rptHdrLocal, ref DivRow);
								ReportUtilities.Rpt_Usg_Str(cn, "", RptLns[6], Amts4, ref rptHdrLocal, ref DivRow, ref GlobalValues.RptHdr);
								ReportUtilities.Rpt_Usg_Str(cn, "acrinv*budget,acrinv*change,acrinv*contrc,acrinv*billamt,acrinv*percnt,acrinv*balnce", RptLns[7], Amts4, ref rptHdrLocal, ref DivRow, ref GlobalValues.RptHdr, "acrinv*budget,acrinv*change,acrinv*contrc,acrinv*billamt,acrinv*percnt,acrinv*balnce", GrnTxt, PageObject.eRowType.DetailFooter);
							}
							// Runs for every job, including when DivRcds is not positive and
							// nothing else was printed.
							ReportUtilities.Rpt_End_Rpt(cn, ref rptHdrLocal);
							JobRow = new string[JobRow.GetUpperBound(0) + 1];
						}
					}
					// Restored on the normal path. The finally block repeats this so the values
					// are also restored after exceptions and early stops.
					ReportObjects.DataField1[1] = Field6;
					ReportObjects.DataField2[1] = Field7;
				}
			}
			catch (CustomErrorException w)
			{
				// The two report exception types pass through unchanged after logging, so callers
				// can tell an empty selection apart from other failures.
				Log.Exception(w, "", "");
				throw w;
			}
			catch (NoRecordsFoundException w2)
			{
				Log.Exception(w2, "", "");
				throw w2;
			}
			catch (Exception w3)
			{
				Log.Exception(w3, "", "");
				throw new CustomErrorException("Error in Rpt03100836. " + w3.Message);
			}
			finally
			{
				// Runs on every exit once the values were saved, so the shared DataField entries
				// never stay pointed at timmat.recnum.
				if (FieldsSaved)
				{
					ReportObjects.DataField1[1] = Field6;
					ReportObjects.DataField2[1] = Field7;
				}
			}
		}
	}
}
