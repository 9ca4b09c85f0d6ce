using System;

using ZalriRix.ReportManager;
using ZalriRix.PrintingUtilities;
using ZalriRix.DrillDown;
using ZalriRix.BusinessObjects;
using ZalriRix.DataAccess;
using ZalriRix.DateUtilities;
using ZalriRix.NumberUtilities;
using ZalriRix.PathUtilities;
using ZalriRix.FileUtilities;
using ZalriRix.StringUtilities;
using ZalriRix.SQL;
using System.Collections.Generic;
using System.Windows.Forms;


namespace ZalriRix.Reporting
{
    /// <summary>
    /// Provides methods to create Payroll Reports. See Business Object Reference Guide for more information.
    /// </summary>
    public partial class PayrollReports
    {
        /// <param name="RptLns"> Report lines that are printed.</param>	
        public static void Rpt05010731(string[] RptLns)
		{
			string[]       RecArray    = new string[7/*1 - 6*/];	   // Holds a benefit record.
			string[]       dedArray    = new string[7/*1 - 6*/];	   // Used to query for detail.
			string[]       Words       = new string[11/*1 - 10*/];	   // Used to stuff the REPORTYPE and the REPORTVAR.
			string         Situat      = String.Empty;                 // Holds the report header position.
			string         NapOne      = String.Empty;                 // Used to get the length of the header.
			string         NapTwo      = String.Empty;                 // Used to get the length of the header.
			int            TopHdr      = 0;                            // Length of the header.
			int            SavHdr      = 0;                            // Saved length of the header.
			int            Onetmp      = 0;                            // Number of columns in first query.
			string         Untsel      = String.Empty;                 // The selection portion of the query.
			int            coulmn      = 0;                            // Number of rows in first query.
			string         fildin      = String.Empty;                 // Used to store field in.
			string         fldclc      = String.Empty;                 // Used to store return string.
			string         rptwhr      = String.Empty;                 // Used to store return string.
			string         QryStr      = String.Empty;                 // Used to create a query.
			string         dtlqry      = String.Empty;                 // Used to query for detail.
			string         dedqry      = String.Empty;                 // Used to query for benefits.
			string         sqlsel      = String.Empty;                 // The selection portion of the query.
			string         grpstr      = String.Empty;                 // Used to store grouping members.
			System.Text.StringBuilder hlpSel      = new System.Text.StringBuilder();               // Used to build the selection text printed on the header.
			hlpSel.Append(string.Empty);						// Anticipating an append, make StringBuilder variable using constructor
			string         GidLst      = String.Empty;                 // GUIDs of the last printed report line.
			
			decimal        CurPgr      = 0;							// The pay group number of the group being printed.
			decimal        TmpPgr      = 0;							// A temporary store for the pay group number for detail accumulation.
			decimal        CurEmp      = 0;							// The employee number of the employee being printed.
			decimal        TmpEmp      = 0;							// A temporary store for the employee number for detail accumulation.
			
			string         TmpEmpNme   = String.Empty;					// A temporary store for the employee name for detail accumulation.
			string         TmpLstNme   = string.Empty;					// A temporary store for the employee last name for detail accumulation.
			string         TmpFstNme   = string.Empty;					// A temporary store for the employee first name for detail accumulation.
			string         TmpMidIni   = string.Empty;					// A temporary store for the employee middle initial for detail accumulation.
			string         TmpSocSec   = string.Empty;					// A temporary store for the employee soc sec number for detail accumulation.
			
			decimal        TmpRegHrs   = 0;                            // A temporary store for regular hours accumulation.
			decimal        TmpOvtHrs   = 0;                            // A temporary store for overtime hours accumulation.
			decimal        TmpPrmHrs   = 0;							// A temporary store for premium hours accumulation.

			decimal        TmpStrHrs   = 0;							// A temporary store for straight time hours accumulation.
			decimal        TmpStrOvt   = 0;							// A temporary store for straight overtime hours accumulation.
			decimal        TmpStrPrm   = 0;							// A temporary store for straight premium hours accumulation.

			decimal        TmpRegAmt   = 0;							// A temporary store for regular wages accumulation.
			decimal        TmpOvtAmt   = 0;							// A temporary store for overtime wages accumulation.
			decimal        TmpPrmAmt   = 0;							// A temporary store for premium wages accumulation.

			decimal        TotRegAmt   = 0;							// A temporary store for pay group total regular deduction accumulation
			decimal        TotOvtAmt   = 0;							// A temporary store for pay group total overtime deduction accumulation.
			decimal        TotPrmAmt   = 0;							// A temporary store for pay group total premium deduction accumulation.

			decimal        GrndRegHrs  = 0;							// A temporary store for report total regular hours accumulation.
			decimal        GrndOvtHrs  = 0;							// A temporary store for report total overtime hours accumulation.
			decimal        GrndPrmHrs  = 0;							// A temporary store for report total premium hours accumulation.

			decimal        GrndRegAmt  = 0;							// A temporary store for report total regular deduction accumulation.
			decimal        GrndOvtAmt  = 0;							// A temporary store for report total overtime deduction accumulation.
			decimal        GrndPrmAmt  = 0;							// A temporary store for report total premium deduction accumulation.

			decimal        PayRteHrs   = 0;							// A temporary store for hours for deduction regardless of their employee accumulation.
			decimal        PayRteOvt   = 0;							// A temporary store for overtime hours for deduction regardless of their employee accumulation.
			decimal        PayRtePrm   = 0;							// A temporary store for premium hours for deduction regardless of their employee accumulation.

			decimal        StrRteHrs   = 0;							// A temporary store for straight time hours for deduction accumulation.
			decimal        StrRteOvt   = 0;							// A temporary store for straight overtime hours for deduction accumulation.
			decimal        StrRtePrm   = 0;							// A temporary store for straight premium hours for deduction accumulation.

			decimal        PayHrs      = 0;							// A temporary store for regular wages for deduction accumulation.
			decimal        PayOvt      = 0;							// A temporary store for overtime wages for deduction accumulation.
			decimal        PayPrm      = 0;							// A temporary store for premium wages for deduction accumulation.
			decimal        TmpTotAmt   = 0;							// A temporary store for total wages for deduction accumulation.

			decimal        TmpHrsWrk   = 0;							// A temporary store for the hours worked from the time card detail for detail accumulation.
			decimal        TmpPayRte   = 0;							// A temporary store for the pay rate from the time card detail for detail accumulation.
			int            TmpPayTyp   = 0;							// A temporary store for the pay type (regular, overtime, etc.) for detail accumulation.
            decimal        TmpUniNum   = 0;							// The pay union number.
			string			TmpDedNme	= String.Empty;					// A temporary store for the deduction name for detail accumulation.
			string         TmpDedFld   = String.Empty;					// A temporary store for the deduction record fields.
			decimal        TmpDedTyp   = 0;							// A temporary store for the deduction method.
			decimal        TmpBsDded   = 0;							// A temporary store for the deduction this one is based on.
			decimal        TmpDedNum   = 0;							// A temporary store for the deduction number.
			decimal        TmpDedRte   = 0;							// A temporary store for the deduction rate.
			decimal        TmpRegAmp   = 0;							// Deduction amount on regular wages or hours.
			decimal        TmpOvtAmp   = 0;							// Deduction amount on overtime wages or hours.
			decimal        TmpPrmAmp   = 0;							// Deduction amount on premium wages or hours.

			bool           Rpt_Dat_Avl = false;						// Flag used to see if any data has been found.

			string ClpRegHrs = String.Empty;							// Clip list of regular hours totals.
			string ClpOvtHrs = String.Empty;							// Clip list of overtime hours totals.
			string ClpPrmHrs = String.Empty;							// Clip list of premium hours totals.
			string ClpTtlHrs = String.Empty;							// Clip list of total hours.
			string ClpRegAmt = String.Empty;							// Clip list of regular deduction totals.
			string ClpOvtAmt = String.Empty;							// Clip list of overtime deduction totals.
			string ClpPrmAmt = String.Empty;							// Clip list of premium deduction totals.
			string ClpTtlAmt = String.Empty;							// Clip list of total deductions.

			string selStg      = String.Empty;                            // Used to store the calculation of a total field.


			try
			{// start of Try in 4
				using(NorveTor.SQL.Connection m_coConnection = DatabaseConnection.singleton.Database.CreateConnection())
				{// start of Using in 1
				if (GlobalValues.RepClc!="" && GlobalValues.RepClc.ToLower().IndexOf("[select")>-1)
				{// start of If in 27
					ReportUtilities.ReplaceReportHeaderCalculatedFields(m_coConnection);
				}// end of If in 27

				//==================================================
				// Setup the TopHdr to keep track of the Report Header line length.
				//---

				Situat = GlobalValues.RptHdr;
				NapOne = GlobalValues.RptHdr;
				// Each header line adds the number taken from its third tab-separated field to
				// TopHdr; the loop ends once every line of RptHdr is used up.
				while (NapOne.Length > 0)
				{// start of While in 58
					TopHdr  = (int)(TopHdr + MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref NapOne, "\t")));
					NapTwo  = (MBString.Str_Nxt_Str(2, ref NapOne, GlobalValues.CrtLnf));
				}// end of While in 58
				// Keep the starting header length so that each pay union can begin again from the
				// same value.
				SavHdr = TopHdr;

				ReportUtilities.Rpt_Whr_Rpt (m_coConnection, "payuni.recnum", ref rptwhr);
				QryStr	=ZalriRix.ReportManager.ReportUtilities.BuildNewQuery( "Select payuni.recnum From PayUni",rptwhr,  " Order By payuni.recnum");
				sqlsel = "payded.recnum,payuni.recnum,payuni.uninme,TmCdLn.PayGrp,PayRec.EmpNum,PayRec.PayPrd,TmCdLn.PayTyp,TmCdLn.HrsWrk,TmCdLn.PayRte";
				sqlsel += ",employ.lstnme,employ.fstnme,employ.midini,employ.socsec,benfit.dednum,benfit.dedrte";
				fldclc = StandardReports.Rpt_Fld_Clc();
				Untsel = StandardReports.Rpt_Whr_Fld();
				sqlsel = sqlsel + fldclc + Untsel;
				// A result of -1 from the selection check stops the report quietly, with no
				// exception raised.
				if (StandardReports.Rpt_Chk_Scr(ref sqlsel) == -1) 
				{
					PrintingStopLight.IsRed = true;
					return;
				}

				// start of Get Pay Unions and Pay Grps Data
				RowData _RowData = MiddleMan_Extensions.ReadData(m_coConnection, QryStr, false, out fildin, false, false);
				List<string> fieldData = _RowData.GetFieldData();
				coulmn = fieldData.Count;
				Onetmp = MBString.Str_Ins_Cnt(fildin, ",") + 1;
				string [] ColArray = new string[Onetmp + 1];
				// No pay unions were selected, so nothing can be printed; the caller gets
				// NoRecordsFoundException.
				if (coulmn==0) 
				{
					PrintingStopLight.IsRed = true;
					throw new NoRecordsFoundException();
				}
				foreach (string curRow in fieldData)
				{
					// Start of report body
					ColArray = MBString.ConvertToStringArray(curRow);
					// Lets the form process events so that a cancel can set the stop light; the
					// report then returns without printing the remaining unions.
					Application.DoEvents();
					if (PrintingStopLight.IsRed) {return;}
					Situat   = GlobalValues.RptHdr;
					// Each pay union starts with a fresh header, since its own selection text is
					// printed on it.
					TopHdr   = SavHdr;
					TmpUniNum = MBString.Str_Num_Val(ColArray[1]	  );
					// The union name comes first in the header selection text, followed by the
					// user's selection.
					hlpSel = new System.Text.StringBuilder(MiddleMan.GetField(m_coConnection, "payuni", "uninme", TmpUniNum.ToString(), "recnum") + " ");	    // Printed On The Header
					ReportUtilities.Rpt_Whr_Rpt (m_coConnection, "payuni.recnum,payrec.payprd,payrec.chkdte", ref rptwhr);
					hlpSel.Append(GlobalValues.RepSel);
					grpstr = "TmCdLn.PayGrp,PayRec.EmpNum,PayRec.PayPrd,paytyp.systyp,TmCdLn.HrsWrk,TmCdLn.PayRte";
					// Only pay records with a status between 2 and 3 are counted.
					dtlqry = "Select " + grpstr + " From TmCdLn,PayGrp,PayRec,paytyp,TmCdLn Inner Join PayGrp On TmCdLn.PayGrp = PayGrp.Recnum,TmCdLn Inner Join PayRec On TmCdLn.RecNum = PayRec.RecNum, tmcdln inner join paytyp on tmcdln.paytyp = paytyp.recnum Where PayRec.Status between 2 and 3 And PayGrp.UniNum = " + TmpUniNum.ToString();
					ReportUtilities.Rpt_Whr_Rpt (m_coConnection, "paygrp.recnum,payrec.payprd,payrec.chkdte", ref rptwhr);
					// RepSel is overwritten for every union, so each later union's header shows
					// the previous text with another union name in front of it.
					GlobalValues.RepSel = hlpSel.ToString();
					if (rptwhr != "") {
						dtlqry = dtlqry + " And " + rptwhr;
					}
					// The grouping loops below depend on this order: all rows of one pay group
					// come together, and inside that group all rows of one employee come together.
					dtlqry = dtlqry + " Order By TmCdLn.PayGrp, PayRec.EmpNum, PayRec.RecNum";
					// start of Get Pay Run and Pay Ticket Data
					RowData _RowData2 = MiddleMan_Extensions.ReadData(m_coConnection, dtlqry);
					List<string> subFieldData = _RowData2.GetFieldData();
					if (subFieldData.Count > 0 ) 
					{
						Rpt_Dat_Avl = true;
						// Grand totals and clip lists are reset for each pay union, so every union
						// gets its own totals block and its own report end.
						GrndRegHrs = 0; GrndOvtHrs = 0; GrndPrmHrs = 0;
						GrndRegAmt = 0; GrndOvtAmt = 0; GrndPrmAmt = 0;
						ClpRegHrs = String.Empty; ClpOvtHrs = String.Empty; ClpPrmHrs = String.Empty; ClpTtlHrs = String.Empty;
						ClpRegAmt = String.Empty; ClpOvtAmt = String.Empty; ClpPrmAmt = String.Empty; ClpTtlAmt = String.Empty;
						int recCount = 0;
						while (recCount < subFieldData.Count)
						{// start of While in 9
							dedArray = MBString.ConvertToStringArray(subFieldData[recCount]);
							// Keeps the pay group header lines 1 to 3 together on one page.
							ReportUtilities.Rpt_Wid_Orp (m_coConnection, "1,2,3" , RptLns, GlobalValues.RptHdr, ref Situat, ref TopHdr);
							CurPgr = MBString.Str_Num_Val(dedArray[1]);
							Words[1] = CurPgr.ToString() + " " + MiddleMan.GetField(m_coConnection, "paygrp", "grpnme", CurPgr.ToString(), "recnum");
							ReportUtilities.Rpt_Usg_Str (m_coConnection, "employ*paygrp", RptLns[1], Words, ref Situat, ref TopHdr, ref GlobalValues.RptHdr, PageObject.eRowType._sbaPRINT_FIELDS);
							ReportUtilities.Rpt_Usg_Str (m_coConnection, "", RptLns[2], Words, ref Situat, ref TopHdr, ref GlobalValues.RptHdr);
							TmpPgr = CurPgr;
							PayRteHrs = 0; PayRteOvt = 0; PayRtePrm = 0; StrRteHrs = 0; StrRteOvt = 0; StrRtePrm = 0;
							TotRegAmt = 0; TotOvtAmt = 0; TotPrmAmt = 0; PayHrs    = 0; PayOvt    = 0; PayPrm    = 0;
							TmpTotAmt = 0;

							// The pay group loop ends when the next row belongs to another group.
							// After the last row, TmpPgr is -1, which no group number matches.
							while (TmpPgr == CurPgr) 
							{// start of While in 11
								CurEmp = MBString.Str_Num_Val(dedArray[2]);
								// The fields come back as one tab-separated string, read in the
								// order last name, first name, middle initial, tax number.
								TmpEmpNme = MiddleMan.GetField(m_coConnection, "employ", "lstnme,fstnme,midini,socsec", CurEmp.ToString(), "recnum");
								TmpLstNme = MBString.Str_Nxt_Str(1, ref TmpEmpNme, "\t");
								TmpFstNme = MBString.Str_Nxt_Str(1, ref TmpEmpNme, "\t");
								TmpMidIni = MBString.Str_Nxt_Str(1, ref TmpEmpNme, "\t");
								TmpSocSec = MBString.Str_Nxt_Str(1, ref TmpEmpNme, "\t");
								// Printed as "Last, First M"; only the last name is trimmed.
								TmpEmpNme = TmpLstNme.Trim() + ", " + TmpFstNme + " " + TmpMidIni;
								TmpEmp    = CurEmp;
								TmpRegHrs = 0;
								TmpStrHrs = 0;
								TmpOvtHrs = 0;
								TmpStrOvt = 0;
								TmpPrmHrs = 0;
								TmpStrPrm = 0;
								TmpRegAmt = 0;
								TmpOvtAmt = 0;
								TmpPrmAmt = 0;
								// start of Employee Time Card Calculation loop
								while(TmpEmp == CurEmp && TmpPgr == CurPgr)
								{
									TmpHrsWrk = MBString.Str_Num_Val(dedArray[5]);
									TmpPayRte = MBString.Str_Num_Val(dedArray[6]);
									TmpPayTyp = (int)MBString.Str_Num_Val(dedArray[4]);
									// Type 1 is the only regular type that also counts as
									// straight-time hours. Types 4 to 6 add to regular hours and
									// wages only. Types that are not listed are skipped, but their
									// rows are still consumed.
									switch (TmpPayTyp) // start of Assignment of hours per pay type
									{
										case 1:
											TmpRegHrs += TmpHrsWrk;
											// Each card line is rounded to cents before it is
											// added, so totals are sums of rounded lines. For
											// example, 7.5 h at 13.333 gives 100.00.
											TmpRegAmt += MBNumber.Rnd_Num(TmpHrsWrk * TmpPayRte, 2);
											TmpStrHrs += TmpHrsWrk;
											break;
										case 4:
										case 5:
										case 6:
											TmpRegHrs += TmpHrsWrk;
											TmpRegAmt += MBNumber.Rnd_Num(TmpHrsWrk * TmpPayRte, 2);
											break;
										case 2:
											TmpOvtHrs += TmpHrsWrk;
											TmpStrOvt += TmpHrsWrk;
											TmpOvtAmt += MBNumber.Rnd_Num(TmpHrsWrk * TmpPayRte, 2);
											break;
										case 3:
											TmpPrmHrs += TmpHrsWrk;
											TmpStrPrm += TmpHrsWrk;
											TmpPrmAmt += MBNumber.Rnd_Num(TmpHrsWrk * TmpPayRte, 2);
											break;
									}// end of Assignment of hours per pay type
									recCount ++;
									// Setting both keys to -1 after the last row ends the employee
									// loop and the group loop together.
									if (recCount == subFieldData.Count) {TmpEmp = -1; TmpPgr = -1;}
									else
									{
										dedArray = MBString.ConvertToStringArray(subFieldData[recCount]);
										TmpEmp = MBString.Str_Num_Val(dedArray[2]);
										TmpPgr = MBString.Str_Num_Val(dedArray[1]);
									}
								}// end of Employee Time Card Calculation loop
								Words[1] = TmpEmpNme;
								// The number is masked only when the option is on and the number
								// is longer than 3 characters. Otherwise it prints exactly as
								// stored.
								if (GlobalValues.RptCk1 == 1 && TmpSocSec.Length > 3) 
								{
								    if (GlobalValues.IsCanadaVersion == true )
								    {
								        // Canadian numbers keep their last 3 characters. For
								        // example, 123456789 becomes XXX-XXX-789.
								        TmpSocSec = "XXX-XXX-" + TmpSocSec.Substring(TmpSocSec.Length - 3);  //ClippedSS
								    }
								    else
								    {
								        // Other numbers keep their last 4 characters. For example,
								        // 123456789 becomes XXX-XX-6789.
								        TmpSocSec = "XXX-XX-" + TmpSocSec.Substring(TmpSocSec.Length - 4);  //ClippedSS
								    }
								}
								Words[2] = TmpSocSec;
								Words[3] = MBString.Str_Fmt_Num(TmpRegHrs);
								Words[4] = MBString.Str_Fmt_Num(TmpOvtHrs);
								Words[5] = MBString.Str_Fmt_Num(TmpPrmHrs);
								Words[6] = MBString.Str_Fmt_Num(TmpRegHrs + TmpOvtHrs + TmpPrmHrs);
								// The totals column is defined as the sum of the regular, overtime
								// and premium hours fields for this line.
								selStg = "payrec*totals" + GlobalValues.CHR164 + GlobalValues.CHR167 + "payrec.reghrs" + GlobalValues.CHR167 + "+" + GlobalValues.CHR167 + "payrec.ovthrs" + GlobalValues.CHR167 + "+" + GlobalValues.CHR167 + "payrec.prmhrs" + GlobalValues.CHR167;
								ReportUtilities.Rpt_Usg_Str (m_coConnection, "employ*empnme,employ.socsec,payrec.reghrs,payrec.ovthrs,payrec.prmhrs,payrec*totals", RptLns[3], Words, ref Situat, ref TopHdr, ref GlobalValues.RptHdr, "payrec.reghrs,payrec.ovthrs,payrec.prmhrs,payrec*totals", selStg);
								// Hour totals go to the pay group sums and to the union grand
								// sums. Wages go only to the group sums, which the deduction
								// section uses.
								PayRteHrs += TmpRegHrs;  StrRteHrs += TmpStrHrs;   GrndRegHrs += TmpRegHrs;
								PayRteOvt += TmpOvtHrs;  StrRteOvt += TmpStrOvt;   GrndOvtHrs += TmpOvtHrs;
								PayRtePrm += TmpPrmHrs;  StrRtePrm += TmpStrPrm;   GrndPrmHrs += TmpPrmHrs;
								PayHrs += TmpRegAmt;
								PayOvt += TmpOvtAmt;
								PayPrm += TmpPrmAmt;
								TmpTotAmt += TmpRegAmt + TmpOvtAmt + TmpPrmAmt;
							}// end of While in 11
							ReportUtilities.Rpt_Wid_Orp (m_coConnection, "4,5" , RptLns, GlobalValues.RptHdr, ref Situat, ref TopHdr);
							ReportUtilities.Rpt_Usg_Str (m_coConnection, "", RptLns[4], Words, ref Situat, ref TopHdr, ref GlobalValues.RptHdr);
							Words[1] = MBString.Str_Fmt_Num(PayRteHrs) ;
							Words[2] = MBString.Str_Fmt_Num(PayRteOvt) ;
							Words[3] = MBString.Str_Fmt_Num(PayRtePrm) ;
							Words[4] = MBString.Str_Fmt_Num(PayRteHrs+PayRteOvt+PayRtePrm);
							ReportUtilities.Rpt_Usg_Str (m_coConnection, "payrec*regttl,payrec*ovtttl,payrec*prmttl,payrec*ttlhrs", RptLns[5], Words, ref Situat, ref TopHdr, ref GlobalValues.RptHdr, "payrec*regttl,payrec*ovtttl,payrec*prmttl,payrec*ttlhrs", PageObject.eRowType._sbaPRINT_DATA);
							
							// These are the four cells just printed by line 5. They are read in
							// the same order as the regular, overtime, premium and total columns.
							GidLst = ReportUtilities.GetLastReportGUIDs(4);
							if (GidLst.Length > 0)
							{
								// Each group adds a "+" and its cell reference wrapped in CHR167.
								// The grand total line is then defined as the sum of all group
								// total lines.
								ClpRegHrs = ClpRegHrs + "+" + GlobalValues.CHR167 + MBString.Str_Nxt_Stx(ref GidLst, ",") + GlobalValues.CHR167;
								ClpOvtHrs = ClpOvtHrs + "+" + GlobalValues.CHR167 + MBString.Str_Nxt_Stx(ref GidLst, ",") + GlobalValues.CHR167;
								ClpPrmHrs = ClpPrmHrs + "+" + GlobalValues.CHR167 + MBString.Str_Nxt_Stx(ref GidLst, ",") + GlobalValues.CHR167;
								ClpTtlHrs = ClpTtlHrs + "+" + GlobalValues.CHR167 + MBString.Str_Nxt_Stx(ref GidLst, ",") + GlobalValues.CHR167;
							}
							ReportUtilities.Rpt_Usg_Str (m_coConnection, "", RptLns[6], Words, ref Situat, ref TopHdr, ref GlobalValues.RptHdr, PageObject.eRowType._sbaPRINT_FIELDS);

							#region Deduction Amount CalculationSegment

                            //******************************************************************************************
                            // Deduction Section
                            //-----------------------------------------
                            // Totals of the pay group used in the deduction section
                            //
                            // PayHrs, PayOvt, PayPrm: regular, overtime and premium wages
                            // PayRteHrs, PayRteOvt, PayRtePrm: regular, overtime and premium hours
                            // StrRteHrs, StrRteOvt, StrRtePrm: straight time, overtime and premium hours

							Dictionary<decimal, decimal> assocDedAmt = new Dictionary<decimal, decimal>();
                            Dictionary<decimal, decimal> assocOvtAmt = new Dictionary<decimal, decimal>();
                            Dictionary<decimal, decimal> assocPrmAmt = new Dictionary<decimal, decimal>();

                            // Benefits are read in ascending deduction number. A
                            // percent-of-deduction benefit can find its base only if the base has
                            // a lower number in the same group.
                            dedqry = "Select benfit.dednum,benfit.dedrte From Benfit Where PayGrp = " + CurPgr.ToString() + " Order By DedNum";
							RowData _RowData3 = MiddleMan_Extensions.ReadData(m_coConnection, dedqry);
							List<string> pwSubFieldData = _RowData3.GetFieldData();
							foreach (string fieldData1 in pwSubFieldData)
							{ //start of while in 12
							RecArray = MBString.ConvertToStringArray(fieldData1);
							TmpDedNum = MBString.Str_Num_Val(RecArray[1]);
							TmpDedRte = MBString.Str_Num_Val(RecArray[2]);
							TmpDedFld = MiddleMan.GetField(m_coConnection, "payded", "clcnme,clcmth,bsdded", TmpDedNum.ToString(), "recnum");
							TmpDedNme = MBString.Str_Nxt_Stx(ref TmpDedFld, "\t");
							TmpDedTyp = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref TmpDedFld, "\t"));
							TmpBsDded = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref TmpDedFld, "\t"));
	
							// A benefit with a rate of zero or less is not printed, is not added
							// to totals, and is not stored as a base for others.
							if (TmpDedRte > decimal.Zero)
							{
								switch((int)TmpDedTyp)
								{
									case 1:
									case 2:
									case 4:
									case 5:
									case 6:
										Words[2] = "%";
										// A percent of wages is split by column. For example, a
										// rate of 5 on 1000.00 regular wages gives 50.00.
										TmpRegAmp = MBNumber.Rnd_Num(TmpDedRte * PayHrs / 100, 2);
										TmpOvtAmp = MBNumber.Rnd_Num(TmpDedRte * PayOvt / 100, 2);
										TmpPrmAmp = MBNumber.Rnd_Num(TmpDedRte * PayPrm / 100, 2);
										break;
									// If the base deduction is missing, was skipped, or has no
									// amount in a column, that column stays 0. For example, 10% of
									// a base of 50.00 gives 5.00.
									case 7: // Percent of another deduction
										Words[2] = "%";
										TmpRegAmp = 0;
										TmpOvtAmp = 0;
										TmpPrmAmp = 0;
										if (TmpBsDded > decimal.Zero)
										{
											if (assocDedAmt.ContainsKey(TmpBsDded))
											{
												TmpRegAmp = MBNumber.Rnd_Num(TmpDedRte * assocDedAmt[TmpBsDded] / 100, 2);
											}
											if (assocOvtAmt.ContainsKey(TmpBsDded))
											{
												TmpOvtAmp = MBNumber.Rnd_Num(TmpDedRte * assocOvtAmt[TmpBsDded] / 100, 2);
											}
											if (assocPrmAmt.ContainsKey(TmpBsDded))
											{
												TmpPrmAmp = MBNumber.Rnd_Num(TmpDedRte * assocPrmAmt[TmpBsDded] / 100, 2);
											}			
										} 
										break;
									case 3:
										Words[2] = "%";
										// The percent is taken of total wages, and the whole
										// amount goes in the regular column.
										TmpRegAmp = MBNumber.Rnd_Num(TmpDedRte * TmpTotAmt / 100, 2);
										TmpOvtAmp = 0;
										TmpPrmAmp = 0;
										break;
									case 8:
										Words[2] = "Hour";
										// Per hour, on paid hours in each column. For example, a
										// rate of 0.50 for 40 hours gives 20.00.
										TmpRegAmp = MBNumber.Rnd_Num(TmpDedRte * PayRteHrs, 2);
										TmpOvtAmp = MBNumber.Rnd_Num(TmpDedRte * PayRteOvt, 2);
										TmpPrmAmp = MBNumber.Rnd_Num(TmpDedRte * PayRtePrm, 2);
										break;
									case 9:
										Words[2] = "Hour";
										TmpRegAmp = MBNumber.Rnd_Num(TmpDedRte * PayRteHrs, 2);
										TmpOvtAmp = 0;
										TmpPrmAmp = 0;
										break;
									// Overtime and premium hours only; regular hours are not
									// counted.
									case 12:
										Words[2] = "Hour";
										TmpRegAmp = 0;
										TmpOvtAmp = MBNumber.Rnd_Num(TmpDedRte * PayRteOvt, 2);
										TmpPrmAmp = MBNumber.Rnd_Num(TmpDedRte * PayRtePrm, 2);
										break;
									case 13:
										Words[2] = "Hour";
										TmpRegAmp = 0;
										// Overtime hours count 1.5 times and premium hours count 2
										// times. For example, a rate of 2 for 10 overtime hours
										// gives 30.00.
										TmpOvtAmp = MBNumber.Rnd_Num(TmpDedRte * PayRteOvt * 1.5m, 2);
										TmpPrmAmp = MBNumber.Rnd_Num(TmpDedRte * PayRtePrm * 2, 2);
										break;
									case 14:
										Words[2] = "Hour";
										TmpRegAmp = MBNumber.Rnd_Num(TmpDedRte * PayRteHrs, 2);
										TmpOvtAmp = MBNumber.Rnd_Num(TmpDedRte * PayRteOvt * 1.5m, 2);
										// Both overtime and premium hours count 1.5 times here.
										TmpPrmAmp = MBNumber.Rnd_Num(TmpDedRte * PayRtePrm * 1.5m, 2);
										break;
									case 15:
										Words[2] = "Hour";
										TmpRegAmp = MBNumber.Rnd_Num(TmpDedRte * PayRteHrs, 2);
										TmpOvtAmp = MBNumber.Rnd_Num(TmpDedRte * PayRteOvt * 1.5m, 2);
										TmpPrmAmp = MBNumber.Rnd_Num(TmpDedRte * PayRtePrm * 2, 2);
										break;
									case 16:
										Words[2] = "Hour";
										TmpRegAmp = MBNumber.Rnd_Num(TmpDedRte * PayRteHrs, 2);
										TmpOvtAmp = MBNumber.Rnd_Num(TmpDedRte * PayRteOvt * 2, 2);
										TmpPrmAmp = MBNumber.Rnd_Num(TmpDedRte * PayRtePrm * 2, 2);
										break;
									case 19:
										Words[2] = "Hour";
										// Uses straight-time hours, which for the regular column
										// means only pay type 1.
										TmpRegAmp = MBNumber.Rnd_Num(TmpDedRte * StrRteHrs, 2);
										TmpOvtAmp = MBNumber.Rnd_Num(TmpDedRte * StrRteOvt, 2);
										TmpPrmAmp = MBNumber.Rnd_Num(TmpDedRte * StrRtePrm, 2);
										break;
									default:
										// An unknown method prints a blank unit with a zero rate
										// and zero amounts, but the benefit is still stored with a
										// zero amount.
										Words[2] = "";
										TmpDedRte= 0;
										TmpRegAmp = 0;
										TmpOvtAmp = 0;
										TmpPrmAmp = 0;
										break;
								} // Set the additional hours or dollars based on the deduction method
                                // Dictionary.Add throws if the same deduction number appears twice
                                // in one group. That error is reported as a CustomErrorException.
                                assocDedAmt.Add(TmpDedNum, TmpRegAmp);
                                assocOvtAmt.Add(TmpDedNum, TmpOvtAmp);
                                assocPrmAmt.Add(TmpDedNum, TmpPrmAmp);
								Words[1] = TmpDedNme;
								Words[3] = MBString.Str_Fmt_Num(TmpDedRte);
								Words[4] = MBString.Str_Fmt_Num(TmpRegAmp);
								Words[5] = MBString.Str_Fmt_Num(TmpOvtAmp);
								Words[6] = MBString.Str_Fmt_Num(TmpPrmAmp);
								Words[7] = MBString.Str_Fmt_Num(TmpRegAmp + TmpOvtAmp + TmpPrmAmp);
								TotRegAmt += TmpRegAmp;  GrndRegAmt += TmpRegAmp;
								TotOvtAmt += TmpOvtAmp;  GrndOvtAmt += TmpOvtAmp;
								TotPrmAmt += TmpPrmAmp;  GrndPrmAmt += TmpPrmAmp;
								// The totals column is defined as the sum of the regular, overtime
								// and premium amount fields.
								selStg = "payrec*totals" + GlobalValues.CHR164 + GlobalValues.CHR167 + "payrec*regamt" + GlobalValues.CHR167 + "+" + GlobalValues.CHR167 + "payrec*ovtamt" + GlobalValues.CHR167 + "+" + GlobalValues.CHR167 + "payrec*prmamt" + GlobalValues.CHR167;
								ReportUtilities.Rpt_Usg_Str (m_coConnection, "payrec*clcnme,payrec*clctyp,payrec*payrte,payrec*regamt,payrec*ovtamt,payrec*prmamt,payrec*totals", RptLns[7], Words, ref Situat, ref TopHdr, ref GlobalValues.RptHdr, "payrec*regamt,payrec*ovtamt,payrec*prmamt,payrec*totals", selStg);
							}
							} // while in 12
							#endregion

