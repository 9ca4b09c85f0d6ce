/*
 * Builds two printable drill-down reports: one lists receivable and service invoices grouped by
 * job or client with subtotals and totals, and one lists ledger balances for cash, receivables and
 * current liabilities and ends with a cash position line. Both methods first sum a tab offset from
 * the global report header, then print each line through Rpt_Usg_Str, which threads the output
 * text and tab offset by reference. Rows that can be drilled into are passed with their record key
 * to the drill-down helpers. After each DoEvents, a shared stop flag can cancel the run, and a
 * finished run ends with Rpt_End_Rpt.
 */
using System;
using System.Windows.Forms;
using ZalriRix.NumberUtilities;
using ZalriRix.ReportManager;
using ZalriRix.DB;
using ZalriRix.StringUtilities;
using ZalriRix.DateUtilities;
using ZalriRix.DrillDown;
using ZalriRix.PathUtilities;
using ZalriRix.PrintingUtilities;
using ZalriRix.FileUtilities;

namespace ZalriRix.Reporting 
{
    public class DrillDownReports
    {

        #region "VARIABLE DECLARATIONS"

        /// <summary>
        /// Static, so every call shares it and each report entry point overwrites it with its own
        /// controller argument, which may be null when the short overload is used.
        /// </summary>
        public static Controller mDrillDownController;
        /// <summary>
        /// Set only by Rpt70000103; it keeps that value after the call returns and is passed as the
        /// drill target for ledger rows.
        /// </summary>
        public static string mDrillReportRPF = "";

        #endregion

		#region "Methods"

		#region "Rpt_70000121"

