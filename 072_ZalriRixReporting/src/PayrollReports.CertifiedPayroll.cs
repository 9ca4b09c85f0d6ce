/*
 * Builds a certified payroll report grouped by job. It narrows the shared report query to finished
 * pay records on real jobs, runs it into a work file and walks the rows one job at a time. For
 * each pay record it looks up allowances, works out tax amounts with Tax_Clc and prints header,
 * wage and demographic lines. Certified_PrtLns prints the time-card lines and fills the record's
 * totals. Job subtotals come from TtlRpt, and a closing all-jobs summary comes from TmpRpt, which
 * counts each pay record once. GlobalValues (RptSql, RepSel, RptHdr, ObjDta) is both read and
 * rewritten along the way.
 */
using ZalriRix.DateUtilities;
using ZalriRix.DB;
using ZalriRix.DrillDown;
using ZalriRix.FileUtilities;
using ZalriRix.NumberUtilities;
using ZalriRix.PathUtilities;
using ZalriRix.PrintingUtilities;
using ZalriRix.ReportManager;
using ZalriRix.StringUtilities;
using System;
using System.Windows.Forms;


namespace ZalriRix.Reporting
{
    /// <summary>
    /// Class to create Payroll
    /// </summary>
    public partial class PayrollReports 
    {
        /// <summary>
        /// Prints the report from layout templates in RptLns, addressed by index from 1 to 27.
        /// Index 0 is not used here. The caption in RepSel, the job-name placeholder in ObjDta and
        /// RptSql are all changed as the report runs.
        /// </summary>
        public static void Rpt05010621(string[] RptLns)
        {
            // Per-job totals of the six values that Certified_PrtLns returns in Alw. The array is
            // replaced at the start of every job, and only slots 1 to 6 are used.
            decimal[] TtlRpt = new decimal[11];
            int[] Hdr = new int[11];
            string[] Foo = new string[2];
            string[] all = new string[11];
            decimal[] Alw = new decimal[11];
            // Scratch values for the line being printed. Slots 1 to 6 are overwritten before each
            // Rpt_Usg_Str call that uses them.
            string[] Fds = new string[21];
            PayrollReports.ClcAry[] Clc = null;
            // Summary totals for all jobs in slots 1 to 7. Unlike TtlRpt, this array is never
            // reset, so it feeds the closing summary.
            decimal[] TmpRpt = new decimal[11];
            int payampCnt = 0;
            try
            {
                string rptstr = string.Empty;
                string wrkStr = string.Empty;
                string sGbaStr = string.Empty;
                string rptWhr = string.Empty;
                int wid = 0;
                string hld = string.Empty;
                int aa = 0;
                int dbaSts = 0;
                string qryFld = string.Empty;
                string Wrk1 = string.Empty;
                string RetWh = string.Empty;
                string TtlJob = string.Empty;
                int tbl = 0;
                string RetFm = string.Empty;
                int PayLft = 0;
                int flds = 0;
                decimal newJob = 0;
                decimal curJob = 0;
                int linTyp = 0;
                decimal empEmpNum = new decimal();
                decimal payHld = new decimal();
                decimal fedClc = new decimal();
                string qrySql = string.Empty;
                string rtn = string.Empty;
                int sts = 0;
                int rtnRws = 0;
                int qry = 0;
                string fedAlw = string.Empty;
                decimal wrkHld = new decimal();
                string TaxWkd = string.Empty;
                decimal steClc = new decimal();
                string steAlw = string.Empty;
                decimal fcaHld = new decimal();
                decimal fedHld = new decimal();
                decimal staHld = new decimal();
                decimal dedHld = new decimal();
                decimal wcvHld = new decimal();
                decimal alwHld = new decimal();
                decimal othHld = new decimal();
                int clcCnt = 0;
                int TrcCur = 0;
                int swa1 = 0;
                string curRep = string.Empty;
                decimal totMin = new decimal();
                decimal totHrs = new decimal();
                int j = 0;
                int k = 0;
                int num1 = 0;
                // Loads the deduction table into Clc and its count into payampCnt. It must run
                // before the first Tax_Clc call, which reads Clc.
                Crt_Red_Ded(ref Clc, ref payampCnt);
                // When RptCk1 is 1 every time-card line is included. Otherwise only lines whose
                // crtfid flag matches are included.
                if (GlobalValues.RptCk1 == 1)
                {
                    rptstr = "";
                }
                else
                {
                    rptstr = " And UCase$(tmcdLn.crtfid) = 'Y '";
                }
                // The caption uses the first selection range whose start value parses to more than
                // zero. For example, a start of 0 in range 1 and 100 in range 2 gives "100 to "
                // plus Selection2[2].
                if (MBString.Str_Num_Val(ReportObjects.Selection1[1]) > 0)
                {
                    GlobalValues.RepSel = ReportObjects.Selection1[1] + " to " + ReportObjects.Selection2[1];
                }
                else if (MBString.Str_Num_Val(ReportObjects.Selection1[2]) > 0)
                {
                    GlobalValues.RepSel = ReportObjects.Selection1[2] + " to " + ReportObjects.Selection2[2];
                }
                else
                {
                    GlobalValues.RepSel = "All dates";
                }
                // The test is a plain search for WHERE in the upper-cased query text. It decides
                // whether the status, certified and job filters are joined with And or open a new
                // Where clause.
                if (GlobalValues.RptSql.ToUpper().IndexOf("WHERE") >= 0)
                {
                    GlobalValues.RptSql = GlobalValues.RptSql + " And (payrec.status = 2 or payrec.status = 3)" + rptstr + " And tmcdln.jobnum > 0";
                }
                else
                {
                    GlobalValues.RptSql = GlobalValues.RptSql + " Where (payrec.status = 2 or payrec.status = 3)" + rptstr + " And tmcdln.jobnum > 0";
                }
                // The ordering by job, then pay record, then line is what lets the loops below
                // treat consecutive rows with the same jobnum as one job.
                GlobalValues.RptSql += " Order By tmcdln.jobnum, payrec.recnum, tmcdln.linnum";
                // Gathers every field the report touches so Rpt_Chk_Scr can check them. A result
                // of -1 stops the report through the red light, without an exception.
                sGbaStr = GlobalValues.AllFld;
                sGbaStr += ",empqtd.allows,loctax.inctax,payrec.taxste,payded.recnum";
                if (GlobalValues.RptCk2 == 1)
                {
                    sGbaStr += ",tmcdln.hrswrk,tmcdln.payrte";
                }
                sGbaStr += ",paygrp.wrkcls,employ.paypst,.paypst.pstnme";
                sGbaStr += ",paygrp.payrt3,paygrp.payrt2,paygrp.payrt1,paygrp.ovrrde,benfit.dednum,benfit.dedrte,payded.clctyp,payded.clcmth,employ.payrt3,employ.payrt2,employ.payrt1,payded.bnftyp,empqtd.clcnum,empqtd.dedrte";
                wrkStr = StandardReports.Rpt_Fld_Clc();
                rptWhr = StandardReports.Rpt_Whr_Fld();
                sGbaStr = sGbaStr + wrkStr + rptWhr;
                if (StandardReports.Rpt_Chk_Scr(ref sGbaStr) == -1)
                {
                    PrintingStopLight.IsRed = true;
                    return;
                }
                // hld keeps the full header text for the printing calls, while xHld is a copy that
                // the loop below consumes.
                hld = GlobalValues.RptHdr;
                string xHld = GlobalValues.RptHdr;
                // Each pass adds a tab-delimited value from the current header line to wid, then
                // moves xHld past the line break. Values of 10 and 25 leave both wid and aa at 35,
                // and aa is used to restore wid after each job.
                while (xHld.Length > 0)
                {
                    wid = (int)(wid + MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref xHld, "\t")));
                    aa = wid;
                    MBString.Str_Nxt_Str(2, ref xHld, GlobalValues.CrtLnf);
                }
                // Runs RptSql into a work file named in RetWh and returns the field list in RetFm.
                // A PayLft of zero is treated as no data.
                PayLft = CBFunctions.Dbs_Qry_Fil("T", dbaSts, DataFunctions.GetDataPath(), ref qryFld, ref GlobalValues.RptSql, ref RetFm, ref RetWh);
                // One more field than there are commas, so "a,b,c" gives 3. slcArr gets one extra
                // slot so that fields are indexed from 1.
                flds = MBString.Str_Ins_Cnt(RetFm, ",") + 1;
                string[] slcArr = new string[flds + 1];
                // With no rows, the work file is deleted and NoRecordsFoundException passes
                // through the catch blocks unchanged.
                if (PayLft == 0)
                {
                    MBFile.Fil_Kil_Fle(RetWh);
                    PrintingStopLight.IsRed = true;
                    throw new ReportManager.NoRecordsFoundException();
                }
                // Loads the first row into slcArr. The outer loop runs until tbl is 0, and inside
                // this method tbl changes only through the ref argument to Certified_PrtLns.
                tbl = DataFunctions.Dbs_Fst_Fil(RetWh, out swa1, slcArr);
                int[] SubArr = new int[0];
                while (tbl != 0)
                {
                    // Lets the form process a cancel that sets IsRed. Returning here skips the job
                    // subtotal and the all-jobs summary.
                    Application.DoEvents();
                    if (PrintingStopLight.IsRed)
                    {
                        return;
                    }
                    // Column 21 is the job number. curJob starts equal to it and is passed by ref
                    // to Certified_PrtLns, so the inner loop ends when that call leaves curJob
                    // different.
                    newJob = MBString.Str_Num_Val(slcArr[21]);
                    curJob = newJob;
                    TtlRpt = new decimal[11];                    
                    // linTyp becomes 1 only before the first job. SubArr and TmpRpt therefore
                    // carry across jobs, while TtlRpt restarts for each job.
                    if (linTyp == 0) linTyp = 1;
                    // Column 29 replaces the "AR*jobnme" placeholder so this job's pages show its
                    // name. The placeholder is put back after the job's subtotal so the next job
                    // can find it.
                    TtlJob = slcArr[29];
                    for (int z = 0; z < GlobalValues.ObjDta.Count; z++)
                    {
                        if (GlobalValues.ObjDta[z].Text == "AR*jobnme")
                        {
                            GlobalValues.ObjDta[z].Text = TtlJob;
                            break;
                        }
                    }
                    // Copies the job's first row into GlbDta from index 1 up. Index 0 is left
                    // unset.
                    GlobalValues.GlbFld = RetFm;
                    GlobalValues.GlbDta = new string[slcArr.GetUpperBound(0) + 1];
                    for (int z = 1; z <= slcArr.GetUpperBound(0); z++)
                    {
                        GlobalValues.GlbDta[z] = slcArr[z];
                    }
                    while (curJob == newJob)
                    {
                        // Column 15 identifies the pay record. It drives the tax lookups and the
                        // once-only summary counting below.
                        payHld = MBString.Str_Num_Val(slcArr[15]);
                        Application.DoEvents();
                        if (PrintingStopLight.IsRed)
                        {
                            return;
                        }
                        ReportManager.ReportUtilities.Rpt_Wid_Orp("1,2,3,4,5,6,7,8,9,10,11,12,13", RptLns, GlobalValues.RptHdr, ref hld, ref wid);
                        empEmpNum = MBString.Str_Num_Val(slcArr[16]);
                        // Takes the payded recnum whose taxtyp is 5 as the calculation number,
                        // then reads this employee's allowances for it from empqtd.
                        fedClc = MBString.Str_Num_Val(CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "payded", "recnum", "5", "taxtyp"));
                        qrySql = "Select allows from empqtd where empqtd.recnum = " + empEmpNum.ToString() + " And empqtd.clcnum = " + fedClc.ToString();
                        // The query buffers are recreated before each query so no value from the
                        // previous one carries over. Foo has two slots because the single selected
                        // column arrives in Foo[1].
                        Hdr = new int[11];
                        Foo = new string[2];
                        all = new string[11];
                        qry = CBFunctions.Dbs_Opn_Qry(dbaSts, DataFunctions.GetDataPath(), qrySql, Foo, ref rtn, ref sts, ref Hdr, ref all, ref rtnRws);
                        // The query is closed only when it opened. With no row, the allowance
                        // stays blank.
                        if (qry != 0)
                        {
                            fedAlw = Foo[1];
                            qry = CBFunctions.Dbs_Cls_Qry(ref sts, all);
                        }
                        else
                        {
                            fedAlw = "";
                        }
                        // Column 14 points to a loctax record whose inctax gives the tax state.
                        // When that is blank, the pay record's taxste is used instead.
                        wrkHld = MBString.Str_Num_Val(slcArr[14]);
                        TaxWkd = CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "loctax", "inctax", wrkHld.ToString(), "recnum");
                        if (TaxWkd == "")
                        {
                            TaxWkd = CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "payrec", "taxste", payHld.ToString(), "recnum");
                        }
                        // Apostrophes in the state are doubled for the SQL literal, so O'X becomes
                        // O''X. A match with taxtyp 7 gives steClc, and no match gives 0.
                        qrySql = "Select recnum from payded where UCase$(payded.taxste) = '" + (TaxWkd ?? string.Empty).Replace("'", "''") + " ' And payded.taxtyp = 7";
                        Hdr = new int[11];
                        Foo = new string[2];
                        all = new string[11];
                        qry = CBFunctions.Dbs_Opn_Qry(dbaSts, DataFunctions.GetDataPath(), qrySql, Foo, ref rtn, ref sts, ref Hdr, ref all, ref rtnRws);
                        if (qry != 0)
                        {
                            steClc = MBString.Str_Num_Val(Foo[1]);
                            qry = CBFunctions.Dbs_Cls_Qry(ref sts, all);
                        }
                        else
                        {
                            steClc = 0;
                        }
                        // Uses steClc the same way fedClc was used, giving the state allowance for
                        // the check line.
                        qrySql = "Select allows from empqtd where empqtd.recnum = " + empEmpNum.ToString() + " And empqtd.clcnum = " + steClc.ToString();
                        Hdr = new int[11];
                        Foo = new string[2];
                        all = new string[11];
                        qry = CBFunctions.Dbs_Opn_Qry(dbaSts, DataFunctions.GetDataPath(), qrySql, Foo, ref rtn, ref sts, ref Hdr, ref all, ref rtnRws);
                        if (qry != 0)
                        {
                            steAlw = Foo[1];
                            qry = CBFunctions.Dbs_Cls_Qry(ref sts, all);
                        }
                        else
                        {
                            steAlw = "";
                        }
                        Fds[1] = slcArr[1];
                        Fds[2] = slcArr[27];
                        Fds[3] = slcArr[2];
                        Fds[4] = slcArr[3];
                        Fds[5] = MBString.Str_Num_Val(fedAlw).ToString();
                        Fds[6] = MBString.Str_Num_Val(steAlw).ToString();
                        ReportUtilities.Rpt_Usg_Str("payrec.chknum,payrec*chkdte,payrec.strprd,payrec.payprd,payrec*fedalw,payrec*stealw", RptLns[1], Fds, ref hld, ref wid, ref GlobalValues.RptHdr);
                        // When RptCk3 is 0, column 4 is blanked. Otherwise, when RptCk4 is 1,
                        // every character but the last four is masked. For example, 123456789
                        // prints as XXX-XX-6789.
                        if (GlobalValues.RptCk3 == 0)
                        {
                            slcArr[4] = "";
                        }
                        else if (GlobalValues.RptCk4 == 1 && slcArr[4].Length > 3)
                        {
                            slcArr[4] = "XXX-XX-" + slcArr[4].Substring(slcArr[4].Length - 4);
                        }
                        ReportUtilities.Rpt_Usg_Str(RetFm, RptLns[2], slcArr, ref hld, ref wid, ref GlobalValues.RptHdr);
                        // Column 8 is placed between columns 7 and 9 only when it is not empty, so
                        // a blank value leaves no double space.
                        if (slcArr[8] == "")
                        {
                            Fds[1] = slcArr[7] + " " + slcArr[9];
                        }
                        else
                        {
                            Fds[1] = slcArr[7] + " " + slcArr[8] + " " + slcArr[9];
                        }
                        // Fills the tax amounts for this pay record from Clc. The wcv and oth
                        // amounts share the single "other" column.
                        Tax_Clc(payHld, Clc, ref fcaHld, ref fedHld, ref staHld, ref dedHld, ref wcvHld, clcCnt, ref alwHld, ref othHld);
                        Fds[2] = MBString.Str_Fmt_Cur(fcaHld);
                        Fds[3] = MBString.Str_Fmt_Cur(fedHld);
                        Fds[4] = MBString.Str_Fmt_Cur(staHld);
                        Fds[5] = MBString.Str_Fmt_Cur(dedHld);
                        Fds[6] = MBString.Str_Fmt_Cur(wcvHld + othHld);
                        ReportUtilities.Rpt_Usg_Str("employ*empnme,payrec*fcatax,payrec*fedtax,payrec*stetax,payrec*sditax,payrec*othtax", RptLns[3], Fds, ref hld, ref wid, ref GlobalValues.RptHdr);
                        // When RptCk5 is 1, column 5, the text from columns 10 to 12 and the phone
                        // line are all printed blank.
                        if (GlobalValues.RptCk5 == 1)
                        {
                            slcArr[5] = string.Empty;
                        }
                        ReportUtilities.Rpt_Usg_Str(RetFm, RptLns[4], slcArr, ref hld, ref wid, ref GlobalValues.RptHdr);
                        Fds[1] = slcArr[10] + " " + slcArr[11] + " " + slcArr[12];
                        if (GlobalValues.RptCk5 == 1)
                        {
                            Fds[1] = string.Empty;
                        }
                        Fds[2] = MBString.Str_Fmt_Cur(MBString.Str_Num_Val(slcArr[17]));
                        Fds[3] = MBString.Str_Fmt_Cur(MBString.Str_Num_Val(slcArr[18]));
                        Fds[4] = MBString.Str_Fmt_Cur(MBString.Str_Num_Val(slcArr[19]));
                        Fds[5] = MBString.Str_Fmt_Cur(MBString.Str_Num_Val(slcArr[20]));
                        ReportUtilities.Rpt_Usg_Str("employ*ctyste,payrec*ttlwge,payrec*addons,payrec*deduct,payrec*ttlnet", RptLns[5], Fds, ref hld, ref wid, ref GlobalValues.RptHdr);

