/*
 * Prints a pay summary for each union, one report per union that the selection allows. All payded
 * record numbers are loaded first into a two-column table that collects each deduction's amount
 * for the current union. For each union, the payroll rows of its employees are grouped by employee
 * into lines of hours and gross pay, and the totals are kept. Then each of the union's payded rows
 * is printed with an amount: either the sum taken from tmcddd rows, or the union's hour totals
 * times the default rate. The report text, row counter and several GlobalValues fields are shared
 * across these steps, so their order matters.
 */
using System;
using System.Windows.Forms;
using ZalriRix.DataAccess;
using ZalriRix.PrintingUtilities;
using ZalriRix.ReportManager;
using ZalriRix.StringUtilities;
using static ZalriRix.NumberUtilities.MBNumber;
using static ZalriRix.ReportManager.StandardReports;

namespace ZalriRix.Reporting
{
    public partial class PayrollReports
    {
        /// <summary>
        /// RPT-05010721 Employee Group Summary of Pay
        /// </summary>
        public static void Rpt05010721(string[] RptLns)
        {
            // Variables declaration
            var b_Flds = new string[2 + 1];
            // Print cells for one report line, read from index 1 upward; index 0 is not used.
            string[] Bins = new string[10 + 1];
            string[] u_Flds = new string[0];
            // One-based list of every payded record number; slot 0 stays unused, and its upper
            // bound equals the number of deductions loaded.
            decimal[] EmpNum = new decimal[0];
            string strFlds = string.Empty;
            string strUsg = string.Empty;
            string strWhf = string.Empty;
            string strRpt = string.Empty;
            string strRec = string.Empty;
            // Running row position on the page; Rpt_Usg_Str and Rpt_Wid_Orp advance it by
            // reference.
            int strRow = 0;
            string strMno = string.Empty;
            string strSql = string.Empty;
            // Row count the header takes up, saved so that each union's report starts its row
            // counter at this value.
            int strTot = 0;
            string strWhr = string.Empty;
            decimal strUft = 0m;
            System.Text.StringBuilder strSwh = new System.Text.StringBuilder();
            strSwh.Append(string.Empty);
            // The next eight fields are union-level totals, reset for each union: employee hours
            // (LFH, LOH, LPH), gross pay (TOH), and the three deduction columns and their total
            // (UPH, UOH, UFH, FSc).
            decimal strLFH = 0m;
            decimal strLOH = 0m;
            decimal strLPH = 0m;
            decimal strUPH = 0m;
            decimal strUOH = 0m;
            decimal strUFH = 0m;
            decimal strFSc = 0m;
            decimal strTOH = 0m;
            decimal strRte = 0m;
            string strTmp = string.Empty;
            string strLst = string.Empty;
            string strFst = string.Empty;
            string strMid = string.Empty;
            string strSct = string.Empty;
            string strEmp = string.Empty;
            // Employee number of the next payroll row, compared against the current employee; -1
            // marks that the row list has ended.
            decimal strFlr = 0m;
            decimal strFHc = 0m;
            decimal strFOc = 0m;
            decimal strFPc = 0m;
            decimal strFRc = 0m;
            decimal strEmn = 0m;
            string strSs = string.Empty;
            string strLft = string.Empty;
            decimal strEmp2 = 0m;
            decimal strRwk = 0m;
            // Row found by SchDed; the code treats a positive value as the row index into
            // TmpTchArr and any other value as no match.
            int strUFC = 0;
            decimal strDrt = 0m;
            int strMth = 0;
            int Idx = 0;
            int nTotRecs = 0;

            try
            {
                // A single connection serves every query for every union and is disposed once all
                // unions are printed.
                using (var conn = DatabaseConnection.singleton.Database.CreateConnection())
                {
                    // Reads every payded record number, with no filter, so that any deduction seen
                    // later for any union has a slot to collect into.
                    strFlds = "payded.recnum";
                    strSql = $"Select {strFlds} from payded";
                    var dd_Flds = new string[1 + 1];
                    var rd = conn.ReadData(strSql);
                    var listOfData = rd.GetFieldData();
                    foreach (var sValue in listOfData)
                    {
                        // ConvertToStringArray puts the first selected field at index 1, so the
                        // recnum is read from dd_Flds[1].
                        dd_Flds = sValue.ConvertToStringArray(); // recnum
                        nTotRecs += 1;
                        // The array grows by one slot per row to keep it one-based; with 3 rows,
                        // EmpNum ends with length 4 and slots 1 to 3 filled.
                        Array.Resize(ref EmpNum, nTotRecs + 1);
                        EmpNum[nTotRecs] = MBString.Str_Num_Val(dd_Flds[1]);
                    }

                    // Rows 1 to nTotRecs line up with EmpNum. Column 0 holds the deduction's
                    // record number and column 1 the amount collected for the current union.
                    var TmpTchArr = new decimal[nTotRecs + 1, (1) + 1];
                    for (int tmpRow = 1, loopTo = EmpNum.GetUpperBound(0); tmpRow <= loopTo; tmpRow++)
                        TmpTchArr[tmpRow, 0] = EmpNum[tmpRow];

                    // Calculated header fields are resolved only when RepClc contains "[select",
                    // compared without regard to case. This must happen before RptHdr is copied
                    // below, or the unresolved header would be printed.
                    if (GlobalValues.RepClc != "" && GlobalValues.RepClc.ToLower().IndexOf("[select") > -1)
                    {
                        ReportUtilities.ReplaceReportHeaderCalculatedFields(conn);
                    }

                    strRpt = GlobalValues.RptHdr;
                    strRec = GlobalValues.RptHdr;
                    // Uses up a copy of the header one piece at a time and adds the numeric parts
                    // taken at tabs into strRow, so the loop ends with the number of rows the
                    // header takes.
                    while (strRec.Length > 0)
                    {
                        strRow = (int)(strRow + MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref strRec, "\t")));
                        strMno = MBString.Str_Nxt_Str(2, ref strRec, GlobalValues.CrtLnf);
                    }

                    strTot = strRow;

                    // Builds the user's selection on payuni.recnum so that only the chosen unions
                    // are listed, in recnum order.
                    ReportUtilities.Rpt_Whr_Rpt(conn, "payuni.recnum", ref strWhr);
                    var UniSql = ReportUtilities.BuildNewQuery("Select payuni.recnum From PayUni", strWhr, " Order By payuni.recnum");

                    strFlds = "payded.recnum,payuni.recnum,payuni.uninme,payrec.recnum,payrec.empnum,payrec.reghrs,payrec.ovthrs,payrec.prmhrs,employ.uninum,payrec.regpay,payrec.ovtpay,payrec.prmpay";
                    strFlds += ",employ.lstnme,employ.fstnme,employ.midini,employ.socsec";
                    strFlds += ",tmcddd.clcnum,tmcddd.amount,payded.recnum,payded.clctyp,payded.recnum,payded.clcnme,payded.clcmth,payded.dftrte";
                    strUsg = Rpt_Fld_Clc();
                    strWhf = Rpt_Whr_Fld();
                    strFlds = strFlds + strUsg + strWhf;
                    // Rpt_Chk_Scr gets the full field list, including usage and where fields, by
                    // reference; a return of -1 stops the report and sets the stop light to red.
                    if (Rpt_Chk_Scr(ref strFlds) == -1)
                    {
                        PrintingStopLight.IsRed = true;
                        return;
                    }

                    // The out parameter gets back the SQL that was actually run, and its comma
                    // count below gives the size of the union field array.
                    var rd2 = conn.ReadData(UniSql, false, out strSql, false, false);
                    var listOfData2 = rd2.GetFieldData();

                    nTotRecs = listOfData2.Count;
                    Idx = MBString.Str_Ins_Cnt(strSql, ",") + 1;
                    u_Flds = new string[Idx + 1];
                    // When no union matches, the stop light is set to red and
                    // NoRecordsFoundException is thrown; the catch below logs it and throws it
                    // again.
                    if (nTotRecs == 0)
                    {
                        PrintingStopLight.IsRed = true;
                        throw new NoRecordsFoundException();
                    }
                    foreach (var sValue1 in listOfData2)
                    {
                        u_Flds = sValue1.ConvertToStringArray();
                        // DoEvents lets the form handle input during the long loop, so a cancel
                        // that turns the stop light red is seen here, and the method returns
                        // before the next union is printed.
                        Application.DoEvents();
                        if (PrintingStopLight.IsRed)
                        {
                            return;
                        }

                        // Clears the collected deduction amounts so that each union's deduction
                        // lines show only its own employees' amounts.
                        for (int i = 1, loopTo1 = EmpNum.GetUpperBound(0); i <= loopTo1; i++)
                            TmpTchArr[i, 1] = 0;

                        // Each union starts fresh report text from the header, with the row
                        // counter just past the header rows.
                        strRpt = GlobalValues.RptHdr;
                        strRow = strTot;
                        strUft = MBString.Str_Num_Val(u_Flds[1]);
                        // The selection caption is the union name, a space, then the current
                        // RepSel. Since RepSel is written back below, each new union's name is put
                        // in front of the text left by the previous one.
                        strSwh = new System.Text.StringBuilder(MiddleMan.GetField(conn, "payuni", "uninme", strUft.ToString(), "recnum") + " ");
                        ReportUtilities.Rpt_Whr_Rpt(conn, "payuni.recnum,employ.paypst,payrec.payprd,payrec.chkdte", ref strWhr);
                        strSwh.Append(GlobalValues.RepSel);
                        strFlds = "payrec.recnum,payrec.empnum,payrec.reghrs,payrec.ovthrs,payrec.prmhrs,payrec.regpay,payrec.ovtpay,payrec.prmpay";
                        // Only payroll rows with a status below 4 for employees in this union are
                        // read; the union number is placed directly into the SQL text.
                        strSql = "Select " + strFlds + " From payrec,employ,payrec Inner Join employ On payrec.empnum = employ.recnum Where (PayRec.Status < 4) And Employ.UniNum = " + strUft;
                        ReportUtilities.Rpt_Whr_Rpt(conn, "employ.paypst,payrec.payprd,payrec.chkdte", ref strWhr);
                        GlobalValues.RepSel = strSwh.ToString();
                        if (strWhr != "")
                        {
                            strSql = $"{strSql} And {strWhr}";
                        }

                        // Sorting by name keeps each employee's payroll rows next to each other,
                        // which the grouping loop below depends on.
                        strSql += " Order By Employ.LstNme, Employ.FstNme, Employ.MidIni";
                        dd_Flds = new string[8 + 1];
                        var rd3 = conn.ReadData(strSql);
                        var listOfData3 = rd3.GetFieldData();
                        strLFH = 0;
                        strLOH = 0;
                        strLPH = 0;
                        strUPH = 0;
                        strUOH = 0;
                        strUFH = 0;
                        strFSc = 0;
                        strTOH = 0;
                        var i2 = 0;

                        while (i2 < listOfData3.Count)
                        {
                            dd_Flds = listOfData3[i2].ConvertToStringArray();
                            strRte = MBString.Str_Num_Val(dd_Flds[2]);
                            // GetField returns last name, first name, middle initial and social
                            // security number separated by tabs, and each Str_Nxt_Str call removes
                            // the next one from strTmp.
                            strTmp = MiddleMan.GetField(conn, "employ", "lstnme,fstnme,midini,socsec", strRte.ToString(), "recnum");
                            strLst = MBString.Str_Nxt_Str(1, ref strTmp, "\t");
                            strFst = MBString.Str_Nxt_Str(1, ref strTmp, "\t");
                            strMid = MBString.Str_Nxt_Str(1, ref strTmp, "\t");
                            strSct = MBString.Str_Nxt_Str(1, ref strTmp, "\t");
                            // Builds the printed name, for example "Smith, Ann B", with only the
                            // last name trimmed.
                            strEmp = $"{strLst.Trim()}, {strFst} {strMid}";
                            strFlr = strRte;
                            strFHc = 0;
                            strFOc = 0;
                            strFPc = 0;
                            strFRc = 0;
                            // Adds up all adjacent payroll rows with the same employee number. The
                            // outer index i2 is advanced inside this loop, so the outer while
                            // never sees the same row twice.
                            while (strFlr == strRte)
                            {
                                strEmn = MBString.Str_Num_Val(dd_Flds[1]);
                                strSs = "tmcddd.clcnum,tmcddd.amount";
                                // Reads the tmcddd rows keyed by this payroll record's recnum;
                                // each row gives a calculation number and an amount.
                                strLft = $"Select {strSs} from tmcddd Where recnum = {strEmn}";
                                b_Flds = new string[2 + 1];
                                bool flag = true;
                                var rd4 = conn.ReadData(strLft, false, flag);
                                var listOfData4 = rd4.GetFieldData();
                                strEmp2 = 0;
                                foreach (var sValue2 in listOfData4)
                                {
                                    b_Flds = sValue2.ConvertToStringArray();
                                    strRwk = MBString.Str_Num_Val(b_Flds[1]);
                                    // SchDed runs again only when the calculation number changes
                                    // from the previous row. strEmp2 is reset to 0 for each
                                    // payroll record, so the first row is always looked up unless
                                    // its number is 0.
                                    if (strRwk != strEmp2)
                                        SchDed(ref strUFC, TmpTchArr, strRwk);

                                    if (strUFC > 0)
                                    {
                                        // Amounts are added to the deduction's slot whether or not
                                        // the employee's line is printed later, so the deduction
                                        // totals can include employees whose hours are all zero.
                                        TmpTchArr[strUFC, 1] += MBString.Str_Num_Val(b_Flds[2]);
                                    }

                                    strEmp2 = strRwk;
                                }

                                strFHc = strFHc + MBString.Str_Num_Val(dd_Flds[3]);
                                strFOc = strFOc + MBString.Str_Num_Val(dd_Flds[4]);
                                strFPc = strFPc + MBString.Str_Num_Val(dd_Flds[5]);
                                // strFRc is gross pay, the sum of regular, overtime and premium
                                // pay over all of the employee's rows; for example, 400 + 60 + 0
                                // across one row gives 460.
                                strFRc = strFRc + MBString.Str_Num_Val(dd_Flds[6]) + MBString.Str_Num_Val(dd_Flds[7]) + MBString.Str_Num_Val(dd_Flds[8]);
                                i2 += 1;
                                // Reads one row ahead. At the end of the list the sentinel -1
                                // stops the grouping loop, and otherwise the next row's employee
                                // number decides whether that row belongs to the same employee.
                                if (i2 == listOfData3.Count)
                                {
                                    strFlr = -1m;
                                }
                                else
                                {
                                    dd_Flds = listOfData3[i2].ConvertToStringArray();
                                    strFlr = MBString.Str_Num_Val(dd_Flds[2]);
                                }
                            }

                            // An employee is printed and counted in the union totals only when at
                            // least one of the summed hour kinds is positive; pay on rows with no
                            // hours is then left out of the gross total.
                            if (strFHc > 0m || strFOc > 0m || strFPc > 0m)
                            {
                                Bins[1] = strEmp;
                                // When RptCk1 is 1 and the number is longer than 3 characters, all
                                // but the end is masked: for example "123456789" becomes
                                // "XXX-XX-6789", or "XXX-XXX-789" in the Canadian version. Both
                                // sides of the & are always evaluated.
                                if (GlobalValues.RptCk1 == 1 & strSct.Length > 3)
                                {
                                    if (GlobalValues.IsCanadaVersion == true)
                                        strSct = $"XXX-XXX-{strSct.Substring(strSct.Length - 3)}";
                                    else
                                        strSct = $"XXX-XX-{strSct.Substring(strSct.Length - 4)}";
                                }

                                Bins[2] = strSct;
                                Bins[3] = MBString.Str_Fmt_Num(strFHc);
                                Bins[4] = MBString.Str_Fmt_Num(strFOc);
                                Bins[5] = MBString.Str_Fmt_Num(strFPc);
                                Bins[6] = MBString.Str_Fmt_Num(strFHc + strFOc + strFPc);
                                Bins[7] = MBString.Str_Fmt_Num(strFRc);
                                // Formula for the totals column: the sum of the three hour fields,
                                // built with the separator characters from GlobalValues.
                                strUsg = $"payrec*totals{GlobalValues.CHR164}{GlobalValues.CHR167}payrec.reghrs{GlobalValues.CHR167}+{GlobalValues.CHR167}payrec.ovthrs{GlobalValues.CHR167}+{GlobalValues.CHR167}payrec.prmhrs{GlobalValues.CHR167}";
                                ReportUtilities.Rpt_Usg_Str(conn, "employ*empnme,employ.socsec,payrec.reghrs,payrec.ovthrs,payrec.prmhrs,payrec*totals,payrec*grspay", RptLns[1], Bins, ref strRpt, ref strRow, ref GlobalValues.RptHdr, "payrec.reghrs,payrec.ovthrs,payrec.prmhrs,payrec*totals", strUsg);
                                strLFH += strFHc;
                                strLOH += strFOc;
                                strLPH += strFPc;
                                strTOH += strFRc;
                            }
                        }

                        ReportUtilities.Rpt_Wid_Orp(conn, "2,3", RptLns, GlobalValues.RptHdr, ref strRpt, ref strRow);
                        ReportUtilities.Rpt_Usg_Str(conn, "", RptLns[2], Bins, ref strRpt, ref strRow, ref GlobalValues.RptHdr);
                        // Bins is reused for the totals line. Only slots 1 to 5 are overwritten
                        // here, and slots 6 and 7 still hold the last employee's values.
                        Bins[1] = MBString.Str_Fmt_Num(strLFH);
                        Bins[2] = MBString.Str_Fmt_Num(strLOH);
                        Bins[3] = MBString.Str_Fmt_Num(strLPH);
                        Bins[4] = MBString.Str_Fmt_Num(strLFH + strLOH + strLPH);
                        Bins[5] = MBString.Str_Fmt_Num(strTOH);
                        ReportUtilities.Rpt_Usg_Str(conn, "payrec*regttl,payrec*ovtttl,payrec*prmttl,payrec*ttlhrs,payrec*grspay", RptLns[3], Bins, ref strRpt, ref strRow, ref GlobalValues.RptHdr, PageObject.eRowType.PageTotal);
                        ReportUtilities.Rpt_Usg_Str(conn, "", RptLns[4], Bins, ref strRpt, ref strRow, ref GlobalValues.RptHdr);
                        ReportUtilities.Rpt_Wid_Orp(conn, "5,6,7", RptLns, GlobalValues.RptHdr, ref strRpt, ref strRow);
                        ReportUtilities.Rpt_Usg_Str(conn, "", RptLns[5], Bins, ref strRpt, ref strRow, ref GlobalValues.RptHdr, PageObject.eRowType.Header);
                        ReportUtilities.Rpt_Usg_Str(conn, "", RptLns[6], Bins, ref strRpt, ref strRow, ref GlobalValues.RptHdr);

                        // Next come the deduction lines: every payded row for this union in record
                        // order, with its name, method code and default rate.
                        strFlds = "payded.recnum,payded.clcnme,payded.clcmth,payded.dftrte";
                        strSql = "Select " + strFlds + " From PayDed Where UniNum = " + strUft + " Order By RecNum";
                        dd_Flds = new string[4 + 1];
                        var rd5 = conn.ReadData(strSql);
                        var listOfData5 = rd5.GetFieldData();
                        foreach (var sValue5 in listOfData5)
                        {
                            dd_Flds = sValue5.ConvertToStringArray();
                            Bins[1] = dd_Flds[2];
                            strRwk = MBString.Str_Num_Val(dd_Flds[1]);
                            strDrt = MBString.Str_Num_Val(dd_Flds[4]);
                            // The method code selects how the deduction amount is found: from the
                            // amounts collected in TmpTchArr, or from the union's hour totals
                            // times the default rate.
                            strMth = (int)MBString.Str_Num_Val(dd_Flds[3]);
                            strUsg = $"payrec*totals{GlobalValues.CHR164}{GlobalValues.CHR167}payrec*regamt{GlobalValues.CHR167}+{GlobalValues.CHR167}payrec*ovtamt{GlobalValues.CHR167}+{GlobalValues.CHR167}payrec*prmamt{GlobalValues.CHR167}";
                            strSs = "";
                            switch (strMth)
                            {
                                // These method codes, like 3, 10, 11, 17 and 18 below, differ only
                                // in the type label and rate shown; the amount is the total
                                // collected for this deduction, or blank when SchDed finds no row.
                                case 1:
                                case 2:
                                case 4:
                                case 5:
                                case 6:
                                case 7:
                                    Bins[2] = "%";
                                    Bins[3] = dd_Flds[4];
                                    Bins[4] = "";
                                    Bins[5] = "";
                                    Bins[6] = "";
                                    SchDed(ref strUFC, TmpTchArr, strRwk);
                                    if (strUFC > 0)
                                    {
                                        Bins[7] = MBString.Str_Fmt_Num(TmpTchArr[strUFC, 1]);
                                    }
                                    else
                                    {
                                        Bins[7] = "";
                                    }

                                    break;
                                case 3:
                                    Bins[2] = "%";
                                    Bins[3] = dd_Flds[4];
                                    Bins[4] = "";
                                    Bins[5] = "";
                                    Bins[6] = "";
                                    SchDed(ref strUFC, TmpTchArr, strRwk);
                                    if (strUFC > 0)
                                    {
                                        Bins[7] = MBString.Str_Fmt_Num(TmpTchArr[strUFC, 1]);
                                    }
                                    else
                                    {
                                        Bins[7] = "";
                                    }

                                    break;
                                // Regular, overtime and premium hours are each multiplied by the
                                // rate and passed to Rnd_Num with 2 before being summed, so the
                                // total is the sum of the rounded parts.
                                case 8:
                                case 19:
                                    Bins[2] = "Hour";
                                    Bins[3] = dd_Flds[4];
                                    Bins[4] = MBString.Str_Fmt_Num(Rnd_Num(strLFH * strDrt, 2));
                                    Bins[5] = MBString.Str_Fmt_Num(Rnd_Num(strLOH * strDrt, 2));
                                    Bins[6] = MBString.Str_Fmt_Num(Rnd_Num(strLPH * strDrt, 2));
                                    Bins[7] = MBString.Str_Fmt_Num(MBString.Str_Num_Val(Bins[4]) + MBString.Str_Num_Val(Bins[5]) + MBString.Str_Num_Val(Bins[6]));
                                    strSs = strUsg;
                                    break;
                                // Only regular hours count here, and the totals formula in strSs
                                // uses only the regular amount column.
                                case 9:
                                    Bins[2] = "RegHr";
                                    Bins[3] = dd_Flds[4];
                                    Bins[4] = MBString.Str_Fmt_Num(Rnd_Num(strLFH * strDrt, 2));
                                    Bins[5] = "";
                                    Bins[6] = "";
                                    Bins[7] = Bins[4];
                                    strSs = $"payrec*totals{GlobalValues.CHR164}{GlobalValues.CHR167}payrec*regamt{GlobalValues.CHR167}";
                                    break;
                                case 10:
                                    Bins[2] = "";
                                    Bins[3] = dd_Flds[4];
                                    Bins[4] = "";
                                    Bins[5] = "";
                                    Bins[6] = "";
                                    SchDed(ref strUFC, TmpTchArr, strRwk);
                                    if (strUFC > 0)
                                    {
                                        Bins[7] = MBString.Str_Fmt_Num(TmpTchArr[strUFC, 1]);
                                    }
                                    else
                                    {
                                        Bins[7] = "";
                                    }

                                    break;
                                case 11:
                                    Bins[2] = "Prd";
                                    Bins[3] = dd_Flds[4];
                                    Bins[4] = "";
                                    Bins[5] = "";
                                    Bins[6] = "";
                                    SchDed(ref strUFC, TmpTchArr, strRwk);
                                    if (strUFC > 0)
                                    {
                                        Bins[7] = MBString.Str_Fmt_Num(TmpTchArr[strUFC, 1]);
                                    }
                                    else
                                    {
                                        Bins[7] = "";
                                    }

                                    break;
                                // Regular hours count as zero and the other two are multiplied by
                                // the rate; for example, 10 overtime hours at 2.00 give 20.00.
                                case 12:
                                    Bins[2] = "Hour";
                                    Bins[3] = dd_Flds[4];
                                    Bins[4] = "0";
                                    Bins[5] = MBString.Str_Fmt_Num(Rnd_Num(strLOH * strDrt, 2));
                                    Bins[6] = MBString.Str_Fmt_Num(Rnd_Num(strLPH * strDrt, 2));
                                    Bins[7] = MBString.Str_Fmt_Num(MBString.Str_Num_Val(Bins[4]) + MBString.Str_Num_Val(Bins[5]) + MBString.Str_Num_Val(Bins[6]));
                                    strSs = strUsg;
                                    break;
                                // Multiplies overtime by 1.5 and premium by 2. For example, with
                                // 10 overtime hours, 4 premium hours and a rate of 2.00: 1.5 × 10
                                // × 2 = 30.00, then 2 × 4 × 2 = 16.00, and the total is 0 + 30 +
                                // 16 = 46.00.
                                case 13:
                                    Bins[2] = "Hour";
                                    Bins[3] = dd_Flds[4];
                                    Bins[4] = "0";
                                    Bins[5] = MBString.Str_Fmt_Num(Rnd_Num(1.5m * strLOH * strDrt, 2));
                                    Bins[6] = MBString.Str_Fmt_Num(Rnd_Num(2m * strLPH * strDrt, 2));
                                    Bins[7] = MBString.Str_Fmt_Num(MBString.Str_Num_Val(Bins[4]) + MBString.Str_Num_Val(Bins[5]) + MBString.Str_Num_Val(Bins[6]));
                                    strSs = strUsg;
                                    break;
                                // Cases 14 to 16 use the same pattern with different factors:
                                // regular hours at 1×, and overtime and premium at 1.5×/1.5×,
                                // 1.5×/2× or 2×/2×.
                                case 14:
                                    Bins[2] = "Hour";
                                    Bins[3] = dd_Flds[4];
                                    Bins[4] = MBString.Str_Fmt_Num(Rnd_Num(strLFH * strDrt, 2));
                                    Bins[5] = MBString.Str_Fmt_Num(Rnd_Num(1.5m * strLOH * strDrt, 2));
                                    Bins[6] = MBString.Str_Fmt_Num(Rnd_Num(1.5m * strLPH * strDrt, 2));
                                    Bins[7] = MBString.Str_Fmt_Num(MBString.Str_Num_Val(Bins[4]) + MBString.Str_Num_Val(Bins[5]) + MBString.Str_Num_Val(Bins[6]));
                                    strSs = strUsg;
                                    break;
                                case 15:
                                    Bins[2] = "Hour";
                                    Bins[3] = dd_Flds[4];
                                    Bins[4] = MBString.Str_Fmt_Num(Rnd_Num(strLFH * strDrt, 2));
                                    Bins[5] = MBString.Str_Fmt_Num(Rnd_Num(1.5m * strLOH * strDrt, 2));
                                    Bins[6] = MBString.Str_Fmt_Num(Rnd_Num(2m * strLPH * strDrt, 2));
                                    Bins[7] = MBString.Str_Fmt_Num(MBString.Str_Num_Val(Bins[4]) + MBString.Str_Num_Val(Bins[5]) + MBString.Str_Num_Val(Bins[6]));
                                    strSs = strUsg;
                                    break;
                                case 16:
                                    Bins[2] = "Hour";
                                    Bins[3] = dd_Flds[4];
                                    Bins[4] = MBString.Str_Fmt_Num(Rnd_Num(strLFH * strDrt, 2));
                                    Bins[5] = MBString.Str_Fmt_Num(Rnd_Num(2m * strLOH * strDrt, 2));
                                    Bins[6] = MBString.Str_Fmt_Num(Rnd_Num(2m * strLPH * strDrt, 2));
                                    Bins[7] = MBString.Str_Fmt_Num(MBString.Str_Num_Val(Bins[4]) + MBString.Str_Num_Val(Bins[5]) + MBString.Str_Num_Val(Bins[6]));
                                    strSs = strUsg;
                                    break;
                                case 17:
                                    Bins[2] = "Table";
                                    Bins[3] = "";
                                    Bins[4] = "";
                                    Bins[5] = "";
                                    Bins[6] = "";
                                    SchDed(ref strUFC, TmpTchArr, strRwk);
                                    if (strUFC > 0)
                                    {
                                        Bins[7] = MBString.Str_Fmt_Num(TmpTchArr[strUFC, 1]);
                                    }
                                    else
                                    {
                                        Bins[7] = "";
                                    }

                                    break;
                                case 18:
                                    Bins[2] = "None";
                                    Bins[3] = "";
                                    Bins[4] = "";
                                    Bins[5] = "";
                                    Bins[6] = "";
                                    SchDed(ref strUFC, TmpTchArr, strRwk);
                                    if (strUFC > 0)
                                    {
                                        Bins[7] = MBString.Str_Fmt_Num(TmpTchArr[strUFC, 1]);
                                    }
                                    else
                                    {
                                        Bins[7] = "";
                                    }

                                    break;
                            }

                            // The union's deduction totals add up the printed cells read back as
                            // numbers, so each total matches the rounded figures on the page.
                            strUPH += MBString.Str_Num_Val(Bins[4]);
                            strUOH += MBString.Str_Num_Val(Bins[5]);
                            strUFH += MBString.Str_Num_Val(Bins[6]);
                            strFSc += MBString.Str_Num_Val(Bins[7]);
                            // strSs supplies the totals formula only for the rate-based methods;
                            // the others pass an empty string.
                            ReportUtilities.Rpt_Usg_Str(conn, "payrec*clcnme,payrec*clctyp,payrec*payrte,payrec*regamt,payrec*ovtamt,payrec*prmamt,payrec*totals", RptLns[7], Bins, ref strRpt, ref strRow, ref GlobalValues.RptHdr, "payrec*regamt,payrec*ovtamt,payrec*prmamt,payrec*totals", strSs);
                        }

                        ReportUtilities.Rpt_Wid_Orp(conn, "8,9", RptLns, GlobalValues.RptHdr, ref strRpt, ref strRow);
                        ReportUtilities.Rpt_Usg_Str(conn, "", RptLns[8], Bins, ref strRpt, ref strRow, ref GlobalValues.RptHdr);
                        Bins[1] = MBString.Str_Fmt_Num(strUPH);
                        Bins[2] = MBString.Str_Fmt_Num(strUOH);
                        Bins[3] = MBString.Str_Fmt_Num(strUFH);
                        Bins[4] = MBString.Str_Fmt_Num(strFSc);
                        // Prints the union's deduction totals as a Totals row, and Rpt_End_Rpt
                        // then completes this union's report before the next union starts.
                        ReportUtilities.Rpt_Usg_Str(conn, "payrec*regttl,payrec*ovtttl,payrec*prmttl,payrec*ttlamt", RptLns[9], Bins, ref strRpt, ref strRow, ref GlobalValues.RptHdr, PageObject.eRowType.Totals);
                        ReportUtilities.Rpt_End_Rpt(conn, ref strRpt);
                        // Gives u_Flds a fresh array of the same size before the next union row
                        // replaces it.
                        u_Flds = new string[u_Flds.GetUpperBound(0) + 1];
                    }
                }
            }
            catch (CustomErrorException ex)
            {
                // Custom and no-records exceptions are logged and thrown again unchanged.
                Sage.Diagnostics.Log.Exception(ex, "", "");
                throw ex;
            }
            catch (NoRecordsFoundException ex)
            {
                Sage.Diagnostics.Log.Exception(ex, "", "");
                throw ex;
            }
            catch (Exception ex)
            {
                // Any other failure is logged and wrapped in a CustomErrorException, with the
                // method name placed before the original message.
                Sage.Diagnostics.Log.Exception(ex, "", "");
                throw new CustomErrorException($"Error in Rpt05010721. {ex.Message}");
            }
        }

    }
}
