/*
 * Two report routines that each build a SQL select over schedule tables, pass it to
 * CBFunctions.Dbs_Qry_Fil to fill a work file, and then walk that file one record at a time. For
 * each record they run a second query on schlin and send output lines through Rpt_Usg_Str, using
 * the templates in RptLns. Both swap DataField1[2] and DataField2[2] for the run and put the saved
 * values back when the try block runs to its end. Both save RepSel before each Rpt_Whr_Rpt call
 * and restore it afterwards. Between records they call Application.DoEvents and check
 * PrintingStopLight.IsRed, so the run can be stopped while it is in progress.
 */
using System;
using System.IO.IsolatedStorage;
using System.Windows.Forms;
using ZalriRix.PathUtilities;
using ZalriRix.DateUtilities;
using ZalriRix.DrillDown;
using ZalriRix.FileUtilities;
using ZalriRix.NumberUtilities;
using ZalriRix.StringUtilities;
using ZalriRix.PrintingUtilities;
using ZalriRix.ReportManager;

using ZalriRix.DB;

namespace ZalriRix.Reporting
{
	public class SchedulingReports
	{
		/// <summary>
		/// Groups work-file records by the numeric value of column 1, schsub.subnum. Each group
		/// gets its own report section: after a group that printed at least one schlin row,
		/// Rpt_End_Rpt closes it and the header state is reset for the next group.
		/// </summary>
		public static void Rpt10010121(string[] RptLns)
		{
			int[] RecVar_Dia_Idx_Jdw = new int[2];
			string[] RecVar_Dta = new string[5];
			string[] RecVar_Dia_Vrs = new string[2];

			string RptWhr = string.Empty;
			string RptWhr_Fld = string.Empty;
			string LclStr = string.Empty;
			string RptVal = string.Empty;
			string RptChk = string.Empty;
			string RptChr = string.Empty;
			int RptNum = 0;
			string RptJmp = string.Empty;
			string IdxQry = string.Empty;

			string SetQry = string.Empty;
			int IdxWht = 0;
			int IdxQds = 0;
			int FldCnt = 0;
			string WrkFil = string.Empty;
			int RecNum = 0;
			string SubFld = string.Empty;
			string ProName = string.Empty;
			string PhsNum = string.Empty;
			int SetChg = 0;
			string StrKey = string.Empty;
			string JobAdr = string.Empty;
			int SubVal = 0;
			string SqlWhr = string.Empty;
			string TskFlt = string.Empty;
			string LinFld = string.Empty;
			string TblNme = string.Empty;
			string PhsKey = string.Empty;
			string NewRec = string.Empty;
			string PhsNme = string.Empty;
			string RepMlt = string.Empty;
			int QryIdx = 0;
			int QryCnt = 0;
			int RtnWht = 0;
			int RecVar_Alt_Ptr_Lng = 0;
			string[] LinDta = new string[11];

			string RecStr = string.Empty;

			bool RedFlg = false;
			bool StpFlg = false;

			try
            {
				RptWhr = ZalriRix.ReportManager.GlobalValues.AllFld;
				RptWhr_Fld = ZalriRix.ReportManager.StandardReports.Rpt_Fld_Clc();
				LclStr = ZalriRix.ReportManager.StandardReports.Rpt_Whr_Fld();

				RptWhr = RptWhr + RptWhr_Fld + LclStr;

				if (ZalriRix.ReportManager.StandardReports.Rpt_Chk_Scr(ref RptWhr) == -1)
				{
					PrintingStopLight.IsRed = true;
					return;
				}

				LclStr = ZalriRix.ReportManager.GlobalValues.RptHdr;
				RptVal = ZalriRix.ReportManager.GlobalValues.RptHdr;
				// Adds a number taken from each line of RptHdr into RecNum. The loop ends only
				// because Str_Nxt_Str removes text from RptVal on each pass. SubVal keeps the
				// total so RecNum can be reset to it for every new group.
				while (RptVal.Length > 0)
				{
					RecNum = (int)(RecNum + MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref RptVal, "\t")));
					MBString.Str_Nxt_Str(2, ref RptVal, GlobalValues.CrtLnf);
				}
				SubVal = RecNum;

