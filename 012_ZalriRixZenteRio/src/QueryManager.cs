using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using NorveTor.SQL;
using ZalriRix.IxteDex;
using ZalriRix.DataAccess;
using ZalriRix.DateUtilities;
using ZalriRix.Messaging;
using ZalriRix.StringUtilities;
using ZalriRix.PayrollTax;
using ZalriRix.Reporting;

namespace ZalriRix.ZenteRio
{
    public partial class QueryManager
    {
        private Database _database;

        private string _startDate          = string.Empty;
        private string _endDate            = string.Empty;
        private int _reportingYear         = 0;
        private int _reportingQuarter      = 0;
        private int _reportingMonth        = 0;
        private string _reportingState     = string.Empty;
        
        private string _outputPath         = string.Empty;

        public string CompanyID            { get; set; }
        public string PathToBratalinFormsFolder  { get; set; }
        public string PathToBratalinProgram      { get; set; }
        public bool HasRecords                 { get; set; }
        public bool IsOnlyCertifiedJobsWithNoWork   { get; set; }
        public bool HasRequestedAllCertifiedJobs    { get; set; }
        public bool IsCancelled                { get; set; }

        List<PayCalc> PayrollCalcs = null;

        List<int> AddsForSocialWage              = null;
        List<int> DeductsForSocialWage           = null;
        List<int> AddsForMedicareWage            = null;
        List<int> DeductsForMedicareWage         = null;
        List<int> AddsForFederalWage             = null;
        List<int> DeductsForFederalWage          = null;
        List<int> AddsForFutaWage                = null;
        List<int> DeductsForFutaWage             = null;
        List<int> AddsForStateWage               = null;
        List<int> DeductsForStateWage            = null;
        List<int> AddsForSuiWage                 = null;
        List<int> DeductsForSuiWage              = null;
        List<int> AddsForSdiWage                 = null;
        List<int> DeductsForSdiWage              = null;
        List<int> AddsForLocalWage               = null;
        List<int> DeductsForLocalWage            = null;
        List<int> AddsForCanadaCPPWage           = null;
        List<int> DeductsForCanadaCPPWage        = null;
        List<int> AddsForCanadaEIWage            = null;
        List<int> DeductsForCanadaEIWage         = null;
        List<int> AddsForCanadaFederalWage       = null;
        List<int> DeductsForCanadaFederalWage    = null;
        List<int> AddsForCanadaQPPWage           = null;
        List<int> DeductsForCanadaQPPWage        = null;
        List<int> AddsForCanadaPPIPWage          = null;
        List<int> DeductsForCanadaPPIPWage       = null;
        List<int> AddsExcludedFromEarnings       = null;
        List<int> AllAdds                        = null;
        List<int> AllDeducts                     = null;

        public string Key                { get; set; }
        string _addAndDeductCalcs        = string.Empty;
        string _nonReportableAdds        = string.Empty;

        public bool IncludeReadableOutput        { get; set; }
        public bool IsFormW2                     { get; set; }
        public bool IsForm941                    { get; set; }
        public bool IsFormHR                     { get; set; }
        public bool IsFormEEO1                   { get; set; }
        public bool IsFormCAPayData              { get; set; }
        public bool ReduceCashFringeByEmployeeOffset    { get; set; }
        public Country ReportingCountry                { get; set; }
        
        /// <summary>
        /// Stands in for no wage cap, large enough that no real wage total reaches it.
        /// </summary>
        decimal UNLIMITEDWAGEMAX                     = 9999999999999;
        decimal _socialWageMax                       = 0;
        decimal _medicareWageMax                     = 0;
        decimal _futaWageMax                         = 0;
        decimal _additionalMedicareTaxThreshold      = 0;
        decimal _additionalMedicareTaxRate           = 0;
        Dictionary<string, decimal> _suiWageMax      = null;
        Dictionary<string, decimal> _sdiWageMax      = null;
        Dictionary<string, decimal> _pfmlWageMax     = null;
        decimal _canadaCPPWageMax                    = 0;
        decimal _canadaEIWageMax                     = 0;
        decimal _canadaPPIPWageMax                   = 0;
        decimal _941ThirdPartyAdjustment             = 0;

        bool isStateCertifiedReport                  = false;
        bool isMissingBratalinTaxType5730              = false;

