/*
 * Builds AUF report files for payroll, certified-job fringe, HR, new-hire, 1099 and Canadian ROE
 * runs. The constructor checks the reporting period and builds the VER and DAT records once. Each
 * file-writing method follows the same path: it loads payroll calculations, collects the records
 * to report, writes the header from _VER and _DAT and a CMP record, then writes per-job or
 * per-employee records through an Assembler before closing the file. Callers set Key,
 * IncludeReadableOutput and ReportingCountry before calling a Run method, and read HasRecords,
 * IsCancelled and IsOnlyCertifiedJobsWithNoWork afterwards.
 */
using System.Collections.Generic;
using System.Linq;
using ZalriRix.IxteDex;

namespace ZalriRix.ZenteRio
{
    /// <summary>
    /// Class Data Manager for all ZenteRio Reports
    /// </summary>
    public partial class QueryManager
    {
        #region Fields

        /// <summary>
        /// The reporting period values are copied from the constructor arguments and are not
        /// changed after construction.
        /// </summary>
        int _reportingYear;
        int _reportingQuarter;
        int _reportingMonth;
        /// <summary>
        /// The company data path is used for database field lookups and as the base for the ROE
        /// payroll archive path.
        /// </summary>
        string _dataPath = string.Empty;
        string _startDate = string.Empty;
        string _endDate = string.Empty;
        /// <summary>
        /// RunPayrollReport, RunStateCertifiedReport and RunNewHireReport each overwrite this field
        /// with their argument, so it holds the state of the most recent run.
        /// </summary>
        string _reportingState = string.Empty;
        string _outputPath = string.Empty;

        List<PayCalc> PayrollCalcs;
        /// <summary>
        /// Each wage type has a pair of record-number lists, one for adds and one for deducts.
        /// </summary>
        List<int> AddsForSocialWage;
        List<int> DeductsForSocialWage;
        List<int> AddsForMedicareWage;
        List<int> DeductsForMedicareWage;
        List<int> AddsForFederalWage;
        List<int> DeductsForFederalWage;
        List<int> AddsForFutaWage;
        List<int> DeductsForFutaWage;
        List<int> AddsForStateWage;
        List<int> DeductsForStateWage;
        List<int> AddsForSuiWage;
        List<int> DeductsForSuiWage;
        List<int> AddsForSdiWage;
        List<int> DeductsForSdiWage;
        List<int> AddsForLocalWage;
        List<int> DeductsForLocalWage;
        List<int> AddsForCanadaCPPWage;
        List<int> DeductsForCanadaCPPWage;
        List<int> AddsForCanadaEIWage;
        List<int> DeductsForCanadaEIWage;
        List<int> AddsForCanadaFederalWage;
        List<int> DeductsForCanadaFederalWage;
        List<int> AddsForCanadaQPPWage;
        List<int> DeductsForCanadaQPPWage;
        List<int> AddsForCanadaPPIPWage;
        List<int> DeductsForCanadaPPIPWage;
        List<int> AddsExcludedFromEarnings;
        List<int> AllAdds;
        List<int> AllDeducts;

        // Canadian Withholding Tax Credit Tax-Exempt Wage T-Codes
        Dictionary<string, int> PimIds_CanadaCppEmployer = new Dictionary<string, int>();
        /// <summary>
        /// These dictionaries are created empty with the instance. The same instances are passed to
        /// PopulatePimIdsDictionary on every Canada payroll run.
        /// </summary>
        Dictionary<string, int> PimIds_CanadaEIEmployer = new Dictionary<string, int>();
        Dictionary<string, int> PimIds_CanadaCppQppEarnings = new Dictionary<string, int>();
        Dictionary<string, int> PimIds_CanadaCppContributions = new Dictionary<string, int>();
        Dictionary<string, int> PimIds_CanadaEIEarnings = new Dictionary<string, int>();
        Dictionary<string, int> PimIds_CanadaEIPremiums = new Dictionary<string, int>();

        // Canadian Employment Amounts
        Dictionary<string, int> PimIds_CanadaEmploymentIncome = new Dictionary<string, int>();
        Dictionary<string, int> PimIds_CanadaIncomeTaxDeducted = new Dictionary<string, int>();

        string _addAndDeductCalcs = string.Empty;
        string _nonReportableAdds = string.Empty;

        /// <summary>
        /// new decimal(long) gives exactly 9,999,999,999,999 with no rounding.
        /// </summary>
        decimal UNLIMITEDWAGEMAX = new decimal(9999999999999);

