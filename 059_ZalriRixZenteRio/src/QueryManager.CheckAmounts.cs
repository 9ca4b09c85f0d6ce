/*
 * Collects per-check payroll figures and turns them into report records. Amounts come from the
 * tmcddd rows for one check record and are keyed by calc record number; timecard lines in tmcdln
 * give hours and days. Each row-reading method loops over its CBFunctions query until the return
 * code is zero, then closes the query. The checkItems dictionary feeds the federal-tax split and
 * the ESI and ELI builders, which resolve each key through FindCalcByRecordNumber and append
 * QWTOTAL or LOCALEIN strings from Assembler to lists the caller owns. Wage adjustments are folded
 * into federal or Canadian wage totals through the class's adds and deducts collections.
 */
using ZalriRix.IxteDex;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ZalriRix.DB;
using ZalriRix.StringUtilities;
using ZalriRix.DateUtilities;
using ZalriRix.NumberUtilities;
using ZalriRix.IxteDex.Assemblers;
using ZalriRix.PayrollTax;

namespace ZalriRix.ZenteRio
{
	/// <summary>
	/// This class queries/manages all of the data for the different functions available in this library. These 
	/// functionalities include generating the data for an At-a-Glance window, generating a EFW2 file for the current
	/// year, generating EIN Maps for EFW2, and generating/printing W2 data.
	/// </summary>
	public partial class QueryManager
	{
        #region Helper Methods
        /// <summary>
        /// Returns the amount of each calc on the check whose number appears in _addAndDeductCalcs
        /// or _nonReportableAdds, keyed by calc number. Each list is a comma-delimited string, and
        /// a null or empty list skips its scan entirely.
        /// </summary>
        private Dictionary<int, decimal> GetWageAdjustmentsForCheck(int recordNumber)
        {
            Dictionary<int, decimal> wageAdjusts = new Dictionary<int, decimal>();

            if (!string.IsNullOrEmpty(this._addAndDeductCalcs))
            {
                int lRetCode = 0;
                int iIdx = 0;
                int lMaxRow = 0;
                // Query fields land in pQryData from index 1, so clcnum is read at [1] and amount
                // at [2]; index 0 is not read here.
                string sCurrentField = "clcnum,amount";
                string sSql = "Select " + sCurrentField + " From tmcddd Where recnum = " + recordNumber.ToString();
                string[] pQryData = new string[3];
                int[] pQryIndexTbl = new int[2];
                string[] pQueryHeadings = new string[2];

                lRetCode = CBFunctions.Dbs_Opn_Qry(0, this._dataPath, sSql, pQryData, ref sCurrentField, ref lMaxRow, ref pQryIndexTbl, ref pQueryHeadings, ref iIdx);

                while (lRetCode != 0)
                {
                    // The calc number is wrapped in commas before the lookup, so it only matches
                    // when the list has a comma on both sides of it, including its first and last
                    // entries; this keeps "1" from matching inside ",12,".
                    if (this._addAndDeductCalcs.Contains("," + pQryData[1] + ","))
                    {
                        // The calc number comes back from Str_Num_Val as a decimal and is cast to
                        // int for the key.
                        wageAdjusts.Add((int)MBString.Str_Num_Val(pQryData[1]), MBString.Str_Num_Val(pQryData[2]));
                    }

                    lRetCode = CBFunctions.Dbs_Nxt_Qry(0, pQryData, sCurrentField, lMaxRow, pQryIndexTbl, pQueryHeadings);
                }

                lRetCode = CBFunctions.Dbs_Cls_Qry(ref lMaxRow, pQueryHeadings);
            }

            // Same scan of the same rows, tested against the second list; matches go into the same
            // dictionary.
            if (!string.IsNullOrEmpty(this._nonReportableAdds))
            {
                int lRetCode = 0;
                int iIdx = 0;
                int lMaxRow = 0;
                string sCurrentField = "clcnum,amount";
                string sSql = "Select " + sCurrentField + " From tmcddd Where recnum = " + recordNumber.ToString();
                string[] pQryData = new string[3];
                int[] pQryIndexTbl = new int[2];
                string[] pQueryHeadings = new string[2];

                lRetCode = CBFunctions.Dbs_Opn_Qry(0, this._dataPath, sSql, pQryData, ref sCurrentField, ref lMaxRow, ref pQryIndexTbl, ref pQueryHeadings, ref iIdx);

                while (lRetCode != 0)
                {
                    if (this._nonReportableAdds.Contains("," + pQryData[1] + ","))
                    {
                        wageAdjusts.Add((int)MBString.Str_Num_Val(pQryData[1]), MBString.Str_Num_Val(pQryData[2]));
                    }

                    lRetCode = CBFunctions.Dbs_Nxt_Qry(0, pQryData, sCurrentField, lMaxRow, pQryIndexTbl, pQueryHeadings);
                }

                lRetCode = CBFunctions.Dbs_Cls_Qry(ref lMaxRow, pQueryHeadings);
            }

            // Empty when both lists are empty or when no row on the check matches either list.
            return wageAdjusts;
        }

