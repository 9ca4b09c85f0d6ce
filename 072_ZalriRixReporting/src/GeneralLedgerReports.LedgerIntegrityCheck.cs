/*
 * Builds a general-ledger integrity report by running six queries in turn and writing a detail
 * line, with drill-down on lgrtrn.recnum, for each problem found. The first query groups ledger
 * lines by record number and reports groups whose debit and credit totals differ. The next three
 * list transactions that have a line posted with subaccount 0 to the accounts held in
 * GlobalValues.LgrDed[6], [1] and [2]. The last two walk lgrtrn sorted first by record number and
 * then by lgrrec, and report adjacent rows that share the key. Each section prints its heading
 * only on its first hit, and all output flows through the shared GlobalValues.RptHdr, strRpt_Cln
 * and intTmpRpt; if no section finds anything, the method raises an error whose message says every
 * check passed.
 */
using System;
using System.Windows.Forms;
using ZalriRix.DB;
using ZalriRix.DrillDown;
using ZalriRix.ReportManager;
using ZalriRix.StringUtilities;
using SB = ZalriRix.PrintingUtilities.PrintingStopLight;


namespace ZalriRix.Reporting
{
	public partial class GeneralLedgerReports
	{
		/// <summary>
		/// Forwards to the two-argument Rpt01060023, passing null as the drill-down controller.
		/// </summary>
		public static void Rpt01060023(string[] RptLns)
		{
			Reporting.GeneralLedgerReports.Rpt01060023(RptLns, null);
		}

		public static void Rpt01060031(string[] RptLns, ZalriRix.DrillDown.Controller drillDownController)
		{
			// Set on the first debit/credit mismatch so that headings RptLns[1] and [2] are
			// written once, ahead of the first mismatch detail line.
			bool cbCR = false;

			string strRpt_Cln = string.Empty, strRpt_Hdr = string.Empty, strRpt_Prf = string.Empty;
			string strChkScr = string.Empty, strFilds = string.Empty, strSList = string.Empty;
			string strTrnNum = string.Empty, strLedgerStatus = string.Empty;
			string[] strParse = new string[6];

			int intTmpRpt = 0, intParcou = 0, intErrVal = 0, intRet = 0;

			decimal decTmpGrpTtlDbt = 0, decTmpGrpTtlCrd = 0;
			decimal decRecnum = 0, decNxtRecnum = 0, decLgrrec = 0;
			decimal decLinkNum = 0, decNxtLinkNum = 0;
			// Each flag records that its section has printed its heading. Later sections test the
			// earlier flags to decide whether to write RptLns[4] before their own heading, and
			// each flag keeps its own heading from repeating.
			bool isDebitCreditMisMatched = false, isSubRec = false, isPayRec = false, isJob = false;
			bool isDupRec = false, isDupLink = false;
			// Set whenever a section finds something to report; at the end it decides between
			// closing the report and raising the all-clear error.
			bool isSummaryCnt = false;

			//Detail Bottom Variables
			int intCount = 0;
			string rtnDetail = string.Empty;
			//End Detail Bottom Variables
			mDrillDownController = drillDownController;

			try
			{
				// Rpt_Chk_Scr takes this field list by reference; a result of -1 turns the stop
				// light red and returns before any query is opened.
				strChkScr = "lgtnln.dbtamt,lgtnln.crdamt,lgrtrn.trnnum,lgrtrn.recnum,lgrtrn.status,lgrtrn.lgrrec";

				if (StandardReports.Rpt_Chk_Scr(ref strChkScr) == -1)
				{
					// Set 'Stop Light'
					SB.IsRed = true;
					return;
				}

				// Three copies of the global header: strRpt_Cln goes by reference to every report
				// writer, strRpt_Prf is the prefix each later section rebuilds its heading from,
				// and strRpt_Hdr is consumed by the loop below.
				strRpt_Cln = GlobalValues.RptHdr;
				strRpt_Hdr = GlobalValues.RptHdr;
				strRpt_Prf = GlobalValues.RptHdr;

				// Adds into intTmpRpt the numeric value of the tab-delimited piece that
				// Str_Nxt_Str returns for 3, then skips to the next line break. The loop ends only
				// when the copy is empty, so each pass must consume text. intTmpRpt is then passed
				// by reference to every Rpt_Usg_Str call.
				while (strRpt_Hdr != "")
				{
					intTmpRpt = (int)(intTmpRpt + MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref strRpt_Hdr, "\t")));
					MBString.Str_Nxt_Str(2, ref strRpt_Hdr, GlobalValues.CrtLnf);
				}

				strFilds = "lgtnln.dbtamt,lgtnln.crdamt,lgrtrn.trnnum,";
				strFilds = strFilds + "lgrtrn.recnum,lgrtrn.lgrrec"; 