        /// <summary>
        /// Check-date ranges as day numbers, so a check date can be tested against them with plain
        /// integer compares.
        /// </summary>
        int firstCheckDateNumForCovidWageReporting    = MBDate.Date2Num(MBDate.CreateNewDateString(2020, 03, 15, false));
        int lastCheckDateNumForCovidWageReporting     = MBDate.Date2Num(MBDate.CreateNewDateString(2020, 09, 26, false));
        int hireActExemptionStartDateNum              = MBDate.Date2Num("03/19/2010");
        int hireActExemptionEndDateNum                = MBDate.Date2Num("12/31/2010");
        
        public QueryManager(Database database, string startDate, string endDate, int year, int quarter, int month, string outputPath)
        {
            if (database == null)
            {
                throw new ArgumentNullException("Missing argument. Connection cannot be null or empty.");
            }
            if (string.IsNullOrEmpty(startDate))
            {
                throw new ArgumentNullException("Missing argument. StartDate cannot be null or empty.");
            }
            if (string.IsNullOrEmpty(endDate))
            {
                throw new ArgumentNullException("Missing argument. EndDate cannot be null or empty.");
            }

            // 0 for quarter or month is allowed and means the whole year or quarter is reported.
            if (year < 1990)
            {
                throw new ArgumentOutOfRangeException("year", "Year is not valid. Needs to be greater than 1990");
            }
            if (quarter < 0 || quarter > 4)
            {
                throw new ArgumentOutOfRangeException("quarter", "Quarter is not valid. Needs to be a number between 0 and 4.");
            }
            if (month < 0 || month > 12)
            {
                throw new ArgumentOutOfRangeException("month", "Month is not valid. Needs to be a number between 0 and 12.");
            }

            if (string.IsNullOrEmpty(outputPath))
            {
                throw new ArgumentNullException("Missing argument. OutputPath cannot be null or empty.");
            }

            _database     = database;
            // Dates are rebuilt from their year, month and day parts so every later query sees one
            // date format.
            _startDate    = MBDate.CreateNewDateString(MBDate.GetYearValue(startDate), MBDate.GetMonthValue(startDate), MBDate.GetDayValue(startDate), true);
            _endDate      = MBDate.CreateNewDateString(MBDate.GetYearValue(endDate), MBDate.GetMonthValue(endDate), MBDate.GetDayValue(endDate), true);

            _reportingYear      = year;
            _reportingQuarter   = quarter;
            _reportingMonth     = month;

            _outputPath         = outputPath;

            AUF_Records.VER ver = new AUF_Records.VER();
            decimal aufVersion = ver.GetAufVersion();
            // The VER and DAT records are built once here and written as the header of every file
            // this instance makes.
            _VER = ver.GetRecord(aufVersion, "Sage", "Sage Master Builder");
            ver = null;

            AUF_Records.DAT dat = new AUF_Records.DAT(_reportingYear, _startDate, _endDate);
            // Quarter and month of zero mean not set; only positive values narrow the DAT record.
            if (_reportingQuarter > 0)
            {
                dat.SetQuarter(_reportingQuarter);
            }
            if (_reportingMonth > 0)
            {
                dat.SetMonth(_reportingMonth);
            }
            _DAT = dat.GetRecord();
            dat = null;
        }

        string _VER = string.Empty;
        string _DAT = string.Empty;

        // Begin Bratalin 1099 Functions
        public void Run1099Report(Connection connection, _1099Form formType)
        {
            Dictionary<decimal, decimal> vendors = new Dictionary<decimal, decimal>();
            vendors = GetVendors(connection, formType);
            // With no vendors HasRecords stays as it was and no vendor data is written.
            if (vendors.Count > 0)
            {
                HasRecords = true;
                Vendor1099DataManager(connection, vendors, formType);
            }
        }
        // End Bratalin 1099 Functions

        // Begin Bratalin Payroll Report Functions
        Dictionary<string, int> PimIds_CanadaCppEmployer                = new Dictionary<string, int>();
        Dictionary<string, int> PimIds_CanadaEIEmployer                 = new Dictionary<string, int>();
        Dictionary<string, int> PimIds_CanadaCppQppEarnings             = new Dictionary<string, int>();
        Dictionary<string, int> PimIds_CanadaCppContributions           = new Dictionary<string, int>();
        Dictionary<string, int> PimIds_CanadaEIEarnings                 = new Dictionary<string, int>();
        Dictionary<string, int> PimIds_CanadaEIPremiums                 = new Dictionary<string, int>();
        Dictionary<string, int> PimIds_CanadaEmploymentIncome           = new Dictionary<string, int>();
        Dictionary<string, int> PimIds_CanadaEmploymentIncome_COVID     = new Dictionary<string, int>();
        Dictionary<string, int> PimIds_CanadaIncomeTaxDeducted          = new Dictionary<string, int>();
        Dictionary<string, int> PimIds_CanadaCpp2Employer               = new Dictionary<string, int>();
        Dictionary<string, int> PimIds_CanadaCpp2Contributions          = new Dictionary<string, int>();
        Dictionary<string, int> PimIds_CanadaQpp2Contributions          = new Dictionary<string, int>();

