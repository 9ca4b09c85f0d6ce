/*
 * Produces a payroll report organised by pay unit, then pay group, then employee, from time card
 * lines whose check records have status 2 or 3. For each selected unit it walks one sorted query
 * with nested control breaks. It sums each employee's hours and line amounts by pay type, prints a
 * line per employee and a subtotal per group, then prices the group's Benfit rows against those
 * group sums. The header text, row counter and the reused ExpFlds2 array are passed to every print
 * call. Drill-down GUIDs from each group's subtotal lines are gathered into expressions for the
 * unit's grand-total lines.
 */
using System;
using System.Text;

using ZalriRix.PrintingUtilities;
using ZalriRix.NumberUtilities;
using ZalriRix.StringUtilities;
using ZalriRix.FileUtilities;
using ZalriRix.PathUtilities;
using ZalriRix.DateUtilities;
using ZalriRix.ReportManager;
using ZalriRix.DB;
using ZalriRix.DrillDown;

namespace ZalriRix.Reporting
{
	public partial class PayrollReports
	{
/// <summary>
		/// Rpt05010731 Payroll Checks By Pay Group By Employee Report
		/// </summary>
		/// <param name="RptLns">Report line layouts.</param>
		public static void Rpt05010731(string[] RptLns)
		{
			// Query buffers are read from index 1 upward. With 0x0b (11) and 7 slots, index 0 is
			// never used by this method.
			int[] iRecNum = new int[0x0b];
			string[] FldDat = new string[0x07];
			string[] ExpFlds = new string[0x0b];
			int[] iRecNum2 = new int[0x0b];
			string[] FldDat2 = new string[0x07];
			string[] ClcFlds = new string[0x0b];
			string[] ExpFlds2 = new string[0x0b];
			string sGetRecords = string.Empty;
			string sFldNam = string.Empty;
			string sConstFlds = string.Empty;
			string sTmpRptHdr = string.Empty;
			string sTmpTitl = string.Empty;
			int iRows = 0;
			int iCols = 0;
			string RptPerKord = string.Empty;
			int iOpenRet = 0;
			string sQryFlds = string.Empty;
			int iRecs = 0;
			int iSeq = 0;
			int iRets = 0;
			string sQrySql = string.Empty;
			int iQryCnt = 0;
			int iQryRec = 0;
			int iOpnQry2 = 0;
			int iTmp = 0;
			int iTmp2 = 0;
			string sWhrRptClause = string.Empty;
			string sDbsNam = string.Empty;
			decimal cUniNum = 0m;
			StringBuilder LnDat = new StringBuilder();
			string sTmpNameArray = string.Empty;
			string sPayGrpName = string.Empty;
			string sEmpNme = string.Empty;
			string sSocSec = string.Empty;
			string sTmp = string.Empty;
			decimal cRegHrs = 0m;
			decimal cOvtHrs = 0m;
			decimal cPrmHrs = 0m;
			decimal cDedClcTyp = 0m;
			decimal cGGrandRegHrs = 0m;
			decimal cGGrandOvtHrs = 0m;
			decimal cGGrandPrmHrs = 0m;
			decimal cGGrandRegAmt = 0m;
			decimal cGGrandOvtAmt = 0m;
			decimal cGGrandPrmAmt = 0m;
			decimal cPayGrp = 0m;
			decimal cGrpHrsWrk = 0m;
			decimal curRegHrs = 0m;
			decimal curOvtHrs = 0m;
			decimal curPrmHrs = 0m;
			decimal cGrandRegAmt = 0m;
			decimal cGrandOvtAmt = 0m;
			decimal cGrandPrmAmt = 0m;
			decimal cPayGrpCnt3 = 0m;
			decimal curRegAmt = 0m;
			decimal curOvtAmt = 0m;
			decimal curPrmAmt = 0m;
			decimal cEmpNum = 0m;
			decimal cEmpNum2 = 0m;
			decimal cPayTyp = 0m;
			string sPayGrp = string.Empty;
			decimal cRegAmt = 0m;
			decimal cOvtAmt = 0m;
			decimal cPrmAmt = 0m;
			decimal cTmp3 = 0m;
			decimal cPayRte = 0m;
			int iPayTyp = 0;
			string sDedFlds = string.Empty;
			string sDedSql = string.Empty;
			int iDedCnt = 0;
			int iDedQry = 0;
			decimal cDedNum = 0m;
			decimal cDedRte = 0m;
			decimal cTmp2 = 0m;
			decimal cTmp4 = 0m;
			decimal cTmp = 0m;

			bool isAnythingPrinted = false;
			string sAllGUIDs1 = string.Empty;
			string sAllGUIDs2 = string.Empty;
			string sAllGUIDs3 = string.Empty;
			string sAllGUIDs4 = string.Empty;
			string sAllGUIDs5 = string.Empty;
			string sAllGUIDs6 = string.Empty;
			string sAllGUIDs7 = string.Empty;
			string sAllGUIDs8 = string.Empty;
			string RegHrsExp = string.Empty;
			string RegAmtExp = string.Empty;
			string sPayrecReghrsGUIDs = string.Empty;
			string sPayrecReggamntGUIDs = string.Empty;
			string FieldExp2 = string.Empty;

			try
			{
				sTmpRptHdr = GlobalValues.RptHdr;
				sTmpTitl = GlobalValues.RptHdr;
				// Adds up a numeric value taken from each tab-delimited header line, discarding
				// the rest of the line through CrtLnf. The total is kept in iTmp2 so every unit
				// restarts its row counter from the same header height.
				while (sTmpTitl.Length > 0)
				{
					iRows = (int)(iRows + MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref sTmpTitl, "\t")));
					MBString.Str_Nxt_Str(2, ref sTmpTitl, GlobalValues.CrtLnf);
				}
				iTmp2 = iRows;

