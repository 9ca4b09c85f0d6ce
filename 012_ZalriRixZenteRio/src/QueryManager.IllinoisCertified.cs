/*
 * Builds tab-separated certified-payroll rows for one employee, one job and the seven days ending
 * on endDate, plus a lookup of benefit letter codes. Timecard lines are read in runs by pay group.
 * Each run splits its hours per day into hours certified on the given job and all other hours,
 * prices them, adds fringe and classification data, and stores one string per pay group (and a
 * second string when double time exists). After every run is read, the week's pay records are
 * totalled for taxes. Then one output row is emitted per certified pay group, followed by rows for
 * the other hours.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using ZalriRix;
using ZalriRix.BusinessObjects;
using ZalriRix.Reporting;
using ZalriRix.BusinessLogic;
using ZalriRix.DateUtilities;
using ZalriRix.DataAccess;
using ZalriRix.Foundation;
using ZalriRix.Messaging;
using ZalriRix.NumberUtilities;
using ZalriRix.PathUtilities;
using ZalriRix.StringUtilities;
using NorveTor.SQL;
using ZalriRix.PayrollTax;
using ZalriRix.IxteDex;

namespace ZalriRix.ZenteRio
{
    public partial class QueryManager
    {
        #region State Certified Payroll
        #region Private Functions
        /// <summary>
        /// Returns the report lines for one employee on jobNumber. On a certified timecard line
        /// with no date, it shows a message, sets cancelReport and returns an empty list. Fringe
        /// benefit objects for each pay group run are appended to the caller's efbObjects.
        /// </summary>
        private List<string> GetStateCertifiedEmployeeInfoForIllinois(Connection connection, decimal jobNumber, string endDate, decimal employee, PayrollReports.ClcAry[] ClcPrp, ref List<EmployeeFringeBenefitHours> efbObjects, Dictionary<decimal, int> reassignedJobNumbers, out bool cancelReport)
        {
            List<string> ret = new List<string>();
            cancelReport = false;

            //Store the dates of the week
            string[] dates = new string[8];
            // Hour arrays use slots 1 to 7 for the days matching dates[1..7] and slot 8 for the
            // weekly total; slot 0 is never used.
            decimal[] totalRegHrsWrk = new decimal[9];
            decimal[] totalOTHrsWrk = new decimal[9];
            decimal[] totalDTHrsWrk = new decimal[9];
            // The P arrays collect hours that are not certified for jobNumber: lines for another
            // job, or lines without the "Y" flag. They are never cleared, so they sum across all
            // pay groups for the whole week.
            decimal[] totalPRegHrsWrk = new decimal[9];
            decimal[] totalPOTHrsWrk = new decimal[9];
            decimal[] totalPDTHrsWrk = new decimal[9];
            // These hold payrt1..payrt3 of the last non-certified line read and feed only the
            // non-certified rows at the end.
            decimal weeklyRegRate = 0;
            decimal weeklyOTRate = 0;
            decimal weeklyDtRate = 0;
            // Pay groups that had at least one certified hour on this job; only these produce
            // output rows later.
            List<decimal> employeePayGroups = new List<decimal>();
            string workClass = string.Empty;
            string bratalinClassificationFMT = string.Empty;
            decimal WorkerTypeID = 0;
            decimal FringeRate = 0;
            decimal CashFringeRate = 0;
            decimal CashHealthInsurance = 0;
            decimal doubleTimeRate = 0;
            decimal overtimeRate = 0;
            decimal regularRate = 0;
            decimal doubleTimeFringeRate = 0;
            decimal overtimeFringeRate = 0;
            decimal regularFringeRate = 0;
            decimal regularPay = 0;
            decimal overtimePay = 0;
            decimal doubleTimePay = 0;
            // Overwritten at the start of each pay-group run, so every output row carries the
            // check number of the last run read.
            string checkNumber = string.Empty;
 
            // The week starts six days before endDate, so an end serial of 100 gives a start
            // serial of 94 and seven days in all.
            int T = MBDate.Date2Num(endDate);
            T -= 6;
            string startDate = MBDate.Num2Date(T);
            // When set, zero-rate hours can be priced at the pay record's own rates if those are
            // higher than the looked-up rates.
            bool higherMast = PayrollReports.UserHigherEmployeeRate(connection);
            // Both are keyed by pay group: the first holds the regular/overtime string, the second
            // the double-time string, which is added only when double-time hours exist.
            Dictionary<decimal, string> infoclassifications = new Dictionary<decimal, string>();
            Dictionary<decimal, string> covinfoclassifications = new Dictionary<decimal, string>();

            string currentDate = startDate;
            // Fills dates[1..7] one day apart from startDate, so dates[7] equals endDate once
            // formatted by the same helpers.
            for (int Q = 1; Q <= 7; Q++)
            {
                dates[Q] = currentDate;
                T = MBDate.Date2Num(currentDate);
                T++;
                currentDate = MBDate.Num2Date(T);
            }

            // The row arrays are read at 1-based positions in this field order: 1 recnum, 6
            // hrswrk, 7 dtewrk, 8 systyp, 9 paygrp, 10 payrte, 11 chknum, 12 jobnum, 13 crtfid, 14
            // to 16 payrt1 to payrt3.
            string FldStr = "payrec.recnum,payrec.grspay,payrec.addttl,payrec.dedttl,payrec.netpay,tmcdln.hrswrk,tmcdln.dtewrk,paytyp.systyp,tmcdln.paygrp,tmcdln.payrte,payrec.chknum,tmcdln.jobnum,tmcdln.crtfid,payrec.payrt1,payrec.payrt2,payrec.payrt3";
            string strSQL = "Select " + FldStr + " From tmcdln,payrec,paytyp,tmcdln inner join payrec on tmcdln.recnum = payrec.recnum, tmcdln inner join paytyp on tmcdln.paytyp = paytyp.recnum";
            strSQL += " Where (payrec.status = 2 or payrec.status = 3) And payrec.empnum = " + employee.ToString() + " And tmcdln.hrswrk > 0";
            // Only pay records with status 2 or 3 and a pay period inside the week are read, and
            // only lines with positive hours. The sort by job and then pay group puts each pay
            // group's lines in consecutive runs, which the loop below relies on.
            strSQL += " And payrec.strprd >= #" + startDate + "# And payrec.payprd <= #" + endDate + "# Order By tmcdln.jobnum, payrec.empnum, tmcdln.paygrp, tmcdln.dtewrk";

            string[] strarry = new string[17];
            RowData dataObject = connection.ReadData(strSQL);
            var dataRecords = dataObject.GetFieldData();

            // Each pass of this outer loop consumes one consecutive run of lines sharing a pay
            // group; the inner loop advances i.
            int i = 0;
            while (i < dataRecords.Count())
            {
                strarry = MBString.ConvertToStringArray(dataRecords[i]);

                // grp is the run's key, and the inner loop stops once the next line's pay group
                // differs from it.
                decimal curGrp = MBString.Str_Num_Val(strarry[9]);
                decimal grp = curGrp;
                int sysTyp = 0;
                decimal payrec = MBString.Str_Num_Val(strarry[1]);
                checkNumber = strarry[11];
                overtimePay = 0;
                regularPay = 0;
                doubleTimePay = 0;
                // Hours on lines whose own rate is zero are counted apart so they can be priced
                // later with the looked-up or pay record rates.
                decimal zeroRateRegHours = 0;
                decimal zeroRateOTHours = 0;
                decimal zeroRateDTHours = 0;

                // Only the first line of each run is checked here; a certified line with an empty
                // date cannot be placed on a day, so the report is cancelled.
                if ((strarry[13] == "Y") && (strarry[7].Length == 0))
                {
                    ZalriRix.Messaging.MBMessageBox.mbMsgBox("Unable to generate the report. Payroll record " + payrec.ToString() + " has certified hours on a timecard line that has no date.\n\n" +
                            "You need to add the missing date or remove the Certified indicator on the timecard line.");
                    cancelReport = true;
                    return ret;
                }

                // Accumulates every line of the current pay-group run; strarry always holds the
                // line at index i when the condition is tested.
                while ((i < (dataRecords.Count())) && (grp == MBString.Str_Num_Val(strarry[9])))
                {
                    for (int Q = 1; Q <= 7; Q++)
                    {
                        // Each line is matched against the seven week dates; a line whose date
                        // matches none of them adds nothing.
                        if (MBDate.FormatDate(MBDate.Parse(strarry[7])) == dates[Q])
                        {
                            // sysTyp keeps the value of the last matched line in the run and is
                            // what Ben_Rte receives after the loop.
                            sysTyp = (int)MBString.Str_Num_Val(strarry[8]);

                            // A line counts as certified only when its job number equals jobNumber
                            // and its flag is "Y"; everything else goes to the P arrays.
                            if ((MBString.Str_Num_Val(strarry[12]) == jobNumber) && (strarry[13] == "Y"))
                            {
                                switch (sysTyp)
                                {
                                    // System types 1, 4, 5 and 6 are all summed as regular hours,
                                    // 2 as overtime and 3 as double time; other types add nothing.
                                    case 1:
                                    case 4:
                                    case 5:
                                    case 6:
                                        totalRegHrsWrk[Q] += MBString.Str_Num_Val(strarry[6]);
                                        totalRegHrsWrk[8] += MBString.Str_Num_Val(strarry[6]);
                                        // Pay is hours times the line's own rate, for example 8
                                        // hours at 30 adds 240 to regularPay.
                                        regularPay += (MBString.Str_Num_Val(strarry[6]) * MBString.Str_Num_Val(strarry[10]));
                                        if (MBString.Str_Num_Val(strarry[10]) == 0)
                                            zeroRateRegHours += MBString.Str_Num_Val(strarry[6]);
                                        // The pay group is recorded once, no matter how many
                                        // certified lines it has.
                                        if (!employeePayGroups.Contains(curGrp))
                                            employeePayGroups.Add(curGrp);
                                        break;
                                    case 2:
                                        totalOTHrsWrk[Q] += MBString.Str_Num_Val(strarry[6]);
                                        totalOTHrsWrk[8] += MBString.Str_Num_Val(strarry[6]);
                                        overtimePay += MBString.Str_Num_Val(strarry[6]) * MBString.Str_Num_Val(strarry[10]);
                                        if (MBString.Str_Num_Val(strarry[10]) == 0)
                                            zeroRateOTHours += MBString.Str_Num_Val(strarry[6]);
                                        if (!employeePayGroups.Contains(curGrp))
                                            employeePayGroups.Add(curGrp);
                                        break;
                                    case 3:
                                        totalDTHrsWrk[Q] += MBString.Str_Num_Val(strarry[6]);
                                        totalDTHrsWrk[8] += MBString.Str_Num_Val(strarry[6]);
                                        doubleTimePay += MBString.Str_Num_Val(strarry[6]) * MBString.Str_Num_Val(strarry[10]);
                                        if (MBString.Str_Num_Val(strarry[10]) == 0)
                                            zeroRateDTHours += MBString.Str_Num_Val(strarry[6]);
                                        if (!employeePayGroups.Contains(curGrp))
                                            employeePayGroups.Add(curGrp);
                                        break;
                                }
                            }
                            else
                            {
                                switch (sysTyp)
                                {
                                    case 1:
                                    case 4:
                                    case 5:
                                    case 6:
                                        totalPRegHrsWrk[Q] += MBString.Str_Num_Val(strarry[6]);
                                        totalPRegHrsWrk[8] += MBString.Str_Num_Val(strarry[6]);
                                        break;
                                    case 2:
                                        totalPOTHrsWrk[Q] += MBString.Str_Num_Val(strarry[6]);
                                        totalPOTHrsWrk[8] += MBString.Str_Num_Val(strarry[6]);
                                        break;
                                    case 3:
                                        totalPDTHrsWrk[Q] += MBString.Str_Num_Val(strarry[6]);
                                        totalPDTHrsWrk[8] += MBString.Str_Num_Val(strarry[6]);
                                        break;
                                }

                                // Every non-certified line overwrites these, so the last such line
                                // in the whole read decides the rates shown on the non-certified
                                // rows.
                                weeklyRegRate = MBString.Str_Num_Val(strarry[14]);
                                weeklyOTRate = MBString.Str_Num_Val(strarry[15]);
                                weeklyDtRate = MBString.Str_Num_Val(strarry[16]);
                            }

                            // Setting Q past 7 ends the day search once the matching date is
                            // found.
                            Q = 8;
                        }
                    }

                    i += 1;
                    // At the end of the data, grp is set to -1 and the row is not read again, so
                    // the run ends without indexing past the last record.
                    if (i == (dataRecords.Count()))
                        grp = -1;
                    else
                        strarry = MBString.ConvertToStringArray(dataRecords[i]);
                }

                // These are cleared before the lookup so that, if the call leaves them unchanged,
                // the previous run's fringe rates are not reused.
                doubleTimeFringeRate = 0;
                overtimeFringeRate = 0;
                regularFringeRate = 0;
                
                // Fills the worker type, fringe and wage rates for this pay group by ref, using
                // the system type of the run's last matched line.
                PayrollReports.Ben_Rte(connection, curGrp, sysTyp, employee, ref WorkerTypeID, ref FringeRate, ref CashFringeRate, ref CashHealthInsurance, ref doubleTimeRate, ref overtimeRate, ref regularRate, ref doubleTimeFringeRate, ref overtimeFringeRate, ref regularFringeRate, 1, ReduceCashFringeByEmployeeOffset);
               
                // Passes the run's weekly certified totals (slot 8) so fringe benefit objects for
                // this pay group are added to efbObjects.
                PayrollReports.PopulateEmployeeFringeBenefits(connection, curGrp, employee, totalRegHrsWrk[8], totalOTHrsWrk[8], totalDTHrsWrk[8], true, ref efbObjects);

                // The pay group record returns four tab-separated values that are consumed in
                // order: work class, class level, class percent, class code.
                string clsPay = DataAccess.MiddleMan.GetField(connection, "paygrp", "wrkcls,clslvl,clsprc,clscde", curGrp.ToString(), "recnum");
                string payGroupWorkClass = MBString.Str_Nxt_Stx(ref clsPay, "\t");
                decimal classLevel = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref clsPay, "\t"));
                bratalinClassificationFMT = string.Empty;
                // Class levels 1, 2 and 3 map to the letters T, A and J; any other level leaves
                // the letter empty.
                if (classLevel == 1)
                    bratalinClassificationFMT = "T";
                else if (classLevel == 2)
                    bratalinClassificationFMT = "A";
                else if (classLevel == 3)
                    bratalinClassificationFMT = "J";

                string classPercent = MBString.Str_Nxt_Stx(ref clsPay, "\t");
                string classCode = MBString.Str_Nxt_Stx(ref clsPay, "\t");
                // Zero-rate hours are priced here with the looked-up rates, or with the pay
                // record's rates when higherMast is set and those are larger.
                if ((zeroRateRegHours > 0) || (zeroRateOTHours > 0) || (zeroRateDTHours > 0))
                {
                    if (higherMast)
                    {
                        // payrec is the record number of the run's first line, so its
                        // payrt1..payrt3 are used for the whole run.
                        string r = DataAccess.MiddleMan.GetField(connection, "payrec", "payrt1,payrt2,payrt3", payrec.ToString(), "recnum");
                        decimal rt1 = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref r, "\t"));
                        decimal rt2 = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref r, "\t"));
                        decimal rt3 = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref r, "\t"));
                        if (rt1 > regularRate)
                            regularRate = rt1;
                        if (rt2 > overtimeRate)
                            overtimeRate = rt2;
                        if (rt3 > doubleTimeRate)
                            doubleTimeRate = rt3;
                    }
                    // For example, 4 zero-rate regular hours at a regularRate of 25 add 100 to
                    // regularPay.
                    regularPay += zeroRateRegHours * regularRate;
                    overtimePay += zeroRateOTHours * overtimeRate;
                    doubleTimePay += zeroRateDTHours * doubleTimeRate;
                }
                // Fringe amounts are weekly hours times the fringe rate per hour type, for example
                // 10 overtime hours at 3 gives 30.
                decimal doubleTimeFringe = totalDTHrsWrk[8] * doubleTimeFringeRate;
                decimal overtimeFringe = totalOTHrsWrk[8] * overtimeFringeRate;
                decimal overtimeTotal = overtimePay + overtimeFringe;
                decimal overtimeHours = totalOTHrsWrk[8];
                decimal avgOvertimeRate = 0;
                // The average overtime rate is pay divided by hours, for example 450 over 10 hours
                // gives 45; with no overtime it stays 0.
                if (overtimeHours > 0)
                    avgOvertimeRate = (overtimePay / overtimeHours);
                decimal regularFringe = totalRegHrsWrk[8] * regularFringeRate;
                decimal regularTotal = regularPay + regularFringe;
                decimal weeklyRate = 0;
                // The weekly rate is the average regular rate actually paid, for example 1200 over
                // 40 hours gives 30; with no regular hours it falls back to the looked-up
                // regularRate.
                if (totalRegHrsWrk[8] > 0)
                    weeklyRate = (regularPay / totalRegHrsWrk[8]);
                else
                    weeklyRate = regularRate;
                decimal doubleTimeHours = totalDTHrsWrk[8];
                decimal avgDoubleTimeRate = 0;
                if (doubleTimeHours > 0)
                    avgDoubleTimeRate = (doubleTimePay / doubleTimeHours);
                // Regular plus overtime pay with their fringe amounts, formatted; double time is
                // not part of this figure.
                string totalHoursAndRate = FormatDecimalValue(regularTotal + overtimeTotal);
                decimal fringeRate = regularFringeRate;

                // The layout is work class, weekly rate, fringe rate, total, then 7 regular day
                // hours, average overtime rate, 7 overtime day hours, one blank, 7 blanks, letter,
                // percent, overtime fringe, blank, 7 combined day hours and class code. The output
                // loop reads it in exactly this order.
                string employeeInfo = payGroupWorkClass + "\t" + weeklyRate.ToString() + "\t" + fringeRate.ToString() + "\t" + totalHoursAndRate + "\t";
                // Uses the same column layout as the regular string, with the fringe and total
                // columns left empty so both strings parse alike.
                string covemployeeInfo = payGroupWorkClass + "\t" + weeklyRate.ToString() + "\t\t\t";

                for (int W = 1; W <= 7; W++)
                {
                    employeeInfo += totalRegHrsWrk[W].ToString() + "\t";
                    covemployeeInfo += "\t";
                }
                employeeInfo += avgOvertimeRate.ToString() + "\t";
                // Double time takes the overtime columns in this string: its average rate sits
                // where the overtime rate is and its day hours where overtime day hours are.
                covemployeeInfo += avgDoubleTimeRate.ToString() + "\t";

                for (int W = 1; W <= 7; W++)
                {
                    employeeInfo += totalOTHrsWrk[W].ToString() + "\t";
                    covemployeeInfo += totalDTHrsWrk[W].ToString() + "\t";
                }
                employeeInfo += "\t";
                covemployeeInfo += "\t";

                // Seven empty day columns follow in both strings; the output loop skips them
                // together with the blank before them.
                for (int W = 1; W <= 7; W++)
                {
                    employeeInfo += "\t";
                    covemployeeInfo += "\t";
                }

                decimal overHourTotal = 0;
                decimal doubleHourTotal = 0;
                // Since overtimeHours equals totalOTHrsWrk[8], this reduces to the overtime fringe
                // rate, for example 2 times 5 over 5 gives 2; it stays 0 when there is no
                // overtime.
                if (overtimeHours > 0)
                    overHourTotal = (overtimeFringeRate * totalOTHrsWrk[8] / overtimeHours);
                if (doubleTimeHours > 0)
                    doubleHourTotal = (doubleTimeFringeRate * totalDTHrsWrk[8] / doubleTimeHours);

                employeeInfo += bratalinClassificationFMT + "\t" + classPercent + "\t" + overHourTotal.ToString() + "\t\t";
                covemployeeInfo += bratalinClassificationFMT + "\t" + classPercent + "\t" + doubleHourTotal.ToString() + "\t\t";

                // The last day block is regular plus overtime per day (6 plus 2 gives 8). Day
                // slots are cleared as they are written.
                for (int W = 1; W <= 7; W++)
                {
                    employeeInfo += (totalRegHrsWrk[W] + totalOTHrsWrk[W]).ToString() + "\t";
                    covemployeeInfo += totalDTHrsWrk[W].ToString() + "\t";
                    totalRegHrsWrk[W] = 0;
                    totalOTHrsWrk[W] = 0;
                }

                employeeInfo += classCode + "\t";
                covemployeeInfo += classCode + "\t";

                // If a pay group shows up in more than one run (for example under two job
                // numbers), only the first run's string is kept.
                if (infoclassifications.ContainsKey(curGrp) == false)
                    infoclassifications.Add(curGrp, employeeInfo);
                if (totalDTHrsWrk[8] > 0)
                    covinfoclassifications.Add(curGrp, covemployeeInfo);

                // Clears all three certified arrays, including the weekly totals in slot 8, so the
                // next run starts from zero.
                for (int W = 1; W <= 8; W++)
                {
                    totalDTHrsWrk[W] = 0;
                    totalOTHrsWrk[W] = 0;
                    totalRegHrsWrk[W] = 0;
                }

            }

            // The second query reads the week's pay records, with the same status and period
            // filter, for the tax totals.
            FldStr = "payrec.recnum,payrec.grspay,payrec.addttl";
            // Pay records with PayTyp 5 are left out of the tax and gross totals.
            string strSQL2 = "Select " + FldStr + " From PayRec Where (PayRec.Status = 2 Or PayRec.Status = 3) and PayTyp != 5 and PayRec.EmpNum = " + employee.ToString();
            strSQL2 += " And payrec.strprd >= #" + startDate + "# And payrec.payprd <= #" + endDate + "#";
            string[] strarry2 = new string[4];
            RowData dataObject2 = connection.ReadData(strSQL2);
            var dataRecords2 = dataObject2.GetFieldData();

            decimal grosPay = 0;
            decimal fedIncTax = 0;
            decimal soSecTax = 0;
            decimal MedicTax = 0;
            decimal CAStIncTax = 0;
            decimal CAStDis = 0;
            decimal totalMcstDeds = 0;
            decimal curAilWage = 0;
            decimal totalGrosPay = 0;
            decimal totalFedIncTax = 0;
            decimal totalSoSecTax = 0;
            decimal totalMedicTax = 0;
            decimal totalCAStIncTax = 0;
            decimal totalCAStDis = 0;
            decimal totalDeds = 0;
            decimal grossPayTotal = 0;
            decimal addBen = 0;

            // Each pay record's taxes and deductions are computed by Tax_Clc, which fills the ref
            // variables that are summed below.
            foreach (string entry in dataRecords2)
            {
                strarry2 = MBString.ConvertToStringArray(entry);
                decimal payrecs = MBString.Str_Num_Val(strarry2[1]);

                PayrollReports.Tax_Clc(connection, payrecs, ClcPrp, ref grosPay, ref fedIncTax, ref soSecTax, ref MedicTax, ref CAStIncTax, 0, ref curAilWage, ref CAStDis, ref totalMcstDeds);

                // totalGrosPay is gross pay less the deduction amount Tax_Clc returns, and addBen
                // collects that amount, for example 1000 gross with 50 gives 950 and 50.
                totalGrosPay += (grosPay - totalMcstDeds);
                addBen += totalMcstDeds;
                totalFedIncTax += fedIncTax;
                totalSoSecTax += soSecTax;
                totalMedicTax += MedicTax;
                totalCAStIncTax += CAStIncTax;
                totalCAStDis += CAStDis;

                totalDeds = totalDeds + grosPay + fedIncTax + soSecTax + MedicTax + CAStIncTax + CAStDis;

                // grossPayTotal adds each record's grspay and addttl columns, for example 900 plus
                // 100 gives 1000.
                grossPayTotal += (MBString.Str_Num_Val(strarry2[2]) + MBString.Str_Num_Val(strarry2[3]));
            }
            // Rows are emitted in the order pay groups first had certified hours. Pay groups with
            // only non-certified hours have stored strings but emit nothing.
            foreach (decimal dataRecord in employeePayGroups)
            {
                foreach (KeyValuePair<decimal, string> istr in infoclassifications)
                {
                    if (istr.Key == dataRecord)
                    {
                        // Each header row starts with the pay group, a literal 0, the job number
                        // from GetBratalinJobNumber, and endDate.
                        string headerData = istr.Key.ToString() + "\t";
                        headerData += "0" + "\t";
                        headerData += GetBratalinJobNumber(jobNumber, reassignedJobNumbers) + "\t";
                        headerData += endDate + "\t";

                        // Reads the stored string front to back with Str_Nxt_Stx. The second and
                        // third fields are the weekly rate and the fringe rate, and the fourth is
                        // the formatted pay total.
                        string istrValues = istr.Value.ToString();
                        workClass = MBString.Str_Nxt_Stx(ref istrValues, "\t");
                        string istrweeklyRate = MBString.Str_Nxt_Stx(ref istrValues, "\t");
                        string istrhourstotalHourswithrate = MBString.Str_Nxt_Stx(ref istrValues, "\t");
                        string istrTotalPay = MBString.Str_Nxt_Stx(ref istrValues, "\t");

                        headerData += workClass + "\t";
                        headerData += istrTotalPay + "\t";
                        // These totals cover all of the employee's pay records for the week, not
                        // only this job or pay group, and are repeated on every header row.
                        headerData += FormatDecimalValue(grossPayTotal) + "\t";
                        headerData += FormatDecimalValue(totalFedIncTax) + "\t";
                        headerData += FormatDecimalValue(totalSoSecTax) + "\t";
                        headerData += FormatDecimalValue(totalCAStDis) + "\t";
                        headerData += FormatDecimalValue(totalMedicTax) + "\t";
                        headerData += FormatDecimalValue(totalCAStIncTax) + "\t";
                        // The next column is grossPayTotal minus the summed totalDeds, formatted.
                        headerData += FormatDecimalValue(grossPayTotal - totalDeds) + "\t";
                        headerData += istrweeklyRate + "\t";
                        headerData += istrhourstotalHourswithrate + "\t";
                        // The seven reads here are the regular hours for days 1 to 7.
                        string istrreghoursecond = MBString.Str_Nxt_Stx(ref istrValues, "\t");
                        headerData += istrreghoursecond + "\t";
                        string istrreghoursethird = MBString.Str_Nxt_Stx(ref istrValues, "\t");
                        headerData += istrreghoursethird + "\t";
                        string istrreghoursfour = MBString.Str_Nxt_Stx(ref istrValues, "\t");
                        headerData += istrreghoursfour + "\t";
                        string istrreghoursfive = MBString.Str_Nxt_Stx(ref istrValues, "\t");
                        headerData += istrreghoursfive + "\t";
                        string istrreghourssix = MBString.Str_Nxt_Stx(ref istrValues, "\t");
                        headerData += istrreghourssix + "\t";
                        string istrreghoursseven = MBString.Str_Nxt_Stx(ref istrValues, "\t");
                        headerData += istrreghoursseven + "\t";
                        string istrreghourseight = MBString.Str_Nxt_Stx(ref istrValues, "\t");
                        headerData += istrreghourseight + "\t";
                        // The first of these eight reads is the average overtime rate, and the
                        // other seven are the overtime hours for days 1 to 7.
                        string istrov1 = MBString.Str_Nxt_Stx(ref istrValues, "\t");
                        headerData += istrov1 + "\t";
                        string istrov2 = MBString.Str_Nxt_Stx(ref istrValues, "\t");
                        headerData += istrov2 + "\t";
                        string istrov3 = MBString.Str_Nxt_Stx(ref istrValues, "\t");
                        headerData += istrov3 + "\t";
                        string istrov4 = MBString.Str_Nxt_Stx(ref istrValues, "\t");
                        headerData += istrov4 + "\t";
                        string istrov5 = MBString.Str_Nxt_Stx(ref istrValues, "\t");
                        headerData += istrov5 + "\t";
                        string istrov6 = MBString.Str_Nxt_Stx(ref istrValues, "\t");
                        headerData += istrov6 + "\t";
                        string istrov7 = MBString.Str_Nxt_Stx(ref istrValues, "\t");
                        headerData += istrov7 + "\t";
                        string istrov8 = MBString.Str_Nxt_Stx(ref istrValues, "\t");
                        headerData += istrov8 + "\t";
                        // The blank column and the seven empty day columns are read and dropped,
                        // and eight empty fields are written in their place.
                        MBString.Str_Nxt_Stx(ref istrValues, "\t");
                        headerData += "\t";
                        MBString.Str_Nxt_Stx(ref istrValues, "\t");
                        headerData += "\t";
                        MBString.Str_Nxt_Stx(ref istrValues, "\t");
                        headerData += "\t";
                        MBString.Str_Nxt_Stx(ref istrValues, "\t");
                        headerData += "\t";
                        MBString.Str_Nxt_Stx(ref istrValues, "\t");
                        headerData += "\t";
                        MBString.Str_Nxt_Stx(ref istrValues, "\t");
                        headerData += "\t";
                        MBString.Str_Nxt_Stx(ref istrValues, "\t");
                        headerData += "\t";
                        MBString.Str_Nxt_Stx(ref istrValues, "\t");
                        headerData += "\t";
                        // The adjusted gross and the collected deduction amounts are placed before
                        // the classification fields taken from the stored string.
                        headerData += FormatDecimalValue(totalGrosPay) + "\t";
                        headerData += FormatDecimalValue(addBen) + "\t";
                        string istrClassification = MBString.Str_Nxt_Stx(ref istrValues, "\t");
                        headerData += istrClassification + "\t";
                        string istrClassPercent = MBString.Str_Nxt_Stx(ref istrValues, "\t");
                        headerData += istrClassPercent + "\t";
                        string istrOvertimeFringe = MBString.Str_Nxt_Stx(ref istrValues, "\t");
                        headerData += istrOvertimeFringe + "\t";
                        string istrBlank = MBString.Str_Nxt_Stx(ref istrValues, "\t");
                        headerData += istrBlank + "\t";
                        string istrDay1 = MBString.Str_Nxt_Stx(ref istrValues, "\t");
                        headerData += istrDay1 + "\t";
                        string istrDay2 = MBString.Str_Nxt_Stx(ref istrValues, "\t");
                        headerData += istrDay2 + "\t";
                        string istrDay3 = MBString.Str_Nxt_Stx(ref istrValues, "\t");
                        headerData += istrDay3 + "\t";
                        string istrDay4 = MBString.Str_Nxt_Stx(ref istrValues, "\t");
                        headerData += istrDay4 + "\t";
                        string istrDay5 = MBString.Str_Nxt_Stx(ref istrValues, "\t");
                        headerData += istrDay5 + "\t";
                        string istrDay6 = MBString.Str_Nxt_Stx(ref istrValues, "\t");
                        headerData += istrDay6 + "\t";
                        string istrDay7 = MBString.Str_Nxt_Stx(ref istrValues, "\t");
                        headerData += istrDay7 + "\t";
                        // The check number goes between the combined day hours and the class code.
                        headerData += checkNumber + "\t";
                        string istrClassCode = MBString.Str_Nxt_Stx(ref istrValues, "\t");
                        headerData += istrClassCode + "\t";
                        // Twelve empty columns end each header row after the class code.
                        headerData += "\t";
                        headerData += "\t";
                        headerData += "\t";
                        headerData += "\t";
                        headerData += "\t";
                        headerData += "\t";
                        headerData += "\t";
                        headerData += "\t";
                        headerData += "\t";
                        headerData += "\t";
                        headerData += "\t";
                        headerData += "\t";
                        ret.Add(headerData);

                        string covinfodata = string.Empty;
                        // Pay groups with double-time hours get a second line built by
                        // GetEJWFromPayGroupInfo from the double-time string, placed right after
                        // their header row.
                        if (covinfoclassifications.TryGetValue(istr.Key, out covinfodata))
                        {
                            string EJWdata = GetEJWFromPayGroupInfo(true, istr.Key.ToString(), covinfodata, jobNumber, endDate, 0, 0, 0, 0, 0, 0, 0, 0, 0, checkNumber, 0, reassignedJobNumbers);
                            ret.Add(EJWdata);
                        }
                    }
                }
            }

            // Emits a row for hours not certified on this job when the week has any such regular,
            // overtime or double-time hours.
            if ((totalPRegHrsWrk[8] > 0) || (totalPOTHrsWrk[8] > 0) || (totalPDTHrsWrk[8] > 0))
            {
                // The pay group column is 0 here, unlike header rows, which carry the pay group
                // number.
                string d = "0\t0\t";
                d += GetBratalinJobNumber(jobNumber, reassignedJobNumbers) + "\t";
                d += endDate + "\t";
                // workClass is the value parsed from the last header row emitted, and stays empty
                // if no certified row was written.
                d += workClass + "\t";
                d += "\t";
                d += "\t";
                d += "\t";
                d += "\t";
                d += "\t";
                d += "\t";
                d += "\t";
                d += "\t";
                // The weekly regular rate, then the seven regular day hours, then the weekly
                // overtime rate and the seven overtime day hours, in the same columns header rows
                // use.
                d += weeklyRegRate.ToString() + "\t";
                d += "\t";
                d += totalPRegHrsWrk[1].ToString() + "\t";
                d += totalPRegHrsWrk[2].ToString() + "\t";
                d += totalPRegHrsWrk[3].ToString() + "\t";
                d += totalPRegHrsWrk[4].ToString() + "\t";
                d += totalPRegHrsWrk[5].ToString() + "\t";
                d += totalPRegHrsWrk[6].ToString() + "\t";
                d += totalPRegHrsWrk[7].ToString() + "\t";
                d += weeklyOTRate.ToString() + "\t";
                d += totalPOTHrsWrk[1].ToString() + "\t";
                d += totalPOTHrsWrk[2].ToString() + "\t";
                d += totalPOTHrsWrk[3].ToString() + "\t";
                d += totalPOTHrsWrk[4].ToString() + "\t";
                d += totalPOTHrsWrk[5].ToString() + "\t";
                d += totalPOTHrsWrk[6].ToString() + "\t";
                d += totalPOTHrsWrk[7].ToString() + "\t";
                d += "\t";
                d += "\t";
                d += "\t";
                d += "\t";
                d += "\t";
                d += "\t";
                d += "\t";
                d += "\t";
                d += "\t";
                d += "\t";
                d += "\t";
                d += "\t";
                d += "\t";
                d += "\t";
                d += "\t";
                d += "\t";
                d += "\t";
                d += "\t";
                d += "\t";
                d += "\t";
                d += "\t";
                d += "\t";
                d += "\t";
                d += "\t";
                // An X is written in a fixed column after 24 empty ones, with ten empty columns
                // after it.
                d += "X\t";
                d += "\t";
                d += "\t";
                d += "\t";
                d += "\t";
                d += "\t";
                d += "\t";
                d += "\t";
                d += "\t";
                d += "\t";
                d += "\t";
                ret.Add(d);

                // Double-time non-certified hours get their own row, with the day-hour columns of
                // regular hours left empty.
                if (totalPDTHrsWrk[8] > 0)
                {
                    d = "0\t0\t";
                    d += GetBratalinJobNumber(jobNumber, reassignedJobNumbers) + "\t";
                    d += endDate + "\t";
                    d += workClass + "\t";
                    d += "\t";
                    d += "\t";
                    d += "\t";
                    d += "\t";
                    d += "\t";
                    d += "\t";
                    d += "\t";
                    d += "\t";
                    d += weeklyRegRate.ToString() + "\t";
                    d += "\t";
                    d += "\t";
                    d += "\t";
                    d += "\t";
                    d += "\t";
                    d += "\t";
                    d += "\t";
                    d += "\t";
                    // As in the double-time string, the double-time rate and day hours take the
                    // overtime rate and overtime day columns.
                    d += weeklyDtRate.ToString() + "\t";
                    d += totalPDTHrsWrk[1].ToString() + "\t";
                    d += totalPDTHrsWrk[2].ToString() + "\t";
                    d += totalPDTHrsWrk[3].ToString() + "\t";
                    d += totalPDTHrsWrk[4].ToString() + "\t";
                    d += totalPDTHrsWrk[5].ToString() + "\t";
                    d += totalPDTHrsWrk[6].ToString() + "\t";
                    d += totalPDTHrsWrk[7].ToString() + "\t";
                    d += "\t";
                    d += "\t";
                    d += "\t";
                    d += "\t";
                    d += "\t";
                    d += "\t";
                    d += "\t";
                    d += "\t";
                    d += "\t";
                    d += "\t";
                    d += "\t";
                    d += "\t";
                    d += "\t";
                    d += "\t";
                    d += "\t";
                    d += "\t";
                    d += "\t";
                    d += "\t";
                    d += "\t";
                    d += "\t";
                    d += "\t";
                    d += "\t";
                    d += "\t";
                    d += "\t";
                    d += "X\t";
                    d += "\t";
                    d += "\t";
                    d += "\t";
                    d += "\t";
                    d += "\t";
                    d += "\t";
                    d += "\t";
                    d += "\t";
                    d += "\t";
                    d += "\t";
                    ret.Add(d);
                }
            }
            return ret;
        }
        #endregion

        /// <summary>
        /// Maps each benefit calculation entry to a letter for its benefit type plus a tab and its
        /// name, keyed by the entry's RecNum.
        /// </summary>
        private Dictionary<int, string> GetCompanyFringeBenefits(PayrollReports.ClcAry[] ClcPrp)
        {
            Dictionary<int, string> classifications = new Dictionary<int, string>();

            // Entries start at index 1, and slot 0 is skipped; an array with only slot 0 yields an
            // empty dictionary.
            for (int i = 1; i <= ClcPrp.GetUpperBound(0); i++)
            {
                string companyData = string.Empty;
                // Benefit types 1 to 12 map to V, P, M, O, A, B, D, H, L, S, T and U; for example
                // type 3 with name "X" gives "M\tX".
                switch (ClcPrp[i].BnfTyp)
                {
                    case 1:
                        companyData = "V" + "\t" + ClcPrp[i].ClcNme;
                        break;
                    case 2:
                        companyData = "P" + "\t" + ClcPrp[i].ClcNme;
                        break;
                    case 3:
                        companyData = "M" + "\t" + ClcPrp[i].ClcNme;
                        break;
                    case 4:
                        companyData = "O" + "\t" + ClcPrp[i].ClcNme;
                        break;
                    case 5:
                        companyData = "A" + "\t" + ClcPrp[i].ClcNme;
                        break;
                    case 6:
                        companyData = "B" + "\t" + ClcPrp[i].ClcNme;
                        break;
                    case 7:
                        companyData = "D" + "\t" + ClcPrp[i].ClcNme;
                        break;
                    case 8:
                        companyData = "H" + "\t" + ClcPrp[i].ClcNme;
                        break;
                    case 9:
                        companyData = "L" + "\t" + ClcPrp[i].ClcNme;
                        break;
                    case 10:
                        companyData = "S" + "\t" + ClcPrp[i].ClcNme;
                        break;
                    case 11:
                        companyData = "T" + "\t" + ClcPrp[i].ClcNme;
                        break;
                    case 12:
                        companyData = "U" + "\t" + ClcPrp[i].ClcNme;
                        break;
                }

                // Types outside 1 to 12 leave companyData empty and are not added. Mapped entries
                // must have unique RecNum values, since Dictionary.Add throws on a repeated key.
                if (companyData.Length > 0)
                    classifications.Add(ClcPrp[i].RecNum, companyData);
            }
            return classifications;
        }
        #endregion
    }
}
