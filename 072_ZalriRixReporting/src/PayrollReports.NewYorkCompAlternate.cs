/*
 * Builds a New York workers' compensation report from posted payroll checks, printing per-check
 * detail by comp code and then a summary per code with premium figures. The method first checks
 * the report's selection rows and the NY payroll calculation, loads every comp code into a 1-based
 * array, and runs the check query into a result file. It reads that file one check at a time, sums
 * the check's time-card lines per code, and adds those per-check sums into run totals. Index 0 of
 * each run-total array holds the grand total. RptBdy, CRTCMP and GlobalValues.RptHdr are passed by
 * reference through every output call, so those calls must run in the order shown.
 */
using System;
using System.Windows.Forms;

using ZalriRix.DB;
using ZalriRix.FileUtilities;
using ZalriRix.NumberUtilities;
using ZalriRix.PathUtilities;
using ZalriRix.PrintingUtilities;
using ZalriRix.ReportManager;
using ZalriRix.StringUtilities;
using ZalriRix.DateUtilities;
using ZalriRix.DrillDown;

namespace ZalriRix.Reporting
{
	public partial class PayrollReports
	{
        public static void Rpt05010583(string[] RptLns, Controller Controller)
        {
            //Variables ....
            decimal ToteCmp = 0;
            decimal ToteCmpAmt = 0;

            string tmpStr = string.Empty;
            string DCD0007NME = string.Empty;
            decimal CDEFRM = 0;
            decimal JOBFRM = 0;
            decimal CDETHR = 0;
            decimal JOBTHR = 0;
            decimal CMPWGE = 0;
            decimal CMPSTE = 0;
            decimal WRKRTE = 0;
            decimal AMTRTE = 0;
            decimal MODRTE = 0;
            decimal CDENUM = 0;
            decimal JOBNUM = 0;

            string CDEMOD = string.Empty;
            string FILNME = string.Empty;
            string WHRSEL = string.Empty;
            string WHRSTR = string.Empty;
            string CHKSTR = string.Empty;
            string RptBdy = string.Empty;
            string FSTNME = string.Empty;
            string MIDINI = string.Empty;
            string LSTNME = string.Empty;
            string bottomRow = string.Empty;

            int ComCde = 0;
            int CmpInt = 0;
            int CmpCnt = 0;
            int CdeInt = 0;
            int CdeIdx = 0;
            int NYFLG = 0;
            int PAYTYP = 0;
            int FldCnt = 0;
            int RecRtn = 0;
            int FilNum = 0;
            int QryRtn = 0;
            int DbsNum = 0;
            int DRLROW = 0;
            int CRTCMP = 0;
            string CMPSTR = string.Empty;
            decimal CMPCHK = 0;
            decimal CMPFTE = 0;
            decimal CMPLTE = 0;

            decimal tstRtn = 0;

            int Itm = 0;
            int dbs = 0;

            // Shared 1-based buffer of values for each printed row; slots from earlier rows are
            // not cleared, so a row only relies on the slots it has just filled.
            string[] pUsg3 = new string[11];

            try
            {
                PayrollReports.mController = Controller;

                // A job number given without the 'Between' type is rejected, because only
                // Selection1 and Selection2 of row 4 are read later, as the job range JOBFRM to
                // JOBTHR.
                if (ReportObjects.WhereType[4] != "Between" && ReportObjects.Selection1[4].Length > 0)
                {
                    PrintingStopLight.IsRed = true;
                    throw new CustomErrorException("The Job must be set to 'Between'");
                }

                // The same rule applies to the comp code row, whose two selections become the code
                // range CDEFRM to CDETHR.
                if (ReportObjects.WhereType[5] != "Between" && ReportObjects.Selection1[5].Length > 0)
                {
                    PrintingStopLight.IsRed = true;
                    throw new CustomErrorException("The Comp Code must be set to 'Between'");
                }

                //Count the Compensation Codes ..
                CMPSTR = "wkrcmp.recnum";
                tmpStr = "Select " + CMPSTR + " from wkrcmp";
                string[] strArr = new string[2];
                int[] intArr = new int[11];
                string[] strArr2 = new string[11];
                dbs = CBFunctions.Dbs_Opn_Qry(DbsNum, DataFunctions.GetDataPath(), tmpStr, strArr, ref CMPSTR, ref ComCde, ref intArr, ref strArr2, ref QryRtn);
                while (dbs != 0)
                {
                    CmpCnt++;
                    dbs = CBFunctions.Dbs_Nxt_Qry(DbsNum, strArr, CMPSTR, ComCde, intArr, strArr2);
                }

                dbs = CBFunctions.Dbs_Cls_Qry(ref ComCde, strArr2);

                // Each per-code array has CmpCnt + 1 slots: codes go in slots 1..CmpCnt and slot 0
                // holds grand totals. With 3 comp codes, WCMPCDE is {0, c1, c2, c3}.
                int[] WCMPCDE = new int[CmpCnt + 1];
                decimal[] CTECMP = new decimal[CmpCnt + 1];
                decimal[] CNYWOV = new decimal[CmpCnt + 1];
                decimal[] CNYWGE = new decimal[CmpCnt + 1];
                decimal[] CNYSUB = new decimal[CmpCnt + 1];
                decimal[] AMTCMP = new decimal[CmpCnt + 1];
                decimal[] WCMPAMT = new decimal[CmpCnt + 1];
                decimal[] WCMPWGE = new decimal[CmpCnt + 1];
                decimal[] TTLHRS = new decimal[CmpCnt + 1];

                // Second pass fills WCMPCDE in query order, so slot N of every parallel array
                // belongs to the Nth code returned.
                CmpCnt = 0;
                strArr = new string[2];
                intArr = new int[11];
                strArr2 = new string[11];
                dbs = CBFunctions.Dbs_Opn_Qry(DbsNum, DataFunctions.GetDataPath(), tmpStr, strArr, ref CMPSTR, ref ComCde, ref intArr, ref strArr2, ref QryRtn);
                while (dbs != 0)
                {
                    CmpCnt++;
                    WCMPCDE[CmpCnt] = (int)MBString.Str_Num_Val(strArr[1]);
                    dbs = CBFunctions.Dbs_Nxt_Qry(DbsNum, strArr, CMPSTR, ComCde, intArr, strArr2);
                }
                dbs = CBFunctions.Dbs_Cls_Qry(ref ComCde, strArr2);

                CMPSTR = "payded.maxtyp,payded.recnum,payded.clcnme";
                // Looks up the payroll calculation with tax type 11 and state 'NY ' and reads only
                // its first row; maxtyp goes to CMPCHK and the two name fields are joined for the
                // error text.
                tmpStr = "Select " + CMPSTR + " from payded where payded.taxtyp = 11 and Ucase$(payded.taxste) = 'NY '";
                strArr = new string[4];
                intArr = new int[2];
                strArr2 = new string[2];
                dbs = CBFunctions.Dbs_Opn_Qry(DbsNum, DataFunctions.GetDataPath(), tmpStr, strArr, ref CMPSTR, ref ComCde, ref intArr, ref strArr2, ref QryRtn);

                if (dbs != 0)
                {
                    CMPCHK = MBString.Str_Num_Val(strArr[1]);
                    DCD0007NME = strArr[2] + " - " + strArr[3];
                }
                dbs = CBFunctions.Dbs_Cls_Qry(ref ComCde, strArr2);

                // When no such row exists, CMPCHK stays 0, so the report stops here as well, with
                // an empty calculation name in the message.
                if (CMPCHK != 1)
                {
                    PrintingStopLight.IsRed = true;
                    throw new CustomErrorException("Cannot run the New York Workers' Comp report because payroll calculation " + DCD0007NME + " must have the maximum set to '1 - Wages/Check'.");
                }

                // Walks the reset header line by line, split on CrtLnf, and adds a number taken
                // from each line's tab-separated fields into CRTCMP, which the output helpers then
                // carry by reference.
                GlobalValues.RptHdr = GlobalValues.ResetReportHdr;
                RptBdy = GlobalValues.RptHdr;
                tmpStr = GlobalValues.RptHdr;
                while (tmpStr.Length > 0)
                {
                    CRTCMP = (int)((decimal)CRTCMP + MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref tmpStr, "\t")));
                    MBString.Str_Nxt_Str(2, ref tmpStr, GlobalValues.CrtLnf);
                }

