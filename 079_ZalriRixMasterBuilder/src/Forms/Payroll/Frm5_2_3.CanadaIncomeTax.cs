/*
 * Computes Canadian federal and provincial income tax withholding for one payroll record and
 * writes the results into the deduction amount array. It finds the first calculation entry of tax
 * type 5 and totals the current period's deductions from DedAmt by tax type. It gathers credits
 * from the employee record, the quarter-to-date rows and, for QC, the empque table. Pay types 2
 * and 7 take a bonus path that reads earlier posted payroll records and their tmcddd detail
 * amounts before calling MBTax_Canada.ComputeIncomeTaxesOnBonus, while other pay types call
 * MBTax_Canada.ComputeIncomeTaxes. After Red_Emp runs for the federal entry and any matching
 * provincial entry, each tax is stored only when that entry is not overridden and the status left
 * is -1.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using NorveTor.SQL;
using ZalriRix.BusinessObjects.Payroll;
using ZalriRix.DataAccess;
using ZalriRix.PayrollTax;
using ZalriRix.StringUtilities;
using ZalriRix.MasterBuilder.CodePort;
using ZalriRix.MasterBuilder.CodePort.Controls;
using Employee = ZalriRix.BusinessObjects.Payroll.Employee;

namespace ZalriRix.MasterBuilder.Forms.Payroll
{
    internal partial class Frm5_2_3 : VbxForm
    {
        /// <summary>
        /// ClcPrp, DedOvr and DedAmt are read as parallel arrays indexed from 1, so DedOvr and
        /// DedAmt need at least ClcPrp.Length entries. Results are written into DedAmt in place and
        /// nothing is returned. Every database read goes through the passed transaction.
        /// </summary>
        private void CalculateCanadaIncomeTax(
            Transaction transaction,
            PayrollRecord payRecord,
            Employee empReord,
            ClcAry[] ClcPrp,
            List<EmployeeQuarterToDate> QtdDta,
            string[] DedOvr,
            decimal[] DedAmt,
            int numberPayPeriods,
            decimal payrollRecordNumber,
            decimal employeeNumber,
            decimal subjectWages,
            decimal cppWages,
            decimal eiWages,
            decimal ytdGrossWages,
            decimal ytdCPPWages,
            decimal ytdEIWages)
        {
            // These locals are declared outside the loop and reused by each query below;
            // fieldValues is reassigned by every row conversion.
            string selectFields = string.Empty;
            string sqlText = string.Empty;
            string[] fieldValues;
            // recValue1 to recValue5, recStatus and recIndex are handed to Red_Emp by ref. Both
            // Red_Emp calls share them, so the status checked after each call is whatever that
            // call left.
            decimal recValue1 = 0m;
            decimal recValue2 = 0m;
            decimal recValue3 = 0m;
            decimal recValue4 = 0m;
            decimal recValue5 = 0m;
            int recStatus = 0;
            int recIndex = 0;
            // Scans from index 1 because slot 0 is not used. GetUpperBound(0) is Length - 1 for
            // this array, so this covers the same range as the inner loops. The break at the end
            // of the body means only the first entry of tax type 5 is processed; if there is none,
            // DedAmt is left unchanged.
            for (int Clc = 1; Clc <= ClcPrp.GetUpperBound(0); Clc++)
            {
                if (ClcPrp[Clc].TaxTyp != 5)
                {
                    continue;
                }

                // Per-entry accumulators all start at zero, so a source that yields nothing leaves
                // its credit at 0 in the tax call.
                decimal fedTax = 0.0m;
                decimal provTax = 0.0m;
                // payType chooses the bonus or per-period routine below; taxState drives the
                // provincial lookup and every QC branch.
                int payType = payRecord.PayType;
                string taxState = payRecord.TaxState;
                int ytdCalcTaxType = 0;
                int provincialTaxCalcNumber = 0;
                decimal regularUnionDues = 0.0m;
                decimal constructionUnionDues = 0.0m;
                decimal medicalEquipment = 0.0m;
                decimal rpp = 0.0m;
                decimal tips = 0.0m;
                decimal rrsp = 0.0m;
                decimal alimony = 0.0m;
                decimal volunteerFfirefighterDeduction = 0.0m;
                decimal foodAndLodging = 0.0m;
                decimal transferredDeductions = 0.0m;
                int publicTransit = 0;
                decimal passCredit = 0.0m;
                decimal housingInTheNorth = 0.0m;
                int employmentRelatedDeductions = 0;
                int provincialTD1Code = 0;
                decimal otherDeduction = 0.0m;
                decimal deductionForPrescribedZone = 0.0m;
                decimal labourSponsoredFundsFederal = 0.0m;
                decimal labourSponsoredFundsProvincial = 0.0m;
                decimal additionalTaxWithholding = 0.0m;
                decimal foodLodging = 0.0m;
                decimal volunteerFirefighter = 0.0m;
                decimal quebecUnionDuesExempt = 0.0m;
                decimal quebecAddTaxWithholding = 0.0m;
                decimal kwebecPppipMaxAssignable = 0.0m;
                decimal kwebecPppipEmployeeMaximum = 0.0m;
                decimal kwebecFtqFondaactionMaxAssignable = 0.0m;
                decimal kwebecFtqFondaactionEmployeeMaximum = 0.0m;

                // Totals this period's deduction amounts by the tax type of their calculation
                // entry, rounding each amount to cents before adding: 12.345 counts as 12.35 and
                // -12.345 as -12.35. Entries whose tax type matches no branch, including the type
                // 5 entry itself, add nothing.
                for (int dedIndex = 1; dedIndex < ClcPrp.Length; dedIndex++)
                {
                    // Types 1 and 8 both feed regularUnionDues.
                    if (ClcPrp[dedIndex].TaxTyp == 1 || ClcPrp[dedIndex].TaxTyp == 8)
                    {
                        regularUnionDues += Math.Round(DedAmt[dedIndex], 2, MidpointRounding.AwayFromZero);
                    }
                    else if (ClcPrp[dedIndex].TaxTyp == 10)
                    {
                        // For type 10 the ShrTyp field picks the bucket; ShrTyp values other than
                        // 1, 2 and 3 are dropped.
                        if (ClcPrp[dedIndex].ShrTyp == 1)
                        {
                            rpp += Math.Round(DedAmt[dedIndex], 2, MidpointRounding.AwayFromZero);
                        }
                        else if (ClcPrp[dedIndex].ShrTyp == 2)
                        {
                            tips += Math.Round(DedAmt[dedIndex], 2, MidpointRounding.AwayFromZero);
                        }
                        else if (ClcPrp[dedIndex].ShrTyp == 3)
                        {
                            rrsp += Math.Round(DedAmt[dedIndex], 2, MidpointRounding.AwayFromZero);
                        }
                    }
                    else if (ClcPrp[dedIndex].TaxTyp == 2)
                    {
                        constructionUnionDues += Math.Round(DedAmt[dedIndex], 2, MidpointRounding.AwayFromZero);
                    }
                    else if (ClcPrp[dedIndex].TaxTyp == 12)
                    {
                        foodAndLodging += Math.Round(DedAmt[dedIndex], 2, MidpointRounding.AwayFromZero);
                    }
                    else if (ClcPrp[dedIndex].TaxTyp == 16)
                    {
                        alimony += Math.Round(DedAmt[dedIndex], 2, MidpointRounding.AwayFromZero);
                    }
                    else if (ClcPrp[dedIndex].TaxTyp == 18)
                    {
                        volunteerFfirefighterDeduction += Math.Round(DedAmt[dedIndex], 2, MidpointRounding.AwayFromZero);
                    }
                    else if (ClcPrp[dedIndex].TaxTyp == 19)
                    {
                        transferredDeductions += Math.Round(DedAmt[dedIndex], 2, MidpointRounding.AwayFromZero);
                    }
                    else if (ClcPrp[dedIndex].TaxTyp == 20 || ClcPrp[dedIndex].TaxTyp == 22)
                    {
                        // Types 20 and 22 are pooled into one total.
                        medicalEquipment += Math.Round(DedAmt[dedIndex], 2, MidpointRounding.AwayFromZero);
                    }
                }

                // Employee-level amounts are copied as stored, without the cent rounding used
                // above.
                otherDeduction = empReord.OtherDeduction;
                deductionForPrescribedZone = empReord.DeductionforPrescribedZone;
                labourSponsoredFundsFederal = empReord.LabourSponsoredFunds_FederallyRegistered;
                labourSponsoredFundsProvincial = empReord.LabourSponsoredFunds_ProvinciallyRegistered;
                additionalTaxWithholding = empReord.AdditionalTaxWithhold;
                // Finds the quarter-to-date row for this employee and the federal entry's record
                // number. SingleOrDefault returns null when no row matches and throws when more
                // than one does, so QtdDta must hold at most one such row.
                var federalQtd = (QtdDta.SingleOrDefault(qtd => qtd.EmployeeNumber == employeeNumber && qtd.CalculationNumber == (decimal)ClcPrp[Clc].RecNum));
                if (federalQtd != null)
                {
                    // Only positive values are taken; zero or negative values leave
                    // employmentRelatedDeductions and housingInTheNorth at 0.
                    if (federalQtd.TD1Code > 0)
                    {
                        employmentRelatedDeductions = federalQtd.TD1Code;
                    }

                    if (federalQtd.OtherTaxCredits > 0.00M)
                    {
                        housingInTheNorth = federalQtd.OtherTaxCredits;
                    }
                }
                // Stays 0 when no provincial entry is found, which later skips the provincial
                // write-back.
                int provincialCalcIndex = 0;
                // The provincial entry is looked for only when MBString.IsCanadaAddress accepts
                // taxState. It is the first entry of tax type 7 whose TaxSte equals taxState
                // exactly.
                if (MBString.IsCanadaAddress(taxState))
                {
                    for (int idx = 1; idx < ClcPrp.Length; idx++)
                    {
                        if (ClcPrp[idx].TaxTyp == 7 && ClcPrp[idx].TaxSte == taxState)
                        {
                            provincialTaxCalcNumber = ClcPrp[idx].RecNum;
                            provincialCalcIndex = idx;
                            break;
                        }
                    }
                }
                // For QC the provincial quarter-to-date row is not read, so provincialTD1Code,
                // passCredit and publicTransit stay 0; QC amounts come from the block below
                // instead.
                if (provincialTaxCalcNumber > 0 && taxState != "QC")
                {
                    // Same lookup rule as the federal row, keyed by the provincial entry's record
                    // number; more than one matching row makes SingleOrDefault throw.
                    var provincialQtd = (QtdDta.SingleOrDefault(qtd => qtd.EmployeeNumber == employeeNumber && qtd.CalculationNumber == provincialTaxCalcNumber));
                    if (provincialQtd != null)
                    {
                        if (provincialQtd.TD1Code > 0)
                        {
                            provincialTD1Code = provincialQtd.TD1Code;
                        }

                        if (provincialQtd.OtherTaxCredits > 0.00M)
                        {
                            passCredit = provincialQtd.OtherTaxCredits;
                        }

                        // publicTransit is taken from the row's DisabledDependents count; as
                        // above, only positive values replace the zero.
                        if (provincialQtd.DisabledDependents > 0)
                        {
                            publicTransit = provincialQtd.DisabledDependents;
                        }
                    }
                }
                if (taxState == "QC")
                {
                    // Tax type 12 is passed to GetYtdTotalAndEmployeeMaxForCalc. Its two out
                    // values, and the two from the next call, are passed on to whichever tax
                    // routine runs below.
                    ytdCalcTaxType = 12;
                    GetYtdTotalAndEmployeeMaxForCalc(ytdCalcTaxType, ClcPrp, QtdDta, out kwebecPppipMaxAssignable, out kwebecPppipEmployeeMaximum);
                    GetYtdTotalForQuebecFtqAndFondactionCalcs(ClcPrp, QtdDta, out kwebecFtqFondaactionMaxAssignable, out kwebecFtqFondaactionEmployeeMaximum);
                    selectFields = "empque.ded_j_,empque.ded_j1,empque.crd_e1,empque.crd_e2,empque.crd_k1,empque.addtax";
                    // The empque row is keyed by recnum equal to the employee number.
                    sqlText = "Select " + selectFields + " from empque where recnum = " + employeeNumber.ToString();
                    fieldValues = new string[7];
                    RowData quebecRows = MiddleMan.ReadData(transaction, sqlText);
                    List<string> quebecList = quebecRows.GetFieldData();
                    // With no row, the four QC amounts stay 0. Values are read at indexes 1 to 6,
                    // matching the six selected columns in order, so ded_j_ plus ded_j1 form
                    // volunteerFirefighter: 100 and 50 give 150.
                    if (quebecList.Count > 0)
                    {
                        fieldValues = MBString.ConvertToStringArray(quebecList[0]);
                        volunteerFirefighter = MBString.Str_Num_Val(fieldValues[1]) + MBString.Str_Num_Val(fieldValues[2]);
                        // crd_e1 and crd_e2 are summed the same way, then crd_k1 and addtax are
                        // taken singly.
                        foodLodging = MBString.Str_Num_Val(fieldValues[3]) + MBString.Str_Num_Val(fieldValues[4]);
                        quebecUnionDuesExempt = MBString.Str_Num_Val(fieldValues[5]);
                        quebecAddTaxWithholding = MBString.Str_Num_Val(fieldValues[6]);
                    }
                }
                // Pay types 2 and 7 go to the bonus routine. It is fed by the earlier bonus-type records
                // and by the latest earlier regular record. Every other pay type uses the
                // per-period routine.
                if (payType == 2 || payType == 7)
                {
                    // Totals for the bonus path. wages and the three bonus-period sums come from
                    // earlier bonus records. The prevWages sums and taxEarlierUnionDues come from
                    // the latest earlier regular record.
                    decimal bonusDeductionsAmount = 0m;
                    decimal wages = 0m;
                    decimal prevPeriodGrosspay = 0m;
                    decimal taxEarlierUnionDues = 0m;
                    decimal shareAwardPreviousPeriodAmount = 0m;
                    decimal totalWagesPreviousUnionDuesAmount = 0m;
                    decimal prevWagesRemuneration = 0m;
                    decimal prevWagesUnionDuesAmount = 0m;
                    decimal prevWagesTransferredAmount = 0m;
                    // Each list gathers the record numbers of the calculation entries whose tmcddd
                    // amounts are summed together. The else-if chains place an entry in at most
                    // one branch, though a QC type 19 entry is added to both tmpNum6 and tmpNum12.
                    List<int> tmpNum6 = new List<int>();
                    List<int> tmpNum12 = new List<int>();
                    List<int> tmpNum13 = new List<int>();
                    List<int> tmpNum14 = new List<int>();
                    StringBuilder SqlWhereTmpNum6 = new StringBuilder();
                    StringBuilder SqlWhereTmpNum12 = new StringBuilder();
                    StringBuilder SqlWhereTmpNum13 = new StringBuilder();
                    StringBuilder SqlWhereTmpNum14 = new StringBuilder();
                    // QC puts types 16, 18 and 19 in tmpNum6, type 19 also in tmpNum12, and type 8
                    // in tmpNum14, each only with ClcTyp 1. Type 10 with ShrTyp 1 goes to tmpNum13
                    // whatever its ClcTyp. Elsewhere types 16, 18, 19 go to tmpNum6 and type 1 to
                    // tmpNum14, leaving tmpNum12 and tmpNum13 empty.
                    if (taxState == "QC")
                    {
                        for (int idx = 1; idx < ClcPrp.Length; idx++)
                        {
                            if ((ClcPrp[idx].TaxTyp == 16 || ClcPrp[idx].TaxTyp == 18) && ClcPrp[idx].ClcTyp == 1)
                            {
                                tmpNum6.Add(ClcPrp[idx].RecNum);
                            }
                            else if (ClcPrp[idx].TaxTyp == 19 && ClcPrp[idx].ClcTyp == 1)
                            {
                                tmpNum6.Add(ClcPrp[idx].RecNum);
                                tmpNum12.Add(ClcPrp[idx].RecNum);
                            }
                            else if (ClcPrp[idx].TaxTyp == 10 && ClcPrp[idx].ShrTyp == 1)
                            {
                                tmpNum13.Add(ClcPrp[idx].RecNum);
                            }
                            else if (ClcPrp[idx].TaxTyp == 8 && ClcPrp[idx].ClcTyp == 1)
                            {
                                tmpNum14.Add(ClcPrp[idx].RecNum);
                            }
                        }
                    }
                    else
                    {
                        for (int idx = 1; idx < ClcPrp.Length; idx++)
                        {
                            if ((ClcPrp[idx].TaxTyp == 16 || ClcPrp[idx].TaxTyp == 18 || ClcPrp[idx].TaxTyp == 19) && ClcPrp[idx].ClcTyp == 1)
                            {
                                tmpNum6.Add(ClcPrp[idx].RecNum);
                            }
                            else if (ClcPrp[idx].TaxTyp == 1 && ClcPrp[idx].ClcTyp == 1)
                            {
                                tmpNum14.Add(ClcPrp[idx].RecNum);
                            }
                        }
                    }
                    // Builds an OR filter on tmcddd.clcnum from each list; record numbers 41 and
                    // 57 give ' and (tmcddd.clcnum = 41 or tmcddd.clcnum = 57)'. An empty list
                    // yields ' and ()', so each query that appends a filter first checks that its
                    // list is not empty.
                    SqlWhereTmpNum6.Append(" and (");
                    string separator6 = string.Empty;
                    foreach (int calcNumber in tmpNum6)
                    {
                        SqlWhereTmpNum6.Append(separator6);
                        SqlWhereTmpNum6.Append("tmcddd.clcnum = " + calcNumber);
                        separator6 = " or ";
                    }

                    SqlWhereTmpNum6.Append(")");
                    SqlWhereTmpNum12.Append(" and (");
                    string separator12 = string.Empty;
                    foreach (int calcNumber in tmpNum12)
                    {
                        SqlWhereTmpNum12.Append(separator12);
                        SqlWhereTmpNum12.Append("tmcddd.clcnum = " + calcNumber);
                        separator12 = " or ";
                    }

                    SqlWhereTmpNum12.Append(")");
                    SqlWhereTmpNum13.Append(" and (");
                    string separator13 = string.Empty;
                    foreach (int calcNumber in tmpNum13)
                    {
                        SqlWhereTmpNum13.Append(separator13);
                        SqlWhereTmpNum13.Append("tmcddd.clcnum = " + calcNumber);
                        separator13 = " or ";
                    }

                    SqlWhereTmpNum13.Append(")");
                    SqlWhereTmpNum14.Append(" and (");
                    string separator14 = string.Empty;
                    foreach (int calcNumber in tmpNum14)
                    {
                        SqlWhereTmpNum14.Append(separator14);
                        SqlWhereTmpNum14.Append("tmcddd.clcnum = " + calcNumber);
                        separator14 = " or ";
                    }

                    SqlWhereTmpNum14.Append(")");
                    selectFields = "payrec.recnum,payrec.grspay";
                    // This query is bounded by recnum. Only the pay type 2 or 7 records with
                    // status 2 or 3 for this employee that come before the current one are
                    // summed.
                    sqlText = "Select " + selectFields + " from payrec where empnum = " + employeeNumber.ToString() + " and payrec.recnum < " + payrollRecordNumber.ToString() + " and (payrec.paytyp = 2 or payrec.paytyp = 7) and (payrec.status = 2 or payrec.status = 3)";
                    fieldValues = new string[3];
                    RowData bonusRows = MiddleMan.ReadData(transaction, sqlText);
                    List<string> bonusList = bonusRows.GetFieldData();
                    // Each earlier bonus record adds its gross pay to wages. It then runs up to
                    // three tmcddd queries, one per non-empty list, adding the matching amounts to
                    // bonusDeductionsAmount, shareAwardPreviousPeriodAmount and
                    // totalWagesPreviousUnionDuesAmount. Amounts are parsed with Str_Num_Val and
                    // summed without rounding.
                    foreach (string bonusRow in bonusList)
                    {
                        fieldValues = MBString.ConvertToStringArray(bonusRow);
                        // The payroll record number links this record to its tmcddd detail rows
                        // through tmcddd.recnum.
                        decimal payRecNum = MBString.Str_Num_Val(fieldValues[1]);
                        wages += MBString.Str_Num_Val(fieldValues[2]);
                        if (tmpNum6.Count > 0)
                        {
                            string amountField = "tmcddd.amount";
                            string amountQuery = "Select " + amountField + " from tmcddd where tmcddd.recnum = " + payRecNum.ToString() + SqlWhereTmpNum6.ToString();
                            string[] amountValues = new string[2];
                            bool readFlag = true;
                            string readMessage = string.Empty;
                            RowData amountRows = MiddleMan.ReadData(transaction, amountQuery, false, out readMessage, string.Empty, readFlag, false);
                            List<string> amountList = amountRows.GetFieldData();
                            foreach (string amountRow in amountList)
                            {
                                amountValues = MBString.ConvertToStringArray(amountRow);
                                bonusDeductionsAmount += MBString.Str_Num_Val(amountValues[1]);
                            }
                        }

                        // tmpNum13 is empty outside QC, so this query runs only for QC.
                        if (tmpNum13.Count > 0)
                        {
                            string amountField = "tmcddd.amount";
                            string amountQuery = "Select " + amountField + " from tmcddd where tmcddd.recnum = " + payRecNum.ToString() + SqlWhereTmpNum13.ToString();
                            string[] amountValues = new string[2];
                            bool readFlag = true;
                            string readMessage = string.Empty;
                            RowData amountRows = MiddleMan.ReadData(transaction, amountQuery, false, out readMessage, string.Empty, readFlag, false);
                            List<string> amountList = amountRows.GetFieldData();
                            foreach (string amountRow in amountList)
                            {
                                amountValues = MBString.ConvertToStringArray(amountRow);
                                shareAwardPreviousPeriodAmount += MBString.Str_Num_Val(amountValues[1]);
                            }
                        }

                        if (tmpNum14.Count > 0)
                        {
                            string amountField = "tmcddd.amount";
                            string amountQuery = "Select " + amountField + " from tmcddd where tmcddd.recnum = " + payRecNum.ToString() + SqlWhereTmpNum14.ToString();
                            string[] amountValues = new string[2];
                            bool readFlag = true;
                            string readMessage = string.Empty;
                            RowData amountRows = MiddleMan.ReadData(transaction, amountQuery, false, out readMessage, string.Empty, readFlag, false);
                            List<string> amountList = amountRows.GetFieldData();
                            foreach (string amountRow in amountList)
                            {
                                amountValues = MBString.ConvertToStringArray(amountRow);
                                totalWagesPreviousUnionDuesAmount += MBString.Str_Num_Val(amountValues[1]);
                            }
                        }
                    }

                    // Stays 0 when no earlier regular record qualifies, which skips every detail
                    // query below.
                    decimal prevPayrollRecordNumber = 0m;
                    selectFields = "payrec.recnum,payrec.grspay,payrec.taxste";
                    // Pay type 1 records posted before the current one, sorted ascending so the
                    // loop below ends on the highest record number.
                    sqlText = "Select " + selectFields + " from payrec where empnum = " + employeeNumber.ToString() + " and payrec.recnum < " + payrollRecordNumber.ToString() + " and payrec.paytyp = 1 and (payrec.status = 2 or payrec.status = 3) order by payrec.recnum";
                    fieldValues = new string[4];
                    RowData prevRows = MiddleMan.ReadData(transaction, sqlText);
                    List<string> prevList = prevRows.GetFieldData();
                    foreach (string prevRow in prevList)
                    {
                        fieldValues = MBString.ConvertToStringArray(prevRow);
                        // Each qualifying row overwrites the one before it, so the last row wins.
                        // For QC only rows whose taxste is QC qualify: given records 100 and 110
                        // taxed elsewhere and 105 in QC, a QC employee uses 105 and others use
                        // 110. The chosen row is kept even if its gross pay is 0, which then skips
                        // the detail reads below.
                        if (taxState != "QC" || (taxState == "QC" && fieldValues[3] == "QC"))
                        {
                            prevPayrollRecordNumber = MBString.Str_Num_Val(fieldValues[1]);
                            prevPeriodGrosspay = MBString.Str_Num_Val(fieldValues[2]);
                        }
                    }

                    // Detail amounts are read for the chosen record only when both its number and
                    // its gross pay are positive and the list is not empty; otherwise the sum
                    // stays 0.
                    if (prevPayrollRecordNumber > 0m && prevPeriodGrosspay > 0m && tmpNum6.Count > 0)
                    {
                        selectFields = "tmcddd.amount";
                        sqlText = "Select " + selectFields + " from tmcddd where tmcddd.recnum = " + prevPayrollRecordNumber.ToString() + SqlWhereTmpNum6.ToString();
                        fieldValues = new string[2];
                        bool readFlag = true;
                        string readMessage = string.Empty;
                        RowData amountRows = MiddleMan.ReadData(transaction, sqlText, false, out readMessage, string.Empty, readFlag, false);
                        List<string> amountList = amountRows.GetFieldData();
                        foreach (string amountRow in amountList)
                        {
                            fieldValues = MBString.ConvertToStringArray(amountRow);
                            prevWagesRemuneration += MBString.Str_Num_Val(fieldValues[1]);
                        }
                    }

                    // Fills prevWagesUnionDuesAmount from the tmpNum14 entries, whose tax types
                    // differ by province as set above.
                    if (prevPayrollRecordNumber > 0m && prevPeriodGrosspay > 0m && tmpNum14.Count > 0)
                    {
                        selectFields = "tmcddd.amount";
                        sqlText = "Select " + selectFields + " from tmcddd where tmcddd.recnum = " + prevPayrollRecordNumber.ToString() + SqlWhereTmpNum14.ToString();
                        fieldValues = new string[2];
                        bool readFlag = true;
                        string readMessage = string.Empty;
                        RowData amountRows = MiddleMan.ReadData(transaction, sqlText, false, out readMessage, string.Empty, readFlag, false);
                        List<string> amountList = amountRows.GetFieldData();
                        foreach (string amountRow in amountList)
                        {
                            fieldValues = MBString.ConvertToStringArray(amountRow);
                            prevWagesUnionDuesAmount += MBString.Str_Num_Val(fieldValues[1]);
                        }
                    }

                    // These two reads on the earlier regular record run only for QC, where
                    // tmpNum12 and tmpNum13 can hold entries.
                    if (taxState == "QC")
                    {
                        if (prevPayrollRecordNumber > 0m && prevPeriodGrosspay > 0m && tmpNum12.Count > 0)
                        {
                            selectFields = "tmcddd.amount";
                            sqlText = "Select " + selectFields + " from tmcddd where tmcddd.recnum = " + prevPayrollRecordNumber.ToString() + SqlWhereTmpNum12.ToString();
                            fieldValues = new string[2];
                            bool readFlag = true;
                            string readMessage = string.Empty;
                            RowData amountRows = MiddleMan.ReadData(transaction, sqlText, false, out readMessage, string.Empty, readFlag, false);
                            List<string> amountList = amountRows.GetFieldData();
                            foreach (string amountRow in amountList)
                            {
                                fieldValues = MBString.ConvertToStringArray(amountRow);
                                prevWagesTransferredAmount += MBString.Str_Num_Val(fieldValues[1]);
                            }
                        }

                        // Amounts for tmpNum13 entries on the earlier regular record go into
                        // taxEarlierUnionDues, while the same entries on earlier bonus records
                        // went into shareAwardPreviousPeriodAmount.
                        if (prevPayrollRecordNumber > 0m && prevPeriodGrosspay > 0m && tmpNum13.Count > 0)
                        {
                            selectFields = "tmcddd.amount";
                            sqlText = "Select " + selectFields + " from tmcddd where tmcddd.recnum = " + prevPayrollRecordNumber.ToString() + SqlWhereTmpNum13.ToString();
                            fieldValues = new string[2];
                            bool readFlag = true;
                            string readMessage = string.Empty;
                            RowData amountRows = MiddleMan.ReadData(transaction, sqlText, false, out readMessage, string.Empty, readFlag, false);
                            List<string> amountList = amountRows.GetFieldData();
                            foreach (string amountRow in amountList)
                            {
                                fieldValues = MBString.ConvertToStringArray(amountRow);
                                taxEarlierUnionDues += MBString.Str_Num_Val(fieldValues[1]);
                            }
                        }
                    }

                    // Each union dues total is passed through
                    // F5_Canada_Pension_Plan_Additional_Contribution with taxState and then added
                    // to the matching sum. For example, previousPeriodDeductions is
                    // prevWagesRemuneration plus the converted prevWagesUnionDuesAmount. The raw
                    // totals, such as regularUnionDues and bonusDeductionsAmount, are also passed
                    // separately.
                    decimal totalPreviousGrossPay = prevPeriodGrosspay;
                    decimal regWagesForPeriod = subjectWages;
                    decimal totalBonusWages = wages;
                    decimal previousRegularUnionDues = MBTax_Canada.F5_Canada_Pension_Plan_Additional_Contribution(prevWagesUnionDuesAmount, taxState);
                    decimal currentRegularUnionDues = MBTax_Canada.F5_Canada_Pension_Plan_Additional_Contribution(regularUnionDues, taxState);
                    decimal previousConstructionUnionDues = MBTax_Canada.F5_Canada_Pension_Plan_Additional_Contribution(totalWagesPreviousUnionDuesAmount, taxState);
                    decimal previousPeriodDeductions = prevWagesRemuneration + previousRegularUnionDues;
                    decimal currentPeriodDeductions = transferredDeductions + currentRegularUnionDues;
                    decimal bonusPeriodDeductions = bonusDeductionsAmount + previousConstructionUnionDues;
                    // ComputeIncomeTaxesOnBonus returns the federal and provincial tax through
                    // fedTax and provTax. Its arguments are positional, so their order must match
                    // the routine's parameters exactly.
                    MBTax_Canada.ComputeIncomeTaxesOnBonus(numberPayPeriods, totalPreviousGrossPay, previousPeriodDeductions, deductionForPrescribedZone, labourSponsoredFundsFederal, labourSponsoredFundsProvincial, otherDeduction, regWagesForPeriod, currentPeriodDeductions, totalBonusWages, bonusPeriodDeductions, regularUnionDues, medicalEquipment, constructionUnionDues, foodAndLodging, housingInTheNorth, passCredit, employmentRelatedDeductions, provincialTD1Code, publicTransit, transferredDeductions, rpp, bonusDeductionsAmount, shareAwardPreviousPeriodAmount, prevWagesTransferredAmount, taxEarlierUnionDues, volunteerFirefighter, cppWages, eiWages, ytdGrossWages, ytdCPPWages, ytdEIWages, kwebecPppipMaxAssignable, kwebecPppipEmployeeMaximum, taxState, out fedTax, out provTax);
                }
                else
                {
                    // Per-period path: current-period totals, employee credits, the QC amounts and
                    // the CPP and EI wage figures are passed. No earlier payroll records are read
                    // here. The results come back through fedTax and provTax.
                    MBTax_Canada.ComputeIncomeTaxes(numberPayPeriods, subjectWages, transferredDeductions, otherDeduction, alimony, volunteerFfirefighterDeduction, deductionForPrescribedZone, labourSponsoredFundsFederal, labourSponsoredFundsProvincial, additionalTaxWithholding, regularUnionDues, medicalEquipment, constructionUnionDues, foodAndLodging, housingInTheNorth, passCredit, employmentRelatedDeductions, provincialTD1Code, publicTransit, foodLodging, rpp, volunteerFirefighter, quebecUnionDuesExempt, tips, rrsp, quebecAddTaxWithholding, cppWages, eiWages, ytdCPPWages, ytdEIWages, kwebecPppipMaxAssignable, kwebecFtqFondaactionMaxAssignable, kwebecFtqFondaactionEmployeeMaximum, kwebecPppipEmployeeMaximum, taxState, out fedTax, out provTax);
                }
                // Red_Emp is called with the federal entry's record number. The computed tax
                // replaces DedAmt[Clc] only when DedOvr does not mark the entry 'Y' and the call
                // leaves recStatus at -1; otherwise the existing amount stands.
                Red_Emp(transaction, payRecord, QtdDta, payrollRecordNumber, ClcPrp[Clc].RecNum, ref recValue1, ref recValue2, ref recValue3, ref recValue4, ref recValue5, ref recStatus, ref recIndex);
                if (DedOvr[Clc] != "Y" && recStatus == -1)
                {
                    DedAmt[Clc] = fedTax;
                }

                // The provincial amount is written only when a provincial entry was found. The
                // same ref variables are reused, so recStatus here is what the second Red_Emp call
                // leaves.
                if (provincialCalcIndex > 0)
                {
                    Red_Emp(transaction, payRecord, QtdDta, payrollRecordNumber, ClcPrp[provincialCalcIndex].RecNum, ref recValue1, ref recValue2, ref recValue3, ref recValue4, ref recValue5, ref recStatus, ref recIndex);
                    if (DedOvr[provincialCalcIndex] != "Y" && recStatus == -1)
                    {
                        DedAmt[provincialCalcIndex] = provTax;
                    }
                }
                // Stops after the first tax type 5 entry, so any later ones are not computed.
                break;
            }
        }
    }
}
