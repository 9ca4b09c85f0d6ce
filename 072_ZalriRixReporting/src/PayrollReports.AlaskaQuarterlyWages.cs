/*
 * Builds a per-employee quarterly wage listing for one selected tax state and quarter, printing
 * gross wages and weeks worked with grand totals. Rpt05010466 checks the selections, reads three
 * payded rate settings for the state, then walks every employee in last-name, first-name order
 * through a temporary query file. For each employee, Ste_Wge fills quarter figures through ref
 * arguments; employees with amounts are kept in parallel arrays and printed in a second pass, each
 * line with a drill-down query. Printing state is threaded by ref through every call: DtlTxt,
 * TxtHgt and the report header. The Print_Alaska_* helpers fill the shared St array from a
 * time-card row or a totals array and print it on fixed template lines.
 */
using System;
using ZalriRix.DrillDown;
using ZalriRix.DB;
using ZalriRix.PrintingUtilities;
using ZalriRix.ReportManager;
using ZalriRix.StringUtilities;
using ZalriRix.FileUtilities;

namespace ZalriRix.Reporting
{
    public partial class PayrollReports
    {
        public static void Rpt05010466(string[] RptLns, Controller Controller)
        {
            decimal Wks_Wrk_Tot = 0;
            string strEmpMi = string.Empty;
            string strEmpLast = string.Empty;
            string strEmpFirst = string.Empty;
            string strEmpSocSec = string.Empty;
            string strEmpFlds = string.Empty;
            decimal Ttl_Med = 0;
            decimal Ttl_Wge = 0;
            decimal Ttl_Soc = 0;
            decimal Ttl_Tax = 0;
            decimal Ttl_Grs = 0;
            int curEmpCnt = 0;
            int curEmpWksWrk = 0;
            string Rpt_Ste_Abr = string.Empty;
            decimal curEmpMed = 0;
            decimal curEmpSoc = 0;
            decimal curEmpTax = 0;
            decimal Net_Pay = 0;
            decimal Wrk_Wge = 0;
            decimal Temp_Tax = 0;
            decimal curEmpWgeTtl = 0;
            decimal curEmpGrsTtl = 0;
            string Tot_Ste_Fed = string.Empty;
            string Pre_Ste = string.Empty;
            string Cur_Ste = string.Empty;
            string SelSte = string.Empty;
            int Sft_Num = 0;
            int Typ_Num = 0;
            int Lst_Rte = 0;
            string Alk_Emp_Psn = string.Empty;
            string Tmp_Psn = string.Empty;
            string Pre_Trx = string.Empty;
            decimal curEmpRcd = 0;
            int CurRcd = 0;
            int curRcd = 0;
            int maxRcd = 0;
            string tmpFle = string.Empty;
            string curRcdFnd = string.Empty;
            string mqryStr = string.Empty;
            decimal pMedTax = 0;
            decimal pMedMaxVal = 0;
            decimal pSocMaxVal = 0;
            decimal pSocTax = 0;
            decimal chkTax = 0;
            int chkMaxTyp = 0;
            decimal chkMaxVal = 0;
            int qryRcd = 0;
            int chkCnt = 0;
            int chkTypNod = 0;
            int qryTyp = 0;
            string qryFld = string.Empty;
            string chkQry = string.Empty;
            int SelQtr = 0;
            string tstrTaxSte = string.Empty;
            int TxtHgt = 0;
            string tRptHdr = string.Empty;
            string DtlTxt = string.Empty;
            int empCnt = 0;
            string whrFld = string.Empty;
            string pSocFld2 = string.Empty;
            string dbsNam = string.Empty;
            string btmRows = string.Empty;
            int btmRowCnt = 0;
            string drlWhr = string.Empty;

            // mController is a class-level field, not a local; it must be set before the
            // drill-down call in the print loop, which reads it rather than the parameter.
            mController = Controller;
            string strReportDef;
            strReportDef = "05010431.RPF";

            try
            {
                // These column lists are joined with the extra calculated and where fields and
                // passed to Rpt_Chk_Scr by ref, so that call may adjust them before the run goes
                // on.
                dbsNam = "employ.recnum,employ.socsec,employ.fstnme,employ.lstnme,employ.midini,payded.maxtyp,payded.dftmax,payded.dftrte,payded.taxtyp,payded.clctyp";
                dbsNam = dbsNam + ",payrec.recnum,payrec.grspay,payrec.taxste,payrec.payprd,payrec.chkdte,payrec.chknum,payrec.qtrnum,payrec.strprd,tmcddd.clcnum,tmcddd.amount,tmcddd.stewge,tmcddd.stegrs";
                dbsNam = dbsNam + ",payded.taxtyp,payded.clctyp,payded.stetax,payded.steunp,payded.stedsb,payded.taxste";
                pSocFld2 = StandardReports.Rpt_Fld_Clc();
                whrFld = StandardReports.Rpt_Whr_Fld();
                dbsNam = dbsNam + pSocFld2 + whrFld;

                // A result of -1 turns the stop light red and ends the run quietly with no
                // exception, unlike the missing-quarter case below.
                if ((StandardReports.Rpt_Chk_Scr(ref dbsNam) == -1))
                {
                    PrintingStopLight.IsRed = true;
                    return;
                }
                string[] St = new string[11];

                // Each array gets one slot more than the employee count because filling is
                // 1-based: curEmpCnt is incremented before each store, so slot 0 stays unused.
                empCnt = CBFunctions.Dbs_Rcd_Cnt(DataFunctions.GetDataPath(), "employ");
                decimal[] Emp_Rcd = new decimal[empCnt + 1];
                decimal[] Emp_Grs = new decimal[empCnt + 1];
                decimal[] Emp_Tax = new decimal[empCnt + 1];
                decimal[] Emp_Soc = new decimal[empCnt + 1];
                decimal[] Emp_Wge = new decimal[empCnt + 1];
                decimal[] Emp_Wks = new decimal[empCnt + 1];
                decimal[] Emp_Med = new decimal[empCnt + 1];

                // DtlTxt starts as a copy of the header, and tRptHdr is a second copy that the
                // loop below consumes.
                DtlTxt = GlobalValues.RptHdr;
                tRptHdr = GlobalValues.RptHdr;
                // Each pass reads one tab-delimited numeric value from the header, adds it to
                // TxtHgt, then skips past the line break; the loop ends only because Str_Nxt_Str
                // shortens tRptHdr through its ref argument.
                while (tRptHdr.Length > 0)
                {
                    TxtHgt = (int)((decimal)TxtHgt + MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref tRptHdr, "\t")));
                    MBString.Str_Nxt_Str(2, ref tRptHdr, GlobalValues.CrtLnf);
                }