        /// <summary>
        /// Sets each of the seven federal figures from the check amount of the calc in empCalcs
        /// whose TaxType matches. All seven start at zero, so a tax type with no calc reports 0.
        /// Values are assigned, not summed: when two calcs share a tax type, the later one in
        /// empCalcs sets the value, and a calc absent from checkItems sets it to 0. Calcs of any
        /// other tax type are ignored.
        /// </summary>
        private void GetFederalTaxAmountsForCheck(List<int> empCalcs, Dictionary<int, decimal> checkItems, out decimal socialWithheld, out decimal medicareWithheld, out decimal fedWithheld, out decimal socialEmployer, out decimal medicareEmployer, out decimal futaEmployer, out decimal eicPayment)
        {
            socialWithheld = 0;
            medicareWithheld = 0;
            fedWithheld = 0;
            socialEmployer = 0;
            medicareEmployer = 0;
            futaEmployer = 0;
            eicPayment = 0;
            decimal amount = 0;

            PayCalc calc;
            foreach (int gCalc in empCalcs)
            {
                calc = FindCalcByRecordNumber(gCalc);

                if (checkItems.ContainsKey(gCalc))
                {
                    amount = checkItems[gCalc];
                }
                else
                {
                    amount = 0;
                }

                switch (calc.TaxType)
                {
                    case (int)TaxType.FederalSocialSecurity:
                        socialWithheld = amount;
                        break;

                    case (int)TaxType.FederalMedicare:
                        medicareWithheld = amount;
                        break;

                    case (int)TaxType.FederalFica:
                        socialEmployer = amount;
                        break;

                    case (int)TaxType.FederalMedicareER:
                        medicareEmployer = amount;
                        break;

                    case (int)TaxType.FederalIntax:
                        fedWithheld = amount;
                        break;

                    case (int)TaxType.FederalFuta:
                        futaEmployer = amount;
                        break;

                    case (int)TaxType.FederalEic:
                        eicPayment = amount;
                        break;
                }
            }
        }