							//==================================================
							// Print the deduction totals of this group

							ReportUtilities.Rpt_Wid_Orp (m_coConnection, "8,9" , RptLns, GlobalValues.RptHdr, ref Situat, ref TopHdr);
							ReportUtilities.Rpt_Usg_Str (m_coConnection, "", RptLns[8], Words, ref Situat, ref TopHdr, ref GlobalValues.RptHdr);
							Words[1] = MBString.Str_Fmt_Num(TotRegAmt) ;
							Words[2] = MBString.Str_Fmt_Num(TotOvtAmt) ;
							Words[3] = MBString.Str_Fmt_Num(TotPrmAmt) ;
							Words[4] = MBString.Str_Fmt_Num(TotRegAmt + TotOvtAmt + TotPrmAmt);
							ReportUtilities.Rpt_Usg_Str (m_coConnection, "payrec*regttl,payrec*ovtttl,payrec*prmttl,payrec*ttlamt", RptLns[9], Words, ref Situat, ref TopHdr, ref GlobalValues.RptHdr, "payrec*regttl,payrec*ovtttl,payrec*prmttl,payrec*ttlamt", PageObject.eRowType._sbaPRINT_DATA);

							// These are the four deduction total cells from line 9, in column
							// order, collected for the grand totals.
							GidLst = ReportUtilities.GetLastReportGUIDs(4);
							if (GidLst.Length > 0)
							{
								ClpRegAmt = ClpRegAmt + "+" + GlobalValues.CHR167 + MBString.Str_Nxt_Stx(ref GidLst, ",") + GlobalValues.CHR167;
								ClpOvtAmt = ClpOvtAmt + "+" + GlobalValues.CHR167 + MBString.Str_Nxt_Stx(ref GidLst, ",") + GlobalValues.CHR167;
								ClpPrmAmt = ClpPrmAmt + "+" + GlobalValues.CHR167 + MBString.Str_Nxt_Stx(ref GidLst, ",") + GlobalValues.CHR167;
								ClpTtlAmt = ClpTtlAmt + "+" + GlobalValues.CHR167 + MBString.Str_Nxt_Stx(ref GidLst, ",") + GlobalValues.CHR167;
							}

						}// end of While in 9
						// start of grand totals
						ReportUtilities.Rpt_Usg_Str (m_coConnection, "", RptLns[10], Words, ref Situat, ref TopHdr, ref GlobalValues.RptHdr);
						ReportUtilities.Rpt_Usg_Str (m_coConnection, "", RptLns[11], Words, ref Situat, ref TopHdr, ref GlobalValues.RptHdr);
						// Keeps grand total lines 12 and 13 together on one page.
						ReportUtilities.Rpt_Wid_Orp (m_coConnection, "12,13" , RptLns, GlobalValues.RptHdr, ref Situat, ref TopHdr);
						Words[1] = MBString.Str_Fmt_Num(GrndRegHrs);    Words[2] = MBString.Str_Fmt_Num(GrndOvtHrs);   Words[3] = MBString.Str_Fmt_Num(GrndPrmHrs);   Words[4] = MBString.Str_Fmt_Num(GrndRegHrs + GrndOvtHrs + GrndPrmHrs)  ;
						string selStg1 = String.Empty;
						// Sum definitions are attached only if at least one group returned cell
						// references. Otherwise the lines print with no sum definition.
						if(ClpRegHrs.Length>0)
						{
							selStg1 = "payrec*reghrs" + GlobalValues.CHR164 + ClpRegHrs;
							// CHR177 separates the definitions of the four fields.
							selStg1 = selStg1 + GlobalValues.CHR177 + "payrec*ovthrs" + GlobalValues.CHR164 + ClpOvtHrs;
							selStg1 = selStg1 + GlobalValues.CHR177 + "payrec*prmhrs" + GlobalValues.CHR164 + ClpPrmHrs;
							selStg1 = selStg1 + GlobalValues.CHR177 + "payrec*ttlhrs" + GlobalValues.CHR164 + ClpTtlHrs;
						}
						ReportUtilities.Rpt_Usg_Str (m_coConnection, "payrec*reghrs,payrec*ovthrs,payrec*prmhrs,payrec*ttlhrs", RptLns[12], Words, ref Situat, ref TopHdr, ref GlobalValues.RptHdr,"payrec*reghrs,payrec*ovthrs,payrec*prmhrs,payrec*ttlhrs", selStg1);
						Words[1] = MBString.Str_Fmt_Num(GrndRegAmt);    Words[2] = MBString.Str_Fmt_Num(GrndOvtAmt);   Words[3] = MBString.Str_Fmt_Num(GrndPrmAmt);   Words[4] = MBString.Str_Fmt_Num(GrndRegAmt + GrndOvtAmt + GrndPrmAmt);
						selStg1 = String.Empty;
						if (ClpRegAmt.Length > 0)
						{
							selStg1 = "payrec*regamt" + GlobalValues.CHR164 + ClpRegAmt;
							selStg1 = selStg1 + GlobalValues.CHR177 + "payrec*ovtamt" + GlobalValues.CHR164 + ClpOvtAmt;
							selStg1 = selStg1 + GlobalValues.CHR177 + "payrec*prmamt" + GlobalValues.CHR164 + ClpPrmAmt;
							selStg1 = selStg1 + GlobalValues.CHR177 + "payrec*ttlamt" + GlobalValues.CHR164 + ClpTtlAmt;
						}
						ReportUtilities.Rpt_Usg_Str (m_coConnection, "payrec*regamt,payrec*ovtamt,payrec*prmamt,payrec*ttlamt", RptLns[13], Words, ref Situat, ref TopHdr, ref GlobalValues.RptHdr, "payrec*regamt,payrec*ovtamt,payrec*prmamt,payrec*ttlamt", selStg1);
						// end of grand totals
						ReportUtilities.Rpt_End_Rpt (m_coConnection, ref Situat);
					} // end of Data Row Count > 0
					// end of Get Pay Run and Pay Ticket Data
					ColArray = new string[ColArray.GetUpperBound(0) + 1];
					// end of report body
				}
				// end of Get Pay Unions and Pay Grps Data
				if (!Rpt_Dat_Avl) {
					PrintingStopLight.IsRed = true;
					throw new NoRecordsFoundException();
				}
				}// end of Using in 1
			}// end of Try in 4
			catch (CustomErrorException ce) 
			{
				Sage.Diagnostics.Log.Exception(ce, "", "");
				// Report errors and no-records cases are logged and passed on unchanged. Any other
				// error is wrapped with the report name.
				throw ce;
			}
			catch (NoRecordsFoundException re) 
			{
				Sage.Diagnostics.Log.Exception(re, "", "");
				throw re;
			}
			catch (Exception e) 
			{
				Sage.Diagnostics.Log.Exception(e, "", "");
				throw new CustomErrorException("Error in Rpt05010731. " + e.Message);
			} 
	    }
    }
}
