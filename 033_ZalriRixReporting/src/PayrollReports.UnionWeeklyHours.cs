/*
 * Prints a monthly union hours report. For each selected union, it lists each employee's hours
 * split into the Sunday-to-Saturday weeks of the chosen month. It then prints union totals and
 * deduction amounts computed from those totals. The flow builds week bounds from the month and
 * year, reads the union record numbers, and reads each union's payroll records in name order.
 * Consecutive rows for one employee are grouped and their time card hours are summed by week and
 * pay type. Header text, selection text and cancellation all go through the shared GlobalValues
 * and PrintingStopLight state, and RptLns supplies the layout lines indexed 1 to 10.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using NorveTor.SQL;
using Sage.Diagnostics;

using ZalriRix.DataAccess;
using ZalriRix.DateUtilities;
using ZalriRix.NumberUtilities;
using ZalriRix.PrintingUtilities;
using ZalriRix.ReportManager;
using ZalriRix.StringUtilities;
using ZalriRix.PathUtilities;
using ZalriRix.DrillDown;


namespace ZalriRix.Reporting
{
	public partial class PayrollReports
	{
		/// <summary>
		/// Builds and prints the report for every union that passes the selection; each union's
		/// section is closed with its own Rpt_End_Rpt call.
		/// </summary>
		public static void Rpt05010726(string[] RptLns)
		{
			// Variable declarations
			decimal[] RegTtl = new decimal[8];
			string[] Fld = new string[6];
			string[] FldTmC = new string[4];
			decimal[] SecTtl = new decimal[8];
			decimal[] UniTtl = new decimal[8];
			decimal[] UniOtTtl = new decimal[8];
			string[] Wrk = new string[11];

			//Strings
			string Flds = string.Empty,
				ByFld = string.Empty,
				WhrFld = string.Empty,
				RtnFlx = string.Empty,
				PrtRpt = string.Empty,
				WhrClc = string.Empty,
				BeginDate = string.Empty,
				EndDate = string.Empty;

			string Buf = string.Empty,
				QueryKey = string.Empty,
				Wkl = string.Empty,
				FldNam = string.Empty;


			//integers 
			int RptLne = 0;

			string wStr = string.Empty,
				wDte = string.Empty,
				iTyp = string.Empty,
				wWek = string.Empty;

			//Decimals
			decimal PayUni = 0;

			var wRec = new StringBuilder();
			wRec.Append(string.Empty);

			int iDte = 0;
			//Decimals
			decimal Tmc = 0,
				TmcSec = 0,
				UniUni = 0;

			string IniVar = string.Empty,
				WhrKy1 = string.Empty;
			int iSys = 0;


			string udfWkStr = string.Empty;
			int udfBeginDate = 0,
				udfEndDate = 0;

			try
			{
				using (Connection cn = DatabaseConnection.singleton.Database.CreateConnection())
				{
					// VarDta[1] and VarDta[2] carry the report month and four digit year; an empty
					// result means they did not form a valid date, and the run stops with a user
					// message.
					BeginDate = MBDate.CreateDate(GlobalValues.VarDta[1], GlobalValues.VarDta[2]);
					if (BeginDate == string.Empty)
					{
						PrintingStopLight.IsRed = true;
						throw new CustomErrorException("Unable to run report. A valid Report Month Number and four digit Year needs to be entered!");
					}

					EndDate = MBDate.GetLastDayOfMonth(BeginDate);
					
					udfBeginDate = MBDate.Date2Num(BeginDate);
					udfEndDate = MBDate.Date2Num(EndDate);



					// Splits the month into weeks that end on Saturday, with a new week starting
					// each Sunday after the first day. For example, a 31 day month whose first day
					// is a Wednesday gives weeks 1-4, 5-11, 12-18, 19-25 and 26-31. The sixth slot
					// is needed when a 31 day month starts on Saturday (1, 2-8, ... 30-31).
					int[] wkbgn = new int[7];
					int[] wkend = new int[7];
					wkbgn[1] = udfBeginDate;
					int iWeek = 1;
					for (int i = udfBeginDate; i <= udfEndDate; i++)
					{
						if (MBDate.Num2Day(i) == System.DayOfWeek.Saturday)
						{
							wkend[iWeek] = i;
						}
						else if (MBDate.Num2Day(i) == System.DayOfWeek.Sunday && i != wkbgn[1])
						{
							iWeek++;
							wkbgn[iWeek] = i;
						}
					}

					// The last week is closed at month end, because the month need not end on a
					// Saturday.
					wkend[iWeek] = udfEndDate;

					decimal PayTTL = 0;

					// A header calculation containing "[select", in any letter case, has its
					// calculated fields replaced before the header text is copied below.
					if (GlobalValues.RepClc != "" && GlobalValues.RepClc.ToLower().IndexOf("[select") > -1) ReportUtilities.ReplaceReportHeaderCalculatedFields(cn);

					IniVar = GlobalValues.RptHdr;
					RtnFlx = GlobalValues.RptHdr;
					// Adds up a line count from the header text, using the numeric third tab field
					// of each line. ExtLne keeps that count so each union's section restarts from
					// it.
					while (RtnFlx.Length > 0)
					{
						RptLne = (int)(RptLne + MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref RtnFlx, "\t")));
						WhrKy1 = MBString.Str_Nxt_Str(2, ref RtnFlx, GlobalValues.CrtLnf);
					}

					int ExtLne = RptLne;

					ReportUtilities.Rpt_Whr_Rpt(cn, "payuni.recnum", ref WhrFld);
					QueryKey = ReportUtilities.BuildNewQuery("Select payuni.recnum From PayUni", WhrFld, " Order By payuni.recnum");
					PrtRpt = "payded.recnum,payuni.recnum,payuni.uninme,payrec.recnum,payrec.empnum,tmcdln.dtewrk,tmcdln.paytyp,tmcdln.hrswrk,employ.uninum,payded.clcnme,payded.clcmth,payded.dftrte";
					PrtRpt += ",employ.lstnme,employ.fstnme,employ.midini,employ.socsec";
					ByFld = StandardReports.Rpt_Fld_Clc();
					WhrClc = StandardReports.Rpt_Whr_Fld();
					Flds = PrtRpt + ByFld + WhrClc;

					// A result of -1 turns the stop light red and ends the run quietly, without an
					// exception.
					if (StandardReports.Rpt_Chk_Scr(ref Flds) == -1)
					{
						PrintingStopLight.IsRed = true;
						return;
					}

					// Flds is overwritten here by the field list returned from the read.
					RowData rd = cn.ReadData(QueryKey, false, out Flds, false, false);
					System.Collections.Generic.List<string> ReportData = rd.GetFieldData();
					int Rows = ReportData.Count;
					int Flx = ZalriRix.StringUtilities.MBString.Str_Ins_Cnt(Flds, ",") + 1;
					string[] Row = new string[Flx + 1];
					// With no union records, the stop light goes red and NoRecordsFoundException
					// is raised; the catch below logs it and rethrows it unchanged.
					if (Rows == 0)
					{
						PrintingStopLight.IsRed = true;
						throw new NoRecordsFoundException();
					}

					foreach (string strRow in ReportData)
					{
						Row = MBString.ConvertToStringArray(strRow);
						// Lets pending UI events run, so a stop request that set IsRed ends the
						// report before the next union is printed.
						Application.DoEvents();
						if (true == PrintingStopLight.IsRed)
						{
							return;
						}
						#region For each union record
						// All per-union state is reset here: totals, header text, line count and
						// the deduction sum.
						UniTtl = new decimal[8];
						UniOtTtl = new decimal[8];
						IniVar = GlobalValues.RptHdr;
						RptLne = ExtLne;
						PayUni = MBString.Str_Num_Val(Row[1]);
						PayTTL = 0;
						wStr = MiddleMan.GetField(cn, "payuni", "uninme", PayUni.ToString(), "recnum");
						// The selection text becomes the union name, then the existing RepSel,
						// then the date range. It is stored in GlobalValues.RepSel after the
						// employee filter is built.
						wRec = new StringBuilder(wStr + " ");
						ReportUtilities.Rpt_Whr_Rpt(cn, "payuni.recnum,employ.paypst", ref WhrFld);
						wRec.Append(GlobalValues.RepSel + ", Date Work " + BeginDate + " To " + EndDate);
                        
                        FldNam = "payrec.recnum,payrec.empnum";
						// Reads payroll record number and employee number for active payroll
						// records (Status below 4) of employees in this union, ordered by name.
						// Rows for the same employee therefore arrive together.
						WhrKy1 = "Select " + FldNam + " From payrec,employ,payrec " +
									"Inner Join employ On payrec.empnum = employ.recnum " +
									"Where (PayRec.Status < 4) " +
									"And Employ.UniNum = " + PayUni.ToString();
						ReportUtilities.Rpt_Whr_Rpt(cn, "employ.paypst", ref WhrFld);
						GlobalValues.RepSel = wRec.ToString();
						if (WhrFld != "")
						{
							WhrKy1 = WhrKy1 + " And " + WhrFld;
						}
						WhrKy1 += " Order By Employ.LstNme, Employ.FstNme, Employ.MidIni";

						Fld = new string[6];
						
						RowData rd2 = cn.ReadData(WhrKy1);
						System.Collections.Generic.List<string> ReportData2 = rd2.GetFieldData();
						if (ReportData2.Count > 0)
						{
							int a = 0;
							while (a < ReportData2.Count)
							{
								#region For each employee
								// Fld[1] is the payroll record number and Fld[2] the employee
								// number. TmcSec holds the employee whose rows the inner loop is
								// grouping.
								Fld = MBString.ConvertToStringArray(ReportData2[a]);
								TmcSec = MBString.Str_Num_Val(Fld[2]);
								Tmc = TmcSec;
								RegTtl = new decimal[8];
								SecTtl = new decimal[8];
								Application.DoEvents();
								if (PrintingStopLight.IsRed)
								{
									return;
								}

								// Consumes every consecutive row with the same employee number,
								// adding each payroll record's time card hours into RegTtl and
								// SecTtl. It leaves a pointing at the first row of the next
								// employee. At the last row Tmc becomes -1, which ends this loop,
								// and the outer while then ends too.
								do
								{
									UniUni = MBString.Str_Num_Val(Fld[1]);
									Application.DoEvents();
									if (PrintingStopLight.IsRed)
									{
										return;
									}

									FldNam = "tmcdln.dtewrk,paytyp.systyp,tmcdln.hrswrk";

									// Reads date worked, pay type system type and hours for the
									// time card lines matched on UniUni; FldTmC[1] to FldTmC[3]
									// hold those three values.
									WhrKy1 = "Select " + FldNam + " From TmCdLn,paytyp,tmcdln " + 
											 "inner join paytyp on tmcdln.paytyp = paytyp.recnum " +
											 "Where tmcdln.RecNum = " + UniUni.ToString();

									bool defTop = true;
									RowData rd3 = cn.ReadData(WhrKy1, false, defTop);
									System.Collections.Generic.List<string> ReportData3 = rd3.GetFieldData();
									foreach (string strRow3 in ReportData3)
									{
										FldTmC = MBString.ConvertToStringArray(strRow3);
										if (FldTmC[1] != "")
										{
											iDte = MBDate.Date2Num(FldTmC[1]);

											// Dates outside the report month are ignored. The
											// weeks do not overlap, so at most one week slot
											// receives a line's hours.
											if (iDte >= udfBeginDate && iDte <= udfEndDate)
											{
												for (int iWk = 1; iWk <= 6; iWk++)
												{
													if (iDte >= wkbgn[iWk] && iDte <= wkend[iWk])
													{
														iSys = (int)MBString.Str_Num_Val(FldTmC[2]);
														// System types 1 to 3 count in the regular totals
														// and also in SecTtl. Types 4 to 6 count only in the
														// regular totals. Any other type adds no hours at
														// all.
														switch (iSys)
														{
															case 1:
															case 2:
															case 3:
																RegTtl[iWk] += MBString.Str_Num_Val(FldTmC[3]);
																RegTtl[7] += MBString.Str_Num_Val(FldTmC[3]);
																SecTtl[iWk] += MBString.Str_Num_Val(FldTmC[3]);
																SecTtl[7] += MBString.Str_Num_Val(FldTmC[3]);
																break;
															case 4:
															case 5:
															case 6:
																RegTtl[iWk] += MBString.Str_Num_Val(FldTmC[3]);
																RegTtl[7] += MBString.Str_Num_Val(FldTmC[3]);
																break;
														}
													}
												}
											}
										}
									}

									a++;
									if (a == ReportData2.Count)
									{
										Tmc = -1;
									}
									else
									{
										Fld = MBString.ConvertToStringArray(ReportData2[a]);
										Tmc = MBString.Str_Num_Val(Fld[2]);
									}
								}
								while (Tmc == TmcSec);

								// Employees with a zero month total print nothing and add nothing
								// to the union totals.
								if (Math.Abs(RegTtl[7]) > 0)
								{
									Wkl = MiddleMan.GetField(cn, "employ", "lstnme,fstnme,midini,socsec", TmcSec.ToString(), "recnum");

									// The employee lookup returns tab-separated last name, first
									// name, middle initial and social security number. The name is
									// printed as "Last, First M".
									Buf = MBString.Str_Nxt_Str(1, ref Wkl, "\t");
									wStr = MBString.Str_Nxt_Str(1, ref Wkl, "\t");
									wDte = MBString.Str_Nxt_Str(1, ref Wkl, "\t");
									iTyp = MBString.Str_Nxt_Str(1, ref Wkl, "\t");

									wWek = Buf.Trim() + ", " + wStr + " " + wDte;

									// When RptCk1 is 1, the number is masked: the Canada version
									// keeps the last 3 characters, other versions keep the last 4.
									// For example, 123456789 prints as XXX-XX-6789. Values of 3
									// characters or fewer print as they are.
									if ((GlobalValues.RptCk1 == 1) && (iTyp.Length > 3))
									{
										if (GlobalValues.IsCanadaVersion)
										{
											iTyp = "XXX-XXX-" + iTyp.Substring(iTyp.Length - 3);
										}
										else
										{
											iTyp = "XXX-XX-" + iTyp.Substring(iTyp.Length - 4);
										}
									}
									Wrk[1] = iTyp;
									ReportUtilities.Rpt_Usg_Str(cn, "employ.socsec", RptLns[1], Wrk, ref IniVar, ref RptLne, ref GlobalValues.RptHdr);
									Wrk[1] = wWek;
									Wrk[2] = MBString.Str_Fmt_Num(RegTtl[1]);
									Wrk[3] = MBString.Str_Fmt_Num(RegTtl[2]);
									Wrk[4] = MBString.Str_Fmt_Num(RegTtl[3]);
									Wrk[5] = MBString.Str_Fmt_Num(RegTtl[4]);
									Wrk[6] = MBString.Str_Fmt_Num(RegTtl[5]);
									Wrk[7] = MBString.Str_Fmt_Num(RegTtl[6]);
									Wrk[8] = MBString.Str_Fmt_Num(RegTtl[7]);
									// Builds the expression that ties payrec*totals to the sum of
									// the six weekly hour fields. This string goes with the weekly
									// fields as the last argument of the next print call.
									udfWkStr = "payrec*totals" + GlobalValues.CHR164;
									udfWkStr = udfWkStr + GlobalValues.CHR167 + "payrec*wk1hrs" + GlobalValues.CHR167 + "+";
									udfWkStr = udfWkStr + GlobalValues.CHR167 + "payrec*wk2hrs" + GlobalValues.CHR167 + "+";
									udfWkStr = udfWkStr + GlobalValues.CHR167 + "payrec*wk3hrs" + GlobalValues.CHR167 + "+";
									udfWkStr = udfWkStr + GlobalValues.CHR167 + "payrec*wk4hrs" + GlobalValues.CHR167 + "+";
									udfWkStr = udfWkStr + GlobalValues.CHR167 + "payrec*wk5hrs" + GlobalValues.CHR167 + "+";
									udfWkStr = udfWkStr + GlobalValues.CHR167 + "payrec*wk6hrs" + GlobalValues.CHR167;

									ReportUtilities.Rpt_Usg_Str(cn, "employ*empnme,payrec*wk1hrs,payrec*wk2hrs,payrec*wk3hrs,payrec*wk4hrs,payrec*wk5hrs,payrec*wk6hrs,payrec*totals", RptLns[2], Wrk, ref IniVar, ref RptLne,
										ref GlobalValues.RptHdr, "payrec*wk1hrs,payrec*wk2hrs,payrec*wk3hrs,payrec*wk4hrs,payrec*wk5hrs,payrec*wk6hrs,payrec*totals", udfWkStr);
									// Union totals gather only the employees printed above.
									// UniOtTtl takes the system type 1 to 3 hours from SecTtl.
									for (int Hrs = 1; Hrs <= 7; Hrs++)
									{
										UniTtl[Hrs] = UniTtl[Hrs] + RegTtl[Hrs];
										UniOtTtl[Hrs] = UniOtTtl[Hrs] + SecTtl[Hrs];
									}
								}
								#endregion
							}
						}

						#region Totals for 05010726.txt
						// Print totals
						ReportUtilities.Rpt_Wid_Orp(cn, "3,4", RptLns, GlobalValues.RptHdr, ref IniVar, ref RptLne);
						ReportUtilities.Rpt_Usg_Str(cn, "", RptLns[3], Wrk, ref IniVar, ref RptLne, ref GlobalValues.RptHdr);
						Wrk[1] = MBString.Str_Fmt_Num(UniTtl[1]);
						Wrk[2] = MBString.Str_Fmt_Num(UniTtl[2]);
						Wrk[3] = MBString.Str_Fmt_Num(UniTtl[3]);
						Wrk[4] = MBString.Str_Fmt_Num(UniTtl[4]);
						Wrk[5] = MBString.Str_Fmt_Num(UniTtl[5]);
						Wrk[6] = MBString.Str_Fmt_Num(UniTtl[6]);
						Wrk[7] = MBString.Str_Fmt_Num(UniTtl[7]);
						ReportUtilities.Rpt_Usg_Str(cn, "payrec*wk1ttl,payrec*wk2ttl,payrec*wk3ttl,payrec*wk4ttl,payrec*wk5ttl,payrec*wk6ttl,payrec*ttlhrs", RptLns[4], Wrk, ref IniVar, ref RptLne, ref GlobalValues.RptHdr, PageObject.eRowType.NmlLne);
						ReportUtilities.Rpt_Usg_Str(cn, "", RptLns[5], Wrk, ref IniVar, ref RptLne, ref GlobalValues.RptHdr);
						ReportUtilities.Rpt_Wid_Orp(cn, "6,7,8", RptLns, GlobalValues.RptHdr, ref IniVar, ref RptLne);
						ReportUtilities.Rpt_Usg_Str(cn, "", RptLns[6], Wrk, ref IniVar, ref RptLne, ref GlobalValues.RptHdr, PageObject.eRowType.ThnLne);
						ReportUtilities.Rpt_Usg_Str(cn, "", RptLns[7], Wrk, ref IniVar, ref RptLne, ref GlobalValues.RptHdr);

						FldNam = "payded.clcnme,payded.clcmth,payded.dftrte";
						// Reads the union's deductions in record order. Calc method 8, 9 or 15
						// applies the default rate to all union hours, and method 19 applies it to
						// the SecTtl hours. Rows with any other method print nothing.
						WhrKy1 = "Select " + FldNam + " From PayDed Where UniNum = " + PayUni.ToString() + " Order By RecNum";

						Fld = new string[4];

						RowData rd4 = cn.ReadData(WhrKy1);
						System.Collections.Generic.List<string> ReportData4 = rd4.GetFieldData();
						foreach (string strRow4 in ReportData4)
						{
							Fld = MBString.ConvertToStringArray(strRow4);
							Wrk[1] = Fld[1];
							switch ((int)MBString.Str_Num_Val(Fld[2]))
							{
								case 8:
								case 9:
								case 15:
									Wrk[2] = MBString.Str_Fmt_Num(UniTtl[7]);
									Wrk[3] = Fld[3];
									// The amount is hours times rate, rounded to 2 places. For
									// example, 160 hours at a rate of 1.25 gives 200.00, which is
									// parsed back from Wrk[4] and added to PayTTL.
									Wrk[4] = MBString.Str_Fmt_Num(MBNumber.Rnd_Num(UniTtl[7] * MBString.Str_Num_Val(Fld[3]), 2));
									PayTTL = PayTTL + MBString.Str_Num_Val(Wrk[4]);
									wWek = "payrec*totals" + GlobalValues.CHR164 + "ROUND(" + GlobalValues.CHR167 + "payrec*payhrs" + GlobalValues.CHR167 + "*" + GlobalValues.CHR167 + "payrec*payrte" + GlobalValues.CHR167 + ", 2)";
									ReportUtilities.Rpt_Usg_Str(cn, "payrec*clcnme,payrec*payhrs,payrec*payrte,payrec*totals", RptLns[8], Wrk, ref IniVar, ref RptLne, ref GlobalValues.RptHdr,
										"payrec*payhrs,payrec*payrte,payrec*totals", wWek);
									break;
								case 19:
									Wrk[2] = MBString.Str_Fmt_Num(UniOtTtl[7]);
									Wrk[3] = Fld[3];
									Wrk[4] = MBString.Str_Fmt_Num(MBNumber.Rnd_Num(UniOtTtl[7] * MBString.Str_Num_Val(Fld[3]), 2));
									PayTTL = PayTTL + MBString.Str_Num_Val(Wrk[4]);
									wWek = "payrec*totals" + GlobalValues.CHR164 + "ROUND(" + GlobalValues.CHR167 + "payrec*payhrs" + GlobalValues.CHR167 + "*" + GlobalValues.CHR167 + "payrec*payrte" + GlobalValues.CHR167 + ", 2)";
									ReportUtilities.Rpt_Usg_Str(cn, "payrec*clcnme,payrec*payhrs,payrec*payrte,payrec*totals", RptLns[8], Wrk, ref IniVar, ref RptLne, ref GlobalValues.RptHdr,
										"payrec*payhrs,payrec*payrte,payrec*totals", wWek);
									break;
							}
						}

						ReportUtilities.Rpt_Wid_Orp(cn, "9,10", RptLns, GlobalValues.RptHdr, ref IniVar, ref RptLne);
						ReportUtilities.Rpt_Usg_Str(cn, "", RptLns[9], Wrk, ref IniVar, ref RptLne, ref GlobalValues.RptHdr);
						Wrk[1] = MBString.Str_Fmt_Num(PayTTL);
						ReportUtilities.Rpt_Usg_Str(cn, "payrec*ttlamt", RptLns[10], Wrk, ref IniVar, ref RptLne, ref GlobalValues.RptHdr, PageObject.eRowType.ThkLne);
						#endregion
						ReportUtilities.Rpt_End_Rpt(cn, ref IniVar);
						// Clears Row to a blank array of the same length before the next union row
						// is loaded.
						Row = new string[Row.GetUpperBound(0) + 1];
						#endregion
					}
				}
			}
			catch (CustomErrorException ex)
			{
				Sage.Diagnostics.Log.Exception(ex);
				throw ex;
			}
			catch (NoRecordsFoundException ex)
			{
				Sage.Diagnostics.Log.Exception(ex);
				throw ex;
			}
			catch (Exception ex)
			{
				Sage.Diagnostics.Log.Exception(ex);
				// Any other failure is logged and wrapped in a CustomErrorException whose message
				// names this report.
				throw new CustomErrorException("Error in Rpt05010726. " + ex.Message);
			}
		}

        /// <summary>
        /// Forwards to the two-argument overload, passing null as the second argument.
        /// </summary>
        public static void Rpt05010841(string[] RptLns)
        {

            // Call overload
            Rpt05010841(RptLns, null);

        }


    }
}
