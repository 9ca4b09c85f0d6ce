/*
 * Builds two payroll reports as static members of the partial PayrollReports class. The union
 * weekly report reads the selected unions into a temporary file and walks it one union at a time.
 * For each union it queries that union's employees, then each employee's time card lines, and sums
 * hours into weekly buckets. It prints employee rows, union totals and deduction lines priced on
 * those totals. The sick balance report walks the selected employees and keeps a running sick
 * balance across their pay records, with drill-down hooks on header and detail rows. Both reports
 * share GlobalValues for the SQL text, the selection heading and the header template, and both
 * stop early when PrintingStopLight.IsRed is set.
 */
using System;
using System.Text;
using System.Windows.Forms;
using ZalriRix.DB;
using ZalriRix.DateUtilities;
using ZalriRix.FileUtilities;
using ZalriRix.NumberUtilities;
using ZalriRix.PrintingUtilities;
using ZalriRix.ReportManager;
using ZalriRix.StringUtilities;

namespace ZalriRix.Reporting
{
	public partial class PayrollReports
	{
		//**************************************************************************//
		//************                                                  ************//
		//************ Rpt05010726() - Union Weekly                     ************//
		//************                                                  ************//
		//**************************************************************************//
		public static void Rpt05010726(string[] RptLns)
		{
			// For each union, hours on time card lines of pay types 1 to 6 are summed into the
			// Sunday-to-Saturday weeks of the chosen month. The report prints one row per employee
			// with any hours, then union totals and deduction amounts. TtlHrs and WklHrs use slots
			// 1 to 6 for the weeks and slot 7 for the month total; slot 0 is not used.
			decimal[] TtlHrs=new decimal[8];
			// AryQry, QryTlbs and SrcFld carry the state of the union-employee query between
			// Dbs_Opn_Qry, Dbs_Nxt_Qry and Dbs_Cls_Qry. QryTlbs receives the selected columns from
			// index 1.
			int[] AryQry=new int[11];
			string[] QryTlbs=new string[6];			
			string[] SrcFld=new string[11];
			// A second set of query arrays lets the time card query be opened and closed for each
			// pay record while the employee query stays open.
			int[] AryQry1=new int[11];				
			string[] QryTlbs1=new string[4];			
			string[] SrcFld1=new string[11];	
			decimal[] WklHrs=new decimal[8];
			string[] RptFld=new string[11];
			string HdrFld=String.Empty, RecFld=String.Empty, PosFld=String.Empty,
				CurHdr=String.Empty, TmpFld1=String.Empty;
			int CurLen=0, ScrLnf=0;
			string FilDta=String.Empty,StrLst=String.Empty;
			int TotWth=0;
			string TmpStr=String.Empty,DteEnd=String.Empty;
			int DteNbrBeg=0,DteNbrEnd=0;
			string SrcQry=String.Empty;
            System.Text.StringBuilder TmpRpt = new System.Text.StringBuilder("");
			string SrcSql=String.Empty, SrcSql1=String.Empty, DteFnd=String.Empty;
			int AryLen=0, CurRec=0, CurRcds=0, DteNbr=0, PayTyp=0;
			decimal PayUni=0, TtlAmt=0, CurNme=0, PrvNme=0, CurNbr=0;
			string CurNme1=String.Empty, CurNbr1=String.Empty;
			string SpcNeeded = String.Empty, SpcNeeded1 = String.Empty;
			int QryCnt=0, QryCnt1=0, QryDec=0, CurRecys=0, CurRecys1=0;
			// Week bounds as date numbers, indexed 1 to 6. A month spans at most six
			// Sunday-to-Saturday weeks: a 31-day month starting on a Saturday gives 1, 2-8, 9-15,
			// 16-22, 23-29 and 30-31.
			int[] DteBegAry=new int[7];
			int[] DteEndAry=new int[7];
			int QryCat=0; 
			int Num=0;

			try
			{
				//Create Report Period Dates
				TmpStr = MBDate.CreateDate(GlobalValues.VarDta[1] ,GlobalValues.VarDta[2]);

				// An empty date means the month number and year in VarDta could not form a date.
				// The stop light is set before throwing so printing halts.
				if (TmpStr==string.Empty)
				{
					PrintingStopLight.IsRed = true;
					throw new CustomErrorException("Unable to run report: A valid Report Month Number and four digit Year must be entered!"); 					
				}
					
				// DteNbrBeg and DteNbrEnd bound the whole month. Later they also filter time card
				// dates before the weekly lookup.
				DteEnd = MBDate.GetLastDayOfMonth(TmpStr);

				DteNbrBeg=MBDate.Date2Num(TmpStr);
				DteNbrEnd=MBDate.Date2Num(DteEnd);

				//return the beginning and ending work day for each work week
				DteBegAry[1]=DteNbrBeg;
				QryCat=1;
				// A Saturday closes the current week and the next Sunday opens a new one. The
				// first day never opens a second week, so a month that starts on Sunday still
				// begins in week 1. For a month starting on a Wednesday, week 1 runs Wednesday to
				// Saturday and week 2 starts on the following Sunday.
				for(int DayNbr = DteNbrBeg; DayNbr <= DteNbrEnd; DayNbr++)
				{		
					//Just the end of a Pay Period does not equal a work week because Pay Periods 
					//can start on any day of the week, so check for end of week and then save the date	
					if (MBDate.Num2Day(DayNbr).Equals(System.DayOfWeek.Saturday))
						DteEndAry[QryCat] = DayNbr;
						
					else if (MBDate.Num2Day(DayNbr)== System.DayOfWeek.Sunday && DayNbr!=DteNbrBeg)		
						DteBegAry[QryCat+=1] = DayNbr;					
				}
				// This closes the last, possibly partial, week at the month end. Week slots after
				// the last one used keep 0 for both bounds.
				DteEndAry[QryCat] = DteNbrEnd;

				CurHdr = GlobalValues.RptHdr;
				TmpFld1 = GlobalValues.RptHdr;

				// The numeric field that Str_Nxt_Str pulls from each header line is added up, and
				// the rest of the line through CrtLnf is consumed. The sum in TotWth resets CurLen
				// for every union.
				while (TmpFld1.Length>0)
				{
					CurLen+=(int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref TmpFld1, "\t"));
					MBString.Str_Nxt_Str(2, ref TmpFld1,GlobalValues.CrtLnf);
				}
				TotWth=CurLen;

				// The driving query returns only union record numbers, filtered by the user's
				// selections on payuni.recnum.
				GlobalValues.RptSql = "Select payuni.recnum From PayUni";
				ReportUtilities.Rpt_Whr_Rpt("payuni.recnum", ref SrcQry);
				if(SrcQry!="") GlobalValues.RptSql = GlobalValues.RptSql + " Where " + SrcQry;

				GlobalValues.RptSql = GlobalValues.RptSql + " Order By payuni.recnum";

				// RecFld lists every field the report touches. Rpt_Chk_Scr checks this list,
				// together with the header and position fields, before any data is read.
				RecFld = "payded.recnum,payuni.recnum,payuni.uninme,payrec.recnum,payrec.empnum,tmcdln.dtewrk,tmcdln.paytyp,tmcdln.hrswrk";
				RecFld = RecFld + ",employ.uninum,payded.clcnme,payded.clcmth,payded.dftrte";
				RecFld = RecFld + ",employ.lstnme,employ.fstnme,employ.midini,employ.socsec";

				#region StandardReports

				HdrFld = StandardReports.Rpt_Fld_Clc();
				PosFld = StandardReports.Rpt_Whr_Fld();
			
				RecFld = RecFld + HdrFld + PosFld;
				// A -1 result stops the report quietly: the stop light is set and no exception is
				// raised.
				if(StandardReports.Rpt_Chk_Scr(ref RecFld)==-1)
				{
					PrintingStopLight.IsRed= true;
					return;
				}
				#endregion
			
				string TblNme="payuni";
				// The union record numbers are written to a file named in FilDta. The selected
				// field list is returned in StrLst, and the row count is returned.
				CurRec=CBFunctions.Dbs_Qry_Fil("T", ScrLnf, DataFunctions.GetDataPath(), ref TblNme, ref GlobalValues.RptSql, ref StrLst, ref FilDta);
			
				// Calculate the fields needed for the input file below.
				AryLen=MBString.Str_Ins_Cnt(StrLst, ",") + 1;
				string[] FldDta=new string[AryLen+1];
			
				// With no unions the temporary file is deleted before NoRecordsFoundException goes
				// to the caller.
				if(CurRec == 0)
				{
					MBFile.Fil_Kil_Fle(FilDta);
					PrintingStopLight.IsRed= true;
					throw new NoRecordsFoundException();					
				}			

				// Each pass of this loop prints one complete union section and ends it with
				// Rpt_End_Rpt.
				CurRcds = DataFunctions.Dbs_Fst_Fil(FilDta, out CurRec, FldDta);
                while (CurRcds != 0)
                {
                    // DoEvents keeps the UI responsive so a stop request can set IsRed. The check
                    // runs at each loop level.
                    Application.DoEvents();
                    if (PrintingStopLight.IsRed)
                        return;
                    // Totals, header state and width are reset so each union section starts fresh.
                    TtlHrs = new decimal[8];
                    CurHdr = GlobalValues.RptHdr;
                    CurLen = TotWth;
                    PayUni = MBString.Str_Num_Val(FldDta[1]);
                    TtlAmt = 0;

                    // The section heading is the union name, the selection text, and the month's
                    // date range.
                    TmpRpt = new StringBuilder(DB.CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "payuni", "uninme", PayUni.ToString(), "recnum") + " ");
                    ReportUtilities.Rpt_Whr_Rpt("payuni.recnum,employ.paypst", ref SrcQry);
                    TmpRpt.Append(GlobalValues.RepSel + ", Date Work " + TmpStr + " To " + DteEnd);
                    SpcNeeded = "payrec.recnum,payrec.empnum";
                    // The query lists pay records of this union's employees with Status below 4,
                    // ordered by employee name. Rows of one employee therefore come in a run.
                    SrcSql = "Select " + SpcNeeded + " From payrec,employ,payrec Inner Join employ On payrec.empnum = employ.recnum Where (PayRec.Status < 4) And Employ.UniNum =" + PayUni.ToString();
                    ReportUtilities.Rpt_Whr_Rpt("employ.paypst", ref SrcQry);
                    // RepSel is replaced by the heading built in TmpRpt only after both
                    // Rpt_Whr_Rpt calls.
                    GlobalValues.RepSel = TmpRpt.ToString();
                    if (SrcQry != "")
                        SrcSql = SrcSql + " And " + SrcQry;
                    SrcSql = SrcSql + " Order By Employ.LstNme, Employ.FstNme, Employ.MidIni";

                    // The arrays are reallocated so that no values from the previous union's query
                    // carry over.
                    AryQry = new int[11];
                    QryTlbs = new string[6];

                    SrcFld = new string[11];

                    // In each row, QryTlbs[1] is the pay record number and QryTlbs[2] is the
                    // employee number.
                    CurRecys = CBFunctions.Dbs_Opn_Qry(ScrLnf, DataFunctions.GetDataPath(), SrcSql, QryTlbs, ref SpcNeeded, ref QryCnt, ref AryQry, ref SrcFld, ref QryDec);

                    while (CurRecys != 0)
                    {
                        // CurNme holds the employee number. PrvNme starts equal to it so the inner
                        // loop gathers every consecutive pay record of this employee into WklHrs.
                        CurNme = MBString.Str_Num_Val(QryTlbs[2]);
                        PrvNme = CurNme;
                        WklHrs = new decimal[8];
                        Application.DoEvents();
                        if (PrintingStopLight.IsRed)
                            return;
                        while (CurNme == PrvNme)
                        {
                            CurNbr = MBString.Str_Num_Val(QryTlbs[1]);
                            Application.DoEvents();
                            if (PrintingStopLight.IsRed)
                                return;
                            SpcNeeded1 = "tmcdln.dtewrk,tmcdln.paytyp,tmcdln.hrswrk";							
							// Time card lines are fetched by matching TmCdLn.RecNum to the current
							// pay record number.
							SrcSql1 = "Select " + SpcNeeded1 + " From TmCdLn Where RecNum = " + CurNbr.ToString();
							
							CurRecys1 = CBFunctions.Dbs_Opn_Qry(ScrLnf, DataFunctions.GetDataPath(), SrcSql1, QryTlbs1, ref SpcNeeded1, ref QryCnt1, ref AryQry1, ref SrcFld1, ref QryDec);							

							while(CurRecys1 != 0)
							{
								// Lines with a blank date are skipped because they cannot be
								// placed in a week.
								if(QryTlbs1[1]!= "")
								{
									DteFnd=QryTlbs1[1];
									DteNbr=MBDate.Date2Num(DteFnd);

									// Dates outside the report month are dropped even when the pay
									// record itself was selected.
									if(DteNbr >= DteNbrBeg && DteNbr <= DteNbrEnd)
									{
										// The weeks do not overlap, so a date adds to at most one
										// week. A line dated the 10th in a month whose week 3 is
										// 9-15 adds its hours to WklHrs[3] and to WklHrs[7].
										for (QryCat = 1;QryCat <= 6; QryCat++)
										{
											if(DteNbr >= DteBegAry[QryCat] && DteNbr <= DteEndAry[QryCat])
											{										
												PayTyp=(int)MBString.Str_Num_Val(QryTlbs1[2]);
												Num = PayTyp;
												// Only pay types 1 through 6 count as hours here.
												// Any other type is ignored.
												switch (Num)								
												{              
                                                    case 1:
                                                    case 2:
                                                    case 3:
                                                    case 4:
                                                    case 5:
                                                    case 6:
														WklHrs[QryCat] +=MBString.Str_Num_Val(QryTlbs1[3]);
														WklHrs[7] +=MBString.Str_Num_Val(QryTlbs1[3]);
														break;
												}											
											}
										}
									}
								}
								// Advances the time card cursor. The loop ends when Dbs_Nxt_Qry
								// returns 0.
								CurRecys1 = CBFunctions.Dbs_Nxt_Qry(ScrLnf, QryTlbs1, SpcNeeded1, QryCnt1, AryQry1, SrcFld1);
							}
							// The time card query is closed for each pay record before the
							// employee query advances.
							CurRecys1 = CBFunctions.Dbs_Cls_Qry(ref QryCnt1, SrcFld1);

							CurRecys=CBFunctions.Dbs_Nxt_Qry(ScrLnf, QryTlbs, SpcNeeded, QryCnt, AryQry, SrcFld);
							// Advancing the outer cursor decides whether the group continues. -1
							// marks exhaustion and ends the inner loop; a different employee
							// number also ends it. The outer loop then sees CurRecys 0 or starts
							// the next employee.
							if(CurRecys == 0) PrvNme=-1; else PrvNme=MBString.Str_Num_Val(QryTlbs[2]);
						}
            			//check to determine whether or not to print
						if(Math.Abs(WklHrs[7]) > 0)
						{
							// Only employees whose month total is nonzero, positive or negative,
							// are printed. Their tab-separated record supplies last, first and
							// middle names and then the SSN field in that order.
							TmpFld1=CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "employ", "lstnme,fstnme,midini,socsec", CurNme.ToString(), "recnum");
                            CurNme1 = MBString.Str_Nxt_Str(1, ref TmpFld1, "\t").Trim();
                            CurNme1 = CurNme1 + ", ";
                            CurNme1 = CurNme1 + MBString.Str_Nxt_Str(1, ref TmpFld1, "\t") + " ";
                            CurNme1 = CurNme1 + MBString.Str_Nxt_Str(1, ref TmpFld1, "\t");
                            CurNbr1 = MBString.Str_Nxt_Str(1, ref TmpFld1, "\t");

                            // When RptCk1 is 1, only the trailing digits are kept: three for the
                            // Canada version, four otherwise. For example, 123456789 becomes
                            // XXX-XX-6789. Values of three characters or fewer print as stored.
                            if (GlobalValues.RptCk1==1 && CurNbr1.Length>3)
                            {
                                if (GlobalValues.IsCanadaVersion) 
                                    CurNbr1 = "XXX-XXX-" + CurNbr1.Substring(CurNbr1.Length - 3);
                                else
                                    CurNbr1 = "XXX-XX-" + CurNbr1.Substring(CurNbr1.Length - 4);
                            }
							RptFld[1] = CurNbr1;

                            ReportUtilities.Rpt_Usg_Str("employ.socsec", RptLns[1], RptFld, ref CurHdr, ref CurLen, ref GlobalValues.RptHdr);

                            // Fill in the Row details
                            RptFld[1] = CurNme1;
                            // RptFld[2] to [7] carry weeks 1 to 6 and RptFld[8] the month total,
                            // in the same order as the field list passed below.
                            RptFld[2] = MBString.Str_Fmt_Num(WklHrs[1]);
                            RptFld[3] = MBString.Str_Fmt_Num(WklHrs[2]);
                            RptFld[4] = MBString.Str_Fmt_Num(WklHrs[3]);
                            RptFld[5] = MBString.Str_Fmt_Num(WklHrs[4]);
                            RptFld[6] = MBString.Str_Fmt_Num(WklHrs[5]);
                            RptFld[7] = MBString.Str_Fmt_Num(WklHrs[6]);
                            RptFld[8] = MBString.Str_Fmt_Num(WklHrs[7]);								

                            // RptSum defines payrec*totals as the sum of the six week fields. Each
                            // field name is wrapped in CHR167 and joined with '+', after the
                            // target and CHR164.
                            string RptSum = "payrec*totals" + GlobalValues.CHR164 + GlobalValues.CHR167 + "payrec*wk1hrs" + GlobalValues.CHR167;
                            RptSum = RptSum + "+" + GlobalValues.CHR167 + "payrec*wk2hrs" + GlobalValues.CHR167 + "+" + GlobalValues.CHR167 + "payrec*wk3hrs" + GlobalValues.CHR167;
                            RptSum = RptSum + "+" + GlobalValues.CHR167 + "payrec*wk4hrs" + GlobalValues.CHR167 + "+" + GlobalValues.CHR167 + "payrec*wk5hrs" + GlobalValues.CHR167;
                            RptSum = RptSum + "+" + GlobalValues.CHR167 + "payrec*wk6hrs" + GlobalValues.CHR167;


                            ReportUtilities.Rpt_Usg_Str("employ*empnme,payrec*wk1hrs,payrec*wk2hrs,payrec*wk3hrs,payrec*wk4hrs,payrec*wk5hrs,payrec*wk6hrs,payrec*totals",
                                    RptLns[2], RptFld, ref CurHdr, ref CurLen, ref GlobalValues.RptHdr,
                                    "payrec*wk1hrs,payrec*wk2hrs,payrec*wk3hrs,payrec*wk4hrs,payrec*wk5hrs,payrec*wk6hrs,payrec*totals", RptSum);

							// The union totals add the employee's hours only when the row was
							// printed. Zero-total employees contribute nothing either way.
							for (QryCat = 1; QryCat <= 7; QryCat++)
								TtlHrs[QryCat] += WklHrs[QryCat];
						}
					}
					// Once the employee query is closed, the totals and deduction part of the
					// section follows.
					CurRecys=CBFunctions.Dbs_Cls_Qry(ref QryCnt, SrcFld);
					ReportUtilities.Rpt_Wid_Orp("3,4", RptLns, GlobalValues.RptHdr, ref CurHdr, ref CurLen);
					ReportUtilities.Rpt_Usg_Str("", RptLns[3], RptFld, ref CurHdr, ref CurLen, ref GlobalValues.RptHdr);