				// The driving query lists only pay unit record numbers, narrowed by the user's
				// selection through Rpt_Whr_Rpt and sorted by record number.
				GlobalValues.RptSql = "Select payuni.recnum From PayUni";
				ReportUtilities.Rpt_Whr_Rpt("payuni.recnum", ref sWhrRptClause);
				if (sWhrRptClause != "")
				{
					GlobalValues.RptSql = GlobalValues.RptSql + " Where " + sWhrRptClause;
				}

				GlobalValues.RptSql = GlobalValues.RptSql + " Order By payuni.recnum";

				// Lists every field the report touches, including fields of the nested queries, so
				// that Rpt_Chk_Scr can vet them. A result of -1 stops the report without raising
				// an error.
				sGetRecords = "payded.recnum,payuni.recnum,payuni.uninme,TmCdLn.PayGrp,PayRec.EmpNum,PayRec.PayPrd,TmCdLn.PayTyp,TmCdLn.HrsWrk,TmCdLn.PayRte";
				sGetRecords += ",employ.lstnme,employ.fstnme,employ.midini,employ.socsec,benfit.dednum,benfit.dedrte";
				sFldNam = StandardReports.Rpt_Fld_Clc();
				sConstFlds = StandardReports.Rpt_Whr_Fld();
				sGetRecords = sGetRecords + sFldNam + sConstFlds;

				iRets = StandardReports.Rpt_Chk_Scr(ref sGetRecords);
				if (iRets == -1)
				{
					PrintingStopLight.IsRed = true;
					return;
				}
				sDbsNam = "payuni";
				// Runs the unit query into a work file named through RptPerKord. A result of 0
				// means no rows, so that file is deleted and NoRecordsFoundException is raised.
				iOpenRet = CBFunctions.Dbs_Qry_Fil("T", iCols, DataFunctions.GetDataPath(), ref sDbsNam, ref GlobalValues.RptSql, ref sQryFlds, ref RptPerKord);

				// Field count is commas plus one, and the buffer gets one extra slot because
				// fields start at index 1. For example, "a,b" gives 1 comma, 2 fields and a length
				// of 3.
				iRecs = MBString.Str_Ins_Cnt(sQryFlds, (",")) + 1;
				string[] DBFldDat = new string[iRecs + 1];
				if (iOpenRet == 0)
				{

					MBFile.Fil_Kil_Fle(RptPerKord);
					PrintingStopLight.IsRed = true;
					throw new NoRecordsFoundException();
				}
				iRets = DataFunctions.Dbs_Fst_Fil(RptPerKord, out iSeq, DBFldDat);
				while (iRets != 0)
				{
					// Lets the UI process events so the user can set the stop light. Stopping here
					// returns without an exception.
					System.Windows.Forms.Application.DoEvents();
					if (PrintingStopLight.IsRed == true)
						return;

					// Header text and row counter are reset for each unit, so each unit starts
					// with the full header.
					sTmpRptHdr = GlobalValues.RptHdr;
					iTmp = iTmp2;

					cUniNum = MBString.Str_Num_Val(DBFldDat[1]);
					// GlobalValues.RepSel becomes the unit name, a space, and then its earlier
					// value.
					LnDat = new StringBuilder(CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "payuni", "uninme", cUniNum.ToString(), "recnum") + " ");

					ReportUtilities.Rpt_Whr_Rpt("payuni.recnum,payrec.payprd,payrec.chkdte", ref sWhrRptClause);
					LnDat.Append(GlobalValues.RepSel);

