/*
 * Prints a schedule status report grouped by job, phase and task, with resource lines under each
 * printed task and, outside drill-down, a per-job summary of start, late-finish and
 * original-finish days. One query is written to a file and read row by row; nested loops split the
 * rows into jobs (column 10) and phases (column 1), and each row gets a status, day counts and a
 * percent complete measured against a reference date. Every printed line is filled into a template
 * from RptLns and appended to the shared header text through the report utilities. Outside
 * drill-down, the shared DataField1[1], DataField2[1] and RepSel values are saved, overridden and
 * then restored. When a job ends, the report is closed and the header text and its size are reset
 * for the next job.
 */
using System;
using System.Windows.Forms;
using ZalriRix.ReportManager;
using ZalriRix.DrillDown;
using ZalriRix.DB;
using ZalriRix.StringUtilities;
using ZalriRix.FileUtilities;
using ZalriRix.DateUtilities;
using ZalriRix.NumberUtilities;
using ZalriRix.PrintingUtilities;
using ZalriRix.PathUtilities;

namespace ZalriRix.Reporting {
    public partial class SchedulingReports {
        
        #region Rpt10010647
        /// <summary>
        /// RptLns slots 1 to 12 are the line templates, each used at a fixed step below. todayOnly
        /// and tommorrowOnly are read only in drill-down mode. If both are true, tomorrow wins
        /// because it is assigned second. If neither is true, odte stays 0.
        /// </summary>
        public static void Rpt10010647(String[] RptLns, Boolean todayOnly, Boolean tommorrowOnly, Controller drillDownController) {
            int[] mhndl = new int[2];
                    String[] atr = new String[2];
                    String[] anm = new String[2];
                    // asx carries the values filled into each template. Slots 1 to 10 are used,
                    // and the resource and summary lines reuse slots 1 to 3.
                    String[] asx = new String[13];
                    String[] mbvForms2;
                    String asts = String.Empty;
                    String aRptHdr = String.Empty;
                    String aTmpStr = String.Empty;
                    String aallqs = String.Empty;
                    String avwsel = String.Empty;
                    String ahlqry = String.Empty;
                    String aQryFil = String.Empty;
                    String asch = String.Empty;
                    int hbits = 0;
                    int hptr = 0;
                    int hfln = 0;
                    int hlpcd = 0;
                    int hqfln = 0;
                    int hqptr = 0;
                    int hrcd = 0;
                    int hord = 0;
                    int hpos = 0;
                    int hnum = 0;
                    decimal ajbnum = 0;
                    decimal ojbnum = 0;
                    int odte = 0;
                    int hehr = 0;
                    decimal epar = 0;
                    decimal efld = 0;
                    String fwh = String.Empty;
                    int eallpr = 0;
                    decimal tfld = 0;
                    decimal ufld = 0;
                    decimal wfld = 0;
                    int yddte = 0;
                    String sdtefx = String.Empty;
                    int iddte = 0;
                    int tpnme = 0;
                    String aTrnPth = String.Empty;
                    String aSavWhr = String.Empty;
                    int gloopi = 0;
                    Boolean retflg = false;
                    String agpsel = String.Empty;
                    decimal cpct = 0;
                    decimal hetp = 0;
                    int lcnt = 0;
                    Boolean hflp = false;
                    int hfhr = 0;
                    int tpet = 0;
			// Stored in the class field so each CodedReportMiracleWorker call below gets the same
			// controller.
			mDrillDownController = drillDownController;
			try{
			aRptHdr = GlobalValues.RptHdr;
					// determine header size from last usage(Bottom Margin)
					asts = GlobalValues.RptHdr;
					// Each pass takes a tab-delimited value from the current header line and adds
					// its numeric value to hnum, then consumes up to the line break. An empty
					// header leaves hnum at 0.
					while (asts.Length > 0) {
						hnum = (int)(hnum + StringUtilities.MBString.Str_Num_Val(StringUtilities.MBString.Str_Nxt_Str(3, ref asts, "\t")));
						StringUtilities.MBString.Str_Nxt_Str(2, ref asts, GlobalValues.CrtLnf);
					}
					// Keeps the starting header size so hnum can be reset to it after each job's
					// report ends.
					iddte = hnum;
					// printing all
        			if (!(DrillDown.DDManager.IsDrillDownInEffect())) {
        				// Outside drill-down the reference date is today. The two data-field slots
        				// are saved in sdtefx and fwh before being pointed at schlin.recnum. They
        				// are put back on the no-records path and after the main work.
        				odte = ZalriRix.DateUtilities.MBDate.Date2Num(ZalriRix.DateUtilities.MBDate.CurDte());
        				sdtefx = ReportManager.ReportObjects.DataField1[1];
        				fwh = ReportManager.ReportObjects.DataField2[1];
        				ReportManager.ReportObjects.DataField1[1] = "schlin.recnum";
        				ReportManager.ReportObjects.DataField2[1] = "schlin.recnum";
        				// RepSel is saved because Rpt_Whr_Rpt can change it while building the
        				// where-clause text into aTrnPth.
        				aSavWhr = GlobalValues.RepSel;
        				ReportUtilities.Rpt_Whr_Rpt("schlin.recnum,schlin.phsnum", ref aTrnPth);
        				ReportManager.GlobalValues.RepSel = aSavWhr;
        			}
        			else {
        				if (todayOnly) {
        					odte = ZalriRix.DateUtilities.MBDate.Date2Num(ZalriRix.DateUtilities.MBDate.CurDte());
        				}
        				if (tommorrowOnly) {
        					String tom = MBDate.Tomorrow();
							odte = ZalriRix.DateUtilities.MBDate.Date2Num(tom);
        				}
        				// In drill-down the existing RepWhr text becomes the filter.
        				aTrnPth = ReportManager.GlobalValues.RepWhr;
        			}
				// The loop reads index 10 of each row as the job number and index 1 as the phase,
				// matching a 1-based reading of this column list. Index 2 is the task number, 4
				// and 5 are the start and finish dates, and 6 is shown only for tasks that are not
				// completed.
				avwsel = "schlin.phsnum,schlin.tsknum,schtsk.tsknme,schlin.strdte,schlin.findte,schlin.tskflt,schlin.fxddte,schlin.ltefin,schlin.orgfin,schlin.recnum";
				ReportManager.GlobalValues.RptSql = "Select " + avwsel + " From schlin,schtsk,schlin inner join schtsk on schlin.tsknum = schtsk.recnum";
				if (aTrnPth.Trim().Length > 0) {
					ReportManager.GlobalValues.RptSql =	ReportManager.GlobalValues.RptSql + " where " + aTrnPth;
				}
				// This order keeps each job's rows, and each phase within a job, together. The
				// grouping loops end a group as soon as the job or phase changes, so another order
				// would split groups and repeat headers.
				ReportManager.GlobalValues.RptSql+= " Order By schlin.recnum,schlin.phsnum,schlin.tsknum";
				aallqs = ReportManager.GlobalValues.AllFld;
				asch = ZalriRix.ReportManager.StandardReports.Rpt_Fld_Clc();
				agpsel = ZalriRix.ReportManager.StandardReports.Rpt_Whr_Fld();
				aallqs = aallqs + asch + agpsel;
				// A -1 from the check stops the report before any query runs. Control then falls
				// through to the field restore below.
				if (ZalriRix.ReportManager.StandardReports.Rpt_Chk_Scr(ref aallqs) == -1) {
					ZalriRix.PrintingUtilities.PrintingStopLight.IsRed = true;
				}
				else {
				GlobalValues.VarDta = new string[5];
				//SET UP MEMO LIST FOR SQL ROUTINES
				GlobalValues.VarLst = "taskdate[*]";
				// Runs the query into the file aQryFil and returns the row count. Zero rows delete
				// the file, restore the saved fields and raise NoRecordsFoundException, which the
				// catch below passes on unchanged.
				gloopi = ZalriRix.DB.CBFunctions.Dbs_Qry_Fil("T", hptr, DB.DataFunctions.GetDataPath(), ref ahlqry, ref ReportManager.GlobalValues.RptSql, ref avwsel, ref aQryFil);
				// Ten columns give hbits = 10, so the row array gets 11 slots and indices 1 to 10
				// can be used.
				hbits = MBString.Str_Ins_Cnt(avwsel, ",") + 1;
				String[] mbvForms1 = new string[hbits + 1];
				if (gloopi == 0) {
					MBFile.Fil_Kil_Fle(aQryFil);
					if (!(DrillDown.DDManager.IsDrillDownInEffect())) {
						ReportManager.ReportObjects.DataField1[1] = sdtefx;
						ReportManager.ReportObjects.DataField2[1] = fwh;
					}
					PrintingStopLight.IsRed = true;
					throw(new NoRecordsFoundException());
				}
				// Reads the first row into mbvForms1. A nonzero result means a row was read, and
				// hfln is the handle used for later reads.
				hlpcd = ZalriRix.DB.DataFunctions.Dbs_Fst_Fil(aQryFil, out hfln, mbvForms1);
				while (hlpcd != 0) {
					// Lets the UI process pending events so a stop request can set the stop light,
					// which is checked straight after.
					Application.DoEvents();
					if (PrintingStopLight.IsRed) {
						break;
					}
					// ojbnum is the job being printed and ajbnum the job of the row just read. The
					// per-job values hord, hrcd and hfhr start at zero here.
					ojbnum = StringUtilities.MBString.Str_Num_Val(mbvForms1[10]);
					ajbnum = ojbnum;
					hord = 0;
					hrcd = 0;
					hfhr = 0;
					// RepSel becomes the job label, its number and its jobnme from actrec.
					ReportManager.GlobalValues.RepSel = ojbnum.ToString() + " - " + CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "actrec", "jobnme", ojbnum.ToString(), "recnum");
					String[] aphs = new String[3];
					while (ojbnum == ajbnum) {
						// Reset the header data
						hflp = false;
                        // Process Header Data 
						epar = StringUtilities.MBString.Str_Num_Val(mbvForms1[1]);
						efld = epar;
						aphs[1] = epar.ToString();
						if (epar > 0) {
							// The jobphs lookup key is the phase number padded to 10, followed by
							// the job number padded to 10. Phase 0 or below is shown as None
							// without a lookup.
							aTmpStr = StringUtilities.MBString.Str_Pad_Str(epar.ToString(), " ", 10) + StringUtilities.MBString.Str_Pad_Str(ojbnum.ToString(), " ", 10);
							aphs[2] = ZalriRix.DB.CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "jobphs", "phsnme", aTmpStr, "phsidx");
						}
						else {
							aphs[2] = "None";
						}
						while (ojbnum == ajbnum && epar == efld) {
							// hfhr tracks the latest finish date seen in the job, which the
							// summary uses when hrcd stays 0. An unparseable finish date gives 0.
							if (DateUtilities.MBDate.MbIsDate(mbvForms1[5])) {
								eallpr = DateUtilities.MBDate.Date2Num(mbvForms1[5]);
								if (eallpr > hfhr) {
									hfhr = eallpr;
								}
							}
							else {
								eallpr = 0;
							}
                            // Process Detail Data
							asx[1] = mbvForms1[2];
							asx[2] = mbvForms1[3];
                            asx[3] = mbvForms1[4];
							if (DateUtilities.MBDate.MbIsDate(mbvForms1[4])) {
								yddte = DateUtilities.MBDate.Date2Num(mbvForms1[4]);
							}
							else {
								yddte = 0;
							}
							asx[4] = mbvForms1[5];
							asx[5] = "";
							// Later checks override earlier ones. For example, a start after the
							// reference date with a finish of 0 ends as Completed, not Not
							// Started. Tracing reference 100, start 90 and finish 110 skips every
							// equality check and gives In Progress.
							if (yddte > odte) {
								asx[5] = "Not Started";
							}
							if (odte > eallpr) {
								asx[5] = "Completed";
							}
							else if (odte == yddte) {
								asx[5] = "Starts";
							}
							else if (odte == eallpr) {
								asx[5] = "Finishes";
							}
							else if (odte > yddte && odte < eallpr) {
								asx[5] = "In Progress";
							}
							asx[6] = "";
							asx[7] = "";
							retflg = false;
							// Days are measured from the start date if the task has not begun,
							// otherwise from the reference date. Slot 6 comes from Get_Exp_Day,
							// and slot 7 is the rest of the inclusive span. For example, reference
							// 100, finish 109 and Get_Exp_Day 4 give 109 - 100 - 4 + 1 = 6, and
							// slot 8 becomes 10.
							if (!(DrillDown.DDManager.IsDrillDownInEffect())) {
                                if (odte < yddte) {
                                	hpos = Convert.ToInt32(Get_Exp_Day(ojbnum, yddte, eallpr, epar));
                                    asx[6] = StringUtilities.MBString.Str_Fmt_Num(hpos);
                                    asx[7] = StringUtilities.MBString.Str_Fmt_Num(eallpr - yddte - hpos + 1);                                    
                                }
                                else if (odte >= yddte && odte <= eallpr) {
                                	hpos = Convert.ToInt32(Get_Exp_Day(ojbnum, odte, eallpr, epar));
                                    asx[6] = StringUtilities.MBString.Str_Fmt_Num(hpos);
                                    asx[7] = StringUtilities.MBString.Str_Fmt_Num(eallpr - odte - hpos + 1);                                    
                                }
        					} else {
                                // In drill-down, only tasks running on the reference date set
                                // retflg, and only those tasks are printed.
                                if (odte >= yddte && odte <= eallpr) {
                                	retflg = true;
                                	hpos = Convert.ToInt32(Get_Exp_Day(ojbnum, odte, eallpr, epar));
                                    asx[6] = StringUtilities.MBString.Str_Fmt_Num(hpos);
                                    asx[7] = StringUtilities.MBString.Str_Fmt_Num(eallpr - odte - hpos + 1);
								}
							}
							if (!(DrillDown.DDManager.IsDrillDownInEffect()) || (DrillDown.DDManager.IsDrillDownInEffect() && retflg != false)) {
    							asx[8] = ZalriRix.StringUtilities.MBString.Str_Fmt_Num(StringUtilities.MBString.Str_Num_Val(asx[6]) + StringUtilities.MBString.Str_Num_Val(asx[7]));
    							if (!(asx[5] == "Completed")) {
    								asx[9] = (mbvForms1[6]);
    							} else {
    								asx[9] = "";
    							}
    							// Percent complete is nonzero only when the reference date lies
    							// strictly between start and finish, so the divisor is at least 2.
    							// For example, start 90, finish 109 and reference 100 give 10 / 20
    							// * 100 = 50.
    							if (eallpr < odte || yddte > odte || odte == yddte || odte == eallpr) {
									cpct = 0;
								} else {
									hetp = ((((decimal)(odte - yddte)) / ((decimal)(eallpr - yddte + 1))) * 100);
									cpct = hetp;
								}
    							asx[10] = StringUtilities.MBString.Str_Fmt_Num(cpct);
    							if ((hflp)==false) {
    								hflp = true;
    								// The phase header comes from RptLns[1] and aphs. Each
    								// Rpt_Usg_Str call updates aRptHdr and hnum, and the worker
    								// call emits the line with its drill-down keys.
    								ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str("schlin.phsnum,schlin*phsnme", RptLns[1], aphs, ref aRptHdr, ref hnum, ref ZalriRix.ReportManager.GlobalValues.RptHdr);
                                    ZalriRix.ReportManager.ReportUtilities.CodedReportMiracleWorker(RptLns[1], ReportManager.ReportUtilities.GetBottomDetailRows(RptLns[1] + ZalriRix.ReportManager.GlobalValues.CrtLnf, aRptHdr, ref lcnt), mDrillDownController, ref lcnt, "schlin.recnum", "schlin.phsnum", "", "", false, ojbnum.ToString());
    							}
								// Process By phase Table
    							ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str("schlin.tsknum,schtsk.tsknme,schlin.strdte,schlin.findte,schlin*startd,schlin*exp,schlin*wrk,schlin*ttl,schlin.tskflt,schlin*prccmp", RptLns[2], asx, ref aRptHdr, ref hnum, ref ZalriRix.ReportManager.GlobalValues.RptHdr);
								ZalriRix.ReportManager.ReportUtilities.CodedReportMiracleWorker(RptLns[2], ReportManager.ReportUtilities.GetBottomDetailRows(RptLns[2] + ZalriRix.ReportManager.GlobalValues.CrtLnf, aRptHdr, ref lcnt), mDrillDownController, ref lcnt, "schlin.recnum", "schlin.tsknum", "", "", false, ojbnum.ToString());
								// Process Resource Data
								// Employee
				                anm = new String[2];
				                mhndl = new int[2];
				                atr = new String[2];
				                hqfln = 0;
				                hqptr = 0;
				                mbvForms2 = new string[6];
				                mbvForms2[0] = "select empnum from schemp where recnum = ";
				                mbvForms2[1] = ojbnum.ToString();
				                mbvForms2[2] = " and phsnum = ";
				                mbvForms2[3] = epar.ToString();
				                mbvForms2[4] = " and tsknum = ";
				                mbvForms2[5] = StringUtilities.MBString.Str_Num_Val(mbvForms1[2]).ToString();
				                asch = String.Concat(mbvForms2);
                                asts = "empnum";
                                // hlpcd is reused for the resource queries. The Dbs_Nxt_Fil call
                                // below must stay the last write to it before the loop conditions
                                // are tested again.
                                hlpcd = ZalriRix.DB.CBFunctions.Dbs_Opn_Qry(0, ZalriRix.DB.DataFunctions.GetDataPath(), asch, anm, ref asts, ref hqfln, ref mhndl, ref atr, ref hqptr);
                                while (hlpcd != 0) {
                  		            asx[1] = "Employee:";
                  		            asx[2] = anm[1] + " - ";
                  		            asx[3] = DB.CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "employ", "fstnme", anm[1], "recnum");
                  		            asx[3] = asx[3] + " " + CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "employ", "lstnme", anm[1], "recnum");
                		            ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str("resrce*typnme,resrce*recnum,resrce*rscnme", RptLns[3], asx, ref aRptHdr, ref hnum, ref ZalriRix.ReportManager.GlobalValues.RptHdr);
                                    ZalriRix.ReportManager.ReportUtilities.CodedReportMiracleWorker(RptLns[3], ReportManager.ReportUtilities.GetBottomDetailRows(RptLns[3] + ZalriRix.ReportManager.GlobalValues.CrtLnf, aRptHdr, ref lcnt), mDrillDownController, ref lcnt, "employ.recnum", "resrce*recnum", "", "", false, anm[1]);      
                                    hlpcd = ZalriRix.DB.CBFunctions.Dbs_Nxt_Qry(hptr, anm, "empnum", hqfln, mhndl, atr);
                                }
				                // Closes the employee query before the equipment query reuses
				                // hqfln.
				                hlpcd = ZalriRix.DB.CBFunctions.Dbs_Cls_Qry(ref hqfln, atr);
								//Equipment
				                anm = new String[2];
				                mhndl = new int[2];
				                atr = new String[2];
				                mbvForms2 = new string[6];
				                mbvForms2[0] = "select eqpnum from scheqp where recnum = ";
				                mbvForms2[1] = ojbnum.ToString();
				                mbvForms2[2] = " and phsnum = ";
				                mbvForms2[3] = epar.ToString();
				                mbvForms2[4] = " and tsknum = ";
				                mbvForms2[5] = StringUtilities.MBString.Str_Num_Val(mbvForms1[2]).ToString();
				                asch = String.Concat(mbvForms2);
				                aTmpStr = "eqpnum";
                                hlpcd = ZalriRix.DB.CBFunctions.Dbs_Opn_Qry(0, ZalriRix.DB.DataFunctions.GetDataPath(), asch, anm, ref aTmpStr, ref hqfln, ref mhndl, ref atr, ref hqptr);
                                while (hlpcd != 0) {
                  		            asx[1] = "Equipment:";
                  		            asx[2] = anm[1] + " - ";
                  		            asx[3] = DB.CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "eqpmnt", "eqpnme", anm[1], "recnum");
                		            ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str("resrce*typnme,resrce*recnum,resrce*rscnme", RptLns[3], asx, ref aRptHdr, ref hnum, ref ZalriRix.ReportManager.GlobalValues.RptHdr);
                                    ZalriRix.ReportManager.ReportUtilities.CodedReportMiracleWorker(RptLns[3], ReportManager.ReportUtilities.GetBottomDetailRows(RptLns[3] + ZalriRix.ReportManager.GlobalValues.CrtLnf, aRptHdr, ref lcnt), mDrillDownController, ref lcnt, "eqpmnt.recnum", "resrce*recnum", "", "", false, anm[1]);      
                                    hlpcd = ZalriRix.DB.CBFunctions.Dbs_Nxt_Qry(hptr, anm, "eqpnum", hqfln, mhndl, atr);
                                }
				                hlpcd = ZalriRix.DB.CBFunctions.Dbs_Cls_Qry(ref hqfln, atr);
				             //Subcontract
				                anm = new String[2];
				                mhndl = new int[2];
				                atr = new String[2];
				                mbvForms2 = new string[6];
				                mbvForms2[0] = "select subnum from schsub where recnum = ";
				                mbvForms2[1] = ojbnum.ToString();
				                mbvForms2[2] = " and phsnum = ";
				                mbvForms2[3] = epar.ToString();
				                mbvForms2[4] = " and tsknum = ";
				                mbvForms2[5] = StringUtilities.MBString.Str_Num_Val(mbvForms1[2]).ToString();
				                asch = String.Concat(mbvForms2);
				                aTmpStr = "subnum";
                                hlpcd = ZalriRix.DB.CBFunctions.Dbs_Opn_Qry(0, ZalriRix.DB.DataFunctions.GetDataPath(), asch, anm, ref aTmpStr, ref hqfln, ref mhndl, ref atr, ref hqptr);
                                while (hlpcd != 0) {
                  		            asx[1] = "Subcontractor:";
                  		            asx[2] = anm[1] + " - ";
                  		            // The subcontractor name is also kept in VarDta[4].
                  		            asx[3] = GlobalValues.VarDta[4] = CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "actpay", "vndnme", anm[1], "recnum");
                		            ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str("resrce*typnme,resrce*recnum,resrce*rscnme", RptLns[3], asx, ref aRptHdr, ref hnum, ref ZalriRix.ReportManager.GlobalValues.RptHdr);
                                    ZalriRix.ReportManager.ReportUtilities.CodedReportMiracleWorker(RptLns[3], ReportManager.ReportUtilities.GetBottomDetailRows(RptLns[3] + ZalriRix.ReportManager.GlobalValues.CrtLnf, aRptHdr, ref lcnt), mDrillDownController, ref lcnt, "actpay.recnum", "resrce*recnum", "", "", false);    
                                    hlpcd = CBFunctions.Dbs_Nxt_Qry(hptr, anm, "subnum", hqfln, mhndl, atr);
                                }
				                hlpcd = CBFunctions.Dbs_Cls_Qry(ref hqfln, atr);
    							}
								// Each following row is read into a fresh array of the same size.
								mbvForms1 = new string[mbvForms1.GetUpperBound(0) + 1];
								hlpcd = ZalriRix.DB.DataFunctions.Dbs_Nxt_Fil(aQryFil, hfln, ref mbvForms1);
                                if (hlpcd != 0) {
    								ajbnum = StringUtilities.MBString.Str_Num_Val(mbvForms1[10]);
    								efld = StringUtilities.MBString.Str_Num_Val(mbvForms1[1]);
    							} else {
    								// With no rows left, -1 for job and phase ends both inner
    								// loops, and hlpcd = 0 ends the job loop.
    								ajbnum = -1;
    								efld = -1;
    							}
							}
							// RptLns[4] is filled after each phase's rows.
							ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(avwsel, RptLns[4], asx, ref aRptHdr, ref hnum, ref ZalriRix.ReportManager.GlobalValues.RptHdr);
						}
                        // The job summary is built only outside drill-down. The query returns the
                        // job's fixed dates before today and above a floor date, earliest first,
                        // so anm[1] holds the earliest one. hpos is reused as the query handle and
                        // must reach Dbs_Cls_Qry unchanged.
                        if (!(DrillDown.DDManager.IsDrillDownInEffect())) {
                            mbvForms2 = new string[5];
                            mbvForms2[0] = "Select schlin.fxddte from schlin Where schlin.recnum = ";
                            mbvForms2[1] = ojbnum.ToString();
                            mbvForms2[2] = " And schlin.fxddte < #";
                            mbvForms2[3] = DateUtilities.MBDate.CurDte();
                            mbvForms2[4] = "# and schlin.fxddte > #01/01/1900# Order By schlin.fxddte";
                            ahlqry = String.Concat(mbvForms2);
                            asts = "schlin.fxddte";
                            anm = new String[2];
                            atr = new String[2];
                            mhndl = new int[2];
                            tpet = ZalriRix.DB.CBFunctions.Dbs_Opn_Qry(0, ZalriRix.DB.DataFunctions.GetDataPath(), ahlqry, anm, ref asts, ref hpos, ref mhndl, ref atr, ref tpnme);
                            if (tpet != 0) {
                                // Red_Sch fills hord, hrcd and hfhr for the job. The summary lines
                                // are printed only when hord is after the reference date.
                                Red_Sch(ojbnum, ref hord, ref hrcd, ref hfhr);
                                if (hord > odte) {
                                    if (DateUtilities.MBDate.MbIsDate(anm[1])) {
                                        hehr = DateUtilities.MBDate.Date2Num(anm[1]);
                                    }
                                    else {
                                        hehr = 0;
                                    }
                                    // When hrcd is 0, the latest task finish seen in the job
                                    // stands in for it.
                                    if (hrcd == 0) {
                                        hrcd = hfhr;
                                    }
                                    // Both counts are inclusive days from the fixed date. For
                                    // example, fixed 100, hord 139 and hrcd 129 give tfld 40 and
                                    // ufld 30. With reference 120, the elapsed percent is 20 / 40
                                    // * 100 = 50.
                                    ufld = ((decimal)hrcd - (decimal)hehr + 1);
                                    tfld = ((decimal)hord - (decimal)hehr + 1);
                                    if (tfld > 0) {
                                        asx[1] = StringUtilities.MBString.Str_Fmt_Num(((((decimal)odte - (decimal)hehr) / tfld) * 100));
                                        if (StringUtilities.MBString.Str_Num_Val(asx[10]) > 100) {
                                            asx[1] = StringUtilities.MBString.Str_Fmt_Num((100));
                                        }
                                    }
                                    else {
                                        asx[1] = "";
                                    }
                                    ZalriRix.ReportManager.ReportUtilities.Rpt_Wid_Orp("4,5,6,7,8,9,10", RptLns, ZalriRix.ReportManager.GlobalValues.RptHdr, ref aRptHdr, ref hnum);
                                    ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str("schlin*prccmp", RptLns[5], asx, ref aRptHdr, ref hnum, ref ZalriRix.ReportManager.GlobalValues.RptHdr);
                                    ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(avwsel, RptLns[6], asx, ref aRptHdr, ref hnum, ref ZalriRix.ReportManager.GlobalValues.RptHdr);
                                    asx[1] = anm[1];
                                    ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str("schlin.fxddte", RptLns[7], asx, ref aRptHdr, ref hnum, ref ZalriRix.ReportManager.GlobalValues.RptHdr);
                                    asx[1] = DateUtilities.MBDate.Num2Date(hord);
                                    asx[2] = StringUtilities.MBString.Str_Fmt_Num(tfld);
                                    ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str("schlin.ltefin,schlin*curdys", RptLns[8], asx, ref aRptHdr, ref hnum, ref ZalriRix.ReportManager.GlobalValues.RptHdr);
                                    ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(avwsel, RptLns[9], asx, ref aRptHdr, ref hnum, ref ZalriRix.ReportManager.GlobalValues.RptHdr);
                                    if (hrcd > 0) {
                                        asx[1] = DateUtilities.MBDate.Num2Date(hrcd);
                                    }
                                    else {
                                        asx[1] = "";
                                    }
                                    asx[2] = StringUtilities.MBString.Str_Fmt_Num(ufld);
                                    // The variance is tfld minus ufld, 10 in that example, and
                                    // negative values are wrapped in parentheses.
                                    wfld = tfld - ufld;
                                    if (wfld < 0) {
                                        asx[3] = "(" + StringUtilities.MBString.Str_Fmt_Num(wfld) + ")";
                                    }
                                    else {
                                        asx[3] = StringUtilities.MBString.Str_Fmt_Num(wfld);
                                    }
                                    ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str("schlin.orgfin,schlin*orgdys,schlin*vardys", RptLns[10], asx, ref aRptHdr, ref hnum, ref ZalriRix.ReportManager.GlobalValues.RptHdr);
                                    // The variance percent is relative to ufld, so 10 / 30 * 100
                                    // gives about 33.3. It is left blank when ufld is 0 or less,
                                    // which avoids dividing by zero.
                                    if (ufld > 0) {
                                        if (((wfld / ufld) * 100) < 0) {
                                            asx[1] = "(" + StringUtilities.MBString.Str_Fmt_Num(((wfld / ufld) * 100)) + ")";
                                        }
                                        else {
                                            asx[1] = StringUtilities.MBString.Str_Fmt_Num(((wfld / ufld) * 100));
                                        }
                                    }
                                    else {
                                        asx[1] = "";
                                    }
                                    ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str("schlin*varprc", RptLns[11], asx, ref aRptHdr, ref hnum, ref ZalriRix.ReportManager.GlobalValues.RptHdr);
                                }
                                tpet = ZalriRix.DB.CBFunctions.Dbs_Cls_Qry(ref hpos, atr);
                            }
                        }
        				// Each job ends with RptLns[9] and a print-date line from the reference
        				// date. The report is then closed, and the header text and hnum are reset
        				// so the next job starts from the original header size.
        				ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(avwsel, RptLns[9], asx, ref aRptHdr, ref hnum, ref ZalriRix.ReportManager.GlobalValues.RptHdr);
              		    asx[1] = DateUtilities.MBDate.Num2Date(odte);
              	  		ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str("rpt*prtdte", RptLns[12], asx, ref aRptHdr, ref hnum, ref ZalriRix.ReportManager.GlobalValues.RptHdr);
        				ZalriRix.ReportManager.ReportUtilities.Rpt_End_Rpt(ref aRptHdr);
        				aRptHdr = GlobalValues.RptHdr;
        				hnum = iddte;
					}
				}
        		// Puts back the saved data-field values, including after a failed Rpt_Chk_Scr
        		// check.
        		if (!(DrillDown.DDManager.IsDrillDownInEffect())) {
        			ReportManager.ReportObjects.DataField1[1] = sdtefx;
        			ReportManager.ReportObjects.DataField2[1] = fwh;
        		}
				} catch ( CustomErrorException cee ) {
					// Custom and no-records exceptions pass through unchanged so callers can tell
					// them apart.
					throw cee;
				} catch ( NoRecordsFoundException nrfe) {
					throw nrfe;
				} catch ( Exception err ) {
					// Any other exception becomes a CustomErrorException that carries the original
					// message.
					throw(new CustomErrorException("Error in Rpt10010646. " + err.Message));
				}
		}
#endregion
    }
}
