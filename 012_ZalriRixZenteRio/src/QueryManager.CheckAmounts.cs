using ZalriRix.IxteDex;
using ZalriRix.IxteDex.Assemblers;
using ZalriRix.BusinessLogic;
using ZalriRix.DataAccess;
using ZalriRix.DateUtilities;
using ZalriRix.NumberUtilities;
using ZalriRix.PayrollTax;
using ZalriRix.Reporting;
using ZalriRix.StringUtilities;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;

namespace ZalriRix.ZenteRio
{
    public partial class QueryManager
    {
        /// <summary>
        /// Create the Canada ESI records needed for a Check's earnings, deductions, and taxes
        /// </summary>
        /// <param name="empCalcs"></param>
        /// <param name="checkItems"></param>
        /// <param name="checkDate"></param>
        /// <param name="payPeriodStart"></param>
        /// <param name="payPeriodEnd"></param>
        /// <param name="province"></param>
        /// <param name="employmentIncome"></param>
        /// <param name="cppPensionableEarnings"></param>
        /// <param name="eiInsurableEarnings"></param>
        /// <param name="ppipInsurableEarnings"></param>
        /// <param name="pensionAdjustment"></param>
        /// <param name="ESIs"></param>
        private void CreateESIRecordsForCheck_CANADA(List<int> empCalcs, Dictionary<int, decimal> checkItems, string checkDate, string payPeriodStart, string payPeriodEnd, string province, decimal employmentIncome, decimal cppPensionableEarnings, decimal eiInsurableEarnings, decimal ppipInsurableEarnings, decimal pensionAdjustment, ref List<string> ESIs)
        {
            var assembler = new Assembler();

            var taxLineRecNum = 0;
            decimal incomeTax = 0;
            var containsPcpQppPassthrough = false;

            // ESI Type Code 00 Employment Income
            // ESI Type Code 01 Income Tax Deducted
            // ESI Type Code 02 CPP/QPP Employee Contributions

            // ESI Type Code 03 CPP/QPP Employer Contributions
            // ESI Type Code 04 EI Premiums
            // ESI Type Code 05 EI Employer Premiums

            // ESI Type Code 06 CPP/QPP Earnings
            // ESI Type Code 07 EI Insurable Earnings

            // For each calc in the list of calcs passed in, process any deduction/tax calcs
            foreach (int calcRecNum in empCalcs)
            {
                var ignoreIncomeTax = true;

                var calc = FindCalcByRecordNumber(calcRecNum);

                if (calc.ExcludeFromT4)
                    continue;

                decimal checkItem = 0;

                if (checkItems.ContainsKey(calcRecNum))
                {
                    checkItem = checkItems[calcRecNum];
                }
                else
                {
                    checkItem = 0;
                }

                // Income tax calcs (tax type 5 or 7) are summed into a single Type 01 record
                // below, rather than getting a record of their own.
                if (calc.TaxType == 5 || calc.TaxType == 7) // State Tax or Canada Federal Income Tax...
                {
                    incomeTax += checkItem;  // for use in ESI Type Code 01 Income Tax Deducted

                    ignoreIncomeTax = false;
                }

                // Calcs with a zero amount, or with no Bratalin tax type, produce no per-calc
                // record.
                if (ignoreIncomeTax && checkItem != 0 && calc.BratalinTaxType > 0)
                {
                    // Create ESI Record for Deduction or Tax Calc

                    // Map Employer Tax "PIM" Ids here
                    taxLineRecNum = 0;

                    // Calcs with these Bratalin tax types use the province's tax line. If the
                    // province is missing from the map, TryGetValue leaves 0 as the tax line
                    // number. Any other tax type uses the calc's own record number.
                    if (calc.BratalinTaxType == 4012) // "CppContributions" == ESI Type Code 02 CPP/QPP Employee Contributions
                        PimIds_CanadaCppContributions.TryGetValue(province, out taxLineRecNum);
                    else if (calc.BratalinTaxType == 4014) // "EIEmployerPremiums" == ESI Type Code 04 EI Premiums
                        PimIds_CanadaEIPremiums.TryGetValue(province, out taxLineRecNum);
                    else if (calc.BratalinTaxType == 4057) // "CPPEmployer" == ESI Type Code 03 CPP/QPP Contributions
                        PimIds_CanadaCppEmployer.TryGetValue(province, out taxLineRecNum);
                    else if (calc.BratalinTaxType == 4056) // "EIEmployer" == ESI Type Code 05 EI Employer Premiums
                        PimIds_CanadaEIEmployer.TryGetValue(province, out taxLineRecNum);
                    else if (calc.BratalinTaxType == 4140) // "CPP2Employer" == Employer Second Additional Contributions (lines 3382+3396, start with 4140)
                        PimIds_CanadaCpp2Employer.TryGetValue(province, out taxLineRecNum);
                    else if (calc.BratalinTaxType == 4139) // "CPP2Contributions" == Second Additional CPP Contributions (lines 3383+3396+3631, start with 4139)
                        PimIds_CanadaCpp2Contributions.TryGetValue(province, out taxLineRecNum);
                    else if (calc.BratalinTaxType == 4141) // "QPP2Contributions" == Second Additional QPP Contributions (lines 3384+3632, start with 4141)
                        PimIds_CanadaQpp2Contributions.TryGetValue(province, out taxLineRecNum);
                    else
                        taxLineRecNum = calc.RecNum;

                    ESIMap ESI = new ESIMap();
                    ESI.SetData(eESI.State, province);
                    ESI.SetData(eESI.CheckDate, MBDate.SwapCanadianFormat(checkDate));
                    ESI.SetData(eESI.PIM_ID, taxLineRecNum.ToString());
                    ESI.SetData(eESI.Amount, FormatDecimalValue(checkItem));
                    ESI.SetData(eESI.PayPeriodStart, MBDate.SwapCanadianFormat(payPeriodStart));
                    ESI.SetData(eESI.PayPeriodEnd, MBDate.SwapCanadianFormat(payPeriodEnd));
                    ESI.SetData(eESI.AccountNumber, calc.BratalinAccountNumber.ToString());

                    ESIs.Add(assembler.GenerateRecordFile(Assembler.eRecordType.ESI, ESI));

                    ESI = null; // Dispose of the object

                    // This only flags the Type 15 record. It requires the flagged calc to have a
                    // non-zero amount, because that record is only reached inside the condition
                    // above.
                    if (calc.BratalinTaxType == 4020) // 4020 == CPPQPPContributions - Bucket for "Additional" CPP & QPP 
                    {
                        containsPcpQppPassthrough = true; // Processed below - ESI Type Code 15 CPP/QPP Additional Contributions (Pensionable Income Passthrough)
                    }
                }
            }

            // Deal with remaining "non-calc" items

            // ESI Type Code 01 Income Tax Deducted
            // * IncomeTax calculated in loop above
            if (incomeTax != 0)
            {
                taxLineRecNum = 0;

                PimIds_CanadaIncomeTaxDeducted.TryGetValue(province, out taxLineRecNum);

                ESIMap ESI = new ESIMap();
                ESI.SetData(eESI.State, province);
                ESI.SetData(eESI.CheckDate, MBDate.SwapCanadianFormat(checkDate));
                ESI.SetData(eESI.PIM_ID, taxLineRecNum.ToString());
                ESI.SetData(eESI.Amount, FormatDecimalValue(incomeTax));
                ESI.SetData(eESI.PayPeriodStart, MBDate.SwapCanadianFormat(payPeriodStart));
                ESI.SetData(eESI.PayPeriodEnd, MBDate.SwapCanadianFormat(payPeriodEnd));

                ESIs.Add(assembler.GenerateRecordFile(Assembler.eRecordType.ESI, ESI));

                ESI = null; // Dispose of the object
            }

            // ESI Type Code 00 Employment Income
            if (employmentIncome != 0)
            {
                taxLineRecNum = 0;

                PimIds_CanadaEmploymentIncome.TryGetValue(province, out taxLineRecNum);

                ESIMap ESI = new ESIMap();
                ESI.SetData(eESI.State, province);
                ESI.SetData(eESI.CheckDate, MBDate.SwapCanadianFormat(checkDate));
                ESI.SetData(eESI.PIM_ID, taxLineRecNum.ToString());
                ESI.SetData(eESI.Amount, FormatDecimalValue(employmentIncome));
                ESI.SetData(eESI.PayPeriodStart, MBDate.SwapCanadianFormat(payPeriodStart));
                ESI.SetData(eESI.PayPeriodEnd, MBDate.SwapCanadianFormat(payPeriodEnd));

                ESIs.Add(assembler.GenerateRecordFile(Assembler.eRecordType.ESI, ESI));

                ESI = null; // Dispose of the object

                // Inside the date window, employment income is sent a second time under the
                // province's COVID tax line.
                var checkDateNumber = MBDate.Date2Num(checkDate);
                if (checkDateNumber >= firstCheckDateNumForCovidWageReporting && checkDateNumber <= lastCheckDateNumForCovidWageReporting)
                {
                    // If the province is missing from the COVID map, TryGetValue sets the tax line
                    // to 0.
                    PimIds_CanadaEmploymentIncome_COVID.TryGetValue(province, out taxLineRecNum);
                    ESI = new ESIMap();
                    ESI.SetData(eESI.State, province);
                    ESI.SetData(eESI.CheckDate, MBDate.SwapCanadianFormat(checkDate));
                    ESI.SetData(eESI.PIM_ID, taxLineRecNum.ToString());
                    ESI.SetData(eESI.Amount, FormatDecimalValue(employmentIncome));
                    ESI.SetData(eESI.PayPeriodStart, MBDate.SwapCanadianFormat(payPeriodStart));
                    ESI.SetData(eESI.PayPeriodEnd, MBDate.SwapCanadianFormat(payPeriodEnd));

                    ESIs.Add(assembler.GenerateRecordFile(Assembler.eRecordType.ESI, ESI));
                    ESI = null; // Dispose of the object
                }
            }

            // ESI Type Code 06 CPP/QPP Earnings
            if (cppPensionableEarnings != 0)
            {
                taxLineRecNum = 0;

                PimIds_CanadaCppQppEarnings.TryGetValue(province, out taxLineRecNum);

                ESIMap ESI = new ESIMap();
                ESI.SetData(eESI.State, province);
                ESI.SetData(eESI.CheckDate, MBDate.SwapCanadianFormat(checkDate));
                ESI.SetData(eESI.PIM_ID, taxLineRecNum.ToString());
                ESI.SetData(eESI.Amount, FormatDecimalValue(cppPensionableEarnings));
                ESI.SetData(eESI.PayPeriodStart, MBDate.SwapCanadianFormat(payPeriodStart));
                ESI.SetData(eESI.PayPeriodEnd, MBDate.SwapCanadianFormat(payPeriodEnd));

                ESIs.Add(assembler.GenerateRecordFile(Assembler.eRecordType.ESI, ESI));

                ESI = null; // Dispose of the object
            }

            // ESI Type Code 07 EI Insurable Earnings
            if (eiInsurableEarnings != 0)
            {
                taxLineRecNum = 0;

                PimIds_CanadaEIEarnings.TryGetValue(province, out taxLineRecNum);

                ESIMap ESI = new ESIMap();
                ESI.SetData(eESI.State, province);
                ESI.SetData(eESI.CheckDate, MBDate.SwapCanadianFormat(checkDate));
                ESI.SetData(eESI.PIM_ID, taxLineRecNum.ToString());
                ESI.SetData(eESI.Amount, FormatDecimalValue(eiInsurableEarnings));
                ESI.SetData(eESI.PayPeriodStart, MBDate.SwapCanadianFormat(payPeriodStart));
                ESI.SetData(eESI.PayPeriodEnd, MBDate.SwapCanadianFormat(payPeriodEnd));

                ESIs.Add(assembler.GenerateRecordFile(Assembler.eRecordType.ESI, ESI));

                ESI = null; // Dispose of the object
            }

            // ESI Type Code 15 CPP/QPP Additional Contributions (Pensionable Income Passthrough)
            if (containsPcpQppPassthrough)
            {
                // Type 15 is written only when a 4020 calc appeared on this check and the amount
                // is non-zero.
                if (ppipInsurableEarnings != 0)
                {
                    ESIMap ESI = new ESIMap();
                    ESI.SetData(eESI.State, province);
                    ESI.SetData(eESI.CheckDate, MBDate.SwapCanadianFormat(checkDate));
                    ESI.SetData(eESI.PIM_ID, "99993");
                    ESI.SetData(eESI.Amount, FormatDecimalValue(ppipInsurableEarnings));
                    ESI.SetData(eESI.PayPeriodStart, MBDate.SwapCanadianFormat(payPeriodStart));
                    ESI.SetData(eESI.PayPeriodEnd, MBDate.SwapCanadianFormat(payPeriodEnd));

                    ESIs.Add(assembler.GenerateRecordFile(Assembler.eRecordType.ESI, ESI));

                    ESI = null; // Dispose of the object
                }
            }

            // ESI Type Code 16 CPP/QPP Additional Contributions (Income Tax Adjustment Factor Passthrough)
            if (pensionAdjustment != 0)
            {
                // Unlike the other ESI records, this one carries no payer province or CRA account
                // number.
                ESIMap ESI = new ESIMap();
                ESI.SetData(eESI.CheckDate, MBDate.SwapCanadianFormat(checkDate));
                ESI.SetData(eESI.PIM_ID, "99994");
                ESI.SetData(eESI.Amount, FormatDecimalValue(pensionAdjustment));
                ESI.SetData(eESI.PayPeriodStart, MBDate.SwapCanadianFormat(payPeriodStart));
                ESI.SetData(eESI.PayPeriodEnd, MBDate.SwapCanadianFormat(payPeriodEnd));

                ESIs.Add(assembler.GenerateRecordFile(Assembler.eRecordType.ESI, ESI));

                ESI = null; // Dispose of the object
            }

            assembler = null;
        }

