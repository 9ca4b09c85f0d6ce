/*
 * Prints the budget-versus-actual section of a job cost report for one phase of one job, and tells
 * whether a job has any matching cost records. PhaseZero runs three queries for the phase: jobcst
 * cost records, bdglin budget lines, and sbcgln lines joined to prmchg records. Each is narrowed
 * by the report selection, sorted by cost code, and walked in step as a cursor. For each cost code
 * it prints budget, detail, actual and overrun lines, adding amounts to phase and grand totals and
 * to formula strings. Totals, formulas and cursor files belong to the caller through ref
 * parameters.
 */
using ZalriRix.DB;
using ZalriRix.DateUtilities;
using ZalriRix.FileUtilities;
using ZalriRix.NumberUtilities;
using ZalriRix.PathUtilities;
using ZalriRix.PrintingUtilities;
using ZalriRix.ReportManager;
using ZalriRix.StringUtilities;
using System;

namespace ZalriRix.Reporting
{
    public partial class ProjectManagementReports
    {
        /// <summary>
        /// Returns true only when Dbs_Opn_Qry gives a nonzero status for the status 1 jobcst query
        /// of this job. Dbs_Cls_Qry is called on every path, whatever that status was.
        /// </summary>
        private static bool JobHasJobCostActivity(decimal job)
        {
            bool Ffd = false;
            string Str1 = "jobcst.recnum";
            string Whr = string.Empty;
            string Chg = "Select " + Str1 + " From JobCst Where status = 1 And jobnum =" + job.ToString();

            // Slots 4, 2 and 7 of DataField1 and DataField2 are set to the jobcst phase, cost code
            // and cost type columns before Rpt_Whr_Rpt builds the selection text for this query.
            ReportObjects.DataField1[4] = "jobcst.phsnum";
            ReportObjects.DataField2[4] = "jobcst.phsnum";
            ReportObjects.DataField1[2] = "jobcst.cstcde";
            ReportObjects.DataField2[2] = "jobcst.cstcde";
            ReportObjects.DataField1[7] = "jobcst.csttyp";
            ReportObjects.DataField2[7] = "jobcst.csttyp";

            // Unlike the calls in PhaseZero, this passes true as a third argument and writes into
            // a local Whr, so the caller's selection string is not touched.
            ReportUtilities.Rpt_Whr_Rpt("jobcst.cstcde,jobcst.trndte,jobcst.srcnum,jobcst.phsnum,jobcst.csttyp,jobcst.vndnum,jobcst.empnum,jobcst.eqpnum", ref Whr, true);
            if (Whr != "")
                Chg = Chg + " And " + Whr;

            int[] FilNum1 = new int[2];
            string[] FldDta1 = new string[2];
            string[] FldNme1 = new string[2];

            int Rcd = 0;
            int rfp = 0;
            // Only the status is used here; the record count and field buffers that come back are
            // ignored.
            int Sts = CBFunctions.Dbs_Opn_Qry(0, DataFunctions.GetDataPath(), Chg, FldDta1, ref Str1, ref Rcd, ref FilNum1, ref FldNme1, ref rfp);
            if (Sts !=0) {
                Ffd = true;
            }
            Sts = CBFunctions.Dbs_Cls_Qry(ref Rcd, FldNme1);
            return Ffd;

        }

