/*
 * Builds a job profit report from the actrec table: one line per job showing cost, cost percent,
 * the two billed amounts, gross profit and profit percent, with optional group subtotals and a
 * closing grand total. Rpt06010461 reads the jobs in the order the report option chooses. It walks
 * them in a single index-driven loop; in each group mode, an inner loop keeps consuming rows while
 * the group key stays the same. Per-job amounts and the running totals come from Dtl_06010461
 * through ref parameters. The detail and subtotal lines are written through ReportUtilities, and
 * drill-down formula strings are attached to them. Shared globals (RepSel and the ReportObjects
 * data fields) are changed along the way and restored once the loop ends or is stopped.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using ZalriRix.DataAccess;
using ZalriRix.Reporting;
using ZalriRix.StringUtilities;
using ZalriRix.ReportManager;
using ZalriRix.PrintingUtilities;
using ZalriRix.NumberUtilities;
using ZalriRix.DrillDown;
using NorveTor.SQL;


namespace ZalriRix.Reporting
{
	public partial class ProjectManagementReports
	{
		#region _06010461

		/// <summary>
		/// RptLns supplies the layout lines by index (1 and 2 for group headers, 3 for detail, 4 to
		/// 6 around subtotals, 7 and 8 for the grand total). drillDownController is kept in the
		/// static field so the drill-down helpers can reach it.
		/// </summary>
		public static void Rpt06010461( string[] RptLns, Controller drillDownController )
		{
			string Sql = string.Empty;
			string InvSql = string.Empty;
			string RptHdrTmp = string.Empty;
			string RptFullHdr = string.Empty;
			// Pl starts as the sum taken from the header text and is then passed by ref to every
			// output call, which carry it forward.
			int Pl = 0;
			string Tstr3 = string.Empty;
			string Iwhr = string.Empty;
			string Ofld1 = string.Empty;
			string Ofld2 = string.Empty;
			string Ofld3 = string.Empty;
			string Ofld4 = string.Empty;
			string Ofld5 = string.Empty;
			string Ofld6 = string.Empty;
			string AllFld = string.Empty;
			string Tstr1 = string.Empty;
			string Tstr2 = string.Empty;
			int Numfld = 0;
			int Numfnd = 0;
			// Emp1/Emp2, Tye1/Tye2 and Srt1/Srt2 hold the current and next row's group key for the
			// salesperson, job type and client modes; a group ends when the pair differs.
			decimal Emp1;
			Emp1 = 0;
			decimal Emp2;
			Emp2 = 0;
			int Tye1 = 0;
			int Tye2 = 0;
			// Cln1 is 0 until the current group's header line has been written, then -1.
			int Cln1 = 0;
			decimal Pft1;
			Pft1 = 0;
			decimal Srt1;
			Srt1 = 0;
			decimal Srt2;
			Srt2 = 0;
			// ToLamt and GrsV2 (with GrsU1) are the group accumulators, cleared after each
			// subtotal; TStax, ToRamt and Pft1 feed the grand total.
			decimal ToLamt;
			ToLamt = 0;
			decimal ToRamt;
			ToRamt = 0;
			decimal GrsT1;
			GrsT1 = 0;
			decimal GrsU1;
			GrsU1 = 0;
			decimal GrsV1;
			GrsV1 = 0;
			decimal GrsV2;
			GrsV2 = 0;
			decimal TStax;
			TStax = 0;
			decimal SStax;
			SStax = 0;
			string SlsWhr = string.Empty;
			decimal Pft3;
			Pft3 = 0;
			string[] Fld = new string[12];
			string tDetail = String.Empty;
			int Nob = 0;
			string DDCode = string.Empty;
			string DataRowForDrillDown = string.Empty;
			string DataRowForDrillDown2 = string.Empty;
			string DataRowForDrillDown3 = string.Empty;
			string DataRowForDrillDown4 = string.Empty;
			// Stopped is set when the user halts the run, and then the grand total and report end
			// are skipped.
			bool Stopped = false;

			// This static field is shared with the other report methods of the partial class, so
			// the drill-down calls below see the controller passed in here.
			mDrillDownController = drillDownController;

			// The selection text is saved so it can be put back after it has been edited for this
			// report.
			string SvRptRptSel = GlobalValues.RepSel;

			try
			{
				using (Connection database = DatabaseConnection.singleton.Database.CreateConnection())
				{
					RptHdrTmp = GlobalValues.RptHdr;
					RptFullHdr = GlobalValues.RptHdr;
					// Each pass cuts the text up to the next tab and then the rest up to CrtLnf
					// from RptFullHdr by ref, and adds the number in the first piece to Pl. The
					// loop ends only when RptFullHdr is empty.
					while( RptFullHdr.Length > 0 )
					{
						Pl = ( int )( Pl + MBString.Str_Num_Val( MBString.Str_Nxt_Str( 3, ref RptFullHdr, "\t" ) ) );
						Tstr3 = MBString.Str_Nxt_Str( 2, ref RptFullHdr, GlobalValues.CrtLnf );
					}
					// A nonzero result from the period check ends the report quietly, before any
					// query runs.
					if( StandardReports.Rpt_Vfy_Prd( 0 ) != 0 )
					{
						return;
					}
					//build invoice sql where clause        
					ReportUtilities.Rpt_Whr_Rpt( database, "acrinv.invdte,acrinv.actper,actrec.clnnum,actrec.recnum,actrec.status,actrec.jobtyp,actrec.slsemp,acrinv.status", ref InvSql );
			
					// With the RptCk1 option set, the printed selection text says that period zero
					// is included.
					if( GlobalValues.RptCk1 == 1 )
					{
						GlobalValues.RepSel = GlobalValues.RepSel + " and Includes Period Zero ";
					}
					// The first two DataField1/DataField2 slots are saved here and written back
					// after the report, because the later report calls may change them.
					Ofld1 = ReportObjects.DataField1[1];
					Ofld2 = ReportObjects.DataField2[1];
					Ofld3 = ReportObjects.DataField1[2];
					Ofld4 = ReportObjects.DataField2[2];
					AllFld = GlobalValues.AllFld;
					// The cost, taxable, non-taxable and invoice amount columns are appended so
					// that the screen check covers the fields the profit figures use.
					AllFld += ",jobcst.cstamt,acrinv.taxabl,acrinv.nontax,srvinv.taxabl,srvinv.nontax,acrinv.invamt,srvinv.invamt";
					Tstr1 = StandardReports.Rpt_Fld_Clc();
					Tstr2 = StandardReports.Rpt_Whr_Fld();
					AllFld = AllFld + Tstr1 + Tstr2;
					// A result of -1 from the screen check sets the stop light and returns before
					// the job query is built.
					if( StandardReports.Rpt_Chk_Scr( ref AllFld ) == -1 )
					{
						PrintingStopLight.IsRed = true;
						return;
					}
					// SlsWhr keeps the selection text built so far. The per-option "and By ..."
					// wording is appended to it and it is written back to RepSel after every
					// detail call.
					SlsWhr = GlobalValues.RepSel;

					//build job sql where clause       
					ReportUtilities.Rpt_Whr_Rpt( database, "actrec.clnnum,actrec.recnum,actrec.status,actrec.jobtyp,actrec.slsemp", ref InvSql );
					// The job-level where clause build also rewrites InvSql, so RepSel is set back
					// to the saved text.
					GlobalValues.RepSel = SlsWhr;
					// The loop reads Merge[1] as the job number, Merge[2] as its name, and
					// Merge[3], Merge[4] and Merge[5] as salesperson, job type and client,
					// following this select list.
					AllFld = "actrec.recnum,actrec.jobnme,actrec.slsemp,actrec.jobtyp,actrec.clnnum";
					if( InvSql != "" )
					{
						Sql = "Select " + AllFld + " from actrec Where " + InvSql;
					}
					else
					{
						Sql = "Select " + AllFld + " from actrec";
					}
					// Each option sorts by its group key first, so rows with the same key sit
					// together and the inner loops can close a group when the key changes. Option
					// 4 sorts by job number only.
					switch( GlobalValues.RptOpt )
					{
						case 1:
							Sql += " Order by actrec.slsemp, actrec.recnum";
							SlsWhr += "and By Salesperson";
							break;
						case 2:
							Sql += " Order by actrec.jobtyp, actrec.recnum";
							SlsWhr += "and By Job Type";
							break;
						case 3:
							Sql += " Order by actrec.clnnum, actrec.recnum";
							SlsWhr += "and By Client";
							break;
						case 4:
							Sql += " Order by actrec.recnum";
							break;
					}
					// AllFld is overwritten with the field list returned by the query, and that
					// list is later passed to the separator lines.
					RowData lQueryTable = MiddleMan_Extensions.ReadData(database, Sql, false, out AllFld, false, false);
					List<string> lSortList = lQueryTable.GetFieldData();

					Numfnd = lSortList.Count;

					// Numfld is the comma count plus one, e.g. five fields give "a,b,c,d,e" with
					// four commas; Merge gets one extra slot.
					Numfld = MBString.Str_Ins_Cnt( AllFld, "," ) + 1;
					string[] Merge = new string[Numfld + 1];
					// An empty result sets the stop light and throws NoRecordsFoundException,
					// which the catch below logs and throws on.
					if ( Numfnd == 0 )
					{
						PrintingStopLight.IsRed = true;
						throw new NoRecordsFoundException();
					}
					int i = 0;
					// i is the only cursor over the rows. The inner group loops advance it
					// themselves, so each outer pass starts at the first row of a new group.
					while ( i < lSortList.Count()  )
					{
						Merge = MBString.ConvertToStringArray(lSortList[i]); 
						// Pending UI events are processed on each pass so a stop request can set
						// the stop light; the check runs before the row is used.
						Application.DoEvents();
						if ( PrintingStopLight.IsRed )
						{
							Stopped = true;
							break;
						}
						// Both members of each key pair start from this row, so whichever inner
						// loop runs will make at least one pass.
						Emp1 = MBString.Str_Num_Val( Merge[3] );
						Emp2 = Emp1;
						Tye1 = ( int )MBString.Str_Num_Val( Merge[4] );
						Tye2 = Tye1;

						Srt1 = MBString.Str_Num_Val(Merge[5]);
						Srt2 = Srt1;
						// Cln1 is cleared on each outer pass, which means each new group writes
						// its header once.
						Cln1 = 0;
						string CntBilDD = GlobalValues.CHR167 + "actrec*cntbil" + GlobalValues.CHR167;
						string SrvBilDD = GlobalValues.CHR167 + "actrec*srvbil" + GlobalValues.CHR167;
						string JobCstDD = GlobalValues.CHR167 + "actrec*jobcst" + GlobalValues.CHR167;
						// The drill-down formulas use the CHR167-wrapped column tokens. Billed is
						// cntbil plus srvbil, cost percent is jobcst divided by billed times 100,
						// and profit percent is grspft divided by billed times 100; a billed value
						// of zero gives 0.
						string LaborDD = CntBilDD + "+" + SrvBilDD;
						string CstPerDD = "IF(" + LaborDD + "<>0,(" + JobCstDD + "/(" + LaborDD + "))*100,0)";
						string DeltaDD = LaborDD + "-" + JobCstDD;
						string GrsPerDD = "IF(" + LaborDD + "<>0,(" + GlobalValues.CHR167 + "actrec*grspft" + GlobalValues.CHR167 + "/(" + LaborDD + "))*100,0)";
						// The detail line's drill-down maps grspft to billed minus cost and maps
						// cstprc and pftprc to the percent formulas. Entries are separated by
						// CHR177 and names are split from formulas by CHR164.
						string DetailDrillDown = "actrec*grspft" + GlobalValues.CHR164 + DeltaDD;
						DetailDrillDown = DetailDrillDown + GlobalValues.CHR177 + "actrec*cstprc" + GlobalValues.CHR164 + CstPerDD;
						DetailDrillDown = DetailDrillDown + GlobalValues.CHR177 + "actrec*pftprc" + GlobalValues.CHR164 + GrsPerDD;
						 // The subtotal drill-down carries only the two percent formulas, without
						 // the grspft entry.
						 DataRowForDrillDown = "actrec*cstprc" + GlobalValues.CHR164 + CstPerDD;
							DataRowForDrillDown = DataRowForDrillDown + GlobalValues.CHR177 + "actrec*pftprc" + GlobalValues.CHR164 + GrsPerDD;

						switch( GlobalValues.RptOpt )
						{
							case 1:
								//sales employee breakout
								while( Emp1 == Emp2 )
								{
									// The job number from Merge[1] becomes Pft3, which is passed
									// to Dtl_06010461 and shown before the job name.
									Pft3 = MBString.Str_Num_Val( Merge[1] );
									// The group header and its drill-down are written only on the
									// first job of the group.
									if ( Cln1 == 0 )
									{
										// A salesperson number of 0 prints as "0 None" instead of
										// looking up a name in employ.
										if( Emp1 == 0 )
										{
											Fld[1] = "0 None";
										}
										else
										{	
											Fld[1] = Emp1.ToString() + "  " +  MiddleMan.GetField(database, "employ", "fullst", Emp1.ToString(), "recnum");
										}

										ReportUtilities.Rpt_Usg_Str( database, "actrec*slsemp", RptLns[1], Fld, ref RptHdrTmp, ref Pl, ref GlobalValues.RptHdr, PageObject.eRowType.BeforeGroup );
										tDetail = ReportUtilities.GetBottomDetailRows(RptLns[1] + GlobalValues.CrtLnf, RptHdrTmp, ref Nob); 
										ReportUtilities.CodedReportMiracleWorker(RptLns[1], tDetail, mDrillDownController, ref Nob, "employ.recnum", "actrec*slsemp", "", "", false);
										Cln1 =  - 1;
									}
									// Dtl_06010461 gets the job number and updates, by ref, the
									// job amounts GrsT1, GrsV1 and SStax, the group and grand
									// accumulators, and the three drill-down strings used below.
									Dtl_06010461( Pft3, ref GrsT1, ref GrsU1, ref TStax, ref GrsV1, ref ToLamt, ref ToRamt, ref SStax, ref GrsV2, ref Pft1, ref DataRowForDrillDown2, ref DataRowForDrillDown3, ref DataRowForDrillDown4 );
				
									// RepSel is set back to SlsWhr after every detail call, so
									// each line and subtotal is built with the same selection
									// text.
									GlobalValues.RepSel = SlsWhr;

									// Jobs whose cost and both billed amounts are all zero print
									// no line, but they still advance the cursor and can close a
									// group.
									if( GrsT1 != 0 || GrsV1 != 0 || SStax != 0 )
									{
										Fld[1] = Pft3.ToString() + "  " + Merge[2];
										Fld[2] = MBString.Str_Fmt_Num( GrsT1 );
										Fld[3] = "";
										// The percents are left blank when the billed total is
										// zero, which avoids a decimal divide by zero. For
										// example, cost 600 with billed 800 + 200 gives cost 60.00
										// percent, profit 400 and profit 40.00 percent.
										if( GrsV1 + SStax != 0 )
										{
											Fld[3] = MBString.Str_Fmt_Num( GrsT1 / ( GrsV1 + SStax ) * 100 );
										}
										Fld[4] = MBString.Str_Fmt_Num( GrsV1 );
										Fld[5] = MBString.Str_Fmt_Num( SStax );
										Fld[6] = MBString.Str_Fmt_Num( GrsV1 + SStax - GrsT1 );
										Fld[7] = "";
										if( GrsV1 + SStax != 0 )
										{
											Fld[7] = MBString.Str_Fmt_Num( ( GrsV1 + SStax - GrsT1 ) / ( GrsV1 + SStax ) * 100 );
										}

										// Fld[1] to Fld[7] fill the seven named columns in order,
										// so GrsT1 lands in jobcst, GrsV1 in cntbil and SStax in
										// srvbil.
										ReportUtilities.Rpt_Usg_Str( database, "actrec*jobnme,actrec*jobcst,actrec*cstprc,actrec*cntbil,actrec*srvbil,actrec*grspft,actrec*pftprc", RptLns[3], Fld, ref RptHdrTmp, ref Pl, ref GlobalValues.RptHdr, "actrec*jobcst,actrec*cntbil,actrec*srvbil,actrec*grspft,actrec*cstprc,actrec*pftprc", DetailDrillDown );
										tDetail = ReportUtilities.GetBottomDetailRows(RptLns[3] + GlobalValues.CrtLnf, RptHdrTmp, ref Nob);
										Combined_Profit_Report_Drill_Down(RptLns, Pft3, DataRowForDrillDown2, DataRowForDrillDown3, DataRowForDrillDown4, Nob, tDetail);
									}
				
									// Merge is replaced with a blank array of the same length, so
									// a missing next row leaves no stale values.
									Merge = new string[Merge.GetUpperBound( 0 ) + 1];
									i += 1;
									// The next row is read ahead to get its key. The outer loop
									// reads that same row again when this group ends.
									if( i < lSortList.Count() )
									{
										Merge = MBString.ConvertToStringArray(lSortList[i]); 
										Emp2 = MBString.Str_Num_Val( Merge[3] );
									}
									else
									{
										// After the last row, -1 is used as the next key so the
										// final group always gets its subtotal.
										Emp2 = -1;
									}
									// On a key change the subtotal block is written: the RptLns[4]
									// line, then the totals line with its drill-down as a Total
									// row, then RptLns[6].
									if( Emp2 != Emp1 )
									{
										ReportUtilities.Rpt_Wid_Orp( database, "4,5", RptLns, GlobalValues.RptHdr, ref RptHdrTmp, ref Pl );
										ReportUtilities.Rpt_Usg_Str( database, AllFld, RptLns[4], Fld, ref RptHdrTmp, ref Pl, ref GlobalValues.RptHdr );
										Fld[1] = "Salesperson Totals";
										Fld[2] = MBString.Str_Fmt_Num( GrsU1 );
										Fld[3] = "";
										// The subtotal percents follow the detail formulas, but
										// use the group sums GrsU1 for cost and ToLamt + GrsV2 for
										// billed.
										if( ToLamt + GrsV2 != 0 )
										{
											Fld[3] = MBString.Str_Fmt_Num( GrsU1 / ( ToLamt + GrsV2 ) * 100 );
										}
										Fld[4] = MBString.Str_Fmt_Num( ToLamt );
										Fld[5] = MBString.Str_Fmt_Num( GrsV2 );
										Fld[6] = MBString.Str_Fmt_Num( ToLamt + GrsV2 - GrsU1 );
										Fld[7] = "";
										if( ToLamt + GrsV2 != 0 )
										{
											Fld[7] = MBString.Str_Fmt_Num( ( ToLamt + GrsV2 - GrsU1 ) / ( ToLamt + GrsV2 ) * 100 );
										}
										ReportUtilities.Rpt_Usg_Str( database, "actrec*subttl,actrec*jobcst,actrec*cstprc,actrec*cntbil,actrec*srvbil,actrec*grspft,actrec*pftprc", RptLns[5], Fld, ref RptHdrTmp, ref Pl, ref GlobalValues.RptHdr, "actrec*jobcst,actrec*cntbil,actrec*srvbil,actrec*grspft,actrec*cstprc,actrec*pftprc", DataRowForDrillDown, PageObject.eRowType.Total );
										ReportUtilities.Rpt_Usg_Str( database, AllFld, RptLns[6], Fld, ref RptHdrTmp, ref Pl, ref GlobalValues.RptHdr );
										// Clearing the group sums here lets the next group start
										// from zero, while the grand total sums keep running.
										GrsU1 = 0;
										ToLamt = 0;
										GrsV2 = 0;
									}
								}
								break;
							case 2:
								//job type breakout
								while( Tye1 == Tye2 )
								{
									// The job type mode follows the same steps as the salesperson
									// mode, keyed on Merge[4].
									Pft3 = MBString.Str_Num_Val( Merge[1] );
									if( Cln1 == 0 )
									{
										if( Tye2 == 0 )
										{
											Fld[1] = "0 None";
										}
										else
										{
											// A job type name comes from the jobtyp table, and a
											// type of 0 prints as "0 None".
											Fld[1] = Tye2.ToString() + "  " + MiddleMan.GetField(database, "jobtyp", "typnme", Tye2.ToString(), "recnum");
										}
										ReportUtilities.Rpt_Usg_Str( database, "actrec*jobtyp", RptLns[2], Fld, ref RptHdrTmp, ref Pl, ref GlobalValues.RptHdr, PageObject.eRowType.BeforeGroup );
										tDetail = ReportUtilities.GetBottomDetailRows( RptLns[ 2 ] + GlobalValues.CrtLnf, RptHdrTmp, ref Nob );
										ReportUtilities.CodedReportMiracleWorker( RptLns[ 2 ], tDetail, mDrillDownController, ref Nob, "jobtyp.recnum", "actrec*jobtyp", "", "", false );
										Cln1 = -1;
									}
									Dtl_06010461( Pft3, ref GrsT1, ref GrsU1, ref TStax, ref GrsV1, ref ToLamt, ref ToRamt, ref SStax, ref GrsV2, ref Pft1, ref DataRowForDrillDown2, ref DataRowForDrillDown3, ref DataRowForDrillDown4 );
									GlobalValues.RepSel = SlsWhr;

									if( GrsT1 != 0 || GrsV1 != 0 || SStax != 0 )
									{
										Fld[1] = Pft3.ToString() + "  " + Merge[2];
										Fld[2] = MBString.Str_Fmt_Num( GrsT1 );
										Fld[3] = "";
										if( GrsV1 + SStax != 0 )
										{
											Fld[3] = MBString.Str_Fmt_Num( GrsT1 / ( GrsV1 + SStax ) * 100 );
										}
										Fld[4] = MBString.Str_Fmt_Num( GrsV1 );
										Fld[5] = MBString.Str_Fmt_Num( SStax );
										Fld[6] = MBString.Str_Fmt_Num( GrsV1 + SStax - GrsT1 );
										Fld[7] = "";
										if( GrsV1 + SStax != 0 )
										{
											Fld[7] = MBString.Str_Fmt_Num( ( GrsV1 + SStax - GrsT1 ) / ( GrsV1 + SStax ) * 100 );
										}
										ReportUtilities.Rpt_Usg_Str( database, "actrec*jobnme,actrec*jobcst,actrec*cstprc,actrec*cntbil,actrec*srvbil,actrec*grspft,actrec*pftprc", RptLns[3], Fld, ref RptHdrTmp, ref Pl, ref GlobalValues.RptHdr, "actrec*jobcst,actrec*cntbil,actrec*srvbil,actrec*grspft,actrec*cstprc,actrec*pftprc", DetailDrillDown );

										tDetail = ReportUtilities.GetBottomDetailRows( RptLns[ 3 ] + GlobalValues.CrtLnf, RptHdrTmp, ref Nob );
										Combined_Profit_Report_Drill_Down(RptLns, Pft3, DataRowForDrillDown2, DataRowForDrillDown3, DataRowForDrillDown4, Nob, tDetail);
									}
				
									Merge = new string[Merge.GetUpperBound( 0 ) + 1];
									i += 1;
									if( i < lSortList.Count())
									{
										Merge = MBString.ConvertToStringArray(lSortList[i]); 
										// The job type is cast to int when read, just as Tye1 is
										// at the top of the outer loop.
										Tye2 = ( int )MBString.Str_Num_Val( Merge[4] );
									}
									else
									{
										// After the last row, -1 closes the last job type group.
										Tye2 = -1;
									}
									if( Tye2 != Tye1 )
									{
										ReportUtilities.Rpt_Wid_Orp( database, "4,5", RptLns, GlobalValues.RptHdr, ref RptHdrTmp, ref Pl );
										ReportUtilities.Rpt_Usg_Str( database, AllFld, RptLns[4], Fld, ref RptHdrTmp, ref Pl, ref GlobalValues.RptHdr );
										Fld[1] = "Job Type Totals";
										Fld[2] = MBString.Str_Fmt_Num( GrsU1 );
										Fld[3] = "";
										if( ToLamt + GrsV2 != 0 )
										{
											Fld[3] = MBString.Str_Fmt_Num( GrsU1 / ( ToLamt + GrsV2 ) * 100 );
										}
										Fld[4] = MBString.Str_Fmt_Num( ToLamt );
										Fld[5] = MBString.Str_Fmt_Num( GrsV2 );
										Fld[6] = MBString.Str_Fmt_Num( ToLamt + GrsV2 - GrsU1 );
										Fld[7] = "";
										if( ToLamt + GrsV2 != 0 )
										{
											Fld[7] = MBString.Str_Fmt_Num( ( ToLamt + GrsV2 - GrsU1 ) / ( ToLamt + GrsV2 ) * 100 );
										}
										ReportUtilities.Rpt_Usg_Str( database, "actrec*subttl,actrec*jobcst,actrec*cstprc,actrec*cntbil,actrec*srvbil,actrec*grspft,actrec*pftprc", RptLns[5], Fld, ref RptHdrTmp, ref Pl, ref GlobalValues.RptHdr, "actrec*jobcst,actrec*cntbil,actrec*srvbil,actrec*grspft,actrec*cstprc,actrec*pftprc", DataRowForDrillDown, PageObject.eRowType.Total );
										ReportUtilities.Rpt_Usg_Str( database, AllFld, RptLns[6], Fld, ref RptHdrTmp, ref Pl, ref GlobalValues.RptHdr );
										GrsU1 = 0;
										ToLamt = 0;
										GrsV2 = 0;
									}
								}
								break;
							case 3:
								//client breakout
								while( Srt1 == Srt2 )
								{
									// The client mode repeats the same steps keyed on Merge[5],
									// with Srt1 and Srt2 as the key pair.
									Pft3 = MBString.Str_Num_Val( Merge[1] );
									if( Cln1 == 0 )
									{
										if( Srt1 == 0 )
										{
											Fld[1] = "0 None";
										}
										else
										{
											// A client name comes from reccln, and client 0 prints
											// as "0 None".
											Fld[1] = Srt1.ToString() + "  " +  MiddleMan.GetField(database, "reccln", "clnnme", Srt1.ToString(), "recnum");
										}
										ReportUtilities.Rpt_Usg_Str( database, "actrec*jobtyp", RptLns[2], Fld, ref RptHdrTmp, ref Pl, ref GlobalValues.RptHdr, PageObject.eRowType.BeforeGroup );
										tDetail = ReportUtilities.GetBottomDetailRows( RptLns[ 2 ] + GlobalValues.CrtLnf, RptHdrTmp, ref Nob );
										ReportUtilities.CodedReportMiracleWorker( RptLns[ 2 ], tDetail, mDrillDownController, ref Nob, "reccln.recnum", "actrec*jobtyp", "", "", false );
										Cln1 = -1;
									}
									Dtl_06010461( Pft3, ref GrsT1, ref GrsU1, ref TStax, ref GrsV1, ref ToLamt, ref ToRamt, ref SStax, ref GrsV2, ref Pft1, ref DataRowForDrillDown2, ref DataRowForDrillDown3, ref DataRowForDrillDown4 );
									GlobalValues.RepSel = SlsWhr;

									if( GrsT1 != 0 || GrsV1 != 0 || SStax != 0 )
									{
										Fld[1] = Pft3.ToString() + "  " + Merge[2];
										Fld[2] = MBString.Str_Fmt_Num( GrsT1 );
										Fld[3] = "";
										if( GrsV1 + SStax != 0 )
										{
											Fld[3] = MBString.Str_Fmt_Num( GrsT1 / ( GrsV1 + SStax ) * 100 );
										}
										Fld[4] = MBString.Str_Fmt_Num( GrsV1 );
										Fld[5] = MBString.Str_Fmt_Num( SStax );
										Fld[6] = MBString.Str_Fmt_Num( GrsV1 + SStax - GrsT1 );
										Fld[7] = "";
										if( GrsV1 + SStax != 0 )
										{
											Fld[7] = MBString.Str_Fmt_Num( ( GrsV1 + SStax - GrsT1 ) / ( GrsV1 + SStax ) * 100 );
										}
										ReportUtilities.Rpt_Usg_Str( database, "actrec*jobnme,actrec*jobcst,actrec*cstprc,actrec*cntbil,actrec*srvbil,actrec*grspft,actrec*pftprc", RptLns[3], Fld, ref RptHdrTmp, ref Pl, ref GlobalValues.RptHdr, "actrec*jobcst,actrec*cntbil,actrec*srvbil,actrec*grspft,actrec*cstprc,actrec*pftprc", DetailDrillDown );

										tDetail = ReportUtilities.GetBottomDetailRows( RptLns[ 3 ] + GlobalValues.CrtLnf, RptHdrTmp, ref Nob );
										Combined_Profit_Report_Drill_Down(RptLns, Pft3, DataRowForDrillDown2, DataRowForDrillDown3, DataRowForDrillDown4, Nob, tDetail);
									}
				
									Merge = new string[Merge.GetUpperBound( 0 ) + 1];
									i += 1;
				
									if ( i < lSortList.Count() )
									{
										Merge = MBString.ConvertToStringArray(lSortList[i]); 
										// The next row's client number is compared with Srt1 to
										// decide whether the client subtotal is written.
										Srt2 = MBString.Str_Num_Val( Merge[5]);
									}
									else
									{
										// After the last row, -1 closes the last client group.
										Srt2 = -1;
									}
									if( Srt2 != Srt1 )
									{
										ReportUtilities.Rpt_Wid_Orp( database, "4,5", RptLns, GlobalValues.RptHdr, ref RptHdrTmp, ref Pl );
										ReportUtilities.Rpt_Usg_Str( database, AllFld, RptLns[4], Fld, ref RptHdrTmp, ref Pl, ref GlobalValues.RptHdr );
										Fld[1] = "Client Totals";
										Fld[2] = MBString.Str_Fmt_Num( GrsU1 );
										Fld[3] = "";
										if( ToLamt + GrsV2 != 0 )
										{
											Fld[3] = MBString.Str_Fmt_Num( GrsU1 / ( ToLamt + GrsV2 ) * 100 );
										}
										Fld[4] = MBString.Str_Fmt_Num( ToLamt );
										Fld[5] = MBString.Str_Fmt_Num( GrsV2 );
										Fld[6] = MBString.Str_Fmt_Num( ToLamt + GrsV2 - GrsU1 );
										Fld[7] = "";
										if( ToLamt + GrsV2 != 0 )
										{
											Fld[7] = MBString.Str_Fmt_Num( ( ToLamt + GrsV2 - GrsU1 ) / ( ToLamt + GrsV2 ) * 100 );
										}
										ReportUtilities.Rpt_Usg_Str( database, "actrec*subttl,actrec*jobcst,actrec*cstprc,actrec*cntbil,actrec*srvbil,actrec*grspft,actrec*pftprc", RptLns[5], Fld, ref RptHdrTmp, ref Pl, ref GlobalValues.RptHdr, "actrec*jobcst,actrec*cntbil,actrec*srvbil,actrec*grspft,actrec*cstprc,actrec*pftprc", DataRowForDrillDown, PageObject.eRowType.Total );
										ReportUtilities.Rpt_Usg_Str( database, AllFld, RptLns[6], Fld, ref RptHdrTmp, ref Pl, ref GlobalValues.RptHdr );
										GrsU1 = 0;
										ToLamt = 0;
										GrsV2 = 0;
									}
								}
								break;
							case 4:
								//no level breakout
								Pft3 = MBString.Str_Num_Val( Merge[1] );
								// With no grouping, each outer pass handles exactly one job and
								// writes no headers or subtotals.
								Dtl_06010461( Pft3, ref GrsT1, ref GrsU1, ref TStax, ref GrsV1, ref ToLamt, ref ToRamt, ref SStax, ref GrsV2, ref Pft1, ref DataRowForDrillDown2, ref DataRowForDrillDown3, ref DataRowForDrillDown4 );
								GlobalValues.RepSel = SlsWhr;

								if( GrsT1 != 0 || GrsV1 != 0 || SStax != 0 )
								{
									Fld[1] = Pft3.ToString() + "  " + Merge[2];
									Fld[2] = MBString.Str_Fmt_Num( GrsT1 );
									Fld[3] = "";
									if( GrsV1 + SStax != 0 )
									{
										Fld[3] = MBString.Str_Fmt_Num( GrsT1 / ( GrsV1 + SStax ) * 100 );
									}
									Fld[4] = MBString.Str_Fmt_Num( GrsV1 );
									Fld[5] = MBString.Str_Fmt_Num( SStax );
									Fld[6] = MBString.Str_Fmt_Num( GrsV1 + SStax - GrsT1 );
									Fld[7] = "";
									if( GrsV1 + SStax != 0 )
									{
										Fld[7] = MBString.Str_Fmt_Num( ( GrsV1 + SStax - GrsT1 ) / ( GrsV1 + SStax ) * 100 );
									}
									ReportUtilities.Rpt_Usg_Str( database, "actrec*jobnme,actrec*jobcst,actrec*cstprc,actrec*cntbil,actrec*srvbil,actrec*grspft,actrec*pftprc", RptLns[3], Fld, ref RptHdrTmp, ref Pl, ref GlobalValues.RptHdr, "actrec*jobcst,actrec*cntbil,actrec*srvbil,actrec*grspft,actrec*cstprc,actrec*pftprc", DetailDrillDown );
									tDetail = ReportUtilities.GetBottomDetailRows( RptLns[ 3 ] + GlobalValues.CrtLnf, RptHdrTmp, ref Nob );
									Combined_Profit_Report_Drill_Down(RptLns, Pft3, DataRowForDrillDown2, DataRowForDrillDown3, DataRowForDrillDown4, Nob, tDetail);
								}
				
								Merge = new string[Merge.GetUpperBound( 0 ) + 1];
								// The cursor moves on by one here, since no inner loop advances it
								// in this mode.
								i += 1;
								break;
						}
					}
					// A stopped run skips both the grand total and the report end call, but the
					// restores below still run.
					if( !Stopped )
					{
						// The grand total is written only when at least one of its sums is
						// nonzero.
						if( TStax != 0 || ToRamt != 0 || Pft1 != 0 )
						{
							ReportUtilities.Rpt_Wid_Orp( database, "7,8", RptLns, GlobalValues.RptHdr, ref RptHdrTmp, ref Pl );
							ReportUtilities.Rpt_Usg_Str( database, AllFld, RptLns[7], Fld, ref RptHdrTmp, ref Pl, ref GlobalValues.RptHdr );
							// These fill the jobcst, cntbil, srvbil and grspft columns. For
							// example, cost 1000 with billed 900 + 300 gives a total profit of
							// 200.
							Fld[1] = MBString.Str_Fmt_Num( TStax );
							Fld[2] = MBString.Str_Fmt_Num( ToRamt );
							Fld[3] = MBString.Str_Fmt_Num( Pft1 );
							Fld[4] = MBString.Str_Fmt_Num( ToRamt + Pft1 - TStax );
							ReportUtilities.Rpt_Usg_Str( database, "actrec*jobcst,actrec*cntbil,actrec*srvbil,actrec*grspft", RptLns[8], Fld, ref RptHdrTmp, ref Pl, ref GlobalValues.RptHdr, PageObject.eRowType.AfterReport );
						}
						// The report is closed only on a run that was not stopped.
						ReportUtilities.Rpt_End_Rpt( database, ref RptHdrTmp );
					}
					// The saved data field slots are written back after a finished or stopped run.
					ReportObjects.DataField1[1] = Ofld1;
					ReportObjects.DataField2[1] = Ofld2;
					ReportObjects.DataField1[2] = Ofld3;
					ReportObjects.DataField2[2] = Ofld4;

					// RepSel gets back the text it held when the method started, removing the
					// period zero and grouping wording added here.
					GlobalValues.RepSel = SvRptRptSel;
				}
			}
			catch (CustomErrorException e)
			{
				// Custom errors are logged and thrown on without being wrapped.
				Sage.Diagnostics.Log.Exception(e);
				throw e;
			}
			catch (NoRecordsFoundException e)
			{
				// The no-records case from the empty query is logged and thrown on as is.
				Sage.Diagnostics.Log.Exception(e);
				throw e;
			}
			catch (Exception e)
			{
				Sage.Diagnostics.Log.Exception(e);
				// Any other exception is logged and replaced by a CustomErrorException whose
				// message names this report.
				throw new CustomErrorException("Error in Rpt06010461. " + e.Message);
			}
		}

		/// <summary>
		/// This overload takes only the layout lines.
		/// </summary>
		public static void Rpt06010471(string[] RptLns)
		{
			// It forwards to the two-argument Rpt06010471, passing null for the second argument.
			Rpt06010471(RptLns, null);
		}
		#endregion

	}
}