        /// <summary>
        /// Create ESI record for Retiring Allowance passed in
        /// </summary>
        /// <param name="checkDate"></param>
        /// <param name="payPeriodStart"></param>
        /// <param name="payPeriodEnd"></param>
        /// <param name="province"></param>
        /// <param name="allowanceAmount"></param>
        /// <param name="ESIs"></param>
        private void CreateESIRecordForRetiringAllowance_CANADA(string checkDate, string payPeriodStart, string payPeriodEnd, string province, decimal allowanceAmount, ref List<string> ESIs)
        {
            var assembler = new Assembler();

            ESIMap ESI = new ESIMap();
            ESI.SetData(eESI.State, province);
            ESI.SetData(eESI.CheckDate, MBDate.SwapCanadianFormat(checkDate));
            ESI.SetData(eESI.PIM_ID, "99995");
            ESI.SetData(eESI.Amount, FormatDecimalValue(allowanceAmount));
            ESI.SetData(eESI.PayPeriodStart, MBDate.SwapCanadianFormat(payPeriodStart));
            ESI.SetData(eESI.PayPeriodEnd, MBDate.SwapCanadianFormat(payPeriodEnd));

            ESIs.Add(assembler.GenerateRecordFile(Assembler.eRecordType.ESI, ESI));

            ESI = null; // Dispose of the object
            assembler = null;
        }



