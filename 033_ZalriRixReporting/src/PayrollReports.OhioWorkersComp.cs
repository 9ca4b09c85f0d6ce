/*
 * Builds an Ohio workers' compensation payroll report. Rpt05010584 checks the selection settings
 * and loads every workers comp code record number into a 1-based lookup array. It requires the
 * Ohio comp deduction's maximum type to be 1. It then walks payroll records with status 2 or 3
 * whose pay type is not 5, and sums gross and subject wages per code from each check's timecard
 * lines, counting only codes whose tax state is OH. From those sums it works out a premium using
 * the code's rate and modifiers, prints per-check detail while RptCk1 is 0, and keeps running
 * totals per code, with slot 0 holding the grand total, before printing a per-code summary and
 * final totals. Vfy_Cmp_Ttl adjusts a subject gross from a check's deduction lines and posts any
 * difference of at least 0.005 to the employee's default comp code.
 */
using System;
using System.Windows.Forms;
using NorveTor.SQL;
using ZalriRix.DataAccess;
using ZalriRix.NumberUtilities;
using ZalriRix.ReportManager;
using ZalriRix.StringUtilities;
using ZalriRix.Reporting;
using ZalriRix.PrintingUtilities;
using ZalriRix.DrillDown;
using Sage.Diagnostics;
using static ZalriRix.NumberUtilities.MBNumber;
using static ZalriRix.ReportManager.GlobalValues;

