/*
 * Builds a budget-versus-commitment report for each selected job, with one line per cost code. It
 * first reads every cost code number into a 1-based array. It then fetches the jobs that match the
 * report's selection. For each job it fills per-cost-code amount arrays through the Red_* helpers.
 * When check box 3 is set, this is done per phase and written here as a header, detail lines with
 * drill-downs, and a total row. Otherwise NoPhase does the whole job. The method shares the static
 * mDrillDownController and GlobalValues with the rest of the class. It swaps two ReportObjects
 * data fields for the length of the job loop.
 */
using NorveTor.SQL;
using ZalriRix.BusinessLogic;
using ZalriRix.BusinessObjects;
using ZalriRix.DataAccess;
using ZalriRix.DateUtilities;
using ZalriRix.DrillDown;
using ZalriRix.FileUtilities;
using ZalriRix.NumberUtilities;
using ZalriRix.PathUtilities;
using ZalriRix.PrintingUtilities;
using ZalriRix.ReportManager;
using ZalriRix.StringUtilities;
using System;
using System.Collections.Generic;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace ZalriRix.Reporting
{
	/// <summary>
	/// class ProjectManagementReports:
	/// Reporting code that is generic to the Project Management reports that are executed
	/// via the coded report system.
	/// </summary>
	public partial class ProjectManagementReports
	{

#region	Class Variables

		/// <summary>
		/// mDrillDownController : Used to enable drilldowns in the coded report primitives from 'this' report.
		/// </summary>

#endregion

#region	Methods General
		/// <summary>
		/// Writes the budget and cost lines of each selected job by cost code, optionally
		/// broken out by job phase.
		/// </summary>
		public static void Rpt06011231( string[] RptLns, Controller drillDownController )
		{

			#region	Dimension Variables
			string SqlStr = string.Empty;
			// The per-cost-code amount arrays start empty. They are re-created at CodCnt + 1
			// elements for each phase or job, so no amounts carry over from the one before.
			decimal[] BdgCod=new decimal[ 0 ];
			decimal[] PchCod=new decimal[ 0 ];
			decimal[] ActCod=new decimal[ 0 ];
			decimal[] ScfCod=new decimal[ 0 ];
			string[] XLnVal=new string[ 3 ];
			// JcsVal holds the values for one printed line in slots 1 to 7; slot 0 is never
			// written.
			string[] JcsVal=new string[ 11 ];
			decimal[] CstCod=new decimal[ 0 ];
			string OrdByS = string.Empty;
			string SelFld = string.Empty;
			string WhrFld = string.Empty;
			int HedWid = 0;
			string WrkTxt = string.Empty;
			string WrkTx1 = string.Empty;
			string WrkTx2 = string.Empty;
			string WrkTx3 = string.Empty;
			int CodCnt = 0;
			int ValCnt = 0;
			string WrkSql = string.Empty;
			string SaeRst = string.Empty;
			string SleFld = string.Empty;
			string RetFld = string.Empty;
			int FldCnt = 0;
			int WhlVar = 0;
			string WrkPrm = string.Empty;
			int RowCnt = 0;
			decimal LopVal = 0;
			decimal JobNum = 0;
			string JobWhr = string.Empty;
			string SejFld = string.Empty;
			decimal PhsNm1 = 0;
			string PhsFld = string.Empty;
			string CodTxt = string.Empty;
			string DetRws = string.Empty;
			int OrgWid = 0;
			int RowSfx = 0;
			string where_fields = string.Empty;
			#endregion
			// Stored in the static field so every CodedReportMiracleWorker call below, and the
			// shared helpers, add drill-downs through the controller this run was given.
			mDrillDownController = drillDownController;

			try
			{
				// One connection serves every query in the report and is disposed when the using
				// block ends, including when an exception leaves it.
				using(Connection cChSql = DatabaseConnection.singleton.Database.CreateConnection())
				{
					// Copies this run's option choices into the drill-down manager. Boxes 1 and 2
					// take RptCk1 and RptCk2, box 3 is fixed at 1, box 4 takes RptCk3, and the
					// report id is set to this report's number.
					DrillDown.DDManager.SetReportCheckBox1( ZalriRix.ReportManager.GlobalValues.RptCk1 );
					DrillDown.DDManager.SetReportCheckBox2( ZalriRix.ReportManager.GlobalValues.RptCk2 );
					DrillDown.DDManager.SetReportCheckBox3( 1 );
					DrillDown.DDManager.SetReportCheckBox4(	ZalriRix.ReportManager.GlobalValues.RptCk3 );
					DrillDown.DDManager.SetReportOptionButton( 3 );
					DrillDown.DDManager.SetDrillDownReportOption( "06011231" );

					// The first report variable is parsed as a number and used as the labor burden
					// rate, both for drill-downs and for Red_Ctm or NoPhase.
					LopVal = ZalriRix.StringUtilities.MBString.Str_Num_Val(ZalriRix.ReportManager.GlobalValues.VarDta[1]);
					DrillDown.DDManager.SetLaborBurdenRate( LopVal );

					// ValCnt goes to Red_Chg and NoPhase. It is -1 only when check box 1 (shown in
					// the heading as "Open Changes") is on, and 0 otherwise.
					if(ZalriRix.ReportManager.GlobalValues.RptCk1 == 1)
						ValCnt = -1;

					// Cost codes are read in ascending record number. A code's position in CstCod
					// is the index used by every amount array below.
					SqlStr = "Select recnum From cstcde order by cstcde.recnum";
					RowData rst = cChSql.ReadData(SqlStr);
					List<string> rst_data = rst.GetFieldData();
					string[] rst_data_line;
					CodCnt = 0;
					foreach (string field_data in rst_data)
					{
						rst_data_line = field_data.ConvertToStringArray();
						CodCnt++;
						// The index is incremented before the element is stored, so CstCod[0]
						// stays unused. With three cost codes, CstCod has length 4 and indexes 1
						// to 3 hold the codes.
						Array.Resize(ref  CstCod, CodCnt + 1);
						CstCod[CodCnt] = rst_data_line[1].Str_Num_Val();
					}

					// Saves the current first data fields so the finally block can put them back
					// after they are pointed at actrec.recnum.
					SleFld = ReportObjects.DataField1[1];
					SejFld = ReportObjects.DataField2[1];

					// The job selection is built against actrec.recnum, so the data fields are
					// swapped out here. They are restored after the job loop, also when an
					// exception leaves early.
					ReportObjects.DataField1[1] = "actrec.recnum";
					ReportObjects.DataField2[1] = "actrec.recnum";
					try
					{
					// Rpt_Whr_Rpt fills JobWhr with the user's job selection. When it comes back
					// empty, every job with a positive record number is read.
					ReportUtilities.Rpt_Whr_Rpt( cChSql, "actrec.recnum", ref JobWhr);

					if((JobWhr == ""))
						WrkSql = "Select recnum,jobnme from actrec Where recnum > 0 order by actrec.recnum";
					else
						WrkSql = "Select recnum,jobnme from actrec Where " + JobWhr + " order by actrec.recnum";

					// OrdByS gathers every table.column the report reads, then the selected and
					// filter fields. Rpt_Chk_Scr checks the whole list, and a result of -1 sets
					// the stop light so nothing is printed.
					OrdByS = "cstcde.recnum,actrec.recnum,actrec.jobnme";
					OrdByS = OrdByS + ",bdglin.cstcde,bdglin.ttlbdg,bdglin.jobnum";
					OrdByS = OrdByS + ",prplin.cstcde,prplin.ttlpr,prplin.jobnum";
					OrdByS = OrdByS + ",prmchg.status,sbcgln.bdgprc,sbcgln.cstcde,sbcgln.vndctc,prmchg.status,prmchg.jobnum";
					OrdByS = OrdByS + ",sbcnln.cstcde,sbcnln.amount,subcon.jobnum";
					OrdByS = OrdByS + ",jobcst.cstcde,jobcst.cstamt,jobcst.lgrrec,jobcst.jobnum";
					OrdByS = OrdByS + ",pcorln.cstcde,pcorln.linqty,pcorln.rcvdte,pcorln.cancel,pcorln.linprc,pchord.recnum,pchord.taxdst,pchord.jobnum,pcorln.gstsbj,pcorln.pstsbj,pcorln.hstsbj,pchord.vndnum,pcorln.taxabl";
					OrdByS = OrdByS + ",tmcdln.cstcde,tmcdln.paytyp,tmcdln.hrswrk,tmcdln.payrte,tmcdln.pcerte,tmcdln.pieces,tmcdln.jobnum,dlypyr.cstcde,dlypyr.paytyp,dlypyr.payhrs,dlypyr.payrte,dlypyr.pcerte,dlypyr.pieces,dlypyr.jobnum";
					// Phase columns are only added when check box 3 asks for phase grouping.
					if(ZalriRix.ReportManager.GlobalValues.RptCk3 == 1)
						// added phsnum to order by for checkbox option 3
						OrdByS = OrdByS + ",bdglin.phsnum,prplin.phsnum,subcon.phsnum,jobcst.phsnum,pchord.phsnum,tmcdln.phsnum,dlypyr.phsnum";
					SelFld = StandardReports.Rpt_Fld_Clc();
					WhrFld = StandardReports.Rpt_Whr_Fld();
					OrdByS = OrdByS + SelFld + WhrFld;
					if(StandardReports.Rpt_Chk_Scr( ref OrdByS) == -1)
						PrintingStopLight.IsRed = true;
					else
					{

						// The loop adds a number taken from each header line into HedWid. It ends
						// only because Str_Nxt_Str shortens WrkTx1 through its ref argument.
						// OrgWid keeps the total so each job and phase restarts at the same width.
						WrkTxt = ZalriRix.ReportManager.GlobalValues.RptHdr;
						WrkTx1 = ZalriRix.ReportManager.GlobalValues.RptHdr;

						while(WrkTx1.Length > 0)
						{
							HedWid = ( int )( HedWid + MBString.Str_Nxt_Str( 3, ref WrkTx1, "\t" ).Str_Num_Val() );
							WrkTx2 = MBString.Str_Nxt_Str( 2, ref WrkTx1, ZalriRix.ReportManager.GlobalValues.CrtLnf );
						}
						OrgWid = HedWid;

						// RetFld returns the field list of the job query. FldCnt is its comma
						// count plus one; for "recnum,jobnme" that gives 2.
						RowData job_reader = cChSql.ReadData(WrkSql, false, out RetFld, false, false);
						List<string> job_data = job_reader.GetFieldData();
						RowCnt = job_data.Count;
						FldCnt = MBString.Str_Ins_Cnt(RetFld, ",") + 1;
						string[] JobRow = new string[FldCnt + 1];
						// No matching jobs sets the stop light and throws NoRecordsFoundException.
						// That exception is logged and rethrown unchanged below.
						if(RowCnt == 0)
						{
							PrintingStopLight.IsRed = true;
							throw new NoRecordsFoundException();
						}
						// Pay types are loaded once for the whole report and handed to every labor
						// read.
						Dictionary<int, int> PayTypes = ZalriRix.BusinessLogic.Payroll.GetSystemPayTypes(cChSql);

						foreach (string job_line in job_data)
						{
							JobRow = job_line.ConvertToStringArray();
							WrkTxt = ZalriRix.ReportManager.GlobalValues.RptHdr;
							HedWid = OrgWid;
							// Pumps pending window messages before each job, so a stop light
							// turned red meanwhile ends the loop before the next job starts.
							Application.DoEvents();
							if(PrintingStopLight.IsRed)
								break;

							JobNum = JobRow[1].Str_Num_Val();
							// For job 42 "Main St" with boxes 1 and 3 set, the heading reads "Job#
							// 42 Main St, Includes Open Changes, Sort By Phase".
							GlobalValues.RepSel = "Job# " + JobNum.ToString() + " " + JobRow[2];
							if(GlobalValues.RptCk1 == 1 || GlobalValues.RptCk2 == 1)
								GlobalValues.RepSel += ", Includes";
							if(GlobalValues.RptCk1 == 1)
								GlobalValues.RepSel += " Open Changes";
							if(GlobalValues.RptCk2 == 1)
							{
								if(GlobalValues.RptCk1 == 1)
									GlobalValues.RepSel += ", PO Sales Tax";
								else
									GlobalValues.RepSel += " PO Sales Tax";
							}
							if(GlobalValues.RptCk3 == 1)
								GlobalValues.RepSel += ", Sort By Phase";
							ReportUtilities.Rpt_Sze_Txt(60, ref GlobalValues.RepSel, ",");

							if(ZalriRix.ReportManager.GlobalValues.RptCk3 == 1)
							{
								PhsFld = "jobphs.phsnum,jobphs.phsnme";
								// Phases are matched on jobphs.recnum equal to the job number. A
								// job with no phases prints nothing in this mode, because the else
								// branch is only for box 3 off.
								SaeRst = "Select " + PhsFld + " from jobphs where recnum = " + JobNum.ToString() + " order by phsnum";
								XLnVal = new string[3];
								RowData rst_data_reader = cChSql.ReadData(SaeRst);
								List<string> rst_data_reader_data = rst_data_reader.GetFieldData();
								if(rst_data_reader_data.Count > 0)
								{
									foreach (string phase_data in rst_data_reader_data)
									{
										XLnVal = phase_data.ConvertToStringArray();
										// ScfCod is handed to Red_Chg, Red_Sbc and Red_Jst alike.
										// Column 4 therefore shows whatever all three leave in it
										// for each cost code.
										decimal[] ChgCod = new decimal[CodCnt + 1];
										decimal[] LabCod = new decimal[CodCnt + 1];
										decimal[] PrpCod = new decimal[CodCnt + 1];
										ScfCod = new decimal[CodCnt + 1];
										PchCod = new decimal[CodCnt + 1];
										ActCod = new decimal[CodCnt + 1];
										BdgCod = new decimal[CodCnt + 1];

										PhsNm1 = XLnVal[1].Str_Num_Val();
										// In phase mode each read receives -1 and the phase
										// number, so only that phase's rows of the job are
										// gathered.
										Red_Bgr(cChSql, JobNum, CstCod, BdgCod, -1, PhsNm1);
										Red_Prp(cChSql, JobNum, CstCod, PrpCod, -1, PhsNm1);
										Red_Chg(cChSql, JobNum, ValCnt, CstCod, ChgCod, ScfCod, 0, -1, PhsNm1);
										Red_Sbc(cChSql, JobNum, CstCod, ScfCod, -1, PhsNm1);
										Red_Jst(cChSql, JobNum, CstCod, ActCod, ScfCod, WhlVar, 0, -1, PhsNm1);
										Red_Pbl(cChSql, JobNum, CstCod, PchCod, WhlVar, ZalriRix.ReportManager.GlobalValues.RptCk2, -1, PhsNm1);
										Red_Ctm(cChSql, JobNum, LopVal, CstCod, LabCod, -1, PhsNm1, PayTypes);
										// Group header text is the phase number, three spaces,
										// then the phase name. It is written as a group header row
										// and gets a drill-down to jobphs.
										JcsVal[1] = PhsNm1.ToString().Trim() + "   " + XLnVal[2];
										ReportUtilities.Rpt_Usg_Str(cChSql, "jobphs*phsnum", RptLns[1], JcsVal, ref WrkTxt, ref HedWid, ref ZalriRix.ReportManager.GlobalValues.RptHdr, ZalriRix.ReportManager.PageObject.eRowType.GroupHeaderRow );
										DetRws = ReportUtilities.GetBottomDetailRows( RptLns[1] + ZalriRix.ReportManager.GlobalValues.CrtLnf, WrkTxt, ref RowSfx );
										ReportUtilities.CodedReportMiracleWorker(RptLns[1], DetRws, mDrillDownController, ref RowSfx, "jobphs.recnum", "jobphs*phsnum", "", JobNum.ToString(), false );

										// Totals are summed from the formatted strings, not the
										// raw decimals, so the total row agrees with the rounded
										// figures printed above it.
										decimal ttlbdg_total = 0;
										decimal ttlpr_total = 0;
										decimal acccst_total = 0;
										decimal bgtchg_total = 0;
										decimal toedte_total = 0;
										bool CodeReportsCalled = false;
										string sbcgln_first_recnum = string.Empty;
										string sbcgln_last_recnum = string.Empty;
										string sbcgln_todate_first = string.Empty;	
										string sbcgln_todate_last = string.Empty;
										string sbcgln_comcst_first = string.Empty;
										string sbcgln_comcst_last = string.Empty;
										string sbcgln_pchord_first = string.Empty;
										string sbcgln_pchord_last = string.Empty;
										string sbcgln_acclab_first = string.Empty;
										string sbcgln_acclab_last = string.Empty;

										for (int wrpIndx = 1; wrpIndx <= CodCnt; wrpIndx++)
										{
											// A cost code prints only when at least one of its six
											// amounts is non-zero.
											if(Math.Abs(BdgCod[wrpIndx]) > 0 || Math.Abs(ChgCod[wrpIndx]) > 0 || Math.Abs(ActCod[wrpIndx]) > 0 || Math.Abs(ScfCod[wrpIndx]) > 0 || Math.Abs(PchCod[wrpIndx]) > 0 || Math.Abs(LabCod[wrpIndx]) > 0)
											{
												// Formats code 12 as "12.000".
												CodTxt = CstCod[wrpIndx].ToString("##############0.000");
												JcsVal[1] = CodTxt + " - " + ZalriRix.DataAccess.MiddleMan.GetField(cChSql, "cstcde", "cdenme", CstCod[wrpIndx].ToString(), "recnum");
												// Column 2 is budget plus changes. Column 7 is
												// column 2 minus column 3 minus the sum of columns 4
												// to 6. For example, 1000, 300, 100, 50 and 20 give
												// 530.
												JcsVal[2] = (BdgCod[wrpIndx] + ChgCod[wrpIndx]).Str_Fmt_Num();
												ttlbdg_total += JcsVal[2].Str_Num_Val();
												JcsVal[3] = ActCod[wrpIndx].Str_Fmt_Num();
												ttlpr_total += JcsVal[3].Str_Num_Val();
												JcsVal[4] = ScfCod[wrpIndx].Str_Fmt_Num();
												acccst_total += JcsVal[4].Str_Num_Val();
												JcsVal[5] = PchCod[wrpIndx].Str_Fmt_Num();
												bgtchg_total += JcsVal[5].Str_Num_Val();
												JcsVal[6] = LabCod[wrpIndx].Str_Fmt_Num();
												toedte_total += JcsVal[6].Str_Num_Val();
												JcsVal[7] = (JcsVal[2].Str_Num_Val() - JcsVal[3].Str_Num_Val() - (JcsVal[4].Str_Num_Val() + JcsVal[5].Str_Num_Val() + JcsVal[6].Str_Num_Val())).Str_Fmt_Num();
												// This formula string is handed to Rpt_Usg_Str for
												// the remaining-budget cell. It lets that cell be
												// worked out from the other five cells of the same
												// line instead of staying a fixed value.
												string cstcde_totalrow = "sbcgln*rembdg"
													+ GlobalValues.CHR164
													+ GlobalValues.CHR167
													+ "sbcgln*budchg"
													+ GlobalValues.CHR167
													+ "-"
													+ GlobalValues.CHR167
													+ "sbcgln*todate"
													+ GlobalValues.CHR167
													+ "-("
													+ GlobalValues.CHR167
													+ "sbcgln*comcst"
													+ GlobalValues.CHR167
													+ "+"
													+ GlobalValues.CHR167
													+ "sbcgln*pchord"
													+ GlobalValues.CHR167
													+ "+"
													+ GlobalValues.CHR167
													+ "sbcgln*acclab"
													+ GlobalValues.CHR167
													+ ")";
												ReportUtilities.Rpt_Usg_Str(cChSql,
													"sbcgln*cstcde,sbcgln*budchg,sbcgln*todate,sbcgln*comcst,sbcgln*pchord,sbcgln*acclab,sbcgln*rembdg",
													RptLns[2],
													JcsVal,
													ref WrkTxt,
													ref HedWid,
													ref ZalriRix.ReportManager.GlobalValues.RptHdr,
													"sbcgln*budchg,sbcgln*todate,sbcgln*comcst,sbcgln*pchord,sbcgln*acclab,sbcgln*rembdg",
													cstcde_totalrow);
												// The first five comma-separated GUIDs belong to the
												// five amount cells of the line just written. The
												// first printed line sets both the first and last
												// marks; later lines move only the last marks, so
												// the totals can span first to last.
												string savedGuids = ReportUtilities.GetLastReportGUIDs( 6 );
												if(savedGuids.Length > 0)
												{
													if(!CodeReportsCalled)
													{
														CodeReportsCalled = true;
														sbcgln_first_recnum = MBString.Str_Nxt_Stx(ref savedGuids, ",");
														sbcgln_last_recnum = sbcgln_first_recnum;
														sbcgln_todate_first = MBString.Str_Nxt_Stx(ref savedGuids, ",");
														sbcgln_todate_last = sbcgln_todate_first;
														sbcgln_comcst_first = MBString.Str_Nxt_Stx(ref savedGuids, ",");
														sbcgln_comcst_last = sbcgln_comcst_first;
														sbcgln_pchord_first = MBString.Str_Nxt_Stx(ref savedGuids, ",");
														sbcgln_pchord_last = sbcgln_pchord_first;
														sbcgln_acclab_first = MBString.Str_Nxt_Stx(ref savedGuids, ",");
														sbcgln_acclab_last = sbcgln_acclab_first;
													}
													else
													{
														sbcgln_last_recnum = MBString.Str_Nxt_Stx(ref savedGuids, ",");
														sbcgln_todate_last = MBString.Str_Nxt_Stx(ref savedGuids, ",");
														sbcgln_comcst_last = MBString.Str_Nxt_Stx(ref savedGuids, ",");
														sbcgln_pchord_last = MBString.Str_Nxt_Stx(ref savedGuids, ",");
														sbcgln_acclab_last = MBString.Str_Nxt_Stx(ref savedGuids, ",");
													}
												}
												DetRws = ReportUtilities.GetBottomDetailRows( RptLns[2] + ZalriRix.ReportManager.GlobalValues.CrtLnf, WrkTxt, ref RowSfx );
												// Cost code cells drill to cstcde. Budget drills to
												// 70000001.RPF filtered by job, code and phase.
												// To-date drills to 06010221.RPF with jobcst status
												// 1. The three commitment columns drill to
												// 70000002.RPF filtered by purchase order job, code
												// and phase.
												ReportUtilities.CodedReportMiracleWorker(RptLns[2], DetRws, mDrillDownController, ref RowSfx, "cstcde.recnum", "sbcgln*cstcde", "", "", true );
												where_fields = "bdglin.recnum = " +  JobNum.ToString() + " And bdglin.cstcde = " + CstCod[wrpIndx].ToString() + " And bdglin.phsnum = " + PhsNm1.ToString();
												ReportUtilities.CodedReportMiracleWorker(RptLns[2], DetRws, mDrillDownController, ref RowSfx, "", "sbcgln*budchg", "70000001.RPF", where_fields, true );
												where_fields = "jobcst.jobnum = " + JobNum.ToString() + " And jobcst.cstcde = " + CstCod[wrpIndx].ToString() + " And jobcst.status = 1 And jobcst.phsnum = " + PhsNm1.ToString();
												ReportUtilities.CodedReportMiracleWorker(RptLns[2], DetRws, mDrillDownController, ref RowSfx, "", "sbcgln*todate", "06010221.RPF", where_fields, true );
												where_fields = "pchord.jobnum = " + JobNum.ToString() + " And pcorln.cstcde = " + CstCod[wrpIndx].ToString() + " And pchord.phsnum = " + PhsNm1.ToString();
												ReportUtilities.CodedReportMiracleWorker(RptLns[2], DetRws, mDrillDownController, ref RowSfx, "", "sbcgln*comcst,sbcgln*pchord,sbcgln*acclab", "70000002.RPF", where_fields, true );
											}
										}
										ReportUtilities.Rpt_Wid_Orp(cChSql, "3,4", RptLns, ZalriRix.ReportManager.GlobalValues.RptHdr, ref WrkTxt, ref HedWid);

										// The footer line takes its values from the job row under
										// the field names returned by the job query.
										ReportUtilities.Rpt_Usg_Str(cChSql, RetFld, RptLns[3], JobRow, ref WrkTxt, ref HedWid, ref ZalriRix.ReportManager.GlobalValues.RptHdr);

										JcsVal[1] = ttlbdg_total.Str_Fmt_Num();
										JcsVal[2] = ttlpr_total.Str_Fmt_Num();
										JcsVal[3] = acccst_total.Str_Fmt_Num();
										JcsVal[4] = bgtchg_total.Str_Fmt_Num();
										JcsVal[5] = toedte_total.Str_Fmt_Num();
										// The total row's remaining figure uses the same rule as
										// each detail line, applied to the phase totals.
										JcsVal[6] = (JcsVal[1].Str_Num_Val() - JcsVal[2].Str_Num_Val() - (JcsVal[3].Str_Num_Val() + JcsVal[4].Str_Num_Val() + JcsVal[5].Str_Num_Val())).Str_Fmt_Num();
										string group_totalrow = string.Empty;

										// Formulas are built only when at least one detail line
										// returned cell GUIDs. Otherwise group_totalrow stays
										// empty and the total row carries only the summed values.
										if (sbcgln_first_recnum.Length > 0)
										{
											group_totalrow = "sbcgln*budchg"
												+ $"{GlobalValues.CHR164}"	// Math Operator
												+ "SUM("
												+ $"{GlobalValues.CHR167}"	// Quote
												+ sbcgln_first_recnum
												+ $"{GlobalValues.CHR167}"	// Quote
												+ ".." 
												+ $"{GlobalValues.CHR167}" // Quote
												+ sbcgln_last_recnum
												+ $"{GlobalValues.CHR167}" // Quote
												+ ")";

											group_totalrow += $"{GlobalValues.CHR177}"	// CrLf
												+ "sbcgln*todate"
												+ $"{GlobalValues.CHR164}"	// Math Operator
												+ "SUM("
												+ $"{GlobalValues.CHR167}"	// Quote
												+ sbcgln_todate_first
												+ $"{GlobalValues.CHR167}"	// Quote
												+ ".."
												+ $"{GlobalValues.CHR167}" // Quote
												+ sbcgln_todate_last
												+ $"{GlobalValues.CHR167}" // Quote
												+ ")";

											group_totalrow += $"{GlobalValues.CHR177}"	// CrLf
												+ "sbcgln*comcst"
												+ $"{GlobalValues.CHR164}"	// Math Operator
												+ "SUM("
												+ $"{GlobalValues.CHR167}"	// Quote
												+ sbcgln_comcst_first
												+ $"{GlobalValues.CHR167}"	// Quote
												+ ".."
												+ $"{GlobalValues.CHR167}" // Quote
												+ sbcgln_comcst_last
												+ $"{GlobalValues.CHR167}" // Quote
												+ ")";

											group_totalrow += $"{GlobalValues.CHR177}"	// CrLf
												+ "sbcgln*pchord"
												+ $"{GlobalValues.CHR164}"	// Math Operator
												+ "SUM("
												+ $"{GlobalValues.CHR167}"	// Quote
												+ sbcgln_pchord_first
												+ $"{GlobalValues.CHR167}"	// Quote
												+ ".."
												+ $"{GlobalValues.CHR167}" // Quote
												+ sbcgln_pchord_last
												+ $"{GlobalValues.CHR167}" // Quote
												+ ")";

											group_totalrow += $"{GlobalValues.CHR177}"	// CrLf
												+ "sbcgln*acclab"
												+ $"{GlobalValues.CHR164}"	// Math Operator
												+ "SUM("
												+ $"{GlobalValues.CHR167}"	// Quote
												+ sbcgln_acclab_first
												+ $"{GlobalValues.CHR167}"	// Quote
												+ ".."
												+ $"{GlobalValues.CHR167}" // Quote
												+ sbcgln_acclab_last
												+ $"{GlobalValues.CHR167}" // Quote
												+ ")";

											group_totalrow += $"{GlobalValues.CHR177}"	// CrLf
												+ "sbcgln*rembdg"
												+ $"{GlobalValues.CHR164}"	// Math Operator
												+ $"{GlobalValues.CHR167}"	// Quote
												+ "sbcgln*budchg"
												+ $"{GlobalValues.CHR167}"	// Quote
												+ "-"
												+ $"{GlobalValues.CHR167}"	// Quote
												+ "sbcgln*todate" 
												+ $"{GlobalValues.CHR167}"	// Quote
												+ "-("
												+ $"{GlobalValues.CHR167}"	// Quote
												+ "sbcgln*comcst"
												+ $"{GlobalValues.CHR167}"	// Quote
												+ "+"
												+ $"{GlobalValues.CHR167}"	// Quote
												+ "sbcgln*pchord"
												+ $"{GlobalValues.CHR167}"	// Quote
												+ "+"
												+ $"{GlobalValues.CHR167}"	// Quote
												+ "sbcgln*acclab"
												+ $"{GlobalValues.CHR167}"	// Quote
												+ ")";
										}
										ReportUtilities.Rpt_Usg_Str(cChSql,
											"sbcgln*budchg,sbcgln*todate,sbcgln*comcst,sbcgln*pchord,sbcgln*acclab,sbcgln*rembdg",
											RptLns[4],
											JcsVal,
											ref WrkTxt,
											ref HedWid,
											ref ZalriRix.ReportManager.GlobalValues.RptHdr,
											"sbcgln*budchg,sbcgln*todate,sbcgln*comcst,sbcgln*pchord,sbcgln*acclab,sbcgln*rembdg",
											group_totalrow,
											ZalriRix.ReportManager.PageObject.eRowType.TotalRow);

										// Each phase closes its own section, and then the header
										// text and width go back to their starting values for the
										// next phase.
										ReportUtilities.Rpt_End_Rpt(cChSql, ref WrkTxt );
										WrkTxt = ZalriRix.ReportManager.GlobalValues.RptHdr;
										HedWid = OrgWid;
									}
								}
							}
							else
							{
								// Without phase grouping only these four arrays are created here.
								// NoPhase does the reading, printing and totals, and updates
								// WrkTxt, HedWid, DetRws and RowSfx through its ref arguments.
								ScfCod = new decimal[CodCnt + 1];
								PchCod = new decimal[CodCnt + 1];
								ActCod = new decimal[CodCnt + 1];
								BdgCod = new decimal[CodCnt + 1];

								NoPhase(cChSql, CodCnt, JobNum, CstCod, BdgCod, ScfCod, WhlVar, PchCod, LopVal, JcsVal, RptLns, ref WrkTxt, ref	HedWid, ValCnt, RetFld, JobRow, ActCod,	ref DetRws, ref RowSfx, PayTypes);
							}

							JobRow = new string[JobRow.GetUpperBound(0) + 1];
						}
					}

					}
					finally
					{
						// Runs on every exit from the job section, so later reports see the data
						// fields as they were before this one.
						ReportObjects.DataField1[1] = SleFld;
						ReportObjects.DataField2[1] = SejFld;
					}
				}
			}
			catch(CustomErrorException cee)
			{
				// The custom and no-records exceptions are logged and passed on. Any other
				// exception is logged and wrapped in CustomErrorException with the report name and
				// the original message.
				Sage.Diagnostics.Log.Exception(cee, "", "");
				throw cee;
			}
			catch(NoRecordsFoundException nrf)
			{
				Sage.Diagnostics.Log.Exception(nrf, "", "");
				throw nrf;
			}
			catch(Exception ex4)
			{
				Sage.Diagnostics.Log.Exception(ex4, "", "");
				throw new CustomErrorException( "Error in Rpt06011231. " + ex4.Message );
			}
		}

#endregion

	}
}