                    RptFld[1] = MBString.Str_Fmt_Num(TtlHrs[1]);
                    RptFld[2] = MBString.Str_Fmt_Num(TtlHrs[2]);
                    RptFld[3] = MBString.Str_Fmt_Num(TtlHrs[3]);
                    RptFld[4] = MBString.Str_Fmt_Num(TtlHrs[4]);
                    RptFld[5] = MBString.Str_Fmt_Num(TtlHrs[5]);
                    RptFld[6] = MBString.Str_Fmt_Num(TtlHrs[6]);
                    RptFld[7] = MBString.Str_Fmt_Num(TtlHrs[7]);

					// The week totals shift down one slot: RptFld[1] to [6] hold weeks 1 to 6 and
					// RptFld[7] holds the month.
					ReportUtilities.Rpt_Usg_Str("payrec*wk1ttl,payrec*wk2ttl,payrec*wk3ttl,payrec*wk4ttl"
						+",payrec*wk5ttl,payrec*wk6ttl,payrec*ttlhrs", RptLns[4], RptFld, ref CurHdr, ref CurLen, ref GlobalValues.RptHdr, ZalriRix.PrintingUtilities.PageObject.eRowType.Extended);
					ReportUtilities.Rpt_Usg_Str("", RptLns[5], RptFld, ref CurHdr, ref CurLen, ref GlobalValues.RptHdr);

