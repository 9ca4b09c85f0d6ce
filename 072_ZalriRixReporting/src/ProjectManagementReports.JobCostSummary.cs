/*
 * Prints the job cost summary report, either once for all selected jobs combined or once per job
 * read from actrec, and adds two helpers that total a job's posted costs and invoices. Rpt06010431
 * checks the report field list, loads the cost code table into 1-based arrays and sums offsets out
 * of the report header. It then points the shared ReportObjects.DataField1/DataField2 slots 1 and
 * 2 at different table columns, so that ReportUtilities.Rpt_Whr_Rpt builds a WHERE clause for each
 * table. Those clauses are passed to Job_Summary_Lng_PrtSum, and the saved slots are put back at
 * the end.
 */
using System;
using ZalriRix.DrillDown;
using ZalriRix.DB;
using ZalriRix.DateUtilities;
using ZalriRix.FileUtilities;
using ZalriRix.NumberUtilities;
using ZalriRix.PathUtilities;
using ZalriRix.PrintingUtilities;
using ZalriRix.ReportManager;
using ZalriRix.StringUtilities;

namespace ZalriRix.Reporting
{
    public partial class ProjectManagementReports
    {
        /// <summary>
        /// Entry point for report 06010431. GlobalValues.RptCk1 == 1 makes one combined call. Any
        /// other value makes one call for each actrec row that passes the report filter.
        /// </summary>
        public static void Rpt06010431(string[] RptLns, ZalriRix.DrillDown.Controller drillDownController)
        {
            // Per-job accumulators with 11 slots (indices 0..10). They are reallocated before
            // every Job_Summary_Lng_PrtSum call so that no amounts carry over from a previous job.
            decimal[] JobCst = new decimal[11];
            decimal[] BdgPrc = new decimal[11];
            decimal[] BdgCst = new decimal[11];

            string[] CSTNum = new string[12];

            // Cost code numbers and names. Each row grows the arrays by one slot, so element 0 is
            // never filled and the codes sit at 1..Sel.
            decimal[] fJCCde = new decimal[0];
            string[] fJCNme = new string[0];
            string Sv_Fld = string.Empty;
            string Fld_Clc = string.Empty;
            string Rpt_Whr_Fld = string.Empty;
            string Cve_Fld = string.Empty;
            string Fi = string.Empty;
            int Off_Fld = 0;
            int Sel_Rep = 0;
            string aFil = string.Empty;
            string Whr_Fld = string.Empty;
            int Rpt_Acm = 0;
            string Fld_Lst = string.Empty;
            string Fld_Nme = string.Empty;
            int Off_Lst = 0;
            int Qry_Fld = 0;
            int Nos_Fil = 0;
            int Sel = 0;
            int Nbr_Seq = 0;
            int Sv_Off = 0;
            string fJCRc2 = string.Empty;
            string fJCRcl = string.Empty;
            string fPmRc2 = string.Empty;
            string fPmRcl = string.Empty;
            string aTxt = string.Empty;
            string JCZWhr = string.Empty;
            string BLZWhr = string.Empty;
            string Sel_Rpt = string.Empty;
            string PrmWhr = string.Empty;
            int Prm_Tbl = 0;
            decimal JobNum = new decimal(0);
            // These stay empty because nothing here reassigns them. Each call gets fresh locals
            // that refer to them, so any array the callee hands back by ref is dropped after the
            // call.
            decimal[,] TtlAmt1 = new decimal[0, 0];
            decimal[,] TtlAmt2 = new decimal[0, 0];
            decimal[,] TtlAmt3 = new decimal[0, 0];
            string zz_Jcs = string.Empty;
            string RptTxt = string.Empty;
            int Snt_Ape = 0;
            string BdgPhsWhr = string.Empty;
            string JcsPhsWhr = string.Empty;
            // Keeps the passed controller in mDrillDownController before any query runs.
            mDrillDownController = drillDownController;

            DDManager.SetDrillDownReportOption("06010431");

            try
            {
                Sv_Fld = GlobalValues.AllFld;
                // Appends the columns the summary reads from cstcde, prmchg, sbcgln, bdglin and
                // jobcst to the globally selected fields.
                Sv_Fld += ",cstcde.recnum,cstcde.cdenme";
                Sv_Fld += ",prmchg.status,sbcgln.cstcde,sbcgln.csttyp,sbcgln.bdgprc,sbcgln.recnum";
                Sv_Fld += ",bdglin.cstcde,bdglin.ttlbdg,bdglin.matbdg,bdglin.labbdg,bdglin.eqpbdg,bdglin.subbdg,bdglin.othbdg,bdglin.usrcs6,bdglin.usrcs7,bdglin.usrcs8,bdglin.usrcs9,bdglin.recnum";
                Sv_Fld += ",jobcst.cstcde,jobcst.status,jobcst.csttyp,jobcst.cstamt,jobcst.recnum";
                // The actrec columns are only needed in per-job mode, because combined mode never
                // reads actrec.
                if (GlobalValues.RptCk1 == 0)
                {
                    Sv_Fld += ",actrec.recnum,actrec.jobnme";
                }

                Fld_Clc = StandardReports.Rpt_Fld_Clc();
                Rpt_Whr_Fld = StandardReports.Rpt_Whr_Fld();
                Sv_Fld = Sv_Fld + Fld_Clc + Rpt_Whr_Fld;


                // Rpt_Chk_Scr can rewrite Sv_Fld through ref. A result of -1 turns the stop light
                // red and leaves before any query is opened.
                if (StandardReports.Rpt_Chk_Scr(ref Sv_Fld) == -1)
                {
                    PrintingStopLight.IsRed = true;
                    return;
                }

                Fld_Lst = "cstcde.recnum,cstcde.cdenme";
                Fld_Nme = "Select " + Fld_Lst + " From cstcde order by cstcde.recnum";
                int[] argDataType = new int[11];
                string[] strCharacters2 = new string[4];
                string[] Nme_Reg = new string[11];
                // Dbs_Opn_Qry returns nonzero while a row is current. Row values land in
                // strCharacters2[1] and [2] in Fld_Lst order.
                Nos_Fil = CBFunctions.Dbs_Opn_Qry(0, DataFunctions.GetDataPath(), Fld_Nme, strCharacters2, ref Fld_Lst, ref Off_Lst, ref argDataType, ref Nme_Reg, ref Qry_Fld);
                while (Nos_Fil != 0)
                {
                    // Sel is incremented before the resize, so the first code goes to index 1.
                    // Three cost codes give arrays of length 4 with Sel = 3.
                    Sel = Sel + 1;
                    System.Array.Resize(ref fJCCde, Sel + 1);
                    fJCCde[Sel] = MBString.Str_Num_Val(strCharacters2[1]);
                    System.Array.Resize(ref fJCNme, Sel + 1);
                    fJCNme[Sel] = strCharacters2[2].Trim();
                    Nos_Fil = CBFunctions.Dbs_Nxt_Qry(0, strCharacters2, Fld_Lst, Off_Lst, argDataType, Nme_Reg);
                }

                Nos_Fil = CBFunctions.Dbs_Cls_Qry(ref Off_Lst, Nme_Reg);

                // Nbr_Seq equals Sel after a load. If cstcde has no rows the arrays keep length 0,
                // so GetUpperBound returns -1 while Sel stays 0.
                Nbr_Seq = fJCCde.GetUpperBound(0);
                Cve_Fld = GlobalValues.RptHdr;
                Fi = GlobalValues.RptHdr;
                // Adds the number taken from each header line by Str_Nxt_Str mode 3 with a tab
                // delimiter into Off_Fld. The second call moves Fi past the line break, so Fi
                // eventually empties and the loop stops.
                while (Fi.Length > 0)
                {
                    Off_Fld = (int) (Off_Fld + MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref Fi, "\t")));
                    MBString.Str_Nxt_Str(2, ref Fi, GlobalValues.CrtLnf);
                }