				// Rows come back sorted by lgrtrn.recnum. The grouping loop below depends on this
				// order: all lines of one record must arrive together for their totals to be
				// summed in one pass.
				strSList = "Select " + strFilds + " from lgtnln,lgrtrn,lgtnln " + "inner join lgrtrn" + " on lgtnln.recnum = lgrtrn.recnum" + " Order By lgrtrn.recnum";

				// Results land in qryItems by position starting at index 1, so each array has one
				// slot more than there are fields. Here qryItems[1..5] are dbtamt, crdamt, trnnum,
				// recnum and lgrrec.
				string[] qryItems = new string[6];
				string[] qryWhere = new string[3];
				int[] whereSubs = new int[3];

				// A zero result means no row was read, so an empty result set skips the loop
				// entirely.
				intRet = CBFunctions.Dbs_Opn_Qry(0, DataFunctions.GetDataPath(), strSList, 
				                                qryItems, ref strFilds, ref intParcou, 
				                                ref whereSubs, ref qryWhere, ref intErrVal);

				// Each pass handles one recnum group. The row the inner loop stopped on is already
				// loaded in qryItems and starts the next group, so no fetch happens at the top.
				while(intRet != 0)
				{
					//Set up and flush system event queues.
					Application.DoEvents();

					//See if panic button was pressed.
				    if (SB.IsRed) 
					{
						// Close Files
						CBFunctions.Dbs_Cls_Qry(ref intParcou, qryWhere);
						
						// The open query is closed before leaving, and the shared header is
						// cleared, so a cancelled run leaves no heading behind for the next
						// report.
						GlobalValues.RptHdr = "";
						return;			// Get outta here!!!
					}

					decTmpGrpTtlDbt = (decimal)0;
					decTmpGrpTtlCrd = (decimal)0;

					// The record number, link value and transaction number come from the group's
					// first row; the detail line shows these even if later rows in the group carry
					// different values.
					decRecnum = MBString.Str_Num_Val(qryItems[4]);
					decLgrrec = MBString.Str_Num_Val(qryItems[5]);
					strTrnNum = qryItems[3];
					decNxtRecnum = decRecnum;

					// Adds each row's amounts, then reads ahead. When the rows run out, the next
					// record number is set to -1, which ends the group. A row with a different
					// recnum also ends the group and stays loaded for the next pass.
					while (decRecnum == decNxtRecnum)
					{
					    decTmpGrpTtlDbt += MBString.Str_Num_Val(qryItems[1]);
					    decTmpGrpTtlCrd += MBString.Str_Num_Val(qryItems[2]);

						intRet = CBFunctions.Dbs_Nxt_Qry(0, qryItems, strFilds, intParcou, whereSubs, qryWhere);

						if(intRet == 0)
						{
						    decNxtRecnum = (decimal)(-1);
						} 
						else
						{
							decNxtRecnum = MBString.Str_Num_Val(qryItems[4]);
						}
					}

					// Differences of up to .004 count as balanced. For example, totals of 100.00
					// and 100.004 pass, while 100.00 and 99.99 differ by .01 and are reported.
					if((Math.Abs((double)decTmpGrpTtlDbt - (double)decTmpGrpTtlCrd)) > (double).004)  // not zero
					{
						isDebitCreditMisMatched = true;
						if (cbCR == false)
						{
							cbCR = true;
							ReportUtilities.Rpt_Usg_Str("", RptLns[1], strParse, ref strRpt_Cln, ref intTmpRpt, ref GlobalValues.RptHdr);
							ReportUtilities.Rpt_Usg_Str("", RptLns[2], strParse, ref strRpt_Cln, ref intTmpRpt, ref GlobalValues.RptHdr);
						}

						isSummaryCnt = true;
						// The five slots line up with the five names in the field list of the
						// Rpt_Usg_Str call below: recnum, lgrrec, trnnum, debit total and credit
						// total.
						strParse[1] = decRecnum.ToString();
						strParse[2] = decLgrrec.ToString();
						strParse[3] = strTrnNum;
						strParse[4] = MBString.Str_Fmt_Num(decTmpGrpTtlDbt, 0);
						strParse[5] = MBString.Str_Fmt_Num(decTmpGrpTtlCrd, 0);

						//Detail Bottom---
						ReportUtilities.Rpt_Usg_Str("lgrtrn*recnum,lgrtrn*lgrrec,lgrtrn*trnnum,lgrtrn*ttldbt,lgrtrn*ttlcrd", RptLns[3],strParse, ref strRpt_Cln, ref intTmpRpt, ref GlobalValues.RptHdr);
						// The just-written detail line is fetched back with GetBottomDetailRows
						// and handed, with the drill-down controller and the lgrtrn.recnum key, to
						// CodedReportMiracleWorker. intCount is threaded by reference through
						// these calls in every section.
						rtnDetail = ReportUtilities.GetBottomDetailRows(RptLns[3] + GlobalValues.CrtLnf, strRpt_Cln, ref intCount);
						ReportUtilities.CodedReportMiracleWorker(RptLns[3],  rtnDetail, mDrillDownController, ref intCount, "lgrtrn.recnum", "lgrtrn*recnum", "", "", false);
						//Detail Bottom---
					}
				}
				
