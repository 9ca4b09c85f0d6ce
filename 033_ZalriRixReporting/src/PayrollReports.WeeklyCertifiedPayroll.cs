/*
 * Builds a weekly certified payroll report. It reads time-card lines for a seven-day window that
 * ends on the selected period-end date. It groups them by job, employee and pay group, and prints
 * per-day hours, average rates and gross pay for three groups of pay types. The one method walks
 * the sorted result set with nested loops whose exit tests follow the query's sort order. After
 * each employee it prints that employee's pay-record deductions and net pay, and it closes each
 * job with total lines. Cell ids returned after each detail line are collected so that the job
 * totals can be printed as sums of those cells.
 */
using System;
using ZalriRix.DataAccess;
using ZalriRix.PrintingUtilities;
using Sage.Diagnostics;
using ZalriRix.ReportManager;
using ZalriRix.BusinessLogic;
using NorveTor.SQL;
using V6SQL = NorveTor.SQL;
using SysMath = System.Math;
using MB = ZalriRix.StringUtilities.MBString;
using MBN = ZalriRix.NumberUtilities.MBNumber;
using MBD = ZalriRix.DateUtilities.MBDate;
namespace ZalriRix.Reporting
{
	partial class PayrollReports
	{
public static void Rpt05010631 (string [] RptLns ) {
int RptLnF;
string [] PayAry = new string[2];
string [] FldAry = new string[21];
string [] DatAry = new string[8];
// Per-employee hour buckets: slots 1–7 are the days of the window, slot 8 is the week total and
// slot 0 is unused. ThrAmt takes pay types 1, 4, 5 and 6, HrlAmt takes type 2 and AltAmt takes
// type 3. Each bucket is zeroed as its detail line prints.
decimal [] ThrAmt = new decimal[9];
decimal [] HrlAmt = new decimal[9];
decimal [] AltAmt = new decimal[9];
// Job-level versions of the three hour buckets, plus TthAmt for the deduction columns. All four
// are replaced with new arrays after each job's totals print.
decimal [] TThr = new decimal[9];
decimal [] THrl = new decimal[9];
decimal [] TAlt = new decimal[9];
decimal [] TthAmt = new decimal[9];
// Per-column strings of cell ids (slots 1–9 used) collected from the detail lines. Each one
// becomes a sum in the job total lines and is cleared after each job.
string [] WkTtlReportIDs = new string[10];
string [] EmpTtlReportIDs = new string[10];
string [] DptTtlReportIDs = new string[10];
string [] TTxTtlReportIDs = new string[10];
int LenRt = 0;
PayrollReports.ClcAry[] RdcAry = null;
int ClcCnt = 0;
int I;
string CrFsca;
string RepDsc;
string RptTfh;
string TmpRcd;
int FilLen;
int OneRd;
string WrkFls;
string RepSav;
int FilLnP;
decimal TotTmp;
decimal EmpNum;
decimal PayRcd;
decimal FedHld;
string FedDta;
string EmpAlw;
decimal AltRte;
decimal Ina;
decimal Inb;
decimal Inc;
decimal Ind;
decimal Ine;
string RptFdte;
decimal BenRt1;
decimal BenRt2;
decimal BenRt3;
decimal BenRt4;
decimal PayRt3;
decimal PayRt2;
decimal PayRt1;
decimal FrgRt3;
decimal FrgRt2;
decimal FrgRt1;
string RptFsca;
string PrdEnd;
int RptLns2;
string RptPrd;
int PDatTp;
string Crt03;
decimal EmpWrk;
decimal EmpChk;
decimal GrpSav;
int PayTyp;
string TempFld;
string EmpFst;
string EmpLst;
string EmpMid;
string EmpCty;
string EmpSte;
string EmpZip;
string EmpSsn;
string EmpAdr;
decimal PrmGrs;
decimal OvtGrs;
decimal RegGrs;
string ChkNum;
string Ln2Fld;
decimal RngAmt;
decimal EmpTx3;
decimal EmpTx4;
decimal EmpTx5;
decimal EmpTx6;
decimal EmpTx7;
decimal EmpTx1;
decimal FedRcd;
decimal EmpABC;
decimal EmpG;
decimal EmpAG;
decimal HiRt1;
decimal HiRt2;
decimal HiRt3;
string TmpSting;
string TmpDta;
string HolDta;
string HldTmp;
int Wa;
string TmpRld;
bool UseHighAmt;
for (I = 0;I < WkTtlReportIDs.Length; I++ ) {
WkTtlReportIDs[I] = "";
EmpTtlReportIDs[I] = "";
DptTtlReportIDs[I] = "";
TTxTtlReportIDs[I] = "";
}
RdcAry = null;
ClcCnt = 0;
CrFsca = "";
RepDsc = "";
RptTfh = "";
TmpRcd = "";
FilLen = 0;
OneRd = 0;
WrkFls = "";
RepSav = "";
FilLnP = 0;
TotTmp = 0;
EmpNum = 0;
PayRcd = 0;
FedHld = 0;
FedDta = "";
EmpAlw = "";
AltRte = 0;
Ina = 0;
Inb = 0;
Inc = 0;
Ind = 0;
Ine = 0;
RptFdte = "";
BenRt1 = 0;
BenRt2 = 0;
BenRt3 = 0;
BenRt4 = 0;
PayRt3 = 0;
PayRt2 = 0;
PayRt1 = 0;
FrgRt3 = 0;
FrgRt2 = 0;
FrgRt1 = 0;
RptFsca = "";
PrdEnd = "";
RptLns2 = 0;
RptPrd = "";
PDatTp = 0;
Crt03 = "";
EmpWrk = 0;
EmpChk = 0;
GrpSav = 0;
PayTyp = 0;
TempFld = "";
EmpFst = "";
EmpLst = "";
EmpMid = "";
EmpCty = "";
EmpSte = "";
EmpZip = "";
EmpSsn = "";
EmpAdr = "";
PrmGrs = 0;
OvtGrs = 0;
RegGrs = 0;
ChkNum = "";
Ln2Fld = "";
RngAmt = 0;
EmpTx3 = 0;
EmpTx4 = 0;
EmpTx5 = 0;
EmpTx6 = 0;
EmpTx7 = 0;
EmpTx1 = 0;
FedRcd = 0;
EmpABC = 0;
EmpG = 0;
EmpAG = 0;
TmpSting = "";
TmpDta = "";
HolDta = "";
HldTmp = "";
UseHighAmt = false;
I = 0;
TmpRld = "";

string RepSelTemp = GlobalValues.RepSel;
try {
	using (V6SQL.Connection V6Lib = DatabaseConnection.singleton.Database.CreateConnection()) {
		// Loads the deduction table that Tax_Clc later receives for each pay record.
		Crt_Red_Ded(V6Lib, ref RdcAry, ref ClcCnt);
		// The period-end selection is required, because the whole seven-day window is derived from
		// it.
		if (ReportObjects.Selection1[1] == "") {
			PrintingStopLight.IsRed = true;
			throw (new CustomErrorException("You need to enter a Period Ending selection!"));
		}
		// Date arithmetic runs on day numbers. The start is six days before the end, so an end day
		// number N gives a start of N − 6, and the window spans seven days.
		RptLns2 = MBD.Date2Num( ReportObjects.Selection1[1]);
		PrdEnd = MBD.Num2Date( RptLns2);
		RptLns2 =  RptLns2 - 6;
		RptFsca =  MBD.Num2Date( RptLns2);
		// RptCk1 = 1 reads every time-card line. Any other value keeps only lines whose crtfid
		// equals 'Y ', including the trailing space.
		if(GlobalValues.RptCk1 == 1) {
			CrFsca = "";
		}
		else {
			CrFsca = " And UCase$(tmcdLn.crtfid) = 'Y '";
		}
		// Rpt_Whr_Rpt receives the range text through RepSel and returns the user's extra criteria
		// in RptFdte. RepSel is then set back to the range text.
		GlobalValues.RepSel = string.Concat( RptFsca," to ", ReportObjects.Selection1[1]);
		RptPrd = GlobalValues.RepSel	;
		ReportUtilities.Rpt_Whr_Rpt( V6Lib, "tmcdln.dtewrk,tmcdln.jobnum", ref RptFdte);
		GlobalValues.RepSel = RptPrd;
		// Any WHERE already in the stored SQL is cut off so the conditions built below replace it.
		// When there is none, IndexOf gives −1, PDatTp becomes 0 and the text stays whole.
		PDatTp = GlobalValues.RptSql.ToUpper().IndexOf("WHERE") + 1;
		TmpSting = GlobalValues.RptSql;
		if (PDatTp > 0) {
			TmpSting = TmpSting.Substring(0, PDatTp -1);
		}
		if (RptFdte.Length > 0) {
			// Only pay records with status 2 or 3, and time-card lines with a job number above
			// zero, are read.
			TmpSting = string.Concat( TmpSting," Where " , RptFdte ," And (payrec.status = 2 or payrec.status = 3)", CrFsca ,  " And tmcdln.jobnum > 0");
		}
		else {
			TmpSting = string.Concat(TmpSting, " Where (payrec.status = 2 or payrec.status = 3)" , CrFsca , " And tmcdln.jobnum > 0");
		}
		if (ReportObjects.Selection1[1] != "") {
			// Keeps pay records whose start is on or after the window start and whose period ends
			// on or before the period end, using # date delimiters.
			TmpSting = string.Concat( TmpSting," And payrec.strprd >= #",RptFsca  ,"# And payrec.payprd <=  #", PrdEnd ,"#");
		}
		// The nested loops below depend on this sort. Rows must arrive grouped by job, then
		// employee, then pay group; otherwise a group would be split and printed twice.
		TmpSting = string.Concat( TmpSting," Order By tmcdln.jobnum, payrec.empnum, tmcdln.paygrp, tmcdln.dtewrk");
		//The String Containing all Needed Fields for the Rpt05010631
		RepDsc = GlobalValues.AllFld;
		RepDsc = string.Concat( RepDsc, ",tmcddd.clcnum,tmcddd.amount,payded.recnum,payded.clctyp");
		RepDsc = string.Concat( RepDsc, ",empqtd.allows,payrec.recnum,payrec.grspay,payrec.addttl");
		RepDsc = string.Concat( RepDsc, ",paygrp.wrkcls");
		RepDsc = string.Concat( RepDsc, ",employ.fstnme,employ.lstnme,employ.midini,employ.ctynme,employ.state_,employ.zipcde");
		RepDsc = string.Concat( RepDsc, ",paygrp.payrt3,paygrp.payrt2,paygrp.payrt1,paygrp.ovrrde,benfit.dednum,benfit.dedrte,payded.clctyp,payded.clcmth,employ.payrt3,employ.payrt2,employ.payrt1,payded.bnftyp,empqtd.clcnum,empqtd.dedrte");
		FldAry[1] = StandardReports.Rpt_Fld_Clc();
		FldAry[2] = StandardReports.Rpt_Whr_Fld();
		RepDsc = string.Concat(RepDsc, FldAry[1], FldAry[2]);		
		// A result of −1 turns the stop light red and ends the report without an error.
		if(StandardReports.Rpt_Chk_Scr( ref RepDsc) == -1) {
			PrintingStopLight.IsRed = true;
			return;
		}
		//=========
		//Get Headers
		//=========
		GlobalValues.RptHdr = GlobalValues.ResetReportHdr;
		RptTfh = GlobalValues.RptHdr;
		TmpRcd = GlobalValues.RptHdr;
		// Adds a numeric value taken from each header line into FilLen. FilLnP keeps the total so
		// FilLen can be restored at the end of each job.
		while(TmpRcd.Length > 0) {
			FilLen = (int)( FilLen + MB.Str_Num_Val( MB.Str_Nxt_Str(3, ref TmpRcd, "\t")));
			FilLnP = FilLen;
			MB.Str_Nxt_Str(2, ref TmpRcd, GlobalValues.CrtLnf);
		}
		// WrkFls receives the comma-separated field list, whose count sizes ColAry. With no rows,
		// an error naming the window is thrown.
		var result = V6Lib.ReadData(TmpSting, false, out WrkFls, false, false);
		var RsltAry = result.GetFieldData();
		OneRd = RsltAry.Count;
		LenRt = MB.Str_Ins_Cnt(WrkFls, ",") + 1;
		string[] ColAry = new string[LenRt+1];
		if(OneRd == 0) {
			PrintingStopLight.IsRed = true;
			if (ReportObjects.Selection1[1] == "") {
				throw new NoRecordsFoundException();
			}
			else {
				throw (new CustomErrorException("No matching records found with a Period Start of " + RptFsca + " and a Period End of " + ReportObjects.Selection1[1] + "."));
			}
		}
		// Maps pay codes from column 5 to system pay types, which choose the hour bucket for each
		// row.
		var PayTypeLookup = BusinessLogic.Payroll.GetSystemPayTypes(V6Lib);
		// The key is padded to 150 characters and uppercased before the lookup. A stored value of
		// "true", in any case, lets the pay record's own rates raise the rates used for unrated
		// hours.
		var tMsc = MB.Str_Pad_Wrd("M5M2M2UseHigh", 150, false).ToUpper();
		var UHdr = MiddleMan.GetField(V6Lib, "MscTbl", "DtaLin",tMsc , "dtanme");
		UseHighAmt = UHdr.ToLower() == "true";
		TmpRld = RptFsca;
		// Fills DatAry[1..7] with seven consecutive dates starting at the window start, each one
		// day number after the last.
		for (Wa = 1;Wa <= 7; Wa++ ) {
			DatAry[Wa] = TmpRld;
			RptLns2 = MBD.Date2Num( TmpRld);
			RptLns2 ++;
			TmpRld = MBD.Num2Date( RptLns2);
		}
		// Fills header placeholders: *sund through *satd get the first five characters of each
		// date, and *1 through *7 get the first letter of its weekday name, so a Monday gives "M".
		GlobalValues.RptHdr = GlobalValues.RptHdr.Replace("*sund", DatAry[1].Substring(0, SysMath.Min(DatAry[1].Length ,5)));
		GlobalValues.RptHdr = GlobalValues.RptHdr.Replace("*mond", DatAry[2].Substring(0, SysMath.Min(DatAry[2].Length ,5)));
		GlobalValues.RptHdr = GlobalValues.RptHdr.Replace("*tued", DatAry[3].Substring(0, SysMath.Min(DatAry[3].Length ,5)));
		GlobalValues.RptHdr = GlobalValues.RptHdr.Replace("*wedd", DatAry[4].Substring(0, SysMath.Min(DatAry[4].Length ,5)));
		GlobalValues.RptHdr = GlobalValues.RptHdr.Replace("*thud", DatAry[5].Substring(0, SysMath.Min(DatAry[5].Length, 5)));
		GlobalValues.RptHdr = GlobalValues.RptHdr.Replace("*frid", DatAry[6].Substring(0, SysMath.Min(DatAry[6].Length, 5)));
		GlobalValues.RptHdr = GlobalValues.RptHdr.Replace("*satd", DatAry[7].Substring(0, SysMath.Min(DatAry[7].Length, 5)));
		GlobalValues.RptHdr = GlobalValues.RptHdr.Replace("*1", MBD.Parse(DatAry[1]).DayOfWeek.ToString().Substring(0,1));
		GlobalValues.RptHdr = GlobalValues.RptHdr.Replace("*2", MBD.Parse(DatAry[2]).DayOfWeek.ToString().Substring(0,1));
		GlobalValues.RptHdr = GlobalValues.RptHdr.Replace("*3", MBD.Parse(DatAry[3]).DayOfWeek.ToString().Substring(0,1));
		GlobalValues.RptHdr = GlobalValues.RptHdr.Replace("*4", MBD.Parse(DatAry[4]).DayOfWeek.ToString().Substring(0,1));
		GlobalValues.RptHdr = GlobalValues.RptHdr.Replace("*5", MBD.Parse(DatAry[5]).DayOfWeek.ToString().Substring(0, 1));
		GlobalValues.RptHdr = GlobalValues.RptHdr.Replace("*6", MBD.Parse(DatAry[6]).DayOfWeek.ToString().Substring(0, 1));
		GlobalValues.RptHdr = GlobalValues.RptHdr.Replace("*7", MBD.Parse(DatAry[7]).DayOfWeek.ToString().Substring(0, 1));
		GlobalValues.GlbFld = WrkFls;
		I = 0;
		while(I < RsltAry.Count) {
			ColAry = MB.ConvertToStringArray(RsltAry[I]);
			// Crt03 "Y" marks an employee's first pay group, so name, SSN and address print once
			// per employee within a job.
			Crt03 = "Y";
			// DoEvents lets the UI set the stop light, which cancels the report at the start of
			// the next job.
			System.Windows.Forms.Application.DoEvents();
			if(PrintingStopLight.IsRed) return;
			TotTmp = MB.Str_Num_Val(ColAry[3]);
			RptTfh = GlobalValues.RptHdr;
			// GlbDta gets a 1-based copy of the current row, with slot 0 left null.
			GlobalValues.GlbDta = new string[ColAry.GetUpperBound(0) + 1];
			for (RptLnF = 1;RptLnF <= ColAry.GetUpperBound(0); RptLnF++ ) {
				GlobalValues.GlbDta[RptLnF] = ColAry[RptLnF];
			}
			while(TotTmp == MB.Str_Num_Val( ColAry[3])) {
				EmpNum = MB.Str_Num_Val(ColAry[8]);
				EmpWrk = MB.Str_Num_Val(ColAry[4]);
				EmpChk = EmpNum;
				GrpSav = EmpWrk;
				while ((I < RsltAry.Count) && (EmpChk == MB.Str_Num_Val( ColAry[8]) && TotTmp == MB.Str_Num_Val( ColAry[3]))) {
					EmpNum = MB.Str_Num_Val(ColAry[8]);
					EmpWrk = MB.Str_Num_Val(ColAry[4]);
					GrpSav = EmpWrk;
					// Money amounts for this pay group are hours times the line's rate in column
					// 7. Hours whose rate is zero are also kept separately so they can be priced
					// after the group ends.
					decimal RegAmt = 0;
					decimal OvtAmt = 0;
					decimal PrmAmt = 0;
					decimal RegNoRt = 0;
					decimal OvtNoRt = 0;
					decimal PrmNoRt = 0;
					while((I < RsltAry.Count) && (GrpSav == MB.Str_Num_Val( ColAry[4]) && (EmpChk == MB.Str_Num_Val( ColAry[8]) && TotTmp == MB.Str_Num_Val( ColAry[3])))) {
						EmpWrk = MB.Str_Num_Val(ColAry[4]);
						PayTyp = 0;
						// A row counts only if its formatted work date (column 9) equals one of
						// the seven window dates; setting Wa to 8 stops the search after a match.
						// A row outside the window, or with a pay code missing from the lookup
						// (PayTyp stays 0), adds nothing.
						for (Wa = 1;Wa <= 7; Wa++ ) {
							if(MBD.FormatDate(ColAry[9])== DatAry[Wa]) {
								PayTypeLookup.TryGetValue((int)MB.Str_Num_Val(ColAry[5]), out PayTyp);
								switch (PayTyp) {
									case 1:
									case 4:
									case 5:
									case 6:
										// Hours from column 6 go to the day slot and to slot 8 of
										// both the employee bucket and the job total. For example,
										// 8 hours at rate 25 on day 2 adds 8 to ThrAmt[2] and
										// ThrAmt[8], and adds 200 to RegAmt.
										ThrAmt[Wa] += MB.Str_Num_Val(ColAry[6]);
										TThr[Wa] += MB.Str_Num_Val(ColAry[6]);
										ThrAmt[8] += MB.Str_Num_Val(ColAry[6]);
										TThr[8] += MB.Str_Num_Val(ColAry[6]);
										RegAmt += MB.Str_Num_Val(ColAry[6]) * MB.Str_Num_Val(ColAry[7]);
										if (MB.Str_Num_Val(ColAry[7]) == 0) {
											RegNoRt += MB.Str_Num_Val(ColAry[6]);
										}
										break;
									case 2:
										HrlAmt[Wa] += MB.Str_Num_Val(ColAry[6]);
										THrl[Wa] += MB.Str_Num_Val(ColAry[6]);
										HrlAmt[8] += MB.Str_Num_Val(ColAry[6]);
										THrl[8] += MB.Str_Num_Val(ColAry[6]);
										OvtAmt += MB.Str_Num_Val(ColAry[6]) * MB.Str_Num_Val(ColAry[7]);
										if (MB.Str_Num_Val(ColAry[7]) == 0) {
											OvtNoRt += MB.Str_Num_Val(ColAry[6]);
										}
										break;
									case 3:
										AltAmt[Wa] += MB.Str_Num_Val(ColAry[6]);
										TAlt[Wa] += MB.Str_Num_Val(ColAry[6]);
										AltAmt[8] += MB.Str_Num_Val(ColAry[6]);
										TAlt[8] += MB.Str_Num_Val(ColAry[6]);
										PrmAmt += MB.Str_Num_Val(ColAry[6]) * MB.Str_Num_Val(ColAry[7]);
										if (MB.Str_Num_Val(ColAry[7]) == 0) {
											PrmNoRt += MB.Str_Num_Val(ColAry[6]);
										}
										break;
								}
								Wa = 8;
							}
						}
						// The row is copied before the cursor advances, so after the loop GlbDta
						// holds the group's last row. Its column 10 names the pay record used for
						// the high-rate lookup.
						GlobalValues.GlbDta = new string[ColAry.GetUpperBound(0) + 1];
						for (RptLnF = 1;RptLnF <= ColAry.GetUpperBound(0); RptLnF++ ) {
							GlobalValues.GlbDta[RptLnF] = ColAry[RptLnF];
						}
						ColAry = new string[ColAry.GetUpperBound(0) + 1];
						I++;
						// At the end of data all three keys become −1, and the outer loops test
						// these values to stop without reading the now-empty ColAry.
						if(I == RsltAry.Count) {
							GrpSav = -1;
							EmpChk = -1;
							TotTmp = -1;
							break;
						}
						ColAry = MB.ConvertToStringArray(RsltAry[I]);
					}
					// The fringe rates are zeroed first, so any rate Ben_Rte leaves unset counts
					// as 0. PayTyp here is whatever value the group's last row left.
					FrgRt3 = 0;
					FrgRt2 = 0;
					FrgRt1 = 0;
					Ben_Rte(V6Lib, EmpWrk, PayTyp, EmpNum, ref BenRt1, ref BenRt2, ref BenRt3, ref BenRt4, ref PayRt3, ref PayRt2, ref PayRt1, ref FrgRt3, ref FrgRt2, ref FrgRt1, GlobalValues.RptCk2, false);
					// Unrated hours are priced at the rates from Ben_Rte. With UseHighAmt on,
					// rates from the pay record named by GlbDta[10] replace them when higher. For
					// example, 4 unrated type-2 hours with PayRt2 30 add 120 to OvtAmt.
					if((RegNoRt > 0) || (OvtNoRt > 0) || (PrmNoRt > 0)) {
						if (UseHighAmt)
						{
							HolDta = MiddleMan.GetField(V6Lib, "payrec", "payrt1,payrt2,payrt3", GlobalValues.GlbDta[10], "recnum");
							HiRt1 = MB.Str_Num_Val(MB.Str_Nxt_Stx(ref HolDta, "\t"));
							HiRt2 = MB.Str_Num_Val(MB.Str_Nxt_Stx(ref HolDta, "\t"));
							HiRt3 = MB.Str_Num_Val(MB.Str_Nxt_Stx(ref HolDta, "\t"));
							if (HiRt1 > PayRt1) {
								PayRt1 = HiRt1;
							}
							if (HiRt2 > PayRt2) {
								PayRt2 = HiRt2;
							}
							if (HiRt3 > PayRt3) {
								PayRt3 = HiRt3;
							}
						}
						RegAmt += RegNoRt * PayRt1;
						OvtAmt += OvtNoRt * PayRt2;
						PrmAmt += PrmNoRt * PayRt3;
					}
					FldAry = new string[21];
					if(Crt03 == "Y") {
						// Employee fields come back tab-separated and are taken off in the query's
						// field order.
						TempFld = MiddleMan.GetField(V6Lib, "employ", "fstnme,lstnme,midini,ctynme,state_,zipcde,socsec,addrs1", Convert.ToString( EmpNum), "recnum");
						EmpFst = MB.Str_Nxt_Str(1, ref TempFld, "\t");
						EmpLst = MB.Str_Nxt_Str(1, ref TempFld, "\t");
						EmpMid = MB.Str_Nxt_Str(1, ref TempFld, "\t");
						EmpCty = MB.Str_Nxt_Str(1, ref TempFld, "\t");
						EmpSte = MB.Str_Nxt_Str(1, ref TempFld, "\t");
						EmpZip = MB.Str_Nxt_Str(1, ref TempFld, "\t");
						EmpSsn = MB.Str_Nxt_Str(1, ref TempFld, "\t");
						// RptCk3 0 hides the SSN. RptCk4 1 keeps only the last four characters, so
						// a value ending 6789 prints as XXX-XX-6789; values of three characters or
						// fewer print unchanged.
						if(GlobalValues.RptCk3 == 0) {
							EmpSsn = "";
						}
						else {
							if(GlobalValues.RptCk4 == 1 && EmpSsn.Length > 3) {
								EmpSsn = string.Concat("XXX-XX-" , EmpSsn.Substring( EmpSsn.Length - 4));
							}
						}
						EmpAdr = MB.Str_Nxt_Str(1, ref TempFld, "\t");
						if(EmpMid == "") {
							FldAry[1] = string.Concat(EmpLst , " " , EmpFst);
						}
						else {
							FldAry[1] = string.Concat(EmpLst , " " , EmpFst , " " , EmpMid);
						}
						// Allowances come from the employee's record whose clcnum is the deduction
						// with tax type 5. When no such row exists, an empty string prints.
						FedHld = MB.Str_Num_Val(MiddleMan.GetField(V6Lib, "payded", "recnum", "5", "taxtyp"));
						FedDta = "Select allows from empqtd where empqtd.recnum = " + EmpNum  + " And empqtd.clcnum = " + FedHld;
						PayAry = new string[2];
						var PayRead = V6Lib.ReadData(FedDta);
						var PayRslt = PayRead.GetFieldData();
						if(PayRslt.Count > 0) {
							PayAry = MB.ConvertToStringArray(PayRslt[0]);
							EmpAlw = PayAry[1];
						}
						else {
							EmpAlw = "";
						}
						FldAry[2] = EmpAlw;
						FldAry[3] = MiddleMan.GetField(V6Lib, "paygrp", "wrkcls", Convert.ToString( EmpWrk), "recnum");
					}
					else {
						FldAry[1] = "";
						FldAry[2] = "";
						FldAry[3] = MiddleMan.GetField(V6Lib, "paygrp", "wrkcls", Convert.ToString( EmpWrk), "recnum");
					}
					// EmpABC is the average rate: amount divided by type-3 week hours, rounded to
					// 2 places. It stays 0 when there are no hours, so the division never runs on
					// zero.
					EmpABC = 0;
					if(AltAmt[8] != 0) {
						EmpABC = MBN.Rnd_Num( PrmAmt / AltAmt[8], 2);
					}
					// Day cells 1–7 and the total go to fields 4–11. Gross in field 13 is hours
					// times the fringe rate plus the amount; for example, 10 hours, PrmAmt 300 and
					// FrgRt3 5 give rate "30.00/5.00" and gross 350. Each slot is zeroed after it
					// is read, so the next group starts empty.
					for (RptLnF = 1;RptLnF <= 8; RptLnF++ ) {
						FldAry[RptLnF + 3] = MB.Str_Fmt_Num( AltAmt[RptLnF]);
						if(RptLnF == 8 && AltAmt[8] != 0) {
							FldAry[11] = MB.Str_Fmt_Num( AltAmt[RptLnF]);
							FldAry[13] = MB.Str_Fmt_Num( ((AltAmt[RptLnF] * FrgRt3) + PrmAmt));
							// The job total adds the gross as formatted, so it matches the
							// printed, rounded figures.
							PrmGrs += MB.Str_Num_Val( FldAry[13]);
						}
						AltAmt[RptLnF] = 0;
					}
					if(FrgRt3 != 0) {
						FldAry[12] = MB.Str_Fmt_Num( EmpABC) + "/" + MB.Str_Fmt_Num( FrgRt3);
					}
					else {
						FldAry[12] = MB.Str_Fmt_Num( EmpABC);
					}
					// Called with the indexes of the five lines printed next for this group.
					ReportUtilities.Rpt_Wid_Orp( V6Lib, "1,2,3,4,5", RptLns, GlobalValues.RptHdr, ref RptTfh, ref FilLen);
					// TmpDta defines *ttlhrs as the seven day cells joined with "+", using CHR164
					// and CHR167 as separators.
					TmpDta = "*ttlhrs" + GlobalValues.CHR164 +  GlobalValues.CHR167 +  "*sun" +  GlobalValues.CHR167 +  "+" +  GlobalValues.CHR167 + "*mon" + GlobalValues.CHR167 +  "+" +  GlobalValues.CHR167 + "*tues" + GlobalValues.CHR167 +  "+" +  GlobalValues.CHR167 + "*wed" + GlobalValues.CHR167 +  "+" +  GlobalValues.CHR167 + "*thur" + GlobalValues.CHR167 +  "+" +  GlobalValues.CHR167 + "*fri" + GlobalValues.CHR167 +  "+" +  GlobalValues.CHR167 + "*sat" + GlobalValues.CHR167;
					ReportUtilities.Rpt_Usg_Str( V6Lib, "tmcdln*empnme,*dep,*wrkclass,*sun,*mon,*tues,*wed,*thur,*fri,*sat,*ttlhrs,*payrte,*grsamt", RptLns[1], FldAry, ref RptTfh, ref FilLen, ref GlobalValues.RptHdr, "*sun,*mon,*tues,*wed,*thur,*fri,*sat,*ttlhrs,*grsamt", TmpDta);
					// The ids of the nine numeric cells just printed come back comma-separated.
					// Each one is appended to its column as "+" CHR167 id CHR167, which builds the
					// sum used by the type-3 job total line. Nothing is appended when no ids
					// return.
					HldTmp = ReportUtilities.GetLastReportGUIDs(9);
					if(HldTmp.Length > 0) {
						for (RptLnF = 1;RptLnF < 10; RptLnF++ ) {
							DptTtlReportIDs[RptLnF] = DptTtlReportIDs[RptLnF] +  "+" +  GlobalValues.CHR167 +  MB.Str_Nxt_Stx(ref HldTmp, ",") + GlobalValues.CHR167;
						}
					}
					// The second line shows type-2 hours with the SSN, using the same layout
					// shifted to fields 2–9, with the rate in 10 and gross in 11. Its ids go to
					// EmpTtlReportIDs.
					FldAry = new string[21];
					if(Crt03 == "Y") {
						FldAry[1] = EmpSsn;
					}
					else {
						FldAry[1] = "";
					}
					EmpG = 0;
					if(HrlAmt[8] != 0) {
						EmpG = MBN.Rnd_Num( OvtAmt / HrlAmt[8], 2);
					}
					for (RptLnF = 1;RptLnF <= 8; RptLnF++ ) {
						FldAry[RptLnF + 1] = MB.Str_Fmt_Num( HrlAmt[RptLnF]);
						if(RptLnF == 8 && HrlAmt[8] != 0) {
							FldAry[9] = MB.Str_Fmt_Num( HrlAmt[RptLnF]);
							FldAry[11] = MB.Str_Fmt_Num( ((HrlAmt[RptLnF] * FrgRt2) + OvtAmt));
							OvtGrs += MB.Str_Num_Val( FldAry[11]);
						}
						HrlAmt[RptLnF] = 0;
					}
					if(FrgRt2 != 0) {
						FldAry[10] = MB.Str_Fmt_Num( EmpG) + "/" + MB.Str_Fmt_Num( FrgRt2);
					}
					else {
						FldAry[10] = MB.Str_Fmt_Num( EmpG);
					}
					ReportUtilities.Rpt_Usg_Str( V6Lib, "employ.socsec,*sun,*mon,*tues,*wed,*thur,*fri,*sat,*ttlhrs,*payrte,*grsamt", RptLns[2], FldAry, ref RptTfh, ref FilLen, ref GlobalValues.RptHdr, "*sun,*mon,*tues,*wed,*thur,*fri,*sat,*ttlhrs,*grsamt", TmpDta);
					HldTmp = ReportUtilities.GetLastReportGUIDs(9);
					if(HldTmp.Length > 0) {
						for (RptLnF = 1;RptLnF < 10; RptLnF++ ) {
							EmpTtlReportIDs[RptLnF] = EmpTtlReportIDs[RptLnF] +  "+" +  GlobalValues.CHR167 +  MB.Str_Nxt_Stx(ref HldTmp, ",") + GlobalValues.CHR167;
						}
					}
					// The third line shows types 1, 4, 5 and 6 with the address, which is blanked
					// when RptCk5 is non-zero. Its ids go to WkTtlReportIDs.
					FldAry = new string[21];
					if(Crt03 == "Y") {
						if(GlobalValues.RptCk5 == 0) {
							FldAry[1] = EmpAdr;
						}
						else {
							FldAry[1] = string.Empty;
						}
					}
					else {
						FldAry[1] = "";
					}
					EmpAG = 0;
					if(ThrAmt[8] != 0) {
						EmpAG = MBN.Rnd_Num( RegAmt / ThrAmt[8], 2);
					}
					for (RptLnF = 1;RptLnF <= 8; RptLnF++ ) {
						FldAry[RptLnF + 1] = MB.Str_Fmt_Num( ThrAmt[RptLnF]);
						if(RptLnF == 8 && ThrAmt[8] != 0) {
							FldAry[9] = MB.Str_Fmt_Num( ThrAmt[RptLnF]);
							FldAry[11] = MB.Str_Fmt_Num( ((ThrAmt[RptLnF] * FrgRt1) + RegAmt));
							RegGrs += MB.Str_Num_Val( FldAry[11]);
						}
						ThrAmt[RptLnF] = 0;
					}
					if(FrgRt1 != 0) {
						FldAry[10] = MB.Str_Fmt_Num( EmpAG) + "/" + MB.Str_Fmt_Num( FrgRt1);
					}
					else {
						FldAry[10] = MB.Str_Fmt_Num( EmpAG);
					}
					ReportUtilities.Rpt_Usg_Str( V6Lib, "employ.addrs1,*sun,*mon,*tues,*wed,*thur,*fri,*sat,*ttlhrs,*payrte,*grsamt", RptLns[3], FldAry, ref RptTfh, ref FilLen, ref GlobalValues.RptHdr, "*sun,*mon,*tues,*wed,*thur,*fri,*sat,*ttlhrs,*grsamt", TmpDta);
					HldTmp = ReportUtilities.GetLastReportGUIDs(9);
					if(HldTmp.Length > 0) {
						for (RptLnF = 1;RptLnF < 10; RptLnF++ ) {
							WkTtlReportIDs[RptLnF] = WkTtlReportIDs[RptLnF] +  "+" +  GlobalValues.CHR167 +  MB.Str_Nxt_Stx(ref HldTmp, ",") + GlobalValues.CHR167;
						}
					}
					// The city, state and ZIP line prints only for the employee's first group,
					// after which Crt03 becomes "N".
					if(Crt03 == "Y") {
						if(GlobalValues.RptCk5 == 0) {
							FldAry[1] = EmpCty +  " " +  EmpSte +  " " +  EmpZip;
						}
						else {
							FldAry[1] = string.Empty;
						}
						ReportUtilities.Rpt_Usg_Str( V6Lib, "employ*ctyste", RptLns[4], FldAry, ref RptTfh, ref FilLen, ref GlobalValues.RptHdr);
						Crt03 = "N";
					}
					else {
						FldAry[1] = "";
					}
					if(GrpSav == -1) {
						break;
					}
					// Takes the next group key. If only the pay group changed, the employee loop
					// runs again for the new group.
					GrpSav = MB.Str_Num_Val( ColAry[4]);
				}
				ChkNum = "";
				Ln2Fld = "payrec.recnum,payrec.grspay,payrec.addttl,payrec.chknum";
				// Deductions cover every pay record of the employee with status 2 or 3 and a pay
				// type other than 5 inside the window, not only records tied to this job.
				FedDta = "Select " + Ln2Fld + " From PayRec Where (PayRec.Status = 2 Or PayRec.Status = 3) and PayRec.PayTyp != 5 and PayRec.EmpNum = " + EmpNum;
				if(ReportObjects.Selection1[1] != "") {
					FedDta = FedDta +  " And payrec.strprd >= #" + RptFsca +  "# And payrec.payprd <= #" + PrdEnd +  "#";
				}
				else {
					// Without a period selection, the user's work-date criteria limit the pay
					// records instead.
					FedDta = "Select " + Ln2Fld + " From payrec,tmcdln,payrec Inner Join tmcdln On payrec.recnum = tmcdln.recnum Where (payrec.status = 2 Or payrec.status = 3) and PayRec.EmpNum = " + EmpNum;
					ReportUtilities.Rpt_Whr_Rpt( V6Lib, "tmcdln.dtewrk", ref RptFdte);
					GlobalValues.RepSel = RptPrd;
					if(RptFdte != "") {
						FedDta = FedDta +  " And " + RptFdte;
					}
				}
				PayAry = new string[5];
				result = V6Lib.ReadData(FedDta);
				var PayRcds = result.GetFieldData();
				// For each record, Tax_Clc returns amounts through refs. Ind and Ine share one
				// column, and all six make up EmpTx1. FedRcd sums gross plus additional pay, and
				// the check number printed is the last record's.
				foreach (string FedRsl in PayRcds) {
					PayAry = MB.ConvertToStringArray(FedRsl);
					ChkNum = PayAry[4];
					PayRcd = MB.Str_Num_Val(PayAry[1]);
					Tax_Clc(V6Lib, PayRcd, RdcAry, ref AltRte, ref Ina, ref Inb, ref Inc, ref Ind, -1, ref RngAmt, ref Ine);
					EmpTx3 += AltRte;
					EmpTx4 += Ina;
					EmpTx5 += Inb;
					EmpTx6 += Inc;
					EmpTx7 += Ind + Ine;
					EmpTx1 = EmpTx1 + AltRte + Ina + Inb + Inc + Ind + Ine;
					FedRcd = FedRcd + MB.Str_Num_Val( PayAry[2]) + MB.Str_Num_Val( PayAry[3]);
				}
				// Net is FedRcd − EmpTx1; for example, 1,050 gross with 200 deducted prints 850.
				// Each value is also added to its slot in the job's TthAmt.
				FldAry[1] = MB.Str_Fmt_Num( FedRcd);
				TthAmt[1] +=  FedRcd;
				FldAry[2] = MB.Str_Fmt_Num( EmpTx3);
				TthAmt[2] +=  EmpTx3;
				FldAry[3] = MB.Str_Fmt_Num( EmpTx4);
				TthAmt[3] +=  EmpTx4;
				FldAry[4] = MB.Str_Fmt_Num( EmpTx5);
				TthAmt[4] +=  EmpTx5;
				FldAry[5] = MB.Str_Fmt_Num( EmpTx6);
				TthAmt[5] +=  EmpTx6;
				FldAry[6] = MB.Str_Fmt_Num( EmpTx7);
				TthAmt[6] +=  EmpTx7;
				FldAry[7] = MB.Str_Fmt_Num( EmpTx1);
				TthAmt[7] +=  EmpTx1;
				FldAry[8] = MB.Str_Fmt_Num( FedRcd - EmpTx1);
				TthAmt[8] = TthAmt[8] + FedRcd - EmpTx1;
				FldAry[9] = ChkNum;
				ReportUtilities.Rpt_Usg_Str( V6Lib, "*ttlgross,*fica,*fedtax,*stetax,*ttlsdi,*ttoth,*ttlttl,*ttlnet,*chknum", RptLns[5], FldAry, ref RptTfh, ref FilLen, ref GlobalValues.RptHdr, "*ttlgross,*fica,*fedtax,*stetax,*ttlsdi,*ttoth,*ttlttl,*ttlnet");
				// Eight ids come back this time, one per deduction column.
				HldTmp = ReportUtilities.GetLastReportGUIDs(8);
				if(HldTmp.Length > 0) {
					for (RptLnF = 1;RptLnF < 9; RptLnF++ ) {
						TTxTtlReportIDs[RptLnF] = TTxTtlReportIDs[RptLnF] +  "+" +  GlobalValues.CHR167 +  MB.Str_Nxt_Stx(ref HldTmp, ",") + GlobalValues.CHR167;
					}
				}
				// Employee totals are reset so they do not carry into the next employee.
				FedRcd = 0;
				EmpTx3 = 0;
				EmpTx4 = 0;
				EmpTx5 = 0;
				EmpTx6 = 0;
				EmpTx7 = 0;
				EmpTx1 = 0;
				// A −1 key means the data ended inside this employee, so the job totals print
				// next.
				if (EmpChk == -1) {
					break;
				}
				// Crt03 returns to "Y" so the next employee's identity lines print, and then the
				// line between employees is printed.
				Crt03 = "Y";
				ReportUtilities.Rpt_Usg_Str( V6Lib, "", RptLns[6], ColAry, ref RptTfh, ref FilLen, ref GlobalValues.RptHdr);
			}
			// Called with the indexes of the job total lines printed next.
			ReportUtilities.Rpt_Wid_Orp( V6Lib, "11,7,8,9,10", RptLns, GlobalValues.RptHdr, ref RptTfh, ref FilLen);
			// RptLns[11] receives FldAry as the deduction line left it.
			ReportUtilities.Rpt_Usg_Str( V6Lib, "", RptLns[11], FldAry, ref RptTfh, ref FilLen, ref GlobalValues.RptHdr);
			// Type-3 job totals per day and for the week, with PrmGrs in field 9.
			for (RptLnF = 1;RptLnF <= 8; RptLnF++ ) {
				FldAry[RptLnF] = MB.Str_Fmt_Num( TAlt[RptLnF]);
			}
			FldAry[9] = MB.Str_Fmt_Num( PrmGrs);
			// The formula string pairs each column tag with its collected ids as tag, CHR164, ids,
			// with CHR177 between columns. It stays empty when no detail line returned ids.
			RepDsc = "";
			if(DptTtlReportIDs[1].Length > 0) {
				for (RptLnF = 1;RptLnF < 10; RptLnF++ ) {
					switch(RptLnF) {
					case 1 :
						RepDsc = RepDsc +  "*sun";
						break;
					case 2 :
						RepDsc = RepDsc +  GlobalValues.CHR177 +  "*mon";
						break;
					case 3 :
						RepDsc = RepDsc +  GlobalValues.CHR177 +  "*tues";
						break;
					case 4 :
						RepDsc = RepDsc +  GlobalValues.CHR177 +  "*wed";
						break;
					case 5 :
						RepDsc = RepDsc +  GlobalValues.CHR177 +  "*thur";
						break;
					case 6 :
						RepDsc = RepDsc +  GlobalValues.CHR177 +  "*fri";
						break;
					case 7 :
						RepDsc = RepDsc +  GlobalValues.CHR177 +  "*sat";
						break;
					case 8 :
						RepDsc = RepDsc +  GlobalValues.CHR177 +  "*ttlhrs";
						break;
					case 9 :
						RepDsc = RepDsc +  GlobalValues.CHR177 +  "*grsamt";
						break;
					}
					RepDsc = RepDsc +  GlobalValues.CHR164 +  DptTtlReportIDs[RptLnF];
				}
			}
			ReportUtilities.Rpt_Usg_Str( V6Lib, "*sun,*mon,*tues,*wed,*thur,*fri,*sat,*ttlhrs,*grsamt", RptLns[7], FldAry, ref RptTfh, ref FilLen, ref GlobalValues.RptHdr, "*sun,*mon,*tues,*wed,*thur,*fri,*sat,*ttlhrs,*grsamt", RepDsc);
			// Type-2 job totals, with OvtGrs as the gross and the ids gathered from the second
			// detail line.
			for (RptLnF = 1;RptLnF <= 8; RptLnF++ ) {
				FldAry[RptLnF] = MB.Str_Fmt_Num( THrl[RptLnF]);
			}
			FldAry[9] = MB.Str_Fmt_Num( OvtGrs);
			RepSav = "";
			if(EmpTtlReportIDs[1].Length > 0) {
				for (RptLnF = 1;RptLnF < 10; RptLnF++ ) {
					switch(RptLnF) {
					case 1 :
						RepSav = RepSav +  "*sun";
						break;
					case 2 :
						RepSav = RepSav +  GlobalValues.CHR177 +  "*mon";
						break;
					case 3 :
						RepSav = RepSav +  GlobalValues.CHR177 +  "*tues";
						break;
					case 4 :
						RepSav = RepSav +  GlobalValues.CHR177 +  "*wed";
						break;
					case 5 :
						RepSav = RepSav +  GlobalValues.CHR177 +  "*thur";
						break;
					case 6 :
						RepSav = RepSav +  GlobalValues.CHR177 +  "*fri";
						break;
					case 7 :
						RepSav = RepSav +  GlobalValues.CHR177 +  "*sat";
						break;
					case 8 :
						RepSav = RepSav +  GlobalValues.CHR177 +  "*ttlhrs";
						break;
					case 9 :
						RepSav = RepSav +  GlobalValues.CHR177 +  "*grsamt";
						break;
					}
					RepSav = RepSav +  GlobalValues.CHR164 +  EmpTtlReportIDs[RptLnF];
				}
			}
			ReportUtilities.Rpt_Usg_Str( V6Lib, "*sun,*mon,*tues,*wed,*thur,*fri,*sat,*ttlhrs,*grsamt", RptLns[8], FldAry, ref RptTfh, ref FilLen, ref GlobalValues.RptHdr, "*sun,*mon,*tues,*wed,*thur,*fri,*sat,*ttlhrs,*grsamt", RepSav);
			// Totals for types 1, 4, 5 and 6, with RegGrs as the gross and the ids from the third
			// detail line.
			for (RptLnF = 1;RptLnF <= 8; RptLnF++ ) {
				FldAry[RptLnF] = MB.Str_Fmt_Num( TThr[RptLnF]);
			}
			FldAry[9] = MB.Str_Fmt_Num( RegGrs);
			RepSav = "";
			if(WkTtlReportIDs[1].Length > 0) {
				for (RptLnF = 1;RptLnF < 10; RptLnF++ ) {
					switch(RptLnF) {
					case 1 :
						RepSav = RepSav +  "*sun";
						break;
					case 2 :
						RepSav = RepSav +  GlobalValues.CHR177 +  "*mon";
						break;
					case 3 :
						RepSav = RepSav +  GlobalValues.CHR177 +  "*tues";
						break;
					case 4 :
						RepSav = RepSav +  GlobalValues.CHR177 +  "*wed";
						break;
					case 5 :
						RepSav = RepSav +  GlobalValues.CHR177 +  "*thur";
						break;
					case 6 :
						RepSav = RepSav +  GlobalValues.CHR177 +  "*fri";
						break;
					case 7 :
						RepSav = RepSav +  GlobalValues.CHR177 +  "*sat";
						break;
					case 8 :
						RepSav = RepSav +  GlobalValues.CHR177 +  "*ttlhrs";
						break;
					case 9 :
						RepSav = RepSav +  GlobalValues.CHR177 +  "*grsamt";
						break;
					}
					RepSav = RepSav +  GlobalValues.CHR164 +  WkTtlReportIDs[RptLnF];
				}
			}
			ReportUtilities.Rpt_Usg_Str( V6Lib, "*sun,*mon,*tues,*wed,*thur,*fri,*sat,*ttlhrs,*grsamt", RptLns[9], FldAry, ref RptTfh, ref FilLen, ref GlobalValues.RptHdr, "*sun,*mon,*tues,*wed,*thur,*fri,*sat,*ttlhrs,*grsamt", RepSav);
			// Deduction totals; here only eight columns are used, with no gross field.
			for (RptLnF = 1;RptLnF <= 8; RptLnF++ ) {
				FldAry[RptLnF] = MB.Str_Fmt_Num( TthAmt[RptLnF]);
			}
			RepSav = "";
			if(TTxTtlReportIDs[1].Length > 0) {
				for (RptLnF = 1;RptLnF < 9; RptLnF++ ) {
					switch(RptLnF) {
					case 1 :
						RepSav = RepSav +  "*ttlgross";
						break;
					case 2 :
						RepSav = RepSav +  GlobalValues.CHR177 +  "*fica";
						break;
					case 3 :
						RepSav = RepSav +  GlobalValues.CHR177 +  "*fedtax";
						break;
					case 4 :
						RepSav = RepSav +  GlobalValues.CHR177 +  "*stetax";
						break;
					case 5 :
						RepSav = RepSav +  GlobalValues.CHR177 +  "*ttlsdi";
						break;
					case 6 :
						RepSav = RepSav +  GlobalValues.CHR177 +  "*ttoth";
						break;
					case 7 :
						RepSav = RepSav +  GlobalValues.CHR177 +  "*ttlttl";
						break;
					case 8 :
						RepSav = RepSav +  GlobalValues.CHR177 +  "*ttlnet";
						break;
					}
					RepSav = RepSav +  GlobalValues.CHR164 +  TTxTtlReportIDs[RptLnF];
				}
			}
			ReportUtilities.Rpt_Usg_Str( V6Lib, "*ttlgross,*fica,*fedtax,*stetax,*ttlsdi,*ttoth,*ttlttl,*ttlnet", RptLns[10], FldAry, ref RptTfh, ref FilLen, ref GlobalValues.RptHdr, "*ttlgross,*fica,*fedtax,*stetax,*ttlsdi,*ttoth,*ttlttl,*ttlnet", RepSav);
			// Closes the job section. All job totals, id lists and gross sums are then cleared and
			// FilLen is restored, so the next job starts from the header state.
			ReportUtilities.Rpt_End_Rpt( V6Lib, ref RptTfh);
			TThr = new decimal[9];
			THrl = new decimal[9];
			TAlt = new decimal[9];
			TthAmt = new decimal[9];
			for (RptLnF = 0;RptLnF < WkTtlReportIDs.Length; RptLnF++ ) {
				WkTtlReportIDs[RptLnF] = "";
				EmpTtlReportIDs[RptLnF] = "";
				DptTtlReportIDs[RptLnF] = "";
				TTxTtlReportIDs[RptLnF] = "";
			}
			PrmGrs = 0;
			OvtGrs = 0;
			RegGrs = 0;
			FilLen = FilLnP;
		}
	}
	// Puts back the selection text saved before the report began.
	GlobalValues.RepSel = RepSelTemp;
} catch( CustomErrorException ex) {
				// Custom and no-records errors are logged and rethrown. Any other error is logged
				// and wrapped with the method name in front.
				Log.Exception(ex, "", "");
				throw ex;

  } catch( NoRecordsFoundException ex) {
				Log.Exception(ex, "", "");
				throw ex;

} catch(Exception ex) {
				Log.Exception(ex, "", "");
				  throw(new CustomErrorException("Error in Rpt05010631. " + ex.Message));

}
}
}
}