        /// <summary>
        /// Builds QWTOTAL record strings for the state and custom tax calcs on one check and
        /// appends them to ESIs. Each qualifying calc gives at most one record carrying its check
        /// amount. Wage, hours, days and weeks are filled by tax type from the per-state
        /// dictionaries: State takes the taxable state wage; Sui and ErSui take the SUI wage,
        /// taxable SUI wage, hours paid, days paid and weeks; Sdi takes the SDI wages. One extra
        /// HIRE Act record may follow.
        /// </summary>
        private void CreateESIRecordsForCheck(bool isEligibleUnderHIREAct, List<int> empCalcs, Dictionary<int, decimal> checkItems, string checkDate, string payPeriodStart, string payPeriodEnd, decimal hoursWorked, decimal hoursPaid, int daysWorked, int daysPaid, Dictionary<string, decimal> taxableStateWages, Dictionary<string, decimal> suiWages, Dictionary<string, decimal> taxableSuiWages, Dictionary<string, decimal> sdiWages, Dictionary<string, decimal> taxableSdiWages, decimal socialWage, ref List<string> ESIs)
        {
            Assembler AssemblerMap = new Assembler();
            // This seeds a comma-delimited list of Bratalin tax types already given wages. It starts
            // as "," so that each lookup of ",n," also matches the first entry.
            string bratalinTaxTypes = ",";

            PayCalc calc;
            string taxState = string.Empty;
            decimal amount = 0;
            decimal wage = 0;
            decimal taxableWage = 0;
            decimal taxedHours = 0;
            int taxedDays = 0;
            int taxedWeeks = 0;
            // Counts the weeks the pay period spans. A date-number difference of 13 gives floor(13
            // / 7) + 1 = 2, and equal start and end dates give 1. Only Sui and ErSui records use
            // it.
            int weeksInPayperiod = (int)Math.Floor((MBDate.Date2Num(payPeriodEnd) - MBDate.Date2Num(payPeriodStart)) / 7d) + 1;
            ESIMap map;

            foreach (int gCalc in empCalcs)
            {
                calc = FindCalcByRecordNumber(gCalc);

                // Only Custom calcs and tax types numbered above FederalFuta are reported here.
                // Local calcs are skipped just below and handled by CreateELIRecordsForCheck.
                if (calc.TaxType == (int)TaxType.Custom || calc.TaxType > (int)TaxType.FederalFuta)
                {
                    if (calc.TaxType != (int)TaxType.Local)
                    {
                        // Every figure is reset for each calc so values from an earlier calc never
                        // carry into this one's record.
                        taxState = string.Empty;
                        amount = 0;
                        wage = 0;
                        taxableWage = 0;
                        taxedHours = 0;
                        taxedDays = 0;
                        taxedWeeks = 0;

                        if (checkItems.ContainsKey(gCalc))
                        {
                            amount = checkItems[gCalc];
                        }
                        else
                        {
                            amount = 0;
                        }

                        // Bratalin tax types from 3001 to 3499 are reported under state "FE" and
                        // never carry wages, hours, days or weeks.
                        if (calc.BratalinTaxType > 3000 && calc.BratalinTaxType < 3500)
                        {   //Federal
                            taxState = "FE";
                        }
                        else
                        {   //State

                            // State records report under the calc's own TaxState, and the wage
                            // dictionaries are looked up by that same state code.
                            taxState = calc.TaxState;
                            // Wages are attached only to the first calc seen for each Bratalin tax
                            // type. Later calcs of the same type report their amount with zero
                            // wages, so the same wage is not counted twice.
                            if (calc.BratalinTaxType > 0 && !bratalinTaxTypes.Contains("," + calc.BratalinTaxType + ","))
                            {
                                bratalinTaxTypes = bratalinTaxTypes + calc.BratalinTaxType + ",";

                                if (calc.TaxType == (int)TaxType.State)
                                {
                                    if (taxableStateWages.ContainsKey(calc.TaxState))
                                    {
                                        taxableWage = taxableStateWages[calc.TaxState];
                                    }
                                }

                                if (calc.TaxType == (int)TaxType.Sui || calc.TaxType == (int)TaxType.ErSui)
                                {
                                    if (suiWages.ContainsKey(calc.TaxState))
                                    {
                                        wage = suiWages[calc.TaxState];
                                        // taxableSuiWages must hold every state that suiWages
                                        // holds; the indexer throws KeyNotFoundException
                                        // otherwise.
                                        taxableWage = taxableSuiWages[calc.TaxState];
                                        taxedHours = hoursPaid;
                                        taxedDays = daysPaid;
                                        taxedWeeks = weeksInPayperiod;
                                    }
                                }

                                if (calc.TaxType == (int)TaxType.Sdi)
                                {
                                    if (sdiWages.ContainsKey(calc.TaxState))
                                    {
                                        wage = sdiWages[calc.TaxState];
                                        // The same precondition applies here: taxableSdiWages must
                                        // contain every state key found in sdiWages.
                                        taxableWage = taxableSdiWages[calc.TaxState];
                                    }
                                }
                            }
                        }

                        // For example, a second SUI calc of an already-seen Bratalin type with
                        // amount 12.50 still gets a record, but its wage, taxable wage, hours,
                        // days and weeks are all 0.
                        if (wage != 0 || taxableWage != 0 || amount != 0)
                        {
                            map = new ESIMap();

                            map.SetData(eESI.State, taxState);
                            map.SetData(eESI.Payperiod, checkDate);
                            // The account number written is the calc's own record number.
                            map.SetData(eESI.AccountNo, calc.RecNum.ToString());
                            map.SetData(eESI.Wage, this.FormatDecimalValue(wage));
                            map.SetData(eESI.TaxableWage, this.FormatDecimalValue(taxableWage));
                            map.SetData(eESI.SDAmount, this.FormatDecimalValue(amount));
                            map.SetData(eESI.Hours, this.FormatDecimalValue(taxedHours));
                            map.SetData(eESI.Days, this.FormatDecimalValue(taxedDays));
                            map.SetData(eESI.WeeksWorked, this.FormatDecimalValue(taxedWeeks));
                            map.SetData(eESI.PayPeriodStart, payPeriodStart);
                            map.SetData(eESI.PayPeriodEnd, payPeriodEnd);

                            ESIs.Add(AssemblerMap.GenerateRecordFile(Assembler.eRecordType.QWTOTAL, map));

                            map = null;
                        }
                    }
                }
            }

            // The check date is compared as a date number against the class's HIRE Act window, and
            // both ends of the window are inclusive.
            int paydateNum = MBDate.Date2Num(checkDate);

            if (isEligibleUnderHIREAct && paydateNum >= this.hireActExemptionStartDateNum && paydateNum <= this.hireActExemptionEndDateNum)
            {
                // The extra record goes under state FE with the fixed account 99999 and carries
                // socialWage as its amount. No wage, hours or pay-period fields are set on it.
                map = new ESIMap();

                map.SetData(eESI.State, "FE");
                map.SetData(eESI.Payperiod, checkDate);
                map.SetData(eESI.AccountNo, "99999");
                map.SetData(eESI.SDAmount, this.FormatDecimalValue(socialWage));

                ESIs.Add(AssemblerMap.GenerateRecordFile(Assembler.eRecordType.QWTOTAL, map));

                map = null;
            }

            AssemblerMap = null;
        }