				//Close File
				CBFunctions.Dbs_Cls_Qry(ref intParcou, qryWhere);

				// Lists each transaction that has a line posted to the account in
				// GlobalValues.LgrDed[6] with subaccount 0. Every returned row is reported, with
				// no grouping.
				strFilds = "lgrtrn.recnum,lgrtrn.status,lgrtrn.lgrrec";

				strSList = "Select " + strFilds + " from lgtnln,lgrtrn,lgtnln " + "inner join lgrtrn" + " on lgtnln.recnum = lgrtrn.recnum" + " where lgtnln.lgract = " + GlobalValues.LgrDed[6] + " And " + "lgtnln.subact = 0" ;

				// New arrays sized for three fields: qryItems[1..3] are recnum, status and lgrrec.
				qryItems = new string[4];
				qryWhere = new string[3];
				whereSubs = new int[3];	

				intRet = CBFunctions.Dbs_Opn_Qry(0, DataFunctions.GetDataPath(), strSList,
				                                qryItems, ref strFilds, ref intParcou,
				                                ref whereSubs, ref qryWhere, ref intErrVal);

				while (intRet != 0)
				{
					//Set up and flush system event queues.
					Application.DoEvents();

					//See if panic button was pressed.
				    if (SB.IsRed)
					{
						// Close Files
						CBFunctions.Dbs_Cls_Qry(ref intParcou, qryWhere);
						
						GlobalValues.RptHdr = "";
						return;			// Get outta here!!!
					}
					// In this section any row at all counts as a finding.
					isSummaryCnt = true;

					//Determine if a Job Sub Account exists for each record.
					if (!isSubRec)
					{
					    // RptLns[4] is written only when the mismatch section has already printed,
					    // so whichever section prints first starts without it.
					    if (isDebitCreditMisMatched)
					    {
					        ReportUtilities.Rpt_Usg_Str("", RptLns[4], strParse, ref strRpt_Cln, ref intTmpRpt, ref GlobalValues.RptHdr);
					    }
					    // The heading is rebuilt from the saved prefix plus RptLns[5] and
					    // RptLns[6], then passed to Rpt_Wid_Orp with line numbers 5, 6 and 7. The
					    // two heading lines are written explicitly only when strRpt_Cln's length
					    // afterward differs from the new header's length.
					    GlobalValues.RptHdr = strRpt_Prf + RptLns[5] + GlobalValues.CrtLnf + RptLns[6] + GlobalValues.CrtLnf;
						ReportUtilities.Rpt_Wid_Orp("5,6,7", RptLns, GlobalValues.RptHdr, ref strRpt_Cln, ref intTmpRpt);
					    if (strRpt_Cln.Length != GlobalValues.RptHdr.Length)
					    {
						   ReportUtilities.Rpt_Usg_Str("", RptLns[5], strParse, ref strRpt_Cln, ref intTmpRpt, ref GlobalValues.RptHdr);
						   ReportUtilities.Rpt_Usg_Str("", RptLns[6], strParse, ref strRpt_Cln, ref intTmpRpt, ref GlobalValues.RptHdr);
					    }
					    isSubRec = true;
		  			}

					// strParse[1..3] take recnum, lgrrec and the status label. Slots 4 and 5 still
					// hold values from earlier rows, but the field list for RptLns[7] names only
					// three fields.
					strParse[1] = MBString.Str_Num_Val(qryItems[1]).ToString();
					strParse[2] = MBString.Str_Num_Val(qryItems[3]).ToString();
					strLedgerStatus = qryItems[2];
					// Unknown codes come back as an empty label rather than failing.
					strLedgerStatus = GetLedgerStatus(strLedgerStatus);
					strParse[3] = strLedgerStatus;

					//Detail Bottom-----
					ReportUtilities.Rpt_Usg_Str("lgrtrn*recnum,lgrtrn*lgrrec,lgrtrn*status", RptLns[7],strParse, ref strRpt_Cln, ref intTmpRpt, ref GlobalValues.RptHdr);
					rtnDetail = ReportUtilities.GetBottomDetailRows(RptLns[7] + GlobalValues.CrtLnf, strRpt_Cln, ref intCount);
					ReportUtilities.CodedReportMiracleWorker(RptLns[7],  rtnDetail, mDrillDownController, ref intCount, "lgrtrn.recnum", "lgrtrn*recnum", "", "", false);
					//Detail Bottom-----

					intRet = CBFunctions.Dbs_Nxt_Qry(0,qryItems,strFilds,intParcou, whereSubs, qryWhere);
				}
					