                CMPSTR = "payrec.empnum,payrec.recnum,payrec.chknum,payrec.payprd";
                // RepSel is saved before Rpt_Whr_Rpt and restored after it, so its value stays as
                // it was whatever the call does to it; WHRSEL receives the user's extra filter.
                tmpStr = GlobalValues.RepSel;
                ReportUtilities.Rpt_Whr_Rpt("payrec.empnum,payrec.payprd,payrec.chkdte", ref WHRSEL);
                GlobalValues.RepSel = tmpStr;
                // Posted checks are limited to status 2 through 3 and exclude pay type 5. A
                // non-empty WHRSEL is ANDed on, and ordering by employee then record number keeps
                // each employee's checks together.
                if (WHRSEL.Length == 0)
                {
                    GlobalValues.RptSql = "Select " + CMPSTR + " from payrec Where payrec.status Between 2 and 3 And payrec.paytyp <> 5 Order By payrec.empnum, payrec.recnum";
                }
                else
                {
                    GlobalValues.RptSql = "Select " + CMPSTR + " from payrec Where payrec.status Between 2 and 3 And payrec.paytyp <> 5 And " + WHRSEL + " Order By payrec.empnum, payrec.recnum";
                }

                // CHKSTR lists every field the report may touch, plus the calculated and selection
                // fields, so Rpt_Chk_Scr can vet the user's screen setup. A result of -1 ends the
                // report quietly with the stop light set.
                CHKSTR = "payrec.empnum,payrec.recnum,payrec.chknum,payrec.payprd,payrec.status";
                CHKSTR += ",wkrcmp.recnum,payded.maxtyp,payded.taxste";
                CHKSTR += ",tmcdln.cmpcde,tmcdln.jobnum,tmcdln.cmpgrs,tmcdln.cmpwge,tmcdln.cmpsub,tmcdln.hrswrk,tmcdln.paytyp";
                CHKSTR += ",wkrcmp.taxste,employ.wrkcmp,employ.fstnme,employ.midini,employ.lstnme,wkrcmp.cdenme,wkrcmp.expmod,wkrcmp.addmod";
                tmpStr = StandardReports.Rpt_Fld_Clc();
                WHRSTR = StandardReports.Rpt_Whr_Fld();
                CHKSTR = CHKSTR + tmpStr + WHRSTR;