                        // SubArr lists pay records already added to TmpRpt across all jobs, so a
                        // record that appears under several jobs is summed once. For example,
                        // records 101 and 102 are added, and 101 seen again under a later job is
                        // found by Sch_Num_Lng and skipped.
                        int i = (int)payHld;
                        num1 = i;
                        if (linTyp == 1)
                        {
                            System.Array.Resize(ref SubArr, linTyp + 1);
                            SubArr[linTyp] = i;
                            linTyp++;
                            // The summary wage is wages plus add-ons. The tax columns reuse the
                            // Tax_Clc results, and slot 7 holds net pay.
                            TmpRpt[1] = (TmpRpt[1] + MBString.Str_Num_Val(slcArr[17])) + MBString.Str_Num_Val(slcArr[18]);
                            TmpRpt[2] += fcaHld;
                            TmpRpt[3] += fedHld;
                            TmpRpt[4] += staHld;
                            TmpRpt[5] += dedHld;
                            TmpRpt[6] += wcvHld + othHld;
                            TmpRpt[7] += MBString.Str_Num_Val(slcArr[20]);
                        }
                        else
                        {
                            System.Array.Resize(ref SubArr, linTyp + 1);
                            // A search result of 0 means the record is not listed yet. Only then
                            // is it appended and its amounts added.
                            num1 = MBNumber.Sch_Num_Lng(1, SubArr, i, linTyp);
                            if (num1 == 0)
                            {
                                SubArr[linTyp] = i;
                                linTyp++;
                                TmpRpt[1] = (TmpRpt[1] + MBString.Str_Num_Val(slcArr[17])) + MBString.Str_Num_Val(slcArr[18]);
                                TmpRpt[2] += fcaHld;
                                TmpRpt[3] += fedHld;
                                TmpRpt[4] += staHld;
                                TmpRpt[5] += dedHld;
                                TmpRpt[6] += wcvHld + othHld;
                                TmpRpt[7] += MBString.Str_Num_Val(slcArr[20]);
                            }
                        }