				//Close File.
				CBFunctions.Dbs_Cls_Qry(ref intParcou, qryWhere);

				strFilds = "lgrtrn.recnum,lgrtrn.status,lgrtrn.lgrrec";

				// Same check as the previous section, but for the account in
				// GlobalValues.LgrDed[1]; its heading uses RptLns[8] with the shared column line
				// RptLns[6].
				strSList = "Select " + strFilds + " from lgtnln,lgrtrn,lgtnln " + "inner join lgrtrn" + " on lgtnln.recnum = lgrtrn.recnum" + " where lgtnln.lgract = " + GlobalValues.LgrDed[1] + " And " + "lgtnln.subact = 0";
				
				qryItems = new string[4];
				qryWhere = new string[3];
				whereSubs = new int[3];	
				
				//Determine if a Vendor Sub Account exists for each record.
				intRet = CBFunctions.Dbs_Opn_Qry(0, DataFunctions.GetDataPath(),
				                                strSList, qryItems, ref strFilds, ref intParcou, 
				                                ref whereSubs, ref qryWhere, ref intErrVal);

				while (intRet != 0)
				{
					//Set up and flush system event queues.
					Application.DoEvents();

					//See if panic button was pressed.
					if (SB.IsRed)
					{
						// Close Files
						CBFunctions.Dbs_Cls_Qry(ref intParcou, qryWhere);
						
						GlobalValues.RptHdr = "";
						return;			// Get outta here!!!
					}
					isSummaryCnt = true;
					
					if (!isPayRec)
					{
					    // The separator is needed if either of the two earlier sections has
					    // printed.
					    if (isDebitCreditMisMatched || isSubRec)
					    {
					        ReportUtilities.Rpt_Usg_Str("", RptLns[4], strParse, ref strRpt_Cln, ref intTmpRpt, ref GlobalValues.RptHdr);
					    }
					    GlobalValues.RptHdr = strRpt_Prf + RptLns[8] + GlobalValues.CrtLnf + RptLns[6] + GlobalValues.CrtLnf;
						ReportUtilities.Rpt_Wid_Orp("8,6,7", RptLns, GlobalValues.RptHdr, ref strRpt_Cln, ref intTmpRpt);

					    if (strRpt_Cln.Length != GlobalValues.RptHdr.Length)
					    {
							ReportUtilities.Rpt_Usg_Str("", RptLns[8], strParse, ref strRpt_Cln, ref intTmpRpt, ref GlobalValues.RptHdr);
							ReportUtilities.Rpt_Usg_Str("", RptLns[6], strParse, ref strRpt_Cln, ref intTmpRpt, ref GlobalValues.RptHdr);
					    }
					    isPayRec = true;
					}
					

					strParse[1] = MBString.Str_Num_Val(qryItems[1]).ToString();
					strParse[2] = MBString.Str_Num_Val(qryItems[3]).ToString();
					strLedgerStatus = qryItems[2];
					strLedgerStatus = GetLedgerStatus(strLedgerStatus);
					strParse[3] = strLedgerStatus;

					//Detail Bottom------
					ReportUtilities.Rpt_Usg_Str("lgrtrn*recnum,lgrtrn*lgrrec,lgrtrn*status", RptLns[7], strParse, ref strRpt_Cln, ref intTmpRpt, ref GlobalValues.RptHdr);
					rtnDetail = ReportUtilities.GetBottomDetailRows(RptLns[7] + GlobalValues.CrtLnf, strRpt_Cln, ref intCount);
					ReportUtilities.CodedReportMiracleWorker(RptLns[7],  rtnDetail, mDrillDownController, ref intCount, "lgrtrn.recnum", "lgrtrn*recnum", "", "", false);
					//Detail Bottom------

					intRet = CBFunctions.Dbs_Nxt_Qry(0,qryItems,strFilds,intParcou, whereSubs, qryWhere);
				}

				//Close File.
				CBFunctions.Dbs_Cls_Qry(ref intParcou, qryWhere);

			  	//Determine if a Client Sub Account exists for each record.
				strFilds = "lgrtrn.recnum,lgrtrn.status,lgrtrn.lgrrec";

