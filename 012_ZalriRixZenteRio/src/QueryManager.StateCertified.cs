/*
 * Builds tab-separated detail lines for a certified payroll export, for one employee on one job
 * over the seven days ending on a given date. GetStateCertifiedEmployeeInfoOnJob reads the
 * certified timecard lines and groups them by pay group. For each group it prices regular,
 * overtime and premium overtime hours together with fringe rates, and lays out a column string
 * whose shape depends on the reporting state. It then totals the employee's weekly taxes, gross
 * pay and hours. Each pay-group string is passed to GetEJWFromPayGroupInfo, which adds the
 * identifying and money columns. For MO, CA and WA, a second line flagged 1 carries premium
 * overtime on its own.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using NorveTor.SQL;
using ZalriRix.BusinessObjects;
using ZalriRix.DataAccess;
using ZalriRix.DateUtilities;
using ZalriRix.Messaging;
using ZalriRix.PayrollTax;
using ZalriRix.Reporting;
using ZalriRix.StringUtilities;
using MiddleMan = ZalriRix.DataAccess.MiddleMan;
using PayrollReports = ZalriRix.Reporting.PayrollReports;
using ZalriRix.IxteDex;
using NorveTor.BusinessLogic;
using ZalriRix.Foundation;

namespace ZalriRix.ZenteRio
{
    public partial class QueryManager
    {
        /// <summary>
        /// Returns the finished lines. If a certified timecard line has no date, it returns an
        /// empty list with cancelReport set instead. efbObjects is handed by ref to
        /// PopulateEmployeeFringeBenefits once per pay group. ClcPrp goes straight to Tax_Clc, and
        /// reassignedJobNumbers is only passed through to the job-number lookup.
        /// </summary>
        private List<string> GetStateCertifiedEmployeeInfoOnJob(Connection connection,
            string reportingState,
            decimal jobNumber,
            string endDate,
            decimal employee,
            PayrollReports.ClcAry[] ClcPrp,
            ref List<EmployeeFringeBenefitHours> efbObjects,
            Dictionary<decimal, int> reassignedJobNumbers,
            out bool cancelReport)
        {
            List<string> retVal = new List<string>();
            cancelReport = false;
            // Slot 0 is unused. Slots 1 to 7 hold the dates of the week, from its first day
            // through endDate.
            string[] dateArray = new string[8];
            // Slots 1 to 7 hold the current pay group's hours for each day of the week, and slot 8
            // holds its weekly total. All three arrays are cleared after each group.
            decimal[] empHours = new decimal[9];
            decimal[] otHours = new decimal[9];
            decimal[] premiumOTHours = new decimal[9];

            // These rate variables live outside the group loop. Ben_Rte fills them by ref for each
            // pay group, and only the three total fringe rates are reset to zero before each call.
            decimal fringeRate1 = 0;
            decimal fringeRate2 = 0;
            decimal fringeRate3 = 0;
            decimal fringeRate4 = 0;
            decimal employeeHigherPremOTWRate = 0;
            decimal employeeHigherOTWRate = 0;
            decimal employeeHigherWRate = 0;
            decimal premiumOTHourTotalFringeRate = 0;
            decimal OTHourTotalFringeRate = 0;
            decimal regHourTotalFringeRate = 0;
            // These three totals hold money, not hours: each timecard's hours times its pay rate,
            // summed per category. Later they are divided by hours to give average rates.
            decimal totalRegularTimecardHours = 0;
            decimal totalOvertimeTimecardHours = 0;
            decimal totalPremiumOvertimeTimecardHours = 0;
            string checkNumber = string.Empty;

            // Start and End of Week
            int StartDateNo = MBDate.Date2Num(endDate);
            // Steps back six days, so Week is the first day of a seven-day period that ends on
            // endDate.
            StartDateNo -= 6;
            string Week = MBDate.Num2Date(StartDateNo);
            // Round-trips endDate through its day number, so both period bounds come from
            // Num2Date.
            string weekEndDate = MBDate.Num2Date(MBDate.Date2Num(endDate));
            // Get employee's higher wage rate value to be used for weighted average calculation.
            bool isHigherEmployeeRate = PayrollReports.UserHigherEmployeeRate(connection);
            // Both dictionaries are keyed by pay group. The first holds the column string for the
            // normal line; the second holds the premium overtime line for MO, CA and WA.
            Dictionary<decimal, string> employeePayGroupHours = new Dictionary<decimal, string>();
            Dictionary<decimal, string> premiumOTPayGroupHours = new Dictionary<decimal, string>();

            // Add work dates to array
            string wrkDate = Week;
            // Fills slots 1 to 7 with consecutive dates, so slot 7 equals the end date.
            for (int JJ = 1; JJ <= 7; JJ++)
            {
                dateArray[JJ] = wrkDate;
                StartDateNo = MBDate.Date2Num(wrkDate);
                StartDateNo += 1;
                wrkDate = MBDate.Num2Date(StartDateNo);
            }

            // Restricts the timecard query to lines marked certified.
            string certifiedFilter = " And UCase$(tmcdln.crtfid) = 'Y '";
            // The code below reads fields by position in this list, counting from 1: 1 record
            // number, 6 hours, 7 work date, 8 pay system type, 9 pay group, 10 pay rate, 11 check
            // number, 12 certified flag.
            string timecardFields = "payrec.recnum,payrec.grspay,payrec.addttl,payrec.dedttl,payrec.netpay,tmcdln.hrswrk,tmcdln.dtewrk,paytyp.systyp,tmcdln.paygrp,tmcdln.payrte,payrec.chknum,tmcdln.crtfid";
            string timecardSql = "Select " + timecardFields + " From tmcdln,payrec,paytyp,tmcdln inner join payrec on tmcdln.recnum = payrec.recnum, tmcdln inner join paytyp on tmcdln.paytyp = paytyp.recnum";
            // Takes pay records with status 2 or 3 for this job and employee that have positive
            // hours. The pay period must fall inside the week.
            timecardSql = timecardSql + " Where (payrec.status = 2 or payrec.status = 3) " + certifiedFilter + " And tmcdln.jobnum = " + jobNumber.ToString() + " And payrec.empnum = " + employee.ToString() + " And tmcdln.hrswrk > 0";
            // Ordering by pay group, then date, makes all lines of one pay group consecutive,
            // which the grouping loop below relies on.
            timecardSql = timecardSql + " And payrec.strprd >= #" + Week + "# And payrec.payprd <= #" + weekEndDate + "# Order By tmcdln.jobnum, payrec.empnum, tmcdln.paygrp, tmcdln.dtewrk";
            RowData timecardData = MiddleMan_Extensions.ReadData(connection, timecardSql);
            List<string> timecardLines = timecardData.GetFieldData();
            int lineIndex = 0;

            // Write detail records
            while (lineIndex < timecardLines.Count)
            {
                // The first line of each run sets the pay group, the payroll record used later for
                // the stored rates, and the check number. checkNumber ends up with the last
                // group's value, and that single value is written on every output line.
                string[] fieldValues = MBString.ConvertToStringArray(timecardLines[lineIndex]);
                decimal payGroup = MBString.Str_Num_Val(fieldValues[9]);
                decimal prevPayGroup = payGroup;
                int paySystemType = 0;
                decimal payrec = MBString.Str_Num_Val(fieldValues[1]);
                checkNumber = fieldValues[11];
                totalOvertimeTimecardHours = 0;
                totalRegularTimecardHours = 0;
                totalPremiumOvertimeTimecardHours = 0;
                decimal totalRegularHours = 0;
                decimal totalOvertimeHours = 0;
                decimal totalPremiumOvertimeHours = 0;

                // A certified line with an empty work date cancels the whole report with a message
                // rather than being skipped. Only the first line of each pay group is tested here.
                if (fieldValues[12] == "Y" && fieldValues[7].Length == 0)
                {
                    MBMessageBox.mbMsgBox("Unable to generate report. Payroll record " + payrec.ToString() +  
                        " has certified hours on a timecard line that has no date.\n\n" +
                        "You need to add the missing date or remove the Certified indicator on the timecard line.");
                    cancelReport = true;
                    return retVal;
                }

                // Consumes consecutive lines that share a pay group. A line whose date is not one
                // of the seven week days is read but adds nothing.
                while (lineIndex < timecardLines.Count && prevPayGroup == MBString.Str_Num_Val(fieldValues[9]))
                {
                    for (int jj = 1; jj <= 7; jj++)
                    {
                        // Only examine timecards within the reporting period.
                        if (MBDate.FormatDate(MBDate.Parse(fieldValues[7])) == dateArray[jj])
                        {
                            // Only the pay system type of the last matched line survives the loop,
                            // and that value is passed to Ben_Rte.
                            paySystemType = (int)MBString.Str_Num_Val(fieldValues[8]);
                            decimal hoursWorked = MBString.Str_Num_Val(fieldValues[6]);
                            decimal payRate = MBString.Str_Num_Val(fieldValues[10]);
                            // Types 1, 4, 5 and 6 count as regular, 2 as overtime and 3 as premium
                            // overtime. Any other type is skipped.
                            switch (paySystemType)
                            {
                                // Regular hours
                                case 1:
                                case 4:
                                case 5:
                                case 6:
                                    // Adds to the day's slot and to the weekly total in slot 8.
                                    empHours[jj] = empHours[jj] + hoursWorked;
                                    empHours[8] = empHours[8] + hoursWorked;
                                    // Adds the dollar amount. A zero pay rate adds nothing here,
                                    // which is why those hours are also tallied separately.
                                    totalRegularTimecardHours = totalRegularTimecardHours + hoursWorked * payRate;
                                    // Accumulate hours where the timecard pay rate is zero; they are
                                    // priced at the employee's wage rate below.
                                    if (payRate == 0)
                                    {
                                        totalRegularHours = totalRegularHours + hoursWorked;
                                    }
                                    break;
                                // Overtime hours
                                case 2:
                                    otHours[jj] = otHours[jj] + hoursWorked;
                                    otHours[8] = otHours[8] + hoursWorked;
                                    totalOvertimeTimecardHours = totalOvertimeTimecardHours + hoursWorked * payRate;
                                    if (payRate == 0)
                                    {
                                        totalOvertimeHours = totalOvertimeHours + hoursWorked;
                                    }
                                    break;
                                // Premium overtime hours
                                case 3:
                                    premiumOTHours[jj] = premiumOTHours[jj] + hoursWorked;
                                    premiumOTHours[8] = premiumOTHours[8] + hoursWorked;
                                    totalPremiumOvertimeTimecardHours = totalPremiumOvertimeTimecardHours + hoursWorked * payRate;
                                    if (payRate == 0)
                                    {
                                        totalPremiumOvertimeHours = totalPremiumOvertimeHours + hoursWorked;
                                    }
                                    break;
                                default:
                                    break;
                            }
                            // Pushing jj past 7 ends the date search after the first matching day.
                            jj = 8; // exit loop
                        }
                    }

                    // read next record in pay rates buildup
                    lineIndex++;
                    if (lineIndex == timecardLines.Count)
                    {
                        // Marks the end of the data. The lineIndex check in the loop condition
                        // would also stop the loop.
                        prevPayGroup = -1;
                    }
                    else
                    {
                        // The next line is parsed before the loop condition tests its pay group.
                        // The outer loop therefore resumes at the first line of the next group.
                        fieldValues = MBString.ConvertToStringArray(timecardLines[lineIndex]);
                    }
                }

                // Retrieve fringe rates
                premiumOTHourTotalFringeRate = 0;
                OTHourTotalFringeRate = 0;
                regHourTotalFringeRate = 0;
                // Fills this pay group's per-hour fringe rates for each category, and the
                // employee's wage rates, by ref.
                PayrollReports.Ben_Rte(connection, payGroup, paySystemType, employee,
                    ref fringeRate1, ref fringeRate2, ref fringeRate3, ref fringeRate4,
                    ref employeeHigherPremOTWRate, ref employeeHigherOTWRate, ref employeeHigherWRate,
                    ref premiumOTHourTotalFringeRate, ref OTHourTotalFringeRate, ref regHourTotalFringeRate,
                    1, ReduceCashFringeByEmployeeOffset);
                // Receives the group's weekly totals from slot 8, so it must run before the arrays
                // are cleared.
                PayrollReports.PopulateEmployeeFringeBenefits(connection, payGroup, employee, empHours[8], otHours[8], premiumOTHours[8], false, ref efbObjects);

                // Reads work class, class level, class percent and class code as one tab-joined
                // string. The lines below take it apart in that order.
                string payGroupInfo = MiddleMan.GetField(connection, "paygrp", "wrkcls,clslvl,clsprc,clscde", payGroup.ToString(), "recnum");
                string workClass = MBString.Str_Nxt_Stx(ref payGroupInfo, "\t");
                decimal classLevel = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref payGroupInfo, "\t"));
                string classLevelCode = string.Empty;
                // Levels 1, 2 and 3 map to T, A and J. Any other level leaves the code empty.
                if (classLevel == 1)
                {
                    classLevelCode = "T";
                }
                else if (classLevel == 2)
                {
                    classLevelCode = "A";
                }
                else if (classLevel == 3)
                {
                    classLevelCode = "J";
                }
                string classPercent = MBString.Str_Nxt_Stx(ref payGroupInfo, "\t");
                string classCode = MBString.Str_Nxt_Stx(ref payGroupInfo, "\t");

                // Price hours without a timecard pay rate at the employee's wage rates.
                if (totalRegularHours > 0 || totalOvertimeHours > 0 || totalPremiumOvertimeHours > 0)
                {
                    // When the higher-rate setting is on, each wage rate is raised to the pay
                    // record's matching rate if that is larger. For example, a rate of 30 from
                    // Ben_Rte and a payrt1 of 32 give 32.
                    if (isHigherEmployeeRate)
                    {
                        string payHighRates = MiddleMan.GetField(connection, "payrec", "payrt1,payrt2,payrt3", payrec.ToString(), "recnum");
                        decimal payrt1 = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref payHighRates, "\t"));
                        decimal payrt2 = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref payHighRates, "\t"));
                        decimal payrt3 = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref payHighRates, "\t"));

                        if (payrt1 > employeeHigherWRate)
                            employeeHigherWRate = payrt1;

                        if (payrt2 > employeeHigherOTWRate)
                            employeeHigherOTWRate = payrt2;

                        if (payrt3 > employeeHigherPremOTWRate)
                            employeeHigherPremOTWRate = payrt3;
                    }

                    // Prices the zero-rate hours. For example, 8 such regular hours at 32 add 256
                    // to the regular dollars.
                    totalRegularTimecardHours += totalRegularHours * employeeHigherWRate;
                    totalOvertimeTimecardHours += totalOvertimeHours * employeeHigherOTWRate;
                    totalPremiumOvertimeTimecardHours += totalPremiumOvertimeHours * employeeHigherPremOTWRate;
                }

                // determine rates accumulated per hour
                decimal premiumOTFringeTotal = premiumOTHours[8] * premiumOTHourTotalFringeRate;
                decimal otFringeTotal = otHours[8] * OTHourTotalFringeRate;
                decimal otTotalComp = totalOvertimeTimecardHours + otFringeTotal;
                decimal otHoursTotal = otHours[8];
                decimal avgOTRate = 0;
                if (otHoursTotal > 0)
                {
                    // Average overtime wage per hour; for example, 10 hours worth 450 give 45. It
                    // stays zero when there are no overtime hours, which avoids division by zero.
                    avgOTRate = totalOvertimeTimecardHours / otHoursTotal;
                }

                decimal regFringeTotal = empHours[8] * regHourTotalFringeRate;
                decimal regTotalComp = totalRegularTimecardHours + regFringeTotal;
                decimal avgRegRate = 0;
                if (empHours[8] > 0)
                {
                    // For example, 40 regular hours worth 1200 give an average of 30.
                    avgRegRate = totalRegularTimecardHours / empHours[8];
                }
                else if (reportingState == "MO" || reportingState == "CA" || reportingState == "WA")
                {
                    // For these states, a group with no regular hours still shows the employee's
                    // wage rate instead of zero.
                    avgRegRate = employeeHigherWRate;
                }

                decimal premiumOTTotalComp = totalPremiumOvertimeTimecardHours + premiumOTFringeTotal;
                decimal premiumOTHoursTotal = premiumOTHours[8];
                decimal avgPremiumOTRate = 0;
                if (premiumOTHoursTotal > 0)
                {
                    avgPremiumOTRate = totalPremiumOvertimeTimecardHours / premiumOTHoursTotal;
                }

                // Total compensation for the group: wages plus fringe across all three categories.
                string compTotalStr = FormatDecimalValue(regTotalComp + otTotalComp + premiumOTTotalComp);
                // Defaults to the regular per-hour fringe rate.
                decimal avgFringeRate = regHourTotalFringeRate;

                if (reportingState == "AK" || reportingState == "PA")
                {
                    if (otHoursTotal + premiumOTHoursTotal + empHours[8] > 0)
                    {
                        // For AK and PA the fringe rate is averaged over all hours. For example,
                        // 40 regular hours at 5 and 10 overtime hours at 7 give (200 + 70) / 50 =
                        // 5.4.
                        avgFringeRate = (regFringeTotal + OTHourTotalFringeRate * otHours[8] + premiumOTHourTotalFringeRate * premiumOTHours[8])
                                        / (otHoursTotal + premiumOTHoursTotal + empHours[8]);
                    }
                }

                // The normal line starts with work class, average regular rate, fringe rate and
                // compensation total. The premium line leaves the last two blank, so both strings
                // keep the same number of tab fields in every branch below.
                string tempEJWLine = workClass + "\t" + 
                    avgRegRate.ToString() + "\t" + 
                    avgFringeRate.ToString() + "\t" + 
                    compTotalStr + "\t";
                string tempCashLine = workClass + "\t" + 
                    avgRegRate.ToString() + "\t\t\t";

                // Regular hours per day
                for (int JJ = 1; JJ <= 7; JJ++)
                {
                    // The premium line leaves the daily regular-hour columns empty.
                    tempEJWLine += empHours[JJ].ToString() + "\t";
                    tempCashLine += "\t";
                }
                decimal average = 0;
                decimal premiumAverage = 0;
                // Missouri, California and Washington report overtime and premium overtime separately.
                if (reportingState == "MO" || reportingState == "CA" || reportingState == "WA")
                {
                    // Here overtime and premium overtime go on separate lines, each with its own
                    // average rate and daily hours.
                    tempEJWLine = tempEJWLine + avgOTRate.ToString() + "\t";
                    tempCashLine = tempCashLine + avgPremiumOTRate.ToString() + "\t";

                    // Overtime hours per day
                    for (int JJ = 1; JJ <= 7; JJ++)
                    {
                        tempEJWLine = tempEJWLine + otHours[JJ].ToString() + "\t";
                        tempCashLine = tempCashLine + premiumOTHours[JJ].ToString() + "\t";
                    }

                    // Both lines then get one empty column followed by seven empty daily columns.
                    tempEJWLine += "\t";
                    tempCashLine += "\t";
                    for (int JJ = 1; JJ <= 7; JJ++)
                    {
                        tempEJWLine += "\t";
                        tempCashLine += "\t";
                    }
                    
                    if (otHoursTotal > 0)
                    {
                        // When overtime hours exist, this works out to the overtime fringe rate
                        // itself. The premium average likewise equals the premium fringe rate.
                        average = OTHourTotalFringeRate * otHours[8] / otHoursTotal;
                    }
                    if (premiumOTHoursTotal > 0)
                    {
                        premiumAverage = premiumOTHourTotalFringeRate * premiumOTHours[8] / premiumOTHoursTotal;
                    }
                }
                else
                {
                    if (otHoursTotal + premiumOTHoursTotal > 0)
                    {
                        // Overtime and premium overtime are merged here: the rate becomes their
                        // combined dollars over their combined hours. For example, 10 hours worth
                        // 450 plus 2 hours worth 120 give 570 / 12 = 47.5.
                        avgOTRate = (totalOvertimeTimecardHours + totalPremiumOvertimeTimecardHours) / (otHoursTotal + premiumOTHoursTotal);
                    }
                    
                    tempEJWLine = tempEJWLine + avgOTRate.ToString() + "\t";
                    tempCashLine += "\t";

                    // Overtime and premium overtime hours per day
                    for (int JJ = 1; JJ <= 7; JJ++)
                    {
                        // Each day's overtime column combines both kinds of overtime.
                        tempEJWLine = tempEJWLine + (premiumOTHours[JJ] + otHours[JJ]).ToString() + "\t";
                        tempCashLine += "\t";
                    }

                    tempEJWLine += "\t";
                    tempCashLine += "\t";
                    
                    for (int JJ = 1; JJ <= 7; JJ++)
                    {
                        tempEJWLine += "\t";
                        tempCashLine += "\t";
                    }
                    
                    if (otHoursTotal + premiumOTHoursTotal > 0)
                    {
                        // Hour-weighted fringe rate across both kinds of overtime. For example, 10
                        // hours at 7 and 2 hours at 9 give 88 / 12, about 7.33.
                        average = (OTHourTotalFringeRate * otHours[8] + premiumOTHourTotalFringeRate * premiumOTHours[8]) 
                            / (otHoursTotal + premiumOTHoursTotal);
                    }
                }

                if (reportingState == "PA")
                {
                    // For PA, the overtime fringe column carries the all-hours average computed
                    // above.
                    average = avgFringeRate;
                }
                // Appends class level code, class percent, the overtime fringe figure and one
                // empty column.
                tempEJWLine = tempEJWLine + classLevelCode + "\t" + classPercent + "\t" + average.ToString() + "\t\t";
                tempCashLine = tempCashLine + classLevelCode + "\t" + classPercent + "\t" + premiumAverage.ToString() + "\t\t";

                if (reportingState == "MO" || reportingState == "CA" || reportingState == "WA")
                {
                    for (int JJ = 1; JJ <= 7; JJ++)
                    {
                        // The last daily block holds total hours per day. In MO, CA and WA,
                        // premium overtime is left to the premium line.
                        tempEJWLine = tempEJWLine + (empHours[JJ] + otHours[JJ]).ToString() + "\t";
                        tempCashLine = tempCashLine + premiumOTHours[JJ].ToString() + "\t";
                    }
                }
                else
                {
                    for (int JJ = 1; JJ <= 7; JJ++)
                    {
                        tempEJWLine = tempEJWLine + (empHours[JJ] + otHours[JJ] + premiumOTHours[JJ]).ToString() + "\t";
                        tempCashLine += "\t";
                    }
                }
                // Class code closes both strings, each ending with a trailing tab.
                tempEJWLine = tempEJWLine + classCode + "\t";
                tempCashLine = tempCashLine + classCode + "\t";

                // Add throws on a repeated key. The query's job and employee filters plus its
                // ordering give each pay group a single run, so each key arrives once.
                employeePayGroupHours.Add(payGroup, tempEJWLine);
                
                // The premium line is kept only for MO, CA and WA, and only when the group has
                // premium overtime hours.
                if (premiumOTHours[8] > 0)
                {
                    if (reportingState == "MO" || reportingState == "CA" || reportingState == "WA")
                    {
                        premiumOTPayGroupHours.Add(payGroup, tempCashLine);
                    }
                }
                // Reset work arrays
                for (int JJ = 1; JJ <= 8; JJ++)
                {
                    premiumOTHours[JJ] = 0;
                    otHours[JJ] = 0;
                    empHours[JJ] = 0;
                }
            } // End of detail record
            
            // get the tax and wage totals from the pay records
            decimal ficaTax = 0;
            decimal federalTax = 0;
            decimal stateTax = 0;
            decimal sdiTax = 0;
            decimal suiTax = 0;
            decimal otherTax = 0;
            decimal mediTax = 0;
            decimal employerOwed = 0;
            decimal totalSS = 0;
            decimal totalFederal = 0;
            decimal totalState = 0;
            decimal totalSdi = 0;
            decimal totalOther = 0;
            decimal totalSui = 0;
            decimal totalTaxes = 0;
            decimal nonExemptGross = 0;
            decimal totalMedicare = 0;

            string payFields = "payrec.recnum,payrec.grspay,payrec.addttl";
            // Weekly totals come from every status 2 or 3 pay record of the employee in the week,
            // excluding pay type 5. They include any job and ignore the certified filter.
            string paySql = "Select " + payFields + " From PayRec Where (PayRec.Status = 2 Or PayRec.Status = 3) and PayTyp != 5 and PayRec.EmpNum = " + employee.ToString();
            paySql = paySql + " And payrec.strprd >= #" + Week + "# And payrec.payprd <= #" + weekEndDate + "#";
            RowData payData = MiddleMan_Extensions.ReadData(connection, paySql);
            List<string> payLines = payData.GetFieldData();
            
            foreach (string payLine in payLines)
            {
                string[] payValues = MBString.ConvertToStringArray(payLine);
                decimal payRecord = MBString.Str_Num_Val(payValues[1]);

                // Tax_Clc returns one record's amounts by ref, and the lines below add them to the
                // running totals.
                PayrollReports.Tax_Clc(connection, payRecord, ClcPrp,
                    ref ficaTax, ref federalTax, ref stateTax, ref sdiTax, ref otherTax, 0, 
                    ref employerOwed, ref suiTax, ref mediTax);
                // For example, FICA of 100 that includes Medicare of 20 adds 80 to social security
                // and 20 to Medicare.
                totalSS = totalSS + ficaTax - mediTax; // remove the medicare amounts since it's combined
                totalMedicare = totalMedicare + mediTax;
                totalFederal = totalFederal + federalTax;
                totalState = totalState + stateTax;
                totalSdi = totalSdi + sdiTax;
                totalOther = totalOther + otherTax;
                totalSui = totalSui + suiTax;
                // totalTaxes keeps FICA whole, so Medicare is counted once. employerOwed is not
                // included.
                totalTaxes = totalTaxes + ficaTax + federalTax + stateTax + sdiTax + otherTax + suiTax;
                // Gross is the sum of fields 2 and 3: gross pay and the additions total.
                nonExemptGross = nonExemptGross + MBString.Str_Num_Val(payValues[2]) + MBString.Str_Num_Val(payValues[3]);
            }

            string hoursFields = "tmcdln.hrswrk";
            // Total hours cover every timecard hour of the employee in the week, regardless of
            // job, certified flag or pay type.
            string hoursSql = "Select " + hoursFields + " From tmcdln,payrec,tmcdln Inner Join payrec On tmcdln.recnum = payrec.recnum Where (PayRec.Status = 2 Or PayRec.Status = 3) and PayRec.EmpNum = " + employee.ToString();
            hoursSql = hoursSql + " And payrec.strprd >= #" + Week + "# And payrec.payprd <= #" + weekEndDate + "#";
            RowData hoursData = MiddleMan_Extensions.ReadData(connection, hoursSql);
            List<string> hoursLines = hoursData.GetFieldData();
            decimal totalHours = 0;

            foreach (string hoursLine in hoursLines)
            {
                string[] hoursValues = MBString.ConvertToStringArray(hoursLine);
                // Field 1 is the only selected column, hours worked.
                totalHours += MBString.Str_Num_Val(hoursValues[1]);
            }

            // populate the detail lines
            foreach (KeyValuePair<decimal, string> key in employeePayGroupHours)
            {
                string dataLineEJW = GetEJWFromPayGroupInfo(false, key.Key.ToString(),
                    key.Value, jobNumber, endDate, nonExemptGross, totalFederal, totalState, totalSui, totalSdi, totalOther, totalTaxes, totalSS,
                    totalMedicare, checkNumber, totalHours, reassignedJobNumbers);
                
                retVal.Add(dataLineEJW);
                string premiumEJW = string.Empty;
                if (premiumOTPayGroupHours.TryGetValue(key.Key, out premiumEJW))
                {
                    // The premium line reuses the pay-group key with flag 1 and zero money
                    // amounts, so weekly totals appear only on the normal line.
                    string dataLineCASH = GetEJWFromPayGroupInfo(true, key.Key.ToString(), premiumEJW, jobNumber, endDate, 0, 0, 0, 0, 0, 0, 0, 0, 0, checkNumber, totalHours, reassignedJobNumbers);
                    retVal.Add(dataLineCASH);
                }
            }
            return retVal;
        }

        /// <summary>
        /// Turns one pay-group string into a full export row: pay-group key, a 1 or 0 premium flag,
        /// job number and end date, then pay-group columns interleaved with money totals. Each
        /// Str_Nxt_Stx call takes the next tab field off tempPaygroup. The locals therefore receive
        /// the string's fields strictly in order, whatever their names.
        /// </summary>
        private string GetEJWFromPayGroupInfo(bool isPremiumEJWLine, string employeePayGroupHoursKey, string employeePayGroupHoursValue,
            decimal jobNumber, string endDate, decimal TGross, decimal TFed, decimal TSte, decimal TSui, decimal TSdi, decimal TOth, 
            decimal TDed, decimal totalSS, decimal totalMedicare, string checkNumber, decimal totalHours, Dictionary<decimal, int> reassignedJobNumbers)
        {
            string dataLine = employeePayGroupHoursKey + "\t";

            if (isPremiumEJWLine == true)
            {
                dataLine += "1" + "\t";
            }
            else
            {
                dataLine += "0" + "\t";
            }

            // The job number is exported through GetBratalinJobNumber, with reassignedJobNumbers
            // passed along.
            dataLine = dataLine + GetBratalinJobNumber(jobNumber, reassignedJobNumbers)  + "\t";
            dataLine = dataLine + endDate + "\t";
            string tempPaygroup = employeePayGroupHoursValue;
            // In the strings built above, the first four fields are work class, average regular
            // rate, fringe rate and compensation total. The last two are blank on premium lines.
            string CashCPRate = MBString.Str_Nxt_Stx(ref tempPaygroup, "\t");
            string workClassStr = MBString.Str_Nxt_Stx(ref tempPaygroup, "\t");
            string locationStr = MBString.Str_Nxt_Stx(ref tempPaygroup, "\t");
            string clsLvlStr = MBString.Str_Nxt_Stx(ref tempPaygroup, "\t");
            // The first and fourth fields are written here. The second and third follow after the
            // money columns.
            dataLine = dataLine + CashCPRate + "\t";
            dataLine = dataLine + clsLvlStr + "\t";
            // On premium lines, every money amount is zero.
            dataLine = dataLine + FormatDecimalValue(TGross) + "\t";
            dataLine = dataLine + FormatDecimalValue(TFed) + "\t";
            dataLine = dataLine + FormatDecimalValue(TSte) + "\t";
            dataLine = dataLine + FormatDecimalValue(TSui) + "\t";
            dataLine = dataLine + FormatDecimalValue(TSdi) + "\t";
            dataLine = dataLine + FormatDecimalValue(TOth) + "\t";
            // TDed receives totalTaxes, so this column is gross minus taxes. For example, 1500
            // gross and 300 taxes give 1200.
            dataLine = dataLine + FormatDecimalValue(TGross - TDed) + "\t";
            dataLine = dataLine + workClassStr + "\t";
            dataLine = dataLine + locationStr + "\t";
            // From here on, fields five onward are copied out in order. Under the layout above,
            // these are the daily hours and the later rate and class columns.
            string NContInsuranceNumStr = MBString.Str_Nxt_Stx(ref tempPaygroup, "\t");
            dataLine = dataLine + NContInsuranceNumStr + "\t";
            string JobName = MBString.Str_Nxt_Stx(ref tempPaygroup, "\t");
            dataLine = dataLine + JobName + "\t";
            string InjuryRate = MBString.Str_Nxt_Stx(ref tempPaygroup, "\t");
            dataLine = dataLine + InjuryRate + "\t";
            string AddRate = MBString.Str_Nxt_Stx(ref tempPaygroup, "\t");
            dataLine = dataLine + AddRate + "\t";
            string AdminCost = MBString.Str_Nxt_Stx(ref tempPaygroup, "\t");
            dataLine = dataLine + AdminCost + "\t";
            string MinPremRate = MBString.Str_Nxt_Stx(ref tempPaygroup, "\t");
            dataLine = dataLine + MinPremRate + "\t";
            string PerHourRate = MBString.Str_Nxt_Stx(ref tempPaygroup, "\t");
            dataLine = dataLine + PerHourRate + "\t";
            string ExperRate = MBString.Str_Nxt_Stx(ref tempPaygroup, "\t");
            dataLine = dataLine + ExperRate + "\t";
            string ExperEffDate = MBString.Str_Nxt_Stx(ref tempPaygroup, "\t");
            dataLine = dataLine + ExperEffDate + "\t";
            string ExperEndDate = MBString.Str_Nxt_Stx(ref tempPaygroup, "\t");
            dataLine = dataLine + ExperEndDate + "\t";
            string ExperType = MBString.Str_Nxt_Stx(ref tempPaygroup, "\t");
            dataLine = dataLine + ExperType + "\t";
            string AuditPeriod = MBString.Str_Nxt_Stx(ref tempPaygroup, "\t");
            dataLine = dataLine + AuditPeriod + "\t";
            string DiscountType = MBString.Str_Nxt_Stx(ref tempPaygroup, "\t");
            dataLine = dataLine + DiscountType + "\t";
            string PDiscountRate = MBString.Str_Nxt_Stx(ref tempPaygroup, "\t");
            dataLine = dataLine + PDiscountRate + "\t";
            string DiscountEffDate = MBString.Str_Nxt_Stx(ref tempPaygroup, "\t");
            dataLine = dataLine + DiscountEffDate + "\t";
            string DiscountEndDate = MBString.Str_Nxt_Stx(ref tempPaygroup, "\t");
            dataLine = dataLine + DiscountEndDate + "\t";
            string AmountBargain = MBString.Str_Nxt_Stx(ref tempPaygroup, "\t");
            dataLine = dataLine + AmountBargain + "\t";
            // Social security and Medicare totals are inserted after the twenty-first field.
            dataLine = dataLine + FormatDecimalValue(totalSS) + "\t";
            dataLine = dataLine + FormatDecimalValue(totalMedicare) + "\t";
            string TotalEmployerCont = MBString.Str_Nxt_Stx(ref tempPaygroup, "\t");
            dataLine = dataLine + TotalEmployerCont + "\t";
            string OccClass = MBString.Str_Nxt_Stx(ref tempPaygroup, "\t");
            dataLine = dataLine + OccClass + "\t";
            string InjuryReportNo = MBString.Str_Nxt_Stx(ref tempPaygroup, "\t");
            dataLine = dataLine + InjuryReportNo + "\t";
            string NCDivFormNo = MBString.Str_Nxt_Stx(ref tempPaygroup, "\t");
            dataLine = dataLine + NCDivFormNo + "\t";
            string NCPolicyNo = MBString.Str_Nxt_Stx(ref tempPaygroup, "\t");
            dataLine = dataLine + NCPolicyNo + "\t";
            string AccidentState = MBString.Str_Nxt_Stx(ref tempPaygroup, "\t");
            dataLine = dataLine + AccidentState + "\t";
            string AccidentJurisdiction = MBString.Str_Nxt_Stx(ref tempPaygroup, "\t");
            dataLine = dataLine + AccidentJurisdiction + "\t";
            string DateAccident = MBString.Str_Nxt_Stx(ref tempPaygroup, "\t");
            dataLine = dataLine + DateAccident + "\t";
            string AccidentTime = MBString.Str_Nxt_Stx(ref tempPaygroup, "\t");
            dataLine = dataLine + AccidentTime + "\t";
            string AccidentAddr1 = MBString.Str_Nxt_Stx(ref tempPaygroup, "\t");
            dataLine = dataLine + AccidentAddr1 + "\t";
            string AccidentAddr2 = MBString.Str_Nxt_Stx(ref tempPaygroup, "\t");
            dataLine = dataLine + AccidentAddr2 + "\t";
            string AccidentAddr3 = MBString.Str_Nxt_Stx(ref tempPaygroup, "\t");
            dataLine = dataLine + AccidentAddr3 + "\t";
            string AccidentCity = MBString.Str_Nxt_Stx(ref tempPaygroup, "\t");
            dataLine = dataLine + AccidentCity + "\t";
            string AccidentZip = MBString.Str_Nxt_Stx(ref tempPaygroup, "\t");
            dataLine = dataLine + AccidentZip + "\t";
            // The check number goes after the thirty-fifth field. It is followed by one more
            // field, total hours and an empty final column.
            dataLine = dataLine + checkNumber + "\t";
            string JobLocation = MBString.Str_Nxt_Stx(ref tempPaygroup, "\t");
            dataLine = dataLine + JobLocation + "\t";
            dataLine = dataLine + totalHours.ToString() + "\t";
            dataLine += "\t";
            return dataLine;
        }
    }
}
