/*
 * Builds the records for a payroll import file. The records are employee (EMP) maps, tax-rate
 * (CSI) lines, special Canadian PIM lines and Record of Employment (ROE) maps. All the data comes
 * from the payroll database at _dataPath, either through CBFunctions SQL queries or through
 * single-field Dbs_Get_Fld lookups. The methods share class state: PayrollCalcs picks which calcs
 * get CSIs and which empqtd rows are checked, ReportingCountry and _reportingState choose which
 * address and flag fields are filled, and _endDate stamps each CSI. Every Dbs_Opn_Qry counts a
 * return of -1 as a found row and is paired with a Dbs_Cls_Qry. NumberOfPayrollPeriodsPerYear
 * turns a stored pay-period code into the multiplier CreateEMPRecord uses to annualize a salary.
 */
using System;
using System.Collections.Generic;
using ZalriRix.IxteDex;
using ZalriRix.IxteDex.AUF_Records;
using ZalriRix.IxteDex.Assemblers;

using ZalriRix.IxteDex.UserFields;
using ZalriRix.PayrollTax.Calcs;

using ZalriRix.StringUtilities;
using ZalriRix.DB;
using ZalriRix.PathUtilities;
using System.Windows.Forms;
using ZalriRix.NumberUtilities;
using ZalriRix.DateUtilities;
using ZalriRix.Reporting;

namespace ZalriRix.ZenteRio
{
    public partial class QueryManager
    {
        #region Private Methods

        /// <summary>
        /// Appends one PIM record line to the caller's list, carrying the title as both name and
        /// description, the given tax type and the province as its state. Lines are added in call
        /// order, and that order is what pairs them with later CSI lines in the import.
        /// </summary>
        private void CreateSpecialCanadaPIM(List<string> payrollItems, string title, int pimID, int bratalinTaxType, string province)
        {
            // pimID goes into the PIM constructor together with the title and is not set again
            // afterwards.
            PIM empPim = new PIM(title, pimID);
            empPim.SetDescription(title);
            empPim.SetTaxType(bratalinTaxType);
            empPim.SetState(province);
            // Only the rendered record string is kept; the PIM object is dropped right after.
            payrollItems.Add(empPim.GetRecord());
            empPim = null;
        }

        /// <summary>
        /// CSIs should always be added after PIMs are added because the
        /// Bratalin import will match up PIMs and CSIs based on the order they appear in the file.
        /// </summary>
        private List<string> CreateCSIRecords()
        {
            // Each kept calc adds exactly one line, so the list order follows the order of
            // PayrollCalcs.
            List<string> payrollItems = new List<string>();
            // A single Assembler renders every CSI line in this loop.
            Assembler aWriter = new Assembler();

            // A calc is kept only when its TaxType is 0 or above 7, its CalcType is below 5 and
            // its CalcRate is not zero. For example, TaxType 3 is skipped, while TaxType 0 with
            // CalcType 2 and rate 0.05 is kept.
            foreach (PayCalc calc in this.PayrollCalcs)
            {
                //Non-Deep Calc, calc with a rate, only state tax types and Income calc types need CSIs
                if ((calc.TaxType != 0 && calc.TaxType <= 7) || calc.CalcType >= 5 || calc.CalcRate == 0)
                    continue;
                CSIMap csiMap = new CSIMap();
                // The calc's record number links this CSI line back to its payroll calc.
                csiMap.SetData(eCSI.MachineAppsClientId, calc.RecNum.ToString());
                // Every CSI uses the report end date as its effective date, after
                // SwapCanadianFormat reorders it.
                csiMap.SetData(eCSI.EffectiveDate, MBDate.SwapCanadianFormat(this._endDate));
                // The format string gives four decimals and at least one integer digit, so a rate
                // of 5.5 is written as "5.5000" and 0.0525 as "0.0525".
                csiMap.SetData(eCSI.TaxRate, calc.CalcRate.ToString("########0.0000"));
                csiMap.SetData(eCSI.State, calc.TaxState);
                payrollItems.Add(aWriter.GenerateRecordFile(Assembler.eRecordType.CSI, csiMap));
                csiMap = null;
            }
            aWriter = null;

            return payrollItems;
        }

