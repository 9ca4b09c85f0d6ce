/*
 * Builds payroll-tax and 1099 report data for one reporting period and writes it under an output
 * path. The constructor checks and stores the period, then precomputes the _VER and _DAT header
 * records with AUF_Records. Run1099Report gets vendors and passes them to Vendor1099DataManager.
 * RunPayrollReport first stores the state, then loads payroll calcs and the wage maximums for
 * ReportingCountry, then passes the sorted employee list to EmployeePayrollDataManager.
 * ReportingCountry must therefore be set before RunPayrollReport, because it picks which maximums
 * and Canadian id dictionaries get filled.
 */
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
        /// <summary>
        /// Set only in the constructor, which rejects null, so it is never null after construction.
        /// </summary>
        private Database _database;

        /// <summary>
        /// The constructor splits the caller's dates into year, month and day and rebuilds them
        /// with the flag set to true, so both fields hold that form and not the raw input.
        /// </summary>
        private string _startDate          = string.Empty;
        private string _endDate            = string.Empty;
        private int _reportingYear         = 0;
        /// <summary>
        /// Zero means no quarter or month was chosen; the constructor calls SetQuarter or SetMonth
        /// on the DAT record only when the value is above zero.
        /// </summary>
        private int _reportingQuarter      = 0;
        private int _reportingMonth        = 0;
        /// <summary>
        /// Replaced on each RunPayrollReport call and stored before GetPayrollCalcs runs, so every
        /// step of that run sees the same state.
        /// </summary>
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

        /// <summary>
        /// Each wage type has a paired list of add ids and deduct ids; all start as null, so code
        /// that reads them must assign them first.
        /// </summary>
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
        
        decimal UNLIMITEDWAGEMAX                     = 9999999999999;
        /// <summary>
        /// These stay 0 until RunPayrollReport fills them, and it fills only those for the current
        /// ReportingCountry; the other country's fields keep 0.
        /// </summary>
        decimal _socialWageMax                       = 0;
        decimal _medicareWageMax                     = 0;
        decimal _futaWageMax                         = 0;
        decimal _additionalMedicareTaxThreshold      = 0;
        decimal _additionalMedicareTaxRate           = 0;
        /// <summary>
        /// Keyed by string and left null unless RunPayrollReport runs with ReportingCountry set to
        /// UnitedStates.
        /// </summary>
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
        /// Field initializers like these run before the constructor body for each new instance, so
        /// the date numbers are ready whatever arguments are passed. Storing them as numbers lets
        /// later checks compare them as integers, here for the window from 2020-03-15 to
        /// 2020-09-26.
        /// </summary>
        int firstCheckDateNumForCovidWageReporting    = MBDate.Date2Num(MBDate.CreateNewDateString(2020, 03, 15, false));
        int lastCheckDateNumForCovidWageReporting     = MBDate.Date2Num(MBDate.CreateNewDateString(2020, 09, 26, false));
        /// <summary>
        /// Both bounds are turned into date numbers once, from fixed strings, so they do not depend
        /// on the reporting period.
        /// </summary>
        int hireActExemptionStartDateNum              = MBDate.Date2Num("03/19/2010");
        int hireActExemptionEndDateNum                = MBDate.Date2Num("12/31/2010");
        
        /// <summary>
        /// Every argument is checked before any field is assigned, so a failed check throws and
        /// leaves no partly built instance.
        /// </summary>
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

            // The year must be 1990 or later; quarter and month may be 0, which the DAT step below
            // reads as not set.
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
            // Rebuilding from parts with the flag set to true gives one fixed form, whatever form
            // the caller used. The COVID fields pass false instead.
            _startDate    = MBDate.CreateNewDateString(MBDate.GetYearValue(startDate), MBDate.GetMonthValue(startDate), MBDate.GetDayValue(startDate), true);
            _endDate      = MBDate.CreateNewDateString(MBDate.GetYearValue(endDate), MBDate.GetMonthValue(endDate), MBDate.GetDayValue(endDate), true);

            _reportingYear      = year;
            _reportingQuarter   = quarter;
            _reportingMonth     = month;

            _outputPath         = outputPath;

            // The VER record is built from the version that GetAufVersion returns plus two fixed
            // name strings, and then the helper object is dropped.
            AUF_Records.VER ver = new AUF_Records.VER();
            decimal aufVersion = ver.GetAufVersion();
            _VER = ver.GetRecord(aufVersion, "Sage", "Sage Master Builder");
            ver = null;

            // This step must come after the date normalization above, because the DAT record takes
            // the already rebuilt _startDate and _endDate. For example, with quarter 2 and month 0
            // only SetQuarter(2) is called.
            AUF_Records.DAT dat = new AUF_Records.DAT(_reportingYear, _startDate, _endDate);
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

        /// <summary>
        /// These initializers run before the constructor body, so the values the constructor
        /// assigns to them are the ones that remain.
        /// </summary>
        string _VER = string.Empty;
        string _DAT = string.Empty;

        // Begin Bratalin 1099 Functions
        public void Run1099Report(Connection connection, _1099Form formType)
        {
            Dictionary<decimal, decimal> vendors = new Dictionary<decimal, decimal>();
            vendors = GetVendors(connection, formType);
            // HasRecords is only ever set to true here and never reset to false, so a true value
            // left by an earlier run stays true.
            if (vendors.Count > 0)
            {
                HasRecords = true;
                Vendor1099DataManager(connection, vendors, formType);
            }
        }
        // End Bratalin 1099 Functions

        // Begin Bratalin Payroll Report Functions
        Dictionary<string, int> PimIds_CanadaCppEmployer                = new Dictionary<string, int>();
        /// <summary>
        /// Each dictionary is filled by PopulatePimIdsDictionary from its own starting number in
        /// RunPayrollReport, and only when ReportingCountry is Canada.
        /// </summary>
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

            // Payroll calcs are loaded before the country branch and before employees are
            // gathered, so both of those steps run after it.
            GetPayrollCalcs(connection);

            // For a country that is neither UnitedStates nor Canada, no maximums or id
            // dictionaries are loaded, but employees are still fetched and processed.
            if (ReportingCountry == Country.UnitedStates)
            {
                _socialWageMax = GetFederalCalcMaximum(TaxType.Social);
                _medicareWageMax = GetFederalCalcMaximum(TaxType.Medicare);
                _futaWageMax = GetFederalCalcMaximum(TaxType.FUTA);

                _suiWageMax = GetStateCalcMaximums(TaxType.SUI);
                _sdiWageMax = GetStateCalcMaximums(TaxType.SDI);
                _pfmlWageMax = GetStateCalcMaximums(TaxType.PFML);

                // The additional Medicare threshold and rate are looked up by _reportingYear, so
                // they follow the year given to the constructor, not the start and end dates.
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

                // The starting numbers go up by 100 from 99101 to 99801, and then by 50 for the
                // COVID and second-contribution entries: 99751, 99851, 99901 and 99951.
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
            // Unlike Run1099Report, this line sets HasRecords to either true or false from the
            // count, so an empty list sets it to false.
            HasRecords = employees.Count > 0;
            // The sort is ascending, so EmployeePayrollDataManager receives the employee numbers
            // in increasing order; for example, 12, 3 and 7 come out as 3, 7, 12.
            employees.Sort();

            EmployeePayrollDataManager(connection, employees);
        }
        // End Bratalin Payroll Report Functions

    }
}
