/*
 * Builds two payroll hours reports from a query, one grouped by job and one by pay group, each
 * with a line per employee, a subtotal per group and a grand total. Each method reads the header
 * template, SQL and name-order switch from GlobalValues, replaces the pay type placeholders in the
 * shared header, runs the query and walks the sorted rows with nested loops keyed on group and
 * employee. Every row adds to three sets of running totals (employee, group, report), and each set
 * is printed and cleared at its own break. Rows must arrive sorted by group and then by employee,
 * because a block ends at the first row whose key differs. Printing, page counting and drill-down
 * links all go through ReportUtilities, with tmpHdr1, slash1 and rptPgs passed by ref so that
 * every call shares the same layout state.
 */
using System;
using System.Linq;
using ZalriRix.ReportManager;
using eRowType = ZalriRix.ReportManager.PageObject.eRowType;
using ZalriRix.StringUtilities;
using ZalriRix.NumberUtilities;
using ZalriRix.DateUtilities;
using ZalriRix.FileSystemUtilities;
using System.Windows.Forms;
using ZalriRix.BusinessObjects;
using ZalriRix.BusinessLogic;
using ZalriRix.DataAccess;
using ZalriRix.PrintingUtilities;
using ZalriRix.DrillDown;
using NorveTor.SQL;