        // hiring act dates
        int hireActExemptionStartDateNum = ZalriRix.DateUtilities.MBDate.Date2Num("03/19/2010");
        int hireActExemptionEndDateNum = ZalriRix.DateUtilities.MBDate.Date2Num("12/31/2010");

        // Bratalin specific strings
        string _VER = string.Empty;
        string _DAT = string.Empty;

        /// <summary>
        /// RunPayrollReport fills only the maximums for the selected country. US runs set the
        /// social, Medicare, FUTA, SUI, SDI and additional Medicare values, and Canada runs set
        /// CPP, EI and PPIP. The others keep their defaults: zero, or null for the dictionaries.
        /// </summary>
        decimal _socialWageMax;
        decimal _medicareWageMax;
        decimal _futaWageMax;
        decimal _additionalMedicareTaxThreshold;
        decimal _additionalMedicareTaxRate;
        Dictionary<string, decimal> _suiWageMax;
        Dictionary<string, decimal> _sdiWageMax;
        decimal _canadaCPPWageMax;
        decimal _canadaEIWageMax;
        decimal _canadaPPIPWageMax;
        decimal _941ThirdPartyAdjustment;
        /// <summary>
        /// RunStateCertifiedReport sets this to true before it builds any records.
        /// </summary>
        bool isStateCertifiedReport = false;
        #endregion

        #region Properties
        public string CompanyID { get; set; }
        public string PathToBratalinFormsFolder { get; set; }
        public string PathToBratalinProgram { get; set; }
        /// <summary>
        /// RunPayrollReport assigns this directly from the employee count, so it can become false.
        /// The other Run methods only ever set it to true and leave it unchanged when nothing is
        /// found.
        /// </summary>
        public bool HasRecords { get; set; }
        /// <summary>
        /// Indicates whether there are only Certified Jobs and no Certified Employees on those jobs.
        /// This is used to alert the user when they try to generate an AUF file.
        /// </summary>
        public bool IsOnlyCertifiedJobsWithNoWork { get; set; }
        /// <summary>
        /// Set only by the certified reports, when the progress dialog reports a cancel.
        /// </summary>
        public bool IsCancelled { get; set; }
        /// <summary>
        /// Key and IncludeReadableOutput are passed straight to the BratalinUniversalFile
        /// constructor, so set them before calling any Run method that writes a file.
        /// </summary>
        public string Key { get; set; }
        public bool IncludeReadableOutput { get; set; }
        public bool IsFormW2 { get; set; }
        public bool IsForm941 { get; set; }
        /// <summary>
        /// Chooses which wage maximums and Canadian dictionaries RunPayrollReport prepares. A value
        /// that is neither US nor Canada prepares none.
        /// </summary>
        public Country ReportingCountry { get; set; }
        #endregion

        #region CTor

