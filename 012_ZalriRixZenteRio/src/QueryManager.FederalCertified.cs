/*
 * Builds the per-employee lines of a federal certified payroll report for one job and the
 * seven-day week ending on a given date. GetFederalCertifiedEmployeeInfoOnJob reads the employee's
 * certified timecard lines for the job and groups them by pay group. For each group it spreads the
 * hours over the days of the week by pay type, prices them, and packs the figures into a
 * tab-separated string keyed by pay group. It then totals the employee's gross pay, taxes and
 * hours for the whole week across all pay records. Each packed group and those totals go to
 * GetFederalEJWFromPayGroupInfo, which unpacks the fields in a fixed order and writes one report
 * line per group, using GetBratalinJobNumber for the job number.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using NorveTor.SQL;
using ZalriRix.DataAccess;
using ZalriRix.DateUtilities;
using ZalriRix.Messaging;
using ZalriRix.Reporting;
using ZalriRix.StringUtilities;

namespace ZalriRix.ZenteRio
{
    public partial class QueryManager
    {
        #region
        /// <summary>
        /// Returns one report line per pay group the employee worked on this job in the week.
        /// efbObjects is passed to PopulateEmployeeFringeBenefits once per group. cancelReport
        /// comes back true, with an empty list, when a certified timecard line has no date.
        /// </summary>
        private List<string> GetFederalCertifiedEmployeeInfoOnJob(Connection connection, decimal jobNumber, string endDate, decimal employee, PayrollReports.ClcAry[] ClcPrp, 
            ref List<EmployeeFringeBenefitHours> efbObjects, Dictionary<decimal, int> reassignedJobNumbers, out bool cancelReport)
        {
            List<string> erecords = new List<string>();
            cancelReport = false;

            // Day slots run from 1 to 7 and slot 0 is unused. In the hour arrays, slot 8 holds the
            // current pay group's week total, which is why they have nine entries.
            string[] weRecordDates = new string[8];
            decimal[] weCashHours = new decimal[9];
            decimal[] weFringeHours = new decimal[9];
            decimal[] weOvertimeHours = new decimal[9];
            decimal[] weAllHours = new decimal[9];
            decimal[] weAllOTHours = new decimal[9];

            string weeklyLoad = string.Empty;

            string weeklyLoadString = string.Empty;

            decimal wkFicaTax;
            wkFicaTax = 0;
            decimal wkMedTax;
            wkMedTax = 0;
            decimal wkFedTax;
            wkFedTax = 0;
            decimal wkStaTax;
            wkStaTax = 0;
            decimal wkSdiTax;
            wkSdiTax = 0;
            decimal wkSuiTax;
            wkSuiTax = 0;
            decimal wkOthTax;
            wkOthTax = 0;
            decimal rate1;
            rate1 = 0;
            decimal rate2;
            rate2 = 0;
            decimal rate3;
            rate3 = 0;
            decimal rate4;
            rate4 = 0;
            decimal premiumRate;
            premiumRate = 0;
            decimal overtimeRate;
            overtimeRate = 0;
            decimal regularRate;
            regularRate = 0;
            decimal weCshOTRate;
            weCshOTRate = 0;
            decimal weCshRate;
            weCshRate = 0;
            decimal weFrgRate;
            weFrgRate = 0;

            string checkNumber;
            checkNumber = string.Empty;

            int weekStart;
            // Dates are handled as day numbers, so subtracting 6 gives the first day of the week
            // ending on endDate. For a Saturday end date, the week starts on the preceding Sunday.
            weekStart = MBDate.Date2Num(endDate);
            weekStart -= 6;
            string strWkStartDate;
            strWkStartDate = MBDate.Num2Date(weekStart);
            string sqlEndDate;
            // endDate goes through the same conversion so the query receives it in the format
            // Num2Date produces.
            sqlEndDate = MBDate.Num2Date(MBDate.Date2Num(endDate));

            bool doHighEmployeeRate;
            // Decides later whether rates on the pay record may raise the rates returned by
            // Ben_Rte.
            doHighEmployeeRate = PayrollReports.UserHigherEmployeeRate(connection);

            // Keyed by pay group number, with each value the packed tab-separated figures for that
            // group.
            IDictionary<decimal, string> dicPayGrpHourMapping = new Dictionary<decimal, string>();
            string tempDate;
            tempDate = strWkStartDate;
            // Fills weRecordDates[1..7] with consecutive dates. A timecard line lands in a day
            // slot only when its formatted date text equals one of these strings exactly.
            for(int index=1; index <= 7; index++)
            {
                weRecordDates[index] = tempDate;
                weekStart = MBDate.Date2Num(tempDate);
                weekStart += 1;
                tempDate = MBDate.Num2Date(weekStart);
            }

            string sqlWhere;
            sqlWhere = " And UCase$(tmcdln.crtfid) = 'Y '";

            string sqlSelect;
            string sqlCommand;
            // The fields are read back from index 1 in select-list order: record[4] is the pay
            // group, [5] the system pay type, [6] hours, [7] rate, [8] employee, [9] date worked,
            // [10] pay record number, [14] certified flag and [15] check number.
            sqlSelect = "employ.socsec,employ.addrs1,tmcdln.jobnum,tmcdln.paygrp,paytyp.systyp,tmcdln.hrswrk,tmcdln.payrte,payrec.empnum,tmcdln.dtewrk,payrec.recnum,payrec.strprd,payrec.grspay,payrec.addttl,tmcdln.crtfid,payrec.chknum";
            sqlCommand = "Select " + sqlSelect + " From tmcdln,employ,payrec,paytyp,tmcdln inner join payrec on tmcdln.recnum = payrec.recnum,tmcdln inner join paytyp on tmcdln.paytyp = paytyp.recnum";
            sqlCommand += ",payrec inner join employ on payrec.empnum = employ.recnum Where";
            sqlCommand += " (payrec.status = 2 or payrec.status = 3) " + sqlWhere + " And tmcdln.jobnum = " + jobNumber.ToString() + " And payrec.empnum = " + employee.ToString() + 
                    " And tmcdln.hrswrk > 0";
            // Job and employee are fixed, so ordering by pay group keeps each group's lines in one
            // consecutive run. The grouping loop below and the single Add per key rely on that.
            sqlCommand += " And payrec.strprd >= #" + strWkStartDate + "# And payrec.payprd <= #" + sqlEndDate + "# Order By tmcdln.jobnum, payrec.empnum, tmcdln.paygrp, tmcdln.dtewrk";

            string[] record;
            record = new string[16];

            RowData tmcRows = connection.ReadData(sqlCommand);
            List<string> wdata;
            wdata = tmcRows.GetFieldData();

            int x;
            x = 0;
            // Each pass consumes one run of rows that share a pay group. x advances only inside
            // the inner do-while.
            while(x < wdata.Count())
            {
                record = MBString.ConvertToStringArray(wdata[x]);

                decimal payGrpNum;
                payGrpNum = MBString.Str_Num_Val(record[4]);
                decimal wePayGrp;
                wePayGrp = payGrpNum;
                int wkPayType;
                // After the group, this holds the pay type of the last row that matched a day, or
                // 0 if none did, and it is passed to Ben_Rte.
                wkPayType = 0;
                decimal paySiteNum;
                paySiteNum = MBString.Str_Num_Val(record[10]);
                decimal empNum;
                empNum = MBString.Str_Num_Val(record[8]);

                // Taken from the first row of each group, so after the loop it holds the last
                // group's check number, which is printed on every line.
                checkNumber = record[15];
                // weTThrs collects priced cash wages and weFTThrs priced overtime and fringe
                // wages. weCTrate, weFTrate and weFCOT collect hours whose line rate is zero,
                // which are priced later.
                decimal weTThrs;
                weTThrs = 0;
                decimal weFTThrs;
                weFTThrs = 0;
                decimal weCTrate;
                weCTrate = 0;
                decimal weFTrate;
                weFTrate = 0;
                decimal weFCOT;
                weFCOT = 0;

                // Only the first row of each group is checked here. Returning now hands back an
                // empty list, because erecords is filled only at the end.
                if(record[14] == "Y" && record[9].Length == 0)
                {
                    MBMessageBox.mbMsgBox("Unable to generate report. Payroll record " + paySiteNum.ToString() + " has certified hours on a timecard line that has no date.\n\n" +
                        "You need to add the missing date or remove the Certified indicator on the timecard line.");
                    cancelReport = true;
                    return erecords;
                }

                // Sums one row, then loads the next. The loop stops at the end of the data or when
                // the next row belongs to another pay group. The row left loaded is read again by
                // the outer loop.
                do
                {
                    // A row dated outside the week matches no slot and adds nothing, but x still
                    // advances past it.
                    for(int index=1; index <= 7; index++)
                    {
                        if(MBDate.FormatDate(MBDate.Parse(record[9])) == weRecordDates[index])
                        {
                            wkPayType = (int)MBString.Str_Num_Val(record[5]);
                            // Types 1, 4, 5 and 6 count as cash hours, type 2 goes to the fringe
                            // array, type 3 to the overtime array, and any other type adds
                            // nothing. For example, 8 hours at 25 on a type 1 line add 8 to the
                            // day and the total and 200 to weTThrs; at rate 0 they add 8 to
                            // weCTrate instead.
                            switch(wkPayType)
                            {
                                case 1:
                                case 4:
                                case 5:
                                case 6:
                                    weCashHours[index] += MBString.Str_Num_Val(record[6]);
                                    weCashHours[8] += MBString.Str_Num_Val(record[6]);
                                    weTThrs += MBString.Str_Num_Val(record[6]) * MBString.Str_Num_Val(record[7]);
                                    if(MBString.Str_Num_Val(record[7]) == 0)
                                    {
                                        weCTrate += MBString.Str_Num_Val(record[6]);
                                    }
                                    break;
                                default:
                                    if(wkPayType == 2)
                                    {
                                        weFringeHours[index] += MBString.Str_Num_Val(record[6]);
                                        weFringeHours[8] += MBString.Str_Num_Val(record[6]);
                                        weFTThrs += MBString.Str_Num_Val(record[6]) * MBString.Str_Num_Val(record[7]);
                                        if(MBString.Str_Num_Val(record[7]) == 0)
                                        {
                                            weFTrate += MBString.Str_Num_Val(record[6]);
                                        }
                                    }
                                    else if(wkPayType == 3)
                                    {
                                        weOvertimeHours[index] += MBString.Str_Num_Val(record[6]);
                                        weOvertimeHours[8] += MBString.Str_Num_Val(record[6]);
                                        weFTThrs += MBString.Str_Num_Val(record[6]) * MBString.Str_Num_Val(record[7]);
                                        if(MBString.Str_Num_Val(record[7]) == 0)
                                        {
                                            weFCOT += MBString.Str_Num_Val(record[6]);
                                        }
                                    }
                                    break;
                            }
                            // Setting index to 8 ends the day search after the first matching
                            // date.
                            index = 8;
                        }
                    }
                    x += 1;
                    // Setting wePayGrp to -1 ends the do-while without reading past the last row.
                    if(x == wdata.Count)
                    {
                        wePayGrp = -1;
                    }
                    else
                    {
                        record = MBString.ConvertToStringArray(wdata[x]);
                    }
                }
                while(x < wdata.Count() && wePayGrp == MBString.Str_Num_Val(record[4]));

                // These three are cleared before each Ben_Rte call, which receives them by ref.
                // The other rate variables are not cleared between groups.
                weCshOTRate = 0;
                weCshRate = 0;
                weFrgRate = 0;
                PayrollReports.Ben_Rte(connection, payGrpNum, wkPayType, empNum, ref rate1, ref rate2, ref rate3, ref rate4, 
                    ref premiumRate, ref overtimeRate, ref regularRate, 
                    ref weCshOTRate, ref weCshRate, ref weFrgRate, 1, this.ReduceCashFringeByEmployeeOffset);

                // Passes the group's week totals from slot 8.
                PayrollReports.PopulateEmployeeFringeBenefits(connection, payGrpNum, employee, weCashHours[8], weFringeHours[8], weOvertimeHours[8], false, ref efbObjects);
                
                // Reads four tab-separated paygrp fields in order. wrkcls is placed first in the
                // packed string, and clslvl maps 1 to T, 2 to RA and 3 to J, leaving any other
                // value empty.
                weeklyLoadString = MiddleMan.GetField(connection, "paygrp", "wrkcls,clslvl,clsprc,clscde", payGrpNum.ToString(), "recnum");
                weeklyLoad = MBString.Str_Nxt_Stx(ref weeklyLoadString, "\t");
                decimal weclsclcd;
                weclsclcd = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref weeklyLoadString, "\t"));
                string payGrpType;
                payGrpType = string.Empty;
                if(weclsclcd == decimal.One)
                {
                    payGrpType = "T";
                }
                else if(weclsclcd == 2)
                {
                    payGrpType = "RA";
                }
                else if(weclsclcd == 3)
                {
                    payGrpType = "J";
                }
                string payGrpClassPrice;
                payGrpClassPrice = MBString.Str_Nxt_Stx(ref weeklyLoadString, "\t");
                string payGrpClassCode;
                payGrpClassCode = MBString.Str_Nxt_Stx(ref weeklyLoadString, "\t");


                // Prices hours that carried a zero rate on the timecard line.
                if(weCTrate > 0 || weFTrate > 0 || weFCOT > 0)
                {
                    // With the option on, each of the three pay record rates replaces its matching
                    // rate only when higher. For example, a regularRate of 30 and a payrt1 of 32
                    // give 32.
                    if(doHighEmployeeRate)
                    {
                        string payRates;
                        payRates = ZalriRix.DataAccess.MiddleMan.GetField(connection, "payrec", "payrt1,payrt2,payrt3", paySiteNum.ToString(), "recnum");
                        decimal payRate1;
                        payRate1 = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref payRates, "\t"));
                        decimal payRate2;
                        payRate2 = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref payRates, "\t"));
                        decimal payRate3;
                        payRate3 = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref payRates, "\t"));

                        //(+++)If the rate is higher, use it
                        if(payRate1 > regularRate)
                        {
                            regularRate = payRate1;
                        }
                        if(payRate2 > overtimeRate)
                        {
                            overtimeRate = payRate2;
                        }
                        if(payRate3 > premiumRate)
                        {
                            premiumRate = payRate3;
                        }
                    }


                    // Zero-rate cash hours use regularRate, type 3 hours use premiumRate and type
                    // 2 hours use overtimeRate. For example, 4 such cash hours at 32 add 128.
                    weTThrs += (weCTrate * regularRate);
                    weFTThrs += (weFCOT * premiumRate);
                    weFTThrs += (weFTrate * overtimeRate);

                }
                decimal premiumFringe;
                // Type 3 hours pair with weCshOTRate and type 2 hours with weCshRate.
                premiumFringe = weOvertimeHours[8] * weCshOTRate;
                decimal overtimeFringe;
                overtimeFringe = weFringeHours[8] * weCshRate;
                decimal otherWages;
                otherWages = weFTThrs + premiumFringe + overtimeFringe;
                decimal otherHours;
                otherHours = weOvertimeHours[8] + weFringeHours[8];
                decimal otherHourlyRate;
                otherHourlyRate = 0;
                // With no overtime or fringe hours, the rate stays 0 instead of dividing by zero.
                if(otherHours > 0)
                {
                    otherHourlyRate = weFTThrs / otherHours;
                }

                decimal cashFringe;
                // For example, 40 cash hours with weTThrs 1200 and weFrgRate 5 give a cashFringe
                // of 200, cashWages of 1400 and a cashHourlyRate of 30.
                cashFringe = weCashHours[8] * weFrgRate;

                decimal cashWages;
                cashWages = weTThrs + cashFringe;

                decimal cashHourlyRate;
                cashHourlyRate = 0;
                if(weCashHours[8] > 0)
                {
                    cashHourlyRate = weTThrs / weCashHours[8];
                }

                // Daily overtime and fringe hours are merged and zeroed here. The slot 8 totals
                // are kept because ejwFringeHourlyRate still needs them, and they are cleared at
                // the end of the group.
                weAllOTHours = new decimal[9];
                weAllHours = new decimal[9];
                for(int index=1; index <=7; index++)
                {
                    weAllOTHours[index] = weOvertimeHours[index] + weFringeHours[index];
                    weAllHours[index] = weCashHours[index] + weAllOTHours[index];
                    weOvertimeHours[index] = 0;
                    weFringeHours[index] = 0;
                }

                string ejwTotalCrtWages;
                // Total certified wages are the cash wages plus the other wages.
                ejwTotalCrtWages = FormatDecimalValue(cashWages + otherWages);
                string tempER;
                // The packed layout, each field followed by a tab, is: work class, cash hourly
                // rate, cash fringe rate, total wages, seven daily cash hours, other hourly rate,
                // seven daily other hours, class type, class price, other fringe rate, seven daily
                // total hours and class code. GetFederalEJWFromPayGroupInfo reads these by
                // position, so both must change together.
                tempER = weeklyLoad + "\t" + cashHourlyRate.ToString() + "\t" + weFrgRate.ToString() + "\t" + ejwTotalCrtWages + "\t";

                for(int index=1; index <= 7; index++)
                {
                    // Daily cash hours are cleared once written, ready for the next group.
                    tempER = tempER + weCashHours[index].ToString() + "\t";
                    weCashHours[index] = 0;
                }
                tempER = tempER + otherHourlyRate.ToString() + "\t";

                for(int index=1; index <=7; index++)
                {
                    tempER = tempER + weAllOTHours[index].ToString() + "\t";
                }

                decimal ejwFringeHourlyRate;
                ejwFringeHourlyRate = 0;
                if(otherHours > 0)
                {
                    // Equals (overtimeFringe + premiumFringe) / otherHours. For example, 10 type 2
                    // hours at weCshRate 6 and 5 type 3 hours at weCshOTRate 9 give (60 + 45) / 15
                    // = 7.
                    ejwFringeHourlyRate = (weCshRate * weFringeHours[8] + weCshOTRate * weOvertimeHours[8]) / otherHours;
                }

                tempER = tempER + payGrpType + "\t" + payGrpClassPrice + "\t" + ejwFringeHourlyRate.ToString() + "\t";

                for(int index=1; index <= 7; index++)
                {
                    tempER = tempER + weAllHours[index].ToString() + "\t";
                    weAllHours[index] = 0;
                }
                tempER = tempER + payGrpClassCode + "\t";

                // Dictionary.Add throws ArgumentException on a repeated pay group, which the query
                // ordering prevents.
                dicPayGrpHourMapping.Add(payGrpNum, tempER);
                // The totals are cleared last, after the fringe rate has used them.
                weOvertimeHours[8] = 0;
                weFringeHours[8] = 0;
                weCashHours[8] = 0;
            }

            sqlSelect = "payrec.recnum,payrec.grspay,payrec.addttl";

            // Covers all of the employee's posted pay records in the week, with no job or
            // certified filter, excluding pay type 5.
            sqlCommand = "Select " + sqlSelect + " From PayRec Where (PayRec.Status = 2 Or PayRec.Status = 3) and PayRec.PayTyp != 5 and PayRec.EmpNum = " + employee.ToString();
            sqlCommand += " And payrec.strprd >= #" + strWkStartDate + "# And payrec.payprd <= #" + sqlEndDate + "#";

            string[] record1;
            record1 = new string[4];

            RowData parec = connection.ReadData(sqlCommand);
            List<string> pdata = parec.GetFieldData();

            decimal wkFdcTax = 0;
            decimal totalSS = 0;
            decimal totalFed = 0;
            decimal totalState = 0;
            decimal totalSdi = 0;
            decimal totalOther = 0;
            decimal totalSui = 0;
            decimal totalDeductions = 0;
            decimal totalGross = 0;
            decimal totalMedicare = 0;

            foreach (var prdata in pdata)
            {
                record1 = MBString.ConvertToStringArray(prdata);
                decimal payRecNum = MBString.Str_Num_Val(record1[1]);
                // Tax_Clc fills the week variables by ref. totalSS is FICA less Medicare, with
                // Medicare kept separately, while totalDeductions counts FICA whole.
                PayrollReports.Tax_Clc(connection, payRecNum, ClcPrp, ref wkFicaTax, ref wkFedTax, ref wkStaTax, ref wkSdiTax, ref wkOthTax, 0, ref wkFdcTax, ref wkSuiTax, ref wkMedTax);
                totalSS += wkFicaTax - wkMedTax;
                totalMedicare += wkMedTax;
                totalFed = totalFed + wkFedTax;
                totalState = totalState + wkStaTax;
                totalSdi = totalSdi + wkSdiTax;
                totalOther = totalOther + wkOthTax;
                totalSui = totalSui + wkSuiTax;

                totalDeductions = totalDeductions + wkFicaTax + wkFedTax + wkStaTax + wkSdiTax + wkOthTax + wkSuiTax;

                // Gross for each record is grspay plus addttl.
                totalGross = totalGross + MBString.Str_Num_Val(record1[2]) + MBString.Str_Num_Val(record1[3]);
            }

            sqlSelect = "tmcdln.hrswrk";

            // Sums every timecard hour the employee has in the week, with no job or certified
            // filter.
            sqlCommand = "Select " + sqlSelect + " From tmcdln,payrec,tmcdln Inner Join payrec On tmcdln.recnum = payrec.recnum Where (PayRec.Status = 2 Or PayRec.Status = 3) and PayRec.EmpNum = " + employee.ToString();
            sqlCommand += " And payrec.strprd >= #" + strWkStartDate + "# And payrec.payprd <= #" + sqlEndDate + "#";
            string[] record2;
            record2 = new string[2];

            RowData parec2 = connection.ReadData(sqlCommand);
            List<string> pdata2 = parec2.GetFieldData();

            decimal wrkHrs = 0;
            foreach(var prdata2 in pdata2)
            {
                record2 = MBString.ConvertToStringArray(prdata2);
                wrkHrs += MBString.Str_Num_Val(record2[1]);
            }

            // Every line carries the same week totals, check number and total hours; only the pay
            // group figures differ.
            foreach(var prod in dicPayGrpHourMapping)
            {
                string ejwLines = GetFederalEJWFromPayGroupInfo(false, prod.Key.ToString(), prod.Value.ToString(), jobNumber, endDate, totalGross, totalFed, totalState, totalSui,
                totalSdi, totalOther, totalDeductions, totalSS, totalMedicare, checkNumber, wrkHrs, reassignedJobNumbers);
                erecords.Add(ejwLines);
            }
            return erecords;

        }

        /// <summary>
        /// Unpacks the packed value by position and rearranges it into the report line.
        /// isPremiumEJWLine writes 1 or 0 as the second field, and the caller here passes false.
        /// </summary>
        private string GetFederalEJWFromPayGroupInfo(bool isPremiumEJWLine, string employeePayGroupHoursKey, string employeePayGroupHoursValue, decimal jobNumber, string endDate, decimal TGross, decimal TFed, decimal TSte,
            decimal TSui, decimal TSdi, decimal TOth, decimal TDed, decimal totalSS, decimal totalMedicare, string checkNumber, decimal totalHours, Dictionary<decimal, int> reassignedJobNumbers)
        {
            string ejwLine = employeePayGroupHoursKey + "\t";

            if(isPremiumEJWLine)
            {
                ejwLine += "1" + "\t";
            }
            else
            {
                ejwLine += "0" + "\t";
            }

            ejwLine += GetBratalinJobNumber(jobNumber, reassignedJobNumbers) + "\t";
            ejwLine += endDate + "\t";
            string tmp;
            tmp = employeePayGroupHoursValue;
            string s;
            // Fields are taken off tmp in packed order. weCOT receives the second packed field,
            // the cash hourly rate, and weTThrs the third, the cash fringe rate.
            s = MBString.Str_Nxt_Stx(ref tmp, "\t");
            string weCOT;
            weCOT = MBString.Str_Nxt_Stx(ref tmp, "\t");
            string weTThrs;
            weTThrs = MBString.Str_Nxt_Stx(ref tmp, "\t");

            string totalWages;
            totalWages = MBString.Str_Nxt_Stx(ref tmp, "\t");


            // The output order differs from the packed order: work class and total wages come
            // before the tax block, and the two rates follow it.
            ejwLine += s + "\t";
            ejwLine += totalWages.ToString() + "\t";
            ejwLine += FormatDecimalValue(TGross) + "\t";
            ejwLine += FormatDecimalValue(TFed) + "\t";
            ejwLine += FormatDecimalValue(TSte) + "\t";
            ejwLine += FormatDecimalValue(TSui) + "\t";
            ejwLine += FormatDecimalValue(TSdi) + "\t";
            ejwLine += FormatDecimalValue(TOth) + "\t";
            // Net pay is gross minus total deductions; for example, 1000 - 250 gives 750.
            ejwLine += FormatDecimalValue((TGross - TDed)) + "\t";
            ejwLine += weCOT + "\t";
            ejwLine += weTThrs + "\t";
            string weCash1;
            // Next come the seven daily cash hours, then the other hourly rate, then the seven
            // daily other hours.
            weCash1 = MBString.Str_Nxt_Stx(ref tmp, "\t");
            ejwLine += weCash1 + "\t";
            string weCash2;
            weCash2 = MBString.Str_Nxt_Stx(ref tmp, "\t");
            ejwLine += weCash2 + "\t";
            string weCash3;
            weCash3 = MBString.Str_Nxt_Stx(ref tmp, "\t");
            ejwLine += weCash3 + "\t";
            string weCash4;
            weCash4 = MBString.Str_Nxt_Stx(ref tmp, "\t");
            ejwLine += weCash4 + "\t";
            string weCash5;
            weCash5 = MBString.Str_Nxt_Stx(ref tmp, "\t");
            ejwLine += weCash5 + "\t";
            string weCash6;
            weCash6 = MBString.Str_Nxt_Stx(ref tmp, "\t");
            ejwLine += weCash6 + "\t";
            string weCash7;
            weCash7 = MBString.Str_Nxt_Stx(ref tmp, "\t");
            ejwLine += weCash7 + "\t";
            string weOtherRate;
            weOtherRate = MBString.Str_Nxt_Stx(ref tmp, "\t");
            ejwLine += weOtherRate + "\t";
            string weFrg1;
            weFrg1 = MBString.Str_Nxt_Stx(ref tmp, "\t");
            ejwLine += weFrg1 + "\t";
            string weFrg2;
            weFrg2 = MBString.Str_Nxt_Stx(ref tmp, "\t");
            ejwLine += weFrg2 + "\t";
            string weFrg3;
            weFrg3 = MBString.Str_Nxt_Stx(ref tmp, "\t");
            ejwLine += weFrg3 + "\t";
            string weFrg4;
            weFrg4 = MBString.Str_Nxt_Stx(ref tmp, "\t");
            ejwLine += weFrg4 + "\t";
            string weFrg5;
            weFrg5 = MBString.Str_Nxt_Stx(ref tmp, "\t");
            ejwLine += weFrg5 + "\t";
            string weFrg6;
            weFrg6 = MBString.Str_Nxt_Stx(ref tmp, "\t");
            ejwLine += weFrg6 + "\t";
            string weFrg7;
            weFrg7 = MBString.Str_Nxt_Stx(ref tmp, "\t");
            ejwLine += weFrg7 + "\t";
            // Social Security and Medicare sit between the daily other hours and the class fields.
            ejwLine += FormatDecimalValue(totalSS) + "\t";
            ejwLine += FormatDecimalValue(totalMedicare) + "\t";
            string wkClassType;
            wkClassType = MBString.Str_Nxt_Stx(ref tmp, "\t");
            ejwLine += wkClassType + "\t";
            string wkClassPrice;
            wkClassPrice = MBString.Str_Nxt_Stx(ref tmp, "\t");
            ejwLine += wkClassPrice + "\t";
            string wkFringeRate;
            wkFringeRate = MBString.Str_Nxt_Stx(ref tmp, "\t");
            ejwLine += wkFringeRate + "\t";
            string weAll1;
            weAll1 = MBString.Str_Nxt_Stx(ref tmp, "\t");
            ejwLine += weAll1 + "\t";
            string weAll2;
            weAll2 = MBString.Str_Nxt_Stx(ref tmp, "\t");
            ejwLine += weAll2 + "\t";
            string weAll3;
            weAll3 = MBString.Str_Nxt_Stx(ref tmp, "\t");
            ejwLine += weAll3 + "\t";
            string weAll4;
            weAll4 = MBString.Str_Nxt_Stx(ref tmp, "\t");
            ejwLine += weAll4 + "\t";
            string weAll5;
            weAll5 = MBString.Str_Nxt_Stx(ref tmp, "\t");
            ejwLine += weAll5 + "\t";
            string weAll6;
            weAll6 = MBString.Str_Nxt_Stx(ref tmp, "\t");
            ejwLine += weAll6 + "\t";
            string weAll7;
            weAll7 = MBString.Str_Nxt_Stx(ref tmp, "\t");
            ejwLine += weAll7 + "\t";
            // The check number falls between the seven daily totals and the class code. Total
            // hours come last, followed by a trailing tab.
            ejwLine += checkNumber + "\t";
            string wkClassCode;
            wkClassCode = MBString.Str_Nxt_Stx(ref tmp, "\t");
            ejwLine += wkClassCode + "\t";
            ejwLine += totalHours.ToString() + "\t";

            return ejwLine;
        }

        /// <summary>
        /// A job number found in reassignedJobNumbers uses its mapped value. Otherwise
        /// decimal.ToInt32 drops any fraction toward zero (1234.7 gives "1234") and throws
        /// OverflowException outside the Int32 range.
        /// </summary>
        private string GetBratalinJobNumber(decimal jobNumber, Dictionary<decimal, int> reassignedJobNumbers)
        {
            if(reassignedJobNumbers.ContainsKey(jobNumber))
            {
                return reassignedJobNumbers[jobNumber].ToString();
            }

            return decimal.ToInt32(jobNumber).ToString();
        }
        #endregion
    }
}