        /// <summary>
        /// Reads one employee row, joined with its alkdom row, and fills an EMPMap. Which fields
        /// are set depends on ReportingCountry, on whether this is a certified AK state report, and
        /// on several numeric flags stored in the row. If the main query finds nothing, the map is
        /// returned empty.
        /// </summary>
        private EMPMap CreateEMPRecord(decimal employeeNumber)
        {
            EMPMap anEmployee = new EMPMap();
            // The result array holds 31 slots. The code reads the 30 selected columns from index 1
            // on, in select order: tokens[25] is alkdom.addrss and tokens[30] is employ.w_2elc.
            string[] tokens = new string[31];

            // These ref arguments receive the query's column count, metadata and handle.
            // colArrCount and colTypes are handed back to Dbs_Cls_Qry at the end of the method.
            int colArrCount = 0;
            int[] colData = new int[3];
            String[] colTypes = new string[3];
            int DBRef = 0;

            //NOTE: PostalCode is failing when using stored 'sproc'. Seems to only handle ints in stored sprocs. Using sql strings to retrieve rows from tables now.
            string colNames = "employ.recnum,employ.fstnme,employ.midini,employ.lstnme,employ.socsec,employ.addrs1,employ.addrs2,employ.ctynme,employ.state_,employ.zipcde";
            // The column order must not change, because every tokens[n] index below depends on
            // where its column sits in this list.
            colNames += ",employ.phnnum,employ.e_mail,employ.gender,employ.dtehre,employ.dtebth,employ.payrt1,employ.salary,employ.payprd,employ.taxste,employ.emptyp";
            colNames += ",employ.mrtsts,employ.retchk,employ.sckchk,employ.dirdep,alkdom.addrss,alkdom.addrs2,alkdom.ctynme,alkdom.state_,alkdom.zipcde,employ.w_2elc";
            string sqlString = "Select " + colNames + "  from employ,alkdom,employ inner join alkdom on employ.recnum = alkdom.recnum where employ.recnum = " + employeeNumber.ToString();
            // A return of -1 means the employee row was found. The query is closed further down
            // whether or not a row was found.
            if (CBFunctions.Dbs_Opn_Qry(0, _dataPath, sqlString, tokens, ref colNames, ref colArrCount, ref colData, ref colTypes, ref DBRef) == -1)
            {
                anEmployee.SetData(eEMP.EmployeeControlNumber, tokens[1]);
                anEmployee.SetData(eEMP.EmployeeNumber, tokens[2]);
                anEmployee.SetData(eEMP.FirstName, tokens[3]);
                string LastName = tokens[4];
                // A last name stored as "Name, Suffix" is split in two. Str_Nxt_Str returns the
                // text before ", " and, through the ref, leaves the rest in LastName, so "Smith,
                // Jr" gives last name "Smith" and suffix "Jr".
                if (LastName.Contains(", "))
                {
                    //parse out suffix
                    anEmployee.SetData(eEMP.LastName, MBString.Str_Nxt_Str(1, ref LastName, ", "));
                    anEmployee.SetData(eEMP.Suffix, LastName);
                }
                else
                {
                    anEmployee.SetData(eEMP.LastName, tokens[4]);
                }



                // US reports send address fields and the W-2 electronic flag. Canada reports
                // instead send the SIN and province fields, taken from the same token slots. Any
                // other country skips this block.
                if (this.ReportingCountry == Country.US)
                {
                    //Employee Address
                    anEmployee.SetData(eEMP.Street, tokens[5]);
                    
                    //If we are reporting a Certified State Report and the state is AK, use the home address (alkdom addrss)
                    if (isStateCertifiedReport && _reportingState == "AK" && tokens[25].Length > 0)
                    {   
                        // The AK branch runs only when the alkdom address is not empty. Otherwise
                        // the employ address is used even on a certified AK report.
                        anEmployee.SetData(eEMP.HomeStreet, tokens[25]);
                        anEmployee.SetData(eEMP.Street2, tokens[26]);
                        anEmployee.SetData(eEMP.PostOfficeBox, tokens[27]);
                        anEmployee.SetData(eEMP.ZipCode, tokens[28]);
                        //We are reading Zip Four Code also
                        anEmployee.SetData(eEMP.PostalCode, tokens[29]);
                    }
                    else
                    {
                        // The employ address slots 6 to 10 fill the same EMP fields that the
                        // alkdom slots 25 to 29 fill in the branch above.
                        anEmployee.SetData(eEMP.HomeStreet, tokens[6]);
                        anEmployee.SetData(eEMP.Street2, tokens[7]);
                        anEmployee.SetData(eEMP.PostOfficeBox, tokens[8]);
                        anEmployee.SetData(eEMP.ZipCode, tokens[9]);
                        anEmployee.SetData(eEMP.PostalCode, tokens[10]);
                    }
                    
                    //Make sure to only send the X when the option has been checked for this employee
                    if (MBString.Str_Num_Val(tokens[30]) == 1)
                        anEmployee.SetData(eEMP.W2Ele, "X");
                }
                    
                else if (this.ReportingCountry == Country.Canada)
                {
                    // Dashes are removed from the stored number before it is sent, so
                    // "123-456-789" becomes "123456789".
                    anEmployee.SetData(eEMP.FederalSocialInsuranceNumber, tokens[5].Replace("-", ""));
                    anEmployee.SetData(eEMP.HomeStreet, tokens[6]);
                    anEmployee.SetData(eEMP.Street2, tokens[7]);
                    anEmployee.SetData(eEMP.PostOfficeBox, tokens[8]);
                    anEmployee.SetData(eEMP.Province, tokens[9]);
                    anEmployee.SetData(eEMP.ProvCountryZipPostalCode, tokens[10]);
                }


                anEmployee.SetData(eEMP.PhoneNumber, tokens[11]);
                anEmployee.SetData(eEMP.EmailAddress, tokens[12]);
                // Only a stored value of 2 sets the female flag. The field stays blank for every
                // other value.
                if (MBString.Str_Num_Val(tokens[13]) == 2) anEmployee.SetData(eEMP.GenderFemale, "X"); //1 male, 2 female - gender of 0 remains blank
                // Both dates go through SwapCanadianFormat, the same conversion used for the CSI
                // effective date.
                anEmployee.SetData(eEMP.StartDate, MBDate.SwapCanadianFormat(tokens[14]));
                anEmployee.SetData(eEMP.BirthDate, MBDate.SwapCanadianFormat(tokens[15]));

                // A positive hourly rate in token 16 marks the employee as hourly "H", and that
                // rate is sent as the income amount. Otherwise the employee is salaried "S" and
                // the amount is annualized.
                if (MBString.Str_Num_Val(tokens[16]) > 0)
                {
                    anEmployee.SetData(eEMP.IncomeAmount, FormatDecimalValue(tokens[16]));
                    anEmployee.SetData(eEMP.EmployeeType, "H");
                }
                else
                {
                    // Token 18 is the stored pay-period code. Multiplying the per-period salary by
                    // its count gives the yearly figure: a salary of 1000 with code 2 (26 periods)
                    // gives 26000. An unknown code yields 0 periods and therefore an income of 0.
                    decimal numPayrollPeriods = NumberOfPayrollPeriodsPerYear(MBString.Str_Num_Val(tokens[18]));
                    string salary = FormatDecimalValue(MBString.Str_Num_Val(tokens[17]) * numPayrollPeriods);
                    anEmployee.SetData(eEMP.IncomeAmount, salary);
                    anEmployee.SetData(eEMP.EmployeeType, "S");
                }

                anEmployee.SetData(eEMP.StateCode, tokens[19]);
                // Only values 1 and 3 mark the employee as taxable in the location. Any other
                // value leaves the field blank.
                int worskWork = (int)MBString.Str_Num_Val(tokens[20]);
                if (worskWork == 1 || worskWork == 3) anEmployee.SetData(eEMP.TaxableInLocation, "X");

                // The cast drops any fraction. Codes 1 and 3 map to "Single", 2 and 4 to
                // "Married", and any other code leaves FILSTAT unset.
                int taxFiling = (int)MBString.Str_Num_Val(tokens[21]);
                switch (taxFiling)
                {
                    case 1:
                    case 3:
                        anEmployee.SetData(eEMP.FILSTAT, "Single");
                        break;
                    case 2:
                    case 4:
                        anEmployee.SetData(eEMP.FILSTAT, "Married");
                        break;
                    default:
                        break;
                }

                if (MBString.Str_Num_Val(tokens[24]) == 1) anEmployee.SetData(eEMP.DirectDeposit, "X");
                
                // These US extras use a separate empqtd query, which opens and closes its own
                // handle while the main query is still open.
                if (this.ReportingCountry == Country.US)
                {
                    //Retirement OASDI

                    //Get annual retirement limit
                    if (PayrollCalcs != null)
                    {
                        // Only the first calc of tax type 5 is used, and its RecNum selects the
                        // employee's empqtd row.
                        List<PayCalc> pcalcs = this.GetCalcsByTaxType(5);
                        if (pcalcs != null && pcalcs.Count > 0)
                        {
                            int retirementPCalcNum = pcalcs[0].RecNum;
                            string[] data = new string[2];
                            int arrCount = 0;
                            int[] colInfo = new int[2];
                            string[] colTypeInfo = new string[2];
                            int DBRefNum = 0;
                            // The result array is read from index 1, so data[1] holds the "allows"
                            // value.
                            string colItemNames = "allows";
                            string eqtdretSQL = "Select " + colItemNames + " from empqtd where recnum = " + employeeNumber.ToString() + " and clcnum = " + retirementPCalcNum.ToString();
                            int retVal = CBFunctions.Dbs_Opn_Qry(0, _dataPath, eqtdretSQL, data, ref colItemNames, ref arrCount, ref colInfo, ref colTypeInfo, ref DBRefNum);
                            // The stop value is written only when the empqtd row exists. It passes
                            // through Str_Num_Val, so a non-numeric entry is sent as its parsed
                            // number.
                            if (retVal == -1) //Record exists
                                anEmployee.SetData(eEMP.X3502SSEmployerCostStop_value, MBString.Str_Num_Val(data[1]).ToString());
                            // This closes only the retirement query. The outer employee query is
                            // closed at the end of the method.
                            retVal = CBFunctions.Dbs_Cls_Qry(ref arrCount, colTypeInfo);
                        }
                    }

                    //Check retirement flag
                    if (MBString.Str_Num_Val(tokens[22]) == 1) anEmployee.SetData(eEMP.X3501RetIndicator, "X");
                    //Check third-party sick pay flag
                    if (MBString.Str_Num_Val(tokens[23]) == 1) anEmployee.SetData(eEMP.Thirdparty, "X");

                    //Alaska Specific. Alaska gives an option to input a special 'Position' for each employee
                    //When used, the income code is prefilled with the position's minimum wage. This position minimum then overrides the PayCalc calculated amount
                    //Pulling this data here to put it on the EMP Transfer map under the tag 'OccupationCode'
                    if (_reportingState == "AK")
                    {
                        // Dbs_Get_Fld returns the two alkdom fields as one tab-separated string
                        // for this employee's recnum.
                        string subToken = CBFunctions.Dbs_Get_Fld(_dataPath, "alkdom", "occnum,arecde", employeeNumber.ToString(), "recnum");
                        // Str_Nxt_Str takes the text before the first tab as the occupation code
                        // and leaves the rest in subToken.
                        string subToken1 = MBString.Str_Nxt_Str(1, ref subToken, "\t");
                        // The special code is at most the first two characters of what remains.
                        // Math.Min prevents Substring from throwing when fewer than two characters
                        // are left.
                        string subToken2 = subToken.Substring(0, Math.Min(subToken.Length, 2));
                        anEmployee.SetData(eEMP.OccupationCode, subToken1);
                        anEmployee.SetData(eEMP.SpecialCode, subToken2);
                    }
                }
                else if (this.ReportingCountry == Country.Canada)
                {
                    //Use Canada Pension Plan active option
                    if (PayrollCalcs != null)
                    {
                        // The three Canada blocks differ only in the tax type they look up (1, 2
                        // or 12) and the flag they set. Each uses the first matching calc's empqtd
                        // row.
                        List<PayCalc> pcalcs = this.GetCalcsByTaxType(1);
                        if (pcalcs != null && pcalcs.Count > 0)
                        {
                            int cppPCalcNum = pcalcs[0].RecNum;
                            string[] data = new string[6];
                            int arrCount = 0;
                            int[] colInfo = new int[2];
                            string[] colTypeInfo = new string[2];
                            int DBRefNum = 0;
                            // The five columns land in data[1] to data[5]: the active flag first,
                            // then the four quarter amounts.
                            string colItemNames = "active,fstqtr,scdqtr,thdqtr,fthqtr";
                            string empQTDCppString = "Select " + colItemNames + " from empqtd where recnum = " + employeeNumber.ToString() + " and clcnum = " + cppPCalcNum.ToString();
                            int retVal = CBFunctions.Dbs_Opn_Qry(0, _dataPath, empQTDCppString, data, ref colItemNames, ref arrCount, ref colInfo, ref colTypeInfo, ref DBRefNum);
                            // The not-contributing flag is set only when the row exists, its
                            // active flag is "N" and all four quarters add up to zero. A row with
                            // "N" and 10.00 in the second quarter sets nothing.
                            if (retVal == -1 && data[1] == "N")
                            {
                                decimal First = MBString.Str_Num_Val(data[2]);
                                decimal Second = MBString.Str_Num_Val(data[3]);
                                decimal Third = MBString.Str_Num_Val(data[4]);
                                decimal Fourth = MBString.Str_Num_Val(data[5]);
                                if (First + Second + Third + Fourth == 0)
                                    anEmployee.SetData(eEMP.Canada_CPP_Not_Contrib, "X");
                            }
                            // This closes this block's query handle before the next block opens
                            // its own.
                            retVal = CBFunctions.Dbs_Cls_Qry(ref arrCount, colTypeInfo);
                        }
                    }


                    if (PayrollCalcs != null)
                    {
                        // This block repeats the tax type 1 logic for the first calc of tax type 2
                        // and sets the QPP not-contributing flag.
                        List<PayCalc> pcalcs = this.GetCalcsByTaxType(2);
                        if (pcalcs != null && pcalcs.Count > 0)
                        {
                            int qppPCalc = pcalcs[0].RecNum;
                            string[] data = new string[6];
                            int arrCount = 0;
                            int[] colInfo = new int[2];
                            string[] colTypeInfo = new string[2];
                            int DBRefNum = 0;
                            string colItemNames = "active,fstqtr,scdqtr,thdqtr,fthqtr";
                            string empQtdQpp = "Select " + colItemNames + " from empqtd where recnum = " + employeeNumber.ToString() + " and clcnum = " + qppPCalc.ToString();

                            int retVal = CBFunctions.Dbs_Opn_Qry(0, _dataPath, empQtdQpp, data, ref colItemNames, ref arrCount, ref colInfo, ref colTypeInfo, ref DBRefNum);
                            // The check is the same as above: the row must exist, active must be
                            // "N" and the four quarters must sum to zero.
                            if (retVal == -1 && data[1] == "N")
                            {
                                decimal First = MBString.Str_Num_Val(data[2]);
                                decimal Second = MBString.Str_Num_Val(data[3]);
                                decimal Third = MBString.Str_Num_Val(data[4]);
                                decimal Fourth = MBString.Str_Num_Val(data[5]);
                                if (First + Second + Third + Fourth == 0)
                                    anEmployee.SetData(eEMP.Canada_QPP_Not_Contrib, "X");
                            }
                            // This closes the tax type 2 query.
                            retVal = CBFunctions.Dbs_Cls_Qry(ref arrCount, colTypeInfo);
                        }
                    }

                    if (PayrollCalcs != null)
                    {
                        // This block repeats the check for the first calc of tax type 12 and sets
                        // the QEI not-contributing flag. The local names are reused from the
                        // previous block, but the lookup uses this calc's RecNum.
                        List<PayCalc> pcalcs = this.GetCalcsByTaxType(12);
                        if (pcalcs != null && pcalcs.Count > 0)
                        {
                            int qppPCalc = pcalcs[0].RecNum;
                            string[] data = new string[6];
                            int arrCount = 0;
                            int[] colInfo = new int[2];
                            string[] colTypeInfo = new string[2];
                            int DBRefNum = 0;
                            string colItemNames = "active,fstqtr,scdqtr,thdqtr,fthqtr";
                            string empQtdQpp = "Select " + colItemNames + " from empqtd where recnum = " + employeeNumber.ToString() + " and clcnum = " + qppPCalc.ToString();

                            int retVal = CBFunctions.Dbs_Opn_Qry(0, _dataPath, empQtdQpp, data, ref colItemNames, ref arrCount, ref colInfo, ref colTypeInfo, ref DBRefNum);
                            // The same existence, "N" and zero-sum test decides the flag here too.
                            if (retVal == -1 && data[1] == "N")
                            {
                                decimal First = MBString.Str_Num_Val(data[2]);
                                decimal Second = MBString.Str_Num_Val(data[3]);
                                decimal Third = MBString.Str_Num_Val(data[4]);
                                decimal Fourth = MBString.Str_Num_Val(data[5]);
                                if (First + Second + Third + Fourth == 0)
                                    anEmployee.SetData(eEMP.Canada_QEI_Not_Contrib, "X");
                            }
                            // This closes the tax type 12 query.
                            retVal = CBFunctions.Dbs_Cls_Qry(ref arrCount, colTypeInfo);
                        }
                    }
                }
            }

            // The main employee query is closed on every path, including when no row was found.
            // The return value overwrites DBRef and is not otherwise used.
            DBRef = CBFunctions.Dbs_Cls_Qry(ref colArrCount, colTypes);
            return anEmployee;
        }