					sConstFlds = "TmCdLn.PayGrp,PayRec.EmpNum,PayRec.PayPrd,TmCdLn.PayTyp,TmCdLn.HrsWrk,TmCdLn.PayRte";
					// The ORDER BY on PayGrp, EmpNum and RecNum is what the nested loops rely on.
					// Rows of one group, and of one employee within it, must be adjacent, or they
					// would print as separate blocks. FldDat then holds 1 PayGrp, 2 EmpNum, 3
					// PayPrd, 4 PayTyp, 5 HrsWrk and 6 PayRte.
					sQrySql = "Select " + sConstFlds + " From TmCdLn,PayGrp,PayRec,TmCdLn Inner Join PayGrp On TmCdLn.PayGrp = PayGrp.Recnum,TmCdLn Inner Join PayRec On TmCdLn.RecNum = PayRec.RecNum " + "Where PayRec.Status between 2 and 3 And PayGrp.UniNum =" + cUniNum.ToString();
					ReportUtilities.Rpt_Whr_Rpt("paygrp.recnum,payrec.payprd,payrec.chkdte", ref sWhrRptClause);
					GlobalValues.RepSel = LnDat.ToString();
					if (sWhrRptClause != "")
					{
						sQrySql = sQrySql + " And " + sWhrRptClause;
					}
					sQrySql = sQrySql + " Order By TmCdLn.PayGrp, PayRec.EmpNum, PayRec.RecNum";
					iOpnQry2 = CBFunctions.Dbs_Opn_Qry(iCols, DataFunctions.GetDataPath(), sQrySql, FldDat, ref sConstFlds, ref iQryCnt, ref iRecNum, ref ExpFlds, ref iQryRec);
					// A non-zero result means the query has a current row. Only then is the unit
					// printed and counted as output.
					if (0 != iOpnQry2)
					{
						isAnythingPrinted = true;
						// Unit-level totals and GUID accumulators start empty for each unit,
						// because the grand-total lines cover one unit only.
						cGGrandRegHrs = 0m;
						cGGrandOvtHrs = 0m;
						cGGrandPrmHrs = 0m;
						cGGrandRegAmt = 0m;
						cGGrandOvtAmt = 0m;
						cGGrandPrmAmt = 0m;
						sAllGUIDs1 = string.Empty;
						sAllGUIDs2 = string.Empty;
						sAllGUIDs3 = string.Empty;
						sAllGUIDs4 = string.Empty;
						sAllGUIDs5 = string.Empty;
						sAllGUIDs6 = string.Empty;
						sAllGUIDs7 = string.Empty;
						sAllGUIDs8 = string.Empty;

						// One pass per pay group. The employee loop below leaves FldDat on the
						// first row of the next group, so this loop does not read ahead itself.
						while (iOpnQry2 != 0)
						{

							ReportUtilities.Rpt_Wid_Orp("1,2,3", RptLns, GlobalValues.RptHdr, ref sTmpRptHdr, ref iTmp);

							cPayGrp = MBString.Str_Num_Val(FldDat[1]);
							// The group heading shows the group's record number followed by its
							// name looked up from paygrp.
							ExpFlds2[1] = cPayGrp.ToString() + " " + CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "paygrp", "grpnme", cPayGrp.ToString(), "recnum");
							ReportUtilities.Rpt_Usg_Str("employ*paygrp", RptLns[1], ExpFlds2, ref sTmpRptHdr, ref iTmp, ref GlobalValues.RptHdr, PageObject.eRowType.TTL1);
							ReportUtilities.Rpt_Usg_Str("", RptLns[2], ExpFlds2, ref sTmpRptHdr, ref iTmp, ref GlobalValues.RptHdr);

							// cGrpHrsWrk tracks the pay group of the current row. Both inner loops
							// end once it differs from cPayGrp.
							cGrpHrsWrk = cPayGrp;

							curRegHrs = 0m;
							curOvtHrs = 0m;
							curPrmHrs = 0m;
							cGrandRegAmt = 0m;
							cGrandOvtAmt = 0m;
							cGrandPrmAmt = 0m;
							cPayGrpCnt3 = 0m;
							curRegAmt = 0m;
							curOvtAmt = 0m;
							curPrmAmt = 0m;

							while ((cGrpHrsWrk == cPayGrp))
							{
								cEmpNum = MBString.Str_Num_Val(FldDat[2]);
								// The lookup returns last name, first name, middle initial and
								// socsec, separated by tabs. These are peeled off in that order
								// into sPayGrpName, sTmpTitl, sEmpNme and sSocSec. Only the last
								// name is trimmed, so "Smith  ", "Ann" and "B" give "Smith, Ann
								// B".
								sTmpNameArray = CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "employ", "lstnme,fstnme,midini,socsec", cEmpNum.ToString(), "recnum");
								sPayGrpName = MBString.Str_Nxt_Str(1, ref sTmpNameArray, "\t");
								sTmpTitl = MBString.Str_Nxt_Str(1, ref sTmpNameArray, "\t");
								sEmpNme = MBString.Str_Nxt_Str(1, ref sTmpNameArray, "\t");
								sSocSec = MBString.Str_Nxt_Str(1, ref sTmpNameArray, "\t");
								sTmp = sPayGrpName.Trim() + ", " + sTmpTitl + " " + sEmpNme;
								cEmpNum2 = cEmpNum;
								cRegHrs = 0m;
								cOvtHrs = 0m;
								cPrmHrs = 0m;
								cPayTyp = 0;
								sPayGrp = "";
								cRegAmt = 0m;
								cOvtAmt = 0m;
								cPrmAmt = 0m;

								// Consumes all consecutive rows of one employee within the current
								// group, accumulating hours and amounts by pay type.
								while (((cEmpNum2 == cEmpNum) && (cGrpHrsWrk == cPayGrp)))
								{
									// cPayTyp counts changes of the pay period value between
									// consecutive rows. Because sPayGrp starts at "", the first
									// row always counts as 1.
									if (sPayGrp != FldDat[3])
									{
										cPayTyp++;
									}
									sPayGrp = FldDat[3];
									cTmp3 = MBString.Str_Num_Val(FldDat[5]);
									cPayRte = MBString.Str_Num_Val(FldDat[6]);
									iPayTyp = (Int32)MBString.Str_Num_Val(FldDat[4]);

									// Types 1, 4, 5 and 6 count as regular, 2 as overtime and 3 as
									// premium. Any other type adds nothing. Each line's amount is
									// rounded to 2 places before summing, so 7.5 hours at 12.345
									// adds 92.59, not 92.5875.
									switch (iPayTyp)
									{
										case 1:
										case 4:
										case 5:
										case 6:
											cRegHrs += cTmp3;
											cRegAmt += NumberUtilities.MBNumber.Rnd_Num((cTmp3 * cPayRte), 2);
											break;
										case 2:
											cOvtHrs += cTmp3;
											cOvtAmt += NumberUtilities.MBNumber.Rnd_Num((cTmp3 * cPayRte), 2);
											break;
										case 3:
											cPrmHrs += cTmp3;
											cPrmAmt += NumberUtilities.MBNumber.Rnd_Num((cTmp3 * cPayRte), 2);
											break;
									}
									iOpnQry2 = CBFunctions.Dbs_Nxt_Qry(iCols, FldDat, sConstFlds, iQryCnt, iRecNum, ExpFlds);
									// At the end of the query both trackers are set to -1 so the
									// employee and group loops both stop. The outer group loop
									// then sees iOpnQry2 as 0.
									if (iOpnQry2 == 0)
									{
										cEmpNum2 = -1;
										cGrpHrsWrk = -1;
									}
									else
									{
										cEmpNum2 = MBString.Str_Num_Val(FldDat[2]);
										cGrpHrsWrk = MBString.Str_Num_Val(FldDat[1]);
									}
								}



								ExpFlds2[1] = sTmp;
								// Masking happens only when RptCk1 is 1 and the number is longer
								// than 3 characters. The Canada variant keeps the last 3
								// characters and the other keeps the last 4. For example,
								// "123-45-6789" prints as "XXX-XX-6789"; shorter values print
								// unmasked.
								if ((GlobalValues.RptCk1 == 1) && (sSocSec.Length > 3))
								{
									if (GlobalValues.IsCanadaVersion == true)
									{
										sSocSec = "XXX-XXX-" + sSocSec.Substring(sSocSec.Length - 3);
									}
									else
									{
										sSocSec = "XXX-XX-" + sSocSec.Substring(sSocSec.Length - 4);
									}
								}
								ExpFlds2[2] = sSocSec;

								ExpFlds2[3] = MBString.Str_Fmt_Num(cRegHrs);
								ExpFlds2[4] = MBString.Str_Fmt_Num(cOvtHrs);
								ExpFlds2[5] = MBString.Str_Fmt_Num(cPrmHrs);
								ExpFlds2[6] = MBString.Str_Fmt_Num(cRegHrs + cOvtHrs + cPrmHrs);

								// Drill-down expression for the totals column, defined as the sum
								// of the three hour fields. CHR164 separates the target from the
								// formula, and CHR167 wraps each operand.
								RegHrsExp = "payrec*totals" + GlobalValues.CHR164 + GlobalValues.CHR167 + "payrec.reghrs" + GlobalValues.CHR167 + "+" + GlobalValues.CHR167 + "payrec.ovthrs" + GlobalValues.CHR167 + "+" + GlobalValues.CHR167 + "payrec.prmhrs" + GlobalValues.CHR167;
								ReportUtilities.Rpt_Usg_Str("employ*empnme,employ.socsec,payrec.reghrs,payrec.ovthrs,payrec.prmhrs,payrec*totals", RptLns[3], ExpFlds2, ref sTmpRptHdr, ref iTmp, ref GlobalValues.RptHdr, "payrec.reghrs,payrec.ovthrs,payrec.prmhrs,payrec*totals", RegHrsExp);
								cPayGrpCnt3 += cPayTyp;
								// Employee sums roll into both the group subtotal (cur*) and the
								// unit grand total (cGGrand*). Amounts go only to the group,
								// because they are needed below to price deductions.
								curRegHrs += cRegHrs;
								curOvtHrs += cOvtHrs;
								curPrmHrs += cPrmHrs;
								cGGrandRegHrs += cRegHrs;
								cGGrandOvtHrs += cOvtHrs;
								cGGrandPrmHrs += cPrmHrs;
								curRegAmt += cRegAmt;
								curOvtAmt += cOvtAmt;
								curPrmAmt += cPrmAmt;

							}