        /// <summary>
        /// Canadian version of the ESI builder. It writes one QWTOTAL record for each calc that is
        /// not ExcludeFromT4, is not income tax, has a non-zero amount and has a positive Bratalin
        /// type. After the loop it writes summary records for total income tax, employment income,
        /// CPP/QPP pensionable earnings, EI insurable earnings, PPIP insurable earnings and pension
        /// adjustment, each only when its amount is non-zero. Every date passes through
        /// MBDate.SwapCanadianFormat, and the State field holds the province.
        /// </summary>
        private void CreateESIRecordsForCheck_CANADA(List<int> empCalcs, Dictionary<int, decimal> checkItems, string checkDate, string payPeriodStart, string payPeriodEnd, string province, decimal employmentIncome, decimal cppPensionableEarnings, decimal eiInsurableEarnings, decimal ppipInsurableEarnings, decimal pensionAdjustment, ref List<string> ESIs)
        {
            Assembler AssemblerMap = new Assembler();
            int bratalinTaxType = 0;
            decimal incomeTax = 0;
            bool isParentalInsuranceRequired = false;

            bool isIncomeTax;

            PayCalc calc;
            decimal amount = 0;
            ESIMap map;
            foreach (int gCalc in empCalcs)
            {
                // isIncomeTax is reset to true for each calc and cleared only for income-tax
                // calcs; while it is true, the calc may get its own record.
                isIncomeTax = true;

                calc = FindCalcByRecordNumber(gCalc);
                if (!calc.ExcludeFromT4)
                {
                    amount = 0;
                    if (checkItems.ContainsKey(gCalc))
                    {
                        amount = checkItems[gCalc];
                    }
                    else
                    {
                        amount = 0;
                    }

                    // Federal income tax and provincial income tax (TaxType.State) are summed into
                    // incomeTax and reported once after the loop, not per calc.
                    if (calc.TaxType == (int)TaxType.FederalIntax || calc.TaxType == (int)TaxType.State)
                    {
                        incomeTax = incomeTax + amount;
                        isIncomeTax = false;
                    }

                    if (isIncomeTax && amount != 0 && calc.BratalinTaxType > 0)
                    {
                        // For the four listed Bratalin types the account comes from a per-province
                        // dictionary. TryGetValue leaves 0 when the province has no entry, so the
                        // record is then written with account "0". Every other type uses the
                        // calc's record number.
                        bratalinTaxType = 0;
                        if (calc.BratalinTaxType == 4012) //CPP or QPP Contributions
                        {
                            this.PimIds_CanadaCppContributions.TryGetValue(province, out bratalinTaxType);
                        }
                        else if (calc.BratalinTaxType == 4014) //EI premiums
                        {
                            this.PimIds_CanadaEIPremiums.TryGetValue(province, out bratalinTaxType);
                        }
                        else if (calc.BratalinTaxType == 4057) //CPP or QPP Employer
                        {
                            this.PimIds_CanadaCppEmployer.TryGetValue(province, out bratalinTaxType);
                        }
                        else if (calc.BratalinTaxType == 4056) //EI Employer
                        {
                            this.PimIds_CanadaEIEmployer.TryGetValue(province, out bratalinTaxType);
                        }
                        else
                        {
                            bratalinTaxType = calc.RecNum;
                        }

                        map = new ESIMap();

                        map.SetData(eESI.State, province);
                        map.SetData(eESI.Payperiod, MBDate.SwapCanadianFormat(checkDate));
                        map.SetData(eESI.AccountNo, bratalinTaxType.ToString());
                        map.SetData(eESI.SDAmount, this.FormatDecimalValue(amount));
                        map.SetData(eESI.PayPeriodStart, MBDate.SwapCanadianFormat(payPeriodStart));
                        map.SetData(eESI.PayPeriodEnd, MBDate.SwapCanadianFormat(payPeriodEnd));
                        // GlNumber is set only on these per-calc records, never on the summary
                        // records below.
                        map.SetData(eESI.GlNumber, calc.BratalinAccountNumber.ToString());

                        ESIs.Add(AssemblerMap.GenerateRecordFile(Assembler.eRecordType.QWTOTAL, map));

                        map = null;

                        // The PPIP earnings record below is written only when some reported calc
                        // had Bratalin type 4020 and a non-zero amount.
                        if (calc.BratalinTaxType == 4020)
                        {
                            isParentalInsuranceRequired = true;
                        }
                    }
                }
            }

            ESIMap eMap;
            // Each summary record takes its account from the province's entry in its own PimIds
            // dictionary, which again gives 0 when the province is absent.
            if (incomeTax != 0) //Income Tax Deducted
            {
                bratalinTaxType = 0;
                this.PimIds_CanadaIncomeTaxDeducted.TryGetValue(province, out bratalinTaxType);

                eMap = new ESIMap();

                eMap.SetData(eESI.State, province);
                eMap.SetData(eESI.Payperiod, MBDate.SwapCanadianFormat(checkDate));
                eMap.SetData(eESI.AccountNo, bratalinTaxType.ToString());
                eMap.SetData(eESI.SDAmount, this.FormatDecimalValue(incomeTax));
                eMap.SetData(eESI.PayPeriodStart, MBDate.SwapCanadianFormat(payPeriodStart));
                eMap.SetData(eESI.PayPeriodEnd, MBDate.SwapCanadianFormat(payPeriodEnd));
                ESIs.Add(AssemblerMap.GenerateRecordFile(Assembler.eRecordType.QWTOTAL, eMap));

                eMap = null;
            }

            if (employmentIncome != 0)
            {
                bratalinTaxType = 0;
                this.PimIds_CanadaEmploymentIncome.TryGetValue(province, out bratalinTaxType);

                eMap = new ESIMap();

                eMap.SetData(eESI.State, province);
                eMap.SetData(eESI.Payperiod, MBDate.SwapCanadianFormat(checkDate));
                eMap.SetData(eESI.AccountNo, bratalinTaxType.ToString());
                eMap.SetData(eESI.SDAmount, this.FormatDecimalValue(employmentIncome));
                eMap.SetData(eESI.PayPeriodStart, MBDate.SwapCanadianFormat(payPeriodStart));
                eMap.SetData(eESI.PayPeriodEnd, MBDate.SwapCanadianFormat(payPeriodEnd));
                ESIs.Add(AssemblerMap.GenerateRecordFile(Assembler.eRecordType.QWTOTAL, eMap));

                eMap = null;
            }

            if (cppPensionableEarnings != 0)
            {
                bratalinTaxType = 0;
                this.PimIds_CanadaCppQppEarnings.TryGetValue(province, out bratalinTaxType);

                eMap = new ESIMap();

                eMap.SetData(eESI.State, province);
                eMap.SetData(eESI.Payperiod, MBDate.SwapCanadianFormat(checkDate));
                eMap.SetData(eESI.AccountNo, bratalinTaxType.ToString());
                eMap.SetData(eESI.SDAmount, this.FormatDecimalValue(cppPensionableEarnings));
                eMap.SetData(eESI.PayPeriodStart, MBDate.SwapCanadianFormat(payPeriodStart));
                eMap.SetData(eESI.PayPeriodEnd, MBDate.SwapCanadianFormat(payPeriodEnd));
                ESIs.Add(AssemblerMap.GenerateRecordFile(Assembler.eRecordType.QWTOTAL, eMap));

                eMap = null;
            }

            if (eiInsurableEarnings != 0)
            {
                bratalinTaxType = 0;
                this.PimIds_CanadaEIEarnings.TryGetValue(province, out bratalinTaxType);

                eMap = new ESIMap();

                eMap.SetData(eESI.State, province);
                eMap.SetData(eESI.Payperiod, MBDate.SwapCanadianFormat(checkDate));
                eMap.SetData(eESI.AccountNo, bratalinTaxType.ToString());
                eMap.SetData(eESI.SDAmount, this.FormatDecimalValue(eiInsurableEarnings));
                eMap.SetData(eESI.PayPeriodStart, MBDate.SwapCanadianFormat(payPeriodStart));
                eMap.SetData(eESI.PayPeriodEnd, MBDate.SwapCanadianFormat(payPeriodEnd));
                ESIs.Add(AssemblerMap.GenerateRecordFile(Assembler.eRecordType.QWTOTAL, eMap));

                eMap = null;
            }

            if (isParentalInsuranceRequired && ppipInsurableEarnings != 0)
            {
                eMap = new ESIMap();

                eMap.SetData(eESI.State, province);
                eMap.SetData(eESI.Payperiod, MBDate.SwapCanadianFormat(checkDate));
                // This record uses the fixed account 99993 instead of a dictionary lookup.
                eMap.SetData(eESI.AccountNo, "99993");
                eMap.SetData(eESI.SDAmount, this.FormatDecimalValue(ppipInsurableEarnings));
                eMap.SetData(eESI.PayPeriodStart, MBDate.SwapCanadianFormat(payPeriodStart));
                eMap.SetData(eESI.PayPeriodEnd, MBDate.SwapCanadianFormat(payPeriodEnd));
                ESIs.Add(AssemblerMap.GenerateRecordFile(Assembler.eRecordType.QWTOTAL, eMap));

                eMap = null;
            }

            if (pensionAdjustment != 0)
            {
                // The pension adjustment record sets no State field and uses the fixed account
                // 99994.
                eMap = new ESIMap();

                eMap.SetData(eESI.Payperiod, MBDate.SwapCanadianFormat(checkDate));
                eMap.SetData(eESI.AccountNo, "99994");
                eMap.SetData(eESI.SDAmount, this.FormatDecimalValue(pensionAdjustment));
                eMap.SetData(eESI.PayPeriodStart, MBDate.SwapCanadianFormat(payPeriodStart));
                eMap.SetData(eESI.PayPeriodEnd, MBDate.SwapCanadianFormat(payPeriodEnd));
                ESIs.Add(AssemblerMap.GenerateRecordFile(Assembler.eRecordType.QWTOTAL, eMap));

                eMap = null;
            }

            AssemblerMap = null;
        }

