/*
 * Builds a certified payroll report grouped by job, and supplies the per-compensation-code totals
 * the report needs. Job_Red_Cmp_Dta reads one pay record's time card lines for one job twice. The
 * first pass works out a per-hour share of a salaried compensation amount. The second pass adds
 * pay, hours and subtotals into arrays indexed by each code's position in CmpCde. Rpt05010651 adds
 * certified-line filters and sort order to the shared report SQL, writes the result to a temporary
 * file, and walks it job by job, printing employee and pay-record headers, line details and totals
 * through the Print_Alaska_* helpers. Both methods share state through GlobalValues, ReportObjects
 * and PrintingStopLight, and a red stop light ends the work early.
 */
using System;
using System.Windows.Forms;
using System.Security;

using ZalriRix.DB;
using ZalriRix.FileUtilities;
using ZalriRix.NumberUtilities;
using ZalriRix.ReportManager;
using ZalriRix.StringUtilities;
using ZalriRix.PrintingUtilities;
using ZalriRix.PathUtilities;
using ZalriRix.DateUtilities;
using ZalriRix.DrillDown;

namespace ZalriRix.Reporting
{
	public partial class PayrollReports
	{
        /// <summary>
        /// Fills CdePay, CdeSub, CdeHrs and CdeOvt for one pay record and job, and sets CpFnd to -1
        /// if any line landed in a code whose wkrcmp tax state matches TaxSte, or whenever TaxSte
        /// is empty. Each array slot is the position of the code in CmpCde. Callers must pass
        /// NumCde no smaller than the highest position that can be found in CmpCde, because the
        /// arrays are reallocated to NumCde + 1 entries.
        /// </summary>
        public static void Job_Red_Cmp_Dta(int NumCde, decimal EmpNum, decimal PayRcd, string TaxSte, decimal CmpSal, ref decimal SubGrs, ref int[] CmpCde, ref decimal[] CdePay, ref decimal[] CdeHrs, ref decimal[] CdeSub, ref decimal[] CdeOvt, ref int CpFnd, string RcdSte, decimal QryJob, decimal FstJob, decimal LstJob) {
            try {
                string RptSql = string.Empty;
                string Dta_Pth = string.Empty;
                int TmpJob = 0;
                int Dta_Con = 0;
                int Dta_Qry = 0;
                int RwsRtn = 0;
                decimal SubAdj = new decimal(0);
                decimal SubTtl = new decimal(0);
                decimal WrkHrs = new decimal(0);
                int PstTyp = 0;
                decimal IpTtl = new decimal(0);
                decimal CdeNum = new decimal(0);
                string TxtSte = string.Empty;
                int CmpRed = 0;
                int Jb_Ndx = 0;
                decimal TlHrs = new decimal(0);

                // Total hours the salaried amount is spread over; the first pass uses it as the
                // divisor for this job's share.
                TlHrs = Get_Ttl_Comp_Hrs(CmpSal, PayRcd);

                // Rows come back by position in this column list, starting at 1: paytyp is
                // RptFmt[1], hrswrk [2], cmpcde [3], payrte [5], bensub [6], cmpsub [7], pcerte
                // [8], pieces [9], cmpgrs [10].
                RptSql = "tmcdln.paytyp,tmcdln.hrswrk,tmcdln.cmpcde,tmcdln.jobnum,tmcdln.payrte,tmcdln.bensub,tmcdln.cmpsub,tmcdln.pcerte,tmcdln.pieces,tmcdln.cmpgrs";
                Dta_Pth = "Select " + RptSql + " from tmcdLn Where recnum = " + PayRcd.ToString() + " And jobnum = " + QryJob.ToString();
                int[] RptTyp = new int[11];
                string[] RptFmt = new string[11];
                string[] RptFld = new string[11];
                // The loops below treat a result of -1 as a current row in RptFmt and 0 as no more
                // rows.
                Dta_Qry = CBFunctions.Dbs_Opn_Qry(
                    Dta_Con,
                    DataFunctions.GetDataPath(),
                    Dta_Pth,
                    RptFmt,
                    ref RptSql,
                    ref RwsRtn,
                    ref RptTyp,
                    ref RptFld,
                    ref TmpJob);

                SubTtl = (decimal)0;
                CpFnd = 0;
                WrkHrs = (decimal)0;
                SubAdj = (decimal)0;
                // New zeroed arrays replace whatever the caller passed, so totals never carry over
                // from a previous pay record.
                CdePay = new decimal[NumCde + 1];
                CdeSub = new decimal[NumCde + 1];
                CdeOvt = new decimal[NumCde + 1];
                CdeHrs = new decimal[NumCde + 1];

                // The salary share and the no-lines fallback apply only when there is a positive
                // salaried amount; otherwise SubAdj stays 0.
                if (CmpSal > (decimal)0) {
                    if (Dta_Qry == -1) {
                        while (Dta_Qry != 0) {
                            // Only pay types 1 through 6 count toward the hours that receive the
                            // salary share.
                            PstTyp = (int)MBString.Str_Num_Val(RptFmt[1]);
                            if (PstTyp >= 1 && PstTyp <= 6) {
                                WrkHrs = WrkHrs + MBString.Str_Num_Val(RptFmt[2]);
                            }
                            Dta_Qry = CBFunctions.Dbs_Nxt_Qry(
                                    Dta_Con,
                                    RptFmt,
                                    RptSql,
                                    RwsRtn,
                                    RptTyp,
                                    RptFld);
                        }
                        //  Calculate the subtotal adjustment amount
                        if (WrkHrs > (decimal)0) {
                            // Example: 40 job hours out of 80 total with CmpSal 1000 gives IpTtl
                            // 500.00 and SubAdj 12.5 per hour, which the second pass adds to each
                            // line's subtotal.
                            IpTtl = MBNumber.Rnd_Num(WrkHrs / TlHrs * CmpSal, 2);
                            SubAdj = IpTtl / WrkHrs;
                        }
                    }
                    else {
                        
                        // With no lines for this job and no job range selected, the whole SubGrs
                        // is booked to the employee's default wkrcmp code, found through the
                        // employ record.
                        if (FstJob == (decimal)0 & LstJob == (decimal)0)
                        {
                            Jb_Ndx = (int)MBString.Str_Num_Val(CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "employ", "wrkcmp", EmpNum.ToString(), "recnum"));
                            TxtSte = CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "wkrcmp", "taxste", Jb_Ndx.ToString(), "recnum");
                            if (TxtSte == TaxSte || TaxSte == "") {
                                // A result of 0 is treated as not found, so position 0 of CmpCde
                                // is never used as a slot.
                                CmpRed = MBNumber.Sch_Num_Lng(0, CmpCde, Jb_Ndx, CmpCde.GetUpperBound(0));
                                if (CmpRed > 0) {
                                    CpFnd = -1;
                                    CdeSub[CmpRed] = SubGrs;
                                    CdePay[CmpRed] = SubGrs;
                                    SubTtl = SubGrs;
                                }
                            }

                        }
                    }
                }