							ReportUtilities.Rpt_Wid_Orp("4,5", RptLns, GlobalValues.RptHdr, ref sTmpRptHdr, ref iTmp);

							ReportUtilities.Rpt_Usg_Str("", RptLns[4], ExpFlds2, ref sTmpRptHdr, ref iTmp, ref GlobalValues.RptHdr);

							// Group hours subtotal: regular, overtime, premium and their sum,
							// printed as a TTL2 row.
							ExpFlds2[1] = MBString.Str_Fmt_Num(curRegHrs);
							ExpFlds2[2] = MBString.Str_Fmt_Num(curOvtHrs);
							ExpFlds2[3] = MBString.Str_Fmt_Num(curPrmHrs);
							ExpFlds2[4] = MBString.Str_Fmt_Num(curRegHrs + curOvtHrs + curPrmHrs);

							ReportUtilities.Rpt_Usg_Str("payrec*regttl,payrec*ovtttl,payrec*prmttl,payrec*ttlhrs", RptLns[5], ExpFlds2, ref sTmpRptHdr, ref iTmp, ref GlobalValues.RptHdr, "payrec*regttl,payrec*ovtttl,payrec*prmttl,payrec*ttlhrs", PageObject.eRowType.TTL2);

							// The comma-separated GUIDs of the subtotal just printed are split in
							// order into four accumulators, one per column. Each is appended as
							// "+" plus the GUID wrapped in CHR167, which builds up a sum
							// expression for the unit's grand-total hours line.
							sPayrecReghrsGUIDs = ReportUtilities.GetLastReportGUIDs(4);

