/*
 * Builds a weekly certified payroll register from tab-separated strings of jobs, employees and pay
 * groups. Rpt05010661 checks the field list and the Period Ending selection, then gets the
 * certified jobs and their employees. For each employee it calls
 * GetStateCertifiedEmployeeInfoOnJob, which fills lists of pay group additions, fringe benefit
 * amounts and other adjustments, and prints them through Rpt_Usg_Str using line templates from
 * RptLns. GlobalValues.RptHdr, GlobalValues.RepSel, Lines and LineCount are changed by every
 * section, and each section is closed with Rpt_End_Rpt. PopulateEmployeeFringeBenefits turns a pay
 * group's benefit rows into fringe benefit entries, or passes the work to the employee-level
 * routine.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Linq;
using ZalriRix.ReportManager;
using ZalriRix.BusinessLogic;
using ZalriRix.DataAccess;
using ZalriRix.StringUtilities;
using ZalriRix.NumberUtilities;
using ZalriRix.DateUtilities;
using ZalriRix.PrintingUtilities;
using NorveTor.SQL;
using ZalriRix.PathUtilities;
using static ZalriRix.DateUtilities.MBDate;

//PROGRAM OVERVIEW:
//The Certified Payroll Register Report (R05010661) lists for each certified job and employee the pay group additions,
//the fringe benefits paid on behalf of the employee and the other adjustments for the week ending on the Period Ending selection.
namespace ZalriRix.Reporting
{
    public partial class PayrollReports
    {
        /// <summary>
        /// Prints the register into sections by job and employee; RptLns holds the line templates,
        /// read by index from 1 to 17. It ends with PrintingStopLight.IsRed set either by returning
        /// (bad field list) or by throwing (no Period Ending, no records).
        /// </summary>
        public static void Rpt05010661(string[] RptLns) {
            #region "Declarations"
                string[] Usg = { null, null };
                string[] Usg0 = { null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null };
                string[] Usg1 = { null, null, null, null, null, null, null, null };
                decimal[] RegHrs = { 0, 0, 0, 0, 0, 0, 0, 0, 0 };
                decimal[] OpTime = { 0, 0, 0, 0, 0, 0, 0, 0, 0 };
                decimal[] DblTim = { 0, 0, 0, 0, 0, 0, 0, 0, 0 };
                decimal[] RegAmt = { 0, 0, 0, 0, 0, 0, 0, 0, 0 };
                decimal[] OpAmt = { 0, 0, 0, 0, 0, 0, 0, 0, 0 };
                decimal[] DblAmt = { 0, 0, 0, 0, 0, 0, 0, 0, 0 };
                decimal[] AddTtl = { 0, 0, 0, 0, 0, 0, 0, 0, 0 };
            // Filled by Crt_Red_Ded and passed unchanged to GetStateCertifiedEmployeeInfoOnJob for
            // every employee.
            ClcAry[] ClcAry = null;
            int ClcCntr = 0;

            string ClcSql = string.Empty;
            string GetFld = string.Empty;
            string GetWhr = string.Empty;
            string GetStr = string.Empty;
            string Lines = string.Empty;
            // Running line count for the current section; Rpt_Usg_Str advances it by ref, and it
            // is set back to previousLineCount whenever a section is closed.
            int LineCount = 0;
            string JobSel = string.Empty;
            string EmpSel = string.Empty;
            string HrsSel = string.Empty;
            string DivSel = string.Empty;
            string TyeSel = string.Empty;
            // Line count of the bare report header, used to restart LineCount at the top of each
            // new section.
            int previousLineCount = 0;
            string BckSel = string.Empty;
            string GroupField = string.Empty;
            string GroupList = string.Empty;
            string WorkingField = string.Empty;
            string StartDate = string.Empty;
            int iStartDate;
            string EndDate = string.Empty;
            // The caller's selection text, saved so it can be put back after each job has
            // rewritten GlobalValues.RepSel.
            string BaseSelection = GlobalValues.RepSel;
            #endregion

                try
                {
            // The using block disposes the connection when the report ends or when an exception
            // leaves it.
            using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection()) {
                // The query field list is the global fields plus those this report reads, followed
                // by the calculated fields and the where fields from StandardReports.
                GetFld = GlobalValues.AllFld;
                GetFld += ",tmcddd.clcnum,tmcddd.amount,payded.recnum,payded.clctyp";
                GetFld += ",empqtd.allows,payrec.recnum,payrec.grspay,payrec.addttl";
                GetFld += ",paygrp.wrkcls";
                GetFld += ",employ.fstnme,employ.lstnme,employ.midini,tmcdln.jobnum,payrec.empnum";
                GetFld += ",payrec.recnum,payrec.grspay,payrec.addttl,payrec.dedttl,payrec.netpay,tmcdln.hrswrk,tmcdln.dtewrk,tmcdln.paytyp,tmcdln.paygrp,tmcdln.payrte";
                GetFld += ",paygrp.payrt3,paygrp.payrt2,paygrp.payrt1,paygrp.ovrrde,benfit.dednum,benfit.dedrte,payded.clctyp,payded.clcmth,employ.payrt3,employ.payrt2,employ.payrt1,payded.bnftyp,empqtd.clcnum,empqtd.dedrte";
                GetFld += StandardReports.Rpt_Fld_Clc();
                GetWhr = StandardReports.Rpt_Whr_Fld();
                GetFld += GetWhr;

                // A result of -1 from Rpt_Chk_Scr stops the report quietly with a plain return,
                // unlike the thrown errors below.
                if (StandardReports.Rpt_Chk_Scr(ref GetFld) == -1) {
                    PrintingStopLight.IsRed = true;
                    return;
                    }

                // The deduction data is loaded before the Period Ending check, so it is read even
                // when that check then throws.
                Crt_Red_Ded(connection, ref ClcAry, ref ClcCntr);

                // Selection1[1] is the Period Ending date; the whole date range and every lookup
                // below depend on it.
                if (ReportObjects.Selection1[1] == "") {
                    PrintingStopLight.IsRed = true;
                    throw new CustomErrorException("You need to enter a Period Ending selection!");
                }

                // The header is reset before its line count is measured, so placeholder
                // replacements from an earlier run do not carry over.
                GlobalValues.RptHdr = GlobalValues.ResetReportHdr;

                Lines = GlobalValues.RptHdr;
                GetWhr = GlobalValues.RptHdr;
                GetStr = GlobalValues.RptHdr;

                // Str_Nxt_Str consumes GetWhr from the front, so the loop ends when every header
                // entry has been read; each pass adds the number in the third tab field to
                // LineCount. previousLineCount ends equal to the header's total, and GetFld only
                // serves to skip past the rest of the entry.
                while (GetWhr.Length > 0) {

                    LineCount = LineCount + (int)(MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref GetWhr, "\t")));
                    previousLineCount = LineCount;
                    GetFld = MBString.Str_Nxt_Str(2, ref GetWhr, GlobalValues.CrtLnf);

                }

                //added a week back
                iStartDate = Date2Num(ReportObjects.Selection1[1]);
                // Six day numbers back gives a seven-day range that includes both ends; for
                // example, if the Period Ending converts to 45000, the start is 44994.
                iStartDate -= 6;
                StartDate = Num2Date(iStartDate);

                // Rpt_Whr_Rpt fills the job and employee filter strings that narrow which jobs and
                // employees GetCertifiedJobsWithEmployees returns.
                string JobNumberClean = string.Empty;
                ReportUtilities.Rpt_Whr_Rpt(connection, "tmcdln.jobnum", ref JobNumberClean);
                string EmployeeNumberClean = string.Empty;
                ReportUtilities.Rpt_Whr_Rpt(connection, "payrec.empnum", ref EmployeeNumberClean);

                // The selection text shows the computed range, for example "start to end", and is
                // extended with the job name inside the loop.
                GlobalValues.RepSel=StartDate + " to " + ReportObjects.Selection1[1];

                // Keys are job numbers; each value is a string of employee numbers separated by
                // tabs, as the parsing below reads it.
                Dictionary<decimal, string> jobsWithEmployees = GetCertifiedJobsWithEmployees(connection, ReportObjects.Selection1[1], JobNumberClean, EmployeeNumberClean);

                // No certified jobs means nothing to print; the exception is logged and rethrown
                // as-is by its own catch block.
                if (jobsWithEmployees.Count == 0) {
                    PrintingStopLight.IsRed = true;
                    throw new NoRecordsFoundException();
                }

                // Counted as each job starts, so it equals the dictionary count only while the
                // last job is being processed.
                int jobsWithEmployeeCount = 0;
                foreach (KeyValuePair<decimal, string> job in jobsWithEmployees) {
                    jobsWithEmployeeCount++;
                    // Each job shows only itself after the date range. RepSel is restored to
                    // BaseSelection at the end.
                    GlobalValues.RepSel = StartDate + " to " + ReportObjects.Selection1[1] + ", Job " + job.Key.ToString() + " - " + MiddleMan.GetField(connection, "actrec", "jobnme", job.Key.ToString());

                    string employees = job.Value.ToString();
                    // The tab count is the number of employees expected; the last employee is the
                    // one after which employeeCount reaches this value.
                    int numberOfEmployees = MBString.Str_Ins_Cnt(employees, "\t");
                    int employeeCount=0;
                    while (employees.Length > 0)
                    {
                        // Str_Nxt_Stx removes one entry from the front of employees, so the while
                        // loop ends when the string is used up.
                        decimal EmpNum = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref employees, "\t"));
                        // The fulfst field gives the name shown next to the employee number in the
                        // header.
                        string empNumberClean = MiddleMan.GetField(connection, "employ", "fulfst", EmpNum.ToString());
                        string chkNum = string.Empty;

                        // Entries that parse to zero or less are skipped and not counted, so they
                        // print nothing and do not close a section.
                        if (EmpNum > 0) {
                            employeeCount++;

                            List<EmployeeFringeBenefitHours> efbObjects = new List<EmployeeFringeBenefitHours>();
                            List<PayrollAdds> payrollAdjustments = new List<PayrollAdds>();
                            Dictionary<int, decimal> payrollOtherAdjustments = new Dictionary<int, decimal>();

                            // Fills the three collections and chkNum for this employee, job and
                            // week, and returns one tab-separated string for each pay group
                            // worked.
                            List<string> efbHours = GetStateCertifiedEmployeeInfoOnJob(connection, string.Empty, job.Key, ReportObjects.Selection1[1], EmpNum, ClcAry, ref efbObjects, ref payrollAdjustments, ref payrollOtherAdjustments, out chkNum);

                            // Replace only works while the header still holds the placeholder
                            // tokens, which is why the header is reset from ResetReportHdr each
                            // time a section is closed.
                            GlobalValues.RptHdr = GlobalValues.RptHdr.Replace("employ*empnme", EmpNum.ToString() + " - " + empNumberClean);
                            GlobalValues.RptHdr = GlobalValues.RptHdr.Replace("payrec.chknum", chkNum);
                            Lines = GlobalValues.RptHdr;

                            foreach (string efbHour in efbHours) {
                                string efbHourWorking = efbHour;
                                // Each entry starts with the pay group number, and its
                                // classification is read from the third tab field of what remains.
                                decimal payGroup = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref efbHourWorking, "\t"));
                                string classification = MBString.Str_Nxt_Str(3, ref efbHourWorking, "\t");

                                // Only the additions for this pay group are used, grouped by
                                // deduction record so rows with the same record print together.
                                IEnumerable<IGrouping<int, PayrollAdds>> payrollAdjustmentGroups = 
                                    payrollAdjustments.Where(u => u.PayGroup == payGroup).GroupBy(u => u.DeductionRecord);

                                int validEntries = 0;
                                decimal payrollRegularTotal = 0;
                                decimal payrollOvertimeTotal = 0;
                                decimal payrollPremiumTotal = 0;

                                bool writeHeaders = false;

                                foreach (IGrouping<int, PayrollAdds> payrollAdjustmentGroup in payrollAdjustmentGroups) {
                                    foreach (PayrollAdds inner in payrollAdjustmentGroup) {
                                        // Each amount is hours times the addition rate; for
                                        // example, 40 regular hours at 1.25 gives 50.
                                        decimal regular = inner.RegularHours * inner.RegularAddRate;
                                        decimal overtime = inner.OvertimeHours * inner.OvertimeAddRate;
                                        decimal premium = inner.PremiumHours * inner.PremiumAddRate;


                                        // Rows where all three amounts are zero or less are not
                                        // printed and do not count toward validEntries.
                                        if (regular > 0 || overtime > 0 || premium > 0) {
                                            validEntries++;
                                            // The pay group heading (templates 7 and 8) is written
                                            // once, just before the first printed addition row, so
                                            // a pay group with no additions prints no heading.
                                            if (writeHeaders == false) {
                                                Usg0[1] = inner.PayGroup.ToString() + " - " + MiddleMan.GetField(connection, "paygrp", "grpnme", inner.PayGroup.ToString());
                                                Usg0[2] = classification;

                                                ReportUtilities.Rpt_Usg_Str(connection, "payrec*paygrp,payrec*wrkcls", RptLns[7], Usg0, ref Lines, ref LineCount, ref GlobalValues.RptHdr);
                                                ReportUtilities.Rpt_Usg_Str(connection, string.Empty, RptLns[8], Usg0, ref Lines, ref LineCount, ref GlobalValues.RptHdr);

                                                writeHeaders = true;
                                            }

                                            Usg0[1] = inner.DeductionRecord.ToString() + " - " + MiddleMan.GetField(connection, "payded", "clcnme", inner.DeductionRecord.ToString());
                                            // Columns 2 to 7 are cleared so a column left unfilled
                                            // for this row shows blank instead of the previous
                                            // row's value; for example, a row with only overtime
                                            // shows just the overtime rate and amount.
                                            for (int i = 2; i <= 7; i++) {
                                                Usg0[i] = string.Empty;
                                            }

                                            if (regular > 0) {
                                                Usg0[2] = MBString.Str_Fmt_Num(inner.RegularAddRate);
                                                Usg0[3] = MBString.Str_Fmt_Num(regular);
                                            }

                                            if (overtime > 0) {
                                                Usg0[4] = MBString.Str_Fmt_Num(inner.OvertimeAddRate);
                                                Usg0[5] = MBString.Str_Fmt_Num(overtime);
                                            }

                                            if (premium > 0) {
                                                Usg0[6] = MBString.Str_Fmt_Num(inner.PremiumAddRate);
                                                Usg0[7] = MBString.Str_Fmt_Num(premium);
                                            }

                                            payrollRegularTotal += regular;
                                            payrollOvertimeTotal += overtime;
                                            payrollPremiumTotal += premium;

                                            ReportUtilities.Rpt_Usg_Str(connection, "payrec*paynme,payrec*regrte,payrec*regamt,payrec*ovtrte,payrec*ovtamt,payrec*prmrte,payrec*prmamt", RptLns[9], Usg0, ref Lines, ref LineCount, ref GlobalValues.RptHdr);
                                        }
                                    }
                                }

                                // validEntries counts printed rows, not deduction groups.
                                if (validEntries > 1) { //Only write out the subtotals if we had more that one row cause it is pretty confusing.
                                    if (payrollRegularTotal > 0 || payrollOvertimeTotal > 0 || payrollPremiumTotal > 0) {
                                        ReportUtilities.Rpt_Usg_Str(connection, string.Empty, RptLns[10], Usg0, ref Lines, ref LineCount, ref GlobalValues.RptHdr);
                                        // Usg0 slots 1 to 3 are reused for the totals only after
                                        // the label line from template 10 has been written.
                                        Usg0[1] = MBString.Str_Fmt_Num(payrollRegularTotal);
                                        Usg0[2] = MBString.Str_Fmt_Num(payrollOvertimeTotal);
                                        Usg0[3] = MBString.Str_Fmt_Num(payrollPremiumTotal);
                                        ReportUtilities.Rpt_Usg_Str(connection, "payrec*regamt,payrec*ovtamt,payrec*prmamt", RptLns[11], Usg0, ref Lines, ref LineCount, ref GlobalValues.RptHdr);
                                    }
                                }

                                // Fringe benefit entries for this pay group are grouped by
                                // deduction record, and each group's amounts are summed into one
                                // printed line.
                                IEnumerable<IGrouping<int, EmployeeFringeBenefitHours>> efbgIGroup = 
                                    efbObjects.Where(u => u.PayGroup == payGroup).GroupBy(u => u.DeductionRecord);

                                writeHeaders = false;

                                decimal gradTotal = 0;

                                // pg and dedrecord take the values of the last item in the group;
                                // the pay group is the same for every item through the filter, and
                                // the deduction record through the grouping.
                                foreach (IGrouping<int, EmployeeFringeBenefitHours> inner in efbgIGroup) {
                                    decimal benefitAmount = 0;
                                    int dedrecord = 0;
                                    decimal pg = 0;
                                    foreach (EmployeeFringeBenefitHours item in inner) {
                                        pg = item.PayGroup;
                                        dedrecord = item.DeductionRecord;
                                        benefitAmount += item.BenefitAmount;
                                    }

                                    // Groups that total zero or less are not printed and are not
                                    // added to gradTotal.
                                    if (benefitAmount > 0)
                                    {
                                        if (writeHeaders == false)
                                        {
                                            // The fringe section heading is a separator (template
                                            // 1), a title (template 12), then the pay group line
                                            // (template 7) and column titles (template 13),
                                            // written once before the first printed benefit.
                                            ReportUtilities.Rpt_Usg_Str(connection, string.Empty, RptLns[1], Usg0, ref Lines, ref LineCount, ref GlobalValues.RptHdr);
                                            ReportUtilities.Rpt_Usg_Str(connection, string.Empty, RptLns[12], Usg0, ref Lines, ref LineCount, ref GlobalValues.RptHdr);

                                            Usg0[1] = pg.ToString() + " - " + MiddleMan.GetField(connection, "paygrp", "grpnme", pg.ToString());
                                            Usg0[2] = classification;

                                            ReportUtilities.Rpt_Usg_Str(connection, "payrec*paygrp,payrec*wrkcls", RptLns[7], Usg0, ref Lines, ref LineCount, ref GlobalValues.RptHdr);
                                            ReportUtilities.Rpt_Usg_Str(connection, string.Empty, RptLns[13], Usg0, ref Lines, ref LineCount, ref GlobalValues.RptHdr);

                                            writeHeaders = true;
                                        }

                                        // The benefit type comes from the payded record of this
                                        // deduction and only chooses the label shown beside the
                                        // amount.
                                        int bnfType = (int)MBString.Str_Num_Val(MiddleMan.GetField(connection, "payded", "bnftyp", dedrecord.ToString()));

                                        Usg0[1] = dedrecord.ToString();
                                        Usg0[2] = string.Empty;

                                        string fullName = string.Empty;

                                        // Types 1 to 12 have labels; any other value leaves
                                        // fullName empty, so the name column prints blank.
                                        switch (bnfType) {
                                            case 1:
                                                fullName = "Vacation";
                                                break;
                                            case 2:
                                                fullName = "Pension";
                                                break;
                                            case 3:
                                                fullName = "Health";
                                                break;
                                            case 4:
                                                fullName = "Other";
                                                break;
                                            case 5:
                                                fullName = "Apprenticeship";
                                                break;
                                            case 6:
                                                fullName = "Disability";
                                                break;
                                            case 7:
                                                fullName = "Dental Insurance";
                                                break;
                                            case 8:
                                                fullName = "Holiday";
                                                break;
                                            case 9:
                                                fullName = "Life Insurance";
                                                break;
                                            case 10:
                                                fullName = "Travel/Subsistence";
                                                break;
                                            case 11:
                                                fullName = "Training";
                                                break;
                                            case 12:
                                                fullName = "Supplemental Unemployment";
                                                break;
                                        }

                                        Usg0[2] = fullName;
                                        Usg0[3] = MBString.Str_Fmt_Num(benefitAmount);

                                        ReportUtilities.Rpt_Usg_Str(connection, "payrec*dedrcd,payrec*frgnme,payrec*frgamt", RptLns[14], Usg0, ref Lines, ref LineCount, ref GlobalValues.RptHdr);

                                        gradTotal += benefitAmount;
                                    }
                                }

                                if (gradTotal > 0) {
                                    // Given templates 15 and 17 of RptLns and the current header
                                    // before the total block of templates 15 and 16 is written.
                                    ReportUtilities.Rpt_Wid_Orp(connection, "15,17", RptLns, GlobalValues.RptHdr, ref Lines, ref LineCount);
                                    ReportUtilities.Rpt_Usg_Str(connection, string.Empty, RptLns[15], Usg0, ref Lines, ref LineCount, ref GlobalValues.RptHdr);
                                    Usg0[1] = MBString.Str_Fmt_Num(gradTotal);
                                    ReportUtilities.Rpt_Usg_Str(connection, "payrec*frgamt", RptLns[16], Usg0, ref Lines, ref LineCount, ref GlobalValues.RptHdr);
                                }
                            }

                            // Other adjustments belong to the employee, not to a pay group, so
                            // they print once after all of the employee's pay groups.
                            if (payrollOtherAdjustments.Count > 0) {
                                ReportUtilities.Rpt_Usg_Str(connection, string.Empty, RptLns[1], Usg0, ref Lines, ref LineCount, ref GlobalValues.RptHdr);
                                ReportUtilities.Rpt_Usg_Str(connection, string.Empty, RptLns[2], Usg0, ref Lines, ref LineCount, ref GlobalValues.RptHdr);

                                decimal payrollOtherTotal = 0;
                                foreach (KeyValuePair<int, decimal> prc in payrollOtherAdjustments) {
                                    // Keys are deduction record numbers; each line shows the
                                    // number with its payded clcnme name and the amount, and the
                                    // amounts add into payrollOtherTotal.
                                    Usg0[1] = prc.Key.ToString() + " - " + MiddleMan.GetField(connection, "payded", "clcnme", prc.Key.ToString());
                                    Usg0[2] = MBString.Str_Fmt_Num(prc.Value);
                                    payrollOtherTotal += prc.Value;

                                    ReportUtilities.Rpt_Usg_Str(connection, "payrec*othnme,payrec*othamt", RptLns[3], Usg0, ref Lines, ref LineCount, ref GlobalValues.RptHdr);
                                }

                                // Same call as for the fringe total, with templates 4 and 5 before
                                // the other-adjustment total is written.
                                ReportUtilities.Rpt_Wid_Orp(connection, "4,5", RptLns, GlobalValues.RptHdr, ref Lines, ref LineCount);
                                ReportUtilities.Rpt_Usg_Str(connection, string.Empty, RptLns[4], Usg0, ref Lines, ref LineCount, ref GlobalValues.RptHdr);
                                Usg0[1] = MBString.Str_Fmt_Num(payrollOtherTotal);
                                ReportUtilities.Rpt_Usg_Str(connection, "payrec*othamt", RptLns[5], Usg0, ref Lines, ref LineCount, ref GlobalValues.RptHdr);
                            }

                        }

                        // Closes the section after every counted employee except the last: with
                        // employees "101\t102\t" (two tabs), the section closes after 101 (count
                        // 1) but not after 102 (count 2). The header is then reset so the next
                        // Replace finds its placeholders again.
                        if (numberOfEmployees != employeeCount) {
                            ReportUtilities.Rpt_End_Rpt(connection, ref Lines);
                            GlobalValues.RptHdr = GlobalValues.ResetReportHdr;
                            Lines = GlobalValues.RptHdr;
                            LineCount = previousLineCount;
                        }
                    }
                    // Same rule across jobs: every job but the last closes its section here, and
                    // the last job's lines are left for the final check below.
                    if (jobsWithEmployees.Count != jobsWithEmployeeCount) {
                        ReportUtilities.Rpt_End_Rpt(connection, ref Lines);
                        GlobalValues.RptHdr = GlobalValues.ResetReportHdr;
                        Lines = GlobalValues.RptHdr;
                        LineCount = previousLineCount;
                    }
                }

                // Writes whatever is left after the last job; Lines is only empty here if the
                // reset header is empty.
                if (Lines.Length > 0) {
                    ReportUtilities.Rpt_End_Rpt(connection, ref Lines);
                }

                // Runs only on the normal path; each job overwrote the global selection text with
                // its own job name.
                GlobalValues.RepSel = BaseSelection;

            }
            }
            catch (CustomErrorException cust)
            {
                // Logged and rethrown so the caller sees the original message, such as the Period
                // Ending prompt.
                Sage.Diagnostics.Log.Exception(cust,"","");
                throw cust;
            }
            catch (NoRecordsFoundException nfrec)
            {
                // Logged and rethrown so the caller can tell that no records were found apart from
                // other failures.
                Sage.Diagnostics.Log.Exception(nfrec, "", "");
                throw nfrec;
            }
            catch (Exception ex)
            {
                // Any other error is logged and wrapped in a CustomErrorException whose message
                // starts with the method name, so callers only need to handle the two known
                // exception types.
                Sage.Diagnostics.Log.Exception(ex, "", "");
                throw new CustomErrorException("Error in Rpt05010661. " + ex.Message);
            }
        }

        /// <summary>
        /// This is the primary function to fill in the EmployeeFringeBenefits.
        /// </summary>
        public static void PopulateEmployeeFringeBenefits(Connection connection, decimal PayGrp, decimal EmpNum, decimal regularHours, decimal overtimeHours, decimal premiumHours, bool includeAddToGross, ref List<EmployeeFringeBenefitHours> efbObjects) {

            // tmpBen is filled from one benfit row: index 1 is read as the deduction number and
            // index 2 as its rate, matching the order of GetFld.
            string[] tmpBen = { string.Empty, string.Empty };
            string GetStr = string.Empty;
            string GetFld = string.Empty;
            string ReadSql = string.Empty;
            decimal NewVal;
            string x = string.Empty;
            int typ = 0;
            int mth = 0;
            decimal Pct;

            // A pay group whose ovrrde field is "Y" takes its benefits from its own benfit rows;
            // with no pay group, or with any other ovrrde value, the employee's own benefit setup
            // is used instead.
            if (PayGrp > 0)
            {
                string isPayGrpOverride = MiddleMan.GetField(connection, "paygrp", "ovrrde", PayGrp.ToString());

                if (isPayGrpOverride == "Y") {
                    GetFld = "benfit.dednum,benfit.dedrte";
                    ReadSql = "Select " + GetFld + " from benfit Where paygrp = " + PayGrp;
                    RowData query = connection.ReadData(ReadSql);
                    List<string> Row = query.GetFieldData();

                    // The combined hours are passed to every AddEmployeeFringeBenefit call,
                    // whichever hours the entry itself is based on.
                    decimal totalHours = regularHours + overtimeHours + premiumHours;

                    foreach (string item in Row) {

                        tmpBen = MBString.ConvertToStringArray(item);
                        NewVal = MBString.Str_Num_Val(tmpBen[1]);
                        // x holds two tab-separated values from the payded record of this
                        // deduction number.
                        x = MiddleMan.GetField(connection, "payded", "clctyp,clcmth", NewVal.ToString());

                        // Str_Nxt_Str consumes x from the front, so the two calls read successive
                        // values.
                        mth = (int)(MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref x, "\t")));
                        typ = (int)(MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref x, "\t")));

                        // Only methods 2 and 3 produce entries; rows with any other method add
                        // nothing.
                        if ((mth == 2 || mth == 3)) {

                            // Each type chooses which hours to use and the multiplier passed as
                            // Pct. For example, with 40 regular, 5 overtime and 2 premium hours,
                            // type 15 makes three calls, (40, 1), (5, 1.5) and (2, 2), while type
                            // 16 makes two, (40, 1) and (7, 2). Types not listed add nothing.
                            switch (typ) {
                            case 8:
                                Pct = 1;
                                // Types 8 and 19 make one entry over all hours at 1 with no check
                                // for hours, so they are added even when the total is zero.
                                AddEmployeeFringeBenefit(connection, PayGrp, NewVal, MBString.Str_Num_Val(tmpBen[2]), regularHours + overtimeHours + premiumHours,
                                    Pct, totalHours, mth, includeAddToGross, ref efbObjects);
                                break;

                            case 9:
                                // Type 9 uses regular hours only at 1, and only when there are
                                // some.
                                if (regularHours > 0) {
                                    Pct = 1;
                                    AddEmployeeFringeBenefit(connection, PayGrp, NewVal, MBString.Str_Num_Val(tmpBen[2]), regularHours,
                                        Pct, totalHours, mth, includeAddToGross, ref efbObjects);
                                }
                                break;

                            case 12:
                                // Type 12 uses overtime and premium hours together at 1.
                                if (overtimeHours + premiumHours > 0) {
                                    Pct = 1;
                                    AddEmployeeFringeBenefit(connection, PayGrp, NewVal, MBString.Str_Num_Val(tmpBen[2]), overtimeHours + premiumHours,
                                        Pct, totalHours, mth, includeAddToGross, ref efbObjects);
                                }
                                break;

                            case 13:
                                // Type 13 ignores regular hours and adds overtime at 1.5 and
                                // premium at 2 as separate entries.
                                if (overtimeHours > 0) {
                                    Pct = (decimal)1.5;
                                    AddEmployeeFringeBenefit(connection, PayGrp, NewVal, MBString.Str_Num_Val(tmpBen[2]), overtimeHours, Pct, totalHours, mth, includeAddToGross, ref efbObjects);
                                }
                                if (premiumHours > 0) {
                                    Pct = 2;
                                    AddEmployeeFringeBenefit(connection, PayGrp, NewVal, MBString.Str_Num_Val(tmpBen[2]), premiumHours, Pct, totalHours, mth, includeAddToGross, ref efbObjects);
                                }
                                break;

                            case 14:
                                // Type 14 adds regular hours at 1, then overtime and premium
                                // together at 1.5.
                                if (regularHours > 0) {
                                    Pct = 1;
                                    AddEmployeeFringeBenefit(connection, PayGrp, NewVal, MBString.Str_Num_Val(tmpBen[2]), regularHours, Pct, totalHours, mth, includeAddToGross, ref efbObjects);
                                }
                                if (overtimeHours + premiumHours > 0) {
                                    Pct = (decimal)1.5;
                                    AddEmployeeFringeBenefit(connection, PayGrp, NewVal, MBString.Str_Num_Val(tmpBen[2]), overtimeHours + premiumHours, Pct, totalHours, mth, includeAddToGross, ref efbObjects);
                                }
                                break;

                            case 15:
                                if (regularHours > 0) {
                                    Pct = 1;
                                    AddEmployeeFringeBenefit(connection, PayGrp, NewVal, MBString.Str_Num_Val(tmpBen[2]), regularHours, Pct, totalHours, mth, includeAddToGross, ref efbObjects);
                                }
                                if (overtimeHours > 0) {
                                    Pct = (decimal)1.5;
                                    AddEmployeeFringeBenefit(connection, PayGrp, NewVal, MBString.Str_Num_Val(tmpBen[2]), overtimeHours, Pct, totalHours, mth, includeAddToGross, ref efbObjects);
                                }
                                if (premiumHours > 0) {
                                    Pct = 2;
                                    AddEmployeeFringeBenefit(connection, PayGrp, NewVal, MBString.Str_Num_Val(tmpBen[2]), premiumHours, Pct, totalHours, mth, includeAddToGross, ref efbObjects);
                                }
                                break;

                            case 16:
                                if (regularHours > 0) {
                                    Pct = 1;
                                    AddEmployeeFringeBenefit(connection, PayGrp, NewVal, MBString.Str_Num_Val(tmpBen[2]), regularHours, Pct, totalHours, mth, includeAddToGross, ref efbObjects);
                                }
                                if (overtimeHours + premiumHours > 0) {
                                    Pct = 2;
                                    AddEmployeeFringeBenefit(connection, PayGrp, NewVal, MBString.Str_Num_Val(tmpBen[2]), overtimeHours + premiumHours, Pct, totalHours, mth, includeAddToGross, ref efbObjects);
                                }
                                break;

                            case 19:
                                Pct = 1;
                                AddEmployeeFringeBenefit(connection, PayGrp, NewVal, MBString.Str_Num_Val(tmpBen[2]), regularHours + overtimeHours + premiumHours,
                                    Pct, totalHours, mth, includeAddToGross, ref efbObjects);
                                break;
                            }
                        }
                    }
                }
                else {
                    // The pay group has no override, so the employee-level routine supplies the
                    // benefits.
                    PopulateEmployeeFringeBenefitsFromEmployee(connection, EmpNum, regularHours, overtimeHours, premiumHours, includeAddToGross, ref efbObjects);
                }
            }
            else {
                // Without a pay group there are no benfit rows to read, so the employee-level
                // routine is used.
                PopulateEmployeeFringeBenefitsFromEmployee(connection, EmpNum, regularHours, overtimeHours, premiumHours, includeAddToGross, ref efbObjects);
            }
        }
    }
}
