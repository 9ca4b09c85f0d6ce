/*
 * Prints three project-management job reports: a budget report broken down by phase, a total-jobs
 * report that is either combined or per job, and a billing summary per job. Each report opens one
 * database connection and loads the cstcde table into 1-based arrays. It adds up the numbers read
 * from the lines of GlobalValues.RptHdr to get a starting print position. It then builds SQL
 * where-phrases by pointing the shared ReportObjects.DataField1/DataField2 slots at a table's
 * fields before calling ReportUtilities.Rpt_Whr_Rpt. The printing itself is handed to
 * Job_Summary_Phased_PrtSum, Job_Summary_PrtSum or Billing_Summary_PrtSum, once per job or phase,
 * and the position and header text are reset between jobs. Exceptions are logged and rethrown, and
 * unexpected ones are wrapped in a CustomErrorException that names the report.
 */
using ZalriRix.DataAccess;
using ZalriRix.FileUtilities;
using ZalriRix.PrintingUtilities;
using ZalriRix.ReportManager;
using ZalriRix.StringUtilities;
using System;
using System.Collections.Generic;

namespace ZalriRix.Reporting {
    public partial class ProjectManagementReports {
        /// <summary>
        /// Prints the job budget report by phase. For each selected job it may first print a phase
        /// 0 section, then one section per jobphs phase, each through Job_Summary_Phased_PrtSum. It
        /// then prints a bold job total line whose percent column is cost over budget plus changes.
        /// Throws NoRecordsFoundException when the job query returns no rows.
        /// </summary>
        public static void Rpt06010441(string[] RptLns, ZalriRix.DrillDown.Controller drillDownController)
        {
            //NOTRANS - drillDownController gets passed through to our controller, and does not need translation
            decimal[] s1Ary = new decimal[11];
            decimal[] s2Ary = new decimal[11];
            decimal[] tAry = new decimal[11];
            string[] rLns = new string[12];
            decimal[] JobCostC0Ary = new decimal[0];
            string[] JobCostC2Ary = new string[0];
            string[] cstCdeAry = new string[3];
            string wStr = string.Empty;
            string wPhrSel = string.Empty;
            string rStrg = string.Empty;
            string rStr = string.Empty;
            string tStr = string.Empty;
            string tmpStr = string.Empty;
            string rVal = string.Empty;
            string rFld = string.Empty;
            string rLine = string.Empty;
            string pLine = string.Empty;
            int rHLen = 0;
            int prevX = 0;
            int xCde = 0;
            int mCde = 0;
            int hzCde = 0;
            int rSck = 0;
            int recordCount = 0;
            decimal gTtl;
            gTtl = default(decimal);
            int x1Mnx = 0;
            int x2 = 0;
            string oTable1 = string.Empty;
            string oTable2 = string.Empty;
            string oEvent = string.Empty;
            string oEvent1 = string.Empty;
            string rSel = string.Empty;
            string jcWhr = string.Empty;
            string bdSqlSelect = string.Empty;
            string oStr = string.Empty;
            string rLn5Str = string.Empty;
            decimal[,] d1Ary = new decimal[0, 0];
            decimal[,] bdRnAry = new decimal[0, 0];
            decimal[,] chRnAry = new decimal[0, 0];
            string pmLin = string.Empty;
            string rptIdx11Str = string.Empty;       //NOTRANS Report idx11 is appended to rptIdx0 and is NOT-TRANS - Not translatable
            // Replaces the class-level field on every run; the one-argument overloads of the other
            // two reports store null here.
            mDrillDownController = drillDownController;

            try
            {
                // The using block disposes the connection on every exit, including the
                // NoRecordsFoundException thrown inside it.
                using (NorveTor.SQL.Connection rs1 = DatabaseConnection.singleton.Database.CreateConnection())
                {
                    //START   Cost Codes - The Cost Code array
                    rFld = "cstcde.recnum,cstcde.cdenme";
                    // Ordering by recnum puts the lowest code number at index 1 of the arrays
                    // built below.
                    rLine = "Select " + rFld + " From cstcde order by cstcde.recnum";

                    string[] tx = new string[3];
                    RowData rd = MiddleMan_Extensions.ReadData(rs1, rLine);
                    List<string> cstRows = rd.GetFieldData();
                    // Both arrays grow by one per row and slot 0 stays unused, so with three cost
                    // codes each array has length 4 and code i sits at index i. tx is 1-based as
                    // well, with tx[1] the code number and tx[2] the name.
                    foreach (string cstRow in cstRows)
                    {
                        tx = MBString.ConvertToStringArray(cstRow);
                        xCde = xCde + 1;
                        Array.Resize(ref JobCostC0Ary, xCde + 1);
                        Array.Resize(ref JobCostC2Ary, xCde + 1);
                        JobCostC0Ary[xCde] = MBString.Str_Num_Val(tx[1]);
                        JobCostC2Ary[xCde] = tx[2].Trim();
                    } //endforeach cost code

                    // hzCde is the last used index and equals xCde when rows exist. For an empty
                    // cstcde table the length-0 array gives -1 while xCde stays 0.
                    hzCde = JobCostC0Ary.GetUpperBound(0);

                    tStr = GlobalValues.RptHdr;
                    tmpStr = GlobalValues.RptHdr;
                    // Each pass adds the value read up to the next tab to prevX and then reads on
                    // to GlobalValues.CrtLnf, both through ref tmpStr. The loop ends only once
                    // tmpStr has been used up. Header lines starting with 10 and 15 leave prevX at
                    // 25.
                    while (tmpStr.Length > 0)
                    {
                        prevX = (int)(prevX + MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref tmpStr, "\t"))); //NOTRANS Tab character is not-translatable
                        rVal = MBString.Str_Nxt_Str(2, ref tmpStr, GlobalValues.CrtLnf);
                    } //endwhile tmpStr.Length

                    // rHLen keeps the starting position so prevX, which the printing calls advance
                    // through ref, can be set back after each job.
                    rHLen = prevX;

                    //START holds DataField Names while resolving drilldown

                    oTable1 = ReportObjects.DataField1[1];
                    // Slots 1 and 2 of both arrays are repointed below for each query and written
                    // back after the job loop.
                    oTable2 = ReportObjects.DataField2[1];

                    oEvent = ReportObjects.DataField1[2];
                    oEvent1 = ReportObjects.DataField2[2];

                    //Resolve the Job table
                    rFld = "actrec.recnum,actrec.jobnme";
                    rLine = "Select " + rFld + " From actrec";
                    // Rpt_Whr_Rpt reads the field named in these slots to turn the user's job
                    // selection into wPhrSel. An empty result means no job selection, so every
                    // actrec row is read.
                    ReportObjects.DataField1[1] = "actrec.recnum"; //5.10NOTRANS not translatable
                    ReportObjects.DataField2[1] = "actrec.recnum"; //5.10NOTRANS not translatable
                    ReportUtilities.Rpt_Whr_Rpt(rs1, "actrec.recnum", ref wPhrSel);

                    if (wPhrSel == "")
                    {
                        rLine = rLine + " Order By RecNum";
                    }
                    else
                    {
                        rLine = rLine + " Where " + wPhrSel + " Order By RecNum";
                    }

                    ReportUtilities.Rpt_Whr_Rpt(rs1, "jobcst.trndte", ref wPhrSel);   //Reported from a Report Date Range for jobcst.trndte

                    // rSel keeps the caption from before the loop, so every job's caption appends
                    // the same text rather than the previous job's caption.
                    rSel = GlobalValues.RepSel;

                    // wStr lists every field the report touches plus the calculated and where
                    // fields from StandardReports. It is only used for the Rpt_Chk_Scr check.
                    wStr = "actrec.recnum,actrec.jobnme";
                    wStr = wStr + ",cstcde.recnum,cstcde.cdenme";
                    wStr = wStr + ",prmchg.status,sbcgln.cstcde,sbcgln.csttyp,sbcgln.bdgprc,sbcgln.recnum";
                    wStr = wStr + ",bdglin.cstcde,bdglin.ttlbdg,bdglin.matbdg,bdglin.labbdg,bdglin.eqpbdg,bdglin.subbdg,bdglin.othbdg,bdglin.usrcs6,bdglin.usrcs7,bdglin.usrcs8,bdglin.usrcs9,bdglin.recnum";
                    wStr = wStr + ",jobcst.cstcde,jobcst.status,jobcst.csttyp,jobcst.cstamt,jobcst.recnum";
                    wStr = wStr + ",jobphs.phsnum,jobphs.phsnme,jobphs.recnum";
                    rStrg = StandardReports.Rpt_Fld_Clc();
                    rStr = StandardReports.Rpt_Whr_Fld();   //5.10
                    wStr = wStr + rStrg + rStr;  //5.10
                    // A result of -1 turns the print stop light red and prints no job, but the
                    // drilldown field slots are still written back below.
                    if (StandardReports.Rpt_Chk_Scr(ref wStr) == -1)
                    {
                        PrintingStopLight.IsRed = true;
                    }
                    else
                    {
                        tx = new string[3];
                        RowData rd2 = MiddleMan_Extensions.ReadData(rs1, rLine);
                        List<string> jobRows = rd2.GetFieldData();
                        recordCount = jobRows.Count;
                        // An empty job list raises NoRecordsFoundException, which the matching
                        // catch logs and rethrows unchanged.
                        if (recordCount == 0)
                        {
                            PrintingStopLight.IsRed = true;
                            throw new NoRecordsFoundException();
                        }

                        foreach (string jobRow in jobRows)
                        {
                            //START   hndl job
                            tx = MBString.ConvertToStringArray(jobRow);
                            // Reset for each job so the total line covers only this job's
                            // sections.
                            s2Ary = new decimal[11];
                            // gTtl holds the job number as a decimal and goes into each
                            // where-phrase through ToString(). For example, job 1020 gives
                            // "jobcst.jobnum = 1020 And jobcst.phsnum = 0".
                            gTtl = MBString.Str_Num_Val(tx[1]);

                            // Caption shape: "Job# " number " - " job name, followed by ", " and
                            // the saved selection when there is one.
                            GlobalValues.RepSel = "Job# " + gTtl.ToString() + " - " + tx[2];

                            if (rSel.Length > 0)
                            {
                                GlobalValues.RepSel = GlobalValues.RepSel + ", " + rSel;
                            }

                            // Selection1[2] is read as a number. Zero sets x2 to -1, which turns
                            // on the phase 0 section and keeps phase 0 out of the phase query. x2
                            // starts at 0 and is only ever set to -1 here.
                            x1Mnx = (int)MBString.Str_Num_Val(ReportObjects.Selection1[2]);
                            if (x1Mnx == 0)
                            {
                                x2 = -1;
                            }

                            if (x2 != 0)
                            {
                                //Show the Job breaks
                                s1Ary = new decimal[11];
                                tAry = new decimal[11];
                                // Label for the phase 0 section: code "0" and name "None", in the
                                // same slots that the phase loop fills from jobphs.
                                cstCdeAry[1] = "0";
                                cstCdeAry[2] = "None";
                                jcWhr = "jobcst.jobnum = " + gTtl.ToString() + " And jobcst.phsnum = 0";    //NOTRANS Not translatable
                                if (ReportObjects.Selection1[3].Length > 0)
                                {
                                    // When Selection1[3] is given, it caps the cost transactions
                                    // at that date, using the #-delimited literal from
                                    // ToDateLiteral.
                                    jcWhr = jcWhr + " And jobcst.trndte <= " + ToDateLiteral(ReportObjects.Selection1[3]);
                                }

                                // The bdglin phrase (keyed by recnum) and the prmchg phrase (keyed
                                // by jobnum) select the same job and phase 0 as the jobcst phrase.
                                bdSqlSelect = "bdglin.recnum = " + gTtl.ToString() + " And bdglin.phsnum = 0";  //NOTRANS Not translatable
                                pmLin = "prmchg.jobnum = " + gTtl.ToString() + " And prmchg.phsnum = 0";    //NOTRANS Not translatable

                                // rSck is -1 only while Job_Summary_Phased_PrtSum runs and goes
                                // back to 0 after it returns.
                                rSck = -1;

                                // Copies are passed by ref, so anything the call assigns to them
                                // is dropped. d1Ary, bdRnAry and chRnAry stay the empty 0 by 0
                                // arrays for every call.
                                decimal[,] bdRn1 = d1Ary;
                                decimal[,] bdRn2 = bdRnAry;
                                decimal[,] chRn1 = chRnAry;
                                Job_Summary_Phased_PrtSum(rs1, ref tAry, ref bdRn1, ref bdRn2, ref chRn1, jcWhr, bdSqlSelect, pmLin, hzCde, xCde, JobCostC0Ary, GlobalValues.RptCk1, rLns, RptLns, ref tStr, ref prevX, ref GlobalValues.RptHdr, ref rptIdx11Str, ref mCde, JobCostC2Ary, ref rSck, gTtl, s1Ary, cstCdeAry);
                                rSck = 0;
                                // Only slots 1 to 5 of a section's totals roll up into the job
                                // total.
                                s2Ary[1] = s2Ary[1] + tAry[1];
                                s2Ary[2] = s2Ary[2] + tAry[2];
                                s2Ary[3] = s2Ary[3] + tAry[3];
                                s2Ary[4] = s2Ary[4] + tAry[4];
                                s2Ary[5] = s2Ary[5] + tAry[5];
                            }

                            //hndl Job Reporting at the Phase Level

                            oStr = "jobphs.phsnum,jobphs.phsnme";
                            // When the phase 0 section has been printed, phase 0 rows are left out
                            // of jobphs. Otherwise every phase of the job, including 0, is listed.
                            if (x2 != 0)
                            {
                                pLine = "Select " + oStr + " "; //NOTRANS Not translatable
                                pLine = pLine + "From jobphs Where recnum = " + gTtl.ToString() + " And phsnum <> 0";   //NOTRANS Not translatable
                            }
                            else
                            {
                                pLine = "Select " + oStr + " "; //NOTRANS - Not translatable
                                pLine = pLine + "From jobphs Where recnum = " + gTtl.ToString();  //NOTRANS Not translatable
                            }

                            // Slot 2 is repointed so the phase selection applies to this query.
                            // The phrase is joined with And because pLine already has a Where.
                            ReportObjects.DataField1[2] = "jobphs.phsnum";  //5.10NOTRANS not translatable
                            ReportObjects.DataField2[2] = "jobphs.phsnum";  //5.10NOTRANS not translatable
                            ReportUtilities.Rpt_Whr_Rpt(rs1, "jobphs.phsnum", ref wPhrSel);
                            if (wPhrSel == "")
                            {
                                pLine = pLine + " Order By phsnum"; //NOTRANS Not translatable
                            }
                            else
                            {
                                pLine = pLine + " And " + wPhrSel + " Order By phsnum"; //NOTRANS Not translatable
                            }

                            // Same caption as above, set again before the phase sections print.
                            GlobalValues.RepSel = "Job# " + gTtl.ToString() + " - " + tx[2];     //NOTRANS Not translatable
                            if (rSel.Length > 0)
                            {
                                GlobalValues.RepSel = GlobalValues.RepSel + ", " + rSel;
                            }

                            string[] phsAry = new string[3];
                            RowData rd3 = MiddleMan_Extensions.ReadData(rs1, pLine);
                            List<string> phsRows = rd3.GetFieldData();
                            foreach (string phsRow in phsRows)
                            {
                                phsAry = MBString.ConvertToStringArray(phsRow);
                                s1Ary = new decimal[11];
                                tAry = new decimal[11];

                                // The phase number and name go into cstCdeAry[1] and [2], in the
                                // same shape as the phase 0 label.
                                cstCdeAry[1] = phsAry[1];
                                cstCdeAry[2] = phsAry[2];

                                // The phase number passes through Str_Num_Val, so the phrase gets
                                // a plain numeric literal; the same number filters jobcst, bdglin
                                // and prmchg.
                                jcWhr = "jobcst.jobnum = " + gTtl.ToString() + " And jobcst.phsnum = " + MBString.Str_Num_Val(phsAry[1]).ToString();    //NOTRANS Not translatable
                                if (ReportObjects.Selection1[3].Length > 0)
                                {
                                    jcWhr = jcWhr + " And jobcst.trndte <= " + ToDateLiteral(ReportObjects.Selection1[3]);
                                }

                                bdSqlSelect = "bdglin.recnum = " + gTtl.ToString() + " And bdglin.phsnum = " + MBString.Str_Num_Val(phsAry[1]).ToString();    //NOTRANS Not translatable
                                pmLin = "prmchg.jobnum = " + gTtl.ToString() + " And prmchg.phsnum = " + MBString.Str_Num_Val(phsAry[1]).ToString();     //NOTRANS Not translatable

                                rSck = -1;

                                decimal[,] bdRn3 = d1Ary;
                                decimal[,] bdRn4 = bdRnAry;
                                decimal[,] chRn3 = chRnAry;
                                Job_Summary_Phased_PrtSum(rs1, ref tAry, ref bdRn3, ref bdRn4, ref chRn3, jcWhr, bdSqlSelect, pmLin, hzCde, xCde, JobCostC0Ary, GlobalValues.RptCk1, rLns, RptLns, ref tStr, ref prevX,
                                ref GlobalValues.RptHdr, ref rptIdx11Str, ref mCde, JobCostC2Ary, ref rSck, gTtl, s1Ary, cstCdeAry);

                                rSck = 0;

                                s2Ary[1] = s2Ary[1] + tAry[1];
                                s2Ary[2] = s2Ary[2] + tAry[2];
                                s2Ary[3] = s2Ary[3] + tAry[3];
                                s2Ary[4] = s2Ary[4] + tAry[4];
                                s2Ary[5] = s2Ary[5] + tAry[5];

                                //END   hndl phase
                            }//Endforeach phase

                            // The slots line up with the usage list below: rLns[1] curbud, [2]
                            // ttlchg, [3] newbud, [4] ttlcst, [5] prcnt and [6] balnce. They come
                            // from s2Ary[1..5], with the percent computed in between.
                            rLns[1] = MBString.Str_Fmt_Cur(s2Ary[1]);
                            rLns[2] = MBString.Str_Fmt_Cur(s2Ary[2]);
                            rLns[3] = MBString.Str_Fmt_Cur(s2Ary[3]);
                            rLns[4] = MBString.Str_Fmt_Cur(s2Ary[4]);
                            rLns[6] = MBString.Str_Fmt_Cur(s2Ary[5]);

                            // Percent is 100 * cost / (budget + changes). For example, budget 800,
                            // changes 200 and cost 250 give 25. A zero or negative denominator
                            // leaves the column blank.
                            if (s2Ary[1] + s2Ary[2] > 0)
                            {
                                rLns[5] = MBString.Str_Fmt_Cur(new decimal(100) * s2Ary[4] / (s2Ary[1] + s2Ary[2]));
                            }
                            else
                            {
                                rLns[5] = "";
                            }

                            //NOT_TRANS START
                            rLn5Str = "5,6";
                            //NOT_TRANS END

                            ReportUtilities.Rpt_Wid_Orp(rs1, rLn5Str, RptLns, GlobalValues.RptHdr, ref tStr, ref prevX);
                            // The first Rpt_Usg_Str call passes an empty field list with
                            // RptLns[5]. The second prints the job total from rLns with RptLns[6]
                            // in bold.
                            ReportUtilities.Rpt_Usg_Str(rs1, "", RptLns[5], rLns, ref tStr, ref prevX, ref GlobalValues.RptHdr);

                            //NOTRANS START
                            jcWhr = ZalriRix.ReportManager.GlobalValues.CHR167;
                            // jcWhr is reused here as the text for the sum of the two fields, each
                            // field wrapped in GlobalValues.CHR167.
                            jcWhr = jcWhr + "acrinv*curbud";
                            jcWhr = jcWhr + ZalriRix.ReportManager.GlobalValues.CHR167;
                            jcWhr = jcWhr + "+" + ZalriRix.ReportManager.GlobalValues.CHR167 + "acrinv*ttlchg";
                            jcWhr = jcWhr + ZalriRix.ReportManager.GlobalValues.CHR167;
                            string rptLine5NewStr = "";
                            // Builds the *prcnt field, joined to its formula by
                            // GlobalValues.CHR164. The formula repeats the test above: 100 *
                            // ttlcst / (curbud + ttlchg) when that sum is above zero, otherwise 0,
                            // whereas the printed line leaves the column blank.
                            rptLine5NewStr = rptLine5NewStr + "*prcnt";
                            rptLine5NewStr = rptLine5NewStr + ZalriRix.ReportManager.GlobalValues.CHR164;
                            rptLine5NewStr = rptLine5NewStr + "IF(" + jcWhr + ">0,100*";
                            rptLine5NewStr = rptLine5NewStr + ZalriRix.ReportManager.GlobalValues.CHR167;
                            rptLine5NewStr += "acrinv*ttlcst";
                            rptLine5NewStr = rptLine5NewStr + ZalriRix.ReportManager.GlobalValues.CHR167;
                            rptLine5NewStr += "/(" + jcWhr + "),0)";
                            //NOT_TRANS END

                            ReportUtilities.Rpt_Usg_Str(rs1,
                                       "acrinv*curbud,acrinv*ttlchg,acrinv*newbud,acrinv*ttlcst,*prcnt,acrinv*balnce",
                                       RptLns[6],
                                       rLns,
                                       ref tStr,
                                       ref prevX,
                                       ref GlobalValues.RptHdr,
                                       "acrinv*curbud,acrinv*ttlchg,acrinv*ttlcst,*prcnt",
                                       rptLine5NewStr,
                                         PageObject.eRowType.bold);
                            // Called once per job, after its bold total line.
                            ReportUtilities.Rpt_End_Rpt(rs1, ref tStr);

                            // Restores the start position and header text so each job prints from
                            // the same state.
                            prevX = rHLen;
                            tStr = GlobalValues.RptHdr;
                        } //endforeach job
                    }//endif Rpt_Chk_Scr

                    //Clean cleanup

                    ReportObjects.DataField1[1] = oTable1;
                    ReportObjects.DataField2[1] = oTable2;

                    ReportObjects.DataField1[2] = oEvent;
                    ReportObjects.DataField2[2] = oEvent1;
                }
            }
            catch (CustomErrorException ce)
            {
                Sage.Diagnostics.Log.Exception(ce, "", "");
                throw ce;   //Let "Source Estimate" generate the error message
            }