				// Same check again for the account in GlobalValues.LgrDed[2], headed by RptLns[9];
				// it sets isJob when it first prints.
				strSList = "Select " + strFilds + " from lgtnln,lgrtrn,lgtnln " + "inner join lgrtrn" + " on lgtnln.recnum = lgrtrn.recnum" + " where lgtnln.lgract = " + GlobalValues.LgrDed[2] + " And " + "lgtnln.subact = 0";

				qryItems = new string[4];
				qryWhere = new string[3];
				whereSubs = new int[3];	

				intRet = CBFunctions.Dbs_Opn_Qry(0, DataFunctions.GetDataPath(),strSList, qryItems, ref strFilds, ref intParcou, ref whereSubs, ref qryWhere, ref intErrVal);

				while (intRet != 0)
				{
					//Set up and flush system event queues.
					Application.DoEvents();

					//See if panic button was pressed.
					if (SB.IsRed)
					{
						// Close Files
						CBFunctions.Dbs_Cls_Qry(ref intParcou, qryWhere);
						GlobalValues.RptHdr = "";
						return;			// Get outta here!!!
					}
					isSummaryCnt = true;

					if (!isJob)
					{
						// Any of the three earlier sections having printed calls for the
						// separator.
						if (isDebitCreditMisMatched || isSubRec || isPayRec)
						{
				        	ReportUtilities.Rpt_Usg_Str("", RptLns[4], strParse, ref strRpt_Cln, ref intTmpRpt, ref GlobalValues.RptHdr);
						}
					    GlobalValues.RptHdr = strRpt_Prf + RptLns[9] + GlobalValues.CrtLnf + RptLns[6] + GlobalValues.CrtLnf;
						ReportUtilities.Rpt_Wid_Orp("9,6,7", RptLns, GlobalValues.RptHdr, ref strRpt_Cln, ref intTmpRpt);
					    if (strRpt_Cln.Length != GlobalValues.RptHdr.Length)
					    {
							ReportUtilities.Rpt_Usg_Str("", RptLns[9], strParse, ref strRpt_Cln, ref intTmpRpt, ref GlobalValues.RptHdr);
							ReportUtilities.Rpt_Usg_Str("", RptLns[6], strParse, ref strRpt_Cln, ref intTmpRpt, ref GlobalValues.RptHdr);
					  	}

					    isJob = true;

					}
				
					strParse[1] = MBString.Str_Num_Val(qryItems[1]).ToString();
					strParse[2] = MBString.Str_Num_Val(qryItems[3]).ToString();
				    strLedgerStatus = qryItems[2];
				    strLedgerStatus = GetLedgerStatus(strLedgerStatus);
					strParse[3] = strLedgerStatus;
					
					//Detail Bottom------
					ReportUtilities.Rpt_Usg_Str("lgrtrn*recnum,lgrtrn*lgrrec,lgrtrn*status", RptLns[7],strParse, ref strRpt_Cln, ref intTmpRpt, ref GlobalValues.RptHdr);
					rtnDetail = ReportUtilities.GetBottomDetailRows(RptLns[7] + GlobalValues.CrtLnf, strRpt_Cln, ref intCount);
					ReportUtilities.CodedReportMiracleWorker(RptLns[7],rtnDetail, mDrillDownController, ref intCount, "lgrtrn.recnum", "lgrtrn*recnum", "", "", false);
					//Detail Bottom------

					intRet = CBFunctions.Dbs_Nxt_Qry(0, qryItems, strFilds, intParcou, whereSubs, qryWhere);
				}

				//Close File.
				CBFunctions.Dbs_Cls_Qry(ref intParcou, qryWhere);

				//Determine if a duplicate record exists for each unique Ledger record#.
				strFilds = "lgrtrn.recnum,lgrtrn.status,lgrtrn.trnnum,lgrtrn.lgrrec";

				// Reads lgrtrn on its own, sorted by recnum, so rows that share a record number
				// arrive next to each other. qryItems[1..4] are recnum, status, trnnum and lgrrec.
				strSList = "Select " + strFilds; 
				strSList = strSList + " from lgrtrn " + "Order By lgrtrn.recnum";

				qryItems = new string[5];
				qryWhere = new string[2];
				whereSubs = new int[2];	
			
				intRet = CBFunctions.Dbs_Opn_Qry(0, DataFunctions.GetDataPath(),strSList, qryItems, ref strFilds, ref intParcou, ref whereSubs, ref qryWhere, ref intErrVal);

