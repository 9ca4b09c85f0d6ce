/*
 * Builds the payroll-item strings, rate strings and per-employee record maps for the report, all
 * from the partial QueryManager's shared state. That state is PayrollCalcs, ReportingCountry,
 * _endDate, _reportingState and the report-type flags. CreatePIMRecords turns each payroll calc
 * into a PIM record string and adds fixed, unmapped items for the reporting country. As a side
 * effect it sets isMissingBratalinTaxType5730. CreateCSIandCLIRecords sorts calcs with a non-zero
 * rate into two separate lists of rate strings. CreateEMPRecord queries one employee and fills an
 * EMPMap field by field, then runs extra per-calc quarter queries that set exemption flags.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using NorveTor.SQL;
using ZalriRix.IxteDex;
using ZalriRix.IxteDex.AUF_Records;
using ZalriRix.IxteDex.Assemblers;
using ZalriRix.BusinessObjects;
using ZalriRix.BusinessLogic;
using ZalriRix.DataAccess;
using ZalriRix.Foundation;
using ZalriRix.DateUtilities;
using ZalriRix.StringUtilities;
using ZalriRix.PayrollTax.Common.Pay;
using ZalriRix.NumberUtilities;

namespace ZalriRix.ZenteRio
{
    /// <summary>
    /// Selects payroll data from items defined at Sage 100 Contractor and processes that data
    /// into strings that comply with the criteria required by Bratalin libraries.
    /// </summary>
    public partial class QueryManager
    {
        /// <summary>
        /// Returns one record string per qualifying payroll calc, followed by the fixed items for
        /// the reporting country. It needs PayrollCalcs and ReportingCountry set beforehand, and it
        /// calls the database once per calc that passes the tax-type filter. Records appear in
        /// PayrollCalcs order, and the fixed items always come last.
        /// </summary>
        private List<string> CreatePIMRecords(Connection connection)
        {
            List<string> itemRecords = new List<string>();

            foreach (PayCalc payCalc in PayrollCalcs)
            {
                PIM newPIM;
                String title = string.Empty;
                int payCalcRecnum = 0;
                // Picks the item title and ID. BratalinTaxType 2024 gets "(Resident)" added to the
                // title and the fixed ID 10001. Type 3401 with a non-empty W2BoxCode uses that
                // code as the title. Every other calc uses its own CalcName and RecNum.
                if (payCalc.BratalinTaxType == 2024){
                    //Use new RecNums for YonkersResident
                    title = payCalc.CalcName + " (Resident)";
                    // The non-resident item built further down from the same calc uses 10002, so
                    // the two items made from one calc never share an ID.
                    payCalcRecnum = 10001;
                }
                else if (payCalc.BratalinTaxType == 3401 && payCalc.W2BoxCode.Length > 0)
                {
                    title = payCalc.W2BoxCode;
                    payCalcRecnum = payCalc.RecNum;
                }
                else 
                { 
                    title = payCalc.CalcName;
                    payCalcRecnum = payCalc.RecNum;
                }
                    newPIM = new PIM(title, payCalcRecnum); 
                
                // The description stays the calc name even when the title was replaced by the W2
                // box code. Only type 2024 gets a fixed description.
                if (payCalc.BratalinTaxType == 2024)
                {
                    newPIM.SetDescription("Yonkers Resident");
                }
                else
                {
                    newPIM.SetDescription(payCalc.CalcName);
                }

                newPIM.SetState(payCalc.TaxState);

                // A tax type of zero or less is not passed to the item at all, so whatever default
                // PIM holds is left in place.
                if (payCalc.BratalinTaxType > 0)
                    newPIM.SetTaxType(payCalc.BratalinTaxType);

                // if calc is WHD, HWD2, MHD, or YTX, set the locality to "C" for City. This identifies these calcs as a city tax and not a state calc for W-2s
                if (payCalc.BratalinTaxType >= 2022 && payCalc.BratalinTaxType <= 2025)
                {
                    // Type 2024 falls inside this 2022–2025 range, so the resident item also
                    // receives locality "C".
                    newPIM.SetW2Locality("C");
                }

                // The account number is always set, even when it is zero.
                newPIM.SetAccountNumber(payCalc.BratalinAccountNumber.ToString());

                // The calc's own TaxType decides whether the item is written. For the US, it
                // passes if it is None or ordered after CityLocal. For Canada, it passes if it is
                // None, is exactly CityLocal, or is ordered after PrivateHealthService. Calcs that
                // fail this test produce no record, though a type-2024 calc still gets its
                // non-resident item below.
                if ((ReportingCountry == Country.US && (payCalc.TaxType == (int)ZalriRix.BusinessObjects.TaxType.None || payCalc.TaxType > (int)ZalriRix.BusinessObjects.TaxType.CityLocal)) ||
                    (ReportingCountry == Country.Canada && (payCalc.TaxType == (int)ZalriRix.BusinessObjects.TaxType.None || payCalc.TaxType == (int)ZalriRix.BusinessObjects.TaxType.CityLocal || payCalc.TaxType > (int)ZalriRix.BusinessObjects.TaxType.PrivateHealthService)))
                {
                    // Each calc that passes the filter costs one IsPayrollCalcUsed call against
                    // the connection, keyed by RecNum. The record is added only when that call
                    // returns true.
                    if (Payroll.IsPayrollCalcUsed(connection,payCalc.RecNum))
                    {
                        itemRecords.Add(newPIM.GetRecord());
                    }
                }

                //Yonkers Non-Resident tax uses 2 tax types
                if (payCalc.BratalinTaxType == 2024){
                    //Create another PIM for this payCalc for Yonkers Non-resident
                    newPIM = new PIM(payCalc.CalcName + " (Non-Resident)",10002);
                    // The non-resident item is added without the country filter or the usage
                    // check. So a type-2024 calc always yields this record, even when its resident
                    // record was left out. It gets tax type 2025 and locality "C" and has no
                    // account number.
                    newPIM.SetDescription("Yonkers Non-Resident");
                    newPIM.SetState(payCalc.TaxState);
                    newPIM.SetTaxType(2025);
                    newPIM.SetW2Locality("C");
                    itemRecords.Add(newPIM.GetRecord());
                    newPIM = null;
                }

                newPIM = null;
            }

            //Create some unmapped federal taxes
            if (ReportingCountry == Country.US)
            {
                // These two federal items, 99999 and 99998, are added on every US run whether or
                // not any calc maps to their tax types (3325 and 3339).
                var newPim = new PIM("HIRE Act Wages", 99999);
                newPim.SetDescription("HIRE Act Wages");
                newPim.SetState("FE");
                newPim.SetTaxType(3325);
                itemRecords.Add(newPim.GetRecord());
                newPim = null;

                newPim = new PIM("Fed Overtime Compensation", 99998);
                newPim.SetDescription("Fed Overtime Compensation");
                newPim.SetState("FE");
                newPim.SetTaxType(3339);
                itemRecords.Add(newPim.GetRecord());
                newPim = null;

                // Washington family leave: when a calc maps to tax type 5731 but none maps to
                // 5730, a placeholder 5730 item with ID 99991 is written.
                // isMissingBratalinTaxType5730 records that the placeholder was created.
                if (PayrollCalcs.Find(x => x.BratalinTaxType == 5731).RecNum > 0)
                {
                    if (PayrollCalcs.Find(x => x.BratalinTaxType == 5730).RecNum == 0)
                    {
                        newPim = new PIM("Paid Family Leave - Employee", 99991);
                        newPim.SetDescription("Paid Family Leave - Employee");
                        newPim.SetState("WA");
                        newPim.SetTaxType(5730);
                        itemRecords.Add(newPim.GetRecord());
                        newPim = null;

                        // This method only ever sets the flag to true, never back to false, so the
                        // value survives into later calls on the same instance.
                        isMissingBratalinTaxType5730 = true;
                    }
                }
            }
            else if (ReportingCountry == Country.Canada)
            {
                // Employers Cpp Contributions
                foreach (KeyValuePair<string, int> item in this.PimIds_CanadaCppEmployer)
                {
                    // Each dictionary entry becomes one item: the key is passed as the province
                    // and the value as the item ID. Every loop uses a fixed title and tax type,
                    // and an empty dictionary adds nothing. After the loops, three more items with
                    // fixed IDs 99993–99995 are always added, and only the PPIP item carries a
                    // province ("QC").
                    CreateSpecialCanadaPIM(itemRecords, "Employers CPP Contributions", item.Value, 4057, item.Key);
                }

                // Employers Ei Contributions
                foreach (KeyValuePair<string, int> item in this.PimIds_CanadaEIEmployer)
                {
                    CreateSpecialCanadaPIM(itemRecords, "Employers EI Premiums", item.Value, 4056, item.Key);
                }


                // Cpp Qpp eEarnings
                foreach (KeyValuePair<string, int> item in this.PimIds_CanadaCppQppEarnings)
                {
                    CreateSpecialCanadaPIM(itemRecords, "CPP/QPP Pensionable Earnings", item.Value, 4016, item.Key);
                }


                // Cpp Contributions
                foreach (KeyValuePair<string, int> item in this.PimIds_CanadaCppContributions)
                {
                    CreateSpecialCanadaPIM(itemRecords, "CPP Contributions", item.Value, 4012, item.Key);
                }

                // EI Earnings
                foreach (KeyValuePair<string, int> item in this.PimIds_CanadaEIEarnings)
                {
                    CreateSpecialCanadaPIM(itemRecords, "EI Insurable Earnings", item.Value, 4055, item.Key);
                }

                // EI Premiums
                foreach (KeyValuePair<string, int> item in this.PimIds_CanadaEIPremiums)
                {
                    CreateSpecialCanadaPIM(itemRecords, "EI Premiums", item.Value, 4014, item.Key);
                }

                // Employment Income
                foreach (KeyValuePair<string, int> item in this.PimIds_CanadaEmploymentIncome)
                {
                    CreateSpecialCanadaPIM(itemRecords, "Employment Income", item.Value, 4058, item.Key);
                }

                // Employment Income (COVID)
                foreach (KeyValuePair<string, int> item in this.PimIds_CanadaEmploymentIncome_COVID)
                {
                    CreateSpecialCanadaPIM(itemRecords, "COVID Employment Income", item.Value, 4133, item.Key);
                }

                // Income Tax Deducted
                foreach (KeyValuePair<string, int> item in this.PimIds_CanadaIncomeTaxDeducted)
                {
                    CreateSpecialCanadaPIM(itemRecords, "Income Tax Deducted", item.Value, 4059, item.Key);
                }

                // Cpp2 Contributions
                foreach (KeyValuePair<string, int> item in this.PimIds_CanadaCpp2Contributions)
                {
                    CreateSpecialCanadaPIM(itemRecords, "Second CPP Contributions", item.Value, 4139, item.Key);
                }

                // Employer Cpp2 Contributions
                foreach (KeyValuePair<string, int> item in this.PimIds_CanadaCpp2Employer)
                {
                    CreateSpecialCanadaPIM(itemRecords, "Employers Second CPP Contributions", item.Value, 4140, item.Key);
                }

                // Qpp2 Contributions
                foreach (KeyValuePair<string, int> item in this.PimIds_CanadaQpp2Contributions)
                {
                    CreateSpecialCanadaPIM(itemRecords, "Second QPP Contributions", item.Value, 4141, item.Key);
                }

                // QC PPIP insurable earnings
                CreateSpecialCanadaPIM(itemRecords,"PPIP Insurable Earnings",99993,4021,"QC");

               // Pension Adjustment
               CreateSpecialCanadaPIM(itemRecords,"Pension Adjustment",99994,4019,string.Empty);

               // Retiring Allowance
               CreateSpecialCanadaPIM(itemRecords,"Retiring Allowance",99995,4036,string.Empty);
            }

            // The caller receives the calc-based records first, then the country-specific fixed
            // records in the order they were built.
            return itemRecords;
        }

        // Canada (T4) requires the create items that are special amounts. These records require special
        //pim IDs as they are unmapped to any specific Sage 100 Contractor location.
        private void CreateSpecialCanadaPIM(List<string> payrollItems, string title, int pimID, int bratalinTaxType, string province)
        {            
            // The title is used as both the PIM title and its description. The state is set even
            // when province is an empty string. Unlike calc-based items, these get no account
            // number and no W2 locality.
            PIM newPIM = new PIM(title,pimID);
            newPIM.SetDescription(title);
            newPIM.SetTaxType(bratalinTaxType);
            newPIM.SetState(province);
            payrollItems.Add(newPIM.GetRecord());
            newPIM = null;
        }

        /// <summary>
        /// Fills two new lists with rate records, one per qualifying calc. Rates for AUF type "ELI"
        /// go to cliItems and all others go to csiItems. Both lists are newly created on every
        /// call, so earlier results are never appended to.
        /// </summary>
        private void CreateCSIandCLIRecords(out List<string> csiItems, out List<string> cliItems)
        {
            csiItems = new List<string>();
            cliItems = new List<string>();

            // A single Assembler serializes every CLI and CSI map built in the loop.
            Assembler aufEntries = new Assembler();

            foreach (PayCalc payCalc in PayrollCalcs)
            {
                // The tax-type filter keeps calcs whose TaxType is None or ordered after
                // PrivateHealthService. This is a narrower range than the US test in
                // CreatePIMRecords.
                if (payCalc.TaxType == (int)ZalriRix.BusinessObjects.TaxType.None || payCalc.TaxType > (int)ZalriRix.BusinessObjects.TaxType.PrivateHealthService)
                {


                    // Only calc types ordered before Vacation carry a rate record.
                    if (payCalc.CalcType < (int)ZalriRix.BusinessObjects.CalcType.Vacation)
                    {
                        // Zero-rate calcs are skipped entirely, so a calc with CalcRate 0 appears
                        // in neither list.
                        if (payCalc.CalcRate != 0)
                        {
                            if (payCalc.BratalinAufType == "ELI")
                            {
                                CLIMap newCli = new CLIMap();

                                newCli.SetData(eCLI.PIM_ID,payCalc.RecNum.ToString());
                                // Every record gets the same check date, taken from _endDate after
                                // SwapCanadianFormat. The individual calc's dates play no part.
                                newCli.SetData(eCLI.CheckDate,MBDate.SwapCanadianFormat(_endDate));
                                // The format always gives exactly four decimals and at least one
                                // integer digit. For example, 0.0625 becomes "0.0625" and 12.5
                                // becomes "12.5000".
                                newCli.SetData(eCLI.Rate,payCalc.CalcRate.ToString("########0.0000"));
                                newCli.SetData(eCLI.State,payCalc.TaxState);
                                cliItems.Add(aufEntries.GenerateRecordFile(Assembler.eRecordType.CLI,newCli));
                                newCli = null;
                            }
                            else
                            {
                                // Any AUF type other than "ELI", including an empty one, produces
                                // a CSI record with the same four fields.
                                CSIMap newCsi = new CSIMap();

                                newCsi.SetData(eCSI.PIM_ID,payCalc.RecNum.ToString());

                                newCsi.SetData(eCSI.CheckDate,MBDate.SwapCanadianFormat(_endDate));

                                newCsi.SetData(eCSI.Rate,payCalc.CalcRate.ToString("########0.0000"));
                                newCsi.SetData(eCSI.State,payCalc.TaxState);
                                csiItems.Add(aufEntries.GenerateRecordFile(Assembler.eRecordType.CSI,newCsi));
                                newCsi = null;
                            }
                        }
                    }
                }
            }

            aufEntries = null;
        }

        /// <summary>
        /// Reads one employee row by employeeNumber and copies its fields into a new EMPMap,
        /// branching on ReportingCountry and on the report flags (isStateCertifiedReport, IsFormW2,
        /// IsFormHR). For the US it also reads the federal calc's "allows" value. For Canada it
        /// checks quarter totals for up to three calcs to set exemption flags. If no row comes
        /// back, the EMPMap is returned with nothing set.
        /// </summary>
        private EMPMap CreateEMPRecord(Connection connection, decimal employeeNumber)
        {
            var emp = new EMPMap();
            // This 38-slot array is replaced by the converted row before any field is read. The
            // field reads below go by position in that converted array.
            string[] fieldsEmp = new String[38];
             
            // The column order here must stay in step with the fieldsEmp indexes used below,
            // because every field is read by position.
            const string selEgEmp = "employ.recnum,employ.fstnme"
                                + ",employ.midini,employ.lstnme,employ.socsec,employ.addrs1"
                                + ",employ.addrs2,employ.ctynme,employ.state_,employ.zipcde"
                                + ",employ.phnnum,employ.e_mail,employ.gender,employ.dtehre"
                                + ",employ.dtebth,employ.payrt1,employ.salary,employ.payprd"
                                + ",employ.taxste,employ.emptyp,employ.mrtsts,employ.retchk"
                                + ",employ.sckchk,employ.dirdep,alkdom.addrss,alkdom.addrs2"
                                + ",alkdom.ctynme,alkdom.state_,alkdom.zipcde,employ.w_2elc"
                                + ",employ.hertge,employ.pyreml,employ.dteina,eeocat.recnum"
                                + ",employ.soccde,employ.dental,paypst.pstnme"; // for W2 add the last column from paypst.pstnme

            string selStrEmp ="Select " + selEgEmp
                                + " from employ,alkdom,paypst,eeocat, " 
                                + "inner join alkdom on employ.recnum = alkdom.recnum " 
                                + "inner join paypst on employ.paypst = paypst.recnum "                                    
                                + "inner join eeocat on paypst.eeocat = eeocat.recnum "                                    
                                + "where employ.recnum = " + employeeNumber.ToString();

            // ReadData runs the query, and only the first row of GetFieldData is used.
            RowData emData = connection.ReadData(selStrEmp);
            List<string> eData = emData.GetFieldData();

            // With no matching employee, none of the fields or secondary queries below run.
            if (eData.Count > 0)
            {
                fieldsEmp = MBString.ConvertToStringArray(eData[0]);

                emp.SetData(eEMP.FirstName,fieldsEmp[1]);// fstnme
                emp.SetData(eEMP.MiddleName,fieldsEmp[2]);// midini
                emp.SetData(eEMP.LastName,fieldsEmp[3]);// lstnme

                // A value such as "123-45-6789, JR" is split at ", ". Str_Nxt_Str returns the
                // first part as the SSN, and the code then uses what is left in socSec as the name
                // suffix.
                string socSec = fieldsEmp[4];
                if (socSec.Contains(", "))
                {
                    emp.SetData(eEMP.SSN,MBString.Str_Nxt_Str(1,ref socSec,", "));
                    emp.SetData(eEMP.NameSuffix, socSec);
                }
                else
                    emp.SetData(eEMP.SSN,fieldsEmp[4]);// socsec

                if (ReportingCountry == Country.US)
                {
                    emp.SetData(eEMP.AddressLine1,fieldsEmp[5]);// addrs1
                    
                    if (isStateCertifiedReport==true && _reportingState=="AK" && fieldsEmp[25].Length > 0)
                    {
                        // state certified alaska report - use office address for employee instead of home
                        emp.SetData(eEMP.City, fieldsEmp[25]);
                        emp.SetData(eEMP.State, fieldsEmp[26]);
                        emp.SetData(eEMP.ZIPCode, fieldsEmp[27]);
                        emp.SetData(eEMP.PhoneNumber,fieldsEmp[28]);
                        emp.SetData(eEMP.EmailAddress, fieldsEmp[29]);
                    }
                    else {
                        emp.SetData(eEMP.City, fieldsEmp[6]);// ctynme
                        emp.SetData(eEMP.State, fieldsEmp[7]);
                        emp.SetData(eEMP.ZIPCode, fieldsEmp[8]);// zipcde
                        emp.SetData(eEMP.PhoneNumber, fieldsEmp[9]);// phnnum
                        emp.SetData(eEMP.EmailAddress, fieldsEmp[10]);// e_mail
                    }

                    // The electronic-W2 flag is written only when the value is exactly 1. Any
                    // other value leaves the field unset.
                    if (MBString.Str_Num_Val(fieldsEmp[30]) == 1) //w_2elc
                    {
                        emp.SetData(eEMP.ElectronicW2, "X");// w_2elc
                    }
                }
                else if (ReportingCountry == Country.Canada)
                {
                    // Dashes are removed from the Canadian ID, so "123-456-789" becomes
                    // "123456789".
                    emp.SetData(eEMP.NationalIDNumber, fieldsEmp[5].Replace("-", "")); //socsec
                    emp.SetData(eEMP.City, fieldsEmp[6]);// ctynme
                    emp.SetData(eEMP.State, fieldsEmp[7]);
                    emp.SetData(eEMP.ZIPCode, fieldsEmp[8]);// zipcde
                    emp.SetData(eEMP.PhoneNumber, fieldsEmp[9]);// phnnum
                    emp.SetData(eEMP.EmailAddress, fieldsEmp[10]);// e_mail
                    emp.SetData(eEMP.StandardOccupationalClassification, fieldsEmp[36]);// soccde
                }

                emp.SetData(eEMP.Female, fieldsEmp[11]);// gender
                // On a W2 report a non-empty index 32 takes priority for the SUTA state. In every
                // other case index 12 is used.
                if (fieldsEmp[32].Length > 0 && IsFormW2)
                    emp.SetData(eEMP.SUTAState, fieldsEmp[32]); // pstnme
                else
                    emp.SetData(eEMP.SUTAState, fieldsEmp[12]);// taxste

                // Any value above 1 marks the employee seasonal. Values of 0 and 1 leave the field
                // empty.
                if (MBString.Str_Num_Val(fieldsEmp[13]) > 1) // retchk
                    emp.SetData(eEMP.Seasonal, "X");// emptyp only an X on a boolean

                // Dates pass through SwapCanadianFormat before being stored, just as the check
                // date does in the rate records.
                emp.SetData(eEMP.HireDate, MBDate.SwapCanadianFormat(fieldsEmp[14]));// dtehre

                // The fire date is filled only for HR forms, while the birth date on the next line
                // is always written.
                if (IsFormHR)
                {
                    emp.SetData(eEMP.FireDate, MBDate.SwapCanadianFormat(fieldsEmp[33])); // dteina
                }
                    emp.SetData(eEMP.BirthDate, MBDate.SwapCanadianFormat(fieldsEmp[15]));// dtebth

                // salary / payrt1
                if (MBString.Str_Num_Val(fieldsEmp[16]) > 0)
                {
                    // A positive value at index 16 is taken as an hourly rate and stored as type
                    // "H".
                    emp.SetData(eEMP.PayRate, FormatDecimalValue(fieldsEmp[16]));
                    emp.SetData(eEMP.PayType, "H");
                }
                else
                {
                    // Otherwise the per-period amount at index 17 is annualized using the
                    // pay-period code at index 18. For example, 2000 per period with 26 periods
                    // per year gives a pay rate of 52000, stored as type "S".
                    decimal periodsPerYear = NumberOfPayrollPeriodsPerYear(MBString.Str_Num_Val(fieldsEmp[18]));
                    string salary = FormatDecimalValue(MBString.Str_Num_Val(fieldsEmp[17]) * periodsPerYear);                                        
                    emp.SetData(eEMP.PayRate, salary);
                    emp.SetData(eEMP.PayType, "S");
                }

                // The work type is copied as-is, with no conversion.
                emp.SetData(eEMP.WorkType, fieldsEmp[19]);
                
                int marriageStatus = (int)MBString.Str_Num_Val(fieldsEmp[20]);
                // Only the values 1 and 3 set this flag.
                if (marriageStatus==1 || marriageStatus==3) // mrtsts
                {
                    emp.SetData(eEMP.Changed, "X");
                }

                // dirdep
                switch ((int)MBString.Str_Num_Val(fieldsEmp[21]))
                {
                    // The value at index 21 maps 1 or 3 to "Single" and 2 or 4 to "Married". Any
                    // other value, including 0, leaves MaritalStatus unset.
                    case 1:
                    case 3: emp.SetData(eEMP.MaritalStatus, "Single"); break;
                    case 2:
                    case 4: emp.SetData(eEMP.MaritalStatus, "Married"); break;
                }

                // dental
                if (MBString.Str_Num_Val(fieldsEmp[24]) == 1)
                    emp.SetData(eEMP.DentalBenefits, "X");

                // The internal ID is read from the last slot of the array.
                emp.SetData(eEMP.InternalID, fieldsEmp[37]);


                if (ReportingCountry == Country.US)
                {
                    //Empqtd data
                    if (PayrollCalcs != null)
                    {
                        // Only the first calc of the Federal tax type is used. If there is none,
                        // or PayrollCalcs is null, Exemptions stays unset.
                        List<PayCalc> calcs = GetCalcsByTaxType((int)ZalriRix.BusinessObjects.TaxType.Federal);

                        if (calcs != null && calcs.Count > 0)
                        {
                            int fedRecNum = calcs[0].RecNum;

                            string[] fieldsEmpqtd = new String[2];

                            string selEgEmpqtd = "allows";
                            string selStrEmpqtd = "Select " + selEgEmpqtd +
                                                  " from empqtd where recnum = " +
                                                  employeeNumber.ToString() +
                                                  " and clcnum = " + fedRecNum.ToString();

                            RowData emqtd = connection.ReadData(selStrEmpqtd);
                            List<string> eqtdData = emqtd.GetFieldData();

                            // The value is passed through Str_Num_Val and written back as a number
                            // string, so blank or non-numeric text becomes whatever Str_Num_Val
                            // returns for it.
                            if (eqtdData.Count > 0)
                            {
                                fieldsEmpqtd = MBString.ConvertToStringArray(eqtdData[0]);
                                emp.SetData(eEMP.Exemptions,
                                    MBString.Str_Num_Val(fieldsEmpqtd[1]).ToString());
                            }
                        }
                    }

                        

                    //occnum
                    if (MBString.Str_Num_Val(fieldsEmp[22]) == 1) // occnum
                        emp.SetData(eEMP.StatutoryEmployee, "X");
                    // Index 22 sets the statutory-employee flag and index 23 the retirement-plan
                    // flag, each only when the value is exactly 1.
                    if (MBString.Str_Num_Val(fieldsEmp[23]) == 1) // arecde (retirement a deferred)
                        emp.SetData(eEMP.RetirementPlan, "X");
                    if (_reportingState == "AK")
                    {
                        // For Alaska, the occupation and area codes come from a separate lookup
                        // and replace the SOC value taken from the main row.
                        string alaskaOccArea = ZalriRix.DataAccess.MiddleMan.GetField(connection, "alkdom", "occnum,arecde", employeeNumber.ToString(), "recnum");
                        string alaskaOccCode = MBString.Str_Nxt_Str(1, ref alaskaOccArea, "\t");
                        // The tab-split leaves the remainder in alaskaOccArea, and that remainder
                        // is cut to at most two characters. Math.Min keeps Substring from
                        // throwing, so "7" stays "7" and an empty remainder gives "".
                        string alaskaAreaCode = alaskaOccArea.Substring(0,Math.Min(alaskaOccArea.Length, 2));
                        emp.SetData(eEMP.StandardOccupationalClassification, alaskaOccCode);
                        emp.SetData(eEMP.GeographicCode, alaskaAreaCode);
                    }
                    else
                    {
                        // Outside Alaska, the SOC value comes from index 35 of the main row.
                        emp.SetData(eEMP.StandardOccupationalClassification, fieldsEmp[35]);
                    }

                    //Ethinicity
                    string eeocat, eeocatid, eeocatstate;
                    eeocat = string.Empty; eeocatid = string.Empty; eeocatstate = string.Empty;

                    // The heritage value (index 31) and the value at index 13 are turned into
                    // three ethnicity codes, one for each of the three ethnicity fields.
                    GetEthnicityFromEmployeeHeritage((int)MBString.Str_Num_Val(fieldsEmp[31]),(int)MBString.Str_Num_Val(fieldsEmp[13]),out eeocat, out eeocatid, out eeocatstate);
                    emp.SetData(eEMP.Ethnicity, eeocat);
                    emp.SetData(eEMP.EEOEthnicity, eeocatid);
                    emp.SetData(eEMP.CAEEOEthnicity, eeocatstate);

                    // The full-time value is copied as-is from index 34.
                    emp.SetData(eEMP.Fulltime, fieldsEmp[34]);// FTE
                }
                else if (ReportingCountry == Country.Canada)
                {
                    if (PayrollCalcs != null)
                    {
                        //Active - federal trade group
                        List<PayCalc> calcs = GetCalcsByTaxType((int)ZalriRix.BusinessObjects.TaxType.FederalLocal);

                        // The CPP/QPP exemption depends first on the first FederalLocal calc. Its
                        // quarter row must be marked "N" and its four quarter amounts must add up
                        // to zero. Because the test is on the sum, quarters of 50 and -50 also
                        // count as zero.
                        if (calcs != null && calcs.Count > 0)
                        {
                            int fedRecNum = calcs[0].RecNum;

                            string[] fieldsEmpqtd = new String[6];

                            string selEgEmpqtd = "active,fstqtr,scdqtr,thdqtr,fthqtr";
                            string selStrEmpqtd = "Select " + selEgEmpqtd +
                                                  " from empqtd where recnum = " +
                                                  employeeNumber.ToString() +
                                                  " and clcnum = " + fedRecNum.ToString();

                            RowData emqtd = connection.ReadData(selStrEmpqtd);
                            List<string> eqtdData = emqtd.GetFieldData();

                            if (eqtdData.Count > 0)
                            {
                                fieldsEmpqtd = MBString.ConvertToStringArray(eqtdData[0]);

                                if (fieldsEmpqtd[1] == "N")
                                {
                                    decimal first = MBString.Str_Num_Val(fieldsEmpqtd[2]),
                                            second = MBString.Str_Num_Val(fieldsEmpqtd[3]),
                                            third = MBString.Str_Num_Val(fieldsEmpqtd[4]),
                                            fourth = MBString.Str_Num_Val(fieldsEmpqtd[5]);

                                    // Once the federal quarters total zero, the first
                                    // ProvinceLocal calc decides the result. The flag is set if
                                    // there is no such calc, if it has no quarter row, or if its
                                    // row is also "N" with a zero total. A provincial row that is
                                    // not "N" leaves the employee not exempt.
                                    if (first+second+third+fourth == 0)
                                    {
                                        //Check if provincial
                                        List<PayCalc> calcs1 = GetCalcsByTaxType((int)ZalriRix.BusinessObjects.TaxType.ProvinceLocal);

                                        if (calcs1 != null && calcs1.Count > 0)
                                        {
                                            int pfRecNum = calcs1[0].RecNum;

                                            fieldsEmpqtd = new String[6];

                                            selEgEmpqtd = "active,fstqtr,scdqtr,thdqtr,fthqtr";
                                            selStrEmpqtd = "Select " + selEgEmpqtd +
                                                                  " from empqtd where recnum = " +
                                                                  employeeNumber.ToString() +
                                                                  " and clcnum = " + pfRecNum.ToString();

                                            emqtd = connection.ReadData(selStrEmpqtd);
                                            eqtdData = emqtd.GetFieldData();

                                            if (eqtdData.Count > 0)
                                            {
                                                fieldsEmpqtd = MBString.ConvertToStringArray(eqtdData[0]);

                                                if (fieldsEmpqtd[1] == "N")
                                                {
                                                    first = MBString.Str_Num_Val(fieldsEmpqtd[2]);
                                                    second = MBString.Str_Num_Val(fieldsEmpqtd[3]);
                                                    third = MBString.Str_Num_Val(fieldsEmpqtd[4]);
                                                    fourth = MBString.Str_Num_Val(fieldsEmpqtd[5]);

                                                    if (first + second + third + fourth == 0)
                                                        emp.SetData(eEMP.CanadaPensionPlanQuebecPensionPlanExempt, "X");
                                                }
                                            }
                                            else
                                                emp.SetData(eEMP.CanadaPensionPlanQuebecPensionPlanExempt, "X");
                                        }
                                        else
                                            emp.SetData(eEMP.CanadaPensionPlanQuebecPensionPlanExempt, "X");
                                    }
                                }
                            }
                        }

                        // Inactive - Pension
                        calcs = GetCalcsByTaxType((int)ZalriRix.BusinessObjects.TaxType.Pension);

                        // The same "N"-and-zero-total test on the first Pension calc sets
                        // EmploymentInsuranceExempt. This check runs whether or not the federal
                        // check above found anything.
                        if (calcs != null && calcs.Count > 0)
                        {
                            int pensionRecNum = calcs[0].RecNum;


                            string[] fieldsEmpqtd = new String[6];
                            string selEgEmpqtd = "active,fstqtr,scdqtr,thdqtr,fthqtr";
                            string selStrEmpqtd = "Select " + selEgEmpqtd +
                                                  " from empqtd where recnum = " +
                                                  employeeNumber.ToString() +
                                                  " and clcnum = " + pensionRecNum.ToString();

                            RowData emqtd = connection.ReadData(selStrEmpqtd);
                            List<string> eqtdData = emqtd.GetFieldData();

                            if (eqtdData.Count > 0)
                            {
                                fieldsEmpqtd = MBString.ConvertToStringArray(eqtdData[0]);

                                if (fieldsEmpqtd[1] == "N")
                                {
                                    decimal first = MBString.Str_Num_Val(fieldsEmpqtd[2]),
                                            second = MBString.Str_Num_Val(fieldsEmpqtd[3]),
                                            third = MBString.Str_Num_Val(fieldsEmpqtd[4]),
                                            fourth = MBString.Str_Num_Val(fieldsEmpqtd[5]);

                                    if (first + second + third + fourth == 0)
                                    {
                                        emp.SetData(eEMP.EmploymentInsuranceExempt, "X");
                                    }
                                }
                            }
                        }

                        // Inactive - US Social Security Person
                        calcs = GetCalcsByTaxType((int)ZalriRix.BusinessObjects.TaxType.SocialSecurityPerson);

                        // The same test on the first SocialSecurityPerson calc sets
                        // ProvincialParentalInsurancePlanExempt. An employee with no quarter row
                        // for that calc keeps the flag unset.
                        if (calcs != null && calcs.Count > 0)
                        {
                            int usSocialSecRecNum = calcs[0].RecNum;


                            string[] fieldsEmpqtd = new String[6];
                            string selEgEmpqtd = "active,fstqtr,scdqtr,thdqtr,fthqtr";
                            string selStrEmpqtd = "Select " + selEgEmpqtd +
                                                  " from empqtd where recnum = " +
                                                  employeeNumber.ToString() +
                                                  " and clcnum = " + usSocialSecRecNum.ToString();

                            RowData emqtd = connection.ReadData(selStrEmpqtd);
                            List<string> eqtdData = emqtd.GetFieldData();

                            if (eqtdData.Count > 0)
                            {
                                fieldsEmpqtd = MBString.ConvertToStringArray(eqtdData[0]);

                                if (fieldsEmpqtd[1] == "N")
                                {
                                    decimal first = MBString.Str_Num_Val(fieldsEmpqtd[2]),
                                            second = MBString.Str_Num_Val(fieldsEmpqtd[3]),
                                            third = MBString.Str_Num_Val(fieldsEmpqtd[4]),
                                            fourth = MBString.Str_Num_Val(fieldsEmpqtd[5]);

                                    if (first + second + third + fourth == 0)
                                    {
                                        emp.SetData(eEMP.ProvincialParentalInsurancePlanExempt, "X");
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // The map is returned to the caller without being serialized, unlike the string
            // records built by the other methods.
            return emp;
        }


    }
}