        /// <summary>
        /// Prints the acrinv section unless serviceOnly is set and the srvinv section unless arOnly
        /// is set; passing both as true prints neither section and only ends the report. RptLns is
        /// a 1-based array of line templates indexed up to 13, so it needs at least 14 entries.
        /// </summary>
        public static void Rpt70000121( string[] RptLns, Controller drillDownController, bool serviceOnly, bool arOnly) 
		{

			// Field buffer handed to Rpt_Usg_Str; slots 1 to 6 are filled, 1-based, and slot 0 is
			// left unused.
			string[] InsHrd = new string[8];
			string mDrillDownRows = "";
			int mDrillDownStartingRow = 0;

			// The current group key; it starts at 0, so leading rows whose job number parses to 0
			// never trigger a group break and get no group header.
			decimal llJobNumVal = new decimal( 0 );
			string lcJobNme = "";
			// Per-group sums (Aron/Sron) reset at each group break, while the All sums run across
			// the whole section.
			decimal ldAronSub = new decimal( 0 );
			decimal ldAronAmt = new decimal( 0 );
			decimal ldAAllSub = new decimal( 0 );
			decimal ldAAllAmt = new decimal( 0 );
			string lcClnNme = "";
			decimal llClnNumVal = new decimal( 0 );
			decimal ldSronSub = new decimal( 0 );
			decimal ldSronAmt = new decimal( 0 );
			decimal ldSAllSub = new decimal( 0 );
			decimal ldSAllAmt = new decimal( 0 );
			string lcColLst = "";
			string lcSqlQry = "";
			int liFilStg = 0;
			int liRecNum = 0;
			int liSlcRte = 0;
			string lcFilStr = "";
			string lcTmsStr = "";
			int liAbsTab = 0;

			mDrillDownController = drillDownController;

			// Both copies start as the report header: lcTmsStr receives every printed line, and
			// lcFilStr is consumed by the loop below.
			lcTmsStr = ZalriRix.ReportManager.GlobalValues.RptHdr;
			lcFilStr = ZalriRix.ReportManager.GlobalValues.RptHdr;
			// Each pass takes a tab-delimited piece of the current header line, adds its numeric
			// value to liAbsTab, and drops the rest of that line, so the loop ends once every
			// header line is consumed.
			while( lcFilStr.Length > 0 ) 
			{
				liAbsTab = ( int ) ( ( decimal ) liAbsTab + ZalriRix.StringUtilities.MBString.Str_Num_Val( ZalriRix.StringUtilities.MBString.Str_Nxt_Str( 3,ref lcFilStr,"\t" ) ) );
				ZalriRix.StringUtilities.MBString.Str_Nxt_Str( 2,ref lcFilStr,ZalriRix.ReportManager.GlobalValues.CrtLnf );
			}

			if( ! serviceOnly ) 
			{
				lcColLst = "acrinv.jobnum,acrinv.recnum,acrinv.invnum,acrinv.duedte,acrinv.dscrpt,acrinv.invttl," +  
					"acrinv.invnet";
				// The ORDER BY on jobnum is what makes the group-break logic work; without it the
				// same job would appear in several groups with split subtotals.
				lcSqlQry = "Select " + lcColLst + " From acrinv Where " + ZalriRix.ReportManager.GlobalValues.RepWhr + " Order by acrinv.jobnum";
				var insFld = new string[8];
				var qryFld = new string[2];
				var qryBuf = new int[2];

				// insFld receives the columns 1-based in lcColLst order: [1] jobnum, [2] recnum,
				// [3] invnum, [4] duedte, [5] dscrpt, [6] invttl, [7] invnet. A nonzero liFilStg
				// means a row is loaded.
				liFilStg = CBFunctions.Dbs_Opn_Qry( 0, DataFunctions.GetDataPath() ,lcSqlQry,insFld ,ref lcColLst,ref liRecNum ,ref qryBuf ,ref qryFld ,ref liSlcRte  );

				while( liFilStg != 0 ) 
				{

					// DoEvents lets the UI handle a cancel request that sets PrintingStopLight; on
					// cancel the query is closed and the method returns without calling
					// Rpt_End_Rpt.
					System.Windows.Forms.Application.DoEvents();
					if( PrintingStopLight.IsRed ) 
					{
						liFilStg =  CBFunctions.Dbs_Cls_Qry( ref liRecNum,qryFld );
						return;
					}

					// Group break: when a job number differs from the previous one, the previous
					// job's subtotal is printed, or the section heading is printed when this is
					// the first group, and then the new job's header is printed.
					if( llJobNumVal != ZalriRix.StringUtilities.MBString.Str_Num_Val( insFld[ 1 ] ) ) 
					{
						if( llJobNumVal > 0 ) 
						{
							InsHrd[ 1 ] =  ldAronSub.ToString();
							InsHrd[ 2 ] =  ldAronAmt.ToString();
							ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str( "",RptLns[ 4],InsHrd, ref lcTmsStr ,ref liAbsTab ,ref ZalriRix.ReportManager.GlobalValues.RptHdr  );
							ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str( "acrinv*ttlttl,acrinv*ttlnet",RptLns[ 5],InsHrd, ref lcTmsStr ,ref liAbsTab ,ref ZalriRix.ReportManager.GlobalValues.RptHdr  );
						}
						else 
						{
							// The first group gets the section heading (template 9) framed by two
							// template 13 lines instead of a subtotal.
							ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str( "",RptLns[ 13],InsHrd, ref lcTmsStr ,ref liAbsTab ,ref ZalriRix.ReportManager.GlobalValues.RptHdr  );
							ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str( "",RptLns[ 9],InsHrd, ref lcTmsStr ,ref liAbsTab ,ref ZalriRix.ReportManager.GlobalValues.RptHdr  );
							ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str( "",RptLns[ 13],InsHrd, ref lcTmsStr ,ref liAbsTab ,ref ZalriRix.ReportManager.GlobalValues.RptHdr  );
						}

						// The job name is looked up in actrec by record number so the header reads
						// as, for example, "42  Main St Remodel".
						lcJobNme = ZalriRix.DB.CBFunctions.Dbs_Get_Fld( ZalriRix.DB.DataFunctions.GetDataPath(), "actrec", "jobnme", insFld[ 1 ], "recnum" );
						InsHrd[ 1 ] =  insFld[ 1 ] + "  " + lcJobNme;
						ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str( "actrec*name__",RptLns[ 1],InsHrd, ref lcTmsStr ,ref liAbsTab ,ref ZalriRix.ReportManager.GlobalValues.RptHdr  );
                        // The header row just printed is located at the bottom of lcTmsStr, and
                        // mDrillDownStartingRow is advanced by reference so the next drill-down
                        // row is found after it.
                        mDrillDownRows = ZalriRix.ReportManager.ReportUtilities.GetBottomDetailRows(RptLns[1] + ZalriRix.ReportManager.GlobalValues.CrtLnf, lcTmsStr, ref mDrillDownStartingRow);
						// The group header is keyed on actrec.recnum, so drilling from it targets
						// the job record rather than an invoice.
						ZalriRix.ReportManager.ReportUtilities.CodedReportMiracleWorker(RptLns[ 1],mDrillDownRows, mDrillDownController ,ref mDrillDownStartingRow, "actrec.recnum", "actrec*name__", "", "", false);
						llJobNumVal = ZalriRix.StringUtilities.MBString.Str_Num_Val( insFld[ 1 ] );
						// The sums are reset after the header so the new group starts empty; the
						// current row is added further down.
						ldAronSub = 0;
						ldAronAmt = 0;
					}

					// The detail buffer is shifted down one slot because column 1 (the group key)
					// is not printed on detail lines.
					InsHrd[ 1 ] =  insFld[ 2 ];
					InsHrd[ 2 ] =  insFld[ 3 ];
					InsHrd[ 3 ] =  insFld[ 4 ];
					InsHrd[ 4 ] =  insFld[ 5 ];
					InsHrd[ 5 ] =  insFld[ 6 ];
					InsHrd[ 6 ] =  insFld[ 7 ];
					ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str( "acrinv*recnum,acrinv*invnum,acrinv*duedte,acrinv*dscrpt,acrinv*invttl,acrinv*invnet",RptLns[ 3],InsHrd, ref lcTmsStr ,ref liAbsTab ,ref ZalriRix.ReportManager.GlobalValues.RptHdr  );
                    mDrillDownRows = ZalriRix.ReportManager.ReportUtilities.GetBottomDetailRows(RptLns[3] + ZalriRix.ReportManager.GlobalValues.CrtLnf, lcTmsStr, ref mDrillDownStartingRow);
					ZalriRix.ReportManager.ReportUtilities.CodedReportMiracleWorker(RptLns[ 3],mDrillDownRows, mDrillDownController ,ref mDrillDownStartingRow, "acrinv.recnum", "acrinv*recnum", "", "", false);

					// Example: two invoices for job 5 with invttl 100 and 50 leave ldAronSub at
					// 150, which is printed when job 6 starts or after the loop.
					ldAronSub = ldAronSub + ZalriRix.StringUtilities.MBString.Str_Num_Val( insFld[ 6 ] );
					ldAronAmt = ldAronAmt + ZalriRix.StringUtilities.MBString.Str_Num_Val( insFld[ 7 ] );

					ldAAllSub = ldAAllSub + ZalriRix.StringUtilities.MBString.Str_Num_Val( insFld[ 6 ] );
					ldAAllAmt = ldAAllAmt + ZalriRix.StringUtilities.MBString.Str_Num_Val( insFld[ 7 ] );
					liFilStg = ZalriRix.DB.CBFunctions.Dbs_Nxt_Qry( 0,insFld,  lcColLst, liRecNum, qryBuf,  qryFld);
				}
				liFilStg =  CBFunctions.Dbs_Cls_Qry( ref liRecNum,qryFld );

				// The last group never meets a group break inside the loop, so its subtotal is
				// flushed here; a group whose invttl values sum to exactly 0 gets no subtotal
				// line.
				if( ldAronSub != 0 ) 
				{
					InsHrd[ 1 ] =  ldAronSub.ToString();
					InsHrd[ 2 ] =  ldAronAmt.ToString();
					ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str( "",RptLns[ 4],InsHrd, ref lcTmsStr ,ref liAbsTab ,ref ZalriRix.ReportManager.GlobalValues.RptHdr  );
					ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str( "acrinv*ttlttl,acrinv*ttlnet",RptLns[ 5],InsHrd, ref lcTmsStr ,ref liAbsTab ,ref ZalriRix.ReportManager.GlobalValues.RptHdr  );
				}

				// The section total uses template 7 and then template 11, and it is skipped when
				// the grand invttl sum is 0.
				if( ldAAllSub != 0 ) 
				{
					InsHrd[ 1 ] =  ldAAllSub.ToString();
					InsHrd[ 2 ] =  ldAAllAmt.ToString();
					ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str( "",RptLns[ 7],InsHrd, ref lcTmsStr ,ref liAbsTab ,ref ZalriRix.ReportManager.GlobalValues.RptHdr  );
					ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str( "acrinv*ttlttl,acrinv*ttlnet",RptLns[ 11],InsHrd, ref lcTmsStr ,ref liAbsTab ,ref ZalriRix.ReportManager.GlobalValues.RptHdr  );
				}

			}

			if( ! arOnly )
			{
				// RepWhr is a shared global and is rewritten in place, so after a run that reaches
				// this point, any acrinv reference in the filter has become srvinv for later
				// callers too.
				ZalriRix.ReportManager.GlobalValues.RepWhr = ZalriRix.ReportManager.GlobalValues.RepWhr.Replace( "acrinv","srvinv" );
        
				lcColLst = "srvinv.clnnum,srvinv.recnum,srvinv.invnum,srvinv.duedte,srvinv.dscrpt,srvinv.invttl," +  
					"srvinv.invnet";
				// Ordered by clnnum so that each client's invoices arrive together for the same
				// group-break scheme as above.
				lcSqlQry = "Select " + lcColLst + " From srvinv Where " + ZalriRix.ReportManager.GlobalValues.RepWhr + " Order by srvinv.clnnum";
				var insFld = new string[8];
				var qryFld = new string[2];
				var qryBuf = new int[2];
				
				liFilStg = ZalriRix.DB.CBFunctions.Dbs_Opn_Qry( 0, ZalriRix.DB.DataFunctions.GetDataPath(), lcSqlQry,insFld , ref lcColLst,ref liRecNum , ref  qryBuf,ref  qryFld, ref  liSlcRte  );

				while( liFilStg != 0 ) 
				{

					System.Windows.Forms.Application.DoEvents();
					if( PrintingStopLight.IsRed ) 
					{
						liFilStg =  CBFunctions.Dbs_Cls_Qry( ref liRecNum,qryFld );
						return;
					}

					// Same group-break pattern keyed on client number, using template 10 as the
					// section heading and template 6 for the client subtotal.
					if( llClnNumVal != ZalriRix.StringUtilities.MBString.Str_Num_Val( insFld[ 1 ] ) ) 
					{
						if( llClnNumVal > 0 ) 
						{
							InsHrd[ 1 ] =  ldSronSub.ToString();
							InsHrd[ 2 ] =  ldSronAmt.ToString();
							ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str( "",RptLns[ 4],InsHrd, ref lcTmsStr ,ref liAbsTab ,ref ZalriRix.ReportManager.GlobalValues.RptHdr  );
							ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str( "srvinv*ttlttl,srvinv*ttlnet",RptLns[ 6],InsHrd, ref lcTmsStr ,ref liAbsTab ,ref ZalriRix.ReportManager.GlobalValues.RptHdr  );
						}
						else 
						{
							ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str( "",RptLns[ 13],InsHrd, ref lcTmsStr ,ref liAbsTab ,ref ZalriRix.ReportManager.GlobalValues.RptHdr  );
							ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str( "",RptLns[ 10],InsHrd, ref lcTmsStr ,ref liAbsTab ,ref ZalriRix.ReportManager.GlobalValues.RptHdr  );
							ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str( "",RptLns[ 13],InsHrd, ref lcTmsStr , ref liAbsTab ,ref ZalriRix.ReportManager.GlobalValues.RptHdr  );
						}

						// The client name comes from reccln by record number and is placed after
						// the client number in the header.
						lcClnNme = ZalriRix.DB.CBFunctions.Dbs_Get_Fld( ZalriRix.DB.DataFunctions.GetDataPath(), "reccln", "clnnme", insFld[ 1 ], "recnum" );
						InsHrd[ 1 ] =  insFld[ 1 ] + "  " + lcClnNme;
						ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str( "reccln*name__",RptLns[ 2],InsHrd, ref lcTmsStr , ref liAbsTab ,ref ZalriRix.ReportManager.GlobalValues.RptHdr  );
                        mDrillDownRows = ZalriRix.ReportManager.ReportUtilities.GetBottomDetailRows(RptLns[2] + ZalriRix.ReportManager.GlobalValues.CrtLnf, lcTmsStr, ref mDrillDownStartingRow);
						// Client headers drill into reccln.recnum.
						ZalriRix.ReportManager.ReportUtilities.CodedReportMiracleWorker(RptLns[ 2],mDrillDownRows, mDrillDownController ,ref mDrillDownStartingRow, "reccln.recnum", "reccln*name__", "", "", false);
						llClnNumVal = ZalriRix.StringUtilities.MBString.Str_Num_Val( insFld[ 1 ] );
						ldSronSub = 0;
						ldSronAmt = 0;

					}
				
					InsHrd[ 1 ] =  insFld[ 2 ];
					InsHrd[ 2 ] =  insFld[ 3 ];
					InsHrd[ 3 ] =  insFld[ 4 ];
					InsHrd[ 4 ] =  insFld[ 5 ];
					InsHrd[ 5 ] =  insFld[ 6 ];
					InsHrd[ 6 ] =  insFld[ 7 ];
					ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str( "acrinv*recnum,acrinv*invnum,acrinv*duedte,acrinv*dscrpt,acrinv*invttl,acrinv*invnet",RptLns[ 3],InsHrd, ref lcTmsStr , ref liAbsTab ,ref ZalriRix.ReportManager.GlobalValues.RptHdr  );
                    mDrillDownRows = ZalriRix.ReportManager.ReportUtilities.GetBottomDetailRows(RptLns[3] + ZalriRix.ReportManager.GlobalValues.CrtLnf, lcTmsStr, ref mDrillDownStartingRow);
					ZalriRix.ReportManager.ReportUtilities.CodedReportMiracleWorker(RptLns[ 3],mDrillDownRows, mDrillDownController ,ref mDrillDownStartingRow, "srvinv.recnum", "acrinv*recnum", "", "", false);

					ldSronSub = ldSronSub + ZalriRix.StringUtilities.MBString.Str_Num_Val( insFld[ 6 ] );
					ldSronAmt = ldSronAmt + ZalriRix.StringUtilities.MBString.Str_Num_Val( insFld[ 7 ] );

					ldSAllSub = ldSAllSub + ZalriRix.StringUtilities.MBString.Str_Num_Val( insFld[ 6 ] );
					ldSAllAmt = ldSAllAmt + ZalriRix.StringUtilities.MBString.Str_Num_Val( insFld[ 7 ] );

					liFilStg = ZalriRix.DB.CBFunctions.Dbs_Nxt_Qry( 0,insFld,  lcColLst, liRecNum, qryBuf,  qryFld);
				}
				liFilStg =  CBFunctions.Dbs_Cls_Qry( ref liRecNum,qryFld );

				// Flushes the last client's subtotal, mirroring the receivable section.
				if( ldSronSub != 0 ) 
				{
					InsHrd[ 1 ] =  ldSronSub.ToString();
					InsHrd[ 2 ] =  ldSronAmt.ToString();
					ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str( "",RptLns[ 4],InsHrd, ref lcTmsStr , ref liAbsTab ,ref ZalriRix.ReportManager.GlobalValues.RptHdr  );
					ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str( "srvinv*ttlttl,srvinv*ttlnet",RptLns[ 6],InsHrd, ref lcTmsStr , ref liAbsTab ,ref ZalriRix.ReportManager.GlobalValues.RptHdr  );
				}

				// The service section total uses template 12 where the receivable section uses
				// template 11.
				if( ldSAllSub != 0 ) 
				{
					InsHrd[ 1 ] =  ldSAllSub.ToString();
					InsHrd[ 2 ] =  ldSAllAmt.ToString();
					ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str( "",RptLns[ 7],InsHrd, ref lcTmsStr , ref liAbsTab ,ref ZalriRix.ReportManager.GlobalValues.RptHdr  );
					ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str( "srvinv*ttlttl,srvinv*ttlnet",RptLns[ 12],InsHrd, ref lcTmsStr , ref liAbsTab ,ref ZalriRix.ReportManager.GlobalValues.RptHdr  );
				}
			}

			// The combined total appears only when both sections produced a nonzero invttl sum.
			// Example: receivables 1500 and services 700 print 2200, while services of 0 print no
			// combined line.
			if( ldAAllSub != 0 && ldSAllSub != 0 ) 
			{
				InsHrd[ 1 ] =  Convert.ToString( ldAAllSub + ldSAllSub );
				InsHrd[ 2 ] =  Convert.ToString( ldAAllAmt + ldSAllAmt );
				ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str( "",RptLns[ 13],InsHrd, ref lcTmsStr , ref liAbsTab ,ref ZalriRix.ReportManager.GlobalValues.RptHdr  );
				ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str( "",RptLns[ 7],InsHrd, ref lcTmsStr , ref liAbsTab ,ref ZalriRix.ReportManager.GlobalValues.RptHdr  );
				ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str( "acrinv*ttlttl,acrinv*ttlnet",RptLns[ 8],InsHrd, ref lcTmsStr , ref liAbsTab ,ref ZalriRix.ReportManager.GlobalValues.RptHdr  );

			}

			ZalriRix.ReportManager.ReportUtilities.Rpt_End_Rpt( ref lcTmsStr );
		}