				// The where clause always ends with schsub.subnum <> 0, whether or not Rpt_Whr_Rpt
				// returns any filter text.
				ZalriRix.ReportManager.GlobalValues.RptSql = "select schsub.subnum,schsub.recnum,schsub.tsknum,schsub.phsnum,actpay.vndnme,actpay.addrs1,actpay.addrs2,actpay.ctynme,actpay.state_,actpay.zipcde From schsub,actpay,schsub inner join actpay on schsub.subnum = actpay.recnum";
				RepMlt = ZalriRix.ReportManager.ReportObjects.DataField1[2];
				SetQry = ZalriRix.ReportManager.ReportObjects.DataField2[2];
				// The previous values are saved in RepMlt and SetQry and are restored after the
				// record loop.
				ZalriRix.ReportManager.ReportObjects.DataField1[2] = "schsub.recnum";
				ZalriRix.ReportManager.ReportObjects.DataField2[2] = "schsub.recnum";

				// Rpt_Whr_Rpt may change RepSel, so the value saved here is put back after this
				// call and after each per-record call as well.
				RecStr = ZalriRix.ReportManager.GlobalValues.RepSel;
				ZalriRix.ReportManager.ReportUtilities.Rpt_Whr_Rpt("schsub.subnum,schsub.recnum,schsub.phsnum", ref RptChr);
				ZalriRix.ReportManager.GlobalValues.RepSel = RecStr;
				if (RptChr.Length > 0)
					GlobalValues.RptSql = GlobalValues.RptSql + " Where " + RptChr + " And schsub.subnum <> 0";
				else
					ZalriRix.ReportManager.GlobalValues.RptSql = ZalriRix.ReportManager.GlobalValues.RptSql + " Where schsub.subnum <> 0";

				// Sorting by subnum first keeps each subnum group contiguous, which the grouping
				// loop below depends on.
				SqlWhr = " order by schsub.subnum,schsub.recnum,schsub.phsnum,schsub.tsknum";
				GlobalValues.RptSql = GlobalValues.RptSql + SqlWhr;

				IdxWht = CBFunctions.Dbs_Qry_Fil("T", IdxQds, DataFunctions.GetDataPath(), ref IdxQry, ref GlobalValues.RptSql, ref TskFlt, ref WrkFil);
				// The field list from the query is comma separated, so ten fields give nine commas
				// and FldCnt 10. The record array then has 11 slots, and slots 1 to 10 hold the
				// fields.
				FldCnt = MBString.Str_Ins_Cnt(TskFlt, ",") + 1;
				string[] RecVar_Alt_Arr = new string[FldCnt + 1];
				ZalriRix.ReportManager.GlobalValues.GlbFld = TskFlt;

				// A zero result means no rows, so the work file is deleted and
				// NoRecordsFoundException is raised.
				if (IdxWht == 0)
				{
					MBFile.Fil_Kil_Fle(WrkFil);
					PrintingStopLight.IsRed = true;
					throw new NoRecordsFoundException();
				}

				IdxWht = DataFunctions.Dbs_Fst_Fil(WrkFil, out RecVar_Alt_Ptr_Lng, RecVar_Alt_Arr);