        /// <summary>
        /// Handles one phase, or phase 0 when PhsZero is -1, in step with the caller's phase cursor
        /// (QryFil5/FilNum5/PhsDta) and job cursor (QryFil/FilNum/FldDta). Each cost code present
        /// in any of the three sources gets its output. The totals and formula strings passed by
        /// ref keep growing across calls. The QryFil2-4 names are passed in by ref, but the cursor
        /// numbers FilNum2-4 are value parameters reassigned locally.
        /// </summary>
        private static void PhaseZero(ref decimal LstPhs, ref decimal PhsHrs, ref decimal PhsTtl, ref int PhsZero, ref string[] St, ref string[] RptLns,
            ref string DtlTxt, ref int TxtHgt, ref decimal PbgTtl, ref decimal PbgHrs, ref decimal GbgTtl, ref decimal GrdTtl, ref decimal GbgHrs, ref decimal GrdHrs,
            int HdrHgt, decimal Job, string ExistRepSel, string RptWhr, int DspNbr, ref string TblNme, ref string QryFil2,
            int FilNum2, decimal Phs, ref string QryFil3, int FilNum3, ref string QryFil4, int FilNum4, ref string QryFil, ref int FilNum, ref string[] FldDta,
            ref string[] PhsDta, int Ftp, int Ltp, ref string Cnm, ref string Cnn, string[] PayTyp, ref string Dsc, ref string QryFil5, int FilNum5, int PhsLst,
            ref int Rfp, ref int NoPhs, ref int Rfn, ref string GrdHrsFormula, ref string GrdTtlFormula, ref string GbgHrsFormula, ref string GbgTtlFormula,
            ref string PhsHrsFormula, ref string PbgHrsFormula, ref string PbgTtlFormula)
        {

            // The previous phase's budget totals are kept so its total line, printed when the
            // phase changes below, still shows them after PbgTtl and PbgHrs restart at zero for
            // this phase.
            decimal PrvPbgTtl = PbgTtl;
            decimal PrvPbgHrs = PbgHrs;
            PbgTtl = 0;
            PbgHrs = 0;

            string Chg = string.Empty;

            int Rfa = 0;
            int Rfb = 0;
            int Rfd = 0;
            decimal Cst = 0;
            string Str1 = string.Empty;
            decimal @Lbt = 0;
            decimal Chs = 0;
            decimal JcsCst = 0;
            decimal Lab = 0;
            string Str4 = "jobcst.recnum,jobcst.phsnum,jobcst.trnnum,jobcst.trndte,jobcst.dscrpt,jobcst.cstcde,jobcst.vndnum,jobcst.eqpnum,jobcst.csttyp,jobcst.cstamt,jobcst.paytyp,jobcst.csthrs,jobcst.empnum,jobcst.ntetxt,jobcst.jobnum";

            // A PhsZero of -1 selects phase 0, the records not assigned to any phase; otherwise
            // Phs is used.
            if (PhsZero == -1)
            {
                Chg = "Select " + Str4 + " From JobCst Where status = 1 And jobnum = " + Job.ToString() + " And phsnum = 0";
            }
            else
            {
                Chg = "Select " + Str4 + " From JobCst Where status = 1 And jobnum = " + Job.ToString() + " And phsnum = " + Phs.ToString();
            }

            ReportObjects.DataField1[4] = "jobcst.phsnum";
            ReportObjects.DataField2[4] = "jobcst.phsnum";
            ReportObjects.DataField1[2] = "jobcst.cstcde";
            ReportObjects.DataField2[2] = "jobcst.cstcde";
            ReportObjects.DataField1[7] = "jobcst.csttyp";
            ReportObjects.DataField2[7] = "jobcst.csttyp";

            // Each Rpt_Whr_Rpt call below is followed by restoring GlobalValues.RepSel to
            // ExistRepSel, so every query starts from the same selection text.
            ReportUtilities.Rpt_Whr_Rpt("jobcst.cstcde,jobcst.trndte,jobcst.phsnum,jobcst.srcnum,jobcst.csttyp,jobcst.vndnum,jobcst.empnum,jobcst.eqpnum", ref RptWhr);
            GlobalValues.RepSel = ExistRepSel;
            if (RptWhr != "")
            {
                Chg = Chg + " And " + RptWhr;
            }

            string[] FldNme = new string[16];
            // Ordering by cost code is what lets the three cursors be merged by cost code in the
            // loop below.
            Chg = Chg + " Order By jobcst.cstcde, jobcst.recnum";
            // Dbs_Qry_Fil returns a count; the first row is fetched only when it is positive, so
            // Rfa stays 0 for an empty result.
            int Rts = CBFunctions.Dbs_Qry_Fil("T", DspNbr, DataFunctions.GetDataPath(), ref TblNme, ref Chg, ref Str4, ref QryFil2);

            // Fields land 1-based in FldNme: [1] recnum, [6] cstcde, in the order of the Str4
            // column list.
            if (Rts > 0)
                Rfa = DataFunctions.Dbs_Fst_Fil(QryFil2, out FilNum2, FldNme);

            // Budget columns also land 1-based in FldNme2: [1] hrsbdg, [2]–[10] matbdg through
            // usrcs9, [11] ttlbdg and [12] cstcde.
            Str4 = "bdglin.hrsbdg,bdglin.matbdg,bdglin.labbdg,bdglin.eqpbdg,bdglin.subbdg,bdglin.othbdg,bdglin.usrcs6,bdglin.usrcs7,bdglin.usrcs8,bdglin.usrcs9,bdglin.ttlbdg,bdglin.cstcde";
            if (PhsZero == -1)
            {
                Str1 = "Select " + Str4 + " From bdglin Where recnum = " + Job.ToString() + " And phsnum = 0 And CstCde > 0";
            }
            else
            {
                Str1 = "Select " + Str4 + " From bdglin Where recnum = " + Job.ToString() + " And phsnum = " + Phs.ToString() + " And CstCde > 0";
            }

            // Only slots 4 and 2 are remapped for bdglin; slot 7 keeps the jobcst.csttyp value set
            // above.
            ReportObjects.DataField1[4] = "bdglin.phsnum";
            ReportObjects.DataField2[4] = "bdglin.phsnum";
            ReportObjects.DataField1[2] = "bdglin.cstcde";
            ReportObjects.DataField2[2] = "bdglin.cstcde";

            ReportUtilities.Rpt_Whr_Rpt("bdglin.phsnum,bdglin.cstcde", ref RptWhr);
            GlobalValues.RepSel = ExistRepSel;
            if (RptWhr != "")
            {
                Str1 = Str1 + " And " + RptWhr;
            }

            string[] FldNme2 = new string[13];
            Str1 = Str1 + " Order By bdglin.cstcde";
            int Rtf = CBFunctions.Dbs_Qry_Fil("T", DspNbr, DataFunctions.GetDataPath(), ref TblNme, ref Str1, ref Str4, ref QryFil3);

            if (Rtf > 0)
                Rfb = DataFunctions.Dbs_Fst_Fil(QryFil3, out FilNum3, FldNme2);

            // Chg is reused here as the column list: sbcgln rows give [1] cstcde, [2] chghrs
            // (hours) and [3] bdgprc (amount).
            Chg =  "sbcgln.cstcde,sbcgln.chghrs,sbcgln.bdgprc";

            string Str2;
            if (PhsZero == -1)
            {
                Str2 ="Select " + Chg + " from sbcgln,prmchg," +  "sbcgln Inner Join prmchg On prmchg.recnum = sbcgln.recnum Where prmchg.jobnum = " +               Job.ToString() + " And prmchg.phsnum = 0 And prmchg.status = 1";
            }
            else
            {
                Str2 = "Select " + Chg + " from sbcgln,prmchg," + "sbcgln Inner Join prmchg On prmchg.recnum = sbcgln.recnum Where prmchg.jobnum = " +  Job.ToString() + " And prmchg.phsnum = " + Phs.ToString() + " And prmchg.status = 1";
            }

            // Same slot remapping as before, now pointing phase at prmchg and cost code and cost
            // type at sbcgln.
            ReportObjects.DataField1[4] = "prmchg.phsnum";
            ReportObjects.DataField2[4] = "prmchg.phsnum";
            ReportObjects.DataField1[2] = "sbcgln.cstcde";
            ReportObjects.DataField2[2] = "sbcgln.cstcde";
            ReportObjects.DataField1[7] = "sbcgln.csttyp";
            ReportObjects.DataField2[7] = "sbcgln.csttyp";

            ReportUtilities.Rpt_Whr_Rpt("prmchg.phsnum,sbcgln.cstcde,sbcgln.csttyp", ref RptWhr);
            GlobalValues.RepSel = ExistRepSel;
            if (RptWhr != "")
            {
                Str2 = Str2 + " And " + RptWhr;
            }

            string[] FldNme3 = new string[4];
            Str2 = Str2 + " Order By sbcgln.cstcde";
            int rts2 = CBFunctions.Dbs_Qry_Fil("T", DspNbr, DataFunctions.GetDataPath(), ref TblNme, ref Str2, ref Chg, ref QryFil4);

            if (rts2 > 0)
                Rfd = DataFunctions.Dbs_Fst_Fil(QryFil4, out FilNum4, FldNme3);

            // Rfa, Rfb and Rfd are nonzero while their cursor holds a row, so the loop runs until
            // all three sources are used up.
            if ((Rfb | Rfa | Rfd) != 0)
            {
                GlobalValues.RepSel = "Job# " + Job + " - " + FldDta[2];
                while ((Rfb | Rfa | Rfd) != 0)
                {
                    // Lets the UI process messages each pass; a red PrintingStopLight ends the
                    // method at once, skipping the phase advance and NextJob at the end.
                    System.Windows.Forms.Application.DoEvents();

                    if (PrintingStopLight.IsRed) { return; }
                    // Cst becomes the lowest cost code among the current rows, with 0 meaning not
                    // yet chosen. Example: budget at 100, cost record at 50, change line at 200
                    // gives Cst = 50.
                    Cst = 0;
                    if (Rfb != 0)
                    {
                        Cst = MBString.Str_Num_Val(FldNme2[12]);
                    }
                    if (Rfa != 0)
                    {
                        if ((Cst == 0) || (Cst > MBString.Str_Num_Val(FldNme[6])))
                        {
                            Cst = MBString.Str_Num_Val(FldNme[6]);
                        }
                    }
                    if (Rfd != 0)
                    {
                        if ((Cst == 0) || (Cst > MBString.Str_Num_Val(FldNme3[1])))
                        {
                            Cst = MBString.Str_Num_Val(FldNme3[1]);
                        }
                    }
                    // Lab gathers budget hours and Lbt budget amount for cost code Cst only.
                    Lbt = 0;
                    Lab = 0;
                    // Consumes every budget row with cost code Cst. At the end of the cursor Chs
                    // is set to -1, which ends the loop because Cst is then a real code.
                    if (Rfb != 0)
                    {
                        Chs = MBString.Str_Num_Val(FldNme2[12]);
                        while (Chs == Cst)
                        {
                            // With a positive Ftp, amounts come from budget columns Ftp+1 through
                            // Ltp+1. For example, Ftp = Ltp = 2 reads only FldNme2[3], labbdg.
                            // Otherwise ttlbdg is used.
                            if (Ftp > 0)
                            {
                                Lab = Lab + MBString.Str_Num_Val(FldNme2[1]);
                                PbgHrs = PbgHrs + MBString.Str_Num_Val(FldNme2[1]);
                                GbgHrs = GbgHrs + MBString.Str_Num_Val(FldNme2[1]);
                                for (int nar = Ftp; nar <= Ltp; nar++)
                                {
                                    Lbt = Lbt + MBString.Str_Num_Val(FldNme2[nar + 1]);
                                    PbgTtl = PbgTtl + MBString.Str_Num_Val(FldNme2[nar + 1]);
                                    GbgTtl = GbgTtl + MBString.Str_Num_Val(FldNme2[nar + 1]);

                                }
                            }
                            else
                            {
                                Lbt = Lbt + MBString.Str_Num_Val(FldNme2[11]);
                                Lab = Lab + MBString.Str_Num_Val(FldNme2[1]);
                                PbgTtl = PbgTtl + MBString.Str_Num_Val(FldNme2[11]);
                                PbgHrs = PbgHrs + MBString.Str_Num_Val(FldNme2[1]);
                                GbgTtl = GbgTtl + MBString.Str_Num_Val(FldNme2[11]);
                                GbgHrs = GbgHrs + MBString.Str_Num_Val(FldNme2[1]);
                            }
                            // Advancing leaves the next row in FldNme2; if its code differs from
                            // Cst it waits for a later pass of the outer loop.
                            Rfb = DataFunctions.Dbs_Nxt_Fil(QryFil3, FilNum3, ref FldNme2);
                            if (Rfb == 0)
                            {
                                Chs = -1;
                            }
                            else
                            {
                                Chs = MBString.Str_Num_Val(FldNme2[12]);
                            }
                        }
                    }
                    // sbcgln rows with the same cost code are added to the same budget figures,
                    // chghrs as hours and bdgprc as amount, and are consumed like the budget rows.
                    if (Rfd != 0)
                    {
                        Chs = MBString.Str_Num_Val(FldNme3[1]);
                        while (Chs == Cst)
                        {
                            Lbt = Lbt + MBString.Str_Num_Val(FldNme3[3]);
                            Lab = Lab + MBString.Str_Num_Val(FldNme3[2]);
                            PbgTtl = PbgTtl + MBString.Str_Num_Val(FldNme3[3]);
                            PbgHrs = PbgHrs + MBString.Str_Num_Val(FldNme3[2]);
                            GbgTtl = GbgTtl + MBString.Str_Num_Val(FldNme3[3]);
                            GbgHrs = GbgHrs + MBString.Str_Num_Val(FldNme3[2]);
                            Rfd = DataFunctions.Dbs_Nxt_Fil(QryFil4, FilNum4, ref FldNme3);
                            if (Rfd == 0)
                            {
                                Chs = -1;
                            }
                            else
                            {
                                Chs = MBString.Str_Num_Val(FldNme3[1]);
                            }
                        }
                    }

                    // JcsCst is 0 when no cost record is left, so it only equals Cst while records
                    // for this code remain.
                    if (Rfa != 0)
                    {
                        JcsCst = MBString.Str_Num_Val(FldNme[6]);
                    }
                    else
                    {
                        JcsCst = 0;
                    }

                    bool Printed = false;
                    // A cost code is printed when it has cost records or any nonzero budget hours
                    // or amount.
                    if (JcsCst == Cst || Math.Abs(Lab) > 0 || Math.Abs(Lbt) > 0)
                    {
                        // On the first printed code of a new phase, the previous phase's totals
                        // are printed using the saved budget figures, then the new phase heading.
                        if (Phs != LstPhs)
                        {
                            Job_Cost_Journal_PrnPhsTtl(LstPhs, ref PhsTtl, ref PhsHrs, ref PhsZero, ref St, ref RptLns, ref DtlTxt, ref TxtHgt, ref GlobalValues.RptHdr, PrvPbgTtl, PrvPbgHrs, ref PhsHrsFormula, ref PbgHrsFormula, ref PbgTtlFormula);

                            if (PhsZero == -1)
                            {
                                St[1] = "0 - None";
                            }
                            else
                            {
                                St[1] = Phs + " - " + PhsDta[2];
                            }
                            ReportUtilities.Rpt_Usg_Str("jobcst*phnonm", RptLns[1], St, ref DtlTxt, ref TxtHgt, ref GlobalValues.RptHdr, PageObject.eRowType.HEADER2);
                            LstPhs = Phs;
                            Printed = true;
                        }
                        // St is replaced by a fresh array; column 4 gets the raw budget amount,
                        // column 3 the formatted hours.
                        St = new string[11];
                        St[1] = Cst.ToString();
                        // The cost code name is looked up in the cstcde table by recnum.
                        St[2] = CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "cstcde", "cdenme", Cst.ToString(), "recnum");
                        St[3] = MBString.Str_Fmt_Num(Lab);
                        St[4] = Lbt.ToString();
                        Printed = true;
                        ReportUtilities.Rpt_Usg_Str("cstcde.recnum,cstcde.cdenme,jobcst*bdghrs,jobcst*bdgamt", RptLns[2], St, ref DtlTxt, ref TxtHgt, ref GlobalValues.RptHdr, "jobcst*bdghrs,jobcst*bdgamt", PageObject.eRowType.TOTAL);

                        // GetLastReportGUIDs(2) gives a comma-separated pair of references for the
                        // two cells just written (hours, then amount). Each is wrapped in
                        // GlobalValues.CHR167 and added as a "+" term to the phase and grand
                        // budget formulas.
                        string guid = ReportUtilities.GetLastReportGUIDs(2);
                        string lastLaborRef = string.Empty;
                        string lastLabTtlRef = string.Empty;
                        if (guid.Length > 0)
                        {
                            lastLaborRef = MBString.Str_Nxt_Stx(ref guid, ",");
                            lastLabTtlRef = MBString.Str_Nxt_Stx(ref guid, ",");
                            GbgHrsFormula += "+" + GlobalValues.CHR167 + lastLaborRef + GlobalValues.CHR167;
                            GbgTtlFormula += "+" + GlobalValues.CHR167 + lastLabTtlRef + GlobalValues.CHR167;
                            PbgHrsFormula += "+" + GlobalValues.CHR167 + lastLaborRef + GlobalValues.CHR167;
                            PbgTtlFormula += "+" + GlobalValues.CHR167 + lastLabTtlRef + GlobalValues.CHR167;
                        }

                        decimal o = 0;
                        decimal Acc = 0;

                        // Job_Cost_Journal_Prt_Rcd receives the jobcst cursor, JcsCst and Rfa by
                        // ref. This loop depends on it to move to the next record and refresh
                        // JcsCst so the loop can end. It also adds actual amount into o and hours
                        // into Acc.
                        if (Rfa != 0)
                        {
                            ReportUtilities.Rpt_Usg_Str("", RptLns[17], St, ref DtlTxt, ref TxtHgt, ref GlobalValues.RptHdr);
                            JcsCst = MBString.Str_Num_Val(FldNme[6]);
                            while (JcsCst == Cst)
                            {
                                Job_Cost_Journal_Fnd_Dsc(ref St, ref FldNme, ref Dsc);
                                Job_Cost_Journal_Fnd_Vnd(ref Cnm, ref Cnn, ref FldNme, ref PayTyp, ref Dsc);
                                Job_Cost_Journal_Prt_Rcd(ref St, Dsc, Cnn, Cnm, ref FldNme, ref o, ref PhsTtl, ref GrdTtl, ref Acc, ref PhsHrs, ref GrdHrs, ref RptLns, ref DtlTxt, ref TxtHgt, ref GlobalValues.RptHdr, GlobalValues.RptCk2, ref QryFil2, ref FilNum2, ref JcsCst, ref Rfa);
                            }
                        }

                        string Cdr1 = string.Empty;
                        string Cdr4 = string.Empty;

                        // The actual line appears when there are any actuals, or when actuals
                        // exceed budget. For example, o = 0 with Lbt = -5 still prints.
                        if (o != 0 || Acc != 0 || o > Lbt || Acc > Lab)
                        {
                            Printed = true;
                            ReportUtilities.Rpt_Usg_Str("", RptLns[5], St, ref DtlTxt, ref TxtHgt, ref GlobalValues.RptHdr);

                            St[1] = MBString.Str_Fmt_Num(Acc);
                            St[2] = MBString.Str_Fmt_Num(o);

                            string lVal;
                            // Str_Fmt_Num may give an empty string; the formula then uses "0" for
                            // the hours cell.
                            if (St[1].Length == 0x0)
                                lVal = "0";
                            else
                                lVal = St[1];

                            // The formula text pairs a column name with its value using
                            // GlobalValues.CHR164.
                            string tmp = "jobcst*ttlhrs" + GlobalValues.CHR164 + lVal;

                            ReportUtilities.Rpt_Usg_Str("jobcst*ttlhrs,jobcst.cstamt", RptLns[6], St, ref DtlTxt, ref TxtHgt, ref GlobalValues.RptHdr, "jobcst*ttlhrs,jobcst.cstamt", tmp, PageObject.eRowType.TEXT);

                            // References to the actual cells go into the grand hours and amount
                            // formulas and the phase hours formula. Cdr1 and Cdr4 stay empty when
                            // this line is not printed.
                            guid = ReportUtilities.GetLastReportGUIDs(2);
                            if (guid.Length > 0)
                            {
                                Cdr1 = MBString.Str_Nxt_Stx(ref guid, ",");
                                Cdr4 = MBString.Str_Nxt_Stx(ref guid, ",");
                                GrdHrsFormula += "+" + GlobalValues.CHR167 + Cdr1 + GlobalValues.CHR167;
                                GrdTtlFormula += "+" + GlobalValues.CHR167 + Cdr4 + GlobalValues.CHR167;
                                PhsHrsFormula += "+" + GlobalValues.CHR167 + Cdr1 + GlobalValues.CHR167;
                            }
                        }

                        //Actual - Budget = (If Actual - Budget possitive show otherwies shows zero)
                        if (o > Lbt || Acc > Lab)
                        {
                            // Overrun shows actual minus budget only for the column that is over.
                            // Example: Acc = 12, Lab = 10 gives 2 hours. o = 500, Lbt = 600 leaves
                            // the amount blank.
                            Printed = true;
                            St = new String[11];
                            if (Acc > Lab)
                                St[1] = MBString.Str_Fmt_Num(Acc - Lab);

                            if (o > Lbt)
                                St[2] = MBString.Str_Fmt_Num(o - Lbt);

                            // The formula version uses IF(actual > budget, actual - budget, 0) on
                            // the cell references. The hours and amount entries are joined with
                            // GlobalValues.CHR177.
                            string tmp = "jobcst*ttlhrs" + GlobalValues.CHR164 + "IF(" + GlobalValues.CHR167 + Cdr1 + GlobalValues.CHR167 + ">" + GlobalValues.CHR167 + lastLaborRef + GlobalValues.CHR167 + "," + GlobalValues.CHR167 + Cdr1 + GlobalValues.CHR167 + "-" + GlobalValues.CHR167 + lastLaborRef + GlobalValues.CHR167 + ", 0)";
                            tmp += GlobalValues.CHR177 + "jobcst.cstamt" + GlobalValues.CHR164 +"IF(" + GlobalValues.CHR167 + Cdr4 + GlobalValues.CHR167 + ">" + GlobalValues.CHR167 + lastLabTtlRef + GlobalValues.CHR167 + "," + GlobalValues.CHR167 + Cdr4 + GlobalValues.CHR167 + "-" + GlobalValues.CHR167 + lastLabTtlRef + GlobalValues.CHR167 + ", 0)";
                            ReportUtilities.Rpt_Usg_Str("jobcst*ttlhrs,jobcst.cstamt", RptLns[7], St, ref DtlTxt, ref TxtHgt, ref GlobalValues.RptHdr, "jobcst*ttlhrs,jobcst.cstamt", tmp);
                        }

                    }

                    // A closing line follows only codes that produced output.
                    if (Printed)
                    {
                        ReportUtilities.Rpt_Usg_Str("", RptLns[16], St, ref DtlTxt, ref TxtHgt, ref GlobalValues.RptHdr);
                    }
                }
            }

            // With NoPhs 0 the caller's phase cursor is moved on, but only when PhsLst is
            // positive. PhsZero is set to 0 so later calls select by Phs rather than phase 0.
            if (NoPhs == 0)
            {
                if (PhsLst > 0)
                {
                    Rfp = DataFunctions.Dbs_Nxt_Fil(QryFil5, FilNum5, ref PhsDta);
                }

                PhsZero = 0;

            }
            else
            {
                // Otherwise NoPhs is cleared and NextJob gets the accumulated totals and formulas
                // to finish this job.
                NoPhs = 0;
                NextJob(ref LstPhs, ref PhsHrs, ref PhsTtl, ref PhsZero, ref St, ref RptLns, ref DtlTxt, ref TxtHgt, ref PbgTtl, ref PbgHrs, ref GbgTtl, ref GrdTtl, ref GbgHrs, ref GrdHrs, HdrHgt, ref QryFil,
                            ref FilNum, ref FldDta, ref Rfn, ref GrdHrsFormula, ref GrdTtlFormula, ref GbgHrsFormula, ref GbgTtlFormula, ref PhsHrsFormula, ref PbgHrsFormula, ref PbgTtlFormula);
            }

        }
    }
}