                tstRtn = StandardReports.Rpt_Chk_Scr(ref CHKSTR);

                if (tstRtn == -1)
                {
                    PrintingStopLight.IsRed = true;
                    return;
                }

                // Both ranges are read even when empty, in which case Str_Num_Val gives 0. A range
                // whose ends are both 0 means no filter in the line tests below.
                JOBFRM = MBString.Str_Num_Val(ReportObjects.Selection1[4]);
                JOBTHR = MBString.Str_Num_Val(ReportObjects.Selection2[4]);
                CDEFRM = MBString.Str_Num_Val(ReportObjects.Selection1[5]);
                CDETHR = MBString.Str_Num_Val(ReportObjects.Selection2[5]);

                // Runs RptSql into a result file named in FILNME. CMPSTR comes back as the field
                // list, and its comma count plus one sizes sqlArr (1-based), so four fields give a
                // five-slot array.
                CmpInt = CBFunctions.Dbs_Qry_Fil("T", DbsNum, DataFunctions.GetDataPath(), ref CDEMOD, ref GlobalValues.RptSql, ref CMPSTR, ref FILNME);

                FldCnt = MBString.Str_Ins_Cnt(CMPSTR, ",") + 1;
                string[] sqlArr = new string[FldCnt + 1];

                // With no rows, the empty result file is deleted before the no-records exception,
                // so it is not left behind.
                if (CmpInt == 0)
                {
                    MBFile.Fil_Kil_Fle(FILNME);
                    PrintingStopLight.IsRed = true;
                    throw new NoRecordsFoundException();
                }