					ReportUtilities.Rpt_Wid_Orp("6,7,8", RptLns, GlobalValues.RptHdr, ref CurHdr, ref CurLen);
					ReportUtilities.Rpt_Usg_Str("", RptLns[6], RptFld, ref CurHdr, ref CurLen, ref GlobalValues.RptHdr, ZalriRix.PrintingUtilities.PageObject.eRowType.Other);		//Level 1 Deductions
					ReportUtilities.Rpt_Usg_Str("", RptLns[7], RptFld, ref CurHdr, ref CurLen, ref GlobalValues.RptHdr);

					// Deductions belong to the union. Their calculation method decides whether a
					// line is printed.
					SpcNeeded = "payded.clcnme,payded.clcmth,payded.dftrte";
					SrcSql = "Select " + SpcNeeded + " From PayDed Where UniNum =" + PayUni.ToString() + " Order By RecNum";
					// Three selected columns need QryTlbs indexes 1 to 3, so four slots are
					// enough.
					QryTlbs = new string[4];
					AryQry = new int[11];
					SrcFld = new string[11];
					CurRecys = CBFunctions.Dbs_Opn_Qry(ScrLnf, DataFunctions.GetDataPath(), SrcSql, QryTlbs, ref SpcNeeded, ref QryCnt, ref AryQry, ref SrcFld, ref QryDec);