namespace ZalriRix.Reporting
{
    public partial class PayrollReports
    {
        #region Rpt05010841
        /// <summary>
        /// Job report: a header per job, a line per employee with regular, overtime and premium
        /// hours, their sum and the extended amount, then a subtotal per job and a grand total. If
        /// one job's rows are not next to each other in the result, that job is printed as two
        /// separate blocks.
        /// </summary>
        public static void Rpt05010841(string[] RptLns, ZalriRix.DrillDown.Controller drillDownController)
        {
            try
            {
                // The using block disposes the connection when the method leaves, whether it
                // returns early or throws.
                using (NorveTor.SQL.Connection cn = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
                {
                    var tmpTxt = string.Empty;
                    int rptPgs = 0;

                    // This array is indexed by the cast eSystemPayType values, and only those
                    // three slots are filled.
                    var payTypes = new string[5];
                    payTypes[(int)eSystemPayType.Regularpay] = BusinessLogic.Payroll.GetDefaultPayTypeShortName(cn, (int)eSystemPayType.Regularpay);
                    payTypes[(int)eSystemPayType.Overtimepay] = BusinessLogic.Payroll.GetDefaultPayTypeShortName(cn, (int)eSystemPayType.Overtimepay);
                    payTypes[(int)eSystemPayType.Premiumpay] = BusinessLogic.Payroll.GetDefaultPayTypeShortName(cn, (int)eSystemPayType.Premiumpay);

                    // The replacements are written back into the shared GlobalValues.RptHdr, so
                    // the header keeps the short names after this call. tmpHdr1 and tmpHdr3 are
                    // copied after the replacements, so they already hold the names.
                    ZalriRix.ReportManager.GlobalValues.RptHdr = ZalriRix.ReportManager.GlobalValues.RptHdr.Replace("paytyp*regpay", payTypes[(int)eSystemPayType.Regularpay]);
                    ZalriRix.ReportManager.GlobalValues.RptHdr = ZalriRix.ReportManager.GlobalValues.RptHdr.Replace("paytyp*ovtpay", payTypes[(int)eSystemPayType.Overtimepay]);
                    ZalriRix.ReportManager.GlobalValues.RptHdr = ZalriRix.ReportManager.GlobalValues.RptHdr.Replace("paytyp*prmpay", payTypes[(int)eSystemPayType.Premiumpay]);
                    var tmpHdr1 = ZalriRix.ReportManager.GlobalValues.RptHdr;
                    var tmpHdr3 = ZalriRix.ReportManager.GlobalValues.RptHdr;
                    var slash1 = 0;
                    var tmpLne1 = string.Empty;

                    // Str_Nxt_Str takes tmpHdr3 by ref, so each pass shortens it, and the loop
                    // runs until it is empty. The numeric value read with the tab separator is
                    // added to slash1, which every printing call below takes by ref together with
                    // tmpHdr1.
                    while (tmpHdr3.Length > 0)
                    {
                        slash1 = slash1 + (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref tmpHdr3, "\t"));
                        tmpLne1 = MBString.Str_Nxt_Str(2, ref tmpHdr3, ZalriRix.ReportManager.GlobalValues.CrtLnf);
                    }

                    // Value array for the header, detail and total lines. It is filled from slot 1
                    // and reused from line to line, so a line may carry values left over from an
                    // earlier one.
                    var tmpFlds = new string[15];
                    var tmpFlds1 = string.Empty;

                    // RptCk1 == 1 changes both the sort (employee name instead of employee number
                    // within a job) and the name layout below. The whole SQL is lowercased so the
                    // clause can be matched, and it stays lowercased even when the clause is not
                    // found.
                    if (ZalriRix.ReportManager.GlobalValues.RptCk1 == 1)
                    {
                        ZalriRix.ReportManager.GlobalValues.RptSql = ZalriRix.ReportManager.GlobalValues.RptSql.ToLower().Replace("order by tmcdln.jobnum,payrec.empnum", "order by tmcdln.jobnum,employ.fullst");
                    }
                    // tmpFlds1 receives the field list of the result. It names the columns for the
                    // body and label lines, and its comma count sizes tmpArr2.
                    var rowData1 = cn.ReadData(ZalriRix.ReportManager.GlobalValues.RptSql, false, out tmpFlds1);
                    var tmparr1 = rowData1.GetFieldData();
                    var recCnt1 = tmparr1.Count;
                    // Field count is the comma count plus one: "a,b,c" has 2 commas, so 3 fields,
                    // and tmpArr2 gets 4 slots so that fields can be addressed from 1 to 3.
                    var tmpNum2 = (MBString.Str_Ins_Cnt(tmpFlds1, ",")) + 1;
                    var tmpArr2 = new string[tmpNum2 + 1];

                    // With no rows, the stop light is set red and NoRecordsFoundException is
                    // thrown. The matching catch logs it and rethrows it unwrapped.
                    if (recCnt1 == 0)
                    {
                        PrintingStopLight.IsRed = true;
                        throw new NoRecordsFoundException();
                    }
                    var tmpArg1 = tmpFlds1;

                    // When Rpt_Chk_Scr returns -1, the method ends quietly with the stop light
                    // red, before anything is printed.
                    if (ZalriRix.ReportManager.StandardReports.Rpt_Chk_Scr(ref tmpArg1) == -1)
                    {
                        PrintingStopLight.IsRed = true;
                        return;
                    }

                    // The three running totals: tmpSbt per employee, tmpOTl per job and tmpRpt for
                    // the whole report. Every row adds to all three. Slots 1 to 5 are printed in
                    // order as the reghrs, ovthrs, prmhrs, wrkhrs and grswge columns.
                    var tmpOTl = new decimal[6];
                    var tmpRpt = new decimal[6];
                    var tmpSbt = new decimal[6];
                    var i = 0;
                    decimal empl2 = default(decimal);
                    decimal empl1 = default(decimal);
                    decimal empl2a = default(decimal);
                    decimal empl1a = default(decimal);
                    var tmpNum1 = 0;
                    // True once the current job's header has been printed. It is cleared at each
                    // job break so the next job gets its own header.
                    var prtemp = false;

                    var filter = string.Empty;
                    // Where text built from the pay period, check date and status columns. It is
                    // the base of every hours drill-down filter below.
                    ZalriRix.ReportManager.ReportUtilities.Rpt_Whr_Rpt(cn, "payrec.payprd,payrec.chkdte,payrec.status", ref filter);

                    // One pass per job block. i only advances inside the innermost loop, so after
                    // a job break this loop starts again at row i, which is the first row of the
                    // next job.
                    while (i < tmparr1.Count)
                    {
                        tmpArr2 = MBString.ConvertToStringArray(tmparr1[i]);

                        // DoEvents lets the UI process messages, including one that may set the
                        // stop light. The check runs once per job, and returning here skips
                        // Rpt_End_Rpt.
                        Application.DoEvents();

                        if (PrintingStopLight.IsRed) { return; }

                        // Column 1 is the job key. empl1 holds the current job and empl2 the key
                        // of the most recently read row, and the loop below runs once per employee
                        // of the job.
                        empl1 = MBString.Str_Num_Val(tmpArr2[1]);
                        empl2 = empl1;

                        while (empl1 == empl2)
                        {
                            // Column 3 is the employee key, tracked the same way with empl1a and
                            // empl2a.
                            empl1a = MBString.Str_Num_Val(tmpArr2[3]);
                            empl2a = empl1a;

                            // For the first employee of a job only: the header line with "job
                            // number - name" from column 2, its drill-down from the job name to
                            // actrec.recnum, then the GroupBdy line filled from the raw row.
                            if (prtemp == false)
                            {
                                tmpFlds[1] = empl1 + " - " + tmpArr2[2];
                                ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(cn, "tmcdln*jobnme", RptLns[(int)eJobGroupBody.GroupHdr], tmpFlds, ref tmpHdr1, ref slash1, ref ZalriRix.ReportManager.GlobalValues.RptHdr, eRowType.Detail);

                                // GetBottomDetailRows and CodedReportMiracleWorker get the same
                                // line and the shared rptPgs, so the page count carries over
                                // across every printed line.
                                tmpTxt = ZalriRix.ReportManager.ReportUtilities.GetBottomDetailRows(RptLns[(int)eJobGroupBody.GroupHdr] + ZalriRix.ReportManager.GlobalValues.CrtLnf, tmpHdr1, ref rptPgs);
                                ZalriRix.ReportManager.ReportUtilities.CodedReportMiracleWorker(RptLns[(int)eJobGroupBody.GroupHdr], tmpTxt, drillDownController, ref rptPgs, "actrec.recnum", "tmcdln*jobnme");

                                ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(cn, tmpFlds1, RptLns[(int)eJobGroupBody.GroupBdy], tmpArr2, ref tmpHdr1, ref slash1, ref ZalriRix.ReportManager.GlobalValues.RptHdr, eRowType.Detail);

                                prtemp = true;
                            }

                            // One pass per row with the same job and employee. It stops as soon as
                            // either key of the next row differs.
                            while ((empl1 == empl2) && (empl1a == empl2a))
                            {
                                // Column 4 picks the slot for this row's quantity. A value outside
                                // 0 to 5 throws IndexOutOfRangeException, which the last catch
                                // wraps in CustomErrorException.
                                tmpNum1 = (int)MBString.Str_Num_Val(tmpArr2[4]);
                                var tmpQt1 = MBString.Str_Num_Val(tmpArr2[5]);
                                var tmpRt1 = MBString.Str_Num_Val(tmpArr2[6]);
                                // Extended amount is quantity times rate, rounded to 2 places away
                                // from zero: 7.5 × 12.345 = 92.5875 gives 92.59, and 1 × 0.125
                                // gives 0.13 where the default banker's rounding would give 0.12.
                                var tmpBl1 = Math.Round(tmpQt1 * tmpRt1, 2, MidpointRounding.AwayFromZero);
                                // The quantity goes into its own pay type slot and into the Grswge
                                // slot, so Grswge sums quantity over all pay types. The amount
                                // only goes into Gpravl.
                                tmpOTl[tmpNum1] = tmpOTl[tmpNum1] + tmpQt1;
                                tmpSbt[tmpNum1] = tmpSbt[tmpNum1] + tmpQt1;
                                tmpRpt[tmpNum1] = tmpRpt[tmpNum1] + tmpQt1;
                                tmpOTl[(int)ePayrollTypes.Grswge] = tmpOTl[(int)ePayrollTypes.Grswge] + tmpQt1;
                                tmpSbt[(int)ePayrollTypes.Grswge] = tmpSbt[(int)ePayrollTypes.Grswge] + tmpQt1;
                                tmpRpt[(int)ePayrollTypes.Grswge] = tmpRpt[(int)ePayrollTypes.Grswge] + tmpQt1;
                                tmpOTl[(int)ePayrollTypes.Gpravl] = tmpOTl[(int)ePayrollTypes.Gpravl] + tmpBl1;
                                tmpSbt[(int)ePayrollTypes.Gpravl] = tmpSbt[(int)ePayrollTypes.Gpravl] + tmpBl1;
                                tmpRpt[(int)ePayrollTypes.Gpravl] = tmpRpt[(int)ePayrollTypes.Gpravl] + tmpBl1;
                                // The name is rebuilt on every row, but only the last row's text
                                // is printed for the employee. For columns 7, 8, 9 = "Lee", "Ann",
                                // "B": with RptCk1 set the text is "Lee, Ann B", otherwise "Ann B
                                // Lee", or "Ann Lee" when column 9 is empty.
                                if (ZalriRix.ReportManager.GlobalValues.RptCk1 == 1)
                                {
                                    tmpTxt = tmpArr2[7] + ", " + tmpArr2[8] + " " + tmpArr2[9];
                                }
                                else
                                {
                                    tmpTxt = tmpArr2[8];
                                    if (tmpArr2[9].Length > 0)
                                    {
                                        tmpTxt = tmpTxt + " " + tmpArr2[9];
                                    }
                                    tmpTxt = tmpTxt + " " + tmpArr2[7];
                                }
                                // The row array is replaced with an empty one of the same size.
                                // After the last row it stays empty, because no new row is read
                                // into it.
                                tmpArr2 = new string[tmpArr2.GetUpperBound(0) + 1];

                                // The next row's keys go into empl2 and empl2a. Past the end, both
                                // are set to -1 so every loop ends and the final employee and job
                                // breaks run, as long as no real key is -1.
                                i = i + 1;
                                if (i < tmparr1.Count)
                                {
                                    tmpArr2 = MBString.ConvertToStringArray(tmparr1[i]);
                                    empl2 = MBString.Str_Num_Val(tmpArr2[1]);
                                    empl2a = MBString.Str_Num_Val(tmpArr2[3]);
                                }
                                else
                                {
                                    empl2 = -1;
                                    empl2a = -1;
                                }

                            }
                            // The innermost loop only exits when a key has changed, so this runs
                            // once per employee block. It prints the employee's line from tmpSbt.
                            if ((empl2a != empl1a) || (empl2 != empl1))
                            {
                                tmpFlds[1] = empl1a.ToString();
                                tmpFlds[2] = tmpTxt;
                                tmpFlds[3] = MBString.Str_Fmt_Num(tmpSbt[1]);
                                tmpFlds[4] = MBString.Str_Fmt_Num(tmpSbt[2]);
                                tmpFlds[5] = MBString.Str_Fmt_Num(tmpSbt[3]);
                                tmpFlds[6] = MBString.Str_Fmt_Num(tmpSbt[4]);
                                tmpFlds[7] = MBString.Str_Fmt_Num(tmpSbt[5]);
                                // Expression naming wrkhrs and then reghrs + ovthrs + prmhrs, with
                                // the tokens divided by the CHR167 marker and CHR164 after wrkhrs.
                                // It is passed with the list of columns it covers and the Total
                                // row type.
                                var tmpLn1 = "tmcdln*wrkhrs" + ZalriRix.ReportManager.GlobalValues.CHR164 + ZalriRix.ReportManager.GlobalValues.CHR167 + "tmcdln*reghrs" + ZalriRix.ReportManager.GlobalValues.CHR167 + "+" + ZalriRix.ReportManager.GlobalValues.CHR167 + "tmcdln*ovthrs" + ZalriRix.ReportManager.GlobalValues.CHR167 + "+" + ZalriRix.ReportManager.GlobalValues.CHR167 + "tmcdln*prmhrs" + ZalriRix.ReportManager.GlobalValues.CHR167;
                                ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(cn, "payrec.empnum,tmcdln*empnme,tmcdln*reghrs,tmcdln*ovthrs,tmcdln*prmhrs,tmcdln*wrkhrs,tmcdln*grswge", RptLns[(int)eJobGroupBody.Detail], tmpFlds, ref tmpHdr1, ref slash1, ref ZalriRix.ReportManager.GlobalValues.RptHdr, "tmcdln*empnme,tmcdln*reghrs,tmcdln*ovthrs,tmcdln*prmhrs,tmcdln*wrkhrs", tmpLn1, eRowType.Total);

                                // Drill-down from the employee number to employ.recnum.
                                tmpTxt = ZalriRix.ReportManager.ReportUtilities.GetBottomDetailRows(RptLns[(int)eJobGroupBody.Detail] + ZalriRix.ReportManager.GlobalValues.CrtLnf, tmpHdr1, ref rptPgs);
                                ZalriRix.ReportManager.ReportUtilities.CodedReportMiracleWorker(RptLns[(int)eJobGroupBody.Detail], tmpTxt, drillDownController, ref rptPgs, "employ.recnum", "payrec.empnum");
                                //DrillDown
                                var tmpFl1 = filter + " And payrec.empnum = " + empl1a.ToString() + " And tmcdln.jobnum = " + empl1.ToString();
                                // Each hours column links to 70000160.RPF, filtered to this
                                // employee, this job and system pay type 1, 2 or 3. For example:
                                // filter + " And payrec.empnum = 42 And tmcdln.jobnum = 7 And
                                // paytyp.systyp = 2".
                                ZalriRix.ReportManager.ReportUtilities.CodedReportMiracleWorker(RptLns[(int)eJobGroupBody.Detail], tmpTxt, drillDownController, ref rptPgs, "", "tmcdln*reghrs", "70000160.RPF", tmpFl1 + " And paytyp.systyp = 1");
                                ZalriRix.ReportManager.ReportUtilities.CodedReportMiracleWorker(RptLns[(int)eJobGroupBody.Detail], tmpTxt, drillDownController, ref rptPgs, "", "tmcdln*ovthrs", "70000160.RPF", tmpFl1 + " And paytyp.systyp = 2");
                                ZalriRix.ReportManager.ReportUtilities.CodedReportMiracleWorker(RptLns[(int)eJobGroupBody.Detail], tmpTxt, drillDownController, ref rptPgs, "", "tmcdln*prmhrs", "70000160.RPF", tmpFl1 + " And paytyp.systyp = 3");

                                // Clears the employee subtotal so the next employee starts from
                                // zero.
                                tmpSbt = new decimal[6];
                            }
                            // Job break: Rpt_Wid_Orp is called with lines "4,5", then the Group
                            // line is printed while tmpFlds still holds the last employee's
                            // values, then the job totals from tmpOTl are printed as a
                            // ReportSubTotal row.
                            if (empl2 != empl1)
                            {
                                ZalriRix.ReportManager.ReportUtilities.Rpt_Wid_Orp(cn, "4,5", RptLns, ZalriRix.ReportManager.GlobalValues.RptHdr, ref tmpHdr1, ref slash1);
                                ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(cn, tmpFlds1, RptLns[(int)eJobGroupBody.Group], tmpFlds, ref tmpHdr1, ref slash1, ref ZalriRix.ReportManager.GlobalValues.RptHdr);
                                tmpFlds[1] = MBString.Str_Fmt_Num(tmpOTl[1]);
                                tmpFlds[2] = MBString.Str_Fmt_Num(tmpOTl[2]);
                                tmpFlds[3] = MBString.Str_Fmt_Num(tmpOTl[3]);
                                tmpFlds[4] = MBString.Str_Fmt_Num(tmpOTl[4]);
                                tmpFlds[5] = MBString.Str_Fmt_Num(tmpOTl[5]);

                                ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(cn, "tmcdln*reghrs,tmcdln*ovthrs,tmcdln*prmhrs,tmcdln*wrkhrs,tmcdln*grswge", RptLns[(int)eJobGroupBody.Total], tmpFlds, ref tmpHdr1, ref slash1, ref ZalriRix.ReportManager.GlobalValues.RptHdr, eRowType.ReportSubTotal);

                                // Resets so the next job prints its header and starts its totals
                                // from zero.
                                prtemp = false;
                                tmpOTl = new decimal[6];
                                tmpSbt = new decimal[6];
                            }
                        }
                    }

                    // After all rows: Rpt_Wid_Orp with lines "6,7", then the total label line,
                    // then the grand totals. All five slots are formatted with Str_Fmt_Cur, while
                    // the employee and job lines use Str_Fmt_Num.
                    ZalriRix.ReportManager.ReportUtilities.Rpt_Wid_Orp(cn, "6,7", RptLns, ZalriRix.ReportManager.GlobalValues.RptHdr, ref tmpHdr1, ref slash1);
                    ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(cn, tmpFlds1, RptLns[(int)eJobGroupBody.TotalLabel], tmpFlds, ref tmpHdr1, ref slash1, ref ZalriRix.ReportManager.GlobalValues.RptHdr);
                    for (i = 1; i < 6; i++)
                    {
                        tmpFlds[i] = MBString.Str_Fmt_Cur(tmpRpt[i]);
                    }

                    ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(cn, "tmcdln*reghrs,tmcdln*ovthrs,tmcdln*prmhrs,tmcdln*wrkhrs,tmcdln*grswge", RptLns[(int)eJobGroupBody.Totals], tmpFlds, ref tmpHdr1, ref slash1, ref ZalriRix.ReportManager.GlobalValues.RptHdr, eRowType.ReportTotal);
                    // Only reached when every row has been processed. Returns on cancel or on
                    // Rpt_Chk_Scr do not get here.
                    ZalriRix.ReportManager.ReportUtilities.Rpt_End_Rpt(cn, ref tmpHdr1);
                }
            }
            catch (CustomErrorException wEx)
            {
                // Logged and rethrown as is, so it is not wrapped a second time by the last catch.
                Sage.Diagnostics.Log.Exception(wEx);
                throw (wEx);
            }
            catch (NoRecordsFoundException nEx)
            {
                Sage.Diagnostics.Log.Exception(nEx);
                throw (nEx);
            }
            catch (Exception Ex)
            {
                // Any other error is logged and replaced by a CustomErrorException whose message
                // starts with the method name.
                Sage.Diagnostics.Log.Exception(Ex);
                throw new CustomErrorException("Error in Rpt05010841. " + Ex.Message);
            }
        }
        #endregion