							if (sPayrecReghrsGUIDs.Length > 0)
							{
								sAllGUIDs1 = sAllGUIDs1 + "+" + GlobalValues.CHR167 + MBString.Str_Nxt_Stx(ref sPayrecReghrsGUIDs, ",") + GlobalValues.CHR167;
								sAllGUIDs2 = sAllGUIDs2 + "+" + GlobalValues.CHR167 + MBString.Str_Nxt_Stx(ref sPayrecReghrsGUIDs, ",") + GlobalValues.CHR167;
								sAllGUIDs3 = sAllGUIDs3 + "+" + GlobalValues.CHR167 + MBString.Str_Nxt_Stx(ref sPayrecReghrsGUIDs, ",") + GlobalValues.CHR167;
								sAllGUIDs4 = sAllGUIDs4 + "+" + GlobalValues.CHR167 + MBString.Str_Nxt_Stx(ref sPayrecReghrsGUIDs, ",") + GlobalValues.CHR167;

							}
							ReportUtilities.Rpt_Usg_Str("", RptLns[6], ExpFlds2, ref sTmpRptHdr, ref iTmp, ref GlobalValues.RptHdr, PageObject.eRowType.TTL1);



							sDedFlds = "benfit.dednum,benfit.dedrte";
							// Benfit rows for this pay group are read in DedNum order. They use
							// their own buffers and arrays, so the main query's current row in
							// FldDat stays intact for the next group.
							sDedSql = "Select " + sDedFlds + " From Benfit Where PayGrp = " + cPayGrp.ToString() + " Order By DedNum";
							iDedQry = CBFunctions.Dbs_Opn_Qry(iCols, DataFunctions.GetDataPath(), sDedSql, FldDat2, ref sDedFlds, ref iDedCnt, ref iRecNum2, ref ClcFlds, ref iQryRec);
							while (iDedQry != 0)
							{
								cDedNum = MBString.Str_Num_Val(FldDat2[1]);
								// The calculation method comes from the payded record matching the
								// deduction number. It decides which group sums the rate applies
								// to.
								cDedClcTyp = MBString.Str_Num_Val(CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "payded", "clcmth", cDedNum.ToString(), "recnum"));
								cDedRte = MBString.Str_Num_Val(FldDat2[2]);

