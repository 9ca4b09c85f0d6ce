/*
 * Builds the committed cost development report, printing one section per selected job with its
 * cost codes grouped by division. Every cost code and its division are first loaded into parallel
 * 1-based arrays. Then, for each job, fresh per-cost-code amount arrays are refilled through the
 * Red_ helpers, and the cost codes are walked in division order. Rows with any nonzero amount are
 * printed, a finished division is flushed through Committed_Cost_Developer_PrtDiv when the
 * division changes, and a job total line closes each job. The two ReportObjects data fields that
 * are overwritten for the run are restored on exit.
 */
using NorveTor.SQL;
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using ZalriRix.ReportManager;
using ZalriRix.StringUtilities;
using ZalriRix.FileUtilities;
using ZalriRix.PathUtilities;
using ZalriRix.DataAccess;
using ZalriRix.NumberUtilities;
using ZalriRix.PrintingUtilities;
using ZalriRix.DateUtilities;
using ZalriRix.DrillDown;

namespace ZalriRix.Reporting
{
    public partial class ProjectManagementReports
    {
        /*=======================================================*/
        /*      Committed Cost Development (Developer)           */
        /*=======================================================*/
        public static void Rpt06011251(string[] RptLns, ZalriRix.DrillDown.Controller drillDownController)
        {
            string Sql = string.Empty;
            // These arrays are indexed from 1 to Nmr, parallel to Dbm, so slot 0 is never filled;
            // the per-job ones are reallocated at Nmr + 1 inside the job loop.
            decimal[] Budget = new decimal[0];
            decimal[] Proposals = new decimal[0];
            decimal[] Pos = new decimal[0];
            decimal[] Bui = null;
            // Shared print row: slots 1 to 8 are refilled for each cost code row, and slots 1 to 5
            // are reused for the job total line.
            string[] Rr = new string[11];
            decimal[] PrvDiv = new decimal[0];
            decimal[] Dbm = new decimal[0];

            string RptCol = string.Empty;
            string RptFld = string.Empty;
            string RptWhr = string.Empty;
            string LcvCrt = string.Empty;

            string RdrHdr = string.Empty;

            // The drill-down options are set before any query runs, and this report has report
            // option code 06011251.
            ZalriRix.DrillDown.DDManager.SetReportCheckBox1(GlobalValues.RptCk1);
            ZalriRix.DrillDown.DDManager.SetReportCheckBox2(GlobalValues.RptCk2);
            ZalriRix.DrillDown.DDManager.SetReportCheckBox3(0);
            ZalriRix.DrillDown.DDManager.SetReportCheckBox4(0);
            ZalriRix.DrillDown.DDManager.SetDrillDownReportOption("06011251");

            // Kept in the static field so the drill-down call in the row loop can reach the
            // controller.
            mDrillDownController = drillDownController;           //Only Used For Drilldown Reports

            try
            {
                using (Connection Cnn = DatabaseConnection.singleton.Database.CreateConnection())
                {
                    int RptSkp = 0;
                    int Nmr = 0;
                    string crtJobNum = string.Empty;
                    string Sel = string.Empty;
                    int SlN = 0;
                    int SlR = 0;
                    string RepSel = string.Empty;
                    int Red = 0;
                    int ReRed = 0;
                    decimal Csr = 0;
                    string RepNum = string.Empty;
                    string[] RptRws = new string[1];
                    decimal TotBdgcom = 0;
                    decimal TotPrpjct = 0;
                    decimal TotPocom = 0;
                    decimal TotTtlPc = 0;
                    decimal TotNcm = 0;
                    decimal TotPrvdns = 0;
                    decimal TotBdgccm = 0;
                    decimal TotPrjccm = 0;
                    decimal Tot_pocciccm = 0;
                    decimal TotTtlccm = 0;
                    decimal TotNcmccm = 0;
                    decimal TotPrvccm = 0;
                    int Rec_cnt = 0;
                    string Prtdiv = "";
                    string RdrNbl = string.Empty;
                    int RdrNsl = 0;
                    int LinCnt = 0;
                    decimal IndIdn = 0;
                    string IndPrv = string.Empty;
                    decimal IndDbm = 0;
                    decimal LstDiv = 0;


                    //Set the report option button from the report option
                    switch (GlobalValues.RptOpt)
                    {
                        // The report option is mapped to a different button number: 1 (all) to 3,
                        // 2 (purchase orders) to 1, and 3 (subcontracts) to 2.
                        case 1:
                            ZalriRix.DrillDown.DDManager.SetReportOptionButton(3);
                            break;
                        case 2:
                            ZalriRix.DrillDown.DDManager.SetReportOptionButton(1);
                            break;
                        case 3:
                            ZalriRix.DrillDown.DDManager.SetReportOptionButton(2);
                            break;
                    }

                    //Include open changes when the first report checkbox is set

                    if (GlobalValues.RptCk1 == 1)
                    {
                        // Passed to Red_Chg as its skip flag; it stays 0 when the checkbox is
                        // clear.
                        RptSkp = -1;
                    }

                    /*Always Get Divisions And Put In Array  */

                    RptCol = "cstcde.recnum,cstcde.divnum";
                    // Ordering by division and then record number keeps the cost codes of one
                    // division next to each other, which the division break test in the row loop
                    // depends on.
                    RptFld = "Select " + RptCol + " From cstcde order by cstcde.divnum,cstcde.recnum";
                    RptRws = new string[3];
                    
                    
                   RowData results = MiddleMan_Extensions.ReadData(Cnn, RptFld);
                    List<string> rtnList = results.GetFieldData();
                    foreach (string rowdata in rtnList)
                    {
                        // Field 1 is the cost code record number and field 2 its division,
                        // matching the order of RptCol.
                        RptRws = MBString.ConvertToStringArray(rowdata);
                        Nmr++;
                        // Each row grows both arrays by one slot and copies the old contents
                        // across, so after three rows Nmr is 3 and the arrays have length 4 with
                        // data in slots 1 to 3.
                        decimal[] vTemp = new decimal[Nmr + 1];
                        Array.Copy(Dbm, vTemp, Math.Min(Dbm.Length, vTemp.Length));
                        Dbm = vTemp;
                        Dbm[Nmr] = MBString.Str_Num_Val(RptRws[1]);   // Cost Codes
                        decimal[] vTemp2 = new decimal[Nmr + 1];
                        Array.Copy(PrvDiv, vTemp2, Math.Min(PrvDiv.Length, vTemp2.Length));
                        PrvDiv = vTemp2;
                        PrvDiv[Nmr] = MBString.Str_Num_Val(RptRws[2]);  //Divisions

                    }

                    /*Always Get Actual Jobs */

                    RepNum = ReportObjects.DataField1[1];
                    // Saved here and restored in the finally block and on the early return,
                    // because the first entries of both data fields point at the job record number
                    // while the report helpers below run.
                    crtJobNum = ReportObjects.DataField2[1];
                    ReportObjects.DataField1[1] = "actrec.recnum";
                    ReportObjects.DataField2[1] = "actrec.recnum";
                    try
                    {

                    /* Report Specific Where Clause */

                    ReportUtilities.Rpt_Whr_Rpt(Cnn, "actrec.recnum", ref LcvCrt);
                    // With no report-specific criteria, every job whose record number is greater
                    // than zero is selected.
                    if ( LcvCrt=="")
                    {
                        Sql = "Select recnum,jobnme from actrec Where recnum > 0 order by actrec.recnum";
                    }
                    else
                    {
                        Sql = "Select recnum,jobnme from actrec Where " + LcvCrt + " order by actrec.recnum";
                    }

                    /*Cost Code Budget Proposal Detail */
                    Sel = "cstcde.recnum,cstcde.divnum,actrec.recnum,actrec.jobnme";
                    // This detail selection is only assembled and passed to Rpt_Chk_Scr with the
                    // report fields and where clause; the amounts are read later by the per-job
                    // helpers.
                    Sel += ",bdglin.cstcde,bdglin.ttlbdg";
                    Sel += ",prplin.cstcde,prplin.ttlpr";
                    Sel += ",prmchg.status,sbcgln.bdgprc,sbcgln.cstcde,sbcgln.vndctc,prmchg.status,prmchg.jobnum";
                    // Subcontract line columns are added only for option 1 (all) or 3
                    // (subcontracts), and purchase order line columns below only for option 1 or
                    // 2.
                    if (GlobalValues.RptOpt==1||GlobalValues.RptOpt==3)        // 1 = All,3=Subcontracts only
                          {   Sel += ",sbcnln.cstcde,sbcnln.amount";}

                    Sel += ",jobcst.cstcde,jobcst.cstamt,jobcst.lgrrec";

                    if(GlobalValues.RptOpt==1||GlobalValues.RptOpt==2)      //1 = All,2=Purchase Orders only
                    {    Sel += ",pcorln.cstcde,pcorln.linqty,pcorln.rcvdte,pcorln.cancel,pcorln.linprc,pchord.recnum,pchord.taxdst,pcorln.gstsbj,pcorln.pstsbj,pcorln.hstsbj,pchord.vndnum,pcorln.taxabl";    }

                    /*Define Report Fields */

                    RptFld = StandardReports.Rpt_Fld_Clc();

                    /*Define Where Clause For Data Fields */

                    RptWhr = StandardReports.Rpt_Whr_Fld();

                    /*Combine Selection With Report Fields And Where Clause */

                    Sel = Sel + RptFld + RptWhr;

                    // A result of -1 stops the report: the stop light is set and the data fields
                    // are put back before returning.
                    if ((StandardReports.Rpt_Chk_Scr(ref Sel)) == -1)
                    {
                        PrintingStopLight.IsRed = true;
                        ReportObjects.DataField1[1] = RepNum;
                        ReportObjects.DataField2[1] = crtJobNum;
                        return;
                    }

                    string HdrPrt = string.Empty;
                    // The header text is made of lines split by CrtLnf, and each line holds
                    // tab-separated parts.
                    RdrHdr = GlobalValues.RptHdr;
                    string HdrScr = GlobalValues.RptHdr;
                    while (HdrScr.Length > 0)
                    {

                        /*Lines Length Calculation With Columns */
                        LinCnt = (int)(LinCnt + MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref HdrScr, "\t")));
                        HdrPrt = MBString.Str_Nxt_Str(2, ref HdrScr, GlobalValues.CrtLnf);
                    }
                    // Each job restarts its line count from this value.
                    int LinBgn = LinCnt;
                    /*Open Actual Jobs Report File  */

                    RowData results2 = MiddleMan_Extensions.ReadData(Cnn,Sql,false,out RepSel,false,false);
                       List<string> rtnList2 = results2.GetFieldData();
                    SlN = rtnList2.Count;
                    // The field count is the comma count plus one, so a selection of
                    // "recnum,jobnme" gives SlR 2 and a row array of length 3.
                    SlR = MBString.Str_Ins_Cnt(RepSel, ",") + 1;
                    RptRws = new string[SlR + 1];
                    // If no jobs are selected, the stop light is set and NoRecordsFoundException
                    // is thrown, which the outer handler logs and rethrows.
                    if(SlN==0)
                    {
                        PrintingStopLight.IsRed = true;
                        throw (new NoRecordsFoundException());
                    }
                    foreach (string w in rtnList2)
                    {
                     RptRws = MBString.ConvertToStringArray(w);
                     // The header and line count are reset for every job, so each job starts a new
                     // report section.
                     RdrHdr = GlobalValues.RptHdr;
                     LinCnt = LinBgn;
                     // Pending Windows Forms messages are processed before the stop light is
                     // checked, so a change to the flag made while they are handled is seen here
                     // and ends the job loop.
                     Application.DoEvents();
                     if(PrintingStopLight.IsRed)
                        {
                            break;
                        }
                        // Field 1 is the job record number, which every Red_ helper receives
                        // below, and field 2 is the job name used in the selection text.
                        Csr = MBString.Str_Num_Val(RptRws[1]);
                        GlobalValues.RepSel = "Job# " + Csr.ToString() + " " + RptRws[2];
                        GlobalValues.RepSel += ", Includes";
                      switch (GlobalValues.RptOpt)
                      {
                            case 1:
                                GlobalValues.RepSel += " POs and Subcontracts";
                                break;
                            case 2:
                                GlobalValues.RepSel += " Purchase Orders";
                                Red = -1;
                                break;
                            case 3:
                                GlobalValues.RepSel += " Subcontracts";
                                break;
                      }
                      if ( GlobalValues.RptCk1==1)
                      {
                       GlobalValues.RepSel += ", Open Changes";
                      }
                      if ( GlobalValues.RptCk2==1)
                      {
                       GlobalValues.RepSel += ", PO Sales Tax";
                      }

                       // The assembled selection text is passed with width 60 and a comma
                       // separator.
                       ReportUtilities.Rpt_Sze_Txt(60, ref GlobalValues.RepSel,",");
                       /*Reinitialize Print Array */

                       decimal[] Mtl = new decimal[Nmr + 1];
                       // All amount arrays and job totals are recreated for each job, so one job's
                       // amounts never carry over into the next.
                       decimal[] PrM = new decimal[Nmr + 1];
                       decimal[] Oth = new decimal[Nmr + 1];
                       Budget = new decimal[Nmr + 1];
                       Pos = new decimal[Nmr + 1];
                       Proposals = new decimal[Nmr + 1];
                       Bui = new decimal[Nmr + 1];
                       decimal TotMtl = 0;
                       decimal TotPrm = 0;
                       decimal TotOth = 0;

                       /* Budget Prorate Amount by Cost Codes              */
                       Red_Bgr(Cnn, Csr, Dbm, Mtl);

                       /*Get Amounts By Job By Division        */
                       Red_Prp(Cnn, Csr, Dbm, Proposals);

                       /*Get Commitment Amounts By Job By Division        */
                       Red_Chg(Cnn, Csr, RptSkp, Dbm, Budget, PrM, Red);

                       /** Subs Option Selected                            */
                       if (GlobalValues.RptOpt==1||GlobalValues.RptOpt==3) { Red_Sbc(Cnn,Csr,Dbm,PrM); }

                       /** Actual Costs                                    */
                       Red_Jst(Cnn, Csr, Dbm, Pos, PrM, ReRed, Red);

                       /** Purchase Orders Option Selected */
                       if (GlobalValues.RptOpt==1||GlobalValues.RptOpt==2) { Red_Pbl(Cnn,Csr,Dbm,Bui,ReRed, GlobalValues.RptCk2);}

                       /** Loop through Report Print array creation         */
                       for (int w1 = 1; w1 <= Nmr; w1++)
                       {
                           // In the row loop, slot w1 of every amount array belongs to cost code
                           // Dbm[w1] in division PrvDiv[w1].
                           IndDbm = Dbm[w1];
                           // A division break: for divisions 1, 1, 2 the first row differs from
                           // the starting LstDiv of 0 and loads division 1's name, and the third
                           // row flushes division 1 before loading division 2.
                           if (PrvDiv[w1] != LstDiv)
                           {
                               // A division is flushed only if it printed at least one row,
                               // because LstDiv and Rec_cnt change only when a row is printed.
                               if (Rec_cnt > 0)
                               {
                                   Committed_Cost_Developer_PrtDiv(Cnn, GlobalValues.RptCk5, ref Prtdiv, RptLns, Rr, ref RdrHdr, ref LinCnt, ref GlobalValues.RptHdr, ref RdrNbl, ref RdrNsl, Csr, ref TotBdgcom, ref TotPrpjct, ref TotPocom, ref TotTtlPc, ref TotNcm, ref TotPrvdns, ref TotBdgccm, ref TotPrjccm, ref Tot_pocciccm, ref TotTtlccm, ref TotNcmccm, ref TotPrvccm);
                               }

                               IndIdn = PrvDiv[w1];      //Division Array 

                               // The division name is read from cstdiv by record number, for the
                               // header printed before the division's first shown row.
                               IndPrv = MiddleMan.GetField(Cnn, "cstdiv", "divnme", IndIdn.ToString(), "recnum");
                               Rec_cnt = 0;
                           }

                           // A cost code is printed only if at least one of its seven amounts is
                           // nonzero.
                           if (System.Math.Abs(Mtl[w1]) > 0 || Math.Abs(Budget[w1]) > 0 || Math.Abs(Pos[w1]) > 0 || Math.Abs(PrM[w1]) > 0 || Math.Abs(Bui[w1]) > 0 || Math.Abs(Oth[w1]) > 0 || Math.Abs(Proposals[w1]) > 0) 
                           {
                               // The division header is printed once, before the first shown row
                               // of the division; zeroing IndIdn afterwards stops later rows from
                               // repeating it.
                               if (IndIdn > 0)
                               {
                                   Rr[1] = IndIdn.ToString().Trim();
                                   Rr[2] = IndPrv;

                                   ReportUtilities.Rpt_Wid_Orp(Cnn, "1,2", RptLns, GlobalValues.RptHdr, ref RdrHdr, ref LinCnt);
                                   ReportUtilities.Rpt_Usg_Str(Cnn, "sbcgln*divnum,sbcgln*divnme", RptLns[1], Rr, ref RdrHdr, ref LinCnt, ref GlobalValues.RptHdr, PageObject.eRowType.RPT_HDR_DTL);
                                   RdrNbl = ReportUtilities.GetBottomDetailRows(RptLns[1] + GlobalValues.CrtLnf, RdrHdr, ref RdrNsl);
                                   // Adds drill-down support to the division header row, linking
                                   // cstdiv.recnum to the sbcgln*divnum field.
                                   ReportUtilities.CodedReportMiracleWorker(RptLns[1], RdrNbl, mDrillDownController, ref RdrNsl, "cstdiv.recnum", $"sbcgln*divnum", "", "", false);
                                   IndIdn = 0;
                               }

                               if (IndDbm > 0)
                               {
                                   // The cost code keeps three decimals, so 12.5 prints as 12.500
                                   // and 0.25 as 0.250.
                                   Rr[1] = IndDbm.ToString("##############0.000");
                                   Rr[2] = MiddleMan.GetField(Cnn, "cstcde", "cdenme", IndDbm.ToString(), "recnum");
                               }
                               else
                               {
                                   Rr[1] = "";
                                   Rr[2] = "";
                               }

                               // The formatted text is parsed back into the totals, so the totals
                               // add up the rounded values that are printed.
                               Rr[3] = MBString.Str_Fmt_Num(Proposals[w1]);
                               TotBdgcom += MBString.Str_Num_Val(Rr[3]);
                               TotMtl += MBString.Str_Num_Val(Rr[3]);
                               Rr[6] = MBString.Str_Fmt_Num(Pos[w1]);
                               TotPrpjct += MBString.Str_Num_Val(Rr[6]);
                               TotOth += MBString.Str_Num_Val(Rr[6]);

                               // PO + SUB
                               if (PrM[w1] + Bui[w1] != 0)
                               {
                                   // When PO plus subcontract commitments are nonzero they form
                                   // the committed column; for example, with proposal 1000, PrM
                                   // 600, Bui 150 and Pos 200, column 4 is 750, column 7 is 550
                                   // and column 8 is 250.
                                   Rr[4] = MBString.Str_Fmt_Num(PrM[w1] + Bui[w1]);
                                   TotPocom += MBString.Str_Num_Val(Rr[4]);
                                   TotPrm += MBString.Str_Num_Val(Rr[4]);
                                   Rr[5] = "";
                                   Rr[7] = MBString.Str_Fmt_Num(PrM[w1] + Bui[w1] - Pos[w1]);
                                   Rr[8] = MBString.Str_Fmt_Num(Proposals[w1] - (PrM[w1] + Bui[w1]));
                               }
                               else
                               {
                                   // With no commitment the proposal is shown as committed and
                                   // flagged with "*"; for example, with proposal 1000 and Pos
                                   // 200, column 4 is 1000 and column 7 is 800.
                                   Rr[4] = MBString.Str_Fmt_Num(Proposals[w1]);
                                   TotPocom += MBString.Str_Num_Val(Rr[4]);
                                   TotPrm += MBString.Str_Num_Val(Rr[4]);
                                   TotTtlPc += MBString.Str_Num_Val(Rr[4]);
                                   Rr[5] = "*";
                                   Rr[7] = MBString.Str_Fmt_Num(Proposals[w1] - Pos[w1]);
                                   Rr[8] = MBString.Str_Fmt_Num(Proposals[w1] - Proposals[w1]);
                               }
                               // LstDiv changes only here, once a row has actually printed, so
                               // empty divisions never become the last division.
                               LstDiv = PrvDiv[w1];
                               Rec_cnt++;
                               // Each row is added to the pending division text as tab-separated
                               // columns ending in a carriage return, and
                               // Committed_Cost_Developer_PrtDiv prints it at the next division
                               // break.
                               Prtdiv = Prtdiv + Rr[1] + "\t" + Rr[2] + "\t" + Rr[3] + "\t" + Rr[4] + "\t" + Rr[5] + "\t" + Rr[6] + "\t" + Rr[7] + "\t" + Rr[8] + "\r";
                           }

                       }

                       /** Print Division and Commitment Cost Change Order        */
                       if (Rec_cnt > 0)
                       {
                            // Flushes the last division of the job, which has no following
                            // division change to trigger it.
                            Committed_Cost_Developer_PrtDiv(Cnn,GlobalValues. RptCk5,ref Prtdiv,RptLns,Rr,ref RdrHdr,ref LinCnt,ref GlobalValues.RptHdr,ref RdrNbl,ref RdrNsl,Csr,ref TotBdgcom,ref TotPrpjct,ref TotPocom,ref TotTtlPc,ref TotNcm,ref TotPrvdns,ref TotBdgccm,ref TotPrjccm,ref Tot_pocciccm,ref TotTtlccm,ref TotNcmccm,ref TotPrvccm);
                        }
                       /**Format budget proposed committed total change net committed and prorate */

                       Rr[1] = MBString.Str_Fmt_Num(TotMtl);
                       // The job total for committed is TotPrm, which already holds the proposals
                       // shown as committed. Column 4 subtracts actuals from it, and column 5
                       // subtracts it from the proposal total.
                       Rr[2] = MBString.Str_Fmt_Num(TotPrm);
                       Rr[3] = MBString.Str_Fmt_Num(TotOth);
                       // Column 4 of the job total is the committed total minus the actual total,
                       // and column 5 is the proposal total minus the committed total.
                       Rr[4] = MBString.Str_Fmt_Num(TotPrm - TotOth);
                       Rr[5] = MBString.Str_Fmt_Num(TotMtl - TotPrm);

                      // Print Total line 
                      ReportUtilities.Rpt_Usg_Str(Cnn, "sbcgln*budchg,sbcgln*comcst,sbcgln*cstdte,sbcgln*comdte,sbcgln*bdgcom", RptLns[6], Rr, ref RdrHdr, ref LinCnt, ref GlobalValues.RptHdr, PageObject.eRowType.RPT_GTL_DTL);

                       /*Rezero The Page Running Totals */

                       TotBdgcom = 0;
                       // The job totals start from zero for the next job.
                       TotPrpjct = 0;
                       TotPocom = 0;
                       TotTtlPc = 0;
                       TotMtl = 0;
                       TotPrm = 0;
                       TotOth = 0;

                       /*End Of Report Printing                                                     */
                       ReportUtilities.Rpt_End_Rpt(Cnn, ref RdrHdr);
                       // Line count, row count and last division are reset so that the next job
                       // starts a fresh page count and its first cost code triggers a division
                       // header.
                       LinCnt = 0;
                       Rec_cnt = 0;
                       LstDiv = 0;
                       // A fresh row array of the same size is allocated before the next job row
                       // is read.
                       RptRws = new string[RptRws.GetUpperBound(0) + 1];
                }      // All Report Lines
                    }
                    finally
                    {
                // Runs on normal exit, on the early return and on any exception, so the caller
                // always gets back the data field values it had before the report.
                ReportObjects.DataField1[1] = RepNum;
                ReportObjects.DataField2[1] = crtJobNum;
                    }
            }

        }
            catch (CustomErrorException Bbw)
            {
                Sage.Diagnostics.Log.Exception(Bbw, "", "");
                 // Custom errors and no-records exceptions are logged and rethrown unchanged, so
                 // callers can tell the two cases apart.
                 throw (Bbw);
            }
            catch (NoRecordsFoundException Brr)
            {
                Sage.Diagnostics.Log.Exception(Brr, "", "");
                 throw (Brr);
            }
            catch (Exception Bkk)
            {
                Sage.Diagnostics.Log.Exception(Bkk, "", "");
                // Any other exception is logged and wrapped in a CustomErrorException whose
                // message names this report method.
                throw (new CustomErrorException("Error in Rpt06011251. " + Bkk.Message));
            }
        }

        /*==================================================================================================== */
        /*      Subroutine For Calling Overload                                                                */
        /*==================================================================================================== */

        public static void Rpt06011331(string[] RptLns)
        {
            // Forwards to the two-argument overload with no drill-down controller.
            Rpt06011331(RptLns, null);
        }

    }
}