        /// <summary>
        /// Creates the query manager for a reporting period.
        /// </summary>
        /// <param name="dataPath">Data Path of company</param>
        /// <param name="startDate">Reporting Start Date</param>
        /// <param name="endDate">Reporting End Date</param>
        /// <param name="year">Calendar year</param>
        /// <param name="quarter">Calendar quarter</param>
        /// <param name="outputPath">Destination of unposted/posted transactions</param>
        public QueryManager(string dataPath, string startDate, string endDate, int year, int quarter, int month, string outputPath)
        {
            // All checks run before any field is assigned or any record is built.
            if (string.IsNullOrEmpty(dataPath))
            {
                throw new System.ArgumentNullException("Missing argument: dataPath cannot be null or empty.");
            }
            if (string.IsNullOrEmpty(startDate))
            {
                throw new System.ArgumentNullException("Missing argument: startDate cannot be null or empty.");
            }
            if (string.IsNullOrEmpty(endDate))
            {
                throw new System.ArgumentNullException("Missing argument: endDate cannot be null or empty.");
            }
            // 1990 itself is accepted. Only earlier years are rejected.
            if (year < 1990)
            {
                throw new System.ArgumentOutOfRangeException("year", "Invalid year: must be greater than 1990");
            }
            // 0 is allowed and means no quarter. The DAT step below skips SetQuarter when the
            // quarter is 0, and skips SetMonth the same way when the month is 0.
            if (quarter < 0 || quarter > 4)
            {
                throw new System.ArgumentOutOfRangeException("quarter", "Invalid quarter: must be a number between 0 and 4.");
            }
            if (month < 0 || month > 12)
            {
                throw new System.ArgumentOutOfRangeException("month", "Invalid month: must be a number between 0 and 12.");
            }
            if (string.IsNullOrEmpty(outputPath))
            {
                throw new System.ArgumentNullException("Missing argument: outputPath cannot be null or empty.");
            }

            _dataPath = dataPath;
            _startDate = startDate;
            _endDate = endDate;
            _reportingYear = year;
            _reportingQuarter = quarter;
            _reportingMonth = month;
            _outputPath = outputPath;

            // Get AUF version
            ZalriRix.IxteDex.AUF_Records.VER ver1 = new ZalriRix.IxteDex.AUF_Records.VER();
            // The AUF version is read first because GetRecord needs it to build the VER header
            // string.
            decimal Version = ver1.GetAufVersion();
            _VER = ver1.GetRecord(Version, "Sage", "Sage Master Builder");
            ver1 = null;

            // Get DAT record
            ZalriRix.IxteDex.AUF_Records.DAT dat = new ZalriRix.IxteDex.AUF_Records.DAT(_reportingYear, _startDate, _endDate);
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
        #endregion

        #region Methods
        #region 1099 Reports
        /// <summary>
        /// Supports either 1099-MISC or 1099-NEC
        /// </summary>
        /// <param name="formType">1099 Form Type to be generated</param>
        public void Run1099Report(_1099Form formType)
        {
            // The empty dictionary created here is replaced at once by the result of GetVendors.
            Dictionary<decimal, decimal> vendors = new Dictionary<decimal, decimal>();
            vendors = GetVendors(formType);

            // With no vendors, Vendor1099DataManager is not called and HasRecords keeps its
            // earlier value.
            if (vendors.Count > 0)
            {
                this.HasRecords = true;
                Vendor1099DataManager(vendors, formType);
            }
        }



        #endregion

        #region Payroll Reports

        /// <summary>
        /// Method to run the Payroll Report.
        /// </summary>
        /// <param name="reportingState">Employee Reporting State for State Specific W-2</param>
        public void RunPayrollReport(string reportingState)
        {
            // Stored in the shared field so the later steps of this run can use it.
            _reportingState = reportingState;

            // Every payroll-based run loads payroll calculations first, before it looks up
            // maximums or employees.
            GetPayrollCalcs();

            switch (ReportingCountry)
            {
                case Country.US:
                    // The federal maximums are single values. The SUI and SDI maximums come back
                    // as dictionaries keyed by string.
                    _socialWageMax = GetFederalCalcMaximum(TaxType.Social);
                    _medicareWageMax = GetFederalCalcMaximum(TaxType.Medicare);
                    _futaWageMax = GetFederalCalcMaximum(TaxType.FUTA);
                    _suiWageMax = GetStateCalcMaximums(TaxType.SUI);
                    _sdiWageMax = GetStateCalcMaximums(TaxType.SDI);
                    // Get Additional Medicare Tax Threshold and Rate 
                    ZalriRix.PayrollTax.PayrollTaxes pt = new ZalriRix.PayrollTax.PayrollTaxes();
                    // The additional Medicare threshold and rate are looked up for the reporting
                    // year, so they follow the year passed to the constructor.
                    _additionalMedicareTaxThreshold = pt.AdditionalMedicareTaxThreshold(_reportingYear);
                    _additionalMedicareTaxRate = pt.AdditionalMedicareTaxRate(_reportingYear);

                    pt = null;
                    break;
                case Country.Canada:
                    _canadaCPPWageMax = GetCanadaCalcMaximum(TaxType.Canada_CPP);
                    _canadaEIWageMax = GetCanadaCalcMaximum(TaxType.Canada_EI);
                    _canadaPPIPWageMax = GetCanadaCalcMaximum(TaxType.Canada_PPIP);

                    // Canadian Withholding Tax Amounts
                    // Employer Covered to calculate Wage total
                    PopulatePimIdsDictionary(PimIds_CanadaCppEmployer, 99101);
                    PopulatePimIdsDictionary(PimIds_CanadaEIEmployer, 99201);
                    // Gross Earnings
                    PopulatePimIdsDictionary(PimIds_CanadaCppQppEarnings, 99301);
                    // Prov Tax (68210 Contribution, 28210 Offset)
                    PopulatePimIdsDictionary(PimIds_CanadaCppContributions, 99401);
                    // Gross Earnings
                    PopulatePimIdsDictionary(PimIds_CanadaEIEarnings, 99501);
                    // Premiums
                    PopulatePimIdsDictionary(PimIds_CanadaEIPremiums, 99601);
                    // Employment Amounts
                    PopulatePimIdsDictionary(PimIds_CanadaEmploymentIncome, 99701);
                    PopulatePimIdsDictionary(PimIds_CanadaIncomeTaxDeducted, 99801);
                    break;

                default:
                    break;
            }

            // HasRecords is assigned from the count, so an empty result sets it to false.
            // EmployeePayrollDataManager is still called, even with an empty list.
            List<decimal> employeesToFind = GetEmployees();
            HasRecords = employeesToFind.Count > 0;

            // Employees are sorted into ascending record-number order before they are handed to
            // the data manager.
            employeesToFind.Sort();
            EmployeePayrollDataManager(employeesToFind);
        }

        #endregion

        #region Certified Reports

        /// <summary>
        /// Method creates W2.aua, W2.aud and W3.aud AUF Files for Federal Fringe Benefits
        /// </summary>
        public void RunFederalCertifiedReport()
        {
            // The file is opened and given its header and CMP record before any job is examined. A
            // run with no certified jobs still produces a file containing those records.
            ZalriRix.IxteDex.BratalinUniversalFile auf = new ZalriRix.IxteDex.BratalinUniversalFile(_outputPath, Key, IncludeReadableOutput);
            ZalriRix.IxteDex.Assembler ass = new ZalriRix.IxteDex.Assembler();

            GetPayrollCalcs();

            // Find Certified Jobs that have been created and have activity
            int certifiedJobs = 0;
            // Returns certified job numbers in ascending order, each mapped to a tab-delimited
            // string. The out count feeds the CMP record.
            SortedDictionary<decimal, string> certifiedJobsWithEmployees = GetCertifiedJobsWithEmployees(_endDate, out certifiedJobs);
            
            auf.WriteAufHeader(_VER, _DAT);

            // CMP Record
            ZalriRix.IxteDex.Assemblers.CMPMap cmpMap = CreateCMPRecord(certifiedJobs);

            string assembledCMPRecord;
            assembledCMPRecord = ass.GenerateRecordFile(Assembler.eRecordType.CMP, cmpMap);
            auf.WriteAufRecord(assembledCMPRecord);
            cmpMap = null;

            // True when no job has a non-empty employee string, including when there are no jobs
            // at all.
            IsOnlyCertifiedJobsWithNoWork = FindEmployeesForCertifiedJobs(certifiedJobsWithEmployees);

            //remember that the dictionary contains certified job id and then a list of it's employees
            if (certifiedJobsWithEmployees.Count > 0)
            {
                //is report has employees in lists of values for CJI, loop through all and output to form processor
                this.HasRecords = true;

                // Setup fringe benefit deductions
                int numReturned = 0;
                ZalriRix.Reporting.PayrollReports.ClcAry[] FringeFeds = null;
                // FringeFeds is filled through the ref argument and later passed to each employee
                // lookup.
                ZalriRix.Reporting.PayrollReports.Crt_Red_Ded(ref FringeFeds, ref numReturned);
                // End fringe benefit setup

                int i = 0;
                ProgressIndicator p = new ProgressIndicator();
                //Sum for progress indicator
                int totalEmployees = GetTotalCertifiedEmployees(certifiedJobsWithEmployees);
                p.TotalRecordCount = totalEmployees;
                p.RefreshProgress(i, 0, string.Empty);
                p.Show();
                foreach (KeyValuePair<decimal, string> cjck in certifiedJobsWithEmployees)
                {
                    // DoEvents lets the progress dialog process its messages, so a cancel click is
                    // seen at the top of each job.
                    System.Windows.Forms.Application.DoEvents();

                    // Abort manual because of thread coupling
                    if (p.CancelReport)
                    {
                        // On cancel the loop stops, but the code below still closes the AUF file,
                        // so the records written so far stay in it.
                        IsCancelled = true;
                        p.Close();
                        break;
                    }

                    // CJI Record
                    ZalriRix.IxteDex.Assemblers.CJIMap cjiMap = CreateCJIRecord(cjck.Key);

                    string assembledCJIRecord;
                    assembledCJIRecord = ass.GenerateRecordFile(Assembler.eRecordType.CJI, cjiMap);
                    auf.WriteAufRecord(assembledCJIRecord);
                    cjiMap = null;

                    // Holds the job's tab-delimited employee string, which the loop below takes
                    // apart.
                    string employeeShiftPairs = cjck.Value.ToString();

                    while (employeeShiftPairs.Length > 0)
                    {
                        // Str_Nxt_Stx removes the next tab-delimited token through its ref
                        // argument, so each pass shortens the string and the loop ends once it is
                        // empty. Only tokens with a positive numeric value are processed as
                        // employee record numbers.
                        decimal empRecordNumber = ZalriRix.StringUtilities.MBString.Str_Num_Val(ZalriRix.StringUtilities.MBString.Str_Nxt_Stx(ref employeeShiftPairs, "\t"));

                        if (empRecordNumber > 0)
                        {
                            string empName = ZalriRix.DB.CBFunctions.Dbs_Get_Fld(_dataPath, "employ", "fulfst", employeeShiftPairs.ToString(), "recnum");
                            i++;
                            p.RefreshProgress(i, empRecordNumber, empName);

                            // Each returned string is one pay-group entry for this employee on
                            // this job.
                            List<string> empPaidInfoList = GetFederalCertifiedEmployeeInfoOnJob(cjck.Key, _endDate, empRecordNumber, FringeFeds);

                            // An EMP record is written before every EJW record, so an employee
                            // with three entries on a job gets three EMP/EJW pairs.
                            foreach (string empInfoWithPayGroup in empPaidInfoList)
                            {

                                // EMP Record
                                ZalriRix.IxteDex.Assemblers.EMPMap empMap = CreateEMPRecord(empRecordNumber);

                                string assembledEMPRecord;
                                assembledEMPRecord = ass.GenerateRecordFile(Assembler.eRecordType.EMP, empMap);
                                auf.WriteAufRecord(assembledEMPRecord);


                                // EJW Federal Certified Record
                                ZalriRix.IxteDex.Assemblers.EJWMap ejwMap = CreateEJWFederalRecord(empInfoWithPayGroup);

                                string assembledEJWRecord;
                                assembledEJWRecord = ass.GenerateRecordFile(Assembler.eRecordType.EJW, ejwMap);
                                auf.WriteAufRecord(assembledEJWRecord);

                                ejwMap = null;
                                empMap = null;
                            }
                        }
                    }
                }

                p.Close();
            }

            // The file is closed whether or not any certified employees were found.
            auf.CloseAufFile();

            auf = null;
            ass = null;
        }


        /// <summary>
        /// Returns true when none of the certified jobs has any employees.
        /// </summary>
        /// <param name="certifiedJobsWithEmployees"></param>
        /// <returns></returns>
        bool FindEmployeesForCertifiedJobs(SortedDictionary<decimal, string> certifiedJobsWithEmployees)
        {
            // Starts at true, so an empty dictionary returns true. The first non-empty value sets
            // it to false and stops the search. Example: {101:"", 102:"5"} returns false.
            var returnBool = true; // default
            foreach (var item in certifiedJobsWithEmployees)
            {
                if (!string.IsNullOrEmpty(item.Value))
                {
                    returnBool = false;
                    break;
                }
            }

            return returnBool;
        }

        /// <summary>
        /// Method creates a W2.aua, W2.aud, W3.aud, W2_ST.aua, W2_ST.aud, W3_ST.aud AUF Files for State Fringe Benefits
        /// </summary>
        /// <param name="reportingState">Employee Reporting State for State Specific W-2</param>
        public void RunStateCertifiedReport(string reportingState)
        {
            // The flag is set before any record is built.
            isStateCertifiedReport = true;
            _reportingState = reportingState;

            ZalriRix.IxteDex.BratalinUniversalFile auf = new ZalriRix.IxteDex.BratalinUniversalFile(_outputPath, Key, IncludeReadableOutput);
            ZalriRix.IxteDex.Assembler ass = new ZalriRix.IxteDex.Assembler();

            GetPayrollCalcs();

            // Find Certified Jobs that have been created and have activity
            int certifiedJobs = 0;
            SortedDictionary<decimal, string> certifiedJobsWithEmployees = GetCertifiedJobsWithEmployees(_endDate, out certifiedJobs);

            auf.WriteAufHeader(_VER, _DAT);

            // CMP Record
            ZalriRix.IxteDex.Assemblers.CMPMap cmpMap = CreateCMPRecord(certifiedJobs);

            string assembledCMPRecord;
            assembledCMPRecord = ass.GenerateRecordFile(Assembler.eRecordType.CMP, cmpMap);
            auf.WriteAufRecord(assembledCMPRecord);
            cmpMap = null;

            IsOnlyCertifiedJobsWithNoWork = FindEmployeesForCertifiedJobs(certifiedJobsWithEmployees);

            if (certifiedJobsWithEmployees.Count > 0)
            {
                this.HasRecords = true;

                // Setup fringe benefit deductions
                int numReturned = 0;
                ZalriRix.Reporting.PayrollReports.ClcAry[] FringeFeds = null;
                ZalriRix.Reporting.PayrollReports.Crt_Red_Ded(ref FringeFeds, ref numReturned);
                // Maps each company fringe deduction record number to the code written later in
                // its CFB record.
                Dictionary<int, string> bratalinFringeCodes = GetCompanyFringeBenefits(FringeFeds);
                // Collects the deduction records that produced at least one EFB record. Only these
                // get a CFB record at the end.
                List<int> fringesInUse = new List<int>();
                // End fringe benefit setup

                int i = 0;
                ProgressIndicator p = new ProgressIndicator();
                //Sum for progress indicator
                int totalEmployees = GetTotalCertifiedEmployees(certifiedJobsWithEmployees);
                p.TotalRecordCount = totalEmployees;
                p.RefreshProgress(i, 0, string.Empty);
                p.Show();

                foreach (KeyValuePair<decimal, string> cjck in certifiedJobsWithEmployees)
                {
                    System.Windows.Forms.Application.DoEvents();

                    // Abort manual because of thread coupling
                    if (p.CancelReport)
                    {
                        IsCancelled = true;
                        p.Close();
                        break;
                    }

                    // CJI Record
                    ZalriRix.IxteDex.Assemblers.CJIMap cjiMap = CreateCJIRecord(cjck.Key);

                    string assembledCJIRecord;
                    assembledCJIRecord = ass.GenerateRecordFile(Assembler.eRecordType.CJI, cjiMap);
                    auf.WriteAufRecord(assembledCJIRecord);
                    cjiMap = null;

                    string employeeShiftPairs = cjck.Value;

                    while (employeeShiftPairs.Length > 0)
                    {
                        // The token is consumed the same way as in the federal report.
                        decimal empRecordNumber = ZalriRix.StringUtilities.MBString.Str_Num_Val(ZalriRix.StringUtilities.MBString.Str_Nxt_Stx(ref employeeShiftPairs, "\t"));

                        string empName = ZalriRix.DB.CBFunctions.Dbs_Get_Fld(_dataPath, "employ", "fulfst", employeeShiftPairs.ToString(), "recnum");
                        // Unlike the federal report, the progress count advances for every token,
                        // including those that are not positive.
                        i++;
                        p.RefreshProgress(i, empRecordNumber, empName);

                        if (empRecordNumber > 0)
                        {

                            List<ZalriRix.Reporting.EmployeeFringeBenefitHours> empFringeBenefitHoursList = new List<ZalriRix.Reporting.EmployeeFringeBenefitHours>();
                            // The fringe hours list is filled through the ref argument and then
                            // filtered per pay group below.
                            List<string> empStatePaidInfoList = GetStateCertifiedEmployeeInfoOnJob(reportingState, cjck.Key, _endDate, empRecordNumber, FringeFeds, ref empFringeBenefitHoursList);

                            foreach (string empInfoWithPayGroup in empStatePaidInfoList)
                            {

                                // EMP Record
                                ZalriRix.IxteDex.Assemblers.EMPMap empMap = CreateEMPRecord(empRecordNumber);

                                string assembledEMPRecord;
                                assembledEMPRecord = ass.GenerateRecordFile(Assembler.eRecordType.EMP, empMap);
                                auf.WriteAufRecord(assembledEMPRecord);
                                string remainingEmpStatePaidInfo = empInfoWithPayGroup;
                                // The first tab token of each entry is its pay group. The rest of
                                // the string is what CreateEJWStateRecord receives.
                                decimal payGroup = ZalriRix.StringUtilities.MBString.Str_Num_Val(ZalriRix.StringUtilities.MBString.Str_Nxt_Stx(ref remainingEmpStatePaidInfo, "\t"));

                                // Fringe rows for this pay group are grouped by deduction record,
                                // so each deduction yields at most one EFB record per EMP record.
                                foreach (var efb in empFringeBenefitHoursList.Where(u => u.PayGroup == payGroup).GroupBy(u => u.DeductionRecord))
                                {
                                    decimal SumOfBenefitAmount = 0;
                                    decimal SumOfAllHours = 0;
                                    int DeductionRecord = 0;
                                    foreach (var e in efb)
                                    {
                                        DeductionRecord = e.DeductionRecord;
                                        SumOfBenefitAmount = SumOfBenefitAmount + e.BenefitAmount;
                                        // This is an assignment, not a sum, so the hours come from
                                        // the last row in the group.
                                        SumOfAllHours = e.AllHours;
                                    }

                                    // Groups with zero hours get no EFB record and are not marked
                                    // as in use. This also keeps the division below from dividing
                                    // by zero.
                                    if (SumOfAllHours > 0)
                                    {
                                        ZalriRix.IxteDex.Assemblers.EFBMap efbMap;
                                        // California receives the summed amount. Other states
                                        // receive an hourly rate. Example: amounts 30 and 50 with
                                        // last AllHours 40 give 80 for CA and 80 / 40 = 2
                                        // elsewhere.
                                        if (reportingState == "CA")
                                        {
                                            efbMap = CreateEFBRecord(DeductionRecord, SumOfBenefitAmount);
                                        }
                                        else
                                        {
                                            decimal RatePerHour = SumOfBenefitAmount / SumOfAllHours;
                                            efbMap = CreateEFBRecord(DeductionRecord, RatePerHour);
                                        }

                                        string assembledEFBRecord;
                                        assembledEFBRecord = ass.GenerateRecordFile(Assembler.eRecordType.EFB, efbMap);
                                        auf.WriteAufRecord(assembledEFBRecord);

                                        // The Contains check keeps each deduction record in the
                                        // list only once, no matter how many employees use it.
                                        if (!fringesInUse.Contains(DeductionRecord))
                                        {
                                            fringesInUse.Add(DeductionRecord);
                                        }
                                    }
                                }

                                // EJW State Certified Record
                                ZalriRix.IxteDex.Assemblers.EJWMap ejwMap = CreateEJWStateRecord(remainingEmpStatePaidInfo);

                                string assembledEJWRecord;
                                assembledEJWRecord = ass.GenerateRecordFile(Assembler.eRecordType.EJW, ejwMap);
                                auf.WriteAufRecord(assembledEJWRecord);

                                ejwMap = null;
                                empMap = null;
                            }
                        }
                    }
                }

                // CFB records are written after all jobs, in the dictionary's enumeration order.
                // After a cancel, they cover only the fringes used before the loop stopped.
                foreach (KeyValuePair<int, string> kvp in bratalinFringeCodes)
                {
                    if (fringesInUse.Contains(kvp.Key))
                    {

                        ZalriRix.IxteDex.Assemblers.CFBMap cfbMap = CreateCFBRecord(kvp.Key, kvp.Value);

                        string assembledCFBRecord;
                        assembledCFBRecord = ass.GenerateRecordFile(Assembler.eRecordType.CFB, cfbMap);
                        auf.WriteAufRecord(assembledCFBRecord);

                        cfbMap = null;
                    }
                }

                p.Close();
            }

            auf.CloseAufFile();

            auf = null;
            ass = null;
        }

        #endregion

        #region HR Reports

        /// <summary>
        /// Method to run the Employee HR Report.
        /// </summary>
        public void RunHRForms()
        {
            GetPayrollCalcs();
            // When there are no employees, no file is created and HasRecords keeps its earlier
            // value.
            List<decimal> employees = GetAllEmployees();
            if (employees.Count > 0)
            {
                ZalriRix.IxteDex.BratalinUniversalFile auf = new ZalriRix.IxteDex.BratalinUniversalFile(
                    _outputPath,
                    Key,
                    IncludeReadableOutput);

                ZalriRix.IxteDex.Assembler ass = new ZalriRix.IxteDex.Assembler();

                auf.WriteAufHeader(_VER, _DAT);

                // CMP Record
                ZalriRix.IxteDex.Assemblers.CMPMap cmpMap = CreateCMPRecord(employees.Count);

                string assembledCMPRecord;
                assembledCMPRecord = ass.GenerateRecordFile(Assembler.eRecordType.CMP, cmpMap);
                auf.WriteAufRecord(assembledCMPRecord);
                cmpMap = null;

                List<string> otherEmployeesBenefitofALetter = new List<string>();
                this.HasRecords = true;

                foreach (decimal empRecordNumber in employees)
                {
                    // EMP Record
                    ZalriRix.IxteDex.Assemblers.EMPMap empMap;
                    empMap = this.CreateEMPRecord(empRecordNumber);
                    // Assembled EMP strings are gathered in memory and written together through
                    // the list overload after the loop.
                    otherEmployeesBenefitofALetter.Add(ass.GenerateRecordFile(Assembler.eRecordType.EMP, empMap));
                    empMap = null;
                }

                auf.WriteAufRecord(otherEmployeesBenefitofALetter);

                auf.CloseAufFile();
                otherEmployeesBenefitofALetter = null;
                auf = null;
                ass = null;
            }
        }

        #endregion

        #region New Hire Report

        /// <summary>
        /// Method creates NHT.aud Bratalin file
        /// </summary>
        /// <param name="reportingState">Employee Reporting State for State Specific W-2</param>
        public void RunNewHireReport(string reportingState)
        {
            _reportingState = reportingState;

            GetPayrollCalcs();
            // As with the HR forms, an empty result writes no file and leaves HasRecords
            // unchanged.
            List<decimal> hires = GetNewHires();
            if (hires.Count > 0)
            {
                ZalriRix.IxteDex.BratalinUniversalFile auf = new ZalriRix.IxteDex.BratalinUniversalFile(
                    _outputPath,
                    Key,
                    IncludeReadableOutput);

                ZalriRix.IxteDex.Assembler ass = new ZalriRix.IxteDex.Assembler();
                auf.WriteAufHeader(_VER, _DAT);

                // CMP Record
                ZalriRix.IxteDex.Assemblers.CMPMap cmpMap = CreateCMPRecord(hires.Count);

                string assembledCMPRecord;
                assembledCMPRecord = ass.GenerateRecordFile(Assembler.eRecordType.CMP, cmpMap);
                auf.WriteAufRecord(assembledCMPRecord);
                cmpMap = null;


                #region Employee Processing

                List<string> newHireEmployees = new List<string>();
                this.HasRecords = true;

                int empRecordNumber;
                foreach (decimal hr in hires)
                {
                    // The explicit decimal-to-int cast drops any fractional part and throws
                    // OverflowException for values outside the int range.
                    empRecordNumber = (int)hr;

                    // EMP Record
                    ZalriRix.IxteDex.Assemblers.EMPMap empMap;
                    empMap = this.CreateEMPRecord(empRecordNumber);
                    newHireEmployees.Add(ass.GenerateRecordFile(Assembler.eRecordType.EMP, empMap));
                    empMap = null;
                }

                // Every new-hire EMP record is written in one call, after the CMP record.
                auf.WriteAufRecord(newHireEmployees);

                #endregion

                auf.CloseAufFile();
                newHireEmployees = null;
                auf = null;
                ass = null;
            }
        }
        #endregion

        #region CanadaROE

        /// <summary>
        /// Method creates ROE AUF File
        /// </summary>
        /// <param name="employees">List of employee record numbers that are to be included in the ROE report</param>
        /// <param name="finalPayPeriodEnding">Date that should be considered the last day of work in the ROE Report</param>
        public void RunCanadaROE(List<decimal> employees, string finalPayPeriodEnding, string payrollArchiveName, out bool hasFailureToDetermineSemiMonthlyPaySchedule, out decimal employeeWithFailure)
        {
            // Stays empty when no archive name is given, and is passed to ROEDataManager in that
            // state.
            string payrollArchivePath = string.Empty;

            // payrollArchiveName must not be null, because its Length is read.
            if (payrollArchiveName.Length > 0)
            {
                // Swaps the company folder segment, as returned by GetCompanyNameFromPath, for the
                // archive name. Example: with that segment "CoA" and archive "Arc1",
                // "C:\Data\CoA\" becomes "C:\Data\Arc1\". Every match is replaced, and the path
                // stays unchanged if the segment is not found.
                payrollArchivePath = _dataPath.Replace("\\" + ZalriRix.StringUtilities.MBString.GetCompanyNameFromPath(_dataPath) + "\\",
                                                    "\\" + payrollArchiveName + "\\");
            }

            // Both out values are set by ROEDataManager and returned to the caller unchanged.
            ROEDataManager(employees, finalPayPeriodEnding, payrollArchivePath, out hasFailureToDetermineSemiMonthlyPaySchedule, out employeeWithFailure);
            // Set to true after ROEDataManager returns, whether or not the employee list was
            // empty.
            HasRecords = true;
        }

        #endregion
        #endregion
    }
}
