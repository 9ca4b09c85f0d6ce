/*
 * Builds a job cost comparison for up to four completed jobs, listing each cost code with nonzero
 * cost in any chosen job under its division. Rpt06011331 checks the job list in
 * ReportObjects.Selection1[1], loads cost codes in division order and has Red_Jst_Jbs fill one
 * cost array per job, aligned by index with the cost codes. It then fills the shared header
 * template GlobalValues.RptHdr with job names and square footage. Next it walks the cost codes
 * with a division control break that hands collected rows and running sums to
 * Completed_Jobs_SqFt_Compare_PrtDiv. It ends with total cost, selling price and profit lines
 * carrying Excel formulas built from cell GUIDs.
 */
using NorveTor.SQL;
using ZalriRix.BusinessLogic;
using ZalriRix.DataAccess;
using ZalriRix.DateUtilities;
using ZalriRix.ReportManager;
using ZalriRix.StringUtilities;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Sage.Diagnostics;
using ZalriRix.DrillDown;
using ZalriRix.PrintingUtilities;

namespace ZalriRix.Reporting
{
    public partial class ProjectManagementReports
    {
        #region Report 06011331 Job Cost Comparison

        /// <summary>
        /// RptLns holds the report line templates: index 1 is the division line, and 4, 5 and 6 are
        /// used for the closing sections. Every failure leaves as a CustomErrorException or
        /// NoRecordsFoundException after being logged.
        /// </summary>
        public static void Rpt06011331(string[] RptLns, ZalriRix.DrillDown.Controller drillDownController)
        {
            // Working row of print values. Slots are used from index 1, and slot 0 is never set.
            // The array is replaced before each detail row and each closing line so values from
            // the previous line do not carry over.
            var Rpt06011331Selection = new string[15];

            // Parallel 1-based arrays: Costcodearr[i] is a cost code record number and
            // Coddivarr[i] is its division. Index 0 is left unused so that loop01 can run from 1
            // to Costcdenbr.
            decimal[] Costcodearr = { };
            decimal[] Coddivarr = { };
            int Costcdenbr = 0;
            decimal Coddivnbr = 0;
            decimal Divnbr = 0;
            decimal JbsCstCdeNbr = 0;
            string Fldlst = string.Empty;
            string Clc3dw = string.Empty;
            string Fld3dw = string.Empty;
            string Rpthdr = string.Empty;
            string srclin = string.Empty;
            int recsrc = 0;
            string srchdr = string.Empty;
            string rpttte = string.Empty;
            string Cstnck = string.Empty;
            string Drlrws = string.Empty;
            int Drlsrc = 0;
            string Wrkcln = string.Empty;
            string Jbslst = string.Empty;
            string Jbsidr = string.Empty;
            string Jbsitm = string.Empty;
            int Jbsnbr = 0;
            int SlsJobSts = 0;
            // Job numbers of the up to four selected jobs, in list order. A value of 0 marks an
            // unused slot, and the tests Jbs2nr > 0 and similar use this to skip columns.
            decimal Jbs1nr = 0;
            decimal Jbs2nr = 0;
            decimal Jbs3nr = 0;
            decimal Jbs4nr = 0;
            string Jbsnme1 = string.Empty;
            string Jbsnme2 = string.Empty;
            string Jbsnme3 = string.Empty;
            // Square footage of each job, read from actrec.sqarft. When it is 0, per-square-foot
            // columns are left empty for that job, which avoids dividing by zero.
            decimal Sqfact1 = 0;
            decimal Sqfact2 = 0;
            decimal Sqfact3 = 0;
            decimal Sqfact4 = 0;

            // Per-row averaging state. dgtcnt and totgnd average the positive job costs, while
            // Avgcnt and avg1amt average the nonzero per-square-foot values. avgamtgnd and
            // avgsfgnd sum those row averages over the whole report.
            int dgtcnt = 0;
            int Avgcnt = 0;
            decimal avg1amt = 0;
            decimal totgnd = 0;
            decimal avgamtgnd = 0;
            decimal avgsfgnd = 0;
            string DtlIns = string.Empty;

            // Report-wide job totals. This method only zeroes them at the end, and their values
            // come through the ref arguments of Completed_Jobs_SqFt_Compare_PrtDiv. Jb1prc to
            // Jb4prc are the selling prices read from actrec.actprc.
            decimal Jb1ttl = 0;
            decimal Jb1sft = 0;
            decimal Jb1prc = 0;
            decimal Jb2ttl = 0;
            decimal Jb2sft = 0;
            decimal Jb2prc = 0;
            decimal Jb3ttl = 0;
            decimal Jb3sft = 0;
            decimal Jb3prc = 0;
            decimal Jb4ttl = 0;
            decimal Jb4sft = 0;
            decimal Jb4prc = 0;

            // Running sums for the current division. They are passed by ref to
            // Completed_Jobs_SqFt_Compare_PrtDiv at each division break.
            int Divcnt = 0;
            decimal Divamt = 0;
            decimal Divsqf = 0;
            decimal Divjb1 = 0;
            decimal Dvsf1 = 0;
            decimal Divjb2 = 0;
            decimal Dvsf2 = 0;
            decimal Divjb3 = 0;
            decimal Dvsf3 = 0;
            decimal Divjb4 = 0;
            decimal Dvsf4 = 0;
            decimal Divavg = 0;
            decimal Divasf = 0;

            // GUIDs of the header square footage cells, captured only while each header token is
            // replaced. They stay empty for unselected jobs, so the formula pieces for those jobs
            // are left out.
            string Jb1srfGuid = "";
            string Jb2srfGuid = "";
            string Jb3srfGuid = "";
            string Jb4srfGuid = "";

            string MyJbguid = "";

            // Placeholders wrapped in GlobalValues.CHR167 that name the cost and per-square-foot
            // columns inside the Excel formula strings built for the price and profit lines.
            string Jbscst1 = string.Empty;
            string JbsJbt1 = string.Empty;
            string Jbscst2 = string.Empty;
            string JbsJbt2 = string.Empty;
            string Jbscst3 = string.Empty;
            string JbsJbt3 = string.Empty;
            string Jbscst4 = string.Empty;
            string JbsJbt4 = string.Empty;

            // Set when the stop light turns red during the detail loop. The closing sections are
            // then skipped, but the header template is still restored.
            bool Aborted = false;

            // These class-level fields must be set before printing, because the drill-down call on
            // each division line uses mDrillDownController.
            mDrillDownController = drillDownController;
            mDrillReportRPF = "06010221.RPF";

            try
            {
                #region main routine
                // Every query and print call in the report goes through this one connection, which
                // is disposed when the block ends.
                using (var cn = DatabaseConnection.singleton.Database.CreateConnection())
                {
                    // With no job list there is nothing to compare, so the report stops before any
                    // query runs.
                    if (ReportObjects.Selection1[1].Trim().Length == 0)
                    {
                        // Added to override printing statuslight Red on failure to print
                        PrintingStopLight.IsRed = true;
                        throw new CustomErrorException("Unable to continue. Job selection criteria needs to be entered.");
                    }

                    // Jbslst keeps the full trimmed list. Jbsidr is the working copy passed by ref
                    // to Str_Nxt_Str, and the loop ends once it is empty. Because the trimmed list
                    // is not empty, at least one pass runs and Jbsnbr ends at 1 or more, which
                    // later divisions by Jbsnbr rely on.
                    Jbslst = ReportObjects.Selection1[1].Trim();
                    Jbsidr = Jbslst;
                    {
                        while (Jbsidr.Length > 0)
                        {
                            Jbsitm = MBString.Str_Nxt_Str(1, ref Jbsidr, ",");
                            Jbsnbr = Jbsnbr + 1;
                            // The status check runs before the count check, so a fifth job is
                            // status-checked first and only then rejected by the limit. Any status
                            // other than 5 aborts the report.
                            SlsJobSts = JobWarnings.GetJobSystemStatus(cn, MBString.Str_Num_Val(Jbsitm));
                            if (SlsJobSts != 5)
                            {
                                // Added to override printing statuslight Red on failure to print
                                PrintingStopLight.IsRed = true;
                                throw new CustomErrorException("Unable to continue. Job# " + Jbsitm + " in the job selection criteria does not have a completed system status. All jobs in the 'In List' job selection criteria need to have a completed system status.");
                            }

                            if (Jbsnbr > 4)
                            {
                                // Added to override printing statuslight Red on failure to print
                                PrintingStopLight.IsRed = true;
                                throw new CustomErrorException("Unable to continue. Job selection criteria is limited to 4 jobs for this report.");
                            }

                            // Jobs fill the slots in list order. For example, "101,205" gives
                            // Jbs1nr = 101, Jbs2nr = 205 and Jbsnbr = 2, and slots 3 and 4 stay 0.
                            switch (Jbsnbr)
                            {
                                case 1:
                                    Jbs1nr = MBString.Str_Num_Val(Jbsitm);   //selected job number 1 to compare
                                    break;
                                case 2:
                                    Jbs2nr = MBString.Str_Num_Val(Jbsitm);   //selected job number 2 to compare
                                    break;
                                case 3:
                                    Jbs3nr = MBString.Str_Num_Val(Jbsitm); //selected job number 3 to compare
                                    break;
                                case 4:
                                    Jbs4nr = MBString.Str_Num_Val(Jbsitm); //selected job number 4 to compare
                                    break;
                            }


                        }
                    }

                    // cost code recnum and division sort sequence
                    Fldlst = "cstcde.recnum,cstcde.divnum";
                    // Ordering by division and then record number groups each division's cost
                    // codes together. The control break in the detail loop depends on that
                    // grouping.
                    Wrkcln = "Select " + Fldlst + " From cstcde order by cstcde.divnum,cstcde.recnum";

                    string[] SlsArr = new string[3];

                    var results = cn.ReadData(Wrkcln);
                    List<string> resultsList = results.GetFieldData();
                    foreach (string item in resultsList)
                    {
                        // Positions 1 and 2 of the converted row are read as recnum and divnum, in
                        // the order of Fldlst. Both arrays grow by one slot per row so they stay
                        // the same length.
                        SlsArr = MBString.ConvertToStringArray(item);
                        Costcdenbr = Costcdenbr + 1;
                        Array.Resize(ref Costcodearr, Costcdenbr + 1);
                        Costcodearr[Costcdenbr] = MBString.Str_Num_Val(SlsArr[1]);
                        Array.Resize(ref Coddivarr, Costcdenbr + 1);
                        Coddivarr[Costcdenbr] = MBString.Str_Num_Val(SlsArr[2]);
                    }

                    // One cost slot per cost code, indexed like Costcodearr, with index 0 unused.
                    // Unselected job numbers (0) are passed as well, so their arrays are expected
                    // to stay zero.
                    decimal[] Js1cstarr = new decimal[Costcdenbr + 1];
                            decimal[] Js2cstarr = new decimal[Costcdenbr + 1];
                            decimal[] Js3cstarr = new decimal[Costcdenbr + 1];
                            decimal[] Js4cstarr = new decimal[Costcdenbr + 1];

                    Red_Jst_Jbs(cn, Costcodearr, Jbs1nr, Js1cstarr, Jbs2nr, Js2cstarr, Jbs3nr, Js3cstarr, Jbs4nr, Js4cstarr);//fills in js arrays




                    // Field list handed to the standard report field checks, extended with the
                    // calculated and where-clause fields from StandardReports.
                    Fldlst = "cstcde.recnum,cstcde.divnum,actrec.recnum,actrec.jobnme,actrec.actprc,actrec.sqarft,jobcst.cstcde,jobcst.cstamt"; //init fields
                    Clc3dw = StandardReports.Rpt_Fld_Clc();//add in calc field into field list
                    Fld3dw = StandardReports.Rpt_Whr_Fld(); //add in where field into field list
                    Fldlst = Fldlst + Clc3dw + Fld3dw; //create the field list

                    // When field validation fails, the stop light is set and the current header is
                    // saved. The report body is skipped, but the saved header is still restored below.
                    if (StandardReports.Rpt_Chk_Scr(ref Fldlst) == -1) //validate fields
                    {
                        // Added to override printing statuslight Red on failure to print
                        PrintingStopLight.IsRed = true;
                        Rpthdr = GlobalValues.RptHdr;
                    }
                    else
                    {
                        // Selection text shown on the report, passed to Rpt_Sze_Txt with 60 and a
                        // comma.
                        GlobalValues.RepSel = "Comparing Job(s) " + ReportObjects.Selection1[1];
                        ReportUtilities.Rpt_Sze_Txt(60, ref GlobalValues.RepSel, ",");

                        // The header is saved while its placeholders are still in place, before
                        // the Replace calls below. Restoring it at the end lets the next run find
                        // the same tokens; without this, a second run would find nothing to
                        // replace.
                        Rpthdr = GlobalValues.RptHdr;

                        // GetField returns job name, square footage and price separated by tabs,
                        // and they are read off in that order. Jbsnme1 serves as the buffer being
                        // consumed, and the name goes into Jbsnme2. Job 1 has no > 0 test because
                        // the list always fills slot 1.
                        Jbsnme1 = MiddleMan.GetField(cn, "actrec", "jobnme,sqarft,actprc", Jbs1nr.ToString(), "recnum");
                        Jbsnme2 = MBString.Str_Nxt_Str(1, ref Jbsnme1, "\t");
                        Sqfact1 = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref Jbsnme1, "\t"));
                        Jb1prc = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref Jbsnme1, "\t"));