                        if (GlobalValues.RptCk5 == 1)
                        {
                            slcArr[6] = string.Empty;
                            Fds[1] = string.Empty;
                        }
                        else
                        {
                            Fds[1] = "Phone:";
                        }
                        Fds[2] = slcArr[6];
                        Fds[3] = string.Empty;
                        // Column 13 holds a code from 1 to 7 that is mapped to a printed label.
                        // Any other value leaves the label blank.
                        TrcCur = (int)MBString.Str_Num_Val(slcArr[13]);
                        switch (TrcCur) //Race...
                        {
                            case 1:
                                Fds[3] = "White (not Hispanic/Latino)";
                                break;
                            case 2:
                                Fds[3] = "Black/African American";
                                break;
                            case 3:
                                Fds[3] = "Hispanic/Latino (any race)";
                                break;
                            case 4:
                                Fds[3] = "Asian";
                                break;
                            case 5:
                                Fds[3] = "American Indian/Alaska Native";
                                break;
                            case 6:
                                Fds[3] = "Native Hawaiian/Pacific Islander";
                                break;
                            case 7:
                                Fds[3] = "Two or more races";
                                break;
                        }
                        // Only a value of 1 in column 28 prints Male. Every other value, including
                        // blank, prints Female.
                        if ((int)MBString.Str_Num_Val(slcArr[28]) == 1)
                        {
                            Fds[4] = "Male";
                        }
                        else
                        {
                            Fds[4] = "Female";
                        }
                        ReportUtilities.Rpt_Usg_Str("Phone:,employ.phnnum,employ*hritge,employ*gender", RptLns[6], Fds, ref hld, ref wid, ref GlobalValues.RptHdr);
                        ReportUtilities.Rpt_Usg_Str(RetFm, RptLns[7], Fds, ref hld, ref wid, ref GlobalValues.RptHdr);
                        ReportUtilities.Rpt_Usg_Str(RetFm, RptLns[8], Fds, ref hld, ref wid, ref GlobalValues.RptHdr, PageObject.eRowType.RowTypAlw);
                        Alw = new decimal[11];
                        // Prints the record's time-card lines. Through its ref arguments it may
                        // move slcArr, curJob, tbl and the work file position on to later rows.
                        Certified_PrtLns(ref curJob, payHld, newJob, Fds, ref slcArr, empEmpNum, Alw, RptLns, ref hld, ref wid, ref GlobalValues.RptHdr, ref RetWh, ref swa1, ref tbl);
                        for (j = 1; j <= 6; j++)
                        {
                            Fds[j] = MBString.Str_Fmt_Num(Alw[j]);
                            TtlRpt[j] += Alw[j];
                        }
                        ReportUtilities.Rpt_Usg_Str("ttl*hours,ttl*base,ttl*vacton,ttl*penson,ttl*health,ttl*other", RptLns[10], Fds, ref hld, ref wid, ref GlobalValues.RptHdr, PageObject.eRowType.RowTypGrandTtlLn);
                        // When RptCk2 is 1, this sums the employee's hours and pay on other jobs.
                        // For example, rows of 8 hours at 20 and 4 hours at 25 give 12 hours and
                        // 260.
                        if (GlobalValues.RptCk2 == 1)
                        {
                            rtn = "tmcdln.hrswrk,tmcdln.payrte";
                            qrySql = "Select " + rtn + " From tmcdln,payrec,tmcdln Inner Join payrec On tmcdln.recnum = payrec.recnum Where (payrec.status = 2 Or payrec.status = 3)";
                            // RepSel is saved and put back around Rpt_Whr_Rpt, so whatever that
                            // call leaves in it does not reach the caption. Wrk1 adds the period
                            // and work-date conditions when it is not empty.
                            curRep = GlobalValues.RepSel;
                            ReportUtilities.Rpt_Whr_Rpt("payrec.payprd,tmcdln.dtewrk", ref Wrk1);
                            GlobalValues.RepSel = curRep;
                            if (Wrk1 == "")
                            {
                                qrySql = qrySql + " And payrec.empnum = " + empEmpNum.ToString() + " And tmcdln.jobnum <> " + newJob.ToString() + " Order by payrec.recnum";
                            }
                            else
                            {
                                qrySql = qrySql + " And payrec.empnum = " + empEmpNum.ToString() + " And tmcdln.jobnum <> " + newJob.ToString() + " And " + Wrk1 + " Order by payrec.recnum";
                            }
                            // Foo has three slots because the query selects two columns, which
                            // arrive in slots 1 and 2.
                            Foo = new string[3];
                            Hdr = new int[11];
                            all = new string[11];
                            qry = CBFunctions.Dbs_Opn_Qry(dbaSts, DataFunctions.GetDataPath(), qrySql, Foo, ref rtn, ref sts, ref Hdr, ref all, ref rtnRws);
                            while (qry != 0)
                            {
                                totMin = totMin + MBString.Str_Num_Val(Foo[1]);
                                totHrs = totHrs + (MBString.Str_Num_Val(Foo[1]) * MBString.Str_Num_Val(Foo[2]));
                                qry = CBFunctions.Dbs_Nxt_Qry(dbaSts, Foo, rtn, sts, Hdr, all);
                            }
                            // The query is closed even when no row came back. The totals are reset
                            // after printing so the next record starts from zero.
                            qry = CBFunctions.Dbs_Cls_Qry(ref sts, all);
                            Fds[1] = MBString.Str_Fmt_Num(totMin);
                            Fds[2] = MBString.Str_Fmt_Num(totHrs);
                            ReportUtilities.Rpt_Usg_Str("ttl*hours,ttl*base", RptLns[11], Fds, ref hld, ref wid, ref GlobalValues.RptHdr);
                            totMin = 0;
                            totHrs = 0;
                        }
                        ReportUtilities.Rpt_Usg_Str(RetFm, RptLns[12], slcArr, ref hld, ref wid, ref GlobalValues.RptHdr);
                    }     //slice data

                    ReportUtilities.Rpt_Usg_Str(RetFm, RptLns[13], slcArr, ref hld, ref wid, ref GlobalValues.RptHdr);
                    for (k = 1; k <= 6; k++)
                    {
                        Fds[k] = MBString.Str_Fmt_Num(TtlRpt[k]);
                    }
                    ReportUtilities.Rpt_Usg_Str("ttl*hours,ttl*base,ttl*vacton,ttl*penson,ttl*health,ttl*other", RptLns[14], Fds, ref hld, ref wid, ref GlobalValues.RptHdr, PageObject.eRowType.RowTypSubttlLn);
                    ReportManager.ReportUtilities.Rpt_End_Rpt(ref hld);
                    wid = aa;
                    for (j = 0; j < GlobalValues.ObjDta.Count; j++)
                    {
                        if (GlobalValues.ObjDta[j].Text == TtlJob)
                        {
                            GlobalValues.ObjDta[j].Text = "AR*jobnme";
                            break;
                        }
                    }
                }	//outer while

                // The summary prints with wid at 0. Both placeholders in ObjDta now read "All
                // Jobs".
                wid = 0;
                for (k = 0; k <= GlobalValues.ObjDta.Count - 1; k++)
                {
                    if (GlobalValues.ObjDta[k].Text == "AR*jobnme" || GlobalValues.ObjDta[k].Text == "actrec^mallbl") GlobalValues.ObjDta[k].Text = "All Jobs";
                }
                GlobalValues.RepSel = "Payroll Total For All Jobs";
                ReportUtilities.Rpt_Usg_Str(RetFm, RptLns[15], slcArr, ref hld, ref wid, ref GlobalValues.RptHdr);
                ReportUtilities.Rpt_Usg_Str(RetFm, RptLns[16], slcArr, ref hld, ref wid, ref GlobalValues.RptHdr);
                ReportUtilities.Rpt_Usg_Str(RetFm, RptLns[17], slcArr, ref hld, ref wid, ref GlobalValues.RptHdr);
                ReportUtilities.Rpt_Usg_Str(RetFm, RptLns[18], slcArr, ref hld, ref wid, ref GlobalValues.RptHdr);
                ReportUtilities.Rpt_Usg_Str(RetFm, RptLns[19], slcArr, ref hld, ref wid, ref GlobalValues.RptHdr);
                Fds[1] = MBString.Str_Fmt_Cur(TmpRpt[1]);
                ReportUtilities.Rpt_Usg_Str("payrec*ttlwge", RptLns[20], Fds, ref hld, ref wid, ref GlobalValues.RptHdr);
                Fds[1] = MBString.Str_Fmt_Cur(TmpRpt[2]);
                ReportUtilities.Rpt_Usg_Str("payrec*ttlfica", RptLns[21], Fds, ref hld, ref wid, ref GlobalValues.RptHdr);
                Fds[1] = MBString.Str_Fmt_Cur(TmpRpt[3]);
                ReportUtilities.Rpt_Usg_Str("payrec*ttlfed", RptLns[22], Fds, ref hld, ref wid, ref GlobalValues.RptHdr);
                Fds[1] = MBString.Str_Fmt_Cur(TmpRpt[4]);
                ReportUtilities.Rpt_Usg_Str("payrec*ttlste", RptLns[23], Fds, ref hld, ref wid, ref GlobalValues.RptHdr);
                Fds[1] = MBString.Str_Fmt_Cur(TmpRpt[5]);
                ReportUtilities.Rpt_Usg_Str("payrec*ttlsdi", RptLns[24], Fds, ref hld, ref wid, ref GlobalValues.RptHdr);
                Fds[1] = MBString.Str_Fmt_Cur(TmpRpt[6]);
                ReportUtilities.Rpt_Usg_Str("payrec*ttloth", RptLns[25], Fds, ref hld, ref wid, ref GlobalValues.RptHdr);
                ReportUtilities.Rpt_Usg_Str("", RptLns[26], slcArr, ref hld, ref wid, ref GlobalValues.RptHdr);
                Fds[1] = MBString.Str_Fmt_Cur(TmpRpt[7]);
                ReportUtilities.Rpt_Usg_Str("payrec*netpay", RptLns[27], Fds, ref hld, ref wid, ref GlobalValues.RptHdr);
                ReportManager.ReportUtilities.Rpt_End_Rpt(ref hld);
            }
            catch (ReportManager.CustomErrorException ex)
            {
                throw ex;
            }
            catch (ReportManager.NoRecordsFoundException ex)
            {
                throw ex;
            }
            catch (Exception ex)
            {
                throw new ReportManager.CustomErrorException("Error in Rpt05010621. " + ex.Message);
            }
        }
    }
}