                // Selection1[1] is the state, trimmed and upper-cased to match the Ucase$(taxste)
                // comparisons; Selection1[2] is the quarter, and a non-numeric entry parses as 0.
                tstrTaxSte = ReportObjects.Selection1[1].Trim().ToUpper();
                SelQtr = (int)MBString.Str_Num_Val(ReportObjects.Selection1[2]);

                if ((SelQtr == 0))
                {
                    PrintingStopLight.IsRed = true;
                    throw (new CustomErrorException("Quarter is a required entry for this report."));
                }

                // Single quotes are doubled so a quote in the state text cannot end the SQL
                // literal in the queries and the drill-down filter.
                string qryTaxSte = tstrTaxSte.Replace("'", "''");
                chkQry = "payded.maxtyp,payded.dftmax,payded.dftrte";
                string[] chkFld;
                int[] chkQryRcd;
                string[] mTmr;
                string[] FldDta;
                int x;

                // chkFld is 1-based in chkQry column order: [1] maxtyp, [2] dftmax, [3] dftrte.
                qryFld = "Select " + chkQry + " from payded where taxtyp = 9 And clctyp = 3 And Ucase$(taxste) = '" + qryTaxSte + " '";
                chkFld = new string[4];
                chkQryRcd = new int[11];
                mTmr = new string[11];
                qryRcd = CBFunctions.Dbs_Opn_Qry(qryTyp, DataFunctions.GetDataPath(), qryFld, chkFld, ref chkQry, ref chkTypNod, ref chkQryRcd, ref mTmr, ref chkCnt);