                // Sv_Off keeps the header-derived start offset, so the per-job loop can restore
                // Off_Fld after each job.
                Sv_Off = Off_Fld;

                // Saves slots 1 and 2, because both branches retarget them to steer Rpt_Whr_Rpt;
                // they are restored after the branches.
                fJCRc2 = ReportObjects.DataField1[1];
                fJCRcl = ReportObjects.DataField2[1];
                fPmRc2 = ReportObjects.DataField1[2];
                fPmRcl = ReportObjects.DataField2[2];
                if (GlobalValues.RptCk1 == 1)
                {
                    JobCst = new decimal[11];
                    BdgPrc = new decimal[11];
                    BdgCst = new decimal[11];
                    ReportObjects.DataField1[1] = "jobcst.jobnum";
                    ReportObjects.DataField2[1] = "jobcst.jobnum";
                    ReportObjects.DataField1[2] = "jobcst.phsnum";
                    ReportObjects.DataField2[2] = "jobcst.phsnum";
                    // Rpt_Whr_Rpt builds the clause for the listed columns from the current slots.
                    // An empty result falls back to "jobnum > 0", which takes every positive job.
                    ReportUtilities.Rpt_Whr_Rpt("jobcst.jobnum,jobcst.phsnum", ref aTxt);
                    if (aTxt == "")
                    {
                        JCZWhr = "jobcst.jobnum > 0";
                    }
                    else
                    {
                        JCZWhr = aTxt;
                    }

                    ReportObjects.DataField1[1] = "bdglin.recnum";
                    ReportObjects.DataField2[1] = "bdglin.recnum";
                    ReportObjects.DataField1[2] = "bdglin.phsnum";
                    ReportObjects.DataField2[2] = "bdglin.phsnum";
                    ReportUtilities.Rpt_Whr_Rpt("bdglin.recnum,bdglin.phsnum", ref aTxt);
                    if (aTxt == "")
                    {
                        BLZWhr = "bdglin.recnum > 0";
                    }
                    else
                    {
                        BLZWhr = aTxt;
                    }

                    ReportObjects.DataField1[1] = "prmchg.jobnum";
                    ReportObjects.DataField2[1] = "prmchg.jobnum";
                    ReportObjects.DataField1[2] = "prmchg.phsnum";
                    ReportObjects.DataField2[2] = "prmchg.phsnum";
                    ReportUtilities.Rpt_Whr_Rpt("prmchg.jobnum,prmchg.phsnum", ref aTxt);
                    // RepSel is saved before the "\tCombined" suffix is added below.
                    Sel_Rpt = GlobalValues.RepSel;
                    if (aTxt == "")
                    {
                        PrmWhr = "prmchg.jobnum > 0";
                    }
                    else
                    {
                        PrmWhr = aTxt;
                    }

                    // Only slot 1 is retargeted for aiafrm, because that call filters on the job
                    // number alone.
                    ReportObjects.DataField1[1] = "aiafrm.jobnum";
                    ReportObjects.DataField2[1] = "aiafrm.jobnum";
                    ReportUtilities.Rpt_Whr_Rpt("aiafrm.jobnum", ref aTxt);
                    GlobalValues.RepSel = Sel_Rpt + "\tCombined";
                    decimal[,] Ttl_Wrk1 = TtlAmt1;
                    decimal[,] Ttl_Wrk2 = TtlAmt2;
                    decimal[,] Ttl_Wrk3 = TtlAmt3;
                    // One call covers every selected job. In this mode JobNum stays 0 and both
                    // phase-only clauses stay empty.
                    Job_Summary_Lng_PrtSum(JobCst, ref Ttl_Wrk1, ref Ttl_Wrk2, ref Ttl_Wrk3, JCZWhr, BLZWhr, PrmWhr, Nbr_Seq, Sel, fJCCde, GlobalValues.RptCk2, zz_Jcs, CSTNum, RptLns, ref Cve_Fld, ref Off_Fld, ref GlobalValues.RptHdr, GlobalValues.RptCk1, ref RptTxt, ref Snt_Ape, BdgPhsWhr, fJCNme, BdgPrc, BdgCst, JobNum, JcsPhsWhr);
                }
                else
                {
                    Fld_Lst = "actrec.recnum,actrec.jobnme";
                    Fld_Nme = "Select " + Fld_Lst + " From actrec";
                    ReportObjects.DataField1[1] = "actrec.recnum";
                    ReportObjects.DataField2[1] = "actrec.recnum";
                    // The actrec filter decides which jobs get a section. With no filter every
                    // actrec row is read in RecNum order.
                    ReportUtilities.Rpt_Whr_Rpt("actrec.recnum,actrec.jobnme", ref aTxt);
                    if (aTxt == "")
                    {
                        Fld_Nme += " Order By RecNum";
                    }
                    else
                    {
                        Fld_Nme = Fld_Nme + " Where " + aTxt + " Order By RecNum";
                    }

                    strCharacters2 = new string[3];
                    // A positive Prm_Tbl means the query produced rows. Whr_Fld then names the
                    // result that Dbs_Fst_Fil and Dbs_Nxt_Fil step through.
                    Prm_Tbl = CBFunctions.Dbs_Qry_Fil("T", Sel_Rep, DataFunctions.GetDataPath(), ref aFil, ref Fld_Nme, ref Fld_Lst, ref Whr_Fld);
                    if (Prm_Tbl > 0)
                    {
                        Nos_Fil = DataFunctions.Dbs_Fst_Fil(Whr_Fld, out Rpt_Acm, strCharacters2);
                        while (Nos_Fil != 0)
                        {
                            // Starts each job with zeroed accumulators.
                            JobCst = new decimal[11];
                            BdgPrc = new decimal[11];
                            BdgCst = new decimal[11];
                            JobNum = MBString.Str_Num_Val(strCharacters2[1]);
                            // Ties the cost query to this job and appends any phase filter. For
                            // job 125 and a phase clause P the result is "jobcst.jobnum = 125 And
                            // P".
                            JCZWhr = "jobcst.jobnum = " + JobNum;
                            ReportObjects.DataField1[2] = "jobcst.phsnum";
                            ReportObjects.DataField2[2] = "jobcst.phsnum";
                            ReportUtilities.Rpt_Whr_Rpt("jobcst.phsnum", ref aTxt);
                            // The phase-only part is also passed on separately as JcsPhsWhr,
                            // without the job condition.
                            JcsPhsWhr = aTxt;
                            if (aTxt != "")
                            {
                                JCZWhr = JCZWhr + " And " + aTxt;
                            }

                            // Budget lines are matched on bdglin.recnum against the job number,
                            // not on a jobnum column.
                            BLZWhr = "bdglin.recnum = " + JobNum;
                            ReportObjects.DataField1[2] = "bdglin.phsnum";
                            ReportObjects.DataField2[2] = "bdglin.phsnum";
                            ReportUtilities.Rpt_Whr_Rpt("bdglin.phsnum", ref aTxt);
                            BdgPhsWhr = aTxt;
                            if (aTxt != "")
                            {
                                BLZWhr = BLZWhr + " And " + aTxt;
                            }

                            PrmWhr = "prmchg.jobnum = " + JobNum;
                            ReportObjects.DataField1[2] = "prmchg.phsnum";
                            ReportObjects.DataField2[2] = "prmchg.phsnum";
                            ReportUtilities.Rpt_Whr_Rpt("prmchg.phsnum", ref aTxt);
                            if (aTxt != "")
                            {
                                PrmWhr = PrmWhr + " And " + aTxt;
                            }

                            // The section heading uses the job number and the job name from the
                            // actrec row.
                            GlobalValues.RepSel = "Job# " + JobNum + " - " + strCharacters2[2];
                            decimal[,] Ttl_Wrk1 = TtlAmt1;
                            decimal[,] Ttl_Wrk2 = TtlAmt2;
                            decimal[,] Ttl_Wrk3 = TtlAmt3;
                            Job_Summary_Lng_PrtSum(JobCst, ref Ttl_Wrk1, ref Ttl_Wrk2, ref Ttl_Wrk3, JCZWhr, BLZWhr, PrmWhr, Nbr_Seq, Sel, fJCCde, GlobalValues.RptCk2, zz_Jcs, CSTNum, RptLns, ref Cve_Fld, ref Off_Fld, ref GlobalValues.RptHdr, GlobalValues.RptCk1, ref RptTxt, ref Snt_Ape, BdgPhsWhr, fJCNme, BdgPrc, BdgCst, JobNum, JcsPhsWhr);
                            // The callee takes Off_Fld and Cve_Fld by ref. Resetting them makes
                            // each job start from the header layout instead of where the previous
                            // job stopped.
                            Off_Fld = Sv_Off;
                            Cve_Fld = GlobalValues.RptHdr;
                            Nos_Fil = DataFunctions.Dbs_Nxt_Fil(Whr_Fld, Rpt_Acm, ref strCharacters2);
                        }
                    }
                    else
                    {
                        // When no actrec rows match, Whr_Fld is passed to Fil_Kil_Fle, the stop
                        // light turns red, and NoRecordsFoundException reports the empty result.
                        MBFile.Fil_Kil_Fle(Whr_Fld);
                        PrintingStopLight.IsRed = true;
                        throw new ZalriRix.ReportManager.NoRecordsFoundException();
                    }
                }