								// Rows with a rate of zero or less print nothing and add nothing
								// to any total.
								if (cDedRte > 0)
								{
									// Methods 1, 2 and 4–7 take a percentage of each amount
									// column: rate 10 on 1000, 150 and 0 gives 100.00, 15.00 and
									// 0.00. Methods 8–16 take a per-hour rate on hour sums, and
									// some weight overtime and premium hours. For method 15, rate
									// 0.50 on 40, 5 and 2 hours gives 20.00, 3.75 and 2.00.
									switch ((Int32)cDedClcTyp)
									{
										case 1:
										case 2:
										case 4:
										case 5:
										case 6:
										case 7:
											ExpFlds2[2] = "%";
											cTmp2 = NumberUtilities.MBNumber.Rnd_Num((cDedRte * curRegAmt) / 100, 2);
											cTmp3 = NumberUtilities.MBNumber.Rnd_Num((cDedRte * curOvtAmt) / 100, 2);
											cTmp4 = NumberUtilities.MBNumber.Rnd_Num((cDedRte * curPrmAmt) / 100, 2);
											break;
										case 3:
											ExpFlds2[2] = "%";
											// Percentage of the group's total wages, all in the
											// regular column.
											cTmp = curRegAmt + curOvtAmt + curPrmAmt;
											cTmp2 = NumberUtilities.MBNumber.Rnd_Num((cDedRte * cTmp) / 100, 2);
											cTmp3 = 0m;
											cTmp4 = 0m;
											break;
										case 8:
											ExpFlds2[2] = "Hour";
											cTmp2 = NumberUtilities.MBNumber.Rnd_Num((cDedRte * curRegHrs), 2);
											cTmp3 = NumberUtilities.MBNumber.Rnd_Num((cDedRte * curOvtHrs), 2);
											cTmp4 = NumberUtilities.MBNumber.Rnd_Num((cDedRte * curPrmHrs), 2);
											break;
										case 9:
											ExpFlds2[2] = "Hour";
											cTmp2 = NumberUtilities.MBNumber.Rnd_Num((cDedRte * curRegHrs), 2);
											cTmp3 = 0m;
											cTmp4 = 0m;
											break;
										case 12:
											ExpFlds2[2] = "Hour";
											cTmp2 = 0m;
											cTmp3 = NumberUtilities.MBNumber.Rnd_Num((cDedRte * curOvtHrs), 2);
											cTmp4 = NumberUtilities.MBNumber.Rnd_Num((cDedRte * curPrmHrs), 2);
											break;
										case 13:
											ExpFlds2[2] = "Hour";
											cTmp2 = 0m;
											cTmp3 = NumberUtilities.MBNumber.Rnd_Num((cDedRte * curOvtHrs * 1.5m), 2);
											cTmp4 = NumberUtilities.MBNumber.Rnd_Num((cDedRte * curPrmHrs * 2), 2);
											break;
										case 14:
											ExpFlds2[2] = "Hour";
											cTmp2 = NumberUtilities.MBNumber.Rnd_Num((cDedRte * curRegHrs), 2);
											cTmp3 = NumberUtilities.MBNumber.Rnd_Num((cDedRte * curOvtHrs * 1.5m), 2);
											cTmp4 = NumberUtilities.MBNumber.Rnd_Num((cDedRte * curPrmHrs * 1.5m), 2);
											break;
										case 15:
											ExpFlds2[2] = "Hour";
											cTmp2 = NumberUtilities.MBNumber.Rnd_Num((cDedRte * curRegHrs), 2);
											cTmp3 = NumberUtilities.MBNumber.Rnd_Num((cDedRte * curOvtHrs * 1.5m), 2);
											cTmp4 = NumberUtilities.MBNumber.Rnd_Num((cDedRte * curPrmHrs * 2), 2);
											break;
										case 16:
											ExpFlds2[2] = "Hour";
											cTmp2 = NumberUtilities.MBNumber.Rnd_Num((cDedRte * curRegHrs), 2);
											cTmp3 = NumberUtilities.MBNumber.Rnd_Num((cDedRte * curOvtHrs * 2), 2);
											cTmp4 = NumberUtilities.MBNumber.Rnd_Num((cDedRte * curPrmHrs * 2), 2);
											break;
										// An unrecognised method still prints a line, but with a
										// blank type and zero rate and amounts, so the totals are
										// unaffected.
										default:
											ExpFlds2[2] = "";
											cDedRte = 0m;
											cTmp2 = 0m;
											cTmp3 = 0m;
											cTmp4 = 0m;
											break;
									}
									// Deduction line slots: 1 name, 2 type label, 3 rate, 4–6
									// amounts per column, 7 their sum.
									ExpFlds2[1] = CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "payded", "clcnme", cDedNum.ToString(), "recnum");
									ExpFlds2[3] = MBString.Str_Fmt_Num(cDedRte);
									ExpFlds2[4] = MBString.Str_Fmt_Num(cTmp2);
									ExpFlds2[5] = MBString.Str_Fmt_Num(cTmp3);
									ExpFlds2[6] = MBString.Str_Fmt_Num(cTmp4);
									ExpFlds2[7] = MBString.Str_Fmt_Num(cTmp2 + cTmp3 + cTmp4);