					while(CurRecys != 0)
					{
						RptFld[1]=QryTlbs[1];
						PayTyp=(int)MBString.Str_Num_Val(QryTlbs[2]);

                        Num = PayTyp;
                        // Only methods 8, 9 and 15 print a line. Every other deduction is skipped
                        // without output.
                        switch (Num)								
						{              
                            case 8:
                            case 9:
							case 15:
								RptFld[2] = MBString.Str_Fmt_Num(TtlHrs[7]);
								RptFld[3] = QryTlbs[3];
								// The amount is the union's month hours times the default rate,
								// rounded to 2 places. For example, 160 hours at 1.25 gives
								// 200.00.
								RptFld[4] = MBString.Str_Fmt_Num(MBNumber.Rnd_Num(TtlHrs[7]*MBString.Str_Num_Val(QryTlbs[3]), 2));
                                TtlAmt += MBString.Str_Num_Val(RptFld[4]);
								
                                // The formula repeats the same ROUND(hours*rate, 2) so that a
                                // recalculated total matches the printed amount.
                                string RptSum = "payrec*totals" + GlobalValues.CHR164 + "ROUND(" + GlobalValues.CHR167 + "payrec*payhrs" + GlobalValues.CHR167 + "*" + GlobalValues.CHR167;
                                RptSum = RptSum + "payrec*payrte" + GlobalValues.CHR167 + ", 2)";							
								ReportUtilities.Rpt_Usg_Str("payrec*clcnme,payrec*payhrs,payrec*payrte,payrec*totals",
									RptLns[8], RptFld, ref CurHdr, ref CurLen, ref GlobalValues.RptHdr, "payrec*payhrs,payrec*payrte,payrec*totals", RptSum);

								break;
						}
						CurRecys=CBFunctions.Dbs_Nxt_Qry(ScrLnf, QryTlbs, SpcNeeded, QryCnt, AryQry, SrcFld);
					}
					CurRecys=CBFunctions.Dbs_Cls_Qry(ref QryCnt, SrcFld);