                if ((qryRcd != 0))
                {
                    chkMaxVal = MBString.Str_Num_Val(chkFld[3]);
                    chkMaxTyp = (int)MBString.Str_Num_Val(chkFld[1]);
                    // When maxtyp is above 4 and dftrte is positive, the setting is turned into a
                    // percentage: maxtyp 5, dftmax 2.5 and dftrte 50 give 100 × 2.5 / 50 = 5.
                    // Otherwise dftmax is used as is; the dftrte test also guards the division
                    // against zero.
                    if ((chkMaxTyp > 4) && (chkMaxVal > 0))
                    {
                        chkTax = (100 * (MBString.Str_Num_Val(chkFld[2]) / chkMaxVal));
                    }
                    else
                    {
                        chkTax = MBString.Str_Num_Val(chkFld[2]);
                    }
                    // The query is closed only when it returned a record; if nothing matched,
                    // chkTax keeps its starting value of 0.
                    qryRcd = CBFunctions.Dbs_Cls_Qry(ref chkTypNod, mTmr);
                }
                // This repeats the same lookup and percentage rule for another payded row, with
                // its result in pSocTax and pSocMaxVal.
                qryFld = "Select " + chkQry + " from payded where taxtyp = 8 And clctyp = 1 And Ucase$(taxste) = '" + qryTaxSte + " '";
                chkFld = new string[4];
                chkQryRcd = new int[11];
                mTmr = new string[11];
                qryRcd = CBFunctions.Dbs_Opn_Qry(qryTyp, DataFunctions.GetDataPath(), qryFld, chkFld, ref chkQry, ref chkTypNod, ref chkQryRcd, ref mTmr, ref chkCnt);

                if ((qryRcd != 0))
                {
                    pSocMaxVal = MBString.Str_Num_Val(chkFld[3]);
                    chkMaxTyp = (int)MBString.Str_Num_Val(chkFld[1]);

                    if ((chkMaxTyp > 4) && (pSocMaxVal > 0))
                    {
                        pSocTax = (100 * (MBString.Str_Num_Val(chkFld[2]) / pSocMaxVal));
                    }
                    else
                    {
                        pSocTax = MBString.Str_Num_Val(chkFld[2]);
                    }
                    qryRcd = CBFunctions.Dbs_Cls_Qry(ref chkTypNod, mTmr);
                }
                // The third lookup matches on taxtyp alone, with no clctyp filter; its rate goes
                // to pMedTax, which is passed to Ste_Wge together with chkTax.
                qryFld = "Select " + chkQry + " from payded where taxtyp = 10 And Ucase$(taxste) = '" + qryTaxSte + " '";
                chkFld = new string[4];
                chkQryRcd = new int[11];
                mTmr = new string[11];
                qryRcd = CBFunctions.Dbs_Opn_Qry(qryTyp, DataFunctions.GetDataPath(), qryFld, chkFld, ref chkQry, ref chkTypNod, ref chkQryRcd, ref mTmr, ref chkCnt);

                if ((qryRcd != 0))
                {
                    pMedMaxVal = MBString.Str_Num_Val(chkFld[3]);
                    chkMaxTyp = (int)MBString.Str_Num_Val(chkFld[1]);

                    if ((chkMaxTyp > 4) && (pMedMaxVal > 0))
                    {
                        pMedTax = (100 * (MBString.Str_Num_Val(chkFld[2]) / pMedMaxVal));
                    }
                    else
                    {
                        pMedTax = MBString.Str_Num_Val(chkFld[2]);
                    }
                    qryRcd = CBFunctions.Dbs_Cls_Qry(ref chkTypNod, mTmr);
                }

                mqryStr = "employ.recnum";
                // Only record numbers go into the temporary file tmpFle; the sort by last and then
                // first name sets the order of the printed lines.
                qryFld = "Select " + mqryStr + " From employ Order by employ.lstnme, employ.fstnme";
                maxRcd = CBFunctions.Dbs_Qry_Fil("T", qryTyp, DataFunctions.GetDataPath(), ref curRcdFnd, ref qryFld, ref mqryStr, ref tmpFle);
                FldDta = new string[2];