                // Puts back the slots saved earlier. This runs only when the branches complete
                // without an exception.
                ReportObjects.DataField1[1] = fJCRc2;
                ReportObjects.DataField2[1] = fJCRcl;
                ReportObjects.DataField1[2] = fPmRc2;
                ReportObjects.DataField2[2] = fPmRcl;
            }
            catch (CustomErrorException ce)
            {
                // Known report exceptions pass through unchanged. Any other exception is wrapped
                // with the method name.
                throw ce;
            }
            catch (NoRecordsFoundException ce)
            {
                throw ce;
            }
            catch (Exception e)
            {
                throw new CustomErrorException("Error in Rpt06010431. " + e.Message);
            }
        }

        /// <summary>
        /// Returns the sum of jobcst.cstamt for one job's rows with status 1, or 0 when none match.
        /// Rows with 100.50 and 20 give 120.50.
        /// </summary>
        private static decimal Red_Jcs(decimal Job, int Fpd, string periodYearSelection)
        {
            try
            {
                string Fld_Lst = string.Empty;
                string Fld_Nme = string.Empty;
                int Off_Lst = 0;
                int Off_Fld = 0;
                int Nos_Fil = 0;
                decimal Red_Amt = new decimal(0);
                Fld_Lst = "jobcst.cstamt";
                // The job number is concatenated straight into the SQL text.
                Fld_Nme = "Select " + Fld_Lst + " From jobcst Where jobnum = " + Job + " And status = 1";
                // A positive Fpd limits rows to accounting periods up to the chosen period/year.
                if (Fpd > 0)
                {
                    string Fld_Whr = ReportUtilities.GetPeriodYearCriteria("jobcst.actprd", " <= ", periodYearSelection);
                    Fld_Nme = Fld_Nme + " And " + Fld_Whr;
                }

                int[] argDataType = new int[2];
                string[] strCharacters2 = new string[2];
                string[] Nme_Reg = new string[2];
                Nos_Fil = CBFunctions.Dbs_Opn_Qry(0, DataFunctions.GetDataPath(), Fld_Nme, strCharacters2, ref Fld_Lst, ref Off_Lst, ref argDataType, ref Nme_Reg, ref Off_Fld);
                while (Nos_Fil != 0)
                {
                    Red_Amt = Red_Amt + MBString.Str_Num_Val(strCharacters2[1]);
                    Nos_Fil = CBFunctions.Dbs_Nxt_Qry(0, strCharacters2, Fld_Lst, Off_Lst, argDataType, Nme_Reg);
                }

                // Closes the query before returning the running total.
                Nos_Fil = CBFunctions.Dbs_Cls_Qry(ref Off_Lst, Nme_Reg);
                return Red_Amt;
            }
            catch (CustomErrorException ce)
            {
                throw ce;
            }
            catch (NoRecordsFoundException ce)
            {
                throw ce;
            }
            catch (Exception e)
            {
                throw new CustomErrorException("Error in Red_Jcs. " + e.Message);
            }
        }

        /// <summary>
        /// Returns the invoiced amount for one job, summed over acrinv rows with status below 5 and
        /// invtyp 1. Returns 0 when no row matches.
        /// </summary>
        private static decimal Red_Jiv(decimal Job, int Fpd, string periodYearSelection)
        {
            try
            {
                string Fld_Lst = string.Empty;
                string Fld_Nme = string.Empty;
                int Off_Lst = 0;
                int Off_Fld = 0;
                int Nos_Fil = 0;
                decimal Red_Amt = new decimal(0);
                Fld_Lst = "acrinv.invttl,acrinv.slstax";
                // The Canada version reads subttl in place of invttl. Field 2 is still slstax, but
                // it is ignored in that case.
                if (GlobalValues.IsCanadaVersion)
                {
                    Fld_Lst = "acrinv.subttl,acrinv.slstax";
                }

                Fld_Nme = "Select " + Fld_Lst + " From acrinv Where jobnum = " + Job + " And status < 5 And invtyp = 1";
                // Like Red_Jcs, a positive Fpd limits rows to periods up to the selection, here
                // using acrinv.actper.
                if (Fpd > 0)
                {
                    string Fld_Whr = ReportUtilities.GetPeriodYearCriteria("acrinv.actper", " <= ", periodYearSelection);
                    Fld_Nme = Fld_Nme + " And " + Fld_Whr;
                }

                int[] argDataType = new int[11];
                string[] strCharacters2 = new string[3];
                string[] Nme_Reg = new string[11];
                Nos_Fil = CBFunctions.Dbs_Opn_Qry(0, DataFunctions.GetDataPath(), Fld_Nme, strCharacters2, ref Fld_Lst, ref Off_Lst, ref argDataType, ref Nme_Reg, ref Off_Fld);
                while (Nos_Fil != 0)
                {
                    // Canada adds subttl as it stands. Otherwise tax is taken off each invoice:
                    // invttl 1130 with slstax 130 adds 1000.
                    if (GlobalValues.IsCanadaVersion)
                    {
                        Red_Amt = Red_Amt + MBString.Str_Num_Val(strCharacters2[1]);
                    }
                    else
                    {
                        Red_Amt = Red_Amt + MBString.Str_Num_Val(strCharacters2[1]) - MBString.Str_Num_Val(strCharacters2[2]);
                    }

                    Nos_Fil = CBFunctions.Dbs_Nxt_Qry(0, strCharacters2, Fld_Lst, Off_Lst, argDataType, Nme_Reg);
                }

                Nos_Fil = CBFunctions.Dbs_Cls_Qry(ref Off_Lst, Nme_Reg);
                return Red_Amt;
            }
            catch (CustomErrorException ce)
            {
                throw ce;
            }
            catch (NoRecordsFoundException ce)
            {
                throw ce;
            }
            catch (Exception e)
            {
                throw new CustomErrorException("Error in Red_Jiv. " + e.Message);
            }
        }

        /// <summary>
        /// Overload that runs Rpt06010721 with no drill-down controller.
        /// </summary>
        public static void Rpt06010721(string[] RptLns)
        {
            Rpt06010721(RptLns, null);
        }
    }
}