				while(intRet != 0)
				{
					//Set up and flush system event queues.
					Application.DoEvents();

					//See if panic button was pressed.
					if (SB.IsRed)
					{
						// Close Files
						CBFunctions.Dbs_Cls_Qry(ref intParcou, qryWhere);
						
						GlobalValues.RptHdr = "";
						return;			// Get outta here!!!
					}
					decRecnum = MBString.Str_Num_Val(qryItems[1]);
					decNxtRecnum = decRecnum;

					// Each pass saves the current row in strParse, then reads ahead. A next row
					// with the same recnum is a duplicate and keeps the loop going; a different
					// recnum or the end of the rows ends it.
					while (decRecnum == decNxtRecnum)
					{
						// strParse[1] is recnum, [2] lgrrec, [3] the status label and [4] trnnum,
						// matching the four-field list for RptLns[12].
						strParse[1] = MBString.Str_Num_Val(qryItems[1]).ToString();
						strParse[2] = MBString.Str_Num_Val(qryItems[4]).ToString();
						strLedgerStatus = qryItems[2];
						strLedgerStatus = GetLedgerStatus(strLedgerStatus);
						strParse[3] = strLedgerStatus;
						strParse[4] = qryItems[3];

						intRet = CBFunctions.Dbs_Nxt_Qry(0, qryItems, strFilds, intParcou, whereSubs, qryWhere);

						if(intRet == 0)
						{
							decNxtRecnum = (decimal)(-1);
						}
						else if(MBString.Str_Num_Val(qryItems[1]) == decNxtRecnum)
						{
							isSummaryCnt = true;

							if(!isDupRec)
							{
								// The separator goes before this heading if any of the four
								// earlier sections printed; the heading here is RptLns[10] over
								// RptLns[11].
								if(isDebitCreditMisMatched || isSubRec || isPayRec || isJob)
								{
									ReportUtilities.Rpt_Usg_Str("", RptLns[4], strParse, ref strRpt_Cln, ref intTmpRpt, ref GlobalValues.RptHdr);
								}
								GlobalValues.RptHdr = strRpt_Prf + RptLns[10] + GlobalValues.CrtLnf + RptLns[11] + GlobalValues.CrtLnf;
								ReportUtilities.Rpt_Wid_Orp("10,11,12", RptLns, GlobalValues.RptHdr, ref strRpt_Cln, ref intTmpRpt);
								if (strRpt_Cln.Length != GlobalValues.RptHdr.Length)
								{
									ReportUtilities.Rpt_Usg_Str("", RptLns[10], strParse, ref strRpt_Cln, ref intTmpRpt, ref GlobalValues.RptHdr);
									ReportUtilities.Rpt_Usg_Str("", RptLns[11], strParse, ref strRpt_Cln, ref intTmpRpt, ref GlobalValues.RptHdr);
								}

								isDupRec = true;
							}

							//Detail Bottom------
							ReportUtilities.Rpt_Usg_Str("lgrtrn*recnum,lgrtrn*lgrrec,lgrtrn*status,lgrtrn*trnnum", RptLns[12], strParse, ref strRpt_Cln, ref intTmpRpt, ref GlobalValues.RptHdr);
							rtnDetail = ReportUtilities.GetBottomDetailRows(RptLns[12] + GlobalValues.CrtLnf, strRpt_Cln, ref intCount);
							ReportUtilities.CodedReportMiracleWorker(RptLns[12], rtnDetail, mDrillDownController, ref intCount, "lgrtrn.recnum", "lgrtrn*recnum", "", "", false);

							strParse[1] = MBString.Str_Num_Val(qryItems[1]).ToString();
							strParse[2] = MBString.Str_Num_Val(qryItems[4]).ToString();
							strLedgerStatus = qryItems[2];
							strLedgerStatus = GetLedgerStatus(strLedgerStatus);
							strParse[3] = strLedgerStatus;
							strParse[4] = qryItems[3];

							ReportUtilities.Rpt_Usg_Str("lgrtrn*recnum,lgrtrn*lgrrec,lgrtrn*status,lgrtrn*trnnum", RptLns[12], strParse, ref strRpt_Cln, ref intTmpRpt, ref GlobalValues.RptHdr);
							rtnDetail = ReportUtilities.GetBottomDetailRows(RptLns[12] + GlobalValues.CrtLnf, strRpt_Cln, ref intCount);
							ReportUtilities.CodedReportMiracleWorker(RptLns[12], rtnDetail, mDrillDownController, ref intCount, "lgrtrn.recnum", "lgrtrn*recnum", "", "", false);
							//Detail Bottom------
						}
				        else
				        {
						   // Moving the next record number to the new row's value ends the inner
						   // loop; that row stays loaded and starts the next group.
						   decNxtRecnum = MBString.Str_Num_Val(qryItems[1]);
				        }
					}
				}

				//Close File.
				CBFunctions.Dbs_Cls_Qry(ref intParcou, qryWhere);

				//Determine if a duplicate record exists for each unique Ledger Link#.

				strFilds = "lgrtrn.recnum,lgrtrn.status,lgrtrn.trnnum,lgrtrn.lgrrec";