namespace ZalriRix.Reporting
{
    public partial class PayrollReports
    {
        public static void Rpt05010584(string[] RptLns, Controller Controller)
        {
            decimal uExpmodAsDecimal = 0;
            string uStr = string.Empty, uTaxSte = string.Empty;
            string[] fieldData;
            decimal[] uCstGrw;
            decimal[] uTotGrw;
            decimal[] uTotCst;
            string programName;
            string fields;
            decimal cmpAmtTotal = 0, ttlCmpTotal = 0;
            string WkrCmp;
            string rcdRow;
            string firstName, lastName;
            decimal modAmount;
            decimal addMod;
            decimal expMod;
            decimal pctRate;
            decimal maxPay = 0;
            int rptWdt = 0;
            string reportType, savSel, rcdFld, mergeStr, reQuery;
            string reportWhere = string.Empty;
            decimal empWork;
            int empComCode, empCompCodeArrayPosition;
            string[] PayPtr;
            string[] cmpWge;
            decimal uFst, uLst, uFstCde, uLstCde;
            decimal workRcd;
            decimal cmpRcd;
            decimal payRcd;
            int uCmpFnd;
            decimal payLen;
            int wkrCmpCount;
            int lastRow = 0;
            string outString;
            string pctrte;
            string detail;
            string payrecEmpnme2, payrecDetail;
            // Slots are used 1-based, and only indexes 1 to 7 are ever filled, so index 0 and the
            // tail stay unused.
            string[] rptFields = new string[11];
            int payPtrLen;
            // The caller's selection is saved here and written back to RepSel only after the
            // report ends normally.
            string selection1 = GlobalValues.RepSel;


            try
            {
                using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
                {
                    mController = Controller;
                    // Selection index 4 is the job and index 5 is the cost code; Selection1 and
                    // Selection2 of each are read later as the low and high bounds of a range, so
                    // any other where-type is rejected once a value is entered.
                    if (ReportObjects.WhereType[4] != "Between" && ReportObjects.Selection1[4].Length > 0)
                    {
                        PrintingStopLight.IsRed = true;
                        throw new CustomErrorException("The Job needs to be set to 'Between'");
                    }

                    if (ReportObjects.WhereType[5] != "Between" && ReportObjects.Selection1[5].Length > 0)
                    {
                        PrintingStopLight.IsRed = true;
                        throw new CustomErrorException("The Cost Code needs to be set to 'Between'");
                    }

                    programName = "wkrcmp.recnum";
                    reportType = "Select " + programName + " from wkrcmp";
                    // Each row yields a 1-based string array, so field 1 is the selected recnum.
                    var tempDataList = connection.ReadData(reportType).GetFieldData();

                    wkrCmpCount = tempDataList.Count;

                    // Each array has one slot per comp code plus slot 0. CdeUse leaves slot 0
                    // empty, while uTotGrw, uTotCst and uCstGrw use slot 0 as the grand total
                    // across codes.
                    int[] CdeUse = new int[wkrCmpCount + 1];
                    uTotGrw = new decimal[wkrCmpCount + 1];
                    uTotCst = new decimal[wkrCmpCount + 1];
                    uCstGrw = new decimal[wkrCmpCount + 1];
                    decimal[] CdeGrs = new decimal[wkrCmpCount + 1];
                    decimal[] CdeTxa = new decimal[wkrCmpCount + 1];
                    decimal[] uExpmod = new decimal[wkrCmpCount + 1];

                    // The count is reset so it can serve as the fill index; after the loop it
                    // again equals the number of codes loaded.
                    wkrCmpCount = 0;

                    foreach (string item in tempDataList)
                    {
                        fieldData = MBString.ConvertToStringArray(item);
                        wkrCmpCount++;
                        // CdeUse maps a slot to a code record number, and the report later
                        // searches it to find the slot for a code.
                        CdeUse[wkrCmpCount] = (int)MBString.Str_Num_Val(fieldData[1]);
                    }


                    programName = "payded.maxtyp";
                    // Compares the upper-cased tax state against 'OH ' including its trailing
                    // space, for tax type 11.
                    reportType = "Select " + programName + " from payded where payded.taxtyp = 11 and Ucase$(payded.taxste) = 'OH '";

                    var dataList = connection.ReadData(reportType).GetFieldData();

                    if (dataList.Count > 0)
                    {
                        fieldData = MBString.ConvertToStringArray(dataList[0]);
                        maxPay = MBString.Str_Num_Val(fieldData[1]);
                    }
                    // If no matching deduction row exists, maxPay keeps its initial 0 and the
                    // report is refused just as for any other type.
                    if (maxPay != 1)
                    {
                        PrintingStopLight.IsRed = true;
                        throw new CustomErrorException("Cannot run the Ohio Workers Comp report because the Ohio workers comp calculation needs to have the maximum set to '1 - Wages/Check'.");
                    }
                    RptHdr = ResetReportHdr;
                    uStr = RptHdr;

                    uTaxSte = RptHdr;

                    // Adds the third tab-delimited value of each header line into rptWdt, then
                    // consumes the rest of that line through CrtLnf, until uTaxSte is empty.
                    while (uTaxSte.Length > 0)
                    {
                        rptWdt = (int)(rptWdt + MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref uTaxSte, "\t")));
                        MBString.Str_Nxt_Str(2, ref uTaxSte, CrtLnf);
                    }

                    programName = "payrec.empnum,payrec.recnum,payrec.chknum,payrec.payprd";
                    // Rpt_Whr_Rpt builds the where clause from the user's selections on employee,
                    // pay period and check date; RepSel is saved and put back so that call leaves
                    // it unchanged.
                    savSel = RepSel;
                    ReportUtilities.Rpt_Whr_Rpt(connection, "payrec.empnum,payrec.payprd,payrec.chkdte", ref reportWhere);
                    RepSel = savSel;
                    // The base query is later merged with reportWhere and ordered by employee and
                    // record number.
                    reportType = "Select " + programName + " from payrec Where payrec.status Between 2 and 3 And payrec.paytyp <> 5";
                    reQuery = ReportUtilities.BuildNewQuery(reportType, reportWhere, "Order By payrec.empnum, payrec.recnum");
                    // This list describes the report's fields for Rpt_Chk_Scr; the query actually
                    // run is reQuery. A result of -1 ends the report with the stoplight red and no
                    // exception, leaving the using block to dispose the connection.
                    programName = "payrec.empnum,payrec.recnum,payrec.chknum,payrec.payprd,payrec.status";
                    programName += ",wkrcmp.recnum,payded.maxtyp,payded.taxste";
                    programName += ",tmcdln.cmpcde,tmcdln.jobnum,tmcdln.cmpgrs,tmcdln.cmpwge";
                    programName += ",wkrcmp.taxste,employ.wrkcmp,employ.fstnme,employ.midini,employ.lstnme,wkrcmp.cdenme,wkrcmp.expmod,wkrcmp.addmod";
                    rcdFld = StandardReports.Rpt_Fld_Clc();
                    mergeStr = StandardReports.Rpt_Whr_Fld();
                    programName = programName + rcdFld + mergeStr;
                    if (StandardReports.Rpt_Chk_Scr(ref programName) == -1)
                    {
                        PrintingStopLight.IsRed = true;
                        return;

                    }
                    // The job range (uFst, uLst) and code range (uFstCde, uLstCde) are numeric; 0
                    // and 0 means no range was given.
                    uFst = MBString.Str_Num_Val(ReportObjects.Selection1[4]);
                    uLst = MBString.Str_Num_Val(ReportObjects.Selection2[4]);
                    uFstCde = MBString.Str_Num_Val(ReportObjects.Selection1[5]);
                    uLstCde = MBString.Str_Num_Val(ReportObjects.Selection2[5]);

                    // The out parameter overwrites programName with the returned field list, whose
                    // comma count plus one sizes PayPtr.
                    var tempDataList2 = connection.ReadData(reQuery, false, out programName, false, false).GetFieldData();

                    payLen = tempDataList2.Count;
                    payPtrLen = MBString.Str_Ins_Cnt(programName, ",") + 1;
                    PayPtr = new string[payPtrLen + 1];
                    // An empty result turns the stoplight red and raises NoRecordsFoundException,
                    // which the catch below logs and rethrows.
                    if (payLen == decimal.Zero)
                    {
                        PrintingStopLight.IsRed = true;
                        throw new NoRecordsFoundException();
                    }

                    foreach (var item in tempDataList2)
                    {
                        PayPtr = MBString.ConvertToStringArray(item);
                        // Pumps UI messages so a cancel can turn the stoplight red; the loop then
                        // returns and leaves whatever was already printed.
                        Application.DoEvents();
                        if (PrintingStopLight.IsRed)
                        {
                            return;
                        }
                        // PayPtr follows the query's field order: 1 employee, 2 payroll record, 3
                        // check number, 4 pay period.
                        empWork = MBString.Str_Num_Val(PayPtr[1]);
                        payRcd = MBString.Str_Num_Val(PayPtr[2]);
                        uCmpFnd = 0;
                        // Per-check sums start at zero for every payroll record, while the uTot*
                        // arrays carry across records.
                        CdeGrs = new decimal[wkrCmpCount + 1];
                        CdeTxa = new decimal[wkrCmpCount + 1];
                        uExpmod = new decimal[wkrCmpCount + 1];

                        programName = "tmcdln.cmpcde,tmcdln.jobnum,tmcdln.cmpgrs,tmcdln.cmpwge";
                        reportType = "Select " + programName + " from tmcdln Where recnum = " + payRcd.ToString();

                        // Reads the timecard lines tied to this payroll record: field 1 code, 2
                        // job, 3 gross, 4 subject wages.
                        var dataList3 = connection.ReadData(reportType, false, true).GetFieldData();

                        foreach (var item2 in dataList3)
                        {
                            cmpWge = MBString.ConvertToStringArray(item2);
                            workRcd = MBString.Str_Num_Val(cmpWge[1]);
                            cmpRcd = MBString.Str_Num_Val(cmpWge[2]);
                            // Lines whose comp code is zero or negative are ignored.
                            if (!(workRcd <= decimal.Zero))
                            {
                                // A job outside [uFst, uLst] is skipped unless both bounds are 0.
                                // With bounds 100 and 200, job 250 is dropped and job 150 kept;
                                // with 0 and 0 every job passes.
                                if (!((cmpRcd < uFst || cmpRcd > uLst) && (!(uFst == decimal.Zero) || !(uLst == decimal.Zero))))
                                {
                                    // The same range rule applied to the comp code against the
                                    // cost code selection bounds.
                                    if (!((workRcd < uFstCde || workRcd > uLstCde) && (!(uFstCde == decimal.Zero) || !(uLstCde == decimal.Zero))))
                                    {
                                        WkrCmp = MiddleMan.GetField(connection, "wkrcmp", "taxste", workRcd.ToString(), "recnum");
                                        empComCode = (int)workRcd;
                                        // A position of 0 or less means the code is not in CdeUse,
                                        // which aborts the whole report below.
                                        empCompCodeArrayPosition = MBNumber.Sch_Num_Lng(0, CdeUse, empComCode, CdeUse.GetUpperBound(0));
                                        if (empCompCodeArrayPosition > 0)
                                        {
                                            // Codes in other states are found but contribute
                                            // nothing; uCmpFnd = -1 marks that the check had at
                                            // least one Ohio line.
                                            if (WkrCmp.ToUpper() == "OH")
                                            {
                                                uCmpFnd = -1;
                                                CdeGrs[empCompCodeArrayPosition] += MBString.Str_Num_Val(cmpWge[3]);
                                                CdeTxa[empCompCodeArrayPosition] += MBString.Str_Num_Val(cmpWge[4]);
                                                // The returned row holds pctrte, expmod and addmod
                                                // tab-separated and is consumed in that order.
                                                rcdRow = MiddleMan.GetField(connection, "wkrcmp", "pctrte,expmod,addmod", workRcd.ToString(), "recnum");
                                                pctRate = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref rcdRow, "\t"));
                                                expMod = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref rcdRow, "\t"));
                                                addMod = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref rcdRow, "\t"));
                                                // The premium is rate percent of the running subject
                                                // wages for this code, rounded at each step. With
                                                // subject wages 1000 and rate 2.5 that gives 25.00;
                                                // expmod 0.9 gives 22.50, and addmod 1.1 then gives
                                                // 24.75. addmod applies only when expmod is
                                                // positive.
                                                uExpmodAsDecimal = Rnd_Num(pctRate * CdeTxa[empCompCodeArrayPosition] / 100, 2);
                                                if (expMod > 0m)
                                                {
                                                    if (addMod > 0m)
                                                    {
                                                        modAmount = Rnd_Num(expMod * uExpmodAsDecimal, 2);
                                                        uExpmodAsDecimal = Rnd_Num(addMod * modAmount, 2);
                                                    }
                                                    else
                                                    {
                                                        uExpmodAsDecimal = Rnd_Num(expMod * uExpmodAsDecimal, 2);
                                                    }
                                                }
                                                // Assigned rather than added: each line recomputes
                                                // from the cumulative CdeTxa, so the last line
                                                // leaves the premium for the check's full subject
                                                // wages for that code.
                                                uExpmod[empCompCodeArrayPosition] = uExpmodAsDecimal;
                                            }
                                        }
                                        else
                                        {
                                            // An unknown comp code stops the report with an error,
                                            // unlike Vfy_Cmp_Ttl, which only adds a warning.
                                            PrintingStopLight.IsRed = true;
                                            throw new CustomErrorException("Warning: Missing compensation code# " + workRcd.ToString() + ". Enter this comp code and re-run report.");
                                        }
                                    }
                                }
                            }
                        }
                        // Checks with no Ohio line are neither printed nor totalled.
                        if (uCmpFnd != 0)
                        {
                            // RptCk1 other than 0 suppresses detail lines, but the per-code and
                            // grand totals below still accumulate.
                            if (RptCk1 == 0)
                            {
                                rptFields[1] = PayPtr[2];
                                rptFields[2] = PayPtr[3];
                                rptFields[3] = PayPtr[4];
                                payrecEmpnme2 = MiddleMan.GetField(connection, "employ", "fstnme,midini,lstnme", empWork.ToString(), "recnum");
                                firstName = MBString.Str_Nxt_Str(1, ref payrecEmpnme2, "\t");
                                detail = MBString.Str_Nxt_Str(1, ref payrecEmpnme2, "\t");
                                lastName = MBString.Str_Nxt_Str(1, ref payrecEmpnme2, "\t");
                                // With no middle initial the name is joined with a single space,
                                // so no double space appears.
                                if (detail == "")
                                {
                                    payrecEmpnme2 = firstName + " " + lastName;
                                }
                                else
                                {
                                    payrecEmpnme2 = firstName + " " + detail + " " + lastName;
                                }
                                rptFields[4] = payrecEmpnme2;
                                ReportUtilities.Rpt_Wid_Orp(connection, "1,2", RptLns, RptHdr, ref uStr, ref rptWdt);
                                ReportUtilities.Rpt_Usg_Str(connection, "payrec.recnum,payrec.chknum,payrec.payprd,payrec*empnme", RptLns[1], rptFields, ref uStr, ref rptWdt, ref RptHdr);
                                // lastRow is passed by ref so the drill-down call that follows
                                // receives the rows just produced.
                                outString = ReportUtilities.GetBottomDetailRows(RptLns[1] + CrtLnf, uStr, ref lastRow);

                                ReportUtilities.CodedReportMiracleWorker(RptLns[1], outString, mController, ref lastRow, "", "", "", "", false);
                            }
                            // Slots run from 1 to the code count, and a code appears only when its
                            // gross or subject wages for this check are non-zero.
                            for (int uChr = 1; uChr <= wkrCmpCount; uChr++)
                            {
                                if (Math.Abs(CdeGrs[uChr]) > decimal.Zero || Math.Abs(CdeTxa[uChr]) > decimal.Zero)
                                {
                                    WkrCmp = MiddleMan.GetField(connection, "wkrcmp", "cdenme", CdeUse[uChr].ToString(), "recnum");
                                    // The label is the code number, three spaces, then the code
                                    // name.
                                    WkrCmp = CdeUse[uChr].ToString().Trim() + "   " + WkrCmp;
                                    if (RptCk1 == 0)
                                    {
                                        rptFields[1] = WkrCmp;
                                        rptFields[2] = MBString.Str_Fmt_Num(CdeGrs[uChr], 0);
                                        rptFields[3] = MBString.Str_Fmt_Num(CdeTxa[uChr], 0);
                                        rptFields[4] = MBString.Str_Fmt_Num(uExpmod[uChr], 0);
                                        ReportUtilities.Rpt_Usg_Str(connection, "payrec*cmpnme,payrec*grswge,payrec*sbjwge,payrec*cmpamt", RptLns[2], rptFields, ref uStr, ref rptWdt, ref RptHdr);
                                        outString = ReportUtilities.GetBottomDetailRows(RptLns[2] + CrtLnf, uStr, ref lastRow);

                                        // Unlike the check line, the code line passes
                                        // wkrcmp.recnum and payrec*cmpnme to the drill-down call.
                                        ReportUtilities.CodedReportMiracleWorker(RptLns[2], outString, mController, ref lastRow, "wkrcmp.recnum", "payrec*cmpnme", "", "", false);
                                    }
                                    // Each code's check amounts go both to its own slot and to
                                    // slot 0, so slot 0 equals the sum of slots 1 to n.
                                    uTotGrw[uChr] += CdeGrs[uChr];
                                    uTotCst[uChr] += CdeTxa[uChr];
                                    uCstGrw[uChr] += uExpmod[uChr];
                                    uTotGrw[0] += CdeGrs[uChr];
                                    uTotCst[0] += CdeTxa[uChr];
                                    uCstGrw[0] += uExpmod[uChr];
                                }
                            }
                            if (RptCk1 == 0)
                            {
                                ReportUtilities.Rpt_Usg_Str(connection, "", RptLns[3], PayPtr, ref uStr, ref rptWdt, ref RptHdr);
                            }
                        }
                        // Replaces PayPtr with an array of the same length whose entries are all
                        // null; after the loop the lines printed with PayPtr and no field list
                        // therefore get no data.
                        PayPtr = new string[PayPtr.GetUpperBound(0) + 1];
                    }
                    if (RptCk1 == 0)
                    {
                        rptFields[1] = MBString.Str_Fmt_Cur(uTotGrw[0]);
                        rptFields[2] = MBString.Str_Fmt_Cur(uTotCst[0]);
                        rptFields[3] = MBString.Str_Fmt_Cur(uCstGrw[0]);
                        ReportUtilities.Rpt_Wid_Orp(connection, "4,5", RptLns, RptHdr, ref uStr, ref rptWdt);
                        ReportUtilities.Rpt_Usg_Str(connection, "", RptLns[4], PayPtr, ref uStr, ref rptWdt, ref RptHdr);

                        ReportUtilities.Rpt_Usg_Str(connection, "payrec*grswge,payrec*sbjwge,payrec*cmpamt", RptLns[5], rptFields, ref uStr, ref rptWdt, ref RptHdr, ReportManager.PageObject.eRowType.Totals);
                    }
                    ReportUtilities.Rpt_Usg_Str(connection, "", RptLns[3], PayPtr, ref uStr, ref rptWdt, ref RptHdr);
                    fields = "6,7,8,9";
                    // This test must match the one in the summary loop below, so the prepared line
                    // list agrees with what is printed.
                    for (int uChr = 1; uChr <= wkrCmpCount; uChr++)
                    {
                        if (!(uTotGrw[uChr] == decimal.Zero && uTotCst[uChr] == decimal.Zero))
                        {
                            fields += ",10,11";
                        }
                    }
                    fields += ",12,13";
                    ReportUtilities.Rpt_Wid_Orp(connection, fields, RptLns, RptHdr, ref uStr, ref rptWdt);
                    ReportUtilities.Rpt_Usg_Str(connection, "", RptLns[6], PayPtr, ref uStr, ref rptWdt, ref RptHdr);
                    ReportUtilities.Rpt_Usg_Str(connection, "", RptLns[7], PayPtr, ref uStr, ref rptWdt, ref RptHdr);
                    ReportUtilities.Rpt_Usg_Str(connection, "", RptLns[8], PayPtr, ref uStr, ref rptWdt, ref RptHdr, ReportManager.PageObject.eRowType.Headers);
                    ReportUtilities.Rpt_Usg_Str(connection, "", RptLns[9], PayPtr, ref uStr, ref rptWdt, ref RptHdr);
                    for (int uChr = 1; uChr <= wkrCmpCount; uChr++)
                    {
                        if (!(uTotGrw[uChr] == decimal.Zero && uTotCst[uChr] == decimal.Zero))
                        {
                            WkrCmp = MiddleMan.GetField(connection, "wkrcmp", "cdenme", CdeUse[uChr].ToString(), "recnum");
                            WkrCmp = CdeUse[uChr].ToString().Trim() + "   " + WkrCmp;
                            rptFields[1] = WkrCmp;
                            ReportUtilities.Rpt_Usg_Str(connection, "payrec*cmpnme", RptLns[10], rptFields, ref uStr, ref rptWdt, ref RptHdr);
                            rptFields[1] = MBString.Str_Fmt_Num(uTotGrw[uChr], 0);
                            rptFields[2] = MBString.Str_Fmt_Num(uTotCst[uChr], 0);
                            // The rate is read again from the code record. Column 4 is rate
                            // percent of the period's total subject wages, without modifiers, so
                            // it can differ from column 7, the sum of per-check modified premiums.
                            // With rate 2.5 and total subject 1000, column 4 is 25.00.
                            rptFields[3] = MiddleMan.GetField(connection, "wkrcmp", "pctrte", CdeUse[uChr].ToString(), "recnum");
                            rptFields[4] = MBString.Str_Fmt_Num(Rnd_Num(MBString.Str_Num_Val(rptFields[3]) * uTotCst[uChr] / 100, 2), 0);
                            rptFields[5] = MiddleMan.GetField(connection, "wkrcmp", "expmod", CdeUse[uChr].ToString(), "recnum");
                            rptFields[6] = MiddleMan.GetField(connection, "wkrcmp", "addmod", CdeUse[uChr].ToString(), "recnum");
                            rptFields[7] = MBString.Str_Fmt_Num(uCstGrw[uChr], 0);

                            // cmpAmtTotal sums the formatted column-4 strings parsed back to
                            // numbers, and ttlCmpTotal sums the modified premiums.
                            cmpAmtTotal += MBString.Str_Num_Val(rptFields[4]);

                            ttlCmpTotal += uCstGrw[uChr];
                            // Builds the formula text ROUND((subject wages/100)*rate, 2), with
                            // field names wrapped in CHR167 markers; pctrte links payrec*cmpamt to
                            // it through CHR164 and is passed with the fields it references.
                            payrecDetail = "ROUND((" + CHR167 + "payrec*sbjwge" + CHR167 + "/100)*" + CHR167 + "payrec*cmprte" + CHR167 + ", 2)";
                            pctrte = "payrec*cmpamt" + CHR164 + payrecDetail;
                            ReportUtilities.Rpt_Usg_Str(connection, "payrec*cmpwge,payrec*sbjwge,payrec*cmprte,payrec*cmpamt,payrec*mod1rt,payrec*mod2rt,payrec*ttlcmp", RptLns[11], rptFields, ref uStr, ref rptWdt, ref RptHdr, "payrec*sbjwge,payrec*cmprte,payrec*cmpamt", pctrte);
                        }
                    }
                    ReportUtilities.Rpt_Usg_Str(connection, "", RptLns[12], PayPtr, ref uStr, ref rptWdt, ref RptHdr);
                    rptFields[1] = MBString.Str_Fmt_Cur(uTotGrw[0]);
                    rptFields[2] = MBString.Str_Fmt_Cur(uTotCst[0]);
                    rptFields[3] = MBString.Str_Fmt_Cur(cmpAmtTotal);
                    rptFields[4] = MBString.Str_Fmt_Cur(ttlCmpTotal);
                    // The final line is tagged with the Means row type and carries subject wages,
                    // gross, column-4 total and modified premium total.
                    ReportUtilities.Rpt_Usg_Str(connection, "payrec*cmpwge,payrec*sbjwge,payrec*cmpamt,payrec*ttlcmp", RptLns[13], rptFields, ref uStr, ref rptWdt, ref RptHdr, ReportManager.PageObject.eRowType.Means);


                    // RepSel is restored only after the report ends; early returns and exceptions
                    // leave it as it was.
                    ReportUtilities.Rpt_End_Rpt(connection, ref uStr);
                    RepSel = selection1;
                }

            }
            catch (CustomErrorException CEE)
            {
                Log.Exception(CEE, "", "");
                // Report errors of the two known types are logged and rethrown as they are, while
                // anything else is wrapped with the method name, so callers only ever see those
                // two exception types.
                throw CEE;
            }
            catch (NoRecordsFoundException NRFEX)
            {
                Log.Exception(NRFEX, "", "");
                throw NRFEX;
            }
            catch (Exception ex)
            {
                Log.Exception(ex, "", "");
                throw new CustomErrorException("Error in Rpt05010584. " + ex.Message);
            }
        }

        /// <summary>
        /// Runs the report without a controller, so mController becomes null.
        /// </summary>
        public static void Rpt05010584 (string [] RptLns)
        {
            Rpt05010584(RptLns, null);
        }


        /// <summary>
        /// Adjusts SubGrs only when both job bounds are 0 and the record state matches TaxSte or
        /// TaxSte is empty. Each deduction line of PayRcd is classified by its payded clctyp and
        /// wkrcmp flag: type 1 with flag 0 subtracts the amount, types 2 to 4 with a non-zero flag
        /// add it, and other types are ignored.
        /// </summary>
        private static void Vfy_Cmp_Ttl(Connection connection, decimal FstJob, decimal LstJob, string RcdSte, string TaxSte, decimal PayRcd, ref decimal SubGrs, decimal SubRcd, decimal EmpNum, ref int CpFnd, int[] CmpCde, decimal[] CdePay, decimal[] CdeSub, ref int empCompCode, ref int empCompCodeArrayPosition, decimal nonSubRcd)
        {
            string[] rowData = new string[3];
            try
            {
                string recordQuery;
                decimal workRcd;
                string WkrCmp;
                int wkrCmp, wkrCst;
                int compCode;
                int clcTyp;
                if ((FstJob == decimal.Zero) && (LstJob == decimal.Zero))
                {
                    if ((RcdSte == TaxSte) || (TaxSte == ""))
                    {
                        recordQuery = "tmcddd.clcnum,tmcddd.amount";

                        recordQuery = "Select " + recordQuery + " from tmcddd Where recnum = " + PayRcd.ToString();
                        var dataList = connection.ReadData(recordQuery, false, true).GetFieldData();

                        foreach (var item in dataList)
                        {
                            rowData = MBString.ConvertToStringArray(item);
                            workRcd = MBString.Str_Num_Val(rowData[1]);
                            WkrCmp = MiddleMan.GetField(connection, "payded", "clctyp,wkrcmp", workRcd.ToString(), "recnum");

                            clcTyp = (int)(MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref WkrCmp, "\t")));
                            wkrCmp = (int)(MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref WkrCmp, "\t")));
                            switch (clcTyp)
                            {
                                case 1:
                                    if (wkrCmp == 0)
                                    {
                                        SubGrs = SubGrs - MBString.Str_Num_Val(rowData[2]);
                                    }
                                    break;
                                case 2:
                                case 3:
                                case 4:
                                    if (wkrCmp != 0)
                                    {
                                        SubGrs = SubGrs + MBString.Str_Num_Val(rowData[2]);
                                    }
                                    break;
                            }
                        }
                        // The decimal built from 5 with scale 3 is 0.005. With SubGrs 1000, SubRcd
                        // 900 and nonSubRcd 50, the difference of 50 is added to the employee's
                        // default code in both CdePay and CdeSub.
                        if (Math.Abs(SubGrs - (SubRcd + nonSubRcd)) >= new decimal(5, 0, 0, false, 3))
                        {
                            wkrCst = (int)(MBString.Str_Num_Val(MiddleMan.GetField(connection, "employ", "wrkcmp", EmpNum.ToString(), "recnum")));

                            WkrCmp = MiddleMan.GetField(connection, "wkrcmp", "taxste", wkrCst.ToString(), "recnum");
                            // The employee's default code counts only when its tax state matches
                            // TaxSte or TaxSte is empty.
                            if (WkrCmp == TaxSte || TaxSte == "")
                            {
                                compCode = MBNumber.Sch_Num_Lng(0, CmpCde, wkrCst, CmpCde.GetUpperBound(0));
                                if (compCode > 0)
                                {
                                    CpFnd = -1;
                                    CdePay[compCode] = CdePay[compCode] + SubGrs - (SubRcd + nonSubRcd);
                                    CdeSub[compCode] = CdeSub[compCode] + SubGrs - (SubRcd + nonSubRcd);
                                    // The code and its slot are returned through the ref
                                    // parameters; they stay unchanged when no adjustment is made.
                                    empCompCode = wkrCst;
                                    empCompCodeArrayPosition = compCode;
                                }
                                else
                                {
                                    // A missing code here only records a warning and turns the
                                    // stoplight red, leaving the caller to stop.
                                    WarningManager.Instance().Add("Warning: Missing compensation code#" + wkrCst.ToString() + ". Enter this comp code and re-schedule report.");
                                    PrintingStopLight.IsRed = true;
                                }
                            }
                        }
                    }
                }
            }
            catch (CustomErrorException CEE)
            {
                Log.Exception(CEE, "", "");
                throw CEE;
            }
            catch (NoRecordsFoundException NRFEX)
            {
                Log.Exception(NRFEX, "", "");
                throw NRFEX;
            }
            catch (Exception ex)
            {
                Log.Exception(ex, "", "");
                throw new CustomErrorException("Error in Vfy_Cmp_Ttl. " + ex.Message);
            }
        }

        /// <summary>
        /// Uses a non-subject amount of zero and discards the returned code and slot.
        /// </summary>
        private static void Vfy_Cmp_Ttl(Connection connection, decimal FstJob, decimal LstJob, string RcdSte, string TaxSte, decimal PayRcd, ref decimal SubGrs, decimal SubRcd, decimal EmpNum, ref int CpFnd, int[] CmpCde, decimal[] CdePay, decimal[] CdeSub)
        {
            int compCode = 0;
            int compCodePosition = 0;
            Vfy_Cmp_Ttl(connection, FstJob, LstJob, RcdSte, TaxSte, PayRcd, ref SubGrs, SubRcd, EmpNum, ref CpFnd, CmpCde, CdePay, CdeSub, ref compCode, ref compCodePosition, decimal.Zero);
        }
    }
}