                        GlobalValues.RptHdr = GlobalValues.RptHdr.Replace("sbcgln*jobnm1", Jbs1nr.ToString() + " - " + Jbsnme2);
                        // In Excel output the GUID is inserted on the square footage token and
                        // read back before the Replace below removes the token. This order is
                        // required; the GUID is later used as the divisor cell in per-square-foot
                        // formulas.
                        if (GlobalValues.IsExcelOutput) ReportUtilities.InsertExcelFormulaGUIDs("sbcgln*sqftg1", "", ref GlobalValues.RptHdr);
                        Jb1srfGuid = ReportUtilities.GetLastReportGUID();
                        GlobalValues.RptHdr = GlobalValues.RptHdr.Replace("sbcgln*sqftg1", Sqfact1.ToString("#,###,###,##0"));

                        // Cleared so that only selected jobs add square footage references to the
                        // formula strings.
                        Jb2srfGuid = "";
                        Jb3srfGuid = "";
                        Jb4srfGuid = "";
                        ReportUtilities.SetDollarRounding(true);

                        // Only a selected second job gets its name, square footage and Sqft label
                        // in the header.
                        if (Jbs2nr > 0)
                        {
                            Jbsnme1 = MiddleMan.GetField(cn, "actrec", "jobnme,sqarft,actprc", Jbs2nr.ToString(), "recnum");
                            Jbsnme2 = MBString.Str_Nxt_Str(1, ref Jbsnme1, "\t");
                            Sqfact2 = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref Jbsnme1, "\t"));
                            Jb2prc = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref Jbsnme1, "\t"));
                            GlobalValues.RptHdr = GlobalValues.RptHdr.Replace("sbcgln*jobnm2", Jbs2nr.ToString() + " - " + Jbsnme2);
                            if (GlobalValues.IsExcelOutput) ReportUtilities.InsertExcelFormulaGUIDs("sbcgln*sqftg2", "", ref GlobalValues.RptHdr);
                            Jb2srfGuid = ReportUtilities.GetLastReportGUID();
                            GlobalValues.RptHdr = GlobalValues.RptHdr.Replace("sbcgln*sqftg2", Sqfact2.ToString("#,###,###,##0"));

                            GlobalValues.RptHdr = GlobalValues.RptHdr.Replace("*sqft2", "Sqft");
                        }
                        else
                        {
                            // Blanking the tokens keeps raw placeholder text out of the printed
                            // header for an unused job column.
                            GlobalValues.RptHdr = GlobalValues.RptHdr.Replace("sbcgln*jobnm2", "");
                            GlobalValues.RptHdr = GlobalValues.RptHdr.Replace("sbcgln*sqftg2", "");
                            GlobalValues.RptHdr = GlobalValues.RptHdr.Replace("*sqft2", "");
                        }

                        //print job three information
                        if (Jbs3nr > 0)
                        {
                            Jbsnme1 = MiddleMan.GetField(cn, "actrec", "jobnme,sqarft,actprc", Jbs3nr.ToString(), "recnum");
                            Jbsnme3 = MBString.Str_Nxt_Str(1, ref Jbsnme1, "\t");
                            Sqfact3 = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref Jbsnme1, "\t"));
                            Jb3prc = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref Jbsnme1, "\t"));
                            GlobalValues.RptHdr = GlobalValues.RptHdr.Replace("sbcgln*jobnm3", Jbs3nr.ToString() + " - " + Jbsnme3);
                            if (GlobalValues.IsExcelOutput) ReportUtilities.InsertExcelFormulaGUIDs("sbcgln*sqftg3", "", ref GlobalValues.RptHdr);
                            Jb3srfGuid = ReportUtilities.GetLastReportGUID();
                            GlobalValues.RptHdr = GlobalValues.RptHdr.Replace("sbcgln*sqftg3", Sqfact3.ToString("#,###,###,##0"));

                            GlobalValues.RptHdr = GlobalValues.RptHdr.Replace("*sqft3", "Sqft");
                        }
                        else
                        {
                            GlobalValues.RptHdr = GlobalValues.RptHdr.Replace("sbcgln*jobnm3", "");
                            GlobalValues.RptHdr = GlobalValues.RptHdr.Replace("sbcgln*sqftg3", "");
                            GlobalValues.RptHdr = GlobalValues.RptHdr.Replace("*sqft3", "");
                        }

                        //print job four information

                        if (Jbs4nr > 0)
                        {
                            Jbsnme1 = MiddleMan.GetField(cn, "actrec", "jobnme,sqarft,actprc", Jbs4nr.ToString(), "recnum");
                            Jbsnme2 = MBString.Str_Nxt_Str(1, ref Jbsnme1, "\t");
                            Sqfact4 = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref Jbsnme1, "\t"));
                            Jb4prc = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref Jbsnme1, "\t"));
                            GlobalValues.RptHdr = GlobalValues.RptHdr.Replace("sbcgln*jobnm4", Jbs4nr.ToString() + " - " + Jbsnme2);
                            // Job 4 uses the token sbcgln*sqft4, not the sqftg form used for jobs
                            // 1 to 3, so the header template must contain that spelling for it to
                            // be filled.
                            if (GlobalValues.IsExcelOutput) ReportUtilities.InsertExcelFormulaGUIDs("sbcgln*sqft4", "", ref GlobalValues.RptHdr);
                            Jb4srfGuid = ReportUtilities.GetLastReportGUID();
                            GlobalValues.RptHdr = GlobalValues.RptHdr.Replace("sbcgln*sqft4", Sqfact4.ToString("#,###,###,##0"));

                            GlobalValues.RptHdr = GlobalValues.RptHdr.Replace("*sqft4", "Sqft");

                        }
                        else
                        {
                            GlobalValues.RptHdr = GlobalValues.RptHdr.Replace("sbcgln*jobnm4", "");
                            GlobalValues.RptHdr = GlobalValues.RptHdr.Replace("sbcgln*sqft4", "");
                            GlobalValues.RptHdr = GlobalValues.RptHdr.Replace("*sqft4", "");
                        }

                        //Print Division Wise Job Comparison
                        srclin = GlobalValues.RptHdr;
                        // srchdr is a throwaway copy of the filled header. The loop consumes it
                        // and adds a numeric value from each header line into recsrc. recsrc and
                        // srclin then go by ref to every print call.
                        srchdr = GlobalValues.RptHdr;
                        while (srchdr.Length > 0)
                        {
                            recsrc = (int)(recsrc + MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref srchdr, "\t")));
                            rpttte = MBString.Str_Nxt_Str(2, ref srchdr, GlobalValues.CrtLnf);
                        }

                        // Detail loop with a division control break. A red stop light, checked at
                        // the start of each row, ends the loop and marks the run as aborted.
                        for (int loop01 = 1; loop01 <= Costcdenbr; loop01++)
                        {
                            if (PrintingStopLight.IsRed == true)
                            {
                                Aborted = true;
                                break;
                            }
                            JbsCstCdeNbr = Costcodearr[loop01];
                            // Coddivnbr changes only when a row is printed. So each row of a
                            // division that has no printed row yet comes back here with Divcnt at
                            // 0: no totals print, and only the division name is looked up again.
                            if (Coddivarr[loop01] != Coddivnbr)
                            {
                                if (Divcnt > 0)
                                {// print totals of the previous division
                                    // Flushes the previous division: the collected DtlIns rows and
                                    // its running sums go by ref to the division printer, together
                                    // with the report-wide job totals.
                                    Completed_Jobs_SqFt_Compare_PrtDiv(cn, ref DtlIns, RptLns, Rpt06011331Selection, ref srclin, ref recsrc, ref GlobalValues.RptHdr, ref Drlrws, ref Drlsrc, Jbs1nr, Jbs2nr, Jbs3nr, Jbs4nr, ref Divamt, ref Divsqf, ref Divjb1, ref Dvsf1, ref Divjb2, ref Dvsf2, ref Divjb3, ref Dvsf3, ref Divjb4, ref Dvsf4, ref Divavg, ref Divasf, ref Jb1ttl, ref Jb1sft, ref Jb2ttl, ref Jb2sft, ref Jb3ttl, ref Jb3sft, ref Jb4ttl, ref Jb4sft, Jb1srfGuid, Jb2srfGuid, Jb3srfGuid, Jb4srfGuid);
                                }

                                Divnbr = Coddivarr[loop01]; //divisions not the same so reset
                                // Wrkcln is reused to hold the division name for the division
                                // line.
                                Wrkcln = MiddleMan.GetField(cn, "cstdiv", "divnme", Divnbr.ToString(), "recnum");
                                Divcnt = 0;
                            }
                            // Cost codes with zero cost in all four jobs are skipped entirely. A
                            // division with only such rows therefore prints neither a heading nor
                            // totals.
                            if (Math.Abs(Js1cstarr[loop01]) > 0 || Math.Abs(Js2cstarr[loop01]) > 0 || Math.Abs(Js3cstarr[loop01]) > 0 || Math.Abs(Js4cstarr[loop01]) > 0)
                            {
                                // Divnbr is nonzero only until the first printed row of a
                                // division. Setting it to 0 after printing makes the division line
                                // appear once, directly above that row.
                                if (Divnbr > 0)
                                {//print division details to div/div details report line only when the coddivnbr has changed
                                    Rpt06011331Selection[1] = Divnbr.ToString().Trim();
                                    Rpt06011331Selection[2] = Wrkcln;
                                    ReportUtilities.Rpt_Wid_Orp(cn, "1,2", RptLns, GlobalValues.RptHdr, ref srclin, ref recsrc);
                                    // Prints the division line from RptLns[1] with the division
                                    // number and name. The two following calls attach drill-down
                                    // on cstdiv.recnum to the rows just produced.
                                    ReportUtilities.Rpt_Usg_Str(cn, "sbcgln*divnum,sbcgln*divnme", RptLns[1], Rpt06011331Selection, ref srclin, ref recsrc, ref GlobalValues.RptHdr, PageObject.eRowType.DrillReport);
                                    Drlrws = ReportUtilities.GetBottomDetailRows(RptLns[1] + GlobalValues.CrtLnf, srclin, ref Drlsrc);
                                    ReportUtilities.CodedReportMiracleWorker(RptLns[1], Drlrws, mDrillDownController, ref Drlsrc, "cstdiv.recnum", "sbcgln*divnum", "", "", false);
                                    Divnbr = 0;
                                }
                                Rpt06011331Selection = new string[15];
                                if (JbsCstCdeNbr > 0)
                                {
                                    // The cost code record number is printed with three decimals,
                                    // and the code name is looked up from cstcde.
                                    Rpt06011331Selection[1] = JbsCstCdeNbr.ToString("##############0.000");
                                    Rpt06011331Selection[2] = MiddleMan.GetField(cn, "cstcde", "cdenme", JbsCstCdeNbr.ToString(), "recnum");
                                }
                                Rpt06011331Selection[3] = MBString.Str_Fmt_Num(Js1cstarr[loop01]);
                                Divjb1 = Divjb1 + Js1cstarr[loop01];
                                Avgcnt = 0;
                                avg1amt = 0;
                                // Per-square-foot cost for job 1. Dvsf1 adds the value parsed back
                                // from the formatted text, so division sums add what was printed
                                // rather than the unrounded quotient. Only nonzero values count
                                // toward the row's per-square-foot average.
                                if (Sqfact1 > 0)
                                {
                                    Rpt06011331Selection[4] = MBString.Str_Fmt_Num(Js1cstarr[loop01] / Sqfact1);
                                    Dvsf1 = Dvsf1 + MBString.Str_Num_Val(Rpt06011331Selection[4]);
                                    if (MBString.Str_Num_Val(Rpt06011331Selection[4]) != 0)
                                    {
                                        Avgcnt = Avgcnt + 1;
                                        avg1amt = avg1amt + MBString.Str_Num_Val(Rpt06011331Selection[4]);
                                    }
                                }
                                // Jobs 2 to 4 fill their columns only when selected, and use the
                                // same rules as job 1.
                                if (Jbs2nr > 0)
                                {
                                    Rpt06011331Selection[5] = MBString.Str_Fmt_Num(Js2cstarr[loop01]);
                                    Divjb2 = Divjb2 + Js2cstarr[loop01];
                                    if (Sqfact2 > 0)
                                    {
                                        Rpt06011331Selection[6] = MBString.Str_Fmt_Num(Js2cstarr[loop01] / Sqfact2);
                                        Dvsf2 = Dvsf2 + MBString.Str_Num_Val(Rpt06011331Selection[6]);
                                        if (MBString.Str_Num_Val(Rpt06011331Selection[6]) != 0)
                                        {
                                            Avgcnt = Avgcnt + 1;
                                            avg1amt = avg1amt + MBString.Str_Num_Val(Rpt06011331Selection[6]);
                                        }
                                    }
                                }
                                if (Jbs3nr > 0)
                                {
                                    Rpt06011331Selection[7] = MBString.Str_Fmt_Num(Js3cstarr[loop01]);
                                    Divjb3 = Divjb3 + Js3cstarr[loop01];
                                    if (Sqfact3 > 0)
                                    {
                                        Rpt06011331Selection[8] = MBString.Str_Fmt_Num(Js3cstarr[loop01] / Sqfact3);
                                        Dvsf3 = Dvsf3 + MBString.Str_Num_Val(Rpt06011331Selection[8]);
                                        if (MBString.Str_Num_Val(Rpt06011331Selection[8]) != 0)
                                        {
                                            Avgcnt = Avgcnt + 1;
                                            avg1amt = avg1amt + MBString.Str_Num_Val(Rpt06011331Selection[8]);
                                        }
                                    }
                                }
                                if (Jbs4nr > 0)
                                {
                                    Rpt06011331Selection[9] = MBString.Str_Fmt_Num(Js4cstarr[loop01]);
                                    Divjb4 = Divjb4 + Js4cstarr[loop01];
                                    if (Sqfact4 > 0)
                                    {
                                        Rpt06011331Selection[10] = MBString.Str_Fmt_Num(Js4cstarr[loop01] / Sqfact4);
                                        Dvsf4 = Dvsf4 + MBString.Str_Num_Val(Rpt06011331Selection[10]);
                                        if (MBString.Str_Num_Val(Rpt06011331Selection[10]) != 0)
                                        {
                                            Avgcnt = Avgcnt + 1;
                                            avg1amt = avg1amt + MBString.Str_Num_Val(Rpt06011331Selection[10]);
                                        }
                                    }
                                }
                                // Average cost counts only jobs with positive cost. For example,
                                // costs 1000, 0 and 500 give dgtcnt = 2 and totgnd = 1500, so the
                                // row prints 750.
                                dgtcnt = 0;
                                totgnd = 0;
                                if (Js1cstarr[loop01] > 0)
                                {
                                    dgtcnt = dgtcnt + 1;
                                    totgnd = Js1cstarr[loop01];
                                }
                                if (Js2cstarr[loop01] > 0)
                                {
                                    dgtcnt = dgtcnt + 1;
                                    totgnd = totgnd + Js2cstarr[loop01];
                                }
                                if (Js3cstarr[loop01] > 0)
                                {
                                    dgtcnt = dgtcnt + 1;
                                    totgnd = totgnd + Js3cstarr[loop01];
                                }
                                if (Js4cstarr[loop01] > 0)
                                {
                                    dgtcnt = dgtcnt + 1;
                                    totgnd = totgnd + Js4cstarr[loop01];
                                }
                                if (dgtcnt > 0)
                                {
                                    // The printed average is parsed back before it is added into
                                    // the division and report sums, so those sums match the
                                    // printed figures.
                                    Rpt06011331Selection[11] = MBString.Str_Fmt_Cur(totgnd / dgtcnt);
                                    Divavg = Divavg + MBString.Str_Num_Val(Rpt06011331Selection[11]);
                                    avgamtgnd = avgamtgnd + MBString.Str_Num_Val(Rpt06011331Selection[11]);
                                }
                                else
                                {
                                    Rpt06011331Selection[11] = MBString.Str_Fmt_Cur(0);
                                }
                                // Average per square foot uses only the nonzero per-square-foot
                                // values from jobs with square footage. For example, 0.50 and 0.30
                                // give 0.40.
                                if (Avgcnt > 0)
                                {
                                    Rpt06011331Selection[12] = MBString.Str_Fmt_Cur(avg1amt / Avgcnt);
                                    Divasf = Divasf + MBString.Str_Num_Val(Rpt06011331Selection[12]);
                                    avgsfgnd = avgsfgnd + MBString.Str_Num_Val(Rpt06011331Selection[12]);
                                }
                                else
                                {
                                    Rpt06011331Selection[12] = MBString.Str_Fmt_Cur(0);
                                }
                                Coddivnbr = Coddivarr[loop01]; //save current division number
                                Divcnt = Divcnt + 1;
                                // Each printed row becomes one tab-separated record in slot order
                                // 1 to 12, ending in "\r". DtlIns collects them until the next
                                // division break hands them to Completed_Jobs_SqFt_Compare_PrtDiv.
                                DtlIns = DtlIns + Rpt06011331Selection[1] + "\t" + Rpt06011331Selection[2] + "\t" + Rpt06011331Selection[3] + "\t" + Rpt06011331Selection[4] + "\t" + Rpt06011331Selection[5] + "\t" + Rpt06011331Selection[6] + "\t" + Rpt06011331Selection[7] + "\t" + Rpt06011331Selection[8] + "\t" + Rpt06011331Selection[9] + "\t" + Rpt06011331Selection[10] + "\t" + Rpt06011331Selection[11] + "\t" + Rpt06011331Selection[12] + "\r";
                            }
                        }

                        // The last division never meets a division change, so its totals are
                        // printed here. This step is skipped after an abort.
                        if (!Aborted)
                        {
                            if (Divcnt > 0)
                            {// print last totals, if any...
                                Completed_Jobs_SqFt_Compare_PrtDiv(cn, ref DtlIns, RptLns, Rpt06011331Selection, ref srclin, ref recsrc, ref GlobalValues.RptHdr, ref Drlrws, ref Drlsrc, Jbs1nr, Jbs2nr, Jbs3nr, Jbs4nr, ref Divamt, ref Divsqf, ref Divjb1, ref Dvsf1, ref Divjb2, ref Dvsf2, ref Divjb3, ref Dvsf3, ref Divjb4, ref Dvsf4, ref Divavg, ref Divasf, ref Jb1ttl, ref Jb1sft, ref Jb2ttl, ref Jb2sft, ref Jb3ttl, ref Jb3sft, ref Jb4ttl, ref Jb4sft, Jb1srfGuid, Jb2srfGuid, Jb3srfGuid, Jb4srfGuid);
                            }

                            // Prints the heading sections for the closing lines from the report
                            // line templates.
                            ReportUtilities.Rpt_Wid_Orp(cn, "6,3,4,3", RptLns, GlobalValues.RptHdr, ref srclin, ref recsrc); //6 headers with totals
                            ReportUtilities.Rpt_Usg_Str(cn, Cstnck, RptLns[6], Rpt06011331Selection, ref srclin, ref recsrc, ref GlobalValues.RptHdr);
                            Rpt06011331Selection = new string[15]; //--------------------------------------total line
                            // Total Cost line: each job's total and total per square foot, with
                            // unselected jobs left blank. The averages columns carry the sums of
                            // the per-row averages.
                            Rpt06011331Selection[1] = "Total Cost";
                            Rpt06011331Selection[2] = MBString.Str_Fmt_Num(Jb1ttl);
                            Rpt06011331Selection[3] = MBString.Str_Fmt_Num(Jb1sft);
                            if (Jbs2nr > 0)
                            {
                                Rpt06011331Selection[4] = MBString.Str_Fmt_Num(Jb2ttl);
                                Rpt06011331Selection[5] = MBString.Str_Fmt_Num(Jb2sft);
                            }
                            if (Jbs3nr > 0)
                            {
                                Rpt06011331Selection[6] = MBString.Str_Fmt_Num(Jb3ttl);
                                Rpt06011331Selection[7] = MBString.Str_Fmt_Num(Jb3sft);
                            }
                            if (Jbs4nr > 0)
                            {
                                Rpt06011331Selection[8] = MBString.Str_Fmt_Num(Jb4ttl);
                                Rpt06011331Selection[9] = MBString.Str_Fmt_Num(Jb4sft);
                            }
                            Rpt06011331Selection[10] = MBString.Str_Fmt_Num(avgamtgnd);
                            Rpt06011331Selection[11] = MBString.Str_Fmt_Num(avgsfgnd);
                            // The extra list names the four cost columns. GetLastReportGUIDs(4)
                            // then returns their cell GUIDs as a comma list, split into Srf1uk to
                            // Srf4uk in column order. These are read straight after this print so
                            // that no later print call changes which GUIDs are last, and the
                            // profit formulas use them as the total cost cells.
                            ReportUtilities.Rpt_Usg_Str(cn, "sbcgln*dtllin,sbcgln*bdgjb1,jb*SF1,sbcgln*bdgjb2,jb*SF2,sbcgln*bdgjb3,jb*SF3,sbcgln*bdgjb4,jb*SF4,sbcgln*avgcst,*avgsf", RptLns[5], Rpt06011331Selection, ref srclin, ref recsrc, ref GlobalValues.RptHdr, "sbcgln*bdgjb1,sbcgln*bdgjb2,sbcgln*bdgjb3,sbcgln*bdgjb4", PageObject.eRowType.GrandTotal);
                            var Templst = ReportUtilities.GetLastReportGUIDs(4);
                            var Srf1uk = string.Empty;
                            var Srf2uk = string.Empty;
                            var Srf3uk = string.Empty;
                            var Srf4uk = string.Empty;
                            if (Templst.Length > 0)
                            {
                                Srf1uk = MBString.Str_Nxt_Stx(ref Templst, ",");
                                Srf2uk = MBString.Str_Nxt_Stx(ref Templst, ",");
                                Srf3uk = MBString.Str_Nxt_Stx(ref Templst, ",");
                                Srf4uk = MBString.Str_Nxt_Stx(ref Templst, ",");
                            }
                            ReportUtilities.Rpt_Usg_Str(cn, "", RptLns[4], Rpt06011331Selection, ref srclin, ref recsrc, ref GlobalValues.RptHdr);

                            // Actual Selling Price line. Unselected jobs have price 0, so the sum
                            // is not affected, and the average divides by the number of selected
                            // jobs. For example, 100000 and 80000 with Jbsnbr = 2 give 90000.
                            Rpt06011331Selection = new string[15]; //--------------------------------------selling price/sqft line
                            Rpt06011331Selection[1] = "Actual Selling Price";
                            Rpt06011331Selection[2] = MBString.Str_Fmt_Num(Jb1prc);
                            if (Sqfact1 > 0)
                                Rpt06011331Selection[3] = MBString.Str_Fmt_Num(Jb1prc / Sqfact1);
                            Rpt06011331Selection[4] = MBString.Str_Fmt_Num(Jb2prc);
                            if (Sqfact2 > 0)
                                Rpt06011331Selection[5] = MBString.Str_Fmt_Num(Jb2prc / Sqfact2);
                            Rpt06011331Selection[6] = MBString.Str_Fmt_Num(Jb3prc);
                            if (Sqfact3 > 0)
                                Rpt06011331Selection[7] = MBString.Str_Fmt_Num(Jb3prc / Sqfact3);
                            Rpt06011331Selection[8] = MBString.Str_Fmt_Num(Jb4prc);
                            if (Sqfact4 > 0)
                                Rpt06011331Selection[9] = MBString.Str_Fmt_Num(Jb4prc / Sqfact4);

                            Rpt06011331Selection[10] = MBString.Str_Fmt_Num((Jb1prc + Jb2prc + Jb3prc + Jb4prc) / Jbsnbr);
                            Rpt06011331Selection[11] = MBString.Str_Fmt_Num((MBString.Str_Num_Val(Rpt06011331Selection[3]) + MBString.Str_Num_Val(Rpt06011331Selection[5]) + MBString.Str_Num_Val(Rpt06011331Selection[7]) + MBString.Str_Num_Val(Rpt06011331Selection[9])) / Jbsnbr);

                            Jbscst1 = GlobalValues.CHR167 + "sbcgln*bdgjb1" + GlobalValues.CHR167;
                            Jbscst2 = GlobalValues.CHR167 + "sbcgln*bdgjb2" + GlobalValues.CHR167;
                            Jbscst3 = GlobalValues.CHR167 + "sbcgln*bdgjb3" + GlobalValues.CHR167;
                            Jbscst4 = GlobalValues.CHR167 + "sbcgln*bdgjb4" + GlobalValues.CHR167;

                            JbsJbt1 = GlobalValues.CHR167 + "jb*SF1" + GlobalValues.CHR167;
                            JbsJbt2 = GlobalValues.CHR167 + "jb*SF2" + GlobalValues.CHR167;
                            JbsJbt3 = GlobalValues.CHR167 + "jb*SF3" + GlobalValues.CHR167;
                            JbsJbt4 = GlobalValues.CHR167 + "jb*SF4" + GlobalValues.CHR167;

                            MyJbguid = "";
                            // Formula entries are separated by CHR177. Each one is a column token,
                            // then CHR164, then an expression. Here the price cell is divided by
                            // the header square footage cell, added only for jobs whose square
                            // footage GUID was captured.
                            if (Jb1srfGuid.Length > 0) MyJbguid = "jb*SF1" + GlobalValues.CHR164 + Jbscst1 + "/" + GlobalValues.CHR167 + Jb1srfGuid + GlobalValues.CHR167;
                            if (Jb2srfGuid.Length > 0) MyJbguid = MyJbguid + GlobalValues.CHR177 + "jb*SF2" + GlobalValues.CHR164 + Jbscst2 + "/" + GlobalValues.CHR167 + Jb2srfGuid + GlobalValues.CHR167;
                            if (Jb3srfGuid.Length > 0) MyJbguid = MyJbguid + GlobalValues.CHR177 + "jb*SF3" + GlobalValues.CHR164 + Jbscst3 + "/" + GlobalValues.CHR167 + Jb3srfGuid + GlobalValues.CHR167;
                            if (Jb4srfGuid.Length > 0) MyJbguid = MyJbguid + GlobalValues.CHR177 + "jb*SF4" + GlobalValues.CHR164 + Jbscst4 + "/" + GlobalValues.CHR167 + Jb4srfGuid + GlobalValues.CHR167;
                            // The average formulas add all four column tokens and divide by the
                            // count of selected jobs, matching the numeric averages above.
                            MyJbguid = MyJbguid + GlobalValues.CHR177 + "sbcgln*avgcst" + GlobalValues.CHR164 + "SUM(" + Jbscst1 + "+" + Jbscst2 + "+" + Jbscst3 + "+" + Jbscst4 + ")/" + Jbsnbr.ToString();
                            MyJbguid = MyJbguid + GlobalValues.CHR177 + "*avgsf" + GlobalValues.CHR164 + "SUM(" + JbsJbt1 + "+" + JbsJbt2 + "+" + JbsJbt3 + "+" + JbsJbt4 + ")/" + Jbsnbr.ToString();

                            ReportUtilities.Rpt_Usg_Str(cn, "sbcgln*dtllin,sbcgln*bdgjb1,jb*SF1,sbcgln*bdgjb2,jb*SF2,sbcgln*bdgjb3,jb*SF3,sbcgln*bdgjb4,jb*SF4,sbcgln*avgcst,*avgsf", RptLns[5], Rpt06011331Selection, ref srclin, ref recsrc, ref GlobalValues.RptHdr, "sbcgln*bdgjb1,jb*SF1,sbcgln*bdgjb2,jb*SF2,sbcgln*bdgjb3,jb*SF3,sbcgln*bdgjb4,jb*SF4,sbcgln*avgcst,*avgsf", MyJbguid);
                            // Ten GUIDs come back, one for each formula column in print order.
                            // Taking the 1st, 3rd, 5th and 7th gives the four price cells and
                            // skips the per-square-foot cells between them; for example, a list
                            // g1,g2,g3,... gives Prc1uk = g1 and Prc2uk = g3.
                            Templst = ReportUtilities.GetLastReportGUIDs(10);
                            var Prc1uk = string.Empty;
                            var Prc2uk = string.Empty;
                            var Prc3uk = string.Empty;
                            var Prc4uk = string.Empty;
                            if (Templst.Length > 0)
                            {
                                Prc1uk = MBString.Str_Nxt_Stx(ref Templst, ",");
                                MBString.Str_Nxt_Stx(ref Templst, ",");
                                Prc2uk = MBString.Str_Nxt_Stx(ref Templst, ",");
                                MBString.Str_Nxt_Stx(ref Templst, ",");
                                Prc3uk = MBString.Str_Nxt_Stx(ref Templst, ",");
                                MBString.Str_Nxt_Stx(ref Templst, ",");
                                Prc4uk = MBString.Str_Nxt_Stx(ref Templst, ",");
                            }

                            Rpt06011331Selection = new string[15]; //-----------------------profit line
                            Rpt06011331Selection[1] = "Profit";
                            // Profit is the price cell minus the total cost cell, both from the
                            // GUIDs captured above. As a number, price 100000 and cost 82000 give
                            // 18000, or 9 per square foot at 2000 square feet.
                            MyJbguid = "sbcgln*bdgjb1" + GlobalValues.CHR164 + GlobalValues.CHR167 + Prc1uk + GlobalValues.CHR167 + "-" + GlobalValues.CHR167 + Srf1uk + GlobalValues.CHR167;
                            Rpt06011331Selection[2] = MBString.Str_Fmt_Num(Jb1prc - Jb1ttl);

                            if (Sqfact1 > 0)
                            {
                                MyJbguid = MyJbguid + GlobalValues.CHR177 + "jb*SF1" + GlobalValues.CHR164 + GlobalValues.CHR167 + "sbcgln*bdgjb1" + GlobalValues.CHR167 + "/" + GlobalValues.CHR167 + Jb1srfGuid + GlobalValues.CHR167;
                                Rpt06011331Selection[3] = MBString.Str_Fmt_Num((Jb1prc - Jb1ttl) / Sqfact1);
                            }
                            Rpt06011331Selection[4] = MBString.Str_Fmt_Num(Jb2prc - Jb2ttl);
                            // Because job slots fill in order, Jbsnbr > 1 means job 2 exists, so
                            // its profit formula is added only then.
                            if (Jbsnbr > 1)
                                MyJbguid = MyJbguid + GlobalValues.CHR177 + "sbcgln*bdgjb2" + GlobalValues.CHR164 + GlobalValues.CHR167 + Prc2uk + GlobalValues.CHR167 + "-" + GlobalValues.CHR167 + Srf2uk + GlobalValues.CHR167;
                            if (Sqfact2 > 0)
                            {
                                MyJbguid = MyJbguid + GlobalValues.CHR177 + "jb*SF2" + GlobalValues.CHR164 + GlobalValues.CHR167 + "sbcgln*bdgjb2" + GlobalValues.CHR167 + "/" + GlobalValues.CHR167 + Jb2srfGuid + GlobalValues.CHR167;
                                Rpt06011331Selection[5] = MBString.Str_Fmt_Num((Jb2prc - Jb2ttl) / Sqfact2);
                            }
                            Rpt06011331Selection[6] = MBString.Str_Fmt_Num(Jb3prc - Jb3ttl);
                            if (Jbsnbr > 2)
                                MyJbguid = MyJbguid + GlobalValues.CHR177 + "sbcgln*bdgjb3" + GlobalValues.CHR164 + GlobalValues.CHR167 + Prc3uk + GlobalValues.CHR167 + "-" + GlobalValues.CHR167 + Srf3uk + GlobalValues.CHR167;
                            if (Sqfact3 > 0)
                            {
                                MyJbguid = MyJbguid + GlobalValues.CHR177 + "jb*SF3" + GlobalValues.CHR164 + GlobalValues.CHR167 + "sbcgln*bdgjb3" + GlobalValues.CHR167 + "/" + GlobalValues.CHR167 + Jb3srfGuid + GlobalValues.CHR167;
                                Rpt06011331Selection[7] = MBString.Str_Fmt_Num((Jb3prc - Jb3ttl) / Sqfact3);
                            }
                            Rpt06011331Selection[8] = MBString.Str_Fmt_Num(Jb4prc - Jb4ttl);
                            if (Jbsnbr > 3)
                                MyJbguid = MyJbguid + GlobalValues.CHR177 + "sbcgln*bdgjb4" + GlobalValues.CHR164 + GlobalValues.CHR167 + Prc4uk + GlobalValues.CHR167 + "-" + GlobalValues.CHR167 + Srf4uk + GlobalValues.CHR167;
                            if (Sqfact4 > 0)
                            {
                                MyJbguid = MyJbguid + GlobalValues.CHR177 + "jb*SF4" + GlobalValues.CHR164 + GlobalValues.CHR167 + "sbcgln*bdgjb4" + GlobalValues.CHR167 + "/" + GlobalValues.CHR167 + Jb4srfGuid + GlobalValues.CHR167;
                                Rpt06011331Selection[9] = MBString.Str_Fmt_Num((Jb4prc - Jb4ttl) / Sqfact4);
                            }

                            // Average profit divides the sum of the printed profits by the number
                            // of selected jobs. For example, 18000 and 10000 give 14000.
                            Rpt06011331Selection[10] = MBString.Str_Fmt_Num((MBString.Str_Num_Val(Rpt06011331Selection[2]) + MBString.Str_Num_Val(Rpt06011331Selection[4]) + MBString.Str_Num_Val(Rpt06011331Selection[6]) + MBString.Str_Num_Val(Rpt06011331Selection[8])) / Jbsnbr);
                            Rpt06011331Selection[11] = MBString.Str_Fmt_Num((MBString.Str_Num_Val(Rpt06011331Selection[3]) + MBString.Str_Num_Val(Rpt06011331Selection[5]) + MBString.Str_Num_Val(Rpt06011331Selection[7]) + MBString.Str_Num_Val(Rpt06011331Selection[9])) / Jbsnbr);

                            MyJbguid = MyJbguid + GlobalValues.CHR177 + "sbcgln*avgcst" + GlobalValues.CHR164 + "SUM(" + Jbscst1 + "+" + Jbscst2 + "+" + Jbscst3 + "+" + Jbscst4 + ")/" + Jbsnbr.ToString();
                            MyJbguid = MyJbguid + GlobalValues.CHR177 + "*avgsf" + GlobalValues.CHR164 + "SUM(" + JbsJbt1 + "+" + JbsJbt2 + "+" + JbsJbt3 + "+" + JbsJbt4 + ")/" + Jbsnbr.ToString();

                            ReportUtilities.Rpt_Usg_Str(cn, "sbcgln*dtllin,sbcgln*bdgjb1,jb*SF1,sbcgln*bdgjb2,jb*SF2,sbcgln*bdgjb3,jb*SF3,sbcgln*bdgjb4,jb*SF4,sbcgln*avgcst,*avgsf", RptLns[5], Rpt06011331Selection, ref srclin, ref recsrc, ref GlobalValues.RptHdr, "sbcgln*bdgjb1,jb*SF1,sbcgln*bdgjb2,jb*SF2,sbcgln*bdgjb3,jb*SF3,sbcgln*bdgjb4,jb*SF4,sbcgln*avgcst,*avgsf", MyJbguid);
                            // Ends the report output, then zeroes the report-wide job totals.
                            ReportUtilities.Rpt_End_Rpt(cn, ref srclin); //close normal reports
                            Jb1ttl = 0;
                            Jb1sft = 0;
                            Jb2ttl = 0;
                            Jb2sft = 0;
                            Jb3ttl = 0;
                            Jb3sft = 0;
                            Jb4ttl = 0;
                            Jb4sft = 0;
                        }
                    }

                    // Puts back the header template saved before its placeholders were replaced.
                    // This runs whether or not the report body printed.
                    GlobalValues.RptHdr = Rpthdr;
                }
                #endregion
            }

            catch (CustomErrorException iex)
            {
                // Errors that already carry a user-facing message are logged and passed on
                // unchanged.
                Log.Exception(iex, "", "");
                throw iex;
            }

            catch (NoRecordsFoundException iex)
            {
                Log.Exception(iex, "", "");
                throw iex;
            }

            catch (Exception iex)
            {
                // Any other error is logged and rethrown as a CustomErrorException that keeps only
                // its message, prefixed with the report name.
                Log.Exception(iex, "", "");
                throw new CustomErrorException("Error in Rpt06011331. " + iex.Message);
            }
        }
        #endregion

    }
}
