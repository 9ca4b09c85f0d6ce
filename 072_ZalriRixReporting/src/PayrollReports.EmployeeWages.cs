/*
 * Builds an employee wage report for the chosen periods and state or province, along with helpers
 * that print certified-payroll detail rows and add a deduction amount into benefit rate buckets.
 * Rpt05010431 builds an employee query from the report selections, or in drill-down from the
 * parsed drill-down where clause, and runs it into a query file. For each employee row it calls
 * Ste_Wge, which writes that employee's check lines to a temp file and returns amounts through ref
 * arguments. An employee with any nonzero shown amount gets a header row, one detail row per
 * temp-file line and a total row, and those amounts feed the grand totals printed at the end
 * unless the user stops the run. Certified_PrtLns prints rows of an already open query file for as
 * long as the pay record and job stay the same. Ben_Rte_Add_Ebn adds one deduction amount to the
 * vacation, pension, health or other rate, chosen by the deduction's benefit type.
 */
using System;
using System.Windows.Forms;
using ZalriRix.ReportManager;
using ZalriRix.DB;
using ZalriRix.FileUtilities;
using ZalriRix.PrintingUtilities;
using ZalriRix.StringUtilities;
using ZalriRix.DateUtilities;
using ZalriRix.NumberUtilities;

namespace ZalriRix.Reporting
{
    public partial class PayrollReports
    {
        /// <summary>
        /// RptLns[1] is the employee header layout, [2] each check line, [3] and [4] the employee
        /// total, and [5] and [6] the grand total, so the array needs at least seven slots.
        /// isQuebec selects the wider Canada layout with Cpp and Ppi columns, and outside
        /// drill-down it is what allows QC as the province. Known failures turn PrintingStopLight
        /// red before throwing.
        /// </summary>
        public static void Rpt05010431(string[] RptLns, ZalriRix.DrillDown.Controller Controller, bool isQuebec)
        {
            // Grand totals, summed only over employees that get printed.
            decimal GroTtl = 0, IncTtl = 0, EmpSuiTtl = 0, EmrSuiTtl = 0, EmpSdiTtl = 0,
                    EmpEitTtl = 0, EmrEitTtl = 0, EmpPpiTtl = 0, EmrPpiTtl = 0, EmpCppTtl = 0, EmrCppTtl = 0;
            // Per-employee amounts that Ste_Wge fills through ref; this method does not reset them
            // between employees.
            decimal Gro = 0, Inc = 0, EmpSui = 0, EmrSui = 0, EmpSdi = 0,
                    EmpEit = 0, EmrEit = 0, EmpPpi = 0, EmrPpi = 0, EmpCpp = 0, EmrCpp = 0;
            string GenBuf = string.Empty;
            int XRec = 0;
            decimal XBas = 0, XRte = 0, XFct = 0, Ste = 0, Stg = 0, RcdFee = 0;
            int XRp1 = 0, XRp2 = 0, XRp3 = 0;
            string XRt1 = string.Empty, XDlr = string.Empty, XCnt = string.Empty;
            string TmpFil = string.Empty;
            decimal XPnc = 0;
            int XSta = 0;
            int SelFilNum = 0;
            int SelFldCnt = 0;
            int QryNum = 0;
            string XFil = string.Empty;
            string XSel = string.Empty;
            int Stp = 0;
            int QtrNum = 0;
            string OrpHdr = string.Empty;
            string Rle = string.Empty;
            string AdvQryFld = string.Empty;
            string AddtlFld = string.Empty;
            string AddtlWhr = string.Empty;
            string QryFld = string.Empty;
            string saveDataField1 = string.Empty, saveDataField2 = string.Empty;
            string saveRepSel = string.Empty;
            string empWhrQry = string.Empty;
            string XPrd = string.Empty;
            string XDte = string.Empty;
            string XPrp = string.Empty;
            string XPlp = string.Empty;
            string Fse = string.Empty;
            // Column texts handed to Rpt_Usg_Str; slot 0 is unused and slots 1 to 11 are filled by
            // the widest line, the Canada check line.
            string[] St = new string[12];
            string BotTxt = string.Empty;
            int TxtHgt = 0;

            try
            {
                // Kept in the class field and passed to CodedReportMiracleWorker for every row, so
                // it must be set before anything prints.
                mController = Controller;

                // qry
                QryFld = "employ.recnum,employ.lstnme,employ.fstnme,employ.midini,employ.socsec";
                // Only the base query; the where and order-by parts are appended in the branches
                // below.
                GlobalValues.RptSql = "Select " + QryFld + " From employ";

                // Check to see if drill down in effect.
                if (!ZalriRix.DrillDown.DDManager.IsDrillDownInEffect())
                {
                    // Both data fields are pointed at employ.recnum so Rpt_Whr_Rpt builds an
                    // employee filter, and they are put back after the report, again only when not
                    // in drill-down.
                    saveDataField1 = ReportObjects.DataField1[1];
                    saveDataField2 = ReportObjects.DataField2[1];
                    ReportObjects.DataField1[1] = "employ.recnum";
                    ReportObjects.DataField2[1] = "employ.recnum";
                    // RepSel is saved and restored around Rpt_Whr_Rpt so the shared selection text
                    // is left as it was.
                    saveRepSel = GlobalValues.RepSel;

                    ReportUtilities.Rpt_Whr_Rpt("employ.recnum", ref empWhrQry);
                    GlobalValues.RepSel = saveRepSel;

                    if (empWhrQry != "")
                        GlobalValues.RptSql = GlobalValues.RptSql + " Where " + empWhrQry;
                    // Any RptCk1 value other than 1 falls through to the employee-number sort.
                    if (GlobalValues.RptCk1 == 1) // Sort by employee name
                        GlobalValues.RptSql += " Order By employ.lstnme, employ.fstnme";
                    else // Sort by Employee Number
                        GlobalValues.RptSql += " Order By recnum";

                    // Outside drill-down these five values come from the selection grid; in
                    // drill-down they come from the where clause or the stored class fields
                    // instead.
                    XPrd = ReportObjects.Selection1[2].Trim();
                    XDte = ReportObjects.Selection2[2].Trim();
                    XPrp = ReportObjects.Selection1[3].Trim();
                    XPlp = ReportObjects.Selection2[3].Trim();
                    Fse = ReportObjects.Selection1[4].Trim();

                    // check entries
                    if (GlobalValues.IsCanadaVersion)
                    {
                        if (Fse.Length == 0)
                        {
                            PrintingStopLight.IsRed = true;
                            throw new CustomErrorException("Missing required entry for Province.");
                        }
                        else
                        {
                            if (!isQuebec && Fse == "QC")
                            {
                                PrintingStopLight.IsRed = true;
                                throw new CustomErrorException("Province selection must be a province other than Quebec.");
                            }
                        }
                    }
                }
                else
                {
                    string empRecDD = "", empDD = "", stpQtrDD = "", stpDD = "";

                    string repWhr = GlobalValues.RepWhr;

                    // IndexOf plus 1 turns not-found into 0. The key is 15 characters, so with the
                    // 1-based index the substring skips the key and one more character:
                    // "employ.recnum = 42" at the start gives Substring(16), which is "42".
                    int empDDNdx = repWhr.ToLower().IndexOf("employ.recnum =") + 1;
                    if (empDDNdx > 0)
                    {
                        empRecDD = repWhr.Substring(empDDNdx + 15);
                        object empRec = MBString.Str_Num_Val(empRecDD);
                        // The filter is rebuilt from the parsed number rather than copied from
                        // RepWhr.
                        empDD = " Where employ.recnum = " + Convert.ToString(empRec);
                    }
                    // Same 15-character offset as above. QtrNum is set only here; otherwise it
                    // stays 0 when passed to Ste_Wge.
                    int qtrDDNdx = repWhr.ToLower().IndexOf("payrec.qtrnum =") + 1;
                    if (qtrDDNdx > 0)
                    {
                        stpQtrDD = repWhr.Substring(qtrDDNdx + 15);
                        QtrNum = int.Parse(MBString.Str_Num_Val(stpQtrDD).ToString());

                        // The province is looked for only when a quarter was found. The key
                        // "payrec.empste = '" is 17 characters, so index plus 16 starts just after
                        // the opening quote.
                        int stpDDNdx = repWhr.ToLower().IndexOf("payrec.empste = '") + 1;
                        if (stpDDNdx > 0)
                        {
                            stpDD = repWhr.Substring(stpDDNdx + 16);
                            stpDD = stpDD.Trim();
                            Fse = MBString.Str_Nxt_Str(1, ref stpDD, " ");
                        }
                    }
                    else
                    {
                        // With no quarter in the drill-down clause, the selections come from the
                        // class fields. With a quarter, XPrd, XDte, XPrp and XPlp stay empty.
                        XPrd = mFirstPeriod;
                        XDte = mLastPeriod;
                        XPrp = mFirstDate;
                        XPlp = mLastDate;
                        Fse = mTaxState;
                    }

                    // Drill-down always sorts by employee number; empDD is empty when no employee
                    // key was found.
                    GlobalValues.RptSql = GlobalValues.RptSql + empDD + " Order By recnum";
                }

                // Choose necessary fields for use in the selection fields string.
                AdvQryFld = QryFld;
                // AdvQryFld lists every field the report touches so Rpt_Chk_Scr can check it; the
                // query actually run below is RptSql, not this list.
                AdvQryFld += ",payrec.recnum,payrec.grspay,payrec.taxste,payrec.payprd,payrec.chkdte,payrec.chknum,payrec.qtrnum,payrec.strprd,tmcddd.clcnum,tmcddd.amount,tmcddd.stewge,tmcddd.stegrs";
                AdvQryFld += ",payded.taxtyp,payded.clctyp,payded.stetax,payded.steunp,payded.stedsb,payded.taxste";

                AddtlFld = StandardReports.Rpt_Fld_Clc();
                AddtlWhr = StandardReports.Rpt_Whr_Fld();

                AdvQryFld = AdvQryFld + AddtlFld + AddtlWhr;

                // A -1 result sets the stop light and prints nothing, without throwing.
                if (StandardReports.Rpt_Chk_Scr(ref AdvQryFld) == -1) // Return to the select fields dialog.
                {
                    PrintingStopLight.IsRed = true;
                }
                else
                {
                    // The header label follows RptCk3, the same flag whose value of 1 is passed to
                    // Ste_Wge as its last argument.
                    if (GlobalValues.IsCanadaVersion)
                    {
                        if (GlobalValues.RptCk3 == 0)
                            GlobalValues.RptHdr = GlobalValues.RptHdr.Replace("Taxable Gross", "Total Gross");
                        else
                            GlobalValues.RptHdr = GlobalValues.RptHdr.Replace("Total Gross", "Taxable Gross");
                    }

                    // OrpHdr starts as a copy of the header and is threaded by ref through every
                    // layout call.
                    OrpHdr = GlobalValues.RptHdr;
                    Rle = GlobalValues.RptHdr;
                    // Stp ends as the sum of one number taken from each header line via
                    // Str_Nxt_Str(3, ..., tab), after which the rest of that line up to CrtLnf is
                    // consumed; the loop relies on those calls shortening Rle to empty.
                    while (Rle.Length > 0)
                    {
                        RcdFee = MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref Rle, "\t"));
                        Stp = (int)(Stp + RcdFee);
                        MBString.Str_Nxt_Str(2, ref Rle, GlobalValues.CrtLnf);
                    }

                    string SelFil = DataFunctions.GetDataPath();
                    // Runs RptSql into the query file XFil; XSta is 0 when no rows came back.
                    XSta = CBFunctions.Dbs_Qry_Fil("T", QryNum, SelFil, ref XSel, ref GlobalValues.RptSql, ref QryFld, ref XFil);
                    // The count is taken after the call, which receives QryFld by ref. The array
                    // has one spare slot because fields are read from index 1: five fields give
                    // slots 1 to 5 in a six-slot array.
                    SelFldCnt = MBString.Str_Ins_Cnt(QryFld, ",") + 1;
                    string[] SelFldDta = new string[SelFldCnt + 1];

                    if (XSta == 0)
                    {
                        // The empty query file is deleted before throwing.
                        MBFile.Fil_Kil_Fle(XFil);
                        PrintingStopLight.IsRed = true;
                        throw new NoRecordsFoundException();
                    }

                    // Slots 1 to 5 are then read as employee number, last, first, middle and
                    // socsec, the order of the base QryFld.
                    XSta = DataFunctions.Dbs_Fst_Fil(XFil, out SelFilNum, SelFldDta);

                    bool Stopped = false;
                    while (XSta != 0)
                    {
                        // DoEvents lets the UI turn PrintingStopLight red; when it is, the current
                        // temp file is deleted and the totals and report end are skipped.
                        Application.DoEvents();
                        if (PrintingStopLight.IsRed)
                        {
                            if (TmpFil != "")
                                MBFile.Fil_Kil_Fle(TmpFil);
                            Stopped = true;
                            break;
                        }

                        // The employee record number, from the first query field.
                        XPnc = MBString.Str_Num_Val(SelFldDta[1]);
                        // Each employee gets a new temp file, and Ste_Wge writes that employee's
                        // check lines into it. The previous employee's file is deleted here, the
                        // last one after the loop, or when the run is stopped.
                        if (TmpFil != "")
                            MBFile.Fil_Kil_Fle(TmpFil);
                        TmpFil = MBFile.CreateUniqueFileNameInTempfile();
                        // Besides the amounts, this passes XDte, XPlp, XRp1 to XRp3, XFct and XRec
                        // by ref, so Ste_Wge may change them between employees. The last argument
                        // is true only when RptCk3 is exactly 1.
                        Ste_Wge(XPnc, XRt1, XDlr, XCnt, ref XRp1, ref XRp2, ref XRp3, QtrNum, XPrd, ref XDte, XPrp, ref XPlp, Fse,
                                ref Gro, ref Inc, ref EmpSui, ref EmrSui, ref EmpSdi, ref Ste, ref Stg, XBas, XRte, ref XFct, TmpFil, ref XRec,
                                ref EmpEit, ref EmrEit, ref EmpPpi, ref EmrPpi, ref EmpCpp, ref EmrCpp, GlobalValues.RptCk3 == 1);

                        // Canada tests gross, income and the Cpp, Eit and Ppi pairs; other runs
                        // test gross, income, Sui and Sdi. An employee with all of these zero is
                        // not printed and adds nothing to the grand totals.
                        bool TpPrn = false;
                        if (GlobalValues.IsCanadaVersion)
                        {
                            if (Gro != 0 || Inc != 0 || EmpCpp != 0 || EmrCpp != 0 || EmpEit != 0 || EmrEit != 0 || EmpPpi != 0 || EmrPpi != 0)
                                TpPrn = true;
                        }
                        else if (Gro != 0 || Inc != 0 || EmpSui != 0 || EmrSui != 0 || EmpSdi != 0)
                        {
                            TpPrn = true;
                        }

                        if (TpPrn)
                        {
                            // Employee header
                            ReportUtilities.Rpt_Wid_Orp("1,2", RptLns, GlobalValues.RptHdr, ref OrpHdr, ref Stp);
                            St[1] = XPnc.ToString();
                            St[2] = SelFldDta[2].Trim() + ", " + SelFldDta[3].Trim() + " " + SelFldDta[4].Trim();
                            // A socsec of three characters or fewer prints blank. With RptCk2 set
                            // to 1, Canada keeps the last 3 characters and other runs keep the
                            // last 4, so a 9-character value prints as XXX-XX- plus its last four.
                            if (SelFldDta[5].Length > 3)
                            {
                                if (GlobalValues.RptCk2 == 1)
                                {
                                    if (GlobalValues.IsCanadaVersion)
                                        St[3] = "XXX-XXX-" + SelFldDta[5].Substring(SelFldDta[5].Length - 3);
                                    else
                                        St[3] = "XXX-XX-" + SelFldDta[5].Substring(SelFldDta[5].Length - 4);
                                }
                                else
                                {
                                    St[3] = SelFldDta[5];
                                }
                            }
                            else
                            {
                                St[3] = "";
                            }
                            // Tagged GroupHeaderRow; each row is then emitted by the
                            // GetBottomDetailRows and CodedReportMiracleWorker pair, the same as
                            // every detail row.
                            ReportUtilities.Rpt_Usg_Str("employ.recnum,payrec*empnme,employ.socsec", RptLns[1], St, ref OrpHdr, ref Stp, ref GlobalValues.RptHdr, PageObject.eRowType.GroupHeaderRow);
                            BotTxt = ReportUtilities.GetBottomDetailRows(RptLns[1] + GlobalValues.CrtLnf, OrpHdr, ref TxtHgt);
                            ReportUtilities.CodedReportMiracleWorker(RptLns[1], BotTxt, mController, ref TxtHgt, "", "", "", "", false);

                            // Check detail lines
                            using (GenReader Rdr = new GenReader(TmpFil))
                            {
                                // Each temp-file line is one check, with tab-separated columns
                                // read in order into St.
                                while ((GenBuf = Rdr.ReadLine()) != null)
                                {
                                    if (GlobalValues.IsCanadaVersion)
                                    {
                                        // Canada lines carry 11 columns; the non-Quebec layout
                                        // prints only the first 7.
                                        for (int ndx = 1; ndx <= 11; ndx++)
                                        {
                                            St[ndx] = MBString.Str_Nxt_Str(1, ref GenBuf, "\t");
                                        }
                                        if (isQuebec)
                                            ReportUtilities.Rpt_Usg_Str("payrec.recnum,payrec.chknum,payrec.chkdte,payrec*taxgrs,payrec*inctax,payrec*empeit,payrec*emreit,payrec*empcpp,payrec*emrcpp,payrec*empppi,payrec*emrppi", RptLns[2], St, ref OrpHdr, ref Stp, ref GlobalValues.RptHdr);
                                        else
                                            ReportUtilities.Rpt_Usg_Str("payrec.recnum,payrec.chknum,payrec.chkdte,payrec*taxgrs,payrec*inctax,payrec*empeit,payrec*emreit", RptLns[2], St, ref OrpHdr, ref Stp, ref GlobalValues.RptHdr);
                                    }
                                    else
                                    {
                                        // US lines carry 8 columns, ending with employee Sui,
                                        // employer Sui and employee Sdi.
                                        for (int ndx = 1; ndx <= 8; ndx++)
                                        {
                                            St[ndx] = MBString.Str_Nxt_Str(1, ref GenBuf, "\t");
                                        }
                                        ReportUtilities.Rpt_Usg_Str("payrec.recnum,payrec.chknum,payrec.chkdte,payrec*taxgrs,payrec*inctax,payrec*empsui,payrec*emrsui,payrec*empsdi", RptLns[2], St, ref OrpHdr, ref Stp, ref GlobalValues.RptHdr);
                                    }
                                    BotTxt = ReportUtilities.GetBottomDetailRows(RptLns[2] + GlobalValues.CrtLnf, OrpHdr, ref TxtHgt);
                                    ReportUtilities.CodedReportMiracleWorker(RptLns[2], BotTxt, mController, ref TxtHgt, "", "", "", "", false);
                                }
                            }

                            // Employee total
                            ReportUtilities.Rpt_Wid_Orp("3,4", RptLns, GlobalValues.RptHdr, ref OrpHdr, ref Stp);
                            // Layout 3 is emitted with no fields, ahead of the total row in layout
                            // 4.
                            ReportUtilities.Rpt_Usg_Str("", RptLns[3], St, ref OrpHdr, ref Stp, ref GlobalValues.RptHdr);
                            // St slots are reused from the detail lines, so their order must match
                            // the field list passed with them.
                            St[1] = MBString.Str_Fmt_Num(Gro, 0);
                            St[2] = MBString.Str_Fmt_Num(Inc, 0);

                            if (GlobalValues.IsCanadaVersion)
                            {
                                if (isQuebec == true)
                                {
                                    St[3] = MBString.Str_Fmt_Num(EmpEit, 0);
                                    St[4] = MBString.Str_Fmt_Num(EmrEit, 0);
                                    St[5] = MBString.Str_Fmt_Num(EmpCpp, 0);
                                    St[6] = MBString.Str_Fmt_Num(EmrCpp, 0);
                                    St[7] = MBString.Str_Fmt_Num(EmpPpi, 0);
                                    St[8] = MBString.Str_Fmt_Num(EmrPpi, 0);
                                    ReportUtilities.Rpt_Usg_Str("payrec*taxgrs,payrec*inctax,payrec*empeit,payrec*emreit,payrec*empcpp,payrec*emrcpp,payrec*empppi,payrec*emrppi", RptLns[4], St, ref OrpHdr, ref Stp, ref GlobalValues.RptHdr, PageObject.eRowType.TempDatRow2);
                                }
                                else
                                {
                                    St[3] = MBString.Str_Fmt_Num(EmpEit, 0);
                                    St[4] = MBString.Str_Fmt_Num(EmrEit, 0);
                                    ReportUtilities.Rpt_Usg_Str("payrec*taxgrs,payrec*inctax,payrec*empeit,payrec*emreit", RptLns[4], St, ref OrpHdr, ref Stp, ref GlobalValues.RptHdr, PageObject.eRowType.TempDatRow2);
                                }
                            }
                            else
                            {
                                St[3] = MBString.Str_Fmt_Num(EmpSui, 0);
                                St[4] = MBString.Str_Fmt_Num(EmrSui, 0);
                                St[5] = MBString.Str_Fmt_Num(EmpSdi, 0);
                                ReportUtilities.Rpt_Usg_Str("payrec*taxgrs,payrec*inctax,payrec*empsui,payrec*emrsui,payrec*empsdi", RptLns[4], St, ref OrpHdr, ref Stp, ref GlobalValues.RptHdr, PageObject.eRowType.TempDatRow2);
                            }
                            // Every amount is summed, including those of columns the chosen layout
                            // does not print.
                            GroTtl += Gro;
                            IncTtl += Inc;
                            EmpSuiTtl += EmpSui;
                            EmrSuiTtl += EmrSui;
                            EmpSdiTtl += EmpSdi;
                            EmpEitTtl += EmpEit;
                            EmrEitTtl += EmrEit;
                            EmpPpiTtl += EmpPpi;
                            EmrPpiTtl += EmrPpi;
                            EmpCppTtl += EmpCpp;
                            EmrCppTtl += EmrCpp;
                        }

                        // A fresh array of the same length, upper bound plus one, so a field the
                        // next fetch leaves unset is null rather than a value from the previous
                        // row.
                        SelFldDta = new string[SelFldDta.GetUpperBound(0) + 1];
                        XSta = DataFunctions.Dbs_Nxt_Fil(XFil, SelFilNum, ref SelFldDta);
                    }

                    if (!Stopped)
                    {
                        // The loop runs at least once because XSta was nonzero, so TmpFil names
                        // the last employee's file here.
                        MBFile.Fil_Kil_Fle(TmpFil);

                        // Total Row
                        ReportUtilities.Rpt_Wid_Orp("5,6", RptLns, GlobalValues.RptHdr, ref OrpHdr, ref Stp);
                        ReportUtilities.Rpt_Usg_Str("", RptLns[5], St, ref OrpHdr, ref Stp, ref GlobalValues.RptHdr); //grand total
                        // Grand totals use the same columns and formats as the employee totals but
                        // are tagged TempDatRow3 rather than TempDatRow2.
                        St[1] = MBString.Str_Fmt_Num(GroTtl, 0);
                        St[2] = MBString.Str_Fmt_Num(IncTtl, 0);

                        if (GlobalValues.IsCanadaVersion)
                        {
                            if (isQuebec)
                            {
                                St[3] = MBString.Str_Fmt_Num(EmpEitTtl, 0);
                                St[4] = MBString.Str_Fmt_Num(EmrEitTtl, 0);
                                St[5] = MBString.Str_Fmt_Num(EmpCppTtl, 0);
                                St[6] = MBString.Str_Fmt_Num(EmrCppTtl, 0);
                                St[7] = MBString.Str_Fmt_Num(EmpPpiTtl, 0);
                                St[8] = MBString.Str_Fmt_Num(EmrPpiTtl, 0);
                                ReportUtilities.Rpt_Usg_Str("payrec*taxgrs,payrec*inctax,payrec*empeit,payrec*emreit,payrec*empcpp,payrec*emrcpp,payrec*empppi,payrec*emrppi", RptLns[6], St, ref OrpHdr, ref Stp, ref GlobalValues.RptHdr, PageObject.eRowType.TempDatRow3);
                            }
                            else
                            {
                                St[3] = MBString.Str_Fmt_Num(EmpEitTtl, 0);
                                St[4] = MBString.Str_Fmt_Num(EmrEitTtl, 0);
                                ReportUtilities.Rpt_Usg_Str("payrec*taxgrs,payrec*inctax,payrec*empeit,payrec*emreit", RptLns[6], St, ref OrpHdr, ref Stp, ref GlobalValues.RptHdr, PageObject.eRowType.TempDatRow3);
                            }
                        }
                        else
                        {
                            St[3] = MBString.Str_Fmt_Num(EmpSuiTtl, 0);
                            St[4] = MBString.Str_Fmt_Num(EmrSuiTtl, 0);
                            St[5] = MBString.Str_Fmt_Num(EmpSdiTtl, 0);
                            ReportUtilities.Rpt_Usg_Str("payrec*taxgrs,payrec*inctax,payrec*empsui,payrec*emrsui,payrec*empsdi", RptLns[6], St, ref OrpHdr, ref Stp, ref GlobalValues.RptHdr, PageObject.eRowType.TempDatRow3);
                        }

                        ReportUtilities.Rpt_End_Rpt(ref OrpHdr);
                    }
                }

