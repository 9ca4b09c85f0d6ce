/*
 * Builds a weekly workers' compensation report from payroll check records, per check and per
 * compensation code, with a closing summary of hours, wages and computed premium per code.
 * Rpt05010586 filters payrec rows using the user's selection, then calls Red_Cmp_Dta once per
 * check to fill per-code arrays indexed by position in the wkrcmp list. It prints detail lines
 * only when GlobalValues.RptCk1 is 0, while summing every check into running totals either way.
 * The shared GlobalValues.RepSel and GlobalValues.RptHdr are changed during the run; RepSel is
 * restored after a report that finishes normally. Each print call passes LnCnt and OrgRptHdr by
 * reference, so the calls must stay in order.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ZalriRix.DataAccess;
using ZalriRix.StringUtilities;
using ZalriRix.ReportManager;
using ZalriRix.PrintingUtilities;

namespace ZalriRix.Reporting
{
    public partial class PayrollReports
    {
        #region Certified Payroll WH-347 Report (weekly) pw109 / Rp5010586.Mag
        /// <summary>
        /// Prints through the shared mController set on entry, so later helpers in this class see
        /// the same controller. Red_Cmp_Dta's arrays are 1-based by code position, and slot 0 of
        /// CmpTot, CmpEmp and CmpAry3 holds the grand total across all codes.
        /// </summary>
        public static void Rpt05010586(string[] RptLns, DrillDown.Controller Controller)
        {
            string[] RepData = new string[11];
            string OrgRptHdr = string.Empty;
            string svRptSel = string.Empty;
            string RptHdr = string.Empty;
            int LnCnt = 0;
            string SelFlds = string.Empty;
            string StrTmp = string.Empty;
            string RepFlds = string.Empty;
            string FlgFlds = string.Empty;
            string WhrFlds = string.Empty;
            string WagWhr = string.Empty;
            string WagSel = string.Empty;
            string SubSel = string.Empty;
            int ItmCnt = 0;
            int pTmp1 = 0;
            int inc = 0;
            string OrgTtlSel = string.Empty;
            string CdeTmp = string.Empty;
            string SelTmp = string.Empty;
            string DtaStr = string.Empty;
            string TmpDta = string.Empty;
            string svSelect1 = string.Empty;
            string svSelect2 = string.Empty;
            decimal Selection1NumValue = 0;
            decimal Selection2NumValue = 0;
            string tstx = string.Empty;
            int numflds = 0;
            int nxtint = 0;
            string emprowid = string.Empty;
            string sfldnme = string.Empty;
            string bnftrw = string.Empty;
            string cmpcde = string.Empty;
            int cmpcnt = 0;
            decimal numkey = 0;
            decimal rwkkey = 0;
            string cmpnme = string.Empty;
            decimal ratevw = 0;
            decimal wghrsw = 0;
            string tstr = string.Empty;
            int bennbr = 0;
            decimal emprte = 0;
            decimal emphrs = 0;
            decimal custmp = 0;
            decimal enctmp = 0;
            decimal cmptmp = 0;
            decimal xdectmp = 0;
            decimal ydectmp = 0;
            string svRptHdr = string.Empty;
            int bRowStart = 0;
            string bRpt = string.Empty;


            mController = Controller;
            // Keeps the caller's selection so it can be put back on the normal exit path at the
            // end.
            svRptSel = GlobalValues.RepSel;

            try
            {
                using (NorveTor.SQL.Connection cnt = DatabaseConnection.singleton.Database.CreateConnection())
                {
                    GlobalValues.RptHdr = GlobalValues.ResetReportHdr;
                    OrgRptHdr = GlobalValues.RptHdr;
                    RptHdr = GlobalValues.RptHdr;
                    // Each Str_Nxt_Str call takes its piece off the front of RptHdr by reference,
                    // so the loop stops once the whole header is used up; LnCnt ends as the sum of
                    // the count field read from each header entry.
                    while (RptHdr.Length > 0)
                    {
                        LnCnt = (int)(LnCnt + MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref RptHdr, "\t")));
                        OrgTtlSel = MBString.Str_Nxt_Str(2, ref RptHdr, GlobalValues.CrtLnf);
                    }

                    WhrFlds = "payrec.empnum,payrec.payprd,payrec.chkdte";
                    emprowid = "payrec.empnum,payrec.recnum,payrec.chknum,payrec.payprd,payrec.taxste,payrec.salary,payrec.grspay";
                    tstr = (GlobalValues.RepSel);
                    // Rpt_Whr_Rpt can change GlobalValues.RepSel, so the value saved in tstr is
                    // written back right after it.
                    ReportUtilities.Rpt_Whr_Rpt(cnt, WhrFlds, ref SelFlds);
                    GlobalValues.RepSel = tstr;

                    // Only payrec rows with status 2 or 3 and a pay type other than 5 are read,
                    // with the user's filter added by BuildNewQuery.
                    WagWhr = ReportUtilities.BuildNewQuery("Select " + emprowid + " from payrec Where payrec.status Between 2 and 3 And payrec.paytyp <> 5", SelFlds, string.Empty);
                    // When RptCk1 is 1 (summary only) rows are grouped by employee, otherwise they
                    // come in record order, one check after another.
                    if (GlobalValues.RptCk1 == 1)
                    {
                        WagWhr += " Order By payrec.empnum, payrec.recnum";
                    }
                    else
                    {
                        WagWhr += " Order By payrec.recnum";
                    }

                    // The field list is rebuilt from scratch for the screen check below; it is
                    // separate from the query already held in WagWhr.
                    SelFlds = "payrec.empnum,payrec.recnum,payrec.chknum,payrec.payprd,payrec.taxste,payrec.salary,payrec.grspay";
                    SelFlds += ",wkrcmp.recnum,wkrcmp.cdenme,wkrcmp.emehrs,wkrcmp.emrhrs,wkrcmp.pctrte";
                    SelFlds += ",tmcdln.paytyp,tmcdln.hrswrk,tmcdln.cmpcde,tmcdln.jobnum,tmcdln.payrte,tmcdln.bensub,tmcdln.cmpsub,tmcdln.pcerte,tmcdln.pieces,wkrcmp.taxste,tmcddd.clcnum,tmcddd.amount";
                    SelFlds += ",employ.fstnme,employ.midini,employ.lstnme";
                    string RepFld = StandardReports.Rpt_Fld_Clc();
                    string RepWhr = StandardReports.Rpt_Whr_Fld();
                    SelFlds = SelFlds + RepFld + RepWhr;
                    // A result of -1 stops the report by turning the stop light red before any
                    // data is read.
                    if (StandardReports.Rpt_Chk_Scr(ref SelFlds) == -1) { PrintingStopLight.IsRed = true; return; }

                    Selection1NumValue = MBString.Str_Num_Val(ReportObjects.Selection1[5]);
                    Selection2NumValue = MBString.Str_Num_Val(ReportObjects.Selection2[5]);
                    // When only the first selection value is given, the second copies it, so the
                    // range covers that single value (for example 5 becomes 5 to 5).
                    if ((Selection1NumValue > 0 && Selection2NumValue == 0))
                    { Selection2NumValue = Selection1NumValue; }

                    string CmpStt = ReportObjects.Selection1[4].ToUpper();

                    // ReadData replaces emprowid with the list of fields it returned, and ItmCnt
                    // counts those fields by their commas plus one.
                    RowData data = MiddleMan_Extensions.ReadData(cnt, WagWhr, false, out emprowid);
                    List<string> rows = data.GetFieldData();

                    numflds = rows.Count;

                    ItmCnt = MBString.Str_Ins_Cnt(emprowid, ",") + 1;
                    string[] BRepDta = new string[ItmCnt + 1];
                    // An empty result raises NoRecordsFoundException; the handler below logs it
                    // and throws it again.
                    if (numflds == 0) { PrintingStopLight.IsRed = true; throw new NoRecordsFoundException(); }

                    StrTmp = "wkrcmp.recnum";
                    cmpcde = "Select " + StrTmp + " from wkrcmp";
                    string[] CmpDta = new string[2];

                    RowData crows = MiddleMan_Extensions.ReadData(cnt, cmpcde);
                    List<string> cdata = crows.GetFieldData();

                    cmpcnt = cdata.Count;
                    // Every per-code array gets one extra slot so codes can use indexes 1 to
                    // cmpcnt and slot 0 stays free for totals.
                    decimal[] CmpAry = new decimal[cmpcnt + 1];
                    decimal[] CmpAry2 = new decimal[cmpcnt + 1];
                    decimal[] CmpPty = new decimal[cmpcnt + 1];

                    int[] WgeKry = new int[cmpcnt + 1];
                    decimal[] CmpHry = new decimal[cmpcnt + 1];
                    decimal[] CmpEmp = new decimal[cmpcnt + 1];
                    decimal[] CmpTot = new decimal[cmpcnt + 1];
                    decimal[] CmpAry3 = new decimal[cmpcnt + 1];
                    decimal[] CmpBenSub = new decimal[cmpcnt + 1];

                    // The count is reset and counted up again while filling WgeKry, which maps
                    // each position to its wkrcmp record number.
                    cmpcnt = 0;
                    CmpDta = new string[2];
                    foreach (string row in cdata)
                    {
                        CmpDta = row.ConvertToStringArray();
                        cmpcnt++;
                        WgeKry[cmpcnt] = (int)MBString.Str_Num_Val(CmpDta[1]);
                    }

                    System.Collections.Generic.Dictionary<int, int> SysPayTypes = ZalriRix.BusinessLogic.Payroll.GetSystemPayTypes(cnt);
                    // Each row is one check, with fields at 1-based positions in the emprowid
                    // order: 1 employee, 2 record, 5 tax state, 6 salary, 7 gross pay.
                    foreach (string row in rows)
                    {
                        BRepDta = row.ConvertToStringArray();

                        // Lets the UI handle a cancel between checks; a red stop light ends the
                        // report with nothing more printed.
                        Application.DoEvents();
                        if (PrintingStopLight.IsRed) { return; }

                        numkey = MBString.Str_Num_Val(BRepDta[1]);
                        rwkkey = MBString.Str_Num_Val(BRepDta[2]);
                        SubSel = CmpStt;
                        enctmp = MBString.Str_Num_Val(BRepDta[6]);
                        custmp = MBString.Str_Num_Val(BRepDta[7]);
                        CdeTmp = BRepDta[5].Trim().ToUpper();

                        // Red_Cmp_Dta fills the per-code arrays for this check and sets inc; only
                        // a non-zero inc lets the check print or add to the totals.
                        Red_Cmp_Dta(cnt, cmpcnt, numkey, rwkkey, SubSel, enctmp, ref custmp, ref WgeKry, ref CmpAry, ref CmpPty, ref CmpHry, ref CmpBenSub, ref inc, CdeTmp, Selection1NumValue, Selection2NumValue, false, ref CmpAry2, SysPayTypes);
                        if (inc != 0)
                        {
                            if (GlobalValues.RptCk1 == 0)
                            {
                                RepData[1] = BRepDta[2];
                                RepData[2] = BRepDta[3];
                                RepData[3] = BRepDta[4];
                                tstr = MiddleMan.GetField(cnt, "employ", "fstnme,midini,lstnme", numkey.ToString(), "recnum");
                                tstx = MBString.Str_Nxt_Str(1, ref tstr, "\t");
                                sfldnme = (MBString.Str_Nxt_Str(1, ref tstr, "\t"));
                                cmpnme = MBString.Str_Nxt_Str(1, ref tstr, "\t");
                                // The middle initial goes into the name only when it is present,
                                // so no double space is left (first "Ann", last "Lee" gives "Ann
                                // Lee").
                                if ((sfldnme == ""))
                                { tstr = tstx + " " + cmpnme; }
                                else { tstr = tstx + " " + sfldnme + " " + cmpnme; }
                                RepData[4] = tstr;

                                ReportUtilities.Rpt_Wid_Orp(cnt, "1,2", RptLns, GlobalValues.RptHdr, ref OrgRptHdr, ref LnCnt);
                                ReportUtilities.Rpt_Usg_Str(cnt, "payrec.recnum,payrec.chknum,payrec.payprd,payrec*empnme", RptLns[1], RepData, ref OrgRptHdr, ref LnCnt, ref GlobalValues.RptHdr);
                                bRpt = ReportUtilities.GetBottomDetailRows(RptLns[2] + GlobalValues.CrtLnf, OrgRptHdr, ref bRowStart);
                                ReportUtilities.CodedReportMiracleWorker(RptLns[1], bRpt, mController, ref bRowStart);
                            }

                            // Codes with both hours (CmpPty) and wages (CmpHry) at zero are
                            // skipped, so only codes this check paid on are printed or totalled.
                            for (int x = 1; x <= cmpcnt; x++)
                            {
                                if (!((CmpHry[x] == 0) && (CmpPty[x] == 0)))
                                {
                                    //run only for rows that have pay

                                    cmpnme = (MiddleMan.GetField(cnt, "wkrcmp", "cdenme", WgeKry[x].ToString(), "recnum"));
                                    // The label is the code's record number, three spaces, then
                                    // its name, for example "12   Clerical".
                                    cmpnme = (WgeKry[x].ToString()).Trim() + "   " + cmpnme;

                                    if (GlobalValues.RptCk1 == 0)
                                    {
                                        RepData[1] = cmpnme;
                                        RepData[2] = (((MBString.Str_Fmt_Cur(CmpPty[x]))));
                                        RepData[3] = (((MBString.Str_Fmt_Cur(CmpAry2[x]))));
                                        RepData[4] = (((MBString.Str_Fmt_Cur(CmpHry[x]))));
                                        ReportUtilities.Rpt_Usg_Str(cnt, "payrec*cmpnme,payrec*cmphrs,payrec*ovthrs,payrec*cmpwge",
                                                        RptLns[2], RepData, ref OrgRptHdr, ref LnCnt, ref GlobalValues.RptHdr);
                                        bRpt = ReportUtilities.GetBottomDetailRows(RptLns[2] + GlobalValues.CrtLnf, OrgRptHdr, ref bRowStart);
                                        ReportUtilities.CodedReportMiracleWorker(RptLns[2], bRpt, mController, ref bRowStart, "wkrcmp.recnum", "payrec*cmpnme");
                                    }
                                    //accumulators for report
                                    CmpTot[x] += CmpHry[x];
                                    CmpTot[0] += CmpHry[x];
                                    CmpEmp[x] += CmpPty[x];
                                    CmpEmp[0] += CmpPty[x];
                                    CmpAry3[x] += CmpAry2[x];
                                    CmpAry3[0] += CmpAry2[x];
                                }
                            }
                            if (GlobalValues.RptCk1 == 0) { ReportUtilities.Rpt_Usg_Str(cnt, "", RptLns[3], BRepDta, ref OrgRptHdr, ref LnCnt, ref GlobalValues.RptHdr); }
                        }

                        // A fresh array per check keeps the last check's fields out of the footer
                        // lines printed after the loop.
                        BRepDta = (new string[(BRepDta.GetUpperBound(0) + 1)]);
                    }

                    if (GlobalValues.RptCk1 == 0)
                    {
                        RepData[1] = MBString.Str_Fmt_Cur(CmpEmp[0]);
                        RepData[2] = MBString.Str_Fmt_Cur(CmpAry3[0]);
                        RepData[3] = MBString.Str_Fmt_Cur(CmpTot[0]);

                        ReportUtilities.Rpt_Wid_Orp(cnt, "4,5", RptLns, GlobalValues.RptHdr, ref OrgRptHdr, ref LnCnt);
                        ReportUtilities.Rpt_Usg_Str(cnt, "", RptLns[4], BRepDta, ref OrgRptHdr, ref LnCnt, ref GlobalValues.RptHdr);
                        ReportUtilities.Rpt_Usg_Str(cnt, "payrec*cmphrs,payrec*ovthrs,payrec*cmpwge", RptLns[5], RepData,
                                                ref OrgRptHdr, ref LnCnt, ref GlobalValues.RptHdr, PageObject.eRowType.ftrRowBreakLine);
                    }
                    ReportUtilities.Rpt_Usg_Str(cnt, "", RptLns[3], BRepDta, ref OrgRptHdr, ref LnCnt, ref GlobalValues.RptHdr);

                    // Builds the list of summary lines about to print for Rpt_Wid_Orp, adding a 9
                    // for each code with activity; two active codes give "6,7,8,9,9,10,11".
                    cmpnme = "6,7,8";
                    for (int x = 1; x <= cmpcnt; x++)
                    {
                        if (!((CmpTot[x] == 0) && (CmpEmp[x] == 0))) { cmpnme = cmpnme + ",9"; }
                    }
                    cmpnme = cmpnme + ",10,11";
                    ReportUtilities.Rpt_Wid_Orp(cnt, cmpnme, RptLns, GlobalValues.RptHdr, ref OrgRptHdr, ref LnCnt);

                    ReportUtilities.Rpt_Usg_Str(cnt, "", RptLns[6], BRepDta, ref OrgRptHdr, ref LnCnt, ref GlobalValues.RptHdr);
                    ReportUtilities.Rpt_Usg_Str(cnt, "", RptLns[7], BRepDta, ref OrgRptHdr, ref LnCnt, ref GlobalValues.RptHdr, PageObject.eRowType.ftrEncloseLineLFToCR);
                    ReportUtilities.Rpt_Usg_Str(cnt, "", RptLns[8], BRepDta, ref OrgRptHdr, ref LnCnt, ref GlobalValues.RptHdr);

                    for (int x = 1; x <= cmpcnt; x++)
                    {
                        if (!((CmpTot[x] == 0) && (CmpEmp[x] == 0)))
                        {
                            cmpnme = (MiddleMan.GetField(cnt, "wkrcmp", "cdenme", WgeKry[x].ToString(), "recnum"));
                            cmpnme = (WgeKry[x].ToString()).Trim() + "   " + cmpnme;
                            RepData[1] = cmpnme;
                            RepData[2] = (MBString.Str_Fmt_Cur(CmpEmp[x]));
                            RepData[3] = (MBString.Str_Fmt_Cur(CmpAry3[x]));

                            RepData[4] = MiddleMan.GetField(cnt, "wkrcmp", "emehrs", WgeKry[x].ToString(), "recnum");
                            RepData[5] = MiddleMan.GetField(cnt, "wkrcmp", "emrhrs", WgeKry[x].ToString(), "recnum");
                            RepData[6] = (MBString.Str_Fmt_Cur(CmpTot[x]));
                            ratevw = MBString.Str_Num_Val(MiddleMan.GetField(cnt, "wkrcmp", "expmod", WgeKry[x].ToString(), "recnum"));
                            emprte = MBString.Str_Num_Val(MiddleMan.GetField(cnt, "wkrcmp", "pctrte", WgeKry[x].ToString(), "recnum"));
                            // A positive expmod multiplies the code's percent rate; zero or a
                            // negative value leaves pctrte as it is.
                            if (ratevw > 0) { emprte = emprte * ratevw; }
                            RepData[7] = (emprte.ToString("##0.000"));
                            // Premium is hours times (emehrs plus emrhrs) plus wages times rate
                            // over 100, rounded to cents. The rate is read back from its
                            // three-decimal text, so it is rounded first. Example: 40 hours, 0.10
                            // and 0.25 give 14.00; wages 1000 at pctrte 2.5 with expmod 1.2 gives
                            // rate 3.000 and 30.00; total 44.00.
                            RepData[8] = (MBString.Str_Fmt_Cur(NumberUtilities.MBNumber.Rnd_Num(((CmpEmp[x] * ((MBString.Str_Num_Val(RepData[4])) + (MBString.Str_Num_Val(RepData[5])))) + (CmpTot[x] * (MBString.Str_Num_Val(RepData[7])) / 100)), 2)));
                            xdectmp += CmpAry3[x];
                            ydectmp += CmpEmp[x];
                            wghrsw += CmpTot[x];
                            // The grand premium adds up each printed, rounded amount, so it equals
                            // the sum of the lines shown.
                            cmptmp += (MBString.Str_Num_Val(RepData[8]));
                            // Builds the same premium formula from the report's column names, so
                            // the cmpamt column carries an expression that matches the value
                            // worked out above.
                            tstr = "ROUND(" + GlobalValues.CHR167 + "payrec*cmphrs" + GlobalValues.CHR167 + "*(" + GlobalValues.CHR167 + "payrec*empcmp" + GlobalValues.CHR167 + "+" + GlobalValues.CHR167 + "payrec*emplyr" + GlobalValues.CHR167 + ")+" +
                                  GlobalValues.CHR167 + "payrec*cmpwge" + GlobalValues.CHR167 + "*" + GlobalValues.CHR167 + "payrec*cmprte" + GlobalValues.CHR167 + "/100, 2)";
                            SelTmp = "payrec*cmpamt" + GlobalValues.CHR164 + tstr;
                            ReportUtilities.Rpt_Usg_Str(cnt, "payrec*cmpnme,payrec*cmphrs,payrec*ovthrs,payrec*empcmp,payrec*emplyr,payrec*cmpwge,payrec*cmprte,payrec*cmpamt",
                            RptLns[9], RepData, ref OrgRptHdr, ref LnCnt, ref GlobalValues.RptHdr, "payrec*cmphrs,payrec*empcmp,payrec*emplyr,payrec*cmpwge,payrec*cmprte,payrec*cmpamt", SelTmp);
                        }
                    }
                    ReportUtilities.Rpt_Usg_Str(cnt, "", RptLns[10], BRepDta, ref OrgRptHdr, ref LnCnt, ref GlobalValues.RptHdr);

                    RepData[1] = MBString.Str_Fmt_Cur(ydectmp);
                    RepData[2] = MBString.Str_Fmt_Cur(xdectmp);
                    RepData[3] = MBString.Str_Fmt_Cur(wghrsw);
                    RepData[4] = MBString.Str_Fmt_Cur(cmptmp);
                    ReportUtilities.Rpt_Usg_Str(cnt, "payrec*cmphrs,payrec*ovthrs,payrec*cmpwge,payrec*ttlcmp",
                                     RptLns[11], RepData,
                                     ref OrgRptHdr, ref LnCnt, ref GlobalValues.RptHdr, PageObject.eRowType.ftrSideLines);
                    ReportUtilities.Rpt_End_Rpt(cnt, ref OrgRptHdr);
                    // Puts back the selection saved on entry, after the report has been closed.
                    GlobalValues.RepSel = svRptSel;
                }
            }
            catch (CustomErrorException ex)
            {
                Sage.Diagnostics.Log.Exception(ex, "", "");
                // Custom and no-records errors keep their type when thrown again, so callers can
                // tell an empty selection apart from other failures.
                throw ex;
            }
            catch (NoRecordsFoundException ex)
            {
                Sage.Diagnostics.Log.Exception(ex, "", "");
                throw ex;
            }
            catch (Exception ex)
            {
                Sage.Diagnostics.Log.Exception(ex, "", "");
                // Any other error is logged and wrapped with this method's name in a
                // CustomErrorException.
                throw new CustomErrorException("Error in Rpt05010586. " + ex.Message);
            }
        }
        #endregion

        /// <summary>
        /// Forwards to the two-argument overload with a null second argument.
        /// </summary>
        public static void Rpt05010596(string[] RptLns)
        {
            Rpt05010596(RptLns, null);
        }

    }
}