        /// <summary>
        /// Create the Canada US or Canada ELI records needed for a Check's wages (local jurisdistion taxes and withholding)
        /// </summary>
        /// <param name="checkItems"></param>
        /// <param name="checkDate"></param>
        /// <param name="payPeriodStart"></param>
        /// <param name="payPeriodEnd"></param>
        /// <param name="localWage"></param>
        /// <param name="ELIs"></param>
        private void CreateELIRecordsForLocalTaxes(Dictionary<int, decimal> checkItems, string checkDate, string payPeriodStart, string payPeriodEnd, System.Collections.Generic.Dictionary<int, decimal> localWage, ref List<string> ELIs)
        {
            decimal wages = 0;
            decimal amount = 0;
            bool isResident;

            // for each calc on the check, create an ELI per that tax type
            foreach (KeyValuePair<int, decimal> calc in checkItems)
            {
                PayCalc notVarCalc = FindCalcByRecordNumber(calc.Key);

                if (notVarCalc.TaxType == 13)
                {
                    if (localWage.ContainsKey(notVarCalc.TaxLocality)) // Locality Resident Tax
                    {
                        isResident = true;
                        wages = localWage[notVarCalc.TaxLocality];
                        // The locality is removed once its wages are reported, so the leftover
                        // loop below only sees localities that no check item consumed. This also
                        // modifies the caller's dictionary.
                        localWage.Remove(notVarCalc.TaxLocality);
                    }
                    else if (localWage.ContainsKey(-notVarCalc.TaxLocality)) // Locality Nonresident Tax
                    {
                        isResident = false;
                        wages = localWage[-notVarCalc.TaxLocality];
                        localWage.Remove(-notVarCalc.TaxLocality);
                    }
                    else
                    {
                        // A local tax with no wage entry is still sent with zero wages, as long as
                        // its amount is non-zero.
                        isResident = false;
                        wages = 0;
                    }

                    amount = checkItems[notVarCalc.RecNum];

                    AddELIRecord(notVarCalc, isResident, wages, amount, checkDate, payPeriodStart, payPeriodEnd, ref ELIs);
                }
            }

            // Process any leftover locality/emp combinations
            foreach (var excessLocalityAndTotalWage in localWage)
            {
                foreach (var potentialMatchingCalc in PayrollCalcs)
                {
                    if (potentialMatchingCalc.TaxLocality == Math.Abs(excessLocalityAndTotalWage.Key))
                    {
                        wages = excessLocalityAndTotalWage.Value;
                        amount = 0;
                        // A positive key marks resident wages and a negative key marks nonresident
                        // wages, matching the sign test in the first loop.
                        isResident = excessLocalityAndTotalWage.Key > 0;

                        AddELIRecord(potentialMatchingCalc, isResident, wages, amount, checkDate, payPeriodStart,
                            payPeriodEnd, ref ELIs);

                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Helper method for CreateELIRecordsForLocalTax, creates an ELI record using the calc, wages
        /// </summary>
        /// <param name="calc"></param>
        /// <param name="isResident"></param>
        /// <param name="wages"></param>
        /// <param name="amount"></param>
        /// <param name="checkDate"></param>
        /// <param name="payPeriodStart"></param>
        /// <param name="payPeriodEnd"></param>
        /// <param name="ELIs"></param>
        private void AddELIRecord(PayCalc calc, bool isResident, decimal wages, decimal amount, string checkDate, string payPeriodStart, string payPeriodEnd, ref List<string> ELIs)
        {
            var assembler = new Assembler();

            var taxLineRecNum = calc.RecNum;
            // BratalinTaxType 2024 is sent with fixed tax line numbers that depend on residency,
            // instead of the calc's own record number.
            if (calc.BratalinTaxType == 2024)
            {
                if (isResident)
                {
                    taxLineRecNum = 10001;
                }
                else
                {
                    taxLineRecNum = 10002;
                }
            }

            // A record with both zero wages and a zero amount is skipped.
            if (wages != 0 || amount != 0)
            {
                ELIMap ELI = new ELIMap();
                ELI.SetData(eELI.State, calc.TaxState);
                // Unlike the Canadian ESI records, these dates are passed through without
                // SwapCanadianFormat.
                ELI.SetData(eELI.CheckDate, checkDate);
                ELI.SetData(eELI.PIM_ID, taxLineRecNum.ToString());
                ELI.SetData(eELI.TaxableWagesAndTips, FormatDecimalValue(wages));
                ELI.SetData(eELI.Amount, FormatDecimalValue(amount));
                ELI.SetData(eELI.PayPeriodStart, payPeriodStart);
                ELI.SetData(eELI.PayPeriodEnd, payPeriodEnd);

                ELIs.Add(assembler.GenerateRecordFile(Assembler.eRecordType.ELI, ELI));

                ELI = null; //dispose of the object
            }

            assembler = null;
        }

        /// <summary>
        /// Calculate Hours and Days from Employee check records
        /// </summary>
        /// <param name="connection"></param>
        /// <param name="payRecNumber"></param>
        /// <param name="payType"></param>
        /// <param name="hoursWorked"></param>
        /// <param name="hoursPaid"></param>
        /// <param name="vacationHours"></param>
        /// <param name="daysPaid"></param>
        private void CalculateHoursAndDays(RENBEREN.SQL.Connection connection, int payRecNumber, int payType, out decimal hoursWorked, out decimal hoursPaid, out decimal sickHours, out decimal vacationHours, out decimal holidayHours, out int daysWorked, out int daysPaid)
        {
            // We shouldn't include hours or days for 3rd-party sick pay checks
            hoursWorked = 0;
            hoursPaid = 0;
            sickHours = 0;
            vacationHours = 0;
            holidayHours = 0;
            daysWorked = 0;
            daysPaid = 0;

            // Only pay types 1 and 4 collect hours and days. Every other pay type leaves all
            // outputs at zero.
            if (payType == 1 || payType == 4)
            {

                // The date lists start and end with commas, so the Contains checks below match
                // whole dates only, never a substring of another date.
                string strWrkDates = ",";
                string strPdDates = ",";

                string fields = "tmcdln.dtewrk,paytyp.systyp,tmcdln.hrswrk";
                string query = "Select " + fields + " From tmcdln,paytyp,tmcdln inner join paytyp on tmcdln.paytyp = paytyp.recnum Where tmcdln.recnum = " + payRecNumber.ToString();
                bool silent = true;
                var results = connection.ReadData(query, false, silent);
                List<string> data = results.GetFieldData();

                string[] v = { "", "", "", "" };
                foreach (string record in data)
                {
                    v = MBString.ConvertToStringArray(record);

                    // Index 0 of the converted record is skipped, so the selected fields are read
                    // from 1 to 3.
                    string wrkDate = v[1];
                    int systype = (int)MBString.Str_Num_Val(v[2]);
                    decimal hours = MBString.Str_Num_Val(v[3]);

                    switch (systype)
                    {
                        case 1:
                        case 2:
                        case 3:
                        case 7:
                            hoursWorked += hours;
                            hoursPaid += hours;
                            break;
                        case 4:
                            sickHours += hours;
                            hoursPaid += hours;
                            break;
                        case 5:
                            vacationHours += hours;
                            hoursPaid += hours;
                            break;
                        case 6:
                            holidayHours += hours;
                            hoursPaid += hours;
                            break;
                        // System types not listed above count only toward hours paid.
                        default:
                            hoursPaid += hours;
                            break;
                    }

                    if (MBDate.MbIsDate(wrkDate))
                    {
                        if (!strWrkDates.Contains("," + wrkDate + ","))
                        {
                            // new work date
                            switch (systype)
                            {
                                case 1:
                                case 2:
                                case 3:
                                case 7:
                                case 9:
                                    daysWorked++;
                                    strWrkDates += wrkDate + ",";
                                    break;
                            }
                        }

                        // Each distinct valid date is counted once as a day paid, except for
                        // system type 8. A date seen only on a type 8 line is not recorded, so a
                        // later line with the same date can still count it.
                        if (!strPdDates.Contains("," + wrkDate + ",") && systype != 8)
                        {
                            daysPaid++;
                            strPdDates += wrkDate + ",";
                        }
                    }
                }
            } // End: compute wrkWorked and paidHours
        }

        /// <summary>
        /// Returns the total hours worked value to be used for EEO-1 Reporting
        /// </summary>
        /// <param name="isFullTimeEmployee"></param>
        /// <param name="employeeHireDate"></param>
        /// <param name="employeeInactiveDate"></param>
        /// <returns></returns>
        private int CalculateAnnualHoursWorkedForEeoUsingProxyHours(bool isFullTimeEmployee, string employeeHireDate, string employeeInactiveDate)
        {
            // Employee Hours Worked
            var employeeHoursWorked = 0;

            // Proxy Hours: Calculate a value for employee hours worked since we don't use actual hours in EEO reporting
            if (!DateTime.TryParse(employeeHireDate, out DateTime annualHoursHireDate) || annualHoursHireDate.Year < _reportingYear)
            {
                // A missing or unparsable hire date, or one before the reporting year, counts from
                // 1 January of the reporting year. A hire date after the reporting year is not
                // clamped, so the span turns negative and yields 0 hours.
                annualHoursHireDate = new DateTime(_reportingYear, 1, 1);
            }

            // A missing or unparsable inactive date, or one after the reporting year, counts to 31
            // December of the reporting year.
            if (!DateTime.TryParse(employeeInactiveDate, out DateTime annualHoursInactiveDate) || annualHoursInactiveDate.Year > _reportingYear)
            {
                annualHoursInactiveDate = new DateTime(_reportingYear, 12, 31);
            }

            // When the inactive date equals or precedes the hire date, including when both fall
            // inside the same day, the result stays 0 hours.
            if (annualHoursInactiveDate > annualHoursHireDate)
            {
                int remainder;
                // Days between the clamped dates, rounded up to whole weeks. Example: 1 Jan to 31
                // Dec is 364 days, which is exactly 52 weeks; a 10-day span gives 1 week with
                // remainder 3, so 2 weeks.
                var weeksEmployed = Math.DivRem((annualHoursInactiveDate - annualHoursHireDate).Days, 7, out remainder); // Number of weeks the employee was working at the company (integer division : ignore the remainder)
                if (remainder > 0)
                {
                    weeksEmployed++;
                }
                // The cap keeps the proxy within one year. A full-time result is therefore at most
                // 2080 hours (52 * 40), and a part-time result at most 1040 (52 * 20).
                weeksEmployed = Math.Min(weeksEmployed, 52); // Number of weeks the employee was working at the company (no more than 52)
                employeeHoursWorked = (isFullTimeEmployee) ? (weeksEmployed * 40) : (weeksEmployed * 20); // 40 hours for full-time employees, 20 hours for part-time employees
            }

            return employeeHoursWorked;
        }

        /// <summary>
        /// Get the CalcAmounts for a given employee check
        /// </summary>
        /// <param name="connection"></param>
        /// <param name="recordNumber"></param>
        /// <param name="payType"></param>
        /// <param name="checkItems"></param>
        private void GetCalcAmountsForCheck(RENBEREN.SQL.Connection connection, int recordNumber, int payType, out Dictionary<int, decimal> checkItems)
        {
            checkItems = new Dictionary<int, decimal>();

            string mbErr;
            int b;
            string[] checkAmounts;

            string query = "Select * From tmcddd Where recnum = " + recordNumber.ToString();
            bool silent = true;
            var result = connection.ReadData(query, false, out mbErr, silent, false);

            List<string> calcAmounts = result.GetFieldData();
            // This count, and the array sized from it, are overwritten in the loop before any use.
            b = MBString.Str_Ins_Cnt(mbErr, ",") + 1;
            checkAmounts = new string[b + 1];
            foreach (string amount in calcAmounts)
            {
                checkAmounts = MBString.ConvertToStringArray(amount);
                var calcRecNum = (int)MBString.Str_Num_Val(checkAmounts[2]);
                decimal calcAmount = MBString.Str_Num_Val(checkAmounts[3]);

                // For 941 filings on third-party sick pay checks (pay type 6), tax types 1, 2 and
                // 5 are reported as zero. Tax types 1 and 2 are added to the third-party
                // adjustment instead.
                if (IsForm941 && payType == 6)
                {
                    PayCalc calc = FindCalcByRecordNumber(calcRecNum);

                    if (calc.TaxType == 1 || calc.TaxType == 2 || calc.TaxType == 5)
                    {
                        // Collect the Ignore/FIT/SIT Amounts for later adjustments

                        if (calc.TaxType == 1 || calc.TaxType == 2)
                            _941ThirdPartyAdjustment += calcAmount;

                        calcAmount = 0;
                    }
                }

                // Add throws if the same calc record number appears twice on the check.
                checkItems.Add(calcRecNum, calcAmount);
            }
        }

        /// <summary>
        /// Calculate the Wages Adjustments to be used with reporting on Federal Tax Collection
        /// </summary>
        /// <param name="wageAdjusts">Dictionary of calcrecnum and value</param>
        /// <param name="socialWage"></param>
        /// <param name="medicareWage"></param>
        /// <param name="federalWage"></param>
        /// <param name="futaWage"></param>
        /// <param name="taxableFutaWage"></param>
        private void CalculateFederalWageAmounts(Dictionary<int, decimal> wageAdjusts,
                                                ref decimal socialWage,
                                                ref decimal medicareWage,
                                                ref decimal federalWage,
                                                ref decimal futaWage,
                                                ref decimal taxableFutaWage)
        {
            foreach (KeyValuePair<int, decimal> calc in wageAdjusts)
            {
                // One calc can appear in both the adds and deducts sets. In that case its amounts
                // cancel out.
                if (AddsForSocialWage.Contains(calc.Key))
                {
                    socialWage += calc.Value;
                }

                if (DeductsForSocialWage.Contains(calc.Key))
                {
                    socialWage -= calc.Value;
                }

                if (AddsForMedicareWage.Contains(calc.Key))
                {
                    medicareWage += calc.Value;
                }

                if (DeductsForMedicareWage.Contains(calc.Key))
                {
                    medicareWage -= calc.Value;
                }

                if (AddsForFederalWage.Contains(calc.Key))
                {
                    federalWage += calc.Value;
                }

                if (DeductsForFederalWage.Contains(calc.Key))
                {
                    federalWage -= calc.Value;
                }

                if (AddsForFutaWage.Contains(calc.Key))
                {
                    futaWage += calc.Value;
                }

                if (DeductsForFutaWage.Contains(calc.Key))
                {
                    futaWage -= calc.Value;
                }

                // This is set on every pass, so it ends equal to the final FUTA wage. An empty
                // adjustment dictionary leaves it unchanged.
                taxableFutaWage = futaWage;
            }
        }

        /// <summary>
        /// Calculate the Wages Adjustments for Canada to be used with reporting
        /// </summary>
        /// <param name="wageAdjusts"></param>
        /// <param name="canadaCPPWage"></param>
        /// <param name="canadaEIWage"></param>
        /// <param name="canadaFederalWage"></param>
        /// <param name="canadaPPIPWage"></param>
        /// <param name="excludedEarnings"></param>
        private void CalculateCanadaWageAmounts(Dictionary<int, decimal> wageAdjusts,
                                                ref decimal canadaCPPWage,
                                                ref decimal canadaEIWage,
                                                ref decimal canadaFederalWage,
                                                ref decimal canadaPPIPWage,
                                                ref decimal excludedEarnings)
        {
            // Calculate the CPP and EI Wages
            foreach (KeyValuePair<int, decimal> calc in wageAdjusts)
            {
                if (AddsForCanadaCPPWage.Contains(calc.Key))
                {
                    canadaCPPWage += calc.Value;
                }

                if (DeductsForCanadaCPPWage.Contains(calc.Key))
                {
                    canadaCPPWage -= calc.Value;
                }

                if (AddsForCanadaEIWage.Contains(calc.Key))
                {
                    canadaEIWage += calc.Value;
                }

                if (DeductsForCanadaEIWage.Contains(calc.Key))
                {
                    canadaEIWage -= calc.Value;
                }

                if (AddsForCanadaFederalWage.Contains(calc.Key))
                {
                    canadaFederalWage += calc.Value;
                }

                if (DeductsForCanadaFederalWage.Contains(calc.Key))
                {
                    canadaFederalWage -= calc.Value;
                }

                if (AddsForCanadaPPIPWage.Contains(calc.Key))
                {
                    canadaPPIPWage += calc.Value;
                }

                if (DeductsForCanadaPPIPWage.Contains(calc.Key))
                {
                    canadaPPIPWage -= calc.Value;
                }

                if (AddsExcludedFromEarnings.Contains(calc.Key))
                {
                    excludedEarnings += calc.Value;
                }
            }
        }

        /// <summary>
        /// Calculate the Wages Amounts State to be used in reporting
        /// </summary>
        /// <param name="connection"></param>
        /// <param name="recordNumber"></param>
        /// <param name="wageAdjusts"></param>
        /// <param name="grossPay"></param>
        /// <param name="payType"></param>
        /// <param name="headerState"></param>
        /// <param name="empSuiStates"></param>
        /// <param name="empSdiStates"></param>
        /// <param name="empPfmlStates"></param>
        /// <param name="suiWages"></param>
        /// <param name="taxableSuiWages"></param>
        /// <param name="sdiWages"></param>
        /// <param name="taxableSdiWages"></param>
        /// <param name="pfmlWages"></param>
        /// <param name="taxablePfmlWages"></param>
        private void CalculateStateWageAmounts(RENBEREN.SQL.Connection connection, int recordNumber, Dictionary<int, decimal> wageAdjusts, decimal grossPay, int payType, string headerState,
            List<string> empSuiStates, List<string> empSdiStates, List<string> empPfmlStates, ref Dictionary<string, decimal> suiWages, ref Dictionary<string, decimal> taxableSuiWages,
            ref Dictionary<string, decimal> sdiWages, ref Dictionary<string, decimal> taxableSdiWages, ref Dictionary<string, decimal> pfmlWages, ref Dictionary<string, decimal> taxablePfmlWages)
        {
            // HI and NJ do not report 3rd Party Sick Pay (Also 94x Filters)
            if (payType == 6) // Third-Party Sick Pay
            {
                // For third-party sick pay checks headed in HI or NJ, every state wage dictionary
                // is left untouched, including the taxable copies.
                if (headerState == "HI" || headerState == "NJ")
                {
                    return;
                }
            }

            /*
             *
             * SUI Wages
             *
             */
            foreach (string state in empSuiStates)
            {
                // Add throws if the state is already in the dictionary, so callers must pass
                // dictionaries without these states and with no duplicate states in the list.
                suiWages.Add(state, grossPay);

                // Per State Jurisdiction Rules Go Below

                if (state == "WA") // GetWagesWithAdditionalDataWA - Washington Rule: Exclude pay rate for hours worked
                {
                    string fields = "tmcdln.payrte,tmcdln.hrswrk";
                    string query = "Select " + fields + " from tmcdln,paytyp,tmcdln inner join paytyp on tmcdln.paytyp = paytyp.recnum where tmcdln.recnum = " + recordNumber.ToString() + " And paytyp.systyp = 4";
                    bool silent = true;
                    var results = connection.ReadData(query, false, silent);
                    List<string> data = results.GetFieldData();

                    string[] v = { "", "", "" };
                    foreach (string record in data)
                    {
                        v = MBString.ConvertToStringArray(record);

                        // For WA, pay rate times hours on system type 4 lines is subtracted, with
                        // each line rounded to cents. Example: 15.00 * 8 = 120.00 off SUI wages.
                        suiWages["WA"] -= MBNumber.Rnd_Num(MBString.Str_Num_Val(v[1].ToString()) * MBString.Str_Num_Val(v[2].ToString()), 2);
                    }
                }
                // End - Per State Jurisdiction Rules Go Below

                // Additional "Add/Deducts" added in addition to Gross for given state
                foreach (KeyValuePair<int, decimal> calc in wageAdjusts)
                {
                    if (AddsForSuiWage.Contains(calc.Key))
                    {
                        suiWages[state] += calc.Value;
                    }

                    if (DeductsForSuiWage.Contains(calc.Key))
                    {
                        suiWages[state] -= calc.Value;
                    }
                }
            }

            /*
             *
             * SDI Wages
             *
             */
            foreach (string state in empSdiStates)
            {
                sdiWages.Add(state, grossPay);

                // Additional "Add/Deducts" added in addition to Gross for given state
                foreach (KeyValuePair<int, decimal> calc in wageAdjusts)
                {
                    if (AddsForSdiWage.Contains(calc.Key))
                    {
                        sdiWages[state] += calc.Value;
                    }

                    if (DeductsForSdiWage.Contains(calc.Key))
                    {
                        sdiWages[state] -= calc.Value;
                    }
                }
            }

            /*
             *
             * PFML Wages
             *
             */
            foreach (string state in empPfmlStates)
            {
                pfmlWages.Add(state, grossPay);

                // Per State Jurisdiction Rules Go Below

                if (state == "CO")
                {
                    // Colorado - No "Add/Deducts" applied
                    continue;
                }
                // End - Per State Jurisdiction Rules Go Below

                // Additional "Add/Deducts" added in addition to Gross for given state
                foreach (KeyValuePair<int, decimal> calc in wageAdjusts)
                {
                    // PFML wages apply the SUI add and deduct sets, not a set of their own.
                    if (AddsForSuiWage.Contains(calc.Key))
                    {
                        pfmlWages[state] += calc.Value;
                    }

                    if (DeductsForSuiWage.Contains(calc.Key))
                    {
                        pfmlWages[state] -= calc.Value;
                    }
                }
            }

            // Copy the Sui/Sdi Taxable Wages Data off to a new duplicate Dictionary
            taxableSuiWages = new Dictionary<string, decimal>(suiWages);
            taxableSdiWages = new Dictionary<string, decimal>(sdiWages);
            taxablePfmlWages = new Dictionary<string, decimal>(pfmlWages);
        }

        private void CalculateLocalWageAmounts(Dictionary<int, decimal> wageAdjusts, Dictionary<int, decimal> localWages, decimal grossPay, out Dictionary<int, decimal> taxableLocalWage, bool hasLocalTaxDetail)
        {
            // localWages may be a Dictionary with one record with a Key = 0 and a Value of the employee's gross wages (if not using LocalTaxDetail)
            // or have one or more records with a Key of the TaxLocality and a Value of the local wages for the locality (if using LocalTaxDetail)

            taxableLocalWage = new Dictionary<int, decimal>();

            foreach (KeyValuePair<int, decimal> localWage in localWages)
            {
                var localwage_TaxLocality = localWage.Key;
                var localwage_Wages = localWage.Value;

                // Add the Local Tax Detail Record
                taxableLocalWage.Add(localwage_TaxLocality, localwage_Wages);

                // Calculate a "localWagePercent" value (value between 0 and 1) used to determine a percentage of the wage adjustments that are added in below
                decimal localWagePercent = 1;
                // The share of gross that belongs to this locality. Example: local wages 600 of
                // gross 1000 give 0.6, so a 50.00 adjustment adds 30.00. When either value is zero
                // or negative the whole adjustment applies (factor 1).
                if (localwage_Wages > 0 && grossPay > 0)
                    localWagePercent = localwage_Wages / grossPay;

                // If we do not have Local Tax Detail then process the Send Local Tax Payroll Item Wages
                if (!hasLocalTaxDetail)
                {
                    foreach (KeyValuePair<int, decimal> calc in wageAdjusts)
                    {
                        if (AddsForLocalWage.Contains(calc.Key))
                        {
                            // Each adjustment share is rounded to cents on its own, so the
                            // per-locality sums can differ by a cent from the rounded total.
                            taxableLocalWage[localwage_TaxLocality] += MBNumber.Rnd_Num(calc.Value * localWagePercent, 2);
                        }

                        if (DeductsForLocalWage.Contains(calc.Key))
                        {
                            taxableLocalWage[localwage_TaxLocality] -= MBNumber.Rnd_Num(calc.Value * localWagePercent, 2);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Get a List containing all the calc recnums that an employee uses
        /// </summary>
        /// <param name="connection"></param>
        /// <param name="employeeRecord"></param>
        /// <returns></returns>
        private List<int> GetEmployeeCalcs(RENBEREN.SQL.Connection connection, decimal employeeRecord)
        {
            var results = new List<int>();

            string calcField = "clcnum";
            string query = "Select " + calcField + " From empqtd Where empqtd.recnum = " + employeeRecord.ToString();
            string[] emp = { "", "" };
            var employeeCalcResults = connection.ReadData(query);
            List<string> employeeCalcs = employeeCalcResults.GetFieldData();
            foreach (string rec in employeeCalcs)
            {
                emp = MBString.ConvertToStringArray(rec);
                // The employee's calc record numbers are read from field 1 of each empqtd row.
                // Duplicates are kept.
                results.Add((int)MBString.Str_Num_Val(emp[1]));
            }

            return results;
        }
    }
}