                // Restores the data fields set earlier, under the same drill-down test as when
                // they were saved.
                if (!ZalriRix.DrillDown.DDManager.IsDrillDownInEffect())
                {
                    ReportObjects.DataField1[1] = saveDataField1;
                    ReportObjects.DataField2[1] = saveDataField2;
                }
            }
            catch (CustomErrorException ex)
            {
                throw ex; // continue to throw for the outermost caller
            }
            catch (NoRecordsFoundException ex)
            {
                throw ex; // continue to throw for the outermost caller
            }
            catch (Exception ex)
            {
                // Other exceptions are wrapped, so callers see only CustomErrorException, with the
                // method name prefixed to the message.
                throw new CustomErrorException("Error in Rpt05010431. " + ex.Message);
            }
        }

        /// <summary>
        /// Prints certified-payroll detail rows from the open query file, starting with the row
        /// already in FldDta and continuing while column 15 equals Rcd and column 21 equals Job. On
        /// return FldDta holds the first row of the next group, Ljb holds its job (or -1 at the end
        /// of the file), and Rfi holds the last fetch status. RcdTtl[1] and [2] accumulate hours
        /// and amount, and [3] to [6] accumulate benefit values.
        /// </summary>
        private static void Certified_PrtLns(ref decimal Ljb, decimal Rcd, decimal Job, string[] St, ref string[] FldDta, decimal EmpNum, decimal[] RcdTtl, string[] RptLns, ref string DtlTxt, ref int TxtHgt, ref string RptHdr, ref string QryFil, ref int FilNum, ref int Rfi)
        {
            decimal XRte = 0;
            decimal XBas = 0;
            decimal XVac = 0;
            decimal XPen = 0;
            decimal XHlt = 0;
            decimal XOth = 0;
            decimal XTmn = 0;
            decimal XTmx = 0;
            decimal XFct = 0;
            decimal XRat = 0;
            decimal XCls = 0;
            decimal XPst = 0;

            int XTyp;
            // XPaj and Ljb start equal to Rcd and Job, so the row already in FldDta is always
            // printed at least once.
            decimal XPaj = Rcd;
            Ljb = Job;
            while (XPaj == Rcd && Ljb == Job)
            {
                // Column 23 is the first printed column, 24 the time type and 25 the work class.
                St[1] = FldDta[23];
                XTyp = (int)MBString.Str_Num_Val(FldDta[24]);
                XCls = MBString.Str_Num_Val(FldDta[25]);

                // For a work class above 0 the trade text comes from paygrp; otherwise it comes
                // from the pstnme of the employee's paypst.
                if (XCls > 0)
                {
                    St[2] = CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "paygrp", "wrkcls", XCls.ToString(), "recnum");
                }
                else
                {
                    XPst = MBString.Str_Num_Val(CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "employ", "paypst", EmpNum.ToString(), "recnum"));
                    St[2] = CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "paypst", "pstnme", XPst.ToString(), "recnum");
                }

                // Ben_Rte fills the per-hour rates that the benefit columns print or multiply
                // below.
                Ben_Rte(XCls, XTyp, EmpNum, ref XRte, ref XBas, ref XVac, ref XPen, ref XHlt, ref XOth, ref XTmn, ref XTmx, ref XFct, ref XRat);

                // Hours come from column 22 and rate from column 26. For example, 8 hours at 25.50
                // prints 204.00, with RcdTtl[1] getting 8 and RcdTtl[2] getting the parsed-back
                // printed amount.
                switch (XTyp)
                {
                    case 1: //Regular
                    case 4: //Shift
                    case 5: //On Call
                    case 6: //Standby
                        St[3] = "Reg";
                        St[4] = FldDta[22];
                        St[5] = FldDta[26];
                        St[6] = MBString.Str_Fmt_Num(MBString.Str_Num_Val(FldDta[26]) * MBString.Str_Num_Val(FldDta[22]));
                        RcdTtl[1] += MBString.Str_Num_Val(St[4]);
                        RcdTtl[2] += MBString.Str_Num_Val(St[6]);
                        break;
                    case 2: //Overtime
                        St[3] = "Ovt";
                        St[4] = FldDta[22];
                        St[5] = FldDta[26];
                        St[6] = MBString.Str_Fmt_Num(MBString.Str_Num_Val(FldDta[26]) * MBString.Str_Num_Val(FldDta[22]));
                        RcdTtl[1] += MBString.Str_Num_Val(St[4]);
                        RcdTtl[2] += MBString.Str_Num_Val(St[6]);
                        break;
                    case 3: //Premium
                        St[3] = "Prem";
                        St[4] = FldDta[22];
                        St[5] = FldDta[26];
                        St[6] = MBString.Str_Fmt_Num(MBString.Str_Num_Val(FldDta[26]) * MBString.Str_Num_Val(FldDta[22]));
                        RcdTtl[1] += MBString.Str_Num_Val(St[4]);
                        RcdTtl[2] += MBString.Str_Num_Val(St[6]);
                        break;
                    // Per diem and misc have no hours; column 26 is the amount itself and is added
                    // only to RcdTtl[2].
                    case 8: //per diem
                        St[3] = "Diem";
                        St[6] = FldDta[26];
                        RcdTtl[2] += MBString.Str_Num_Val(St[6]);
                        break;
                    case 9: //misc
                        St[3] = "Misc";
                        St[6] = FldDta[26];
                        RcdTtl[2] += MBString.Str_Num_Val(St[6]);
                        break;
                }

                // Types other than 1 to 6, 8 and 9 print no row, yet the fetch below still moves
                // past them.
                switch (XTyp)
                {
                    case 1: //reg
                    case 2: //ovt
                    case 3: //prem
                    case 4: //shift
                    case 5: //on call
                    case 6: //standby
                        switch (GlobalValues.RptOpt)
                        {
                            // Units mode prints the per-hour rates and leaves RcdTtl[3] to [6]
                            // unchanged.
                            case 2: //units
                                St[7] = MBString.Str_Fmt_Num(XRte);
                                St[8] = MBString.Str_Fmt_Num(XVac);
                                St[9] = MBString.Str_Fmt_Num(XBas);
                                St[10] = MBString.Str_Fmt_Num(XPen);
                                break;
                            // Value mode multiplies each rate by the hours: a 1.20 vacation rate
                            // over 8 hours prints 9.60, and the printed text is what gets added to
                            // RcdTtl[4].
                            case 1: //value
                                St[7] = MBString.Str_Fmt_Num(XRte * MBString.Str_Num_Val(FldDta[22]));
                                St[8] = MBString.Str_Fmt_Num(XVac * MBString.Str_Num_Val(FldDta[22]));
                                St[9] = MBString.Str_Fmt_Num(XBas * MBString.Str_Num_Val(FldDta[22]));
                                St[10] = MBString.Str_Fmt_Num(XPen * MBString.Str_Num_Val(FldDta[22]));
                                RcdTtl[3] += MBString.Str_Num_Val(St[7]);
                                RcdTtl[4] += MBString.Str_Num_Val(St[8]);
                                RcdTtl[5] += MBString.Str_Num_Val(St[9]);
                                RcdTtl[6] += MBString.Str_Num_Val(St[10]);
                                break;
                        }
                        ReportUtilities.Rpt_Usg_Str("tmcdln*paydte,tmcdln*trade,tmcdln*type,tmc*hours,tmc*rate,tmc*base,tmc*vacton,tmc*penson,tmc*health,tmc*other", RptLns[9], St, ref DtlTxt, ref TxtHgt, ref RptHdr);
                        break;
                    case 8: //per diem
                    case 9: //misc
                        // Hours, rate and benefit columns are blanked so values from an earlier
                        // row in St are not printed.
                        St[4] = "";
                        St[5] = "";
                        for (int ndx = 7; ndx <= 10; ndx++)
                        {
                            St[ndx] = "";
                        }
                        ReportUtilities.Rpt_Usg_Str("tmcdln*paydte,tmcdln*trade,tmcdln*type,tmc*hours,tmc*rate,tmc*base,tmc*vacton,tmc*penson,tmc*health,tmc*other", RptLns[9], St, ref DtlTxt, ref TxtHgt, ref RptHdr);
                        break;
                }
                // A fresh same-length array goes to the next fetch, as in the main report loop.
                FldDta = new string[FldDta.GetUpperBound(0) + 1];
                Rfi = DataFunctions.Dbs_Nxt_Fil(QryFil, FilNum, ref FldDta);

                // A fetch result of 0 means no more rows; -1 in both keys ends the loop and tells
                // the caller through Ljb.
                if (Rfi == 0)
                {
                    XPaj = -1;
                    Ljb = -1;
                }
                else
                {
                    // Column 15 is the pay record key and column 21 the job key, compared with Rcd
                    // and Job on the next test.
                    XPaj = MBString.Str_Num_Val(FldDta[15]);
                    Ljb = MBString.Str_Num_Val(FldDta[21]);
                }
            }
        }

        /// <summary>
        /// Adds curDedAmt times OvtFct to one of the four rates, which accumulate through ref, so
        /// the caller's starting values carry through. For example, an amount of 2.00 with an
        /// OvtFct of 1.5 and benefit type 2 adds 3.00 to PenRte.
        /// </summary>
        private static void Ben_Rte_Add_Ebn(decimal DedNum, decimal curDedAmt, ref decimal VacRte, ref decimal PenRte, ref decimal HltRte, ref decimal OthRte, decimal OvtFct)
        {
            // The deduction's benefit type is read from payded by its record number.
            int DedBef = (int)MBString.Str_Num_Val(CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "payded", "bnftyp", DedNum.ToString(), "recnum"));
            switch (DedBef)
            {
                // Benefit types outside 1 to 12 change no rate.
                default: break;
                case 1: //vacation sal
                    VacRte = VacRte + curDedAmt * OvtFct;
                    break;
                case 2: //pension 
                    PenRte = PenRte + curDedAmt * OvtFct;
                    break;
                case 3: //health 
                    HltRte = HltRte + curDedAmt * OvtFct;
                    break;
                case 4: //other 
                case 5: //other 
                case 6: //other 
                case 7: //other 
                case 8: //other 
                case 9: //other
                case 10: //other 
                case 11: //other
                case 12: //other 
                    // Types 4 through 12 all go into the other bucket.
                    OthRte = OthRte + curDedAmt * OvtFct;
                    break;
            }
        }
    }
}