                RecRtn = DataFunctions.Dbs_Fst_Fil(FILNME, out FilNum, sqlArr);
                while (RecRtn != 0)
                {
                    // Yielding to the UI on each check lets the stop light be set to red
                    // meanwhile; the report then returns with only the output produced so far.
                    Application.DoEvents();
                    if (PrintingStopLight.IsRed)
                    {
                        return;
                    }
                    // The first result field is payrec.empnum, used later as the employ record
                    // number. The second is payrec.recnum, used as the tmcdLn record number to
                    // fetch this check's lines.
                    CMPWGE = MBString.Str_Num_Val(sqlArr[1]);

                    CMPSTE = MBString.Str_Num_Val(sqlArr[2]);
                    CMPSTR = "tmcdln.cmpcde,tmcdln.jobnum,tmcdln.cmpgrs,tmcdln.cmpwge,tmcdln.cmpsub,tmcdln.hrswrk,tmcdln.paytyp,tmcdln.payrte";
                    tmpStr = "Select " + CMPSTR + " from tmcdLn Where recnum = " + CMPSTE.ToString();
                    strArr = new string[9];
                    intArr = new int[2];
                    strArr2 = new string[2];
                    dbs = CBFunctions.Dbs_Opn_Qry(DbsNum, DataFunctions.GetDataPath(), tmpStr, strArr, ref CMPSTR, ref ComCde, ref intArr, ref strArr2, ref QryRtn);
                    // The per-check sums are reset for every check, while CTECMP, TTLHRS, CNYWOV
                    // and CNYWGE keep adding across all checks.
                    NYFLG = 0;
                    CNYSUB = new decimal[CmpCnt + 1];
                    AMTCMP = new decimal[CmpCnt + 1];
                    WCMPAMT = new decimal[CmpCnt + 1];
                    WCMPWGE = new decimal[CmpCnt + 1];
                    while (dbs != 0)
                    {
                        CDENUM = MBString.Str_Num_Val(strArr[1]);
                        JOBNUM = MBString.Str_Num_Val(strArr[2]);
                        // A line counts only if its code is positive, its job lies in the job
                        // range or that range is 0 to 0, and its code lies in the code range or
                        // that range is 0 to 0. For example, job range 100 to 200 keeps job 150
                        // and drops job 250.
                        if (CDENUM > 0)
                        {
                            if ((JOBNUM >= JOBFRM && JOBNUM <= JOBTHR) || (JOBFRM == 0 && JOBTHR == 0))
                            {
                                if ((CDENUM >= CDEFRM && CDENUM <= CDETHR) || (CDEFRM == 0 && CDETHR == 0))
                                {
                                    tmpStr = CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "wkrcmp", "taxste", CDENUM.ToString(), "recnum");
                                    CdeInt = (int)CDENUM;
                                    // The code is searched in WCMPCDE. An index of 0 or less means
                                    // it is not among the loaded codes, and the report stops after
                                    // closing the open line query.
                                    CdeIdx = MBNumber.Sch_Num_Lng(0, WCMPCDE, CdeInt, WCMPCDE.GetUpperBound(0));
                                    if (CdeIdx > 0)
                                    {
                                        // Only codes whose wkrcmp state is NY are summed; lines
                                        // for other states are skipped without error.
                                        if (tmpStr.ToUpper() == "NY")
                                        {
                                            NYFLG = -1;
                                            CNYSUB[CdeIdx] = CNYSUB[CdeIdx] + MBString.Str_Num_Val(strArr[3]);
                                            PAYTYP = (int)MBString.Str_Num_Val(strArr[7]);
                                            // Only pay types 2 and 3 add to WCMPWGE, by field 6
                                            // times (field 8 minus field 5). For example, 10 times
                                            // (20 minus 5) adds 150.
                                            switch (PAYTYP)
                                            {
                                                case 2:
                                                case 3:
                                                    WCMPWGE[CdeIdx] = WCMPWGE[CdeIdx] + MBString.Str_Num_Val(strArr[6]) * MBString.Str_Num_Val(strArr[8]) - MBString.Str_Num_Val(strArr[5]) * MBString.Str_Num_Val(strArr[6]);
                                                    break;
                                            }
                                            AMTCMP[CdeIdx] = AMTCMP[CdeIdx] + MBString.Str_Num_Val(strArr[4]);
                                            // The three wkrcmp values are read in field order
                                            // pctrte, expmod, addmod into WRKRTE, MODRTE and
                                            // AMTRTE.
                                            tmpStr = CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "wkrcmp", "pctrte,expmod,addmod", CDENUM.ToString(), "recnum");
                                            WRKRTE = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref tmpStr, "\t"));
                                            MODRTE = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref tmpStr, "\t"));
                                            AMTRTE = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref tmpStr, "\t"));
                                            // The premium is worked out from the running subject
                                            // amount of this code on this check, and WCMPAMT is
                                            // overwritten rather than added to. For example,
                                            // AMTCMP 1000 and rate 2.5 give 25.00; expmod 1.1
                                            // makes it 27.50; addmod 1.2 then makes it 33.00.
                                            // Without addmod only expmod applies, and without
                                            // expmod neither applies.
                                            CMPFTE = MBNumber.Rnd_Num(WRKRTE * AMTCMP[CdeIdx] / 100, 2);
                                            if (MODRTE > 0)
                                            {
                                                if (AMTRTE > 0)
                                                {
                                                    CMPLTE = MBNumber.Rnd_Num(MODRTE * CMPFTE, 2);
                                                    CMPFTE = MBNumber.Rnd_Num(AMTRTE * CMPLTE, 2);
                                                }
                                                else
                                                {
                                                    CMPFTE = MBNumber.Rnd_Num(MODRTE * CMPFTE, 2);
                                                }
                                            }
                                            WCMPAMT[CdeIdx] = CMPFTE;
                                        }
                                    }
                                    else
                                    {
                                        PrintingStopLight.IsRed = true;
                                        dbs = CBFunctions.Dbs_Cls_Qry(ref ComCde, strArr2);
                                        throw new CustomErrorException("Warning: Missing compensation code# " + CDENUM.ToString() + ". Enter this comp code and re-run report.");
                                    }
                                }
                            }
                        }
                        dbs = CBFunctions.Dbs_Nxt_Qry(DbsNum, strArr, CMPSTR, ComCde, intArr, strArr2);
                    }
                    dbs = CBFunctions.Dbs_Cls_Qry(ref ComCde, strArr2);
                    // Detail rows are written only when the check had at least one NY line, and
                    // only when RptCk1 is 0. The run totals below are still added when RptCk1 is
                    // not 0, so the summary still prints.
                    if (NYFLG != 0)
                    {
                        if (GlobalValues.RptCk1 == 0)
                        {
                            // The check header row takes record, check number and pay period from
                            // result fields 2 to 4, and builds the employee name with the middle
                            // initial only when there is one.
                            pUsg3[1] = sqlArr[2];
                            pUsg3[2] = sqlArr[3];
                            pUsg3[3] = sqlArr[4];
                            tmpStr = CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "employ", "fstnme,midini,lstnme", CMPWGE.ToString(), "recnum");
                            FSTNME = MBString.Str_Nxt_Str(1, ref tmpStr, "\t");
                            MIDINI = MBString.Str_Nxt_Str(1, ref tmpStr, "\t");
                            LSTNME = MBString.Str_Nxt_Str(1, ref tmpStr, "\t");
                            if (MIDINI == "")
                                tmpStr = FSTNME + " " + LSTNME;
                            else
                                tmpStr = FSTNME + " " + MIDINI + " " + LSTNME;
                            pUsg3[4] = tmpStr;
                            ReportUtilities.Rpt_Wid_Orp("1,2", RptLns, GlobalValues.RptHdr, ref RptBdy, ref CRTCMP);
                            ReportUtilities.Rpt_Usg_Str("payrec.recnum,payrec.chknum,payrec.payprd,payrec*empnme", RptLns[1], pUsg3, ref RptBdy, ref CRTCMP, ref GlobalValues.RptHdr);
                            bottomRow = ReportUtilities.GetBottomDetailRows(RptLns[1] + GlobalValues.CrtLnf, RptBdy, ref DRLROW);
                            ReportUtilities.CodedReportMiracleWorker(RptLns[1], bottomRow, mController, ref DRLROW, "", "", "", "", false);
                        }
                        // Each code with a non-zero subject or wage amount on this check gets a
                        // detail row, and its per-check sums are added both to its own slot and to
                        // slot 0.
                        for (Itm = 1; Itm <= CmpCnt; Itm++)
                        {
                            if (Math.Abs(CNYSUB[Itm]) > 0 || Math.Abs(AMTCMP[Itm]) > 0)
                            {
                                tmpStr = CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "wkrcmp", "cdenme", WCMPCDE[Itm].ToString(), "recnum");
                                tmpStr = WCMPCDE[Itm].ToString().Trim() + "   " + tmpStr;
                                if (GlobalValues.RptCk1 == 0)
                                {
                                    pUsg3[1] = tmpStr;
                                    pUsg3[2] = MBString.Str_Fmt_Num(CNYSUB[Itm], 0);
                                    pUsg3[3] = MBString.Str_Fmt_Num(WCMPWGE[Itm], 0);
                                    pUsg3[4] = MBString.Str_Fmt_Num(AMTCMP[Itm], 0);
                                    pUsg3[5] = MBString.Str_Fmt_Num(WCMPAMT[Itm], 0);
                                    ReportUtilities.Rpt_Usg_Str("payrec*cmpnme,payrec*grswge,payrec*ovtwge,payrec*sbjwge,payrec*cmpamt", RptLns[2], pUsg3, ref RptBdy, ref CRTCMP, ref GlobalValues.RptHdr);
                                    bottomRow = ReportUtilities.GetBottomDetailRows(RptLns[2] + GlobalValues.CrtLnf, RptBdy, ref DRLROW);
                                    ReportUtilities.CodedReportMiracleWorker(RptLns[2], bottomRow, mController, ref DRLROW, "wkrcmp.recnum", "payrec*cmpnme", "", "", false);
                                }
                                CTECMP[Itm] = CTECMP[Itm] + CNYSUB[Itm];
                                TTLHRS[Itm] += WCMPWGE[Itm];
                                CNYWOV[Itm] = CNYWOV[Itm] + AMTCMP[Itm];
                                CNYWGE[Itm] = CNYWGE[Itm] + WCMPAMT[Itm];

                                CTECMP[0] = CTECMP[0] + CNYSUB[Itm];
                                TTLHRS[0] += WCMPWGE[Itm];
                                CNYWOV[0] = CNYWOV[0] + AMTCMP[Itm];
                                CNYWGE[0] = CNYWGE[0] + WCMPAMT[Itm];
                            }
                        }
                        if (GlobalValues.RptCk1 == 0)
                        {
                            // Closes the check's block with the RptLns[3] line, filled from the
                            // current result row.
                            ReportUtilities.Rpt_Usg_Str("", RptLns[3], sqlArr, ref RptBdy, ref CRTCMP, ref GlobalValues.RptHdr);
                        }
                    }
                    // A fresh array of the same size is passed for the next read, so fields from
                    // the previous check cannot carry over.
                    sqlArr = new string[sqlArr.GetUpperBound(0) + 1];
                    RecRtn = DataFunctions.Dbs_Nxt_Fil(FILNME, FilNum, ref sqlArr);
                }

                // The subtotal rows for all checks print only in detail mode and use the slot-0
                // run totals.
                if (GlobalValues.RptCk1 == 0)
                {
                    pUsg3[1] = MBString.Str_Fmt_Cur(CTECMP[0]);
                    pUsg3[2] = MBString.Str_Fmt_Cur(TTLHRS[0]);
                    pUsg3[3] = MBString.Str_Fmt_Cur(CNYWOV[0]);
                    pUsg3[4] = MBString.Str_Fmt_Cur(CNYWGE[0]);
                    ReportUtilities.Rpt_Wid_Orp("4,5", RptLns, GlobalValues.RptHdr, ref RptBdy, ref CRTCMP);
                    ReportUtilities.Rpt_Usg_Str("", RptLns[4], sqlArr, ref RptBdy, ref CRTCMP, ref GlobalValues.RptHdr);
                    ReportUtilities.Rpt_Usg_Str("payrec*grswge,payrec*ovtwge,payrec*sbjwge,payrec*cmpamt", RptLns[5], pUsg3, ref RptBdy, ref CRTCMP, ref GlobalValues.RptHdr, PageObject.eRowType.SubTotal);
                }

                ReportUtilities.Rpt_Usg_Str("", RptLns[3], sqlArr, ref RptBdy, ref CRTCMP, ref GlobalValues.RptHdr);
                CMPSTR = "6,7,8,9";
                for (Itm = 1; Itm <= CmpCnt; Itm++)
                {
                    if (CTECMP[Itm] != 0 || CNYWOV[Itm] != 0)
                    {
                        CMPSTR += ",10,11";
                    }
                }
                CMPSTR += ",12,13";
                ReportUtilities.Rpt_Wid_Orp(CMPSTR, RptLns, GlobalValues.RptHdr, ref RptBdy, ref CRTCMP);
                ReportUtilities.Rpt_Usg_Str("", RptLns[6], sqlArr, ref RptBdy, ref CRTCMP, ref GlobalValues.RptHdr);
                ReportUtilities.Rpt_Usg_Str("", RptLns[7], sqlArr, ref RptBdy, ref CRTCMP, ref GlobalValues.RptHdr);
                ReportUtilities.Rpt_Usg_Str("", RptLns[8], sqlArr, ref RptBdy, ref CRTCMP, ref GlobalValues.RptHdr, PageObject.eRowType.Header);
                ReportUtilities.Rpt_Usg_Str("", RptLns[9], sqlArr, ref RptBdy, ref CRTCMP, ref GlobalValues.RptHdr);

                // One summary pair per active code, in the same order and test as the list above,
                // so the rows match what Rpt_Wid_Orp was given.
                for (Itm = 1; Itm <= CmpCnt; Itm++)
                {
                    if (CTECMP[Itm] != 0 || CNYWOV[Itm] != 0)
                    {
                        tmpStr = CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "wkrcmp", "cdenme", WCMPCDE[Itm].ToString(), "recnum");
                        tmpStr = WCMPCDE[Itm].ToString().Trim() + "   " + tmpStr;
                        pUsg3[1] = tmpStr;
                        ReportUtilities.Rpt_Usg_Str("payrec*cmpnme", RptLns[10], pUsg3, ref RptBdy, ref CRTCMP, ref GlobalValues.RptHdr);
                        pUsg3[1] = MBString.Str_Fmt_Num(CTECMP[Itm], 0);
                        pUsg3[2] = MBString.Str_Fmt_Num(TTLHRS[Itm], 0);
                        pUsg3[3] = MBString.Str_Fmt_Num(CNYWOV[Itm], 0);
                        pUsg3[4] = CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "wkrcmp", "pctrte", WCMPCDE[Itm].ToString(), "recnum");
                        // Premium at the base rate alone is the rounded pctrte times the code's
                        // subject total over 100. For example, 3.25 and 12000 give 390.00. It is
                        // also added into ToteCmp, read back from its formatted string.
                        pUsg3[5] = MBString.Str_Fmt_Num(MBNumber.Rnd_Num(MBString.Str_Num_Val(pUsg3[4]) * CNYWOV[Itm] / 100, 2), 0);
                        pUsg3[6] = CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "wkrcmp", "expmod", WCMPCDE[Itm].ToString(), "recnum");
                        pUsg3[7] = CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "wkrcmp", "addmod", WCMPCDE[Itm].ToString(), "recnum");
                        pUsg3[8] = MBString.Str_Fmt_Num(CNYWGE[Itm], 0);
                        ToteCmp += MBString.Str_Num_Val(pUsg3[5]);
                        ToteCmpAmt += CNYWGE[Itm];
                        // Builds an expression string that links payrec*cmpamt to ROUND(subject /
                        // 100 × rate, 2) over the row's own fields, and passes it with the fields
                        // it uses.
                        tmpStr = "ROUND((" + GlobalValues.CHR167 + "payrec*sbjwge" + GlobalValues.CHR167 + "/100)*" + GlobalValues.CHR167 + "payrec*cmprte" + GlobalValues.CHR167 + ", 2)";
                        DCD0007NME = "payrec*cmpamt" + GlobalValues.CHR164 + tmpStr;
                        ReportUtilities.Rpt_Usg_Str("payrec*cmpwge,payrec*ovtwge,payrec*sbjwge,payrec*cmprte,payrec*cmpamt,payrec*mod1rt,payrec*mod2rt,payrec*ttlcmp", RptLns[11], pUsg3, ref RptBdy, ref CRTCMP, ref GlobalValues.RptHdr, "payrec*sbjwge,payrec*cmprte,payrec*cmpamt", DCD0007NME);
                    }
                }

                ReportUtilities.Rpt_Usg_Str("", RptLns[12], sqlArr, ref RptBdy, ref CRTCMP, ref GlobalValues.RptHdr);
                // The grand-total row uses the slot-0 sums plus ToteCmp and ToteCmpAmt, which were
                // gathered only from the code rows printed above.
                pUsg3[1] = MBString.Str_Fmt_Cur(CTECMP[0]);
                pUsg3[2] = MBString.Str_Fmt_Cur(TTLHRS[0]);
                pUsg3[3] = MBString.Str_Fmt_Cur(CNYWOV[0]);
                pUsg3[4] = MBString.Str_Fmt_Cur(ToteCmp);
                pUsg3[5] = MBString.Str_Fmt_Cur(ToteCmpAmt);
                ReportUtilities.Rpt_Usg_Str("payrec*cmpwge,payrec*ovtwge,payrec*sbjwge,payrec*cmpamt,payrec*ttlcmp", RptLns[13], pUsg3, ref RptBdy, ref CRTCMP, ref GlobalValues.RptHdr, PageObject.eRowType.GrandTotal);

                ReportUtilities.Rpt_End_Rpt(ref RptBdy);
            }
            catch (CustomErrorException)
            {
                throw;
            }
            catch (NoRecordsFoundException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new CustomErrorException("Error in Rpt05010583. " + ex.Message);
            }
        }

        /// <summary>
        /// Runs the report with no controller, so mController is set to null for the run.
        /// </summary>
        public static void Rpt05010583(string[] RptLns)
        {
            PayrollReports.Rpt05010583(RptLns, null);
        }

        /// <summary>
        /// Forwards to the two-argument overload with a null controller.
        /// </summary>
        public static void Rpt05010586(string[] RptLns)
        {
            PayrollReports.Rpt05010586(RptLns, null);
        }
	}
}