				while (IdxWht != 0)
				{
					Application.DoEvents();
					if (PrintingStopLight.IsRed)
					{
						StpFlg = true;
						break;
					}

					// GlbDta gets a copy of slots 1 to the upper bound of the current record.
					GlobalValues.GlbDta = new string[RecVar_Alt_Arr.GetUpperBound(0) + 1];
					for (int loopCounter = 1; loopCounter <= RecVar_Alt_Arr.GetUpperBound(0); loopCounter++)
						GlobalValues.GlbDta[loopCounter] = RecVar_Alt_Arr[loopCounter];

					// pairTest2 keeps the subnum of the group's first record. The inner loop keeps
					// reading records until the value read into pairTest1 differs from it.
					decimal pairTest1 = MBString.Str_Num_Val(RecVar_Alt_Arr[1]);
					decimal pairTest2 = pairTest1;

					SetChg = 0;
					while (pairTest1 == pairTest2)
					{
						// Job name and address are looked up by column 2, and the task name by
						// column 3.
						StrKey = CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "actrec", "jobnme", RecVar_Alt_Arr[2], "recnum");
						JobAdr = CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "actrec", "addrs1", RecVar_Alt_Arr[2], "recnum");
						PhsNme = CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "schtsk", "tsknme", RecVar_Alt_Arr[3], "recnum");
						// The task number is replaced by the text of its numeric value, so the
						// schlin query gets a bare number.
						RecVar_Alt_Arr[3] = MBString.Str_Num_Val(RecVar_Alt_Arr[3]).ToString();

						LinFld = "schlin.strdte,schlin.findte,schlin.phsnum,schlin.tskdur";
						RptVal = "Select " + LinFld + " from schlin where schlin.recnum = " + MBString.Str_Num_Val(RecVar_Alt_Arr[2]).ToString() + " and schlin.tsknum = " + RecVar_Alt_Arr[3] + " And schlin.phsnum = " + MBString.Str_Num_Val(RecVar_Alt_Arr[4]).ToString();
						ZalriRix.ReportManager.ReportUtilities.Rpt_Whr_Rpt("schlin.strdte", ref RptChr);
						// Restores the RepSel that was saved before the work-file query.
						ZalriRix.ReportManager.GlobalValues.RepSel = RecStr;
						if (RptChr.Length > 0) RptVal = RptVal + " And " + RptChr;
						RptVal = RptVal + " Order By schlin.StrDte";

						TblNme = "schlin";
						RtnWht = CBFunctions.Dbs_Opn_Qry(0, DataFunctions.GetDataPath(), RptVal, RecVar_Dta, ref TblNme, ref QryIdx, ref RecVar_Dia_Idx_Jdw, ref RecVar_Dia_Vrs, ref QryCnt);
						while (RtnWht != 0)
						{
							// SetChg -1 records that this group printed something, which later
							// triggers the end of its section.
							SetChg = -1;
							RptNum = 0;
							// A job header is printed when the job number changes. PhsKey is then
							// set to a value that no phase number is expected to match, so the
							// first phase of the new job also gets a header.
							if (NewRec != RecVar_Alt_Arr[2])
							{
								LinDta[1] = RecVar_Alt_Arr[2];
								LinDta[2] = StrKey;
								LinDta[3] = JobAdr;
								ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str("schlin*recnum,actrec*jobnme,actrec*addrs1", RptLns[1], LinDta, ref LclStr, ref RecNum, ref ZalriRix.ReportManager.GlobalValues.RptHdr);
								NewRec = RecVar_Alt_Arr[2];
								RptNum = -1;
								PhsKey = "999999999999999";
							}

							// When RptCk1 is 1, a phase header is printed each time the phase
							// number changes. An empty phase prints "0   None". Otherwise the
							// phase name is looked up with a key made of the phase number and the
							// job number, each padded to 10.
							if (ZalriRix.ReportManager.GlobalValues.RptCk1 == 1)
							{
								if (PhsKey != MBString.Str_Num_Val(RecVar_Dta[3]).ToString())
								{
									if (RecVar_Dta[3].Length == 0)
									{
										RptChk = "0   None";
									}
									else
									{
										PhsNum = MBString.Str_Num_Val(RecVar_Dta[3]).ToString();
										ProName = MBString.Str_Num_Val(RecVar_Alt_Arr[2]).ToString();
										RptJmp = MBString.Str_Pad_Str(PhsNum, " ", 10) + MBString.Str_Pad_Str(ProName, " ", 10);
										RptChk = RecVar_Dta[3] + "   " + CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "jobphs", "phsnme", RptJmp, "phsidx");
									}

									LinDta[1] = RptChk;
									ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str("jobphs*phsnme", RptLns[2], LinDta, ref LclStr, ref RecNum, ref ZalriRix.ReportManager.GlobalValues.RptHdr);
									PhsKey = MBString.Str_Num_Val(RecVar_Dta[3]).ToString();
									RptNum = -1;
								}
							}