                // The query is closed and reopened with fresh buffers so that the second pass
                // starts again at the first line.
                Dta_Qry = CBFunctions.Dbs_Cls_Qry(ref
                    RwsRtn,
                    RptFld);

                RptFmt = new string[11];
                RptTyp = new int[11];
                RptFld = new string[11];

                Dta_Qry = CBFunctions.Dbs_Opn_Qry(
                    Dta_Con,
                    DataFunctions.GetDataPath(),
                    Dta_Pth,
                    RptFmt,
                    ref
                    RptSql,
                    ref RwsRtn,
                    ref RptTyp,
                    ref RptFld,
                    ref TmpJob);

                // Second pass: every line with a nonzero comp code adds its amounts to that code's
                // slot.
                while (Dta_Qry != 0) {
                    CdeNum = MBString.Str_Num_Val(RptFmt[3]);
                    if (CdeNum > (decimal)0) {
                        // QryJob is fixed for the whole query, so this test passes or fails the
                        // same way for every line.
                        if ((QryJob >= FstJob & QryJob <= LstJob) | (FstJob == (decimal)0 & LstJob == (decimal)0)) {
                            TxtSte = CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "wkrcmp", "taxste", CdeNum.ToString(), "recnum");
                            Jb_Ndx = (int)CdeNum;
                            CmpRed = MBNumber.Sch_Num_Lng(0, CmpCde, Jb_Ndx, CmpCde.GetUpperBound(0));
                            if (CmpRed > 0) {
                                PstTyp = (int)MBString.Str_Num_Val(RptFmt[1]);
                                // Each pay type picks its own base amount, and every case except 9
                                // adds hours times SubAdj; pay types not listed here add nothing.
                                switch (PstTyp) {
                                    case 1:
                                    case 4:
                                    case 5:
                                    case 6:
                                        // The tax-state test limits only the per-code arrays and
                                        // CpFnd; SubTtl takes the line whether or not the state
                                        // matches.
                                        if (TxtSte == TaxSte || TaxSte == "") {
                                            CpFnd = -1;
                                            CdeSub[CmpRed] = CdeSub[CmpRed] + MBString.Str_Num_Val(RptFmt[2]) * MBString.Str_Num_Val(RptFmt[5]) + MBString.Str_Num_Val(RptFmt[6]) + MBString.Str_Num_Val(RptFmt[2]) * SubAdj;
                                            CdePay[CmpRed] = CdePay[CmpRed] + MBString.Str_Num_Val(RptFmt[10]);
                                            CdeHrs[CmpRed] = CdeHrs[CmpRed] + MBString.Str_Num_Val(RptFmt[2]);
                                        }
                                        SubTtl = SubTtl + MBString.Str_Num_Val(RptFmt[2]) * MBString.Str_Num_Val(RptFmt[5]) + MBString.Str_Num_Val(RptFmt[6]) + MBString.Str_Num_Val(RptFmt[2]) * SubAdj;
                                        break;
                                    // Piece-rate lines use pieces times piece rate as the base
                                    // instead of hours times rate.
                                    case 7:
                                        if (TxtSte == TaxSte || TaxSte == "") {
                                            CpFnd = -1;
                                            CdeSub[CmpRed] = CdeSub[CmpRed] + MBString.Str_Num_Val(RptFmt[9]) * MBString.Str_Num_Val(RptFmt[8]) + MBString.Str_Num_Val(RptFmt[6]) + MBString.Str_Num_Val(RptFmt[2]) * SubAdj;
                                            CdePay[CmpRed] = CdePay[CmpRed] + MBString.Str_Num_Val(RptFmt[10]);
                                            CdeHrs[CmpRed] = CdeHrs[CmpRed] + MBString.Str_Num_Val(RptFmt[2]);
                                        }
                                        SubTtl = SubTtl + MBString.Str_Num_Val(RptFmt[9]) * MBString.Str_Num_Val(RptFmt[8]) + MBString.Str_Num_Val(RptFmt[6]) + MBString.Str_Num_Val(RptFmt[2]) * SubAdj;
                                        break;
                                    // For these types the per-code subtotal uses cmpsub as the
                                    // hourly rate.
                                    case 2:
                                    case 3:
                                        if (TxtSte == TaxSte || TaxSte == "") {
                                            CpFnd = -1;
                                            CdeSub[CmpRed] = CdeSub[CmpRed] + MBString.Str_Num_Val(RptFmt[2]) * MBString.Str_Num_Val(RptFmt[7]) + MBString.Str_Num_Val(RptFmt[6]) + MBString.Str_Num_Val(RptFmt[2]) * SubAdj;
                                            CdePay[CmpRed] = CdePay[CmpRed] + MBString.Str_Num_Val(RptFmt[10]);
                                            CdeHrs[CmpRed] = CdeHrs[CmpRed] + MBString.Str_Num_Val(RptFmt[2]);
                                        }
                                        SubTtl = SubTtl + MBString.Str_Num_Val(RptFmt[2]) * MBString.Str_Num_Val(RptFmt[5]) + MBString.Str_Num_Val(RptFmt[6]) + MBString.Str_Num_Val(RptFmt[2]) * SubAdj;
                                        break;
                                    // Type 9 lines add payrte and bensub as flat amounts, with no
                                    // hours and no salary share.
                                    case 9:
                                        if (TxtSte == TaxSte || TaxSte == "") {
                                            CpFnd = -1;
                                            CdeSub[CmpRed] = CdeSub[CmpRed] + MBString.Str_Num_Val(RptFmt[5]) + MBString.Str_Num_Val(RptFmt[6]);
                                            CdePay[CmpRed] = CdePay[CmpRed] + MBString.Str_Num_Val(RptFmt[10]);
                                        }
                                        SubTtl = SubTtl + MBString.Str_Num_Val(RptFmt[5]) + MBString.Str_Num_Val(RptFmt[6]);
                                        break;
                                }
                            }
                            else {
                                // An unknown comp code stops the report: the stop light goes red,
                                // the query is closed and the arrays are left partly filled.
                                WarningManager.Instance().Add("Warning: Missing compensation code#" + CdeNum.ToString() + ". Enter this comp code and re-run report.");

                                PrintingStopLight.IsRed = true;
                                {
                                    Dta_Qry = CBFunctions.Dbs_Cls_Qry(ref
                                        RwsRtn,
                                        RptFld);
                                    return;
                                }
                            }
                        }
                    }
                    Dta_Qry = CBFunctions.Dbs_Nxt_Qry(
                            Dta_Con,
                            RptFmt,
                            RptSql,
                            RwsRtn,
                            RptTyp,
                            RptFld);
                }
                Dta_Qry = CBFunctions.Dbs_Cls_Qry(ref
                        RwsRtn,
                        RptFld);
            }
            catch (ZalriRix.ReportManager.CustomErrorException e)
            {
                // Report errors pass through unchanged so the caller still sees their own type.
                throw e;
            }
            catch (ZalriRix.ReportManager.NoRecordsFoundException e)
            {
                throw e;
            }
            catch (Exception e)
            {
                // Any other failure is wrapped with the method name so the report shows where it
                // came from.
                throw new CustomErrorException("Error in Job_Red_Cmp_Dta. " + e.Message);
            }
        }

         /// <summary>
         /// Certified payroll report by job. The data is grouped by job, then either by employee
         /// and pay record or by pay record alone, depending on RptCk2, with totals printed at each
         /// break. Output lines go into RptLns through the print helpers.
         /// </summary>
         public static void Rpt05010651(string[] RptLns)
        {
            decimal[] EmpTtl = new decimal[11];
            decimal[] RcdTtl = new decimal[11];
            string[] CmpCdeFld = new string[21];
            ClcAry[] FlgCde = null;
            string RptFld = string.Empty;
            string RcdHdr = string.Empty;
            string DtaHdr = string.Empty;
            int CtrPag = 0;
            int FilNum = 0;
            string CrtFld = string.Empty;
            string DtaFil = string.Empty;
            string CrtPth = string.Empty;
            int recordCount = 0;
            int CtrPma = 0;
            int CtrRcd = 0;
            decimal DtaJob = new decimal(0);
            decimal JobLin = new decimal(0);
            string JobNme = string.Empty;
            decimal PayRcd = new decimal(0);
            decimal NxtRcd = new decimal(0);
            decimal EmpLin = new decimal(0);
            decimal NxtEmp = new decimal(0);

            try
            {
                // Fills FlgCde and CtrPma, which the employee header printer receives later.
                Crt_Red_Ded(ref FlgCde , ref CtrPma);
		
                // The selection caption uses the first range whose start value is positive, and
                // falls back to "All dates".
                if (MBString.Str_Num_Val(ReportObjects.Selection1[1]) > (decimal) 0) {
                    GlobalValues.RepSel = ReportObjects.Selection1[1] + " to " + ReportObjects.Selection2[1];
                }
                else if (MBString.Str_Num_Val(ReportObjects.Selection1[2]) > (decimal) 0) {
                    GlobalValues.RepSel = ReportObjects.Selection1[2] + " to " + ReportObjects.Selection2[2];
                }
                else {
                    GlobalValues.RepSel = "All dates";
                }

                // Only lines from payrec status 2 or 3, flagged certified and carrying a job
                // number above 0 are kept. The connector depends on whether the SQL already has a
                // WHERE clause.
                if (GlobalValues.RptSql.ToUpper().IndexOf("WHERE") >= 0) {
                    GlobalValues.RptSql += " And (payrec.status = 2 or payrec.status = 3) And UCase$(tmcdLn.crtfid) = 'Y ' And tmcdln.jobnum > 0" ;
                }
                else {
                    GlobalValues.RptSql += " Where (payrec.status = 2 or payrec.status = 3) And UCase$(tmcdLn.crtfid) = 'Y ' And tmcdln.jobnum > 0" ;
                }
                // Sorting by job first lets the loops below detect job breaks; RptCk2 == 1 also
                // groups each employee's pay records together.
                if (GlobalValues.RptCk2 == 1) {
                    GlobalValues.RptSql += " Order By tmcdln.jobnum, payrec.empnum, payrec.recnum, tmcdln.linnum" ;
                } else {
                    GlobalValues.RptSql += " Order By tmcdln.jobnum, payrec.recnum, tmcdln.linnum" ;
                }

                RptFld = GlobalValues.AllFld;

                // These columns feed the header and detail printers; their order and the field
                // lists appended later set the positions read from rcdFld.
                RptFld +=",alkdom.occnum,alkdom.addrss,alkdom.addrs2,alkdom.ctynme,alkdom.state_,alkdom.zipcde,alkdom.crtnum,alkdom.apprte,alkdom.licnum,alkdom.brgagr";
		
                RptFld += ",tmcddd.clcnum,tmcddd.amount,payded.recnum,payded.clctyp";
                RptFld += ",paypst.pstnme,paygrp.wrkcls";
                RptFld += ",paygrp.payrt3,paygrp.payrt2,paygrp.payrt1,paygrp.ovrrde,benfit.dednum,benfit.dedrte,payded.clctyp,payded.clcmth,employ.payrt3,employ.payrt2,employ.payrt1,payded.bnftyp,empqtd.clcnum,empqtd.dedrte";

                string rptFldValue = StandardReports.Rpt_Fld_Clc();
                string rptWhrFld = StandardReports.Rpt_Whr_Fld();

                RptFld = RptFld + rptFldValue + rptWhrFld;
		 
                // A result of -1 from the field check cancels the report before any data is read.
                if (StandardReports.Rpt_Chk_Scr(ref RptFld) == -1) { PrintingStopLight.IsRed = true; return; }

                RcdHdr = GlobalValues.RptHdr;
                DtaHdr = GlobalValues.RptHdr;
		
                // A number is taken from each header line and added to CtrPag, and CtrRcd keeps
                // the sum so that every job can restart from the same count.
                while (DtaHdr.Length > 0) {
                    CtrPag = (int) (CtrPag + MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref DtaHdr, "\t")));
                    CtrRcd = CtrPag;
                    MBString.Str_Nxt_Str(2, ref DtaHdr, GlobalValues.CrtLnf);
                }

                // Runs the query into a temporary file; CrtPth receives the comma-separated field
                // list, so its comma count plus one is the number of fields.
                int rcdFls = CBFunctions.Dbs_Qry_Fil("T", FilNum, DataFunctions.GetDataPath(), ref CrtFld, ref GlobalValues.RptSql, ref CrtPth, ref DtaFil);
                int crtPvl = MBString.Str_Ins_Cnt(CrtPth, ",") + 1;

                // One extra slot lets the fields be addressed from index 1.
                string[] rcdFld = new string [crtPvl + 1];

                // With no rows, the temporary file is deleted and NoRecordsFoundException is
                // raised; the catch below rethrows it unchanged.
                if (rcdFls == 0)
                {
                    MBFile.Fil_Kil_Fle(DtaFil);
                    PrintingStopLight.IsRed = true;
                    throw new NoRecordsFoundException();
                }
		
                recordCount = DataFunctions.Dbs_Fst_Fil(DtaFil, out FilNum, rcdFld);
                while (recordCount != 0)
                {
                    // DoEvents lets the interface run between rows, so a cancel that turns the
                    // stop light red is noticed here.
                    System.Windows.Forms.Application.DoEvents();
                    if (PrintingStopLight.IsRed) { return; }
                    // Within rcdFld, position 18 is the job number, 12 the pay record and 13 the
                    // employee.
                    DtaJob = MBString.Str_Num_Val(rcdFld[18]);
                    JobLin = DtaJob;
                    JobNme = ReportObjects.Selection2[2];

                    if (JobNme == "") { JobNme = ReportObjects.Selection2[1]; }

                    // Only the first object whose text is the placeholder is replaced. After that
                    // the placeholder is gone, so later jobs leave the text as it is.
                    for (int i = 0; i < GlobalValues.ObjDta.Count; i++)
                    {
                        if (GlobalValues.ObjDta[i].Text == "actrec*wekend")
                        {
                            GlobalValues.ObjDta[i].Text = JobNme;
                            break;
                        }
                    }

                    GlobalValues.GlbFld = CrtPth;
                    // The current row is shared through GlbDta from index 1; slot 0 stays null.
                    GlobalValues.GlbDta = new string[rcdFld.GetUpperBound(0) + 1];
                    for (int i = 1; i <= rcdFld.GetUpperBound(0); i++)
                    {
                        GlobalValues.GlbDta[i] = rcdFld[i];
                    }

                    // Runs until the next row belongs to another job, or the file ends and the -1
                    // sentinel, which no real job number can equal, breaks the loop.
                    while ((JobLin == DtaJob))
                    {
                        EmpLin = MBString.Str_Num_Val(rcdFld[13]);
                        NxtEmp = EmpLin;
                        PayRcd = MBString.Str_Num_Val(rcdFld[12]);
                        System.Windows.Forms.Application.DoEvents();
                        if (PrintingStopLight.IsRed) { return; }

                        if (GlobalValues.RptCk2 == 1)
                        {
                            Print_Alaska_Emp_Hdr(ref PayRcd, rcdFld, RptLns, GlobalValues.RptHdr, ref RcdHdr, ref CtrPag, EmpLin, CmpCdeFld, GlobalValues.RptCk1, FlgCde);
                            EmpTtl = new decimal[11];

                            // One employee within the job: each pass prints one pay record and its
                            // total.
                            while (JobLin == DtaJob && EmpLin == NxtEmp)
                            {
                                PayRcd = MBString.Str_Num_Val(rcdFld[12]);
                                RcdTtl = new decimal[11];
                                NxtRcd = PayRcd;
                                JobLin = DtaJob;

                                // Reads ahead until the pay record, job or employee changes. At
                                // end of file all three become -1 so that every enclosing loop
                                // ends.
                                while (NxtRcd == PayRcd && JobLin == DtaJob && NxtEmp == EmpLin)
                                {
                                    Print_Alaska_Line_Details(CmpCdeFld, rcdFld, RcdTtl, RptLns, ref GlobalValues.RptHdr, ref RcdHdr, ref CtrPag);
                                    // A new array is allocated before each read, so a shorter row
                                    // cannot leave stale values from the previous row.
                                    rcdFld = new string[rcdFld.GetUpperBound(0) + 1];
                                    recordCount = DataFunctions.Dbs_Nxt_Fil(DtaFil, FilNum, ref rcdFld);
                                    if (recordCount == 0)
                                    {
                                        NxtRcd = (decimal)-1;
                                        JobLin = (decimal)-1;
                                        NxtEmp = (decimal)-1;
                                    }
                                    else
                                    {
                                        NxtRcd = MBString.Str_Num_Val(rcdFld[12]);
                                        JobLin = MBString.Str_Num_Val(rcdFld[18]);
                                        NxtEmp = MBString.Str_Num_Val(rcdFld[13]);
                                    }
                                }

                                // Only the first six record totals roll up into the employee
                                // totals.
                                for (int i = 1; i <= 6; i++)
                                {
                                    EmpTtl[i] = EmpTtl[i] + RcdTtl[i];
                                }
                                Print_Alaska_Record_Ttl(CmpCdeFld, RcdTtl, RptLns, ref GlobalValues.RptHdr, ref RcdHdr, ref CtrPag);

                                // Same job and employee means another pay record follows and gets
                                // its own header; any change closes the employee with its totals.
                                if (JobLin == DtaJob)
                                {
                                    if (EmpLin == NxtEmp)
                                    {
                                        PayRcd = MBString.Str_Num_Val(rcdFld[12]);
                                        Print_Alaska_Emp_Hdr(ref PayRcd, rcdFld, RptLns, GlobalValues.RptHdr, ref RcdHdr, ref CtrPag, EmpLin, CmpCdeFld, GlobalValues.RptCk1, FlgCde);
                                    }
                                    else
                                    {
                                        Print_Alaska_Employee_Ttl(CmpCdeFld, EmpTtl, RptLns, ref GlobalValues.RptHdr, ref RcdHdr, ref CtrPag);
                                    }
                                }
                                else
                                {
                                    Print_Alaska_Employee_Ttl(CmpCdeFld, EmpTtl, RptLns, ref GlobalValues.RptHdr, ref RcdHdr, ref CtrPag);
                                }
                            }
                        }
                        else
                        {
                            // Without employee grouping, each pay record is handled on its own:
                            // header, detail lines until the pay record or job changes, then its
                            // total.
                            Print_Alaska_Emp_Hdr(ref PayRcd, rcdFld, RptLns, GlobalValues.RptHdr, ref RcdHdr, ref CtrPag, EmpLin, CmpCdeFld, GlobalValues.RptCk1, FlgCde);
                            RcdTtl = new decimal[11];
                            NxtRcd = PayRcd;
                            JobLin = DtaJob;

                            while (NxtRcd == PayRcd && JobLin == DtaJob)
                            {
                                Print_Alaska_Line_Details(CmpCdeFld, rcdFld, RcdTtl, RptLns, ref GlobalValues.RptHdr, ref RcdHdr, ref CtrPag);
                                rcdFld = new string[rcdFld.GetUpperBound(0) + 1];
                                recordCount = DataFunctions.Dbs_Nxt_Fil(DtaFil, FilNum, ref rcdFld);
                                if (recordCount == 0)
                                {
                                    NxtRcd = (decimal)-1;
                                    JobLin = (decimal)-1;
                                }
                                else
                                {
                                    NxtRcd = MBString.Str_Num_Val(rcdFld[12]);
                                    JobLin = MBString.Str_Num_Val(rcdFld[18]);
                                }
                            }

                            Print_Alaska_Record_Ttl(CmpCdeFld, RcdTtl, RptLns, ref GlobalValues.RptHdr, ref RcdHdr, ref CtrPag);
                        }
                    }

                    // Ends this job's report section and resets the page count to the
                    // header-derived start, so the next job counts from there.
                    ReportUtilities.Rpt_End_Rpt(ref RcdHdr);
                    CtrPag = CtrRcd;
                }
            }
            catch (CustomErrorException e)
            {
       		    throw e;
            }
            catch (NoRecordsFoundException e)
	        {
       		    throw e;
            }
            catch (Exception e)
            {
       		    // Unexpected errors are wrapped with the report name; report-specific exceptions
       		    // above pass through as they are.
       		    throw new CustomErrorException("Error in Rpt05010651. " + e.Message);
            }
        }
	}
}