									// Deduction amounts go to both the group totals (cGrand*) and
									// the unit totals (cGGrand*).
									cGrandRegAmt += cTmp2;
									cGrandOvtAmt += cTmp3;
									cGrandPrmAmt += cTmp4;
									cGGrandRegAmt += cTmp2;
									cGGrandOvtAmt += cTmp3;
									cGGrandPrmAmt += cTmp4;


									// Drill-down expression making the totals column the sum of
									// the three amount fields on this line.
									RegAmtExp = "payrec*totals" + GlobalValues.CHR164 + GlobalValues.CHR167 + "payrec*regamt" + GlobalValues.CHR167 + "+" + GlobalValues.CHR167 + "payrec*ovtamt" + GlobalValues.CHR167 + "+" + GlobalValues.CHR167 + "payrec*prmamt" + GlobalValues.CHR167;
									ReportUtilities.Rpt_Usg_Str("payrec*clcnme,payrec*clctyp,payrec*payrte,payrec*regamt,payrec*ovtamt,payrec*prmamt,payrec*totals", RptLns[7], ExpFlds2, ref sTmpRptHdr, ref iTmp, ref GlobalValues.RptHdr, "payrec*regamt,payrec*ovtamt,payrec*prmamt,payrec*totals", RegAmtExp);
								}
								iDedQry = CBFunctions.Dbs_Nxt_Qry(iCols, FldDat2, sDedFlds, iDedCnt, iRecNum2, ClcFlds);
							}

							// Closes the deduction query before the group's totals print, so the
							// next group can open it again.
							iDedQry = CBFunctions.Dbs_Cls_Qry(ref iDedCnt, ClcFlds);

							ReportUtilities.Rpt_Wid_Orp("8,9", RptLns, GlobalValues.RptHdr, ref sTmpRptHdr, ref iTmp);

							ReportUtilities.Rpt_Usg_Str("", RptLns[8], ExpFlds2, ref sTmpRptHdr, ref iTmp, ref GlobalValues.RptHdr);


							// Group deduction totals, printed as a TTL2 row.
							ExpFlds2[1] = MBString.Str_Fmt_Num(cGrandRegAmt);
							ExpFlds2[2] = MBString.Str_Fmt_Num(cGrandOvtAmt);
							ExpFlds2[3] = MBString.Str_Fmt_Num(cGrandPrmAmt);
							ExpFlds2[4] = MBString.Str_Fmt_Num(cGrandRegAmt + cGrandOvtAmt + cGrandPrmAmt);
							ReportUtilities.Rpt_Usg_Str("payrec*regttl,payrec*ovtttl,payrec*prmttl,payrec*ttlamt", RptLns[9], ExpFlds2, ref sTmpRptHdr, ref iTmp, ref GlobalValues.RptHdr, "payrec*regttl,payrec*ovtttl,payrec*prmttl,payrec*ttlamt", PageObject.eRowType.TTL2);

							// Same four-way GUID split as for hours, feeding the unit's
							// grand-total amounts line.
							sPayrecReggamntGUIDs = ReportUtilities.GetLastReportGUIDs(4);

							if (sPayrecReggamntGUIDs.Length > 0)
							{
								sAllGUIDs5 = sAllGUIDs5 + "+" + GlobalValues.CHR167 + MBString.Str_Nxt_Stx(ref sPayrecReggamntGUIDs, ",") + GlobalValues.CHR167;
								sAllGUIDs6 = sAllGUIDs6 + "+" + GlobalValues.CHR167 + MBString.Str_Nxt_Stx(ref sPayrecReggamntGUIDs, ",") + GlobalValues.CHR167;
								sAllGUIDs7 = sAllGUIDs7 + "+" + GlobalValues.CHR167 + MBString.Str_Nxt_Stx(ref sPayrecReggamntGUIDs, ",") + GlobalValues.CHR167;
								sAllGUIDs8 = sAllGUIDs8 + "+" + GlobalValues.CHR167 + MBString.Str_Nxt_Stx(ref sPayrecReggamntGUIDs, ",") + GlobalValues.CHR167;
							}
						}
						// The main query is closed only after every group of the unit has been
						// consumed.
						iOpnQry2 = CBFunctions.Dbs_Cls_Qry(ref iQryCnt, ExpFlds);
						ReportUtilities.Rpt_Usg_Str("", RptLns[10], ExpFlds2, ref sTmpRptHdr, ref iTmp, ref GlobalValues.RptHdr);
						ReportUtilities.Rpt_Usg_Str("", RptLns[11], ExpFlds2, ref sTmpRptHdr, ref iTmp, ref GlobalValues.RptHdr);

						ReportUtilities.Rpt_Wid_Orp("12,13", RptLns, GlobalValues.RptHdr, ref sTmpRptHdr, ref iTmp);

						ExpFlds2[1] = MBString.Str_Fmt_Num(cGGrandRegHrs);
						ExpFlds2[2] = MBString.Str_Fmt_Num(cGGrandOvtHrs);
						ExpFlds2[3] = MBString.Str_Fmt_Num(cGGrandPrmHrs);
						ExpFlds2[4] = MBString.Str_Fmt_Num(cGGrandRegHrs + cGGrandOvtHrs + cGGrandPrmHrs);

						sPayrecReghrsGUIDs = string.Empty;

						if (sAllGUIDs1.Length > 0)
						{
							// Builds one expression per column: field name, CHR164, then that
							// column's "+GUID" chain, with CHR177 between columns. If no GUIDs
							// were collected the expression stays empty.
							sPayrecReghrsGUIDs = "payrec*reghrs" + GlobalValues.CHR164 + sAllGUIDs1;
							sPayrecReghrsGUIDs = sPayrecReghrsGUIDs + GlobalValues.CHR177 + "payrec*ovthrs" + GlobalValues.CHR164 + sAllGUIDs2;
							sPayrecReghrsGUIDs = sPayrecReghrsGUIDs + GlobalValues.CHR177 + "payrec*prmhrs" + GlobalValues.CHR164 + sAllGUIDs3;
							sPayrecReghrsGUIDs = sPayrecReghrsGUIDs + GlobalValues.CHR177 + "payrec*ttlhrs" + GlobalValues.CHR164 + sAllGUIDs4;

						}
						ReportUtilities.Rpt_Usg_Str("payrec*reghrs,payrec*ovthrs,payrec*prmhrs,payrec*ttlhrs", RptLns[12], ExpFlds2, ref sTmpRptHdr, ref iTmp, ref GlobalValues.RptHdr, "payrec*reghrs,payrec*ovthrs,payrec*prmhrs,payrec*ttlhrs", sPayrecReghrsGUIDs);

						// Unit grand totals of deduction amounts across all of the unit's groups.
						ExpFlds2[1] = MBString.Str_Fmt_Num(cGGrandRegAmt);
						ExpFlds2[2] = MBString.Str_Fmt_Num(cGGrandOvtAmt);
						ExpFlds2[3] = MBString.Str_Fmt_Num(cGGrandPrmAmt);
						ExpFlds2[4] = MBString.Str_Fmt_Num(cGGrandRegAmt + cGGrandOvtAmt + cGGrandPrmAmt);

						FieldExp2 = string.Empty;
						if (sAllGUIDs5.Length > 0)
						{
							FieldExp2 = "payrec*regamt" + GlobalValues.CHR164 + sAllGUIDs5;
							FieldExp2 = FieldExp2 + GlobalValues.CHR177 + "payrec*ovtamt" + GlobalValues.CHR164 + sAllGUIDs6;
							FieldExp2 = FieldExp2 + GlobalValues.CHR177 + "payrec*prmamt" + GlobalValues.CHR164 + sAllGUIDs7;
							FieldExp2 = FieldExp2 + GlobalValues.CHR177 + "payrec*ttlamt" + GlobalValues.CHR164 + sAllGUIDs8;

						}
						ReportUtilities.Rpt_Usg_Str("payrec*regamt,payrec*ovtamt,payrec*prmamt,payrec*ttlamt", RptLns[13], ExpFlds2, ref sTmpRptHdr, ref iTmp, ref GlobalValues.RptHdr, "payrec*regamt,payrec*ovtamt,payrec*prmamt,payrec*ttlamt", FieldExp2);


						// Closes this unit's section of the report.
						ReportUtilities.Rpt_End_Rpt(ref sTmpRptHdr);

					}
					// Re-creates the buffer at the same length, since GetUpperBound plus 1 equals
					// the length, so no field from the previous unit carries over into the next
					// read.
					DBFldDat = new string[DBFldDat.GetUpperBound(0) + 1];
					iRets = DataFunctions.Dbs_Nxt_Fil(RptPerKord, iSeq, ref DBFldDat);
				}

				// Units that had no matching rows print nothing. If none printed, the whole report
				// counts as empty.
				if ( ! isAnythingPrinted)
				{
					PrintingStopLight.IsRed = true;
					throw new NoRecordsFoundException();
				}
			}
			catch (CustomErrorException cee)
			{
				throw cee;
			}
			catch (NoRecordsFoundException nee)
			{
				throw nee;
			}
			catch (Exception ex)
			{
				throw new CustomErrorException("Error in Rpt05010731. " + ex.Message);
			}
		} //Rpt05010731

	}
}