                if ((maxRcd > 0))
                {
                    // FldDta[1] receives the employee record number; a return of 0 from the first
                    // or next read ends the loop.
                    CurRcd = DataFunctions.Dbs_Fst_Fil(tmpFle, out curRcd, FldDta);
                    while ((CurRcd != 0))
                    {
                        // DoEvents lets pending window messages run, so a cancel that sets
                        // PrintingStopLight.IsRed is seen on the next check, and the method
                        // returns without printing.
                        System.Windows.Forms.Application.DoEvents();

                        if (PrintingStopLight.IsRed)
                            return;

                        curEmpRcd = MBString.Str_Num_Val(FldDta[1]);
                        // Ste_Wge hands back this employee's figures through its ref arguments;
                        // gross, wage, tax, Social Security and Medicare totals and weeks worked
                        // are read right after the call.
                        Ste_Wge(curEmpRcd, Pre_Trx, Tmp_Psn, Alk_Emp_Psn, ref Lst_Rte, ref Typ_Num, ref Sft_Num, SelQtr, SelSte, ref Cur_Ste, Pre_Ste, ref Tot_Ste_Fed, tstrTaxSte, ref curEmpGrsTtl, ref curEmpWgeTtl, ref Temp_Tax, ref Wrk_Wge, ref Net_Pay, ref curEmpTax, ref curEmpSoc, chkTax, pMedTax, ref curEmpMed, Rpt_Ste_Abr, ref curEmpWksWrk);

                        // Because && binds tighter than ||, the RptFmt == 4 test applies only to
                        // the Medicare term; a nonzero gross, tax or Social Security amount is
                        // enough on its own to keep the employee.
                        if (Math.Abs(curEmpGrsTtl) > 0 || Math.Abs(curEmpTax) > 0 || Math.Abs(curEmpSoc) > 0 || Math.Abs(curEmpMed) > 0 && GlobalValues.RptFmt == 4)
                        {
                            curEmpCnt++;
                            Emp_Rcd[curEmpCnt] = curEmpRcd;
                            Emp_Grs[curEmpCnt] = curEmpGrsTtl;
                            Emp_Tax[curEmpCnt] = curEmpTax;
                            Emp_Soc[curEmpCnt] = curEmpSoc;
                            Emp_Wge[curEmpCnt] = curEmpWgeTtl;
                            Emp_Wks[curEmpCnt] = (decimal)curEmpWksWrk;
                            Emp_Med[curEmpCnt] = curEmpMed;
                            // The grand totals add up only the kept employees, so they match the
                            // printed lines.
                            Ttl_Grs += curEmpGrsTtl;
                            Ttl_Tax += curEmpTax;
                            Ttl_Soc += curEmpSoc;
                            Ttl_Wge += curEmpWgeTtl;
                            Ttl_Med += curEmpMed;
                        }

                        // Each read gets a new empty array of the same length, so a field the next
                        // read does not set cannot keep the previous row's value.
                        FldDta = new string[FldDta.GetUpperBound(0) + 1];
                        CurRcd = DataFunctions.Dbs_Nxt_Fil(tmpFle, curRcd, ref FldDta);
                    }

                    // The second pass prints in the order the employees were kept, which is the
                    // name order of the query file.
                    for (x = 1; x <= curEmpCnt; x++)
                    {
                        curEmpRcd = Emp_Rcd[x];
                        // The four columns come back as one tab-separated string, and each
                        // Str_Nxt_Str(1, …) call takes off the next field in the order requested.
                        strEmpFlds = CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "employ", "socsec,fstnme,lstnme,midini", curEmpRcd.ToString(), "recnum");
                        strEmpSocSec = MBString.Str_Nxt_Str(1, ref strEmpFlds, "\t");
                        strEmpFirst = MBString.Str_Nxt_Str(1, ref strEmpFlds, "\t");
                        strEmpLast = MBString.Str_Nxt_Str(1, ref strEmpFlds, "\t");
                        strEmpMi = MBString.Str_Nxt_Str(1, ref strEmpFlds, "\t");

                        // Numbers of three characters or fewer print blank. When RptCk1 is 1, the
                        // number is masked: "123456789" becomes "XXX-XX-6789", and the Canadian
                        // form keeps three digits, giving "XXX-XXX-789".
                        if (strEmpSocSec.Length > 3)
                        {
                            if (GlobalValues.RptCk1 == 1)
                            {
                                if (GlobalValues.IsCanadaVersion)
                                {
                                    St[1] = "XXX-XXX-" + strEmpSocSec.Substring(strEmpSocSec.Length - 3);
                                }
                                else
                                {
                                    St[1] = "XXX-XX-" + strEmpSocSec.Substring(strEmpSocSec.Length - 4);
                                }
                            }
                            else
                            {
                                St[1] = strEmpSocSec;
                            }
                        }
                        else
                        {
                            St[1] = "";
                        }
                        // The name prints as last, a comma, first and middle initial; an empty
                        // initial leaves a trailing space.
                        St[2] = strEmpLast + ", " + strEmpFirst + " " + strEmpMi;
                        St[3] = MBString.Str_Fmt_Num(Emp_Grs[x], 0);
                        St[4] = MBString.Str_Fmt_Num(Emp_Wks[x], 0);
                        Wks_Wrk_Tot += Emp_Wks[x];
                        ReportUtilities.Rpt_Usg_Str("employ*socsec,employ*empnme,employ*grswge,employ*wkswrk", RptLns[1], St, ref DtlTxt, ref TxtHgt, ref GlobalValues.RptHdr);

                        btmRows = ReportUtilities.GetBottomDetailRows(RptLns[1] + GlobalValues.CrtLnf, DtlTxt, ref btmRowCnt);
                        // The drill-down filter limits the linked report 05010431.RPF to this
                        // employee and quarter; a state condition is added only when a state was
                        // selected, so an empty state drills into every state.
                        drlWhr = "employ.recnum = " + curEmpRcd.ToString() + " And payrec.qtrnum = " + SelQtr.ToString();
                        if (tstrTaxSte.Length > 0)
                        {
                            drlWhr = drlWhr + " And payrec.taxste = '" + qryTaxSte + " '";
                        }
                        ReportUtilities.CodedReportMiracleWorker(RptLns[1], btmRows, mController, ref btmRowCnt, "", "employ*grswge", strReportDef, drlWhr, false);
                    }