                    ReportUtilities.Rpt_Wid_Orp("9,10", RptLns, GlobalValues.RptHdr, ref CurHdr, ref CurLen);
					ReportUtilities.Rpt_Usg_Str("", RptLns[9], RptFld, ref CurHdr, ref CurLen, ref GlobalValues.RptHdr);		//Level 1 Total
					RptFld[1] = MBString.Str_Fmt_Num(TtlAmt);
					ReportUtilities.Rpt_Usg_Str("payrec*ttlamt", RptLns[10], RptFld, ref CurHdr, ref CurLen, ref GlobalValues.RptHdr, ZalriRix.PrintingUtilities.PageObject.eRowType.Page);		//Level 1 Line

					// Rpt_End_Rpt runs once per union, so each union's output is finished before
					// the next union is read.
					ReportUtilities.Rpt_End_Rpt(ref CurHdr);					
				
                    // A fresh FldDta of the same length keeps no values from the previous union
                    // before the next record is read.
                    FldDta = new string[FldDta.GetUpperBound(0) + 1];
					CurRcds = DataFunctions.Dbs_Nxt_Fil(FilDta, CurRec, ref FldDta);
                }
			} 
			catch (CustomErrorException cee)
			{
				//Rethrow exception for catching in RunReport.cs	
				throw cee;												
			}
			catch (NoRecordsFoundException nrfe)
			{
				//Rethrow exception for catching in RunReport.cs	
				throw nrfe;
			}				
			catch(Exception e)
			{
				//Rethrow exception for catching in RunReport.cs	
				throw new CustomErrorException("Error in Rpt05010726. " + e.Message);
			}	
		}	//END OF Rpt05010726
		
		
		//**************************************************************************//
		//************                                                  ************//
		//************ Rpt05010881() - EMPLOYEE SICK AND VACATION BALANCE    	************//
		//************                                                  ************//
		//**************************************************************************//
		public static void Rpt05010881(string[] RptLns)
		{
			// This overload runs the sick balance report without drill-down by passing a null
			// controller.
			Rpt05010881(RptLns, null);
		}
		
		//**************************************************************************//
		//************                                                  ************//
		//************ Rpt05010881() - EMPLOYEE SICK AND VACATION BALANCE    	************//
		//************                                                  ************//
		//**************************************************************************//
        public static void Rpt05010881(string[] RptLns, ZalriRix.DrillDown.Controller drillDownController)
		{
            // Each selected employee gets a header with the start-of-year sick balance. Each pay
            // record then prints as a line with hours taken, worked and accrued and a running
            // balance. When the pay record query opens with -1, the stored accrued balance is
            // compared with the computed one.
            try
            {
                #region Declare Variables
			// Declare Variables
                string ScrAll = "";     // Section A
                // CurAll is filled by Dbs_Fst_Fil and passed to every Dbs_Nxt_Fil call to continue
                // the same file.
                int CurAll = 0;     // Section A
                int RowWth = 0;
                // HdrFld is the working header passed to each print call. PrvHdr is a copy
                // consumed by the width loop.
                string HdrFld = GlobalValues.RptHdr;       // Section B.1
                string PrvHdr = GlobalValues.RptHdr;        // Section B.1
                int TotWth = 0;     // Section B.1

                string SpcNeeded = "";     // Section C
                int CurRec = 0;     // Section C
                string[] SrcFld = new string[15];   // Section C
                string SrcFlg = "";      // Section C
                #endregion

                #region Calculate Total String Length
			// Section A - Determine the total count of string lengths in the RptHdr variable
			// You should never need to change this code - only printer header string.
                while (PrvHdr.Length > 0)
                {
                    // The width field from each header line is added into TotWth, as in the union
                    // report.
                    TotWth += (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref PrvHdr, "\t"));
                    MBString.Str_Nxt_Str(2, ref PrvHdr, GlobalValues.CrtLnf);
                }
                #endregion

                // -------------- 1st find    
                SpcNeeded = "employ.recnum,employ.fstnme,employ.midini,employ.lstnme,employ.sckbeg,employ.accsck";

                // Columns 1 to 6 are recnum, first, middle, last, sckbeg and accsck. The
                // per-employee code reads FldDta by these positions.
                GlobalValues.RptSql = "Select " + SpcNeeded + " From employ";
                // Both DataField arrays point at employ.recnum before the where clause is built.
                ReportObjects.DataField1[1] = "employ.recnum"; 
                ReportObjects.DataField2[1] = "employ.recnum";   

                #region ReportUtilities
                // Create this report/screen's 'Where' portion of the SQL statement
                string SaveRepSel = GlobalValues.RepSel;
                // RepSel is saved and restored around Rpt_Whr_Rpt so building the where clause
                // leaves the heading text unchanged.
                ReportUtilities.Rpt_Whr_Rpt("employ.recnum", ref SrcFlg);
                GlobalValues.RepSel = SaveRepSel;
                // add native Where clause and eliminate 'Where'
                if (SrcFlg != "") GlobalValues.RptSql = GlobalValues.RptSql + " Where " + SrcFlg;
                #endregion

                GlobalValues.RptSql = GlobalValues.RptSql + " Order By employ.recnum";

                ScrAll = SpcNeeded;
                ScrAll = ScrAll + ",payrec.recnum,payrec.chkdte,payrec.sckhrs,payrec.ttlhrs,payrec.vachrs,payrec.holhrs,payrec.accsck,payrec.status";

                #region StandardReports
                // ScrAll adds the pay record fields to the employee fields so that Rpt_Chk_Scr
                // checks every field used.
                if (StandardReports.Rpt_Chk_Scr(ref ScrAll) == -1) // Section A2
                {
                    PrintingStopLight.IsRed = true;
                    return;
                }
                #endregion

                string TblNme = "employ";
                string FilNme = "";
                // SpcNeeded comes back as the file's field list and sets the size of FldDta below.
                CurRec = CBFunctions.Dbs_Qry_Fil("T", 0, DataFunctions.GetDataPath(), ref TblNme, ref GlobalValues.RptSql, ref SpcNeeded, ref FilNme);
                int AryLen = MBString.Str_Ins_Cnt(SpcNeeded, ",") + 1;
                string[] FldDta = new string[AryLen + 1];

                // With no employees, the file is deleted and NoRecordsFoundException is thrown.
                if (CurRec == 0) // Section E
                {
                    MBFile.Fil_Kil_Fle(FilNme);
                    PrintingStopLight.IsRed = true;
                    throw new NoRecordsFoundException(); 
                }

                // Each pass prints one employee's header, pay record lines and footer.
                CurRec = DataFunctions.Dbs_Fst_Fil(FilNme, out CurAll, FldDta); // Section F read flg file

                while (CurRec != 0) // Section G
                {
                    Application.DoEvents();
                    if (PrintingStopLight.IsRed) return;


                //----- Section H begin setting report detail record
                    decimal EmpNo = MBString.Str_Num_Val(FldDta[1]);  // Employee number
                    // EmpBal is the stored accrued sick balance, kept only for the comparison at
                    // the end.
                    decimal EmpBal = MBString.Str_Num_Val(FldDta[6]);  // Accrued sick balance of the employee
                    decimal BofsckbalAmt = EmpBal;

                    string EmpName = FldDta[2];     // Full name (first, middle initial, last) 
                    // The middle initial is added only when present, so names print as "First M
                    // Last" or "First Last".
                    if (FldDta[3].Length > 0) // Length of midddle init is 0
                    {
                        EmpName += " " + FldDta[3];
                    }
                    EmpName += " " + FldDta[4];
					// The header field reads, for example, "12 - Jane Doe".
					SrcFld[1] = EmpNo.ToString() + " - " + EmpName;


                    decimal SckStkAmt= MBString.Str_Num_Val(FldDta[5]);  // Sick balance at beginning of year
                    // The running balance starts from the beginning-of-year value and replaces the
                    // EmpBal assignment above.
                    BofsckbalAmt = SckStkAmt;
                    SrcFld[2] = MBString.Str_Fmt_Cur(SckStkAmt);


                    // ----- Print Sick Leave Balance Header
                    ReportUtilities.Rpt_Usg_Str("payrec*empnme,payrec*sckbeg", RptLns[1], SrcFld, ref HdrFld, ref TotWth, ref GlobalValues.RptHdr);
                    // These two calls attach drill-down to the header row, keyed by employ.recnum.
                    // With a null controller they still run.
                    string CurRow = ReportUtilities.GetBottomDetailRows(RptLns[1] + GlobalValues.CrtLnf, HdrFld, ref RowWth);
                    ReportUtilities.CodedReportMiracleWorker(RptLns[1], CurRow, drillDownController, ref RowWth, "employ.recnum", "payrec*empnme", "", "", false);

                    string SpcRec = "payrec.recnum,payrec.chkdte,payrec.sckhrs,payrec.ttlhrs,payrec.vachrs,payrec.holhrs,payrec.accsck,payrec.status";
                    // Pay records are listed in record number order, which sets the order in which
                    // the running balance grows.
                    string SrcSql = "Select " + SpcRec + " from payrec Where payrec.empnum = " + EmpNo + " Order By recnum";
                    // Eight selected columns are read from index 1, so nine slots are needed.
                    string[] QryStr = new string[9];
                    bool EmpBalChange = false;                  

                    // ------------- 2nd Find get file
                    int QryNol=0;
                    int[] QryFlg = new int[2];
                    string[] SrcFld1 = new string[2];
                    int QryDec = 0;
                    int QrySs = CBFunctions.Dbs_Opn_Qry(0, DataFunctions.GetDataPath(), SrcSql, QryStr, ref SpcRec, ref QryNol, ref QryFlg, ref SrcFld1, ref QryDec);
                    // Comparison lines print only when the open call returns -1. Any other nonzero
                    // result still lists rows but skips that block.
                    EmpBalChange = (QrySs == -1);
                    while (QrySs != 0)		// rec file empno
                    {

                        // ----- Fill in the Row Definitions
                        SrcFld[1] = QryStr[1]; // recnum
                        SrcFld[2] = QryStr[2]; // check date

                        decimal dWork1 = 0;
                        decimal dWork2 = 0;
                        decimal dWork3 = 0;
                        // Status 5 prints "Void" with zero hours and leaves the running balance
                        // unchanged.
                        if (MBString.Str_Num_Val(QryStr[8]) != 5)
                        {
                            dWork1 = MBString.Str_Num_Val(QryStr[3]);  // sick hrs taken (payrec.sckhrs)
                            // Worked hours are total hours minus sick, vacation and holiday hours.
                            // Starting at 40 with sckhrs 8, ttlhrs 80, vachrs 0, holhrs 8 and
                            // accsck 2 gives taken 8, worked 64, accrued 2 and balance 34.
                            dWork2 = MBString.Str_Num_Val(QryStr[4]) - dWork1 - MBString.Str_Num_Val(QryStr[5]) - MBString.Str_Num_Val(QryStr[6]); // hrsworked = ttlhrs - sckhrs - vachrs - holhrs
                            dWork3 = MBString.Str_Num_Val(QryStr[7]);  // sck hrs accrued
                            BofsckbalAmt += dWork3 - dWork1;  // hrs accrued minus hrs taken
                            SrcFld[6] = MBString.Str_Fmt_Num(BofsckbalAmt); // running sick balance
                        }
                        else
                        {
                            SrcFld[6] = "Void";
                        }

                        SrcFld[3] = MBString.Str_Fmt_Num(dWork1); // hrs taken
						SrcFld[4] = MBString.Str_Fmt_Num(dWork2); // hrs worked
						SrcFld[5] = MBString.Str_Fmt_Num(dWork3); // hrs accrued
						
						ReportUtilities.Rpt_Usg_Str("payrec*recnum,payrec*chkdte,payrec*scktkn,payrec*hrswrk,payrec*sckacr,payrec*sckbal",
							RptLns[2], SrcFld, ref HdrFld, ref TotWth, ref GlobalValues.RptHdr);

                        // Each detail row gets drill-down keyed by payrec.recnum.
                        string CurRow1 = ReportUtilities.GetBottomDetailRows(RptLns[2] + GlobalValues.CrtLnf, HdrFld, ref RowWth);
                        ReportUtilities.CodedReportMiracleWorker(RptLns[2], CurRow1, drillDownController, ref RowWth, "payrec.recnum", "payrec*recnum", "", "", false);

                        QrySs = CBFunctions.Dbs_Nxt_Qry(0, QryStr, SpcRec, QryNol, QryFlg, SrcFld1);

                    } // done brings end while (QrySs != 0)
                    // The query is closed for each employee before the next employee record is
                    // read.
                    QrySs = CBFunctions.Dbs_Cls_Qry(ref QryNol, SrcFld1);

                    if (EmpBalChange == true)
                    {
                        ReportUtilities.Rpt_Usg_Str("", RptLns[3], SrcFld, ref HdrFld, ref TotWth, ref GlobalValues.RptHdr);
                        SrcFld[1] = MBString.Str_Fmt_Num(EmpBal);
                        SrcFld[2] = MBString.Str_Fmt_Num(BofsckbalAmt);
                        ReportUtilities.Rpt_Usg_Str("employ*sckbal,payrec*sckbal", RptLns[4], SrcFld, ref HdrFld, ref TotWth, ref GlobalValues.RptHdr);
                    }

					ReportUtilities.Rpt_Usg_Str ("", RptLns[5], SrcFld, ref HdrFld, ref TotWth, ref GlobalValues.RptHdr);

                    // A fresh FldDta keeps no values from the previous employee before the next
                    // record is read.
                    FldDta = new string[FldDta.GetUpperBound(0) + 1];
                    CurRec = DataFunctions.Dbs_Nxt_Fil(FilNme, CurAll, ref FldDta);
                }

                // The report ends once, after all employees, unlike the union report, which ends
                // each union.
                ReportUtilities.Rpt_End_Rpt(ref HdrFld);
            }
            catch (CustomErrorException cee)
            {
                //Rethrow exception for catching in RunReport.cs	
                throw cee;												
            }
            catch (NoRecordsFoundException nrfe)
            {
                //Rethrow exception for catching in RunReport.cs	
                throw nrfe;
            }				
            catch(Exception e)
            {
                //Rethrow exception for catching in RunReport.cs	
                throw new CustomErrorException("Error in Rpt05010881. " + e.Message);
            }	
        } // End Main Routine  //END OF Rpt05010881


		//**************************************************************************//
		//************                                                  ************//
		//************ Rpt05010321() - Minimum Wage Report              ************//
		//************                                                  ************//
		//**************************************************************************//
		public static void Rpt05010321(string[] RptLns, bool isQuebec)
		{
			// Forwards to the overload that takes a drill-down controller, passing null and
			// isQuebec unchanged.
			Rpt05010321(RptLns, null, isQuebec);			
		}
	}
}
