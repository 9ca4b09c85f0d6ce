/*
 * Loads the company's payroll calculation definitions into the QueryManager's shared lists for
 * form reporting, and assembles ROE records for single employees. GetPayrollCalcs is the main
 * path. It replaces every adds and deducts list with a new empty one and reads the payded rows,
 * from the snapshot table for a past reporting year or else from the live table. It turns each
 * kept row into a PayCalc and assigns its Bratalin tax type and state by reporting country through
 * GetBratalinTaxType and SetPayrollCalcPropertiesForLocalTaxes. For W-2 runs it may leave a calc
 * out of PayrollCalcs and log it. Finally it passes each calc to BuildTaxableAddsLists and two
 * further builders, which append to the lists created at the start, so GetPayrollCalcs has to run
 * before those lists are read, and each run starts them over.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using NorveTor.SQL;
using Sage.Settings;
using ZalriRix.IxteDex;
using ZalriRix.IxteDex.Assemblers;
using ZalriRix.BusinessLogic;
using ZalriRix.DataAccess;
using ZalriRix.DateUtilities;
using ZalriRix.NumberUtilities;
using ZalriRix.PathUtilities;
using ZalriRix.StringUtilities;

namespace ZalriRix.ZenteRio
{
    public partial class QueryManager
    {
        /// <summary>
        /// Create a record for ROE Dialect
        /// </summary>
        /// <param name="connection"></param>
        /// <param name="employee"></param>
        /// <param name="payPeriodType"></param>
        /// <param name="firstDayWorked"></param>
        /// <param name="finalPayPeriodEnding"></param>
        /// <param name="totalHours"></param>
        /// <param name="totalEarnings"></param>
        /// <param name="payPeriodEarnings"></param>
        /// <returns></returns>
        private ROEMap CreateROERecord(Connection connection, decimal employee, int payPeriodType, string firstDayWorked,
                string finalPayPeriodEnding, decimal totalHours, decimal totalEarnings,
                Dictionary<int,decimal> payPeriodEarnings)
        {
            var roeRecord = new ROEMap();

            var payPeriodCode = string.Empty;

            // Only types 1 to 4 get a code. Any other value, including the 5 to 7 that
            // NumberOfPayrollPeriodsPerYear knows, leaves PayPeriodType empty.
            if (payPeriodType == 1)
                payPeriodCode = "W"; // Weekly
            if (payPeriodType == 2)
                payPeriodCode = "B"; // Biweekly
            if (payPeriodType == 3)
                payPeriodCode = "S"; // Semimonthly
            if (payPeriodType == 4)
                payPeriodCode = "M"; // Monthly

            // Two lookups: the employ row whose recnum is the employee number gives its paypst
            // value, and the paypst row with that recnum gives the pstnme text written as the
            // Occupation.
            var directDepositID = MiddleMan.GetField(connection, "employ", "paypst", employee.ToString(), "recnum");
            var directDepositIDName = MiddleMan.GetField(connection, "paypst", "pstnme", directDepositID, "recnum");

            // TryGetValue overwrites this with 0 whenever a period key is missing, so one period's
            // amount never carries over into the next.
            decimal amountValue;
            amountValue = 0m;

            // decimal.ToString keeps the value's scale, so 1042m is stored as 1042 but 1042.0m as
            // 1042.0.
            roeRecord.SetData(eROE.PayrollReferenceNumber, employee.ToString());
            roeRecord.SetData(eROE.PayPeriodType, payPeriodCode);
            roeRecord.SetData(eROE.FirstDayWorked, MBDate.SwapCanadianFormat(firstDayWorked));
            roeRecord.SetData(eROE.FinalPayPeriodEndingDate, MBDate.SwapCanadianFormat(finalPayPeriodEnding));
            roeRecord.SetData(eROE.Occupation, directDepositIDName);

            // With no pay period earnings, the record keeps only the fields set above: total
            // hours, total earnings and all 53 period fields are never written.
            if (payPeriodEarnings.Count > 0)
            {
                // Hours use decimal.ToString with the current culture and no fixed scale, so
                // 80.50m stays 80.50, while the earnings go through FormatDecimalValue.
                roeRecord.SetData(eROE.TotalInsurableHours, totalHours.ToString());
                roeRecord.SetData(eROE.TotalInsurableEarnings, FormatDecimalValue(totalEarnings));

                // missing pay periods are reported as zero
                payPeriodEarnings.TryGetValue(1, out amountValue);
                // Only keys 1 to 53 are read, so any other key in payPeriodEarnings is ignored.
                // For example, {1: 500.00, 3: 250.00} fills periods 1 and 3 with those amounts and
                // every other period with zero.
                roeRecord.SetData(eROE.PayPeriod1_InsurableEarnings, FormatDecimalValue(amountValue));
                payPeriodEarnings.TryGetValue(2, out amountValue);
                roeRecord.SetData(eROE.PayPeriod2_InsurableEarnings, FormatDecimalValue(amountValue));
                payPeriodEarnings.TryGetValue(3, out amountValue);
                roeRecord.SetData(eROE.PayPeriod3_InsurableEarnings, FormatDecimalValue(amountValue));
                payPeriodEarnings.TryGetValue(4, out amountValue);
                roeRecord.SetData(eROE.PayPeriod4_InsurableEarnings, FormatDecimalValue(amountValue));
                payPeriodEarnings.TryGetValue(5, out amountValue);
                roeRecord.SetData(eROE.PayPeriod5_InsurableEarnings, FormatDecimalValue(amountValue));
                payPeriodEarnings.TryGetValue(6, out amountValue);
                roeRecord.SetData(eROE.PayPeriod6_InsurableEarnings, FormatDecimalValue(amountValue));
                payPeriodEarnings.TryGetValue(7, out amountValue);
                roeRecord.SetData(eROE.PayPeriod7_InsurableEarnings, FormatDecimalValue(amountValue));
                payPeriodEarnings.TryGetValue(8, out amountValue);
                roeRecord.SetData(eROE.PayPeriod8_InsurableEarnings, FormatDecimalValue(amountValue));
                payPeriodEarnings.TryGetValue(9, out amountValue);
                roeRecord.SetData(eROE.PayPeriod9_InsurableEarnings, FormatDecimalValue(amountValue));
                payPeriodEarnings.TryGetValue(10, out amountValue);
                roeRecord.SetData(eROE.PayPeriod10_InsurableEarnings, FormatDecimalValue(amountValue));
                payPeriodEarnings.TryGetValue(11, out amountValue);
                roeRecord.SetData(eROE.PayPeriod11_InsurableEarnings, FormatDecimalValue(amountValue));
                payPeriodEarnings.TryGetValue(12, out amountValue);
                roeRecord.SetData(eROE.PayPeriod12_InsurableEarnings, FormatDecimalValue(amountValue));
                payPeriodEarnings.TryGetValue(13, out amountValue);
                roeRecord.SetData(eROE.PayPeriod13_InsurableEarnings, FormatDecimalValue(amountValue));
                payPeriodEarnings.TryGetValue(14, out amountValue);
                roeRecord.SetData(eROE.PayPeriod14_InsurableEarnings, FormatDecimalValue(amountValue));
                payPeriodEarnings.TryGetValue(15, out amountValue);
                roeRecord.SetData(eROE.PayPeriod15_InsurableEarnings, FormatDecimalValue(amountValue));
                payPeriodEarnings.TryGetValue(16, out amountValue);
                roeRecord.SetData(eROE.PayPeriod16_InsurableEarnings, FormatDecimalValue(amountValue));
                payPeriodEarnings.TryGetValue(17, out amountValue);
                roeRecord.SetData(eROE.PayPeriod17_InsurableEarnings, FormatDecimalValue(amountValue));
                payPeriodEarnings.TryGetValue(18, out amountValue);
                roeRecord.SetData(eROE.PayPeriod18_InsurableEarnings, FormatDecimalValue(amountValue));
                payPeriodEarnings.TryGetValue(19, out amountValue);
                roeRecord.SetData(eROE.PayPeriod19_InsurableEarnings, FormatDecimalValue(amountValue));
                payPeriodEarnings.TryGetValue(20, out amountValue);
                roeRecord.SetData(eROE.PayPeriod20_InsurableEarnings, FormatDecimalValue(amountValue));
                payPeriodEarnings.TryGetValue(21, out amountValue);
                roeRecord.SetData(eROE.PayPeriod21_InsurableEarnings, FormatDecimalValue(amountValue));
                payPeriodEarnings.TryGetValue(22, out amountValue);
                roeRecord.SetData(eROE.PayPeriod22_InsurableEarnings, FormatDecimalValue(amountValue));
                payPeriodEarnings.TryGetValue(23, out amountValue);
                roeRecord.SetData(eROE.PayPeriod23_InsurableEarnings, FormatDecimalValue(amountValue));
                payPeriodEarnings.TryGetValue(24, out amountValue);
                roeRecord.SetData(eROE.PayPeriod24_InsurableEarnings, FormatDecimalValue(amountValue));
                payPeriodEarnings.TryGetValue(25, out amountValue);
                roeRecord.SetData(eROE.PayPeriod25_InsurableEarnings, FormatDecimalValue(amountValue));
                payPeriodEarnings.TryGetValue(26, out amountValue);
                roeRecord.SetData(eROE.PayPeriod26_InsurableEarnings, FormatDecimalValue(amountValue));
                payPeriodEarnings.TryGetValue(27, out amountValue);
                roeRecord.SetData(eROE.PayPeriod27_InsurableEarnings, FormatDecimalValue(amountValue));
                payPeriodEarnings.TryGetValue(28, out amountValue);
                roeRecord.SetData(eROE.PayPeriod28_InsurableEarnings, FormatDecimalValue(amountValue));
                payPeriodEarnings.TryGetValue(29, out amountValue);
                roeRecord.SetData(eROE.PayPeriod29_InsurableEarnings, FormatDecimalValue(amountValue));
                payPeriodEarnings.TryGetValue(30, out amountValue);
                roeRecord.SetData(eROE.PayPeriod30_InsurableEarnings, FormatDecimalValue(amountValue));
                payPeriodEarnings.TryGetValue(31, out amountValue);
                roeRecord.SetData(eROE.PayPeriod31_InsurableEarnings, FormatDecimalValue(amountValue));
                payPeriodEarnings.TryGetValue(32, out amountValue);
                roeRecord.SetData(eROE.PayPeriod32_InsurableEarnings, FormatDecimalValue(amountValue));
                payPeriodEarnings.TryGetValue(33, out amountValue);
                roeRecord.SetData(eROE.PayPeriod33_InsurableEarnings, FormatDecimalValue(amountValue));
                payPeriodEarnings.TryGetValue(34, out amountValue);
                roeRecord.SetData(eROE.PayPeriod34_InsurableEarnings, FormatDecimalValue(amountValue));
                payPeriodEarnings.TryGetValue(35, out amountValue);
                roeRecord.SetData(eROE.PayPeriod35_InsurableEarnings, FormatDecimalValue(amountValue));
                payPeriodEarnings.TryGetValue(36, out amountValue);
                roeRecord.SetData(eROE.PayPeriod36_InsurableEarnings, FormatDecimalValue(amountValue));
                payPeriodEarnings.TryGetValue(37, out amountValue);
                roeRecord.SetData(eROE.PayPeriod37_InsurableEarnings, FormatDecimalValue(amountValue));
                payPeriodEarnings.TryGetValue(38, out amountValue);
                roeRecord.SetData(eROE.PayPeriod38_InsurableEarnings, FormatDecimalValue(amountValue));
                payPeriodEarnings.TryGetValue(39, out amountValue);
                roeRecord.SetData(eROE.PayPeriod39_InsurableEarnings, FormatDecimalValue(amountValue));
                payPeriodEarnings.TryGetValue(40, out amountValue);
                roeRecord.SetData(eROE.PayPeriod40_InsurableEarnings, FormatDecimalValue(amountValue));
                payPeriodEarnings.TryGetValue(41, out amountValue);
                roeRecord.SetData(eROE.PayPeriod41_InsurableEarnings, FormatDecimalValue(amountValue));
                payPeriodEarnings.TryGetValue(42, out amountValue);
                roeRecord.SetData(eROE.PayPeriod42_InsurableEarnings, FormatDecimalValue(amountValue));
                payPeriodEarnings.TryGetValue(43, out amountValue);
                roeRecord.SetData(eROE.PayPeriod43_InsurableEarnings, FormatDecimalValue(amountValue));
                payPeriodEarnings.TryGetValue(44, out amountValue);
                roeRecord.SetData(eROE.PayPeriod44_InsurableEarnings, FormatDecimalValue(amountValue));
                payPeriodEarnings.TryGetValue(45, out amountValue);
                roeRecord.SetData(eROE.PayPeriod45_InsurableEarnings, FormatDecimalValue(amountValue));
                payPeriodEarnings.TryGetValue(46, out amountValue);
                roeRecord.SetData(eROE.PayPeriod46_InsurableEarnings, FormatDecimalValue(amountValue));
                payPeriodEarnings.TryGetValue(47, out amountValue);
                roeRecord.SetData(eROE.PayPeriod47_InsurableEarnings, FormatDecimalValue(amountValue));
                payPeriodEarnings.TryGetValue(48, out amountValue);
                roeRecord.SetData(eROE.PayPeriod48_InsurableEarnings, FormatDecimalValue(amountValue));
                payPeriodEarnings.TryGetValue(49, out amountValue);
                roeRecord.SetData(eROE.PayPeriod49_InsurableEarnings, FormatDecimalValue(amountValue));
                payPeriodEarnings.TryGetValue(50, out amountValue);
                roeRecord.SetData(eROE.PayPeriod50_InsurableEarnings, FormatDecimalValue(amountValue));
                payPeriodEarnings.TryGetValue(51, out amountValue);
                roeRecord.SetData(eROE.PayPeriod51_InsurableEarnings, FormatDecimalValue(amountValue));
                payPeriodEarnings.TryGetValue(52, out amountValue);
                roeRecord.SetData(eROE.PayPeriod52_InsurableEarnings, FormatDecimalValue(amountValue));
                payPeriodEarnings.TryGetValue(53, out amountValue);
                roeRecord.SetData(eROE.PayPeriod53_InsurableEarnings, FormatDecimalValue(amountValue));
            }
            return roeRecord;
        }

        /// <summary>
        /// Determine the number of pay periods per year for each of the
        ///  pay period types
        /// </summary>
        /// <param name="mbPayPeriod"></param>
        /// <returns></returns>
        private decimal NumberOfPayrollPeriodsPerYear(decimal mbPayPeriod)
        {
            decimal numberOfPeriods;
            numberOfPeriods = decimal.Zero;

            // The cast drops any fraction, so 3.7 becomes 3 and returns 24. Codes outside 1 to 7,
            // such as 0 or 8, keep the initial zero, so the result can be zero.
            switch ((int) mbPayPeriod)
            {
                case 1:
                    numberOfPeriods = new decimal(52); // weekly
                    break;

                case 2:
                    numberOfPeriods = new decimal(26); // biweekly
                    break;

                case 3:
                    numberOfPeriods = new decimal(24); // semimonthly
                    break;

                case 4:
                    numberOfPeriods = new decimal(12); // monthly
                    break;

                case 5:
                    numberOfPeriods = new decimal(4); // quarterly
                    break;

                case 6:
                    numberOfPeriods = new decimal(2); // semiannually
                    break;

                case 7:
                    numberOfPeriods = decimal.One; // annually
                    break;
            }
            return numberOfPeriods;
        }

        /// <summary>
        /// Rebuilds PayrollCalcs and the adds and deducts lists from the payded table. For a W-2
        /// run it can throw InvalidW2Box12CodeException, which leaves the lists holding only the
        /// rows handled before the failing one.
        /// </summary>
        private void GetPayrollCalcs(Connection connection)
        {
            // Each list is replaced, not cleared. A second run starts empty, and any reference
            // taken to an earlier list keeps the earlier contents.
            PayrollCalcs = new List<PayCalc>();

            AddsForSocialWage = new List<int>();
            DeductsForSocialWage = new List<int>();

            AddsForMedicareWage = new List<int>();
            DeductsForMedicareWage = new List<int>();

            AddsForFederalWage = new List<int>();
            DeductsForFederalWage = new List<int>();

            AddsForFutaWage = new List<int>();
            DeductsForFutaWage = new List<int>();

            AddsForStateWage = new List<int>();
            DeductsForStateWage = new List<int>();

            AddsForSuiWage = new List<int>();
            DeductsForSuiWage = new List<int>();

            AddsForSdiWage = new List<int>();
            DeductsForSdiWage = new List<int>();

            AddsForLocalWage = new List<int>();
            DeductsForLocalWage = new List<int>();

            AddsForCanadaCPPWage = new List<int>();
            DeductsForCanadaCPPWage = new List<int>();

            AddsForCanadaEIWage = new List<int>();
            DeductsForCanadaEIWage = new List<int>();

            AddsForCanadaFederalWage = new List<int>();
            DeductsForCanadaFederalWage = new List<int>();

            AddsForCanadaQPPWage = new List<int>();
            DeductsForCanadaQPPWage = new List<int>();

            AddsForCanadaPPIPWage = new List<int>();
            DeductsForCanadaPPIPWage = new List<int>();

            AllAdds = new List<int>();
            AllDeducts = new List<int>();

            AddsExcludedFromEarnings = new List<int>();

            // Log file listing the payroll calcs that are skipped for W-2s
            StreamWriter sw = null;
            // Two independent application settings; each switches on its own set of exclusion
            // rules below, and both may be on at once.
            bool skipCustomerCalcs = Application.IsSet("SkipPayrollCalcsForW2s_ForRenbeMex");
            bool skipCalcs = Application.IsSet("SkipPayrollCalcsForW2s");
            // The log is opened only for W-2 runs with at least one setting on. In every other
            // case sw stays null and nothing is logged.
            if (this.IsFormW2 && (skipCustomerCalcs | skipCalcs))
            {
                string fileName = System.IO.Path.Combine(PathHelper.CompanyDataFolderUNC, "SkippedPayrollCalcsForW2s.log");
                // append is false, so each run overwrites the log left by the previous run.
                sw = new StreamWriter(fileName, false);
                sw.WriteLine("CALC#" + "\t" + "DESCRIPTION" + "\t\t\t\t\t\t" + "TAX TYPE" + "\t" + "CALC TYPE");
                sw.WriteLine("-----" + "\t" + "-----------" + "\t\t\t\t\t\t" + "--------" + "\t" + "---------");
            }
            // The finally block closes the log even when the W-2 box 12 check throws part way
            // through the rows.
            try
            {

            string payrollCalcName;
            payrollCalcName = string.Empty;
            string whereClause;
            whereClause = string.Empty;
            // Starts empty, so the live-table read below runs whenever the snapshot branch is
            // skipped.
            DataAccess.RowData recordset = new DataAccess.RowData();

            string strFields;
            // The column order fixes the array indexes read below. The converted rows are read
            // from index 1, so recnum is [1], clcnme [2], taxtyp [13], clctyp [14], uninum [18],
            // w2_box [37], bratalin [42] and auftyp [44]. Adding, removing or reordering a column
            // shifts every index after it.
            strFields = "payded.recnum,payded.clcnme,payded.dftrte,payded.dftmax,payded.dbtact,payded.dbtshp,payded.dbtovh,payded.dbtadm,";
            strFields += "payded.crdact,payded.crdsub,";
            strFields += "payded.taxste,payded.taxloc,payded.taxtyp,payded.clctyp,payded.clcmth,payded.bsdded,payded.maxtyp,payded.uninum,payded.bnftyp,payded.ssctax,";
            strFields += "payded.medcre,payded.fedtax,payded.ftatax,payded.stetax,payded.steunp,payded.stedsb,payded.wkrcmp,payded.libins,payded.loctax,payded.benovr,";
            strFields += "payded.dspchk,payded.empsub,payded.exmdol,payded.addexm,payded.dftact,";
            strFields += "payded.dspinc,payded.w2_box,payded.w2_cde,payded.t4_box,payded.t4skip,";
            strFields += "payded.shrtyp,payded.bratalin,payded.ntetxt,payded.auftyp";

            int payrollYear;
            payrollYear = (int)MBString.Str_Num_Val(MiddleMan.GetField(connection, "dbprps", "pryear", "", ""));
            // Snapshot rows are read only when the reporting year is earlier than pryear. With
            // pryear Y, a report for Y-1 reads [dbo_SnapShot].[payded] filtered to payrollyear
            // Y-1, while a report for Y uses the live table.
            if (payrollYear > 0 && _reportingYear < payrollYear)
            {
                // The only value spliced into this SQL text is the numeric reporting year.
                whereClause = "SELECT " + strFields + " FROM [dbo_SnapShot].[payded] " + 
                    "WHERE [payrollyear] = " + _reportingYear.ToString() + " ORDER BY [payded].[recnum]";
                recordset = DataAccess.MiddleMan_Extensions.ReadData_FromSnapShot(connection, whereClause, strFields);
            }

            // Falls back to the live PayDed table whenever the recordset holds no rows, which also
            // covers a past year that has no snapshot rows.
            if (recordset.Count() < 1)
            {
                whereClause = "Select " + strFields + " From PayDed Order By payded.recnum";
                // ReadData's out parameter replaces strFields with the field list it reports, and
                // the count below is taken from that list.
                recordset = DataAccess.MiddleMan_Extensions.ReadData(connection, whereClause, false, out strFields, false, false);
            }

            List<string> payCalcRecords = recordset.GetFieldData();
            int fieldCount;
            // Commas plus one: the 43 commas in the list above give 44 fields. The array is one
            // longer because its entries start at index 1.
            fieldCount = MBString.Str_Ins_Cnt(strFields, ",") + 1; // count of table fields

            string[] payCalcFields;
            payCalcFields = new string[fieldCount + 1]; // fields array + 1

            // One PayCalc is reused for every row and its properties are set again per row.
            // WageMax and BratalinAccountNumber are reset first because some paths never assign
            // them and would otherwise keep the previous row's values.
            PayCalc payrollCalcRec = new PayCalc();

            foreach (string payCalcRec in payCalcRecords)
            {
                payCalcFields = MBString.ConvertToStringArray(payCalcRec);
                int payrollCalcNumber = (int)MBString.Str_Num_Val(payCalcFields[1]);
                int payrollCalcTaxType = (int)MBString.Str_Num_Val(payCalcFields[13]);
                // && binds tighter than ||, so tax types 1 to 6 are always kept, and
                // Payroll.IsPayrollCalcUsed is called only for the other types. Rows that fail
                // both tests are skipped entirely and reach no list.
                if (payrollCalcTaxType >= 1 && payrollCalcTaxType <= 6 || // must be a tax
                    Payroll.IsPayrollCalcUsed(connection, payrollCalcNumber))   // otherwise included in an employee record
                {
                    payrollCalcRec.WageMax = decimal.Zero;
                    payrollCalcRec.BratalinAccountNumber = 0;
                    payrollCalcRec.RecNum = payrollCalcNumber;
                    payrollCalcRec.CalcName = payCalcFields[2];
                    payrollCalcRec.CalcRate = MBString.Str_Num_Val(payCalcFields[3]);
                    payrollCalcRec.TaxType = payrollCalcTaxType;
                    payrollCalcRec.CalcType = (int) MBString.Str_Num_Val(payCalcFields[14]);
                    payrollCalcRec.TaxState = payCalcFields[11];
                    payrollCalcRec.TaxLocality = (int) MBString.Str_Num_Val(payCalcFields[12]);
                    // Convert.ToBoolean(int) yields true for any non-zero flag, such as 1 or -1.
                    payrollCalcRec.SubjectToSocial = Convert.ToBoolean((int) MBString.Str_Num_Val(payCalcFields[20]));
                    payrollCalcRec.SubjectToMedicare = Convert.ToBoolean((int) MBString.Str_Num_Val(payCalcFields[21]));
                    payrollCalcRec.SubjectToFedTax = Convert.ToBoolean((int) MBString.Str_Num_Val(payCalcFields[22]));
                    payrollCalcRec.SubjectToFuta = Convert.ToBoolean((int) MBString.Str_Num_Val(payCalcFields[23]));
                    payrollCalcRec.SubjectToStateTax = Convert.ToBoolean((int) MBString.Str_Num_Val(payCalcFields[24]));
                    payrollCalcRec.SubjectToSui = Convert.ToBoolean((int) MBString.Str_Num_Val(payCalcFields[25]));
                    payrollCalcRec.SubjectToSdi = Convert.ToBoolean((int) MBString.Str_Num_Val(payCalcFields[26]));
                    payrollCalcRec.SubjectToLocalTax = Convert.ToBoolean((int) MBString.Str_Num_Val(payCalcFields[29]));

                    payrollCalcRec.W2Box = (int)MBString.Str_Num_Val(payCalcFields[37]);
                    payrollCalcRec.W2BoxCode = payCalcFields[38];

                    payrollCalcRec.T4Box = (int)MBString.Str_Num_Val(payCalcFields[39]);
                    payrollCalcRec.ExcludeFromT4 = Convert.ToBoolean((int)MBString.Str_Num_Val(payCalcFields[40]));

                    payrollCalcRec.QuebecShareType = (int)MBString.Str_Num_Val(payCalcFields[41]);

                    payrollCalcRec.BratalinTaxType = (int)MBString.Str_Num_Val(payCalcFields[42]);
                    // The row's auftyp survives only when no pimcde lookup below replaces it.
                    payrollCalcRec.BratalinAufType = payCalcFields[44];
                    
                    decimal payrollCalcMaxType = MBString.Str_Num_Val(payCalcFields[17]);
                    // For max type 8, the stored maximum is divided by the rate taken as a
                    // fraction: dftrte 5 and dftmax 100 give 100 / 0.05 = 2000.00. A zero or
                    // negative rate or maximum leaves WageMax at the zero set above.
                    if (payrollCalcMaxType == new decimal(8))
                    {
                        decimal calcRate = MBString.Str_Num_Val(payCalcFields[3])/100;
                        decimal dftmax = MBString.Str_Num_Val(payCalcFields[4]);
                        if (calcRate > decimal.Zero && dftmax > decimal.Zero)
                        {
                            payrollCalcRec.WageMax = MBNumber.Rnd_Num((dftmax/calcRate), 2);
                        }
                    }
                    else
                    {
                        // Every other max type takes dftmax as the wage maximum unchanged.
                        payrollCalcRec.WageMax = MBString.Str_Num_Val(payCalcFields[4]);
                    }

                    // Bratalin tax type and SUI/AUF type mapping
                    if (payrollCalcRec.BratalinTaxType > 0)
                    {
                        // A positive bratalin value on the row is kept as it stands. In a US run
                        // only a local tax (type 13) is then changed, taking TaxState from the
                        // inctax field of its loctax record.
                        if (this.ReportingCountry == QueryManager.Country.UnitedStates &&
                            payrollCalcRec.TaxType == 13)
                        {
                            payrollCalcRec.TaxState = MiddleMan.GetField(connection, "loctax", "inctax",
                                                   payrollCalcRec.TaxLocality.ToString(), "recnum");
                        }
                    }
                    else if (this.ReportingCountry == QueryManager.Country.UnitedStates)
                    {
                        // The state lookup needs a two-character TaxState. Any other length skips
                        // it and leaves the row's own bratalin value, which is zero or less on
                        // this branch.
                        if (payrollCalcRec.TaxState.Length == 2)
                        {
                            string _WhereClause = string.Empty;
                            // Single quotes are doubled so the state text stays inside its SQL
                            // string literal.
                            string taxState = payrollCalcRec.TaxState.Replace("'", "''");
                            // Tax types 7, 8, 9, 20 and 21 match pimcde on state and tax type.
                            // Type 10 also matches on sdipyr, chosen by CalcType 1 or 3. Any other
                            // type or calc type leaves the clause empty, and no lookup is made.
                            switch (payrollCalcRec.TaxType)
                            {
                            case 7:
                            case 8:
                            case 9:
                            case 20:  //State Disability (Employee)
                            case 21:  //State Disability (Employer)
                                _WhereClause = "Where taxste = '" + taxState + " ' and taxtyp = " + payrollCalcRec.TaxType;
                                break;
  
                            case 10:  //State Payroll Tax
                                if (payrollCalcRec.CalcType == 1)
                                   _WhereClause =
                                       "Where taxste = '" + taxState + " ' and taxtyp = 10 and sdipyr = 'Employee '";
                                else if (payrollCalcRec.CalcType == 3)
                                   _WhereClause =
                                       "Where taxste = '" + taxState + " ' and taxtyp = 10 and sdipyr = 'Company '";
                                break;
                            } // END switch (payrollCalcRec.TaxType)
                            
                            if (_WhereClause.Length > 0)
                            {
                                int aTaxType;
                                string aufType;
                                // GetBratalinTaxType returns 0 and an empty string when pimcde has
                                // no match, so this also clears the auftyp read from the row.
                                this.GetBratalinTaxType(connection, _WhereClause, out aTaxType, out aufType);
                                payrollCalcRec.BratalinTaxType = aTaxType;
                                payrollCalcRec.BratalinAufType = aufType;
                            }
                        }

                        // These W-2 steps run after the state lookup, so a box 12 or box 14 result
                        // replaces whatever that lookup assigned.
                        if (IsFormW2)
                        {
                            if (payrollCalcRec.W2Box == 12)
                            {
                                // The code is upper-cased and quote-escaped before it is matched
                                // against pimcde.w2code, so lower-case entries still match.
                                string _WhereClause = "Where w2_box = 12 and w2code = '" + payrollCalcRec.W2BoxCode.ToUpper().Replace("'", "''") + " '";

                                int aTaxType;
                                string aufType;
                                this.GetBratalinTaxType(connection, _WhereClause, out aTaxType, out aufType);
                                payrollCalcRec.BratalinTaxType = aTaxType;
                                payrollCalcRec.BratalinAufType = aufType;


                                // A matched code sets TaxState to FE. A box 12 code with no pimcde
                                // match stops the whole load with InvalidW2Box12CodeException,
                                // which names the record to correct.
                                if (payrollCalcRec.BratalinTaxType > 0)
                                {
                                    payrollCalcRec.TaxState = "FE";
                                }
                                else
                                {
                                    throw new InvalidW2Box12CodeException("Unable to continue." +
                                                                          " The W-2 box 12 code entered on payroll calculation record " + payrollCalcRec.RecNum.ToString() + " is not valid." +
                                                                          " Please open menu 5-3-1 Payroll Calculations, recall record " + payrollCalcRec.RecNum + " and either enter a valid code for W-2 box 12, or remove the W-2 Box and W-2 Code information.");
                                }
                            }

                            // W-2 box 14 is reported as federal income tax withholding
                            if (payrollCalcRec.W2Box == 14)
                            {
                                payrollCalcRec.BratalinTaxType = 3401;
                                payrollCalcRec.TaxState = "FE";
                            }
                        }

                        // Runs last in the US branch, so for local taxes (type 13) the locality's
                        // tax type and state replace anything set above, including the box 14
                        // values.
                        if (payrollCalcRec.TaxType == 13)
                        {
                            SetPayrollCalcPropertiesForLocalTaxes(connection, ref payrollCalcRec);
                        }
                    }
                    else if (this.ReportingCountry == QueryManager.Country.Canada )
                    {
                        // Set PayCalc.BratalinTaxType

                        switch (payrollCalcRec.TaxType)
                        {
                            // Canadian tax types map to fixed Bratalin codes. Each listed case
                            // overwrites the row's own value, which is zero or less on this
                            // branch.
                            case 1:
                                payrollCalcRec.BratalinTaxType = 4012;
                                break;

                            case 2:
                                payrollCalcRec.BratalinTaxType = 4014;
                                break;

                            case 3:
                                payrollCalcRec.BratalinTaxType = 4057;
                                break;

                            case 4:
                                payrollCalcRec.BratalinTaxType = 4056;
                                break;

                            case 8:
                                payrollCalcRec.BratalinTaxType = 4013;
                                break;

                            case 12:
                                payrollCalcRec.BratalinTaxType = 4020;
                                break;

                            case 17:
                                payrollCalcRec.BratalinTaxType = 4018;
                                break;

                            case 18:
                                payrollCalcRec.BratalinTaxType = 4017;
                                break;

                            case 19:
                                payrollCalcRec.BratalinTaxType = 4015;
                                break;

                            case 20:
                                payrollCalcRec.BratalinTaxType = 4139;
                                break;
                        
                            case 21:
                                payrollCalcRec.BratalinTaxType = 4140;
                                break;
                        
                            case 22:
                                payrollCalcRec.BratalinTaxType = 4141;
                                break;

                            // Other types look up pimcde by T4 box for country CA. With no T4 box
                            // the row's own value stays; a lookup with no match sets 0 and an
                            // empty auftyp.
                            default:
                                // Get Bratalin Tax Type and SUI/AUF code from the T4 box
                                if (payrollCalcRec.T4Box > 0)
                                {
                                    string _WhereClause = "Where contry = 'CA ' and t4_box = " + payrollCalcRec.T4Box.ToString();

                                    int aTaxType;
                                    string aufType;
                                    this.GetBratalinTaxType(connection, _WhereClause, out aTaxType, out aufType);
                                    payrollCalcRec.BratalinTaxType = aTaxType;
                                    payrollCalcRec.BratalinAufType = aufType;
                                }

                                break;
                        } // End Switch

                        // Get Account Number for Workman's Compensation
                        if (payrollCalcRec.BratalinTaxType == 4015 || payrollCalcRec.BratalinTaxType == 4019 )
                        {
                            // uninum (index 18) selects the payuni record whose rppact becomes the
                            // account number. 4019 can only come from the T4 box lookup, since no
                            // case above sets it.
                            int payUni = (int)MBString.Str_Num_Val(payCalcFields[18]);
                            if (payUni > 0)
                            {
                               payrollCalcRec.BratalinAccountNumber =(int) MBString.Str_Num_Val(MiddleMan.GetField(connection,
                              "payuni", "rppact", payUni.ToString(), "recnum"));
                            }
                        }
                    }

                    // Exclusion applies only to W-2 runs. The two settings add their own rules,
                    // and once any rule sets exclude it stays set.
                    bool exclude = false;

                    if (IsFormW2 && skipCustomerCalcs)
                    {
                        // With the customer setting, tax types 9 and 11 are left out whatever
                        // their other values.
                        if (payrollCalcRec.TaxType == 9)
                        {
                            exclude = true;
                        }

                        if (payrollCalcRec.TaxType == 11)
                        {
                            exclude = true;
                        }

                        if (payrollCalcRec.TaxType == 0)
                        {
                            // Tests only that the uninum text is non-empty, not its numeric value;
                            // the calc must also have no W-2 box.
                            if (payCalcFields[18].Length > 0)
                                if (payrollCalcRec.W2Box == 0)
                                {
                                    if (payrollCalcRec.CalcType == 3) // Employer
                                    {
                                        exclude = true;
                                    }
                                    else if (payrollCalcRec.CalcType == 1)
                                    {
                                        // An employee calc (CalcType 1) is left out only when it
                                        // is subject to all eight taxes; one missing flag keeps
                                        // it.
                                        if (payrollCalcRec.SubjectToSocial == true
                                            && payrollCalcRec.SubjectToMedicare == true
                                            && payrollCalcRec.SubjectToFedTax == true
                                            && payrollCalcRec.SubjectToFuta == true
                                            && payrollCalcRec.SubjectToStateTax == true
                                            && payrollCalcRec.SubjectToSui == true
                                            && payrollCalcRec.SubjectToSdi == true
                                            && payrollCalcRec.SubjectToLocalTax == true)
                                        {
                                            exclude = true;
                                        }
                                    }
                                }
                        }
                    }

                    // The general rules apply only to calcs without a W-2 box. Types 9, 12 and 14
                    // always go, and types 11 and 10 only as employer calcs. Type 0 goes when it
                    // is an employer calc subject to no tax, or an employee calc subject to every
                    // tax.
                    if (this.IsFormW2 && skipCalcs)
                        if (payrollCalcRec.W2Box == 0)
                        {
                            if (payrollCalcRec.TaxType == 11 && payrollCalcRec.CalcType == 3) // FICA
                            { exclude = true; }
                            if (payrollCalcRec.TaxType == 9 || payrollCalcRec.TaxType == 12 || payrollCalcRec.TaxType == 14)
                            { exclude = true; }
                            if (payrollCalcRec.TaxType == 10 && payrollCalcRec.CalcType == 3) // State Tax ER
                            { exclude = true; }
                            if (payrollCalcRec.TaxType == 0)
                            {
                                if (payrollCalcRec.CalcType == 3) // Employer
                                {
                                    if (payrollCalcRec.SubjectToSocial == false
                                        && payrollCalcRec.SubjectToMedicare == false
                                        && payrollCalcRec.SubjectToFedTax == false
                                        && payrollCalcRec.SubjectToFuta == false
                                        && payrollCalcRec.SubjectToStateTax == false
                                        && payrollCalcRec.SubjectToSui == false
                                        && payrollCalcRec.SubjectToSdi == false
                                        && payrollCalcRec.SubjectToLocalTax == false)
                                    { exclude = true; }
                                }
                                else if (payrollCalcRec.CalcType == 1)
                                {
                                    if  (payrollCalcRec.SubjectToSocial == true
                                        && payrollCalcRec.SubjectToMedicare == true
                                        && payrollCalcRec.SubjectToFedTax == true
                                        && payrollCalcRec.SubjectToFuta == true
                                        && payrollCalcRec.SubjectToStateTax == true
                                        && payrollCalcRec.SubjectToSui == true
                                        && payrollCalcRec.SubjectToSdi == true
                                        && payrollCalcRec.SubjectToLocalTax == true)
                                    { exclude = true; }
                                }
                            }
                        }

                    // Exclusion only keeps the calc out of PayrollCalcs and writes it to the log;
                    // the calc still reaches the list builders below.
                    if (!exclude)
                    {
                        PayrollCalcs.Add(payrollCalcRec);
                    }
                    else
                    {
                        if (sw != null)
                        {
                            // Row layout follows the header: number, name padded to 50 characters,
                            // tax type and calc type, separated by tabs.
                            sw.WriteLine(payrollCalcRec.RecNum.ToString() + "\t"
                                + MBString.Str_Pad_Wrd(payrollCalcRec.CalcName, 50) + "\t"
                                + payrollCalcRec.TaxType.ToString() + "\t\t"
                                + payrollCalcRec.CalcType.ToString());
                        }
                    }

                    // Every row that passed the tax-or-used test reaches these builders, whether
                    // or not it was excluded above, and they append to the lists reset at the top.
                    BuildTaxableAddsLists(payrollCalcRec);
                    BuildNonTaxDeductsLists(payrollCalcRec);
                    BuildNonReportableAdds(payrollCalcRec);
                }
            }
            }
            finally
            {
                if (sw != null)
                {
                    sw.Close();
                    sw.Dispose();
                }
            }
        }

        // Get the BratalinTaxType and BratalinAufType from the Pimcde Table
        private void GetBratalinTaxType(Connection connection, string queryWhereClause, out int bratalinTaxType, out string bratalinAufType)
        {
            // Defaults returned when pimcde has no matching row. queryWhereClause must begin with
            // Where, as every caller's does, since it is appended directly after the table name.
            bratalinTaxType = 0;
            bratalinAufType = string.Empty;

            string whereClause = string.Empty;

            string taxFields = string.Empty;
            string[] recordsetArray = new string[2];

            whereClause = "Select cdenum,auftyp From pimcde " + queryWhereClause;

            DataAccess.RowData recordset = DataAccess.MiddleMan_Extensions.ReadData(connection, whereClause);
            List<string> calcRecords = recordset.GetFieldData();

            // Only the first row is used when several match. Entry 1 is cdenum and entry 2 is
            // auftyp, as the array is read from index 1.
            if (calcRecords.Count > 0)
            {
                recordsetArray = MBString.ConvertToStringArray(calcRecords[0]);
                bratalinTaxType = (int)MBString.Str_Num_Val(recordsetArray[1]);
                bratalinAufType = recordsetArray[2];
            }
        } 

        // Set the BratalinTaxType and TaxState for US local taxes
        private void SetPayrollCalcPropertiesForLocalTaxes(Connection connection,
                                                               ref PayCalc paycalc)
        {
            // Always overwrites both BratalinTaxType and TaxState from the calc's loctax record.
            var bratalinTaxType = 0;

            // Both fields come back in one tab-separated string, dscrpt first, then inctax.
            var locality = MiddleMan.GetField(connection, "loctax", "dscrpt,inctax", 
                paycalc.TaxLocality.ToString(), "recnum");
            // Each Str_Nxt_Str call takes the next tab-separated piece from locality through ref,
            // so the two calls must stay in this order to match the field order.
            var localityName = MBString.Str_Nxt_Str(1, ref locality, "\t");
            var localityState = MBString.Str_Nxt_Str(1, ref locality, "\t");

            // Case-sensitive substring tests, in order. A description containing NYC gives 2022
            // even if it also contains YNK; one with neither, such as a plain city name, gives
            // 2000.
            if (localityName.Contains("NYC"))
            {
                bratalinTaxType = 2022;
            }
            else if (localityName.Contains("YNK"))
            {
                bratalinTaxType = 2024;
            }
            else
            {
                bratalinTaxType = 2000;
            }
            
            paycalc.BratalinTaxType = bratalinTaxType;
            paycalc.TaxState = localityState;
        }


        /// <summary>
        /// Build a list of payroll calcs that are taxable adds.  There are different 
        /// lists for the various W-2 and quarterly forms.
        /// </summary>
        /// <param name="paycalc"></param>
        private void BuildTaxableAddsLists(PayCalc paycalc)
        {
            // Appends without checking for duplicates, so a calc passed twice is listed twice.
            // This flag records whether any tax flag matched, so AllAdds gets the calc at most
            // once per call however many lists it joins.
            var addForAnyEarnings = false;

            // Only calc types 2, 3 and 4 can be adds; type 1 and every other type return without
            // touching any list.
            if (paycalc.CalcType == 2 || paycalc.CalcType == 3 || paycalc.CalcType == 4)
            {
                // Each US flag also fills one Canadian list: social with CPP, Medicare with EI,
                // federal with Canadian federal, SUI with QPP and SDI with PPIP. FUTA, state and
                // local have no Canadian pair. Both kinds of list are filled in every run,
                // whatever the reporting country.
                if (paycalc.SubjectToSocial == true)
                {
                    AddsForSocialWage.Add(paycalc.RecNum);
                    AddsForCanadaCPPWage.Add(paycalc.RecNum);
                    addForAnyEarnings = true;
                }

                if (paycalc.SubjectToMedicare == true)
                {
                    AddsForMedicareWage.Add(paycalc.RecNum);
                    AddsForCanadaEIWage.Add(paycalc.RecNum);
                    addForAnyEarnings = true;
                }

                if (paycalc.SubjectToFedTax == true)
                {
                    AddsForFederalWage.Add(paycalc.RecNum);
                    AddsForCanadaFederalWage.Add(paycalc.RecNum);
                    addForAnyEarnings = true;
                }

                if (paycalc.SubjectToFuta == true)
                {
                    AddsForFutaWage.Add(paycalc.RecNum);
                    addForAnyEarnings = true;
                }

                if (paycalc.SubjectToStateTax == true)
                {
                    AddsForStateWage.Add(paycalc.RecNum);
                    addForAnyEarnings = true;
                }

                if (paycalc.SubjectToSui == true)
                {
                    AddsForSuiWage.Add(paycalc.RecNum);
                    AddsForCanadaQPPWage.Add(paycalc.RecNum);
                    addForAnyEarnings = true;
                }

                if (paycalc.SubjectToSdi == true)
                {
                    AddsForSdiWage.Add(paycalc.RecNum);
                    AddsForCanadaPPIPWage.Add(paycalc.RecNum);
                    addForAnyEarnings = true;
                }

                if (paycalc.SubjectToLocalTax == true)
                {
                    AddsForLocalWage.Add(paycalc.RecNum);
                    addForAnyEarnings = true;
                }

                // For example, calc 17 of type 2, subject only to social and federal tax, joins
                // the social, CPP, federal and Canadian federal lists and appears once in AllAdds.
                if (addForAnyEarnings)
                {
                    AllAdds.Add(paycalc.RecNum);
                }
            }
        }
    }
}
