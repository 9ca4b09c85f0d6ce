/*
 * Builds a payroll register grouped by workers' compensation code for one taxing district, or for
 * every district when none is selected. Rpt05010545 filters payrec checks into a report file and
 * loads the list of wkrcmp codes. For each check it sums that check's tmcdln lines per code,
 * optionally prints the check and its per-code lines, and adds them to running totals. It finishes
 * with a per-code summary that applies the employee and employer rates from wkrcmp. Shared state
 * lives in GlobalValues and mController. Each step writes into the same report text (RptAry) and
 * line count, which Rpt_End_Rpt closes at the end.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using ZalriRix.DB;
using ZalriRix.FileUtilities;
using ZalriRix.NumberUtilities;
using ZalriRix.ReportManager;
using ZalriRix.StringUtilities;
using ZalriRix.DateUtilities;
using ZalriRix.PrintingUtilities;
using ZalriRix.DrillDown;

namespace ZalriRix.Reporting
{
    public partial class PayrollReports
    {
        /// <summary>
        /// RptLns holds report template lines at indexes 1 through 11, so it must have at least 12
        /// entries. GlobalValues.RptCk1 picks the mode: 0 prints each check with its per-code
        /// lines, 1 prints only the closing summary. The selection screen supplies the job number
        /// range and the taxing district. No records throws NoRecordsFoundException, and a code
        /// missing from wkrcmp throws CustomErrorException. A failed field check or a user stop
        /// sets or finds PrintingStopLight red and returns without ending the report.
        /// </summary>
        public static void Rpt05010545( string[] RptLns, Controller Controller )
        {
            string[] TmpStr = new string[11];
            string RptAry = string.Empty;
            string TotStr = string.Empty;
            int RptLnCnt = 0;
            string Val = string.Empty;
            var VndNum = string.Empty;
            string Typ = string.Empty;
            string Chk = string.Empty;
            string LdtEmp = string.Empty;
            string TmpSel = string.Empty;
            int Pth = 0;
            string GetFld = string.Empty;
            string AllFld = string.Empty;
            string RptFil = string.Empty;
            int Cnt = 0;
            int i = 0;
            int EmpRec = 0;
            int FilRec = 0;
            int DtlLnCnt = 0;
            int rc = 0;
            decimal F1 = 0;
            decimal F2 = 0;
            string WagKlm = string.Empty;
            int nCmp = 0;
            decimal c1 = 0;
            decimal c2 = 0;
            decimal CrtRec = 0;
            string StaEmp = string.Empty;
            int jj = 0;
            decimal CmpRec = 0;
            int CmpKey = 0;
            int RcdNum = 0;
            string QryFmt = string.Empty;
            decimal BegAmt = 0;
            decimal EndAmt = 0;
            decimal CmpAmt = 0;

            // REPORT 5(1&10) - PAYROLL REGISTER BY TAXING DISTRICT
            mController = Controller;
            // mController is set before this block, so the report-writing calls below can use the
            // caller's controller even if an error occurs early.
            try
            {
                // Walks the reset header one CrtLnf-terminated line at a time. For each line it
                // adds the numeric value that Str_Nxt_Str returns in mode 3 with a tab delimiter,
                // so RptLnCnt starts at the line count the header already uses.
                GlobalValues.RptHdr = GlobalValues.ResetReportHdr;
                // RESET REPORT HEADER STRING
                RptAry = GlobalValues.RptHdr;
                TotStr = GlobalValues.RptHdr;
                while (TotStr.Length > 0)
                {
                    RptLnCnt = (int)(RptLnCnt + MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref TotStr, "\t")));
                    MBString.Str_Nxt_Str(2, ref TotStr, GlobalValues.CrtLnf);
                }
                // Only checks with status 2 or 3 and a paytyp other than 5 are selected. Any extra
                // filter from the selection screen is ANDed on. RepSel is saved before Rpt_Whr_Rpt
                // and restored after it, so whatever that call leaves there does not carry on.
                AllFld = "payrec.empnum,payrec.recnum,payrec.chknum,payrec.payprd,payrec.taxste,payrec.salary,payrec.grspay";
                string SaveSel = GlobalValues.RepSel;
                ReportUtilities.Rpt_Whr_Rpt( "payrec.empnum,payrec.payprd,payrec.chkdte", ref Val );
                GlobalValues.RepSel = SaveSel;
                if (Val == "")
                {
                    GlobalValues.RptSql = string.Concat("Select " , AllFld , " from payrec Where payrec.status Between 2 and 3 And payrec.paytyp <> 5");
                }
                else
                {
                    GlobalValues.RptSql = string.Concat("Select " , AllFld , " from payrec Where payrec.status Between 2 and 3 And payrec.paytyp <> 5" , " And " , Val);
                }

                // Mode 1 sorts by employee and then check, and mode 0 sorts by check only. This
                // sets the order in which rows come back from the report file.
                if (GlobalValues.RptCk1 == 1)
                {
                    GlobalValues.RptSql += " Order By payrec.empnum, payrec.recnum";
                }
                else
                {
                    GlobalValues.RptSql += " Order By payrec.recnum";
                }
                // The full list of fields used by the report, joined with the calculated fields
                // and the query-select fields, is checked against the screen. A result of -1 stops
                // the print before any query runs.
                GetFld = "payrec.empnum,payrec.recnum,payrec.chknum,payrec.payprd,payrec.taxste,payrec.salary,payrec.grspay";
                GetFld += ",wkrcmp.recnum,wkrcmp.cdenme,wkrcmp.emehrs,wkrcmp.emrhrs";
                GetFld += ",tmcdln.paytyp,tmcdln.hrswrk,tmcdln.cmpcde,tmcdln.jobnum,tmcdln.payrte,tmcdln.bensub,tmcdln.cmpsub,tmcdln.pcerte,tmcdln.pieces,wkrcmp.taxste,tmcddd.clcnum,tmcddd.amount";
                GetFld += ",employ.fstnme,employ.midini,employ.lstnme";
                TotStr = StandardReports.Rpt_Fld_Clc(); // GET "CALC" FIELDS
                TmpSel = StandardReports.Rpt_Whr_Fld(); // GET QUERY SELECT FIELDS
                // CHK SCREEN FIELDS FOR ERROR
                GetFld = GetFld + TotStr + TmpSel;
                if (ReportUtilities.Rpt_Chk_Scr(ref GetFld) == -1)
                {
                    PrintingStopLight.IsRed = true;
                    return;
                }

                // F1 and F2 are the job number range taken from field 5 of the two selection rows.
                // Entering only a start limits the report to that single job: F1 = 100 with F2
                // blank gives F2 = 100.
                F1 = MBString.Str_Num_Val(ReportObjects.Selection1[5]);
                F2 = MBString.Str_Num_Val(ReportObjects.Selection2[5]);
                if (F1 > 0 && F2 == 0)
                {
                    F2 = F1;
                }
                // WagKlm holds the selected taxing district in upper case. It is compared later
                // with each code's wkrcmp.taxste, and an empty value matches every district.
                WagKlm = ReportObjects.Selection1[4].ToUpper();

                // Runs the payrec query into the file named by RptFil, with 0 meaning no rows.
                // AllFld comes back as a comma list of the fields. Its comma count plus one sizes
                // RcdFld, whose fields are numbered from 1: seven fields have six commas, which
                // gives Cnt = 7 and slots 1 to 7.
                Pth = DB.CBFunctions.Dbs_Qry_Fil( "T", RcdNum, DataFunctions.GetDataPath(), ref QryFmt, ref GlobalValues.RptSql, ref AllFld, ref RptFil);
                Cnt = MBString.Str_Ins_Cnt(AllFld, ",") + 1;
                string[] RcdFld = new string[Cnt + 1];
                // On an empty result the report file is deleted and the stop light is set before
                // the exception leaves. The catch block below rethrows that exception unchanged.
                if (Pth == 0)
                {
                    // NO SELECTION RETURNED
                    FileUtilities.MBFile.Fil_Kil_Fle( RptFil);
                    PrintingStopLight.IsRed = true;
                    throw new NoRecordsFoundException();
                }

                // The wkrcmp record numbers are read twice. The first pass only counts them into
                // nCmp so the per-code arrays can be sized. The second pass fills
                // aIswkCmp[1..nCmp] in the order the query returns them.
                GetFld = "wkrcmp.recnum";
                AllFld = "Select " + GetFld + " from wkrcmp";
                // the workers compensation codes

                int[] aSwkCmp = new int[10 + 1];
                string[] aSwkCmpLst = new string[1 + 1];
                string[] aByeSwkCmp = new string[10 + 1];
                rc = CBFunctions.Dbs_Opn_Qry( RcdNum, DataFunctions.GetDataPath(), AllFld, aSwkCmpLst, ref GetFld, ref EmpRec, ref aSwkCmp, ref aByeSwkCmp, ref Pth);
                while (rc != 0)
                {
                    nCmp += 1;
                    rc = CBFunctions.Dbs_Nxt_Qry( RcdNum, aSwkCmpLst, GetFld, EmpRec, aSwkCmp, aByeSwkCmp);
                }
                rc = CBFunctions.Dbs_Cls_Qry( ref EmpRec, aByeSwkCmp);
                // Slot i of each per-code array lines up with aIswkCmp[i]. Slot 0 of aDchkTotal
                // and aDempHrsTotal holds the grand totals across all codes, and the loops over
                // codes start at 1.
                decimal[] aDchkTotal = new decimal[nCmp + 1];
                int[] aIswkCmp = new int[nCmp + 1];
                decimal[] aDempHrsTotal = new decimal[nCmp + 1];
                decimal[] aDcmpGrsTotal = new decimal[nCmp + 1];
                decimal[] aDcmpWgeTotal = new decimal[nCmp + 1];
                decimal[] aDcmpHrsTotal = new decimal[nCmp + 1];
                // nCmp is reset so the second pass can use it as the fill index. It ends back at
                // the code count.
                nCmp = 0;
                aSwkCmpLst = new string[1 + 1];
                aSwkCmp = new int[10 + 1];
                aByeSwkCmp = new string[10 + 1];
                rc = CBFunctions.Dbs_Opn_Qry( RcdNum, DataFunctions.GetDataPath(), AllFld, aSwkCmpLst, ref GetFld, ref EmpRec, ref aSwkCmp, ref aByeSwkCmp, ref Pth);
                while (rc != 0)
                {
                    nCmp += 1;
                    aIswkCmp[nCmp] = (int)MBString.Str_Num_Val(aSwkCmpLst[1]);
                    //WorkerComp
                    rc = CBFunctions.Dbs_Nxt_Qry( RcdNum, aSwkCmpLst, GetFld, EmpRec, aSwkCmp, aByeSwkCmp);
                }
                rc = CBFunctions.Dbs_Cls_Qry( ref EmpRec, aByeSwkCmp);
                // Reads the report file row by row. RcdFld[1..7] follow the payrec field order in
                // AllFld: empnum, recnum, chknum, payprd, taxste, salary, grspay.
                Pth = DataFunctions.Dbs_Fst_Fil(RptFil, out FilRec, RcdFld);
                while (Pth != 0)
                {
                    // DoEvents lets the interface process a stop request during a long run. A red
                    // light then returns at once, without Rpt_End_Rpt.
                    Application.DoEvents();
                    if (PrintingStopLight.IsRed)
                    {
                        return;
                    }
                    // PAYREC.EMPNUM
                    decimal empNum = MBString.Str_Num_Val(RcdFld[1]);
                    // PAYREC.RECNUM
                    decimal recNum = MBString.Str_Num_Val(RcdFld[2]);
                    // SELECTED TAXING DISTRICT
                    VndNum = WagKlm;
                    // PAYREC.SALARY
                    decimal cyc = MBString.Str_Num_Val(RcdFld[6]);
                    // PAYREC.GRSPAY
                    decimal grsPay = MBString.Str_Num_Val(RcdFld[7]);
                    // Reset for each check: wkrCmpSubtotal sums the cmpgrs of this check's
                    // matching lines only.
                    decimal wkrCmpSubtotal = 0;
                    // PAYREC.TAXSTE
                    Typ = RcdFld[5].Trim().ToUpper();
                    // INITIALIZE THE WKRCMP SQL TO CALC CMPGRS
                    GetFld = "tmcdln.cmpcde,tmcdln.jobnum,tmcdln.cmpgrs,tmcdln.cmpwge,tmcdln.paytyp,tmcdln.hrswrk";
                    // Queries this check's tmcdln lines. aSswkData[1..6] receive cmpcde, jobnum,
                    // cmpgrs, cmpwge, paytyp and hrswrk in that order.
                    AllFld = "Select " + GetFld + " from tmcdLn Where recnum = " + recNum.ToString();
                    // ZERO OUT THE TOTALS CMPGRS, COMPWGE
                    aDcmpGrsTotal = new decimal[nCmp + 1];
                    aDcmpWgeTotal = new decimal[nCmp + 1];
                    aDcmpHrsTotal = new decimal[nCmp + 1];
                    // the tmcddd subtotals
                    string[] aSswkData = new string[6 + 1];
                    // iFund stays 0 unless a line passes every filter and matches the district,
                    // which sets it to -1. It is also passed by ref to Vfy_Cmp_Ttl, and a nonzero
                    // value later decides whether the check is reported and totalled.
                    int iFund = 0;
                    aSwkCmp = new int[1 + 1];
                    aByeSwkCmp = new string[1 + 1];
                    rc = CBFunctions.Dbs_Opn_Qry( RcdNum, DataFunctions.GetDataPath(), AllFld, aSswkData, ref GetFld, ref EmpRec, ref aSwkCmp, ref aByeSwkCmp, ref Pth);
                    while (rc != 0)
                    {
                        // values from the subquery
                        CrtRec = MBString.Str_Num_Val(aSswkData[1]);
                        CmpRec = MBString.Str_Num_Val(aSswkData[2]);
                        // Lines with no comp code (cmpcde 0 or less) are skipped. A job range of 0
                        // to 0 accepts every job number.
                        if ((CrtRec > 0))
                        {
                            if ((CmpRec >= F1 && CmpRec <= F2 || (F1 == 0 && F2 == 0)))
                            {
                                if ((CrtRec >= c1 && CrtRec <= c2 || (c1 == 0 && c2 == 0)))
                                {
                                    // VALIDATE DISTRICT
                                    StaEmp = CBFunctions.Dbs_Get_Fld( ZalriRix.DB.DataFunctions.GetDataPath(), "wkrcmp", "taxste", CrtRec.ToString(), "recnum");
                                    // Searches aIswkCmp for the line's comp code. A positive
                                    // result is used directly as the slot index into the per-code
                                    // arrays, and any other result is treated as a code that is
                                    // not in wkrcmp.
                                    jj = (int)CrtRec;
                                    CmpKey = NumberUtilities.MBNumber.Sch_Num_Lng(0, aIswkCmp, jj, aIswkCmp.GetUpperBound(0));
                                    if (CmpKey > 0)
                                    {
                                        // The line counts only when the code's wkrcmp.taxste
                                        // equals the selected district or no district was
                                        // selected. Lines for codes in other districts add
                                        // nothing, not even to wkrCmpSubtotal.
                                        if ((StaEmp.ToUpper() == VndNum || VndNum == ""))
                                        {
                                            iFund = -1;
                                            // AFFIRMATIVE RETURN THE EMP IS IN THIS DISTRICT AND HAS TMCDLNOR WKR COMP RECORDS
                                            aDcmpGrsTotal[CmpKey] += MBString.Str_Num_Val(aSswkData[3]);
                                            // SUBTOTALING FIELD
                                            aDcmpWgeTotal[CmpKey] += MBString.Str_Num_Val(aSswkData[4]);
                                            // SUBTOTALING FIELD
                                            wkrCmpSubtotal += MBString.Str_Num_Val(aSswkData[3]);
                                            // Hours are added only for pay types 1 through 7.
                                            // Lines with any other paytyp still add gross and wage
                                            // amounts but no hours.
                                            switch ((int)MBString.Str_Num_Val(aSswkData[5]))
                                            {
                                                case 1:
                                                case 2:
                                                case 3:
                                                case 4:
                                                case 5:
                                                case 6:
                                                case 7: // NORMAL HOURS, AND ALL TYPES OF OVERTIME
                                                        // SUBTOTALING FIELD
                                                    aDcmpHrsTotal[CmpKey] += MBString.Str_Num_Val(aSswkData[6]);
                                                    break;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // The stop light is set and the open query closed before
                                        // throwing. The message asks the user to add the missing
                                        // code and run the report again.
                                        PrintingStopLight.IsRed = true;
                                        // TELLS PRINT TO STOP
                                        rc = CBFunctions.Dbs_Cls_Qry( ref EmpRec, aByeSwkCmp);
                                        // need to close the query before throwing
                                        throw new ZalriRix.ReportManager.CustomErrorException("Warning: Missing compensation code#" + CrtRec.ToString() + ". Enter this comp code and re-run report.");
                                    }
                                }
                            }
                        }
                        // Fetches the next tmcdln line into aSswkData. The loop ends when rc
                        // returns 0.
                        rc = CBFunctions.Dbs_Nxt_Qry( RcdNum, aSswkData, GetFld, EmpRec, aSwkCmp, aByeSwkCmp);
                    }
                    // After the query closes, a check with a nonzero salary goes to Vfy_Cmp_Ttl
                    // with its gross pay and the matched subtotal. That call can change grsPay and
                    // iFund by ref before the iFund check below.
                    rc = CBFunctions.Dbs_Cls_Qry( ref EmpRec, aByeSwkCmp);
                    // WAGE BALANCING (TO BE DONE BEFORE RELATION CHECK)
                    if (cyc != 0)
                    {
                        // if there is a variance in the comp codes total versus the gross pay difference
                        Vfy_Cmp_Ttl(F1, F2, Typ, VndNum, recNum, ref grsPay, wkrCmpSubtotal, empNum, ref iFund, aIswkCmp, aDcmpGrsTotal, aDcmpWgeTotal);
                    }
                    if (iFund != 0)
                    {
                        // AT LEAST ONE RECORD WRITTEN THIS CHECK
                        if (GlobalValues.RptCk1 == 0)
                        {
                            // SUMMARY INFORMATION
                            TmpStr[1] = RcdFld[2];
                            TmpStr[2] = RcdFld[3];
                            TmpStr[3] = RcdFld[4];
                            // GET EMPLOYEE NAME
                            LdtEmp = CBFunctions.Dbs_Get_Fld( ZalriRix.DB.DataFunctions.GetDataPath(), "employ", "fstnme,midini,lstnme", empNum.ToString(), "recnum");
                            // VndNum and Typ are reused here to hold the first and last name. This
                            // is why VndNum is reloaded from WagKlm at the top of every row. The
                            // name is split on tabs, and an empty middle initial drops out: "Ann",
                            // "", "Lee" gives "Ann Lee".
                            VndNum = MBString.Str_Nxt_Str(1, ref LdtEmp, "\t");
                            Chk = MBString.Str_Nxt_Str(1, ref LdtEmp, "\t");
                            Typ = MBString.Str_Nxt_Str(1, ref LdtEmp, "\t");
                            if (Chk == "")
                            {
                                LdtEmp = VndNum + " " + Typ;
                            }
                            else
                            {
                                LdtEmp = VndNum + " " + Chk + " " + Typ;
                            }
                            TmpStr[4] = LdtEmp;
                            ReportUtilities.Rpt_Wid_Orp( "1,2", RptLns, GlobalValues.RptHdr, ref RptAry, ref RptLnCnt);
                            ReportUtilities.Rpt_Usg_Str( "payrec.recnum,payrec.chknum,payrec.payprd,payrec*empnme" , RptLns[1] , TmpStr , ref RptAry , ref RptLnCnt , ref GlobalValues.RptHdr );
                            // prnt emp info
                            string crtLnfBottomDetailRows = ReportUtilities.GetBottomDetailRows(RptLns[1] + GlobalValues.CrtLnf, RptAry, ref DtlLnCnt);
                            ReportUtilities.CodedReportMiracleWorker(RptLns[1], crtLnfBottomDetailRows, mController, ref DtlLnCnt, "", "", "", "", false);
                        }
                        // Only codes with nonzero gross or hours for this check are printed and
                        // added to the running totals. Each one updates its own slot and slot 0.
                        for (i = 1; i <= nCmp; i++)
                        {
                            if ((aDcmpGrsTotal[i] != 0 || aDcmpHrsTotal[i] != 0))
                            {
                                Typ = CBFunctions.Dbs_Get_Fld( ZalriRix.DB.DataFunctions.GetDataPath(), "wkrcmp", "cdenme", aIswkCmp[i].ToString(), "recnum");
                                // The label is the code number, three spaces and the wkrcmp name:
                                // code 12 named "Clerical" gives "12   Clerical".
                                Typ = aIswkCmp[i].ToString().Trim() + "   " + Typ;
                                if (GlobalValues.RptCk1 == 0)
                                {
                                    TmpStr[1] = Typ;
                                    TmpStr[2] = MBString.Str_Fmt_Cur( aDcmpGrsTotal[i]);
                                    TmpStr[3] = MBString.Str_Fmt_Cur( aDcmpHrsTotal[i]);
                                    var payrecCmpnmeCmpwgeCmphrs = "payrec*cmpnme,payrec*cmpwge,payrec*cmphrs";

                                    ReportUtilities.Rpt_Usg_Str(payrecCmpnmeCmpwgeCmphrs, RptLns[2], TmpStr, ref RptAry, ref RptLnCnt, ref GlobalValues.RptHdr);
                                    // prnt codes

                                    string chkcodeRptLnfBottomDetailRows = ReportUtilities.GetBottomDetailRows(RptLns[2] + GlobalValues.CrtLnf, RptAry, ref DtlLnCnt);
                                    // This call is given wkrcmp.recnum and payrec*cmpnme along
                                    // with the code line.
                                    ReportUtilities.CodedReportMiracleWorker(RptLns[2], chkcodeRptLnfBottomDetailRows, mController, ref DtlLnCnt, "wkrcmp.recnum", "payrec*cmpnme", "", "", false);
                                }
                                // TOTAL THE WKR COMP RECORDS CMPGRS
                                aDchkTotal[i] += aDcmpGrsTotal[i];
                                aDchkTotal[0] += aDcmpGrsTotal[i];
                                // TOTAL THE WKR COMP RECORDS HOURS
                                aDempHrsTotal[i] += aDcmpHrsTotal[i];
                                aDempHrsTotal[0] += aDcmpHrsTotal[i];
                            }
                        }
                        if (GlobalValues.RptCk1 == 0)
                        {
                            // EPR TOTALS FOLLOW
                            ReportUtilities.Rpt_Usg_Str( "" , RptLns[3] , RcdFld , ref RptAry , ref RptLnCnt , ref GlobalValues.RptHdr );
                        }
                    }
                    // RcdFld is cleared before the next read so fields left empty by the next row
                    // do not keep this row's values.
                    RcdFld = new string[RcdFld.GetUpperBound(0) + 1];
                    Pth = DataFunctions.Dbs_Nxt_Fil(RptFil, FilRec, ref RcdFld);
                }
                if (GlobalValues.RptCk1 == 0)
                {
                    TmpStr[1] = MBString.Str_Fmt_Cur( aDchkTotal[0]);
                    TmpStr[2] = MBString.Str_Fmt_Cur( aDempHrsTotal[0]);
                    ReportUtilities.Rpt_Wid_Orp( "4,5", RptLns, GlobalValues.RptHdr, ref RptAry, ref RptLnCnt);
                    ReportUtilities.Rpt_Usg_Str( "" , RptLns[4] , RcdFld , ref RptAry , ref RptLnCnt , ref GlobalValues.RptHdr );
                    ReportUtilities.Rpt_Usg_Str( "payrec*cmpwge,payrec*cmphrs" , RptLns[5] , TmpStr , ref RptAry , ref RptLnCnt , ref GlobalValues.RptHdr );
                }
                ReportUtilities.Rpt_Usg_Str("", RptLns[3], RcdFld, ref RptAry, ref RptLnCnt, ref GlobalValues.RptHdr);
                // WagKlm is reused as the list of template lines for Rpt_Wid_Orp: 6, 7 and 8, one
                // 9 for each code that has totals, then 10 and 11. For example, two such codes
                // give "6,7,8,9,9,10,11".
                WagKlm = "6,7,8";
                for (i = 1; i <= nCmp; i++)
                {
                    if ((aDchkTotal[i] != 0 || aDempHrsTotal[i] != 0))
                    {
                        WagKlm += ",9";
                    }
                }
                WagKlm += ",10,11";
                ReportUtilities.Rpt_Wid_Orp( WagKlm, RptLns, GlobalValues.RptHdr, ref RptAry, ref RptLnCnt);
                ReportUtilities.Rpt_Usg_Str( "" , RptLns[6] , RcdFld , ref RptAry , ref RptLnCnt , ref GlobalValues.RptHdr );
                ReportUtilities.Rpt_Usg_Str( "" , RptLns[7] , RcdFld , ref RptAry , ref RptLnCnt , ref GlobalValues.RptHdr );
                ReportUtilities.Rpt_Usg_Str( "" , RptLns[8] , RcdFld , ref RptAry , ref RptLnCnt , ref GlobalValues.RptHdr );
                // SET COLUMN LABELS
                // ASSIGN DATA TO HEADINGS BY CODE.
                for (i = 1; i <= nCmp; i++)
                {
                    // For each code with totals, the code's gross and hours are printed along with
                    // its emehrs and emrhrs rates from wkrcmp.
                    if ((aDchkTotal[i] != 0 || aDempHrsTotal[i] != 0))
                    {
                        // GET WKRCOMP DESCRIPTION
                        Typ = CBFunctions.Dbs_Get_Fld( ZalriRix.DB.DataFunctions.GetDataPath(), "wkrcmp", "cdenme", aIswkCmp[i].ToString(), "recnum");
                        Typ = aIswkCmp[i].ToString().Trim() + "   " + Typ;
                        // PUT THE DESCRIPTION INTO STRING ARRAY
                        TmpStr[1] = Typ;
                        TmpStr[2] = MBString.Str_Fmt_Cur( aDchkTotal[i]);
                        TmpStr[3] = MBString.Str_Fmt_Cur( aDempHrsTotal[i]);
                        TmpStr[4] = CBFunctions.Dbs_Get_Fld( ZalriRix.DB.DataFunctions.GetDataPath(), "wkrcmp", "emehrs", aIswkCmp[i].ToString(), "recnum");
                        TmpStr[5] = CBFunctions.Dbs_Get_Fld( ZalriRix.DB.DataFunctions.GetDataPath(), "wkrcmp", "emrhrs", aIswkCmp[i].ToString(), "recnum");
                        // The cost is hours times the sum of the two rates, rounded to 2 places:
                        // 40 hours at 0.10 and 0.25 gives 40 × 0.35 = 14.00.
                        TmpStr[6] = MBString.Str_Fmt_Cur(NumberUtilities.MBNumber.Rnd_Num((aDempHrsTotal[i]) * (MBString.Str_Num_Val(TmpStr[4]) + MBString.Str_Num_Val(TmpStr[5])), 2));
                        StaEmp = "payrec*cmpnme,payrec*cmpwge,payrec*cmphrs,payrec*empcmp,payrec*emplyr,payrec*cmpamt";
                        EndAmt += aDempHrsTotal[i];
                        BegAmt += aDchkTotal[i];
                        // EndAmt adds hours and BegAmt adds gross. CmpAmt adds the cost as held in
                        // TmpStr[6] rather than recomputing it, so the total matches the sum of
                        // the printed costs.
                        CmpAmt += MBString.Str_Num_Val(TmpStr[6]);
                        // PRINT THE CODES
                        ReportUtilities.Rpt_Usg_Str( StaEmp , RptLns[9] , TmpStr , ref RptAry , ref RptLnCnt , ref GlobalValues.RptHdr );
                    }
                }
                // HARD LINE
                ReportUtilities.Rpt_Usg_Str( "" , RptLns[10] , RcdFld , ref RptAry , ref RptLnCnt , ref GlobalValues.RptHdr );
                // FORMAT TOTAL DOLLAR AMOUNTS
                TmpStr[1] = MBString.Str_Fmt_Cur( BegAmt);
                TmpStr[2] = MBString.Str_Fmt_Cur( EndAmt);
                TmpStr[3] = MBString.Str_Fmt_Cur( CmpAmt);
                ReportUtilities.Rpt_Usg_Str( "payrec*cmpwge,payrec*cmphrs,payrec*ttlcmp" , RptLns[11] , TmpStr , ref RptAry , ref RptLnCnt , ref GlobalValues.RptHdr );
                // Rpt_End_Rpt finishes the accumulated report text. It runs only when the whole
                // method completes without a stop or an error.
                ReportUtilities.Rpt_End_Rpt(ref RptAry);
            }
            catch (Exception e)
            {
                // The two report exceptions pass through unchanged. Any other exception is wrapped
                // in a CustomErrorException whose message carries the label "Rpt05010596" and the
                // original message.
                if (e is ZalriRix.ReportManager.NoRecordsFoundException)
                {
                    throw e;
                }
                if (e is ZalriRix.ReportManager.CustomErrorException)
                {
                    throw e;
                }
                throw new ZalriRix.ReportManager.CustomErrorException("Error in " + "Rpt05010596" + ". " + e.Message);
            }
        }

        /// <summary>
        /// Calls the two-argument Rpt05010542 overload with a null Controller.
        /// </summary>
        public static void Rpt05010542(string[] RptLns)
        {
            Rpt05010542(RptLns, null);
        }
    }
}