            catch (NoRecordsFoundException nr)
            {
                Sage.Diagnostics.Log.Exception(nr, "", "");
                throw nr;   //Let "Source Estimate" generate the error message
            }
            catch (Exception ex)
            {
                Sage.Diagnostics.Log.Exception(ex, "", "");
                // Any other exception is logged and replaced by a CustomErrorException whose
                // message starts with the report name.
                throw new CustomErrorException("Error in Rpt06010441. " + ex.Message);  //#D108739 NOTRANS Not translatable
            }

        }//Return
        /// <summary>
        /// Runs the total jobs report with a null drilldown controller.
        /// </summary>
        public static void Rpt06010421(string[] RptLns)
        {
            Rpt06010421(RptLns, null);
        }
        /// <summary>
        /// Prints the total jobs report by cost code through Job_Summary_PrtSum. It runs once for
        /// all selected jobs when RptCk1 is 1, otherwise once per selected job.
        /// </summary>
        public static void Rpt06010421(string[] RptLns, ZalriRix.DrillDown.Controller drillDownController)
        {
            //NOTRANS - drillDownController gets passed through to our controller, and does not need translation
            //Rpt06010421 - Project Management Combined Total Jobs Report  
            decimal[] t1Ary = new decimal[11];
            decimal[] tAry = new decimal[11];
            string[] rLines = new string[12];
            decimal[] s1Ary = new decimal[0];
            decimal[] s2Ary = new decimal[0];
            string[] cdeAry = new string[0];
            string rFld = string.Empty;
            string rStrg = string.Empty;
            string rStr = string.Empty;
            string oStr = string.Empty;
            string tStr = string.Empty;
            int rHLen = 0;
            string mStr = string.Empty;
            string fStr = string.Empty;
            string rLine = string.Empty;
            int x1Cde = 0;
            int j1Cde = 0;
            int x2Cde = 0;
            string oTable1 = string.Empty;
            string oTable2 = string.Empty;
            string oEvent = string.Empty;
            string oEventE = string.Empty;
            string wStr = string.Empty;
            string wSelall = string.Empty;
            string bSqlSelect = string.Empty;
            string bPhsSel = string.Empty;
            string chgWhr = string.Empty;
            int recordCount = 0;
            decimal gTtl;
            gTtl = default(decimal);
            decimal fxVal;
            fxVal = default(decimal);
            int xCde = 0;
            string coNme = string.Empty;
            decimal[,] bRnAry = new decimal[0, 0];
            decimal[,] bBAry = new decimal[0, 0];
            decimal[,] chgAry = new decimal[0, 0];
            string bT1 = string.Empty;
            string bT2 = string.Empty;
            string bT3 = string.Empty;
            string rIdx9str = string.Empty;
            int rIdx4Cde = 0;
            string rptIdx11Str = string.Empty;       //NOTRANS Report idx11 is appended to rptIdx0 and is NOT-TRANS - Not translatable
            mDrillDownController = drillDownController;

            // S1 is the caption before this run. Each job caption appends it, and it is restored
            // once the jobs have printed.
            string S1 = GlobalValues.RepSel;

            try
            {
                using (NorveTor.SQL.Connection rs1 = DatabaseConnection.singleton.Database.CreateConnection())
                {
                    // rFld starts from GlobalValues.AllFld and only feeds Rpt_Chk_Scr. The actrec
                    // fields are added only for the per-job layout.
                    rFld = GlobalValues.AllFld;
                    rFld = rFld + ",cstcde.recnum,cstcde.cdenme,cstcde.divnum"; //5.10
                    rFld = rFld + ",prmchg.status,sbcgln.cstcde,sbcgln.csttyp,sbcgln.bdgprc,sbcgln.recnum";
                    rFld = rFld + ",bdglin.cstcde,bdglin.ttlbdg,bdglin.matbdg,bdglin.labbdg,bdglin.eqpbdg,bdglin.subbdg,bdglin.othbdg,bdglin.usrcs6,bdglin.usrcs7,bdglin.usrcs8,bdglin.usrcs9,bdglin.recnum";
                    rFld = rFld + ",jobcst.cstcde,jobcst.status,jobcst.csttyp,jobcst.cstamt,jobcst.recnum";
                    rFld = rFld + ",cstdiv.divnme";  //5.10

                    if (GlobalValues.RptCk1 == 0)
                    {
                        rFld = rFld + ",actrec.recnum,actrec.jobnme";
                    }

                    rStrg = ZalriRix.ReportManager.StandardReports.Rpt_Fld_Clc();
                    rStr = ZalriRix.ReportManager.StandardReports.Rpt_Whr_Fld();   //5.10
                    rFld = rFld + rStrg + rStr;  //5.10

                    // On -1 the method returns before any field slot or caption has been changed,
                    // so nothing needs restoring.
                    if (StandardReports.Rpt_Chk_Scr(ref rFld) == -1)
                    {
                        PrintingStopLight.IsRed = true;
                        return;
                    }

                    //START   Cost Codes with Division - The Cost Code array

                    fStr = "cstcde.recnum,cstcde.cdenme,cstcde.divnum";
                    rLine = "Select " + fStr + " From cstcde";
                    // When RptCk3 is 1, cost codes are ordered by division and then by number, and
                    // that order is the order of the arrays passed to Job_Summary_PrtSum.
                    if (GlobalValues.RptCk3 == 1)  //5.10  Sort by Division
                    {
                        rLine = rLine + " order by cstcde.divnum,cstcde.recnum";
                    }
                    else
                    {
                        rLine = rLine + " order by cstcde.recnum";
                    }

                    string[] tx = new string[4];
                    RowData rd = MiddleMan_Extensions.ReadData(rs1, rLine);
                    List<string> cstRows = rd.GetFieldData();
                    // Three parallel 1-based arrays grow together: s1Ary holds the code number,
                    // cdeAry the trimmed name and s2Ary the division number. Index 0 stays unused.
                    foreach (string cstRow in cstRows)
                    {
                        tx = MBString.ConvertToStringArray(cstRow);
                        x1Cde = x1Cde + 1;
                        Array.Resize(ref s1Ary, x1Cde + 1);
                        Array.Resize(ref cdeAry, x1Cde + 1);
                        Array.Resize(ref s2Ary, x1Cde + 1);

                        s1Ary[x1Cde] = MBString.Str_Num_Val(tx[1]);
                        cdeAry[x1Cde] = tx[2].Trim();
                        s2Ary[x1Cde] = MBString.Str_Num_Val(tx[3]);
                    } //endforeach cost code

                    // j1Cde is the upper bound. It equals x1Cde when codes exist and is -1 for an
                    // empty table, because s1Ary starts at length 0.
                    j1Cde = s1Ary.GetUpperBound(0);

                    oStr = GlobalValues.RptHdr;
                    tStr = GlobalValues.RptHdr;
                    // Same header walk as the phased report: rHLen sums the value read up to each
                    // tab, and rptIdx11Str ends holding only the last piece read.
                    while (tStr.Length > 0)
                    {
                        rHLen = (int)(rHLen + MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref tStr, "\t"))); //NOTRANS Tab character is not-translatable
                        rptIdx11Str = MBString.Str_Nxt_Str(2, ref tStr, GlobalValues.CrtLnf);
                    } //endwhile tStr.Length

                    // x2Cde keeps the starting position so rHLen can be set back after each job.
                    x2Cde = rHLen;

                    //START holds DataField Names while resolving drilldown

                    oTable1 = ReportObjects.DataField1[1];
                    oTable2 = ReportObjects.DataField2[1];

                    oEvent = ReportObjects.DataField1[2];
                    oEventE = ReportObjects.DataField2[2];

                    // One Job_Summary_PrtSum call covers every selected job, with where-phrases
                    // built for jobcst, bdglin and prmchg in turn.
                    if (GlobalValues.RptCk1 == 1)  //Combined Summary
                    {
                        tAry = new decimal[11];
                        t1Ary = new decimal[11];

                        ReportObjects.DataField1[1] = "jobcst.jobnum"; //5.10NOTRANS not translatable
                        ReportObjects.DataField2[1] = "jobcst.jobnum"; //5.10NOTRANS not translatable

                        ReportObjects.DataField1[2] = "jobcst.phsnum"; //5.10NOTRANS not translatable
                        ReportObjects.DataField2[2] = "jobcst.phsnum"; //5.10NOTRANS not translatable

                        ReportObjects.DataField1[3] = "jobcst.trndte"; //5.10NOTRANS not translatable
                        // Slots 1 to 3 name the job, phase and date fields of jobcst, so one call
                        // yields a single phrase for all three selections.
                        ReportUtilities.Rpt_Whr_Rpt(rs1, "jobcst.jobnum,jobcst.phsnum,jobcst.trndte", ref wStr);

                        // bPhsSel takes RepSel straight after this call and becomes the base of
                        // the "\tCombined" caption.
                        bPhsSel = GlobalValues.RepSel;

                        if (wStr == "")
                        {
                            // With no selection, each phrase falls back to a "> 0" test on its
                            // key, so the where-phrases handed on are never empty.
                            wSelall = "jobcst.jobnum > 0";   //NOTRANS Not translatable
                        }
                        else
                        {
                            wSelall = wStr;
                        }

                        // Each Rpt_Whr_Rpt call overwrites wStr, so its phrase is copied out
                        // before the slots are repointed for the next table.
                        ReportObjects.DataField1[1] = "bdglin.recnum"; //5.10NOTRANS not translatable
                        ReportObjects.DataField2[1] = "bdglin.recnum"; //5.10NOTRANS not translatable

                        ReportObjects.DataField1[2] = "bdglin.phsnum"; //5.10NOTRANS not translatable
                        ReportObjects.DataField2[2] = "bdglin.phsnum"; //5.10NOTRANS not translatable
                        ReportUtilities.Rpt_Whr_Rpt(rs1, "bdglin.recnum,bdglin.phsnum", ref wStr);

                        if (wStr == "")
                        {
                            bSqlSelect = "bdglin.recnum > 0";   //NOTRANS Not translatable
                        }
                        else
                        {
                            bSqlSelect = wStr;
                        }

                        ReportObjects.DataField1[1] = "prmchg.jobnum"; //5.10NOTRANS not translatable
                        ReportObjects.DataField2[1] = "prmchg.jobnum"; //5.10NOTRANS not translatable

                        ReportObjects.DataField1[2] = "prmchg.phsnum"; //5.10NOTRANS not translatable
                        ReportObjects.DataField2[2] = "prmchg.phsnum"; //5.10NOTRANS not translatable
                        ReportUtilities.Rpt_Whr_Rpt(rs1, "prmchg.jobnum,prmchg.phsnum", ref wStr);

                        if (wStr == "")
                        {
                            chgWhr = "prmchg.jobnum > 0";   //NOTRANS Not translatable
                        }
                        else
                        {
                            chgWhr = wStr;
                        }

                        GlobalValues.RepSel = bPhsSel + "\tCombined"; //NOTRANS Tab character is not-translatable

                        // As in the phased report, copies are passed by ref, so bRnAry, bBAry and
                        // chgAry stay empty. gTtl is still 0 here because no job row is read on
                        // this path.
                        decimal[,] bRnArry = bRnAry;
                        decimal[,] bBAry1 = bBAry;
                        decimal[,] chgAry1 = chgAry;

                        Job_Summary_PrtSum(rs1, gTtl, tAry, ref bRnArry, ref bBAry1, ref chgAry1,
                        wSelall, bSqlSelect, chgWhr, j1Cde, x1Cde, s1Ary,
                        GlobalValues.RptCk3, GlobalValues.RptCk2, s2Ary, ref fxVal, ref xCde, ref coNme,
                        rLines, RptLns, ref oStr, ref rHLen, ref GlobalValues.RptHdr, GlobalValues.RptCk1,
                        ref rIdx9str, ref rIdx4Cde, bT1, bT2, t1Ary, cdeAry, bT3);

                    }
                    else //5.10 - per job
                    {

                        // Per-job layout: jobs come from actrec, filtered by the job number and
                        // name selection, in recnum order.
                        fStr = "actrec.recnum,actrec.jobnme";
                        rLine = "Select " + fStr + " From actrec";

                        ReportObjects.DataField1[1] = "actrec.recnum"; //5.10NOTRANS not translatable
                        ReportObjects.DataField2[1] = "actrec.recnum"; //5.10NOTRANS not translatable
                        ReportUtilities.Rpt_Whr_Rpt(rs1, "actrec.recnum,actrec.jobnme", ref wStr);

                        if (wStr == "")
                        {
                            rLine = rLine + " Order By RecNum";
                        }
                        else
                        {
                            rLine = rLine + " Where " + wStr + " Order By RecNum";
                        }

                        tx = new string[3];
                        RowData rd2 = MiddleMan_Extensions.ReadData(rs1, rLine);
                        List<string> jobRows = rd2.GetFieldData();
                        recordCount = jobRows.Count;
                        if (recordCount == 0)
                        {
                            MBFile.Fil_Kil_Fle(mStr);
                            PrintingStopLight.IsRed = true;
                            throw new NoRecordsFoundException();
                        }

                        foreach (string jobRow in jobRows)
                        {
                            tx = MBString.ConvertToStringArray(jobRow);
                            t1Ary = new decimal[11];
                            tAry = new decimal[11];

                            gTtl = MBString.Str_Num_Val(tx[1]);

                            // The job's cost phrase is its number plus any phase and date
                            // selection, for example "jobcst.jobnum = 1020 And" followed by that
                            // phrase.
                            wSelall = "jobcst.jobnum = " + gTtl.ToString();     //5.10  J8910 Job + Phase costs

                            ReportObjects.DataField1[2] = "jobcst.phsnum"; //5.10NOTRANS not translatable
                            ReportObjects.DataField2[2] = "jobcst.phsnum"; //5.10NOTRANS not translatable

                            ReportObjects.DataField1[3] = "jobcst.trndte"; //5.10NOTRANS not translatable
                            ReportUtilities.Rpt_Whr_Rpt(rs1, "jobcst.phsnum,jobcst.trndte", ref wStr);

                            // S2 is built from S1, the caption before the run, so captions never
                            // stack up across jobs. It goes into RepSel only after the three
                            // Rpt_Whr_Rpt calls.
                            string S2 = "Job# " + gTtl.ToString() + " - " + tx[2];
                            if (S1.Length > 0)
                            {
                                S2 = S2 + ", " + S1;
                            }

                            // bT3, bT1 and bT2 keep each table's bare selection phrase, empty when
                            // there is none. They are taken before the next call overwrites wStr,
                            // and are passed next to the full where-phrases.
                            bT3 = wStr;
                            if (wStr != "")
                            {
                                wSelall = wSelall + " And " + wStr;
                            }

                            bSqlSelect = "bdglin.recnum = " + gTtl.ToString();  //5.10             

                            ReportObjects.DataField1[2] = "bdglin.phsnum"; //5.10NOTRANS not translatable
                            ReportObjects.DataField2[2] = "bdglin.phsnum"; //5.10NOTRANS not translatable
                            ReportUtilities.Rpt_Whr_Rpt(rs1, "bdglin.phsnum", ref wStr); //5.10
                            bT1 = wStr;
                            if (wStr != "")
                            {
                                bSqlSelect = bSqlSelect + " And " + wStr;
                            }

                            chgWhr = "prmchg.jobnum = " + gTtl.ToString();  //5.10             

                            ReportObjects.DataField1[2] = "prmchg.phsnum"; //5.10NOTRANS not translatable
                            ReportObjects.DataField2[2] = "prmchg.phsnum"; //5.10NOTRANS not translatable
                            ReportUtilities.Rpt_Whr_Rpt(rs1, "prmchg.phsnum", ref wStr); //5.10
                            GlobalValues.RepSel = S2;
                            bT2 = wStr;
                            if (wStr != "")
                            {
                                chgWhr = chgWhr + " And " + wStr;
                            }

                            decimal[,] bRnArry = bRnAry;
                            decimal[,] bBAry2 = bBAry;
                            decimal[,] chgAry2 = chgAry;

                            Job_Summary_PrtSum(rs1, gTtl, tAry, ref bRnArry, ref bBAry2, ref chgAry2,
                            wSelall, bSqlSelect, chgWhr, j1Cde, x1Cde,
                            s1Ary, GlobalValues.RptCk3, GlobalValues.RptCk2,
                            s2Ary, ref fxVal, ref xCde, ref coNme, rLines, RptLns,
                            ref oStr, ref rHLen, ref GlobalValues.RptHdr, GlobalValues.RptCk1,
                            ref rIdx9str, ref rIdx4Cde, bT1, bT2, t1Ary, cdeAry, bT3);

                            // Start position and header text go back to their saved state for the
                            // next job.
                            rHLen = x2Cde;
                            oStr = GlobalValues.RptHdr;
                        } //endforeach job
                    }

                    // Restores the caption after both the combined and the per-job layouts.
                    GlobalValues.RepSel = S1;
                }//End rs1.using()
            }
            catch (CustomErrorException ce)
            {
                Sage.Diagnostics.Log.Exception(ce, "", "");
                throw ce;   //Let "Source Estimate" generate the error message
            }

            catch (NoRecordsFoundException nr)
            {
                Sage.Diagnostics.Log.Exception(nr, "", "");
                throw nr;   //Let "Source Estimate" generate the error message
            }
            catch (Exception ex)
            {
                Sage.Diagnostics.Log.Exception(ex, "", "");
                throw new CustomErrorException("Error in Rpt06010421. " + ex.Message);  //#D108739 NOTRANS Not translatable
            }
        }//Return 

        /// <summary>
        /// Runs the billing summary with a null drilldown controller.
        /// </summary>
        public static void Rpt06010451(string[] RptLns)
        {
            Rpt06010451(RptLns, null);
        }//Return

        /// <summary>
        /// Prints the billing summary of each selected job (Billing_Summary_PrtSum), one job after
        /// another, with the job's phase selection applied to its costs, budget, changes and
        /// billing lines. Throws NoRecordsFoundException when no job matches the selection.
        /// </summary>
        public static void Rpt06010451(string[] RptLns, ZalriRix.DrillDown.Controller drillDownController)
        {
            decimal[] Tot_Cst = new decimal[11];
            string[] Sum_Wrk_Arr = new string[12];
            // The cost code arrays start at length 1, so index 0 is empty and the n-th code lands
            // at index n. Cst_Cde_Rows is then the code count, which is 0 for an empty table.
            decimal[] Cst_Cde_Nbr = new decimal[1];
            string[] Cst_Cde_Nme = new string[1];
            string TmpWhrStr = string.Empty;
            // Passed straight by ref, so whatever Billing_Summary_PrtSum assigns to these is still
            // present on the next job's call. They start as null.
            decimal[,] Job_Totals = null;
            decimal[,] Job_Chgs = null;
            decimal[,] Bud_Adj = null;
            string Job_Cst_Type = string.Empty;
            int RptOption = 0;
            int Prnt_X_Pos = 0;

            mDrillDownController = drillDownController;
            // Links in the printed billing report point to this report.
            ZalriRix.DrillDown.DDManager.SetDrillDownReportOption("06010451");

            // The job loop overwrites the shared selection field names; they are written back at
            // the end.
            string TmpFld = ReportObjects.DataField1[1];
            string TmpFld2 = ReportObjects.DataField2[1];
            string TmpFld3 = ReportObjects.DataField1[2];
            string TmpFld4 = ReportObjects.DataField2[2];
            try
            {
                using (NorveTor.SQL.Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
                {
                    foreach (string cstRow in connection.ReadData("Select cstcde.recnum,cstcde.cdenme From cstcde order by cstcde.recnum").GetFieldData())
                    {
                        string[] tx = MBString.ConvertToStringArray(cstRow);
                        Array.Resize(ref Cst_Cde_Nbr, Cst_Cde_Nbr.Length + 1);
                        Array.Resize(ref Cst_Cde_Nme, Cst_Cde_Nme.Length + 1);
                        Cst_Cde_Nbr[Cst_Cde_Nbr.Length - 1] = MBString.Str_Num_Val(tx[1]);
                        Cst_Cde_Nme[Cst_Cde_Nme.Length - 1] = tx[2].Trim();
                    }
                    int Cst_Cde_Rows = Cst_Cde_Nbr.GetUpperBound(0);

                    string Str_RptHdr = GlobalValues.RptHdr;
                    string Tmp_Hdr = GlobalValues.RptHdr;
                    while (Tmp_Hdr.Length > 0)
                    {
                        // Sums the value read up to each tab across the header lines; the rest of
                        // each line is read and discarded. PrtHgt keeps the result.
                        Prnt_X_Pos = (int)(Prnt_X_Pos + MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref Tmp_Hdr, "\t")));
                        MBString.Str_Nxt_Str(2, ref Tmp_Hdr, GlobalValues.CrtLnf);
                    }
                    int PrtHgt = Prnt_X_Pos;

                    string Qry_Str = "Select actrec.recnum,actrec.jobnme From actrec";
                    ReportObjects.DataField1[1] = "actrec.recnum";
                    ReportObjects.DataField2[1] = "actrec.recnum";
                    ReportUtilities.Rpt_Whr_Rpt(connection, "actrec.recnum,actrec.jobnme", ref TmpWhrStr);
                    // With selection phrase P the query reads "Select actrec.recnum,actrec.jobnme
                    // From actrec Where P Order By actrec.recnum". With no selection the Where
                    // part is left out.
                    Qry_Str += (TmpWhrStr == "" ? "" : " Where " + TmpWhrStr) + " Order By actrec.recnum";

                    // Qry_Flds is used only by Rpt_Chk_Scr, which receives it by ref.
                    string Qry_Flds = "actrec.recnum,actrec.jobnme";
                    Qry_Flds += ",cstcde.recnum,cstcde.cdenme";
                    Qry_Flds += ",aialin.cstcde,aialin.prvbll,aialin.curbll,aialin.strmat,aialin.retamt,aialin.newcon";
                    Qry_Flds += ",jobcst.cstcde,jobcst.status,jobcst.csttyp,jobcst.cstamt,jobcst.recnum";
                    Qry_Flds += ",bdglin.cstcde,bdglin.ttlbdg,bdglin.matbdg,bdglin.labbdg,bdglin.eqpbdg,bdglin.subbdg,bdglin.othbdg,bdglin.usrcs6,bdglin.usrcs7,bdglin.usrcs8,bdglin.usrcs9,bdglin.recnum";
                    Qry_Flds += ",prmchg.status,sbcgln.cstcde,sbcgln.csttyp,sbcgln.bdgprc,sbcgln.recnum";
                    Qry_Flds += StandardReports.Rpt_Fld_Clc() + StandardReports.Rpt_Whr_Fld();

                    if (StandardReports.Rpt_Chk_Scr(ref Qry_Flds) == -1)
                    {
                        PrintingStopLight.IsRed = true;
                    }
                    else
                    {
                        List<string> jobs = connection.ReadData(Qry_Str).GetFieldData();
                        if (jobs.Count == 0)
                        {
                            PrintingStopLight.IsRed = true;
                            throw new NoRecordsFoundException();
                        }
                        foreach (string jobRow in jobs)
                        {
                            string[] job = MBString.ConvertToStringArray(jobRow);
                            decimal Prt_JobNbr = MBString.Str_Num_Val(job[1]);

                            // For each table, slot 2 is repointed to its phase field and the
                            // phrase is appended with And. Job_WhrStr and Bdg_Phs_WhrStr keep the
                            // bare phrases because TmpWhrStr is overwritten by the next call.
                            string Cst_WhrStr = "jobcst.jobnum = " + Prt_JobNbr.ToString();
                            ReportObjects.DataField1[2] = "jobcst.phsnum";
                            ReportObjects.DataField2[2] = "jobcst.phsnum";
                            ReportUtilities.Rpt_Whr_Rpt(connection, "jobcst.phsnum", ref TmpWhrStr);
                            string Job_WhrStr = TmpWhrStr;
                            if (TmpWhrStr != "")
                            {
                                Cst_WhrStr = Cst_WhrStr + " And " + TmpWhrStr;
                            }

                            string Bdg_WhrStr = "bdglin.recnum = " + Prt_JobNbr.ToString();
                            ReportObjects.DataField1[2] = "bdglin.phsnum";
                            ReportObjects.DataField2[2] = "bdglin.phsnum";
                            ReportUtilities.Rpt_Whr_Rpt(connection, "bdglin.phsnum", ref TmpWhrStr);
                            string Bdg_Phs_WhrStr = TmpWhrStr;
                            if (TmpWhrStr != "")
                            {
                                Bdg_WhrStr = Bdg_WhrStr + " And " + TmpWhrStr;
                            }

                            string Chg_WhrStr = "prmchg.jobnum = " + Prt_JobNbr.ToString();
                            ReportObjects.DataField1[2] = "prmchg.phsnum";
                            ReportObjects.DataField2[2] = "prmchg.phsnum";
                            ReportUtilities.Rpt_Whr_Rpt(connection, "prmchg.phsnum", ref TmpWhrStr);
                            if (TmpWhrStr != "")
                            {
                                Chg_WhrStr = Chg_WhrStr + " And " + TmpWhrStr;
                            }

                            // aiafrm takes the job number and phase selection the same way as the
                            // other three tables.
                            string Aia_WhrStr = "aiafrm.jobnum = " + Prt_JobNbr.ToString();
                            ReportObjects.DataField1[2] = "aiafrm.phsnum";
                            ReportObjects.DataField2[2] = "aiafrm.phsnum";
                            ReportUtilities.Rpt_Whr_Rpt(connection, "aiafrm.phsnum", ref TmpWhrStr);
                            if (TmpWhrStr != "")
                            {
                                Aia_WhrStr = Aia_WhrStr + " And " + TmpWhrStr;
                            }

                            // The job line is placed in front of the current RepSel, with
                            // GlobalValues.CrtLnf between them.
                            GlobalValues.RepSel = "Job# " + Prt_JobNbr.ToString() + " - " + job[2] + GlobalValues.CrtLnf + GlobalValues.RepSel;
                            Billing_Summary_PrtSum(connection, Tot_Cst, ref Job_Totals, ref Job_Chgs, ref Bud_Adj, Cst_WhrStr, Bdg_WhrStr, Chg_WhrStr, Cst_Cde_Rows, Cst_Cde_Nbr, Sum_Wrk_Arr, RptLns, ref Str_RptHdr, ref Prnt_X_Pos, ref GlobalValues.RptHdr, ref Job_Cst_Type, ref RptOption, Cst_Cde_Nme, Prt_JobNbr, Aia_WhrStr, Bdg_Phs_WhrStr, Job_WhrStr);

                            // Position and header start afresh for the next job.
                            Prnt_X_Pos = PrtHgt;
                            Str_RptHdr = GlobalValues.RptHdr;
                        }
                    }
                }
                // Runs after the connection is disposed, on both the Rpt_Chk_Scr -1 path and the
                // printed path.
                ReportObjects.DataField1[1] = TmpFld;
                ReportObjects.DataField2[1] = TmpFld2;
                ReportObjects.DataField1[2] = TmpFld3;
                ReportObjects.DataField2[2] = TmpFld4;
            }
            catch (CustomErrorException e)
            {
                Sage.Diagnostics.Log.Exception(e, "", "");
                throw e;
            }
            catch (NoRecordsFoundException e)
            {
                Sage.Diagnostics.Log.Exception(e, "", "");
                throw e;
            }
            catch (Exception ex)
            {
                Sage.Diagnostics.Log.Exception(ex, "", "");
                throw new CustomErrorException("Error in Rpt06010451. " + ex.Message);
            }
        }//Return

        /// <summary>
        /// Wraps a value in # delimiters for the date comparisons above after dropping any #
        /// already in it. "a#b" becomes "#ab#", and a value that is already wrapped is not doubled.
        /// </summary>
        private static string ToDateLiteral(string value)
        {
            //NOTRANS - date delimiter is not translatable
            return "#" + value.Replace("#", "") + "#";
        }
    }
}