							// The RptLns[3] line follows any job or phase header printed for this
							// row.
							if (RptNum == -1)
							{
								ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(SubFld, RptLns[3], RecVar_Alt_Arr, ref LclStr, ref RecNum, ref ZalriRix.ReportManager.GlobalValues.RptHdr);
							}

							// For the detail line, slot 3 holds tskdur, slot 4 strdte and slot 5
							// findte, matching the order of LinFld.
							LinDta[1] = RecVar_Alt_Arr[3];
							LinDta[2] = PhsNme;
							LinDta[3] = RecVar_Dta[4];
							LinDta[4] = RecVar_Dta[1];
							LinDta[5] = RecVar_Dta[2];

							ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str("schsub.tsknum,schlin*tsknme,schlin*tskdur,schlin*strdte,schlin*findte", RptLns[4], LinDta, ref LclStr, ref RecNum, ref ZalriRix.ReportManager.GlobalValues.RptHdr);

							RtnWht = CBFunctions.Dbs_Nxt_Qry(IdxQds, RecVar_Dta, LinFld, QryIdx, RecVar_Dia_Idx_Jdw, RecVar_Dia_Vrs);
						}

						// The schlin query is closed before moving to the next work-file record.
						CBFunctions.Dbs_Cls_Qry(ref QryIdx, RecVar_Dia_Vrs);

						RecVar_Alt_Arr = new string[FldCnt + 1];
						IdxWht = DataFunctions.Dbs_Nxt_NoKil(WrkFil, RecVar_Alt_Ptr_Lng, ref RecVar_Alt_Arr);
						// At the end of the file pairTest1 becomes -1, which ends the inner loop.
						// The outer loop then sees IdxWht 0 and stops.
						if (IdxWht != 0)
							pairTest1 = MBString.Str_Num_Val(RecVar_Alt_Arr[1]);
						else
							pairTest1 = -1;
					}

					// An empty group, one whose records had no matching schlin rows, produces no
					// section and does not reset RecNum.
					if (SetChg != 0)
					{
						ZalriRix.ReportManager.ReportUtilities.Rpt_End_Rpt(ref LclStr);

						LclStr = ZalriRix.ReportManager.GlobalValues.RptHdr;
						RecNum = SubVal;
						NewRec = "";
						RedFlg = true;
					}
				}

				// When the user stopped the run, the work file is left in place and no exception
				// is raised. Otherwise the file is deleted, and if no group printed anything
				// NoRecordsFoundException is raised.
				if (!StpFlg)
				{
					MBFile.Fil_Kil_Fle(WrkFil);
					if (!RedFlg)
					{
						PrintingStopLight.IsRed = true;
						throw new NoRecordsFoundException();
					}
				}

				ZalriRix.ReportManager.ReportObjects.DataField1[2] = RepMlt;
				ZalriRix.ReportManager.ReportObjects.DataField2[2] = SetQry;
			}
			catch (CustomErrorException ceExc)
			{
				throw ceExc;
			}
			catch (NoRecordsFoundException nrfExc)
			{
				throw nrfExc;
			}
			catch (Exception exc)
			{
				// Any other failure is wrapped in CustomErrorException with the method name. The
				// two exception types caught above are passed on as they are.
				throw new CustomErrorException("Error in Rpt10010121. " + exc.Message);
			}
		}

		/// <summary>
		/// Lists schedule lines grouped by employee, printing one line per calendar day from each
		/// schlin row's start date through its finish date. Work-file columns 1 to 4 hold empnum,
		/// recnum, tsknum and phsnum.
		/// </summary>
		public static void Rpt10010331(string[] RptLns)
		{
			int[] RecVar_Dia_Idx_Jdw = new int[2];
			string[] RecVar_Dta = new string[4];
			string[] RecVar_Dia_Vrs = new string[2];

			string RptWhr = string.Empty;
			string RptWhr_Fld = string.Empty;
			string LclStr = string.Empty;
			string RptVal = string.Empty;
			string RptChr = string.Empty;
			string RptJmp = string.Empty;
			string IdxQry = string.Empty;
			string RptCnt = string.Empty;
			int IdxWht = 0;
			int IdxQds = 0;
			string WrkFil = string.Empty;
			int RtnWht = 0;
			int QryIdx = 0;
			int QryCnt = 0;
			int RecNum = 0;
			int RecVar_Alt_Ptr_Lng = 0;
			string RecStr = string.Empty;
			string StrKey = string.Empty;
			string EmpKey = string.Empty;
			string TskFlt = string.Empty;
			string PhsNum = string.Empty;
			string ProName = string.Empty;
			string RepMlt = string.Empty;
			string SetQry = string.Empty;
			int StrVal = 0;
			int EndVal = 0;
			bool StpFlg = false;

			try
			{
				// Determine the where clause
				RptWhr = ZalriRix.ReportManager.GlobalValues.AllFld;
				RptWhr_Fld = ZalriRix.ReportManager.StandardReports.Rpt_Fld_Clc();
				LclStr = ZalriRix.ReportManager.StandardReports.Rpt_Whr_Fld();
				RptWhr = RptWhr + RptWhr_Fld + LclStr;

				// Check filter screens
				if (ZalriRix.ReportManager.StandardReports.Rpt_Chk_Scr(ref RptWhr) == -1)
				{
					PrintingStopLight.IsRed = true;
					return;
				}

				LclStr = ZalriRix.ReportManager.GlobalValues.RptHdr;
				RptVal = ZalriRix.ReportManager.GlobalValues.RptHdr;
				while (RptVal.Length > 0)
				{
					RecNum = (int)(RecNum + MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref RptVal, "\t")));
					MBString.Str_Nxt_Str(2, ref RptVal, GlobalValues.CrtLnf);
				}

				GlobalValues.RptSql = "select schemp.empnum,schemp.recnum,schemp.tsknum,schemp.phsnum From schemp";
				RptCnt = " order by schemp.empnum,schemp.recnum,schemp.phsnum,schemp.tsknum";
				RepMlt = ZalriRix.ReportManager.ReportObjects.DataField1[2];
				SetQry = ZalriRix.ReportManager.ReportObjects.DataField2[2];
				ZalriRix.ReportManager.ReportObjects.DataField1[2] = "schemp.recnum";
				ZalriRix.ReportManager.ReportObjects.DataField2[2] = "schemp.recnum";

				RecStr = ZalriRix.ReportManager.GlobalValues.RepSel;
				ZalriRix.ReportManager.ReportUtilities.Rpt_Whr_Rpt("schemp.empnum,schemp.recnum,schemp.phsnum", ref RptChr);
				ZalriRix.ReportManager.GlobalValues.RepSel = RecStr;
				if (RptChr.Length > 0)
					GlobalValues.RptSql = GlobalValues.RptSql + " Where " + RptChr;

				GlobalValues.RptSql = GlobalValues.RptSql + RptCnt;

				string QryFld = "schemp.empnum,schemp.recnum,schemp.tsknum,schemp.phsnum";
				IdxWht = CBFunctions.Dbs_Qry_Fil("T", IdxQds, DataFunctions.GetDataPath(), ref IdxQry, ref GlobalValues.RptSql, ref QryFld, ref WrkFil);

				if (IdxWht == 0)
				{
					MBFile.Fil_Kil_Fle(WrkFil);
					PrintingStopLight.IsRed = true;
					throw new NoRecordsFoundException();
				}

				// Five slots for four query fields; slots 1 to 4 are used.
				string[] RecVar_Alt_Arr = new string[5];

				// The code fills VarDta[1] with the day, [2] with the employee's first and last
				// name, [3] with the job, [4] with the phase and [5] with the task.
				GlobalValues.VarDta = new string[6];
				GlobalValues.VarLst = "taskdate[*],empsname[*],jobsname[*],phasename[*],taskname[*]";
				// Field list passed to Rpt_Usg_Str for each day line.
				StrKey = "schemp.empnum,schemp.recnum,schemp.tsknum,rscprt^tskdte,rscprt^jobnme,rscrpt^phsnme,rscrpt^tskdsc";

				IdxWht = DataFunctions.Dbs_Fst_Fil(WrkFil, out RecVar_Alt_Ptr_Lng, RecVar_Alt_Arr);

				while (IdxWht != 0)
				{
					Application.DoEvents();
					if (PrintingStopLight.IsRed)
					{
						StpFlg = true;
						break;
					}

					GlobalValues.VarDta[2] = CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "employ", "fstnme", RecVar_Alt_Arr[1], "recnum");
					GlobalValues.VarDta[2] = GlobalValues.VarDta[2] + " " + CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "employ", "lstnme", RecVar_Alt_Arr[1], "recnum");

					// The job and task texts are built here from the raw column values, before
					// column 3 is normalised below.
					GlobalValues.VarDta[3] = RecVar_Alt_Arr[2] + "   " + CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "actrec", "jobnme", RecVar_Alt_Arr[2], "recnum");
					GlobalValues.VarDta[5] = RecVar_Alt_Arr[3] + "   " + CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "schtsk", "tsknme", RecVar_Alt_Arr[3], "recnum");

					RecVar_Alt_Arr[3] = MBString.Str_Num_Val(RecVar_Alt_Arr[3]).ToString();

					TskFlt = "schlin.strdte,schlin.findte,schlin.phsnum";
					RptVal = "Select " + TskFlt + " from schlin where schlin.recnum = " + MBString.Str_Num_Val(RecVar_Alt_Arr[2]).ToString() + " and schlin.tsknum = " + RecVar_Alt_Arr[3] + " And  schlin.phsnum = " + MBString.Str_Num_Val(RecVar_Alt_Arr[4]).ToString();
					ZalriRix.ReportManager.ReportUtilities.Rpt_Whr_Rpt("schlin.strdte", ref RptChr);
					ZalriRix.ReportManager.GlobalValues.RepSel = RecStr;
					if (RptChr.Length > 0)
						RptVal = RptVal + " And " + RptChr;

					RptVal = RptVal + " Order By schlin.StrDte";

					RtnWht = CBFunctions.Dbs_Opn_Qry(0, DataFunctions.GetDataPath(), RptVal, RecVar_Dta, ref TskFlt, ref QryIdx, ref RecVar_Dia_Idx_Jdw, ref RecVar_Dia_Vrs, ref QryCnt);
					StrVal = 0;
					EndVal = 0;
					// The job number is captured here because the day loop below clears
					// RecVar_Alt_Arr[2].
					ProName = MBString.Str_Num_Val(RecVar_Alt_Arr[2]).ToString();

					while (RtnWht != 0)
					{
						// An empty or invalid date leaves StrVal or EndVal at 0. If only the
						// finish date is invalid, EndVal stays 0, StrVal is greater, and the loop
						// below prints nothing for that line; nor does it for an invalid start.
						if (MBDate.MbIsDate(RecVar_Dta[1]) == true)
							StrVal = MBDate.Date2Num(RecVar_Dta[1]);
						if (MBDate.MbIsDate(RecVar_Dta[2]) == true)
							EndVal = MBDate.Date2Num(RecVar_Dta[2]);

						// When empnum changes, the previous employee's closing line (RptLns[3]) is
						// printed first, then a new employee header. EmpKey starts empty, so the
						// first employee gets no closing line. An employee with no matching schlin
						// rows gets no header.
						if (EmpKey != RecVar_Alt_Arr[1])
						{
							if (EmpKey.Length > 0)
							{
								ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str("", RptLns[3], RecVar_Alt_Arr, ref LclStr, ref RecNum, ref ZalriRix.ReportManager.GlobalValues.RptHdr);
							}

							ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str("schemp.empnum,rscrpt^empnme", RptLns[1], RecVar_Alt_Arr, ref LclStr, ref RecNum, ref ZalriRix.ReportManager.GlobalValues.RptHdr);
							EmpKey = RecVar_Alt_Arr[1];

						}

						if (RecVar_Dta[3].Length == 0)
						{
							GlobalValues.VarDta[4] = "0   None";
						}
						else
						{
							// Grab Phase
							PhsNum = MBString.Str_Num_Val(RecVar_Dta[3]).ToString();
							RptJmp = MBString.Str_Pad_Str(PhsNum, " ", 10) + MBString.Str_Pad_Str(ProName, " ", 10);
							GlobalValues.VarDta[4] = RecVar_Dta[3] + "   " + CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "jobphs", "phsnme", RptJmp, "phsidx");
						}

						// Prints one line per day. For example, StrVal 100 and EndVal 102 give
						// lines for days 100, 101 and 102. After the first line, job and phase
						// show "Continued", and the task and the job and task columns are blanked.
						// These values stay that way for later schlin rows of the same work-file
						// record, except the phase, which is reassigned for each row.
						while (StrVal != 0 && StrVal <= EndVal)
						{
							GlobalValues.VarDta[1] = MBDate.Num2Date(StrVal);
							ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(StrKey, RptLns[2], RecVar_Alt_Arr, ref LclStr, ref RecNum, ref ZalriRix.ReportManager.GlobalValues.RptHdr);
							GlobalValues.VarDta[4] = "Continued";
							GlobalValues.VarDta[5] = "";
							GlobalValues.VarDta[3] = "Continued";
							RecVar_Alt_Arr[2] = "";
							RecVar_Alt_Arr[3] = "";
							StrVal = StrVal + 1;
						}
						RtnWht = CBFunctions.Dbs_Nxt_Qry(IdxQds, RecVar_Dta, TskFlt, QryIdx, RecVar_Dia_Idx_Jdw, RecVar_Dia_Vrs);
						// Resetting the values after each row stops the next row from reusing the
						// previous row's dates when its own dates are invalid.
						StrVal = 0;
						EndVal = 0;
					}

					// final step
					CBFunctions.Dbs_Cls_Qry(ref QryIdx, RecVar_Dia_Vrs);
					// A fresh array is passed in for each work-file record that is read.
					RecVar_Alt_Arr = new string[5];
					IdxWht = DataFunctions.Dbs_Nxt_NoKil(WrkFil, RecVar_Alt_Ptr_Lng, ref RecVar_Alt_Arr);
				}

				// wrap-up
				if (!StpFlg)
				{
					// Unlike Rpt10010121, the whole report is closed once here. No
					// NoRecordsFoundException is raised after the loop, even if no line was
					// printed.
					ZalriRix.ReportManager.ReportUtilities.Rpt_End_Rpt(ref LclStr);
					MBFile.Fil_Kil_Fle(WrkFil);
				}

				ZalriRix.ReportManager.ReportObjects.DataField1[2] = RepMlt;
				ZalriRix.ReportManager.ReportObjects.DataField2[2] = SetQry;

			}
			catch (CustomErrorException ceExc)
			{
				throw ceExc;
			}
			catch (NoRecordsFoundException nrfExc)
			{
				throw nrfExc;
			}
			catch (Exception exc)
			{
				throw new CustomErrorException("Error in Rpt10010331. " + exc.Message);
			}
		}

	}
}