        public void RunPayrollReport(Connection connection, string reportingState)
        {
            _reportingState = reportingState;

            GetPayrollCalcs(connection);

            // Wage maximums and the PIM id tables are set only for the reporting country; the
            // fields for the other country keep their defaults.
            if (ReportingCountry == Country.UnitedStates)
            {
                _socialWageMax = GetFederalCalcMaximum(TaxType.Social);
                _medicareWageMax = GetFederalCalcMaximum(TaxType.Medicare);
                _futaWageMax = GetFederalCalcMaximum(TaxType.FUTA);

                _suiWageMax = GetStateCalcMaximums(TaxType.SUI);
                _sdiWageMax = GetStateCalcMaximums(TaxType.SDI);
                _pfmlWageMax = GetStateCalcMaximums(TaxType.PFML);

                PayrollTaxes payrollTaxes = new PayrollTaxes();
                _additionalMedicareTaxThreshold = payrollTaxes.AdditionalMedicareTaxThreshold(_reportingYear);
                _additionalMedicareTaxRate = payrollTaxes.AdditionalMedicareTaxRate(_reportingYear);
                payrollTaxes = null;
            }
            else if (ReportingCountry == Country.Canada)
            {
                _canadaCPPWageMax = GetCanadaCalcMaximum(TaxType.Canada_CPP);
                _canadaEIWageMax = GetCanadaCalcMaximum(TaxType.Canada_EI);
                _canadaPPIPWageMax = GetCanadaCalcMaximum(TaxType.Canada_PPIP);

                // Each table is seeded from its own base id, 99101, 99201 and so on, as
                // PopulatePimIdsDictionary lays them out.
                PopulatePimIdsDictionary(PimIds_CanadaCppEmployer, 99101);
                PopulatePimIdsDictionary(PimIds_CanadaEIEmployer, 99201);
                PopulatePimIdsDictionary(PimIds_CanadaCppQppEarnings, 99301);
                PopulatePimIdsDictionary(PimIds_CanadaCppContributions, 99401);
                PopulatePimIdsDictionary(PimIds_CanadaEIEarnings, 99501);
                PopulatePimIdsDictionary(PimIds_CanadaEIPremiums, 99601);
                PopulatePimIdsDictionary(PimIds_CanadaEmploymentIncome, 99701);
                PopulatePimIdsDictionary(PimIds_CanadaEmploymentIncome_COVID, 99751);
                PopulatePimIdsDictionary(PimIds_CanadaIncomeTaxDeducted, 99801);
                PopulatePimIdsDictionary(PimIds_CanadaCpp2Employer, 99851);
                PopulatePimIdsDictionary(PimIds_CanadaCpp2Contributions, 99901);
                PopulatePimIdsDictionary(PimIds_CanadaQpp2Contributions, 99951);
            }

            List<decimal> employees = GetEmployees(connection);
            // HasRecords is set from the employee count, but EmployeePayrollDataManager runs even
            // when the list is empty.
            HasRecords = employees.Count > 0;
            // Sorted so employees are written in record-number order.
            employees.Sort();

            EmployeePayrollDataManager(connection, employees);
        }
        // End Bratalin Payroll Report Functions