        #region Rpt05010861
        /// <summary>
        /// Passes null as the drill-down controller to every link call of the full overload.
        /// </summary>
        public static void Rpt05010861(string[] RptLns)
        {
            Rpt05010861(RptLns, null);

        }
        /// <param name="RptLns">Must be 7 lines long.</param>
        public static void Rpt05010861(string[] RptLns, ZalriRix.DrillDown.Controller drillDownController)
        {
            // Same flow as Rpt05010841, but grouped by pay group and with no body line under the
            // group header. RptLns is indexed directly: 2 for the employee line, 3 for the group
            // line, 4 for the subtotal, 5 for the label and 6 for the totals.
            try
            {
                using (NorveTor.SQL.Connection cn = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
                {
                    var tmpTxt = string.Empty;
                    var rptPgs = 0;
                    var payTypes = new string[5];
                    payTypes[(int)eSystemPayType.Regularpay] = ZalriRix.BusinessLogic.Payroll.GetDefaultPayTypeShortName(cn, (int)eSystemPayType.Regularpay);
                    payTypes[(int)eSystemPayType.Overtimepay] = ZalriRix.BusinessLogic.Payroll.GetDefaultPayTypeShortName(cn, (int)eSystemPayType.Overtimepay);
                    payTypes[(int)eSystemPayType.Premiumpay] = ZalriRix.BusinessLogic.Payroll.GetDefaultPayTypeShortName(cn, (int)eSystemPayType.Premiumpay);
                    ZalriRix.ReportManager.GlobalValues.RptHdr = ZalriRix.ReportManager.GlobalValues.RptHdr.Replace("paytyp*regpay", payTypes[(int)eSystemPayType.Regularpay]);
                    ZalriRix.ReportManager.GlobalValues.RptHdr = ZalriRix.ReportManager.GlobalValues.RptHdr.Replace("paytyp*ovtpay", payTypes[(int)eSystemPayType.Overtimepay]);
                    ZalriRix.ReportManager.GlobalValues.RptHdr = ZalriRix.ReportManager.GlobalValues.RptHdr.Replace("paytyp*prmpay", payTypes[(int)eSystemPayType.Premiumpay]);
                    var tmpHdr1 = ZalriRix.ReportManager.GlobalValues.RptHdr;
                    var tmpHdr3 = ZalriRix.ReportManager.GlobalValues.RptHdr;
                    var slash1 = 0;
                    var tmpLne1 = string.Empty;
                    while (tmpHdr3.Length > 0)
                    {
                        slash1 = slash1 + (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref tmpHdr3, "\t"));
                        tmpLne1 = MBString.Str_Nxt_Str(2, ref tmpHdr3, ZalriRix.ReportManager.GlobalValues.CrtLnf);
                    }
                    var tmpFlds = new string[15];
                    var tmpFlds1 = string.Empty;
                    if (ZalriRix.ReportManager.GlobalValues.RptCk1 == 1)
                    {
                        // Only the employee key is swapped for the name. paytyp.systyp stays the
                        // third sort key.
                        ZalriRix.ReportManager.GlobalValues.RptSql = ZalriRix.ReportManager.GlobalValues.RptSql.ToLower().Replace("order by tmcdln.paygrp,payrec.empnum,paytyp.systyp", "order by tmcdln.paygrp,employ.fullst,paytyp.systyp");
                    }
                    var rowData1 = cn.ReadData(ZalriRix.ReportManager.GlobalValues.RptSql, false, out tmpFlds1);
                    // Column layout: 9 is the pay group key, 8 its name, 1 the employee key, 2 the
                    // slot, 3 the quantity, 4 the rate, and 5 to 7 the name parts.
                    var tmpDataTable = rowData1.GetFieldData();
                    var recCnt1 = tmpDataTable.Count;
                    var tmpNum2 = (MBString.Str_Ins_Cnt(tmpFlds1, ",")) + 1;
                    var tmpArr2 = new string[tmpNum2 + 1];
                    if (recCnt1 == 0)
                    {
                        ZalriRix.PrintingUtilities.PrintingStopLight.IsRed = true;
                        throw new ZalriRix.ReportManager.NoRecordsFoundException();
                    }
                    var tmpArg1 = tmpFlds1;
                    if (ZalriRix.ReportManager.StandardReports.Rpt_Chk_Scr(ref tmpArg1) == -1)
                    {
                        ZalriRix.PrintingUtilities.PrintingStopLight.IsRed = true;
                        return;
                    }
                    //'Totals
                    var tmpOTl = new decimal[6];
                    var tmpRpt = new decimal[6];
                    var tmpSbt = new decimal[6];
                    var tmpWhr = string.Empty;
                    // Unlike the job report, the drill-down base also covers the job and system
                    // pay type columns.
                    ZalriRix.ReportManager.ReportUtilities.Rpt_Whr_Rpt(cn, "payrec.payprd,payrec.chkdte,payrec.status,tmcdln.jobnum,paytyp.systyp", ref tmpWhr);
                    var i = 0;
                    decimal empl2 = default(decimal);
                    decimal empl1 = default(decimal);
                    decimal empl2a = default(decimal);
                    decimal empl1a = default(decimal);
                    var tmpNum1 = 0;
                    var prtemp = false;
                    while (i < tmpDataTable.Count)
                    {
                        tmpArr2 = MBString.ConvertToStringArray(tmpDataTable[i]);
                        Application.DoEvents();
                        if (PrintingStopLight.IsRed)
                        {
                            return;
                        }
                        // The group key comes from column 9 and the employee key from column 1.
                        empl1 = MBString.Str_Num_Val(tmpArr2[9]);
                        empl2 = empl1;

                        while (empl1 == empl2)
                        {
                            empl1a = MBString.Str_Num_Val(tmpArr2[1]);
                            empl2a = empl1a;
                            // The header shows "group number - name" and links the pay group name
                            // to paygrp.recnum.
                            if (prtemp == false)
                            {
                                tmpFlds[1] = empl1 + " - " + tmpArr2[8];
                                ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(cn, "tmcdln*pygpnm", RptLns[(int)eJobGroupBody.GroupHdr], tmpFlds, ref tmpHdr1, ref slash1, ref ZalriRix.ReportManager.GlobalValues.RptHdr, eRowType.Detail);
                                tmpTxt = ZalriRix.ReportManager.ReportUtilities.GetBottomDetailRows(RptLns[(int)eJobGroupBody.GroupHdr] + ZalriRix.ReportManager.GlobalValues.CrtLnf, tmpHdr1, ref rptPgs);
                                ZalriRix.ReportManager.ReportUtilities.CodedReportMiracleWorker(RptLns[(int)eJobGroupBody.GroupHdr], tmpTxt, drillDownController, ref rptPgs, "paygrp.recnum", "tmcdln*pygpnm");
                                prtemp = true;
                            }
                            // Same per-row accumulation as the job report, using this query's
                            // column positions.
                            while ((empl1 == empl2) && (empl1a == empl2a))
                            {
                                tmpNum1 = (int)MBString.Str_Num_Val(tmpArr2[2]);
                                var tmpQt1 = MBString.Str_Num_Val(tmpArr2[3]);
                                var tmpRt1 = MBString.Str_Num_Val(tmpArr2[4]);
                                var tmpBl1 = Math.Round(tmpQt1 * tmpRt1, 2, MidpointRounding.AwayFromZero);
                                tmpOTl[tmpNum1] = tmpOTl[tmpNum1] + tmpQt1;
                                tmpSbt[tmpNum1] = tmpSbt[tmpNum1] + tmpQt1;
                                tmpRpt[tmpNum1] = tmpRpt[tmpNum1] + tmpQt1;
                                tmpOTl[(int)ZalriRix.ReportManager.ePayrollTypes.Grswge] = tmpOTl[(int)ZalriRix.ReportManager.ePayrollTypes.Grswge] + tmpQt1;
                                tmpSbt[(int)ZalriRix.ReportManager.ePayrollTypes.Grswge] = tmpSbt[(int)ZalriRix.ReportManager.ePayrollTypes.Grswge] + tmpQt1;
                                tmpRpt[(int)ZalriRix.ReportManager.ePayrollTypes.Grswge] = tmpRpt[(int)ZalriRix.ReportManager.ePayrollTypes.Grswge] + tmpQt1;
                                tmpOTl[(int)ZalriRix.ReportManager.ePayrollTypes.Gpravl] = tmpOTl[(int)ZalriRix.ReportManager.ePayrollTypes.Gpravl] + tmpBl1;
                                tmpSbt[(int)ZalriRix.ReportManager.ePayrollTypes.Gpravl] = tmpSbt[(int)ZalriRix.ReportManager.ePayrollTypes.Gpravl] + tmpBl1;
                                tmpRpt[(int)ZalriRix.ReportManager.ePayrollTypes.Gpravl] = tmpRpt[(int)ZalriRix.ReportManager.ePayrollTypes.Gpravl] + tmpBl1;
                                if (ZalriRix.ReportManager.GlobalValues.RptCk1 == 1)
                                {
                                    tmpTxt = tmpArr2[5] + ", " + tmpArr2[6] + " " + tmpArr2[7];
                                }
                                else
                                {
                                    tmpTxt = tmpArr2[6];
                                    if (tmpArr2[7].Length > 0)
                                    {
                                        tmpTxt = tmpTxt + " " + tmpArr2[7];
                                    }
                                    tmpTxt = tmpTxt + " " + tmpArr2[5];
                                }
                                tmpArr2 = new string[tmpArr2.GetUpperBound(0) + 1];

                                i = i + 1;
                                if (i < tmpDataTable.Count)
                                {
                                    tmpArr2 = MBString.ConvertToStringArray(tmpDataTable[i]);
                                    empl2 = MBString.Str_Num_Val(tmpArr2[9]);
                                    empl2a = MBString.Str_Num_Val(tmpArr2[1]);
                                }
                                else
                                {
                                    empl2 = -1;
                                    empl2a = -1;
                                }


                            }

                            // Runs once per employee block, because the loop above only exits on a
                            // key change.
                            if ((empl2a != empl1a) || (empl2 != empl1))
                            {
                                tmpFlds[1] = empl1a.ToString();
                                tmpFlds[2] = tmpTxt;
                                tmpFlds[3] = MBString.Str_Fmt_Num(tmpSbt[1]);
                                tmpFlds[4] = MBString.Str_Fmt_Num(tmpSbt[2]);
                                tmpFlds[5] = MBString.Str_Fmt_Num(tmpSbt[3]);
                                tmpFlds[6] = MBString.Str_Fmt_Num(tmpSbt[4]);
                                tmpFlds[7] = MBString.Str_Fmt_Num(tmpSbt[5]);
                                var tmpLn1 = "tmcdln*wrkhrs" + ZalriRix.ReportManager.GlobalValues.CHR164 + ZalriRix.ReportManager.GlobalValues.CHR167 + "tmcdln*reghrs" + ZalriRix.ReportManager.GlobalValues.CHR167 + "+" + ZalriRix.ReportManager.GlobalValues.CHR167 + "tmcdln*ovthrs" + ZalriRix.ReportManager.GlobalValues.CHR167 + "+" + ZalriRix.ReportManager.GlobalValues.CHR167 + "tmcdln*prmhrs" + ZalriRix.ReportManager.GlobalValues.CHR167;
                                ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(cn, "payrec.empnum,tmcdln*empnme,tmcdln*reghrs,tmcdln*ovthrs,tmcdln*prmhrs,tmcdln*wrkhrs,tmcdln*grswge", RptLns[2], tmpFlds, ref tmpHdr1, ref slash1, ref ZalriRix.ReportManager.GlobalValues.RptHdr, "tmcdln*empnme,tmcdln*reghrs,tmcdln*ovthrs,tmcdln*prmhrs,tmcdln*wrkhrs", tmpLn1, eRowType.Total);
                                tmpTxt = ZalriRix.ReportManager.ReportUtilities.GetBottomDetailRows(RptLns[2] + ZalriRix.ReportManager.GlobalValues.CrtLnf, tmpHdr1, ref rptPgs);
                                ZalriRix.ReportManager.ReportUtilities.CodedReportMiracleWorker(RptLns[2], tmpTxt, drillDownController, ref rptPgs, "employ.recnum", "payrec.empnum");
                                //DrillDown
                                var tmpFl1 = tmpWhr + " And payrec.empnum = " + empl1a.ToString() + " And tmcdln.paygrp = " + empl1.ToString();
                                ZalriRix.ReportManager.ReportUtilities.CodedReportMiracleWorker(RptLns[2], tmpTxt, drillDownController, ref rptPgs, "", "tmcdln*reghrs", "70000161.RPF", tmpFl1 + " And paytyp.systyp = 1");
                                ZalriRix.ReportManager.ReportUtilities.CodedReportMiracleWorker(RptLns[2], tmpTxt, drillDownController, ref rptPgs, "", "tmcdln*ovthrs", "70000161.RPF", tmpFl1 + " And paytyp.systyp = 2");
                                ZalriRix.ReportManager.ReportUtilities.CodedReportMiracleWorker(RptLns[2], tmpTxt, drillDownController, ref rptPgs, "", "tmcdln*prmhrs", "70000161.RPF", tmpFl1 + " And paytyp.systyp = 3");

                                tmpSbt = new decimal[6];
                            }
                            // Pay group break: Rpt_Wid_Orp with lines "3,4", the group line, then
                            // the group totals as ReportSubTotal, and the same resets as in the
                            // job report.
                            if (empl2 != empl1)
                            {
                                ZalriRix.ReportManager.ReportUtilities.Rpt_Wid_Orp(cn, "3,4", RptLns, ZalriRix.ReportManager.GlobalValues.RptHdr, ref tmpHdr1, ref slash1);
                                ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(cn, tmpFlds1, RptLns[3], tmpFlds, ref tmpHdr1, ref slash1, ref ZalriRix.ReportManager.GlobalValues.RptHdr);
                                tmpFlds[1] = MBString.Str_Fmt_Num(tmpOTl[1]);
                                tmpFlds[2] = MBString.Str_Fmt_Num(tmpOTl[2]);
                                tmpFlds[3] = MBString.Str_Fmt_Num(tmpOTl[3]);
                                tmpFlds[4] = MBString.Str_Fmt_Num(tmpOTl[4]);
                                tmpFlds[5] = MBString.Str_Fmt_Num(tmpOTl[5]);
                                ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(cn, "tmcdln*reghrs,tmcdln*ovthrs,tmcdln*prmhrs,tmcdln*wrkhrs,tmcdln*grswge", RptLns[4], tmpFlds, ref tmpHdr1, ref slash1, ref ZalriRix.ReportManager.GlobalValues.RptHdr, eRowType.ReportSubTotal);
                                prtemp = false;
                                tmpOTl = new decimal[6];
                                tmpSbt = new decimal[6];

                            }

                        }
                    }
                    // Closing block: Rpt_Wid_Orp with lines "5,6", then the label, then the
                    // currency-formatted grand totals, then Rpt_End_Rpt.
                    ZalriRix.ReportManager.ReportUtilities.Rpt_Wid_Orp(cn, "5,6", RptLns, ZalriRix.ReportManager.GlobalValues.RptHdr, ref tmpHdr1, ref slash1);
                    ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(cn, tmpFlds1, RptLns[5], tmpFlds, ref tmpHdr1, ref slash1, ref ZalriRix.ReportManager.GlobalValues.RptHdr);
                    for (i = 1; i < 6; i++)
                    {
                        tmpFlds[i] = MBString.Str_Fmt_Cur(tmpRpt[i]);
                    }
                    ZalriRix.ReportManager.ReportUtilities.Rpt_Usg_Str(cn, "tmcdln*reghrs,tmcdln*ovthrs,tmcdln*prmhrs,tmcdln*wrkhrs,tmcdln*grswge", RptLns[6], tmpFlds, ref tmpHdr1, ref slash1, ref ZalriRix.ReportManager.GlobalValues.RptHdr, eRowType.ReportTotal);
                    ZalriRix.ReportManager.ReportUtilities.Rpt_End_Rpt(cn, ref tmpHdr1);
                }

            }
            catch (ZalriRix.ReportManager.CustomErrorException wEx)
            {
                Sage.Diagnostics.Log.Exception(wEx);
                throw (wEx);
            }
            catch (ZalriRix.ReportManager.NoRecordsFoundException nEx)
            {
                Sage.Diagnostics.Log.Exception(nEx);
                throw (nEx);
            }
            catch (Exception Ex)
            {
                Sage.Diagnostics.Log.Exception(Ex);
                throw new ZalriRix.ReportManager.CustomErrorException("Error in Rpt05010861. " + Ex.Message);
            }
        }
        #endregion

        #region Rpt05010881


        /// <summary>
        /// Forwards to the two-argument overload with a null drill-down controller.
        /// </summary>
        public static void Rpt05010881(string[] RptLns)
        {
            Rpt05010881(RptLns, null);

        }
        #endregion
    }
}
