/*
 * Builds a union payroll recap. For each union read from PayUni, it totals time card hours per
 * employee and per pay group, prints an employee hours section with grand totals, then prints each
 * pay group's benefit calculations and a benefit total. Employees are loaded once, in name order,
 * into a 1-based array whose positions index the per-employee hour buckets. Pay groups are loaded
 * per union into a parallel 1-based array that indexes the per-group buckets. Output goes through
 * ReportUtilities.Rpt_Usg_Str using the templates in RptLns, with RptHdr1 and RecNum carrying
 * header state between calls, and a red PrintingStopLight ends the report early without an error.
 */
using System;
using System.Collections.Generic;
using NorveTor.SQL;
using ZalriRix.ReportManager;
using ZalriRix.PrintingUtilities;
using ZalriRix.DataAccess;
using ZalriRix.PathUtilities;
using ZalriRix.FileUtilities;
using ZalriRix.StringUtilities;
using ZalriRix.NumberUtilities;
using System.Windows.Forms;

namespace ZalriRix.Reporting
{
	public partial class PayrollReports
	{
#region "Report Functions"
#region "payroll"


#region "rpt05010736"
		/// <summary>
		/// Expects RptLns to hold templates at indexes 1 through 8: 1 is the employee row, 2 to 4
		/// the employee totals block, 5 the pay group heading, 6 a benefit row, and 7 to 8 the
		/// benefit total block.
		/// </summary>
		public static void Rpt05010736(string[] RptLns)
		{
			string[] Buffer = new string[7];
			string[] buffer1 = new string[7];
			string[] RHSData = new string[11];
			// The per-employee and per-pay-group arrays are reallocated later with count + 1
			// elements and read from index 1, so slot 0 is unused. Until then they hold one
			// element.
			decimal[] Emp_Num = new decimal[Convert.ToInt32(1)];
			decimal[] EmpHrs = new decimal[Convert.ToInt32(1)];
			decimal[] EmpHrs1 = new decimal[Convert.ToInt32(1)];
			decimal[] EmpHrs2 = new decimal[Convert.ToInt32(1)];
			decimal[] EmpTotals = new decimal[Convert.ToInt32(1)];
			decimal[] TmCdLnHrs = new decimal[Convert.ToInt32(1)];
			decimal[] TmCdLnHrs1 = new decimal[Convert.ToInt32(1)];
			decimal[] TmCdLnHrs2 = new decimal[Convert.ToInt32(1)];
			int[] TmCdLnPGN = new int[Convert.ToInt32(1)];
			decimal[] TmCdLnRte = new decimal[Convert.ToInt32(1)];
			string CdLnEmp = string.Empty;
			string CdLnNum = string.Empty;
			string CdLnString = string.Empty;
			string ClcLabel = string.Empty;
			string EmpLabel = string.Empty;
			int I = 0;
			string LclNme = string.Empty;
			string NmeLabel = string.Empty;
			int NoClc = 0;
			int RecCount = 0;
			int RecLabel = 0;
			string RptHdr1 = string.Empty;
			string RptHdr2 = string.Empty;
			string SelWhr = string.Empty;
			int ZI = 0;
			int ZZ = 0;
			int RecNum = 0;
			int HdrRecNum = 0;
			decimal dUninum = 0;
			System.Text.StringBuilder sbRepSel = new System.Text.StringBuilder();
			sbRepSel.Append(string.Empty);
			int iClcTtl = 0;
			string sClcTyp = string.Empty;
			decimal dDedTyp;
			decimal dTtlAmt;
			decimal dDedRte;
			decimal dEmpHrs;
			decimal dHrsWht;
			int iPayTyp = 0;
			string sLhsTmp = string.Empty;
			string sSltCd = string.Empty;
			string LclLstNme = string.Empty;
			string LclMidIni = string.Empty;
			string LclSocSec = string.Empty;
			string LclFmtSID = string.Empty;
			decimal gt_EmpHrs = 0;
			decimal gt_EmpHrs1 = 0;
			decimal gt_EmpHrs2 = 0;
			decimal gt_Clc = 0;
			// Maps a deduction number to the amount computed for it within the current pay group,
			// so a method 7 deduction can take a percentage of an earlier one.
			Dictionary<decimal, decimal> ClcTtl;
			string sLHS_TmpCde1 = string.Empty;

			try
			{
				using (Connection db = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
				{
					// stores the expanded header fields from the database if any were present
					if (GlobalValues.RepClc != "" && GlobalValues.RepClc.ToLower().IndexOf("[select") > -1) {ReportUtilities.ReplaceReportHeaderCalculatedFields(db);}
					RptHdr1 = GlobalValues.RptHdr;
					RptHdr2 = GlobalValues.RptHdr;
					// Walks the header text line by line and adds the number Str_Nxt_Str(3, ...)
					// yields for each line into RecNum. The sum is kept in HdrRecNum so that each
					// union's section starts from the same header count.
					while (RptHdr2.Length > 0)
					{
						RecNum = (int)(RecNum + MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref RptHdr2, "\t")));
						LclNme = MBString.Str_Nxt_Str(2, ref RptHdr2, GlobalValues.CrtLnf);
					}
					HdrRecNum = RecNum;
					ReportUtilities.Rpt_Whr_Rpt(db, "payuni.recnum", ref SelWhr);
					string sSQLQuery = ReportUtilities.BuildNewQuery("Select payuni.recnum From PayUni", SelWhr, " Order By payuni.recnum");
					// This field list, with the calculated and where fields appended, is used only
					// for the Rpt_Chk_Scr check. A -1 result stops the report silently. CdLnEmp is
					// later reused as a totals formula.
					CdLnEmp = "payded.recnum,payuni.recnum,payuni.uninme,employ.recnum,paygrp.recnum,TmCdLn.PayGrp,PayRec.EmpNum,PayRec.PayPrd,TmCdLn.PayTyp,TmCdLn.HrsWrk,TmCdLn.PayRte";
					CdLnEmp = CdLnEmp + ",employ.lstnme,employ.fstnme,employ.midini,employ.socsec,benfit.dednum,benfit.dedrte";
					string StrFld = StandardReports.Rpt_Fld_Clc();
					string StrWhr = StandardReports.Rpt_Whr_Fld();
					CdLnEmp = CdLnEmp + StrFld + StrWhr;
					if (StandardReports.Rpt_Chk_Scr(ref CdLnEmp) == -1) {PrintingStopLight.IsRed = true; return;}
					RowData theData = null;
					string theFlds = null;
					List<string> rsDat = db.ReadData(sSQLQuery, false, out theFlds, false, false).GetFieldData();
					RecCount = rsDat.Count;
					// The field count is one more than the number of commas in the returned field
					// list, e.g. "a,b,c" gives 3. Buffer gets one extra slot for 1-based access.
					ZZ = MBString.Str_Ins_Cnt(theFlds, ",") + 1;
					Buffer = new string[ZZ + 1];
					// No union rows raises NoRecordsFoundException, which the catch below logs and
					// rethrows.
					if (RecCount == 0) {PrintingStopLight.IsRed = true; throw new NoRecordsFoundException();}
					EmpLabel = "employ.recnum";
					// The employee list is read once for all unions, so a position in Emp_Num
					// names the same employee in every union's hour arrays. Ordering by last name,
					// then first name, sets the print order of the employee rows.
					string sLhsQry = "Select " + EmpLabel + " From Employ";
					ReportUtilities.Rpt_Whr_Rpt(db, "employ.paypst", ref SelWhr);
					if (SelWhr != "") {sLhsQry = sLhsQry + " Where " + SelWhr;}
					sLhsQry = sLhsQry + " Order By employ.lstnme, employ.fstnme";
					string[] sLhsRow = new string[Convert.ToInt32(2)];
					theData = db.ReadData(sLhsQry, false, out EmpLabel, false, false);
					List<string> rsDat1 = theData.GetFieldData();
					RecLabel = rsDat1.Count;
					if (RecLabel > 0)
					{
						Emp_Num = new decimal[RecLabel + 1];
						I = 0;
						foreach (string iterRow in rsDat1)
						{
							// ConvertToStringArray results are read from index 1, so sLhsRow[1] is
							// the first selected column, here employ.recnum.
							sLhsRow = MBString.ConvertToStringArray(iterRow);
							// DoEvents lets the UI process input, which is how a cancel can turn
							// the stop light red between rows. Returning then ends the report with
							// no further output.
							Application.DoEvents();
							if (PrintingStopLight.IsRed) {return;}
							I++;
							Emp_Num[I] = MBString.Str_Num_Val(sLhsRow[1]);
						}
					}
					foreach (string iterRow1 in rsDat)
					{
						Buffer = MBString.ConvertToStringArray(iterRow1);
						// Hour buckets are reset for each union. EmpHrs takes pay types 1 and 4 to
						// 6, EmpHrs1 takes type 2 and EmpHrs2 takes type 3, matching the regular,
						// overtime and premium columns printed below.
						EmpHrs = new decimal[RecLabel + 1];
						EmpHrs1 = new decimal[RecLabel + 1];
						EmpHrs2 = new decimal[RecLabel + 1];
						Application.DoEvents();
						if (PrintingStopLight.IsRed) {return;}
						// Each union restarts from the header text and header count captured
						// before the loop.
						RptHdr1 = GlobalValues.RptHdr;
						RecNum = HdrRecNum;
						dUninum = MBString.Str_Num_Val(Buffer[1]);
						// The selection text for this union is the union name followed by the
						// current GlobalValues.RepSel, and it is written back to RepSel.
						sbRepSel = new System.Text.StringBuilder(MiddleMan.GetField(db, "payuni", "uninme", dUninum.ToString(), "recnum") + " ");
						ReportUtilities.Rpt_Whr_Rpt(db, "payuni.recnum,employ.paypst,paygrp.recnum,payrec.payprd,payrec.chkdte", ref SelWhr);
						sbRepSel.Append(GlobalValues.RepSel);
						EmpLabel = "paygrp.recnum";
						// Pay groups are limited to this union and to any pay group selection.
						// Their record numbers fill TmCdLnPGN in ascending order, and a position
						// there indexes every per-group bucket.
						ClcLabel = "Select " + EmpLabel + " From PayGrp Where PayGrp.UniNum = " + dUninum.ToString();
						ReportUtilities.Rpt_Whr_Rpt(db, "paygrp.recnum", ref SelWhr);
						sSltCd = sbRepSel.ToString();
						GlobalValues.RepSel = sSltCd;
						if (SelWhr != "") {ClcLabel = ClcLabel + " And " + SelWhr;}
						ClcLabel = ClcLabel + " Order By paygrp.recnum";
						sLhsRow = new string[Convert.ToInt32(2)];
						List<string> rsDat2 = db.ReadData(ClcLabel, false, out EmpLabel, false, false).GetFieldData();
						NoClc = rsDat2.Count;
						// A union with no pay groups prints nothing and does not reach
						// Rpt_End_Rpt.
						if (NoClc > 0)
						{
							TmCdLnPGN = new int[NoClc + 1];
							TmCdLnHrs = new decimal[NoClc + 1];
							TmCdLnHrs1 = new decimal[NoClc + 1];
							TmCdLnHrs2 = new decimal[NoClc + 1];
							TmCdLnRte = new decimal[NoClc + 1];
							EmpTotals = new decimal[NoClc + 1];
							Application.DoEvents();
							I = 0;
							foreach (string iterRow2 in rsDat2)
							{
								sLhsRow = MBString.ConvertToStringArray(iterRow2);
								Application.DoEvents();
								if (PrintingStopLight.IsRed) {return;}
								I++;
								TmCdLnPGN[I] = (int)MBString.Str_Num_Val(sLhsRow[1]);
							}
							// Columns by buffer1 index are: 1 pay group, 2 employee number, 3 pay
							// period, 4 system pay type, 5 hours worked and 6 pay rate. Only pay
							// records with status 2 or 3 in this union's groups are read.
							CdLnString = "TmCdLn.PayGrp,PayRec.EmpNum,PayRec.PayPrd,paytyp.systyp,TmCdLn.HrsWrk,TmCdLn.PayRte";
							sLhsQry = "Select " + CdLnString + " From TmCdLn,PayGrp,PayRec,paytyp,TmCdLn Inner Join PayGrp On TmCdLn.PayGrp = PayGrp.Recnum,TmCdLn Inner Join PayRec On TmCdLn.RecNum = PayRec.RecNum, tmcdln inner join paytyp on tmcdln.paytyp = paytyp.recnum Where PayRec.Status between 2 and 3 And PayGrp.UniNum = " + dUninum.ToString();
							ReportUtilities.Rpt_Whr_Rpt(db, "paygrp.recnum,payrec.payprd,payrec.chkdte", ref SelWhr);
							GlobalValues.RepSel = sbRepSel.ToString();
							if (SelWhr != "") {sLhsQry = sLhsQry + " And " + SelWhr;}
							
							var data = db.ReadData(sLhsQry);
							List<string> rsDat3 = data.GetFieldData();
							if (rsDat3.Count > 0)
							{
								gt_EmpHrs = 0;
								gt_EmpHrs1 = 0;
								gt_EmpHrs2 = 0;
								foreach (string iterRow3 in rsDat3)
								{
									buffer1 = MBString.ConvertToStringArray(iterRow3);
									Application.DoEvents();
									if (PrintingStopLight.IsRed) {return;}
									// Here dEmpHrs holds the employee number, and dHrsWht and
									// dDedTyp below hold the hours and the rate. These variables
									// are reused for other values further down.
									dEmpHrs = MBString.Str_Num_Val(buffer1[2]);
									CdLnNum = "0";
									CdLnNum = buffer1[1];
									// ZZ is the position of the line's pay group in TmCdLnPGN and
									// ZI is the employee's position in Emp_Num. Only lines with a
									// positive ZI are counted.
									ZZ = NumberUtilities.MBNumber.Sch_Num_Lng(0, TmCdLnPGN, (int)MBString.Str_Num_Val(CdLnNum), TmCdLnPGN.GetUpperBound(0));
									ZI = NumberUtilities.MBNumber.Sch_Num_Cur(0, Emp_Num, dEmpHrs, Emp_Num.GetUpperBound(0));
									if (ZI > 0)
									{
										dHrsWht = MBString.Str_Num_Val(buffer1[5]);
										dDedTyp = MBString.Str_Num_Val(buffer1[6]);
										iPayTyp = (int)MBString.Str_Num_Val(buffer1[4]);
										// Every counted type adds hours times rate to the group's
										// wage total TmCdLnRte, e.g. 8 hours at 20.00 adds 160.
										// EmpTotals takes types 1, 2 and 3 but not 4 to 6. Any
										// other type adds nothing.
										switch (iPayTyp)
										{
											case 1:
												EmpHrs[ZI] = EmpHrs[ZI] + dHrsWht;
												TmCdLnHrs[ZZ] = TmCdLnHrs[ZZ] + dHrsWht;
												EmpTotals[ZZ] = EmpTotals[ZZ] + dHrsWht;
												TmCdLnRte[ZZ] = TmCdLnRte[ZZ] + (dHrsWht * dDedTyp);
												break;
											case 4:
											case 5:
											case 6:
												EmpHrs[ZI] = EmpHrs[ZI] + dHrsWht;
												TmCdLnHrs[ZZ] = TmCdLnHrs[ZZ] + dHrsWht;
												TmCdLnRte[ZZ] = TmCdLnRte[ZZ] + (dHrsWht * dDedTyp);
												break;
											case 2:
												EmpHrs1[ZI] = EmpHrs1[ZI] + dHrsWht;
												TmCdLnHrs1[ZZ] = TmCdLnHrs1[ZZ] + dHrsWht;
												TmCdLnRte[ZZ] = TmCdLnRte[ZZ] + (dHrsWht * dDedTyp);
												EmpTotals[ZZ] = EmpTotals[ZZ] + dHrsWht;
												break;
											case 3:
												EmpHrs2[ZI] = EmpHrs2[ZI] + dHrsWht;
												TmCdLnHrs2[ZZ] = TmCdLnHrs2[ZZ] + dHrsWht;
												TmCdLnRte[ZZ] = TmCdLnRte[ZZ] + (dHrsWht * dDedTyp);
												EmpTotals[ZZ] = EmpTotals[ZZ] + dHrsWht;
												break;
										}
									}
								}
								// Employees print in name order, and only those with nonzero hours
								// in this union are printed. Their hours also feed the union grand
								// totals.
								ZZ = 1;
								for (; ZZ <= RecLabel; ZZ++)
								{
									Application.DoEvents();
									if (PrintingStopLight.IsRed) {return;}
									if (System.Math.Abs(EmpHrs[ZZ]) > 0 | System.Math.Abs(EmpHrs1[ZZ]) > 0 | System.Math.Abs(EmpHrs2[ZZ]) > 0)
									{
										// GetField returns the four columns tab-separated in the
										// order requested, so LclFmtSID receives the first name.
										EmpLabel = MiddleMan.GetField(db, "employ", "lstnme,fstnme,midini,socsec", Emp_Num[ZZ].ToString(), "recnum");
										LclLstNme = MBString.Str_Nxt_Str(1, ref EmpLabel, "\t");
										LclFmtSID = MBString.Str_Nxt_Str(1, ref EmpLabel, "\t");
										LclMidIni = MBString.Str_Nxt_Str(1, ref EmpLabel, "\t");
										LclSocSec = MBString.Str_Nxt_Str(1, ref EmpLabel, "\t");
										NmeLabel = LclLstNme.Trim() + ", " + LclFmtSID + " " + LclMidIni;
										RHSData[1] = NmeLabel;
										// With RptCk1 set, the identifier is masked down to its
										// last characters. A US value such as 123-45-6789 prints
										// as XXX-XX-6789, while the Canada version keeps only the
										// last three characters.
										if (GlobalValues.RptCk1 == 1 && LclSocSec.Length > 3)
										{
											if (GlobalValues.IsCanadaVersion) {LclSocSec = "XXX-XXX-" + LclSocSec.Substring(LclSocSec.Length - 3);}
											else {LclSocSec = "XXX-XX-" + LclSocSec.Substring(LclSocSec.Length - 4);}
										}
										RHSData[2] = LclSocSec;
										RHSData[3] = MBString.Str_Fmt_Num(EmpHrs[ZZ]);
										RHSData[4] = MBString.Str_Fmt_Num(EmpHrs1[ZZ]);
										RHSData[5] = MBString.Str_Fmt_Num(EmpHrs2[ZZ]);
										RHSData[6] = MBString.Str_Fmt_Num(EmpHrs[ZZ] + EmpHrs1[ZZ] + EmpHrs2[ZZ]);
										// Builds the formula for the payrec*totals column as the
										// sum of the regular, overtime and premium hour columns,
										// each wrapped in the CHR167 marker characters.
										CdLnEmp = "payrec*totals" + GlobalValues.CHR164;
										CdLnEmp = CdLnEmp + GlobalValues.CHR167 + "payrec.reghrs" + GlobalValues.CHR167;
										CdLnEmp = CdLnEmp + "+" + GlobalValues.CHR167 + "payrec.ovthrs" + GlobalValues.CHR167;
										CdLnEmp = CdLnEmp + "+" + GlobalValues.CHR167 + "payrec.prmhrs" + GlobalValues.CHR167;
										ReportUtilities.Rpt_Usg_Str(db, "employ*empnme,employ.socsec,payrec.reghrs,payrec.ovthrs,payrec.prmhrs,payrec*totals", RptLns[1], RHSData, ref RptHdr1, ref RecNum, ref GlobalValues.RptHdr, "payrec.reghrs,payrec.ovthrs,payrec.prmhrs,payrec*totals", CdLnEmp);
										gt_EmpHrs = gt_EmpHrs + EmpHrs[ZZ];
										gt_EmpHrs1 = gt_EmpHrs1 + EmpHrs1[ZZ];
										gt_EmpHrs2 = gt_EmpHrs2 + EmpHrs2[ZZ];
									}
								}
								// Rpt_Wid_Orp receives the template numbers of the block about to
								// print, 2 and 3 here, before those lines are emitted.
								ReportUtilities.Rpt_Wid_Orp(db, "2,3", RptLns, GlobalValues.RptHdr, ref RptHdr1, ref RecNum);
								ReportUtilities.Rpt_Usg_Str(db, "", RptLns[2], RHSData, ref RptHdr1, ref RecNum, ref GlobalValues.RptHdr);
								// The totals row reuses RHSData from index 1, overwriting the last
								// employee's values. It is emitted with row type kSpecFtr5.
								RHSData[1] = MBString.Str_Fmt_Num(gt_EmpHrs);
								RHSData[2] = MBString.Str_Fmt_Num(gt_EmpHrs1);
								RHSData[3] = MBString.Str_Fmt_Num(gt_EmpHrs2);
								RHSData[4] = MBString.Str_Fmt_Num(gt_EmpHrs + gt_EmpHrs1 + gt_EmpHrs2);
								ReportUtilities.Rpt_Usg_Str(db, "payrec*regttl,payrec*ovtttl,payrec*prmttl,payrec*ttlhrs", RptLns[3], RHSData, ref RptHdr1, ref RecNum, ref GlobalValues.RptHdr, PageObject.eRowType.kSpecFtr5);
								ReportUtilities.Rpt_Usg_Str(db, "", RptLns[4], RHSData, ref RptHdr1, ref RecNum, ref GlobalValues.RptHdr);
								// The second section lists benefit calculations per pay group,
								// summed into gt_Clc for the final total line.
								gt_Clc = 0;
								ZZ = 1;
								for (; ZZ <= NoClc; ZZ++)
								{
									Application.DoEvents();
									if (PrintingStopLight.IsRed) {return;}
									if (System.Math.Abs(TmCdLnHrs[ZZ]) > 0 | System.Math.Abs(TmCdLnHrs1[ZZ]) > 0 | System.Math.Abs(TmCdLnHrs2[ZZ]) > 0)
									{
										sLHS_TmpCde1 = "benfit.dednum,benfit.dedrte";
										// Only benefits with a positive rate are listed, ordered
										// by deduction number. That order decides which earlier
										// amounts a method 7 deduction can use as its base.
										sLhsQry = "Select " + sLHS_TmpCde1 + " From Benfit Where PayGrp = " + TmCdLnPGN[ZZ].ToString() + " And DedRte > 0 Order By DedNum";
										List<string> rsDat4 = db.ReadData(sLhsQry).GetFieldData();
										if (rsDat4.Count > 0)
										{
											ReportUtilities.Rpt_Wid_Orp(db, "5,6", RptLns, GlobalValues.RptHdr, ref RptHdr1, ref RecNum);
											RHSData[1] = MiddleMan.GetField(db, "paygrp", "grpnme", TmCdLnPGN[ZZ].ToString(), "recnum");
											ReportUtilities.Rpt_Usg_Str(db, "employ*paygrp", RptLns[5], RHSData, ref RptHdr1, ref RecNum, ref GlobalValues.RptHdr);
											// ClcTtl starts empty for each pay group, so a method
											// 7 base is found only among that group's earlier
											// deductions.
											ClcTtl = new Dictionary<decimal, decimal>();
											foreach (string iterRow4 in rsDat4)
											{
												Buffer = MBString.ConvertToStringArray(iterRow4);
												dDedTyp = MBString.Str_Num_Val(Buffer[1]);
												dDedRte = MBString.Str_Num_Val(Buffer[2]);
												// The deduction's name, calculation method and base
												// deduction number come back tab-separated. dTtlAmt
												// holds the method and iClcTtl holds the base
												// deduction.
												sLhsTmp = MiddleMan.GetField(db, "payded", "clcnme,clcmth,bsdded", dDedTyp.ToString(), "recnum");
												sClcTyp = MBString.Str_Nxt_Stx(ref sLhsTmp, "\t");
												dTtlAmt = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref sLhsTmp, "\t"));
												iClcTtl = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref sLhsTmp, "\t"));
												RHSData[1] = sClcTyp;
												RHSData[4] = Buffer[2];
												RHSData[3] = "";
												// The method picks the base and the unit. Methods 1
												// to 6 take a percentage of the group's wages
												// TmCdLnRte, e.g. 5 percent of 1,000.00 gives 50.00.
												// Method 7 takes a percentage of an earlier
												// deduction. Methods 8, 9 and 19 multiply the rate
												// by all hours, regular hours or EmpTotals hours,
												// and 12 to 16 weight the overtime and premium
												// hours. Unlisted methods give 0.
												switch ((int)dTtlAmt)
												{
													case 1:
													case 2:
													case 4:
													case 5:
													case 6:
														RHSData[2] = "%";
														RHSData[3] = MBString.Str_Fmt_Num(TmCdLnRte[ZZ]);
														dEmpHrs = NumberUtilities.MBNumber.Rnd_Num(dDedRte * TmCdLnRte[ZZ] / 100, 2);
														break;
													// If the base deduction is missing from ClcTtl, or
													// comes later in DedNum order, the amount stays 0.
													case 7:
														dEmpHrs = 0;
														if (iClcTtl > 0 && ClcTtl.ContainsKey(iClcTtl)) {RHSData[2] = "%"; RHSData[3] = MBString.Str_Fmt_Num(ClcTtl[iClcTtl]); dEmpHrs = NumberUtilities.MBNumber.Rnd_Num(dDedRte * ClcTtl[iClcTtl] / 100, 2);}
														break;
													case 3:
														RHSData[2] = "%";
														RHSData[3] = MBString.Str_Fmt_Num(TmCdLnRte[ZZ]);
														dEmpHrs = NumberUtilities.MBNumber.Rnd_Num(dDedRte * TmCdLnRte[ZZ] / 100, 2);
														break;
													case 8:
														RHSData[2] = "Hour";
														RHSData[3] = MBString.Str_Fmt_Num(TmCdLnHrs[ZZ] + TmCdLnHrs1[ZZ] + TmCdLnHrs2[ZZ]);
														dEmpHrs = NumberUtilities.MBNumber.Rnd_Num(dDedRte * (TmCdLnHrs[ZZ] + TmCdLnHrs1[ZZ] + TmCdLnHrs2[ZZ]), 2);
														break;
													case 9:
														RHSData[2] = "Hour";
														RHSData[3] = MBString.Str_Fmt_Num(TmCdLnHrs[ZZ]);
														dEmpHrs = NumberUtilities.MBNumber.Rnd_Num(dDedRte * TmCdLnHrs[ZZ], 2);
														break;
													case 12:
														RHSData[2] = "Hour";
														dEmpHrs = NumberUtilities.MBNumber.Rnd_Num((dDedRte * TmCdLnHrs1[ZZ] + dDedRte * TmCdLnHrs2[ZZ]), 2);
														break;
													// For rate 2.00 with 40 regular, 4 overtime and 2
													// premium hours, method 13 gives 12 + 8 = 20.00 and
													// method 15 gives 80 + 12 + 8 = 100.00.
													case 13:
														RHSData[2] = "Hour";
														dEmpHrs = NumberUtilities.MBNumber.Rnd_Num((1.5M) * dDedRte * TmCdLnHrs1[ZZ] + (2) * dDedRte * TmCdLnHrs2[ZZ], 2);
														break;
													case 14:
														RHSData[2] = "Hour";
														dEmpHrs = NumberUtilities.MBNumber.Rnd_Num((dDedRte * TmCdLnHrs[ZZ]) + (1.5M) * dDedRte * TmCdLnHrs1[ZZ] + (1.5M) * dDedRte * TmCdLnHrs2[ZZ], 2);
														break;
													case 15:
														RHSData[2] = "Hour";
														dEmpHrs = NumberUtilities.MBNumber.Rnd_Num((dDedRte * TmCdLnHrs[ZZ]) + (1.5M) * dDedRte * TmCdLnHrs1[ZZ] + (2) * dDedRte * TmCdLnHrs2[ZZ], 2);
														break;
													case 16:
														RHSData[2] = "Hour";
														dEmpHrs = NumberUtilities.MBNumber.Rnd_Num((dDedRte * TmCdLnHrs[ZZ]) + (2) * dDedRte * TmCdLnHrs1[ZZ] + (2) * dDedRte * TmCdLnHrs2[ZZ], 2);
														break;
													case 19:
														RHSData[2] = "Hour";
														RHSData[3] = MBString.Str_Fmt_Num(EmpTotals[ZZ]);
														dEmpHrs = NumberUtilities.MBNumber.Rnd_Num(dDedRte * EmpTotals[ZZ], 2);
														break;
													default:
														RHSData[2] = "";
														dEmpHrs = 0;
														break;
												}
												// Dictionary.Add throws on a repeated deduction
												// number within one pay group, and the general catch
												// turns that into a CustomErrorException.
												ClcTtl.Add(dDedTyp, dEmpHrs);
												// The amount is rounded through Rnd_Num before it is
												// added, so gt_Clc is the sum of the printed line
												// amounts.
												RHSData[5] = MBString.Str_Fmt_Num(dEmpHrs);
												gt_Clc = gt_Clc + dEmpHrs;
												ReportUtilities.Rpt_Usg_Str(db, "payrec*clcnme,payrec*clctyp,payrec*hrswge,payrec*payrte,payrec*totals", RptLns[6], RHSData, ref RptHdr1, ref RecNum, ref GlobalValues.RptHdr);
											}
										}
									}
								}
								// The total block uses templates 7 and 8, with kTotFtr5 as the row
								// type of the amount line.
								ReportUtilities.Rpt_Wid_Orp(db, "7,8", RptLns, GlobalValues.RptHdr, ref RptHdr1, ref RecNum);
								ReportUtilities.Rpt_Usg_Str(db, "", RptLns[7], RHSData, ref RptHdr1, ref RecNum, ref GlobalValues.RptHdr);
								RHSData[1] = MBString.Str_Fmt_Num(gt_Clc);
								ReportUtilities.Rpt_Usg_Str(db, "payrec*ttlamt", RptLns[8], RHSData, ref RptHdr1, ref RecNum, ref GlobalValues.RptHdr, PageObject.eRowType.kTotFtr5);
							}
							// Per-group buckets are cleared, then Rpt_End_Rpt closes this union's
							// section before the next union starts.
							if (TmCdLnPGN != null) {System.Array.Clear(TmCdLnPGN, 0, TmCdLnPGN.Length);}
							if (TmCdLnHrs != null) {System.Array.Clear(TmCdLnHrs, 0, TmCdLnHrs.Length);}
							if (TmCdLnHrs1 != null) {System.Array.Clear(TmCdLnHrs1, 0, TmCdLnHrs1.Length);}
							if (TmCdLnHrs2 != null) {System.Array.Clear(TmCdLnHrs2, 0, TmCdLnHrs2.Length);}
							if (TmCdLnRte != null) {System.Array.Clear(TmCdLnRte, 0, TmCdLnRte.Length);}
							if (EmpTotals != null) {System.Array.Clear(EmpTotals, 0, EmpTotals.Length);}
							ReportUtilities.Rpt_End_Rpt(db, ref RptHdr1);
						}
						// Employee buckets are cleared here and are reallocated at the top of the
						// next union row anyway.
						if (EmpHrs != null) {System.Array.Clear(EmpHrs, 0, EmpHrs.Length);}
						if (EmpHrs1 != null) {System.Array.Clear(EmpHrs1, 0, EmpHrs1.Length);}
						if (EmpHrs2 != null) {System.Array.Clear(EmpHrs2, 0, EmpHrs2.Length);}
						Buffer = new string[Buffer.GetUpperBound(0) + 1];
					}
				}
			}
			catch (CustomErrorException exCustom)
			{
				Sage.Diagnostics.Log.Exception(exCustom);
				throw exCustom;
			}
			catch (NoRecordsFoundException exNoRecords)
			{
				Sage.Diagnostics.Log.Exception(exNoRecords);
				throw exNoRecords;
			}
			catch (Exception ex)
			{
				// Any failure other than the two report exceptions is logged and replaced by a
				// CustomErrorException carrying the method name and the original message.
				Sage.Diagnostics.Log.Exception(ex);
				throw new CustomErrorException("Error in Rpt05010736. " + ex.Message);
			}
		}
#endregion
#endregion
#endregion
	}
}