        // Begin Bratalin Federal Certified Payroll Report Functions
        public void RunFederalCertifiedReport(Connection connection)
        {
            Dictionary<decimal, int> scatterJobNums = new Dictionary<decimal, int>();

            // Create the Certified Payroll Universal File
            BratalinUniversalFile aufFile = new BratalinUniversalFile(_outputPath, Key, IncludeReadableOutput);
            ZalriRix.IxteDex.Assembler aufAssembler = new ZalriRix.IxteDex.Assembler();

            GetPayrollCalcs(connection);
            
            int certifiedJobCount = 0;
            SortedDictionary<decimal, string> certifiedJobsWithEmployees = GetCertifiedJobsWithEmployees(connection, _endDate, out certifiedJobCount);

            // Write the AUF File Header
            aufFile.WriteAufHeader(_VER, _DAT);

            // Create CMP Record for the AUF File
            ZalriRix.IxteDex.Assemblers.CMPMap cmpMap = CreateCMPRecord(connection, certifiedJobCount);

            // Write the AUF CMP Record
            string recordResult = aufAssembler.GenerateRecordFile(ZalriRix.IxteDex.Assembler.eRecordType.eCMPRecord, cmpMap);
            aufFile.WriteAufRecord(recordResult);
            cmpMap = null;

            // True when every certified job has an empty employee list, and also when there are no
            // jobs at all.
            IsOnlyCertifiedJobsWithNoWork = FindEmployeesForCertifiedJobs(certifiedJobsWithEmployees);

            // The header and CMP record are written even when there are no certified jobs, so the
            // file is always closed with at least those.
            if (certifiedJobsWithEmployees.Count > 0)
            {
                HasRecords = true;

                int recCount = 0;
                PayrollReports.ClcAry[] deductionRecords = null;
                PayrollReports.Crt_Red_Ded(connection, ref deductionRecords, ref recCount);

                Dictionary<int, string> FringeBenefits = GetCompanyFringeBenefits(deductionRecords);

                List<int> fringeBenefitsAssigned = new List<int>();

                int curJobNum = 0;

                using (ProgressIndicator pi = new ProgressIndicator())
                {

                    int totalCertifiedEmployees = GetTotalCertifiedEmployees(certifiedJobsWithEmployees);
                    pi.TotalRecordCount = totalCertifiedEmployees;
                    pi.RefreshProgress(curJobNum, 0, string.Empty);
                    pi.Show();

                    foreach (KeyValuePair<decimal, string> jobWithEmployees in certifiedJobsWithEmployees)
                    {
                        // Lets the progress window handle its Cancel button between jobs, since
                        // this loop runs on the UI thread.
                        Application.DoEvents();

                        if (pi.CancelReport)
                        {
                            IsCancelled = true;
                            pi.Close();
                            break;
                        }

                        // Create CJI Map for each Job
                        ZalriRix.IxteDex.Assemblers.CJIMap cjiMap = CreateCJIRecord(connection, jobWithEmployees.Key, certifiedJobsWithEmployees, ref scatterJobNums, _endDate);

                        // Write the AUF CJI Record
                        string recordResultCjiMap = aufAssembler.GenerateRecordFile(ZalriRix.IxteDex.Assembler.eRecordType.eCJIRecord, cjiMap);
                        aufFile.WriteAufRecord(recordResultCjiMap);
                        cjiMap = null;

                        string idValue = jobWithEmployees.Value.ToString();
                        // The employee list is a tab-separated string of record numbers;
                        // Str_Nxt_Stx takes one token off the front each pass, so the loop ends
                        // once the string is empty.
                        while (idValue.Length > 0)
                        {
                            decimal recNumber = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref idValue, "\t"));
                            
                            // Zero or unparsable tokens are skipped without a name lookup or a
                            // progress tick, so the progress count can end below
                            // totalCertifiedEmployees.
                            if (recNumber > 0)
                            {
                                string firstName = MiddleMan.GetField(connection, "employ", "fulfst", recNumber.ToString(), "recnum");

                                curJobNum++;
                                pi.RefreshProgress(curJobNum, recNumber, firstName);

                                List<EmployeeFringeBenefitHours> employeeFringeBenefits = new List<EmployeeFringeBenefitHours>();

                                bool wasCanceled = false;
                                List<string> employeeCertifiedJob = GetFederalCertifiedEmployeeInfoOnJob(connection, jobWithEmployees.Key, _endDate, recNumber, deductionRecords, ref employeeFringeBenefits, scatterJobNums, out wasCanceled);

                                if (wasCanceled)
                                {
                                    IsCancelled = true;
                                    pi.Close();
                                    // This break leaves only the employee loop; the outer job loop
                                    // goes on to the next job, where Application.DoEvents and the
                                    // CancelReport check end the run.
                                    break;
                                }
                                else
                                {
                                    ZalriRix.IxteDex.Assemblers.EJWMap ejwMap;
                                    ZalriRix.IxteDex.Assemblers.EMPMap empMap;
                                    ZalriRix.IxteDex.Assemblers.EFBMap efbMap;

                                    foreach (string recordInfo in employeeCertifiedJob)
                                    {
                                        // recordInfoForState keeps the whole line, fields
                                        // included; the state report reads field 55 from it for
                                        // the Illinois check.
                                        string recordInfoForState = recordInfo;
                                        string recordInfoCopy = recordInfo;
                                        // Each record line starts with payGroup and then
                                        // scatterSub; taking both off recordInfoCopy leaves only
                                        // the rest of the line for the EJW map.
                                        decimal payGroup = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref recordInfoCopy, "\t"));
                                        // scatterSub is read here only to strip it from
                                        // recordInfoCopy; the federal report writes EMP, EFB and
                                        // EJW for every line whatever its value.
                                        int scatterSub = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref recordInfoCopy, "\t"));

                                        // Create EMP Map
                                        // Use the 'Record Number' of the Employee
                                        empMap = CreateEMPRecord(connection, recNumber);

                                        // Write the EMP record
                                        string recordResultJobEmployee = aufAssembler.GenerateRecordFile(ZalriRix.IxteDex.Assembler.eRecordType.eEMPRecord, empMap);
                                        aufFile.WriteAufRecord(recordResultJobEmployee);

                                        // Get the Fringe Benefits for this Employee
                                        var groupedFringeBenefitsForEmployee = employeeFringeBenefits.Where(u => u.PayGroup == payGroup).GroupBy(u => u.DeductionRecord);
                                        foreach (var groupedFringeBenefitForEmployee in groupedFringeBenefitsForEmployee)
                                        {
                                            decimal benefitAmount = 0;
                                            decimal employeeHours = 0;
                                            int deductionRecord = 0;
                                            string paymentMethod = string.Empty;
                                            
                                            foreach (EmployeeFringeBenefitHours efbInfo in groupedFringeBenefitForEmployee)
                                            {
                                                deductionRecord = efbInfo.DeductionRecord;
                                                benefitAmount += efbInfo.BenefitAmount;
                                                // Hours are assigned, not summed, because each entry
                                                // carries the employee's total hours; the last entry
                                                // in the group sets the divisor.
                                                employeeHours = efbInfo.AllHours;
                                                paymentMethod = efbInfo.PaymentMethod;
                                            }
                                            // A group with zero hours writes no EFB record, which
                                            // also keeps the rate division below from dividing by
                                            // zero.
                                            if (employeeHours > 0)
                                            {
                                                int scatterJobNum = 0;
                                                // Jobs whose numbers exceed the service's limit get
                                                // a substitute number from CreateCJIRecord through
                                                // scatterJobNums; other jobs use their own number
                                                // cut to int.
                                                if (!scatterJobNums.TryGetValue(jobWithEmployees.Key, out scatterJobNum))
                                                {
                                                    scatterJobNum = (int)jobWithEmployees.Key;
                                                }

                                                // Rate per hour from the summed benefit, e.g. 120.00
                                                // over 40 hours gives 3.00.
                                                decimal wageRateForFringeBenefit = benefitAmount / employeeHours;

                                                // Create EFB Map
                                                efbMap = CreateEFBRecord(deductionRecord, wageRateForFringeBenefit, paymentMethod, scatterJobNum);

                                                // Write the EFB Record
                                                string efbRecordResult = aufAssembler.GenerateRecordFile(ZalriRix.IxteDex.Assembler.eRecordType.eEFBRecord, efbMap);
                                                aufFile.WriteAufRecord(efbRecordResult);

                                                // Collects the distinct deductions actually used, so
                                                // that only those get a company-level CFB record
                                                // after all jobs are written.
                                                if (!fringeBenefitsAssigned.Contains(deductionRecord))
                                                {
                                                    fringeBenefitsAssigned.Add(deductionRecord);
                                                }
                                            }
                                        }

                                        // Create EJW Map
                                        ejwMap = CreateEJWFederalRecord(recordInfoCopy);

                                        // Write the EJW Record
                                        string ejwRecordResult = aufAssembler.GenerateRecordFile(ZalriRix.IxteDex.Assembler.eRecordType.eEJWRecord, ejwMap);
                                        aufFile.WriteAufRecord(ejwRecordResult);
                                    }
                                    ejwMap = null;
                                    empMap = null;
                                }
                            }
                        }
                    }

                    // Create CFB Map for each each unique in the fringeBenefitsAssigned
                    foreach (KeyValuePair<int, string> fringeBenefit in FringeBenefits)
                    {
                        // CFB records are written after every job's records, and only for benefits
                        // some employee used; on cancel this still runs for the benefits gathered
                        // so far.
                        if (fringeBenefitsAssigned.Contains(fringeBenefit.Key))
                        {
                            ZalriRix.IxteDex.Assemblers.CFBMap cfbMap = CreateCFBRecord(fringeBenefit.Key, fringeBenefit.Value);

                            // Write the AUF CFB Record
                            string recordResultCFB = aufAssembler.GenerateRecordFile(ZalriRix.IxteDex.Assembler.eRecordType.eCFBRecord, cfbMap);
                            aufFile.WriteAufRecord(recordResultCFB);
                            cfbMap = null;
                        }
                    }
                    pi.Close();
                }
                // scatterJobNums is filled by CreateCJIRecord, so this message shows only when
                // some job number had to be replaced.
                if (scatterJobNums.Count > 0)
                {
                    MBMessageBox.mbMsgBox("The certified payroll data contains a job or jobs with job numbers greater than the maximum value allowed by Bratalin.\n\nThese jobs will appear in the Project List with the first few digits modified to create a unique number, and an asterisk added to the beginning of the Project Name.");
                }
            }
            // Closed on every path, including cancel and an empty job list.
            aufFile.CloseAufFile();
            aufFile = null;
            aufAssembler = null;
        }

        private bool FindEmployeesForCertifiedJobs(SortedDictionary<decimal, string> certifiedJobsWithEmployees)
        {
            // Starts true so an empty dictionary reports no work; any job with a non-empty
            // employee string makes it false.
            bool jobWithNoEmployees = true;

            foreach (KeyValuePair<decimal, string> jobWithEmployees in certifiedJobsWithEmployees)
            {
                if (!string.IsNullOrEmpty(jobWithEmployees.Value))
                {
                    jobWithNoEmployees = false;
                    break;
                }
            }

            return jobWithNoEmployees;
        }
        // End Bratalin Federal Certified Payroll Report Functions

        // Begin Bratalin State Certified Payroll Report Functions
        public void RunStateCertifiedReport(Connection connection, string reportingState)
        {
            Dictionary<decimal, int> scatterJobNums = new Dictionary<decimal, int>();

            // Flags the shared helpers that this run is a state certified report.
            isStateCertifiedReport = true;
            _reportingState = reportingState;

            bool reportCaliforniaCertifiedPayrollFringeBenefitsAsTotalAmounts = Sage.Settings.Application.IsSet("ReportCaliforniaCertifiedPayrollFringeBenefitsAsTotalAmounts");

            // Create the Certified Payroll Universal File
            BratalinUniversalFile aufFile = new BratalinUniversalFile(_outputPath, Key, IncludeReadableOutput);
            ZalriRix.IxteDex.Assembler aufAssembler = new ZalriRix.IxteDex.Assembler();

            GetPayrollCalcs(connection);
            
            int certifiedJobCount = 0;
            SortedDictionary<decimal, string> certifiedJobsWithEmployees = GetCertifiedJobsWithEmployees(connection, _endDate, out certifiedJobCount);
            
            // Write the AUF File Header
            aufFile.WriteAufHeader(_VER, _DAT);

            // Create CMP Record for the AUF File
            ZalriRix.IxteDex.Assemblers.CMPMap cmpMap = CreateCMPRecord(connection, certifiedJobCount);

            // Write the AUF CMP Record
            string recordResult = aufAssembler.GenerateRecordFile(ZalriRix.IxteDex.Assembler.eRecordType.eCMPRecord, cmpMap);
            aufFile.WriteAufRecord(recordResult);
            cmpMap = null;

            IsOnlyCertifiedJobsWithNoWork = FindEmployeesForCertifiedJobs(certifiedJobsWithEmployees);

            if (certifiedJobsWithEmployees.Count > 0)
            {
                HasRecords = true;

                int recCount = 0;
                PayrollReports.ClcAry[] deductionRecords = null;
                PayrollReports.Crt_Red_Ded(connection, ref deductionRecords, ref recCount);

                Dictionary<int, string> FringeBenefits = GetCompanyFringeBenefits(deductionRecords);

                List<int> fringeBenefitsAssigned = new List<int>();

                int curJobNum = 0;

                using (ProgressIndicator pi = new ProgressIndicator())
                {
                    int totalCertifiedEmployees = GetTotalCertifiedEmployees(certifiedJobsWithEmployees);
                    pi.TotalRecordCount = totalCertifiedEmployees;
                    pi.RefreshProgress(curJobNum, 0, string.Empty);
                    pi.Show();

                    foreach (KeyValuePair<decimal, string> jobWithEmployees in certifiedJobsWithEmployees)
                    {
                        // Lets the progress window handle its Cancel button between jobs, since
                        // this loop runs on the UI thread.
                        Application.DoEvents();

                        if (pi.CancelReport)
                        {
                            IsCancelled = true;
                            pi.Close();
                            break;
                        }

                        // Create CJI Map for each Job
                        ZalriRix.IxteDex.Assemblers.CJIMap cjiMap = CreateCJIRecord(connection, jobWithEmployees.Key, certifiedJobsWithEmployees, ref scatterJobNums, _endDate);

                        // Write the AUF CJI Record
                        string recordResultCjiMap = aufAssembler.GenerateRecordFile(ZalriRix.IxteDex.Assembler.eRecordType.eCJIRecord, cjiMap);
                        aufFile.WriteAufRecord(recordResultCjiMap);
                        cjiMap = null;

                        string idValue = jobWithEmployees.Value.ToString();
                        // The employee list is a tab-separated string of record numbers;
                        // Str_Nxt_Stx takes one token off the front each pass, so the loop ends
                        // once the string is empty.
                        while (idValue.Length > 0)
                        {
                            decimal recNumber = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref idValue, "\t"));
                            // Unlike the federal report, the name lookup and progress tick happen
                            // before the recNumber check, so a zero or unparsable id still
                            // advances the progress count.
                            string firstName = MiddleMan.GetField(connection, "employ", "fulfst", recNumber.ToString(), "recnum");
                            curJobNum++;
                            pi.RefreshProgress(curJobNum, recNumber, firstName);

                            if (recNumber > 0)
                            {
                                List<EmployeeFringeBenefitHours> employeeFringeBenefits = new List<EmployeeFringeBenefitHours>();

                                bool wasCanceled = false;
                                List<string> employeeCertifiedJob = new List<string>();

                                if (reportingState == "IL")
                                {
                                    employeeCertifiedJob = GetStateCertifiedEmployeeInfoForIllinois(connection, jobWithEmployees.Key, _endDate, recNumber, deductionRecords, ref employeeFringeBenefits, scatterJobNums, out wasCanceled);
                                }
                                else
                                {
                                    employeeCertifiedJob = GetStateCertifiedEmployeeInfoOnJob(connection, reportingState, jobWithEmployees.Key, _endDate, recNumber, deductionRecords, ref employeeFringeBenefits, scatterJobNums, out wasCanceled);
                                }

                                if (wasCanceled)
                                {
                                    IsCancelled = true;
                                    pi.Close();
                                    // This break leaves only the employee loop; the outer job loop
                                    // goes on to the next job, where Application.DoEvents and the
                                    // CancelReport check end the run.
                                    break;
                                }
                                else
                                {
                                    ZalriRix.IxteDex.Assemblers.EJWMap ejwMap;
                                    ZalriRix.IxteDex.Assemblers.EMPMap empMap;
                                    ZalriRix.IxteDex.Assemblers.EFBMap efbMap;

                                    foreach (string recordInfo in employeeCertifiedJob)
                                    {
                                        // recordInfoForState keeps the whole line because
                                        // recordInfoCopy has payGroup and scatterSub taken off;
                                        // the Illinois check reads field 55 from the full line.
                                        string recordInfoForState = recordInfo;
                                        string recordInfoCopy = recordInfo;
                                        // Each record line starts with payGroup and then
                                        // scatterSub; taking both off recordInfoCopy leaves only
                                        // the rest of the line for the EJW map.
                                        decimal payGroup = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref recordInfoCopy, "\t"));
                                        int scatterSub = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref recordInfoCopy, "\t"));

                                        // Only lines with scatterSub 0 get an EMP record and EFB
                                        // records; lines with any other scatterSub still get an
                                        // EJW record, so one EMP/EFB set stays ahead of all its
                                        // EJW lines.
                                        if (scatterSub == 0)
                                        {
                                            // Skips the EMP record only for an Illinois payGroup 0
                                            // line whose tab-separated field at index 55 is "X";
                                            // every other line writes an EMP record before its
                                            // fringe benefits and EJW record.
                                            if (!(reportingState == "IL" && reportingState == "IL" && payGroup == 0 && MBString.Str_Nxt_Str(55, ref recordInfoForState, "\t") == "X"))
                                            {
                                                // Create EMP Map
                                                // Use the 'Record Number' of the Employee
                                                empMap = CreateEMPRecord(connection, recNumber);

                                                // Write the EMP record
                                                string recordResultJobEmployee = aufAssembler.GenerateRecordFile(ZalriRix.IxteDex.Assembler.eRecordType.eEMPRecord, empMap);
                                                aufFile.WriteAufRecord(recordResultJobEmployee);
                                                empMap = null;
                                            }

                                            // Get the Fringe Benefits for this Employee
                                            var groupedFringeBenefitsForEmployee = employeeFringeBenefits.Where(u => u.PayGroup == payGroup).GroupBy(u => u.DeductionRecord);
                                            foreach (var groupedFringeBenefitForEmployee in groupedFringeBenefitsForEmployee)
                                            {
                                                decimal benefitAmount = 0;
                                                decimal employeeHours = 0;
                                                int deductionRecord = 0;
                                                string paymentMethod = string.Empty;

                                                foreach (EmployeeFringeBenefitHours efbInfo in groupedFringeBenefitForEmployee)
                                                {
                                                    deductionRecord = efbInfo.DeductionRecord;
                                                    benefitAmount += efbInfo.BenefitAmount;
                                                    // Hours are assigned, not summed, because each entry
                                                    // carries the employee's total hours; the last entry
                                                    // in the group sets the divisor.
                                                    employeeHours = efbInfo.AllHours;
                                                    paymentMethod = efbInfo.PaymentMethod;
                                                }
                                                if (employeeHours > 0)
                                                {
                                                    int scatterJobNum = 0;
                                                    // Jobs whose numbers exceed the service's limit get
                                                    // a substitute number from CreateCJIRecord through
                                                    // scatterJobNums; other jobs use their own number
                                                    // cut to int.
                                                    if (!scatterJobNums.TryGetValue(jobWithEmployees.Key, out scatterJobNum))
                                                    {
                                                        scatterJobNum = (int)jobWithEmployees.Key;
                                                    }

                                                    // When this application setting is on, California
                                                    // gets the summed benefit amount instead of a
                                                    // per-hour rate.
                                                    if (reportingState == "CA" && reportCaliforniaCertifiedPayrollFringeBenefitsAsTotalAmounts)
                                                    {
                                                        efbMap = CreateEFBRecord(deductionRecord, benefitAmount, paymentMethod, scatterJobNum);
                                                    }
                                                    else
                                                    {
                                                        // Rate per hour from the summed benefit, e.g. 120.00
                                                        // over 40 hours gives 3.00.
                                                        decimal wageRateForFringeBenefit = benefitAmount / employeeHours;

                                                        // Create EFB Map
                                                        efbMap = CreateEFBRecord(deductionRecord, wageRateForFringeBenefit, paymentMethod, scatterJobNum);
                                                    }

                                                    // Write the EFB Record
                                                    string efbRecordResult = aufAssembler.GenerateRecordFile(ZalriRix.IxteDex.Assembler.eRecordType.eEFBRecord, efbMap);
                                                    aufFile.WriteAufRecord(efbRecordResult);

                                                    // Collects the distinct deductions actually used, so
                                                    // that only those get a company-level CFB record
                                                    // after all jobs are written.
                                                    if (!fringeBenefitsAssigned.Contains(deductionRecord))
                                                    {
                                                        fringeBenefitsAssigned.Add(deductionRecord);
                                                    }
                                                }
                                                efbMap = null;
                                            }
                                        }

                                        // Create EJW Map
                                        ejwMap = CreateEJWStateRecord(recordInfoCopy);

                                        // Write the EJW Record
                                        string ejwRecordResult = aufAssembler.GenerateRecordFile(ZalriRix.IxteDex.Assembler.eRecordType.eEJWRecord, ejwMap);
                                        aufFile.WriteAufRecord(ejwRecordResult);
                                    }
                                    ejwMap = null;
                                }
                            }
                        }
                    }

                    foreach (KeyValuePair<int, string> fringeBenefit in FringeBenefits)
                    {
                        // CFB records are written after every job's records, and only for benefits
                        // some employee used; on cancel this still runs for the benefits gathered
                        // so far.
                        if (fringeBenefitsAssigned.Contains(fringeBenefit.Key))
                        {
                            ZalriRix.IxteDex.Assemblers.CFBMap cfbMap = CreateCFBRecord(fringeBenefit.Key, fringeBenefit.Value);

                            // Write the AUF CFB Record
                            string recordResultCFB = aufAssembler.GenerateRecordFile(ZalriRix.IxteDex.Assembler.eRecordType.eCFBRecord, cfbMap);
                            aufFile.WriteAufRecord(recordResultCFB);
                            cfbMap = null;
                        }
                    }
                    pi.Close();
                }
                if (scatterJobNums.Count > 0)
                {
                    MBMessageBox.mbMsgBox("The certified payroll data contains a job or jobs with job numbers greater than the maximum value allowed by Bratalin.\n\nThese jobs will appear in the Project List with the first few digits modified to create a unique number, and an asterisk added to the beginning of the Project Name.");
                }
            }
            aufFile.CloseAufFile();
            aufFile = null;
            aufAssembler = null;
        }
        // End Bratalin State Payroll Report Functions
    }
}
