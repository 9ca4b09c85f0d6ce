/*
 * Prints a schedule report for each job matched by the user's selection. Task rows are read in
 * job, phase, task order and printed under a header for each phase, showing status, expected and
 * working days, float and percent elapsed. When a job has a fixed date before today and its latest
 * date is after today, a summary compares the current and original finish. Every print goes
 * through ReportUtilities.Rpt_Usg_Str, which shares the page text T, the page count and
 * GlobalValues.RptHdr by reference; T and the count are reset after each job. The overload at the
 * end forwards with a null last argument.
 */
using System;
using Diagnostics = Sage.Diagnostics;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using NorveTor.SQL;
using ZalriRix.BusinessObjects;
using ZalriRix.DataAccess;
using ZalriRix.PrintingUtilities;
using ZalriRix.ReportManager;
using ZalriRix.DateUtilities;
using ZalriRix.StringUtilities;
using ZalriRix.NumberUtilities;
using ZalriRix.FileUtilities;
using ZalriRix.PathUtilities;
using ZalriRix.DrillDown;


namespace ZalriRix.Reporting
{
	public partial class SchedulingReports
	{
		public static void Rpt10010646(string[] RptLns)
		{
			string[] StrVal = new string[2];
			// Field values handed to each print line, used from slot 1 up to 12; slots are reused
			// from one line to the next, so each line must set every slot it prints.
			string[] FD = new string[12 + 1];
			string F = string.Empty;
			string W = string.Empty;
			string T = string.Empty;
			string L = string.Empty;
			string Srt = string.Empty;
			int iPgeCnt = 0;
			string StrPgeCnt = string.Empty;
			string StrHdrTtl = string.Empty;
			string StrPge = string.Empty;
			string QryStr = string.Empty;
			string PrgNme = string.Empty;
			string UsrNme = string.Empty;
			string StrFlds = string.Empty;
			int nField = 0;
			int nFlds = 0;
			int nCnt = 0;
			int CurDte = 0;
			int FinDte = 0;
			int MaxDte = 0;
			int LstFin = 0;
			int StrDte = 0;
			decimal iJob = 0;
			decimal iJobSave = 0;
			decimal iPhs = 0;
			decimal iPhsSave = 0;
			string sPhsTtl = string.Empty;
			int p;
			decimal dblHrs = 0;
			decimal dec1 = 0;
			decimal dec2 = 0;
			decimal dec3 = 0;
			int TodDys = 0;
			DataAccess.RowData rowData = default(DataAccess.RowData);
			try
			{
				using (var cn = DatabaseConnection.singleton.Database.CreateConnection())
				{
					T = GlobalValues.RptHdr;
					L = GlobalValues.RptHdr;
					// Reads GlobalValues.RptHdr piece by piece, adding the numeric value of each
					// tab-delimited piece to iPgeCnt and keeping the last line-break-delimited
					// piece in PrgNme. The total is saved in nFlds and restores iPgeCnt after
					// every job.
					while (0 < L.Length)
					{
						iPgeCnt = (int)(iPgeCnt + MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref L, "\t"))); 
						PrgNme = MBString.Str_Nxt_Str(2, ref L, GlobalValues.CrtLnf);
					}
					nFlds = iPgeCnt;
					CurDte = MBDate.Date2Num(MBDate.CurDte());
					// The first data field slots are pointed at schlin.recnum for the selection,
					// and the saved values are put back at the end and on the no-records path.
					string SaveDtaFld1 = ReportObjects.DataField1[1];
					string SaveDtaFld2 = ReportObjects.DataField2[1];
					ReportObjects.DataField1[1] = "schlin.recnum";
					ReportObjects.DataField2[1] = "schlin.recnum";
					// RepSel is saved around Rpt_Whr_Rpt, so whatever that call leaves in it is
					// discarded.
					string SaveRptSel = GlobalValues.RepSel;
					ReportUtilities.Rpt_Whr_Rpt(cn, "schlin.recnum,schlin.phsnum",  ref W);
					GlobalValues.RepSel = SaveRptSel;
					// Column order fixes the RecVal indexes used below, counting from 1: phase is
					// index 1, start date 4, finish date 5, float 6 and job number 10.
					Srt = "schlin.phsnum,schlin.tsknum,schtsk.tsknme,schlin.strdte,schlin.findte,schlin.tskflt,schlin.fxddte,schlin.ltefin,schlin.orgfin,schlin.recnum";
					string DefaultQuery = "Select " + Srt + " From schlin,schtsk,schlin inner join schtsk on schlin.tsknum = schtsk.recnum";
					// Rows must come sorted by job, then phase, then task, because the nested
					// loops below start a new group whenever one of these values changes.
					string QryFlds = ReportUtilities.BuildNewQuery(DefaultQuery, W, " Order By schlin.recnum,schlin.phsnum,schlin.tsknum");
					F = GlobalValues.AllFld;
					W = StandardReports.Rpt_Fld_Clc();
					QryStr = StandardReports.Rpt_Whr_Fld();
					F = F + W + QryStr;
					// A result of -1 from Rpt_Chk_Scr sets the stop light, and no data is read.
					if (-1 == StandardReports.Rpt_Chk_Scr(ref F))
					{
						PrintingStopLight.IsRed = true;
					}
					else
					{
						// ReadData writes its own field list back into Srt, and later footer lines
						// print with that list.
						rowData = cn.ReadData(QryFlds, false, out Srt);
						List<string> rd = rowData.GetFieldData();
						nField = rd.Count;
						nCnt = MBString.Str_Ins_Cnt(Srt, ",") + 1;
						string[] RecVal = new string[nCnt + 1];
        
						// No rows restores the two data field slots before throwing; the
						// NoRecordsFoundException catch below logs it and rethrows it unwrapped.
						if (nField == 0)
						{
							PrintingStopLight.IsRed = true;
							ReportObjects.DataField1[1] = SaveDtaFld1;
							ReportObjects.DataField2[1] = SaveDtaFld2;
							throw new NoRecordsFoundException();
						}
						int idx = 0;
						while (idx < rd.Count)
						{
							RecVal = MBString.ConvertToStringArray(rd[idx]);
							// DoEvents lets the form handle input between rows, so a stop that
							// turns the light red ends the loop before the next job.
							System.Windows.Forms.Application.DoEvents();
							if (PrintingStopLight.IsRed == true)
							{
								break;
							}

							// Per-job totals are reset here; LstFin then keeps the latest valid
							// task finish date across all phases of the job.
							iJob = MBString.Str_Num_Val(RecVal[10]);
							iJobSave = iJob;
							StrDte = 0;
							FinDte = 0;
							MaxDte = 0;
							LstFin = 0;
							iPhs = 0;
							iPhsSave = 0;
							GlobalValues.RepSel = iJob.ToString() + " - " + MiddleMan.GetField(cn, "actrec", "jobnme", iJob.ToString(), "recnum");
							while (iJob == iJobSave)
							{
								iPhs = MBString.Str_Num_Val(RecVal[1]);
								iPhsSave = iPhs;
								FD[1] = iPhs.ToString();
								// Phase 0 gets the name "None" rather than a lookup in jobphs.
								if (iPhs > 0)
								{
									Dictionary<string, string> dictionary = new Dictionary<string, string>();
									dictionary.Add("phsnum", iPhs.ToString());
									dictionary.Add("recnum", iJob.ToString());
									FD[2] = MiddleMan.GetField(cn, "jobphs", "phsnme", dictionary);
								}
								else
								{
									FD[2] = "None";
								}
								ReportUtilities.Rpt_Usg_Str(cn, "schlin.phsnum,schlin*phsnme", RptLns[1], FD, ref  T, ref iPgeCnt, ref GlobalValues.RptHdr);

								while (iJob == iJobSave && iPhs == iPhsSave)
								{
									// A finish date that is not a valid date leaves p at 0.
									if (MBDate.MbIsDate(RecVal[5]))
									{
										p = MBDate.Date2Num(RecVal[5]);
										if (p > LstFin)
										{
											LstFin = p;
										}
									}
									else
									{
										p = 0;
									}
									FD[1] = RecVal[2];
									FD[2] = RecVal[3];
									FD[3] = RecVal[4];
									if (MBDate.MbIsDate(RecVal[4]))
									{
										StrDte = MBDate.Date2Num(RecVal[4]);
									}
									else
									{
										StrDte = 0;
									}
        
									FD[4] = RecVal[5];
									FD[5] = "";
									// Later checks can overwrite "Not Started": a task with p = 0
									// is always before today, so it is labelled Completed.
									if (StrDte > CurDte)
									{
										FD[5] = "Not Started";
									}
									if (CurDte > p)
									{
										FD[5] = "Completed";
									}
									else if (CurDte == StrDte)
									{
										FD[5] = "Starts";
									}
									else if (CurDte == p)
									{
										FD[5] = "Finishes";
									}
									else if (CurDte > StrDte && CurDte < p)
									{
										FD[5] = "In Progress";
									}
        
									FD[6] = "";
									FD[7] = "";
									
									// Expected days come from Get_Exp_Day, counted from the start
									// date or from today, whichever is later. Working days are the
									// rest of that inclusive span. For example, start 100, finish
									// 109, today 95 and 3 expected gives 3 and 7, totalling 10.
									// Finished tasks leave both blank.
									if (CurDte < StrDte)
									{ // Starts in the future
										nField = Get_Exp_Day(cn, iJob, StrDte, p, iPhs);
										FD[6] = MBString.Str_Fmt_Num(nField);
										FD[7] = MBString.Str_Fmt_Num(p - StrDte - nField + 1);
									}
									else if (CurDte >= StrDte && CurDte <= p)
									{ // Starts in the past
										nField = Get_Exp_Day(cn, iJob, CurDte, p, iPhs);
										FD[6] = MBString.Str_Fmt_Num(nField);
										FD[7] = MBString.Str_Fmt_Num(p - CurDte - nField + 1);
									}
									FD[8] = MBString.Str_Fmt_Num(MBString.Str_Num_Val(FD[6]) + MBString.Str_Num_Val(FD[7]));
        
									if (FD[5] != "Completed")
									{
										FD[9] = RecVal[6];
									}
									else
									{
										FD[9] = "";
									}
        
									// Percent elapsed is only computed strictly between start and
									// finish. For example, start 100, finish 109, today 104 gives
									// 4 / 10 * 100 = 40. The decimal cast keeps the division from
									// truncating to 0.
									if (p < CurDte || StrDte > CurDte || CurDte == StrDte || CurDte == p)
									{
										FD[10] = MBString.Str_Fmt_Num(0);
									}
									else
									{
										FD[10] = MBString.Str_Fmt_Num((decimal)(CurDte - StrDte)/(p - StrDte + 1) * 100); 
									}

									ReportUtilities.Rpt_Usg_Str(cn, "schlin.tsknum,schtsk.tsknme,schlin.strdte,schlin.findte,schlin*startd,schlin*exp,schlin*wrk,schlin*ttl,schlin.tskflt,schlin*prccmp", RptLns[2], FD, ref T, ref iPgeCnt, ref GlobalValues.RptHdr);

									// The row is consumed here: the next row's job and phase are
									// loaded so both inner loop conditions can see a change before
									// the loop repeats.
									RecVal = new string[RecVal.GetUpperBound(0) + 1]; // Clear The Array
                                    idx++;
                                    if (idx < rd.Count)
									{
										RecVal = MBString.ConvertToStringArray(rd[idx]);
										iJobSave = MBString.Str_Num_Val(RecVal[10]);
										iPhsSave = MBString.Str_Num_Val(RecVal[1]);
									}
									else
									{
										// After the last row, -1 as both saved keys ends the phase
										// and job loops, and the outer loop also ends because idx
										// has reached rd.Count.
										iJobSave = -1;
										iPhsSave = -1;
									}
								}

								// Phase footer, printed after every task of that phase.
								ReportUtilities.Rpt_Usg_Str(cn, Srt, RptLns[3], FD, ref T, ref iPgeCnt, ref GlobalValues.RptHdr);
							}

							// Finds this job's fixed dates before today and after 01/01/1900,
							// earliest first, so row 0 is the earliest.
							string StandardQuery = "Select schlin.fxddte from schlin Where schlin.recnum = " + iJob.ToString() + " And schlin.fxddte < #" + MBDate.CurDte() + "# and schlin.fxddte > #01/01/1900# Order By schlin.fxddte";
							StrVal = new string[1 + 1];

							rowData = cn.ReadData(StandardQuery);
							List<string> fxd = rowData.GetFieldData();

                            if (fxd.Count > 0)
                            {
                                StrVal = MBString.ConvertToStringArray(fxd[0]); // Selecting only the earliest one
                                // Red_Sch fills MaxDte and FinDte by reference and may update
                                // LstFin, and the summary is printed only when MaxDte is after
                                // today.
                                Red_Sch(cn, iJob, ref MaxDte, ref FinDte, ref LstFin);

                                if (MaxDte > CurDte)
                                {
                                    if (MBDate.MbIsDate(StrVal[1]))
                                    {
                                        StrDte = MBDate.Date2Num(StrVal[1]);
                                    }
                                    else
                                    {
                                        StrDte = 0;
                                    }
                                    // With no original finish, the latest task finish date from
                                    // the rows above is used instead.
                                    if (FinDte == 0) { FinDte = LstFin; }

                                    // Durations are inclusive day counts from the fixed date. For
                                    // example, start 100, MaxDte 129, FinDte 119 and today 110
                                    // gives dec1 = 30 and dec2 = 20, so elapsed is 10 / 30 * 100 =
                                    // 33.33. The variance dec3 is 10 days, which is 10 / 20 * 100
                                    // = 50 percent.
                                    dec2 = FinDte - StrDte + 1; dec1 = MaxDte - StrDte + 1;
                                    if (dec1 > 0)
                                    {
                                        FD[1] = MBString.Str_Fmt_Num((CurDte - StrDte) / dec1 * 100);
                                        if (MBString.Str_Num_Val(FD[10]) > 100) { FD[1] = MBString.Str_Fmt_Num(100); }
                                    }
                                    else
                                        FD[1] = "";

                                    ReportUtilities.Rpt_Wid_Orp(cn, "4,5,6,7,8,9,10", RptLns, GlobalValues.RptHdr, ref T, ref iPgeCnt);
                                    ReportUtilities.Rpt_Usg_Str(cn, "schlin*prccmp", RptLns[4], FD, ref T, ref iPgeCnt, ref GlobalValues.RptHdr);
                                    ReportUtilities.Rpt_Usg_Str(cn, Srt, RptLns[5], FD, ref T, ref iPgeCnt, ref GlobalValues.RptHdr);

                                    FD[1] = StrVal[1];
                                    ReportUtilities.Rpt_Usg_Str(cn, "schlin.fxddte", RptLns[6], FD, ref T, ref iPgeCnt, ref GlobalValues.RptHdr);

                                    FD[1] = MBDate.Num2Date(MaxDte);
                                    FD[2] = MBString.Str_Fmt_Num(dec1);
                                    ReportUtilities.Rpt_Usg_Str(cn, "schlin.ltefin,schlin*curdys", RptLns[7], FD, ref T, ref iPgeCnt, ref GlobalValues.RptHdr);
                                    ReportUtilities.Rpt_Usg_Str(cn, Srt, RptLns[8], FD, ref T, ref iPgeCnt, ref GlobalValues.RptHdr);

                                    if (FinDte > 0) { FD[1] = MBDate.Num2Date(FinDte); }
                                    else { FD[1] = ""; }
                                    FD[2] = MBString.Str_Fmt_Num(dec2);
                                    dec3 = dec1 - dec2;
                                    // A negative variance is wrapped in parentheses, and the
                                    // variance percentage below uses the same rule.
                                    if (dec3 < 0)
                                        FD[3] = "(" + MBString.Str_Fmt_Num(dec3) + ")";
                                    else
                                        FD[3] = MBString.Str_Fmt_Num(dec3);
                                    ReportUtilities.Rpt_Usg_Str(cn, "schlin.orgfin,schlin*orgdys,schlin*vardys", RptLns[9], FD, ref T, ref iPgeCnt, ref GlobalValues.RptHdr);

                                    // With a zero or negative original duration, the variance
                                    // percentage is left blank to avoid dividing by zero.
                                    if (dec2 > 0)
                                    {
                                        if (dec3 / dec2 * 100 < 0)
                                            FD[1] = "(" + MBString.Str_Fmt_Num(dec3 / dec2 * 100) + ")";
                                        else
                                            FD[1] = MBString.Str_Fmt_Num(dec3 / dec2 * 100);
                                    }
                                    else
                                        FD[1] = "";
                                    ReportUtilities.Rpt_Usg_Str(cn, "schlin*varprc", RptLns[10], FD, ref T, ref iPgeCnt, ref GlobalValues.RptHdr);
                                }
                            }
                            // This line is printed for every job, whether or not the summary was
                            // shown.
                            ReportUtilities.Rpt_Usg_Str(cn, Srt, RptLns[8], FD, ref T, ref iPgeCnt, ref GlobalValues.RptHdr);

							FD[1] = MBDate.CurDte();
							ReportUtilities.Rpt_Usg_Str(cn, "rpt*prtdte", RptLns[11], FD, ref T, ref iPgeCnt, ref GlobalValues.RptHdr);

                            // Ends this job's report, then resets the page text and page count so
                            // the next job starts from the original header.
                            ReportUtilities.Rpt_End_Rpt(cn, ref T);
							T = GlobalValues.RptHdr;
							iPgeCnt = nFlds;
						}
					}
					ReportObjects.DataField1[1] = SaveDtaFld1;
					ReportObjects.DataField2[1] = SaveDtaFld2;
				}
			}
			catch (CustomErrorException exception)
			{
				// CustomErrorException and NoRecordsFoundException are logged and rethrown
				// unchanged, while any other exception is wrapped in CustomErrorException with the
				// method name.
				Diagnostics.Log.Exception(exception);
				throw;
			}
			catch (NoRecordsFoundException e)
			{
				Diagnostics.Log.Exception(e);
				throw;
			}
			catch (Exception ex)
			{
				Diagnostics.Log.Exception(ex);
				throw new CustomErrorException("Error in Rpt10010646. " + ex.Message);
			}
		}

		public static void Rpt10010647(string[] RptLns, bool todayOnly, bool tommorrowOnly)
		{
			// Passes null as the fourth argument of the four-parameter overload.
			Rpt10010647(RptLns, todayOnly, tommorrowOnly, null);
		}
	}
}
