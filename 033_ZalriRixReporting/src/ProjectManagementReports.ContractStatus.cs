/*
 * Prints a per-job report. For each actrec record chosen by the report's selection, it prints a
 * header with the job name and contract amount. It then prints the job's prmchg change rows with
 * open and approved sums, then its acrinv invoice rows with an invoice total, and finally balance
 * lines that combine those sums with the contract amount. Every printed line goes through
 * ReportUtilities.Rpt_Usg_Str, which reads and updates the shared Des, Grd and GlobalValues.RptHdr
 * by reference, so the order of the calls sets the layout. ReportObjects.DataField1[1] and
 * DataField2[1] are pointed at actrec.recnum for the run and put back in the finally block.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using ZalriRix.StringUtilities;
using ZalriRix.NumberUtilities;
using ZalriRix.ReportManager;
using ZalriRix.PrintingUtilities;
using ZalriRix.DataAccess;
using ZalriRix.BusinessObjects;
using ZalriRix.DateUtilities;
using ZalriRix.BusinessLogic;
using ZalriRix.DrillDown;

namespace ZalriRix.Reporting
    {
    public partial class ProjectManagementReports
        {
        /// <summary>
        /// Uses RptLns as the line templates, indexed 1 through 13; index 0 is not read here. If
        /// the selection finds no jobs, it throws NoRecordsFoundException. Other failures are
        /// logged and rethrown as CustomErrorException. Setting PrintingStopLight.IsRed stops the
        /// job loop and skips Rpt_End_Rpt.
        /// </summary>
        public static void Rpt06040621(string[] RptLns, Controller drillDownController)
            {
            // Project Inquiry

            string[] Dtm = new string[8];
            // Str is the 1-based value buffer reused for the job header, change rows, invoice rows
            // and totals lines; index 0 is never written.
            string [] Str = new string[11];
            string Fld= string.Empty;
            string Clc = string.Empty;
            string Whr = string.Empty;
            string Orp = string.Empty;
            int Grd = 0;
            string Spn = string.Empty;
            string Nme = string.Empty;
            int RecCnt;
            int SplCnt;
            string gArr = string.Empty;

            decimal Job;
            string gFlds = string.Empty;
            string gStmt = string.Empty;
            decimal Opn;
            int Sts;
            decimal Apr;
            decimal Inv;
            decimal Bal;
            decimal Cnt;
            // InvTtl sums the active invoice amounts of one job and is set back to zero after that
            // job's balance lines print.
            decimal InvTtl = 0;

            string Bm;
            string Gu, NU, NC, InvGu;
            string Des = string.Empty;
            string idxfld1 = string.Empty;
            string idxfld2 = string.Empty;
            string Exc = string.Empty;
            int gCnt = 0;
            bool cancelled = false;
            // The finally block checks this flag, so the DataField entries are written back only
            // after their originals have been captured.
            bool idxSaved = false;


            // mDrillDownController is a class-level field, so the controller given here stays set
            // after this call returns.
            mDrillDownController = drillDownController;

            try
                {
                using (NorveTor.SQL.Connection conn = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
                    {
                    Des = GlobalValues.RptHdr;
                    idxfld1 = ReportObjects.DataField1[1];
                    idxfld2 = ReportObjects.DataField2[1];
                    // The flag is set before the two entries are overwritten, so a failure from
                    // here on still restores the saved values.
                    idxSaved = true;
                    ReportObjects.DataField1[1] = "actrec.recnum";
                    ReportObjects.DataField2[1] = "actrec.recnum";

                   
                    Orp = GlobalValues.RptHdr;

                    // Orp is consumed through ref by Str_Nxt_Str, so the loop ends when nothing is
                    // left. Each pass adds the numeric value of the next tab-delimited piece to
                    // Grd, then takes the following piece up to CrtLnf into Spn.
                    while (Orp.Length > 0)
                        {
                        Grd = (int)(Grd + MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref Orp, "\t")));
                        Spn = MBString.Str_Nxt_Str(2, ref Orp,  GlobalValues.CrtLnf);
                        }

                    ReportUtilities.Rpt_Whr_Rpt(conn, "actrec.recnum", ref Whr);
                    string sWhr = ReportUtilities.BuildNewQuery("Select actrec.recnum from actrec", Whr, " Order By actrec.recnum");

                    // Fields for the master print line
                    Fld = "actrec.recnum,actrec.jobnme,actrec.cntrct" ;
                    Fld = Fld +
                            ",prmchg.appamt,prmchg.recnum,prmchg.chgnum,prmchg.chgdte,prmchg.dscrpt,prmchg.status,prmchg.reqamt" ;
                    Fld = Fld +
                            ",acrinv.recnum,acrinv.invnum,acrinv.invdte,acrinv.dscrpt,acrinv.invtyp,acrinv.invttl,acrinv.slstax,acrinv.jobnum,acrinv.status" ;

                    Clc = StandardReports.Rpt_Fld_Clc();
                    Whr = StandardReports.Rpt_Whr_Fld();

                    // Rpt_Chk_Scr receives the combined field list by ref. A result of -1 raises
                    // the stop light, and nothing is read or printed.
                    Fld = Fld + Clc + Whr;

                    if (StandardReports.Rpt_Chk_Scr(ref Fld) == -1)
                        {
                        PrintingStopLight.IsRed = true;
                        }
                    else
                        {
                        // Exc is filled by ReadData and is passed afterwards as the field list for
                        // several Rpt_Usg_Str calls. SplCnt counts its comma-separated entries, so
                        // "a,b,c" gives 3 and strArr starts with 4 slots.
                        RowData allRows = MiddleMan_Extensions.ReadData(conn, sWhr, false, out Exc, false, false);
                        List<string> allJobRows = allRows.GetFieldData();

                        RecCnt = allJobRows.Count();
                        SplCnt = MBString.Str_Ins_Cnt(Exc, ",") + 1;

                        string[] strArr = new string[SplCnt + 1];
                        if (RecCnt == 0)
                            {
                            PrintingStopLight.IsRed = true;
                            // This exception is caught by its own handler below, logged and
                            // rethrown, and the finally block still restores the DataField
                            // entries.
                            throw new NoRecordsFoundException();
                            }
                        else
                            {
                            foreach (string job in allJobRows)
                                {
                                strArr = MBString.ConvertToStringArray(job);

                                // DoEvents lets the UI process input so a cancel can raise the
                                // stop light. The check runs only before a job starts, so a job
                                // already being printed always finishes.
                                System.Windows.Forms.Application.DoEvents();
                                if (PrintingStopLight.IsRed == true)
                                    {
                                    cancelled = true;
                                    break;
                                    }

                                // strArr[1] is the first selected column, actrec.recnum, which is
                                // taken as the job number.
                                Job = MBString.Str_Num_Val(strArr[1]);
                                ReportUtilities.Rpt_Wid_Orp(conn, "1,2,3,4", RptLns, GlobalValues.RptHdr, ref Des, ref Grd);

                                // Job name and contract amount
                                Nme = MiddleMan.GetField(conn, "actrec", "jobnme,cntrct", Job.ToString(), "recnum");
                                // Nme holds jobnme and cntrct separated by a tab, and each
                                // Str_Nxt_Str call consumes one of them. For job 12 this gives
                                // Str[1] = "12 - " plus the job name and Str[2] = the contract
                                // text.
                                Str[1] = Job.ToString().Trim() + " - " + MBString.Str_Nxt_Str(1, ref Nme, "\t");
                                Str[2] = MBString.Str_Nxt_Str(1, ref Nme, "\t");
                                
                                ReportUtilities.Rpt_Usg_Str(conn, "acrinv*jobnme,acrinv*orgctc", RptLns[1], Str, ref Des, ref Grd, ref GlobalValues.RptHdr, "acrinv*orgctc");

                                gArr = GlobalValues.CHR167 + ReportUtilities.GetLastReportGUID() + GlobalValues.CHR167;
                                string lastline = ReportUtilities.GetBottomDetailRows(RptLns[1] + GlobalValues.CrtLnf, Des, ref gCnt);
                                // Ties the printed header rows to actrec.recnum and the
                                // acrinv*jobnme field through the drill-down controller.
                                ReportUtilities.CodedReportMiracleWorker(RptLns[1], lastline, mDrillDownController, ref gCnt, "actrec.recnum", "acrinv*jobnme", "", "", false);

                                ReportUtilities.Rpt_Usg_Str(conn, Exc, RptLns[2], strArr, ref Des, ref Grd, ref GlobalValues.RptHdr);

       
                                ReportUtilities.Rpt_Usg_Str(conn, Exc, RptLns[3], strArr, ref Des, ref Grd, ref GlobalValues.RptHdr, (ZalriRix.ReportManager.PageObject.eRowType)(ePrintRowType.Assigned_Total_Rows));
                                
                                // The contract amount is read again as a number, because Str[2]
                                // holds only display text and Cnt feeds the balance arithmetic.
                                Bm = MiddleMan.GetField(conn, "actrec", "cntrct", Job.ToString(), "recnum");
                                Cnt = MBString.Str_Num_Val(Bm);

                                Opn = 0;
                                Apr = 0;

                                gFlds = "prmchg.appamt,prmchg.recnum,prmchg.chgnum,prmchg.chgdte,prmchg.dscrpt,prmchg.status,prmchg.reqamt";

	                            // Job is formatted straight into the SQL text, so the change rows
	                            // come back for this job only, in recnum order.
	                            gStmt="Select " + gFlds + " from prmchg Where prmchg.jobnum= " + Job.ToString() + " Order By prmchg.recnum";
                           
	                            Dtm = new string[8];
                                RowData data = MiddleMan_Extensions.ReadData(conn, gStmt);
                                List<string> allRows1 = data.GetFieldData();

                                foreach (string row1  in allRows1)
                                    {
                                    Dtm = MBString.ConvertToStringArray(row1);
                                    

                                    // By the order of gFlds, Dtm[1] is appamt and Dtm[7] is
                                    // reqamt. A row where both are zero is skipped entirely.
                                    Inv = MBString.Str_Num_Val(Dtm[1]);
                                    Bal = MBString.Str_Num_Val(Dtm[7]);

                                    if (Math.Abs(Inv) > 0 || Math.Abs(Bal) > 0)
                                        {
                                        // A fresh array keeps columns from the previous change row
                                        // from showing on this one.
                                        Str = new string[11];

                                        //set the 'Data Fields'
                                        Str[1] = Dtm[2];
                                        Str[2] = Dtm[3];
                                        Str[3] = Dtm[4];
                                        Str[4] = Dtm[5];
                                        Sts = (int)MBString.Str_Num_Val(Dtm[6]);

                                        // Status 1 shows appamt in the approved column and adds it
                                        // to Apr. Statuses 2 and 3 show reqamt in the open column
                                        // and add it to Opn. Statuses 4 to 6 only label column 5,
                                        // and any other value leaves both columns null. For
                                        // example, status 1 with appamt 500 raises Apr by 500, and
                                        // status 2 with reqamt 300 raises Opn by 300.
                                        switch (Sts)
                                            {
                                            case 1:
                                                Str[5] = "";
                                                Str[6] = MBString.Str_Fmt_Cur(Inv);
                                                Apr = Apr + Inv;
                                                break;
                                            case 2:
                                            case 3:
                                                Str[5] = MBString.Str_Fmt_Cur(Bal);
                                                Str[6] = "";
                                                Opn = Opn + Bal;
                                                break;
                                            case 4: Str[5] = "Disputed";
                                                break;
                                            case 5: Str[5] = "Void";
                                                break;
                                            case 6: Str[5] = "Rejected";
                                                break;
                                            }

                                        ReportUtilities.Rpt_Usg_Str(conn, "acrinv*chgrec,acrinv*chgtrn,acrinv*trndte,acrinv*chgdsc,acrinv*chgopn,acrinv*chgapr", RptLns[4], Str, ref Des, ref Grd, ref GlobalValues.RptHdr);

                                        string lastline1 = ReportUtilities.GetBottomDetailRows(RptLns[4] + GlobalValues.CrtLnf, Des, ref gCnt);
                                        // Each printed change row is linked to its prmchg.recnum
                                        // for drill-down.
                                        ReportUtilities.CodedReportMiracleWorker(RptLns[4], lastline1, mDrillDownController, ref gCnt, "prmchg.recnum", "acrinv*chgrec", "", "", false);

                                        }

                                    }

                                // Group 3 - Invoices

                                ReportUtilities.Rpt_Wid_Orp(conn, "5,6,7", RptLns, GlobalValues.RptHdr, ref Des, ref Grd);
                            
                                ReportUtilities.Rpt_Usg_Str(conn, Exc, RptLns[5], strArr, ref Des, ref Grd, ref GlobalValues.RptHdr);

                                Str[1] = MBString.Str_Fmt_Cur(Opn);
                                Str[2] = MBString.Str_Fmt_Cur(Apr);
                                // Prints the job's open and approved sums as a Group_Totals row.
                                ReportUtilities.Rpt_Usg_Str(conn, "acrinv*ttlopn,acrinv*ttlapr", RptLns[6], Str, ref Des, ref Grd, ref GlobalValues.RptHdr, "acrinv*ttlopn,acrinv*ttlapr", (ZalriRix.ReportManager.PageObject.eRowType)(ePrintRowType.Group_Totals));

                                // Gets the two most recent row GUIDs as a comma-separated list:
                                // the first becomes Gu and the second NU. When the list is empty,
                                // both stay empty and the formula terms built from them are blank.
                                Bm = ReportUtilities.GetLastReportGUIDs(2);
                                Gu = string.Empty;
                                NU = string.Empty;

                                if (Bm.Length > 0)
                                    {
                                    Gu = GlobalValues.CHR167 + MBString.Str_Nxt_Stx(ref Bm,",") + GlobalValues.CHR167;
                                    NU = GlobalValues.CHR167 + MBString.Str_Nxt_Stx(ref Bm, ",") + GlobalValues.CHR167;
                                    }

                                // With Opn 300, Cnt 10000 and Apr 500, the new open amount is
                                // 10800 and the new approved amount is 10500.
                                Str[1] = MBString.Str_Fmt_Cur(Opn + Cnt + Apr);
                                Str[2] = MBString.Str_Fmt_Cur(Apr + Cnt);
                                // NC pairs each field name with a formula over GUID-marked rows,
                                // using CHR164 between a name and its formula and CHR177 between
                                // entries.
                                NC = "acrinv*newopn" + GlobalValues.CHR164 + Gu + "+" + gArr + "+" + NU;
                                NC = NC + GlobalValues.CHR177 + "acrinv*newapr" + GlobalValues.CHR164 + gArr + "+" + NU;
                                ReportUtilities.Rpt_Usg_Str(conn, "acrinv*newopn,acrinv*newapr", RptLns[7], Str, ref Des, ref Grd, ref GlobalValues.RptHdr, "acrinv*newopn,acrinv*newapr", NC);

                                ReportUtilities.Rpt_Usg_Str(conn, "", RptLns[8], strArr, ref Des, ref Grd, ref GlobalValues.RptHdr);
                                ReportUtilities.Rpt_Wid_Orp(conn, "9,10", RptLns, GlobalValues.RptHdr, ref Des, ref Grd);

                                ReportUtilities.Rpt_Usg_Str(conn, Exc, RptLns[9], strArr, ref Des, ref Grd, ref GlobalValues.RptHdr, (ZalriRix.ReportManager.PageObject.eRowType)(ePrintRowType.Assigned_Total_Rows));

                                Fld = "acrinv.recnum,acrinv.invnum,acrinv.invdte,acrinv.dscrpt,acrinv.invtyp,acrinv.invttl,acrinv.slstax";
                                // In the Canada version, subttl is read in place of invttl, and
                                // case 1 below then uses it without subtracting sales tax.
                                if (GlobalValues.IsCanadaVersion) Fld = Fld.Replace("acrinv.invttl", "acrinv.subttl");

	                            // Only invoices with status below 5 are read for this job.
	                            gStmt = "Select " + Fld + " from acrinv Where acrinv.status < 5 And acrinv.jobnum= " + Job.ToString() + " Order By acrinv.recnum";
	                            Dtm = new string[8];

                                RowData dataRow = MiddleMan_Extensions.ReadData(conn, gStmt);
                                List<string> dataRows = dataRow.GetFieldData();

                                foreach (string rows in dataRows)
                                    {
                                    Dtm = MBString.ConvertToStringArray(rows);
                                    
                                    Str[1] = Dtm[1];
                                    Str[2] = Dtm[2];
                                    Str[3] = Dtm[3];
                                    Str[4] = Dtm[4];
                                    // By the field order, Dtm[5] is invtyp, so the switch below
                                    // works on the invoice type and not on the status column. Type
                                    // 1 prints and adds to InvTtl, type 2 prints "Memo" without
                                    // adding, and other types print nothing.
                                    Sts = (int)MBString.Str_Num_Val(Dtm[5]);

                                    switch (Sts)
                                        {

                                        case 1:
                                            // Active Invoice

                                            if (GlobalValues.IsCanadaVersion)
                                                {
                                                Str[5] = MBString.Str_Fmt_Cur(MBString.Str_Num_Val(Dtm[6]));
                                                InvTtl = InvTtl + MBString.Str_Num_Val(Dtm[6]);
                                                }
                                            else
                                                {
                                                // An invoice with invttl 1100 and slstax 100 prints
                                                // and adds 1000.
                                                Str[5] = MBString.Str_Fmt_Cur(MBString.Str_Num_Val(Dtm[6]) - MBString.Str_Num_Val(Dtm[7]));
                                                InvTtl = InvTtl + MBString.Str_Num_Val(Dtm[6]) - MBString.Str_Num_Val(Dtm[7]);
                                                }

                                            ReportUtilities.Rpt_Usg_Str(conn, "acrinv*invrec,acrinv*invtrn,acrinv*invdte,acrinv*invdsc,acrinv*invcnt", RptLns[10], Str, ref Des, ref Grd, ref GlobalValues.RptHdr);

                                            string lastline2 = ReportUtilities.GetBottomDetailRows(RptLns[10] + GlobalValues.CrtLnf, Des, ref gCnt);
                                            // Each printed invoice row is linked to its
                                            // acrinv.recnum for drill-down.
                                            ReportUtilities.CodedReportMiracleWorker(RptLns[10], lastline2, mDrillDownController, ref gCnt, "acrinv.recnum", "acrinv*invrec", "", "", false);
                                         
                                            break;

                                        case 2:
                                            // Memo
                                            Str[5] = "Memo";
                                            ReportUtilities.Rpt_Usg_Str(conn, "acrinv*invrec,acrinv*invtrn,acrinv*invdte,acrinv*invdsc,acrinv*invcnt", RptLns[10], Str, ref Des, ref Grd, ref GlobalValues.RptHdr);

                                            string lastline3 = ReportUtilities.GetBottomDetailRows(RptLns[10] + GlobalValues.CrtLnf, Des, ref gCnt);
                                            ReportUtilities.CodedReportMiracleWorker(RptLns[10], lastline3, mDrillDownController, ref gCnt, "acrinv.recnum", "acrinv*invrec", "", "", false);
                                            break;

                                        }

                                    }


                                ReportUtilities.Rpt_Usg_Str(conn, Exc, RptLns[11], strArr, ref Des, ref Grd, ref GlobalValues.RptHdr);

                                Str[1] = MBString.Str_Fmt_Cur(InvTtl);
                                // Prints the invoice total for the job as a Group_Totals row.
                                ReportUtilities.Rpt_Usg_Str(conn, "acrinv*ttlinv", RptLns[12], Str, ref Des, ref Grd, ref GlobalValues.RptHdr, "acrinv*ttlinv", (ZalriRix.ReportManager.PageObject.eRowType)(ePrintRowType.Group_Totals));

                                // InvGu holds the GUID of the invoice total row just printed and
                                // serves as the subtracted term in the balance formulas.
                                InvGu = GlobalValues.CHR167 + ReportUtilities.GetLastReportGUID() + GlobalValues.CHR167;
                                // Continuing the example (Opn 300, Cnt 10000, Apr 500) with InvTtl
                                // 1000, the two balances are 9800 and 9500.
                                Str[1] = MBString.Str_Fmt_Cur(Opn + Cnt - InvTtl + Apr);
                                Str[2] = MBString.Str_Fmt_Cur(Apr + Cnt - InvTtl);
                                NC = "acrinv*invbal" + GlobalValues.CHR164 + "(" + Gu + "+" + gArr + ")-" + InvGu + "+" + NU;
                                NC = NC + GlobalValues.CHR177 + "acrinv*cntbal" + GlobalValues.CHR164 + "(" + NU + "+" + gArr + ")-" + InvGu;
                                ReportUtilities.Rpt_Usg_Str(conn, "acrinv*invbal,acrinv*cntbal", RptLns[13], Str, ref Des, ref Grd, ref GlobalValues.RptHdr, "acrinv*invbal,acrinv*cntbal", NC);

                                ReportUtilities.Rpt_Usg_Str(conn, Exc, RptLns[2], strArr, ref Des, ref Grd, ref GlobalValues.RptHdr);

                                // The sums are cleared so the next job starts from zero. Cnt needs
                                // no reset because it is reassigned for each job.
                                InvTtl = 0;
                                Apr = 0;
                                Opn = 0;
                                // Gives strArr an empty array of the same length before the next
                                // job.
                                strArr = new string[strArr.GetUpperBound(0) + 1];

                                }

                            // A cancelled run leaves out the closing call, so a partly printed
                            // report is not finished.
                            if (!cancelled)
                                {
                                ReportUtilities.Rpt_End_Rpt(conn, ref Des);
                                }
                            }
                        }

                    }

            }
                
                

            catch (CustomErrorException exCustom)
                {
                Sage.Diagnostics.Log.Exception(exCustom, "", "");
                throw exCustom;
                }
            catch (NoRecordsFoundException exNoRecs)
                {
                Sage.Diagnostics.Log.Exception(exNoRecs, "", "");
                throw exNoRecs;
                }
            catch (Exception exError)
                {
                Sage.Diagnostics.Log.Exception(exError, "", "");
                // Any other exception is logged and replaced by a CustomErrorException that names
                // this method and carries only the original message.
                throw new CustomErrorException("Error in Rpt06040621. " + exError.Message);
                }
            finally
                {
                // Runs on success, cancel and every exception path, so the DataField entries never
                // keep actrec.recnum after the call.
                if (idxSaved)
                    {
                    ReportObjects.DataField1[1] = idxfld1;
                    ReportObjects.DataField2[1] =idxfld2;
                    }
                }
            }

        /// <summary>
        /// Forwards to the two-argument overload of the same name, passing null for the drill-down
        /// controller.
        /// </summary>
        public static void Rpt06070441(string[] RptLns)
            {
            Rpt06070441(RptLns, null);
            }
        }
    }