        /// <summary>
        /// Builds one ROE map: pay-period type, dates, the name of the employee's pay period, and,
        /// when any per-period earnings are given, hours, total earnings and 53 period amounts
        /// keyed 1 to 53.
        /// </summary>
        private ROEMap CreateROERecord(decimal employee, int payPeriodType, string firstDayWorked, string finalPayPeriodEnding, decimal totalHours,
            decimal totalEarnings, Dictionary<int, decimal> payPeriodEarnings)
        {
            ROEMap roe = new ROEMap();
            string roePayPeriodType = string.Empty;

            // Codes 1 to 4 map to W, B, S and M. Any other code leaves the type as an empty
            // string.
            if (payPeriodType == 1)
                roePayPeriodType = "W";
            if (payPeriodType == 2)
                roePayPeriodType = "B";
            if (payPeriodType == 3)
                roePayPeriodType = "S"; 
            if (payPeriodType == 4)
                roePayPeriodType = "M";


            // This is a two-step lookup. The employee's paypst link is read from employ, and that
            // link then finds the pay period's name in paypst.
            string payPeriodLink = CBFunctions.Dbs_Get_Fld(_dataPath, "employ", "paypst", employee.ToString(), "recnum");
            string PayPeriodName = CBFunctions.Dbs_Get_Fld(_dataPath, "paypst", "pstnme", payPeriodLink, "recnum");

            // This value is reused as the out target for every TryGetValue call below.
            decimal value = 0.00M;

            roe.SetData(eROE.SerialNumber, employee.ToString());
            roe.SetData(eROE.PayPeriodType, roePayPeriodType); //M = Monthly, W = Weekly, S = Semi-Monthly, B = Bi-Weekly
            roe.SetData(eROE.FirstDayWorked, MBDate.SwapCanadianFormat(firstDayWorked));
            roe.SetData(eROE.FinalPayPeriodEnd, MBDate.SwapCanadianFormat(finalPayPeriodEnding));
            roe.SetData(eROE.PayControlText, PayPeriodName);

            // An empty dictionary leaves hours, total earnings and all 53 period amounts unset. If
            // any entry is present, all 53 fields are written.
            if (payPeriodEarnings.Count > 0)
            {
                // Hours are written with decimal.ToString and no fixed format, unlike the amounts,
                // which go through FormatDecimalValue.
                roe.SetData(eROE.InsurableHours, totalHours.ToString());
                roe.SetData(eROE.TotalInsurableEarnings, FormatDecimalValue(totalEarnings));

                // TryGetValue sets value to 0 when a key is missing, so a period with no entry is
                // written as a formatted zero rather than left blank.
                payPeriodEarnings.TryGetValue(1, out value);
                roe.SetData(eROE.Period1EarningsAmount, FormatDecimalValue(value));

                payPeriodEarnings.TryGetValue(2, out value);
                roe.SetData(eROE.Period2EarningsAmount, FormatDecimalValue(value));

                payPeriodEarnings.TryGetValue(3, out value);
                roe.SetData(eROE.Period3EarningsAmount, FormatDecimalValue(value));

                payPeriodEarnings.TryGetValue(4, out value);
                roe.SetData(eROE.Period4EarningsAmount, FormatDecimalValue(value));

                payPeriodEarnings.TryGetValue(5, out value);
                roe.SetData(eROE.Period5EarningsAmount, FormatDecimalValue(value));

                payPeriodEarnings.TryGetValue(6, out value);
                roe.SetData(eROE.Period6EarningsAmount, FormatDecimalValue(value));

                payPeriodEarnings.TryGetValue(7, out value);
                roe.SetData(eROE.Period7EarningsAmount, FormatDecimalValue(value));

                payPeriodEarnings.TryGetValue(8, out value);
                roe.SetData(eROE.Period8EarningsAmount, FormatDecimalValue(value));

                payPeriodEarnings.TryGetValue(9, out value);
                roe.SetData(eROE.Period9EarningsAmount, FormatDecimalValue(value));

                payPeriodEarnings.TryGetValue(10, out value);
                roe.SetData(eROE.Period10EarningsAmount, FormatDecimalValue(value));

                payPeriodEarnings.TryGetValue(11, out value);
                roe.SetData(eROE.Period11EarningsAmount, FormatDecimalValue(value));

                payPeriodEarnings.TryGetValue(12, out value);
                roe.SetData(eROE.Period12EarningsAmount, FormatDecimalValue(value));

                payPeriodEarnings.TryGetValue(13, out value);
                roe.SetData(eROE.Period13EarningsAmount, FormatDecimalValue(value));

                payPeriodEarnings.TryGetValue(14, out value);
                roe.SetData(eROE.Period14EarningsAmount, FormatDecimalValue(value));

                payPeriodEarnings.TryGetValue(15, out value);
                roe.SetData(eROE.Period15EarningsAmount, FormatDecimalValue(value));

                payPeriodEarnings.TryGetValue(16, out value);
                roe.SetData(eROE.Period16EarningsAmount, FormatDecimalValue(value));

                payPeriodEarnings.TryGetValue(17, out value);
                roe.SetData(eROE.Period17EarningsAmount, FormatDecimalValue(value));

                payPeriodEarnings.TryGetValue(18, out value);
                roe.SetData(eROE.Period18EarningsAmount, FormatDecimalValue(value));

                payPeriodEarnings.TryGetValue(19, out value);
                roe.SetData(eROE.Period19EarningsAmount, FormatDecimalValue(value));

                payPeriodEarnings.TryGetValue(20, out value);
                roe.SetData(eROE.Period20EarningsAmount, FormatDecimalValue(value));

                payPeriodEarnings.TryGetValue(21, out value);
                roe.SetData(eROE.Period21EarningsAmount, FormatDecimalValue(value));

                payPeriodEarnings.TryGetValue(22, out value);
                roe.SetData(eROE.Period22EarningsAmount, FormatDecimalValue(value));

                payPeriodEarnings.TryGetValue(23, out value);
                roe.SetData(eROE.Period23EarningsAmount, FormatDecimalValue(value));

                payPeriodEarnings.TryGetValue(24, out value);
                roe.SetData(eROE.Period24EarningsAmount, FormatDecimalValue(value));

                payPeriodEarnings.TryGetValue(25, out value);
                roe.SetData(eROE.Period25EarningsAmount, FormatDecimalValue(value));

                payPeriodEarnings.TryGetValue(26, out value);
                roe.SetData(eROE.Period26EarningsAmount, FormatDecimalValue(value));

                payPeriodEarnings.TryGetValue(27, out value);
                roe.SetData(eROE.Period27EarningsAmount, FormatDecimalValue(value));

                payPeriodEarnings.TryGetValue(28, out value);
                roe.SetData(eROE.Period28EarningsAmount, FormatDecimalValue(value));

                payPeriodEarnings.TryGetValue(29, out value);
                roe.SetData(eROE.Period29EarningsAmount, FormatDecimalValue(value));

                payPeriodEarnings.TryGetValue(30, out value);
                roe.SetData(eROE.Period30EarningsAmount, FormatDecimalValue(value));

                payPeriodEarnings.TryGetValue(31, out value);
                roe.SetData(eROE.Period31EarningsAmount, FormatDecimalValue(value));

                payPeriodEarnings.TryGetValue(32, out value);
                roe.SetData(eROE.Period32EarningsAmount, FormatDecimalValue(value));

                payPeriodEarnings.TryGetValue(33, out value);
                roe.SetData(eROE.Period33EarningsAmount, FormatDecimalValue(value));

                payPeriodEarnings.TryGetValue(34, out value);
                roe.SetData(eROE.Period34EarningsAmount, FormatDecimalValue(value));

                payPeriodEarnings.TryGetValue(35, out value);
                roe.SetData(eROE.Period35EarningsAmount, FormatDecimalValue(value));

                payPeriodEarnings.TryGetValue(36, out value);
                roe.SetData(eROE.Period36EarningsAmount, FormatDecimalValue(value));

                payPeriodEarnings.TryGetValue(37, out value);
                roe.SetData(eROE.Period37EarningsAmount, FormatDecimalValue(value));

                payPeriodEarnings.TryGetValue(38, out value);
                roe.SetData(eROE.Period38EarningsAmount, FormatDecimalValue(value));

                payPeriodEarnings.TryGetValue(39, out value);
                roe.SetData(eROE.Period39EarningsAmount, FormatDecimalValue(value));

                payPeriodEarnings.TryGetValue(40, out value);
                roe.SetData(eROE.Period40EarningsAmount, FormatDecimalValue(value));

                payPeriodEarnings.TryGetValue(41, out value);
                roe.SetData(eROE.Period41EarningsAmount, FormatDecimalValue(value));

                payPeriodEarnings.TryGetValue(42, out value);
                roe.SetData(eROE.Period42EarningsAmount, FormatDecimalValue(value));

                payPeriodEarnings.TryGetValue(43, out value);
                roe.SetData(eROE.Period43EarningsAmount, FormatDecimalValue(value));

                payPeriodEarnings.TryGetValue(44, out value);
                roe.SetData(eROE.Period44EarningsAmount, FormatDecimalValue(value));

                payPeriodEarnings.TryGetValue(45, out value);
                roe.SetData(eROE.Period45EarningsAmount, FormatDecimalValue(value));

                payPeriodEarnings.TryGetValue(46, out value);
                roe.SetData(eROE.Period46EarningsAmount, FormatDecimalValue(value));

                payPeriodEarnings.TryGetValue(47, out value);
                roe.SetData(eROE.Period47EarningsAmount, FormatDecimalValue(value));

                payPeriodEarnings.TryGetValue(48, out value);
                roe.SetData(eROE.Period48EarningsAmount, FormatDecimalValue(value));

                payPeriodEarnings.TryGetValue(49, out value);
                roe.SetData(eROE.Period49EarningsAmount, FormatDecimalValue(value));

                payPeriodEarnings.TryGetValue(50, out value);
                roe.SetData(eROE.Period50EarningsAmount, FormatDecimalValue(value));

                payPeriodEarnings.TryGetValue(51, out value);
                roe.SetData(eROE.Period51EarningsAmount, FormatDecimalValue(value));

                payPeriodEarnings.TryGetValue(52, out value);
                roe.SetData(eROE.Period52EarningsAmount, FormatDecimalValue(value));

                payPeriodEarnings.TryGetValue(53, out value);
                // Only keys 1 to 53 are read. Entries under any other key are ignored.
                roe.SetData(eROE.Period53EarningsAmount, FormatDecimalValue(value));
            }
            return roe;
        }

        /// <summary>
        /// Maps a stored pay-period code to the number of pay periods in a year. CreateEMPRecord
        /// uses the result to annualize a salary.
        /// </summary>
        decimal NumberOfPayrollPeriodsPerYear(decimal mbPayPeriod)
        {
            decimal payPeriods = 0;

            // The cast drops any fraction, so 2.7 is treated as code 2.
            switch ((int)mbPayPeriod)
            {
                case 1: //Weekly
                    payPeriods = 52;
                    break;
                case 2: //Bi-weekly
                    payPeriods = 26;
                    break;
                case 3: //Semi-monthly
                    payPeriods = 24;
                    break;
                case 4: //Monthly
                    payPeriods = 12;
                    break;
                case 5: //Quarterly
                    payPeriods = 4;
                    break;
                case 6: //Semi-annually
                    payPeriods = 2;
                    break;
                case 7: //Annually
                    payPeriods = 1;
                    break;
                // An unknown code returns 0, and a salary multiplied by it becomes 0.
                default:
                    break;
            }

            return payPeriods;
        }
        #endregion
    }
}