                    // St is reused: slots 1 and 2 are overwritten with the gross and weeks totals
                    // for the closing lines.
                    St[1] = MBString.Str_Fmt_Cur(Ttl_Grs);
                    St[2] = MBString.Str_Fmt_Cur(Wks_Wrk_Tot);
                    ReportUtilities.Rpt_Wid_Orp("2,3", RptLns, GlobalValues.RptHdr, ref DtlTxt, ref TxtHgt);
                    ReportUtilities.Rpt_Usg_Str("", RptLns[2], St, ref DtlTxt, ref TxtHgt, ref GlobalValues.RptHdr);
                    ReportUtilities.Rpt_Usg_Str("employ*grswge,employ*wkswrk", RptLns[3], St, ref DtlTxt, ref TxtHgt, ref GlobalValues.RptHdr, PageObject.eRowType.GrandTotal);
                    ReportUtilities.Rpt_End_Rpt(ref DtlTxt);
                }
                else
                {
                    // With no employee rows, the temporary file is deleted before the stop light
                    // goes red and the error is raised.
                    MBFile.Fil_Kil_Fle(tmpFle);
                    PrintingStopLight.IsRed = true;
                    throw (new CustomErrorException("No employee records found!"));
                }
            }
            catch (CustomErrorException err)
            {
                // Both report-specific exceptions pass through unchanged; any other exception is
                // wrapped with the method name added to its message.
                throw err;
            }
            catch (NoRecordsFoundException noRecordsFoundException)
            {
                throw noRecordsFoundException;
            }
            catch (Exception ex)
            {
                throw (new CustomErrorException("Error in Rpt05010466. " + ex.Message));
            }
        }

        /// <summary>
        /// This overload runs the report with no controller, so mController is null for the
        /// drill-down calls.
        /// </summary>
        public static void Rpt05010466(string[] RptLns)
        {
            Rpt05010466(RptLns, null);
        }

        /// <summary>
        /// Formats one time-card row into St and adds it to RcdTtl. Data is read by fixed FldDta
        /// positions: 13 employee record, 19 hours, 20 date, 21 row type, 22 pay group and 23 rate
        /// or amount.
        /// </summary>
        private static void Print_Alaska_Line_Details(string[] St, string[] FldDta, decimal[] RcdTtl, string[] RptLns, ref string RptHdr, ref string DtlTxt, ref int TxtHgt)
        {
            decimal Men_Cst = 0, Ttl_Cst = 0, Dtl_Bse_Rte = 0, Rte_Fac = 0, Dtl_Dif_Rte = 0, Dif_Cst = 0;
            decimal Oth_Cst = 0, Pen_Cst = 0, Hlt_Cst = 0, Vac_Cst = 0, Psn_Num = 0, Emp_Rcd = 0, Pay_Grp = 0;
            int Row;
            St[1] = FldDta[20];
            Emp_Rcd = MBString.Str_Num_Val(FldDta[13]);
            Row = (int)MBString.Str_Num_Val(FldDta[21]);
            Pay_Grp = MBString.Str_Num_Val(FldDta[22]);

            // The trade column uses the pay group's wrkcls when there is a group; otherwise it
            // looks up the employee's paypst record and prints its pstnme.
            if (Pay_Grp > 0)
            {
                St[2] = CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "paygrp", "wrkcls", Pay_Grp.ToString(), "recnum");
            }
            else
            {
                Psn_Num = MBString.Str_Num_Val(CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "employ", "paypst", Emp_Rcd.ToString(), "recnum"));
                St[2] = CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "paypst", "pstnme", Psn_Num.ToString(), "recnum");
            }
            // Ben_Rte fills per-hour vacation, health, pension and other costs through ref
            // arguments; they are used below only for hour-based rows.
            Ben_Rte(Pay_Grp, Row, Emp_Rcd, ref Vac_Cst, ref Hlt_Cst, ref Pen_Cst, ref Oth_Cst, ref Dif_Cst, ref Dtl_Dif_Rte, ref Rte_Fac, ref Dtl_Bse_Rte, ref Ttl_Cst, ref Men_Cst);

            // Rows 1 to 6 compute base as hours × rate, for example 8 hours at 25 giving 200.
            // RcdTtl[1] adds hours and RcdTtl[2] adds the formatted base read back from St[6], so
            // the totals add what was printed.
            switch (Row)
            {
                case 1:
                case 4:
                case 5:
                case 6:
                    St[3] = "Reg";
                    St[4] = FldDta[19];
                    St[5] = FldDta[23];
                    St[6] = MBString.Str_Fmt_Num(MBString.Str_Num_Val(FldDta[19]) * MBString.Str_Num_Val(FldDta[23]), 0);
                    RcdTtl[1] = RcdTtl[1] + MBString.Str_Num_Val(St[4]);
                    RcdTtl[2] = RcdTtl[2] + MBString.Str_Num_Val(St[6]);
                    break;
                case 2:
                    St[3] = "Ovt";
                    St[4] = FldDta[19];
                    St[5] = FldDta[23];
                    St[6] = MBString.Str_Fmt_Num(MBString.Str_Num_Val(FldDta[19]) * MBString.Str_Num_Val(FldDta[23]), 0);
                    RcdTtl[1] = RcdTtl[1] + MBString.Str_Num_Val(St[4]);
                    RcdTtl[2] = RcdTtl[2] + MBString.Str_Num_Val(St[6]);
                    break;
                case 3:
                    St[3] = "Prem";
                    St[4] = FldDta[19];
                    St[5] = FldDta[23];
                    St[6] = MBString.Str_Fmt_Num(MBString.Str_Num_Val(FldDta[19]) * MBString.Str_Num_Val(FldDta[23]), 0);
                    RcdTtl[1] = RcdTtl[1] + MBString.Str_Num_Val(St[4]);
                    RcdTtl[2] = RcdTtl[2] + MBString.Str_Num_Val(St[6]);
                    break;
                // Rows 8 and 9 are flat amounts: FldDta[23] goes straight to base and adds to
                // RcdTtl[2] only, with no hours.
                case 8:
                    St[3] = "Diem";
                    St[6] = FldDta[23];
                    RcdTtl[2] = RcdTtl[2] + MBString.Str_Num_Val(St[6]);
                    break;
                case 9:
                    St[3] = "Misc";
                    St[6] = FldDta[23];
                    RcdTtl[2] = RcdTtl[2] + MBString.Str_Num_Val(St[6]);
                    break;
                // Any other row type, such as 7, adds no totals and prints nothing below, although
                // St[1] and St[2] have already been overwritten.
                default:
                    break;
            }

            switch (Row)
            {
                case 1:
                case 2:
                case 3:
                case 4:
                case 5:
                case 6:
                    St[7] = MBString.Str_Fmt_Num(Vac_Cst * MBString.Str_Num_Val(FldDta[19]), 0);
                    St[8] = MBString.Str_Fmt_Num(Pen_Cst * MBString.Str_Num_Val(FldDta[19]), 0);
                    St[9] = MBString.Str_Fmt_Num(Hlt_Cst * MBString.Str_Num_Val(FldDta[19]), 0);
                    St[10] = MBString.Str_Fmt_Num(Oth_Cst * MBString.Str_Num_Val(FldDta[19]), 0);
                    RcdTtl[3] = RcdTtl[3] + MBString.Str_Num_Val(St[7]);
                    RcdTtl[4] = RcdTtl[4] + MBString.Str_Num_Val(St[8]);
                    RcdTtl[5] = RcdTtl[5] + MBString.Str_Num_Val(St[9]);
                    RcdTtl[6] = RcdTtl[6] + MBString.Str_Num_Val(St[10]);
                    ReportUtilities.Rpt_Usg_Str("tmcdln*paydte,tmcdln*trade,tmcdln*type,tmc*hours,tmc*rate,tmc*base," +
                        "tmc*vacton,tmc*penson,tmc*health,tmc*other", RptLns[8], St, ref DtlTxt, ref TxtHgt, ref RptHdr);
                    break;
                case 8:
                case 9:
                    St[4] = "";
                    St[5] = "";
                    for (int i = 7; i <= 10; i++)
                    {
                        St[i] = "";
                    }
                    ReportUtilities.Rpt_Usg_Str("tmcdln*paydte,tmcdln*trade,tmcdln*type,tmc*hours,tmc*rate,tmc*base," +
                        "tmc*vacton,tmc*penson,tmc*health,tmc*other", RptLns[9], St, ref DtlTxt, ref TxtHgt, ref RptHdr);
                    break;
                default:
                    break;
            }

        }

        private static void Print_Alaska_Employee_Ttl(string[] St, decimal[] curEmpTtl, string[] RptLns, ref string RptHdr, ref string DtlTxt, ref int TxtHgt)
        {
            string chkStr = string.Empty;
            for (int i = 1; i <= 6; i++)
            {
                St[i] = MBString.Str_Fmt_Num(curEmpTtl[i], 0);
            }
            ReportUtilities.Rpt_Wid_Orp("9,10", RptLns, RptHdr, ref DtlTxt, ref TxtHgt);
            ReportUtilities.Rpt_Usg_Str(chkStr, RptLns[9], St, ref DtlTxt, ref TxtHgt, ref RptHdr);
            ReportUtilities.Rpt_Usg_Str("ttl*hours,ttl*base,ttl*vacton,ttl*penson,ttl*health,ttl*other",
                RptLns[12], St, ref DtlTxt, ref TxtHgt, ref RptHdr, ZalriRix.PrintingUtilities.PageObject.eRowType.Total);
            ReportUtilities.Rpt_Usg_Str(chkStr, RptLns[11], St, ref DtlTxt, ref TxtHgt, ref RptHdr);
        }

        private static void Print_Alaska_Record_Ttl(string[] St, decimal[] RcdTtl, string[] RptLns, ref string RptHdr, ref string DtlTxt, ref int TxtHgt)
        {
            string chkStr = string.Empty;
            for (int i = 1; i <= 6; i++)
            {
                St[i] = MBString.Str_Fmt_Num(RcdTtl[i], 0);
            }
            ReportUtilities.Rpt_Wid_Orp("9,10", RptLns, RptHdr, ref DtlTxt, ref TxtHgt);
            ReportUtilities.Rpt_Usg_Str(chkStr, RptLns[9], St, ref DtlTxt, ref TxtHgt, ref RptHdr);
            ReportUtilities.Rpt_Usg_Str("ttl*hours,ttl*base,ttl*vacton,ttl*penson,ttl*health,ttl*other",
                RptLns[10], St, ref DtlTxt, ref TxtHgt, ref RptHdr, ZalriRix.PrintingUtilities.PageObject.eRowType.RecordTotal);
            ReportUtilities.Rpt_Usg_Str(chkStr, RptLns[11], St, ref DtlTxt, ref TxtHgt, ref RptHdr);
        }

    }
}