				strSList = "Select " + strFilds; 
				// Same adjacent-duplicate walk, but sorted and grouped on lgrrec (qryItems[4])
				// instead of recnum.
				strSList = strSList + " from lgrtrn " + "Order By lgrtrn.lgrrec";

				qryItems = new string[5];
				qryWhere = new string[2];
				whereSubs = new int[2];	

				intRet = CBFunctions.Dbs_Opn_Qry(0, DataFunctions.GetDataPath(),strSList, qryItems, ref strFilds, ref intParcou, ref whereSubs, ref qryWhere, ref intErrVal);

				while (intRet != 0)
				{
					//Set up and flush system event queues.
					Application.DoEvents();

					//See if panic button was pressed.
					if (SB.IsRed)
					{
						// Close Files
						CBFunctions.Dbs_Cls_Qry(ref intParcou, qryWhere);
						
						GlobalValues.RptHdr = "";
						return;			// Get outta here!!!
					}

					decLinkNum = MBString.Str_Num_Val(qryItems[4]);
					decNxtLinkNum = decLinkNum;

				    while (decLinkNum == decNxtLinkNum)
				    {
						strParse[1] = MBString.Str_Num_Val(qryItems[1]).ToString();
						strParse[2] = MBString.Str_Num_Val(qryItems[4]).ToString();
				       strLedgerStatus = qryItems[2];
						strLedgerStatus = GetLedgerStatus(strLedgerStatus);
						strParse[3] = strLedgerStatus;
						strParse[4] = qryItems[3];

						intRet = CBFunctions.Dbs_Nxt_Qry(0,qryItems,strFilds,intParcou, whereSubs, qryWhere);

						if(intRet == 0)
						{
				           decNxtLinkNum = (decimal)(-1);
						}
						else if(MBString.Str_Num_Val(qryItems[4]) == decNxtLinkNum)
						{
							isSummaryCnt = true;

							if(!isDupLink)
							{
								// All five earlier flags count toward the separator here.
								if(isDebitCreditMisMatched || isSubRec || isPayRec || isJob || isDupRec)
								{
									ReportUtilities.Rpt_Usg_Str("", RptLns[4], strParse, ref strRpt_Cln, ref intTmpRpt, ref GlobalValues.RptHdr);
								}
								// This heading uses RptLns[13] but shares the column line
								// RptLns[11] and the detail line RptLns[12] with the record-number
								// duplicates.
								GlobalValues.RptHdr = strRpt_Prf + RptLns[13] + GlobalValues.CrtLnf + RptLns[11] + GlobalValues.CrtLnf;
								ReportUtilities.Rpt_Wid_Orp("13,11,12", RptLns, GlobalValues.RptHdr, ref strRpt_Cln, ref intTmpRpt);
								if (strRpt_Cln.Length != GlobalValues.RptHdr.Length)
								{
									ReportUtilities.Rpt_Usg_Str("", RptLns[13], strParse, ref strRpt_Cln, ref intTmpRpt, ref GlobalValues.RptHdr);
									ReportUtilities.Rpt_Usg_Str("", RptLns[11], strParse, ref strRpt_Cln, ref intTmpRpt, ref GlobalValues.RptHdr);
						  		}

							   isDupLink = true;
							}

							//Detail Bottom------
							ReportUtilities.Rpt_Usg_Str("lgrtrn*recnum,lgrtrn*lgrrec,lgrtrn*status,lgrtrn*trnnum", RptLns[12], strParse, ref strRpt_Cln, ref intTmpRpt, ref GlobalValues.RptHdr);
							rtnDetail = ReportUtilities.GetBottomDetailRows(RptLns[12] + GlobalValues.CrtLnf, strRpt_Cln, ref intCount);
							// Drill-down stays keyed on lgrtrn.recnum, even though this section
							// groups rows by lgrrec.
							ReportUtilities.CodedReportMiracleWorker(RptLns[12], rtnDetail, mDrillDownController, ref intCount, "lgrtrn.recnum", "lgrtrn*recnum", "", "", false);

							strParse[1] = MBString.Str_Num_Val(qryItems[1]).ToString();
							strParse[2] = MBString.Str_Num_Val(qryItems[4]).ToString();
				            strLedgerStatus = qryItems[2];
				            strLedgerStatus = GetLedgerStatus(strLedgerStatus);
							strParse[3] = strLedgerStatus;
							strParse[4] = qryItems[3];

							ReportUtilities.Rpt_Usg_Str("lgrtrn*recnum,lgrtrn*lgrrec,lgrtrn*status,lgrtrn*trnnum", RptLns[12], strParse, ref strRpt_Cln, ref intTmpRpt, ref GlobalValues.RptHdr);
							rtnDetail = ReportUtilities.GetBottomDetailRows(RptLns[12] + GlobalValues.CrtLnf, strRpt_Cln, ref intCount);
							ReportUtilities.CodedReportMiracleWorker(RptLns[12], rtnDetail, mDrillDownController, ref intCount, "lgrtrn.recnum", "lgrtrn*recnum", "", "", false);
							//Detail Bottom------

						}
						else
						{
				           decNxtLinkNum = MBString.Str_Num_Val(qryItems[4]);
						}
					}
				}