        /// <summary>
        /// Convenience overload for callers with no drill-down controller; it stores null into the
        /// shared controller field.
        /// </summary>
        public static void Rpt70000121(string[] RptLns, bool serviceOnly, bool arOnly)
		{
            DrillDownReports.Rpt70000121(RptLns, null, serviceOnly, arOnly);
		}

		#endregion

		#region "Rpt_70000103"

        /// <summary>
        /// Before printing it validates the filter fields, and it stops early by raising the shared
        /// stop flag if they are invalid. It then loops over account types, printing each nonzero
        /// account, a total per type, and running cash figures.
        /// </summary>
        public static void Rpt70000103(string[] RptLns, Controller drillDownController)
		{
			string mDrillDownRows = string.Empty;
			int mDrillDownStartingRow = 0;
			string lcColLst = string.Empty;
			string lcSqlQry = string.Empty;
			int liFilStg = 0;
			int liRecNum = 0;
			int liSlcRte = 0;
			string lcFilStr = string.Empty;
			string lcTmsStr = string.Empty;
			int liAbsTab = 0;
			string lcQryWhr = string.Empty;
			string lcCalc = string.Empty;
			string lcWhrFld = string.Empty;
			string lcAllFlds = string.Empty;
			bool llFldsOk = false;
			decimal dQryAmt = 0.00m;

			mDrillDownController = drillDownController;
			// Report that will be drilled to
			mDrillReportRPF = "02040021.RPF";
			// CHECK IF CALLED BY FILTERED REPORT/SCREEN
			lcAllFlds = GlobalValues.AllFld;
			// The ledger fields this report reads are added to the current filter fields and then
			// checked together with the calculated and WHERE fields.
			lcAllFlds = lcAllFlds + ",lgract.acttyp,lgract.recnum,lgract.lngnme,lgract.endbal";
			lcCalc = StandardReports.Rpt_Fld_Clc();
			lcWhrFld = StandardReports.Rpt_Whr_Fld();
			lcAllFlds = lcAllFlds + lcCalc + lcWhrFld;
			// Rpt_Chk_Scr signals an invalid field list by returning -1; any other value counts as
			// valid.
			llFldsOk = ( StandardReports.Rpt_Chk_Scr( ref lcAllFlds ) == -1 ) ? false : true; // CHECK IF VALID FILTER FIELDS ARE USED
			if ( ! llFldsOk )
			{
				// Setting the shared flag here means the caller and any loop polling
				// PrintingStopLight see this run as cancelled.
				PrintingStopLight.IsRed = true; // CANCEL IF THERE ARE ERRORS IN FILTER
				return ;
			}

            // NOW DROP THROUGH"
            var dAmt = new decimal[18];
			ZalriRix.ReportManager.GlobalValues.RepSel = "";
            // insLyr slot 1 holds the label and slot 2 the formatted amount for each printed line;
            // qryFld slot 1 holds the type heading.
            var insLyr = new string[21];
            var qryFld = new string[2];
			// ADD TAB TO SKIP INDENT OF TOP LEFT COLUMN
			lcFilStr = lcTmsStr = ZalriRix.ReportManager.GlobalValues.RptHdr;
			// Same header tab-offset summing as in Rpt70000121.
			while( lcFilStr.Length > 0 ) 
			{
				liAbsTab = ( int ) ( ( decimal ) liAbsTab + ZalriRix.StringUtilities.MBString.Str_Num_Val( ZalriRix.StringUtilities.MBString.Str_Nxt_Str( 3,ref lcFilStr,"\t" ) ) );
				ZalriRix.StringUtilities.MBString.Str_Nxt_Str( 2,ref lcFilStr,ZalriRix.ReportManager.GlobalValues.CrtLnf );
			}
            int i;
			// LOOK FOR ACCT TYPES: CASH=1; RECV=2; CURRENT LIABILITIES=7
			for( i = 1; i <= 17; i ++ ) 
			{
				System.Windows.Forms.Application.DoEvents();
				if( PrintingStopLight.IsRed ) 
				{
					return ;
				}
				// Only account types 1, 2 and 7 are queried; the other iterations only poll for
				// cancellation.
				if( ( i == 1 ) || ( i == 2 ) || ( i == 7 ) ) 
				{
					// FILTER FOR ACCT TYPE
					lcColLst = "recnum,lngnme,endbal";
					if ( i == 2 )
					{
						// Receivables are narrowed to the two ledger accounts held in LgrDed[1]
						// and LgrDed[2], whereas cash and liabilities include every account of
						// their type.
						lcSqlQry = "Select " +lcColLst + " From lgract Where acttyp = " + i + " And (recnum = " + GlobalValues.LgrDed[1] + " Or recnum = " + GlobalValues.LgrDed[2] + ") Order BY recnum";
					}
					else
					{
						lcSqlQry = "Select " +lcColLst + " From lgract Where acttyp = " + i + " Order BY recnum";
					}
					string strAcctType = string.Empty;

					switch( i ) 
					{
						case 1:
							strAcctType = "Cash";
							break;
						case 2:
							strAcctType = "Receivables";
							break;
						case 7:
							strAcctType = "Current Liabilities";
							break;
					}

                    var insFld = new string[4];
                    var qryBuf = new int[2];
                    var qryLyr = new string[2];

					qryFld[1] = strAcctType; // HEADER DESCRIPTION
					
					// insFld receives recnum, lngnme and endbal in slots 1 to 3.
					liFilStg = ZalriRix.DB.CBFunctions.Dbs_Opn_Qry(0, ZalriRix.DB.DataFunctions.GetDataPath(), lcSqlQry, insFld, ref lcColLst, ref liRecNum, ref qryBuf, ref qryLyr, ref liSlcRte);
					bool showAccountHeader = false; // HEADER ROW
					while( liFilStg != 0 ) 
					{

						System.Windows.Forms.Application.DoEvents();
						if( PrintingStopLight.IsRed ) 
						{
							return ;
						}

						insLyr[ 1 ] =  insFld[ 1 ].Trim() + "   " + insFld[ 2 ];
						dQryAmt = ZalriRix.StringUtilities.MBString.Str_Num_Val( insFld[ 3 ] );
						// Every row's balance is added to the type total, including zero balances,
						// which add nothing.
						dAmt[ i ] = dAmt[ i ] + dQryAmt; // GRAND TOTAL
						insLyr[ 2 ] =  ZalriRix.StringUtilities.MBString.Str_Fmt_Cur( dQryAmt );

						// PUT IN QUERY VALUES
						if ( Math.Abs((double) dQryAmt) > 0 )
						{
							// The type heading (templates 1 and 8) is printed once, just before
							// the first nonzero account of that type.
							if ( ! showAccountHeader ) // SHOW HEADER ROW?
							{
								ZalriRix.ReportManager.ReportUtilities.Rpt_Wid_Orp( "1,8,2", RptLns, ZalriRix.ReportManager.GlobalValues.RptHdr, ref lcTmsStr, ref liAbsTab);
								ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str( "lgract*acttyp",RptLns[ 1],qryFld,  ref lcTmsStr ,ref liAbsTab ,ref ZalriRix.ReportManager.GlobalValues.RptHdr  );
								ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str( "",RptLns[ 8],qryFld,  ref lcTmsStr ,ref liAbsTab ,ref ZalriRix.ReportManager.GlobalValues.RptHdr  );
								showAccountHeader = true;
							}

							ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str( "lgract*actnme,lgract*amount",RptLns[ 2],insLyr, ref lcTmsStr ,ref liAbsTab ,ref ZalriRix.ReportManager.GlobalValues.RptHdr  );
						    mDrillDownRows = ZalriRix.ReportManager.ReportUtilities.GetBottomDetailRows(RptLns[ 2] + ZalriRix.ReportManager.GlobalValues.CrtLnf, lcTmsStr, ref mDrillDownStartingRow);
							// Drilling into an account row opens the report named in
							// mDrillReportRPF, filtered to periods 1 to 12 of that account's
							// record number.
							lcQryWhr = "lgrtrn.actprd Between 1 And 12 And lgract.recnum = " + insFld[ 1 ].Trim();
							ZalriRix.ReportManager.ReportUtilities.CodedReportMiracleWorker(RptLns[ 2],mDrillDownRows, mDrillDownController, ref mDrillDownStartingRow, "", "lgract*actnme", mDrillReportRPF, lcQryWhr , false);
						}

						liFilStg = ZalriRix.DB.CBFunctions.Dbs_Nxt_Qry( 0,insFld,  lcColLst, liRecNum, qryBuf,  qryLyr);
					}
					liFilStg =  CBFunctions.Dbs_Cls_Qry( ref liRecNum,qryLyr );
					// The type total line is printed only when the summed balance is nonzero.
					insLyr[1] = "Total " + strAcctType + ":";
					insLyr[2] = ZalriRix.StringUtilities.MBString.Str_Fmt_Cur( dAmt[ i ] );
					if ( Math.Abs((double) dAmt[ i ]) > 0 )
					{
						ZalriRix.ReportManager.ReportUtilities.Rpt_Wid_Orp( "3,4", RptLns, ZalriRix.ReportManager.GlobalValues.RptHdr, ref lcTmsStr, ref liAbsTab);
						ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str( "",RptLns[ 3],qryFld,  ref lcTmsStr ,ref liAbsTab ,ref ZalriRix.ReportManager.GlobalValues.RptHdr  );
						ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str( "lgract*ttlnme,lgract*ttlamt",RptLns[ 4],insLyr,  ref lcTmsStr ,ref liAbsTab ,ref ZalriRix.ReportManager.GlobalValues.RptHdr  );
					}
					// This runs after each queried type. Case 2 prints the cash plus receivables
					// line even when it is zero. Case 7 prints the cash position, cash plus
					// receivables minus liabilities; for example 1000 + 500 - 300 prints 1200. The
					// default case handles type 1 and adds a spacer only after a nonzero cash
					// total.
					switch( i ) 
					{
						case 2:
							insLyr[1] = "Total Cash + Receivables:";
							insLyr[ 2] = ZalriRix.StringUtilities.MBString.Str_Fmt_Cur( dAmt[ 1 ] + dAmt[ 2 ] );
							ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str( "",RptLns[ 8],insLyr,  ref lcTmsStr ,ref liAbsTab ,ref ZalriRix.ReportManager.GlobalValues.RptHdr  );
							ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str( "lgract*ttlnme,lgract*ttlamt",RptLns[ 7],insLyr,  ref lcTmsStr ,ref liAbsTab ,ref ZalriRix.ReportManager.GlobalValues.RptHdr  );
							ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str( "",RptLns[ 8],insLyr,  ref lcTmsStr ,ref liAbsTab ,ref ZalriRix.ReportManager.GlobalValues.RptHdr  );
							break;
						case 7:
							insLyr[1] = "Cash Position:";
							insLyr[2] = ZalriRix.StringUtilities.MBString.Str_Fmt_Cur( dAmt[ 1 ] + dAmt[ 2 ] - dAmt[ 7 ] );
							ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str( "",RptLns[ 8],insLyr,  ref lcTmsStr ,ref liAbsTab ,ref ZalriRix.ReportManager.GlobalValues.RptHdr  );
							ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str( "lgract*ttlnme,lgract*ttlamt",RptLns[ 7],insLyr,  ref lcTmsStr ,ref liAbsTab ,ref ZalriRix.ReportManager.GlobalValues.RptHdr  );
							break;
						default:
							if ( dAmt[ i ] != 0 )
							{
								ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str( "",RptLns[ 8],insLyr,  ref lcTmsStr ,ref liAbsTab ,ref ZalriRix.ReportManager.GlobalValues.RptHdr  );
							}
							break;
					}
				}
			}
			// Reached only when no cancellation occurred; the cancel paths above return without
			// ending the report.
			ZalriRix.ReportManager.ReportUtilities.Rpt_End_Rpt( ref lcTmsStr );
		}

		#endregion

		#endregion

    }
}
