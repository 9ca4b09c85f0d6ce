/*
 * Builds a per-employee report from the employ table: for each selected employee it calls Ste_Wge
 * to fill wage and gross figures, computes an amount due at the rate stored in payded.dftrte,
 * prints a row, and adds to running totals that are printed once the loop finishes. The control
 * record number comes from ReportObjects.Selection1[5], and the where clause comes from
 * ReportUtilities.Rpt_Whr_Rpt. The method writes to shared state in GlobalValues, ReportObjects
 * and PrintingStopLight and puts some of it back before it returns. PrintingStopLight.IsRed is set
 * on every early stop and is also checked once per employee, so it can end the loop.
 */
using System;
using System.Collections.Generic;
using ZalriRix.ReportManager;
using NorveTor.SQL;
using Sage.Diagnostics;
using ZalriRix.StringUtilities;
using static ZalriRix.ReportManager.PageObject;
using ZalriRix.PrintingUtilities;
using ZalriRix.DataAccess;
using System.Windows.Forms;
namespace ZalriRix.Reporting
{
    public partial class PayrollReports
    {
        ///' <MetaDataID>{5b94b4e3-ef27-4500-8d5b-d9bcc879de21}</MetaDataID>
        public static void Rpt05010471(string[] RptLns, bool isQuebec)
        {
            decimal TxbGrs_Ann = 0;
            decimal CurStr = 0;
            decimal EHTAmt_Ann = 0;
            int i = 0;
            string stemp = string.Empty;
            string utemp = string.Empty;

            decimal tTxbGrs = 0;
            decimal tEhtRec = 0;
            decimal tStrWks = 0;
            decimal tAmt = 0;
            decimal tWge = 0;
            decimal tGrs = 0;
            decimal tUnp = 0;
            decimal tDsb = 0;
            decimal tWgeRec = 0;
            decimal tGrsRec = 0;
            decimal tUnpRec = 0;
            decimal tDsbRec = 0;
            decimal TxbGrs = 0;
            decimal EhtGrs = 0;
            int tlbound = 0;
            int rlbound = 0;
            string xTemp = string.Empty;
            string CSQL = string.Empty;
            decimal Ttle_num = 0;
            int x = 0;

            int RCd1 = 0, RCd2 = 0, RCd3 = 0, RCd4 = 0;
            string SelFld1 = string.Empty;
            string SelFld2 = string.Empty;
            string RecFld1 = string.Empty;
            string RecFld2 = string.Empty;
            string RecFld3 = string.Empty;
            string RecFld4 = string.Empty;
            string RecFld5 = string.Empty;
            string RecFld6 = string.Empty;
            decimal TAmt1 = 0;
            string RegSel = string.Empty;
            string ClsFld1 = string.Empty;
            string QtrSt = string.Empty;
            string QtrEnd = string.Empty;
            string strWhere = string.Empty;
            string EmpWhere = string.Empty;
            string ClcFld = string.Empty;
            string TotFld = string.Empty;
            decimal dotreg = 0;

            string[] rpt_lns = new string[11];
            string rpt_reg;
            string fReportHeader;

            // The control record number is required because the rate read later comes from the
            // payded row whose recnum equals it; a value of zero turns the stop light red and
            // throws before any connection is opened.
            int ctl_num = (int)MBString.Str_Num_Val(ReportObjects.Selection1[5].Trim());
            if (ctl_num == 0)
            {
                PrintingStopLight.IsRed = true;
                throw new CustomErrorException("Missing required entry for EHT Calculation.");
            }
            // These saved values are put back later: RepSel after the report body, and the two
            // DataField entries in the finally block.
            string SelString = GlobalValues.RepSel;
            RecFld1 = ReportObjects.DataField1[1];
            RecFld2 = ReportObjects.DataField2[1];
            try
            {
                using (Connection conn_dbs = DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
                {
                    SelFld1 = "employ.recnum,employ.lstnme,employ.fstnme,employ.midini";
                    // DataField1[1] and DataField2[1] are pointed at employ.recnum only while the
                    // where clause is built; the caller's values saved before the try block are
                    // put back in its finally.
                    ReportObjects.DataField1[1] = "employ.recnum";
                    ReportObjects.DataField2[1] = "employ.recnum";
                    // RepSel is saved around Rpt_Whr_Rpt and reassigned straight after, so any
                    // change the call makes to it does not reach the rest of the report.
                    RegSel = GlobalValues.RepSel;
                    ReportUtilities.Rpt_Whr_Rpt(conn_dbs, "employ.recnum", ref strWhere);
                    GlobalValues.RepSel = RegSel;
                    RecFld3 = ReportObjects.Selection1[2].Trim();
                    RecFld4 = ReportObjects.Selection2[2].Trim();
                    RecFld5 = ReportObjects.Selection1[3].Trim();
                    RecFld6 = ReportObjects.Selection2[3].Trim();
                    SelFld2 = ReportObjects.Selection1[4].Trim();

                    int sortMethod = GlobalValues.RptCk1;

                    // A RptCk1 value of 1 orders employees by last and first name; any other value
                    // orders them by recnum.
                    if (sortMethod == 1)
                    {
                        rpt_reg = ReportUtilities.BuildNewQuery("Select " + SelFld1 + " From employ", strWhere,
                            " Order By employ.lstnme, employ.fstnme");
                    }
                    else
                    {
                        rpt_reg = ReportUtilities.BuildNewQuery("Select " + SelFld1 + " From employ", strWhere,
                            " Order By recnum");
                    }

                    ClsFld1 =
                        "employ.recnum,employ.lstnme,employ.fstnme,employ.midini";
                    ClsFld1 +=
                        ",payrec.recnum,payrec.grspay,payrec.taxste,payrec.payprd,payrec.chkdte,payrec.chknum,payrec.qtrnum,payrec.strprd,tmcddd.clcnum,tmcddd.amount,tmcddd.stewge,tmcddd.stegrs";
                    ClsFld1 += ",payded.taxtyp,payded.clctyp,payded.stetax,payded.steunp,payded.stedsb,payded.taxste";
                    ClcFld = StandardReports.Rpt_Fld_Clc();
                    TotFld = StandardReports.Rpt_Whr_Fld();
                    // ClsFld1 gets the fields from Rpt_Fld_Clc and Rpt_Whr_Fld appended and is
                    // then passed to Rpt_Chk_Scr, which can also change it through ref; a result
                    // of -1 skips the whole report body.
                    ClsFld1 = (ClsFld1 + ClcFld) + TotFld;
                    //Passed Check Query - End the Report in order 
                    //to prevent the other report from running.
                    if (StandardReports.Rpt_Chk_Scr(ref ClsFld1) == -1)
                    {
                        PrintingStopLight.IsRed = true;
                    }
                    else
                    {
                        // RptCk2 sets the column label in the header here and is also passed to
                        // Ste_Wge as the flag RptCk2 == 1, so the label and the figures Ste_Wge
                        // returns follow the same setting.
                        if (GlobalValues.RptCk2 == 0)
                        {
                            GlobalValues.RptHdr = GlobalValues.RptHdr.Replace("Taxable Gross", "Total Gross");
                        }
                        else
                        {
                            GlobalValues.RptHdr = GlobalValues.RptHdr.Replace("Total Gross", "Taxable Gross");
                        }
                        fReportHeader = GlobalValues.RptHdr;
                        utemp = GlobalValues.RptHdr;
                        stemp = GlobalValues.RptHdr;

                        // On each pass, the piece before a tab is added to tlbound as a number,
                        // and the text up to the next line break is then taken from utemp, until
                        // utemp is empty; rlbound ends up holding the final sum and is passed by
                        // ref to every later output call.
                        while (utemp.Length > 0)
                        {
                            tlbound = (int)(tlbound + MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref utemp, "\t")));
                            rlbound = tlbound;
                            xTemp = MBString.Str_Nxt_Str(2, ref utemp, GlobalValues.CrtLnf);
                        }
                        var data = conn_dbs.ReadData(rpt_reg);
                        List<string> recs = data.GetFieldData();
                        // SelFld1 has three commas, so x is 4, one slot for each selected employ
                        // field; the array is replaced on every pass of the loop.
                        x = MBString.Str_Ins_Cnt(SelFld1, ",") + 1;

                        //Gets a count of how many fields
                        string[] arRpt_SelFld1 = new string[x + 1];
                        // With no matching employees, the NoRecordsFoundException passes through
                        // its own catch, where it is logged and rethrown unchanged.
                        if (recs.Count == 0)
                        {
                            PrintingStopLight.IsRed = true;
                            throw new NoRecordsFoundException();
                        }

                        // The rate is read only once, before the loop, so every employee row and
                        // the rate line at the end use the same dftrte.
                        var dftrte = MBString.Str_Num_Val(MiddleMan.GetField(conn_dbs, "payded", "dftrte", ctl_num.ToString(), "recnum"));
                        bool stopped = false;
                        foreach (string rec in recs)
                        {
                            arRpt_SelFld1 = MBString.ConvertToStringArray(rec);
                            // DoEvents lets the form process pending events, so a stop request
                            // that sets IsRed is seen before the next employee; breaking sets
                            // stopped, which skips the totals and Rpt_End_Rpt.
                            Application.DoEvents();
                            if (PrintingStopLight.IsRed)
                            {
                                stopped = true;
                                break;
                            }

                            // Index 1 holds employ.recnum, because slots 1 to 4 follow the order
                            // of SelFld1; the employee number is kept as a decimal because Ste_Wge
                            // takes it in that form.
                            TAmt1 = MBString.Str_Num_Val(arRpt_SelFld1[1]);

                            // WgeEht starts at zero for each employee, while the other figures
                            // Ste_Wge fills are passed by ref from variables declared before the
                            // loop.
                            decimal WgeEht = 0;
                            int ylbound = 0;
                            bool t1040da = false;
                            Ste_Wge(conn_dbs, TAmt1, QtrEnd, QtrSt, EmpWhere, ref RCd4, ref RCd3, ref RCd2, RCd1, RecFld3,
                                ref RecFld4, RecFld5, ref RecFld6, SelFld2, ref TxbGrs_Ann, ref TxbGrs,
                                ref tDsbRec, ref tUnpRec, ref tGrsRec, ref tWgeRec, ref tStrWks, tAmt, tTxbGrs,
                                ref dotreg, CSQL, ref i,
                                ref tWge, ref tGrs, ref tUnp, ref tDsb, ref tEhtRec, ref EhtGrs, GlobalValues.RptCk2 == 1, ctl_num, ref WgeEht,
                                ylbound, t1040da);

                            bool IsIncludeThis = false;
                            // A row is printed only when at least one of these eight figures is
                            // non-zero; an employee whose figures are all zero adds nothing to the
                            // totals.
                            if (TxbGrs_Ann != 0 || TxbGrs != 0 || tEhtRec != 0 || EhtGrs != 0 || tWge != 0 || tGrs != 0 || tUnp != 0 || tDsb != 0)
                                IsIncludeThis = true;
                            if (IsIncludeThis)
                            {
                                rpt_lns[1] = TAmt1.ToString();
                                rpt_lns[2] = arRpt_SelFld1[2].Trim() + ", " + arRpt_SelFld1[3].Trim() + " " + arRpt_SelFld1[4].Trim();
                                rpt_lns[3] = MBString.Str_Fmt_Num(TxbGrs_Ann, 0);
                                rpt_lns[4] = MBString.Str_Fmt_Num(WgeEht, 0);
                                // The rate is a percentage: with an annual gross of 50,000 and a
                                // dftrte of 1.95, this gives 50,000 × 0.0195 = 975.00. Each row is
                                // rounded to cents, with a half cent going away from zero, before
                                // it is added, so the total due is the sum of the rounded row
                                // amounts.
                                decimal amountDue = Math.Round(TxbGrs_Ann * (dftrte / 100), 2, MidpointRounding.AwayFromZero);
                                rpt_lns[5] = MBString.Str_Fmt_Num(amountDue, 0);
                                ReportUtilities.Rpt_Usg_Str(conn_dbs, "employ.recnum,payrec*empnme,payrec*taxgrs,payrec*ehtamt,payrec*ehtdue",
                                    RptLns[1], rpt_lns, ref fReportHeader, ref rlbound, ref GlobalValues.RptHdr);

                                // These three sums become the total line; they only grow for
                                // employees that passed the non-zero check above.
                                Ttle_num += TxbGrs_Ann;
                                CurStr += WgeEht;
                                EHTAmt_Ann += amountDue;
                            }
                        }

                        if (!stopped)
                        {
                            // The totals reuse slots 1 to 3 of the same rpt_lns array that held
                            // the row values, and RptLns[3] maps them to the taxgrs, ehtamt and
                            // ehtdue columns.
                            rpt_lns[1] = MBString.Str_Fmt_Num(Ttle_num, 0);
                            rpt_lns[2] = MBString.Str_Fmt_Num(CurStr, 0);
                            rpt_lns[3] = MBString.Str_Fmt_Num(EHTAmt_Ann, 0);

                            ReportUtilities.Rpt_Wid_Orp(conn_dbs, "2,3", RptLns, GlobalValues.RptHdr, ref fReportHeader,
                                ref rlbound);
                            ReportUtilities.Rpt_Usg_Str(conn_dbs, "", RptLns[2], rpt_lns, ref fReportHeader, ref rlbound,
                                ref GlobalValues.RptHdr);
                            ReportUtilities.Rpt_Usg_Str(conn_dbs, "payrec*taxgrs,payrec*ehtamt,payrec*ehtdue", RptLns[3], rpt_lns,
                                ref fReportHeader, ref rlbound, ref GlobalValues.RptHdr, eRowType.Data);
                            ReportUtilities.Rpt_Usg_Str(conn_dbs, "", RptLns[4], rpt_lns, ref fReportHeader, ref rlbound,
                                ref GlobalValues.RptHdr, eRowType.Data);

                            // The rate line shows the same dftrte that was used in each row,
                            // formatted as currency and followed by a percent sign.
                            rpt_lns[1] = MBString.Str_Fmt_Cur(dftrte) + " %";
                            ReportUtilities.Rpt_Usg_Str(conn_dbs, "payrec*ehtprc", RptLns[5], rpt_lns, ref fReportHeader, ref rlbound,
                                ref GlobalValues.RptHdr);


                            // The report is closed only on this path, so a stopped run or a failed
                            // Rpt_Chk_Scr never reaches Rpt_End_Rpt.
                            ReportUtilities.Rpt_End_Rpt(conn_dbs, ref fReportHeader);
                        }
                    }


                    // Restores the selection saved at the start; this runs on a stop or a failed
                    // Rpt_Chk_Scr, but not when an exception is thrown.
                    GlobalValues.RepSel = SelString;
                }
            }
            catch (CustomErrorException ex)
            {
                // CustomErrorException, which includes the missing control number error, is logged
                // and rethrown unchanged, so the caller still sees its own message.
                Log.Exception(ex);
                throw;
            }
            catch (NoRecordsFoundException ex)
            {
                Log.Exception(ex);
                throw;
            }
            catch (Exception ex)
            {
                Log.Exception(ex);
                // Any other failure is logged and then wrapped, with the method name added to the
                // front of its message, so every exception that leaves this method is one of the
                // two custom types.
                throw new CustomErrorException("Error in Rpt05010471. " + ex.Message);
            }
            finally
            {
                // The finally block runs on every exit, including thrown exceptions, so the
                // caller's DataField values come back even when RepSel is not restored.
                ReportObjects.DataField1[1] = RecFld1;
                ReportObjects.DataField2[1] = RecFld2;
            }
        }
    }
}