				//Close File.
				CBFunctions.Dbs_Cls_Qry(ref intParcou, qryWhere);

				// Rpt_End_Rpt runs only when some section found a problem; otherwise no report is
				// finished.
				if(isSummaryCnt)
				{
					ReportUtilities.Rpt_End_Rpt(ref strRpt_Cln);
				}
				else
				{
					//Set 'Stop Light'
					SB.IsRed = true;
					// With no findings the stop light turns red, and the all-clear text reaches
					// the caller as a CustomErrorException instead of an empty report.
					throw new CustomErrorException("Debits and Credits match in all GL records." + GlobalValues.CrtLnf + "Required Vendor, Client or Job subaccount exists in all GL records." + GlobalValues.CrtLnf + "No duplicate GL Record#s or Link#s.");
				}
			}
			catch (CustomErrorException caughtAlready)
			{
				// Exceptions of these two types pass through unchanged; any other exception is
				// wrapped with the method name in front of its message.
				throw (caughtAlready);
			}
			catch (NoRecordsFoundException noRecord)
			{
				throw (noRecord);
			}
			catch (System.Exception e)
			{
				throw new CustomErrorException("Error in Rpt01060031. " + e.Message);
			}
		}

		/// <summary>
		/// Forwards to the two-argument Rpt01060031, passing null as the drill-down controller.
		/// </summary>
		public static void Rpt01060031(string[] RptLns)
		{
			Reporting.GeneralLedgerReports.Rpt01060031(RptLns, null);
		}

		// Return the invoice status as a string based on the supplied input.
		private static string GetInvoiceStatus(string strStatus)
		{
			string functionReturnValue = string.Empty;			
			// Maps codes 0 to 5 to labels; any other code returns an empty string. The cast
			// truncates, so a parsed value of 4.7 becomes 4 and yields "4-Paid".
			switch ((int) MBString.Str_Num_Val(strStatus))
			{
				case 0:
					functionReturnValue = "0-Invalid";
					break;
				case 1:
					functionReturnValue = "1-Open";
					break;
				case 2:
					functionReturnValue = "2-Review";
					break;
				case 3:
					functionReturnValue = "3-Dispute";
					break;
				case 4:
					functionReturnValue = "4-Paid";
					break;
				case 5:
					functionReturnValue = "5-Void";
					break;
			}
			
			return functionReturnValue;
		}

		// Return the service invoice status as a string based on the supplied input.
		private static string GetServiceInvoiceStatus(string strStatus)
		{
			string functionReturnValue = string.Empty;			
			// The first six codes match the invoice labels, and codes 6 to 10 add further states;
			// any code outside 0 to 10 returns an empty string.
			switch ((int) MBString.Str_Num_Val(strStatus))
			{
				case 0:
					functionReturnValue = "0-Invalid";
					break;
				case 1:
					functionReturnValue = "1-Open";
					break;
				case 2:
					functionReturnValue = "2-Review";
					break;
				case 3:
					functionReturnValue = "3-Dispute";
					break;
				case 4:
					functionReturnValue = "4-Paid";
					break;
				case 5:
					functionReturnValue = "5-Void";
					break;
				case 6:
					functionReturnValue = "6-Quote";
					break;
				case 7:
					functionReturnValue = "7-Work Order";
					break;
				case 8:
					functionReturnValue = "8-Completed";
					break;
				case 9:
					functionReturnValue = "9-Route";
					break;
				case 10:
					functionReturnValue = "10-Contract";
					break;
			}
			
			return functionReturnValue;
		}

		// Return the ledger transaction status as a string based on the supplied input.
		private static string GetLedgerStatus(string strStatus)
		{
			string functionReturnValue = string.Empty;
			// Used for every status column in the report. Codes 0 to 3 map to labels and any other
			// code returns an empty string, which leaves that status cell blank.
			switch ((int) MBString.Str_Num_Val(strStatus))
			{
				case 0:
					functionReturnValue = "0-Invalid";
					break;
				case 1:
					functionReturnValue = "1-Open";
					break;
				case 2:
					functionReturnValue = "2-Cleared";
					break;
				case 3:
					functionReturnValue = "3-Void";
					break;
			}
			
			return functionReturnValue;
		}
	}
}