        /// <summary>
        /// Writes a LOCALEIN record for each Local calc on the check, pairing it with local wages,
        /// then writes wage-only records for wages that no Local calc claimed. localWage is keyed
        /// by tax locality: a positive key marks resident wages and a negative key marks
        /// nonresident wages. Matched entries are removed from the caller's dictionary, so when the
        /// method returns it holds only the unclaimed wages.
        /// </summary>
        private void CreateELIRecordsForCheck(Dictionary<int, decimal> checkItems, string checkDate, string payPeriodStart, string payPeriodEnd, Dictionary<int, decimal> localWage, ref List<string> ELIs)
        {
            decimal wages = 0;
            decimal amount = 0;
            bool isResident = false;
            PayCalc calc;
            foreach (KeyValuePair<int, decimal> checkComponent in checkItems)
            {
                calc = FindCalcByRecordNumber(checkComponent.Key);
                if (calc.TaxType == (int)TaxType.Local)
                {
                    // Resident wages are tried first. Example: with localWage {5: 800, -5: 200}
                    // and one Local calc for locality 5 with amount 16, that calc is written as
                    // resident with wage 800. Key -5 is left over and is later written as
                    // nonresident with wage 200 and amount 0.
                    if (localWage.ContainsKey(calc.TaxLocality))
                    {
                        isResident = true;
                        wages = localWage[calc.TaxLocality];
                        localWage.Remove(calc.TaxLocality);
                    }
                    else if (localWage.ContainsKey(-calc.TaxLocality))
                    {
                        isResident = false;
                        wages = localWage[-calc.TaxLocality];
                        localWage.Remove(-calc.TaxLocality);
                    }
                    else
                    {
                        isResident = false;
                        wages = 0;
                    }

                    amount = checkItems[calc.RecNum];

                    this.AddELIRecord(calc, isResident, wages, amount, checkDate, payPeriodStart, payPeriodEnd, ref ELIs);
                }
            }

            // Leftover wages are attached to the first calc in PayrollCalcs whose locality matches
            // the key with its sign dropped. A locality that no calc matches writes nothing.
            foreach (KeyValuePair<int, decimal> leftOver in localWage)
            {
                foreach (PayCalc calc2 in this.PayrollCalcs)
                {
                    if (calc2.TaxLocality == Math.Abs(leftOver.Key))
                    {
                        wages = leftOver.Value;
                        amount = 0;
                        // The sign of the key restores the residency flag for the leftover record.
                        isResident = leftOver.Key > 0;
                        this.AddELIRecord(calc2, isResident, wages, amount, checkDate, payPeriodStart, payPeriodEnd, ref ELIs);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Writes one LOCALEIN record unless both wages and amount are zero. For Bratalin type 2024
        /// the account is 10001 for residents and 10002 for nonresidents, in place of the calc
        /// record number.
        /// </summary>
        private void AddELIRecord(PayCalc calc, bool isResident, decimal wages, decimal amount, string checkDate, string payPeriodStart, string payPeriodEnd, ref List<string> ELIs)
        {
            Assembler AssemblerMap = new Assembler();

            int accountNumber = calc.RecNum;
            if (calc.BratalinTaxType == 2024)  //Split for resident/nonresident
            {
                if (isResident)
                {
                    accountNumber = 10001;
                }
                else
                {
                    accountNumber = 10002;
                }
            }

            if (wages != 0 || amount != 0)
            {
                ELIMap map = new ELIMap();

                // The state comes from the calc, so a leftover record takes the state of whichever
                // calc matched its locality.
                map.SetData(eELI.State, calc.TaxState);
                map.SetData(eELI.Payperiod, checkDate);
                map.SetData(eELI.AccountNo, accountNumber.ToString());
                map.SetData(eELI.Wage, this.FormatDecimalValue(wages));
                map.SetData(eELI.SDAmount, this.FormatDecimalValue(amount));
                map.SetData(eELI.PayPeriodStart, payPeriodStart);
                map.SetData(eELI.PayPeriodEnd, payPeriodEnd);

                ELIs.Add(AssemblerMap.GenerateRecordFile(Assembler.eRecordType.LOCALEIN, map));

                map = null;
            }

            AssemblerMap = null;
        }

        /// <summary>
        /// Totals hours and distinct days for one pay record from its timecard lines. The pay type
        /// is read from the payrec row. Only types 1 and 4 read tmcdln; any other type leaves all
        /// four outputs at 0.
        /// </summary>
        private void CalculateHoursAndDays(int payRecNumber, out decimal hoursWorked, out decimal hoursPaid, out int daysWorked, out int daysPaid)
        {
            hoursWorked = 0;
            hoursPaid = 0;
            daysWorked = 0;
            daysPaid = 0;

            int lRetCode = 0;
            int iIdx = 0;
            int lMaxRow = 0;
            int payAsTimeCard = (int)MBString.Str_Num_Val(CBFunctions.Dbs_Get_Fld(_dataPath, "payrec", "paytyp", payRecNumber.ToString(), "recnum"));
            if (payAsTimeCard == 1 || payAsTimeCard == 4)
            {
                // Dates already counted are kept in comma-wrapped strings. Each string starts as
                // "," so the ",date," lookup also matches the first entry.
                string workedDates = ",";
                string paidDates = ",";

                string sCurrentField = "tmcdln.dtewrk,tmcdln.paytyp,tmcdln.hrswrk,tmcdln.pieces";
                string sSql = "Select " + sCurrentField + " From tmcdln Where recnum = " + payRecNumber.ToString();
                string[] pQryData = new string[5];
                int[] pQryIndexTbl = new int[3];
                string[] pQueryHeadings = new string[3];

                lRetCode = CBFunctions.Dbs_Opn_Qry(0, _dataPath, sSql, pQryData, ref sCurrentField, ref lMaxRow, ref pQryIndexTbl, ref pQueryHeadings, ref iIdx);

                while (lRetCode != 0)
                {
                    string workDate = pQryData[1];
                    int paymentType = (int)MBString.Str_Num_Val(pQryData[2]);
                    decimal workedHours = MBString.Str_Num_Val(pQryData[3]);

                    // SICK, VAC, REGULAR and CALLBACK hours count as both worked and paid. Every
                    // other type, HOLIDAY and OTHER5 included, counts as paid only.
                    switch (paymentType)
                    {
                        case (int)TimecardPaymentTypes.SICK:
                        case (int)TimecardPaymentTypes.VAC:
                        case (int)TimecardPaymentTypes.REGULAR:
                        case (int)TimecardPaymentTypes.CALLBACK:
                            hoursWorked += workedHours;
                            hoursPaid += workedHours;
                            break;
                        case (int)TimecardPaymentTypes.HOLIDAY:
                        case (int)TimecardPaymentTypes.OTHER5:
                        default:
                            hoursPaid += workedHours;
                            break;
                    }

                    // A line whose date fails MbIsDate still adds its hours but adds no days.
                    if (MBDate.MbIsDate(workDate))
                    {
                        if (!workedDates.Contains("," + workDate + ","))
                        {
                            // A date becomes a worked day, and also a paid day, the first time a
                            // VAC, REGULAR, CALLBACK, SICK or OTHER2 line is seen for it. OTHER2
                            // hours count only as paid above, yet its date still counts as a
                            // worked day.
                            switch (paymentType)
                            {
                                case (int)TimecardPaymentTypes.VAC:
                                case (int)TimecardPaymentTypes.REGULAR:
                                case (int)TimecardPaymentTypes.CALLBACK:
                                case (int)TimecardPaymentTypes.SICK:
                                case (int)TimecardPaymentTypes.OTHER2:
                                    daysWorked += 1;
                                    workedDates += workDate + ",";
                                    daysPaid += 1;
                                    paidDates += workDate + ",";
                                    break;
                            }
                        }

                        // Any other type except DECLARED5 makes the date a paid day if it is not
                        // one already. Example: a REGULAR line of 8 hours followed by a HOLIDAY
                        // line of 4 hours on the same date gives hoursWorked 8, hoursPaid 12,
                        // daysWorked 1 and daysPaid 1.
                        if (!paidDates.Contains("," + workDate + ",") && paymentType != (int)TimecardPaymentTypes.DECLARED5)
                        {
                            daysPaid += 1;
                            paidDates += workDate + ",";
                        }
                    }

                    lRetCode = CBFunctions.Dbs_Nxt_Qry(0, pQryData, sCurrentField, lMaxRow, pQryIndexTbl, pQueryHeadings);
                }

                lRetCode = CBFunctions.Dbs_Cls_Qry(ref lMaxRow, pQueryHeadings);
            }
        }

        /// <summary>
        /// Loads every tmcddd row for the check into checkItems, mapping calc record number to
        /// amount. It reads columns 2 and 3 of a Select * result, and pQryData is sized from the
        /// table's field count so every column fits from index 1.
        /// </summary>
        private void GetCalcAmountsForCheck(int recordNumber, int payType, out Dictionary<int, decimal> checkItems)
        {
            checkItems = new Dictionary<int, decimal>();

            int lRetCode = 0;
            int iIdx = 0;
            int lMaxRow = 0;
            string sCurrentField = string.Empty;
            string sSql = string.Empty;

            sSql = "Select * From tmcddd Where recnum = " + recordNumber.ToString();
            int iCol = CBFunctions.Dbs_Fld_Cnt(this._dataPath, "tmcddd");
            string[] pQryData = new string[iCol + 1];
            int[] pQryIndexTbl = new int[4];
            string[] pQueryHeadings = new string[4];

            lRetCode = CBFunctions.Dbs_Opn_Qry(0, this._dataPath, sSql, pQryData, ref sCurrentField, ref lMaxRow, ref pQryIndexTbl, ref pQueryHeadings, ref iIdx);

            while (lRetCode != 0)
            {
                int calcRecNum = (int)MBString.Str_Num_Val(pQryData[2]);
                decimal amount = MBString.Str_Num_Val(pQryData[3]);

                // On Form 941 runs, a third-party check keeps its FederalSocialSecurity,
                // FederalMedicare and FederalIntax calcs in checkItems but with amount 0. The
                // Social Security and Medicare amounts are added to the shared
                // _941ThirdPartyAdjustment, which keeps growing across calls; the income-tax
                // amount is dropped. Example: Social Security 62 and Medicare 14.50 add 76.50 to
                // the adjustment.
                if (this.IsForm941 && payType == (int)Constants.PayType.ThirdparyCheck)
                {
                    PayCalc calc = this.FindCalcByRecordNumber(calcRecNum);
                    if (calc.TaxType == (int)Constants.TaxType.FederalSocialSecurity || calc.TaxType == (int)Constants.TaxType.FederalMedicare || calc.TaxType == (int)Constants.TaxType.FederalIntax)
                    {
                        if (calc.TaxType == (int)Constants.TaxType.FederalSocialSecurity || calc.TaxType == (int)Constants.TaxType.FederalMedicare)
                        {
                            this._941ThirdPartyAdjustment += amount;
                        }
                        amount = 0;
                    }
                }

                // If a calc number appears twice for the same check, Dictionary.Add throws
                // ArgumentException.
                checkItems.Add(calcRecNum, amount);

                lRetCode = CBFunctions.Dbs_Nxt_Qry(0, pQryData, sCurrentField, lMaxRow, pQryIndexTbl, pQueryHeadings);
            }

            lRetCode = CBFunctions.Dbs_Cls_Qry(ref lMaxRow, pQueryHeadings);
        }

        /// <summary>
        /// Applies each wage adjustment to the federal wage totals passed in. A calc number in an
        /// Adds collection raises that total by its amount, and one in the matching Deducts
        /// collection lowers it. The checks are independent, so one adjustment can move several
        /// totals. Example: with socialWage 1000 and adjustment {7: 50}, where 7 is in
        /// AddsForSocialWage and DeductsForFederalWage, socialWage becomes 1050 and federalWage
        /// drops by 50.
        /// </summary>
        private void CalculateFederalWageAmounts(Dictionary<int, decimal> wageAdjusts, ref decimal socialWage, ref decimal medicareWage, ref decimal federalWage, ref decimal futaWage, ref decimal taxableFutaWage)
        {
            foreach (KeyValuePair<int, decimal> adjust in wageAdjusts)
            {
                if (this.AddsForSocialWage.Contains(adjust.Key))
                {
                    socialWage = socialWage + adjust.Value;
                }

                if (this.DeductsForSocialWage.Contains(adjust.Key))
                {
                    socialWage = socialWage - adjust.Value;
                }

                if (this.AddsForMedicareWage.Contains(adjust.Key))
                {
                    medicareWage = medicareWage + adjust.Value;
                }

                if (this.DeductsForMedicareWage.Contains(adjust.Key))
                {
                    medicareWage = medicareWage - adjust.Value;
                }

                if (this.AddsForFederalWage.Contains(adjust.Key))
                {
                    federalWage = federalWage + adjust.Value;
                }

                if (this.DeductsForFederalWage.Contains(adjust.Key))
                {
                    federalWage = federalWage - adjust.Value;
                }

                if (this.AddsForFutaWage.Contains(adjust.Key))
                {
                    futaWage = futaWage + adjust.Value;
                }

                if (this.DeductsForFutaWage.Contains(adjust.Key))
                {
                    futaWage = futaWage - adjust.Value;
                }

                // taxableFutaWage is copied from futaWage after each adjustment, so it ends equal
                // to the final futaWage. With no adjustments it keeps the value passed in.
                taxableFutaWage = futaWage;
            }
        }

        /// <summary>
        /// Canadian counterpart of the federal method, using the same add and deduct rule for CPP,
        /// EI, federal and PPIP wages. excludedEarnings has only an Adds collection, so it can only
        /// increase.
        /// </summary>
        private void CalculateCanadaWageAmounts(Dictionary<int, decimal> wageAdjusts, ref decimal canadaCPPWage, ref decimal canadaEIWage, ref decimal canadaFederalWage, ref decimal canadaPPIPWage, ref decimal excludedEarnings)
        {
            foreach (KeyValuePair<int, decimal> adjust in wageAdjusts)
            {
                if (this.AddsForCanadaCPPWage.Contains(adjust.Key))
                {
                    canadaCPPWage = canadaCPPWage + adjust.Value;
                }

                if (this.DeductsForCanadaCPPWage.Contains(adjust.Key))
                {
                    canadaCPPWage = canadaCPPWage - adjust.Value;
                }

                if (this.AddsForCanadaEIWage.Contains(adjust.Key))
                {
                    canadaEIWage = canadaEIWage + adjust.Value;
                }

                if (this.DeductsForCanadaEIWage.Contains(adjust.Key))
                {
                    canadaEIWage = canadaEIWage - adjust.Value;
                }

                if (this.AddsForCanadaFederalWage.Contains(adjust.Key))
                {
                    canadaFederalWage = canadaFederalWage + adjust.Value;
                }

                if (this.DeductsForCanadaFederalWage.Contains(adjust.Key))
                {
                    canadaFederalWage = canadaFederalWage - adjust.Value;
                }

                if (this.AddsForCanadaPPIPWage.Contains(adjust.Key))
                {
                    canadaPPIPWage = canadaPPIPWage + adjust.Value;
                }

                if (this.DeductsForCanadaPPIPWage.Contains(adjust.Key))
                {
                    canadaPPIPWage = canadaPPIPWage - adjust.Value;
                }

                if (this.AddsExcludedFromEarnings.Contains(adjust.Key))
                {
                    excludedEarnings = excludedEarnings + adjust.Value;
                }
            }
        }
        #endregion
    }
}
